namespace ChaseWord.TextBase;

/// <summary>CharInfo.byteInfo of a character: 2 marks the second (low surrogate) unit of a two-unit character.</summary>
public enum Cbyte
{
    LowSur = 2,
}

/// <summary>The navigation keys that ProcessCmdKey hands to KeyEventPress.</summary>
public enum EnumGetString
{
    Home = 0,
    End = 1,
    Left = 2,
    Right = 3,
    Up = 4,
    Down = 5,
    PageUp = 8,
    PageDown = 9,
    Ctrl_Home = 10,
    Ctrl_End = 11,
}

public static class Utils
{
    /// <summary>CharInfo.idx_Fnt of a new character; 7 is what every other placeholder entry passes.</summary>
    public enum CharType
    {
        ASCII字符 = 7,
    }
}
