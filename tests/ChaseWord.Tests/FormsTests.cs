/*
 * Shows BackupForm and SetLine_Form modally and works their controls from each form's Shown
 * handler, which runs inside ShowDialog. Each test then checks the DialogResult and the properties
 * a caller reads back after OK.
 */
using ChaseWord;

namespace ChaseWord.Tests;

/// <summary>The small dialogs open with their resources and hand back what their callers read.</summary>
public class FormsTests
{
    /// <summary>
    /// Searches child controls recursively by name; Single throws when there is no match or more
    /// than one.
    /// </summary>
    private static T Find<T>(Form f, string name) where T : Control => (T)f.Controls.Find(name, true).Single();

    [Fact]
    public void BackupForm_gives_back_the_switches_and_paths_on_OK()
    {
        string dir = Path.GetTempPath();
        var f = new BackupForm { StartBackup1 = "1", BackupPath1 = dir, StartBackup2 = "0", BackupPath2 = "" };
        bool path2Enabled = true;
        f.Shown += (s, e) =>
        {
            // Read before any switch changes: backup 2 starts off, so its folder button starts
            // disabled.
            path2Enabled = Find<Button>(f, "Btn_Path2").Enabled;
            Find<CheckBox>(f, "Cb_Path1").Checked = false;
            Find<CheckBox>(f, "Cb_Path2").Checked = true;
            Find<Button>(f, "Btn_OK").PerformClick();
        };
        f.ShowDialog();

        Assert.False(path2Enabled);
        Assert.Equal(DialogResult.OK, f.DialogResult);
        Assert.Equal("0", f.StartBackup1);
        Assert.Equal("1", f.StartBackup2);
        // The paths come back as they went in, even though both switches were flipped.
        Assert.Equal(dir, f.BackupPath1);
        Assert.Equal("", f.BackupPath2);
        Assert.Equal("Btn_OK", Find<Button>(f, "Btn_OK").Text);
        f.Dispose();
    }

    [Fact]
    public void SetLine_Form_shows_the_line_style_and_gives_back_the_chosen_one()
    {
        var f = new SetLine_Form { Line_Height = 3, Line_Color = Color.Red, Line_Style = "实线", Line_Lenght = 3f, Line_Space = 3 };
        int shownLength = -1, shownSpace = -1;
        f.Shown += (s, e) =>
        {
            shownLength = Find<ComboBox>(f, "cmb_Line_Lenght").SelectedIndex;
            shownSpace = Find<ComboBox>(f, "cmb_Space_Lenght").SelectedIndex;
            // The line-height combo maps its index straight to the value, so index 5 gives
            // Line_Height 5.
            Find<ComboBox>(f, "cmb_Line_Height").SelectedIndex = 5;
            Find<RadioButton>(f, "rb_Dot").PerformClick();
            Find<ComboBox>(f, "cmb_Line_Lenght").SelectedIndex = 7;
            Find<ComboBox>(f, "cmb_Space_Lenght").SelectedIndex = 1;
            Find<Button>(f, "btn_OK").PerformClick();
        };
        f.ShowDialog();

        // Length and spacing of 3 are shown at index 2, so index + 1 is the value; index 7 gives 8
        // and index 1 gives 2.
        Assert.Equal(2, shownLength);
        Assert.Equal(2, shownSpace);
        Assert.Equal(DialogResult.OK, f.DialogResult);
        Assert.Equal(5, f.Line_Height);
        Assert.Equal("虚线", f.Line_Style);
        Assert.Equal(8f, f.Line_Lenght);
        Assert.Equal(2f, f.Line_Space);
        Assert.Equal(Color.Red, f.Line_Color);
        f.Dispose();
    }
}
