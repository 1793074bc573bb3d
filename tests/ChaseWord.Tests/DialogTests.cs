/*
 * Tests the application's dialogs by building each form the way its caller does, showing it
 * modally through Show, and driving it from inside its own message loop. Show runs the test's
 * action once the form is visible and carries any failure back out after ShowDialog returns. Raise
 * and Find reach handlers and controls by name, through reflection and the control tree. Most
 * tests run a cancel path and then an OK path, and check the properties a caller reads back. The
 * Remark test writes shared MainFrm state and puts it back in a finally block.
 */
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
        // The action runs on this same thread inside ShowDialog's loop, so error is always set
        // before ShowDialog returns and is read here.
        Exception error = null;
        void OnVisible(object s, EventArgs e)
        {
            // VisibleChanged also fires when the form hides on closing, so the action must run
            // only on the change to visible.
            if (f.Visible)
            {
                // Unhooking first stops this action from running again if the same form is shown
                // later, as the Input test does with a second action.
                f.VisibleChanged -= OnVisible;
                // BeginInvoke queues the action until ShowDialog's loop is pumping, so clicks and
                // DialogResult changes close the dialog the normal way.
                f.BeginInvoke(new Action(() =>
                {
                    // Setting DialogResult to Abort ends the modal loop, so a failed assertion
                    // closes the dialog instead of leaving the test waiting on an open form.
                    try { act(); }
                    catch (Exception ex) { error = ex; f.DialogResult = DialogResult.Abort; }
                }));
            }
        }
        f.VisibleChanged += OnVisible;
        DialogResult result = f.ShowDialog();
        // The failure is wrapped so the assertion's own message and stack survive as the inner
        // exception.
        if (error != null) throw new Exception("in the dialog", error);
        return result;
    }

    /// <summary>Calls a form's own event handler, as a key press or click would.</summary>
    private static void Raise(Form f, string handler, EventArgs e) =>
        f.GetType().GetMethod(handler, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .Invoke(f, new object[] { null, e });

    /// <summary>
    /// Searches nested containers too and takes the first match; an unknown name throws instead of
    /// returning null.
    /// </summary>
    private static T Find<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true)[0];

    [Fact]
    public void Input_form_gives_the_entry_on_OK_and_nothing_on_a_later_cancel()
    {
        // The title and label text are set as a caller would set them, before showing.
        using var f = new Input_Form { Text = "ChaseWord_00036" };
        f.ipt_Lable.Text = "ChaseWord_00037";
        f.txt_Code.MaxLength = 3;
        f.txt_Code.Text = "250";

        // Return in the box presses OK, as the user does.
        Assert.Equal(DialogResult.OK, Show(f, () =>
        {
            f.txt_Code.Text = "300";
            // Form.ProcessDialogKey with Return clicks the form's accept button, which is how an
            // Enter in the box reaches OK.
            typeof(Form).GetMethod("ProcessDialogKey", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(f, new object[] { Keys.Return });
        }));
        Assert.Equal("300", f.TextBoxValue);

        // Shown again as the password change does: typing goes into the box again, and a cancel
        // must not hand back the first entry.
        f.txt_Code.Text = "";
        Assert.Equal(DialogResult.Cancel, Show(f, () =>
        {
            // On the second show, focus must be back in the entry box.
            Assert.Same(f.txt_Code, f.ActiveControl);
            f.txt_Code.Text = "300";
            Find<Button>(f, "btn_Cancel").PerformClick();
        }));
        // The box held "300" when Cancel was clicked, and "300" was the previous OK value, yet the
        // value read back must be empty.
        Assert.Equal("", f.TextBoxValue);
    }

    [Fact]
    public void Set_form_hands_back_margins_within_their_bounds_and_spacing_on_OK_only()
    {
        // top_Max and left_Max bound the spinners; the other values are what the caller hands in.
        using (var f = new Set_Form { top_Max = 30, left_Max = 30, Ctrl_Top = 12, Ctrl_Left = 12, Ctrl_Line = 1.5f, Ctrl_Word = 1.1f })
        {
            // The spinner is moved to 20 before Cancel, but Ctrl_Top must keep the 12 it was
            // given.
            Assert.Equal(DialogResult.Cancel, Show(f, () => { Find<NumericUpDown>(f, "num_Top").Value = 20; Find<Button>(f, "btn_Cancel").PerformClick(); }));
            Assert.Equal((short)12, f.Ctrl_Top);
        }

        using var g = new Set_Form { top_Max = 30, left_Max = 30, Ctrl_Top = 12, Ctrl_Left = 12, Ctrl_Line = 1.5f, Ctrl_Word = 1.1f };
        g.Lable_Top.Text = "ChaseWord_00196 (0 - 30):";
        decimal max = 0;
        Assert.Equal(DialogResult.OK, Show(g, () =>
        {
            var top = Find<NumericUpDown>(g, "num_Top");
            // Maximum is read while the form is shown, so it reflects top_Max as the form applies
            // it: 30 here.
            max = top.Maximum;
            top.Value = max;
            Find<NumericUpDown>(g, "num_Left").Value = 0;
            Find<Button>(g, "btn_OK").PerformClick();
        }));
        Assert.Equal(30, max);
        Assert.Equal((short)30, g.Ctrl_Top);
        Assert.Equal((short)0, g.Ctrl_Left);
        // Line and word spacing were never touched, so they must come back exactly as given.
        Assert.Equal(1.5f, g.Ctrl_Line);
        Assert.Equal(1.1f, g.Ctrl_Word);
    }

    [Fact]
    public void Quote_form_edits_the_reference_list_and_a_cancel_leaves_the_callers_entries()
    {
        // One caller-owned entry, used to check that editing in the form never alters it.
        var book = new Cw_Quote("Name1", "Author1", "Press1");
        // Resets the form's list and change flag and adds the caller's entry, as a caller fills
        // the dialog before showing it.
        void Fill(Quote_Form q)
        {
            q.currQuote.Clear();
            q.isChange = false;
            q.Code = MainFrm.Default_Code;
            q.currQuote.Add(book);
        }
        // Renames the first entry to Name2 with Change, then adds a new entry; the new one keeps
        // Press1 because the press box still holds the selected entry's text.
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
        // After a cancel, the caller's object still carries its first name.
        Assert.Equal("Name1", book.Book_Name);

        using var g = new Quote_Form();
        Fill(g);
        Assert.Equal(DialogResult.OK, Show(g, () => Edit(g, "btn_OK")));
        Assert.True(g.isChange);
        // Two entries are expected, joined with a full-width comma: the renamed entry and the
        // added entry.
        Assert.Equal(new[] { "Name2，Author1，Press1", "Name3，Author3，Press1" },
            g.currQuote.Select(q => q.Book_Name + "，" + q.Book_Another + "，" + q.Book_ReleaseInfo));
        // Even after OK, the caller's object keeps Name1, so the list entry the form edited is a
        // different object from book.
        Assert.Equal("Name1", book.Book_Name);
    }

    [Theory]
    [InlineData("zh-CN", "【《Name2》，Author2，Press2】")]
    [InlineData("en", "[<Name2>, Author2, Press2]")]
    public void InsertRef_form_gives_the_chosen_reference_in_the_marks_of_the_language(string language, string expected)
    {
        InsertRef_Form Open()
        {
            // ItemHeight is set to twice the font height plus 10, giving each entry room for two
            // lines.
            var r = new InsertRef_Form { Height = 760, Width = 24 };
            r.list_RefInfo.Items.Clear();
            r.list_RefInfo.ItemHeight = r.list_RefInfo.Font.Height * 2 + 10;
            r.list_RefInfo.Items.Add("Name1，Author1，Press1");
            r.list_RefInfo.Items.Add("Name2，Author2，Press2");
            r.Width = 500;
            r.Location = new Point(10, 10);
            r.list_RefInfo.SelectedIndex = 0;
            // info carries the language in; after OK it carries the formatted reference out.
            r.info = language;
            return r;
        }

        using (var f = Open())
        {
            // Escape in the list must close the dialog with Cancel.
            Assert.Equal(DialogResult.Cancel, Show(f, () => Raise(f, "List_RefInfo_KeyDown", new KeyEventArgs(Keys.Escape))));
        }

        using var g = Open();
        Assert.Equal(DialogResult.OK, Show(g, () =>
        {
            g.list_RefInfo.SelectedIndex = 1;
            // Enter on the second entry picks Name2; zh-CN wraps it as 【《…》，…】 and en as [<…>, …].
            Raise(g, "List_RefInfo_KeyDown", new KeyEventArgs(Keys.Enter));
        }));
        Assert.Equal(expected, g.info);
    }

    [Fact]
    public void Load_picture_gives_a_new_picture_its_file_data_and_a_turned_one_its_new_data()
    {
        // A real PNG file on disk, because inserting reads the picture's bytes from File_Name.
        string file = Path.Combine(Path.GetTempPath(), "dialogtests_pic.png");
        using (var bmp = new Bitmap(200, 120))
        {
            bmp.SetPixel(0, 0, Color.Red);
            bmp.Save(file, System.Drawing.Imaging.ImageFormat.Png);
        }

        // Inserting, as MainFrm.MenuHandlers.cs does (the form sized to the picture); the tip is turned off on the way.
        var insert = new Load_Picture { Size = new Size(200, 120), IsInsert = true, Pic_Data = "", isChange = false, imageTip = "1", File_Name = file };
        // Inserting: the form is sized to the 200 by 120 picture, with the tip turned on ("1").
        Assert.Equal(DialogResult.OK, Show(insert, () =>
        {
            // The picture keeps its room between the tip and the one row of buttons.
            var tip = Find<FlowLayoutPanel>(insert, "pnl_Tip");
            var buttons = Find<FlowLayoutPanel>(insert, "pnl_Button");
            // The client area must be at least as wide as the picture, and the gap between the tip
            // and button panels must be at least its 120-pixel height.
            Assert.True(insert.ClientSize.Width >= 200 && buttons.Top - tip.Bottom >= 120, insert.ClientSize + " " + tip.Bounds + " " + buttons.Bounds);
            // All buttons share one Top, so they sit in a single row.
            Assert.Single(buttons.Controls.Cast<Control>().Select(b => b.Top).Distinct());
            // Checking this box turns the tip off, so imageTip must come back as "0" instead of
            // the "1" it was given.
            Find<CheckBox>(insert, "chk_Tip").Checked = true;
            Find<Button>(insert, "btn_OK").PerformClick();
        }));
        Assert.True(insert.isChange);
        // Pic_Data must be the file's exact bytes in Base64.
        Assert.Equal(Convert.ToBase64String(File.ReadAllBytes(file)), insert.Pic_Data);
        Assert.Equal("0", insert.imageTip);
        insert.Dispose();
        File.Delete(file);

        // Viewing, as MainFrm.Renumber.cs does: OK without a change hands nothing back.
        Image Picture() => Image.FromStream(new MemoryStream(Convert.FromBase64String(insert.Pic_Data)));
        // Viewing: the picture decoded from the inserted data is handed in as the background, as a
        // caller would pass it.
        using (var view = new Load_Picture { IsInsert = false, BackgroundImage = Picture(), Pic_Data = "", isChange = false, File_Name = "", imageTip = "0" })
        {
            // OK with nothing changed closes with Cancel and leaves isChange false.
            Assert.Equal(DialogResult.Cancel, Show(view, () => Find<Button>(view, "btn_OK").PerformClick()));
            Assert.False(view.isChange);
        }

        // A JPEG, as a photo is, turned.
        using var jpeg = new MemoryStream();
        // A 4 by 2 JPEG, so a quarter turn is visible as a swap of width and height.
        using (var bmp = new Bitmap(4, 2)) bmp.Save(jpeg, System.Drawing.Imaging.ImageFormat.Jpeg);
        using var turn = new Load_Picture { IsInsert = false, BackgroundImage = Image.FromStream(new MemoryStream(jpeg.ToArray())), Pic_Data = "", isChange = false, File_Name = "", imageTip = "0" };
        Assert.Equal(DialogResult.OK, Show(turn, () =>
        {
            // Paints once before rotating, as would already have happened on screen.
            turn.Refresh();  // drawn first, as on screen
            Find<Button>(turn, "btn_Rotate").PerformClick();
            Find<Button>(turn, "btn_OK").PerformClick();
        }));
        Assert.True(turn.isChange);
        using var turned = Image.FromStream(new MemoryStream(Convert.FromBase64String(turn.Pic_Data)));
        // The 4 by 2 picture, turned a quarter turn, is decoded from Pic_Data as 2 by 4.
        Assert.Equal(new Size(2, 4), turned.Size);
    }

    [Fact]
    public void Edit_form_hands_back_every_value_it_was_given_with_the_users_changes()
    {
        Edit_Form Open()
        {
            var e = new Edit_Form
            {
                old_TitleStr = "#", old_MemoStr = "注", old_PicStr = "图",
                tabToSapce = 4, margin_Top = 36, margin_Left = 36, lineSpace = 1.5f, wordSpace = 1.1f
            };
            int k = 0;
            // Each property declared on Edit_Form gets a value set by its position k. For example,
            // k = 3 gives a font of size 9, or the colour (3, 6, 9), or byte 1. This way a value
            // that is dropped or swapped on the way back shows up.
            foreach (var p in typeof(Edit_Form).GetProperties().Where(p => p.DeclaringType == typeof(Edit_Form)))
            {
                k++;
                if (p.PropertyType == typeof(Font)) p.SetValue(e, new Font(FontFamily.GenericSansSerif, 6 + k));
                else if (p.PropertyType == typeof(Color)) p.SetValue(e, Color.FromArgb(255, k, 2 * k, 3 * k));
                else if (p.PropertyType == typeof(byte)) p.SetValue(e, (byte)(k % 2));
            }
            return e;
        }
        // Snapshot of every property declared on Edit_Form, by name.
        Dictionary<string, object> Values(Edit_Form e) =>
            typeof(Edit_Form).GetProperties().Where(p => p.DeclaringType == typeof(Edit_Form)).ToDictionary(p => p.Name, p => p.GetValue(e));

        using (var f = Open())
        {
            Assert.Equal(DialogResult.Cancel, Show(f, () => Find<Button>(f, "btn_Cancel").PerformClick()));
        }

        using var g = Open();
        var before = Values(g);
        // Guards the count, so a property added or removed changes this test.
        Assert.Equal(60, before.Count);
        Assert.Equal(DialogResult.OK, Show(g, () =>
        {
            Find<ListBox>(g, "lst_Item").SelectedIndex = 3;
            Find<ComboBox>(g, "cmb_Align").SelectedIndex = 2;
            // Setting SelectedIndex in code does not raise SelectionChangeCommitted, so the
            // handler is called directly.
            Raise(g, "Cmb_Align_SelectionChangeCommitted", EventArgs.Empty);
            Find<CheckBox>(g, "chk_AlgLine").Checked = true;
            Find<TextBox>(g, "txt_Title").Text = "";
            Find<TextBox>(g, "txt_Memo").Text = "M";
            Find<NumericUpDown>(g, "num_Tab").Value = 8;
            Find<Button>(g, "btn_OK").PerformClick();
        }));
        var after = Values(g);
        // The only values the user's edits may change: alignment 2 for item 3, the line option,
        // the note mark and the tab width. The emptied title must leave old_TitleStr at "#".
        var changed = new Dictionary<string, object>
        {
            ["LeverIsMiddle_03"] = (byte)2, ["Alg_Line"] = (byte)1, ["old_MemoStr"] = "M", ["tabToSapce"] = 8
        };
        // Every other property must come back exactly as it was given.
        foreach (var name in before.Keys)
            Assert.Equal(changed.TryGetValue(name, out var v) ? v : before[name], after[name]);
    }

    [Fact]
    public void Remark_form_writes_the_tooltip_style_into_the_settings_on_OK_only()
    {
        var cw = MainFrm.Cw;
        // Shared settings are saved here and restored in finally, so other tests see them
        // unchanged.
        var (font, color, change) = (cw.Remark_Title_Font, cw.Remark_Text_Color, MainFrm.TextChange);
        var picked = new Font(FontFamily.GenericSerif, 20f, FontStyle.Italic);
        // What the font and colour dialogs would hand back.
        void Pick(Form f)
        {
            var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            // Writes the private fields the font and colour pickers would fill, without opening
            // those dialogs.
            typeof(RemarkForm_Set).GetField("titleFont", flags).SetValue(f, picked);
            typeof(RemarkForm_Set).GetField("textColor", flags).SetValue(f, Color.Green);
        }
        try
        {
            MainFrm.TextChange = false;
            using (var f = new RemarkForm_Set())
            {
                Assert.Equal(DialogResult.Cancel, Show(f, () => { Pick(f); Find<Button>(f, "btn_Cancel").PerformClick(); }));
            }
            // After a cancel, the very same font object stays in the settings, and the
            // text-changed flag stays clear.
            Assert.Same(font, cw.Remark_Title_Font);
            Assert.False(MainFrm.TextChange);

            using (var g = new RemarkForm_Set())
            {
                Assert.Equal(DialogResult.OK, Show(g, () => { Pick(g); Find<Button>(g, "btn_OK").PerformClick(); }));
            }
            Assert.Same(picked, cw.Remark_Title_Font);
            // Colours are compared by ARGB, because Color equality also compares the colour's
            // name, and a named Green differs from one built from numbers.
            Assert.Equal(Color.Green.ToArgb(), cw.Remark_Text_Color.ToArgb());
            Assert.True(MainFrm.TextChange);
        }
        finally
        {
            (cw.Remark_Title_Font, cw.Remark_Text_Color, MainFrm.TextChange) = (font, color, change);
        }
    }

    [Fact]
    public void Help_form_lists_each_hot_key_with_its_text()
    {
        using var f = new Help_Form();
        string[][] rows = null;
        Assert.Equal(DialogResult.OK, Show(f, () =>
        {
            // The rows are read while the form is shown, after it has filled its list.
            rows = Find<ListView>(f, "lv_HotKey").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray()).ToArray();
            Find<Button>(f, "btn_OK").PerformClick();
        }));
        Assert.Equal(Help_Form.HotKeys, rows.Select(r => r[0]));
        // The second column is numbered from 1 with two digits: HotKey_01, HotKey_02 and on.
        Assert.Equal(Enumerable.Range(1, rows.Length).Select(i => "HotKey_" + i.ToString("00")), rows.Select(r => r[1]));
    }

    [Fact]
    public void ShowTip_form_measures_the_height_of_its_note_and_shows_it()
    {
        int Measure(ShowTip_Form t, string memo)
        {
            // The height is reset to 700 before each measurement, because TryShow's result is
            // checked against it.
            t.Height = 700;
            t.text = "〔注1〕\n" + memo;
            return t.TryShow();
        }

        using var tip = new ShowTip_Form { Width = 350 };
        int one = Measure(tip, "x");
        int three = Measure(tip, "x\ny\nz");
        int endless = Measure(tip, string.Join("\n", Enumerable.Repeat("x", 200)));
        // One line of note must measure at least 1 and less than three lines; 200 lines return
        // exactly the 700 set before measuring.
        Assert.InRange(one, 1, three - 1);
        Assert.Equal(700, endless);

        // Measuring again loads the three-line note back into the form before it is shown.
        Measure(tip, "x\ny\nz");
        tip.Location = new Point(10, 10);
        tip.Width = 350;
        tip.Height = three;
        tip.ShowTip.Initialize();
        tip.Show();
        // Processes pending messages so the shown form lays out and fills its text.
        Application.DoEvents();
        // The shown text must end with a newline after the last line.
        Assert.Equal("〔注1〕\nx\ny\nz\n", tip.ShowTip.Text.ToString());
        Assert.Equal(three, tip.Height);
    }

    [Fact]
    public void Memo_form_edits_the_note_in_the_notes_control_and_puts_in_a_reference()
    {
        Memo_Form Open(string text)
        {
            // The caller hands in the note name, language, existing note text and one reference to
            // insert.
            var m = new Memo_Form { memo_Text = "^〔注1〕old note\n", currLanguage = "zh-CN", Text = "ChaseWord_00046", text = text, lab_MemoName = "〔注1〕" };
            m.list.Clear();
            m.list.Add("Name1，Author1，Press1");
            return m;
        }

        using (var f = Open("old note\n"))
        {
            string name = null;
            // The label is read while the form is shown.
            Assert.Equal(DialogResult.Cancel, Show(f, () => { name = Find<Label>(f, "lab_Name").Text; Find<Button>(f, "btn_Cancel").PerformClick(); }));
            Assert.Equal("〔注1〕", name);
            // Cancel must leave the note control holding the text it was given; TrimEnd drops its
            // trailing newline.
            Assert.Equal("old note", f.Text_Memo.Text.ToString().TrimEnd());
        }

        using var g = Open("\n");
        Assert.Equal(DialogResult.OK, Show(g, () =>
        {
            // With an empty note and one reference, inserting must place that reference in the
            // zh-CN marks.
            Find<Button>(g, "btn_InsertRef").PerformClick();
            Find<Button>(g, "btn_OK").PerformClick();
        }));
        Assert.Equal("【《Name1》，Author1，Press1】", g.Text_Memo.Text.ToString().TrimEnd());
    }
}
