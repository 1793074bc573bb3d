/*
 * Tests the TextBase notes editor by hosting it on a form with its own message loop on an STA
 * thread and driving it with SendKeys and direct calls. OnForm runs a 150 ms WinForms timer: the
 * first tick marks the form active through libX11 and focuses the box, each later tick runs one
 * step, and the tick after the last step closes the form. A step sends keys and the following step
 * asserts text, caret index, selection, clipboard or undo state. An exception in any step is kept
 * in a shared variable and rethrown on the test thread once the form thread has been joined.
 */
using System.Runtime.InteropServices;
using System.Threading;

namespace ChaseWord.Tests;

/// <summary>The notes editor control, hosted on a form under Xvfb and driven by keys.</summary>
public class TextBaseTests
{
    [DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
    [DllImport("libX11.so.6")] static extern IntPtr XDefaultRootWindow(IntPtr display);
    [DllImport("libX11.so.6")] static extern IntPtr XInternAtom(IntPtr display, string name, bool onlyIfExists);
    [DllImport("libX11.so.6")] static extern int XChangeProperty(IntPtr display, IntPtr w, IntPtr prop, IntPtr type, int format, int mode, IntPtr[] data, int n);
    [DllImport("libX11.so.6")] static extern int XCloseDisplay(IntPtr display);

    /// <summary>
    /// Xvfb runs no window manager, so nothing makes a form the active window and SendKeys has nowhere to
    /// send; this does what a window manager does: it names the form in the root's _NET_ACTIVE_WINDOW.
    /// </summary>
    static void MakeActive(Form form)
    {
        // The display is opened per call; XCloseDisplay flushes the queued property change to the
        // server before the connection goes.
        IntPtr d = XOpenDisplay(IntPtr.Zero);
        // Mode 0 replaces the property, and format 32 with one item holds exactly the single
        // window handle.
        XChangeProperty(d, XDefaultRootWindow(d), XInternAtom(d, "_NET_ACTIVE_WINDOW", false), (IntPtr)33 /* XA_WINDOW */, 32, 0, new[] { form.Handle }, 1);
        XCloseDisplay(d);
    }

    /// <summary>
    /// Runs the steps on a form that holds the control, inside the form's own message loop (so keys go
    /// through ProcessCmdKey as in the program), one step per timer tick: keys sent in a step have been
    /// handled when the next step runs.
    /// </summary>
    static void OnForm(params Action<TextBase.TextBase>[] steps)
    {
        Exception error = null;
        // Starts at -1 so the first tick only does setup; with three steps the ticks see -1, 0, 1,
        // 2, 3 and leave next at 4, which is what the final assertion checks.
        int next = -1;
        void Run()
        {
            using var form = new Form { Width = 500, Height = 300 };
            var box = new TextBase.TextBase { Dock = DockStyle.Fill };
            form.Controls.Add(box);
            // The interval gives the keys sent in one step time to be handled before the next step
            // reads the control.
            using var timer = new System.Windows.Forms.Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                try
                {
                    // Focus follows activation so the sent keys land in the box rather than the
                    // form.
                    if (next < 0) { MakeActive(form); box.Focus(); }
                    else if (next < steps.Length) steps[next](box);
                    else { timer.Stop(); form.Close(); }
                    // Not reached when a step throws, so next then stays at or below steps.Length.
                    next++;
                }
                catch (Exception ex) { error = ex; timer.Stop(); form.Close(); }
            };
            // The timer starts only once the form is shown, so MakeActive gets a window that
            // exists on screen.
            form.Shown += (s, e) => timer.Start();
            Application.Run(form);
        }
        var thread = new Thread(() =>
        {
            try { Run(); }
            catch (Exception ex) { error ??= ex; }
        });
        // The clipboard and the WinForms controls need a single-threaded apartment.
        thread.SetApartmentState(ApartmentState.STA);
        thread.Start();
        // Without this bound a form that never closes would hang the test run.
        if (!thread.Join(60000)) throw new TimeoutException("the form did not close");
        if (error != null) throw new Exception("on the form", error);
        Assert.True(next > steps.Length, "the form closed before every step ran");
    }

    static string Text(TextBase.TextBase box) => box.Text.ToString();

    [Fact]
    public void Typed_keys_go_in_at_the_caret_and_the_arrows_move_it()
    {
        OnForm(
            box => SendKeys.Send("abc"),
            box =>
            {
                // The control's text always ends in a newline, which the caret index does not
                // count.
                Assert.Equal("abc\n", Text(box));
                Assert.Equal(3, box.Scr_CurrIdx);
                Assert.True(box.TextChange);
                SendKeys.Send("{LEFT}{LEFT}X");
            },
            box =>
            {
                Assert.Equal("aXbc\n", Text(box));
                Assert.Equal(2, box.Scr_CurrIdx);
                // The caret sits at 2 after the X, so backspace removes the X and leaves the caret
                // at 1 until END moves it to 3.
                SendKeys.Send("{BACKSPACE}");
            },
            box => SendKeys.Send("{END}"),
            box =>
            {
                Assert.Equal("abc\n", Text(box));
                Assert.Equal(3, box.Scr_CurrIdx);
                SendKeys.Send("{ENTER}");
            },
            box => SendKeys.Send("{TAB}d"),
            box => SendKeys.Send("{HOME}"),
            box =>
            {
                // Tab put in four spaces before d; HOME goes to the start of the second line,
                // index 4 just after "abc\n".
                Assert.Equal("abc\n    d\n", Text(box));
                Assert.Equal(4, box.Scr_CurrIdx);
                SendKeys.Send("^{HOME}");
            },
            box => Assert.Equal(0, box.Scr_CurrIdx),
            // A word too long for the line right after opening brackets at the start of the text wraps.
            box => { box.Text = new System.Text.StringBuilder("((" + new string('a', 200)); box.CreateText(); },
            box => Assert.Equal("((" + new string('a', 200) + "\n", Text(box)));
    }

    [Fact]
    public void Shift_arrows_select_ctrl_c_copies_to_the_clipboard_and_paste_puts_it_back()
    {
        OnForm(
            box => SendKeys.Send("hello world"),
            box => SendKeys.Send("+{LEFT}+{LEFT}+{LEFT}+{LEFT}+{LEFT}"),
            box =>
            {
                // From caret 11, five shifted lefts select indexes 6 to 11.
                Assert.Equal("world", box.selectString);
                Clipboard.Clear();
                SendKeys.Send("^c");
            },
            box =>
            {
                Assert.Equal("world", Clipboard.GetText());
                SendKeys.Send("{HOME}");
            },
            box =>
            {
                Assert.Equal("", box.selectString);
                // Paste inserts the clipboard at caret 0 and leaves the caret after it, at 5.
                box.Paste();
                Assert.Equal("worldhello world\n", Text(box));
                Assert.Equal(5, box.Scr_CurrIdx);
                SendKeys.Send("^a");
            },
            box =>
            {
                Assert.Equal("worldhello world", box.selectString);
                SendKeys.Send("^c");
            },
            box => Assert.Equal("worldhello world", Clipboard.GetText()));
    }

    [Fact]
    public void Ctrl_z_undoes_the_edits_one_by_one_and_ctrl_y_redoes_them()
    {
        OnForm(
            box => SendKeys.Send("ab"),
            box =>
            {
                Clipboard.SetText("XY");
                box.Paste();
                Assert.Equal("abXY\n", Text(box));
                Assert.False(box.CanRedo);
                // The paste is one undo step, while the typed "ab" is undone one key at a time.
                SendKeys.Send("^z");
            },
            box =>
            {
                Assert.Equal("ab\n", Text(box));
                Assert.Equal(2, box.Scr_CurrIdx);
                SendKeys.Send("^z");
            },
            box =>
            {
                Assert.Equal("a\n", Text(box));
                Assert.True(box.CanRedo);
                SendKeys.Send("^y");
            },
            box => SendKeys.Send("^y"),
            box =>
            {
                Assert.Equal("abXY\n", Text(box));
                Assert.Equal(4, box.Scr_CurrIdx);
                Assert.False(box.CanRedo);
                SendKeys.Send("^z");
            },
            // typing after an undo drops what could be redone
            box => SendKeys.Send("Q"),
            box =>
            {
                Assert.Equal("abQ\n", Text(box));
                Assert.False(box.CanRedo);
                SendKeys.Send("^y");
            },
            box => Assert.Equal("abQ\n", Text(box)));
    }

    [Fact]
    public void Find_selects_the_next_match_going_either_way_and_reports_a_missing_one()
    {
        OnForm(
            box => { box.Text = new System.Text.StringBuilder("Alpha beta ALPHA"); box.CreateText(); },
            box => SendKeys.Send("^{HOME}"),
            box =>
            {
                // Case is ignored here, so the first match is "Alpha" at 0 to 5 and the next
                // search from caret 5 finds "ALPHA" at 11 to 16.
                Assert.True(box.Find("alpha", false, false));
                Assert.Equal((0, 5, "alpha"), (box.selectStart, box.selectEnd, box.selectString));
                Assert.Equal(5, box.Scr_CurrIdx);

                Assert.True(box.Find("alpha", false, false));
                Assert.Equal((11, 16), (box.selectStart, box.selectEnd));
                Assert.Equal(16, box.Scr_CurrIdx);

                // Searching back from caret 16 finds "beta" and puts the caret at its start, 6.
                Assert.True(box.Find("beta", false, true));
                Assert.Equal((6, 10), (box.selectStart, box.selectEnd));
                Assert.Equal(6, box.Scr_CurrIdx);

                // not found: matching case there is no "alpha" after the caret; nothing stays selected
                Assert.False(box.Find("alpha", true, false));
                Assert.Equal((-1, -1, ""), (box.selectStart, box.selectEnd, box.selectString));
                Assert.Equal(6, box.Scr_CurrIdx);
            });
    }
}
