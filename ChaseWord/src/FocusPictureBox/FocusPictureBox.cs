/*
 * Provides a PictureBox that can take keyboard focus and be reached by Tab, and that outlines
 * itself with a focus rectangle while focused. Entering and leaving repaint the control so the
 * rectangle appears and disappears.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ChaseWord.FocusPictureBox
{
    public class FocusPictureBox : PictureBox
    {
        private IContainer components = null;

        [Browsable(true)]
        [Localizable(true)]
        [Category("Appearance")]
        [DefaultValue(null)]
        [Description("编辑边界距离")]
        public int UserMargins { set; get; } = 30;
        public FocusPictureBox() : base()
        {
            this.InitializeComponent();
            // Selectable lets the control receive focus; UserMouse makes it handle mouse input
            // itself.
            this.SetStyle(ControlStyles.Selectable, true);
            this.SetStyle(ControlStyles.UserMouse, true);
            this.TabStop = true;
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            if (this.Focused)
                ControlPaint.DrawFocusRectangle(pe.Graphics, this.ClientRectangle);
            base.OnPaint(pe);
        }
        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            // Invalidating forces OnPaint to rerun, which checks Focused to add or remove the
            // rectangle.
            this.Invalidate();
        }

        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            this.Invalidate();
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FocusPictureBox));
            (this as ISupportInitialize).BeginInit();
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            (this as ISupportInitialize).EndInit();
            ResumeLayout(false);
        }
    }
}
