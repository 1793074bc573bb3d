/*
 * Lays out print pages by walking the prnStrs list of print items and inserting soft page-break
 * markers, picture markers and pending memo (批注) text wherever the running height countHeight
 * would pass prn_Height. It also draws the leader symbols and page number for an entry, and
 * prepares line and colour-run lists. CreatePrintPage drives the flow: it places queued pictures,
 * then calls GetNextLineHeight, which must run first because it sets NextLine_Tuple.
 * CalcMemoHeight reads that tuple, and JudgePrnAllMemo then flushes memos. These methods share
 * prnStrs, prnLessMemoStrs, picList, prn_Picture, cp, pageNumber and firstIsMemo, and move the
 * index i forward through ref parameters as they insert items.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Windows.Forms;

namespace ChaseWord
{
    public partial class Print_Form : Form
    {
        /// <summary>
        /// 打印页码
        /// </summary>
        /// <param name="e"></param>
        /// <param name="topMargin"></param>
        /// <param name="font"></param>
        /// <param name="numInfo"></param>
        /// <param name="i"></param>
        /// <param name="left"></param>
        private void PrintPageNumbner(PrintPageEventArgs e, float topMargin, Font font, string numInfo, int i, float left)
        {
            string Prn_Menu_Flag;       //页码显示符号

            Prn_Menu_Flag = MainFrm.Cw.Prn_Menu_Flag;
            float mutiFontWidth = 0;
            // A blank or whitespace-only symbol is replaced by "." before it is measured, so the
            // fill loops below work with a visible character's width.
            if (Prn_Menu_Flag.Trim() == "") { Prn_Menu_Flag = "."; }

            // When checked, the leader and number use a regular-style copy of the entry's own font
            // at topMargin. Otherwise they use the body-text font family at the entry's size,
            // shifted vertically.
            if (cb_MenuNumFont.Checked)
            {
                //计算页码宽度
                Font fnt = new Font(font, FontStyle.Regular);
                // The width is summed one character at a time because the number is drawn one
                // character at a time below, so the last digit ends at Prn_EndRight.
                for (int j = 0; j < numInfo.Length; j++)
                {
                    mutiFontWidth += e.Graphics.MeasureString(numInfo[j].ToString(), fnt, max, sf).Width;
                }
                // This is the gap between the current x position and the start of the number,
                // which the leader symbols fill.
                float spaceSumWidth = Prn_EndRight - left - mutiFontWidth;
                float prnMenuFlagWitdth = e.Graphics.MeasureString(Prn_Menu_Flag, fnt, max, sf).Width;
                // prnMenuFlagWitdth starts at one symbol's width, so the loop draws floor(gap /
                // symbol width) symbols. For example, a gap of 50 with an 8-wide symbol draws 6
                // (8, 16 … 48 fit, 56 does not).
                while (prnMenuFlagWitdth <= spaceSumWidth)
                {
                    if (cb_MenuFontColor.Checked)
                    {
                        // With cb_MenuFontColor checked, the leader takes the colour of the entry
                        // prnStrs[i]; otherwise it uses the body-text colour.
                        e.Graphics.DrawString(MainFrm.Cw.Prn_Menu_Flag, fnt, new SolidBrush(prnStrs[i].color), left, topMargin, sf);
                    }
                    else
                    {
                        e.Graphics.DrawString(MainFrm.Cw.Prn_Menu_Flag, fnt, new SolidBrush(MainFrm.Cw.Prn_text_Fnt_Color), left, topMargin, sf);
                    }

                    // x moves right by one symbol width and the running total grows by the same
                    // amount, so both stay in step.
                    left = left + e.Graphics.MeasureString(Prn_Menu_Flag, fnt, max, sf).Width;
                    prnMenuFlagWitdth += e.Graphics.MeasureString(Prn_Menu_Flag, fnt, max, sf).Width;
                    if (prnMenuFlagWitdth > spaceSumWidth) { break; }
                }

                //打印页码
                left = Prn_EndRight - mutiFontWidth;
                // x restarts at Prn_EndRight minus the summed character widths, so the number
                // stays right-aligned whatever the leader loop ended on.
                for (int j = 0; j < numInfo.Length; j++)
                {
                    if (cb_MenuFontColor.Checked)
                    {
                        e.Graphics.DrawString(numInfo[j].ToString(), fnt, new SolidBrush(prnStrs[i].color), left, topMargin, sf);
                    }
                    else
                    {
                        e.Graphics.DrawString(numInfo[j].ToString(), fnt, new SolidBrush(MainFrm.Cw.Prn_text_Fnt_Color), left, topMargin, sf);
                    }

                    left = left + e.Graphics.MeasureString(numInfo[j].ToString(), fnt, max, sf).Width;
                }
            }
            else
            {
                /*创建固定宽度字体，*/
                //创建页码需要显示字体
                Font fnt1 = new Font(MainFrm.Cw.Prn_text_Fnt.Name, font.Size, FontStyle.Regular);
                // mutiFontWidth is measured in the body-text font and sets where the number
                // starts.
                for (int j = 0; j < numInfo.Length; j++)
                {
                    mutiFontWidth = mutiFontWidth + e.Graphics.MeasureString(numInfo[j].ToString(), fnt1, max, sf).Width;
                }
                float spaceSumWidth = Prn_EndRight - left;
                // The gap subtracts the width of the whole number string, which may differ from
                // the per-character sum in mutiFontWidth.
                spaceSumWidth = spaceSumWidth - e.Graphics.MeasureString(numInfo, fnt1, max, sf).Width;

                /*创建可变宽度字体用于计算位置*/
                //创建打印页码需要的字体
                Font fnt = new Font(fnt1.Name, fnt1.Size, fnt1.Style);
                //打印页码需要字体的大小
                FontStyle fontstyle = FontStyle.Regular;
                // The metrics are in font design units. Dividing by emHeight and multiplying by
                // the size turns them into size units. For example, ascent 1854 over em 2048 at
                // size 12 gives pix ≈ 10.86.
                FontFamily family = new FontFamily(fnt.Name);
                int cellAscent = family.GetCellAscent(fontstyle);
                int emHeight = family.GetEmHeight(fontstyle);
                int lineSpacing = family.GetLineSpacing(fontstyle);//LineSpacing
                float pix = font.Size * cellAscent / (float)emHeight;
                // dpi is the line spacing of the body-text family at the entry's size, and pix is
                // its ascent. Their difference is the space below the ascent within one line.
                float dpi = font.Size * lineSpacing / (float)emHeight;

                //原始字体dpi的计算
                FontFamily family2 = new FontFamily(font.Name);
                // LinePixel2 is the descent of the entry's own font family at its size, taken with
                // Regular-style metrics.
                int cellDescent = family2.GetCellDescent(fontstyle);//CellDescent
                Font fnt2 = new Font(family2, font.Size, font.Style);
                float LinePixel2 = fnt2.Size * cellDescent / (float)family2.GetEmHeight(fontstyle);


                //*计算字体的宽度
                float prnMenuFlagWitdth = e.Graphics.MeasureString(Prn_Menu_Flag, fnt, max, sf).Width;
                // The fill rule is the same as in the other branch: one symbol width per step
                // until the next symbol would pass the gap.
                while (prnMenuFlagWitdth <= spaceSumWidth)
                {
                    if (cb_MenuFontColor.Checked)
                    {
                        // The vertical offset is the same for every draw. It is the pixel-height
                        // difference between the entry font and the text font divided by scale,
                        // plus (line spacing − ascent), minus the entry font's descent.
                        e.Graphics.DrawString(MainFrm.Cw.Prn_Menu_Flag, fnt, new SolidBrush(prnStrs[i].color), left, topMargin + (float)((fnt2.Height - fnt.Height) / scale + (dpi - pix) - LinePixel2), sf);
                    }
                    else
                    {
                        e.Graphics.DrawString(MainFrm.Cw.Prn_Menu_Flag, fnt, new SolidBrush(MainFrm.Cw.Prn_text_Fnt_Color), left, topMargin + (float)((fnt2.Height - fnt.Height) / scale + (dpi - pix) - LinePixel2), sf);

                    }
                    left = left + e.Graphics.MeasureString(Prn_Menu_Flag, fnt, max, sf).Width;
                    prnMenuFlagWitdth = prnMenuFlagWitdth + e.Graphics.MeasureString(Prn_Menu_Flag, fnt, max, sf).Width;
                    if (prnMenuFlagWitdth > spaceSumWidth)
                    {
                        break;
                    }
                }

                //打印页码
                left = Prn_EndRight - mutiFontWidth;
                // The digits are drawn in the text font from Prn_EndRight − mutiFontWidth, using
                // the same vertical offset as the leader.
                for (int j = 0; j < numInfo.Length; j++)
                {
                    if (cb_MenuFontColor.Checked)
                    {
                        e.Graphics.DrawString(numInfo[j].ToString(), fnt, new SolidBrush(prnStrs[i].color), left, topMargin + (float)((fnt2.Height - fnt.Height) / scale + (dpi - pix) - LinePixel2), sf);
                    }
                    else
                    {
                        e.Graphics.DrawString(numInfo[j].ToString(), fnt, new SolidBrush(MainFrm.Cw.Prn_text_Fnt_Color), left, topMargin + (float)((fnt2.Height - fnt.Height) / scale + (dpi - pix) - LinePixel2), sf);
                    }
                    left = left + e.Graphics.MeasureString(numInfo[j].ToString(), fnt, max, sf).Width;
                }
            }
        }

        /// <summary>
        /// Copies the index, name, stream and size of the prn_Picture entry whose Pic_Name matches
        /// picList[0] into cp. If several match, the last one wins; if none match, cp keeps its
        /// previous values. picList must not be empty.
        /// </summary>
        private void CalePictureHeight()
        {
            for (int i = 0; i < prn_Picture.Count; i++)
            {
                if (prn_Picture[i].Pic_Name == picList[0])
                {
                    cp.Pic_Index = i;
                    cp.Pic_Name = picList[0];
                    cp.Pic_Stream = prn_Picture[i].Pic_Stream;
                    cp.Pic_Width = prn_Picture[i].Pic_Width;
                    cp.Pic_Height = prn_Picture[i].Pic_Height;
                }
            }
        }

        /// <summary>
        /// Runs at the point i in prnStrs. It places queued pictures, breaking the page when one
        /// does not fit. It then decides whether the next line plus pending memos forces a break.
        /// countHeight, lineHeight, memoHeight, picHeight and i are updated for the caller.
        /// </summary>
        private void CreatePrintPage(float txtHeight, float lineSpace, float memoSplitHeight, ref float countHeight, ref float lineHeight,
            ref float nextLineHeight, ref float memoHeight, ref float picHeight, ref int i)
        {

            if (picList.Count > 0)
            {
                // i now points at the insertion slot after the current item. The extra step is
                // undone at the end of the picture loop.
                i += 1;
                // Each pass removes picList[j] and sets j back, so j is 0 on every pass, which
                // matches CalePictureHeight reading picList[0].
                for (int j = 0; j < picList.Count; j++)
                {
                    CalePictureHeight();
                    // The picture fits on the current page. Its marker is inserted and the page
                    // height grows by the picture height plus lineSpace.
                    if ((countHeight + cp.Pic_Height) <= prn_Height)
                    {
                        prnStrs.Insert(i, new MyString("【打印图片】" + cp.Pic_Stream, pageNumber));//插入图片
                        i += 1;
                        countHeight = countHeight + (cp.Pic_Height + lineSpace);
                        picHeight = picHeight - cp.Pic_Height - lineSpace;
                        this.picList.RemoveAt(j);
                        this.prn_Picture.RemoveAt(cp.Pic_Index);
                        j = j - 1;
                        // The page is exactly full, so a soft break follows immediately. Since
                        // countHeight includes the trailing lineSpace, the value passed to
                        // CalcLineSpace is −lineSpace (for example, 1000 − 10 − 1000 = −10).
                        if (countHeight == prn_Height)
                        {
                            prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                            ClearMoreSpaceLine(ref i);
                            CalcLineSpace(countHeight - lineSpace - prn_Height, i);
                            ClearSpacePage(i);

                            i += 1;
                            pageNumber += 1;
                            countHeight = 0;
                            lineHeight = 0;
                        }
                    }
                    else
                    {
                        //如果当前页缓存存在批注
                        if (prnLessMemoStrs.Count > 0 && (countHeight + memoSplitHeight * 2 - lineSpace) <= prn_Height)
                        {
                            // Before breaking for a picture that does not fit, pending memos are
                            // written below a separator item (font, colour, level "X", memoFlag)
                            // and a line break, if at least the separator and one memo line still
                            // fit.
                            var ms = new MyString(memoSplit, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag);
                            prnStrs.Insert(i, ms); i += 1;
                            MyString myString = new MyString("\r\n", pageNumber);
                            prnStrs.Insert(i, myString); i += 1;
                            countHeight = countHeight + memoSplitHeight;
                            // Each memo line break adds one memoSplitHeight. Removing item k and
                            // stepping k back keeps k at 0, so memos are taken from the front.
                            for (int k = 0; k < prnLessMemoStrs.Count; k++)
                            {
                                prnStrs.Insert(i, prnLessMemoStrs[k]);
                                i += 1;
                                ////打印批注
                                if (prnLessMemoStrs[k].str == "\n" || prnLessMemoStrs[k].str == "\r\n")
                                {
                                    countHeight += memoSplitHeight;
                                    memoHeight -= memoSplitHeight;
                                }
                                prnLessMemoStrs.RemoveAt(k);                     //删除已打印的内容
                                k -= 1;
                                // This stops when another memo line would not fit. A line break
                                // that leads the remaining memos is dropped and counted, so the
                                // next page's memos do not start with it.
                                if (countHeight + memoSplitHeight - lineSpace >= prn_Height)
                                {
                                    if (prnLessMemoStrs.Count > 0)
                                    {
                                        if (prnLessMemoStrs[0].str == "\n" || prnLessMemoStrs[0].str == "\r\n")
                                        {
                                            countHeight += memoSplitHeight;
                                            prnLessMemoStrs.RemoveAt(0);
                                        }
                                    }
                                    break;
                                }
                            }
                        }

                        //换页
                        prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                        ClearMoreSpaceLine(ref i);                           //用于处理打印空白行
                        // Line spacing is adjusted only when the page ends within one text line
                        // plus spacing of prn_Height. A larger gap is left as it is.
                        if (Math.Abs(countHeight - prn_Height) <= txtHeight + lineSpace)
                        { CalcLineSpace(countHeight - lineSpace - prn_Height, i); }
                        ClearSpacePage(i);                                      //用于去掉贴线上的段首空白行
                        i += 1;
                        pageNumber += 1;
                        countHeight = 0;
                        lineHeight = 0;
                        // The picture that did not fit is placed at the top of the new page
                        // without a further height check.
                        prnStrs.Insert(i, new MyString("【打印图片】" + cp.Pic_Stream, pageNumber));//插入图片
                        i += 1;
                        countHeight = countHeight + (cp.Pic_Height + lineSpace);
                        picHeight = picHeight - cp.Pic_Height - lineSpace;
                        this.picList.RemoveAt(j);
                        this.prn_Picture.RemoveAt(cp.Pic_Index);
                        j = j - 1;
                    }
                }
                // This undoes the step taken before the loop, so i points at the last inserted
                // item.
                i -= 1;
                if (picList.Count == 0)
                {
                    // GetNextLineHeight runs before CalcMemoHeight because it sets NextLine_Tuple,
                    // which CalcMemoHeight reads. It may also remove line breaks right after i.
                    NextLine_Tuple = GetNextLineHeight(txtHeight, i);
                    nextLineHeight = NextLine_Tuple.Item2;
                    CalcMemoHeight(memoSplitHeight, ref countHeight, ref lineHeight, nextLineHeight, ref memoHeight, ref i);
                    JudgePrnAllMemo(lineSpace, memoSplitHeight, ref countHeight, ref lineHeight, nextLineHeight, ref memoHeight, ref i);
                }
            }
            else
            {
                NextLine_Tuple = GetNextLineHeight(txtHeight, i);
                nextLineHeight = NextLine_Tuple.Item2;
                CalcMemoHeight(memoSplitHeight, ref countHeight, ref lineHeight, nextLineHeight, ref memoHeight, ref i);
                JudgePrnAllMemo(lineSpace, memoSplitHeight, ref countHeight, ref lineHeight, nextLineHeight, ref memoHeight, ref i);
            }
        }

        //如果不去打印缓存中批注，就会出现两页中批注是连续的
        private void JudgePrnAllMemo(float lineSpace, float memoSplitHeight, ref float countHeight, ref float lineHeight, float nextLineHeight, ref float memoHeight, ref int i)
        {
            // Repeats while memos are pending. Each pass either lays them out over new pages,
            // moves them to the end of the list, or stops.
            while (prnLessMemoStrs.Count > 0)
            {
                //*计算批注的高度
                float preMemoHeight = 0;
                // The memo height is the number of line-break items times memoSplitHeight. For
                // example, 3 breaks at 20 gives 60.
                for (int j = 0; j < prnLessMemoStrs.Count; j++)
                {
                    if (prnLessMemoStrs[j].str == "\n" || prnLessMemoStrs[j].str == "\r\n")
                    {
                        preMemoHeight = preMemoHeight + memoSplitHeight;
                    }
                }
                //*比较
                if (preMemoHeight >= prn_Height || (preMemoHeight + memoSplitHeight + nextLineHeight + lineSpace) >= prn_Height)
                {
                    // These snapshots let the loop detect a pass that placed no memo.
                    int memoCountBefore = prnLessMemoStrs.Count;
                    int pageBefore = pageNumber;
                    float countBefore = countHeight;
                    memoHeight = preMemoHeight;
                    countHeight = 0;
                    // firstIsMemo stops CalcMemoHeight from inserting the separator, because
                    // countHeight was reset to 0 and the memos start the page.
                    firstIsMemo = true;
                    CalcMemoHeight(memoSplitHeight, ref countHeight, ref lineHeight, nextLineHeight, ref memoHeight, ref i);
                    firstIsMemo = false;
                    // If nothing was placed, the loop would repeat forever. The height is restored
                    // when no page was added, and the loop ends.
                    if (prnLessMemoStrs.Count == memoCountBefore)
                    {
                        if (pageNumber == pageBefore) { countHeight = countBefore; }
                        break;
                    }
                }
                else
                {
                    // Pending memos go to the end of prnStrs, followed by a soft break, only when
                    // i is the last item and is a soft break, or when i is a hard break.
                    if ((i == prnStrs.Count - 1 && (prnLessMemoStrs.Count > 0) && (prnStrs[i].str == softSplitPageFlag)) || (prnStrs[i].str == hardSplitPageFlag))
                    {
                        for (int j = 0; j < prnLessMemoStrs.Count; j++)
                        {
                            prnStrs.Add(prnLessMemoStrs[j]);
                        }
                        prnLessMemoStrs.Clear();
                        prnStrs.Add(new MyString(softSplitPageFlag));
                    }
                    else
                    {
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Measures line heights from the form's Graphics and checks whether the used height, the
        /// pending memos, a separator, the next line and a trailing gap exceed the page. If they
        /// do, it places as many memos as fit and inserts a soft page break after i.
        /// </summary>
        private void CalcMemoHeight(float memoSplitHeight, ref float countHeight, ref float lineHeight, float nextLineHeight, ref float memoHeight, ref int i)
        {
            Graphics g = this.CreateGraphics();
            float memoHeight2;          //批注最末尾可能存在的回车高度
            float txtHeight2;           //正文最末尾可能存在的回车高度
            // The trailing gap is one line's extra leading. For example, a 30-high "字" with
            // Prn_LineHeight 1.5 and scale 1 gives 15.
            memoHeight2 = g.MeasureString("字", MainFrm.Cw.Prn_Memo_Fnt, max, sf).Height * (MainFrm.Cw.Prn_LineHeight - 1) / scale;
            txtHeight2 = g.MeasureString("字", MainFrm.Cw.Prn_text_Fnt, max, sf).Height * (MainFrm.Cw.Prn_LineHeight - 1) / scale;

            float HasEnterHei;
            // NextLine_Tuple.Item1 chooses which trailing gap is allowed beyond prn_Height in the
            // overflow test.
            if (NextLine_Tuple.Item1)
            { HasEnterHei = txtHeight2; }
            else
            { HasEnterHei = memoHeight2; }

            if (countHeight + memoHeight + memoSplitHeight + nextLineHeight + txtHeight2 > (prn_Height + HasEnterHei))
            {
                float txtHeight1 = g.MeasureString("字", MainFrm.Cw.Prn_text_Fnt, max, sf).Height / scale;
                float memoHeight1 = g.MeasureString("字", MainFrm.Cw.Prn_Memo_Fnt, max, sf).Height / scale;

                if (prnLessMemoStrs.Count > 0)
                {
                    // This checks that the separator and at least one memo line still fit,
                    // allowing for the memo trailing gap.
                    if ((countHeight + memoSplitHeight * 2 - memoHeight2) <= prn_Height)
                    {
                        // When JudgePrnAllMemo starts the memos on a fresh page, the separator and
                        // its line break are left out.
                        if (!firstIsMemo)
                        {
                            prnStrs.Insert(i + 1, new MyString(memoSplit, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag));
                            prnStrs.Insert(i + 2, new MyString("\r\n", pageNumber));
                            i = i + 2;
                            countHeight = countHeight + memoSplitHeight;
                        }
                        for (int j = 0; j < prnLessMemoStrs.Count; j++)
                        {
                            this.prnStrs.Insert(i + 1, prnLessMemoStrs[j]);
                            i += 1;
                            ////打印批注
                            if (prnLessMemoStrs[j].str == "\n" || prnLessMemoStrs[j].str == "\r\n")
                            {
                                countHeight += memoSplitHeight;
                                memoHeight -= memoSplitHeight;
                            }
                            // Removing item j and stepping j back keeps consuming
                            // prnLessMemoStrs[0].
                            prnLessMemoStrs.RemoveAt(j);                     //删除已打印的内容
                            j -= 1;
                            // When the next memo line would pass the page, a leading line break is
                            // dropped and a lone empty leftover is discarded. Then the page breaks
                            // and countHeight resets to 0.
                            if (countHeight + memoSplitHeight - memoHeight2 > prn_Height)
                            {
                                if (prnLessMemoStrs.Count > 0)
                                {
                                    if (prnLessMemoStrs[0].str == "\n" || prnLessMemoStrs[0].str == "\r\n")
                                    {
                                        countHeight += memoSplitHeight;
                                        prnLessMemoStrs.RemoveAt(0);
                                    }
                                }
                                if (prnLessMemoStrs.Count == 1 && prnLessMemoStrs[0].str == "")
                                {
                                    prnLessMemoStrs.RemoveAt(0);
                                }
                                i += 1;
                                prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                                ClearMoreSpaceLine(ref i);
                                // Line spacing is adjusted only if the page ends within one memo
                                // line plus its trailing gap.
                                if (Math.Abs(countHeight - prn_Height) <= memoHeight1 + memoHeight2)
                                { CalcLineSpace(countHeight - memoHeight2 - prn_Height, i); }
                                ClearSpacePage(i);                                      //用于去掉贴线上的段首空白行
                                pageNumber += 1;
                                countHeight = 0;
                                lineHeight = 0;
                                break;
                            }
                        }
                        // A non-zero countHeight means the loop placed every memo without
                        // breaking, so the page is broken here.
                        if (countHeight != 0)
                        {
                            i += 1;
                            prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                            ClearMoreSpaceLine(ref i);
                            if (Math.Abs(countHeight - prn_Height) <= memoHeight1 + memoHeight2)
                            { CalcLineSpace(countHeight - memoHeight2 - prn_Height, i); }
                            ClearSpacePage(i);
                            pageNumber += 1;
                            countHeight = 0;
                            lineHeight = 0;
                        }
                    }
                    else if (countHeight + nextLineHeight >= prn_Height)
                    {
                        // No memo fits, and the next line also does not fit, so the page breaks
                        // without placing memos.
                        i += 1;
                        prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                        ClearMoreSpaceLine(ref i);
                        if (Math.Abs(countHeight - prn_Height) <= memoHeight1 + memoHeight2)
                        { CalcLineSpace(countHeight - memoHeight2 - prn_Height, i); }
                        ClearSpacePage(i);
                        pageNumber += 1;
                        countHeight = 0;
                        lineHeight = 0;
                    }
                }
                else
                {
                    // In memo-in-text mode, a separator item just before i is pushed to the next
                    // page. i steps back two items and one memo line height is removed from
                    // countHeight, so the break lands before the separator.
                    if ((rb_MemoInText.Checked) && i - 2 > 0 && prnStrs[i - 1].str == memoSplit)
                    {
                        i -= 2;
                        countHeight -= (memoHeight1 + memoHeight2);
                    }
                    i += 1;
                    prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                    ClearMoreSpaceLine(ref i);
                    // With no pending memos, the break uses text-font heights for the line-spacing
                    // adjustment.
                    if (Math.Abs(countHeight - prn_Height) <= txtHeight1 + txtHeight2)
                    { CalcLineSpace(countHeight - txtHeight2 - prn_Height, i); }
                    ClearSpacePage(i);
                    pageNumber += 1;
                    countHeight = 0;
                    lineHeight = 0;
                }
            }
        }

        /// <summary>
        /// 得到下一行的高度
        /// </summary>
        /// <param name="txtHeight"></param>
        /// <param name="i"></param>
        /// <returns></returns>
        private Tuple<bool, float> GetNextLineHeight(float txtHeight, int i)
        {
            Graphics g = this.CreateGraphics();
            float nextLineHeight = 0;
            bool IsYorX = false;
            // Scans from i + 1 to the next page-break item, keeping the tallest "字" height among
            // the items of the following line. A space-line item counts as one text line.
            for (int j = i + 1; j < prnStrs.Count; j++)
            {
                if (prnStrs[j].str == hardSplitPageFlag || prnStrs[j].str == softSplitPageFlag) { break; }
                else if (this.prnStrs[j].str == spaceLineFlag)
                {
                    nextLineHeight = txtHeight;
                    break;
                }
                else if (this.prnStrs[j].str == "\n" || this.prnStrs[j].str == "\r\n")
                {
                    // Line breaks right after i are removed. j is reset each time, so a run of
                    // them is removed and the scan continues with what follows.
                    if (j == i + 1)
                    {
                        nextLineHeight = 0;
                        this.prnStrs.RemoveAt(j);
                        j -= 1;
                        continue;
                    }
                }
                // Any later line break ends the next line.
                if ((this.prnStrs[j].str == "\n" || this.prnStrs[j].str == "\r\n") && j != i + 1)
                {
                    break;
                }
                if (g.MeasureString("字", this.prnStrs[j].font, max, sf).Height / scale > nextLineHeight)
                {
                    nextLineHeight = g.MeasureString("字", this.prnStrs[j].font, max, sf).Height / scale ;
                    // IsYorX is set when a new maximum comes from an item whose level starts with
                    // "X" or equals "Y". It is never cleared afterwards.
                    if (this.prnStrs[j].lever.StartsWith("X") || this.prnStrs[j].lever == "Y")
                    {
                        IsYorX = true;
                    }
                }
            }
            return new Tuple<bool, float>(IsYorX, nextLineHeight);
        }

        /// <summary>
        /// 清除页与页之间的分割符
        /// </summary>
        /// <returns></returns>
        private void ClearSpacePage(int i)
        {
            // Removes every page-break item right after i, so a break just inserted at i is not
            // followed by another that would give an empty page.
            while (this.prnStrs.Count > i + 1)          //只有当前行为分页符时才删除
            {
                if ((i + 1) < this.prnStrs.Count && (this.prnStrs[i + 1].str == softSplitPageFlag || this.prnStrs[i + 1].str == hardSplitPageFlag))
                {
                    this.prnStrs.RemoveAt(i + 1);
                }
                else { break; }
            }
        }

        /// <summary>
        /// Acts only when cb_ClearLine is checked, on the item after the break at i. If that item's
        /// level converts below 10, a space-line item ("A", 0) is inserted before it. If it is a
        /// space line at level 10 or more and the item after it is also 10 or more, the space line
        /// is removed.
        /// </summary>
        private void ClearMoreSpaceLine(ref int i)
        {
            if (cb_ClearLine.Checked)
            {
                if ((i + 1) < this.prnStrs.Count && ConvertLeverToInt(this.prnStrs[i + 1].lever) < 10 )
                {
                    this.prnStrs.Insert(i + 1, new MyString(spaceLineFlag, MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0));
                    return;
                }
                if ((i + 2) < this.prnStrs.Count && ConvertLeverToInt(this.prnStrs[i + 1].lever) >= 10 
                    && this.prnStrs[i + 1].str == spaceLineFlag && ConvertLeverToInt(this.prnStrs[i + 2].lever) >= 10)
                {
                    this.prnStrs.RemoveAt(i + 1);
                }
            }
        }

        private void CreateBeforeLineList()
        {
            //当勾选压缩行时多加页都会分页
            if (!cb_ClearLine.Checked)
            {
                var flag = false;
                //查找文本框中，倒数第一个换行符，并把修改为硬分页符
                for (int i = lines.Count - 1; i >= 0; i--)
                {
                    // A "P" or "PP" item met before any other non-space line is turned into a hard
                    // break in place.
                    if (lines[i] == "P" || lines[i] == "PP")
                    {
                        lines[i] = hardSplitPageFlag;
                        flag = true;
                        break;
                    }
                    else if (lines[i] != spaceLineFlag)
                    {
                        // If the last non-space line is the final or next-to-final item, nothing
                        // is inserted and a hard break is appended below. For example, [a, b,
                        // space] becomes [a, b, space, hard]. By contrast, [a, b, space, space]
                        // becomes [a, b, hard, space, space].
                        if (i + 1 >= lines.Count - 1) { break; }
                        else
                        {
                            lines.Insert(i + 1, hardSplitPageFlag);
                            flag = true;
                            break;
                        }
                    }
                }
                if (!flag) { lines.Add(hardSplitPageFlag); }
            }
            else
            {
                // With line compression on, a hard break and two space lines are always appended.
                lines.Add(hardSplitPageFlag);
                lines.Add(spaceLineFlag);
                lines.Add(spaceLineFlag);
            }
        }

        private void CreateMenuArr(string str)
        {
            this.myMenuChar.Clear();
            this.myMenuStr.Clear();

            // StringInfo splits the string into text elements, so surrogate pairs and combining
            // marks stay together as one entry. An empty string leaves both lists empty.
            StringInfo s = new StringInfo(str);
            string Li_Str2;

            for (int i = 0; i < s.LengthInTextElements; i++)
            {
                myMenuChar.Add(new MenuChar(s.SubstringByTextElements(i, 1), Color.Black));     //表情符默认会打印两个表情
            }

            // Spaces get Color.Empty so they form their own runs, separate from the black text
            // around them.
            for (int i = 0; i < this.myMenuChar.Count; i++)
            {
                if (myMenuChar[i].ch == " ")
                {
                    myMenuChar[i].cr = Color.Empty;
                }
            }

            Color col = Color.Black;
            Li_Str2 = "";
            // Consecutive characters of the same colour are joined into runs. For example, "ab cd"
            // gives "ab", " ", "cd". A leading space starts a run, and no empty run is added.
            for (int i = 0; i < this.myMenuChar.Count; i++)
            {
                if (myMenuChar[i].cr != col)
                {
                    if (!string.IsNullOrEmpty(Li_Str2))
                    {
                        myMenuStr.Add(Li_Str2);
                    }
                    col = myMenuChar[i].cr;
                    Li_Str2 = myMenuChar[i].ch.ToString();
                }
                else
                {
                    Li_Str2 += myMenuChar[i].ch.ToString();
                }
            }
            // The run still being built is added after the loop.
            if (!string.IsNullOrEmpty(Li_Str2)) { myMenuStr.Add(Li_Str2); }
        }
    }
}
