/*
 * Holds the program's adjustable settings for the tree and text views, printing, a vertical
 * layout, a popup remark window and line drawing, as one object made only of public get/set
 * auto-properties. The constructor assigns a default to all of them but one, Tree_IsMouseWheel,
 * which keeps the language default of false. Fonts are created as new System.Drawing.Font objects
 * and colors as System.Drawing.Color values, and strings and StringBuilder hold the remaining
 * data. No member reads, checks or links the values, so their ranges and meanings depend entirely
 * on the code that sets and reads them. Dispose, the only other method, has an empty body.
 */
namespace ChaseWord
{
    /// <summary>
    /// Settings holder with no static members, so each instance carries its own copy of every
    /// value, and a change made through one instance is not seen through another.
    /// </summary>
    public class Cw_Globar_Var
    {
        /// <summary>
        /// Assigns the defaults group by group, in the same order as the regions below. Order
        /// matters in one place: Fnt_Italic, Fnt_Bold and Fnt_ItalicBold read Fnt_Edit's Name and
        /// Size, so Fnt_Edit must already be assigned when those lines run, or the reads would hit
        /// a null reference.
        /// </summary>
        public Cw_Globar_Var()
        {
            // The four Scr_Show_ flags all start true, so every screen part they govern begins
            // visible on a new instance.
            Scr_Show_Status = true;             //状态栏
            Scr_Show_Title = true;              //标题栏
            Scr_Show_List = true;               //目录位视
            Scr_Show_Memo = true;               //提示栏
            // Tree_Width is an int, while the tree margins further down are short; its 250 equals
            // the default Memo_Width, so both side areas start equally wide.
            Tree_Width = 250;                   //目录区域宽度

            TreeNodeExpand = false;             //树形菜单展开空状态

            // Every node counter here starts at zero: CurrNodeIndex, the three ShowNode_ values
            // and the TreeViewUpDown move count.
            CurrNodeIndex = 0;
            ShowNode_Offset = 0;
            ShowNode_Curr = 0;                  //当前结点
            ShowNode_Max = 0;                   //总结点数
            TreeViewUpDown = 0;
            // Select_Node starts at -1 while every other node counter starts at 0, so a real
            // selection of index 0 can be told apart from the freshly constructed state.
            Select_Node = -1;
            ShowCheck = false;                  //目录是否有复选框
            // These focus and hover flags start false; they describe live state of the tree area,
            // yet they are stored in the same object as the persistent style settings.
            Is_Tree_View_MouseWheel = false;    //目录光标是否在目录栏中
            TreeIsFocus = false;                //目录栏是否有焦点
            IsTreeLineShow = false;             //目录缩进线是否有显示
            IsTreeBackimg = false;              //目录是否显示背景图片


            //显示区参数设置
            TreeFont = new System.Drawing.Font("Microsoft YaHei UI", 10.5f);
            // TreeFont, created just above, is a 10.5-point regular face: the two-argument Font
            // constructor measures in points and uses the Regular style, and if the named family
            // is not installed GDI+ substitutes a default family instead of throwing.
            TreeFontColor = System.Drawing.Color.Black;
            // The tree background is kept as text of four comma-separated numbers rather than as a
            // Color value; Vert_Backimg_Str below uses the same four-number form, and
            // IsTreeBackimg starts false.
            TreeBackImg = "255,255,255,255";

            // Tree spacing is stored as floats, 1.5 for lines and 1.1 for characters; the text,
            // memo and memo-edit views start with the same pair, but each view has its own
            // properties, so changing one leaves the others as they are.
            Tree_LineSpace = 1.5f;              //树形菜单行距
            Tree_WordSpace = 1.1f;              //树形菜单字距
            // Tree margins start at 12 on both sides, while the text, memo and memo-edit left
            // margins start at 36.
            Tree_Margin_Top = 12;               //上边距
            Tree_Margin_Left = 12;              //左边距

            Text_MarginLeft = 36;
            Text_MarginTop = 36;
            Memo_MarginLeft = 36;
            Memo_MarginTop = 36;
            Memo_Width = 250;

            // The memo-edit view differs from the memo view only in its top margin, 12 here
            // against 36 for Memo_MarginTop.
            Memo_Edit_MarginLeft = 36;
            Memo_Edit_MarginTop = 12;

            Text_LineSpace = 1.5f;
            Text_WordSpace = 1.1f;
            Memo_LineSpace = 1.5f;
            Memo_WordSpace = 1.1f;

            Memo_Edit_LineSpace = 1.5f;
            Memo_Edit_WordSpace = 1.1f;

            //显示区字体颜色设置区参数
            Fnt_Title = new("Microsoft YaHei UI", 22f, System.Drawing.FontStyle.Bold);
            // Fnt_Title, created just above with a target-typed new, is 22-point bold, the same
            // size and style as Fnt_Lever0; the two are separate Font objects, so replacing one
            // leaves the other untouched.
            Fnt_Edit = new("Microsoft YaHei UI", 12f, System.Drawing.FontStyle.Regular);
            // Fnt_Edit_Sec starts identical to Fnt_Edit at 12-point regular, so by default only
            // its color, Clr_Edit_Sec, sets it apart from body text.
            Fnt_Edit_Sec = new("Microsoft YaHei UI", 12f, System.Drawing.FontStyle.Regular);
            Fnt_Book = new("Microsoft YaHei UI", 12f, System.Drawing.FontStyle.Bold);
            Fnt_Ref = new("Microsoft YaHei UI", 12f, System.Drawing.FontStyle.Italic);
            Fnt_MemoFlag = new("Microsoft YaHei UI", 8f, System.Drawing.FontStyle.Regular);       //注释区标记

            // Derived from Fnt_Edit at construction time: with the default 12-point face this
            // yields a 12-point italic. The copy is taken once, so replacing Fnt_Edit later does
            // not update Fnt_Italic, Fnt_Bold or Fnt_ItalicBold.
            Fnt_Italic = new(Fnt_Edit.Name, Fnt_Edit.Size, System.Drawing.FontStyle.Italic);        //斜体
            Fnt_Bold = new(Fnt_Edit.Name, Fnt_Edit.Size, System.Drawing.FontStyle.Bold);             //加粗
            // FontStyle is a flags enum, so Italic | Bold gives one font carrying both styles.
            Fnt_ItalicBold = new(Fnt_Edit.Name, Fnt_Edit.Size, System.Drawing.FontStyle.Italic | System.Drawing.FontStyle.Bold);    //粗斜体

            // Heading fonts step down in size from level 0 to level 6: 22, 20, 18, 16, 14, 12 and
            // 11 points, all bold.
            Fnt_Lever0 = new("Microsoft YaHei UI", 22f, System.Drawing.FontStyle.Bold);
            Fnt_Lever1 = new("Microsoft YaHei UI", 20f, System.Drawing.FontStyle.Bold);
            Fnt_Lever2 = new("Microsoft YaHei UI", 18f, System.Drawing.FontStyle.Bold);
            Fnt_Lever3 = new("Microsoft YaHei UI", 16f, System.Drawing.FontStyle.Bold);
            Fnt_Lever4 = new("Microsoft YaHei UI", 14f, System.Drawing.FontStyle.Bold);
            Fnt_Lever5 = new("Microsoft YaHei UI", 12f, System.Drawing.FontStyle.Bold);
            Fnt_Lever6 = new("Microsoft YaHei UI", 11f, System.Drawing.FontStyle.Bold);

            // The five summary fonts start identical at 11-point italic, so by default only their
            // colors and alignments tell them apart.
            Fnt_Summary1 = new("Microsoft YaHei UI", 11f, System.Drawing.FontStyle.Italic);
            Fnt_Summary2 = new("Microsoft YaHei UI", 11f, System.Drawing.FontStyle.Italic);
            Fnt_Summary3 = new("Microsoft YaHei UI", 11f, System.Drawing.FontStyle.Italic);
            Fnt_Summary4 = new("Microsoft YaHei UI", 11f, System.Drawing.FontStyle.Italic);
            Fnt_Summary5 = new("Microsoft YaHei UI", 11f, System.Drawing.FontStyle.Italic);

            // Fnt_Memo_Edit starts at 12 points and Fnt_Memo at 10.5, the same size as TreeFont.
            Fnt_Memo_Edit = new("Microsoft YaHei UI", 12f, System.Drawing.FontStyle.Regular);
            Fnt_Memo = new("Microsoft YaHei UI", 10.5f, System.Drawing.FontStyle.Regular);

            // These four-argument FromArgb calls take alpha first, then red, green and blue; 255
            // in the first place makes each color opaque, so (255, 128, 0, 0) is opaque with red
            // 128 and no green or blue.
            Clr_Title = System.Drawing.Color.FromArgb(255, 128, 0, 0);          //标题
            Clr_Edit = System.Drawing.Color.Black;                              //正文
            // Because Fnt_Edit_Sec starts equal to Fnt_Edit, this named color is the only default
            // that distinguishes the parallel text from body text.
            Clr_Edit_Sec = System.Drawing.Color.DarkOrange;                     //正文正体平行字
            // Clr_Book and Clr_Bold start with the same value, 0,0,255, but they are independent
            // properties.
            Clr_Book = System.Drawing.Color.FromArgb(255, 0, 0, 255);           //条文
            Clr_Ref = System.Drawing.Color.FromArgb(255, 181, 90, 0);           //参考文献或者文件名引用
            Clr_MemoFlag = System.Drawing.Color.FromArgb(255, 0, 0, 219);       //主显示区注释的标识号。

            Clr_Italic = System.Drawing.Color.FromArgb(255, 255, 0, 0);         //斜体
            Clr_Bold = System.Drawing.Color.FromArgb(255, 0, 0, 255);           //加粗
            Clr_ItalicBold = System.Drawing.Color.FromArgb(255, 0, 125, 0);     //粗斜体

            // Clr_Lever0 starts equal to Clr_Title, and Clr_Lever5 and Clr_Lever6 share one value;
            // each is a separate property, so equal defaults create no link between them.
            Clr_Lever0 = System.Drawing.Color.FromArgb(255, 128, 0, 0);
            Clr_Lever1 = System.Drawing.Color.FromArgb(255, 0, 0, 210);
            Clr_Lever2 = System.Drawing.Color.FromArgb(255, 128, 0, 255);
            Clr_Lever3 = System.Drawing.Color.FromArgb(255, 128, 64, 64);
            Clr_Lever4 = System.Drawing.Color.FromArgb(255, 122, 0, 244);
            Clr_Lever5 = System.Drawing.Color.FromArgb(255, 0, 0, 160);
            Clr_Lever6 = System.Drawing.Color.FromArgb(255, 0, 0, 160);

            // Summary colors 3 and 5 start with the same value, 0,128,0; the other three differ.
            Clr_Summary1 = System.Drawing.Color.FromArgb(255, 255, 0, 0);
            Clr_Summary2 = System.Drawing.Color.FromArgb(255, 0, 0, 255);
            Clr_Summary3 = System.Drawing.Color.FromArgb(255, 0, 128, 0);
            Clr_Summary4 = System.Drawing.Color.FromArgb(255, 128, 0, 255);
            Clr_Summary5 = System.Drawing.Color.FromArgb(255, 0, 128, 0);

            Clr_Memo_Edit = System.Drawing.Color.Black;
            Clr_Memo = System.Drawing.Color.Black;

            // Both editing areas start with a white background.
            Clr_Edit_BackColor = System.Drawing.Color.White;            //主编辑区的背景颜色
            Clr_Memo_Edit_BackColor = System.Drawing.Color.White;       //注释编辑区的背景颜色

            // Alignment settings are bytes; the defaults use only 0, 1 and 2, and the comments
            // identify 0 as left alignment. No code here limits the range, so any byte value up to
            // 255 can be stored.
            Alg_Main_Edit = 0;                  //主窗口左对齐
            Alg_Lever0 = 1;
            Alg_Lever1 = 1;
            Alg_Lever2 = 1;
            Alg_Lever3 = 1;
            Alg_Lever4 = 1;
            Alg_Lever5 = 1;
            Alg_Lever6 = 1;

            // Summary alignment starts mixed: level 1 at 0, levels 2 and 3 at 1, and levels 4 and
            // 5 at 2.
            Alg_summary1 = 0;                  //总结点左对齐
            Alg_summary2 = 1;
            Alg_summary3 = 1;
            Alg_summary4 = 2;
            Alg_summary5 = 2;

            Alg_Line = 0;                      //主编辑区的缩进行


            //打印设置界面参数
            Prn_text_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 9f);
            // Print body fonts, Prn_text_Fnt created just above and its secondary form here, start
            // at 9 points regular, smaller than the 12-point screen Fnt_Edit; print and screen
            // styles are kept in separate properties.
            Prn_text_Fnt_Sec = new System.Drawing.Font("Microsoft YaHei UI", 9f);
            // Print sizes run 18, 16, 14, 12, 11, 10 and 9 points from the title down to level 6,
            // all bold; the table-of-contents fonts below repeat those sizes as separate Font
            // objects.
            Prn_Title_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 18f, System.Drawing.FontStyle.Bold);
            Prn_Level_1_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 16f, System.Drawing.FontStyle.Bold);
            Prn_Level_2_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 14f, System.Drawing.FontStyle.Bold);
            Prn_Level_3_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 12f, System.Drawing.FontStyle.Bold);
            Prn_Level_4_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 11f, System.Drawing.FontStyle.Bold);
            Prn_Level_5_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 10f, System.Drawing.FontStyle.Bold);
            Prn_Level_6_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 9f, System.Drawing.FontStyle.Bold);
            Prn_Menu_Title_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 18f, System.Drawing.FontStyle.Bold);     //目录标题的字体
            Prn_Menu_Level_1_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 16f, System.Drawing.FontStyle.Bold);
            Prn_Menu_Level_2_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 14f, System.Drawing.FontStyle.Bold);
            Prn_Menu_Level_3_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 12f, System.Drawing.FontStyle.Bold);
            Prn_Menu_Level_4_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 11f, System.Drawing.FontStyle.Bold);
            Prn_Menu_Level_5_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 10f, System.Drawing.FontStyle.Bold);
            Prn_Menu_Level_6_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 9f, System.Drawing.FontStyle.Bold);

            // At 8 points, the print memo marker font is the smallest print font and matches the
            // 8-point screen Fnt_MemoFlag.
            Prn_Memo_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 8f);     //注释的标识
            Prn_User_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 9f);     //用户自定义参数，以及引用的文档的字体
            Prn_Book_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 9f);     //条文标识的字体

            // All five print summary fonts start at 9-point italic.
            Prn_Summary_01_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 9f, System.Drawing.FontStyle.Italic);
            Prn_Summary_02_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 9f, System.Drawing.FontStyle.Italic);
            Prn_Summary_03_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 9f, System.Drawing.FontStyle.Italic);
            Prn_Summary_04_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 9f, System.Drawing.FontStyle.Italic);
            Prn_Summary_05_Fnt = new System.Drawing.Font("Microsoft YaHei UI", 9f, System.Drawing.FontStyle.Italic);

            // Every print color is opaque. Body, secondary, memo and summary colors start black,
            // while the user and book colors reuse the screen values of Clr_Ref (181,90,0) and
            // Clr_Book (0,0,255).
            Prn_text_Fnt_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Prn_text_Fnt_Sec_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            // The print title color starts at the same 128,0,0 value as the screen Clr_Title.
            Prn_Title_Fnt_Color = System.Drawing.Color.FromArgb(255, 128, 0, 0);
            Prn_Level_1_Fnt_Color = System.Drawing.Color.FromArgb(255, 128, 0, 128);
            Prn_Level_2_Fnt_Color = System.Drawing.Color.FromArgb(255, 128, 128, 0);
            Prn_Level_3_Fnt_Color = System.Drawing.Color.FromArgb(255, 0, 0, 128);
            Prn_Level_4_Fnt_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Prn_Level_5_Fnt_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Prn_Level_6_Fnt_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Prn_Memo_Fnt_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Prn_User_Fnt_Color = System.Drawing.Color.FromArgb(255, 181, 90, 0);
            Prn_Book_Fnt_Color = System.Drawing.Color.FromArgb(255, 0, 0, 255);
            Prn_Summary_01_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Prn_Summary_02_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Prn_Summary_03_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Prn_Summary_04_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Prn_Summary_05_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);

            // Print alignment follows the screen pattern, with body text at 0 and the title and
            // heading levels at 1. Unlike the screen defaults, all five print summaries start at
            // 0.
            Prn_Text_Middle = 0; //正文居左
            Prn_Title_Middle = 1;
            Prn_Level_1_Middle = 1;
            Prn_Level_2_Middle = 1;
            Prn_Level_3_Middle = 1;
            Prn_Level_4_Middle = 1;
            Prn_Level_5_Middle = 1;
            Prn_Level_6_Middle = 1;
            Prn_Summary_01_Aligment = 0;
            Prn_Summary_02_Aligment = 0;
            Prn_Summary_03_Aligment = 0;
            Prn_Summary_04_Aligment = 0;
            Prn_Summary_05_Aligment = 0;
            Prn_Memo_IsMiddle = 0;

            // The page-number flag starts true and the table-of-contents flag false.
            Prn_Page_Info = true;         //默认页码
            Prn_List_Info = false;        //默认目录
            Prn_New_Page = false;         //默认当存在换页时，换页的标识符
            // Prn_Memo and Prn_Img are byte selectors that both start at 0.
            Prn_Memo = 0; //脚注标识是-[1]...[2]
            Prn_Img = 0; //图例标识是-图1...

            Prn_Menu_Number = false;     //目录编号
            Prn_Menu_FontColor = false;  //目录是否使用此字体

            // The marker texts default to the full-width brackets 〔 and 〕 with the label 注 for
            // notes and 图 for figures; the note and figure texts are stored separately, so they
            // can be changed independently.
            Prn_M_Before = "〔";
            Prn_M_Last = "〕";
            Prn_M_Info = "注";
            Prn_Pic_Before = "〔";
            Prn_Pic_Last = "〕";
            Prn_Pic_Info = "图";

            Prn_Menu_Flag = ".";

            Prn_MenuList_Style = 0;
            // The table-of-contents heading text has a space between its two characters;
            // Prn_MenuList_Style is an int style number that starts at 0.
            Prn_MenuList_String = "目 录";
            Prn_PageFirstText = "页";
            Prn_PageLastText = "";

            // Print line height is a float (1.5), but print word spacing is an int (1), unlike the
            // float word spacing of the screen views.
            Prn_LineHeight = 1.5f;
            Prn_WordSpace = 1;

            Prn_ClearLine = true;        //使用文本处理器清理空行，改为程序处理

            // The user-type A and B flags and the book flag start true here and again in the
            // vertical group; the two groups are stored separately.
            Prn_UserFlag_A = true;       //用户自定义数据类型A是否显示标识
            Prn_UserFlag_B = true;       //用户自定义数据类型B是否显示标识
            Prn_BookFlag_B = true;       //条文最后一行显示条-符号

            //页脚页眉设置
            Prn_PageNumber_Font = new System.Drawing.Font("Microsoft YaHei UI", 9f, System.Drawing.FontStyle.Italic);
            // The page-number font, created just above, is 9-point italic, and its color is opaque
            // black.
            Prn_PageNumberColor = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Prn_PageNumber_Where = false; //页码在上方
            Prn_PageNumber_Position = 0; //页码居左

            // The header and footer options all start off, and Prn_New_Page_Lever starts at 0.
            Prn_AddFirstTitle_Header = false;   //是否添加首段题头到页眉
            Prn_Header_Line = false;            //是否添加页眉下横线
            Prn_Footer_Line = false;            //是否添加页脚上横线
            Prn_New_Page_Lever = 0;             //分页条件结点级别

            // The paper name and the numbers below are independent fields. 827 × 1169 equals A4's
            // 8.27 × 11.69 inches counted in hundredths of an inch, so each margin of 100 is then
            // one inch. Setting the name does not change the sizes, and changing the sizes does
            // not change the name.
            Prn_PaperName = "A4";                   //页面尺寸的字符串名称，是和大小相关的字段。
            Prn_PaperSize_Width = 827;              //纸张宽度
            Prn_PaperSize_Height = 1169;            //纸张高度
            Prn_PaperSize_Margin_Top = 100;         //上边距
            Prn_PaperSize_Margin_Bootom = 100;      //下边距
            Prn_PaperSize_Margin_Left = 100;        //左边距
            Prn_PaperSize_Margin_Right = 100;       //右边距
            // Horizontal printing starts in portrait (false), while the vertical print settings
            // further down start in landscape with the same A4 numbers.
            Prn_PaperSize_Landscape = false;         //纸张方向

            //markdown打印设置
            Prn_MD_Italic_Color = System.Drawing.Color.FromArgb(230, 0, 0);
            // The markdown colors use the three-argument FromArgb overload, so their numbers are
            // red, green and blue with alpha fixed at 255, unlike the four-argument calls
            // elsewhere, where the first number is alpha.
            Prn_MD_Bold_Color = System.Drawing.Color.FromArgb(170, 60, 0);
            Prn_MD_BoldItalic_Color = System.Drawing.Color.FromArgb(0, 0, 200);

            //竖版
            Vert_Text = new System.Text.StringBuilder().Append('\n');

            // Vert_Text, set just above, starts as a StringBuilder holding one newline character,
            // so a new instance reports a Length of 1, not 0. The vertical background uses the
            // same four-number text form as TreeBackImg.
            Vert_Backimg_Str = "255,255,255,255";  //文章背景类型及参数

            // The vertical spacing values are ints that start at 0, not the 1.5 and 1.1 float
            // factors used by the horizontal views.
            Vert_LineSpace = 0;                 //字数行数
            Vert_WordSpace = 0;

            Vert_IsBackimg = false;             //是否使用背景色或者图片

            // The center line and the frame are both shown by default; further down their widths
            // start at 1 and 3, and both colors start at opaque 255,0,0.
            Vert_ShowLine = true;               //显示中线
            Vert_ShowRect = true;               //竖版文章框线
            Vert_MemoDoubleShow = true;         //双重注释显示内容设置

            Vert_PrnBackImg = false;             //打印背景图片
            Vert_PrnMenuList = true;             //打印目录

            Vert_UserSameMemo = false;
            Vert_UserFlag_A = true;            //用户自定义正文类型A是否显示标识
            Vert_UserFlag_B = true;            //用户自定义注释类型B是否显示标识
            Vert_BookFlag_B = true;            //条文最后一行显示条-符号

            // Vert_LineWidth and Vert_RectWidth are ints that pair with the Vert_ShowLine and
            // Vert_ShowRect flags above.
            Vert_LineWidth = 1;
            Vert_RectWidth = 3;

            // The vertical layout uses a single int margin of 30 instead of four separate margins;
            // all five X offsets start at 0.
            Vert_Margin = 30;
            Vert_Titel_X_Offset = 0;
            Vert_Text_X_Offset = 0;
            Vert_User_X_Offset = 0;
            Vert_Book_X_Offset = 0;
            Vert_Memo_X_Offset = 0;

            //竖版文章字体样式
            Vert_TextFont = new System.Drawing.Font("Microsoft YaHei UI", 16f, System.Drawing.FontStyle.Bold); //文章字体样式
            // The vertical fonts start larger than the screen body font: body, user and book text
            // at 16 points (body bold), the title at 20-point bold, and memos at 9 points regular.
            Vert_TitleFont = new System.Drawing.Font("Microsoft YaHei UI", 20f, System.Drawing.FontStyle.Bold); //标题字体样式
            Vert_MemoFont = new System.Drawing.Font("Microsoft YaHei UI", 9f);   //注释字体样式
            Vert_UserFont = new System.Drawing.Font("Microsoft YaHei UI", 16f); //用户自定义字体样式
            Vert_BookFont = new System.Drawing.Font("Microsoft YaHei UI", 16f);  //条文字体样式

            //竖版文章字体颜色
            Vert_TextFontColor = System.Drawing.Color.FromArgb(255, 0, 0, 0);  //文章字体颜色
            // The title, memo, user and book colors all start at the value 0,0,160, with body text
            // in black.
            Vert_TitleFontColor = System.Drawing.Color.FromArgb(255, 0, 0, 160);  //标题字体颜色
            Vert_MemoFontColor = System.Drawing.Color.FromArgb(255, 0, 0, 160); //注释字体颜色
            Vert_UserFontColor = System.Drawing.Color.FromArgb(255, 0, 0, 160); //用户自定义字体颜色
            Vert_BookFontColor = System.Drawing.Color.FromArgb(255, 0, 0, 160); //条文字体颜色
            Vert_RectColor = System.Drawing.Color.FromArgb(255, 255, 0, 0); ;
            Vert_LineColor = System.Drawing.Color.FromArgb(255, 255, 0, 0);

            //竖版打印页面参数
            Vert_Prn_PaperName = "A4";
            // The vertical print paper repeats the horizontal A4 numbers, but in separate
            // properties, so the two layouts can use different paper.
            Vert_Prn_PaperSize_Width = 827;
            Vert_Prn_PaperSize_Height = 1169;
            Vert_Prn_PaperSize_Margin_Top = 100;
            Vert_Prn_PaperSize_Margin_Bootom = 100;
            Vert_Prn_PaperSize_Margin_Left = 100;
            Vert_Prn_PaperSize_Margin_Right = 100;

            // Landscape starts true here but false for Prn_PaperSize_Landscape, so the two print
            // groups start with opposite orientations.
            Vert_Prn_PaperSize_Landscape = true;
            Vert_Prn_PaperSize_Center = false;

            //弹出地址备注字体颜色设置
            Remark_Title_Font = new System.Drawing.Font("Microsoft YaHei UI", 12f, System.Drawing.FontStyle.Bold);
            // The remark popup fonts are 12-point bold for the title (just above) and 11-point
            // regular for the text, and both colors start opaque black.
            Remark_Text_Font = new System.Drawing.Font("Microsoft YaHei UI", 11f, System.Drawing.FontStyle.Regular);

            Remark_Title_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            Remark_Text_Color = System.Drawing.Color.FromArgb(255, 0, 0, 0);
            // The remark background is stored as the text that Cw_ColorTrans.CololrToString
            // returns for a Color, not as a Color value; Remark_Background_IsImg starts false.
            Remark_Background = Cw_ColorTrans.CololrToString(System.Drawing.Color.FromArgb(255, 255, 224, 202));   //?未使用
            Remark_Background_IsImg = false;  //?未使用

            //评论文档画线参数设置
            Line_Height = 3;         //线条宽度
            // Line_Height, assigned just above, is an int that starts at 3; the line color starts
            // at the named DarkOrange, the same as Clr_Edit_Sec.
            Line_Color = System.Drawing.Color.DarkOrange;
            // Line_Style is free text rather than an enum, so it holds whatever string is
            // assigned; Line_Lenght and Line_Space are floats that start at 3.
            Line_Style = "实线";
            Line_Lenght = 3f;
            Line_Space = 3;
        }


        /// <summary>
        /// 显示区参数设置
        /// </summary>
        #region 页面布局参数

        //创建滚动滑块的参数
        public bool Scr_Show_Status { get; set; }
        /// <summary>
        /// The constructor sets all four of these visibility flags true.
        /// </summary>
        public bool Scr_Show_Title { get; set; }
        public bool Scr_Show_List { get; set; }
        public bool Scr_Show_Memo { get; set; }

        //目录显示位
        public System.Drawing.Font TreeFont { get; set; }           //目录字体
        /// <summary>
        /// Styles the tree together with TreeFont above; as with every property here, the
        /// auto-property setter only stores the new reference or value.
        /// </summary>
        public System.Drawing.Color TreeFontColor { get; set; }     //目录字体颜色
        public string TreeBackImg { get; set; }                     //目录区域背景
        public bool IsTreeBackimg { get; set; }                     //目录区域使用背景标志

        public float Tree_WordSpace { get; set; }       //目录字距
        public float Tree_LineSpace { get; set; }       //目录行距
        /// <summary>
        /// These margins are short, so the auto-property accepts any value in the short range,
        /// negative numbers included.
        /// </summary>
        public short Tree_Margin_Top { get; set; }      //页边距上
        public short Tree_Margin_Left { get; set; }     //页边距左

        /// <summary>
        /// The three ShowNode_ values are plain ints; nothing in this class checks any relation
        /// between them.
        /// </summary>
        public int ShowNode_Offset { get; set; }        //当前显示的第一个结点序号
        public int ShowNode_Curr { get; set; }          //当前显示的最后一个结点序号
        public int ShowNode_Max { get; set; }           //当前显示的最大结点数

        public int Select_Node { get; set; }            //当前选中的序列号

        public bool ShowCheck { get; set; }             //目录显示复选框
        public int CurrNodeIndex { get; set; }          //当前结点
        public bool Is_Tree_View_MouseWheel { get; set; } //目录光标是否在目录栏中
        /// <summary>
        /// The only property the constructor leaves unassigned; as a bool auto-property it reads
        /// false on a new instance.
        /// </summary>
        public bool Tree_IsMouseWheel { get; set; }       //?鼠标滚动标识

        public int TreeViewUpDown { get; set; }         //目录上下移动了的次数
        public bool TreeIsFocus { get; set; }           //目录区域是否有焦点
        public bool IsTreeLineShow { get; set; }        //目录缩进线是否显示
        public bool TreeNodeExpand { get; set; }        //上下方向键在树形菜单中的显示方式

        //显示位
        public short Text_MarginLeft { get; set; }      //页边距左
        /// <summary>
        /// Screen margins are short, while the region widths Tree_Width and Memo_Width are int.
        /// </summary>
        public short Text_MarginTop { get; set; }       //页边距上
        public short Memo_MarginLeft { get; set; }      //注释左边距
        public short Memo_MarginTop { get; set; }       //注释上边距

        public short Memo_Edit_MarginLeft { get; set; }      //评论及参考文献文档页边距左
        public short Memo_Edit_MarginTop { get; set; }       //评论及参考文献文档页边距上

        public int Tree_Width { get; set; }             //目录区域宽度
        public int Memo_Width { get; set; }             //注释区域宽度

        /// <summary>
        /// The spacing factors are floats, and each view (text, memo and memo edit) has its own
        /// pair.
        /// </summary>
        public float Text_LineSpace { get; set; }       //字号行高倍数
        public float Text_WordSpace { get; set; }       //字号字距倍数
        public float Memo_LineSpace { get; set; }       //字号行高倍数
        public float Memo_WordSpace { get; set; }       //字号字距倍数

        public float Memo_Edit_LineSpace { get; set; }       //评论及言据文档字号行高倍数
        public float Memo_Edit_WordSpace { get; set; }       //评论及言据文档字号字距倍数

        #endregion

        #region 字体颜色设置区参数

        /// <summary>
        /// Each of these holds a distinct Font instance created by the constructor, even where two
        /// defaults share family, size and style.
        /// </summary>
        public System.Drawing.Font Fnt_Title { get; set; }      //标题
        public System.Drawing.Font Fnt_Edit { get; set; }       //正文
        public System.Drawing.Font Fnt_Edit_Sec { get; set; }   //括号数据
        public System.Drawing.Font Fnt_Book { get; set; }       //条文
        public System.Drawing.Font Fnt_Ref { get; set; }        //引用
        public System.Drawing.Font Fnt_MemoFlag { get; set; }   //注释标识

        /// <summary>
        /// Derived once from Fnt_Edit in the constructor; they keep their own values if Fnt_Edit is
        /// replaced later.
        /// </summary>
        public System.Drawing.Font Fnt_Italic { get; set; }     //斜体
        public System.Drawing.Font Fnt_Bold { get; set; }       //加粗
        public System.Drawing.Font Fnt_ItalicBold { get; set; } //粗斜体

        /// <summary>
        /// Seven heading levels, 0 to 6; each has a matching Clr_Lever and Alg_Lever property under
        /// the same number.
        /// </summary>
        public System.Drawing.Font Fnt_Lever0 { get; set; }         //一级标题
        public System.Drawing.Font Fnt_Lever1 { get; set; }         //二级标题
        public System.Drawing.Font Fnt_Lever2 { get; set; }         //三级标题
        public System.Drawing.Font Fnt_Lever3 { get; set; }         //四级标题
        public System.Drawing.Font Fnt_Lever4 { get; set; }         //五级标题
        public System.Drawing.Font Fnt_Lever5 { get; set; }         //六级标题
        public System.Drawing.Font Fnt_Lever6 { get; set; }         //七级标题


        /// <summary>
        /// Five summary levels; their Clr_Summary and Alg_summary partners share the 1-to-5
        /// numbering.
        /// </summary>
        public System.Drawing.Font Fnt_Summary1 { get; set; }    //总结点的字体
        public System.Drawing.Font Fnt_Summary2 { get; set; }
        public System.Drawing.Font Fnt_Summary3 { get; set; }
        public System.Drawing.Font Fnt_Summary4 { get; set; }
        public System.Drawing.Font Fnt_Summary5 { get; set; }

        public System.Drawing.Font Fnt_Memo_Edit { get; set; }      //评论及参考文献文档的文字字体
        public System.Drawing.Font Fnt_Memo { get; set; }           //注释的字体

        /// <summary>
        /// System.Drawing.Color is a struct, so reading one of these returns a copy and assigning
        /// one replaces the stored value.
        /// </summary>
        public System.Drawing.Color Clr_Title { get; set; }         //正文-标题-颜色
        public System.Drawing.Color Clr_Edit { get; set; }          //正文-正文-颜色-计算
        public System.Drawing.Color Clr_Edit_Sec { get; set; }      //正文-括号-平行文
        public System.Drawing.Color Clr_Book { get; set; }          //正文-条文-颜色
        public System.Drawing.Color Clr_Ref { get; set; }           //参考文献或者文件名引用
        public System.Drawing.Color Clr_MemoFlag { get; set; }      //主显示区注释的标识号。

        public System.Drawing.Color Clr_Italic { get; set; }        //斜体
        public System.Drawing.Color Clr_Bold { get; set; }          //加粗
        public System.Drawing.Color Clr_ItalicBold { get; set; }    //粗斜体

        public System.Drawing.Color Clr_Lever0 { get; set; }        //各级标题-颜色
        public System.Drawing.Color Clr_Lever1 { get; set; }
        public System.Drawing.Color Clr_Lever2 { get; set; }
        public System.Drawing.Color Clr_Lever3 { get; set; }
        public System.Drawing.Color Clr_Lever4 { get; set; }
        public System.Drawing.Color Clr_Lever5 { get; set; }
        public System.Drawing.Color Clr_Lever6 { get; set; }

        public System.Drawing.Color Clr_Summary1 { get; set; }    //总结点颜色
        public System.Drawing.Color Clr_Summary2 { get; set; }
        public System.Drawing.Color Clr_Summary3 { get; set; }
        public System.Drawing.Color Clr_Summary4 { get; set; }
        public System.Drawing.Color Clr_Summary5 { get; set; }


        public System.Drawing.Color Clr_Memo_Edit { get; set; }      //评论及言据文档字体颜色-备注
        public System.Drawing.Color Clr_Memo { get; set; }           //注释区的字体颜色

        //字体背景色
        public System.Drawing.Color Clr_Edit_BackColor { get; set; }        //主程序编辑区背景颜色
        public System.Drawing.Color Clr_Memo_Edit_BackColor { get; set; }   //注释编辑区背景颜色

        //段落对齐方式设置
        public byte Alg_Main_Edit { get; set; }     //主窗口对齐方式默认-0=左对齐
        public byte Alg_Lever0 { get; set; }        //各级标题-对齐方式
        public byte Alg_Lever1 { get; set; }
        public byte Alg_Lever2 { get; set; }
        public byte Alg_Lever3 { get; set; }
        public byte Alg_Lever4 { get; set; }
        public byte Alg_Lever5 { get; set; }
        public byte Alg_Lever6 { get; set; }

        public byte Alg_summary1 { get; set; }      //总结点对齐方式
        public byte Alg_summary2 { get; set; }
        public byte Alg_summary3 { get; set; }
        public byte Alg_summary4 { get; set; }
        public byte Alg_summary5 { get; set; }

        public byte Alg_Line { get; set; }          //主编辑区的缩进行


        #endregion

        #region 打印设置界面参数

        /// <summary>
        /// The print fonts parallel the screen groups but are independent objects, so print output
        /// can be styled without touching any screen setting.
        /// </summary>
        public System.Drawing.Font Prn_text_Fnt { get; set; }       //正文-首行缩进文档类
        public System.Drawing.Font Prn_text_Fnt_Sec { get; set; }   //正文-括号数据
        public System.Drawing.Font Prn_Title_Fnt { get; set; }
        public System.Drawing.Font Prn_Level_1_Fnt { get; set; }
        public System.Drawing.Font Prn_Level_2_Fnt { get; set; }
        public System.Drawing.Font Prn_Level_3_Fnt { get; set; }
        public System.Drawing.Font Prn_Level_4_Fnt { get; set; }
        public System.Drawing.Font Prn_Level_5_Fnt { get; set; }
        public System.Drawing.Font Prn_Level_6_Fnt { get; set; }
        /// <summary>
        /// The table-of-contents fonts correspond one to one with Prn_Title_Fnt and Prn_Level_1_Fnt
        /// through Prn_Level_6_Fnt.
        /// </summary>
        public System.Drawing.Font Prn_Menu_Title_Fnt { get; set; }     //目录标题的字体
        public System.Drawing.Font Prn_Menu_Level_1_Fnt { get; set; }   //目录各级标题的字体
        public System.Drawing.Font Prn_Menu_Level_2_Fnt { get; set; }
        public System.Drawing.Font Prn_Menu_Level_3_Fnt { get; set; }
        public System.Drawing.Font Prn_Menu_Level_4_Fnt { get; set; }
        public System.Drawing.Font Prn_Menu_Level_5_Fnt { get; set; }
        public System.Drawing.Font Prn_Menu_Level_6_Fnt { get; set; }

        public System.Drawing.Font Prn_Memo_Fnt { get; set; }       //注释标识
        public System.Drawing.Font Prn_User_Fnt { get; set; }       //用户自定义参数，以及引用的文档的字体
        public System.Drawing.Font Prn_Book_Fnt { get; set; }       //条文标识的字体

        public System.Drawing.Font Prn_Summary_01_Fnt { get; set; }    //总结点字体
        public System.Drawing.Font Prn_Summary_02_Fnt { get; set; }
        public System.Drawing.Font Prn_Summary_03_Fnt { get; set; }
        public System.Drawing.Font Prn_Summary_04_Fnt { get; set; }
        public System.Drawing.Font Prn_Summary_05_Fnt { get; set; }


        public System.Drawing.Color Prn_text_Fnt_Color { get; set; }        //正文-颜色
        public System.Drawing.Color Prn_text_Fnt_Sec_Color { get; set; }    //正文-括号数据
        public System.Drawing.Color Prn_Title_Fnt_Color { get; set; }
        public System.Drawing.Color Prn_Level_1_Fnt_Color { get; set; }
        public System.Drawing.Color Prn_Level_2_Fnt_Color { get; set; }
        public System.Drawing.Color Prn_Level_3_Fnt_Color { get; set; }
        public System.Drawing.Color Prn_Level_4_Fnt_Color { get; set; }
        public System.Drawing.Color Prn_Level_5_Fnt_Color { get; set; }
        public System.Drawing.Color Prn_Level_6_Fnt_Color { get; set; }

        public System.Drawing.Color Prn_Memo_Fnt_Color { get; set; }
        public System.Drawing.Color Prn_User_Fnt_Color { get; set; }
        public System.Drawing.Color Prn_Book_Fnt_Color { get; set; }

        public System.Drawing.Color Prn_Summary_01_Color { get; set; }    //总结点颜色
        public System.Drawing.Color Prn_Summary_02_Color { get; set; }
        public System.Drawing.Color Prn_Summary_03_Color { get; set; }
        public System.Drawing.Color Prn_Summary_04_Color { get; set; }
        public System.Drawing.Color Prn_Summary_05_Color { get; set; }

        public byte Prn_Text_Middle { get; set; }   //正文左对齐
        public byte Prn_Title_Middle { get; set; }      //标题
        public byte Prn_Level_1_Middle { get; set; }    //各级标题的对齐方式
        public byte Prn_Level_2_Middle { get; set; }
        public byte Prn_Level_3_Middle { get; set; }
        public byte Prn_Level_4_Middle { get; set; }
        public byte Prn_Level_5_Middle { get; set; }
        public byte Prn_Level_6_Middle { get; set; }

        public byte Prn_Summary_01_Aligment { get; set; }    //总结点对齐方式
        public byte Prn_Summary_02_Aligment { get; set; }
        public byte Prn_Summary_03_Aligment { get; set; }
        public byte Prn_Summary_04_Aligment { get; set; }
        public byte Prn_Summary_05_Aligment { get; set; }

        public byte Prn_Memo_IsMiddle { get; set; }    //页脚注释居中方式

        public bool Prn_Page_Info { get; set; }    //默认页码
        public bool Prn_List_Info { get; set; }    //默认目录
        public bool Prn_New_Page { get; set; }     //默认当存在换页时，换页的标识符
        /// <summary>
        /// These selector bytes, Prn_Memo and Prn_Img, both start at 0.
        /// </summary>
        public byte Prn_Memo { get; set; }       //脚注标识是-[1]...[2]
        public byte Prn_Img { get; set; }        //图例标识是-图1...

        public bool Prn_Menu_Number { get; set; }      //目录编号
        public bool Prn_Menu_FontColor { get; set; }   //目录是否使用此字体

        /// <summary>
        /// These strings are declared nullable; the constructor gives each one text, but a caller
        /// may assign null, so a reader cannot assume a value is present.
        /// </summary>
        public string? Prn_M_Before { get; set; }    //注释标识文字a -0
        public string? Prn_M_Last { get; set; }      //注释标识文字b - 0
        public string? Prn_M_Info { get; set; }      //注释文字 - 0
        public string? Prn_Pic_Before { get; set; }   //图例前文字a 1
        public string? Prn_Pic_Last { get; set; }     //图例后文字b 1
        public string? Prn_Pic_Info { get; set; }     //图形说明文字 1
        public string? Prn_Menu_Flag { get; set; }    //目录标识符

        public int Prn_MenuList_Style { get; set; }    //目录标题样式
        public string? Prn_MenuList_String { get; set; } //目录标题

        public string? Prn_PageFirstText { get; set; } //页标识前文字
        public string? Prn_PageLastText { get; set; }    //页标识后文字

        public float Prn_LineHeight { get; set; }      //行距
        public int Prn_WordSpace { get; set; }    //字距

        public bool Prn_ClearLine { get; set; }   //使用文本处理器空行 ?

        public bool Prn_UserFlag_A { get; set; }   //用户自定义数据类型A是否显示标识
        public bool Prn_UserFlag_B { get; set; }   //用户自定义数据类型B是否显示标识
        public bool Prn_BookFlag_B { get; set; }   //条文最后一行显示条-符号
        //页脚页眉设置
        public System.Drawing.Font Prn_PageNumber_Font { get; set; }
        /// <summary>
        /// Prn_PageNumber_Position is an int code that starts at 0, and Prn_PageNumber_Where is a
        /// bool that starts false.
        /// </summary>
        public System.Drawing.Color Prn_PageNumberColor { get; set; }
        public bool Prn_PageNumber_Where { get; set; } //页码在上方
        public int Prn_PageNumber_Position { get; set; } //页码居左

        public bool Prn_AddFirstTitle_Header { get; set; }  //是否添加首段题头
        public bool Prn_Header_Line { get; set; }   //是否添加页眉下横线
        public bool Prn_Footer_Line { get; set; }   //是否添加页脚上横线
        public int Prn_New_Page_Lever { get; set; }    //分页条件结点级别

        /// <summary>
        /// Non-nullable, unlike Vert_Prn_PaperName, which is declared string?.
        /// </summary>
        public string Prn_PaperName { get; set; }           //页面尺寸的字符串名称，是和大小相关的字段。
        public int Prn_PaperSize_Width { get; set; }      //纸张宽度
        public int Prn_PaperSize_Height { get; set; }     //纸张高度
        public int Prn_PaperSize_Margin_Top { get; set; }     //上边距
        public int Prn_PaperSize_Margin_Bootom { get; set; }      //下边距
        public int Prn_PaperSize_Margin_Left { get; set; }    //左边距
        public int Prn_PaperSize_Margin_Right { get; set; }   //右边距
        public bool Prn_PaperSize_Landscape { get; set; }   //横向文件

        //markdown打印设置
        public System.Drawing.Color Prn_MD_Italic_Color { get; set; }
        /// <summary>
        /// These markdown print colors are set with the three-argument FromArgb overload, so each
        /// is opaque.
        /// </summary>
        public System.Drawing.Color Prn_MD_Bold_Color { get; set; }
        public System.Drawing.Color Prn_MD_BoldItalic_Color { get; set; }

        #endregion

        #region 竖版文本框显示位置设置参数
        /// <summary>
        /// Declared nullable, although the constructor always assigns it; a StringBuilder is
        /// mutable, so code that appends through this property changes the text every holder of the
        /// reference sees.
        /// </summary>
        public System.Text.StringBuilder? Vert_Text { get; set; }        //竖版文章视图的文本


        public bool Vert_IsBackimg { get; set; }    //文章是否使用背景
        public string? Vert_Backimg_Str { get; set; }   //颜色编码
        public int Vert_LineSpace { get; set; }     //只用于显示区及打印区的位置计算的
        public int Vert_WordSpace { get; set; }   //排列的字数
        public bool Vert_ShowLine { get; set; }     //竖版文章-显示虚线

        public bool Vert_ShowRect { get; set; }     //竖版文章框线
        public bool Vert_MemoDoubleShow { get; set; }    //双重注释显示内容设置

        public bool Vert_PrnBackImg { get; set; }    //打印背景图片
        public bool Vert_PrnMenuList { get; set; }    //打印目录

        public bool Vert_UserSameMemo { get; set; }    //用户数据与注释保持一致
        public bool Vert_UserFlag_A { get; set; }   //用户自定义正文类型A是否显示标识
        public bool Vert_UserFlag_B { get; set; }   //用户自定义注释类型B是否显示标识
        public bool Vert_BookFlag_B { get; set; }   //条文最后一行显示条-符号

        /// <summary>
        /// These are the stroke widths that go with Vert_ShowLine and Vert_ShowRect.
        /// </summary>
        public int Vert_LineWidth { get; set; }
        public int Vert_RectWidth { get; set; }

        /// <summary>
        /// A single margin value, unlike the four separate margins of the vertical print paper
        /// settings below.
        /// </summary>
        public int Vert_Margin { get; set; }        //页边距缩进量-左上右下
        public int Vert_Titel_X_Offset { get; set; }        //标题下下位移
        public int Vert_Text_X_Offset { get; set; }         //文章字体左右位置
        public int Vert_User_X_Offset { get; set; }         //用户注释字体左右位置
        public int Vert_Book_X_Offset { get; set; }         //条文字体左右位置
        public int Vert_Memo_X_Offset { get; set; }         //注释字体左右位置

        /// <summary>
        /// The vertical fonts are declared nullable even though the constructor assigns all five.
        /// </summary>
        public System.Drawing.Font? Vert_TextFont { get; set; }  //竖版文章字体样式
        public System.Drawing.Font? Vert_TitleFont { get; set; } //竖版文章标题字体样式
        public System.Drawing.Font? Vert_MemoFont { get; set; }   //竖版文章-注释字体样式
        public System.Drawing.Font? Vert_UserFont { get; set; }   //竖版文章-用户自定义注释字体样式
        public System.Drawing.Color Vert_TextFontColor { get; set; }  //文章字体颜色
        public System.Drawing.Font? Vert_BookFont { get; set; }   //竖版文章-条文注释字体样式
        public System.Drawing.Color Vert_TitleFontColor { get; set; }  //标题字体颜色
        public System.Drawing.Color Vert_MemoFontColor { get; set; } //注释字体颜色
        public System.Drawing.Color Vert_UserFontColor { get; set; } //用户自定义字体颜色
        public System.Drawing.Color Vert_BookFontColor { get; set; } //条文字体颜色
        public System.Drawing.Color Vert_RectColor { get; set; }
        public System.Drawing.Color Vert_LineColor { get; set; }

        //竖版打印页面参数
        public string? Vert_Prn_PaperName { get; set; }
        /// <summary>
        /// These vertical print paper settings are independent of the Prn_PaperSize_ group.
        /// </summary>
        public int Vert_Prn_PaperSize_Width { get; set; }
        public int Vert_Prn_PaperSize_Height { get; set; }
        public int Vert_Prn_PaperSize_Margin_Top { get; set; }
        public int Vert_Prn_PaperSize_Margin_Bootom { get; set; }
        public int Vert_Prn_PaperSize_Margin_Left { get; set; }
        public int Vert_Prn_PaperSize_Margin_Right { get; set; }

        public bool Vert_Prn_PaperSize_Landscape { get; set; }
        public bool Vert_Prn_PaperSize_Center { get; set; }

        #endregion

        #region 弹出地址备注字体颜色设置

        /// <summary>
        /// The two remark fonts are non-nullable, while Remark_Background is nullable text.
        /// </summary>
        public System.Drawing.Font Remark_Title_Font { get; set; }
        public System.Drawing.Font Remark_Text_Font { get; set; }

        public System.Drawing.Color Remark_Title_Color { get; set; }
        public System.Drawing.Color Remark_Text_Color { get; set; }
        public string? Remark_Background { get; set; }
        public bool Remark_Background_IsImg { get; set; }

        #endregion

        #region 评论文档画线参数设置

        /// <summary>
        /// The line-drawing settings combine an int width, float length and spacing, and a
        /// free-text style.
        /// </summary>
        public int Line_Height { get; set; }         //线条宽度
        public System.Drawing.Color Line_Color { get; set; }
        public string Line_Style { get; set; }
        public float Line_Lenght { get; set; }
        public float Line_Space { get; set; }

        #endregion

        /// <summary>
        /// The body is empty: calling it changes no property and releases none of the Font objects
        /// the constructor creates.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
