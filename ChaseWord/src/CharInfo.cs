/*
 * Holds the state of one character of text: its byte values and its model, font and style indices,
 * plus its position, size, drawing position, line, selection, spacing and update flag. All fields
 * are public and set directly, with no checks.
 */
namespace ChaseWord
{
    public class CharInfo
    {
        public byte byteInfo;
        public byte doubleChar;
        public sbyte idx_Model;
        public sbyte idx_Fnt;
        public byte idx_Style;
        public bool hide;
        public short idx_PosX;
        public short idx_PosY;
        public short width;
        public short height;
        public short ins;//绘制位置
        public short line;//绘制的行数
        public bool isSelect;//是否被选

        public byte alignment;//这个是用来显示字符对齐时用的，记录字间距

        public bool needUpdata;

        public short attIns;//附加的绘制位置，用来应付特殊情况比如选了一部分，掩盖了原来这个地方字符正常计算出的绘制位置或宽度


        public CharInfo(byte byteInfo, byte doubleChar, sbyte idx_Model, sbyte idx_Fnt, byte idx_Style, bool hide, short idx_PosX, short idx_PosY, short width, short height, short ins, short line, bool isSelect, byte alignment, bool needUpdata)
        {
            this.byteInfo = byteInfo;
            this.doubleChar = doubleChar;
            this.idx_Model = idx_Model;
            this.idx_Fnt = idx_Fnt;
            this.idx_Style = idx_Style;
            this.hide = hide;
            this.idx_PosX = idx_PosX;
            this.idx_PosY = idx_PosY;
            this.width = width;
            this.height = height;
            this.ins = ins;
            this.line = line;
            this.isSelect = isSelect;
            this.alignment = alignment;
            this.needUpdata = needUpdata;

            // attIns is not a parameter, so both constructors start it at 0; the short one chains
            // here.
            this.attIns = 0;
        }

        /// <summary>
        /// Use this before layout: position, size, drawing position, alignment and the flags start
        /// at zero or false, and line starts at -1 rather than 0.
        /// </summary>
        public CharInfo(byte byteInfo, byte doubleChar, sbyte idx_Model, sbyte idx_Fnt, byte idx_Style, bool hide)
            : this(byteInfo, doubleChar, idx_Model, idx_Fnt, idx_Style, hide, 0, 0, 0, 0, 0, -1, false, 0, false)
        {
        }
    }
}
