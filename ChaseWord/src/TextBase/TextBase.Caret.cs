namespace ChaseWord.TextBase
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    public partial class TextBase : Control
    {
        /// <summary>
        /// 测试鼠标点击位置。
        /// </summary>
        /// <param name="e"></param>
        private void Mouse_Find_CurrIdx(System.Drawing.Point e)
        {
            // With no laid-out lines the method returns without touching scr_CurrIdx or the caret
            // flags.
            if (Lst_LineInfo.Count > 0)
            {

                // -1 means no character has been picked yet; the in-line search below relies on it
                // to fall back to the range's last character when the point lies past every
                // character start.
                scr_CurrIdx = -1;
                //计算第1行的坐标
                int firstLine = 0, lastLine = 0, lineMaxY = 0;//需要判定的行的开始字
                // Both flags are recomputed from scratch, and only the past-the-right-edge branch
                // sets them again.
                caret_OurRange = false;
                Caret_IsEnd = false;

                for (int i1 = 0; i1 < Lst_LineInfo.Count; i1++)
                {
                    if (e.Y < Lst_LineInfo[i1].y)
                    {
                        // A point above the first line takes the first line, but the search range
                        // then runs on to Scr_End instead of that line's last character.
                        if (i1 > 0)
                        {
                            firstLine = Lst_LineInfo[i1 - 1].firstCharIdx;
                            lastLine = Lst_LineInfo[i1 - 1].lastCharIdx;
                        }
                        else
                        {
                            firstLine = Lst_LineInfo[i1].firstCharIdx;
                            lastLine = Scr_End; //显示区最后一个，需要把这一行现实完。
                        }
                        // lineMaxY stays 0 when no line starts below the point, so the check that
                        // follows sends any point with a positive Y to the last visible line.
                        lineMaxY = Lst_LineInfo[i1].y;
                        break;
                    }
                }
                if (e.Y > lineMaxY)
                {
                    firstLine = Lst_LineInfo[Lst_LineInfo.Count - 1].firstCharIdx;
                    lastLine = Scr_End; //显示区最后一个，需要把这一行现实完。
                }
                // WidthEnd is the right edge of the range's last character; for a low surrogate
                // the width is read from the entry before it, the high surrogate of the same pair.
                int WidthEnd = Lst_CharInfo_Text[lastLine].idx_PosX + Lst_CharInfo_Text[lastLine].width;
                if (Lst_CharInfo_Text[lastLine].byteInfo == (int)Cbyte.LowSur)
                {
                    WidthEnd = Lst_CharInfo_Text[lastLine].idx_PosX + Lst_CharInfo_Text[lastLine - 1].width;
                }
                // A point left of the line's start X puts the caret before the first character of
                // the range.
                if (e.X < Lst_LineInfo[(int)Lst_CharInfo_Text[firstLine].line].x)
                {
                    scr_CurrIdx = firstLine;
                    return;
                }
                else if (e.X > WidthEnd)
                {
                    // Past the right edge the caret is tied to the last character and drawn after
                    // it, except on a newline, where it is drawn before the '\n' instead.
                    caret_OurRange = true;
                    scr_CurrIdx = lastLine;
                    if (Text[scr_CurrIdx] == '\n')
                    {
                        caret_OurRange = false;
                    }

                    // Caret_IsEnd marks the last character of the whole text.
                    if ((scr_CurrIdx + 1) == Text.Length)
                    {
                        Caret_IsEnd = true;
                    }

                    //当最后一个字符是换行的时候，光标移动问题，把光标位置移到最后一位。
                    if (Caret_IsEnd == false && scr_CurrIdx > 0
                        && scr_CurrIdx + 1 > Text.Length)
                    {
                        // Only reached when the index is at or beyond Text.Length; stepping back
                        // puts it on a real character.
                        scr_CurrIdx--;
                    }
                    return;
                }
                else
                {
                    // Walks the range until the first character whose left edge is right of the
                    // point, then picks that character or the one before, depending on which half
                    // of the gap between their left edges holds the point. Example: left edges 10
                    // and 30 give a midpoint of 20, so X = 25 picks i and X = 15 picks i - 1.
                    for (int i = firstLine; i <= lastLine; i++)
                    {
                        if (e.X < Lst_CharInfo_Text[i].idx_PosX)
                        {
                            if (i > 0)
                            {

                                float minWidthX = (Lst_CharInfo_Text[i].idx_PosX - Lst_CharInfo_Text[(int)(i - 1)].idx_PosX);
                                minWidthX = Lst_CharInfo_Text[i - 1].idx_PosX + minWidthX / 2f;
                                if (minWidthX < e.X)
                                {
                                    scr_CurrIdx = i;
                                    break;
                                }
                                else
                                {
                                    if (i - 1 >= 0)
                                    {
                                        scr_CurrIdx = i - 1;
                                        break;
                                    }
                                    else
                                    {
                                        scr_CurrIdx = i;
                                        break;
                                    }
                                }
                            }
                            else
                            {

                                // For the text's first character the gap is measured from
                                // MarginLeft, as there is no previous character.
                                float minWidthX = (Lst_CharInfo_Text[i].idx_PosX - MarginLeft);
                                minWidthX = MarginLeft + minWidthX / 2f;
                                if (minWidthX > e.X)
                                {
                                    scr_CurrIdx = firstLine;
                                    if (scr_CurrIdx < 0)
                                    {
                                        scr_CurrIdx = 0;
                                        break;
                                    }
                                    break;
                                }
                                else
                                {
                                    scr_CurrIdx = i;
                                    break;
                                }
                            }
                        }

                    }
                    // No character starts right of the point, so the point lies over the last
                    // character of the range; an index outside the text falls back to the first
                    // visible character.
                    if (scr_CurrIdx < 0)
                    {//位置已经最后。
                        scr_CurrIdx = lastLine;
                        if (lastLine < 0 || lastLine >= Text.Length)
                        {
                            scr_CurrIdx = Lst_LineInfo[0].firstCharIdx;
                        }
                    }
                    // A low surrogate is never a caret position; the caret moves onto the high
                    // surrogate of the pair.
                    if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == (int)Cbyte.LowSur && scr_CurrIdx > 0)
                    {
                        scr_CurrIdx--;
                    }
                }
            }
        }

        /// <summary>
        /// 上下按键的时候，计算光标到哪儿了。
        /// </summary>
        private void MyCaret_Calc()
        {
            bool findOk = false;
            Caret_IsEnd = false;
            // Caret_Line must already hold the target line, set by the Up/Down handlers before the
            // call; the scan starts at that line's first character and compares against
            // Caret_Old_X.
            int firstLine = Lst_LineInfo[Caret_Line].firstCharIdx;
            // At the first or last character of the text the remembered X is reset to that
            // character's left edge.
            if (scr_CurrIdx == 0 || scr_CurrIdx == Text.Length - 1)
            {
                Caret_Old_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX;
            }
            for (int i = firstLine; i < Text.Length; i++)
            {
                // Hidden characters are stepped over, so only visible ones can take the caret.
                while (Lst_CharInfo_Text[i].hide == true)
                {
                    i++;
                }
                // On the target line, the first character whose right edge plus half of its extra
                // spacing (ins + attIns) passes Caret_Old_X becomes the candidate.
                if (Lst_CharInfo_Text[i].line == Caret_Line)
                {
                    //判断是不是有控制字符属性，用以光标移动。
                    if (Lst_CharInfo_Text[i].idx_PosX + Lst_CharInfo_Text[i].width + (Lst_CharInfo_Text[i].ins + Lst_CharInfo_Text[i].attIns) / 2 > Caret_Old_X)
                    {
                        #region 按键上下光标位置
                        // Between the candidate and the next character, the one whose left edge is
                        // nearer Caret_Old_X wins, unless the candidate ends its line. Example:
                        // Caret_Old_X = 52, candidate left edge 50, next left edge 60; 2 is not
                        // more than 8, so the candidate is kept.
                        if (i != Lst_LineInfo[Lst_CharInfo_Text[i].line].lastCharIdx &&
                            i + 1 < Lst_CharInfo_Text.Count() - 1 &&
                            Caret_Old_X - Lst_CharInfo_Text[i].idx_PosX >
                           Lst_CharInfo_Text[i + 1].idx_PosX - Caret_Old_X)
                        {
                            scr_CurrIdx = (i + 1);
                        }
                        else
                        {
                            scr_CurrIdx = i; //第一个字符为横屏第一个。
                        }
                        findOk = true;
                        break;
                        #endregion
                    }
                    else
                    {
                        // The remembered X lies further right, so scanning goes on; a
                        // low-surrogate index moves back to its high surrogate meanwhile.
                        if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == (int)Cbyte.LowSur)
                        {
                            scr_CurrIdx--;
                        }
                        continue;
                    }
                }
                else
                {
                    //位置已经最后,上一行到达最后了。
                    if (Lst_CharInfo_Text[scr_CurrIdx].line == Caret_Line)
                    {
                        // The scan has left the target line, so the remembered X lies past its
                        // end. If the index was already on this line, the caret goes to the
                        // character before the one that left the line; otherwise it goes to the
                        // line's stored last character.
                        scr_CurrIdx = (i - 1);
                    }
                    else
                    {
                        scr_CurrIdx = Lst_LineInfo[Caret_Line].lastCharIdx;
                    }
                    findOk = true;
                    break;
                }
            }


            // When the scan ran off the end of the text, the index is clamped into the visible
            // range Scr_Start..Scr_End.
            if (!findOk)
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

            // Caret_IsEnd was cleared at the start and is set again only for the text's last
            // character.
            if ((scr_CurrIdx + 1) == Text.Length)
            {
                Caret_IsEnd = true;
            }

        }

        /// <summary>
        /// 更新光标位置
        /// </summary>
        public void MyCaret_Updata()
        {
            //回退的时候
            if (scr_CurrIdx < 0)//不存在这样的字符。
            {
                // Negative indexes are clamped to 0 before any lookup.
                scr_CurrIdx = 0;
            }
            // With empty text this block is skipped and the margin defaults at the end apply.
            if (scr_CurrIdx < Text.Length)
            {
                // Characters whose line is -1 go to the else branch, which moves the caret to
                // Scr_End.
                if (Lst_LineInfo.Count > 0 && Lst_CharInfo_Text[scr_CurrIdx].line != -1)
                {
                    // A caret drawn after its character sits at that character's right edge, plus
                    // its ins and attIns spacing.
                    if (Caret_IsEnd || caret_OurRange)//不存在这样的字符。
                    {
                        // Two cases draw it before the character instead: the index is the
                        // selection's lower end but not the last on its line, or it is the first
                        // character of its line.
                        if ((scr_CurrIdx == Math.Min(selectStart, selectEnd) &&
                            scr_CurrIdx != Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].lastCharIdx) || //开始选择的最后字符不是最后一行。
                            scr_CurrIdx == Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx)//每行的最后一个字符
                        {
                            if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == (int)Cbyte.LowSur)
                            {
                                // For a low surrogate the pair's position is read from the high
                                // surrogate one entry earlier.
                                Caret_X = Lst_CharInfo_Text[(int)(scr_CurrIdx - 1)].idx_PosX - Caret_Width; //大SM的时候，坐在后一位
                            }
                            else
                            {
                                Caret_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX - Caret_Width; //光标显示在这个字符上。
                            }
                        }
                        else
                        {
                            if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == (int)Cbyte.LowSur)
                            {//大SM的时候，坐在后一位
                                // The low surrogate's own X is combined with the width and spacing
                                // stored on the high surrogate before it.
                                Caret_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX + Lst_CharInfo_Text[(int)(scr_CurrIdx - 1)].width +
                                          Lst_CharInfo_Text[(int)(scr_CurrIdx - 1)].ins + Lst_CharInfo_Text[scr_CurrIdx - 1].attIns;
                            }
                            else
                            {
                                // The walk goes back to the nearest visible character and places
                                // the caret at its right edge.
                                int yy = scr_CurrIdx;
                                while (Lst_CharInfo_Text[yy].hide == true)
                                {
                                    yy--;
                                }
                                Caret_X = Lst_CharInfo_Text[yy].idx_PosX + Lst_CharInfo_Text[yy].width +
                                          Lst_CharInfo_Text[yy].ins + Lst_CharInfo_Text[yy].attIns;
                            }
                        }
                    }
                    else
                    {
                        // A caret drawn before its character normally sits Caret_Width left of the
                        // left edge, but a hidden character not at line start puts it halfway into
                        // the spacing. Example: X 100, ins + attIns 6 and Caret_Width 2 give 100 -
                        // 8 / 2 = 96.
                        if (scr_CurrIdx != Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx
                            && Lst_CharInfo_Text[scr_CurrIdx].hide == true)
                        {
                            Caret_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX - (Lst_CharInfo_Text[scr_CurrIdx].ins +
                                Lst_CharInfo_Text[scr_CurrIdx].attIns + Caret_Width) / 2; //光标显示在这个字符上。
                        }
                        else
                        {
                            Caret_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX - Caret_Width; //光标显示在这个字符上。
                        }
                    }


                    //光标处于换行字符左侧
                    if (scr_CurrIdx > 0 && caret_OurRange &&
                        Text[scr_CurrIdx] == '\n' && Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx !=
                        Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].lastCharIdx)
                    {
                        // With caret_OurRange on a newline that is not alone on its line, height,
                        // Y and line are taken from the character before it.
                        Caret_Height = Lst_CharInfo_Text[scr_CurrIdx - 1].height;
                        Caret_Y = Lst_CharInfo_Text[scr_CurrIdx - 1].idx_PosY;
                        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx - 1].line;
                    }
                    else if (scr_CurrIdx > 0 && !Caret_IsEnd && !caret_OurRange && Text[scr_CurrIdx - 1] != '\n' &&
                        scr_CurrIdx != Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx)
                    {
                        // A caret before a mid-line character that does not follow a newline takes
                        // its height, Y and line from the previous character, the one it visually
                        // touches.
                        Caret_Height = Lst_CharInfo_Text[scr_CurrIdx - 1].height;
                        Caret_Y = Lst_CharInfo_Text[scr_CurrIdx - 1].idx_PosY;
                        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx - 1].line;
                    }
                    else if (scr_CurrIdx > 0 && Text[scr_CurrIdx] == '\n' && Text[scr_CurrIdx - 1] != '\n' &&
                        scr_CurrIdx == Text.Length -1 )
                    {//最后一个字符为换行字符，光标止于换行前。
                        // A final newline that follows other text puts the caret on the previous
                        // character's line.
                        Caret_Height = Lst_CharInfo_Text[scr_CurrIdx - 1].height;
                        Caret_Y = Lst_CharInfo_Text[scr_CurrIdx - 1].idx_PosY;
                        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx - 1].line;
                    }
                    else
                    {
                        // In every other case the character itself gives height, Y and line.
                        Caret_Height = Lst_CharInfo_Text[scr_CurrIdx].height;
                        Caret_Y = Lst_CharInfo_Text[scr_CurrIdx].idx_PosY;
                        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                    }
                }
                else
                {
                    // Without layout for the index the caret falls back to the last visible
                    // character; Caret_X keeps its previous value here.
                    scr_CurrIdx = Scr_End;
                    Caret_Height = Lst_CharInfo_Text[scr_CurrIdx].height;
                    Caret_Y = Lst_CharInfo_Text[scr_CurrIdx].idx_PosY;
                    Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                }
                // Unless the caret is drawn after its character, the index is moved forward past
                // hidden characters; the pixel position computed above is not redone.
                while (Lst_CharInfo_Text[scr_CurrIdx].hide == true && caret_OurRange == false)
                {
                    //向后查找字符，直到找到显示市字符。
                    scr_CurrIdx++;
                }
            }

            // Empty text gets a caret one font height tall at the top-left margin.
            if (Text.Length == 0)
            {
                Caret_X = MarginLeft;
                Caret_Y = MarginTop;
                Caret_Height = Font.Height;
            }
            ShowMyCaret();
        }

        private void ShowMyCaret()
        {
            // A Win32 caret's size is fixed when it is created, so it is hidden, destroyed and
            // created again with the current Caret_Width and Caret_Height before being moved;
            // IntPtr.Zero as the bitmap gives a solid caret.
            HideCaret(Handle);
            DestroyCaret();
            CreateCaret(Handle, IntPtr.Zero, Caret_Width, Caret_Height);
            SetCaretPos(Caret_X, Caret_Y);
            ShowCaret(Handle);
        }

        public void MyCaretHide()
        {
            // Hides and destroys the caret without creating a new one; the next ShowMyCaret call
            // brings it back.
            HideCaret(Handle);
            DestroyCaret();
        }

        private void KeyEventPress(int choice)
        {
            // Navigation keys do nothing on empty text, and codes not listed are ignored.
            if (Text.Length > 0)
            {
                switch (choice)
                {
                    case ((int)EnumGetString.Home):
                        Key_MoveTo_LineHome();
                        break;
                    case ((int)EnumGetString.End):
                        Key_MoveTo_LineEnd();
                        break;
                    case ((int)EnumGetString.Left):
                        Key_MoveTo_Left();
                        break;
                    case ((int)EnumGetString.Right):
                        Key_MoveTo_Right();
                        break;
                    case ((int)EnumGetString.Up):
                        Key_MoveTo_LineUp();
                        break;
                    case ((int)EnumGetString.Down):
                        Key_MoveTo_Linedown();
                        break;
                    case ((int)EnumGetString.PageUp):
                        Line_PageUp();
                        break;
                    case ((int)EnumGetString.PageDown):
                        Line_PageDown();
                        break;
                    case ((int)EnumGetString.Ctrl_Home):
                        Line_MoveTo_Start();
                        break;
                    case ((int)EnumGetString.Ctrl_End):
                        Line_MoveTo_End();
                        break;
                    default: break;
                }
            }
        }
        /// <summary>
        /// home键/快捷键，回到显示区开头。
        /// </summary>
        private void Key_MoveTo_LineHome()
        {
            Caret_IsEnd = false;
            // The returned index is used only when a selection exists and shift is up; it is then
            // where the caret goes once the selection collapses.
            int selscrStart_Forward = Line_GetSelscrStart_Prv();
            if (shiftKeepDown)
            {//摁住shift
                // The anchor is set only on the first shift move; when the caret was drawn after
                // its character, the anchor is the next index, the gap the caret actually marks.
                if (selectStart == -1)
                {
                    selectStart = scr_CurrIdx;
                    if (caret_OurRange)
                    {
                        selectStart++;
                    }
                }

            }
            caret_OurRange = false;
            if (Lst_LineInfo.Count > 0)
            {
                // Home goes to the first visible character of the caret's line.
                scr_CurrIdx = Lst_LineInfo[Caret_Line].firstCharIdx;
                while (Lst_CharInfo_Text[scr_CurrIdx].hide == true)
                {
                    scr_CurrIdx++;
                }
            }

            if (shiftKeepDown)
            {
                // selectEnd is filled in only for a new selection; once set, this method leaves it
                // as is.
                if (selectStart >= 0 && selectEnd == -1)
                {
                    selectEnd = scr_CurrIdx;
                }
                Set_SelectString();
            }
            //得到开始选择的字符串。
            else if (shiftKeepDown == false && !String.IsNullOrEmpty(selectString))
            {
                //选择完的就不移动光标了。

                Set_SelectString();
                // Collapsing a selection without shift moves the caret to the saved index and
                // scrolls it into view with Line_MoveTo_Idx when it lies outside
                // Scr_Start..Scr_End. The caret then goes to the first visible character of that
                // line.
                scr_CurrIdx = selscrStart_Forward;
                if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End)
                {//当鼠标滚轮滚动的太远，则移动光标到开始，进而滚动屏返回。
                    Line_MoveTo_Idx(scr_CurrIdx);
                }
                scr_CurrIdx = Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx;

                while (Lst_CharInfo_Text[scr_CurrIdx].hide == true && scr_CurrIdx + 1 < Text.Length)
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
            // Caret_Line and Caret_Old_X are recorded so a following Up or Down keeps this
            // horizontal position.
            Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            Caret_Old_X = Caret_X;
        }
        /// <summary>
        /// end键，回到显示区末尾
        /// </summary>
        private void Key_MoveTo_LineEnd()
        {
            Caret_IsEnd = false;
            // End ties the caret to the line's last character and draws it after that character;
            // on a newline it is drawn before the '\n' instead.
            caret_OurRange = true;
            int selscrStart_Forward = Line_GetSelscrStart_Next();
            if (shiftKeepDown)
            {//摁住shift
                if (selectStart == -1)
                {
                    selectStart = scr_CurrIdx;
                }

            }

            if (Lst_LineInfo.Count() > Caret_Line)
            {
                scr_CurrIdx = Lst_LineInfo[Caret_Line].lastCharIdx;
                if (Text[scr_CurrIdx] == '\n')
                {
                    caret_OurRange = false;
                }

                // Caret_IsEnd is set when the line's last character is also the text's last.
                if (scr_CurrIdx + 1 >= Text.Length)
                {
                    Caret_IsEnd = true;
                }
                if (scr_CurrIdx < 0)
                {
                    scr_CurrIdx = 0;
                }
            }
            if (shiftKeepDown && selectStart >= 0)
            {
                if (selectEnd == -1)
                {
                    // selectEnd is one past the last character, an exclusive end that includes the
                    // character the caret is drawn after.
                    selectEnd = scr_CurrIdx + 1;
                }
                else
                {
                    // An existing end is cleared and moved; if it meets selectStart the selection
                    // is empty, so all selection state is reset, the control redrawn and the caret
                    // placed at once.
                    Clear_SelectString(false);
                    selectEnd = scr_CurrIdx + 1;
                    if (selectEnd == selectStart)//说明选择尾部顶到了头。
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
                Set_SelectString();
            }//得到开始选择的字符串。
            else if (shiftKeepDown == false && !String.IsNullOrEmpty(selectString))
            {
                //选择完的就不移动光标了。

                Set_SelectString();
                // When a selection collapses, an off-screen index is scrolled into view, otherwise
                // the caret moves to its line's last character. caret_OurRange and Caret_IsEnd
                // then follow the same newline and text-end rules as above.
                scr_CurrIdx = selscrStart_Forward;
                if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End)
                {//当鼠标滚轮滚动的太远，则移动光标到开始，进而滚动屏返回。
                    Line_MoveTo_Idx(scr_CurrIdx);
                }
                else
                {
                    scr_CurrIdx = Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].lastCharIdx;
                }
                if (Text[scr_CurrIdx] == '\n')
                {
                    caret_OurRange = false;
                }
                else
                {
                    caret_OurRange = true;
                }
                if ((scr_CurrIdx + 1) >= Text.Length)
                {
                    Caret_IsEnd = true;
                }
                MyCaret_Updata();
            }
            else
            {
                MyCaret_Updata();
            }
            Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            Caret_Old_X = Caret_X;
        }

        /// <summary>
        /// 左箭头按一下，光标向前移动一个字符位置。
        /// </summary>
        private void Key_MoveTo_Left()
        {
            Caret_IsEnd = false;
            // Saved for collapsing an existing selection, as in Home.
            int selscrStart_Forward = Line_GetSelscrStart_Prv();
            if (shiftKeepDown)
            {//摁住shift
                if (selectStart == -1)
                {
                    selectStart = scr_CurrIdx;
                    // When the caret was drawn after its character, anchor and caret move one
                    // index right and caret_OurRange is cleared. The same gap is then addressed as
                    // before index + 1, so the decrement below works the same way.
                    if (caret_OurRange && selectStart + 1 < Text.Length - 1)
                    {
                        selectStart++;
                        scr_CurrIdx++;
                        caret_OurRange = false;
                    }
                }
            }

            if (Lst_LineInfo.Count > 0)
            {
                if (scr_CurrIdx > 0)
                {
                    // With caret_OurRange set the caret sits after scr_CurrIdx, so moving left
                    // only means drawing it before that same character and the index stays.
                    // Example: after index 3 becomes before index 3.
                    if (caret_OurRange == false)
                    {
                        scr_CurrIdx--;
                    }

                    // Landing on a low surrogate steps on to its high surrogate, so a pair is
                    // crossed in one press.
                    if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == (int)Cbyte.LowSur)
                    {//大SM的时候，坐在后一位
                        scr_CurrIdx--;
                    }
                    //当前位置是不可见字符，继续往前。
                    while (Lst_CharInfo_Text[scr_CurrIdx].hide == true && scr_CurrIdx - 1 >= 0)
                    {
                        scr_CurrIdx--;
                    }

                    // Moving above the first visible character scrolls up one line and puts the
                    // caret on the last character of the new top line.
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
                Set_SelectString();
            }
            else if (shiftKeepDown == false && !String.IsNullOrEmpty(selectString))
            {
                Set_SelectString(); //又放弃。你选择的字符串直接清掉真是用户体验。
                                    //选择完的就不移动光标了。
                scr_CurrIdx = selscrStart_Forward;
                //用户选择完文字，双击了滑鼠。因为起始点在显示区域之外。
                if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End)
                {
                    // The selection collapses to the saved index, which is scrolled into view when
                    // it lies outside Scr_Start..Scr_End.
                    Line_MoveTo_Idx(scr_CurrIdx);
                }

                MyCaret_Updata();
            }
            else
            {
                MyCaret_Updata();
            }

            // caret_OurRange is cleared last so it does not carry into later moves; Caret_Old_X
            // takes the new X for Up/Down.
            Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            caret_OurRange = false;
            Caret_Old_X = Caret_X;
        }
        private void Key_MoveTo_Right()
        {
            if (Lst_LineInfo.Count > 0)
            {
                // Saved for collapsing an existing selection.
                int selscrStart_Forward = Line_GetSelscrStart_Next();
                if (shiftKeepDown)
                {//摁住shift
                    if (selectStart == -1)
                    {
                        selectStart = scr_CurrIdx;//下一个字符开始。
                        if (caret_OurRange)
                        {//这时候当前字符已经右选择了。
                            selectStart++;
                            scr_CurrIdx++;
                        }
                    }
                }
                // From here on this move treats the caret as sitting before its character; the
                // index advance above keeps the same gap.
                caret_OurRange = false;

                // Below the last character, the index steps right, over hidden characters and past
                // the low half of a surrogate pair. Overshooting the text end steps back onto the
                // last visible character.
                if ((scr_CurrIdx + 1) < Text.Length)
                {
                    scr_CurrIdx++;
                    while (Lst_CharInfo_Text[scr_CurrIdx].hide == true && scr_CurrIdx + 1 < Text.Length)
                    {
                        scr_CurrIdx++;
                    }
                    if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == (int)Cbyte.LowSur)
                    {
                        scr_CurrIdx++;
                    }
                    if (scr_CurrIdx > Text.Length - 1)
                    {
                        scr_CurrIdx--;
                        while (Lst_CharInfo_Text[scr_CurrIdx].hide == true && scr_CurrIdx - 1 >= 0)
                        {
                            scr_CurrIdx--;
                        }
                    }
                    // Passing Scr_End scrolls down one line and puts the caret on the first
                    // character of the new bottom line.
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
                    // At the last character the caret is pinned to Scr_End and marked as the text
                    // end.
                    scr_CurrIdx = Scr_End;
                    Caret_IsEnd = true;
                }
                if (shiftKeepDown)
                {
                    if (selectStart >= 0 && selectEnd == -1)
                    {
                        selectEnd = scr_CurrIdx;
                    }
                    Set_SelectString();
                }
                else if (shiftKeepDown == false && !String.IsNullOrEmpty(selectString))
                {
                    //选择完的就不移动光标了。
                    Set_SelectString();
                    scr_CurrIdx = selscrStart_Forward;

                    if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End)
                    {//当鼠标滚轮滚动的太远，则移动光标到开始，进而滚动屏返回。
                        Line_MoveTo_Idx(scr_CurrIdx);
                    }
                    else if (scr_CurrIdx == Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx)
                    {
                        // caret_OurRange is set at a line's first character; MyCaret_Updata's
                        // caret-after branch still draws the caret before a line's first
                        // character.
                        caret_OurRange = true;
                    }
                    MyCaret_Updata();
                }
                else
                {
                    MyCaret_Updata();
                }
                Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            }
            Caret_Old_X = Caret_X;
        }
        /// <summary>
        /// 向上箭头，向上移动一行。
        /// </summary>
        private void Key_MoveTo_LineUp()
        {
            Caret_IsEnd = false;

            if (shiftKeepDown)
            {//摁住shift

                if (selectStart == -1)
                {
                    selectStart = scr_CurrIdx;
                    // Same anchor rule as Left: a caret drawn after its character shifts anchor
                    // and index one right.
                    if (caret_OurRange && selectStart + 1 < Text.Length - 1)
                    {
                        selectStart++;
                        scr_CurrIdx++;
                        caret_OurRange = false;
                    }
                }
            }
            else
            {
                // Without shift, an existing selection first moves the caret to its lower end;
                // equal ends, such as both -1, leave the caret where it is.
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

            if (Caret_Line >= 0 && Lst_LineInfo.Count > 0)
            {
                if (Lst_LineInfo.Count > Caret_Line)
                {

                    //存在选择结束后光标不动。
                    if ((!shiftKeepDown && String.IsNullOrEmpty(selectString)) || shiftKeepDown)
                    {
                        // The move runs only without a selection or with shift held. On the top
                        // visible line the view scrolls up one line and Caret_Line stays 0, as
                        // line indexes count from the first visible line; otherwise Caret_Line
                        // goes up by one.
                        if (Caret_Line == 0)
                        {
                            Line_MoveUp_One(true);
                        }
                        else
                        {
                            if (Caret_Line > 0)
                            {
                                Caret_Line--;//选择的时候光标到了任一第一行，到达0。0-1。
                            }
                        }



                        #region 当按键上下的时候，需要记录X轴的间距，横坐标的大小。

                        //再往前找到应该显示的字符。如果后移动这章代码去掉才能正常显示回车。
                        while (Lst_CharInfo_Text[scr_CurrIdx].hide == true && scr_CurrIdx - 1 >= 0)
                        {
                            // The index moves back off hidden characters before MyCaret_Calc picks
                            // the column on the new line. Caret_Old_X is not changed here, so
                            // repeated presses keep aiming at the same X.
                            scr_CurrIdx--;
                        }

                        MyCaret_Calc();
                        #endregion
                    }

                }
            }

            if (shiftKeepDown)
            {
                if (selectStart >= 0 && selectEnd == -1)
                {
                    // A new selection gets its end; the method returns after Set_SelectString
                    // without calling MyCaret_Updata.
                    selectEnd = scr_CurrIdx;
                    caret_OurRange = false;
                }
                Set_SelectString();
                return;
            }

            if (shiftKeepDown == false && (!String.IsNullOrEmpty(selectString)))
            {
                //选择完的光标无法移动
                Set_SelectString();
                caret_OurRange = false;
                // When the selection collapses, the caret stays at its lower end, chosen above,
                // and is scrolled into view if needed.
                if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End)
                {//当鼠标滚轮滚动的太远，则移动光标到开始，进而滚动屏返回。
                    Line_MoveTo_Idx(scr_CurrIdx);
                }
                MyCaret_Updata();
            }
            else
            {
                MyCaret_Updata();
            }
        }
        private void Key_MoveTo_Linedown()
        {
            if (shiftKeepDown)
            {//摁住shift
                if (selectStart == -1)
                {
                    selectStart = scr_CurrIdx;
                    // Same anchor rule as Up, except the caret index itself is not advanced.
                    if (caret_OurRange && selectStart + 1 < Text.Length - 1)
                    {
                        selectStart++;
                    }
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(selectString))
                {
                    // Without shift, an existing selection moves the caret to its upper end.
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
                    //解决与哪一行，选择终点第一个字符是另一行。自固定的bug
                    int tmp = scr_CurrIdx;
                    // When the caret is drawn after a character, the end index may be the first
                    // character of the next line, so the line is taken from the nearest visible
                    // character before it.
                    while (tmp > 0 && Lst_CharInfo_Text[tmp - 1].hide == true)
                    {
                        tmp--;
                    }
                    if (tmp > 0 && Lst_CharInfo_Text[tmp - 1].line != -1 && caret_OurRange == true)
                    {
                        Caret_Line = Lst_CharInfo_Text[tmp - 1].line;
                    }
                }
            }

            if (Caret_Line >= 0)
            {
                // Above the bottom visible line, Caret_Line goes down by one when there is no
                // selection or shift is held.
                if (Caret_Line < Lst_LineInfo.Count - 1)
                {
                    if ((!shiftKeepDown && string.IsNullOrEmpty(selectString)) || shiftKeepDown)
                    {
                        Caret_Line++;
                    }

                    // Reaching the last visible line while the text ends on screen points the
                    // index at Scr_End before MyCaret_Calc runs; MyCaret_Calc clears Caret_IsEnd
                    // and sets it again itself.
                    if (Caret_Line == Lst_LineInfo.Count - 1 && Scr_End + 1 >= Text.Length)
                    {
                        Caret_IsEnd = true;
                        scr_CurrIdx = Scr_End;
                    }
                    MyCaret_Calc();

                    //光标移动后判断是不是一个非显示的字符。不是则周期后查找。
                    while (Lst_CharInfo_Text[scr_CurrIdx].hide == true && scr_CurrIdx + 1 < Text.Length)
                    {
                        // After the column pick, the index moves forward off hidden characters.
                        scr_CurrIdx++;
                    }
                }
                else
                {
                    // On the bottom visible line, the caret goes to Scr_End if the text ends on
                    // screen; otherwise the view scrolls down one line when no selection blocks
                    // it.
                    if (Scr_End + 1 >= Text.Length) //点击滚动到最后一行。
                    {
                        Caret_IsEnd = true;
                        scr_CurrIdx = Scr_End;
                    }
                    else
                    {
                        if (((!shiftKeepDown && String.IsNullOrEmpty(selectString)) || shiftKeepDown))//没有选择状态下可以移动。
                        {
                            Line_MoveDown_One();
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
                else if (caret_OurRange)
                {//进位
                    // While extending a selection, a caret drawn after its character moves to the
                    // last character of Caret_Line.
                    scr_CurrIdx = Lst_LineInfo[Caret_Line].lastCharIdx;
                }
                Set_SelectString();
                return;
            }

            if (shiftKeepDown == false && (!String.IsNullOrEmpty(selectString)))
            {
                //选择完的光标无法移动
                Set_SelectString();
                // Without shift, the selection is handled by Set_SelectString and the caret is
                // drawn at the index chosen above.
                MyCaret_Updata();
            }
            else
            {
                MyCaret_Updata();
            }
        }



        /// <summary>
        /// 按pageup p按下去。显示前面一屏。
        /// </summary>
        private void Line_PageUp()
        {
            if (Lst_CharInfo_Text.Count > 0 && Scr_Start >= 0)
            {
                // The caret's pixel position is kept; after the view changes, Mouse_Find_CurrIdx
                // maps the same spot to a character on the new page.
                Point point = new Point((int)Lst_CharInfo_Text[scr_CurrIdx].idx_PosX, (int)Lst_CharInfo_Text[scr_CurrIdx].idx_PosY);

                if (shiftKeepDown)
                {//摁住shift
                    if (selectStart == -1)
                    {
                        // Same anchor rule as Left: a caret drawn after its character shifts
                        // anchor and index one right.
                        selectStart = scr_CurrIdx;
                        if (caret_OurRange && selectStart + 1 < Text.Length - 1)
                        {
                            selectStart++;
                            scr_CurrIdx++;
                            caret_OurRange = false;
                        }
                    }
                }
                if (Scr_Start > 0)//存在着上一屏。
                {
                    // This local Caret_Y hides the field of the same name; it is the running sum
                    // of line heights from the top margin.
                    int Caret_Y = this.MarginTop;

                    //初始化改文本显示需要多少行
                    if (!String.IsNullOrEmpty(selectString))
                    {
                        // With a selection the sum starts two lines down (the measured height of
                        // '字' times LineSpace), so two fewer lines fit on the page being moved
                        // back over.
                        Graphics g = this.CreateGraphics();
                        SizeF sz = TextRenderer.MeasureText(g, "字", this.Fnt_Edit, new Size(max, max),
                                                    TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding);
                        g.Dispose();
                        Caret_Y += (int)((sz.Height) * LineSpace) * 2;
                    }

                    // SrcWidth is the height available for lines below the top margin.
                    int SrcWidth = this.Height - MarginTop;


                    while (Caret_Y < SrcWidth)
                    {
                        // Each pass clears the current layout, rebuilds Lst_LineInfo through
                        // Line_Find_NewCurr and Line_FindStartLine from the recorded start, then
                        // walks those lines from last to first adding their heights.
                        int markScr_Start = Scr_Start;
                        Line_Info_Clear(Scr_Start, Scr_End);
                        Lst_LineInfo.Clear();//准备计算下一页数置应该显示有几行。
                        Line_Find_NewCurr();
                        Line_FindStartLine(markScr_Start);
                        // No lines means nothing precedes the start, so the view and caret go to
                        // the beginning of the text.
                        if (Lst_LineInfo.Count == 0)
                        {
                            Scr_Start = 0;
                            scr_CurrIdx = 0;
                            break;
                        }
                        for (int j = Lst_LineInfo.Count - 1; j >= 0; j--)
                        {
                            #region 找到最合理的终点。
                            // When a line would push the sum past SrcWidth, the new start is the
                            // line just below it: lines after j + 1 are removed and Scr_Start
                            // takes the first character of line j + 1. Example: SrcWidth 100 with
                            // 90 used stops at a 20-high line, and the line after it becomes the
                            // top.
                            if (Caret_Y + Lst_LineInfo[j].maxheight > SrcWidth)
                            {
                                Caret_Y += (int)(Lst_LineInfo[j].maxheight * LineSpace);//从一行的高度不占用指定长度计算。这里是前面一行取值
                                if (j < Lst_LineInfo.Count - 1)
                                {//区分标记行的末尾，和记忆的最小一行的末尾。
                                    j = j + 1;
                                    Lst_LineInfo.RemoveRange(j + 1, Lst_LineInfo.Count() - j - 1);
                                    if (Lst_LineInfo.Count > 0)
                                    {
                                        Line_Info_Clear(Scr_Start, Scr_End);
                                        Scr_Start = Lst_LineInfo[Lst_LineInfo.Count - 1].firstCharIdx;//这一行的开始地方
                                        Lst_LineInfo.Clear();
                                        break;
                                    }
                                    else
                                    {
                                        Line_Info_Clear(Scr_Start, Scr_End);
                                        Scr_Start = markScr_Start;
                                        Lst_LineInfo.Clear();
                                        break;
                                    }
                                }
                                else
                                {//这个要显示的字符在下一屏的第一行。j == Lst_LineInfo.Count() - 1
                                    // If the last rebuilt line itself does not fit, Scr_Start
                                    // returns to its recorded value.
                                    Line_Info_Clear(Scr_Start, Scr_End);
                                    Scr_Start = markScr_Start;
                                    Lst_LineInfo.Clear();
                                    break;
                                }

                            }
                            #endregion
                            else
                            {
                                // The line fits, so its height times LineSpace is added and the
                                // walk goes on upward.
                                Caret_Y += (int)(Lst_LineInfo[j].maxheight * LineSpace);//从一行的高度不占用指定长度计算。这里是前面一行取值
                            }


                        }
                    }
                }
                else
                {//已经切上顶了。
                    // Already at the top: the view stays at 0 and the target point becomes the
                    // top-left margin, which Mouse_Find_CurrIdx maps to the first visible line.
                    if (scr_CurrIdx > 0)
                    {
                        //再往前找到应该显示的字符。
                        while (Lst_CharInfo_Text[scr_CurrIdx].hide == true && scr_CurrIdx + 1 < Text.Length)
                        {
                            scr_CurrIdx++;
                        }
                        Scr_Start = 0;
                        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                        point.X = (int)this.MarginLeft;
                        point.Y = (int)this.MarginTop;
                    }

                }

                // The visible lines are rebuilt from Scr_Start, and the saved point is then mapped
                // back to an index.
                Creat_Show_Line();
                if (Lst_LineInfo.Count() > 0)
                {
                    Refresh();
                    Mouse_Find_CurrIdx(point);
                }

                //如果shift按下鼠标滚轮滚动，选择的字符会丢失.
                if (shiftKeepDown)
                {
                    // Selection handling follows the arrow keys, but no MyCaret_Updata call
                    // follows here.
                    if (selectStart >= 0 && selectEnd == -1)
                    {
                        selectEnd = scr_CurrIdx;
                    }
                    Set_SelectString();
                }
                else if (shiftKeepDown == false && (!String.IsNullOrEmpty(selectString)))
                {
                    //选择完的光标无法重新计算。也不能刷新界面，内心需要显示选择
                    //选择完的就不移动光标了。
                    Set_SelectString();
                }
                Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            }
            else
            {
                if (Scr_Start == 0 && Lst_CharInfo_Text.Count > 0)
                {
                    //已经切上顶了。
                    while (Lst_CharInfo_Text[scr_CurrIdx].hide == true && scr_CurrIdx + 1 < Text.Length)
                    {
                        scr_CurrIdx++;
                    }
                    Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                    MyCaret_Updata();
                }
            }
        }
        /// <summary>
        /// 按pagedown ，向下移动一页。前后映衬当前字符。
        /// </summary>
        private void Line_PageDown()
        {
            if (Lst_CharInfo_Text.Count() > 0)
            {
                //需要把后一页在挪上来。
                //从新核算。

                Point point = new Point((int)Lst_CharInfo_Text[scr_CurrIdx].idx_PosX, (int)Lst_CharInfo_Text[scr_CurrIdx].idx_PosY);

                // Shift anchors the selection, stepping past a character the caret is drawn after;
                // the caret's pixel position, saved above, re-finds the character at that spot on
                // the next page.
                if (shiftKeepDown)
                {//摁住shift
                    if (selectStart == -1)
                    {
                        selectStart = scr_CurrIdx;//开始选择的地方，摁住并且已经走开了。
                        if (caret_OurRange && selectStart + 1 < Text.Length - 1)
                        {//到最后。
                            selectStart++;
                        }
                    }
                }

                // More text lies after the screen, so the next page starts right after Scr_End and
                // Line_AutoWarp lays out its lines.
                if (Scr_End + 1 < Text.Length)
                {
                    Caret_IsEnd = false;
                    Line_Info_Clear(Scr_Start, Scr_End);
                    Lst_LineInfo.Clear();
                    Scr_Start = Scr_End + 1;
                    Line_AutoWarp();//按到最后一行   下一屏还原每行的信息。
                }
                else
                {//已经切到底部了。
                    // Already at the bottom: the control's bottom-right corner is used as the
                    // point, which lies below and right of the laid-out text for
                    // Mouse_Find_CurrIdx.
                    Caret_IsEnd = true;
                    scr_CurrIdx = Scr_End;
                    point.X = Width;
                    point.Y = Height;
                }
                if (Lst_LineInfo.Count > 0)
                {
                    Refresh();
                    Mouse_Find_CurrIdx(point); //光标下全部。
                }



                //如果shift按下鼠标滚轮滚动，选择的字符会丢失.
                if (shiftKeepDown)
                {
                    if (selectStart >= 0 && selectEnd == -1)
                    {
                        selectEnd = scr_CurrIdx;
                    }
                    Set_SelectString();
                }
                else if (shiftKeepDown == false && (!String.IsNullOrEmpty(selectString)))
                {
                    //选择完的光标无法移动
                    Set_SelectString();
                }
                // Caret_Line follows the character chosen for the new page.
                Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            }
        }

        /// <summary>
        /// 光标移动到最前面.在键盘中的按键是ctrl+home，回到顶部。
        /// </summary>
        private void Line_MoveTo_Start()
        {
            if (Lst_CharInfo_Text.Count > 0)
            {
                if (shiftKeepDown)
                {//摁住shift

                    if (selectStart == -1)
                    {
                        // The anchor is taken before the layout is cleared and the caret jumps to
                        // the start.
                        selectStart = scr_CurrIdx;
                    }
                }
                // The layout is cleared and rebuilt from the start of the text with the caret on
                // its first visible character; Creat_Show_Line lays out the lines before
                // Caret_Line is read from them.
                Line_Info_Clear(Scr_Start, Scr_End);
                Lst_LineInfo.Clear();
                scr_CurrIdx = 0;   //设置游标位置

                while (Lst_CharInfo_Text[scr_CurrIdx].hide == true && scr_CurrIdx + 1 < Text.Length)
                {
                    scr_CurrIdx++;
                }

                Scr_Start = 0;
                Caret_IsEnd = false;
                Creat_Show_Line();
                Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                ReSet_ShowLine(); //重新画没行的起始映射。
            }
            // caret_OurRange is cleared even when the text has no characters.
            caret_OurRange = false;
        }
    }
}
