using System;
using System.Drawing;

namespace ChaseWord
{
    /// <summary>The primary screen's resolution, from which the forms scale their layout.</summary>
    public static class Cw_PrimaryScreen
    {
        /// <summary>Horizontal dots per inch of the screen (96 at 100%).</summary>
        public static float DpiX
        {
            get
            {
                using (Graphics g = Graphics.FromHwnd(IntPtr.Zero))
                {
                    return g.DpiX;
                }
            }
        }
    }
}
