/*
 * One laid-out visible line: characters firstCharIdx through lastCharIdx inclusive, top y and
 * maxheight in pixels, and str, its text, filled by Line_CreatShowString so repaints can compare
 * lines.
 */
namespace ChaseWord.TextBase;

public class LineInfo
{
    public readonly UInt16 firstCharIdx;
    public readonly UInt16 lastCharIdx;
    public readonly UInt16 line;
    public readonly UInt16 maxheight;
    public readonly int y;
    public string str;

    public LineInfo(UInt16 firstCharIdx, UInt16 lastCharIdx, UInt16 line, UInt16 maxheight, int y, string str)
    {
        this.firstCharIdx = firstCharIdx;
        this.lastCharIdx = lastCharIdx;
        this.line = line;
        this.maxheight = maxheight;
        this.y = y;
        this.str = str;
    }
}
