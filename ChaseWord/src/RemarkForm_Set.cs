/*
 * Lets the user choose the fonts and colours of the note tooltip's title line and text, previews
 * them, and writes them back on OK. The four fields start from the shared settings. Each button
 * replaces one field through a standard dialog and repaints the sample panel. Btn_OK_Click stores
 * all four only if one of them differs, so cancelling or changing nothing leaves the settings and
 * the changed flag as they were.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// The style of the note tooltip: the fonts and colours of its title line and of its text,
    /// kept in MainFrm.Cw. They are saved with the document, so a change on OK marks the document
    /// changed.
    /// </summary>
    public partial class RemarkForm_Set : Form
    {
        /// <summary>
        /// Field initializers run when the form is constructed, so they take MainFrm.Cw's values at
        /// that moment.
        /// </summary>
        private Font titleFont = MainFrm.Cw.Remark_Title_Font;
        private Font textFont = MainFrm.Cw.Remark_Text_Font;
        private Color titleColor = MainFrm.Cw.Remark_Title_Color;
        private Color textColor = MainFrm.Cw.Remark_Text_Color;

        public RemarkForm_Set()
        {
            InitializeComponent();
        }

        private static Font PickFont(Font font)
        {
            using FontDialog dialog = new FontDialog { Font = font, ShowEffects = true };
            // On cancel the font passed in is returned, so the caller's field keeps its value.
            return dialog.ShowDialog() == DialogResult.OK ? dialog.Font : font;
        }

        private static Color PickColor(Color color)
        {
            using ColorDialog dialog = new ColorDialog { AllowFullOpen = true, FullOpen = true, Color = color };
            return dialog.ShowDialog() == DialogResult.OK ? dialog.Color : color;
        }

        private void Btn_TitleFont_Click(object sender, EventArgs e)
        {
            titleFont = PickFont(titleFont);
            pnl_Sample.Invalidate();
        }

        private void Btn_TitleColor_Click(object sender, EventArgs e)
        {
            titleColor = PickColor(titleColor);
            pnl_Sample.Invalidate();
        }

        private void Btn_TextFont_Click(object sender, EventArgs e)
        {
            textFont = PickFont(textFont);
            pnl_Sample.Invalidate();
        }

        private void Btn_TextColor_Click(object sender, EventArgs e)
        {
            textColor = PickColor(textColor);
            pnl_Sample.Invalidate();
        }

        /// <summary>The tooltip as it will look: its title line over a line of text, on its background.</summary>
        private void Pnl_Sample_Paint(object sender, PaintEventArgs e)
        {
            e.Graphics.Clear(Cw_ColorTrans.StringToColor(MainFrm.Cw.Remark_Background));
            TextRenderer.DrawText(e.Graphics, lab_Title.Text, titleFont, new Point(8, 8), titleColor);
            // The text line starts below the title line: an 8 px top offset, the title's height,
            // then an 8 px gap. For example, a title height of 20 gives y = 36.
            TextRenderer.DrawText(e.Graphics, lab_Text.Text, textFont, new Point(8, 16 + titleFont.Height), textColor);
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            Cw_Globar_Var cw = MainFrm.Cw;
            // Colours are compared by ARGB value, so a named colour and the same unnamed colour
            // count as equal.
            if (!titleFont.Equals(cw.Remark_Title_Font) || !textFont.Equals(cw.Remark_Text_Font)
                || titleColor.ToArgb() != cw.Remark_Title_Color.ToArgb() || textColor.ToArgb() != cw.Remark_Text_Color.ToArgb())
            {
                cw.Remark_Title_Font = titleFont;
                cw.Remark_Text_Font = textFont;
                cw.Remark_Title_Color = titleColor;
                cw.Remark_Text_Color = textColor;
                MainFrm.TextChange = true;
            }
            // Setting DialogResult closes the modal dialog with OK.
            DialogResult = DialogResult.OK;
        }
    }
}
