namespace ChaseWord
{
    partial class Vert_Form
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                components?.Dispose();
                backImage?.Dispose();
                pic_Page.Image?.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Vert_Form));
            this.pan_Set = new System.Windows.Forms.FlowLayoutPanel();
            this.pan_Page = new System.Windows.Forms.Panel();
            this.pic_Page = new System.Windows.Forms.PictureBox();
            this.btn_Prev = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.num_Page = new System.Windows.Forms.NumericUpDown();
            this.lab_PageCount = new System.Windows.Forms.Label();
            this.btn_PageSetup = new System.Windows.Forms.Button();
            this.btn_Print = new System.Windows.Forms.Button();
            this.cb_Landscape_Center = new System.Windows.Forms.CheckBox();
            this.btn_TextFont = new System.Windows.Forms.Button();
            this.btn_TitleFont = new System.Windows.Forms.Button();
            this.btn_MemoFont = new System.Windows.Forms.Button();
            this.btn_UserFont = new System.Windows.Forms.Button();
            this.btn_BookFont = new System.Windows.Forms.Button();
            this.lab_LineSpace = new System.Windows.Forms.Label();
            this.num_LineSpace = new System.Windows.Forms.NumericUpDown();
            this.lab_WordSpace = new System.Windows.Forms.Label();
            this.num_WordSpace = new System.Windows.Forms.NumericUpDown();
            this.lab_Margin = new System.Windows.Forms.Label();
            this.num_Margin = new System.Windows.Forms.NumericUpDown();
            this.lab_Titel_X = new System.Windows.Forms.Label();
            this.num_Titel_X = new System.Windows.Forms.NumericUpDown();
            this.lab_Text_X = new System.Windows.Forms.Label();
            this.num_Text_X = new System.Windows.Forms.NumericUpDown();
            this.lab_User_X = new System.Windows.Forms.Label();
            this.num_User_X = new System.Windows.Forms.NumericUpDown();
            this.lab_Book_X = new System.Windows.Forms.Label();
            this.num_Book_X = new System.Windows.Forms.NumericUpDown();
            this.lab_Memo_X = new System.Windows.Forms.Label();
            this.num_Memo_X = new System.Windows.Forms.NumericUpDown();
            this.cb_ShowLine = new System.Windows.Forms.CheckBox();
            this.lab_LineWidth = new System.Windows.Forms.Label();
            this.num_LineWidth = new System.Windows.Forms.NumericUpDown();
            this.btn_LineColor = new System.Windows.Forms.Button();
            this.cb_ShowRect = new System.Windows.Forms.CheckBox();
            this.lab_RectWidth = new System.Windows.Forms.Label();
            this.num_RectWidth = new System.Windows.Forms.NumericUpDown();
            this.btn_RectColor = new System.Windows.Forms.Button();
            this.cb_MemoDoubleShow = new System.Windows.Forms.CheckBox();
            this.cb_UserSameMemo = new System.Windows.Forms.CheckBox();
            this.cb_UserFlag_A = new System.Windows.Forms.CheckBox();
            this.cb_UserFlag_B = new System.Windows.Forms.CheckBox();
            this.cb_BookFlag_B = new System.Windows.Forms.CheckBox();
            this.btn_BackColor = new System.Windows.Forms.Button();
            this.btn_BackImg = new System.Windows.Forms.Button();
            this.cb_PrnBackImg = new System.Windows.Forms.CheckBox();
            this.cb_PrnMenulist = new System.Windows.Forms.CheckBox();
            this.btn_Close = new System.Windows.Forms.Button();
            this.pDocument = new System.Drawing.Printing.PrintDocument();
            this.pageSetup = new System.Windows.Forms.PageSetupDialog();
            this.pd = new System.Windows.Forms.PrintDialog();
            this.pan_Set.SuspendLayout();
            this.pan_Page.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pic_Page)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Page)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_LineSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_WordSpace)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Margin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Titel_X)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Text_X)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_User_X)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Book_X)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Memo_X)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_LineWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_RectWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // pan_Set
            // 
            this.pan_Set.AutoScroll = true;
            this.pan_Set.Dock = System.Windows.Forms.DockStyle.Right;
            this.pan_Set.Name = "pan_Set";
            this.pan_Set.Size = new System.Drawing.Size(240, 860);
            this.pan_Set.Controls.Add(this.btn_Prev);
            this.pan_Set.Controls.Add(this.btn_Next);
            this.pan_Set.Controls.Add(this.num_Page);
            this.pan_Set.Controls.Add(this.lab_PageCount);
            this.pan_Set.Controls.Add(this.btn_PageSetup);
            this.pan_Set.Controls.Add(this.btn_Print);
            this.pan_Set.Controls.Add(this.cb_Landscape_Center);
            this.pan_Set.Controls.Add(this.btn_TextFont);
            this.pan_Set.Controls.Add(this.btn_TitleFont);
            this.pan_Set.Controls.Add(this.btn_MemoFont);
            this.pan_Set.Controls.Add(this.btn_UserFont);
            this.pan_Set.Controls.Add(this.btn_BookFont);
            this.pan_Set.Controls.Add(this.lab_LineSpace);
            this.pan_Set.Controls.Add(this.num_LineSpace);
            this.pan_Set.Controls.Add(this.lab_WordSpace);
            this.pan_Set.Controls.Add(this.num_WordSpace);
            this.pan_Set.Controls.Add(this.lab_Margin);
            this.pan_Set.Controls.Add(this.num_Margin);
            this.pan_Set.Controls.Add(this.lab_Titel_X);
            this.pan_Set.Controls.Add(this.num_Titel_X);
            this.pan_Set.Controls.Add(this.lab_Text_X);
            this.pan_Set.Controls.Add(this.num_Text_X);
            this.pan_Set.Controls.Add(this.lab_User_X);
            this.pan_Set.Controls.Add(this.num_User_X);
            this.pan_Set.Controls.Add(this.lab_Book_X);
            this.pan_Set.Controls.Add(this.num_Book_X);
            this.pan_Set.Controls.Add(this.lab_Memo_X);
            this.pan_Set.Controls.Add(this.num_Memo_X);
            this.pan_Set.Controls.Add(this.cb_ShowLine);
            this.pan_Set.Controls.Add(this.lab_LineWidth);
            this.pan_Set.Controls.Add(this.num_LineWidth);
            this.pan_Set.Controls.Add(this.btn_LineColor);
            this.pan_Set.Controls.Add(this.cb_ShowRect);
            this.pan_Set.Controls.Add(this.lab_RectWidth);
            this.pan_Set.Controls.Add(this.num_RectWidth);
            this.pan_Set.Controls.Add(this.btn_RectColor);
            this.pan_Set.Controls.Add(this.cb_MemoDoubleShow);
            this.pan_Set.Controls.Add(this.cb_UserSameMemo);
            this.pan_Set.Controls.Add(this.cb_UserFlag_A);
            this.pan_Set.Controls.Add(this.cb_UserFlag_B);
            this.pan_Set.Controls.Add(this.cb_BookFlag_B);
            this.pan_Set.Controls.Add(this.btn_BackColor);
            this.pan_Set.Controls.Add(this.btn_BackImg);
            this.pan_Set.Controls.Add(this.cb_PrnBackImg);
            this.pan_Set.Controls.Add(this.cb_PrnMenulist);
            this.pan_Set.Controls.Add(this.btn_Close);
            // 
            // pan_Page
            // 
            this.pan_Page.BackColor = System.Drawing.Color.DimGray;
            this.pan_Page.Controls.Add(this.pic_Page);
            this.pan_Page.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pan_Page.Name = "pan_Page";
            // 
            // pic_Page
            // 
            this.pic_Page.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pic_Page.Name = "pic_Page";
            this.pic_Page.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pic_Page.TabStop = false;
            // 
            // btn_Prev
            // 
            resources.ApplyResources(this.btn_Prev, "btn_Prev");
            this.btn_Prev.Name = "btn_Prev";
            this.btn_Prev.Size = new System.Drawing.Size(100, 28);
            this.btn_Prev.UseVisualStyleBackColor = true;
            this.btn_Prev.Click += new System.EventHandler(this.Btn_Prev_Click);
            // 
            // btn_Next
            // 
            resources.ApplyResources(this.btn_Next, "btn_Next");
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(100, 28);
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Next.Click += new System.EventHandler(this.Btn_Next_Click);
            // 
            // num_Page
            // 
            this.num_Page.Name = "num_Page";
            this.num_Page.Size = new System.Drawing.Size(80, 24);
            this.num_Page.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_Page.ValueChanged += new System.EventHandler(this.Num_Page_ValueChanged);
            // 
            // lab_PageCount
            // 
            this.lab_PageCount.Name = "lab_PageCount";
            this.lab_PageCount.Size = new System.Drawing.Size(120, 24);
            this.lab_PageCount.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btn_PageSetup
            // 
            resources.ApplyResources(this.btn_PageSetup, "btn_PageSetup");
            this.btn_PageSetup.Name = "btn_PageSetup";
            this.btn_PageSetup.Size = new System.Drawing.Size(100, 28);
            this.btn_PageSetup.UseVisualStyleBackColor = true;
            this.btn_PageSetup.Click += new System.EventHandler(this.Btn_PageSetup_Click);
            // 
            // btn_Print
            // 
            resources.ApplyResources(this.btn_Print, "btn_Print");
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(100, 28);
            this.btn_Print.UseVisualStyleBackColor = true;
            this.btn_Print.Click += new System.EventHandler(this.Btn_Print_Click);
            // 
            // cb_Landscape_Center
            // 
            resources.ApplyResources(this.cb_Landscape_Center, "cb_Landscape_Center");
            this.cb_Landscape_Center.Name = "cb_Landscape_Center";
            this.cb_Landscape_Center.Size = new System.Drawing.Size(210, 24);
            this.cb_Landscape_Center.UseVisualStyleBackColor = true;
            this.cb_Landscape_Center.CheckedChanged += new System.EventHandler(this.Set_Changed);
            // 
            // btn_TextFont
            // 
            resources.ApplyResources(this.btn_TextFont, "btn_TextFont");
            this.btn_TextFont.Name = "btn_TextFont";
            this.btn_TextFont.Size = new System.Drawing.Size(100, 28);
            this.btn_TextFont.UseVisualStyleBackColor = true;
            this.btn_TextFont.Click += new System.EventHandler(this.Btn_Font_Click);
            // 
            // btn_TitleFont
            // 
            resources.ApplyResources(this.btn_TitleFont, "btn_TitleFont");
            this.btn_TitleFont.Name = "btn_TitleFont";
            this.btn_TitleFont.Size = new System.Drawing.Size(100, 28);
            this.btn_TitleFont.UseVisualStyleBackColor = true;
            this.btn_TitleFont.Click += new System.EventHandler(this.Btn_Font_Click);
            // 
            // btn_MemoFont
            // 
            resources.ApplyResources(this.btn_MemoFont, "btn_MemoFont");
            this.btn_MemoFont.Name = "btn_MemoFont";
            this.btn_MemoFont.Size = new System.Drawing.Size(100, 28);
            this.btn_MemoFont.UseVisualStyleBackColor = true;
            this.btn_MemoFont.Click += new System.EventHandler(this.Btn_Font_Click);
            // 
            // btn_UserFont
            // 
            resources.ApplyResources(this.btn_UserFont, "btn_UserFont");
            this.btn_UserFont.Name = "btn_UserFont";
            this.btn_UserFont.Size = new System.Drawing.Size(100, 28);
            this.btn_UserFont.UseVisualStyleBackColor = true;
            this.btn_UserFont.Click += new System.EventHandler(this.Btn_Font_Click);
            // 
            // btn_BookFont
            // 
            resources.ApplyResources(this.btn_BookFont, "btn_BookFont");
            this.btn_BookFont.Name = "btn_BookFont";
            this.btn_BookFont.Size = new System.Drawing.Size(100, 28);
            this.btn_BookFont.UseVisualStyleBackColor = true;
            this.btn_BookFont.Click += new System.EventHandler(this.Btn_Font_Click);
            // 
            // lab_LineSpace
            // 
            resources.ApplyResources(this.lab_LineSpace, "lab_LineSpace");
            this.lab_LineSpace.Name = "lab_LineSpace";
            this.lab_LineSpace.Size = new System.Drawing.Size(120, 24);
            this.lab_LineSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // num_LineSpace
            // 
            this.num_LineSpace.Name = "num_LineSpace";
            this.num_LineSpace.Size = new System.Drawing.Size(80, 24);
            this.num_LineSpace.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.num_LineSpace.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.num_LineSpace.ValueChanged += new System.EventHandler(this.Set_Changed);
            // 
            // lab_WordSpace
            // 
            resources.ApplyResources(this.lab_WordSpace, "lab_WordSpace");
            this.lab_WordSpace.Name = "lab_WordSpace";
            this.lab_WordSpace.Size = new System.Drawing.Size(120, 24);
            this.lab_WordSpace.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // num_WordSpace
            // 
            this.num_WordSpace.Name = "num_WordSpace";
            this.num_WordSpace.Size = new System.Drawing.Size(80, 24);
            this.num_WordSpace.Minimum = new decimal(new int[] { 100, 0, 0, -2147483648 });
            this.num_WordSpace.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.num_WordSpace.ValueChanged += new System.EventHandler(this.Set_Changed);
            // 
            // lab_Margin
            // 
            resources.ApplyResources(this.lab_Margin, "lab_Margin");
            this.lab_Margin.Name = "lab_Margin";
            this.lab_Margin.Size = new System.Drawing.Size(120, 24);
            this.lab_Margin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // num_Margin
            // 
            this.num_Margin.Name = "num_Margin";
            this.num_Margin.Size = new System.Drawing.Size(80, 24);
            this.num_Margin.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.num_Margin.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.num_Margin.ValueChanged += new System.EventHandler(this.Set_Changed);
            // 
            // lab_Titel_X
            // 
            resources.ApplyResources(this.lab_Titel_X, "lab_Titel_X");
            this.lab_Titel_X.Name = "lab_Titel_X";
            this.lab_Titel_X.Size = new System.Drawing.Size(120, 24);
            this.lab_Titel_X.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // num_Titel_X
            // 
            this.num_Titel_X.Name = "num_Titel_X";
            this.num_Titel_X.Size = new System.Drawing.Size(80, 24);
            this.num_Titel_X.Minimum = new decimal(new int[] { 500, 0, 0, -2147483648 });
            this.num_Titel_X.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.num_Titel_X.ValueChanged += new System.EventHandler(this.Set_Changed);
            // 
            // lab_Text_X
            // 
            resources.ApplyResources(this.lab_Text_X, "lab_Text_X");
            this.lab_Text_X.Name = "lab_Text_X";
            this.lab_Text_X.Size = new System.Drawing.Size(120, 24);
            this.lab_Text_X.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // num_Text_X
            // 
            this.num_Text_X.Name = "num_Text_X";
            this.num_Text_X.Size = new System.Drawing.Size(80, 24);
            this.num_Text_X.Minimum = new decimal(new int[] { 500, 0, 0, -2147483648 });
            this.num_Text_X.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.num_Text_X.ValueChanged += new System.EventHandler(this.Set_Changed);
            // 
            // lab_User_X
            // 
            resources.ApplyResources(this.lab_User_X, "lab_User_X");
            this.lab_User_X.Name = "lab_User_X";
            this.lab_User_X.Size = new System.Drawing.Size(120, 24);
            this.lab_User_X.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // num_User_X
            // 
            this.num_User_X.Name = "num_User_X";
            this.num_User_X.Size = new System.Drawing.Size(80, 24);
            this.num_User_X.Minimum = new decimal(new int[] { 500, 0, 0, -2147483648 });
            this.num_User_X.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.num_User_X.ValueChanged += new System.EventHandler(this.Set_Changed);
            // 
            // lab_Book_X
            // 
            resources.ApplyResources(this.lab_Book_X, "lab_Book_X");
            this.lab_Book_X.Name = "lab_Book_X";
            this.lab_Book_X.Size = new System.Drawing.Size(120, 24);
            this.lab_Book_X.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // num_Book_X
            // 
            this.num_Book_X.Name = "num_Book_X";
            this.num_Book_X.Size = new System.Drawing.Size(80, 24);
            this.num_Book_X.Minimum = new decimal(new int[] { 500, 0, 0, -2147483648 });
            this.num_Book_X.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.num_Book_X.ValueChanged += new System.EventHandler(this.Set_Changed);
            // 
            // lab_Memo_X
            // 
            resources.ApplyResources(this.lab_Memo_X, "lab_Memo_X");
            this.lab_Memo_X.Name = "lab_Memo_X";
            this.lab_Memo_X.Size = new System.Drawing.Size(120, 24);
            this.lab_Memo_X.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // num_Memo_X
            // 
            this.num_Memo_X.Name = "num_Memo_X";
            this.num_Memo_X.Size = new System.Drawing.Size(80, 24);
            this.num_Memo_X.Minimum = new decimal(new int[] { 500, 0, 0, -2147483648 });
            this.num_Memo_X.Maximum = new decimal(new int[] { 500, 0, 0, 0 });
            this.num_Memo_X.ValueChanged += new System.EventHandler(this.Set_Changed);
            // 
            // cb_ShowLine
            // 
            resources.ApplyResources(this.cb_ShowLine, "cb_ShowLine");
            this.cb_ShowLine.Name = "cb_ShowLine";
            this.cb_ShowLine.Size = new System.Drawing.Size(210, 24);
            this.cb_ShowLine.UseVisualStyleBackColor = true;
            this.cb_ShowLine.CheckedChanged += new System.EventHandler(this.Set_Changed);
            // 
            // lab_LineWidth
            // 
            resources.ApplyResources(this.lab_LineWidth, "lab_LineWidth");
            this.lab_LineWidth.Name = "lab_LineWidth";
            this.lab_LineWidth.Size = new System.Drawing.Size(120, 24);
            this.lab_LineWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // num_LineWidth
            // 
            this.num_LineWidth.Name = "num_LineWidth";
            this.num_LineWidth.Size = new System.Drawing.Size(80, 24);
            this.num_LineWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_LineWidth.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.num_LineWidth.ValueChanged += new System.EventHandler(this.Set_Changed);
            // 
            // btn_LineColor
            // 
            resources.ApplyResources(this.btn_LineColor, "btn_LineColor");
            this.btn_LineColor.Name = "btn_LineColor";
            this.btn_LineColor.Size = new System.Drawing.Size(100, 28);
            this.btn_LineColor.UseVisualStyleBackColor = true;
            this.btn_LineColor.Click += new System.EventHandler(this.Btn_Color_Click);
            // 
            // cb_ShowRect
            // 
            resources.ApplyResources(this.cb_ShowRect, "cb_ShowRect");
            this.cb_ShowRect.Name = "cb_ShowRect";
            this.cb_ShowRect.Size = new System.Drawing.Size(210, 24);
            this.cb_ShowRect.UseVisualStyleBackColor = true;
            this.cb_ShowRect.CheckedChanged += new System.EventHandler(this.Set_Changed);
            // 
            // lab_RectWidth
            // 
            resources.ApplyResources(this.lab_RectWidth, "lab_RectWidth");
            this.lab_RectWidth.Name = "lab_RectWidth";
            this.lab_RectWidth.Size = new System.Drawing.Size(120, 24);
            this.lab_RectWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // num_RectWidth
            // 
            this.num_RectWidth.Name = "num_RectWidth";
            this.num_RectWidth.Size = new System.Drawing.Size(80, 24);
            this.num_RectWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.num_RectWidth.Maximum = new decimal(new int[] { 50, 0, 0, 0 });
            this.num_RectWidth.ValueChanged += new System.EventHandler(this.Set_Changed);
            // 
            // btn_RectColor
            // 
            resources.ApplyResources(this.btn_RectColor, "btn_RectColor");
            this.btn_RectColor.Name = "btn_RectColor";
            this.btn_RectColor.Size = new System.Drawing.Size(100, 28);
            this.btn_RectColor.UseVisualStyleBackColor = true;
            this.btn_RectColor.Click += new System.EventHandler(this.Btn_Color_Click);
            // 
            // cb_MemoDoubleShow
            // 
            resources.ApplyResources(this.cb_MemoDoubleShow, "cb_MemoDoubleShow");
            this.cb_MemoDoubleShow.Name = "cb_MemoDoubleShow";
            this.cb_MemoDoubleShow.Size = new System.Drawing.Size(210, 24);
            this.cb_MemoDoubleShow.UseVisualStyleBackColor = true;
            this.cb_MemoDoubleShow.CheckedChanged += new System.EventHandler(this.Set_Changed);
            // 
            // cb_UserSameMemo
            // 
            resources.ApplyResources(this.cb_UserSameMemo, "cb_UserSameMemo");
            this.cb_UserSameMemo.Name = "cb_UserSameMemo";
            this.cb_UserSameMemo.Size = new System.Drawing.Size(210, 24);
            this.cb_UserSameMemo.UseVisualStyleBackColor = true;
            this.cb_UserSameMemo.CheckedChanged += new System.EventHandler(this.Set_Changed);
            // 
            // cb_UserFlag_A
            // 
            resources.ApplyResources(this.cb_UserFlag_A, "cb_UserFlag_A");
            this.cb_UserFlag_A.Name = "cb_UserFlag_A";
            this.cb_UserFlag_A.Size = new System.Drawing.Size(210, 24);
            this.cb_UserFlag_A.UseVisualStyleBackColor = true;
            this.cb_UserFlag_A.CheckedChanged += new System.EventHandler(this.Set_Changed);
            // 
            // cb_UserFlag_B
            // 
            resources.ApplyResources(this.cb_UserFlag_B, "cb_UserFlag_B");
            this.cb_UserFlag_B.Name = "cb_UserFlag_B";
            this.cb_UserFlag_B.Size = new System.Drawing.Size(210, 24);
            this.cb_UserFlag_B.UseVisualStyleBackColor = true;
            this.cb_UserFlag_B.CheckedChanged += new System.EventHandler(this.Set_Changed);
            // 
            // cb_BookFlag_B
            // 
            resources.ApplyResources(this.cb_BookFlag_B, "cb_BookFlag_B");
            this.cb_BookFlag_B.Name = "cb_BookFlag_B";
            this.cb_BookFlag_B.Size = new System.Drawing.Size(210, 24);
            this.cb_BookFlag_B.UseVisualStyleBackColor = true;
            this.cb_BookFlag_B.CheckedChanged += new System.EventHandler(this.Set_Changed);
            // 
            // btn_BackColor
            // 
            resources.ApplyResources(this.btn_BackColor, "btn_BackColor");
            this.btn_BackColor.Name = "btn_BackColor";
            this.btn_BackColor.Size = new System.Drawing.Size(100, 28);
            this.btn_BackColor.UseVisualStyleBackColor = true;
            this.btn_BackColor.Click += new System.EventHandler(this.Btn_BackColor_Click);
            // 
            // btn_BackImg
            // 
            resources.ApplyResources(this.btn_BackImg, "btn_BackImg");
            this.btn_BackImg.Name = "btn_BackImg";
            this.btn_BackImg.Size = new System.Drawing.Size(100, 28);
            this.btn_BackImg.UseVisualStyleBackColor = true;
            this.btn_BackImg.Click += new System.EventHandler(this.Btn_BackImg_Click);
            // 
            // cb_PrnBackImg
            // 
            resources.ApplyResources(this.cb_PrnBackImg, "cb_PrnBackImg");
            this.cb_PrnBackImg.Name = "cb_PrnBackImg";
            this.cb_PrnBackImg.Size = new System.Drawing.Size(210, 24);
            this.cb_PrnBackImg.UseVisualStyleBackColor = true;
            this.cb_PrnBackImg.CheckedChanged += new System.EventHandler(this.Set_Changed);
            // 
            // cb_PrnMenulist
            // 
            resources.ApplyResources(this.cb_PrnMenulist, "cb_PrnMenulist");
            this.cb_PrnMenulist.Name = "cb_PrnMenulist";
            this.cb_PrnMenulist.Size = new System.Drawing.Size(210, 24);
            this.cb_PrnMenulist.UseVisualStyleBackColor = true;
            this.cb_PrnMenulist.CheckedChanged += new System.EventHandler(this.Set_Changed);
            // 
            // btn_Close
            // 
            resources.ApplyResources(this.btn_Close, "btn_Close");
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(100, 28);
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.Btn_Close_Click);
            // 
            // pDocument
            // 
            this.pDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.PDocument_BeginPrint);
            this.pDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.PDocument_PrintPage);
            // 
            // pageSetup
            // 
            this.pageSetup.Document = this.pDocument;
            // 
            // pd
            // 
            this.pd.UseEXDialog = true;
            // 
            // Vert_Form
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1300, 860);
            this.Controls.Add(this.pan_Page);
            this.Controls.Add(this.pan_Set);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "Vert_Form";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.Vert_Form_Load);
            this.pan_Set.ResumeLayout(false);
            this.pan_Page.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pic_Page)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Page)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_LineSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_WordSpace)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Margin)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Titel_X)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Text_X)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_User_X)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Book_X)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_Memo_X)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_LineWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.num_RectWidth)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.FlowLayoutPanel pan_Set;
        private System.Windows.Forms.Panel pan_Page;
        private System.Windows.Forms.PictureBox pic_Page;
        private System.Windows.Forms.Button btn_Prev;
        private System.Windows.Forms.Button btn_Next;
        private System.Windows.Forms.NumericUpDown num_Page;
        private System.Windows.Forms.Label lab_PageCount;
        private System.Windows.Forms.Button btn_PageSetup;
        private System.Windows.Forms.Button btn_Print;
        private System.Windows.Forms.CheckBox cb_Landscape_Center;
        private System.Windows.Forms.Button btn_TextFont;
        private System.Windows.Forms.Button btn_TitleFont;
        private System.Windows.Forms.Button btn_MemoFont;
        private System.Windows.Forms.Button btn_UserFont;
        private System.Windows.Forms.Button btn_BookFont;
        private System.Windows.Forms.Label lab_LineSpace;
        private System.Windows.Forms.NumericUpDown num_LineSpace;
        private System.Windows.Forms.Label lab_WordSpace;
        private System.Windows.Forms.NumericUpDown num_WordSpace;
        private System.Windows.Forms.Label lab_Margin;
        private System.Windows.Forms.NumericUpDown num_Margin;
        private System.Windows.Forms.Label lab_Titel_X;
        private System.Windows.Forms.NumericUpDown num_Titel_X;
        private System.Windows.Forms.Label lab_Text_X;
        private System.Windows.Forms.NumericUpDown num_Text_X;
        private System.Windows.Forms.Label lab_User_X;
        private System.Windows.Forms.NumericUpDown num_User_X;
        private System.Windows.Forms.Label lab_Book_X;
        private System.Windows.Forms.NumericUpDown num_Book_X;
        private System.Windows.Forms.Label lab_Memo_X;
        private System.Windows.Forms.NumericUpDown num_Memo_X;
        private System.Windows.Forms.CheckBox cb_ShowLine;
        private System.Windows.Forms.Label lab_LineWidth;
        private System.Windows.Forms.NumericUpDown num_LineWidth;
        private System.Windows.Forms.Button btn_LineColor;
        private System.Windows.Forms.CheckBox cb_ShowRect;
        private System.Windows.Forms.Label lab_RectWidth;
        private System.Windows.Forms.NumericUpDown num_RectWidth;
        private System.Windows.Forms.Button btn_RectColor;
        private System.Windows.Forms.CheckBox cb_MemoDoubleShow;
        private System.Windows.Forms.CheckBox cb_UserSameMemo;
        private System.Windows.Forms.CheckBox cb_UserFlag_A;
        private System.Windows.Forms.CheckBox cb_UserFlag_B;
        private System.Windows.Forms.CheckBox cb_BookFlag_B;
        private System.Windows.Forms.Button btn_BackColor;
        private System.Windows.Forms.Button btn_BackImg;
        private System.Windows.Forms.CheckBox cb_PrnBackImg;
        private System.Windows.Forms.CheckBox cb_PrnMenulist;
        private System.Windows.Forms.Button btn_Close;
        private System.Drawing.Printing.PrintDocument pDocument;
        public System.Windows.Forms.PageSetupDialog pageSetup;
        private System.Windows.Forms.PrintDialog pd;
    }
}
