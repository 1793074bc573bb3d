namespace ChaseWord
{
    partial class ShowTip_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ShowTip_Form));
            this.ShowTip = new ChaseWord.TextBase.TextBase();
            this.SuspendLayout();
            // 
            // ShowTip
            // 
            this.ShowTip.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ShowTip.Name = "ShowTip";
            this.ShowTip.ReadOnly = true;
            this.ShowTip.TabStop = false;
            // 
            // ShowTip_Form
            // 
            this.ClientSize = new System.Drawing.Size(350, 200);
            this.ControlBox = false;
            this.Controls.Add(this.ShowTip);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ShowTip_Form";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.TopMost = true;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.ShowTip_Form_Load);
            this.ResumeLayout(false);
        }

        #endregion

        public ChaseWord.TextBase.TextBase ShowTip;
    }
}
