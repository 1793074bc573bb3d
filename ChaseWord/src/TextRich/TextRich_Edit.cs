/*
 * Implements replace-all, selection and the line layout of the rich text control. ReplaceAll edits
 * the Text buffer and the parallel Lst_CharInfo_Text list together, records the edit on the edit
 * stacks, then reformats only the affected lines. The selection methods set or clear per-character
 * isSelect flags over the range held in selectStart and selectEnd, which may run in either
 * direction. Creat_Show_Line runs the layout in a fixed order: it clears line data, wraps the
 * characters from Scr_Start into LineInfo entries (using Line_Split to choose break points), then
 * computes each character's X and Y. The code relies on Text and Lst_CharInfo_Text matching index
 * for index.
 */
using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord.TextRich {
    public partial class TextRich : Control {
        /// <summary>
        /// Replaces each literal occurrence of old_Str with new_Str. Regex.Escape makes characters
        /// such as '.' or '(' match themselves. All matches are found once on the unmodified text,
        /// so their indices refer to the text as it was before any replacement.
        /// </summary>
        public int ReplaceAll(string old_Str, string new_Str, bool bMatchCase) {            
            int result = 0;
            int replaceStack = -1;
            Cursor = Cursors.WaitCursor;
            MatchCollection matchCollection;
            if (bMatchCase) {
                matchCollection = Regex.Matches(Text.ToString(), Regex.Escape(old_Str), RegexOptions.IgnoreCase);
            }
            else {
                matchCollection = Regex.Matches(Text.ToString(), Regex.Escape(old_Str));
            }

            // One EditStack entry of type 2, anchored at the first match, stands for the whole
            // replace-all. EditStack_ClearSurplus is called before that entry is appended.
            if (matchCollection.Count > 0) {
                EditStack_ClearSurplus();
                if (Lst_ReplaceStack.Count == 0) {
                    Lst_EditStack.Add(new EditStack(2, matchCollection[0].Index, old_Str, new_Str));
                }
                else {
                    Lst_EditStack.Add(new EditStack(2, matchCollection[0].Index, old_Str, new_Str));
                }
                // The index of the new entry lets every ReplaceStack record below point back to
                // it. replaceStack stays -1 when nothing matched.
                replaceStack = Lst_EditStack.Count - 1;
                sIdx = replaceStack;
                // editCount adds up replaced occurrences across calls; once it reaches 1000,
                // Text_Refresh runs at the end of this method.
                editCount += matchCollection.Count;
            }
            // Matches are processed from last to first so earlier indices stay valid. Replacing at
            // index 20 only shifts text after 20, so a match at 5 is still at 5. Inserting each
            // record at position 0 leaves Lst_ReplaceStack in ascending index order.
            for (int i = matchCollection.Count - 1; i >= 0; i--) {
                Lst_ReplaceStack.Insert(0, new ReplaceStack(replaceStack, matchCollection[i].Index));
                Text.Remove(matchCollection[i].Index, matchCollection[i].Length);
                // The same range is removed from the CharInfo list so that it stays aligned with
                // Text.
                Lst_CharInfo_Text.RemoveRange(matchCollection[i].Index, matchCollection[i].Length);
                Text.Insert(matchCollection[i].Index, new_Str);
                // Each inserted character gets a new CharInfo with fixed default arguments and
                // Alg_Main_Edit, so the new text does not take the formatting of the text it
                // replaced.
                for (int j = matchCollection[i].Index; j < matchCollection[i].Index + new_Str.Length; j++) {
                    Lst_CharInfo_Text.Insert(j, new CharInfo(0, 0, -1, 7, 0, false, 0, 0, 0, 0, 0, -1, false, Alg_Main_Edit, false));
                }
            }
            int lineStart;
            int lineEnd;
            if (matchCollection.Count > 0) {
                // The end offset is in post-replacement coordinates: the last match's original
                // index, shifted by (count - 1) times the length change, plus new_Str.Length.
                // Example: three matches of "ab" at 0, 10 and 20 replaced by "xyz" give 20 + 2*1 +
                // 3 = 25, just past the last replacement.
                lineStart = Line_Find_SpecifiedLineStart(matchCollection[0].Index);
                lineEnd = Line_Find_SpecifiedLineEnd(matchCollection[matchCollection.Count - 1].Index +
                    (matchCollection.Count - 1) * (new_Str.Length - matchCollection[matchCollection.Count - 1].Length) + new_Str.Length);
                // A -1 result is treated as reaching the end of the text, so the reformat then
                // covers everything up to the last character.
                if (lineEnd == -1) {
                    lineEnd = Text.Length - 1;
                }
                Line_FormatAreaString(lineStart, lineEnd);
            }
            if (matchCollection.Count > 0) {
                // The caret goes just after the first replacement. If that index is outside the
                // visible range the view scrolls to it; otherwise only the visible lines are
                // rebuilt.
                scr_CurrIdx = matchCollection[0].Index + new_Str.Length;
                TextChange = true;
                if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End) {
                    Line_MoveTo_Idx(scr_CurrIdx);
                }
                else {
                    Creat_Show_Line();
                }
                Refresh();
                MyCaret_Updata();
            }
            // The selection is dropped because its indices may no longer point at the same text
            // after the replacement.
            selectStart = -1;
            selectEnd = -1;
            selectString = string.Empty;
            Cursor = Cursors.IBeam;
            if (editCount >= 1000) {
                Text_Refresh();
            }
            // The message shows the match count and appears even when the count is zero.
            MessageBox.Show("共查找到:" + matchCollection.Count.ToString() + "处");
            return result;
        }

        /// <summary>
        /// Marks the half-open range [selectStart, selectEnd) as selected and copies that text into
        /// selectString. The guard needs a non-empty forward range whose end is at most
        /// Text.Length; otherwise nothing changes.
        /// </summary>
        public void SelectString() {
            if (selectStart < selectEnd && selectEnd < Text.Length + 1) {
                for (int i = selectStart; i < selectEnd; i++) {
                    Lst_CharInfo_Text[i].isSelect = true;
                }
                selectString = SubString(selectStart, selectEnd - selectStart);
                // When the selection starts off screen, the view scrolls to selectStart and
                // returns before the caret update below.
                if (selectStart < Scr_Start || selectStart > Scr_End) {
                    scr_CurrIdx = selectStart;
                    Line_MoveTo_Idx(scr_CurrIdx);
                    return;
                }
                // The caret line and the remembered X come from scr_CurrIdx, not from selectStart.
                Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
                Invalidate();
                Caret_Old_X = Lst_CharInfo_Text[scr_CurrIdx].idx_PosX;
                MyCaret_Updata();
            }
        }

        /// <summary>
        /// Extends a Shift selection. selectStart stays as the anchor and selectEnd follows the
        /// caret at scr_CurrIdx.
        /// </summary>
        private void Set_SelectString() {
            if (shiftKeepDown && selectStart >= 0 && selectEnd >= 0) {
                // The old flags are cleared with setIdx false, so the anchor survives and only the
                // range is redrawn.
                Clear_SelectString(false);
                selectEnd = scr_CurrIdx;
                if (selectEnd != -1 && selectStart >= 0) {
                    if (selectStart <= selectEnd) {
                        // When caret_OurRange is set and the end is not the last character, the
                        // end moves one further so that the character at the caret is included.
                        if (caret_OurRange && selectEnd < Text.Length - 1) {
                            selectEnd++;
                        }
                        for (int i = selectStart; i < selectEnd; i++) {
                            Lst_CharInfo_Text[i].isSelect = true;
                        }
                        selectString = SubString(selectStart, selectEnd - selectStart);
                    }
                    else {
                        // For a backward selection, an end on a byteInfo 2 character moves back
                        // one. The layout code treats byteInfo 1 and 2 as the two halves of one
                        // pair, so this keeps the pair whole.
                        if (Lst_CharInfo_Text[selectEnd].byteInfo == 2) {
                            selectEnd -= 1;
                        }
                        for (int j = selectEnd; j < selectStart; j++) {
                            Lst_CharInfo_Text[j].isSelect = true;
                        }
                        selectString = SubString(selectEnd, selectStart - selectEnd);
                    }
                    Line_Updata(false, false);
                    MyCaret_Updata();
                    return;
                }
            }
            else {
                // Without Shift held, or without an anchor, any existing selection is removed and
                // the view is refreshed.
                CLear_StringOfKey();
            }
        }

        /// <summary>
        /// Clears the isSelect flags for the current range in either direction. setIdx decides
        /// whether selectStart and selectEnd are also reset to -1; Set_SelectString passes false to
        /// keep its anchor.
        /// </summary>
        public void Clear_SelectString(bool setIdx) {
            // selectEnd is clamped to the list size so that the loops below stay inside the list.
            if (selectEnd > Lst_CharInfo_Text.Count) {
                selectEnd = Lst_CharInfo_Text.Count;
            }
            if (selectStart >= 0 && selectEnd >= 0) {
                // An empty range (start equal to end) still clears the single flag at selectStart.
                if (selectStart == selectEnd) {
                    Lst_CharInfo_Text[selectStart].isSelect = false;
                }
                else if (selectStart < selectEnd) {
                    for (int i = selectStart; i < selectEnd; i++) {
                        Lst_CharInfo_Text[i].isSelect = false;
                    }
                }
                else {
                    for (int j = selectEnd; j < selectStart; j++) {
                        Lst_CharInfo_Text[j].isSelect = false;
                    }
                }
                selectString = string.Empty;
            }
            if (setIdx) {
                selectStart = -1;
                selectEnd = -1;
            }
        }

        private void CLear_StringOfKey() {
            Clear_SelectString(true);
            Line_Updata(false, false);
            MyCaret_Updata();
        }

        /// <summary>
        /// Chooses the selection colour from the blue channel of BackColor only. A background with
        /// B &lt;= 120 gets grey, otherwise light blue. For example, pure red (255, 0, 0) has B = 0
        /// and gets grey.
        /// </summary>
        private void SetSelectBackColor() {
            if (BackColor.B <= 120) {
                selctBackColor = Color.FromArgb(192, 192, 192);
            }
            else {
                selctBackColor = Color.FromArgb(151, 198, 235);
            }
        }

        /// <summary>
        /// Scans backward from idx, including idx itself, and returns the first index holding c, or
        /// -1 if none does. idx must be below Text.Length.
        /// </summary>
        public int LastIndexOf(char c, int idx) {
            int result = -1;
            for (int i = idx; i >= 0; i--) {
                if (Text[i] == c) {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Scans forward from idx, including idx itself, to the end of Text and returns the first
        /// index holding c, or -1 if none does.
        /// </summary>
        public int IndexOf(char c, int idx) {
            int result = -1;
            for (int i = idx; i < Text.Length; i++) {
                if (Text[i] == c) {
                    result = i;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// Copies len characters one at a time from Text starting at start. A len of 0 gives an
        /// empty string.
        /// </summary>
        public string SubString(int start, int len) {
            char[] chars = new char[len];
            int pos = 0;
            for (int i = start; i < start + len; i++) {
                chars[pos] = Text[i];
                pos++;
            }
            return new string(chars);
        }

        /// <summary>
        /// Maps a font's style to a code by searching the enum's text: 3 for Underline plus
        /// Strikeout, 2 for Strikeout, 1 for Underline, otherwise 0. For example, Bold | Underline
        /// prints as "Bold, Underline" and gives 1, because Bold is ignored.
        /// </summary>
        private static byte Get_FontStyleModel(Font font) {
            string text = font.Style.ToString();
            byte result;
            if (text.Contains("Underline", StringComparison.CurrentCulture) && text.Contains("Strikeout", StringComparison.CurrentCulture)) {
                result = 3;
            }
            else if (text.Contains("Strikeout", StringComparison.CurrentCulture)) {
                result = 2;
            }
            else if (text.Contains("Underline", StringComparison.CurrentCulture)) {
                result = 1;
            }
            else {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// The order matters. Line data is cleared first, then Line_AutoWarp fills Lst_LineInfo and
        /// sets Scr_End, and only then are the display strings built from those lines.
        /// </summary>
        private void Creat_Show_Line() {
            Line_ClearInfo();
            Line_AutoWarp();
            Line_CreatShowString();
        }

        /// <summary>
        /// Flags every visible character for redraw without redoing the layout, then repaints and
        /// moves the caret.
        /// </summary>
        public void ReCreat_SHow_Line() {
            for (int i = Scr_Start; i <= Scr_End; i++) {
                Lst_CharInfo_Text[i].needUpdata = true;
            }
            Refresh();
            MyCaret_Updata();
        }

        public void Line_ClearInfo() {
            Lst_LineInfo.Clear();
            Line_Info_Clear(Scr_Start, Scr_End);
        }

        /// <summary>
        /// Lays out characters from Scr_Start into lines. It stops at the end of the text or when
        /// the next line would pass maxY. It adds one LineInfo per line and leaves Scr_End at the
        /// last laid-out index.
        /// </summary>
        private void Line_AutoWarp() {
            bool pairChar = false;
            short line = 0;
            int splitStart = Scr_Start;
            int maxWidth = base.Width - MarginLeft;
            short posX = MarginLeft;
            short posY = MarginTop;
            int maxY = base.Height - MarginTop;
            int charCount = 0;
            int spaceCount = 0;
            short spaceWidth = 0;
            int extraWidth = 0;
            Graphics graphics = CreateGraphics();
            // Reference height of a single glyph in Fnt_Edit. Lines whose own characters give no
            // height, such as an empty line ending in '\n', use it.
            short maxHeight = (short)TextRenderer.MeasureText(graphics, "字", Fnt_Edit, new Size(2000, 2000), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Height;
            short maxheight = 0;
            short maxFontIdx = 7;
            if (Lst_CharInfo_Text.Count > Scr_Start) {
                int firstCharIdx = Scr_Start;
                byte alignment = Lst_CharInfo_Text[Scr_Start].alignment;
                for (int i = Scr_Start; i < Text.Length; i++) {
                    // Hidden characters join the current line and add to its height but not to its
                    // width.
                    while (i < Text.Length && Lst_CharInfo_Text[i].hide) {
                        if (maxheight < Lst_CharInfo_Text[i].height) {
                            maxheight = Lst_CharInfo_Text[i].height;
                            maxFontIdx = Lst_CharInfo_Text[i].idx_Fnt;
                        }
                        Lst_CharInfo_Text[i].line = line;
                        i++;
                    }
                    // The Lst_LineInfo index and the line counter grow together from 0, so a
                    // character's line value can index Lst_LineInfo, as Line_Calc_PosY expects.
                    Lst_CharInfo_Text[i].line = line;
                    if (Text[i] == '\n') {
                        Lst_CharInfo_Text[i].height = maxHeight;
                        if (maxheight == 0) {
                            // Half of the extra spacing, (LineSpace - 1) * height, goes above the
                            // line and the rest below. The %2 term adds 1 when the integer extra
                            // is odd. Example: height 20 with LineSpace 1.5 gives 5 above and then
                            // 25 more, 30 in total.
                            posY += (short)((maxHeight * (LineSpace - 1f)) / 2f + (int)(maxHeight * (LineSpace - 1f)) % 2);
                            Lst_LineInfo.Add(new LineInfo(string.Empty, firstCharIdx, i, MarginLeft, posY, maxHeight, maxFontIdx));
                            posY += (short)(maxHeight + (maxHeight * (LineSpace - 1f)) / 2f);
                        }
                        else {
                            posY += (short)((maxheight * (LineSpace - 1f)) / 2f + (int)(maxheight * (LineSpace - 1f)) % 2);
                            Lst_LineInfo.Add(new LineInfo(string.Empty, firstCharIdx, i, MarginLeft, posY, maxheight, maxFontIdx));
                            posY += (short)(maxheight + (maxheight * (LineSpace - 1f)) / 2f);
                        }
                        // For lines ending in '\n', alignment is applied here: 1 centres by taking
                        // half the free width, and 2 right-aligns at Width - posX. Wrapped lines
                        // use Line_SetAligment instead.
                        if (alignment == 1) {
                            Lst_LineInfo[Lst_LineInfo.Count - 1].x = (short)((base.Width - MarginLeft - posX) / 2 + MarginLeft);
                        }
                        else if (alignment == 2) {
                            Lst_LineInfo[Lst_LineInfo.Count - 1].x = (short)(base.Width - MarginLeft - posX + MarginLeft);
                        }
                        // Layout stops once the first character of the next line would cross maxY.
                        // Scr_End then ends on this newline.
                        if (i + 1 < Text.Length && posY + Lst_CharInfo_Text[i + 1].height > maxY) {
                            Scr_End = i;
                            break;
                        }
                        line++;
                        posX = MarginLeft;
                        if (i + 1 < Text.Length) {
                            alignment = Lst_CharInfo_Text[i + 1].alignment;
                        }
                        else {
                            alignment = 0;
                        }
                        charCount = 0;
                        spaceCount = 0;
                        spaceWidth = 0;
                        extraWidth = 0;
                        maxheight = 0;
                        maxFontIdx = 7;
                        splitStart = i + 1;
                        firstCharIdx = splitStart;
                        Scr_End = i;
                    }
                    else {
                        // spaceWidth is taken from the ins of the first space on the line; every
                        // space adds to spaceCount.
                        if (Text[i] == ' ') {
                            if (spaceWidth == 0) {
                                spaceWidth = Lst_CharInfo_Text[i].ins;
                            }
                            spaceCount++;
                        }
                        else if (Regex.IsMatch(Text[i].ToString(), "")) {
                            charCount++;
                            // Once charCount reaches 7 and the line has spaces, the line may run
                            // past maxWidth by half the spaces, rounded up, times spaceWidth. For
                            // example, 5 spaces of width 4 allow (2 + 1) * 4 = 12 extra pixels.
                            if (charCount >= 7 && spaceCount > 0) {
                                extraWidth = (spaceCount / 2 + spaceCount % 2) * spaceWidth;
                            }
                        }
                        // Line_CharProperty may set pairChar. In that case posX grows once and i
                        // skips the second half of the pair.
                        Line_CharProperty(ref pairChar, line, graphics, i);
                        if (!Lst_CharInfo_Text[i].hide) {
                            posX += (short)(Lst_CharInfo_Text[i].width + Lst_CharInfo_Text[i].ins);
                            if (pairChar) {
                                i++;
                            }
                        }
                        if (maxheight < Lst_CharInfo_Text[i].height) {
                            maxheight = Lst_CharInfo_Text[i].height;
                            maxFontIdx = Lst_CharInfo_Text[i].idx_Fnt;
                        }
                        // Trailing hidden characters are pulled into the current line before the
                        // overflow test, so a break never lands just before them.
                        while (i + 1 < Text.Length && Lst_CharInfo_Text[i + 1].hide) {
                            Lst_CharInfo_Text[i + 1].line = line;
                            i++;
                        }
                        // The line wraps when the next character would cross the allowed width. A
                        // newline that would overflow joins this line as its end; any other
                        // character makes Line_Split choose the break index.
                        if (i + 1 < Text.Length && posX + Lst_CharInfo_Text[i + 1].width > maxWidth + extraWidth) {
                            int splitIdx;
                            if (Text[i + 1] == '\n') {
                                i++;
                                Lst_CharInfo_Text[i].line = line;
                                splitIdx = i;
                            }
                            else {
                                i = Line_Split(splitStart, i, line);
                                splitIdx = i;
                            }
                            splitStart = splitIdx;
                            posY += (short)((maxheight * (LineSpace - 1f)) / 2f + (int)(maxheight * (LineSpace - 1f)) % 2);
                            Lst_LineInfo.Add(new LineInfo(string.Empty, firstCharIdx, splitStart, MarginLeft, posY, maxheight, maxFontIdx));
                            posY += (short)(maxheight + (maxheight * (LineSpace - 1f)) / 2f);
                            // The same height stop as for newline-ended lines, measured from the
                            // character after the break.
                            if (splitStart + 1 < Text.Length && posY + Lst_CharInfo_Text[splitStart + 1].height > maxY) {
                                Scr_End = splitStart;
                                break;
                            }
                            line++;
                            Line_SetAligment(posX, alignment, i);
                            posX = MarginLeft;
                            if (i + 1 < Text.Length) {
                                alignment = Lst_CharInfo_Text[i + 1].alignment;
                            }
                            else {
                                alignment = 0;
                            }
                            charCount = 0;
                            spaceCount = 0;
                            spaceWidth = 0;
                            extraWidth = 0;
                            maxFontIdx = 7;
                            maxheight = 0;
                            splitStart = i + 1;
                            firstCharIdx = splitStart;
                            Scr_End = i;
                        }
                        else if (i + 1 == Text.Length) {
                            posY += (short)((maxheight * (LineSpace - 1f)) / 2f + (int)(maxheight * (LineSpace - 1f)) % 2);
                            Lst_LineInfo.Add(new LineInfo(string.Empty, firstCharIdx, i, MarginLeft, posY, maxheight, maxFontIdx));
                            posY += (short)(maxheight + (maxheight * (LineSpace - 1f)) / 2f);
                            Line_SetAligment(posX, alignment, i);
                        }
                        else if (i + 1 > Text.Length) {
                            i = Text.Length - 1;
                            posY += (short)((maxheight * (LineSpace - 1f)) / 2f + (int)(maxheight * (LineSpace - 1f)) % 2);
                            Lst_LineInfo.Add(new LineInfo(string.Empty, firstCharIdx, i, MarginLeft, posY, maxheight, maxFontIdx));
                            Line_SetAligment(posX, alignment, i);
                        }
                        Scr_End = i;
                    }
                }
            }
            for (int j = Scr_Start; j <= Scr_End; j++) {
                Lst_CharInfo_Text[j].needUpdata = true;
            }
            graphics.Dispose();
            // Justification (Alg_Line == 1) needs two X passes. The first computes positions
            // without attIns so that Line_Calc_CharSpace can read how far each line falls short.
            // The final pass below then includes the new attIns values.
            if (Alg_Line == 1 && Lst_LineInfo.Count > 0) {
                for (int k = Scr_Start; k <= Scr_End; k++) {
                    Lst_CharInfo_Text[k].attIns = 0;
                }
                Line_Calc_PosX();
                Line_Calc_CharSpace();
            }
            Line_Calc_PosX();
            Line_Calc_PosY();
        }

        /// <summary>
        /// Spreads the leftover width of each line over its characters as attIns. Only lines that
        /// reach the right edge or do not end in '\n' are touched, so a short line ending a
        /// paragraph keeps its natural spacing. remain is negative when a line overflows.
        /// </summary>
        private void Line_Calc_CharSpace() {
            int rightEdge = base.Width - MarginLeft;
            short charSpace = 0;
            for (int i = 0; i < Lst_LineInfo.Count; i++) {
                if (Lst_CharInfo_Text[Lst_LineInfo[i].lastCharIdx].idx_PosX + Lst_CharInfo_Text[Lst_LineInfo[i].lastCharIdx].width >= rightEdge || Text[Lst_LineInfo[i].lastCharIdx] != '\n') {
                    int spaceCount = 0;
                    int charCount = 0;
                    int remain = rightEdge - (Lst_CharInfo_Text[Lst_LineInfo[i].lastCharIdx].idx_PosX + Lst_CharInfo_Text[Lst_LineInfo[i].lastCharIdx].width);
                    // The line's last character is left out. Leading spaces are skipped, as are
                    // hidden characters and second halves of pairs.
                    for (int j = Lst_LineInfo[i].firstCharIdx; j < Lst_LineInfo[i].lastCharIdx; j++) {
                        if (!Lst_CharInfo_Text[j].hide && Lst_CharInfo_Text[j].byteInfo != 2) {
                            if (Text[j] == ' ' && j == Lst_LineInfo[i].firstCharIdx) {
                                j++;
                                while (Text[j] == ' ') {
                                    j++;
                                }
                            }
                            if (Text[j] == ' ') {
                                spaceCount++;
                            }
                            else if (Text[j] != '\n') {
                                charCount++;
                            }
                        }
                    }
                    // If a line has spaces, only the spaces take the extra width; otherwise every
                    // counted character shares it. Example: remain 7 over 3 spaces gives charSpace
                    // 2 with 1 left, so the first space gets 3 and the others 2. With remain -5
                    // over 2 spaces, truncating division gives -2 with -1 left, so the first space
                    // gets -3.
                    if (spaceCount > 0) {
                        charSpace = (short)(remain / spaceCount);
                        remain -= charSpace * spaceCount;
                    }
                    else if (charCount > 0) {
                        charSpace = (short)(remain / (spaceCount + charCount));
                        remain -= charSpace * (spaceCount + charCount);
                    }
                    for (int k = Lst_LineInfo[i].firstCharIdx; k < Lst_LineInfo[i].lastCharIdx; k++) {
                        if (!Lst_CharInfo_Text[k].hide && Lst_CharInfo_Text[k].byteInfo != 2) {
                            if (Text[k] == ' ' && k == Lst_LineInfo[i].firstCharIdx) {
                                k++;
                                while (Text[k] == ' ') {
                                    k++;
                                }
                            }
                            if (spaceCount > 0) {
                                if (Text[k] == ' ') {
                                    Lst_CharInfo_Text[k].attIns = charSpace;
                                    if (remain > 0) {
                                        Lst_CharInfo_Text[k].attIns += 1;
                                        remain--;
                                    }
                                    else if (remain < 0) {
                                        Lst_CharInfo_Text[k].attIns += -1;
                                        remain++;
                                    }
                                }
                            }
                            else {
                                Lst_CharInfo_Text[k].attIns = charSpace;
                                if (remain > 0) {
                                    Lst_CharInfo_Text[k].attIns += 1;
                                    remain--;
                                }
                                else if (remain < 0) {
                                    Lst_CharInfo_Text[k].attIns = -1;
                                    remain++;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Within each line, X starts at LineInfo.x and grows by width + ins + attIns for each
        /// visible character. A hidden character takes the X of the character that follows it.
        /// </summary>
        private void Line_Calc_PosX() {
            for (int i = 0; i < Lst_LineInfo.Count; i++) {
                int posX = Lst_LineInfo[i].x;
                for (int j = Lst_LineInfo[i].firstCharIdx; j <= Lst_LineInfo[i].lastCharIdx; j++) {
                    Lst_CharInfo_Text[j].idx_PosX = (short)posX;
                    if (!Lst_CharInfo_Text[j].hide) {
                        posX += Lst_CharInfo_Text[j].width + Lst_CharInfo_Text[j].ins + Lst_CharInfo_Text[j].attIns;
                    }
                }
            }
        }

        /// <summary>
        /// Places characters vertically so that mixed fonts share a baseline. Descent and line
        /// spacing are converted from font design units as size * metric / emHeight. Metrics for
        /// the current line come from its maxFontIdx and are reloaded whenever the next character
        /// starts a new line.
        /// </summary>
        private void Line_Calc_PosY() {
            if (Text.Length > 0 && Lst_LineInfo.Count > 0) {
                int lineY = Lst_LineInfo[0].y;
                int lineMaxHeight = Lst_LineInfo[0].maxheight;
                float lineDescent = 0;
                bool pairChar = false;
                Font font = IndexToFont(Lst_LineInfo[0].maxFontIdx);
                float lineHeight = Lst_LineInfo[0].maxheight;
                FontFamily fontFamily = new FontFamily(font.Name);
                font = new Font(fontFamily, font.Size, font.Style, GraphicsUnit.Point);
                lineDescent = font.Size * fontFamily.GetCellDescent(FontStyle.Regular) / fontFamily.GetEmHeight(FontStyle.Regular);
                float lineSpacing = font.Size * fontFamily.GetLineSpacing(FontStyle.Regular) / fontFamily.GetEmHeight(FontStyle.Regular);
                for (int i = Scr_Start; i <= Scr_End; i++) {
                    (Font, Color) fontAndColor = IndexToFontAndColor(Lst_CharInfo_Text[i].idx_Fnt);
                    FontFamily charFamily = new FontFamily(fontAndColor.Item1.Name);
                    Font charFont = new Font(charFamily, fontAndColor.Item1.Size, fontAndColor.Item1.Style, GraphicsUnit.Point);
                    float ascent = charFont.Size * charFamily.GetCellAscent(FontStyle.Regular) / charFamily.GetEmHeight(FontStyle.Regular);
                    float descent = charFont.Size * charFamily.GetCellDescent(FontStyle.Regular) / charFamily.GetEmHeight(FontStyle.Regular);
                    float charLineSpacing = charFont.Size * charFamily.GetLineSpacing(FontStyle.Regular) / charFamily.GetEmHeight(FontStyle.Regular);
                    // The character's bottom is aligned to the line bottom, then shifted by the
                    // difference between the line font's descent and its own descent. Example:
                    // lineHeight 30, char height 15, descents 4 and 2, scale 1 give 30 - 15 - 2 =
                    // 13.
                    float offsetY = lineHeight - Lst_CharInfo_Text[i].height - (lineDescent - descent) * scale;
                    Lst_CharInfo_Text[i].idx_PosY = (short)(lineY + (int)Math.Round((double)offsetY));
                    // A hidden character at the end of a line still triggers the switch to the
                    // next line's metrics.
                    if (Lst_CharInfo_Text[i].hide) {
                        if (i < Scr_End && Lst_CharInfo_Text[i].line < Lst_CharInfo_Text[i + 1].line) {
                            lineHeight = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxheight;
                            font = IndexToFont(Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxFontIdx);
                            fontFamily = new FontFamily(font.Name);
                            font = new Font(fontFamily, font.Size, font.Style, GraphicsUnit.Point);
                            lineDescent = font.Size * fontFamily.GetCellDescent(FontStyle.Regular) / fontFamily.GetEmHeight(FontStyle.Regular);
                            lineSpacing = font.Size * fontFamily.GetLineSpacing(FontStyle.Regular) / fontFamily.GetEmHeight(FontStyle.Regular);
                            lineY = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].y;
                            lineMaxHeight = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxheight;
                        }
                    }
                    else {
                        // The second half of a pair gets the same Y as the first.
                        if (Lst_CharInfo_Text[i].byteInfo == 1) {
                            Lst_CharInfo_Text[i + 1].idx_PosY = Lst_CharInfo_Text[i].idx_PosY;
                        }
                        if (Lst_CharInfo_Text[i].byteInfo == 1) {
                            // Characters with idx_Fnt 10 are shifted up by lineSpacing minus their
                            // ascent.
                            if (Lst_CharInfo_Text[i].idx_Fnt == 10) {
                                offsetY = offsetY - lineSpacing + ascent;
                                Lst_CharInfo_Text[i].idx_PosY = (short)(lineY + (int)Math.Round(offsetY));
                                Lst_CharInfo_Text[i + 1].idx_PosY = (short)(lineY + (int)Math.Round(offsetY));
                            }
                            else if (Lst_CharInfo_Text[i].idx_Style == 9) {
                                lineSpacing = charLineSpacing;
                            }
                            else {
                                lineSpacing = charLineSpacing;
                            }
                            pairChar = true;
                        }
                        else if (Lst_CharInfo_Text[i].idx_Fnt == 10) {
                            offsetY -= (lineSpacing - ascent) * scale;
                            Lst_CharInfo_Text[i].idx_PosY = (short)(lineY + (int)Math.Round(offsetY));
                        }
                        else if (Lst_CharInfo_Text[i].idx_Style == 9) {
                            lineSpacing = charLineSpacing;
                        }
                        else {
                            lineSpacing = charLineSpacing;
                        }
                        if (lineMaxHeight < Lst_CharInfo_Text[i].height) {
                            lineMaxHeight = Lst_CharInfo_Text[i].height;
                        }
                        // The second half of a pair was already positioned, so it is skipped.
                        if (pairChar) {
                            i++;
                            pairChar = false;
                        }
                        // line values index Lst_LineInfo directly, as Line_AutoWarp numbers lines
                        // in step with the entries it adds.
                        if (i < Scr_End && Lst_CharInfo_Text[i].line < Lst_CharInfo_Text[i + 1].line) {
                            lineHeight = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxheight;
                            font = IndexToFont(Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxFontIdx);
                            fontFamily = new FontFamily(font.Name);
                            font = new Font(fontFamily, font.Size, font.Style, GraphicsUnit.Point);
                            lineDescent = font.Size * fontFamily.GetCellDescent(FontStyle.Regular) / fontFamily.GetEmHeight(FontStyle.Regular);
                            lineSpacing = font.Size * fontFamily.GetLineSpacing(FontStyle.Regular) / fontFamily.GetEmHeight(FontStyle.Regular);
                            lineY = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].y;
                            lineMaxHeight = Lst_LineInfo[(int)Lst_CharInfo_Text[i + 1].line].maxheight;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Chooses the last index kept on the current line when the line overflows after index i.
        /// Guided by the idx_Model values, it moves the break back so that runs stay together. Each
        /// candidate is used only if it lies after idx_Start, so otherwise the break stays at i.
        /// </summary>
        private int Line_Split(int idx_Start, int i, short line) {
            int oldIdx = i;
            // When the overflowing character has model 1, the break moves back to the nearest
            // visible character whose model is not 1.
            if (Lst_CharInfo_Text[i].idx_Model == 1) {
                int j;
                for (j = i - 1; j > idx_Start; j--) {
                    while (Lst_CharInfo_Text[j].hide && j > idx_Start) {
                        j--;
                    }
                    if (Lst_CharInfo_Text[j].idx_Model != 1) {
                        if (idx_Start < j) {
                            i = j;
                        }
                        break;
                    }
                }
            }
            else if (Lst_CharInfo_Text[i + 1].idx_Model == 2) {
                while (i + 1 < Text.Length && Lst_CharInfo_Text[i + 1].hide) {
                    Lst_CharInfo_Text[i + 1].line = line;
                    i++;
                }
                for (int k = i; k > idx_Start; k--) {
                    while (Lst_CharInfo_Text[k].hide && k > idx_Start) {
                        k--;
                    }
                    while (Lst_CharInfo_Text[k].idx_Model == 2 && k > idx_Start) {
                        k--;
                    }
                    if (Lst_CharInfo_Text[k].idx_Model == 0 && Lst_CharInfo_Text[k].byteInfo != 1 && Lst_CharInfo_Text[k].byteInfo != 2) {
                        if (k + 1 < Text.Length - 1 && Lst_CharInfo_Text[k + 1].idx_Model != -1) {
                            k--;
                        }
                        if (idx_Start < k) {
                            i = k;
                        }
                        break;
                    }
                    if (Lst_CharInfo_Text[k].idx_Model == 1 && Lst_CharInfo_Text[k].byteInfo != 1 && Lst_CharInfo_Text[k].byteInfo != 2) {
                        while (Lst_CharInfo_Text[k].idx_Model == 1 && k > idx_Start) {
                            k--;
                        }
                        if (idx_Start < k) {
                            i = k;
                        }
                        break;
                    }
                }
            }
            else if (i + 1 < Text.Length && Lst_CharInfo_Text[i].idx_Model == -1 && Lst_CharInfo_Text[i].byteInfo != 2 && (Lst_CharInfo_Text[i + 1].idx_Model == -1 || Lst_CharInfo_Text[i + 1].idx_Model == 2)) {
                while (i + 1 < Text.Length && Lst_CharInfo_Text[i + 1].hide) {
                    Lst_CharInfo_Text[i + 1].line = line;
                    i++;
                }
                for (int l = i - 1; l > idx_Start; l--) {
                    while (Lst_CharInfo_Text[l].hide && l > idx_Start) {
                        l--;
                    }
                    if (Lst_CharInfo_Text[l].idx_Model == -1 && Lst_CharInfo_Text[l].byteInfo != 2) {
                        continue;
                    }
                    while (Lst_CharInfo_Text[l].idx_Model == 1 && l > idx_Start) {
                        l--;
                    }
                    if (idx_Start < l) {
                        i = l;
                    }
                    break;
                }
            }
            // Characters moved off the line get line -1. Line_AutoWarp then continues from the
            // returned index + 1 and lays them out again on the next line.
            if (oldIdx > i) {
                while (oldIdx > i) {
                    Lst_CharInfo_Text[oldIdx].line = -1;
                    oldIdx--;
                }
            }
            return i;
        }
    }
}
