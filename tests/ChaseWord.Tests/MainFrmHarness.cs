using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using ChaseWord;

namespace ChaseWord.Tests;

/// <summary>
/// Drives MainFrm in the test process as Program hands it a document: reaches its controls and
/// handlers, answers its dialogs, and writes documents in the program's own format.
/// </summary>
internal static class MainFrmHarness
{
    [DllImport("__Internal")] static extern int mono_runtime_set_main_args(int argc, string[] argv);

    sealed class Undo : IDisposable
    {
        internal Action Run;
        public void Dispose() => Run();
    }

    /// <summary>
    /// Points Application.StartupPath (Mono takes it from the runtime's main arguments) at dir until
    /// disposed, so Global.ini and the folders the program keeps beside itself land there and not
    /// beside the test host; the folder is removed afterwards unless the caller keeps it.
    /// </summary>
    internal static IDisposable StartupPathIn(string dir, bool removeAfter = true)
    {
        string[] args = Environment.GetCommandLineArgs();
        mono_runtime_set_main_args(1, new[] { Path.Combine(dir, "ChaseWord.exe") });
        return new Undo { Run = () => { mono_runtime_set_main_args(args.Length, args); if (removeAfter) Directory.Delete(dir, true); } };
    }

    internal static string NewFolder()
    {
        string dir = Path.Combine(Path.GetTempPath(), "cw_start_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        return dir;
    }

    internal const BindingFlags Any = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static;

    internal static object Get(object o, string name) => typeof(MainFrm).GetField(name, Any).GetValue(o);
    internal static object Call(MainFrm f, string name, params object[] args) => typeof(MainFrm).GetMethod(name, Any).Invoke(f, args);
    internal static string MainText(MainFrm f) => ((TextRich.TextRich)Get(f, "Text_Main")).Text.ToString();
    internal static string MemoText(MainFrm f) => ((TextBase.TextBase)Get(f, "Text_Memo")).Text.ToString();

    /// <summary>
    /// Runs the steps with a shown MainFrm, answering each message box with its first button
    /// (Yes/OK) and listing the other forms that opened; a password prompt is closed unanswered.
    /// </summary>
    internal static List<string> WithMainFrm(MainFrm f, string docPath, Action<MainFrm> steps)
    {
        var opened = new List<string>();
        // A form is answered on the tick after the one that first sees it, so that a test's own
        // faster watcher always gets to it first.
        var seen = new HashSet<Form>();
        var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (s, e) =>
        {
            foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
            {
                if (o == f || !o.Visible || seen.Add(o)) continue;
                seen.Remove(o);
                opened.Add(o.GetType().Name);
                var yes = o.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Yes || b.DialogResult == DialogResult.OK)
                          ?? o.Controls.OfType<Button>().FirstOrDefault();
                if (o is Input_Form || yes == null) o.Close(); else yes.PerformClick();
            }
        };
        timer.Start();
        try
        {
            f.Show();
            Application.DoEvents();
            MainFrm.DocPath = docPath + Path.DirectorySeparatorChar;
            steps(f);
            f.Close();
        }
        finally
        {
            timer.Dispose();
            f.Dispose();
        }
        return opened;
    }

    internal static void WriteDocument(string path, string text, string memo)
    {
        string plain = "当前光标位置:0\n" + text + "\n<!♂∞§注释数据§∞♀/!>" + memo +
                       "\n<!♂∞§引用数据§∞♀/!>\n<!♂∞§图片数据§∞♀/!>\n<!♂∞§背景图片数据§∞♀/!>";
        File.WriteAllText(path, Cw_AesDec.EncryptStringToBytes_Aes(plain, MainFrm.Default_Code), Encoding.UTF8);
    }

}
