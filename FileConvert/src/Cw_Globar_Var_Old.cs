/*
 * Holds one editing session's settings and working values in a single object. These cover fonts,
 * colours and alignment flags for the title tree, the main and footnote editing areas, printing,
 * vertical layout and reading notes, plus paper figures and position counters. The constructor is
 * the only code with logic: it writes a default into most properties. Every member is a plain
 * auto-property with no validation, so callers read and overwrite values freely, null included. No
 * property is derived from another, so the order of writes never matters, and Dispose adds nothing
 * beyond suppressing finalization.
 */
using System.Text;
using System.Text.RegularExpressions;
using Color = System.Drawing.Color;

namespace FileConvert;

/// <summary>
/// Implementing IDisposable lets the object sit in a using block, but Dispose releases nothing. The
/// Font objects created in the constructor stay alive until the garbage collector reclaims them.
/// </summary>
public class Cw_Globar_Var_Old : IDisposable {
    /// <summary>
    /// Assigns defaults group by group: working state, screen fonts and colours, editor heading
    /// levels, layout counters, print settings, vertical-writing settings, page figures, then
    /// reading-note and Markdown colours. Properties it skips keep language defaults: null for
    /// strings, fonts, the MatchCollection and the Image, false for bools, and Color.Empty for
    /// colours.
    /// </summary>
    public Cw_Globar_Var_Old() {
        // Pattern starts as an empty string rather than null, so string calls on it work before a
        // caller stores a pattern. Matches is never assigned here and stays null.
        Pattern = "";
        // The default comparer matches keys ordinally and case-sensitively. Add with a key already
        // present throws, while the indexer overwrites the old value.
        TreenodeInfo = new Dictionary<string, int>();
        // CheckNodeList and MenuList both start as empty lists, not null, so callers can enumerate
        // them or Add at once.
        CheckNodeList = new List<int>();
        MenuList = new List<string>();
        // Encoding.UTF8 reports a byte-order-mark preamble, so any writer that emits the
        // encoding's preamble puts one at the start of the file.
        Encode = Encoding.UTF8;
        // A fresh empty builder. Nothing in this class clears it, so a caller reusing it for
        // another document must call Clear first.
        Myeditstr = new StringBuilder();
        WordsCount = 0;
        Fname = "";
        Sr = "";
        Memosr = "";
        MemoText = "";
        Usercode = "";
        Envinfo = "";
        MemoNumber = 0;
        MainTextChange = false;
        IsPaste1 = false;
        NeedCode = false;
        // Font(string, float) takes the size in points. Each call builds its own object, so two
        // properties with the same face, size and style, such as Env_ChapterFont and
        // Edit_ChapterFont, are independent.
        Env_TreeFont = new Font("Microsoft YaHei UI", 10);
        // Color.Black is a named known colour, while most colours below are built with FromArgb.
        // The == operator on Color also compares the name, so compare ToArgb() values when only
        // the channels matter.
        Env_TreeFontColor = Color.Black;
        // Background defaults are held as one comma-separated text of four numbers rather than a
        // Color. Code reading them has to split and parse the string, and Remark_Background
        // further down uses a different text form.
        Env_TreeBackImg = "255,255,255,255";
        Env_EditFont = new Font("Microsoft YaHei UI", 11);
        Env_EditFontColor = Color.Black;
        Env_EditBackImg = "255,255,255,255";
        Env_MemoEditFont = new Font("Microsoft YaHei UI", 11);
        Env_MemoEditFontColor = Color.Black;
        Env_MemoEditBackImg = "255,255,255,255";
        Env_ChapterFont = new Font("Microsoft YaHei UI", 22, FontStyle.Bold);
        // The four-argument FromArgb takes alpha first: alpha 255 is fully opaque, then red 128
        // with green and blue 0. The same value is repeated for Edit_ChapterFontColor as a
        // separate property.
        Env_ChapterFontColor = Color.FromArgb(255, 128, 0, 0);
        // The tree node height starts at 4 and the three line heights at 1, all ints. The print
        // line height further down is a float (1.5f) instead.
        Env_TreeNodeHeight = 4;
        Env_EditLineHeight = 1;
        Env_MemoLineHeight = 1;
        Env_MemoEditLineHeight = 1;
        Env_MemoFont = new Font("Microsoft YaHei UI", 9);
        Env_MemoFontColor = Color.Black;
        Env_CurrNumber = 0;
        //---------------------------------------------------------------
        Edit_ChapterFont = new Font("Microsoft YaHei UI", 22, FontStyle.Bold);
        Edit_BookFont = new Font("Microsoft YaHei UI", 11);
        Edit_MemoSubFont = new Font("Microsoft YaHei UI", 8);
        Edit_UserRefFont = new Font("Microsoft YaHei UI", 11);
        Edit_ChapterFontColor = Color.FromArgb(255, 128, 0, 0);
        Edit_MemoSubColor = Color.FromArgb(255, 0, 0, 219);
        Edit_UserRefColor = Color.FromArgb(255, 181, 90, 0);
        Edit_BookColor = Color.FromArgb(255, 0, 0, 255);
        // Centring flags are the strings "1" and "0", not bools, so readers compare text. A value
        // such as "true" or " 1" would equal neither.
        Edit_ChapterIsMiddle = "1";
        Edit_IsMiddle = "0";
        //##
        Edit_LeverFont_01 = new Font("Microsoft YaHei UI", 20, FontStyle.Bold);
        Edit_LeverFont_02 = new Font("Microsoft YaHei UI", 18, FontStyle.Bold);
        Edit_LeverFont_03 = new Font("Microsoft YaHei UI", 16, FontStyle.Bold);
        Edit_LeverFont_04 = new Font("Microsoft YaHei UI", 14, FontStyle.Bold);
        Edit_LeverFont_05 = new Font("Microsoft YaHei UI", 12, FontStyle.Bold);
        Edit_LeverFont_06 = new Font("Microsoft YaHei UI", 11, FontStyle.Bold);
        //**
        Edit_Summary_01_Font = new Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        Edit_Summary_02_Font = new Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        Edit_Summary_03_Font = new Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        Edit_RightAligment_Font = new Font("Microsoft YaHei UI", 11, FontStyle.Italic);
        Edit_LeverColor_01 = Color.FromArgb(255, 0, 0, 210);
        Edit_LeverColor_02 = Color.FromArgb(255, 128, 0, 255);
        Edit_LeverColor_03 = Color.FromArgb(255, 128, 64, 64);
        Edit_LeverColor_04 = Color.FromArgb(255, 122, 0, 244);
        Edit_LeverColor_05 = Color.FromArgb(255, 0, 0, 160);
        Edit_LeverColor_06 = Color.FromArgb(255, 0, 0, 160);
        Edit_Summary_01_Color = Color.FromArgb(255, 255, 0, 0);
        Edit_Summary_02_Color = Color.FromArgb(255, 0, 0, 255);
        Edit_Summary_03_Color = Color.FromArgb(255, 0, 128, 0);
        Edit_RightAligment_Color = Color.FromArgb(255, 128, 0, 255);
        Edit_Lever_IsMiddle_01 = "1";
        Edit_Lever_IsMiddle_02 = "1";
        Edit_Lever_IsMiddle_03 = "1";
        Edit_Lever_IsMiddle_04 = "1";
        Edit_Lever_IsMiddle_05 = "1";
        Edit_Lever_IsMiddle_06 = "1";
        // Summary alignments use a three-valued text code ("0", "1", "2") rather than the
        // two-valued centring flags above. All three start at "0".
        Edit_summary_01_Aligment = "0";
        Edit_summary_02_Aligment = "0";
        Edit_summary_03_Aligment = "0";
        // Both clean-up switches start off, so leading spaces and blank lines are kept unless a
        // caller turns them on.
        Edit_LineHeaderSpace = false;
        Edit_ClearSpaceLine = false;
        TreeviewUpDown = 0; //树形上下标记
        IsVertical = true;
        CurrMemoIdx = 0; //当前脚注序号
        My_DocPath = ""; //文档路径
        // All three left margins start at 36, each in its own int property. Changing one area's
        // margin leaves the other two unchanged.
        MainRichMargin = 36; //主编辑区文本左侧边距
        MemoRichMargin = 36; //脚注编辑区文本左侧边距
        Env_MemoEditMargin = 36; // 编辑区脚注文本左侧边距
        //---------------------------------------
        Line_Height = 1; //分割线厚度
        Line_Color = Color.DarkOrange; //分割线颜色
        // The divider style is a text label, not an enum, so code choosing a style must compare
        // strings exactly.
        Line_Style = "实线"; //分割线样式
        Line_Lenght = 3; //分割线长度
        Line_Space = 3; //分割线间隔
        // A fixed default code held apart from Usercode. Usercode starts empty and is not filled
        // from this value here.
        Default_Code = "Thinking is future!";
        IscwdFile = true; //是否为cwd格式文档
        CurrNodeIndex = 0; //当前标题节点
        Curr_Chapter_Count = 0; //当前章节字数
        TreeNodeExpand = false; //标题列表容器是否展开
        IsMemoBackimg = true; //脚注编辑区是否背景图片
        IsTreeBackimg = false; //标题列表容器背景图片
        TmpCurrIdx = 0; //指定行索引
        Main_Stream = ""; //文档流
        Memo_Stream = ""; //脚注流
        Backimg_Extend = true; //背景平铺的时候是否延伸到边际
        Show_TreeWidth = 300; //显示标题列表的宽度
        Show_MemoWidth = 300; //显示脚注的宽度
        //---
        MyPictureList = new List<Cw_Picture>();
        MyBackPictureList = new List<Cw_Picture>();
        //---
        ShowNode_Offset = 0; //显示多行标题的节点偏移量
        ShowNode_Curr = 0; //显示多行标题的的活动节点
        ShowNode_Max = 0; //显示容器内的最大的标题节点号
        Select_Node = -1; //在显示多行标题的容器内选定的标题节点
        ShowCheck = false; //检查显示模式
        Is_tree_View_MouseWheel = false; //鼠标在标题上滚动
        Is_Focus = false;
        IsTreeLineShow = false; //是否显示树形图二级连接线
        Title_Text = "";
        IsShow_Picture = false; //图片界面是否显示
        //-----间断修改标志-----在满足设定条件后源码编辑区内容是中间是断开的且中间没有匹配的标题节点---2021年6月8日
        HighSpeedEdit = false;
        //--------------------------打印设置begin-----------------------------------------
        Prn_text_Fnt = new Font("Microsoft YaHei UI", 9); //文档正文字体
        Prn_Title_Fnt = new Font("Microsoft YaHei UI", 18, FontStyle.Bold); //标题0字体
        Prn_Level_1_Fnt = new Font("Microsoft YaHei UI", 16, FontStyle.Bold); //标题1字体
        Prn_Level_2_Fnt = new Font("Microsoft YaHei UI", 14, FontStyle.Bold); //标题2字体
        Prn_Level_3_Fnt = new Font("Microsoft YaHei UI", 12, FontStyle.Bold); //标题3字体
        Prn_Level_4_Fnt = new Font("Microsoft YaHei UI", 11, FontStyle.Bold); //标题4字体
        Prn_Level_5_Fnt = new Font("Microsoft YaHei UI", 10, FontStyle.Bold); //标题5字体
        Prn_Level_6_Fnt = new Font("Microsoft YaHei UI", 9, FontStyle.Bold); //标题6字体
        // Menu fonts repeat the title and level sizes one for one, yet each is a separate object.
        // Replacing a heading font does not reach its menu counterpart.
        Prn_Menu_Title_Fnt = new Font("Microsoft YaHei UI", 18, FontStyle.Bold); //菜单标题0字体
        Prn_Menu_Level_1_Fnt = new Font("Microsoft YaHei UI", 16, FontStyle.Bold); //菜单标题1字体
        Prn_Menu_Level_2_Fnt = new Font("Microsoft YaHei UI", 14, FontStyle.Bold); //菜单标题2字体
        Prn_Menu_Level_3_Fnt = new Font("Microsoft YaHei UI", 12, FontStyle.Bold); //菜单标题3字体
        Prn_Menu_Level_4_Fnt = new Font("Microsoft YaHei UI", 11, FontStyle.Bold); //菜单标题4字体
        Prn_Menu_Level_5_Fnt = new Font("Microsoft YaHei UI", 10, FontStyle.Bold); //菜单标题5字体
        Prn_Menu_Level_6_Fnt = new Font("Microsoft YaHei UI", 9, FontStyle.Bold); //菜单标题6字体
        Prn_Memo_Fnt = new Font("Microsoft YaHei UI", 8); //脚注字体
        Prn_User_Fnt = new Font("Microsoft YaHei UI", 9); //用户字体
        Prn_Book_Fnt = new Font("Microsoft YaHei UI", 9); //文献字体
        Prn_Summary_01_Fnt = new Font("Microsoft YaHei UI", 9, FontStyle.Italic); //概述1字体
        Prn_Summary_02_Fnt = new Font("Microsoft YaHei UI", 9, FontStyle.Italic); //概述2字体
        Prn_Summary_03_Fnt = new Font("Microsoft YaHei UI", 9, FontStyle.Italic); //概述3字体
        Prn_RightAligment_Fnt = new Font("Microsoft YaHei UI", 9, FontStyle.Italic); //改行文本右对齐字体
        // FromArgb(255, 0, 0, 0) has the same channels as Color.Black but is not equal to it under
        // ==. The named colour carries a known-colour identity that this one lacks.
        Prn_text_Fnt_Color = Color.FromArgb(255, 0, 0, 0); //文档正文字体颜色
        Prn_Title_Fnt_Color = Color.FromArgb(255, 128, 0, 0); //标题0字体颜色
        Prn_Level_1_Fnt_Color = Color.FromArgb(255, 128, 0, 128); //标题1字体颜色
        Prn_Level_2_Fnt_Color = Color.FromArgb(255, 128, 128, 0); //标题2字体颜色
        Prn_Level_3_Fnt_Color = Color.FromArgb(255, 0, 0, 128); //标题3字体颜色
        Prn_Level_4_Fnt_Color = Color.FromArgb(255, 0, 0, 0); //标题4字体颜色
        Prn_Level_5_Fnt_Color = Color.FromArgb(255, 0, 0, 0); //标题5字体颜色
        Prn_Level_6_Fnt_Color = Color.FromArgb(255, 0, 0, 0); //标题6字体颜色
        Prn_Memo_Fnt_Color = Color.FromArgb(255, 0, 0, 0); //脚注字体颜色
        Prn_User_Fnt_Color = Color.FromArgb(255, 181, 90, 0); //用户字体颜色
        Prn_Book_Fnt_Color = Color.FromArgb(255, 0, 0, 255); //文献字体颜色
        Prn_Summary_01_Color = Color.FromArgb(255, 0, 0, 0); //概述1字体颜色
        Prn_Summary_02_Color = Color.FromArgb(255, 0, 0, 0); //概述2字体颜色
        Prn_Summary_03_Color = Color.FromArgb(255, 0, 0, 0); //概述3字体颜色
        Prn_RightAligment_Color = Color.FromArgb(255, 0, 0, 0); //改行文本右对齐颜色
        // Body text starts uncentred ("0") while the title and all six levels start centred ("1").
        // Like the editor flags, these are text values.
        Prn_Text_Middle = "0"; //文档正文字居中标志
        Prn_Title_Middle = "1"; //标题0字居中标志
        Prn_Level_1_Middle = "1"; //标题1字居中标志
        Prn_Level_2_Middle = "1"; //标题2字居中标志
        Prn_Level_3_Middle = "1"; //标题3字居中标志
        Prn_Level_4_Middle = "1"; //标题4字居中标志
        Prn_Level_5_Middle = "1"; //标题5字居中标志
        Prn_Level_6_Middle = "1"; //标题6字居中标志
        Prn_Summary_01_Aligment = "0"; //摘要01对齐标志,0为左对齐,1为居中,2为右对齐
        Prn_Summary_02_Aligment = "0"; //摘要02对齐标志,0为左对齐,1为居中,2为右对齐
        Prn_Summary_03_Aligment = "0"; //摘要03对齐标志,0为左对齐,1为居中,2为右对齐
        Prn_Memo_IsMiddle = "0"; //脚注两端对齐标志
        // Print switches are text too: page info and footnotes start at "1", while list, new page
        // and images start at "0".
        Prn_Page_Info = "1";
        Prn_List_Info = "0";
        Prn_New_Page = "0";
        Prn_Memo = "1";
        Prn_Img = "0";
        Prn_Menu_Number = "0"; //菜单标题是否打印数字标志,0为数字,1为罗马
        Prn_Menu_FontColor = "0"; //菜单标题字体颜色0为白底黑字,1为黑底白字,2为白底彩字,3为黑底彩字
        //------
        Prn_M_Before = "〔"; //脚注前导字符
        Prn_M_Last = "〕"; //脚注后导字符
        Prn_M_Info = "注"; //脚注注解字符
        //----
        Prn_Pic_Before = "〔"; //图片前导字符
        Prn_Pic_Last = "〕"; //图片后导字符
        Prn_Pic_Info = "图"; //图片注解字符
        //------
        Prn_Menu_Flag = "."; //菜单缩进字符
        Prn_MenuList_Style = "0"; //菜单缩进标志,0为数字,1为字符
        Prn_MenuList_String = ".";
        //页眉页脚
        Prn_PageFirstText = ".";
        Prn_PageLastText = "";
        // Line spacing is a float (1.5f) and word spacing an int (1). The vertical-writing
        // spacings further down start at 0.
        Prn_LineHeight = 1.5f;
        Prn_WordSpace = 1;
        // Blank-line removal and the three reference flags all start true for print.
        Prn_ClearLine = true;
        Prn_UserFlag_A = true;
        Prn_UserFlag_B = true;
        Prn_BookFlag_B = true;
        //------
        Scr_Show_Status = true;
        Scr_Show_Title = true;
        Scr_Show_List = true;
        Scr_Show_Memo = true;
        //----
        Env_TitleFlag = "#";
        Env_MemoFlag = "注";
        Env_PicFlag = "图";
        //-----------------------------------垂直书写begin-------------------------------------------
        Vert_Text = "";
        Vert_TextFont = new Font("Microsoft YaHei UI", 16, FontStyle.Bold);
        Vert_TextFontColor = Color.FromArgb(255, 0, 0, 0);
        // Set explicitly to null. Vert_Backimg, the matching Image property, is never assigned, so
        // both stay null until a background is chosen, and readers must check for null first.
        Vert_Backimg_Str = null;
        Vert_LineSpace = 0;
        Vert_WordSpace = 0;
        // Guide lines and frames both start visible, with line width 1, frame width 3 and margin
        // 30, all ints.
        Vert_ShowLine = true;
        Vert_ShowRect = true;
        Vert_LineWidth = 1;
        Vert_RectWidth = 3;
        Vert_Margin = 30;
        // All five horizontal offsets start at 0, so every kind of text begins on its column's
        // base position.
        Vert_Titel_X_Offset = 0;
        Vert_Text_X_Offset = 0;
        Vert_User_X_Offset = 0;
        Vert_Book_X_Offset = 0;
        Vert_Memo_X_Offset = 0;
        // Frame and line colours get identical opaque values but sit in separate properties.
        Vert_RectColor = Color.FromArgb(255, 255, 0, 0);
        Vert_LineColor = Color.FromArgb(255, 255, 0, 0);
        Vert_TitleFont = new Font("Microsoft YaHei UI", 20, FontStyle.Bold);
        Vert_TitleFontColor = Color.FromArgb(255, 0, 0, 160);
        Vert_MemoFont = new Font("Microsoft YaHei UI", 9);
        Vert_MemoFontColor = Color.FromArgb(255, 0, 0, 160);
        // Vert_MemoDoubleShow, like the print-background and menu-list switches below, starts
        // true, while Vert_UserSameMemo starts false.
        Vert_MemoDoubleShow = true;
        //--
        Vert_UserFont = new Font("Microsoft YaHei UI", 16);
        Vert_UserFontColor = Color.FromArgb(255, 0, 0, 160);
        Vert_BookFont = new Font("Microsoft YaHei UI", 16);
        Vert_BookFontColor = Color.FromArgb(255, 0, 0, 160);
        Vert_PrnBackImg = true;
        Vert_PrnMenuList = true;
        Vert_UserSameMemo = false;
        //---
        Vert_UserFlag_A = true;
        Vert_UserFlag_B = true;
        Vert_BookFlag_B = true;
        //------------------------------------垂直书写end-------------------------------------------------
        //-----增加打印页码相关参数------2020年09月27日
        Prn_PageNumber_Font = new Font("Microsoft YaHei UI", 9, FontStyle.Italic);
        Prn_PageNumberColor = Color.FromArgb(255, 0, 0, 0); //页码字体颜色
        Prn_PageNumber_Where = false; //true 表示在正文区，false 表示在文档页眉，页脚处
        Prn_PageNumber_Position = "5"; //页码的位置类别
        Prn_AddFirstTitle_Header = false;
        Prn_Header_Line = false;
        Prn_Footer_Line = false;
        Prn_New_Page_Lever = 0;
        //-------------------页面设置--begin----2020-11-20
        Prn_PaperName = "A4";
        Prn_PaperSize_Width = 827;
        Prn_PaperSize_Height = 1169;
        Prn_PaperSize_Margin_Top = 100;
        Prn_PaperSize_Margin_Bootom = 100;
        Prn_PaperSize_Margin_Left = 100;
        Prn_PaperSize_Margin_Right = 100;
        // Landscape is a separate flag. Width and height are stored as given and are not swapped
        // here when it changes.
        Prn_PaperSize_Landscape = false;
        //------2021-09-01------
        Vert_Prn_PaperName = "A4";
        Vert_Prn_PaperSize_Width = 827;
        Vert_Prn_PaperSize_Height = 1169;
        Vert_Prn_PaperSize_Margin_Top = 100;
        Vert_Prn_PaperSize_Margin_Bootom = 100;
        Vert_Prn_PaperSize_Margin_Left = 100;
        Vert_Prn_PaperSize_Margin_Right = 100;
        Vert_Prn_PaperSize_Landscape = true;
        Vert_Prn_PaperSize_Center = false;
        //-----Read_Remard_Doc-----增加读取习字首注语文档字体属性参数---2021-11-14------
        Remark_Title_Font = new Font("Microsoft YaHei UI", 12, FontStyle.Bold); //读书笔记标题字体
        Remark_Text_Font = new Font("Microsoft YaHei UI", 11, FontStyle.Regular); //读书笔记正文字体
        Remark_Title_Color = Color.FromArgb(255, 0, 0, 0); //读书笔记标题字体颜色
        Remark_Text_Color = Color.FromArgb(255, 0, 0, 0); //读书笔记正文字体颜色
        // Color.ToString on a colour built from channels gives text of the form "Color [A=255,
        // R=255, G=224, B=202]". That is not the comma-separated form the Env_*BackImg strings
        // use, so a parser for one form will not read the other.
        Remark_Background = Color.FromArgb(255, 255, 224, 202).ToString();
        Remark_Background_IsImg = false; //读书笔记画布显示背景图片---2022-11-05
        // Starts at -1 rather than 0, a value no zero-based position can take, so a real index 0
        // stays distinct from an unset one.
        DictIndex = -1; //用这个参数来控制目录的文档原始序号---2022-11-29
        //----------MarkDown语言增加的相关参数-----2022-12-03------------------------
        Edit_MD_Italic_Color = Color.FromArgb(90, 191, 67, 0); //源码编辑区Italic字体颜色
        Edit_MD_Bold_Color = Color.FromArgb(120, 255, 89, 0); //源码编辑区Bold字体颜色
        Edit_MD_BoldItalic_Color = Color.FromArgb(56, 0, 119, 0); //源码编辑区BoldItalic字体颜色

        // The three-argument overload takes red, green and blue only and sets alpha to 255, so
        // these print colours are fully opaque.
        Prn_MD_Italic_Color = Color.FromArgb(230, 0, 0); //打印文本Italic字体颜色
        Prn_MD_Bold_Color = Color.FromArgb(170, 60, 0); //打印文本Bold字体颜色
        Prn_MD_BoldItalic_Color = Color.FromArgb(0, 0, 200); //打印文本BoldItalic字体颜色
    }

    /// <summary>
    /// Filled by callers; the constructor only creates it empty.
    /// </summary>
    public Dictionary<string, int> TreenodeInfo { get; set; }
    public StringBuilder Myeditstr { get; set; }
    public Encoding Encode { get; set; } //文件编码
    public int WordsCount { get; set; } //总计字数
    public string Fname { get; set; } //文件名
    public string Sr { get; set; }
    public string Memosr { get; set; }
    public string MemoText { get; set; }
    public string Usercode { get; set; } //用户码
    public string Envinfo { get; set; }
    public int MemoNumber { get; set; }
    /// <summary>
    /// MainTextChange and NeedCode start false.
    /// </summary>
    public bool MainTextChange { get; set; }
    public bool IsPaste1 { get; set; } = false; //增加这个参数2023-02-16;
    public bool NeedCode { get; set; }

    public Font Env_TreeFont { get; set; } //树形列表字体
    public Color Env_TreeFontColor { get; set; } //树形列表字体颜色
    /// <summary>
    /// Text, not a Color: it holds the comma-separated string assigned in the constructor until a
    /// caller replaces it.
    /// </summary>
    public string Env_TreeBackImg { get; set; }

    public Font Env_EditFont { get; set; } //编辑区字体
    public Color Env_EditFontColor { get; set; } //编辑区字体颜色
    public string Env_EditBackImg { get; set; }

    public Font Env_MemoFont { get; set; } //脚注区字体
    public Color Env_MemoFontColor { get; set; } //脚注区字体颜色

    public Font Env_ChapterFont { get; set; } //章节标题字体
    public Color Env_ChapterFontColor { get; set; } //章节标题字体颜色

    public int Env_TreeNodeHeight { get; set; } //树形标题行的高度
    public int Env_EditLineHeight { get; set; } //正文编辑区每行的高度
    public int Env_MemoLineHeight { get; set; } //脚注编辑区每行的高度

    public Font Env_MemoEditFont { get; set; } //编辑区文献正文字体--2019-01-07
    public Color Env_MemoEditFontColor { get; set; } //编辑区文献正文颜色--2019-01-07
    public string Env_MemoEditBackImg { get; set; } //脚注编辑区的背景--2019-01-07

    public int Env_CurrNumber { get; set; } //当前章节序号

    public int TreeviewUpDown { get; set; } //树形上下标记
    public int CurrMemoIdx { get; set; } //当前脚注序号
    public string My_DocPath { get; set; } //文档路径
    public int MainRichMargin { get; set; } //主编辑区文本左侧边距
    public int MemoRichMargin { get; set; } //脚注编辑区文本左侧边距

    //1--垂直书写更新段落增加
    public bool IsVertical { get; set; } //是否垂直排版

    //------画布分割线定义--2021-06-28--------------
    public Color Line_Color { get; set; } //分割线颜色
    public int Line_Height { get; set; } //分割线厚度
    public string Line_Style { get; set; } //分割线样式
    /// <summary>
    /// Float rather than int, so fractional lengths are kept while Line_Height stays whole.
    /// </summary>
    public float Line_Lenght { get; set; } //分割线长度
    public float Line_Space { get; set; } //分割线间隔

    //------用户编号--2021年9月29日--begin
    public string Default_Code { get; set; }

    //-------------------end----------------
    public bool IscwdFile { get; set; } //是否为cwd格式文档

    public int CurrNodeIndex { get; set; }

    //----这三个变量是针对认定某些行为章节标题，而加入的相关参数----2022-01-22--begin
    public List<int> CheckNodeList { get; set; }
    public List<string> MenuList { get; set; }
    public string Pattern { get; set; }

    /// <summary>
    /// MatchCollection evaluates lazily: the regex runs over its input as Count or the indexer is
    /// first read. Never assigned in this class, so it is null until a caller stores one.
    /// </summary>
    public MatchCollection Matches { get; set; }

    //-------------------------------------end------------------------
    public int Curr_Chapter_Count { get; set; } //当前章节的字数


    public bool IsMemoBackimg { get; set; }
    public int TmpCurrIdx { get; set; } //指定行索引
    public string Main_Stream { get; set; } //文档流
    public string Memo_Stream { get; set; } //脚注流
    public bool TreeNodeExpand { get; set; } //标题列表容器是否展开
    public bool IsTreeBackimg { get; set; } //标题列表容器背景图片
    public bool Backimg_Extend { get; set; } //背景平铺的时候是否延伸到边际
    public int Show_TreeWidth { get; set; } //显示标题列表的宽度
    public int Show_MemoWidth { get; set; } //显示脚注的宽度
    //-------显示多行标题的容器设置参数  2021年3月13日 23:57:43-----
    public int ShowNode_Offset { get; set; } //显示多行标题的节点偏移量
    public int ShowNode_Curr { get; set; } //显示多行标题的的活动节点
    public int ShowNode_Max { get; set; } //显示容器内的最大的标题节点号
    /// <summary>
    /// -1 after construction.
    /// </summary>
    public int Select_Node { get; set; } // -1; //在显示多行标题的容器内选定的标题节点

    public bool ShowCheck { get; set; } //检查显示模式
    public bool Is_tree_View_MouseWheel { get; set; } //鼠标在标题上滚动
    public bool Is_Focus { get; set; } //主窗体激活标记
    //---------------------垂直排版相关参数end-------2021-04-01夜----------
    //----2021-05-25---------
    public bool IsTreeLineShow { get; set; } //是否显示树形图二级连接线
    public string Title_Text { get; set; } //获取章节标题文本
    //---------图像显示容器----2021年7月22日
    public bool IsShow_Picture { get; set; } //图片界面是否显示
    /// <summary>
    /// A List of Cw_Picture that keeps insertion order and allows the same item to be added twice.
    /// </summary>
    public List<Cw_Picture> MyPictureList { get; set; } //图片存储位置
    //背景图片显示容器----2021年9月14日
    public List<Cw_Picture> MyBackPictureList { get; set; } //背景图片存储位置
    //-----间断修改标志-----在满足设定条件后源码编辑区内容是中间是断开的且中间没有匹配的标题节点---2021年6月8日
    public bool HighSpeedEdit { get; set; } //高速模式相关标志

    //--------------------------打印设置begin-----------------------------------------
    public Font Prn_text_Fnt { get; set; } //文档正文字体
    public Font Prn_Title_Fnt { get; set; } //标题0字体
    public Font Prn_Level_1_Fnt { get; set; } //标题1字体
    public Font Prn_Level_2_Fnt { get; set; } //标题2字体
    public Font Prn_Level_3_Fnt { get; set; } //标题3字体
    public Font Prn_Level_4_Fnt { get; set; } //标题4字体
    public Font Prn_Level_5_Fnt { get; set; } //标题5字体
    public Font Prn_Level_6_Fnt { get; set; } //标题6字体

    public Font Prn_Menu_Title_Fnt { get; set; } //菜单标题0字体
    public Font Prn_Menu_Level_1_Fnt { get; set; } //菜单标题1字体
    public Font Prn_Menu_Level_2_Fnt { get; set; } //菜单标题2字体
    public Font Prn_Menu_Level_3_Fnt { get; set; } //菜单标题3字体
    public Font Prn_Menu_Level_4_Fnt { get; set; } //菜单标题4字体
    public Font Prn_Menu_Level_5_Fnt { get; set; } //菜单标题5字体
    public Font Prn_Menu_Level_6_Fnt { get; set; } //菜单标题6字体

    public string Prn_Title_Middle { get; set; } //标题0字居中标志
    public string Prn_Level_1_Middle { get; set; } //标题1字居中标志
    public string Prn_Level_2_Middle { get; set; } //标题2字居中标志
    public string Prn_Level_3_Middle { get; set; } //标题3字居中标志
    public string Prn_Level_4_Middle { get; set; } //标题4字居中标志
    public string Prn_Level_5_Middle { get; set; } //标题5字居中标志
    public string Prn_Level_6_Middle { get; set; } //标题6字居中标志
    /// <summary>
    /// Text code "0", "1" or "2", read as a string.
    /// </summary>
    public string Prn_Summary_01_Aligment { get; set; } //摘要对齐标志,0为左对齐,1为居中,2为右对齐
    public string Prn_Page_Info { get; set; } //是否打印页码标志
    public string Prn_List_Info { get; set; } //是否打印目录包括书名，菜单等标志
    public string Prn_New_Page { get; set; } //打印章节另起新页
    public string Prn_Memo { get; set; } //是否打印脚注标志
    public string Prn_Menu_Number { get; set; } //菜单标题是否打印数字标志,0为数字,1为罗马
    public string Prn_Menu_FontColor { get; set; } //菜单标题字体颜色0为白底黑字,1为黑底白字,2为白底彩字,3为黑底彩字
    public string Prn_Img { get; set; } //是否打印图片

    /// <summary>
    /// The only float spacing among the print settings. Prn_WordSpace is an int.
    /// </summary>
    public float Prn_LineHeight { get; set; } //文本打印行间距

    public Color Prn_text_Fnt_Color { get; set; } //文档正文字体颜色
    public Color Prn_Title_Fnt_Color { get; set; } //标题0字体颜色
    public Color Prn_Level_1_Fnt_Color { get; set; } //标题1字体颜色
    public Color Prn_Level_2_Fnt_Color { get; set; } //标题2字体颜色
    public Color Prn_Level_3_Fnt_Color { get; set; } //标题3字体颜色
    public Color Prn_Level_4_Fnt_Color { get; set; } //标题4字体颜色
    public Color Prn_Level_5_Fnt_Color { get; set; } //标题5字体颜色
    public Color Prn_Level_6_Fnt_Color { get; set; } //标题6字体颜色
    public Color Prn_Summary_01_Color { get; set; } //概述1字体颜色
    public Color Prn_RightAligment_Color { get; set; } //改行文本右对齐颜色

    public Font Prn_Memo_Fnt { get; set; } //脚注字体
    public Font Prn_Summary_01_Fnt { get; set; } //概述1字体
    public Font Prn_RightAligment_Fnt { get; set; } //改行文本右对齐字体

    public Color Prn_Memo_Fnt_Color { get; set; } //脚注字体颜色
    public string Prn_Text_Middle { get; set; } //文档正文字居中标志

    //------
    public string Prn_M_Before { get; set; } //脚注前导字符
    public string Prn_M_Last { get; set; } //脚注后导字符
    public string Prn_M_Info { get; set; } //脚注注解字符
    //-----
    public string Prn_Pic_Before { get; set; } //图片前导字符
    public string Prn_Pic_Last { get; set; } //图片后导字符
    public string Prn_Pic_Info { get; set; } //图片注解字符
    //-----
    public string Prn_Menu_Flag { get; set; } //菜单缩进字符
    public string Prn_MenuList_Style { get; set; } //菜单缩进标志,0为数字,1为字符
    public string Prn_MenuList_String { get; set; } //菜单缩进字符
    //-----
    public bool Scr_Show_Status { get; set; } //是否显示状态栏
    public bool Scr_Show_Title { get; set; } //是否显示目录标题
    public bool Scr_Show_List { get; set; } //是否显示目录
    public bool Scr_Show_Memo { get; set; } //是否显示脚注
    //页眉页脚
    public string Prn_PageFirstText { get; set; } //页首字符
    public string Prn_PageLastText { get; set; } //页尾字符

    //-----
    public Font Edit_ChapterFont { get; set; } //编辑区章节标题字体
    public Color Edit_ChapterFontColor { get; set; } //编辑区章节标题字体颜色
    public string Edit_ChapterIsMiddle { get; set; } //编辑区章节标题字体是否居中
    public Font Edit_MemoSubFont { get; set; } //编辑区脚注下标文本字体//2019-01-02
    public Color Edit_MemoSubColor { get; set; } //编辑区脚注下标文本颜色//2019-01-02
    public Font Edit_UserRefFont { get; set; } //编辑区作者引用字体//2019-01-02
    public Color Edit_UserRefColor { get; set; } //编辑区作者引用颜色//2019-01-02
    public Font Edit_BookFont { get; set; } //编辑区文献字体//2019-01-02
    public Color Edit_BookColor { get; set; } //编辑区文献颜色//2019-01-02
    public string Edit_IsMiddle { get; set; } //编辑区文本是否居中

    //概述标题
    public Font Edit_LeverFont_01 { get; set; } //编辑区等级_01字体
    public Color Edit_LeverColor_01 { get; set; } //编辑区等级_01字体颜色
    public string Edit_Lever_IsMiddle_01 { get; set; } //编辑区等级_01字体是否居中
    public Font Edit_LeverFont_02 { get; set; } //编辑区等级_02字体
    public Color Edit_LeverColor_02 { get; set; } //编辑区等级_02字体颜色
    public string Edit_Lever_IsMiddle_02 { get; set; } //编辑区等级_02字体是否居中
    public Font Edit_LeverFont_03 { get; set; } //编辑区等级_03字体
    public Color Edit_LeverColor_03 { get; set; } //编辑区等级_03字体颜色
    public string Edit_Lever_IsMiddle_03 { get; set; } //编辑区等级_03字体是否居中
    public Font Edit_LeverFont_04 { get; set; } //编辑区等级_04字体
    public Color Edit_LeverColor_04 { get; set; } //编辑区等级_04字体颜色
    public string Edit_Lever_IsMiddle_04 { get; set; } //编辑区等级_04字体是否居中
    public Font Edit_LeverFont_05 { get; set; } //编辑区等级_05字体
    public Color Edit_LeverColor_05 { get; set; } //编辑区等级_05字体颜色
    public string Edit_Lever_IsMiddle_05 { get; set; } //编辑区等级_05字体是否居中
    public Font Edit_LeverFont_06 { get; set; } //编辑区等级_06字体
    public Color Edit_LeverColor_06 { get; set; } //编辑区等级_06字体颜色
    public string Edit_Lever_IsMiddle_06 { get; set; } //编辑区等级_06字体是否居中

    public Font Edit_Summary_01_Font { get; set; } //编辑区_概述1 字体
    public Color Edit_Summary_01_Color { get; set; } //编辑区_概述1 字体颜色
    public string Edit_summary_01_Aligment { get; set; } //编辑区_概述1对齐方式0，1，2

    public Font Edit_RightAligment_Font { get; set; } //编辑区__右对齐 字体
    public Color Edit_RightAligment_Color { get; set; } //编辑区__右对齐 字体颜色

    public bool Edit_LineHeaderSpace { get; set; } //编辑区是否将行首的空格全部删除
    public bool Edit_ClearSpaceLine { get; set; } //删除空白行

    public string Env_TitleFlag { get; set; } //自定义标题标志
    public string Env_MemoFlag { get; set; } //脚注标志
    public string Env_PicFlag { get; set; } //编辑区图片缩进符
    //-------------------垂直书写begin-------------------------------------
    public string Vert_Text { get; set; } //垂直书写区文本
    public Font Vert_TextFont { get; set; } // 垂直书写区文本字体
    public Color Vert_TextFontColor { get; set; } //垂直书写区文本颜色
    public string Vert_Backimg_Str { get; set; } //垂直书写区背景图片名称
    public int Vert_LineSpace { get; set; } //垂直书写区行间距
    public int Vert_WordSpace { get; set; } //垂直书写区行内词语间距
    /// <summary>
    /// Never assigned in this class, so it is null until a caller stores an image.
    /// </summary>
    public Image Vert_Backimg { get; set; } //垂直书写区背景图片
    public bool Vert_ShowLine { get; set; } //垂直书写区显示竖线标记
    public bool Vert_ShowRect { get; set; } //垂直书写区显示竖框标记
    public int Vert_LineWidth { get; set; } //垂直书写区显示竖线宽度
    public int Vert_Margin { get; set; } //垂直书写区竖框宽度
    public int Vert_Titel_X_Offset { get; set; } //垂直书写区标题XOFFSET
    public int Vert_Text_X_Offset { get; set; } //垂直书写区正文XOFFSET
    public int Vert_User_X_Offset { get; set; } //垂直书写区用户引用XOFFSET
    public int Vert_Book_X_Offset { get; set; } //垂直书写区文献XOFFSET
    public int Vert_Memo_X_Offset { get; set; } //垂直书写区脚注XOFFSET
    //----
    public int Vert_RectWidth { get; set; }

    public Color Vert_RectColor { get; set; }

    public Color Vert_LineColor { get; set; }

    public Font Vert_TitleFont { get; set; } //垂直书写区标题字体
    public Color Vert_TitleFontColor { get; set; } //垂直书写区标题字体颜色
    public Font Vert_MemoFont { get; set; } //垂直书写区脚注字体
    public Color Vert_MemoFontColor { get; set; } //垂直书写区脚注字体颜色
    public bool Vert_MemoDoubleShow { get; set; } //垂直书写区脚注是否大小双显
    //--
    public Font Vert_UserFont { get; set; } //垂直书写区用户字体
    public Font Vert_BookFont { get; set; } //垂直书写区文献字体
    public Color Vert_UserFontColor { get; set; } //垂直书写区用户颜色
    public Color Vert_BookFontColor { get; set; } //垂直书写区文献颜色
    public bool Vert_PrnBackImg { get; set; } //垂直书写区打印背景图片
    public bool Vert_PrnMenuList { get; set; } //垂直书写区打印列表菜单
    public bool Vert_UserSameMemo { get; set; } //垂直书写区用户引文与脚注尽量在同一行
    //--------垂直书写end--------------------------------------------------------
    public Color Prn_User_Fnt_Color { get; set; } //用户字体颜色
    public Color Prn_Book_Fnt_Color { get; set; } //文献字体颜色
    public Font Prn_User_Fnt { get; set; } //用户字体
    public Font Prn_Book_Fnt { get; set; } //文献字体
    public string Prn_Memo_IsMiddle { get; set; } //脚注两端对齐标志
    public int Prn_WordSpace { get; set; } //文本打印词距
    public bool Prn_ClearLine { get; set; } //删除段落间的空白行
    //-----增加打印页码相关参数------2020年09月27日
    public Font Prn_PageNumber_Font { get; set; }
    public Color Prn_PageNumberColor { get; set; } //页码字体颜色
    public bool Prn_PageNumber_Where { get; set; } //true 表示在正文区，false 表示在文档页眉，页脚处
    public string Prn_PageNumber_Position { get; set; } //页码的位置类别

    //---------new编排新界面---2020年10月25日----------
    //----页眉设置相关参数 2020年10月24日--begin----
    public string Prn_Header_Info { get; set; }
    public string Prn_Header_FillFlag { get; set; }
    public bool Prn_Header_FillFlag_Print { get; set; }
    public Font Prn_Header_Fnt { get; set; }
    public Color Prn_Header_Color { get; set; }
    public bool Prn_Header_Print { get; set; }
    public string Prn_Header_Aligment { get; set; }
    //------------页脚设置相关参数 2020年10月24日--begin
    public string Prn_Footer_Info { get; set; }
    public string Prn_Footer_FillFlag { get; set; }
    public bool Prn_Footer_FillFlag_Print { get; set; }
    public Font Prn_Footer_Fnt { get; set; }
    public Color Prn_Footer_Color { get; set; }
    public bool Prn_Footer_Print { get; set; }
    public string Prn_Footer_Aligment { get; set; }
    public string Prn_CopyRight_Flag { get; set; }
    public string Prn_CopyRight_Flag_Aligment { get; set; }
    public string Prn_CopyRight_Flag_PrintSeat { get; set; }
    public bool Prn_AddFirstTitle_Header { get; set; } //增加页眉首行标题
    public bool Prn_Header_Line { get; set; }
    public bool Prn_Footer_Line { get; set; }
    //-----2022-04-05 增加一个双面打印页眉页脚区分控制标志
    public bool Prn_Odd_Even_Diff { get; set; } //页眉页脚区分打印

    public int Env_MemoEditLineHeight { get; set; } //编辑区脚注每行的高度
    public int Env_MemoEditMargin { get; set; } //编辑区脚注文本左侧边距

    public Font Edit_Summary_02_Font { get; set; } //编辑区_概述2 字体
    public Color Edit_Summary_02_Color { get; set; } //编辑区_概述2 字体颜色
    public string Edit_summary_02_Aligment { get; set; } //编辑区_概述2对齐方式0，1，2
    public Font Edit_Summary_03_Font { get; set; } //编辑区_概述3 字体
    public Color Edit_Summary_03_Color { get; set; } //编辑区_概述3 字体颜色
    public string Edit_summary_03_Aligment { get; set; } //编辑区_概述3对齐方式0，1，2

    public Font Prn_Summary_02_Fnt { get; set; } //概述2字体
    public Font Prn_Summary_03_Fnt { get; set; } //概述3字体
    public Color Prn_Summary_02_Color { get; set; } //概述2字体颜色
    public Color Prn_Summary_03_Color { get; set; } //概述3字体颜色
    public string Prn_Summary_02_Aligment { get; set; } //摘要02对齐标志,0为左对齐,1为居中,2为右对齐
    public string Prn_Summary_03_Aligment { get; set; } //摘要03对齐标志,0为左对齐,1为居中,2为右对齐

    public bool Prn_UserFlag_A { get; set; }
    public bool Prn_UserFlag_B { get; set; }
    public bool Prn_BookFlag_B { get; set; }
    public bool Vert_UserFlag_A { get; set; }
    public bool Vert_UserFlag_B { get; set; }
    public bool Vert_BookFlag_B { get; set; }

    //增加章节另起新页设置
    public int Prn_New_Page_Lever { get; set; }

    //-------------------页面设置--begin----2020-11-20
    //-------------------打印页面宽度信息设置--begin----2020-11-20
    public string Prn_PaperName { get; set; }
    /// <summary>
    /// Defaults to 827 by 1169 with 100 on each margin, set in the constructor.
    /// </summary>
    public int Prn_PaperSize_Width { get; set; }
    public int Prn_PaperSize_Height { get; set; }
    public int Prn_PaperSize_Margin_Top { get; set; }
    public int Prn_PaperSize_Margin_Bootom { get; set; }
    public int Prn_PaperSize_Margin_Left { get; set; }
    public int Prn_PaperSize_Margin_Right { get; set; }
    public bool Prn_PaperSize_Landscape { get; set; }

    //-------------------垂直书写打印页面宽度信息设置
    public string Vert_Prn_PaperName { get; set; }
    public int Vert_Prn_PaperSize_Width { get; set; }
    public int Vert_Prn_PaperSize_Height { get; set; }
    public int Vert_Prn_PaperSize_Margin_Top { get; set; }
    public int Vert_Prn_PaperSize_Margin_Bootom { get; set; }
    public int Vert_Prn_PaperSize_Margin_Left { get; set; }
    public int Vert_Prn_PaperSize_Margin_Right { get; set; }
    public bool Vert_Prn_PaperSize_Landscape { get; set; }
    public bool Vert_Prn_PaperSize_Center { get; set; }

    //---读取习字首文档字体相关参数
    public Font Remark_Title_Font { get; set; }
    public Font Remark_Text_Font { get; set; }

    public Color Remark_Title_Color { get; set; }
    public Color Remark_Text_Color { get; set; }

    /// <summary>
    /// Holds the ToString text of a Color, not a Color value. Converting it back needs parsing of
    /// that text form.
    /// </summary>
    public string Remark_Background { get; set; }
    public bool Remark_Background_IsImg { get; set; } = false; //读书笔记画布显示背景图片---2022-11-05

    /// <summary>
    /// -1 after construction.
    /// </summary>
    public int DictIndex { get; set; } //用这个参数来控制目录的文档原始序号---2022-11-29

    public Color Edit_MD_Italic_Color { get; set; } //源码编辑区Italic字体颜色
    public Color Edit_MD_Bold_Color { get; set; } //源码编辑区Bold字体颜色
    public Color Edit_MD_BoldItalic_Color { get; set; } //源码编辑区BoldItalic字体颜色

    public Color Prn_MD_Italic_Color { get; set; } //打印文本Italic字体颜色
    public Color Prn_MD_Bold_Color { get; set; } //打印文本Bold字体颜色
    public Color Prn_MD_BoldItalic_Color { get; set; } //打印文本BoldItalic字体颜色

    /// <summary>
    /// The class declares no finalizer, so SuppressFinalize has nothing to cancel. No property is
    /// cleared or disposed, and the object stays usable after this call.
    /// </summary>
    public void Dispose() {
        GC.SuppressFinalize(this);
    }
}
