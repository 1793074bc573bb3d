/*
 * Describes one laid-out line of text: the string, its first and last character indexes, its x,y
 * position, its maximum height and a font index. Every field is stored exactly as given.
 */
namespace ChaseWord
{
    public class LineInfo
    {
        public string str;
        public int firstCharIdx;
        public int lastCharIdx;
        public short x;
        public short y;
        public short maxheight;
        public short maxFontIdx;

        public LineInfo(string str, int firstCharIdx, int lastCharIdx, short x, short y, short maxheight, short maxFontIdx)
        {
            this.str = str;
            this.firstCharIdx = firstCharIdx;
            this.lastCharIdx = lastCharIdx;
            this.x = x;
            this.y = y;
            this.maxheight = maxheight;
            this.maxFontIdx = maxFontIdx;
        }
    }
}
