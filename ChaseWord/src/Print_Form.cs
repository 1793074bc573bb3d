/*
 * Drives a print-settings window that previews and prints the document open in MainFrm. On load it
 * trims the file name to its bare name, copies saved print settings from MainFrm.Cw into the
 * controls, and builds timestamped marker strings. It then rewrites memo and heading markers in
 * test and draws the first sample. The font buttons either pass a one-character code with the
 * current font and color to Set_Font, or open a FontDialog themselves for menu fonts. Either way
 * the choice is stored on MainFrm.Cw, MainFrm.TextChange is set, and the sample is redrawn. The
 * resize handlers switch the preview's AutoZoom off and back on so it re-fits only when a resize
 * ends.
 */
using System.Text.RegularExpressions;
using ChaseWord.Properties;
using System.Runtime.InteropServices;
using System;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing;
using System.Drawing.Printing;
using System.Collections.Generic;

namespace ChaseWord;

public partial class Print_Form : Form
{
    /// <summary>
    /// Matches a whole line that ends in an underscore, exactly one digit and optional carriage
    /// returns. "Note_3\r" matches, but "Note_12" does not, because only one digit may follow the
    /// last underscore.
    /// </summary>
    private const string pattern_Summary = @"^.*_\d{1}\r*$";
    /// <summary>
    /// Each of the five numbered patterns accepts only its own digit, so "Note_2" matches
    /// pattern_Summary and pattern_Summary02 and none of the others.
    /// </summary>
    private const string pattern_Summary01 = @"^.*_1\r*$";
    private const string pattern_Summary02 = @"^.*_2\r*$";
    private const string pattern_Summary03 = @"^.*_3\r*$";
    private const string pattern_Summary04 = @"^.*_4\r*$";
    private const string pattern_Summary05 = @"^.*_5\r*$";
    private string pattern_Memo;
    private string pattern_Pic;

    #region
    private readonly System.Collections.Generic.List<MyString> myStrs = new();
    private readonly System.Collections.Generic.List<MyString> memoStrs = new();
    private readonly System.Collections.Generic.List<MyString> prnStrs = new();
    private readonly System.Collections.Generic.List<MyString> prnMemoStrs = new();
    private readonly System.Collections.Generic.List<MyString> faceList = new();
    private readonly System.Collections.Generic.List<MyString> prnLessMemoStrs = new();
    private readonly System.Collections.Generic.List<MyChar> myChars_Text = new();
    private readonly System.Collections.Generic.List<MyChar> myChars_Memo = new();
    private readonly System.Collections.Generic.List<Cw_PrintPic> prn_Picture = new();
    private readonly System.Collections.Generic.List<ShowTipChar> myCharList = new();
    private readonly System.Collections.Generic.List<ShowTipStr> myStrList = new();
    private readonly System.Collections.Generic.List<MenuChar> myMenuChar = new();
    private readonly System.Collections.Generic.List<string> myMenuStr = new();
    private readonly System.Collections.Generic.List<string> picList = new();
    private readonly System.Collections.Generic.List<string> memoList = new();
    public PrintView_Form pv;
    public int PageCount;
    public int Idx;
    public string myText, sourceMyMemo;
    public int Edit_CurrIdx;
    public string TitleFlag, MemoFlag, PicFlag;
    private const string memoFirst = "^";
    public bool prn_ClearLine;
    private string tmpText, myMemo;
    private const string testDoubleStr = "字";
    private bool firstIsMemo;
    private bool prn_Menulist_Flag;
    private int odd_even_Number;
    private float userSpace;
    private float firstTopMargin;
    private const int prn_Inc = 11;
    private string[] lines_Text;
    private string[] lines_Memo;
    private int linesPrinted;
    private int pageNumber;
    private const string prnmemoSplit = "-------------------------------------";
    private const string memoSplit = "=====================================";
    private byte memoFlag;
    private string str;
    private string fileName;
    private int prn_width;
    private int prn_Height;
    private int CurrLastTitleLine;
    private const int addCurrLineCharLength = 3;
    private const float MemoSizeInText = 0.6f;
    private const int max = 2000;
    private MatchCollection matches;
    private FormWindowState tempWindowState;
    private bool printFacePage;
    private bool isSample;
    private bool nextIsSplit;
    private float memo_Offset;
    private float menu_Offset;
    private Tuple<string, float> Header_Tuple;
    private Tuple<bool, float> NextLine_Tuple;
    public bool firstShow;
    public Font UserBook_Fnt;
    private float prn_StarLeft = 1f;
    private float Prn_EndRight = 1f;
    /// <summary>
    /// These three markers start in their short form. Print_Form_Load turns each one into short
    /// form + timestamp + short form, so code that runs before Load sees only the short form.
    /// </summary>
    private string spaceLineFlag = "*9*n*";
    private string softSplitPageFlag = "+⿻⿰¶+P+¶⿱⿻+";
    private string hardSplitPageFlag = "+⿻⿰¶+PP+¶⿱⿻+";
    private readonly System.Collections.Generic.List<string> lines = new();
    private readonly Cw_PrintPic cp = new();
    /// <summary>
    /// DpiX is divided by 100, so a DpiX of 96 gives a scale of 0.96 and a DpiX of 144 gives 1.44.
    /// </summary>
    private readonly float scale = Cw_PrimaryScreen.DpiX / 100f;
    private int lineStar = -1;
    private int lineEnd = -1;
    private string lastPageTitle = "";
    private string lastCurrPageTitle = "";
    /// <summary>
    /// Captured once, when the form is constructed. Load builds a single timestamp from this value,
    /// so all three markers share the same one.
    /// </summary>
    private readonly DateTime dt = DateTime.Now;
    #endregion

    #region
    private System.ComponentModel.IContainer components;
    private Panel panelEx1;
    private Button btn_Exit;
    private Button btn_Print;
    private Button btn_Prv;
    private Button btn_PageSet;
    private Label label1;
    public GroupBox gb_Font;
    private Button btn_MemoColor;
    private Button btn_Memo;
    private Button btn_BookColor;
    private Button btn_Book;
    private Button btn_UserColor;
    private Button btn_User;
    private Button btn_Summary_04_Color;
    private Button btn_Summary_04_Font;
    private Button btn_Summary_01_Color;
    private Button btn_Summary_01_Font;
    private Button btn_Txt_Color;
    private Button btn_Txt;
    private Button btn_Lever_6_Color;
    private Button btn_Lever_6;
    private Button btn_Lever_5_Color;
    private Button btn_Lever_5;
    private Button btn_Lever_4_Color;
    private Button btn_Lever_4;
    private Button btn_Lever_3_Color;
    private Button btn_Lever_3;
    private Button btn_Lever_2_Color;
    private Button btn_Lever_2;
    private Button btn_Lever_1_Color;
    private Button btn_Lever_1;
    private Button btn_TitleColor;
    private Button btn_Title;
    private GroupBox gb_PrnSet;
    private GroupBox gb_MemoSet;
    private GroupBox gb_Line;
    public ComboBox cmb_Summary_01_Aligment;
    public CheckBox cb_Memo_Middle;
    public CheckBox cb_Text_Middle;
    public CheckBox cb_Level6_Middle;
    public CheckBox cb_Level5_Middle;
    public CheckBox cb_Level4_Middle;
    public CheckBox cb_Level3_Middle;
    public CheckBox cb_Level2_Middle;
    public CheckBox cb_Level1_Middle;
    public CheckBox cb_Title_Middle;
    private Label label3;
    private Label label2;
    public CheckBox cb_PrintNewPage;
    public CheckBox cb_PrintPageInfo;
    private Label label5;
    private Label label4;
    private TextBox txt_Memo;
    private Label label7;
    private Label label6;
    private GroupBox gb_ImgSet;
    public CheckBox cb_ClearLine;
    public ComboBox cmb_WordSpcae;
    private Label label11;
    public ComboBox cmb_PrnLine;
    private Label label10;
    public CheckBox cb_PrintList;
    public RadioButton rb_Menu_Single;
    public RadioButton rb_Menu_Double;
    public TextBox txt_MenuList_String;
    public TextBox txt_MenuFlag;
    private ComboBox cmb_Memo;
    public RadioButton rb_NoMemo;
    public RadioButton rb_MemoInText;
    public RadioButton rb_MemoLast;
    public RadioButton rb_NoPrnImg;
    public RadioButton rb_PrnImg_Middle;
    public RadioButton rb_PrnImg_Left;
    private PrintDialog pd;
    public ComboBox cmb_Summary_03_Aligment;
    private Button btn_Summary_03_Color;
    private Button btn_Summary_03_Font;
    public ComboBox cmb_Summary_02_Aligment;
    private Button btn_Summary_02_Color;
    private Button btn_Summary_02_Font;
    public CheckBox cb_Prn_BookFlag_B;
    public CheckBox cb_Prn_UserFlag_B;
    public CheckBox cb_Prn_UserFlag_A;
    private PrintDocument pDocument;
    private PrintPreviewControl printPreview;
    private Panel panel1;
    public CheckBox cb_MenuNumFont;
    private Button btn_Menu_Lever_6_Font;
    private Button btn_Menu_Lever_5_Font;
    private Button btn_Menu_Lever_4_Font;
    private Button btn_Menu_Lever_3_Font;
    private Button btn_Menu_Lever_2_Font;
    private Button btn_Menu_Lever_1_Font;
    private Button btn_Menu_Title_Font;
    public CheckBox cb_MenuFontColor;
    public CheckBox cb_AddFirstTitle_Header;
    public CheckBox cb_Footer_Line;
    public CheckBox cb_Header_Line;
    public RadioButton rb_PageNumber_Footer;
    public RadioButton rb_PageNumber_Header;
    public RadioButton rb_PageNumber_Right;
    public RadioButton rb_PageNumber_Center;
    public RadioButton rb_PageNumber_Left;
    public RadioButton rb_PageNumber_Right_Even;
    public RadioButton rb_PageNumber_Right_Odd;
    private GroupBox gb_MenuSet;
    public Button btn_PageNumberColor;
    public Button btn_PageNumber_Font;
    public TextBox txt_PageLastInfo;
    public TextBox txt_PageFirstInfo;
    public RadioButton rb_MemoCurr;
    public ComboBox cmb_New_Page_Lever;
    public PageSetupDialog psd;
    public Panel pb_PrintPageNumber_B;
    public Panel pb_PrintPageNumber_A;
    private Button btn_BoldItalic;
    private Button btn_Bold;
    private Button btn_Italic;
    public ComboBox cmb_Summary_05_Aligment;
    private Button btn_Summary_05_Color;
    public ComboBox cmb_Summary_04_Aligment;
    private Button btn_Summary_05_Font;
    private Button btn_Txt_Sec_Color;
    private Button btn_Txt_Sec;
    #endregion

    #region
    // Overridden to use the keyboard to escape out of the form
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
        // Both the plain key-down message and the system key-down message (sent while Alt is held)
        // are checked.
        const int WM_KEYDOWN = 0x0100;
        const int WM_SYSKEYDOWN = 0x0104;
        if (msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN)
        {
            // keyData carries modifier bits, so only a bare Escape closes the form; Shift+Escape
            // or Alt+Escape falls through.
            if (keyData == Keys.Escape)
                Close();
        }

        // The base method is never called and false is always returned, even after Close, so every
        // key is reported as unhandled.
        return false;
    }

    /// <summary>
    /// Holds tab, space, the full-width ideographic space and newline, but not carriage return, so
    /// trimming with this array leaves a trailing "\r" in place.
    /// </summary>
    private readonly char[] charsToTrim = { '\t', ' ', '　', '\n' };
    /// <summary>
    /// The typographic format leaves out the extra padding of the default format, so measured
    /// string widths fit the text tightly.
    /// </summary>
    private readonly StringFormat sf = StringFormat.GenericTypographic;
    /// <summary>
    /// Built from DateTime.Now when the field is initialized, with parts that are not zero-padded,
    /// so a single-digit minute or second takes one character.
    /// </summary>
    private readonly string menuPageAddInfo = "-"
        + DateTime.Now.Year + "-"
        + DateTime.Now.Month + "-"
        + DateTime.Now.Day + "-"
        + DateTime.Now.Hour + ":"
        + DateTime.Now.Minute + ":"
        + DateTime.Now.Second + ":"
        + DateTime.Now.Millisecond
        ;
    public Print_Form()
    {
        // Set before InitializeComponent, so the designer layout is scaled with DPI as the
        // controls are created.
        AutoScaleMode = AutoScaleMode.Dpi;
        InitializeComponent();
        Icon = Resources.File_Export;
        // Must run after InitializeComponent, which creates pDocument. The existing controller is
        // wrapped, so it still renders the pages while a status dialog is shown during printing.
        pDocument.PrintController = new PrintControllerWithStatusDialog(pDocument.PrintController);
    }

    private void Print_Form_Load(object sender, EventArgs e)
    {
        firstShow = true;
        // Cuts the path down to the bare name: "C:\docs\book.cw" becomes "book.cw" after the last
        // backslash, then "book" once the text from the last dot is removed. With no backslash,
        // LastIndexOf gives -1 and the slice starts at 0, keeping the whole name.
        fileName = MainFrm.Fname;
        var intLoc = fileName.LastIndexOf("\\");
        fileName = fileName[(intLoc + 1)..];
        intLoc = fileName.LastIndexOf(".");
        fileName = fileName.Remove(intLoc);

        // Gives the page-setup dialog the document's default page settings, so it opens with the
        // values the document prints with.
        psd.PageSettings = pDocument.DefaultPageSettings;

        txt_Memo.Text = MainFrm.Cw.Prn_M_Info;
        txt_PageFirstInfo.Text = MainFrm.Cw.Prn_PageFirstText;
        txt_PageLastInfo.Text = MainFrm.Cw.Prn_PageLastText;

        // Selects the first combo item whose text contains the saved Prn_M_Before value. If none
        // contains it, the current selection is left as it is.
        for (var i = 0; i < cmb_Memo.Items.Count; i++)
            if (cmb_Memo.Items[i].ToString().IndexOf(MainFrm.Cw.Prn_M_Before) != -1)
            {
                cmb_Memo.SelectedIndex = i;
                break;
            }

        var txttime =
            dt.Year
            + "-"
            + dt.Month
            + "-"
            + dt.Day
            + "-"
            + dt.Hour
            + ":"
            + dt.Minute
            + ":"
            + dt.Second
            + ":"
            + dt.Millisecond;
        // With timestamp T, "*9*n*" becomes "*9*n*" + T + "*9*n*". The soft and hard page-split
        // markers are built the same way with the same T.
        spaceLineFlag += txttime + spaceLineFlag;
        softSplitPageFlag += txttime + softSplitPageFlag;
        hardSplitPageFlag += txttime + hardSplitPageFlag;

        // Finds every "〔M" + digits + "〕" marker, for example "〔M12〕".
        var memoMatch =
            Regex.Matches(test, "〔M\\d+〕");
        // Walks the matches from last to first, so replacing text at a later index never moves the
        // stored index of an earlier match.
        for (var i = memoMatch.Count - 1; i >= 0; i--)
        {
            // Index + 1 is the "M" right after the opening bracket. It is swapped for
            // MainFrm.MemoFlag, so "〔M12〕" becomes "〔" + MemoFlag + "12〕" even if MemoFlag is
            // longer than one character.
            test = test.Remove(memoMatch[i].Index + 1, 1);
            test = test.Insert(memoMatch[i].Index + 1, MainFrm.MemoFlag);
        }

        // In multiline mode this matches a line whose first non-blank text is "#" plus one digit.
        // Because \n* and \s* can cross line breaks, the match may also take in blank lines before
        // the heading.
        memoMatch = Regex.Matches(test
            , @"^(\n*\s*)#\d{1}(.*)$", RegexOptions.Multiline);
        // Again runs backwards, since each replacement can change the text's length.
        for (var i = memoMatch.Count - 1; i >= 0; i--)
        {
            // Trim removes the leading blank lines and spaces and any trailing "\r". Dropping the
            // first remaining character removes "#", so "  #2 Intro\r" becomes TitleFlag + "2
            // Intro".
            var tmp = memoMatch[i].Value.Trim();
            tmp = MainFrm.TitleFlag + tmp.Remove(0, 1);
            test = test.Remove(memoMatch[i].Index, memoMatch[i].Length);
            test = test.Insert(memoMatch[i].Index, tmp);
        }

        // firstShow is cleared before the first sample is drawn. TextChange is reset only after
        // Show_Sample, so whatever the load steps set, the form ends its load with TextChange
        // false.
        firstShow = false;
        Show_Sample();
        MainFrm.TextChange = false;
    }

    private void Print_Form_ResizeBegin(object sender, EventArgs e)
    {
        // AutoZoom is turned off while the window is being dragged, so the preview is not
        // re-fitted at every intermediate size.
        printPreview.AutoZoom = false;
    }

    private void Print_Form_ResizeEnd(object sender, EventArgs e)
    {
        // Re-fits the preview once, at the final size.
        printPreview.AutoZoom = true;
        printPreview.Refresh();
    }

    /// <summary>
    /// Maximizing and restoring raise no ResizeBegin or ResizeEnd, so this handler tracks those two
    /// changes through tempWindowState and re-fits the preview when one happens.
    /// </summary>
    private void PrintPreview_SizeChanged(object sender, EventArgs e)
    {
        // Runs only on the change into Maximized. tempWindowState is updated at once, so later
        // size changes while maximized do not refresh again.
        if (tempWindowState != FormWindowState.Maximized && WindowState == FormWindowState.Maximized)
        {
            tempWindowState = FormWindowState.Maximized;
            printPreview.AutoZoom = true;
            printPreview.Refresh();
            return;
        }

        // Handles only the change from Maximized back to Normal. A change to Minimized leaves
        // tempWindowState untouched.
        if (tempWindowState == FormWindowState.Maximized && WindowState == FormWindowState.Normal)
        {
            tempWindowState = FormWindowState.Normal;
            printPreview.AutoZoom = true;
            printPreview.Refresh();
        }
    }

    private void Btn_Title_Click(object sender, EventArgs e)
    {
        // Set_Font gets a one-character code plus the current font and color. The title uses "0",
        // and the six level buttons use "1" to "6".
        Set_Font("0", MainFrm.Cw.Prn_Title_Fnt, MainFrm.Cw.Prn_Title_Fnt_Color);
    }

    private void Btn_Lever_1_Click(object sender, EventArgs e)
    {
        Set_Font("1", MainFrm.Cw.Prn_Level_1_Fnt, MainFrm.Cw.Prn_Level_1_Fnt_Color);
    }

    private void Btn_Lever_2_Click(object sender, EventArgs e)
    {
        Set_Font("2", MainFrm.Cw.Prn_Level_2_Fnt, MainFrm.Cw.Prn_Level_2_Fnt_Color);
    }

    private void Btn_Lever_3_Click(object sender, EventArgs e)
    {
        Set_Font("3", MainFrm.Cw.Prn_Level_3_Fnt, MainFrm.Cw.Prn_Level_3_Fnt_Color);
    }

    private void Btn_Lever_4_Click(object sender, EventArgs e)
    {
        Set_Font("4", MainFrm.Cw.Prn_Level_4_Fnt, MainFrm.Cw.Prn_Level_4_Fnt_Color);
    }

    private void Btn_Lever_5_Click(object sender, EventArgs e)
    {
        Set_Font("5", MainFrm.Cw.Prn_Level_5_Fnt, MainFrm.Cw.Prn_Level_5_Fnt_Color);
    }

    private void Btn_Lever_6_Click(object sender, EventArgs e)
    {
        Set_Font("6", MainFrm.Cw.Prn_Level_6_Fnt, MainFrm.Cw.Prn_Level_6_Fnt_Color);
    }

    private void Btn_Menu_Title_Font_Click(object sender, EventArgs e)
    {
        // Menu fonts open their own dialog. It is seeded with the matching body-level color, but
        // ShowColor is false, so only the font can change and no color is saved.
        FontDialog myFd = new()
        {
            Font = MainFrm.Cw.Prn_Menu_Title_Fnt,
            Color = MainFrm.Cw.Prn_Title_Fnt_Color,
            ShowColor = false,
            ShowEffects = true
        };
        try
        {
            // Font defines no != operator, so this compares references. Picking an identical font
            // in the dialog still counts as a change.
            if (myFd.ShowDialog() == DialogResult.OK &&
                MainFrm.Cw.Prn_Menu_Title_Fnt != myFd.Font)
            {
                // The new font is stored before the redraw. If Show_Sample throws, the new font
                // stays stored, and the empty catch hides the error.
                MainFrm.Cw.Prn_Menu_Title_Fnt = myFd.Font;
                MainFrm.TextChange = true;
                Show_Sample();
            }
        }
        catch
        {
        }

        // Reached even after an exception, because the catch absorbs everything, so the dialog is
        // always disposed.
        myFd.Dispose();
    }

    private void Btn_Menu_Lever_1_Font_Click(object sender, EventArgs e)
    {
        // Follows the same flow as the menu title handler, seeded with the level 1 color and
        // storing into the level 1 menu font.
        FontDialog myFd = new()
        {
            Font = MainFrm.Cw.Prn_Menu_Level_1_Fnt,
            Color = MainFrm.Cw.Prn_Level_1_Fnt_Color,
            ShowColor = false,
            ShowEffects = true
        };
        try
        {
            if (myFd.ShowDialog() == DialogResult.OK &&
                MainFrm.Cw.Prn_Menu_Level_1_Fnt != myFd.Font)
            {
                MainFrm.Cw.Prn_Menu_Level_1_Fnt = myFd.Font;
                MainFrm.TextChange = true;
                Show_Sample();
            }
        }
        catch
        {
        }

        myFd.Dispose();
    }

    private void Btn_Menu_Lever_2_Font_Click(object sender, EventArgs e)
    {
        // Same flow, for menu level 2.
        FontDialog myFd = new()
        {
            Font = MainFrm.Cw.Prn_Menu_Level_2_Fnt,
            Color = MainFrm.Cw.Prn_Level_2_Fnt_Color,
            ShowColor = false,
            ShowEffects = true
        };
        try
        {
            if (myFd.ShowDialog() == DialogResult.OK &&
                MainFrm.Cw.Prn_Menu_Level_2_Fnt != myFd.Font)
            {
                MainFrm.Cw.Prn_Menu_Level_2_Fnt = myFd.Font;
                MainFrm.TextChange = true;
                Show_Sample();
            }
        }
        catch
        {
        }

        myFd.Dispose();
    }

    private void Btn_Menu_Lever_3_Font_Click(object sender, EventArgs e)
    {
        // Same flow, for menu level 3.
        FontDialog myFd = new()
        {
            Font = MainFrm.Cw.Prn_Menu_Level_3_Fnt,
            Color = MainFrm.Cw.Prn_Level_3_Fnt_Color,
            ShowColor = false,
            ShowEffects = true
        };
        try
        {
            if (myFd.ShowDialog() == DialogResult.OK &&
                MainFrm.Cw.Prn_Menu_Level_3_Fnt != myFd.Font)
            {
                MainFrm.Cw.Prn_Menu_Level_3_Fnt = myFd.Font;
                MainFrm.TextChange = true;
                Show_Sample();
            }
        }
        catch
        {
        }

        myFd.Dispose();
    }

    private void Btn_Menu_Lever_4_Font_Click(object sender, EventArgs e)
    {
        // Same flow, for menu level 4.
        FontDialog myFd = new()
        {
            Font = MainFrm.Cw.Prn_Menu_Level_4_Fnt,
            Color = MainFrm.Cw.Prn_Level_4_Fnt_Color,
            ShowColor = false,
            ShowEffects = true
        };
        try
        {
            if (myFd.ShowDialog() == DialogResult.OK &&
                MainFrm.Cw.Prn_Menu_Level_4_Fnt != myFd.Font)
            {
                MainFrm.Cw.Prn_Menu_Level_4_Fnt = myFd.Font;
                MainFrm.TextChange = true;
                Show_Sample();
            }
        }
        catch
        {
        }

        myFd.Dispose();
    }

    private void Btn_Menu_Lever_5_Font_Click(object sender, EventArgs e)
    {
        // Same flow, for menu level 5.
        FontDialog myFd = new()
        {
            Font = MainFrm.Cw.Prn_Menu_Level_5_Fnt,
            Color = MainFrm.Cw.Prn_Level_5_Fnt_Color,
            ShowColor = false,
            ShowEffects = true
        };
        try
        {
            if (myFd.ShowDialog() == DialogResult.OK &&
                MainFrm.Cw.Prn_Menu_Level_5_Fnt != myFd.Font)
            {
                MainFrm.Cw.Prn_Menu_Level_5_Fnt = myFd.Font;
                MainFrm.TextChange = true;
                Show_Sample();
            }
        }
        catch
        {
        }

        myFd.Dispose();
    }

    private void Btn_Menu_Lever_6_Font_Click(object sender, EventArgs e)
    {
        // Same flow, for menu level 6.
        FontDialog myFd = new()
        {
            Font = MainFrm.Cw.Prn_Menu_Level_6_Fnt,
            Color = MainFrm.Cw.Prn_Level_6_Fnt_Color,
            ShowColor = false,
            ShowEffects = true
        };
        try
        {
            if (myFd.ShowDialog() == DialogResult.OK &&
                MainFrm.Cw.Prn_Menu_Level_6_Fnt != myFd.Font)
            {
                MainFrm.Cw.Prn_Menu_Level_6_Fnt = myFd.Font;
                MainFrm.TextChange = true;
                Show_Sample();
            }
        }
        catch
        {
        }

        myFd.Dispose();
    }

    private void Btn_Txt_Click(object sender, EventArgs e)
    {
        // Body text uses code "A".
        Set_Font("A", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color);
    }

    private void Btn_Txt_Sec_Click(object sender, EventArgs e)
    {
        // The second text font uses lowercase "p", a different code from uppercase letters.
        Set_Font("p", MainFrm.Cw.Prn_text_Fnt_Sec, MainFrm.Cw.Prn_text_Fnt_Sec_Color);
    }


    private void Btn_User_Click(object sender, EventArgs e)
    {
        // "B" and "C" go with the user and book fonts.
        Set_Font("B", MainFrm.Cw.Prn_User_Fnt, MainFrm.Cw.Prn_User_Fnt_Color);
    }

    private void Btn_Book_Click(object sender, EventArgs e)
    {
        Set_Font("C", MainFrm.Cw.Prn_Book_Fnt, MainFrm.Cw.Prn_Book_Fnt_Color);
    }

    private void Btn_Summary_01_Click(object sender, EventArgs e)
    {
        // The five summary codes run D, E, F, W, a rather than in order, so a new or changed
        // handler must pass exactly the letter Set_Font is given here.
        Set_Font("D", MainFrm.Cw.Prn_Summary_01_Fnt, MainFrm.Cw.Prn_Summary_01_Color);
    }

    private void Btn_Summary_02_Font_Click(object sender, EventArgs e)
    {
        Set_Font("E", MainFrm.Cw.Prn_Summary_02_Fnt, MainFrm.Cw.Prn_Summary_02_Color);
    }

    private void Btn_Summary_03_Font_Click(object sender, EventArgs e)
    {
        Set_Font("F", MainFrm.Cw.Prn_Summary_03_Fnt, MainFrm.Cw.Prn_Summary_03_Color);
    }

    private void Btn_Summary_04_Font_Click(object sender, EventArgs e)
    {
        Set_Font("W", MainFrm.Cw.Prn_Summary_04_Fnt, MainFrm.Cw.Prn_Summary_04_Color);
    }

    private void Btn_Summary_05_Font_Click(object sender, EventArgs e)
    {
        Set_Font("a", MainFrm.Cw.Prn_Summary_05_Fnt, MainFrm.Cw.Prn_Summary_05_Color);
    }

    private void Btn_Memo_Click(object sender, EventArgs e)
    {
        // The memo font uses code "X" and the memo font and color stored on MainFrm.Cw.
        Set_Font("X", MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color);
    }

    #endregion
}
