using System.Drawing.Printing;
using System.Reflection;
using System.Text.RegularExpressions;

namespace ChaseWord.Tests;

/// <summary>
/// File > Print: Print_Form gets the text as MainFrm's Print_Set hands it over, its Preview button
/// lays the document out in PrintView_Form, and that window's Print button prints it.
/// </summary>
public class PrintTests
{
    private const string Text = "#0Book title\n\nThe first paragraph holds a note〔注1〕.\n\nThe second paragraph.\n";
    private const string Memo = "^〔注1〕The note.";

    private static object Get(object o, string name) =>
        o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

    private static void Click(object form, string button) =>
        form.GetType().GetMethod(button, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { form, EventArgs.Empty });

    /// <summary>
    /// Opens the print dialog as Print_Set does, with the default settings and notes at the end,
    /// presses Preview and hands each finished run of the document to <paramref name="onEnd"/>,
    /// with the text lines of every page. Returns when the dialog has closed.
    /// </summary>
    private static void Preview(Action<Print_Form, PrintView_Form, List<List<string>>> onEnd, string text = Text, bool contents = false, string notes = "rb_MemoLast", string memo = Memo)
    {
        var cw = MainFrm.Cw;
        MainFrm.Fname = "book.ncwd";
        var form = new Print_Form
        {
            UserBook_Fnt = new Font(cw.Prn_Book_Fnt.Name, cw.Prn_User_Fnt.Size, cw.Prn_Book_Fnt.Style),
            TitleFlag = MainFrm.TitleFlag, MemoFlag = MainFrm.MemoFlag, PicFlag = MainFrm.PicFlag,
            myText = text, sourceMyMemo = memo, firstShow = true
        };
        form.psd.PageSettings.PaperSize = new PaperSize(cw.Prn_PaperName, cw.Prn_PaperSize_Width, cw.Prn_PaperSize_Height);
        form.psd.PageSettings.Margins = new Margins(cw.Prn_PaperSize_Margin_Left, cw.Prn_PaperSize_Margin_Right,
            cw.Prn_PaperSize_Margin_Top, cw.Prn_PaperSize_Margin_Bootom);
        form.cb_Title_Middle.Checked = form.cb_PrintPageInfo.Checked = form.cb_ClearLine.Checked = true;
        form.rb_PrnImg_Left.Checked = form.rb_PageNumber_Footer.Checked = true;
        ((RadioButton)Get(form, notes)).Checked = true;
        form.cmb_New_Page_Lever.SelectedIndex = cw.Prn_New_Page_Lever;
        form.cmb_PrnLine.SelectedIndex = 2;
        form.cmb_WordSpcae.SelectedIndex = 1;
        form.cb_PrintList.Checked = form.rb_Menu_Single.Checked = contents;
        form.txt_MenuFlag.Text = cw.Prn_Menu_Flag;
        form.txt_MenuList_String.Text = cw.Prn_MenuList_String;

        var doc = (PrintDocument)Get(form, "pDocument");
        var prnStrs = (List<MyString>)Get(form, "prnStrs");
        var pages = new List<List<string>>();
        int start = 0;
        bool pressed = false;
        doc.BeginPrint += (s, e) => { start = 0; pages.Clear(); };
        doc.PrintPage += (s, e) =>
        {
            // The page handler has run: the page holds prnStrs[start, linesPrinted), one line
            // up to each line break.
            int end = (int)Get(form, "linesPrinted");
            string blank = (string)Get(form, "spaceLineFlag"), soft = (string)Get(form, "softSplitPageFlag");
            var lines = new List<string> { "" };
            for (int i = start; i < end; i++)
            {
                string run = prnStrs[i].str;
                if (run == "\r\n" || run == "\n" || run == blank) { if (lines[lines.Count - 1] != "") lines.Add(""); }
                else if (run != soft) lines[lines.Count - 1] += run;
            }
            pages.Add(lines);
            start = end;
        };
        doc.EndPrint += (s, e) =>
        {
            // Preview is pressed once the dialog's own sample has been drawn.
            if ((bool)Get(form, "isSample"))
            {
                if (!pressed) form.BeginInvoke(new Action(() => { pressed = true; Click(form, "Btn_Prv_Click"); form.Close(); }));
            }
            else onEnd(form, form.pv, pages.Select(p => p.Where(l => l != "").ToList()).ToList());
        };
        var guard = new System.Windows.Forms.Timer { Interval = 60000 };
        guard.Tick += (s, e) => { guard.Stop(); form.pv?.Close(); form.Close(); };
        form.Shown += (s, e) => guard.Start();
        form.ShowDialog();
        guard.Dispose();
        form.Dispose();
    }

    /// <summary>Runs Preview and closes the view: the text lines of every page and the page count it shows.</summary>
    private static (List<List<string>> pages, string count) PreviewPages(string text = Text, bool contents = false, string notes = "rb_MemoLast", string memo = Memo)
    {
        List<List<string>> pages = null;
        string count = null;
        Preview((form, pv, lines) =>
        {
            pages = lines;
            count = pv.lab_PageCount.Text;
            pv.BeginInvoke(new Action(pv.Close));
        }, text, contents, notes, memo);
        return (pages, count);
    }

    [Fact]
    public void Preview_lays_the_document_out_in_pages()
    {
        var (pages, count) = PreviewPages();

        // The title and both paragraphs fill the first page; the notes follow on a page of their own.
        Assert.NotNull(pages);
        Assert.Equal(2, pages.Count);
        Assert.Equal("Book title", pages[0][0]);
        Assert.Equal(3, pages[0].Count);
        Assert.Contains(pages[1], l => l.EndsWith("The note."));
        Assert.Equal("2", count);

        // A run that follows a note marker on its line and holds a dotted word stays on that line.
        (pages, count) = PreviewPages("#0Book title\n\n中文的段落〔注1〕然后是U.S.的中文字还有更多的中文字一直写到行尾以后还有很多很多的中文字继续写下去。\n");
        Assert.StartsWith("中文的段落〔注1〕然后是", pages[0][1]);

        // The header title: a tab or full-width space in a title that fits keeps it whole, and a room
        // narrower than two characters gets the ellipsis alone.
        using (var bmp = new Bitmap(10, 10))
        using (var g = Graphics.FromImage(bmp))
        using (var form = new Print_Form())
        {
            var e = new PrintPageEventArgs(g, Rectangle.Empty, Rectangle.Empty, new PageSettings());
            var fit = typeof(Print_Form).GetMethod("CalcHeaderCharOfNUmber", BindingFlags.Instance | BindingFlags.NonPublic);
            string Fit(string title, float width) => ((Tuple<string, float>)fit.Invoke(form, new object[] { e, MainFrm.Cw.Prn_PageNumber_Font, title, 5f, width })).Item1;
            Assert.Equal("One Two Three", Fit("One\tTwo\u3000Three", 1000));
            Assert.Equal("…", Fit("One Two", 12));
        }

        // Notes in the text: a page break line that ends a section without notes still breaks the page.
        (pages, count) = PreviewPages("#1One\nFirst part.\nP\n#1Two\nSecond part.\n", notes: "rb_MemoInText");
        Assert.Equal(new[] { "One", "First part." }, pages[0]);
        Assert.Equal("2", count);

        // Notes at the page bottom: a waiting note that, with the next line, comes within one line
        // space of the page height (a 0.86 in bottom margin) is laid out.
        var cw = MainFrm.Cw;
        int bottom = cw.Prn_PaperSize_Margin_Bootom;
        cw.Prn_PaperSize_Margin_Bootom = 86;
        try
        {
            string note = "^〔注1〕" + string.Join("\n", Enumerable.Range(1, 40).Select(n => "Line " + n + " of the note."));
            string text = "#0Book title\n\nThe first paragraph holds a note〔注1〕.\n" + string.Concat(Enumerable.Range(1, 12).Select(n => "\nParagraph " + n + ".\n"));
            (pages, count) = PreviewPages(text, notes: "rb_MemoCurr", memo: note);
            Assert.Contains("Paragraph 12.", pages[0]);
            Assert.Contains("〔注1〕Line 1 of the note.", pages[0]);
        }
        finally
        {
            cw.Prn_PaperSize_Margin_Bootom = bottom;
        }
    }

    [Fact]
    public void Contents_follow_the_face_page_and_point_at_the_numbered_pages()
    {
        var (pages, count) = PreviewPages("#0Book title\n#1Chapter one\nThe first paragraph.\n#1Chapter two\nThe second paragraph.\n", true);

        // Face page, contents, the text from page 1, the notes: the unnumbered pages count too.
        Assert.NotNull(pages);
        Assert.Equal(4, pages.Count);
        Assert.Equal("Book title", pages[0][0]);
        Assert.Matches("91Chapter one\\.1-.*91Chapter two\\.1-", pages[1][0]);
        Assert.Equal("Chapter one", pages[2][0]);
        Assert.Equal("4", count);

        // A contents line cut inside an ellipsis: the character before it goes down with the ellipsis.
        const string heading = "第一章的标题文字很长很长还有更多的文字继续写下去";
        (pages, count) = PreviewPages("#0Book title\n#1" + heading + "……" + heading + "\nText.\n", true);
        Assert.Contains("91" + heading.TrimEnd('去') + "91去……" + heading, pages[1][0]);

        // The mouse wheel in the view turns one page, as the page box shows.
        var pageShown = new List<(decimal, int)>();
        Preview((form, pv, lines) =>
        {
            var wheel = pv.GetType().GetMethod("PC_MouseWheel", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (int delta in new[] { -120, -120, 120 })
            {
                wheel.Invoke(pv, new object[] { pv.pC, new MouseEventArgs(MouseButtons.None, 0, 0, 0, delta) });
                pageShown.Add((pv.num_PageNumber.Value, pv.pC.StartPage));
            }
            pv.BeginInvoke(new Action(pv.Close));
        }, "#0Book title\n#1Chapter one\nThe first paragraph.\n#1Chapter two\nThe second paragraph.\n", true);
        Assert.Equal(new[] { (2m, 1), (3m, 2), (2m, 1) }, pageShown);
    }

    [Fact]
    public void Print_writes_a_pdf_through_the_cups_pdf_printer()
    {
        string home = File.ReadAllLines("/etc/passwd").Select(l => l.Split(':')).First(f => f[0] == Environment.UserName)[5];
        string outDir = Path.Combine(home, "PDF");
        var before = Directory.Exists(outDir) ? Directory.GetFiles(outDir, "*.pdf") : new string[0];
        int runs = 0;
        Preview((form, pv, lines) =>
        {
            // The preview run presses the window's Print button; the print run closes it.
            if (++runs == 1) pv.BeginInvoke(new Action(() => Click(pv, "Btn_Print_Click")));
            else pv.BeginInvoke(new Action(pv.Close));
        });
        Assert.Equal(2, runs);

        // cups-pdf writes the job a moment later: a new PDF of the document's two pages.
        string made = null;
        for (int i = 0; i < 60 && made == null; i++)
        {
            Thread.Sleep(500);
            made = (Directory.Exists(outDir) ? Directory.GetFiles(outDir, "*.pdf") : new string[0]).Except(before)
                .FirstOrDefault(f => Regex.Matches(File.ReadAllText(f), @"/Type ?/Page[^s]").Count == 2);
        }
        Assert.NotNull(made);
        Assert.StartsWith("%PDF", File.ReadAllText(made));
    }
}
