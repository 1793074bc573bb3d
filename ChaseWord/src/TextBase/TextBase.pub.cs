/*
 * Implements editing, undo/redo, find and replace and selection on the Text buffer, which is kept
 * index-for-index in step with Lst_CharInfo_Text: inserts and removals on one are mirrored on the
 * other. Edits push records onto Lst_EditStack, with sIdx marking the last applied one, and
 * replace positions go into Lst_ReplaceStack keyed by that record's index. After a change the
 * touched lines are re-matched through Line_FormatAreaString or Line_FormatCurrLine, then
 * Line_Updata rebuilds the visible lines, scrolls the caret into view and repaints only the rows
 * that differ from the last snapshot. editCount counts edits so Text_Refresh can rebuild the
 * buffer after about a thousand.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace ChaseWord.TextBase;

public partial class TextBase : Control
{
    /// <summary>
    ///     文本回退
    /// </summary>
    public void Undo()
    {
        // Steps back through Lst_EditStack from sIdx, the index of the last applied record, and
        // reverses that record; CanRedo is set so Redo can reapply it.
        if (CanUndo && Lst_EditStack.Count > 0)
        {
            int start;
            int end;
            int count = 0;
            var first = 0;
            Caret_IsEnd = false;
            // Every undo counts toward editCount; past 1000 the buffer is rebuilt by Text_Refresh
            // below.
            editCount++;
            if (sIdx >= 0)
            {
                // Insertion record: delete the inserted text and its character entries, leave the
                // caret at the insertion point, and re-match that line from its start to its end.
                if (Lst_EditStack[sIdx].actionModel == 0)
                {
                    Text.Remove(Lst_EditStack[sIdx].idx, Lst_EditStack[sIdx].str.Length);
                    Lst_CharInfo_Text.RemoveRange(Lst_EditStack[sIdx].idx, Lst_EditStack[sIdx].str.Length);
                    scr_CurrIdx = Lst_EditStack[sIdx].idx;
                    start = Line_Find_SpecifiedLineStart(scr_CurrIdx);
                    end = Line_Find_SpecifiedLineEnd(scr_CurrIdx);
                    Line_FormatAreaString(start, end);
                    sIdx--;
                    CanRedo = true;
                }
                else if (Lst_EditStack[sIdx].actionModel == 1)
                {
                    // Deletion record: put the text back. start is looked up before
                    // Task_Updata_ListInfo, which inserts the character entries at scr_CurrIdx and
                    // moves scr_CurrIdx past the text, so end is then found from the end of the
                    // restored text.
                    Text.Insert(Lst_EditStack[sIdx].idx, Lst_EditStack[sIdx].str);
                    scr_CurrIdx = Lst_EditStack[sIdx].idx;
                    start = Line_Find_SpecifiedLineStart(scr_CurrIdx);
                    Task_Updata_ListInfo(ref Lst_EditStack[sIdx].str);
                    end = Line_Find_SpecifiedLineEnd(scr_CurrIdx);
                    Line_FormatAreaString(start, end);
                    sIdx--;
                    CanRedo = true;
                }
                else if (Lst_EditStack[sIdx].actionModel == 2)
                {
                    // Replace record: each Lst_ReplaceStack entry whose rIdx equals sIdx is one
                    // replaced occurrence; first is the earliest such entry and count how many
                    // there are, each one also adding to editCount.
                    Cursor = Cursors.WaitCursor;
                    int i;
                    for (i = 0; i < Lst_ReplaceStack.Count; i++)
                        if (Lst_ReplaceStack[i].rIdx == sIdx)
                        {
                            first = i;
                            break;
                        }

                    for (i = 0; i < Lst_ReplaceStack.Count; i++)
                        if (Lst_ReplaceStack[i].rIdx == sIdx)
                        {
                            count++;
                            editCount++;
                        }

                    // Each occurrence has new_Str swapped back for str, and one fresh character
                    // entry (line -1) is inserted per restored character so both lists keep the
                    // same length; the caret ends after the last occurrence handled.
                    for (i = 0; i < Lst_ReplaceStack.Count; i++)
                        if (Lst_ReplaceStack[i].rIdx == sIdx)
                        {
                            Text.Remove(Lst_ReplaceStack[i].idx, Lst_EditStack[sIdx].new_Str.Length);
                            Lst_CharInfo_Text.RemoveRange(Lst_ReplaceStack[i].idx,
                                Lst_EditStack[sIdx].new_Str.Length);
                            Text.Insert(Lst_ReplaceStack[i].idx, Lst_EditStack[sIdx].str);
                            scr_CurrIdx = Lst_ReplaceStack[i].idx + Lst_EditStack[sIdx].str.Length;
                            start = Lst_ReplaceStack[i].idx;
                            for (var j = 0; j < Lst_EditStack[sIdx].str.Length; j++)
                            {
                                Lst_CharInfo_Text.Insert(start,
                                    new CharInfo(0, 0, -1, (int)Utils.CharType.ASCII字符, 0, false, 0, 0, 0, 0, 0, -1,
                                        false, 0, false));
                                start++;
                            }
                        }

                    // Re-match from the line of the first occurrence to the line holding the end
                    // of the last one; an end of -1 from Line_Find_SpecifiedLineEnd falls back to
                    // the last character.
                    if (Lst_ReplaceStack.Count >= first + count)
                    {
                        start = Line_Find_SpecifiedLineStart(Lst_ReplaceStack[first].idx);
                        end = Line_Find_SpecifiedLineEnd(
                            Lst_ReplaceStack[first + count - 1].idx + Lst_EditStack[sIdx].str.Length);
                        if (end == -1) end = Text.Length - 1;
                        Line_FormatAreaString(start, end);
                    }

                    sIdx--;
                    CanRedo = true;
                    Cursor = Cursors.IBeam;
                }

                if (editCount > 1000) Text_Refresh();
            }

            // Once sIdx drops below 0 no applied record remains to undo.
            if (sIdx < 0) CanUndo = false;

            // Keeps the caret on an existing character after the text shrank.
            if (scr_CurrIdx > Text.Length - 1) scr_CurrIdx = Text.Length - 1;

            // isEdit true makes Line_Updata_Calc reset Caret_Old_X to the caret's column.
            Line_Updata(false, true);
        }
    }

    /// <summary>
    ///     文本向前
    /// </summary>
    public void Redo()
    {
        // Reapplies the record just after sIdx; sIdx is advanced first so every branch reads the
        // record being redone.
        if (CanRedo && sIdx + 1 < Lst_EditStack.Count)
        {
            int start;
            int end;
            var first = 0;
            var count = 0;
            Caret_IsEnd = false;
            editCount++;
            sIdx++;
            // Insertion record: insert the text again; as in Undo's deletion branch, start is
            // found before Task_Updata_ListInfo moves the caret past the text.
            if (Lst_EditStack[sIdx].actionModel == 0)
            {
                Text.Insert(Lst_EditStack[sIdx].idx, Lst_EditStack[sIdx].str);
                scr_CurrIdx = Lst_EditStack[sIdx].idx;
                start = Line_Find_SpecifiedLineStart(scr_CurrIdx);
                Task_Updata_ListInfo(ref Lst_EditStack[sIdx].str);
                end = Line_Find_SpecifiedLineEnd(scr_CurrIdx);
                Line_FormatAreaString(start, end);
                CanUndo = true;
            }
            else if (Lst_EditStack[sIdx].actionModel == 1)
            {
                // Deletion record: remove the text and its character entries again, caret at the
                // removal point.
                Text.Remove(Lst_EditStack[sIdx].idx, Lst_EditStack[sIdx].str.Length);
                Lst_CharInfo_Text.RemoveRange(Lst_EditStack[sIdx].idx, Lst_EditStack[sIdx].str.Length);
                scr_CurrIdx = Lst_EditStack[sIdx].idx;
                start = Line_Find_SpecifiedLineStart(scr_CurrIdx);
                end = Line_Find_SpecifiedLineEnd(scr_CurrIdx);
                Line_FormatAreaString(start, end);
                CanUndo = true;
            }
            else if (Lst_EditStack[sIdx].actionModel == 2)
            {
                Cursor = Cursors.WaitCursor;
                int i;
                for (i = 0; i < Lst_ReplaceStack.Count; i++)
                    if (Lst_ReplaceStack[i].rIdx == sIdx)
                    {
                        first = i;
                        break;
                    }

                for (i = 0; i < Lst_ReplaceStack.Count; i++)
                    if (Lst_ReplaceStack[i].rIdx == sIdx)
                    {
                        count++;
                        editCount++;
                    }

                // Occurrences are swapped from the last entry back to the first, so a length
                // change at a later position leaves the stored idx of earlier ones still pointing
                // at their text.
                for (i = Lst_ReplaceStack.Count - 1; i >= 0; i--)
                    if (Lst_ReplaceStack[i].rIdx == sIdx)
                    {
                        Text.Remove(Lst_ReplaceStack[i].idx, Lst_EditStack[sIdx].str.Length);
                        Lst_CharInfo_Text.RemoveRange(Lst_ReplaceStack[i].idx, Lst_EditStack[sIdx].str.Length);
                        Text.Insert(Lst_ReplaceStack[i].idx, Lst_EditStack[sIdx].new_Str);
                        scr_CurrIdx = Lst_ReplaceStack[i].idx + Lst_EditStack[sIdx].new_Str.Length;
                        start = Lst_ReplaceStack[i].idx;
                        for (var j = 0; j < Lst_EditStack[sIdx].new_Str.Length; j++)
                        {
                            Lst_CharInfo_Text.Insert(start,
                                new CharInfo(0, 0, -1, (int)Utils.CharType.ASCII字符, 0, false, 0, 0, 0, 0, 0, -1, false,
                                    0, false));
                            start++;
                        }
                    }

                // Same re-match range as in Undo, measured with new_Str's length.
                if (Lst_ReplaceStack.Count >= first + count)
                {
                    start = Line_Find_SpecifiedLineStart(Lst_ReplaceStack[first].idx);
                    end = Line_Find_SpecifiedLineEnd(
                        Lst_ReplaceStack[first + count - 1].idx + Lst_EditStack[sIdx].new_Str.Length);
                    if (end == -1) end = Text.Length - 1;
                    Line_FormatAreaString(start, end);
                }

                CanUndo = true;
                Cursor = Cursors.IBeam;
            }

            // Nothing is left to redo once sIdx reaches the last record.
            if (sIdx == Lst_EditStack.Count - 1) CanRedo = false;

            if (scr_CurrIdx > Text.Length - 1) scr_CurrIdx = Text.Length - 1;

            Line_Updata(false, true);
        }
    }

    /// <summary>
    ///     并行计算匹配信息列表
    /// </summary>
    private void Task_Updata_ListInfo(ref string str)
    {
        // Builds str.Length character entries, inserts them at scr_CurrIdx and moves scr_CurrIdx
        // past them; only the length of str is used.
        var lst_CharInfo = new List<CharInfo>();
        // Up to 4999 characters are built in one call; longer text is split into chunks of 3000
        // with the remainder last, e.g. 7500 gives ceil(2.5) = 3 chunks of 3000, 3000 and 1500.
        if (str.Length < 5000)
        {
            lst_CharInfo.AddRange(Task_Create_TempList(str.Length));
        }
        else
        {
            var len_ChunkArr = new List<int>();
            var maxLen = 3000;
            var chunkCount = (int)Math.Ceiling(str.Length / (float)maxLen);
            for (var j = 0; j < chunkCount; j++)
                if (j + 1 < chunkCount)
                    len_ChunkArr.Add(maxLen);
                else
                    len_ChunkArr.Add(str.Length - (chunkCount - 1) * maxLen);

            var array_TempInfo = new Task<List<CharInfo>>[len_ChunkArr.Count];
            for (var i = 0; i < len_ChunkArr.Count; i++)
            {
                // Result is awaited inside the loop, so each task finishes before i changes: the
                // lambda, which captures i, reads the intended chunk length, and chunks are
                // appended in order, one at a time.
                array_TempInfo[i] = Task.Factory.StartNew(() => Task_Create_TempList(len_ChunkArr[i]));
                lst_CharInfo.AddRange(array_TempInfo[i].Result);
            }
        }

        Lst_CharInfo_Text.InsertRange(scr_CurrIdx, lst_CharInfo);
        scr_CurrIdx += str.Length;
    }

    /// <summary>
    ///     行更新
    /// </summary>
    public void Line_Updata(bool key, bool isEdit)
    {
        // The caret index is saved because the scrolling helpers below may move scr_CurrIdx; it is
        // restored before the repaint calculation.
        var idx = scr_CurrIdx;
        // The visible lines are rebuilt before testing whether the caret is on screen.
        Creat_Show_Line();
        // Caret above the screen (unless key is set): the caret becomes the new first visible
        // index and the view scrolls to it.
        if (scr_CurrIdx < Scr_Start && Lst_LineInfo.Count >= 1 && !key)
        {
            Scr_Start = scr_CurrIdx;
            Line_Find_NewCurr();
            Line_MoveTo_Idx(scr_CurrIdx);
        }
        else if (scr_CurrIdx > Scr_End && Lst_LineInfo.Count > 0 && Lst_LineInfo[^1].y +
            (int)(Lst_LineInfo[^1].maxheight * LineSpace) + Lst_LineInfo[^1].maxheight + (int)MarginTop > Height)
        {
            // Caret below the screen while the last line's bottom, with line spacing and the top
            // margin, passes the control height: scroll down one line at a time, or two when the
            // last line is taller than the first, until the saved caret index is within Scr_End.
            while (idx > Scr_End)
                if (Lst_LineInfo[^1].maxheight <= Lst_LineInfo[0].maxheight)
                    Line_Mouse_MoveDown(1);
                else if (Lst_LineInfo.Count > 1) Line_Mouse_MoveDown(2);
        }

        scr_CurrIdx = idx;
        Line_Updata_Calc(key, isEdit);
    }

    /// <summary>
    ///     行更新计算
    /// </summary>
    private void Line_Updata_Calc(bool key, bool isEdit)
    {
        // top ends up as the top of the area to repaint and bottom as its bottom; bottom
        // left at 0 means a full repaint.
        var top = ClientRectangle.Height;
        var bottom = 0;
        // start and end are the first and last line indexes to repaint.
        var start = 0;
        var end = 0;
        // The repaint flags of all visible characters are cleared; only those on lines start to
        // end get them back below.
        for (var i = Scr_Start; i <= Scr_End; i++) Lst_CharInfo_Text[i].needUpdata = false;

        // Without a previous snapshot bottom stays 0 and the whole screen is repainted.
        if (Lst_LineInfo_Back.Count > 0 && Lst_CharInfo_Src.Count > 0)
        {
            // Scan from the top for the first line whose y or text differs from the snapshot; that
            // line gives start and top.
            for (var j = 0; j < Lst_LineInfo.Count; j++)
                if (j < Lst_LineInfo_Back.Count)
                {
                    if (Lst_LineInfo[j].y != Lst_LineInfo_Back[j].y)
                    {
                        if (top <= Lst_LineInfo[j].y) continue;
                        top = Lst_LineInfo[j].y;
                        start = j;
                        break;
                    }

                    if (Lst_LineInfo[j].str != Lst_LineInfo_Back[j].str && top > Lst_LineInfo[j].y)
                    {
                        top = Lst_LineInfo[j].y;
                        start = j;
                        break;
                    }
                }

            // A changed line count repaints down to the bottom edge; otherwise scan from the
            // bottom for the last differing line k and repaint to just above the old position of
            // line k + 1, unless k is one of the last two lines, in which case down to the bottom.
            if (Lst_LineInfo.Count != Lst_LineInfo_Back.Count)
            {
                bottom = ClientRectangle.Height;
                end = Lst_LineInfo.Count - 1;
            }
            else
            {
                for (var k = Lst_LineInfo.Count - 1; k >= 0; k--)
                {
                    if (Lst_LineInfo[k].y != Lst_LineInfo_Back[k].y)
                    {
                        if (k < Lst_LineInfo.Count - 2)
                        {
                            bottom = Lst_LineInfo_Back[k + 1].y - 1;
                            end = k;
                            break;
                        }

                        bottom = ClientRectangle.Height;
                        end = Lst_LineInfo.Count - 1;
                        break;
                    }

                    if (Lst_LineInfo[k].str != Lst_LineInfo_Back[k].str)
                    {
                        if (k < Lst_LineInfo.Count - 2)
                        {
                            bottom = Lst_LineInfo_Back[k + 1].y - 1;
                            end = k;
                            break;
                        }

                        bottom = ClientRectangle.Height;
                        end = Lst_LineInfo.Count - 1;
                        break;
                    }
                }
            }

            // Style or selection changes leave line text alone, so characters are also compared
            // with Lst_CharInfo_Src, paired by offset from Scr_Start; the first difference whose
            // line lies above the current top moves start to that line.
            var srcIdx = 0;
            for (var l = Scr_Start; l <= Scr_End; l++)
            {
                if (srcIdx >= Lst_CharInfo_Src.Count) break;

                if (Lst_CharInfo_Text[l].idx_Fnt != Lst_CharInfo_Src[srcIdx].idx_Fnt ||
                    Lst_CharInfo_Text[l].idx_Style != Lst_CharInfo_Src[srcIdx].idx_Style ||
                    Lst_CharInfo_Text[l].hide != Lst_CharInfo_Src[srcIdx].hide ||
                    Lst_CharInfo_Text[l].isSelect != Lst_CharInfo_Src[srcIdx].isSelect)
                    if (top > Lst_LineInfo[Lst_CharInfo_Text[l].line].y)
                    {
                        start = Lst_CharInfo_Text[l].line;
                        break;
                    }

                srcIdx++;
            }

            if (start == 0)
                top = 0;
            else
                top = Lst_LineInfo[start - 1].y + Lst_LineInfo[start - 1].maxheight + 1;
            // Characters are then scanned backward from the screen end; the first appearance
            // difference whose line bottom, plus half the extra line spacing, lies below bottom
            // extends end to that line and bottom to just above the next line, or to the control's
            // bottom for the last line.
            srcIdx = Lst_CharInfo_Src.Count - 1;
            for (var m = Scr_End; m >= Scr_Start; m--)
            {
                if (srcIdx < 0) break;

                if (Lst_CharInfo_Text[m].idx_Fnt != Lst_CharInfo_Src[srcIdx].idx_Fnt ||
                    Lst_CharInfo_Text[m].idx_Style != Lst_CharInfo_Src[srcIdx].idx_Style ||
                    Lst_CharInfo_Text[m].hide != Lst_CharInfo_Src[srcIdx].hide ||
                    Lst_CharInfo_Text[m].isSelect != Lst_CharInfo_Src[srcIdx].isSelect)
                    if (bottom < Lst_LineInfo[Lst_CharInfo_Text[m].line].y + Lst_LineInfo[Lst_CharInfo_Text[m].line]
                        .maxheight +
                        (short)(Lst_LineInfo[Lst_CharInfo_Text[m].line].maxheight * (LineSpace - 1f) / 2f))
                    {
                        if (Lst_CharInfo_Text[m].line < Lst_LineInfo.Count - 1)
                        {
                            bottom = Lst_LineInfo[Lst_CharInfo_Text[m].line + 1].y - 1;
                            end = Lst_CharInfo_Text[m].line;
                            break;
                        }

                        bottom = ClientRectangle.Height;
                        end = Lst_LineInfo.Count - 1;
                        break;
                    }

                srcIdx--;
            }
        }

        if (Lst_LineInfo.Count != Lst_LineInfo_Back.Count)
        {
            bottom = ClientRectangle.Height;
            end = Lst_LineInfo.Count - 1;
        }

        // Flag each character on lines start to end for repainting.
        for (var n = start; n <= end; n++)
        for (var c = Lst_LineInfo[n].firstCharIdx; c <= Lst_LineInfo[n].lastCharIdx; c++)
            Lst_CharInfo_Text[c].needUpdata = true;

        // bottom still 0 means no region was found, so every visible character is flagged and the
        // control repainted at once.
        if (bottom == 0)
        {
            for (var i = Scr_Start; i <= Scr_End; i++) Lst_CharInfo_Text[i].needUpdata = true;

            Refresh();
            Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
        }
        else
        {
            // Otherwise only the band from top to bottom is invalidated; Update paints it right
            // away unless key is set.
            Invalidate(new Rectangle(0, top, ClientRectangle.Width, bottom - top));
            Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            if (!key) Update();
            // After edits the caret's horizontal position is taken from its character.
            if (isEdit) Caret_Old_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX;
        }

        MyCaret_Updata();
    }

    /// <summary>
    ///     创建需要显示的行字符串
    /// </summary>
    private void Line_CreatShowString()
    {
        // Fills each visible line's str with its characters from firstCharIdx to lastCharIdx
        // inclusive, reusing one builder; these strings are what Line_Updata_Calc compares with
        // the snapshot.
        var stringBuilder = new StringBuilder();
        for (var i = 0; i < Lst_LineInfo.Count; i++)
        {
            for (var j = Lst_LineInfo[i].firstCharIdx; j <= Lst_LineInfo[i].lastCharIdx; j++)
                stringBuilder.Append(Text[j]);

            Lst_LineInfo[i].str = stringBuilder.ToString();
            stringBuilder.Clear();
        }
    }

    /// <summary>
    ///     保存当前屏幕信息
    /// </summary>
    private void Line_SaveShowInfo()
    {
        // Takes the snapshot that the next Line_Updata_Calc compares against; it must be taken
        // while the screen still shows the old state, or no changed rows are found.
        Lst_LineInfo_Back.Clear();
        for (var i = 0; i < Lst_LineInfo.Count; i++) Lst_LineInfo_Back.Add(Lst_LineInfo[i]);

        Lst_CharInfo_Src.Clear();
        // One appearance entry per visible character, in order from Scr_Start, matching how
        // Line_Updata_Calc pairs them by offset.
        for (var j = Scr_Start; j <= Scr_End; j++)
            Lst_CharInfo_Src.Add(new CharInfo_Src(Lst_CharInfo_Text[j].idx_Fnt, Lst_CharInfo_Text[j].idx_Style,
                Lst_CharInfo_Text[j].hide, Lst_CharInfo_Text[j].isSelect));
    }

    /// <summary>
    ///     添加行尾字符
    /// </summary>
    private void Edit_AddLineBreak()
    {
        // Makes sure the text ends in '\n'. An empty or missing buffer becomes a single '\n' with
        // one character entry at the margins, and the caret and visible range are reset to 0; this
        // is not recorded for undo.
        if (Text is null || Text.Length == 0)
        {
            Text = new StringBuilder();
            Text.Append('\n');
            scr_CurrIdx = 0;
            Scr_Start = 0;
            Scr_End = 0;
            Lst_CharInfo_Text.Clear();
            Lst_CharInfo_Text.Add(new CharInfo(0, 0, 0, (int)Utils.CharType.ASCII字符, 0, false, MarginLeft, MarginTop, 0, 0, 0,
                -1, false, 0, false));
        }
        else if (scr_CurrIdx >= Text.Length - 1 && Text[Text.Length - 1] != '\n')
        {
            // With the caret at or past the last character and no trailing '\n', one is appended
            // and recorded as an insertion, so undoing it removes the break again.
            Text.Append('\n');
            Lst_CharInfo_Text.Add(new CharInfo(0, 0, 0, (int)Utils.CharType.ASCII字符, 0, false, MarginLeft, MarginTop, 0, 0, 0,
                -1, false, 0, false));
            scr_CurrIdx = Text.Length - 1;
            Lst_EditStack.Add(new EditStack(0, scr_CurrIdx, "\n"));
            sIdx++;
        }
    }

    /// <summary>
    ///     清理选中
    /// </summary>
    private void Edit_ClearSelect()
    {
        // Deletes the current selection, if any, as a deletion record; EditStack_ClearSurplus runs
        // first so the record replaces any redo entries.
        if (!string.IsNullOrEmpty(selectString))
        {
            EditStack_ClearSurplus();
            // The selection can run either way; the record and the caret use its lower end.
            // Example: selectStart 12, selectEnd 5 removes selectString from index 5 and leaves
            // the caret at 5.
            if (selectStart < selectEnd)
            {
                Lst_EditStack.Add(new EditStack(1, selectStart, selectString));
                Text.Remove(selectStart, selectString.Length);
                Lst_CharInfo_Text.RemoveRange(selectStart, selectString.Length);
                scr_CurrIdx = selectStart;
            }
            else
            {
                Text.Remove(selectEnd, selectString.Length);
                Lst_CharInfo_Text.RemoveRange(selectEnd, selectString.Length);
                Lst_EditStack.Add(new EditStack(1, selectEnd, selectString));
                scr_CurrIdx = selectEnd;
            }

            // sIdx moves onto the record just added.
            sIdx++;
            selectStart = -1;
            selectEnd = -1;
            selectString = string.Empty;
        }
    }

    /// <summary>
    ///     删除指定长度字符
    /// </summary>
    public void RemoveString(int start, int len)
    {
        if (Text.Length > 0)
        {
            // The removed characters are copied out before the removal so the deletion record can
            // restore them; len 0 still pushes an empty record.
            var str = string.Empty;
            for (var i = start; i < start + len; i++)
            {
                var span = str;
                var c = Text[i];
                str = $"{span}{c}";
            }

            // Clears the visible-line info, drops redo entries, and deletes any selection as its
            // own record before this deletion is recorded.
            Line_ClearInfo();
            EditStack_ClearSurplus();
            Edit_ClearSelect();
            Lst_EditStack.Add(new EditStack(1, start, str));
            sIdx++;
            Text.Remove(start, len);
            Lst_CharInfo_Text.RemoveRange(start, len);
            caret_OurRange = false;
            // When the removed text ends in '\n', the caret is moved back one before the current
            // line is re-matched.
            if (str.EndsWith('\n'))
            {
                scr_CurrIdx--;
                Line_FormatCurrLine();
            }
            else
            {
                Line_FormatCurrLine();
            }
        }
    }

    /// <summary>
    ///     更新当前行字符匹配信息
    /// </summary>
    private void Line_FormatCurrLine()
    {
        // Line_GetCurrLine gives the caret line's text (Item1) and start index (Item2), passed to
        // Line_Edit_Updata in the same order Line_FormatAreaString uses.
        var currLine = Line_GetCurrLine();
        Line_Edit_Updata(currLine.Item1, currLine.Item2);
        // If the text shrank below Scr_Start, the screen start falls back to the line start.
        if (Scr_Start >= Text.Length) Scr_Start = currLine.Item2;
    }

    /// <summary>
    ///     更新指定长度行字符匹配信息
    /// </summary>
    public void Line_FormatAreaString(int start, int end)
    {
        // end is inclusive, so the length is end - start + 1; e.g. start 10 and end 19 re-match 10
        // characters.
        Line_Edit_Updata(SubString(start, end - start + 1), start);
        if (Scr_Start >= Text.Length) Scr_Start = start;
    }

    /// <summary>
    ///     清空多余的操作回退与替换回退信息
    /// </summary>
    private void EditStack_ClearSurplus()
    {
        // Called before a new record is pushed: every record after sIdx, the redo branch, is
        // dropped, together with the Lst_ReplaceStack entries that point to a dropped replace
        // record.
        CanUndo = true;
        CanRedo = false;
        // Removing from the end keeps the indexes still to be visited valid.
        for (var i = Lst_EditStack.Count - 1; i > sIdx; i--)
        {
            if (Lst_EditStack[i].actionModel == 2)
                for (var j = Lst_ReplaceStack.Count - 1; j >= 0; j--)
                    if (Lst_ReplaceStack[j].rIdx == i)
                        Lst_ReplaceStack.RemoveAt(j);

            Lst_EditStack.RemoveAt(i);
        }
    }

    /// <summary>
    ///     文本刷新
    /// </summary>
    public void Text_Refresh()
    {
        // Rebuilds the buffer from a copy of its contents and resets the edit counter. Clear comes
        // before setting Capacity because a StringBuilder's capacity cannot be set below its
        // current length.
        editCount = 0;
        var str = Text.ToString();
        Text.Clear();
        Text.Capacity = 10000;
        Text.Append(str);
        // The visible lines are rebuilt and the whole control repainted.
        Creat_Show_Line();
        Refresh();
        MyCaret_Updata();
    }

    /// <summary>
    ///     查找
    /// </summary>
    public bool Find(string findStr, bool bMatchCase, bool bReverse)
    {
        // Any previous selection is unmarked first.
        SelectString_ClearProperty();
        int idx;
        // Searches from the caret, backward with LastIndexOf or forward with IndexOf; without
        // bMatchCase the comparison is ordinal and case-insensitive, with it the string overloads
        // use the current culture.
        if (bReverse)
        {
            if (!bMatchCase)
                idx = Text.ToString().LastIndexOf(findStr, scr_CurrIdx, StringComparison.OrdinalIgnoreCase);
            else
                idx = Text.ToString().LastIndexOf(findStr, scr_CurrIdx);

            if (idx != -1)
            {
                selectStart = idx;
                selectEnd = idx + findStr.Length;
                for (var i = selectStart; i < selectEnd; i++) Lst_CharInfo_Text[i].isSelect = true;

                scr_CurrIdx = selectStart;
                selectString = findStr;
            }
        }
        else
        {
            if (!bMatchCase)
                idx = Text.ToString().IndexOf(findStr, scr_CurrIdx, StringComparison.OrdinalIgnoreCase);
            else
                idx = Text.ToString().IndexOf(findStr, scr_CurrIdx);

            if (idx != -1)
            {
                selectStart = idx;
                selectEnd = idx + findStr.Length;
                for (var j = selectStart; j < selectEnd; j++) Lst_CharInfo_Text[j].isSelect = true;

                // A forward hit puts the caret at the match end, so the next forward search starts
                // after it.
                scr_CurrIdx = selectEnd;
                selectString = findStr;
            }
        }

        if (idx != -1)
        {
            // The view scrolls only when the caret left the visible range, then the control is
            // repainted and the caret moved; a miss returns false without repainting.
            if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End) Line_MoveTo_Idx(scr_CurrIdx);
            Refresh();
            MyCaret_Updata();
            return true;
        }

        return false;
    }

    /// <summary>
    ///     清除选中字符属性
    /// </summary>
    private void SelectString_ClearProperty()
    {
        // Unmarks the selected characters whichever way the selection runs, then resets the
        // selection fields even when nothing was selected.
        if (!string.IsNullOrEmpty(selectString) && selectStart >= 0 && selectEnd >= 0)
        {
            if (selectStart < selectEnd)
                for (var i = selectStart; i < selectEnd; i++)
                    Lst_CharInfo_Text[i].isSelect = false;
            else
                for (var j = selectEnd; j < selectStart; j++)
                    Lst_CharInfo_Text[j].isSelect = false;
        }

        selectStart = -1;
        selectEnd = -1;
        selectString = string.Empty;
    }

    /// <summary>
    ///     替换文本
    /// </summary>
    public bool Replace(string old_Str, string new_Str, bool showRefresh)
    {
        // Replaces only when the current selection text equals old_Str exactly, as left by Find;
        // the change becomes one replace record with a single Lst_ReplaceStack entry, inserted at
        // the front of that list.
        if (selectString == old_Str)
        {
            int idx;
            // The lower end of the selection is the replace position.
            if (selectStart < selectEnd)
                idx = selectStart;
            else
                idx = selectEnd;
            EditStack_ClearSurplus();
            Lst_EditStack.Add(new EditStack(2, idx, old_Str, new_Str));
            sIdx++;
            Lst_ReplaceStack.Insert(0, new ReplaceStack(Lst_EditStack.Count - 1, idx));
            Text.Remove(idx, selectString.Length);
            Lst_CharInfo_Text.RemoveRange(idx, selectString.Length);
            scr_CurrIdx = idx;
            Text.Insert(scr_CurrIdx, new_Str);
            // One fresh character entry per new character keeps Lst_CharInfo_Text aligned with
            // Text, and the caret ends after the new text.
            for (var i = 0; i < new_Str.Length; i++)
            {
                Lst_CharInfo_Text.Insert(scr_CurrIdx,
                    new CharInfo(0, 0, -1, (int)Utils.CharType.ASCII字符, 0, false, 0, 0, 0, 0, 0, -1, false, 0,
                        false));
                scr_CurrIdx++;
            }

            caret_OurRange = false;
            selectStart = -1;
            selectEnd = -1;
            selectString = string.Empty;
            Line_FormatCurrLine();
            // showRefresh false skips the repaint, leaving it to the caller.
            if (showRefresh)
            {
                Line_Updata(false, true);
                Refresh();
                MyCaret_Updata();
            }

            editCount++;
            if (editCount >= 1000) Text_Refresh();

            return true;
        }

        return false;
    }

    /// <summary>
    ///     替换全部
    /// </summary>
    public int ReplaceAll(string old_Str, string new_Str, bool bMatchCase)
    {
        var result = 0;
        var replaceStack = -1;
        Cursor = Cursors.WaitCursor;
        MatchCollection matchCollection;
        // Regex.Escape makes old_Str match literally; without bMatchCase the match ignores case.
        if (!bMatchCase)
            matchCollection = Regex.Matches(Text.ToString(), Regex.Escape(old_Str), RegexOptions.IgnoreCase);
        else
            matchCollection = Regex.Matches(Text.ToString(), Regex.Escape(old_Str));

        // All matches become one replace record at the first match's position, sIdx points to it,
        // and each match adds to editCount.
        if (matchCollection.Count > 0)
        {
            EditStack_ClearSurplus();
            if (Lst_ReplaceStack.Count == 0)
                Lst_EditStack.Add(new EditStack(2, matchCollection[0].Index, old_Str, new_Str));
            else
                Lst_EditStack.Add(new EditStack(2, matchCollection[0].Index, old_Str, new_Str));

            replaceStack = Lst_EditStack.Count - 1;
            sIdx = replaceStack;
            editCount += matchCollection.Count;
        }

        // Matches are replaced from last to first, so each length change comes after the positions
        // still to be used; each entry is inserted at the front of Lst_ReplaceStack, leaving this
        // call's entries there in ascending order of their positions in the text before
        // replacement.
        for (var i = matchCollection.Count - 1; i >= 0; i--)
        {
            Lst_ReplaceStack.Insert(0, new ReplaceStack(replaceStack, matchCollection[i].Index));
            Text.Remove(matchCollection[i].Index, matchCollection[i].Length);
            Lst_CharInfo_Text.RemoveRange(matchCollection[i].Index, matchCollection[i].Length);
            Text.Insert(matchCollection[i].Index, new_Str);
            for (var j = matchCollection[i].Index; j < matchCollection[i].Index + new_Str.Length; j++)
                Lst_CharInfo_Text.Insert(j,
                    new CharInfo(0, 0, -1, (int)Utils.CharType.ASCII字符, 0, false, 0, 0, 0, 0, 0, -1, false, 0,
                        false));
        }

        if (matchCollection.Count > 0)
        {
            var lineStart = Line_Find_SpecifiedLineStart(matchCollection[0].Index);
            // The end is the last match shifted by the earlier length changes, plus the new text length.
            var lineEnd = Line_Find_SpecifiedLineEnd(matchCollection[^1].Index +
                (matchCollection.Count - 1) * (new_Str.Length - matchCollection[^1].Length) + new_Str.Length);
            // Example for the end above: matches at 5 and 20, 3 characters each, replaced by 5
            // characters give 20 + 1 * (5 - 3) + 5 = 27. An end of -1 falls back to the last
            // character.
            if (lineEnd == -1) lineEnd = Text.Length - 1;

            Line_FormatAreaString(lineStart, lineEnd);
        }

        if (matchCollection.Count > 0)
        {
            // The caret goes just after the first replacement; the view scrolls only if that is
            // off screen, otherwise the visible lines are just rebuilt.
            scr_CurrIdx = matchCollection[0].Index + new_Str.Length;
            TextChange = true;
            if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End)
                Line_MoveTo_Idx(scr_CurrIdx);
            else
                Creat_Show_Line();

            Refresh();
            MyCaret_Updata();
        }

        selectStart = -1;
        selectEnd = -1;
        selectString = string.Empty;
        Cursor = Cursors.IBeam;
        if (editCount >= 1000) Text_Refresh();

        // The message is shown on every call, including when nothing matched.
        MessageBox.Show(_.ChaseWord_00191 + matchCollection.Count + _.ChaseWord_00192);
        return result;
    }

    /// <summary>
    ///     选中需要的字符段
    /// </summary>
    public void SelectString()
    {
        // Marks selectStart up to but not including selectEnd when the range runs forward and ends
        // within the text, and stores its text.
        if (selectStart < selectEnd && selectEnd < Text.Length + 1)
        {
            for (var i = selectStart; i < selectEnd; i++) Lst_CharInfo_Text[i].isSelect = true;

            selectString = SubString(selectStart, selectEnd - selectStart);
            // If the selection starts off screen the caret jumps there and the view scrolls;
            // otherwise the whole control is invalidated and the caret line and column updated.
            if (selectStart < Scr_Start || selectStart > Scr_End)
            {
                scr_CurrIdx = selectStart;
                Line_MoveTo_Idx(scr_CurrIdx);
            }
            else
            {
                Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                Invalidate();
                Caret_Old_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX;
                MyCaret_Updata();
            }
        }
    }

    /// <summary>
    ///     设置选中字符段
    /// </summary>
    private void Set_SelectString()
    {
        // Extends a shift selection from the anchor selectStart to the caret: the old marks are
        // cleared with the endpoints kept, then the new range is marked in whichever direction it
        // runs.
        if (shiftKeepDown && selectStart >= 0 && selectEnd >= 0)
        {
            Clear_SelectString(false);
            selectEnd = scr_CurrIdx;
            if (selectEnd != -1 && selectStart >= 0)
            {
                if (selectStart <= selectEnd)
                {
                    // With caret_OurRange set and the caret before the last character, the
                    // character at the caret is included too.
                    if (caret_OurRange && selectEnd < Text.Length - 1) selectEnd++;

                    for (var i = selectStart; i < selectEnd; i++) Lst_CharInfo_Text[i].isSelect = true;

                    selectString = SubString(selectStart, selectEnd - selectStart);
                }
                else
                {
                    // Backwards, selectEnd steps back one when its character's byteInfo is 2.
                    if (Lst_CharInfo_Text[selectEnd].byteInfo == 2) selectEnd--;

                    for (var j = selectEnd; j < selectStart; j++) Lst_CharInfo_Text[j].isSelect = true;

                    selectString = SubString(selectEnd, selectStart - selectEnd);
                }

                Line_Updata(false, false);
                MyCaret_Updata();
            }
        }
        else
        {
            // Without shift or an anchor the selection is dropped and the screen repainted.
            CLear_StringOfKey();
        }
    }

    /// <summary>
    ///     移除指定长度字符
    /// </summary>
    public void Remove(int start, int length)
    {
        // Removes text and character entries together and puts the caret at start; nothing is
        // recorded for undo and no line is re-matched.
        Text.Remove(start, length);
        Lst_CharInfo_Text.RemoveRange(start, length);
        scr_CurrIdx = start;
    }

    /// <summary>
    ///     清除选中字符段
    /// </summary>
    public void Clear_SelectString(bool setIdx)
    {
        // selectEnd is clamped to the entry count so the loops below stay in range.
        if (selectEnd > Lst_CharInfo_Text.Count) selectEnd = Lst_CharInfo_Text.Count;

        if (selectStart >= 0 && selectEnd >= 0)
        {
            // Equal endpoints unmark the single character at selectStart.
            if (selectStart == selectEnd)
            {
                Lst_CharInfo_Text[selectStart].isSelect = false;
            }
            else if (selectStart < selectEnd)
            {
                for (var i = selectStart; i < selectEnd; i++) Lst_CharInfo_Text[i].isSelect = false;
            }
            else
            {
                for (var j = selectEnd; j < selectStart; j++) Lst_CharInfo_Text[j].isSelect = false;
            }

            selectString = string.Empty;
        }

        // setIdx false keeps the endpoints so Set_SelectString can reuse the anchor.
        if (setIdx)
        {
            selectStart = -1;
            selectEnd = -1;
        }
    }

    /// <summary>
    ///     清除选中字符段
    /// </summary>
    private void CLear_StringOfKey()
    {
        Clear_SelectString(true);
        Line_Updata(false, false);
        MyCaret_Updata();
    }

    /// <summary>
    ///     设置选中文本颜色
    /// </summary>
    private void SetSelectBackColor()
    {
        // Chooses the highlight from the blue part of BackColor: 120 or less gives gray, more
        // gives light blue; e.g. a background of (30, 30, 30) has B = 30 and gets gray (192, 192,
        // 192).
        if (BackColor.B <= 120)
            selctBackColor = Color.FromArgb(192, 192, 192);
        else
            selctBackColor = Color.FromArgb(151, 198, 235);
    }

    /// <summary>
    ///     Last匹配
    /// </summary>
    public int LastIndexOf(char c, int idx)
    {
        // Scans Text backward from idx inclusive and returns the first index holding c, or -1; idx
        // must be below Text.Length.
        var result = -1;
        for (var i = idx; i >= 0; i--)
            if (Text[i] == c)
            {
                result = i;
                break;
            }

        return result;
    }

    /// <summary>
    ///     首次匹配
    /// </summary>
    public int IndexOf(char c, int idx)
    {
        // Scans forward from idx inclusive; an idx at or past the end returns -1.
        var result = -1;
        for (var i = idx; i < Text.Length; i++)
            if (Text[i] == c)
            {
                result = i;
                break;
            }

        return result;
    }

    /// <summary>
    ///     查找指定字符段
    /// </summary>
    public string SubString(int start, int len)
    {
        // Copies len characters from start out of the buffer; len 0 returns an empty string.
        var chars = new char[len];
        var pos = 0;
        for (var i = start; i < start + len; i++)
        {
            chars[pos] = Text[i];
            pos++;
        }

        return new string(chars);
    }

    /// <summary>
    ///     文本样式枚举
    /// </summary>
    private static byte Get_FontStyleModel(Font font)
    {
        // Maps the style flags, read from FontStyle's text form, to 0 for neither, 1 underline, 2
        // strikeout and 3 both; bold and italic are ignored. Example: Bold with Underline prints
        // as "Bold, Underline" and gives 1.
        var text = font.Style.ToString();
        return text.Contains("Underline", StringComparison.CurrentCulture) &&
            text.Contains("Strikeout", StringComparison.CurrentCulture)
            ? (byte)3
            : (byte)(text.Contains("Strikeout", StringComparison.CurrentCulture)
                ? 2
                : text.Contains("Underline", StringComparison.CurrentCulture) ? 1 : 0);
    }

    /// <summary>
    ///     创建展示行
    /// </summary>
    private void Creat_Show_Line()
    {
        // Order matters: old line info is cleared, lines are laid out, and only then can each
        // line's text be filled from its character range.
        Line_ClearInfo();
        Line_AutoWarp();
        Line_CreatShowString();
    }

    /// <summary>
    ///     清除行信息
    /// </summary>
    private void Line_ClearInfo()
    {
        // Empties the line list and clears line info over the visible range through
        // Line_Info_Clear.
        Lst_LineInfo.Clear();
        Line_Info_Clear(Scr_Start, Scr_End);
    }
}
