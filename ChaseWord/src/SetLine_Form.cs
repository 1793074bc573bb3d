/*
 * A modal dialog for editing a line's weight, color, solid or dashed style, and dash and gap
 * lengths. The Load handler copies the public properties into the controls. Each control's handler
 * writes the new choice back to its property and refreshes the sample label, whose Paint handler
 * draws a line from the current values. OK and Cancel only set the dialog result, so when the
 * dialog closes the properties hold whatever was last chosen.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ChaseWord;

public class SetLine_Form : Form
{
    /// <summary>
    /// Index into cmb_Line_Height, where 0 means no line; the same number is used as the pen width
    /// before DPI scaling.
    /// </summary>
    public int Line_Height { get; set; }

    public Color Line_Color { get; set; }

    /// <summary>
    /// Only the exact literal used for the solid option counts as solid; any other value, including
    /// null, is drawn dashed.
    /// </summary>
    public string Line_Style { get; set; }

    public float Line_Lenght { get; set; }

    public float Line_Space { get; set; }

    private IContainer components;

    private Label label1;

    private Label label3;

    private Label label4;

    private Label label5;

    private ComboBox cmb_Line_Height;

    private ComboBox cmb_Line_Lenght;

    private ComboBox cmb_Space_Lenght;

    private RadioButton rb_Dot;

    private RadioButton rb_Solid;

    private Label lab_Sample;

    private Button btn_OK;

    private Button btn_Cancel;

    private Button btn_Color;

    /// <summary>
    /// Converts 96-DPI units to screen pixels, e.g. at 144 DPI this is 1.5, so a weight of 2 gives
    /// a 3-pixel pen.
    /// </summary>
    public float scale = Cw_PrimaryScreen.DpiX / 96f;

    public SetLine_Form()
    {
        AutoScaleMode = AutoScaleMode.Dpi;

        InitializeComponent();
        Icon = ChaseWord.Properties.Resources.Colorize;
    }

    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        const int WM_KEYDOWN = 256;
        const int WM_SYSKEYDOWN = 260;
        // Escape closes the dialog on either key-down message; returning false leaves all other
        // keys to normal processing.
        if ((msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN) && (keyData == Keys.Escape))
        {
            Close();
        }

        return false;
    }

    private void SetLine_Form_Load(object sender, EventArgs e)
    {
        cmb_Line_Height.SelectedIndex = Line_Height; //线条磅值
        // Selection is found by matching the float's text against the item strings; when nothing
        // matches, IndexOf returns -1 and the selection is cleared.
        cmb_Line_Lenght.SelectedIndex = cmb_Line_Lenght.Items.IndexOf(Line_Lenght.ToString()); //虚线长度
        cmb_Space_Lenght.SelectedIndex = cmb_Space_Lenght.Items.IndexOf(Line_Space.ToString()); //空白长度
        // A weight of 0 means no line, so color, style and dash controls are turned off until a
        // weight is chosen.
        if (Line_Height == 0)
        {
            btn_Color.Enabled = false;
            rb_Solid.Enabled = false;
            rb_Dot.Enabled = false;
            cmb_Line_Lenght.Enabled = false;
            cmb_Space_Lenght.Enabled = false;
        }
        if (Line_Style == "实线")
        {
            rb_Solid.Checked = true;
        }
        else
        {
            rb_Dot.Checked = true;
        }
        // Forces the sample to repaint with the loaded values.
        lab_Sample.Refresh();
        cmb_Line_Height.Focus();
    }

    private void Btn_Color_Click(object sender, EventArgs e)
    {
        ColorDialog colorDialog = new()
        {
            AllowFullOpen = true,
            FullOpen = true,
            Color = Line_Color
        };
        if (colorDialog.ShowDialog() == DialogResult.OK)
        {
            Line_Color = colorDialog.Color;
            lab_Sample.Refresh();
        }
        // The dialog is disposed on every path because it is not wrapped in a using block.
        colorDialog.Dispose();
    }

    private void Rb_Solid_Click(object sender, EventArgs e)
    {
        if (rb_Solid.Checked)
        {
            Line_Style = "实线";
            cmb_Line_Lenght.Enabled = false;
            cmb_Space_Lenght.Enabled = false;
            lab_Sample.Refresh();
        }
    }

    private void Rb_Dot_Click(object sender, EventArgs e)
    {
        if (rb_Dot.Checked)
        {
            Line_Style = "虚线";
            cmb_Line_Lenght.Enabled = true;
            cmb_Space_Lenght.Enabled = true;
            lab_Sample.Refresh();
        }
    }

    private void Cmb_Line_Height_Enter(object sender, EventArgs e)
    {
        Set_Line_Style_Changed();
        lab_Sample.Refresh();
    }

    /// <summary>
    /// Enables or disables controls from the selected weight, then overrides the gap combo from the
    /// style, so with solid chosen the gap stays disabled even when a weight is set.
    /// </summary>
    private void Set_Line_Style_Changed()
    {
        if (cmb_Line_Height.SelectedIndex == 0) //磅值为无时
        {
            btn_Color.Enabled = false;
            cmb_Line_Lenght.Enabled = false;
            cmb_Space_Lenght.Enabled = false;
            rb_Solid.Enabled = false;
            rb_Dot.Enabled = false;
        }
        else //磅值不为无时
        {
            btn_Color.Enabled = true;
            cmb_Line_Lenght.Enabled = true;
            cmb_Space_Lenght.Enabled = true;
            rb_Solid.Enabled = true;
            rb_Dot.Enabled = true;
        }
        if (rb_Solid.Checked)
        {
            cmb_Space_Lenght.Enabled = false;
        }
        else
        {
            if (rb_Dot.Checked)
            {
                cmb_Space_Lenght.Enabled = true;
            }
        }
    }

    private void Cmb_Line_Height_SelectedIndexChanged(object sender, EventArgs e)
    {
        Set_Line_Style_Changed();
        // The enable step reads SelectedIndex directly, so running it before Line_Height is
        // updated gives the same result.
        Line_Height = cmb_Line_Height.SelectedIndex;
        lab_Sample.Refresh();
    }

    private void Cmb_Line_Lenght_SelectedIndexChanged(object sender, EventArgs e)
    {
        // A cleared selection yields a null item; skipping it keeps the previous length.
        if (cmb_Line_Lenght.SelectedItem != null)
        {
            Line_Lenght = float.Parse(cmb_Line_Lenght.SelectedItem.ToString());
            lab_Sample.Refresh();
        }
    }

    private void Cmb_Space_Lenght_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (cmb_Space_Lenght.SelectedItem != null)
        {
            Line_Space = float.Parse(cmb_Space_Lenght.SelectedItem.ToString());
            lab_Sample.Refresh();
        }
    }

    private void Lab_Sample_Paint(object sender, PaintEventArgs e)
    {
        // Checks the combo rather than Line_Height, so index 0 paints nothing and leaves the label
        // blank.
        if (cmb_Line_Height.SelectedIndex > 0)
        {
            if (Line_Style == "实线")
            {
                using Pen pen = new(Line_Color, (int)(Line_Height * scale))
                {
                    DashStyle = System.Drawing.Drawing2D.DashStyle.Solid
                };
                e.Graphics.DrawLine(pen, 0, lab_Sample.Height / 2, lab_Sample.Width, lab_Sample.Height / 2);
            }
            else
            {
                using Pen pen = new(Line_Color, (int)(Line_Height * scale))
                {
                    DashStyle = System.Drawing.Drawing2D.DashStyle.Custom,
                    DashPattern = new float[] { Line_Lenght, Line_Space }
                };
                e.Graphics.DrawLine(pen, 0, lab_Sample.Height / 2, lab_Sample.Width, lab_Sample.Height / 2);
            }
        }
    }

    private void SetLine_Form_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Modifiers == Keys.Escape)
        {
            Close();
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Control text, positions and the three item lists are loaded from the form's resources rather
    /// than set here.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new(typeof(SetLine_Form));
        label1 = new System.Windows.Forms.Label();
        label3 = new System.Windows.Forms.Label();
        label4 = new System.Windows.Forms.Label();
        label5 = new System.Windows.Forms.Label();
        cmb_Line_Height = new System.Windows.Forms.ComboBox();
        cmb_Line_Lenght = new System.Windows.Forms.ComboBox();
        cmb_Space_Lenght = new System.Windows.Forms.ComboBox();
        rb_Dot = new System.Windows.Forms.RadioButton();
        rb_Solid = new System.Windows.Forms.RadioButton();
        lab_Sample = new System.Windows.Forms.Label();
        btn_OK = new System.Windows.Forms.Button();
        btn_Cancel = new System.Windows.Forms.Button();
        btn_Color = new System.Windows.Forms.Button();
        SuspendLayout();
        // 
        // label1
        // 
        resources.ApplyResources(label1, "label1");
        label1.BackColor = System.Drawing.Color.Transparent;
        label1.Name = "label1";
        // 
        // label3
        // 
        resources.ApplyResources(label3, "label3");
        label3.BackColor = System.Drawing.Color.Transparent;
        label3.Name = "label3";
        // 
        // label4
        // 
        resources.ApplyResources(label4, "label4");
        label4.BackColor = System.Drawing.Color.Transparent;
        label4.Name = "label4";
        // 
        // label5
        // 
        resources.ApplyResources(label5, "label5");
        label5.BackColor = System.Drawing.Color.Transparent;
        label5.Name = "label5";
        // 
        // cmb_Line_Height
        // 
        cmb_Line_Height.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cmb_Line_Height.FormattingEnabled = true;
        resources.ApplyResources(cmb_Line_Height, "cmb_Line_Height");
        cmb_Line_Height.Items.AddRange(new object[] {
            resources.GetString("cmb_Line_Height.Items"),
            resources.GetString("cmb_Line_Height.Items1"),
            resources.GetString("cmb_Line_Height.Items2"),
            resources.GetString("cmb_Line_Height.Items3"),
            resources.GetString("cmb_Line_Height.Items4"),
            resources.GetString("cmb_Line_Height.Items5"),
            resources.GetString("cmb_Line_Height.Items6"),
            resources.GetString("cmb_Line_Height.Items7"),
            resources.GetString("cmb_Line_Height.Items8"),
            resources.GetString("cmb_Line_Height.Items9"),
            resources.GetString("cmb_Line_Height.Items10"),
            resources.GetString("cmb_Line_Height.Items11"),
            resources.GetString("cmb_Line_Height.Items12"),
            resources.GetString("cmb_Line_Height.Items13"),
            resources.GetString("cmb_Line_Height.Items14"),
            resources.GetString("cmb_Line_Height.Items15"),
            resources.GetString("cmb_Line_Height.Items16"),
            resources.GetString("cmb_Line_Height.Items17"),
            resources.GetString("cmb_Line_Height.Items18"),
            resources.GetString("cmb_Line_Height.Items19"),
            resources.GetString("cmb_Line_Height.Items20"),
            resources.GetString("cmb_Line_Height.Items21"),
            resources.GetString("cmb_Line_Height.Items22"),
            resources.GetString("cmb_Line_Height.Items23"),
            resources.GetString("cmb_Line_Height.Items24"),
            resources.GetString("cmb_Line_Height.Items25"),
            resources.GetString("cmb_Line_Height.Items26"),
            resources.GetString("cmb_Line_Height.Items27")});
        cmb_Line_Height.Name = "cmb_Line_Height";
        cmb_Line_Height.SelectedIndexChanged += Cmb_Line_Height_SelectedIndexChanged;
        cmb_Line_Height.Enter += Cmb_Line_Height_Enter;
        // 
        // cmb_Line_Lenght
        // 
        cmb_Line_Lenght.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cmb_Line_Lenght.FormattingEnabled = true;
        resources.ApplyResources(cmb_Line_Lenght, "cmb_Line_Lenght");
        cmb_Line_Lenght.Items.AddRange(new object[] {
            resources.GetString("cmb_Line_Lenght.Items"),
            resources.GetString("cmb_Line_Lenght.Items1"),
            resources.GetString("cmb_Line_Lenght.Items2"),
            resources.GetString("cmb_Line_Lenght.Items3"),
            resources.GetString("cmb_Line_Lenght.Items4"),
            resources.GetString("cmb_Line_Lenght.Items5"),
            resources.GetString("cmb_Line_Lenght.Items6"),
            resources.GetString("cmb_Line_Lenght.Items7"),
            resources.GetString("cmb_Line_Lenght.Items8"),
            resources.GetString("cmb_Line_Lenght.Items9"),
            resources.GetString("cmb_Line_Lenght.Items10"),
            resources.GetString("cmb_Line_Lenght.Items11"),
            resources.GetString("cmb_Line_Lenght.Items12"),
            resources.GetString("cmb_Line_Lenght.Items13"),
            resources.GetString("cmb_Line_Lenght.Items14"),
            resources.GetString("cmb_Line_Lenght.Items15"),
            resources.GetString("cmb_Line_Lenght.Items16"),
            resources.GetString("cmb_Line_Lenght.Items17"),
            resources.GetString("cmb_Line_Lenght.Items18"),
            resources.GetString("cmb_Line_Lenght.Items19"),
            resources.GetString("cmb_Line_Lenght.Items20")});
        cmb_Line_Lenght.Name = "cmb_Line_Lenght";
        cmb_Line_Lenght.SelectedIndexChanged += Cmb_Line_Lenght_SelectedIndexChanged;
        // 
        // cmb_Space_Lenght
        // 
        cmb_Space_Lenght.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cmb_Space_Lenght.FormattingEnabled = true;
        resources.ApplyResources(cmb_Space_Lenght, "cmb_Space_Lenght");
        cmb_Space_Lenght.Items.AddRange(new object[] {
            resources.GetString("cmb_Space_Lenght.Items"),
            resources.GetString("cmb_Space_Lenght.Items1"),
            resources.GetString("cmb_Space_Lenght.Items2"),
            resources.GetString("cmb_Space_Lenght.Items3"),
            resources.GetString("cmb_Space_Lenght.Items4"),
            resources.GetString("cmb_Space_Lenght.Items5"),
            resources.GetString("cmb_Space_Lenght.Items6"),
            resources.GetString("cmb_Space_Lenght.Items7"),
            resources.GetString("cmb_Space_Lenght.Items8"),
            resources.GetString("cmb_Space_Lenght.Items9"),
            resources.GetString("cmb_Space_Lenght.Items10"),
            resources.GetString("cmb_Space_Lenght.Items11"),
            resources.GetString("cmb_Space_Lenght.Items12"),
            resources.GetString("cmb_Space_Lenght.Items13"),
            resources.GetString("cmb_Space_Lenght.Items14"),
            resources.GetString("cmb_Space_Lenght.Items15"),
            resources.GetString("cmb_Space_Lenght.Items16"),
            resources.GetString("cmb_Space_Lenght.Items17"),
            resources.GetString("cmb_Space_Lenght.Items18"),
            resources.GetString("cmb_Space_Lenght.Items19"),
            resources.GetString("cmb_Space_Lenght.Items20")});
        cmb_Space_Lenght.Name = "cmb_Space_Lenght";
        cmb_Space_Lenght.SelectedIndexChanged += Cmb_Space_Lenght_SelectedIndexChanged;
        // 
        // rb_Dot
        // 
        rb_Dot.BackColor = System.Drawing.Color.Transparent;
        resources.ApplyResources(rb_Dot, "rb_Dot");
        rb_Dot.Name = "rb_Dot";
        rb_Dot.UseVisualStyleBackColor = false;
        rb_Dot.Click += Rb_Dot_Click;
        // 
        // rb_Solid
        // 
        rb_Solid.BackColor = System.Drawing.Color.Transparent;
        rb_Solid.Checked = true;
        resources.ApplyResources(rb_Solid, "rb_Solid");
        rb_Solid.Name = "rb_Solid";
        rb_Solid.TabStop = true;
        rb_Solid.UseVisualStyleBackColor = false;
        rb_Solid.Click += Rb_Solid_Click;
        // 
        // lab_Sample
        // 
        lab_Sample.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
        resources.ApplyResources(lab_Sample, "lab_Sample");
        lab_Sample.Name = "lab_Sample";
        lab_Sample.Paint += Lab_Sample_Paint;
        // 
        // btn_OK
        // 
        btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
        resources.ApplyResources(btn_OK, "btn_OK");
        btn_OK.Name = "btn_OK";
        btn_OK.UseVisualStyleBackColor = true;
        // 
        // btn_Cancel
        // 
        btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        resources.ApplyResources(btn_Cancel, "btn_Cancel");
        btn_Cancel.Name = "btn_Cancel";
        btn_Cancel.UseVisualStyleBackColor = true;
        // 
        // btn_Color
        // 
        resources.ApplyResources(btn_Color, "btn_Color");
        btn_Color.Name = "btn_Color";
        btn_Color.UseVisualStyleBackColor = true;
        btn_Color.Click += Btn_Color_Click;
        // 
        // SetLine_Form
        // 
        AcceptButton = btn_OK;
        resources.ApplyResources(this, "$this");
        AutoScaleMode = AutoScaleMode.Dpi;
        CancelButton = btn_Cancel;
        Controls.Add(btn_Color);
        Controls.Add(rb_Dot);
        Controls.Add(rb_Solid);
        Controls.Add(btn_Cancel);
        Controls.Add(btn_OK);
        Controls.Add(lab_Sample);
        Controls.Add(cmb_Space_Lenght);
        Controls.Add(cmb_Line_Lenght);
        Controls.Add(cmb_Line_Height);
        Controls.Add(label5);
        Controls.Add(label4);
        Controls.Add(label3);
        Controls.Add(label1);
        DoubleBuffered = true;
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
        KeyPreview = true;
        MaximizeBox = false;
        MinimizeBox = false;
        Name = "SetLine_Form";
        ShowInTaskbar = false;
        Load += SetLine_Form_Load;
        KeyDown += SetLine_Form_KeyDown;
        ResumeLayout(false);
        PerformLayout();
    }
}
