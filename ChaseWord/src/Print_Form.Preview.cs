/*
 * Print-setting controls write their values into MainFrm.Cw's Prn_* fields, set MainFrm.TextChange
 * to flag unsaved settings, and most then call Show_Sample to rebuild the preview. Show_Sample
 * builds the memo and picture patterns, normalizes the sample text into tmpText through
 * ClearSampleLine, splits the memo part off, and hands pDocument back to printPreview so the pages
 * are laid out again. ClearLine does similar cleanup from myText and sourceMyMemo, including the
 * memo. The TreeView_* methods turn title lines in tmpText into prnNodeList. RefreshText tags
 * myChars_Text over the spans in the shared matches field and strips bracket characters, keeping
 * str and myChars_Text aligned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord;

public partial class Print_Form : Form
{
    /// <summary>
    /// SelectedIndex 0, 1 and 2 are copied as the alignment code; -1 (no selection) or any other
    /// index leaves the stored value alone but still marks the settings changed and redraws.
    /// </summary>
    private void Cmb_Summary_01_Aligment_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (cmb_Summary_01_Aligment.SelectedIndex)
        {
            case 0:
                MainFrm.Cw.Prn_Summary_01_Aligment = 0;
                break;
            case 1:
                MainFrm.Cw.Prn_Summary_01_Aligment = 1;
                break;
            case 2:
                MainFrm.Cw.Prn_Summary_01_Aligment = 2;
                break;
        }
        MainFrm.TextChange = true;
        Show_Sample();
    }

    /// <summary>
    /// Same index-to-alignment mapping as the first summary line, stored for the second one.
    /// </summary>
    private void Cmb_Summary_02_Aligment_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (cmb_Summary_02_Aligment.SelectedIndex)
        {
            case 0:
                MainFrm.Cw.Prn_Summary_02_Aligment = 0;
                break;
            case 1:
                MainFrm.Cw.Prn_Summary_02_Aligment = 1;
                break;
            case 2:
                MainFrm.Cw.Prn_Summary_02_Aligment = 2;
                break;
        }
        MainFrm.TextChange = true;
        Show_Sample();
    }

    /// <summary>
    /// Same mapping for the third summary line.
    /// </summary>
    private void Cmb_Summary_03_Aligment_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (cmb_Summary_03_Aligment.SelectedIndex)
        {
            case 0:
                MainFrm.Cw.Prn_Summary_03_Aligment = 0;
                break;
            case 1:
                MainFrm.Cw.Prn_Summary_03_Aligment = 1;
                break;
            case 2:
                MainFrm.Cw.Prn_Summary_03_Aligment = 2;
                break;
        }
        MainFrm.TextChange = true;
        Show_Sample();
    }

    /// <summary>
    /// Same mapping for the fourth summary line.
    /// </summary>
    private void Cmb_Summary_04_Aligment_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (cmb_Summary_04_Aligment.SelectedIndex)
        {
            case 0:
                MainFrm.Cw.Prn_Summary_04_Aligment = 0;
                break;
            case 1:
                MainFrm.Cw.Prn_Summary_04_Aligment = 1;
                break;
            case 2:
                MainFrm.Cw.Prn_Summary_04_Aligment = 2;
                break;
        }
        MainFrm.TextChange = true;
        Show_Sample();
    }

    /// <summary>
    /// Same mapping for the fifth summary line.
    /// </summary>
    private void Cmb_Summary_05_Aligment_SelectedIndexChanged(object sender, EventArgs e)
    {
        switch (cmb_Summary_05_Aligment.SelectedIndex)
        {
            case 0:
                MainFrm.Cw.Prn_Summary_05_Aligment = 0;
                break;
            case 1:
                MainFrm.Cw.Prn_Summary_05_Aligment = 1;
                break;
            case 2:
                MainFrm.Cw.Prn_Summary_05_Aligment = 2;
                break;
        }
        MainFrm.TextChange = true;
        Show_Sample();
    }

    private void Cmb_WordSpcae_SelectedIndexChanged(object sender, EventArgs e)
    {
        // -1 means the selection was cleared; the item is parsed with Convert.ToInt32, so a
        // non-numeric item would throw a FormatException.
        if (cmb_WordSpcae.SelectedIndex != -1)
        {
            MainFrm.Cw.Prn_WordSpace = Convert.ToInt32(cmb_WordSpcae.SelectedItem);
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    /// <summary>
    /// The checkbox state is stored as an int flag, 1 for checked and 0 for unchecked.
    /// </summary>
    private void Cb_Text_Middle_Click(object sender, EventArgs e)
    {
        if (cb_Text_Middle.Checked)
        {
            MainFrm.Cw.Prn_Text_Middle = 1;
        }
        else
        {
            MainFrm.Cw.Prn_Text_Middle = 0;
        }
        MainFrm.TextChange = true;
        Show_Sample();
    }

    private void Txt_MenuFlag_TextChanged(object sender, EventArgs e)
    {
        // An empty box is replaced by a single space; assigning Text raises TextChanged again, and
        // that second pass sees " " and stops, so the stored marker is never empty.
        if (txt_MenuFlag.Text == "")
        {
            txt_MenuFlag.Text = " ";
        }
        MainFrm.Cw.Prn_Menu_Flag = txt_MenuFlag.Text;
        MainFrm.TextChange = true;
        // The marker only shows in the list part of the sample, so the preview is rebuilt only
        // when list printing is on.
        if (cb_PrintList.Checked)
        {
            Show_Sample();
        }
    }

    private void Txt_MenuFlag_Leave(object sender, EventArgs e)
    {
        // Whitespace-only text such as "   " collapses to one space on leaving the box; unlike
        // TextChanged this path does not redraw the preview.
        if (txt_MenuFlag.Text.Trim() == "")
        {
            txt_MenuFlag.Text = " ";
            MainFrm.Cw.Prn_Menu_Flag = txt_MenuFlag.Text;
            MainFrm.TextChange = true;
        }
    }

    private void Rb_Menu_Single_Click(object sender, EventArgs e)
    {
        // Checked single style stores 0, and any other state stores 1.
        if (rb_Menu_Single.Checked)
        {
            MainFrm.Cw.Prn_MenuList_Style = 0;
        }
        else
        {
            MainFrm.Cw.Prn_MenuList_Style = 1;
        }
        MainFrm.TextChange = true;
        if (cb_PrintList.Checked)
        {
            Show_Sample();
        }
    }

    private void Txt_MenuList_String_TextChanged(object sender, EventArgs e)
    {
        // Clearing the box stores a single space but does not set TextChange, so an emptied box
        // alone does not mark the settings as changed.
        if (txt_MenuList_String.Text != "")
        {
            MainFrm.Cw.Prn_MenuList_String = txt_MenuList_String.Text;
            MainFrm.TextChange = true;
        }
        else
        {
            MainFrm.Cw.Prn_MenuList_String = " ";
        }
        if (cb_PrintList.Checked)
        {
            Show_Sample();
        }
    }

    private void Cmb_PrnLine_SelectedIndexChanged(object sender, EventArgs e)
    {
        if (cmb_PrnLine.SelectedIndex != -1)
        {
            MainFrm.Cw.Prn_LineHeight = (float)Convert.ToDouble(cmb_PrnLine.SelectedItem);
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    private void Txt_MenuFlag_Enter(object sender, EventArgs e)
    {
        // Selecting the whole marker on focus lets the next keystroke replace it.
        txt_MenuFlag.SelectAll();
    }

    private void Txt_MenuFlag_MouseClick(object sender, MouseEventArgs e)
    {
        // Also selects on mouse click, because a click after focus would otherwise place the caret
        // and drop the selection.
        txt_MenuFlag.SelectAll();
    }

    private void Txt_PageFirstInfo_TextChanged(object sender, EventArgs e)
    {
        MainFrm.Cw.Prn_PageFirstText = txt_PageFirstInfo.Text;
        MainFrm.TextChange = true;
        Show_Sample();
    }

    private void Txt_PageLastInfo_TextChanged(object sender, EventArgs e)
    {
        MainFrm.Cw.Prn_PageLastText = txt_PageLastInfo.Text;
        MainFrm.TextChange = true;
        Show_Sample();
    }

    private void Cmb_Memo_SelectedIndexChanged(object sender, EventArgs e)
    {
        // The item text is taken after spaces are removed; its first character becomes the opening
        // marker and its second the closing one, e.g. "( )" becomes "()", giving "(" and ")".
        // Items shorter than two characters after that are ignored, and characters past the second
        // are dropped.
        if (cmb_Memo.SelectedItem?.ToString() != null)
        {
            string text = cmb_Memo.SelectedItem.ToString();
            if (text != null)
            {
                text = text.Replace(" ", "");
                if (text.Length > 1)
                {
                    MainFrm.Cw.Prn_M_Before = text.Substring(0, 1);
                    MainFrm.Cw.Prn_M_Last = text.Substring(1, 1);
                    MainFrm.TextChange = true;
                    Show_Sample();
                }
            }
        }
    }

    private void Btn_PageNumber_Font_Click(object sender, EventArgs e)
    {
        // The dialog opens on the current page-number font and color; ShowColor is false, so color
        // is not picked here but through the separate color button.
        FontDialog fontDialog = new FontDialog();
        fontDialog.Font = MainFrm.Cw.Prn_PageNumber_Font;
        fontDialog.Color = MainFrm.Cw.Prn_PageNumberColor;
        fontDialog.ShowColor = false;
        fontDialog.ShowEffects = true;
        // Any exception thrown while showing the dialog or applying the font is swallowed, so
        // Dispose below is still reached.
        try
        {
            if (fontDialog.ShowDialog() == DialogResult.OK && MainFrm.Cw.Prn_PageNumber_Font != fontDialog.Font)
            {
                MainFrm.Cw.Prn_PageNumber_Font = fontDialog.Font;
                MainFrm.TextChange = true;
                Show_Sample();
            }
        }
        catch
        {
        }
        fontDialog.Dispose();
    }

    private void Btn_PageNumberColor_Click(object sender, EventArgs e)
    {
        // The dialog starts on the current page-number color and is disposed by the using block.
        Color color = MainFrm.Cw.Prn_PageNumberColor;
        using (ColorDialog colorDialog = new ColorDialog
               {
                   Color = color
               })
        {
            // Comparing with ToArgb treats a named color and an unnamed color with the same ARGB
            // value as equal, so picking the same shade does not mark a change.
            if (colorDialog.ShowDialog() == DialogResult.OK && MainFrm.Cw.Prn_PageNumberColor.ToArgb() != colorDialog.Color.ToArgb())
            {
                MainFrm.Cw.Prn_PageNumberColor = colorDialog.Color;
                MainFrm.TextChange = true;
                Show_Sample();
            }
        }
    }

    private void Rb_PageNumber_Header_Click(object sender, EventArgs e)
    {
        // When the user clicks Header, Checked is true, so the body runs only when
        // Prn_PageNumber_Where was false; true means header placement.
        if (MainFrm.Cw.Prn_PageNumber_Where != rb_PageNumber_Header.Checked)
        {
            MainFrm.Cw.Prn_PageNumber_Where = true;
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    private void Rb_PageNumber_Footer_Click(object sender, EventArgs e)
    {
        // Runs only when Prn_PageNumber_Where equals the footer's checked state (true), i.e. when
        // the number is currently in the header; false means footer placement.
        if (MainFrm.Cw.Prn_PageNumber_Where == rb_PageNumber_Footer.Checked)
        {
            MainFrm.Cw.Prn_PageNumber_Where = false;
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    /// <summary>
    /// Position codes used by these radio handlers are 0, 1, 2, 3 and 5; each handler redraws only
    /// when the stored code actually changes.
    /// </summary>
    private void Rb_PageNumber_Right_Odd_Click(object sender, EventArgs e)
    {
        if (MainFrm.Cw.Prn_PageNumber_Position != 0)
        {
            MainFrm.Cw.Prn_PageNumber_Position = 0;
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    private void Rb_PageNumber_Right_Even_Click(object sender, EventArgs e)
    {
        if (MainFrm.Cw.Prn_PageNumber_Position != 1)
        {
            MainFrm.Cw.Prn_PageNumber_Position = 1;
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    private void Rb_PageNumber_Left_Click(object sender, EventArgs e)
    {
        if (MainFrm.Cw.Prn_PageNumber_Position != 2)
        {
            MainFrm.Cw.Prn_PageNumber_Position = 2;
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    private void Rb_PageNumber_Center_Click(object sender, EventArgs e)
    {
        if (MainFrm.Cw.Prn_PageNumber_Position != 3)
        {
            MainFrm.Cw.Prn_PageNumber_Position = 3;
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    private void Rb_PageNumber_Right_Click(object sender, EventArgs e)
    {
        if (MainFrm.Cw.Prn_PageNumber_Position != 5)
        {
            MainFrm.Cw.Prn_PageNumber_Position = 5;
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    private void Cb_AddFirstTitle_Header_Click(object sender, EventArgs e)
    {
        // Both branches store the checkbox state, mark the settings changed and redraw.
        if (cb_AddFirstTitle_Header.Checked)
        {
            MainFrm.Cw.Prn_AddFirstTitle_Header = true;
            MainFrm.TextChange = true;
            Show_Sample();
        }
        else
        {
            MainFrm.Cw.Prn_AddFirstTitle_Header = false;
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    private void Cb_Header_Line_Click(object sender, EventArgs e)
    {
        // Stores whether a rule line is drawn under the header, then marks the change and redraws.
        if (cb_Header_Line.Checked)
        {
            MainFrm.Cw.Prn_Header_Line = true;
            MainFrm.TextChange = true;
            Show_Sample();
        }
        else
        {
            MainFrm.Cw.Prn_Header_Line = false;
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    private void Cb_Footer_Line_Click(object sender, EventArgs e)
    {
        // Stores whether a rule line is drawn above the footer, then marks the change and redraws.
        if (cb_Footer_Line.Checked)
        {
            MainFrm.Cw.Prn_Footer_Line = true;
            MainFrm.TextChange = true;
            Show_Sample();
        }
        else
        {
            MainFrm.Cw.Prn_Footer_Line = false;
            MainFrm.TextChange = true;
            Show_Sample();
        }
    }

    private void Show_Sample()
    {
        // Nothing is rebuilt while firstShow is true, so the setting handlers can fire while the
        // form loads without drawing a preview.
        if (!firstShow)
        {
            // Marks the run as a sample without the face page before the document is attached
            // again.
            isSample = true;
            printFacePage = false;
            // Detaching first means the reassignment below is a new document for the preview
            // control.
            printPreview.Document = null;
            // Each pattern is the escaped prefix plus marker text, one or more digits, then the
            // escaped suffix; e.g. Before "(", Info "m" and Last ")" give "\(m\d+\)", which
            // matches "(m12)".
            pattern_Memo = Regex.Escape(MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info) + "\\d+" + Regex.Escape(MainFrm.Cw.Prn_M_Last);
            pattern_Pic = Regex.Escape(MainFrm.Cw.Prn_Pic_Before + MainFrm.Cw.Prn_Pic_Info) + "\\d+" + Regex.Escape(MainFrm.Cw.Prn_Pic_Last);
            // A tab becomes four spaces and an ideographic space (U+3000) two spaces, and carriage
            // returns are removed before the line cleanup.
            tmpText = test.Replace("\t", "    ").Replace("\u3000", "  ").Replace("\r", "");
            ClearSampleLine();
            tmpText = tmpText.Replace("\t", "    ").Replace("\u3000", "  ");
            // The sample holds body and memo separated by a 19-dash line: "body" + dashes +
            // "notes" leaves tmpText "body" and myMemo "notes"; without the separator the memo is
            // empty.
            int splitIdx = tmpText.IndexOf("-------------------");
            if (splitIdx != -1)
            {
                myMemo = tmpText.Substring(splitIdx + "-------------------".Length);
                tmpText = tmpText.Substring(0, splitIdx);
            }
            else
            {
                myMemo = "";
            }
            // Mono's preview control lays pages out with its own controller only when the
            // document holds no status-dialog controller, and keeps its pages until told to
            // drop them; the print buttons put the printing controller back.
            pDocument.PrintController = new StandardPrintController();
            printPreview.Document = pDocument;
            printPreview.InvalidatePreview();
            printPreview.Document.DocumentName = "";
            // AutoZoom scales the preview page to fit the control.
            printPreview.AutoZoom = true;
        }
    }

    private void TreeView_TreeNode_Format()
    {
        // The list is rebuilt from scratch each time, so stale nodes never carry over.
        prnNodeList.Clear();
        List<string> list = new List<string>();
        // With Multiline, ^ and $ match at line ends, and \n* lets a match start on blank lines
        // just above a title, so a Value can begin with newlines; the Trim calls below remove
        // them.
        MatchCollection matchCollection = Regex.Matches(tmpText, "^(\\n*)" + Regex.Escape(TitleFlag) + "\\d{1}(.*)$", RegexOptions.Multiline);
        for (int i = 0; i < matchCollection.Count; i++)
        {
            string newTitleStr = matchCollection[i].Value.Trim(charsToTrim);
            newTitleStr = newTitleStr.Trim();
            // Bracketed number tags are stripped so only the flag, level digit and title text
            // reach the node builder.
            newTitleStr = Title_Format(ref newTitleStr);
            list.Add(newTitleStr);
        }
        if (list.Count > 0)
        {
            prnNodeList = TreeView_Get_NodeInfo(list);
            TreeView_SameLeverEndNodeSet();
        }
        else
        {
            prnNodeList.Clear();
        }
    }

    /// <summary>
    /// The level is the single character right after the first TitleFlag, and NodeText is
    /// everything after it; e.g. with TitleFlag "#", "#2Intro" gives level 2 and text "Intro". A
    /// non-digit there makes Convert.ToInt32 throw; strings coming from TreeView_TreeNode_Format
    /// always have a digit there because of the \d{1} in its pattern. Null input returns null.
    /// </summary>
    public static List<Cw_Node> TreeView_Get_NodeInfo(List<string> strList)
    {
        if (strList != null)
        {
            List<Cw_Node> list = new List<Cw_Node>();
            for (int i = 0; i < strList.Count; i++)
            {
                Cw_Node cw_Node = new Cw_Node
                {
                    NodeIndex = i,
                    NodeLever = Convert.ToInt32(strList[i].Substring(strList[i].IndexOf(MainFrm.TitleFlag, StringComparison.Ordinal) + MainFrm.TitleFlag.Length, 1)),
                    NodeExpand = false,
                    NodeShow = false,
                    NodeHasChild = false,
                    NodeIsRoot = false,
                    LeverEndNode = false
                };
                // A node has children when the next title is deeper; e.g. levels 0 then 1 mark the
                // first as a parent. The last node never gets NodeHasChild. Parents start expanded
                // only when TreeNodeExpand is set.
                if (i + 1 < strList.Count)
                {
                    if (Convert.ToInt32(strList[i + 1].Substring(strList[i + 1].IndexOf(MainFrm.TitleFlag, StringComparison.Ordinal) + MainFrm.TitleFlag.Length, 1)) > cw_Node.NodeLever)
                    {
                        cw_Node.NodeHasChild = true;
                        if (MainFrm.Cw.TreeNodeExpand)
                        {
                            cw_Node.NodeExpand = true;
                        }
                    }
                    else
                    {
                        cw_Node.NodeHasChild = false;
                    }
                }
                // NodeSelect is set only on the node whose index equals the saved Select_Node; the
                // others keep the default value.
                if (i == MainFrm.Cw.Select_Node)
                {
                    cw_Node.NodeSelect = true;
                }
                cw_Node.NodeText = strList[i].Substring(strList[i].IndexOf(MainFrm.TitleFlag, StringComparison.Ordinal) + MainFrm.TitleFlag.Length + 1);
                if (cw_Node.NodeLever == 0)
                {
                    cw_Node.NodeIsRoot = true;
                }
                list.Add(cw_Node);
            }
            return list;
        }
        return null;
    }

    /// <summary>
    /// Marks the last node of a run of siblings. For each level from deepest to 0 it walks backward
    /// and flags the first node of that level it meets after a shallower node clears hasendnode.
    /// Example levels [0,1,1,0,1]: level 1 marks nodes 4 and 2, level 0 marks node 3.
    /// </summary>
    private static void TreeView_SameLeverEndNodeSet()
    {
        int maxLever = 0;
        for (int i = 0; i < prnNodeList.Count; i++)
        {
            if (maxLever < prnNodeList[i].NodeLever)
            {
                maxLever = prnNodeList[i].NodeLever;
            }
        }
        // A single node is simply marked as the end node, and an empty list is left untouched.
        if (prnNodeList.Count > 1)
        {
            bool hasendnode = false;
            for (int i = maxLever; i >= 0; i--)
            {
                for (int j = prnNodeList.Count - 1; j >= 0; j--)
                {
                    if (prnNodeList[j].NodeLever == i)
                    {
                        if (!hasendnode)
                        {
                            prnNodeList[j].LeverEndNode = true;
                            hasendnode = true;
                        }
                    }
                    else if (prnNodeList[j].NodeLever <= i)
                    {
                        hasendnode = false;
                    }
                }
            }
        }
        else if (prnNodeList.Count > 0)
        {
            prnNodeList[prnNodeList.Count - 1].LeverEndNode = true;
        }
    }

    /// <summary>
    /// Removes tags made of "〔", an optional non-space character, digits and "〕", e.g. "Intro〔a12〕"
    /// becomes "Intro". Removing from the last match backward keeps the Index of earlier matches
    /// valid.
    /// </summary>
    private static string Title_Format(ref string newTitleStr)
    {
        MatchCollection matchCollection = Regex.Matches(newTitleStr, "〔\\S?\\d+〕");
        for (int num = matchCollection.Count - 1; num >= 0; num--)
        {
            newTitleStr = newTitleStr.Remove(matchCollection[num].Index, matchCollection[num].Value.Length);
        }
        return newTitleStr;
    }

    /// <summary>
    /// Strips every decimal digit, e.g. "a1b2" becomes "ab".
    /// </summary>
    private static string RemoveNumber(string key)
    {
        return Regex.Replace(key, "\\d", "");
    }

    private void ClearLine()
    {
        // Vertical tab and form feed are treated as line breaks so the title regex sees them as
        // line ends.
        tmpText = myText.Replace("\v", "\n").Replace("\f", "\n");
        matches = Regex.Matches(tmpText, "^(\\n*)" + Regex.Escape(MainFrm.TitleFlag) + "\\d{1}(.*)$", RegexOptions.Multiline);
        // A title line with only the flag and level digit (trimmed length TitleFlag.Length + 1)
        // loses that text; walking the matches backward keeps the earlier indices valid.
        for (int num = matches.Count - 1; num >= 0; num--)
        {
            string text = matches[num].Value.Trim();
            if (text.Length == MainFrm.TitleFlag.Length + 1)
            {
                // Trimming only newlines lets IndexOf find where the title starts after leading
                // blank lines; e.g. Value "\n\n#3" gives text "#3" and offset 2, so the newlines
                // stay.
                text = matches[num].Value.Trim('\n');
                int num2 = matches[num].Value.IndexOf(text);
                tmpText = tmpText.Remove(matches[num].Index + num2, text.Length);
            }
        }
        // Each loop repeats the replacement until no pair remains or a pass leaves the length
        // unchanged; e.g. "\n\n\n\n" becomes "\n\n" and then "\n".
        if (cb_ClearLine.Checked)
        {
            int num3 = 0;
            tmpText = tmpText.Replace("\r", "\n").Replace("\u3000", "  ");
            while (tmpText.Contains("\n\n") && tmpText.Length != num3)
            {
                num3 = tmpText.Length;
                tmpText = tmpText.Replace("\n\n", "\n");
            }
            num3 = 0;
            while (tmpText.Contains(" \n") && tmpText.Length != num3)
            {
                num3 = tmpText.Length;
                tmpText = tmpText.Replace(" \n", "\n");
            }
            num3 = 0;
            while (tmpText.Contains("\t\n") && tmpText.Length != num3)
            {
                num3 = tmpText.Length;
                tmpText = tmpText.Replace("\t\n", "\n");
            }
            num3 = 0;
            // The memo is rebuilt from sourceMyMemo on both branches, so repeated calls never
            // clean an already-cleaned copy.
            myMemo = sourceMyMemo.Replace("\r", "\n").Replace("\u3000", "  ");
            while (myMemo.Contains("\n\n") && myMemo.Length != num3)
            {
                num3 = myMemo.Length;
                myMemo = myMemo.Replace("\n\n", "\n");
            }
            num3 = 0;
            while (myMemo.Contains(" \n") && myMemo.Length != num3)
            {
                num3 = myMemo.Length;
                myMemo = myMemo.Replace(" \n", "\n");
                myMemo = myMemo.Replace(" \n", "\n");
            }
            num3 = 0;
            while (myMemo.Contains("\t\n") && myMemo.Length != num3)
            {
                num3 = myMemo.Length;
                myMemo = myMemo.Replace("\t\n", "\n");
                myMemo = myMemo.Replace(" \n", "\n");
            }
            // Only one trailing newline is removed; the loops above have already collapsed runs.
            if (tmpText.EndsWith('\n'))
            {
                tmpText = tmpText.Remove(tmpText.Length - 1);
            }
            // The titles are matched again on the collapsed text, and a newline is put after and
            // before each one, working backward so indices stay valid. E.g. "a\n#1T\nb" becomes
            // "a\n\n#1T\n\nb"; the final replace turns any triple newline back into a double.
            matches = Regex.Matches(tmpText, "^(\\n*)" + Regex.Escape(MainFrm.TitleFlag) + "\\d{1}(.*)$", RegexOptions.Multiline);
            for (int num4 = matches.Count - 1; num4 >= 0; num4--)
            {
                tmpText = tmpText.Insert(matches[num4].Index + matches[num4].Length, "\n");
                tmpText = tmpText.Insert(matches[num4].Index, "\n");
            }
            tmpText = tmpText.Replace("\n\n\n", "\n\n");
        }
        else
        {
            // Without cleanup, only carriage returns are removed, for both body and memo.
            tmpText = tmpText.Replace("\r", "");
            myMemo = sourceMyMemo.Replace("\r", "");
        }
    }

    /// <summary>
    /// Same cleanup as ClearLine, but it works on the tmpText that Show_Sample already built and
    /// leaves the memo alone. With new-page printing only a newline after each title is added;
    /// otherwise one is added before every title except the first (num5 &gt; 0), so no blank line
    /// lands ahead of the first title.
    /// </summary>
    private void ClearSampleLine()
    {
        tmpText = tmpText.Replace("\v", "\n").Replace("\f", "\n");
        matches = Regex.Matches(tmpText, "^(\\n*)" + Regex.Escape(MainFrm.TitleFlag) + "\\d{1}(.*)$", RegexOptions.Multiline);
        for (int num = matches.Count - 1; num >= 0; num--)
        {
            string text = matches[num].Value.Trim();
            if (text.Length == MainFrm.TitleFlag.Length + 1)
            {
                text = matches[num].Value.Trim('\n');
                int num2 = matches[num].Value.IndexOf(text);
                tmpText = tmpText.Remove(matches[num].Index + num2, text.Length);
            }
        }
        if (cb_ClearLine.Checked)
        {
            int num3 = 0;
            tmpText = tmpText.Replace("\r", "\n").Replace("\u3000", "  ");
            while (tmpText.Contains("\n\n") && tmpText.Length != num3)
            {
                num3 = tmpText.Length;
                tmpText = tmpText.Replace("\n\n", "\n");
            }
            num3 = 0;
            while (tmpText.Contains(" \n") && tmpText.Length != num3)
            {
                num3 = tmpText.Length;
                tmpText = tmpText.Replace(" \n", "\n");
            }
            num3 = 0;
            while (tmpText.Contains("\t\n") && tmpText.Length != num3)
            {
                num3 = tmpText.Length;
                tmpText = tmpText.Replace("\t\n", "\n");
            }
            if (tmpText.EndsWith('\n'))
            {
                tmpText = tmpText.Remove(tmpText.Length - 1);
            }
            matches = Regex.Matches(tmpText, "^(\\n*)" + Regex.Escape(MainFrm.TitleFlag) + "\\d{1}(.*)$", RegexOptions.Multiline);
            if (cb_PrintNewPage.Checked)
            {
                for (int num4 = matches.Count - 1; num4 >= 0; num4--)
                {
                    tmpText = tmpText.Insert(matches[num4].Index + matches[num4].Length, "\n");
                }
            }
            else
            {
                for (int num5 = matches.Count - 1; num5 >= 0; num5--)
                {
                    tmpText = tmpText.Insert(matches[num5].Index + matches[num5].Length, "\n");
                    if (num5 > 0)
                    {
                        tmpText = tmpText.Insert(matches[num5].Index, "\n");
                    }
                }
                tmpText = tmpText.Replace("\n\n\n", "\n\n");
            }
        }
        else
        {
            tmpText = tmpText.Replace("\r", "");
        }
    }

    /// <summary>
    /// Each character in a matched span gets the level letter; characters already tagged "C" stay
    /// "C", except that level "B" turns them into "v". myChars_Text must line up index for index
    /// with the text the matches were taken from. Working through the matches backward keeps
    /// earlier indices valid after the removals below.
    /// </summary>
    private void RefreshText(string lever, ref string str)
    {
        for (int num = matches.Count - 1; num >= 0; num--)
        {
            for (int i = matches[num].Index; i < matches[num].Index + matches[num].Length; i++)
            {
                if (myChars_Text[i].Lever == "C" && lever == "B")
                {
                    myChars_Text[i].Lever = "v";
                }
                else if (myChars_Text[i].Lever != "C")
                {
                    myChars_Text[i].Lever = lever;
                }
            }
            // For level "B", a non-empty 【...】 span loses its two bracket characters unless the
            // user-flag A box is checked. The closing character is removed first so the opening
            // index stays correct, and str and myChars_Text lose the same positions so they stay
            // aligned.
            if (lever == "B" && !cb_Prn_UserFlag_A.Checked && matches[num].Value != "【】" && matches[num].Value.StartsWith("【"))
            {
                // Spans that match the memo or picture pattern keep their brackets; e.g. if the
                // memo prefix is "【", "【m3】" is kept as a reference.
                bool flag = !Regex.IsMatch(matches[num].Value, pattern_Memo);
                flag &= !Regex.IsMatch(matches[num].Value, pattern_Pic);
                if (flag)
                {
                    str = str.Remove(matches[num].Index + matches[num].Length - 1, 1);
                    str = str.Remove(matches[num].Index, 1);
                    myChars_Text.RemoveAt(matches[num].Index + matches[num].Length - 1);
                    myChars_Text.RemoveAt(matches[num].Index);
                }
            }
            // Same bracket stripping for [...] spans at level "B", controlled by the user-flag B
            // box.
            if (lever == "B" && !cb_Prn_UserFlag_B.Checked && matches[num].Value != "[]" && matches[num].Value.StartsWith("["))
            {
                bool flag = !Regex.IsMatch(matches[num].Value, pattern_Memo);
                flag &= !Regex.IsMatch(matches[num].Value, pattern_Pic);
                if (flag)
                {
                    str = str.Remove(matches[num].Index + matches[num].Length - 1, 1);
                    str = str.Remove(matches[num].Index, 1);
                    myChars_Text.RemoveAt(matches[num].Index + matches[num].Length - 1);
                    myChars_Text.RemoveAt(matches[num].Index);
                }
            }
            // At level "C", <...> spans lose their brackets unless the book-flag B box is checked,
            // with the same memo and picture exemption.
            if (lever == "C" && !cb_Prn_BookFlag_B.Checked && matches[num].Value != "<>" && matches[num].Value.StartsWith("<"))
            {
                bool flag = !Regex.IsMatch(matches[num].Value, pattern_Memo);
                flag &= !Regex.IsMatch(matches[num].Value, pattern_Pic);
                if (flag)
                {
                    str = str.Remove(matches[num].Index + matches[num].Length - 1, 1);
                    str = str.Remove(matches[num].Index, 1);
                    myChars_Text.RemoveAt(matches[num].Index + matches[num].Length - 1);
                    myChars_Text.RemoveAt(matches[num].Index);
                }
            }
        }
    }
}
