/*
 * Handles the events and menu actions for the main text area, the memo box and the outline tree,
 * and keeps the tree in step with the text. TreeView_TreeNode_Format scans the main text for title
 * lines into G_Matches and rebuilds MyNodeList. Show_CurrNode then picks the title at or before
 * the caret, selects its node, sets the title label and rebuilds ShowNodeList through
 * TreeView_ShowNodeSet and TreeView_Updata. Show_CurrNode does nothing until G_Matches has been
 * filled once. The static node lists, isFocus (1 tree, 2 main text, 3 memo as set here) and
 * TextChange are state shared by these handlers. Setting dialogs write their choices into Cw
 * fields, and memo handlers open or close a floating tip for the word at the caret.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord
{
    public partial class MainFrm : Form
    {
        #region 文本区事件
        /// <summary>
        /// 文本区的鼠标滚轮事件
        /// 执行此事件时，会设置fouce=2
        /// 表示当前操作是文件编辑区
        /// 执行RichTextBox的Focus()方法，重新定位光标
        /// （如果不执行这步，即便是鼠标滚轮滚动也很有可能使编辑区失去输入焦点）
        /// 同时调用Text_Main_MyCaret_Updata方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Text_Main_MouseWheel(object sender, MouseEventArgs e)
        {
            // Any nonzero Delta counts as a wheel step, so a zero delta does nothing. Refocusing
            // and refreshing the caret keep typing in the main text, and isFocus 2 later lets
            // Text_Memo_Leave return focus here.
            if (e.Delta > 0 || e.Delta < 0)
            {
                DisposedTip();
                isFocus = 2;
                Text_Main.Focus();
                Text_Main.MyCaret_Updata();
            }
        }

        /// <summary>
        /// 文本区大小发生变化时触发事件
        /// 执行此事件时釋放tip窗口
        /// 刷新标题
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Text_Main_SizeChanged(object sender, EventArgs e)
        {
            DisposedTip();
            Lab_Title.Refresh();
        }
        #endregion

        #region 备忘录事件
        /// <summary>
        /// 备忘录获得输入焦点时，激活此事件
        /// 执行此事件时将工具栏指示语设置为备忘录的提示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Text_Memo_Enter(object sender, EventArgs e)
        {
            // Clears the tree's wheel and focus flags before showing the memo hint, the same steps
            // Text_Memo_MouseEnter takes.
            Cw.Is_Tree_View_MouseWheel=false;
            Cw.TreeIsFocus = false;
            Strip_Tip.Text = _.ChaseWord_00016;
        }

        /// <summary>
        /// 备忘录键盘按键事件
        /// 如果按键是回车或者空格键，将提取并显示选取的词汇
        /// 如果是ctrl+home或者ctrl+left键则会清除选取的文本，并且如果有浮动窗口，就会将窗口删除
        /// 如果是ctrl+end或者ctrl+right键则会将光标移动到备忘录最后，并且如果有浮动窗口，就会将窗口删除
        /// 如果是左右或者上下光标控制键，首先提取当前词汇，如果当前词汇不为空并可匹配，则会显示浮动窗口
        /// 否则将会删除浮动窗口窗口
        /// 除回车和空格键外，最后将光标定位到备忘录
        /// 如果选取的不为空，则执行DisposedTip方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Text_Memo_KeyUp(object sender, KeyEventArgs e)
        {
            // This runs on key up, after the key has already moved the caret or changed the text.
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Space)
            {
                //判断要查看的词汇
                Memo_RichText_FindText();
            }
            else
            {
                // && binds tighter than ||, so this reads as Ctrl+Home or Ctrl+Left. Because the
                // Ctrl combinations are tested first, Ctrl+Left and Ctrl+Right never reach the
                // plain arrow branch below.
                if (e.Modifiers == Keys.Control && e.KeyCode == Keys.Home || e.Modifiers == Keys.Control && e.KeyCode == Keys.Left)
                {
                    Text_Memo.Clear_SelectString(true);
                    if (showTip != null && !showTip.IsDisposed)
                    {
                        showTip.Dispose();
                        // currMemoName is cleared here only when a live tip was actually disposed.
                        currMemoName = "";
                    }
                }
                else if (e.Modifiers == Keys.Control && e.KeyCode == Keys.End || e.Modifiers == Keys.Control && e.KeyCode == Keys.Right)
                {
                    // Puts the selection start at the end of the text; for a 50-character memo
                    // that is 50.
                    Text_Memo.selectStart = Text_Memo.Text.Length;
                    if (showTip != null && !showTip.IsDisposed)
                    {
                        showTip.Dispose();
                        currMemoName = "";
                    }
                }
                else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down
                                                 || e.KeyCode == Keys.Left || e.KeyCode == Keys.Right
                                                 || e.KeyCode == Keys.Home || e.KeyCode == Keys.End
                                                 || e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown
                        )
                {
                    // For navigation keys, the word at the new caret is read. Only non-empty text
                    // matching pattern_GetMemo opens the tip at the caret position. Anything else
                    // closes the tip and clears currMemoName so no stale name remains.
                    string s = Get_InfoText_Memo();
                    if (s.Length > 0 && Regex.IsMatch(s, pattern_GetMemo))
                    {
                        Show_CurrMemoInfo(s, Text_Memo.GetCurrPosition(), 1);
                    }
                    else
                    {
                        if (showTip != null && !showTip.IsDisposed)
                        {
                            showTip.Dispose();
                        }
                        currMemoName = "";
                    }
                }
                // Focus returns to the memo for every key except Enter and Space.
                Text_Memo.Focus();
            }
            // A non-empty selection closes any tip, even one opened just above.
            if (Text_Memo.selectString.Length > 0)
                DisposedTip();
        }

        /// <summary>
        /// 备忘录失去输入焦点时，激活此事件
        /// 首先执行DisposedTip方法(关闭浮动窗口)
        /// 如果isFouce==2，表示现在处于编辑区，将把光标定位回编辑区，否则如果isFouce==1，将会把光标定位到目录区
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Text_Memo_Leave(object sender, EventArgs e)
        {
            // isFocus records which area was active before the memo. 2 returns focus and the caret
            // to the main text and 1 returns focus to the tree. Any other value, such as the 3 set
            // by Text_Memo_MouseClick, leaves focus where it went.
            DisposedTip();
            if (isFocus == 2)
            {
                Text_Main.Focus();
                Text_Main.MyCaret_Updata();
            }
            else if (isFocus == 1)
            {
                Tree_View.Focus();
            }
        }

        /// <summary>
        /// 备忘录鼠标单击事件
        /// 首先判断备忘录是否有文字，并且认定是鼠标左键单击。如果条件满足
        /// 设置TreeIsFocus为false，将isFocus设置为3。
        /// 获得备忘录鼠标下方的提示提取文本，然后如果文本不为空并且符合规则
        /// 就调用Show_CurrMemoInfo，显示其解释的工具窗口，否则执行DisposedTip方法
        /// 否则也会执行DisposedTip方法
        /// 最后会把光标重新定位到本文本之内。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Text_Memo_MouseClick(object sender, MouseEventArgs e)
        {
            // Only a left click on non-empty memo text with nothing selected looks up a word.
            // Other buttons, an empty memo, or a click that leaves a selection just close the tip.
            if (Text_Memo.Text.Length > 0 && e.Button == MouseButtons.Left && Text_Memo.selectString.Length == 0)
            {
                Cw.TreeIsFocus = false;
                // isFocus 3 marks the memo as the active area, so Text_Memo_Leave will not pull
                // focus back to the main text or the tree.
                isFocus = 3;
                string s = Get_InfoText_Memo();
                if (s.Length > 0 && Regex.IsMatch(s, pattern_GetMemo))
                {
                    Show_CurrMemoInfo(s, Text_Memo.GetCurrPosition(), 1);
                }
                else
                {
                    DisposedTip();
                }
            }
            else
            {
                DisposedTip();
            }

            Text_Memo.Focus();
        }

        /// <summary>
        /// 备忘录鼠标双击事件
        /// 首先执行DisposedTip，然后如果当前Scr_Idx>0
        /// 执行Memo_RichText_FindText方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Text_Memo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            DisposedTip();
            // Scr_CurrIdx > 0 ignores a double click with the caret at the very start. The
            // selection is cleared before Memo_RichText_FindText runs.
            if (Text_Memo.Scr_CurrIdx > 0)
            {
                Text_Memo.Clear_SelectString(true);
                Memo_RichText_FindText();
            }
        }

        /// <summary>
        /// 备忘录鼠标进入时触发的事件，执行此方法，会释放掉tip窗口
        /// 设置TreeIsFocus为false。
        /// 将工具栏提示设置为备忘录。
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Text_Memo_MouseEnter(object sender, EventArgs e)
        {
            DisposedTip();
            Cw.Is_Tree_View_MouseWheel = false;
            Cw.TreeIsFocus = false;
            Strip_Tip.Text = _.ChaseWord_00016;
        }

        /// <summary>
        /// 备忘录鼠标滚轮事件，
        /// 执行此事件，会释放掉tip窗口
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Text_Memo_MouseWheel(object sender, MouseEventArgs e)
        {
            if (e.Delta > 0 || e.Delta < 0)
            {
                DisposedTip();
            }
        }
        #endregion

        #region 目录区事件
        /// <summary>
        /// 这是一个菜单事件
        /// 相应“字体---目录字体设置”菜单的单击事件
        /// 执行此方法，会打开字体设置窗口，选择字体，并且应用到目录窗口
        /// </summary>
        private void Tree_View_FontSet()
        {
            // The dialog opens with the tree's current font and Cw.TreeFontColor. On OK, both the
            // control and the Cw values change and TextChange is set, as most setting changes in
            // this file do.
            System.Windows.Forms.FontDialog myFontDia = new System.Windows.Forms.FontDialog();

            myFontDia.ShowColor = true;
            myFontDia.Font = Tree_View.Font;
            myFontDia.Color = Cw.TreeFontColor;
            // Any exception from showing the dialog or applying the font is swallowed, and the
            // dialog is still disposed afterwards.
            try
            {
                if (myFontDia.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    Tree_View.Font = myFontDia.Font;
                    Tree_View.ForeColor = myFontDia.Color;
                    Cw.TreeFont = myFontDia.Font;
                    Cw.TreeFontColor = myFontDia.Color;
                    TextChange = true;
                }
            }
            catch
            {
            }

            myFontDia.Dispose();
        }

        /// <summary>
        /// 这是一个菜单事件
        /// 相应“字体---目录字体颜色设置”菜单的单击事件
        /// 执行此方法，会打开颜色设置窗口，选择颜色，并且应用到目录窗口
        /// 同时修改Cw.TreeFontColor的字需要上色颜色
        /// </summary>
        private void Tree_view_FontColorSet()
        {
            System.Windows.Forms.ColorDialog myColorDia = new System.Windows.Forms.ColorDialog();

            // FullOpen shows the custom color panel at once, and the current tree color is
            // preselected.
            myColorDia.AllowFullOpen = true;
            myColorDia.FullOpen = true;
            myColorDia.Color = Cw.TreeFontColor;
            if (myColorDia.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                Tree_View.ForeColor = myColorDia.Color;
                Cw.TreeFontColor = myColorDia.Color;
                TextChange = true;
            }

            myColorDia.Dispose();
        }

        /// <summary>
        /// Opens Set_Form preloaded with the tree's top and left margins, line spacing and word
        /// spacing, and caps the top and left margins at 30. On OK it writes all four values back,
        /// sets TextChange and repaints the tree. Focus returns to the tree after both OK and
        /// cancel.
        /// </summary>
        private void Tree_View_MarginSet()
        {
            Set_Form mg = new Set_Form();

            mg.Text = _.ChaseWord_00193;
            mg.top_Max = 30;
            mg.left_Max = 30;
            mg.Ctrl_Top = Cw.Tree_Margin_Top;
            mg.Ctrl_Left = Cw.Tree_Margin_Left;
            mg.Ctrl_Line = Cw.Tree_LineSpace;
            mg.Ctrl_Word = Cw.Tree_WordSpace;
            // The labels show the same 0 to 30 range that top_Max and left_Max enforce.
            mg.Lable_Top.Text = _.ChaseWord_00196 + @" (0 - 30):";
            mg.Label_Left.Text = _.ChaseWord_00197 + @" (0 - 30):";
            mg.ShowDialog();
            if (mg.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                Cw.Tree_Margin_Top = mg.Ctrl_Top;
                Cw.Tree_Margin_Left = mg.Ctrl_Left;
                Cw.Tree_LineSpace = mg.Ctrl_Line;
                Cw.Tree_WordSpace = mg.Ctrl_Word;
                TextChange = true;
                Tree_View.Refresh();
            }

            mg.Dispose();
            Tree_View.Focus();
        }

        /// <summary>
        /// 这是一个菜单事件
        /// 相应“背景---目录区背景设置”菜单的单击事件
        /// 执行此方法，会提示操作者是否要更换背景图像
        /// 如果不更换，就打开颜色设置窗口
        /// </summary>
        private void Tree_View_BackImgSet()
        {
            ShowCursor();
            // Yes picks an image file starting in the Backimage folder under DocPath. No switches
            // to choosing a plain background color instead.
            if (MessageBox.Show(_.ChaseWord_00004, _.ChaseWord_00026, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
            {
                System.Windows.Forms.OpenFileDialog openPic = new System.Windows.Forms.OpenFileDialog
                {
                    Title = _.ChaseWord_00026,
                    Filter = _.ChaseWord_00020,
                    InitialDirectory = DocPath + @"Backimage/"
                };
                if (openPic.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The chosen image is re-encoded as JPEG in memory and stored as Base64 in
                    // MyBackPictureList under a fixed name. TreeBackImg is emptied because it
                    // holds a color string only while IsTreeBackimg is false.
                    System.IO.MemoryStream ms = new System.IO.MemoryStream();
                    Tree_View.BackgroundImage = System.Drawing.Image.FromFile(openPic.FileName);
                    Tree_View.BackgroundImage.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);

                    Cw.TreeBackImg = string.Empty;

                    Cw.IsTreeBackimg = true;
                    bool find = false;
                    // An existing entry with that name is overwritten. Otherwise a new entry is
                    // appended whose id is the current count, for example 3 for a list of three.
                    for (int i = 0; i < MyBackPictureList.Count; i++)
                    {
                        if (MyBackPictureList[i].Pic_Name == "目录背景图像数据")
                        {
                            MyBackPictureList[i].Pic_Stream = Convert.ToBase64String(ms.ToArray());
                            find = true;
                            break;
                        }
                    }

                    if (!find)
                        MyBackPictureList.Add(
                            new Cw_Picture(MyBackPictureList.Count, "目录背景图像数据", Convert.ToBase64String(ms.ToArray())));
                    TextChange = true;
                }

                openPic.Dispose();
                // The early return skips the focus restore and isFocus = 1 at the end of the
                // method.
                return;
            }
            else
            {
                System.Windows.Forms.ColorDialog myColorDia = new System.Windows.Forms.ColorDialog();

                myColorDia.AllowFullOpen = true;
                myColorDia.FullOpen = true;
                // The color dialog starts from the stored color only when no image is in use. With
                // an image, TreeBackImg is empty, so white is used.
                if (!Cw.IsTreeBackimg)
                {
                    myColorDia.Color = Cw_ColorTrans.StringToColor(Cw.TreeBackImg);
                }
                else
                {
                    myColorDia.Color = Color.White;
                }

                if (myColorDia.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Choosing a color clears the control's image and removes the stored image
                    // entry, so this method never leaves both an image and a color active.
                    Tree_View.BackgroundImage = null;
                    Tree_View.BackColor = myColorDia.Color;
                    Cw.TreeBackImg = Cw_ColorTrans.CololrToString(myColorDia.Color);
                    int font_idx = -1;
                    for (int i = 0; i < MyBackPictureList.Count; i++)
                    {
                        if (MyBackPictureList[i].Pic_Name == "目录背景图像数据")
                        {
                            font_idx = i;
                            break;
                        }
                    }

                    if (font_idx != -1)
                        MyBackPictureList.RemoveAt(font_idx);
                    Cw.IsTreeBackimg = false;
                    TextChange = true;
                }

                myColorDia.Dispose();
            }

            Tree_View.Focus();
            isFocus = 1;
        }

        /// <summary>
        /// 这是一个菜单事件
        /// 相应“设置---设置目录宽度”的单击事件
        /// 执行此方法会弹出窗口提示操作者输入目录的宽度
        /// 输入数值应该在100-9999之间
        /// 输入确认后，会将目录控件的宽度设置为输入值
        /// </summary>
        private void Tree_View_WidthSet()
        {
            // The old width is kept so that the control and TextChange are touched only when the
            // value really changed. Cancel and rejected input leave the width equal to the old
            // one.
            int oldwidth = Cw.Tree_Width;
            Input_Form input = new Input_Form();
            input.Text = _.ChaseWord_00036;
            input.ipt_Lable.Text = _.ChaseWord_00037;
            input.txt_Code.MaxLength = 3;
            input.txt_Code.Text = Cw.Tree_Width.ToString();
            input.ShowDialog();
            if (input.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                // The pattern needs a nonzero digit followed by at least two more digits at the
                // start. For example, "150" passes, while "99" and "050" bring up the error box.
                // MaxLength 3 limits typing to three characters.
                if (Regex.IsMatch(input.TextBoxValue, "^[1-9][0-9][0-9][0-9]?"))
                {
                    Cw.Tree_Width = Convert.ToInt32(input.TextBoxValue);
                }
                else
                {
                    MessageBox.Show(_.ChaseWord_00038, _.ChaseWord_00017, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            input.Dispose();
            if (Cw.Tree_Width != oldwidth)
            {
                // The stored width is unscaled and the control gets it times scale; 200 at a scale
                // of 1.5 gives 300 pixels.
                Tree_View.Width = (int)(Cw.Tree_Width * scale);
                TextChange = true;
            }
        }

        /// <summary>
        /// 这是一个菜单事件
        /// 相应“设置---显示/隐藏目录分隔线”的单击事件
        /// 执行此方法将会改变目录的状态
        /// 最后刷新目录区
        /// </summary>
        private void Tree_View_ShowLine()
        {
            // This toggle only repaints the tree and leaves TextChange untouched.
            if (Cw.IsTreeLineShow == false)
            {
                Cw.IsTreeLineShow = true;
            }
            else
            {
                Cw.IsTreeLineShow = false;
            }

            Tree_View.Refresh();
        }

        /// <summary>
        /// 这是一个菜单事件
        /// 相应“设置---目录原始状态---目录节点自动展开”的单击事件
        /// 执行此方法将会改变自动展开状态
        /// 然后重新设置当前节点并刷新目录区，最后更新文件信息
        /// </summary>
        private void Tree_View_Expand()
        {
            if (Cw.TreeNodeExpand == false)
            {
                Cw.TreeNodeExpand = true;
            }
            else
            {
                Cw.TreeNodeExpand = false;
            }

            // Clearing the wheel flag and calling Show_CurrNode rebuilds the visible nodes under
            // the new expand mode, around the node at the caret.
            Cw.Is_Tree_View_MouseWheel = false;
            Show_CurrNode();
            Get_FileInfo();
        }
        #endregion

        #region 目录和文本方法
        /// <summary>
        /// 根据正文编辑区的位置来设置目录当前节点。
        /// 首先用当前光标的位置以及自动获取的正则表达式样式和当前光标的位置，
        /// 最后一个设置为当前目录位置，如果有子目录，就展开，并且将目录会自动滚动到当前目录处
        /// 调用Title_Format方法
        /// </summary>
        private void Show_CurrNode()
        {
            // G_Matches stays null until TreeView_TreeNode_Format has run, so an earlier call does
            // nothing.
            if (G_Matches != null)
            {
                int currstart = Text_Main.Scr_CurrIdx;
                int node_index = -1;
                string s = "";
                for (int i = 0; i < G_Matches.Count; i++)
                {
                    // TitleFlag's offset inside the match plus the match's Index gives the flag's
                    // absolute position. The first title whose flag lies after the caret stops the
                    // loop and its predecessor is chosen; if the first title already lies after
                    // the caret, the first title is chosen. For example, titles at 0, 120 and 300
                    // with the caret at 200 stop at the third title and pick node 1.
                    if (G_Matches[i].Value.IndexOf(TitleFlag) + G_Matches[i].Index > currstart)
                    {
                        if (i > 0)
                        {
                            s = G_Matches[i - 1].Value;
                            node_index = i - 1;
                            break;
                        }
                        else
                        {
                            s = G_Matches[i].Value;
                            node_index = i;
                            break;
                        }
                    }
                }

                // If no title lies after the caret, the caret is in the last section, so the last
                // match is used.
                if (G_Matches.Count > 0 && s.Length == 0)
                {
                    s = G_Matches[G_Matches.Count - 1].Value;
                    node_index = G_Matches.Count - 1;
                }

                s = s.Trim();

                if (s.Length > 0)
                {
                    s = Title_Format(ref s);
                    // The label text starts after TitleFlag plus one more character. In the raw
                    // match that character is the single digit the title pattern requires.
                    int last_tile = s.IndexOf(TitleFlag, StringComparison.Ordinal) + TitleFlag.Length;
                    s = s.Substring(last_tile + 1);
                    Cw.CurrNodeIndex = node_index;
                    if (node_index != -1)
                    {
                        for (int i = 0; i < MyNodeList.Count; i++)
                        {
                            // Exactly one node, the one whose NodeIndex equals node_index, ends up
                            // selected.
                            MyNodeList[i].NodeSelect = MyNodeList[i].NodeIndex == node_index;
                        }
                    }
                }

                // Title_Text is assigned even when s is empty, so a text without titles clears the
                // label.
                Title_Text = s;
                Lab_Title.Refresh();
                // The visible set is decided first, then ShowNodeList is rebuilt from the NodeShow
                // flags before the repaint.
                TreeView_ShowNodeSet();
                TreeView_Updata();
                Tree_View.Refresh();
            }
        }

        /// <summary>
        /// 显示或者隐藏目录节点的复选框
        /// 首先是切换显示或者隐藏复选框控件
        /// 最后设置目录区获得输入焦点
        /// </summary>
        private void Tree_View_ShowCheck()
        {
            // Nodes are rebuilt and the current node reselected before the toggle. Hiding the
            // check boxes also clears every check, so no hidden ticks remain for the level
            // commands.
            TreeView_TreeNode_Format();
            Show_CurrNode();
            if (Cw.ShowCheck)
            {
                Cw.ShowCheck = false;
                for (int i = 0; i < MyNodeList.Count; i++)
                {
                    MyNodeList[i].NodeCheck = false;
                }
            }
            else
            {
                Cw.ShowCheck = true;
            }

            Tree_View.Refresh();
            Cw.TreeIsFocus = true;
            // The tree becomes the active control and isFocus is set to 1, so nodes can be ticked
            // at once.
            this.ActiveControl = Tree_View;
            isFocus = 1;
        }

        /// <summary>
        /// 降级操作
        /// 将目录的当前展开的级对应的复选框选中节点全部将把级数的减1，
        /// 即复选框列表节点的最高等级（不含根节点）得到的当前最高等级加1
        /// 最后会调用TreeView_NodeLever_Change方法
        /// </summary>
        private void Tree_View_LeverDown()
        {
            if (Cw.ShowCheck)
            {
                // tmp reaches at most 1 because the loop breaks at the first checked node, so it
                // only tells whether any node is checked. Nothing happens without one, and the
                // question defaults to No.
                int tmp = 0;
                for (int i = 0; i < MyNodeList.Count; i++)
                {
                    if (MyNodeList[i].NodeCheck)
                    {
                        tmp++;
                        break;
                    }
                }

                if (tmp > 0)
                {
                    if (MessageBox.Show(_.ChaseWord_00027, _.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        TreeView_NodeLever_Change("DOWN");
                    }
                }
            }
            else
            {
                // Without visible check boxes there is nothing to pick, so only an information box
                // appears.
                MessageBox.Show(_.ChaseWord_00029, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 升级操作
        /// 将目录的当前展开的级对应的复选框选中节点全部将把级数的加1
        /// 即复选框列表节点的最高等级（不含根节点）得到的当前最低等级减1
        /// 最后会调用TreeView_NodeLever_Change方法
        /// </summary>
        private void Tree_View_LeverUp()
        {
            // Same checks as Tree_View_LeverDown, but "UP" is passed instead.
            if (Cw.ShowCheck)
            {
                int tmp = 0;
                for (int i = 0; i < MyNodeList.Count; i++)
                {
                    if (MyNodeList[i].NodeCheck)
                    {
                        tmp++;
                        break;
                    }
                }

                if (tmp > 0)
                {
                    if (MessageBox.Show(_.ChaseWord_00030, _.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        TreeView_NodeLever_Change("UP");
                    }
                }
            }
            else
            {
                MessageBox.Show(_.ChaseWord_00031, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// 格式化目录节点
        /// 根据节点标题的格式
        /// 当正则表达式匹配到匹配的标题后，
        /// 首先获得当前节点的文本并把它修剪一下，
        /// 然后执行Title_Format方法处理原始节点信息，获得整理后的节点信息
        /// 用TreeView_Get_NodeInfo方法获得节点信息列表
        /// </summary>
        private void TreeView_TreeNode_Format()
        {
            List<string> tmpList = new List<string>();

            // Multiline makes ^ and $ match at each line, so every line that starts with TitleFlag
            // followed by exactly one digit is a title. The matches come in text order.
            G_Matches = Regex.Matches(Text_Main.Text.ToString(), "^" + Regex.Escape(TitleFlag) + @"\d{1}(.*)$",
                RegexOptions.Multiline);
            for (int i = 0; i < G_Matches.Count; i++)
            {
                // The loop stops at the first title starting before the caret. So Select_Node
                // becomes 0 whenever the caret lies past the first title's start, and stays
                // unchanged otherwise.
                if (Text_Main.Scr_CurrIdx > G_Matches[i].Index)
                {
                    Cw.Select_Node = i;
                    break;
                }
            }

            for (int i = 0; i < G_Matches.Count; i++)
            {
                // Each title is trimmed of charsToTrim and whitespace, then passed through
                // Title_Format before TreeView_Get_NodeInfo builds the nodes.
                string s = G_Matches[i].Value.Trim(charsToTrim);
                s = s.Trim();
                s = Title_Format(ref s);
                tmpList.Add(s);
            }

            if (tmpList.Count > 0)
            {
                // When the number of titles is unchanged, check marks are copied back by position,
                // so ticks survive edits that keep the count. If the count changes, the rebuilt
                // list keeps whatever TreeView_Get_NodeInfo set.
                if (G_Matches.Count == MyNodeList.Count)
                {
                    List<bool> myBoxList = new List<bool>();
                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        myBoxList.Add(MyNodeList[i].NodeCheck);
                    }

                    MyNodeList = TreeView_Get_NodeInfo(tmpList);
                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        MyNodeList[i].NodeCheck = myBoxList[i];
                    }
                }
                else
                {
                    MyNodeList = TreeView_Get_NodeInfo(tmpList);
                }

                // Level-end flags are recomputed after every rebuild. With no titles, the node
                // list is emptied instead.
                TreeView_SameLeverEndNodeSet();
            }
            else
            {
                MyNodeList.Clear();
            }

            Get_FileInfo();
        }

        /// <summary>
        /// 将鼠标光标移动到目录当前选中节点的位置
        /// 首先获取当前目录的配置信息（文字的尺寸、配置节点距离顶部的距离）
        /// 菜单如果处于显示状态，则把菜单的高度计算到距离顶部的距离中
        /// 最后获得当前选中节点的位置并设置鼠标光标
        /// </summary>
        private void TreeView_Show_MoreInfo()
        {
            // Row height is one character's height in the tree font times Cw.Tree_LineSpace,
            // rounded up, minus one; a height of 20 with spacing 1.5 gives 29.
            Size tmpSize = TextRenderer.MeasureText("字", Cw.TreeFont,
                new Size(max, max), TextFormatFlags.NoPadding);

            int line_Height = (int)Math.Ceiling(tmpSize.Height * Cw.Tree_LineSpace) - 1;
            // Margins are stored unscaled and multiplied by scale. A visible main menu adds its
            // height to the top offset.
            int margin_Top = (int)(Cw.Tree_Margin_Top * scale);
            if (Main_Menu.Visible)
            {
                margin_Top += Main_Menu.Height;
            }

            // The row is the selected node's place in ShowNodeList minus Cw.ShowNode_Offset. The
            // pointer goes to that row's vertical middle, inside the left margin from the tree's
            // right edge, and one pixel further left on the first visible row. For example, row 3
            // with height 29 and top margin 10 lands 10 + 87 + 14 pixels below the tree's top.
            for (int i = 0; i < ShowNodeList.Count; i++)
            {
                if (ShowNodeList[i].NodeSelect)
                {
                    Point tmpPoint = PointToScreen(Tree_View.Location);
                    if (i - Cw.ShowNode_Offset == 0)
                    {
                        SetCursorPos(tmpPoint.X + Tree_View.Width - (int)(Cw.Tree_Margin_Left * scale) - 1, tmpPoint.Y + margin_Top + (line_Height / 2));
                    }
                    else
                    {
                        SetCursorPos(tmpPoint.X + Tree_View.Width - (int)(Cw.Tree_Margin_Left * scale), tmpPoint.Y + margin_Top + ((i - Cw.ShowNode_Offset) * line_Height) + (line_Height / 2));
                    }

                    break;
                }
            }
        }

        /// <summary>
        /// 设置需要显示的节点
        /// 首先将被显示的节点信息设置为空
        /// 如果目录节点信息不为空
        /// 判定当是自动展开开启的情况下，将所有的子节点全部设置为可以显示并展开，
        /// 如果自动展开关闭并且当前节点不为-1，将会将所有的二级节点设置为不显示，一级节点设置为可以显示
        /// 如果当前节点不为-1，将会判定当前节点以上和以下有没有与之相关联的节点，如果有关联节点就会将其全部设置为可以显示并展开
        /// 如果不是根节点，将会获得当前节点的父级目录信息，并设置为可以展开状态，以便完成重绘时的展开效果
        /// 遍历整个目录节点信息，将所有需要显示的目录信息添加到显示的目录里
        /// </summary>
        private static void TreeView_ShowNodeSet()
        {
            ShowNodeList.Clear();
            if (MyNodeList.Count > 0)
            {
                int currNode = Cw.CurrNodeIndex;
                // In expand mode, every node is shown, every node with children is expanded, and
                // all nodes go straight into ShowNodeList.
                if (Cw.TreeNodeExpand)
                {
                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        MyNodeList[i].NodeShow = true;
                        if (MyNodeList[i].NodeHasChild)
                        {
                            MyNodeList[i].NodeExpand = true;
                        }
                        ShowNodeList.Add(MyNodeList[i]);
                    }
                }
                else
                {
                    // Otherwise every parent is collapsed and only level 0 nodes stay visible,
                    // before the current node's surroundings are added.
                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        if (MyNodeList[i].NodeHasChild)
                        {
                            MyNodeList[i].NodeExpand = false;
                        }
                    }

                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        if (MyNodeList[i].NodeLever > 0)
                            MyNodeList[i].NodeShow = false;
                        else
                            MyNodeList[i].NodeShow = true;
                    }

                    // currNode must be a valid index; -1 or an index past the end leaves only
                    // level 0 visible.
                    if (currNode != -1 && currNode < MyNodeList.Count)
                    {
                        MyNodeList[currNode].NodeShow = true;
                        // Walking upward shows siblings at the current level, and shows and
                        // expands each shallower node as an ancestor, with i stepping down one
                        // level at a time. The walk stops at a node flagged NodeIsRoot. For
                        // example, with levels 0,1,2,2 and current index 3, index 2 is a sibling,
                        // index 1 an ancestor (i becomes 1) and index 0 an ancestor (i becomes 0),
                        // provided none of them is flagged NodeIsRoot.
                        int i = MyNodeList[currNode].NodeLever;
                        //当前节点的上级节点，将需要显示和展开的目录节点添加进去
                        for (int j = currNode - 1; j >= 0; j--)
                        {
                            if (MyNodeList[j].NodeIsRoot)
                            {
                                break;
                            }
                            else if (MyNodeList[j].NodeLever == i)
                            {
                                MyNodeList[j].NodeShow = true;
                            }
                            else if (MyNodeList[j].NodeLever < i)
                            {
                                MyNodeList[j].NodeShow = true;
                                MyNodeList[j].NodeExpand = true;
                                i--;
                            }
                        }

                        //当前节点的下级节点，将需要显示和展开的目录节点添加进去
                        i = MyNodeList[currNode].NodeLever;
                        // Walking downward shows later siblings. Each shallower node is also shown
                        // and becomes the new level, so later siblings of the ancestors appear
                        // too; levels 2, 1, 0 after a current level-2 node are all shown.
                        for (int j = currNode + 1; j < MyNodeList.Count; j++)
                        {
                            if (MyNodeList[j].NodeIsRoot)
                            {
                                break;
                            }
                            else if (MyNodeList[j].NodeLever == i)
                            {
                                MyNodeList[j].NodeShow = true;
                            }
                            else if (MyNodeList[j].NodeLever < i)
                            {
                                MyNodeList[j].NodeShow = true;
                                i = MyNodeList[j].NodeLever;
                            }
                        }

                        // For a non-root current node, the nearest earlier level 0 node is
                        // expanded as well, so its branch is drawn open.
                        if (MyNodeList[currNode].NodeIsRoot == false)
                        {
                            //获得当期节点的上级目录，并设置为可以展开
                            for (int j = currNode - 1; j >= 0; j--)
                            {
                                if (MyNodeList[j].NodeLever == 0)
                                {
                                    MyNodeList[j].NodeExpand = true;
                                    break;
                                }
                            }
                        }
                    }

                    //将需要显示的目录节点添加到显示列表
                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        if (MyNodeList[i].NodeShow)
                        {
                            ShowNodeList.Add(MyNodeList[i]);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 更新目录状况
        /// 首先清除需要显示的节点。
        /// 如果目录节点信息不为空，
        /// 从节点信息中逐个判定，如果目录节点被标记为可显示，就添加到需要显示的节点信息中
        /// </summary>
        private static void TreeView_Updata()
        {
            // Rebuilds ShowNodeList only from the existing NodeShow flags, in list order, without
            // changing any flag.
            ShowNodeList.Clear();
            if (MyNodeList.Count > 0)
            {
                for (int i = 0; i < MyNodeList.Count; i++)
                {
                    if (MyNodeList[i].NodeShow)
                    {
                        ShowNodeList.Add(MyNodeList[i]);
                    }
                }
            }
        }

        /// <summary>
        /// 这是调整节点信息方法
        /// 显示树结构的最后一个级别的节点，会按照显示顺序的前后关系关联上级的
        /// 最后一个节点。
        /// 这个方法会获得应有显示树结构的级别的最后一个级别，然后
        /// 从整个目录节点信息的最后位置判定，第一个目录节点作为第一个应用
        /// 节点，然后如果当前判断节点的级别大于这个级别，就会跳过后面的判定
        /// 直到遇到小于等于应用节点的级别的目录节点有会结束，并且把应用节点
        /// 中的应用标记去掉。
        /// 知道级别数比最低的级别数的小一级结束。
        /// </summary>
        private static void TreeView_SameLeverEndNodeSet()
        {
            // maxLever is the deepest level present, and the levels are then processed from there
            // down to 0.
            int maxLever = 0;
            for (int i = 0; i < MyNodeList.Count; i++)
            {
                if (maxLever < MyNodeList[i].NodeLever)
                {
                    maxLever = MyNodeList[i].NodeLever;
                }
            }

            if (MyNodeList.Count > 1)
            {
                // Scanning from the end, the first node found at level i gets LeverEndNode.
                // hasendnode then blocks further marks until a shallower node starts a new run, so
                // the last node of each run of same-level nodes is marked. For example, with
                // levels 0,1,1,0,1 at level 1, index 4 is marked, index 3 resets, index 2 is
                // marked and index 1 is not.
                bool hasendnode = false;
                for (int i = maxLever; i >= 0; i--)
                {
                    for (int j = MyNodeList.Count - 1; j >= 0; j--)
                    {
                        if (MyNodeList[j].NodeLever == i)
                        {
                            if (hasendnode == false)
                            {
                                MyNodeList[j].LeverEndNode = true;
                                hasendnode = true;
                            }
                        }
                        else if (MyNodeList[j].NodeLever <= i)
                        {
                            hasendnode = false;
                        }
                    }
                }
            }
            else
            {
                // A single node is marked as the end of its level, and an empty list is left
                // alone. LeverEndNode is only ever set to true in this method.
                if (MyNodeList.Count > 0)
                {
                    MyNodeList[MyNodeList.Count - 1].LeverEndNode = true;
                }
            }
        }
        #endregion
    }
}
