/*
 * Draws two horizontal lines across the characters Lst_CharInfo_Text[start..end], one at
 * mid-height and one at the caller's top coordinate. The run is cut into segments wherever the
 * font index changes. Each segment takes the colour IndexToFontAndColor gives its last character
 * and uses a pen ceil(scale) pixels wide. Segment ends come from idx_PosX, width and half of ins
 * plus attIns, checked against line bounds in Lst_LineInfo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ChaseWord.TextBase
{
    public partial class TextBase : Control
    {
        private void DrawusLine(int start, int end, int top, Graphics g)
        {
            int x;
            // A run starting inside its line begins halfway into the gap after the previous
            // character, one pixel further left when that character has style 1 or 3. At a line's
            // first or last character it starts at the character's own left edge.
            if (start > Lst_LineInfo[(int)Lst_CharInfo_Text[start].line].firstCharIdx && start < Lst_LineInfo[(int)Lst_CharInfo_Text[start].line].lastCharIdx)
            {
                if (start > 0 && Lst_CharInfo_Text[start].line == Lst_CharInfo_Text[start - 1].line && (Lst_CharInfo_Text[start - 1].idx_Style == 1 || Lst_CharInfo_Text[start - 1].idx_Style == 3))
                {
                    x = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2 - 1;
                }
                else
                {
                    x = Lst_CharInfo_Text[start].idx_PosX - (Lst_CharInfo_Text[start - 1].ins + Lst_CharInfo_Text[start - 1].attIns) / 2;
                }
            }
            else
            {
                x = Lst_CharInfo_Text[start].idx_PosX;
            }
            // Hidden characters at the tail are dropped, never past start; if only a hidden start
            // remains, nothing is drawn.
            while (end - 1 >= start && Lst_CharInfo_Text[end].hide)
            {
                end--;
            }
            if (end > start || (end == start && !Lst_CharInfo_Text[end].hide))
            {
                int endX = x;
                int fontIdx = Lst_CharInfo_Text[start].idx_Fnt;
                for (int i = start; i <= end; i++)
                {
                    int idx_Fnt = Lst_CharInfo_Text[i].idx_Fnt;
                    if (idx_Fnt == fontIdx)
                    {
                        continue;
                    }
                    int nextIdx = i;
                    // The segment closes at the last visible character before the font change. i
                    // is restored from nextIdx afterwards, so the loop resumes after the change.
                    while (i - 1 >= start && Lst_CharInfo_Text[i - 1].hide)
                    {
                        i--;
                    }
                    if (i - 1 >= start)
                    {
                        if (Lst_CharInfo_Text[i].line == Lst_CharInfo_Text[i - 1].line && Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns > 0 && (Lst_CharInfo_Text[i].idx_Style == 1 || Lst_CharInfo_Text[i].idx_Style == 3))
                        {
                            // The end extends half the gap past the right edge, plus 2 when a gap
                            // exists and the next character has style 1 or 3. With idx_PosX 100,
                            // width 20 and ins plus attIns 6, this gives 123, or 125.
                            endX = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2 + 2;
                        }
                        else
                        {
                            endX = Lst_CharInfo_Text[i - 1].idx_PosX + Lst_CharInfo_Text[i - 1].width + (Lst_CharInfo_Text[i - 1].ins + Lst_CharInfo_Text[i - 1].attIns) / 2;
                        }
                        int lineY = Lst_CharInfo_Text[i - 1].idx_PosY + Lst_CharInfo_Text[i - 1].height / 2 + 1;
                        g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[i - 1].idx_Fnt).Item2, (int)Math.Ceiling(1f * scale)), new Point(x, lineY), new Point(endX, lineY));
                        // Both lines share the same x span and colour; only y differs.
                        lineY = top;
                        g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[i - 1].idx_Fnt).Item2, (int)Math.Ceiling(1f * scale)), new Point(x, lineY), new Point(endX, lineY));
                    }
                    i = nextIdx;
                    x = endX;
                    fontIdx = Lst_CharInfo_Text[i].idx_Fnt;
                }
                int y;
                // The last segment ends half a gap past end when end is inside its line, otherwise
                // at its right edge.
                if (end > Lst_LineInfo[(int)Lst_CharInfo_Text[end].line].firstCharIdx && end < Lst_LineInfo[(int)Lst_CharInfo_Text[end].line].lastCharIdx)
                {
                    endX = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width + (Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns) / 2;
                    y = Lst_CharInfo_Text[end - 1].idx_PosY + Lst_CharInfo_Text[end - 1].height / 2 + 1;
                }
                else
                {
                    endX = Lst_CharInfo_Text[end].idx_PosX + Lst_CharInfo_Text[end].width;
                    y = Lst_CharInfo_Text[end].idx_PosY + Lst_CharInfo_Text[end].height / 2 + 1;
                }
                // The 2-pixel extension applies only when end has style 1 or 3, has a gap, and has
                // a following character on its line. The Count - 2 bound keeps end + 1 in range.
                if (end < Lst_CharInfo_Text.Count - 2 && Lst_CharInfo_Text[end].line == Lst_CharInfo_Text[end + 1].line && Lst_CharInfo_Text[end].ins + Lst_CharInfo_Text[end].attIns > 0 && (Lst_CharInfo_Text[end].idx_Style == 1 || Lst_CharInfo_Text[end].idx_Style == 3))
                {
                    endX += 2;
                }
                g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[end].idx_Fnt).Item2, (int)Math.Ceiling(1f * scale)), new Point(x, y), new Point(endX, y));
                y = top;
                g.DrawLine(new Pen(IndexToFontAndColor(Lst_CharInfo_Text[end].idx_Fnt).Item2, (int)Math.Ceiling(1f * scale)), new Point(x, y), new Point(endX, y));
            }
        }

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(TextBase));
            SuspendLayout();
            resources.ApplyResources(this, "$this");
            BackColor = Color.White;
            Cursor = Cursors.IBeam;
            ResumeLayout(false);
        }

        #endregion
    }
}
