/*
 * Moves the editor's visible window and caret over the text by lines, pages and jumps, and applies
 * single editing keystrokes. The scrolling methods keep four pieces of state in step: Scr_Start
 * and Scr_End (first and last shown character), Lst_LineInfo (the laid-out shown lines) and
 * scr_CurrIdx (the caret's character index). Most of them follow the same order: clear line info
 * for the old range, pick a new Scr_Start, rebuild lines with Creat_Show_Line or Line_AutoWarp,
 * then redraw and place the caret. When Shift is held, a move anchors selectStart before it runs
 * and fills selectEnd after it, then rebuilds the selection. The edit methods change Text and
 * Lst_CharInfo_Text together, push an entry on Lst_EditStack, reformat the current line and set
 * keepGoOn so EditAction lays the lines out again.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ChaseWord.TextRich
{
    public partial class TextRich : Control
    {
        #region 行处理
        /// <summary>
        /// Scrolls back one screen. Starting at Scr_Start, it adds up the heights of the lines
        /// above until the space between the margins is full, so the previous page ends where the
        /// current one began. On the first page it only moves the caret to the top.
        /// </summary>
        private void Line_PageUp()
        {
            if (this.Lst_CharInfo_Text.Count > 0 && Scr_Start >= 0)
            {
                // The caret's screen position is kept from before the scroll, so after the redraw
                // Mouse_Find_CurrIdx can put the caret at the same spot on the new page.
                Point oldPoint = new Point(this.Lst_CharInfo_Text[scr_CurrIdx].idx_PosX, this.Lst_CharInfo_Text[scr_CurrIdx].idx_PosY);
                // Shift with no selection yet: the selection is anchored at the caret before the
                // page moves.
                if (this.shiftKeepDown && this.selectStart == -1)
                {
                    this.selectStart = this.scr_CurrIdx;
                    // caret_OurRange means the caret is drawn after its character. Anchor and
                    // caret step to the next index so the selection starts at the caret's visual
                    // spot; this is skipped near the end of the text.
                    if (this.caret_OurRange && (this.selectStart + 1) < (Text.Length - 1))
                    {
                        this.selectStart++;
                        this.scr_CurrIdx++;
                        this.caret_OurRange = false;
                    }
                }
                if (this.Scr_Start > 0)
                {
                    int YHeight = this.MarginTop, YMaxHeight, firstIdx;
                    Graphics g;
                    SizeF sizef;
                    // With an active selection, the height budget starts two line heights lower.
                    // Example: MarginTop 10, glyph height 20, LineSpace 1.5 gives (int)(20*1.5)*2
                    // = 60, so YHeight starts at 70 and fewer lines fit above.
                    if (!string.IsNullOrEmpty(this.selectString))
                    {
                        //就是选字符串
                        g = this.CreateGraphics();
                        sizef = TextRenderer.MeasureText(g, "字", this.Fnt_Edit, new Size(max, max), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                        g.Dispose();
                        YHeight += (int)(sizef.Height * LineSpace) * 2;
                    }

                    YMaxHeight = this.Height - this.MarginTop;
                    // Each pass lays out the block of lines just before the current start. The
                    // inner loop reads them from the last one back, so the lines closest to the
                    // old top are counted first.
                    while (YHeight < YMaxHeight)
                    {
                        firstIdx = this.Scr_Start;
                        this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                        this.Lst_LineInfo.Clear();
                        this.Line_Find_NewCurr();
                        this.Line_FindStartLine(firstIdx);
                        // No lines came back, so nothing lies above the current top; the view and
                        // caret go to the start of the text.
                        if (this.Lst_LineInfo.Count == 0)
                        {//空行
                            this.Scr_Start = 0;
                            this.scr_CurrIdx = 0;
                            break;
                        }
                        // Each line adds maxheight times LineSpace. The first line that would pass
                        // YMaxHeight ends the pass.
                        for (int i = this.Lst_LineInfo.Count - 1; i >= 0; i--)
                        {
                            if (YHeight + this.Lst_LineInfo[i].maxheight > YMaxHeight)
                            {
                                YHeight += (int)(this.Lst_LineInfo[i].maxheight * LineSpace);
                                if (i < (this.Lst_LineInfo.Count - 1))
                                {
                                    i++;
                                    this.Lst_LineInfo.RemoveRange(i + 1, this.Lst_LineInfo.Count - i - 1);
                                    if (this.Lst_LineInfo.Count > 0)
                                    {
                                        this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                                        this.Scr_Start = this.Lst_LineInfo[this.Lst_LineInfo.Count - 1].firstCharIdx;
                                        this.Lst_LineInfo.Clear();
                                    }
                                    else
                                    {
                                        this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                                        this.Scr_Start = firstIdx;
                                        this.Lst_LineInfo.Clear();
                                    }
                                }
                                else
                                {
                                    // Even the nearest line does not fit, so Scr_Start goes back
                                    // to where this pass began and the view does not move.
                                    this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                                    this.Scr_Start = firstIdx;
                                    this.Lst_LineInfo.Clear();
                                }
                                break;
                            }
                            YHeight += (int)(this.Lst_LineInfo[i].maxheight * LineSpace);
                        }
                    }
                }
                else if (this.scr_CurrIdx > 0)
                {
                    while (this.Lst_CharInfo_Text[this.scr_CurrIdx].hide && (this.scr_CurrIdx + 1) < Text.Length)
                    {
                        this.scr_CurrIdx++;
                    }
                    this.Scr_Start = 0;
                    this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
                    oldPoint.X = this.MarginLeft;
                    oldPoint.Y = this.MarginTop;
                }
                // Rebuilds the shown lines from the new Scr_Start. The redraw and hit test run
                // only if layout produced lines.
                this.Creat_Show_Line();
                if (this.Lst_LineInfo.Count > 0)
                {
                    this.Refresh();
                    this.Mouse_Find_CurrIdx(oldPoint);
                }
                // With Shift held, selectEnd is set only if an anchor exists and no end was set
                // yet. Without Shift, an existing selection is still rebuilt after the move.
                if (this.shiftKeepDown)
                {
                    if (this.selectStart >= 0 && this.selectEnd == -1)
                    {
                        this.selectEnd = this.scr_CurrIdx;
                    }
                    this.Set_SelectString();
                }
                else if (!this.shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
                {
                    this.Set_SelectString();
                }
                // Caret_Line is taken from the caret character's line number, which the relayout
                // has just assigned.
                this.Caret_Line = Lst_CharInfo_Text[this.scr_CurrIdx].line;
            }
            else
            {
                if (this.Scr_Start == 0 && this.Lst_CharInfo_Text.Count > 0)
                {
                    while (this.Lst_CharInfo_Text[this.scr_CurrIdx].hide && (this.scr_CurrIdx + 1) < Text.Length)
                    {
                        this.scr_CurrIdx++;
                    }
                    this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
                    this.MyCaret_Updata();
                }
            }
        }


        /// <summary>
        /// Scrolls forward one screen. The new page starts at the character after Scr_End and
        /// Line_AutoWarp lays it out. If the last shown character is already the end of the text,
        /// only the caret moves, to the last shown character.
        /// </summary>
        private void Line_PageDown()
        {
            if (this.Lst_CharInfo_Text.Count > 0)
            {
                Point oldPoint = new Point(this.Lst_CharInfo_Text[this.scr_CurrIdx].idx_PosX, this.Lst_CharInfo_Text[this.scr_CurrIdx].idx_PosY);
                if (this.shiftKeepDown && this.selectStart == -1)
                {
                    this.selectStart = this.scr_CurrIdx;
                    // Unlike Line_PageUp, only the anchor is moved past the character here; the
                    // caret index stays.
                    if (this.caret_OurRange && (this.selectStart + 1) < (Text.Length - 1))
                    {
                        this.selectStart++;
                    }
                }
                // Stays false when Scr_End is the last or next-to-last index, so a page down never
                // starts a page on a lone final character.
                if ((this.Scr_End + 1) < Text.Length)
                {/*算出才显示的首字*/
                    this.Caret_IsEnd = false;
                    this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                    this.Lst_LineInfo.Clear();
                    this.Scr_Start = this.Scr_End + 1;
                    this.Line_AutoWarp();
                }
                else
                {
                    this.Caret_IsEnd = true;
                    this.scr_CurrIdx = this.Scr_End;
                    // A point at the control's bottom-right makes Mouse_Find_CurrIdx pick the last
                    // shown character.
                    oldPoint.X = this.Width;
                    oldPoint.Y = this.Height;
                }
                if (this.Lst_LineInfo.Count > 0)
                {
                    this.Refresh();
                    this.Mouse_Find_CurrIdx(oldPoint);
                }
                if (this.shiftKeepDown)
                {
                    if (this.selectStart >= 0 && this.selectEnd == -1)
                    {
                        this.selectEnd = this.scr_CurrIdx;
                    }
                    this.Set_SelectString();
                }
                else if (!this.shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
                {
                    this.Set_SelectString();
                }
                this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
            }
        }

        /// <summary>
        /// 移动到文首
        /// </summary>
        private void Line_MoveTo_Start()
        {
            // The caret goes to index 0 and then forward past hidden characters, but never beyond
            // the last index. The old line info is cleared first, so the first page is laid out
            // fresh from 0.
            if (this.Lst_CharInfo_Text.Count > 0)
            {
                if (this.shiftKeepDown && this.selectStart == -1)
                {
                    this.selectStart = this.scr_CurrIdx;
                }
                //清除上一次的行信息
                this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                this.Lst_LineInfo.Clear();
                this.scr_CurrIdx = 0;
                while (this.Lst_CharInfo_Text[this.scr_CurrIdx].hide && (this.scr_CurrIdx + 1) < Text.Length)
                {
                    this.scr_CurrIdx++;
                }
                this.Scr_Start = 0;
                this.Caret_IsEnd = false;
                this.Creat_Show_Line();
                this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
                // ReSet_ShowLine closes or rebuilds the selection, or simply redraws, and syncs
                // Caret_Line.
                this.ReSet_ShowLine();
            }
            // Cleared even when the text is empty, so the next edit does not move the caret
            // forward one character.
            this.caret_OurRange = false;
        }

        /// <summary>
        /// 移动到文末
        /// </summary>
        private void Line_MoveTo_End()
        {
            // Works out the first character of the last page. It starts from the final character,
            // holds back height for trailing blank lines, then walks back line blocks until the
            // page is full. After that it checks that the final character really shows.
            if (this.Lst_CharInfo_Text.Count > 0)
            {
                int YHeight = this.MarginTop, YMaxHeight, firstIdx;
                int miniHeight;
                Graphics g;
                if (this.shiftKeepDown && this.selectStart == -1)
                {
                    this.selectStart = this.scr_CurrIdx;
                }
                //清除上一次的行信息
                this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                // The page search starts at the final character and works backwards from there.
                this.Scr_Start = this.Lst_CharInfo_Text.Count - 1;
                g = this.CreateGraphics();
                // The height of one glyph of the edit font is the smallest line height used below,
                // so empty lines still take up space.
                miniHeight = TextRenderer.MeasureText(g, "字", this.Fnt_Edit, new Size(max, max), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding).Height;
                g.Dispose();
                YMaxHeight = this.Height - this.MarginTop;
                // Trailing newlines are held back from the budget one line at a time. Example with
                // "ab\n\n\n" (indices 0 to 4), glyph 20, LineSpace 1: this check reserves 20. The
                // loop reserves 20 and steps to 3, reserves 20 more and steps to 2, then stops
                // because index 1 is 'b'. That is 60 in total, with Scr_Start at 2.
                if (this.Scr_Start > 0 && Text[this.Scr_Start] == '\n' && Text[this.Scr_Start - 1] == '\n')
                {//如果是文末最后两个字符是换行的话
                    YMaxHeight -= (int)(miniHeight * LineSpace);
                }
                while (this.Scr_Start > 0 && Text[this.Scr_Start] == '\n' && Text[this.Scr_Start - 1] == '\n')
                {//如果是换行符，且前个字符也是换行
                    YMaxHeight -= (int)(miniHeight * LineSpace);
                    // Stops walking back once the budget is used up or the text start is reached.
                    if (this.Scr_Start <= 0 || YMaxHeight <= 0 || YMaxHeight <= YHeight)
                    {
                        break;
                    }
                    this.Scr_Start--;
                }

                // This is the same backward fill as in Line_PageUp, but each line counts at least
                // miniHeight so blank lines are not free.
                while (YMaxHeight > YHeight)
                {
                    firstIdx = this.Scr_Start;
                    this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                    this.Lst_LineInfo.Clear();
                    this.Line_Find_NewCurr();
                    this.Line_FindStartLine(firstIdx);
                    if (this.Lst_LineInfo.Count == 0)
                    {//空行
                        this.Scr_Start = 0;
                        this.scr_CurrIdx = 0;
                        break;
                    }
                    for (int i = this.Lst_LineInfo.Count - 1; i >= 0; i--)
                    {
                        int maxHei = this.Lst_LineInfo[i].maxheight;
                        if (maxHei < miniHeight)
                        {
                            maxHei = miniHeight;
                        }
                        if (YHeight + maxHei > YMaxHeight)
                        {
                            YHeight += (int)(maxHei * LineSpace);
                            if (i < (this.Lst_LineInfo.Count - 1))
                            {
                                this.Lst_LineInfo.RemoveRange(0, i + 1);
                                this.Scr_Start = this.Lst_LineInfo[0].firstCharIdx;
                                this.Lst_LineInfo.Clear();
                            }
                            else
                            {
                                // The nearest line itself does not fit, so the start goes back to
                                // where this pass began.
                                this.Scr_Start = firstIdx;
                                this.Lst_LineInfo.Clear();
                            }
                            break;
                        }
                        YHeight += (int)(maxHei * LineSpace);
                    }
                }

                this.scr_CurrIdx = this.Lst_CharInfo_Text.Count - 1;
                this.Caret_IsEnd = true;
                this.Creat_Show_Line();
                // Count > 1 makes sure Lst_LineInfo[1] exists. Each step drops the top line until
                // Scr_End reaches the final character or only one line is left.
                while ((this.Scr_End + 1) < Text.Length && this.Lst_LineInfo.Count > 1)
                {//上面按行高估算的首行排版后末行仍未显示时，下移一行重排
                    this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                    this.Scr_Start = this.Lst_LineInfo[1].firstCharIdx;
                    this.Creat_Show_Line();
                }
                if (this.Lst_CharInfo_Text.Count > 0)
                {
                    this.scr_CurrIdx = this.Lst_CharInfo_Text.Count - 1;
                    this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
                }
                this.ReSet_ShowLine();
            }
        }

        /// <summary>
        /// 获取选区的起始字符串索引
        /// </summary>
        /// <returns></returns>
        private int Line_GetSelscrStart_Prv()
        {
            // Returns the lower end of the selection when both ends are set, otherwise the caret.
            // Example: selectStart 8 and selectEnd 3 give 3.
            int scrStart;
            if (this.selectStart >= 0 && this.selectEnd >= 0)
            {
                if (this.selectStart > this.selectEnd)
                {
                    scrStart = this.selectEnd;
                }
                else
                {
                    scrStart = this.selectStart;
                }
            }
            else
            {
                scrStart = this.scr_CurrIdx;
            }
            return scrStart;
        }

        /// <summary>
        /// 获取选区的结束字符串索引
        /// </summary>
        /// <returns></returns>
        private int Line_GetSelscrStart_Next()
        {
            // Returns the upper end of the selection when both ends are set, otherwise the caret.
            // Example: selectStart 8 and selectEnd 3 give 8.
            int scrStart;
            if (this.selectStart >= 0 && this.selectEnd >= 0)
            {
                if (this.selectStart > this.selectEnd)
                {
                    scrStart = this.selectStart;
                }
                else
                {
                    scrStart = this.selectEnd;
                }
            }
            else
            {
                scrStart = this.scr_CurrIdx;
            }
            return scrStart;
        }

        /// <summary>
        /// 获取下一行的最开始的字
        /// </summary>
        private void Line_GetNextLine_Start()
        {
            // Looks for the next newline at or after the caret. If there is none, or it is the
            // final character, the caret goes to the last index and Caret_IsEnd is set.
            this.scr_CurrIdx = this.IndexOf('\n', this.scr_CurrIdx);
            if (scr_CurrIdx == -1 || (this.scr_CurrIdx + 1) >= Text.Length || this.scr_CurrIdx >= Text.Length)
            {
                this.Caret_IsEnd = true;
                this.scr_CurrIdx = Text.Length - 1;
            }
            // The character after the newline is already on screen, so the caret simply steps over
            // the newline. Otherwise the view moves: to the last page at the end of the text, or
            // to a new page that starts at the following line.
            if ((this.scr_CurrIdx + 1) >= Scr_Start && (this.scr_CurrIdx + 1) < Scr_End)
            {//要查询的字符下标还有包含在当前的被显示的文本内
                this.scr_CurrIdx++;
            }
            else
            {
                if (this.Caret_IsEnd)
                {//在文本末尾
                    this.Line_MoveTo_End();
                }
                else
                {//在文本中间
                    this.scr_CurrIdx++;
                    this.Lst_LineInfo.Clear();
                    this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                    this.Scr_Start = this.scr_CurrIdx;
                    this.Line_AutoWarp();
                }
            }
            // The caret never rests on a hidden character; it moves forward past any, stopping at
            // the last index.
            while (this.Lst_CharInfo_Text[this.scr_CurrIdx].hide && (this.scr_CurrIdx + 1) < Text.Length)
            {
                this.scr_CurrIdx++;
            }

        }

        /// <summary>
        /// 获取当前字符串的行首字的字符串下标
        /// </summary>
        private void Line_GetCurrLine_Start()
        {
            // Moves the caret to the start of its newline-delimited line, past any hidden
            // characters. If the caret is already at that start, it goes to the start of the line
            // before. The view is moved if the new caret is off screen.
            while (this.Lst_CharInfo_Text[this.scr_CurrIdx].hide && (this.scr_CurrIdx + 1) < Text.Length)
            {
                this.scr_CurrIdx++;
            }
            // The line starts right after the nearest newline at or before the caret.
            int firstIdx = this.LastIndexOf('\n', this.scr_CurrIdx) + 1;//求出前一个换行符的位置
            int hideNum = 0;
            // hideNum counts the hidden characters skipped here, so the look-back below can step
            // over them as well.
            while ((firstIdx + 1) < Text.Length && this.Lst_CharInfo_Text[firstIdx].hide)
            {
                firstIdx++;
                hideNum++;
            }
            // If the newline found is the final character, firstIdx would equal Text.Length;
            // stepping back keeps it a valid index.
            if (firstIdx == Text.Length)
            {
                firstIdx--;
            }
            if (this.scr_CurrIdx != firstIdx && this.scr_CurrIdx > firstIdx)
            {
                this.scr_CurrIdx = firstIdx;
            }
            else//重新查找
            {
                // The caret is already at the line start, so the search restarts before the
                // newline ending the line above, minus the hidden characters. Example with
                // "a\nb\ncd" and the caret at 4: the first search finds 3, so firstIdx is 4 and
                // equals the caret. The search from 2 then finds 1, and the caret moves to 2
                // ('b').
                if ((this.scr_CurrIdx - 2 - hideNum) > 0)
                {
                    this.scr_CurrIdx = this.LastIndexOf('\n', this.scr_CurrIdx - 2 - hideNum) + 1;
                    while (this.Lst_CharInfo_Text[this.scr_CurrIdx].hide && (this.scr_CurrIdx + 1) < Text.Length)
                    {
                        this.scr_CurrIdx++;
                    }
                }
            }
            // When the new caret lies outside the shown range, the page is rebuilt starting at the
            // caret. Caret_IsEnd is set if that is the final character.
            if (this.scr_CurrIdx < this.Scr_Start || this.scr_CurrIdx > this.Scr_End)
            {
                if ((this.scr_CurrIdx + 1) == Text.Length)
                {
                    this.Caret_IsEnd = true;
                }
                this.Lst_LineInfo.Clear();
                this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                this.Scr_Start = this.scr_CurrIdx;
                this.Creat_Show_Line();
                this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
            }
        }

        /// <summary>
        /// 上滚一次
        /// </summary>
        /// <param name="refresh">是否重绘</param>
        private void Line_MoveUp_One(bool refresh)
        {
            // Scrolls up by exactly one line. With refresh false the layout and redraw are left to
            // the caller, as EditAction does for Backspace before Line_Updata.
            if (this.Scr_Start > 0)
            {//如果当前显示的文本的第1个位置大于0（即不是首行）
                int firstCharIdx = this.Scr_Start;
                // Hidden characters just before Scr_Start are stepped back over, stopping at a
                // newline or a visible character, so they are laid out with the line above rather
                // than cut off.
                for (int i = Scr_Start - 1; i >= 0; i--)
                {//从当前显示的文本的第1个位置的前1个位置开始
                    if (this.Text[i] == '\n' || !this.Lst_CharInfo_Text[i].hide)
                    {//如果此处是换行符或不是拼音字符
                        break;
                    }
                    firstCharIdx--;
                }
                this.Lst_LineInfo.Clear();
                this.Line_Find_NewCurr();
                this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                this.Line_FindStartLine(firstCharIdx);
                if (this.Lst_LineInfo.Count > 0)
                {
                    // The last line of the block before the old start is the line directly above
                    // it. Its first visible character becomes the new top, and the caret row
                    // becomes 0.
                    this.Scr_Start = this.Lst_LineInfo[this.Lst_LineInfo.Count - 1].firstCharIdx;
                    while (this.Lst_CharInfo_Text[this.Scr_Start].hide)
                    {
                        this.Scr_Start++;
                    }
                    this.Caret_Line = 0;
                }
            }
            else if (this.scr_CurrIdx > 0)
            {
                this.scr_CurrIdx = 0;
                this.caret_OurRange = false;
            }
            if (refresh)
            {
                this.Creat_Show_Line();
                this.Refresh();
                this.MyCaret_Calc();
                this.MyCaret_Updata();
            }
        }

        /// <summary>
        /// 鼠标滚轮触发
        /// </summary>
        /// <param name="lineNum"></param>
        private void Line_Mouse_MoveUp(int lineNum)
        {
            // Mouse-wheel scroll up by lineNum lines. Each pass lays out the block of lines before
            // the current start. If the block has enough lines the new top is picked from it;
            // otherwise its line count is subtracted and the search goes on further back.
            if (this.Scr_Start > 0)
            {
                if (this.Lst_CharInfo_Text.Count > 0)
                {
                    this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                    if (this.Scr_Start > 0)
                    {
                        int firstIdx = this.Scr_Start;
                        while (lineNum > 0)
                        {
                            this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                            this.Lst_LineInfo.Clear();
                            this.Line_Find_NewCurr();
                            this.Line_FindStartLine(firstIdx);
                            if (this.Lst_LineInfo.Count == 0)
                            {//空行
                                this.Scr_Start = 0;
                                this.scr_CurrIdx = 0;
                                break;
                            }
                            if (this.Lst_LineInfo.Count >= lineNum)
                            {
                                this.Lst_LineInfo.RemoveRange(this.Lst_LineInfo.Count - lineNum + 1, lineNum - 1);
                                if (this.Lst_LineInfo.Count > 0)
                                {
                                    this.Scr_Start = this.Lst_LineInfo[this.Lst_LineInfo.Count - 1].firstCharIdx;
                                }
                                else
                                {
                                    this.Scr_Start = firstIdx;
                                }
                                break;
                            }
                            lineNum -= this.Lst_LineInfo.Count;
                            firstIdx = this.Scr_Start;
                            continue;
                        }
                    }
                    // Rebuilds the page from the chosen start, then moves the caret onto a shown
                    // line.
                    this.Creat_Show_Line();
                    this.Line_FindCurrChar();
                }
            }
            else
            {//0行
                // Already at the top: only the caret goes to the first character.
                this.scr_CurrIdx = 0;
                this.MyCaret_Updata();
            }
        }

        /// <summary>
        /// 找到光标的字
        /// </summary>
        private void Line_FindCurrChar()
        {
            // Syncs Scr_Start with the first laid-out line and limits Caret_Line to the last shown
            // line. MyCaret_Calc can then place the caret on a row that still exists before it is
            // redrawn.
            if (this.Lst_LineInfo.Count > 0)
            {
                this.Scr_Start = this.Lst_LineInfo[0].firstCharIdx;
                if (this.Lst_LineInfo.Count <= this.Caret_Line)
                {
                    this.Caret_Line = this.Lst_LineInfo.Count - 1;
                }
                this.Refresh();
                this.MyCaret_Calc();
                this.MyCaret_Updata();
            }
        }


        /// <summary>
        /// 下滚一次
        /// </summary>
        private void Line_MoveDown_One()
        {
            // Scrolls down one line and moves the caret to the next text line while keeping its
            // screen row and its remembered column Caret_Old_X. It only runs while lines are shown
            // and the final character is not yet on screen.
            if (this.Lst_LineInfo.Count > 0 && this.Scr_End < (Text.Length - 1))
            {
                int oldX;
                /*caret_Line
                 * 备注:只有mousewheel才会改变caretline,当用键盘输入时，这个只会
                 * 在updata \ calc:calc内部自动更新*/
                int lastFirstCharIdx = this.Lst_LineInfo[Caret_Line].lastCharIdx + 1;
                bool flag = false;
                this.Caret_IsEnd = false;
                // With one shown line, the new top is the character after it, if there is one.
                // Otherwise it is the second line's start.
                if (this.Lst_LineInfo.Count == 1)
                {
                    if ((this.Lst_LineInfo[0].lastCharIdx + 1) < Text.Length)
                    {
                        this.Scr_Start = this.Lst_LineInfo[0].lastCharIdx + 1;
                    }
                }
                else
                {
                    this.Scr_Start = this.Lst_LineInfo[1].firstCharIdx;
                }

                // Only the old top line's info is cleared, because that line scrolls out of view.
                this.Line_Info_Clear(this.Lst_LineInfo[0].firstCharIdx, this.Lst_LineInfo[0].lastCharIdx);
                this.Creat_Show_Line();
                if (this.Lst_LineInfo.Count > 0)
                {
                    this.Scr_Start = this.Lst_LineInfo[0].firstCharIdx;
                    if (this.Caret_Line < this.Lst_LineInfo.Count)
                    {//只有在fontedit_mousewheel才有用
                        for (int i = this.Lst_LineInfo.Count - 1; i >= 0; i--)
                        {
                            if (this.Lst_LineInfo[i].firstCharIdx == lastFirstCharIdx)
                            {
                                this.Caret_Line = i;
                                break;
                            }
                        }
                    }
                    else
                    {
                        this.Caret_Line = this.Lst_LineInfo.Count - 1;
                    }
                    oldX = this.Lst_LineInfo[this.Caret_Line].x;
                    // Adds up the width and spacing of each character from the line's x until the
                    // sum passes the remembered column Caret_Old_X.
                    for (int i = this.Lst_LineInfo[Caret_Line].firstCharIdx; i <= this.Lst_LineInfo[Caret_Line].lastCharIdx; i++)
                    {
                        oldX += this.Lst_CharInfo_Text[i].width + this.Lst_CharInfo_Text[i].ins + this.Lst_CharInfo_Text[i].attIns;
                        if (oldX > this.Caret_Old_X)
                        {
                            // Picks whichever neighbour is nearer to the remembered column.
                            // Example: Caret_Old_X 100, char i at 90, next char at 104; 10 > 4, so
                            // the caret goes to i+1. This is never done on the line's last
                            // character.
                            if (i != this.Lst_LineInfo[(int)this.Lst_CharInfo_Text[i].line].lastCharIdx && (i + 1) < (this.Lst_CharInfo_Text.Count - 1) && ((this.Caret_Old_X - this.Lst_CharInfo_Text[i].idx_PosX) > (this.Lst_CharInfo_Text[i + 1].idx_PosX - this.Caret_Old_X)))
                            {
                                this.scr_CurrIdx = i + 1;
                            }
                            else
                            {
                                this.scr_CurrIdx = i;
                            }
                            flag = true;
                            break;
                        }
                    }
                    // The remembered column lies past the end of the line, so the caret goes to
                    // the line's last character.
                    if (!flag)
                    {
                        this.scr_CurrIdx = this.Lst_LineInfo[this.Caret_Line].lastCharIdx;
                    }
                    base.Invalidate();
                    while (this.Lst_CharInfo_Text[this.scr_CurrIdx].hide && (this.scr_CurrIdx + 1) < Text.Length)
                    {
                        this.scr_CurrIdx++;
                    }
                    if ((this.scr_CurrIdx + 1) == Text.Length)
                    {//是否为最后一行
                        this.Caret_IsEnd = true;
                    }
                    // At the end of the text the caret is drawn right of its character, otherwise
                    // left of it. Half the gap plus the caret width is subtracted to center it.
                    // Example: idx_PosX 90, ins 4, attIns 0, Caret_Width 2 give Caret_X 87.
                    if (this.Caret_IsEnd)
                    {
                        this.Caret_X = this.Lst_CharInfo_Text[this.scr_CurrIdx].idx_PosX + this.Lst_CharInfo_Text[this.scr_CurrIdx].width - (this.Lst_CharInfo_Text[this.scr_CurrIdx].ins + this.Lst_CharInfo_Text[this.scr_CurrIdx].attIns + this.Caret_Width) / 2;
                    }
                    else
                    {
                        this.Caret_X = this.Lst_CharInfo_Text[this.scr_CurrIdx].idx_PosX - (this.Lst_CharInfo_Text[this.scr_CurrIdx].ins + this.Lst_CharInfo_Text[this.scr_CurrIdx].attIns + this.Caret_Width) / 2;
                    }
                    this.Caret_Y = this.Lst_CharInfo_Text[this.scr_CurrIdx].idx_PosY;
                    this.Caret_Height = this.Lst_CharInfo_Text[this.scr_CurrIdx].height;
                    this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
                    this.MyCaret_Updata();
                }
            }
            else//已显示到文末，光标指向最后显示的字符
            {
                // The end is already shown, so the caret goes to the last shown character instead
                // of scrolling.
                this.Caret_IsEnd = true;
                this.scr_CurrIdx = this.Scr_End;
                this.MyCaret_Updata();
            }
        }

        /// <summary>
        /// 鼠标滚轮触发,下滚
        /// </summary>
        /// <param name="lineNum"></param>
        private void Line_Mouse_MoveDown(int lineNum)
        {
            if (this.Scr_End < (Text.Length - 1))
            {
                if (this.Lst_LineInfo.Count > lineNum)
                {
                    this.Line_Mouse_MoveDown_CreateLine(lineNum);
                }
                else
                {
                    if (this.Lst_LineInfo.Count > 0)
                    {
                        this.Line_Mouse_MoveDown_CreateLine(this.Lst_LineInfo.Count - 1);
                    }
                }
            }
            else//已显示到文末，光标指向最后显示的字符
            {
                this.Caret_IsEnd = true;
                this.scr_CurrIdx = this.Scr_End;
                this.MyCaret_Updata();
            }
        }

        /// <summary>
        /// 创建下滚后的新行
        /// </summary>
        /// <param name="lineNum"></param>
        private void Line_Mouse_MoveDown_CreateLine(int lineNum)
        {
            // With several lines, the chosen line index gives the new top. With one line, lineNum
            // is not used and the top becomes the character after that line, when it exists.
            this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
            if (this.Lst_LineInfo.Count > 1)
            {
                this.Scr_Start = this.Lst_LineInfo[lineNum].firstCharIdx;
            }
            else
            {
                if ((this.Lst_LineInfo[0].lastCharIdx + 1) < Text.Length)
                {
                    this.Scr_Start = this.Lst_LineInfo[0].lastCharIdx + 1;
                }
            }
            this.Creat_Show_Line();
            this.Line_FindCurrChar();
        }

        /// <summary>
        /// 跳到指定的下标
        /// </summary>
        /// <param name="idx"></param>
        public void Line_MoveTo_Idx(int idx)
        {
            // Jumps the caret to character idx and scrolls so it is shown. An index of 0 or less
            // goes to the text start. An index at or past Text.Length-2 goes to the last page; for
            // example, with length 10, idx 8 or 9 goes to the end. An index already inside the
            // shown range only moves the caret.
            if (idx > 0)
            {
                if ((idx + 1) >= (Text.Length - 1))
                {
                    this.Line_MoveTo_End();
                }
                else
                {
                    this.Caret_IsEnd = false;
                    if ((this.Scr_End <= (Text.Length - 1)) && idx >= Scr_Start && idx < Scr_End)
                    {
                        this.scr_CurrIdx = idx;
                        this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
                    }
                    else
                    {
                        // Otherwise the lines are laid out forward from a start near idx, giving
                        // each character its line number, until the line holding idx is reached.
                        // Its start, tracked in headSpace, becomes the new Scr_Start.
                        bool moreLine = false;
                        short line = 0;
                        int endi = Text.Length;
                        int maxX = this.Width - this.MarginLeft;
                        short X = this.MarginLeft, Y = this.MarginTop;
                        int headSpace, firstNoSpace, zhongNum = 0, tempZhongNum = 0, justDiff = 0;
                        short tempIns = 0;
                        int oldFirstIdx;
                        Graphics g = this.CreateGraphics();
                        this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                        this.Lst_LineInfo.Clear();
                        this.scr_CurrIdx = idx;
                        // Keeps the caret a valid index even if idx runs past the text.
                        if (idx >= Text.Length)
                        {
                            this.scr_CurrIdx = Text.Length - 1;
                        }
                        this.Scr_Start = this.scr_CurrIdx;
                        this.Line_Find_NewCurr();
                        oldFirstIdx = this.Scr_Start;
                        headSpace = this.Scr_Start;
                        firstNoSpace = this.Scr_Start;
                        int i = this.Scr_Start;
                        while (i < Text.Length)
                        {
                            // Hidden characters take the current line number but add no width.
                            while ((i < Text.Length) && this.Lst_CharInfo_Text[i].hide)
                            {
                                this.Lst_CharInfo_Text[i].line = line;
                                i++;
                            }
                            this.Lst_CharInfo_Text[i].line = line;
                            // A newline closes the current line from headSpace to the newline. If
                            // the target is that newline, the page starts at this line; otherwise
                            // the counters reset and the next line starts after the newline.
                            if (Text[i] == '\n')
                            {/*如果是换行,在当前显示的最大横拉伸值、最大竖拉伸值、最大横坐标变量中找出最大的一种字号即可。
                                最后把下标变量i设置为换
                                行符号，令idx_Posx与idx_Posy设置为以下即可,(行号加1)*/
                                this.Lst_LineInfo.Add(new LineInfo(String.Empty, headSpace, i, this.MarginLeft, Y, 0, 0));
                                line++;
                                X = this.MarginLeft;
                                if (i == this.scr_CurrIdx)
                                {
                                    this.Scr_Start = headSpace;
                                    break;
                                }
                                else
                                {/*如果scr_CurrIdx字符不为换行符号，则重新初始化为以下参数；
                                    然后把下标变量i设置为换行符号的后1个字符。*/
                                    zhongNum = 0;
                                    tempZhongNum = 0;
                                    tempIns = 0;
                                    justDiff = 0;
                                    firstNoSpace = i + 1;
                                    headSpace = firstNoSpace;
                                }
                            }
                            else
                            {
                                // Spaces are counted, and the spacing of the first one is kept.
                                // These feed justDiff, which widens the wrap limit.
                                if (Text[i] == 32)
                                {
                                    if (tempIns == 0)
                                    {
                                        tempIns = this.Lst_CharInfo_Text[i].ins;
                                    }
                                    tempZhongNum++;
                                }
                                else if (System.Text.RegularExpressions.Regex.IsMatch(Text[i].ToString(), ""))
                                {
                                    zhongNum++;
                                    if (zhongNum >= 7 && tempZhongNum > 0)
                                    {
                                        // justDiff is half the counted spaces, rounded up, times
                                        // the first space's spacing. Example: 5 spaces with
                                        // spacing 3 give (2 + 1) * 3 = 9 extra pixels before a
                                        // wrap.
                                        justDiff = (tempZhongNum / 2 + tempZhongNum % 2) * tempIns;
                                    }
                                }
                                //立在字符属性的几个参数
                                this.Line_CharProperty(ref moreLine, line, g, i);
                                this.Lst_CharInfo_Text[i].line = line;
                                if (!this.Lst_CharInfo_Text[i].hide)//如果不是拼音字符
                                {
                                    X += (short)(this.Lst_CharInfo_Text[i].width + this.Lst_CharInfo_Text[i].ins);
                                    if (moreLine)//是否需要建立新行
                                    {
                                        i++;
                                    }
                                }
                                // Hidden characters after a visible one join its line. The skip
                                // stops at the target so the search below can see it.
                                while ((i + 1) < endi && this.Lst_CharInfo_Text[i + 1].hide)
                                {//跳过拼音字符
                                    this.Lst_CharInfo_Text[i + 1].line = line;
                                    i++;
                                    if (i == this.scr_CurrIdx)
                                    {
                                        break;
                                    }
                                }
                                // The next character would pass the right limit. A following
                                // newline is drawn into this line; otherwise Line_Split chooses
                                // where the line breaks and returns the new position.
                                if ((i + 1) < endi && ((X + this.Lst_CharInfo_Text[i + 1].width) > maxX + justDiff))
                                {//如果下个宽度大于计算出来的最大范围
                                    if (Text[i + 1] == '\n')
                                    {
                                        i++;
                                        this.Lst_CharInfo_Text[i].line = line;
                                        if (i == this.scr_CurrIdx)
                                        {
                                            break;
                                        }
                                    }
                                    else//如果后面又不是换行
                                    {//对当前截取的内容进行分行
                                        i = this.Line_Split(firstNoSpace, i, line);
                                    }
                                    /*保存行内容，初始化换行空格变量,重新初始化当前尺寸，当前行首坐标换到下一行
                                     * （以前就是Y变量与宽度为0的MarginLeft变量），
                                     * 如果scr_CurrIdx下标没到那里，把下标i设置为scr_CurrIdx的位置*/
                                    firstNoSpace = i;
                                    // Records the finished line and resets the width and space
                                    // counters; the next line starts after i.
                                    this.Lst_LineInfo.Add(new LineInfo(string.Empty, headSpace, firstNoSpace, this.MarginLeft, Y, 0, 0));

                                    zhongNum = 0;
                                    tempZhongNum = 0;
                                    tempIns = 0;
                                    justDiff = 0;
                                    line++;
                                    X = this.MarginLeft;/*重新初始化当前尺寸*/
                                    firstNoSpace = i + 1;
                                    headSpace = firstNoSpace;
                                }
                                else
                                {
                                    // The final character closes the last line even without a
                                    // newline.
                                    if (i + 1 == Text.Length)
                                    {/*如果当前行的下个字符等于文本的字符总数,保存行内容，以下标字符下个的字符对应的下标索引为行首;
                                        下标i往后移动1位*/
                                        this.Lst_LineInfo.Add(new LineInfo(string.Empty, headSpace, i, this.MarginLeft, Y, 0, 0));
                                    }
                                }

                                // The target has been reached. The page starts at the line being
                                // built, so the caret ends up inside the page.
                                if (i == this.scr_CurrIdx)
                                {
                                    if (this.Lst_LineInfo.Count > 0)
                                    {
                                        this.Scr_Start = headSpace;
                                    }
                                    break;
                                }
                            }
                            i++;
                        }
                        /*如果当前的字符就是当前显示的首字，
                         * 把倒数第2行的首字作为当前显示的首字*/
                        if ((this.scr_CurrIdx + 1) == this.Scr_Start || this.scr_CurrIdx == this.Scr_Start)
                        {
                            if ((this.Lst_LineInfo.Count - 2) > 0)
                            {
                                this.Scr_Start = this.Lst_LineInfo[this.Lst_LineInfo.Count - 2].firstCharIdx;//把最后1行的前2行的首字符的下标字符作为当前显示的首字
                                this.caret_OurRange = true;
                            }
                        }
                        // Line numbers written during this scan are cleared, because
                        // Creat_Show_Line lays the page out again from Scr_Start.
                        this.Line_Info_Clear(oldFirstIdx, scr_CurrIdx);//清除早前的行信息
                        g.Dispose();
                    }
                    this.Creat_Show_Line();
                }
            }
            else//如果要查询的字符下标等于0的话，则直接把当前显示的文本与当前的字符指向目标清0，并显示文本
            {
                this.Scr_Start = 0;
                this.scr_CurrIdx = 0;
                this.Creat_Show_Line();
            }
            while (Lst_CharInfo_Text[scr_CurrIdx].hide && (this.scr_CurrIdx + 1) < Text.Length)
            {
                this.scr_CurrIdx++;
            }
            this.Refresh();
            this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
            // Saves the caret's x as the column that later vertical moves, such as
            // Line_MoveDown_One, try to keep.
            this.Caret_Old_X = this.Lst_CharInfo_Text[this.scr_CurrIdx].idx_PosX;
            this.MyCaret_Updata();
        }
        #endregion

        /// <summary>
        /// 重设当前行属性
        /// </summary>
        private void ReSet_ShowLine()
        {
            // Ends a move. With Shift held, an open selection gets its end at the caret; an
            // existing selection is rebuilt; otherwise a plain redraw and caret update are done.
            // In each case Caret_Line is synced.
            if (this.shiftKeepDown)
            {
                if (this.selectStart >= 0 && this.selectEnd == -1)
                {
                    this.selectEnd = this.scr_CurrIdx;
                }
                this.Set_SelectString();
            }
            else if (!this.shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
            {
                this.Set_SelectString();
            }
            else
            {
                this.Refresh();
                this.MyCaret_Updata();
            }
            this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
        }

        #region 方法
        /// <summary>
        /// 编辑操作
        /// </summary>
        /// <param name="key">传入的键值（文本插入/回车/Tab/Delete/BackSpace/Ctrl+A/Ctrl+C/Ctrl+Y/Ctrl+Z）</param>
        /// <param name="str">文本插入时再传入文本,其它的键该值为空</param>
        private void EditAction(string key, string str)
        {
            // Runs one editing or command key. When the caret is drawn after its character, it
            // first steps onto the next index so the edit lands after that character. This is not
            // done on a newline, at the final character, or on a line of one character.
            bool keepGoOn = false;
            if (this.caret_OurRange && scr_CurrIdx + 1 < Text.Length && Text[scr_CurrIdx] != '\n'
                && Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx != Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].lastCharIdx)
            {
                this.scr_CurrIdx++;
            }
            this.caret_OurRange = false;
            // Edit, Tab, Delete, BackSpace and Enter can set keepGoOn. Select all, copy, redo and
            // undo leave it false, so after those only the caret is updated. An unknown key only
            // updates the caret.
            switch (key)
            {
                case "Edit":
                    this.Insert(str, ref keepGoOn);
                    break;

                case "Tab":
                    this.KeyOfTab(ref keepGoOn);
                    break;

                case "Delete":
                    this.KeyOfDelete(ref keepGoOn);
                    break;

                case "BackSpace":
                    this.KeyOfBackSpace(ref keepGoOn);
                    break;

                case "Enter":
                    this.KeyOfEnter(ref keepGoOn);
                    break;

                case "Ctrl+A":
                    this.SelectAll();
                    break;

                case "Ctrl+C":
                    this.Copy();
                    break;

                case "Ctrl+Y":
                    this.Redo();
                    break;

                case "Ctrl+Z":
                    this.Undo();
                    break;
            }
            if (keepGoOn)
            {
                // A Backspace that moved the caret above the first shown character scrolls up one
                // line without redrawing, since Line_Updata lays out the lines next.
                if (key == "BackSpace" && this.scr_CurrIdx < this.Scr_Start)
                {
                    this.Line_MoveUp_One(false);
                }
                // Text insertions and Delete pass true as the first argument to Line_Updata; Enter
                // and Backspace pass false.
                if (key == "Edit" || key == "Tab" || key == "Delete")
                {
                    this.Line_Updata(true, true);
                }
                else
                {
                    this.Line_Updata(false, true);
                }
                this.TextChange = true;
            }
            else
            {
                this.MyCaret_Updata();
                // Without a text change, the remembered column follows the caret's current x.
                this.Caret_Old_X = this.Caret_X;
            }
            // editCount grows with every edit. Once it reaches maxReplaceCount, Text_Refresh runs.
            if (TextRich.editCount >= TextRich.maxReplaceCount)
            {
                this.Text_Refresh();
            }
            this.MyCaret_Updata();
        }
        #endregion

        /// <summary>
        /// 插入字符串
        /// </summary>
        /// <param name="str">插入的字符串</param>
        /// <param name="keepGoOn">是否需要继续</param>
        public void Insert(string str, ref bool keepGoOn)
        {
            // Inserts str at the caret. The caret is adjusted here again because Insert is public
            // and can be called without EditAction.
            if (this.caret_OurRange && this.scr_CurrIdx + 1 < Text.Length && Text[this.scr_CurrIdx] != '\n'
                && Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx != Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].lastCharIdx)
            {
                this.scr_CurrIdx++;
            }
            this.caret_OurRange = false;
            // The order matters: line info is cleared, surplus history is dropped, any selection
            // is removed and line breaks are added before the insert position is read from the
            // caret.
            this.Line_ClearInfo();
            this.EditStack_ClearSurplus();
            this.Edit_ClearSelect();
            this.Edit_AddLineBreak();
            // Type 0 marks an insertion at the caret with its text. sIdx advances the history
            // position to this entry.
            this.Lst_EditStack.Add(new EditStack(0, this.scr_CurrIdx, str));
            this.sIdx++;
            this.Text.Insert(this.scr_CurrIdx, str);
            // One default CharInfo is added per inserted character, and the caret ends after the
            // inserted text. Example: "ab" inserted at 5 leaves the caret at 7.
            for (int i = 0; i < str.Length; i++)
            {
                this.Lst_CharInfo_Text.Insert(this.scr_CurrIdx, new CharInfo(0, 0, -1, 7, 0, false, 0, 0, 0, 0, 0, -1, false, Alg_Main_Edit, false));
                this.scr_CurrIdx++;
            }
            // A text ending in a newline leaves the caret on that newline. Example: "x\n" inserted
            // at 5 leaves the caret at 6.
            if (str.EndsWith('\n'))
            {
                scr_CurrIdx--;
            }
            this.Line_FormatCurrLine();
            TextRich.editCount++;
            this.caret_OurRange = false;
            this.EditKeyWown = true;
            keepGoOn = true;
        }

        /// <summary>
        /// 键为Tab的编辑操作
        /// </summary>
        /// <param name="keepGoOn"></param>
        private void KeyOfTab(ref bool keepGoOn)
        {
            // Inserts TabToSpace spaces at the caret and records them as one insertion.
            this.Line_ClearInfo();
            string strBlank = string.Empty;
            this.EditStack_ClearSurplus();
            this.Edit_ClearSelect();
            this.Edit_AddLineBreak();//插入相应的换行符
            // The insert position is saved because the caret moves forward once per space.
            // Example: TabToSpace 4 at index 10 puts spaces at 10 to 13, leaves the caret at 14
            // and records (0, 10, "    ").
            int TabToSpaceTrue = this.scr_CurrIdx;
            for (int i = 0; i < this.TabToSpace; i++)
            {
                strBlank += " ";
                this.Lst_CharInfo_Text.Insert(TabToSpaceTrue, new CharInfo(0, 0, -1, 7, 0, false, 0, 0, 0, 0, 0, -1, false, Alg_Main_Edit, false));
                this.scr_CurrIdx++;
            }
            this.Text.Insert(TabToSpaceTrue, strBlank);
            this.Lst_EditStack.Add(new EditStack(0, TabToSpaceTrue, strBlank));
            this.sIdx++;
            this.Line_FormatCurrLine();
            TextRich.editCount++;
            this.caret_OurRange = false;
            this.EditKeyWown = true;
            keepGoOn = true;
        }

        /// <summary>
        /// 键为Delete的编辑操作
        /// </summary>
        /// <param name="keepGoOn"></param>
        private void KeyOfDelete(ref bool keepGoOn)
        {
            if (this.Text.Length > 0)
            {
                this.Line_ClearInfo();
                // With a selection, Delete removes it through Edit_ClearSelect, and hadSelect
                // marks that case.
                if (this.selectString.Length > 0)
                {//是否有选定的文本时按下Delete键
                    this.hadSelect = true;
                    this.Edit_ClearSelect();
                }
                else
                {
                    // With the caret at the end of the text nothing is removed, but the line is
                    // still reformatted and keepGoOn is set.
                    if (!this.Caret_IsEnd)
                    {
                        this.EditStack_ClearSurplus();
                        // byteInfo 1 marks the first of a two-character pair. Both are removed
                        // together and recorded as one removal of type 1, and the caret keeps its
                        // index.
                        if (this.Lst_CharInfo_Text[this.scr_CurrIdx].byteInfo == 1)
                        {//当判断后面的两个为换行符时
                            Lst_EditStack.Add(new EditStack(1, this.scr_CurrIdx, this.SubString(this.scr_CurrIdx, 2)));
                            this.Text.Remove(this.scr_CurrIdx, 2);
                            this.Lst_CharInfo_Text.RemoveRange(scr_CurrIdx, 2);
                        }
                        else
                        {
                            Lst_EditStack.Add(new EditStack(1, this.scr_CurrIdx, Text[scr_CurrIdx].ToString()));
                            Text.Remove(this.scr_CurrIdx, 1);
                            this.Lst_CharInfo_Text.RemoveAt(this.scr_CurrIdx);
                        }
                        this.sIdx++;
                    }
                }
                this.Edit_AddLineBreak();//插入相应的换行符
                this.Line_FormatCurrLine();
                TextRich.editCount++;
                this.EditKeyWown = true;
                keepGoOn = true;
            }
        }

        /// <summary>
        /// 键为BackSpace的编辑操作
        /// </summary>
        /// <param name="keepGoOn"></param>
        private void KeyOfBackSpace(ref bool keepGoOn)
        {
            // Does nothing unless the text has more than one character.
            if (this.Text.Length > 1 && scr_CurrIdx >= 0)
            {
                this.Line_IsTitle();
                this.Line_ClearInfo();
                if (this.selectString.Length > 0)
                {//是否有选定的文本时按下BackSpace键
                    this.hadSelect = true;
                    this.Edit_ClearSelect();
                }
                else if (this.scr_CurrIdx > 0)
                {
                    this.EditStack_ClearSurplus();
                    // byteInfo 2 on the character before the caret marks the second of a pair, so
                    // both characters before the caret are removed. Example: caret 7 and char 6
                    // marked 2 remove 5 and 6, and the caret moves to 5.
                    if (this.scr_CurrIdx > 0 && this.Lst_CharInfo_Text[this.scr_CurrIdx - 1].byteInfo == 2)
                    {//当判断前面的两个为换行符时
                        this.Lst_EditStack.Add(new EditStack(1, this.scr_CurrIdx - 2, this.SubString(this.scr_CurrIdx - 2, 2)));
                        this.Text.Remove(this.scr_CurrIdx - 2, 2);
                        this.Lst_CharInfo_Text.RemoveRange(this.scr_CurrIdx - 2, 2);
                        this.scr_CurrIdx -= 2;
                    }
                    else
                    {
                        // Otherwise the one character before the caret is removed and recorded as
                        // a type 1 removal, and the caret steps back. At index 0 without a
                        // selection nothing is removed, but keepGoOn is still set.
                        this.Lst_EditStack.Add(new EditStack(1, this.scr_CurrIdx - 1, this.Text[scr_CurrIdx - 1].ToString()));
                        this.Text.Remove(this.scr_CurrIdx - 1, 1);
                        this.Lst_CharInfo_Text.RemoveAt(this.scr_CurrIdx - 1);
                        this.scr_CurrIdx--;
                    }
                    this.sIdx++;
                }
                this.Edit_AddLineBreak();//插入相应的换行符
                this.Line_FormatCurrLine();
                TextRich.editCount++;
                this.caret_OurRange = false;
                this.EditKeyWown = true;
                keepGoOn = true;
            }
        }
    }
}
