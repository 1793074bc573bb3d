namespace ChaseWord
{
    partial class Load_Picture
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Load_Picture));
            this.pic_View = new System.Windows.Forms.PictureBox();
            this.pnl_Tip = new System.Windows.Forms.FlowLayoutPanel();
            this.lab_Tip = new System.Windows.Forms.Label();
            this.chk_Tip = new System.Windows.Forms.CheckBox();
            this.pnl_Button = new System.Windows.Forms.FlowLayoutPanel();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Rotate = new System.Windows.Forms.Button();
            this.pnl_Tip.SuspendLayout();
            this.pnl_Button.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_View)).BeginInit();
            this.SuspendLayout();
            // 
            // pic_View
            // 
            this.pic_View.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pic_View.Name = "pic_View";
            this.pic_View.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            // 
            // pnl_Tip
            // 
            this.pnl_Tip.AutoSize = true;
            this.pnl_Tip.BackColor = System.Drawing.SystemColors.Info;
            this.pnl_Tip.Controls.Add(this.lab_Tip);
            this.pnl_Tip.Controls.Add(this.chk_Tip);
            this.pnl_Tip.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnl_Tip.Name = "pnl_Tip";
            this.pnl_Tip.Visible = false;
            // 
            // lab_Tip
            // 
            this.lab_Tip.AutoSize = true;
            this.lab_Tip.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            this.lab_Tip.Name = "lab_Tip";
            resources.ApplyResources(this.lab_Tip, "lab_Tip");
            // 
            // chk_Tip
            // 
            this.chk_Tip.AutoSize = true;
            this.chk_Tip.Name = "chk_Tip";
            this.chk_Tip.TabIndex = 3;
            this.chk_Tip.UseVisualStyleBackColor = true;
            this.chk_Tip.CheckedChanged += new System.EventHandler(this.Chk_Tip_CheckedChanged);
            resources.ApplyResources(this.chk_Tip, "chk_Tip");
            // 
            // pnl_Button
            // 
            this.pnl_Button.AutoSize = true;
            this.pnl_Button.Controls.Add(this.btn_Cancel);
            this.pnl_Button.Controls.Add(this.btn_OK);
            this.pnl_Button.Controls.Add(this.btn_Rotate);
            this.pnl_Button.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnl_Button.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
            this.pnl_Button.Name = "pnl_Button";
            this.pnl_Button.WrapContents = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 27);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            // 
            // btn_OK
            // 
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 27);
            this.btn_OK.TabIndex = 0;
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            resources.ApplyResources(this.btn_OK, "btn_OK");
            // 
            // btn_Rotate
            // 
            this.btn_Rotate.Name = "btn_Rotate";
            this.btn_Rotate.Size = new System.Drawing.Size(75, 27);
            this.btn_Rotate.TabIndex = 1;
            this.btn_Rotate.UseVisualStyleBackColor = true;
            this.btn_Rotate.Click += new System.EventHandler(this.Btn_Rotate_Click);
            resources.ApplyResources(this.btn_Rotate, "btn_Rotate");
            // 
            // Load_Picture
            // 
            this.AcceptButton = this.btn_OK;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(400, 300);
            this.Controls.Add(this.pic_View);
            this.Controls.Add(this.pnl_Button);
            this.Controls.Add(this.pnl_Tip);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Load_Picture";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.Load_Picture_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pic_View)).EndInit();
            this.pnl_Tip.ResumeLayout(false);
            this.pnl_Tip.PerformLayout();
            this.pnl_Button.ResumeLayout(false);
            this.pnl_Button.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.PictureBox pic_View;
        private System.Windows.Forms.FlowLayoutPanel pnl_Tip;
        private System.Windows.Forms.Label lab_Tip;
        private System.Windows.Forms.CheckBox chk_Tip;
        private System.Windows.Forms.FlowLayoutPanel pnl_Button;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Rotate;
    }
}
