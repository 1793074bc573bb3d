/*
 * Drives a print preview window in which the user picks a printer, a page layout, a zoom level and
 * a page to show, then prints the document attached to the print dialog. The page box is the one
 * place that moves the preview's start page: mouse wheel and arrow keys change the box, and its
 * ValueChanged handler turns the 1-based number into the 0-based StartPage. Form-level function
 * keys repeat the radio buttons and jump focus between controls. A shared flag tells whether
 * Escape should close the form or only leave the scale list.
 */
using ChaseWord.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ChaseWord {
    public partial class PrintView_Form : Form{
        /// <summary>
        /// True while the scale list was opened with F8. The next Escape then clears it instead of
        /// closing the form.
        /// </summary>
        bool isChildKey = false;
        /// <summary>
        /// Holds at least the default printer. Load relies on this when it selects index 0.
        /// </summary>
        private readonly List<string> print = Cprinter.GetLocalPrinter();
        public PrintView_Form(){
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            InitializeComponent();
            this.Icon = Resources.File_Export;
            // The wheel handler is attached here in code rather than in InitializeComponent.
            this.pC.MouseWheel += PC_MouseWheel;
        }

        private void PrintView_Form_Load(object sender, EventArgs e){
            isChildKey = false;
            try{
                printList.Items.Clear();
                for (int i = 0; i < print.Count; i++) printList.Items.Add(print[i]);
                // Selecting index 0 raises PrintList_SelectedIndexChanged, which points the
                // dialog's document at the default printer. Scale index 0 turns on auto zoom.
                printList.SelectedIndex = 0;
                cmb_Scale.SelectedIndex = 0;
                pC.Focus();
            }catch{ MessageBox.Show(Strings.ChaseWord_00173); }
        }
        /// <summary>
        /// A wheel turn away from the user goes back one page and a turn toward the user goes
        /// forward one page. The checks keep the value inside the box's Minimum and Maximum.
        /// </summary>
        void PC_MouseWheel(object sender, MouseEventArgs e){
            if (e.Delta > 0){
                if (num_PageNumber.Value > num_PageNumber.Minimum) {
                    // The page box change moves StartPage through its ValueChanged handler.
                    num_PageNumber.Value = num_PageNumber.Value - 1;
                } 
            }else{
                if (num_PageNumber.Value < num_PageNumber.Maximum) {
                    num_PageNumber.Value = num_PageNumber.Value + 1;
                }
            }
        }

        /// <summary>
        /// All five layout radio buttons share this handler. It reads whichever one is checked, and
        /// the last branch gives the 4 by 2 layout.
        /// </summary>
        private void Rb_Single_Click(object sender, EventArgs e){
            if (rb_Single.Checked) {
                pC.Columns = 1; 
                pC.Rows = 1;
            }else if (rb_Double.Checked){
                pC.Columns = 2; 
                pC.Rows = 1;
            }else if (rb_Four.Checked){ 
                pC.Columns = 2; 
                pC.Rows = 2;
            }else if (rb_Six.Checked){ 
                pC.Columns = 3; 
                pC.Rows = 2;
            }else{
                pC.Columns = 4; 
                pC.Rows = 2;
            }
            // Going back to auto zoom lets the new grid of pages fit the control.
            cmb_Scale.SelectedIndex = 0;
            pC.Focus();
        }

        /// <summary>
        /// Index 0 means auto zoom. Indexes 1 to 12 set a fixed zoom, so index 3 gives 0.75.
        /// </summary>
        private void Cmb_Scale_SelectedIndexChanged(object sender, EventArgs e){
            if (cmb_Scale.SelectedIndex != 0){
                pC.AutoZoom = false;
                switch (cmb_Scale.SelectedIndex) {
                    case 1: pC.Zoom = 0.25; break;
                    case 2: pC.Zoom = 0.5;  break;
                    case 3: pC.Zoom = 0.75; break;
                    case 4: pC.Zoom = 1.0;  break;
                    case 5: pC.Zoom = 1.25; break;
                    case 6: pC.Zoom = 1.5;  break;
                    case 7: pC.Zoom = 1.75; break;
                    case 8: pC.Zoom = 2.0;  break;
                    case 9: pC.Zoom = 2.5;  break;
                    case 10: pC.Zoom = 3.0; break;
                    case 11: pC.Zoom = 4.0; break;
                    case 12: pC.Zoom = 5.0; break;
                }
            }else pC.AutoZoom = true;
        }
        private void Num_PageNumber_ValueChanged(object sender, EventArgs e){
            try{
                // The box counts pages from 1 while StartPage counts from 0, so page 3 becomes
                // StartPage 2.
                pC.StartPage = (int)num_PageNumber.Value - 1;
            }
            catch { pC.StartPage = 0; }
        }

        private void Btn_Print_Click(object sender, EventArgs e){
            try{ 
                // The preview left its own controller on the document (Mono): print through a printer's.
                if (pd.Document != null) pd.Document.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
                // If the print fails, the catch below disposes the document.
                pd.Document?.Print();
            }catch { pd.Document?.Dispose(); }
        }

        private void PrintList_SelectedIndexChanged(object sender, EventArgs e){
            // Changing the selected printer retargets the dialog's document.
            if (pd.Document != null && printList.SelectedItem != null) pd.Document.PrinterSettings.PrinterName = printList.SelectedItem.ToString();
        }

        private void PC_KeyUp(object sender, KeyEventArgs e){
            if (e.Modifiers == Keys.Control){
                // Ctrl with Down or Right goes to the last page. Ctrl with Up or Left goes to the
                // first page.
                if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right) { num_PageNumber.Value = num_PageNumber.Maximum; pC.Focus();}
                else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left) { num_PageNumber.Value = num_PageNumber.Minimum; pC.Focus(); }
            }else{
                if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Left) {
                    // StartPage equals the current page number minus one, so StartPage 4 (page 5)
                    // sets the box to 4 and shows page 4.
                    if (pC.StartPage > 0) num_PageNumber.Value = pC.StartPage;
                    pC.Focus();
                }else if (e.KeyCode == Keys.Down || e.KeyCode == Keys.Right){
                    // StartPage plus two is the next page's number, so StartPage 4 sets the box to
                    // 6. The guard keeps the value at or below Maximum.
                    if (pC.StartPage < num_PageNumber.Maximum - 1) num_PageNumber.Value = pC.StartPage + 2;
                    pC.Focus();
                }else if (e.KeyCode == Keys.Home) { num_PageNumber.Value = num_PageNumber.Minimum; pC.Focus(); }
                else if (e.KeyCode == Keys.End) { num_PageNumber.Value = num_PageNumber.Maximum; pC.Focus(); }
                else if (e.KeyCode == Keys.F8) cmb_Scale.Focus();
                else if (e.KeyCode == Keys.F9) num_PageNumber.Focus();
                else if (e.KeyCode == Keys.F11) printList.Focus();
            }

            // Brings the box back in line with StartPage if the preview moved on its own, as long
            // as StartPage plus one still fits under Maximum.
            if (pC.StartPage < num_PageNumber.Maximum && num_PageNumber.Value != pC.StartPage + 1){
                num_PageNumber.Value = pC.StartPage + 1;
            }
        }

        private void PC_MouseClick(object sender, MouseEventArgs e){ pC.Focus(); }

        /// <summary>
        /// With KeyPreview on, these keys work whichever control has focus.
        /// </summary>
        private void PrintView_Form_KeyUp(object sender, KeyEventArgs e){
            switch (e.KeyCode){
                case Keys.Escape:
                    // Escape after F8 only ends the scale-list mode and leaves the form open.
                    if (!isChildKey) Close();
                    else isChildKey = false;
                    pC.Focus(); 
                    break;

                case Keys.F1:
                    // Setting Checked does not raise Click, so each layout case also sets Columns
                    // and Rows itself.
                    rb_Single.Checked = true;
                    pC.Columns = 1;
                    pC.Rows = 1;
                    cmb_Scale.SelectedIndex = 0;
                    pC.Focus();
                    break;

                case Keys.F2:
                    rb_Double.Checked = true;
                    pC.Columns = 2;
                    pC.Rows = 1;
                    cmb_Scale.SelectedIndex = 0;
                    pC.Focus();
                    break;

                case Keys.F3:
                    rb_Four.Checked = true;
                    pC.Columns = 2;
                    pC.Rows = 2;
                    cmb_Scale.SelectedIndex = 0;
                    pC.Focus();
                    break;

                case Keys.F4:
                    rb_Six.Checked = true;
                    pC.Columns = 3;
                    pC.Rows = 2;
                    cmb_Scale.SelectedIndex = 0;
                    pC.Focus();
                    break;

                case Keys.F5:
                    rb_Eight.Checked = true;
                    pC.Columns = 4;
                    pC.Rows = 2;
                    cmb_Scale.SelectedIndex = 0;
                    pC.Focus();
                    break;

                case Keys.F8:
                    isChildKey = true;
                    cmb_Scale.DroppedDown = true;
                    cmb_Scale.Focus();
                    break;

                case Keys.F9: num_PageNumber.Focus(); break;
                case Keys.F11: printList.Focus(); break;

                case Keys.F12: pC.Focus(); break;

                case Keys.F6:
                case Keys.F7:
                case Keys.F10:
                // F6, F7 and F10 are caught here and deliberately do nothing.
                break;
            }
        }

        private void Cmb_Scale_KeyUp(object sender, KeyEventArgs e){
            // Enter confirms the chosen scale and leaves scale-list mode, so a later Escape closes
            // the form again.
            if (e.KeyCode == Keys.Escape) pC.Focus();
            else if (e.KeyCode == Keys.Enter){ isChildKey = false; pC.Focus(); }
        }
    }
}
