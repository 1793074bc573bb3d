using ChaseWord;

namespace ChaseWord.Tests;

/// <summary>
/// Each dialog that MainFrm opens, shown modally under the display, given what its caller sets
/// and read back as its caller reads it.
/// </summary>
public class DialogTests
{
    /// <summary>
    /// Shows the form modally and runs act once it is on screen; a failure in act closes the
    /// form and is thrown here.
    /// </summary>
    private static DialogResult Show(Form f, Action act)
    {
        Exception error = null;
        void OnVisible(object s, EventArgs e)
        {
            if (f.Visible)
            {
                f.VisibleChanged -= OnVisible;
                f.BeginInvoke(new Action(() =>
                {
                    try { act(); }
                    catch (Exception ex) { error = ex; f.DialogResult = DialogResult.Abort; }
                }));
            }
        }
        f.VisibleChanged += OnVisible;
        DialogResult result = f.ShowDialog();
        if (error != null) throw new Exception("in the dialog", error);
        return result;
    }

    /// <summary>Calls a form's own event handler, as a key press or click would.</summary>
    private static void Raise(Form f, string handler, EventArgs e) =>
        f.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(f, new object[] { null, e });

    private static T Find<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

    [Fact]
    public void Input_form_gives_the_entry_on_OK_and_nothing_on_a_later_cancel()
    {
        using var f = new Input_Form { Text = "ChaseWord_00036" };
        f.ipt_Lable.Text = "ChaseWord_00037";
        f.txt_Code.MaxLength = 3;
        f.txt_Code.Text = "250";

        Assert.Equal(DialogResult.OK, Show(f, () => { f.txt_Code.Text = "300"; Find<Button>(f, "btn_OK").PerformClick(); }));
        Assert.Equal("300", f.TextBoxValue);

        // Shown again as the password change does: a cancel must not hand back the first entry.
        f.txt_Code.Text = "";
        Assert.Equal(DialogResult.Cancel, Show(f, () => { f.txt_Code.Text = "300"; Find<Button>(f, "btn_Cancel").PerformClick(); }));
        Assert.Equal("", f.TextBoxValue);
    }

    [Fact]
    public void Set_form_hands_back_margins_within_their_bounds_and_spacing_on_OK_only()
    {
        using (var f = new Set_Form { top_Max = 30, left_Max = 30, Ctrl_Top = 12, Ctrl_Left = 12, Ctrl_Line = 1.5f, Ctrl_Word = 1.1f })
        {
            Assert.Equal(DialogResult.Cancel, Show(f, () => { Find<NumericUpDown>(f, "num_Top").Value = 20; Find<Button>(f, "btn_Cancel").PerformClick(); }));
            Assert.Equal((short)12, f.Ctrl_Top);
        }

        using var g = new Set_Form { top_Max = 30, left_Max = 30, Ctrl_Top = 12, Ctrl_Left = 12, Ctrl_Line = 1.5f, Ctrl_Word = 1.1f };
        g.Lable_Top.Text = "ChaseWord_00196 (0 - 30):";
        decimal max = 0;
        Assert.Equal(DialogResult.OK, Show(g, () =>
        {
            var top = Find<NumericUpDown>(g, "num_Top");
            max = top.Maximum;
            top.Value = max;
            Find<NumericUpDown>(g, "num_Left").Value = 0;
            Find<Button>(g, "btn_OK").PerformClick();
        }));
        Assert.Equal(30, max);
        Assert.Equal((short)30, g.Ctrl_Top);
        Assert.Equal((short)0, g.Ctrl_Left);
        Assert.Equal(1.5f, g.Ctrl_Line);
        Assert.Equal(1.1f, g.Ctrl_Word);
    }

    [Fact]
    public void Quote_form_edits_the_reference_list_and_a_cancel_leaves_the_callers_entries()
    {
        var book = new Cw_Quote("Name1", "Author1", "Press1");
        void Fill(Quote_Form q)
        {
            q.currQuote.Clear();
            q.isChange = false;
            q.Code = MainFrm.Default_Code;
            q.currQuote.Add(book);
        }
        void Edit(Quote_Form q, string button)
        {
            Find<ListBox>(q, "lst_Quote").SelectedIndex = 0;
            Find<TextBox>(q, "txt_Name").Text = "Name2";
            Find<Button>(q, "btn_Change").PerformClick();
            Find<TextBox>(q, "txt_Name").Text = "Name3";
            Find<TextBox>(q, "txt_Another").Text = "Author3";
            Find<Button>(q, "btn_Add").PerformClick();
            Find<Button>(q, button).PerformClick();
        }

        using (var f = new Quote_Form())
        {
            Fill(f);
            Assert.Equal(DialogResult.Cancel, Show(f, () => Edit(f, "btn_Cancel")));
        }
        Assert.Equal("Name1", book.Book_Name);

        using var g = new Quote_Form();
        Fill(g);
        Assert.Equal(DialogResult.OK, Show(g, () => Edit(g, "btn_OK")));
        Assert.True(g.isChange);
        Assert.Equal(new[] { "Name2，Author1，Press1", "Name3，Author3，Press1" },
            g.currQuote.Select(q => q.Book_Name + "，" + q.Book_Another + "，" + q.Book_ReleaseInfo));
        Assert.Equal("Name1", book.Book_Name);
    }

    [Theory]
    [InlineData("zh-CN", "【《Name2》，Author2，Press2】")]
    [InlineData("en", "[<Name2>, Author2, Press2]")]
    public void InsertRef_form_gives_the_chosen_reference_in_the_marks_of_the_language(string language, string expected)
    {
        InsertRef_Form Open()
        {
            var r = new InsertRef_Form { Height = 760, Width = 24 };
            r.list_RefInfo.Items.Clear();
            r.list_RefInfo.ItemHeight = r.list_RefInfo.Font.Height * 2 + 10;
            r.list_RefInfo.Items.Add("Name1，Author1，Press1");
            r.list_RefInfo.Items.Add("Name2，Author2，Press2");
            r.Width = 500;
            r.Location = new Point(10, 10);
            r.list_RefInfo.SelectedIndex = 0;
            r.info = language;
            return r;
        }

        using (var f = Open())
        {
            Assert.Equal(DialogResult.Cancel, Show(f, () => Raise(f, "List_RefInfo_KeyDown", new KeyEventArgs(Keys.Escape))));
        }

        using var g = Open();
        Assert.Equal(DialogResult.OK, Show(g, () =>
        {
            g.list_RefInfo.SelectedIndex = 1;
            Raise(g, "List_RefInfo_KeyDown", new KeyEventArgs(Keys.Enter));
        }));
        Assert.Equal(expected, g.info);
    }
}
