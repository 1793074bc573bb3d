namespace ChaseWord
{
    partial class Memo_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Memo_Form));
            this.lab_Name = new System.Windows.Forms.Label();
            this.Text_Memo = new ChaseWord.TextBase.TextBase();
            this.cmb_Ref = new System.Windows.Forms.ComboBox();
            this.btn_InsertRef = new System.Windows.Forms.Button();
            this.btn_Quote = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lab_Name
            // 
            this.lab_Name.AutoSize = true;
            this.lab_Name.Location = new System.Drawing.Point(12, 12);
            this.lab_Name.Name = "lab_Name";
            // 
            // Text_Memo
            // 
            this.Text_Memo.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.Text_Memo.Location = new System.Drawing.Point(12, 40);
            this.Text_Memo.Name = "Text_Memo";
            this.Text_Memo.Size = new System.Drawing.Size(560, 300);
            this.Text_Memo.TabIndex = 0;
            // 
            // cmb_Ref
            // 
            this.cmb_Ref.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmb_Ref.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Ref.Location = new System.Drawing.Point(12, 354);
            this.cmb_Ref.Name = "cmb_Ref";
            this.cmb_Ref.Size = new System.Drawing.Size(220, 23);
            this.cmb_Ref.TabIndex = 1;
            // 
            // btn_InsertRef
            // 
            this.btn_InsertRef.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_InsertRef.Location = new System.Drawing.Point(238, 352);
            this.btn_InsertRef.Name = "btn_InsertRef";
            this.btn_InsertRef.Size = new System.Drawing.Size(100, 27);
            this.btn_InsertRef.TabIndex = 2;
            this.btn_InsertRef.UseVisualStyleBackColor = true;
            this.btn_InsertRef.Click += new System.EventHandler(this.Btn_InsertRef_Click);
            resources.ApplyResources(this.btn_InsertRef, "btn_InsertRef");
            this.btn_Quote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btn_Quote.Location = new System.Drawing.Point(344, 352);
            this.btn_Quote.Name = "btn_Quote";
            this.btn_Quote.Size = new System.Drawing.Size(66, 27);
            this.btn_Quote.TabIndex = 5;
            this.btn_Quote.UseVisualStyleBackColor = true;
            this.btn_Quote.Click += new System.EventHandler(this.Btn_Quote_Click);
            resources.ApplyResources(this.btn_Quote, "btn_Quote");
            // 
            // btn_OK
            // 
            this.btn_OK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(416, 352);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 27);
            this.btn_OK.TabIndex = 3;
            this.btn_OK.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btn_OK, "btn_OK");
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(497, 352);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 27);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            // 
            // Memo_Form
            // 
            this.ClientSize = new System.Drawing.Size(584, 391);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_InsertRef);
            this.Controls.Add(this.btn_Quote);
            this.Controls.Add(this.cmb_Ref);
            this.Controls.Add(this.Text_Memo);
            this.Controls.Add(this.lab_Name);
            this.MinimizeBox = false;
            this.Name = "Memo_Form";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.Memo_Form_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label lab_Name;
        public ChaseWord.TextBase.TextBase Text_Memo;
        private System.Windows.Forms.ComboBox cmb_Ref;
        private System.Windows.Forms.Button btn_InsertRef;
        private System.Windows.Forms.Button btn_Quote;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
