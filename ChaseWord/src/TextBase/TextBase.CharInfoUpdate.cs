/*
 * Recomputes the layout record of each character in a slice of the control's text: for every index
 * from offset to offset + str.Length - 1 in Lst_CharInfo_Text it resets the entry, measures width
 * and height with TextRenderer, and sets spacing (ins), font index, style index, punctuation model
 * (idx_Model) and a hidden flag. The work is a fixed sequence of regex passes over str, each
 * mapping match positions back to the list by adding offset, and a later pass overwrites whatever
 * an earlier one set. Plain measuring comes first, then paired markup markers, bracketed spans and
 * flag text, then passes that clear punctuation models, and last the loops that zero the width of
 * hidden, newline and low-surrogate entries. One Graphics from CreateGraphics serves every
 * measurement and is disposed at the end.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace ChaseWord.TextBase
{
    public partial class TextBase:Control
    {
        /// <summary>
        /// The method only assigns into existing entries and never adds any, so Lst_CharInfo_Text
        /// must already hold entries for the whole range offset to offset + str.Length - 1. The
        /// regexes run over str, but single characters are measured from Text at the absolute index
        /// j, so the measured widths describe str's characters only when str equals the slice of
        /// Text starting at offset.
        /// </summary>
        public void Line_Edit_Updata(string str, int offset)
        {
            // These hold the spacing and width of whichever font was measured most recently; they
            // are reassigned before each font group below, so every pass uses the values of the
            // font measured just before it, and moving a pass ahead of its measurement would give
            // it another font's numbers.
            short shortDouble, shortSingle, charWidth;
            byte index0;
            MatchCollection matches;
            // A single Graphics for the control is shared by every MeasureText call in the method
            // and released only at the end.
            Graphics g_tmp = CreateGraphics();
            // The width and height of "字" in Fnt_Edit act as the full-width reference: the height
            // becomes the default height of every entry and the width is the basis of the spacing
            // values. NoPrefix keeps an ampersand measured as itself rather than as a mnemonic
            // marker, and NoPadding drops the side padding TextRenderer adds by default.
            SizeF size_tmp = TextRenderer.MeasureText(g_tmp, "字", Fnt_Edit,
                new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

            // Style index each entry starts with; later passes replace it inside their spans, and
            // the newline loop near the end sets it to 0.
            index0 = Get_FontStyleModel(Fnt_Edit);

            // Reset pass: each entry in the range is overwritten so nothing from an earlier layout
            // survives. A width of 0 marks an entry as not yet measured, which the fallback loop
            // further down relies on; idx_Model -1 and idx_Fnt 7 are the values a character keeps
            // when no later pass touches it.
            for (int i = 0; i < str.Length; i++)
            {
                Lst_CharInfo_Text[i + offset].byteInfo = 0;
                Lst_CharInfo_Text[i + offset].doubleChar = 0;
                Lst_CharInfo_Text[i + offset].idx_Model = -1;
                Lst_CharInfo_Text[i + offset].idx_Fnt = 7;
                Lst_CharInfo_Text[i + offset].idx_Style = index0;
                Lst_CharInfo_Text[i + offset].hide = false;
                Lst_CharInfo_Text[i + offset].idx_PosX = 0;
                Lst_CharInfo_Text[i + offset].idx_PosY = 0;
                Lst_CharInfo_Text[i + offset].width = 0;
                Lst_CharInfo_Text[i + offset].height = (short)size_tmp.Height;
                Lst_CharInfo_Text[i + offset].ins = 0;
                Lst_CharInfo_Text[i + offset].line = -1;
                Lst_CharInfo_Text[i + offset].isSelect = false;
                Lst_CharInfo_Text[i + offset].alignment = 0;
                // A surrogate pair takes two entries: byteInfo 1 on the high half and 2 on the low
                // half, doubleChar 1 on both. For example, a pair at str index 4 sets entry
                // offset+4 to byteInfo 1 and offset+5 to byteInfo 2. doubleChar > 0 makes the
                // styled passes give an entry the full "字" width and the larger spacing.
                if (char.IsHighSurrogate(str[i]))
                {
                    Lst_CharInfo_Text[i + offset].byteInfo = 1;
                    Lst_CharInfo_Text[i + offset].doubleChar = 1;
                }
                else if (char.IsLowSurrogate(str[i]))
                {
                    Lst_CharInfo_Text[i + offset].byteInfo = 2;
                    Lst_CharInfo_Text[i + offset].doubleChar = 1;
                }
            }

            // Spacing grows with CharSpace beyond 1: a full-width entry gets shortDouble and a
            // narrow one gets half of it, each rounded up. With a "字" width of 15 and CharSpace 2,
            // shortDouble is ceil(15) = 15 and shortSingle is ceil(7.5) = 8; with CharSpace 1 both
            // are 0.
            shortDouble = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1));
            shortSingle = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1) / 2);

            matches = System.Text.RegularExpressions.Regex.Matches(str, "", RegexOptions.Multiline);
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].doubleChar = 1;
                    Lst_CharInfo_Text[j].idx_Model = 0;
                    Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                    Lst_CharInfo_Text[j].ins = shortDouble;
                }
            }

            // Runs of '|' take the width and height of one measured '|' and are set to doubleChar
            // 0, so styled passes later measure them one by one instead of giving them the "字"
            // width.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"\|+", RegexOptions.Multiline);
            SizeF size_tmpV = TextRenderer.MeasureText(g_tmp, "|", Fnt_Edit,
                new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].doubleChar = 0;
                    Lst_CharInfo_Text[j].idx_Model = 0;
                    Lst_CharInfo_Text[j].width = (short)size_tmpV.Width;
                    Lst_CharInfo_Text[j].height = (short)size_tmpV.Height;
                    Lst_CharInfo_Text[j].ins = shortSingle;
                }
            }

            // Each entry of lst_EastChars supplies a set of characters and a fixed width; every
            // character in str found in that set takes the width as is, and its non-zero width
            // keeps the fallback loop from measuring it again.
            if (lst_EastChars.Count > 0)
            {
                for (int i0 = 0; i0 < lst_EastChars.Count; i0++)
                {
                    // Builds a one-character class from the escaped charList, so each match is a
                    // single character; charList "ab" gives the pattern "[ab]{1}" and "abba"
                    // yields four one-character matches.
                    string exeRegex = "[" + Regex.Escape(lst_EastChars[i0].charList) + "]{1}";
                    matches = System.Text.RegularExpressions.Regex.Matches(str, exeRegex, RegexOptions.Multiline);
                    for (int i = 0; i < matches.Count; i++)
                    {
                        for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                        {
                            Lst_CharInfo_Text[j].width = lst_EastChars[i0].charWidth;
                            Lst_CharInfo_Text[j].ins = shortSingle;
                        }
                    }
                }
            }

            // Spaces use the width of "x" in Fnt_Edit rather than a measurement of the space
            // itself.
            charWidth = (short)TextRenderer.MeasureText(g_tmp, "x", Fnt_Edit,
                new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;

            // This runs after the custom-width pass, so a space listed in a charList still ends up
            // with the "x" width and shortSingle spacing.
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == ' ')
                {
                    Lst_CharInfo_Text[i + offset].idx_Model = 0;
                    Lst_CharInfo_Text[i + offset].width = charWidth;
                    Lst_CharInfo_Text[i + offset].ins = shortSingle;
                }
            }

            // Fallback: only entries whose width is still 0 after the reset and the passes above
            // are measured one character at a time in Fnt_Edit, so '|', custom-width characters
            // and spaces keep their earlier widths. The height is the "字" height, not the
            // character's own.
            for (int i = 0; i < str.Length; i++)
            {
                if (Lst_CharInfo_Text[i + offset].width == 0)
                {
                    size_tmpV = TextRenderer.MeasureText(g_tmp, Text[i + offset].ToString(), Fnt_Edit,
                                new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

                    Lst_CharInfo_Text[i + offset].width = (short)size_tmpV.Width;
                    Lst_CharInfo_Text[i + offset].height = (short)size_tmp.Height;
                    Lst_CharInfo_Text[i + offset].ins = shortSingle;
                }
            }

            // https://unicode-table.com/cn/blocks/
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"[#\$\(\[\{" +
                                                                        @"£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥" +
                                                                        @"@＠＾^&＆»＜<／/\\＼～〜､＿„〟" +
                                                                        @"]+", RegexOptions.Multiline);
            // Characters of the first set (opening brackets, opening quotes, some currency and
            // other leading symbols) get idx_Model 1. Because all regexes run on str, the list
            // index is the match index plus offset.
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Model = 1;
                }
            }

            // Characters of the second set (closing brackets, closing quotes, sentence
            // punctuation, operators such as = * + -) get idx_Model 2. This pass runs after the
            // opening set, so a character found in both, such as '/', ends with 2.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃" +
                                                                        @"、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠" +
                                                                        @"〙〛〕‟=＝\*＊\/＋\+\-－" +
                                                                        @"]+", RegexOptions.Multiline);
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Model = 2;
                }
            }


            // Emphasis markers: the first alternative takes a "**" pair, the second a single "*"
            // pair. The character right after the opening marker may not be a space, '|', '^' or
            // '*', and the lazy .*? ends the span at the first closing marker on the same line.
            // For "a *b* c" the match is "*b*" at index 2 with length 3.
            matches = System.Text.RegularExpressions.Regex.Matches(str, "\\*{2}[^ |^\\*].*?\\*{2}|\\*{1}[^ |^\\*].*?\\*{1}");
            for (int i = 0; i < matches.Count; i++)
            {
                // The outer marker characters are hidden and given idx_Model 1 (opening) and 2
                // (closing), overriding the model the '*' got from the second punctuation set.
                Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;

                // A match starting with "**" can only come from the first alternative, whose
                // shortest form "**x**" has length 5, so the inner text runs from Index+2 to the
                // end minus 2; for "**ab**" at index 0 the inner entries are 2 and 3 and entries
                // 0, 1, 4 and 5 are hidden.
                if (matches[i].Value.StartsWith("**") && matches[i].Length > 3)
                {
                    for (int j = matches[i].Index + 2 + offset; j < matches[i].Index + matches[i].Length - 2 + offset; j++)
                    {
                        Lst_CharInfo_Text[j].idx_Fnt = 11;

                        // The "字" measurement is repeated in Fnt_Italic on each inner character,
                        // and the resulting spacing values stay in the shared locals after the
                        // loop until the next font group measures again.
                        size_tmp = TextRenderer.MeasureText(g_tmp, "字", Fnt_Italic,
                            new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

                        shortDouble = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1));
                        shortSingle = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1) / 2);

                        if (Lst_CharInfo_Text[j].doubleChar > 0)
                        {
                            Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                            Lst_CharInfo_Text[j].ins = shortDouble;
                        }
                        else
                        {
                            charWidth = (short)TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_Italic,
                                new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;

                            Lst_CharInfo_Text[j].width = charWidth;
                            Lst_CharInfo_Text[j].ins = shortSingle;
                        }
                    }
                    // The second marker character on each side of a "**" pair gets the same hidden
                    // flag and opening or closing model as the outer one.
                    Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                    Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                    Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                    Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                }
                else
                {
                    // Single "*" spans: the inner characters from Index+1 to the end minus 1 get
                    // idx_Fnt 12 and widths measured in Fnt_Bold, full-width for doubleChar
                    // entries and per character otherwise.
                    for (int j = matches[i].Index + 1 + offset; j < matches[i].Index + matches[i].Length - 1 + offset; j++)
                    {
                        Lst_CharInfo_Text[j].idx_Fnt = 12;

                        size_tmp = TextRenderer.MeasureText(g_tmp, "字", Fnt_Bold,
                            new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

                        shortDouble = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1));
                        shortSingle = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1) / 2);

                        if (Lst_CharInfo_Text[j].doubleChar > 0)
                        {
                            Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                            Lst_CharInfo_Text[j].ins = shortDouble;
                        }
                        else
                        {
                            charWidth = (short)TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_Bold,
                                new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;

                            Lst_CharInfo_Text[j].width = charWidth;
                            Lst_CharInfo_Text[j].ins = shortSingle;
                        }
                    }
                }
            }

            // Underscore pairs follow the same shape as single "*" spans: both underscores hidden
            // with models 1 and 2, and the inner characters switched to idx_Fnt 13 and measured in
            // Fnt_ItalicBold. The first inner character may not be a space, '|', '^' or '_'.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"_{1}[^ |^_].*?_{1}");
            for (int i = 0; i < matches.Count; i++)
            {
                Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;

                for (int j = matches[i].Index + 1 + offset; j < matches[i].Index + matches[i].Length - 1 + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Fnt = 13;

                    size_tmp = TextRenderer.MeasureText(g_tmp, "字", Fnt_ItalicBold,
                        new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

                    shortDouble = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1));
                    shortSingle = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1) / 2);

                    if (Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                        Lst_CharInfo_Text[j].ins = shortDouble;
                    }
                    else
                    {
                        charWidth = (short)TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_ItalicBold,
                            new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width;

                        Lst_CharInfo_Text[j].width = charWidth;
                        Lst_CharInfo_Text[j].ins = shortSingle;
                    }
                }

            }

            // From here index0 holds the style for Fnt_Edit_Sec, used by the "//" pass just below.
            index0 = Get_FontStyleModel(Fnt_Edit_Sec);


            // "//" pairs on one line, shortest form "//x//"; Fnt_Edit_Sec is measured once before
            // the loop, so all matches share the same "字" size and spacing.
            matches = System.Text.RegularExpressions.Regex.Matches(str, "/{2}[^ |^/].*?/{2}");
            size_tmp = TextRenderer.MeasureText(g_tmp, "字", Fnt_Edit_Sec,
                new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

            shortDouble = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1));
            shortSingle = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1) / 2);
            // Four marker entries per match are hidden: the first two are marked opening (1) and
            // the last two closing (2).
            for (int i = 0; i < matches.Count; i++)
            {
                Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                // Unlike the emphasis passes, this loop covers the markers too, so they also get
                // idx_Fnt 20, the Fnt_Edit_Sec style and its height; their widths are set here but
                // zeroed by the hide loops at the end.
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Fnt = 20;
                    Lst_CharInfo_Text[j].idx_Style = index0;
                    Lst_CharInfo_Text[j].height = (short)size_tmp.Height;

                    if (Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                        Lst_CharInfo_Text[j].ins = shortDouble;
                    }
                    else
                    {
                        size_tmpV = TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_Edit_Sec,
                                    new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        Lst_CharInfo_Text[j].width = (short)size_tmpV.Width;
                        Lst_CharInfo_Text[j].ins = shortSingle;
                    }
                }
            }

            // "==" pairs hide their four marker entries like "//", but the inner text keeps its
            // font and only the style index changes.
            matches = System.Text.RegularExpressions.Regex.Matches(str, "={2}[^ |^=].*?={2}");
            for (int i = 0; i < matches.Count; i++)
            {
                Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                for (int j = matches[i].Index + 2 + offset; j < matches[i].Index + matches[i].Length - 2 + offset; j++)
                {
                    // Styles below 2 or from 20 up gain 2: a plain entry at style 0 becomes 2,
                    // style 1 becomes 3, style 20 becomes 22, while styles 2 through 19 are left
                    // unchanged.
                    if (Lst_CharInfo_Text[j].idx_Style < 2 || Lst_CharInfo_Text[j].idx_Style >= 20)
                    {
                        Lst_CharInfo_Text[j].idx_Style += 2;
                    }
                    else if (Lst_CharInfo_Text[j].idx_Style == 0)
                    {
                        Lst_CharInfo_Text[j].idx_Style = 2;
                    }
                }
            }

            // From here index0 holds the style for Fnt_Ref, which the three bracket passes below
            // share.
            index0 = Get_FontStyleModel(Fnt_Ref);

            // Balanced 【】 spans within one line: each nested 【 pushes onto the Open group, each 】
            // pops it, and (?(Open)(?!)) fails the match if any opening is left, so "【a【b】c】" is
            // matched whole. In "【a【b】" the outer 【 never closes, so only "【b】" matches.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"【(?>[^【】\r\n]+|【(?<Open>)|】(?<-Open>))*(?(Open)(?!))】");
            size_tmp = TextRenderer.MeasureText(g_tmp, "字", Fnt_Ref,
                new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

            shortDouble = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1));
            shortSingle = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1) / 2);
            // The whole match, brackets included, gets idx_Fnt 9, the Fnt_Ref style and height;
            // doubleChar entries take the "字" width and shortDouble, other entries are measured
            // one by one in Fnt_Ref.
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Fnt = 9;
                    Lst_CharInfo_Text[j].idx_Style = index0;
                    Lst_CharInfo_Text[j].height = (short)size_tmp.Height;

                    if (Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                        Lst_CharInfo_Text[j].ins = shortDouble;
                    }
                    else
                    {
                        size_tmpV = TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_Ref,
                                    new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        Lst_CharInfo_Text[j].width = (short)size_tmpV.Width;
                        Lst_CharInfo_Text[j].ins = shortSingle;
                    }
                }
            }

            // Same treatment for balanced ASCII square brackets. It reuses size_tmp, shortDouble,
            // shortSingle and index0 from the 【】 pass, so it must stay right after that
            // measurement.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"\[(?>[^\[\]\r\n]+|\[(?<Open>)|\](?<-Open>))*(?(Open)(?!))\]");
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Fnt = 9;
                    Lst_CharInfo_Text[j].idx_Style = index0;
                    Lst_CharInfo_Text[j].height = (short)size_tmp.Height;

                    if (Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                        Lst_CharInfo_Text[j].ins = shortDouble;
                    }
                    else
                    {
                        size_tmpV = TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_Ref,
                                    new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        Lst_CharInfo_Text[j].width = (short)size_tmpV.Width;
                        Lst_CharInfo_Text[j].ins = shortSingle;
                    }
                }
            }

            // Same again for balanced full-width ［］ brackets, still relying on the Fnt_Ref values
            // measured before the 【】 pass.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"［(?>[^［］\r\n]+|［(?<Open>)|］(?<-Open>))*(?(Open)(?!))］");
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Fnt = 9;
                    Lst_CharInfo_Text[j].idx_Style = index0;
                    Lst_CharInfo_Text[j].height = (short)size_tmp.Height;

                    if (Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                        Lst_CharInfo_Text[j].ins = shortDouble;
                    }
                    else
                    {
                        size_tmpV = TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_Ref,
                                    new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        Lst_CharInfo_Text[j].width = (short)size_tmpV.Width;
                        Lst_CharInfo_Text[j].ins = shortSingle;
                    }
                }
            }

            // From here index0 holds the style for Fnt_Book, shared by the four title-bracket
            // passes below.
            index0 = Get_FontStyleModel(Fnt_Book);

            // Balanced 《》 spans, using the same push-and-pop balancing as the 【】 pass; the whole
            // match gets idx_Fnt 8 with Fnt_Book metrics.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"《(?>[^《》\r\n]+|《(?<Open>)|》(?<-Open>))*(?(Open)(?!))》");
            size_tmp = TextRenderer.MeasureText(g_tmp, "字", Fnt_Book,
                new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

            shortDouble = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1));
            shortSingle = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1) / 2);
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Fnt = 8;
                    Lst_CharInfo_Text[j].idx_Style = index0;
                    Lst_CharInfo_Text[j].height = (short)size_tmp.Height;

                    if (Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                        Lst_CharInfo_Text[j].ins = shortDouble;
                    }
                    else
                    {
                        size_tmpV = TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_Book,
                                    new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        Lst_CharInfo_Text[j].width = (short)size_tmpV.Width;
                        Lst_CharInfo_Text[j].ins = shortSingle;
                    }
                }
            }

            // Balanced angle brackets < >, reusing the Fnt_Book measurement made before the 《》
            // pass.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"\<(?>[^<>\r\n]+|\<(?<Open>)|\>(?<-Open>))*(?(Open)(?!))\>");
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Fnt = 8;
                    Lst_CharInfo_Text[j].idx_Style = index0;
                    Lst_CharInfo_Text[j].height = (short)size_tmp.Height;

                    if (Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                        Lst_CharInfo_Text[j].ins = shortDouble;
                    }
                    else
                    {
                        size_tmpV = TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_Book,
                                    new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        Lst_CharInfo_Text[j].width = (short)size_tmpV.Width;
                        Lst_CharInfo_Text[j].ins = shortSingle;
                    }
                }
            }

            // Balanced spans that open with » and close with «, with the same Fnt_Book treatment;
            // nested » and « pairs are counted like the other brackets.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"»(?>[^»«\r\n]+|»(?<Open>)|«(?<-Open>))*(?(Open)(?!))«");
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Fnt = 8;
                    Lst_CharInfo_Text[j].idx_Style = index0;
                    Lst_CharInfo_Text[j].height = (short)size_tmp.Height;

                    if (Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                        Lst_CharInfo_Text[j].ins = shortDouble;
                    }
                    else
                    {
                        size_tmpV = TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_Book,
                                    new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        Lst_CharInfo_Text[j].width = (short)size_tmpV.Width;
                        Lst_CharInfo_Text[j].ins = shortSingle;
                    }
                }
            }

            // Balanced ‹ › spans, the last pass relying on the Fnt_Book values measured before the
            // 《》 pass.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"‹(?>[^‹›\r\n]+|‹(?<Open>)|›(?<-Open>))*(?(Open)(?!))›");
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Fnt = 8;
                    Lst_CharInfo_Text[j].idx_Style = index0;
                    Lst_CharInfo_Text[j].height = (short)size_tmp.Height;

                    if (Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                        Lst_CharInfo_Text[j].ins = shortDouble;
                    }
                    else
                    {
                        size_tmpV = TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_Book,
                                    new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        Lst_CharInfo_Text[j].width = (short)size_tmpV.Width;
                        Lst_CharInfo_Text[j].ins = shortSingle;
                    }
                }
            }

            // "--" pairs hide their four markers like "==" and adjust only the style index of the
            // inner text.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"\-{2}[^ |^\-].*?\-{2}");
            for (int i = 0; i < matches.Count; i++)
            {
                Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                for (int j = matches[i].Index + 2 + offset; j < matches[i].Index + matches[i].Length - 2 + offset; j++)
                {
                    // Only style 2 or 21 gains 1, and style 0 becomes 1. The "==" pass always runs
                    // before this one whatever the nesting in the text, so a plain character
                    // inside both kinds of pair goes 0 to 2 to 3.
                    if (Lst_CharInfo_Text[j].idx_Style == 2 || Lst_CharInfo_Text[j].idx_Style == 21)
                    {
                        Lst_CharInfo_Text[j].idx_Style += 1;
                    }
                    else if (Lst_CharInfo_Text[j].idx_Style == 0)
                    {
                        Lst_CharInfo_Text[j].idx_Style = 1;
                    }
                }
            }

            // "~~" pairs hide their four markers and force the inner style to 7, replacing any
            // value left by the "==" and "--" passes.
            matches = System.Text.RegularExpressions.Regex.Matches(str, "~{2}[^ |^~].*?~{2}");
            for (int i = 0; i < matches.Count; i++)
            {
                Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                for (int j = matches[i].Index + 2 + offset; j < matches[i].Index + matches[i].Length - 2 + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Style = 7;
                }
            }

            // "``" pairs hide their four markers; inside, characters that are not whitespace get
            // style 9 and whitespace gets style 0, decided by Trim on the character read from
            // Text.
            matches = System.Text.RegularExpressions.Regex.Matches(str, "`{2}[^ |^`].*?`{2}");
            for (int i = 0; i < matches.Count; i++)
            {
                Lst_CharInfo_Text[matches[i].Index + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + 1 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].hide = true;
                Lst_CharInfo_Text[matches[i].Index + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 1 + offset].idx_Model = 2;
                Lst_CharInfo_Text[matches[i].Index + 1 + offset].idx_Model = 1;
                Lst_CharInfo_Text[matches[i].Index + matches[i].Length - 2 + offset].idx_Model = 2;
                for (int j = matches[i].Index + 2 + offset; j < matches[i].Index + matches[i].Length - 2 + offset; j++)
                {
                    if (Text[j].ToString().Trim().Length > 0)
                    {
                        Lst_CharInfo_Text[j].idx_Style = 9;
                    }
                    else
                    {
                        Lst_CharInfo_Text[j].idx_Style = 0;
                    }
                }
            }

            // From here index0 holds the style for Fnt_MemoFlag, used only by the pass on
            // pattern_Flag.
            index0 = Get_FontStyleModel(Fnt_MemoFlag);

            // Matches of the pattern_Flag field get idx_Fnt 10 with Fnt_MemoFlag metrics and
            // style; running after the markup and bracket passes, it replaces their font and style
            // inside flag matches.
            matches = System.Text.RegularExpressions.Regex.Matches(str, pattern_Flag);
            size_tmp = TextRenderer.MeasureText(g_tmp, "字", Fnt_MemoFlag,
                    new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);

            shortDouble = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1));
            shortSingle = (short)Math.Ceiling(size_tmp.Width * (CharSpace - 1) / 2);

            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Fnt = 10;
                    Lst_CharInfo_Text[j].idx_Style = index0;
                    Lst_CharInfo_Text[j].height = (short)size_tmp.Height;

                    if (Lst_CharInfo_Text[j].doubleChar > 0)
                    {
                        Lst_CharInfo_Text[j].width = (short)size_tmp.Width;
                        Lst_CharInfo_Text[j].ins = shortDouble;
                    }
                    else
                    {
                        size_tmpV = TextRenderer.MeasureText(g_tmp, Text[j].ToString(), Fnt_MemoFlag,
                                    new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
                        Lst_CharInfo_Text[j].width = (short)size_tmpV.Width;
                        Lst_CharInfo_Text[j].ins = shortSingle;
                    }
                }
            }

            // Characters belonging to words joined by '.' or an apostrophe, to degree-sign
            // coordinate forms, or to hh:mm:ss times with optional am/pm are set back to idx_Model
            // -1, the starting value. In "don't" the apostrophe had idx_Model 2 from the closing
            // set; the pattern matches "don'" then "t", so the apostrophe is reset.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"([A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+(\.{1}|'{1}))+[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+|" +
                                                                        @"\-*[1-9][0-9]*°[1-9][0-9]+'{1}[1-9][0-9]*\""\-[1-9][0-9]*[d][1-9][0-9]*[m][0-9]+[s]|" +
                                                                        @"\-[1-9][0-9]*°[1-9][0-9]*\.[0-9]+'\-[1-9][0-9]*[d][1-9][0-9]*\.[0-9]+[m]|" +
                                                                        @"\-[1-9][0-9]\.[1-9][0-9]*°\-[1-9][0-9]*\.[1-9][0-9]*[d]|[1-9][0-9]*°N,[1-9][0-9]*°'*[E]|" +
                                                                        @"(am|AM|pm|PM)*[0-9]{2}:[0-9]{2}:[0-9]{2}(am|AM|pm|PM)*");

            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Model = -1;
                }
            }

            // A digit followed by '.', '+', '/', '*' or '-' plus any digits also goes back to
            // idx_Model -1: "3.5" and "2-1" match whole, and since the trailing digits are
            // optional, "5." at the end of a sentence matches as well.
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"([0-9]\.{1}[0-9]*)" +
                                                                        @"|([0-9]\+{1}[0-9]*)" +
                                                                        @"|([0-9]/{1}[0-9]*)" +
                                                                        @"|([0-9]\*{1}[0-9]*)" +
                                                                        @"|([0-9]\-{1}[0-9]*)");

            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Model = -1;
                }
            }

            // 货币符号
            matches = System.Text.RegularExpressions.Regex.Matches(str, @"\p{Sc}");
            // Currency signs go back to idx_Model -1, overriding the 1 that signs such as '$', '£'
            // and '¥' got from the opening set.
            for (int i = 0; i < matches.Count; i++)
            {
                for (int j = matches[i].Index + offset; j < matches[i].Index + matches[i].Length + offset; j++)
                {
                    Lst_CharInfo_Text[j].idx_Model = -1;
                }
            }

            // A newline takes no width or spacing and falls back to style 0, whatever styled span
            // it sat in.
            for (int i = 0; i < str.Length; i++)
            {
                if (str[i] == '\n')
                {
                    Lst_CharInfo_Text[i + offset].width = 0;
                    Lst_CharInfo_Text[i + offset].ins = 0;
                    Lst_CharInfo_Text[i + offset].idx_Style = 0;

                    // The first character of the following line gets idx_Model 0, replacing any
                    // punctuation or -1 value; the bounds check keeps the write inside the slice.
                    if (i + 1 < str.Length)
                    {
                        Lst_CharInfo_Text[i + 1 + offset].idx_Model = 0;
                    }

                }
                // Hidden marker entries lose their width and spacing here, which is why the
                // earlier passes can measure them freely without affecting layout.
                if (Lst_CharInfo_Text[i + offset].hide)
                {
                    Lst_CharInfo_Text[i + offset].width = 0;
                    Lst_CharInfo_Text[i + offset].ins = 0;
                }
            }

            // Runs after the newline and hide loop. For a high surrogate (byteInfo 1), the next
            // entry, the low half, gets zero width and spacing, so a pair advances only by the
            // width set on its high half.
            for (int j = offset; j < offset + str.Length; j++)
            {
                if (Lst_CharInfo_Text[j].byteInfo == 1)
                {
                    Lst_CharInfo_Text[j + 1].width = 0;
                    Lst_CharInfo_Text[j + 1].ins = 0;
                }
                if (Lst_CharInfo_Text[j].hide)
                {
                    Lst_CharInfo_Text[j].width = 0;
                    Lst_CharInfo_Text[j].ins = 0;
                }
            }

            // Releases the Graphics created at the start; it must remain after the last
            // MeasureText call.
            g_tmp.Dispose();
        }
    }
}
