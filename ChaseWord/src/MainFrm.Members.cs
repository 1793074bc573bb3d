using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace ChaseWord;

public partial class MainFrm : Form
{
    #region 启动参数与窗体字段
    /// <summary>
    /// Set by Program from the command line and Global.ini before the form loads.
    /// </summary>
    public string MyCurrPath = "", currLanguage = "", MenuStatic = "1", ImageTip = "1";
    public string StartBackup1 = "0", StartBackup2 = "0", BackupPath1 = "", BackupPath2 = "";

    /// <summary>
    /// Display scale, 1 at 96 DPI; set in MainFrm_Load.
    /// </summary>
    private float scale = 1f;
    private const int max = 2000;
    private readonly char[] charsToTrim = { '\t', ' ', '　', '\n' };
    private bool isNCwdFile = false;
    private Encoding FileEncode;
    private int textCurrIdx = 0;
    private bool envOldState = false;
    private ShowTip_Form showTip;
    private Point node_Point;
    private bool ExitSytstem = false;

    [DllImport("user32.dll")]
    private static extern bool SetCursorPos(int x, int y);

    [DllImport("User32.dll", EntryPoint = "LockWindowUpdate")]
    private static extern bool LockWindowUpdate(int hWndLock);
    #endregion

    public MainFrm()
    {
        InitializeComponent();
    }

    #region 窗体事件
    private void MainFrm_Load(object sender, EventArgs e)
    {
        // Program made Data, Backup, Backimage, ScreenShot, Export and Dictionary in this folder.
        DocPath = Application.StartupPath + Path.DirectorySeparatorChar;
        scale = Cw_PrimaryScreen.DpiX / 96f;
        Text_Main.MouseWheel += Text_Main_MouseWheel;
        Text_Memo.MouseWheel += Text_Memo_MouseWheel;
        // The notes are written through the note dialog (Memo_Form); keys in the pane only move, select, copy and jump.
        Text_Memo.ReadOnly = true;
        Tree_View.MouseWheel += Tree_View_MouseWheel;
        if (MenuStatic == "0")
        {
            Main_Menu.Enabled = false;
            Main_Menu.Visible = false;
        }
        Environment_Clear();
        Env_StripStart();
        if (!string.IsNullOrEmpty(MyCurrPath))
        {
            File_Open(MyCurrPath);
        }
    }

    private void MainFrm_FormClosing(object sender, FormClosingEventArgs e)
    {
        ShowCursor();
        // Closing the window closes the document first, which saves a changed one as File_Exit does.
        if (Fname.Length > 0)
        {
            File_Exit();
        }
    }

    private void MainFrm_Paint(object sender, PaintEventArgs e)
    {
        // With no document open the info label stands in the middle of the empty window.
        if (!Panel_Back.Visible)
        {
            lab_Info.Location = new Point((ClientSize.Width - lab_Info.Width) / 2, (ClientSize.Height - lab_Info.Height) / 2);
        }
    }

    private void MainFrm_KeyDown(object sender, KeyEventArgs e)
    {
        // Escape closes the find and replace panel, as its cancel button does.
        if (e.KeyCode == Keys.Escape && Panel_FindAndReplace.Visible)
        {
            Btn_Cancel_Click(sender, e);
            e.Handled = true;
        }
    }

    private void MainFrm_KeyUp(object sender, KeyEventArgs e)
    {
        // Enter in the find box finds the next match.
        if (e.KeyCode == Keys.Enter && Panel_FindAndReplace.Visible && txt_Find.Focused && btn_Next.Enabled)
        {
            My_FindNext();
        }
    }

    private void MainFrm_Resize(object sender, EventArgs e)
    {
        if (WindowState != FormWindowState.Minimized)
        {
            DisposedTip();
            Lab_Title.Refresh();
            Refresh();
        }
    }

    private void Lab_Split_Left_Paint(object sender, PaintEventArgs e)
    {
        Split_Line_Draw(Lab_Split_Left, e.Graphics);
    }

    private void Lab_Split_Top_Paint(object sender, PaintEventArgs e)
    {
        Split_Line_Draw(Lab_Split_Top, e.Graphics);
    }

    private void Lab_Split_Right_Paint(object sender, PaintEventArgs e)
    {
        Split_Line_Draw(Lab_Split_Right, e.Graphics);
    }

    /// <summary>
    /// Draws the split line of Cw.Line_* through the middle of a split label, along its longer side,
    /// solid for "实线" and dashed otherwise, as SetLine_Form shows it.
    /// </summary>
    private void Split_Line_Draw(Label lab, Graphics g)
    {
        if (Cw.Line_Height <= 0) return;
        using Pen pen = new(Cw.Line_Color, (int)Math.Ceiling(Cw.Line_Height * scale));
        if (Cw.Line_Style != "实线")
        {
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Custom;
            pen.DashPattern = new float[] { Cw.Line_Lenght, Cw.Line_Space };
        }
        if (lab.Width >= lab.Height)
            g.DrawLine(pen, 0, lab.Height / 2, lab.Width, lab.Height / 2);
        else
            g.DrawLine(pen, lab.Width / 2, 0, lab.Width / 2, lab.Height);
    }

    private void Lab_Title_Click(object sender, EventArgs e)
    {
        DisposedTip();
        Active_Text_Main();
    }

    private void Lab_Title_Paint(object sender, PaintEventArgs e)
    {
        // The title of the current chapter, centred, in the title font and colour.
        e.Graphics.Clear(Lab_Title.BackColor.A == 255 ? Lab_Title.BackColor : Cw.Clr_Edit_BackColor);
        TextRenderer.DrawText(e.Graphics, Title_Text, Lab_Title.Font, Lab_Title.ClientRectangle, Lab_Title.ForeColor,
            TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
    }
    #endregion

    #region 环境参数
    /// <summary>
    /// Empties the document: both editors, the lists of nodes, pictures and references, the flags of the
    /// document and its password.
    /// </summary>
    private void Environment_Clear()
    {
        DisposedTip();
        Text_Main.Initialize();
        Text_Memo.Initialize();
        MyPictureList.Clear();
        MyBackPictureList.Clear();
        MyBookInfo.Clear();
        MyNodeList.Clear();
        ShowNodeList.Clear();
        MenuList.Clear();
        CheckNodeList.Clear();
        prnNodeList.Clear();
        G_Matches = null;
        MemoText = "";
        MemoCount = 0;
        Envinfo = "";
        Usercode = "";
        Title_Text = "";
        textCurrIdx = 0;
        Panel_FindAndReplace.Visible = false;
        Text_Main.TextChange = false;
        Text_Memo.TextChange = false;
        TextChange = false;
    }

    /// <summary>
    /// Puts the settings back to the program's defaults, writes them into Envinfo and shows them.
    /// </summary>
    private void Environment_SetOfDef()
    {
        Cw = new Cw_Globar_Var();
        TitleFlag = "#";
        MemoFlag = "注";
        PicFlag = "图";
        TabToSpace = 4;
        ReadOnly = false;
        Env_GetSetInfo();
        Env_Refresh();
    }

    /// <summary>
    /// Saves the current settings as the user's defaults (DefaultSystemEnv.ini, read back by
    /// Environment_GetOfUser).
    /// </summary>
    private void Environment_SaveOfUser()
    {
        Env_GetSetInfo();
        File.WriteAllText(DocPath + "DefaultSystemEnv.ini", Cw_AesDec.EncryptStringToBytes_Aes(Envinfo, Default_Code), Encoding.UTF8);
    }

    /// <summary>
    /// Hands the title, note and picture markers to both editors' patterns.
    /// </summary>
    private void Environment_RegStr_Refresh()
    {
        Text_Main.RegStr_Refresh(TitleFlag, MemoFlag, PicFlag);
        Text_Memo.RegStr_Refresh(MemoFlag);
    }

    /// <summary>
    /// Shows the settings held in Cw on every part of the window.
    /// </summary>
    private void Env_Refresh()
    {
        Environment_RegStr_Refresh();
        Env_TextRefresh();
        Env_MemoRefresh();
        Env_LabTitleRefresh();
        Env_StripOpenFile();
        Env_FindColorSet();
        Tree_View.Width = (int)(Cw.Tree_Width * scale);
        if (!Cw.IsTreeBackimg)
        {
            Tree_View.BackgroundImage = null;
            Tree_View.BackColor = Cw_ColorTrans.StringToColor(Cw.TreeBackImg);
        }
        else
        {
            // The picked image is kept among the background pictures under this name (Tree_View_BackImgSet).
            var img = MyBackPictureList.Find(p => p.Pic_Name == "目录背景图像数据");
            Tree_View.BackgroundImage = img == null ? null : Image.FromStream(new MemoryStream(Convert.FromBase64String(img.Pic_Stream)));
        }
        Tree_View.Visible = Cw.Scr_Show_List;
        Lab_Split_Left.Visible = Cw.Scr_Show_List;
        Panel_Memo.Visible = Cw.Scr_Show_Memo;
        Text_Memo.Visible = Cw.Scr_Show_Memo;
        Lab_Split_Right.Visible = Cw.Scr_Show_Memo;
        Lab_Title.Visible = Cw.Scr_Show_Title;
        Lab_Split_Top.Visible = Cw.Scr_Show_Title;
        StripI_Main.Visible = Cw.Scr_Show_Status;
        Panel_Back.BackColor = Cw.Clr_Edit_BackColor;
        Lab_Split_Left.BackColor = Cw.Clr_Edit_BackColor;
        Lab_Split_Top.BackColor = Cw.Clr_Edit_BackColor;
        Lab_Split_Right.BackColor = Cw.Clr_Edit_BackColor;
    }

    /// <summary>
    /// The main text's fonts, colours, alignments, margins, spacing and mode from Cw.
    /// </summary>
    private void Env_TextRefresh()
    {
        Text_Main.scale = scale;
        Text_Main.Fnt_Edit = Cw.Fnt_Edit;
        Text_Main.Fnt_Edit_Sec = Cw.Fnt_Edit_Sec;
        Text_Main.Fnt_Book = Cw.Fnt_Book;
        Text_Main.Fnt_Ref = Cw.Fnt_Ref;
        Text_Main.Fnt_MemoFlag = Cw.Fnt_MemoFlag;
        Text_Main.Fnt_Italic = Cw.Fnt_Italic;
        Text_Main.Fnt_Bold = Cw.Fnt_Bold;
        Text_Main.Fnt_ItalicBold = Cw.Fnt_ItalicBold;
        Text_Main.Fnt_Lever0 = Cw.Fnt_Lever0;
        Text_Main.Fnt_Lever1 = Cw.Fnt_Lever1;
        Text_Main.Fnt_Lever2 = Cw.Fnt_Lever2;
        Text_Main.Fnt_Lever3 = Cw.Fnt_Lever3;
        Text_Main.Fnt_Lever4 = Cw.Fnt_Lever4;
        Text_Main.Fnt_Lever5 = Cw.Fnt_Lever5;
        Text_Main.Fnt_Lever6 = Cw.Fnt_Lever6;
        Text_Main.Fnt_Summary1 = Cw.Fnt_Summary1;
        Text_Main.Fnt_Summary2 = Cw.Fnt_Summary2;
        Text_Main.Fnt_Summary3 = Cw.Fnt_Summary3;
        Text_Main.Fnt_Summary4 = Cw.Fnt_Summary4;
        Text_Main.Fnt_Summary5 = Cw.Fnt_Summary5;
        Text_Main.Clr_Edit = Cw.Clr_Edit;
        Text_Main.Clr_Edit_Sec = Cw.Clr_Edit_Sec;
        Text_Main.Clr_Book = Cw.Clr_Book;
        Text_Main.Clr_Ref = Cw.Clr_Ref;
        Text_Main.Clr_MemoFlag = Cw.Clr_MemoFlag;
        Text_Main.Clr_Italic = Cw.Clr_Italic;
        Text_Main.Clr_Bold = Cw.Clr_Bold;
        Text_Main.Clr_ItalicBold = Cw.Clr_ItalicBold;
        Text_Main.Clr_Lever0 = Cw.Clr_Lever0;
        Text_Main.Clr_Lever1 = Cw.Clr_Lever1;
        Text_Main.Clr_Lever2 = Cw.Clr_Lever2;
        Text_Main.Clr_Lever3 = Cw.Clr_Lever3;
        Text_Main.Clr_Lever4 = Cw.Clr_Lever4;
        Text_Main.Clr_Lever5 = Cw.Clr_Lever5;
        Text_Main.Clr_Lever6 = Cw.Clr_Lever6;
        Text_Main.Clr_Summary1 = Cw.Clr_Summary1;
        Text_Main.Clr_Summary2 = Cw.Clr_Summary2;
        Text_Main.Clr_Summary3 = Cw.Clr_Summary3;
        Text_Main.Clr_Summary4 = Cw.Clr_Summary4;
        Text_Main.Clr_Summary5 = Cw.Clr_Summary5;
        Text_Main.Alg_Main_Edit = Cw.Alg_Main_Edit;
        Text_Main.Alg_Line = Cw.Alg_Line;
        Text_Main.Alg_Lever0 = Cw.Alg_Lever0;
        Text_Main.Alg_Lever1 = Cw.Alg_Lever1;
        Text_Main.Alg_Lever2 = Cw.Alg_Lever2;
        Text_Main.Alg_Lever3 = Cw.Alg_Lever3;
        Text_Main.Alg_Lever4 = Cw.Alg_Lever4;
        Text_Main.Alg_Lever5 = Cw.Alg_Lever5;
        Text_Main.Alg_Lever6 = Cw.Alg_Lever6;
        Text_Main.Alg_summary1 = Cw.Alg_summary1;
        Text_Main.Alg_summary2 = Cw.Alg_summary2;
        Text_Main.Alg_summary3 = Cw.Alg_summary3;
        Text_Main.Alg_summary4 = Cw.Alg_summary4;
        Text_Main.Alg_summary5 = Cw.Alg_summary5;
        Text_Main.MarginLeft = (short)(Cw.Text_MarginLeft * scale);
        Text_Main.MarginTop = (short)(Cw.Text_MarginTop * scale);
        Text_Main.LineSpace = Cw.Text_LineSpace;
        Text_Main.CharSpace = Cw.Text_WordSpace;
        Text_Main.TabToSpace = TabToSpace;
        Text_Main.ReadOnly = ReadOnly;
        Text_Main.ForeColor = Cw.Clr_Edit;
        Text_Main.BackColor = Cw.Clr_Edit_BackColor;
        Panel_Main.BackColor = Cw.Clr_Edit_BackColor;
    }

    /// <summary>
    /// The notes pane from Cw: its font and the derived fonts at the note size, as Text_Memo_FontSet
    /// sets them, colour, margins, spacing and width.
    /// </summary>
    private void Env_MemoRefresh()
    {
        Text_Memo.scale = scale;
        Text_Memo.Font = Cw.Fnt_Memo;
        Text_Memo.Fnt_Edit = Cw.Fnt_Memo;
        Env_MemoDerivedFontSet();
        Text_Memo.ForeColor = Cw.Clr_Memo;
        Text_Memo.Clr_Edit = Cw.Clr_Memo;
        Text_Memo.Clr_Edit_Sec = Cw.Clr_Edit_Sec;
        Text_Memo.Clr_Book = Cw.Clr_Book;
        Text_Memo.Clr_Ref = Cw.Clr_Ref;
        Text_Memo.Clr_MemoFlag = Cw.Clr_MemoFlag;
        Text_Memo.Clr_Italic = Cw.Clr_Italic;
        Text_Memo.Clr_Bold = Cw.Clr_Bold;
        Text_Memo.Clr_ItalicBold = Cw.Clr_ItalicBold;
        Text_Memo.MarginLeft = (short)(Cw.Memo_MarginLeft * scale);
        Text_Memo.MarginTop = (short)(Cw.Memo_MarginTop * scale);
        Text_Memo.LineSpace = Cw.Memo_LineSpace;
        Text_Memo.CharSpace = Cw.Memo_WordSpace;
        Text_Memo.TabToSpace = TabToSpace;
        Text_Memo.BackColor = Cw.Clr_Edit_BackColor;
        Panel_Memo.BackColor = Cw.Clr_Edit_BackColor;
        Panel_Memo.Width = (int)(Cw.Memo_Width * scale);
    }

    /// <summary>
    /// Every derived note font takes the size of Cw.Fnt_Memo and keeps its own face and style, so
    /// the runs stay aligned.
    /// </summary>
    private void Env_MemoDerivedFontSet()
    {
        Text_Memo.Fnt_Book = new Font(Cw.Fnt_Book.Name, Cw.Fnt_Memo.Size, Cw.Fnt_Book.Style);
        Text_Memo.Fnt_Ref = new Font(Cw.Fnt_Ref.Name, Cw.Fnt_Memo.Size, Cw.Fnt_Ref.Style);
        Text_Memo.Fnt_MemoFlag = new Font(Cw.Fnt_Memo_Edit.Name, Cw.Fnt_Memo.Size, Cw.Fnt_MemoFlag.Style);
        Text_Memo.Fnt_Italic = new Font(Cw.Fnt_Memo_Edit.Name, Cw.Fnt_Memo.Size, Cw.Fnt_Italic.Style);
        Text_Memo.Fnt_Bold = new Font(Cw.Fnt_Memo_Edit.Name, Cw.Fnt_Memo.Size, Cw.Fnt_Bold.Style);
        Text_Memo.Fnt_ItalicBold = new Font(Cw.Fnt_Memo_Edit.Name, Cw.Fnt_Memo.Size, Cw.Fnt_ItalicBold.Style);
        Text_Memo.Fnt_Edit_Sec = new Font(Cw.Fnt_Edit_Sec.Name, Cw.Fnt_Memo.Size, Cw.Fnt_Edit_Sec.Style);
    }

    /// <summary>
    /// The title bar over the text: font, colour and background from Cw.
    /// </summary>
    private void Env_LabTitleRefresh()
    {
        Lab_Title.Font = Cw.Fnt_Title;
        Lab_Title.ForeColor = Cw.Clr_Title;
        Lab_Title.BackColor = Cw.Clr_Edit_BackColor;
        Lab_Title.Height = (int)Math.Ceiling(Cw.Fnt_Title.GetHeight() * 1.6f);
        Lab_Title.Refresh();
    }

    /// <summary>
    /// The status bar of an open document: the file it shows, its edit mode and the background it
    /// shares with the text.
    /// </summary>
    private void Env_StripOpenFile()
    {
        StripI_Main.BackColor = Cw.Clr_Edit_BackColor;
        for (int i = 0; i < StripI_Main.Items.Count; i++)
        {
            StripI_Main.Items[i].BackColor = Cw.Clr_Edit_BackColor;
        }
        Strip_Tip.ToolTipText = Fname;
        Strip_Model.Text = ReadOnly ? _.ChaseWord_00006 : _.ChaseWord_00007;
    }

    /// <summary>
    /// The find and replace panel takes the text's background.
    /// </summary>
    private void Env_FindColorSet()
    {
        Panel_FindAndReplace.BackColor = Cw.Clr_Edit_BackColor;
        txt_Find.BackColor = Cw.Clr_Edit_BackColor;
        txt_Replace.BackColor = Cw.Clr_Edit_BackColor;
    }

    /// <summary>
    /// The window as it is with no document: the panes hidden, the document's status fields and
    /// menus off.
    /// </summary>
    private void Env_StripStart()
    {
        Panel_Back.Visible = false;
        Panel_Back.Enabled = false;
        Strip_Model.Visible = false;
        Strip_WordCount.Visible = false;
        Strip_CharOfCurrChapter.Visible = false;
        Strip_Process.Visible = false;
        Strip_Annotations.Visible = false;
        Strip_Capters.Visible = false;
        Strip_Tip.Text = _.ChaseWord_00002;
        Strip_Tip.ToolTipText = "";
        StripI_Main.BackColor = BackColor;
        Strip_Tip.BackColor = BackColor;
        StripI_Main.Visible = true;
        Main_Menu_Set_Enabled(false);
        Text = "逐墨 -  ChaseWord";
    }

    /// <summary>
    /// The menus that act on a document are enabled while one is open.
    /// </summary>
    private void Main_Menu_Set_Enabled(bool enabled = true)
    {
        _m_File_Save.Enabled = enabled;
        _m_File_SaveAs.Enabled = enabled;
        _m_File_Export.Enabled = enabled;
        _m_File_CutScreen.Enabled = enabled;
        _m_File_RefInfo.Enabled = enabled;
        _m_File_Code.Enabled = enabled;
        _m_File_Print.Enabled = enabled;
        _m_File_Close.Enabled = enabled;
        _m_Edit.Enabled = enabled;
        _m_Env.Enabled = enabled;
    }

    /// <summary>
    /// Hands memory that a closed document or a closed view leaves back to the system.
    /// </summary>
    private static void Clearmemory()
    {
        GC.Collect();
        GC.WaitForPendingFinalizers();
        GC.Collect();
    }
    #endregion

    #region 状态栏信息
    /// <summary>
    /// The status bar counts: characters of the text (markers and white space left out), chapters,
    /// notes, characters of the current chapter, and how far into the text the caret stands.
    /// </summary>
    private void Get_FileInfo()
    {
        string text = Text_Main.Text.ToString();
        string markers = pattern_Memo + "|" + pattern_Picture;
        int words = Count_Words(text, markers);
        // The headings are matched afresh: while typing, G_Matches waits for the next outline rebuild.
        var heads = Regex.Matches(text, "^" + Regex.Escape(TitleFlag) + @"\d{1}(.*)$", RegexOptions.Multiline);
        int chapters = heads.Count;
        int notes = Regex.Matches(Text_Memo.Text.ToString(), "\\^〔" + Regex.Escape(MemoFlag) + @"\d+〕").Count;
        int chapterWords = words;
        // The current chapter is the last heading at or before the caret (the first one above it).
        int cur = Math.Max(0, heads.Cast<Match>().Count(m => m.Index <= Text_Main.Scr_CurrIdx) - 1);
        if (chapters > 0)
        {
            int start = heads[cur].Index;
            int end = cur + 1 < chapters ? heads[cur + 1].Index : text.Length;
            chapterWords = Count_Words(text.Substring(start, end - start), markers);
        }
        Strip_WordCount.Text = _.ChaseWord_00011 + words;
        Strip_Capters.Text = _.ChaseWord_00012 + chapters;
        Strip_Annotations.Text = _.ChaseWord_00015 + notes;
        Strip_CharOfCurrChapter.Text = _.ChaseWord_00019 + chapterWords;
        Strip_Process.Text = (text.Length == 0 ? 0 : Math.Min(100, Text_Main.Scr_CurrIdx * 100 / text.Length)) + "%";
    }

    private static int Count_Words(string text, string markers)
    {
        text = Regex.Replace(text, markers, "");
        int n = 0;
        for (int i = 0; i < text.Length; i++)
        {
            if (!char.IsWhiteSpace(text[i]) && !char.IsLowSurrogate(text[i])) n++;
        }
        return n;
    }
    #endregion
}
