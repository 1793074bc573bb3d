/*
 * Lays out the visible part of the control's text and draws line decorations over it. Layout walks
 * characters from Scr_Start, writes each one's line number, size and spacing into
 * Lst_CharInfo_Text, and appends one LineInfo per visual line to Lst_LineInfo, wrapping at the
 * control width. Line_ShowCurrLine and Line_Resize_Create move the window (Scr_Start to Scr_End)
 * until scr_CurrIdx falls inside it, then refresh and reposition the caret. The remaining helpers
 * find logical line bounds in Text, map a font index to a Font and Color, and draw wavy, straight
 * and strike lines over a character range; the drawing helpers read positions that layout must
 * have filled in first.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace ChaseWord.TextRich;

public partial class TextRich : Control
{
    #region 辅助函数

    #region 行操作辅助函数

    /// <summary>
    /// Rebuilds the shown lines, then repairs the caret state. When the caret index lies outside
    /// the window, Line_ShowCurrLine shifts the window first. Caret_Line is then read back from the
    /// caret character's laid-out line, so scr_CurrIdx must be a valid index into Lst_CharInfo_Text
    /// here.
    /// </summary>
    private void Line_Resize_Create()
    {
       Creat_Show_Line();
       if (Lst_LineInfo.Count > 0)
       {
          // The window test is inclusive at both ends: with Scr_Start 10 and Scr_End 40, a caret
          // at 40 needs no shift but one at 41 does.
          if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End) Line_ShowCurrLine(); //设置新的交集初始点
          Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
       }
       else
       {
          scr_CurrIdx = Scr_Start;
          Caret_X = MarginLeft;
          Caret_Y = MarginTop;
          Caret_Line = 0;
       }

       //对应屏幕刷新，在立即刷新交集状态，
       Refresh();
       //光标重定位
       MyCaret_Updata();
    }

    #region 文本显示

    //改变scroll值时候调用，调整交集，（在交集不能完整包含窗口文本时使用，若交集完整包含窗口文本，则改变交集来响应scroll滚动
    private void Line_ShowCurrLine()
    {
       // Each pass drops the first visual line and re-wraps, until the caret index is inside the
       // window or nothing is laid out. For example, with lines starting at 0, 12 and 30, Scr_End
       // 50 and the caret at 60, the first pass moves Scr_Start to 12 and wraps again from there.
       while (Lst_LineInfo.Count > 0 && (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End))
       {
          // Keeps Caret_Line a valid index into Lst_LineInfo before the list is rebuilt.
          if (Caret_Line > Lst_LineInfo.Count - 1) Caret_Line = Lst_LineInfo.Count - 1;
          if (Lst_LineInfo.Count > 1)
          {
             // The second line's start is read before Clear, because the clear drops the entry it
             // comes from.
             Scr_Start = Lst_LineInfo[1].firstCharIdx;
             Lst_LineInfo.Clear();
             // This reset runs after Scr_Start has moved, so it covers the new start up to the old
             // Scr_End.
             Line_Info_Clear(Scr_Start, Scr_End);
             Line_AutoWarp();
          }
          else
          {
             // With only one visual line there is no second line to step to, so the window jumps
             // past its last character if Text still has room.
             if (Scr_End + 1 <= Text.Length)
             {
                Lst_LineInfo.Clear();
                Line_Info_Clear(Scr_Start, Scr_End);
                // Here the reset runs before the move, so it covers the old single line from its
                // old start.
                Scr_Start = Scr_End + 1;
                Line_AutoWarp();
             }
             else
             {
                // No text is left to scroll to, so the caret resets to the margins and the loop
                // stops instead of spinning.
                scr_CurrIdx = Scr_Start;
                Caret_X = MarginLeft;
                Caret_Y = MarginTop;
                Caret_Line = 0;
                break;
             }
          }
       }

       // Runs once after the loop, whether the window moved or not.
       Creat_Show_Line();
    }


    //在交集发生改变后调用（shecurrcaret/resize
    private void Line_Info_Clear(int start, int end)
    {
       // Nothing is reset when start equals or passes end. The end is clamped to the last list
       // index. Setting line to -1 marks a character as not laid out, which GetCurrMaxHeight
       // checks.
       if (start < end)
       {
          if (end >= Lst_CharInfo_Text.Count) end = Lst_CharInfo_Text.Count - 1;
          for (var c = start; c <= end; c++)
          {
             Lst_CharInfo_Text[c].needUpdata = true;
             Lst_CharInfo_Text[c].line = -1;
             Lst_CharInfo_Text[c].idx_PosX = 0;
             Lst_CharInfo_Text[c].idx_PosY = 0;
          }
       }
    }

    #endregion

    //获取该行的行信息
    public (string, int) Line_GetCurrLine()
    {
       var currLine = string.Empty;
       var head = 0;
       if (scr_CurrIdx == Text.Length && Text.Length > 0)
       {
          Caret_IsEnd = true;
          scr_CurrIdx--;
       }

       // Index 0, or anything below it, is clamped to 0, and the line runs from 0 to the first
       // newline. Empty Text also takes this branch and gives ("", 0).
       if (scr_CurrIdx <= 0)
       {
          scr_CurrIdx = 0;
          var next = IndexOf('\n', scr_CurrIdx);
          if (next == -1) next = Text.Length;
          currLine = SubString(head, next - head);
       }
       else if (Text[scr_CurrIdx - 1] == '\n' && Text[scr_CurrIdx] == '\n')
       {
          // Two newlines in a row mean the caret is on an empty line, so head is the caret's own
          // index.
          currLine = "";
          head = scr_CurrIdx;
       }
       else if (Text[scr_CurrIdx] == '\n')
       {
          // The caret is on the newline that ends a line. In "ab\ncd" at index 2, the search from
          // index 1 finds no newline, so head is 0 and the result is "ab".
          head = LastIndexOf('\n', scr_CurrIdx - 1) + 1;
          currLine = SubString(head, scr_CurrIdx - head);
       }
       else if (Text[scr_CurrIdx - 1] != '\n')
       {
          head = LastIndexOf('\n', scr_CurrIdx) + 1;
          var next = IndexOf('\n', scr_CurrIdx);
          if (next == -1) next = Text.Length;
          currLine = SubString(head, next - head);
       }
       else if (Text[scr_CurrIdx - 1] == '\n')
       {
          // The character just before the caret is a newline, so the caret itself starts the line.
          head = scr_CurrIdx;
          var next = IndexOf('\n', scr_CurrIdx);
          if (next == -1) next = Text.Length;
          currLine = SubString(head, next - head);
       }

       return (currLine, head);
    }
    //该行的第一个字符索引为换行符+1
    //结束字符为下一个换行符

    //获得窗口可见行的范围，重绘是使用
    private void Line_FindStartLine(int old_Start)
    {
       // Lays out characters from Scr_Start up to old_Start - 1. For each visual line it records
       // line numbers on the characters and adds a LineInfo entry holding its y position, tallest
       // height and font index. A line closes at a newline, at a wrap past the control width, or
       // at the end of the range. Scr_End is left at the last index processed. Callers need
       // Lst_LineInfo cleared beforehand, since entries are only appended.
       var isDoubleByte = false;
       short line = 0; //第几行
       var windowWidth = Width - MarginLeft; //窗体中显示文本的最大行宽度
       short xPos = MarginLeft;
       short yPos = MarginTop;
       int line_StartIdx, line_LastIdx;
       short default_height; //空行使用的默认高度
       short line_height = 0; //当前行的最大高度
       // 7 maps to Fnt_Edit in IndexToFont, so a line with nothing taller keeps the edit font.
       short line_FontIdx = 7; //当前行的最大字体索引
       var line_Len = 0;
       var line_Space = 0;
       short char_Ins = 0;
       var attachedWidth = 0;
       // The Graphics object is used for measuring only and is disposed at the end of the method.
       var g = CreateGraphics();
      var size =  TextRenderer.MeasureText(g, "字", Fnt_Edit, new Size(max, max),
            TextFormatFlags.NoPadding
            | TextFormatFlags.NoPrefix); //最大可能高度
       // Measuring one glyph in Fnt_Edit gives the height used for lines with no measured
       // characters, such as empty lines.
       default_height = (short)size.Height;
       line_StartIdx = Scr_Start;
       line_LastIdx = Scr_Start;
       for (var i = Scr_Start; i < old_Start; i++)
       {
          // Hidden characters take the current line number and can raise the line height, but add
          // no width.
          while (i < old_Start && Lst_CharInfo_Text[i].hide)
          {
             if (line_height < Lst_CharInfo_Text[i].height)
             {
                line_height = Lst_CharInfo_Text[i].height;
                line_FontIdx = Lst_CharInfo_Text[i].idx_Fnt;
             }

             Lst_CharInfo_Text[i].line = line;
             i++;
          }

          Lst_CharInfo_Text[i].line = line;
          if (Text[i] == '\n')
          {
             //自动遇到/n换行
             if (line_height == 0)
             {
                // Line spacing is split above and below the line. With height 22 and LineSpace
                // 1.5, the extra is 11, the move above is (short)(5.5 + 1) = 6, and the move after
                // is (short)(22 + 5.5) = 27. The step is 33 in total, which is 22 × 1.5.
                yPos += (short)(default_height * (LineSpace - 1) / 2 + (int)(default_height * (LineSpace - 1)) % 2);
                Lst_LineInfo.Add(new LineInfo(string.Empty, line_StartIdx, i, MarginLeft, yPos
                                              , default_height,
                                              line_FontIdx)); //存储当前行相应的信息，用于显示或编辑
                yPos += (short)(default_height + default_height * (LineSpace - 1) / 2); //更新高低，并计算下一行的高度位置和开始\结束的idx位置
             }
             else
             {
                yPos += (short)(line_height * (LineSpace - 1) / 2 + (int)(line_height * (LineSpace - 1)) % 2);
                Lst_LineInfo.Add(new LineInfo(string.Empty, line_StartIdx, i, MarginLeft, yPos
                                              , line_height,
                                              line_FontIdx)); //存储当前行相应的信息，用于显示或编辑
                yPos += (short)(line_height + line_height * (LineSpace - 1) / 2); //更新高低，并计算下一行的高度位置和开始\结束的idx位置
             }

             // Every per-line accumulator is reset so the next line starts fresh at the left
             // margin.
             line++; //行数++，字符序号指向下一个字符
             xPos = MarginLeft; //索引x位置复位
             line_Len = 0; //当前行字符数复位
             line_Space = 0; ///当前空格为复位
             char_Ins = 0; //当前行的字符间隔为0
             attachedWidth = 0; //附加的宽度为0
             line_height = 0; //当前行的最大高度为0
             line_FontIdx = 7; //当前行的最大字体索引复位
             line_StartIdx = i + 1;
             line_LastIdx = line_StartIdx;
          } // end -- if == \n
          else
          {
             if (Text[i] == ' ')
             {
                // Only the first space's ins is kept, and it is used as the unit for the allowance
                // computed below.
                if (char_Ins == 0) char_Ins = Lst_CharInfo_Text[i].ins;
                line_Space++;
             }
             else if (Regex.IsMatch(Text[i].ToString(), ""))
             {
                line_Len++;
                // Once a line has at least 7 counted characters and some spaces, it may pass the
                // width by half the spaces, rounded up, times the space gap. For example, 5 spaces
                // with ins 3 give (2 + 1) × 3 = 9 extra pixels.
                if (line_Len >= 7 && line_Space > 0)
                   attachedWidth = (line_Space / 2 + line_Space % 2) * char_Ins; //空格补齐用的误差宽度;
             }


             // Measures a double-byte pair as one unit and sets isDoubleByte for the advance
             // below.
             Line_CharProperty(ref isDoubleByte, line, g, i);
             if (!Lst_CharInfo_Text[i].hide)
             {
                // Only visible characters move xPos. For a double-byte pair the second half is
                // skipped, since its width is already in the first.
                xPos += (short)(Lst_CharInfo_Text[i].width + Lst_CharInfo_Text[i].ins);
                if (isDoubleByte) i++;
             }

             // The line's height and font index follow its tallest character.
             if (line_height < Lst_CharInfo_Text[i].height)
             {
                line_height = Lst_CharInfo_Text[i].height;
                line_FontIdx = Lst_CharInfo_Text[i].idx_Fnt;
             }


             //拆分（超过最大行长度时
             while (i + 1 < Text.Length && Lst_CharInfo_Text[i + 1].hide)
             {
                // Hidden characters right after the current one join its line, so a wrap never
                // separates them from it.
                Lst_CharInfo_Text[i + 1].line = line;
                i++;
             }

             // Wraps when adding the next character's width would pass the usable width plus the
             // spacing allowance. The check stops one short of old_Start so the next-character
             // reads stay inside the range.
             if (i + 1 < old_Start && xPos + Lst_CharInfo_Text[i + 1].width > windowWidth + attachedWidth
                )
             {
                // When the overflowing character is a newline, it is absorbed into this line
                // rather than starting an empty one.
                if (Text[i + 1] == '\n')
                {
                   i++;
                   Lst_CharInfo_Text[i].line = line;
                }
                else
                {
                   // Line_Split picks the index where this visual line ends, and layout resumes
                   // after it.
                   i = Line_Split(line_StartIdx, i, line);
                }

                line_StartIdx = i; //计算开始/结束idx位置
                yPos += (short)(line_height * (LineSpace - 1) / 2 + (int)(line_height * (LineSpace - 1)) % 2);
                // The entry spans from the line's first index (line_LastIdx) to the break index
                // that was just stored in line_StartIdx.
                Lst_LineInfo.Add(new LineInfo(string.Empty, line_LastIdx, line_StartIdx, MarginLeft, yPos
                                              , line_height,
                                              line_FontIdx)); //存储当前行相应的信息，用于显示或编辑
                yPos += (short)(line_height + line_height * (LineSpace - 1) / 2); //更新高低，并计算下一行的高度位置和开始\结束的idx位置
                line++; //行数++，字符序号指向下一个字符
                xPos = MarginLeft; //索引x位置复位
                line_Len = 0; //当前行字符数复位
                line_Space = 0; ///当前空格为复位
                char_Ins = 0; //当前行的字符间隔为0
                attachedWidth = 0; //附加的宽度为0
                line_FontIdx = 7; //当前行的最大字体索引复位
                line_height = 0; ///行高复位
                line_StartIdx = i + 1; //设置
                line_LastIdx = line_StartIdx;
             } // end -- if 换行(!windowWidth
             else if (i + 1 == old_Start)
             {
                // The next index is the end of the range, so the partial line is closed with the
                // same spacing rule as the other lines.
                yPos += (short)(line_height * (LineSpace - 1) / 2 + (int)(line_height * (LineSpace - 1)) % 2);
                Lst_LineInfo.Add(new LineInfo(string.Empty, line_StartIdx, i, MarginLeft, yPos
                                              , line_height,
                                              line_FontIdx)); //存储当前行相应的信息，用于显示或编辑
                yPos += (short)(line_height + line_height * (LineSpace - 1) / 2);
             }
             else if (i + 1 > old_Start)
             {
                // A double-byte skip or a run of hidden characters can step past the range. The
                // index is clamped back to its last character, and the line is stored without the
                // spacing moves.
                i = old_Start - 1;
                Lst_LineInfo.Add(new LineInfo(string.Empty, line_StartIdx, i, MarginLeft, yPos
                                              , line_height,
                                              line_FontIdx)); //存储当前行相应的信息，用于显示或编辑
             }

             // Scr_End follows the loop index, so after the loop it holds the last character laid
             // out.
             Scr_End = i;
          }
       }

       g.Dispose();
    }

    //在交集可以敞亮包含显示文本是调用，调整光标后修改交集
    private void Line_Find_NewCurr()
    {
       // Moves Scr_Start back by lines, tracing through the newlines in Text. In "aa\nbb\ncc" from
       // 7 (the second 'c'), the first search finds 5, the second search runs from 4 and finds 2,
       // so Scr_Start becomes 3, the start of "bb". From 6, just after a newline, the search from
       // 4 also gives 3.
       if (Scr_Start > 0)
       {
          if (Text[Scr_Start] != '\n' && Text[Scr_Start - 1] != '\n')
          {
             Scr_Start = LastIndexOf('\n', Scr_Start) - 1;
             Scr_Start = LastIndexOf('\n', Scr_Start) + 1;
          }
          else if (Scr_Start > 1)
          {
             Scr_Start = LastIndexOf('\n', Scr_Start - 2) + 1;
          }
          else
          {
             Scr_Start = 0;
          }


          // A failed search gives -1 + 1 = 0, but the first branch can give lower values, so the
          // start is clamped to 0.
          if (Scr_Start < 0)
          {
             Scr_Start = 0;
          }
       }
       else
       {
          Scr_Start = 0;
       }
    }

    //获得idx处字符那一行的起始idx位置
    private int Line_Find_SpecifiedLineStart(int idx)
    {
       // An index at or past the end is clamped to the last character. For empty Text this makes
       // it -1, which the idx > 0 test turns into 0. In "aa\nbb" at 4, the search finds the
       // newline at 2, so the result is 3.
       if (idx >= Text.Length) idx = Text.Length - 1;
       if (idx > 0)
       {
          if (Text[idx] != '\n' && Text[idx - 1] != '\n')
          {
             idx = LastIndexOf('\n', idx) + 1;
          }
          else if (idx > 1)
          {
             idx = LastIndexOf('\n', idx - 2) + 1;
          }
          else
          {
             idx = 0;
          }


          if (idx < 0) idx = 0;
       }
       else
       {
          idx = 0;
       }

       return idx;
    }

    //获得idx处字符那一行的结束idx位置
    private int Line_Find_SpecifiedLineEnd(int idx)
    {
       // Returns the index of the newline that ends idx's line, or the last index when no newline
       // follows. In "aa\nbb", index 0 gives 2 and index 4 gives 4.
       if (idx >= Text.Length) idx = Text.Length - 1;
       idx = IndexOf('\n', idx);
       if (idx < 0) idx = Text.Length - 1;
       return idx;
    }

    //设置双字节字符的信息
    private void Line_CharProperty(ref bool isDoubleByte, short line, Graphics g, int i)
    {
       // A byteInfo of 1 marks the first half of a pair. Both halves are measured together in the
       // character's font. Width, height and gap go on the first half; the second half gets only
       // the height, an idx_Model of -1 and the line number. The gap is ceil(width × (CharSpace -
       // 1)), so a width of 20 with CharSpace 1.2 gives 4. At the last index the flag is set but
       // nothing is measured.
       isDoubleByte = false;
       if (Lst_CharInfo_Text[i].byteInfo == 1)
       {
          isDoubleByte = true;
          if (i + 1 < Text.Length)
          {
            var size = (SizeF)TextRenderer.MeasureText(g, SubString(i, 2), IndexToFont((Lst_CharInfo_Text[i].idx_Fnt)), new Size(max, max),
                   TextFormatFlags.NoPadding
                   | TextFormatFlags.NoPrefix);
             Lst_CharInfo_Text[i].width = (short)size.Width;
             Lst_CharInfo_Text[i].height = (short)size.Height;
             Lst_CharInfo_Text[i].ins = (short)Math.Ceiling(size.Width * (CharSpace - 1));
             Lst_CharInfo_Text[i].line = line;
             Lst_CharInfo_Text[i + 1].height = (short)size.Height;
             Lst_CharInfo_Text[i + 1].idx_Model = -1;
             Lst_CharInfo_Text[i + 1].line = line;
          }
       }
    }

    //设置居中对齐
    private void Line_SetAligment(int x, int alignment, int i)
    {
       // Moves the newest line's x only when that line ends at a newline; 1 centres it and 2
       // pushes it right. With Width 500, MarginLeft 20, x 300, a character width of 10 and
       // CharSpace 1.2, centring gives (500 - 20 - 300 + 12 - 10) / 2 + 20 = 111, and the right
       // setting gives 202.
       if (alignment == 1)
       {
          if (Text[Lst_LineInfo[Lst_LineInfo.Count - 1].lastCharIdx] == '\n')
             Lst_LineInfo[Lst_LineInfo.Count - 1].x =
                (short)((Width - MarginLeft - x + Lst_CharInfo_Text[i].width * CharSpace -
                         Lst_CharInfo_Text[i].width) / 2 + MarginLeft);
       }
       else if (alignment == 2)
       {
          if (Text[Lst_LineInfo[Lst_LineInfo.Count - 1].lastCharIdx] == '\n')
             Lst_LineInfo[Lst_LineInfo.Count - 1].x =
                (short)(Width - MarginLeft - x + Lst_CharInfo_Text[i].width * CharSpace - Lst_CharInfo_Text[i].width +
                        MarginLeft);
       }
    }

    #endregion

    #region 字操作辅助函数

    //去除字符的划线样式
    private static FontStyle ClearStyleLine(Font font)
    {
       // Turns off the Underline (value 4) and Strikeout (value 8) flags of FontStyle while
       // keeping Bold and Italic. Each flag is subtracted only when the style's text name contains
       // it, so it is never subtracted twice.
       var style = font.Style;
       var str = style.ToString(); //小数点的那种就用这个 str[str.Length-1]
       if (str.IndexOf("Underline") != -1) style -= 4;
       if (str.IndexOf("Strikeout") != -1) style -= 8;
       return style;
    }

    //获得idx索引下的字体和颜色
    public (Font, Color) IndexToFontAndColor(int idx)
    {
       Font font;
       Color color;
       // Indexes 0 to 20 pick a font and colour pair, and any other index falls back to the edit
       // pair. Index 19 reuses Clr_Book. Keep this switch in step with IndexToFont, because layout
       // measures with one and drawing colours with the other.
       switch (idx)
       {
          case 0: //level
             font = Fnt_Lever0;
             color = Clr_Lever0;
             break;
          case 1: //level
             font = Fnt_Lever1;
             color = Clr_Lever1;
             break;
          case 2: //level
             font = Fnt_Lever2;
             color = Clr_Lever2;
             break;
          case 3: //level
             font = Fnt_Lever3;
             color = Clr_Lever3;
             break;
          case 4: //level
             font = Fnt_Lever4;
             color = Clr_Lever4;
             break;
          case 5: //level
             font = Fnt_Lever5;
             color = Clr_Lever5;
             break;
          case 6: //level
             font = Fnt_Lever6;
             color = Clr_Lever6;
             break;
          case 7: //edit
             font = Fnt_Edit;
             color = Clr_Edit;
             break;
          case 8: //book
             font = Fnt_Book;
             color = Clr_Book;
             break;
          case 9: //ref
             font = Fnt_Ref;
             color = Clr_Ref;
             break;
          case 10: //log
             font = Fnt_MemoFlag;
             color = Clr_MemoFlag;
             break;
          case 11: //update
             font = Fnt_Italic;
             color = Clr_Italic;
             break;
          case 12: //delete
             font = Fnt_Bold;
             color = Clr_Bold;
             break;
          case 13: //italicBold
             font = Fnt_ItalicBold;
             color = Clr_ItalicBold;
             break;
          case 14: //summary
             font = Fnt_Summary1;
             color = Clr_Summary1;
             break;
          case 15: //summary
             font = Fnt_Summary2;
             color = Clr_Summary2;
             break;
          case 16: //summary
             font = Fnt_Summary3;
             color = Clr_Summary3;
             break;
          case 17: //summary
             font = Fnt_Summary4;
             color = Clr_Summary4;
             break;
          case 18: //summary
             font = Fnt_Summary5;
             color = Clr_Summary5;
             break;
          case 19: //Book associate
             font = Fnt_Book_A;
             color = Clr_Book;
             break;
          case 20: //Edit sec
             font = Fnt_Edit_Sec;
             color = Clr_Edit_Sec;
             break;
          default:
             font = Fnt_Edit;
             color = Clr_Edit;
             break;
       }

       return (font, color);
    }

    //获得索引下的字体
    private Font IndexToFont(int idx)
    {
       Font font;
       // Uses the same index-to-font mapping as IndexToFontAndColor, without the colour, for
       // measuring during layout.
       switch (idx)
       {
          case 0: //level
             font = Fnt_Lever0;
             break;
          case 1: //level
             font = Fnt_Lever1;
             break;
          case 2: //level
             font = Fnt_Lever2;
             break;
          case 3: //level
             font = Fnt_Lever3;
             break;
          case 4: //level
             font = Fnt_Lever4;
             break;
          case 5: //level
             font = Fnt_Lever5;
             break;
          case 6: //level
             font = Fnt_Lever6;
             break;
          case 7: //edit
             font = Fnt_Edit;
             break;
          case 8: //book
             font = Fnt_Book;
             break;
          case 9: //ref
             font = Fnt_Ref;
             break;
          case 10: //log
             font = Fnt_MemoFlag;
             break;
          case 11: //update
             font = Fnt_Italic;
             break;
          case 12: //delete
             font = Fnt_Bold;
             break;
          case 13: //italicBold
             font = Fnt_ItalicBold;
             break;
          case 14: //summary
             font = Fnt_Summary1;

             break;
          case 15: //summary
             font = Fnt_Summary2;
             break;
          case 16: //summary
             font = Fnt_Summary3;
             break;
          case 17: //summary
             font = Fnt_Summary4;
             break;
          case 18: //summary
             font = Fnt_Summary5;
             break;
          case 19: //Book associate
             font = Fnt_Book_A;
             break;
          case 20: //edit sec
             font = Fnt_Edit_Sec;
             break;
          default:
             font = Fnt_Edit;
             break;
       }

       return font;
    }

    #endregion

    #endregion

    #region 公共函数

    #region 光标公共函数

    //获得idx处字符坐下方对应的位置，用x、y来表示（y为字符底部位置
    public Point GetCurrPosition()
    {
       // Returns the caret character's bottom-left corner plus half the extra line spacing. With
       // idx_PosY 100, height 22 and LineSpace 1.5, y is 100 + 22 + (int)5.5 = 127. A caret
       // outside the laid-out window gets the margin corner.
       if (Lst_LineInfo.Count > 0 && scr_CurrIdx >= Scr_Start && scr_CurrIdx <= Scr_End)
          return new Point(Lst_CharInfo_Text[scr_CurrIdx].idx_PosX,
             Lst_CharInfo_Text[scr_CurrIdx].idx_PosY + Lst_CharInfo_Text[scr_CurrIdx].height +
             (int)(Lst_CharInfo_Text[scr_CurrIdx].height * (LineSpace - 1) / 2));
       return new Point(MarginLeft, MarginTop);
    }

    //获得光标所在行的最大高度
    public int GetCurrMaxHeight()
    {
       // Uses the caret line's tallest height once the character is laid out. A line of -1, set by
       // Line_Info_Clear, falls back to the edit font height.
       var height = Fnt_Edit.Height;
       if (Lst_CharInfo_Text[scr_CurrIdx].line != -1)
          height = Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].maxheight;
       return height;
    }
    #endregion

    #region 划线公共函数

    //该函数以及一下两个是绘制划线使用的绘图函数  elt 绘制下划线，记号等红色波浪线 -- 红色波浪线，阴影显示，记号等
    private void DrawWaveLine(int start, int end, int top, Graphics g)
    {
       // A start inside its visual line moves left by half the gap after the previous character,
       // so the wave covers the space between glyphs. At a line's first or last index it begins at
       // the glyph's own x.
       int x_start;
       if (start > Lst_LineInfo[Lst_CharInfo_Text[start].line].firstCharIdx &&
           start < Lst_LineInfo[Lst_CharInfo_Text[start].line].lastCharIdx)
          x_start =
             Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins +
                                                  Lst_CharInfo_Text[start - 1].attIns) / 2;
       else x_start = Lst_CharInfo_Text[start].idx_PosX;

       // The pen width is scale rounded up, so any scale above 0 and up to 1 draws 1 pixel wide.
       var pen = new Pen(Clr_Edit, (int)Math.Ceiling(1 * scale));
       var drawPos = new Point(x_start, top); //x是这一行内第一个字左边的坐标，y是这一行内字符的顶部位置

       while (end - 1 >= start && Lst_CharInfo_Text[end].hide) end--;
       // Drawing goes ahead only if a character remains once hidden characters are trimmed from
       // the end.
       if (end >= start || end == start && !Lst_CharInfo_Text[end].hide)
       {
          var x_end = x_start;
          int end_next;
          var fontIdx = Lst_CharInfo_Text[end].idx_Fnt;
          // The wave step is one eighth of the measured glyph width, and each Bezier arc spans
          // three steps.
          var width = TextRenderer.MeasureText(g, "字", Fnt_Edit, new Size(max, max),
                TextFormatFlags.NoPadding
                | TextFormatFlags.NoPrefix).Width /
                      8f; //magic number
          float ori_1 = drawPos.Y;
          // Control points sit 3 × scale above and below the top line, so each arc swings up and
          // then down.
          var ori_2 = drawPos.Y - 3 * scale;
          var ori_3 = drawPos.Y + 3 * scale;
          // The range is split into segments wherever the font index changes, and each segment is
          // drawn as its own run of arcs.
          for (int i = start; i <= end; i++)
             if (Lst_CharInfo_Text[i].idx_Fnt != fontIdx)
             {
                end_next = i; //当前单词结束位置
                while (i - 1 >= start && Lst_CharInfo_Text[i - 1].hide) i--; //跳过隐藏
                //当i不为绘制起始字符
                if (i - 1 > start)
                {
                   x_end = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width +
                           (Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns) / 2;

                   float drawSection = x_start;
                   while (drawSection <= x_end)
                   {
                      // Arcs of three steps are drawn while they fit. A gap shorter than two steps
                      // is left blank, and a gap of two to three steps gets one arc squeezed to
                      // three quarters of the remaining gap. With a step of 2, a run from 0 to 17
                      // draws arcs at 0, 6 and 12, and the last one is shortened to end at 15.75.
                      if (drawSection + width * 2 > x_end) break;
                      if (drawSection + width * 3 <= x_end)
                      {
                         g.DrawBezier(pen,
                            drawSection, ori_1,
                            drawSection + width, ori_2,
                            drawSection + width * 2, ori_3,
                            drawSection + width * 3, ori_1);
                         drawSection += width * 3;
                      }
                      else
                      {
                         width = (x_end - drawSection) / 4;
                         g.DrawBezier(pen,
                            drawSection, ori_1,
                            drawSection + width, ori_2,
                            drawSection + width * 2, ori_3,
                            drawSection + width * 3, ori_1);
                         break;
                      }
                   }
                }

                // Scanning resumes at the font change, and the next segment starts where this one
                // ended.
                i = end_next;
                x_start = x_end;

                fontIdx = Lst_CharInfo_Text[i].idx_Fnt;
             }

          // The final segment stops half a gap past the last glyph when that glyph is inside its
          // line, or at the glyph's right edge when it ends the line.
          if (end > Lst_LineInfo[Lst_CharInfo_Text[end].line].firstCharIdx &&
              end < Lst_LineInfo[Lst_CharInfo_Text[end].line].lastCharIdx)
             x_end = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width +
                     (Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns) / 2;
          else x_end = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width;
          float draw = x_start;
          while (draw <= x_end)
          {
             if (draw + width * 2 > x_end) break;
             if (draw + width * 3 <= x_end)
             {
                g.DrawBezier(pen,
                   draw, ori_1,
                   draw + width, ori_2,
                   draw + width * 2, ori_3,
                   draw + width * 3, ori_1);
                draw += width * 3;
             }
             else
             {
                width = (x_end - draw) / 4;
                g.DrawBezier(pen,
                   draw, ori_1,
                   draw + width, ori_2,
                   draw + width * 2, ori_3,
                   draw + width * 3, ori_1);
                break;
             }
          }
       }
    }
    /// <summary>
    /// Draws straight lines across a character range, split into segments at each font index
    /// change. Each segment takes the colour of its last character's font index. Font index 10
    /// places the line at the character's bottom; every other index uses top.
    /// </summary>
    private void DrawuLine(int start, int end, int top, Graphics g)
    {
       int x;
       if (start > Lst_LineInfo[Lst_CharInfo_Text[start].line].firstCharIdx &&
           start < Lst_LineInfo[Lst_CharInfo_Text[start].line].lastCharIdx)
       {
          // When the previous character is on the same line and has an idx_Style of 1 or 3, the
          // start moves one more pixel left.
          if (start > 0 && Lst_CharInfo_Text[start].line == Lst_CharInfo_Text[start - 1].line)
          {
             if (Lst_CharInfo_Text[start - 1].idx_Style == 1 || Lst_CharInfo_Text[start - 1].idx_Style == 3)
                x = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins +
                                                         Lst_CharInfo_Text[start - 1].attIns) / 2 - 1;
             else
                x = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins +
                                                         Lst_CharInfo_Text[start - 1].attIns) / 2;
          }
          else
          {
             x = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins +
                                                      Lst_CharInfo_Text[start - 1].attIns) / 2;
          }
       }
       else
       {
          x = Lst_CharInfo_Text[start].idx_PosX;
       }

       while (end - 1 >= start && Lst_CharInfo_Text[end].hide) end--;
       // Hidden characters at the end are trimmed first, and nothing is drawn if only hidden ones
       // remain.
       if (end > start || end == start && !Lst_CharInfo_Text[end].hide)
       {
          var x1 = x;
          int y, end_next;
          var fontId = Lst_CharInfo_Text[start].idx_Fnt;

          for (int i = start; i <= end; i++)
             if (Lst_CharInfo_Text[i].idx_Fnt != fontId)
             {
                end_next = i; //当前单词结束位置
                while (i - 1 >= start && Lst_CharInfo_Text[i - 1].hide) i--; //跳过隐藏
                //当i不为绘制起始字符
                if (i - 1 >= start)
                {
                   // The segment end goes half a gap past the previous glyph, plus 2 pixels when
                   // the character at the split has an idx_Style of 1 or 3 and a gap exists.
                   if (Lst_CharInfo_Text[i].line == Lst_CharInfo_Text[i - 1].line &&
                       Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns > 0)
                   {
                      if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 3)
                         x1 = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width +
                              (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2 + 2;
                      else
                         x1 = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width +
                              (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
                   }
                   else
                   {
                      x1 = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width +
                           (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
                   }


                   if (fontId == 10) //上划发线 -- 记号
                      y = Lst_CharInfo_Text[i - 1].idx_PosY + Lst_CharInfo_Text[i - 1].height;
                   else
                      y = top;

                   g.DrawLine(
                      new Pen(IndexToFontAndColor(Lst_CharInfo_Text[i - 1].idx_Fnt).Item2,
                         (int)Math.Ceiling(1 * scale)),
                      new Point(x, y), new Point(x1, y));
                }

                i = end_next;
                x = x1;

                fontId = Lst_CharInfo_Text[i].idx_Fnt;
             }

          if (end > Lst_LineInfo[Lst_CharInfo_Text[end].line].firstCharIdx &&
              end < Lst_LineInfo[Lst_CharInfo_Text[end].line].lastCharIdx)
             x1 = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width +
                  (Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns) / 2;
          else x1 = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width;

          // The end of the final segment gets the same 2-pixel extension, but only when the next
          // character is on the same line and the last index is below Count - 2.
          if (end < Lst_CharInfo_Text.Count - 2 && Lst_CharInfo_Text[end].line == Lst_CharInfo_Text[end + 1].line
                                                && Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns > 0)
             if (Lst_CharInfo_Text[end].idx_Style == 1 || Lst_CharInfo_Text[end].idx_Style == 3)
                x1 += 2;

          if (fontId == 10) //上划发线 -- 记号
             y = Lst_CharInfo_Text[end].idx_PosY + Lst_CharInfo_Text[end].height;
          else
             y = top;
          g.DrawLine(
             new Pen(IndexToFontAndColor(Lst_CharInfo_Text[end].idx_Fnt).Item2,
                (int)Math.Ceiling(1 * scale)),
             new Point(x, y), new Point(x1, y));
       }
    }
    //删除线
    private void DrawsLine(int start, int end, Graphics g)
    {
       int x;
       if (start > Lst_LineInfo[Lst_CharInfo_Text[start].line].firstCharIdx &&
           start < Lst_LineInfo[Lst_CharInfo_Text[start].line].lastCharIdx)
       {
          if (start > 0 && Lst_CharInfo_Text[start].line == Lst_CharInfo_Text[start - 1].line)
          {
             if (Lst_CharInfo_Text[start - 1].idx_Style == 1 || Lst_CharInfo_Text[start - 1].idx_Style == 3)
                x = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins +
                                                         Lst_CharInfo_Text[start - 1].attIns) / 2 - 1;
             else
                x = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins +
                                                         Lst_CharInfo_Text[start - 1].attIns) / 2;
          }
          else
          {
             x = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins +
                                                      Lst_CharInfo_Text[start - 1].attIns) / 2;
          }
       }
       else
       {
          x = Lst_CharInfo_Text[start].idx_PosX;
       }

       while (end - 1 >= start && Lst_CharInfo_Text[end].hide) end--;
       if (end > start || end == start && !Lst_CharInfo_Text[end].hide)
       {
          var x1 = x;
          int y, end_next;
          var fontId = Lst_CharInfo_Text[start].idx_Fnt;

          for (int i = start; i <= end; i++)
             if (Lst_CharInfo_Text[i].idx_Fnt != fontId)
             {
                end_next = i; //当前单词结束位置
                while (i - 1 >= start && Lst_CharInfo_Text[i - 1].hide) i--; //跳过隐藏
                //当i不为绘制起始字符
                if (i - 1 >= start)
                {
                   if (Lst_CharInfo_Text[i].line == Lst_CharInfo_Text[i - 1].line &&
                       Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns > 0)
                   {
                      if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 3)
                         x1 = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width +
                              (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2 + 2;
                      else
                         x1 = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width +
                              (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
                   }
                   else
                   {
                      x1 = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width +
                           (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
                   }

                   // Each segment's height comes from the character at the split, not the one that
                   // ends the segment.
                   y = Lst_CharInfo_Text[i].idx_PosY + Lst_CharInfo_Text[i].height / 2 + 1;
                   g.DrawLine(
                      new Pen(IndexToFontAndColor(Lst_CharInfo_Text[i - 1].idx_Fnt).Item2,
                         (int)Math.Ceiling(1 * scale)),
                      new Point(x, y), new Point(x1, y));
                }

                i = end_next;
                x = x1;

                fontId = Lst_CharInfo_Text[i].idx_Fnt;
             }

          if (end > Lst_LineInfo[Lst_CharInfo_Text[end].line].firstCharIdx &&
              end < Lst_LineInfo[Lst_CharInfo_Text[end].line].lastCharIdx)
             x1 = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width +
                  (Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns) / 2;
          else x1 = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width;

          if (end < Lst_CharInfo_Text.Count - 2 && Lst_CharInfo_Text[end].line == Lst_CharInfo_Text[end + 1].line
                                                && Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns > 0)
             if (Lst_CharInfo_Text[end].idx_Style == 1 || Lst_CharInfo_Text[end].idx_Style == 3)
                x1 += 2;
          // The final segment uses the last character's own middle height.
          y = Lst_CharInfo_Text[end].idx_PosY + Lst_CharInfo_Text[end].height / 2 + 1;
          g.DrawLine(
             new Pen(IndexToFontAndColor(Lst_CharInfo_Text[end].idx_Fnt).Item2,
                (int)Math.Ceiling(1 * scale)),
             new Point(x, y), new Point(x1, y));
       }
    }
    #endregion

    #endregion
}
