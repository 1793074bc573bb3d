/*
 * Starts the program as a separate mono process and checks, through the X display's top-level
 * window titles, that its main window appears and that Global.ini and its folders are written
 * beside its copy. The other tests drive MainFrm in-process through MainFrmHarness. One opens a
 * document handed in at start and checks its outline, text and notes. Another creates, edits,
 * closes and reopens a document and checks that no password prompt opens.
 */
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using ChaseWord;

using static ChaseWord.Tests.MainFrmHarness;

namespace ChaseWord.Tests;

/// <summary>
/// The program's start and its document jobs: Program's start in its own process, and MainFrm
/// taking, saving and reopening documents as Program and the File menu hand them to it.
/// </summary>
public class StartTests
{
    /// <summary>
    /// Xlib calls used only to read window titles, so the test can see the child process's main
    /// window.
    /// </summary>
    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
    [DllImport("libX11.so.6")] static extern int XQueryTree(IntPtr display, IntPtr w, out IntPtr root, out IntPtr parent, out IntPtr children, out int n);
    [DllImport("libX11.so.6")] static extern int XFetchName(IntPtr display, IntPtr w, out IntPtr name);
    [DllImport("libX11.so.6")] static extern int XFree(IntPtr data);
    [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

    /// <summary>The names of the top-level windows on the display.</summary>
    static List<string> TopWindowNames()
    {
        var names = new List<string>();
        IntPtr d = XOpenDisplay(IntPtr.Zero);
        // With no reachable display, an empty list comes back, and the start test then fails its
        // window count check.
        if (d == IntPtr.Zero) return names;
        // XQueryTree fills children with an array of n window ids; each id is read at offset i *
        // IntPtr.Size.
        XQueryTree(d, XDefaultRootWindow(d), out IntPtr root, out IntPtr parent, out IntPtr children, out int n);
        for (int i = 0; i < n; i++)
        {
            // Windows without a name are skipped: XFetchName returns zero or a null pointer for
            // them.
            if (XFetchName(d, Marshal.ReadIntPtr(children, i * IntPtr.Size), out IntPtr p) != 0 && p != IntPtr.Zero)
            {
                // The name is a null-terminated byte string, so its length is counted byte by byte
                // before it is decoded as UTF-8, which keeps the Chinese title intact.
                int len = 0;
                while (Marshal.ReadByte(p, len) != 0) len++;
                byte[] b = new byte[len];
                Marshal.Copy(p, b, 0, len);
                names.Add(Encoding.UTF8.GetString(b));
                // The name buffer and the children array come from Xlib, so XFree releases them;
                // the display is closed last.
                XFree(p);
            }
        }
        if (children != IntPtr.Zero) XFree(children);
        XCloseDisplay(d);
        return names;
    }

    [Fact]
    public void Start_writes_Global_ini_makes_the_folders_and_opens_the_main_window()
    {
        // The program runs from its own copy, so Global.ini and the folders land beside that copy.
        string app = NewFolder(), home = NewFolder();
        // Every file beside the program assembly except the test and xunit assemblies is copied,
        // so the copied exe finds its dependencies.
        string bin = Path.GetDirectoryName(typeof(MainFrm).Assembly.Location);
        foreach (var f in Directory.GetFiles(bin).Select(Path.GetFileName))
            if (!f.StartsWith("ChaseWord.Tests") && !f.StartsWith("xunit")) File.Copy(Path.Combine(bin, f), Path.Combine(app, f));
        var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(app, "ChaseWord.exe") + "\"") { UseShellExecute = false };
        // HOME and the Mono registry point into a throwaway folder, so the child's per-user
        // settings stay out of the real ones.
        psi.EnvironmentVariables["HOME"] = home;
        psi.EnvironmentVariables["MONO_REGISTRY_PATH"] = Path.Combine(home, "registry");
        const string title = "逐墨 -  ChaseWord";
        // Windows that already carry the title are counted first; the loop waits for one more, for
        // at most 60 seconds or until the process exits.
        int before = TopWindowNames().Count(n => n == title);
        using var p = Process.Start(psi);
        try
        {
            var watch = Stopwatch.StartNew();
            while (TopWindowNames().Count(n => n == title) == before && watch.Elapsed.TotalSeconds < 60 && !p.HasExited)
                Thread.Sleep(250);
            Assert.Equal(before + 1, TopWindowNames().Count(n => n == title));
            Assert.False(p.HasExited);

            string ini = File.ReadAllText(Path.Combine(app, "Global.ini"), Encoding.UTF8);
            // The exact file text uses \n separators and has no trailing newline.
            Assert.Equal("Language=zh_CN\nMenuStatic=1\nImageTip=1\nStartBackup1=0\nBackupPath1=\nStartBackup2=0\nBackupPath2=", ini);
            foreach (var dir in new[] { "Backimage", "Data", "Backup", "ScreenShot", "Export", "Dictionary" })
                Assert.True(Directory.Exists(Path.Combine(app, dir)), dir);
        }
        finally
        {
            // The process is killed and awaited before the folders are deleted, so its files are
            // no longer in use.
            if (!p.HasExited) p.Kill();
            p.WaitForExit();
            Directory.Delete(app, true);
            Directory.Delete(home, true);
        }
    }

    [Fact]
    public void A_document_handed_in_at_start_shows_its_outline_text_and_notes()
    {
        string dir = NewFolder();
        string doc = Path.Combine(dir, "测试.ncwd");
        // The file is written encrypted with the default key; handing its path in as MyCurrPath
        // makes MainFrm open it as Program does.
        WriteDocument(doc, "#0 测试文档\n#1 第一章 开始\n这是第一章的正文〔注1〕。\n#2 第一节\n第一节的正文。\n#1 第二章 继续\n第二章的正文。", "^〔注1〕第一条注释。");
        try
        {
            var opened = WithMainFrm(new MainFrm { MyCurrPath = doc, currLanguage = "zh-CN", MenuStatic = "1", ImageTip = "1" }, dir, f =>
            {
                Assert.Equal(doc, MainFrm.Fname);
                // Each # line of levels 0 to 2 becomes an outline node in text order; the text
                // after the level mark starts with a space, hence Trim.
                Assert.Equal(new[] { "测试文档", "第一章 开始", "第一节", "第二章 继续" }, MainFrm.MyNodeList.Select(n => n.NodeText.Trim()).ToArray());
                Assert.Contains("这是第一章的正文〔注1〕。", MainText(f));
                Assert.Contains("^〔注1〕第一条注释。", MemoText(f));
                Assert.True(((Panel)Get(f, "Panel_Back")).Visible);
                Assert.Equal("测试文档", MainFrm.Title_Text.Trim());
            });
            // Loading must open no dialog at all.
            Assert.Empty(opened);
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    [Fact]
    public void A_new_document_saved_without_password_reopens_without_asking_for_one()
    {
        string dir = NewFolder();
        Directory.CreateDirectory(Path.Combine(dir, "Backup"));
        string doc = Path.Combine(dir, "新文档.ncwd");
        try
        {
            // No MyCurrPath is set, so MainFrm starts without a document.
            var opened = WithMainFrm(new MainFrm { currLanguage = "zh-CN", MenuStatic = "1", ImageTip = "1" }, dir, f =>
            {
                // File > New after its save dialog: a fresh environment, the empty file written and opened.
                Call(f, "File_EnvSet");
                MainFrm.Fname = doc;
                Call(f, "File_Save_New");
                Call(f, "File_Open", doc);
                Assert.Equal(doc, MainFrm.Fname);

                var text = (TextRich.TextRich)Get(f, "Text_Main");
                text.Text.Clear();
                text.Text.Append("#1 新的一章\n新写的正文。");
                text.CreateText();
                // Setting TextChange makes File_Close_Click ask about saving; the harness timer
                // answers Yes, so the edit is written before the file closes.
                MainFrm.TextChange = true;

                // File > Close saves the change (its question answered Yes), then File > Open again.
                Call(f, "File_Close_Click", null, EventArgs.Empty);
                Assert.Equal("", MainFrm.Fname);
                Call(f, "File_Open", doc);
                Assert.Equal(doc, MainFrm.Fname);
                Assert.Contains("新写的正文。", MainText(f));
                Assert.Equal("新的一章", MainFrm.MyNodeList.Single().NodeText.Trim());
            });
            // Reopening a file saved without a password must not bring up the password prompt.
            Assert.DoesNotContain(nameof(Input_Form), opened);
            Assert.StartsWith("yJ6EbcYHyVzJJgSrsrXWC", File.ReadAllText(doc));
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }
}
