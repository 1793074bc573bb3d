/*
 * Turns the character layout into caret behaviour. Mouse clicks and navigation keys each resolve
 * to an index into the text, scr_CurrIdx, and MyCaret_Updata converts that index into pixel
 * coordinates for the system caret. Lst_CharInfo_Text is read at the same index as Text. Two
 * flags, Caret_IsEnd and caret_OurRange, mark a caret drawn after the character at the index
 * rather than in front of it. Caret_Line and Caret_Old_X hold the target row and the remembered
 * column used by vertical moves. While Shift is held, key handlers keep a selection as
 * selectStart/selectEnd anchors, with -1 meaning unset; their non-Shift paths end by calling
 * MyCaret_Updata.
 */
using System.Drawing.Drawing2D;

namespace ChaseWord.TextRich
{
    public partial class TextRich : Control
    {
        /// <summary>
        /// Builds length placeholder entries, each constructed with the same fixed arguments and
        /// this control's Alg_Main_Edit; a length of zero or less returns an empty list.
        /// </summary>
        private List<CharInfo> Task_Create_TempList(int length)
        {
            List<CharInfo> lst_temp = new();
            for (int i = 0; i < length; i++)
            {
                lst_temp.Add(new CharInfo(0, 0, -1, 7, 0, false, 0, 0, 0, 0, 0, -1, false, this.Alg_Main_Edit, false));
            }
            return lst_temp;
        }
        public void Refres_Margin_Line()
        {
            // Rebuilds the line layout from the line containing scr_CurrIdx, so scr_CurrIdx must
            // already be a valid index into Lst_CharInfo_Text.
            Line_ClearInfo(); Line_Find_SpecifiedLineStart(scr_CurrIdx);
            this.Line_AutoWarp();
            // The view is scrolled only when the caret index falls outside the visible range
            // Scr_Start..Scr_End.
            if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End) { Line_ShowCurrLine(); }
            // Caret_Line is read after wrapping so it reflects the new row numbering, and the
            // repaint comes before the caret is repositioned.
            this.Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            Refresh(); MyCaret_Updata();
        }
        public void Refresh_WordSpace()
        {
            // Recomputes each character's extra spacing from its width and CharSpace, rounding up:
            // width 10 with CharSpace 1.25 gives ceil(2.5) = 3, and CharSpace 1 gives 0; the
            // layout is then rebuilt because positions depend on ins.
            for (int i = 0; i < Lst_CharInfo_Text.Count; i++)
            {
                Lst_CharInfo_Text[i].ins = (short)Math.Ceiling(Lst_CharInfo_Text[i].width * (CharSpace - 1));
            }
            Refres_Margin_Line();
        }
        public void UpdateList()
        {
            // Resets view, selection, caret memory, both edit stacks and the undo/redo flags; the
            // selection bounds go back to -1, the value every key handler tests for 'no anchor',
            // and Caret_Old_X returns to the left margin so the next vertical move aims at the
            // first column.
            Scr_Start = 0;
            Scr_End = 0;
            this.selectString = String.Empty;
            this.selectStart = -1;
            this.selectEnd = -1;
            this.Caret_Old_X = MarginLeft;
            this.caret_OurRange = false;
            this.Lst_LineInfo.Clear();
            this.Lst_EditStack.Clear();
            this.Lst_ReplaceStack.Clear();
            this.Edit_AddLineBreak();
            sIdx = -1;
            this.CanUndo = false;
            this.CanRedo = false;
        }
        public void ModelUpdata()
        {
            // Rebuilds the layout in a fixed order: clear line info, locate the current position,
            // wrap, then scroll the current line into view.
            Line_ClearInfo();
            Line_Find_NewCurr();
            Line_AutoWarp();
            Line_ShowCurrLine();
        }
        // 鼠标 -----------------------------
        private void Mouse_Find_CurrIdx(Point e)
        {
            // Maps a click point to a character index; nothing happens when no rows are laid out.
            if (Lst_LineInfo.Count > 0)
            {
                int i, m;
                int idx_start = 0, idx_end = 0, y_scr = 0;
                // The flags are cleared and the index set to -1, which marks 'not found' for the
                // fallback after the column search.
                caret_OurRange = false;
                Caret_IsEnd = false;
                scr_CurrIdx = -1;

                // The clicked row is the one before the first row whose y is greater than the
                // click's y; y_scr keeps that row's y so the following check can tell whether the
                // loop matched.
                for (i = 0; i < Lst_LineInfo.Count; i++)
                {
                    if (e.Y < Lst_LineInfo[i].y)
                    {
                        if (i > 0)
                        {
                            idx_start = Lst_LineInfo[i - 1].firstCharIdx;
                            idx_end = Lst_LineInfo[i - 1].lastCharIdx;
                        }
                        else
                        {
                            // A click above the first row's y is treated as the first row, with
                            // its end taken from Scr_End.
                            idx_start = Lst_LineInfo[i].firstCharIdx;
                            idx_end = Scr_End;
                        }
                        y_scr = Lst_LineInfo[i].y;
                        break;
                    }
                }
                // Only true when the loop matched nothing (y_scr still 0) and the click is below
                // 0, meaning below every row start, so the last visible row is used.
                if (e.Y > y_scr)
                {
                    idx_start = Lst_LineInfo[Lst_LineInfo.Count - 1].firstCharIdx;
                    idx_end = Scr_End;
                }
                // m is the right edge of the row's last character; for a byteInfo 2 entry the
                // width of the entry before it is used instead.
                m = Lst_CharInfo_Text[idx_end].idx_PosX + Lst_CharInfo_Text[idx_end].width;
                if (Lst_CharInfo_Text[idx_end].byteInfo == 2)
                {
                    m = Lst_CharInfo_Text[idx_end].idx_PosX + Lst_CharInfo_Text[idx_end - 1].width;
                }
                // Left of the row's start x: the caret goes in front of the row's first character.
                if (e.X < Lst_LineInfo[Lst_CharInfo_Text[idx_start].line].x)
                {
                    scr_CurrIdx = idx_start;
                    return;
                }
                // Right of the row's last character: the caret sits after idx_end, except when
                // that character is a newline, where it stays in front of it; if idx_end is the
                // text's final character Caret_IsEnd is set as well.
                if (e.X > m)
                {
                    caret_OurRange = true;
                    scr_CurrIdx = idx_end;

                    if (Text[scr_CurrIdx] == '\n')
                    {
                        caret_OurRange = false;
                    }
                    if (scr_CurrIdx + 1 == Text.Length)
                    {
                        Caret_IsEnd = true;
                    }
                    if (!Caret_IsEnd)
                    {
                        if (scr_CurrIdx > 0)
                        {
                            if (scr_CurrIdx + 1 > Text.Length)
                            {
                                scr_CurrIdx--;
                                return;
                            }
                        }
                    }
                    return;
                }
                // Finds the first character that starts right of the click and snaps to the nearer
                // boundary: with the previous character at x 40 and this one at 50, the midpoint
                // is 45, so a click at 47 picks this character and a click at 43 picks the
                // previous one.
                for (m = idx_start; m <= idx_end; m++)
                {
                    if (e.X < Lst_CharInfo_Text[m].idx_PosX)
                    {
                        float nowDisY;
                        if (m > 0)
                        {
                            nowDisY = (Lst_CharInfo_Text[m].idx_PosX - Lst_CharInfo_Text[m - 1].idx_PosX);
                            nowDisY = Lst_CharInfo_Text[m - 1].idx_PosX + nowDisY / 2;
                            if (nowDisY < e.X)
                            {
                                scr_CurrIdx = m;
                            }
                            else
                            {
                                if ((m - 1) >= 0)
                                {
                                    scr_CurrIdx = m - 1;
                                }
                                else
                                {
                                    scr_CurrIdx = m;
                                }
                            }
                            break;
                        }
                        else
                        {
                            nowDisY = Lst_CharInfo_Text[m].idx_PosX - MarginLeft;
                            nowDisY = Lst_CharInfo_Text[m - 1].idx_PosX + nowDisY / 2;
                        }
                        if (nowDisY > e.X)
                        {
                            scr_CurrIdx = idx_start;
                            if (scr_CurrIdx < 0)
                            {
                                scr_CurrIdx = 0;
                            }
                        }
                        else
                        {
                            scr_CurrIdx = m;
                        }
                        break;
                    }
                }
                // The click lies right of every start position in the row but not past m, so the
                // caret falls back to idx_end, or to the first visible row's first character when
                // idx_end is outside the text.
                if (scr_CurrIdx < 0)
                {
                    scr_CurrIdx = idx_end;
                    if (idx_end < 0 || idx_end >= Text.Length)
                    {
                        scr_CurrIdx = Lst_LineInfo[0].firstCharIdx;
                    }
                }
                // The caret never rests on a byteInfo 2 entry; it moves back to the entry before
                // it.
                if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == 2 && scr_CurrIdx > 0)
                {
                    scr_CurrIdx--;
                }
            }
        }
        private void MyCaret_Calc()
        {
            // Picks the character on Caret_Line closest to the remembered column Caret_Old_X, for
            // use after a vertical move has changed Caret_Line; Caret_Line must be a valid index
            // into Lst_LineInfo.
            bool b = false;
            Caret_IsEnd = false;
            int line_start = Lst_LineInfo[Caret_Line].firstCharIdx;

            // At the first or last character of the text, the remembered column is reset to that
            // character's x.
            if (scr_CurrIdx == 0 || scr_CurrIdx == Text.Length - 1)
            {
                this.Caret_Old_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX;
            }

            // Scans from the target row's first character, skipping hidden ones, until a visible
            // character on the row has a right edge, plus half its extra spacing, that passes
            // Caret_Old_X.
            for (int i = line_start; i < Text.Length; i++)
            {
                while (Lst_CharInfo_Text[i].hide == true) { i++; }
                if (Lst_CharInfo_Text[i].line == Caret_Line)
                {
                    if (Lst_CharInfo_Text[i].idx_PosX + Lst_CharInfo_Text[i].width +
                        (Lst_CharInfo_Text[i].ins + Lst_CharInfo_Text[i].attIns) / 2
                        > Caret_Old_X)
                    {
                        // The row's last character is taken as is; so is a character near the end
                        // of the list, where there is no next one to compare against.
                        if (i != Lst_LineInfo[Lst_CharInfo_Text[i].line].lastCharIdx)
                        {
                            if (i + 1 < Lst_CharInfo_Text.Count - 1)
                            {
                                // Snaps to whichever neighbour is nearer: with this character at x
                                // 40, the next at 52 and Caret_Old_X at 47, 7 > 5, so the next one
                                // is chosen.
                                if ((Caret_Old_X - Lst_CharInfo_Text[i].idx_PosX)
                                > (Lst_CharInfo_Text[i + 1].idx_PosX - Caret_Old_X))
                                {
                                    scr_CurrIdx = i + 1;
                                }
                                else
                                { scr_CurrIdx = i; }
                            }
                            else
                            {
                                scr_CurrIdx = i;
                            }
                        }
                        else
                        {
                            scr_CurrIdx = i;
                        }
                        b = true;
                        break;
                    }
                }
                else
                {
                    // A character of another row was reached before the column was passed, so the
                    // target row is shorter than Caret_Old_X and the caret goes to its end: i - 1
                    // when the current index already lies on that row, otherwise the row's
                    // lastCharIdx.
                    if (Lst_CharInfo_Text[scr_CurrIdx].line == Caret_Line)
                    {
                        scr_CurrIdx = i - 1;
                    }
                    else
                    { scr_CurrIdx = Lst_LineInfo[Caret_Line].lastCharIdx; }

                    b = true;
                    break;
                }
                if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == 2)
                {
                    scr_CurrIdx--;
                }
            }
            // Nothing was chosen because the scan ran off the text, so the index is only clamped
            // into Scr_Start..Scr_End.
            if (!b)
            {
                if (Scr_CurrIdx > Scr_End)
                {
                    scr_CurrIdx = Scr_End;
                }
                else if (Scr_CurrIdx < Scr_Start)
                {
                    scr_CurrIdx = Scr_Start;
                }
            }
            // Caret_IsEnd is set when the chosen index is the text's final character.
            if (scr_CurrIdx + 1 == Text.Length)
            {
                Caret_IsEnd = true;
            }
        }
        public void MyCaret_Updata()
        {
            // Converts scr_CurrIdx into Caret_X, Caret_Y, Caret_Height and Caret_Line, then
            // redraws the system caret; a negative index is first clamped to 0.
            if (scr_CurrIdx < 0)
            {
                scr_CurrIdx = 0;
            }
            // The layout block runs only for an index inside the text, so an empty text skips it
            // and is handled at the end.
            if (scr_CurrIdx < Text.Length)
            {
                if (Lst_LineInfo.Count > 0 && Lst_CharInfo_Text[scr_CurrIdx].line != -1)
                {
                    // For an after-character caret, it normally goes past the character's right
                    // edge, spacing included. It is drawn in front of the character instead when
                    // the index is the row's first character, or when it is the lower selection
                    // bound and not the row's last character.
                    if (Caret_IsEnd || caret_OurRange)
                    {
                        if ((scr_CurrIdx == Math.Min(selectStart, selectEnd) &&
                            scr_CurrIdx != Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].lastCharIdx) ||
                            scr_CurrIdx == Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx)
                        {
                            // For a byteInfo 2 entry the x comes from the entry before it,
                            // matching how clicks and key moves treat these entries.
                            if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == 2)
                            {
                                Caret_X = Lst_CharInfo_Text[scr_CurrIdx - 1].idx_PosX - Caret_Width;
                            }
                            else
                            {
                                Caret_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX - Caret_Width;
                            }
                        }
                        else if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == 2)
                        {
                            Caret_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX + Lst_CharInfo_Text[scr_CurrIdx - 1].width +
                                Lst_CharInfo_Text[scr_CurrIdx - 1].ins + Lst_CharInfo_Text[scr_CurrIdx - 1].attIns;
                        }
                        else
                        {
                            // A hidden character has no visible edge, so the caret goes after the
                            // nearest visible character to its left.
                            int lastSensiCahrIdx = scr_CurrIdx;
                            while (Lst_CharInfo_Text[lastSensiCahrIdx].hide)
                            {
                                lastSensiCahrIdx--;
                            }
                            Caret_X = Lst_CharInfo_Text[lastSensiCahrIdx].idx_PosX + Lst_CharInfo_Text[lastSensiCahrIdx].width +
                                Lst_CharInfo_Text[lastSensiCahrIdx].ins + Lst_CharInfo_Text[lastSensiCahrIdx].attIns;
                        }
                    }
                    else if (scr_CurrIdx != Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx
                        && Lst_CharInfo_Text[scr_CurrIdx].hide)
                    {
                        // A hidden character that does not start a row puts the caret centred in
                        // the spacing gap: x 100 with ins 4, attIns 2 and Caret_Width 2 gives 100
                        // - (4 + 2 + 2) / 2 = 96.
                        Caret_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX -
                        (Lst_CharInfo_Text[scr_CurrIdx].ins + Lst_CharInfo_Text[scr_CurrIdx].attIns + Caret_Width) / 2;
                    }
                    else
                    {
                        // Default case: the caret sits just in front of the character.
                        Caret_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX - Caret_Width;
                    }
                    // The row, y and height come from the previous character in three cases: an
                    // after-character caret on a newline that ends a row holding other text; a
                    // plain caret inside a row whose previous character is not a newline; and a
                    // final newline that follows non-newline text. Otherwise the character's own
                    // row is used.
                    if (scr_CurrIdx > 0 && caret_OurRange && Text[scr_CurrIdx] == '\n' &&
                        Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx !=
                        Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].lastCharIdx)
                    {
                        Caret_Height = Lst_CharInfo_Text[scr_CurrIdx - 1].height;
                        Caret_Y = Lst_CharInfo_Text[scr_CurrIdx - 1].idx_PosY;
                        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx - 1].line;
                    }
                    else if (scr_CurrIdx > 0 && !Caret_IsEnd &&
                        !caret_OurRange && Text[scr_CurrIdx - 1] != '\n' &&
                        scr_CurrIdx != Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx)
                    {
                        Caret_Height = Lst_CharInfo_Text[scr_CurrIdx - 1].height;
                        Caret_Y = Lst_CharInfo_Text[scr_CurrIdx - 1].idx_PosY;
                        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx - 1].line;
                    }
                    else if (scr_CurrIdx > 0 && Text[scr_CurrIdx] == '\n' && Text[scr_CurrIdx - 1] != '\n' &&
                        scr_CurrIdx == Text.Length - 1)
                    {
                        Caret_Height = Lst_CharInfo_Text[scr_CurrIdx - 1].height;
                        Caret_Y = Lst_CharInfo_Text[scr_CurrIdx - 1].idx_PosY;
                        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx - 1].line;
                    }
                    else
                    {
                        Caret_Height = Lst_CharInfo_Text[scr_CurrIdx].height;
                        Caret_Y = Lst_CharInfo_Text[scr_CurrIdx].idx_PosY;
                        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                    }
                }
                else
                {
                    // With no rows, or a character not placed on any row (line -1), the caret
                    // falls back to the last visible character.
                    scr_CurrIdx = Scr_End;
                    Caret_Height = Lst_CharInfo_Text[scr_CurrIdx].height;
                    Caret_Y = Lst_CharInfo_Text[scr_CurrIdx].idx_PosY;
                    Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                }
                // Unless the caret is after a character, the index moves forward off hidden
                // characters.
                while (Lst_CharInfo_Text[scr_CurrIdx].hide && !caret_OurRange)
                {
                    scr_CurrIdx++;
                }
            }
            // Empty text: the caret goes to the top-left margin with the font's line height.
            if (Text.Length == 0)
            {
                Caret_X = MarginLeft;
                Caret_Y = MarginTop;
                Caret_Height = Font.Height;
            }
            this.ShowMyCaret();
        }
        private void ShowMyCaret()
        {
            // The system caret is destroyed and created again each time so that a changed
            // Caret_Height or Caret_Width takes effect; CreateCaret with a null bitmap gives a
            // solid block of that size, and SetCaretPos takes client coordinates.
            HideCaret(this.Handle);
            DestroyCaret();
            CreateCaret(this.Handle, System.IntPtr.Zero, Caret_Width, Caret_Height);
            SetCaretPos(Caret_X, Caret_Y);
            ShowCaret(this.Handle);
        }
        public void MyCaretHide()
        {
            // Removes the system caret entirely; the next ShowMyCaret creates it again.
            HideCaret(this.Handle);
            DestroyCaret();
        }

        // 键盘 -----------------------------
        private void KeyEventPress(int choice)
        {
            // Dispatches navigation codes 0 to 11 to their handlers; EditKeyWown is cleared first,
            // nothing moves when the text is empty, and unknown codes are ignored.
            EditKeyWown = false;
            if (Text.Length > 0)
            {
                switch (choice)
                {
                    // Home
                    case 0:
                        Key_MoveTo_LineHome();
                        break;
                    // End
                    case 1:
                        Key_MoveTo_LineEnd();
                        break;
                    // 向左移动
                    case 2:
                        Key_MoveTo_Left();
                        break;
                    // 向右移动
                    case 3:
                        Key_MoveTo_Right();
                        break;
                    // 向上移动
                    case 4:
                        Key_MoveTo_LineUp();
                        break;
                    // 向下移动
                    case 5:
                        Key_MoveTo_Linedown();
                        break;
                    // 移动到本行开头
                    case 6:
                        Key_MoveTo_CurrLineHome();
                        break;
                    // 移动到下一行开头
                    case 7:
                        Key_MoveTo_NextLineHome();
                        break;
                    // 向上翻页
                    case 8:
                        Line_PageUp();
                        break;
                    // 向下翻页
                    case 9:
                        Line_PageDown();
                        break;
                    // 移动到全文开头
                    case 10:
                        Line_MoveTo_Start();
                        break;
                    // 移动到全文结尾
                    case 11:
                        Line_MoveTo_End();
                        break;
                    default:
                        return;
                }
            }
        }
        // 移动到行开头 Home
        private void Key_MoveTo_LineHome()
        {
            // Home: moves to the first visible character of Caret_Line.
            this.Caret_IsEnd = false;
            // Computed before the caret moves; it becomes the target when an existing selection is
            // dismissed without Shift.
            int selscr_idx = Line_GetSelscrStart_Prv();
            // The first Shift move anchors the selection at the caret; an after-character caret
            // anchors one past the index, where the caret is actually drawn.
            if (shiftKeepDown && selectStart == -1)
            {
                selectStart = scr_CurrIdx;
                if (caret_OurRange)
                {
                    selectStart += 1;
                }
            }
            this.caret_OurRange = false;
            if (Lst_LineInfo.Count > 0)
            {
                scr_CurrIdx = Lst_LineInfo[Caret_Line].firstCharIdx;
                while (Lst_CharInfo_Text[scr_CurrIdx].hide)
                {
                    scr_CurrIdx++;
                }
            }
            if (shiftKeepDown)
            {
                if (selectStart >= 0 && selectEnd == -1)
                {
                    selectEnd = scr_CurrIdx;
                }
                this.Set_SelectString();
            }
            else
            {
                // Without Shift an existing selection is dismissed: the caret goes to the row of
                // selscr_idx, which is scrolled into view when outside Scr_Start..Scr_End, and
                // then to that row's first visible character.
                if (!shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
                {
                    Set_SelectString();
                    scr_CurrIdx = selscr_idx;
                    if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End) { Line_MoveTo_Idx(scr_CurrIdx); }
                    scr_CurrIdx = Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx;
                    while (Lst_CharInfo_Text[scr_CurrIdx].hide && scr_CurrIdx + 1 < Text.Length)
                    {
                        scr_CurrIdx++;
                    }
                    MyCaret_Updata();
                }
                else
                {
                    Invalidate();
                    MyCaret_Updata();
                }
            }
            // Storing Caret_Old_X makes later Up/Down moves aim at this column; the vertical
            // handlers leave it unchanged, so repeated vertical moves keep it.
            this.Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            this.Caret_Old_X = Caret_X;
        }
        // 移动到行结尾 End
        private void Key_MoveTo_LineEnd()
        {
            this.Caret_IsEnd = false;
            // End starts as an after-character caret on the row's last character; a newline there
            // clears the flag so the caret sits in front of the newline.
            this.caret_OurRange = true;
            int selscr_idx = Line_GetSelscrStart_Next();
            if (shiftKeepDown && selectStart == -1)
            {
                selectStart = scr_CurrIdx;
            }
            if (Lst_LineInfo.Count > Caret_Line)
            {
                scr_CurrIdx = Lst_LineInfo[Caret_Line].lastCharIdx;
                if (Text[scr_CurrIdx] == '\n')
                {
                    caret_OurRange = false;
                }
                if (scr_CurrIdx + 1 >= Text.Length)
                {
                    this.Caret_IsEnd = true;
                }
                if (scr_CurrIdx < 0)
                {
                    scr_CurrIdx = 0;
                }
            }
            // selectEnd is set one past the row's last character. If the new end equals the
            // anchor, the selection is emptied and the method returns early; for example, anchor
            // 10 with the row ending at 9 gives selectEnd 10 == selectStart.
            if (shiftKeepDown && selectStart >= 0)
            {
                if (selectEnd == -1)
                {
                    selectEnd = scr_CurrIdx + 1;
                }
                else
                {
                    Clear_SelectString(false);
                    selectEnd = scr_CurrIdx + 1;
                    if (selectEnd == selectStart)
                    {
                        selectString = string.Empty;
                        selectStart = -1;
                        selectEnd = -1;
                        Refresh();
                        MyCaret_Updata();
                        return;
                    }
                }
            }
            if (shiftKeepDown)
            {
                if (selectStart >= 0 && selectEnd == -1)
                {
                    selectEnd = scr_CurrIdx;
                }
                this.Set_SelectString();
            }
            else
            {
                // When a selection is dismissed, an off-screen target is scrolled to; otherwise
                // the caret jumps to the end of its row, and both flags are set again from the
                // character it lands on.
                if (!shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
                {
                    this.Set_SelectString();
                    scr_CurrIdx = selscr_idx;
                    if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End) { Line_MoveTo_Idx(scr_CurrIdx); }
                    else
                    {
                        scr_CurrIdx = Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].lastCharIdx;
                    }
                    if (Text[scr_CurrIdx] == '\n')
                    {
                        caret_OurRange = false;
                    }
                    else
                    {
                        caret_OurRange = true;
                    }
                    if (scr_CurrIdx + 1 >= Text.Length)
                    {
                        this.Caret_IsEnd = true;
                    }
                    MyCaret_Updata();
                }
                else
                {
                    MyCaret_Updata();
                }
            }
            this.Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            this.Caret_Old_X = Caret_X;
        }
        // 左移一位 Left
        private void Key_MoveTo_Left()
        {
            Caret_IsEnd = false;
            int selscr_idx = Line_GetSelscrStart_Prv();
            if (shiftKeepDown && selectStart == -1)
            {
                selectStart = scr_CurrIdx;
                // With an after-character caret, the anchor and index first move one to the right
                // and the flag is cleared, so the decrement below lands on the original character;
                // this is skipped near the end of the text.
                if (caret_OurRange)
                {
                    if (selectStart + 1 < Text.Length - 1)
                    {
                        selectStart += 1;
                        scr_CurrIdx++;
                        caret_OurRange = false;
                    }
                }
            }
            if (Lst_LineInfo.Count > 0)
            {
                if (scr_CurrIdx > 0)
                {
                    // An index whose after-character flag is still set is not decremented.
                    if (!caret_OurRange)
                    {
                        scr_CurrIdx--;
                    }
                    // byteInfo 2 entries and hidden characters are stepped over to the left,
                    // stopping at index 0.
                    if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == 2)
                    {
                        scr_CurrIdx--;
                    }
                    while (Lst_CharInfo_Text[scr_CurrIdx].hide && scr_CurrIdx - 1 >= 0)
                    {
                        scr_CurrIdx--;
                    }
                    // Moving above the first visible character scrolls up one row and puts the
                    // caret on the last character of the new first row.
                    if (scr_CurrIdx < Scr_Start)
                    {
                        Line_MoveUp_One(true);
                        if (Lst_LineInfo.Count > 0)
                        {
                            scr_CurrIdx = Lst_LineInfo[0].lastCharIdx;
                        }
                    }
                }
            }
            if (shiftKeepDown)
            {
                if (selectStart >= 0 && selectEnd == -1)
                {
                    selectEnd = scr_CurrIdx;
                }
                this.Set_SelectString();
            }
            else
            {
                if (!shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
                {
                    this.Set_SelectString();
                    scr_CurrIdx = selscr_idx;
                    if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End) { Line_MoveTo_Idx(scr_CurrIdx); }
                    MyCaret_Updata();
                }
                else
                {
                    MyCaret_Updata();
                }
            }
            // The after-character flag is cleared only after the caret is drawn, and the column is
            // stored for later vertical moves.
            Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            caret_OurRange = false;
            Caret_Old_X = Caret_X;
        }
        // 右移一位 Right
        private void Key_MoveTo_Right()
        {
            // Right: with no rows laid out, only Caret_Old_X is refreshed.
            if (Lst_LineInfo.Count > 0)
            {
                int selscr_idx = Line_GetSelscrStart_Next();
                if (shiftKeepDown && selectStart == -1)
                {
                    selectStart = scr_CurrIdx;
                    // With an after-character caret, the anchor and index first move one to the
                    // right, to where the caret is drawn.
                    if (caret_OurRange)
                    {
                        selectStart += 1;
                        scr_CurrIdx++;
                    }
                }
                caret_OurRange = false;
                // Advances one and skips hidden and byteInfo 2 entries; if that runs past the
                // text, it steps back to the last visible character.
                if (scr_CurrIdx + 1 < Text.Length)
                {
                    scr_CurrIdx++;
                    while (Lst_CharInfo_Text[scr_CurrIdx].hide && scr_CurrIdx + 1 < Text.Length)
                    {
                        scr_CurrIdx++;
                    }
                    if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == 2)
                    {
                        scr_CurrIdx++;
                    }
                    if (scr_CurrIdx > Text.Length - 1)
                    {
                        scr_CurrIdx--;
                        while (Lst_CharInfo_Text[scr_CurrIdx].hide && scr_CurrIdx - 1 >= 0)
                        {
                            scr_CurrIdx--;
                        }
                    }
                    // Past the visible range but not at the final character: the view scrolls down
                    // one row and the caret takes the first character of the new last row.
                    if (scr_CurrIdx > Scr_End && scr_CurrIdx < Text.Length - 1)
                    {
                        Line_MoveDown_One();
                        if (Lst_LineInfo.Count > 0)
                        {
                            scr_CurrIdx = Lst_LineInfo[Lst_LineInfo.Count - 1].firstCharIdx;
                        }
                    }
                }
                else
                {
                    // Already at the final character: the caret stays at Scr_End, flagged as after
                    // it.
                    scr_CurrIdx = Scr_End;
                    this.Caret_IsEnd = true;
                }
                if (shiftKeepDown)
                {
                    if (selectStart >= 0 && selectEnd == -1)
                    {
                        selectEnd = scr_CurrIdx;
                    }
                    this.Set_SelectString();
                }
                else
                {
                    if (!shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
                    {
                        this.Set_SelectString();
                        scr_CurrIdx = selscr_idx;
                        if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End)
                        {
                            Line_MoveTo_Idx(scr_CurrIdx);
                        }
                        else if (scr_CurrIdx == Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx)
                        {
                            // A dismissed selection whose target is a row's first character leaves
                            // the caret flagged as after that character.
                            caret_OurRange = true;
                        }
                        MyCaret_Updata();
                    }
                    else
                    {
                        MyCaret_Updata();
                    }
                }
                this.Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            }
            this.Caret_Old_X = Caret_X;
        }
        // 上移一位 Up
        private void Key_MoveTo_LineUp()
        {
            // Up: moves Caret_Line up one row and lets MyCaret_Calc choose the column from
            // Caret_Old_X, which this method never changes.
            Caret_IsEnd = false;
            if (shiftKeepDown)
            {
                if (selectStart == -1)
                {
                    selectStart = scr_CurrIdx;
                    if (caret_OurRange)
                    {
                        if (selectStart + 1 < Text.Length - 1)
                        {
                            selectStart += 1;
                            scr_CurrIdx++;
                            caret_OurRange = false;
                        }
                    }
                }
            }
            else
            {
                // Without Shift the caret collapses to the lower selection bound; with no
                // selection both bounds are -1 and nothing changes here.
                if (selectStart < selectEnd)
                {
                    scr_CurrIdx = selectStart;
                    Caret_Line = Lst_CharInfo_Text[selectStart].line;
                }
                else if (selectStart > selectEnd)
                {
                    scr_CurrIdx = selectEnd;
                    Caret_Line = Lst_CharInfo_Text[selectEnd].line;
                }
            }
            if (Caret_Line >= 0 && Lst_LineInfo.Count > 0 && Lst_LineInfo.Count > Caret_Line)
            {
                // Moves only when Shift is held or there is no selection to dismiss; && binds
                // tighter than ||.
                if (!shiftKeepDown && string.IsNullOrEmpty(this.selectString) || shiftKeepDown)
                {
                    // On the top visible row the view scrolls up one row instead, and Caret_Line
                    // stays 0.
                    if (Caret_Line == 0)
                    {
                        Line_MoveUp_One(true);
                    }
                    else if (Caret_Line > 0)
                    {
                        Caret_Line--;
                    }
                    // Steps back off hidden characters before MyCaret_Calc reads the current
                    // index.
                    while (Lst_CharInfo_Text[scr_CurrIdx].hide && scr_CurrIdx - 1 >= 0)
                    {
                        scr_CurrIdx--;
                    }
                    this.MyCaret_Calc();
                }
            }
            if (shiftKeepDown)
            {
                if (selectStart >= 0 && selectEnd == -1)
                {
                    selectEnd = scr_CurrIdx;
                    this.caret_OurRange = false;
                }
                this.Set_SelectString();
            }
            else
            {
                if (!shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
                {
                    this.Set_SelectString();
                    this.caret_OurRange = false;
                    if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End) { Line_MoveTo_Idx(scr_CurrIdx); }
                    MyCaret_Updata();
                }
                else
                {
                    MyCaret_Updata();
                }
            }
        }
        // 下移一位 Down
        private void Key_MoveTo_Linedown()
        {
            int chkIdx;
            if (shiftKeepDown)
            {
                // The anchor moves one past an after-character caret but, unlike Up, the index
                // itself stays.
                if (selectStart == -1)
                {
                    selectStart = scr_CurrIdx;
                    if (caret_OurRange)
                    {
                        if (selectStart + 1 < Text.Length - 1)
                        {
                            selectStart += 1;
                        }
                    }
                }
            }
            else if (!string.IsNullOrEmpty(this.selectString))
            {
                // Dismissing without Shift: the caret goes to the upper selection bound. For an
                // after-character caret, the row is taken from the nearest visible character
                // before it.
                if (selectStart > selectEnd)
                {
                    scr_CurrIdx = selectStart;
                    Caret_Line = Lst_CharInfo_Text[selectStart].line;
                }
                else if (selectStart < selectEnd)
                {
                    scr_CurrIdx = selectEnd;
                    Caret_Line = Lst_CharInfo_Text[selectEnd].line;
                }
                chkIdx = scr_CurrIdx;
                while (Lst_CharInfo_Text[chkIdx - 1].hide == true)
                {
                    chkIdx -= 1;
                }
                if (chkIdx > 0 && Lst_CharInfo_Text[chkIdx - 1].line != -1)
                {
                    if (caret_OurRange == true)
                    {
                        Caret_Line = Lst_CharInfo_Text[chkIdx - 1].line;
                    }
                }
            }
            if (Caret_Line >= 0)
            {
                if (Caret_Line < Lst_LineInfo.Count - 1)
                {
                    // Caret_Line is not advanced when a selection is being dismissed, so the
                    // column is chosen on the selection's own row.
                    if (!shiftKeepDown && string.IsNullOrEmpty(this.selectString) || shiftKeepDown)
                    {
                        Caret_Line++;
                    }
                    // On reaching the last visible row while the visible range ends the text, the
                    // index first goes to Scr_End with Caret_IsEnd set.
                    if (Caret_Line == Lst_LineInfo.Count - 1)
                    {
                        if (Scr_End + 1 >= Text.Length)
                        {
                            Caret_IsEnd = true;
                            scr_CurrIdx = Scr_End;
                        }
                    }
                    MyCaret_Calc();
                    while (Lst_CharInfo_Text[scr_CurrIdx].hide && scr_CurrIdx + 1 < Text.Length)
                    {
                        scr_CurrIdx++;
                    }
                }
                else if (Scr_End + 1 >= Text.Length)
                {
                    // On the last row, when the visible range ends the text, the caret stays at
                    // the final visible character; otherwise the view scrolls down one row.
                    Caret_IsEnd = true;
                    scr_CurrIdx = Scr_End;
                }
                else if (!shiftKeepDown && string.IsNullOrEmpty(this.selectString) || shiftKeepDown)
                {
                    Line_MoveDown_One();
                }
            }
            if (shiftKeepDown)
            {
                if (selectStart >= 0 && selectEnd == -1)
                {
                    selectEnd = scr_CurrIdx;
                }
                else if (caret_OurRange == true)
                {
                    // When an anchor already exists and the caret is after a character, Shift+Down
                    // extends the selection to the end of the target row.
                    scr_CurrIdx = Lst_LineInfo[Caret_Line].lastCharIdx;
                }
                this.Set_SelectString();
            }
            else
            {
                if (!shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
                {
                    this.Set_SelectString();
                    MyCaret_Updata();
                }
                else
                {
                    MyCaret_Updata();
                }
            }
        }
        // 移动到本行开头 CtrlHome
        private void Key_MoveTo_CurrLineHome()
        {
            // Moves to the start of the caret's current line through Line_GetCurrLine_Start;
            // nothing happens at index 0.
            this.Caret_IsEnd = false;
            if (scr_CurrIdx > 0)
            {
                int selscr_idx = Line_GetSelscrStart_Prv();
                caret_OurRange = false;
                if (shiftKeepDown && selectStart == -1)
                {
                    selectStart = scr_CurrIdx;
                }
                Line_GetCurrLine_Start();
                if (shiftKeepDown)
                {
                    if (selectStart >= 0 && selectEnd == -1)
                    {
                        selectEnd = scr_CurrIdx;
                    }
                    Set_SelectString();
                }
                else
                {
                    if (!shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
                    {
                        this.Set_SelectString();
                        // A dismissed selection restarts from selscr_idx, so the line start is
                        // found again from there before the repaint.
                        scr_CurrIdx = selscr_idx;
                        Line_GetCurrLine_Start();
                        Refresh();
                        MyCaret_Updata();
                    }
                    else
                    {
                        Refresh();
                        MyCaret_Updata();
                    }
                }
                Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                Caret_Old_X = Caret_X;
            }
        }
        // 移动到下一行开头 CtrlEnd
        private void Key_MoveTo_NextLineHome()
        {
            // Moves to the start of the next line through Line_GetNextLine_Start; it also runs at
            // index 0.
            this.Caret_IsEnd = false;
            if (scr_CurrIdx >= 0)
            {
                int selscr_idx = Line_GetSelscrStart_Next();
                if (selscr_idx > 0)
                {
                    // When the caret is after a character and the character before selscr_idx is a
                    // newline, selscr_idx steps back one onto that newline before use.
                    if (caret_OurRange && Text[selscr_idx - 1] == '\n')
                    {
                        selscr_idx--;
                    }
                }
                caret_OurRange = false;
                if (shiftKeepDown && selectStart == -1)
                {
                    selectStart = scr_CurrIdx;
                }
                // Line_GetNextLine_Start moves scr_CurrIdx; the selection end and Caret_Line are
                // both read from its result.
                Line_GetNextLine_Start();
                if (shiftKeepDown)
                {
                    if (selectStart >= 0 && selectEnd == -1)
                    {
                        selectEnd = scr_CurrIdx;
                    }
                    Set_SelectString();
                }
                else
                {
                    if (!shiftKeepDown && !string.IsNullOrEmpty(this.selectString))
                    {
                        this.Set_SelectString();
                        scr_CurrIdx = selscr_idx;
                        Line_GetNextLine_Start();
                        MyCaret_Updata();
                    }
                    else
                    {
                        Refresh();
                        MyCaret_Updata();
                    }
                }
                Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                Caret_Old_X = Caret_X;
            }
        }
    }
}
