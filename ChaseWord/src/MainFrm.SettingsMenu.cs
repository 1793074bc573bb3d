/*
 * Handles the main form's view, environment, edit, language and help menu clicks. Several handlers
 * rewrite Global.ini in full from the form's fields (language, menu state, image tip and the two
 * backup settings), so the file always holds whatever those fields contain at that moment. The
 * environment load and reset handlers follow a fixed order: apply the environment, rebuild the
 * patterns, re-create the main and memo text controls from their saved text with window painting
 * locked, then refresh records, tree nodes and file info. Many handlers do nothing unless Fname is
 * non-empty. They dispatch on isFocus, where 1 selects tree view routines, 2 main text routines
 * and 3 memo routines.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace ChaseWord;
public partial class MainFrm : Form
{
    //==================================================
    private void View_ShowHideMenu_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // Enabled and Visible are switched together, and MenuStatic records the result as the
        // string "0" or "1" so it can be written to Global.ini below.
        if (Main_Menu.Visible)
        {
            Main_Menu.Enabled = false;
            Main_Menu.Visible = false;
            MenuStatic = "0";
        }
        else
        {
            Main_Menu.Enabled = true;
            Main_Menu.Visible = true;
            Main_Menu.Refresh();
            MenuStatic = "1";
        }
        // The whole ini is rebuilt from current fields in a fixed key order, with no newline after
        // the last line, and overwrites the previous file. The same seven lines are repeated in
        // the backup and language handlers, so adding a key means editing every copy.
        StringBuilder sb = new();
        sb.Append("Language=" + currLanguage + "\n");
        sb.Append("MenuStatic=" + MenuStatic + "\n");
        sb.Append("ImageTip=" + ImageTip + "\n");
        sb.Append("StartBackup1=" + StartBackup1 + "\n");
        sb.Append("BackupPath1=" + BackupPath1 + "\n");
        sb.Append("StartBackup2=" + StartBackup2 + "\n");
        sb.Append("BackupPath2=" + BackupPath2);
        // StartupPath has no trailing separator, so the file name is joined with "/".
        File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
        // The tree is redrawn and its extra info refreshed once the menu bar has appeared or
        // disappeared.
        Tree_View.Refresh();
        TreeView_Show_MoreInfo();
    }
    private void View_ShowVertMenu_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // Vertical display only runs when a file name is set; otherwise the click has no effect
        // beyond showing the cursor.
        if (Fname.Length > 0)
        {
            Vert_ShowText();
        }
    }
    //--------------------------------------------------
    private void Env_LoadUserDef_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        if (Fname.Length > 0)
        {
            // Yes loads the user-defined environment; No only shows an information message. The
            // focus reset at the end runs in both cases.
            DialogResult result = MessageBox.Show(_.ChaseWord_00127, _.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                // Painting of Panel_Back is frozen while both text controls are torn down and
                // rebuilt, and released by LockWindowUpdate(0) after the open records are updated.
                LockWindowUpdate(Panel_Back.Handle);
                // The environment and the patterns are both refreshed before the text controls are
                // re-created, so the rebuild happens after the new settings are in place.
                Environment_GetOfUser();//获取用户环境变量并写入环境变量文件
                Environment_RegStr_Refresh();//创建注册正则表达式
                // The current index and the full text are captured before Initialize, so they can
                // be put back into the re-created control.
                int tempindex = Text_Main.Scr_CurrIdx;
                string tempstr = Text_Main.Text.ToString();
                Text_Main.Initialize();//重创内容RichText
                if (tempstr != null)
                {
                    Text_Main.Scr_CurrIdx = tempindex;
                    // Capacity is padded for later edits: text under 5000 characters gets a fixed
                    // 10000, longer text gets twice its length, e.g. 8000 characters gives 16000.
                    if (tempstr.Length < 5000)
                    {
                        Text_Main.Text = new StringBuilder(10000);
                    }
                    else
                    {
                        Text_Main.Text = new StringBuilder(tempstr.Length * 2);
                    }
                    Text_Main.Text.Append(tempstr);
                    // CreateText is called only after Text has been replaced and Scr_CurrIdx
                    // restored.
                    Text_Main.CreateText();
                }
                //--------
                tempindex = Text_Memo.Scr_CurrIdx;
                // The memo gets the same save, initialize and restore sequence, but its builder is
                // created straight from the string with no extra capacity.
                tempstr = Text_Memo.Text.ToString();
                Text_Memo.Initialize();//重创内容备忘
                if (tempstr != null)
                {
                    Text_Memo.Scr_CurrIdx = tempindex;
                    Text_Memo.Text = new StringBuilder(tempstr);
                    Text_Memo.CreateText();
                }
                // Open records are updated while painting is still locked. Tree formatting, node
                // display and file info run after the unlock.
                Env_StripOpenFile();//更新打开记录
                LockWindowUpdate(0);
                TreeView_TreeNode_Format();//刷新节点
                Show_CurrNode();//重启时显示上一定位节点
                Get_FileInfo();//更新信息列
                TextChange = true;
            }
            else
            {
                MessageBox.Show(_.ChaseWord_00128, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // Focus returns to the main text and its caret is updated whether or not the user
            // accepted.
            isFocus = 2;
            Text_Main.Focus();
            Text_Main.MyCaret_Updata();
        }
    }
    private void Env_SaveUserDef_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        if (Fname.Length > 0)
        {
            // Yes saves the current environment as the user definition; No only reports that
            // nothing was saved.
            DialogResult result = MessageBox.Show(_.ChaseWord_00125, _.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            if (result == DialogResult.Yes)
            {
                Environment_SaveOfUser();
            }
            else
            {
                MessageBox.Show(_.ChaseWord_00126, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
    private void Env_SysDef_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        if (Fname.Length > 0)
        {
            // OKCancel with Button2 as default means pressing Enter cancels the reset. Cancel
            // shows no message, unlike the load handler.
            DialogResult result = MessageBox.Show(_.ChaseWord_00124, _.ChaseWord_00018, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            if (result == DialogResult.OK)
            {
                LockWindowUpdate(Panel_Back.Handle);
                Environment_SetOfDef();//设置环境变量为系统默认并写入环境变量文件
                Environment_RegStr_Refresh();//创建注册正则表达式
                // This rebuild block matches the one in Env_LoadUserDef_Click step for step, so a
                // change to one should be mirrored in the other.
                int tempindex = Text_Main.Scr_CurrIdx;
                string tempstr = Text_Main.Text.ToString();
                Text_Main.Initialize();//重创内容RichText
                if (tempstr != null)
                {
                    Text_Main.Scr_CurrIdx = tempindex;
                    if (tempstr.Length < 5000)
                    {
                        Text_Main.Text = new StringBuilder(10000);
                    }
                    else
                    {
                        Text_Main.Text = new StringBuilder(tempstr.Length * 2);
                    }
                    Text_Main.Text.Append(tempstr);
                    Text_Main.CreateText();
                }
                //--------
                tempindex = Text_Memo.Scr_CurrIdx;
                tempstr = Text_Memo.Text.ToString();
                Text_Memo.Initialize();//重创内容备忘
                if (tempstr != null)
                {
                    Text_Memo.Scr_CurrIdx = tempindex;
                    Text_Memo.Text = new StringBuilder(tempstr);
                    Text_Memo.CreateText();
                }
                Env_StripOpenFile();//更新打开记录
                LockWindowUpdate(0);
                TreeView_TreeNode_Format();//刷新节点
                Show_CurrNode();//重启时显示上一定位节点
                Get_FileInfo();//更新信息列
                TextChange = true;
            }
            isFocus = 2;
            Text_Main.Focus();
            Text_Main.MyCaret_Updata();
        }
    }
    private void Env_SetBackup_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // The dialog is seeded with the current backup settings. Its values are copied back and
        // written to Global.ini only when it closes with OK.
        BackupForm f = new()
        {
            StartBackup1 = StartBackup1,
            StartBackup2 = StartBackup2,
            BackupPath1 = BackupPath1,
            BackupPath2 = BackupPath2
        };
        f.ShowDialog();
        if (f.DialogResult == DialogResult.OK)
        {
            StartBackup1 = f.StartBackup1;
            StartBackup2 = f.StartBackup2;
            BackupPath1 = f.BackupPath1;
            BackupPath2 = f.BackupPath2;
            StringBuilder sb = new();
            sb.Append("Language=" + currLanguage + "\n");
            sb.Append("MenuStatic=" + MenuStatic + "\n");
            sb.Append("ImageTip=" + ImageTip + "\n");
            sb.Append("StartBackup1=" + StartBackup1 + "\n");
            sb.Append("BackupPath1=" + BackupPath1 + "\n");
            sb.Append("StartBackup2=" + StartBackup2 + "\n");
            sb.Append("BackupPath2=" + BackupPath2);
            // Same full rewrite of Global.ini as in View_ShowHideMenu_Click, now carrying the new
            // backup values.
            File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
        }
        f.Close();
        Text_Main.Focus();
    }
    private void Env_SplitLine_Click(object sender, EventArgs e)
    {
        // These three style handlers check Fname but, unlike the others, do not call ShowCursor
        // first.
        if (Fname.Length > 0)
        {
            Text_Main_Line_StyleSet();
        }
    }
    private void Env_TitleFont_Click(object sender, EventArgs e)
    {
        if (Fname.Length > 0)
        {
            Title_Font_Set();
        }
    }
    private void Env_TitleFontColor_Click(object sender, EventArgs e)
    {
        if (Fname.Length > 0)
        {
            Title_FontColor_Set();
        }
    }
    private void Env_ListFont_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        if (Fname.Length > 0)
        {
            // Font setting applies to the tree (1) or the memo (3) only. With the main text
            // focused (2) the click does nothing.
            if (isFocus == 1)
            {
                Tree_View_FontSet();
            }
            else
            if (isFocus == 3)
            {
                Text_Memo_FontSet();
            }
        }
    }
    private void Env_ListFontColor_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        if (Fname.Length > 0)
        {
            if (isFocus == 1)
            {
                Tree_view_FontColorSet();
            }
            else
            if (isFocus == 3)
            {
                Text_Memo_ColorSet();
            }
        }
    }
    private void Env_ListWord_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        if (Fname.Length > 0)
        {
            // Margins are the one setting here with a branch for each of the three focus values.
            if (isFocus == 1)
            {
                Tree_View_MarginSet();
            }
            else
            if (isFocus == 2)
            {
                Text_Main_MarginSet();
            }
            else
            if (isFocus == 3)
            {
                Text_Memo_MarginSet();
            }
        }
    }
    private void Env_ListBackImg_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        if (Fname.Length > 0)
        {
            // Any focus other than the tree, including the memo (3), sets the main text background
            // image.
            if (isFocus == 1)
            {
                Tree_View_BackImgSet();
            }
            else
            {
                Text_Main_BackImgSet();
            }
        }
    }
    private void Env_ListWidth_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        if (Fname.Length > 0)
        {
            Tree_View_WidthSet();
        }
    }
    //--------------------------------------------------
    private void Env_MemoWidth_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // b4 keeps the old width so layout is only touched when the value really changes.
        int b4 = Cw.Memo_Width;
        Input_Form f = new()
        {
            Text = _.ChaseWord_00040
        };
        f.ipt_Lable.Text = _.ChaseWord_00041;
        // Input is limited to three characters.
        f.txt_Code.MaxLength = 3;
        f.txt_Code.Text = Cw.Memo_Width.ToString();
        f.ShowDialog();//模式对话框
        if (f.DialogResult == DialogResult.OK)
        {
            // The pattern needs a leading 1–9 followed by at least two more digits and is anchored
            // only at the start: "250" matches, while "99" and "050" fail and show an error.
            if (Regex.IsMatch(f.TextBoxValue, @"^[1-9][0-9][0-9][0-9]?"))
            {
                Cw.Memo_Width = Convert.ToInt32(f.TextBoxValue);
            }
            else
            {
                MessageBox.Show(_.ChaseWord_00042, _.ChaseWord_00017, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // After rejected input Memo_Width still equals b4, so neither the panel nor TextChange
            // is touched.
            if (Cw.Memo_Width != b4)
            {
                // The stored width is in unscaled units. For example, 200 with scale 1.5 gives a
                // 300-pixel panel, and the int cast drops any fraction.
                Panel_Memo.Width = (int)(Cw.Memo_Width * scale);//更新窗体排列
                TextChange = true;
            }
        }
        f.Dispose();
    }
    private void Env_MainRichFont_Click(object sender, EventArgs e)
    {
        Text_Main_EnvSet();
    }
    private void Env_MainRichBackImg_Click(object sender, EventArgs e)
    {
        if (Fname.Length > 0)
        {
            if (isFocus == 1)
            {
                Tree_View_BackImgSet();
            }
            else
            {
                Text_Main_BackImgSet();
            }
        }
    }
    private void Env_MainRichClearSpaceLine_Click(object sender, EventArgs e)
    {
        ShowCursor();
        // A wait cursor is shown because the loop below can scan the whole text many times.
        Cursor = Cursors.WaitCursor;
        // One pass of replacing "\n\n" with "\n" only halves a run of blank lines: four newlines
        // become two, then one. So the loop repeats until no double newline remains, and every
        // check converts the whole text to a string.
        while (Text_Main.Text.ToString().IndexOf("\n\n") != -1)
        {
            Text_Main.ReplaceAll("\n\n", "\n", !chkMatchCase.Checked);
        }
        Cursor = Cursors.Default;
        isFocus = 2;
        Text_Main.Focus();
        Text_Main.MyCaret_Updata();
    }
    private void Env_Remark_Set_Click(object sender, EventArgs e)
    {
        ShowCursor();
        if (Fname.Length > 0)
        {
            RemarkForm_Set f = new();
            f.ShowDialog();
            f.Close();
            f.Dispose();
        }
    }
    private void SelectAll_Click(object sender, EventArgs e)
    {
        Text_Main.SelectAll();
        Text_Main.Refresh();
    }
    private void Copy_Click(object sender, EventArgs e)
    {
        Text_Main.Copy();
    }
    private void Cut_Click(object sender, EventArgs e)
    {
        // Cut changes the text, so the tree nodes are updated afterwards.
        if (!Text_Main.ReadOnly)
        {
            Text_Main.Cut();
            Tree_Node_Update();
        }
    }
    private void Paste_Click(object sender, EventArgs e)
    {
        if (!Text_Main.ReadOnly)
        {
            // Paste also needs an open file, a non-empty main text, main-text focus, and the
            // form's own ReadOnly to be false. An empty document therefore cannot receive a paste
            // from this menu.
            if (Fname.Length > 0 && Text_Main.Text.Length > 0 && isFocus == 2 && !ReadOnly)
            {
                DisposedTip();
                int LinePos;
                string tempstr1;
                (tempstr1, LinePos) = Text_Main.Line_GetCurrLine();
                int tempCurrIdx = Text_Main.Scr_CurrIdx;
                if (Text_Main.caret_OurRange)//在行尾快速按键盘右键时判断指针暂时会超出范围。
                {
                    // The index is only advanced while it stays inside the text.
                    if (tempCurrIdx + 1 < Text_Main.Text.Length)
                    {
                        tempCurrIdx++;
                    }
                }
                // The first argument is the current index minus LinePos, e.g. 120 − 8 = 112.
                string tempstr = Get_InfoText(tempCurrIdx - LinePos, tempstr1);//忽略注释行
                if (tempstr.Length > 0)
                {
                    // If the current line matches the memo or picture pattern, the paste is
                    // refused with a warning and the text is left unchanged.
                    if (Regex.IsMatch(tempstr, pattern_Memo) || Regex.IsMatch(tempstr, pattern_Picture))
                    {
                        MessageBox.Show(_.ChaseWord_00009, _.ChaseWord_00017, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);//备忘注释有效
                        return;
                    }
                }
                Text_Main.Paste();
                Tree_Node_Update();
            }
        }
    }
    //--------------------------------------------------
    private void RichText_Undo_Click(object sender, EventArgs e)
    {
        if (!Text_Main.ReadOnly)
        {
            Text_Main.Undo();
            // The undo may set Text_Updata_Tree. The flag is cleared after the tree update so a
            // later undo or redo doesn't repeat it.
            if (Text_Main.Text_Updata_Tree)
            {
                Tree_Node_Update();
                Text_Main.Text_Updata_Tree = false;
            }
        }
    }
    private void RichText_Redo_Click(object sender, EventArgs e)
    {
        if (!Text_Main.ReadOnly)
        {
            Text_Main.Redo();
            if (Text_Main.Text_Updata_Tree)
            {
                Tree_Node_Update();
                Text_Main.Text_Updata_Tree = false;
            }
        }
    }
    //--------------------------------------------------
    private void Memo_SelectAll_Click(object sender, EventArgs e)
    {
        Text_Memo.SelectAll();
        Text_Memo.Refresh();
    }
    private void Memo_Copy_Click(object sender, EventArgs e)
    {
        Text_Memo.Copy();
    }
    //--------------------------------------------------
    private void Lang_de_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // Only currLanguage changes now. The message is fixed in the target language, and the
        // choice is persisted to Global.ini to take effect on the next start.
        currLanguage = @"de";
        MessageBox.Show("Die Systemumgebung wurde geändert in: Deutsch!\nWirken beim nächsten Start!", _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
        StringBuilder sb = new();
        sb.Append("Language=" + currLanguage + "\n");
        sb.Append("MenuStatic=" + MenuStatic + "\n");
        sb.Append("ImageTip=" + ImageTip + "\n");
        sb.Append("StartBackup1=" + StartBackup1 + "\n");
        sb.Append("BackupPath1=" + BackupPath1 + "\n");
        sb.Append("StartBackup2=" + StartBackup2 + "\n");
        sb.Append("BackupPath2=" + BackupPath2);
        File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
    }
    private void Lang_en_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // Same sequence as Lang_de_Click with "en"; only the code and the message differ.
        currLanguage = @"en";
        MessageBox.Show("The system environment language has been changed to: English!\nTake effect at next startup!", _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
        StringBuilder sb = new();
        sb.Append("Language=" + currLanguage + "\n");
        sb.Append("MenuStatic=" + MenuStatic + "\n");
        sb.Append("ImageTip=" + ImageTip + "\n");
        sb.Append("StartBackup1=" + StartBackup1 + "\n");
        sb.Append("BackupPath1=" + BackupPath1 + "\n");
        sb.Append("StartBackup2=" + StartBackup2 + "\n");
        sb.Append("BackupPath2=" + BackupPath2);
        File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
    }
    private void Lang_es_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // Same sequence with "es".
        currLanguage = @"es";
        MessageBox.Show("El lenguaje del entorno del sistema ha sido cambiado al Español!\n¡Surtirá efecto la próxima vez que se inicie!", _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
        StringBuilder sb = new();
        sb.Append("Language=" + currLanguage + "\n");
        sb.Append("MenuStatic=" + MenuStatic + "\n");
        sb.Append("ImageTip=" + ImageTip + "\n");
        sb.Append("StartBackup1=" + StartBackup1 + "\n");
        sb.Append("BackupPath1=" + BackupPath1 + "\n");
        sb.Append("StartBackup2=" + StartBackup2 + "\n");
        sb.Append("BackupPath2=" + BackupPath2);
        File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
    }
    private void Lang_fr_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // Same sequence with "fr".
        currLanguage = @"fr";
        MessageBox.Show("La langue de l'environnement système a été changée en: Français!\nEn vigueur la prochaine fois que vous démarrez!", _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
        StringBuilder sb = new();
        sb.Append("Language=" + currLanguage + "\n");
        sb.Append("MenuStatic=" + MenuStatic + "\n");
        sb.Append("ImageTip=" + ImageTip + "\n");
        sb.Append("StartBackup1=" + StartBackup1 + "\n");
        sb.Append("BackupPath1=" + BackupPath1 + "\n");
        sb.Append("StartBackup2=" + StartBackup2 + "\n");
        sb.Append("BackupPath2=" + BackupPath2);
        File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
    }
    private void Lang_ja_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // Same sequence with "ja".
        currLanguage = @"ja";
        MessageBox.Show("システム環境言語はすでに日本語に変更されました。\n次回起動時に有効になります。", _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
        StringBuilder sb = new();
        sb.Append("Language=" + currLanguage + "\n");
        sb.Append("MenuStatic=" + MenuStatic + "\n");
        sb.Append("ImageTip=" + ImageTip + "\n");
        sb.Append("StartBackup1=" + StartBackup1 + "\n");
        sb.Append("BackupPath1=" + BackupPath1 + "\n");
        sb.Append("StartBackup2=" + StartBackup2 + "\n");
        sb.Append("BackupPath2=" + BackupPath2);
        File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
    }
    private void Lang_ko_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // Same sequence with "ko".
        currLanguage = @"ko";
        MessageBox.Show("시스템 환경 언어 변경: 한국어!\n다음 시작 시 유효 합 니 다!", _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
        StringBuilder sb = new();
        sb.Append("Language=" + currLanguage + "\n");
        sb.Append("MenuStatic=" + MenuStatic + "\n");
        sb.Append("ImageTip=" + ImageTip + "\n");
        sb.Append("StartBackup1=" + StartBackup1 + "\n");
        sb.Append("BackupPath1=" + BackupPath1 + "\n");
        sb.Append("StartBackup2=" + StartBackup2 + "\n");
        sb.Append("BackupPath2=" + BackupPath2);
        File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
    }
    private void Lang_ru_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // Same sequence with "ru".
        currLanguage = @"ru";
        MessageBox.Show("язык системной среды был изменен на русский!\nследующий запуск вступает в силу!", _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
        StringBuilder sb = new();
        sb.Append("Language=" + currLanguage + "\n");
        sb.Append("MenuStatic=" + MenuStatic + "\n");
        sb.Append("ImageTip=" + ImageTip + "\n");
        sb.Append("StartBackup1=" + StartBackup1 + "\n");
        sb.Append("BackupPath1=" + BackupPath1 + "\n");
        sb.Append("StartBackup2=" + StartBackup2 + "\n");
        sb.Append("BackupPath2=" + BackupPath2);
        File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
    }
    private void Lang_zh_CN_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // The code written is "zh-CN", with a hyphen, unlike the underscore in the handler name.
        currLanguage = @"zh-CN";
        MessageBox.Show("系统环境语言被重新设置为：中文(简体)\n下次启动时生效！", _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
        StringBuilder sb = new();
        sb.Append("Language=" + currLanguage + "\n");
        sb.Append("MenuStatic=" + MenuStatic + "\n");
        sb.Append("ImageTip=" + ImageTip + "\n");
        sb.Append("StartBackup1=" + StartBackup1 + "\n");
        sb.Append("BackupPath1=" + BackupPath1 + "\n");
        sb.Append("StartBackup2=" + StartBackup2 + "\n");
        sb.Append("BackupPath2=" + BackupPath2);
        File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
    }
    private void Lang_zh_Hant_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // The code written is "zh-Hant".
        currLanguage = @"zh-Hant";
        MessageBox.Show("系統語言環境被重新設置為：中文(繁體)\n下次啟動時生效！", _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
        StringBuilder sb = new();
        sb.Append("Language=" + currLanguage + "\n");
        sb.Append("MenuStatic=" + MenuStatic + "\n");
        sb.Append("ImageTip=" + ImageTip + "\n");
        sb.Append("StartBackup1=" + StartBackup1 + "\n");
        sb.Append("BackupPath1=" + BackupPath1 + "\n");
        sb.Append("StartBackup2=" + StartBackup2 + "\n");
        sb.Append("BackupPath2=" + BackupPath2);
        File.WriteAllText(Application.StartupPath + "/Global.ini", sb.ToString(), Encoding.UTF8);
    }
    private void Help_HotKey_Click(object sender, EventArgs e)
    {
        ShowCursor();//显示光标
        // While the find and replace panel is visible the help dialog is not opened; the find box
        // gets focus instead.
        if (!Panel_FindAndReplace.Visible)
        {
            Help_Form f = new();
            f.ShowDialog();
            f.Close();
            f.Dispose();
        }
        else
        {
            txt_Find.Focus();//获取输入焦点
        }
    }
    //==================================================
    protected override void Dispose(bool disposing)
    {
        // Managed components are released only on an explicit dispose, before the base form cleans
        // up.
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
