/*
 * Lays out and draws one printed line made of styled text segments, prnStrs[lineStar..lineEnd],
 * onto a print page. CalcAndPrintCurrLine first measures the segments and picks a placement:
 * centered, right-aligned, justified by resizing blank runs or glyph gaps, or natural spacing when
 * the line ends a paragraph. It then aligns every segment to the tallest font and draws each text
 * element separately, advancing leftMargin as it goes. Separator rules, underline, strikeout, wave
 * lines and emphasis dots are chosen by each segment's lever code. Underline and strikeout are
 * drawn by Print_UserDefLine and wave lines by DrawWaveLine, each from start positions recorded
 * earlier during that advance; lineStar, lineEnd, prnStrs, prn_width, scale, max, sf and
 * MainFrm.Cw are shared form state read throughout.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// 打印窗体
    /// </summary>
    public partial class Print_Form : Form
    {
        /// <summary>
        /// 当前行打印方式
        /// </summary>
        /// <param name="e">打印事件参数</param>
        /// <param name="sf">打印规划</param>
        /// <param name="leftMargin">打印X</param>
        /// <param name="topMargin">打印Y</param>
        private void CalcAndPrintCurrLine(PrintPageEventArgs e, StringFormat sf, float leftMargin, float topMargin,
            int flag, float memo_Offset)
        {
            // lineWidth gets the line's natural width; ct counts drawn text elements; d and
            // dContainCt collect the width and character count of the inner blank runs that
            // justification may shrink or stretch.
            float lineWidth = 0;
            var ct = 0;
            var dContainCt = 0;
            var d = 0f;

            // Only the first segment decides the indent: if its lever starts with "X", the whole
            // line shifts right by memo_Offset and the usable width shrinks by the same amount.
            float widthiness = prn_width;
            if(prnStrs[lineStar].lever.StartsWith("X"))
            {
                leftMargin += memo_Offset;
                widthiness -= memo_Offset;
            }

            //计算宽度
            for (var i = lineStar; i <= lineEnd; i++)
            {
                //为了防止对空的字符串取StringInfo报错，分情况对空和非空进行处理
                if (prnStrs[i].str.Trim() == "")
                {

                    // A leading blank run is counted only when the line is not centered, matching
                    // the startSkip step below, which also advances past it only when flag != 1.
                    // Each blank character costs half the width of "字" plus Prn_WordSpace, and a
                    // trailing blank run (i == lineEnd after the first) is not counted at all.
                    if (i == lineStar)
                    {
                        if (flag != 1) lineWidth += (e.Graphics.MeasureString("字", prnStrs[i].font, max, sf).Width / 2f + MainFrm.Cw.Prn_WordSpace) * prnStrs[i].str.Length;
                    }
                    else if (i < lineEnd)
                    {
                        lineWidth += (e.Graphics.MeasureString("字", prnStrs[i].font, max, sf).Width / 2f + MainFrm.Cw.Prn_WordSpace) * prnStrs[i].str.Length;

                        // Inner blank runs become adjustable, except an "X" run directly after a
                        // first segment that ends with Prn_M_Last; the drawing loop repeats this
                        // test so both passes treat that run the same way.
                        if (prnStrs[i].lever.StartsWith("X"))
                        {
                            if (i != lineStar + 1 || !prnStrs[lineStar].str.EndsWith(MainFrm.Cw.Prn_M_Last))
                            {
                                d += (e.Graphics.MeasureString("字", prnStrs[i].font, max, sf).Width / 2f + MainFrm.Cw.Prn_WordSpace) * prnStrs[i].str.Length;
                                dContainCt += prnStrs[i].str.Length;
                            }
                        }
                        else
                        {
                            d += (e.Graphics.MeasureString("字", prnStrs[i].font, max, sf).Width / 2f + MainFrm.Cw.Prn_WordSpace) * prnStrs[i].str.Length;
                            dContainCt += prnStrs[i].str.Length;
                        }

                    }


                }
                else
                {
                    // Non-blank text is measured one text element at a time, so a surrogate pair
                    // or a base-plus-combining sequence counts once; each element adds
                    // Prn_WordSpace, and ct - 1 is the number of glyph gaps that receive offset.
                    var si = new StringInfo(prnStrs[i].str);
                    for (var j = 0; j < si.LengthInTextElements; j++)
                    {
                        lineWidth += e.Graphics.MeasureString(si.SubstringByTextElements(j, 1), prnStrs[i].font, max, sf).Width
                            + MainFrm.Cw.Prn_WordSpace;
                        ct++;
                    }
                }
            }

            //偏移量计算
            var offset = 0f;
            var reduce = 0f;

            bool hasN = false;
            bool keepSpacing = false;
            // hasN is true when the segment after this line is exactly "\r\n", meaning the line
            // closes a paragraph and is not stretched.
            if (lineEnd < prnStrs.Count - 1 && prnStrs[lineEnd + 1].str == "\r\n") hasN = true;

            // On overflow, blank runs are shrunk first, by at most half their average width plus 1
            // per character, and the rest of the excess is spread over the glyph gaps.
            if (lineWidth > widthiness)
            {
                // Example: widthiness 500, lineWidth 530, d 40 over 4 blanks gives a cap of
                // 40/4/2+1 = 6; 30/4 = 7.5 exceeds it, so reduce = 6 and, with ct = 31, offset =
                // (30 - 24)/30 = 0.2.
                if (dContainCt > 0 && (lineWidth - widthiness) / dContainCt > (d / dContainCt / 2 + 1))
                {
                    reduce = (d / dContainCt / 2 + 1);
                    offset = (float)(lineWidth - widthiness - reduce * dContainCt) / (ct - 1);
                }
                else
                {
                    // When the excess per blank is within the cap, reduce stays 0 and the whole
                    // excess goes to the glyph gaps.
                    offset = (lineWidth - widthiness) / (ct - 1);
                }
                

            }
            else if (flag == 1)
            {
                // Centering uses the full prn_width, not the memo-reduced width; offset is still 0
                // on this path.
                leftMargin += (prn_width - lineWidth) / 2;
                leftMargin -= offset;
            }
            else if (flag == 2)
            {
                // Right alignment places the line's natural width flush with the right edge of
                // prn_width.
                leftMargin += prn_width - lineWidth;
            }
            else if (!hasN)
            {
                // A wrapped line is justified: lineWidth - widthiness is zero or negative here, so
                // reduce or offset is negative and subtracting it later widens the blank runs or,
                // without any, the glyph gaps. Example: 20 short over 4 blanks gives reduce = -5.
                if (dContainCt > 0)
                {
                    reduce = ((lineWidth - widthiness)) / dContainCt;
                }
                else
                {
                    offset = ((lineWidth - widthiness)) / (ct - 1);
                }

            }
            else
            {
                // The last line of a paragraph keeps natural spacing; keepSpacing stops both
                // reduce and offset from being applied.
                keepSpacing = true;
            }

            //准备下划线或删除线的信息
            var tempY = 0f;
            // Underline and strikeout are drawn after the text: these hold whether one is pending,
            // its start x and its vertical offset.
            var showUnderline = false;
            var showStrikeout = false;
            var xStartUnder = leftMargin;
            var xStartStrikeout = leftMargin;
            var LineOffsetUnder = 0f;
            var LineOffsetStrikeout = 0f;

            var hasWave = false;
            var xStartWave = leftMargin;
            var yStartWave = 0f;

            var currentLineOffSet = 0f;
            // The segment with the tallest font sets the reference metrics that every segment is
            // aligned against.
            var maxFontHeight = -1;
            var maxFontHeightIdx = lineStar;
            for (var i = lineStar; i <= lineEnd; i++)
            {
                if (maxFontHeight < prnStrs[i].font.Height)
                {
                    maxFontHeight = prnStrs[i].font.Height;
                    maxFontHeightIdx = i;
                }
            }
            var fontFamily3 = new FontFamily(prnStrs[maxFontHeightIdx].font.Name);
            var fontMaxH = new Font(fontFamily3, prnStrs[maxFontHeightIdx].font.Size, prnStrs[maxFontHeightIdx].font.Style);
            // Ascent, descent and line spacing are converted from design units to the font's Size
            // units by scaling with Size / EmHeight, always using Regular style metrics.
            var currentTopOffset = (fontMaxH.Size * fontFamily3.GetCellAscent(FontStyle.Regular) / fontFamily3.GetEmHeight(FontStyle.Regular));
            var tempDescent = (fontMaxH.Size * fontFamily3.GetCellDescent(FontStyle.Regular) / fontFamily3.GetEmHeight(FontStyle.Regular));
            var lineSpacing = (fontMaxH.Size * fontFamily3.GetLineSpacing(FontStyle.Regular) / fontFamily3.GetEmHeight(FontStyle.Regular));

            var startSkip = 0;
            // A leading blank run is never drawn; it only moves the pen right when the line is not
            // centered.
            if (prnStrs[lineStar].str.Trim() == "")
            {
                if (flag != 1)
                {
                    leftMargin += (e.Graphics.MeasureString("字", prnStrs[lineStar].font, max, sf).Width / 2f + MainFrm.Cw.Prn_WordSpace) * prnStrs[lineStar].str.Length;
                }
                startSkip++;
            }

            for (var i = lineStar + startSkip; i <= lineEnd; i++)
            {
                // With memo-last placement and page info enabled, any "X..." or "Y" segment on
                // this line clears lastPageTitle.
                if ((prnStrs[i].lever.StartsWith("X") || prnStrs[i].lever == "Y") && (rb_MemoLast.Checked && cb_PrintPageInfo.Checked))
                    lastPageTitle = "";
                //打印分隔线
                if (prnStrs[i].str == prnmemoSplit && prnStrs[i].lever == "X")
                {
                    // A separator segment becomes a solid 1-pixel rule a quarter of prn_width
                    // long, centered when cb_Memo_Middle is checked and otherwise starting at the
                    // page margin, about 0.7 of the font height (divided by scale) below the line
                    // top.
                    using var p = new Pen(Color.Black, 1) { DashStyle = DashStyle.Solid };

                    if (cb_Memo_Middle.Checked)
                        e.Graphics.DrawLine(p, e.MarginBounds.Left + (prn_width - prn_width / 4) / 2,
                            topMargin + 1 + prnStrs[i].font.Height * 0.7f / scale,
                            e.MarginBounds.Left + (prn_width - prn_width / 4) / 2 + prn_width / 4,
                            topMargin + 1 + prnStrs[i].font.Height * 0.7f / scale);
                    else
                        e.Graphics.DrawLine(p, e.MarginBounds.Left, topMargin + 1 + prnStrs[i].font.Height * 0.7f / scale, e.MarginBounds.Left + prn_width / 4, topMargin + 1 + prnStrs[i].font.Height * 0.7f / scale);
                }
                else
                {


                    // tempY is the vertical shift of this segment: for the tallest font it is
                    // lineSpacing - ascent - descent, and for another font it also adds the
                    // font-height difference divided by scale, so mixed sizes share a baseline.
                    var fontFamily1 = new FontFamily(prnStrs[i].font.Name);
                    var fontCurr = new Font(fontFamily1, prnStrs[i].font.Size, prnStrs[i].font.Style);
                    currentTopOffset = (fontCurr.Size * fontFamily1.GetCellAscent(FontStyle.Regular) / fontFamily1.GetEmHeight(FontStyle.Regular));

                    currentLineOffSet = (fontCurr.Size * fontFamily1.GetLineSpacing(FontStyle.Regular) / fontFamily1.GetEmHeight(FontStyle.Regular));

                    //先画出尚未画出的波浪线
                    if (hasWave)
                    {
                        // A wave from the previous segment is finished here, before tempY is
                        // recomputed, so it still uses that segment's vertical shift and ends at
                        // the current x.
                        DrawWaveLine(e.Graphics, MainFrm.Cw.Prn_text_Fnt_Color, xStartWave, leftMargin, yStartWave + tempY);
                        hasWave = false;
                    }

                    //偏移修正
                    if (fontCurr.Name == fontMaxH.Name && fontCurr.Size == fontMaxH.Size)
                        tempY = lineSpacing - currentTopOffset - tempDescent;
                    else
                        tempY = (fontMaxH.Height - fontCurr.Height) / scale + (currentLineOffSet - currentTopOffset) - tempDescent;
                    // "G" and "Z" segments are moved up by a reference line spacing minus their
                    // own ascent. The reference is the nearest plain, non-blank segment on the
                    // line (not "X...", "Y" or "Z"), searched backward first and then forward,
                    // falling back to the tallest font.
                    if (prnStrs[i].lever == "G" || prnStrs[i].lever == "Z")
                    {
                        var fdx = -1;
                        Font fontMaxH2;
                        float lineSpacing2;
                        // For a middle segment the search goes backward to lineStar and, if
                        // nothing qualifies, forward to lineEnd.
                        if (i > lineStar && i < lineEnd)
                        {
                            for (var bPrn = i - 1; bPrn >= lineStar; bPrn--)
                            {
                                if (!prnStrs[bPrn].lever.StartsWith("X") && prnStrs[bPrn].lever != "Y" && prnStrs[bPrn].lever != "Z" && prnStrs[bPrn].str.Trim() != "")
                                {
                                    fdx = bPrn;
                                    break;
                                }
                            }
                            if (fdx == -1)
                            {
                                for (var bPrn = i + 1; bPrn <= lineEnd; bPrn++)
                                {
                                    if (!prnStrs[bPrn].lever.StartsWith("X") && prnStrs[bPrn].lever != "Y" && prnStrs[bPrn].lever != "Z" && prnStrs[bPrn].str.Trim() != "")
                                    {
                                        fdx = bPrn;
                                        break;
                                    }
                                }
                            }

                            // With no qualifying neighbour, the tallest font's metrics are used; a
                            // found neighbour is rebuilt in Regular style to get its line spacing.
                            if (fdx == -1)
                            {
                                fontMaxH2 = fontMaxH;
                                lineSpacing2 = lineSpacing;
                            }
                            else
                            {
                                var fontFamily2 = new FontFamily(prnStrs[fdx].font.Name);
                                fontMaxH2 = new Font(fontFamily2, prnStrs[fdx].font.Size, FontStyle.Regular);
                                lineSpacing2 = (fontMaxH2.Size * fontFamily2.GetLineSpacing(FontStyle.Regular) / fontFamily2.GetEmHeight(FontStyle.Regular));
                            }
                        }
                        else if (i > lineStar && i == lineEnd)
                        {
                            // For the last segment only earlier segments are searched.
                            for (var bPrn = i - 1; bPrn >= lineStar; bPrn--)
                            {
                                if (!prnStrs[bPrn].lever.StartsWith("X") && prnStrs[bPrn].lever != "Y" && prnStrs[bPrn].lever != "Z" && prnStrs[bPrn].str.Trim() != "")
                                {
                                    fdx = bPrn;
                                    break;
                                }
                            }
                            if (fdx == -1)
                            {
                                fontMaxH2 = fontMaxH;
                                lineSpacing2 = lineSpacing;
                            }
                            else
                            {
                                var fontFamily2 = new FontFamily(prnStrs[fdx].font.Name);
                                fontMaxH2 = new Font(fontFamily2, prnStrs[fdx].font.Size, FontStyle.Regular);
                                lineSpacing2 = (fontMaxH2.Size * fontFamily2.GetLineSpacing(FontStyle.Regular) / fontFamily2.GetEmHeight(FontStyle.Regular));
                            }
                        }

                        else if (i == lineStar && i < lineEnd)
                        {
                            for (var bPrn = i - 1; bPrn >= lineStar; bPrn--)
                            {
                                if (!prnStrs[bPrn].lever.StartsWith("X") && prnStrs[bPrn].lever != "Y" && prnStrs[bPrn].lever != "Z")
                                {
                                    fdx = bPrn;
                                    break;
                                }
                            }
                            if (fdx == -1)
                            {
                                fontMaxH2 = fontMaxH;
                                lineSpacing2 = lineSpacing;
                            }
                            else
                            {
                                var fontFamily2 = new FontFamily(prnStrs[fdx].font.Name);
                                fontMaxH2 = new Font(fontFamily2, prnStrs[fdx].font.Size, FontStyle.Regular);
                                lineSpacing2 = (fontMaxH2.Size * fontFamily2.GetLineSpacing(FontStyle.Regular) / fontFamily2.GetEmHeight(FontStyle.Regular));
                            }
                        }
                        else
                        {
                            // A line of a single segment has no neighbours, so the tallest font is
                            // the reference.
                            fontMaxH2 = fontMaxH;
                            lineSpacing2 = lineSpacing;
                        }

                        //偏移修正
                        if (fontMaxH.Name == fontMaxH2.Name && fontMaxH.Size == fontMaxH2.Size)
                            tempY = tempY - lineSpacing + currentTopOffset;
                        else
                            tempY = tempY - lineSpacing2 + currentTopOffset;
                    }

                    //2023.03.24 解决重叠
                    var prnOriStr = prnStrs[i].font.Style.ToString();
                    // The Underline flag is removed from the stored font so the text is drawn
                    // without the font's own underline; the line is drawn later from xStartUnder
                    // by Print_UserDefLine, at the tallest font's height minus descent plus 1. The
                    // font in prnStrs stays changed.
                    if (prnOriStr.Contains("Underline", StringComparison.CurrentCulture))
                    {
                        prnStrs[i].font = new Font(prnStrs[i].font, prnStrs[i].font.Style ^ FontStyle.Underline);
                        xStartUnder = leftMargin;
                        LineOffsetUnder = fontMaxH.Height / scale - tempDescent + 1;
                        showUnderline = true;
                    }
                    // These lever codes, with or without the "X" prefix, request an underline even
                    // when the font has none.
                    if (prnStrs[i].lever == "n" || prnStrs[i].lever == "o" || prnStrs[i].lever == "r" || prnStrs[i].lever == "w" || prnStrs[i].lever == "Xn" || prnStrs[i].lever == "Xo" || prnStrs[i].lever == "Xr" || prnStrs[i].lever == "Xw")
                    {
                        xStartUnder = leftMargin;
                        LineOffsetUnder = fontMaxH.Height / scale - tempDescent + 1;
                        showUnderline = true;
                    }
                    // Strikeout is handled the same way, placed half the segment's font height
                    // (divided by scale) above the underline position.
                    if (prnOriStr.Contains("Strikeout", StringComparison.CurrentCulture))
                    {
                        prnStrs[i].font = new Font(prnStrs[i].font, prnStrs[i].font.Style ^ FontStyle.Strikeout);
                        xStartStrikeout = leftMargin;
                        LineOffsetStrikeout = fontMaxH.Height / scale - tempDescent - (prnStrs[i].font.Height / 2) / scale + 1;
                        showStrikeout = true;
                    }
                    // Wave lever codes first close any pending underline or strikeout at the
                    // current x, then start a wave here if none is open, placed the height of "字"
                    // below the line top.
                    if (prnStrs[i].lever == "b" || prnStrs[i].lever == "d" || prnStrs[i].lever == "f" || prnStrs[i].lever == "h" || prnStrs[i].lever == "j" || prnStrs[i].lever == "l" || prnStrs[i].lever == "q" || prnStrs[i].lever == "x" || prnStrs[i].lever == "Xb" || prnStrs[i].lever == "Xd" || prnStrs[i].lever == "Xf" || prnStrs[i].lever == "Xh" || prnStrs[i].lever == "Xj" || prnStrs[i].lever == "Xl" || prnStrs[i].lever == "Xq" || prnStrs[i].lever == "Xx")
                    {
                        Print_UserDefLine(e, i, leftMargin, topMargin + 1, ref showUnderline, ref showStrikeout,
                            xStartUnder, xStartStrikeout, LineOffsetUnder, LineOffsetStrikeout);
                        showUnderline = false;
                        showStrikeout = false;
                        var currCh = e.Graphics.MeasureString("字", prnStrs[i].font, max, sf);
                        if (!hasWave)
                        {
                            xStartWave = leftMargin;
                            yStartWave = topMargin + currCh.Height;
                            hasWave = true;
                        }
                    }
                    // Emphasis-dot lever codes also close pending underline or strikeout before
                    // their text is drawn.
                    if (prnStrs[i].lever == "c" || prnStrs[i].lever == "e" || prnStrs[i].lever == "g" ||
                                prnStrs[i].lever == "i" || prnStrs[i].lever == "k" || prnStrs[i].lever == "m" ||
                                prnStrs[i].lever == "u" || prnStrs[i].lever == "y" || prnStrs[i].lever == "Xc" || prnStrs[i].lever == "Xe" || prnStrs[i].lever == "Xg" ||
                                prnStrs[i].lever == "Xi" || prnStrs[i].lever == "Xk" || prnStrs[i].lever == "Xm" ||
                                prnStrs[i].lever == "Xu" || prnStrs[i].lever == "Xy")
                    {
                        Print_UserDefLine(e, i, leftMargin, topMargin + 1, ref showUnderline, ref showStrikeout,
                            xStartUnder, xStartStrikeout, LineOffsetUnder, LineOffsetStrikeout);
                        showUnderline = false;
                        showStrikeout = false;

                        if (hasWave && prnStrs[i].lever != "b" && prnStrs[i].lever != "d" && prnStrs[i].lever != "f" &&
                                prnStrs[i].lever != "h" && prnStrs[i].lever != "j" && prnStrs[i].lever != "l" &&
                                prnStrs[i].lever != "q" && prnStrs[i].lever != "x" && prnStrs[i].lever != "Xb" && prnStrs[i].lever != "Xd" && prnStrs[i].lever != "Xf" && prnStrs[i].lever != "Xh" && prnStrs[i].lever != "Xj" && prnStrs[i].lever != "Xl" && prnStrs[i].lever != "Xq" && prnStrs[i].lever != "Xx")
                        {
                            DrawWaveLine(e.Graphics, MainFrm.Cw.Prn_text_Fnt_Color, xStartWave, leftMargin, yStartWave + tempY);
                            hasWave = false;
                        }
                    }

                    if (hasWave && prnStrs[i].lever != "b" && prnStrs[i].lever != "d" && prnStrs[i].lever != "f" &&
                        prnStrs[i].lever != "h" && prnStrs[i].lever != "j" && prnStrs[i].lever != "l" &&
                        prnStrs[i].lever != "q" && prnStrs[i].lever != "x" && prnStrs[i].lever != "Xb" && prnStrs[i].lever != "Xd" && prnStrs[i].lever != "Xf" && prnStrs[i].lever != "Xh" && prnStrs[i].lever != "Xj" && prnStrs[i].lever != "Xl" && prnStrs[i].lever != "Xq" && prnStrs[i].lever != "Xx")
                    {
                        DrawWaveLine(e.Graphics, MainFrm.Cw.Prn_text_Fnt_Color, xStartWave, leftMargin, yStartWave + tempY);
                        hasWave = false;
                    }

                    // Blank segments only move the pen; non-blank segments are drawn element by
                    // element.
                    var comCt = new StringInfo(prnStrs[i].str);
                    if (prnStrs[i].str.Trim() == "")
                    {
                        // Each blank element moves the pen by half a "字" plus Prn_WordSpace, minus
                        // reduce under the same "X"/Prn_M_Last rule used during measuring, so
                        // justified blanks match what the width pass planned.
                        for (var j = 0; j < comCt.LengthInTextElements; j++)
                        {
                            leftMargin += e.Graphics.MeasureString("字", prnStrs[i].font, max, sf).Width / 2f + MainFrm.Cw.Prn_WordSpace;


                            if (prnStrs[i].lever.StartsWith("X"))
                            {
                                if ((i != lineStar + 1 || !prnStrs[lineStar].str.EndsWith(MainFrm.Cw.Prn_M_Last)) && !keepSpacing)
                                {
                                    leftMargin -= reduce;
                                }
                            }
                            else
                            {
                                if (!keepSpacing)
                                {
                                    leftMargin -= reduce;
                                }
                            }

                        }
                        // A wave segment that ends the line draws its wave now and skips the
                        // underline flush, because no later segment will close it.
                        if (hasWave)
                        {
                            if ((prnStrs[i].lever == "b" || prnStrs[i].lever == "d" || prnStrs[i].lever == "f" ||
                             prnStrs[i].lever == "h" || prnStrs[i].lever == "j" || prnStrs[i].lever == "l" ||
                             prnStrs[i].lever == "q" || prnStrs[i].lever == "x" || prnStrs[i].lever == "Xb" || prnStrs[i].lever == "Xd" || prnStrs[i].lever == "Xf" || prnStrs[i].lever == "Xh" || prnStrs[i].lever == "Xj" || prnStrs[i].lever == "Xl" || prnStrs[i].lever == "Xq" || prnStrs[i].lever == "Xx") && i == lineEnd)
                            {
                                DrawWaveLine(e.Graphics, MainFrm.Cw.Prn_text_Fnt_Color, xStartWave, leftMargin, yStartWave + tempY);
                                hasWave = false;
                                continue;
                            }

                        }
                        // Any pending underline or strikeout is drawn from its recorded start to
                        // the pen position after this blank run.
                        Print_UserDefLine(e, i, leftMargin, topMargin + 1, ref showUnderline, ref showStrikeout,
                            xStartUnder, xStartStrikeout, LineOffsetUnder, LineOffsetStrikeout);


                    }
                    else
                    {
                        for (var j = 0; j < comCt.LengthInTextElements; j++)
                        {
                            // Each element is drawn on its own so that Prn_WordSpace and the
                            // justification offset can be placed between elements.
                            e.Graphics.DrawString(comCt.SubstringByTextElements(j, 1), prnStrs[i].font, new SolidBrush(prnStrs[i].color), leftMargin, topMargin + tempY, sf);
                            var d1 = e.Graphics.MeasureString(comCt.SubstringByTextElements(j, 1), prnStrs[i].font, max, sf);
                            var d2 = e.Graphics.MeasureString("字", prnStrs[i].font, max, sf);
                            // The dot diameter is the glyph height divided by 7.5; for example a
                            // height of 30 gives 4, centered under the glyph just below the height
                            // of "字".
                            var markSz = d1.Height / 7.5f;

                            if (prnStrs[i].lever == "b" || prnStrs[i].lever == "d" || prnStrs[i].lever == "f" ||
                                    prnStrs[i].lever == "h" || prnStrs[i].lever == "j" || prnStrs[i].lever == "l" ||
                                    prnStrs[i].lever == "q" || prnStrs[i].lever == "x" || prnStrs[i].lever == "Xb" || prnStrs[i].lever == "Xd" || prnStrs[i].lever == "Xf" || prnStrs[i].lever == "Xh" || prnStrs[i].lever == "Xj" || prnStrs[i].lever == "Xl" || prnStrs[i].lever == "Xq" || prnStrs[i].lever == "Xx")
                            {
                                // For a wave segment the wave's y follows the most recent glyph
                                // height; the wave itself is drawn when the next segment begins or
                                // at line end.
                                hasWave = true;
                                yStartWave = topMargin + d1.Height;

                            }
                            else if (prnStrs[i].lever == "c" || prnStrs[i].lever == "e" || prnStrs[i].lever == "g" ||
                                     prnStrs[i].lever == "i" || prnStrs[i].lever == "k" || prnStrs[i].lever == "m" ||
                                     prnStrs[i].lever == "u" || prnStrs[i].lever == "y" || prnStrs[i].lever == "Xc" || prnStrs[i].lever == "Xe" || prnStrs[i].lever == "Xg" || prnStrs[i].lever == "Xi" || prnStrs[i].lever == "Xk" || prnStrs[i].lever == "Xm" || prnStrs[i].lever == "Xu" || prnStrs[i].lever == "Xy")
                            {
                                //着重号
                                e.Graphics.FillEllipse(new SolidBrush(prnStrs[i].color),
                                    new RectangleF(leftMargin + d1.Width / 2 - markSz / 2,
                                        topMargin + d2.Height + tempY - markSz / 5, markSz, markSz));


                            }
                            // The pen moves by the glyph width plus Prn_WordSpace, then by
                            // -offset, which squeezes gaps on overflow and widens them when
                            // justifying.
                            leftMargin += d1.Width + MainFrm.Cw.Prn_WordSpace;

                            if (!keepSpacing) leftMargin -= offset;
                        }

                        // Decoration start points are clamped so they never begin left of the
                        // page's left margin setting.
                        xStartUnder = xStartUnder < psd.PageSettings.Margins.Left ? psd.PageSettings.Margins.Left : xStartUnder;
                        xStartStrikeout = xStartStrikeout < psd.PageSettings.Margins.Left ? psd.PageSettings.Margins.Left : xStartStrikeout;
                        // As for blank runs, a wave segment at the end of the line closes its wave
                        // here and skips the underline flush.
                        if (hasWave)
                        {
                            if ((prnStrs[i].lever == "b" || prnStrs[i].lever == "d" || prnStrs[i].lever == "f" ||
                             prnStrs[i].lever == "h" || prnStrs[i].lever == "j" || prnStrs[i].lever == "l" ||
                             prnStrs[i].lever == "q" || prnStrs[i].lever == "x" || prnStrs[i].lever == "Xb" || prnStrs[i].lever == "Xd" || prnStrs[i].lever == "Xf" || prnStrs[i].lever == "Xh" || prnStrs[i].lever == "Xj" || prnStrs[i].lever == "Xl" || prnStrs[i].lever == "Xq" || prnStrs[i].lever == "Xx") && i == lineEnd)
                            {
                                DrawWaveLine(e.Graphics, MainFrm.Cw.Prn_text_Fnt_Color, xStartWave, leftMargin, yStartWave + tempY);
                                hasWave = false;
                                continue;
                            }
                        }
                        // Pending underline or strikeout for this segment is drawn up to the pen
                        // position after its last glyph.
                        Print_UserDefLine(e, i, leftMargin, topMargin + 1, ref showUnderline, ref showStrikeout,
                            xStartUnder, xStartStrikeout, LineOffsetUnder, LineOffsetStrikeout);

                    }

                }
            }
        }

        /// <summary>
        /// Draws a wave from start_X to end_X as a chain of cubic Béziers, each 3 × point wide and
        /// swinging 2 units above and below y; nothing is drawn unless end_X &gt; start_X. The "字"
        /// measurement uses the form's sf and max fields and MainFrm.Cw.Prn_text_Fnt.
        /// </summary>
        private void DrawWaveLine(Graphics g, Color color, float start_X, float end_X, float y)
        {
            //画波浪
            var p = new Pen(color, 1);

            if (end_X > start_X)
            {
                // Example: a "字" width of 20 gives point = 4 and a 12-unit period; from 100 to
                // 130, curves cover 100–112 and 112–124, and at 124 the tail rule below applies.
                var point = g.MeasureString("字", MainFrm.Cw.Prn_text_Fnt, max, sf).Width / 5;
                var height1 = y - 2f;
                var height2 = y + 2f;

                for (var startX = start_X; startX <= end_X; startX += point * 3)
                {
                    if (startX + point > end_X)
                        break;
                    if (startX + point * 3 <= end_X)
                        g.DrawBezier(p, startX, y, startX + point, height1, startX + point * 2, height2, startX + point * 3, y);
                    else
                    {
                        // When fewer than 3 points but at least 1 remain, point becomes a quarter
                        // of the rest, so the final curve covers three quarters of it: at 124 of
                        // 130, point = 1.5 and the curve ends at 128.5.
                        point = (end_X - startX) / 4;
                        g.DrawBezier(p, startX, y, startX + point, height1, startX + point * 2, height2, startX + point * 3, y);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Draws each pending decoration as a 1-pixel solid line in the segment's color, from its
        /// recorded start x to leftMargin, and clears its flag through ref so the caller does not
        /// draw it again.
        /// </summary>
        private void Print_UserDefLine(PrintPageEventArgs e, int idx, float leftMargin, float topMargin,
                ref bool hasUnderLine, ref bool hasStrikeout, float underLineStar, float strikeOutLineStar,
                float underLineoffset, float strikeOutOffset)
        {
            if (hasUnderLine)
            {
                using var p1 = new Pen(prnStrs[idx].color, 1) { DashStyle = DashStyle.Solid };
                // The underline's y is topMargin plus its offset; the caller passes topMargin + 1,
                // so both lines sit one unit lower than the raw offsets.
                e.Graphics.DrawLine(p1, underLineStar, topMargin + underLineoffset, leftMargin, topMargin + underLineoffset);
                hasUnderLine = false;
            }
            if (hasStrikeout)
            {
                using var p2 = new Pen(prnStrs[idx].color, 1) { DashStyle = DashStyle.Solid };
                e.Graphics.DrawLine(p2, strikeOutLineStar, topMargin + strikeOutOffset, leftMargin, topMargin + strikeOutOffset);
                hasStrikeout = false;
            }
        }
    }
}
