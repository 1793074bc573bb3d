using System.Drawing.Printing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord
{
    public partial class Print_Form : Form
    {
        /// <summary>
        /// Draws one page of prnStrs, from linesPrinted up to the next page break, and asks for
        /// another page while items are left. The face page and the contents pages count in
        /// PageCount; the body pages are numbered by pageNumber, as the contents entries were.
        /// </summary>
        private void PDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // On a printer Mono (libgdiplus) takes the hundredths of an inch as points; the
            // pages are scaled back to size. One Graphics serves every page, so it is set, not added.
            if (Type.GetType("Mono.Runtime") != null && !((PrintDocument)sender).PrintController.IsPreview)
            {
                e.Graphics.Transform = new System.Drawing.Drawing2D.Matrix(0.72f, 0, 0, 0.72f, 0, 0);
            }
            int i = linesPrinted;
            bool facePage = prnStrs.FindIndex(i, s => s.str == "*EndOfPrintFacePage*") >= 0;
            if (!facePage && prnStrs.FindIndex(i, s => s.str == "*EndMenuList*") >= 0)
            {
                PageCount++;
                linesPrinted = PrintMenuPage(e, i);
                e.HasMorePages = linesPrinted < prnStrs.Count;
                return;
            }

            float left = e.MarginBounds.Left, top = e.MarginBounds.Top;
            float lineTop = e.Graphics.MeasureString("字", MainFrm.Cw.Prn_text_Fnt, max, sf).Height;
            float lineOffset = lineTop * (MainFrm.Cw.Prn_LineHeight - 1);
            float memoTop = e.Graphics.MeasureString("字", MainFrm.Cw.Prn_Memo_Fnt, max, sf).Height;
            float memoLine = memoTop + memoTop * (MainFrm.Cw.Prn_LineHeight - 1);
            float lineHeight = 0;
            lineStar = -1;
            for (; i < prnStrs.Count; i++)
            {
                MyString s = prnStrs[i];
                if (s.str == softSplitPageFlag || s.str == hardSplitPageFlag || s.str == "*EndOfPrintFacePage*")
                {
                    break;
                }
                if (s.str == "\n" || s.str == "\r\n" || s.str == spaceLineFlag)
                {
                    // A line is drawn when its break comes; a break with no runs before it only
                    // moves down for a blank line. The gaps are those the pages were cut with.
                    bool afterMemo = i > 0 && (prnStrs[i - 1].lever.StartsWith("X") || prnStrs[i - 1].lever == "Y");
                    if (lineStar != -1)
                    {
                        lineEnd = i - 1;
                        CalcAndPrintCurrLine(e, sf, left, top, prnStrs[lineStar].flag, memo_Offset);
                    }
                    if (lineStar != -1 || s.str == spaceLineFlag)
                    {
                        top += (afterMemo ? memoLine : (lineStar != -1 ? lineHeight : lineTop) + lineOffset) - s.lineSpace;
                    }
                    lineStar = -1;
                    lineHeight = 0;
                }
                else if (s.str.StartsWith("【打印图片】"))
                {
                    using MemoryStream ms = new(Convert.FromBase64String(s.str.Substring("【打印图片】".Length)));
                    using Image img = Image.FromStream(ms);
                    float w = img.Width * 100f / img.HorizontalResolution, h = img.Height * 100f / img.VerticalResolution;
                    e.Graphics.DrawImage(img, rb_PrnImg_Middle.Checked ? left + (prn_width - w) / 2 : left, top, w, h);
                    top += h + lineOffset - s.lineSpace;
                }
                else
                {
                    // A note label sets the indent of the note's wrapped lines, as it did when
                    // the lines were cut; any other text run clears it.
                    if (s.lever == "Y")
                    {
                        memo_Offset = e.Graphics.MeasureString(s.str, MainFrm.Cw.Prn_Memo_Fnt, max, sf).Width + MainFrm.Cw.Prn_WordSpace * s.str.Length;
                    }
                    else if (!s.lever.StartsWith("X"))
                    {
                        memo_Offset = 0;
                    }
                    // The note separator is drawn as a rule.
                    if (s.str == memoSplit)
                    {
                        s.str = prnmemoSplit;
                    }
                    if (lineStar == -1)
                    {
                        lineStar = i;
                        if (ConvertLeverToInt(s.lever) < 7)
                        {
                            lastPageTitle = GetCurrPageTitle(i);
                        }
                    }
                    lineHeight = Math.Max(lineHeight, e.Graphics.MeasureString("字", s.font, max, sf).Height);
                }
            }
            if (lineStar != -1)
            {
                lineEnd = i - 1;
                CalcAndPrintCurrLine(e, sf, left, top, prnStrs[lineStar].flag, memo_Offset);
            }

            if (facePage)
            {
                PageCount++;
            }
            else
            {
                pageNumber++;
                if (cb_PrintPageInfo.Checked)
                {
                    float printPageNumberleft = 0;
                    PrintPageHeaderAndFooter(e, sf, MainFrm.Cw.Prn_PageNumberColor, MainFrm.Cw.Prn_PageNumber_Font,
                        e.Graphics.MeasureString("字", MainFrm.Cw.Prn_PageNumber_Font, max, sf).Height, pageNumber, ref printPageNumberleft);
                }
            }
            // The break that ended the page is passed over.
            linesPrinted = Math.Min(i + 1, prnStrs.Count);
            e.HasMorePages = linesPrinted < prnStrs.Count;
        }

        /// <summary>
        /// Draws one page of the contents from item i and returns the item the next page starts
        /// with. A page or column is full where the contents were cut: when the next entry's
        /// height no longer fits, counting each entry's height and line offset. With two columns
        /// the second column starts at the top the title left, odd_even_Number telling which
        /// column is being filled.
        /// </summary>
        private int PrintMenuPage(PrintPageEventArgs e, int i)
        {
            float colWidth = rb_Menu_Double.Checked ? prn_width / 2 - prn_Inc : prn_width;
            float lineOffset = e.Graphics.MeasureString("字", MainFrm.Cw.Prn_text_Fnt, max, sf).Height * (MainFrm.Cw.Prn_LineHeight - 1);
            float top = e.MarginBounds.Top, used = 0, firstUsed = 0;
            odd_even_Number = 0;
            firstTopMargin = top;
            prn_StarLeft = e.MarginBounds.Left;
            Prn_EndRight = prn_StarLeft + colWidth;
            if (i < prnStrs.Count && prnStrs[i].str == "*StarMenuList*")
            {
                i++;
            }
            for (; i < prnStrs.Count; i++)
            {
                MyString s = prnStrs[i];
                if (s.str == "*EndMenuList*" || s.str == "90**M**G**")
                {
                    return i + 1;
                }
                float h = e.Graphics.MeasureString("字", s.font, max, sf).Height;
                float spaceWidth = e.Graphics.MeasureString("字", s.font, max, sf).Width / 2;
                StringInfo si;
                float x;
                if (s.str.StartsWith("90"))
                {
                    // The contents title is centred over the page and followed by one title line
                    // of space.
                    si = new StringInfo(s.str.Substring(2));
                    float w = 0;
                    for (int j = 0; j < si.LengthInTextElements; j++)
                    {
                        string t = si.SubstringByTextElements(j, 1);
                        w += t.Trim() == "" ? spaceWidth : e.Graphics.MeasureString(t, s.font, max, sf).Width;
                    }
                    x = e.MarginBounds.Left + (prn_width - w) / 2;
                    DrawMenuString(e, s, si, spaceWidth, x, top);
                    top += h + lineOffset - s.lineSpace;
                    used += h + lineOffset;
                    if (i + 1 < prnStrs.Count && !prnStrs[i + 1].str.StartsWith("90"))
                    {
                        float titleLine = e.Graphics.MeasureString("字", MainFrm.Cw.Prn_Menu_Title_Fnt, max, sf).Height + lineOffset;
                        top += titleLine;
                        used += titleLine;
                        firstTopMargin = top;
                        firstUsed = used;
                    }
                    continue;
                }
                if (used > firstUsed && (int)(used + h) > prn_Height)
                {
                    if (!rb_Menu_Double.Checked || odd_even_Number == 1)
                    {
                        return i;
                    }
                    odd_even_Number = 1;
                    top = firstTopMargin;
                    used = firstUsed;
                    prn_StarLeft = e.MarginBounds.Left + prn_width - colWidth;
                    Prn_EndRight = e.MarginBounds.Left + prn_width;
                }
                // An entry is "9", its level, the text, and on its last line the leader mark, the
                // page and menuPageAddInfo.
                string text = s.str.Substring(2), num = "";
                if (text.EndsWith(menuPageAddInfo))
                {
                    text = text.Remove(text.Length - menuPageAddInfo.Length);
                    Match m = Regex.Match(text, @"\d+$");
                    if (m.Success)
                    {
                        num = m.Value;
                        text = text.Remove(m.Index);
                    }
                    if (text.EndsWith(MainFrm.Cw.Prn_Menu_Flag))
                    {
                        text = text.Remove(text.Length - MainFrm.Cw.Prn_Menu_Flag.Length);
                    }
                }
                si = new StringInfo(text);
                x = DrawMenuString(e, s, si, spaceWidth, prn_StarLeft + s.leftOffset, top);
                if (num != "")
                {
                    PrintPageNumbner(e, top, s.font, num, i, x);
                }
                top += h + lineOffset - s.lineSpace;
                used += h + lineOffset;
            }
            return i;
        }

        /// <summary>
        /// Draws a contents line one text element at a time, a blank counting half a "字", and
        /// returns where it ends.
        /// </summary>
        private float DrawMenuString(PrintPageEventArgs e, MyString s, StringInfo si, float spaceWidth, float x, float top)
        {
            using SolidBrush brush = new(s.color);
            for (int j = 0; j < si.LengthInTextElements; j++)
            {
                string t = si.SubstringByTextElements(j, 1);
                if (t.Trim() == "")
                {
                    x += spaceWidth;
                    continue;
                }
                e.Graphics.DrawString(t, s.font, brush, x, top, sf);
                x += e.Graphics.MeasureString(t, s.font, max, sf).Width;
            }
            return x;
        }

        private void PDocument_EndPrint(object? sender, PrintEventArgs e)
        {
            lines.Clear();
            prnStrs.Clear();
            linesPrinted = 0;
            // The preview counts as untouched only when Minimum, Maximum and Value are all zero;
            // once set, later print runs leave its range alone.
            if (pv is not null && pv.num_PageNumber.Maximum == pv.num_PageNumber.Minimum &&
                                  pv.num_PageNumber.Minimum == pv.num_PageNumber.Value &&
                                  pv.num_PageNumber.Value == (decimal)0)
            {
                // Minimum goes up before Maximum and Value, so Value is never below Minimum.
                pv.num_PageNumber.Minimum = (decimal)1;
                pv.num_PageNumber.Maximum = PageCount + pageNumber;
                pv.num_PageNumber.Value = pv.num_PageNumber.Minimum;
                pv.lab_PageCount.Text = (PageCount + pageNumber).ToString();
                pv.Focus();
            }
            // pageNumber is reset only after the preview range has used it.
            pageNumber = 0;// Reset for next print run.
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
