/*
 * Reads Envinfo, a block of "key=value" lines, and copies each recognised value into the matching
 * setting, then calls Env_Refresh. Most targets are on Cw; TitleFlag, MemoFlag, PicFlag, ReadOnly
 * and TabToSpace are reached without the Cw prefix. The settings cover the on-screen tree, editor
 * and memo panels with their fonts, colors and alignments, then print layout, vertical layout, the
 * remark label and the separator line. Each line goes through one long if/else chain keyed by
 * prefix: strings are stored as they are, booleans and numbers go through Convert or float.Parse,
 * colors through Cw_ColorTrans.StringToColor, and fonts through one shared FontConverter with a
 * fixed fallback per key. Keys absent from the text leave their settings unchanged, so Envinfo
 * need not list every key.
 */
#region

using System.CodeDom.Compiler;
using System.ComponentModel;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using ChaseWord;

#endregion

namespace ChaseWord;

public partial class MainFrm : Form
{
    #region 环境参数

    /// <summary>
    /// 设置指定环境
    /// </summary>
    private void Environment_SetDefEnv()
    {
        // One FontConverter is created up front and reused by every font branch below. It is
        // created even when Envinfo is empty and the loop never runs. Its ConvertFromString reads
        // the text form that FontConverter itself writes, such as "Microsoft YaHei UI, 12pt,
        // style=Bold", so a font saved through the same converter reads back to the same family,
        // size and style.
        var convert = new FontConverter();
        // An empty Envinfo skips all parsing, so every setting keeps its current value, but
        // Env_Refresh at the end still runs. A null Envinfo would throw here when Length is read,
        // so callers must pass at least an empty string.
        if (Envinfo.Length != 0)
        {
            // Carriage returns are stripped so that text with CRLF line ends splits cleanly on
            // '\n'. Without this, each value would end in '\r', and string settings such as the
            // flag symbols and print markers would keep that character. The cleaned text is
            // written back into Envinfo, so this call changes the field as well as reading it.
            Envinfo = Envinfo.Replace("\r", "");
            // The split yields one entry per line. A trailing newline or a blank line produces an
            // empty entry, which the '=' test below then skips. Example: "A=1\n\nB=2\n" gives four
            // entries, two of them empty.
            var s1 = Envinfo.Split('\n');
            // Each line is handled on its own, in text order. A line without '=' is ignored,
            // whether it is blank, a heading or stray text. If a key appears twice, the later line
            // wins, because each branch simply overwrites its target. A line whose key matches no
            // branch falls through the whole chain and is dropped without notice, so a misspelt
            // key has no effect.
            for (var v = 0; v <= s1.Length - 1; v++)
                if (s1[v].IndexOf("=", StringComparison.Ordinal) != -1)
                {
                    // Keys are matched with an ordinal StartsWith that includes the '=', so
                    // matching is exact and case-sensitive, and one key can never match a longer
                    // key that shares its start. A leading space before a key makes the line
                    // unmatched. The value is everything after the first '=', untrimmed, so a
                    // value may itself contain '='. Example: for "目录上下边距=40000", Convert.ToInt32
                    // gives 40000 and the (short) cast wraps it to -25536 without error. By
                    // contrast, 编辑器上下边距 goes through Convert.ToInt16, which throws for that same
                    // value.
                    if (s1[v].StartsWith("标题前导符=", StringComparison.Ordinal))
                        TitleFlag = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("注释标志符=", StringComparison.Ordinal))
                        MemoFlag = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("图片标志符=", StringComparison.Ordinal))
                        PicFlag = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("文档编辑模式=", StringComparison.Ordinal))
                        ReadOnly = Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("Tab键转空格数量=", StringComparison.Ordinal))
                        TabToSpace =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("是否显示状态栏=", StringComparison.Ordinal))
                        Cw.Scr_Show_Status =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("是否显示标题栏=", StringComparison.Ordinal))
                        Cw.Scr_Show_Title =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("是否显示目录栏=", StringComparison.Ordinal))
                        Cw.Scr_Show_List =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("是否显示注释栏=", StringComparison.Ordinal))
                        Cw.Scr_Show_Memo =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("目录栏宽度=", StringComparison.Ordinal))
                        Cw.Tree_Width =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("目录上下边距=", StringComparison.Ordinal))
                        Cw.Tree_Margin_Top =
                            (short)Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("目录左右边距=", StringComparison.Ordinal))
                        Cw.Tree_Margin_Left =
                            (short)Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("是否展开子目录=", StringComparison.Ordinal))
                        Cw.TreeNodeExpand =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("是否显示目录连接线=", StringComparison.Ordinal))
                        Cw.IsTreeLineShow =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("目录背景是否是图像=", StringComparison.Ordinal))
                        Cw.IsTreeBackimg =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("目录背景数据流=", StringComparison.Ordinal))
                        Cw.TreeBackImg = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("目录显示字体=", StringComparison.Ordinal))
                    {
                        // Font values are the only ones wrapped in try/catch. A malformed boolean,
                        // a non-numeric value, or a number out of range for Convert.ToByte (0 to
                        // 255) or Convert.ToInt16 throws out of the method. Lines after the
                        // failing one are then never read, and Env_Refresh is not reached. Fonts
                        // instead fall back to a fixed font for that one key, and parsing
                        // continues.
                        try
                        {
                            // The converter returns object, and the (Font) cast turns it into a
                            // Font. A converter error or a failed cast both land in the catch
                            // below. A blank value makes FontConverter return null rather than
                            // throw, so the property can end up null without the fallback being
                            // used.
                            Cw.TreeFont =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback for the tree font: 10.5pt in the default style, the same
                            // size as the memo display fallback further down.
                            Cw.TreeFont = new Font("Microsoft YaHei UI", 10.5f);
                        }
                    }
                    else if (s1[v].StartsWith("目录显示字体颜色=", StringComparison.Ordinal))
                        Cw.TreeFontColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("目录显示行间距=", StringComparison.Ordinal))
                        Cw.Tree_LineSpace =
                            (float)
                            Convert.ToDouble(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("目录显示字间距=", StringComparison.Ordinal))
                        Cw.Tree_WordSpace =
                            (float)
                            Convert.ToDouble(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("编辑器左右边距=", StringComparison.Ordinal))
                        Cw.Text_MarginLeft =
                            Convert.ToInt16(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("编辑器上下边距=", StringComparison.Ordinal))
                        Cw.Text_MarginTop =
                            Convert.ToInt16(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("注释栏左右边距=", StringComparison.Ordinal))
                        Cw.Memo_MarginLeft =
                            Convert.ToInt16(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("注释栏上下边距=", StringComparison.Ordinal))
                        Cw.Memo_MarginTop =
                            Convert.ToInt16(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("注释栏宽度=", StringComparison.Ordinal))
                        Cw.Memo_Width =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("注释编辑左右边距=", StringComparison.Ordinal))
                        Cw.Memo_Edit_MarginLeft =
                            Convert.ToInt16(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("注释编辑上下边距=", StringComparison.Ordinal))
                        Cw.Memo_Edit_MarginTop =
                            Convert.ToInt16(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("编辑器行间距=", StringComparison.Ordinal))
                        Cw.Text_LineSpace =
                            (float)Convert.ToDouble(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("编辑器字间距=", StringComparison.Ordinal))
                        Cw.Text_WordSpace =
                            (float)
                            Convert.ToDouble(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("注释行间距=", StringComparison.Ordinal))
                        Cw.Memo_LineSpace =
                            (float)
                            Convert.ToDouble(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("注释字间距=", StringComparison.Ordinal))
                        Cw.Memo_WordSpace =
                            (float)
                            Convert.ToDouble(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("注释编辑行间距=", StringComparison.Ordinal))
                        Cw.Memo_Edit_LineSpace =
                            (float)
                            Convert.ToDouble(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("注释编辑字间距=", StringComparison.Ordinal))
                        Cw.Memo_Edit_WordSpace =
                            (float)
                            Convert.ToDouble(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("标题栏字体=", StringComparison.Ordinal))
                    {
                        // Title-bar font, read with the same guarded pattern as the tree font, so
                        // a bad value here does not stop the lines after it.
                        try
                        {
                            // The converted font is stored directly. No size or style limits are
                            // applied, so whatever size the text names is used as given.
                            Cw.Fnt_Title =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 22pt bold, the same as the fallback for Fnt_Lever0
                            // below.
                            Cw.Fnt_Title = new Font("Microsoft YaHei UI", 22f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("正文字体=", StringComparison.Ordinal))
                    {
                        // Main editor font. Unlike the other font keys, this branch has a second
                        // step after the try/catch that derives styled variants. That step has to
                        // come after the catch so the variants are built from the font chosen
                        // here, whether parsed or fallback.
                        try
                        {
                            // Fnt_Edit is the base from which the three variants below copy their
                            // family name and size.
                            Cw.Fnt_Edit =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 12pt regular. It is non-null, so it passes the check
                            // below, and the variants are built from it too.
                            Cw.Fnt_Edit = new Font("Microsoft YaHei UI", 12f, FontStyle.Regular);
                        }

                        // A blank value gives null from FontConverter instead of throwing, so
                        // Fnt_Edit can be null here, and the variants then keep their previous
                        // values. The variants are rebuilt only when this key appears. Text
                        // without a 正文字体 line leaves Fnt_Italic, Fnt_Bold and Fnt_ItalicBold
                        // unchanged.
                        if (Cw.Fnt_Edit != null)
                        {
                            // Each variant takes only the name and size of Fnt_Edit, and the
                            // three-argument Font constructor measures size in points. Other style
                            // bits on Fnt_Edit, such as underline, are not carried over, and the
                            // sizes match Fnt_Edit only while it is measured in points. Example:
                            // an Fnt_Edit of SimSun 14pt with underline gives an italic SimSun
                            // 14pt without underline.
                            Cw.Fnt_Italic = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size, FontStyle.Italic);
                            // Bold variant, built by the same name-and-size rule as the italic
                            // one.
                            Cw.Fnt_Bold = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size, FontStyle.Bold);
                            // The style is the bitwise OR of Italic and Bold, so this single font
                            // is both italic and bold.
                            Cw.Fnt_ItalicBold =
                                new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size, FontStyle.Italic | FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("第二正文字体=", StringComparison.Ordinal))
                    {
                        // Second body font. Unlike Fnt_Edit, it gets no derived italic or bold
                        // variants here.
                        try
                        {
                            // Stored as converted. A blank value leaves Fnt_Edit_Sec null, because
                            // nothing checks it afterwards.
                            Cw.Fnt_Edit_Sec =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback matches the Fnt_Edit fallback: 12pt regular.
                            Cw.Fnt_Edit_Sec = new Font("Microsoft YaHei UI", 12f, FontStyle.Regular);
                        }
                    }
                    else if (s1[v].StartsWith("书名字体=", StringComparison.Ordinal))
                    {
                        // Font for book-title spans in the editor, guarded like the others.
                        try
                        {
                            // The (Font) cast works as in the other branches, and any failure
                            // moves to the fallback below.
                            Cw.Fnt_Book =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // This fallback uses the 楷体 family in bold at 12pt. It is the only
                            // on-screen fallback that does not use the Microsoft YaHei UI family.
                            Cw.Fnt_Book = new Font("楷体", 12f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("引用字体=", StringComparison.Ordinal))
                    {
                        // Font for reference spans. Its colour comes from the separate 引用颜色 key
                        // further down.
                        try
                        {
                            // The converted value replaces Cw.Fnt_Ref even when another reference
                            // font was set earlier in the same text.
                            Cw.Fnt_Ref =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 12pt italic, the same size as the body fallback but in
                            // italic.
                            Cw.Fnt_Ref = new Font("Microsoft YaHei UI", 12f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("注释标记字体=", StringComparison.Ordinal))
                    {
                        // Font for the memo marker drawn inside the text. Its colour is read
                        // separately from 注释标记颜色.
                        try
                        {
                            // The substring after the first '=' is handed to the shared converter,
                            // as in every font branch.
                            Cw.Fnt_MemoFlag =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 8pt regular, the smallest of the on-screen fallbacks.
                            Cw.Fnt_MemoFlag = new Font("Microsoft YaHei UI", 8f, FontStyle.Regular);
                        }
                    }
                    else if (s1[v].StartsWith("0号标题字体=", StringComparison.Ordinal))
                    {
                        // Heading fonts by level follow, from 0号 through 5号 and then one key for
                        // 6-9号. All of them use the same guarded pattern.
                        try
                        {
                            // Level-0 heading font, stored in Fnt_Lever0.
                            Cw.Fnt_Lever0 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // The heading fallbacks step down by 2pt per level, from 22pt bold
                            // here to 12pt at level 5, then 11pt for the last key.
                            Cw.Fnt_Lever0 = new Font("Microsoft YaHei UI", 22f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("1号标题字体=", StringComparison.Ordinal))
                    {
                        // Level-1 heading font.
                        try
                        {
                            // Stored in Fnt_Lever1 only when the value converts without error.
                            Cw.Fnt_Lever1 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 20pt bold, 2pt below level 0.
                            Cw.Fnt_Lever1 = new Font("Microsoft YaHei UI", 20f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("2号标题字体=", StringComparison.Ordinal))
                    {
                        // Level-2 heading font.
                        try
                        {
                            // Stored in Fnt_Lever2. A later duplicate 2号标题字体 line would replace
                            // it.
                            Cw.Fnt_Lever2 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 18pt bold.
                            Cw.Fnt_Lever2 = new Font("Microsoft YaHei UI", 18f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("3号标题字体=", StringComparison.Ordinal))
                    {
                        // Level-3 heading font.
                        try
                        {
                            // Stored in Fnt_Lever3.
                            Cw.Fnt_Lever3 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 16pt bold.
                            Cw.Fnt_Lever3 = new Font("Microsoft YaHei UI", 16f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("4号标题字体=", StringComparison.Ordinal))
                    {
                        // Level-4 heading font.
                        try
                        {
                            // Stored in Fnt_Lever4.
                            Cw.Fnt_Lever4 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 14pt bold.
                            Cw.Fnt_Lever4 = new Font("Microsoft YaHei UI", 14f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("5号标题字体=", StringComparison.Ordinal))
                    {
                        // Level-5 heading font.
                        try
                        {
                            // Stored in Fnt_Lever5.
                            Cw.Fnt_Lever5 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 12pt bold, the same size as the body fallback but bold.
                            Cw.Fnt_Lever5 = new Font("Microsoft YaHei UI", 12f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("6-9号标题字体=", StringComparison.Ordinal))
                    {
                        // The font key for the last heading field names the range 6-9号. The colour
                        // and alignment keys for the same field are spelt 6号标题颜色= and 6号标题对齐方式=,
                        // so any text written for this parser must use both spellings exactly.
                        try
                        {
                            // A single font is stored in Fnt_Lever6 for that whole key.
                            Cw.Fnt_Lever6 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 11pt bold, only 1pt below level 5, breaking the 2pt step
                            // of the levels above.
                            Cw.Fnt_Lever6 = new Font("Microsoft YaHei UI", 11f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("1号特定行字体=", StringComparison.Ordinal))
                    {
                        // The fonts for the five special lines (特定行 1 to 5) follow. Each has its
                        // own key and field, with identical fallbacks.
                        try
                        {
                            // Stored in Fnt_Summary1.
                            Cw.Fnt_Summary1 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 11pt italic, and it is the same for all five
                            // special-line fonts.
                            Cw.Fnt_Summary1 = new Font("Microsoft YaHei UI", 11f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("2号特定行字体=", StringComparison.Ordinal))
                    {
                        try
                        {
                            // Stored in Fnt_Summary2.
                            Cw.Fnt_Summary2 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            Cw.Fnt_Summary2 = new Font("Microsoft YaHei UI", 11f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("3号特定行字体=", StringComparison.Ordinal))
                    {
                        try
                        {
                            // Stored in Fnt_Summary3.
                            Cw.Fnt_Summary3 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Same 11pt italic fallback.
                            Cw.Fnt_Summary3 = new Font("Microsoft YaHei UI", 11f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("4号特定行字体=", StringComparison.Ordinal))
                    {
                        try
                        {
                            // Stored in Fnt_Summary4.
                            Cw.Fnt_Summary4 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Same 11pt italic fallback.
                            Cw.Fnt_Summary4 = new Font("Microsoft YaHei UI", 11f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("5号特定行字体=", StringComparison.Ordinal))
                    {
                        try
                        {
                            // Stored in Fnt_Summary5.
                            Cw.Fnt_Summary5 =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Same 11pt italic fallback as the other four special lines.
                            Cw.Fnt_Summary5 = new Font("Microsoft YaHei UI", 11f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("注释编辑字体=", StringComparison.Ordinal))
                    {
                        // Font for the memo editing area, kept separate from the memo display font
                        // in the next branch.
                        try
                        {
                            // Stored in Fnt_Memo_Edit.
                            Cw.Fnt_Memo_Edit =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 12pt regular, matching the main body fallback.
                            Cw.Fnt_Memo_Edit = new Font("Microsoft YaHei UI", 12f, FontStyle.Regular);
                        }
                    }
                    else if (s1[v].StartsWith("注释显示字体=", StringComparison.Ordinal))
                    {
                        // Font used to display memos, as opposed to editing them.
                        try
                        {
                            // Stored in Fnt_Memo. It is the last on-screen font key before the
                            // colour and alignment keys, which have no fallback.
                            Cw.Fnt_Memo =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 10.5pt regular. The alignment keys that follow use
                            // Convert.ToByte, so a value outside 0 to 255 throws there.
                            Cw.Fnt_Memo = new Font("Microsoft YaHei UI", 10.5f, FontStyle.Regular);
                        }
                    }
                    else if (s1[v].StartsWith("标题栏颜色=", StringComparison.Ordinal))
                        Cw.Clr_Title =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("正文颜色=", StringComparison.Ordinal))
                        Cw.Clr_Edit =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("第二正文颜色=", StringComparison.Ordinal))
                        Cw.Clr_Edit_Sec =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("书名颜色=", StringComparison.Ordinal))
                        Cw.Clr_Book =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("引用颜色=", StringComparison.Ordinal))
                        Cw.Clr_Ref =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("注释标记颜色=", StringComparison.Ordinal))
                        Cw.Clr_MemoFlag =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("MD格式斜体颜色=", StringComparison.Ordinal))
                        Cw.Clr_Italic =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("MD格式粗体颜色=", StringComparison.Ordinal))
                        Cw.Clr_Bold =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("MD格式粗斜体颜色=", StringComparison.Ordinal))
                        Cw.Clr_ItalicBold =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("0号标题颜色=", StringComparison.Ordinal))
                        Cw.Clr_Lever0 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("1号标题颜色=", StringComparison.Ordinal))
                        Cw.Clr_Lever1 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("2号标题颜色=", StringComparison.Ordinal))
                        Cw.Clr_Lever2 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("3号标题颜色=", StringComparison.Ordinal))
                        Cw.Clr_Lever3 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("4号标题颜色=", StringComparison.Ordinal))
                        Cw.Clr_Lever4 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("5号标题颜色=", StringComparison.Ordinal))
                        Cw.Clr_Lever5 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("6号标题颜色=", StringComparison.Ordinal))
                        Cw.Clr_Lever6 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("1号特定行颜色=", StringComparison.Ordinal))
                        Cw.Clr_Summary1 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("2号特定行颜色=", StringComparison.Ordinal))
                        Cw.Clr_Summary2 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("3号特定行颜色=", StringComparison.Ordinal))
                        Cw.Clr_Summary3 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("4号特定行颜色=", StringComparison.Ordinal))
                        Cw.Clr_Summary4 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("5号特定行颜色=", StringComparison.Ordinal))
                        Cw.Clr_Summary5 =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("注释编辑颜色=", StringComparison.Ordinal))
                        Cw.Clr_Memo_Edit =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("注释显示颜色=", StringComparison.Ordinal))
                        Cw.Clr_Memo =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("正文编辑背景颜色=", StringComparison.Ordinal))
                        Cw.Clr_Edit_BackColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("注释编辑背景颜色=", StringComparison.Ordinal))
                        Cw.Clr_Memo_Edit_BackColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("正文对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_Main_Edit = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                          1));
                    else if (s1[v].StartsWith("0号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_Lever0 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                       1));
                    else if (s1[v].StartsWith("1号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_Lever1 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                       1));
                    else if (s1[v].StartsWith("2号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_Lever2 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                       1));
                    else if (s1[v].StartsWith("3号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_Lever3 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                       1));
                    else if (s1[v].StartsWith("4号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_Lever4 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                       1));
                    else if (s1[v].StartsWith("5号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_Lever5 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                       1));
                    else if (s1[v].StartsWith("6号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_Lever6 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                       1));
                    else if (s1[v].StartsWith("1号特定行对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_summary1 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                         1));
                    else if (s1[v].StartsWith("2号特定行对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_summary2 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                         1));
                    else if (s1[v].StartsWith("3号特定行对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_summary3 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                         1));
                    else if (s1[v].StartsWith("4号特定行对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_summary4 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                         1));
                    else if (s1[v].StartsWith("5号特定行对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_summary5 = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                         1));
                    else if (s1[v].StartsWith("屏幕排版行对齐方式=", StringComparison.Ordinal))
                        Cw.Alg_Line = Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                     1));

                    else if (s1[v].StartsWith("打印_正文字体=", StringComparison.Ordinal))
                    {
                        // Keys with the 打印_ prefix fill the Prn_ print settings from here on.
                        // Their fonts use the same guarded pattern, with smaller fallback sizes
                        // than the on-screen ones.
                        try
                        {
                            // Print body font, stored in Prn_text_Fnt.
                            Cw.Prn_text_Fnt =
                                (Font)convert.ConvertFromString(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 9pt regular, 3pt below the on-screen body fallback of
                            // 12pt.
                            Cw.Prn_text_Fnt = new Font("Microsoft YaHei UI", 9f, FontStyle.Regular);
                        }
                    }
                    else if (s1[v].StartsWith("打印_第二正文字体=", StringComparison.Ordinal))
                    {
                        // Print font for the second body text.
                        try
                        {
                            // Stored in Prn_text_Fnt_Sec.
                            Cw.Prn_text_Fnt_Sec =
                                (Font)convert.ConvertFromString(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Same 9pt regular fallback as the print body font.
                            Cw.Prn_text_Fnt_Sec = new Font("Microsoft YaHei UI", 9f, FontStyle.Regular);
                        }
                    }
                    else if (s1[v].StartsWith("打印_0号字体=", StringComparison.Ordinal))
                    {
                        // The level-0 print heading key 打印_0号字体 fills Prn_Title_Fnt. Levels 1 to 6
                        // fill Prn_Level_N_Fnt.
                        try
                        {
                            // Stored in Prn_Title_Fnt.
                            Cw.Prn_Title_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 18pt bold, 4pt below the on-screen level-0 fallback of
                            // 22pt.
                            Cw.Prn_Title_Fnt = new Font("Microsoft YaHei UI", 18f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_1号字体=", StringComparison.Ordinal))
                    {
                        // Level-1 print heading font.
                        try
                        {
                            // Stored in Prn_Level_1_Fnt.
                            Cw.Prn_Level_1_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 16pt bold, 4pt below the on-screen level-1 fallback of
                            // 20pt.
                            Cw.Prn_Level_1_Fnt = new Font("Microsoft YaHei UI", 16f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_2号字体=", StringComparison.Ordinal))
                    {
                        // Level-2 print heading font.
                        try
                        {
                            // Stored in Prn_Level_2_Fnt.
                            Cw.Prn_Level_2_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 14pt bold, 18pt on screen minus 4.
                            Cw.Prn_Level_2_Fnt = new Font("Microsoft YaHei UI", 14f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_3号字体=", StringComparison.Ordinal))
                    {
                        // Level-3 print heading font.
                        try
                        {
                            // Stored in Prn_Level_3_Fnt.
                            Cw.Prn_Level_3_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 12pt bold, 16pt on screen minus 4.
                            Cw.Prn_Level_3_Fnt = new Font("Microsoft YaHei UI", 12f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_4号字体=", StringComparison.Ordinal))
                    {
                        // Level-4 print heading font.
                        try
                        {
                            // Stored in Prn_Level_4_Fnt.
                            Cw.Prn_Level_4_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 11pt bold. From this level on, the print steps shrink to
                            // 1pt: 11, 10, 9.
                            Cw.Prn_Level_4_Fnt = new Font("Microsoft YaHei UI", 11f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_5号字体=", StringComparison.Ordinal))
                    {
                        // Level-5 print heading font.
                        try
                        {
                            // Stored in Prn_Level_5_Fnt.
                            Cw.Prn_Level_5_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 10pt bold, 2pt below the on-screen level-5 fallback of
                            // 12pt.
                            Cw.Prn_Level_5_Fnt = new Font("Microsoft YaHei UI", 10f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_6号字体=", StringComparison.Ordinal))
                    {
                        // Level-6 print heading font. Unlike the on-screen key, it is spelt
                        // 打印_6号字体.
                        try
                        {
                            // Stored in Prn_Level_6_Fnt.
                            Cw.Prn_Level_6_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 9pt bold, the smallest print heading size.
                            Cw.Prn_Level_6_Fnt = new Font("Microsoft YaHei UI", 9f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_0号目录字体=", StringComparison.Ordinal))
                    {
                        // The fonts for the printed table of contents follow, one per level 0 to
                        // 6, in Prn_Menu_Title_Fnt and Prn_Menu_Level_N_Fnt.
                        try
                        {
                            // Stored in Prn_Menu_Title_Fnt.
                            Cw.Prn_Menu_Title_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // OR-ing Bold with itself is just Bold, so this fallback is plain 18pt
                            // bold, the same as the level-0 print heading fallback.
                            Cw.Prn_Menu_Title_Fnt =
                                new Font("Microsoft YaHei UI", 18f, FontStyle.Bold | FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_1号目录字体=", StringComparison.Ordinal))
                    {
                        // Contents font for level 1.
                        try
                        {
                            // Stored in Prn_Menu_Level_1_Fnt.
                            Cw.Prn_Menu_Level_1_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 16pt bold. Each contents fallback repeats the size of
                            // the print heading fallback for the same level.
                            Cw.Prn_Menu_Level_1_Fnt =
                                new Font("Microsoft YaHei UI", 16f, FontStyle.Bold | FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_2号目录字体=", StringComparison.Ordinal))
                    {
                        // Contents font for level 2.
                        try
                        {
                            // Stored in Prn_Menu_Level_2_Fnt.
                            Cw.Prn_Menu_Level_2_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 14pt bold.
                            Cw.Prn_Menu_Level_2_Fnt =
                                new Font("Microsoft YaHei UI", 14f, FontStyle.Bold | FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_3号目录字体=", StringComparison.Ordinal))
                    {
                        // Contents font for level 3. The catch names Exception instead of being
                        // bare, which has the same effect here as the other branches.
                        try
                        {
                            // Stored in Prn_Menu_Level_3_Fnt.
                            Cw.Prn_Menu_Level_3_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch (Exception)
                        {
                            // Fallback is 12pt bold.
                            Cw.Prn_Menu_Level_3_Fnt =
                                new Font("Microsoft YaHei UI", 12f, FontStyle.Bold | FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_4号目录字体=", StringComparison.Ordinal))
                    {
                        // Contents font for level 4.
                        try
                        {
                            // Stored in Prn_Menu_Level_4_Fnt.
                            Cw.Prn_Menu_Level_4_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 11pt bold.
                            Cw.Prn_Menu_Level_4_Fnt =
                                new Font("Microsoft YaHei UI", 11f, FontStyle.Bold | FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_5号目录字体=", StringComparison.Ordinal))
                    {
                        // Contents font for level 5.
                        try
                        {
                            // Stored in Prn_Menu_Level_5_Fnt.
                            Cw.Prn_Menu_Level_5_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 10pt bold.
                            Cw.Prn_Menu_Level_5_Fnt =
                                new Font("Microsoft YaHei UI", 10f, FontStyle.Bold | FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_6号目录字体=", StringComparison.Ordinal))
                    {
                        // Contents font for level 6.
                        try
                        {
                            // Stored in Prn_Menu_Level_6_Fnt.
                            Cw.Prn_Menu_Level_6_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 9pt bold, matching the level-6 print heading fallback.
                            Cw.Prn_Menu_Level_6_Fnt = new Font("Microsoft YaHei UI", 9f, FontStyle.Bold | FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("打印_注释字体=", StringComparison.Ordinal))
                    {
                        // Print font for memo text.
                        try
                        {
                            // Stored in Prn_Memo_Fnt.
                            Cw.Prn_Memo_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // With no style argument, the constructor gives a regular 8pt font,
                            // the same size as the on-screen memo marker fallback.
                            Cw.Prn_Memo_Fnt = new Font("Microsoft YaHei UI", 8f);
                        }
                    }
                    else if (s1[v].StartsWith("打印_引用字体=", StringComparison.Ordinal))
                    {
                        // The key for the print reference font, 打印_引用字体, fills Prn_User_Fnt.
                        try
                        {
                            // Stored in Prn_User_Fnt.
                            Cw.Prn_User_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 9pt regular. The on-screen reference fallback is italic,
                            // but this one is not.
                            Cw.Prn_User_Fnt = new Font("Microsoft YaHei UI", 9f);
                        }
                    }
                    else if (s1[v].StartsWith("打印_书名字体=", StringComparison.Ordinal))
                    {
                        // Print font for book titles.
                        try
                        {
                            // Stored in Prn_Book_Fnt.
                            Cw.Prn_Book_Fnt =
                                (Font)convert.ConvertFromString(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 9pt regular in the Microsoft YaHei UI family, unlike the
                            // on-screen book fallback, which is 楷体 bold.
                            Cw.Prn_Book_Fnt = new Font("Microsoft YaHei UI", 9f);
                        }
                    }
                    else if (s1[v].StartsWith("打印_特定行1字体=", StringComparison.Ordinal))
                    {
                        // Print fonts for the five special lines follow, keyed 打印_特定行1字体 to
                        // 打印_特定行5字体.
                        try
                        {
                            // Stored in Prn_Summary_01_Fnt.
                            Cw.Prn_Summary_01_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 9pt italic, 2pt below the on-screen special-line
                            // fallback of 11pt.
                            Cw.Prn_Summary_01_Fnt = new Font("Microsoft YaHei UI", 9f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("打印_特定行2字体=", StringComparison.Ordinal))
                    {
                        try
                        {
                            // Stored in Prn_Summary_02_Fnt.
                            Cw.Prn_Summary_02_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Same 9pt italic fallback.
                            Cw.Prn_Summary_02_Fnt = new Font("Microsoft YaHei UI", 9f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("打印_特定行3字体=", StringComparison.Ordinal))
                    {
                        try
                        {
                            // Stored in Prn_Summary_03_Fnt.
                            Cw.Prn_Summary_03_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Same 9pt italic fallback.
                            Cw.Prn_Summary_03_Fnt = new Font("Microsoft YaHei UI", 9f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("打印_特定行4字体=", StringComparison.Ordinal))
                    {
                        try
                        {
                            // Stored in Prn_Summary_04_Fnt.
                            Cw.Prn_Summary_04_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Same 9pt italic fallback.
                            Cw.Prn_Summary_04_Fnt = new Font("Microsoft YaHei UI", 9f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("打印_特定行5字体=", StringComparison.Ordinal))
                    {
                        try
                        {
                            // Stored in Prn_Summary_05_Fnt.
                            Cw.Prn_Summary_05_Fnt =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Same 9pt italic fallback as the other print special lines.
                            Cw.Prn_Summary_05_Fnt = new Font("Microsoft YaHei UI", 9f, FontStyle.Italic);
                        }
                    }
                    else if (s1[v].StartsWith("打印_正文颜色=", StringComparison.Ordinal))
                        Cw.Prn_text_Fnt_Color =
                            Cw_ColorTrans.StringToColor(
                                s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_第二正文颜色=", StringComparison.Ordinal))
                        Cw.Prn_text_Fnt_Sec_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_0号标题颜色=", StringComparison.Ordinal))
                        Cw.Prn_Title_Fnt_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_1号标题颜色=", StringComparison.Ordinal))
                        Cw.Prn_Level_1_Fnt_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_2号标题颜色=", StringComparison.Ordinal))
                        Cw.Prn_Level_2_Fnt_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_3号标题颜色=", StringComparison.Ordinal))
                        Cw.Prn_Level_3_Fnt_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_4号标题颜色=", StringComparison.Ordinal))
                        Cw.Prn_Level_4_Fnt_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_5号标题颜色=", StringComparison.Ordinal))
                        Cw.Prn_Level_5_Fnt_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_6号标题颜色=", StringComparison.Ordinal))
                        Cw.Prn_Level_6_Fnt_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_注释颜色=", StringComparison.Ordinal))
                        Cw.Prn_Memo_Fnt_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_引用颜色=", StringComparison.Ordinal))
                        Cw.Prn_User_Fnt_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_书名颜色=", StringComparison.Ordinal))
                        Cw.Prn_Book_Fnt_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_特定行1颜色=", StringComparison.Ordinal))
                        Cw.Prn_Summary_01_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_特定行2颜色=", StringComparison.Ordinal))
                        Cw.Prn_Summary_02_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_特定行3颜色=", StringComparison.Ordinal))
                        Cw.Prn_Summary_03_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_特定行4颜色=", StringComparison.Ordinal))
                        Cw.Prn_Summary_04_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_特定行5颜色=", StringComparison.Ordinal))
                        Cw.Prn_Summary_05_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_斜体颜色=", StringComparison.Ordinal))
                        Cw.Prn_MD_Italic_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_粗体颜色=", StringComparison.Ordinal))
                        Cw.Prn_MD_Bold_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_粗斜体颜色=", StringComparison.Ordinal))
                        Cw.Prn_MD_BoldItalic_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_正文对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Text_Middle =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_0号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Title_Middle =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_1号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Level_1_Middle =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_2号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Level_2_Middle =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_3号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Level_3_Middle =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_4号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Level_4_Middle =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_5号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Level_5_Middle =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_6号标题对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Level_6_Middle =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_特定行1对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Summary_01_Aligment =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_特定行2对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Summary_02_Aligment =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_特定行3对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Summary_03_Aligment =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_特定行4对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Summary_04_Aligment =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_特定行5对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Summary_05_Aligment =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_注释对齐方式=", StringComparison.Ordinal))
                        Cw.Prn_Memo_IsMiddle =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_是否打印页数信息=", StringComparison.Ordinal))
                        Cw.Prn_Page_Info =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_是否打印目录=", StringComparison.Ordinal))
                        Cw.Prn_List_Info =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_是否按章节分页=", StringComparison.Ordinal))
                        Cw.Prn_New_Page =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_注释打印方式=", StringComparison.Ordinal))
                        Cw.Prn_Memo =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_图片打印方式=", StringComparison.Ordinal))
                        Cw.Prn_Img =
                            Convert.ToByte(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_页数字体是否跟随目录=", StringComparison.Ordinal))
                        Cw.Prn_Menu_Number =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_目录颜色是否跟随=", StringComparison.Ordinal))
                        Cw.Prn_Menu_FontColor =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_注释标志前导符号=", StringComparison.Ordinal))
                        Cw.Prn_M_Before = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_注释标志结束符号=", StringComparison.Ordinal))
                        Cw.Prn_M_Last = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_注释标志符号=", StringComparison.Ordinal))
                        Cw.Prn_M_Info = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_图片标志前导符号=", StringComparison.Ordinal))
                        Cw.Prn_Pic_Before = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_图片标志结束符号=", StringComparison.Ordinal))
                        Cw.Prn_Pic_Last = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_图片标志符号=", StringComparison.Ordinal))
                        Cw.Prn_Pic_Info = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_目录连接符号=", StringComparison.Ordinal))
                        Cw.Prn_Menu_Flag = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_目录打印方式=", StringComparison.Ordinal))
                        Cw.Prn_MenuList_Style =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_目录标题字符串=", StringComparison.Ordinal))
                        Cw.Prn_MenuList_String = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_页数前导符号=", StringComparison.Ordinal))
                        Cw.Prn_PageFirstText = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_页数尾部符号=", StringComparison.Ordinal))
                        Cw.Prn_PageLastText = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_打印行距=", StringComparison.Ordinal))
                        Cw.Prn_LineHeight =
                            (float)
                            Convert.ToDouble(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_打印字间距=", StringComparison.Ordinal))
                        Cw.Prn_WordSpace =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_是否清除多余空行=", StringComparison.Ordinal))
                        Cw.Prn_ClearLine =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_是否打印引用标志_A=", StringComparison.Ordinal))
                        Cw.Prn_UserFlag_A =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_是否打印引用标志_B=", StringComparison.Ordinal))
                        Cw.Prn_UserFlag_B =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_是否打印书名标志_B=", StringComparison.Ordinal))
                        Cw.Prn_BookFlag_B =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_页数字体=", StringComparison.Ordinal))
                    {
                        try
                        {
                            // Stored in Prn_PageNumber_Font.
                            Cw.Prn_PageNumber_Font =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 9pt italic, the same as the print special-line
                            // fallbacks.
                            Cw.Prn_PageNumber_Font = new Font("Microsoft YaHei UI", 9f, FontStyle.Italic);
                        }
                    }

                    else if (s1[v].StartsWith("打印_页数颜色=", StringComparison.Ordinal))
                        Cw.Prn_PageNumberColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("打印_是否打印页数到页眉=", StringComparison.Ordinal))
                        Cw.Prn_PageNumber_Where =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_页数位置=", StringComparison.Ordinal))
                        Cw.Prn_PageNumber_Position =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_是否打印当前页第一个标题到页眉=", StringComparison.Ordinal))
                        Cw.Prn_AddFirstTitle_Header =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_是否打印页眉分隔线=", StringComparison.Ordinal))
                        Cw.Prn_Header_Line =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_是否打印页脚分隔线=", StringComparison.Ordinal))
                        Cw.Prn_Footer_Line =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));

                    else if (s1[v].StartsWith("打印_章节分页等级=", StringComparison.Ordinal))
                        Cw.Prn_New_Page_Lever =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_打印纸张名称=", StringComparison.Ordinal))
                        Cw.Prn_PaperName = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("打印_打印纸张宽度=", StringComparison.Ordinal))
                        Cw.Prn_PaperSize_Width =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_打印纸张高度=", StringComparison.Ordinal))
                        Cw.Prn_PaperSize_Height =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_打印上边距=", StringComparison.Ordinal))
                        Cw.Prn_PaperSize_Margin_Top =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_打印下边距=", StringComparison.Ordinal))
                        Cw.Prn_PaperSize_Margin_Bootom =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_打印左边距=", StringComparison.Ordinal))
                        Cw.Prn_PaperSize_Margin_Left =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_打印右边距=", StringComparison.Ordinal))
                        Cw.Prn_PaperSize_Margin_Right =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("打印_纸张方向=", StringComparison.Ordinal))
                        Cw.Prn_PaperSize_Landscape =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排背景是否是图像=", StringComparison.Ordinal))
                        Cw.Vert_IsBackimg =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排显示背景=", StringComparison.Ordinal))
                        Cw.Vert_Backimg_Str = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("竖排显示默认行间距=", StringComparison.Ordinal))
                        Cw.Vert_LineSpace =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排形式默认字间距=", StringComparison.Ordinal))
                        Cw.Vert_WordSpace =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("是否显示竖排框线=", StringComparison.Ordinal))
                        Cw.Vert_ShowLine =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("是否显示竖排边框=", StringComparison.Ordinal))
                        Cw.Vert_ShowRect =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排备注双行显示=", StringComparison.Ordinal))
                        Cw.Vert_MemoDoubleShow =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排是否打印背景=", StringComparison.Ordinal))
                        Cw.Vert_PrnBackImg =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排是否打印目录=", StringComparison.Ordinal))
                        Cw.Vert_PrnMenuList =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排引用是否视同注释=", StringComparison.Ordinal))
                        Cw.Vert_UserSameMemo =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排打印引用标志_A=", StringComparison.Ordinal))
                        Cw.Vert_UserFlag_A =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排打印引用标志_B=", StringComparison.Ordinal))
                        Cw.Vert_UserFlag_B =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排打印书名标志_B=", StringComparison.Ordinal))
                        Cw.Vert_BookFlag_B =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排框线宽度=", StringComparison.Ordinal))
                        Cw.Vert_LineWidth =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排边框宽度=", StringComparison.Ordinal))
                        Cw.Vert_RectWidth =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排边缘宽度=", StringComparison.Ordinal))
                        Cw.Vert_Margin =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排标题X轴偏移值=", StringComparison.Ordinal))
                        Cw.Vert_Titel_X_Offset =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排正文X轴偏移值=", StringComparison.Ordinal))
                        Cw.Vert_Text_X_Offset =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排引用X轴偏移值=", StringComparison.Ordinal))
                        Cw.Vert_User_X_Offset =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排书名X轴偏移值=", StringComparison.Ordinal))
                        Cw.Vert_Book_X_Offset =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排备注X轴偏移值=", StringComparison.Ordinal))
                        Cw.Vert_Memo_X_Offset =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排显示默认字体=", StringComparison.Ordinal))
                    {
                        // Fonts for the vertical layout follow. The vertical line and word spacing
                        // keys before this branch are read as integers, unlike the on-screen
                        // spacing keys, which are read as doubles.
                        try
                        {
                            // Stored in Vert_TextFont, the default font for vertical text.
                            Cw.Vert_TextFont =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 16pt bold.
                            Cw.Vert_TextFont = new Font("Microsoft YaHei UI", 16f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("竖排标题字体=", StringComparison.Ordinal))
                    {
                        // Title font for the vertical layout.
                        try
                        {
                            // Stored in Vert_TitleFont.
                            Cw.Vert_TitleFont =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 20pt bold, the largest of the vertical fallbacks.
                            Cw.Vert_TitleFont = new Font("Microsoft YaHei UI", 20f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("竖排备注字体=", StringComparison.Ordinal))
                    {
                        // Memo font for the vertical layout.
                        try
                        {
                            // Stored in Vert_MemoFont.
                            Cw.Vert_MemoFont =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 9pt regular.
                            Cw.Vert_MemoFont = new Font("Microsoft YaHei UI", 9f, FontStyle.Regular);
                        }
                    }
                    else if (s1[v].StartsWith("竖排引用字体=", StringComparison.Ordinal))
                    {
                        // The vertical reference font key, 竖排引用字体, fills Vert_UserFont.
                        try
                        {
                            // Stored in Vert_UserFont.
                            Cw.Vert_UserFont =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 16pt regular, the same size as the default vertical text
                            // fallback but not bold.
                            Cw.Vert_UserFont = new Font("Microsoft YaHei UI", 16f, FontStyle.Regular);
                        }
                    }
                    else if (s1[v].StartsWith("竖排书名字体=", StringComparison.Ordinal))
                    {
                        // Book-title font for the vertical layout.
                        try
                        {
                            // Stored in Vert_BookFont.
                            Cw.Vert_BookFont =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 16pt regular, identical to the vertical reference
                            // fallback.
                            Cw.Vert_BookFont = new Font("Microsoft YaHei UI", 16f, FontStyle.Regular);
                        }
                    }
                    else if (s1[v].StartsWith("竖排显示默认颜色=", StringComparison.Ordinal))
                        Cw.Vert_TextFontColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("竖排标题颜色=", StringComparison.Ordinal))
                        Cw.Vert_TitleFontColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("竖排备注颜色=", StringComparison.Ordinal))
                        Cw.Vert_MemoFontColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("竖排引用字体颜色=", StringComparison.Ordinal))
                        Cw.Vert_UserFontColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("竖排书名字体颜色=", StringComparison.Ordinal))
                        Cw.Vert_BookFontColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("竖排边框颜色=", StringComparison.Ordinal))
                        Cw.Vert_RectColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("竖排框线颜色=", StringComparison.Ordinal))
                        Cw.Vert_LineColor =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("竖排打印纸张名称=", StringComparison.Ordinal))
                        Cw.Vert_Prn_PaperName = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("竖排打印纸张宽度=", StringComparison.Ordinal))
                        Cw.Vert_Prn_PaperSize_Width =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排打印纸张高度=", StringComparison.Ordinal))
                        Cw.Vert_Prn_PaperSize_Height =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排打印上边距=", StringComparison.Ordinal))
                        Cw.Vert_Prn_PaperSize_Margin_Top =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排打印下边距=", StringComparison.Ordinal))
                        Cw.Vert_Prn_PaperSize_Margin_Bootom =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排打印左边距=", StringComparison.Ordinal))
                        Cw.Vert_Prn_PaperSize_Margin_Left =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排打印右边距=", StringComparison.Ordinal))
                        Cw.Vert_Prn_PaperSize_Margin_Right =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("竖排打印是否打印版心=", StringComparison.Ordinal))
                        Cw.Vert_Prn_PaperSize_Center =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("注释标签标题字体=", StringComparison.Ordinal))
                    {
                        // Title font for the memo label (注释标签). Its colour comes from the next
                        // key.
                        try
                        {
                            // Stored in Remark_Title_Font.
                            Cw.Remark_Title_Font =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 12pt bold.
                            Cw.Remark_Title_Font = new Font("Microsoft YaHei UI", 12f, FontStyle.Bold);
                        }
                    }
                    else if (s1[v].StartsWith("注释标签标题颜色=", StringComparison.Ordinal))
                        Cw.Remark_Title_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("注释标签正文字体=", StringComparison.Ordinal))
                    {
                        try
                        {
                            // Stored in Remark_Text_Font.
                            Cw.Remark_Text_Font =
                                (Font)convert.ConvertFromString(
                                    s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                        }
                        catch
                        {
                            // Fallback is 11pt regular.
                            Cw.Remark_Text_Font = new Font("Microsoft YaHei UI", 11f, FontStyle.Regular);
                        }
                    }
                    else if (s1[v].StartsWith("注释标签正文颜色=", StringComparison.Ordinal))
                        Cw.Remark_Text_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("注释标签背景图像=", StringComparison.Ordinal))
                        Cw.Remark_Background = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("注释标签背景是否是图片=", StringComparison.Ordinal))
                        Cw.Remark_Background_IsImg =
                            Convert.ToBoolean(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("分隔线线宽=", StringComparison.Ordinal))
                        Cw.Line_Height =
                            Convert.ToInt32(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("分隔线颜色=", StringComparison.Ordinal))
                        Cw.Line_Color =
                            Cw_ColorTrans.StringToColor(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) +
                                                                        1));
                    else if (s1[v].StartsWith("分隔线线型=", StringComparison.Ordinal))
                        Cw.Line_Style = s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1);
                    else if (s1[v].StartsWith("分隔线线长=", StringComparison.Ordinal))
                        Cw.Line_Lenght = float.Parse(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                    else if (s1[v].StartsWith("分隔线间隔=", StringComparison.Ordinal))
                        Cw.Line_Space = float.Parse(s1[v].Substring(s1[v].IndexOf("=", StringComparison.Ordinal) + 1));
                }
        }

        // Runs once, after every line has been applied, so it sees the fully updated settings. It
        // runs whether or not Envinfo had content, but it is skipped if any unguarded conversion
        // above throws.
        Env_Refresh();
    }

    #endregion
}
