/*
 * Checks encoding detection on small files written to a temporary folder, and registration of the
 * .ncwd file type in a registry redirected into that folder. The static constructor sets the
 * redirection before any test touches the registry.
 */
using System.Text;
using ChaseWord;

namespace ChaseWord.Tests;

/// <summary>The helpers that opening a text file and starting the program rest on.</summary>
public class HelperTests
{
    /// <summary>
    /// A fresh folder for each run, so the registry starts with no .ncwd entry.
    /// </summary>
    private static readonly string Dir = Path.Combine(Path.GetTempPath(), "cw_helper_" + Guid.NewGuid().ToString("N"));

    static HelperTests()
    {
        // Mono keeps the registry in files; it reads these once, when the registry is first touched.
        Directory.CreateDirectory(Dir);
        // Environment variables must be set before the registry is first used; a static
        // constructor runs before any test in this class.
        Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Dir, "registry"));
        Environment.SetEnvironmentVariable("HOME", Dir);
    }

    private static Encoding Detect(byte[] bytes)
    {
        // Each call writes its own file, so tests never read each other's bytes.
        string file = Path.Combine(Dir, Guid.NewGuid().ToString("N") + ".txt");
        File.WriteAllBytes(file, bytes);
        return Cw_File_Encode.GetFileEncoding(file);
    }

    [Fact]
    public void Text_files_give_the_encoding_they_were_written_in()
    {
        const string zh = "#1 第一章\n正文，简体中文。";
        Encoding withBom = Detect(Encoding.UTF8.GetPreamble().Concat(Encoding.UTF8.GetBytes(zh)).ToArray());
        Encoding noBom = Detect(Encoding.UTF8.GetBytes(zh));
        Encoding gb = Detect(Encoding.GetEncoding("gb2312").GetBytes(zh));

        // 65001 is UTF-8; it is detected with or without a BOM.
        Assert.Equal(65001, withBom.CodePage);
        Assert.Equal(65001, noBom.CodePage);
        // The encoding returned for BOM-less text has no preamble either.
        Assert.Empty(noBom.GetPreamble());
        Assert.Equal(936, gb.CodePage);
        // Decoding the GB2312 bytes with the detected encoding gives back the original text.
        Assert.Equal(zh, gb.GetString(Encoding.GetEncoding("gb2312").GetBytes(zh)));
    }

    [Fact]
    public void Big5_and_Shift_jis_files_are_told_apart_from_gb2312()
    {
        Assert.Equal(950, Detect(Encoding.GetEncoding("big5").GetBytes("第一章，繁體中文的說明")).CodePage);
        Assert.Equal(932, Detect(Encoding.GetEncoding("shift_jis").GetBytes("第一章、日本語のテキスト")).CodePage);
    }

    [Fact]
    public void Ncwd_is_registered_once_registration_ran()
    {
        // Checked first, so the later True can only come from RegisterFileType.
        Assert.False(FileTypeRegister.FileTypeRegistered(".ncwd"));

        FileTypeRegister.RegisterFileType(new FileTypeRegInfo(".ncwd")
        {
            Description = _.ChaseWord_00001,
            ExePath = "/opt/cw/ChaseWord.exe",
            ExtendName = ".ncwd",
            IconPath = "/opt/cw/ChaseWord.exe"
        });

        Assert.True(FileTypeRegister.FileTypeRegistered(".ncwd"));
        // The registry is stored under the redirected path, not in the user's real home.
        Assert.True(Directory.Exists(Path.Combine(Dir, "registry")));
    }
}
