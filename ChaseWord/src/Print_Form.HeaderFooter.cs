/*
 * Draws the running header and footer on each printed page: the page title, the page number and
 * optional horizontal rules. PrintPageHeaderAndFooter picks one of two layouts: title and number
 * joined in the header from page 2 on, or title in the header and the number alone in the footer.
 * CalcHeaderCharOfNUmber cuts text to the printable width, then the composed line is stored in the
 * shared lastPageTitle field, which PrintString reads and draws. The field is restored before
 * returning. Both helpers count visible text elements at their measured width and each whitespace
 * element as a fixed space_Width.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord
{
    public partial class Print_Form : Form
    {
        /// <summary>
        /// Draws the header and footer for one page. printPageNumberleft is ref: each layout branch
        /// overwrites it with the x where its line starts. A Prn_PageNumber_Position other than 0,
        /// 1, 2, 3 or 5 leaves the caller's value in place, and the text is drawn there.
        /// headerFontHeight and the fixed printCharHeight of 3 set the gap between a header rule
        /// and the text above it.
        /// </summary>
        private void PrintPageHeaderAndFooter(PrintPageEventArgs e, StringFormat sf, Color headerFontColor, Font headerFont, float headerFontHeight, int pageNumber, ref float printPageNumberleft)
        {

            //  正文字符高度
            float printCharHeight = 3;
            //  文字字體的行高度
            float fontHeight = e.Graphics.MeasureString("字", MainFrm.Cw.Prn_text_Fnt, max, sf).Height;
            //  半個空格的寬度
            float space_Width = e.Graphics.MeasureString("字", headerFont, max, sf).Width / 2;
            //  頁眉文字
            string lastPageTitle_Bak = lastPageTitle;
            //  繪製頁碼大小
            float printPageNumberWid;
            //  頁碼文字
            string pagenumberSrt;
            // Gap between title and number. The fitting and drawing helpers count each of these
            // spaces as space_Width, which is half the header-font width of one CJK character, not
            // the measured width of a space.
            string space_between = "  ";
            //  測量文件字串的寬度，防止溢位
            lastPageTitle = lastPageTitle.Trim();


            // With the number in the header, pagenumberSrt holds the gap plus the number so its
            // width can be reserved. Otherwise it is empty and measures 0, which leaves the whole
            // width for the title.
            if (MainFrm.Cw.Prn_PageNumber_Where)
            {
                pagenumberSrt = space_between + MainFrm.Cw.Prn_PageFirstText + pageNumber.ToString() + MainFrm.Cw.Prn_PageLastText;
            }
            else
            {
                pagenumberSrt = "";
            }


            // The number is measured first so the title is cut to what remains. Example: prn_width
            // 500 and a number 40 wide leave 460 for the title, less the half-space margin the
            // helper subtracts itself.
            Header_Tuple = CalcHeaderCharOfNUmber(e, headerFont, pagenumberSrt, space_Width, prn_width);
            printPageNumberWid = Header_Tuple.Item2;
            Header_Tuple = CalcHeaderCharOfNUmber(e, headerFont, lastPageTitle, space_Width, prn_width - Header_Tuple.Item2);
            // The field now holds the trimmed and possibly shortened title; the untouched original
            // is kept in lastPageTitle_Bak.
            lastPageTitle = Header_Tuple.Item1;

            // The footer rule sits one text-font line below the body area, that is, top margin
            // plus prn_Height plus fontHeight. This block runs on every page in both layouts.
            if (cb_Footer_Line.Checked)
            {
                float height = psd.PageSettings.Margins.Top + prn_Height + fontHeight;
                using (Pen pen = new Pen(headerFontColor, 1))
                {
                    pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                    e.Graphics.DrawLine(pen, psd.PageSettings.Margins.Left, height, psd.PageSettings.Margins.Left + prn_width, height);
                }
                height += printCharHeight;
            }

            // Header page numbers start on page 2. On page 1 in this layout neither branch below
            // runs, so only the optional footer rule is drawn.
            if (MainFrm.Cw.Prn_PageNumber_Where && pageNumber > 1)
            {
                float wordsWidth;

                float height;
                // Combined width of title, gap and number, used to right-align or centre the whole
                // line.
                wordsWidth = Header_Tuple.Item2 + printPageNumberWid;


                if (cb_Header_Line.Checked)
                {

                    // The rule sits one text line above the top margin. The header text is then
                    // raised above it by its own height plus printCharHeight.
                    height = psd.PageSettings.Margins.Top - fontHeight;

                    using (Pen pen = new Pen(headerFontColor, 1))
                    {
                        pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                        e.Graphics.DrawLine(pen, psd.PageSettings.Margins.Left, height, psd.PageSettings.Margins.Left + prn_width, height);
                    }

                    height = height - headerFontHeight - printCharHeight;
                }
                else
                {
                    // Without a rule the text lands at exactly the height it would have with one,
                    // so toggling the rule does not move the header.
                    height = psd.PageSettings.Margins.Top - headerFontHeight - fontHeight - printCharHeight;
                }


                // Position 0 mirrors by page parity. Odd pages put the number after the title and
                // right-align the line; even pages put it first and left-align. Position 1 is the
                // reverse. Example: left margin 50, prn_width 500, wordsWidth 200 and space_Width
                // 5 give a right-aligned x of 50 + 300 - 5 = 345.
                if (MainFrm.Cw.Prn_PageNumber_Position == 0)
                {
                    if (pageNumber % 2 != 0)
                    {
                        lastPageTitle = lastPageTitle + space_between + MainFrm.Cw.Prn_PageFirstText + pageNumber.ToString() + MainFrm.Cw.Prn_PageLastText;
                        printPageNumberleft = psd.PageSettings.Margins.Left + (prn_width - wordsWidth) - space_Width;
                    }
                    else
                    {
                        lastPageTitle = MainFrm.Cw.Prn_PageFirstText + pageNumber.ToString() + MainFrm.Cw.Prn_PageLastText + space_between + lastPageTitle;
                        printPageNumberleft = psd.PageSettings.Margins.Left + space_Width;
                    }
                }
                else if (MainFrm.Cw.Prn_PageNumber_Position == 1)
                {
                    if (pageNumber % 2 != 0)
                    {
                        lastPageTitle = MainFrm.Cw.Prn_PageFirstText + pageNumber.ToString() + MainFrm.Cw.Prn_PageLastText + space_between + lastPageTitle;
                        printPageNumberleft = psd.PageSettings.Margins.Left + space_Width;
                    }
                    else
                    {
                        lastPageTitle = lastPageTitle + space_between + MainFrm.Cw.Prn_PageFirstText + pageNumber.ToString() + MainFrm.Cw.Prn_PageLastText;
                        printPageNumberleft = psd.PageSettings.Margins.Left + (prn_width - wordsWidth) - space_Width;
                    }
                }
                else if (MainFrm.Cw.Prn_PageNumber_Position == 2)//     居左
                {
                    lastPageTitle = MainFrm.Cw.Prn_PageFirstText + pageNumber.ToString() + MainFrm.Cw.Prn_PageLastText + space_between + lastPageTitle;
                    printPageNumberleft = psd.PageSettings.Margins.Left + space_Width;
                }
                else if (MainFrm.Cw.Prn_PageNumber_Position == 3)//     居中
                {
                    lastPageTitle = lastPageTitle + space_between + MainFrm.Cw.Prn_PageFirstText + pageNumber.ToString() + MainFrm.Cw.Prn_PageLastText;
                    // Centred with no half-space offset: with the same numbers, x is 50 + (500 -
                    // 200) / 2 = 200.
                    printPageNumberleft = psd.PageSettings.Margins.Left + ((prn_width - wordsWidth) / 2);
                }
                else if (MainFrm.Cw.Prn_PageNumber_Position == 5)//     居右
                {
                    // Position 5 gives the same line and x as the odd-page case of position 0.
                    lastPageTitle = lastPageTitle + space_between + MainFrm.Cw.Prn_PageFirstText + pageNumber.ToString() + MainFrm.Cw.Prn_PageLastText;
                    printPageNumberleft = psd.PageSettings.Margins.Left + (prn_width - wordsWidth) - space_Width;

                }

                //  印表機列印頁首部分
                PrintString(e, headerFontColor, headerFont, printPageNumberleft, height, space_Width);
            }
            else if (!MainFrm.Cw.Prn_PageNumber_Where)
            {
                //  非第一頁或不列印列表標題時才繪製頁首
                if ((pageNumber > 1 || cb_PrintList.Checked != true))
                {
                    // In this layout the header is skipped on page 1 only when the list option is
                    // checked. The rule is drawn even when no title follows it.
                    if (cb_Header_Line.Checked)
                    {
                        float height = psd.PageSettings.Margins.Top - fontHeight;
                        using (Pen pen = new Pen(headerFontColor, 1))
                        {
                            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            e.Graphics.DrawLine(pen, psd.PageSettings.Margins.Left, height, psd.PageSettings.Margins.Left + prn_width, height);
                        }
                    }
                    // The title gets the full width here because the number goes to the footer
                    // instead.
                    if (MainFrm.Cw.Prn_AddFirstTitle_Header)
                    {
                        lastPageTitle = lastPageTitle.Trim();
                        Header_Tuple = CalcHeaderCharOfNUmber(e, headerFont, lastPageTitle, space_Width, prn_width);
                        lastPageTitle = Header_Tuple.Item1;

                        //  顯示的字
                        printPageNumberWid = Header_Tuple.Item2;
                        float height = psd.PageSettings.Margins.Top - fontHeight - headerFontHeight - printCharHeight;
                        // The same parity and alignment rules as the joined layout, applied to the
                        // title alone.
                        if (MainFrm.Cw.Prn_PageNumber_Position == 0)
                        {
                            if (pageNumber % 2 != 0)
                            {
                                printPageNumberleft = psd.PageSettings.Margins.Left + (prn_width - printPageNumberWid) - space_Width;
                            }
                            else
                            {
                                printPageNumberleft = psd.PageSettings.Margins.Left + space_Width;
                            }
                        }
                        else if (MainFrm.Cw.Prn_PageNumber_Position == 1)
                        {
                            if (pageNumber % 2 != 0)
                            {
                                printPageNumberleft = psd.PageSettings.Margins.Left + space_Width;
                            }
                            else
                            {
                                printPageNumberleft = psd.PageSettings.Margins.Left + (prn_width - printPageNumberWid) - space_Width;
                            }
                        }
                        else if (MainFrm.Cw.Prn_PageNumber_Position == 2)//     居左
                        {
                            printPageNumberleft = psd.PageSettings.Margins.Left + space_Width;
                        }
                        else if (MainFrm.Cw.Prn_PageNumber_Position == 3)//     居中
                        {
                            printPageNumberleft = psd.PageSettings.Margins.Left + ((prn_width - printPageNumberWid) / 2);
                        }
                        else if (MainFrm.Cw.Prn_PageNumber_Position == 5)//     居右
                        {

                            printPageNumberleft = psd.PageSettings.Margins.Left + (prn_width - printPageNumberWid) - space_Width;
                        }

                        //  印表機列印頁首部分
                        PrintString(e, headerFontColor, headerFont, printPageNumberleft, height, space_Width);
                    }
                }

                //  是否美化頁腳
                {
                    // Footer text goes printCharHeight below the rule line, or at that same height
                    // when the rule is off.
                    float height;
                    if (cb_Footer_Line.Checked)
                    {
                        height = psd.PageSettings.Margins.Top + prn_Height + fontHeight;
                        using (Pen pen = new Pen(headerFontColor, 1))
                        {
                            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
                            e.Graphics.DrawLine(pen, psd.PageSettings.Margins.Left, height, psd.PageSettings.Margins.Left + prn_width, height);
                        }
                        height += printCharHeight;
                    }
                    else
                    {
                        height = psd.PageSettings.Margins.Top + prn_Height + fontHeight + printCharHeight;
                    }

                    //  列印頁碼文字 LastTitle

                    lastPageTitle = MainFrm.Cw.Prn_PageFirstText + pageNumber.ToString() + MainFrm.Cw.Prn_PageLastText;
                    // Only the width is taken from the fit. The untruncated number text stays in
                    // lastPageTitle and is what gets drawn.
                    Header_Tuple = CalcHeaderCharOfNUmber(e, headerFont, lastPageTitle, space_Width, prn_width);
                    printPageNumberWid = Header_Tuple.Item2;

                    // Position 0 puts odd-page numbers at the right and even-page numbers at the
                    // left; position 1 does the opposite.
                    if (MainFrm.Cw.Prn_PageNumber_Position == 0)
                    {
                        if (pageNumber % 2 != 0)
                        {
                            printPageNumberleft = psd.PageSettings.Margins.Left + (prn_width - printPageNumberWid) - space_Width;
                        }
                        else
                        {
                            printPageNumberleft = psd.PageSettings.Margins.Left + space_Width;
                        }
                    }
                    else if (MainFrm.Cw.Prn_PageNumber_Position == 1)
                    {
                        if (pageNumber % 2 != 0)
                        {
                            printPageNumberleft = psd.PageSettings.Margins.Left + space_Width;
                        }
                        else
                        {
                            printPageNumberleft = psd.PageSettings.Margins.Left + (prn_width - printPageNumberWid) - space_Width;
                        }
                    }
                    else if (MainFrm.Cw.Prn_PageNumber_Position == 2)//     居左
                    {
                        printPageNumberleft = psd.PageSettings.Margins.Left + space_Width;
                    }
                    else if (MainFrm.Cw.Prn_PageNumber_Position == 3)//     居中
                    {
                        printPageNumberleft = psd.PageSettings.Margins.Left + ((prn_width - printPageNumberWid) / 2);
                    }
                    else if (MainFrm.Cw.Prn_PageNumber_Position == 5)//     居右
                    {
                        printPageNumberleft = psd.PageSettings.Margins.Left + (prn_width - printPageNumberWid) - space_Width;
                    }

                    //  印表機列印頁尾部分
                    PrintString(e, headerFontColor, headerFont, printPageNumberleft, height, space_Width);

                }
            }
            // Restores the title, so the trimming, truncation and number joining done here never
            // carry over to the next page.
            lastPageTitle = lastPageTitle_Bak;
        }

        //  該函式返回在指定寬度內可列印的字串及其寬度，超出寬度時截斷並加上省略號
        private Tuple<string, float> CalcHeaderCharOfNUmber(PrintPageEventArgs e, Font font, string str, float space_Width, float print_Width)
        {
            //  要返回的字串
            string reStr = "";
            // Running width of the kept text. The break branches subtract the element that
            // overflowed, so it matches reStr until the ellipsis step recomputes it.
            float reWidth = 0;

            //  要打印的正文字元串，要減去半個空格的寬度作為邊距
            print_Width -= space_Width;

            //  將文件字串字串轉為文字元素陣列
            StringInfo stringInfo = new StringInfo(str);

            //  遍歷每個文字元素，測量他們的寬度，超出寬度時跳出迴圈
            for (int i = 0; i < stringInfo.LengthInTextElements; i++)
            {
                // Text elements keep surrogate pairs and combining marks together. An element that
                // trims to empty counts as whitespace and becomes one plain space, so a tab or a
                // full-width space takes space_Width and prints as a space.
                if (stringInfo.SubstringByTextElements(i, 1).Trim() != "")
                {//  如果當前字元是一個字元
                    //  累加一個字元的寬度
                    reWidth += e.Graphics.MeasureString(stringInfo.SubstringByTextElements(i, 1), font, max, sf).Width;
                    // The first element that pushes the total past the limit ends the loop. Later,
                    // possibly narrower, elements are not tried.
                    if (reWidth > print_Width)
                    {//  表示不能推進，就退出迴圈
                        reWidth -= e.Graphics.MeasureString(stringInfo.SubstringByTextElements(i, 1), font, max, sf).Width;
                        break;
                    }
                    reStr += stringInfo.SubstringByTextElements(i, 1);
                }
                else
                {//  否則就是一個空格
                    //  表示不能推進，就退出迴圈
                    reWidth += space_Width;
                    if (reWidth > print_Width)
                    {
                        reWidth -= space_Width;
                        break;
                    }
                    reStr += " ";
                }
            }


            StringInfo fitInfo = new StringInfo(reStr);
            // A shorter element count means the loop stopped early, so an ellipsis is needed. An
            // empty input is never cut and comes back as an empty string with width 0.
            if (fitInfo.LengthInTextElements < stringInfo.LengthInTextElements)//  如果刪減了原來的字串（空白已換成空格，故比較文字元素個數）
            {
                stringInfo = fitInfo;
                reStr = "";
                //  計算符號是 兩個點還是一個點
                //  新建正規表示式檢查最後2個字符是否是連著的兩個符號
                if (stringInfo.LengthInTextElements >= 2 && Regex.IsMatch(stringInfo.SubstringByTextElements(stringInfo.LengthInTextElements - 2, 2), "^.*((…)|(,)|(。)|(，)|(、)|(；)|(：)|(？)|(！)|(“)|(”)|(‘)|(’)|(（)|(）)|(《)|(》)|(【)|(】)|(—)|(…)|(·)|(〈)|(〉)|(﹔)|(﹕)|(﹖)|(﹗)|(‘)|(’)|(“)|(”)|(〝)|(〞)|(‧))$", RegexOptions.None))
                {
                    // The leading .* absorbs the first of the last two kept elements, so the regex
                    // only requires the final one to be a listed mark. Then two elements are
                    // dropped for a double ellipsis; otherwise one is dropped for a single
                    // ellipsis. The width restarts at the ellipsis width and elements are re-added
                    // while the total stays strictly below the limit.
                    reWidth = e.Graphics.MeasureString("……", font, max, sf).Width;

                    // Example: for a fitted 標題很長，, the last element is a listed mark, so at most
                    // 標題很 is kept before the double ellipsis.
                    for (int i = 0; i < stringInfo.LengthInTextElements - 2; i++)
                    {
                        if (stringInfo.SubstringByTextElements(i, 1).Trim() != "")
                        {
                            if (reWidth + e.Graphics.MeasureString(stringInfo.SubstringByTextElements(i, 1), font, max, sf).Width < print_Width)
                            {
                                reWidth += e.Graphics.MeasureString(stringInfo.SubstringByTextElements(i, 1), font, max, sf).Width;
                                reStr += stringInfo.SubstringByTextElements(i, 1);
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            if (reWidth + space_Width < print_Width)
                            {
                                reWidth += space_Width;
                                reStr += " ";
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    // The ellipsis width was counted first, so the kept text plus the ellipsis
                    // stays within the limit.
                    reStr += "……";
                }
                else
                {
                    //  刪掉最後一個字元

                    reWidth = e.Graphics.MeasureString("…", font, max, sf).Width;

                    // Example: a fitted 標題很長 keeps at most 標題很 before the single ellipsis. If
                    // nothing fitted at all, this loop runs zero times and the result is just the
                    // ellipsis at its measured width, which can exceed the limit.
                    for (int i = 0; i < stringInfo.LengthInTextElements - 1; i++)
                    {
                        if (stringInfo.SubstringByTextElements(i, 1).Trim() != "")
                        {
                            if (reWidth + e.Graphics.MeasureString(stringInfo.SubstringByTextElements(i, 1), font, max, sf).Width < print_Width)
                            {
                                reWidth += e.Graphics.MeasureString(stringInfo.SubstringByTextElements(i, 1), font, max, sf).Width;
                                reStr += stringInfo.SubstringByTextElements(i, 1);
                            }
                            else
                            {
                                break;
                            }
                        }
                        else
                        {
                            if (reWidth + space_Width < print_Width)
                            {
                                reWidth += space_Width;
                                reStr += " ";
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                    reStr += "…";
                }
            }

            // Item1 is the text to draw and Item2 its width as counted above; callers use Item2 to
            // align the line.
            return (new Tuple<string, float>(reStr, reWidth));
        }

        /// <summary>
        /// 列印列印頁碼的部分
        /// </summary>
        private void PrintString(PrintPageEventArgs e, Color headerFontColor, Font headerFont, float printPageNumberleft, float topMargin, float space_Width)
        {
            // Draws the lastPageTitle field, so the caller must set it first. x advances by the
            // same per-element widths that CalcHeaderCharOfNUmber summed, so the line ends where
            // the fit predicted. Whitespace elements are drawn too, then advanced by space_Width.
            StringInfo stringInfo = new StringInfo(lastPageTitle);
            for (int i = 0; i < stringInfo.LengthInTextElements; i++)
            {
                e.Graphics.DrawString(stringInfo.SubstringByTextElements(i, 1), headerFont, new SolidBrush(headerFontColor), printPageNumberleft, topMargin, sf);
                if (stringInfo.SubstringByTextElements(i, 1).Trim() != "")
                {
                    printPageNumberleft += e.Graphics.MeasureString(stringInfo.SubstringByTextElements(i, 1), headerFont, max, sf).Width;
                }
                else
                {
                    printPageNumberleft += space_Width;
                }
            }
        }
    }
}
