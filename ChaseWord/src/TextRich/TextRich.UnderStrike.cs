/*
 * Draws a horizontal rule through the middle of a run of laid-out characters, plus a second rule
 * along a given top or along the bottom of the characters. It uses per-character positions, sizes,
 * spacing, hidden flags and font indexes kept in Lst_CharInfo_Text, and line bounds kept in
 * Lst_LineInfo. The run is cut into segments wherever the font index changes, and each segment
 * starts where the previous one ended. Each segment is drawn in the color that IndexToFontAndColor
 * returns for its font index. The partial class also releases its designer components on disposal.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO.Compression;
using System.Text.Json;
using System.Text.Encodings.Web;
using System.Text.Unicode;
using static System.Net.Mime.MediaTypeNames;
using System.Windows.Forms.VisualStyles;
using ChaseWord;
using System.Drawing.Text;

namespace ChaseWord.TextRich
{
    public partial class TextRich : System.Windows.Forms.Control
    {
        /// <summary>
        /// start and end are inclusive indexes into Lst_CharInfo_Text, and top is the y of the
        /// second rule unless the segment's font index is 10. Pen width is scale rounded up, so a
        /// scale of 1.5 gives 2 pixels.
        /// </summary>
        void DrawusLine(int start, int end, int top, Graphics g)
        {
            // The left edge begins at the first character's x. When start lies strictly inside its
            // line, it moves left by half the spacing after the preceding character, so adjacent
            // runs meet midway in the gap.
            int startx;

            //첫번째글자가 줄의 첫글자가 아니고 끝 글자가 아니면
            if (start > Lst_LineInfo[Lst_CharInfo_Text[start].line].firstCharIdx && start < Lst_LineInfo[Lst_CharInfo_Text[start].line].lastCharIdx)
            {
                if (start > 0 && Lst_CharInfo_Text[start].line == Lst_CharInfo_Text[start - 1].line)
                {
                    // A preceding character with style 1 or 3 moves the edge one more pixel left.
                    // For example, with idx_PosX 100 and ins plus attIns of 5, integer division
                    // gives 2, so startx is 98, or 97 here.
                    if (Lst_CharInfo_Text[start - 1].idx_Style == 1 || Lst_CharInfo_Text[start - 1].idx_Style == 3)
                    {
                        startx = Lst_CharInfo_Text[start].idx_PosX
                            - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2 - 1;
                    }
                    else
                    {
                        startx = Lst_CharInfo_Text[start].idx_PosX
                            - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2;
                    }
                }
                else
                {
                    startx = Lst_CharInfo_Text[start].idx_PosX
                            - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2;
                }
            }
            else
            {
                // At the first or last character of a line, the rule starts flush with the
                // character.
                startx = Lst_CharInfo_Text[start].idx_PosX;
            }
            // Trailing hidden characters are dropped so the rule does not run over them; the loop
            // stops at start and never moves below it.
            while (end - 1 >= start && Lst_CharInfo_Text[end].hide)
            { end--; }

            // Nothing is drawn when only a single hidden character remains.
            if (end > start || (end == start && !Lst_CharInfo_Text[end].hide))
            {
                // endx carries the right edge of each drawn segment into startx of the next one.
                int endx = startx, idy, backtop;
                int idxfnt = Lst_CharInfo_Text[start].idx_Fnt;
                // Each change of font index closes the segment before it and draws both rules for
                // it.
                for (int i = start; i <= end; i++)
                {
                    if (Lst_CharInfo_Text[i].idx_Fnt != idxfnt)
                    {
                        // e keeps the position of the change so the scan resumes there after
                        // stepping back over hidden characters.
                        int e = i;
                        while (i - 1 >= start && Lst_CharInfo_Text[i - 1].hide) { --i; }
                        // If every character between start and the change is hidden, no segment is
                        // drawn and startx takes the current endx.
                        if (i - 1 >= start)
                        {
                            // The right edge extends half the spacing after the last visible
                            // character. When that character shares a line with the next one and
                            // has spacing, style 1 or 3 at the next character adds 2 pixels.
                            if (Lst_CharInfo_Text[i].line == Lst_CharInfo_Text[i - 1].line
                            && Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns > 0)
                            {
                                if (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 3)
                                {
                                    endx = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width
                                    + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2 + 2;
                                }
                                else
                                {
                                    endx = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width
                                    + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
                                }
                            }
                            else
                            {
                                endx = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width
                                    + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
                            }
                            // The middle rule sits one pixel below the vertical centre of the last
                            // visible character of the segment.
                            idy = Lst_CharInfo_Text[i - 1].idx_PosY + Lst_CharInfo_Text[i - 1].height / 2 + 1;
                            g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[i - 1].idx_Fnt).Item2, (int)Math.Ceiling(1 * scale)), new Point(startx, idy), new Point(endx, idy));

                            // Font index 10 puts the second rule along the bottom of the
                            // characters instead of at top.
                            if (idxfnt == 10)
                            {
                                backtop = Lst_CharInfo_Text[i - 1].idx_PosY + Lst_CharInfo_Text[i - 1].height;
                            }
                            else
                            {
                                backtop = top;
                            }
                            g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[i - 1].idx_Fnt).Item2, (int)Math.Ceiling(1 * scale)), new Point(startx, backtop), new Point(endx, backtop));
                        }
                        i = e;
                        startx = endx;
                        idxfnt = Lst_CharInfo_Text[i].idx_Fnt;

                    }
                }

                // The final segment extends by half the trailing spacing only when end lies
                // strictly inside its line; in that case the middle height comes from the
                // character before end.
                if (end > Lst_LineInfo[Lst_CharInfo_Text[end].line].firstCharIdx && end < Lst_LineInfo[Lst_CharInfo_Text[end].line].lastCharIdx)
                {
                    endx = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width
                            + (Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns) / 2;
                    idy = Lst_CharInfo_Text[end - 1].idx_PosY + Lst_CharInfo_Text[end - 1].height / 2 + 1;
                }
                else
                {
                    // At a line edge the rule stops at the character's right side.
                    endx = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width;
                    idy = Lst_CharInfo_Text[end].idx_PosY + Lst_CharInfo_Text[end].height / 2 + 1;
                }
                // As in the loop, style 1 or 3 on the last character adds 2 pixels when the next
                // character is on the same line and spacing exists.
                if (end < Lst_CharInfo_Text.Count - 2 && Lst_CharInfo_Text[end].line == Lst_CharInfo_Text[end + 1].line
                    && Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns > 0)
                {
                    if (Lst_CharInfo_Text[end].idx_Style == 1 || Lst_CharInfo_Text[end].idx_Style == 3)
                    {
                        endx += 2;
                    }
                }
                g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[end].idx_Fnt).Item2, (int)Math.Ceiling(1 * scale)), new Point(startx, idy), new Point(endx, idy));

                // idxfnt holds the font of the last segment's first character, which decides where
                // its second rule goes.
                if (idxfnt == 10)
                {
                    backtop = Lst_CharInfo_Text[end].idx_PosY + Lst_CharInfo_Text[end].height;
                }
                else
                {
                    backtop = top;
                }
                g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[end].idx_Fnt).Item2, (int)Math.Ceiling(1 * scale)), new Point(startx, backtop), new Point(endx, backtop));
            }
        }

        /// <summary>
        /// Disposes the designer component container when managed resources are being released,
        /// then lets the base control release its own.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 구성 요소 디자이너에서 생성한 코드

        /// <summary>
        /// 디자이너 지원에 필요한 메서드입니다.
        /// 이 메서드의 내용을 코드 편집기로 수정하지 마세요.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextRich));
            this.SuspendLayout();
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.BackColor = System.Drawing.Color.White;
            this.Cursor = System.Windows.Forms.Cursors.IBeam;
            this.ResumeLayout(false);
        }
        #endregion

    }
}
