/*
 * Turns the main text and its notes into one plain string, Cw.Vert_Text, and also lets the user
 * add, edit and style notes in the Text_Memo control. Creat_VertText either copies the whole main
 * text or only the sections of checked tree nodes. It builds a heading list through
 * File_ExportTxt_GetMenu_List_Vert from the shared MenuList, then swaps each note reference for
 * its note text. It then rewrites headings, punctuation and paired markup. Notes are lines in
 * Text_Memo that begin with "^〔" + MemoFlag + number + "〕". Text_Memo_Insert and Text_Memo_Edit
 * keep that header format, and every change here sets TextChange.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace ChaseWord
{
    public partial class MainFrm
    {
        /// <summary>
        /// Win32 ShowCursor: a nonzero argument raises the display counter and a zero argument
        /// lowers it. The return value is the new counter, and the cursor is visible while the
        /// counter is zero or more.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int ShowCursor(int status);

        /// <summary>
        /// Returns false, after a warning, when Text_Main is empty or only whitespace. Otherwise it
        /// fills Cw.Vert_Text and returns true. The passes run in order on one StringBuilder, and
        /// each regex pass walks its matches from last to first so that edits never shift the index
        /// of a match still to be handled.
        /// </summary>
        private bool Creat_VertText()
        {
            ShowCursor();
            if (Text_Main.Text.Length > 0 && Text_Main.Text.ToString().Trim() != "")
            {
                string menu;
                // Working copy of the notes: tabs and ASCII spaces are dropped, each ideographic
                // space becomes two ASCII spaces, and CRLF, vertical tab and form feed become
                // "\n".
                string txt = Text_Memo.Text.ToString().Replace("\t", "").Replace(" ", "").Replace("\u3000", "  ").Replace("\r\n", "\n").Replace("\u000B", "\n").Replace("\u000C", "\n");
                string info;
                int k;
                // escapeChar finds note headers ("^〔" + MemoFlag + digits + "〕"), textChar finds
                // references in the body, and memoTemp finds headers after they are rewritten with
                // the "⿻" marker.
                string escapeChar = @"\^〔" + Regex.Escape(MemoFlag) + @"\d+〕";
                string textChar = @"〔" + Regex.Escape(MemoFlag) + @"\d+〕";
                string picturePattern = pattern_Picture;
                string memoTemp = @"⿻〔" + Regex.Escape(MemoFlag) + @"\d+〕";

                int checkNum = 0;
                txt = txt.Replace("\r", "\n");

                // Each "^" that opens a note header is swapped for "⿻" (the match minus its first
                // character), so the split further down cuts the notes apart at their headers.
                MatchCollection mc = Regex.Matches(txt, escapeChar);
                for (int i = mc.Count - 1; i >= 0; i--)
                {
                    txt = txt.Remove(mc[i].Index, mc[i].Length);
                    txt = txt.Insert(mc[i].Index, "⿻" + mc[i].Value[1..]);
                }

                MenuList.Clear();
                bool allCopyFlag;
                // Selection mode: if checkboxes are shown and at least one node is checked, only
                // the checked sections are exported. With no checkboxes or nothing checked, the
                // whole text is exported.
                if (Cw.ShowCheck)
                {
                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        if (MyNodeList[i].NodeCheck == true)
                        {
                            checkNum++;
                        }
                    }
                    if (checkNum > 0)
                        allCopyFlag = false;
                    else
                        allCopyFlag = true;
                }
                else
                {
                    allCopyFlag = true;
                }
                if (!allCopyFlag)
                {
                    CheckNodeList.Clear();
                    // CheckNodeList keeps the MyNodeList positions of checked nodes, and the
                    // section slicing below uses those same positions to index G_Matches. The two
                    // lists must therefore stay aligned one to one. Each menu entry is TitleFlag +
                    // the node level + the node text.
                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        if (MyNodeList[i].NodeCheck == true)
                        {
                            CheckNodeList.Add(i);
                            prnNodeList.Add(MyNodeList[i]);
                            string preFix = TitleFlag + MyNodeList[i].NodeLever.ToString();
                            MenuList.Add(preFix + MyNodeList[i].NodeText);
                        }
                    }
                }
                else
                {
                    if (G_Matches != null)
                    {
                        // Whole-text mode builds the menu from every heading match instead, passed
                        // through Title_Format.
                        for (int i = 0; i < G_Matches.Count; i++)
                        {
                            string graduated_Title = G_Matches[i].Value;
                            MenuList.Add(Title_Format(ref graduated_Title));
                        }
                    }
                }
                menu = File_ExportTxt_GetMenu_List_Vert();
                List<string> memo = [];
                // Splitting on "⿻" leaves each note as one piece that starts with its "〔" +
                // MemoFlag header. Pieces that start any other way, such as text before the first
                // note, are skipped.
                string[] strArray = txt.Split('⿻');
                for (int i = 0; i < strArray.Length; i++)
                {
                    if (strArray[i].StartsWith("〔" + MemoFlag))
                    {
                        memo.Add(strArray[i].Trim());
                    }
                }
                if (allCopyFlag)
                {
                    Cw.Vert_Text = new StringBuilder(Text_Main.Text.ToString() + "\n");
                }
                else
                {
                    Cw.Vert_Text = new StringBuilder(10000);
                    if (G_Matches != null)
                    {
                        {
                            int index;
                            string subString;
                            for (int i = 0; i < CheckNodeList.Count; i++)
                            {
                                // A checked section runs from its heading's index to one character
                                // before the next heading's index. For the last heading it runs to
                                // the end of the text. Each section is added after a "\n".
                                k = G_Matches[CheckNodeList[i]].Index;
                                if ((CheckNodeList[i] + 1) < G_Matches.Count)
                                {
                                    index = G_Matches[CheckNodeList[i] + 1].Index - 1;
                                    subString = Text_Main.Text.ToString()[k..index];
                                }
                                else
                                {
                                    subString = Text_Main.Text.ToString()[k..];
                                }
                                Cw.Vert_Text.Append("\n" + subString);
                            }
                        }
                    }
                    Cw.Vert_Text.Append('\n');
                }

                Cw.Vert_Text.Replace("\r\n", "\n").Replace("\u000B", "\n").Replace("\u000C", "\n");
                Cw.Vert_Text.Replace("\r", "\n");
                Cw.Vert_Text.Replace("\t", " ");

                // A run of whitespace that ends in "\n" becomes a single "\n". Trailing spaces go
                // away, and so do blank lines, because \s also matches newlines.
                MatchCollection m = Regex.Matches(Cw.Vert_Text.ToString(), @"\s+\n", RegexOptions.Multiline);
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index, m[i].Length);
                    Cw.Vert_Text.Insert(m[i].Index, "\n");
                }

                m = Regex.Matches(Cw.Vert_Text.ToString(), "^" + TitleFlag, RegexOptions.Multiline);
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index, m[i].Length);
                    Cw.Vert_Text.Insert(m[i].Index, TitleFlag);
                }

                // Picture markup that matches pattern_Picture is deleted outright.
                m = Regex.Matches(Cw.Vert_Text.ToString(), picturePattern, RegexOptions.Multiline);
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index, m[i].Length);
                }
                // m holds the references in the output text and mc the "⿻" headers in the notes
                // copy. The index j is used for both mc and memo, so the j-th header match and the
                // j-th split piece must be the same note.
                m = Regex.Matches(Cw.Vert_Text.ToString(), textChar);
                mc = Regex.Matches(txt, memoTemp);
                bool okFlag = true;

                for (int i = m.Count - 1; i >= 0; i--)
                {
                    for (int j = 0; j < mc.Count; j++)
                    {
                        // A reference matches a header when "⿻" + reference equals the header
                        // match. The reference is then replaced by its note body wrapped in ◤ and
                        // ◥. For example, the note "〔M1〕abc" (MemoFlag "M") turns the reference
                        // "〔M1〕" into "◤abc◥". The header is removed with length mc[j].Length - 1
                        // because the "⿻" is not part of the stored piece.
                        if ("⿻" + m[i].Value == mc[j].Value)
                        {
                            if (j < memo.Count) // Add boundary check
                            {
                                info = memo[j];
                                k = info.IndexOf(mc[j].Value[1..]);
                                if (k >= 0)
                                {
                                    info = info.Remove(k, mc[j].Length - 1);
                                    info = info.Insert(k, "◤");
                                    info += "◥";
                                    Cw.Vert_Text.Remove(m[i].Index, m[i].Length);
                                    Cw.Vert_Text.Insert(m[i].Index, info);
                                    break;
                                }
                                else
                                {
                                    // A header that cannot be found in its note, or a header with
                                    // no matching piece, clears okFlag. The reference stays as it
                                    // is, and one warning is shown after the loop.
                                    okFlag = false;
                                    break;
                                }
                            }
                            else
                            {
                                okFlag = false;
                                break;
                            }
                        }
                    }
                }
                if (!okFlag)
                {
                    MessageBox.Show(_.ChaseWord_00179, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                // Heading lines are TitleFlag followed by one level digit. Each heading is
                // trimmed, which drops the newlines and spaces around it, and then gets as many
                // spaces as its level right after the digit. TitleFlag + "2Intro" becomes
                // TitleFlag + "2  Intro". The insert position assumes TitleFlag is at the start of
                // the trimmed line.
                MatchCollection title = Regex.Matches(Cw.Vert_Text.ToString(), @"^(\n*)" + Regex.Escape(TitleFlag) + @"\d{1}(.*)$", RegexOptions.Multiline);
                for (int i = title.Count - 1; i >= 0; i--)
                {
                    string s = title[i].Value.Trim();
                    int shuPaIndex = s.IndexOf(TitleFlag);
                    int kong = Convert.ToInt32(s.Substring(shuPaIndex + TitleFlag.Length, 1));
                    string t = "";
                    for (int k2 = 1; k2 <= kong; k2++)
                    {
                        t += " ";
                    }
                    s = s.Insert(TitleFlag.Length + 1, t);
                    Cw.Vert_Text.Remove(title[i].Index, title[i].Length);
                    Cw.Vert_Text.Insert(title[i].Index, s);
                }

                // The heading list goes in after the indent pass, so its lines keep the spacing
                // File_ExportTxt_GetMenu_List_Vert gave them. A "p" line separates the list from
                // the body. An empty MenuList gives "" and no list.
                if (menu != "")
                {
                    Cw.Vert_Text.Insert(0, menu + "\np\n");
                }
                Cw.Vert_Text.Replace("\r", "");
                {
                    int lastLength = 0;
                    // Replacing "\n\n" once can leave new pairs behind, for example "\n\n\n"
                    // becomes "\n\n". The loop repeats until no pair is left or the length stops
                    // changing.
                    while (Cw.Vert_Text.ToString().IndexOf("\n\n") != -1 && Cw.Vert_Text.Length != lastLength)
                    {
                        lastLength = Cw.Vert_Text.Length;
                        Cw.Vert_Text.Replace("\n\n", "\n");
                    }
                }

                // A line that begins with "PP", after optional tabs, bell characters, ASCII or
                // ideographic spaces, is cut to "P\n". Everything matched after "PP", including
                // whitespace and the newline, is dropped.
                m = Regex.Matches(Cw.Vert_Text.ToString(), @"^[\t\a 　]*PP\s*", RegexOptions.Multiline);
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index, m[i].Length);
                    Cw.Vert_Text.Insert(m[i].Index, "P\n");
                }

                // ASCII brackets, quotes and punctuation become full-width forms. "..." has to be
                // replaced before ".", or it would become three "。". "//" is removed, and a "_" at
                // the end of a line is dropped.
                Cw.Vert_Text.Replace("[", "【")
                    .Replace("]", "】")
                    .Replace("［", "【")
                    .Replace("］", "】")
                    .Replace("(", "（")
                    .Replace(")", "）")
                    .Replace("“", "『")
                    .Replace("”", "』")
                    .Replace("‘", "「")
                    .Replace("’", "」")
                    .Replace("<", "《")
                    .Replace(">", "》")
                    .Replace(",", "，")
                    .Replace(";", "；")
                    .Replace("!", "！")
                    .Replace(":", "：")
                    .Replace("...", "…")
                    .Replace(".", "。")
                    .Replace("?", "？")
                    .Replace("//", "")
                    .Replace("_\n", "\n");

                Cw.Vert_Text.Replace("_1\n", "\n")
                    .Replace("_2\n", "\n")
                    .Replace("_3\n", "\n")
                    .Replace("_4\n", "\n")
                    .Replace("_5\n", "\n");

                // Paired markup (~~, ``, **, *, _, ==, --) is stripped while the enclosed text is
                // kept. The closing marker is removed before the opening one so that the match
                // index still points at the opening marker. "**" runs before "*" so the
                // single-star pass does not take the double markers apart. The character after the
                // opening marker may not be a space, "|", "^" or the marker itself.
                m = Regex.Matches(Cw.Vert_Text.ToString(), @"~{2}[^ |^~].*?~{2}");
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index + m[i].Length - 2, 2);
                    Cw.Vert_Text.Remove(m[i].Index, 2);
                }
                m = Regex.Matches(Cw.Vert_Text.ToString(), @"`{2}[^ |^`].*?`{2}");
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index + m[i].Length - 2, 2);
                    Cw.Vert_Text.Remove(m[i].Index, 2);
                }

                m = Regex.Matches(Cw.Vert_Text.ToString(), @"\*{2}[^ |^\*].*?\*{2}");
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index + m[i].Length - 2, 2);
                    Cw.Vert_Text.Remove(m[i].Index, 2);
                }

                m = Regex.Matches(Cw.Vert_Text.ToString(), @"\*{1}[^ |^\*].*?\*{1}");
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index + m[i].Length - 1, 1);
                    Cw.Vert_Text.Remove(m[i].Index, 1);
                }

                m = Regex.Matches(Cw.Vert_Text.ToString(), @"_{1}[^ |^_].*?_{1}");
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index + m[i].Length - 1, 1);
                    Cw.Vert_Text.Remove(m[i].Index, 1);
                }
                m = Regex.Matches(Cw.Vert_Text.ToString(), @"={2}[^ |^=].*?={2}");
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index + m[i].Length - 2, 2);
                    Cw.Vert_Text.Remove(m[i].Index, 2);
                }

                m = Regex.Matches(Cw.Vert_Text.ToString(), @"\-{2}[^ |^\-].*?\-{2}");
                for (int i = m.Count - 1; i >= 0; i--)
                {
                    Cw.Vert_Text.Remove(m[i].Index + m[i].Length - 2, 2);
                    Cw.Vert_Text.Remove(m[i].Index, 2);
                }

                // The result always ends with a newline.
                if (!Cw.Vert_Text.ToString().EndsWith("\n"))
                    Cw.Vert_Text.Append('\n');

                return true;
            }
            MessageBox.Show(_.ChaseWord_00121, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return false;
        }
        /// <summary>
        /// Rebuilds each MenuList entry as a level-0 line indented by one space per level, for
        /// levels 0 to 9. TitleFlag + "2Intro" becomes TitleFlag + "0  Intro\n". A level-0 entry
        /// instead has "目 录" added after its text. Entries that do not start with TitleFlag and a
        /// digit are left out.
        /// </summary>
        private static string File_ExportTxt_GetMenu_List_Vert()
        {
            string graduated;
            string menu = "";
            for (int i = 0; i < MenuList.Count; i++)
            {
                // Surrounding spaces, tabs and newlines are trimmed in two passes, so mixed runs
                // such as " \t" at either end are removed.
                graduated = MenuList[i].Trim(' ').Trim('\t').Trim('\n');
                graduated = graduated.Trim('\t').Trim(' ');
                if (graduated.StartsWith(TitleFlag + "0", StringComparison.Ordinal))
                {
                    menu = menu + TitleFlag + "0" + graduated[(TitleFlag.Length + 1)..] + "目 录\n";
                }
                else if (graduated.StartsWith(TitleFlag + "1", StringComparison.Ordinal))
                {
                    menu = menu + TitleFlag + "0 " + graduated[(TitleFlag.Length + 1)..] + "\n";
                }
                else if (graduated.StartsWith(TitleFlag + "2", StringComparison.Ordinal))
                {
                    menu = menu + TitleFlag + "0  " + graduated[(TitleFlag.Length + 1)..] + "\n";
                }
                else if (graduated.StartsWith(TitleFlag + "3", StringComparison.Ordinal))
                {
                    menu = menu + TitleFlag + "0   " + graduated[(TitleFlag.Length + 1)..] + "\n";
                }
                else if (graduated.StartsWith(TitleFlag + "4", StringComparison.Ordinal))
                {
                    menu = menu + TitleFlag + "0    " + graduated[(TitleFlag.Length + 1)..] + "\n";
                }
                else if (graduated.StartsWith(TitleFlag + "5", StringComparison.Ordinal))
                {
                    menu = menu + TitleFlag + "0     " + graduated[(TitleFlag.Length + 1)..] + "\n";
                }
                else if (graduated.StartsWith(TitleFlag + "6", StringComparison.Ordinal))
                {
                    menu = menu + TitleFlag + "0      " + graduated[(TitleFlag.Length + 1)..] + "\n";
                }
                else if (graduated.StartsWith(TitleFlag + "7", StringComparison.Ordinal))
                {
                    menu = menu + TitleFlag + "0       " + graduated[(TitleFlag.Length + 1)..] + "\n";
                }
                else if (graduated.StartsWith(TitleFlag + "8", StringComparison.Ordinal))
                {
                    menu = menu + TitleFlag + "0        " + graduated[(TitleFlag.Length + 1)..] + "\n";
                }
                else if (graduated.StartsWith(TitleFlag + "9", StringComparison.Ordinal))
                {
                    menu = menu + TitleFlag + "0         " + graduated[(TitleFlag.Length + 1)..] + "\n";
                }
            }
            return menu;
        }
        /// <summary>
        /// Refreshes the tree, the current node and the file info, in that order. It then clears
        /// Text_Main's pending tree-update flag and marks the document as changed.
        /// </summary>
        private void Tree_Node_Update()
        {
            TreeView_TreeNode_Format();
            Show_CurrNode();
            Get_FileInfo();
            Text_Main.Text_Updata_Tree = false;
            TextChange = true;
        }
        /// <summary>
        /// Raises the Win32 display counter until it is zero or more, so the cursor is visible
        /// whatever the counter was before.
        /// </summary>
        private void ShowCursor()
        {
            while (ShowCursor(1) < 0)
                ShowCursor(1);
        }
        /// <summary>
        /// A new memo font or color is applied only when the dialog returns OK, something actually
        /// changed, and the memo is not empty. The control is then re-initialized and its text
        /// reloaded with the old scroll start restored. Any exception from these steps is caught
        /// and ignored, and the dialog is disposed afterwards.
        /// </summary>
        private void Text_Memo_FontSet()
        {
            float oldSize = Text_Memo.Font.Size;
            FontDialog fontDlg = new()
            {
                ShowColor = true,
                Font = Text_Memo.Font,
                Color = Text_Memo.ForeColor
            };
            try
            {
                if (fontDlg.ShowDialog() == DialogResult.OK)
                {
                    // Font equality may not notice a size change, so the old size is compared as
                    // well. Color is compared separately because the font dialog reports it on its
                    // own.
                    if (Text_Memo.Font != fontDlg.Font || oldSize != fontDlg.Font.Size || Text_Memo.ForeColor != fontDlg.Color)
                    {
                        if (Text_Memo.Text.Length > 0)
                        {
                            int currentStartIndex = Text_Memo.Scr_Start;
                            Text_Memo.Fnt_Edit = fontDlg.Font;
                            Cw.Clr_Memo = fontDlg.Color;
                            Cw.Fnt_Memo = fontDlg.Font;
                            Env_MemoDerivedFontSet();
                            string wholeText = Text_Memo.Text.ToString();
                            // Initialize clears the control, so the text is copied out first. It
                            // is then put back as a new StringBuilder and laid out again with
                            // CreateText.
                            Text_Memo.Initialize();
                            if (wholeText != null)
                            {
                                Text_Memo.Scr_CurrIdx = currentStartIndex;
                                Text_Memo.Text = new StringBuilder(wholeText);
                                Text_Memo.CreateText();
                            }
                            Text_Memo.Focus();
                            TextChange = true;
                        }
                    }
                }
            }
            catch
            {
            }
            fontDlg.Dispose();
        }
        /// <summary>
        /// Only the ARGB values are compared, so a named color and an equal literal color count as
        /// no change. An empty memo keeps its old color even if the user picks a new one.
        /// </summary>
        private void Text_Memo_ColorSet()
        {
            ColorDialog colorDlg = new()
            {
                AllowFullOpen = true,
                FullOpen = true,
                Color = Cw.Clr_Memo
            };
            if (colorDlg.ShowDialog() == DialogResult.OK)
            {
                if (Text_Memo.ForeColor.ToArgb() != colorDlg.Color.ToArgb())
                {
                    if (Text_Memo.Text.Length > 0)
                    {
                        Cw.Clr_Memo = colorDlg.Color;
                        Text_Memo.ForeColor = Cw.Clr_Memo;
                        Text_Memo.Clr_Edit = Cw.Clr_Memo;
                        Text_Memo.Refresh();
                        TextChange = true;
                    }
                }
            }
            colorDlg.Dispose();
        }
        /// <summary>
        /// Stored margins are kept unscaled in Cw; the control gets them multiplied by scale and
        /// cast to short. A word-spacing change leads to Refresh_WordSpace. Only when the word
        /// spacing is unchanged does a margin or line-spacing change lead to Refres_Margin_Line.
        /// </summary>
        private void Text_Memo_MarginSet()
        {
            bool lineFlag = false;
            bool wordFlag = false;
            Set_Form frmSet = new()
            {
                Text = _.ChaseWord_00195,
                top_Max = 60,
                left_Max = 60,
                Ctrl_Top = Cw.Memo_MarginTop,
                Ctrl_Left = Cw.Memo_MarginLeft,
                Ctrl_Line = Cw.Memo_LineSpace,
                Ctrl_Word = Cw.Memo_WordSpace
            };
            frmSet.Lable_Top.Text = _.ChaseWord_00196 + " (0 - 60):";
            frmSet.Label_Left.Text = _.ChaseWord_00197 + " (0 - 60):";
            frmSet.ShowDialog();
            if (frmSet.DialogResult == DialogResult.OK)
            {
                // lineFlag records a change to the top margin, left margin or line spacing.
                // wordFlag records a change to word spacing. Both are checked against the old Cw
                // values before those values are overwritten.
                if ((Cw.Memo_MarginTop != frmSet.Ctrl_Top) || (Cw.Memo_MarginLeft != frmSet.Ctrl_Left) || (Cw.Memo_LineSpace != frmSet.Ctrl_Line))
                {
                    lineFlag = true;
                }
                if (Cw.Memo_WordSpace != frmSet.Ctrl_Word)
                {
                    wordFlag = true;
                }
                Cw.Memo_MarginTop = frmSet.Ctrl_Top;
                Cw.Memo_MarginLeft = frmSet.Ctrl_Left;
                Cw.Memo_LineSpace = frmSet.Ctrl_Line;
                Cw.Memo_WordSpace = frmSet.Ctrl_Word;
                Text_Memo.MarginLeft = (short)(Cw.Memo_MarginLeft * scale);
                Text_Memo.MarginTop = (short)(Cw.Memo_MarginTop * scale);
                Text_Memo.LineSpace = Cw.Memo_LineSpace;
                Text_Memo.CharSpace = Cw.Memo_WordSpace;
                if (wordFlag)
                {
                    Text_Memo.Refresh_WordSpace();
                }
                else if (lineFlag)
                {
                    Text_Memo.Refres_Margin_Line();
                }
                TextChange = true;
            }
            frmSet.Dispose();
            Text_Memo.Focus();
        }
        /// <summary>
        /// Asks for a new note and places it in Text_Memo in the same order as the references in
        /// Text_Main. It then inserts the reference "〔" + MemoFlag + number + "〕" at the main
        /// caret. The number is the count of existing headers plus one, so three existing notes
        /// give number 4.
        /// </summary>
        private void Text_Memo_Insert()
        {
            // Any selection in the main text is cleared first, so the caret index read next is a
            // plain insertion point.
            if (Text_Main.selectString.Length > 0 || Text_Main.selectStart > 0 || Text_Main.selectEnd > 0)
            {
                Text_Main.Clear_SelectString(true);
            }
            int sPos = Text_Main.Scr_CurrIdx;
            int start, end;
            string info;
            // The header pattern is anchored per line by Multiline. Only lines that begin with
            // "^〔" + MemoFlag + digits + "〕" count toward the next number.
            string escapeChar = @"^\^〔" + Regex.Escape(MemoFlag) + @"\d+〕.*\r?$";
            MatchCollection m;
            Memo_Form memoFrm = new()
            {
                memo_Text = Text_Memo.Text.ToString(),
                currLanguage = currLanguage
            };
            if (MyBookInfo.Count > 0)
            {
                memoFrm.list.Clear();
                for (int i = 0; i < MyBookInfo.Count; i++)
                {
                    memoFrm.list.Add(MyBookInfo[i].Book_Name + "，" + MyBookInfo[i].Book_Another + "，" + MyBookInfo[i].Book_ReleaseInfo);
                }
            }
            memoFrm.Text = _.ChaseWord_00045;
            memoFrm.text = "\n";
            m = Regex.Matches(Text_Memo.Text.ToString(), escapeChar, RegexOptions.Multiline);
            int memoNumber = m.Count + 1;
            memoFrm.lab_MemoName = "〔" + MemoFlag + memoNumber.ToString() + "〕";
            memoFrm.ShowDialog();
            if (memoFrm.DialogResult == DialogResult.OK)
            {
                string memoInfo, insert_String;
                memoInfo = memoFrm.Text_Memo.Text.ToString().TrimEnd();
                if (!string.IsNullOrEmpty(memoInfo))
                {
                    // The note body is cleaned up: blank lines are collapsed, one leading newline
                    // is removed and all trailing newlines are removed. Any "^〔" + MemoFlag in the
                    // body loses its "^", so the body cannot start a new note header.
                    memoInfo = memoInfo.Replace("\r\n", "\n");
                    {
                        for (int lastLength = 0; memoInfo.IndexOf("\n\n") != -1 && memoInfo.Length != lastLength; lastLength = memoInfo.Length, memoInfo = memoInfo.Replace("\n\n", "\n")) { }
                    }
                    if (memoInfo.StartsWith("\n"))
                    {
                        memoInfo = memoInfo.Remove(0, 1);
                    }
                    if (memoInfo.IndexOf("^〔" + MemoFlag) != -1)
                    {
                        memoInfo = memoInfo.Replace("^〔" + MemoFlag, "〔" + MemoFlag);
                    }

                    while (memoInfo.EndsWith("\n"))
                    {
                        memoInfo = memoInfo.Remove(memoInfo.Length - 1);
                    }

                    string preString;
                    preString = Text_Main.Text.ToString()[..sPos];
                    info = @"\s*〔" + Regex.Escape(MemoFlag) + @"\d+〕";
                    // Placement: with no reference before the caret, the note goes at the start of
                    // the notes. With references before but none after, it is appended at the end.
                    // Otherwise it goes just before the header of the first reference after the
                    // caret.
                    if (!Regex.IsMatch(preString, info))
                    {
                        sPos = 0;
                        // If the notes already begin with "\n", that newline separates the new
                        // note from the next one, so no trailing "\n" is added.
                        if (Text_Memo.Text.Length > 0 && Text_Memo.Text[0] == '\n')
                        {
                            insert_String = "^" + memoFrm.lab_MemoName + memoInfo;
                        }
                        else
                        {
                            insert_String = "^" + memoFrm.lab_MemoName + memoInfo + "\n";
                        }
                    }
                    else
                    {
                        preString = Text_Main.Text.ToString()[sPos..];
                        if (!Regex.IsMatch(preString, info))
                        {
                            sPos = Text_Memo.Text.Length;
                            insert_String = "^" + memoFrm.lab_MemoName + memoInfo + "\n";
                            if (!Text_Memo.Text.ToString().EndsWith("\n"))
                            {
                                insert_String = "\n" + insert_String;
                            }
                        }
                        else
                        {
                            // The first reference after the caret is cut out and cleaned of
                            // whitespace. Its "^" header in the notes then gives the insert
                            // position. If it is not found, sPos is -1 and the note is appended
                            // below.
                            start = preString.IndexOf("〔" + MemoFlag, StringComparison.Ordinal);
                            end = preString.IndexOf("〕", start, StringComparison.Ordinal);
                            info = preString.Substring(start, end - start + 1);
                            info = info.Replace("\n", "");
                            info = info.Replace("\t", "");
                            info = info.Replace("\r", "");
                            info = info.Trim();
                            sPos = Text_Memo.Text.ToString().IndexOf("^" + info, StringComparison.Ordinal);
                            insert_String = "^" + memoFrm.lab_MemoName + memoInfo + "\n";
                            // A newline is put in front when the character before the insert point
                            // is not one, so the new header starts its own line.
                            if (sPos > 0 && !Text_Memo.Text.ToString().Substring(sPos - 1, 1).EndsWith("\n"))
                            {
                                insert_String = "\n" + insert_String;
                            }
                        }
                    }
                    if (sPos == -1)
                    {
                        sPos = Text_Memo.Text.Length;
                    }
                    Text_Memo.Clear_SelectString(false);
                    Text_Memo.Scr_CurrIdx = sPos;
                    bool refreshFormat = false;
                    Text_Memo.caret_OurRange = false;
                    // The notes text is changed before the reference goes into Text_Main. The
                    // reference is inserted at Text_Main's own caret, which has not been moved.
                    // Each control reformats only when its Insert reports that it needs to.
                    Text_Memo.Insert(insert_String, ref refreshFormat);
                    if (refreshFormat)
                    {
                        // Only the lines from the insert point to the end of the inserted string
                        // are formatted again, and the control repaints only while it is visible.
                        Text_Memo.Line_FormatAreaString(Text_Memo.Line_Find_SpecifiedLineStart(sPos), Text_Memo.Line_Find_SpecifiedLineEnd(sPos + insert_String.Length));
                        if (Text_Memo.Visible)
                            Text_Memo.Line_Updata(false, true);
                    }

                    refreshFormat = false;
                    Text_Main.Insert(memoFrm.lab_MemoName, ref refreshFormat);
                    if (refreshFormat)
                    {
                        Text_Main.Line_Updata(false, true);
                    }

                    Get_FileInfo();
                    TextChange = true;
                }
            }
            memoFrm.Dispose();
            Text_Main.ctrlKeepDown = false;
        }
        /// <summary>
        /// Opens the note whose header is "^" + memoName in an edit dialog and writes the changed
        /// body back in place. It shows an error when no such header exists. Nothing is written
        /// back unless the dialog returns OK with a body that differs from the one first shown.
        /// </summary>
        private void Text_Memo_Edit(string memoName)
        {
            if (Text_Main.selectString.Length > 0 || Text_Main.selectStart > 0 || Text_Main.selectEnd > 0)
            {
                Text_Main.Clear_SelectString(true);
            }
            Memo_Form memoForm = new()
            {
                memo_Text = Text_Memo.Text.ToString(),
                currLanguage = currLanguage
            };
            if (MyBookInfo.Count > 0)
            {
                memoForm.list.Clear();
                for (int i = 0; i < MyBookInfo.Count; i++)
                {
                    memoForm.list.Add(MyBookInfo[i].Book_Name + "，" + MyBookInfo[i].Book_Another + "，" + MyBookInfo[i].Book_ReleaseInfo);
                }
            }
            if (Text_Memo.Text.ToString().IndexOf("^" + memoName, StringComparison.Ordinal) != -1)
            {
                memoForm.Text = _.ChaseWord_00046;
                memoForm.lab_MemoName = memoName;
                memoName = memoName.Trim();
                string memo_Text = Text_Memo.Text.ToString().TrimEnd();

                // A note runs from its "^name" header to just past the "\n" that ends before the
                // next header. The last note runs to the end of the text.
                int lastStart = memo_Text.IndexOf("^" + memoName, StringComparison.Ordinal), lastEnd = memo_Text.IndexOf("\n^〔" + MemoFlag, lastStart + memoName.Length, StringComparison.Ordinal);
                if (lastEnd != -1)
                {
                    lastEnd += 1;
                    // The shown body runs from just after the header up to and including the "\n"
                    // before the next header.
                    memoForm.text = Text_Memo.Text.ToString()[(lastStart + "^".Length + memoName.Length)..lastEnd];
                }
                else
                {
                    // For the last note, lastEnd is the full untrimmed text length. Trailing
                    // whitespace after the note therefore falls inside the removed span. One "\n"
                    // is added to the body and doubled newlines are merged once.
                    lastEnd = Text_Memo.Text.Length;
                    memoForm.text = string.Concat(Text_Memo.Text.ToString().Substring(lastStart + "^".Length + memoName.Length, lastEnd - lastStart - "^".Length - memoName.Length), "\n").Replace("\n\n", "\n");
                }
                string memoContent = memoForm.text;
                memoForm.ShowDialog();
                if (memoForm.DialogResult == DialogResult.OK)
                {
                    string memoInfo = memoForm.Text_Memo.Text.ToString().TrimEnd();

                    if (memoContent != memoInfo)
                    {
                        memoInfo = memoInfo.Replace("\r\n", "\n");
                        // Every run of newlines with whitespace between them first becomes "\n\n",
                        // and the loop then collapses the doubles. As a result, whitespace-only
                        // lines disappear and lines are separated by exactly one "\n".
                        memoInfo = Regex.Replace(memoInfo, @"\n*\s*\n", "\n\n");
                        {
                            for (int lastLength = 0; memoInfo.IndexOf("\n\n") != -1 && memoInfo.Length != lastLength; lastLength = memoInfo.Length, memoInfo = memoInfo.Replace("\n\n", "\n")) { }
                        }

                        if (memoInfo.StartsWith("\n"))
                        {
                            memoInfo = memoInfo.Remove(0, 1);
                        }
                        // The body ends with exactly one newline, which keeps the next header at
                        // the start of its own line.
                        memoInfo = memoInfo.TrimEnd() + "\n";
                        if (memoInfo.IndexOf("^〔" + MemoFlag) != -1)
                        {
                            memoInfo = memoInfo.Replace("^〔" + MemoFlag, "〔" + MemoFlag);
                        }
                        Text_Memo.Clear_SelectString(false);
                        // The old header and body span is removed, and the header with its new
                        // body is inserted in its place. Reformatting covers the lines from
                        // lastStart to the end of the new note.
                        Text_Memo.Remove(lastStart, lastEnd - lastStart);

                        bool refreshFormat = false;
                        Text_Memo.caret_OurRange = false;
                        Text_Memo.Insert("^" + memoName + memoInfo, ref refreshFormat);
                        if (refreshFormat)
                        {
                            Text_Memo.Scr_CurrIdx = lastStart;
                            Text_Memo.Line_FormatAreaString(Text_Memo.Line_Find_SpecifiedLineStart(lastStart), Text_Memo.Line_Find_SpecifiedLineEnd(lastStart + "^".Length + memoName.Length + memoInfo.Length));
                            if (Text_Memo.Visible)
                            {
                                Text_Memo.Line_Updata(false, true);
                            }
                        }
                        TextChange = true;
                    }
                }
                memoForm.Close();
            }
            else
            {
                MessageBox.Show(_.ChaseWord_00047, _.ChaseWord_00017, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            memoForm.Dispose();
            Text_Main.ctrlKeepDown = false;
        }

        /// <summary>
        /// Returns the "〔...〕" token around index, or "" when there is none. The "〔" must come
        /// before index and the "〕" at or after it. For text "ab〔M12〕cd" and index 4, start is 2,
        /// end is 6 and the result is "〔M12〕". Index 0, index 2 (on the "〔" itself), an index at or
        /// past the end, and empty text all give "".
        /// </summary>
        private static string Get_InfoText(int index, string text)
        {
            string info = "";
            if (text != "" && index > 0)
            {
                int start = text.LastIndexOf("〔", index - 1);
                if (start != -1 && index < text.Length)
                {
                    int end = text.IndexOf("〕", index);
                    if (start != -1 && end != -1 && start < end)
                    {
                        info = text[start..(end + 1)];
                        // The token is rejected if any "〕" other than its last character, or any
                        // "〔" other than its first, appears between the two brackets. Nested or
                        // broken brackets give "".
                        end = info.IndexOf("〕", 1);
                        start = info.IndexOf("〔", 1);
                        if (end != -1 && end != info.Length - 1)
                            info = "";
                        else if (start != -1 && start != 0)
                            info = "";
                    }
                    else
                    {
                        info = "";
                    }
                }
                else
                {
                    info = "";
                }
            }
            return info;
        }
    }
}
