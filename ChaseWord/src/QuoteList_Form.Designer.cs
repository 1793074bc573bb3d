namespace ChaseWord;

partial class QuoteList_Form
{
    private System.ComponentModel.IContainer components = null;
    public Cw_ListBox list_RefMemo;
    private ChaseWord.TextBase.TextBase ToolTip;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        var resources = new System.ComponentModel.ComponentResourceManager(typeof(QuoteList_Form));
        list_RefMemo = new Cw_ListBox();
        ToolTip = new ChaseWord.TextBase.TextBase();
        SuspendLayout();
        // 
        // list_RefMemo
        // 
        resources.ApplyResources(list_RefMemo, "list_RefMemo");
        list_RefMemo.BorderStyle = BorderStyle.FixedSingle;
        list_RefMemo.DrawMode = DrawMode.OwnerDrawFixed;
        list_RefMemo.FormattingEnabled = true;
        list_RefMemo.Name = "list_RefMemo";
        list_RefMemo.MouseClick += List_RefMemo_MouseClick;
        list_RefMemo.SelectedIndexChanged += List_RefMemo_SelectedIndexChanged;
        list_RefMemo.KeyDown += List_RefMemo_KeyDown;
        list_RefMemo.MouseDoubleClick += List_RefMemo_MouseDoubleClick;
        // 
        // ToolTip
        // 
        resources.ApplyResources(ToolTip, "ToolTip");
        ToolTip.BackColor = Color.Bisque;
        ToolTip.CharSpace = 1.1f;
        ToolTip.Name = "ToolTip";
        ToolTip.ReadOnly = true;
        ToolTip.TabStop = false;
        // 
        // QuoteList_Form
        // 
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Dpi;
        ControlBox = false;
        Controls.Add(ToolTip);
        Controls.Add(list_RefMemo);
        DoubleBuffered = true;
        FormBorderStyle = FormBorderStyle.None;
        KeyPreview = true;
        Name = "QuoteList_Form";
        ShowIcon = false;
        TopMost = true;
        Load += QuoteList_Form_Load;
        ResumeLayout(false);
    }
}
