namespace ChaseWord
{
    partial class Quote_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Quote_Form));
            this.lst_Quote = new System.Windows.Forms.ListBox();
            this.lab_Name = new System.Windows.Forms.Label();
            this.lab_Another = new System.Windows.Forms.Label();
            this.lab_Release = new System.Windows.Forms.Label();
            this.txt_Name = new System.Windows.Forms.TextBox();
            this.txt_Another = new System.Windows.Forms.TextBox();
            this.txt_Release = new System.Windows.Forms.TextBox();
            this.btn_Add = new System.Windows.Forms.Button();
            this.btn_Change = new System.Windows.Forms.Button();
            this.btn_Delete = new System.Windows.Forms.Button();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lst_Quote
            // 
            this.lst_Quote.IntegralHeight = false;
            this.lst_Quote.Location = new System.Drawing.Point(12, 12);
            this.lst_Quote.Name = "lst_Quote";
            this.lst_Quote.Size = new System.Drawing.Size(500, 200);
            this.lst_Quote.TabIndex = 0;
            this.lst_Quote.SelectedIndexChanged += new System.EventHandler(this.Lst_Quote_SelectedIndexChanged);
            // 
            // lab_Name
            // 
            this.lab_Name.AutoSize = true;
            this.lab_Name.Location = new System.Drawing.Point(12, 226);
            this.lab_Name.Name = "lab_Name";
            resources.ApplyResources(this.lab_Name, "lab_Name");
            // 
            // txt_Name
            // 
            this.txt_Name.Location = new System.Drawing.Point(140, 222);
            this.txt_Name.Name = "txt_Name";
            this.txt_Name.Size = new System.Drawing.Size(372, 23);
            this.txt_Name.TabIndex = 1;
            // 
            // lab_Another
            // 
            this.lab_Another.AutoSize = true;
            this.lab_Another.Location = new System.Drawing.Point(12, 258);
            this.lab_Another.Name = "lab_Another";
            resources.ApplyResources(this.lab_Another, "lab_Another");
            // 
            // txt_Another
            // 
            this.txt_Another.Location = new System.Drawing.Point(140, 254);
            this.txt_Another.Name = "txt_Another";
            this.txt_Another.Size = new System.Drawing.Size(372, 23);
            this.txt_Another.TabIndex = 2;
            // 
            // lab_Release
            // 
            this.lab_Release.AutoSize = true;
            this.lab_Release.Location = new System.Drawing.Point(12, 290);
            this.lab_Release.Name = "lab_Release";
            resources.ApplyResources(this.lab_Release, "lab_Release");
            // 
            // txt_Release
            // 
            this.txt_Release.Location = new System.Drawing.Point(140, 286);
            this.txt_Release.Name = "txt_Release";
            this.txt_Release.Size = new System.Drawing.Size(372, 23);
            this.txt_Release.TabIndex = 3;
            // 
            // btn_Add
            // 
            this.btn_Add.Location = new System.Drawing.Point(12, 324);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(75, 27);
            this.btn_Add.TabIndex = 4;
            this.btn_Add.UseVisualStyleBackColor = true;
            this.btn_Add.Click += new System.EventHandler(this.Btn_Add_Click);
            resources.ApplyResources(this.btn_Add, "btn_Add");
            // 
            // btn_Change
            // 
            this.btn_Change.Location = new System.Drawing.Point(93, 324);
            this.btn_Change.Name = "btn_Change";
            this.btn_Change.Size = new System.Drawing.Size(75, 27);
            this.btn_Change.TabIndex = 5;
            this.btn_Change.UseVisualStyleBackColor = true;
            this.btn_Change.Click += new System.EventHandler(this.Btn_Change_Click);
            resources.ApplyResources(this.btn_Change, "btn_Change");
            // 
            // btn_Delete
            // 
            this.btn_Delete.Location = new System.Drawing.Point(174, 324);
            this.btn_Delete.Name = "btn_Delete";
            this.btn_Delete.Size = new System.Drawing.Size(75, 27);
            this.btn_Delete.TabIndex = 6;
            this.btn_Delete.UseVisualStyleBackColor = true;
            this.btn_Delete.Click += new System.EventHandler(this.Btn_Delete_Click);
            resources.ApplyResources(this.btn_Delete, "btn_Delete");
            // 
            // btn_OK
            // 
            this.btn_OK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btn_OK.Location = new System.Drawing.Point(356, 324);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 27);
            this.btn_OK.TabIndex = 7;
            this.btn_OK.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btn_OK, "btn_OK");
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(437, 324);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 27);
            this.btn_Cancel.TabIndex = 8;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            // 
            // Quote_Form
            // 
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(524, 363);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Delete);
            this.Controls.Add(this.btn_Change);
            this.Controls.Add(this.btn_Add);
            this.Controls.Add(this.txt_Release);
            this.Controls.Add(this.lab_Release);
            this.Controls.Add(this.txt_Another);
            this.Controls.Add(this.lab_Another);
            this.Controls.Add(this.txt_Name);
            this.Controls.Add(this.lab_Name);
            this.Controls.Add(this.lst_Quote);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Quote_Form";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.Quote_Form_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox lst_Quote;
        private System.Windows.Forms.Label lab_Name;
        private System.Windows.Forms.Label lab_Another;
        private System.Windows.Forms.Label lab_Release;
        private System.Windows.Forms.TextBox txt_Name;
        private System.Windows.Forms.TextBox txt_Another;
        private System.Windows.Forms.TextBox txt_Release;
        private System.Windows.Forms.Button btn_Add;
        private System.Windows.Forms.Button btn_Change;
        private System.Windows.Forms.Button btn_Delete;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
