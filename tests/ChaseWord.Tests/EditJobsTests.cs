/*
 * Runs the editing jobs of MainFrm (clipboard, undo, find and replace, notes, pictures and
 * references) on a fresh document that each Run writes, encrypted with MainFrm.Default_Code and
 * passed to the form in MyCurrPath. While the steps run, a timer walks the visible forms other
 * than the main one, tip windows and forms tagged "wait". It hands each of these to the test's
 * answer callback and then presses its Yes/OK button, or closes it, if it is still open. Steps
 * reach controls and private handlers through the harness Get and Call and through reflection, and
 * compare MainText and MemoText with expected strings. Run returns a "Type: text" line for each
 * form it saw, on every tick it saw it.
 */
using System.Reflection;
using System.Text;
using ChaseWord;

using static ChaseWord.Tests.MainFrmHarness;

namespace ChaseWord.Tests;

/// <summary>
/// Clipboard, find and replace, notes, pictures and references, run on MainFrm
/// as Program hands it a document that holds headings, notes, a reference and a picture.
/// </summary>
public class EditJobsTests
{
    /// <summary>
    /// Headings at two levels, note markers 〔注1〕 and 〔注2〕, picture marker 〔图1〕, and the words apple
    /// Apple apple for the case tests. Each note marker pairs with a ^〔注n〕 line in Notes.
    /// </summary>
    const string Body = "#1 第一章 开始\n正文一〔注1〕，插图〔图1〕。\n#2 第一节\n正文二〔注2〕，apple Apple apple。\n#1 第二章\n正文三。\n尾声。";
    const string Notes = "^〔注1〕第一条注释。\n^〔注2〕第二条注释。";

    /// <summary>A 4×3 PNG, the picture of the document and the file that Edit_Pic inserts.</summary>
    static string PngBase64()
    {
        using var bmp = new Bitmap(4, 3);
        using var ms = new MemoryStream();
        bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
        return Convert.ToBase64String(ms.ToArray());
    }

    static void WriteTryDocument(string path, string text, string memo)
    {
        // Besides the notes, the reference section holds one entry whose fields are split by
        // [#~#], and the picture section holds number 1, the marker name and the PNG data, split
        // by ※.
        string plain = "当前光标位置:0\n" + text + "\n<!♂∞§注释数据§∞♀/!>" + memo +
                       "\n<!♂∞§引用数据§∞♀/!>[#*#]书名一[#~#]作者一[#~#]出版社一" +
                       "\n<!♂∞§图片数据§∞♀/!>☆1※〔图1〕※" + PngBase64() + "\n<!♂∞§背景图片数据§∞♀/!>";
        File.WriteAllText(path, Cw_AesDec.EncryptStringToBytes_Aes(plain, MainFrm.Default_Code), Encoding.UTF8);
    }

    /// <summary>The text of a Mono message box, or the form's title for other forms.</summary>
    static string Said(Form o) =>
        o.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(o) as string ?? o.Text;

    static void Click(Form o, DialogResult r) => o.Controls.OfType<Button>().First(b => b.DialogResult == r).PerformClick();

    /// <summary>
    /// Opens the try document in a shown MainFrm and runs the steps; each dialog that opens is handed
    /// to answer, or else answered with its Yes/OK button. Returns "FormType: text" of each.
    /// </summary>
    static List<string> Run(Action<MainFrm> steps, Action<Form> answer = null, string text = Body, string memo = Notes)
    {
        string dir = NewFolder();
        // Only Backup is created. The document sits in the folder itself, and Sort writes its copy
        // into Backup.
        Directory.CreateDirectory(Path.Combine(dir, "Backup"));
        string doc = Path.Combine(dir, "试用.ncwd");
        WriteTryDocument(doc, text, memo);
        var seen = new List<string>();
        var f = new MainFrm { MyCurrPath = doc, currLanguage = "zh-CN", MenuStatic = "1", ImageTip = "1" };
        var timer = new System.Windows.Forms.Timer { Interval = 150 };
        timer.Tick += (s, e) =>
        {
            // The open forms are copied into a list because answering a form closes it, which
            // changes Application.OpenForms during the loop. A form that stays open is handled
            // again on every tick.
            foreach (Form o in Application.OpenForms.Cast<Form>().ToList())
            {
                // Tip windows and forms tagged "wait" are skipped, so a test can hold a form open
                // while it works another dialog opened from it.
                if (o == f || !o.Visible || o is ShowTip_Form || o.Tag as string == "wait") continue;
                seen.Add(o.GetType().Name + ": " + Said(o));
                answer?.Invoke(o);
                // The test's answer runs first. A file dialog (DialogForm), or a form the answer
                // has just tagged "wait", is not pressed here. Any other form still open gets its
                // Yes or OK button, else a button titled Yes, and is otherwise closed.
                if (o.Visible && !o.IsDisposed && o.Tag as string != "wait" && o.GetType().Name != "DialogForm")
                {
                    var yes = o.Controls.OfType<Button>().FirstOrDefault(b => b.DialogResult == DialogResult.Yes || b.DialogResult == DialogResult.OK)
                              ?? o.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Yes");
                    if (yes != null) yes.PerformClick(); else o.Close();
                }
            }
        };
        timer.Start();
        try
        {
            f.Show();
            Application.DoEvents();
            MainFrm.DocPath = dir + Path.DirectorySeparatorChar;
            steps(f);
            // The form is closed while the timer is still running, so any dialog the close raises
            // is answered before disposal.
            f.Close();
        }
        finally
        {
            timer.Dispose();
            f.Dispose();
            Directory.Delete(dir, true);
        }
        return seen;
    }

    static TextRich.TextRich Main(MainFrm f) => (TextRich.TextRich)Get(f, "Text_Main");
    static TextBase.TextBase MemoPane(MainFrm f) => (TextBase.TextBase)Get(f, "Text_Memo");
    static void Item(MainFrm f, string name) => ((ToolStripItem)Get(f, name)).PerformClick();

    /// <summary>Puts the caret at index of the main text as a click there does.</summary>
    static void CaretAt(MainFrm f, int index)
    {
        // The selection is cleared and the caret moved before MainFrm's click handler runs, so the
        // form updates as it does after a real click at that index.
        var t = Main(f);
        t.Clear_SelectString(true);
        t.Scr_CurrIdx = index;
        t.Line_MoveTo_Idx(index);
        Call(f, "Text_Main_MouseClick", t, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
    }

    static bool Key(Control c, Keys keys)
    {
        // ProcessCmdKey is protected, so it is called through reflection with an empty Message.
        // The result tells whether the control handled the shortcut.
        var m = new Message();
        return (bool)c.GetType().GetMethod("ProcessCmdKey", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { m, keys });
    }

    [Fact]
    public void Clipboard_undo_and_select_all_from_the_menus_and_keys()
    {
        Run(f =>
        {
            var t = Main(f);
            string all = MainText(f).TrimEnd('\n');
            Item(f, "m_SelectAll");
            Assert.Equal(all, t.selectString);
            Item(f, "m_Copy");
            Assert.Equal(all, Clipboard.GetText());

            CaretAt(f, 0);
            Assert.True(t.Find("正文三", false, false));
            Key(t, Keys.Control | Keys.C);
            Assert.Equal("正文三", Clipboard.GetText());
            // Pasting at the end gives "尾声。正文三", and undo, redo and Ctrl+Z then switch the text
            // back and forth.
            CaretAt(f, all.Length);
            Item(f, "m_Paste");
            Assert.EndsWith("尾声。正文三", MainText(f).TrimEnd('\n'));
            Item(f, "m_RichText_Undo");
            Assert.Equal(all, MainText(f).TrimEnd('\n'));
            Item(f, "m_RichText_Redo");
            Assert.EndsWith("尾声。正文三", MainText(f).TrimEnd('\n'));
            Key(t, Keys.Control | Keys.Z);
            Assert.Equal(all, MainText(f).TrimEnd('\n'));

            CaretAt(f, 0);
            Assert.True(t.Find("正文三", false, false));
            // Cutting the found 正文三 leaves only the full stop on that line.
            Item(f, "m_Cut");
            Assert.EndsWith("#1 第二章\n。\n尾声。", MainText(f).TrimEnd('\n'));
            Assert.Equal("正文三", Clipboard.GetText());

            Key(t, Keys.Control | Keys.A);
            Assert.Equal(MainText(f).TrimEnd('\n'), t.selectString);

            Item(f, "m_Memo_SelectAll");
            Item(f, "m_Memo_Copy");
            Assert.Equal(Notes, Clipboard.GetText().TrimEnd('\n'));
            MemoPane(f).Clear_SelectString(true);
            Key(MemoPane(f), Keys.Control | Keys.A);
            Assert.Equal(Notes, MemoPane(f).selectString.TrimEnd('\n'));
        });
    }

    static void Set(object o, string field, object value) => o.GetType().GetField(field, Any).SetValue(o, value);
    static T Field<T>(object o, string field) => (T)o.GetType().GetField(field, Any).GetValue(o);
    /// <summary>
    /// Gives the index of s in the main text plus offset; for example, At(f, "〔注1〕", 1) puts the
    /// caret inside that marker. A missing s gives -1 + offset.
    /// </summary>
    static int At(MainFrm f, string s, int offset = 0) => MainText(f).IndexOf(s) + offset;

    [Fact]
    public void Find_next_replace_and_replace_all()
    {
        Run(f =>
        {
            var t = Main(f);
            CaretAt(f, 0);
            Item(f, "m_FindReplace");
            Assert.True(((Panel)Get(f, "Panel_FindAndReplace")).Visible);
            ((TextBox)Get(f, "txt_Find")).Text = "apple";
            ((Button)Get(f, "btn_Next")).PerformClick();
            Assert.Equal("apple", t.selectString);
            // With the caret at 0, the first match is the lower-case apple after 〔注2〕.
            Assert.Equal(At(f, "apple"), t.selectStart);
            ((TextBox)Get(f, "txt_Replace")).Text = "pear";
            ((Button)Get(f, "btn_Replace")).PerformClick();
            Assert.Contains("正文二〔注2〕，pear Apple apple。", MainText(f));
            ((Button)Get(f, "btn_ReplaceAll")).PerformClick();
            // Without match case, Replace All also takes Apple, which leaves three pear.
            Assert.Contains("正文二〔注2〕，pear pear pear。", MainText(f));

            // Match case: pear and PEAR differ, so they can be found and replaced; pear and pear can't.
            ((CheckBox)Get(f, "chkMatchCase")).Checked = true;
            ((TextBox)Get(f, "txt_Find")).Text = "pear";
            ((TextBox)Get(f, "txt_Replace")).Text = "pear";
            Assert.False(((Button)Get(f, "btn_Next")).Enabled);
            ((TextBox)Get(f, "txt_Replace")).Text = "PEAR";
            Assert.True(((Button)Get(f, "btn_Replace")).Enabled);
            ((Button)Get(f, "btn_ReplaceAll")).PerformClick();
            Assert.Contains("正文二〔注2〕，PEAR PEAR PEAR。", MainText(f));
        });
    }

    [Fact]
    public void Notes_insert_edit_show_jump_back_and_sort()
    {
        string preview = null;
        Run(f =>
        {
            var t = Main(f);
            var memo = MemoPane(f);
            // A new note at the end of the last line.
            CaretAt(f, At(f, "正文三。", 3));
            // Offset 3 puts the caret after 正文三 and before its full stop, so the new marker lands
            // there as 〔注3〕, the next free number.
            Item(f, "_m_Edit_Memo");
            Assert.Contains("正文三〔注3〕。", MainText(f));
            Assert.Contains("^〔注3〕〔注2〕第三条注释", MemoText(f));
            // preview is the note-2 text that QuoteList_Form showed once its second entry was
            // selected.
            Assert.Equal("〔注2〕\n第二条注释。", preview);

            // The existing note 1 edited.
            CaretAt(f, At(f, "〔注1〕", 1));
            Item(f, "_m_Edit_Memo");
            Assert.Contains("^〔注1〕改过的注释", MemoText(f));

            // The caret on note 2 shows it and moves the notes pane to it.
            CaretAt(f, At(f, "〔注2〕", 1));
            // Updating for the mouse shows the note in the tip window and selects its ^ line in
            // the notes pane.
            Call(f, "Text_Main_Updata", "Mouse");
            var tip = (ShowTip_Form)Get(f, "showTip");
            Assert.True(tip.Visible);
            Assert.Equal("〔注2〕\n第二条注释。", tip.text);
            Assert.Equal("^〔注2〕", memo.selectString);

            // Enter in the notes pane on note 1 jumps back to its marker.
            memo.Clear_SelectString(true);
            // Offset 3 puts the caret just past ^〔注 on note 1's line.
            memo.Scr_CurrIdx = MemoText(f).IndexOf("^〔注1〕") + 3;
            Call(f, "Text_Memo_KeyUp", memo, new KeyEventArgs(Keys.Enter));
            Assert.Equal("〔注1〕", t.selectString);
            Assert.Equal(At(f, "〔注1〕"), t.selectStart);
            // Return, Space and letters typed in the pane leave the notes as they are.
            string notes = MemoText(f);
            // The three keys are Return, Space and Q, each sent to the pane's OnKeyPress.
            foreach (char c in "\r Q") memo.GetType().GetMethod("OnKeyPress", Any).Invoke(memo, new object[] { new KeyPressEventArgs(c) });
            Assert.Equal(notes, MemoText(f));
            memo.Scr_CurrIdx = MemoText(f).IndexOf("^〔注3〕") + 3;
            Call(f, "Text_Memo_MouseDoubleClick", memo, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.Equal("〔注3〕", t.selectString);

            // A note inserted before note 1 takes number 4; Sort numbers them in order again.
            CaretAt(f, At(f, "正文一", 1));
            // A double-click in the main text inserts a note at the caret; between 正 and 文 it
            // takes 〔注4〕.
            Call(f, "Text_Main_MouseDoubleClick", t, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
            Assert.Contains("正〔注4〕文一〔注1〕", MainText(f));
            // Sort leaves one copy in Backup, named ChaseWord_00021 plus the document name. It
            // then renumbers the notes by position: old notes 4, 1, 2 and 3 become 1, 2, 3 and 4,
            // and the 〔注2〕 quoted inside old note 3 follows to 〔注3〕.
            Item(f, "_m_Edit_Sort");
            Assert.Single(Directory.GetFiles(MainFrm.DocPath + "Backup", "ChaseWord_00021试用-*.ncwd"));
            Assert.Contains("正〔注1〕文一〔注2〕", MainText(f));
            Assert.Contains("正文二〔注3〕", MainText(f));
            Assert.Contains("正文三〔注4〕", MainText(f));
            Assert.StartsWith("^〔注1〕第四条注释\n^〔注2〕改过的注释\n^〔注3〕第二条注释。\n^〔注4〕〔注3〕第三条注释", MemoText(f));

            // The last note edited ends the notes with one line break.
            CaretAt(f, At(f, "〔注4〕", 1));
            Item(f, "_m_Edit_Memo");
            Assert.EndsWith("^〔注4〕第四条注释\n", MemoText(f));
            Assert.DoesNotContain("\n\n", MemoText(f));
        }, o =>
        {
            // Note 3 cites note 2, picked in QuoteList_Form from Memo_Form's quote button.
            if (o is QuoteList_Form q)
            {
                // The first time through, note 3's Memo_Form was tagged "wait" and its quote
                // button clicked. Here the second entry, note 2, is picked with Enter, and the tag
                // is cleared so the next tick presses Memo_Form's OK.
                q.list_RefMemo.SelectedIndex = 1;
                preview = Field<TextBase.TextBase>(q, "ToolTip").Text.ToString().TrimEnd('\n');
                q.GetType().GetMethod("List_RefMemo_KeyDown", Any).Invoke(q, new object[] { q.list_RefMemo, new KeyEventArgs(Keys.Enter) });
                Application.OpenForms.OfType<Memo_Form>().Single().Tag = null;
            }
            if (o is Memo_Form m)
            {
                string name = Field<string>(m, "lab_MemoName");
                // Back on note 3 after the quote was picked, the text is left alone so the
                // inserted quote stays.
                if (name == "〔注3〕" && preview != null) return;
                // Notes 3 and 4 get fixed texts; any other note, here note 1, gets 改过的注释.
                m.Text_Memo.Text = new StringBuilder(name == "〔注3〕" ? "第三条注释" : name == "〔注4〕" ? "第四条注释" : "改过的注释");
                m.Text_Memo.CreateText();
                if (name == "〔注3〕")
                {
                    m.Tag = "wait";
                    m.BeginInvoke(new Action(Field<Button>(m, "btn_Quote").PerformClick));
                }
            }
        });
    }

    [Fact]
    public void Remark_settings_change_the_tooltip_fonts_and_colours()
    {
        Run(f =>
        {
            Item(f, "m_Remark_Set");
            CaretAt(f, At(f, "〔注1〕", 1));
            Call(f, "Text_Main_Updata", "Mouse");
            var tip = (ShowTip_Form)Get(f, "showTip");
            Assert.Equal(Color.Red.ToArgb(), tip.ShowTip.Clr_Edit.ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), tip.ShowTip.Clr_MemoFlag.ToArgb());
            Assert.Equal(21f, tip.ShowTip.Fnt_Edit.Size);
        }, o =>
        {
            if (o is RemarkForm_Set r)
            {
                Set(r, "textColor", Color.Red);
                Set(r, "titleColor", Color.Blue);
                Set(r, "textFont", new Font(FontFamily.GenericSansSerif, 21f));
                Field<Button>(r, "btn_OK").PerformClick();
            }
        });
    }

    [Fact]
    public void Pictures_insert_show_and_tip_off()
    {
        DateTime chosen = DateTime.MinValue;
        var shown = new List<string>();
        using var startup = StartupPathIn(NewFolder());
        // Global.ini under the startup path is saved beforehand and then restored or deleted in
        // finally, because turning the tip off writes to it.
        string ini = Path.Combine(Application.StartupPath, "Global.ini");
        string iniBefore = File.Exists(ini) ? File.ReadAllText(ini) : null;
        try
        {
        Run(f =>
        {
            Directory.CreateDirectory(MainFrm.DocPath + "Backimage");
            // The picture is placed in Backimage under the document folder, and the file dialog
            // below is given only its bare name 图.png.
            File.WriteAllBytes(MainFrm.DocPath + "Backimage/图.png", Convert.FromBase64String(PngBase64()));
            CaretAt(f, At(f, "正文三", 2));
            Item(f, "_m_Edit_Pic");
            Assert.Contains("正文〔图2〕三", MainText(f));
            var pics = (List<Cw_Picture>)Get(f, "MyPictureList");
            Assert.Equal("〔图2〕", pics[1].Pic_Name);
            Assert.Equal(PngBase64(), pics[1].Pic_Stream);
            Call(f, "File_Save_Core");
            Assert.Contains("☆2※〔图2〕※" + PngBase64(), Cw_AesDec.DecryptStringFromBytes_Aes(File.ReadAllText(MainFrm.Fname), MainFrm.Default_Code));

            // The caret on the picture 1 shows it; its tip turned off there is written to Global.ini.
            CaretAt(f, At(f, "〔图1〕", 1));
            Call(f, "Text_Main_Updata", "Mouse");
            Assert.Equal("0", f.ImageTip);
            Assert.Contains("\nImageTip=0\n", File.ReadAllText(ini));
        }, o =>
        {
            if (o is Load_Picture lp)
            {
                // Each Load_Picture records whether it is inserting and the width of its
                // background: 4, the PNG's width, in both cases.
                shown.Add(lp.IsInsert + " " + (lp.BackgroundImage?.Width ?? 0));
                // Only the viewing form, not the inserting one, has its tip box checked, which
                // sets ImageTip to "0".
                if (!lp.IsInsert) Field<CheckBox>(lp, "chk_Tip").Checked = true;
                Field<Button>(lp, "btn_OK").PerformClick();
            }
            // Mono's file dialog is answered again if it is still open two seconds later.
            if (o.GetType().Name == "DialogForm" && (DateTime.Now - chosen).TotalSeconds > 2)
            {
                // This dialog is handed to the answer on every tick while it is open, so the name
                // is typed once and tried again only after two seconds. The ComboBox taken is a
                // plain one whose text is not ChaseWord_00020.
                var name = o.Controls.OfType<ComboBox>().FirstOrDefault(c => c.GetType() == typeof(ComboBox) && c.Text != "ChaseWord_00020");
                var open = o.Controls.OfType<Button>().FirstOrDefault(b => b.Text == "Open");
                if (name == null || open == null) return;
                chosen = DateTime.Now;
                name.Text = "图.png";
                // The Open click is posted with BeginInvoke, so this tick returns before the
                // dialog acts on it.
                o.BeginInvoke(new Action(open.PerformClick));
            }
        });
        Assert.Equal(new[] { "True 4", "False 4" }, shown);
        }
        finally
        {
            if (iniBefore == null) File.Delete(ini); else File.WriteAllText(ini, iniBefore);
        }
    }

    [Fact]
    public void References_edit_the_list_and_insert_one()
    {
        Run(f =>
        {
            // Quote_Form adds 书名二 with 作者二, then Run's timer presses its Yes/OK button, which
            // leaves two books in MyBookInfo.
            Item(f, "_m_File_RefInfo");
            var books = (List<Cw_Quote>)Get(f, "MyBookInfo");
            Assert.Equal(new[] { "书名一", "书名二" }, books.Select(b => b.Book_Name).ToArray());
            CaretAt(f, At(f, "正文三", 2));
            // InsertRef_Form's Enter handler inserts the first book at the caret, after 正文, in
            // brackets with its three fields.
            Item(f, "_m_Edit_RefInfo");
            Assert.Contains("正文【《书名一》，作者一，出版社一】三", MainText(f));
        }, o =>
        {
            if (o is Quote_Form q)
            {
                Field<TextBox>(q, "txt_Name").Text = "书名二";
                Field<TextBox>(q, "txt_Another").Text = "作者二";
                Field<Button>(q, "btn_Add").PerformClick();
            }
            if (o is InsertRef_Form r)
                r.GetType().GetMethod("List_RefInfo_KeyDown", Any).Invoke(r, new object[] { r.list_RefInfo, new KeyEventArgs(Keys.Enter) });
        });
    }

    [Fact]
    public void Markers_refuse_paste_reference_and_picture_and_find_says_what_it_misses()
    {
        var seen = Run(f =>
        {
            var t = Main(f);
            string before = MainText(f);
            // Each refused action shows a message box that Run's timer answers, and the main text
            // must come out unchanged.
            Clipboard.SetText("插入");
            // On a note marker: paste and a reference are refused; on a picture marker a note is.
            CaretAt(f, At(f, "〔注2〕", 2));
            Item(f, "m_Paste");
            Item(f, "_m_Edit_RefInfo");
            CaretAt(f, At(f, "〔图1〕", 2));
            Item(f, "m_Paste");
            Item(f, "_m_Edit_Memo");
            Assert.Equal(before, MainText(f));

            // Find: a marker can't be searched for; a word that isn't there is reported.
            CaretAt(f, 0);
            Item(f, "m_FindReplace");
            ((TextBox)Get(f, "txt_Find")).Text = "〔注1〕";
            Assert.False(((Button)Get(f, "btn_Next")).Enabled);
            Assert.False(((Button)Get(f, "btn_ReplaceAll")).Enabled);
            ((TextBox)Get(f, "txt_Find")).Text = "香蕉";
            ((Button)Get(f, "btn_Next")).PerformClick();
            Assert.Equal("", t.selectString);
        }, o =>
        {
            // The message about a missed search is answered Cancel; all other forms get Run's
            // default Yes/OK.
            if (Said(o) == "ChaseWord_00141") Click(o, DialogResult.Cancel);
        });
        // Only the first five forms are compared, with their "Type: " part removed: three
        // ChaseWord_00009 refusals, then ChaseWord_00122 for a note on a picture marker, then the
        // missed search.
        Assert.Equal(new[] { "ChaseWord_00009", "ChaseWord_00009", "ChaseWord_00009", "ChaseWord_00122", "ChaseWord_00141" },
            seen.Take(5).Select(s => s.Substring(s.IndexOf(": ") + 2)).ToArray());
    }

    [Fact]
    public void Sort_drops_a_note_whose_marker_is_gone_once_asked()
    {
        // Here the notes hold note 2 and note 3, neither with a marker in the text.
        // ChaseWord_00048 is answered Yes by Run's timer, and Sort keeps only note 1.
        var seen = Run(f =>
        {
            Item(f, "_m_Edit_Sort");
            Assert.Contains("正文一〔注1〕，插图〔图1〕。", MainText(f));
            Assert.Equal("^〔注1〕第一条注释。\n", MemoText(f));
        }, memo: Notes + "\n^〔注3〕没有标记的注释。", text: Body.Replace("〔注2〕", ""));
        Assert.Contains("MessageBoxForm: ChaseWord_00048", seen);
    }
}
