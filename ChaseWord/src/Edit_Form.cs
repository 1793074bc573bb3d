/*
 * Edit_Form is a modal dialog that keeps every style in three arrays indexed by list row, with the
 * public properties as fixed windows onto them. The caller sets the properties before ShowDialog.
 * Load copies the markers, numbers and checkbox into the controls, then selects row 0. Each
 * selection enables the font and alignment controls only for rows that have them, and repaints the
 * sample. The font, colour and alignment handlers write straight into the arrays, so those
 * properties change as soon as the user edits them, whichever button closes the form. The markers,
 * numbers and checkbox are written back only by OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// The look of the main text. The caller sets every font, colour and alignment, the title,
    /// note and picture markers, the tab width, the margins and the spacing, and reads them all
    /// back after OK. Each row of the list is one styled part of the text; its font, colour and
    /// alignment are edited in place.
    /// </summary>
    public partial class Edit_Form : Form
    {
        // Rows 0-16 have a font, every row a colour, rows 0-12 an alignment (0 left, 1 centre,
        // 2 right): the chapter title, title levels 1-6, summary levels 1-5, body text, bracketed
        // text, note marker, reference, book title, then the text background and the colours of
        // italic, bold and bold italic.
        private readonly Font[] fonts = new Font[17];
        /// <summary>
        /// There are 21 colour slots, one for each list row: the 17 font rows, then background
        /// (17), italic (18), bold (19) and bold italic (20). The list row index is used directly
        /// as the array index.
        /// </summary>
        private readonly Color[] colors = new Color[21];
        /// <summary>
        /// The 13 alignment slots cover rows 0-12, and each value is the index of one of the three
        /// cmb_Align items.
        /// </summary>
        private readonly byte[] algs = new byte[13];

        /// <summary>
        /// Each property is tied to a fixed array index, so reordering either the properties or the
        /// list rows breaks the link between them.
        /// </summary>
        public Font ChapterFont { get => fonts[0]; set => fonts[0] = value; }
        public Font LeverFont_01 { get => fonts[1]; set => fonts[1] = value; }
        public Font LeverFont_02 { get => fonts[2]; set => fonts[2] = value; }
        public Font LeverFont_03 { get => fonts[3]; set => fonts[3] = value; }
        public Font LeverFont_04 { get => fonts[4]; set => fonts[4] = value; }
        public Font LeverFont_05 { get => fonts[5]; set => fonts[5] = value; }
        public Font LeverFont_06 { get => fonts[6]; set => fonts[6] = value; }
        public Font Summary_01_Font { get => fonts[7]; set => fonts[7] = value; }
        public Font Summary_02_Font { get => fonts[8]; set => fonts[8] = value; }
        public Font Summary_03_Font { get => fonts[9]; set => fonts[9] = value; }
        public Font Summary_04_Font { get => fonts[10]; set => fonts[10] = value; }
        public Font Summary_05_Font { get => fonts[11]; set => fonts[11] = value; }
        public Font EditFont { get => fonts[12]; set => fonts[12] = value; }
        public Font EditFont_Sec { get => fonts[13]; set => fonts[13] = value; }
        public Font MemoSubFont { get => fonts[14]; set => fonts[14] = value; }
        public Font UserFont { get => fonts[15]; set => fonts[15] = value; }
        public Font BookFont { get => fonts[16]; set => fonts[16] = value; }

        public Color ChapterFontColor { get => colors[0]; set => colors[0] = value; }
        public Color LeverColor_01 { get => colors[1]; set => colors[1] = value; }
        public Color LeverColor_02 { get => colors[2]; set => colors[2] = value; }
        public Color LeverColor_03 { get => colors[3]; set => colors[3] = value; }
        public Color LeverColor_04 { get => colors[4]; set => colors[4] = value; }
        public Color LeverColor_05 { get => colors[5]; set => colors[5] = value; }
        public Color LeverColor_06 { get => colors[6]; set => colors[6] = value; }
        public Color Summary_01_Color { get => colors[7]; set => colors[7] = value; }
        public Color Summary_02_Color { get => colors[8]; set => colors[8] = value; }
        public Color Summary_03_Color { get => colors[9]; set => colors[9] = value; }
        public Color Summary_04_Color { get => colors[10]; set => colors[10] = value; }
        public Color Summary_05_Color { get => colors[11]; set => colors[11] = value; }
        public Color EditColor { get => colors[12]; set => colors[12] = value; }
        public Color EditColor_Sec { get => colors[13]; set => colors[13] = value; }
        public Color MemoSubColor { get => colors[14]; set => colors[14] = value; }
        public Color UserRefColor { get => colors[15]; set => colors[15] = value; }
        public Color BookColor { get => colors[16]; set => colors[16] = value; }
        /// <summary>
        /// Slot 17 is used as the sample's background for every row, not only when row 17 is
        /// chosen.
        /// </summary>
        public Color EditBackImg { get => colors[17]; set => colors[17] = value; }
        public Color MD_Italic_Color { get => colors[18]; set => colors[18] = value; }
        public Color MD_Bold_Color { get => colors[19]; set => colors[19] = value; }
        public Color MD_BoldItalic_Color { get => colors[20]; set => colors[20] = value; }

        public byte ChapterIsMiddle { get => algs[0]; set => algs[0] = value; }
        public byte LeverIsMiddle_01 { get => algs[1]; set => algs[1] = value; }
        public byte LeverIsMiddle_02 { get => algs[2]; set => algs[2] = value; }
        public byte LeverIsMiddle_03 { get => algs[3]; set => algs[3] = value; }
        public byte LeverIsMiddle_04 { get => algs[4]; set => algs[4] = value; }
        public byte LeverIsMiddle_05 { get => algs[5]; set => algs[5] = value; }
        public byte LeverIsMiddle_06 { get => algs[6]; set => algs[6] = value; }
        public byte Summary_01_Aligment { get => algs[7]; set => algs[7] = value; }
        public byte Summary_02_Aligment { get => algs[8]; set => algs[8] = value; }
        public byte Summary_03_Aligment { get => algs[9]; set => algs[9] = value; }
        public byte Summary_04_Aligment { get => algs[10]; set => algs[10] = value; }
        public byte Summary_05_Aligment { get => algs[11]; set => algs[11] = value; }
        public byte EditIsMiddle { get => algs[12]; set => algs[12] = value; }
        /// <summary>1 spreads the body lines to both margins.</summary>
        public byte Alg_Line { get; set; }

        /// <summary>The markers come in as they are and go out as the user set them.</summary>
        public string old_TitleStr { get; set; } = "";
        public string old_MemoStr { get; set; } = "";
        public string old_PicStr { get; set; } = "";

        /// <summary>
        /// On load, the boxes clamp these values to their ranges: tab 1-16, margins 0-300, and line
        /// and word spacing 1.00-5.00 in steps of 0.1.
        /// </summary>
        public int tabToSapce { get; set; }
        public short margin_Top { get; set; }
        public short margin_Left { get; set; }
        public float lineSpace { get; set; } = 1;
        public float wordSpace { get; set; } = 1;

        public Edit_Form()
        {
            InitializeComponent();
        }

        private void Edit_Form_Load(object sender, EventArgs e)
        {
            // Any value other than 1 leaves the box unchecked, and OK writes the value back as 0
            // or 1 only.
            chk_AlgLine.Checked = Alg_Line == 1;
            txt_Title.Text = old_TitleStr;
            txt_Memo.Text = old_MemoStr;
            txt_Pic.Text = old_PicStr;
            // The int converts implicitly to decimal. A tab of 0 shows as 1 and a tab of 20 shows
            // as 16, and OK returns the clamped value.
            num_Tab.Value = Fit(num_Tab, tabToSapce);
            num_Top.Value = Fit(num_Top, margin_Top);
            num_Left.Value = Fit(num_Left, margin_Left);
            num_Line.Value = Fit(num_Line, (decimal)lineSpace);
            num_Word.Value = Fit(num_Word, (decimal)wordSpace);
            // This is set last because it raises SelectedIndexChanged, which fills the buttons,
            // the alignment box and the sample for row 0.
            lst_Item.SelectedIndex = 0;
        }

        /// <summary>A value outside the box's range is shown at the nearer bound.</summary>
        private static decimal Fit(NumericUpDown box, decimal value)
        {
            // Worked example for Fit(num_Top, 450): Max(0, 450) gives 450, then Min(300, 450)
            // gives 300.
            return Math.Min(box.Maximum, Math.Max(box.Minimum, value));
        }

        /// <summary>Shows the chosen row: its sample, and only the settings that it has.</summary>
        private void Lst_Item_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The index is -1 when nothing is selected.
            int i = lst_Item.SelectedIndex;
            if (i < 0)
            {
                return;
            }
            // Rows 17-20 have only a colour, and only rows 0-12 have an alignment.
            btn_Font.Enabled = i < fonts.Length;
            cmb_Align.Enabled = i < algs.Length;
            // A row without alignment, or a stored value of 3 or more, clears the box. Setting
            // SelectedIndex from code does not raise SelectionChangeCommitted, so nothing is
            // written back here.
            cmb_Align.SelectedIndex = i < algs.Length && algs[i] < cmb_Align.Items.Count ? algs[i] : -1;
            Sample_Refresh();
        }

        private void Sample_Refresh()
        {
            int i = lst_Item.SelectedIndex;
            lab_Sample.BackColor = colors[17];
            // Row 17 is the background itself, so the sample shows body text in the body colour on
            // it.
            if (i == 17)
            {
                // A null font falls back to the form's own font.
                lab_Sample.Font = fonts[12] ?? Font;
                lab_Sample.ForeColor = colors[12];
            }
            else
            {
                // The markdown colours are shown in the body font.
                lab_Sample.Font = (i < fonts.Length ? fonts[i] : fonts[12]) ?? Font;
                // Rows 18-20 are past the font array, so they show their colour in the body font
                // (slot 12).
                lab_Sample.ForeColor = colors[i];
            }
        }

        private void Btn_Font_Click(object sender, EventArgs e)
        {
            int i = lst_Item.SelectedIndex;
            // This guard repeats the disabled button's rule, so colour-only rows can never reach
            // the font array.
            if (i < 0 || i >= fonts.Length)
            {
                return;
            }
            using FontDialog dialog = new FontDialog { Font = fonts[i] ?? Font, ShowEffects = true };
            // On Cancel the slot keeps its old font.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                fonts[i] = dialog.Font;
                Sample_Refresh();
            }
        }

        private void Btn_Color_Click(object sender, EventArgs e)
        {
            int i = lst_Item.SelectedIndex;
            if (i < 0)
            {
                return;
            }
            using ColorDialog dialog = new ColorDialog { AllowFullOpen = true, FullOpen = true, Color = colors[i] };
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // The colour is stored at once, so it stays even if the form is later closed with
                // Cancel.
                colors[i] = dialog.Color;
                Sample_Refresh();
            }
        }

        private void Cmb_Align_SelectionChangeCommitted(object sender, EventArgs e)
        {
            int i = lst_Item.SelectedIndex;
            // A cleared box (-1) writes nothing, so the row keeps its stored alignment.
            if (i >= 0 && i < algs.Length && cmb_Align.SelectedIndex >= 0)
            {
                // The combo index is 0-2, so it fits a byte.
                algs[i] = (byte)cmb_Align.SelectedIndex;
            }
        }

        /// <summary>An emptied marker keeps the one that came in.</summary>
        private void Btn_OK_Click(object sender, EventArgs e)
        {
            Alg_Line = (byte)(chk_AlgLine.Checked ? 1 : 0);
            // A marker of only spaces counts as empty and keeps the incoming value. A kept marker
            // is stored trimmed, and MaxLength caps it at 4 characters.
            if (txt_Title.Text.Trim().Length > 0)
            {
                old_TitleStr = txt_Title.Text.Trim();
            }
            if (txt_Memo.Text.Trim().Length > 0)
            {
                old_MemoStr = txt_Memo.Text.Trim();
            }
            if (txt_Pic.Text.Trim().Length > 0)
            {
                old_PicStr = txt_Pic.Text.Trim();
            }
            // These casts cannot overflow because the boxes bound the values: tab is a whole
            // number 1-16, the margins 0-300 fit a short, and the spacings fall between 1.00 and
            // 5.00.
            tabToSapce = (int)num_Tab.Value;
            margin_Top = (short)num_Top.Value;
            margin_Left = (short)num_Left.Value;
            lineSpace = (float)num_Line.Value;
            wordSpace = (float)num_Word.Value;
            // Setting DialogResult on a modal form closes it, and ShowDialog then returns OK.
            DialogResult = DialogResult.OK;
        }
    }
}
