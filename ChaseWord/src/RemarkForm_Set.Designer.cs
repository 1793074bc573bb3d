namespace ChaseWord
{
    partial class RemarkForm_Set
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemarkForm_Set));
            this.lab_Title = new System.Windows.Forms.Label();
            this.btn_TitleFont = new System.Windows.Forms.Button();
            this.btn_TitleColor = new System.Windows.Forms.Button();
            this.lab_Text = new System.Windows.Forms.Label();
            this.btn_TextFont = new System.Windows.Forms.Button();
            this.btn_TextColor = new System.Windows.Forms.Button();
            this.pnl_Sample = new System.Windows.Forms.Panel();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lab_Title
            // 
            this.lab_Title.AutoSize = true;
            this.lab_Title.Location = new System.Drawing.Point(12, 17);
            this.lab_Title.Name = "lab_Title";
            resources.ApplyResources(this.lab_Title, "lab_Title");
            // 
            // btn_TitleFont
            // 
            this.btn_TitleFont.Location = new System.Drawing.Point(150, 12);
            this.btn_TitleFont.Name = "btn_TitleFont";
            this.btn_TitleFont.Size = new System.Drawing.Size(100, 27);
            this.btn_TitleFont.TabIndex = 0;
            this.btn_TitleFont.UseVisualStyleBackColor = true;
            this.btn_TitleFont.Click += new System.EventHandler(this.Btn_TitleFont_Click);
            resources.ApplyResources(this.btn_TitleFont, "btn_TitleFont");
            // 
            // btn_TitleColor
            // 
            this.btn_TitleColor.Location = new System.Drawing.Point(256, 12);
            this.btn_TitleColor.Name = "btn_TitleColor";
            this.btn_TitleColor.Size = new System.Drawing.Size(100, 27);
            this.btn_TitleColor.TabIndex = 1;
            this.btn_TitleColor.UseVisualStyleBackColor = true;
            this.btn_TitleColor.Click += new System.EventHandler(this.Btn_TitleColor_Click);
            resources.ApplyResources(this.btn_TitleColor, "btn_TitleColor");
            // 
            // lab_Text
            // 
            this.lab_Text.AutoSize = true;
            this.lab_Text.Location = new System.Drawing.Point(12, 50);
            this.lab_Text.Name = "lab_Text";
            resources.ApplyResources(this.lab_Text, "lab_Text");
            // 
            // btn_TextFont
            // 
            this.btn_TextFont.Location = new System.Drawing.Point(150, 45);
            this.btn_TextFont.Name = "btn_TextFont";
            this.btn_TextFont.Size = new System.Drawing.Size(100, 27);
            this.btn_TextFont.TabIndex = 2;
            this.btn_TextFont.UseVisualStyleBackColor = true;
            this.btn_TextFont.Click += new System.EventHandler(this.Btn_TextFont_Click);
            resources.ApplyResources(this.btn_TextFont, "btn_TextFont");
            // 
            // btn_TextColor
            // 
            this.btn_TextColor.Location = new System.Drawing.Point(256, 45);
            this.btn_TextColor.Name = "btn_TextColor";
            this.btn_TextColor.Size = new System.Drawing.Size(100, 27);
            this.btn_TextColor.TabIndex = 3;
            this.btn_TextColor.UseVisualStyleBackColor = true;
            this.btn_TextColor.Click += new System.EventHandler(this.Btn_TextColor_Click);
            resources.ApplyResources(this.btn_TextColor, "btn_TextColor");
            // 
            // pnl_Sample
            // 
            this.pnl_Sample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnl_Sample.Location = new System.Drawing.Point(12, 84);
            this.pnl_Sample.Name = "pnl_Sample";
            this.pnl_Sample.Size = new System.Drawing.Size(344, 90);
            this.pnl_Sample.Paint += new System.Windows.Forms.PaintEventHandler(this.Pnl_Sample_Paint);
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(200, 186);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 27);
            this.btn_OK.TabIndex = 4;
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            resources.ApplyResources(this.btn_OK, "btn_OK");
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(281, 186);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 27);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            // 
            // RemarkForm_Set
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(368, 225);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.pnl_Sample);
            this.Controls.Add(this.btn_TextColor);
            this.Controls.Add(this.btn_TextFont);
            this.Controls.Add(this.lab_Text);
            this.Controls.Add(this.btn_TitleColor);
            this.Controls.Add(this.btn_TitleFont);
            this.Controls.Add(this.lab_Title);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RemarkForm_Set";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lab_Title;
        private System.Windows.Forms.Button btn_TitleFont;
        private System.Windows.Forms.Button btn_TitleColor;
        private System.Windows.Forms.Label lab_Text;
        private System.Windows.Forms.Button btn_TextFont;
        private System.Windows.Forms.Button btn_TextColor;
        private System.Windows.Forms.Panel pnl_Sample;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
