/*
 * Handles the main window's menus and context menus: each command checks that a document is open
 * (Fname is not empty), checks the read-only flag and the pane that has focus, then calls editing,
 * file and view routines of the same form. The shared field isFocus records the active pane: 1 for
 * the tree list, 2 for the main text and 3 for the memo. Opening and ItemClicked handlers set it,
 * while Env_DropDownOpening and the memo and picture commands read it. Markers in both texts are
 * enclosed in 〔 and 〕. In the memo, a marker preceded by ^ points back to a marker in the main
 * text. Display toggles record their state in Cw and set TextChange.
 */
using System.ComponentModel;
using System.Text;
using System.Text.RegularExpressions;

namespace ChaseWord
{
    public partial class MainFrm
    {
        /// <summary>
        /// 取备注文本中当前位置的标记
        /// </summary>
        private string Get_InfoText_Memo()
        {
            // The result stays empty when the memo is empty, when no bracket pair surrounds the
            // search point, or when the pair found is a ^ back-reference.
            string infoText = "";
            if (Text_Memo.Text.Length > 0)
            {
                // The search starts at the character before the caret. When caret_OurRange is set,
                // the caret index itself is used instead.
                int currIdx = Text_Memo.Scr_CurrIdx - 1;
                if (Text_Memo.caret_OurRange)
                {
                    currIdx++;
                }
                // A caret at the very start gives -1, which is moved to 0 so that LastIndexOf gets
                // a valid start.
                if (currIdx == -1)
                {
                    currIdx = 0;
                }
                // The opening bracket is searched backwards from currIdx, including currIdx, and
                // the closing bracket forwards from the next character. For "ab〔1〕c" with the
                // caret at 4 and caret_OurRange false: currIdx is 3, startIdx is 2 and endIdx is
                // 4, so the result is "〔1〕".
                int startIdx = Text_Memo.Text.ToString().LastIndexOf("〔", currIdx);
                int endIdx = Text_Memo.Text.ToString().IndexOf("〕", currIdx + 1);
                // startIdx must be above 0 because the character before the bracket is read. A
                // bracket at index 0 is never returned, and a bracket preceded by ^ is rejected as
                // a back-reference.
                if (startIdx > 0 && endIdx != -1 && startIdx < endIdx && Text_Memo.Text.ToString().Substring(startIdx - 1, 1) != "^")
                {
                    infoText = Text_Memo.Text.ToString().Substring(startIdx, endIdx - startIdx + 1);
                    // An empty pair carries no marker, so it counts as none.
                    if (infoText == "〔〕")
                    {
                        infoText = "";
                    }
                }
                else
                {
                    infoText = "";
                }
            }
            return infoText;
        }

        /// <summary>
        /// 由备注定位到正文中的标记
        /// </summary>
        private void Memo_RichText_FindText()
        {
            // Follows the ^〔…〕 back-reference nearest the caret in the memo, then selects the
            // first matching marker in the main text and moves focus there.
            try
            {
                // Runs only when the memo holds something other than the characters in
                // charsToTrim.
                if (Text_Memo.Text.ToString().Trim(charsToTrim) != "")
                {
                    // Any old selection in the main text is cleared first, so only the located
                    // marker ends up selected.
                    Text_Main.Clear_SelectString(true);
                    // The backward search starts two characters past the caret, so a "^〔" that
                    // begins at the caret or at the next character is still found. The start is
                    // capped at the last index because LastIndexOf needs a start inside the
                    // string.
                    int idx = Text_Memo.Scr_CurrIdx + 2;
                    if (idx > Text_Memo.Text.Length - 2)
                    {
                        idx = Text_Memo.Text.Length - 1;
                    }
                    int startIdx = Text_Memo.Text.ToString().LastIndexOf("^〔", idx);
                    int endIdx = -1;
                    if (startIdx != -1)
                    {
                        // The closing bracket is the first one at or after the "^〔".
                        endIdx = Text_Memo.Text.ToString().IndexOf("〕", startIdx);
                    }
                    if (startIdx != -1 && endIdx != -1)
                    {
                        // pattern_Memo is matched against the bracketed span, including the ^.
                        // Only the matched text is then looked up in the main text.
                        Match match = Regex.Match(Text_Memo.Text.ToString().Substring(startIdx, endIdx - startIdx + 1), pattern_Memo);
                        if (match.Success)
                        {
                            // Only the first occurrence in the main text is used.
                            idx = Text_Main.Text.ToString().IndexOf(match.Value);
                            if (idx != -1)
                            {
                                // The view is moved to the marker before it is selected.
                                Text_Main.Scr_CurrIdx = idx;
                                Text_Main.Line_MoveTo_Idx(idx);
                                Text_Main.selectStart = idx;
                                Text_Main.selectEnd = idx + match.Value.Length;
                                Text_Main.SelectString();
                                // If the selection runs past the visible end, the view is scrolled
                                // a second time to the selection end.
                                if (Text_Main.selectEnd > Text_Main.Scr_End)
                                {
                                    Text_Main.Line_MoveTo_Idx(Text_Main.selectEnd);
                                }
                                // The caret is left at the end of the selection.
                                Text_Main.Scr_CurrIdx = Text_Main.selectEnd;
                            }
                        }
                    }
                    // The current node is shown and focus goes to the main text even when no
                    // marker was found.
                    Show_CurrNode();
                    isFocus = 2;
                    Text_Main.Focus();
                    Text_Main.MyCaret_Updata();
                }
            }
            catch (Exception ex)
            {
                // Any exception is shown as a message box after the cursor is restored.
                this.ShowCursor();
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Closes the popup tip if one is open. All four ItemClicked handlers here call it, as do
        /// the memo, picture and reference commands, so the tip does not stay on screen under menus
        /// and dialogs.
        /// </summary>
        private void DisposedTip()
        {
            if (showTip != null && !showTip.IsDisposed)
            {
                showTip.Dispose();
            }
        }

        /// <summary>
        /// 设置标题字体
        /// </summary>
        private void Title_Font_Set()
        {
            this.ShowCursor();
            // The dialog starts from the title's current font and color.
            FontDialog fontDialog = new FontDialog
            {
                ShowColor = true,
                Font = Lab_Title.Font,
                Color = Lab_Title.ForeColor
            };
            // Exceptions from showing the dialog or applying its result are discarded, so
            // execution still reaches Dispose.
            try
            {
                if (fontDialog.ShowDialog() == DialogResult.OK)
                {
                    // The choice is applied both to the label and to Cw. TextChange marks the
                    // document as changed.
                    Lab_Title.Font = fontDialog.Font;
                    Lab_Title.ForeColor = fontDialog.Color;
                    Cw.Fnt_Title = fontDialog.Font;
                    Cw.Clr_Title = fontDialog.Color;
                    TextChange = true;
                }
            }
            catch
            {
            }
            fontDialog.Dispose();
        }

        /// <summary>
        /// 设置标题颜色
        /// </summary>
        private void Title_FontColor_Set()
        {
            this.ShowCursor();
            // FullOpen shows the custom-color part of the dialog at once. The picked color is
            // stored in both the label and Cw.Clr_Title.
            ColorDialog colorDialog = new ColorDialog
            {
                AllowFullOpen = true,
                FullOpen = true,
                Color = Lab_Title.ForeColor
            };
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                Lab_Title.ForeColor = colorDialog.Color;
                Cw.Clr_Title = colorDialog.Color;
                TextChange = true;
            }
            colorDialog.Dispose();
        }

        /// <summary>
        /// Removes every token of the form 〔 + one optional non-space character + digits + 〕. For
        /// example, "Intro〔P3〕 end" becomes "Intro end". The result is both written back through
        /// ref and returned.
        /// </summary>
        private static string Title_Format(ref string newTitleStr)
        {
            MatchCollection matches = Regex.Matches(newTitleStr, @"〔\S?\d+〕");
            // Matches are removed from last to first, so the indexes of the earlier matches stay
            // correct after each removal.
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                newTitleStr = newTitleStr.Remove(matches[i].Index, matches[i].Value.Length);
            }
            return newTitleStr;
        }

        private void Tilte_MenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            DisposedTip();
        }

        /// <summary>
        /// A click in the tree's context menu records the tree as the focused pane.
        /// </summary>
        private void Tree_View_MenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            DisposedTip();
            isFocus = 1;
        }

        /// <summary>
        /// With no nodes, every tree item whose state is set here is disabled. With nodes, level up
        /// and level down are enabled only while checkboxes are shown (Cw.ShowCheck).
        /// </summary>
        private void Tree_View_MenuStrip_Opening(object sender, CancelEventArgs e)
        {
            this.ShowCursor();
            if (MyNodeList.Count > 0)
            {
                m_List_Expand.Enabled = true;
                m_List_Line_Set.Enabled = true;
                m_List_ShowCheckbox.Enabled = true;
                m_List_Copy.Enabled = true;
                m_List_Cut.Enabled = true;
                if (Cw.ShowCheck)
                {
                    m_List_LeverUp.Enabled = true;
                    m_List_LeverDown.Enabled = true;
                }
                else
                {
                    m_List_LeverUp.Enabled = false;
                    m_List_LeverDown.Enabled = false;
                }
            }
            else
            {
                m_List_Expand.Enabled = false;
                m_List_Line_Set.Enabled = false;
                m_List_ShowCheckbox.Enabled = false;
                m_List_LeverUp.Enabled = false;
                m_List_LeverDown.Enabled = false;
                m_List_Copy.Enabled = false;
                m_List_Cut.Enabled = false;
            }
            isFocus = 1;
        }

        private void Text_Main_MenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            DisposedTip();
            isFocus = 2;
        }

        /// <summary>
        /// Enables the main text's context items from the current selection, the undo/redo state,
        /// the clipboard and ReadOnly. Commands that change the text are disabled whenever ReadOnly
        /// is set.
        /// </summary>
        private void Text_Main_MenuStrip_Opening(object sender, CancelEventArgs e)
        {
            this.ShowCursor();
            isFocus = 2;
            DisposedTip();
            // Dictionary lookup and Copy need a selection. Cut also needs the text to be writable.
            if (Text_Main.selectString.Length > 0)
            {
                m_Edit_Dict.Enabled = true;
                m_Copy.Enabled = true;
                if (!ReadOnly)
                {
                    m_Cut.Enabled = true;
                }
                else
                {
                    m_Cut.Enabled = false;
                }
            }
            else
            {
                m_Edit_Dict.Enabled = false;
                m_Copy.Enabled = false;
                m_Cut.Enabled = false;
            }
            if (Text_Main.CanRedo && !ReadOnly)
            {
                m_RichText_Redo.Enabled = true;
            }
            else
            {
                m_RichText_Redo.Enabled = false;
            }
            if (Text_Main.CanUndo && !ReadOnly)
            {
                m_RichText_Undo.Enabled = true;
            }
            else
            {
                m_RichText_Undo.Enabled = false;
            }
            // Paste is offered only when the clipboard holds text.
            if (Clipboard.ContainsText() && !ReadOnly)
            {
                m_Paste.Enabled = true;
            }
            else
            {
                m_Paste.Enabled = false;
            }
            // The insert commands for memo, picture and reference info are disabled in read-only
            // mode. The early return keeps them from being enabled again below.
            if (ReadOnly)
            {
                m_InsertMemo.Enabled = false;
                m_InsertPic.Enabled = false;
                m_InsertRefInfo.Enabled = false;
                return;
            }
            m_InsertMemo.Enabled = true;
            m_InsertPic.Enabled = true;
            m_InsertRefInfo.Enabled = true;
        }

        private void Text_Memo_MenuStrip_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            DisposedTip();
            isFocus = 3;
        }

        /// <summary>
        /// The memo menu has only copy and dictionary lookup here, and both need a selection in the
        /// memo.
        /// </summary>
        private void Text_Memo_MenuStrip_Opening(object sender, CancelEventArgs e)
        {
            this.ShowCursor();
            isFocus = 3;
            DisposedTip();
            if (Text_Memo.selectString.Length > 0)
            {
                m_Memo_Copy.Enabled = true;
                m_Memo_Dict.Enabled = true;
                return;
            }
            m_Memo_Copy.Enabled = false;
            m_Memo_Dict.Enabled = false;
        }

        /// <summary>
        /// The Edit menu's memo, picture and reference entries follow the read-only flag each time
        /// the menu opens.
        /// </summary>
        private void Edit_DropDownOpening(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (ReadOnly)
            {
                _m_Edit_Memo.Enabled = false;
                _m_Edit_Pic.Enabled = false;
                _m_Edit_RefInfo.Enabled = false;
                return;
            }
            _m_Edit_Memo.Enabled = true;
            _m_Edit_Pic.Enabled = true;
            _m_Edit_RefInfo.Enabled = true;
        }

        /// <summary>
        /// Shows only the environment items that belong to the pane in isFocus. Any other value
        /// returns without changing visibility, so the menu keeps its previous layout.
        /// </summary>
        private void Env_DropDownOpening(object sender, EventArgs e)
        {
            this.ShowCursor();
            switch (isFocus)
            {
                case 1:
                    _m_Env_ListFont.Visible = true;
                    _m_Env_ListFontColor.Visible = true;
                    _m_Env_ListWord.Visible = true;
                    _m_Env_ListBackImg.Visible = true;
                    _m_Env_MainRichFont.Visible = false;
                    _m_Env_MainRichWord.Visible = false;
                    _m_Env_MainRichBackImg.Visible = false;
                    _m_Env_MainRichClearSpaceLine.Visible = false;
                    _m_Env_MemoFont.Visible = false;
                    _m_Env_MemoFontColor.Visible = false;
                    _m_Env_MemoWord.Visible = false;
                    // The separator is shown only with the main text's group, which has four
                    // items.
                    toolStripSeparator22.Visible = false;
                    break;
                case 2:
                    _m_Env_ListFont.Visible = false;
                    _m_Env_ListFontColor.Visible = false;
                    _m_Env_ListWord.Visible = false;
                    _m_Env_ListBackImg.Visible = false;
                    _m_Env_MainRichFont.Visible = true;
                    _m_Env_MainRichWord.Visible = true;
                    _m_Env_MainRichBackImg.Visible = true;
                    _m_Env_MainRichClearSpaceLine.Visible = true;
                    _m_Env_MemoFont.Visible = false;
                    _m_Env_MemoFontColor.Visible = false;
                    _m_Env_MemoWord.Visible = false;
                    toolStripSeparator22.Visible = true;
                    break;
                case 3:
                    _m_Env_ListFont.Visible = false;
                    _m_Env_ListFontColor.Visible = false;
                    _m_Env_ListWord.Visible = false;
                    _m_Env_ListBackImg.Visible = false;
                    _m_Env_MainRichFont.Visible = false;
                    _m_Env_MainRichWord.Visible = false;
                    _m_Env_MainRichBackImg.Visible = false;
                    _m_Env_MainRichClearSpaceLine.Visible = false;
                    _m_Env_MemoFont.Visible = true;
                    _m_Env_MemoFontColor.Visible = true;
                    _m_Env_MemoWord.Visible = true;
                    toolStripSeparator22.Visible = false;
                    break;
                default:
                    break;
            }
        }

        private void File_New_Click(object sender, EventArgs e)
        {
            File_Create();
        }

        private void File_Open_Click(object sender, EventArgs e)
        {
            File_Open("");
        }

        private void File_Save_Click(object sender, EventArgs e)
        {
            // Save, Save As, Export, screenshot, reference info and user code run only when a
            // document is open, that is, when Fname is not empty. New, Open and Print have no such
            // check.
            if (Fname.Length > 0)
            {
                File_Save();
            }
        }

        private void File_SaveAs_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                File_SaveAs();
            }
        }

        private void File_Export_Click(object sender, EventArgs e)
        {
            if (Fname.Length > 0)
            {
                File_ExportTxt();
            }
        }

        private void File_CutScreen_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                File_Save_CutScreen();
            }
        }

        private void File_RefInfo_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                Text_Main_Edit_QuoteInfo();
            }
        }

        private void File_Code_Click(object sender, EventArgs e)
        {
            if (Fname.Length > 0)
            {
                Change_UserCode();
            }
        }

        private void File_Print_Click(object sender, EventArgs e)
        {
            Print_Set();
        }

        private void File_Close_Click(object sender, EventArgs e)
        {
            if (Fname.Length > 0)
            {
                // TextChange is cleared after the close, and also when no file was open.
                File_Exit();
            }
            TextChange = false;
        }

        private void System_Exit_Click(object sender, EventArgs e)
        {
            // The flag is set before Close, so it is already set when the closing handlers run.
            ExitSytstem = true;
            // Closing the main window ends Application.Run; Mono's Application.Exit raises
            // FormClosing inside its own loop over the forms, where File_Exit's wait for
            // finalizers never returns.
            Close();
        }

        private void Edit_FindRep_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                // The first use opens the find panel and focuses the search box. Later uses, while
                // the panel is open, act as Find Next if that button is enabled.
                if (!Panel_FindAndReplace.Visible)
                {
                    Panel_FindAndReplace.Visible = true;
                    SetButtonState();
                    TextChange = TextChange;
                    txt_Find.Focus();
                    return;
                }
                if (btn_Next.Enabled)
                {
                    My_FindNext();
                }
            }
        }

        /// <summary>
        /// 插入或编辑备注
        /// </summary>
        private void Edit_Memo_Click(object sender, EventArgs e)
        {
            // Works only on an open, writable, non-empty main text that has focus. Focus is
            // returned to the main text afterwards in every case.
            this.ShowCursor();
            if (Fname.Length > 0 && Text_Main.Text.Length > 0 && isFocus == 2 && !ReadOnly)
            {
                DisposedTip();
                (string currLine, int lineStart) = Text_Main.Line_GetCurrLine();
                // With caret_OurRange set, the marker is read one character further on, unless
                // that would pass the end of the text.
                int currIdx = Text_Main.Scr_CurrIdx;
                if (Text_Main.caret_OurRange && currIdx + 1 < Text_Main.Text.Length)
                {
                    currIdx++;
                }
                // Get_InfoText receives the caret's column within the current line, not its index
                // in the whole text.
                string infoText = Get_InfoText(currIdx - lineStart, currLine);
                // A memo marker under the caret is edited and the caret is put back. Text that is
                // not a picture marker leads to a new memo. A picture marker only shows a warning.
                if (infoText.Length > 0 && Regex.IsMatch(infoText, pattern_Memo))
                {
                    Text_Memo_Edit(infoText);
                    Text_Main.Scr_CurrIdx = currIdx;
                }
                else if (!Regex.IsMatch(infoText, pattern_Picture))
                {
                    Text_Memo_Insert();
                }
                else
                {
                    MessageBox.Show(_.ChaseWord_00122, _.ChaseWord_00017, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                }
            }
            isFocus = 2;
            Text_Main.Focus();
            Text_Main.MyCaret_Updata();
        }

        private void Edit_RefInfo_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0 && !ReadOnly)
            {
                DisposedTip();
                if (isFocus == 2)
                {
                    Text_Main_Insert_RefInfo();
                }
            }
        }

        /// <summary>
        /// 插入或更换图片
        /// </summary>
        private void Edit_Pic_Click(object sender, EventArgs e)
        {
            // Inserts a new picture, or replaces the image of the picture marker under the caret.
            // A memo marker under the caret shows a warning instead.
            this.ShowCursor();
            if (Fname.Length > 0 && isFocus == 2 && !ReadOnly)
            {
                // A selection is cleared first, so the new marker is inserted at the caret.
                if (Text_Main.selectString.Length > 0)
                {
                    Text_Main.Clear_SelectString(true);
                }
                DisposedTip();
                (string currLine, int lineStart) = Text_Main.Line_GetCurrLine();
                bool isNewPicture;
                // Unlike Edit_Memo_Click, the caret index is used here without the caret_OurRange
                // adjustment.
                string infoText = Get_InfoText(Text_Main.Scr_CurrIdx - lineStart, currLine);
                if (!Regex.IsMatch(infoText, pattern_GetMemo))
                {
                    // With no picture marker under the caret, a new picture is made and infoText
                    // is emptied. Otherwise infoText names the picture whose data will be
                    // replaced.
                    if (!Regex.IsMatch(infoText, pattern_GetPic))
                    {
                        isNewPicture = true;
                        infoText = "";
                    }
                    else
                    {
                        isNewPicture = false;
                    }
                    // The file dialog starts in the document folder's Backimage subfolder. Its
                    // title depends on whether a picture is being inserted or replaced.
                    OpenFileDialog openDialog = new OpenFileDialog
                    {
                        InitialDirectory = DocPath + "Backimage/",
                        Filter = _.ChaseWord_00020
                    };
                    if (!isNewPicture)
                    {
                        openDialog.Title = _.ChaseWord_00093;
                    }
                    else
                    {
                        openDialog.Title = _.ChaseWord_00094;
                    }
                    if (openDialog.ShowDialog() == DialogResult.OK)
                    {
                        try
                        {
                            // The file is loaded as a bitmap only to read its size for the preview
                            // window.
                            Bitmap bitmap = new Bitmap(openDialog.FileName);
                            int picWidth = bitmap.Width;
                            int picHeight = bitmap.Height;
                            Load_Picture picForm;
                            // && binds tighter than ||, so the test is: the image is wider than a
                            // known primary screen, or wider than this form. In that case the
                            // width is halved and the height scaled to match. For example,
                            // 3000×2000 on a 1920-wide screen becomes 1500×1000.
                            if (Screen.PrimaryScreen != null && picWidth > Screen.PrimaryScreen.Bounds.Width || picWidth > Width)
                            {
                                picWidth /= 2;
                                float scale = (float)picWidth / (float)bitmap.Size.Width;
                                picHeight = (int)(bitmap.Size.Height * scale);
                            }
                            // If the result is still taller than the screen or the form, both
                            // sides are halved once more. For example, 1500×1000 with a 900-high
                            // form becomes 750×500.
                            if (Screen.PrimaryScreen != null && picHeight > Screen.PrimaryScreen.Bounds.Height || picHeight > Height)
                            {
                                picWidth /= 2;
                                picHeight /= 2;
                            }
                            // The preview form gets the size, the chosen file and the current
                            // ImageTip. isChange starts false and tells afterwards whether the
                            // picture data was changed.
                            picForm = new Load_Picture
                            {
                                Size = new Size(picWidth, picHeight),
                                Width = picWidth,
                                Height = picHeight,
                                IsInsert = true,
                                Pic_Data = "",
                                isChange = false,
                                imageTip = ImageTip,
                                File_Name = openDialog.FileName
                            };
                            picForm.ShowDialog();
                            // The ImageTip value from the preview form is checked before the
                            // dialog result, so it is handled even on Cancel.
                            Refresh_Global_ShowTip(picForm);
                            if (picForm.DialogResult != DialogResult.Cancel)
                            {
                                if (isNewPicture)
                                {
                                    // New pictures are numbered by list count plus one. Loading and
                                    // the picture check number the list from 1 without gaps, so this
                                    // number is one above the highest.
                                    Cw_Picture picture = new Cw_Picture
                                    {
                                        Pic_Index = MyPictureList.Count + 1,
                                        Pic_Stream = picForm.Pic_Data
                                    };
                                    // The marker text is 〔, then PicFlag, then the index, then 〕.
                                    // Index 3 gives "〔" + PicFlag + "3〕".
                                    picture.Pic_Name = "〔" + PicFlag + picture.Pic_Index.ToString() + "〕";
                                    PictureName = "";
                                    MyPictureList.Add(picture);
                                    bool needUpdate = false;
                                    // Insert sets needUpdate when the line layout has to be
                                    // recomputed after the insertion.
                                    Text_Main.Insert(picture.Pic_Name, ref needUpdate);
                                    if (needUpdate)
                                    {
                                        Text_Main.Line_Updata(false, true);
                                    }
                                    // The file information is refreshed because the list of
                                    // pictures has grown.
                                    Get_FileInfo();
                                    TextChange = true;
                                }
                                else if (picForm.isChange)
                                {
                                    // Every list entry whose name equals the marker under the
                                    // caret gets the new data. The main text is then repainted so
                                    // the image is drawn again.
                                    for (int i = 0; i < MyPictureList.Count; i++)
                                    {
                                        if (MyPictureList[i].Pic_Name == infoText)
                                        {
                                            MyPictureList[i].Pic_Stream = picForm.Pic_Data;
                                        }
                                    }
                                    Text_Main.Refresh();
                                }
                            }
                            // The preview form is closed on both the OK and the Cancel path, and
                            // focus returns to the main text.
                            picForm.Close();
                            Text_Main.Focus();
                            Text_Main.MyCaret_Updata();
                        }
                        catch (Exception ex)
                        {
                            // Errors from loading the bitmap or from the preview form are shown
                            // with a localized prefix.
                            MessageBox.Show(_.ChaseWord_00095 + ex.Message);
                        }
                    }
                    // The file dialog is disposed whether or not a file was chosen.
                    openDialog.Dispose();
                    return;
                }
                MessageBox.Show(_.ChaseWord_00009, _.ChaseWord_00017, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void Refresh_Global_ShowTip(Load_Picture pic_Form)
        {
            // The file is written only when the preview form returned a different value that
            // equals "0".
            if (pic_Form.imageTip != ImageTip && pic_Form.imageTip == "0")
            {
                ImageTip = pic_Form.imageTip;
                // Global.ini is overwritten as a whole with these seven keys, so any other key in
                // it would be lost. Every global setting must therefore be written on this line.
                File.WriteAllText(Application.StartupPath + "/Global.ini", "Language=" + currLanguage + "\nMenuStatic=" + MenuStatic + "\nImageTip=" + ImageTip + "\nStartBackup1=" + StartBackup1 + "\nBackupPath1=" + BackupPath1 + "\nStartBackup2=" + StartBackup2 + "\nBackupPath2=" + BackupPath2, Encoding.UTF8);
            }
        }

        private void Edit_Mode_Click(object sender, EventArgs e)
        {
            if (Fname.Length > 0)
            {
                Text_Main_EditMode();
            }
        }

        private void Edit_Sort_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                Text_Main_Sort();
            }
        }

        private void Edit_ListUp_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                Tree_View_LeverUp();
            }
        }

        private void Edit_ListDown_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                Tree_View_LeverDown();
            }
        }

        private void Edit_Dict_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                SearchInDict();
            }
        }

        private void View_ActiveList_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            // If the tree is visible, it gets focus and both carets are hidden. Otherwise the
            // command falls back to the main text, as Active_Text_Main does.
            if (Fname.Length > 0 && Tree_View.Visible)
            {
                TreeView_TreeNode_Format();
                Show_CurrNode();
                Strip_Tip.Text = _.ChaseWord_00035;
                Cw.TreeIsFocus = true;
                ActiveControl = Tree_View;
                isFocus = 1;
                Text_Main.MyCaretHide();
                Text_Memo.MyCaretHide();
                TreeView_Show_MoreInfo();
                return;
            }
            if (Fname.Length > 0)
            {
                // SetCursorPos is called with a point 7 to the right of and 12 below the main
                // text's top-left corner, in screen coordinates.
                SetCursorPos(Panel_Main.PointToScreen(Text_Main.Location).X + 7, Panel_Main.PointToScreen(Text_Main.Location).Y + 12);
                Cw.TreeIsFocus = false;
                isFocus = 2;
                Text_Main.Focus();
                Text_Main.MyCaret_Updata();
            }
        }

        private void View_ActiveMainRich_Click(object sender, EventArgs e)
        {
            Active_Text_Main();
        }

        /// <summary>
        /// Also used by View_ActiveMainRich_Click. The status tip is set even when no document is
        /// open.
        /// </summary>
        private void Active_Text_Main()
        {
            this.ShowCursor();
            Strip_Tip.Text = _.ChaseWord_00013;
            if (Fname.Length > 0)
            {
                SetCursorPos(Panel_Main.PointToScreen(Text_Main.Location).X + 7, Panel_Main.PointToScreen(Text_Main.Location).Y + 12);
                Cw.TreeIsFocus = false;
                isFocus = 2;
                Text_Main.Focus();
                Text_Main.MyCaret_Updata();
                Text_Memo.MyCaretHide();
            }
        }

        private void View_Active_Memo_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            Strip_Tip.Text = _.ChaseWord_00016;
            // The memo is activated only when it is visible and holds text. Otherwise focus falls
            // back to the main text.
            if (Fname.Length > 0 && Text_Memo.Visible && Text_Memo.Text.Length > 0)
            {
                SetCursorPos(Panel_Memo.PointToScreen(Text_Memo.Location).X + 7, Panel_Memo.PointToScreen(Text_Memo.Location).Y + 12);
                Cw.TreeIsFocus = false;
                Text_Memo.Focus();
                isFocus = 3;
                Text_Main.MyCaretHide();
                Text_Memo.MyCaret_Updata();
                return;
            }
            if (Fname.Length > 0)
            {
                SetCursorPos(Panel_Main.PointToScreen(Text_Main.Location).X + 7, Panel_Main.PointToScreen(Text_Main.Location).Y + 12);
                Cw.TreeIsFocus = false;
                isFocus = 2;
                Text_Main.Focus();
                Text_Main.MyCaret_Updata();
            }
        }

        private void View_ShowHideLIst_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                // While the find panel is open, this command focuses the replace box instead of
                // toggling the list.
                if (!Panel_FindAndReplace.Visible)
                {
                    // The tree and its splitter are toggled together, and their state is stored in
                    // Cw.Scr_Show_List.
                    if (Tree_View.Visible)
                    {
                        Lab_Split_Left.Visible = false;
                        Tree_View.Visible = false;
                        Cw.Scr_Show_List = false;
                    }
                    else
                    {
                        Lab_Split_Left.Visible = true;
                        Tree_View.Visible = true;
                        Cw.Scr_Show_List = true;
                    }
                    isFocus = 2;
                    TextChange = true;
                    Text_Main.Focus();
                    Text_Main.MyCaret_Updata();
                    return;
                }
                txt_Replace.Focus();
            }
        }

        private void View_ShowHideListCheck_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                Tree_View_ShowCheck();
            }
        }

        private void View_ExpandList_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                Tree_View_Expand();
            }
        }

        private void View_ListLine_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                Tree_View_ShowLine();
            }
        }

        private void Tree_List_Copy_Click(object sender, EventArgs e)
        {
            TreeView_Copy();
        }

        private void Tree_List_Cut_Click(object sender, EventArgs e)
        {
            TreeView_Cut();
        }

        private void View_ShowHideMemo_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                // While the find panel is open, this command runs Replace, if that button is
                // enabled, instead of toggling the memo.
                if (!Panel_FindAndReplace.Visible)
                {
                    if (Text_Memo.Visible)
                    {
                        Panel_Memo.Visible = false;
                        Text_Memo.Visible = false;
                        Lab_Split_Right.Visible = false;
                        Cw.Scr_Show_Memo = false;
                    }
                    else
                    {
                        // The memo's line layout is updated before the memo is made visible again.
                        Text_Memo.Line_Updata(false, true);
                        Lab_Split_Right.Visible = true;
                        Panel_Memo.Visible = true;
                        Text_Memo.Visible = true;
                        Cw.Scr_Show_Memo = true;
                    }
                    // The title label is repainted after the memo pane's visibility changes.
                    Lab_Title.Refresh();
                    isFocus = 2;
                    TextChange = true;
                    Text_Main.Focus();
                    Text_Main.MyCaret_Updata();
                    return;
                }
                if (btn_Replace.Enabled)
                {
                    My_Replace();
                }
            }
        }

        private void View_FullScr_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                Text_Main_FullScreen();
            }
        }

        private void View_ShowHideTitle_Click(object sender, EventArgs e)
        {
            this.ShowCursor();
            if (Fname.Length > 0)
            {
                // Layout is suspended so that the title and its splitter are shown or hidden in a
                // single layout pass.
                SuspendLayout();
                if (Lab_Title.Visible)
                {
                    Lab_Title.Visible = false;
                    Lab_Split_Top.Visible = false;
                    Cw.Scr_Show_Title = false;
                }
                else
                {
                    Lab_Split_Top.Visible = true;
                    Lab_Title.Visible = true;
                    Lab_Title.Refresh();
                    Cw.Scr_Show_Title = true;
                }
                ResumeLayout();
                TextChange = true;
            }
        }

        private void View_ShowHideStatus_Click(object sender, EventArgs e)
        {
            if (Fname.Length > 0)
            {
                if (StripI_Main.Visible)
                {
                    StripI_Main.Visible = false;
                    Cw.Scr_Show_Status = false;
                }
                else
                {
                    // When the status strip is shown again, it is repainted and its file
                    // information is filled in afresh.
                    StripI_Main.Visible = true;
                    Cw.Scr_Show_Status = true;
                    StripI_Main.Refresh();
                    Get_FileInfo();
                }
                TextChange = true;
            }
        }
    }
}
