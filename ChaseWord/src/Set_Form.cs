using System;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// Margins and spacing of one area (outline, main text or notes). The caller sets the upper
    /// bounds of the margins, the four values and the two margin labels, and reads the values back
    /// after OK.
    /// </summary>
    public partial class Set_Form : Form
    {
        public int top_Max = 300;
        public int left_Max = 300;

        public short Ctrl_Top;
        public short Ctrl_Left;
        public float Ctrl_Line = 1;
        public float Ctrl_Word = 1;

        public Set_Form()
        {
            InitializeComponent();
        }

        private void Set_Form_Load(object sender, EventArgs e)
        {
            num_Top.Maximum = top_Max;
            num_Left.Maximum = left_Max;
            num_Top.Value = Fit(num_Top, Ctrl_Top);
            num_Left.Value = Fit(num_Left, Ctrl_Left);
            num_Line.Value = Fit(num_Line, (decimal)Ctrl_Line);
            num_Word.Value = Fit(num_Word, (decimal)Ctrl_Word);
        }

        /// <summary>A value outside the box's range is shown at the nearer bound.</summary>
        private static decimal Fit(NumericUpDown box, decimal value)
        {
            return Math.Min(box.Maximum, Math.Max(box.Minimum, value));
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            Ctrl_Top = (short)num_Top.Value;
            Ctrl_Left = (short)num_Left.Value;
            Ctrl_Line = (float)num_Line.Value;
            Ctrl_Word = (float)num_Word.Value;
            DialogResult = DialogResult.OK;
        }
    }
}
