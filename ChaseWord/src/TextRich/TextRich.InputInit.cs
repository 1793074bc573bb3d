/*
 * Handles the TextRich control's input events, resizing, state reset and the rebuild of its
 * per-character list from Text. Mouse release turns the drag or Shift anchor into a selection.
 * Navigation keys are routed through ProcessCmdKey to numbered KeyEventPress codes, and editing
 * keys and typed characters go to named EditAction commands. The selection fields, scr_CurrIdx,
 * Scr_Start and Scr_End, and the shiftKeepDown/ctrlKeepDown flags are shared across these
 * handlers. ProcessCmdKey sets the modifier flags and OnKeyUp clears them. CreateText normalizes
 * Text, rebuilds Lst_CharInfo_Text, clamps the caret index, rebuilds the shown lines, and then
 * either repaints or scrolls to the caret.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace ChaseWord.TextRich {
    public partial class TextRich : Control {

        #region 鼠标事件处理
        /// <summary>
        /// Acts only on a left-button release with text and line info present. Without a drag or
        /// Shift, it drops any selection and moves the caret to the click. Otherwise it marks the
        /// characters between selectStart and selectEnd and copies them into selectString.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if ((Text.Length > 0) && (Lst_LineInfo.Count > 0))
                {
                    if ((selectStart >= 0) && (selectEnd >= 0))
                    {
                        if ((mouseKeepDown == false) && (shiftKeepDown == false))
                        {
                            Clear_SelectString(true);
                            Mouse_Find_CurrIdx(new Point(e.X, e.Y));
                        }
                        else
                        {
                            if (shiftKeepDown)
                            {
                                Clear_SelectString(false);
                                Mouse_Find_CurrIdx(new Point(e.X, e.Y));
                                // With Shift held, selectStart stays as the anchor and only the
                                // end moves to the clicked index, so Shift-click extends the
                                // existing selection.
                                selectEnd = scr_CurrIdx;
                            }
                            if ((selectStart >= 0) && (selectEnd >= 0))
                            {
                                if (selectStart < selectEnd)
                                {
                                    // The range is half-open and selectEnd is excluded. For
                                    // example, start 3 and end 7 mark indices 3 to 6, and
                                    // selectString takes 4 characters.
                                    for (int i = selectStart; i < selectEnd; i++)
                                    {
                                        Lst_CharInfo_Text[i].isSelect = true;
                                    }
                                    selectString = SubString(selectStart, selectEnd - selectStart);
                                }
                                else if (selectStart > selectEnd)
                                {
                                    // For a backwards selection, when the end lands on a character
                                    // whose byteInfo is 2, selectEnd steps back one, so the marked
                                    // range starts one index earlier.
                                    if (Lst_CharInfo_Text[selectEnd].byteInfo == 2)
                                    {
                                        selectEnd--;
                                    }
                                    for (int i = selectEnd; i < selectStart; i++)
                                    {
                                        Lst_CharInfo_Text[i].isSelect = true;
                                    }
                                    selectString = SubString(selectEnd, selectStart - selectEnd);
                                }
                                else
                                {
                                    // Equal start and end means nothing was selected, so both
                                    // indices go back to the -1 "no selection" value.
                                    selectStart = -1;
                                    selectEnd = -1;
                                }
                            }
                        }
                        Invalidate();
                    }
                    else
                    {
                        // Without two valid indices, all selection state is reset, including the
                        // text.
                        selectStart = -1;
                        selectEnd = -1;
                        selectString = string.Empty;
                    }
                    mouseKeepDown = false;
                    MyCaret_Updata();
                }
                // Caret_Old_X is refreshed on every left release, even when there is no text.
                Caret_Old_X = this.Caret_X;
            }
            base.OnMouseUp(e);
        }
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            RestTimer();
            // Keeps calling ShowCursor(1) until it returns a non-negative value. The body calls it
            // again, so each pass of the loop makes two calls.
            while (TextRich.ShowCursor(1) < 0)
            {
                TextRich.ShowCursor(1);
            }
            // A negative Delta scrolls down by lineMoveNum lines. A positive or zero Delta scrolls
            // up by the same amount.
            if (e.Delta < 0)
            {
                Line_Mouse_MoveDown(this.lineMoveNum);
            }
            else
            {
                Line_Mouse_MoveUp(this.lineMoveNum);
            }
            base.OnMouseWheel(e);

        }

        #endregion

        #region 获取焦点处理，展示光标
        protected override void OnEnter(EventArgs e)
        {
            // Gaining focus puts the caret at the top-left margins rather than at scr_CurrIdx.
            Caret_X = MarginLeft;
            Caret_Y = MarginTop;
            MyCaret_Updata();
            base.OnEnter(e);
        }
        #endregion

        #region 键盘事件处理
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only the timer is reset here. The actual key handling happens in ProcessCmdKey and
            // OnKeyPress.
            RestTimer();
            base.OnKeyDown(e);
        }
        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Mirrors the wheel loop: it calls ShowCursor(0) until the result drops below zero.
            while (TextRich.ShowCursor(0) >= 0)
            {
                TextRich.ShowCursor(0);
            }
            // Any key release clears both modifier flags. A held Shift therefore counts again only
            // once ProcessCmdKey sees the next key.
            shiftKeepDown = false;
            ctrlKeepDown = false;
        }
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            // While ctrlKeepDown is set, no character is edited, so control characters produced by
            // Ctrl combinations are never inserted.
            if (!ReadOnly && !ctrlKeepDown)
            {
                // 27 is Escape, 13 is carriage return (Enter) and 8 is Backspace. Escape is the
                // only one of these that does not mark TextChange.
                if (e.KeyChar == (char)27)
                {
                    EditAction("Eacape", string.Empty);
                }
                else if (e.KeyChar == (char)13)
                {
                    EditAction("Enter", string.Empty);
                    TextChange = true;
                }
                else if (e.KeyChar == (char)8)
                {
                    EditAction("BackSpace", string.Empty);
                    TextChange = true;
                }
                else
                {
                    EditAction("Edit", e.KeyChar.ToString());
                    TextChange = true;
                }

            }
            // The key is always marked handled, even when ReadOnly blocks the edit.
            e.Handled = true;
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // shiftKeepDown is set for Shift alone, or for Shift together with Control. Shift with
            // only Alt does not set it.
            if ((ModifierKeys == Keys.Shift) || (((ModifierKeys & Keys.Shift) == Keys.Shift) && ((ModifierKeys & Keys.Control) == Keys.Control)))
            {
                shiftKeepDown = true;
            }
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                ctrlKeepDown = true;
            }
            // Each shifted and unshifted variant maps to the same code, so selecting versus plain
            // moving is decided later from shiftKeepDown. Ctrl+Home or Ctrl+Left gives 10, and
            // returning true consumes the key.
            if ((keyData == (Keys.Control | Keys.Home)) || (keyData == (Keys.Control | Keys.Left)) || (keyData == (Keys.Shift | Keys.Control | Keys.Home)) || (keyData == (Keys.Shift | Keys.Control | Keys.Left)))
            {
                KeyEventPress(10);
                return true;
            }
            if ((keyData == (Keys.Control | Keys.End)) || (keyData == (Keys.Control | Keys.Right)) || (keyData == (Keys.Shift | Keys.Control | Keys.End)) || (keyData == (Keys.Shift | Keys.Control | Keys.Right)))
            {
                KeyEventPress(11);
                return true;
            }
            // The codes are 6 and 7 for Ctrl+Up/Down, 0 and 1 for Home/End, 2 to 5 for Left,
            // Right, Up and Down, and 8 and 9 for PageUp/PageDown.
            if ((keyData == (Keys.Shift | Keys.Control | Keys.Up)) || (keyData == (Keys.Control | Keys.Up)))
            {
                KeyEventPress(6);
                return true;
            }
            if ((keyData == (Keys.Shift | Keys.Control | Keys.Down)) || (keyData == (Keys.Control | Keys.Down)))
            {
                KeyEventPress(7);
                return true;
            }
            if ((keyData == (Keys.Shift | Keys.Home)) || (keyData == Keys.Home))
            {
                KeyEventPress(0);
                return true;
            }
            if ((keyData == (Keys.Shift | Keys.End)) || (keyData == Keys.End))
            {
                KeyEventPress(1);
                return true;
            }
            if ((keyData == (Keys.Shift | Keys.Left)) || (keyData == Keys.Left))
            {
                KeyEventPress(2);
                return true;
            }
            if ((keyData == (Keys.Shift | Keys.Right)) || (keyData == Keys.Right))
            {
                KeyEventPress(3);
                return true;
            }
            if ((keyData == (Keys.Shift | Keys.Up)) || (keyData == Keys.Up))
            {
                KeyEventPress(4);
                return true;
            }
            if ((keyData == (Keys.Shift | Keys.Down)) || (keyData == Keys.Down))
            {
                KeyEventPress(5);
                return true;
            }
            if ((keyData == (Keys.Shift | Keys.PageUp)) || (keyData == Keys.PageUp))
            {
                KeyEventPress(8);
                return true;
            }
            if ((keyData == (Keys.Shift | Keys.PageDown)) || (keyData == Keys.PageDown))
            {
                KeyEventPress(9);
                return true;
            }
            // Ctrl+A and Ctrl+C also work in ReadOnly mode.
            if (keyData == (Keys.Control | Keys.A))
            {
                EditAction("Ctrl+A", string.Empty);
                return true;
            }
            if (keyData == (Keys.Control | Keys.C))
            {
                EditAction("Ctrl+C", string.Empty);
                return true;
            }
            if (!ReadOnly)
            {
                // Tab, Delete, Ctrl+Y and Ctrl+Z are handled only when editable. Only Tab and
                // Delete mark TextChange here.
                if (keyData == Keys.Tab)
                {
                    EditAction("Tab", string.Empty);
                    TextChange = true;
                    return true;
                }
                if (keyData == Keys.Delete)
                {
                    EditAction("Delete", string.Empty);
                    TextChange = true;
                    return true;
                }
                if (keyData == (Keys.Control | Keys.Y))
                {
                    EditAction("Ctrl+Y", string.Empty);
                    return true;
                }
                if (keyData == (Keys.Control | Keys.Z))
                {
                    EditAction("Ctrl+Z", string.Empty);
                    return true;
                }
            }
            // Every other key goes to the default processing.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region 重载修改大小后事件
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // This branch runs only when lines exist and the caret index lies within the shown
            // range. Otherwise the caret is reset to the top-left of the shown text.
            if ((Lst_LineInfo.Count > 0) && ((Scr_Start <= scr_CurrIdx) && (scr_CurrIdx <= Scr_End)))
            {
                // Both heights scale the caret line's maxheight. For example, maxheight 20 with
                // CharSpace 1.2 gives 24, and with LineSpace 1.5 gives 30.
                int currheight = (int)((float)((float)Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].maxheight * CharSpace));
                int maxheight = (int)((float)((float)Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].maxheight * LineSpace));
                // The caret line must fit inside the margins. For example, Height 100 with
                // MarginTop 10 leaves 80, and 80 - 30 is 50, which passes.
                if (((this.Height - (this.MarginTop * 2)) - maxheight) >= 0)
                {
                    if (((this.Width - (this.MarginLeft * 2)) - currheight) >= 0)
                    {
                        if (Scr_Start > 0)
                        {
                            // True when the first shown index is inside a line (neither it nor the
                            // character before it is '\n') or is itself a '\n'. The only case
                            // skipped is when the view starts exactly at a line start.
                            if ((((Text[Scr_Start - 1] != '\n') && (Text[Scr_Start] != '\n')) && (Scr_Start < Text.Length)) || ((Text[Scr_Start] == '\n') && (Scr_Start < Text.Length)))
                            {
                                Line_Find_NewCurr();
                                // After Line_Find_NewCurr recomputes the indices, both are clamped
                                // to the last index, which holds the trailing '\n'.
                                if (Scr_Start >= (Text.Length - 1))
                                {
                                    Scr_Start = Text.Length - 1;
                                }
                                if (scr_CurrIdx >= (Text.Length - 1))
                                {
                                    scr_CurrIdx = Text.Length - 1;
                                }
                            }
                        }
                    }
                }
                // The shown lines are rebuilt for the new size whenever the caret was in view,
                // whether or not the adjustment above ran.
                Line_Resize_Create();
            }
            else
            {
                scr_CurrIdx = Scr_Start;
                Caret_X = MarginLeft;
                Caret_Y = MarginTop;
                Caret_Line = 0;
            }
        }
        #endregion

        #region 初始化
        /// <summary>
        /// Resets all edit, selection, undo and scroll state and empties every list and Text.
        /// Edit_AddLineBreak runs after the clears, so it works on an empty Text.
        /// </summary>
        public void Initialize()
        {
            EditKeyWown = false;
            editCount = 0;
            Scr_Start = 0;
            Scr_End = 0;
            this.selectString = string.Empty;
            this.selectStart = -1;
            this.selectEnd = -1;
            SetSelectBackColor();
            Caret_Old_X = this.MarginLeft;
            caret_OurRange = false;
            Lst_CharInfo_Text.Clear();
            Lst_LineInfo.Clear();
            Lst_EditStack.Clear();
            Lst_ReplaceStack.Clear();
            Text.Clear();
            Lst_CharInfo_Src.Clear();
            Lst_LineInfo_Back.Clear();

            Edit_AddLineBreak();
            sIdx = -1;
            CanUndo = false;
            CanRedo = false;
            // The caret width is the scale rounded up. For example, scale 1.25 gives 2 pixels.
            Caret_Width = (int)(Math.Ceiling( (double) (1f * scale)));
            Graphics g = this.CreateGraphics();
            // The caret height is the measured height of one CJK glyph in Fnt_Edit, with max as
            // the layout bound.
            SizeF sizef = TextRenderer.MeasureText(g, "字", Fnt_Edit, new Size(max, max), TextFormatFlags.PreserveGraphicsTranslateTransform | TextFormatFlags.NoPrefix);
            Caret_Height = (int)sizef.Height;
            g.Dispose();
            TextChange = false;
        }

        #endregion

        #region 正则表达式初始化
        /// <summary>
        /// Stores the three flags and builds the patterns from escaped copies of them. Title lines
        /// must start with TitleFlag and one digit, and group 1 captures the rest. For example,
        /// flag "T" matches "T2Intro" and captures "Intro".
        /// </summary>
        public void RegStr_Refresh(string titelFlag, string memoFlag, string picFlag)
        {
            TitleFlag = titelFlag;
            MemoFlag = memoFlag;
            PicFlag = picFlag;
            parttern_Title = "^" + Regex.Escape(TitleFlag) + "\\d{1}(.*)$";
            pattern_Flag ="〔[(" + Regex.Escape( MemoFlag) +")|("+Regex.Escape(PicFlag)+ ")]\\d+〕";//备注图片
           
        }
        #endregion

        #region 创建text、list
        public void CreateText()
        {
            Lst_CharInfo_Text.Clear();
            // CRLF is replaced before lone CR so that "\r\n" becomes a single '\n' instead of two.
            Text.Replace("\r\n", "\n");
            Text.Replace("\r", "\n");
            string tab = "";
            for (int i = 0; i < TabToSpace; i++)
            {
                tab = tab + " ";
            }
            // Each tab becomes TabToSpace spaces, for example four spaces when TabToSpace is 4.
            Text.Replace("\t", tab);
           
            // Text always ends with '\n', so an empty Text becomes "\n" and the last index is
            // always a line break.
            if ((Text.Length == 0) || (Text[Text.Length - 1] != '\n'))
            {
                Text.Append('\n');
            }
            lst_EastChars = new List<EastChar>(FontMeaSure.Create_WidthList(Fnt_Edit));
            // Text under 150000 characters is built in one call. Larger text is cut into chunks
            // that each end on a '\n', so every chunk holds whole lines.
            if (Text.Length < 150000)
            {
                Lst_CharInfo_Text.AddRange(Task_Create_ListInfo(Text.ToString()));
            }
            else
            {
                List<string> textArr = new List<string>();
                // textCount caps the loop. For example, 160000 characters with thredTextLenght
                // 50000 gives ceil(3.2) = 4 passes.
                int textCount = (int)Math.Ceiling((float)((float)Text.Length / (float)thredTextLenght));
                int index = thredTextLenght;
                int prveSIdx = 0;
                for (int i = 0; i < textCount; i++)
                {
                    if ((prveSIdx + index) < Text.Length)
                    {
                        // Each chunk runs from prveSIdx to the first '\n' at or past prveSIdx plus
                        // thredTextLenght. With no such newline, the remainder becomes the last
                        // chunk.
                        int backIdx = Text.ToString().IndexOf("\n", prveSIdx + index);
                        if (backIdx != -1)
                        {
                            textArr.Add(SubString(prveSIdx, (backIdx + 1) - prveSIdx));
                            prveSIdx = backIdx + 1;
                            continue;
                        }
                        else
                        {
                            textArr.Add(Text.ToString().Substring(prveSIdx));
                            break;
                        }
                    }
                    else
                    {
                        textArr.Add(Text.ToString().Substring(prveSIdx));
                        break;
                    }
                    
                }
                Task<List<CharInfo>>[] taskArr = new Task<List<CharInfo>>[textArr.Count];
                for (int i = 0; i < textArr.Count; i++)
                {
                    // Result is read right after each task starts, so the chunks are built one at
                    // a time and appended in text order. The shared loop variable i is still
                    // current when the lambda reads it.
                    taskArr[i] = Task.Factory.StartNew(() =>
                    {
                        return Task_Create_ListInfo(textArr[i]);
                    });
                    Lst_CharInfo_Text.AddRange(taskArr[i].Result);

                }
            }

            // The caret is clamped to the last index, then pushed forward past hidden characters
            // but never beyond that index.
            if (scr_CurrIdx >= (Text.Length - 1))
            {
                scr_CurrIdx = Text.Length - 1;
            }
            while ((scr_CurrIdx + 1 < Text.Length) && (Lst_CharInfo_Text[scr_CurrIdx].hide))
            {
                scr_CurrIdx++;
            }
            selectString = string.Empty;
            selectStart = -1;
            selectEnd = -1;
            caret_OurRange = false;
            Caret_IsEnd = false;
            Creat_Show_Line();
            // When the caret index is inside the shown range, a repaint is enough. Otherwise
            // Line_MoveTo_Idx scrolls to the caret.
            if ((scr_CurrIdx >= Scr_Start) && (scr_CurrIdx <= Scr_End))
            {
                Refresh();
                MyCaret_Updata();
            }
            else
            {
                Line_MoveTo_Idx(scr_CurrIdx);
            }
        }
        #endregion
    }
}
