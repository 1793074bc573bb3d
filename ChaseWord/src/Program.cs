/*
 * Ensures the .ncwd file type is registered, then starts the application. Main registers the type
 * directly when the process runs as administrator. Otherwise it first tries registering without
 * elevation, and if that throws it relaunches itself with the "runas" verb and the same arguments.
 * Starting_Func creates the working folders under the startup path, joins the command-line
 * arguments into one path, and loads Global.ini or falls back to defaults. It writes the
 * normalised settings back, sets the UI culture and runs MainFrm, copying the static settings
 * fields into the form's properties.
 */
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;

namespace ChaseWord;

internal static class Program
{
    /// <summary>
    /// Action code for SystemParametersInfo; the call at 190 passes lpvParam 1 to turn keyboard
    /// cues on, and fuWinIni 0 so the change is not written to the user profile.
    /// </summary>
    private const int SPI_SETKEYBOARDCUES = 0x100B;
    /// <summary>
    /// Settings read from Global.ini by Starting_Func; they are filled before MainFrm is created
    /// and then copied into it.
    /// </summary>
    public static string Language;
    public static string MenuStatic;
    public static string ImageTip;
    public static string StartBackup1;
    public static string StartBackup2;
    public static string BackupPath1;
    public static string BackupPath2;

    public static string MyCurrPath { get; set; }

    [DllImport("user32.dll")]
    private static extern int SystemParametersInfo(int uAction, int uParam, int lpvParam, int fuWinIni);

    /// <summary>
    /// Windows Forms needs a single-threaded apartment for features such as the clipboard and
    /// drag-and-drop.
    /// </summary>
    [STAThread]
    private static void Main(string[] args)
    {
        var principal = new WindowsPrincipal(WindowsIdentity.GetCurrent());
        // Registration is attempted only while the extension is unregistered, so later launches go
        // straight to Starting_Func.
        if (!FileTypeRegister.FileTypeRegistered(".ncwd"))
        {
            if (principal.IsInRole(WindowsBuiltInRole.Administrator))
            {
                FileTypeRegister.RegisterFileType(new FileTypeRegInfo(".ncwd")
                {
                    Description = _.ChaseWord_00001,
                    ExePath = Application.ExecutablePath,
                    ExtendName = ".ncwd",
                    IconPath = Application.ExecutablePath
                });
                Starting_Func(args);
            }
            else
            {
                // With UseShellExecute on, the "runas" verb asks Windows to start an elevated
                // copy. Starting_Func joins its arguments with single spaces, so a path that the
                // unquoted join splits apart is rebuilt the same way.
                var info = new ProcessStartInfo();
                info.UseShellExecute = true;
                info.WorkingDirectory = Environment.CurrentDirectory;
                info.FileName = Application.ExecutablePath;
                info.Verb = "runas";
                info.Arguments = string.Join(" ", args);

                try
                {
                    // Where this process may write the file type (Mono keeps the registry in the
                    // user's files), it registers it and opens the main form itself.
                    FileTypeRegister.RegisterFileType(new FileTypeRegInfo(".ncwd")
                    {
                        Description = _.ChaseWord_00001,
                        ExePath = Application.ExecutablePath,
                        ExtendName = ".ncwd",
                        IconPath = Application.ExecutablePath
                    });
                }
                catch
                {
                    // Otherwise the elevated copy registers the file type and opens the main form,
                    // so this process stops here. Process.Start throws if the elevation prompt is
                    // declined, and startup ends too.
                    try { Process.Start(info); } catch { }
                    return;
                }
                Starting_Func(args);

                // Reached after Starting_Func returns, meaning once the main form has closed.
                Application.Exit();
            }
        }
        else
        {
            // The file type is already registered, so startup needs no elevation.
            Starting_Func(args);
        }
    }

    /// <summary>
    /// Blocks in Application.Run until the main form closes, so everything after Run in the caller
    /// happens at shutdown.
    /// </summary>
    private static void Starting_Func(string[] args)
    {
        if (!Directory.Exists(Application.StartupPath)) Directory.CreateDirectory(Application.StartupPath);

        // StartupPath has no trailing separator, so each folder name is joined with "/".
        var backImagePath = $"{Application.StartupPath}/Backimage/";
        // Each working folder is created only when missing, so later code can write into it
        // without checking first.
        if (!Directory.Exists(backImagePath)) Directory.CreateDirectory(backImagePath);

        var dataPath = $"{Application.StartupPath}/Data/";
        if (!Directory.Exists(dataPath)) Directory.CreateDirectory(dataPath);

        var backupPath = $"{Application.StartupPath}/Backup";
        if (!Directory.Exists(backupPath)) Directory.CreateDirectory(backupPath);

        var screenShotPath = $"{Application.StartupPath}/ScreenShot";
        if (!Directory.Exists(screenShotPath)) Directory.CreateDirectory(screenShotPath);

        var exportPath = $"{Application.StartupPath}/Export";
        if (!Directory.Exists(exportPath)) Directory.CreateDirectory(exportPath);

        var dictionaryPath = $"{Application.StartupPath}/Dictionary";
        if (!Directory.Exists(dictionaryPath)) Directory.CreateDirectory(dictionaryPath);

        // Arguments are joined with spaces and trimmed into one path, e.g. ["C:\My",
        // "Docs\a.ncwd"] becomes "C:\My Docs\a.ncwd". It stays "" when no arguments are given,
        // which selects the MainFrm start without MyCurrPath.
        string tmpstr = "";
        if (args != null && args.Length != 0)
        {
            for (var i = 0; i < args.Length; i++) tmpstr = tmpstr + " " + args[i];
            tmpstr = tmpstr.Trim();
        }

        if (File.Exists(Application.StartupPath + "/Global.ini"))
        {
            var text = File.ReadAllText(Application.StartupPath + "/Global.ini", Encoding.UTF8);
            Language = Cw_Global.GetLanguage(text);
            MenuStatic = Cw_Global.GetMenuStatic(text);
            ImageTip = Cw_Global.GetImageTipStatic(text);
            StartBackup1 = Cw_Global.GetStartBackup1(text);
            StartBackup2 = Cw_Global.GetStartBackup2(text);
            BackupPath1 = Cw_Global.GetBackupPath1(text);
            BackupPath2 = Cw_Global.GetBackupPath2(text);
            // A value made only of backslashes counts as empty; any other value gets a trailing
            // separator so file names can be appended.
            if (BackupPath1.Replace("\\", "").Length > 0)
            {
                // For example, D:\Bak becomes D:\Bak\ on Windows, where the separator is a
                // backslash.
                if (!BackupPath1.EndsWith(Path.DirectorySeparatorChar.ToString())) BackupPath1 += Path.DirectorySeparatorChar;
            }
            else
            {
                BackupPath1 = "";
            }

            if (BackupPath2.Replace("\\", "").Length > 0)
            {
                if (!BackupPath2.EndsWith(Path.DirectorySeparatorChar.ToString())) BackupPath2 += Path.DirectorySeparatorChar;
            }
            else
            {
                BackupPath2 = "";
            }

            // An empty Language resets the language, menu and tip flags and clears BackupPath2.
            // BackupPath1 and both StartBackup values keep what was read.
            if (string.IsNullOrEmpty(Language))
            {
                Language = "zh_CN";
                MenuStatic = "1";
                ImageTip = "1";
                BackupPath2 = "";
            }

            // A missing backup flag defaults to "0".
            if (string.IsNullOrEmpty(StartBackup1)) StartBackup1 = "0";
            if (string.IsNullOrEmpty(StartBackup2)) StartBackup2 = "0";
        }
        else
        {
            // Without Global.ini every setting takes its default, and the write below creates the
            // file.
            Language = "zh_CN";
            MenuStatic = "1";
            ImageTip = "1";
            StartBackup1 = "0";
            StartBackup2 = "0";
            BackupPath1 = "";
            BackupPath2 = "";
        }

        // The file is rewritten on every start in a fixed key order with "\n" line endings, so
        // defaults and normalised backup paths are persisted.
        File.WriteAllText(Application.StartupPath + "/Global.ini",
            $"Language={Language}\nMenuStatic={MenuStatic}\nImageTip={ImageTip}\nStartBackup1={StartBackup1}\nBackupPath1={BackupPath1}\nStartBackup2={StartBackup2}\nBackupPath2={BackupPath2}",
            Encoding.UTF8);

        // Settings store the culture with an underscore, while CultureInfo expects a hyphen:
        // "zh_CN" becomes "zh-CN".
        Thread.CurrentThread.CurrentUICulture = new CultureInfo(Language.Replace('_', '-'));

        // This must run before any window is created, which is why it precedes MainFrm's
        // construction.
        Application.SetCompatibleTextRenderingDefault(false);
        Application.EnableVisualStyles();

        SystemParametersInfo(SPI_SETKEYBOARDCUES, 0, 1, 0);

        // MyCurrPath is set on MainFrm only when arguments were given.
        if (tmpstr != "")
        {
            Application.Run(new MainFrm
            {
                MyCurrPath = tmpstr,
                currLanguage = Language,
                MenuStatic = MenuStatic,
                ImageTip = ImageTip,
                StartBackup1 = StartBackup1,
                BackupPath1 = BackupPath1,
                StartBackup2 = StartBackup2,
                BackupPath2 = BackupPath2
            });
        }
        else
        {
            Application.Run(new MainFrm
            {
                currLanguage = Language,
                MenuStatic = MenuStatic,
                ImageTip = ImageTip,
                StartBackup1 = StartBackup1,
                BackupPath1 = BackupPath1,
                StartBackup2 = StartBackup2,
                BackupPath2 = BackupPath2
            });
        }
    }
}
