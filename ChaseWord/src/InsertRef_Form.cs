using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// A list of the document's references shown at the caret. The caller fills list_RefInfo with
    /// "title，author，publication" rows and puts the program's language in info; after OK, info
    /// holds the reference to insert.
    /// </summary>
    public partial class InsertRef_Form : Form
    {
        public string info = "";

        public InsertRef_Form()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A "title，author，publication" row as a reference in the marks the editor shows as one:
        /// 【…】 holding the title in 《…》 for the Chinese, Japanese and Korean texts, [ … ] holding
        /// &lt;…&gt; for the others.
        /// </summary>
        internal static string RefText(string row, string language)
        {
            string[] parts = row.Split('，');
            List<string> rest = new List<string>();
            for (int i = 1; i < parts.Length; i++)
            {
                if (parts[i].Trim().Length > 0)
                {
                    rest.Add(parts[i].Trim());
                }
            }
            language ??= "";
            if (language.StartsWith("zh") || language == "ja" || language == "ko")
            {
                return "【《" + parts[0] + "》" + (rest.Count > 0 ? "，" + string.Join("，", rest) : "") + "】";
            }
            return "[<" + parts[0] + ">" + (rest.Count > 0 ? ", " + string.Join(", ", rest) : "") + "]";
        }

        private void Choose()
        {
            if (list_RefInfo.SelectedIndex >= 0)
            {
                info = RefText(list_RefInfo.SelectedItem.ToString(), info);
                DialogResult = DialogResult.OK;
            }
        }

        private void List_RefInfo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                Choose();
            }
            else if (e.KeyCode == Keys.Escape)
            {
                DialogResult = DialogResult.Cancel;
            }
        }

        private void List_RefInfo_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            Choose();
        }
    }
}
