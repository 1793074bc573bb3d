/*
 * Dialog for editing two backup locations, each made of an on/off flag stored as the string "1" or
 * "0" and a folder path. The caller fills the public fields before showing the form.
 * BackupForm_Load checks that each folder still exists and fills the check boxes and text boxes
 * from the fields. The check-box and browse handlers then write back into those same fields as the
 * user works. OK copies the text boxes into the path fields and closes with DialogResult.OK.
 * Cancel or Escape closes with DialogResult.Cancel, but flags and browsed paths set before that
 * stay in the fields.
 */
using System;
using System.Windows.Forms;
using System.IO;

namespace ChaseWord
{
    public partial class BackupForm : Form
    {
        /// <summary>
        /// Set at load to true when the path was empty or the folder existed. The browse buttons
        /// use it to choose between the stored path and the program folder as the starting folder.
        /// </summary>
        private bool findPath1 = false;
        private bool findPath2 = false;

        /// <summary>
        /// Only the exact string "1" counts as enabled when loading. The check-box handlers write
        /// back "1" or "0".
        /// </summary>
        public string StartBackup1 = "0";
        public string BackupPath1 = "";
        public string StartBackup2 = "0";
        public string BackupPath2 = "";

        public BackupForm()
        {
            InitializeComponent();
        }

        private void BackupForm_Load(object sender, EventArgs e)
        {
            // An empty path counts as found, so a location that was never configured raises no
            // prompt.
            if (string.IsNullOrEmpty(BackupPath1) || Directory.Exists(BackupPath1))
            {
                Txt_Path1.Text = BackupPath1;
                findPath1 = true;
            }
            else if (MessageBox.Show(Lang.ChaseWord_00200 + "\n" + BackupPath1 + "\n" + Lang.ChaseWord_00202, Lang.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                // Answering Yes clears only the text box, and the dialog's default button is No.
                // BackupPath1 keeps the missing path until OK copies the empty text box over it.
                Txt_Path1.Text = "";
            }
            else
            {
                // Answering No keeps the missing path on screen. findPath1 stays false, so
                // browsing starts from the program folder instead of the missing one.
                Txt_Path1.Text = BackupPath1;
                findPath1 = false;
            }

            if (string.IsNullOrEmpty(BackupPath2) || Directory.Exists(BackupPath2))
            {
                Txt_Path2.Text = BackupPath2;
                findPath2 = true;
            }
            else if (MessageBox.Show(Lang.ChaseWord_00201 + "\n" + BackupPath2 + "\n" + Lang.ChaseWord_00202, Lang.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
            {
                Txt_Path2.Text = "";
            }
            else
            {
                Txt_Path2.Text = BackupPath2;
                findPath2 = false;
            }

            // Assigning Checked raises CheckedChanged only when the value actually changes. That
            // handler writes the same flag and enabled states, so either route leaves them
            // consistent.
            if (StartBackup1 == "1")
            {
                Cb_Path1.Checked = true;
                Txt_Path1.Enabled = true;
                Btn_Path1.Enabled = true;
            }
            else
            {
                Cb_Path1.Checked = false;
                Txt_Path1.Enabled = false;
                Btn_Path1.Enabled = false;
            }

            if (StartBackup2 == "1")
            {
                Cb_Path2.Checked = true;
                Txt_Path2.Enabled = true;
                Btn_Path2.Enabled = true;
            }
            else
            {
                Cb_Path2.Checked = false;
                Txt_Path2.Enabled = false;
                Btn_Path2.Enabled = false;
            }
        }

        /// <summary>
        /// Unchecking only disables the path controls and sets the flag to "0". The path text stays
        /// and is still saved on OK.
        /// </summary>
        private void Cb_Path1_CheckedChanged(object sender, EventArgs e)
        {
            if (Cb_Path1.Checked)
            {
                StartBackup1 = "1";
                Txt_Path1.Enabled = true;
                Btn_Path1.Enabled = true;
            }
            else
            {
                StartBackup1 = "0";
                Txt_Path1.Enabled = false;
                Btn_Path1.Enabled = false;
            }
        }

        private void Cb_Path2_CheckedChanged(object sender, EventArgs e)
        {
            if (Cb_Path2.Checked)
            {
                StartBackup2 = "1";
                Txt_Path2.Enabled = true;
                Btn_Path2.Enabled = true;
            }
            else
            {
                StartBackup2 = "0";
                Txt_Path2.Enabled = false;
                Btn_Path2.Enabled = false;
            }
        }

        private void Btn_Path1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            // Browsing starts at the stored folder only when it is non-empty and existed at load.
            // Otherwise it starts at the program folder.
            if (string.IsNullOrEmpty(BackupPath1) || !findPath1)
            {
                dialog.SelectedPath = Application.StartupPath;
            }
            else
            {
                dialog.SelectedPath = BackupPath1;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                // A separator is appended to the chosen folder, so D:\Backup becomes D:\Backup\.
                // The field is updated right away, even if the dialog is later cancelled.
                BackupPath1 = dialog.SelectedPath + Path.DirectorySeparatorChar;
                Txt_Path1.Text = BackupPath1;
            }
        }

        private void Btn_Path2_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (string.IsNullOrEmpty(BackupPath2) || !findPath2)
            {
                dialog.SelectedPath = Application.StartupPath;
            }
            else
            {
                dialog.SelectedPath = BackupPath2;
            }
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                BackupPath2 = dialog.SelectedPath + Path.DirectorySeparatorChar;
                Txt_Path2.Text = BackupPath2;
            }
        }

        private void Btn_OK_Click(object sender, EventArgs e)
        {
            // Paths are taken from the text boxes rather than the fields. This is how a path
            // cleared at load becomes empty here.
            BackupPath1 = Txt_Path1.Text;
            BackupPath2 = Txt_Path2.Text;
            this.DialogResult = DialogResult.OK;
        }

        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Escape on key-down or system-key-down (message codes 0x0100 and 0x0104) sets
        /// DialogResult.Cancel, which closes the modal form. The method returns false in every case
        /// and never calls the base implementation.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            int WM_KEYDOWN = 0x0100;
            int WM_SYSKEYDOWN = 0x0104;
            if ((msg.Msg == WM_KEYDOWN || msg.Msg == WM_SYSKEYDOWN) && (keyData == Keys.Escape))
            {
                this.DialogResult = DialogResult.Cancel;
                return false;
            }
            return false;
        }
    }
}
