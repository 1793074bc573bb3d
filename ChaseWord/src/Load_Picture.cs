using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// Shows a picture at the size the caller gives the form. To insert (IsInsert) it loads
    /// File_Name; to view, the caller hands the picture in as BackgroundImage. After OK, Pic_Data
    /// holds the picture as Base64 and isChange says that it is new or was turned.
    /// </summary>
    public partial class Load_Picture : Form
    {
        public bool IsInsert = false;
        public string Pic_Data = "";
        public bool isChange = false;
        public string File_Name = "";
        /// <summary>"1" shows the usage tip; the tip's check box turns it off ("0").</summary>
        public string imageTip = "1";

        private byte[] fileData;
        private ImageFormat picFormat;

        public Load_Picture()
        {
            InitializeComponent();
        }

        private void Load_Picture_Load(object sender, EventArgs e)
        {
            if (IsInsert)
            {
                fileData = File.ReadAllBytes(File_Name);
                BackgroundImage = Image.FromStream(new MemoryStream(fileData));
            }
            if (BackgroundImage != null)
            {
                picFormat = BackgroundImage.RawFormat;
            }
            pnl_Tip.Visible = imageTip == "1";
            // The caller sizes the form to the picture: the picture keeps that room, and the tip and
            // the row of buttons are added above and below it.
            pic_View.Image = BackgroundImage;
            int width = Math.Max(Width, pnl_Button.PreferredSize.Width);
            int tip = imageTip == "1" ? pnl_Tip.GetPreferredSize(new Size(width, 0)).Height : 0;
            ClientSize = new Size(width, Height + tip + pnl_Button.PreferredSize.Height);
        }

        private void Chk_Tip_CheckedChanged(object sender, EventArgs e)
        {
            imageTip = chk_Tip.Checked ? "0" : "1";
        }

        private void Btn_Rotate_Click(object sender, EventArgs e)
        {
            if (BackgroundImage != null)
            {
                // A copy is turned: libgdiplus fails turning a JPEG decoded from a stream in place.
                Bitmap turned = new Bitmap(BackgroundImage);
                turned.RotateFlip(RotateFlipType.Rotate90FlipNone);
                BackgroundImage = turned;
                pic_View.Image = turned;
                isChange = true;
            }
        }

        /// <summary>
        /// A new picture keeps the file's own bytes; a turned one is saved again in its own format
        /// (PNG where that can't be written). A viewed picture that was not turned has nothing to
        /// hand back, so it closes as cancelled and the caller keeps its data.
        /// </summary>
        private void Btn_OK_Click(object sender, EventArgs e)
        {
            if (isChange)
            {
                using MemoryStream ms = new MemoryStream();
                ImageFormat format = picFormat == null || picFormat.Guid == ImageFormat.MemoryBmp.Guid ? ImageFormat.Png : picFormat;
                BackgroundImage.Save(ms, format);
                Pic_Data = Convert.ToBase64String(ms.ToArray());
            }
            else if (IsInsert && fileData != null)
            {
                Pic_Data = Convert.ToBase64String(fileData);
                isChange = true;
            }
            DialogResult = isChange ? DialogResult.OK : DialogResult.Cancel;
        }
    }
}
