using System.Drawing.Printing;
using System.Windows.Forms;

namespace ChaseWord
{
    public partial class Print_Form : Form
    {
        private void PDocument_EndPrint(object? sender, PrintEventArgs e)
        {
            lines.Clear();
            prnStrs.Clear();
            linesPrinted = 0;
            // The preview counts as untouched only when Minimum, Maximum and Value are all zero;
            // once set, later print runs leave its range alone.
            if (pv is not null && pv.num_PageNumber.Maximum == pv.num_PageNumber.Minimum &&
                                  pv.num_PageNumber.Minimum == pv.num_PageNumber.Value &&
                                  pv.num_PageNumber.Value == (decimal)0)
            {
                // Minimum goes up before Maximum and Value, so Value is never below Minimum.
                pv.num_PageNumber.Minimum = (decimal)1;
                pv.num_PageNumber.Maximum = PageCount + pageNumber;
                pv.num_PageNumber.Value = pv.num_PageNumber.Minimum;
                pv.lab_PageCount.Text = (PageCount + pageNumber).ToString();
                pv.Focus();
            }
            // pageNumber is reset only after the preview range has used it.
            pageNumber = 0;// Reset for next print run.
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
