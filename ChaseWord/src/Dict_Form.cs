/*
 * Shows dictionary entries for a search string in a resizable dialog. Each dictionary is a text
 * file in the Dictionary folder, and the string is looked up character by character. Show_Dict
 * fills the combo box with the .txt names it finds and sets myStr, then opens the form modally. On
 * Load, rich_Sample takes its fonts, colors, margins and background from the shared MainFrm
 * settings, and the combo box is placed and sized. The saved MainFrm.DictIndex is restored,
 * ReLoadNewDictionary builds a char-to-text map from the chosen file, and ShowResult writes every
 * hit into the view. Choosing another dictionary repeats that load and display. WndProc turns a
 * 5-pixel band along the client edges into resize handles, and the key handlers move or resize the
 * window, copy text, or open a nested dictionary on the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using ChaseWord.Properties;
using ChaseWord.TextBase;
using System.Text.RegularExpressions;

namespace ChaseWord
{
    /// <summary>
    /// Dictionary.
    /// </summary>
    public class Dict_Form : Form
    {
        #region -- Global Field --

        /// <summary>
        /// Dictionary dictionary.
        /// </summary>
        private Dictionary<char, string> dic;

        /// <summary>
        /// Is child key pressed or not.
        /// </summary>
        private bool isChildKey = false;

        #endregion

        #region -- DPI Field --

        /// <summary>
        /// DPI scale.
        /// </summary>
        private readonly float scale = Cw_PrimaryScreen.DpiX / 96.0f;

        #endregion

        #region -- Resize Field --

        /// <summary>
        /// The window size before it is about to be resized.
        /// </summary>
        private Size beforeResizeSize = Size.Empty;

        #endregion

        private IContainer components;
        /// <summary>
        /// Window message that asks the form to erase its background; WndProc swallows it, so the
        /// default erase never runs before painting.
        /// </summary>
        private const int WM_ERASEBKGND = 0x0014;
        /// <summary>
        /// Hit-test message; WndProc answers it with one of the HT codes below, so dragging near an
        /// edge or corner resizes the window.
        /// </summary>
        private const int WM_NCHITTEST = 0x0084;
        /// <summary>
        /// Windows hit-test results for the four edges and four corners; WndProc stores one of them
        /// in m.Result.
        /// </summary>
        private const int HTLEFT = 10; // 左
        private const int HTRIGHT = 11; // 右边
        private const int HTTOP = 12; // 上
        private const int HTTOPLEFT = 13; // 左上
        private const int HTTOPRIGHT = 14; // 右上
        private const int HTBOTTOM = 15; // 下
        private const int HTBOTTOMLEFT = 16; // 左下
        private const int HTBOTTOMRIGHT = 17; // 右下
        private StatusStrip statusStrip;
        private ToolStripStatusLabel tool_CMD;
        private Panel panelEx1;
        private TextBase.TextBase rich_Sample;
        /// <summary>
        /// 方向键选择器
        /// </summary>
        public ComboBox cmb_Dict;
        /// <summary>
        /// 选择标签
        /// </summary>
        public Label lab_DictSelect;
        /// <summary>
        /// 选取的辞典搜寻字串
        /// </summary>
        public string myStr = string.Empty;

        /// <summary>
        /// 构造辞典器窗口
        /// </summary>
        public Dict_Form()
        {
            // Set before InitializeComponent creates the controls; InitializeComponent assigns the
            // same mode again.
            this.AutoScaleMode = AutoScaleMode.Dpi;
            InitializeComponent();
            this.Icon = Resources.Dict;
        }

        /// <summary>
        /// 窗口宽度
        /// </summary>
        private int Scal_Width { get; set; }

        /// <summary>
        /// 窗口高度
        /// </summary>
        private int Scal_Height { get; set; }

        #region -- Functions --

        /// <summary>
        /// 拉伸伸缩窗口系统指令
        /// </summary>
        /// <param name="m">指令</param>
        protected override void WndProc(ref Message m)
        {
            // Only the erase and hit-test messages are intercepted; every other message falls
            // through to the base call at the end.
            switch (m.Msg)
            {
                // Returning without calling base leaves the background unerased; painting relies
                // on the double-buffered form and its controls.
                case WM_ERASEBKGND:
                    return;
                case WM_NCHITTEST:
                    {
                        // The base handler runs first, so m.Result already holds the default
                        // answer; the checks below overwrite it only inside the 5-pixel border,
                        // and elsewhere the default is kept.
                        base.WndProc(ref m);
                        // LParam packs the screen point, with X in the low 16 bits and Y in the
                        // high 16 bits. For example, 0x00C80064 gives X = 100 and Y = 200.
                        Point pCursor = new Point((int)m.LParam & 0xFFFF, (int)m.LParam >> 16 & 0xFFFF);
                        // Converted to client coordinates so the edge tests can compare against
                        // ClientSize.
                        pCursor = PointToClient(pCursor);
                        // Corners are tested inside the left and right bands first. With a 300 x
                        // 200 client area, the point (3, 198) has Y >= 195 and yields
                        // HTBOTTOMLEFT.
                        if (pCursor.X <= 5)
                        {
                            if (pCursor.Y <= 5)
                            {
                                m.Result = (System.IntPtr)HTTOPLEFT;
                            }
                            else if (pCursor.Y >= this.ClientSize.Height - 5)
                            {
                                m.Result = (System.IntPtr)HTBOTTOMLEFT;
                            }
                            else m.Result = (System.IntPtr)HTLEFT;
                        }
                        else if (pCursor.X >= this.ClientSize.Width - 5)
                        {
                            if (pCursor.Y <= 5)
                            {
                                m.Result = (System.IntPtr)HTTOPRIGHT;
                            }
                            else if (pCursor.Y >= this.ClientSize.Height - 5)
                            {
                                m.Result = (System.IntPtr)HTBOTTOMRIGHT;
                            }
                            else m.Result = (System.IntPtr)HTRIGHT;
                        }
                        else if (pCursor.Y <= 5)
                        {
                            m.Result = (System.IntPtr)HTTOP;
                        }
                        else if (pCursor.Y >= this.ClientSize.Height - 5)
                        {
                            m.Result = (System.IntPtr)HTBOTTOM;
                        }
                        // Returns here so the base handler, which already ran above, is not called
                        // a second time.
                        return;
                    }
            }
            base.WndProc(ref m);
        }
        #endregion

        #region -- Initialization --

        /// <summary>
        /// 辞典资料初始化
        /// </summary>
        /// <param name="sender">事件对象.</param>
        /// <param name="e">事件参数.</param>
        private void Dict_Form_Load(object sender, EventArgs e)
        {
            // Starts each opening with the Escape flag cleared.
            this.isChildKey = false;

            // ChangeWindowSize adds its steps to these cached values rather than to the live Size.
            this.Scal_Width = this.Width;
            this.Scal_Height = this.Height;

            // Set scale
            rich_Sample.scale = scale;

            // Initializes environment     
            rich_Sample.TabToSpace = MainFrm.TabToSpace;
            // Margins from the main settings are scaled for DPI and truncated to short. A margin
            // of 10 at 144 DPI (scale 1.5) becomes 15.
            rich_Sample.MarginLeft = (short)(MainFrm.Cw.Memo_Edit_MarginLeft * scale);
            rich_Sample.MarginTop = (short)(MainFrm.Cw.Memo_Edit_MarginTop * scale);
            rich_Sample.LineSpace = MainFrm.Cw.Memo_Edit_LineSpace;
            rich_Sample.CharSpace = MainFrm.Cw.Memo_Edit_WordSpace;

            // Set font and foreColor.
            rich_Sample.Font = MainFrm.Cw.Fnt_Memo_Edit;
            // The edit font mirrors the font just assigned to the control.
            rich_Sample.Fnt_Edit = rich_Sample.Font;
            rich_Sample.Clr_Edit = MainFrm.Cw.Clr_Memo_Edit;
            rich_Sample.BackColor = MainFrm.Cw.Clr_Memo_Edit_BackColor;

            // Each style font keeps its own face and style from the main settings but takes the
            // memo edit font's size, so every style renders at one size.
            rich_Sample.Fnt_Book = new Font(MainFrm.Cw.Fnt_Book.Name, MainFrm.Cw.Fnt_Memo_Edit.Size, MainFrm.Cw.Fnt_Book.Style);
            rich_Sample.Fnt_Ref = new Font(MainFrm.Cw.Fnt_Ref.Name, MainFrm.Cw.Fnt_Memo_Edit.Size, MainFrm.Cw.Fnt_Ref.Style);
            rich_Sample.Fnt_MemoFlag = new Font(MainFrm.Cw.Fnt_MemoFlag.Name, MainFrm.Cw.Fnt_Memo_Edit.Size, MainFrm.Cw.Fnt_MemoFlag.Style);
            rich_Sample.Fnt_Italic = new Font(MainFrm.Cw.Fnt_Italic.Name, MainFrm.Cw.Fnt_Memo_Edit.Size, MainFrm.Cw.Fnt_Italic.Style);
            rich_Sample.Fnt_Bold = new Font(MainFrm.Cw.Fnt_Bold.Name, MainFrm.Cw.Fnt_Memo_Edit.Size, MainFrm.Cw.Fnt_Bold.Style);
            rich_Sample.Fnt_ItalicBold = new Font(MainFrm.Cw.Fnt_ItalicBold.Name, MainFrm.Cw.Fnt_Memo_Edit.Size, MainFrm.Cw.Fnt_ItalicBold.Style);

            rich_Sample.Clr_Edit = MainFrm.Cw.Clr_Memo_Edit;
            rich_Sample.Clr_Book = MainFrm.Cw.Clr_Book;
            rich_Sample.Clr_Ref = MainFrm.Cw.Clr_Ref;
            rich_Sample.Clr_MemoFlag = MainFrm.Cw.Clr_MemoFlag;
            rich_Sample.Clr_Italic = MainFrm.Cw.Clr_Italic;
            rich_Sample.Clr_Bold = MainFrm.Cw.Clr_Bold;
            rich_Sample.Clr_ItalicBold = MainFrm.Cw.Clr_ItalicBold;

            rich_Sample.Alg_Line = MainFrm.Cw.Alg_Line;
 
            // In image mode the picture is searched by its exact name in the shared list, and its
            // Base64 text is decoded into a stream.
            if (MainFrm.Cw.Remark_Background_IsImg)
            {
                bool isFind = false;
                for (int frmi = 0; frmi < MainFrm.MyBackPictureList.Count; frmi++)
                {
                    if (MainFrm.MyBackPictureList[frmi].Pic_Name == "注释标签背景图像数据")
                    {
                        // The stream is left open; GDI+ needs the source stream for as long as the
                        // image created from it is in use.
                        MemoryStream mStream = new MemoryStream(Convert.FromBase64String(MainFrm.MyBackPictureList[frmi].Pic_Stream));
                        rich_Sample.BackgroundImage = Image.FromStream(mStream);
                        isFind = true;
                        break;
                    }
                }

                // With no matching image, image mode is switched off in the shared settings and a
                // fixed ARGB color is stored, so later loads take the color branch below.
                if (!isFind)
                {
                    MainFrm.Cw.Remark_Background_IsImg = false;
                    rich_Sample.BackgroundImage = null;
                    rich_Sample.BackColor = Color.FromArgb(255, 255, 224, 202);
                    MainFrm.Cw.Remark_Background = Cw_ColorTrans.CololrToString(Color.FromArgb(255, 255, 224, 202));
                }
            }
            else
            {
                rich_Sample.BackgroundImage = null;
                // In color mode the stored color string is parsed back into a Color.
                rich_Sample.BackColor = Cw_ColorTrans.StringToColor(MainFrm.Cw.Remark_Background);
            }

            // Set location in individual computer
            Point tmpLoc = cmb_Dict.Location;
            // The combo box is placed 5 pixels to the right of the label's right edge.
            tmpLoc.X = lab_DictSelect.Location.X + lab_DictSelect.Width + 5;
            cmb_Dict.Location = new Point(tmpLoc.X, tmpLoc.Y);

            // Set width in individual computer, is very important command!.
            Graphics gr = CreateGraphics();
            int width = 0;
            // Finds the widest item text in the combo box's font.
            for (int i = 0; i < cmb_Dict.Items.Count; i++)
            {
                if (width < gr.MeasureString(cmb_Dict.Items[i].ToString(), cmb_Dict.Font).Width)
                {
                    width = (int)gr.MeasureString(cmb_Dict.Items[i].ToString(), cmb_Dict.Font).Width;
                }
            }

            // Example: widest text 100, form width 400, X 60. Since 175 < 330, the combo box
            // becomes 145 wide; otherwise it stretches to 30 pixels short of the form's width.
            if (width + 75 < (this.Width - tmpLoc.X - 10))
            {
                cmb_Dict.Width = width + 45;
            }
            else
            {
                cmb_Dict.Width = this.Width - tmpLoc.X - 30;
            }

            // An out-of-range saved index is reset to 0 before it is applied.
            if (MainFrm.DictIndex < 0 ||
                MainFrm.DictIndex >= cmb_Dict.Items.Count)
            {
                MainFrm.DictIndex = 0;
            }

            // If this changes the selection, Cmb_Dict_SelectedIndexChanged also runs and performs
            // the same load and display.
            cmb_Dict.SelectedIndex = MainFrm.DictIndex;

            // Loads the selected file and renders the lookup for myStr; if loading fails, the view
            // stays as it was.
            string fileName = cmb_Dict.SelectedItem.ToString();
            if (fileName != null && ReLoadNewDictionary(fileName))
            {
                this.ShowResult();
            }

            // Refreshes the caret and gives the view focus so keys reach it at once.
            rich_Sample.MyCaret_Updata();
            rich_Sample.Focus();
        }
        #endregion

        #region -- Shortcut Event --

        /// <summary>
        /// Hotkey Event.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">event.</param>
        private void Dict_Form_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Escape)
            {
                if (!this.isChildKey)
                {
                    this.Close();
                }
                else
                {
                    this.isChildKey = false;
                }
            }

            // KeyPreview lets the form see keys before its controls; every Ctrl combination is
            // marked handled here.
            if (e.Control)
            {
                e.Handled = true;

                // ModifierKeys reads the current keyboard state, so Ctrl+Shift+arrow resizes and
                // Ctrl+arrow moves.
                if ((ModifierKeys & Keys.Shift) == Keys.Shift)
                {
                    // Change window size
                    if (e.KeyCode == Keys.Up) ChangeWindowSize(0, -20);
                    // Resize steps are a fixed 20 pixels, while the moves below use 20 * scale,
                    // for example 30 pixels at scale 1.5.
                    if (e.KeyCode == Keys.Down) ChangeWindowSize(0, 20);
                    if (e.KeyCode == Keys.Right) ChangeWindowSize(20, 0);
                    if (e.KeyCode == Keys.Left) ChangeWindowSize(-20, 0);
                }
                else
                {
                    // Change window location
                    if (e.KeyCode == Keys.Up)
                        this.Location = new Point(Location.X, Location.Y -
                        (int)(20 * scale));
                    // Each arrow shifts the window one DPI-scaled step in that direction.
                    if (e.KeyCode == Keys.Down)
                        this.Location = new Point(Location.X, Location.Y +
                        (int)(20 * scale));
                    if (e.KeyCode == Keys.Right)
                        this.Location = new Point(Location.X +
                        (int)(20 * scale), Location.Y);
                    if (e.KeyCode == Keys.Left)
                        this.Location = new Point(Location.X -
                        (int)(20 * scale), Location.Y);
                }

                // Select-all and copy work with or without Shift.
                if (e.KeyCode == Keys.A)
                {
                    rich_Sample.SelectAll();
                }
                if (e.KeyCode == Keys.C)
                {
                    rich_Sample.Copy();
                }
            }
            else
            {
                // Function key F1
                if (e.KeyCode == Keys.F1)
                {
                    // Show option
                    cmb_Dict.DroppedDown = true;
                    // F1 opens the dictionary list and focuses it so arrow keys change the
                    // selection.
                    cmb_Dict.Focus();
                }

                // Show particular dictionary check.
                if (e.Alt && e.KeyCode == Keys.D &&
                    rich_Sample.selectString.Trim() != "")
                {
                    // Use dictionary
                    string word = rich_Sample.selectString.Trim();
                    // Alt+D opens a second, modal dictionary window that searches the trimmed
                    // selection; this handler waits until that window closes.
                    Show_Dict(word);
                }
            }
        }

        /// <summary>
        /// 约束拉伸前窗口原尺寸并储存.
        /// </summary>
        /// <param name="sender">事件对象.</param>
        /// <param name="e">事件参数.</param>
        private void Dict_Form_ResizeBegin(object sender, EventArgs e)
        {
            // Records the size at the start of a drag for Dict_Form_ResizeEnd to compare with.
            beforeResizeSize = Size;
        }

        #endregion

        #region -- Resize --

        /// <summary>
        /// 固定长宽比例数值纠正.
        /// </summary>
        /// <param name="sender">事件对象.</param>
        /// <param name="e">事件参数.</param>
        private void Dict_Form_ResizeEnd(object sender, EventArgs e)
        {
            // Height-driven when the height changed during the drag, width-driven otherwise. A
            // drag from 300 to 400 in height takes the first branch.
            int width, height;

            Size resizeSize = Size;
            float cropWidth = ((float)resizeSize.Width) / Width;
            float cropHeight = ((float)resizeSize.Height) / Height;

            // Compares against the size saved in Dict_Form_ResizeBegin.
            if (beforeResizeSize.Height != resizeSize.Height)
            {
                height = resizeSize.Height;
                width = (int)(cropHeight * Width);
            }
            else
            {
                width = resizeSize.Width;
                height = (int)(cropWidth * Height);
            }

            resizeSize.Width = width;
            resizeSize.Height = height;

            // Size is reassigned only when the computed size differs from the size before the
            // drag.
            if (beforeResizeSize != resizeSize)
            {
                Size = new Size(width, height);
            }

            // Stored so the next comparison starts from this result.
            beforeResizeSize = resizeSize;
        }
        #endregion

        #region -- Updata Label Text of Current Dictionary Selected --

        /// <summary>
        /// 重新绘制标签显示
        /// </summary>
        /// <param name="sender">事件对象.</param>
        /// <param name="e">事件参数.</param>
        private void Lab_DictSelect_Paint(object sender, PaintEventArgs e)
        {
            // Each repaint of the label also refreshes the caret in the view.
            rich_Sample.MyCaret_Updata();
        }
        #endregion

        #region -- Child Dictionary Selector --

        /// <summary>
        /// 字典选取 Event
        /// </summary>
        /// <param name="sender">事件对象.</param>
        /// <param name="e">事件参数.</param>
        private void Cmb_Dict_KeyUp(object sender, KeyEventArgs e)
        {
            // Esc is pressed.
            if (e.KeyCode == Keys.Escape)
            {
                // Returns focus to the view and sets isChildKey, which Dict_Form_KeyDown checks on
                // Escape to clear the flag instead of closing the form.
                rich_Sample.Focus();
                isChildKey = true;
            }
            // Enter is pressed.
            if (e.KeyCode == Keys.Enter)
            {
                // Enter hands focus back to the view and leaves the chosen dictionary loaded.
                rich_Sample.Focus();
            }
        }
        #endregion

        #region -- Mouse Event --

        /// <summary>
        /// 辞典显示鼠标左键点击
        /// </summary>
        /// <param name="sender">事件对象.</param>
        /// <param name="e">事件参数.</param>
        private void Rich_Sample_MouseDown(object sender, MouseEventArgs e)
        {
            // Clicking the read-only view gives it focus so its keyboard handlers run.
            rich_Sample.Focus();
        }

        /// <summary>
        /// Reload selected dictionary.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">event.</param>
        private void Cmb_Dict_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stored in the shared MainFrm.DictIndex so the next dictionary window starts with the
            // same choice.
            MainFrm.DictIndex = cmb_Dict.SelectedIndex;
            string fileName = cmb_Dict.SelectedItem.ToString();
            // Rebuilds the map from the new file and redraws the result for the same myStr.
            if (fileName != null && ReLoadNewDictionary(fileName))
            {
                this.ShowResult();
            }
        }
        #endregion

        #region -- Sub Function --

        /// <summary>
        /// 窗口大小改变
        /// </summary>
        /// <param name="cw">窗口宽(+/-)</param>
        /// <param name="ch">窗口高(+/-)</param>
        private void ChangeWindowSize(int cw, int ch)
        {
            // Adds the step to the cached size and applies it; for example, 400 x 300 with (0, 20)
            // becomes 400 x 320.
            this.Scal_Width += cw;
            this.Scal_Height += ch;
            this.Size = new System.Drawing.Size(this.Scal_Width, this.Scal_Height);
        }
        #endregion

        #region -- Scroll Operations --

        /// <summary>
        /// Keys Up.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">event.</param>
        private void Rich_Sample_KeyUp(object sender, KeyEventArgs e)
        {
            // Esc key pressed.
            if (e.KeyCode == Keys.Escape)
            {
                // Escape in the view closes the form.
                this.Close();
            }
        }
        #endregion

        #region -- Dictionary --

        /// <summary>
        /// Reload new dictionary.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns></returns>
        private bool ReLoadNewDictionary(string fileName)
        {
            // Any failure shows its message and returns false. If the read fails after dic was
            // replaced, dic stays empty and lookups find nothing.
            try
            {
                // An empty name returns false and leaves the current map untouched.
                if (!string.IsNullOrEmpty(fileName))
                {
                    dic = new Dictionary<char, string>();
                    // The file is read from the "Dictionary" folder beside the program (StartupPath
                    // has no trailing separator) as UTF-8 and split on CRLF only; empty lines are dropped.
                    string[] contents = File.ReadAllText(
                        Application.StartupPath + "/Dictionary/" +
                        fileName + ".txt", Encoding.UTF8).Split(
                        new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                    // Each line is split on spaces, and only lines with exactly two fields are
                    // used; the key is the first character of the first field. "a apple" maps 'a'
                    // to "apple", while "ab x y" (three fields) is skipped.
                    foreach (string strContentValue in contents)
                    {
                        string[] strTmp = strContentValue.Split(
                            new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                        if (strTmp.Length == 2)
                        {
                            // The first entry for a character wins; later lines with the same
                            // first character are ignored.
                            if (!dic.ContainsKey(strTmp[0][0]))
                            {
                                dic.Add(strTmp[0][0], strTmp[1]);
                            }
                        }
                    }

                    // Returns true even when no line produced an entry.
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                // Catch all excepetions.
                MessageBox.Show(ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Add process string in dictionary screen.
        /// </summary>
        private void ShowResult()
        {
            // Token separators for text that contains a space, including the full-width space.
            char[] cChars = { '\t', ' ', '　', '\n', ';', '\\', '\'', '"', '[', ']', '{', '}', '?', '.', '<', '>', ':', '!', '$', '^', '*', '/', '-', '+', '&', '#', '@', '|', '(', ')', '=', ',', '%' };
            string strResult;
            string words = "";
            strResult = myStr;
            List<string> findWords = new List<string>();
            // Only text containing an ASCII space is split into tokens. Otherwise every character
            // is looked up by itself, so "你好" gives '你' and '好'.
            if (strResult.IndexOf(" ") != -1)
            {
                string[] myStr2 = strResult.Split(cChars);
                for (int i = 0; i < myStr2.Length; i++)
                {
                    if (myStr2[i].Trim() != "")
                    {
                        // IsMatch is unanchored, so a single matching character anywhere keeps the
                        // whole token; tokens with none are split into single characters.
                        if (Regex.IsMatch(myStr2[i], "[ -~\u00A0-ÿĀ - ſ]+"))
                        {
                            findWords.Add(myStr2[i]);
                        }
                        else
                        {
                            for (int chari = 0; chari < myStr2[i].Length; chari++)
                            {
                                findWords.Add(myStr2[i][chari].ToString());
                            }
                        }
                    }
                }
            }
            else
            {
                // Without a space, each character becomes its own lookup term.
                for (int chari = 0; chari < myStr.Length; chari++)
                {
                    findWords.Add(myStr[chari].ToString());
                }
            }

            strResult = "";
            for (int i = 0; i < findWords.Count; i++)
            {
                // GetSerachResult joins the entries for every character of the term and lowercases
                // them. A whole token therefore yields the joined entries of its characters.
                words = GetSerachResult(findWords[i]);
                if (words.Length > 0)
                {
                    // The pattern matches the two characters slash and backslash. If 'a' maps to
                    // "x/\y", the term "a" produces "x\ny\n".
                    string[] myResults = Regex.Split(words, @"/\\");
                    words = "";
                    for (int j = 0; j < myResults.Length; j++)
                    {
                        words += myResults[j] + "\n";
                    }

                    // Each hit adds the term, its entry lines and a separator line. The first
                    // entry follows the term with no newline between them.
                    strResult += findWords[i] + words + "=======================\n";
                }
            }
            // CRLF becomes LF, then doubled newlines are collapsed in a single pass, so three in a
            // row become two.
            strResult = strResult.Replace("\r\n", "\n");
            strResult = strResult.Replace("\n\n", "\n");
            // Drops the final newline. When nothing was found, strResult is empty and words is
            // still the empty text from the last lookup, so the view is cleared.
            if (strResult.EndsWith("\n"))
            {
                words = strResult.Substring(0, strResult.Length - 1);
            }

            // Show the results.
            rich_Sample.Initialize();
            rich_Sample.Scr_CurrIdx = 0;
            rich_Sample.Text = new StringBuilder(words);
            rich_Sample.CreateText();
        }

        /// <summary>
        /// Dictionary search method.
        /// </summary>
        /// <param name="myStr">Searching String.</param>
        /// <returns>Find results.</returns>
        private string GetSerachResult(string myStr)
        {
            // Returns empty for null input and whenever no map has been loaded yet.
            string str = string.Empty;
            if (myStr != null)
            {
                // Each character is looked up in turn; characters without an entry add nothing.
                string lowStr = myStr;
                for (int i = 0; i < lowStr.Length; i++)
                {
                    char ch = lowStr[i];
                    if (dic != null)
                    {
                        if (dic.ContainsKey(ch))
                        {
                            str += dic[ch];
                        }
                    }
                }
                // Only the joined result is lowercased; the lookup itself uses the characters as
                // given.
                return str.ToLower();
            }
            else
            {
                return str;
            }
        }
        #endregion

        #region -- Use Dictionary Function --

        /// <summary>
        /// 显示辞典内容
        /// </summary>
        /// <param name="info">欲搜寻的关键字.</param>
        private static void Show_Dict(string info)
        {
            // The folder is resolved beside the program; if it is missing, nothing opens and no
            // message is shown.
            DirectoryInfo fatherFolder = new DirectoryInfo(Application.StartupPath + "/Dictionary");
            if (!fatherFolder.Exists)
            {
                // Directory not found. 
                return;
            }

            // Only files, not subfolders, are considered below.
            FileSystemInfo[] fileOrFolder = fatherFolder.GetFileSystemInfos();

            List<string> dictNames = new List<string>();
            foreach (FileSystemInfo fsinfo in fileOrFolder)
            {
                // Add dictionary list.
                if (fsinfo is FileInfo &&
                    fsinfo.Name.Substring(fsinfo.Name.LastIndexOf(".") + 1) == "txt")
                {
                    // The name is cut at its first dot, so "en.txt" is listed as "en";
                    // ReLoadNewDictionary appends ".txt" again when loading.
                    dictNames.Add(fsinfo.Name.Remove(
                        fsinfo.Name.IndexOf(".")));
                }
            }

            // With no dictionary files, an information box is shown instead of the form.
            if (dictNames.Count > 0)
            {
                // The designer's items are cleared so the list holds exactly the files found.
                Dict_Form myDict = new Dict_Form();
                myDict.cmb_Dict.Items.Clear();
                for (int i = 0; i < dictNames.Count; i++)
                {
                    myDict.cmb_Dict.Items.Add(dictNames[i]);
                }
                // myStr must be set before ShowDialog, because Dict_Form_Load renders it during
                // loading.
                myDict.myStr = info;
                // Blocks until the user closes the dialog; Close then runs on the finished form.
                myDict.ShowDialog();
                myDict.Close();
            }
            else
            {
                // Both texts come from the resource file.
                MessageBox.Show(ChaseWord.Properties.Resources.ChaseWord_00100,
                                ChaseWord.Properties.Resources.ChaseWord_00018,
                                MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        #endregion

        #region -- Designer --

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the container, if any, before the base class releases the form.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 初始化控件
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Dict_Form));
            this.statusStrip = new StatusStrip();
            this.tool_CMD = new ToolStripStatusLabel();
            this.panelEx1 = new Panel();
            this.cmb_Dict = new ComboBox();
            this.lab_DictSelect = new Label();
            this.rich_Sample = new TextBase.TextBase();
            this.statusStrip.SuspendLayout();
            this.panelEx1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip
            // 
            this.statusStrip.BackColor = Color.Transparent;
            this.statusStrip.ImageScalingSize = new Size(24, 24);
            this.statusStrip.Items.AddRange(new ToolStripItem[] { this.tool_CMD });
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.SizingGrip = false;
            // 
            // tool_CMD
            // 
            this.tool_CMD.BorderSides = ToolStripStatusLabelBorderSides.Left;
            this.tool_CMD.DisplayStyle = ToolStripItemDisplayStyle.Text;
            this.tool_CMD.Name = "tool_CMD";
            resources.ApplyResources(this.tool_CMD, "tool_CMD");
            // 
            // panelEx1
            // 
            this.panelEx1.BackColor = Color.Transparent;
            this.panelEx1.Controls.Add(this.cmb_Dict);
            this.panelEx1.Controls.Add(this.lab_DictSelect);
            resources.ApplyResources(this.panelEx1, "panelEx1");
            this.panelEx1.Name = "panelEx1";
            // 
            // cmb_Dict
            // 
            this.cmb_Dict.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmb_Dict.FormattingEnabled = true;
            resources.ApplyResources(this.cmb_Dict, "cmb_Dict");
            this.cmb_Dict.Name = "cmb_Dict";
            this.cmb_Dict.SelectedIndexChanged += new EventHandler(this.Cmb_Dict_SelectedIndexChanged);
            this.cmb_Dict.KeyUp += new KeyEventHandler(this.Cmb_Dict_KeyUp);
            // 
            // lab_DictSelect
            // 
            this.lab_DictSelect.AutoEllipsis = true;
            resources.ApplyResources(this.lab_DictSelect, "lab_DictSelect");
            this.lab_DictSelect.Name = "lab_DictSelect";
            this.lab_DictSelect.Paint += new PaintEventHandler(this.Lab_DictSelect_Paint);
            // 
            // rich_Sample
            // 
            this.rich_Sample.BackColor = Color.White;
            resources.ApplyResources(this.rich_Sample, "rich_Sample");
            this.rich_Sample.CharSpace = 1.1f;
            this.rich_Sample.Cursor = Cursors.IBeam;
            this.rich_Sample.Name = "rich_Sample";
            this.rich_Sample.ReadOnly = true;
            this.rich_Sample.Scr_CurrIdx = 0;
            this.rich_Sample.KeyUp += new KeyEventHandler(this.Rich_Sample_KeyUp);
            this.rich_Sample.MouseDown += new MouseEventHandler(this.Rich_Sample_MouseDown);
            // 
            // Dict_Form
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.rich_Sample);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.statusStrip);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Dict_Form";
            this.ShowInTaskbar = false;
            this.Load += new EventHandler(this.Dict_Form_Load);
            this.ResizeBegin += new EventHandler(this.Dict_Form_ResizeBegin);
            this.ResizeEnd += new EventHandler(this.Dict_Form_ResizeEnd);
            this.KeyDown += new KeyEventHandler(this.Dict_Form_KeyDown);
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.panelEx1.ResumeLayout(false);
            this.panelEx1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
