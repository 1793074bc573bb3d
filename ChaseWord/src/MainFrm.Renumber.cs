/*
 * Renumbers the picture and memo short codes in the main text so they run 1, 2, 3… in reading
 * order, and rebuilds the picture list and the memo text to use the new numbers. It also shows a
 * memo as a tooltip or jumps to it in the memo pane, opens a stored picture in a dialog, looks up
 * a selection in the dictionary files, toggles borderless full screen, and opens the vertical-text
 * form. Text_Memo_Short checks the memo codes before it changes anything and then hands the work
 * to Text_Memo_ShortSub. Each renumbering edits Text_Main through its selection fields, clears
 * them afterwards and sets TextChange.
 */
#nullable disable
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord;

/// <summary>
///     MainFrom
/// </summary>
public partial class MainFrm : Form
{
    #region method

    #region Picture

    /// <summary>
    ///     Picture 短コードからファイルへ
    /// </summary>
    /// <param name="matches"></param>
    private void Picture_ShortSub(MatchCollection matches)
    {
        // Collects the renamed pictures in the order of matches, so pic[k] belongs to the (k+1)-th
        // code in the text.
        var pic = new List<Cw_Picture>();
        // For each code, the first list entry with the same name is taken and then removed, so a
        // second identical code can only pick up a further entry with that name.
        for (var i = 0; i < matches.Count; i++)
        for (var j = 0; j < MyPictureList.Count; j++)
            if (MyPictureList[j].Pic_Name == matches[i].Value)
            {
                // The new name carries the code's position, so the third code in the text becomes
                // "〔" + PicFlag + "3〕".
                var temp_pic = new Cw_Picture
                    { Pic_Index = i + 1, Pic_Name = "〔" + PicFlag + (i + 1).ToString() + "〕" };
                temp_pic.Pic_Stream = MyPictureList[j].Pic_Stream;
                pic.Add(temp_pic);
                MyPictureList.RemoveAt(j);
                break;
            }

        //同一名削除したものをクリア 連番にする
        MyPictureList.Clear();
        // Rebuilds MyPictureList from pic, numbering each entry by its position in pic.
        for (var n = 0; n < pic.Count; n++)
        {
            var temp_pic = new Cw_Picture
                { Pic_Index = n + 1, Pic_Stream = pic[n].Pic_Stream };
            temp_pic.Pic_Name = "〔" + PicFlag + (n + 1).ToString() + "〕";
            MyPictureList.Add(temp_pic);
        }

        // Replaces from the last match back to the first, so a replacement whose length differs
        // from the old code does not shift the Index of matches not yet handled.
        for (var i = matches.Count; i > 0; i--)
        {
            // Selects the match span so that Text_Main.Replace acts on it.
            Text_Main.selectStart = matches[i - 1].Index;
            Text_Main.selectEnd = matches[i - 1].Index + matches[i - 1].Length;
            Text_Main.selectString = Text_Main.SubString(Text_Main.selectStart, matches[i - 1].Length);
            Text_Main.Replace(Text_Main.selectString, pic[i - 1].Pic_Name, false);
        }

        // Clears the selection state used for the replacements and marks the document as changed.
        Text_RefreshCurrLine();
        Text_Main.selectStart = -1;
        Text_Main.selectEnd = -1;
        Text_Main.selectString = string.Empty;
        pic.Clear();
        TextChange = true;
    }

    #endregion

    #region Memo

    /// <summary>
    ///     Memo 短コードからファイルへ
    /// </summary>
    private void Text_Memo_Short()
    {
        try
        {
            var memoStr = ""; //showTip
            // pattern finds memo codes in the main text; pattern_2 finds memo entries in the memo
            // text, each a line starting with ^ and a code, read up to the line end with an
            // optional \r.
            var pattern = @"〔" + Regex.Escape(MemoFlag) + @"\d+〕";
            var pattern_2 = @"^\^" + @"〔" + Regex.Escape(MemoFlag) + @"\d+〕" + @".*\r?$";
            var result_memo = "";
            var b = false;
            var matches = Regex.Matches(Text_Main.Text.ToString(), pattern);
            var matches_2 = Regex.Matches(Text_Memo.Text.ToString(), pattern_2, RegexOptions.Multiline);
            // Check 1.0: the text must not use the same memo code twice; the first duplicate found
            // is put in memoStr and stops the search.
            int tmp;
            for (var i = 0;
                 i < matches.Count;
                 i++) //条件1.0 文で短コードの名前が同じものかどうかのチェック
            {
                tmp = 0;
                for (var j = 0; j < matches.Count; j++)
                    if (matches[i].Value == matches[j].Value)
                    {
                        tmp++;
                        if (tmp > 1)
                        {
                            b = true;
                            memoStr += matches[i].Value;
                            break;
                        }
                    }

                if (b)
                    break;
            }

            // Check 1.1: every code in the text needs a memo line that begins with "^" plus that
            // code; the first code with none is put in memoStr. When the text has no codes, b
            // stays false and the work goes on.
            if (!b) //条件1.1 文から存在する記入なしのメモ短コードがないかどうかのチェック
                for (var i = 0; i < matches.Count; i++)
                {
                    b = true;
                    var temp = "^" + matches[i].Value;
                    for (var j = 0; j < matches_2.Count; j++)
                        if (matches_2[j].Value.StartsWith(temp))
                        {
                            b = false;
                            break;
                        }

                    if (b)
                    {
                        memoStr += matches[i].Value;
                        break;
                    }
                }

            // Either check failing shows the offending code and returns before anything is saved
            // or changed.
            if (b)
            {
                MessageBox.Show(
                    TextSource.ChaseWord_00050 + "\n" + memoStr,
                    TextSource.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Auto-saves before the renumbering edits the text.
            File_AutoSave(TextSource.ChaseWord_00021, true);
            // Puts ⿻ in place of each ^ that opens a memo line after a newline, so the memo text
            // can be split into one string per entry.
            result_memo = Text_Memo.Text.ToString().Replace("\n^〔" + MemoFlag, "\n⿻〔" + MemoFlag); //条件2 区切り文字を⿻得る
            // Blank memo text skips the renumbering, though the auto-save has already run.
            if (result_memo.Trim() != "")
            {
                // Strips the first character, which is the ^ of the first entry when the memo text
                // begins with one.
                result_memo = result_memo.Remove(0, "^".Length);
                var memoArrStr = result_memo.Split('⿻');
                for (var i = 0; i < memoArrStr.Length; i++) memoArrStr[i] = memoArrStr[i].Trim();
                // More memo entries than codes in the text means the extra entries will be
                // dropped, so the user is asked first; No shows a message and leaves both texts as
                // they are.
                if (matches.Count < matches_2.Count)
                {
                    if (MessageBox.Show(
                            TextSource.ChaseWord_00048,
                            TextSource.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Question) ==
                        DialogResult.Yes)
                        Text_Memo_ShortSub(matches, memoArrStr);
                    else
                        MessageBox.Show(
                            TextSource.ChaseWord_00049,
                            TextSource.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    Text_Memo_ShortSub(matches, memoArrStr);
                }
            }
        }
        catch (Exception ex)
        {
            // Shows the error and then rethrows it to the caller.
            MessageBox.Show(ex.Message);
            throw;
        }
    }

    /// <summary>
    ///     Memo 短コードからファイルへ
    /// </summary>
    /// <param name="matches">Text区の短コードリスト</param>
    /// <param name="memoArrStr">memo短コードリスト</param>
    private void Text_Memo_ShortSub(MatchCollection matches, string[] memoArrStr)
    {
        int beginIndex;
        string back_title;
        string pattern;
        var memoList = new List<MemoString>(); //メモ区間
        var tmpMemoList = new List<MemoString>();
        // Splits each entry at its first 〕: Title is the code including 〕, Text is the rest. For
        // "〔M3〕abc", Title is "〔M3〕" and Text is "abc".
        for (var i = 0; i < memoArrStr.Length; i++)
        {
            beginIndex = memoArrStr[i].IndexOf("〕");
            memoList.Add(new MemoString(memoArrStr[i].Substring(0, beginIndex + 1),
                memoArrStr[i].Substring(beginIndex + 1)));
        }

        // Drops each entry whose code is not in the main text and deletes that code from the text
        // of every entry. i-- keeps the loop on the entry that slid into the removed slot.
        for (var i = 0; i < memoList.Count; i++)
        {
            var b = false;
            for (var j = 0; j < matches.Count; j++)
                if (memoList[i].Title == matches[j].Value)
                {
                    b = true;
                    break;
                }

            if (!b)
            {
                for (var j = 0; j < memoList.Count; j++)
                    if (memoList[j].Text.IndexOf(memoList[i].Title) != -1)
                        memoList[j].Text = memoList[j].Text.Replace(memoList[i].Title, "");

                memoList.RemoveAt(i);
                i--;
            }
        }

        // tmpMemoList holds the kept entries in the order their codes appear in the main text,
        // which is also the order of the new numbers.
        for (var i = 0; i < matches.Count; i++)
        for (var j = 0; j < memoList.Count; j++)
            if (matches[i].Value == memoList[j].Title)
            {
                tmpMemoList.Add(memoList[j]);
                break;
            }

        //表に存在しない記入を削除
        for (var i = 0; i < matches.Count; i++)
        {
            var b = false;
            for (var j = 0; j < tmpMemoList.Count; j++)
                if (matches[i].Value == tmpMemoList[j].Title)
                {
                    b = true;
                    break;
                }

            if (!b)
            {
                beginIndex = Text_Main.Text.ToString().IndexOf(matches[i].Value);
                if (beginIndex != -1)
                    Text_Main.RemoveString(beginIndex, matches[i].Length);
            }
        }

        // Gives each code used inside memo text a temporary suffix with its new number: if 〔M7〕 is
        // the first code in the text it becomes 〔M7-1〕. The suffix removes the closing 〕, so a
        // later replacement cannot hit a code that was already renamed, for example when 〔M2〕 must
        // become 1 and 〔M1〕 must become 2.
        for (var i = 0; i < matches.Count; i++)
        for (var j = 0; j < tmpMemoList.Count; j++)
            tmpMemoList[j].Text = tmpMemoList[j].Text.Replace(matches[i].Value,
                matches[i].Value.Replace("〕", "-" + (i + 1) + "〕"));

        // Turns each suffixed code into its final form by keeping only the digits after the dash,
        // so 〔M7-1〕 becomes 〔M1〕. It works backwards so that Remove and Insert leave the earlier
        // match indexes valid.
        for (var i = 0; i < tmpMemoList.Count; i++)
        {
            var temp_matches = Regex.Matches(tmpMemoList[i].Text,
                "〔" + Regex.Escape(MemoFlag) + @"\d+-\d+〕");
            for (var j = temp_matches.Count - 1; j >= 0; j--)
            {
                var back_temp_title = temp_matches[j].Value.Replace("〕", "");
                back_temp_title = "〔" + MemoFlag +
                                  back_temp_title[(back_temp_title.IndexOf("-") + 1)..] + "〕";
                tmpMemoList[i].Text = tmpMemoList[i].Text.Remove(temp_matches[j].Index, temp_matches[j].Length);
                tmpMemoList[i].Text = tmpMemoList[i].Text.Insert(temp_matches[j].Index, back_temp_title);
            }
        }

        // Matches the main text again, because removals may have moved the codes, and renames them
        // from last to first so the earlier Index values stay valid.
        matches = Regex.Matches(Text_Main.Text.ToString(), pattern_Memo);
        for (var i = matches.Count - 1; i >= 0; i--)
        {
            beginIndex = i + 1;
            back_title = matches[i].Value.Trim();
            Text_Main.selectStart = matches[i].Index;
            Text_Main.selectEnd = matches[i].Index + matches[i].Length;
            Text_Main.selectString = back_title;
            Text_Main.Replace(back_title, "〔" + MemoFlag + beginIndex + "〕",
                false);
            // Gives the memo entry that had the old code the new title, so it stays linked to its
            // renamed code in the text.
            for (var j = 0; j < tmpMemoList.Count; j++)
                if (tmpMemoList[j].Title == back_title)
                {
                    pattern = "〔" + MemoFlag + beginIndex + "〕";
                    tmpMemoList[j].Title = pattern;
                    break;
                }
        }

        Text_RefreshCurrLine();
        Text_Main.selectStart = -1;
        Text_Main.selectEnd = -1;
        Text_Main.selectString = string.Empty;
        pattern = "";
        // Rebuilds the memo text as one "^" + title + text + "\n" line per entry, in text order,
        // and stores it through MemoText.
        for (var i = 0; i < tmpMemoList.Count; i++)
            pattern = pattern + "^" + tmpMemoList[i].Title + tmpMemoList[i].Text + "\n";
        MemoText = pattern;
        TextChange = true;
    }

    #endregion

    /// <summary>
    ///     Memo区で行にジャン
    /// </summary>
    /// <param name="m_Name">メモ名</param>
    private void Text_Memo_Move(string m_Name)
    {
        // Does nothing if the memo pane is hidden or if m_Name is the memo currently tracked in
        // currMemoName.
        if (Text_Memo.Visible && currMemoName != m_Name)
        {
            Text_Memo.Clear_SelectString(true);
            // Finds every "^" followed by a memo code at a line start and stops at the first one
            // equal to "^" + m_Name.
            var matches = Regex.Matches(Text_Memo.Text.ToString(), @"\^" + pattern_Memo, RegexOptions.Multiline);
            for (var i = 0; i < matches.Count; i++)
                if (matches[i].Value == "^" + m_Name)
                {
                    // Scrolls to the entry, hides the caret and selects the ^ and the code so the
                    // entry stands out.
                    Text_Memo.Scr_CurrIdx = matches[i].Index;
                    Text_Memo.Line_MoveTo_Idx(Text_Memo.Scr_CurrIdx);
                    Text_Memo.MyCaretHide();
                    var scrollCurrIdx = matches[i].Index;
                    Text_Memo.selectStart = scrollCurrIdx;
                    Text_Memo.selectEnd = scrollCurrIdx + "^".Length + m_Name.Length;
                    Text_Memo.SelectString();
                    break;
                }
        }
    }

    /// <summary>
    ///     Memo区で対応のMemoをToolTip
    /// </summary>
    /// <param name="memoName"></param>
    /// <param name="pt"></param>
    /// <param name="who">0=Main   1=memo</param>
    private void Show_CurrMemoInfo(string memoName, Point pt, int who)
    {
        // Rebuilds the tooltip only when a different memo is asked for. The old tip is disposed
        // even if the new name is not found, and in that case currMemoName keeps its value.
        if (currMemoName != memoName)
        {
            DisposedTip();
            int beginIndex;
            var memoStr = "";
            beginIndex = Text_Memo.Text.ToString().IndexOf("^" + memoName, StringComparison.Ordinal); //memo
            if (beginIndex != -1)
            {
                currMemoName = memoName;
                // The body runs from just after "^" + name up to the newline before the next "^〔"
                // + MemoFlag entry, or to the end of the memo text for the last entry.
                var endIndex = Text_Memo.Text.ToString().IndexOf("\n^〔" + MemoFlag, beginIndex + memoName.Length,
                    StringComparison.Ordinal); //次のmeno
                if (endIndex != -1)
                    memoStr = Text_Memo.Text.ToString().Substring(beginIndex + "^".Length + memoName.Length,
                        endIndex - (beginIndex + "^".Length + memoName.Length)); //memo
                else
                    memoStr = Text_Memo.Text.ToString().Substring(beginIndex + "^".Length + memoName.Length); //memo

                // Caps the preview. With more than 300 separators (comma, space, semicolon or
                // period) it is cut just before the 301st. Otherwise it is cut to 600 characters.
                // Either cut adds "...".
                var matches = Regex.Matches(memoStr, @"[, ;.]");
                if (matches.Count > 300)
                {
                    memoStr = memoStr.Remove(matches[300].Index);
                    memoStr += "...";
                }
                else if (memoStr.Length > 600)
                {
                    memoStr = memoStr.Remove(600);
                    memoStr += "...";
                }

                if (memoStr.EndsWith("\n")) memoStr = memoStr.Remove(memoStr.Length - 1);
                // A blank body is replaced with spaces so the tip still has a line to show under
                // the name.
                if (memoStr.Trim() == "") memoStr = "       ";

                var showTipWidth = 350 * scale; //showTipの横のサイズ
                showTip = new ShowTip_Form
                    { Width = (int)(350 * scale) };
                Point location;
                // who 0 measures pt from the main text control, any other value from the memo
                // control; both are turned into screen coordinates.
                if (who == 0)
                {
                    location = Panel_Main.PointToScreen(Text_Main.Location);
                    location.X += pt.X;
                    location.Y += pt.Y;
                }
                else
                {
                    location = Panel_Memo.PointToScreen(Text_Memo.Location);
                    location.X += pt.X;
                    location.Y += pt.Y;
                }

                var workingArea = Screen.GetWorkingArea(this);
                // Moves the tip left so its right edge meets the working-area width. For X 1700,
                // width 350 and an area 1920 wide, it moves by 130 to X 1570.
                if (location.X + showTipWidth > workingArea.Width)
                    location.X -= location.X + (int)showTipWidth - workingArea.Width;

                // Starts the tip at the full working-area height so TryShow can measure the height
                // the text needs.
                showTip.Height = workingArea.Height; //初期の大きさを設定
                showTip.text = memoName + "\n" + memoStr;
                var height = showTip.TryShow();
                // If the tip would run past the bottom, it goes above the point when there is
                // room. It is lifted a further line height plus the extra spacing,
                // Ceiling(fontHeight × (LineSpace − 1)), to clear the current line, and is clamped
                // at 0. Otherwise it is pinned to the top.
                if (location.Y + height > workingArea.Height)
                {
                    if (location.Y - height >= 0)
                    {
                        location.Y = location.Y - height - Text_Memo.Font.Height -
                                     (int)Math.Ceiling(Text_Memo.Font.Height * (Text_Memo.LineSpace - 1));
                        if (location.Y < 0)
                            location.Y = 0;
                    }
                    else
                    {
                        location.Y = 0;
                    }
                }

                showTip.Location = location;
                showTip.Width = (int)showTipWidth;
                showTip.Height = height;
                showTip.ShowTip.Initialize();
                showTip.Show();
            }
        }
    }

    /// <summary>
    ///     短コードから換えた画像ShowPictureDialog
    /// </summary>
    /// <param name="pic_Name">画像の名</param>
    private void Text_Main_ShowPicture(string pic_Name)
    {
        // Repeated calls with the same name do nothing while PictureName still holds it, because
        // the name is recorded before the search.
        if (pic_Name != PictureName)
        {
            PictureName = pic_Name;
            for (var i = 0; i < MyPictureList.Count; i++)
                if (MyPictureList[i].Pic_Name == pic_Name)
                {
                    // The picture is stored as Base64. The stream lives until the end of this
                    // block, after image.Dispose, because an Image from FromStream needs its
                    // stream while it is in use.
                    using var ms = new MemoryStream(Convert.FromBase64String(MyPictureList[i].Pic_Stream));
                    var image = Image.FromStream(ms);
                    var width = image.Width;
                    var height = image.Height;
                    // && binds tighter than ||. An image wider than the primary screen, or wider
                    // than this form, opens at half the form's width and half its own height.
                    if (Screen.PrimaryScreen != null && width > Screen.PrimaryScreen.Bounds.Width || width > Width)
                    {
                        width = Width / 2;
                        height = height / 2;
                    }

                    var frm = new Load_Picture
                    {
                        Size = new Size(width, height),
                        Width = width,
                        Height = height,
                        IsInsert = false,
                        BackgroundImage = image,
                        Pic_Data = "",
                        isChange = false,
                        File_Name = "",
                        imageTip = ImageTip
                    };
                    frm.ShowDialog();
                    // Any result but Cancel writes the dialog's Pic_Data back to every entry with
                    // this name; only isChange marks the document as changed.
                    if (frm.DialogResult != DialogResult.Cancel)
                    {
                        for (var n = 0; n < MyPictureList.Count; n++)
                            if (MyPictureList[n].Pic_Name == pic_Name)
                                MyPictureList[n].Pic_Stream = frm.Pic_Data;
                        if (frm.isChange)
                        {
                            TextChange = true;
                        }
                    }

                    //データを受け渡しする為　MainFrmのglobalImageTipへgetする
                    Refresh_Global_ShowTip(frm);

                    frm.Close();
                    image.Dispose();
                    break;
                }
        }
    }

    /// <summary>
    ///     フォーカスは文章かメモ区で、文章があるかどうか判断して、辞書を出る
    /// </summary>
    private void SearchInDict()
    {
        // isFocus 2 is the main text and 3 is the memo pane. Only a selection that is not blank is
        // trimmed and looked up.
        if (isFocus == 2 && Text_Main.selectString.Length > 0 && Text_Main.selectString.Trim() != "")
            Show_Dict(Text_Main.selectString.Trim());

        if (isFocus == 3 && Text_Memo.selectString.Length > 0 && Text_Memo.selectString.Trim() != "")
            Show_Dict(Text_Memo.selectString.Trim());
    }

    /// <summary>
    ///     辞書を出る
    /// </summary>
    /// <param name="info">検索のppint</param>
    private static void Show_Dict(string info)
    {
        // The dictionaries are the .txt files in the Dictionary folder under the startup path. The
        // extension test is case-sensitive, and each name is cut at its first dot, so "a.b.txt"
        // appears as "a".
        var dir = new DirectoryInfo(Application.StartupPath + "/Dictionary");
        if (!dir.Exists)
            return;
        var fileSystemInfos = dir.GetFileSystemInfos();
        var tmp_dictList = new List<string>();
        foreach (var fileSystemInfo in fileSystemInfos)
            if (fileSystemInfo is FileInfo
                && fileSystemInfo.Name[(fileSystemInfo.Name.LastIndexOf(".") + 1)..] == "txt")
                tmp_dictList.Add(fileSystemInfo.Name.Remove(fileSystemInfo.Name.IndexOf(".")));
        if (tmp_dictList.Count > 0)
        {
            var frm = new Dict_Form();
            frm.cmb_Dict.Items.Clear();
            for (var i = 0; i < tmp_dictList.Count; i++) frm.cmb_Dict.Items.Add(tmp_dictList[i]);

            frm.myStr = info;
            frm.ShowDialog();
            frm.Close();
        }
        else
        {
            MessageBox.Show(
                TextSource.ChaseWord_00100,
                TextSource.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }

    /// <summary>
    ///     全画面
    /// </summary>
    private static void Text_Main_FullScreen()
    {
        if (ActiveForm != null)
        {
            // Entering full screen sets Normal before removing the border and maximizing again, so
            // the maximized size is re-applied with no border. Leaving restores a sizable border
            // and stays maximized.
            if (ActiveForm.FormBorderStyle != FormBorderStyle.None)
            {
                ActiveForm.WindowState = FormWindowState.Normal;
                ActiveForm.FormBorderStyle = FormBorderStyle.None;
                ActiveForm.WindowState = FormWindowState.Maximized;
            }
            else
            {
                ActiveForm.FormBorderStyle = FormBorderStyle.Sizable;
                ActiveForm.WindowState = FormWindowState.Maximized;
            }
        }
    }

    #region Vert_Form 
    /// <summary>
    ///     tateyomi_form
    /// </summary>
    private void Vert_ShowText()
    {
        /* Creat_VertTextは　テキストなしの場合、プレビューのみ、処理が中止になるだけ */
        if (Creat_VertText())
        {
            // Copies the saved vertical-text settings from Cw into the form. The text, the colours
            // from Clr_Ref and Clr_Book, and TitleFlag are passed in only and are not read back
            // afterwards.
            var vert = new Vert_Form
            {
                vert_TextFont = Cw.Vert_TextFont,
                vert_TextFontColor = Cw.Vert_TextFontColor,
                Vert_IsBackimg = Cw.Vert_IsBackimg,
                vert_LineSpace = Cw.Vert_LineSpace,
                vert_WordSpace = Cw.Vert_WordSpace,
                vert_ShowLine = Cw.Vert_ShowLine,
                vert_ShowRect = Cw.Vert_ShowRect,
                vert_LineWidth = Cw.Vert_LineWidth,
                vert_RectWidth = Cw.Vert_RectWidth,
                vert_RectColor = Cw.Vert_RectColor,
                vert_LineColor = Cw.Vert_LineColor,
                vert_Margin = Cw.Vert_Margin,
                Vert_Titel_X_Offset = Cw.Vert_Titel_X_Offset,
                Vert_Text_X_Offset = Cw.Vert_Text_X_Offset,
                Vert_User_X_Offset = Cw.Vert_User_X_Offset,
                Vert_Book_X_Offset = Cw.Vert_Book_X_Offset,
                Vert_Memo_X_Offset = Cw.Vert_Memo_X_Offset,
                vert_TitleFontColor = Cw.Vert_TitleFontColor,
                Vert_MemoFontColor = Cw.Vert_MemoFontColor,
                Vert_TitleFont = Cw.Vert_TitleFont,
                Vert_MemoFont = Cw.Vert_MemoFont,
                vert_Backimg_Str = Cw.Vert_Backimg_Str,
                vert_Text_Src = Cw.Vert_Text,
                user_Color = Cw.Clr_Ref,
                book_Color = Cw.Clr_Book,
                vert_MemoDoubleShow = Cw.Vert_MemoDoubleShow,
                vert_UserFont = Cw.Vert_UserFont,
                vert_UserFontColor = Cw.Vert_UserFontColor,
                vert_BookFont = Cw.Vert_BookFont,
                vert_BookFontColor = Cw.Vert_BookFontColor,
                vert_PrnBackImg = Cw.Vert_PrnBackImg,
                vert_PrnMenulist = Cw.Vert_PrnMenuList,
                vert_UserSameMemo = Cw.Vert_UserSameMemo,
                vert_UserFlag_A = Cw.Vert_UserFlag_A,
                vert_UserFlag_B = Cw.Vert_UserFlag_B, vert_BookFlag_B = Cw.Vert_BookFlag_B,
                titel_Flag = TitleFlag
            };
            // Makes sure PageSettings exists before the stored paper size, margins and orientation
            // are applied to it.
            if (vert.pageSetup.PageSettings == null) vert.pageSetup.PageSettings = new PageSettings();

            vert.pageSetup.PageSettings.PaperSize = new PaperSize(Cw.Vert_Prn_PaperName,
                Cw.Vert_Prn_PaperSize_Width,
                Cw.Vert_Prn_PaperSize_Height);
            vert.pageSetup.PageSettings.Margins.Bottom = Cw.Vert_Prn_PaperSize_Margin_Bootom;
            vert.pageSetup.PageSettings.Margins.Top = Cw.Vert_Prn_PaperSize_Margin_Top;
            vert.pageSetup.PageSettings.Margins.Left = Cw.Vert_Prn_PaperSize_Margin_Left;
            vert.pageSetup.PageSettings.Margins.Right = Cw.Vert_Prn_PaperSize_Margin_Right;
            vert.pageSetup.PageSettings.Landscape = Cw.Vert_Prn_PaperSize_Landscape;
            vert.landscape_Center = Cw.Vert_Prn_PaperSize_Center;

            vert.ShowDialog();
            // After the modal dialog closes, every edited setting and the page setup are copied
            // back to Cw, whatever the dialog result.
            Cw.Vert_TextFont = vert.vert_TextFont;
            Cw.Vert_TextFontColor = vert.vert_TextFontColor;
            Cw.Vert_LineSpace = vert.vert_LineSpace;
            Cw.Vert_WordSpace = vert.vert_WordSpace;
            Cw.Vert_ShowLine = vert.vert_ShowLine;
            Cw.Vert_ShowRect = vert.vert_ShowRect;
            Cw.Vert_LineWidth = vert.vert_LineWidth;
            Cw.Vert_RectWidth = vert.vert_RectWidth;
            Cw.Vert_RectColor = vert.vert_RectColor;
            Cw.Vert_LineColor = vert.vert_LineColor;
            Cw.Vert_Margin = vert.vert_Margin;

            Cw.Vert_Titel_X_Offset = vert.Vert_Titel_X_Offset;
            Cw.Vert_Text_X_Offset = vert.Vert_Text_X_Offset;
            Cw.Vert_User_X_Offset = vert.Vert_User_X_Offset;
            Cw.Vert_Book_X_Offset = vert.Vert_Book_X_Offset;
            Cw.Vert_Memo_X_Offset = vert.Vert_Memo_X_Offset;
            Cw.Vert_TitleFont = vert.Vert_TitleFont;
            Cw.Vert_TitleFontColor = vert.vert_TitleFontColor;
            Cw.Vert_MemoFont = vert.Vert_MemoFont;
            Cw.Vert_MemoFontColor = vert.Vert_MemoFontColor;
            Cw.Vert_MemoDoubleShow = vert.vert_MemoDoubleShow;
            Cw.Vert_UserFont = vert.vert_UserFont;
            Cw.Vert_UserFontColor = vert.vert_UserFontColor;
            Cw.Vert_BookFont = vert.vert_BookFont;
            Cw.Vert_BookFontColor = vert.vert_BookFontColor;
            Cw.Vert_PrnBackImg = vert.vert_PrnBackImg;
            Cw.Vert_PrnMenuList = vert.vert_PrnMenulist;
            Cw.Vert_UserSameMemo = vert.vert_UserSameMemo;
            Cw.Vert_IsBackimg = vert.Vert_IsBackimg;
            Cw.Vert_Backimg_Str = vert.vert_Backimg_Str;
            Cw.Vert_UserFlag_A = vert.vert_UserFlag_A;
            Cw.Vert_UserFlag_B = vert.vert_UserFlag_B;
            Cw.Vert_BookFlag_B = vert.vert_BookFlag_B;

            Cw.Vert_Prn_PaperName = vert.pageSetup.PageSettings.PaperSize.PaperName;
            Cw.Vert_Prn_PaperSize_Width = vert.pageSetup.PageSettings.PaperSize.Width;
            Cw.Vert_Prn_PaperSize_Height = vert.pageSetup.PageSettings.PaperSize.Height;
            Cw.Vert_Prn_PaperSize_Margin_Bootom = vert.pageSetup.PageSettings.Margins.Bottom;
            Cw.Vert_Prn_PaperSize_Margin_Top = vert.pageSetup.PageSettings.Margins.Top;
            Cw.Vert_Prn_PaperSize_Margin_Left = vert.pageSetup.PageSettings.Margins.Left;
            Cw.Vert_Prn_PaperSize_Margin_Right = vert.pageSetup.PageSettings.Margins.Right;
            Cw.Vert_Prn_PaperSize_Landscape = vert.pageSetup.PageSettings.Landscape;
            Cw.Vert_Prn_PaperSize_Center = vert.landscape_Center;

            // Only a change the form reports through paraIsChange marks the document as changed.
            if (vert.paraIsChange) TextChange = true;
            vert.Close();
            vert.Dispose();
            Clearmemory();

            // Hands focus back to the main text and refreshes its caret once the form is gone.
            isFocus = 2;
            Text_Main.Focus();
            Text_Main.MyCaret_Updata();
        }
    }

    #endregion
    #endregion
}
