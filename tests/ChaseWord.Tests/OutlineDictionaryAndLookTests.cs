/*
 * Reuses the harness to run each test on a freshly written, encrypted document with three
 * headings, one note and one picture, shown in MainFrm, and drives its private handlers and menu
 * items by reflection. An optional watcher ticks every 20 ms beside the harness's 200 ms timer, so
 * a test can read or answer a dialog before the harness presses its first button; Answer feeds one
 * queued step to each new dialog. Tests that touch files beside the program run inside
 * StartupPathIn, so Global.ini and the Dictionary folder land in a temporary folder. Assertions
 * read MainFrm's static state, such as Cw, MyNodeList and DictIndex, after the handlers have run.
 */
using System.Text;
using ChaseWord;

using static ChaseWord.Tests.MainFrmHarness;

namespace ChaseWord.Tests;

/// <summary>
/// Dictionary, outline, layout, look, hot-key help and the status bar counts,
/// run through MainFrm's own handlers on a document with headings, notes and a picture.
/// </summary>
public class OutlineDictionaryAndLookTests
{
    /// <summary>
    /// A line starting with "#n " is a heading of level n, and the outline shows its text without
    /// that prefix. 〔注1〕 and 〔图1〕 are the markers that the note and picture entries written below
    /// refer to. The three newlines before the second chapter leave blank lines, which the look
    /// test clears.
    /// </summary>
    const string Body = "#1 第一章 开始\n天地〔注1〕玄黄。〔图1〕\n#2 第一节\n宇宙洪荒。\n\n\n#1 第二章 继续\n日月盈昃。";

    /// <summary>Writes the try document (headings, a note and a picture) and runs the steps on it.</summary>
    static List<string> WithDocument(Action<MainFrm, string> steps, Action<Form> watch = null, string env = "", string back = "")
    {
        // A new folder is made for each call, holds the document and is passed on as DocPath; the
        // finally deletes it once the form has been disposed.
        string dir = NewFolder();
        string doc = Path.Combine(dir, "试.ncwd");
        using (var bmp = new Bitmap(4, 4))
        using (var ms = new MemoryStream())
        {
            // The 4×4 PNG is stored as base64 in the picture entry "☆1※〔图1〕※…", which is tied to
            // the 〔图1〕 marker in the text.
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
            // Uses the same section layout as WriteDocument. env is appended to the note section
            // so a test can add a settings section after it, and back fills the background image
            // section.
            string plain = "当前光标位置:0\n" + Body + "\n<!♂∞§注释数据§∞♀/!>^〔注1〕第一条注释。" + env +
                           "\n<!♂∞§引用数据§∞♀/!>\n<!♂∞§图片数据§∞♀/!>☆1※〔图1〕※" + Convert.ToBase64String(ms.ToArray()) + "\n<!♂∞§背景图片数据§∞♀/!>" + back;
            // The document is encrypted with MainFrm.Default_Code, just as WriteDocument does it.
            File.WriteAllText(doc, Cw_AesDec.EncryptStringToBytes_Aes(plain, MainFrm.Default_Code), Encoding.UTF8);
        }
        // A fast watcher sees the dialogs before the harness answers them.
        var timer = new System.Windows.Forms.Timer { Interval = 20 };
        // The timer is only started when a watcher is given, but it is disposed in either case.
        if (watch != null)
        {
            // Only the topmost dialog is handed on, so a window is read once the box it opened is gone.
            timer.Tick += (s, e) => { if (Application.OpenForms.Cast<Form>().LastOrDefault(o => !(o is MainFrm) && o.Visible) is Form top) watch(top); };
            timer.Start();
        }
        try
        {
            // The form gets the document path and the settings it reads at start; dir becomes
            // MainFrm.DocPath inside WithMainFrm.
            return WithMainFrm(new MainFrm { MyCurrPath = doc, currLanguage = "zh-CN", MenuStatic = "1", ImageTip = "1" }, dir, f => steps(f, doc));
        }
        finally
        {
            timer.Dispose();
            Directory.Delete(dir, true);
        }
    }

    /// <summary>
    /// Finds a menu or status item by its field name and runs the same handler a user click would.
    /// </summary>
    static void Click(MainFrm f, string item) => ((ToolStripItem)Get(f, item)).PerformClick();

    /// <summary>The text of a message box that Mono shows.</summary>
    static string BoxText(Form o) => o.GetType().GetField("msgbox_text", Any)?.GetValue(o) as string;

    [Fact]
    public void Dictionary_looks_up_the_selected_characters()
    {
        // The Dictionary folder is looked up under Application.StartupPath, so it is redirected to
        // a temporary folder here.
        using var startup = StartupPathIn(NewFolder());
        string dictDir = Path.Combine(Application.StartupPath, "Dictionary");
        // made records whether this test created the folder, so the finally removes only what the
        // test created.
        bool made = !Directory.Exists(dictDir);
        Directory.CreateDirectory(dictDir);
        string dict = Path.Combine(dictDir, "cw_test_" + Guid.NewGuid().ToString("N") + ".txt");
        var seen = new List<string>();
        try
        {
            WithDocument((f, doc) =>
            {
                var text = (TextRich.TextRich)Get(f, "Text_Main");
                // The selection runs from at to at+2, which covers exactly the two characters 玄黄.
                int at = MainText(f).IndexOf("玄黄");
                // No dictionary file: the user is told so.
                text.selectStart = at; text.selectEnd = at + 2; text.SelectString();
                // isFocus 2 marks the main text as the active pane (3 is the notes pane, as
                // checked later); the dictionary command acts on that pane's selection.
                typeof(MainFrm).GetField("isFocus", Any).SetValue(f, 2);
                Click(f, "_m_Edit_Dict");
                // Each line of a dictionary file is a character, a space and its meaning, and "/\"
                // in a meaning becomes a line break: "玄 黑色/\深奥" is shown as "玄黑色\n深奥".
                File.WriteAllText(dict, "玄 黑色/\\深奥\r\n黄 黄色\r\n", Encoding.UTF8);
                Click(f, "_m_Edit_Dict");
                // Characters with no entry: the window opens empty (the code has no message for it).
                at = MainText(f).IndexOf("日月");
                // The old selection is cleared before the new one is set, so only 日月 is looked up.
                text.Clear_SelectString(false);
                text.selectStart = at; text.selectEnd = at + 2; text.SelectString();
                Click(f, "_m_Edit_Dict");
            }, o =>
            {
                // The watcher reads the window's sample text and closes the window itself, so the
                // harness never clicks in it.
                if (o is Dict_Form d)
                {
                    var r = (TextBase.TextBase)typeof(Dict_Form).GetField("rich_Sample", Any).GetValue(d);
                    seen.Add("Dict:" + r.Text.ToString().TrimEnd('\n'));
                    d.Close();
                }
                else if (BoxText(o) is string t && !seen.Contains("Box:" + t)) seen.Add("Box:" + t);
            });
        }
        finally
        {
            File.Delete(dict);
            if (made) Directory.Delete(dictDir, true);
        }
        // Expected: first the box for the missing file, then both looked-up characters each
        // followed by a separator line, and last an empty window for characters with no entry.
        Assert.Equal(new[] { "Box:ChaseWord_00100", "Dict:玄黑色\n深奥\n=======================\n黄黄色\n=======================", "Dict:" }, seen);
    }

    [Fact]
    public void Dictionary_window_opens_on_the_dictionary_last_chosen()
    {
        using var startup = StartupPathIn(NewFolder());
        string dictDir = Path.Combine(Application.StartupPath, "Dictionary");
        Directory.CreateDirectory(dictDir);
        // Both dictionaries have an entry for 玄, so the window opens whichever one is selected.
        File.WriteAllText(Path.Combine(dictDir, "甲.txt"), "玄 黑色\r\n", Encoding.UTF8);
        File.WriteAllText(Path.Combine(dictDir, "乙.txt"), "玄 深奥\r\n", Encoding.UTF8);
        var opened = new List<string>();
        string chosen = null;
        int edgeHit = 0;
        try
        {
            WithDocument((f, doc) =>
            {
                void LookUp()
                {
                    var text = Main(f);
                    int at = MainText(f).IndexOf("玄");
                    text.Clear_SelectString(false);
                    text.selectStart = at; text.selectEnd = at + 1; text.SelectString();
                    typeof(MainFrm).GetField("isFocus", Any).SetValue(f, 2);
                    Click(f, "_m_Edit_Dict");
                }
                LookUp();
                // The second lookup must open on the dictionary picked in the first window.
                LookUp();
                // The chosen dictionary removed: its index is past the list, so the first one opens.
                File.Delete(Path.Combine(dictDir, chosen + ".txt"));
                LookUp();
            }, o =>
            {
                if (o is Dict_Form d)
                {
                    // Each window is recorded as "index:name" of the dictionary it opened on.
                    opened.Add(d.cmb_Dict.SelectedIndex + ":" + d.cmb_Dict.SelectedItem);
                    if (chosen == null)
                    {
                        // The borderless window is sized from its edges: the left edge answers the hit test as such.
                        var edge = d.PointToScreen(new Point(2, d.ClientSize.Height / 2));
                        // 0x84 is WM_NCHITTEST. Its lParam packs screen coordinates with y in the
                        // high 16 bits and x in the low 16; the point lies 2 px inside the left
                        // edge at half height.
                        var hitTest = new object[] { Message.Create(d.Handle, 0x84, IntPtr.Zero, (IntPtr)((edge.Y << 16) | edge.X)) };
                        typeof(Dict_Form).GetMethod("WndProc", Any).Invoke(d, hitTest);
                        edgeHit = (int)((Message)hitTest[0]).Result;
                        // The file order in the list isn't fixed by this test, so the name at
                        // index 1 is read back instead of assumed.
                        d.cmb_Dict.SelectedIndex = 1;
                        chosen = d.cmb_Dict.SelectedItem.ToString();
                    }
                    d.Close();
                }
            });
        }
        finally
        {
            // DictIndex is static, so it is reset here; otherwise later dictionary tests would
            // open on the choice made here.
            MainFrm.DictIndex = -1;
        }
        // other is the dictionary at index 0, worked out from whichever name ended up at index 1.
        string other = chosen == "甲" ? "乙" : "甲";
        Assert.Equal(new[] { "0:" + other, "1:" + chosen, "0:" + other }, opened);
        Assert.Equal(10 /* HTLEFT */, edgeHit);
    }

    /// <summary>A key pressed in the main text with Alt held (Mono's own record of the keyboard says Alt is down).</summary>
    static void AltKey(MainFrm f, Keys key)
    {
        // Fetches the keyboard state table that Mono's platform driver keeps through private
        // fields.
        var driver = typeof(Control).Assembly.GetType("System.Windows.Forms.XplatUI").GetField("driver", Any).GetValue(null);
        var keyboard = driver.GetType().GetField("Keyboard", Any).GetValue(driver);
        var state = (byte[])keyboard.GetType().GetField("key_state_table", Any).GetValue(keyboard);
        // 0x12 is the virtual key code for Alt, and 0x80 is the down bit, as in a Windows key
        // state table. The finally clears it so later keys are not seen with Alt held.
        state[0x12] = 0x80;
        try
        {
            Call(f, "Text_Main_KeyDown", Main(f), new KeyEventArgs(key | Keys.Alt));
            Call(f, "Text_Main_KeyUp", Main(f), new KeyEventArgs(key | Keys.Alt));
        }
        finally
        {
            state[0x12] = 0;
        }
    }

    static TextRich.TextRich Main(MainFrm f) => (TextRich.TextRich)Get(f, "Text_Main");
    /// <summary>
    /// Returns the index just past the heading text, which is where a double-click or Enter on its
    /// row places the caret.
    /// </summary>
    static int HeadingEnd(MainFrm f, string heading) => MainText(f).IndexOf(heading) + heading.Length;

    [Fact]
    public void Outline_is_built_from_the_headings_and_moves_the_text()
    {
        WithDocument((f, doc) =>
        {
            var tree = (Control)Get(f, "Tree_View");
            void Key(Keys k) => Call(f, "Tree_View_PreviewKeyDown", tree, new PreviewKeyDownEventArgs(k));
            // The outline holds one node for each "#n" heading, in document order, with the prefix
            // stripped.
            Assert.Equal(new[] { "第一章 开始", "第一节", "第二章 继续" }, MainFrm.MyNodeList.Select(n => n.NodeText.Trim()).ToArray());

            // A click on the second row (the first chapter folded: 第二章) selects it; a double-click
            // on the first row, then End and Enter, put the caret at each heading.
            int top = (int)(MainFrm.Cw.Tree_Margin_Top * (float)Get(f, "scale")) + 2;
            // One row is the height of 字 in the tree font times Tree_LineSpace, rounded up, less
            // one. So top + row falls inside the second visible row, and top (the scaled top
            // margin plus 2 px) falls inside the first.
            int row = (int)Math.Ceiling(TextRenderer.MeasureText("字", MainFrm.Cw.TreeFont, new Size(9999, 9999), TextFormatFlags.NoPadding).Height * MainFrm.Cw.Tree_LineSpace) - 1;
            // With the first chapter folded, the second visible row is 第二章. That is why the third
            // node is the selected one.
            Call(f, "Tree_View_MouseClick", tree, new MouseEventArgs(MouseButtons.Left, 1, 30, top + row, 0));
            Assert.Equal(new[] { false, false, true }, MainFrm.MyNodeList.Select(n => n.NodeSelect).ToArray());
            Call(f, "Tree_View_MouseDoubleClick", tree, new MouseEventArgs(MouseButtons.Left, 2, 30, top, 0));
            Assert.Equal(HeadingEnd(f, "#1 第一章 开始"), Main(f).Scr_CurrIdx);
            // End selects the last row, and Enter moves the caret to the end of that heading.
            Key(Keys.End);
            Key(Keys.Return);
            Assert.Equal(HeadingEnd(f, "#1 第二章 继续"), Main(f).Scr_CurrIdx);
            // Alt+Left, then Alt+Right, in the text: back to the heading before, and on again.
            AltKey(f, Keys.Left);
            // Alt+Left moves back to the previous heading (the subsection) and selects its node.
            // The caret lands two characters in, just past "#2".
            Assert.True(MainFrm.MyNodeList[1].NodeSelect);
            Assert.Equal(MainText(f).IndexOf("#2 第一节") + 2, Main(f).Scr_CurrIdx);
            AltKey(f, Keys.Right);
            Assert.Equal(MainText(f).IndexOf("#1 第二章 继续") + 2, Main(f).Scr_CurrIdx);

            // Lines and expand toggle; tick boxes on, Home, Ctrl+Space ticks the first chapter's branch.
            bool line = MainFrm.Cw.IsTreeLineShow, expand = MainFrm.Cw.TreeNodeExpand;
            Click(f, "_m_View_ListLine");
            Click(f, "_m_View_ExpandList");
            Assert.Equal((!line, !expand), (MainFrm.Cw.IsTreeLineShow, MainFrm.Cw.TreeNodeExpand));
            Click(f, "_m_View_ShowHideListCheck");
            Assert.True(MainFrm.Cw.ShowCheck);
            // Home selects the first chapter, and Ctrl+Space ticks it together with its
            // subsection, but not the second chapter.
            Key(Keys.Home);
            Key(Keys.Control | Keys.Space);
            Assert.Equal(new[] { true, true, false }, MainFrm.MyNodeList.Select(n => n.NodeCheck).ToArray());

            // Level down (its question answered Yes) rewrites the heading digits; level up puts them back.
            Click(f, "_m_Edit_ListDown");
            Assert.StartsWith("#2 第一章 开始\n天地〔注1〕玄黄。〔图1〕\n#3 第一节\n", MainText(f));
            Click(f, "_m_Edit_ListUp");
            Assert.StartsWith("#1 第一章 开始\n天地〔注1〕玄黄。〔图1〕\n#2 第一节\n", MainText(f));

            // Copy, then cut, the section of the selected heading.
            Key(Keys.End);
            // End selects the last heading, so Ctrl+C copies its section from the heading to the
            // end of the text.
            Key(Keys.Control | Keys.C);
            Assert.Equal("#1 第二章 继续\n日月盈昃。", Clipboard.GetText().TrimEnd('\n'));
            Key(Keys.End);
            Click(f, "m_List_Cut");
            Assert.DoesNotContain("第二章", MainText(f));
            // The cut removes the section from the text and its node from the outline, which
            // leaves two nodes.
            Assert.Equal(2, MainFrm.MyNodeList.Count);
        });
    }

    [Fact]
    public void Outline_shows_the_headings_before_the_current_one_down_to_the_first()
    {
        WithDocument((f, doc) =>
        {
            Main(f).Scr_CurrIdx = MainText(f).IndexOf("日月");
            // The mouse-up handler rebuilds ShowNodeList from the caret position. With the caret
            // under the second chapter, it holds both chapters but not the subsection.
            Call(f, "Text_Main_MouseUp", Main(f), new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            Assert.Equal(new[] { "第一章 开始", "第二章 继续" }, MainFrm.ShowNodeList.Select(n => n.NodeText.Trim()).ToArray());
        });
    }

    [Fact]
    public void Layout_panes_show_and_hide_and_the_state_stays_in_the_document()
    {
        using var startup = StartupPathIn(NewFolder());
        string ini = Path.Combine(Application.StartupPath, "Global.ini");
        // The ini's earlier content, if there was any, is kept so the finally can restore it.
        string before = File.Exists(ini) ? File.ReadAllText(ini) : null;
        try
        {
            WithDocument((f, doc) =>
            {
                Click(f, "_m_View_ShowHideLIst");
                Click(f, "_m_View_ShowHideMemo");
                Click(f, "_m_View_ShowHideTitle");
                Click(f, "_m_View_ShowHideStatus");
                Assert.False(((Control)Get(f, "Tree_View")).Visible || ((Control)Get(f, "Text_Memo")).Visible || ((Control)Get(f, "Lab_Title")).Visible || ((Control)Get(f, "StripI_Main")).Visible);

                Click(f, "_m_View_ShowHideMenu");
                Assert.False(((Control)Get(f, "Main_Menu")).Visible);
                // The menu toggle writes to Global.ini at once, as MenuStatic=0 when hidden and
                // MenuStatic=1 when shown.
                Assert.Contains("MenuStatic=0\n", File.ReadAllText(ini));
                Click(f, "_m_View_ShowHideMenu");
                Assert.Contains("MenuStatic=1\n", File.ReadAllText(ini));

                // The notes pane is shown again so that it can be made the active pane.
                Click(f, "_m_View_ShowHideMemo");
                Click(f, "_m_View_Active_Memo");
                Assert.Equal(3, Get(f, "isFocus"));
                Click(f, "_m_View_ActiveMainRich");
                Assert.Equal(2, Get(f, "isFocus"));

                // Saved and opened again: the outline, title and status bar stay hidden, the notes shown.
                Call(f, "File_Save_New");
                Call(f, "File_Open", doc);
                Assert.Equal((false, true, false, false), (((Control)Get(f, "Tree_View")).Visible, ((Control)Get(f, "Text_Memo")).Visible, ((Control)Get(f, "Lab_Title")).Visible, ((Control)Get(f, "StripI_Main")).Visible));
            });
        }
        finally
        {
            if (before == null) File.Delete(ini); else File.WriteAllText(ini, before);
        }
    }

    [Fact]
    public void Hot_key_help_opens_its_window()
    {
        var opened = WithDocument((f, doc) => Click(f, "_m_Help_HotKey"));
        // Distinct lets the same window be reported more than once.
        Assert.Equal(new[] { nameof(Help_Form) }, opened.Distinct());
    }

    [Fact]
    public void Status_bar_counts_words_chapters_notes_and_the_current_chapter()
    {
        WithDocument((f, doc) =>
        {
            // The four status items are joined in a fixed order so one string compares all of
            // them.
            string Counts() => string.Join("|", new[] { "Strip_WordCount", "Strip_Capters", "Strip_Annotations", "Strip_CharOfCurrChapter" }.Select(n => ((ToolStripItem)Get(f, n)).Text));
            Assert.Equal("ChaseWord_0001134|ChaseWord_000123|ChaseWord_000151|ChaseWord_0001912", Counts());

            // Typing two characters in the first chapter.
            Main(f).Scr_CurrIdx = MainText(f).IndexOf("玄黄");
            bool go = true;
            // Insert places the characters at the caret inside the first chapter; go is passed by
            // reference as Insert requires.
            Main(f).Insert("苍苍", ref go);
            // The text was changed directly, so the key handlers are called to run the refresh a
            // typed key would.
            Call(f, "Text_Main_KeyDown", Main(f), new KeyEventArgs(Keys.A));
            Call(f, "Text_Main_KeyUp", Main(f), new KeyEventArgs(Keys.A));
            // The trailing numbers of the word count and current-chapter items go up by two
            // (…1134→…1136, …1912→…1914), while the chapter and note counts stay the same.
            Assert.Equal("ChaseWord_0001136|ChaseWord_000123|ChaseWord_000151|ChaseWord_0001914", Counts());
        });
    }

    static object Field(object o, string name) => o.GetType().GetField(name, Any).GetValue(o);

    /// <summary>Answers the next dialogs in turn: each step sets the dialog's values, then its OK is pressed.</summary>
    static Action<Form> Answer(Queue<Action<Form>> steps)
    {
        // The watcher sees the same top dialog on many ticks, and done makes sure each dialog uses
        // up at most one step.
        var done = new HashSet<Form>();
        return o =>
        {
            if (steps.Count == 0 || !done.Add(o)) return;
            steps.Dequeue()(o);
            // When a step closes the dialog or sets its result itself, no OK button is pressed.
            if (!o.Visible || o.DialogResult != DialogResult.None) return;
            // AcceptButton is used first. Failing that, the button labelled OK or carrying an OK
            // or Yes result is used.
            var ok = o.AcceptButton ?? o.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "OK" || b.DialogResult == DialogResult.OK || b.DialogResult == DialogResult.Yes);
            ok.PerformClick();
        };
    }

    /// <summary>A colour or font picked in the dialog that the system shows for ColorDialog/FontDialog.</summary>
    static Action<Form> Pick(Color c, float size = 0) => o =>
    {
        // The form Mono shows for a ColorDialog or FontDialog keeps that dialog in its owner
        // field. Values set there are the ones the caller reads after OK.
        var d = Field(o, "owner");
        if (d is ColorDialog cd) cd.Color = c;
        if (d is FontDialog fd) { fd.Font = new Font(FontFamily.GenericSerif, size); fd.Color = c; }
    };
    static Action<Form> Margins(int top, int left) => o => { ((NumericUpDown)Field(o, "num_Top")).Value = top; ((NumericUpDown)Field(o, "num_Left")).Value = left; };
    static Action<Form> Type(string value) => o => ((Input_Form)o).txt_Code.Text = value;

    [Fact]
    public void Look_settings_apply_and_survive_save_and_reopen()
    {
        // q is shared by Do, which fills it, and the Answer watcher, which empties it.
        var q = new Queue<Action<Form>>();
        float scale = 0;
        WithDocument((f, doc) =>
        {
            // scale is read so that the widths at the end can be compared as 222*scale and
            // 333*scale.
            scale = (float)Get(f, "scale");
            void Do(string item, params Action<Form>[] answers)
            {
                foreach (var a in answers) q.Enqueue(a);
                Click(f, item);
                // The dialogs are modal, so the click returns only once they are answered. An
                // empty queue shows that every expected dialog opened during that click.
                Assert.Empty(q);
            }
            Do("_m_Env_TitleFont", Pick(Color.Blue, 20));
            Do("_m_Env_TitleFontColor", Pick(Color.Red));

            // The outline pane is made active before its font, margin, width and background are
            // set.
            Click(f, "_m_View_ActiveList");
            Do("_m_Env_ListFont", Pick(Color.Blue, 24));
            Do("_m_Env_ListFontColor", Pick(Color.Green));
            Do("_m_Env_ListWord", Margins(7, 9));
            Do("_m_Env_ListWidth", Type("222"));
            // Not an image (the question closed unanswered): a colour.
            Do("_m_Env_ListBackImg", o => o.Close(), Pick(Color.Yellow));

            Click(f, "_m_View_Active_Memo");
            Do("_m_Env_MemoFont", Pick(Color.Blue, 22));
            Do("_m_Env_MemoFontColor", Pick(Color.Olive));
            Do("_m_Env_MemoWord", Margins(5, 6));
            Do("_m_Env_MemoWidth", Type("333"));

            // Edit_Form cancelled leaves the unsaved change marked.
            Assert.True(MainFrm.TextChange);
            Do("_m_Env_MainRichFont", o => o.Close());
            Assert.True(MainFrm.TextChange);

            // The main text through Edit_Form: a colour, and the note marker 注 changed to 批.
            Do("_m_Env_MainRichFont", o => { ((Edit_Form)o).EditColor = Color.Maroon; ((TextBox)Field(o, "txt_Memo")).Text = "批"; });
            Assert.Contains("天地〔批1〕玄黄", MainText(f));
            Assert.StartsWith("^〔批1〕第一条注释。", MemoText(f));
            Click(f, "_m_View_ActiveMainRich");
            Do("_m_Env_MainRichWord", Margins(11, 13));
            Do("_m_Env_MainRichBackImg", Pick(Color.Pink));
            // Combo index 3 is stored as Line_Height 3, as the check after reopening expects.
            Do("_m_Env_SplitLine", o => ((ComboBox)Field(o, "cmb_Line_Height")).SelectedIndex = 3);
            // Blank lines are removed, so the empty lines in Body disappear.
            Click(f, "_m_Env_MainRichClearSpaceLine");
            Assert.DoesNotContain("\n\n", MainText(f));

            // The document is saved and opened again to show that every setting survives in it.
            Call(f, "File_Save_New");
            Call(f, "File_Open", doc);
            var cw = MainFrm.Cw;
            Assert.Equal((20f, Color.Red.ToArgb()), (cw.Fnt_Title.Size, cw.Clr_Title.ToArgb()));
            Assert.Equal((24f, Color.Green.ToArgb(), 7, 9, 222), (cw.TreeFont.Size, cw.TreeFontColor.ToArgb(), (int)cw.Tree_Margin_Top, (int)cw.Tree_Margin_Left, cw.Tree_Width));
            Assert.Equal((false, Color.Yellow.ToArgb()), (cw.IsTreeBackimg, ((Control)Get(f, "Tree_View")).BackColor.ToArgb()));
            Assert.Equal((22f, Color.Olive.ToArgb(), 5, 6, 333), (cw.Fnt_Memo.Size, cw.Clr_Memo.ToArgb(), (int)cw.Memo_MarginTop, (int)cw.Memo_MarginLeft, cw.Memo_Width));
            Assert.Equal((Color.Maroon.ToArgb(), 11, 13, Color.Pink.ToArgb(), 3), (cw.Clr_Edit.ToArgb(), (int)cw.Text_MarginTop, (int)cw.Text_MarginLeft, cw.Clr_Edit_BackColor.ToArgb(), cw.Line_Height));
            // Widths are kept unscaled and multiplied by the display scale when shown; at a scale
            // of 1.25, 222 becomes 277 pixels.
            Assert.Equal(("批", (int)(222 * scale), (int)(333 * scale)), (MainFrm.MemoFlag, ((Control)Get(f, "Tree_View")).Width, ((Control)Get(f, "Panel_Memo")).Width));
            Assert.Contains("天地〔批1〕玄黄", MainText(f));
        }, Answer(q));
    }

    [Fact]
    public void Outline_background_image_kept_in_the_document_is_shown_on_opening()
    {
        string jpg;
        using (var bmp = new Bitmap(8, 8))
        using (var ms = new MemoryStream())
        {
            // An 8×8 JPEG stands for a picked image, so its size can be checked after opening.
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            jpg = Convert.ToBase64String(ms.ToArray());
        }
        // As Tree_View_BackImgSet stores a picked image: the flag in the settings, the picture by name.
        WithDocument((f, doc) =>
        {
            Assert.True(MainFrm.Cw.IsTreeBackimg);
            Assert.Equal(new Size(8, 8), ((Control)Get(f, "Tree_View")).BackgroundImage?.Size);
        }, env: "\n<!♂∞§文件环境变量设置§∞♀/!>\n目录背景是否是图像=True\n目录背景数据流=", back: "☆1※目录背景图像数据※" + jpg);
    }
}
