namespace ChaseWord
{
    partial class InsertRef_Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InsertRef_Form));
            this.list_RefInfo = new ChaseWord.Cw_ListBox();
            this.SuspendLayout();
            // 
            // list_RefInfo
            // 
            this.list_RefInfo.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.list_RefInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.list_RefInfo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.list_RefInfo.IntegralHeight = false;
            this.list_RefInfo.Name = "list_RefInfo";
            this.list_RefInfo.TabIndex = 0;
            this.list_RefInfo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.List_RefInfo_KeyDown);
            this.list_RefInfo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.List_RefInfo_MouseDoubleClick);
            // 
            // InsertRef_Form
            // 
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.ControlBox = false;
            this.Controls.Add(this.list_RefInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "InsertRef_Form";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
        }

        #endregion

        public ChaseWord.Cw_ListBox list_RefInfo;
    }
}
