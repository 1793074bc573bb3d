/*
 * Builds the per-character layout records for one run of edited text. For each character of str,
 * it writes font slot, style code, width, height, spacing, visibility and a punctuation class into
 * Lst_CharInfo_Text, starting at offset. Line_Edit_Updata first resets every record to the plain
 * edit font, then runs a fixed sequence of regular-expression passes over str. Each pass
 * overwrites the fields of the characters it matches, so a later pass wins over an earlier one:
 * inline markup and brackets first, then summary lines, title lines and memo flags, then some
 * punctuation classes are cleared again. A final sweep zeroes the width and spacing of hidden
 * characters, line feeds and the second half of surrogate pairs.
 */
using ChaseWord;
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord.TextRich
{
    public partial class TextRich : Control
    {
        /// <summary>
        /// 行编辑模式 更新信息
        /// </summary>
        /// <param name="str"></param>
        /// <param name="offset"></param>
        public void Line_Edit_Updata(string str, int offset)
        {
            // len and space hold the spacing derived from the width of "字" in whichever font the
            // current pass uses. They are reused and overwritten by almost every later pass, so
            // each pass must recompute them from its own font before reading them. Otherwise it
            // would inherit the values, or even a measured character width, left by the previous
            // pass. Matching always reads str, while measuring reads this.Text at the same shifted
            // index, so str must equal the slice of Text that starts at offset.
            Int16 len;//初始空格键长度
			Int16 space;//初始标点间隔
            Byte style;
            MatchCollection matches;//匹配处理
			// A single Graphics object serves every TextRenderer measurement in this method and is
			// disposed only at the very end, so no early return may be added between here and the
			// Dispose call.
			System.Drawing.Graphics graphics = this.CreateGraphics();
			// The box of the full-width sample "字" in the edit font sets the reference cell: its
			// width W is the width given to full-width characters, and its height becomes the
			// default height of every record. The max-by-max bound together with NoClipping lets
			// the measurement report the full size rather than a clipped one.
			Size size = Size.Round(TextRenderer.MeasureText(graphics, "字", Fnt_Edit, new Size(max, max), TextFormatFlags.NoClipping));
            Size charSize;
            // The style code for the plain edit font is taken once here and written into every
            // record during the reset loop. Several later passes replace it with the code of their
            // own font.
            style = Get_FontStyleModel(this.Fnt_Edit);
            // The reset loop clears every record in the range so that nothing from an earlier
            // layout survives. Font slot 7, class -1, zero width and the edit-font height are the
            // defaults that later passes selectively overwrite. The position and line fields are
            // only reset in this method and never assigned afterwards.
            for (int i = 0;i < str.Length; i++)
            {
                this.Lst_CharInfo_Text[i + offset].byteInfo = 0;
                this.Lst_CharInfo_Text[i + offset].doubleChar = 0;
                this.Lst_CharInfo_Text[i + offset].idx_Model = -1;
                this.Lst_CharInfo_Text[i + offset].idx_Fnt = 7;
                this.Lst_CharInfo_Text[i + offset].idx_Style = style;
                this.Lst_CharInfo_Text[i + offset].hide = false;
                this.Lst_CharInfo_Text[i + offset].idx_PosX = 0;
                this.Lst_CharInfo_Text[i + offset].idx_PosY = 0;
                this.Lst_CharInfo_Text[i + offset].width = 0;
                this.Lst_CharInfo_Text[i + offset].height = (Int16)size.Height;
                this.Lst_CharInfo_Text[i + offset].ins = 0;
                this.Lst_CharInfo_Text[i + offset].line = -1;
                this.Lst_CharInfo_Text[i + offset].isSelect = false;
                this.Lst_CharInfo_Text[i + offset].alignment = Alg_Main_Edit;
                // Surrogate pairs are tagged first because later passes size any record with
                // doubleChar greater than zero as a full cell. byteInfo 1 marks the high half and
                // byteInfo 2 the low half. The final loop uses byteInfo 1 to collapse the low half
                // that follows to zero width, so the pair occupies one cell.
                if (Char.IsHighSurrogate(str[i]))
                {
                    this.Lst_CharInfo_Text[i + offset].byteInfo = 1;
                    this.Lst_CharInfo_Text[i + offset].doubleChar = 1;
                }
                else
                {
                    if (Char.IsLowSurrogate(str[i]))
                    {
                        this.Lst_CharInfo_Text[i + offset].byteInfo = 2;
                        this.Lst_CharInfo_Text[i + offset].doubleChar = 1;
                    }
                }

            }
            // len is the whole extra spacing for a full-width cell and space is half of it, both
            // rounded up. For example, with W = 16 and CharSpace = 1.5, len = ceil(16 × 0.5) = 8
            // and space = ceil(4) = 4. With CharSpace = 1 both are 0. Full-width characters
            // receive len and narrow characters receive space throughout the method.
            len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
            space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
            // Every character inside a bonusWordParttern match is treated as a full-width cell:
            // doubleChar becomes 1, width becomes W and spacing becomes len, and its punctuation
            // class is set to 0. Because doubleChar is now 1, later font passes will also size
            // these characters as full cells of their own font.
            matches = Regex.Matches(str, bonusWordParttern, RegexOptions.Multiline);
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].doubleChar = 1;
                    this.Lst_CharInfo_Text[j].idx_Model = 0;
                    this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                    this.Lst_CharInfo_Text[j].ins = len;
                }
            }
            // Runs of '|' are sized from the measured box of '|' itself, for both width and
            // height, and get the half spacing. doubleChar is forced back to 0 here, so a '|' also
            // matched by the bonus pattern above ends up as a narrow character.
            matches = Regex.Matches(str, "\\|+", RegexOptions.Multiline);//|-竖线专用字体
            charSize = Size.Round(TextRenderer.MeasureText(graphics, "|", this.Fnt_Edit, new Size(max, max), TextFormatFlags.NoClipping));//作为竖线的尺寸标准
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].doubleChar = 0;
                    this.Lst_CharInfo_Text[j].idx_Model = 0;
                    this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                    this.Lst_CharInfo_Text[j].height = (Int16)charSize.Height;
                    this.Lst_CharInfo_Text[j].ins = space;
                }
            }
            // Each lst_EastChars entry supplies a set of characters (charList) and one fixed width
            // (charWidth). Every occurrence of any character in the set gets that width and the
            // half spacing. Entries are applied in list order, so a character listed in two
            // entries keeps the width of the later one.
            if (this.lst_EastChars.Count > 0)
            {
                for (int j = 0; j < this.lst_EastChars.Count; j++)
                {
                    // Regex.Escape is applied so that characters such as '.', '\' or '^' inside
                    // charList are matched literally within the one-character class rather than
                    // acting as regex syntax.
                    string charexpression = "[" + Regex.Escape(this.lst_EastChars[j].charList) + "]{1}";//只匹配列表中的字符
                    matches = Regex.Matches(str, charexpression, RegexOptions.Multiline);
                    for (int i = 0; i < matches.Count; i++)
                    {
                        for (int k = matches[i].Index + offset; k < matches[i].Index + matches[i].Length + offset; k++)
                        {
                            this.Lst_CharInfo_Text[k].width = this.lst_EastChars[j].charWidth;
                            this.Lst_CharInfo_Text[k].ins = space;
                        }
                    }
                }
            }
            // Spaces are not measured on their own. Every ' ' takes the width of "x" in the edit
            // font, class 0 and the half spacing, which also overrides any width set for a space
            // by the earlier passes.
            Int16 spaceWidth = (Int16)TextRenderer.MeasureText(graphics,"x",this.Fnt_Edit, new Size(max, max), TextFormatFlags.NoClipping).Width;
            for (int i=0;i< str.Length; i++)
            {
                if (str[i] == ' ')
                {
                    this.Lst_CharInfo_Text[i + offset].idx_Model = 0;
                    this.Lst_CharInfo_Text[i + offset].width = spaceWidth;
                    this.Lst_CharInfo_Text[i + offset].ins = space;
                }
            }
            // Fallback sizing covers any character whose width is still 0 after the bonus, pipe,
            // east-list and space passes. Such a character is measured on its own from this.Text
            // in the edit font and gets the half spacing and the reference height. Line feeds are
            // measured here too, but the final sweep zeroes them again.
            for (int i=0; i<str.Length; i++)
            {
                if (this.Lst_CharInfo_Text[i + offset].width == 0)
                {
                    charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[i + offset].ToString(), this.Fnt_Edit, new Size(max, max), TextFormatFlags.NoClipping));
                    this.Lst_CharInfo_Text[i + offset].width = (Int16)charSize.Width;
                    this.Lst_CharInfo_Text[i + offset].height = (Int16)size.Height;
                    this.Lst_CharInfo_Text[i + offset].ins = space;
                }
            }
            // Class 1 is given to runs of characters from the opening-side set: opening brackets
            // and quotes in half- and full-width forms, currency signs and symbols such as '#',
            // '@', '^' and '&'. The class is written per character across the whole run.
            matches = Regex.Matches(str, "[#\\$\\(\\[\\{£¥\\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^&＆»＜<／/\\\\＼～〜､＿„〟]+", RegexOptions.Multiline);
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Model = 1;
                }
            }
            // Class 2 is given to runs from the closing-side set: closing brackets and quotes,
            // commas, periods, colons, question and exclamation marks, and arithmetic signs. A
            // character present in both sets, such as '/', ends with class 2 because this pass
            // runs after the class 1 pass.
            matches = Regex.Matches(str, "[!%\\),\\.:：;>?\\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\\*＊\\/＋\\+\\-－]+", RegexOptions.Multiline);
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Model = 2;
                }
            }
            //处理粗体情况
            matches = Regex.Matches(str, "\\*{2}[^ |^\\*].*?\\*{2}|\\*{1}[^ |^\\*].*?\\*{1}");
            // Asterisk emphasis is handled here. The pattern prefers a "**…**" span and otherwise
            // takes a "*…*" span, and in either case the first inner character may not be a space,
            // '|', '^' or '*'. The lazy ".*?" stops at the nearest closing marker. Both outermost
            // markers are always hidden, the opening one gets class 1 and the closing one class 2,
            // whichever form matched.
            for (int i = 0; i < matches.Count; i++)
            {
                this.Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                // Only the double-asterisk alternative can produce a value beginning with "**",
                // and such a match is at least five characters long. For example, "**ab**" has
                // Index 0 and Length 6, so the inner characters are 2 and 3 and the second pair of
                // markers sits at 1 and 4.
                if (matches[i].Value.StartsWith("**") && matches[i].Length > 3)
                {
                    for (int j = matches[i].Index + 2 + offset; j < matches[i].Index + matches[i].Length -2 + offset; j++)
                    {
                        this.Lst_CharInfo_Text[j].idx_Fnt = 11;
                        // Double-asterisk content is given font slot 11 and is sized with
                        // Fnt_Italic. The "字" cell and its spacing are recomputed from that font
                        // on every iteration, so len is fresh even after the previous iteration
                        // borrowed it.
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Italic, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        // Inside every font pass, characters already flagged as full width
                        // (surrogates and bonus matches) get the font's "字" cell width and the
                        // full spacing len. All other characters are measured one by one in that
                        // font and get the half spacing.
                        if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                        {
                            this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                            this.Lst_CharInfo_Text[j].ins = len;
                        }
                        else
                        {
                            // len is borrowed here to hold the single character's measured width.
                            // This works only because every later reader of len recomputes it from
                            // a font first.
                            len = (Int16)TextRenderer.MeasureText(graphics,this.Text[j].ToString(), this.Fnt_Italic, new Size(max, max), TextFormatFlags.NoClipping).Width;
                            this.Lst_CharInfo_Text[j].width = len;
                            this.Lst_CharInfo_Text[j].ins = space;
                        }
                    }
                    // The inner pair of markers is hidden as well and classed 1 and 2. For
                    // "**ab**", positions 0, 1, 4 and 5 end up hidden, leaving only "ab" with a
                    // width after the final sweep.
                    this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                    this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                    this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                    this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                }
                else
                {
                    // Single-asterisk content is given font slot 12 and is sized with Fnt_Bold.
                    // For "*ab*" (Index 0, Length 4), positions 0 and 3 are hidden markers and
                    // positions 1 and 2 are restyled.
                    for (int j = matches[i].Index + 1 + offset; j < matches[i].Index + matches[i].Length - 1 + offset; j++)
                    {
                        this.Lst_CharInfo_Text[j].idx_Fnt = 12;
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Bold, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                        {
                            this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                            this.Lst_CharInfo_Text[j].ins = len;
                        }
                        else
                        {
                            len = (Int16)TextRenderer.MeasureText(graphics,this.Text[j].ToString(), this.Fnt_Bold, new Size(max, max), TextFormatFlags.NoClipping).Width;
                            this.Lst_CharInfo_Text[j].width = len;
                            this.Lst_CharInfo_Text[j].ins = space;
                        }
                    }
                }
            }
            // Underscore spans "_…_" follow the same scheme with font slot 13 and Fnt_ItalicBold.
            // The first inner character may not be a space, '|', '^' or '_'. For "_ab_", positions
            // 0 and 3 are hidden and classed 1 and 2, and positions 1 and 2 are re-measured.
            matches = Regex.Matches(str, "_{1}[^ |^_].*?_{1}");
            for (int i = 0; i < matches.Count; i++)
            {
                this.Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                for (int j = matches[i].Index + 1 + offset; j < matches[i].Index + matches[i].Length - 1 + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Fnt = 13;
                    size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_ItalicBold, new Size(max, max), TextFormatFlags.NoClipping));
                    len = (Int16)Math.Ceiling(size.Width * (CharSpace - 1));
                    space = (Int16)Math.Ceiling(size.Width * (CharSpace - 1) / 2);
                    if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                        this.Lst_CharInfo_Text[j].ins = len;
                    }
                    else
                    {
                        len = (Int16)TextRenderer.MeasureText(graphics,this.Text[j].ToString(), this.Fnt_ItalicBold, new Size(max, max), TextFormatFlags.NoClipping).Width;
                        this.Lst_CharInfo_Text[j].width = len;
                        this.Lst_CharInfo_Text[j].ins = space;
                    }
                }
            }
            //处理摘要情况
            style = Get_FontStyleModel(this.Fnt_Edit_Sec);
            // Double-slash spans "//…//" restyle the whole match, markers included, with font slot
            // 20 and the style and height of Fnt_Edit_Sec. The four marker characters are then
            // hidden. For "//ab//" (Length 6), positions 0, 1, 4 and 5 are hidden and the opening
            // and closing pairs are classed 1 and 2.
            matches = Regex.Matches(str, "/{2}[^ |^/].*?/{2}");
            // Unlike the asterisk passes, the reference cell and spacing are measured once before
            // the loop, because every character of every match uses the same font.
            size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Edit_Sec, new Size(max, max), TextFormatFlags.NoClipping));
            len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
            space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
            for (int i = 0; i < matches.Count; i++)
            {
                this.Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Fnt = 20;
                    this.Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                    this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                    if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                        this.Lst_CharInfo_Text[j].ins = (Int16)len;
                    }
                    else
                    {
                        charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Edit_Sec, new Size(max, max), TextFormatFlags.NoClipping));
                        this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                        this.Lst_CharInfo_Text[j].ins = (Int16)space;
                    }
                }
            }
            // Double-equals spans "==…==" hide their four marker characters and change only the
            // style code of the inner characters, leaving font slot and sizes as earlier passes
            // left them.
            matches = Regex.Matches(str, "={2}[^ |^=].*?={2}");
            for (int i = 0; i < matches.Count; i++)
            {
                //最多4个符号
                this.Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                for (int j = matches[i].Index + 2 + offset; j < matches[i].Index + matches[i].Length - 2 + offset; j++)
                {
                    // A style code below 2 or at least 20 is raised by 2: for example 0 → 2, 1 → 3
                    // and 20 → 22. Codes from 2 to 19 are left unchanged. The dash pass below runs
                    // later, so a plain character inside both kinds of span goes 0 → 2 here and
                    // then 2 → 3 there.
                    if (this.Lst_CharInfo_Text[j].idx_Style < 2 || this.Lst_CharInfo_Text[j].idx_Style >= 20)
                    {
                        this.Lst_CharInfo_Text[j].idx_Style += 2;
                    }
                    else
                    {
                        if (this.Lst_CharInfo_Text[j].idx_Style == 0)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = 2;
                        }
                    }
                }
            }
            //处理引用情况
            style = Get_FontStyleModel(this.Fnt_Ref);
            // Reference spans in 【…】 use .NET balancing groups. Each match is an outermost bracket
            // pair whose inner brackets are balanced, and it never crosses a line break. For
            // example, "【a【b】c】" is one match of length 7, so the nested pair is styled with its
            // outer span. Every character of the match gets font slot 9 and the style and height
            // of Fnt_Ref.
            matches = Regex.Matches(str, @"【(?>[^【】\r\n]+|【(?<Open>)|】(?<-Open>))*(?(Open)(?!))】");
            // The Fnt_Ref cell, len and space computed here are shared unchanged by the three
            // bracket passes that follow (【】, [] and ［］), so those passes must stay directly after
            // this measurement.
            size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Ref, new Size(max, max), TextFormatFlags.NoClipping));
            len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
            space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Fnt = 9;
                    Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                    this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                    if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                        this.Lst_CharInfo_Text[j].ins = len;
                    }
                    else
                    {
                        charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Ref, new Size(max, max), TextFormatFlags.NoClipping));
                        this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                        this.Lst_CharInfo_Text[j].ins = space;
                    }
                }
            }
            // ASCII square brackets are handled exactly like 【】, with the same slot 9, style and
            // sizes. A span nested inside an already matched 【】 span simply rewrites the same
            // values.
            matches = Regex.Matches(str, @"\[(?>[^\[\]\r\n]+|\[(?<Open>)|\](?<-Open>))*(?(Open)(?!))\]");
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Fnt = 9;
                    Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                    this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                    if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                        this.Lst_CharInfo_Text[j].ins = len;
                    }
                    else
                    {
                        charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Ref, new Size(max, max), TextFormatFlags.NoClipping));
                        this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                        this.Lst_CharInfo_Text[j].ins = space;
                    }
                }
            }
            // Full-width square brackets ［…］ repeat the same treatment with slot 9 and the Fnt_Ref
            // measurements.
            matches = Regex.Matches(str, @"［(?>[^［］\r\n]+|［(?<Open>)|］(?<-Open>))*(?(Open)(?!))］");
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Fnt = 9;
                    Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                    this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                    if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                        this.Lst_CharInfo_Text[j].ins = len;
                    }
                    else
                    {
                        charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Ref, new Size(max, max), TextFormatFlags.NoClipping));
                        this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                        this.Lst_CharInfo_Text[j].ins = space;
                    }
                }
            }
            //处理书名号情况
            style = Get_FontStyleModel(this.Fnt_Book);
            // Book-title spans in 《…》 use the same balancing-group pattern. Their font choice
            // depends on the slots written by the reference passes, so this pass must run after
            // those passes.
            matches = Regex.Matches(str, @"《(?>[^《》\r\n]+|《(?<Open>)|》(?<-Open>))*(?(Open)(?!))》");
            size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Book, new Size(max, max), TextFormatFlags.NoClipping));
            len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
            space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
            // size_A is the "字" box in Fnt_Book_A. Its height and width size the alternate slot-19
            // form chosen below.
            System.Drawing.Size  size_A = TextRenderer.MeasureText(graphics, "字", this.Fnt_Book_A, new Size(max, max), TextFormatFlags.NoClipping);
            Int16 len_A = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
            Int16 space_A = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
            // A title span takes alternate slot 19 with Fnt_Book_A in two cases: the character
            // before it and the character after it both have slot 9, or the character before it
            // already has slot 19. The Index + offset > 0 test keeps the lookup from reading
            // before the first record. For example, in "【a《b》c】" the reference pass gives 'a' and
            // 'c' slot 9, so 《b》 becomes slot 19, and a second title written directly after it
            // also becomes 19.
            for (int i = 0; i < matches.Count; i++)
            {
                //如果存在即在元素使用"《"，右侧不为"》"的时候，调整字典字体，否则调整为为书名号字体
                if (matches[i].Index + offset > 0 && ((this.Lst_CharInfo_Text[matches[i].Index - 1 + offset].idx_Fnt == 9 && this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length + offset].idx_Fnt == 9) || this.Lst_CharInfo_Text[matches[i].Index - 1 + offset].idx_Fnt == 19))//拥有书名号的情况下,那么前一个字符[+1]==9
                {
                    // The continue after the slot-19 loop skips the default slot-8 loop, so each
                    // match is styled exactly once.
                    for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                    {
                        this.Lst_CharInfo_Text[j].idx_Fnt = 19;
                        Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                        this.Lst_CharInfo_Text[j].height = (Int16)size_A.Height;
                        if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                        {
                            this.Lst_CharInfo_Text[j].width = (Int16)size_A.Width;
                            this.Lst_CharInfo_Text[j].ins = len_A;
                        }
                        else
                        {
                            charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Book_A, new Size(max, max), TextFormatFlags.NoClipping));
                            this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                            this.Lst_CharInfo_Text[j].ins = space_A;
                        }
                    }
                    continue;
                }
                // Any title span not in one of those cases gets slot 8 with the Fnt_Book style,
                // height and spacing.
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Fnt = 8;//书名号
                    Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                    this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                    if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                        this.Lst_CharInfo_Text[j].ins = len;
                    }
                    else
                    {
                        charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Book, new Size(max, max), TextFormatFlags.NoClipping));
                        this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                        this.Lst_CharInfo_Text[j].ins = space;
                    }
                }
            }
            // Angle-bracket spans <…> repeat the book-title rule. Because this pass runs after the
            // 《》 pass, a <…> written directly after a slot-19 《…》 span also takes slot 19.
            matches = Regex.Matches(str, @"\<(?>[^<>\r\n]+|\<(?<Open>)|\>(?<-Open>))*(?(Open)(?!))\>");
            for (int i = 0; i < matches.Count; i++)
            {
                //如果存在即在元素使用"《"，右侧不为"》"的时候，调整字典字体，否则调整为为书名号字体
                if (matches[i].Index + offset > 0 && ((this.Lst_CharInfo_Text[matches[i].Index - 1 + offset].idx_Fnt == 9 && this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length + offset].idx_Fnt == 9) || this.Lst_CharInfo_Text[matches[i].Index - 1 + offset].idx_Fnt == 19))//拥有书名号的情况下,那么前一个字符[+1]==9
                {
                    for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                    {
                        this.Lst_CharInfo_Text[j].idx_Fnt = 19;
                        Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                        this.Lst_CharInfo_Text[j].height = (Int16)size_A.Height;
                        if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                        {
                            this.Lst_CharInfo_Text[j].width = (Int16)size_A.Width;
                            this.Lst_CharInfo_Text[j].ins = len_A;
                        }
                        else
                        {
                            charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Book_A, new Size(max, max), TextFormatFlags.NoClipping));
                            this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                            this.Lst_CharInfo_Text[j].ins = space_A;
                        }
                    }
                    continue;
                }
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Fnt = 8;
                    Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                    this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                    if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                        this.Lst_CharInfo_Text[j].ins = len;
                    }
                    else
                    {
                        charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Book, new Size(max, max), TextFormatFlags.NoClipping));
                        this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                        this.Lst_CharInfo_Text[j].ins = space;
                    }
                }
            }
            // Guillemet spans open with » and close with «, in that order. They take slot 19 or
            // slot 8 by the same neighbour rule.
            matches = Regex.Matches(str, @"»(?>[^»«\r\n]+|»(?<Open>)|«(?<-Open>))*(?(Open)(?!))«");
            for (int i = 0; i < matches.Count; i++)
            {
                //如果存在即在元素使用"《"，右侧不为"》"的时候，调整字典字体，否则调整为为书名号字体
                if (matches[i].Index + offset > 0 && ((this.Lst_CharInfo_Text[matches[i].Index - 1 + offset].idx_Fnt == 9 && this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length + offset].idx_Fnt == 9) || this.Lst_CharInfo_Text[matches[i].Index - 1 + offset].idx_Fnt == 19))//拥有书名号的情况下,那么前一个字符[+1]==9
                {
                    for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                    {
                        this.Lst_CharInfo_Text[j].idx_Fnt = 19;
                        Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                        this.Lst_CharInfo_Text[j].height = (Int16)size_A.Height;
                        if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                        {
                            this.Lst_CharInfo_Text[j].width = (Int16)size_A.Width;
                            this.Lst_CharInfo_Text[j].ins = len_A;
                        }
                        else
                        {
                            charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Book_A, new Size(max, max), TextFormatFlags.NoClipping));
                            this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                            this.Lst_CharInfo_Text[j].ins = space_A;
                        }
                    }
                    continue;
                }
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Fnt = 8;
                    Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                    this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                    if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                        this.Lst_CharInfo_Text[j].ins = len;
                    }
                    else
                    {
                        charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Book, new Size(max, max), TextFormatFlags.NoClipping));
                        this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                        this.Lst_CharInfo_Text[j].ins = space;
                    }
                }
            }
            // Single guillemet spans ‹…› are the last bracket kind given the slot-19 or slot-8
            // book-title treatment.
            matches = Regex.Matches(str, @"‹(?>[^‹›\r\n]+|‹(?<Open>)|›(?<-Open>))*(?(Open)(?!))›");
            for (int i = 0; i < matches.Count; i++)
            {
                //如果存在即在元素使用"《"，右侧不为"》"的时候，调整字典字体，否则调整为为书名号字体
                if (matches[i].Index + offset > 0 && ((this.Lst_CharInfo_Text[matches[i].Index - 1 + offset].idx_Fnt == 9 && this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length + offset].idx_Fnt == 9) || this.Lst_CharInfo_Text[matches[i].Index - 1 + offset].idx_Fnt == 19))//拥有书名号的情况下,那么前一个字符[+1]==9
                {
                    for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                    {
                        this.Lst_CharInfo_Text[j].idx_Fnt = 19;
                        Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                        this.Lst_CharInfo_Text[j].height = (Int16)size_A.Height;
                        if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                        {
                            this.Lst_CharInfo_Text[j].width = (Int16)size_A.Width;
                            this.Lst_CharInfo_Text[j].ins = len_A;
                        }
                        else
                        {
                            charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Book_A, new Size(max, max), TextFormatFlags.NoClipping));
                            this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                            this.Lst_CharInfo_Text[j].ins = space_A;
                        }
                    }
                    continue;
                }
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Fnt = 8;
                    Lst_CharInfo_Text[j].idx_Style = style;//字体风格
                    this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                    if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                        this.Lst_CharInfo_Text[j].ins = len;
                    }
                    else
                    {
                        charSize = Size.Round(TextRenderer.MeasureText(graphics,this.Text[j].ToString(), this.Fnt_Book, new Size(max, max), TextFormatFlags.NoClipping));
                        this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                        this.Lst_CharInfo_Text[j].ins = space;
                    }
                }
            }
            // Double-dash spans "--…--" hide their four markers and adjust only the style code of
            // the inner characters.
            matches = Regex.Matches(str, "\\-{2}[^ |^\\-].*?\\-{2}");
            for (int i = 0; i < matches.Count; i++)
            {
                //最多4个符号
                this.Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                for (int j = matches[i].Index + 2 + offset; j < matches[i].Index + matches[i].Length - 2 + offset; j++)
                {
                    // Codes 2 and 21 are raised by one to 3 and 22, and 0 becomes 1. Any other
                    // code is kept. This is how a character inside both an "==" span and a "--"
                    // span ends at 3 or 22.
                    if (this.Lst_CharInfo_Text[j].idx_Style == 2 || this.Lst_CharInfo_Text[j].idx_Style == 21)
                    {
                        this.Lst_CharInfo_Text[j].idx_Style++;
                    }
                    else
                    {
                        if (this.Lst_CharInfo_Text[j].idx_Style == 0)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = 1;
                        }
                    }
                }
            }
            // Double-tilde spans "~~…~~" hide their markers and set every inner style code to 7.
            // This overwrites any change made by the equals and dash passes.
            matches = Regex.Matches(str, "~{2}[^ |^~].*?~{2}");
            for (int i = 0; i < matches.Count; i++)
            {
                //最多4个符号
                this.Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                for (int j = matches[i].Index + 2 + offset; j < matches[i].Index + matches[i].Length - 2 + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Style = 7;
                }
            }
            // Double-backtick spans "``…``" hide their markers, set inner non-blank characters to
            // style 9 and reset whitespace characters to style 0. Trim returns an empty string for
            // a single whitespace character, so its length decides the branch.
            matches = Regex.Matches(str, "`{2}[^ |^`].*?`{2}");
            for (int i = 0; i < matches.Count; i++)
            {
                //最多4个符号
                this.Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                this.Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                this.Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                this.Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                for (int j = matches[i].Index + 2 + offset; j < matches[i].Index + matches[i].Length - 2 + offset; j++)
                {
                    if (this.Text[j].ToString().Trim().Length != 0)
                    {
                        this.Lst_CharInfo_Text[j].idx_Style = 9;
                    }
                    else
                    {
                        this.Lst_CharInfo_Text[j].idx_Style = 0;
                    }
                }
            }
            //处理段落情况 优先级最高
            matches = Regex.Matches(str, @"^.*_([1-5])\r*$", RegexOptions.Multiline);
            // A summary line is any line ending in an underscore and a digit from 1 to 5,
            // optionally followed by carriage returns. This pass and the title pass after it run
            // last among the styling passes. They rewrite style, font, alignment and sizes for the
            // whole line and reset hide to false, so markup markers inside such a line become
            // visible again.
            for (int i = 0; i < matches.Count; i++)
            {
                // The captured group can only hold a single digit from 1 to 5, so the conversion
                // always succeeds and exactly one case below runs.
                sbyte flg = Convert.ToSByte(matches[i].Groups[1].Value);
                switch (flg)
                {
                    // Each summary case uses its own font (Fnt_Summary1 to Fnt_Summary5) and
                    // alignment. The font slot is the level plus 13, so levels 1 to 5 map to slots
                    // 14 to 18. Spaces in these lines are sized by "x" in the level's font,
                    // full-width characters by its "字" cell, and all other characters
                    // individually.
                    case 1:
                        style = Get_FontStyleModel(this.Fnt_Summary1);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Summary1, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            // For example, a line ending "_3" has flg 3 and its characters get
                            // slot 16.
                            this.Lst_CharInfo_Text[j].idx_Fnt = (sbyte)(flg + 13);
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_summary1;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Summary1, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics,this.Text[j].ToString(), this.Fnt_Summary1, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                    // Level 2 repeats level 1 with Fnt_Summary2, Alg_summary2 and slot 15.
                    case 2:
                        style = Get_FontStyleModel(this.Fnt_Summary2);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Summary2, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = (sbyte)(flg + 13);
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_summary2;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Summary2, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Summary2, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                    // Level 3 uses Fnt_Summary3, Alg_summary3 and slot 16.
                    case 3:
                        style = Get_FontStyleModel(this.Fnt_Summary3);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Summary3, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = (sbyte)(flg + 13);
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_summary3;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Summary3, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Summary3, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                    // Level 4 uses Fnt_Summary4, Alg_summary4 and slot 17.
                    case 4:
                        style = Get_FontStyleModel(this.Fnt_Summary4);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Summary4, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = (sbyte)(flg + 13);
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_summary4;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Summary4, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Summary4, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                    // Level 5 uses Fnt_Summary5, Alg_summary5 and slot 18.
                    case 5:
                        style = Get_FontStyleModel(this.Fnt_Summary5);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Summary5, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = (sbyte)(flg + 13);
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_summary5;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Summary5, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics,this.Text[j].ToString(), this.Fnt_Summary5, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                }
                // After styling, the last two characters of the match are hidden. For a line
                // "Intro_2" with no trailing carriage return (Index 0, Length 7), these are
                // positions 5 and 6, the underscore and the digit.
                for (int j = matches[i].Index + matches[i].Length - 2 + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].hide = true;
                }
            }
            // Title lines are found with parttern_Title. Running after the summary pass, a line
            // matched by both ends with the title's font, style, alignment and sizes.
            matches = Regex.Matches(str, parttern_Title, RegexOptions.Multiline);
            //正则化处理段落情况
            for (int i = 0; i < matches.Count; i++)
            {
                // The level is the one character right after the first occurrence of TitleFlag in
                // the match. Convert.ToSByte throws a FormatException if that character is not a
                // digit, so parttern_Title must guarantee a digit there.
                sbyte flg = Convert.ToSByte(matches[i].Value.Substring(matches[i].Value.IndexOf(TitleFlag) + TitleFlag.Length, 1));
                switch (flg)
                {
                    // Title levels use the level number itself as the font slot, so levels 0 to 5
                    // take slots 0 to 5. Each case pairs Fnt_LeverN with Alg_LeverN and otherwise
                    // sizes characters exactly like the summary cases.
                    case 0:
                        style = Get_FontStyleModel(this.Fnt_Lever0);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Lever0, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = flg;
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_Lever0;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Lever0, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics,this.Text[j].ToString(), this.Fnt_Lever0, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                    // Level 1 uses Fnt_Lever1 and Alg_Lever1.
                    case 1:
                        style = Get_FontStyleModel(this.Fnt_Lever1);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Lever1, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = flg;
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_Lever1;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Lever1, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Lever1, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                    // Level 2 uses Fnt_Lever2 and Alg_Lever2.
                    case 2:
                        style = Get_FontStyleModel(this.Fnt_Lever2);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Lever2, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(size.Width * (CharSpace - 1));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = flg;
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_Lever2;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Lever2, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Lever2, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                    // Level 3 uses Fnt_Lever3 and Alg_Lever3.
                    case 3:
                        style = Get_FontStyleModel(this.Fnt_Lever3);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Lever3, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = flg;
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_Lever3;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Lever3, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Lever3, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                    // Level 4 uses Fnt_Lever4 and Alg_Lever4.
                    case 4:
                        style = Get_FontStyleModel(this.Fnt_Lever4);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Lever4, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = flg;
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_Lever4;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Lever4, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Lever4, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                    // Level 5 uses Fnt_Lever5 and Alg_Lever5.
                    case 5:
                        style = Get_FontStyleModel(this.Fnt_Lever5);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Lever5, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = flg;
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_Lever5;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Lever5, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Lever5, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                    // Value -3 is mapped to Fnt_Lever6 and Alg_Lever6 and is stored as slot -3. A
                    // value with no case leaves the records unstyled, but its prefix is still
                    // hidden by the loop below.
                    case -3:
                        style = Get_FontStyleModel(this.Fnt_Lever6);
                        size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_Lever6, new Size(max, max), TextFormatFlags.NoClipping));
                        len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
                        space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            this.Lst_CharInfo_Text[j].idx_Style = style;
                            this.Lst_CharInfo_Text[j].hide = false;
                            this.Lst_CharInfo_Text[j].idx_Fnt = flg;
                            this.Lst_CharInfo_Text[j].alignment = this.Alg_Lever6;
                            this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                            if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                            {
                                this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                                this.Lst_CharInfo_Text[j].ins = len;
                            }
                            else
                            {
                                if (this.Text[j] == ' ')
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, "x", this.Fnt_Lever6, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                else
                                {
                                    charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_Lever6, new Size(max, max), TextFormatFlags.NoClipping));
                                }
                                this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                                this.Lst_CharInfo_Text[j].ins = space;
                            }
                        }
                        break;
                }
                // The first TitleFlag.Length + 1 characters of the match are hidden, which covers
                // the flag and its digit when the flag opens the match. For example, with a
                // two-character flag, positions 0 to 2 of the match are hidden.
                for (int j = matches[i].Index + offset; j < matches[i].Index + TitleFlag.Length + 1 + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].hide = true;
                }
            }
            //正则化处理记录判断
            style = Get_FontStyleModel(this.Fnt_MemoFlag);
            // Memo-flag matches from pattern_Flag are searched without the Multiline option. They
            // get slot 10 and the style, height and sizes of Fnt_MemoFlag. Because this pass runs
            // after the title pass, it overrides font and sizes inside title lines but leaves
            // their alignment and hide flags as set.
            matches = Regex.Matches(str, pattern_Flag);
            size = Size.Round(TextRenderer.MeasureText(graphics, "字", this.Fnt_MemoFlag, new Size(max, max), TextFormatFlags.NoClipping));
            len = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1)));
            space = (Int16)(Math.Ceiling(size.Width * (CharSpace - 1) / 2));
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Fnt = 10;
                    Lst_CharInfo_Text[j].idx_Style = style;
                    this.Lst_CharInfo_Text[j].height = (Int16)size.Height;
                    if (this.Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        this.Lst_CharInfo_Text[j].width = (Int16)size.Width;
                        this.Lst_CharInfo_Text[j].ins = len;
                    }
                    else
                    {
                        charSize = Size.Round(TextRenderer.MeasureText(graphics, this.Text[j].ToString(), this.Fnt_MemoFlag, new Size(max, max), TextFormatFlags.NoClipping));
                        this.Lst_CharInfo_Text[j].width = (Int16)charSize.Width;
                        this.Lst_CharInfo_Text[j].ins = space;
                    }
                }
            }
            // Punctuation classes are cleared back to -1 where a mark sits inside a token rather
            // than beside text. This covers words joined by periods or apostrophes such as
            // "don't", several degree-minute-second coordinate forms, and clock times such as
            // "12:30:45" with an optional am or pm marker.
            matches = Regex.Matches(str, "([A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+(\\.{1}|\'{1}))+[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+|\\-*[1-9][0-9]*°[1-9][0-9]+'{1}[1-9][0-9]*\"\\-[1-9][0-9]*[d][1-9][0-9]*[m][0-9]+[s]|\\-[1-9][0-9]*°[1-9][0-9]*\\.[0-9]+'\\-[1-9][0-9]*[d][1-9][0-9]*\\.[0-9]+[m]|\\-[1-9][0-9]\\.[1-9][0-9]*°\\-[1-9][0-9]*\\.[1-9][0-9]*[d]|[1-9][0-9]*°N,[1-9][0-9]*°['']*[E]|(am|AM|pm|PM)*[0-9]{2}:[0-9]{2}:[0-9]{2}(am|AM|pm|PM)*");//匹配时间，数学符合语句
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Model = -1;
                }
            }
            // A digit followed by one '.', '+', '/', '*' or '-' and any further digits is cleared
            // to class -1. For example, in "3.14" the period loses the class 2 it received from
            // the closing-side pass.
            matches = Regex.Matches(str, "([0-9]\\.{1}[0-9]*)|([0-9]\\+{1}[0-9]*)|([0-9]\\/{1}[0-9]*)|([0-9]\\*{1}[0-9]*)|([0-9]\\-{1}[0-9]*)");//匹配正负 符号
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Model = -1;
                }
            }
            // Every currency symbol (Unicode category Sc) is cleared to class -1, undoing the
            // class 1 that signs such as '$' or '¥' received from the opening-side set.
            matches = Regex.Matches(str, "\\p{Sc}");
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    this.Lst_CharInfo_Text[j].idx_Model = -1;
                }
            }
            // The final sweep runs after all styling so its zeros cannot be overwritten. Each line
            // feed gets zero width, zero spacing and style 0, and hidden characters get zero width
            // and spacing regardless of what the font passes measured.
            for (int i = 0; i < str.Length; i++)//更新长度为0
            {
                if (str[i] == '\n')
                {
                    this.Lst_CharInfo_Text[i + offset].width = 0;
                    this.Lst_CharInfo_Text[i + offset].ins = 0;
                    this.Lst_CharInfo_Text[i + offset].idx_Style = 0;
                    // The guard keeps the write inside the range of this call. The character that
                    // starts the next line gets class 0, which overrides any punctuation class 1
                    // or 2 it was given earlier.
                    if (i + 1 < str.Length)
                    {
                        this.Lst_CharInfo_Text[i + 1 + offset].idx_Model = 0;//右侧独居
                    }
                }
                if (this.Lst_CharInfo_Text[i + offset].hide)
                {
                    this.Lst_CharInfo_Text[i + offset].width = 0;
                    this.Lst_CharInfo_Text[i + offset].ins = 0;
                }
            }
            // For every high surrogate, the next record (its low half) gets zero width and
            // spacing. The pair is then laid out in the single cell sized on the high half. Hidden
            // records are zeroed again in the same walk.
            for (int i = offset; i < offset + str.Length; i++)
            {
                if (this.Lst_CharInfo_Text[i].byteInfo == 1)//HightInteger 后多跳过一格
                {
                    this.Lst_CharInfo_Text[i + 1].width = 0;
                    this.Lst_CharInfo_Text[i + 1].ins = 0;
                }
                if (this.Lst_CharInfo_Text[i].hide)
                {
                    this.Lst_CharInfo_Text[i].width = 0;
                    this.Lst_CharInfo_Text[i].ins = 0;
                }
            }
            // The Graphics object created at the start is released only here, after the last
            // measurement.
            graphics.Dispose();
        }
    }
}
