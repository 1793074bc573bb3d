using ChaseWord;

namespace ChaseWord.Tests;

/// <summary>
/// Each dialog that MainFrm opens, shown modally under the display, given what its caller sets
/// and read back as its caller reads it.
/// </summary>
public class DialogTests
{
    /// <summary>Shows the form modally and runs act once it is on screen (each time it is shown).</summary>
    private static DialogResult Show(Form f, Action act)
    {
        void OnVisible(object s, EventArgs e)
        {
            if (f.Visible)
            {
                f.VisibleChanged -= OnVisible;
                f.BeginInvoke(act);
            }
        }
        f.VisibleChanged += OnVisible;
        return f.ShowDialog();
    }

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
}
