/*
 * Turns pending text into styled print runs and measures layout for printing. CreateMyStr maps a
 * numeric level to a font, a color, a letter code and an alignment flag, and appends the run to
 * myStrs through AddNewMyStr. GetCurrPageTitle rebuilds the text of the same-level run around one
 * entry of prnStrs. CreateMenuInfo uses CalcMenuWidth to cut a menu string to an available width.
 * CalcFacePageHeight totals the height of faceList and re-spaces short pages. All of them read the
 * print settings on MainFrm.Cw and the form's scale, max and sf fields.
 */
using System;

using System.Collections.Generic;

using System.Drawing;

using System.Drawing.Drawing2D;

using System.Drawing.Printing;

using System.IO;


using System.Text.RegularExpressions;

using System.Windows.Forms;

namespace ChaseWord

{
    /// <summary>

    /// 打印窗口

    /// </summary>

    public partial class Print_Form : Form

    {
        /// <summary>
        /// Stores the pending text tmpStr as one styled run. The run's font, color, code and
        /// alignment flag come from the integer level lever. Afterwards tmpStr is cleared and lever
        /// is loaded from character j of myChars_Text for the next run. flag, style and lever are
        /// ref parameters, so the caller keeps what is set here. Only the level 16 and 35 branches
        /// change flag and style. A level that matches no branch appends nothing but still resets
        /// tmpStr and lever.
        /// </summary>
        private void CreateMyStr(bool remarkFlagIsEmpty, ref string tmpStr, ref byte flag, ref FontStyle style,

            ref int lever, int j)
        {
            // Level 10 uses the body text font and color with code "A" and the caller's alignment
            // flag. The text is first replaced by what ClearRemarkFlag returns for
            // remarkFlagIsEmpty.
            if (lever == 10)
            {
                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", flag);
            }

            // 用户自定义回章样式
            else if (lever == prn_Inc)
            {
                // prn_Inc is tested after 10, so if prn_Inc ever equals 10 the level 10 branch
                // runs instead. This branch uses the user font and user color with code "B".
                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_User_Fnt, MainFrm.Cw.Prn_User_Fnt_Color, "B", flag);
            }

            // 来自原版的打印回章
            else if (lever == 12)
            {
                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                // Level 12 uses the book font and book color with code "C".
                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_Book_Fnt, MainFrm.Cw.Prn_Book_Fnt_Color, "C", flag);
            }
            else if (lever == 13)
            {
                // Summary levels 13, 14, 15, 32 and 36 first walk myStrs backwards from the newest
                // run until they reach a "\n" or "\r\n" run. Each run after that line break gets
                // the summary's alignment, so the whole current line aligns like the summary.
                // Example: with runs [a, "\n", x, y], level 13 sets x and y to
                // Prn_Summary_01_Aligment and stops at "\n". If the list is empty or ends in a
                // line break, nothing changes.
                for (int i = myStrs.Count - 1; i >= 0; i--)
                {
                    if (myStrs[i].str != "\n" && myStrs[i].str != "\r\n")
                    {
                        myStrs[i].flag = MainFrm.Cw.Prn_Summary_01_Aligment;
                    }
                    else
                    {
                        break;
                    }
                }

                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                // FormatFlagString gets the suffix "_1" here. Levels 14, 15, 32 and 36 pass "_2"
                // to "_5". The run is stored with the summary's alignment, not the caller's flag.
                tmpStr = FormatFlagString(tmpStr, "_1");

                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_Summary_01_Fnt, MainFrm.Cw.Prn_Summary_01_Color, "D",
                    MainFrm.Cw.Prn_Summary_01_Aligment);
            }
            else if (lever == 14)
            {
                for (int i = myStrs.Count - 1; i >= 0; i--)
                {
                    if (myStrs[i].str != "\n" && myStrs[i].str != "\r\n")
                    {
                        myStrs[i].flag = MainFrm.Cw.Prn_Summary_02_Aligment;
                    }
                    else
                    {
                        break;
                    }
                }

                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                tmpStr = FormatFlagString(tmpStr, "_2");

                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_Summary_02_Fnt, MainFrm.Cw.Prn_Summary_02_Color, "E",
                    MainFrm.Cw.Prn_Summary_02_Aligment);
            }
            else if (lever == 15)
            {
                for (int i = myStrs.Count - 1; i >= 0; i--)
                {
                    if (myStrs[i].str != "\n" && myStrs[i].str != "\r\n")
                    {
                        myStrs[i].flag = MainFrm.Cw.Prn_Summary_03_Aligment;
                    }
                    else
                    {
                        break;
                    }
                }

                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                tmpStr = FormatFlagString(tmpStr, "_3");

                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_Summary_03_Fnt, MainFrm.Cw.Prn_Summary_03_Color, "F",
                    MainFrm.Cw.Prn_Summary_03_Aligment);
            }

            // 来自原版的打印总结4,5
            else if (lever == 32)
            {
                for (int i = myStrs.Count - 1; i >= 0; i--)
                {
                    if (myStrs[i].str != "\n" && myStrs[i].str != "\r\n")
                    {
                        myStrs[i].flag = MainFrm.Cw.Prn_Summary_04_Aligment;
                    }
                    else
                    {
                        break;
                    }
                }

                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                tmpStr = FormatFlagString(tmpStr, "_4");

                // Levels 15, 32 and 36 all pass the code "F". Only their font, color and alignment
                // differ.
                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_Summary_04_Fnt, MainFrm.Cw.Prn_Summary_04_Color, "F",
                    MainFrm.Cw.Prn_Summary_04_Aligment);
            }
            else if (lever == 36)
            {
                for (int i = myStrs.Count - 1; i >= 0; i--)
                {
                    if (myStrs[i].str != "\n" && myStrs[i].str != "\r\n")
                    {
                        myStrs[i].flag = MainFrm.Cw.Prn_Summary_05_Aligment;
                    }
                    else
                    {
                        break;
                    }
                }

                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                tmpStr = FormatFlagString(tmpStr, "_5");

                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_Summary_05_Fnt, MainFrm.Cw.Prn_Summary_05_Color, "F",
                    MainFrm.Cw.Prn_Summary_05_Aligment);
            }
            else if (lever == 16)
            {
                // Level 16 builds a memo font from the memo font's family and the incoming style,
                // in the unit of Font. Its size is the body font size times MemoSizeInText.
                // Example: body size 12 with MemoSizeInText 0.5 gives size 6.
                Font tmpFont = new Font(MainFrm.Cw.Prn_Memo_Fnt.Name, MainFrm.Cw.Prn_text_Fnt.Size * MemoSizeInText,
                    style, Font.Unit);

                // When the last stored run is not a line break, the memo attaches to that run. An
                // empty myStrs or a trailing line break leaves the incoming flag and style
                // unchanged.
                if (myStrs.Count > 0 && myStrs[^1].str != "\n" && myStrs[^1].str != "\r\n")

                {
                    flag = myStrs[^1].flag;

                    // The inherited style drops underline and strikeout and then adds bold.
                    // Example: a previous Italic|Underline run gives Italic|Bold. flag and style
                    // are written back to the caller.
                    style = myStrs[^1].font.Style & ~FontStyle.Underline & ~FontStyle.Strikeout;

                    style |= FontStyle.Bold;

                    tmpFont = new Font(tmpFont, style);
                }

                // This branch does not call ClearRemarkFlag and does not check for empty text, so
                // even an empty tmpStr is appended.
                AddNewMyStr(tmpStr, tmpFont, MainFrm.Cw.Prn_Memo_Fnt_Color, "G", flag);
            }
            else
            {
                // Every level from 17 to 31 and from 37 to 60 adds no run when the text is null or
                // empty. Levels 17 to 28 replace the body font's style with exactly the flags
                // shown. For example, level 18 gives italic plus underline even when the body font
                // is bold.
                if (lever is >= 17 and <= 20)
                {
                    if (!string.IsNullOrEmpty(tmpStr))
                    {
                        Font newFont;

                        switch (lever)
                        {
                            case 17:
                                // new Font(prototype, style) keeps the prototype's family and size
                                // and applies only the given style. Italic levels 17 to 20 use the
                                // italic color.
                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Italic);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Italic_Color, "H", flag);

                                break;

                            case 18:
                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Italic | FontStyle.Underline);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Italic_Color, "I", flag);

                                break;

                            case 19:
                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Italic | FontStyle.Strikeout);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Italic_Color, "J", flag);

                                break;

                            case 20:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt,
                                    FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Italic_Color, "K", flag);

                                break;
                        }
                    }
                }
                else if (lever is >= 21 and <= 24)
                {
                    if (!string.IsNullOrEmpty(tmpStr))
                    {
                        Font newFont;

                        switch (lever)
                        {
                            case 21:
                                // Bold levels 21 to 24 use the bold color.
                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Bold);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Bold_Color, "L", flag);

                                break;

                            case 22:
                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Bold | FontStyle.Underline);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Bold_Color, "M", flag);

                                break;

                            case 23:
                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Bold | FontStyle.Strikeout);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Bold_Color, "N", flag);

                                break;

                            case 24:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt,
                                    FontStyle.Bold | FontStyle.Underline | FontStyle.Strikeout);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Bold_Color, "O", flag);

                                break;
                        }
                    }
                }
                else if (lever is >= 25 and <= 28)
                {
                    if (!string.IsNullOrEmpty(tmpStr))
                    {
                        Font newFont;

                        switch (lever)
                        {
                            case 25:
                                // Bold-italic levels 25 to 28 use the bold-italic color.
                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Bold | FontStyle.Italic);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_BoldItalic_Color, "P", flag);

                                break;

                            case 26:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt,
                                    FontStyle.Italic | FontStyle.Bold | FontStyle.Underline);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_BoldItalic_Color, "Q", flag);

                                break;

                            case 27:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt,
                                    FontStyle.Italic | FontStyle.Bold | FontStyle.Strikeout);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_BoldItalic_Color, "R", flag);

                                break;

                            case 28:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt,
                                    FontStyle.Italic | FontStyle.Bold | FontStyle.Underline | FontStyle.Strikeout);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_BoldItalic_Color, "S", flag);

                                break;
                        }
                    }
                }
                else if (lever is >= 29 and <= 31)
                {
                    if (!string.IsNullOrEmpty(tmpStr))
                    {
                        Font newFont;

                        switch (lever)
                        {
                            case 29:

                                // Levels 29 to 31 keep the body font's own style and OR the
                                // decorations onto it. A bold body font therefore stays bold and
                                // gains underline, strikeout or both. These levels keep the body
                                // text color.
                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt,
                                    MainFrm.Cw.Prn_text_Fnt.Style | FontStyle.Underline);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_text_Fnt_Color, "T", flag);

                                break;

                            case 30:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt,
                                    MainFrm.Cw.Prn_text_Fnt.Style | FontStyle.Strikeout);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_text_Fnt_Color, "U", flag);

                                break;

                            case 31:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt,
                                    MainFrm.Cw.Prn_text_Fnt.Style | FontStyle.Underline | FontStyle.Strikeout);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_text_Fnt_Color, "V", flag);

                                break;
                        }
                    }
                }
                // 插入,回章情形
                else if (lever is >= 37 and <= 50)
                {
                    // Levels 37 to 50 use lowercase codes "b" to "o". Pairs such as 39 and 40, or
                    // 41 and 42, produce the same font and color and differ only in code.
                    if (!string.IsNullOrEmpty(tmpStr))

                    {
                        Font newFont;

                        switch (lever)
                        {
                            case 37:
                                // Levels 37 and 38 store the body font object itself, without
                                // ClearRemarkFlag.
                                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "b",
                                    flag);

                                break;
                            case 38:
                                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "c",
                                    flag);

                                break;
                            case 39:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Italic);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Italic_Color, "d", flag);

                                break;

                            case 40:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Italic);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Italic_Color, "e", flag);

                                break;

                            case 41:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Bold);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Bold_Color, "f", flag);

                                break;

                            case 42:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Bold);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_Bold_Color, "g", flag);

                                break;

                            case 43:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Italic | FontStyle.Bold);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_BoldItalic_Color, "h", flag);

                                break;

                            case 44:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt, FontStyle.Italic | FontStyle.Bold);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_MD_BoldItalic_Color, "i", flag);

                                break;

                            case 45:

                                // Levels 45 to 50 start from the configured user or book font.
                                // When the style's ToString text names Underline or Strikeout, XOR
                                // clears that flag, which is known to be set. Example: a Bold,
                                // Underline user font becomes Bold. If neither flag is set, the
                                // configured font object itself is stored.
                                newFont = MainFrm.Cw.Prn_User_Fnt;
                                //从字符串中获取下划线和删除线样式

                                string strStyle = MainFrm.Cw.Prn_User_Fnt.Style.ToString();

                                if (strStyle.IndexOf("Underline") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Underline);
                                }

                                if (strStyle.IndexOf("Strikeout") != -1)
                                {
                                    // The Strikeout test reads the original style text. Removing
                                    // underline first does not touch the strikeout bit, so the XOR
                                    // still clears it.
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Strikeout);
                                }

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_User_Fnt_Color, "j", flag);

                                break;

                            case 46:

                                newFont = MainFrm.Cw.Prn_User_Fnt;
                                //从字符串中获取下划线和删除线样式

                                string strStyle1 = MainFrm.Cw.Prn_User_Fnt.Style.ToString();

                                if (strStyle1.IndexOf("Underline") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Underline);
                                }

                                if (strStyle1.IndexOf("Strikeout") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Strikeout);
                                }

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_User_Fnt_Color, "k", flag);

                                break;

                            case 47:

                                // Levels 47, 48 and 50 follow the same steps with the book font
                                // and book color. Levels 46 and 49 use the user font.
                                newFont = MainFrm.Cw.Prn_Book_Fnt;

                                string strStyle2 = MainFrm.Cw.Prn_Book_Fnt.Style.ToString();

                                if (strStyle2.IndexOf("Underline") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Underline);
                                }

                                if (strStyle2.IndexOf("Strikeout") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Strikeout);
                                }

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_Book_Fnt_Color, "l", flag);

                                break;

                            case 48:

                                newFont = MainFrm.Cw.Prn_Book_Fnt;

                                string strStyle3 = MainFrm.Cw.Prn_Book_Fnt.Style.ToString();

                                if (strStyle3.IndexOf("Underline") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Underline);
                                }

                                if (strStyle3.IndexOf("Strikeout") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Strikeout);
                                }

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_Book_Fnt_Color, "m", flag);

                                break;

                            case 49:

                                newFont = MainFrm.Cw.Prn_User_Fnt;

                                string strStyle4 = MainFrm.Cw.Prn_User_Fnt.Style.ToString();

                                if (strStyle4.IndexOf("Underline") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Underline);
                                }

                                if (strStyle4.IndexOf("Strikeout") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Strikeout);
                                }

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_User_Fnt_Color, "n", flag);

                                break;

                            case 50:

                                newFont = MainFrm.Cw.Prn_Book_Fnt;

                                string strStyle5 = MainFrm.Cw.Prn_Book_Fnt.Style.ToString();

                                if (strStyle5.IndexOf("Underline") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Underline);
                                }

                                if (strStyle5.IndexOf("Strikeout") != -1)
                                {
                                    newFont = new Font(newFont, newFont.Style ^ FontStyle.Strikeout);
                                }

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_Book_Fnt_Color, "o", flag);

                                break;
                        }
                    }
                }
                else if (lever == 35)
                {
                    // Level 35 repeats the level 16 memo logic with a fixed size factor of 0.6 and
                    // code "Z". Example: body size 10 gives a memo size of 6.
                    Font tmpFont = new Font(MainFrm.Cw.Prn_Memo_Fnt.Name, MainFrm.Cw.Prn_text_Fnt.Size * 0.6f, style,

                        Font.Unit);

                    if (myStrs.Count > 0 && myStrs[^1].str != "\n" && myStrs[^1].str != "\r\n")

                    {
                        flag = myStrs[^1].flag;

                        style = myStrs[^1].font.Style & ~FontStyle.Underline & ~FontStyle.Strikeout;

                        style |= FontStyle.Bold;

                        tmpFont = new Font(tmpFont, style);
                    }

                    AddNewMyStr(tmpStr, tmpFont, MainFrm.Cw.Prn_Memo_Fnt_Color, "Z", flag);
                }
                else if (lever is >= 51 and <= 56)
                {
                    if (!string.IsNullOrEmpty(tmpStr))
                    {
                        Font newFont;

                        switch (lever)
                        {
                            case 51:

                                // Levels 51 to 56 use the secondary text font and color. Levels
                                // 51, 52 and 56 pass the text through ClearRemarkFlag and store
                                // that font as configured.
                                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_text_Fnt_Sec, MainFrm.Cw.Prn_text_Fnt_Sec_Color, "p",
                                    flag);

                                break;
                            case 52:

                                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_text_Fnt_Sec, MainFrm.Cw.Prn_text_Fnt_Sec_Color, "q",
                                    flag);

                                break;
                            case 53:

                                // Levels 53 to 55 OR underline, strikeout or both onto the
                                // secondary font's own style and skip ClearRemarkFlag.
                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt_Sec,
                                    MainFrm.Cw.Prn_text_Fnt_Sec.Style | FontStyle.Underline);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_text_Fnt_Sec_Color, "r", flag);

                                break;

                            case 54:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt_Sec,
                                    MainFrm.Cw.Prn_text_Fnt_Sec.Style | FontStyle.Strikeout);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_text_Fnt_Sec_Color, "s", flag);

                                break;

                            case 55:

                                newFont = new Font(MainFrm.Cw.Prn_text_Fnt_Sec,
                                    MainFrm.Cw.Prn_text_Fnt_Sec.Style | FontStyle.Underline | FontStyle.Strikeout);

                                AddNewMyStr(tmpStr, newFont, MainFrm.Cw.Prn_text_Fnt_Sec_Color, "t", flag);

                                break;

                            case 56:

                                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                                AddNewMyStr(tmpStr, MainFrm.Cw.Prn_text_Fnt_Sec, MainFrm.Cw.Prn_text_Fnt_Sec_Color, "u",
                                    flag);

                                break;
                        }
                    }
                }
                else if (lever is >= 57 and <= 60)

                {
                    if (!string.IsNullOrEmpty(tmpStr))
                    {
                        switch (lever)
                        {
                            case 57:

                                tmpStr = ClearRemarkFlag(remarkFlagIsEmpty, tmpStr);

                                // Level 57 stores the UserBook_Fnt field as it is now.
                                AddNewMyStr(tmpStr, UserBook_Fnt, MainFrm.Cw.Prn_Book_Fnt_Color, "v", flag);

                                break;

                            case 58:

                                // Levels 58 to 60 test the configured book font's style text but
                                // XOR the flag on UserBook_Fnt and assign the result back to that
                                // field. The change therefore carries into every later run that
                                // uses UserBook_Fnt, including level 57.
                                string strStyle6 = MainFrm.Cw.Prn_Book_Fnt.Style.ToString();

                                if (strStyle6.IndexOf("Underline") != -1)
                                {
                                    UserBook_Fnt = new Font(UserBook_Fnt, UserBook_Fnt.Style ^ FontStyle.Underline);
                                }

                                if (strStyle6.IndexOf("Strikeout") != -1)
                                {
                                    UserBook_Fnt = new Font(UserBook_Fnt, UserBook_Fnt.Style ^ FontStyle.Strikeout);
                                }

                                AddNewMyStr(tmpStr, UserBook_Fnt, MainFrm.Cw.Prn_Book_Fnt_Color, "w", flag);

                                break;

                            case 59:

                                string strStyle7 = MainFrm.Cw.Prn_Book_Fnt.Style.ToString();

                                if (strStyle7.IndexOf("Underline") != -1)
                                {
                                    UserBook_Fnt = new Font(UserBook_Fnt, UserBook_Fnt.Style ^ FontStyle.Underline);
                                }

                                if (strStyle7.IndexOf("Strikeout") != -1)
                                {
                                    UserBook_Fnt = new Font(UserBook_Fnt, UserBook_Fnt.Style ^ FontStyle.Strikeout);
                                }

                                AddNewMyStr(tmpStr, UserBook_Fnt, MainFrm.Cw.Prn_Book_Fnt_Color, "x", flag);

                                break;

                            case 60:

                                string strStyle8 = MainFrm.Cw.Prn_Book_Fnt.Style.ToString();

                                if (strStyle8.IndexOf("Underline") != -1)
                                {
                                    UserBook_Fnt = new Font(UserBook_Fnt, UserBook_Fnt.Style ^ FontStyle.Underline);
                                }

                                if (strStyle8.IndexOf("Strikeout") != -1)
                                {
                                    UserBook_Fnt = new Font(UserBook_Fnt, UserBook_Fnt.Style ^ FontStyle.Strikeout);
                                }

                                AddNewMyStr(tmpStr, UserBook_Fnt, MainFrm.Cw.Prn_Book_Fnt_Color, "y", flag);

                                break;
                        }
                    }
                }
            }

            // Clearing tmpStr lets the caller collect the next run from empty text. j must be a
            // valid index into myChars_Text for the level lookup.
            tmpStr = string.Empty;

            lever = ConvertLeverToInt(myChars_Text[j].Lever);
        }

        /// <summary>
        /// Returns the text of the stretch of prnStrs entries that share the numeric level of entry
        /// i.
        /// </summary>
        private string GetCurrPageTitle(int i)

        {
            string str = "";

            int spaceStart = 0, spaceEnd = 0;

            // Both scans skip line breaks, spacer and soft page-split markers, image markers, and
            // entries with level "G", "Y" or a level starting with "X".
            int currLever = ConvertLeverToInt(prnStrs[i].lever);

            // The backward scan stops at the first earlier entry with a different level.
            // spaceStart becomes the index just after it, or stays 0 when there is none.
            for (int k = i - 1; k >= 0; k--)
            {
                if (prnStrs[k].str == "\n" || prnStrs[k].str == "\r\n" || prnStrs[k].str == spaceLineFlag ||
                    prnStrs[k].str == softSplitPageFlag || prnStrs[k].str == "【打印图片】" || prnStrs[k].lever == "G" ||
                    prnStrs[k].lever.StartsWith("X") || prnStrs[k].lever == "Y")
                {
                    continue;
                }

                else if (ConvertLeverToInt(prnStrs[k].lever) != currLever)
                {
                    spaceStart = k + 1;

                    break;
                }
            }

            // The forward scan starts at i and stops at the first entry with a different level.
            // spaceEnd is that entry's index and is excluded from the range.
            for (int k = i;
                 k < prnStrs.Count;
                 k++)
            {
                if (prnStrs[k].str == "\n" || prnStrs[k].str == "\r\n" || prnStrs[k].str == spaceLineFlag ||
                    prnStrs[k].str == softSplitPageFlag || prnStrs[k].str == "【打印图片】" || prnStrs[k].lever == "G" ||
                    prnStrs[k].lever.StartsWith("X") || prnStrs[k].lever == "Y")
                {
                    continue;
                }

                else if (ConvertLeverToInt(prnStrs[k].lever) != currLever)
                {
                    spaceEnd = k;

                    break;
                }
            }

            for (int k = spaceStart; k < spaceEnd; k++)
            {
                // The collection loop skips the same marker kinds, except that "G" entries are not
                // skipped here. They pass to the level test below.
                if (prnStrs[k].str == "\n" || prnStrs[k].str == "\r\n" || prnStrs[k].str == spaceLineFlag ||
                    prnStrs[k].str == softSplitPageFlag || prnStrs[k].str == "【打印图片】" || prnStrs[k].lever == "Y" ||
                    prnStrs[k].lever.StartsWith("X"))
                {
                    // Each line break appends a "\r" placeholder, which the next same-level text
                    // deals with.
                    if (prnStrs[k].str == "\n" || prnStrs[k].str == "\r\n")
                    {
                        str += "\r";
                    }

                    continue;
                }

                // Only entries at the current level add text. Entries of other levels inside the
                // range are ignored.
                if (ConvertLeverToInt(prnStrs[k].lever) == currLever)

                {
                    if (Regex.IsMatch(prnStrs[k].str, ""))
                    {
                        if (str.EndsWith("\r"))
                        {
                            str = str.Remove(str.Length - "\r".Length);
                        }
                    }
                    else if (str.EndsWith("\r"))
                    {
                        str = str.Remove(str.Length - "\r".Length) + " ";
                    }

                    // Same-level text is appended in list order.
                    str += prnStrs[k].str;
                }
            }

            // Trim removes any leading or trailing placeholder or spaces from the joined title.
            return str.Trim();
        }

        /// <summary>
        /// Returns the longest prefix of myMenuStr[j] whose measured width does not exceed
        /// less_Width. The whole string is returned when it fits. Example: if each character
        /// measures 10 and less_Width is 25, then "A" is 10 and "AB" is 20. "ABC" is 30, which is
        /// over, so "AB" is returned.
        /// </summary>
        private string CreateMenuInfo(Font font, float space_Width, float less_Width, Graphics graphics, int j)

        {
            string menuStr = "";

            for (int i = 1; i <= myMenuStr[j].Length; i++)
            {
                // i is one-based, so myMenuStr[j][i - 1] is the current character. A high
                // surrogate followed by a low surrogate is added as one pair, and i skips the low
                // half.
                if (i < myMenuStr[j].Length && char.IsHighSurrogate(myMenuStr[j][i - 1]) &&
                    char.IsLowSurrogate(myMenuStr[j][i]))
                {
                    menuStr += myMenuStr[j].Substring(i - 1, 2);

                    i++;
                }
                else
                {
                    menuStr += myMenuStr[j][i - 1];
                }

                // The whole prefix is remeasured after every addition, passing an empty trailing
                // part to CalcMenuWidth.
                if (CalcMenuWidth(font, menuStr, "", space_Width, graphics) > less_Width)
                {
                    // On overflow the last addition is removed. That is two characters when the
                    // prefix ends in a surrogate pair and one otherwise, so the result never ends
                    // in half a pair.
                    if (menuStr.Length > 1 && char.IsHighSurrogate(menuStr[^2]) && char.IsLowSurrogate(menuStr[^1]))

                    {
                        menuStr = menuStr.Remove(menuStr.Length - 2);

                        break;
                    }

                    menuStr = menuStr.Remove(menuStr.Length - 1);

                    break;
                }
            }

            return menuStr;
        }

        /// <summary>
        /// Estimates the printed width of str followed by last by summing the widths of single
        /// characters, not by measuring whole strings. Example: for "a b" with space_Width 4,
        /// measured widths 12 and 14, and scale 2, the result is 6 + 4 + 7 = 17.
        /// </summary>
        private float CalcMenuWidth(Font font, string str, string last, float space_Width, Graphics graphics)

        {
            string curStr;

            float width = 0f;

            for (int i = 1; i <= str.Length; i++)
            {
                // A whitespace character trims to an empty string and adds the fixed space_Width
                // instead of being measured.
                if (str[i - 1].ToString().Trim() != "")
                {
                    if (i < str.Length && char.IsHighSurrogate(str[i - 1]) && char.IsLowSurrogate(str[i]))

                    {
                        curStr = str.Substring(i - 1, 2);

                        i++;
                    }
                    else
                    {
                        curStr = str.Substring(i - 1, 1);
                    }

                    // Each character or surrogate pair is measured with the form's max and sf and
                    // divided by scale, the same as the other measurements in this file.
                    width += graphics.MeasureString(curStr, font, max, sf).Width / scale;
                }

                else
                {
                    width += space_Width;
                }
            }

            // The trailing part is measured the same way but always in regular style.
            for (int i = 1; i <= last.Length; i++)
            {
                if (last[i - 1].ToString().Trim() != "")

                {
                    if (i < last.Length && char.IsHighSurrogate(last[i - 1]) && char.IsLowSurrogate(last[i]))

                    {
                        curStr = last.Substring(i - 1, 2);

                        i++;
                    }

                    else
                    {
                        curStr = last.Substring(i - 1, 1);
                    }

                    // With cb_MenuNumFont checked, the trailing part keeps the family of font.
                    // Otherwise it uses the body text font's family at the size of font. A new
                    // Font is created for each measured character.
                    if (cb_MenuNumFont.Checked)
                    {
                        width += graphics.MeasureString(curStr, new Font(font, FontStyle.Regular), max, sf)
                                     .Width /
                                 scale;
                    }

                    else
                    {
                        width += graphics.MeasureString(curStr,
                                     new Font(MainFrm.Cw.Prn_text_Fnt.Name, font.Size, FontStyle.Regular), max, sf)
                                 .Width /
                                 scale;
                    }
                }
                else
                {
                    width += space_Width;
                }
            }

            return width;
        }

        /// <summary>

        /// 预打印第二遍,计算高度,设定偏移量

        /// </summary>
        private void CalcFacePageHeight(float txtHeight, float lineSpace, float memoSpace)
        {
            // realHeight totals the page height line by line. maxHeight holds the tallest font on
            // the current line and is added, with spacing, at each line break. The Graphics from
            // CreateGraphics is used only for measuring.
            Graphics g = CreateGraphics();

            float maxHeight = 0.0F, realHeight = 0.0F;

            for (int i = 0; i < faceList.Count; i++)

            {
                // At the end marker the spacing added after the last line is taken back. It is
                // lineSpace when the entry two before the marker is ordinary text. It is memoSpace
                // when that entry has a level starting with "X" or equal to "Y", or when the
                // marker is at index 0 or 1. Entries after the marker are not measured.
                if (faceList[i].str == "*EndOfPrintFacePage*")
                {
                    if (i > 1 && !faceList[i - 2].lever.StartsWith("X") && faceList[i - 2].lever != "Y")
                    {
                        realHeight -= lineSpace;
                    }

                    else
                    {
                        realHeight -= memoSpace;
                    }

                    break;
                }

                // A spacer line counts one text height plus line spacing, without measuring its
                // own font.
                if (faceList[i].str == spaceLineFlag)
                {
                    realHeight += txtHeight + lineSpace;
                }

                else if ((faceList[i].str == "\n" || faceList[i].str == "\r\n") && i != 0)
                {
                    // A line break closes the current line. The gap is memoSpace after a
                    // memo-level entry ("X..." or "Y") and lineSpace otherwise. Example: a tallest
                    // height of 20 with lineSpace 6 adds 26. A break at index 0 is ignored.
                    if (i > 0 && !faceList[i - 1].lever.StartsWith("X") && faceList[i - 1].lever != "Y")

                    {
                        realHeight += maxHeight + lineSpace;
                    }

                    else
                    {
                        realHeight += maxHeight + memoSpace;
                    }

                    maxHeight = 0.0F;
                }
                // 打印图片专用
                else if (faceList[i].str.StartsWith("【打印图片】/9j/"))
                {
                    // Removing 6 characters strips the image marker, and the rest is decoded as
                    // Base64.
                    string imageStr = faceList[i].str.Remove(0, 6);

                    if (!string.IsNullOrEmpty(imageStr))
                    {
                        try
                        {
                            using MemoryStream ms = new MemoryStream(Convert.FromBase64String(imageStr));

                            Image imageObj = Image.FromStream(ms);

                            // Height in pixels divided by vertical dots per inch, times 100, gives
                            // hundredths of an inch. Example: 300 px at 150 dpi gives 200, plus
                            // lineSpace.
                            realHeight += (imageObj.Height / (float)imageObj.VerticalResolution * 100) + lineSpace;
                        }
                        catch (Exception e)
                        {
                            // Decoding or loading errors are shown in a message box and then
                            // rethrown to the caller.
                            MessageBox.Show(e.Message);

                            throw;
                        }
                    }
                }
                else if (g.MeasureString("字", faceList[i].font, max, sf).Height / scale > maxHeight)
                {
                    maxHeight = g.MeasureString("字", faceList[i].font, max, sf).Height / scale;
                }
            }

            // 如果页面字体较少,将文字居中
            if (realHeight <= prn_Height * 9 / 10)

            {
                // This branch runs only for pages whose content fills at most nine tenths of
                // prn_Height. It zeroes every entry's lineSpace, inserts a spacer at the top, and
                // offsets the entry before the first memoSplit marker.
                bool memoSplitFlag = false;

                int memoSplitFlag_i = 0;

                // 重置lineSpace及IsStartOfPara
                for (int i = 0; i < faceList.Count; i++)
                {
                    faceList[i].lineSpace = 0f;
                }

                // 加长行首距
                faceList.Insert(0,
                    new MyString(spaceLineFlag, MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0));

                // The spacer's lineSpace becomes the text font height / scale + lineSpace −
                // prn_Height / 10. Example: prn_Height 1100, font height 40 at scale 2 and
                // lineSpace 5 give 20 + 5 − 110 = −85.
                faceList[0].lineSpace -= (prn_Height / 10) - (MainFrm.Cw.Prn_text_Fnt.Height / scale) - lineSpace;

                // 判断是否有助记符回章
                for (int i = 0; i < faceList.Count; i++)
                {
                    // Only the first memoSplit marker is used. The search runs after the
                    // insertion, so its index already counts the spacer.
                    if (faceList[i].str == memoSplit)

                    {
                        memoSplitFlag_i = i;
                        memoSplitFlag = true;

                        break;
                    }
                }

                // The entry before the marker has its lineSpace lowered by the unused height
                // prn_Height − prn_Height / 10 − realHeight. Example: prn_Height 1000 and
                // realHeight 500 give 400, so lineSpace becomes −400.
                if (memoSplitFlag)
                {
                    // 使助记符回章贴近页脚
                    faceList[memoSplitFlag_i - 1].lineSpace -= prn_Height - prn_Height / 10 - realHeight;
                }
            }
        }

    }
}
