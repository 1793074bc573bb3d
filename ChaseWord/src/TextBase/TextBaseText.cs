/*
 * Lays out and locates lines for a custom-drawn text control by walking Text alongside the
 * per-character records in Lst_CharInfo_Text. For the visible range Scr_Start..Scr_End it assigns
 * line numbers, sizes and spacing, and builds LineInfo entries in Lst_LineInfo. Line_Resize_Create
 * and Line_ShowCurrLine keep the caret index scr_CurrIdx inside that range by advancing Scr_Start
 * and laying out again; Line_Info_Clear resets the records that need measuring again. Other
 * helpers find logical lines by searching for '\n', map font-mode indices to fonts and colours,
 * and report caret positions. The three Draw helpers paint wave, under and strike lines over a
 * character range, splitting each line into segments wherever the font mode changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ChaseWord.TextBase
{
	public partial class TextBase : Control
	{
		//光标根据scr找当前行，scr范围是 首行首字符-> 尾行尾字符

		private void Line_Resize_Create()
		{
			// Layout runs first, so Lst_LineInfo, Scr_Start and Scr_End match the current size
			// before the caret index is checked against them.
			Creat_Show_Line();

			if (Lst_LineInfo.Count > 0)
			{
				//检查更新scr_CurrIdx索引值
				if (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End)
				{
					// The caret index fell outside the visible range after layout, so the view is
					// advanced until the caret is inside it again.
					Line_ShowCurrLine();
				}
				// Caret_Line comes from the caret's own record, so it is only meaningful once
				// layout has given that record a line.
				Caret_Line = Lst_CharInfo_Text[scr_CurrIdx].line;
			}
			else
			{
				// With no lines laid out, the caret returns to the top-left margins and the start
				// of the visible range.
				scr_CurrIdx = Scr_Start;
				Caret_X = MarginLeft;
				Caret_Y = MarginTop;
				Caret_Line = 0;
			}
			Refresh();
			MyCaret_Updata();
		}

		private void Line_ShowCurrLine()
		{
			// Each pass moves Scr_Start forward by one line and lays out again. The loop ends when
			// the caret is inside Scr_Start..Scr_End, when no lines remain, or when the end of the
			// text is reached.
			while (Lst_LineInfo.Count > 0 && (scr_CurrIdx < Scr_Start || scr_CurrIdx > Scr_End))
			{
				// Clamps Caret_Line so it stays a valid index into Lst_LineInfo.
				if (Caret_Line > Lst_LineInfo.Count - 1) Caret_Line = Lst_LineInfo.Count - 1;
				if (Lst_LineInfo.Count > 1)
				{
					// The new start is read from the second line before the list is cleared,
					// because clearing removes the entry it comes from.
					Scr_Start = Lst_LineInfo[1].firstCharIdx;
					Lst_LineInfo.Clear();
					// The range reset here starts at the new Scr_Start and runs to the old
					// Scr_End, so the records of the skipped first line keep their values.
					Line_Info_Clear(Scr_Start, Scr_End);//清除End区的信息添加到全文的后面
					Line_AutoWarp();
				}
				else
				{
					// With a single visible line the view jumps past it. Scr_Start may reach
					// Text.Length, since the test allows Scr_End + 1 to equal it.
					if (Scr_End + 1 <= Text.Length)
					{
						Lst_LineInfo.Clear();
						Line_Info_Clear(Scr_Start, Scr_End);
						Scr_Start = Scr_End + 1;
						Line_AutoWarp();
					}
					else
					{
						// Nothing is left to scroll to, so the caret is pulled back to Scr_Start
						// at the top-left margins and the loop stops.
						scr_CurrIdx = Scr_Start;
						Caret_X = MarginLeft;
						Caret_Y = MarginTop;
						Caret_Line = 0;
						break;
					}
				}
			}
			// Rebuilds the visible lines for whatever Scr_Start the loop ended on.
			Creat_Show_Line();
		}


		/// <summary>
		/// Marks records start..end (inclusive) for measuring again, with line -1 and zero
		/// position; end is clamped to the last record. When start &gt;= end nothing is reset,
		/// including the one-record case start == end.
		/// </summary>
		private void Line_Info_Clear(int start, int end)
		{
			if (start < end)
			{
				if (end >= Lst_CharInfo_Text.Count)
				{
					end = Lst_CharInfo_Text.Count - 1;
				}

				for (int i = start; i <= end; i++)
				{
					Lst_CharInfo_Text[i].needUpdata = true;
					Lst_CharInfo_Text[i].line = -1;
					Lst_CharInfo_Text[i].idx_PosX = 0;
					Lst_CharInfo_Text[i].idx_PosY = 0;
				}
			}
		}




		/// <summary>
		/// Returns the text of the logical line (bounded by '\n') that holds scr_CurrIdx, together
		/// with its start index. When the caret sits at Text.Length on non-empty text, it sets
		/// Caret_IsEnd and moves scr_CurrIdx back by one, so calling this changes caret state. The
		/// branch is chosen by whether the caret's character and the one before it are '\n'. For
		/// example, in "ab\ncd" with scr_CurrIdx 4, neither Text[3] nor Text[4] is '\n', so the
		/// mid-line branch is used.
		/// </summary>
		public (string, int) Line_GetCurrLine()
		{
			string Cont = string.Empty;
			int scrIdx_Line_Start = 0;

			if (scr_CurrIdx == Text.Length && Text.Length > 0)
			{
				Caret_IsEnd = true;
				scr_CurrIdx--;
			}

			// Index 0 or below is treated as the first line: the start stays 0, and the end is the
			// first '\n' found from 0, or Text.Length if there is none.
			if (scr_CurrIdx <= 0)
			{
				scr_CurrIdx = 0;
				int idx_end = IndexOf('\n', scr_CurrIdx);
				if (idx_end == -1) idx_end = Text.Length;
				Cont = SubString(scrIdx_Line_Start, idx_end - scrIdx_Line_Start);
			}
			else
			{
				// The caret is on a '\n' that directly follows another '\n', which is an empty
				// line, so the content is empty and the line starts at the caret.
				if (Text[scr_CurrIdx - 1] == '\n' && Text[scr_CurrIdx] == '\n')//  \n当前
				{
					Cont = "";
					//一个换行符的情况
					scrIdx_Line_Start = scr_CurrIdx;
				}

				//结尾
				else if (Text[scr_CurrIdx] == '\n')
				{
					// The caret is on the '\n' that ends a line with text before it. The search
					// starts one before the caret so the caret's own '\n' is not found, and the
					// content stops just before the caret.
					scrIdx_Line_Start = LastIndexOf('\n', scr_CurrIdx - 1) + 1;
					Cont = SubString(scrIdx_Line_Start, scr_CurrIdx - scrIdx_Line_Start);
				}
				else if (Text[scr_CurrIdx - 1] != '\n')//字\n
				{
					// Mid-line case: the line runs from after the preceding '\n' up to the next
					// '\n', or to the end of the text if there is none.
					scrIdx_Line_Start = LastIndexOf('\n', scr_CurrIdx) + 1;
					int idx_end = IndexOf('\n', scr_CurrIdx);
					if (idx_end == -1) idx_end = Text.Length;
					Cont = SubString(scrIdx_Line_Start, idx_end - scrIdx_Line_Start);
				}

				else if (Text[scr_CurrIdx - 1] == '\n')// \n字
				{
					// The caret is the first character of a line, so the line starts at the caret.
					scrIdx_Line_Start = scr_CurrIdx;
					int idx_end = IndexOf('\n', scr_CurrIdx);
					if (idx_end == -1) idx_end = Text.Length;
					Cont = SubString(scrIdx_Line_Start, idx_end - scrIdx_Line_Start);
				}
			}

			return (Cont, scrIdx_Line_Start);
		}




		/// <summary>
		/// 取出当前行所有字符的信息
		/// </summary>
		/// <param name="old_Start">当前字符的索引值</param>
		private void Line_FindStartLine(int old_Start)
		{
			// Lays out characters from Scr_Start up to, but not including, old_Start. Each record
			// gets its line number. Each hard '\n' or wrap point closes a LineInfo whose height is
			// that of the tallest character on the line. Scr_End is left at the last index
			// handled.
			bool isWarp = false;
			short currLine = 0;
			int clientWidth = Width - MarginLeft;
			short currX = MarginLeft;
			short currY = MarginTop;
			int start, line_Start_Pos;
			short default_Height;
			short max_Height = 0;
			// 7 is the index that IndexToFont maps to Fnt_Edit; a line keeps it when no character
			// has set a larger height.
			short max_Height_Idx_Fnt = 7;
			int temp_ByteCount = 0;
			int temp_SpaceCount = 0;
			short temp_SpaceIns = 0;

			//强制缩进
			int wrapIns = 0;

			//计算图象宽高
			Graphics g = CreateGraphics();
			// The unpadded height of one edit-font glyph is the height used for lines that hold
			// only '\n', when max_Height is still 0.
			Size sz04 = TextRenderer.MeasureText(g, "字", Fnt_Edit, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);
			default_Height = (short)sz04.Height;//默认编辑字体的高度
			start = Scr_Start;
			line_Start_Pos = Scr_Start;//换行点
			for (int i = Scr_Start; i < old_Start; i++)
			{
				// Hidden records in front of the next visible character take the current line
				// number and are stepped over.
				while (i < old_Start && Lst_CharInfo_Text[i].hide)//控制字符
				{
					Lst_CharInfo_Text[i].line = currLine;
					i++;
				}

				Lst_CharInfo_Text[i].line = currLine;
				if (Text[i] == '\n')
				{
					if (max_Height == 0)
					{
						// Half of the extra spacing (LineSpace - 1) * height goes above the line,
						// and the rest goes below it. With height 20 and LineSpace 2: above = 10 +
						// 0, then currY grows by 20 + 10, so the line takes 40 in all.
						currY += (short)((LineSpace - 1) * default_Height / 2 + (int)(default_Height * (LineSpace - 1)) % 2);
						Lst_LineInfo.Add(new LineInfo("", start, i, MarginLeft, currY, default_Height, max_Height_Idx_Fnt));
						currY += (short)(default_Height + (LineSpace - 1) * default_Height / 2);
					}
					else
					{
						currY += (short)((LineSpace - 1) * max_Height / 2 + (int)(max_Height * (LineSpace - 1)) % 2);
						Lst_LineInfo.Add(new LineInfo("", start, i, MarginLeft, currY, max_Height, max_Height_Idx_Fnt));
						currY += (short)(max_Height + (LineSpace - 1) * max_Height / 2);
					}

					// A hard break resets every per-line accumulator and starts the next line just
					// after the '\n'.
					currLine++;
					currX = MarginLeft;
					temp_ByteCount = 0;
					temp_SpaceCount = 0;
					temp_SpaceIns = 0;
					wrapIns = 0;
					max_Height = 0;
					max_Height_Idx_Fnt = 7;
					line_Start_Pos = i + 1;
					start = line_Start_Pos;
					continue;
				}
				else
				{
					if (Text[i] == ' ')
					{
						// temp_SpaceIns keeps the ins of the first space on the line, and every
						// space adds to temp_SpaceCount.
						if (temp_SpaceIns == 0)
						{
							temp_SpaceIns = Lst_CharInfo_Text[i].ins;
						}
						temp_SpaceCount++;
					}
					else if (System.Text.RegularExpressions.Regex.IsMatch(Text[i].ToString(), ""))
					{
						temp_ByteCount++;
						if (temp_ByteCount >= 7)
						{
							// Once temp_ByteCount reaches 7, the wrap allowance wrapIns becomes
							// half the space count, rounded up, times the first space's ins. For
							// example, 3 spaces with ins 4 give (1 + 1) * 4 = 8 extra pixels
							// before auto-wrap.
							if (temp_SpaceCount > 0)
							{
								wrapIns = (short)(temp_SpaceCount / 2 + temp_SpaceCount % 2) * temp_SpaceIns;
							}
						}
					}
				}

				// Line_CharProperty measures a record with byteInfo 1 together with the next
				// character, and reports that case back through isWarp.
				Line_CharProperty(ref isWarp, currLine, g, i);



				if (!Lst_CharInfo_Text[i].hide)
				{
					// Visible characters advance currX by width plus ins. For a measured pair, i
					// also steps past the second character, whose width is already counted.
					currX += (short)(Lst_CharInfo_Text[i].width + Lst_CharInfo_Text[i].ins);
					if (isWarp)
					{
						i++;
					}
				}


				//计算当前行最大尺寸，并声明本行显示的主字号(当前模式字号)
				if (max_Height < Lst_CharInfo_Text[i].height)
				{
					// The tallest character decides the line's height and its recorded font index.
					max_Height = Lst_CharInfo_Text[i].height;
					max_Height_Idx_Fnt = Lst_CharInfo_Text[i].idx_Fnt;
				};

				//反向排序，将本行相关的隐藏字符归入本行（因为用srcollcontrol将行首跳过的字符会被排除，需要补回来）
				while (i + 1 < Text.Length && Lst_CharInfo_Text[i + 1].hide)
				{
					// Hidden records that directly follow are put on this line and skipped.
					Lst_CharInfo_Text[i + 1].line = currLine;
					i++;
				}


				// Wraps when the next character's width would push currX past clientWidth +
				// wrapIns. The test only applies while the next index is still before old_Start.
				if (i + 1 < old_Start && currX + Lst_CharInfo_Text[i + 1].width > clientWidth + wrapIns)//自动换行，需要本行最大高度来计算坐标
				{
					//如果刚好要自动换行，且下一字符为\n,不换行（第二字符新行问题）
					if (Text[i + 1] == '\n')
					{
						//可以强健行，但有问题，强健行操作是要将本行的首尾索引器标记正确的
						i++;
						Lst_CharInfo_Text[i].line = currLine;
					}
					else
					{
						// Line_Split's return value becomes the index where the current line ends.
						i = Line_Split(line_Start_Pos, i, currLine);
					}

					// line_Start_Pos briefly holds this line's last index for the LineInfo entry,
					// then moves to the next line's first index.
					line_Start_Pos = i;
					currY += (short)((LineSpace - 1) * max_Height / 2 + (int)(max_Height * (LineSpace - 1)) % 2);
					Lst_LineInfo.Add(new LineInfo("", start, line_Start_Pos, MarginLeft, currY, max_Height, max_Height_Idx_Fnt));
					currY += (short)(max_Height + (LineSpace - 1) * max_Height / 2);

					currLine++;
					currX = MarginLeft;
					temp_ByteCount = 0;
					temp_SpaceCount = 0;
					temp_SpaceIns = 0;
					wrapIns = 0;
					max_Height_Idx_Fnt = 7;
					max_Height = 0;
					line_Start_Pos = i + 1;
					start = line_Start_Pos;
				}
				else if (i + 1 == old_Start)
				{
					// The next index is old_Start, so the unfinished line is closed with full
					// spacing, the same as a wrapped line.
					currY += (short)((LineSpace - 1) * max_Height / 2 + (int)(max_Height * (LineSpace - 1)) % 2);
					Lst_LineInfo.Add(new LineInfo("", start, i, MarginLeft, currY, max_Height, max_Height_Idx_Fnt));
					currY += (short)(max_Height + (LineSpace - 1) * max_Height / 2);
				}
				else if (i + 1 > old_Start)
				{
					// i ran past old_Start (after a measured pair or hidden records), so it is
					// pulled back to old_Start - 1. The line is recorded at the current Y without
					// adding spacing.
					i = old_Start - 1;
					Lst_LineInfo.Add(new LineInfo("", start, i, MarginLeft, currY, max_Height, max_Height_Idx_Fnt));
				}

				// Scr_End follows the last index laid out, so it ends just before old_Start when
				// the loop finishes.
				Scr_End = i;
			}

			// Disposes the Graphics created at the start of the method.
			g.Dispose();
		}



		private void Line_Find_NewCurr()
		{
			// When Scr_Start is mid-line, the first backward search result minus one becomes the
			// starting point of a second search, which moves the start a line further back. When
			// Scr_Start or the character before it is '\n', the search starts two characters back.
			// Negative results fall back to 0.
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

				if (Scr_Start < 0)
				{
					Scr_Start = 0;
					return;
				}
			}
			else
			{
				Scr_Start = 0;
			}
		}
		/// <summary>
		/// Returns the start of the logical line that holds idx. idx is first clamped to
		/// Text.Length - 1. If idx or the character before it is '\n', the backward search starts
		/// at idx - 2. Any index of 0 or below gives 0.
		/// </summary>
		public int Line_Find_SpecifiedLineStart(int idx)
		{
			if (idx >= Text.Length)
			{
				idx = Text.Length - 1;
			}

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

				if (idx < 0)
				{
					idx = 0;
				}
			}
			else
			{
				idx = 0;
			}

			return idx;
		}


		/// <summary>
		/// Returns the index of the first '\n' at or after idx, or Text.Length - 1 when the search
		/// finds none.
		/// </summary>
		public int Line_Find_SpecifiedLineEnd(int idx)
		{
			if (idx >= Text.Length)
			{
				idx = Text.Length - 1;
			}

			idx = IndexOf('\n', idx);
			if (idx < 0)
			{
				idx = Text.Length - 1;
			}

			return idx;
		}

		private void Line_CharProperty(ref bool isDoubleByte, short line, Graphics g, int i)
		{
			// byteInfo 1 marks a record to be measured together with the character after it. The
			// result reaches the caller only through the ref flag.
			isDoubleByte = false;//通过引用变量返回结果
			if (Lst_CharInfo_Text[i].byteInfo == 1)
			{
				isDoubleByte = true;
				// The flag is still set for the last character of the text, but that record is not
				// measured.
				if (i + 1 < Text.Length)//不是文章最后的“段换行符”
				{
					// The two-character substring is measured in the record's own font, without
					// padding or prefix handling.
					SizeF MatchSZ = TextRenderer.MeasureText(g, SubString(i, 2), IndexToFont(Lst_CharInfo_Text[i].idx_Fnt), new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix);//需要换行符的字宽
					Lst_CharInfo_Text[i].width = (short)MatchSZ.Width;
					Lst_CharInfo_Text[i].height = (short)MatchSZ.Height;
					// Spacing is the measured width times (CharSpace - 1), rounded up; with width
					// 30 and CharSpace 2 it is 30.
					Lst_CharInfo_Text[i].ins = (short)Math.Ceiling(MatchSZ.Width * (CharSpace - 1));
					Lst_CharInfo_Text[i].line = line;
					// The second character of the pair shares the height and line, and gets
					// idx_Model -1.
					Lst_CharInfo_Text[i + 1].height = (short)MatchSZ.Height;
					Lst_CharInfo_Text[i + 1].idx_Model = -1;
					Lst_CharInfo_Text[i + 1].line = line;
				}
			}
		}



		/// <summary>
		///  取消特殊样式
		/// </summary>
		private static FontStyle ClearStyleLine(Font font)
		{
			// Removes the Underline (4) and Strikeout (8) flags by subtracting them once their
			// names appear in the style text, and leaves Bold and Italic. For example, Bold |
			// Underline (5) becomes Bold (1).
			FontStyle rtnClearStyle = font.Style;
			string str_tmp = rtnClearStyle.ToString();
			if (str_tmp.IndexOf("Underline") != -1)
			{
				rtnClearStyle -= 4;
			}
			if (str_tmp.IndexOf("Strikeout") != -1)
			{
				rtnClearStyle -= 8;
			}

			return rtnClearStyle;
		}

		public (Font, Color) IndexToFontAndColor(int idx)
		{
			(Font, Color) resultType;
			// Fixed table from mode index to font and colour; any index not listed gets the same
			// edit pair as 7.
			switch (idx)
			{
				case 7:
					resultType.Item1 = Fnt_Edit;
					resultType.Item2 = Clr_Edit;

					break;
				case 8:
					resultType.Item1 = Fnt_Book;
					resultType.Item2 = Clr_Book;
					break;
				case 9:
					resultType.Item1 = Fnt_Ref;
					resultType.Item2 = Clr_Ref;
					break;
				case 10:
					resultType.Item1 = Fnt_MemoFlag;
					resultType.Item2 = Clr_MemoFlag;
					break;
				case 11:
					resultType.Item1 = Fnt_Italic;
					resultType.Item2 = Clr_Italic;
					break;
				case 12:
					resultType.Item1 = Fnt_Bold;
					resultType.Item2 = Clr_Bold;
					break;
				case 13:
					resultType.Item1 = Fnt_ItalicBold;
					resultType.Item2 = Clr_ItalicBold;
					break;
				case 20:
					resultType.Item1 = Fnt_Edit_Sec;
					resultType.Item2 = Clr_Edit_Sec;
					break;
				default:
					resultType.Item1 = Fnt_Edit;
					resultType.Item2 = Clr_Edit;
					break;
			}

			return resultType;
		}
		private Font IndexToFont(int idx)
		{
			Font fnt;
			// Must map the same indices as IndexToFontAndColor, since layout measures with this
			// font while the lines are coloured from the other table.
			switch (idx)
			{
				case 7:
					fnt = Fnt_Edit;
					break;
				case 8:
					fnt = Fnt_Book;

					break;
				case 9:
					fnt = Fnt_Ref;
					break;
				case 10:
					fnt = Fnt_MemoFlag;
					break;
				case 11:
					fnt = Fnt_Italic;
					break;
				case 12:
					fnt = Fnt_Bold;
					break;
				case 13:
					fnt = Fnt_ItalicBold;
					break;
				case 20:
					fnt = Fnt_Edit_Sec;
					break;
				default:
					fnt = Fnt_Edit;
					break;
			}
			return fnt;
		}

		public Point GetCurrLinePosition()
		{
			// Gives the position of the first character on the caret's line: the caret record's
			// line number indexes Lst_LineInfo, whose firstCharIdx indexes the records. Outside
			// the visible range it falls back to the margins.
			if (Lst_LineInfo.Count > 0 && scr_CurrIdx >= Scr_Start && scr_CurrIdx <= Scr_End)
			{
				return new Point((int)Lst_CharInfo_Text[Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx].idx_PosX,
								  (int)Lst_CharInfo_Text[Lst_LineInfo[Lst_CharInfo_Text[scr_CurrIdx].line].firstCharIdx].idx_PosY);
			}

			return new Point(MarginLeft, MarginTop);
		}

		public Point GetCurrPosition()
		{
			// The point sits at the caret character's bottom edge plus half the extra line
			// spacing. With PosY 100, height 20 and LineSpace 2, Y is 100 + 20 + 10 = 130.
			if (Lst_LineInfo.Count > 0 && scr_CurrIdx >= Scr_Start && scr_CurrIdx <= Scr_End)
			{
				return new Point((int)Lst_CharInfo_Text[scr_CurrIdx].idx_PosX,
								  Lst_CharInfo_Text[scr_CurrIdx].idx_PosY + Lst_CharInfo_Text[scr_CurrIdx].height + (int)(Lst_CharInfo_Text[scr_CurrIdx].height * (LineSpace - 1) / 2));
			}
			return new Point(MarginLeft, MarginTop);
		}

		private void DrawWaveLine(int start, int end, int top, Graphics g)
		{
			// When start is strictly inside its line, the wave begins half of the previous
			// character's spacing to the left, so it covers the gap.
			int headPos = (start > Lst_LineInfo[Lst_CharInfo_Text[start].line].firstCharIdx && start < Lst_LineInfo[Lst_CharInfo_Text[start].line].lastCharIdx)
						  ? Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2
						  : Lst_CharInfo_Text[start].idx_PosX;
			Pen pen = new(Clr_Edit, (int)Math.Ceiling(1 * scale));
			Point pt = new(headPos, top);

			//注意隐藏
			for (; end - 1 >= start && Lst_CharInfo_Text[end].hide; end--) ;

			// Trailing hidden records have already been trimmed from end. The range is drawn only
			// if a visible character remains.
			if (end >= start || (end == start && !Lst_CharInfo_Text[end].hide))
			{
				int tailPos = headPos;
				int temp;
				int tempFnt = Lst_CharInfo_Text[end].idx_Fnt;
				// One unit is an eighth of the edit glyph width, and each Bezier wave spans three
				// units with control points 3 * scale above and below. With a glyph width of 16
				// the unit is 2 and each wave is 6 px; a span from 0 to 20 gets waves at 0, 6 and
				// 12, and the loop stops at 18 because 18 + 4 > 20.
				float once = TextRenderer.MeasureText(g, "字", Fnt_Edit, new Size(max, max), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width / 8f;
				float ptY, ptY1, ptY2;
				ptY = pt.Y;
				ptY1 = pt.Y - 3 * scale;
				ptY2 = pt.Y + 3 * scale;
				for (int i = start; i <= end; i++)
				{
					// On a font-mode change, hidden records before it are stepped back over. A
					// segment is drawn if visible characters precede it, then scanning resumes at
					// the changed record with headPos set to the segment's tail.
					if (Lst_CharInfo_Text[i].idx_Fnt != tempFnt)//不同模式
					{
						temp = i;

						//在换字号之前，可能出现了标记启用的隐藏字符，此时应该跳过。
						for (; i - 1 >= start && Lst_CharInfo_Text[i - 1].hide; i--) ;

						//换字号之前，还有字符的主体，（用启用的隐藏字符换字号时，在写过划线）
						if (i - 1 > start)
						{
							tailPos = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width + (Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns) / 2;
							float j;
							for (j = headPos; j <= tailPos; j += (once * 3))
							{
								if (j + (once * 2) > tailPos)
								{
									break;
								}

								if (j + (once * 3) <= tailPos)
								{
									g.DrawBezier(pen, j, ptY, j + once, ptY1, j + once * 2, ptY2, j + once * 3, ptY);
								}
								else
								{
									// When two to three units remain, the unit shrinks to a
									// quarter of what is left, so one last shortened wave ends
									// near the tail.
									once = (tailPos - j) / 4;
									g.DrawBezier(pen, j, ptY, j + once, ptY1, j + once * 2, ptY2, j + once * 3, ptY);
									break;
								}
							}
						}

						i = temp;
						headPos = tailPos;
						tempFnt = Lst_CharInfo_Text[i].idx_Fnt;
					}
				}

				//最后一段画线
				if (end > Lst_LineInfo[Lst_CharInfo_Text[end].line].firstCharIdx && end < Lst_LineInfo[Lst_CharInfo_Text[end].line].lastCharIdx)
				{
					// The end character is strictly inside its line, so the final segment also
					// covers half of its trailing spacing.
					tailPos = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width + (Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns) / 2;
				}
				else
				{
					tailPos = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width;
				}
				{
					float j;
					for (j = headPos; j <= tailPos; j += (once * 3))
					{
						if (j + (once * 2) > tailPos)
						{
							break;

						}
						if (j + (once * 3) <= tailPos)
						{
							g.DrawBezier(pen, j, ptY, j + once, ptY1, j + once * 2, ptY2, j + once * 3, ptY);
						}
						else
						{
							once = (tailPos - j) / 4;
							g.DrawBezier(pen, j, ptY, j + once, ptY1, j + once * 2, ptY2, j + once * 3, ptY);
							// The shortened wave is always the last one, so the method returns
							// here.
							return;
						}
					}

				}
			}
		}

		private void DrawuLine(int start, int end, int top, Graphics g)
		{
			int headPos;
			//100714输出弹出块时不画线修正,---不同模式贴近时判断是否会出现x格误弹出，如果出现则字符间补偿一个像素
			if (start > Lst_LineInfo[Lst_CharInfo_Text[start].line].firstCharIdx && start < Lst_LineInfo[Lst_CharInfo_Text[start].line].lastCharIdx)
			{
				if (start > 0 && Lst_CharInfo_Text[start].line == Lst_CharInfo_Text[start - 1].line)
				{
					if (Lst_CharInfo_Text[start - 1].idx_Style == 1 || Lst_CharInfo_Text[start - 1].idx_Style == 3)//1磁场，3全景
					{
						headPos = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2 - 1;
					}
					else//0编辑，2弹出
					{
						headPos = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2;
					}
				}
				else
				{
					headPos = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2;
				}
			}
			else
			{
				headPos = Lst_CharInfo_Text[start].idx_PosX;
			}

			while (end - 1 >= start && Lst_CharInfo_Text[end].hide) end--;//隐藏字符回溯

			// Trailing hidden records have already been removed, so a single remaining record is
			// drawn only if it is visible.
			if (end > start || (end == start && !Lst_CharInfo_Text[end].hide))
			{
				int tailPos = headPos;
				int tempFnt = Lst_CharInfo_Text[start].idx_Fnt;
				for (int i = start; i <= end; i++)
				{
					//遇到不同模式
					if (Lst_CharInfo_Text[i].idx_Fnt != tempFnt)
					{
						int temp = i;
						//离开，暂退所有隐藏字符
						while (i - 1 >= start && Lst_CharInfo_Text[i - 1].hide) i--;

						//磁场主体
						if (i - 1 >= start)
						{
							// At a boundary inside one line where the previous character has
							// spacing, a new character with style 1 or 3 adds 2 px to the segment
							// end.
							if ((Lst_CharInfo_Text[i].line == Lst_CharInfo_Text[i - 1].line) && (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns > 0))
							{
								if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 3)
								{
									tailPos = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2 + 2;
								}
								else
								{
									tailPos = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
								}
							}
							else
							{
								tailPos = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
							}

							//连续强脚磁场，上一字符过长时，需给下一个模式的分界处加1，2
							int ptY;
							ptY = top;
							// Each segment is drawn in the colour of its own last character's
							// mode, with a pen width of scale rounded up.
							g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[i - 1].idx_Fnt).Item2, (int)Math.Ceiling(1 * scale)),
														new Point(headPos, ptY),
														new Point(tailPos, ptY));
						}

						// Scanning resumes at the first record of the new mode, and the next
						// segment starts where this one ended.
						i = temp;
						headPos = tailPos;
						tempFnt = Lst_CharInfo_Text[i].idx_Fnt;
					}
				}

				if (end > Lst_LineInfo[Lst_CharInfo_Text[end].line].firstCharIdx && end < Lst_LineInfo[Lst_CharInfo_Text[end].line].lastCharIdx)
				{
					tailPos = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width + (Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns) / 2;
				}
				else
				{
					tailPos = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width;
				}

				//尾巴解决:下一个模式紧挨且现模式较宽时需要加上2个像素
				if (end < Lst_CharInfo_Text.Count - 2 && Lst_CharInfo_Text[end].line == Lst_CharInfo_Text[end + 1].line && Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns > 0)
				{
					// The tail gets the same 2 px extension when the next record is on the same
					// line and this character has spacing and style 1 or 3.
					if (Lst_CharInfo_Text[end].idx_Style == 1 || Lst_CharInfo_Text[end].idx_Style == 3)
					{
						tailPos += 2;
					}
				}

				int ptY2;
				ptY2 = top;
				g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[end].idx_Fnt).Item2, (int)Math.Ceiling(1 * scale)),
											   new Point(headPos, ptY2),
											   new Point(tailPos, ptY2));
			}
		}

		private void DrawsLine(int start, int end, Graphics g)
		{
			int headPos;
			//100714输出弹出块时不画线修正,---不同模式贴近时判断是否会出现x格误弹出，如果出现则字符间补偿一个像素
			if (start > Lst_LineInfo[Lst_CharInfo_Text[start].line].firstCharIdx && start < Lst_LineInfo[Lst_CharInfo_Text[start].line].lastCharIdx)
			{
				if (start > 0 && Lst_CharInfo_Text[start].line == Lst_CharInfo_Text[start - 1].line)
				{
					if (Lst_CharInfo_Text[start - 1].idx_Style == 1 || Lst_CharInfo_Text[start - 1].idx_Style == 3)//1磁场，3全景
					{
						headPos = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2 - 1;
					}
					else//0编辑，2弹出
					{
						headPos = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2;
					}
				}
				else
				{
					headPos = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2;
				}
			}
			else
			{
				headPos = Lst_CharInfo_Text[start].idx_PosX;
			}

			while (end - 1 >= start && Lst_CharInfo_Text[end].hide) end--;//隐藏字符回溯

			if (end > start || (end == start && !Lst_CharInfo_Text[end].hide))
			{
				int tailPos = headPos;
				int tailPosY;
				int tempFnt = Lst_CharInfo_Text[start].idx_Fnt;
				for (int i = start; i <= end; i++)
				{
					//遇到不同模式
					if (Lst_CharInfo_Text[i].idx_Fnt != tempFnt)
					{
						int temp = i;

						//离开，暂退所有隐藏字符
						while (i - 1 >= start && Lst_CharInfo_Text[i - 1].hide) i--;

						//磁场主体
						if (i - 1 >= start)
						{
							if ((Lst_CharInfo_Text[i].line == Lst_CharInfo_Text[i - 1].line) && (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns > 0))
							{
								if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 3)
								{
									tailPos = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2 + 2;
								}
								else
								{
									tailPos = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
								}
							}
							else
							{
								tailPos = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
							}

							// The strike line sits at the vertical middle of the new mode's first
							// record plus one pixel. With PosY 100 and height 20, that is 111.
							tailPosY = Lst_CharInfo_Text[i].idx_PosY + Lst_CharInfo_Text[i].height / 2 + 1;

							g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[i - 1].idx_Fnt).Item2, (int)Math.Ceiling(1 * scale)),
														new Point(headPos, tailPosY),
														new Point(tailPos, tailPosY));
						}

						i = temp;
						headPos = tailPos;
						tempFnt = Lst_CharInfo_Text[i].idx_Fnt;
					}
				}

				//最后一段画线
				if (end > Lst_LineInfo[Lst_CharInfo_Text[end].line].firstCharIdx && end < Lst_LineInfo[Lst_CharInfo_Text[end].line].lastCharIdx)
				{
					tailPos = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width + (Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns) / 2;
				}
				else
				{
					tailPos = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width;
				}
				if (end < Lst_CharInfo_Text.Count - 2 && Lst_CharInfo_Text[end].line == Lst_CharInfo_Text[end + 1].line && Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns > 0)
				{
					if (Lst_CharInfo_Text[end].idx_Style == 1 || Lst_CharInfo_Text[end].idx_Style == 3)
					{
						tailPos += 2;
					}
				}

				// The final segment takes its height from the end character, so each mode's
				// segment follows that mode's own height.
				tailPosY = Lst_CharInfo_Text[end].idx_PosY + Lst_CharInfo_Text[end].height / 2 + 1;

				g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[end].idx_Fnt).Item2, (int)Math.Ceiling(1 * scale)),
											   new Point(headPos, tailPosY),
											   new Point(tailPos, tailPosY));
			}
		}


	}
}
