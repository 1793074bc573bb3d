/*
 * Drives MainFrm through its menus, checking what export, screenshot, settings profiles, backup
 * settings, language and read-only mode leave on disk and in shared state. Run shows a form on a
 * fresh folder, runs the steps synchronously and answers each dialog from a queue, using a timer
 * that ticks inside the dialogs' own message loops. NewDocument writes an encrypted document with
 * two sections, two notes and a picture for each test. Many values live in static MainFrm members
 * such as TabToSpace, ReadOnly, MyNodeList and Cw, so tests put back what they change in their
 * finally blocks.
 */
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using ChaseWord;

using static ChaseWord.Tests.MainFrmHarness;

namespace ChaseWord.Tests;

/// <summary>
/// Export, screenshot, settings profiles, backup settings, language and
/// read-only mode, run from MainFrm's menus as a user runs them. Application.StartupPath is
/// pointed at the test's folder (the runtime's main arguments), so Global.ini and
/// DefaultSystemEnv.ini land there and nowhere near the test host.
/// </summary>
public class ExportSettingsAndLanguageTests
{
    /// <summary>
    /// The #0 line and the two #1 lines become the outline's root and its two chapter nodes, as the
    /// outline assertion in the first export test shows.
    /// </summary>
    const string Doc = "#0 测试文档\n#1 第一章\n第一章正文〔注1〕〔图1〕。\n#1 第二章\n第二章正文〔注2〕。";
    /// <summary>
    /// Each note line starts with ^ and a label that also appears in Doc, which is how notes are
    /// matched to sections on export.
    /// </summary>
    const string Memo = "^〔注1〕第一条注释。\n^〔注2〕第二条注释。";

    /// <summary>
    /// Opens doc in a shown MainFrm with StartupPath in dir and runs the steps. Each form that
    /// opens takes the next answer: a DialogResult clicks that button, a string is typed into a
    /// file dialog and confirmed, an Action handles the form; with none left, Yes/OK is clicked.
    /// </summary>
    static List<string> Run(string dir, string doc, Action<MainFrm> steps, Queue<object> answers)
    {
        // Records each form that was answered as "TypeName:Text", in the order answered; tests
        // check this list's count and order.
        var opened = new List<string>();
        // Keeps a form from being answered twice while it stays open between ticks.
        var done = new HashSet<Form>();
        var startup = StartupPathIn(dir, removeAfter: false);
        var f = new MainFrm { MyCurrPath = doc, currLanguage = "zh-CN", MenuStatic = "1", ImageTip = "1" };
        // Ticks keep firing while a modal dialog runs its own message loop, so dialogs opened from
        // inside steps still get answered.
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
            {
                // Skips the main form, hidden forms and forms already answered, so only new
                // dialogs use up an answer.
                if (o == f || !o.Visible || done.Contains(o)) continue;
                // An empty queue means OK, but that default is never dequeued, so any number of
                // extra dialogs are accepted.
                object a = answers.Count > 0 ? answers.Peek() : DialogResult.OK;
                // A string or Action is used up as soon as its form is found, whether or not the
                // form closes on this tick.
                if (!(a is DialogResult))
                {
                    // Marked first: a dialog that this one opens is answered by a later tick.
                    done.Add(o);
                    opened.Add(o.GetType().Name + ":" + o.Text);
                    answers.Dequeue();
                }
                if (a is Action<Form> act) act(o);
                else if (a is string path)
                {
                    // The first FileDialog held in a private field of the dialog's form is driven
                    // through FileDialog's own private name box and open/save button.
                    var dlg = o.GetType().GetFields(Any).Select(fi => fi.GetValue(o)).OfType<FileDialog>().First();
                    ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Any).GetValue(dlg)).Text = path;
                    ((Button)typeof(FileDialog).GetField("openSaveButton", Any).GetValue(dlg)).PerformClick();
                }
                else
                {
                    var r = (DialogResult)a;
                    var buttons = o.Controls.OfType<Button>().ToList();
                    // Mono's message box buttons carry no DialogResult: they are known by their text.
                    var b = buttons.FirstOrDefault(x => x.DialogResult == r || x.Text.Replace("&", "") == r.ToString())
                            ?? buttons.FirstOrDefault(x => r == DialogResult.OK && (x.DialogResult == DialogResult.Yes || x.Text.Replace("&", "") == "Yes"));
                    // No matching button yet: the form stays unmarked and the answer stays queued,
                    // so a later tick retries.
                    if (b == null) continue;
                    done.Add(o);
                    opened.Add(o.GetType().Name + ":" + o.Text);
                    if (answers.Count > 0) answers.Dequeue();
                    b.PerformClick();
                }
            }
        };
        timer.Start();
        try
        {
            // DoEvents lets the shown form handle its pending messages before steps start clicking
            // menus.
            f.Show();
            Application.DoEvents();
            steps(f);
            f.Close();
        }
        finally
        {
            // Runs even when an assertion fails, so the timer cannot go on answering dialogs in a
            // later test.
            timer.Dispose();
            f.Dispose();
            startup.Dispose();
        }
        // Tests read from this list how many dialogs appeared and which one came at a given
        // position.
        return opened;
    }

    static Queue<object> Answers(params object[] a) => new(a);

    /// <summary>
    /// The menu item is fetched through the harness by its field name and clicked, taking the same
    /// handler path as a user's click.
    /// </summary>
    static void Click(MainFrm f, string item) => ((ToolStripMenuItem)Get(f, item)).PerformClick();

    /// <summary>A folder laid out as Program leaves it, holding a document with a picture.</summary>
    static string NewDocument(out string doc)
    {
        // Data, Backup, ScreenShot and Export are created up front, and the document goes into
        // Data.
        string dir = NewFolder();
        foreach (var d in new[] { "Data", "Backup", "ScreenShot", "Export" }) Directory.CreateDirectory(Path.Combine(dir, d));
        doc = Path.Combine(dir, "Data", "测试.ncwd");
        string pic;
        // A 4×4 bitmap saved as PNG and Base64-encoded is the picture stored under the label used
        // in the first section.
        using (var bmp = new Bitmap(4, 4))
        using (var ms = new MemoryStream())
        {
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            pic = Convert.ToBase64String(ms.ToArray());
        }
        // The marker lines split the plain text into its parts: the notes come after the first,
        // and the picture entry after the third, holding its label and Base64 data.
        string plain = "当前光标位置:0\n" + Doc + "\n<!♂∞§注释数据§∞♀/!>" + Memo +
                       "\n<!♂∞§引用数据§∞♀/!>\n<!♂∞§图片数据§∞♀/!>☆0※〔图1〕※" + pic + "\n<!♂∞§背景图片数据§∞♀/!>";
        // Encrypted with MainFrm.Default_Code and written as UTF-8 text, as the program itself
        // reads a document.
        File.WriteAllText(doc, Cw_AesDec.EncryptStringToBytes_Aes(plain, MainFrm.Default_Code), Encoding.UTF8);
        return dir;
    }

    [Fact]
    public void Export_writes_each_section_with_its_notes_the_outline_and_the_pictures()
    {
        string dir = NewDocument(out string doc);
        // out1 is never typed in: the bare name answered to the first save dialog lands in Export,
        // which is where the dialog opens.
        string out1 = Path.Combine(dir, "Export", "全部.txt"), out2 = Path.Combine(dir, "Export", "勾选.txt");
        try
        {
            // The first save dialog gets a bare name: it opens on Export, so the file lands there.
            Run(dir, doc, f =>
            {
                Click(f, "_m_File_Export");
                Call(f, "Tree_View_ShowCheck"); // the outline shows its check boxes; the second chapter is ticked
                // Index 2 is the second chapter, since nodes come in outline order: root 0, first
                // chapter 1, second chapter 2.
                MainFrm.MyNodeList[2].NodeCheck = true;
                Click(f, "_m_File_Export");
            }, Answers(DialogResult.OK, DialogResult.OK, "全部.txt", DialogResult.Yes, DialogResult.OK,
                       DialogResult.OK, DialogResult.OK, out2, DialogResult.OK));

            string all = File.ReadAllText(out1);
            // The outline is indented by level plus one space: the root at level 0 gets one space
            // and each chapter at level 1 gets two.
            Assert.StartsWith(_.ChaseWord_00080 + "\r\n 测试文档\r\n  第一章\r\n  第二章\r\n", all);
            Assert.Contains("第一章正文〔注1〕〔图1〕。\r\n\r\n" + _.ChaseWord_00073 + "\r\n\r\n^〔注1〕第一条注释。", all);
            // The first section's notes are written before the second heading, so notes follow
            // their own section rather than the end of the file.
            Assert.True(all.IndexOf("^〔注1〕") < all.IndexOf("#1 第二章"));
            // The picture is written as a JPG named after the export file with the picture's label
            // appended.
            Assert.True(File.Exists(Path.Combine(dir, "Export", "全部-〔图1〕.JPG")));

            string some = File.ReadAllText(out2);
            Assert.Contains("第二章正文〔注2〕。", some);
            Assert.Contains("^〔注2〕第二条注释。", some);
            Assert.DoesNotContain("第一章正文", some);
            Assert.DoesNotContain("^〔注1〕", some);
        }
        finally
        {
            // ShowCheck lives on the shared static Cw, so it is turned off again or later tests
            // would start with check boxes shown.
            MainFrm.Cw.ShowCheck = false;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Export_without_sections_writes_the_whole_text_then_all_notes()
    {
        string dir = NewDocument(out string doc);
        string out1 = Path.Combine(dir, "Export", "整篇.txt");
        try
        {
            // Cancel to the second question together with No to the fourth gives one whole-text
            // export with no picture files.
            Run(dir, doc, f => Click(f, "_m_File_Export"),
                Answers(DialogResult.OK, DialogResult.Cancel, out1, DialogResult.No, DialogResult.OK));
            string all = File.ReadAllText(out1);
            // The file is written with CRLF line ends, so Doc is compared after \n is turned into
            // \r\n.
            Assert.Contains(_.ChaseWord_00072 + "\r\n" + Doc.Replace("\n", "\r\n") + "\r\n", all);
            Assert.EndsWith("\r\n" + _.ChaseWord_00073 + "\r\n\r\n" + Memo.Replace("\n", "\r\n") + "\r\n\r\n", all);
            // No JPG files are written, unlike the first test, where the fourth answer was Yes.
            Assert.Empty(Directory.GetFiles(Path.Combine(dir, "Export"), "*.JPG"));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Export_refused_at_its_first_question_writes_nothing()
    {
        string dir = NewDocument(out string doc);
        try
        {
            // One Cancel stops the export, so only one dialog opens and Export stays empty.
            var opened = Run(dir, doc, f => Click(f, "_m_File_Export"), Answers(DialogResult.Cancel));
            Assert.Single(opened);
            Assert.Empty(Directory.GetFiles(Path.Combine(dir, "Export")));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Screenshot_saves_a_png_of_the_screen_into_ScreenShot()
    {
        string dir = NewDocument(out string doc);
        try
        {
            Run(dir, doc, f => Click(f, "_m_File_CutScreen"), Answers(DialogResult.OK));
            // Single also checks that exactly one file was written.
            string png = Directory.GetFiles(Path.Combine(dir, "ScreenShot")).Single();
            // The screenshot's name starts with the document's base name.
            Assert.StartsWith("测试", Path.GetFileName(png));
            using var img = Image.FromFile(png);
            // The image covers the whole primary screen, not just the main window.
            Assert.Equal(Screen.PrimaryScreen.Bounds.Size, img.Size);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Settings_are_saved_loaded_back_and_reset_to_the_defaults()
    {
        string dir = NewDocument(out string doc);
        try
        {
            Run(dir, doc, f =>
            {
                // TabToSpace is static, so the value set here is the value the save writes.
                MainFrm.TabToSpace = 2;
                Click(f, "_m_Env_SaveUserDef");
                // The profile is stored encrypted with the same key as documents, in the folder
                // StartupPath points to.
                string ini = Cw_AesDec.DecryptStringFromBytes_Aes(File.ReadAllText(Path.Combine(dir, "DefaultSystemEnv.ini")), MainFrm.Default_Code);
                Assert.Contains("Tab键转空格数量=2", ini);

                MainFrm.TabToSpace = 6;
                Click(f, "_m_Env_LoadUserDef");
                Assert.Equal(2, MainFrm.TabToSpace);
                // Loading a profile leaves the open document's text in place.
                Assert.Contains("第一章正文", MainText(f));

                // A new document takes the saved settings from the same file.
                MainFrm.TabToSpace = 6;
                // File_EnvSet is private and reached through Call; it reads the profile from the
                // same DefaultSystemEnv.ini.
                Call(f, "File_EnvSet");
                Assert.Equal(2, MainFrm.TabToSpace);

                // The flag is set to the opposite of a fresh default, so the reset has something
                // to undo.
                MainFrm.Cw.Scr_Show_Status = !new Cw_Globar_Var().Scr_Show_Status;
                Click(f, "_m_Env_SysDef");
                // Four is the built-in default for tab-to-space.
                Assert.Equal(4, MainFrm.TabToSpace);
                Assert.Equal(new Cw_Globar_Var().Scr_Show_Status, MainFrm.Cw.Scr_Show_Status);
            }, Answers(DialogResult.Yes, DialogResult.Yes, DialogResult.OK));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Loading_settings_that_were_never_saved_reports_it_and_takes_the_defaults()
    {
        string dir = NewDocument(out string doc);
        try
        {
            var opened = Run(dir, doc, f =>
            {
                MainFrm.TabToSpace = 6;
                Click(f, "_m_Env_LoadUserDef");
                Assert.Equal(4, MainFrm.TabToSpace);
            }, Answers(DialogResult.Yes, DialogResult.OK));
            // The second dialog, at index 1, is the message reporting that no profile was found.
            Assert.Equal("MessageBoxForm:" + _.ChaseWord_00017, opened[1]);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Backup_settings_go_to_Global_ini_and_later_saves_copy_there()
    {
        string dir = NewDocument(out string doc);
        // The folder dialog opens on the program's folder, which is dir, so answering it with OK
        // picks dir itself.
        string copies = dir;
        try
        {
            Run(dir, doc, f =>
            {
                Click(f, "_m_Env_SetBackup");
                Assert.Equal("1", f.StartBackup1);
                Click(f, "_m_File_Save");
            }, Answers((Action<Form>)(o =>
            {
                // The first switch on, its folder picked with "..." (the dialog opens on the
                // program's folder and is answered OK), then OK.
                var b = (BackupForm)o;
                ((CheckBox)b.Controls.Find("Cb_Path1", true)[0]).Checked = true;
                // The clicks are posted to run after this tick returns, so the modal folder dialog
                // opened by "..." is answered by a later tick, and OK is clicked only after it
                // closes.
                b.BeginInvoke((Action)(() =>
                {
                    ((Button)b.Controls.Find("Btn_Path1", true)[0]).PerformClick();
                    ((Button)b.Controls.Find("Btn_OK", true)[0]).PerformClick();
                }));
            }), DialogResult.OK));
            string ini = File.ReadAllText(Path.Combine(dir, "Global.ini"));
            // Global.ini separates its lines with \n, and the stored path ends with a directory
            // separator.
            Assert.Contains("StartBackup1=1\nBackupPath1=" + copies + Path.DirectorySeparatorChar + "\n", ini);
            // The backup copy keeps the document's name and has the same contents as the saved
            // file.
            Assert.Equal(File.ReadAllText(doc), File.ReadAllText(Path.Combine(copies, "测试.ncwd")));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void A_backup_folder_that_is_gone_is_reported_and_the_document_still_saves()
    {
        string dir = NewDocument(out string doc);
        // This folder is never created, so the backup step cannot find it.
        string gone = Path.Combine(dir, "gone") + Path.DirectorySeparatorChar;
        try
        {
            string before = File.ReadAllText(doc);
            var opened = Run(dir, doc, f =>
            {
                f.StartBackup1 = "1";
                f.BackupPath1 = gone;
                MainFrm.TabToSpace = 3;
                Click(f, "_m_File_Save");
            }, Answers(DialogResult.Yes, DialogResult.OK, DialogResult.OK));
            // Three forms appear here: the save question, the missing-folder message and the
            // notice that the file was saved.
            Assert.Equal(3, opened.Count); // the save question, the missing folder, the saved notice
            Assert.False(Directory.Exists(gone));
            // The saved file differs from the one written at setup, showing the save went ahead
            // despite the failed backup.
            Assert.NotEqual(before, File.ReadAllText(doc));
        }
        finally
        {
            MainFrm.TabToSpace = 4;
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Each_language_item_writes_a_culture_that_the_next_start_can_use()
    {
        string dir = NewDocument(out string doc);
        // Menu items use underscores, while culture names use hyphens.
        var items = new[] { "de", "en", "es", "fr", "ja", "ko", "ru", "zh_CN", "zh_Hant" };
        try
        {
            Run(dir, doc, f =>
            {
                foreach (var item in items)
                {
                    Click(f, "_m_Lang_" + item);
                    // Each click rewrites Global.ini, and GetLanguage reads the stored value back
                    // from it.
                    string lang = Cw_Global.GetLanguage(File.ReadAllText(Path.Combine(dir, "Global.ini"), Encoding.UTF8));
                    Assert.Equal(item.Replace('_', '-'), new CultureInfo(lang.Replace('_', '-')).Name);
                }

                // The next start reads Global.ini and runs in that culture (its window closed here).
                var ui = Thread.CurrentThread.CurrentUICulture;
                using var closer = new System.Windows.Forms.Timer { Interval = 300 };
                // Closes the second MainFrm that Starting_Func opens, so the invoked method can
                // return.
                closer.Tick += (s, e) => Application.OpenForms.OfType<MainFrm>().FirstOrDefault(m => m != f && m.Visible)?.Close();
                closer.Start();
                try
                {
                    // Starting_Func is called by reflection with no arguments, the same way a
                    // fresh start reads Global.ini.
                    typeof(MainFrm).Assembly.GetType("ChaseWord.Program").GetMethod("Starting_Func", Any).Invoke(null, new object[] { new string[0] });
                    // zh-Hant is expected because it was the last item clicked in the loop.
                    Assert.Equal("zh-Hant", Thread.CurrentThread.CurrentUICulture.Name);
                }
                finally
                {
                    // The UI culture belongs to the thread, so it is restored for the tests that
                    // follow.
                    Thread.CurrentThread.CurrentUICulture = ui;
                }
            }, Answers());
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void Read_only_mode_is_saved_in_the_document_and_restored_on_open()
    {
        string dir = NewDocument(out string doc);
        try
        {
            Run(dir, doc, f =>
            {
                Click(f, "_m_Edit_Mode");
                Assert.True(((TextRich.TextRich)Get(f, "Text_Main")).ReadOnly);
                Click(f, "_m_File_Save");
                // The static flag is cleared first, so only the reopened document can set it back.
                MainFrm.ReadOnly = false;
                Call(f, "File_Open", doc);
                Assert.True(MainFrm.ReadOnly);
                Assert.True(((TextRich.TextRich)Get(f, "Text_Main")).ReadOnly);

                Click(f, "_m_Edit_Mode");
                Assert.False(((TextRich.TextRich)Get(f, "Text_Main")).ReadOnly);
            }, Answers());
        }
        finally
        {
            // ReadOnly is static and the test leaves it on, so it is cleared here.
            MainFrm.ReadOnly = false;
            Directory.Delete(dir, true);
        }
    }
}
