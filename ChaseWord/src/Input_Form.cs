using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// One labelled text box for a password or a number. The caller sets the title, the label and
    /// the box (MaxLength, UseSystemPasswordChar, Text) and may show the same form several times.
    /// </summary>
    public partial class Input_Form : Form
    {
        /// <summary>
        /// The entered text after OK; "" after any other close, so a later show that is cancelled
        /// never hands back the entry of an earlier one.
        /// </summary>
        public string TextBoxValue = "";

        public Input_Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each show, also of the same form again, starts with typing in the text box.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible) ActiveControl = txt_Code;
        }

        private void Input_Form_FormClosing(object sender, FormClosingEventArgs e)
        {
            TextBoxValue = DialogResult == DialogResult.OK ? txt_Code.Text : "";
        }
    }
}
