/*
 * A borderless, topmost pop-up that lists keys and previews the memo text stored for the selected
 * key in a TextBase control. On load it copies spacing, fonts, colours and the background from
 * MainFrm.Cw and renders the preview for the current selection. Clicking or changing the selection
 * rebuilds the preview. Enter or double-click stores the selected item's text in info and closes
 * with DialogResult.OK, and Escape closes without setting it. The caller supplies memo, where each
 * entry starts with "^" followed by its key.
 */
using System.Text;
using System.Text.RegularExpressions;

namespace ChaseWord;

public partial class QuoteList_Form : Form
{
    /// <summary>
    /// info is the result read by the caller after OK and is null when nothing is selected. memo is
    /// the text searched for the previews.
    /// </summary>
    public string info, memo;
    private const string memoFirst = "^";
    /// <summary>
    /// Ratio of screen DPI to 96. At 144 DPI it is 1.5, so the 12-pixel margins below become 18.
    /// </summary>
    private readonly float scale = (float)Cw_PrimaryScreen.DpiX / 96;

    public QuoteList_Form()
    {
        AutoScaleMode = AutoScaleMode.Dpi;
        InitializeComponent();
    }

    private void QuoteList_Form_Load(object sender, EventArgs e)
    {
        ToolTip.scale = scale;
        ToolTip.MarginLeft = (short)(12 * scale);
        ToolTip.MarginTop = (short)(12 * scale);
        ToolTip.BackColor = Color.DarkOrange;
        ToolTip.LineSpace = MainFrm.Cw.Memo_Edit_LineSpace;
        ToolTip.CharSpace = MainFrm.Cw.Memo_Edit_WordSpace;
        ToolTip.Font = MainFrm.Cw.Remark_Text_Font;
        ToolTip.Fnt_Edit = ToolTip.Font;
        ToolTip.Clr_Edit = MainFrm.Cw.Clr_Memo_Edit;

        // These fonts keep the face and style from Cw but take the preview's font size, so mixed
        // runs render at one size.
        ToolTip.Fnt_Edit_Sec = new Font(MainFrm.Cw.Fnt_Edit_Sec.Name, ToolTip.Font.Size, MainFrm.Cw.Fnt_Edit_Sec.Style);
        ToolTip.Clr_Edit_Sec = MainFrm.Cw.Clr_Edit_Sec;
        ToolTip.Fnt_Book = new Font(MainFrm.Cw.Fnt_Book.Name, ToolTip.Font.Size, MainFrm.Cw.Fnt_Book.Style);
        ToolTip.Fnt_Ref = new Font(MainFrm.Cw.Fnt_Ref.Name, ToolTip.Font.Size, MainFrm.Cw.Fnt_Ref.Style);
        ToolTip.Fnt_MemoFlag = new Font(MainFrm.Cw.Fnt_MemoFlag.Name, MainFrm.Cw.Remark_Text_Font.Size,
            MainFrm.Cw.Fnt_MemoFlag.Style);
        ToolTip.Fnt_Italic = new Font(ToolTip.Font.Name, ToolTip.Font.Size, MainFrm.Cw.Fnt_Italic.Style);
        ToolTip.Fnt_Bold = new Font(ToolTip.Font.Name, ToolTip.Font.Size, MainFrm.Cw.Fnt_Bold.Style);
        ToolTip.Fnt_ItalicBold = new Font(ToolTip.Font.Name, ToolTip.Font.Size, MainFrm.Cw.Fnt_ItalicBold.Style);

        // Replaces the Clr_Edit assigned above, so Remark_Text_Color is the colour that stays.
        ToolTip.Clr_Edit = MainFrm.Cw.Remark_Text_Color;
        ToolTip.Clr_Book = MainFrm.Cw.Clr_Book;
        ToolTip.Clr_Ref = MainFrm.Cw.Clr_Ref;
        ToolTip.Clr_MemoFlag = MainFrm.Cw.Clr_MemoFlag;
        ToolTip.Clr_Italic = MainFrm.Cw.Clr_Italic;
        ToolTip.Clr_Bold = MainFrm.Cw.Clr_Bold;
        ToolTip.Clr_ItalicBold = MainFrm.Cw.Clr_ItalicBold;
        ToolTip.Alg_Line = MainFrm.Cw.Alg_Line;

        ToolTip.RegStr_Refresh(MainFrm.MemoFlag);

        if (MainFrm.Cw.Remark_Background_IsImg)
        {
            bool finded = false;

            for (var i = 0; i < MainFrm.MyBackPictureList.Count; i++)
                if (MainFrm.MyBackPictureList[i].Pic_Name == "注释标签背景图像数据")
                {
                    // The MemoryStream is left open because GDI+ needs the stream for the image's
                    // whole lifetime.
                    var base64ToImage = new MemoryStream(Convert.FromBase64String(MainFrm.MyBackPictureList[i].Pic_Stream));
                    ToolTip.BackgroundImage = Image.FromStream(base64ToImage);
                    finded = true;
                    break;
                }

            // With no stored image, the preview falls back to a solid colour and the shared
            // settings are switched to that colour, so later users of Cw see image mode off.
            if (!finded)
            {
                MainFrm.Cw.Remark_Background_IsImg = false;
                ToolTip.BackgroundImage = null;
                ToolTip.BackColor = Color.FromArgb(255, 255, 224, 202);
                MainFrm.Cw.Remark_Background = Cw_ColorTrans.CololrToString(Color.FromArgb(255, 255, 224, 202));
            }
        }
        else
        {
            ToolTip.BackgroundImage = null;
            ToolTip.BackColor = Cw_ColorTrans.StringToColor(MainFrm.Cw.Remark_Background);
        }

        // Renders the preview for the initial selection; nothing is drawn while SelectedIndex is
        // -1.
        Creat_Info_Text();

        list_RefMemo.Focus();
    }

    private void List_RefMemo_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
        {
            info = list_RefMemo.SelectedItem?.ToString();
            DialogResult = DialogResult.OK;
            Close();
        }

        if (e.KeyCode == Keys.Escape) Close();
    }

    private void List_RefMemo_MouseClick(object sender, MouseEventArgs e)
    {
        Creat_Info_Text();
    }

    private void List_RefMemo_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        info = list_RefMemo.SelectedItem?.ToString();
        DialogResult = DialogResult.OK;
        Close();
    }

    private void List_RefMemo_SelectedIndexChanged(object sender, EventArgs e)
    {
        Creat_Info_Text();
    }

    /// <summary>
    /// Finds "^" plus the key in memo and takes the text after it up to the next "\n^〔" plus
    /// MemoFlag, or to the end of memo. With key "K1" and memo "^K1 alpha", the excerpt is "
    /// alpha". Nothing changes when the key is not found.
    /// </summary>
    private void Creat_Info_Text()
    {
        if (list_RefMemo.SelectedIndex != -1)
        {
            string tmp_Text;
            string curr_Key = list_RefMemo.SelectedItem?.ToString();

            if (curr_Key != null && memo != null)
            {
                int startIndex = memo.IndexOf(memoFirst + curr_Key, StringComparison.Ordinal);
                if (startIndex != -1)
                {
                    int endIndex = memo.IndexOf($"\n{memoFirst}〔{MainFrm.MemoFlag}"
                        , startIndex + curr_Key.Length, StringComparison.Ordinal);

                    if (endIndex != -1)
                        tmp_Text = memo.Substring(startIndex + memoFirst.Length + curr_Key.Length,
                            endIndex - (startIndex + memoFirst.Length + curr_Key.Length));
                    else
                        tmp_Text = memo.Substring(startIndex + memoFirst.Length + curr_Key.Length);

                    // Counts commas, spaces, semicolons and periods. Past 300 of them, the text is
                    // cut at the 301st. Otherwise text over 600 characters is cut to 600, e.g.
                    // 1000 characters with no such marks keep 600. Either cut adds "...".
                    var boundaryMatches = Regex.Matches(tmp_Text, "[, ;.]");
                    if (boundaryMatches.Count is > 300)
                    {
                        tmp_Text = tmp_Text.Remove(boundaryMatches[300].Index);
                        tmp_Text = $"{tmp_Text}...";
                    }
                    else
                    {
                        if (tmp_Text.Length > 600)
                        {
                            tmp_Text = tmp_Text.Remove(600);
                            tmp_Text = $"{tmp_Text}...";
                        }
                    }

                    ToolTip.Initialize();
                    // The key goes on the first line and the excerpt below it. Refresh forces an
                    // immediate repaint with the new content.
                    ToolTip.Text = new StringBuilder($"{curr_Key}\n{tmp_Text}");
                    ToolTip.CreateText();
                    ToolTip.Refresh();
                }
            }
        }
    }
}
