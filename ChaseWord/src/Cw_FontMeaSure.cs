/*
 * Groups a fixed set of characters by their rendered pixel width in a given font. Create_WidthList
 * measures each character on this control's graphics surface. It then appends the character to the
 * entry with the same width, or adds a new entry. Entries are in order of first appearance of each
 * width. The result lives in a static list shared by all instances, so each call clears and
 * replaces the previous results.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// One width and the string of every measured character that renders at that width.
    /// </summary>
    public class EastChar
    {
        public short charWidth = 0;
        public string charList;
        public EastChar(short charWidth, string eastChar)
        {
            this.charWidth = charWidth;
            charList = eastChar;
        }
    }
    public class Cw_FontMeaSure : System.Windows.Forms.Control
    {
        /// <summary>
        /// Width and height of the bounding size passed to each measurement.
        /// </summary>
        private const int max = 2000;
        public static List<EastChar> lst_EastChar = new List<EastChar>();
        private const string eastChar = @"!""#$%&',/:;<=>@0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_`|~¡¢£¤¥¦§¨©ª«¬­®¯°±²³´µ¶·¸¹º»¼½¾¿ÀÁÂÃÄÅÆÇÈÉÊËÌÍÎÏÐÑÒÓÔÕÖ×ØÙÚÛÜÝÞßàáâãäåæçèéêëìíîïðñòóôõö÷øùúûüýþÿĀāĒēĔĕĚěĢģĪīĬĭıĲĳĸĿŀŃńŇňŌōŎŏŒœŞşŠšŢţŪūŴŵŶŷŸŽžƒǍǎǏǐǑǒǓǔǕǖǗǘǙǚǛǜǸǹǺǻǼǽǾǿȘșȚțɑɡʤˆˇˉˊ˘ˋ˙˚˛˜˝̦΄΅ΆΈΉΊΌΎΏΐΑΒΓΔΕΖΗΘΙΚΛΜΝΞΟΠΡΣΤΥΦΧΨΩΪΫάέήίΰαβγδεζηθικλμνξοπρςστυφχψωϊϋόύώЁЍЎАБВГДЕЖЗИЙКЛМНОПРСТУФХЦЧШЩЪЬЭЮЯабвгдежзийклмнопрстуфхцчшщъыьэюяё৲৳฿៛ẀẁẂẃẄẅỲỳ‐–—―‖‘’‚‛“”„‟†‡•‥…‰′″‴‵‶‷‹›※‽⁄₠₡₢₣₤₦₧₨₩₪₫€₮₯₰₱₸₹₺₽℃℅℉ℓ№℗℡™Ω℮⅍ⅎ⅓⅔⅛⅜⅝⅞";
        public List<EastChar> Create_WidthList(Font font)
        {
            lst_EastChar.Clear();
            System.Drawing.Graphics graphics = this.CreateGraphics();//创建gdi+操作对象
            for (int i = 0; i < eastChar.Length; i++)
            {
                // NoPrefix makes '&' measure as a literal character rather than a mnemonic marker.
                // NoPadding leaves out the extra side padding TextRenderer adds by default.
                short my_width = Convert.ToInt16(TextRenderer.MeasureText(graphics, eastChar[i].ToString(), font, new System.Drawing.Size(max, max), TextFormatFlags.NoPrefix | TextFormatFlags.NoPadding).Width);

                if (lst_EastChar.Count == 0)
                {
                    lst_EastChar.Add(new EastChar(my_width, eastChar[i].ToString()));
                }
                else
                {
                    // If 'A' and 'B' both measure 8 pixels, the entry for 8 becomes (8, "AB") and
                    // no second entry is created.
                    bool found = false;
                    for (int j = 0; j < lst_EastChar.Count; j++)
                    {
                        if (lst_EastChar[j].charWidth == my_width)
                        {
                            lst_EastChar[j].charList = string.Concat(lst_EastChar[j].charList, eastChar[i]);
                            found = true;
                            break;
                        }
                    }
                    if (!found)
                    {
                        lst_EastChar.Add(new EastChar(my_width, eastChar[i].ToString()));
                    }
                }
            }
            graphics.Dispose();
            return lst_EastChar;
        }
    }
}
