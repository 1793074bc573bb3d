using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// Writes or edits one note in the notes control Text_Memo. The caller sets the note's name
    /// (lab_MemoName), its text, the document's references (list, "title，author，publication")
    /// with the program's language for inserting one, and the whole notes text (memo_Text), whose
    /// notes QuoteList_Form offers to cite; after OK it reads the note from Text_Memo.
    /// </summary>
    public partial class Memo_Form : Form
    {
        public string memo_Text = "";
        public string currLanguage = "";
        public string text = "";
        public string lab_MemoName = "";
        public List<string> list = new List<string>();

        private readonly float scale = Cw_PrimaryScreen.DpiX / 96f;

        public Memo_Form()
        {
            InitializeComponent();
        }

        /// <summary>The note is shown in the style of the comment editor (MainFrm.Cw.*Memo_Edit*).</summary>
        private void Memo_Form_Load(object sender, EventArgs e)
        {
            Cw_Globar_Var cw = MainFrm.Cw;
            lab_Name.Text = lab_MemoName;
            lab_Name.Font = cw.Fnt_MemoFlag;
            lab_Name.ForeColor = cw.Clr_MemoFlag;

            Text_Memo.scale = scale;
            Text_Memo.MarginLeft = (short)(cw.Memo_Edit_MarginLeft * scale);
            Text_Memo.MarginTop = (short)(cw.Memo_Edit_MarginTop * scale);
            Text_Memo.LineSpace = cw.Memo_Edit_LineSpace;
            Text_Memo.CharSpace = cw.Memo_Edit_WordSpace;
            Text_Memo.BackColor = cw.Clr_Memo_Edit_BackColor;
            Text_Memo.Font = cw.Fnt_Memo_Edit;
            Text_Memo.Fnt_Edit = cw.Fnt_Memo_Edit;
            Text_Memo.Clr_Edit = cw.Clr_Memo_Edit;
            Text_Memo.Fnt_Edit_Sec = cw.Fnt_Edit_Sec;
            Text_Memo.Clr_Edit_Sec = cw.Clr_Edit_Sec;
            Text_Memo.Fnt_Book = cw.Fnt_Book;
            Text_Memo.Clr_Book = cw.Clr_Book;
            Text_Memo.Fnt_Ref = cw.Fnt_Ref;
            Text_Memo.Clr_Ref = cw.Clr_Ref;
            Text_Memo.Fnt_MemoFlag = cw.Fnt_MemoFlag;
            Text_Memo.Clr_MemoFlag = cw.Clr_MemoFlag;
            Text_Memo.Fnt_Italic = cw.Fnt_Italic;
            Text_Memo.Clr_Italic = cw.Clr_Italic;
            Text_Memo.Fnt_Bold = cw.Fnt_Bold;
            Text_Memo.Clr_Bold = cw.Clr_Bold;
            Text_Memo.Fnt_ItalicBold = cw.Fnt_ItalicBold;
            Text_Memo.Clr_ItalicBold = cw.Clr_ItalicBold;
            Text_Memo.Alg_Line = cw.Alg_Line;
            Text_Memo.RegStr_Refresh(MainFrm.MemoFlag);
            Text_Memo.Initialize();
            Text_Memo.Text = new StringBuilder(text);
            Text_Memo.CreateText();

            cmb_Ref.Items.AddRange(list.ToArray());
            cmb_Ref.Enabled = btn_InsertRef.Enabled = list.Count > 0;
            if (list.Count > 0)
            {
                cmb_Ref.SelectedIndex = 0;
            }
            ActiveControl = Text_Memo;
        }

        /// <summary>Puts the chosen reference in at the caret, as the reference list does in the main text.</summary>
        private void Btn_InsertRef_Click(object sender, EventArgs e)
        {
            if (cmb_Ref.SelectedIndex >= 0)
            {
                Text_Memo_InsertAtCaret(InsertRef_Form.RefText(cmb_Ref.SelectedItem.ToString(), currLanguage));
                Text_Memo.Focus();
                Text_Memo.MyCaret_Updata();
            }
        }

        /// <summary>Puts text in at the caret and lays out again the lines that it adds.</summary>
        private void Text_Memo_InsertAtCaret(string text)
        {
            bool lineCreate = false;
            Text_Memo.Insert(text, ref lineCreate);
            if (lineCreate)
            {
                Text_Memo.Line_Updata(false, true);
            }
        }
    
        /// <summary>Cites another note: QuoteList_Form lists the notes of memo_Text with a preview and puts the chosen marker in at the caret.</summary>
        private void Btn_Quote_Click(object sender, EventArgs e)
        {
            using QuoteList_Form quoteForm = new QuoteList_Form { memo = memo_Text };
            foreach (Match m in Regex.Matches(memo_Text, @"^\^(〔" + Regex.Escape(MainFrm.MemoFlag) + @"\d+〕)", RegexOptions.Multiline))
            {
                quoteForm.list_RefMemo.Items.Add(m.Groups[1].Value);
            }
            if (quoteForm.list_RefMemo.Items.Count > 0)
            {
                quoteForm.list_RefMemo.SelectedIndex = 0;
            }
            if (quoteForm.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(quoteForm.info))
            {
                Text_Memo_InsertAtCaret(quoteForm.info);
            }
            Text_Memo.Focus();
            Text_Memo.MyCaret_Updata();
        }
    }
}
