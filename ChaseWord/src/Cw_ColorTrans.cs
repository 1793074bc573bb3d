/*
 * Converts colors to and from comma-separated decimal strings, either "A,R,G,B" or "R,G,B". For
 * example, Color.FromArgb(128,255,0,10) becomes "128,255,0,10". Parsing returns opaque black for
 * empty input and for any exception. The static channel fields only hold the channels of the last
 * color formatted; parsing does not read them.
 */
using System;
using System.Drawing;

namespace ChaseWord
{
    public static class Cw_ColorTrans
    {
        private static int A; //透明色
        private static int R; //红色
        private static int G; //绿色
        private static int B; //蓝色

        static Cw_ColorTrans()
        {
            A = 255;
            R = 0;
            G = 0;
            B = 0;
        }

        //根据Color生成字符串
        public static string CololrToString(Color cr)
        {
            A = cr.A;
            R = cr.R;
            G = cr.G;
            B = cr.B;

            return A.ToString() + "," + R.ToString() + "," + G.ToString() + "," + B.ToString();
        }

        //根据字符串解析成Color
        public static Color StringToColor(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                try
                {
                    string[] strArray = str.Split(',');
                    // Parts beyond the fourth are ignored. Fewer than four parts, a non-number, or
                    // a value outside 0–255 such as 300 throws, and the catch turns that into
                    // opaque black.
                    Color cr = Color.FromArgb(Convert.ToInt32(strArray[0]), Convert.ToInt32(strArray[1]), Convert.ToInt32(strArray[2]), Convert.ToInt32(strArray[3]));
                    return cr;
                }
                catch
                {
                    return Color.FromArgb(255, 0, 0, 0);
                }
            }
            else
            {
                return Color.FromArgb(255, 0, 0, 0);
            }
        }

        //根据Color生成字符串(这个是用在综合编辑时的节目列表和通用模式下使用的)
        public static string RGBCololrToString(Color cr)
        {
            R = cr.R;
            G = cr.G;
            B = cr.B;

            return R.ToString() + "," + G.ToString() + "," + B.ToString();
        }

        //根据字符串解析成Color
        public static Color StringToColorRGB(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                try
                {
                    string[] strArray = str.Split(',');
                    // The three-argument FromArgb sets alpha to 255, so both the parsed color and
                    // the fallback are opaque.
                    Color cr = Color.FromArgb(Convert.ToInt32(strArray[0]), Convert.ToInt32(strArray[1]), Convert.ToInt32(strArray[2]));
                    return cr;
                }
                catch
                {
                    return Color.FromArgb(0, 0, 0);
                }
            }
            else
            {
                return Color.FromArgb(0, 0, 0);
            }
        }
    }
}
