namespace ChaseWord
{
    partial class Set_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Set_Form));
            this.Lable_Top = new System.Windows.Forms.Label();
            this.Label_Left = new System.Windows.Forms.Label();
            this.lab_Line = new System.Windows.Forms.Label();
            this.lab_Word = new System.Windows.Forms.Label();
            this.num_Top = new System.Windows.Forms.NumericUpDown();
            this.num_Left = new System.Windows.Forms.NumericUpDown();
            this.num_Line = new System.Windows.Forms.NumericUpDown();
            this.num_Word = new System.Windows.Forms.NumericUpDown();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.num_Top)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Left)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Word)).BeginInit();
            this.SuspendLayout();
            // 
            // Lable_Top
            // 
            this.Lable_Top.AutoSize = true;
            this.Lable_Top.Location = new System.Drawing.Point(12, 16);
            this.Lable_Top.Name = "Lable_Top";
            resources.ApplyResources(this.Lable_Top, "Lable_Top");
            // 
            // num_Top
            // 
            this.num_Top.Location = new System.Drawing.Point(200, 12);
            this.num_Top.Name = "num_Top";
            this.num_Top.Size = new System.Drawing.Size(90, 23);
            this.num_Top.TabIndex = 0;
            // 
            // Label_Left
            // 
            this.Label_Left.AutoSize = true;
            this.Label_Left.Location = new System.Drawing.Point(12, 48);
            this.Label_Left.Name = "Label_Left";
            resources.ApplyResources(this.Label_Left, "Label_Left");
            // 
            // num_Left
            // 
            this.num_Left.Location = new System.Drawing.Point(200, 44);
            this.num_Left.Name = "num_Left";
            this.num_Left.Size = new System.Drawing.Size(90, 23);
            this.num_Left.TabIndex = 1;
            // 
            // lab_Line
            // 
            this.lab_Line.AutoSize = true;
            this.lab_Line.Location = new System.Drawing.Point(12, 80);
            this.lab_Line.Name = "lab_Line";
            resources.ApplyResources(this.lab_Line, "lab_Line");
            // 
            // num_Line
            // 
            this.num_Line.DecimalPlaces = 2;
            this.num_Line.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_Line.Location = new System.Drawing.Point(200, 76);
            this.num_Line.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.num_Line.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_Line.Name = "num_Line";
            this.num_Line.Size = new System.Drawing.Size(90, 23);
            this.num_Line.TabIndex = 2;
            this.num_Line.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lab_Word
            // 
            this.lab_Word.AutoSize = true;
            this.lab_Word.Location = new System.Drawing.Point(12, 112);
            this.lab_Word.Name = "lab_Word";
            resources.ApplyResources(this.lab_Word, "lab_Word");
            // 
            // num_Word
            // 
            this.num_Word.DecimalPlaces = 2;
            this.num_Word.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_Word.Location = new System.Drawing.Point(200, 108);
            this.num_Word.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.num_Word.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_Word.Name = "num_Word";
            this.num_Word.Size = new System.Drawing.Size(90, 23);
            this.num_Word.TabIndex = 3;
            this.num_Word.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(134, 148);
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
            this.btn_Cancel.Location = new System.Drawing.Point(215, 148);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 27);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            // 
            // Set_Form
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(302, 187);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.num_Word);
            this.Controls.Add(this.lab_Word);
            this.Controls.Add(this.num_Line);
            this.Controls.Add(this.lab_Line);
            this.Controls.Add(this.num_Left);
            this.Controls.Add(this.Label_Left);
            this.Controls.Add(this.num_Top);
            this.Controls.Add(this.Lable_Top);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Set_Form";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.Set_Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.num_Top)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Left)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Word)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        public System.Windows.Forms.Label Lable_Top;
        public System.Windows.Forms.Label Label_Left;
        private System.Windows.Forms.Label lab_Line;
        private System.Windows.Forms.Label lab_Word;
        private System.Windows.Forms.NumericUpDown num_Top;
        private System.Windows.Forms.NumericUpDown num_Left;
        private System.Windows.Forms.NumericUpDown num_Line;
        private System.Windows.Forms.NumericUpDown num_Word;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
