namespace ChaseWord
{
    partial class Edit_Form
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Edit_Form));
            this.lst_Item = new System.Windows.Forms.ListBox();
            this.btn_Font = new System.Windows.Forms.Button();
            this.btn_Color = new System.Windows.Forms.Button();
            this.cmb_Align = new System.Windows.Forms.ComboBox();
            this.lab_Sample = new System.Windows.Forms.Label();
            this.chk_AlgLine = new System.Windows.Forms.CheckBox();
            this.lab_Title = new System.Windows.Forms.Label();
            this.txt_Title = new System.Windows.Forms.TextBox();
            this.lab_MemoFlag = new System.Windows.Forms.Label();
            this.txt_Memo = new System.Windows.Forms.TextBox();
            this.lab_Pic = new System.Windows.Forms.Label();
            this.txt_Pic = new System.Windows.Forms.TextBox();
            this.lab_Tab = new System.Windows.Forms.Label();
            this.num_Tab = new System.Windows.Forms.NumericUpDown();
            this.lab_Top = new System.Windows.Forms.Label();
            this.num_Top = new System.Windows.Forms.NumericUpDown();
            this.lab_Left = new System.Windows.Forms.Label();
            this.num_Left = new System.Windows.Forms.NumericUpDown();
            this.lab_Line = new System.Windows.Forms.Label();
            this.num_Line = new System.Windows.Forms.NumericUpDown();
            this.lab_Word = new System.Windows.Forms.Label();
            this.num_Word = new System.Windows.Forms.NumericUpDown();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.num_Tab)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Top)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Left)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Line)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Word)).BeginInit();
            this.SuspendLayout();
            // 
            // lst_Item
            // 
            this.lst_Item.IntegralHeight = false;
            this.lst_Item.Location = new System.Drawing.Point(12, 12);
            this.lst_Item.Name = "lst_Item";
            this.lst_Item.Size = new System.Drawing.Size(200, 330);
            this.lst_Item.TabIndex = 0;
            this.lst_Item.Items.AddRange(new object[] {
                resources.GetString("lst_Item.Items"),
                resources.GetString("lst_Item.Items1"),
                resources.GetString("lst_Item.Items2"),
                resources.GetString("lst_Item.Items3"),
                resources.GetString("lst_Item.Items4"),
                resources.GetString("lst_Item.Items5"),
                resources.GetString("lst_Item.Items6"),
                resources.GetString("lst_Item.Items7"),
                resources.GetString("lst_Item.Items8"),
                resources.GetString("lst_Item.Items9"),
                resources.GetString("lst_Item.Items10"),
                resources.GetString("lst_Item.Items11"),
                resources.GetString("lst_Item.Items12"),
                resources.GetString("lst_Item.Items13"),
                resources.GetString("lst_Item.Items14"),
                resources.GetString("lst_Item.Items15"),
                resources.GetString("lst_Item.Items16"),
                resources.GetString("lst_Item.Items17"),
                resources.GetString("lst_Item.Items18"),
                resources.GetString("lst_Item.Items19"),
                resources.GetString("lst_Item.Items20")});
            this.lst_Item.SelectedIndexChanged += new System.EventHandler(this.Lst_Item_SelectedIndexChanged);
            // 
            // btn_Font
            // 
            this.btn_Font.Location = new System.Drawing.Point(224, 12);
            this.btn_Font.Name = "btn_Font";
            this.btn_Font.Size = new System.Drawing.Size(80, 27);
            this.btn_Font.TabIndex = 1;
            this.btn_Font.UseVisualStyleBackColor = true;
            this.btn_Font.Click += new System.EventHandler(this.Btn_Font_Click);
            resources.ApplyResources(this.btn_Font, "btn_Font");
            // 
            // btn_Color
            // 
            this.btn_Color.Location = new System.Drawing.Point(310, 12);
            this.btn_Color.Name = "btn_Color";
            this.btn_Color.Size = new System.Drawing.Size(80, 27);
            this.btn_Color.TabIndex = 2;
            this.btn_Color.UseVisualStyleBackColor = true;
            this.btn_Color.Click += new System.EventHandler(this.Btn_Color_Click);
            resources.ApplyResources(this.btn_Color, "btn_Color");
            // 
            // cmb_Align
            // 
            this.cmb_Align.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmb_Align.Location = new System.Drawing.Point(396, 14);
            this.cmb_Align.Name = "cmb_Align";
            this.cmb_Align.Size = new System.Drawing.Size(120, 23);
            this.cmb_Align.TabIndex = 3;
            this.cmb_Align.Items.AddRange(new object[] {
                resources.GetString("cmb_Align.Items"),
                resources.GetString("cmb_Align.Items1"),
                resources.GetString("cmb_Align.Items2")});
            this.cmb_Align.SelectionChangeCommitted += new System.EventHandler(this.Cmb_Align_SelectionChangeCommitted);
            // 
            // lab_Sample
            // 
            this.lab_Sample.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.lab_Sample.Location = new System.Drawing.Point(224, 48);
            this.lab_Sample.Name = "lab_Sample";
            this.lab_Sample.Size = new System.Drawing.Size(384, 80);
            this.lab_Sample.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            resources.ApplyResources(this.lab_Sample, "lab_Sample");
            // 
            // chk_AlgLine
            // 
            this.chk_AlgLine.AutoSize = true;
            this.chk_AlgLine.Location = new System.Drawing.Point(224, 138);
            this.chk_AlgLine.Name = "chk_AlgLine";
            this.chk_AlgLine.TabIndex = 4;
            this.chk_AlgLine.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.chk_AlgLine, "chk_AlgLine");
            // 
            // lab_Title
            // 
            this.lab_Title.AutoSize = true;
            this.lab_Title.Location = new System.Drawing.Point(224, 176);
            this.lab_Title.Name = "lab_Title";
            resources.ApplyResources(this.lab_Title, "lab_Title");
            // 
            // txt_Title
            // 
            this.txt_Title.Location = new System.Drawing.Point(330, 172);
            this.txt_Title.MaxLength = 4;
            this.txt_Title.Name = "txt_Title";
            this.txt_Title.Size = new System.Drawing.Size(60, 23);
            this.txt_Title.TabIndex = 5;
            // 
            // lab_MemoFlag
            // 
            this.lab_MemoFlag.AutoSize = true;
            this.lab_MemoFlag.Location = new System.Drawing.Point(224, 208);
            this.lab_MemoFlag.Name = "lab_MemoFlag";
            resources.ApplyResources(this.lab_MemoFlag, "lab_MemoFlag");
            // 
            // txt_Memo
            // 
            this.txt_Memo.Location = new System.Drawing.Point(330, 204);
            this.txt_Memo.MaxLength = 4;
            this.txt_Memo.Name = "txt_Memo";
            this.txt_Memo.Size = new System.Drawing.Size(60, 23);
            this.txt_Memo.TabIndex = 6;
            // 
            // lab_Pic
            // 
            this.lab_Pic.AutoSize = true;
            this.lab_Pic.Location = new System.Drawing.Point(224, 240);
            this.lab_Pic.Name = "lab_Pic";
            resources.ApplyResources(this.lab_Pic, "lab_Pic");
            // 
            // txt_Pic
            // 
            this.txt_Pic.Location = new System.Drawing.Point(330, 236);
            this.txt_Pic.MaxLength = 4;
            this.txt_Pic.Name = "txt_Pic";
            this.txt_Pic.Size = new System.Drawing.Size(60, 23);
            this.txt_Pic.TabIndex = 7;
            // 
            // lab_Tab
            // 
            this.lab_Tab.AutoSize = true;
            this.lab_Tab.Location = new System.Drawing.Point(410, 176);
            this.lab_Tab.Name = "lab_Tab";
            resources.ApplyResources(this.lab_Tab, "lab_Tab");
            // 
            // num_Tab
            // 
            this.num_Tab.Location = new System.Drawing.Point(528, 172);
            this.num_Tab.Maximum = new decimal(new int[] { 16, 0, 0, 0 });
            this.num_Tab.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_Tab.Name = "num_Tab";
            this.num_Tab.Size = new System.Drawing.Size(80, 23);
            this.num_Tab.TabIndex = 8;
            this.num_Tab.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lab_Top
            // 
            this.lab_Top.AutoSize = true;
            this.lab_Top.Location = new System.Drawing.Point(410, 208);
            this.lab_Top.Name = "lab_Top";
            resources.ApplyResources(this.lab_Top, "lab_Top");
            // 
            // num_Top
            // 
            this.num_Top.Location = new System.Drawing.Point(528, 204);
            this.num_Top.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.num_Top.Name = "num_Top";
            this.num_Top.Size = new System.Drawing.Size(80, 23);
            this.num_Top.TabIndex = 9;
            // 
            // lab_Left
            // 
            this.lab_Left.AutoSize = true;
            this.lab_Left.Location = new System.Drawing.Point(410, 240);
            this.lab_Left.Name = "lab_Left";
            resources.ApplyResources(this.lab_Left, "lab_Left");
            // 
            // num_Left
            // 
            this.num_Left.Location = new System.Drawing.Point(528, 236);
            this.num_Left.Maximum = new decimal(new int[] { 300, 0, 0, 0 });
            this.num_Left.Name = "num_Left";
            this.num_Left.Size = new System.Drawing.Size(80, 23);
            this.num_Left.TabIndex = 10;
            // 
            // lab_Line
            // 
            this.lab_Line.AutoSize = true;
            this.lab_Line.Location = new System.Drawing.Point(410, 272);
            this.lab_Line.Name = "lab_Line";
            resources.ApplyResources(this.lab_Line, "lab_Line");
            // 
            // num_Line
            // 
            this.num_Line.DecimalPlaces = 2;
            this.num_Line.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_Line.Location = new System.Drawing.Point(528, 268);
            this.num_Line.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.num_Line.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_Line.Name = "num_Line";
            this.num_Line.Size = new System.Drawing.Size(80, 23);
            this.num_Line.TabIndex = 11;
            this.num_Line.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // lab_Word
            // 
            this.lab_Word.AutoSize = true;
            this.lab_Word.Location = new System.Drawing.Point(410, 304);
            this.lab_Word.Name = "lab_Word";
            resources.ApplyResources(this.lab_Word, "lab_Word");
            // 
            // num_Word
            // 
            this.num_Word.DecimalPlaces = 2;
            this.num_Word.Increment = new decimal(new int[] { 1, 0, 0, 65536 });
            this.num_Word.Location = new System.Drawing.Point(528, 300);
            this.num_Word.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
            this.num_Word.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_Word.Name = "num_Word";
            this.num_Word.Size = new System.Drawing.Size(80, 23);
            this.num_Word.TabIndex = 12;
            this.num_Word.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(446, 356);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(80, 27);
            this.btn_OK.TabIndex = 13;
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.Btn_OK_Click);
            resources.ApplyResources(this.btn_OK, "btn_OK");
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(532, 356);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(80, 27);
            this.btn_Cancel.TabIndex = 14;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            resources.ApplyResources(this.btn_Cancel, "btn_Cancel");
            // 
            // Edit_Form
            // 
            this.AcceptButton = this.btn_OK;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(624, 395);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.num_Word);
            this.Controls.Add(this.lab_Word);
            this.Controls.Add(this.num_Line);
            this.Controls.Add(this.lab_Line);
            this.Controls.Add(this.num_Left);
            this.Controls.Add(this.lab_Left);
            this.Controls.Add(this.num_Top);
            this.Controls.Add(this.lab_Top);
            this.Controls.Add(this.num_Tab);
            this.Controls.Add(this.lab_Tab);
            this.Controls.Add(this.txt_Pic);
            this.Controls.Add(this.lab_Pic);
            this.Controls.Add(this.txt_Memo);
            this.Controls.Add(this.lab_MemoFlag);
            this.Controls.Add(this.txt_Title);
            this.Controls.Add(this.lab_Title);
            this.Controls.Add(this.chk_AlgLine);
            this.Controls.Add(this.lab_Sample);
            this.Controls.Add(this.cmb_Align);
            this.Controls.Add(this.btn_Color);
            this.Controls.Add(this.btn_Font);
            this.Controls.Add(this.lst_Item);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Edit_Form";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            resources.ApplyResources(this, "$this");
            this.Load += new System.EventHandler(this.Edit_Form_Load);
            ((System.ComponentModel.ISupportInitialize)(this.num_Tab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Top)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Left)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Line)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Word)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.ListBox lst_Item;
        private System.Windows.Forms.Button btn_Font;
        private System.Windows.Forms.Button btn_Color;
        private System.Windows.Forms.ComboBox cmb_Align;
        private System.Windows.Forms.Label lab_Sample;
        private System.Windows.Forms.CheckBox chk_AlgLine;
        private System.Windows.Forms.Label lab_Title;
        private System.Windows.Forms.TextBox txt_Title;
        private System.Windows.Forms.Label lab_MemoFlag;
        private System.Windows.Forms.TextBox txt_Memo;
        private System.Windows.Forms.Label lab_Pic;
        private System.Windows.Forms.TextBox txt_Pic;
        private System.Windows.Forms.Label lab_Tab;
        private System.Windows.Forms.NumericUpDown num_Tab;
        private System.Windows.Forms.Label lab_Top;
        private System.Windows.Forms.NumericUpDown num_Top;
        private System.Windows.Forms.Label lab_Left;
        private System.Windows.Forms.NumericUpDown num_Left;
        private System.Windows.Forms.Label lab_Line;
        private System.Windows.Forms.NumericUpDown num_Line;
        private System.Windows.Forms.Label lab_Word;
        private System.Windows.Forms.NumericUpDown num_Word;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;
    }
}
