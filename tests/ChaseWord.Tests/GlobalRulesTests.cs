/*
 * Checks the rules beneath documents and settings: AES text round-trips only with the key it was
 * made with, Global.ini keys are read or given defaults, and colours convert to comma-separated
 * strings and back.
 */
using System.Security.Cryptography;
using ChaseWord;

namespace ChaseWord.Tests;

/// <summary>The rules of the first classes that the document and settings jobs rest on.</summary>
public class GlobalRulesTests
{
    [Fact]
    public void Aes_text_comes_back_with_its_key_and_not_with_another()
    {
        string text = "#1 第一章\r\n正文〔注1〕";
        string enc = Cw_AesDec.EncryptStringToBytes_Aes(text, "secret");

        Assert.NotEqual(text, enc);
        Assert.Equal(text, Cw_AesDec.DecryptStringFromBytes_Aes(enc, "secret"));
        // ThrowsAny accepts CryptographicException or any type derived from it.
        Assert.ThrowsAny<CryptographicException>(() => Cw_AesDec.DecryptStringFromBytes_Aes(enc, "wrong!"));
    }

    [Fact]
    public void Global_ini_keys_are_read_and_missing_ones_get_their_defaults()
    {
        string ini = "Language=ja\r\nMenuStatic=0\r\nImageTip=1\r\nStartBackup1=1\r\nBackupPath1=/tmp/a=b\r\nStartBackup2=0\r\nBackupPath2=/tmp/c\r\n";

        Assert.Equal("ja", Cw_Global.GetLanguage(ini));
        Assert.Equal("0", Cw_Global.GetMenuStatic(ini));
        Assert.Equal("1", Cw_Global.GetImageTipStatic(ini));
        Assert.Equal("1", Cw_Global.GetStartBackup1(ini));
        // Only the first '=' splits key from value, so a path containing '=' survives whole.
        Assert.Equal("/tmp/a=b", Cw_Global.GetBackupPath1(ini));
        Assert.Equal("0", Cw_Global.GetStartBackup2(ini));
        Assert.Equal("/tmp/c", Cw_Global.GetBackupPath2(ini));

        // When the key is missing, Language defaults to zh_CN, MenuStatic turns an unknown value
        // into "1", and the other getters return an empty string.
        Assert.Equal("zh_CN", Cw_Global.GetLanguage(""));
        Assert.Equal("1", Cw_Global.GetMenuStatic("MenuStatic=x"));
        Assert.Equal("", Cw_Global.GetImageTipStatic(""));
        // "2" is not taken as a switch value and gives an empty string.
        Assert.Equal("", Cw_Global.GetStartBackup1("StartBackup1=2"));
        Assert.Equal("", Cw_Global.GetBackupPath2(""));
    }

    [Fact]
    public void Colour_strings_round_trip_and_bad_text_gives_black()
    {
        Color c = Color.FromArgb(128, 10, 20, 30);
        // The order is alpha, red, green, blue.
        Assert.Equal("128,10,20,30", Cw_ColorTrans.CololrToString(c));
        Assert.Equal(c.ToArgb(), Cw_ColorTrans.StringToColor(Cw_ColorTrans.CololrToString(c)).ToArgb());
        // The RGB form drops alpha, so the round trip comes back opaque.
        Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), Cw_ColorTrans.StringToColorRGB(Cw_ColorTrans.RGBCololrToString(c)).ToArgb());
        // A string with the wrong number of parts gives opaque black.
        Assert.Equal(Color.Black.ToArgb(), Cw_ColorTrans.StringToColor("1,2").ToArgb());
    }
}
