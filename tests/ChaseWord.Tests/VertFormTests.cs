/*
 * Tests for the vertical-layout view: it should lay text into right-to-left columns, print the
 * same pages, send changed settings back, place notes and marks, and open its dialogs. Open copies
 * a settings object into a shown, non-modal form. Tests then read the form's laid-out pages
 * directly, or print them through Print into preview bitmaps. Chars joins the characters of every
 * laid-out cell, so a test can check which characters were drawn. The dialog test answers modal
 * dialogs from a UI timer, because clicking the buttons blocks until each dialog closes.
 */
using System.Drawing.Printing;
using System.Text;
using ChaseWord;

namespace ChaseWord.Tests;

/// <summary>The vertical-layout view as MainFrm.Vert_ShowText opens it (needs a printer: CUPS with cups-pdf).</summary>
public class VertFormTests
{
    /// <summary>
    /// Cw.Vert_Text as Creat_VertText builds it for a title, two paragraphs and a note: the
    /// contents list, the "p" page break, the title with its level space, the note in ◤◥.
    /// </summary>
    private const string VertText = "#0 第一章\np\n#1 第一章\n　　春眠不觉晓◤孟浩然诗◥。\n　　夜来风雨声。\n";

    /// <summary>What MainFrm.Vert_ShowText does before ShowDialog.</summary>
    private static Vert_Form Open(Cw_Globar_Var cw, string text)
    {
        // Each form field takes the matching setting, except three: the reference and book colors
        // come from Clr_Ref and Clr_Book, and the title flag comes from the static
        // MainFrm.TitleFlag.
        var vert = new Vert_Form
        {
            vert_TextFont = cw.Vert_TextFont, vert_TextFontColor = cw.Vert_TextFontColor, Vert_IsBackimg = cw.Vert_IsBackimg,
            vert_LineSpace = cw.Vert_LineSpace, vert_WordSpace = cw.Vert_WordSpace, vert_ShowLine = cw.Vert_ShowLine,
            vert_ShowRect = cw.Vert_ShowRect, vert_LineWidth = cw.Vert_LineWidth, vert_RectWidth = cw.Vert_RectWidth,
            vert_RectColor = cw.Vert_RectColor, vert_LineColor = cw.Vert_LineColor, vert_Margin = cw.Vert_Margin,
            Vert_Titel_X_Offset = cw.Vert_Titel_X_Offset, Vert_Text_X_Offset = cw.Vert_Text_X_Offset,
            Vert_User_X_Offset = cw.Vert_User_X_Offset, Vert_Book_X_Offset = cw.Vert_Book_X_Offset,
            Vert_Memo_X_Offset = cw.Vert_Memo_X_Offset, vert_TitleFontColor = cw.Vert_TitleFontColor,
            Vert_MemoFontColor = cw.Vert_MemoFontColor, Vert_TitleFont = cw.Vert_TitleFont, Vert_MemoFont = cw.Vert_MemoFont,
            vert_Backimg_Str = cw.Vert_Backimg_Str, vert_Text_Src = new StringBuilder(text), user_Color = cw.Clr_Ref,
            book_Color = cw.Clr_Book, vert_MemoDoubleShow = cw.Vert_MemoDoubleShow, vert_UserFont = cw.Vert_UserFont,
            vert_UserFontColor = cw.Vert_UserFontColor, vert_BookFont = cw.Vert_BookFont, vert_BookFontColor = cw.Vert_BookFontColor,
            vert_PrnBackImg = cw.Vert_PrnBackImg, vert_PrnMenulist = cw.Vert_PrnMenuList, vert_UserSameMemo = cw.Vert_UserSameMemo,
            vert_UserFlag_A = cw.Vert_UserFlag_A, vert_UserFlag_B = cw.Vert_UserFlag_B, vert_BookFlag_B = cw.Vert_BookFlag_B,
            titel_Flag = MainFrm.TitleFlag
        };
        // The paper size and margins below are set through PageSettings, so the object must exist
        // before they are assigned.
        if (vert.pageSetup.PageSettings == null) vert.pageSetup.PageSettings = new PageSettings();
        // PaperSize takes its width and height in hundredths of an inch, and the test below
        // compares these same numbers with layout coordinates.
        vert.pageSetup.PageSettings.PaperSize = new PaperSize(cw.Vert_Prn_PaperName, cw.Vert_Prn_PaperSize_Width, cw.Vert_Prn_PaperSize_Height);
        vert.pageSetup.PageSettings.Margins.Bottom = cw.Vert_Prn_PaperSize_Margin_Bootom;
        vert.pageSetup.PageSettings.Margins.Top = cw.Vert_Prn_PaperSize_Margin_Top;
        vert.pageSetup.PageSettings.Margins.Left = cw.Vert_Prn_PaperSize_Margin_Left;
        vert.pageSetup.PageSettings.Margins.Right = cw.Vert_Prn_PaperSize_Margin_Right;
        vert.pageSetup.PageSettings.Landscape = cw.Vert_Prn_PaperSize_Landscape;
        // Centering is kept on the form itself, not in PageSettings.
        vert.landscape_Center = cw.Vert_Prn_PaperSize_Center;
        // Show, unlike ShowDialog, returns at once so the test can go on; DoEvents then handles
        // the messages Show queued before the test reads the pages.
        vert.Show();
        Application.DoEvents();
        return vert;
    }

    /// <summary>
    /// Cells are read page by page in list order, so characters the layout drops leave no trace in
    /// the result.
    /// </summary>
    private static string Chars(Vert_Form vert) =>
        string.Concat(vert.pages.SelectMany(p => p.Cells).Select(c => c.Src));

    /// <summary>Prints through the form's PrintDocument into preview pages.</summary>
    private static PreviewPageInfo[] Print(Vert_Form vert)
    {
        // The preview controller renders each printed page to an image instead of a printer,
        // giving one PreviewPageInfo per page.
        var preview = new PreviewPrintController();
        vert.pageSetup.Document.PrintController = preview;
        vert.pageSetup.Document.Print();
        return preview.GetPreviewPageInfo();
    }

    [Fact]
    public void The_text_stands_in_columns_from_the_right_and_prints_so()
    {
        // Portrait, so the paper width is the page's horizontal extent used for the right edge
        // below.
        var cw = new Cw_Globar_Var { Vert_Prn_PaperSize_Landscape = false };
        using Vert_Form vert = Open(cw, VertText);

        // The contents page, then the body on its own page; flags and note marks are not drawn.
        Assert.Equal(2, vert.pages.Count);
        // The "#0" line becomes the contents page that comes first.
        Assert.True(vert.pages[0].IsMenu);
        // The "#0"/"#1" markers and the "p" line leave only the title's level space, newlines are
        // not cells, and ◤◥ are dropped while the note text stays inline.
        Assert.Equal(" 第一章" + " 第一章" + "　　春眠不觉晓孟浩然诗。" + "　　夜来风雨声。", Chars(vert));

        Vert_Form.Vert_Page body = vert.pages[1];
        // The first column's right edge is the paper width less the right print margin and the
        // view's own margin.
        float right = cw.Vert_Prn_PaperSize_Width - cw.Vert_Prn_PaperSize_Margin_Right - cw.Vert_Margin;
        Assert.Equal(right, body.Columns[0].Right);
        Assert.Equal(3, body.Columns.Count);
        // Each later column lies wholly left of the one before it, with no overlap.
        for (int i = 1; i < body.Columns.Count; i++) Assert.True(body.Columns[i].Right <= body.Columns[i - 1].Left);
        // Outside the note, each column reads top-down and the columns follow right to left.
        var cells = body.Cells.Where(c => c.Font == vert.vert_TextFont || c.Font == vert.Vert_TitleFont).ToList();
        // Index of the column whose horizontal span holds the cell's left edge, or -1 if none
        // does.
        int Col(Vert_Form.Vert_Cell c) => body.Columns.FindIndex(r => r.Left <= c.Rect.X && c.Rect.X < r.Right);
        for (int i = 1; i < cells.Count; i++)
        {
            // A cell must be in a later column further left, or lower in the same column.
            Assert.True(Col(cells[i]) > Col(cells[i - 1]) || (Col(cells[i]) == Col(cells[i - 1]) && cells[i].Rect.Y > cells[i - 1].Rect.Y));
        }
        // cells[0] is the title's level space, so the first glyph 第 is cells[1] in the rightmost
        // column.
        Assert.Equal('第', cells[1].Src);
        Assert.Equal(0, Col(cells[1]));

        // Printing draws the same pages: ink in the first column at the right, none left of the last.
        PreviewPageInfo[] printed = Print(vert);
        Assert.Equal(2, printed.Length);
        // A Bitmap copy of the body page (index 1) allows GetPixel.
        using var page = new Bitmap(printed[1].Image);
        // k converts paper units to image pixels.
        float k = page.Width / (float)cw.Vert_Prn_PaperSize_Width;
        bool Ink(RectangleF r)
        {
            // Two pixels are trimmed from each side so strokes from neighbouring cells do not
            // count; brightness below 0.5 counts as ink.
            for (int x = (int)(r.Left * k) + 2; x < (int)(r.Right * k) - 2; x++)
                for (int y = (int)(r.Top * k) + 2; y < (int)(r.Bottom * k) - 2; y++)
                    if (page.GetPixel(x, y).GetBrightness() < 0.5f) return true;
            return false;
        }
        Assert.True(Ink(cells[1].Rect));
        // The strip from the left margin to 5 units short of the last column must stay blank.
        Assert.False(Ink(RectangleF.FromLTRB(cw.Vert_Prn_PaperSize_Margin_Left + cw.Vert_Margin, body.Columns[0].Top,
            body.Columns[body.Columns.Count - 1].Left - 5, body.Columns[0].Bottom)));
    }

    [Fact]
    public void A_changed_setting_comes_back_to_the_caller_and_marks_the_document_changed()
    {
        var cw = new Cw_Globar_Var();
        using Vert_Form vert = Open(cw, VertText);
        // A freshly opened view is not yet marked changed.
        Assert.False(vert.paraIsChange);
        float width = vert.pages[1].Columns[1].Width;

        ((NumericUpDown)vert.Controls.Find("num_LineSpace", true)[0]).Value = 40;
        ((CheckBox)vert.Controls.Find("cb_ShowLine", true)[0]).Checked = false;

        // Editing a control writes the value back to the form field and sets paraIsChange.
        Assert.True(vert.paraIsChange);
        Assert.Equal(40, vert.vert_LineSpace);
        Assert.False(vert.vert_ShowLine);
        Assert.Equal(cw.Vert_Margin, vert.vert_Margin);
        // The line space is added straight to the column width, and the layout is redone at once.
        Assert.Equal(width + 40, vert.pages[1].Columns[1].Width, 3);
    }

    [Fact]
    public void Notes_stand_in_two_half_columns_and_marks_follow_their_flags()
    {
        var cw = new Cw_Globar_Var { Vert_UserFlag_A = false, Vert_BookFlag_B = true };
        using Vert_Form vert = Open(cw, "甲◤一二三四◥乙【引文】丙《书》\n");

        // With these flags 【】 is dropped and 《》 is kept, which also fixes the cell indexes: 1–4
        // the note, 5 乙, 9 《, 10 书.
        Assert.Equal("甲一二三四乙引文丙《书》", Chars(vert));
        var c = vert.pages[0].Cells;
        RectangleF col = vert.pages[0].Columns[0];
        // 一二 go down the right half, 三四 down the left half beside them, then 乙 below.
        Assert.Equal(col.Left + col.Width / 2, c[1].Rect.X, 3);
        Assert.Equal(col.Left, c[3].Rect.X, 3);
        Assert.Equal(c[1].Rect.Y, c[3].Rect.Y);
        Assert.Equal(c[2].Rect.Y, c[4].Rect.Y);
        // 乙 starts right under the second note row, since the note took only two rows.
        Assert.Equal(c[2].Rect.Bottom, c[5].Rect.Y);
        // The book mark takes the book color, while the title inside it takes the book font color.
        Assert.Equal(vert.book_Color, c[9].Color);
        Assert.Equal(vert.vert_BookFontColor, c[10].Color);

        ((CheckBox)vert.Controls.Find("cb_MemoDoubleShow", true)[0]).Checked = false;
        // Cells are read again because unchecking the box lays the pages out anew.
        c = vert.pages[0].Cells;
        // In single display the whole note runs down one line of the column.
        Assert.Equal(c[1].Rect.X, c[3].Rect.X);
        Assert.True(c[3].Rect.Y > c[2].Rect.Y);
    }

    [Fact]
    public void A_cancelled_print_to_file_leaves_the_view_going_and_its_background_picture_is_picked_in_Backimage()
    {
        using Vert_Form vert = Open(new Cw_Globar_Var(), VertText);
        // DocPath fixes the open dialog's initial directory checked at the end.
        MainFrm.DocPath = Path.GetTempPath();
        var seen = new List<string>();
        // A Forms timer ticks on the UI thread while a modal dialog runs its message loop, so it
        // can answer that dialog.
        var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            Form o = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != vert && x.Visible);
            // The dialog's form is linked to its CommonDialog through a non-public "owner" field;
            // forms without one, and dialog types already answered, are skipped.
            if (o?.GetType().GetField("owner", MainFrmHarness.Any)?.GetValue(o) is not CommonDialog d || seen.Contains(d.GetType().Name)) return;
            seen.Add(d.GetType().Name);
            IEnumerable<Control> All(Control c) => c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(All(x)));
            if (d is PrintDialog)
            {
                // Print to file, then the file name prompt cancelled.
                All(o).OfType<CheckBox>().First(b => b.Text.Replace("&", "").EndsWith("file")).Checked = true;
                // Pressing OK with print-to-file checked leads to the SaveFileDialog for the file
                // name, which the next tick cancels.
                All(o).OfType<Button>().First(b => b.Text == "OK").PerformClick();
                return;
            }
            // The initial directory is recorded so it can be checked against DocPath.
            if (d is OpenFileDialog open) seen.Add(open.InitialDirectory);
            ((Button)typeof(FileDialog).GetField("cancelButton", MainFrmHarness.Any).GetValue(d)).PerformClick();
        };
        // The timer must run before the clicks, since each click blocks until its dialog closes.
        timer.Start();
        try
        {
            ((Button)vert.Controls.Find("btn_Print", true)[0]).PerformClick();
            ((Button)vert.Controls.Find("btn_BackImg", true)[0]).PerformClick();
        }
        finally
        {
            // Disposing stops the ticks once both clicks have returned.
            timer.Dispose();
        }
        // The open dialog appears only after the cancelled print, showing the view kept running.
        Assert.Equal(new[] { "PrintDialog", "SaveFileDialog", "OpenFileDialog", MainFrm.DocPath + "Backimage/" }, seen);
    }

    [Fact]
    public void The_contents_pages_print_only_when_asked()
    {
        using Vert_Form vert = Open(new Cw_Globar_Var(), VertText);
        // With the default settings, the contents page is printed as well.
        Assert.Equal(2, Print(vert).Length);

        ((CheckBox)vert.Controls.Find("cb_PrnMenulist", true)[0]).Checked = false;
        // Unchecking the option drops the contents page from the printout.
        Assert.Single(Print(vert));
        // The layout still holds both pages; only printing skips the contents.
        Assert.Equal(2, vert.pages.Count);
    }
}
