/*
 * Handles scrolling by whole lines, moving the caret between lines, and the editing keystrokes of
 * the TextBase control. The scroll methods move Scr_Start (the first shown character index),
 * rebuild Lst_LineInfo through Line_FindStartLine, Creat_Show_Line or a local layout loop, and
 * then place the caret from the per-character entries in Lst_CharInfo_Text, which is indexed in
 * step with Text. The edit methods follow a shared order: clear line info, trim the edit stack,
 * drop any selection, record the change in Lst_EditStack and advance sIdx, change Text and
 * Lst_CharInfo_Text together, reformat the affected lines, and count the edit in editCount.
 * EditAction sends key names to these handlers, then calls Line_Updata and redraws; once editCount
 * reaches maxReplaceCount the whole text is refreshed. The selection fields and caret_OurRange are
 * read and reset across all of these paths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ChaseWord.TextBase;

public partial
class TextBase
: Control
{
    /// <summary>
    /// Scrolls so the end of the text fills the view and puts the caret on the last entry.
    /// Scr_Start begins at the last index, backs over trailing empty lines, then lines are laid out
    /// upward and their heights are added until the view height is used up.
    /// </summary>
    private                     void     Line_MoveTo_End()
    {
        if (Lst_CharInfo_Text.Count > 0)
        {
            // startLen grows as line heights are counted. The outer loop ends once it reaches
            // endLen, the usable height.
            int startLen  = MarginTop;
            int endLen    = Height - MarginTop;

            // While Shift is held and no anchor exists yet (-1), the old caret index becomes the
            // anchor. ReSet_ShowLine then closes the selection at the new caret.
            if (shiftKeepDown && selectStart == -1)
            {
                selectStart = scr_CurrIdx;
            }

            // Layout info for the range shown now is cleared before Scr_Start moves away from it.
            Line_Info_Clear(Scr_Start, Scr_End);
            Scr_Start = Lst_CharInfo_Text.Count - 1;
            Graphics g = CreateGraphics();
            // The height of one CJK glyph in the edit font is the minimum line height. Lines that
            // report a smaller maxheight are raised to it below.
            int height  = TextRenderer.MeasureText(g, "字", Fnt_Edit, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Height;
            g.Dispose();

            // A text that ends in two newlines shows an empty last line, which takes one spaced
            // line from the budget. For example, height 20 and LineSpace 1.5 take 30 pixels.
            if (Scr_Start > 0 && Text[Scr_Start] == '\n' && Text[Scr_Start - 1] == '\n')
            {
                endLen -= (int)(height * LineSpace);
            }

            // Each further empty line moves Scr_Start back one character and takes another spaced
            // line of height. The scan stops before the budget drops to startLen or below.
            while (Scr_Start > 0 && Text[Scr_Start] == '\n' && Text[Scr_Start - 1] == '\n')
            {
                endLen -= (int)(height * LineSpace);
                if (endLen <= 0 || endLen <= startLen)
                {
                    break;
                }
                Scr_Start--;
            }

            // Each pass rebuilds Lst_LineInfo from tempStart and measures the lines bottom-up, so
            // the lowest lines are kept when space runs out.
            while (startLen < endLen)
            {
                int tempStart = Scr_Start;

                Line_Info_Clear(Scr_Start, Scr_End);
                Lst_LineInfo.Clear();
                Line_Find_NewCurr();
                Line_FindStartLine(tempStart);
                // If no lines are found above, nothing is left to show higher up, so the view and
                // caret go to index 0.
                if (Lst_LineInfo.Count == 0)
                {
                    Scr_Start = 0;
                    scr_CurrIdx = 0;
                    break;
                }

                // Lines are walked from last to first, and each one adds its height times
                // LineSpace to startLen.
                for (int x = Lst_LineInfo.Count - 1; x >= 0; x--)
                {
                    int maxHeight = Lst_LineInfo[x].maxheight;

                    if (maxHeight < height)
                    {
                        maxHeight = height;
                    }

                    if (startLen + maxHeight > endLen)
                    {
                        startLen += (int)(maxHeight * LineSpace);
                        if (x < Lst_LineInfo.Count - 1)
                        {
                            Lst_LineInfo.RemoveRange(0, x + 1);
                            Scr_Start = Lst_LineInfo[0].firstCharIdx;
                            Lst_LineInfo.Clear();
                            break;
                        }
                        else
                        {
                            // The very last line already overflows, so the top stays where this
                            // pass began.
                            Scr_Start = tempStart;
                            Lst_LineInfo.Clear();
                            break;
                        }
                    }
                    else
                    {
                        startLen += (int)(maxHeight * LineSpace);
                    }
                }
            }
            // The caret goes on the last entry, and Caret_IsEnd makes it draw after that character
            // rather than before it.
            scr_CurrIdx = Lst_CharInfo_Text.Count - 1;
            Caret_IsEnd = true;
            Creat_Show_Line();
            // The line number is read after Creat_Show_Line, because the layout assigns the .line
            // values.
            if (Lst_CharInfo_Text.Count > 0)
            {
                scr_CurrIdx = Lst_CharInfo_Text.Count - 1;
                Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            }
            // Applies or clears the selection for Shift and redraws.
            ReSet_ShowLine();
        }
    }

    /// <summary>
    /// 选择区起始索引(索引小者)
    /// </summary>
    private                     int      Line_GetSelscrStart_Prv()
    {
        // Both ends must be set, with -1 meaning unset. For example, selectStart 10 and selectEnd
        // 4 return 4. With no selection the caret index is returned.
        if (selectStart >= 0 && selectEnd >= 0)
        {
            if (selectStart > selectEnd)
            {
                return selectEnd;
            }
            else
            {
                return selectStart;
            }
        }
        return scr_CurrIdx;
    }

    /// <summary>
    /// 选择区起始索引(索引大者)
    /// </summary>
    private                     int      Line_GetSelscrStart_Next()
    {
        // This mirrors the method above and returns the larger end, so 10 and 4 return 10. Without
        // a full selection it returns the caret index.
        if (selectStart >= 0 && selectEnd >= 0)
        {
            if (selectStart > selectEnd)
            {
                return selectStart;
            }
            else
            {
                return selectEnd;
            }
        }
        return scr_CurrIdx;
    }

    /// <summary>
    /// 整体上移，一行文本
    /// </summary>
    private                     void     Line_MoveUp_One(bool refresh)
    {
        // Scrolls up one displayed line. At the top of the text only the caret moves, to index 0.
        if (Scr_Start > 0)
        {
            int temp = Scr_Start;
            // Steps back over the hidden characters just before Scr_Start and stops at a newline
            // or a visible character. temp ends on the first character of that hidden run.
            for (int x = Scr_Start - 1; x >= 0; x--)
            {
                if (Text[x] == '\n' || !Lst_CharInfo_Text[x].hide)
                {
                    break;
                }
                temp--;
            }
            Lst_LineInfo.Clear();
            Line_Find_NewCurr();
            Line_Info_Clear(Scr_Start, Scr_End);
            // Rebuilds the lines above temp. The last entry is the line directly above the old
            // top, and it becomes the new top.
            Line_FindStartLine(temp);
            if (Lst_LineInfo.Count > 0)
            {
                Scr_Start = Lst_LineInfo[Lst_LineInfo.Count - 1].firstCharIdx;
                // The top line never starts on a hidden character.
                while (Lst_CharInfo_Text[Scr_Start].hide)
                {
                    Scr_Start++;
                }
                Caret_Line = 0;
            }
        }
        else if (scr_CurrIdx > 0)
        {
            scr_CurrIdx = 0;
            caret_OurRange = false;
        }
        // Passing false skips the redraw, as EditAction does, because Line_Updata redraws
        // afterwards.
        if (refresh)
        {
            Creat_Show_Line();
            Refresh();
            MyCaret_Calc();
            MyCaret_Updata();
        }
        return;
    }

    /// <summary>
    /// 鼠标单击时，自动往上移动行数
    /// </summary>
    private                     void     Line_Mouse_MoveUp(int lineNum)
    {
        // Scrolls the view up by lineNum displayed lines for a mouse drag. If it is already at the
        // top, the caret goes to index 0.
        if (Scr_Start > 0)
        {
            if (Lst_CharInfo_Text.Count > 0)
            {
                Line_Info_Clear(Scr_Start, Scr_End);
                if (Scr_Start > 0)
                {
                    int temp = Scr_Start;
                    // Each pass lays out the lines above temp. If there are fewer than lineNum,
                    // they are subtracted and the rest is carried into the next pass, which starts
                    // again from Scr_Start.
                    while (lineNum > 0)
                    {
                        Line_Info_Clear(Scr_Start, Scr_End);
                        Lst_LineInfo.Clear();
                        Line_Find_NewCurr();
                        Line_FindStartLine(temp);
                        if (Lst_LineInfo.Count == 0)
                        {
                            Scr_Start = 0;
                            scr_CurrIdx = 0;
                            break;
                        }
                        else if (Lst_LineInfo.Count >= lineNum)
                        {
                            Lst_LineInfo.RemoveRange(Lst_LineInfo.Count - lineNum + 1, lineNum - 1);
                            if (Lst_LineInfo.Count > 0)
                            {
                                Scr_Start = Lst_LineInfo[Lst_LineInfo.Count - 1].firstCharIdx;
                                break;
                            }
                            else
                            {
                                Scr_Start = temp;
                                break;
                            }
                        }
                        else
                        {
                            lineNum -= Lst_LineInfo.Count;
                        }
                        temp = Scr_Start;
                    }
                }
                Creat_Show_Line();
                // Syncs Scr_Start with the new first line, keeps Caret_Line within range, and
                // redraws the caret.
                Line_FindCurrChar();
            }
        }
        else
        {
            scr_CurrIdx = 0;
            MyCaret_Updata();
        }
    }

    /// <summary>
    /// 依据Line位置查找Char位置
    /// </summary>
    private                     void     Line_FindCurrChar()
    {
        // Scr_Start follows the first laid-out line, and Caret_Line is clamped to the last line.
        // For example, with 3 lines a Caret_Line of 5 becomes 2.
        if (Lst_LineInfo.Count > 0)
        {
            Scr_Start = Lst_LineInfo[0].firstCharIdx;
            if (Lst_LineInfo.Count <= Caret_Line)
            {
                Caret_Line = Lst_LineInfo.Count - 1;
            }
            Refresh();
            MyCaret_Calc();
            MyCaret_Updata();
        }
    }

    /// <summary>
    /// 整体下移，一行文本
    /// </summary>
    private                     void     Line_MoveDown_One()
    {
        // Scrolls one line and moves the caret to the next line, keeping its remembered column
        // Caret_Old_X. This only happens when text lies past Scr_End; otherwise the caret goes to
        // Scr_End.
        if (Lst_LineInfo.Count > 0 && Scr_End < Text.Length - 1)
        {
            #region 业务实例——Enter到最后一行
            // The index after the caret's line is the first character of the next line. It is used
            // to find that line again after the relayout.
            int firstIdx = Lst_LineInfo[Caret_Line].lastCharIdx + 1;

            bool skipIf = false;
            Caret_IsEnd = false;
            // With only one shown line, the new top is the character after it, if one exists.
            // Otherwise the second line becomes the top.
            if (Lst_LineInfo.Count == 1)
            {
                if (Lst_LineInfo[0].lastCharIdx + 1 < Text.Length)
                {
                    Scr_Start = Lst_LineInfo[0].lastCharIdx + 1;
                }
            }
            else
            {
                Scr_Start = Lst_LineInfo[1].firstCharIdx;
            }
            Line_Info_Clear(Lst_LineInfo[0].firstCharIdx, Lst_LineInfo[0].lastCharIdx);
            Creat_Show_Line();

            if (Lst_LineInfo.Count > 0)
            {
                Scr_Start = Lst_LineInfo[0].firstCharIdx;
                // Finds the line that begins at firstIdx among the rebuilt lines. If Caret_Line is
                // now out of range, the last line is used.
                if (Caret_Line < Lst_LineInfo.Count)
                {
                    for (int x = Lst_LineInfo.Count - 1; x >= 0; x--)
                    {
                        if (Lst_LineInfo[x].firstCharIdx == firstIdx)
                        {
                            Caret_Line = x;
                            break;
                        }
                    }
                }
                else
                {
                    Caret_Line = Lst_LineInfo.Count - 1;
                }
                // Adds up the character widths and spacing from the line's x position until the
                // sum passes Caret_Old_X, then picks whichever neighbour is closer. For example,
                // with Caret_Old_X 105, char x at PosX 90 and the next at 110, 15 > 5 picks x + 1.
                int temp = Lst_LineInfo[Caret_Line].x;
                for (int x = Lst_LineInfo[Caret_Line].firstCharIdx; x <= Lst_LineInfo[Caret_Line].lastCharIdx; x++)
                {
                    temp += Lst_CharInfo_Text[x].width + Lst_CharInfo_Text[x].ins + Lst_CharInfo_Text[x].attIns;
                    if (temp > Caret_Old_X)
                    {
                        if (x != Lst_LineInfo[(int)Lst_CharInfo_Text[x].line].lastCharIdx && x + 1 < Lst_CharInfo_Text.Count - 1 && (Caret_Old_X - Lst_CharInfo_Text[x].idx_PosX) > (Lst_CharInfo_Text[x + 1].idx_PosX - Caret_Old_X))
                        {

                            scr_CurrIdx = x + 1;
                        }
                        else
                        {
                            scr_CurrIdx = x;
                        }

                        skipIf = true;
                        break;
                    }
                }
                // If no character reaches the remembered column, the caret goes to the end of the
                // line.
                if (!skipIf)
                {
                    scr_CurrIdx = Lst_LineInfo[Caret_Line].lastCharIdx;
                }
                Invalidate();

                // The caret is moved forward off hidden characters while a next index exists.
                while (Lst_CharInfo_Text[scr_CurrIdx].hide && scr_CurrIdx + 1 < Text.Length)
                {
                    scr_CurrIdx++;
                }

                // On the final index the caret is drawn after the character.
                if (scr_CurrIdx + 1 == Text.Length)
                {
                    Caret_IsEnd = true;
                }

                // The caret is centred in the gap beside the character: half of ins + attIns +
                // Caret_Width is taken from the right edge when at the end, or from the left edge
                // otherwise.
                if (Caret_IsEnd)
                {
                    Caret_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX + Lst_CharInfo_Text[scr_CurrIdx].width - (Lst_CharInfo_Text[scr_CurrIdx].ins + Lst_CharInfo_Text[scr_CurrIdx].attIns + Caret_Width) / 2;
                }
                else
                {
                    Caret_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX - (Lst_CharInfo_Text[scr_CurrIdx].ins + Lst_CharInfo_Text[scr_CurrIdx].attIns + Caret_Width) / 2;
                }
                Caret_Y = Lst_CharInfo_Text[scr_CurrIdx].idx_PosY;
                Caret_Height = Lst_CharInfo_Text[scr_CurrIdx].height;
                Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                MyCaret_Updata();
            }
            #endregion
            return;
        }
        else
        {
            Caret_IsEnd = true;
            scr_CurrIdx = Scr_End;
            MyCaret_Updata();
        }
    }

    /// <summary>
    /// 鼠标单击时，自动往下移动行数
    /// </summary>
    private                     void     Line_Mouse_MoveDown(int lineNum)
    {
        // Scrolls down by lineNum lines for a mouse drag, but only if text lies past Scr_End. If
        // fewer lines are shown, the last shown line becomes the top.
        if (Scr_End < Text.Length - 1)
        {
            // Line_Mouse_MoveDown_CreateLine reads Lst_LineInfo[lineNum], so that entry must
            // exist.
            if (Lst_LineInfo.Count > lineNum)
            {
                Line_Mouse_MoveDown_CreateLine(lineNum);
                return;
            }
            else if (Lst_LineInfo.Count > 0)
            {
                Line_Mouse_MoveDown_CreateLine(Lst_LineInfo.Count - 1);
                return;
            }
        }
        else
        {
            Caret_IsEnd = true;
            scr_CurrIdx = Scr_End;
            MyCaret_Updata();
        }
    }

    /// <summary>
    /// 合成下移行操作
    /// </summary>
    private                     void     Line_Mouse_MoveDown_CreateLine(int lineNum)
    {
        // The displayed line at index lineNum becomes the new top; for example, lineNum 3 makes
        // the fourth line the top. With one line, the top moves to the character after it.
        Line_Info_Clear(Scr_Start, Scr_End);

        if (Lst_LineInfo.Count > 1)
        {
            Scr_Start = Lst_LineInfo[lineNum].firstCharIdx;
        }
        else if (Lst_LineInfo[0].lastCharIdx + 1 < Text.Length)
        {
            Scr_Start = Lst_LineInfo[0].lastCharIdx + 1;
        }
        Creat_Show_Line();
        Line_FindCurrChar();
    }

    /// <summary>
    /// 文本指定位置
    /// </summary>
    public                      void     Line_MoveTo_Idx(int idx)
    {
        // Scrolls so that idx is shown and puts the caret on it. Indices at or below 0 go to the
        // top. With Text.Length 10, any idx of 8 or more goes through Line_MoveTo_End.
        if (idx <= 0)
        {
            Scr_Start   = 0;
            scr_CurrIdx = 0;
            Creat_Show_Line();
        }
        else if (idx + 1 >= Text.Length - 1)
        {
            Line_MoveTo_End();
        }
        else
        {
            Caret_IsEnd = false;
            // If idx is already inside the shown range, only the caret moves.
            if (Scr_End <= Text.Length - 1 && (idx >= Scr_Start && idx < Scr_End))
            {
                scr_CurrIdx = idx;
                Caret_Line  = Lst_CharInfo_Text[scr_CurrIdx].line;
            }
            else
            {
                // Otherwise the characters are laid out from Scr_Start, as left by
                // Line_Find_NewCurr, up to the caret. Each wrapped or newline-ended line is
                // recorded, and line_sIdx ends as the start of the caret's line, which becomes the
                // top.
                bool tabMode     = false;
                short currentLine  = 0;
                int   textLen      = Text.Length;
                int   clientWidth  = Width - MarginLeft;
                short posX         = MarginLeft;
                short posY         = MarginTop;
                int   i, word_sIdx, line_sIdx, tabSpaceToHide;
                int   tabSpaceCount              = 0;
                int   spaceCount                 = 0;
                short posSpaceWidth              = 0;
                int   line_RemTabSpaceHideInWidth = 0;


                Graphics g = CreateGraphics();
                Line_Info_Clear(Scr_Start, Scr_End);
                Lst_LineInfo.Clear();

                scr_CurrIdx = idx;
                if (idx >= Text.Length)
                {
                    scr_CurrIdx = Text.Length - 1;
                }
                Scr_Start = scr_CurrIdx;
                Line_Find_NewCurr();

                tabSpaceToHide = Scr_Start;
                word_sIdx = Scr_Start;
                line_sIdx = Scr_Start;
                for (i = Scr_Start; i < Text.Length; i++)
                {
                    // Hidden characters take the current line number but add no width.
                    while (i < Text.Length && Lst_CharInfo_Text[i].hide)
                    {
                        Lst_CharInfo_Text[i++].line = currentLine;
                    }
                    Lst_CharInfo_Text[i].line = currentLine;
                    // A newline closes the line. If the newline is the target index, its line
                    // becomes the top.
                    if (Text[i] == '\n')
                    {
                        Lst_LineInfo.Add(new LineInfo("", line_sIdx, i, MarginLeft, posY, 0, 0));
                        currentLine++;

                        posX     = MarginLeft;
                        if (i == scr_CurrIdx)
                        {
                            Scr_Start = line_sIdx;
                            break;
                        }

                        tabSpaceCount = 0;
                        spaceCount = 0;
                        posSpaceWidth = 0;
                        line_RemTabSpaceHideInWidth = 0;

                        word_sIdx      = i + 1;
                        line_sIdx      = word_sIdx;
                        continue;
                    }

                    if (Text[i] == ' ')
                    {
                        // The spacing of the first space on the line is remembered as the width of
                        // one space for the allowance below.
                        if (posSpaceWidth == 0)
                        {
                            posSpaceWidth = Lst_CharInfo_Text[i].ins;
                        }
                        spaceCount++;
                    }
                    else if (Regex.IsMatch(Text[i].ToString(), "[\u4E00-\u9FA5]"))
                    {
                        // Characters in U+4E00–U+9FA5 are counted. With 7 or more on a line and
                        // some spaces, the wrap limit grows by half the spaces (rounded up) times
                        // the space width; for example, 5 spaces of width 4 give 3 * 4 = 12
                        // pixels.
                        tabSpaceCount++;
                        if (tabSpaceCount >= 7 && spaceCount > 0)
                        {
                            line_RemTabSpaceHideInWidth = (spaceCount / 2 + spaceCount % 2) * posSpaceWidth;
                        }
                    }

                    // Measures character i. When tabMode is set, the next index is stepped over as
                    // part of the same advance.
                    Line_CharProperty(ref tabMode, currentLine, g, i);
                    Lst_CharInfo_Text[i].line = currentLine;
                    if (!Lst_CharInfo_Text[i].hide)
                    {
                        posX += (short)(Lst_CharInfo_Text[i].width + Lst_CharInfo_Text[i].ins);
                        if (tabMode)
                        {
                            i++;
                        }
                    }

                    // Trailing hidden characters join this line. The walk stops on the target
                    // index so the check at the end of the loop sees it.
                    while (i + 1 < textLen && Lst_CharInfo_Text[i + 1].hide)
                    {
                        Lst_CharInfo_Text[i + 1].line = currentLine;
                        i++;
                        if (i == scr_CurrIdx)
                        {
                            break;
                        }
                    }

                    // The line wraps when the next character would pass the client width plus the
                    // allowance. A newline there joins the current line instead of starting a new
                    // one.
                    if (i + 1 < textLen && posX + Lst_CharInfo_Text[i + 1].width > clientWidth + line_RemTabSpaceHideInWidth)
                    {
                        if (Text[i + 1] == '\n')
                        {
                            i++;
                            Lst_CharInfo_Text[i].line = currentLine;
                            if (i == scr_CurrIdx)
                            {
                                break;
                            }
                        }
                        else
                        {
                            // X超出客户区时，开始分割行数据
                            i = Line_Split(word_sIdx, i, currentLine);
                        }
                        word_sIdx = i;

                        // i, returned from Line_Split or pointing at the joined newline, is stored
                        // as the line's last index, and the next line starts at i + 1.
                        Lst_LineInfo.Add(new LineInfo("", line_sIdx, word_sIdx, MarginLeft, posY, 0, 0));
                        tabSpaceCount = 0;
                        spaceCount = 0;
                        posSpaceWidth = 0;
                        line_RemTabSpaceHideInWidth = 0;

                        currentLine++;

                        posX = MarginLeft;

                        word_sIdx = i + 1;
                        line_sIdx = word_sIdx;
                    }
                    else if (i + 1 == Text.Length)
                    {
                        Lst_LineInfo.Add(new LineInfo("", line_sIdx, i, MarginLeft, posY, 0, 0));
                    }

                    if (i == scr_CurrIdx)
                    {
                        if (Lst_LineInfo.Count > 0)
                        {
                            Scr_Start = line_sIdx;
                        }
                        break;
                    }
                }

                // When the caret lands on the first index of its line, and at least 3 lines are
                // recorded, the line above it becomes the top. caret_OurRange is set, and the edit
                // paths later use it to step the caret one character right.
                if (scr_CurrIdx + 1 == Scr_Start || scr_CurrIdx == Scr_Start)
                {
                    if (Lst_LineInfo.Count - 2 > 0)
                    {
                        Scr_Start = Lst_LineInfo[Lst_LineInfo.Count - 2].firstCharIdx;
                        caret_OurRange = true;
                    }
                }
                Line_Info_Clear(tabSpaceToHide, scr_CurrIdx);
                g.Dispose();
            }
            Creat_Show_Line();
        }
        // The caret never rests on a hidden character while a next index exists.
        while (Lst_CharInfo_Text[scr_CurrIdx].hide && scr_CurrIdx + 1 < Text.Length)
        {
            scr_CurrIdx++;
        }
        Refresh();
        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
        // Caret_Old_X is the column that Line_MoveDown_One tries to keep.
        Caret_Old_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX;
        MyCaret_Updata();
    }

    // 行选择
    private                     void     ReSet_ShowLine()
    {
        // With Shift held, an open selection is closed at the caret and the selection is rebuilt.
        // An existing selection is also rebuilt when Shift is up. Otherwise the control only
        // redraws.
        if (shiftKeepDown)
        {
            if (selectStart >= 0 && selectEnd == -1)
            {
                selectEnd = scr_CurrIdx;
            }
            Set_SelectString();
        }
        else if (!shiftKeepDown && !String.IsNullOrEmpty(selectString))
        {
            Set_SelectString();
        }
        else
        {
            Refresh();
            MyCaret_Updata();
        }
        Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
    }

    /// <summary>
    /// 文件区操作
    /// </summary>
    /// <param name="key">键盘键</param>
    /// <param name="str">键盘字符</param>
    private                     void     EditAction(string key, string str)
    {
        // Only the text-changing handlers set keepGoOn. The Ctrl handlers and unknown key names
        // leave it false, so only the caret is redrawn.
        bool keepGoOn = false;

        // When caret_OurRange is set, the caret is not on a newline and its line holds more than
        // one character, the caret steps one place right before the edit. The flag is cleared in
        // every case.
        if (caret_OurRange && scr_CurrIdx + 1 < Text.Length && Text[scr_CurrIdx] != '\n'
            && Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line]. firstCharIdx != Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].lastCharIdx)
        {
            scr_CurrIdx++;
        }
        caret_OurRange = false;

        switch (key)
        {
            case "Edit":
                Insert(str, ref keepGoOn);
                break;
            case "Tab":
                KeyOfTab(ref keepGoOn);
                break;
            case "Delete":
                KeyOfDelete(ref keepGoOn);
                break;
            case "BackSpace":
                KeyOfBackSpace(ref keepGoOn);
                break;
            case "Enter":
                KeyOfEnter(ref keepGoOn);
                break;
            case "Ctrl+A":
                SelectAll();
                break;
            case "Ctrl+C":
                Copy();
                break;
            case "Ctrl+Y":
                Redo();
                break;
            case "Ctrl+Z":
                Undo();
                break;
        }

        if (keepGoOn)
        {
            // If Backspace moved the caret above the top of the view, the view scrolls up one line
            // without a redraw, because Line_Updata follows.
            if (key == "BackSpace" && scr_CurrIdx < Scr_Start)
            {
                Line_MoveUp_One(false);
            }

            // Edit, Tab and Delete pass true as the first Line_Updata argument, and the other text
            // changes pass false.
            if (key == "Edit" || key == "Tab" || key == "Delete")
            {
                Line_Updata(true, true);
            }
            else
            {
                Line_Updata(false, true);
            }

            TextChange = true;
        }
        else
        {
            // With no text change, the caret's current X becomes the remembered column.
            MyCaret_Updata();
            Caret_Old_X = Caret_X;
        }

        if (editCount >= maxReplaceCount)
        {
            Text_Refresh();
        }
        MyCaret_Updata();
    }

    /// <summary>
    /// 编辑区插入字符串
    /// </summary>
    public                      void     Insert(string str, ref bool keepGoOn)
    {
        // The same caret step as in EditAction is done here, because Insert is public and can be
        // called directly.
        if (caret_OurRange && scr_CurrIdx + 1 < Text.Length && Text[scr_CurrIdx] != '\n'
            && Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx != Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].lastCharIdx)
        {
            scr_CurrIdx++;
        }
        caret_OurRange = false;

        Line_ClearInfo();
        EditStack_ClearSurplus();
        Edit_ClearSelect();
        Edit_AddLineBreak();
        // Insertions are recorded as type 0 with the position and the text, and deletions use type
        // 1. sIdx advances with each entry.
        Lst_EditStack.Add(new EditStack(0, scr_CurrIdx, str));
        sIdx++;
        Text.Insert(scr_CurrIdx, str);

        List<CharInfo> listChar = new List<CharInfo>();

        // Texts under 5000 characters get their CharInfo entries in one call. Longer texts are
        // split into chunks of 3000; for example, 7500 gives ceil(2.5) = 3 chunks of 3000, 3000
        // and 1500.
        if (str.Length < 5000)
        {
            listChar.AddRange(Task_Create_TempList(str.Length));
        }
        else
        {
            List<int> lenArr = new List<int>();
            const int moveCount     = 3000;
            int       lineCount     = (int)Math.Ceiling((float)str.Length / (float)moveCount);
            for (int a = 0; a < lineCount; a++)
            {
                if (a + 1 < lineCount)
                {
                    lenArr.Add(moveCount);
                }
                else
                {
                    lenArr.Add(str.Length - (lineCount - 1) * moveCount);
                }
            }
            Task<List<CharInfo>>[] tasks = new Task<List<CharInfo>>[lenArr.Count];

            for (int i = 0; i < lenArr.Count; i++)
            {
                // Result blocks until each chunk is built, so chunks are appended in order and i
                // does not advance while its task reads it.
                tasks[i] = Task.Factory.StartNew(() =>
                {
                    return Task_Create_TempList(lenArr[i]);
                });

                listChar.AddRange(tasks[i].Result);
            }
        }

        // Inserting at the caret keeps Lst_CharInfo_Text aligned with Text.
        Lst_CharInfo_Text.InsertRange(scr_CurrIdx, listChar);
        // The caret moves past the inserted text, but stays on a trailing newline. For example,
        // "ab\n" inserted at 10 gives 13 and then 12.
        scr_CurrIdx += str.Length;
        if (str.EndsWith('\n'))
        {
            scr_CurrIdx--;
        }

        #pragma warning disable SA1118
        Line_FormatCurrLine();
        editCount++;
        caret_OurRange = false;
        keepGoOn = true;
        #pragma warning restore SA1118
    }

    /// <summary>
    /// TAB键
    /// </summary>
    private                     void     KeyOfTab(ref bool keepGoOn)
    {
        // Inserts TabToSpace spaces with one CharInfo each and moves the caret past them. For
        // example, 4 spaces at index 20 fill 20–23 and the caret goes to 24. The stack records the
        // original index.
        Line_ClearInfo();
        string insString = string.Empty;

        EditStack_ClearSurplus();
        Edit_ClearSelect();
        Edit_AddLineBreak();

        int idx = scr_CurrIdx;
        for (int x = 0; x < TabToSpace; x++)
        {
            insString += " ";
            Lst_CharInfo_Text.Insert(idx, new CharInfo(0, 0, -1, (int)Utils.CharType.ASCII字符, 0, false));
            scr_CurrIdx++;
        }
        Text.Insert(idx, insString);
        Lst_EditStack.Add(new EditStack(0, idx, insString));
        sIdx++;
        #pragma warning disable SA1118
        Line_FormatCurrLine();
        editCount++;
        caret_OurRange = false;
        keepGoOn = true;
        #pragma warning restore SA1118
    }

    /// <summary>
    /// Delete键
    /// </summary>
    private                     void     KeyOfDelete(ref bool keepGoOn)
    {
        // A selection is removed on its own. Otherwise, unless the caret is at the end, the
        // character at the caret is removed and the caret stays put.
        if (Text.Length > 0)
        {
            Line_ClearInfo();

            if (selectString.Length > 0)
            {
                Edit_ClearSelect();
            }
            else if (!Caret_IsEnd)
            {
                EditStack_ClearSurplus();
                // byteInfo 1 marks the first of a two-entry pair, so both entries go together.
                if (Lst_CharInfo_Text[scr_CurrIdx].byteInfo == 1)
                {
                    Lst_EditStack.Add(new EditStack(1, scr_CurrIdx, SubString(scr_CurrIdx, 2)));

                    Text.Remove(scr_CurrIdx, 2);
                    Lst_CharInfo_Text.RemoveRange(scr_CurrIdx, 2);
                }
                else
                {
                    Lst_EditStack.Add(new EditStack(1, scr_CurrIdx, Text[scr_CurrIdx].ToString()));

                    Text.Remove(scr_CurrIdx, 1);
                    Lst_CharInfo_Text.RemoveAt(scr_CurrIdx);
                }
                sIdx++;
            }

            Edit_AddLineBreak();

            Line_FormatCurrLine();
            editCount++;
            keepGoOn = true;
        }
    }

    /// <summary>
    /// BackSpace键
    /// </summary>
    private                     void     KeyOfBackSpace(ref bool keepGoOn)
    {
        // Needs more than one character. A selection is removed on its own; otherwise the
        // character before the caret is removed and the caret moves back.
        if (Text.Length > 1 && scr_CurrIdx >= 0)
        {
            Line_ClearInfo();

            if (selectString.Length > 0)
            {
                Edit_ClearSelect();
            }
            else if (scr_CurrIdx > 0)
            {
                EditStack_ClearSurplus();
                // byteInfo 2 marks the second of a pair, so both entries go. For example, with the
                // caret at 7, entries 5–6 are removed and the caret moves to 5.
                if (scr_CurrIdx > 0 && Lst_CharInfo_Text[scr_CurrIdx - 1].byteInfo == 2)
                {
                    Lst_EditStack.Add(new EditStack(1, scr_CurrIdx - 2, SubString(scr_CurrIdx - 2, 2)));

                    Text.Remove(scr_CurrIdx - 2, 2);
                    Lst_CharInfo_Text.RemoveRange(scr_CurrIdx - 2, 2);

                    scr_CurrIdx -= 2;
                }
                else
                {
                    Lst_EditStack.Add(new EditStack(1, scr_CurrIdx - 1, Text[scr_CurrIdx - 1].ToString()));

                    Text.Remove(scr_CurrIdx - 1, 1);
                    Lst_CharInfo_Text.RemoveAt(scr_CurrIdx - 1);

                    scr_CurrIdx--;
                }
                sIdx++;
            }

            Edit_AddLineBreak();

            Line_FormatCurrLine();
            editCount++;
            caret_OurRange = false;
            keepGoOn = true;
        }
    }

    /// <summary>
    /// Enter键
    /// </summary>
    private                     void     KeyOfEnter(ref bool keepGoOn)
    {
        Line_ClearInfo();
        EditStack_ClearSurplus();
        Edit_ClearSelect();
        // The line start is taken before the insert, so the reformat covers the whole split line.
        int startIdx = Line_Find_SpecifiedLineStart(scr_CurrIdx);
        if (caret_OurRange && scr_CurrIdx + 1 < Text.Length)
        {
            scr_CurrIdx++;
        }
        Lst_EditStack.Add(new EditStack(0, scr_CurrIdx, "\n"));
        sIdx++;
        Text.Insert(scr_CurrIdx, "\n");
        Lst_CharInfo_Text.Insert(scr_CurrIdx, new CharInfo(0, 0, 0, (int)Utils.CharType.ASCII字符, 0, false));
        scr_CurrIdx++;
        // The end of the line holding the caret after the newline bounds the reformat. The caret
        // is clamped to it.
        int endIdx = Line_Find_SpecifiedLineEnd(scr_CurrIdx);
        if (scr_CurrIdx > endIdx)
        {
            scr_CurrIdx = endIdx;
        }
        Line_FormatAreaString(startIdx, endIdx);
        editCount++;
        keepGoOn = true;
    }


    /// <summary>
    /// 全选
    /// </summary>
    public                      void     SelectAll()
    {
        // Acts on any non-empty text except a two-character text that does not start with a
        // newline.
        if (Text.Length > 0 && (Text.Length != 2 || Text[0] == '\n'))
        {
            // The last entry is not marked, which matches selectEnd = Text.Length - 1. For
            // example, length 11 selects indexes 0–9 via SubString(0, 10).
            for (int x = 0; x < Lst_CharInfo_Text.Count - 1; x++)
            {
                Lst_CharInfo_Text[x].isSelect = true;
            }
            Line_MoveTo_End();
            selectStart = 0;
            selectEnd = Text.Length - 1;
            selectString = SubString(selectStart, selectEnd - selectStart);
            scr_CurrIdx = selectEnd;
        }
    }

    /// <summary>
    /// 复制
    /// </summary>
    public                      void     Copy()
    {
        // Only a non-empty selection is copied.
        if (!String.IsNullOrEmpty(selectString))
        {
            Clipboard.SetText(selectString);
        }
    }

    /// <summary>
    /// 剪切
    /// </summary>
    public                      void     Cut()
    {
        // Copies the selection to the clipboard, then clears it through Edit_ClearSelect,
        // reformats the current line and updates the layout.
        if (!String.IsNullOrEmpty(selectString))
        {
            Caret_IsEnd = false;
            Line_ClearInfo();
            Clipboard.SetText(selectString);
            Edit_ClearSelect();
            Edit_AddLineBreak();
            Line_FormatCurrLine();
            Line_Updata(false, true);
            editCount++;
        }
    }

    /// <summary>
    /// 将Clipboard的文本插入文本区
    /// </summary>
    public                      void     Paste()
    {
        string tempStr = string.Empty;
        for (int x = 0; x < TabToSpace; x++)
        {
            tempStr += " ";
        }
        // Clipboard text has CRLF turned into LF and each tab turned into TabToSpace spaces. For
        // example, with 4, "a\tb\r\n" becomes "a    b\n".
        string str = Clipboard.GetText().Replace("\r\n", "\n").Replace("\t", tempStr);
        if (str.Length > 0)
        {
            Caret_IsEnd = false;
            Line_ClearInfo();
            EditStack_ClearSurplus();
            Edit_ClearSelect();
            if (caret_OurRange || Caret_IsEnd)
            {
                if (scr_CurrIdx + 1 < Text.Length)
                {
                    scr_CurrIdx++;
                    caret_OurRange = false;
                    Caret_IsEnd = false;
                }
            }

            // The start of the caret's line is taken before inserting, so the reformat covers the
            // whole affected span.
            int startIdx = Line_Find_SpecifiedLineStart(scr_CurrIdx);
            Lst_EditStack.Add(new EditStack(0, scr_CurrIdx, str));
            sIdx++;
            Text.Insert(scr_CurrIdx, str);

            // Builds the character entries for the pasted text. endIdx is taken after this from
            // the caret's position.
            Task_Updata_ListInfo(ref str);
            int endIdx = Line_Find_SpecifiedLineEnd(scr_CurrIdx);
            Line_FormatAreaString(startIdx, endIdx);
            editCount++;

            Creat_Show_Line();

            // When the caret ends up past the view, the control goes to the end if the caret is
            // near the last index. Otherwise the view starts at the caret's line and pages forward
            // via Line_AutoWarp until Scr_End reaches the caret.
            if (scr_CurrIdx > Scr_End && Scr_End + 1 <= Text.Length)
            {
                if (scr_CurrIdx + 1 >= Text.Length - 1)
                {
                    Line_MoveTo_End();
                }
                else
                {
                    Lst_LineInfo.Clear();
                    Line_Info_Clear(Scr_Start, Scr_End);
                    Scr_Start = Line_Find_SpecifiedLineStart(scr_CurrIdx);
                    Line_AutoWarp();
                    while (scr_CurrIdx > Scr_End && Scr_End + 1 <= Text.Length)
                    {
                        Lst_LineInfo.Clear();
                        Line_Info_Clear(Scr_Start, Scr_End);
                        Scr_Start = Scr_End + 1;
                        Line_AutoWarp();
                    }
                }
            }

            if (editCount >= maxReplaceCount)
            {
                Text_Refresh();
            }

            Line_Updata(false, true);
            // The caret's line and column are reread after Line_Updata, because the layout assigns
            // them.
            Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
            Caret_Old_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX;

            MyCaret_Updata();
            TextChange = true;
        }
    }
}
