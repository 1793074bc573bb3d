using ChaseWord;

namespace ChaseWord
{
    partial class BackupForm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackupForm));
            this.Cb_Path1 = new System.Windows.Forms.CheckBox();
            this.Txt_Path1 = new System.Windows.Forms.TextBox();
            this.Btn_Path1 = new System.Windows.Forms.Button();
            this.Btn_Path2 = new System.Windows.Forms.Button();
            this.Txt_Path2 = new System.Windows.Forms.TextBox();
            this.Cb_Path2 = new System.Windows.Forms.CheckBox();
            this.Btn_OK = new System.Windows.Forms.Button();
            this.Btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // Cb_Path1
            // 
            resources.ApplyResources(this.Cb_Path1, "Cb_Path1");
            this.Cb_Path1.Name = "Cb_Path1";
            this.Cb_Path1.UseVisualStyleBackColor = true;
            this.Cb_Path1.CheckedChanged += new System.EventHandler(this.Cb_Path1_CheckedChanged);
            // 
            // Txt_Path1
            // 
            resources.ApplyResources(this.Txt_Path1, "Txt_Path1");
            this.Txt_Path1.Name = "Txt_Path1";
            this.Txt_Path1.ReadOnly = true;
            // 
            // Btn_Path1
            // 
            resources.ApplyResources(this.Btn_Path1, "Btn_Path1");
            this.Btn_Path1.Name = "Btn_Path1";
            this.Btn_Path1.UseVisualStyleBackColor = true;
            this.Btn_Path1.Click += new System.EventHandler(this.Btn_Path1_Click);
            // 
            // Btn_Path2
            // 
            resources.ApplyResources(this.Btn_Path2, "Btn_Path2");
            this.Btn_Path2.Name = "Btn_Path2";
            this.Btn_Path2.UseVisualStyleBackColor = true;
            this.Btn_Path2.Click += new System.EventHandler(this.Btn_Path2_Click);
            // 
            // Txt_Path2
            // 
            resources.ApplyResources(this.Txt_Path2, "Txt_Path2");
            this.Txt_Path2.Name = "Txt_Path2";
            this.Txt_Path2.ReadOnly = true;
            // 
            // Cb_Path2
            // 
            resources.ApplyResources(this.Cb_Path2, "Cb_Path2");
            this.Cb_Path2.Name = "Cb_Path2";
            this.Cb_Path2.UseVisualStyleBackColor = true;
            this.Cb_Path2.CheckedChanged += new System.EventHandler(this.Cb_Path2_CheckedChanged);
            // 
            // Btn_OK
            // 
            resources.ApplyResources(this.Btn_OK, "Btn_OK");
            this.Btn_OK.Name = "Btn_OK";
            this.Btn_OK.UseVisualStyleBackColor = true;
            this.Btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            // 
            // Btn_Cancel
            // 
            resources.ApplyResources(this.Btn_Cancel, "Btn_Cancel");
            this.Btn_Cancel.Name = "Btn_Cancel";
            this.Btn_Cancel.UseVisualStyleBackColor = true;
            this.Btn_Cancel.Click += new System.EventHandler(this.Btn_Cancel_Click);
            // 
            // BackupForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.Btn_Cancel;
            this.Controls.Add(this.Btn_Cancel);
            this.Controls.Add(this.Btn_OK);
            this.Controls.Add(this.Btn_Path2);
            this.Controls.Add(this.Txt_Path2);
            this.Controls.Add(this.Cb_Path2);
            this.Controls.Add(this.Btn_Path1);
            this.Controls.Add(this.Txt_Path1);
            this.Controls.Add(this.Cb_Path1);
            this.DoubleBuffered = true;
            this.Name = "BackupForm";
            this.Load += new System.EventHandler(this.BackupForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.CheckBox Cb_Path1;
        private System.Windows.Forms.TextBox Txt_Path1;
        private System.Windows.Forms.Button Btn_Path1;
        private System.Windows.Forms.Button Btn_Path2;
        private System.Windows.Forms.TextBox Txt_Path2;
        private System.Windows.Forms.CheckBox Cb_Path2;
        private System.Windows.Forms.Button Btn_OK;
        private System.Windows.Forms.Button Btn_Cancel;
    }
}
