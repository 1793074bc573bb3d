using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// The hot keys of the program, as its key handling takes them: the editors' ProcessCmdKey
    /// (TextRich, TextBase), MainFrm's Text_Main_KeyUp, Tree_View_PreviewKeyDown and
    /// Text_Memo_KeyUp. Each row's text is the resource HotKey_NN of the same position.
    /// </summary>
    public partial class Help_Form : Form
    {
        internal static readonly string[] HotKeys =
        {
            // The main text and the notes.
            "Ctrl+Home, Ctrl+Left",
            "Ctrl+End, Ctrl+Right",
            "Ctrl+Up",
            "Ctrl+Down",
            "Shift+Home, End, Left, Right, Up, Down, PageUp, PageDown",
            "Ctrl+A",
            "Ctrl+C",
            "Ctrl+Z",
            "Ctrl+Y",
            "Tab",
            "Alt+Left",
            "Alt+Right",
            // The outline.
            "Home, End, PageUp, PageDown, Up, Down",
            "Left",
            "Right",
            "Enter",
            "Space",
            "Ctrl+Space",
            "Ctrl+C",
            "Ctrl+X",
            "Tab",
            // The notes.
            "Enter, Space",
        };

        public Help_Form()
        {
            InitializeComponent();
        }

        /// <summary>Where each part of the list begins: the texts, the outline, the notes.</summary>
        private static readonly int[] GroupStarts = { 0, 12, 21 };

        private void Help_Form_Load(object sender, EventArgs e)
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Help_Form));
            ListViewGroup group = null;
            for (int i = 0; i < HotKeys.Length; i++)
            {
                int g = Array.IndexOf(GroupStarts, i);
                if (g >= 0)
                {
                    group = new ListViewGroup(resources.GetString("HotKey_Group" + (g + 1)));
                    lv_HotKey.Groups.Add(group);
                }
                lv_HotKey.Items.Add(new ListViewItem(new[] { HotKeys[i], resources.GetString("HotKey_" + (i + 1).ToString("00")) }, group));
            }
        }
    }
}
