/*
 * Turns a text string into a list of CharInfo layout records, one per UTF-16 char, so that a regex
 * Match.Index or a loop index points at the same position in the text and in the list. The method
 * first fills defaults and then runs a fixed sequence of regex and character passes, in which each
 * later pass overwrites what earlier ones set. The passes cover line breaks, pipes, configured
 * East Asian widths, spaces, fallback measurement, leading and trailing punctuation levels, inline
 * markup, summary and title lines, content flags and exempt tokens. A last pass zeroes hidden
 * chars and the second half of surrogate pairs. Widths come from TextRenderer.MeasureText on one
 * Graphics created at the start, using the class's font fields and its CharSpace factor.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord.TextRich
{
    /// <summary>
    /// CharInfo集合创建：创建CharInfo集合
    /// </summary>
    partial class TextRich
    {
        /// <summary>
        /// 创建CharInfo集合
        /// </summary>
        /// <param name="text">文本内容</param>
        private List<CharInfo> Task_Create_ListInfo(string text)
        {
            // 根据部分字词特殊处理重新创建CharInfo集合
            List<CharInfo> list_CharInfo = new List<CharInfo>();
            // Owned by this method and disposed just before the return; every measurement in every
            // pass reuses it, so it has to stay alive until the last pass.
            Graphics g = this.CreateGraphics();
            //获取汉字宽度
            SizeF sizeF = TextRenderer.MeasureText(g, "字", Fnt_Edit, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
            //获取字模式样索引
            byte style = Get_FontStyleModel(Fnt_Edit);

            // One record per char, not per code point: a surrogate pair yields two records, and
            // list_CharInfo.Count equals text.Length, which every index-based pass below relies
            // on. For empty text the list stays empty and all later loops do nothing.
            for (int i = 0; i < text.Length; i++)
            {
                // Every record starts from the same defaults: the style index of Fnt_Edit, the
                // height of 字 in Fnt_Edit and Alg_Main_Edit; the passes below then set widths,
                // fonts and flags.
                list_CharInfo.Add(new CharInfo(0, 0, -1, 7, style, false, 0, 0, 0, (short)sizeF.Height, 0, -1, false, Alg_Main_Edit, false));
                // Both halves of a pair are flagged double width, so the styled passes below give
                // each half the width of 字 in their font instead of measuring it alone; byteInfo 1
                // on the high half is what the final pass uses to zero the low half.
                if (Char.IsHighSurrogate(text[i]) == true)
                {
                    list_CharInfo[i].byteInfo = 1;      //字符内容是高位
                    list_CharInfo[i].doubleChar = 1;    //双字符宽度标志
                }
                else if (Char.IsLowSurrogate(text[i]) == true)
                {
                    list_CharInfo[i].byteInfo = 2;      //字符内容是低位
                    list_CharInfo[i].doubleChar = 1;    //双字符宽度标志
                }
            }

            //换行符特殊赋值
            short CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));           //字母特殊赋值：行间距
            // Spacing rule used throughout: a double-width char gets ceil(W*(CharSpace-1)) and any
            // other char half of that, rounded up, where W is the width of 字 in the current font.
            // With W=16 and CharSpace=1.5 this gives 8 and 4; with CharSpace=1 both are 0.
            // MeasureText returns whole pixels, so Ceiling only affects the CharSpace product.
            short InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);           //字母特殊赋值：字间距
            // ReturnsChars is applied as given; each char of each match becomes a double-width
            // cell of full 字 width, and a bare '\n' among them is reset to width 0 by the
            // line-break pass near the end.
            var matches = Regex.Matches(text, ReturnsChars, RegexOptions.Multiline);            //获取换行符索引与长度
            for (int I = 0; I < matches.Count; I++)
            {
                // Match.Index and Match.Length count chars, so they index list_CharInfo directly;
                // the same loop shape recurs in every pass below.
                for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                {
                    list_CharInfo[i].doubleChar = 1;        //双字符宽度标志
                    list_CharInfo[i].idx_Model = 0;         //小模式索引
                    list_CharInfo[i].width = (short)sizeF.Width;
                    // Line-break chars take the double-width spacing value, in keeping with their
                    // doubleChar flag.
                    list_CharInfo[i].ins = CharInsLetter;
                }
            }

            //竖线符特殊赋值
            matches = Regex.Matches(text, @"\|+", RegexOptions.Multiline);            //获取竖线符索引与长度
            // Runs of '|' use the measured size of '|' itself, height included, and are forced
            // back to single width even if an earlier pass flagged them double.
            SizeF sizeF2 = TextRenderer.MeasureText(g, "|", Fnt_Edit, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
            for (int I = 0; I < matches.Count; I++)
            {
                for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                {
                    list_CharInfo[i].doubleChar = 0;        //双字符宽度标志
                    list_CharInfo[i].idx_Model = 0;         //小模式索引
                    list_CharInfo[i].width = (short)sizeF2.Width;
                    list_CharInfo[i].height = (short)sizeF2.Height;
                    // Single-width spacing, matching doubleChar 0.
                    list_CharInfo[i].ins = InsLetter;
                }
            }

            //与东亚宽窄字符相关的特殊赋值
            if (lst_EastChars.Count > 0)
            {
                // Each entry of lst_EastChars supplies a set of chars and one width for them;
                // entries are applied in list order, so a char listed in two entries keeps the
                // width of the later one.
                for (int I = 0; I < lst_EastChars.Count; I++)
                {
                    // Regex.Escape on charList makes each entry a one-char class, so every
                    // occurrence of any listed char is its own match. For a charList of three
                    // chars, a text containing two of them yields two single-char matches.
                    string pp = "[" + Regex.Escape(lst_EastChars[I].charList) + "]{1}";
                    matches = Regex.Matches(text, pp, RegexOptions.Multiline);            //获取东亚宽窄字符索引与长度
                    for (int i = 0; i < matches.Count; i++)
                    {
                        for (int j = matches[i].Index; j < matches[i].Index + matches[i].Length; j++)
                        {
                            // Only width and spacing change; doubleChar and idx_Model stay as set
                            // before, so these chars always get the single-width spacing
                            // InsLetter.
                            list_CharInfo[j].width = lst_EastChars[I].charWidth;
                            list_CharInfo[j].ins = InsLetter;
                        }
                    }
                }
            }

            //空格字符特殊赋值
            short blankWidth = (short)TextRenderer.MeasureText(g, "x", Fnt_Edit, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;
            // Runs after the East Asian pass, so a space listed in lst_EastChars still ends with
            // the width of x.
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == ' ')
                {
                    // Model index 0 keeps spaces out of the leading and trailing punctuation
                    // levels assigned below.
                    list_CharInfo[i].idx_Model = 0;   //小模式索引
                    // A space is given the measured width of x rather than a measurement of the
                    // space itself.
                    list_CharInfo[i].width = blankWidth;
                    list_CharInfo[i].ins = InsLetter;
                }
            }

            //生僻字字符特殊赋值
            for (int i = 0; i < text.Length; i++)
            {
                // Any char none of the passes above gave a width, such as plain Latin letters,
                // digits, most punctuation and each surrogate half, is measured alone in Fnt_Edit
                // here.
                if (list_CharInfo[i].width == 0)
                {
                    // Measures a one-char string bounded by max in both directions; NoPrefix keeps
                    // '&' from being taken as a mnemonic marker and NoPadding drops the extra side
                    // margins.
                    SizeF sizeF3 = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Edit, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                    list_CharInfo[i].width = (short)sizeF3.Width;
                    // Height comes from the base 字 measurement, not from this char, so all
                    // base-font cells share one height.
                    list_CharInfo[i].height = (short)sizeF.Height;
                    // Single-width spacing is applied here whatever doubleChar says.
                    list_CharInfo[i].ins = InsLetter;
                }
            }

            //特殊字符的 级别1 标志点
            matches = Regex.Matches(text, "[#\\$\\(\\[\\{£¥\\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^&＆»＜<／/\\\\＼～〜､＿„〟]+", RegexOptions.Multiline);
            // Level 1 gives model index 1 to chars that open or lead a run, such as opening
            // brackets and quotes and currency and similar signs. Whole runs match, so "((" marks
            // both chars.
            for (int I = 0; I < matches.Count; I++)
            {
                for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                {
                    list_CharInfo[i].idx_Model = 1;    //小模式索引
                }
            }

            //特殊字符的 级别2 标志点
            matches = Regex.Matches(text, "[!%\\),\\.:：;>?\\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\\*＊\\/＋\\+\\-－]+", RegexOptions.Multiline);
            // Level 2 does the same with index 2 for closing brackets, stops and other trailing
            // punctuation. Because it runs after level 1, a char present in both sets, such as
            // '/', ends up with 2.
            for (int I = 0; I < matches.Count; I++)
            {
                for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                {
                    list_CharInfo[i].idx_Model = 2;    //小模式索引
                }
            }

            #region 行内处理各种特殊格式，如加粗、代码等格式

            //斜体与粗体
            matches = Regex.Matches(text, "\\*{2}[^ |^\\*].*?\\*{2}|\\*{1}[^ |^\\*].*?\\*{1}");
            // Asterisk emphasis. The class [^ |^\*] means the char after the opening marker cannot
            // be a space, '|', '^' or '*', and the lazy .*? stops at the first closing marker on
            // the same line, since '.' does not cross '\n'. The double-asterisk alternative is
            // tried first, so **ab** is one match rather than two single ones.
            for (int I = 0; I < matches.Count; I++)
            {
                // The outermost marker chars are hidden, and so zeroed in width at the end, and
                // get model indexes 1 and 2 like opening and closing punctuation; Index + Length -
                // 1 is the closing marker.
                list_CharInfo[matches[I].Index].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 1].hide = true;
                list_CharInfo[matches[I].Index].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 1].idx_Model = 2;  //小模式索引

                // A match starting with ** can only come from the first alternative, whose
                // shortest form **x** has length 5. For "**ab**" (Index 0, Length 6), chars 2 and
                // 3 get font index 11 with Fnt_Italic metrics, and chars 1 and 4 become the inner
                // hidden markers.
                if (matches[I].Value.StartsWith("**") && matches[I].Length > 3)
                {
                    for (int j = matches[I].Index + 2; j < matches[I].Index + matches[I].Length - 2; j++)
                    {
                        list_CharInfo[j].idx_Fnt = 11; //字体索引
                        // Re-measured for each char; this also overwrites sizeF, CharInsLetter and
                        // InsLetter for the rest of the method, so every later pass measures again
                        // before it uses them.
                        sizeF = TextRenderer.MeasureText(g, "字", Fnt_Italic, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                        InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                        // Double-width chars take the width of 字 in this font; all others are
                        // measured one by one.
                        if (list_CharInfo[j].doubleChar > 0)
                        {
                            list_CharInfo[j].width = (short)sizeF.Width;    //字宽度值
                            list_CharInfo[j].ins = CharInsLetter;         //字间距
                        }
                        else
                        {
                            short widthBlank = (short)TextRenderer.MeasureText(g, text[j].ToString(), Fnt_Italic, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;
                            list_CharInfo[j].width = widthBlank;    //字宽度值
                            list_CharInfo[j].ins = InsLetter;     //字间距
                        }
                    }
                    list_CharInfo[matches[I].Index + 1].hide = true;
                    list_CharInfo[matches[I].Index + matches[I].Length - 2].hide = true;
                    list_CharInfo[matches[I].Index + 1].idx_Model = 1;  //小模式索引
                    list_CharInfo[matches[I].Index + matches[I].Length - 2].idx_Model = 2;  //小模式索引
                }
                else
                {
                    // Single-asterisk form: for "*ab*", chars 1 and 2 get font index 12 with
                    // Fnt_Bold metrics, and only the two outer markers are hidden.
                    for (int j = matches[I].Index + 1; j < matches[I].Index + matches[I].Length - 1; j++)
                    {
                        list_CharInfo[j].idx_Fnt = 12; //字体索引
                        sizeF = TextRenderer.MeasureText(g, "字", Fnt_Bold, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                        InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                        if (list_CharInfo[j].doubleChar > 0)
                        {
                            list_CharInfo[j].width = (short)sizeF.Width;    //字宽度值
                            list_CharInfo[j].ins = CharInsLetter;         //字间距
                        }
                        else
                        {
                            short widthBlank = (short)TextRenderer.MeasureText(g, text[j].ToString(), Fnt_Bold, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;
                            list_CharInfo[j].width = widthBlank;    //字宽度值
                            list_CharInfo[j].ins = InsLetter;     //字间距
                        }
                    }
                }
            }
            //斜加粗体
            matches = Regex.Matches(text, "_{1}[^ |^_].*?_{1}");
            // Underscore pairs on one line, with the same rule for the char after the opener; for
            // "_ab_", chars 1 and 2 get font index 13 with Fnt_ItalicBold metrics. Runs after the
            // asterisk pass, so text inside both kinds of marker ends with index 13.
            for (int I = 0; I < matches.Count; I++)
            {
                list_CharInfo[matches[I].Index].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 1].hide = true;
                list_CharInfo[matches[I].Index].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 1].idx_Model = 2;  //小模式索引

                for (int i = matches[I].Index + 1; i < matches[I].Index + matches[I].Length - 1; i++)
                {
                    list_CharInfo[i].idx_Fnt = 13; //字体索引
                    sizeF = TextRenderer.MeasureText(g, "字", Fnt_ItalicBold, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                    CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                    InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                    if (list_CharInfo[i].doubleChar > 0)
                    {
                        list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                        list_CharInfo[i].ins = CharInsLetter;         //字间距
                    }
                    else
                    {
                        short widthBlank = (short)TextRenderer.MeasureText(g, text[i].ToString(), Fnt_ItalicBold, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;
                        list_CharInfo[i].width = widthBlank;    //字宽度值
                        list_CharInfo[i].ins = InsLetter;     //字间距
                    }
                }
            }

            //示例字符
            byte linStyle;
            // The style index, size and spacing for the double-slash form come from Fnt_Edit_Sec
            // and are taken once before the loop, since every match uses the same font.
            linStyle = Get_FontStyleModel(Fnt_Edit_Sec);
            // Double-slash pairs on one line, with the same rule for the char after the opener.
            // For "//ab//" (Length 6), chars 0, 1, 4 and 5 are hidden and chars 2 and 3 stay
            // visible.
            matches = Regex.Matches(text, "/{2}[^ |^/].*?/{2}");
            sizeF = TextRenderer.MeasureText(g, "字", Fnt_Edit_Sec, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
            CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
            InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
            for (int I = 0; I < matches.Count; I++)
            {
                // The four marker chars, two at each end, are hidden and marked 1, 1 and 2, 2, as
                // in the other two-char marker passes below.
                list_CharInfo[matches[I].Index].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 1].hide = true;
                list_CharInfo[matches[I].Index + 1].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 2].hide = true;
                list_CharInfo[matches[I].Index].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 1].idx_Model = 2;  //小模式索引
                list_CharInfo[matches[I].Index + 1].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 2].idx_Model = 2;  //小模式索引
                // Unlike the emphasis passes, this loop covers the whole match, so the hidden
                // markers also carry font index 20 and this style, and double-width chars get the
                // 字 width of Fnt_Edit_Sec.
                for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                {
                    list_CharInfo[i].idx_Fnt = 20;      //字体索引 详情见DrawText方法
                    list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                    list_CharInfo[i].height = (short)sizeF.Height;
                    if (list_CharInfo[i].doubleChar > 0)
                    {
                        list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                        list_CharInfo[i].ins = CharInsLetter;     //字间距
                    }
                    else
                    {
                        SizeF singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Edit_Sec, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                        list_CharInfo[i].ins = InsLetter;     //字间距
                    }
                }
            }

            //双等号标记：样式模式索引加2
            matches = Regex.Matches(text, "={2}[^ |^=].*?={2}");
            // Double-equals pairs change no font or width, only the style index of the chars
            // between the markers.
            for (int I = 0; I < matches.Count; I++)
            {
                list_CharInfo[matches[I].Index].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 1].hide = true;
                list_CharInfo[matches[I].Index + 1].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 2].hide = true;
                list_CharInfo[matches[I].Index].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 1].idx_Model = 2;  //小模式索引
                list_CharInfo[matches[I].Index + 1].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 2].idx_Model = 2;  //小模式索引
                for (int i = matches[I].Index + 2; i < matches[I].Index + matches[I].Length - 2; i++)
                {
                    // A style below 2 or at least 20 is raised by 2, so 0 becomes 2 and 20 becomes
                    // 22; values 2 through 19 are left as they are.
                    if (list_CharInfo[i].idx_Style < 2 || list_CharInfo[i].idx_Style >= 20)
                    {
                        list_CharInfo[i].idx_Style += 2;              //样式模式索引
                    }
                    else if (list_CharInfo[i].idx_Style == 0)
                    {
                        list_CharInfo[i].idx_Style = 2;              //样式模式索引
                    }
                }
            }

            //引用标记字符
            linStyle = Get_FontStyleModel(Fnt_Ref);
            // Reference brackets use Fnt_Ref; style, size and spacing are taken once and shared by
            // all three bracket kinds.
            sizeF = TextRenderer.MeasureText(g, "字", Fnt_Ref, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
            CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
            InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
            // Each pattern uses .NET balancing groups: Open is pushed on every nested opener and
            // popped on every closer, and (?(Open)(?!)) rejects a match left with unclosed
            // openers. So "[a[b]c]" is one match of length 7, while an unbalanced pair or one
            // broken by a line break does not match at all.
            string[] refPatterns = new string[]
            {
                "【(?>[^【】\\r\\n]+|【(?<Open>)|】(?<-Open>))*(?(Open)(?!))】",
                "\\[(?>[^\\[\\]\\r\\n]+|\\[(?<Open>)|\\](?<-Open>))*(?(Open)(?!))\\]",
                "［(?>[^［］\\r\\n]+|［(?<Open>)|］(?<-Open>))*(?(Open)(?!))］"
            };
            foreach (string refPattern in refPatterns)
            {
                matches = Regex.Matches(text, refPattern);
                for (int I = 0; I < matches.Count; I++)
                {
                    // The whole match, brackets included, gets font index 9 and Fnt_Ref metrics;
                    // nothing is hidden, so the brackets stay visible.
                    for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                    {
                        list_CharInfo[i].idx_Fnt = 9;      //字体索引 详情见DrawText方法
                        list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                        list_CharInfo[i].height = (short)sizeF.Height;
                        // The doubleChar test gives surrogate halves and line-break chars the full
                        // 字 width of Fnt_Ref, while every other char is measured alone.
                        if (list_CharInfo[i].doubleChar > 0)
                        {
                            list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = CharInsLetter;     //字间距
                        }
                        else
                        {
                            SizeF singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Ref, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = InsLetter;     //字间距
                        }
                    }
                }
            }

            //书名标记字符（位于引用内时使用另一字体）
            linStyle = Get_FontStyleModel(Fnt_Book);
            // Title-mark pairs use Fnt_Book normally and Fnt_Book_A when they sit inside a
            // reference, which is why this pass has to run after the reference pass.
            sizeF = TextRenderer.MeasureText(g, "字", Fnt_Book, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
            CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
            InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
            // Fnt_Book_A gives the width and height of double-width chars for title marks inside a
            // reference.
            Size sizeBookA = TextRenderer.MeasureText(g, "字", Fnt_Book_A, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
            short CharInsBookA = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
            short InsBookA = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
            // Same balancing-group form as the reference patterns, for four kinds of title marks,
            // including the guillemet pair written with » as the opener and « as the closer.
            string[] bookPatterns = new string[]
            {
                "《(?>[^《》\\r\\n]+|《(?<Open>)|》(?<-Open>))*(?(Open)(?!))》",
                "\\<(?>[^<>\\r\\n]+|\\<(?<Open>)|\\>(?<-Open>))*(?(Open)(?!))\\>",
                "»(?>[^»«\\r\\n]+|»(?<Open>)|«(?<-Open>))*(?(Open)(?!))«",
                "‹(?>[^‹›\\r\\n]+|‹(?<Open>)|›(?<-Open>))*(?(Open)(?!))›"
            };
            foreach (string bookPattern in bookPatterns)
            {
                matches = Regex.Matches(text, bookPattern);
                for (int I = 0; I < matches.Count; I++)
                {
                    // end is exclusive, one past the closing mark.
                    int start = matches[I].Index;
                    int end = matches[I].Index + matches[I].Length;
                    // inRef holds when both the char just before the match and the char just after
                    // it have font index 9, or when the char before has index 19. Since a
                    // reference's own brackets carry 9, "【《a》】" qualifies; in "【《a》《b》】" the
                    // second title mark follows a 》 that already got 19, so it qualifies through
                    // the second test. The start > 0 and end < Count checks keep both lookups
                    // inside the list.
                    bool inRef = start > 0
                        && ((list_CharInfo[start - 1].idx_Fnt == 9 && end < list_CharInfo.Count && list_CharInfo[end].idx_Fnt == 9)
                            || list_CharInfo[start - 1].idx_Fnt == 19);
                    for (int i = start; i < end; i++)
                    {
                        // The style index always comes from Fnt_Book, in both branches.
                        list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                        if (inRef)
                        {
                            // Inside a reference: font index 19 with Fnt_Book_A metrics.
                            list_CharInfo[i].idx_Fnt = 19;      //字体索引 详情见DrawText方法
                            list_CharInfo[i].height = (short)sizeBookA.Height;
                            if (list_CharInfo[i].doubleChar > 0)
                            {
                                list_CharInfo[i].width = (short)sizeBookA.Width;    //字宽度值
                                list_CharInfo[i].ins = CharInsBookA;     //字间距
                            }
                            else
                            {
                                SizeF singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Book_A, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = InsBookA;     //字间距
                            }
                        }
                        else
                        {
                            // Outside any reference: font index 8 with Fnt_Book metrics.
                            list_CharInfo[i].idx_Fnt = 8;      //字体索引 详情见DrawText方法
                            list_CharInfo[i].height = (short)sizeF.Height;
                            if (list_CharInfo[i].doubleChar > 0)
                            {
                                list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = CharInsLetter;     //字间距
                            }
                            else
                            {
                                SizeF singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Book, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = InsLetter;     //字间距
                            }
                        }
                    }
                }
            }

            //删除线选项 level 1
            matches = Regex.Matches(text, "\\-{2}[^ |^\\-].*?\\-{2}");
            // Double-hyphen pairs are hidden and marked like the other two-char markers; the inner
            // style 2 becomes 3, 21 becomes 22 and 0 becomes 1, and other values stay. Because the
            // double-equals pass ran first, the "ab" in "==--ab--==" goes from 0 to 2 and then to
            // 3.
            for (int I = 0; I < matches.Count; I++)
            {
                list_CharInfo[matches[I].Index].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 1].hide = true;
                list_CharInfo[matches[I].Index + 1].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 2].hide = true;
                list_CharInfo[matches[I].Index].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 1].idx_Model = 2;  //小模式索引
                list_CharInfo[matches[I].Index + 1].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 2].idx_Model = 2;  //小模式索引
                for (int i = matches[I].Index + 2; i < matches[I].Index + matches[I].Length - 2; i++)
                {
                    if (list_CharInfo[i].idx_Style == 2 || list_CharInfo[i].idx_Style == 21)
                    {
                        list_CharInfo[i].idx_Style++;              //样式模式索引
                    }
                    else if (list_CharInfo[i].idx_Style == 0)
                    {
                        list_CharInfo[i].idx_Style = 1;              //样式模式索引
                    }

                }
            }

            //流程图形状文字 level 7
            matches = Regex.Matches(text, "~{2}[^ |^~].*?~{2}");
            // Double-tilde pairs set the inner style to 7 unconditionally, replacing whatever the
            // earlier passes produced.
            for (int I = 0; I < matches.Count; I++)
            {
                list_CharInfo[matches[I].Index].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 1].hide = true;
                list_CharInfo[matches[I].Index + 1].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 2].hide = true;
                list_CharInfo[matches[I].Index].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 1].idx_Model = 2;  //小模式索引
                list_CharInfo[matches[I].Index + 1].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 2].idx_Model = 2;  //小模式索引
                for (int i = matches[I].Index + 2; i < matches[I].Index + matches[I].Length - 2; i++)
                {
                    list_CharInfo[i].idx_Style = 7;               //样式模式索引
                }
            }

            //图片注解文本符 level 9
            matches = Regex.Matches(text, "`{2}[^ |^`].*?`{2}");
            // Double-backtick pairs give inner non-whitespace chars style 9 and reset whitespace
            // inside to 0.
            for (int I = 0; I < matches.Count; I++)
            {
                list_CharInfo[matches[I].Index].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 1].hide = true;
                list_CharInfo[matches[I].Index + 1].hide = true;
                list_CharInfo[matches[I].Index + matches[I].Length - 2].hide = true;
                list_CharInfo[matches[I].Index].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 1].idx_Model = 2;  //小模式索引
                list_CharInfo[matches[I].Index + 1].idx_Model = 1;  //小模式索引
                list_CharInfo[matches[I].Index + matches[I].Length - 2].idx_Model = 2;  //小模式索引
                for (int i = matches[I].Index + 2; i < matches[I].Index + matches[I].Length - 2; i++)
                {
                    // Trim removes any whitespace char, not only a space, so a tab between the
                    // markers also gets style 0.
                    if (text[i].ToString().Trim().Length != 0)
                    {
                        list_CharInfo[i].idx_Style = 9;              //样式模式索引
                    }
                    else
                        list_CharInfo[i].idx_Style = 0;              //样式模式索引

                }
            }
            #endregion

            #region 段落格式的级别统一处理

            //概要与副概要
            matches = Regex.Matches(text, "^.*_[1-5]\\r*$", RegexOptions.Multiline);
            // A summary line is a whole line ending in _ and a digit 1 to 5, optionally followed
            // by carriage returns; with Multiline, $ matches before each '\n', so the '\n' itself
            // is never part of the match.
            for (int I = 0; I < matches.Count; I++)
            {
                // The level is the last char of the match. For "Intro_2" (Length 7) it is 2, which
                // selects Fnt_Summary2 and Alg_summary2 and gives font index 2+13 = 15; levels 1
                // to 5 map to indexes 14 to 18.
                sbyte charComparison = Convert.ToSByte(matches[I].Value.Substring(matches[I].Value.Length - 1, 1));

                // Every char of the line, the trailing marker included, gets the summary font,
                // style, alignment and size; the five branches differ only in which font and
                // alignment fields they read.
                if (charComparison == 1)
                {
                    linStyle = Get_FontStyleModel(Fnt_Summary1);
                    sizeF = TextRenderer.MeasureText(g, "字", Fnt_Summary1, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                    CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                    InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                    for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                    {
                        list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                        // Clearing hide across the whole line undoes any inline marker hiding
                        // inside a summary line, so those markers become visible; only the
                        // trailing two chars are hidden again afterwards.
                        list_CharInfo[i].hide = false;
                        list_CharInfo[i].idx_Fnt = (sbyte)(charComparison + 13);                   //字体索引 详情见DrawText方法
                        list_CharInfo[i].alignment = Alg_summary1;               //字母对齐方式
                        list_CharInfo[i].height = (short)sizeF.Height;
                        if (list_CharInfo[i].doubleChar > 0)
                        {
                            list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = CharInsLetter;         //字间距
                        }
                        else
                        {
                            SizeF singleSizeF;
                            // Spaces take the width of x in the summary font, as in the base space
                            // pass.
                            if (text[i] == ' ')
                                singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Summary1, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            else
                                singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Summary1, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = InsLetter;     //字间距
                        }
                    }
                }
                else if (charComparison == 2)
                {
                    linStyle = Get_FontStyleModel(Fnt_Summary2);
                    sizeF = TextRenderer.MeasureText(g, "字", Fnt_Summary2, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                    CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                    InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                    for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                    {
                        list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                        list_CharInfo[i].hide = false;
                        list_CharInfo[i].idx_Fnt = (sbyte)(charComparison + 13);                   //字体索引 详情见DrawText方法
                        list_CharInfo[i].alignment = Alg_summary2;               //字母对齐方式
                        list_CharInfo[i].height = (short)sizeF.Height;
                        if (list_CharInfo[i].doubleChar > 0)
                        {
                            list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = CharInsLetter;         //字间距
                        }
                        else
                        {
                            SizeF singleSizeF;
                            if (text[i] == ' ')
                                singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Summary2, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            else
                                singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Summary2, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = InsLetter;     //字间距
                        }
                    }
                }
                else if (charComparison == 3)
                {
                    linStyle = Get_FontStyleModel(Fnt_Summary3);
                    sizeF = TextRenderer.MeasureText(g, "字", Fnt_Summary3, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                    CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                    InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                    for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                    {
                        list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                        list_CharInfo[i].hide = false;
                        list_CharInfo[i].idx_Fnt = (sbyte)(charComparison + 13);                   //字体索引 详情见DrawText方法
                        list_CharInfo[i].alignment = Alg_summary3;               //字母对齐方式
                        list_CharInfo[i].height = (short)sizeF.Height;
                        if (list_CharInfo[i].doubleChar > 0)
                        {
                            list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = CharInsLetter;         //字间距
                        }
                        else
                        {
                            SizeF singleSizeF;
                            if (text[i] == ' ')
                                singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Summary3, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            else
                                singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Summary3, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = InsLetter;     //字间距
                        }
                    }
                }
                else if (charComparison == 4)
                {
                    linStyle = Get_FontStyleModel(Fnt_Summary4);
                    sizeF = TextRenderer.MeasureText(g, "字", Fnt_Summary4, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                    CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                    InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                    for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                    {
                        list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                        list_CharInfo[i].hide = false;
                        list_CharInfo[i].idx_Fnt = (sbyte)(charComparison + 13);                   //字体索引 详情见DrawText方法
                        list_CharInfo[i].alignment = Alg_summary4;               //字母对齐方式
                        list_CharInfo[i].height = (short)sizeF.Height;
                        if (list_CharInfo[i].doubleChar > 0)
                        {
                            list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = CharInsLetter;         //字间距
                        }
                        else
                        {
                            SizeF singleSizeF;
                            if (text[i] == ' ')
                                singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Summary4, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            else
                                singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Summary4, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = InsLetter;     //字间距
                        }
                    }
                }
                else if (charComparison == 5)
                {
                    linStyle = Get_FontStyleModel(Fnt_Summary5);
                    sizeF = TextRenderer.MeasureText(g, "字", Fnt_Summary5, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                    CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                    InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                    for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                    {
                        list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                        list_CharInfo[i].hide = false;
                        list_CharInfo[i].idx_Fnt = (sbyte)(charComparison + 13);                   //字体索引 详情见DrawText方法
                        list_CharInfo[i].alignment = Alg_summary5;               //字母对齐方式
                        list_CharInfo[i].height = (short)sizeF.Height;
                        if (list_CharInfo[i].doubleChar > 0)
                        {
                            list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = CharInsLetter;         //字间距
                        }
                        else
                        {
                            SizeF singleSizeF;
                            if (text[i] == ' ')
                                singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Summary5, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            else
                                singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Summary5, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                            list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                            list_CharInfo[i].ins = InsLetter;     //字间距
                        }
                    }
                }
                // Hides the last two chars of the match, which are the _ and the digit when the
                // line has no trailing carriage return.
                for (int j = matches[I].Index + matches[I].Length - 2; j < matches[I].Index + matches[I].Length; j++)
                {
                    list_CharInfo[j].hide = true;
                }
            }

            //章节标题
            matches = Regex.Matches(text, parttern_Title, RegexOptions.Multiline);
            // Title lines follow the same scheme, using parttern_Title and TitleFlag, with a
            // per-level font and alignment field.
            for (int I = 0; I < matches.Count; I++)
            {
                // The level is the single char right after the first TitleFlag in the match;
                // Convert.ToSByte has to parse it, so parttern_Title must ensure a digit sits
                // there, or a FormatException ends the whole build.
                sbyte sbComparison = Convert.ToSByte(matches[I].Value.Substring(matches[I].Value.IndexOf(TitleFlag) + TitleFlag.Length, 1));   //章节级别
                // Digits 0 to 5 select Fnt_Lever0 to Fnt_Lever5 and Alg_Lever0 to Alg_Lever5, and
                // the font index is the level itself; any other digit falls through the switch,
                // and only the flag prefix of that line is changed, by being hidden.
                switch (sbComparison)
                {
                    case 0:
                        linStyle = Get_FontStyleModel(Fnt_Lever0);
                        sizeF = TextRenderer.MeasureText(g, "字", Fnt_Lever0, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                        InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                        for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                        {
                            list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                            // As with summaries, hide is cleared on the whole line first, so
                            // inline marker hiding inside a title is undone.
                            list_CharInfo[i].hide = false;
                            list_CharInfo[i].idx_Fnt = sbComparison;                   //字体索引 详情见DrawText方法
                            list_CharInfo[i].alignment = Alg_Lever0;               //字母对齐方式
                            list_CharInfo[i].height = (short)sizeF.Height;
                            if (list_CharInfo[i].doubleChar > 0)
                            {
                                list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = CharInsLetter;         //字间距
                            }
                            else
                            {
                                SizeF singleSizeF;
                                if (text[i] == ' ')
                                    singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Lever0, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                else
                                    singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Lever0, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = InsLetter;     //字间距
                            }
                        }
                        break;
                    case 1:
                        linStyle = Get_FontStyleModel(Fnt_Lever1);
                        sizeF = TextRenderer.MeasureText(g, "字", Fnt_Lever1, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                        InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                        for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                        {
                            list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                            list_CharInfo[i].hide = false;
                            list_CharInfo[i].idx_Fnt = sbComparison;                   //字体索引 详情见DrawText方法
                            list_CharInfo[i].alignment = Alg_Lever1;               //字母对齐方式
                            list_CharInfo[i].height = (short)sizeF.Height;
                            if (list_CharInfo[i].doubleChar > 0)
                            {
                                list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = CharInsLetter;         //字间距
                            }
                            else
                            {
                                SizeF singleSizeF;
                                if (text[i] == ' ')
                                    singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Lever1, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                else
                                    singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Lever1, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = InsLetter;     //字间距
                            }
                        }
                        break;
                    case 2:
                        linStyle = Get_FontStyleModel(Fnt_Lever2);
                        sizeF = TextRenderer.MeasureText(g, "字", Fnt_Lever2, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        CharInsLetter = (short)(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                        InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                        for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                        {
                            list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                            list_CharInfo[i].hide = false;
                            list_CharInfo[i].idx_Fnt = sbComparison;                   //字体索引 详情见DrawText方法
                            list_CharInfo[i].alignment = Alg_Lever2;               //字母对齐方式
                            list_CharInfo[i].height = (short)sizeF.Height;
                            if (list_CharInfo[i].doubleChar > 0)
                            {
                                list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = CharInsLetter;         //字间距
                            }
                            else
                            {
                                SizeF singleSizeF;
                                if (text[i] == ' ')
                                    singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Lever2, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                else
                                    singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Lever2, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = InsLetter;     //字间距
                            }
                        }
                        break;
                    case 3:
                        linStyle = Get_FontStyleModel(Fnt_Lever3);
                        sizeF = TextRenderer.MeasureText(g, "字", Fnt_Lever3, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                        InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                        for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                        {
                            list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                            list_CharInfo[i].hide = false;
                            list_CharInfo[i].idx_Fnt = sbComparison;                   //字体索引 详情见DrawText方法
                            list_CharInfo[i].alignment = Alg_Lever3;               //字母对齐方式
                            list_CharInfo[i].height = (short)sizeF.Height;
                            if (list_CharInfo[i].doubleChar > 0)
                            {
                                list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = CharInsLetter;         //字间距
                            }
                            else
                            {
                                SizeF singleSizeF;
                                if (text[i] == ' ')
                                    singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Lever3, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                else
                                    singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Lever3, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = InsLetter;     //字间距
                            }
                        }
                        break;
                    case 4:
                        linStyle = Get_FontStyleModel(Fnt_Lever4);
                        sizeF = TextRenderer.MeasureText(g, "字", Fnt_Lever4, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                        InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                        for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                        {
                            list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                            list_CharInfo[i].hide = false;
                            list_CharInfo[i].idx_Fnt = sbComparison;                   //字体索引 详情见DrawText方法
                            list_CharInfo[i].alignment = Alg_Lever4;               //字母对齐方式
                            list_CharInfo[i].height = (short)sizeF.Height;
                            if (list_CharInfo[i].doubleChar > 0)
                            {
                                list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = CharInsLetter;         //字间距
                            }
                            else
                            {
                                SizeF singleSizeF;
                                if (text[i] == ' ')
                                    singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Lever4, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                else
                                    singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Lever4, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = InsLetter;     //字间距
                            }
                        }
                        break;
                    case 5:
                        linStyle = Get_FontStyleModel(Fnt_Lever5);
                        sizeF = TextRenderer.MeasureText(g, "字", Fnt_Lever5, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                        InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                        for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                        {
                            list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                            list_CharInfo[i].hide = false;
                            list_CharInfo[i].idx_Fnt = sbComparison;                   //字体索引 详情见DrawText方法
                            list_CharInfo[i].alignment = Alg_Lever5;               //字母对齐方式
                            list_CharInfo[i].height = (short)sizeF.Height;
                            if (list_CharInfo[i].doubleChar > 0)
                            {
                                list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = CharInsLetter;         //字间距
                            }
                            else
                            {
                                SizeF singleSizeF;
                                if (text[i] == ' ')
                                    singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Lever5, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                else
                                    singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Lever5, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = InsLetter;     //字间距
                            }
                        }
                        break;
                    case -3:
                        linStyle = Get_FontStyleModel(Fnt_Lever6);
                        sizeF = TextRenderer.MeasureText(g, "字", Fnt_Lever6, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
                        InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
                        for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                        {
                            list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                            list_CharInfo[i].hide = false;
                            list_CharInfo[i].idx_Fnt = sbComparison;                   //字体索引 详情见DrawText方法
                            list_CharInfo[i].alignment = Alg_Lever6;               //字母对齐方式
                            list_CharInfo[i].height = (short)sizeF.Height;
                            if (list_CharInfo[i].doubleChar > 0)
                            {
                                list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = CharInsLetter;         //字间距
                            }
                            else
                            {
                                SizeF singleSizeF;
                                if (text[i] == ' ')
                                    singleSizeF = TextRenderer.MeasureText(g, "x", Fnt_Lever6, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                else
                                    singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_Lever6, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                                list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                                list_CharInfo[i].ins = InsLetter;     //字间距
                            }
                        }
                        break;

                }
                // Hides the first TitleFlag.Length + 1 chars of the match, which are the flag and
                // the level digit when the flag opens the match. With a two-char flag at the
                // start, chars 0 to 2 are hidden.
                for (int j = matches[I].Index; j < matches[I].Index + TitleFlag.Length + 1; j++)
                {
                    list_CharInfo[j].hide = true;
                }
            }
            #endregion

            #region 具体内容标记字符
            //文章内容标记
            linStyle = Get_FontStyleModel(Fnt_MemoFlag);
            // pattern_Flag matches get font index 10 and Fnt_MemoFlag metrics on every char;
            // because this runs after the titles, it replaces a title's font for those chars but
            // leaves their hide state alone.
            matches = Regex.Matches(text, pattern_Flag);
            sizeF = TextRenderer.MeasureText(g, "字", Fnt_MemoFlag, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
            CharInsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1));  //字母特殊赋值：行间距
            InsLetter = (short)Math.Ceiling(sizeF.Width * (CharSpace - 1) / 2);  //字母特殊赋值：字间距
            for (int I = 0; I < matches.Count; I++)
            {
                for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                {
                    list_CharInfo[i].idx_Fnt = 10;      //字体索引 详情见DrawText方法
                    list_CharInfo[i].idx_Style = linStyle;              //样式模式索引
                    list_CharInfo[i].height = (short)sizeF.Height;
                    if (list_CharInfo[i].doubleChar > 0)
                    {
                        list_CharInfo[i].width = (short)sizeF.Width;    //字宽度值
                        list_CharInfo[i].ins = CharInsLetter;     //字间距
                    }
                    else
                    {
                        SizeF singleSizeF = TextRenderer.MeasureText(g, text[i].ToString(), Fnt_MemoFlag, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        list_CharInfo[i].width = (short)singleSizeF.Width;    //字宽度值
                        list_CharInfo[i].ins = InsLetter;     //字间距
                    }
                }
            }

            //内容标记不可处理字符（为方便处理，这部分内容字符处理需放在最后）
            string[] unEffectivePatterns = new string[]
            {
                "([A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+(\\.{1}|'{1}))+[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+|\\-*[1-9][0-9]*°[1-9][0-9]+'{1}[1-9][0-9]*\\\"\\-[1-9][0-9]*[d][1-9][0-9]*[m][0-9]+[s]|\\-[1-9][0-9]*°[1-9][0-9]*\\.[0-9]+'\\-[1-9][0-9]*[d][1-9][0-9]*\\.[0-9]+[m]|\\-[1-9][0-9]\\.[1-9][0-9]*°\\-[1-9][0-9]*\\.[1-9][0-9]*[d]|[1-9][0-9]*°N,[1-9][0-9]*°'*[E]|(am|AM|pm|PM)*[0-9]{2}:[0-9]{2}:[0-9]{2}(am|AM|pm|PM)*",
                "([0-9]\\.{1}[0-9]*)|([0-9]\\+{1}[0-9]*)|([0-9]/{1}[0-9]*)|([0-9]\\*{1}[0-9]*)|([0-9]\\-{1}[0-9]*)",
                "\\p{Sc}"
            };
            // Exempt tokens: letter words with internal dots or apostrophes, several
            // degree-coordinate and clock-time forms, a digit followed by . + / * or -, and
            // currency symbols. Their model index becomes -1, overriding levels 1 and 2. In
            // "don't" the apostrophe got level 2 earlier and ends as -1; in "$5" the '$' from
            // level 1 ends as -1.
            foreach (string unEffectivePattern in unEffectivePatterns)
            {
                matches = Regex.Matches(text, unEffectivePattern);
                for (int I = 0; I < matches.Count; I++)
                {
                    for (int i = matches[I].Index; i < matches[I].Index + matches[I].Length; i++)
                    {
                        // Only idx_Model changes, so widths and fonts set above stay; the pass
                        // comes after every punctuation and markup pass that sets model indexes,
                        // so those cannot undo it.
                        list_CharInfo[i].idx_Model = -1; //小模式索引
                    }
                }
            }
            #endregion

            //换行符处理
            for (int i = 0; i < text.Length; i++)
            {
                // A '\n' takes no width, no spacing and no style, whatever the line-break and
                // markup passes gave it. The char after it gets model index 0, even if the exempt
                // pass set -1, so the first char of each following line is never level 1, 2 or -1.
                if (text[i] == '\n')
                {
                    list_CharInfo[i].width = 0;//字宽度值
                    list_CharInfo[i].ins = 0;//字间距
                    list_CharInfo[i].idx_Style = 0;              //样式模式索引
                    if (i + 1 < text.Length)
                        list_CharInfo[i + 1].idx_Model = 0; //小模式索引
                }
                // Every hidden char collapses to zero width and zero spacing; the hide flag itself
                // stays set, so later code can still tell hidden chars apart.
                if (list_CharInfo[i].hide)
                {
                    list_CharInfo[i].width = 0;//字宽度值
                    list_CharInfo[i].ins = 0;//字间距
                }
            }

            //对于隐藏状态的字符进行处理
            for (int i = 0; i < list_CharInfo.Count; i++)
            {
                // A high surrogate zeroes the width and spacing of the low half after it, so the
                // pair occupies only the high half's width. This reads i + 1 and relies on each
                // high surrogate in the text being followed by another char.
                if (list_CharInfo[i].byteInfo == 1)
                {
                    list_CharInfo[i + 1].width = 0;//字宽度值
                    list_CharInfo[i + 1].ins = 0;//字间距
                }
                else if (list_CharInfo[i].hide)
                {
                    // A hidden high surrogate skips this branch, but the previous loop has already
                    // zeroed it.
                    list_CharInfo[i].width = 0;//字宽度值
                    list_CharInfo[i].ins = 0;//字间距
                }
            }
            // Every MeasureText call is done by this point, so the Graphics can be released.
            g.Dispose();
            // The caller receives exactly text.Length records, in text order.
            return list_CharInfo;
        }
    }
}
