namespace ChaseWord {
    partial class PrintView_Form {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing){
            if (disposing && (components != null)){
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintView_Form));
            panel1 = new System.Windows.Forms.Panel();
            panel2 = new System.Windows.Forms.Panel();
            btn_Print = new System.Windows.Forms.Button();
            panel8 = new System.Windows.Forms.Panel();
            label6 = new System.Windows.Forms.Label();
            printList = new System.Windows.Forms.ListBox();
            panel5 = new System.Windows.Forms.Panel();
            lab_PageCount = new System.Windows.Forms.Label();
            label5 = new System.Windows.Forms.Label();
            num_PageNumber = new System.Windows.Forms.NumericUpDown();
            label3 = new System.Windows.Forms.Label();
            panel6 = new System.Windows.Forms.Panel();
            cmb_Scale = new System.Windows.Forms.ComboBox();
            label2 = new System.Windows.Forms.Label();
            panel4 = new System.Windows.Forms.Panel();
            rb_Eight = new System.Windows.Forms.RadioButton();
            rb_Six = new System.Windows.Forms.RadioButton();
            rb_Four = new System.Windows.Forms.RadioButton();
            rb_Double = new System.Windows.Forms.RadioButton();
            rb_Single = new System.Windows.Forms.RadioButton();
            label1 = new System.Windows.Forms.Label();
            pC = new System.Windows.Forms.PrintPreviewControl();
            pDocument = new System.Drawing.Printing.PrintDocument();
            psd = new System.Windows.Forms.PageSetupDialog();
            pd = new System.Windows.Forms.PrintDialog();
            this.lab_Tip = new System.Windows.Forms.Label();
            this.lab_Proc = new System.Windows.Forms.Label();
            this.panel_Tip = new System.Windows.Forms.Panel();
            panel1.SuspendLayout();
            panel2.SuspendLayout();
            panel8.SuspendLayout();
            panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)num_PageNumber).BeginInit();
            panel6.SuspendLayout();
            panel4.SuspendLayout();
            this.panel_Tip.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.Transparent;
            panel1.Controls.Add(panel2);
            panel1.Controls.Add(panel8);
            panel1.Controls.Add(panel5);
            panel1.Controls.Add(panel6);
            panel1.Controls.Add(panel4);
            resources.ApplyResources(panel1, "panel1");
            panel1.Name = "panel1";
            // 
            // panel2
            // 
            panel2.BackColor = System.Drawing.Color.Transparent;
            panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel2.Controls.Add(btn_Print);
            resources.ApplyResources(panel2, "panel2");
            panel2.Name = "panel2";
            // 
            // btn_Print
            // 
            resources.ApplyResources(btn_Print, "btn_Print");
            btn_Print.Name = "btn_Print";
            btn_Print.UseVisualStyleBackColor = true;
            btn_Print.Click += Btn_Print_Click;
            // 
            // panel8
            // 
            panel8.BackColor = System.Drawing.Color.Transparent;
            panel8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel8.Controls.Add(label6);
            panel8.Controls.Add(printList);
            resources.ApplyResources(panel8, "panel8");
            panel8.Name = "panel8";
            // 
            // label6
            // 
            resources.ApplyResources(label6, "label6");
            label6.Name = "label6";
            // 
            // printList
            // 
            resources.ApplyResources(printList, "printList");
            printList.FormattingEnabled = true;
            printList.Name = "printList";
            printList.SelectedIndexChanged += PrintList_SelectedIndexChanged;
            // 
            // panel5
            // 
            panel5.BackColor = System.Drawing.Color.Transparent;
            panel5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel5.Controls.Add(lab_PageCount);
            panel5.Controls.Add(label5);
            panel5.Controls.Add(num_PageNumber);
            panel5.Controls.Add(label3);
            resources.ApplyResources(panel5, "panel5");
            panel5.Name = "panel5";
            // 
            // lab_PageCount
            // 
            lab_PageCount.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(lab_PageCount, "lab_PageCount");
            lab_PageCount.ForeColor = System.Drawing.Color.Blue;
            lab_PageCount.Name = "lab_PageCount";
            // 
            // label5
            // 
            resources.ApplyResources(label5, "label5");
            label5.Name = "label5";
            // 
            // num_PageNumber
            // 
            resources.ApplyResources(num_PageNumber, "num_PageNumber");
            num_PageNumber.Maximum = new decimal(new int[] { 0, 0, 0, 0 });
            num_PageNumber.Name = "num_PageNumber";
            num_PageNumber.ValueChanged += Num_PageNumber_ValueChanged;
            // 
            // label3
            // 
            resources.ApplyResources(label3, "label3");
            label3.Name = "label3";
            // 
            // panel6
            // 
            panel6.BackColor = System.Drawing.Color.Transparent;
            panel6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel6.Controls.Add(cmb_Scale);
            panel6.Controls.Add(label2);
            resources.ApplyResources(panel6, "panel6");
            panel6.Name = "panel6";
            // 
            // cmb_Scale
            // 
            cmb_Scale.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            cmb_Scale.FormattingEnabled = true;
            cmb_Scale.Items.AddRange(new object[] { resources.GetString("cmb_Scale.Items"), resources.GetString("cmb_Scale.Items1"), resources.GetString("cmb_Scale.Items2"), resources.GetString("cmb_Scale.Items3"), resources.GetString("cmb_Scale.Items4"), resources.GetString("cmb_Scale.Items5"), resources.GetString("cmb_Scale.Items6"), resources.GetString("cmb_Scale.Items7"), resources.GetString("cmb_Scale.Items8"), resources.GetString("cmb_Scale.Items9"), resources.GetString("cmb_Scale.Items10"), resources.GetString("cmb_Scale.Items11"), resources.GetString("cmb_Scale.Items12") });
            resources.ApplyResources(cmb_Scale, "cmb_Scale");
            cmb_Scale.Name = "cmb_Scale";
            cmb_Scale.SelectedIndexChanged += Cmb_Scale_SelectedIndexChanged;
            cmb_Scale.KeyUp += Cmb_Scale_KeyUp;
            // 
            // label2
            // 
            resources.ApplyResources(label2, "label2");
            label2.Name = "label2";
            // 
            // panel4
            // 
            panel4.BackColor = System.Drawing.Color.Transparent;
            panel4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            panel4.Controls.Add(rb_Eight);
            panel4.Controls.Add(rb_Six);
            panel4.Controls.Add(rb_Four);
            panel4.Controls.Add(rb_Double);
            panel4.Controls.Add(rb_Single);
            panel4.Controls.Add(label1);
            resources.ApplyResources(panel4, "panel4");
            panel4.Name = "panel4";
            // 
            // rb_Eight
            // 
            resources.ApplyResources(rb_Eight, "rb_Eight");
            rb_Eight.Name = "rb_Eight";
            rb_Eight.TabStop = true;
            rb_Eight.UseVisualStyleBackColor = true;
            rb_Eight.Click += Rb_Single_Click;
            // 
            // rb_Six
            // 
            resources.ApplyResources(rb_Six, "rb_Six");
            rb_Six.Name = "rb_Six";
            rb_Six.TabStop = true;
            rb_Six.UseVisualStyleBackColor = true;
            rb_Six.Click += Rb_Single_Click;
            // 
            // rb_Four
            // 
            resources.ApplyResources(rb_Four, "rb_Four");
            rb_Four.Name = "rb_Four";
            rb_Four.TabStop = true;
            rb_Four.UseVisualStyleBackColor = true;
            rb_Four.Click += Rb_Single_Click;
            // 
            // rb_Double
            // 
            resources.ApplyResources(rb_Double, "rb_Double");
            rb_Double.Name = "rb_Double";
            rb_Double.TabStop = true;
            rb_Double.UseVisualStyleBackColor = true;
            rb_Double.Click += Rb_Single_Click;
            // 
            // rb_Single
            // 
            rb_Single.Checked = true;
            resources.ApplyResources(rb_Single, "rb_Single");
            rb_Single.Name = "rb_Single";
            rb_Single.TabStop = true;
            rb_Single.UseVisualStyleBackColor = true;
            rb_Single.Click += Rb_Single_Click;
            // 
            // label1
            // 
            label1.AutoEllipsis = true;
            resources.ApplyResources(label1, "label1");
            label1.Name = "label1";
            // 
            // pC
            // 
            pC.AutoZoom = false;
            pC.BackColor = System.Drawing.Color.DarkGray;
            resources.ApplyResources(pC, "pC");
            pC.Name = "pC";
            pC.Zoom = 1D;
            pC.KeyUp += PC_KeyUp;
            pC.MouseClick += PC_MouseClick;
            // 
            // pd
            // 
            pd.UseEXDialog = true;
            // 
            // lab_Tip
            // 
            this.lab_Tip.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lab_Tip, "lab_Tip");
            this.lab_Tip.Name = "lab_Tip";
            // 
            // lab_Proc
            // 
            this.lab_Proc.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.lab_Proc, "lab_Proc");
            this.lab_Proc.ForeColor = System.Drawing.Color.Black;
            this.lab_Proc.Name = "lab_Proc";
            // 
            // panel_Tip
            // 
            this.panel_Tip.BackColor = System.Drawing.Color.White;
            this.panel_Tip.Controls.Add(this.lab_Proc);
            resources.ApplyResources(this.panel_Tip, "panel_Tip");
            this.panel_Tip.Name = "panel_Tip";
            // 
            // PrintView_Form
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(this.panel_Tip);
            Controls.Add(this.pC);
            Controls.Add(panel1);
            Controls.Add(this.lab_Tip);
            KeyPreview = true;
            Name = "PrintView_Form";
            Tag = "";
            Load += PrintView_Form_Load;
            KeyUp += PrintView_Form_KeyUp;
            panel1.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel8.ResumeLayout(false);
            panel8.PerformLayout();
            panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)num_PageNumber).EndInit();
            panel6.ResumeLayout(false);
            panel6.PerformLayout();
            panel4.ResumeLayout(false);
            panel4.PerformLayout();
            this.panel_Tip.ResumeLayout(false);
            ResumeLayout(false);
        }
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel5;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Panel panel6;
        private System.Windows.Forms.ComboBox cmb_Scale;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel4;
        private System.Windows.Forms.RadioButton rb_Eight;
        private System.Windows.Forms.RadioButton rb_Six;
        private System.Windows.Forms.RadioButton rb_Four;
        private System.Windows.Forms.RadioButton rb_Double;
        private System.Windows.Forms.RadioButton rb_Single;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button btn_Print;
        private System.Windows.Forms.Panel panel8;
        public System.Windows.Forms.PrintPreviewControl pC;
        private System.Windows.Forms.ListBox printList;
        public System.Windows.Forms.NumericUpDown num_PageNumber;
        public System.Windows.Forms.PageSetupDialog psd;
        private System.Windows.Forms.Label label5;
        public System.Windows.Forms.Label lab_PageCount;
        public System.Windows.Forms.PrintDialog pd;
        private System.Windows.Forms.Label label6;
        private System.Drawing.Printing.PrintDocument pDocument;
        private System.Windows.Forms.Label lab_Tip;
        public System.Windows.Forms.Panel panel_Tip;
        public System.Windows.Forms.Label lab_Proc;
        #endregion
    }
}
