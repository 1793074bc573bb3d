/*
 * Checks that the string resource classes give the expected texts, including a file filter that
 * keeps its pattern, and that the value stays the same under a Japanese UI culture; two embedded
 * icons must load as Icon objects.
 */
using ChaseWord;
using System.Globalization;

namespace ChaseWord.Tests;

/// <summary>The hidden strings and icons load from the resources that the program embeds.</summary>
public class ResourceTests
{
    [Fact]
    public void String_classes_answer_their_keys_and_filters_keep_their_patterns()
    {
        Assert.Equal("ChaseWord_00042", _.ChaseWord_00042);
        Assert.Equal("ChaseWord_00060|*.ncwd", _.ChaseWord_00060);
        Assert.Equal("ChaseWord_00070", _ja.ChaseWord_00070);
        Assert.Equal("TreeView_Click", Lang.TreeView_Click);
        Assert.Equal("Front", G_Str.Front);
        Assert.Equal(_.ChaseWord_00007, BaseFunc.MessageInfo.MessageId00007);

        var before = CultureInfo.CurrentUICulture;
        try
        {
            // The Japanese culture must leave this value unchanged; the finally block puts back
            // the previous culture so later tests run under the one they started with.
            CultureInfo.CurrentUICulture = new CultureInfo("ja");
            Assert.Equal("ChaseWord_00042", _.ChaseWord_00042);
        }
        finally { CultureInfo.CurrentUICulture = before; }
    }

    [Fact]
    public void Icons_load_as_icons()
    {
        Assert.IsType<Icon>(ChaseWord.Properties.Resources.Dict);
        Assert.IsType<Icon>(ChaseWord.Properties.Resources.File_Export);
    }
}
