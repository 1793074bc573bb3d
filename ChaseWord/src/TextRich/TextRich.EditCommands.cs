/*
 * Undo and redo, line repainting and the editing commands for a text control that keeps two
 * parallel buffers, Text and Lst_CharInfo_Text, with one CharInfo per character. Each edit records
 * an EditStack step: actionModel 0 is an insert, 1 a delete and 2 a replace, and a replace also
 * stores its positions in Lst_ReplaceStack, keyed by the step's index in rIdx. sIdx points at the
 * last applied step, and any new edit first drops the redo tail through EditStack_ClearSurplus.
 * After a change, the affected lines are matched again with Line_FormatAreaString or
 * Line_FormatCurrLine. Line_Updata then rebuilds the visible lines and compares them with the
 * snapshot in Lst_LineInfo_Back and Lst_CharInfo_Src, so that only the changed band is repainted.
 * The static editCount, shared by every TextRich, triggers a full buffer rebuild in Text_Refresh
 * once it reaches maxReplaceCount.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ChaseWord.TextRich
{
    public partial class TextRich : Control
    {
        /// <summary> 全角字符匹配模式（换行符处理处使用）
        /// </summary>
        private static readonly string ReturnsChars = Cw_RegexString.reg_Double;
        /// <summary> 全角字符匹配模式（行编辑更新处使用）
        /// </summary>
        private static readonly string bonusWordParttern = Cw_RegexString.reg_Double;

        #region 回退与向前
        /// <summary>
        /// 文本回退
        /// </summary>
        public void Undo()
        {
            // Undo needs both the flag and at least one recorded step; it reverts the step at sIdx
            // and then moves sIdx back by one.
            if (this.CanUndo && this.Lst_EditStack.Count > 0)
            {
                int start, end, first = 0, count = 0;
                this.Caret_IsEnd = false;
                // editCount is static, so edits in any TextRich count toward the rebuild threshold
                // checked below.
                TextRich.editCount++;
                if (this.sIdx >= 0)
                {
                    EditStack stack = this.Lst_EditStack[this.sIdx];
                    if (stack.actionModel == 0)
                    {//撤销插入：删除插入的字符
                        this.scr_CurrIdx = stack.idx;
                        // Line_IsTitle runs before and after the change, so a title line that
                        // disappears or appears both set Text_Updata_Tree.
                        this.Line_IsTitle();
                        // Text and Lst_CharInfo_Text are cut by the same range to keep one
                        // CharInfo per character.
                        this.Text.Remove(stack.idx, stack.str.Length);
                        this.Lst_CharInfo_Text.RemoveRange(stack.idx, stack.str.Length);
                        // After the removal the caret sits at the join, so only its line is
                        // matched again; undoing an insert of "xy" at 10 removes 10..11 and
                        // re-matches the line now holding index 10.
                        start = this.Line_Find_SpecifiedLineStart(this.scr_CurrIdx);
                        end = this.Line_Find_SpecifiedLineEnd(this.scr_CurrIdx);
                        this.Line_FormatAreaString(start, end);
                        this.Line_IsTitle();
                    }
                    else if (stack.actionModel == 1)
                    {//撤销删除：重新插入删除的字符
                        this.scr_CurrIdx = stack.idx;
                        this.Line_IsTitle();
                        this.Text.Insert(stack.idx, stack.str);
                        // start is taken before Task_Updata_ListInfo moves the caret past the
                        // reinserted text and end after it, so the range covers all of it;
                        // reinserting "a\nb" at 20 leaves the caret at 23 and spans the lines at
                        // 20 and 23.
                        start = this.Line_Find_SpecifiedLineStart(this.scr_CurrIdx);
                        // The characters are already in Text; this adds their CharInfo entries at
                        // the caret and advances the caret.
                        this.Task_Updata_ListInfo(ref stack.str);
                        end = this.Line_Find_SpecifiedLineEnd(this.scr_CurrIdx);
                        this.Line_FormatAreaString(start, end);
                        this.Line_IsTitle();
                    }
                    else if (stack.actionModel == 2)
                    {//撤销替换：把每处新字符串换回旧字符串
                        this.Cursor = Cursors.WaitCursor;
                        // The first pass counts the Lst_ReplaceStack entries of this step and
                        // remembers the first list index; each entry also adds to editCount, so a
                        // large replace-all can trigger Text_Refresh.
                        for (int i = 0; i < this.Lst_ReplaceStack.Count; i++)
                        {
                            if (this.Lst_ReplaceStack[i].rIdx == this.sIdx)
                            {
                                if (count == 0)
                                {
                                    first = i;
                                }
                                count++;
                                TextRich.editCount++;
                            }
                        }
                        // The second pass swaps new_Str back to str at each recorded position,
                        // walking the list from its front, where Replace puts its newest entry.
                        for (int i = 0; i < this.Lst_ReplaceStack.Count; i++)
                        {
                            if (this.Lst_ReplaceStack[i].rIdx == this.sIdx)
                            {
                                int idx = this.Lst_ReplaceStack[i].idx;
                                this.Text.Remove(idx, stack.new_Str.Length);
                                this.Lst_CharInfo_Text.RemoveRange(idx, stack.new_Str.Length);
                                this.Text.Insert(idx, stack.str);
                                this.scr_CurrIdx = idx + stack.str.Length;
                                for (int j = 0; j < stack.str.Length; j++)
                                {
                                    // Placeholder CharInfo with font index 7, as new characters
                                    // get elsewhere; inserting at idx + j keeps them in text
                                    // order.
                                    this.Lst_CharInfo_Text.Insert(idx + j, new CharInfo(0, 0, -1, 7, 0, false, 0, 0, 0, 0, 0, -1, false, Alg_Main_Edit, false));
                                }
                            }
                        }
                        if (count > 0)
                        {
                            // The re-matched range runs from the entry at first to the one count -
                            // 1 places after it, so the matching entries are taken as contiguous
                            // in the list.
                            start = this.Line_Find_SpecifiedLineStart(this.Lst_ReplaceStack[first].idx);
                            end = this.Line_Find_SpecifiedLineEnd(this.Lst_ReplaceStack[first + count - 1].idx + stack.str.Length);
                            this.Line_FormatAreaString(start, end);
                        }
                        this.Cursor = Cursors.IBeam;
                    }
                    this.sIdx--;
                    this.CanRedo = true;
                    if (TextRich.editCount > TextRich.maxReplaceCount)
                    {
                        this.Text_Refresh();
                    }
                }
                // Undo is switched off only once every step has been reverted and sIdx drops below
                // 0.
                if (this.sIdx < 0)
                {
                    this.CanUndo = false;
                }
                // The caret is clamped to the last index, the trailing line break; undoing an
                // insert at the very end would otherwise leave it past the text.
                if (this.scr_CurrIdx > this.Text.Length - 1)
                {
                    this.scr_CurrIdx = this.Text.Length - 1;
                }
                // isEdit true makes Line_Updata_Calc store the caret's new column in Caret_Old_X.
                this.Line_Updata(false, true);
            }
        }

        /// <summary>
        /// 文本向前
        /// </summary>
        public void Redo()
        {
            // sIdx is raised before the step is read, so afterwards it again points at the last
            // applied step.
            if (this.CanRedo && this.sIdx + 1 < this.Lst_EditStack.Count)
            {
                int start, end, first = 0, count = 0;
                this.Caret_IsEnd = false;
                TextRich.editCount++;
                this.sIdx++;
                EditStack stack = this.Lst_EditStack[this.sIdx];
                if (stack.actionModel == 0)
                {//重做插入
                    this.scr_CurrIdx = stack.idx;
                    this.Line_IsTitle();
                    // Redoing an insert mirrors undoing a delete: start is found before the caret
                    // moves past the text and end after.
                    this.Text.Insert(stack.idx, stack.str);
                    start = this.Line_Find_SpecifiedLineStart(this.scr_CurrIdx);
                    this.Task_Updata_ListInfo(ref stack.str);
                    end = this.Line_Find_SpecifiedLineEnd(this.scr_CurrIdx);
                    this.Line_FormatAreaString(start, end);
                    this.Line_IsTitle();
                }
                else if (stack.actionModel == 1)
                {//重做删除
                    this.scr_CurrIdx = stack.idx;
                    this.Line_IsTitle();
                    // Redoing a delete mirrors undoing an insert.
                    this.Text.Remove(stack.idx, stack.str.Length);
                    this.Lst_CharInfo_Text.RemoveRange(stack.idx, stack.str.Length);
                    start = this.Line_Find_SpecifiedLineStart(this.scr_CurrIdx);
                    end = this.Line_Find_SpecifiedLineEnd(this.scr_CurrIdx);
                    this.Line_FormatAreaString(start, end);
                    this.Line_IsTitle();
                }
                else if (stack.actionModel == 2)
                {//重做替换：从后往前替换，前面的位置不受长度变化影响
                    this.Cursor = Cursors.WaitCursor;
                    // The list is walked from its end, the reverse of Undo's order, so first ends
                    // as the lowest list index that matched.
                    for (int i = this.Lst_ReplaceStack.Count - 1; i >= 0; i--)
                    {
                        if (this.Lst_ReplaceStack[i].rIdx == this.sIdx)
                        {
                            int idx = this.Lst_ReplaceStack[i].idx;
                            first = i;
                            count++;
                            TextRich.editCount++;
                            // At each recorded position the old text's length is removed and
                            // new_Str is put in its place with fresh placeholders.
                            this.Text.Remove(idx, stack.str.Length);
                            this.Lst_CharInfo_Text.RemoveRange(idx, stack.str.Length);
                            this.Text.Insert(idx, stack.new_Str);
                            this.scr_CurrIdx = idx + stack.new_Str.Length;
                            for (int j = 0; j < stack.new_Str.Length; j++)
                            {
                                this.Lst_CharInfo_Text.Insert(idx + j, new CharInfo(0, 0, -1, 7, 0, false, 0, 0, 0, 0, 0, -1, false, Alg_Main_Edit, false));
                            }
                        }
                    }
                    if (count > 0)
                    {
                        // The range runs from the entry at first, the lowest matched index, to the
                        // end of the text put in at entry first + count - 1.
                        start = this.Line_Find_SpecifiedLineStart(this.Lst_ReplaceStack[first].idx);
                        end = this.Line_Find_SpecifiedLineEnd(this.Lst_ReplaceStack[first + count - 1].idx + stack.new_Str.Length);
                        this.Line_FormatAreaString(start, end);
                    }
                    this.Cursor = Cursors.IBeam;
                }
                this.CanUndo = true;
                // Redo is switched off once the last recorded step is applied again.
                if (this.sIdx == this.Lst_EditStack.Count - 1)
                {
                    this.CanRedo = false;
                }
                if (this.scr_CurrIdx > this.Text.Length - 1)
                {
                    this.scr_CurrIdx = this.Text.Length - 1;
                }
                this.Line_Updata(false, true);
            }
        }

        /// <summary>
        /// 为插入的字符串在光标处建立字符信息，光标移到其后
        /// </summary>
        private void Task_Updata_ListInfo(ref string str)
        {
            List<CharInfo> lst_CharInfo = new List<CharInfo>();
            // Texts under 5000 characters get one list. Longer ones are split into 3000-character
            // chunks with the remainder last: 7500 gives num 3 and lengths 3000, 3000, 1500, and
            // 6000 gives 3000, 3000.
            if (str.Length < 5000)
            {
                lst_CharInfo.AddRange(this.Task_Create_TempList(str.Length));
            }
            else
            {
                List<int> lenArr = new List<int>();
                const int maxLen = 3000;
                int num = (int)Math.Ceiling(str.Length / (float)maxLen);
                for (int i = 0; i < num; i++)
                {
                    lenArr.Add(i + 1 < num ? maxLen : str.Length - (num - 1) * maxLen);
                }
                Task<List<CharInfo>>[] taskArr = new Task<List<CharInfo>>[lenArr.Count];
                for (int i = 0; i < lenArr.Count; i++)
                {
                    int len = lenArr[i];
                    // len is a fresh local in each iteration, so every lambda gets its own length.
                    // Result is read right after each start, so the chunks are built one after
                    // another and appended in order.
                    taskArr[i] = Task.Factory.StartNew(() => this.Task_Create_TempList(len));
                    lst_CharInfo.AddRange(taskArr[i].Result);
                }
            }
            // The caret must still be at the start of the inserted text. Callers use the advanced
            // caret to find the end line for re-matching.
            this.Lst_CharInfo_Text.InsertRange(this.scr_CurrIdx, lst_CharInfo);
            this.scr_CurrIdx += str.Length;
        }
        #endregion

        #region 行更新
        /// <summary>
        /// 行更新
        /// </summary>
        /// <param name="key">为真时不向上滚动到光标处</param>
        /// <param name="isEdit">是否为编辑操作（记录光标横坐标）</param>
        public void Line_Updata(bool key, bool isEdit)
        {
            // Scrolling below can move scr_CurrIdx; the saved value is restored before the repaint
            // calculation.
            int idx = this.scr_CurrIdx;
            this.Creat_Show_Line();
            // A caret above the view with key false makes the view start at the caret.
            if (this.scr_CurrIdx < this.Scr_Start && this.Lst_LineInfo.Count >= 1 && !key)
            {
                this.Scr_Start = this.scr_CurrIdx;
                this.Line_Find_NewCurr();
                this.Line_MoveTo_Idx(this.scr_CurrIdx);
            }
            else if (this.scr_CurrIdx > this.Scr_End && this.Lst_LineInfo.Count > 0)
            {
                LineInfo last = this.Lst_LineInfo[this.Lst_LineInfo.Count - 1];
                // Scrolls only when the last line, with its spacing and the top margin, passes the
                // control height; y 400, maxheight 20, LineSpace 1.5 and MarginTop 12 give 400 +
                // 30 + 20 + 12 = 462, which is more than a height of 450.
                if (last.y + (int)(last.maxheight * LineSpace) + last.maxheight + this.MarginTop > this.Height)
                {//光标在显示区之下，往下滚动直到光标可见
                    while (idx > this.Scr_End)
                    {
                        // If the last line is no taller than the first, the view moves one line,
                        // otherwise two. The loop ends only once Scr_End reaches the saved caret.
                        if (this.Lst_LineInfo[this.Lst_LineInfo.Count - 1].maxheight <= this.Lst_LineInfo[0].maxheight)
                        {
                            this.Line_Mouse_MoveDown(1);
                        }
                        else if (this.Lst_LineInfo.Count > 1)
                        {
                            this.Line_Mouse_MoveDown(2);
                        }
                    }
                }
            }
            this.scr_CurrIdx = idx;
            this.Line_Updata_Calc(key, isEdit);
        }

        /// <summary>
        /// 行更新计算：与上次绘制保存的行信息比较，只重绘变化的区域
        /// </summary>
        private void Line_Updata_Calc(bool key, bool isEdit)
        {
            // top starts at the client height and bottom at 0; bottom still being 0 at the end
            // means no band was found and the whole view is repainted.
            int top = this.ClientRectangle.Height;
            int bottom = 0;
            int start = 0;
            int end = 0;
            // needUpdata is cleared for every visible character and then set again only for the
            // lines of the band.
            for (int i = this.Scr_Start; i <= this.Scr_End; i++)
            {
                this.Lst_CharInfo_Text[i].needUpdata = false;
            }
            // The comparison needs a saved snapshot of both lines and characters.
            if (this.Lst_LineInfo_Back.Count > 0 && this.Lst_CharInfo_Src.Count > 0)
            {
                //第一个变化的行
                for (int j = 0; j < this.Lst_LineInfo.Count && j < this.Lst_LineInfo_Back.Count; j++)
                {
                    // Looks for the first line whose y moved or whose text differs; a moved line
                    // whose y is not above the current top is skipped.
                    if (this.Lst_LineInfo[j].y != this.Lst_LineInfo_Back[j].y)
                    {
                        if (top <= this.Lst_LineInfo[j].y)
                        {
                            continue;
                        }
                        top = this.Lst_LineInfo[j].y;
                        start = j;
                        break;
                    }
                    if (this.Lst_LineInfo[j].str != this.Lst_LineInfo_Back[j].str && top > this.Lst_LineInfo[j].y)
                    {
                        top = this.Lst_LineInfo[j].y;
                        start = j;
                        break;
                    }
                }
                //最后一个变化的行
                if (this.Lst_LineInfo.Count != this.Lst_LineInfo_Back.Count)
                {
                    bottom = this.ClientRectangle.Height;
                    end = this.Lst_LineInfo.Count - 1;
                }
                else
                {
                    for (int k = this.Lst_LineInfo.Count - 1; k >= 0; k--)
                    {
                        if (this.Lst_LineInfo[k].y != this.Lst_LineInfo_Back[k].y || this.Lst_LineInfo[k].str != this.Lst_LineInfo_Back[k].str)
                        {
                            // A change outside the last two lines ends the band one pixel above
                            // the next saved line; otherwise the band runs to the client bottom.
                            if (k < this.Lst_LineInfo.Count - 2)
                            {
                                bottom = this.Lst_LineInfo_Back[k + 1].y - 1;
                                end = k;
                            }
                            else
                            {
                                bottom = this.ClientRectangle.Height;
                                end = this.Lst_LineInfo.Count - 1;
                            }
                            break;
                        }
                    }
                }
                //字体、样式、隐藏、选中状态变化的字符
                int num = 0;
                // num pairs each visible character with the saved entry at the same offset from
                // Scr_Start. The first whose font, style, hidden or selected state changed moves
                // start to its line if that line lies above top.
                for (int l = this.Scr_Start; l <= this.Scr_End && num < this.Lst_CharInfo_Src.Count; l++, num++)
                {
                    if (this.CharInfo_Changed(l, num) && top > this.Lst_LineInfo[this.Lst_CharInfo_Text[l].line].y)
                    {
                        start = this.Lst_CharInfo_Text[l].line;
                        break;
                    }
                }
                // top is rebuilt from start: 0 for the first line, otherwise one pixel under the
                // line before it, so a line at y 40 with maxheight 20 gives 61.
                top = start == 0 ? 0 : this.Lst_LineInfo[start - 1].y + this.Lst_LineInfo[start - 1].maxheight + 1;
                num = this.Lst_CharInfo_Src.Count - 1;
                // Pairs the last visible character with the last saved one. A change whose line
                // bottom, including half the extra spacing, lies below bottom extends the band;
                // maxheight 20 and LineSpace 1.5 add (short)(20 * 0.5 / 2) = 5, for a line bottom
                // at y + 25.
                for (int m = this.Scr_End; m >= this.Scr_Start && num >= 0; m--, num--)
                {
                    if (this.CharInfo_Changed(m, num))
                    {
                        LineInfo line = this.Lst_LineInfo[this.Lst_CharInfo_Text[m].line];
                        if (bottom < line.y + line.maxheight + (short)(line.maxheight * (LineSpace - 1f) / 2f))
                        {
                            if (this.Lst_CharInfo_Text[m].line < this.Lst_LineInfo.Count - 1)
                            {
                                bottom = this.Lst_LineInfo[this.Lst_CharInfo_Text[m].line + 1].y - 1;
                                end = this.Lst_CharInfo_Text[m].line;
                            }
                            else
                            {
                                bottom = this.ClientRectangle.Height;
                                end = this.Lst_LineInfo.Count - 1;
                            }
                            break;
                        }
                    }
                }
            }
            // Repeated outside the snapshot test, so a line count change without a snapshot still
            // reaches the client bottom.
            if (this.Lst_LineInfo.Count != this.Lst_LineInfo_Back.Count)
            {
                bottom = this.ClientRectangle.Height;
                end = this.Lst_LineInfo.Count - 1;
            }
            // Every character on lines start..end is marked for repainting.
            for (int n = start; n <= end; n++)
            {
                for (int c = this.Lst_LineInfo[n].firstCharIdx; c <= this.Lst_LineInfo[n].lastCharIdx; c++)
                {
                    this.Lst_CharInfo_Text[c].needUpdata = true;
                }
            }
            // Full repaint path; Caret_Old_X is not touched here, even when isEdit is true.
            if (bottom == 0)
            {//全部重绘
                for (int i = this.Scr_Start; i <= this.Scr_End; i++)
                {
                    this.Lst_CharInfo_Text[i].needUpdata = true;
                }
                this.Refresh();
                this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
            }
            else
            {//只重绘变化的区域
                // Only the band is invalidated; Update paints it at once unless key is true.
                this.Invalidate(new Rectangle(0, top, this.ClientRectangle.Width, bottom - top));
                this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
                if (!key)
                {
                    this.Update();
                }
                if (isEdit)
                {
                    this.Caret_Old_X = this.Lst_CharInfo_Text[this.scr_CurrIdx].idx_PosX;
                }
            }
            this.MyCaret_Updata();
        }

        /// <summary>
        /// 字符与上次绘制时保存的信息是否不同
        /// </summary>
        private bool CharInfo_Changed(int idx, int srcIdx)
        {
            // Moves and text changes show up in the line comparison; this adds the per-character
            // states that the line text cannot show.
            return this.Lst_CharInfo_Text[idx].idx_Fnt != this.Lst_CharInfo_Src[srcIdx].idx_Fnt
                || this.Lst_CharInfo_Text[idx].idx_Style != this.Lst_CharInfo_Src[srcIdx].idx_Style
                || this.Lst_CharInfo_Text[idx].hide != this.Lst_CharInfo_Src[srcIdx].hide
                || this.Lst_CharInfo_Text[idx].isSelect != this.Lst_CharInfo_Src[srcIdx].isSelect;
        }

        /// <summary>
        /// 创建需要显示的行字符串
        /// </summary>
        private void Line_CreatShowString()
        {
            // These strings are what Line_Updata_Calc compares with the saved lines; both
            // character bounds are inclusive.
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < this.Lst_LineInfo.Count; i++)
            {
                for (int j = this.Lst_LineInfo[i].firstCharIdx; j <= this.Lst_LineInfo[i].lastCharIdx; j++)
                {
                    sb.Append(this.Text[j]);
                }
                this.Lst_LineInfo[i].str = sb.ToString();
                sb.Clear();
            }
        }

        /// <summary>
        /// 保存当前屏幕信息，供下次行更新比较
        /// </summary>
        private void Line_SaveShowInfo()
        {
            // LineInfo is a reference type, since its members are assigned through the list
            // indexer, so the back list holds the same objects. Character states are copied into
            // new CharInfo_Src values, one per visible character from Scr_Start, which is the
            // pairing Line_Updata_Calc relies on.
            this.Lst_LineInfo_Back.Clear();
            this.Lst_LineInfo_Back.AddRange(this.Lst_LineInfo);
            this.Lst_CharInfo_Src.Clear();
            for (int i = this.Scr_Start; i <= this.Scr_End; i++)
            {
                this.Lst_CharInfo_Src.Add(new CharInfo_Src(this.Lst_CharInfo_Text[i].idx_Fnt, this.Lst_CharInfo_Text[i].idx_Style, this.Lst_CharInfo_Text[i].hide, this.Lst_CharInfo_Text[i].isSelect));
            }
        }

        /// <summary>
        /// 更新当前行字符匹配信息
        /// </summary>
        private void Line_FormatCurrLine()
        {
            (string, int) currLine = this.Line_GetCurrLine();
            // Line_GetCurrLine returns the current line's text and its start index.
            this.Line_Edit_Updata(currLine.Item1, currLine.Item2);
            // A deletion near the end can leave Scr_Start past the text, so it is reset to the
            // line start.
            if (this.Scr_Start >= this.Text.Length)
            {
                this.Scr_Start = currLine.Item2;
            }
        }

        /// <summary>
        /// 更新指定范围（含end）的字符匹配信息
        /// </summary>
        public void Line_FormatAreaString(int start, int end)
        {
            // end is inclusive, so start 10 and end 19 pass 10 characters.
            this.Line_Edit_Updata(this.SubString(start, end - start + 1), start);
            if (this.Scr_Start >= this.Text.Length)
            {
                this.Scr_Start = start;
            }
        }

        /// <summary>
        /// 当前行是否为标题行，是则通知目录树更新
        /// </summary>
        private bool Line_IsTitle()
        {
            // Text_Updata_Tree is only ever set here, never cleared.
            bool isTitle = Regex.IsMatch(this.Line_GetCurrLine().Item1, this.parttern_Title);
            if (isTitle)
            {
                this.Text_Updata_Tree = true;
            }
            return isTitle;
        }

        /// <summary>
        /// 文本刷新：重建文本缓冲并全部重绘
        /// </summary>
        public void Text_Refresh()
        {
            // Resets the shared counter, then copies the buffer out, clears it and refills it with
            // a capacity of 10000; setting the capacity is allowed because the length is 0 after
            // Clear, and a longer text grows it again.
            TextRich.editCount = 0;
            string str = this.Text.ToString();
            this.Text.Clear();
            this.Text.Capacity = 10000;
            this.Text.Append(str);
            this.Creat_Show_Line();
            this.Refresh();
            this.MyCaret_Updata();
        }
        #endregion

        #region 编辑辅助
        /// <summary>
        /// 添加行尾换行符，文本总以换行符结尾
        /// </summary>
        private void Edit_AddLineBreak()
        {
            // An empty or null text becomes a single line break with one CharInfo at the margins,
            // and the caret and view are reset to 0; this case adds no edit step.
            if (this.Text == null || this.Text.Length == 0)
            {
                this.Text = new StringBuilder();
                this.Text.Append('\n');
                this.scr_CurrIdx = 0;
                this.Scr_Start = 0;
                this.Scr_End = 0;
                this.Lst_CharInfo_Text.Clear();
                this.Lst_CharInfo_Text.Add(new CharInfo(0, 0, 0, 7, 0, false, this.MarginLeft, this.MarginTop, 0, 0, 0, -1, false, Alg_Main_Edit, false));
            }
            else if (this.scr_CurrIdx >= this.Text.Length - 1 && this.Text[this.Text.Length - 1] != '\n')
            {
                // When the caret is on the last index and the text lacks a final break, one is
                // appended and recorded as an insert step, so Undo removes it again.
                this.Text.Append('\n');
                this.Lst_CharInfo_Text.Add(new CharInfo(0, 0, 0, 7, 0, false, this.MarginLeft, this.MarginTop, 0, 0, 0, -1, false, Alg_Main_Edit, false));
                this.scr_CurrIdx = this.Text.Length - 1;
                this.Lst_EditStack.Add(new EditStack(0, this.scr_CurrIdx, "\n"));
                this.sIdx++;
            }
        }

        /// <summary>
        /// 删除选中的文本（记入编辑栈）
        /// </summary>
        private void Edit_ClearSelect()
        {
            // The selection is removed as one delete step at the lower of selectStart and
            // selectEnd, so it works whichever way it was dragged; the length comes from
            // selectString.
            if (!string.IsNullOrEmpty(this.selectString))
            {
                // The redo tail is dropped first, so the new step lands at sIdx + 1.
                this.EditStack_ClearSurplus();
                int start = Math.Min(this.selectStart, this.selectEnd);
                this.Lst_EditStack.Add(new EditStack(1, start, this.selectString));
                this.Text.Remove(start, this.selectString.Length);
                this.Lst_CharInfo_Text.RemoveRange(start, this.selectString.Length);
                this.scr_CurrIdx = start;
                this.sIdx++;
                // -1 for both bounds and an empty string mean no selection.
                this.selectStart = -1;
                this.selectEnd = -1;
                this.selectString = string.Empty;
            }
        }

        /// <summary>
        /// 清空多余的向前信息（编辑栈与替换栈中sIdx之后的部分）
        /// </summary>
        private void EditStack_ClearSurplus()
        {
            // Any new edit ends redo. Steps above sIdx are removed from the end, along with the
            // replace positions of replace steps, while the steps that remain keep their indexes,
            // so their rIdx stays valid.
            this.CanUndo = true;
            this.CanRedo = false;
            for (int i = this.Lst_EditStack.Count - 1; i > this.sIdx; i--)
            {
                if (this.Lst_EditStack[i].actionModel == 2)
                {
                    // RemoveAll runs at once, so the lambda reads the current value of i.
                    this.Lst_ReplaceStack.RemoveAll(r => r.rIdx == i);
                }
                this.Lst_EditStack.RemoveAt(i);
            }
        }

        /// <summary>
        /// 删除指定长度字符
        /// </summary>
        public void RemoveString(int start, int len)
        {
            if (this.Text.Length > 0)
            {
                // The text is read before the change so the undo step can restore it.
                string str = this.SubString(start, len);
                this.Line_ClearInfo();
                this.EditStack_ClearSurplus();
                // Edit_ClearSelect records its own step first, so a call made while text is
                // selected adds two steps.
                this.Edit_ClearSelect();
                this.Lst_EditStack.Add(new EditStack(1, start, str));
                this.sIdx++;
                this.Text.Remove(start, len);
                this.Lst_CharInfo_Text.RemoveRange(start, len);
                this.caret_OurRange = false;
                // If the removed text ended with a line break, the caret moves back one.
                if (str.EndsWith('\n'))
                {
                    this.scr_CurrIdx--;
                }
                this.Line_FormatCurrLine();
            }
        }

        /// <summary>
        /// 键为Enter的编辑操作
        /// </summary>
        private void KeyOfEnter(ref bool keepGoOn)
        {
            this.Line_ClearInfo();
            this.EditStack_ClearSurplus();
            this.Edit_ClearSelect();
            // The line start is taken before the insert, so the re-matched range covers both
            // halves of the split line.
            int startIdx = this.Line_Find_SpecifiedLineStart(this.scr_CurrIdx);
            // With caret_OurRange set, the break goes after the character at the caret, unless
            // that character is the last one.
            if (this.caret_OurRange && this.scr_CurrIdx + 1 < this.Text.Length)
            {
                this.scr_CurrIdx++;
            }
            this.Lst_EditStack.Add(new EditStack(0, this.scr_CurrIdx, "\n"));
            this.sIdx++;
            this.Text.Insert(this.scr_CurrIdx, "\n");
            this.Lst_CharInfo_Text.Insert(this.scr_CurrIdx, new CharInfo(0, 0, 0, 7, 0, false, 0, 0, 0, 0, 0, -1, false, Alg_Main_Edit, false));
            this.scr_CurrIdx++;
            int endIdx = this.Line_Find_SpecifiedLineEnd(this.scr_CurrIdx);
            // The caret is kept within the new line.
            if (this.scr_CurrIdx > endIdx)
            {
                this.scr_CurrIdx = endIdx;
            }
            this.Line_FormatAreaString(startIdx, endIdx);
            TextRich.editCount++;
            // keepGoOn reaches the caller through ref.
            this.EditKeyWown = true;
            keepGoOn = true;
        }
        #endregion

        #region 选择、剪贴板、查找替换
        /// <summary>
        /// 全选
        /// </summary>
        public void SelectAll()
        {
            // Empty text is skipped, and a text of length 2 is selected only when its first
            // character is a line break.
            if (this.Text.Length > 0 && (this.Text.Length != 2 || this.Text[0] == '\n'))
            {
                // Every CharInfo but the last is marked, so the final line break stays out of the
                // selection: for "ab\n", selectEnd is 2, selectString is "ab" and the caret ends
                // at 2.
                for (int i = 0; i < this.Lst_CharInfo_Text.Count - 1; i++)
                {
                    this.Lst_CharInfo_Text[i].isSelect = true;
                }
                this.Line_MoveTo_End();
                this.selectStart = 0;
                this.selectEnd = this.Text.Length - 1;
                this.selectString = this.SubString(this.selectStart, this.selectEnd - this.selectStart);
                this.scr_CurrIdx = this.selectEnd;
            }
        }

        /// <summary>
        /// 复制
        /// </summary>
        public void Copy()
        {
            if (!string.IsNullOrEmpty(this.selectString))
            {
                // Copy only fills the clipboard; the text and the selection stay as they are.
                Clipboard.SetText(this.selectString);
            }
        }

        /// <summary>
        /// 剪切
        /// </summary>
        public void Cut()
        {
            if (!string.IsNullOrEmpty(this.selectString))
            {
                this.Caret_IsEnd = false;
                this.Line_ClearInfo();
                Clipboard.SetText(this.selectString);
                // The removal goes through Edit_ClearSelect, so it is undoable. Edit_AddLineBreak
                // then puts back a final break if the text no longer ends with one.
                this.Edit_ClearSelect();
                this.Edit_AddLineBreak();
                this.Line_FormatCurrLine();
                this.Line_Updata(false, true);
                TextRich.editCount++;
            }
        }

        /// <summary>
        /// 粘贴：将剪贴板的文本插入光标处
        /// </summary>
        public void Paste()
        {
            // CRLF becomes LF and each tab becomes TabToSpace spaces, so with TabToSpace 4, "a\tb"
            // becomes "a    b", 6 characters.
            string str = Clipboard.GetText().Replace("\r\n", "\n").Replace("\t", new string(' ', this.TabToSpace));
            if (str.Length > 0)
            {
                this.Caret_IsEnd = false;
                this.Line_ClearInfo();
                this.EditStack_ClearSurplus();
                this.Edit_ClearSelect();
                // Same caret_OurRange rule as Enter; the flag is cleared once it has been applied.
                if (this.caret_OurRange && this.scr_CurrIdx + 1 < this.Text.Length)
                {
                    this.scr_CurrIdx++;
                    this.caret_OurRange = false;
                }
                int startIdx = this.Line_Find_SpecifiedLineStart(this.scr_CurrIdx);
                this.Lst_EditStack.Add(new EditStack(0, this.scr_CurrIdx, str));
                this.sIdx++;
                this.Text.Insert(this.scr_CurrIdx, str);
                // The caret is moved to the end of the pasted text here.
                this.Task_Updata_ListInfo(ref str);
                int endIdx = this.Line_Find_SpecifiedLineEnd(this.scr_CurrIdx);
                this.Line_FormatAreaString(startIdx, endIdx);
                TextRich.editCount++;
                this.Creat_Show_Line();
                // If the caret ended past the view, the view jumps to the end when the caret is
                // near it. Otherwise layout restarts at the caret's line and pages forward, each
                // page starting after the last Scr_End, until the caret is visible.
                if (this.scr_CurrIdx > this.Scr_End && this.Scr_End + 1 <= this.Text.Length)
                {//光标在显示区之后，移动显示区
                    if (this.scr_CurrIdx + 1 >= this.Text.Length - 1)
                    {
                        this.Line_MoveTo_End();
                    }
                    else
                    {
                        this.Lst_LineInfo.Clear();
                        this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                        this.Scr_Start = this.Line_Find_SpecifiedLineStart(this.scr_CurrIdx);
                        this.Line_AutoWarp();
                        while (this.scr_CurrIdx > this.Scr_End && this.Scr_End + 1 <= this.Text.Length)
                        {
                            this.Lst_LineInfo.Clear();
                            this.Line_Info_Clear(this.Scr_Start, this.Scr_End);
                            this.Scr_Start = this.Scr_End + 1;
                            this.Line_AutoWarp();
                        }
                    }
                }
                if (TextRich.editCount >= TextRich.maxReplaceCount)
                {
                    this.Text_Refresh();
                }
                this.Line_Updata(false, true);
                // Every visible line is drawn again, since a paint of the whole control (the context
                // menu closing over it) would skip the lines that Line_Updata took as unchanged.
                this.ReCreat_SHow_Line();
                this.Caret_Line = this.Lst_CharInfo_Text[this.scr_CurrIdx].line;
                this.Caret_Old_X = this.Lst_CharInfo_Text[this.scr_CurrIdx].idx_PosX;
                this.MyCaret_Updata();
                this.TextChange = true;
            }
        }

        /// <summary>
        /// 查找，找到则选中并返回真
        /// </summary>
        /// <param name="findStr">查找的字符串</param>
        /// <param name="bMatchCase">区分大小写</param>
        /// <param name="bReverse">向前查找</param>
        public bool Find(string findStr, bool bMatchCase, bool bReverse)
        {
            this.Clear_SelectString(true);
            this.selectString = string.Empty;
            // Match-case searches compare with CurrentCulture; other searches use
            // OrdinalIgnoreCase.
            StringComparison comparison = bMatchCase ? StringComparison.CurrentCulture : StringComparison.OrdinalIgnoreCase;
            int idx;
            if (bReverse)
            {
                idx = this.Text.ToString().LastIndexOf(findStr, this.scr_CurrIdx, comparison);
            }
            else
            {
                // The search starts at the caret, and a forward find leaves the caret at the match
                // end: in "abcab", finding "ab" from 0 gives 0 with the caret at 2, and the next
                // find gives 3 with the caret at 5.
                idx = this.Text.ToString().IndexOf(findStr, this.scr_CurrIdx, comparison);
            }
            if (idx == -1)
            {
                return false;
            }
            this.selectStart = idx;
            this.selectEnd = idx + findStr.Length;
            // Characters in [selectStart, selectEnd) are marked as selected.
            for (int i = this.selectStart; i < this.selectEnd; i++)
            {
                this.Lst_CharInfo_Text[i].isSelect = true;
            }
            //向前查找光标在匹配开头，向后查找光标在匹配结尾
            this.scr_CurrIdx = bReverse ? this.selectStart : this.selectEnd;
            // selectString takes the search string, not the text's own casing, so Replace with the
            // same old_Str passes its check after a case-insensitive find.
            this.selectString = findStr;
            // The view moves only when the caret lies outside it.
            if (this.scr_CurrIdx < this.Scr_Start || this.scr_CurrIdx > this.Scr_End)
            {
                this.Line_MoveTo_Idx(this.scr_CurrIdx);
            }
            this.Refresh();
            this.MyCaret_Updata();
            return true;
        }

        /// <summary>
        /// 替换选中的文本（须与old_Str相同，如查找后），成功返回真
        /// </summary>
        /// <param name="showRefresh">是否立即重绘</param>
        public bool Replace(string old_Str, string new_Str, bool showRefresh)
        {
            // Plain string equality; with nothing selected, or a different selection, nothing
            // changes and false is returned.
            if (this.selectString != old_Str)
            {
                return false;
            }
            int idx = Math.Min(this.selectStart, this.selectEnd);
            this.EditStack_ClearSurplus();
            this.Lst_EditStack.Add(new EditStack(2, idx, old_Str, new_Str));
            this.sIdx++;
            // The position entry's rIdx is the index of the step just pushed, and the entry goes
            // to the front of the list, which is the order Undo and Redo walk.
            this.Lst_ReplaceStack.Insert(0, new ReplaceStack(this.Lst_EditStack.Count - 1, idx));
            // selectString.Length characters are removed, then new_Str goes in with one
            // placeholder per character, leaving the caret at idx + new_Str.Length.
            this.Text.Remove(idx, this.selectString.Length);
            this.Lst_CharInfo_Text.RemoveRange(idx, this.selectString.Length);
            this.scr_CurrIdx = idx;
            this.Text.Insert(this.scr_CurrIdx, new_Str);
            for (int i = 0; i < new_Str.Length; i++)
            {
                this.Lst_CharInfo_Text.Insert(this.scr_CurrIdx, new CharInfo(0, 0, -1, 7, 0, false, 0, 0, 0, 0, 0, -1, false, Alg_Main_Edit, false));
                this.scr_CurrIdx++;
            }
            this.caret_OurRange = false;
            this.selectStart = -1;
            this.selectEnd = -1;
            this.selectString = string.Empty;
            this.Line_FormatCurrLine();
            // With showRefresh false there is no repaint, so many replacements can be made and
            // shown together afterwards.
            if (showRefresh)
            {
                this.Line_Updata(false, true);
                this.Refresh();
                this.MyCaret_Updata();
            }
            TextRich.editCount++;
            // Once the shared counter reaches maxReplaceCount, the buffer is rebuilt and the whole
            // view repainted.
            if (TextRich.editCount >= TextRich.maxReplaceCount)
            {
                this.Text_Refresh();
            }
            return true;
        }
        #endregion
    }
}
