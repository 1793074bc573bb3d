/*
 * Drives MainFrm through the File-menu jobs (new, open, save, save as, password, close and exit)
 * inside a throwaway folder, then checks which dialogs showed and what was left on disk. Run shows
 * the form, points MainFrm.DocPath at the folder and calls the steps, while a WinForms timer polls
 * Application.OpenForms and hands each newly visible dialog the next queued answer. Click, Type
 * and Choose build those answers: they press a message-box button, fill Input_Form, or type into a
 * file dialog through reflection. Documents are written through Cw_AesDec in the layout Plain
 * builds and read back decrypted with Read. Results are read from MainFrm's static Fname, Usercode
 * and TextChange.
 */
using System.Text;
using ChaseWord;

using static ChaseWord.Tests.MainFrmHarness;

namespace ChaseWord.Tests;

/// <summary>
/// The document jobs of the File menu run through MainFrm as a user runs them,
/// each dialog answered in turn as it shows.
/// </summary>
public class DocumentJobsTests
{
    /// <summary>Clicks the button with this text (Yes, No, OK, Retry, Cancel) on a message box.</summary>
    static Action<Form> Click(string text) => o =>
        o.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();

    /// <summary>Types the value into Input_Form and presses OK.</summary>
    static Action<Form> Type(string value) => o =>
    {
        var input = (Input_Form)o;
        input.txt_Code.Text = value;
        input.AcceptButton.PerformClick();
    };

    /// <summary>Types the path into a file dialog's name box and presses its Save/Open button.</summary>
    static Action<Form> Choose(string path) => o =>
    {
        // The shown form keeps its FileDialog in a non-public field named owner; the name box and
        // the Save/Open button are then read from FileDialog's own private fields, so the path
        // goes in the same way a typed one would.
        object dialog = o.GetType().GetField("owner", Any).GetValue(o);
        T F<T>(string name) => (T)typeof(FileDialog).GetField(name, Any).GetValue(dialog);
        F<ComboBox>("fileNameComboBox").Text = path;
        F<Button>("openSaveButton").PerformClick();
    };

    /// <summary>
    /// Runs the steps with a shown MainFrm over the folder, answering each dialog that shows with
    /// the next answer, and returns what showed: a message box's text, else the form's type. A
    /// dialog with no answer left is closed and listed with "!".
    /// </summary>
    static List<string> Run(MainFrm f, string dir, Action<MainFrm> steps, params Action<Form>[] answers)
    {
        var shown = new List<string>();
        // Answers are used strictly in order, one for each dialog shown, so a test must list them
        // in the exact order its dialogs appear; a dialog that shows out of turn takes the wrong
        // answer.
        var queue = new Queue<Action<Form>>(answers);
        // Mono keeps a form's DialogResult when the same form is shown again, so a form counts as
        // answered until it hides.
        var answered = new HashSet<Form>();
        // A WinForms timer ticks on the UI thread whenever a message loop runs, a modal dialog's
        // loop included, so it can answer dialogs while steps is blocked in ShowDialog; each tick
        // answers at most one form.
        var timer = new System.Windows.Forms.Timer { Interval = 150 };
        timer.Tick += (s, e) =>
        {
            // LastOrDefault takes the newest visible form that is neither MainFrm nor already
            // answered, so when one dialog opens another, the inner one is answered first.
            Form o = Application.OpenForms.Cast<Form>().LastOrDefault(x => x != f && x.Visible && !answered.Contains(x));
            if (o == null) return;
            answered.Add(o);
            // Once the form hides it counts as unanswered again, so a form shown a second time,
            // such as Input_Form asking for a password again, takes the next answer.
            o.VisibleChanged += (_, _) => { if (!o.Visible) answered.Remove(o); };
            // Message boxes are listed by their msgbox_text and other forms by their type name,
            // which is why the expected lists mix strings such as ChaseWord_00084 with names such
            // as DialogForm.
            string what = o.GetType().GetField("msgbox_text", Any)?.GetValue(o) as string ?? o.GetType().Name;
            if (queue.Count == 0)
            {
                // Closing the dialog lets the blocked step return instead of hanging, and the "!"
                // entry makes the test's comparison of shown fail.
                shown.Add("!" + what);
                o.Close();
                return;
            }
            shown.Add(what);
            queue.Dequeue()(o);
        };
        timer.Start();
        try
        {
            // The path ends in a separator because paths under it are built by plain
            // concatenation, as in MainFrm.DocPath + "Backup".
            f.Show();
            Application.DoEvents();
            MainFrm.DocPath = dir + Path.DirectorySeparatorChar;
            steps(f);
        }
        finally
        {
            // The timer is disposed first so that no tick answers anything during disposal, and
            // the form is disposed only if a step such as Exit has not done so already.
            timer.Dispose();
            if (!f.IsDisposed) f.Dispose();
        }
        return shown;
    }

    static MainFrm NewFrm() => new MainFrm { currLanguage = "zh-CN", MenuStatic = "1", ImageTip = "1" };

    /// <summary>
    /// PerformClick runs the menu handler synchronously, so any dialog it opens is answered by
    /// Run's timer while this call waits.
    /// </summary>
    static void Menu(MainFrm f, string item) => ((ToolStripMenuItem)Get(f, item)).PerformClick();

    /// <summary>
    /// One heading line and one body line that holds the note marker 〔注1〕; the text of the note
    /// itself goes in the memo part of the document.
    /// </summary>
    const string Body = "#1 第一章\n第一章的正文〔注1〕。";

    /// <summary>
    /// Builds a document's decrypted layout: the caret-position line, the main text, then the
    /// section markers for notes, references, pictures and background pictures, with only the notes
    /// section filled.
    /// </summary>
    static string Plain(string text, string memo) => "当前光标位置:0\n" + text + "\n<!♂∞§注释数据§∞♀/!>" + memo +
        "\n<!♂∞§引用数据§∞♀/!>\n<!♂∞§图片数据§∞♀/!>\n<!♂∞§背景图片数据§∞♀/!>";

    /// <summary>
    /// The document is encrypted with code and always carries note 1's text as its memo; the
    /// ciphertext string is stored as UTF-8 text.
    /// </summary>
    static void WriteLocked(string path, string text, string code) =>
        File.WriteAllText(path, Cw_AesDec.EncryptStringToBytes_Aes(Plain(text, "^〔注1〕注释。"), code), Encoding.UTF8);

    static string Read(string path, string code) => Cw_AesDec.DecryptStringFromBytes_Aes(File.ReadAllText(path), code);

    /// <summary>Types into the main text as an edit does: the text replaced and marked changed.</summary>
    static void Edit(MainFrm f, string text)
    {
        var main = (TextRich.TextRich)Get(f, "Text_Main");
        // The buffer is replaced and CreateText rebuilds the display from it. Both the editor's
        // flag and MainFrm's static TextChange are then set, so save, close and exit treat the
        // document as changed.
        main.Text.Clear();
        main.Text.Append(text);
        main.CreateText();
        main.TextChange = true;
        MainFrm.TextChange = true;
    }

    static void InFolder(Action<string> test)
    {
        // Data and Backup are created up front because the jobs write documents into Data and keep
        // earlier versions in Backup; the folder is deleted even when the test fails.
        string dir = NewFolder();
        Directory.CreateDirectory(Path.Combine(dir, "Data"));
        Directory.CreateDirectory(Path.Combine(dir, "Backup"));
        try { test(dir); }
        finally { Directory.Delete(dir, true); }
    }

    [Fact]
    public void New_saves_the_changed_document_then_makes_an_empty_one_in_Data_and_opens_it() => InFolder(dir =>
    {
        string old = Path.Combine(dir, "Data", "旧文档.ncwd"), doc = Path.Combine(dir, "Data", "新文档.ncwd");
        // The first box is answered Yes and saves the edited old document. The second box is
        // answered OK, and the file dialog then names the new document in Data.
        var shown = Run(NewFrm(), dir, f =>
        {
            WriteDocument(old, Body, "");
            Call(f, "File_Open", old);
            Edit(f, "#1 改过的一章\n改过的正文。");
            Menu(f, "_m_File_New");
            Assert.Equal(doc, MainFrm.Fname);
            Assert.True(((Panel)Get(f, "Panel_Back")).Visible);
            Assert.Equal("", MainText(f).Trim());
        }, Click("Yes"), Click("OK"), Choose(doc));
        Assert.Equal(new[] { "ChaseWord_00084", "ChaseWord_00085", "DialogForm" }, shown);
        Assert.Contains("改过的正文。", Read(old, MainFrm.Default_Code));
        // The new file is checked by its leading ciphertext. The password tests check the same
        // prefix on files that end up with no password.
        Assert.StartsWith("yJ6EbcYHyVzJJgSrsrXWC", File.ReadAllText(doc));
    });

    [Fact]
    public void Open_takes_a_document_without_password_without_asking() => InFolder(dir =>
    {
        string doc = Path.Combine(dir, "Data", "文档.ncwd");
        WriteDocument(doc, Body, "^〔注1〕注释。");
        var shown = Run(NewFrm(), dir, f =>
        {
            Menu(f, "_m_File_Open");
            Assert.Equal(doc, MainFrm.Fname);
            Assert.Contains("第一章的正文〔注1〕。", MainText(f));
            Assert.Contains("^〔注1〕注释。", MemoText(f));
        }, Choose(doc));
        Assert.Equal(new[] { "DialogForm" }, shown);
    });

    [Fact]
    public void Open_asks_a_password_refuses_a_wrong_one_and_takes_the_right_one_on_retry() => InFolder(dir =>
    {
        string doc = Path.Combine(dir, "Data", "加密.ncwd");
        WriteLocked(doc, Body, "密码");
        // The wrong password draws ChaseWord_00067, and its Retry brings the password form back.
        // The right password then opens the document and is kept in MainFrm.Usercode.
        var shown = Run(NewFrm(), dir, f =>
        {
            Menu(f, "_m_File_Open");
            Assert.Equal(doc, MainFrm.Fname);
            Assert.Equal("密码", MainFrm.Usercode);
            Assert.Contains("第一章的正文〔注1〕。", MainText(f));
        }, Choose(doc), Type("错误"), Click("Retry"), Type("密码"));
        Assert.Equal(new[] { "DialogForm", "Input_Form", "ChaseWord_00067", "Input_Form" }, shown);
    });

    [Fact]
    public void Open_of_a_locked_document_cancelled_at_the_retry_leaves_no_document() => InFolder(dir =>
    {
        string doc = Path.Combine(dir, "Data", "加密.ncwd");
        WriteLocked(doc, Body, "密码");
        Run(NewFrm(), dir, f =>
        {
            // File_Open is called directly, so no file dialog shows. Cancel at the retry box
            // leaves Fname empty and the document panel hidden.
            Call(f, "File_Open", doc);
            Assert.Equal("", MainFrm.Fname);
            Assert.False(((Panel)Get(f, "Panel_Back")).Visible);
        }, Type("错误"), Click("Cancel"));
    });

    [Fact]
    public void Open_imports_a_UTF8_text_file_into_Data_on_Yes() => InFolder(dir =>
    {
        string txt = Path.Combine(dir, "小说.txt"), doc = Path.Combine(dir, "Data", "小说.ncwd");
        File.WriteAllText(txt, "#1 第一章\r\n正文一行。", new UTF8Encoding(false));
        // Yes to ChaseWord_00063 imports the text file, and the save dialog then puts the new
        // document in Data. The "#1" heading becomes the only node in MyNodeList.
        var shown = Run(NewFrm(), dir, f =>
        {
            Menu(f, "_m_File_Open");
            Assert.Equal(doc, MainFrm.Fname);
            Assert.Contains("正文一行。", MainText(f));
            Assert.Equal("第一章", MainFrm.MyNodeList.Single().NodeText.Trim());
        }, Choose(txt), Click("Yes"), Choose(doc));
        Assert.Equal(new[] { "DialogForm", "ChaseWord_00063", "DialogForm" }, shown);
        Assert.Contains("正文一行。", Read(doc, MainFrm.Default_Code));
    });

    [Fact]
    public void Open_shows_a_GB2312_text_file_as_plain_text_on_No_and_saves_it_in_its_own_encoding() => InFolder(dir =>
    {
        var gb = Encoding.GetEncoding("gb2312");
        string txt = Path.Combine(dir, "旧稿.txt");
        File.WriteAllText(txt, "#1 第一章\r\n中文正文。", gb);
        // No to ChaseWord_00063 keeps the GB2312 file as plain text. The save then goes through
        // three message boxes, answered Yes, No and OK in turn.
        var shown = Run(NewFrm(), dir, f =>
        {
            Menu(f, "_m_File_Open");
            Assert.Equal(txt, MainFrm.Fname);
            Assert.Contains("中文正文。", MainText(f));
            Edit(f, "#1 第一章\n改过的中文。");
            var memo = (TextBase.TextBase)Get(f, "Text_Memo");
            memo.Text.Clear();
            memo.Text.Append("^〔注1〕注释。");
            Menu(f, "_m_File_Save");
            // The editor keeps its text, and closing right after the save asks nothing.
            Assert.Equal("#1 第一章\n改过的中文。", MainText(f).TrimEnd('\n'));
            Menu(f, "_m_File_Close");
        }, Choose(txt), Click("No"), Click("Yes"), Click("No"), Click("OK"));
        Assert.Equal(new[] { "DialogForm", "ChaseWord_00063", "ChaseWord_00084", "ChaseWord_00083", "ChaseWord_00085" }, shown);
        // The file is written back in GB2312 with CRLF line ends, and the notes follow the main
        // text after the resource string _.ChaseWord_00086. Nothing is created in Data.
        Assert.Equal("#1 第一章\r\n改过的中文。\r\n" + _.ChaseWord_00086 + "^〔注1〕注释。", File.ReadAllText(txt, gb));
        Assert.Empty(Directory.GetFiles(Path.Combine(dir, "Data")));
    });

    [Fact]
    public void Save_keeps_the_previous_file_in_Backup_and_copies_to_both_backup_folders() => InFolder(dir =>
    {
        string doc = Path.Combine(dir, "Data", "加密.ncwd");
        string b1 = Path.Combine(dir, "b1") + Path.DirectorySeparatorChar, b2 = Path.Combine(dir, "b2") + Path.DirectorySeparatorChar;
        Directory.CreateDirectory(b1);
        Directory.CreateDirectory(b2);
        WriteLocked(doc, Body, "密码");
        // The locked document is opened with its password typed into Input_Form, and both backup
        // folders are given with their StartBackup flags.
        var shown = Run(new MainFrm { currLanguage = "zh-CN", StartBackup1 = "1", BackupPath1 = b1, StartBackup2 = "1", BackupPath2 = b2 }, dir, f =>
        {
            Call(f, "File_Open", doc);
            Edit(f, "#1 第一章\n新的正文。");
            Menu(f, "_m_File_Save");
        }, Type("密码"), Click("Yes"), Click("OK"));
        Assert.Equal(new[] { "Input_Form", "ChaseWord_00084", "ChaseWord_00085" }, shown);
        Assert.Contains("新的正文。", Read(doc, "密码"));
        Assert.Contains("新的正文。", Read(b1 + "加密.ncwd", "密码"));
        Assert.Contains("新的正文。", Read(b2 + "加密.ncwd", "密码"));
        // Backup holds exactly one file: the version from before the save, named after the
        // document plus two dotted groups of numbers.
        string kept = Directory.GetFiles(Path.Combine(dir, "Backup")).Single();
        Assert.Matches(@"加密-\d{4}\.\d+\.\d+-\d+\.\d+\.\d+\.ncwd$", kept);
        Assert.Contains("第一章的正文", Read(kept, "密码"));
    });

    [Fact]
    public void Save_As_writes_the_document_under_the_new_name_and_goes_on_there() => InFolder(dir =>
    {
        string doc = Path.Combine(dir, "Data", "文档.ncwd"), copy = Path.Combine(dir, "Data", "副本.ncwd");
        WriteDocument(doc, Body, "");
        // After Save As, Fname points at the copy and the changed flag is cleared, while the first
        // file keeps its old text.
        var shown = Run(NewFrm(), dir, f =>
        {
            Call(f, "File_Open", doc);
            Edit(f, "#1 第一章\n另存的正文。");
            Menu(f, "_m_File_SaveAs");
            Assert.Equal(copy, MainFrm.Fname);
            Assert.False(MainFrm.TextChange);
        }, Choose(copy));
        Assert.Equal(new[] { "DialogForm" }, shown);
        Assert.Contains("另存的正文。", Read(copy, MainFrm.Default_Code));
        Assert.DoesNotContain("另存的正文。", Read(doc, MainFrm.Default_Code));
    });

    [Fact]
    public void Password_is_set_twice_typed_and_the_document_then_asks_for_it() => InFolder(dir =>
    {
        string doc = Path.Combine(dir, "Data", "文档.ncwd");
        WriteDocument(doc, Body, "");
        // The new password is typed twice, three message boxes each get OK, and reopening the file
        // then asks for the password.
        var shown = Run(NewFrm(), dir, f =>
        {
            Call(f, "File_Open", doc);
            Menu(f, "_m_File_Code");
            Call(f, "File_Open", doc);
            Assert.Equal(doc, MainFrm.Fname);
            Assert.Equal("新密码", MainFrm.Usercode);
        }, Type("新密码"), Type("新密码"), Click("OK"), Click("OK"), Click("OK"), Type("新密码"));
        Assert.Equal(new[] { "Input_Form", "Input_Form", "ChaseWord_00106", "ChaseWord_00087", "ChaseWord_00089", "Input_Form" }, shown);
        Assert.Single(Directory.GetFiles(Path.Combine(dir, "Backup")));
    });

    [Fact]
    public void Password_of_two_different_entries_is_refused() => InFolder(dir =>
    {
        string doc = Path.Combine(dir, "Data", "文档.ncwd");
        WriteDocument(doc, Body, "");
        // Two different entries draw ChaseWord_00105. Usercode stays empty and the file keeps the
        // prefix of an unlocked document.
        var shown = Run(NewFrm(), dir, f =>
        {
            Call(f, "File_Open", doc);
            Menu(f, "_m_File_Code");
            Assert.Equal("", MainFrm.Usercode);
        }, Type("一"), Type("二"), Click("OK"));
        Assert.Equal("ChaseWord_00105", shown.Last());
        Assert.StartsWith("yJ6EbcYHyVzJJgSrsrXWC", File.ReadAllText(doc));
    });

    [Fact]
    public void Password_change_checks_the_old_one_and_an_empty_new_one_removes_it() => InFolder(dir =>
    {
        string doc = Path.Combine(dir, "Data", "加密.ncwd");
        WriteLocked(doc, Body, "旧");
        // Three password changes in a row. A wrong old password is refused with ChaseWord_00114.
        // Changing 旧 to 新 passes with three OK boxes. Changing 新 to an empty password passes with
        // two, and the file then opens without a prompt.
        var shown = Run(NewFrm(), dir, f =>
        {
            Call(f, "File_Open", doc);
            Menu(f, "_m_File_Code");
            Assert.Equal("旧", MainFrm.Usercode);
            Menu(f, "_m_File_Code");
            Assert.Contains("第一章的正文", Read(doc, "新"));
            Menu(f, "_m_File_Code");
            Call(f, "File_Open", doc);
            Assert.Equal(doc, MainFrm.Fname);
            Assert.Equal("", MainFrm.Usercode);
        }, Type("旧"),
           Type("错"), Click("OK"),
           Type("旧"), Type("新"), Type("新"), Click("OK"), Click("OK"), Click("OK"),
           Type("新"), Type(""), Type(""), Click("OK"), Click("OK"));
        Assert.Equal(new[] { "Input_Form", "Input_Form", "ChaseWord_00114", "Input_Form", "Input_Form", "Input_Form",
            "ChaseWord_00112", "ChaseWord_00087", "ChaseWord_00089", "Input_Form", "Input_Form", "Input_Form",
            "ChaseWord_00113", "ChaseWord_00087" }, shown);
        Assert.StartsWith("yJ6EbcYHyVzJJgSrsrXWC", File.ReadAllText(doc));
        Assert.Equal(2, Directory.GetFiles(Path.Combine(dir, "Backup")).Length);
    });

    [Fact]
    public void Close_asks_to_save_a_changed_document_and_No_leaves_the_file_as_it_was() => InFolder(dir =>
    {
        string doc = Path.Combine(dir, "Data", "文档.ncwd");
        WriteDocument(doc, Body, "");
        // No at the save question closes the document without writing it: Fname is cleared and the
        // panel is hidden.
        var shown = Run(NewFrm(), dir, f =>
        {
            Call(f, "File_Open", doc);
            Edit(f, "#1 第一章\n没有保存的正文。");
            Menu(f, "_m_File_Close");
            Assert.Equal("", MainFrm.Fname);
            Assert.False(((Panel)Get(f, "Panel_Back")).Visible);
        }, Click("No"));
        Assert.Equal(new[] { "ChaseWord_00084" }, shown);
        Assert.DoesNotContain("没有保存的正文。", Read(doc, MainFrm.Default_Code));
    });

    [Fact]
    public void Exit_saves_a_changed_document_on_Yes_and_closes_the_window() => InFolder(dir =>
    {
        string doc = Path.Combine(dir, "Data", "文档.ncwd");
        WriteDocument(doc, Body, "");
        // Yes saves and OK closes the second box. Exit disposes the form, so Run's finally skips
        // that step.
        var shown = Run(NewFrm(), dir, f =>
        {
            Call(f, "File_Open", doc);
            Edit(f, "#1 第一章\n退出前的正文。");
            Menu(f, "_m_System_Exit");
            Assert.True(f.IsDisposed);
        }, Click("Yes"), Click("OK"));
        Assert.Equal(new[] { "ChaseWord_00084", "ChaseWord_00085" }, shown);
        Assert.Contains("退出前的正文。", Read(doc, MainFrm.Default_Code));
    });
}
