using System;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// The borderless tooltip that shows a note: its "〔注N〕" name on the first line, in the note
    /// tooltip's title style, and its text below in the text style (MainFrm.Cw.Remark_*). The
    /// caller sets the width and the text, asks TryShow for the height, sizes and places the form,
    /// clears ShowTip with Initialize() and shows the form, which then lays out the text again.
    /// </summary>
    public partial class ShowTip_Form : Form
    {
        public string text = "";

        private readonly float scale = Cw_PrimaryScreen.DpiX / 96f;

        public ShowTip_Form()
        {
            InitializeComponent();
        }

        /// <summary>The tooltip takes no focus from the editor that it stands over.</summary>
        protected override bool ShowWithoutActivation => true;

        private void Tip_Style()
        {
            Cw_Globar_Var cw = MainFrm.Cw;
            ShowTip.scale = scale;
            ShowTip.MarginLeft = (short)(12 * scale);
            ShowTip.MarginTop = (short)(12 * scale);
            ShowTip.LineSpace = cw.Memo_Edit_LineSpace;
            ShowTip.CharSpace = cw.Memo_Edit_WordSpace;
            ShowTip.Font = cw.Remark_Text_Font;
            ShowTip.Fnt_Edit = cw.Remark_Text_Font;
            ShowTip.Clr_Edit = cw.Remark_Text_Color;
            ShowTip.Fnt_MemoFlag = cw.Remark_Title_Font;
            ShowTip.Clr_MemoFlag = cw.Remark_Title_Color;
            ShowTip.RegStr_Refresh(MainFrm.MemoFlag);
            // The tooltip's background, as the reference list's preview has it.
            Image back = null;
            if (cw.Remark_Background_IsImg)
            {
                foreach (Cw_Picture picture in MainFrm.MyBackPictureList)
                {
                    if (picture.Pic_Name == "注释标签背景图像数据")
                    {
                        back = Image.FromStream(new MemoryStream(Convert.FromBase64String(picture.Pic_Stream)));
                        break;
                    }
                }
            }
            ShowTip.BackgroundImage = back;
            if (back == null)
            {
                ShowTip.BackColor = Cw_ColorTrans.StringToColor(cw.Remark_Background);
            }
        }

        private void Tip_Text()
        {
            Tip_Style();
            ShowTip.Initialize();
            ShowTip.Text = new StringBuilder(text);
            ShowTip.CreateText();
        }

        /// <summary>
        /// Lays out the text at the form's width and returns the height that shows all of it,
        /// bottom margin included; a text longer than the form's height gets that height.
        /// </summary>
        public int TryShow()
        {
            Tip_Text();
            int last = ShowTip.Text.Length - 1;
            if (last > ShowTip.Scr_End)
            {
                return Height;
            }
            ShowTip.Scr_CurrIdx = last;
            int height = ShowTip.GetCurrPosition().Y + ShowTip.MarginTop;
            ShowTip.Scr_CurrIdx = 0;
            return Math.Min(height, Height);
        }

        private void ShowTip_Form_Load(object sender, EventArgs e)
        {
            Tip_Text();
        }
    }
}
