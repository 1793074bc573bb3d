/*
 * Handlers in this part of the form link an owner-drawn outline panel (Tree_View) with the main
 * text editor (Text_Main). The tree handlers turn a mouse Y position into a row by stepping
 * line_height down from the top margin, then add ShowNode_Offset to get a position in
 * ShowNodeList, the list of rows on screen. Flags for selection, check and expansion are written
 * to the ShowNodeList entry and copied back to MyNodeList through NodeIndex. Expanding and
 * collapsing walk MyNodeList by NodeLever depth, then call TreeView_Updata and repaint. The
 * Text_Main handlers set isFocus to 2, rebuild the outline after key edits, and route
 * double-clicks to memo editing.
 */
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;

namespace ChaseWord;

public partial class MainFrm : Form
{
    /// <summary>
    /// Handles a single click in the tree. The click hits either the check area, the expand icon or
    /// the row text. Each hit selects the row, so CurrNodeIndex ends as a MyNodeList index. Focus
    /// moves to the tree even when it has no nodes.
    /// </summary>
    private void Tree_View_MouseClick(object sender, MouseEventArgs e)
    {
        DisposedTip();
        if (MyNodeList.Count > 0)
        {
            Strip_Tip.Text = ChaseWord.Lang.TreeView_Click;
            ActiveControl = Tree_View;
            isFocus = 1;
            // The click point is kept in node_Point, and every hit test below reads that copy
            // rather than e.
            node_Point.X = e.X;
            node_Point.Y = e.Y;

            if (ShowNodeList.Count > 0)
            {
                // Row height comes from one reference glyph measured with NoPadding. The indent
                // unit ig_Width is measured with default padding, so the two sizes can differ.
                var ig_size = TextRenderer.MeasureText("字", Cw.TreeFont, (new Size(max, max)), TextFormatFlags.NoPadding);
                var ig_Width = TextRenderer.MeasureText("字", Cw.TreeFont).Width;

                // The row pitch is the glyph height times the line spacing, rounded up, minus one.
                // For example, height 20 with spacing 1.5 gives ceil(30) - 1 = 29 pixels.
                var line_height = (int)Math.Ceiling(ig_size.Height * Cw.Tree_LineSpace) - 1;
                var leftMargin = (int)Math.Ceiling(Cw.Tree_Margin_Left * scale);
                var nodeIcon_Width = (int)Math.Ceiling(10 * scale);
                var nodeIcon_WidthHalf = (int)Math.Ceiling(6 * scale);
                var topMarginY = (int)(Cw.Tree_Margin_Top * scale);

                // Counts the full rows that fit between equal top and bottom margins. For example,
                // height 300, topMarginY 10 and line_height 29 give 280 / 29 = 9 rows.
                Cw.ShowNode_Max = (Tree_View.Height - topMarginY * 2) / line_height;

                // addy counts the row tops at or above the click, which gives the zero-based
                // visible row. With topMarginY 10 and line_height 29, a click at Y 50 passes y 10
                // and 39 and stops at 68, so addy is 1. A click above the top margin leaves -1.
                var addy = -1;
                for (int y = topMarginY; y < Tree_View.Height; y += line_height)
                {
                    if (node_Point.Y < y)
                    {
                        break;
                    }
                    addy++;
                }
                if (addy != -1)
                {
                    // Rows drawn below the last entry of ShowNodeList only trigger a repaint, with
                    // no selection change.
                    if (addy + Cw.ShowNode_Offset <= ShowNodeList.Count - 1)
                    {
                        // At this point CurrNodeIndex holds a ShowNodeList position. The selection
                        // loop below replaces it with the MyNodeList index. oldIdx keeps the
                        // position for that loop.
                        Cw.CurrNodeIndex = addy + Cw.ShowNode_Offset;
                        var oldIdx = Cw.CurrNodeIndex;
                        // The left edge of the expand icon: the margin plus half a glyph width per
                        // depth level. For example, margin 8, level 2 and ig_Width 16 give 8 + 16
                        // = 24.
                        var NodeLeverWidth = leftMargin + (ShowNodeList[Cw.CurrNodeIndex].NodeLever * ig_Width / 2);
                        // Only clicks to the right of the icon plus a half-icon gap toggle the
                        // check. At scale 1 with an icon edge of 24, that is X above 24 + 10 + 6 =
                        // 40.
                        if (Cw.ShowCheck && e.X > NodeLeverWidth + nodeIcon_Width + nodeIcon_WidthHalf)
                        {
                            bool ischeck;
                            if (ShowNodeList[Cw.CurrNodeIndex].NodeCheck)
                            {
                                ShowNodeList[Cw.CurrNodeIndex].NodeCheck = false;
                                ischeck = false;
                            }
                            else
                            {
                                ShowNodeList[Cw.CurrNodeIndex].NodeCheck = true;
                                ischeck = true;
                            }
                            var nlever = ShowNodeList[Cw.CurrNodeIndex].NodeLever;
                            // The toggled state is copied to the backing entry, so it outlives the
                            // next rebuild of ShowNodeList.
                            MyNodeList[ShowNodeList[Cw.CurrNodeIndex].NodeIndex].NodeCheck = ShowNodeList[Cw.CurrNodeIndex].NodeCheck;
                            // With Ctrl held on a left click, the new state spreads to every
                            // following MyNodeList entry deeper than this node. The spread stops
                            // at the first entry at the same or a shallower level, which is the
                            // end of the loop's view of the subtree.
                            if ((Control.ModifierKeys & Keys.Control) == Keys.Control && e.Button == MouseButtons.Left)
                            {
                                for (int i = ShowNodeList[Cw.CurrNodeIndex].NodeIndex + 1; i < MyNodeList.Count; i++)
                                {
                                    if (MyNodeList[i].NodeLever <= nlever)
                                    {
                                        break;
                                    }
                                    MyNodeList[i].NodeCheck = ischeck;
                                }
                            }
                        }

                        // Clicking a root row flips the shared TreeNodeExpand flag, whether or not
                        // the click hit the icon.
                        if (ShowNodeList[Cw.CurrNodeIndex].NodeIsRoot)
                        {
                            if (!Cw.TreeNodeExpand)
                            {
                                Cw.TreeNodeExpand = true;
                            }
                            else
                            {
                                Cw.TreeNodeExpand = false;
                            }
                        }

                        // The expand/collapse zone is the icon strip from NodeLeverWidth to
                        // NodeLeverWidth + nodeIcon_Width, and only rows with children react.
                        if (ShowNodeList[Cw.CurrNodeIndex].NodeHasChild &&
                            node_Point.X >= NodeLeverWidth && node_Point.X <= NodeLeverWidth + nodeIcon_Width)
                        {
                            if (ShowNodeList[Cw.CurrNodeIndex].NodeExpand)
                            {
                                // Collapsing hides every following deeper entry and also clears
                                // their own expand flags. A later expand then shows only direct
                                // children, not the old open branches.
                                MyNodeList[ShowNodeList[Cw.CurrNodeIndex].NodeIndex].NodeExpand = false;
                                var nlever = MyNodeList[ShowNodeList[Cw.CurrNodeIndex].NodeIndex].NodeLever;
                                for (int i = ShowNodeList[Cw.CurrNodeIndex].NodeIndex; i < MyNodeList.Count; i++)
                                {
                                    if (i + 1 < MyNodeList.Count)
                                    {
                                        if (MyNodeList[i + 1].NodeLever <= nlever)
                                        {
                                            break;
                                        }
                                        MyNodeList[i + 1].NodeShow = false;
                                        MyNodeList[i + 1].NodeExpand = false;
                                    }
                                }
                            }
                            else
                            {
                                MyNodeList[ShowNodeList[Cw.CurrNodeIndex].NodeIndex].NodeExpand = true;
                                // Expanding shows each following entry whose NodeFatherLever
                                // equals this node's level. The walk stops at the first entry no
                                // deeper than this node. Grandchildren stay hidden until their own
                                // parent is expanded.
                                var nlever = MyNodeList[ShowNodeList[Cw.CurrNodeIndex].NodeIndex].NodeLever + 1;
                                for (int i = ShowNodeList[Cw.CurrNodeIndex].NodeIndex; i < MyNodeList.Count; i++)
                                {
                                    if (i + 1 < MyNodeList.Count)
                                    {
                                        if (MyNodeList[i + 1].NodeFatherLever == (nlever - 1))
                                        {
                                            MyNodeList[i + 1].NodeShow = true;
                                        }
                                        else if (MyNodeList[i + 1].NodeLever < nlever)
                                        {
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // Marks only the clicked row as selected in both lists. The ShowNodeList
                        // position is turned into a MyNodeList index for CurrNodeIndex.
                        for (int i = 0; i < ShowNodeList.Count; i++)
                        {
                            if (i == oldIdx)
                            {
                                ShowNodeList[i].NodeSelect = true;
                                Cw.CurrNodeIndex = ShowNodeList[i].NodeIndex;
                            }
                            else
                            {
                                ShowNodeList[i].NodeSelect = false;
                            }
                            MyNodeList[ShowNodeList[i].NodeIndex].NodeSelect = ShowNodeList[i].NodeSelect;
                        }

                        // The expand/collapse edits are in MyNodeList, so TreeView_Updata runs
                        // before the repaint.
                        TreeView_Updata();
                        Tree_View.Refresh();
                    }
                    else
                    {
                        TreeView_Updata();
                        Tree_View.Refresh();
                    }
                }
                else
                {
                    TreeView_Updata();
                    Tree_View.Refresh();
                }
            }
        }
        // These focus flags and the hidden editor carets apply even when the tree is empty, so the
        // tree owns keyboard input after any click on it.
        Cw.TreeIsFocus = true;
        isFocus = 1;
        Text_Main.MyCaretHide();
        Text_Memo.MyCaretHide();
        Tree_View.Focus();
    }

    /// <summary>
    /// A double-click selects the row under the pointer and asks TreeView_FindCurrNodeInText to
    /// locate it in the text. On an empty tree, focus goes back to Text_Main with isFocus 2.
    /// </summary>
    private void Tree_View_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        DisposedTip();
        if (MyNodeList.Count > 0)
        {
            Strip_Tip.Text = ChaseWord.Lang.TreeView_Click;
            isFocus = 1;
            // The tooltip label is hidden only when the tree already had focus from the preceding
            // single click.
            if (Cw.TreeIsFocus)
            {
                ActiveControl = Tree_View;
                Tree_View_Info.Visible = false;
            }
            node_Point.X = e.X;
            node_Point.Y = e.Y;

            var ig_size = TextRenderer.MeasureText("字", Cw.TreeFont, new Size(max, max), TextFormatFlags.NoPadding);

            var line_height = (int)Math.Ceiling(ig_size.Height * Cw.Tree_LineSpace) - 1;
            var topMarginY = (int)Math.Ceiling(Cw.Tree_Margin_Top * scale);

            Cw.ShowNode_Max = (Tree_View.Height - topMarginY * 2) / line_height;

            var addy = -1;
            for (int y = topMarginY; y < Tree_View.Height; y += line_height)
            {
                if (node_Point.Y < y)
                {
                    break;
                }
                addy++;
            }
            // The row may lie one past ShowNode_Max. Unlike the single-click handler,
            // CurrNodeIndex stays a ShowNodeList position here, and a row past the list end
            // matches nothing in the loop.
            if (addy != -1 && addy <= Cw.ShowNode_Max)
            {
                Cw.CurrNodeIndex = addy + Cw.ShowNode_Offset;
                for (int i = 0; i < ShowNodeList.Count; i++)
                {
                    if (i == Cw.CurrNodeIndex)
                    {
                        MyNodeList[ShowNodeList[i].NodeIndex].NodeSelect = true;
                        ShowNodeList[i].NodeSelect = true;
                    }
                    else
                    {
                        MyNodeList[ShowNodeList[i].NodeIndex].NodeSelect = false;
                        ShowNodeList[i].NodeSelect = false;
                    }
                }
                TreeView_FindCurrNodeInText("Mouse");
            }
        }
        else
        {
            Cw.TreeIsFocus = false;
            Text_Main.Focus();
            isFocus = 2;
        }
    }

    /// <summary>
    /// Scrolls three rows per wheel notch, and only when there are more rows than fit. A negative
    /// Delta scrolls down. For example, Count 20, Max 9 and offset 10 become 13, and since 13 + 9
    /// &gt; 20 the offset is clamped to 11.
    /// </summary>
    private void Tree_View_MouseWheel(object sender, MouseEventArgs e)
    {
        // Is_Tree_View_MouseWheel is set here and on mouse enter. It is cleared on leave and
        // whenever the text editor takes input.
        Cw.Is_Tree_View_MouseWheel = true;
        if (ShowNodeList.Count > Cw.ShowNode_Max)
        {
            if (e.Delta < 0)
            {
                Cw.ShowNode_Offset += 3;
                if (Cw.ShowNode_Offset + Cw.ShowNode_Max > ShowNodeList.Count)
                {
                    Cw.ShowNode_Offset = ShowNodeList.Count - Cw.ShowNode_Max;
                    Cw.ShowNode_Curr = 1;
                }
            }
            else
            {
                Cw.ShowNode_Offset -= 3;
                if (Cw.ShowNode_Offset < 0)
                {
                    Cw.ShowNode_Offset = 0;
                    Cw.ShowNode_Curr = 1;
                }
            }
            Tree_View.Refresh();
        }
    }

    private void Tree_View_MouseEnter(object sender, EventArgs e)
    {
        Cw.Is_Tree_View_MouseWheel = true;
        Strip_Tip.Text = ChaseWord.Lang.TreeView_Click;
    }

    private void Tree_View_MouseLeave(object sender, EventArgs e)
    {
        Cw.Is_Tree_View_MouseWheel = false;
        Tree_View_Info.Visible = false;
    }

    /// <summary>
    /// On hover, a floating label (Tree_View_Info) shows the full text of the row under the
    /// pointer. This happens only for rows whose NodeShowSome flag is set; any other row hides the
    /// label.
    /// </summary>
    private void Tree_View_MouseMove(object sender, MouseEventArgs e)
    {
        ShowCursor();
        node_Point.X = e.X;
        node_Point.Y = e.Y;
        int line_index;
        var ig_size = TextRenderer.MeasureText("字", Cw.TreeFont, (new Size(max, max)), TextFormatFlags.NoPadding);
        var ig_Width = TextRenderer.MeasureText("字", Cw.TreeFont).Width;
        var line_height = (int)Math.Ceiling(ig_size.Height * Cw.Tree_LineSpace) - 1;

        // Set width offset
        var leftMargin = (int)Math.Ceiling(Cw.Tree_Margin_Left * scale);
        var nodeIcon_Width = (int)Math.Ceiling(10 * scale);
        var nodeIcon_WidthHalf = (int)Math.Ceiling(6 * scale);
        var nodeIcon_Space = (int)Math.Ceiling(3 * scale);
        var checkboxWidth = 0;
        if (Cw.ShowCheck)
        {
            // The check box is two thirds of the glyph height wide, and it adds to the offset only
            // while checks are shown.
            checkboxWidth = (int)Math.Ceiling(ig_size.Height * 0.666);
        }
        // leftoffet is the X where a node's text starts. For example, at scale 1 with margin 8 and
        // an 18-pixel glyph showing checks: 8 + 10 + 6 + 12 + 3 = 39, plus the depth indent.
        int leftoffet = leftMargin + nodeIcon_Width + nodeIcon_WidthHalf + checkboxWidth + nodeIcon_Space;

        var topMarginY = (int)Math.Ceiling(Cw.Tree_Margin_Top * scale);

        Cw.ShowNode_Max = (Tree_View.Height - topMarginY * 2) / line_height;


        var addy = -1;
        for (int y = topMarginY; y < Tree_View.Height; y += line_height)
        {
            if (node_Point.Y < y)
            {
                break;
            }
            addy++;
        }
        if (addy != -1 && addy <= Cw.ShowNode_Max)
        {
            Tree_View_Info.Visible = false;
            line_index = addy + Cw.ShowNode_Offset;
            for (int i = 0; i < ShowNodeList.Count; i++)
            {
                if (i == line_index)
                {
                    if (!ShowNodeList[i].NodeShowSome)
                    {
                        break;
                    }
                    Tree_View_Info.Font = Cw.TreeFont;
                    Tree_View_Info.Text = ShowNodeList[i].NodeText;
                    var NodeLeverWidth = leftoffet + (ShowNodeList[i].NodeLever * ig_Width / 2);
                    // The label for the top row goes near the tree's right edge at row 0's Y. Any
                    // lower row puts it one line above the hovered row, shifted right by the text
                    // offset.
                    if (addy == 0)
                    {
                        Tree_View_Info.Location = new Point((Tree_View.Location.X + Tree_View.Width) - (int)(Cw.Tree_Margin_Left * scale),
                            topMarginY + (addy * line_height));
                    }
                    else
                    {
                        Tree_View_Info.Location = new Point(Tree_View.Location.X + NodeLeverWidth,
                            topMarginY + ((addy - 1) * line_height));
                    }
                    Tree_View_Info.Visible = true;
                    Tree_View.Refresh();
                    Tree_View_Info.Refresh();
                    break;
                }
            }
        }
        else
        {
            Tree_View_Info.Visible = false;
            Tree_View.Refresh();
        }
        // Update makes the neighbouring controls paint at once, so areas the moving label
        // uncovered are redrawn straight away.
        Lab_Title.Update();
        Text_Main.Update();
        Lab_Split_Left.Update();
        Lab_Split_Top.Update();
        if (Panel_FindAndReplace.Visible)
        {
            Panel_FindAndReplace.Update();
        }
    }

    private void Tree_View_Paint(object sender, PaintEventArgs e)
    {
        if (Tree_View.Visible)
        {
            // The tree width is set again from Tree_Width and scale on every paint, so a width set
            // elsewhere only lasts until the next repaint.
            Tree_View.Width = (int)(Cw.Tree_Width * scale);
            e.Graphics.SmoothingMode = SmoothingMode.HighQuality;
            if (MyNodeList.Count > 0)
            {
                // AntiAlias replaces the HighQuality mode just set whenever there are nodes to
                // draw.
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                TreeView_PaintText(e.Graphics);
            }
        }
    }

    /// <summary>
    /// Handles keyboard navigation in the tree. Each handled key sets IsInputKey, so arrows, Tab
    /// and Return reach the control instead of being taken as dialog keys. Selection is kept in
    /// three places: NodeSelect in both lists, CurrNodeIndex as a MyNodeList index, and Select_Node
    /// as a ShowNodeList position.
    /// </summary>
    private void Tree_View_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
    {
        // 处理回车键应该放在最后，因为如果比代码里面其它事件出来的早，获得的就是转移前的位置。
        if (MyNodeList.Count > 0)
        {
            // The bare KeyCode test alone matches Home with any modifier, so Ctrl+Home behaves the
            // same.
            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.Home) || e.KeyCode == Keys.Home)
            {
                e.IsInputKey = true;
                // The selection moves to the first row only if the selected row is not already
                // first. The scroll offset resets to the top in either case.
                for (int i = 0; i < ShowNodeList.Count; i++)
                {
                    if (ShowNodeList[i].NodeSelect && i > 0)
                    {
                        ShowNodeList[i].NodeSelect = false;
                        MyNodeList[ShowNodeList[i].NodeIndex].NodeSelect = false;
                        ShowNodeList[0].NodeSelect = true;
                        MyNodeList[ShowNodeList[0].NodeIndex].NodeSelect = true;
                        Cw.CurrNodeIndex = ShowNodeList[0].NodeIndex;
                        Cw.Select_Node = 0;
                        break;
                    }
                }
                Cw.ShowNode_Offset = 0;
                Cw.ShowNode_Curr = 1;
                Tree_View.Refresh();
                TreeView_Show_MoreInfo();
            }
            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.End) || e.KeyCode == Keys.End)
            {
                e.IsInputKey = true;
                for (int i = 0; i < ShowNodeList.Count; i++)
                {
                    if (ShowNodeList[i].NodeSelect)
                    {
                        ShowNodeList[i].NodeSelect = false;
                        MyNodeList[ShowNodeList[i].NodeIndex].NodeSelect = false;
                        ShowNodeList[ShowNodeList.Count - 1].NodeSelect = true;
                        MyNodeList[ShowNodeList[ShowNodeList.Count - 1].NodeIndex].NodeSelect = true;
                        Cw.CurrNodeIndex = ShowNodeList[ShowNodeList.Count - 1].NodeIndex;
                        Cw.Select_Node = ShowNodeList.Count - 1;
                        // Shows the last full page. For example, Count 20 and Max 9 give offset
                        // 11, and Math.Max keeps 0 when everything fits.
                        Cw.ShowNode_Offset = Math.Max(0, ShowNodeList.Count - Cw.ShowNode_Max);
                        break;
                    }
                }
                Cw.ShowNode_Curr = Cw.ShowNode_Max;
                Tree_View.Refresh();
                TreeView_Show_MoreInfo();
            }
            if (e.KeyCode == Keys.PageUp)
            {
                e.IsInputKey = true;
                for (int i = 0; i < ShowNodeList.Count; i++)
                {
                    if (ShowNodeList[i].NodeSelect)
                    {
                        ShowNodeList[i].NodeSelect = false;
                        MyNodeList[ShowNodeList[i].NodeIndex].NodeSelect = false;
                        // The new selection is the first row of the previous page. For example,
                        // offset 18 and Max 9 select row 9 and scroll to 9. An offset of Max or
                        // less jumps to row 0.
                        var idx = Cw.ShowNode_Offset - Cw.ShowNode_Max;
                        if (idx <= 0)
                        {
                            idx = 0;
                            Cw.ShowNode_Offset = 0;
                            Cw.ShowNode_Curr = 1;
                        }
                        else
                        {
                            Cw.ShowNode_Offset = Cw.ShowNode_Offset - Cw.ShowNode_Max;
                            Cw.ShowNode_Curr = Cw.ShowNode_Curr + Cw.ShowNode_Max;
                        }
                        ShowNodeList[idx].NodeSelect = true;
                        MyNodeList[ShowNodeList[idx].NodeIndex].NodeSelect = true;
                        Cw.CurrNodeIndex = ShowNodeList[idx].NodeIndex;
                        Cw.Select_Node = idx;
                        break;
                    }
                }
                Tree_View.Refresh();
                TreeView_Show_MoreInfo();
            }
            if (e.KeyCode == Keys.PageDown)
            {
                e.IsInputKey = true;
                for (int i = 0; i < ShowNodeList.Count; i++)
                {
                    if (ShowNodeList[i].NodeSelect)
                    {
                        ShowNodeList[i].NodeSelect = false;
                        MyNodeList[ShowNodeList[i].NodeIndex].NodeSelect = false;
                        // If a full page past the selection runs off the end, the last row is
                        // selected and the view scrolls to show the final page.
                        var idx = i + Cw.ShowNode_Max;
                        if (idx >= ShowNodeList.Count)
                        {
                            Cw.ShowNode_Offset = ShowNodeList.Count - Cw.ShowNode_Max;
                            idx = ShowNodeList.Count - 1;
                            Cw.ShowNode_Curr = idx;
                        }
                        else
                        {
                            // Otherwise the target snaps to a page boundary and becomes the top
                            // row. For example, with Max 9, i = 4 gives (5 / 9 + 1) * 9 = 9, and i
                            // = 8 gives (9 / 9 + 1) * 9 = 18.
                            idx = ((i + 1) / Cw.ShowNode_Max + 1) * Cw.ShowNode_Max;
                            if (idx >= ShowNodeList.Count)
                            {
                                Cw.ShowNode_Offset = ShowNodeList.Count - Cw.ShowNode_Max;
                                idx = ShowNodeList.Count - 1;
                                Cw.ShowNode_Curr = idx;
                            }
                            else
                            {
                                Cw.ShowNode_Offset = idx;
                                Cw.ShowNode_Curr = idx;
                            }
                        }
                        ShowNodeList[idx].NodeSelect = true;
                        MyNodeList[ShowNodeList[idx].NodeIndex].NodeSelect = true;
                        Cw.CurrNodeIndex = ShowNodeList[idx].NodeIndex;
                        Cw.Select_Node = idx;
                        break;
                    }
                }
                Tree_View.Refresh();
                TreeView_Show_MoreInfo();
            }
            if (e.KeyCode == Keys.Up)
            {
                e.IsInputKey = true;
                // The loop starts at 1, so Up on the first row changes nothing before the redraw
                // calls.
                for (int i = 1; i < ShowNodeList.Count; i++)
                {
                    if (ShowNodeList[i].NodeSelect)
                    {
                        ShowNodeList[i].NodeSelect = false;
                        ShowNodeList[i - 1].NodeSelect = true;
                        MyNodeList[ShowNodeList[i].NodeIndex].NodeSelect = false;
                        MyNodeList[ShowNodeList[i - 1].NodeIndex].NodeSelect = true;
                        Cw.CurrNodeIndex = ShowNodeList[i - 1].NodeIndex;
                        Cw.Select_Node = i - 1;
                        break;
                    }
                }

                TreeView_ShowNode_Draw();
                Tree_View.Refresh();
                TreeView_Show_MoreInfo();
            }
            if (e.KeyCode == Keys.Down)
            {
                e.IsInputKey = true;
                for (int i = 0; i < ShowNodeList.Count; i++)
                {
                    if (ShowNodeList[i].NodeSelect)
                    {
                        // Down on any row but the last just moves the selection one row.
                        if (i < ShowNodeList.Count - 1)
                        {
                            ShowNodeList[i].NodeSelect = false;
                            MyNodeList[ShowNodeList[i].NodeIndex].NodeSelect = false;
                            ShowNodeList[i + 1].NodeSelect = true;
                            MyNodeList[ShowNodeList[i + 1].NodeIndex].NodeSelect = true;
                            Cw.CurrNodeIndex = ShowNodeList[i + 1].NodeIndex;
                            Cw.Select_Node = i + 1;
                            TreeView_ShowNode_Draw();
                            break;
                        }
                        else
                        {
                            // On the last row, a node with children is expanded. The selection
                            // moves to the next MyNodeList entry, which the code takes as the
                            // first child, and the view scrolls by one row.
                            if (MyNodeList[ShowNodeList[i].NodeIndex].NodeHasChild)
                            {
                                ShowNodeList[i].NodeSelect = false;
                                MyNodeList[ShowNodeList[i].NodeIndex].NodeExpand = true;
                                MyNodeList[ShowNodeList[i].NodeIndex].NodeSelect = false;
                                MyNodeList[ShowNodeList[i].NodeIndex + 1].NodeSelect = true;
                                Cw.CurrNodeIndex = ShowNodeList[i].NodeIndex + 1;
                                Cw.Select_Node = i + 1;
                                var nlever = MyNodeList[ShowNodeList[i].NodeIndex].NodeLever + 1;
                                for (int j = Cw.CurrNodeIndex; j < MyNodeList.Count; j++)
                                {
                                    if (j < MyNodeList.Count)
                                    {
                                        if (MyNodeList[j].NodeFatherLever == (nlever - 1))
                                        {
                                            MyNodeList[j].NodeShow = true;
                                        }
                                        else if (MyNodeList[j].NodeLever < nlever)
                                        {
                                            break;
                                        }
                                    }
                                }
                                Cw.ShowNode_Offset++;
                                TreeView_Updata();
                                break;
                            }
                        }
                    }
                }
                Tree_View.Refresh();
                TreeView_Show_MoreInfo();
            }
            // Space toggles the selected row's check, but only while checks are shown. With Ctrl,
            // the new state also goes to the deeper entries that follow, using the same subtree
            // walk as Ctrl+click.
            if (e.KeyCode == Keys.Space)
            {
                e.IsInputKey = true;
                if (Cw.ShowCheck)
                {
                    for (int i = 0; i < ShowNodeList.Count; i++)
                    {
                        if (ShowNodeList[i].NodeSelect)
                        {
                            bool ischeck;
                            if (ShowNodeList[i].NodeCheck)
                            {
                                ShowNodeList[i].NodeCheck = false;
                                MyNodeList[ShowNodeList[i].NodeIndex].NodeCheck = false;
                                ischeck = false;
                            }
                            else
                            {
                                ShowNodeList[i].NodeCheck = true;
                                MyNodeList[ShowNodeList[i].NodeIndex].NodeCheck = true;
                                ischeck = true;
                            }
                            var nlever = MyNodeList[ShowNodeList[i].NodeIndex].NodeLever;
                            if (e.Modifiers == Keys.Control)
                            {
                                // The walk starts from the entry's own NodeIndex field, treated as
                                // its position in MyNodeList.
                                for (int j = MyNodeList[ShowNodeList[i].NodeIndex].NodeIndex + 1; j < MyNodeList.Count; j++)
                                {
                                    if (MyNodeList[j].NodeLever <= nlever)
                                    {
                                        break;
                                    }
                                    MyNodeList[j].NodeCheck = ischeck;
                                }
                            }
                            break;
                        }
                    }
                }
                Tree_View.Refresh();
            }
            // Left collapses the current node if it is an expanded parent. Otherwise it moves the
            // selection to the nearest preceding shallower entry and collapses that entry.
            // TreeNodeExpand is cleared first either way.
            if (e.KeyCode == Keys.Left)
            {
                e.IsInputKey = true;
                Cw.TreeNodeExpand = false;
                if (MyNodeList[Cw.CurrNodeIndex].NodeHasChild && MyNodeList[Cw.CurrNodeIndex].NodeExpand)
                {
                    // For the entry at index 0 the level is forced to 0, so the collapse hides
                    // every following entry deeper than the top level.
                    var nlever = 0;
                    if (Cw.CurrNodeIndex > 0)
                    {
                        nlever = MyNodeList[Cw.CurrNodeIndex].NodeLever;
                    }
                    MyNodeList[Cw.CurrNodeIndex].NodeExpand = false;
                    for (int j = MyNodeList[Cw.CurrNodeIndex].NodeIndex; j < MyNodeList.Count; j++)
                    {
                        if (j + 1 < MyNodeList.Count)
                        {
                            if (MyNodeList[j + 1].NodeLever <= nlever)
                            {
                                break;
                            }
                            MyNodeList[j + 1].NodeShow = false;
                            MyNodeList[j + 1].NodeExpand = false;
                        }
                    }
                    TreeView_Updata();
                    Tree_View.Refresh();
                    TreeView_Show_MoreInfo();
                }
                else
                {
                    if (MyNodeList[Cw.CurrNodeIndex].NodeIndex > 0)
                    {
                        MyNodeList[Cw.CurrNodeIndex].NodeSelect = false;
                        var getNodeLever = MyNodeList[Cw.CurrNodeIndex].NodeLever - 1;
                        // A level-0 node has no shallower ancestor, so Left on a collapsed
                        // top-level node does nothing beyond the cleared flag.
                        if (getNodeLever >= 0)
                        {
                            // The offset steps back once, then once for every shown entry passed
                            // on the way to the parent, so the parent stays about where it was in
                            // the view.
                            if (Cw.ShowNode_Offset > 0)
                            {
                                Cw.ShowNode_Offset--;
                            }
                            for (int i = Cw.CurrNodeIndex - 1; i >= 0; i--)
                            {
                                if (MyNodeList[i].NodeLever <= getNodeLever)
                                {
                                    MyNodeList[i].NodeSelect = true;
                                    MyNodeList[i].NodeExpand = false;
                                    Cw.CurrNodeIndex = i;
                                    break;
                                }
                                if (MyNodeList[i].NodeShow && Cw.ShowNode_Offset > 0)
                                {
                                    Cw.ShowNode_Offset--;
                                }
                            }
                            MyNodeList[Cw.CurrNodeIndex].NodeExpand = false;
                            for (int i = Cw.CurrNodeIndex; i < MyNodeList.Count; i++)
                            {
                                if (i + 1 < MyNodeList.Count)
                                {
                                    if (MyNodeList[i + 1].NodeLever <= getNodeLever)
                                    {
                                        break;
                                    }
                                    MyNodeList[i + 1].NodeShow = false;
                                    MyNodeList[i + 1].NodeExpand = false;
                                }
                            }
                            TreeView_Updata();
                            Tree_View.Refresh();
                            TreeView_Show_MoreInfo();
                        }
                    }
                }
            }
            // Right on a node with children expands it and selects the next MyNodeList entry as
            // its first child. The view scrolls one row and CurrNodeIndex moves with the
            // selection.
            if (e.KeyCode == Keys.Right)
            {
                e.IsInputKey = true;
                if (MyNodeList[Cw.CurrNodeIndex].NodeHasChild)
                {
                    MyNodeList[Cw.CurrNodeIndex].NodeExpand = true;
                    MyNodeList[Cw.CurrNodeIndex].NodeSelect = false;
                    MyNodeList[Cw.CurrNodeIndex + 1].NodeSelect = true;
                    var nlever = MyNodeList[Cw.CurrNodeIndex].NodeLever + 1;
                    for (int i = Cw.CurrNodeIndex; i < MyNodeList.Count; i++)
                    {
                        if (i + 1 < MyNodeList.Count)
                        {
                            if (MyNodeList[i + 1].NodeFatherLever == (nlever - 1))
                            {
                                MyNodeList[i + 1].NodeShow = true;
                            }
                            else if (MyNodeList[i + 1].NodeLever < nlever)
                            {
                                break;
                            }
                        }
                    }
                    Cw.ShowNode_Offset++;
                    Cw.CurrNodeIndex++;
                    TreeView_Updata();
                    Tree_View.Refresh();
                    TreeView_Show_MoreInfo();
                }
            }
            if (e.KeyCode == Keys.Return)
            {
                e.IsInputKey = true;
                // Return passes "Key" as the source, where the double-click handler passes
                // "Mouse".
                TreeView_FindCurrNodeInText("Key");
            }
            if (e.KeyCode == Keys.Tab)
            {
                e.IsInputKey = true;
                Text_Main.MyCaret_Updata();
            }
            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.C))
            {
                e.IsInputKey = true;
                TreeView_Copy();
            }
            if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.X))
            {
                e.IsInputKey = true;
                TreeView_Cut();
            }
        }
    }

    /// <summary>
    /// isFocus is 1 while the tree has input and 2 for the text editor. Entering the editor also
    /// refreshes the current-node marker and the file info, when the outline is not empty.
    /// </summary>
    private void Text_Main_Enter(object sender, EventArgs e)
    {
        Cw.Is_Tree_View_MouseWheel = false;
        Strip_Tip.Text = ChaseWord.Lang.Text_Click;
        if (MyNodeList.Count > 0)
        {
            Show_CurrNode();
            Get_FileInfo();
        }
        isFocus = 2;
        Text_Main.Focus();
        Text_Main.MyCaret_Updata();
    }

    private void Text_Main_KeyDown(object sender, KeyEventArgs e)
    {
        // The KeyDown flag marks that a key went down in the editor. KeyUp reads it, so the
        // outline is rebuilt once per key press and not on stray key-up events.
        text_Refresh = true;
    }

    private void Text_Main_KeyUp(object sender, KeyEventArgs e)
    {
        Cw.Is_Tree_View_MouseWheel = false;
        Cw.TreeIsFocus = false;
        // The rebuild is skipped while Text_Main reports EditKeyWown.
        if (!Text_Main.EditKeyWown && text_Refresh)
        {
            // The rebuilt outline marks the caret's heading again, which Alt+Left/Right start from.
            TreeView_TreeNode_Format();
            Show_CurrNode();
            text_Refresh = false;
        }
        // Undo and redo update the tree only if an earlier Enter set Text_Updata_Tree. The flag is
        // then cleared.
        if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.Z) && Text_Main.Text_Updata_Tree)
        {
            Tree_Node_Update();
            Text_Main.Text_Updata_Tree = false;
        }
        if ((e.Modifiers == Keys.Control && e.KeyCode == Keys.Y) && Text_Main.Text_Updata_Tree)
        {
            Tree_Node_Update();
            Text_Main.Text_Updata_Tree = false;
        }
        // The modifier is read from Control.ModifierKeys, the live keyboard state, rather than
        // from the event. Alt+Left passes false and Alt+Right passes true.
        if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt && e.KeyCode == Keys.Left)
        {
            Text_Main_FindCurrNodeInText(false);
        }
        else if ((Control.ModifierKeys & Keys.Alt) == Keys.Alt && e.KeyCode == Keys.Right)
        {
            Text_Main_FindCurrNodeInText(true);
        }
        else
        {
            // Y or Z counts as undo/redo when Control is in the event or Text_Main reports
            // ctrlKeepDown, which covers a Ctrl released before the letter.
            if ((e.KeyCode == Keys.Y || e.KeyCode == Keys.Z) && (e.Control || Text_Main.ctrlKeepDown))
            {
                Tree_Node_Update();
            }
            else if (e.KeyCode != Keys.Escape)
            {
                // Enter sets Text_Updata_Tree, which the Ctrl+Z and Ctrl+Y checks above need
                // before they call Tree_Node_Update.
                if (e.KeyCode == Keys.Enter)
                {
                    Text_Main.Text_Updata_Tree = true;
                }
                Text_Main_Updata("UserKey");
            }
        }
        isFocus = 2;
        Text_Main.Focus();
        Text_Main.MyCaret_Updata();
    }

    /// <summary>
    /// When focus leaves the editor, the outline is rebuilt and the current node is shown again, so
    /// edits made since the last key-up still reach the tree.
    /// </summary>
    private void Text_Main_Leave(object sender, EventArgs e)
    {
        DisposedTip();
        TreeView_TreeNode_Format();
        Show_CurrNode();
    }

    private void Text_Main_MouseEnter(object sender, EventArgs e)
    {
        DisposedTip();
        Cw.Is_Tree_View_MouseWheel = false;
        Cw.TreeIsFocus = false;
        Strip_Tip.Text = ChaseWord.Lang.Text_Click;
    }

    private void Text_Main_MouseClick(object sender, MouseEventArgs e)
    {
        isFocus = 2;
        Text_Main.Focus();
        Text_Main.MyCaret_Updata();
    }

    /// <summary>
    /// A double-click in an editable document edits the memo under the caret if the text there
    /// matches pattern_Memo. If the text does not match pattern_Picture, a new memo is inserted.
    /// Text matching pattern_Picture gets a warning instead.
    /// </summary>
    private void Text_Main_MouseDoubleClick(object sender, MouseEventArgs e)
    {
        DisposedTip();
        if (!ReadOnly)
        {
            var tp = Text_Main.Line_GetCurrLine();
            var currline = tp.Item1;
            var currlen = tp.Item2;

            int current_position = Text_Main.Scr_CurrIdx;
            // When caret_OurRange is set and a character follows, the position moves one step
            // forward before the text under the caret is read.
            if (Text_Main.caret_OurRange && current_position + 1 < Text_Main.Text.Length)
            {
                current_position += 1;
            }

            // Get_InfoText receives the caret position minus the second value from
            // Line_GetCurrLine, together with the current line.
            string infotext = Get_InfoText(current_position - currlen, currline);
            if (infotext.Length > 0 && Regex.IsMatch(infotext, pattern_Memo))
            {
                Text_Memo_Edit(infotext);
                // The caret position is restored after memo editing, so the caret stays on the
                // edited memo.
                Text_Main.Scr_CurrIdx = current_position;
            }
            else if (!Regex.IsMatch(infotext, pattern_Picture))
            {
                Text_Memo_Insert();
            }
            else
            {
                MessageBox.Show(ChaseWord.Lang.Notemanage_Tip, Strip_Tip.Text, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            isFocus = 2;
            Text_Main.Focus();
            Text_Main.MyCaret_Updata();
        }
    }

    /// <summary>
    /// A left-button release refreshes the editor with source "Mouse". Any other button only clears
    /// the tip. Focus and caret are reset either way.
    /// </summary>
    private void Text_Main_MouseUp(object sender, MouseEventArgs e)
    {
        if (e.Button == MouseButtons.Left)
        {
            Text_Main_Updata("Mouse");
        }
        else
        {
            DisposedTip();
        }
        isFocus = 2;
        Text_Main.Focus();
        Text_Main.MyCaret_Updata();
    }
}
