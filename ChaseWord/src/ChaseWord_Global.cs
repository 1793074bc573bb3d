/*
 * Reads single settings out of INI-style text and defines small data holders for characters,
 * styled strings, titled dictionary text, tip text and menu entries. Each Get method takes the
 * whole settings text as one string and strips carriage returns. It then splits the text on line
 * feeds and returns what follows the first '=' on the first line containing its key. Language and
 * MenuStatic fall back to fixed defaults, the on/off keys return an empty string unless the value
 * is exactly "0" or "1", and the backup paths are returned unchecked. MyString takes its default
 * font from MainFrm.Cw.Prn_text_Fnt whenever a constructor runs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using Microsoft.Win32;
using System.Security.Principal;
using System.Security.Permissions;
using System.Security.Cryptography;

namespace ChaseWord
{
    public static class Cw_Global
    {
        /// <summary>
        /// Matching uses Contains, so the key can sit anywhere on the line, and only the first
        /// matching line is used. For example, "Language=en_US\r\n" gives "en_US", while text with
        /// no such line, or "Language=" with nothing after it, gives the default. The value is not
        /// trimmed, so trailing spaces are kept.
        /// </summary>
        public static string GetLanguage(string s)
        {
            // Carriage returns are removed first so that CRLF line endings do not leave a trailing
            // '\r' on the returned value.
            s = s.Replace("\r", "");
            string[] str1 = s.Split('\n');
            // The input parameter is reused as the result and cleared, so an empty string
            // afterwards means the key was not found.
            s = "";
            //搜索INI文件参数
            for (int i = 0; i < str1.Length; i++)
            {
                if (str1[i].Contains("Language="))
                {
                    // The value is everything after the first '=' on the line, so "Language=a=b"
                    // yields "a=b".
                    s = str1[i][(str1[i].IndexOf("=") + 1)..];
                    break;
                }
            }
            if (s == "")
            {
                s = "zh_CN"; //默认值
            }
            return s;
        }
        /// <summary>
        /// Returns "0" or "1". A missing key, an empty value or any other text such as "2" or "1 "
        /// all fall back to "1".
        /// </summary>
        public static string GetMenuStatic(string s)
        {
            s = s.Replace("\r", "");
            string[] str1 = s.Split('\n');
            s = "";
            //搜索INI文件参数
            for (int i = 0; i < str1.Length; i++)
            {
                if (str1[i].Contains("MenuStatic="))
                {
                    s = str1[i][(str1[i].IndexOf("=") + 1)..];
                    break;
                }
            }
            // The empty check is already covered by the second test, because "" is neither "0" nor
            // "1".
            if (s == "" || (s != "0" && s != "1"))
            {
                s = "1"; //默认值
            }
            return s;
        }

        /// <summary>
        /// Unlike GetMenuStatic, there is no fallback value here. A missing or invalid ImageTip
        /// value comes back as "", which lets callers tell "not set" apart from an explicit "0".
        /// </summary>
        public static string GetImageTipStatic(string s)
        {
            s = s.Replace("\r", "");
            string[] str1 = s.Split('\n');
            s = "";
            //搜索INI文件参数
            for (int i = 0; i < str1.Length; i++)
            {
                if (str1[i].Contains("ImageTip="))
                {
                    s = str1[i][(str1[i].IndexOf("=") + 1)..];
                    break;
                }
            }
            if ((s != "0" && s != "1"))
            {
                s = ""; //默认值
            }
            return s;
        }

        /// <summary>
        /// Same rule as ImageTip: the result is "0", "1", or "" when the key is absent or holds
        /// anything else.
        /// </summary>
        public static string GetStartBackup1(string s)
        {
            s = s.Replace("\r", "");
            string[] str1 = s.Split('\n');
            s = "";
            //搜索INI文件参数
            for (int i = 0; i < str1.Length; i++)
            {
                if (str1[i].Contains("StartBackup1="))
                {
                    s = str1[i][(str1[i].IndexOf("=") + 1)..];
                    break;
                }
            }
            if ((s != "0" && s != "1"))
            {
                s = ""; //默认值
            }
            return s;
        }

        /// <summary>
        /// No validation is done, so the raw text after '=' is returned, or "" if no line contains
        /// the key.
        /// </summary>
        public static string GetBackupPath1(string s)
        {
            s = s.Replace("\r", "");
            string[] str1 = s.Split('\n');
            s = "";
            //搜索INI文件参数
            for (int i = 0; i < str1.Length; i++)
            {
                if (str1[i].Contains("BackupPath1="))
                {
                    s = str1[i][(str1[i].IndexOf("=") + 1)..];
                    break;
                }
            }
            return s;
        }

        /// <summary>
        /// Same rule as StartBackup1, applied to the StartBackup2 key.
        /// </summary>
        public static string GetStartBackup2(string s)
        {
            s = s.Replace("\r", "");
            string[] str1 = s.Split('\n');
            s = "";
            //搜索INI文件参数
            for (int i = 0; i < str1.Length; i++)
            {
                if (str1[i].Contains("StartBackup2="))
                {
                    s = str1[i][(str1[i].IndexOf("=") + 1)..];
                    break;
                }
            }
            if (s != "0" && s != "1")
            {
                s = ""; //默认值
            }
            return s;
        }

        /// <summary>
        /// Like BackupPath1, the path is returned unchecked, or as "" when the key is missing.
        /// </summary>
        public static string GetBackupPath2(string s)
        {
            s = s.Replace("\r", "");
            string[] str1 = s.Split('\n');
            s = "";
            //搜索INI文件参数
            for (int i = 0; i < str1.Length; i++)
            {
                if (str1[i].Contains("BackupPath2="))
                {
                    s = str1[i][(str1[i].IndexOf("=") + 1)..];
                    break;
                }
            }
            return s;
        }
    }
    #region//===================================================【MyChar】类放置字符串和字体
    /// <summary>
    /// Holds one character with a placement flag, which defaults to 2, and a level string, which
    /// defaults to "A". It has no constructor logic.
    /// </summary>
    public class MyChar
    {
        /// <summary>
        /// 一组带字体的字符串
        /// </summary>
        public char Ch_Str;
        /// <summary>
        /// 3:内测  2：外侧  1：底侧  0：图片
        /// </summary>
        public byte flag = 2;
        /// <summary>
        /// 等级ABCD
        /// </summary>
        public string Lever = "A";
    }
    #endregion
    #region//===================================================类【MyString】放置现坯字符串和字体
    /// <summary>
    /// The constructors do not all set the same fields. Any field a constructor skips keeps the C#
    /// default, so lineSpace and leftOffset still end up 0 in every case.
    /// </summary>
    public class MyString
    {
        /// <summary>
        /// 一组带字体的字符串
        /// </summary>
        public string str;
        /// <summary>
        /// 字体
        /// </summary>
        public Font font;
        /// <summary>
        /// 颜色
        /// </summary>
        public Color color;
        /// <summary>
        /// 字体等级ABCD
        /// </summary>
        public string lever;
        /// <summary>
        /// 0：默认值，2：查字典用    3：（外侧打印校对用）  4：（）
        /// </summary>
        public byte flag;
        /// <summary>
        /// 刻篆有效列号
        /// </summary>
        public int pageNumber;
        /// <summary>
        /// 行间距：text.lineSpace = 2.5f;//2.5mm 只有一行时微调
        /// </summary>
        public float lineSpace;
        /// <summary>
        /// 每行字符左边界偏移量,listView1添加项之间有标记
        /// </summary>
        public float leftOffset;
        /// <summary>
        /// 初始化
        /// </summary>
        public MyString()
        {
            str = string.Empty;
            // Stores a reference to the current Font object rather than a copy, so changing the
            // property later does not affect strings that were already created.
            font = MainFrm.Cw.Prn_text_Fnt;
            color = Color.Black;
            lever = "A";
            flag = 0;
            pageNumber = 0;
            lineSpace = 0;
            leftOffset = 0;
        }
        /// <summary>
        /// lineSpace is not assigned here and stays at its field default of 0.
        /// </summary>
        public MyString(string str)
        {
            this.str = str;
            font = MainFrm.Cw.Prn_text_Fnt;
            color = Color.Black;
            lever = "A";
            flag = 0;
            pageNumber = 0;
            leftOffset = 0;
        }
        /// <summary>
        /// Sets the column number but leaves leftOffset at its field default of 0.
        /// </summary>
        public MyString(string str, int pageNumber)
        {
            this.str = str;
            font = MainFrm.Cw.Prn_text_Fnt;
            color = Color.Black;
            lever = "A";
            flag = 0;
            this.pageNumber = pageNumber;
            lineSpace = 0;
        }
        /// <summary>
        /// The only constructor that takes the font, colour, level and flag from the caller instead
        /// of the defaults.
        /// </summary>
        public MyString(string str, Font font, Color color, string lever, byte flag)
        {
            this.str = str;
            this.font = font;
            this.color = color;
            this.lever = lever;
            this.flag = flag;
            pageNumber = 0;
            lineSpace = 0;
            leftOffset = 0;
        }
    }
    #endregion
    #region//===================================================词典正文有title标志
    /// <summary>
    /// Pairs a body text with its title so the two travel together.
    /// </summary>
    public class MemoString
    {
        public string Text;
        public string Title;
        public MemoString(string title, string text)
        {
            Title = title;
            Text = text;
        }
    }
    #endregion
    #region//===================================================类【ShowTipChar】用于XmlTip中
    /// <summary>
    /// Holds a single character string with the font, colour and level it should be drawn with.
    /// </summary>
    public class ShowTipChar
    {
        /// <summary>
        /// 汉字
        /// </summary>
        public string str;
        /// <summary>
        /// 字体
        /// </summary>
        public Font font;
        /// <summary>
        /// 颜色
        /// </summary>
        public Color color;
        /// <summary>
        /// 字体等级ABCD
        /// </summary>
        public string lever;

        /// <summary>
        /// 初始化
        /// </summary>
        public ShowTipChar(string ch, Font font, Color color, string lever)
        {
            str = ch;
            this.font = font;
            this.color = color;
            this.lever = lever;
        }

    }
    #endregion
    #region//===================================================类【ShowTipStr】 仅用在XmlTip中
    /// <summary>
    /// strInc is not a constructor argument and always starts at 0, so any increment has to be
    /// assigned after construction.
    /// </summary>
    public class ShowTipStr
    {
        /// <summary>
        /// 字符串
        /// </summary>
        public string str;
        /// <summary>
        /// 字体
        /// </summary>
        public Font font;
        /// <summary>
        /// 颜色
        /// </summary>
        public Color color;
        /// <summary>
        /// 字符串增量
        /// </summary>
        public float strInc;
        /// <summary>
        /// 字体等级ABCD
        /// </summary>
        public string lever;
 
        /// <summary>
        /// 初始化
        /// </summary>
        public ShowTipStr(string str, Font font, Color color, string lever)
        {
            this.str = str;
            this.font = font;
            this.color = color;
            this.lever = lever;
            strInc = 0f;
        }
    }
    #endregion
    #region//===================================================类【MenuChar】用于XmlTip中
    /// <summary>
    /// Pairs a menu code string with the colour it is shown in.
    /// </summary>
    public class MenuChar
    {
        /// <summary>
        /// 菜单编号
        /// </summary>
        public string ch;
        /// <summary>
        /// 菜单颜色，1：红  0：蓝
        /// </summary>
        public Color cr;
        /// <summary>
        /// 初始化
        /// </summary>
        public MenuChar(string ch, Color cr)
        {
            this.ch = ch;
            this.cr = cr;
        }
    }
    #endregion
}
