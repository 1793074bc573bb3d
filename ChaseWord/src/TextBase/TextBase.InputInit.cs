/*
 * Routes keyboard commands of a custom-drawn text control into caret moves and edit actions, keeps
 * the visible start and caret index valid when the control is resized, and resets or rebuilds the
 * per-character layout data from Text. ProcessCmdKey records Shift and Ctrl state in flags, sends
 * navigation keys to KeyEventPress and sends editing keys to EditAction. Initialize clears text,
 * selection, undo/redo and line data, then measures the caret. CreateText normalizes Text, fills
 * Lst_CharInfo_Text from it, clamps the caret index and scrolls the view to it. RegStr_Refresh
 * rebuilds the marker pattern from a flag string.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ChaseWord.TextBase
{
    public partial class TextBase : Control
    {
        // 鍵盤偵測
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Shift held alone or together with Ctrl sets shiftKeepDown. The navigation branches
            // below match plain and Shift variants alike, so this flag is the only record here of
            // whether Shift was held.
            if (ModifierKeys == Keys.Shift ||
                (ModifierKeys & Keys.Shift) == Keys.Shift && (ModifierKeys & Keys.Control) == Keys.Control)
            {
                shiftKeepDown = true;
            }
            if ((ModifierKeys & Keys.Control) == Keys.Control)
            {
                ctrlKeepDown = true;
            }
            // Ctrl+Home and Ctrl+End jump to the document start or end, with or without Shift. In
            // ReadOnly mode, Ctrl+Left and Ctrl+Right map to the same two jumps.
            if (keyData == (Keys.Control | Keys.Home) || keyData == (Keys.Control | Keys.Shift | Keys.Home) ||
                ReadOnly && (keyData == (Keys.Control | Keys.Left) || keyData == (Keys.Control | Keys.Shift | Keys.Left)))
            {
                // Returning true marks the key as handled, so the base control never receives it.
                KeyEventPress((int)EnumGetString.Ctrl_Home);
                return true;
            }
            else if (keyData == (Keys.Control | Keys.End) || keyData == (Keys.Control | Keys.Shift | Keys.End) ||
                ReadOnly && (keyData == (Keys.Control | Keys.Right) || keyData == (Keys.Control | Keys.Shift | Keys.Right)))
            {
                KeyEventPress((int)EnumGetString.Ctrl_End);
                return true;
            }
            else if ((int)keyData == (int)Keys.Home + (int)Keys.Shift || keyData == Keys.Home)
            {
                // Each test compares keyData exactly, so Home with Ctrl or Alt does not land here.
                // Ctrl+Home is caught by the first branch.
                KeyEventPress((int)EnumGetString.Home);
                return true;
            }
            else if ((int)keyData == (int)Keys.End + (int)Keys.Shift || keyData == Keys.End)
            {
                KeyEventPress((int)EnumGetString.End);
                return true;
            }
            else if ((int)keyData == (int)Keys.Left + (int)Keys.Shift || keyData == Keys.Left)
            {
                KeyEventPress((int)EnumGetString.Left);
                return true;
            }
            else if ((int)keyData == (int)Keys.Right + (int)Keys.Shift || keyData == Keys.Right)
            {
                KeyEventPress((int)EnumGetString.Right);
                return true;
            }
            else if ((int)keyData == (int)Keys.Up + (int)Keys.Shift || keyData == Keys.Up)
            {
                KeyEventPress((int)EnumGetString.Up);
                return true;
            }
            else if ((int)keyData == (int)Keys.Down + (int)Keys.Shift || keyData == Keys.Down)
            {
                KeyEventPress((int)EnumGetString.Down);
                return true;
            }
            else if ((int)keyData == (int)Keys.PageUp + (int)Keys.Shift || keyData == Keys.PageUp)
            {
                KeyEventPress((int)EnumGetString.PageUp);
                return true;
            }
            else if ((int)keyData == (int)Keys.PageDown + (int)Keys.Shift || keyData == Keys.PageDown)
            {
                KeyEventPress((int)EnumGetString.PageDown);
                return true;
            }
            else if ((int)keyData == (int)Keys.A + (int)Keys.Control)
            {
                // Select-all and copy are checked before the ReadOnly test, so they also work when
                // the control is read-only.
                EditAction("Ctrl+A", string.Empty);
                return true;
            }
            else if ((int)keyData == (int)Keys.C + (int)Keys.Control)
            {
                EditAction("Ctrl+C", string.Empty);
                return true;
            }
            else
            {
                if (!ReadOnly)
                {
                    // Tab and Delete set TextChange after the edit, while Ctrl+Y and Ctrl+Z leave
                    // the flag unchanged here.
                    if (keyData == Keys.Tab)
                    {
                        EditAction("Tab", string.Empty);
                        TextChange = true;
                        return true;
                    }
                    else if (keyData == Keys.Delete)
                    {
                        EditAction("Delete", string.Empty);
                        TextChange = true;
                        return true;
                    }
                    else if ((int)keyData == (int)Keys.Y + (int)Keys.Control)
                    {
                        EditAction("Ctrl+Y", string.Empty);
                        return true;
                    }
                    else if ((int)keyData == (int)Keys.Z + (int)Keys.Control)
                    {
                        EditAction("Ctrl+Z", string.Empty);
                        return true;
                    }
                }
            }
            // Keys that matched no branch go to the default Control handling, including Tab,
            // Delete, Ctrl+Y and Ctrl+Z in ReadOnly mode.
            return base.ProcessCmdKey(ref msg, keyData);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (Lst_LineInfo.Count > 0 && Scr_Start <= scr_CurrIdx && scr_CurrIdx <= Scr_End)
            {
                // Both sizes come from the tallest glyph on the caret's line, scaled by CharSpace
                // and LineSpace. For example, maxheight 20 with LineSpace 1.5 gives lineHeight 30.
                int charWidth = (int)(Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].maxheight * CharSpace);
                int lineHeight = (int)(Lst_LineInfo[(int)Lst_CharInfo_Text[scr_CurrIdx].line].maxheight * LineSpace);
                // Repositioning needs room for at least one line and one character inside both
                // margins. It is skipped when the view already starts at index 0.
                if (Height - MarginTop * 2 - lineHeight >= 0 && Width - MarginLeft * 2 - charWidth >= 0 && Scr_Start > 0)
                {
                    if (Text[Scr_Start - 1] != '\n' && Text[Scr_Start] != '\n' && Scr_Start < Text.Length ||
                        Text[Scr_Start] == '\n' && Scr_Start < Text.Length)
                    {
                        // Line_Find_NewCurr recomputes the start when it sits mid-line or on a
                        // line break. The two clamps then keep Scr_Start and scr_CurrIdx at or
                        // below the last index, Text.Length - 1.
                        Line_Find_NewCurr();
                        if (Scr_Start >= Text.Length - 1)
                        {
                            Scr_Start = Text.Length - 1;
                        }
                        if (scr_CurrIdx >= Text.Length - 1)
                        {
                            scr_CurrIdx = Text.Length - 1;
                        }
                    }
                }
                // Line_Resize_Create rebuilds the line layout for the new size, and the return
                // skips the caret reset below.
                Line_Resize_Create();
                return;
            }
            scr_CurrIdx = Scr_Start;
            Caret_X = MarginLeft;
            Caret_Y = MarginTop;
            Caret_Line = 0;
        }
        
        public void Initialize()
        {
            editCount = 0;
            //字符起始位置
            Scr_Start = 0;
            Scr_End = 0;
            selectString = string.Empty;
            // A value of -1 for both ends means no selection, and CreateText resets them to the
            // same values.
            selectStart = -1;
            selectEnd = -1;
            SetSelectBackColor();
            Caret_Old_X = MarginLeft;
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
            //編輯
            CanUndo = false;
            CanRedo = false;
            //游標
            Caret_Width = (int)Math.Ceiling(1.0f * scale);
            System.Drawing.Graphics g = this.CreateGraphics();
            // Caret height is the measured height of one CJK glyph in Fnt_Edit with padding
            // removed. The Graphics object is disposed right after measuring.
            SizeF tp = TextRenderer.MeasureText(g, "字", Fnt_Edit, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
            Caret_Height = (int)tp.Height;
            g.Dispose();
            // TextChange is cleared last, so the reset steps above do not leave the text marked as
            // changed.
            TextChange = false;
        }

        /// <summary>
        /// 更新正規表達式
        /// </summary>
        /// <param name="memoFlag">MemoFlag</param>
        public void RegStr_Refresh(string memoFlag)
        {
            MemoFlag = memoFlag;
            // Regex.Escape makes the flag match literally. With MemoFlag "M", the pattern matches
            // markers such as "〔M12〕", which need one or more digits between the brackets.
            pattern_Flag = "〔" + Regex.Escape(MemoFlag) + @"\d+〕";
        }

        public void CreateText()
        {
            Lst_CharInfo_Text.Clear();
            // "\r\n" is replaced before a lone "\r", so a Windows line break becomes one '\n'
            // rather than two.
            Text = Text.Replace("\r\n", "\n");
            Text = Text.Replace("\r", "\n");

            //轉換TAB字母為對應數量空白
            string spaceStr = "";
            // Each tab becomes TabToSpace spaces, so with TabToSpace 4 one tab turns into four
            // spaces and every later index shifts by three.
            for (int i = 0; i < TabToSpace; i++)
            {
                spaceStr += " ";
            }
            Text = Text.Replace("\t", spaceStr);

            // A trailing '\n' is ensured even for empty text, so Text.Length - 1 is always a valid
            // index and the clamps below stop on that final break.
            if (Text.Length == 0 || Text[Text.Length - 1] != '\n')
            {
                Text.Append('\n');
            }
            // The width list is rebuilt from the current Fnt_Edit before any character info is
            // created from Text.
            lst_EastChars = new List<EastChar>(FontMeaSure.Create_WidthList(Fnt_Edit));
            // Text under 150000 characters is processed in one call. Longer text is cut into
            // line-aligned chunks of at least thredTextLenght characters each, except the last.
            if (Text.Length < 150000)
            {
                Lst_CharInfo_Text.AddRange(Task_Create_ListInfo(Text.ToString()));
            }
            else
            {
                var splitStrs = new List<string>();
                // chunkCount is only an upper bound on the chunk count. The loop stops early once the
                // remaining text fits or no further line break exists.
                var chunkCount = (int)Math.Ceiling((double)Text.Length / (double)thredTextLenght);
                int chunkSize = thredTextLenght;
                int startIndex = 0;
                for (var chunk = 0; chunk < chunkCount; chunk++)
                {
                    int lastIndex;
                    if (startIndex + chunkSize < Text.Length)
                    {
                        // Each chunk is extended to the next line break at or after startIndex +
                        // chunkSize, so no line is split between two chunks. With chunkSize 1000, the first
                        // chunk runs from 0 through the first '\n' at index 1000 or later.
                        lastIndex = Text.ToString().IndexOf("\n", startIndex + chunkSize);
                        if (lastIndex != -1)
                        {
                            splitStrs.Add(SubString(startIndex, lastIndex + 1 - startIndex));
                            startIndex = lastIndex + 1;
                        }
                        else
                        {
                            splitStrs.Add(Text.ToString().Substring(startIndex));
                            break;
                        }
                    }
                    else
                    {
                        splitStrs.Add(Text.ToString().Substring(startIndex));
                        break;
                    }
                }

                var tasks = new Task<List<CharInfo>>[splitStrs.Count];
                for (int i = 0; i < splitStrs.Count; i++)
                {
                    // Each task's Result is read in the same iteration, so chunks run one after
                    // another and are appended in text order, keeping Lst_CharInfo_Text aligned
                    // with Text. The lambda also reads splitStrs[i] before i advances.
                    tasks[i] = Task.Factory.StartNew(() => Task_Create_ListInfo(splitStrs[i]));
                    Lst_CharInfo_Text.AddRange(tasks[i].Result);
                }
            }
            // The caret index is clamped to the final '\n', then moved forward past hidden
            // characters, stopping at the last index.
            if (scr_CurrIdx >= Text.Length - 1)
            {
                scr_CurrIdx = Text.Length - 1;
            }
            while (scr_CurrIdx + 1 < Text.Length && Lst_CharInfo_Text[scr_CurrIdx].hide)
            {
                scr_CurrIdx++;
            }
            // The old selection is dropped because its indices may not match the rebuilt character
            // list.
            selectString = string.Empty;
            selectStart = -1;
            selectEnd = -1;
            caret_OurRange = false;
            Caret_IsEnd = false;

            //显示起点
            Line_MoveTo_Idx(scr_CurrIdx);
        }
    }
}
