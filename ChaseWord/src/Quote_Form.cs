using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// Edits the document's reference list. The caller fills currQuote and takes the whole list
    /// back after OK.
    /// </summary>
    public partial class Quote_Form : Form
    {
        public List<Cw_Quote> currQuote = new List<Cw_Quote>();
        /// <summary>Set when an entry was added, changed or deleted.</summary>
        public bool isChange = false;
        /// <summary>The document key that the caller hands in.</summary>
        public string Code = "";

        public Quote_Form()
        {
            InitializeComponent();
        }

        /// <summary>Written as MainFrm lists a reference: title, author, publication details.</summary>
        private static string Quote_Text(Cw_Quote quote)
        {
            return quote.Book_Name + "，" + quote.Book_Another + "，" + quote.Book_ReleaseInfo;
        }

        private void Quote_Form_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < currQuote.Count; i++)
            {
                lst_Quote.Items.Add(Quote_Text(currQuote[i]));
            }
            if (lst_Quote.Items.Count > 0)
            {
                lst_Quote.SelectedIndex = 0;
            }
        }

        private void Lst_Quote_SelectedIndexChanged(object sender, EventArgs e)
        {
            int i = lst_Quote.SelectedIndex;
            if (i >= 0)
            {
                txt_Name.Text = currQuote[i].Book_Name;
                txt_Another.Text = currQuote[i].Book_Another;
                txt_Release.Text = currQuote[i].Book_ReleaseInfo;
            }
        }

        private void Btn_Add_Click(object sender, EventArgs e)
        {
            if (txt_Name.Text.Trim().Length > 0)
            {
                Cw_Quote quote = new Cw_Quote(txt_Name.Text.Trim(), txt_Another.Text.Trim(), txt_Release.Text.Trim());
                currQuote.Add(quote);
                lst_Quote.Items.Add(Quote_Text(quote));
                lst_Quote.SelectedIndex = lst_Quote.Items.Count - 1;
                isChange = true;
            }
        }

        /// <summary>
        /// The entry is replaced by a new object, so the caller's own entries stay as they were
        /// when the dialog is cancelled.
        /// </summary>
        private void Btn_Change_Click(object sender, EventArgs e)
        {
            int i = lst_Quote.SelectedIndex;
            if (i >= 0 && txt_Name.Text.Trim().Length > 0)
            {
                currQuote[i] = new Cw_Quote(txt_Name.Text.Trim(), txt_Another.Text.Trim(), txt_Release.Text.Trim());
                lst_Quote.Items[i] = Quote_Text(currQuote[i]);
                isChange = true;
            }
        }

        private void Btn_Delete_Click(object sender, EventArgs e)
        {
            int i = lst_Quote.SelectedIndex;
            if (i >= 0)
            {
                currQuote.RemoveAt(i);
                lst_Quote.Items.RemoveAt(i);
                lst_Quote.SelectedIndex = Math.Min(i, lst_Quote.Items.Count - 1);
                isChange = true;
            }
        }
    }
}
