/*
 * Draws each list row itself: a selected row gets a light blue fill, other rows alternate between
 * white and a pale orange by index, and the item's text is drawn in black over the fill, centred
 * vertically.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ChaseWord
{
    public class Cw_ListBox : ListBox
    {
        private readonly Color RowBackColorAlt = Color.FromArgb(255, 239, 213);
        private readonly Color RowBackColorSel = Color.FromArgb(150, 200, 250);

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // Nothing is drawn when the list has no items.
            if (Items.Count > 0)
            {
                StringFormat strc = new() { LineAlignment = StringAlignment.Center };
                base.OnDrawItem(e);
                Brush brush;
                if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
                    brush = new SolidBrush(RowBackColorSel);
                else
                {
                    // Only unselected rows alternate: index 0 is white, 1 pale orange, 2 white
                    // again.
                    if (e.Index % 2 == 0)
                        brush = new SolidBrush(Color.White);
                    else
                        brush = new SolidBrush(RowBackColorAlt);
                }
                // The fill covers the whole row, so the focus rectangle and text drawn next sit on
                // top of it.
                e.Graphics.FillRectangle(brush, e.Bounds);
                e.DrawFocusRectangle();
                if (e.Font != null)
                    e.Graphics.DrawString(Items[e.Index].ToString(), e.Font, Brushes.Black, new RectangleF(e.Bounds.X, e.Bounds.Y, e.Bounds.Width, e.Bounds.Height), strc);
            }
        }
    }
}
