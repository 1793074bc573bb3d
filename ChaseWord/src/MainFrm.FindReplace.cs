using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;

namespace ChaseWord
{
    public partial class MainFrm : Form
    {
        private Panel Panel_FindAndReplace;
        private TextRich.TextRich Text_Main;
        private CheckBox chkMatchCase;

        private CheckBox chkReverseFind;

        private Button btn_Replace;

        private Button btn_ReplaceAll;

        private Button btn_Next;

        private TextBox txt_Replace;

        private TextBox txt_Find;
        /// <summary>
        /// Win32 call used to suspend and resume painting of one window during a bulk replace.
        /// </summary>
        [DllImport("User32.dll")]
        private static extern bool LockWindowUpdate(IntPtr hWndLock);

        #region 查看编辑环境变量保存信息
        /// <summary>
        /// 查看编辑环境变量保存信息
        /// </summary>
        private static void Env_GetSetInfo()
        {
            // Fonts are written as invariant strings, so the saved text does not change with the
            // current culture.
            FontConverter FontCon = new FontConverter();
            // Builds Envinfo as a header marker line followed by one key=value line per setting,
            // each ending in "\n". The text before each "=" is the key, so renaming one changes
            // the written format. The leading "\n" puts the header on a line of its own.
            Envinfo =
                 "\n" + "<!♂∞§文件环境变量设置§∞♀/!>\n"
                  + "标题前导符=" + TitleFlag + "\n"
                  + "注释标志符=" + MemoFlag + "\n"
                  + "图片标志符=" + PicFlag + "\n"
                  + "文档编辑模式=" + ReadOnly + "\n"
                  + "Tab键转空格数量=" + TabToSpace + "\n"
                 
                  + "是否显示状态栏=" + Cw.Scr_Show_Status + "\n"
                  + "是否显示标题栏=" + Cw.Scr_Show_Title + "\n"
                  + "是否显示目录栏=" + Cw.Scr_Show_List + "\n"
                  + "是否显示注释栏=" + Cw.Scr_Show_Memo + "\n"

                  + "目录栏宽度=" + Cw.Tree_Width + "\n"
                  + "目录上下边距=" + Cw.Tree_Margin_Top + "\n"
                  + "目录左右边距=" + Cw.Tree_Margin_Left + "\n"
                  + "是否展开子目录=" + Cw.TreeNodeExpand + "\n"
                  + "是否显示目录连接线=" + Cw.IsTreeLineShow + "\n"

                  + "目录背景是否是图像=" + Cw.IsTreeBackimg + "\n"
                  + "目录背景数据流=" + Cw.TreeBackImg + "\n"
                  + "目录显示字体=" + FontCon.ConvertToInvariantString(Cw.TreeFont) + "\n"
                  + "目录显示字体颜色=" + Cw_ColorTrans.CololrToString(Cw.TreeFontColor) + "\n"
                  + "目录显示行间距=" + Cw.Tree_LineSpace + "\n"
                  + "目录显示字间距=" + Cw.Tree_WordSpace + "\n"

                  + "编辑器左右边距=" + Cw.Text_MarginLeft + "\n"
                  + "编辑器上下边距=" + Cw.Text_MarginTop + "\n"
                                 
                  + "注释栏左右边距=" + Cw.Memo_MarginLeft + "\n"
                  + "注释栏上下边距=" + Cw.Memo_MarginTop + "\n"
                  + "注释栏宽度=" + Cw.Memo_Width + "\n"

                  + "注释编辑左右边距=" + Cw.Memo_Edit_MarginLeft + "\n"
                  + "注释编辑上下边距=" + Cw.Memo_Edit_MarginTop + "\n"

                  + "编辑器行间距=" + Cw.Text_LineSpace + "\n"
                  + "编辑器字间距=" + Cw.Text_WordSpace + "\n"
                  + "注释行间距=" + Cw.Memo_LineSpace + "\n"
                  + "注释字间距=" + Cw.Memo_WordSpace + "\n"
                  + "注释编辑行间距=" + Cw.Memo_Edit_LineSpace + "\n"
                  + "注释编辑字间距=" + Cw.Memo_Edit_WordSpace + "\n"

                  + "标题栏字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Title) + "\n"
                  + "正文字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Edit) + "\n"
                  + "第二正文字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Edit_Sec) + "\n"
                  + "书名字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Book) + "\n"
                  + "引用字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Ref) + "\n"
                  + "注释标记字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_MemoFlag) + "\n"
                  + "0号标题字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Lever0) + "\n"
                  + "1号标题字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Lever1) + "\n"
                  + "2号标题字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Lever2) + "\n"
                  + "3号标题字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Lever3) + "\n"
                  + "4号标题字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Lever4) + "\n"
                  + "5号标题字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Lever5) + "\n"
                  + "6-9号标题字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Lever6) + "\n"
                  + "1号特定行字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Summary1) + "\n"
                  + "2号特定行字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Summary2) + "\n"
                  + "3号特定行字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Summary3) + "\n"
                  + "4号特定行字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Summary4) + "\n"
                  + "5号特定行字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Summary5) + "\n"
                  + "注释编辑字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Memo_Edit) + "\n"
                  + "注释显示字体=" + FontCon.ConvertToInvariantString(Cw.Fnt_Memo) + "\n"


                  + "标题栏颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Title) + "\n"
                  + "正文颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Edit) + "\n"
                  + "第二正文颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Edit_Sec) + "\n"
                  + "书名颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Book) + "\n"
                  + "引用颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Ref) + "\n"
                  + "注释标记颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_MemoFlag) + "\n"
                  + "MD格式斜体颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Italic) + "\n"
                  + "MD格式粗体颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Bold) + "\n"
                  + "MD格式粗斜体颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_ItalicBold) + "\n"
                  + "0号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Lever0) + "\n"
                  + "1号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Lever1) + "\n"
                  + "2号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Lever2) + "\n"
                  + "3号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Lever3) + "\n"
                  + "4号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Lever4) + "\n"
                  + "5号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Lever5) + "\n"
                  + "6号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Lever6) + "\n"
                  + "1号特定行颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Summary1) + "\n"
                  + "2号特定行颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Summary2) + "\n"
                  + "3号特定行颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Summary3) + "\n"
                  + "4号特定行颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Summary4) + "\n"
                  + "5号特定行颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Summary5) + "\n"
                  + "注释编辑颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Memo_Edit) + "\n"
                  + "注释显示颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Memo) + "\n"
                  + "正文编辑背景颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Edit_BackColor) + "\n"
                  + "注释编辑背景颜色=" + Cw_ColorTrans.CololrToString(Cw.Clr_Memo_Edit_BackColor) + "\n"

                  + "正文对齐方式=" + Cw.Alg_Main_Edit + "\n"
                  + "0号标题对齐方式=" + Cw.Alg_Lever0 + "\n"
                  + "1号标题对齐方式=" + Cw.Alg_Lever1 + "\n"
                  + "2号标题对齐方式=" + Cw.Alg_Lever2 + "\n"
                  + "3号标题对齐方式=" + Cw.Alg_Lever3 + "\n"
                  + "4号标题对齐方式=" + Cw.Alg_Lever4 + "\n"
                  + "5号标题对齐方式=" + Cw.Alg_Lever5 + "\n"
                  + "6号标题对齐方式=" + Cw.Alg_Lever6 + "\n"
                  + "1号特定行对齐方式=" + Cw.Alg_summary1 + "\n"
                  + "2号特定行对齐方式=" + Cw.Alg_summary2 + "\n"
                  + "3号特定行对齐方式=" + Cw.Alg_summary3 + "\n"
                  + "4号特定行对齐方式=" + Cw.Alg_summary4 + "\n"
                  + "5号特定行对齐方式=" + Cw.Alg_summary5 + "\n"
                  + "屏幕排版行对齐方式=" + Cw.Alg_Line + "\n"

                  + "打印_正文字体=" + FontCon.ConvertToInvariantString(Cw.Prn_text_Fnt) + "\n"
                  + "打印_第二正文字体=" + FontCon.ConvertToInvariantString(Cw.Prn_text_Fnt_Sec) + "\n"
                  + "打印_0号字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Title_Fnt) + "\n"
                  + "打印_1号字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Level_1_Fnt) + "\n"
                  + "打印_2号字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Level_2_Fnt) + "\n"
                  + "打印_3号字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Level_3_Fnt) + "\n"
                  + "打印_4号字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Level_4_Fnt) + "\n"
                  + "打印_5号字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Level_5_Fnt) + "\n"
                  + "打印_6号字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Level_6_Fnt) + "\n"

                  + "打印_0号目录字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Menu_Title_Fnt) + "\n"
                  + "打印_1号目录字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Menu_Level_1_Fnt) + "\n"
                  + "打印_2号目录字体体=" + FontCon.ConvertToInvariantString(Cw.Prn_Menu_Level_2_Fnt) + "\n"
                  + "打印_3号目录字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Menu_Level_3_Fnt) + "\n"
                  + "打印_4号目录字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Menu_Level_4_Fnt) + "\n"
                  + "打印_5号目录字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Menu_Level_5_Fnt) + "\n"
                  + "打印_6号目录字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Menu_Level_6_Fnt) + "\n"

                  + "打印_注释字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Memo_Fnt) + "\n"
                  + "打印_引用字体=" + FontCon.ConvertToInvariantString(Cw.Prn_User_Fnt) + "\n"
                  + "打印_书名字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Book_Fnt) + "\n"
                  + "打印_特定行1字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Summary_01_Fnt) + "\n"
                  + "打印_特定行2字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Summary_02_Fnt) + "\n"
                  + "打印_特定行3字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Summary_03_Fnt) + "\n"
                  + "打印_特定行4字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Summary_04_Fnt) + "\n"
                  + "打印_特定行5字体=" + FontCon.ConvertToInvariantString(Cw.Prn_Summary_05_Fnt) + "\n"

                  + "打印_正文颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_text_Fnt_Color) + "\n"
                  + "打印_第二正文颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_text_Fnt_Sec_Color) + "\n"
                  + "打印_0号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Title_Fnt_Color) + "\n"
                  + "打印_1号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Level_1_Fnt_Color) + "\n"
                  + "打印_2号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Level_2_Fnt_Color) + "\n"
                  + "打印_3号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Level_3_Fnt_Color) + "\n"
                  + "打印_4号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Level_4_Fnt_Color) + "\n"
                  + "打印_5号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Level_5_Fnt_Color) + "\n"
                  + "打印_6号标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Level_6_Fnt_Color) + "\n"
                  + "打印_注释颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Memo_Fnt_Color) + "\n"
                  + "打印_引用颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_User_Fnt_Color) + "\n"
                  + "打印_书名颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Book_Fnt_Color) + "\n"
                  + "打印_特定行1颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Summary_01_Color) + "\n"
                  + "打印_特定行2颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Summary_02_Color) + "\n"
                  + "打印_特定行3颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Summary_03_Color) + "\n"
                  + "打印_特定行4颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Summary_04_Color) + "\n"
                  + "打印_特定行5颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_Summary_05_Color) + "\n"
                  + "打印_斜体颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_MD_Italic_Color) + "\n"
                  + "打印_粗体颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_MD_Bold_Color) + "\n"
                  + "打印_粗斜体颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_MD_BoldItalic_Color) + "\n"

                  + "打印_正文对齐方式=" + Cw.Prn_Text_Middle + "\n"
                  + "打印_0号标题对齐方式=" + Cw.Prn_Title_Middle + "\n"
                  + "打印_1号标题对齐方式=" + Cw.Prn_Level_1_Middle + "\n"
                  + "打印_2号标题对齐方式=" + Cw.Prn_Level_2_Middle + "\n"
                  + "打印_3号标题对齐方式=" + Cw.Prn_Level_3_Middle + "\n"
                  + "打印_4号标题对齐方式=" + Cw.Prn_Level_4_Middle + "\n"
                  + "打印_5号标题对齐方式=" + Cw.Prn_Level_5_Middle + "\n"
                  + "打印_6号标题对齐方式=" + Cw.Prn_Level_6_Middle + "\n"
                  + "打印_特定行1对齐方式=" + Cw.Prn_Summary_01_Aligment + "\n"
                  + "打印_特定行2对齐方式=" + Cw.Prn_Summary_02_Aligment + "\n"
                  + "打印_特定行3对齐方式=" + Cw.Prn_Summary_03_Aligment + "\n"
                  + "打印_特定行4对齐方式=" + Cw.Prn_Summary_04_Aligment + "\n"
                  + "打印_特定行5对齐方式=" + Cw.Prn_Summary_05_Aligment + "\n"
                  + "打印_注释对齐方式=" + Cw.Prn_Memo_IsMiddle + "\n"

                  + "打印_是否打印页数信息=" + Cw.Prn_Page_Info + "\n"
                  + "打印_是否打印目录=" + Cw.Prn_List_Info + "\n"
                  + "打印_是否按章节分页=" + Cw.Prn_New_Page + "\n"
                  + "打印_注释打印方式=" + Cw.Prn_Memo + "\n"
                  + "打印_图片打印方式=" + Cw.Prn_Img + "\n"
                  + "打印_页数字体是否跟随目录=" + Cw.Prn_Menu_Number + "\n"
                  + "打印_目录颜色是否跟随=" + Cw.Prn_Menu_FontColor + "\n"

                  + "打印_注释标志前导符号=" + Cw.Prn_M_Before + "\n"
                  + "打印_注释标志结束符号=" + Cw.Prn_M_Last + "\n"
                  + "打印_注释标志符号=" + Cw.Prn_M_Info + "\n"
                  + "打印_图片标志前导符号=" + Cw.Prn_Pic_Before + "\n"
                  + "打印_图片标志结束符号=" + Cw.Prn_Pic_Last + "\n"
                  + "打印_图片标志符号=" + Cw.Prn_Pic_Info + "\n"
                  + "打印_目录连接符号=" + Cw.Prn_Menu_Flag + "\n"
                  + "打印_目录打印方式=" + Cw.Prn_MenuList_Style + "\n"
                  + "打印_目录标题字符串=" + Cw.Prn_MenuList_String + "\n"
                  + "打印_页数前导符号=" + Cw.Prn_PageFirstText + "\n"
                  + "打印_页数尾部符号=" + Cw.Prn_PageLastText + "\n"
                  + "打印_打印行距=" + Cw.Prn_LineHeight + "\n"
                  + "打印_打印字间距=" + Cw.Prn_WordSpace + "\n"

                  + "打印_是否清除多余空行=" + Cw.Prn_ClearLine + "\n"
                  + "打印_是否打印引用标志_A=" + Cw.Prn_UserFlag_A + "\n"
                  + "打印_是否打印引用标志_B=" + Cw.Prn_UserFlag_B + "\n"
                  + "打印_是否打印书名标志_B=" + Cw.Prn_BookFlag_B + "\n"

                  + "打印_页数字体=" + FontCon.ConvertToInvariantString(Cw.Prn_PageNumber_Font) + "\n"
                  + "打印_页数颜色=" + Cw_ColorTrans.CololrToString(Cw.Prn_PageNumberColor) + "\n"
                  + "打印_是否打印页数到页眉=" + Cw.Prn_PageNumber_Where + "\n"
                  + "打印_页数位置=" + Cw.Prn_PageNumber_Position + "\n"
                  + "打印_是否打印当前页第一个标题到页眉=" + Cw.Prn_AddFirstTitle_Header + "\n"
                  + "打印_是否打印页眉分隔线=" + Cw.Prn_Header_Line + "\n"
                  + "打印_是否打印页脚分隔线=" + Cw.Prn_Footer_Line + "\n"
                  + "打印_章节分页等级=" + Cw.Prn_New_Page_Lever + "\n"
                  + "打印_打印纸张名称=" + Cw.Prn_PaperName + "\n"
                  + "打印_打印纸张宽度=" + Cw.Prn_PaperSize_Width + "\n"
                  + "打印_打印纸张高度=" + Cw.Prn_PaperSize_Height + "\n"
                  + "打印_打印上边距=" + Cw.Prn_PaperSize_Margin_Top + "\n"
                  + "打印_打印下边距=" + Cw.Prn_PaperSize_Margin_Bootom + "\n"
                  + "打印_打印左边距=" + Cw.Prn_PaperSize_Margin_Left + "\n"
                  + "打印_打印右边距=" + Cw.Prn_PaperSize_Margin_Right + "\n"
                  + "打印_纸张方向=" + Cw.Prn_PaperSize_Landscape + "\n"

                  + "竖排背景是否是图像=" + (Cw.Vert_IsBackimg) + "\n"
                  + "竖排显示背景=" + (Cw.Vert_Backimg_Str) + "\n"
                  + "竖排显示默认行间距=" + (Cw.Vert_LineSpace) + "\n"
                  + "竖排形式默认字间距=" + (Cw.Vert_WordSpace) + "\n"
                  + "是否显示竖排框线=" + (Cw.Vert_ShowLine) + "\n"

                  + "是否显示竖排边框=" + (Cw.Vert_ShowRect) + "\n"
                  + "竖排备注双行显示=" + (Cw.Vert_MemoDoubleShow) + "\n"
                  + "竖排是否打印背景=" + (Cw.Vert_PrnBackImg) + "\n"
                  + "竖排是否打印目录=" + (Cw.Vert_PrnMenuList) + "\n"

                  + "竖排引用是否视同注释=" + (Cw.Vert_UserSameMemo) + "\n"
                  + "竖排打印引用标志_A=" + (Cw.Vert_UserFlag_A) + "\n"
                  + "竖排打印引用标志_B=" + (Cw.Vert_UserFlag_B) + "\n"
                  + "竖排打印书名标志_B=" + (Cw.Vert_BookFlag_B) + "\n"
                  + "竖排框线宽度=" + (Cw.Vert_LineWidth) + "\n"
                  + "竖排边框宽度=" + (Cw.Vert_RectWidth) + "\n"
                  + "竖排边缘宽度=" + (Cw.Vert_Margin) + "\n"
                  + "竖排标题X轴偏移值=" + (Cw.Vert_Titel_X_Offset) + "\n"
                  + "竖排正文X轴偏移值=" + (Cw.Vert_Text_X_Offset) + "\n"

                  + "竖排引用X轴偏移值=" + (Cw.Vert_User_X_Offset) + "\n"
                  + "竖排书名X轴偏移值=" + (Cw.Vert_Book_X_Offset) + "\n"
                  + "竖排备注X轴偏移值=" + (Cw.Vert_Memo_X_Offset) + "\n"
                  + "竖排显示默认字体=" + FontCon.ConvertToInvariantString(Cw.Vert_TextFont) + "\n"
                  + "竖排标题字体=" + FontCon.ConvertToInvariantString(Cw.Vert_TitleFont) + "\n"

                  + "竖排备注字体=" + FontCon.ConvertToInvariantString(Cw.Vert_MemoFont) + "\n"
                  + "竖排引用字体=" + FontCon.ConvertToInvariantString(Cw.Vert_UserFont) + "\n"
                  + "竖排书名字体=" + FontCon.ConvertToInvariantString(Cw.Vert_BookFont) + "\n"
                  + "竖排显示默认颜色=" + Cw_ColorTrans.CololrToString(Cw.Vert_TextFontColor) + "\n"
                  + "竖排标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Vert_TitleFontColor) + "\n"
                  + "竖排备注颜色=" + Cw_ColorTrans.CololrToString(Cw.Vert_MemoFontColor) + "\n"
                  + "竖排引用字体颜色=" + Cw_ColorTrans.CololrToString(Cw.Vert_UserFontColor) + "\n"
                  + "竖排书名字体颜色=" + Cw_ColorTrans.CololrToString(Cw.Vert_BookFontColor) + "\n"
                  + "竖排边框颜色=" + Cw_ColorTrans.CololrToString(Cw.Vert_RectColor) + "\n"
                  + "竖排框线颜色=" + Cw_ColorTrans.CololrToString(Cw.Vert_LineColor) + "\n"
                  + "竖排打印纸张名称=" + (Cw.Vert_Prn_PaperName) + "\n"
                  + "竖排打印纸张宽度=" + (Cw.Vert_Prn_PaperSize_Width) + "\n"
                  + "竖排打印纸张高度=" + (Cw.Vert_Prn_PaperSize_Height) + "\n"
                  + "竖排打印上边距=" + (Cw.Vert_Prn_PaperSize_Margin_Top) + "\n"
                  + "竖排打印下边距=" + (Cw.Vert_Prn_PaperSize_Margin_Bootom) + "\n"
                  + "竖排打印左边距=" + (Cw.Vert_Prn_PaperSize_Margin_Left) + "\n"
                  + "竖排打印右边距=" + (Cw.Vert_Prn_PaperSize_Margin_Right) + "\n"
                  + "竖排打印纸张方向=" + (Cw.Vert_Prn_PaperSize_Landscape) + "\n"
                  + "竖排打印是否打印版心=" + (Cw.Vert_Prn_PaperSize_Center) + "\n"
                  + "注释标签标题字体=" + FontCon.ConvertToInvariantString(Cw.Remark_Title_Font) + "\n"
                  + "注释标签标题颜色=" + Cw_ColorTrans.CololrToString(Cw.Remark_Title_Color) + "\n"
                  + "注释标签正文字体=" + FontCon.ConvertToInvariantString(Cw.Remark_Text_Font) + "\n"
                  + "注释标签正文颜色=" + Cw_ColorTrans.CololrToString(Cw.Remark_Text_Color) + "\n"
                  + "注释标签背景图像=" + Cw.Remark_Background + "\n"
                  + "注释标签背景是否是图片=" + Cw.Remark_Background_IsImg + "\n"
                  + "分隔线线宽=" + Cw.Line_Height + "\n"
                  + "分隔线颜色=" + Cw_ColorTrans.CololrToString(Cw.Line_Color) + "\n"
                  + "分隔线线型=" + Cw.Line_Style + "\n"
                  + "分隔线线长=" + Cw.Line_Lenght + "\n"
                  + "分隔线间隔=" + Cw.Line_Space + "\n"
                  ;
        }
        #endregion

        #region 私有函数和过程
        /// <summary>
        /// 进行替换和查找后的自动回车重排过程
        /// </summary>
        private void Text_Main_FindAndReplace()
        {
            // Reformats the outline only when the form or the editor has flagged a change. A
            // search that edits nothing leaves the outline and file info as they were.
            if ((TextChange) || (Text_Main.TextChange))
            {
                // The tree is reformatted before the current node is shown and file info is read,
                // since both take their data from the updated outline.
                TreeView_TreeNode_Format();
                Show_CurrNode();
                Get_FileInfo();
            }
        }
        /// <summary>
        /// 输入框激活状态
        /// </summary>
        private void Txt_Find_TextChanged(object sender, EventArgs e)
        {
            // Button state depends on both the find and the replace text, so a change in either
            // box recomputes it.
            SetButtonState();
        }
        /// <summary>
        /// 设计按键为可行
        /// </summary>
        public void SetButtonState()
        {
            // All three buttons are turned off first, so every early return below leaves them
            // disabled.
            btn_Next.Enabled = false;
            btn_Replace.Enabled = false;
            btn_ReplaceAll.Enabled = false;

            // An empty find text never enables any button.
            if (txt_Find.Text.Length == 0)
            {
                return;
            }
            string str = txt_Find.Text;
            //判断如果查找和替换中有环境标志符则禁止替换
            if (Regex.IsMatch(str, "〔" + MemoFlag + @"\d+〕") ||
                Regex.IsMatch(str, "〔" + PicFlag + @"\d+〕") ||
                (string.Compare(txt_Find.Text, txt_Replace.Text, !chkMatchCase.Checked) == 0))
            {
                return;
            }
            btn_Next.Enabled = true;
            // In read-only mode only Find Next is enabled. The replace buttons stay off.
            if (!ReadOnly)
            {
                btn_Replace.Enabled = true;
                btn_ReplaceAll.Enabled = true;
            }
        }
        /// <summary>
        /// 替换栏输入激活状态
        /// </summary>
        private void Txt_Replace_TextChanged(object sender, EventArgs e)
        {
            // Recomputes button state because equal find and replace texts disable the buttons.
            SetButtonState();
        }
        /// <summary>
        /// 切换下一个按扭
        /// </summary>
        private void Btn_Next_Click(object sender, EventArgs e)
        {
            My_FindNext();
        }
        /// <summary>
        /// 查找下一个
        /// </summary>
        private void My_FindNext()
        {
            // Loops until a match is found or the user declines to wrap around. If the text holds
            // no match at all, the question is asked again on each pass until the user answers No.
            while (true)
            {
                if (Text_Main.Find(txt_Find.Text, chkMatchCase.Checked, chkReverseFind.Checked))
                {
                    // The same value is set in every path that hands focus back to Text_Main.
                    isFocus = 2;
                    Text_Main.Focus();
                    // Redraws the caret at the new match after focus moves back to the editor.
                    Text_Main.MyCaret_Updata();
                    break;
                }
                else
                {
                    string str;
                    if (chkReverseFind.Checked)
                    {
                        str = @_.ChaseWord_00140;
                    }
                    else
                    {
                        str = @_.ChaseWord_00141;
                    }
                    ShowCursor();
                    if (MessageBox.Show(str, @_.ChaseWord_00142, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        if (chkReverseFind.Checked)
                        {
                            // A reverse search restarts from the end of the text, a forward search
                            // from index 0. The loop then retries from there.
                            Text_Main.Scr_CurrIdx = Text_Main.Text.Length;
                        }
                        else
                        {
                            Text_Main.Scr_CurrIdx = 0;
                        }
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// 单次替换按扭
        /// </summary>
        private void Btn_Replace_Click(object sender, EventArgs e)
        {
            // Replacement comes first so the outline refresh below sees the changed text.
            My_Replace();
            Text_Main_FindAndReplace();
        }
        /// <summary>
        /// 单次替换并查找下一个
        /// </summary>
        private void My_Replace()
        {
            // With nothing selected, the first match is found before Replace runs, so there is a
            // selection to act on. This check compares case-sensitively, unlike the case-aware
            // compare in SetButtonState.
            if (string.IsNullOrEmpty(Text_Main.selectString) && (txt_Find.Text != txt_Replace.Text))
            {
                My_FindNext();
            }
            // Replace runs whether or not the search above found anything. When it reports a
            // replacement, the search moves on to the next match, so repeated clicks step through
            // the text one match at a time.
            if (Text_Main.Replace(txt_Find.Text, txt_Replace.Text, true))
            {
                My_FindNext();
            }
        }
        /// <summary>
        /// 替换全部
        /// </summary>
        private void Btn_ReplaceAll_Click(object sender, EventArgs e)
        {
            // Same order as single replace: change the text first, then refresh the outline.
            My_ReplaceAll();
            Text_Main_FindAndReplace();
        }
        /// <summary>
        /// 替换全部自动过程
        /// </summary>
        private void My_ReplaceAll()
        {
            Cursor = Cursors.WaitCursor;
            // Stops the editor from repainting while every replacement is made. Win32 lets only
            // one window be locked at a time, and painting resumes only after the IntPtr.Zero call
            // below, so the two calls must stay paired.
            LockWindowUpdate(Text_Main.Handle);
            // ReplaceAll gets the negation of the match-case box, while Find gets the box itself
            // and Replace gets a fixed true. Keep each call's polarity as it is, or case handling
            // flips for that one action.
            Text_Main.ReplaceAll(txt_Find.Text, txt_Replace.Text, !chkMatchCase.Checked);
            GC.Collect();

            // Passing IntPtr.Zero releases the lock taken above. Only after this does the editor
            // repaint, showing the result of all replacements at once.
            LockWindowUpdate(IntPtr.Zero);
            Cursor = Cursors.Default;

            // Focus goes back to the editor after the operation, since the button that started it
            // held focus.
            isFocus = 2;
            Text_Main.Focus();
            Text_Main.MyCaret_Updata();
        }
        /// <summary>
        /// 取消按扭事件
        /// </summary>
        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            // The panel is hidden before focus returns to the editor, so the keyboard goes to the
            // text.
            Panel_FindAndReplace.Visible = false;
            isFocus = 2;
            Text_Main.Focus();
            Text_Main.MyCaret_Updata();
        }
        /// <summary>
        /// 文档主编辑框的当前光标所在行刷新
        /// </summary>
        private void Text_RefreshCurrLine()
        {
            // The caret line is laid out again before Refresh paints it and before the caret is
            // placed on the new layout.
            Text_Main.Line_Updata(false, true);
            Text_Main.Refresh();
            Text_Main.MyCaret_Updata();
        }
        #endregion
    }
}
