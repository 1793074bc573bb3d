/*
 * Per-character display state for the editor: a CharInfo holds a character's line, position, font
 * and style indexes, visibility, selection and repaint flag, and CharInfo_Src keeps just the four
 * appearance fields that are compared between repaints.
 */
using System.Windows.Forms.VisualStyles;

namespace ChaseWord.TextBase;

public class CharInfo
{
    /// <summary>
    /// Read as the caret's remembered horizontal position (Caret_Old_X) after edits and selection
    /// changes.
    /// </summary>
    public UInt16 idx_PosX;
    public UInt16 idx_Width;
    /// <summary>
    /// Index into the visible line list; characters created by edits and replaces start at -1.
    /// </summary>
    public Int16 line;
    public byte idx_Style;
    public Int16 idx_Fnt;
    public bool hide;
    public int posX;
    public int posY;
    public byte addWidth;
    public byte byteInfo;
    public UInt16 selectWidth;
    public Int16 viewIndex;
    /// <summary>
    /// Set for characters on the lines that Line_Updata_Calc picks for repainting.
    /// </summary>
    public bool needUpdata;
    public int foreColor;
    public bool isSelect;

    public CharInfo(UInt16 idx_PosX, UInt16 idx_Width, Int16 line, byte idx_Style,
        Int16 idx_Fnt, bool hide, int posX, int posY, byte addWidth, byte byteInfo,
        UInt16 selectWidth, Int16 viewIndex, bool needUpdata, int foreColor, bool isSelect)
    {
        this.idx_PosX = idx_PosX;
        this.idx_Width = idx_Width;
        this.line = line;
        this.idx_Style = idx_Style;
        this.idx_Fnt = idx_Fnt;
        this.hide = hide;
        this.posX = posX;
        this.posY = posY;
        this.addWidth = addWidth;
        this.byteInfo = byteInfo;
        this.selectWidth = selectWidth;
        this.viewIndex = viewIndex;
        this.needUpdata = needUpdata;
        this.foreColor = foreColor;
        this.isSelect = isSelect;
    }
}

/// <summary>
/// Snapshot of the visible characters' appearance, taken by Line_SaveShowInfo and compared in
/// Line_Updata_Calc to find which lines changed.
/// </summary>
public struct CharInfo_Src
{
    public readonly Int16 idx_Fnt;
    public readonly byte idx_Style;
    public readonly bool hide;
    public readonly bool isSelect;

    public CharInfo_Src(Int16 idx_Fnt, byte idx_Style, bool hide, bool isSelect)
    {
        this.idx_Fnt = idx_Fnt;
        this.idx_Style = idx_Style;
        this.hide = hide;
        this.isSelect = isSelect;
    }
}
