using System.Text;
using ChaseWord;

namespace ChaseWord.Tests;

/// <summary>The main editor control, hosted on a form as MainFrm hosts it, edited through its keys, mouse and public calls.</summary>
public class TextRichTests : IDisposable
{
    /// <summary>The control itself; the keyboard and mouse handlers are reached as a key press or drag reaches them.</summary>
    sealed class Editor : TextRich.TextRich
    {
        public void Type(string s)
        {
            foreach (char c in s) OnKeyPress(new KeyPressEventArgs(c == '\n' ? (char)13 : c));
        }

        public void Press(Keys keys)
        {
            Message m = default;
            ProcessCmdKey(ref m, keys);
        }

        public void Drag(Point from, Point to)
        {
            OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            OnMouseMove(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
            OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
        }
    }

    readonly Form form = new Form { Width = 640, Height = 420 };
    readonly Editor ed = new Editor { Dock = DockStyle.Fill };

    public TextRichTests()
    {
        form.Controls.Add(ed);
        form.Show();
        Application.DoEvents();
        ed.RegStr_Refresh(MainFrm.TitleFlag, MainFrm.MemoFlag, MainFrm.PicFlag);
        Load("");
    }

    public void Dispose() => form.Dispose();

    /// <summary>Opens a text the way MainFrm does: Initialize, a new buffer, CreateText.</summary>
    void Load(string text)
    {
        ed.Initialize();
        ed.Text = new StringBuilder(text);
        ed.CreateText();
    }

    string Content => ed.Text.ToString();

    void Select(int start, int end)
    {
        ed.selectStart = start;
        ed.selectEnd = end;
        ed.SelectString();
    }

    /// <summary>Runs an action that ends in a message box, closing the box once it is up.</summary>
    static void ClosingMessageBox(Action act)
    {
        using var timer = new System.Windows.Forms.Timer { Interval = 100 };
        timer.Tick += (s, e) =>
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.Close();
        };
        timer.Start();
        act();
    }

    [Fact]
    public void Typed_text_goes_in_at_the_caret_over_several_rows()
    {
        ed.Type("first line\nsecond line\nthird");
        Assert.Equal("first line\nsecond line\nthird\n", Content);
        Assert.Equal(("third", 23), ed.Line_GetCurrLine());
        int thirdRowY = ed.GetCurrPosition().Y;

        ed.Type("\b\b");
        Assert.Equal("first line\nsecond line\nthi\n", Content);

        ed.Press(Keys.Control | Keys.Home);
        Assert.Equal(("first line", 0), ed.Line_GetCurrLine());
        Assert.True(ed.GetCurrPosition().Y < thirdRowY);
        ed.Type(">");
        Assert.Equal(">first line\nsecond line\nthi\n", Content);
        Assert.True(ed.TextChange);

        // A word too long for the row right after opening brackets at the start of the text wraps.
        Load("((" + new string('a', 200));
        Assert.Equal("((" + new string('a', 200) + "\n", Content);
    }

    [Fact]
    public void A_mouse_drag_selects_a_row_and_Copy_puts_it_on_the_clipboard()
    {
        Load("first line\nsecond line\n");
        int y = ed.GetCurrPosition().Y - 5;
        ed.Drag(new Point(ed.MarginLeft - 5, y), new Point(ed.Width - 5, y));
        Assert.Equal("first line", ed.selectString);

        ed.Press(Keys.Control | Keys.C);
        Assert.Equal("first line", Clipboard.GetText());
    }

    [Fact]
    public void Cut_takes_the_selection_out_and_Paste_puts_the_clipboard_in_at_the_caret()
    {
        Load("alpha beta\n");
        Select(0, 6);
        Assert.Equal("alpha ", ed.selectString);
        ed.Cut();
        Assert.Equal("beta\n", Content);
        Assert.Equal("alpha ", Clipboard.GetText());

        ed.Press(Keys.End);
        ed.Paste();
        Assert.Equal("betaalpha \n", Content);

        // Windows line ends and tabs come in as the editor's own line breaks and spaces.
        Clipboard.SetText("x\r\ny\tz");
        ed.Press(Keys.Control | Keys.Home);
        ed.Paste();
        Assert.Equal("x\ny    zbetaalpha \n", Content);

        // A lone carriage return pasted after a summary line's level mark.
        Clipboard.SetText("sum_1\r");
        ed.Press(Keys.Control | Keys.End);
        ed.Paste();
        Assert.Equal("x\ny    zbetaalpha sum_1\r\n", Content);
    }

    [Fact]
    public void Undo_takes_back_each_edit_and_Redo_puts_it_again_until_a_new_edit()
    {
        Load("one\n");
        ed.Press(Keys.End);
        ed.Type(" two\n");
        Assert.Equal("one two\n\n", Content);

        ed.Press(Keys.Control | Keys.Z);
        Assert.Equal("one two\n", Content);
        for (int i = 0; i < 4; i++) ed.Undo();
        Assert.Equal("one\n", Content);
        Assert.False(ed.CanUndo);
        ed.Undo();
        Assert.Equal("one\n", Content);

        ed.Press(Keys.Control | Keys.Y);
        ed.Redo();
        Assert.Equal("one t\n", Content);

        // A new edit drops what was left to redo, and is the next one undone.
        ed.Press(Keys.Control | Keys.Home);
        ed.Type("!");
        Assert.Equal("!one t\n", Content);
        Assert.False(ed.CanRedo);
        ed.Redo();
        Assert.Equal("!one t\n", Content);
        ed.Undo();
        Assert.Equal("one t\n", Content);
    }

    [Fact]
    public void SelectAll_selects_the_whole_text_and_typing_then_replaces_it()
    {
        Load("first line\nsecond line\n");
        ed.Press(Keys.Control | Keys.A);
        Assert.Equal("first line\nsecond line", ed.selectString);

        ed.Type("X");
        Assert.Equal("X\n", Content);
        ed.Undo();
        ed.Undo();
        Assert.Equal("first line\nsecond line\n", Content);
    }

    [Fact]
    public void Find_selects_the_next_match_and_says_when_there_is_none()
    {
        Load("The cat sat.\nA Cat ran.\n");
        Assert.True(ed.Find("cat", true, false));
        Assert.Equal("cat", ed.selectString);
        Assert.Equal(4, ed.selectStart);
        Assert.Equal(7, ed.Scr_CurrIdx);

        // Matching case, there is no further "cat": the search fails and the selection is gone.
        Assert.False(ed.Find("cat", true, false));
        Assert.Equal("", ed.selectString);
        Assert.Equal(-1, ed.selectStart);

        Assert.True(ed.Find("cat", false, false));
        Assert.Equal(15, ed.selectStart);

        // Backwards, a match ending at the caret first, then the one before it; the caret goes to
        // the match start.
        Assert.True(ed.Find("CAT", false, true));
        Assert.Equal(15, ed.Scr_CurrIdx);
        Assert.True(ed.Find("CAT", false, true));
        Assert.Equal(4, ed.selectStart);
        Assert.Equal(4, ed.Scr_CurrIdx);
        Assert.False(ed.Find("dog", false, false));
    }

    [Fact]
    public void Replace_changes_the_found_word_and_ReplaceAll_every_one_with_one_undo_step()
    {
        Load("cat and cat and Cat\n");
        Assert.False(ed.Replace("cat", "dog", true));
        Assert.Equal("cat and cat and Cat\n", Content);

        Assert.True(ed.Find("cat", true, false));
        Assert.True(ed.Replace("cat", "dog", true));
        Assert.Equal("dog and cat and Cat\n", Content);
        Assert.Equal("", ed.selectString);
        ed.Undo();
        Assert.Equal("cat and cat and Cat\n", Content);

        // MainFrm passes "not match case"; false here keeps "Cat" out.
        ClosingMessageBox(() => ed.ReplaceAll("cat", "horse", false));
        Assert.Equal("horse and horse and Cat\n", Content);
        ed.Undo();
        Assert.Equal("cat and cat and Cat\n", Content);
        ed.Redo();
        Assert.Equal("horse and horse and Cat\n", Content);

        // A longer text on several lines: the last line is laid out as the first.
        Load("cat\ncat\ncat\n");
        ClosingMessageBox(() => ed.ReplaceAll("cat", "horse", false));
        var chars = (List<CharInfo>)typeof(TextRich.TextRich).GetField("Lst_CharInfo_Text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(ed);
        Assert.Equal(chars.GetRange(0, 5).Select(c => c.width), chars.GetRange(12, 5).Select(c => c.width));
    }

    [Fact]
    public void A_heading_line_is_shown_as_a_title_and_editing_it_flags_the_outline()
    {
        Load("#1 Chapter\nbody text\n");
        ed.Scr_CurrIdx = 5;
        int headingHeight = ed.GetCurrMaxHeight();
        ed.Scr_CurrIdx = 14;
        Assert.True(headingHeight > ed.GetCurrMaxHeight());

        // Backspace on a body line leaves the outline alone; on a heading it flags it.
        ed.Scr_CurrIdx = 20;
        ed.Type("\b");
        Assert.Equal("#1 Chapter\nbody tex\n", Content);
        Assert.False(ed.Text_Updata_Tree);

        ed.Scr_CurrIdx = 10;
        ed.Type("\b");
        Assert.Equal("#1 Chapte\nbody tex\n", Content);
        Assert.True(ed.Text_Updata_Tree);

        // Undoing an edit of the heading flags it too, as MainFrm's undo expects.
        ed.Text_Updata_Tree = false;
        ed.Undo();
        Assert.Equal("#1 Chapter\nbody tex\n", Content);
        Assert.True(ed.Text_Updata_Tree);
    }

    [Fact]
    public void RemoveString_takes_out_a_span_that_Undo_gives_back()
    {
        Load("text〔注1〕more\n");
        ed.RemoveString(4, 4);
        Assert.Equal("textmore\n", Content);
        ed.Undo();
        Assert.Equal("text〔注1〕more\n", Content);
    }

    [Fact]
    public void Without_a_selection_clipboard_text_or_write_access_nothing_changes()
    {
        Load("keep\n");
        Clipboard.SetText("old");
        ed.Copy();
        ed.Cut();
        Assert.Equal("old", Clipboard.GetText());
        Assert.Equal("keep\n", Content);

        Clipboard.Clear();
        ed.Paste();
        Assert.Equal("keep\n", Content);
        Assert.False(ed.CanUndo);

        ed.ReadOnly = true;
        ed.Type("x\b\n");
        ed.Press(Keys.Delete);
        Assert.Equal("keep\n", Content);
    }

    [Fact]
    public void Ctrl_End_puts_the_caret_after_the_last_character_whatever_the_pane_height()
    {
        // A heading at the top of the last screen and a wrapped plain line at its bottom: at some pane heights
        // the end was laid out one line short, and the caret stood before the last word (279-283 here).
        const string text = "#1 Alpha\nbANANa ANd AN Pear\n#1 Beta\ndog Pear egg\n#1 Gamma\ncherry pie\n#2 Sub\nsub body\n"
            + "#1 Delta\nlast line here\nAn ANT ANd BANANacherrycherrycherrysub bodysub body sub body sub body\n";
        var wrong = new List<int>();
        for (int height = 270; height <= 300; height++)
        {
            form.ClientSize = new Size(640, height);
            Load(text);
            ed.Press(Keys.Control | Keys.End);
            ed.Type("R");
            if (Content != text.Insert(text.Length - 1, "R")) wrong.Add(height);
        }
        Assert.Empty(wrong);
    }
}
