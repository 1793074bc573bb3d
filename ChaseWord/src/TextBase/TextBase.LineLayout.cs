/*
 * Lays out the control's text units into lines and gives each unit its screen position.
 * Line_AutoWarp walks Lst_CharInfo_Text from Scr_Start, adding widths until the next unit would
 * pass the right edge. Line_Split then moves the break back to a point allowed by idx_Model, and
 * the walk ends once a line would pass the bottom edge, leaving Scr_End at the last unit laid out.
 * Each finished line is appended to Lst_LineInfo, and every unit gets its line number.
 * Line_Calc_CharSpace can then spread leftover space between two passes of Line_Calc_PosX, and
 * Line_Calc_PosY aligns units to a shared baseline. OnPaint reads the idx_PosX, idx_PosY, line and
 * needUpdata values written here.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;

namespace ChaseWord
{
    namespace TextBase
    {
        public partial class TextBase:Control
        {
            /// <summary>
            /// Rebuilds lines from Scr_Start and stops either at the end of the text or at the
            /// first line whose next unit would cross the bottom edge; Scr_End is left at the last
            /// unit placed.
            /// </summary>
            private void Line_AutoWarp()
            {
                // Set through the ref argument of Line_CharProperty; when it comes back true, the
                // loop steps over one extra unit.
                bool t = false;
                short line = 0;
                // Index of the first unit of the current line; Line_Split never moves a break to
                // or before it.
                int fst = Scr_Start;
                //在邊界換行用
                int width = this.Width - MarginLeft;
                //當前寬度
                short width_Has = MarginLeft;
                //高度間距
                short top = (short)MarginTop;
                //底部邊界
                int bot = this.Height - MarginTop;

                // Measured from one character in Fnt_Edit; it gives the height of lines that hold
                // only a newline.
                short csHeight;
                //行内最大高度
                short lineInHeight = 0;
                // Reset to 7 at every line start; it only changes when a taller unit is found on
                // the line.
                short Font_MaxHeight_Idx = 7;

                //行內嘅中文字數，用嚟判斷係咪超過7字
                int ZH_Count = 0;
                //行內嘅空格字數
                int Space_Count = 0;
                //空格闊度
                short Space_Width = 0;
                // Extra width a line may use; it stays 0 unless the line has at least 7 counted
                // units and at least one space.
                int plus = 0;

                // Every path, including each break out of the loop, reaches g.Dispose further
                // down.
                Graphics g = this.CreateGraphics();
                //用字查Fnt_Edit字嘅大細
                csHeight = (short)TextRenderer.MeasureText(g, "字", Fnt_Edit, new System.Drawing.Size(max, max),
                    TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Height;

                //只处理 buffer 出面嘅字串
                if (this.Lst_CharInfo_Text.Count > Scr_Start)
                {
                    // First unit of the line being built; it becomes firstCharIdx of the next
                    // LineInfo.
                    int k = Scr_Start;
                    // Reads Lst_CharInfo_Text[i] for every i below Text.Length, so the list must
                    // hold one entry per text unit.
                    for (int i = Scr_Start; i < this.Text.Length; i++)
                    {
                        while (i < this.Text.Length && this.Lst_CharInfo_Text[i].hide)
                        {
                            // Hidden units take the current line number but add no width.
                            this.Lst_CharInfo_Text[i].line = line;
                            i++;
                        }
                        this.Lst_CharInfo_Text[i].line = line;

                        //如果係換行字
                        if (this.Text[i] == '\n')
                        {
                            // A newline gets a fixed height so an empty line still has a
                            // measurable size.
                            this.Lst_CharInfo_Text[i].height = csHeight;

                            //當行冇字就加一個字嘅高度
                            if (lineInHeight == 0)
                            {
                                // Half the extra leading goes above the line. With height 20 and
                                // LineSpace 1.5 the extra is 10, so top rises by 5, the line is
                                // stored at that top, and the next step adds 20 + 5, giving a
                                // 30-pixel pitch.
                                top += (short)(((float)csHeight * (LineSpace - 1)) / 2 + (int)((float)csHeight * (LineSpace - 1)) % 2);
                                // The newline itself is the last unit of the line, so lastCharIdx
                                // is i.
                                this.Lst_LineInfo.Add(new LineInfo("", k, i, MarginLeft, top, csHeight, Font_MaxHeight_Idx));
                                top += (short)((float)csHeight + ((float)csHeight * (LineSpace - 1)) / 2);
                            }
                            else
                            {
                                top += (short)(((float)lineInHeight * (LineSpace - 1)) / 2 + (int)((float)lineInHeight * (LineSpace - 1)) % 2);
                                this.Lst_LineInfo.Add(new LineInfo("", k, i, MarginLeft, top, lineInHeight, Font_MaxHeight_Idx));
                                top += (short)((float)lineInHeight + ((float)lineInHeight * (LineSpace - 1)) / 2);
                            }

                            // If the first unit of the next line would pass the bottom edge,
                            // layout ends here with this newline as the last visible unit.
                            if (i + 1 < this.Text.Length && top + this.Lst_CharInfo_Text[i + 1].height > bot)
                            {
                                Scr_End = i;
                                break;
                            }

                            line++;
                            width_Has = MarginLeft;
                            //重置中文同制表字嘅數量
                            ZH_Count = 0;
                            //重置空格字嘅數量
                            Space_Count = 0;
                            //重置空格字闊
                            Space_Width = 0;
                            //重置追回字闊
                            plus = 0;
                            //重置行內高度
                            lineInHeight = 0;
                            //重置行內字元最大高度
                            Font_MaxHeight_Idx = 7;
                            // The next line starts right after the newline.
                            fst = i + 1;
                            k = i + 1;
                            this.Scr_End = i;
                        }
                        else
                        {

                            //搵空格字用嚟計算追回空格字闊
                            if (this.Text[i] == ' ')
                            {
                                if (Space_Width == 0)
                                {
                                    // Only the first space on the line sets the width used to
                                    // widen it, and that width is taken from the space's ins
                                    // value.
                                    Space_Width = this.Lst_CharInfo_Text[i].ins;
                                }
                                Space_Count++;
                            }
                            //搵制表字用嚟計算追回字闊
                            else if (Regex.IsMatch(this.Text[i].ToString(), ""))
                            {
                                ZH_Count++;
                                //計算追回字闊
                                if (ZH_Count >= 7 && Space_Count > 0)
                                {
                                    // Half the spaces, rounded up, times one space width; 5 spaces
                                    // of width 4 give (2 + 1) * 4 = 12 extra pixels.
                                    plus = (Space_Count / 2 + Space_Count % 2) * Space_Width;
                                }
                            }

                            // Sets the unit's width, height, ins and font index that the following
                            // lines read.
                            Line_CharProperty(ref t, line, g, i);

                            //Hidden字唔佔位置
                            if (!this.Lst_CharInfo_Text[i].hide)
                            {
                                // The running width counts both the glyph width and its spacing.
                                width_Has += (short)(this.Lst_CharInfo_Text[i].width + this.Lst_CharInfo_Text[i].ins);
                                if (t)
                                {
                                    //跳過第二個同位字
                                    i++;
                                }

                            }

                            //行內高度取最大值
                            if (lineInHeight < this.Lst_CharInfo_Text[i].height)
                            {
                                // The tallest unit decides the line height and the font used later
                                // for the baseline.
                                lineInHeight = this.Lst_CharInfo_Text[i].height;
                                Font_MaxHeight_Idx = this.Lst_CharInfo_Text[i].idx_Fnt;
                            }


                            // Hidden units right after i join this line, and i moves onto the last
                            // of them so the wrap test looks at the next visible unit.
                            for (; i + 1 < this.Text.Length && this.Lst_CharInfo_Text[i + 1].hide; i++)
                            {
                                this.Lst_CharInfo_Text[i + 1].line = line;
                            }

                            //如果闊度加落一個字，就會超過width，加一個換行
                            if (i + 1 < this.Text.Length && width_Has + this.Lst_CharInfo_Text[i + 1].width > width + plus)
                            {
                                //如果係換行字，跳過佢
                                if (Text[i + 1] == '\n')
                                {
                                    // A newline that would overflow is kept on this line, so it
                                    // does not open an extra empty line.
                                    i++;
                                    this.Lst_CharInfo_Text[i].line = line;
                                }
                                else
                                {
                                    // Returns the new last unit of the line; units after it are
                                    // reset to line -1 and are laid out again when the loop
                                    // resumes at i + 1.
                                    i = Line_Split(fst, i, line);
                                }

                                fst = i;
                                top += (short)(((float)lineInHeight * (LineSpace - 1)) / 2 + (int)((float)lineInHeight * (LineSpace - 1)) % 2);
                                this.Lst_LineInfo.Add(new LineInfo("", k, fst, MarginLeft, top, lineInHeight, Font_MaxHeight_Idx));
                                top += (short)((float)lineInHeight + ((float)lineInHeight * (LineSpace - 1)) / 2);

                                // Checks the first unit of the next line against the bottom edge,
                                // the same way the newline branch does.
                                if (fst + 1 < Text.Length && top + this.Lst_CharInfo_Text[fst + 1].height > bot)
                                {
                                    Scr_End = fst;
                                    break;
                                }


                                line++;
                                width_Has = MarginLeft;
                                //重置中文同制表字嘅數量
                                ZH_Count = 0;
                                //重置空格字嘅數量
                                Space_Count = 0;
                                //重置空格字闊
                                Space_Width = 0;
                                //重置追回字闊
                                plus = 0;
                                //重置行內高度
                                lineInHeight = 0;
                                //重置行內字元最大高度
                                Font_MaxHeight_Idx = 7;

                                // After the break, fst and k both point at the first unit of the
                                // new line.
                                fst = i + 1;
                                k = i + 1;
                                Scr_End = i;
                            }
                            //如果係最後一個Unit
                            else if (i + 1 == Text.Length)
                            {
                                // The last unit of the text closes the final line; there is no
                                // next line to test against the bottom edge.
                                top += (short)((float)lineInHeight * (LineSpace - 1) / 2 + (int)((float)lineInHeight * (LineSpace - 1)) % 2);
                                this.Lst_LineInfo.Add(new LineInfo("", k, i, MarginLeft, top, lineInHeight, Font_MaxHeight_Idx));
                                top += (short)((float)lineInHeight + ((float)lineInHeight * (LineSpace - 1)) / 2);
                            }
                            else if (i + 1 > Text.Length)
                            {
                                // Reached when skipping the second unit moved i past the end; i is
                                // pulled back so the stored line ends on a valid index.
                                i = Text.Length - 1;
                                top += (short)((float)lineInHeight * (LineSpace - 1) / 2 + (int)((float)lineInHeight * (LineSpace - 1)) % 2);
                                this.Lst_LineInfo.Add(new LineInfo("", k, i, MarginLeft, top, lineInHeight, Font_MaxHeight_Idx));
                            }

                            // Keeps Scr_End on the furthest unit placed, so it is correct even
                            // when the loop ends without a break.
                            Scr_End = i;

                        }

                    }
                }

                for (int i = Scr_Start; i <= Scr_End; i++)
                {
                    // OnPaint draws a unit only when needUpdata is set, so every unit in the new
                    // visible range is marked.
                    this.Lst_CharInfo_Text[i].needUpdata = true;
                }

                g.Dispose();

                #region 計算對齊
                //Alg_Line= 1，左右對齊
                if (Alg_Line == 1)
                {
                    // Justification needs positions first: Line_Calc_CharSpace reads idx_PosX of
                    // each line's last unit to find the leftover space.
                    if (Lst_LineInfo.Count > 0)
                    {
                        //清空补差
                        for (int i = Scr_Start; i <= Scr_End; i++)
                        {
                            // Old justification extras are cleared before the first position pass,
                            // so leftover space is measured without them.
                            Lst_CharInfo_Text[i].attIns = 0;
                        }
                        //先重新計算行頭位置，剩下嘅空位均勻分布
                        Line_Calc_PosX();
                        Line_Calc_CharSpace();

                    }

                }
                // Runs in every case; after justification this second pass adds the new attIns
                // values to the positions.
                Line_Calc_PosX();


                //計算Y坐標
                Line_Calc_PosY();

                #endregion
            }

            //左右對齊：將每行剩低嘅空位分俾行內嘅字
            private void Line_Calc_CharSpace()
            {
                // num_Space counts spaces that can take extra width; num_End counts the other
                // units that can take it.
                int num_Space, num_End;

                // Right edge of the text area; the lines start at MarginLeft, so the right margin
                // is the same size.
                int width = this.Width - MarginLeft;

                // Pixels left at the end of the line; it is negative when the last unit runs past
                // the edge.
                int mover;
                short plus = 0;
                for (int i = 0; i < this.Lst_LineInfo.Count; i++)
                {
                    // Lines that reach the edge or do not end in a newline are justified; a short
                    // line ending in a newline keeps ragged spacing.
                    if (Lst_CharInfo_Text[Lst_LineInfo[i].lastCharIdx].idx_PosX
                        + Lst_CharInfo_Text[Lst_LineInfo[i].lastCharIdx].width >= width || this.Text[Lst_LineInfo[i].lastCharIdx] != '\n')
                    {
                        num_Space = 0;
                        num_End = 0;
                        //行尾剩低嘅空位
                        mover = width - (Lst_CharInfo_Text[Lst_LineInfo[i].lastCharIdx].idx_PosX
                            + Lst_CharInfo_Text[Lst_LineInfo[i].lastCharIdx].width);

                        //總空格同其他字數
                        for (int j = Lst_LineInfo[i].firstCharIdx; j < Lst_LineInfo[i].lastCharIdx; j++)
                        {
                            if (!this.Lst_CharInfo_Text[j].hide)
                            {
                                // A unit with byteInfo 2 is the second half of a pair, so each
                                // pair gets one share.
                                if (this.Lst_CharInfo_Text[j].byteInfo != 2)
                                {
                                    // Leading spaces at the start of a line are skipped and take
                                    // no share; the same skip is done in the next loop so the
                                    // counts match.
                                    if (this.Text[j] == ' ' && j == Lst_LineInfo[i].firstCharIdx)
                                    {
                                        j++;
                                        for (; this.Text[j] == ' '; j++)
                                        {

                                        }
                                    }

                                    if (this.Text[j] == ' ')
                                    {
                                        num_Space++;
                                    }
                                    else if (this.Text[j] != '\n')
                                    {
                                        num_End++;
                                    }
                                }
                            }
                        }

                        //分配每個字嘅間距，有空格就只分俾空格
                        if (num_Space > 0)
                        {
                            // Integer division leaves a remainder. With mover 17 and 5 spaces,
                            // plus is 3 and mover becomes 2, so the first two spaces get 4 and the
                            // other three get 3.
                            plus = (short)(mover / num_Space);
                            mover -= plus * num_Space;
                        }
                        else if (num_End > 0)
                        {
                            // num_Space is 0 here, so the space is shared by num_End units alone.
                            plus = (short)(mover / (num_Space + num_End));
                            mover -= plus * (num_Space + num_End);
                        }

                        for (int j = Lst_LineInfo[i].firstCharIdx; j < Lst_LineInfo[i].lastCharIdx; j++)
                        {
                            if (!this.Lst_CharInfo_Text[j].hide)
                            {
                                if (this.Lst_CharInfo_Text[j].byteInfo != 2)
                                {
                                    if (this.Text[j] == ' ' && j == Lst_LineInfo[i].firstCharIdx)
                                    {
                                        j++;
                                        for (; this.Text[j] == ' '; j++)
                                        {

                                        }
                                    }
                                    // When the line has spaces, only spaces get extra width; other
                                    // units keep the 0 set before.
                                    if (num_Space > 0)
                                    {
                                        if (this.Text[j] == ' ')
                                        {
                                            this.Lst_CharInfo_Text[j].attIns = plus;
                                            if (mover > 0)
                                            {
                                                this.Lst_CharInfo_Text[j].attIns += 1;
                                                mover--;
                                            }
                                            else if (mover < 0)
                                            {
                                                // A negative remainder takes one pixel from the
                                                // first units. With mover -7 and 3 spaces, plus is
                                                // -2 and mover is -1, so the first space gets -3.
                                                this.Lst_CharInfo_Text[j].attIns += -1;
                                                mover++;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        this.Lst_CharInfo_Text[j].attIns = plus;
                                        if (mover > 0)
                                        {
                                            this.Lst_CharInfo_Text[j].attIns += 1;
                                            mover--;
                                        }
                                        else if (mover < 0)
                                        {
                                            this.Lst_CharInfo_Text[j].attIns += -1;
                                            mover++;
                                        }
                                    }
                                }
                            }
                        }
                    }

                }
            }

            //計算每個字嘅X坐標
            private void Line_Calc_PosX()
            {
                // Positions restart at each line's x and use the current attIns, so the result
                // depends on whether justification has just run.
                int posX;
                for (int i = 0; i < this.Lst_LineInfo.Count; i++)
                {
                    posX = Lst_LineInfo[i].x;
                    for (int j = Lst_LineInfo[i].firstCharIdx; j <= Lst_LineInfo[i].lastCharIdx; j++)
                    {

                        // A hidden unit takes the position of the next visible unit and does not
                        // move the position forward.
                        Lst_CharInfo_Text[j].idx_PosX = (short)posX;
                        if (!this.Lst_CharInfo_Text[j].hide)
                        {
                            // With x 30 and units of width 16, ins 2 and attIns 0, positions are
                            // 30, 48, 66.
                            posX += Lst_CharInfo_Text[j].width + Lst_CharInfo_Text[j].ins + Lst_CharInfo_Text[j].attIns;
                        }

                    }
                }
            }

            //計算每個字嘅Y坐標，向行底對齊
            private void Line_Calc_PosY()
            {
                (Font, Color) temp_FC;
                bool byteInfo = false;
                // With no text or no lines there is nothing to place, and all positions are left
                // as they were.
                if (this.Text.Length > 0 && Lst_LineInfo.Count > 0)
                {
                    // Starts from Lst_LineInfo[0]; later lines are found by the line number stored
                    // on each unit, so line numbers must match list positions.
                    short y = Lst_LineInfo[0].y;


                    int maxh = Lst_LineInfo[0].maxheight;
                    Font f = IndexToFont(Lst_LineInfo[0].maxFontIdx);
                    int maxh0 = Lst_LineInfo[0].maxheight;
                    var f2 = new FontFamily(f.Name);
                    // The font is rebuilt in points so that its Size can be compared directly with
                    // each unit's font, which is rebuilt the same way.
                    f = new Font(f2, f.Size, f.Style, GraphicsUnit.Point);
                    //按f計底線到最尾要幾多距離
                    float descent = (float)f.Size * (float)f2.GetCellDescent(FontStyle.Regular) / (float)f2.GetEmHeight(FontStyle.Regular);
                    //只處理 buffer 出面嘅字串
                    for (int idx_Unit = Scr_Start; idx_Unit <= Scr_End; idx_Unit++)
                    {
                        // Each unit's own descent is measured the same way as the line's, for the
                        // font given by its idx_Fnt.
                        temp_FC = IndexToFontAndColor(Lst_CharInfo_Text[idx_Unit].idx_Fnt);

                        //向底對齊
                        var temp_f = new FontFamily(temp_FC.Item1.Name);
                        float temp_descent = new Font(temp_f, temp_FC.Item1.Size, temp_FC.Item1.Style, GraphicsUnit.Point).Size * temp_f.GetCellDescent(FontStyle.Regular) / temp_f.GetEmHeight(FontStyle.Regular);
                        // The unit sits at the bottom of the line box, shifted by the difference
                        // in descents. With maxh 30, height 20, a descent difference of 2 and
                        // scale 1, blBo is 8, so the unit is drawn 8 pixels below the line's y.
                        float blBo = maxh - this.Lst_CharInfo_Text[idx_Unit].height - (descent - temp_descent) * scale;

                        this.Lst_CharInfo_Text[idx_Unit].idx_PosY = (short)(y + Math.Round((float)blBo));

                        //下一個字喺新一行，就轉用新一行嘅底線
                        if (this.Lst_CharInfo_Text[idx_Unit].hide)
                        {
                            // A hidden unit at a line end still switches the baseline values for
                            // the next line before the loop continues.
                            if (idx_Unit < Scr_End)
                            {
                                if (this.Lst_CharInfo_Text[idx_Unit].line < this.Lst_CharInfo_Text[idx_Unit + 1].line)
                                {
                                    maxh = Lst_LineInfo[this.Lst_CharInfo_Text[idx_Unit + 1].line].maxheight;
                                    f = IndexToFont(Lst_LineInfo[this.Lst_CharInfo_Text[idx_Unit + 1].line].maxFontIdx);

                                    f2 = new FontFamily(f.Name);
                                    f = new Font(f2, f.Size, f.Style, GraphicsUnit.Point);
                                    //按f計底線到最尾要幾多距離
                                    descent = (float)f.Size * (float)f2.GetCellDescent(FontStyle.Regular) / (float)f2.GetEmHeight(FontStyle.Regular);

                                    y = (short)(Lst_LineInfo[this.Lst_CharInfo_Text[idx_Unit + 1].line].y);
                                    maxh0 = Lst_LineInfo[this.Lst_CharInfo_Text[idx_Unit + 1].line].maxheight;
                                }
                            }
                            continue;
                        }


                        if (this.Lst_CharInfo_Text[idx_Unit].byteInfo == 1)
                        {
                            // The second half of a pair gets the same y as the first half, since
                            // the pair is drawn as one string.
                            this.Lst_CharInfo_Text[idx_Unit + 1].idx_PosY = this.Lst_CharInfo_Text[idx_Unit].idx_PosY;
                        }


                        if (this.Lst_CharInfo_Text[idx_Unit].byteInfo == 1)
                        {
                            byteInfo = true;
                        }

                        //行高取同行字高最大值
                        if (maxh0 < this.Lst_CharInfo_Text[idx_Unit].height)
                        {
                            maxh0 = this.Lst_CharInfo_Text[idx_Unit].height;
                        }

                        if (byteInfo)
                        {
                            // Skips the second half, so the line-end test below reads the second
                            // half's line.
                            idx_Unit++;
                            byteInfo = false;
                        }


                        //下一個字喺新一行，就轉用新一行嘅底線
                        if (idx_Unit < Scr_End)
                        {
                            // When the next unit is on a later line, y, maxh and descent are all
                            // switched to that line before it is placed.
                            if (this.Lst_CharInfo_Text[idx_Unit].line < this.Lst_CharInfo_Text[idx_Unit + 1].line)
                            {
                                maxh = Lst_LineInfo[this.Lst_CharInfo_Text[idx_Unit + 1].line].maxheight;
                                f = IndexToFont(Lst_LineInfo[this.Lst_CharInfo_Text[idx_Unit + 1].line].maxFontIdx);

                                f2 = new FontFamily(f.Name);
                                f = new Font(f2, f.Size, f.Style, GraphicsUnit.Point);
                                //按f計底線到最尾要幾多距離
                                descent = (float)f.Size * (float)f2.GetCellDescent(FontStyle.Regular) / (float)f2.GetEmHeight(FontStyle.Regular);


                                y = (short)(Lst_LineInfo[this.Lst_CharInfo_Text[idx_Unit + 1].line].y);
                                maxh0 = Lst_LineInfo[this.Lst_CharInfo_Text[idx_Unit + 1].line].maxheight;
                            }
                        }

                    }
                }
            }



            //split idx中斷line
            //由切點向前搵可以切開兩句嘅位置
            private int Line_Split(int idx_Start, int i, short line)
            {
                // Keeps the first proposed end, so units between the final break and it can be
                // reset.
                int k = i;

                //中文= 1
                //西文= -1
                if (this.Lst_CharInfo_Text[i].idx_Model == 1)
                {
                    // Walks back, past hidden units, to the nearest unit whose idx_Model is not 1.
                    // If it lies after idx_Start the line ends there; otherwise i is unchanged.
                    for (int j = i - 1; j > idx_Start; j--)
                    {
                        for (; this.Lst_CharInfo_Text[j].hide == true && j > idx_Start; j--)
                        {

                        }

                        if (this.Lst_CharInfo_Text[j].idx_Model != 1)
                        {
                            if (j > idx_Start)
                            {
                                i = j;
                            }
                            break;
                        }
                    }
                }
                else if (i + 1 < this.Text.Length && this.Lst_CharInfo_Text[i + 1].idx_Model == 2)
                {
                    // Hidden units right after i stay on this line before the search goes
                    // backward.
                    for (; i + 1 < this.Text.Length && this.Lst_CharInfo_Text[i + 1].hide == true; i++)
                    {
                        this.Lst_CharInfo_Text[i + 1].line = line;
                    }

                    for (int num_Rm = i; num_Rm > idx_Start; num_Rm--)
                    {
                        //確保隔住隱藏字都可以翻返上去
                        for (; this.Lst_CharInfo_Text[num_Rm].hide == true && num_Rm > idx_Start; num_Rm--)
                        {

                        }
                        // Units with idx_Model 2 are passed over, so the line never ends on them.
                        for (; this.Lst_CharInfo_Text[num_Rm].idx_Model == 2 && num_Rm > idx_Start; num_Rm--)
                        {

                        }



                        // Pairs are excluded here; when the loop meets one, it moves on to the
                        // previous unit.
                        if (this.Lst_CharInfo_Text[num_Rm].idx_Model == 0
                            && this.Lst_CharInfo_Text[num_Rm].byteInfo != 1
                            && this.Lst_CharInfo_Text[num_Rm].byteInfo != 2)
                        {

                            // Unless the following unit has idx_Model -1, the break moves one more
                            // unit back.
                            if ((num_Rm + 1 < this.Text.Length - 1) && (this.Lst_CharInfo_Text[num_Rm + 1].idx_Model != -1))
                            {
                                num_Rm--;
                            }

                            // A break at or before the line start would leave the line empty, so i
                            // stays as proposed.
                            if (idx_Start >= num_Rm)
                            {
                                break;
                            }
                            else
                            {
                                i = num_Rm;
                                break;
                            }

                        }
                        else if (this.Lst_CharInfo_Text[num_Rm].idx_Model == 1
                            && this.Lst_CharInfo_Text[num_Rm].byteInfo != 1
                            && this.Lst_CharInfo_Text[num_Rm].byteInfo != 2)
                        {
                            // A run of idx_Model 1 units is passed over as a whole, and the break
                            // goes before it.
                            for (; this.Lst_CharInfo_Text[num_Rm].idx_Model == 1 && num_Rm > idx_Start; num_Rm--)
                            {
                            }

                            if (idx_Start >= num_Rm)
                            {
                                break;
                            }
                            else
                            {
                                i = num_Rm;
                                break;
                            }
                        }

                    }
                }
                //西文
                else if (i + 1 < this.Text.Length && this.Lst_CharInfo_Text[i].idx_Model == -1 && this.Lst_CharInfo_Text[i].byteInfo != 2)
                {
                    // Only runs when the unit at i and the one after it belong together, having
                    // idx_Model -1 or 2.
                    if (this.Lst_CharInfo_Text[i + 1].idx_Model == -1 || this.Lst_CharInfo_Text[i + 1].idx_Model == 2)
                    {
                        for (; i + 1 < this.Text.Length && this.Lst_CharInfo_Text[i + 1].hide == true; i++)
                        {
                            this.Lst_CharInfo_Text[i + 1].line = line;
                        }

                        // Example: with the line starting at 10, i at 30, units 26 to 33 with
                        // idx_Model -1 and unit 25 with another value, the walk passes 29 down to
                        // 26 and ends the line at 25.
                        for (int num_Rm = i - 1; num_Rm > idx_Start; num_Rm--)
                        {
                            //確保隔住隱藏字都可以翻返上去
                            for (; this.Lst_CharInfo_Text[num_Rm].hide == true && num_Rm > idx_Start; num_Rm--)
                            {

                            }

                            // Units with idx_Model -1 are passed, so a run of them moves to the
                            // next line whole.
                            if (this.Lst_CharInfo_Text[num_Rm].idx_Model == -1 && this.Lst_CharInfo_Text[num_Rm].byteInfo != 2)
                            {
                                continue;
                            }

                            for (; this.Lst_CharInfo_Text[num_Rm].idx_Model == 1 && num_Rm > idx_Start; num_Rm--)
                            {

                            }
                            if (idx_Start >= num_Rm)
                            {
                                break;
                            }
                            else
                            {
                                i = num_Rm;
                                break;
                            }
                        }
                    }
                }

                //切點之後嘅字重設行號
                if (k > i)
                {
                    for (; k > i; k--)
                    {
                        // Line -1 marks units that no longer belong to this line until the main
                        // loop reaches them again.
                        this.Lst_CharInfo_Text[k].line = -1;
                    }
                }

                // The caller uses this index as the last unit of the line and resumes layout after
                // it.
                return i;

            }


        }

    }
}
