/*
 * Builds one layout record (CharInfo) per UTF-16 unit of the editor text, and provides helpers
 * that rewrap, redraw or reset the editor afterwards. Task_Create_ListInfo runs a fixed sequence
 * of passes over the same list: base metrics, width overrides, line-break classes, markup and
 * bracket fonts, exceptions, and finally zero-width cleanup. Each later pass overwrites fields set
 * by earlier ones, so the order of the passes decides the final values. All measuring goes through
 * one Graphics from CreateGraphics, with the same TextRenderer bounds and flags, so the widths can
 * be compared. Refresh_WordSpace recomputes spacing on Lst_CharInfo_Text and then calls
 * Refres_Margin_Line to rewrap and repaint; UpdateList clears view, selection and edit state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Drawing.Imaging;

namespace ChaseWord.TextBase
{
    public partial class TextBase : Control
    {
        /// <summary>
        /// Returns a list with exactly text.Length entries, indexed like the string, so every regex
        /// match Index and Length below can address result directly. Markup patterns use .*?
        /// without Singleline, so no markup span crosses a line break.
        /// </summary>
        private List<CharInfo> Task_Create_ListInfo(string text)
        {
            var result = new List<CharInfo>();//返回值
            byte idx_Fnt;//字体风格

            // This one Graphics serves every measurement in the method and is disposed only at the
            // end.
            Graphics gp = CreateGraphics();
            // The size of the full-width sample glyph is the base metric. Its width goes to
            // double-width chars, and its height becomes the default line height for chars
            // measured later.
            SizeF sz = TextRenderer.MeasureText(gp, "字", this.Fnt_Edit, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
            // The style index for the normal edit font goes into every new record. Later passes
            // reuse this variable for other fonts' style indexes.
            idx_Fnt = Get_FontStyleModel(this.Fnt_Edit);
            for (int i = 0; i < text.Length; i++)
            {
                // Every record starts from the same defaults; the fields the passes below change
                // are what make them differ.
                result.Add(new CharInfo(0, 0, -1, (int)Utils.CharType.ASCII字符, idx_Fnt, false, 0, 0, 0, (short)sz.Height, 0, -1, false, 0, false));

                // Both halves of a surrogate pair are flagged as double-width. byteInfo tells the
                // high half (1) from the low half (2), and the last loop uses it to zero the low
                // half's width.
                if (char.IsHighSurrogate(text[i]))
                {
                    result[i].byteInfo = 1;
                    result[i].doubleChar = 1;
                }
                else if (char.IsLowSurrogate(text[i]))
                {
                    result[i].byteInfo = 2;
                    result[i].doubleChar = 1;
                }
            }

            //全角
            short ins1 = (short)Math.Ceiling((sz.Width * (CharSpace - 1)));
            // ins is extra inter-character spacing. For example, a width of 16 with CharSpace 1.25
            // gives ins1 = ceil(16 × 0.25) = 4 for full-width chars and ins2 = ceil(4 / 2) = 2 for
            // narrower ones.
            short ins2 = (short)Math.Ceiling((sz.Width * (CharSpace - 1)) / 2);
            var mcs = Regex.Matches(text, @"", RegexOptions.Multiline);
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].doubleChar = 1;
                    result[i2].idx_Model = 0;
                    result[i2].width = (short)sz.Width;
                    result[i2].ins = ins1;
                }
            }
            // Runs of '|' become single-width chars measured from the '|' glyph, with half
            // spacing. This overrides anything the pass above set for them.
            mcs = Regex.Matches(text, @"\|+", RegexOptions.Multiline);
            SizeF sz2 = TextRenderer.MeasureText(gp, "|", this.Fnt_Edit, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].doubleChar = 0;
                    result[i2].idx_Model = 0;
                    result[i2].width = (short)sz2.Width;
                    result[i2].height = (short)sz2.Height;
                    result[i2].ins = (short)ins2;
                }
            }
            //自定义宽度
            if (this.lst_EastChars.Count > 0)
            {
                for (int i = 0; i < this.lst_EastChars.Count; i++)
                {
                    string str_pattern = "[" + Regex.Escape(this.lst_EastChars[i].charList) + "]{1}";
                    mcs = Regex.Matches(text, str_pattern, RegexOptions.Multiline);
                    for (int i2 = 0; i2 < mcs.Count; i2++)
                    {
                        for (int i3 = mcs[i2].Index; i3 < mcs[i2].Index + mcs[i2].Length; i3++)
                        {
                            result[i3].width = this.lst_EastChars[i].charWidth;
                            result[i3].ins = (short)ins2;
                        }
                    }
                }
            }


            //空格
            short idx_Spc = (short)TextRenderer.MeasureText(gp, "x", this.Fnt_Edit, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform).Width;
            for (int i = 0; i < text.Length; i++)
            {
                if (text[i] == ' ')
                {
                    result[i].idx_Model = 0;
                    result[i].width = idx_Spc;
                    result[i].ins = (short)ins2;
                }
            }

            // Fallback pass: any char still at width 0 after the overrides above is measured on
            // its own. It keeps the base line height from the sample glyph.
            for (int i = 0; i < text.Length; i++)
            {
                //单词间距2分
                if (result[i].width == 0)
                {
                    sz2 = TextRenderer.MeasureText(gp, text[i].ToString(), this.Fnt_Edit, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                    result[i].width = (short)sz2.Width;
                    result[i].height = (short)sz.Height;
                    result[i].ins = (short)ins2;
                }
            }
            //显示下标
            mcs = Regex.Matches(text, @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^&＆»＜<／/\\＼～〜､＿„〟]+", RegexOptions.Multiline);
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Model = 1;
                }
            }
            //显示上标
            mcs = Regex.Matches(text, @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+", RegexOptions.Multiline);
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Model = 2;
                }
            }

            //斜体
            mcs = Regex.Matches(text, @"\*{2}[^ |^\*].*?\*{2}|\*{1}[^ |^\*].*?\*{1}");
            for (int i = 0; i < mcs.Count; i++)
            {
                // The outer marker chars are hidden, with the opening one marked 1 and the closing
                // one 2. The cleanup loops at the end give hidden chars zero width and zero
                // spacing.
                result[mcs[i].Index].hide = true;
                result[mcs[i].Index + mcs[i].Length - 1].hide = true;
                result[mcs[i].Index].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 1].idx_Model = 2;

                // Double-star spans take Fnt_Italic metrics (idx_Fnt 11) for the content between
                // the two-char markers. For "**ab**", indices 2 and 3 are re-measured, and the
                // markers at 0, 1, 4 and 5 are hidden.
                if (mcs[i].Value.StartsWith("**") && mcs[i].Length > 3)
                {
                    for (int i2 = mcs[i].Index + 2; i2 < mcs[i].Index + mcs[i].Length - 2; i2++)
                    {
                        result[i2].idx_Fnt = 11;
                        sz = TextRenderer.MeasureText(gp, "字", this.Fnt_Italic, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        ins1 = (short)Math.Ceiling(sz.Width * (CharSpace - 1));
                        ins2 = (short)Math.Ceiling((sz.Width * (CharSpace - 1)) / 2);
                        if (result[i2].doubleChar > 0)
                        {
                            result[i2].width = (short)sz.Width;
                            result[i2].ins = ins1;
                        }
                        else
                        {
                            idx_Spc = (short)TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_Italic, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform).Width;
                            result[i2].width = idx_Spc;
                            result[i2].ins = (short)ins2;
                        }
                    }
                    result[mcs[i].Index + 1].hide = true;
                    result[mcs[i].Index + mcs[i].Length - 2].hide = true;
                    result[mcs[i].Index + 1].idx_Model = 1;
                    result[mcs[i].Index + mcs[i].Length - 2].idx_Model = 2;
                }
                else
                {
                    // Single-star spans take Fnt_Bold metrics (idx_Fnt 12) for the content between
                    // one-char markers. For "*ab*", indices 1 and 2 are re-measured.
                    for (int i2 = mcs[i].Index + 1; i2 < mcs[i].Index + mcs[i].Length - 1; i2++)
                    {
                        result[i2].idx_Fnt = 12;
                        sz = TextRenderer.MeasureText(gp, "字", this.Fnt_Bold, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        ins1 = (short)Math.Ceiling(sz.Width * (CharSpace - 1));
                        ins2 = (short)Math.Ceiling((sz.Width * (CharSpace - 1)) / 2);
                        if (result[i2].doubleChar > 0)
                        {
                            result[i2].width = (short)sz.Width;
                            result[i2].ins = ins1;
                        }
                        else
                        {
                            idx_Spc = (short)TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_Bold, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform).Width;
                            result[i2].width = idx_Spc;
                            result[i2].ins = (short)ins2;
                        }
                    }
                }
            }
            //粗斜体
            mcs = Regex.Matches(text, @"_{1}[^ |^_].*?_{1}");
            for (int i = 0; i < mcs.Count; i++)
            {
                result[mcs[i].Index].hide = true;
                result[mcs[i].Index + mcs[i].Length - 1].hide = true;
                result[mcs[i].Index].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 1].idx_Model = 2;

                for (int i2 = mcs[i].Index + 1; i2 < mcs[i].Index + mcs[i].Length - 1; i2++)
                {
                    result[i2].idx_Fnt = 13;
                    sz = TextRenderer.MeasureText(gp, "字", this.Fnt_ItalicBold, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                    ins1 = (short)Math.Ceiling(sz.Width * (CharSpace - 1));
                    ins2 = (short)Math.Ceiling((sz.Width * (CharSpace - 1)) / 2);
                    if (result[i2].doubleChar > 0)
                    {
                        result[i2].width = (short)sz.Width;
                        result[i2].ins = ins1;
                    }
                    else
                    {
                        idx_Spc = (short)TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_ItalicBold, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform).Width;
                        result[i2].width = idx_Spc;
                        result[i2].ins = (short)ins2;
                    }
                }
            }
            //注释
            idx_Fnt = Get_FontStyleModel(this.Fnt_Edit_Sec);
            // Double-slash spans restyle the whole match, markers included, with idx_Fnt 20, the
            // Fnt_Edit_Sec style index and that font's height. The four marker chars are still
            // hidden.
            mcs = Regex.Matches(text, @"/{2}[^ |^/].*?/{2}");
            sz = TextRenderer.MeasureText(gp, "字", this.Fnt_Edit_Sec, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
            ins1 = (short)Math.Ceiling((sz.Width * (CharSpace - 1)));
            ins2 = (short)Math.Ceiling(((sz.Width * (CharSpace - 1)) / 2));
            for (int i = 0; i < mcs.Count; i++)
            {
                result[mcs[i].Index].hide = true;
                result[mcs[i].Index + mcs[i].Length - 1].hide = true;
                result[mcs[i].Index + 1].hide = true;
                result[mcs[i].Index + mcs[i].Length - 2].hide = true;
                result[mcs[i].Index].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 1].idx_Model = 2;
                result[mcs[i].Index + 1].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 2].idx_Model = 2;

                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Fnt = 20;
                    result[i2].idx_Style = idx_Fnt;
                    result[i2].height = (short)sz.Height;
                    if (result[i2].doubleChar > 0)
                    {
                        result[i2].width = (short)sz.Width;
                        result[i2].ins = ins1;
                    }
                    else
                    {
                        sz2 = TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_Edit_Sec, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        result[i2].width = (short)sz2.Width;
                        result[i2].ins = (short)ins2;
                    }
                }
            }
            //注释斜体，与注释冲突
            mcs = Regex.Matches(text, @"={2}[^ |^=].*?={2}");
            for (int i = 0; i < mcs.Count; i++)
            {
                result[mcs[i].Index].hide = true;
                result[mcs[i].Index + mcs[i].Length - 1].hide = true;
                result[mcs[i].Index + 1].hide = true;
                result[mcs[i].Index + mcs[i].Length - 2].hide = true;
                result[mcs[i].Index].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 1].idx_Model = 2;
                result[mcs[i].Index + 1].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 2].idx_Model = 2;

                for (int i2 = mcs[i].Index + 2; i2 < mcs[i].Index + mcs[i].Length - 2; i2++)
                {
                    // b-> i  i-> bi  bi,u-> biu u->ui
                    if (result[i2].idx_Style < 2 || result[i2].idx_Style >= 20)//20为注释风格
                        result[i2].idx_Style += 2;
                    else if (result[i2].idx_Style == 0)
                        result[i2].idx_Style = 2;

                }
            }

            //方括弧
            idx_Fnt = Get_FontStyleModel(this.Fnt_Ref);
            // This uses .NET balancing groups: the Open stack counts nested 【, so one match spans
            // a whole nested pair such as "【a【b】c】", and an unbalanced opener fails. [^…\r\n]
            // keeps a match within one line.
            mcs = Regex.Matches(text, @"【(?>[^【】\r\n]+|【(?<Open>)|】(?<-Open>))*(?(Open)(?!))】");
            sz = TextRenderer.MeasureText(gp, "字", this.Fnt_Ref, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
            ins1 = (short)Math.Ceiling((sz.Width * (CharSpace - 1)));
            ins2 = (short)Math.Ceiling(((sz.Width * (CharSpace - 1)) / 2));
            for (int i = 0; i < mcs.Count; i++)
            {
                // The whole bracketed span, brackets included, takes Fnt_Ref metrics, idx_Fnt 9
                // and the Fnt_Ref style index.
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Fnt = 9;
                    result[i2].idx_Style = idx_Fnt;
                    result[i2].height = (short)sz.Height;
                    if (result[i2].doubleChar > 0)
                    {
                        result[i2].width = (short)sz.Width;
                        result[i2].ins = ins1;
                    }
                    else
                    {
                        sz2 = TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_Ref, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        result[i2].width = (short)sz2.Width;
                        result[i2].ins = (short)ins2;
                    }
                }
            }
            // The same balanced rule is applied to ASCII square brackets, using the Fnt_Ref
            // metrics measured above.
            mcs = Regex.Matches(text, @"\[(?>[^\[\]\r\n]+|\[(?<Open>)|\](?<-Open>))*(?(Open)(?!))\]");
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Fnt = 9;
                    result[i2].idx_Style = idx_Fnt;
                    result[i2].height = (short)sz.Height;
                    if (result[i2].doubleChar > 0)
                    {
                        result[i2].width = (short)sz.Width;
                        result[i2].ins = ins1;
                    }
                    else
                    {
                        sz2 = TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_Ref, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        result[i2].width = (short)sz2.Width;
                        result[i2].ins = (short)ins2;
                    }
                }
            }
            // The same balanced rule is applied to full-width square brackets, with the same
            // Fnt_Ref metrics.
            mcs = Regex.Matches(text, @"［(?>[^［］\r\n]+|［(?<Open>)|］(?<-Open>))*(?(Open)(?!))］");
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Fnt = 9;
                    result[i2].idx_Style = idx_Fnt;
                    result[i2].height = (short)sz.Height;
                    if (result[i2].doubleChar > 0)
                    {
                        result[i2].width = (short)sz.Width;
                        result[i2].ins = ins1;
                    }
                    else
                    {
                        sz2 = TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_Ref, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        result[i2].width = (short)sz2.Width;
                        result[i2].ins = (short)ins2;
                    }

                }
            }


            //尖括弧
            idx_Fnt = Get_FontStyleModel(this.Fnt_Book);
            // Book-title brackets 《》 and the <>, »« and ‹› pairs below all take Fnt_Book metrics,
            // idx_Fnt 8 and the Fnt_Book style index, using the same balanced-group matching.
            mcs = Regex.Matches(text, @"《(?>[^《》\r\n]+|《(?<Open>)|》(?<-Open>))*(?(Open)(?!))》");
            sz = TextRenderer.MeasureText(gp, "字", this.Fnt_Book, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
            ins1 = (short)Math.Ceiling(sz.Width * (CharSpace - 1));
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Fnt = 8;
                    result[i2].idx_Style = idx_Fnt;
                    result[i2].height = (short)sz.Height;
                    if (result[i2].doubleChar > 0)
                    {
                        result[i2].width = (short)sz.Width;
                        result[i2].ins = ins1;
                    }
                    else
                    {
                        sz2 = TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_Book, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        result[i2].width = (short)sz2.Width;
                        result[i2].ins = (short)ins2;
                    }
                }
            }
            mcs = Regex.Matches(text, @"\<(?>[^<>\r\n]+|\<(?<Open>)|\>(?<-Open>))*(?(Open)(?!))\>");
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Fnt = 8;
                    result[i2].idx_Style = idx_Fnt;
                    result[i2].height = (short)sz.Height;
                    if (result[i2].doubleChar > 0)
                    {
                        result[i2].width = (short)sz.Width;
                        result[i2].ins = ins1;
                    }
                    else
                    {
                        sz2 = TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_Book, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        result[i2].width = (short)sz2.Width;
                        result[i2].ins = (short)ins2;
                    }
                }
            }
            mcs = Regex.Matches(text, @"»(?>[^»«\r\n]+|»(?<Open>)|«(?<-Open>))*(?(Open)(?!))«");
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Fnt = 8;
                    result[i2].idx_Style = idx_Fnt;
                    result[i2].height = (short)sz.Height;
                    if (result[i2].doubleChar > 0)
                    {
                        result[i2].width = (short)sz.Width;
                        result[i2].ins = ins1;
                    }
                    else
                    {
                        sz2 = TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_Book, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        result[i2].width = (short)sz2.Width;
                        result[i2].ins = (short)ins2;
                    }
                }
            }
            mcs = Regex.Matches(text, @"‹(?>[^‹›\r\n]+|‹(?<Open>)|›(?<-Open>))*(?(Open)(?!))›");
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Fnt = 8;
                    result[i2].idx_Style = idx_Fnt;
                    result[i2].height = (short)sz.Height;
                    if (result[i2].doubleChar > 0)
                    {
                        result[i2].width = (short)sz.Width;
                        result[i2].ins = ins1;
                    }
                    else
                    {
                        sz2 = TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_Book, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        result[i2].width = (short)sz2.Width;
                        result[i2].ins = (short)ins2;
                    }
                }
            }
            //下划线，与尖括弧冲突，但“--”应置于括弧之后
            mcs = Regex.Matches(text, @"\-{2}[^ |^\-].*?\-{2}");
            for (int i = 0; i < mcs.Count; i++)
            {
                result[mcs[i].Index].hide = true;
                result[mcs[i].Index + mcs[i].Length - 1].hide = true;
                result[mcs[i].Index + 1].hide = true;
                result[mcs[i].Index + mcs[i].Length - 2].hide = true;
                result[mcs[i].Index].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 1].idx_Model = 2;
                result[mcs[i].Index + 1].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 2].idx_Model = 2;

                for (int i2 = mcs[i].Index + 2; i2 < mcs[i].Index + mcs[i].Length - 2; i2++)
                {
                    //to u; bi-> biu
                    if (result[i2].idx_Style == 2 || result[i2].idx_Style == 21)
                        result[i2].idx_Style++;
                    else if (result[i2].idx_Style == 0)
                        result[i2].idx_Style = 1;
                }
            }
            //删除线
            mcs = Regex.Matches(text, @"~{2}[^ |^~].*?~{2}");
            for (int i = 0; i < mcs.Count; i++)
            {
                result[mcs[i].Index].hide = true;
                result[mcs[i].Index + mcs[i].Length - 1].hide = true;
                result[mcs[i].Index + 1].hide = true;
                result[mcs[i].Index + mcs[i].Length - 2].hide = true;
                result[mcs[i].Index].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 1].idx_Model = 2;
                result[mcs[i].Index + 1].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 2].idx_Model = 2;

                for (int i2 = mcs[i].Index + 2; i2 < mcs[i].Index + mcs[i].Length - 2; i2++)
                {
                    result[i2].idx_Style = 7;
                }
            }
            //背景色
            mcs = Regex.Matches(text, @"`{2}[^ |^`].*?`{2}");
            for (int i = 0; i < mcs.Count; i++)
            {
                result[mcs[i].Index].hide = true;
                result[mcs[i].Index + mcs[i].Length - 1].hide = true;
                result[mcs[i].Index + 1].hide = true;
                result[mcs[i].Index + mcs[i].Length - 2].hide = true;
                result[mcs[i].Index].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 1].idx_Model = 2;
                result[mcs[i].Index + 1].idx_Model = 1;
                result[mcs[i].Index + mcs[i].Length - 2].idx_Model = 2;

                for (int i2 = mcs[i].Index + 2; i2 < mcs[i].Index + mcs[i].Length - 2; i2++)
                {
                    if (text[i2].ToString().Trim().Length > 0)
                        result[i2].idx_Style = 9;
                    else
                        result[i2].idx_Style = 0;
                }
            }



            //标记同时符合30个以内字母后跟小数点或30个以内字母+撇号+30个以内字母规则，或符合度数标准规则（使用不间断空格）时，不显示换行符。
            //这样能避免“U.S.姓名”出现加撇换行的情况，但类似“U'.S.姓名”的情况将无法判定
            idx_Fnt = Get_FontStyleModel(this.Fnt_MemoFlag);
            // Matches of the pattern_Flag field take Fnt_MemoFlag metrics, idx_Fnt 10 and that
            // font's style index, across the whole match.
            mcs = Regex.Matches(text, pattern_Flag);
            sz = TextRenderer.MeasureText(gp, "字", this.Fnt_MemoFlag, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
            ins1 = (short)Math.Ceiling((sz.Width * (CharSpace - 1)));
            ins2 = (short)Math.Ceiling(((sz.Width * (CharSpace - 1)) / 2));
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Fnt = 10;
                    result[i2].idx_Style = idx_Fnt;
                    result[i2].height = (short)sz.Height;
                    if (result[i2].doubleChar > 0)
                    {
                        result[i2].width = (short)sz.Width;
                        result[i2].ins = ins1;
                    }
                    else
                    {
                        sz2 = TextRenderer.MeasureText(gp, text[i2].ToString(), this.Fnt_MemoFlag, new Size(max, max), TextFormatFlags.TextBoxControl | TextFormatFlags.PreserveGraphicsTranslateTransform);
                        result[i2].width = (short)sz2.Width;
                        result[i2].ins = (short)ins2;
                    }
                }
            }

            // These spans reset idx_Model to -1 and undo the punctuation classes set earlier. For
            // "U.S", letters + '.' + letters match, so the '.' that got 2 now has -1. Degree
            // coordinates and hh:mm:ss times with an optional am/pm are handled the same way.
            mcs = Regex.Matches(text, @"([A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+(\.{1}|\'{1}))+[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+|\-*[1-9][0-9]*°[1-9][0-9]+'{1}[1-9][0-9]*\""\-[1-9][0-9]*[d][1-9][0-9]*[m][0-9]+[s]|\-[1-9][0-9]*°[1-9][0-9]*\.[0-9]+'\-[1-9][0-9]*[d][1-9][0-9]*\.[0-9]+[m]|\-[1-9][0-9]\.[1-9][0-9]*°\-[1-9][0-9]*\.[1-9][0-9]*[d]|[1-9][0-9]*°N,[1-9][0-9]*°'*[E]|(am|AM|pm|PM)*[0-9]{2}:[0-9]{2}:[0-9]{2}(am|AM|pm|PM)*");
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Model = -1;
                }
            }
            //对示例1.2.ab  .ab 1+2 3-2 7/4 5*9 ,号两端进行判定。(会遇见调换符号的情况)
            mcs = Regex.Matches(text, @"([0-9]\.{1}[0-9]*)|([0-9]\+{1}[0-9]*)|([0-9]/{1}[0-9]*)|([0-9]\*{1}[0-9]*)|([0-9]\-{1}[0-9]*)");
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Model = -1;
                }
            }
            //金额
            mcs = Regex.Matches(text, @"\p{Sc}");
            for (int i = 0; i < mcs.Count; i++)
            {
                for (int i2 = mcs[i].Index; i2 < mcs[i].Index + mcs[i].Length; i2++)
                {
                    result[i2].idx_Model = -1;
                }
            }

            //回车
            for (int i = 0; i < text.Length; i++)
            {
                // A newline takes no width, spacing or style. The char after it gets idx_Model 0,
                // which replaces any punctuation class it had.
                if (text[i] == '\n')
                {
                    result[i].width = 0;
                    result[i].ins = 0;
                    result[i].idx_Style = 0;
                    if (i + 1 < text.Length)
                        result[i + 1].idx_Model = 0;
                }
                //因不可见导致间隔问题
                if (result[i].hide)
                {
                    result[i].width = 0;
                    result[i].ins = 0;
                }
            }
            //变宽字符
            for (int i = 0; i < result.Count; i++)
            {
                // The low half of a surrogate pair gets zero width and spacing, so the pair
                // advances by the high half's width only.
                if (result[i].byteInfo == 1)
                {
                    result[i + 1].width = 0;
                    result[i + 1].ins = 0;
                }
                //删除线和下划线（除双连号）与优化同步
                else if (result[i].hide)
                {
                    result[i].width = 0;
                    result[i].ins = 0;
                }
            }



            // The Graphics is released only after the last measurement above.
            gp.Dispose();
            return result;
        }

        /// <summary>
        /// 任务线程 创建顺序信息列表
        /// </summary>
        /// <param name="length"></param>
        /// <returns></returns>
        private List<CharInfo> Task_Create_TempList(int length)
        {
            // Placeholder records with default values only, no measuring; the count equals length.
            var r = new List<CharInfo>();
            for (int i = 0; i < length; i++)
                r.Add(new CharInfo(0, 0, -1, (int)Utils.CharType.ASCII字符, 0, false, 0, 0, 0, 0, 0, -1, false, 0, false));//与-1比较
            return r;
        }

        public void Refres_Margin_Line()
        {
            // The order matters: line info is cleared, the start of the line holding scr_CurrIdx
            // is found, and the text is rewrapped before any char's line field is read.
            Line_ClearInfo();
            Line_Find_SpecifiedLineStart(this.scr_CurrIdx);
            Line_AutoWarp();

            // The view moves only when the current index lies outside the visible range Scr_Start
            // to Scr_End.
            if (scr_CurrIdx < this.Scr_Start || scr_CurrIdx > this.Scr_End)
            {
                Line_ShowCurrLine();
            }

            // scr_CurrIdx must be a valid index into Lst_CharInfo_Text, and line is read after
            // wrapping so that it is current.
            Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;

            Refresh();
            MyCaret_Updata();
        }

        public void Refresh_WordSpace()
        {
            for (int i = 0; i < Lst_CharInfo_Text.Count; i++)
            {
                // Every char gets the full spacing formula, whatever spacing class it had at
                // creation. For example, width 8 with CharSpace 1.5 gives 4, and chars with width
                // 0 get 0.
                Lst_CharInfo_Text[i].ins = (short)Math.Ceiling((Lst_CharInfo_Text[i].width * (CharSpace - 1)));
            }
            //刷新显示
            Refres_Margin_Line();
        }

        public void UpdateList()
        {
            // Resets scrolling, selection and caret state before the line and edit data are
            // rebuilt.
            Scr_Start = 0;
            Scr_End = 0;
            selectString = string.Empty;
            selectStart = -1;
            selectEnd = -1;
            this.Caret_Old_X = this.MarginLeft;
            this.caret_OurRange = false;

            // Line info and both the edit and replace stacks are cleared, so undo history from the
            // old text is dropped.
            Lst_LineInfo.Clear();
            Lst_EditStack.Clear();
            Lst_ReplaceStack.Clear();
            Edit_AddLineBreak();

            // These are set after Edit_AddLineBreak, so sIdx is -1 and both undo and redo flags
            // are false once the call returns.
            this.sIdx = -1;
            this.CanUndo = false;
            this.CanRedo = false;
        }
    }
}
