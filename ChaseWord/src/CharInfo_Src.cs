/*
 * Holds per-character formatting: a signed font index, a style index, and hidden and selected
 * flags, all set directly by the constructor.
 */
namespace ChaseWord
{
    public class CharInfo_Src
    {
        public sbyte idx_Fnt;
        public byte idx_Style;
        public bool hide;
        public bool isSelect;//是否被选

        public CharInfo_Src(sbyte idx_Fnt, byte idx_Style, bool hide, bool isSelect)
        {
            this.idx_Fnt = idx_Fnt;
            this.idx_Style = idx_Style;
            this.hide = hide;
            this.isSelect = isSelect;
        }
    }
}
