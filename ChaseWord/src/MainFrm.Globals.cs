/*
 * Holds the main form's shared static state: the open document's text buffers and flags, the
 * picture, quote and bookshelf node lists, and regex patterns for inline memo and picture markers.
 * Because every member is static, all instances of the form share it.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace ChaseWord
{
    public partial class MainFrm : Form
    {
        #region 全局变量定义
        public static Cw_Globar_Var Cw = new Cw_Globar_Var();
        public static string Fname = "", TextSrc = "", EditText = "", MemoText = "";
        public static int MemoCount = 0, Scr_CurrIdx = 0;
        public static bool ReadOnly = false;
        public static string DocPath = "", Title_Text = "";
        public static string TitleFlag = "#", MemoFlag = "注", PicFlag = "图";
        public static int TabToSpace = 4;
        public static string Envinfo = "", Usercode = "";

        public static int DictIndex = -1;

        public static List<Cw_Picture> MyPictureList = new List<Cw_Picture>();          //插入的图片
        public static List<Cw_Picture> MyBackPictureList = new List<Cw_Picture>();      //备份图片  用于文本内容修改后，再次输出时找回
        public static List<Cw_Quote> MyBookInfo = new List<Cw_Quote>();                 //章节摘录
        public static bool TextChange = false;

        public static List<Cw_Node> MyNodeList = new List<Cw_Node>();                   //书架文件列表
        public static List<Cw_Node> ShowNodeList = new List<Cw_Node>();                 //筛选列表
        public static List<string> MenuList = new List<string>();
        public static List<int> CheckNodeList = new List<int>();

        private static int isFocus = 2;
        public static List<Cw_Node> prnNodeList = new List<Cw_Node>();      //打印的章节
        #endregion

        #region 用到的正则表达式
        /// <summary>
        /// These patterns are built once, when the class initializes, from the flag values declared
        /// above them. Reassigning MemoFlag or PicFlag later leaves the patterns unchanged. With
        /// the default flag, this pattern finds "〔注12〕" anywhere in a text.
        /// </summary>
        private static string pattern_Memo = "〔" + Regex.Escape(MemoFlag) + @"\d+〕";
        /// <summary>
        /// Anchored at both ends, so it matches only a string that is exactly one marker, such as
        /// "〔注3〕", and not a longer text containing one.
        /// </summary>
        private static string pattern_GetMemo = "^〔" + Regex.Escape(MemoFlag) + @"\d+〕$";
        private static string pattern_Picture = "〔" + Regex.Escape(PicFlag) + @"\d+〕";
        private static string pattern_GetPic = "^〔" + Regex.Escape(PicFlag) + @"\d+〕$";
        #endregion

        #region 静态变量

        private static string PictureName = "";         // 存放插入的图文件 名称包含路径及扩展名
        private static string currMemoName = "";
        private static bool text_Refresh = false;
        #endregion
    }
}
