/*
 * Paints the outline tree panel and carries out the tree commands that act on heading lines in the
 * main text. A heading line is TitleFlag followed by a one-digit level and the heading text.
 * TreeView_Get_NodeInfo turns these lines into Cw_Node entries. G_Matches holds regex matches of
 * the same lines, and the copy, cut, navigation and level-change methods assume that match i
 * belongs to node i of MyNodeList. TreeView_PaintText draws only a window of ShowNodeList,
 * starting at Cw.ShowNode_Offset and holding at most Cw.ShowNode_Max rows; TreeView_ShowNode_Draw
 * also moves that window. Shared layout and selection state lives in static fields of Cw.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace ChaseWord
{
    public partial class MainFrm : Form
    {
        //节点名绘制
        private void TreeView_PaintText(Graphics g)
        {
            // Draws the visible rows of the outline in one pass: scroll window, text shortening,
            // dotted guide lines, expand icons, check boxes and node text. Y moves down one line
            // height for each drawn row. The guide pen's color depends on how bright the
            // background is, and the pen is disposed at the end of the method.
            Pen myTreeLinePen = new Pen(GetBackColor_LH(), 1f);
            myTreeLinePen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;

            // strSize_A is the unpadded size of one wide CJK glyph, and its height sets row
            // height, check box size and icon centering. strWidth_A is measured with default
            // padding and sets the indent, which is half of it per level. If strWidth_A is 16, a
            // level-3 node is indented 24 px.
            Size strSize_A = TextRenderer.MeasureText("字", Cw.TreeFont, new Size(max, max),
                TextFormatFlags.NoPadding);
            int strWidth_A = TextRenderer.MeasureText("字", Cw.TreeFont).Width;

            // Row height is the glyph height times the line spacing, rounded up, minus one. With
            // height 20 and spacing 1.5 this is ceil(30) - 1 = 29.
            int LIN = (int)Math.Ceiling(strSize_A.Height * Cw.Tree_LineSpace) - 1;//行高
            int MCk = 0;
            int sCk = 0;
            // The check box side is about two thirds of the glyph height, and MCk moves it down so
            // it sits centered in the glyph height. With height 20: sCk = ceil(13.32) = 14 and MCk
            // = ceil(3.34) - 1 = 3. When check boxes are off, both stay 0 and the text moves left.
            if (Cw.ShowCheck == true)
            {
                sCk = (int)Math.Ceiling(strSize_A.Height * 0.666);
                MCk = (int)Math.Ceiling((strSize_A.Height - (strSize_A.Height * 0.666)) / 2) - 1;
            }
            int NodeIconMarginRight = (int)Math.Ceiling(6 * scale);
            // YP_PlusNum is half of the extra height added by Tree_LineSpace. Guide segments start
            // this far above the row's Y so that segments of neighbouring rows join across the
            // spacing. With height 20 and spacing 1.5: (int)(20 * 0.5 / 2) = 5.
            int YP_PlusNum = (int)(strSize_A.Height * (Cw.Tree_LineSpace - 1) / 2);
            // MCK is the gap between the check box and the text. Every fixed pixel size here is
            // multiplied by scale.
            int MCK = (int)Math.Ceiling(5 * scale);

            int X = (int)Math.Ceiling(Cw.Tree_Margin_Left * scale);
            int NodeIconHeight = (int)Math.Ceiling(10 * scale);//大+-号的高度和宽度
            int Y = (int)Math.Ceiling(Cw.Tree_Margin_Top * scale);

            int ZIdx = 0;
            // Counts the whole rows that fit between the margins; Y serves as both top and bottom
            // margin. With a panel height of 600, Y = 10 and LIN = 29: 580 / 29 = 20 rows.
            Cw.ShowNode_Max = (Tree_View.Height - Y * 2) / LIN; //显示的最大行数
            // The window only has to move when there are more nodes than rows. During wheel
            // scrolling the offset set by the wheel is kept; otherwise the window follows the
            // selected node.
            if (ShowNodeList.Count > Cw.ShowNode_Max)
            {
                if (Cw.Is_Tree_View_MouseWheel == false)
                {
                    for (int i = 0; i < ShowNodeList.Count; i++)
                    {
                        if (ShowNodeList[i].NodeSelect == true)
                        {
                            // Cases in order, with Count 50 and Max 20. A selection near the end
                            // (i = 35, 35 + 20 >= 50) shows the last full page, offset 30. A
                            // selection below the window (i = 25, offset 0, 26 > 20) becomes the
                            // top row. A selection above the window goes on the first page if it
                            // fits there (i = 10, offset 25 gives offset 0); otherwise it becomes
                            // the bottom row (i = 22, offset 30 gives offset 3). A selection
                            // already inside the window leaves the offset alone. Only the first
                            // selected node counts.
                            Cw.Select_Node = i;
                            if (i + Cw.ShowNode_Max >= ShowNodeList.Count)
                            {
                                Cw.ShowNode_Offset = ShowNodeList.Count - Cw.ShowNode_Max;//显示行起始位置
                                Cw.ShowNode_Curr = 1;
                                break;
                            }
                            else if (i + 1 > Cw.ShowNode_Offset + Cw.ShowNode_Max)//显示行起始位置就是Select_Node
                            {
                                Cw.ShowNode_Offset = i;//显示行起始位置
                                Cw.ShowNode_Curr = 1;
                                break;
                            }
                            else
                            {
                                if (i < Cw.ShowNode_Offset) //显示行起始位置就是Select_Node
                                {
                                    if (i + 1 < Cw.ShowNode_Max)
                                    {
                                        Cw.ShowNode_Offset = 0;
                                        Cw.ShowNode_Curr = 1;
                                        break;
                                    }
                                    else
                                    {
                                        Cw.ShowNode_Offset = i - Cw.ShowNode_Max + 1;
                                        Cw.ShowNode_Curr = Cw.ShowNode_Max;
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }
                }
            }
            else
            {
                // Everything fits, so drawing starts at the first node.
                Cw.ShowNode_Offset = 0;
                Cw.ShowNode_Curr = 1;
            }
            // Stops a negative offset from reaching the drawing loop.
            if (Cw.ShowNode_Offset < 0)
            {
                Cw.ShowNode_Offset = 0;
                Cw.ShowNode_Curr = 1;
            }

            // Starts at the offset; the test below stops after ShowNode_Max rows.
            for (int k = Cw.ShowNode_Offset; k < ShowNodeList.Count; k++)//树形节点JS[i].节点名
            {
                if (k < Cw.ShowNode_Max + Cw.ShowNode_Offset)
                {
                    ZIdx = k - Cw.ShowNode_Offset;
                    if (ShowNodeList[ZIdx].NodeShow == true)
                    {
                        // ZK is the width left for the text: panel width minus both margins, the
                        // expand icon, its right margin, the check box, the text gap and the
                        // indent. Example: width 300, X 10, icon 10, margin 6, sCk 14, MCK 5,
                        // level 2 with strWidth_A 16 gives 300 - 20 - 10 - 6 - 14 - 5 - 16 = 229.
                        int ZK = Tree_View.Width - X * 2 - NodeIconHeight - NodeIconMarginRight - sCk - MCK - ShowNodeList[k].NodeLever * strWidth_A / 2;
                        string tmpStr = ShowNodeList[k].NodeText;
                        string tmpstrsub = string.Empty;
                        int tmpZK = 0;
                        // Builds tmpstrsub one character or surrogate pair at a time, adding each
                        // piece's measured width times Tree_WordSpace. tmpstrsub always equals the
                        // first i chars of tmpStr, so Remove at i - 1, or at i - 2 after a pair,
                        // drops the last kept piece to make room for "…". Example: ZK 100 and
                        // pieces 30 wide. Three pieces total 90 and a fourth would reach 120, so
                        // the third is dropped and the result is two pieces plus "…".
                        for (int i = 0; i < tmpStr.Length; i++)
                        {
                            // A high surrogate starts a two-char pair, which is measured and kept
                            // as one piece; the i++ below skips its low half.
                            if (char.IsHighSurrogate(tmpStr[i]))
                            {
                                int TmpW = (int)Math.Ceiling(TextRenderer.MeasureText(g,
                                    tmpStr.Substring(i, 2),
                                    Cw.TreeFont, new Size(max, max),
                                    TextFormatFlags.NoPadding).Width * Cw.Tree_WordSpace);//高代理项

                                if (tmpZK + TmpW > ZK)
                                {
                                    if (tmpstrsub.Length > 0 && i > 0 && char.IsLowSurrogate(tmpStr[i - 1]))
                                    {
                                        tmpstrsub = tmpstrsub.Remove(i - 2, 2);
                                    }
                                    else if (tmpstrsub.Length > 0)
                                    {
                                        tmpstrsub = tmpstrsub.Remove(i - 1, 1);
                                    }
                                    tmpstrsub += "…";
                                    // NodeShowSome marks the node's text as shortened.
                                    ShowNodeList[k].NodeShowSome = true;
                                    break;
                                }
                                else
                                {
                                    tmpstrsub += tmpStr.Substring(i, 2);
                                    tmpZK += TmpW;
                                    // The flag is cleared each time a piece is kept, so it ends
                                    // false when the whole text fits.
                                    ShowNodeList[k].NodeShowSome = false;
                                    i++;
                                }
                            }
                            else
                            {
                                int TmpW = (int)Math.Ceiling(TextRenderer.MeasureText(g,
                                    tmpStr[i].ToString(),
                                    Cw.TreeFont, new Size(max, max),
                                TextFormatFlags.NoPadding |
                                TextFormatFlags.NoPrefix).Width * Cw.Tree_WordSpace);

                                if (tmpZK + TmpW > ZK)
                                {
                                    if (tmpstrsub.Length > 0 && i > 0 && char.IsLowSurrogate(tmpStr[i - 1]))
                                    {
                                        tmpstrsub = tmpstrsub.Remove(i - 2, 2);
                                    }
                                    else if (tmpstrsub.Length > 0)
                                    {
                                        tmpstrsub = tmpstrsub.Remove(i - 1, 1);
                                    }
                                    tmpstrsub += "…";
                                    ShowNodeList[k].NodeShowSome = true;
                                    break;
                                }
                                else
                                {
                                    tmpstrsub += tmpStr.Substring(i, 1);
                                    tmpZK += TmpW;
                                    ShowNodeList[k].NodeShowSome = false;
                                }
                            }
                        }
                        // From here on tmpStr is the text that is drawn, possibly shortened.
                        tmpStr = tmpstrsub;

                        // Each guide line sits at X + half the icon + level * strWidth_A / 2,
                        // which is the center column of the expand icon for that level.
                        if (Cw.IsTreeLineShow == true)
                        {
                            int NodeIconPosX = X + NodeIconHeight / 2;
                            int theNodeLever = ShowNodeList[k].NodeLever;
                            // Draws the segment at this node's own level. If the node is not the
                            // last at its level, the segment runs through the whole row so the
                            // line reaches the next sibling. A last node's segment stops at the
                            // glyph's middle, where the horizontal connector joins it to form an
                            // elbow. The node at NodeIndex 0 gets no segment.
                            if (ShowNodeList[k].LeverEndNode == false)
                            {
                                if (ShowNodeList[k].NodeIndex != 0)
                                {
                                    g.DrawLine(myTreeLinePen,
                                                            new Point(NodeIconPosX + theNodeLever * strWidth_A / 2, Y - YP_PlusNum),
                                                            new Point(NodeIconPosX + theNodeLever * strWidth_A / 2, Y + LIN - YP_PlusNum));
                                }
                            }
                            else
                            {
                                if (ShowNodeList[k].NodeIndex != 0)
                                {
                                    g.DrawLine(myTreeLinePen,
                                                            new Point(NodeIconPosX + theNodeLever * strWidth_A / 2, Y - YP_PlusNum),
                                                            new Point(NodeIconPosX + theNodeLever * strWidth_A / 2, Y + strSize_A.Height / 2));
                                }
                            }
                            // For each ancestor level, from level - 1 down to 0, scans MyNodeList
                            // backward from this node's NodeIndex to the nearest node at that
                            // level. If that node is not the last at its level, its line still
                            // runs past this row, so a segment is drawn here in that level's
                            // column. NodeIndex serves as a position in MyNodeList.
                            if (MyNodeList[k].NodeIndex > 0)
                            {
                                for (int LX = theNodeLever - 1; LX >= 0; LX--)
                                {
                                    for (int pidx = ShowNodeList[k].NodeIndex; pidx >= 0; pidx--)
                                    {
                                        if (MyNodeList[pidx].NodeLever == LX)
                                        {
                                            if (MyNodeList[pidx].LeverEndNode == true)
                                            {
                                                break;
                                            }
                                            else
                                            {
                                                g.DrawLine(myTreeLinePen,
                                                                    new Point(NodeIconPosX + LX * strWidth_A / 2, Y - YP_PlusNum),
                                                                    new Point(NodeIconPosX + LX * strWidth_A / 2, Y + LIN - YP_PlusNum));
                                            }
                                            break;
                                        }
                                    }
                                }
                            }

                            // Draws the horizontal connector at the glyph's middle, from one pixel
                            // right of the icon's center column to just past the icon margin.
                            NodeIconPosX = X + NodeIconHeight / 2 + ShowNodeList[k].NodeLever * strWidth_A / 2;
                            g.DrawLine(myTreeLinePen, new Point(NodeIconPosX + 1, Y + (int)Math.Ceiling((double)strSize_A.Height / 2)), new Point(NodeIconPosX + (int)Math.Ceiling(NodeIconHeight / 2m) - 1 + NodeIconMarginRight, Y + (int)Math.Ceiling((double)strSize_A.Height / 2)));
                        }

                        // NodeIconPos is the left edge of the expand icon, moved right by half a
                        // glyph width per level.
                        int NodeIconPos = X + ShowNodeList[k].NodeLever * strWidth_A / 2;
                        // Only a node whose next line is deeper gets an expand icon. With tree
                        // lines it is a boxed minus, which gains a vertical stroke and becomes a
                        // plus when collapsed. Without tree lines it is a triangle.
                        if (ShowNodeList[k].NodeHasChild == true)
                        {
                            if (Cw.IsTreeLineShow == true)
                            {
                                using (SolidBrush sb = new SolidBrush(Color.White))
                                {
                                    using (Pen p = new Pen(Color.Gray, 1f * scale))
                                    {
                                        // The box is centered on the glyph: its top is Y +
                                        // ceil((glyph height - icon size) / 2), and its white fill
                                        // hides the guide line behind it.
                                        g.FillRectangle(sb,
                                                        NodeIconPos,
                                                        Y + (int)Math.Ceiling((double)(strSize_A.Height - NodeIconHeight) / 2),
                                                        NodeIconHeight,
                                                        NodeIconHeight);
                                        g.DrawRectangle(p,
                                                        NodeIconPos,
                                                        Y + (int)Math.Ceiling((double)(strSize_A.Height - NodeIconHeight) / 2),
                                                        NodeIconHeight,
                                                        NodeIconHeight);
                                        g.DrawLine(p,
                                                        new Point(NodeIconPos + 2,
                                                                Y + (int)Math.Ceiling((double)strSize_A.Height / 2)),
                                                        new Point(NodeIconPos + NodeIconHeight - 2,
                                                                Y + (int)Math.Ceiling((double)strSize_A.Height / 2)));
                                        if (ShowNodeList[k].NodeExpand == false)
                                        {
                                            g.DrawLine(p,
                                                        new Point(NodeIconPos + NodeIconHeight / 2,
                                                                Y + (int)Math.Ceiling((double)(strSize_A.Height - NodeIconHeight) / 2) + 2),
                                                        new Point(NodeIconPos + NodeIconHeight / 2,
                                                                Y + (int)Math.Ceiling((double)(strSize_A.Height - NodeIconHeight) / 2) + NodeIconHeight - 2));
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // A collapsed node gets a right-pointing triangle filled with the
                                // panel background, so only its outline in the contrast color
                                // shows. The first point is repeated because DrawLines does not
                                // close the figure.
                                if (ShowNodeList[k].NodeExpand == false)
                                {
                                    using (SolidBrush sb = new SolidBrush(Tree_View.BackColor))
                                    {
                                        Point[] Pointp1 = {
                                                    new Point(NodeIconPos,
                                                            Y+(int)Math.Ceiling(2*scale)),
                                                        new Point(NodeIconPos+NodeIconHeight,
                                                                 Y+strSize_A.Height/2),
                                                        new Point(
                                                                 NodeIconPos,
                                                                 Y+strSize_A.Height-(int)Math.Ceiling(4*scale)),
                                                        new Point(NodeIconPos,
                                                                Y+(int)Math.Ceiling(2*scale))
                                                  };
                                        g.FillPolygon(sb, Pointp1);
                                        using (Pen p = new Pen(GetBackColor_LH_A(), 1f * scale))
                                        {
                                            PointF[] Pointp2 = {
                                                            new PointF(NodeIconPos,
                                                                    Y+(int)Math.Ceiling(2*scale)),
                                                                new PointF(NodeIconPos+NodeIconHeight,
                                                                         Y+strSize_A.Height/2),
                                                                new PointF(
                                                                         NodeIconPos,
                                                                         Y+strSize_A.Height-(int)Math.Ceiling(4*scale)),
                                                                new PointF(NodeIconPos,
                                                                        Y+(int)Math.Ceiling(2*scale))
                                                 };
                                            g.DrawLines(p, Pointp2);
                                        }
                                    }
                                }
                                else
                                {
                                    // An expanded node gets a solid triangle in the contrast color
                                    // with its right angle at the bottom right.
                                    using (SolidBrush sb = new SolidBrush(GetBackColor_LH_A()))
                                    {
                                        Point[] Pointp1 = {
                                                    new Point(NodeIconPos+NodeIconHeight,
                                                            Y+(int)Math.Ceiling(2*scale)),
                                                        new Point(NodeIconPos+NodeIconHeight,
                                                                Y+strSize_A.Height-(int)Math.Ceiling(4*scale)),
                                                        new Point(NodeIconPos,
                                                                Y+strSize_A.Height-(int)Math.Ceiling(4*scale)),
                                                        new Point(NodeIconPos+NodeIconHeight,
                                                                Y+(int)Math.Ceiling(4*scale))
                                                  };
                                        g.FillPolygon(sb, Pointp1);
                                    }
                                }
                            }
                        }

                        if (Cw.ShowCheck == true)
                        {
                            // The check box sits one pixel left of the end of the icon margin. It
                            // is a square of side sCk, moved down by MCk.
                            NodeIconPos = X + NodeIconHeight + NodeIconMarginRight + ShowNodeList[k].NodeLever * strWidth_A / 2 - 1;
                            using (Pen p = new Pen(Cw.TreeFontColor, 1f))
                            {
                                g.DrawRectangle(p, NodeIconPos, Y + MCk, sCk, sCk);//绘制单选框或选择框
                            }
                            // A checked node gets a two-stroke tick: from the middle of the left
                            // edge down to the bottom center, then up to the right edge. The
                            // height at the end of the second stroke is MCk + (int)(Tree_LineSpace
                            // * scale / 2).
                            if (ShowNodeList[k].NodeCheck == true)
                            {
                                if (Cw.ShowCheck == true)
                                {
                                    using (Pen p = new Pen(Cw.TreeFontColor, 2f * scale))
                                    {
                                        g.DrawLine(p, new Point(NodeIconPos + 1, Y + MCk + (sCk / 2)), new Point(NodeIconPos + (sCk / 2), Y + MCk + sCk - 1));
                                        g.DrawLine(p, new Point(NodeIconPos + (sCk / 2), Y + MCk + sCk - 1), new Point(NodeIconPos + sCk - 1, Y + MCk + (int)(Cw.Tree_LineSpace * scale / 2)));
                                    }
                                }
                            }
                        }

                        // The text starts after the icon, its margin, the check box and the text
                        // gap, plus the indent.
                        NodeIconPos = X + NodeIconHeight + NodeIconMarginRight + sCk + MCK + ShowNodeList[k].NodeLever * strWidth_A / 2;
                        // Each character or surrogate pair is drawn at its own x, so
                        // Tree_WordSpace sets the spacing between letters.
                        if (ShowNodeList[k].NodeSelect == false)
                        {
                            for (int i = 0; i < tmpStr.Length; i++)
                            {
                                Size TmpSS;
                                if (char.IsHighSurrogate(tmpStr[i]))
                                {
                                    TmpSS = TextRenderer.MeasureText(g,
                                        tmpStr.Substring(i, 2),
                                    Cw.TreeFont, new Size(max, max),
                                    TextFormatFlags.NoPadding);
                                    TextRenderer.DrawText(g,
                                          tmpStr.Substring(i, 2),
                                          Cw.TreeFont, new Point(NodeIconPos, Y), Cw.TreeFontColor,
                                          TextFormatFlags.NoPadding);//高代理项

                                    i++;
                                }
                                else
                                {
                                    if (i + 1 == tmpStr.Length)
                                    {
                                        // A final "…" is drawn as three periods and measured as
                                        // three periods.
                                        if (tmpStr[i] == '…')
                                        {
                                            TmpSS = TextRenderer.MeasureText(g,
                                                "...",
                                            Cw.TreeFont, new Size(max, max),
                                            TextFormatFlags.NoPadding |
                                            TextFormatFlags.NoPrefix);
                                            TextRenderer.DrawText(g,
                                             "...",
                                             Cw.TreeFont, new Point(NodeIconPos, Y), Cw.TreeFontColor,
                                             TextFormatFlags.NoPadding |
                                             TextFormatFlags.NoPrefix);
                                        }
                                        else
                                        {
                                            TmpSS = TextRenderer.MeasureText(g,
                                               tmpStr[i].ToString(),
                                           Cw.TreeFont, new Size(max, max),
                                           TextFormatFlags.NoPadding |
                                           TextFormatFlags.NoPrefix);
                                            TextRenderer.DrawText(g,
                                              tmpStr[i].ToString(),
                                              Cw.TreeFont, new Point(NodeIconPos, Y), Cw.TreeFontColor,
                                              TextFormatFlags.NoPadding |
                                              TextFormatFlags.NoPrefix);//最后一个字
                                        }
                                    }
                                    else
                                    {
                                        TmpSS = TextRenderer.MeasureText(g,
                                                 tmpStr[i].ToString(),
                                             Cw.TreeFont, new Size(max, max),
                                             TextFormatFlags.NoPadding |
                                             TextFormatFlags.NoPrefix);
                                        TextRenderer.DrawText(g,
                                      tmpStr[i].ToString(),
                                      Cw.TreeFont, new Point(NodeIconPos, Y), Cw.TreeFontColor,
                                      TextFormatFlags.NoPadding |
                                      TextFormatFlags.NoPrefix);
                                    }
                                }
                                // x moves by ceil(width * Tree_WordSpace) - 1 per piece, one pixel
                                // less than the width the shortening pass counted for that piece.
                                NodeIconPos += (int)Math.Ceiling(TmpSS.Width * Cw.Tree_WordSpace) - 1;
                            }
                        }
                        else
                        {
                            // The selected row is drawn as AliceBlue text on brown blocks: a
                            // narrow lead bar left of the text, then a block behind each piece.
                            // Each block reaches pY above and below the glyph.
                            using (SolidBrush sb = new SolidBrush(Color.Brown))
                            {
                                int pY = (int)Math.Ceiling(2 * scale);
                                // The lead bar takes its height from the first surrogate pair
                                // anywhere in the text, or from the first character if there is
                                // none. It is ceil(2 * scale) + 1 wide and ends at the text start.
                                if (tmpStr.Length > 0)
                                {
                                    bool retb = false;
                                    int retIdx = -1;
                                    for (int i = 0; i < tmpStr.Length; i++)
                                    {
                                        if (char.IsHighSurrogate(tmpStr[i]) == true)//如果是高代理项
                                        {
                                            retb = true; retIdx = i; break;
                                        }
                                    }
                                    if (retb)
                                    {
                                        Size TmpSS = TextRenderer.MeasureText(g,
                                        tmpStr.Substring(retIdx, 2),
                                    Cw.TreeFont, new Size(max, max),
                                    TextFormatFlags.NoPadding);
                                        g.FillRectangle(sb,
                                           new Rectangle(new Point(NodeIconPos - (int)Math.Ceiling(2 * scale), Y - pY),
                                                                new Size((int)Math.Ceiling(2 * scale) + 1, TmpSS.Height + pY * 2))
                                      );
                                    }
                                    else
                                    {
                                        Size TmpSS = TextRenderer.MeasureText(g,
                                        tmpStr[0].ToString(),
                                    Cw.TreeFont, new Size(max, max),
                                    TextFormatFlags.NoPadding |
                                    TextFormatFlags.NoPrefix);
                                        g.FillRectangle(sb,
                                           new Rectangle(new Point(NodeIconPos - (int)Math.Ceiling(2 * scale), Y - pY),
                                                                new Size((int)Math.Ceiling(2 * scale) + 1, TmpSS.Height + pY * 2))
                                      );
                                    }
                                }
                                for (int i = 0; i < tmpStr.Length; i++)
                                {
                                    Size TmpSS;
                                    if (char.IsHighSurrogate(tmpStr[i]))
                                    {
                                        TmpSS = TextRenderer.MeasureText(g,
                                            tmpStr.Substring(i, 2),
                                        Cw.TreeFont, new Size(max, max),
                                        TextFormatFlags.NoPadding);
                                        // A block behind an inner piece is ceil(width *
                                        // Tree_WordSpace) wide, one pixel more than the step x
                                        // takes, so neighbouring blocks overlap and leave no gap.
                                        // The last piece's block is its width plus ceil(2 *
                                        // scale), which gives a right padding to match the lead
                                        // bar.
                                        if (i + 2 == tmpStr.Length)
                                        {
                                            g.FillRectangle(sb,
                                                new Rectangle(new Point(NodeIconPos, Y - pY),
                                                                     new Size(TmpSS.Width + (int)Math.Ceiling(2 * scale), TmpSS.Height + pY * 2))
                                           );//最后一个字
                                        }
                                        else
                                        {
                                            g.FillRectangle(sb,
                                              new Rectangle(new Point(NodeIconPos, Y - pY),
                                                                   new Size((int)Math.Ceiling((double)TmpSS.Width * Cw.Tree_WordSpace), TmpSS.Height + pY * 2))
                                         );
                                        }

                                        TextRenderer.DrawText(g,
                                        tmpStr.Substring(i, 2),
                                        Cw.TreeFont, new Point(NodeIconPos, Y), Color.AliceBlue,
                                           TextFormatFlags.NoPadding);//高代理项
                                        i++;
                                    }
                                    else
                                    {
                                        if (i + 1 == tmpStr.Length)
                                        {
                                            if (tmpStr[i] == '…')
                                            {
                                                TmpSS = TextRenderer.MeasureText(g,
                                                    "...",
                                                Cw.TreeFont, new Size(max, max),
                                                TextFormatFlags.NoPadding |
                                                TextFormatFlags.NoPrefix);
                                                g.FillRectangle(sb,
                                                new Rectangle(new Point(NodeIconPos, Y - pY),
                                                                     new Size(TmpSS.Width + (int)Math.Ceiling(2 * scale), TmpSS.Height + pY * 2))
                                               );//最后一个字
                                                TextRenderer.DrawText(g, "...",
                                          Cw.TreeFont, new Point(NodeIconPos, Y), Color.AliceBlue,
                                             TextFormatFlags.NoPadding |
                                             TextFormatFlags.NoPrefix);
                                            }
                                            else
                                            {
                                                TmpSS = TextRenderer.MeasureText(g,
                                                 tmpStr[i].ToString(),
                                             Cw.TreeFont, new Size(max, max),
                                             TextFormatFlags.NoPadding |
                                             TextFormatFlags.NoPrefix);
                                                g.FillRectangle(sb,
                                                new Rectangle(new Point(NodeIconPos, Y - pY),
                                                                     new Size(TmpSS.Width + (int)Math.Ceiling(2 * scale), TmpSS.Height + pY * 2))
                                               );//最后一个字
                                                TextRenderer.DrawText(g,
                                              tmpStr[i].ToString(),
                                              Cw.TreeFont, new Point(NodeIconPos, Y), Color.AliceBlue,
                                              TextFormatFlags.NoPadding |
                                              TextFormatFlags.NoPrefix);//最后一个字
                                            }
                                        }
                                        else
                                        {
                                            TmpSS = TextRenderer.MeasureText(g,
                                             tmpStr[i].ToString(),
                                         Cw.TreeFont, new Size(max, max),
                                         TextFormatFlags.NoPadding |
                                         TextFormatFlags.NoPrefix);
                                            g.FillRectangle(sb,
                                                new Rectangle(new Point(NodeIconPos, Y - pY),
                                                                     new Size((int)Math.Ceiling((double)TmpSS.Width * Cw.Tree_WordSpace), TmpSS.Height + pY * 2))
                                           );

                                            TextRenderer.DrawText(g,
                                          tmpStr[i].ToString(),
                                          Cw.TreeFont, new Point(NodeIconPos, Y), Color.AliceBlue,
                                          TextFormatFlags.NoPadding |
                                          TextFormatFlags.NoPrefix);
                                        }
                                    }
                                    // Moves x by the same step as for unselected rows, so selected
                                    // and unselected text line up the same way.
                                    NodeIconPos += (int)Math.Ceiling(TmpSS.Width * Cw.Tree_WordSpace) - 1;
                                }
                            }

                            // ShowNode_Curr is set to 0 once the selected row has been drawn.
                            Cw.ShowNode_Curr = 0;
                        }
                        // Y moves down only for rows that were drawn.
                        Y += LIN;
                    }
                }
            }
            myTreeLinePen.Dispose();
        }

        /// <summary>
        /// Picks the guide-line color from the background's brightness, a weighted sum of R, G and
        /// B with weights 0.299, 0.578 and 0.114; pure white gives about 252.7. At 192 or more the
        /// background counts as light and DarkRed is returned, otherwise White. Example:
        /// (200,200,200) gives about 198.2, so DarkRed; (128,128,128) gives about 126.8, so White.
        /// </summary>
        private Color GetBackColor_LH()
        {
            double t;
            t = Tree_View.BackColor.R * 0.299 + Tree_View.BackColor.G * 0.578
                                               + Tree_View.BackColor.B * 0.114;
            if (t >= 192)
            {//亮,DarkRed
                return Color.DarkRed;
            }
            else
            {//暗
                return Color.White;
            }
        }

        private Color GetBackColor_LH_A()
        {
            // Uses the same brightness test as GetBackColor_LH but returns Black on light
            // backgrounds and White on dark ones. The triangle icons use this color.
            double t;
            t = Tree_View.BackColor.R * 0.299 + Tree_View.BackColor.G * 0.578
                                               + Tree_View.BackColor.B * 0.114;
            if (t >= 192)
            {//亮
                return Color.Black;
            }
            else
            {//暗
                return Color.White;
            }
        }

        //樹形檢索
        public static List<Cw_Node> TreeView_Get_NodeInfo(List<string> strList)
        {
            // Makes one Cw_Node per heading line, in order. Each string must hold TitleFlag
            // followed by a digit. That digit is the level, and Convert.ToInt32 throws
            // FormatException if it is not a digit. A second pass then fills in parent levels.
            List<Cw_Node> MyNodeList = new List<Cw_Node>();
            for (int i = 0; i < strList.Count; i++)
            {
                Cw_Node t = new Cw_Node
                {
                    NodeIndex = i,
                    NodeLever = Convert.ToInt32(strList[i].Substring(strList[i].IndexOf(TitleFlag, StringComparison.Ordinal) + TitleFlag.Length, 1)),
                    NodeExpand = false,
                    NodeShow = false,
                    NodeHasChild = false,
                    NodeIsRoot = false,
                    LeverEndNode = false
                };
                // A node has children exactly when the next line's level is higher, so the last
                // line never has children. For levels 0,1,1,0 only the first node has a child.
                // Such nodes start expanded when Cw.TreeNodeExpand is set.
                if (i + 1 < strList.Count)
                {
                    if (Convert.ToInt32(strList[i + 1].Substring(strList[i + 1].IndexOf(TitleFlag, StringComparison.Ordinal) + TitleFlag.Length, 1)) > t.NodeLever)
                    {
                        t.NodeHasChild = true;
                        if (Cw.TreeNodeExpand == true)
                        {
                            t.NodeExpand = true;
                        }
                    }
                    else
                    {
                        t.NodeHasChild = false;
                    }
                }
                // The selection is restored by position, from the index in Cw.Select_Node.
                if (i == Cw.Select_Node)
                {
                    t.NodeSelect = true;
                }

                // The node text begins one char after TitleFlag, which skips the level digit. It
                // is empty when the digit ends the line.
                t.NodeText = strList[i].Substring(strList[i].IndexOf(TitleFlag, StringComparison.Ordinal) + TitleFlag.Length + 1);
                if (t.NodeLever == 0)
                {
                    t.NodeIsRoot = true;
                }
                MyNodeList.Add(t);
            }

            // A node's parent level is the level of the nearest earlier node with a lower level.
            // In the 0,1,1,0 example both level-1 nodes get 0. Nodes with no such node before
            // them, such as the first, are not assigned here.
            for (int i = MyNodeList.Count - 1; i >= 0; i--)//更新父级
            {
                for (int p = i - 1; p >= 0; p--)
                {
                    if (MyNodeList[p].NodeLever < MyNodeList[i].NodeLever)
                    {
                        MyNodeList[i].NodeFatherLever = MyNodeList[p].NodeLever;
                        break;
                    }
                }
            }
            return MyNodeList;
        }

        private static void TreeView_ShowNode_Draw()
        {
            // Moves the tree window after the selection changes. A selection at or above the first
            // visible row becomes the first row. A selection past the last visible row scrolls the
            // window down by exactly one row. Example: offset 10, Max 20, Select_Node 30 > 29
            // gives offset 11, showing rows 11 to 30.
            if (Cw.Select_Node <= Cw.ShowNode_Offset)//结果排在前面
            {
                Cw.ShowNode_Offset = Cw.Select_Node;
                Cw.ShowNode_Curr = Cw.Select_Node;
            }

            if (Cw.Select_Node > Cw.ShowNode_Offset + Cw.ShowNode_Max - 1)//结果排在后面
            {
                Cw.ShowNode_Offset++;
                Cw.ShowNode_Curr = 1;
            }
        }

        private void TreeView_NodeLever_Change(string Direction)
        {
            // Raises or lowers the level of every checked node by rewriting its heading line in
            // the text; "UP" subtracts one and any other value adds one. The caret index and first
            // visible line are saved here and restored after the edits.
            int ti = Text_Main.Scr_CurrIdx;
            int ii = Text_Main.Scr_Start;
            int tStart;
            int num = 0;

            int isDec;
            if (Direction == "UP")
            {
                isDec = -1;
            }
            else
            {
                isDec = +1;
            }

            // Stops the text box from repainting while lines are replaced;
            // LockWindowUpdate(IntPtr.Zero) below lets it repaint again.
            LockWindowUpdate(Text_Main.Handle);

            MenuList.Clear();
            // Matches the heading lines again: a line start, TitleFlag, exactly one digit, then
            // the rest of the line. Match i is used as the line of node i.
            G_Matches = Regex.Matches(Text_Main.Text.ToString(), "^" + Regex.Escape(TitleFlag) + @"\d{1}(.*)$", RegexOptions.Multiline | RegexOptions.None);

            // Goes from the last node to the first, so replacing a line never moves the Index of
            // matches still to be handled, since they all lie earlier in the text.
            for (int i = MyNodeList.Count - 1; i >= 0; i--)
            {
                if ((MyNodeList[i].NodeCheck == true) && MyNodeList[i].NodeLever >= 0)
                {
                    string tmpStr = G_Matches[i].Value;
                    // Keeps only the text after TitleFlag and the level digit.
                    tmpStr = tmpStr.Remove(0, tmpStr.IndexOf(TitleFlag) + TitleFlag.Length + 1);
                    int tLever;
                    tLever = MyNodeList[i].NodeLever + isDec;
                    // A new level outside 0 to 9 is clamped on the node, but the line is not
                    // rewritten and not counted. For example, lowering a level-0 node changes
                    // nothing in the text.
                    if (tLever > 9)
                    {
                        MyNodeList[i].NodeLever = 9;
                    }
                    else if (tLever < 0)
                    {
                        MyNodeList[i].NodeLever = 0;
                    }
                    else
                    {
                        MyNodeList[i].NodeLever = tLever;

                        // The new line is TitleFlag, the new digit, then the old heading text. The
                        // old line is selected by its match span and replaced, and num counts the
                        // lines replaced for the message below.
                        tmpStr = TitleFlag + tLever.ToString() + tmpStr;
                        if (G_Matches[i].Value.StartsWith("\n"))
                        {//如果开头是\n这个就会有问题，Index变化了
                            // Starts the selection one past the match Index and ends it one
                            // earlier, so only the heading line is replaced and the leading
                            // newline stays.
                            tStart = G_Matches[i].Index + 1;
                            Text_Main.selectStart = tStart;
                            Text_Main.selectEnd = tStart + G_Matches[i].Length - 1;
                        }
                        else
                        {
                            tStart = G_Matches[i].Index;
                            Text_Main.selectStart = tStart;
                            Text_Main.selectEnd = tStart + G_Matches[i].Length;
                        }


                        Text_Main.SelectString();
                        Text_Main.Replace(Text_Main.selectString, tmpStr, false);
                        num++;

                    }
                    Text_Main.Clear_SelectString(true);
                }
            }

            Text_Main.Clear_SelectString(true);

            // Puts the view back on the saved first line and the caret back at its saved index.
            Text_Main.Line_MoveTo_Idx(ii);
            Text_Main.Scr_CurrIdx = ti;

            LockWindowUpdate(IntPtr.Zero);

            // Rebuilds the tree from the edited text, then refreshes the current node, the file
            // info and the current line.
            TreeView_TreeNode_Format();
            Show_CurrNode();
            Get_FileInfo();
            Text_RefreshCurrLine();

            // Reports how many headings changed, using the text for the chosen direction.
            if (Direction == "UP")
            {
                MessageBox.Show(G_Str.Front + num.ToString() + G_Str.Behind1, G_Str.Bottom, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show(G_Str.Front + num.ToString() + G_Str.Behind2, G_Str.Bottom, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // Returns focus to the tree and sets TextChange because the text was edited.
            isFocus = 1;
            Tree_View.Focus();
            TextChange = true;
        }

        private void TreeView_FindCurrNodeInText(string who)
        {
            // Moves the text caret to the heading of the selected tree node. If the node and match
            // counts differ, the tree is rebuilt first so the indices line up again.
            if (G_Matches != null)
            {
                if (G_Matches.Count > 0 && MyNodeList.Count > 0)
                {
                    if (MyNodeList.Count != G_Matches.Count)
                    {
                        TreeView_TreeNode_Format();
                        Show_CurrNode();
                    }

                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        if (MyNodeList[i].NodeSelect == true)
                        {
                            Title_Text = MyNodeList[i].NodeText;
                            Lab_Title.Refresh();
                            Tree_View.Refresh();
                            // Puts the caret at the end of the heading line, Index + Length, and
                            // shows the node text in the title label.
                            Text_Main.Scr_CurrIdx = G_Matches[i].Index + G_Matches[i].Length;

                            Text_Main.Line_MoveTo_Idx(Text_Main.Scr_CurrIdx);
                            isFocus = 2;
                            Text_Main.Focus();

                            // Only for keyboard use: moves the mouse pointer over the text box, 7
                            // and 12 pixels inside its top-left corner in screen coordinates, and
                            // hides Tree_View_Info.
                            if (who == "Key")//只有输入新的选择文本框的位置
                            {
                                SetCursorPos(Panel_Main.PointToScreen(Text_Main.Location).X + 7, Panel_Main.PointToScreen(Text_Main.Location).Y + 12);
                                Tree_View_Info.Visible = false;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the selection to the next heading (direction true) or the previous one and puts
        /// the caret two chars into that heading line. The loop index is reused for the new
        /// position and the loop exits right after, so it moves one step only.
        /// </summary>
        private void Text_Main_FindCurrNodeInText(bool direction)
        {
            if (G_Matches != null)
            {
                if (G_Matches.Count > 0 && MyNodeList.Count > 0)
                {
                    if (MyNodeList.Count != G_Matches.Count)
                    {
                        TreeView_TreeNode_Format();
                        Show_CurrNode();
                    }

                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        if (MyNodeList[i].NodeSelect == true)
                        {
                            if (i >= 0 && i < MyNodeList.Count)
                            {
                                MyNodeList[i].NodeSelect = false;
                                if (direction == true)
                                {
                                    i = i + 1;
                                }
                                else
                                {
                                    i = i - 1;
                                }
                                // Stops at both ends: going back from node 0 stays at 0, and going
                                // forward from the last node stays on the last.
                                if (i < 0)
                                {
                                    i = 0;
                                }
                                else if (i >= MyNodeList.Count)
                                {
                                    i = i - 1;
                                }
                                MyNodeList[i].NodeSelect = true;
                                Title_Text = MyNodeList[i].NodeText;
                                Lab_Title.Refresh();

                                Text_Main.Scr_CurrIdx = G_Matches[i].Index + 2;
                                Text_Main.Line_MoveTo_Idx(Text_Main.Scr_CurrIdx);

                                Show_CurrNode();
                                Get_FileInfo();
                                break;
                            }
                        }
                    }
                }
            }
            // Focus and caret update happen even when there are no headings or no node is
            // selected.
            isFocus = 2;
            Text_Main.Focus();
            Text_Main.MyCaret_Updata();
        }

        /// <summary>
        /// Copies the selected node's whole section to the clipboard. The section runs from the
        /// start of its heading line to the start of the next heading, or to the end of the text
        /// for the last node. Afterwards the caret moves to the section's end and focus goes to the
        /// text box.
        /// </summary>
        private void TreeView_Copy()
        {
            if (G_Matches != null)
            {
                if (G_Matches.Count > 0)
                {
                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        if (MyNodeList[i].NodeSelect == true)
                        {
                            Text_Main.selectStart = G_Matches[i].Index;
                            if ((i + 1) < MyNodeList.Count)
                            {
                                Text_Main.selectEnd = G_Matches[i + 1].Index;
                            }
                            else
                            {
                                Text_Main.selectEnd = Text_Main.Text.Length;
                            }
                            Text_Main.SelectString();
                            Text_Main.Copy();
                            Text_Main.Scr_CurrIdx = Text_Main.selectEnd;
                            Text_Main.Line_MoveTo_Idx(Text_Main.Scr_CurrIdx);

                            Cw.TreeIsFocus = false;

                            isFocus = 2;
                            Text_Main.Focus();
                            Text_Main.MyCaret_Updata();

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Cuts the selected node's section, using the same range as TreeView_Copy. The text is
        /// repainted and Tree_Node_Update is called so the tree no longer shows the removed
        /// heading; then caret and focus return to the text.
        /// </summary>
        private void TreeView_Cut()
        {
            if (G_Matches != null)
            {
                if (G_Matches.Count > 0)
                {
                    for (int i = 0; i < MyNodeList.Count; i++)
                    {
                        if (MyNodeList[i].NodeSelect == true)
                        {
                            Text_Main.selectStart = G_Matches[i].Index;
                            if ((i + 1) < MyNodeList.Count)
                            {
                                Text_Main.selectEnd = G_Matches[i + 1].Index;
                            }
                            else
                            {
                                Text_Main.selectEnd = Text_Main.Text.Length;
                            }
                            Text_Main.SelectString();
                            Text_Main.Cut();

                            Text_Main.Refresh();
                            Tree_Node_Update();

                            Cw.TreeIsFocus = false;

                            isFocus = 2;
                            Text_Main.MyCaret_Updata();
                            Text_Main.Focus();
                            break;
                        }
                    }
                }
            }
        }

        private void File_EnvSet()
        {
            // Resets the environment settings. It then calls Environment_GetOfUser if
            // DefaultSystemEnv.ini exists in the application's startup folder, and
            // Environment_SetOfDef otherwise.
            Environment_Clear();//清空环境参数

            if (System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + @"/DefaultSystemEnv.ini")//系统默认环境
)
            {
                Environment_GetOfUser();
            }
            else
            {
                Environment_SetOfDef();
            }
        }
    }
}
