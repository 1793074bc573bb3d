/*
 * Turns note text into printable pieces: it maps each memo character's one-letter style code to a
 * font and colour, collects print strings, spreads spare vertical space over line breaks, totals
 * picture and note heights, and strips bracket or remark markers from text.
 * Memo_FormatMarkDownFlag reads one entry of myChars_Memo and appends a ShowTipChar to myCharList.
 * AddNewPrnStr appends to prnStrs, whose entries CalcLineSpace and CalcMenuLineSpace later update
 * in place through lineSpace. CalcMemoHeight moves the note text it measures out of prnMemoStrs
 * into prnLessMemoStrs, so the order of calls decides what a later call can still find. Every font
 * and colour here is taken from the shared settings object MainFrm.Cw.
 */
using System.Drawing.Imaging;
using System.Text.RegularExpressions;

namespace ChaseWord {
    public partial class Print_Form : Form {

        #region "M_ 开始

        #region "简易排版工具 SimpTypesetting 子程序

        /// <summary>
        /// Builds one styled character from myChars_Memo[idx] and appends it to myCharList, so each
        /// call adds exactly one entry. The font size always comes from Prn_Memo_Fnt; only the
        /// family, the style flags and the colour depend on the code in Lever.
        /// </summary>
        private void Memo_FormatMarkDownFlag(int idx) {

            // Every branch of the switch below, including default, assigns this, so the Add at the
            // end always has a value.
            ShowTipChar tempChar;


            // Upper-case codes H to S replace the memo font's own style with a fixed
            // bold/italic/underline/strikeout mix, while T to V keep the memo style and add lines
            // to it. Lower-case codes are handled in the region further down.
            switch(myChars_Memo[idx].Lever) {
                // B and C take the family and style of the user font or the book font, scaled to
                // the memo size, and use that font's colour.
                case "B":

                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_User_Fnt.Name, MainFrm.Cw.Prn_Memo_Fnt.Size, MainFrm.Cw.Prn_User_Fnt.Style),
                        MainFrm.Cw.Prn_User_Fnt_Color,
                        "B"
                    );

                    break;
                case "C":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Book_Fnt.Name, MainFrm.Cw.Prn_Memo_Fnt.Size, MainFrm.Cw.Prn_Book_Fnt.Style),
                        MainFrm.Cw.Prn_Book_Fnt_Color,
                        "C"
                    );

                    break;
                // new Font(prototype, style) keeps the memo family and size but replaces the whole
                // style, so a bold memo font loses its bold here. H to K share the italic colour.
                case "H":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Italic),
                        MainFrm.Cw.Prn_MD_Italic_Color,
                        "H"
                    );

                    break;
                case "I":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Italic | FontStyle.Underline),
                        MainFrm.Cw.Prn_MD_Italic_Color,
                        "I"
                    );

                    break;
                case "J":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Italic | FontStyle.Strikeout),
                        MainFrm.Cw.Prn_MD_Italic_Color,
                        "J"
                    );

                    break;
                case "K":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout),
                        MainFrm.Cw.Prn_MD_Italic_Color,
                        "K"
                    );

                    break;
                // L to O are the bold family of codes and share the bold colour; the extra flags
                // differ as with H to K.
                case "L":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold),
                        MainFrm.Cw.Prn_MD_Bold_Color,
                        "L"
                    );

                    break;
                case "M":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold | FontStyle.Underline),
                        MainFrm.Cw.Prn_MD_Bold_Color,
                        "M"
                    );

                    break;
                case "N":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold | FontStyle.Strikeout),
                        MainFrm.Cw.Prn_MD_Bold_Color,
                        "N"
                    );

                    break;
                case "O":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold | FontStyle.Underline | FontStyle.Strikeout),
                        MainFrm.Cw.Prn_MD_Bold_Color,
                        "O"
                    );

                    break;
                // P to S combine bold and italic and use the bold-italic colour.
                case "P":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold | FontStyle.Italic),
                        MainFrm.Cw.Prn_MD_BoldItalic_Color,
                        "P"
                    );

                    break;
                case "Q":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline),
                        MainFrm.Cw.Prn_MD_BoldItalic_Color,
                        "Q"
                    );

                    break;
                case "R":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold | FontStyle.Italic | FontStyle.Strikeout),
                        MainFrm.Cw.Prn_MD_BoldItalic_Color,
                        "R"
                    );

                    break;
                case "S":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold | FontStyle.Italic | FontStyle.Underline|FontStyle.Strikeout),
                        MainFrm.Cw.Prn_MD_BoldItalic_Color,
                        "S"
                    );

                    break;
                // T to V OR the lines onto the memo font's current style, so existing bold or
                // italic stays, and the plain memo colour is kept.
                case "T":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt,MainFrm.Cw.Prn_Memo_Fnt.Style|FontStyle.Underline),
                        MainFrm.Cw.Prn_Memo_Fnt_Color,
                        "T"
                    );
                    break;
                case "U":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt.Style | FontStyle.Strikeout),
                        MainFrm.Cw.Prn_Memo_Fnt_Color,
                        "U"
                    );
                    break;
                case "V":
                    tempChar =new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(
                            MainFrm.Cw.Prn_Memo_Fnt,
                            MainFrm.Cw.Prn_Memo_Fnt.Style | FontStyle.Underline | FontStyle.Strikeout
                        ),
                        MainFrm.Cw.Prn_Memo_Fnt_Color,
                        "V"
                    );
                    break;
                #region "在""””里"""里的只有文字更新格式，高亮字符部分不更新格式

                // b and c give the plain memo font and colour; the outcome matches what the
                // default branch would build for these codes.
                case "b":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        MainFrm.Cw.Prn_Memo_Fnt,
                        MainFrm.Cw.Prn_Memo_Fnt_Color,
                        "b"
                    );

                    break;
                case "c":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        MainFrm.Cw.Prn_Memo_Fnt,
                        MainFrm.Cw.Prn_Memo_Fnt_Color,
                        "c"
                    );

                    break;
                // The lower-case pairs d/e, f/g and h/i each produce the same font and colour as
                // each other; only the stored code differs. Unlike T to V, these replace the memo
                // style outright.
                case "d":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Italic),
                        MainFrm.Cw.Prn_MD_Italic_Color,
                        "d"
                    );

                    break;
                case "e":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Italic),
                        MainFrm.Cw.Prn_MD_Italic_Color,
                        "e"
                    );

                    break;
                case "f":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold),
                        MainFrm.Cw.Prn_MD_Bold_Color,
                        "f"
                    );

                    break;
                case "g":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold),
                        MainFrm.Cw.Prn_MD_Bold_Color,
                        "g"
                    );

                    break;
                case "h":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold | FontStyle.Italic),
                        MainFrm.Cw.Prn_MD_BoldItalic_Color,
                        "h"
                    );

                    break;
                case "i":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(MainFrm.Cw.Prn_Memo_Fnt, FontStyle.Bold | FontStyle.Italic),
                        MainFrm.Cw.Prn_MD_BoldItalic_Color,
                        "i"
                    );

                    break;
                // Starts from the user font's family and style at memo size, then clears underline
                // and strikeout so the text keeps the user font but loses its lines. k and n
                // repeat this exact sequence.
                case "j":

                    Font tempFont;

                    tempFont = new(
                        MainFrm.Cw.Prn_User_Fnt.Name,
                        MainFrm.Cw.Prn_Memo_Fnt.Size,
                        MainFrm.Cw.Prn_User_Fnt.Style
                    );

                    // The flag names are read from the enum's text form, e.g. "Bold, Underline". A
                    // flag found there is already set on tempFont, so the XOR below clears it:
                    // Bold|Underline becomes Bold.
                    string UFstr = MainFrm.Cw.Prn_User_Fnt.Style.ToString();

                    if(UFstr.Contains("Underline", StringComparison.CurrentCulture)) {
                        tempFont = new(
                            tempFont,
                            tempFont.Style ^ FontStyle.Underline
                        );
                    }

                    // Each clearing step builds a new Font from the previous one, so both flags
                    // can be removed one after the other: Underline|Strikeout becomes Regular.
                    if(UFstr.Contains("Strikeout", StringComparison.CurrentCulture))

                    {
                        tempFont = new Font(
                            tempFont,
                            tempFont.Style ^ FontStyle.Strikeout
                        );

                    }

                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        tempFont,
                        MainFrm.Cw.Prn_User_Fnt_Color,
                        "j"
                    );

                    break;
                case "k":

                    Font tempFont_k;

                    tempFont_k = new(
                        MainFrm.Cw.Prn_User_Fnt.Name,
                        MainFrm.Cw.Prn_Memo_Fnt.Size,
                        MainFrm.Cw.Prn_User_Fnt.Style
                    );

                    string UFstr_k = MainFrm.Cw.Prn_User_Fnt.Style.ToString();

                    if(UFstr_k.Contains("Underline", StringComparison.CurrentCulture)) {
                        tempFont_k = new Font(
                            tempFont_k,
                            tempFont_k.Style ^ FontStyle.Underline
                        );
                    }
                    if(UFstr_k.Contains("Strikeout", StringComparison.CurrentCulture)) {
                        tempFont_k = new Font(
                            tempFont_k,
                            tempFont_k.Style ^ FontStyle.Strikeout
                        );
                    }

                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        tempFont_k,
                        MainFrm.Cw.Prn_User_Fnt_Color,
                        "k"
                    );

                    break;
                // Same as j but based on the book font and its colour; m and o repeat this
                // sequence.
                case "l":

                    Font tempFont_l;

                    tempFont_l = new(
                        MainFrm.Cw.Prn_Book_Fnt.Name,
                        MainFrm.Cw.Prn_Memo_Fnt.Size,
                        MainFrm.Cw.Prn_Book_Fnt.Style
                    );

                    string BFstr_l = MainFrm.Cw.Prn_Book_Fnt.Style.ToString();

                    if(BFstr_l.Contains("Underline", StringComparison.CurrentCulture)) {
                        tempFont_l = new Font(
                            tempFont_l,
                            tempFont_l.Style ^ FontStyle.Underline
                            );
                    }
                    if(BFstr_l.Contains("Strikeout", StringComparison.CurrentCulture)) {
                        tempFont_l = new Font(
                            tempFont_l,
                            tempFont_l.Style ^ FontStyle.Strikeout
                            );
                    }


                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        tempFont_l,
                        MainFrm.Cw.Prn_Book_Fnt_Color,
                        "l"
                    );

                    break;
                case "m":

                    Font tempFont_m;

                    tempFont_m = new(
                        MainFrm.Cw.Prn_Book_Fnt.Name, MainFrm.Cw.Prn_Memo_Fnt.Size,
                        MainFrm.Cw.Prn_Book_Fnt.Style
                        );

                    string BFstr_m = MainFrm.Cw.Prn_Book_Fnt.Style.ToString();

                    if(BFstr_m.Contains("Underline", StringComparison.CurrentCulture)) {
                        tempFont_m = new Font(
                            tempFont_m,
                            tempFont_m.Style ^ FontStyle.Underline
                            );
                    }
                    if(BFstr_m.Contains("Strikeout", StringComparison.CurrentCulture)) {
                        tempFont_m = new Font(
                            tempFont_m,
                            tempFont_m.Style ^ FontStyle.Strikeout
                            );
                    }

                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        tempFont_m,
                        MainFrm.Cw.Prn_Book_Fnt_Color,
                        "m"
                    );

                    break;
                case "n":

                    Font tempFont_n;

                    tempFont_n = new(
                        MainFrm.Cw.Prn_User_Fnt.Name, MainFrm.Cw.Prn_Memo_Fnt.Size,
                        MainFrm.Cw.Prn_User_Fnt.Style
                        );

                    string UFstr_n = MainFrm.Cw.Prn_User_Fnt.Style.ToString();

                    if(UFstr_n.Contains("Underline", StringComparison.CurrentCulture)) {
                        tempFont_n = new Font(
                            tempFont_n,
                            tempFont_n.Style ^ FontStyle.Underline
                            );
                    }
                    if(UFstr_n.Contains("Strikeout", StringComparison.CurrentCulture)) {
                        tempFont_n = new Font(
                            tempFont_n,
                            tempFont_n.Style ^ FontStyle.Strikeout
                            );
                    }

                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        tempFont_n,
                        MainFrm.Cw.Prn_User_Fnt_Color,
                        "n"
                    );

                    break;
                case "o":

                    Font tempFont_o;

                    tempFont_o = new(
                        MainFrm.Cw.Prn_Book_Fnt.Name, MainFrm.Cw.Prn_Memo_Fnt.Size,
                        MainFrm.Cw.Prn_Book_Fnt.Style
                        );

                    string BFstr_o = MainFrm.Cw.Prn_Book_Fnt.Style.ToString();

                    if(BFstr_o.Contains("Underline", StringComparison.CurrentCulture)) {
                        tempFont_o = new Font(
                            tempFont_o,
                            tempFont_o.Style ^ FontStyle.Underline
                            );
                    }
                    if(BFstr_o.Contains("Strikeout", StringComparison.CurrentCulture)) {
                        tempFont_o = new Font(
                            tempFont_o,
                            tempFont_o.Style ^ FontStyle.Strikeout
                            );
                    }

                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        tempFont_o,
                        MainFrm.Cw.Prn_Book_Fnt_Color,
                        "o"
                    );

                    break;
                // Same clearing sequence as j, based on Prn_text_Fnt_Sec and its colour; q and u
                // repeat it.
                case "p":

                    Font tempFont_p;

                    tempFont_p = new(
                        MainFrm.Cw.Prn_text_Fnt_Sec.Name,
                        MainFrm.Cw.Prn_Memo_Fnt.Size,
                        MainFrm.Cw.Prn_text_Fnt_Sec.Style
                    );

                    string tFSstr_p = MainFrm.Cw.Prn_text_Fnt_Sec.Style.ToString();

                    if(tFSstr_p.Contains("Underline", StringComparison.CurrentCulture)) {
                        tempFont_p = new Font(
                            tempFont_p,
                            tempFont_p.Style ^ FontStyle.Underline
                        );
                    }
                    if(tFSstr_p.Contains("Strikeout", StringComparison.CurrentCulture)) {
                        tempFont_p = new Font(
                            tempFont_p,
                            tempFont_p.Style ^ FontStyle.Strikeout
                        );
                    }

                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        tempFont_p,
                        MainFrm.Cw.Prn_text_Fnt_Sec_Color,
                        "p"
                    );

                    break;
                case "q":

                    Font tempFont_q;

                    tempFont_q = new(
                        MainFrm.Cw.Prn_text_Fnt_Sec.Name,
                        MainFrm.Cw.Prn_Memo_Fnt.Size,
                        MainFrm.Cw.Prn_text_Fnt_Sec.Style
                        );

                    string tFSstr_q = MainFrm.Cw.Prn_text_Fnt_Sec.Style.ToString();

                    if(tFSstr_q.Contains("Underline", StringComparison.CurrentCulture)) {
                        tempFont_q = new Font(
                            tempFont_q,
                            tempFont_q.Style ^ FontStyle.Underline
                            );
                    }
                    if(tFSstr_q.Contains("Strikeout", StringComparison.CurrentCulture)) {
                        tempFont_q = new Font(
                            tempFont_q,
                            tempFont_q.Style ^ FontStyle.Strikeout
                            );
                    }

                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        tempFont_q,
                        MainFrm.Cw.Prn_text_Fnt_Sec_Color,
                        "q"
                    );

                    break;
                // r, s and t use the same Prn_text_Fnt_Sec base as p but add underline, strikeout
                // or both instead of clearing them.
                case "r":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(
                            MainFrm.Cw.Prn_text_Fnt_Sec.Name,
                            MainFrm.Cw.Prn_Memo_Fnt.Size,
                            MainFrm.Cw.Prn_text_Fnt_Sec.Style | FontStyle.Underline),
                        MainFrm.Cw.Prn_text_Fnt_Sec_Color,
                        "r"
                    );
                    break;
                case "s":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(
                            MainFrm.Cw.Prn_text_Fnt_Sec.Name,
                            MainFrm.Cw.Prn_Memo_Fnt.Size,
                            MainFrm.Cw.Prn_text_Fnt_Sec.Style | FontStyle.Strikeout
                        ),
                        MainFrm.Cw.Prn_text_Fnt_Sec_Color,
                        "s"
                    );
                    break;
                case "t":
                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        new Font(
                            MainFrm.Cw.Prn_text_Fnt_Sec.Name,
                            MainFrm.Cw.Prn_Memo_Fnt.Size,
                            MainFrm.Cw.Prn_text_Fnt_Sec.Style
                            | FontStyle.Underline
                            | FontStyle.Strikeout
                        ),
                        MainFrm.Cw.Prn_text_Fnt_Sec_Color,
                        "t"
                    );
                    break;
                case "u":

                    Font tempFont_u;

                    tempFont_u = new Font(
                        MainFrm.Cw.Prn_text_Fnt_Sec.Name,
                        MainFrm.Cw.Prn_Memo_Fnt.Size,
                        MainFrm.Cw.Prn_text_Fnt_Sec.Style
                        );

                    string tFSstr_u = MainFrm.Cw.Prn_text_Fnt_Sec.Style.ToString();

                    if(tFSstr_u.Contains("Underline", StringComparison.CurrentCulture)) {
                        tempFont_u = new Font(
                            tempFont_u,
                            tempFont_u.Style ^ FontStyle.Underline
                            );
                    }
                    if(tFSstr_u.Contains("Strikeout", StringComparison.CurrentCulture)) {
                        tempFont_u = new Font(tempFont_u, tempFont_u.Style ^ FontStyle.Strikeout);
                    }

                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        tempFont_u,
                        MainFrm.Cw.Prn_text_Fnt_Sec_Color,
                        "u"
                    );

                    break;

                #endregion

                // Any code not listed keeps the plain memo font and colour and carries its own
                // Lever value through unchanged.
                default:

                    tempChar = new(
                        myChars_Memo[idx].Ch_Str.ToString(),
                        MainFrm.Cw.Prn_Memo_Fnt,
                        MainFrm.Cw.Prn_Memo_Fnt_Color,
                        myChars_Memo[idx].Lever
                    );

                    break;
            }

            // The styled character is appended after the switch, so myCharList grows in the same
            // order as the indices passed in.
            myCharList.Add(tempChar);


        }

        #endregion


        #region "片段 SplitSegment 子程序
        /// <summary>
        /// Wraps the five values in a new MyString and appends it to prnStrs; entries keep call
        /// order, which the line-space routines rely on when they walk the list by index.
        /// </summary>
        private void AddNewPrnStr(string str, Font font, Color color, string lever, byte flag) {
            MyString tempStr = new() {
                str = str,
                font = font,
                color = color,
                lever = lever,
                flag = flag
            };

            prnStrs.Add(tempStr);

        }

        #endregion

        #region "打印 Print 子程序

        #region "段落对齐

        /// <summary>
        /// 计算行间距
        /// </summary>
        /// <param name="value">_lineSpaceSum总计行距</param>
        /// <param name="currIdx">一直增大的</param>
        private void CalcLineSpace(float value, int currIdx) {

            // Defaults to the start of prnStrs when no page-split marker is found before currIdx.
            int starIdx = 0;
            int cnt = 0;
            float _lineSpaceAverage;

            // Walks back from the entry before currIdx to the nearest soft or hard page-split
            // marker; the range starts just after it.
            for(int i = currIdx - 1; i >= 0; i--) {

                if(prnStrs[i].str == softSplitPageFlag || prnStrs[i].str == hardSplitPageFlag) {
                    starIdx = i + 1;
                    break;
                }

            }

            // Then moves the start past the first line ending, blank-line marker or picture entry
            // after that point, so the first line of the page gets no share of the space. The
            // bound stops before currIdx - 1, so only earlier entries can move the start.
            for(int i = starIdx; i < currIdx - 1; i++) {

                if(prnStrs[i].str == "\n" ||
                    prnStrs[i].str == "\r\n" ||
                    prnStrs[i].str == spaceLineFlag ||
                    prnStrs[i].str.StartsWith("【打印图片】/9j/")) {

                    starIdx = i + 1;
                    break;
                }
            }

            // Requires currIdx ≥ 1, since it reads prnStrs[currIdx - 1]. A line ending, blank-line
            // marker or picture right before currIdx is left out of the range. Example: entries
            // text, "\n", text, "\n", text, "\n" with currIdx 6 give start 2, end 5 and one
            // counted break at index 3, which receives the whole value.
            if(
                   prnStrs[currIdx - 1].str == "\n"
               ||  prnStrs[currIdx - 1].str == "\r\n"
               ||  prnStrs[currIdx - 1].str == spaceLineFlag
               || (prnStrs[currIdx - 1].str.StartsWith("【打印图片】/9j/"))) {

                currIdx--;

            }

            // Counts the same four kinds of entry that the final loop updates, so when none is
            // found cnt stays 0 and nothing is written, even though the division gives Infinity or
            // NaN.
            for(int i = starIdx; i < currIdx; i++) {

                if(prnStrs[i].str.StartsWith("【打印图片】/9j/"))
                    cnt++;
                else if(prnStrs[i].str == "\n" || prnStrs[i].str == "\r\n") {
                    cnt++;
                }
                else if(prnStrs[i].str == spaceLineFlag)
                    cnt++;

            }

            // Spreads the total evenly: a value of 12 over 3 counted entries gives each a
            // lineSpace of 4.
            _lineSpaceAverage = value / cnt;

            // Only the counted break and picture entries get a lineSpace; ordinary text entries
            // keep whatever value they had.
            for(int i = starIdx; i < currIdx; i++) {

                if(prnStrs[i].str == "\n" || prnStrs[i].str == "\r\n" || prnStrs[i].str == spaceLineFlag || prnStrs[i].str.StartsWith("【打印图片】/9j/")) {

                    prnStrs[i].lineSpace = _lineSpaceAverage;
                }

            }

        }

        /// <summary>
        /// Spreads value evenly over every entry in [starIdx, currIdx), not just line breaks. The
        /// loop below makes cnt equal currIdx - starIdx, or 0 when currIdx ≤ starIdx.
        /// </summary>
        private void CalcMenuLineSpace(float value, int starIdx, int currIdx) {

            int cnt = 0;
            float _lineSpaceAverage;

            for(int i = starIdx; i < currIdx; i++) {
                cnt++;
            }

            // Ranges of two entries or fewer keep their line spaces unchanged; for example, 9 over
            // 3 entries sets each lineSpace to 3.
            if(cnt > 2) {

                _lineSpaceAverage = value / cnt;

                for(int i = starIdx; i < currIdx; i++) {

                    prnStrs[i].lineSpace = _lineSpaceAverage;

                }

            }

        }

        #endregion

        #region "打印 Print 计算高度"

        /// <summary>
        /// Sums Pic_Height plus one lineSpace for each listed name, using only the first
        /// prn_Picture entry with that name. Unknown names add nothing, a name listed twice is
        /// counted twice, and an empty list returns 0. Example: heights 100 and 50 with lineSpace 5
        /// give 160.
        /// </summary>
        private float CalcPicHeight(List<string> picNameList, float lineSpace) {

            float _tmpHeight = 0;

            for(int i = 0; i < picNameList.Count; i++) {

                for(int j = 0; j < prn_Picture.Count; j++) {

                    if(prn_Picture[j].Pic_Name == picNameList[i]) {

                        _tmpHeight += prn_Picture[j].Pic_Height + lineSpace;
                        break;
                    }

                }

            }

            return _tmpHeight;
        }


        /// <summary>
        /// Moves the note blocks named in MemoNameList from prnMemoStrs into prnLessMemoStrs, then
        /// measures the height as memoSplitHeight per line ending. Because blocks are moved, a
        /// second call with the same name no longer finds that block.
        /// </summary>
        private float CalcMemoHeight(List<string> MemoNameList, float memoSplitHeight) {

            float _tmpHeight = 0;

            for(int i = 0; i < MemoNameList.Count; i++) {

                for(int j = 0; j < prnMemoStrs.Count; j++) {

                    // Only the first entry starting with the name is taken; the break below then
                    // moves on to the next name.
                    if(prnMemoStrs[j].str.StartsWith(MemoNameList[i])) {
                        // Drops the entry's first character, one being the length of "^", whatever
                        // that character is.
                        prnMemoStrs[j].str = prnMemoStrs[j].str.Remove(0, "^".Length);

                        prnLessMemoStrs.Add(prnMemoStrs[j]);
                        prnMemoStrs.RemoveAt(j);

                        // k is never incremented: RemoveAt shifts the next entry into position k,
                        // so the loop moves entries one by one until the next note header, a caret
                        // followed by pattern_Memo, or until the list runs out.
                        for(int k = j; k < prnMemoStrs.Count;) {

                            if(Regex.IsMatch(prnMemoStrs[k].str, Regex.Escape("^") + pattern_Memo)) {
                                break;
                            }

                            prnLessMemoStrs.Add(prnMemoStrs[k]);
                            prnMemoStrs.RemoveAt(k);

                        }

                        break;
                    }

                }

            }

            // The sum covers every entry now in prnLessMemoStrs, including any left there before
            // this call, since this method does not clear that list. Three line endings with
            // memoSplitHeight 4 give 12.
            for(int j = 0; j < prnLessMemoStrs.Count; j++) {

                if(prnLessMemoStrs[j].str == "\n" || prnLessMemoStrs[j].str == "\r\n") {
                    _tmpHeight += memoSplitHeight;
                }

            }
            return _tmpHeight;
        }

        #endregion

        #region "排除某些标示"

        // 去除末尾指定字符串

        private static string FormatFlagString(string tmpStr, string flag) {

            // Removes the flag once, only when tmpStr ends with it: "abc^^" with flag "^^" gives
            // "abc". An empty flag returns the text as it is, and tmpStr must be at least as long
            // as flag or the range slice throws.
            if(flag != "" && tmpStr[^flag.Length..] == flag) {

                tmpStr = tmpStr[..^flag.Length];

            }

            return tmpStr;
        }

        /// <summary>
        /// For each of the three bracket kinds whose print checkbox is unchecked, removes the
        /// bracket characters themselves but keeps the text between them. Empty pairs and groups
        /// that match the note or picture patterns keep their brackets.
        /// </summary>
        private string CLearSpecifyFlag(string tmpStr)
        {
            Match oneMatch;
            MatchCollection _matchCollectionOne;

            if(!cb_Prn_UserFlag_A.Checked) {
                // The balancing groups Open match only a bracket pair whose nesting is closed and
                // which stays on one line. Each match is an outermost group, so in "【x【y】】" only
                // the outer pair is stripped, giving "x【y】".
                _matchCollectionOne = Regex.Matches(tmpStr, @"【(?>[^【】\r\n]+|【(?<Open>)|】(?<-Open>))*(?(Open)(?!))】", RegexOptions.Multiline);


                // Matches are handled from last to first so that removing characters does not
                // shift the indices of matches still to be handled.
                for(int i = _matchCollectionOne.Count - 1; i >= 0; i--) {
                    oneMatch = _matchCollectionOne[i];
                    if(oneMatch.Value != "【】" && !Regex.IsMatch(oneMatch.Value, pattern_Memo) && !Regex.IsMatch(oneMatch.Value, pattern_Pic)) {
                        // The closing bracket is removed before the opening one, so oneMatch.Index
                        // still points at the opening bracket: "a【b】c" becomes "abc".
                        tmpStr = tmpStr.Remove(oneMatch.Index + oneMatch.Length - 1, 1);
                        tmpStr = tmpStr.Remove(oneMatch.Index, 1);
                    }
                }
            }

            // Same stripping for square brackets, controlled by the second user checkbox.
            if(!cb_Prn_UserFlag_B.Checked) {
                _matchCollectionOne = Regex.Matches(tmpStr, @"\[(?>[^\[\]\r\n]+|\[(?<Open>)|\](?<-Open>))*(?(Open)(?!))\]", RegexOptions.Multiline);

                for(int i = _matchCollectionOne.Count - 1; i >= 0; i--) {
                    oneMatch = _matchCollectionOne[i];
                    if(oneMatch.Value != "[]" && !Regex.IsMatch(oneMatch.Value, pattern_Memo) && !Regex.IsMatch(oneMatch.Value, pattern_Pic)) {
                        tmpStr = tmpStr.Remove(oneMatch.Index + oneMatch.Length - 1, 1);
                        tmpStr = tmpStr.Remove(oneMatch.Index, 1);
                    }

                }
            }


            // Same stripping for angle brackets, controlled by the book checkbox.
            if(!cb_Prn_BookFlag_B.Checked) {
                _matchCollectionOne = Regex.Matches(tmpStr, @"\<(?>[^<>\r\n]+|\<(?<Open>)|\>(?<-Open>))*(?(Open)(?!))\>", RegexOptions.Multiline);

                for(int i = _matchCollectionOne.Count - 1; i >= 0; i--) {
                    oneMatch = _matchCollectionOne[i];
                    if(oneMatch.Value != "<>" && !Regex.IsMatch(oneMatch.Value, pattern_Memo) && !Regex.IsMatch(oneMatch.Value, pattern_Pic)) {
                        tmpStr = tmpStr.Remove(oneMatch.Index + oneMatch.Length - 1, 1);
                        tmpStr = tmpStr.Remove(oneMatch.Index, 1);
                    }
                }
            }


            return tmpStr;
        }



        /// <summary>
        /// When the flag is true, removes the two ⿻ signs inside each remark marker made of
        /// Prn_M_Before, ⿻, digits, ⿻ and Prn_M_Last, keeping the digits and outer markers;
        /// otherwise the text is returned unchanged.
        /// </summary>
        private static string ClearRemarkFlag(bool renarkFlagIsEmpty, string tmpStr) {

            if(renarkFlagIsEmpty) {

                // Each marker from the settings is preceded by a backslash in the pattern, and the
                // digit run must be non-empty.
                MatchCollection matchCollection = Regex.Matches(tmpStr,
                    @"\" + MainFrm.Cw.Prn_M_Before + "⿻" + @"\d+" + "⿻" + @"\" + MainFrm.Cw.Prn_M_Last,
                    RegexOptions.IgnoreCase);

                // Works backwards through the matches so earlier match indices stay valid after
                // each removal.
                for(int i = matchCollection.Count - 1; i >= 0; i--) {

                    // The back position is removed first so that Index + 1 is still correct. With
                    // one-character markers ( and ), "(⿻12⿻)" first loses index 4, giving "(⿻12)",
                    // then index 1, giving "(12)".
                    tmpStr = tmpStr.Remove(matchCollection[i].Index + matchCollection[i].Length - 2, 1);
                    tmpStr = tmpStr.Remove(matchCollection[i].Index + 1, 1);

                }

            }

            return tmpStr;
        }


        #endregion

        #endregion


        #endregion

    }

}
