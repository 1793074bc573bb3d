namespace ChaseWord
{
    partial class Help_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Help_Form));
            this.lv_HotKey = new System.Windows.Forms.ListView();
            this.col_Key = new System.Windows.Forms.ColumnHeader();
            this.col_Info = new System.Windows.Forms.ColumnHeader();
            this.btn_OK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lv_HotKey
            // 
            this.lv_HotKey.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_Key,
            this.col_Info});
            this.lv_HotKey.FullRowSelect = true;
            this.lv_HotKey.HideSelection = false;
            this.lv_HotKey.Location = new System.Drawing.Point(12, 12);
            this.lv_HotKey.MultiSelect = false;
            this.lv_HotKey.Name = "lv_HotKey";
            this.lv_HotKey.Size = new System.Drawing.Size(560, 400);
            this.lv_HotKey.TabIndex = 0;
            this.lv_HotKey.View = System.Windows.Forms.View.Details;
            // 
            // col_Key
            // 
            this.col_Key.Width = 330;
            resources.ApplyResources(this.col_Key, "col_Key");
            // 
            // col_Info
            // 
            this.col_Info.Width = 200;
            resources.ApplyResources(this.col_Info, "col_Info");
            // 
            // btn_OK
            // 
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(497, 424);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 27);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btn_OK, "btn_OK");
            // 
            // Help_Form
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_OK;
            this.ClientSize = new System.Drawing.Size(584, 463);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.lv_HotKey);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Help_Form";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.Help_Form_Load);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.ListView lv_HotKey;
        private System.Windows.Forms.ColumnHeader col_Key;
        private System.Windows.Forms.ColumnHeader col_Info;
        private System.Windows.Forms.Button btn_OK;
    }
}
