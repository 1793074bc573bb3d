/*
 * Turns the text in tmpText and the notes in myMemo into a paginated list of print runs in prnStrs
 * before any page is drawn. Markers are rewritten, the text is cut into logical lines, characters
 * are labelled by style and grouped into runs in myStrs, and these are wrapped to the printable
 * width into prnStrs, while page-bottom notes go through memoStrs into prnMemoStrs. A height pass
 * then places queued pictures and notes, adds page breaks and stamps page numbers. With a contents
 * page enabled, headings collected in menulist are paired with those numbers, wrapped, paginated
 * and placed before the body.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord
{
    public partial class Print_Form : Form
    {

        #region PrintDocument事件

        /// <summary>
        /// Builds every print list before the first page is drawn. The stages run in order:
        /// normalise the markers, split the text into logical lines, style them into runs, wrap the
        /// runs to the page width, assign page numbers, then build the table of contents. Each
        /// stage reads the lists the previous one left behind, so their order must not change.
        /// </summary>
        private void PDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            // Becomes true only when Prn_M_Info is empty and the text holds bracket-form note
            // markers. Every heading run and body run later passes it to ClearRemarkFlag, directly
            // or through CreateMyStr, so its value affects how run text is cleaned.
            bool hasRemark;
            // Collects one contents entry per styled heading. After pagination each entry is
            // matched against pagesList to learn its page, then wrapped to the column width and
            // inserted in front of the body.
            List<string> menulist;
            // Scratch string. It first holds the timestamp that makes memoMark unique, then the
            // flag or the digits cut out of each 〔..〕 marker during the two marker passes.
            string myFlag;
            // Built once per run. Every note line placed in lines starts with "6" plus this value,
            // and the styling pass uses that prefix to tell note lines from body lines.
            string memoMark;
            // Passed to Split, so each note in myMemo becomes one entry of lines_Memo once
            // separators have been placed before the note starts.
            string[] MemoFlags;
            // Reused for single regex matches: the digits of a picture marker, and during wrapping
            // a leading run of closing punctuation.
            Match mat;
            // General scratch string reused by many stages; its content only matters inside the
            // block that last assigned it, so no stage may rely on a value left by another.
            string myStr;
            // The lines of one note after splitting on '\n'. Each non-empty one is added to lines
            // with the note prefix, so one stored note can become several note lines.
            string[] lines_Memos;

            // loc1 is the start index of a heading section in tmpText and loc2 the index where it
            // ends, which is either the next heading or the end of the text.
            int loc1, loc2;
            // Reused flag with several meanings: a page marker held back to the end of a section,
            // a successful punctuation move, whether a wrapped part would start a line, and in the
            // contents pass whether the line being built is the first line of an entry.
            bool tipFlag;
            // myStr_Width is the width still free on the line being filled. Chr_Width is half a
            // full-width character in the body font and prices whitespace. memoChr_Width is half a
            // "^" in the note font.
            float myStr_Width, Chr_Width, memoChr_Width;
            // Heading level as an integer. In body lines it holds the level of the run being
            // collected, with -1 meaning that no run has started yet.
            int leverInt;
            // Level of the run being collected while a heading line is grouped into runs; -1
            // before the first character.
            int curLever;
            // Passed by reference to MenuSplitLine while contents entries and the contents title
            // are wrapped, so its value is shared with that helper between calls.
            bool printinfo;
            // True while the reduced heading width is in force. The next line break, spacer or
            // passed-through page break restores prnWidthBefore and clears it.
            bool printinfoee;
            // True when the previous step ended a line by wrapping. The next step then writes the
            // wrap line break first and applies the punctuation rules at the boundary.
            bool lastInt;
            // Alignment flag for the runs of the current line: 0 for the default alignment, 1 when
            // the matching centring option is set.
            byte flag;
            // fnt is the heading or contents font chosen per level. memoFnt is created afresh for
            // each note or picture marker run inside a heading.
            Font fnt; Font memoFnt;
            // Text style with strikeout and underline removed. It is recomputed for every logical
            // line and used for marker runs.
            FontStyle fntStyle;
            // fnt_Proc is the combined book and user font. gx is the form's Graphics object used
            // for all measuring until it is disposed after pagination.
            Font fnt_Proc; Graphics gx;

            // Matches of opening punctuation at the end of a printed run, or of closing
            // punctuation at the start of the next run.
            MatchCollection matcol;
            // Measured width of a run or a part of one. In the two-column contents pass it is
            // reused to count column breaks instead.
            float mintotal;
            // Full printable width saved before any heading reduction, so prn_width can be
            // restored from it after a heading line ends.
            float prnWidthBefore;
            // In the contents pass myStr0 holds an entry's text and myStr1 its page part, myStr2
            // the piece that fits on the current contents line, str1 the line being built and
            // indentStr the level indent.
            string myStr0, myStr1, myStr2, str1, indentStr;
            // Width of a contents entry's page-number text, including the txt_MenuFlag text in
            // front of it.
            float sstotal;

            // Starts at 0. It is set from the body font before the wrapping pass and overwritten
            // per entry font in the contents pass.
            Chr_Width = 0;

            // Shows the progress panel centred over the preview canvas. Its position adds the
            // preview's location to the canvas's location, so the panel lands inside the canvas
            // and not at the form's origin.
            if (!isSample && pv != null)
            {
                Point ps = pv.Location;
                Point ps1 = pv.pC.Location;

                // Centring offset. A canvas 800 wide and a panel 200 wide give La = 300; Top is
                // worked out the same way from the two heights.
                int La = (pv.pC.Width - pv.panel_Tip.Width) / 2;
                int Top = (pv.pC.Height - pv.panel_Tip.Height) / 2;

                pv.panel_Tip.Location = new System.Drawing.Point(ps.X + ps1.X + La, ps.Y + ps1.Y + Top);

                pv.panel_Tip.Visible = true;

                // The first progress message is shown while the text is parsed and styled into
                // runs.
                pv.lab_Proc.Text = _.ChaseWord_00187;

                // Refresh paints at once, which matters because the rest of this handler runs on
                // the UI thread and a queued paint would not be handled until the handler returns.
                pv.panel_Tip.Refresh();
                pv.Refresh();

            }

            // Every list is cleared here because the form can print more than once, and leftovers
            // from a previous run would be appended to.
            myChars_Text.Clear();
            myChars_Memo.Clear();
            myStrs.Clear();
            memoStrs.Clear();
            prn_Picture.Clear();
            lines.Clear();
            prnStrs.Clear();
            prnMemoStrs.Clear();
            prnLessMemoStrs.Clear();

            // The configured marker parts are escaped so that any regex metacharacters in them
            // match literally. Only the numeric part is a pattern.
            pattern_Memo = Regex.Escape(MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info) + @"\d+" + Regex.Escape(MainFrm.Cw.Prn_M_Last);

            // Built the same way as pattern_Memo. Both patterns are used to relabel marker
            // characters and to strip markers out of contents text.
            pattern_Pic = Regex.Escape(MainFrm.Cw.Prn_Pic_Before + MainFrm.Cw.Prn_Pic_Info) + @"\d+" + Regex.Escape(MainFrm.Cw.Prn_Pic_Last);

            // Reset on every run, so bracket markers found in a previous document do not change
            // how this one is styled.
            hasRemark = false;
            prn_Menulist_Flag = false;
            menulist = new List<string>();
            // Timestamp of dt written as year-month-day-hour:minute:second:millisecond. It is used
            // only to make memoMark unique for this document.
            myFlag = dt.Year.ToString() + "-"
                    + dt.Month.ToString() + "-"
                    + dt.Day.ToString() + "-"
                    + dt.Hour.ToString() + ":"
                    + dt.Minute.ToString() + ":"
                    + dt.Second.ToString() + ":"
                    + dt.Millisecond.ToString();
            // The prefix embeds the current timestamp down to milliseconds. A line starting with
            // "6" plus this prefix can then be recognised as a note line later without clashing
            // with ordinary text.
            memoMark = "¥¦0#¤23£¶*{】¦qj" + myFlag + "¥¦0#¤23£¶*{】¦qj";

            // This separator is put in front of each note start further down, so one Split on it
            // yields one entry per note.
            MemoFlags = new string[] { "‽><‽" };
            // Collects the leading newlines that are cut off when a contents page is wanted; its
            // length decides how many characters Remove takes away.
            myStr = "";
            // Every split of the body text uses '\n' alone.
            char mychr = '\n';

            // The bracket insertion only runs when Prn_M_Info is empty.
            if (MainFrm.Cw.Prn_M_Info != "")
            {
                // With Prn_M_Info set, markers already carry a distinguishing middle part, so no ⿻
                // characters are inserted and hasRemark stays false.
                hasRemark = false;

            }
            else if (Regex.IsMatch(tmpText, "\\" + MainFrm.Cw.Prn_M_Before + @"\d+\" + MainFrm.Cw.Prn_M_Last, RegexOptions.IgnoreCase))
            {
                hasRemark = true;
                // The backslashes escape only the first character of Prn_M_Before and of
                // Prn_M_Last, so this pattern expects each of them to be one character with digits
                // between them.
                MatchCollection mat1 = Regex.Matches(tmpText, "\\" + MainFrm.Cw.Prn_M_Before + @"\d+\" + MainFrm.Cw.Prn_M_Last, RegexOptions.IgnoreCase);
                // Insertions run from the last match backwards so that the indexes of earlier
                // matches stay valid. The closing insert goes in first for the same reason.
                for (int i = mat1.Count - 1; i >= 0; i--)
                {
                    // With "[" and "]" as markers, "[12]" at index 5 first gets ⿻ inserted at 8,
                    // giving "[12⿻]", then at 6, giving "[⿻12⿻]".
                    tmpText = tmpText.Insert(mat1[i].Index + mat1[i].Length - 1, "⿻");
                    tmpText = tmpText.Insert(mat1[i].Index + 1, "⿻");
                }
            }

            // When a contents page is printed, leading newlines are counted into myStr and then
            // cut off the start of the text.
            if (cb_PrintList.Checked)
            {
                // Stops at the first character that is not '\n', so "\n\nText" adds two newlines
                // to myStr and leaves the loop at "T".
                for (int i = 0; i < tmpText.Length && tmpText.Substring(i, 1) == "\n"; i++)
                {
                    myStr += "\n";
                }
                // Removes exactly as many characters as were counted, so only the leading newlines
                // go and the text itself starts at index 0.
                tmpText = tmpText.Remove(0, myStr.Length);


            }

            // A run of two or more newlines keeps its first newline, and each further newline gets
            // spaceLineFlag in front of it. For example "\n\n\n" becomes "\n" + flag + "\n" + flag
            // + "\n". This keeps blank lines alive after Split, because empty strings are filtered
            // out later.
            matches = Regex.Matches(tmpText, "[\\n]{2,}");
            // Iterates from the last match backwards because each Remove/Insert changes the length
            // of the text after it.
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                // The replacement text always begins with one plain newline; the loop then adds
                // one flagged newline for each extra newline in the match.
                string str1a = "\n";

                // A match of length 3 runs the loop twice, giving "\n" + flag + "\n" + flag +
                // "\n", so the line count stays the same.
                for (int jj = 0; jj < matches[i].Length - 1; jj++)
                {
                    str1a += spaceLineFlag + "\n";
                }

                // Remove then Insert at the same index replaces the match in place. Matches
                // further right were handled in earlier iterations, so their indexes no longer
                // matter.
                tmpText = tmpText.Remove(matches[i].Index, matches[i].Length);
                tmpText = tmpText.Insert(matches[i].Index, str1a);
            }

            // In landscape the paper's height and width trade roles, so the vertical margins bound
            // the printable width. For example, with a paper height of 1169 and top and bottom
            // margins of 100 each, prn_width is 969.
            psd.PageSettings ??= new System.Drawing.Printing.PageSettings();
            // PageSettings is created just above when missing, so the Landscape test and the paper
            // and margin reads always have a settings object.
            if (psd.PageSettings.Landscape)
            {
                // prn_width and prn_Height are in the units of PaperSize and Margins. Every
                // measured width below is divided by scale before it is compared with them.
                prn_width = psd.PageSettings.PaperSize.Height - psd.PageSettings.Margins.Top - psd.PageSettings.Margins.Bottom;
                prn_Height = psd.PageSettings.PaperSize.Width - psd.PageSettings.Margins.Left - psd.PageSettings.Margins.Right;
            }
            else
            {
                // Portrait example: a paper width of 827 with left and right margins of 100 each
                // leaves a prn_width of 627.
                prn_width = psd.PageSettings.PaperSize.Width - psd.PageSettings.Margins.Left - psd.PageSettings.Margins.Right;
                prn_Height = psd.PageSettings.PaperSize.Height - psd.PageSettings.Margins.Top - psd.PageSettings.Margins.Bottom;
            }

            #region  修改标记，使之正确处理【打印图片】和【打印批注】

            // Pictures are registered before the second pass below rewrites the bracket markers.
            // After that pass the 〔..〕 form no longer exists in the text.
            if (!rb_NoPrnImg.Checked)
            {
                // Matches 〔, an optional non-space flag, digits and 〕. RemoveNumber strips the
                // digits so that only the flag is left to compare.
                matches = Regex.Matches(tmpText, "〔\\S?\\d+〕");
                // The text is not changed in this loop, so walking backwards only decides the
                // order in which pictures are registered with Prn_Picture_Add.
                for (int i = matches.Count - 1; i >= 0; i--)
                {
                    // With a flag x, "〔x12〕" becomes "x12〕" after the first character is removed,
                    // then "x12", then just the flag once RemoveNumber has run.
                    myFlag = matches[i].Value;
                    myFlag = myFlag.Remove(0, 1);
                    myFlag = myFlag.Replace("〕", "");
                    myFlag = RemoveNumber(myFlag);
                    if (myFlag == PicFlag)
                    {
                        // Takes the first run of digits in the marker as the picture number.
                        mat = Regex.Match(matches[i].Value, @"\d+");
                        if (mat.Success)
                        {
                            // Convert.ToInt32 throws for a digit run beyond the Int32 range, and
                            // nothing in this handler catches it.
                            int pd = System.Convert.ToInt32(matches[i].Value.Substring(mat.Index, mat.Length));
                            // Registers the marker in its 〔..〕 form together with the print-form
                            // text it is rewritten to in the next pass, so both forms can be
                            // related later.
                            Prn_Picture_Add(matches[i].Value,
                                MainFrm.Cw.Prn_Pic_Before + MainFrm.Cw.Prn_Pic_Info + pd.ToString() + MainFrm.Cw.Prn_Pic_Last);
                        }
                    }
                }
            }

            // Rewrites note and picture markers into the configured print form, or deletes them
            // when that kind of output is switched off. Processing from the end keeps the match
            // indexes usable.
            matches = Regex.Matches(tmpText, "〔\\S?\\d+〕");
            // Picture markers registered above are matched again here, because this pass rewrites
            // both kinds of marker in the text.
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                myFlag = matches[i].Value;
                myFlag = myFlag.Remove(0, 1);
                myFlag = myFlag.Replace("〕", "");
                myFlag = RemoveNumber(myFlag);
                if (myFlag == MemoFlag)
                {
                    if (!rb_NoMemo.Checked)
                    {
                        // Leaves just the number. With a note flag m, "〔m7〕" gives "7", which is
                        // then placed between the configured note marker parts.
                        myFlag = matches[i].Value.Replace("〔" + MemoFlag, "");
                        myFlag = myFlag.Replace("〕", "");
                        // Replace changes every occurrence of the same marker text at once, so a
                        // repeated marker is already rewritten when its first match is visited.
                        tmpText = tmpText.Replace(matches[i].Value,
                            MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info + myFlag + MainFrm.Cw.Prn_M_Last);
                    }
                    else
                    {
                        // With notes switched off the marker text disappears entirely from the
                        // printed body.
                        tmpText = tmpText.Replace(matches[i].Value, "");
                    }
                }
                if (myFlag == PicFlag)
                {
                    if (!rb_NoPrnImg.Checked)
                    {
                        // Same rewrite as for notes, but into the Prn_Pic parts, which pattern_Pic
                        // and the pagination pass look for.
                        myFlag = matches[i].Value.Replace("〔" + PicFlag, "");
                        myFlag = myFlag.Replace("〕", "");
                        tmpText = tmpText.Replace(matches[i].Value,
                            MainFrm.Cw.Prn_Pic_Before + MainFrm.Cw.Prn_Pic_Info + myFlag + MainFrm.Cw.Prn_Pic_Last);
                    }
                    else
                    {
                        // Deletes picture markers when pictures are not printed; prn_Picture
                        // received nothing for them in the first pass because that pass is skipped
                        // in the same case.
                        tmpText = tmpText.Replace(matches[i].Value, "");
                    }
                }
            }

            #endregion

            #region 处理批注

            // The text is split on '\n' only. A "\r" may remain at the end of a line, and later
            // checks treat "\r\n" as its own token.
            lines_Text = tmpText.Split(mychr);
            // Note text gets the same marker format as the body. A separator is then placed before
            // every "^"-prefixed note start, so the Split further down separates the notes.
            myMemo = myMemo.Replace("〔" + MemoFlag, MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info);
            // Only note starts written as "^" plus the marker get the "‽><‽" separator, so a
            // marker elsewhere inside a note does not start a new note.
            myMemo = myMemo.Replace("^" + MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info, "‽><‽^" + MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info);
            // Runs after the two replacements above, which look for the opening part only and need
            // the closing 〕 still unchanged.
            myMemo = myMemo.Replace("〕", MainFrm.Cw.Prn_M_Last);

            // A document that starts with blank lines has them turned into spaceLineFlag lines, so
            // they survive the empty-string filtering later.
            if (lines_Text[0] == "\n" || lines_Text[0] == "")
            {
                // Split yields an empty first element when tmpText begins with '\n', and that
                // element is replaced by a spacer line here.
                lines_Text[0] = spaceLineFlag;
                for (int i = 1; i < lines_Text.Length; i++)
                {
                    if (lines_Text[i] != "\n")
                    {
                        break;
                    }
                    lines_Text[i] = spaceLineFlag;
                }
            }

            // Must run before the heading passes below, because those index prnNodeList in step
            // with G_Matches.
            TreeView_TreeNode_Format();

            // Empty entries are dropped, so text before the first separator and doubled separators
            // yield no note.
            lines_Memo = this.myMemo.Split(MemoFlags, StringSplitOptions.RemoveEmptyEntries);

            #endregion

            // A heading is TitleFlag followed by exactly one level digit at the start of a line.
            // Multiline makes ^ and $ work per line.
            MainFrm.G_Matches = Regex.Matches(tmpText, "^" + MainFrm.TitleFlag + @"\d{1}(.*)$", RegexOptions.Multiline);
            // hasSoft tracks whether the text before the first heading is blank. Later, during
            // wrapping, it is reused to remember whether the last unit added was a surrogate pair.
            bool hasSoft = true;
            // Per-section state for page markers: hasSoftInfo means a P or PP line was met,
            // softTail means a P had only blank lines after it, hasHardInfo means the same for PP.
            bool hasSoftInfo = false;
            bool softTail = false;
            bool hasHardInfo = false;

            // There are four layouts for notes: inside the text after each heading section, all at
            // the end, at the bottom of the current page, or (the final else) not collected at
            // all.
            if (rb_MemoInText.Checked)
            {
                // With headings, the text is handled section by section; without them, the whole
                // text is treated as one block.
                if (MainFrm.G_Matches.Count > 0)
                {
                    #region 如果匹配是1个以上

                    // Text before the first heading is emitted as-is. Index - 1 leaves out the
                    // newline that precedes the heading.
                    if (MainFrm.G_Matches[0].Index > 0)
                    {
                        // A document with text before its first heading never gets a face page.
                        printFacePage = false;
                        // A first heading at index 10 gives Substring(0, 9), which leaves out the
                        // newline at index 9.
                        myStr = tmpText.Substring(0, MainFrm.G_Matches[0].Index - 1);
                        lines_Text = myStr.Split(mychr);
                        for (int i = 0; i < lines_Text.Length; i++)
                        {
                            if (lines_Text[i] != "")
                            {
                                lines.Add(lines_Text[i]);
                                // hasSoft stays true only if every line before the first heading
                                // is blank or a spacer line. In that case no page break is forced
                                // after it.
                                if (lines_Text[i].Trim() != "" && lines_Text[i] != spaceLineFlag)
                                {
                                    hasSoft = false;
                                }
                            }
                        }

                        // The hard break is added only when a new page per heading is wanted and
                        // the opening text is not blank.
                        if (cb_PrintNewPage.Checked && !hasSoft)
                        {
                            lines.Add(hardSplitPageFlag);
                        }
                    }
                    else
                    {
                        // A face page is used only when the document opens directly with a level-0
                        // heading followed by deeper headings, and a contents page is wanted.
                        if (!isSample && prnNodeList.Count > 1 && prnNodeList[0].NodeLever == 0 && prnNodeList[1].NodeLever > 0 && cb_PrintList.Checked)
                        {
                            // printFacePage makes the second heading start a new page and, after
                            // pagination, moves the first page into faceList.
                            printFacePage = true;
                        }
                    }

                    // Each pass handles one heading with its text, plus the notes that its markers
                    // refer to.
                    for (int i = 0; i < MainFrm.G_Matches.Count; i++)
                    {
                        #region xx

                        // prnNodeList is indexed by the same i as G_Matches, so both must list the
                        // headings in the same order. A new page starts before each heading one
                        // level below Prn_New_Page_Lever.
                        if (i > 0 && cb_PrintNewPage.Checked && prnNodeList[i].NodeLever == MainFrm.Cw.Prn_New_Page_Lever + 1)
                        {
                            CreateBeforeLineList();
                        }
                        else if (printFacePage && i == 1)
                        {
                            CreateBeforeLineList();
                        }

                        // Start of this section's heading line in tmpText.
                        loc1 = MainFrm.G_Matches[i].Index;
                        if (i + 1 < MainFrm.G_Matches.Count)
                        {
                            loc2 = MainFrm.G_Matches[i + 1].Index;
                        }
                        else
                        {
                            // The last section runs to the end of tmpText.
                            loc2 = tmpText.Length;
                        }

                        // Each section runs from its heading up to the next heading, or to the end
                        // of the text for the last one.
                        myStr = tmpText.Substring(loc1, (loc2 - loc1));
                        // Split on '\n' leaves empty strings where two newlines met; those are
                        // skipped below.
                        lines_Text = myStr.Split(mychr);
                        for (int j = 0; j < lines_Text.Length; j++)
                        {
                            if (lines_Text[j] != "")
                            {
                                // "P" marks a soft page break and "PP" a hard page break. If only
                                // blank lines follow a marker in the section, it is held back so
                                // that it can be placed after the section's notes.
                                if (lines_Text[j] != "P" && lines_Text[j] != "PP")
                                {
                                    // Ordinary lines, spacer lines included, are copied as they
                                    // are.
                                    lines.Add(lines_Text[j]);
                                }
                                else
                                {
                                    if (lines_Text[j] == "P")
                                    {
                                        // The marker is assumed to be trailing until a non-blank
                                        // line after it is found.
                                        tipFlag = true;
                                        hasSoftInfo = true;
                                        for (int m = j + 1; m < lines_Text.Length; m++)
                                        {
                                            if (lines_Text[m].Trim() != "" && lines_Text[m] != spaceLineFlag)
                                            {
                                                tipFlag = false;
                                                break;
                                            }
                                        }
                                        if (tipFlag)
                                        {
                                            // A trailing P is not added here; it is emitted after
                                            // the section's notes.
                                            softTail = true;
                                        }
                                        else
                                        {
                                            // A P followed by more text stays where it is, as a
                                            // page break inside the section.
                                            lines.Add(lines_Text[j]);
                                        }
                                    }
                                    else if (lines_Text[j] == "PP")
                                    {
                                        tipFlag = true;
                                        hasSoftInfo = true;
                                        for (int m = j + 1; m < lines_Text.Length; m++)
                                        {
                                            if (lines_Text[m].Trim() != "" && lines_Text[m] != spaceLineFlag)
                                            {
                                                tipFlag = false;
                                                break;
                                            }
                                        }
                                        if (tipFlag)
                                        {
                                            // A trailing PP is likewise held back and emitted as a
                                            // hard break after the notes.
                                            hasHardInfo = true;
                                        }
                                        else
                                        {
                                            lines.Add(lines_Text[j]);
                                        }
                                    }
                                }
                            }
                        }
                        // The notes referenced inside this section are placed right after it,
                        // behind a separator line.
                        matches = Regex.Matches(myStr, "\\" + MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info + @"\d+\" +
                            MainFrm.Cw.Prn_M_Last);
                        // Only markers in the configured print form are counted, since every 〔..〕
                        // marker was rewritten earlier.
                        if (matches.Count > 0)
                        {
                            if (cb_ClearLine.Checked)
                            {
                                // When blank-line clearing is on, one trailing spacer is removed
                                // so that the note separator follows the text directly.
                                if (lines[lines.Count - 1] == spaceLineFlag)
                                {
                                    // Only one spacer is removed, even when several stand at the
                                    // end of the section.
                                    lines.RemoveAt(lines.Count - 1);
                                }
                            }
                            // An empty last line is reused as the line break before the separator,
                            // so no extra blank line appears.
                            if (lines[lines.Count - 1] == "")
                            {
                                // The empty last line becomes the line break itself, so the
                                // separator line follows without an extra blank line.
                                lines[lines.Count - 1] = "\r\n";

                                // The separator line is a note line whose body is memoSplit.
                                lines.Add("6" + memoMark + memoSplit);
                                lines.Add("\r\n");
                            }
                            else
                            {
                                lines.Add("\r\n");
                                lines.Add("6" + memoMark + memoSplit);
                                lines.Add("\r\n");
                            }
                            for (int j = 0; j < matches.Count; j++)
                            {
                                // The search for the jth marker's note starts at index j. This
                                // relies on the notes being stored in the same order as their
                                // markers in the text.
                                for (int k = j; k < lines_Memo.Length; k++)
                                {
                                    // A note belongs to a marker when it starts with "^" followed
                                    // by exactly the marker text.
                                    if (lines_Memo[k].StartsWith("^" + matches[j].Value))
                                    {
                                        // A note stored over several lines yields one note line
                                        // per non-empty line.
                                        lines_Memos = lines_Memo[k].Split('\n');
                                        for (int m = 0; m < lines_Memos.Length; m++)
                                        {
                                            if (lines_Memos[m] != "")
                                            {
                                                lines.Add("6" + memoMark + lines_Memos[m]);
                                            }
                                        }
                                        // Only the first matching note is used for each marker.
                                        break;
                                    }
                                }
                            }
                        }
                        // A deferred trailing page marker is emitted here, after the section's
                        // notes if it has any, so the notes stay on the page of their section.
                        if (softTail & hasSoftInfo)
                        {
                            // A held-back P becomes a soft break. If both kinds were held back,
                            // only the soft one is emitted, because this test comes first.
                            lines.Add(softSplitPageFlag);
                        }
                        else if (hasHardInfo & hasSoftInfo)
                        {
                            lines.Add(hardSplitPageFlag);
                        }
                        if (matches.Count > 0 && cb_ClearLine.Checked)
                        {
                            // With blank-line clearing on, a spacer separates the notes from the
                            // next section.
                            lines.Add(spaceLineFlag);
                        }

                        // The flags are per section and are reset before the next heading.
                        hasSoftInfo = false;
                        softTail = false;
                        hasHardInfo = false;
                        #endregion

                    }
                    #endregion
                }
                else//不匹配
                {
                    // Without headings, lines_Text still holds the whole text from the split made
                    // before the note handling.
                    for (int i = 0; i < lines_Text.Length; i++)
                    {
                        if (lines_Text[i] != "")
                        {
                            // Same P and PP handling as inside sections, applied once to the whole
                            // text.
                            if (lines_Text[i] != "P" && lines_Text[i] != "PP")
                            {
                                lines.Add(lines_Text[i]);
                            }
                            else
                            {
                                if (lines_Text[i] == "P")
                                {
                                    hasSoftInfo = true;
                                    tipFlag = true;
                                    for (int m = i + 1; m < lines_Text.Length; m++)
                                    {
                                        if (lines_Text[m].Trim() != "" && lines_Text[m] != spaceLineFlag)
                                        {
                                            tipFlag = false;
                                            break;
                                        }
                                    }
                                    if (tipFlag)
                                    {
                                        softTail = true;
                                    }
                                    else
                                    {
                                        lines.Add(lines_Text[i]);
                                    }
                                }
                                else if (lines_Text[i] == "PP")
                                {
                                    hasSoftInfo = true;
                                    tipFlag = true;
                                    for (int m = i + 1; m < lines_Text.Length; m++)
                                    {
                                        if (lines_Text[m].Trim() != "" && lines_Text[m] != spaceLineFlag)
                                        {
                                            tipFlag = false;
                                            break;
                                        }
                                    }
                                    if (tipFlag)
                                    {
                                        hasHardInfo = true;
                                    }
                                    else
                                    {
                                        lines.Add(lines_Text[i]);
                                    }
                                }
                            }
                        }
                    }

                    // Without headings, every note is appended once after the whole text.
                    if (lines_Memo.Length != 0)
                    {

                        // A line break is added before the separator only when the text ends in a
                        // spacer line.
                        if (lines[lines.Count - 1] == spaceLineFlag)
                        {
                            if (lines[lines.Count - 1] != "\n"
                                && lines[lines.Count - 1] != softSplitPageFlag
                                && lines[lines.Count - 1] != hardSplitPageFlag)
                            {
                                lines.Add("\r\n");
                            }

                        }
                        // The separator line opens the note block, and a line break follows it.
                        lines.Add("6" + memoMark + memoSplit);
                        lines.Add("\r\n");
                        // Each note can span several lines. Every non-empty line becomes its own
                        // note line carrying the memoMark prefix.
                        for (int i = 0; i < lines_Memo.Length; i++)
                        {
                            // All notes are emitted in their stored order, since there are no
                            // sections to sort them into.
                            lines_Memos = lines_Memo[i].Split('\n');
                            for (int j = 0; j < lines_Memos.Length; j++)
                            {
                                if (lines_Memos[j] != "")
                                {
                                    lines.Add("6" + memoMark + lines_Memos[j]);
                                }
                            }
                        }

                    }

                    // A held-back page marker is emitted after all notes, so the notes stay on the
                    // page of the text.
                    if (softTail & hasSoftInfo)
                    {
                        lines.Add(softSplitPageFlag);
                    }
                    else if (hasHardInfo & hasSoftInfo)
                    {
                        lines.Add(hardSplitPageFlag);
                    }


                }
            }
            else if (rb_MemoLast.Checked)
            {
                #region rb_MemoLast

                // Notes-at-end layout: sections are copied as-is, and all notes follow at the end.
                if (MainFrm.G_Matches.Count > 0)
                {
                    // Same opening-text handling as in the in-text layout.
                    if (MainFrm.G_Matches[0].Index > 0)
                    {
                        printFacePage = false;
                        myStr = tmpText.Substring(0, MainFrm.G_Matches[0].Index - 1);
                        lines_Text = myStr.Split(mychr);
                        for (int i = 0; i < lines_Text.Length; i++)
                        {
                            if (lines_Text[i] != "")
                            {
                                lines.Add(lines_Text[i]);
                                if (lines_Text[i].Trim() != "" && lines_Text[i] != spaceLineFlag)
                                {
                                    hasSoft = false;
                                }
                            }
                        }

                        if (cb_PrintNewPage.Checked && !hasSoft)
                        {
                            lines.Add(hardSplitPageFlag);
                        }
                    }
                    else
                    {
                        // Face page rule identical to the in-text layout.
                        if (!isSample && prnNodeList.Count > 1 && prnNodeList[0].NodeLever == 0 && prnNodeList[1].NodeLever > 0 && cb_PrintList.Checked)
                        {
                            printFacePage = true;
                        }
                    }

                    // Sections are copied without note handling; P and PP lines pass through and
                    // are turned into page flags in the next stage.
                    for (int i = 0; i < MainFrm.G_Matches.Count; i++)
                    {
                        if (i > 0 && cb_PrintNewPage.Checked && prnNodeList[i].NodeLever == MainFrm.Cw.Prn_New_Page_Lever + 1)
                        {
                            CreateBeforeLineList();
                        }
                        else if (printFacePage && i == 1)
                        {
                            CreateBeforeLineList();
                        }

                        loc1 = MainFrm.G_Matches[i].Index;
                        if (i + 1 < MainFrm.G_Matches.Count)
                        {
                            loc2 = MainFrm.G_Matches[i + 1].Index;
                        }
                        else
                        {
                            loc2 = tmpText.Length;
                        }
                        myStr = tmpText.Substring(loc1, (loc2 - loc1));
                        lines_Text = myStr.Split(mychr);
                        for (int j = 0; j < lines_Text.Length; j++)
                        {
                            if (lines_Text[j] != "")
                            {
                                lines.Add(lines_Text[j]);
                            }
                        }

                    }

                    // Notes are added only when at least one note exists.
                    if (lines_Memo.Length != 0)
                    {
                        // Notes start on a new page. A soft break is added unless the text already
                        // ends in a hard break.
                        if (lines[lines.Count - 1] != hardSplitPageFlag)
                        {
                            // Avoids two breaks in a row when the text already ends with a hard
                            // break.
                            lines.Add(softSplitPageFlag);
                        }

                        // The separator line is omitted when header lines are turned on.
                        if (!cb_Header_Line.Checked)
                        {
                            // Without header lines, a separator and a line break open the note
                            // block.
                            lines.Add("6" + memoMark + memoSplit);
                            lines.Add("\r\n");
                        }


                        for (int i = 0; i < lines_Memo.Length; i++)
                        {
                            // Each note is split into lines, and every non-empty line gets the
                            // note prefix.
                            string[] lines_Memos1 = lines_Memo[i].Split('\n');
                            for (int j = 0; j < lines_Memos1.Length; j++)
                            {
                                if (lines_Memos1[j] != "")
                                {
                                    lines.Add("6" + memoMark + lines_Memos1[j]);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without headings the whole text is copied first.
                    for (int i = 0; i < lines_Text.Length; i++)
                    {
                        if (lines_Text[i] != "")
                        {
                            lines.Add(lines_Text[i]);
                        }
                    }
                    if (lines_Memo.Length != 0)
                    {
                        // Here the soft break is added without checking how the text ends.
                        lines.Add(softSplitPageFlag);
                        if (!cb_Header_Line.Checked)
                        {
                            lines.Add("6" + memoMark + memoSplit);
                            lines.Add("\r\n");
                        }

                        for (int i = 0; i < lines_Memo.Length; i++)
                        {
                            string[] lines_Memos1 = lines_Memo[i].Split('\n');
                            for (int j = 0; j < lines_Memos1.Length; j++)
                            {
                                if (lines_Memos1[j] != "")
                                {
                                    lines.Add("6" + memoMark + lines_Memos1[j]);
                                }
                            }
                        }
                    }

                }

                #endregion

            }
            else if (rb_MemoCurr.Checked)
            {
                #region rb_MemoCurr
                // Layout with notes at the bottom of the page: notes do not go into lines. They
                // are collected by AddNewMemoStr and placed per page during pagination.
                if (MainFrm.G_Matches.Count > 0)
                {
                    #region GMatches > 0
                    // Same opening-text and face page handling as the other layouts.
                    if (MainFrm.G_Matches[0].Index > 0)
                    {
                        printFacePage = false;
                        myStr = tmpText.Substring(0, MainFrm.G_Matches[0].Index - 1);
                        lines_Text = myStr.Split(mychr);
                        for (int i = 0; i < lines_Text.Length; i++)
                        {
                            if (lines_Text[i] != "")
                            {
                                lines.Add(lines_Text[i]);
                                if (lines_Text[i].Trim() != "" && lines_Text[i] != spaceLineFlag)
                                {
                                    hasSoft = false;
                                }
                            }
                        }

                        if (cb_PrintNewPage.Checked && !hasSoft)
                        {
                            lines.Add(hardSplitPageFlag);
                        }
                    }
                    else
                    {
                        if (!isSample && prnNodeList.Count > 1 && prnNodeList[0].NodeLever == 0 && prnNodeList[1].NodeLever > 0 && cb_PrintList.Checked)
                        {
                            printFacePage = true;
                        }
                    }
                    // Sections are copied whole; their note markers are resolved during pagination
                    // against the notes in prnMemoStrs.
                    for (int i = 0; i < MainFrm.G_Matches.Count; i++)
                    {
                        if (i > 0 && cb_PrintNewPage.Checked && prnNodeList[i].NodeLever == MainFrm.Cw.Prn_New_Page_Lever + 1)
                        {
                            CreateBeforeLineList();
                        }
                        else if (printFacePage && i == 1)
                        {
                            CreateBeforeLineList();
                        }

                        loc1 = MainFrm.G_Matches[i].Index;
                        if (i + 1 < MainFrm.G_Matches.Count)
                        {
                            loc2 = MainFrm.G_Matches[i + 1].Index;
                        }
                        else
                        {
                            loc2 = tmpText.Length;
                        }
                        myStr = tmpText.Substring(loc1, (loc2 - loc1));
                        lines_Text = myStr.Split(mychr);
                        for (int j = 0; j < lines_Text.Length; j++)
                        {
                            if (lines_Text[j] != "")
                            {
                                lines.Add(lines_Text[j]);
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    for (int i = 0; i < lines_Text.Length; i++)
                    {
                        if (lines_Text[i] != "")
                        {
                            lines.Add(lines_Text[i]);
                        }
                    }
                    // Without headings, the notes also force a hard page break after the text.
                    if (lines_Memo.Length != 0)
                    {
                        lines.Add(hardSplitPageFlag);
                    }
                }

                // Note lines are styled here through AddNewMemoStr instead of going through lines,
                // so they never enter myStrs.
                if (lines_Memo.Length != 0)
                {
                    for (int i = 0; i < lines_Memo.Length; i++)
                    {
                        string[] lines_Memos1 = lines_Memo[i].Split('\n');
                        for (int j = 0; j < lines_Memos1.Length; j++)
                        {
                            // Lines holding only "\r", left over from a "\r\n" split on '\n', are
                            // skipped.
                            if (lines_Memos1[j] != "" && lines_Memos1[j] != "\r")
                            {
                                // memoFlag is a field, so the value chosen here is also the flag
                                // of the separator lines inserted during pagination.
                                if (MainFrm.Cw.Prn_Memo_IsMiddle == 0)
                                {
                                    memoFlag = 0;
                                }
                                else
                                {
                                    memoFlag = 1;
                                }
                                // Each note line becomes an "X" run in the note font, followed by
                                // a line break run in the body font.
                                AddNewMemoStr(lines_Memos1[j], MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag);
                                AddNewMemoStr("\r\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", memoFlag);
                            }
                        }
                    }
                }
                #endregion

            }
            else
            {
                #region 先处理大纲，再处理批注
                // Headings only: the note text is not emitted in this layout.
                if (MainFrm.G_Matches.Count > 0)
                {
                    #region GMatches > 0
                    // This last layout prints headings and text only; lines_Memo is split earlier
                    // but not used here.
                    if (MainFrm.G_Matches[0].Index > 0)
                    {
                        printFacePage = false;
                        myStr = tmpText.Substring(0, MainFrm.G_Matches[0].Index - 1);
                        lines_Text = myStr.Split(mychr);
                        for (int i = 0; i < lines_Text.Length; i++)
                        {
                            if (lines_Text[i] != "")
                            {
                                lines.Add(lines_Text[i]);
                                if (lines_Text[i].Trim() != "" && lines_Text[i] != spaceLineFlag)
                                {
                                    hasSoft = false;
                                }
                            }
                        }

                        if (cb_PrintNewPage.Checked && !hasSoft)
                        {
                            lines.Add(hardSplitPageFlag);
                        }
                    }
                    else
                    {
                        if (!isSample && prnNodeList.Count > 1 && prnNodeList[0].NodeLever == 0 && prnNodeList[1].NodeLever > 0 && cb_PrintList.Checked)
                        {
                            printFacePage = true;
                        }
                    }
                    // Same section copying as the other layouts.
                    for (int i = 0; i < MainFrm.G_Matches.Count; i++)
                    {
                        if (i > 0 && cb_PrintNewPage.Checked && prnNodeList[i].NodeLever == MainFrm.Cw.Prn_New_Page_Lever + 1)
                        {
                            CreateBeforeLineList();
                        }
                        else if (printFacePage && i == 1)
                        {
                            CreateBeforeLineList();
                        }

                        loc1 = MainFrm.G_Matches[i].Index;
                        if (i + 1 < MainFrm.G_Matches.Count)
                        {
                            loc2 = MainFrm.G_Matches[i + 1].Index;
                        }
                        else
                        {
                            loc2 = tmpText.Length;
                        }
                        myStr = tmpText.Substring(loc1, (loc2 - loc1));
                        lines_Text = myStr.Split(mychr);
                        for (int j = 0; j < lines_Text.Length; j++)
                        {
                            if (lines_Text[j] != "")
                            {
                                lines.Add(lines_Text[j]);
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    #region GMatches = 0

                    for (int i = 0; i < lines_Text.Length; i++)
                    {
                        if (lines_Text[i] != "")
                        {
                            lines.Add(lines_Text[i]);
                        }
                    }
                    #endregion
                }
                #endregion
            }



            // A page break at the very end would produce an empty trailing page.
            if (lines[lines.Count - 1] == softSplitPageFlag || lines[lines.Count - 1] == hardSplitPageFlag)
            {
                // lines must hold at least one entry here, since its last entry is read without a
                // count check.
                lines.RemoveAt(lines.Count - 1);
            }

            menulist.Clear();
            // Created from the form and disposed after pagination; every width and height below is
            // measured with it.
            gx = CreateGraphics();
            // This font keeps the book font's name and style but uses the user font's size. It is
            // applied below to "C" runs that sit between two "B" runs.
            fnt_Proc = new Font(MainFrm.Cw.Prn_Book_Fnt.Name,
                MainFrm.Cw.Prn_User_Fnt.Size,
                MainFrm.Cw.Prn_Book_Fnt.Style);
            // Trim lets " P" or "P\r" count as page markers as well.
            for (int i = 0; i < lines.Count; i++)
            {
                // With a contents page, a soft page marker is promoted to a hard one. "PP" is
                // always hard.
                if (lines[i].Trim() == "P")
                {
                    if (cb_PrintList.Checked)
                    {
                        // With a contents page, every soft break becomes hard.
                        lines[i] = hardSplitPageFlag;
                    }
                    else
                    {
                        lines[i] = softSplitPageFlag;
                    }
                }
                else if (lines[i].Trim() == "PP")
                {
                    lines[i] = hardSplitPageFlag;
                }

            }

            #region 根据标记分配分页

            // A line break directly after a page break would leave a blank first line on the new
            // page. The i-- makes the loop check the same break again after the removal.
            for (int i = 0; i < lines.Count; i++)
            {
                // Guards the look-ahead at lines[i + 1].
                if (i + 1 < lines.Count)
                {
                    if (lines[i] == softSplitPageFlag || lines[i] == hardSplitPageFlag)
                    {
                        if (lines[i + 1] == "\n" || lines[i + 1] == "\r\n")
                        {
                            lines.RemoveAt(i + 1);
                            // i-- together with the loop's i++ keeps i on the same break, so
                            // several line breaks after it are removed one by one.
                            i--;
                        }
                    }
                }
            }

            #endregion

            // Second pass over lines: each logical line is styled into runs that AddNewMyStr
            // appends to myStrs.
            for (int i = 0; i < lines.Count; i++)
            {
                // Strikeout and underline are taken off the style used for inline note and picture
                // markers.
                fntStyle = MainFrm.Cw.Prn_text_Fnt.Style & (~FontStyle.Strikeout) & (~FontStyle.Underline);
                // flag is reset per line; the note, heading or body branch sets it before any run
                // of the line is added.
                flag = 0;
                if (lines[i] != softSplitPageFlag && lines[i] != hardSplitPageFlag)
                {

                    if (lines[i] == spaceLineFlag)
                    {
                        if (i + 1 < lines.Count)
                        {
                            // A spacer line directly before a page break is dropped, so the page
                            // does not end in blank space.
                            if (lines[i + 1] == softSplitPageFlag || lines[i + 1] == hardSplitPageFlag)
                            {
                                lines.RemoveAt(i);
                                i--;
                                // continue also skips the line break run, so a removed spacer
                                // leaves nothing behind.
                                continue;
                            }
                        }
                        // A spacer is kept as its own run in the body font and is followed by the
                        // usual line break run.
                        AddNewMyStr(lines[i], MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0);
                    }
                    else
                    {
                        // str is the working copy that the branches below trim, rewrite and
                        // relabel.
                        str = lines[i];
                        #region 如果是批注
                        // Note lines carry the "6" + memoMark prefix. Once memoMark is removed,
                        // the leading "6" is what Substring(1) cuts off below.
                        if (lines[i].StartsWith("6" + memoMark))
                        {
                            // After the removal, str is "6" followed by the note line itself.
                            str = lines[i].Replace(memoMark, "");

                            // All note lines share the alignment chosen by Prn_Memo_IsMiddle.
                            if (MainFrm.Cw.Prn_Memo_IsMiddle == 0)
                            {
                                flag = 0;
                            }
                            else
                            {
                                flag = 1;
                            }

                            // A leading "^" + marker becomes a separate "Y" run (the note label),
                            // followed by an "X" run holding the note body. The label's width is
                            // later used to indent wrapped note lines.
                            myStr = Regex.Match(str, "^6" + Regex.Escape("^" + MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info) + @"\d+" +
                                Regex.Escape(MainFrm.Cw.Prn_M_Last)).Value;
                            // The label is found only at the start of a note's first line; its
                            // continuation lines carry no "^" label.
                            if (!string.IsNullOrEmpty(myStr))
                            {
                                // Substring(1) drops the "6", so the "Y" run is "^" plus the
                                // marker.
                                AddNewMyStr(myStr.Substring(1), MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "Y", flag);
                                // Both myStr and str include the leading "6", so
                                // Substring(myStr.Length) starts right after the label.
                                AddNewMyStr(str.Substring(myStr.Length), MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", flag);
                            }
                            else
                            {
                                // A continuation line becomes one "X" run without its leading "6".
                                AddNewMyStr(str.Substring(1), MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", flag);
                            }

                        }
                        #endregion
                        #region 如果是标题
                        else if (Regex.IsMatch(lines[i], "^" + Regex.Escape(TitleFlag) + @"\d{1}"))
                        {
                            #region 标题
                            // Trim removes a trailing "\r" left by the '\n' split before the level
                            // character is read.
                            str = lines[i].Trim();
                            // The level is the single character after TitleFlag. Levels above 6
                            // use level 6's style.
                            leverInt = ConvertLeverToInt(str.Substring(str.IndexOf(MainFrm.TitleFlag) + MainFrm.TitleFlag.Length, 1));

                            // Removes TitleFlag and the one level character, leaving only the
                            // heading text.
                            str = str.Remove(0, MainFrm.TitleFlag.Length + 1);
                            // A heading with no text after its level produces no runs, only the
                            // line break run added at the end of the line.
                            if (!string.IsNullOrEmpty(str))
                            {
                                if (leverInt > 6)
                                {
                                    leverInt = 6;
                                }
                                // Defaults used if the level does not match any case.
                                fnt = MainFrm.Cw.Prn_text_Fnt;
                                Color fntColor = MainFrm.Cw.Prn_text_Fnt_Color;
                                // Each level from 0 to 6 has its own font, colour and centring
                                // checkbox.
                                switch (leverInt)
                                {
                                    case 0:
                                        fnt = MainFrm.Cw.Prn_Title_Fnt;
                                        fntColor = MainFrm.Cw.Prn_Title_Fnt_Color;
                                        if (!cb_Title_Middle.Checked)
                                        {
                                            flag = 0;
                                        }
                                        else
                                        {
                                            flag = 1;
                                        }
                                        break;
                                    case 1:
                                        fnt = MainFrm.Cw.Prn_Level_1_Fnt;
                                        fntColor = MainFrm.Cw.Prn_Level_1_Fnt_Color;
                                        if (!cb_Level1_Middle.Checked)
                                        {
                                            flag = 0;
                                        }
                                        else
                                        {
                                            flag = 1;
                                        }
                                        break;
                                    case 2:
                                        fnt = MainFrm.Cw.Prn_Level_2_Fnt;
                                        fntColor = MainFrm.Cw.Prn_Level_2_Fnt_Color;
                                        if (!cb_Level2_Middle.Checked)
                                        {
                                            flag = 0;
                                        }
                                        else
                                        {
                                            flag = 1;
                                        }
                                        break;
                                    case 3:
                                        fnt = MainFrm.Cw.Prn_Level_3_Fnt;
                                        fntColor = MainFrm.Cw.Prn_Level_3_Fnt_Color;
                                        if (!cb_Level3_Middle.Checked)
                                        {
                                            flag = 0;
                                        }
                                        else
                                        {
                                            flag = 1;
                                        }
                                        break;
                                    case 4:
                                        fnt = MainFrm.Cw.Prn_Level_4_Fnt;
                                        fntColor = MainFrm.Cw.Prn_Level_4_Fnt_Color;
                                        if (!cb_Level4_Middle.Checked)
                                        {
                                            flag = 0;
                                        }
                                        else
                                        {
                                            flag = 1;
                                        }
                                        break;
                                    case 5:
                                        fnt = MainFrm.Cw.Prn_Level_5_Fnt;
                                        fntColor = MainFrm.Cw.Prn_Level_5_Fnt_Color;
                                        if (!cb_Level5_Middle.Checked)
                                        {
                                            flag = 0;
                                        }
                                        else
                                        {
                                            flag = 1;
                                        }
                                        break;
                                    case 6:
                                        fnt = MainFrm.Cw.Prn_Level_6_Fnt;
                                        fntColor = MainFrm.Cw.Prn_Level_6_Fnt_Color;
                                        if (!cb_Level6_Middle.Checked)
                                        {
                                            flag = 0;
                                        }
                                        else
                                        {
                                            flag = 1;
                                        }
                                        break;
                                }
                                // CLearSpecifyFlag runs before characters are labelled, so the
                                // labels line up with the cleaned text.
                                str = CLearSpecifyFlag(str);

                                // Each character first gets the heading's level. RefreshText then
                                // relabels the characters inside note (G) and picture (Z) markers,
                                // so runs can be split wherever the level changes.
                                myChars_Text.Clear();
                                // One MyChar per UTF-16 code unit, so the labels can be indexed by
                                // positions in str.
                                for (int j = 0; j < str.Length; j++)
                                {
                                    MyChar myChr = new MyChar
                                    {
                                        Ch_Str = str[j],
                                        Lever = ConvertLeverToString(leverInt),
                                        flag = flag
                                    };

                                    myChars_Text.Add(myChr);
                                }

                                // RefreshText reads the field matches, so matches must be set
                                // right before each call.
                                matches = Regex.Matches(str, pattern_Memo, RegexOptions.Multiline);
                                RefreshText("G", ref str);//批注

                                matches = Regex.Matches(str, pattern_Pic, RegexOptions.Multiline);
                                // Picture labelling runs after note labelling; where spans
                                // overlap, the later label stays.
                                RefreshText("Z", ref str);//打印图片

                                // myStr becomes the contents entry text, built from the relabelled
                                // heading.
                                myStr = str;

                                // The contents entry leaves out note and picture markers, so only
                                // the visible heading text is listed.
                                matches = Regex.Matches(myStr, pattern_Memo, RegexOptions.Multiline);
                                // Markers are removed from the end, so earlier match indexes stay
                                // valid.
                                for (int j = matches.Count - 1; j >= 0; j--)
                                {
                                    myStr = myStr.Remove(matches[j].Index, matches[j].Length);
                                }
                                matches = Regex.Matches(myStr, pattern_Pic, RegexOptions.Multiline);
                                for (int j = matches.Count - 1; j >= 0; j--)
                                {
                                    myStr = myStr.Remove(matches[j].Index, matches[j].Length);
                                }

                                // Contents entries have the form "9" + level character + text.
                                // Later code reads the level at index 1 and the text from index 2,
                                // and treats "90" as a level-0 entry.
                                menulist.Add("9" + ConvertLeverToString(leverInt) + myStr);


                                // -1 means no run has started, so the first character never
                                // flushes a run.
                                curLever = -1;
                                myStr = "";

                                // Groups consecutive characters of the same level into one run.
                                // When the level changes, the collected run is emitted, and j--
                                // processes the current character again as the start of the next
                                // run.
                                for (int j = 0; j < myChars_Text.Count; j++)
                                {
                                    // A run ends when a character's level differs from the level
                                    // of the current run.
                                    if (ConvertLeverToInt(myChars_Text[j].Lever) != curLever && curLever != -1)
                                    {
                                        if (!string.IsNullOrEmpty(myStr))
                                        {
                                            // Text at the heading's own level is drawn in the
                                            // heading font and colour.
                                            if (curLever == leverInt)
                                            {
                                                // ClearRemarkFlag is applied only to heading text,
                                                // not to marker runs.
                                                myStr = ClearRemarkFlag(hasRemark, myStr);
                                                AddNewMyStr(myStr, fnt, fntColor, ConvertLeverToString(leverInt), flag);

                                            }
                                            else if (curLever == 16)
                                            {
                                                // A note marker inside a heading is drawn in the
                                                // note font at MemoSizeInText times the body text
                                                // size. It uses the same style with strikeout and
                                                // underline removed.
                                                memoFnt = new Font(MainFrm.Cw.Prn_Memo_Fnt.Name,
                                                    MainFrm.Cw.Prn_text_Fnt.Size * MemoSizeInText,
                                                    fntStyle, this.Font.Unit);
                                                // The branch for level 16 emits a "G" run.
                                                AddNewMyStr(myStr, memoFnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "G", flag);
                                            }
                                            else if (curLever == 35)
                                            {
                                                memoFnt = new Font(MainFrm.Cw.Prn_Memo_Fnt.Name,
                                                    MainFrm.Cw.Prn_text_Fnt.Size * MemoSizeInText,
                                                    fntStyle, this.Font.Unit);
                                                // The branch for level 35 emits a "Z" run in the
                                                // same note-based font.
                                                AddNewMyStr(myStr, memoFnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "Z", flag);
                                            }
                                            myStr = "";
                                            curLever = ConvertLeverToInt(myChars_Text[j].Lever);
                                            // The character at j is revisited, so it starts the
                                            // next run.
                                            j--;
                                        }
                                        else
                                        {
                                            // When the collected run is empty, the current
                                            // character starts a new one directly.
                                            myStr = myChars_Text[j].Ch_Str.ToString();
                                            curLever = ConvertLeverToInt(myChars_Text[j].Lever);
                                        }
                                    }
                                    else
                                    {
                                        // Same level: the character joins the current run.
                                        myStr += myChars_Text[j].Ch_Str;
                                        curLever = ConvertLeverToInt(myChars_Text[j].Lever);
                                    }

                                    // The last character closes the final run, because no later
                                    // level change would flush it.
                                    if (j == myChars_Text.Count - 1)
                                    {
                                        // The final run gets the same font choice as a run closed
                                        // by a level change.
                                        if (curLever == leverInt)
                                        {
                                            myStr = ClearRemarkFlag(hasRemark, myStr);
                                            AddNewMyStr(myStr, fnt, fntColor, ConvertLeverToString(leverInt), flag);
                                        }
                                        else if (curLever == 16)
                                        {
                                            memoFnt = new Font(MainFrm.Cw.Prn_Memo_Fnt.Name,
                                                MainFrm.Cw.Prn_text_Fnt.Size * MemoSizeInText,
                                                fntStyle, this.Font.Unit);
                                            AddNewMyStr(myStr, memoFnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "G", flag);

                                        }
                                        else if (curLever == 35)
                                        {
                                            memoFnt = new Font(MainFrm.Cw.Prn_Memo_Fnt.Name,
                                                MainFrm.Cw.Prn_text_Fnt.Size * MemoSizeInText,
                                                fntStyle, this.Font.Unit);
                                            AddNewMyStr(myStr, memoFnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "Z", flag);

                                        }
                                        myStr = "";
                                        curLever = ConvertLeverToInt(myChars_Text[j].Lever);
                                    }

                                }

                            }
                            #endregion
                        }
                        #endregion
                        else if (!string.IsNullOrEmpty(str))
                        {
                            // Body line alignment comes from Prn_Text_Middle.
                            if (MainFrm.Cw.Prn_Text_Middle == 0)
                            {
                                flag = 0;
                            }
                            else
                            {
                                flag = 1;
                            }

                            // Body lines use the same per-character relabelling as headings. Later
                            // passes overwrite the labels set by earlier ones, so the order of
                            // these passes decides which style wins where spans overlap.
                            myChars_Text.Clear();
                            // Every character starts as plain text "A" before the style passes
                            // relabel it.
                            for (int j = 0; j < str.Length; j++)
                            {
                                MyChar myChr = new MyChar
                                {
                                    Ch_Str = str[j],
                                    Lever = "A",
                                    flag = flag
                                };

                                myChars_Text.Add(myChr);
                            }


                            // Balancing groups match only properly nested pairs, so an unclosed
                            // bracket leaves its text unstyled. Line breaks are excluded, so a
                            // span never crosses a line.
                            matches = Regex.Matches(str, @"《(?>[^《》\r\n]+|《(?<Open>)|》(?<-Open>))*(?(Open)(?!))》",
                                RegexOptions.Multiline);
                            // Four bracket pairs are labelled "C". They run before the "B" passes,
                            // so a "B" span wins where both cover a character.
                            RefreshText("C", ref str);//普通转义符号

                            matches = Regex.Matches(str, @"\<(?>[^<>\r\n]+|\<(?<Open>)|\>(?<-Open>))*(?(Open)(?!))\>",
                                RegexOptions.Multiline);
                            RefreshText("C", ref str);//普通转义符号

                            matches = Regex.Matches(str, @"»(?>[^»«\r\n]+|»(?<Open>)|«(?<-Open>))*(?(Open)(?!))«",
                                RegexOptions.Multiline);
                            RefreshText("C", ref str);//普通转义符号

                            matches = Regex.Matches(str, @"‹(?>[^‹›\r\n]+|‹(?<Open>)|›(?<-Open>))*(?(Open)(?!))›",
                                RegexOptions.Multiline);
                            RefreshText("C", ref str);//普通转义符号

                            matches = Regex.Matches(str, @"【(?>[^【】\r\n]+|【(?<Open>)|】(?<-Open>))*(?(Open)(?!))】",
                                RegexOptions.Multiline);
                            // Three bracket kinds are labelled "B"; a "C" run between two "B" runs
                            // may later be switched to fnt_Proc.
                            RefreshText("B", ref str);//小黑

                            matches = Regex.Matches(str, @"\[(?>[^\[\]\r\n]+|\[(?<Open>)|\](?<-Open>))*(?(Open)(?!))\]",
                                RegexOptions.Multiline);
                            RefreshText("B", ref str);//小黑
                            matches = Regex.Matches(str, @"［(?>[^［］\r\n]+|［(?<Open>)|］(?<-Open>))*(?(Open)(?!))］",
                                RegexOptions.Multiline);
                            RefreshText("B", ref str);//小黑

                            // The markdown highlighting is skipped when the line matches the
                            // summary pattern.
                            if (!Regex.IsMatch(str, pattern_Summary))
                            {
                                // RefreshMarkdown relabels characters itself and takes str by
                                // reference.
                                RefreshMarkdown(ref str);//突出显示
                            }
                            // The four summary patterns and the strikeout pattern each relabel
                            // their spans in turn, with later passes winning where spans overlap.
                            matches = Regex.Matches(str, pattern_Summary01, RegexOptions.Multiline);
                            RefreshText("D", ref str);//着重号

                            matches = Regex.Matches(str, pattern_Summary02, RegexOptions.Multiline);
                            RefreshText("E", ref str);//馀线

                            matches = Regex.Matches(str, pattern_Summary03, RegexOptions.Multiline);
                            RefreshText("F", ref str);//底线

                            matches = Regex.Matches(str, pattern_Summary04, RegexOptions.Multiline);
                            RefreshText("W", ref str);//波浪线下划

                            matches = Regex.Matches(str, pattern_Summary05, RegexOptions.Multiline);
                            RefreshText("a", ref str);//删除线

                            // Note and picture markers are labelled last, so their labels win over
                            // every text style.
                            matches = Regex.Matches(str, pattern_Memo, RegexOptions.Multiline);
                            RefreshText("G", ref str);//批注

                            matches = Regex.Matches(str, pattern_Pic, RegexOptions.Multiline);
                            RefreshText("Z", ref str);//打印图片

                            // -1 again means no run yet.
                            leverInt = -1;
                            myStr = String.Empty;

                            // The run grouping works the same way as for headings. CreateMyStr
                            // emits the run and updates leverInt, and j-- reprocesses the
                            // character that changed the level.
                            for (int j = 0; j < myChars_Text.Count; j++)
                            {
                                if (ConvertLeverToInt(myChars_Text[j].Lever) != leverInt && leverInt != -1)
                                {
                                    if (!string.IsNullOrEmpty(myStr))
                                    {
                                        // flag and fntStyle are passed by reference, so
                                        // CreateMyStr can change them for the runs that follow.
                                        CreateMyStr(hasRemark, ref myStr, ref flag, ref fntStyle, ref leverInt, j);
                                        j--;
                                    }
                                    else
                                    {
                                        myStr = myChars_Text[j].Ch_Str.ToString();
                                        leverInt = ConvertLeverToInt(myChars_Text[j].Lever);
                                    }
                                }
                                else
                                {
                                    myStr += myChars_Text[j].Ch_Str;
                                    leverInt = ConvertLeverToInt(myChars_Text[j].Lever);
                                }

                                if (j == myChars_Text.Count - 1)
                                {
                                    // The final run is flushed once the last character has been
                                    // read.
                                    CreateMyStr(hasRemark, ref myStr, ref flag, ref fntStyle, ref leverInt, j);
                                }
                            }

                        }

                    }
                    // Every logical line ends with its own line break run, which carries the last
                    // alignment flag.
                    AddNewMyStr("\r\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", flag);
                }
                else
                {
                    // Page break lines pass through trimmed as single runs.
                    AddNewMyStr(lines[i].Trim(), MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", flag);
                }

            }





            // Of two adjacent page breaks only the later one is kept, so no empty page is
            // produced.
            for (int i = 0; i + 1 < myStrs.Count; i++)
            {
                // Only the second of two adjacent breaks survives, so a hard break following a
                // soft one is kept.
                if (myStrs[i].str == softSplitPageFlag || myStrs[i].str == hardSplitPageFlag)
                {
                    if (myStrs[i + 1].str == softSplitPageFlag || myStrs[i + 1].str == hardSplitPageFlag)
                    {
                        myStrs.RemoveAt(i);
                        // i-- rechecks the same position, so three breaks in a row shrink to one.
                        i--;
                    }
                }
            }

            if (!isSample && pv != null)
            {
                pv.panel_Tip.Visible = true;

                // The second progress message covers wrapping and pagination.
                pv.lab_Proc.Text = _.ChaseWord_00188;

                pv.panel_Tip.Refresh();
                pv.Invalidate();
                pv.Refresh();
            }

            // Half the width of one full-width character in the body font, converted by scale.
            // Whitespace widths are estimated from it.
            Chr_Width = gx.MeasureString("字", MainFrm.Cw.Prn_text_Fnt, max, sf).Width / 2 / scale;

            // memo_Offset is the indent for wrapped note lines; it stays 0 until a note label is
            // seen.
            memo_Offset = 0;
            // The first line starts with the full printable width.
            myStr_Width = prn_width;
            printinfo = false;
            printinfoee = false;
            // Saved as the value to restore after a heading's reduced width.
            prnWidthBefore = prn_width;
            // No line has wrapped yet.
            lastInt = false;
            prnStrs.Clear();

            // Only when the body and user font sizes differ does a "C" run framed by two "B" runs
            // switch to the combined font.
            if (MainFrm.Cw.Prn_text_Fnt.Size != MainFrm.Cw.Prn_User_Fnt.Size)
            {
                // Both neighbours are checked, so the first and last runs are never changed.
                for (int i = 0; i < myStrs.Count; i++)
                {
                    if (myStrs[i].lever == "C" && i > 0 && i + 1 < myStrs.Count)
                    {
                        if (myStrs[i - 1].lever == "B" && myStrs[i + 1].lever == "B")
                        {
                            myStrs[i].font = fnt_Proc;
                        }
                    }
                }
            }

            // Wrapping pass: each run in myStrs is measured and copied into prnStrs, split across
            // lines where needed.
            for (int i = 0; i < myStrs.Count; i++)
            {
                #region 判断是否小于 10（也就是书名号和大纲之前
                // Runs with a level below 10 (headings) wrap at four fifths of the full width. For
                // example, 650 becomes 520. The full width comes back at the next line break or
                // spacer.
                if (ConvertLeverToInt(myStrs[i].lever) < 10)
                {
                    // The width is reduced once per heading; printinfoee blocks a second reduction
                    // until the width is restored.
                    if (!printinfoee)
                    {
                        printinfoee = true;
                        // prn_width itself is reduced, so every width reset inside a heading uses
                        // the reduced value until it is restored.
                        prn_width = (int)(prnWidthBefore * 4f / 5f);
                        myStr_Width = prn_width;
                    }
                }
                #endregion

                #region 书名号、大纲和批注格式
                // Stores the note label's width plus word spacing, so that continuation lines of
                // the note can be indented by that amount.
                if (myStrs[i].lever == "Y")
                {
                    // Measured in the note font rather than the run's font; word spacing is added
                    // per UTF-16 code unit of the label.
                    memo_Offset = gx.MeasureString(myStrs[i].str, MainFrm.Cw.Prn_Memo_Fnt, max, sf).Width / scale + MainFrm.Cw.Prn_WordSpace * myStrs[i].str.Length;
                }

                if (myStrs[i].lever.StartsWith("X") && i > 0)
                {
                    if (myStrs[i - 1].str == "\n" && myStrs[i - 1].str == "\r\n" && myStrs[i].str != memoSplit)
                    {
                        myStr_Width -= memo_Offset;
                    }
                }
                else if (myStrs[i].lever != "Y" && !myStrs[i].lever.StartsWith("X")
                    && myStrs[i].str != "\n" && myStrs[i].str != "\r\n")
                {
                    // Any ordinary run clears the note indent, so the indent applies only inside a
                    // note block.
                    memo_Offset = 0;
                }
                #endregion

                #region
                // lastInt means the previous step ended a line by wrapping. Before the line break
                // is written, a short run of closing punctuation at the start of the next run is
                // pulled up onto the line just ended. A trailing run of opening punctuation on
                // that line is pushed down to the next line.
                if (lastInt)
                {
                    // The run about to be written at the start of the new line.
                    myStr = myStrs[i].str;
                    tipFlag = false;

                    // Breaks, spacers and picture items are never moved.
                    if (myStr != spaceLineFlag && myStr != "\n" && myStr != "\r\n"
                        && myStr != softSplitPageFlag && myStr != hardSplitPageFlag
                        && !myStr.StartsWith("【打印图片】/9j/"))
                    {
                        // Matches a run of closing punctuation. Its index must be 0 in the test
                        // below, so the run has to start with it.
                        mat = Regex.Match(myStr, @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+");

                        if (mat.Success && mat.Index == 0)
                        {
                            // Taken as a whole, the condition accepts runs of up to three
                            // characters.
                            if (mat.Length < 3 || (mat.Length < 4 && mat.Length == 3))
                            {
                                // The punctuation keeps the font, colour, level and flag of the
                                // run it came from.
                                AddNewPrnStr(mat.Value, myStrs[i].font,
                                    myStrs[i].color, myStrs[i].lever, myStrs[i].flag);

                                // The punctuation has been printed, so only the rest of the run
                                // remains.
                                myStrs[i].str = myStr.Remove(0, mat.Length);
                                if (myStrs[i].str == "")
                                {
                                    // An emptied run is skipped by advancing i.
                                    i++;
                                }
                                tipFlag = true;
                            }
                        }
                    }

                    // Opening punctuation is pushed down only when no closing punctuation was
                    // pulled up.
                    if (!tipFlag && prnStrs.Count > 0)
                    {
                        if (prnStrs[prnStrs.Count - 1].str != spaceLineFlag
                            && prnStrs[prnStrs.Count - 1].str != "\n"
                            && prnStrs[prnStrs.Count - 1].str != "\r\n"
                            && prnStrs[prnStrs.Count - 1].str != softSplitPageFlag
                            && prnStrs[prnStrs.Count - 1].str != hardSplitPageFlag
                            && !prnStrs[prnStrs.Count - 1].str.StartsWith("【打印图片】/9j/"))
                        {
                            myStr = prnStrs[prnStrs.Count - 1].str;
                            // Opening-punctuation characters; only the last match counts, and only
                            // when it reaches the end of the printed run.
                            matcol = Regex.Matches(myStr, @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾\^&＆»＜<／/\\＼～〜､＿„〟]+");
                            if (matcol.Count > 0)
                            {
                                if (matcol[matcol.Count - 1].Index + matcol[matcol.Count - 1].Length == myStr.Length)
                                {
                                    // Remove(Index) keeps only the part before the punctuation on
                                    // the line just ended.
                                    prnStrs[prnStrs.Count - 1].str = myStr.Remove(matcol[matcol.Count - 1].Index);
                                    // The opening punctuation is cut from the end of the printed
                                    // line and inserted as a new run at i, so the next line begins
                                    // with it.
                                    myStrs.Insert(i, new MyString(matcol[matcol.Count - 1].Value, prnStrs[prnStrs.Count - 1].font,
                                        prnStrs[prnStrs.Count - 1].color, prnStrs[prnStrs.Count - 1].lever, prnStrs[prnStrs.Count - 1].flag));
                                }
                            }
                        }
                    }



                    // The wrap line break is always in the body font with alignment 0.
                    AddNewPrnStr("\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0);

                    // The new line starts with the current prn_width, which is still the reduced
                    // one inside a heading.
                    myStr_Width = prn_width;
                    lastInt = false;
                    // The i++ above can move past the last item. The loop must stop here before
                    // indexing myStrs[i].
                    if (i == myStrs.Count)
                    {
                        break;
                    }
                }
                #endregion

                // A page break is passed through only after a line end, spacer or picture. Before
                // it, a heading's reduced width is restored.
                if (myStrs[i].str == softSplitPageFlag || myStrs[i].str == hardSplitPageFlag)
                {
                    // A page break at index 0 or after ordinary text is not passed through here
                    // and goes on to the checks below.
                    if (i > 0)
                    {
                        if (myStrs[i - 1].str == "\n" || myStrs[i - 1].str == "\r\n" || myStrs[i - 1].str == spaceLineFlag
                            || myStrs[i - 1].str.StartsWith("【打印图片】/9j/"))
                        {
                            if (printinfoee)
                            {
                                printinfoee = false;
                                prn_width = (int)prnWidthBefore;
                            }

                            // The break keeps its own font, colour, level and flag.
                            AddNewPrnStr(myStrs[i].str, myStrs[i].font, myStrs[i].color, myStrs[i].lever, myStrs[i].flag);
                            myStr_Width = prn_width;
                            continue;
                        }
                    }

                }


                // A spacer line ends any heading reduction and resets the free width.
                if (myStrs[i].str == spaceLineFlag)
                {

                    if (printinfoee)
                    {
                        printinfoee = false;
                        prn_width = (int)prnWidthBefore;
                    }

                    AddNewPrnStr(myStrs[i].str, myStrs[i].font, myStrs[i].color, myStrs[i].lever, myStrs[i].flag);
                    myStr_Width = prn_width;
                }
                else if (myStrs[i].str == "\r\n" || myStrs[i].str == "\n")
                {
                    if (printinfoee)
                    {
                        printinfoee = false;
                        prn_width = (int)prnWidthBefore;
                    }


                    // A line break is never the first output item, and two line breaks in a row
                    // collapse into the later one.
                    if (prnStrs.Count > 0)
                    {
                        // Replaces the earlier break instead of adding a second one.
                        if (prnStrs[prnStrs.Count - 1].str == "\n" || prnStrs[prnStrs.Count - 1].str == "\r\n")
                        {
                            prnStrs.RemoveAt(prnStrs.Count - 1);
                        }
                        // Line breaks are normalised to the body font and alignment 0.
                        AddNewPrnStr(myStrs[i].str, MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0);
                    }

                    myStr_Width = prn_width;
                }
                else if (myStrs[i].str != "")
                {
                    // Picture runs ("Z") are copied without measuring or wrapping.
                    if (myStrs[i].lever != "Z")
                    {
                        #region 空白
                        // Whitespace-only runs are priced by character count instead of being
                        // measured.
                        if (myStrs[i].str.Trim() == "")
                        {
                            #region 判断是否有句末的内容
                            // Whitespace right after a wrap break falls into neither branch and is
                            // dropped, so wrapped lines do not start with a gap.
                            if (prnStrs.Count > 0 && prnStrs[prnStrs.Count - 1].str != "\n")
                            {
                                // Whitespace is estimated at Chr_Width plus word spacing per
                                // character, not measured.
                                mintotal = myStrs[i].str.Length * (Chr_Width + MainFrm.Cw.Prn_WordSpace);
                                // With Chr_Width 6 and word spacing 1, three spaces cost 21 and
                                // are kept only when more than 21 is still free.
                                if (mintotal < myStr_Width)
                                {
                                    AddNewPrnStr(myStrs[i].str, myStrs[i].font, myStrs[i].color, myStrs[i].lever, myStrs[i].flag);
                                    myStr_Width -= mintotal;
                                }
                                else
                                {
                                    // 判断下一个是否为换行前先换行
                                    int UU = i;
                                    // The whitespace does not fit. If the next run starts with one
                                    // or two closing punctuation characters, they are kept on this
                                    // line before it breaks. Otherwise the line simply breaks.
                                    if (UU + 1 < myStrs.Count)
                                    {
                                        // The run at i is itself whitespace, so UU always moves on
                                        // to i + 1.
                                        if (myStrs[UU].str.Trim() == "") //正常情况下得到的是下一个元素，但若下一个也是空格，则改为下下一个
                                        {
                                            UU++;
                                        }
                                        // Tests the next run for closing punctuation anywhere; the
                                        // check below then requires it at index 0.
                                        if (Regex.IsMatch(myStrs[UU].str, @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+"))
                                        {
                                            matcol = Regex.Matches(myStrs[UU].str, @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+");

                                            // At most two punctuation characters are pulled up
                                            // onto the ending line.
                                            if (matcol.Count > 0 && matcol[0].Index == 0 && matcol[0].Length < 3)
                                            {
                                                AddNewPrnStr(matcol[0].Value, myStrs[UU].font,
                                                    myStrs[UU].color, myStrs[UU].lever, myStrs[UU].flag);
                                                myStrs[UU].str = myStrs[UU].str.Remove(0, matcol[0].Length);
                                                AddNewPrnStr("\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0);
                                                i = UU;
                                                myStr_Width = prn_width;
                                            }
                                        }
                                        else
                                        {
                                            // The next run has no closing punctuation, so the line
                                            // simply ends and the whitespace is dropped.
                                            AddNewPrnStr("\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0);
                                            myStr_Width = prn_width;
                                        }
                                    }
                                    else
                                    {
                                        // No run follows, so the line ends here.
                                        AddNewPrnStr("\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0);
                                        myStr_Width = prn_width;
                                    }
                                }

                            }
                            else if (prnStrs.Count == 0)
                            {
                                // Whitespace as the very first output is kept and priced the same
                                // way.
                                mintotal = myStrs[i].str.Length * (Chr_Width + MainFrm.Cw.Prn_WordSpace);
                                AddNewPrnStr(myStrs[i].str, myStrs[i].font, myStrs[i].color, myStrs[i].lever, myStrs[i].flag);
                                myStr_Width -= mintotal;
                            }

                            #endregion
                        }
                        #endregion

                        #region 添加有内容的句子
                        else
                        {
                            // StringInfo counts text elements, which sets how much word spacing is
                            // added.
                            StringInfo minfo = new StringInfo(myStrs[i].str);
                            // Width is the measured string plus word spacing per text element, so
                            // a surrogate pair or combining sequence counts once.
                            mintotal = gx.MeasureString(myStrs[i].str, myStrs[i].font, max, sf).Width / scale + (minfo.LengthInTextElements * MainFrm.Cw.Prn_WordSpace);

                            // A run that fits is copied whole, and the free width shrinks by its
                            // width.
                            if (mintotal <= myStr_Width)
                            {
                                AddNewPrnStr(myStrs[i].str,
                                    myStrs[i].font, myStrs[i].color, myStrs[i].lever, myStrs[i].flag);

                                myStr_Width -= mintotal;
                            }
                            else
                            {
                                // Note markers are never split. One that does not fit moves whole
                                // to a new line.
                                if (myStrs[i].lever == "G")
                                {
                                    // The marker moves whole to the next line.
                                    AddNewPrnStr("\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0);
                                    AddNewPrnStr(myStrs[i].str,
                                        myStrs[i].font, myStrs[i].color, myStrs[i].lever, myStrs[i].flag);

                                    // Example: a prn_width of 600 and a marker 40 wide leave 560
                                    // free on the new line.
                                    myStr_Width = prn_width - mintotal;
                                }
                                else
                                {
                                    #region 拆分myStrs
                                    // Splitting starts from an empty prefix and zero width.
                                    mintotal = 0;
                                    myStr = "";
                                    string Chr_Str = "";
                                    int line_Length = 0;
                                    // Width of the current character or surrogate pair, including
                                    // word spacing.
                                    float oneChr_Width;
                                    // Characters are added one at a time until the total passes
                                    // the remaining width. A surrogate pair is measured and
                                    // counted as one unit so it is never cut.
                                    for (int j = 0; j < myStrs[i].str.Length; j++)
                                    {
                                        if ((j + 1 < myStrs[i].str.Length)
                                            && (char.IsHighSurrogate(myStrs[i].str[j])
                                            && (char.IsLowSurrogate(myStrs[i].str[j + 1]))))
                                        {
                                            myStr += myStrs[i].str.Substring(j, 2);
                                            // hasSoft is reused here to remember whether the last
                                            // unit added was a surrogate pair.
                                            hasSoft = true;
                                            oneChr_Width = gx.MeasureString(myStrs[i].str.Substring(j, 2), myStrs[i].font, max, sf).Width / scale + MainFrm.Cw.Prn_WordSpace;
                                            j++;
                                        }
                                        else
                                        {
                                            myStr += myStrs[i].str[j];
                                            hasSoft = false;
                                            oneChr_Width = gx.MeasureString(myStrs[i].str[j].ToString(), myStrs[i].font, max, sf).Width / scale + MainFrm.Cw.Prn_WordSpace;
                                        }
                                        // Widths are summed per unit here, unlike the whole-run
                                        // measure used for the fit test above.
                                        mintotal += oneChr_Width;
                                        line_Length++;

                                        // The overflowing character (or pair) is moved into
                                        // Chr_Str and passed to the line splitter as the first
                                        // character that did not fit.
                                        if (mintotal > myStr_Width)//至到超出行宽
                                        {
                                            if (hasSoft)
                                            {
                                                // A pair is moved as two code units, so neither half
                                                // is left behind.
                                                Chr_Str = myStr.Substring(myStr.Length - 2);
                                                myStr = myStr.Remove(myStr.Length - 2);
                                            }
                                            else
                                            {
                                                Chr_Str = myStr.Substring(myStr.Length - 1);
                                                myStr = myStr.Remove(myStr.Length - 1);
                                            }
                                            break;
                                        }

                                    }

                                    // At least one unit fitted before the overflow.
                                    if (myStr.Length > 0)
                                    {
                                        string resuss;

                                        //判断前一个是否换行
                                        if (prnStrs.Count > 0)
                                        {
                                            // tipFlag is true when the fitted part would start a
                                            // line: after a break, spacer or picture, or after
                                            // whitespace that itself starts a line.
                                            if (prnStrs[prnStrs.Count - 1].str == spaceLineFlag || prnStrs[prnStrs.Count - 1].str == "\n"
                                            || prnStrs[prnStrs.Count - 1].str == "\r\n" || prnStrs[prnStrs.Count - 1].str == softSplitPageFlag
                                            || prnStrs[prnStrs.Count - 1].str == hardSplitPageFlag
                                            || prnStrs[prnStrs.Count - 1].str.StartsWith("【打印图片】/9j/"))
                                            {
                                                tipFlag = true;
                                            }
                                            else if (prnStrs.Count == 1 && prnStrs[prnStrs.Count - 1].str.Trim() == "")//如果只有一个空格
                                            {
                                                tipFlag = true;
                                            }
                                            else
                                            {
                                                if (prnStrs.Count > 1)
                                                {
                                                    if (prnStrs[prnStrs.Count - 1].str.Trim() == "") //如果当前一个不是换行，而前一个是空格
                                                    {
                                                        //则判断前前是个是否为换行
                                                        if (prnStrs[prnStrs.Count - 2].str == spaceLineFlag || prnStrs[prnStrs.Count - 2].str == "\n"
                                                            || prnStrs[prnStrs.Count - 2].str == "\r\n" || prnStrs[prnStrs.Count - 2].str == softSplitPageFlag
                                                            || prnStrs[prnStrs.Count - 2].str == hardSplitPageFlag
                                                        || prnStrs[prnStrs.Count - 2].str.StartsWith("【打印图片】/9j/"))
                                                        {
                                                            tipFlag = true;
                                                        }
                                                        else { tipFlag = false; }
                                                    }
                                                    else { tipFlag = false; }
                                                }
                                                else { tipFlag = false; }
                                            }
                                        }
                                        else
                                        {
                                            // Nothing has been printed yet, so this is the start
                                            // of the first line.
                                            tipFlag = true;
                                        }

                                        // Keeps the plain fit in case the splitter returns
                                        // nothing.
                                        resuss = myStr;
                                        // The splitter may shorten the fitting part to respect
                                        // punctuation rules. An empty result at the start of a
                                        // line falls back to the plain fit, so every pass makes
                                        // progress and the loop cannot run forever.
                                        myStr = Cw_SplitLine.AddStrToLine(tipFlag, myStrs[i].str, myStr, Chr_Str);
                                        if (myStr == "" && tipFlag) { myStr = resuss; }
                                        if (!string.IsNullOrEmpty(myStr))
                                        {
                                            // The result is removed from the front of the run, so
                                            // the splitter must return a prefix of it.
                                            myStrs[i].str = myStrs[i].str.Remove(0, myStr.Length);
                                            AddNewPrnStr(myStr, myStrs[i].font, myStrs[i].color, myStrs[i].lever, myStrs[i].flag);
                                            // lastInt makes the next step write the wrap break
                                            // first.
                                            lastInt = true;
                                        }

                                        if (myStrs[i].str != "")
                                        {
                                            // Nothing was placed while text remains, so the next
                                            // step breaks the line and tries the rest again with a
                                            // full line.
                                            if (myStr == "")
                                            {
                                                lastInt = true;
                                            }
                                        }
                                        else
                                        {
                                            // A fully consumed run is removed. The i-- below
                                            // together with the loop's i++ then points at the run
                                            // that followed it.
                                            myStrs.RemoveAt(i);
                                            lastInt = true;
                                        }
                                    }
                                    else
                                    {
                                        // Not even one unit fitted the remaining width, so the
                                        // line is ended first and the run retried.
                                        lastInt = true;
                                    }

                                    // Revisits the same index, so the rest of a split run is
                                    // handled on the next line.
                                    i--;
                                    #endregion
                                }
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // Picture runs neither use nor change the free width.
                        AddNewPrnStr(myStrs[i].str, myStrs[i].font, myStrs[i].color, myStrs[i].lever, myStrs[i].flag);
                    }
                }
                else
                {
                    // An empty run resets the free width to a full line.
                    myStr_Width = prn_width;
                }
            }

            #region 注
            // Same wrapping for the page-bottom notes. It writes to prnMemoStrs and uses its own
            // state.
            memoChr_Width = gx.MeasureString("^", MainFrm.Cw.Prn_Memo_Fnt, max, sf).Width / 2 / scale;
            // Note wrapping starts with a full line; lastInt carries over from the body pass.
            myStr_Width = prn_width;

            for (int i = 0; i < memoStrs.Count; i++)
            {
                myStr = memoStrs[i].str;
                // The note label is split out as its own "Y" run. The remaining text stays at i +
                // 1.
                myStr = Regex.Match(myStr, "^" + Regex.Escape("^" + MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info)
                    + @"\d+" + Regex.Escape(MainFrm.Cw.Prn_M_Last)).Value;
                if (myStr != null && myStr != "")
                {
                    // The label is inserted at i with the flag of the note run, which moves to i +
                    // 1.
                    memoStrs.Insert(i, new MyString(myStr, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "Y", memoStrs[i].flag));
                    memoStrs[i + 1].str = memoStrs[i + 1].str.Substring(myStr.Length);
                    // The note indent is computed the same way as in the body pass.
                    memo_Offset = gx.MeasureString(memoStrs[i].str, MainFrm.Cw.Prn_Memo_Fnt, max, sf).Width / scale + MainFrm.Cw.Prn_WordSpace * memoStrs[i].str.Length;
                    // The free width grows by memoChr_Width whenever a note label starts.
                    myStr_Width += memoChr_Width;
                }
                else if (memoStrs[i].lever.StartsWith("X") && i > 0)
                {
                    if (memoStrs[i - 1].str == "\n" && memoStrs[i - 1].str == "\r\n" && memoStrs[i].str != memoSplit)
                    {
                        myStr_Width -= memo_Offset;
                    }
                }

                if (lastInt)
                {
                    // Same punctuation handling as in the body pass, writing to prnMemoStrs.
                    myStr = memoStrs[i].str;
                    tipFlag = false;
                    if (myStr != "\n" && myStr != "\r\n" && myStr != softSplitPageFlag && myStr != hardSplitPageFlag)
                    {
                        mat = Regex.Match(myStr, @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+");

                        if (mat.Success && mat.Index == 0)
                        {
                            if (mat.Length < 3 || (mat.Length < 4 && mat.Length == 3))
                            {
                                prnMemoStrs.Add(new MyString(mat.Value, memoStrs[i].font,
                                    memoStrs[i].color, memoStrs[i].lever, memoStrs[i].flag));

                                memoStrs[i].str = myStr.Remove(0, mat.Length);
                                if (memoStrs[i].str == "")
                                {
                                    i++;
                                }
                                tipFlag = true;
                            }
                        }
                    }
                    // Opening punctuation at the end of the last note run moves down to the next
                    // line.
                    if (!tipFlag && prnMemoStrs.Count > 0)
                    {
                        if (prnMemoStrs[prnMemoStrs.Count - 1].str != "\n"
                            && prnMemoStrs[prnMemoStrs.Count - 1].str != "\r\n"
                            && prnMemoStrs[prnMemoStrs.Count - 1].str != softSplitPageFlag)
                        {
                            myStr = prnMemoStrs[prnMemoStrs.Count - 1].str;

                            matcol = Regex.Matches(myStr,
                            @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾\^&＆»＜<／/\\＼～〜､＿„〟]+");
                            if (matcol.Count > 0 && matcol[matcol.Count - 1].Index + matcol[matcol.Count - 1].Length == myStr.Length)
                            {
                                prnMemoStrs[prnMemoStrs.Count - 1].str = myStr.Remove(matcol[matcol.Count - 1].Index);
                                memoStrs.Insert(i, new MyString(matcol[matcol.Count - 1].Value, prnMemoStrs[prnMemoStrs.Count - 1].font,
                                    prnMemoStrs[prnMemoStrs.Count - 1].color, prnMemoStrs[prnMemoStrs.Count - 1].lever, prnMemoStrs[prnMemoStrs.Count - 1].flag));
                            }
                        }
                    }
                    // Wrap break for note lines, again in the body font.
                    prnMemoStrs.Add(new MyString("\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0));

                    myStr_Width = prn_width;
                    lastInt = false;
                    if (i == memoStrs.Count) { break; }
                }

                // Page breaks among notes pass through with their own colour but in the body font.
                if (memoStrs[i].str == softSplitPageFlag || memoStrs[i].str == hardSplitPageFlag)
                {
                    prnMemoStrs.Add(new MyString(memoStrs[i].str, MainFrm.Cw.Prn_text_Fnt, memoStrs[i].color, "A", 0));
                    myStr_Width = prn_width;
                }
                else if (memoStrs[i].str == "\r\n" || memoStrs[i].str == "\n")
                {
                    // A note line break is added only after other content, so note output never
                    // starts with a line break or holds two in a row.
                    if (prnMemoStrs.Count > 0 && prnMemoStrs[prnMemoStrs.Count - 1].str != "\n"
                        && prnMemoStrs[prnMemoStrs.Count - 1].str != "\r\n")
                    {
                        prnMemoStrs.Add(new MyString(memoStrs[i].str, MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0));
                    }
                    myStr_Width = prn_width;
                }
                else if (memoStrs[i].str.Trim() == "")
                {
                    // Whitespace right after a wrap break is dropped, as in the body.
                    if (prnMemoStrs.Count > 0 && prnMemoStrs[prnMemoStrs.Count - 1].str != "\n")
                    {
                        // Whitespace in notes uses the body Chr_Width, not a width from the note
                        // font.
                        mintotal = memoStrs[i].str.Length * Chr_Width + memoStrs[i].str.Length * MainFrm.Cw.Prn_WordSpace;
                        if (mintotal < myStr_Width)
                        {
                            prnMemoStrs.Add(new MyString(memoStrs[i].str, memoStrs[i].font, memoStrs[i].color, memoStrs[i].lever, memoStrs[i].flag));

                            myStr_Width -= mintotal;
                        }
                        else
                        {
                            //判断下一个是否是行末标点

                            int UU = i;
                            if (UU + 1 < memoStrs.Count)
                            {
                                if (memoStrs[UU].str.Trim() != "")
                                {
                                    if (Regex.IsMatch(memoStrs[UU].str, @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+"))
                                    {
                                        matcol = Regex.Matches(memoStrs[UU].str, @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+");

                                        if (matcol.Count > 0 && matcol[0].Index == 0 && matcol[0].Length < 3)
                                        {
                                            // Two closing punctuation characters are always kept
                                            // on the line. A single one is kept only when the
                                            // character after it is not a Latin, Greek or Cyrillic
                                            // letter or a digit.
                                            if (matcol[0].Length > 1)
                                            {
                                                prnMemoStrs.Add(new MyString(matcol[0].Value, memoStrs[UU].font,
                                                    memoStrs[UU].color, memoStrs[UU].lever, memoStrs[UU].flag));
                                                memoStrs[UU].str = memoStrs[UU].str.Remove(0, matcol[0].Length);

                                                prnMemoStrs.Add(new MyString("\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0));
                                                i = UU;
                                                myStr_Width = prn_width;
                                            }
                                            else
                                            {
                                                // Looks at the first character after the
                                                // punctuation; when nothing follows it, the
                                                // punctuation is not kept on the line.
                                                if (memoStrs[UU].str.Remove(0, matcol[0].Length).Length > 0 && !Regex.IsMatch(memoStrs[UU].str.Remove(0, matcol[0].Length).Substring(0, 1), @"[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+")
                                                    && !Regex.IsMatch(memoStrs[UU].str.Remove(0, matcol[0].Length).Substring(0, 1), "[0-9]"))
                                                {
                                                    prnMemoStrs.Add(new MyString(matcol[0].Value, memoStrs[UU].font,
                                                       memoStrs[UU].color, memoStrs[UU].lever, memoStrs[UU].flag));
                                                    memoStrs[UU].str = memoStrs[UU].str.Remove(0, matcol[0].Length);

                                                    prnMemoStrs.Add(new MyString("\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0));
                                                    i = UU;
                                                    myStr_Width = prn_width;
                                                }
                                                else
                                                {
                                                    prnMemoStrs.Add(new MyString("\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0));
                                                    myStr_Width = prn_width;
                                                }
                                            }

                                        }
                                    }
                                    else
                                    {
                                        prnMemoStrs.Add(new MyString("\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0));
                                        myStr_Width = prn_width;
                                    }
                                }
                            }
                        }
                    }
                    else if (prnMemoStrs.Count == 0)
                    {
                        // Whitespace as the first note output is kept and priced per character.
                        mintotal = memoStrs[i].str.Length * Chr_Width + memoStrs[i].str.Length * MainFrm.Cw.Prn_WordSpace;
                        prnMemoStrs.Add(new MyString(memoStrs[i].str, memoStrs[i].font, memoStrs[i].color, memoStrs[i].lever, memoStrs[i].flag));
                        myStr_Width -= mintotal;
                    }
                }
                else
                {
                    // Whole-run measure, as in the body pass.
                    StringInfo minfo = new StringInfo(memoStrs[i].str);
                    mintotal = gx.MeasureString(memoStrs[i].str, memoStrs[i].font, max, sf).Width / scale + minfo.LengthInTextElements * MainFrm.Cw.Prn_WordSpace;
                    if (mintotal <= myStr_Width)
                    {
                        prnMemoStrs.Add(new MyString(memoStrs[i].str, memoStrs[i].font, memoStrs[i].color, memoStrs[i].lever, memoStrs[i].flag));

                        myStr_Width -= mintotal;
                    }
                    else
                    {
                        #region
                        // myStr collects the fitting prefix and myStr1 receives the first unit
                        // that did not fit.
                        myStr = "";
                        myStr1 = "";
                        int line_Length = 0;
                        for (int j = 0; j < memoStrs[i].str.Length; j++)
                        {
                            if ((j + 1 < memoStrs[i].str.Length) && (char.IsHighSurrogate(memoStrs[i].str[j])
                                && (char.IsLowSurrogate(memoStrs[i].str[j + 1]))))
                            {
                                myStr += memoStrs[i].str.Substring(j, 2);
                                j++;
                                hasSoft = true;
                            }
                            else
                            {
                                myStr += memoStrs[i].str[j];
                                hasSoft = false;
                            }
                            // line_Length counts units, with a surrogate pair counting once.
                            line_Length++;
                            // Unlike the body text, each step re-measures the whole prefix. The
                            // value is truncated to int before it is compared.
                            mintotal = (int)(gx.MeasureString(myStr, memoStrs[i].font, max, sf).Width / scale + line_Length * MainFrm.Cw.Prn_WordSpace);

                            if (mintotal > myStr_Width)
                            {
                                if (hasSoft)
                                {
                                    // A surrogate pair is moved whole.
                                    myStr1 = myStr.Substring(myStr.Length - 2);
                                    myStr = myStr.Remove(myStr.Length - 2);
                                }
                                else
                                {
                                    myStr1 = myStr.Substring(myStr.Length - 1);
                                    myStr = myStr.Remove(myStr.Length - 1);
                                }
                                break;
                            }
                        }

                        if (myStr.Length > 0)
                        {
                            #region
                            //判断前一个是否换行
                            if (prnMemoStrs.Count > 0)
                            {
                                // Same line-start test as in the body, without the spacer and
                                // picture checks.
                                if (prnMemoStrs[prnMemoStrs.Count - 1].str == "\n"
                                        || prnMemoStrs[prnMemoStrs.Count - 1].str == "\r\n"
                                        || prnMemoStrs[prnMemoStrs.Count - 1].str == softSplitPageFlag
                                        || prnMemoStrs[prnMemoStrs.Count - 1].str == hardSplitPageFlag
                                    )
                                {
                                    tipFlag = true;
                                }
                                else if (prnMemoStrs.Count == 1 && prnMemoStrs[prnMemoStrs.Count - 1].str.Trim() == "")//如果只有一个空格
                                {
                                    tipFlag = true;
                                }
                                else
                                {
                                    if (prnMemoStrs.Count > 1)
                                    {
                                        if (prnMemoStrs[prnMemoStrs.Count - 1].str.Trim() == "") //如果当前一个不是换行，而前一个是空格
                                        {
                                            //则判断前前是个是否为换行
                                            if (prnMemoStrs[prnMemoStrs.Count - 2].str == "\n" || prnMemoStrs[prnMemoStrs.Count - 2].str == "\r\n"
                                            || prnMemoStrs[prnMemoStrs.Count - 2].str == softSplitPageFlag
                                                        || prnMemoStrs[prnMemoStrs.Count - 2].str == hardSplitPageFlag)
                                            {
                                                tipFlag = true;
                                            }
                                            else { tipFlag = false; }

                                        }
                                        else { tipFlag = false; }
                                    }
                                    else { tipFlag = false; }

                                }
                            }
                            else
                            {
                                tipFlag = true;
                            }

                            string resuss;
                            resuss = myStr;
                            // Note text goes through the same line splitter as body runs.
                            myStr = Cw_SplitLine.AddStrToLine(tipFlag, memoStrs[i].str, myStr, myStr1);
                            if (myStr == "" && tipFlag) { myStr = resuss; }
                            if (!string.IsNullOrEmpty(myStr))
                            {
                                // The consumed prefix is removed from the note run.
                                memoStrs[i].str = memoStrs[i].str.Remove(0, myStr.Length);
                                prnMemoStrs.Add(new MyString(myStr, memoStrs[i].font, memoStrs[i].color, memoStrs[i].lever, memoStrs[i].flag));
                                lastInt = true;
                            }

                            if (memoStrs[i].str != "")
                            {
                                if (myStr == "")
                                {
                                    lastInt = true;
                                }
                            }
                            else
                            {
                                // A fully placed run is removed; the i-- below then leaves the
                                // index on the run that followed it.
                                memoStrs.RemoveAt(i);
                                lastInt = true;
                            }
                            #endregion
                        }
                        else
                        {
                            lastInt = true;
                        }

                        // Revisits i, so the rest of the run goes on the next line.
                        i--;
                        #endregion
                    }

                }
            }
            // Note output always ends with a line break, so inserted notes do not run into the
            // following text.
            if (memoStrs.Count > 0)
            {
                // Added only when the last input run is not already a line break.
                if (memoStrs[memoStrs.Count - 1].str != "\r\n")
                {
                    prnMemoStrs.Add(new MyString("\r\n", MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color, "A", 0));
                }
            }
            #endregion

            // The leading spacers are added only with blank-line clearing on; prnStrs[0] is read,
            // so the output must not be empty here.
            if (cb_ClearLine.Checked)
            {
                // Two spacer lines go in front when the output starts with a heading.
                if (ConvertLeverToInt(prnStrs[0].lever) < 10)
                {

                    prnStrs.Insert(0, new MyString(spaceLineFlag, MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color,
                        "A", 0));
                    prnStrs.Insert(0, new MyString(spaceLineFlag, MainFrm.Cw.Prn_text_Fnt, MainFrm.Cw.Prn_text_Fnt_Color,
                        "A", 0));
                }
            }

            #region 删除前面为孤字的换行
            // Removes a whitespace run just before a wrap line break, unless that whitespace is
            // the only thing on its line. Walking backwards keeps the indexes stable.
            for (int i = prnStrs.Count - 1; i >= 0; i--)
            {
                // i > 1 guards the look-back to i - 2.
                if (i > 1 && prnStrs[i].str == "\n" && prnStrs[i - 1].str.Trim() == "")
                {
                    if ((prnStrs[i - 2].str != spaceLineFlag && prnStrs[i - 2].str != "\n" && prnStrs[i - 2].str != "\r\n"
                            && prnStrs[i - 2].str != softSplitPageFlag && prnStrs[i - 2].str != hardSplitPageFlag
                        && !prnStrs[i - 2].str.StartsWith("【打印图片】/9j/")))
                    {
                        // RemoveAt(i - 1) shifts the break down to i - 1, and i-- moves with it.
                        prnStrs.RemoveAt(i - 1); i--;
                    }
                }

            }

            // Same cleanup for the note output, without the spacer and picture checks.
            for (int i = prnMemoStrs.Count - 1; i >= 0; i--)
            {
                if (i > 1 && prnMemoStrs[i].str == "\n" && prnMemoStrs[i - 1].str.Trim() == "")
                {
                    if ((prnMemoStrs[i - 2].str != "\n" && prnMemoStrs[i - 2].str != "\r\n"
                            && prnMemoStrs[i - 2].str != softSplitPageFlag && prnMemoStrs[i - 2].str != hardSplitPageFlag))
                    {
                        prnMemoStrs.RemoveAt(i - 1); i--;
                    }
                }

            }
            #endregion


            // Leading line breaks become spacer lines, so the pagination counts their height.
            if (prnStrs.Count > 0 && prnStrs[0].str == "\n")
            {
                // Only the line breaks at the very start are converted; the loop stops at the
                // first other item.
                prnStrs[0].str = spaceLineFlag;

                for (int i = 1; i < prnStrs.Count; i++)
                {
                    if (prnStrs[i].str != "\n")
                    {
                        break;
                    }
                    prnStrs[i].str = spaceLineFlag;
                }
            }



            #region 创建分页基础
            // A face page is numbered 0, so numbering of the body starts at 1 on the page after
            // it.
            if (printFacePage)
            {
                pageNumber = 0;
            }
            else
            {
                pageNumber = 1;
            }

            float lineTop;
            // Height of one body-font line, measured on "字" and scaled.
            lineTop = gx.MeasureString("字", MainFrm.Cw.Prn_text_Fnt, max, sf).Height / scale;
            float lineOffset;
            // Extra space between lines is the line height times (Prn_LineHeight - 1). For
            // example, 20 × (1.5 - 1) = 10.
            lineOffset = gx.MeasureString("字", MainFrm.Cw.Prn_text_Fnt, max, sf).Height * (MainFrm.Cw.Prn_LineHeight - 1) / scale;

            float memo_lineTop;
            // Note line height and spacing are measured the same way from the note font.
            memo_lineTop = gx.MeasureString("字", MainFrm.Cw.Prn_Memo_Fnt, max, sf).Height / scale;
            float memo_lineOffset;
            memo_lineOffset = gx.MeasureString("字", MainFrm.Cw.Prn_Memo_Fnt, max, sf).Height * (MainFrm.Cw.Prn_LineHeight - 1) / scale;

            float Top_Height;
            float Line_Height;
            float memo_Lines_Height;
            float memo_Line_Height;
            float Pic_Line_Height;

            // Top_Height is the height used on the current page, Line_Height the tallest font on
            // the current line, memo_Lines_Height the space held for notes and Pic_Line_Height the
            // height of queued pictures.
            Top_Height = 0;
            Line_Height = 0;
            memo_Lines_Height = 0;
            memo_Line_Height = 0;
            Pic_Line_Height = 0;

            firstIsMemo = false;

            // A final soft break closes the last page through the same code path as every other
            // page.
            if (prnStrs[prnStrs.Count - 1].str != softSplitPageFlag && prnStrs[prnStrs.Count - 1].str != hardSplitPageFlag)
            {
                prnStrs.Add(new MyString(softSplitPageFlag));
            }

            #endregion

            // Pagination pass: prnStrs is walked once, with pictures, notes and breaks inserted in
            // place, so i is moved past each insertion.
            for (int i = 0; i < prnStrs.Count; i++)
            {
                // The note line height is non-zero only in the layout with notes at page bottom
                // and while notes are waiting to be placed.
                if (rb_MemoCurr.Checked && prnLessMemoStrs.Count > 0)
                {
                    memo_Line_Height = memo_lineTop + memo_lineOffset;
                }
                else
                {
                    memo_Line_Height = 0;
                    // Without pending notes no space is held for them.
                    memo_Lines_Height = 0;
                }

                #region 判断软换页
                if (prnStrs[i].str == "\n" || prnStrs[i].str == "\r\n")
                {
                    // A line break with nothing measured on its line adds no height.
                    if (Line_Height > 0)
                    {
                        #region 修复不能计入最后大纲注Bug
                        // A line that follows a note run takes the note font's line height, not
                        // the tallest height measured on it.
                        if (i == 0 || (i > 0 && !prnStrs[i - 1].lever.StartsWith("X")
                            && prnStrs[i - 1].lever != "Y"))
                        {
                            // A line's height is the tallest font on it plus the line spacing.
                            Top_Height += Line_Height + lineOffset;
                        }
                        else
                        {
                            Top_Height += memo_lineTop + memo_lineOffset;
                        }

                        // CreatePrintPage can insert page breaks and move i, so i is passed by
                        // reference.
                        CreatePrintPage(lineTop, lineOffset, memo_Line_Height, ref Top_Height, ref Line_Height,
                            ref memo_Lines_Height, ref memo_Line_Height,
                            ref Pic_Line_Height, ref i);

                        // The next line starts unmeasured.
                        Line_Height = 0;
                        #endregion
                    }
                }
                else if (prnStrs[i].str == spaceLineFlag)
                {
                    #region 修复不能计入最后大纲注Bug
                    if (i == 0 || (i > 0 && !prnStrs[i - 1].lever.StartsWith("X")
                        && prnStrs[i - 1].lever != "Y"))
                    {
                        // A spacer adds one body line of height.
                        Top_Height += lineTop + lineOffset;
                    }
                    else
                    {
                        Top_Height += memo_lineTop + memo_lineOffset;
                    }

                    CreatePrintPage(lineTop, lineOffset, memo_Line_Height, ref Top_Height, ref Line_Height,
                        ref memo_Lines_Height, ref memo_Line_Height,
                        ref Pic_Line_Height, ref i);
                    Line_Height = 0;
                    #endregion
                }
                #endregion

                #region 判断硬换页
                else
                {
                    // At a soft break, pictures queued on this page are placed first. A picture
                    // that still fits goes on this page. Otherwise the pending notes are placed,
                    // the page is closed, and the picture opens the next page.
                    if (prnStrs[i].str == softSplitPageFlag && i > 0)
                    {
                        // A soft break is handled here only after a line break or spacer;
                        // otherwise it goes on to the hard break test and the measuring below.
                        if (prnStrs[i - 1].str == "\n" || prnStrs[i - 1].str == "\r\n"
                            || prnStrs[i - 1].str == spaceLineFlag)
                        {
                            //先加入图片
                            if (picList.Count > 0)
                            {
                                // j-- after each RemoveAt keeps the loop on the next queued
                                // picture.
                                for (int j = 0; j < picList.Count; j++)
                                {

                                    // cp is read right after this call for the height, stream and
                                    // index of the picture to place.
                                    CalePictureHeight();

                                    // A picture is placed on this page when its height fits in
                                    // what is left.
                                    if (Top_Height + cp.Pic_Height <= prn_Height)
                                    {
                                        // The picture item carries the current page number and
                                        // goes before the break.
                                        prnStrs.Insert(i, new MyString("【打印图片】" + cp.Pic_Stream, pageNumber));
                                        i++;
                                        // The page grows by the picture plus one line spacing, and
                                        // the queued height shrinks by the same amount.
                                        Top_Height += cp.Pic_Height + lineOffset;
                                        Pic_Line_Height -= cp.Pic_Height + lineOffset;
                                        picList.RemoveAt(j);
                                        // Pic_Index is set by CalePictureHeight. The picture is
                                        // removed from both lists so it is placed only once.
                                        prn_Picture.RemoveAt(cp.Pic_Index);
                                        j--;
                                    }
                                    else
                                    {
                                        //先加入批注
                                        if (prnLessMemoStrs.Count > 0)
                                        {
                                            // Notes are started only if the separator line and at
                                            // least one note line still fit.
                                            if (Top_Height + memo_Line_Height * 2 - lineOffset <= prn_Height)
                                            {
                                                // The separator is a note run in the note font with
                                                // memoFlag.
                                                prnStrs.Insert(i, new MyString(memoSplit, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag));
                                                i++;
                                                prnStrs.Insert(i, new MyString("\r\n", pageNumber));
                                                i++;
                                                // The separator line is counted as one note line.
                                                Top_Height += memo_Line_Height;
                                                for (int jj = 0; jj < prnLessMemoStrs.Count; jj++)
                                                {
                                                    // Queued note runs move into prnStrs one by one, and
                                                    // only line breaks add height.
                                                    prnStrs.Insert(i, prnLessMemoStrs[jj]);
                                                    i++;
                                                    if (prnLessMemoStrs[jj].str == "\n" || prnLessMemoStrs[jj].str == "\r\n")
                                                    {
                                                        Top_Height += memo_Line_Height;
                                                        memo_Lines_Height -= memo_Line_Height;
                                                    }
                                                    prnLessMemoStrs.RemoveAt(jj);
                                                    jj--;
                                                    // Stops placing notes when the next note line would
                                                    // not fit. A line break left at the head of the
                                                    // queue is consumed, so the next page does not start
                                                    // with a blank note line.
                                                    if (Top_Height + memo_Line_Height - lineOffset >= prn_Height)
                                                    {
                                                        if (prnLessMemoStrs.Count > 0)
                                                        {
                                                            if (prnLessMemoStrs[0].str == "\n" || prnLessMemoStrs[0].str == "\r\n")
                                                            {
                                                                Top_Height += memo_Line_Height;
                                                                prnLessMemoStrs.RemoveAt(0);

                                                            }
                                                        }
                                                        break;

                                                    }
                                                }
                                            }
                                        }
                                        // The page is closed with a soft break before the picture
                                        // that did not fit.
                                        prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                                        //添加换页前后的空白行处理
                                        ClearMoreSpaceLine(ref i);
                                        // Steps past the inserted break, so the picture goes after
                                        // it.
                                        i++;

                                        //确定多于范围
                                        if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                        {
                                            // With prn_Height 1000, Top_Height 990, lineTop 20 and
                                            // lineOffset 10, the gap of 10 is within 30, so
                                            // CalcLineSpace gets 990 - 10 - 1000 = -20.
                                            CalcLineSpace(Top_Height - lineOffset - prn_Height, i);
                                        }
                                        // ClearSpacePage runs for every closed page.
                                        ClearSpacePage(i);

                                        //添加图片
                                        pageNumber++;
                                        // The picture opens the new page, so the counters restart
                                        // from zero before its height is added.
                                        Top_Height = 0;
                                        Line_Height = 0;
                                        // Inserted with the new page number.
                                        prnStrs.Insert(i, new MyString("【打印图片】" + cp.Pic_Stream, pageNumber));
                                        i++;
                                        Top_Height += cp.Pic_Height + lineOffset;
                                        Pic_Line_Height -= cp.Pic_Height + lineOffset;
                                        picList.RemoveAt(j);
                                        prn_Picture.RemoveAt(cp.Pic_Index);
                                        j--;
                                    }


                                }

                                // Notes still pending after the pictures are placed before the
                                // break, if two note lines fit.
                                if (prnLessMemoStrs.Count > 0)
                                {
                                    if (Top_Height + memo_Line_Height * 2 - lineOffset <= prn_Height)
                                    {
                                        prnStrs.Insert(i, new MyString(memoSplit, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag));
                                        i++;
                                        prnStrs.Insert(i, new MyString("\r\n", pageNumber));
                                        i++;
                                        Top_Height += memo_Line_Height;
                                        for (int j = 0; j < prnLessMemoStrs.Count; j++)
                                        {
                                            prnStrs.Insert(i, prnLessMemoStrs[j]);
                                            i++;
                                            if (prnLessMemoStrs[j].str == "\n" || prnLessMemoStrs[j].str == "\r\n")
                                            {
                                                Top_Height += memo_Line_Height;
                                                memo_Lines_Height -= memo_Line_Height;
                                            }
                                            prnLessMemoStrs.RemoveAt(j);
                                            j--;
                                            if (Top_Height + memo_Line_Height - lineOffset >= prn_Height)
                                            {
                                                if (prnLessMemoStrs.Count > 0)
                                                {
                                                    if (prnLessMemoStrs[0].str == "\n" || prnLessMemoStrs[0].str == "\r\n")
                                                    {
                                                        Top_Height += memo_Line_Height;
                                                        prnLessMemoStrs.RemoveAt(0);

                                                    }
                                                }
                                                // The item at i gets the number of the page being
                                                // closed.
                                                prnStrs[i].pageNumber = pageNumber;

                                                // Here CalcLineSpace runs without the closeness
                                                // check used elsewhere.
                                                CalcLineSpace(Top_Height - lineOffset - prn_Height, i);//确定多于范围
                                                ClearSpacePage(i);

                                                pageNumber++;
                                                Top_Height = 0;
                                                Line_Height = 0;
                                                break;

                                            }
                                        }
                                        // Top_Height is 0 here only if the note loop already
                                        // closed the page.
                                        if (Top_Height != 0)
                                        {

                                            // The page is closed at the existing soft break.
                                            prnStrs[i].pageNumber = pageNumber;
                                            if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                            {
                                                CalcLineSpace(Top_Height - lineOffset - prn_Height, i);//确定多于范围
                                            }
                                            ClearSpacePage(i);
                                            pageNumber++;
                                            Top_Height = 0;
                                            Line_Height = 0;
                                        }
                                    }
                                }

                                else
                                {
                                    // No notes waiting: the soft break simply closes the page with
                                    // its number.
                                    prnStrs[i].pageNumber = pageNumber;
                                    if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                    {
                                        CalcLineSpace(Top_Height - lineOffset - prn_Height, i);
                                    }
                                    ClearSpacePage(i);
                                    pageNumber++;
                                    Top_Height = 0;
                                    Line_Height = 0;
                                }
                            }
                            else
                            {
                                // Same note placement when no pictures are queued.
                                if (prnLessMemoStrs.Count > 0)
                                {
                                    if (Top_Height + memo_Line_Height * 2 - lineOffset <= prn_Height)
                                    {
                                        prnStrs.Insert(i, new MyString(memoSplit, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag));
                                        i++;
                                        prnStrs.Insert(i, new MyString("\r\n", pageNumber));
                                        i++;
                                        Top_Height += memo_Line_Height;
                                        for (int j = 0; j < prnLessMemoStrs.Count; j++)
                                        {
                                            prnStrs.Insert(i, prnLessMemoStrs[j]);
                                            i++;
                                            if (prnLessMemoStrs[j].str == "\n" || prnLessMemoStrs[j].str == "\r\n")
                                            {
                                                Top_Height += memo_Line_Height;
                                                memo_Lines_Height -= memo_Line_Height;
                                            }
                                            prnLessMemoStrs.RemoveAt(j);
                                            j--;
                                            // When the queue is empty after a move, the page is
                                            // closed at once.
                                            if (prnLessMemoStrs.Count > 0)
                                            {
                                                if (Top_Height + memo_Line_Height - lineOffset >= prn_Height)
                                                {
                                                    if (prnLessMemoStrs.Count > 0)
                                                    {
                                                        if (prnLessMemoStrs[0].str == "\n" || prnLessMemoStrs[0].str == "\r\n")
                                                        {
                                                            Top_Height += memo_Line_Height;
                                                            prnLessMemoStrs.RemoveAt(0);

                                                        }
                                                    }
                                                    prnStrs[i].pageNumber = pageNumber;

                                                    if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                                    {
                                                        CalcLineSpace(Top_Height - lineOffset - prn_Height, i);//确定多于范围
                                                    }

                                                    ClearSpacePage(i);
                                                    pageNumber++;
                                                    Top_Height = 0;
                                                    Line_Height = 0;
                                                    break;

                                                }
                                            }
                                            else
                                            {
                                                // All notes placed: the page closes at this break.
                                                prnStrs[i].pageNumber = pageNumber;
                                                if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                                {
                                                    CalcLineSpace(Top_Height - lineOffset - prn_Height, i);//确定多于范围
                                                }

                                                ClearSpacePage(i);
                                                pageNumber++;
                                                Top_Height = 0;
                                                Line_Height = 0;
                                            }
                                        }
                                        if (Top_Height != 0)
                                        {

                                            prnStrs[i].pageNumber = pageNumber;
                                            if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                            {
                                                CalcLineSpace(Top_Height - lineOffset - prn_Height, i);//确定多于范围
                                            }
                                            ClearSpacePage(i);
                                            pageNumber++;
                                            Top_Height = 0;
                                            Line_Height = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    prnStrs[i].pageNumber = pageNumber;
                                    if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                    {
                                        CalcLineSpace(Top_Height - lineOffset - prn_Height, i);
                                    }
                                    ClearSpacePage(i);
                                    pageNumber++;
                                    Top_Height = 0;
                                    Line_Height = 0;
                                }
                            }


                            // continue skips the measuring below for the break item.
                            Line_Height = 0;
                            continue;
                        }
                    }

                    // A hard break closes the page the same way. It is also accepted right after a
                    // picture, and notes that do not fit first start a fresh page instead of being
                    // cut off.
                    if (prnStrs[i].str == hardSplitPageFlag && i > 0)
                    {
                        // A hard break also counts right after a picture item.
                        if (prnStrs[i - 1].str == "\n" || prnStrs[i - 1].str == "\r\n"
                            || prnStrs[i - 1].str == spaceLineFlag
                            || prnStrs[i - 1].str.StartsWith("【打印图片】/9j/"))
                        {

                            //先加入图片
                            if (picList.Count > 0)
                            {
                                // Pictures are placed as at a soft break.
                                for (int j = 0; j < picList.Count; j++)
                                {

                                    CalePictureHeight();

                                    if (Top_Height + cp.Pic_Height <= prn_Height)
                                    {
                                        prnStrs.Insert(i, new MyString("【打印图片】" + cp.Pic_Stream, pageNumber));
                                        i++;
                                        Top_Height += cp.Pic_Height + lineOffset;
                                        Pic_Line_Height -= cp.Pic_Height + lineOffset;
                                        picList.RemoveAt(j);
                                        prn_Picture.RemoveAt(cp.Pic_Index);
                                        j--;
                                    }
                                    else
                                    {
                                        //先加入批注
                                        if (prnLessMemoStrs.Count > 0)
                                        {
                                            if (Top_Height + memo_Line_Height * 2 - lineOffset <= prn_Height)
                                            {
                                                prnStrs.Insert(i, new MyString(memoSplit, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag));
                                                i++;
                                                prnStrs.Insert(i, new MyString("\r\n", pageNumber));
                                                i++;
                                                Top_Height += memo_Line_Height;
                                                for (int jj = 0; jj < prnLessMemoStrs.Count; jj++)
                                                {
                                                    prnStrs.Insert(i, prnLessMemoStrs[jj]);
                                                    i++;
                                                    if (prnLessMemoStrs[jj].str == "\n" || prnLessMemoStrs[jj].str == "\r\n")
                                                    {
                                                        Top_Height += memo_Line_Height;
                                                        memo_Lines_Height -= memo_Line_Height;
                                                    }
                                                    prnLessMemoStrs.RemoveAt(jj);
                                                    jj--;
                                                    if (Top_Height + memo_Line_Height - lineOffset >= prn_Height)
                                                    {
                                                        if (prnLessMemoStrs.Count > 0)
                                                        {
                                                            if (prnLessMemoStrs[0].str == "\n" || prnLessMemoStrs[0].str == "\r\n")
                                                            {
                                                                Top_Height += memo_Line_Height;
                                                                prnLessMemoStrs.RemoveAt(0);

                                                            }
                                                        }
                                                        break;

                                                    }
                                                }
                                            }
                                        }
                                        // A soft break closes the page before the picture, even
                                        // here at a hard break.
                                        prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                                        //添加换页前后的空白行处理
                                        ClearMoreSpaceLine(ref i);
                                        i++;

                                        if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                        {
                                            CalcLineSpace(Top_Height - lineOffset - prn_Height, i);
                                        }

                                        ClearSpacePage(i);
                                        //添加图片
                                        pageNumber++;
                                        Top_Height = 0;
                                        Line_Height = 0;
                                        prnStrs.Insert(i, new MyString("【打印图片】" + cp.Pic_Stream, pageNumber));
                                        i++;
                                        Top_Height += cp.Pic_Height + lineOffset;
                                        Pic_Line_Height -= cp.Pic_Height + lineOffset;
                                        picList.RemoveAt(j);
                                        prn_Picture.RemoveAt(cp.Pic_Index);
                                        j--;
                                    }

                                }

                                // At a hard break the notes are always placed, after starting a
                                // new page first if two note lines do not fit.
                                if (prnLessMemoStrs.Count > 0)
                                {
                                    if (Top_Height + memo_Line_Height * 2 - lineOffset > prn_Height)
                                    {
                                        // Closes the current page so the notes start on a fresh
                                        // one.
                                        prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                                        //添加换页前后的空白行处理
                                        ClearMoreSpaceLine(ref i);
                                        i++;

                                        if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                        {
                                            CalcLineSpace(Top_Height - lineOffset - prn_Height, i);
                                        }

                                        ClearSpacePage(i);
                                        pageNumber++;
                                        Top_Height = 0;
                                        Line_Height = 0;
                                    }

                                    // Separator and line break open the note block.
                                    prnStrs.Insert(i, new MyString(memoSplit, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag));
                                    i++;
                                    prnStrs.Insert(i, new MyString("\r\n", pageNumber));
                                    i++;
                                    Top_Height += memo_Line_Height;
                                    for (int j = 0; j < prnLessMemoStrs.Count; j++)
                                    {
                                        prnStrs.Insert(i, prnLessMemoStrs[j]);
                                        i++;
                                        if (prnLessMemoStrs[j].str == "\n" || prnLessMemoStrs[j].str == "\r\n")
                                        {
                                            Top_Height += memo_Line_Height;
                                            memo_Lines_Height -= memo_Line_Height;
                                        }
                                        prnLessMemoStrs.RemoveAt(j);
                                        j--;
                                        // When the next note line would not fit, the page closes
                                        // and the notes continue on the next page.
                                        if (Top_Height + memo_Line_Height - lineOffset >= prn_Height)
                                        {
                                            if (prnLessMemoStrs.Count > 0)
                                            {
                                                if (prnLessMemoStrs[0].str == "\n" || prnLessMemoStrs[0].str == "\r\n")
                                                {
                                                    Top_Height += memo_Line_Height;
                                                    prnLessMemoStrs.RemoveAt(0);

                                                }
                                            }

                                            // The inserted soft break closes the page inside the
                                            // note block.
                                            prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                                            //添加换页前后的空白行处理
                                            ClearMoreSpaceLine(ref i);
                                            i++;

                                            prnStrs[i].pageNumber = pageNumber;

                                            CalcLineSpace(Top_Height - lineOffset - prn_Height, i);//确定多于范围
                                            ClearSpacePage(i);
                                            pageNumber++;
                                            Top_Height = 0;
                                            Line_Height = 0;

                                            // Notes continued on a new page start again with their
                                            // own separator.
                                            prnStrs.Insert(i, new MyString(memoSplit, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag));
                                            i++;
                                            prnStrs.Insert(i, new MyString("\r\n", pageNumber));
                                            i++;

                                        }
                                    }
                                    if (Top_Height != 0)
                                    {

                                        // Closes the page at the hard break after the notes.
                                        prnStrs[i].pageNumber = pageNumber;
                                        if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                        {
                                            CalcLineSpace(Top_Height - lineOffset - prn_Height, i);//确定多于范围
                                        }
                                        ClearSpacePage(i);
                                        pageNumber++;
                                        Top_Height = 0;
                                        Line_Height = 0;
                                    }
                                }
                                else
                                {
                                    prnStrs[i].pageNumber = pageNumber;
                                    if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                    {
                                        CalcLineSpace(Top_Height - lineOffset - prn_Height, i);
                                    }
                                    ClearSpacePage(i);
                                    pageNumber++;
                                    Top_Height = 0;
                                    Line_Height = 0;
                                }

                            }
                            else
                            {
                                // Without pictures the same note rule applies.
                                if (prnLessMemoStrs.Count > 0)
                                {
                                    if (Top_Height + memo_Line_Height * 2 - lineOffset > prn_Height)
                                    {
                                        prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                                        //添加换页前后的空白行处理
                                        ClearMoreSpaceLine(ref i);
                                        i++;

                                        if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                        {
                                            CalcLineSpace(Top_Height - lineOffset - prn_Height, i);
                                        }

                                        ClearSpacePage(i);
                                        pageNumber++;
                                        Top_Height = 0;
                                        Line_Height = 0;
                                    }

                                    prnStrs.Insert(i, new MyString(memoSplit, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag));
                                    i++;
                                    prnStrs.Insert(i, new MyString("\r\n", pageNumber));
                                    i++;
                                    Top_Height += memo_Line_Height;
                                    for (int j = 0; j < prnLessMemoStrs.Count; j++)
                                    {
                                        prnStrs.Insert(i, prnLessMemoStrs[j]);
                                        i++;
                                        if (prnLessMemoStrs[j].str == "\n" || prnLessMemoStrs[j].str == "\r\n")
                                        {
                                            Top_Height += memo_Line_Height;
                                            memo_Lines_Height -= memo_Line_Height;
                                        }
                                        prnLessMemoStrs.RemoveAt(j);
                                        j--;
                                        // When the queue is empty, the page closes right away.
                                        if (prnLessMemoStrs.Count > 0)
                                        {
                                            if (Top_Height + memo_Line_Height - lineOffset >= prn_Height)
                                            {
                                                if (prnLessMemoStrs.Count > 0)
                                                {
                                                    if (prnLessMemoStrs[0].str == "\n" || prnLessMemoStrs[0].str == "\r\n")
                                                    {
                                                        Top_Height += memo_Line_Height;
                                                        prnLessMemoStrs.RemoveAt(0);

                                                    }
                                                }

                                                prnStrs.Insert(i, new MyString(softSplitPageFlag, pageNumber));
                                                //添加换页前后的空白行处理
                                                ClearMoreSpaceLine(ref i);
                                                i++;

                                                prnStrs[i].pageNumber = pageNumber;

                                                CalcLineSpace(Top_Height - lineOffset - prn_Height, i);//确定多于范围
                                                ClearSpacePage(i);
                                                pageNumber++;
                                                Top_Height = 0;
                                                Line_Height = 0;

                                                prnStrs.Insert(i, new MyString(memoSplit, MainFrm.Cw.Prn_Memo_Fnt, MainFrm.Cw.Prn_Memo_Fnt_Color, "X", memoFlag));
                                                i++;
                                                prnStrs.Insert(i, new MyString("\r\n", pageNumber));
                                                i++;

                                            }
                                        }
                                        else
                                        {
                                            prnStrs[i].pageNumber = pageNumber;
                                            if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                            {
                                                CalcLineSpace(Top_Height - lineOffset - prn_Height, i);//确定多于范围
                                            }
                                            ClearSpacePage(i);
                                            pageNumber++;
                                            Top_Height = 0;
                                            Line_Height = 0;
                                        }

                                    }
                                    if (Top_Height != 0)
                                    {

                                        prnStrs[i].pageNumber = pageNumber;
                                        if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                        {
                                            CalcLineSpace(Top_Height - lineOffset - prn_Height, i);//确定多于范围
                                        }
                                        ClearSpacePage(i);
                                        pageNumber++;
                                        Top_Height = 0;
                                        Line_Height = 0;
                                    }
                                }
                                else
                                {
                                    prnStrs[i].pageNumber = pageNumber;
                                    if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
                                    {
                                        CalcLineSpace(Top_Height - lineOffset - prn_Height, i);
                                    }
                                    ClearSpacePage(i);
                                    pageNumber++;
                                    Top_Height = 0;
                                    Line_Height = 0;
                                }
                            }

                            Line_Height = 0;
                            continue;
                        }
                    }

                    // Line_Height tracks the tallest font on the current line, measured with one
                    // full-width character.
                    if (Line_Height < gx.MeasureString("字", prnStrs[i].font, max, sf).Height / scale)
                    {
                        // Line_Height only rises within a line; the line break resets it.
                        Line_Height = gx.MeasureString("字", prnStrs[i].font, max, sf).Height / scale;
                    }

                    #region 添加图片
                    // Picture markers are queued to be placed at the next page break and are cut
                    // from the run. A run that becomes empty is removed.
                    matches = Regex.Matches(prnStrs[i].str, Regex.Escape(MainFrm.Cw.Prn_Pic_Before + MainFrm.Cw.Prn_Pic_Info) + @"\d+" +
                            Regex.Escape(MainFrm.Cw.Prn_Pic_Last));

                    // Picture markers are taken out only if pictures were registered; otherwise
                    // they stay in the run.
                    if (matches.Count > 0)
                    {
                        if (prn_Picture.Count > 0)
                        {
                            for (int j = 0; j < matches.Count; j++)
                            {
                                // Markers are queued in the order they appear on the line.
                                picList.Add(matches[j].Value);
                            }

                            // CalcPicHeight gets the whole queue and the line spacing, and its
                            // result is added to Pic_Line_Height.
                            Pic_Line_Height += CalcPicHeight(picList, lineOffset);


                            for (int c = matches.Count - 1; c >= 0; c--)
                            {
                                // Markers are cut from the end, so earlier indexes stay valid.
                                prnStrs[i].str = prnStrs[i].str.Remove(matches[c].Index, matches[c].Length);
                            }
                            if (prnStrs[i].str == "")
                            {
                                prnStrs.RemoveAt(i);
                                // i-- makes the loop look at the item that moved into i.
                                i--;
                            }
                        }
                    }
                    #endregion

                    #region 添加批注
                    // Note markers found on this line add the height of their notes to the space
                    // reserved for notes on the current page.
                    if (rb_MemoCurr.Checked && prnMemoStrs.Count > 0)
                    {
                        // Only in the page-bottom layout and only when note runs exist.
                        matches = Regex.Matches(prnStrs[i].str, Regex.Escape(MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info) + @"\d+" +
                            Regex.Escape(MainFrm.Cw.Prn_M_Last));

                        if (matches.Count > 0)
                        {
                            for (int j = 0; j < matches.Count; j++)
                            {
                                // Prefixed with "^" to match how notes start.
                                memoList.Add("^" + matches[j].Value);
                            }
                            memo_Line_Height = memo_lineTop + memo_lineOffset;
                            // memo_Lines_Height is replaced, not increased, by the height
                            // CalcMemoHeight gives for this line's notes.
                            memo_Lines_Height = CalcMemoHeight(memoList, memo_Line_Height);
                            // memoList is emptied, so the next line starts fresh.
                            memoList.Clear();
                        }
                    }
                    #endregion
                }
                #endregion

            }

            // The last page gets the same spacing adjustment as every other page.
            if (Math.Abs(Top_Height - prn_Height) <= lineTop + lineOffset)
            {
                CalcLineSpace(Top_Height - lineOffset - prn_Height, prnStrs.Count - 1);
            }

            // The closing break is removed, so its page number moves to the last real item.
            if (prnStrs.Count > 0)
            {
                if (prnStrs[prnStrs.Count - 1].str == softSplitPageFlag || prnStrs[prnStrs.Count - 1].str == hardSplitPageFlag)
                {
                    prnStrs.RemoveAt(prnStrs.Count - 1);
                    // pageNumber was already advanced for a following page, so the last item gets
                    // pageNumber - 1.
                    prnStrs[prnStrs.Count - 1].pageNumber = pageNumber - 1;
                }
                else
                {
                    prnStrs[prnStrs.Count - 1].pageNumber = pageNumber;
                }
            }

            // gx is no longer needed; the contents pass creates its own Graphics objects.
            gx.Dispose();
            pageNumber = 0;
            // Only some items carry a page number. Walking backwards, each unnumbered item takes
            // the number of the next numbered item after it.
            for (int i = prnStrs.Count - 1; i >= 0; i--)
            {
                // Numbers 0, 0, 3, 0, 4 become 3, 3, 3, 4, 4.
                if (prnStrs[i].pageNumber != 0)
                {
                    pageNumber = prnStrs[i].pageNumber;
                }
                else
                {
                    prnStrs[i].pageNumber = pageNumber;
                }
            }

            #region 处理目录
            if (cb_PrintList.Checked)
            {
                //文章是空行开头
                while (prnStrs[0].str == spaceLineFlag)
                {
                    prnStrs.RemoveAt(0);
                }

                //文章是一级大纲
                if (prnStrs[0].lever == "0" && printFacePage)
                {
                    faceList.Clear();
                    // The i--/i++ pair keeps i at 0, so each pass moves the current first item
                    // into faceList until the first page break.
                    for (int i = 0; i < prnStrs.Count; i--, i++)
                    {
                        if (prnStrs[i].str == softSplitPageFlag || prnStrs[i].str == hardSplitPageFlag)
                        {
                            // The end marker takes the place of the page break in faceList.
                            faceList.Add(new MyString("*EndOfPrintFacePage*"));
                            prnStrs.RemoveAt(i);
                            break;
                        }
                        faceList.Add(prnStrs[i]);
                        prnStrs.RemoveAt(i);
                    }
                    // CalcFacePageHeight gets the body line height and spacing and the note
                    // spacing.
                    CalcFacePageHeight(lineTop, lineOffset, memo_lineOffset);
                }
            }



            if (cb_PrintList.Checked)
            {
                // pagesList pairs each printed heading line with its page, for matching against
                // menulist.
                List<string> pagesList = new List<string>();
                myStr = "";
                tipFlag = false;
                int myLevI = 0;

                // Joins the runs of each output line. A line that holds any heading run (level
                // below 7) becomes a page list entry of the form "9" + level + text + "......" +
                // page.
                for (int i = 0; i < prnStrs.Count; i++)
                {
                    if (prnStrs[i].str != "\n" && prnStrs[i].str != "\r\n" &&
                        prnStrs[i].str != softSplitPageFlag && prnStrs[i].str != hardSplitPageFlag &&
                        prnStrs[i].str != spaceLineFlag && !prnStrs[i].str.StartsWith("【打印图片】/9j/"))
                    {
                        myStr += prnStrs[i].str;
                        // When a line holds several heading runs, the last one sets the level and
                        // the page.
                        if (ConvertLeverToInt(prnStrs[i].lever) < 7)
                        {
                            tipFlag = true;
                            myLevI = ConvertLeverToInt(prnStrs[i].lever);
                            pageNumber = prnStrs[i].pageNumber;
                        }
                    }
                    else
                    {   //处理标题内容
                        if (tipFlag)
                        {
                            // Note markers are removed from the entry text, as they were from
                            // menulist.
                            matches = Regex.Matches(myStr, Regex.Escape(MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info) + @"\d+" +
                            Regex.Escape(MainFrm.Cw.Prn_M_Last), RegexOptions.Multiline); //批注
                            for (int j = matches.Count - 1; j >= 0; j--)
                            {
                                myStr = myStr.Remove(matches[j].Index, matches[j].Length);
                            }

                            matches = Regex.Matches(myStr, pattern_Pic, RegexOptions.Multiline); //图片
                            for (int j = matches.Count - 1; j >= 0; j--)
                            {
                                myStr = myStr.Remove(matches[j].Index, matches[j].Length);
                            }

                            // A level 2 heading "Intro" on page 5 gives "92Intro......5".
                            pagesList.Add("9" + ConvertLeverToString(myLevI) + myStr + "......" + pageNumber.ToString());
                        }
                        myStr = "";
                        tipFlag = false;
                    }
                }

                #region 处理最后目录
                // The face page's level-0 title is not listed in the contents.
                if (printFacePage && menulist[0].StartsWith("90"))
                {
                    menulist.RemoveAt(0);
                }

                #endregion

                //去掉两边空格
                for (int i = 0; i < pagesList.Count; i++)
                {
                    // Only the text after the two-character prefix is trimmed, so the "9"+level
                    // prefix stays intact.
                    myStr = pagesList[i].Substring(2);
                    // charsToTrim decides which characters are trimmed from both ends of the text.
                    myStr = myStr.Trim(charsToTrim);
                    pagesList[i] = pagesList[i].Substring(0, 2) + myStr;
                }

                for (int i = 0; i < menulist.Count; i++)
                {
                    myStr = menulist[i].Substring(2);
                    myStr = myStr.Trim(charsToTrim);
                    menulist[i] = menulist[i].Substring(0, 2) + myStr;
                }
                // charpj counts the leading level-0 contents entries, and charpj1 is the first
                // page entry that is not level 0.
                int charpj = 0;

                for (int i = 0; i < menulist.Count; i++)
                {
                    if (!menulist[i].StartsWith("90"))
                    {
                        break;
                    }
                    charpj++;
                }
                int charpj1 = 0;

                for (int i = 0; i < pagesList.Count; i++)
                {
                    if (!pagesList[i].StartsWith("90"))
                    {
                        // charpj1 stays 0 when every page entry is level 0 or the list is empty.
                        charpj1 = i;
                        break;
                    }
                }
                // A heading wrapped over several printed lines produces several page entries. They
                // are consumed by prefix until the full text matches, and the page of the first
                // piece is the one kept.
                for (int i = charpj; i < menulist.Count; i++)
                {
                    // The "9" and level prefix is dropped before comparing.
                    myStr = menulist[i].Remove(0, 2);
                    pageNumber = -1;
                    for (int j = charpj1; j < pagesList.Count; j++)
                    {
                        // Cuts off the "......" and page tail.
                        myStr1 = pagesList[j].Remove(pagesList[j].LastIndexOf("......"));

                        // Entry "91Long heading text" against "91Long heading......3" and
                        // "91text......4": the first matches as a prefix, the page becomes 3 and
                        // myStr becomes "text"; the second matches fully, giving "91Long heading
                        // text......3".
                        if (myStr.StartsWith(myStr1.Remove(0, 2)))
                        {
                            if (pageNumber == -1)
                            {
                                // Six is the length of "......".
                                pageNumber = System.Convert.ToInt32(pagesList[j].Substring(pagesList[j].LastIndexOf("......") + 6));
                            }
                            if (myStr != myStr1.Remove(0, 2))
                            {
                                myStr = myStr.Remove(0, myStr1.Length - 2).Trim();
                                // j-- keeps j on the entry that moved into place.
                                pagesList.RemoveAt(j); j--;
                            }
                            else
                            {
                                menulist[i] = menulist[i] + "......" + pageNumber.ToString();
                                // Each page entry is used once, so a later heading with the same
                                // text finds its own line.
                                pagesList.RemoveAt(j);
                                break;
                            }
                        }
                    }
                }
                // Leading level-0 entries are removed from the contents list.
                for (int i = 0; i < menulist.Count; i++)
                {
                    if (!menulist[i].StartsWith("90"))
                    {
                        break;
                    }
                    else
                    {
                        menulist.Remove(menulist[i]);
                        i--;
                    }
                }

                //添加双页
                int jjh;
                // jjh is passed to MenuSplitLine; pageNumber is reused below to count the lines
                // produced for one entry.
                jjh = 0; pageNumber = 1;
                float dblprn_width;
                dblprn_width = prn_width;
                if (rb_Menu_Double.Checked)
                {
                    // In two-column mode each column is half the width minus prn_Inc.
                    dblprn_width = prn_width / 2 - prn_Inc;
                }

                // Below a usable width of 200 no contents are built, and a warning is shown.
                if (dblprn_width >= 200)
                {
                    // kxwide keeps the column width, since dblprn_width is recalculated per entry.
                    float kxwide = dblprn_width;
                    for (int i = 0; i < menulist.Count; i++)
                    {
                        // "S" marks entries that still need processing. Continuation lines
                        // inserted for wrapped entries lack it, so the loop does not process them
                        // again.
                        menulist[i] = "S" + menulist[i].ToString();
                    }

                    #region 按正常前后顺序调整标题
                    for (int i = 0; i < menulist.Count; i++)
                    {
                        try
                        {
                            // A Graphics object is made and disposed for each entry.
                            using (Graphics gxMenu = CreateGraphics())
                            {
                                if (menulist[i].StartsWith("S"))
                                {
                                    // menu_Offset starts at 0 for each entry and stays 0 without a
                                    // numbering match.
                                    menu_Offset = 0;
                                    Match match;
                                    // tipFlag marks the first line of the entry, which is laid out
                                    // without the hanging indent.
                                    tipFlag = true;
                                    // Removes the "S", leaving "9" plus level plus text.
                                    menulist[i] = menulist[i].ToString().Remove(0, 1);
                                    // A leading numbering pattern (Roman, Latin letters, digits,
                                    // Chinese numerals with section words, or stems and branches)
                                    // is measured into menu_Offset. Wrapped lines are indented by
                                    // it so they line up after the number.
                                    match = Regex.Match(menulist[i].Remove(0, 2), @"(\b[XxVvIi]+\b[\.·、:：\)）]{0,1} +)|((\b[A-HJ-UWYZa-hj-uwyz]\b){1}[\.·、:：\)）]{0,1} +)|([0-9]+[\.·、:：\)）]{0,1} +)|([一二三四五六七八九十百千万零壹贰叁肆伍拾陆柒捌玖拾佰仟萬]+[部分份篇编編章小节節回纲目幕折段单元课綱幕單課]*[\.·、:：\)）]{0,1} +)|([0-9]+[部分份篇编編章小节節回纲目幕折段单元课綱幕單課]*[\.·、:：\)）]{0,1} +)|([ⅠⅡⅢⅣⅤⅥⅦⅧⅨⅩⅪⅫⅰⅱⅲⅳⅴⅵⅶⅷⅸⅹ]+[部分份篇编編章小节節回纲目幕折段单元课綱幕單課]*[\.·、:：\)）]{0,1} +)|([A-Za-z]+[部分份篇编編章小节節回纲目幕折段单元课綱幕單課]+[\.·、:：\)）]{0,1} +)|([甲乙丙丁戊己庚辛壬癸子丑寅卯辰巳午未申酉戌亥]+[\.·、:：\)）]{0,1} +)");
                                    if (match.Success)
                                    {
                                        // The match runs on the text after the two-character
                                        // prefix, so Index + Length taken from position 2 covers
                                        // the number and its trailing spaces.
                                        myStr = menulist[i].Substring(2, match.Index + match.Length);
                                        switch (menulist[i].Substring(1, 1))
                                        {
                                            case "0": fnt = MainFrm.Cw.Prn_Menu_Title_Fnt; break;
                                            case "1": fnt = MainFrm.Cw.Prn_Menu_Level_1_Fnt; break;
                                            case "2": fnt = MainFrm.Cw.Prn_Menu_Level_2_Fnt; break;
                                            case "3": fnt = MainFrm.Cw.Prn_Menu_Level_3_Fnt; break;
                                            case "4": fnt = MainFrm.Cw.Prn_Menu_Level_4_Fnt; break;
                                            case "5": fnt = MainFrm.Cw.Prn_Menu_Level_5_Fnt; break;
                                            case "6": fnt = MainFrm.Cw.Prn_Menu_Level_6_Fnt; break;
                                            default: fnt = MainFrm.Cw.Prn_Menu_Level_6_Fnt; break;

                                        }

                                        StringInfo minfo = new StringInfo(myStr);

                                        for (int j = 0; j < minfo.LengthInTextElements; j++)
                                        {
                                            // Whitespace is priced at half a "字" instead of being
                                            // measured.
                                            if (minfo.SubstringByTextElements(j, 1).Trim() == "")
                                            {
                                                // Whitespace counts as half the width of one
                                                // full-width character.
                                                menu_Offset += gxMenu.MeasureString("字", fnt, max, sf).Width / scale / 2;

                                            }
                                            else
                                            {
                                                menu_Offset += gxMenu.MeasureString(minfo.SubstringByTextElements(j, 1), fnt, max, sf).Width / scale;
                                            }

                                        }
                                    }
                                }
                                else
                                {
                                    tipFlag = false;
                                }
                                indentStr = "";
                                str1 = "";
                                // The level is read at index 1 of the entry.
                                leverInt = ConvertLeverToInt(menulist[i].Substring(1, 1));
                                myStr = menulist[i].Substring(2);

                                // Finds the "......" and page tail appended during matching.
                                matches = Regex.Matches(myStr, @"\.\.\.\.\.\.\d+");
                                // A level-0 first entry has no "......" page part and is taken
                                // whole.
                                if (i == 0 && leverInt == 0)
                                {
                                    // The whole trimmed entry is its text, and the page part is
                                    // empty.
                                    myStr0 = myStr.Trim();
                                    myStr1 = "";
                                }
                                else
                                {
                                    // An entry with no page tail makes matches[0] throw, which the
                                    // catch below turns into an error message.
                                    myStr0 = myStr.Substring(0, matches[0].Index);
                                    myStr1 = myStr.Substring(matches[0].Index + 6);
                                }
                                // The text of txt_MenuFlag goes in front of the page number.
                                myStr1 = txt_MenuFlag.Text + myStr1;

                                switch (leverInt)
                                {
                                    case 0: fnt = MainFrm.Cw.Prn_Menu_Title_Fnt; break;
                                    case 1: fnt = MainFrm.Cw.Prn_Menu_Level_1_Fnt; break;
                                    // From level 2, each level adds two spaces of indent.
                                    case 2: fnt = MainFrm.Cw.Prn_Menu_Level_2_Fnt; indentStr = "  "; break;
                                    case 3: fnt = MainFrm.Cw.Prn_Menu_Level_3_Fnt; indentStr = "    "; break;
                                    case 4: fnt = MainFrm.Cw.Prn_Menu_Level_4_Fnt; indentStr = "      "; break;
                                    case 5: fnt = MainFrm.Cw.Prn_Menu_Level_5_Fnt; indentStr = "        "; break;
                                    case 6: fnt = MainFrm.Cw.Prn_Menu_Level_6_Fnt; indentStr = "          "; break;
                                    default: fnt = MainFrm.Cw.Prn_Menu_Level_6_Fnt; indentStr = "          "; break;
                                }

                                // Half a "字" in the entry's font prices whitespace and indent.
                                Chr_Width = gxMenu.MeasureString("字", fnt, max, sf).Width / scale / 2;
                                // mintotal is the width of the entry text, and sstotal that of the
                                // page part.
                                mintotal = CalcMenuWidth(fnt, myStr0.Trim(), "", Chr_Width, gxMenu);

                                sstotal = CalcMenuWidth(fnt, "", myStr1, Chr_Width, gxMenu);
                                // At least eight half-character widths are reserved for the page
                                // number, or more if the page-number text is wider.
                                userSpace = Chr_Width * 8;
                                if (userSpace < sstotal)
                                {
                                    userSpace = sstotal;
                                }

                                // Level 4 has six indent spaces, so six half-character widths come
                                // off the column width.
                                dblprn_width = kxwide - Chr_Width * indentStr.Length;
                                // The hanging indent is dropped when it takes more than half of
                                // the available width.
                                if (dblprn_width / menu_Offset < 2)
                                {
                                    menu_Offset = 0;
                                }
                                // An entry that does not fit is wrapped into several contents
                                // lines. pageNumber counts the lines inserted after i, and only
                                // the last line gets the page number.
                                if (mintotal + sstotal > dblprn_width)
                                {
                                    // Every line of a wrapped entry leaves room for the page part.
                                    dblprn_width -= userSpace;
                                    pageNumber = 0;
                                    // CreateMenuArr fills myMenuStr; its pieces are handled below
                                    // as whitespace or text.
                                    CreateMenuArr(myStr0.Trim());
                                    printinfo = false;
                                    pageNumber = 0;
                                    str1 = "";
                                    myStr_Width = dblprn_width;
                                    if (!tipFlag)
                                    {
                                        // Entries not marked with "S" start with the indent
                                        // already taken off.
                                        myStr_Width -= menu_Offset;
                                    }

                                    for (int j = 0; j < myMenuStr.Count; j++)
                                    {

                                        if (myMenuStr[j].Trim() == "")
                                        {
                                            // Whitespace costs its length in half characters.
                                            mintotal = myMenuStr[j].Length * Chr_Width;
                                            if (mintotal < myStr_Width)
                                            {
                                                str1 += myMenuStr[j];
                                                myStr_Width -= mintotal;
                                            }
                                            else
                                            {
                                                if (pageNumber == 0)
                                                {
                                                    if (!tipFlag)
                                                    {
                                                        // The prefix "【offset】" carries the left indent and
                                                        // is parsed and stripped below. The first line of an
                                                        // entry uses offset 0.
                                                        menulist[i] = "【" + menu_Offset + "】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.Trim();
                                                    }
                                                    else
                                                    {
                                                        // The first line of an entry always gets offset 0.
                                                        menulist[i] = "【0】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.Trim();
                                                        tipFlag = false;
                                                    }

                                                }
                                                else
                                                {
                                                    if (!tipFlag)
                                                    {
                                                        // Later lines are inserted after i in order, with
                                                        // pageNumber as the count.
                                                        menulist.Insert(i + pageNumber, "【" + menu_Offset + "】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.Trim());
                                                    }
                                                    else
                                                    {
                                                        menulist.Insert(i + pageNumber, "【0】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.Trim());
                                                        tipFlag = false;
                                                    }
                                                }

                                                pageNumber++;
                                                str1 = "";
                                                myStr_Width = dblprn_width;
                                                if (!tipFlag)
                                                {
                                                    myStr_Width -= menu_Offset;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            mintotal = CalcMenuWidth(fnt, myMenuStr[j], "", Chr_Width, gxMenu);

                                            // A piece fits if it is narrower than the free width,
                                            // or if it is the last piece and it fits together with
                                            // the page part inside the reserved space.
                                            if (mintotal < myStr_Width || (j == myMenuStr.Count - 1 && mintotal + sstotal <= myStr_Width + userSpace))
                                            {
                                                str1 += myMenuStr[j];
                                                myStr_Width -= mintotal;


                                                if (j == myMenuStr.Count - 1)
                                                {
                                                    if (pageNumber == 0)
                                                    {
                                                        if (!tipFlag)
                                                        {
                                                            // The last line gets the page part and
                                                            // menuPageAddInfo.
                                                            menulist[i] = "【" + menu_Offset + "】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.TrimStart() + myStr1 + menuPageAddInfo;
                                                        }
                                                        else
                                                        {
                                                            menulist[i] = "【0】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.TrimStart() + myStr1 + menuPageAddInfo;
                                                            tipFlag = false;
                                                        }

                                                    }
                                                    else
                                                    {
                                                        if (!tipFlag)
                                                        {
                                                            menulist.Insert(i + pageNumber, "【" + menu_Offset + "】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.TrimStart() + myStr1 + menuPageAddInfo);
                                                        }
                                                        else
                                                        {
                                                            menulist.Insert(i + pageNumber, "【0】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.TrimStart() + myStr1 + menuPageAddInfo);
                                                            tipFlag = false;
                                                        }
                                                    }
                                                    // Skips the continuation lines just inserted.
                                                    i = i + pageNumber;
                                                    str1 = "";
                                                    break;

                                                }

                                            }
                                            else
                                            {
                                                // CreateMenuInfo gets the font, half width, free
                                                // width and piece index; its result is the part
                                                // placed on this line.
                                                myStr2 = CreateMenuInfo(fnt, Chr_Width, myStr_Width, gxMenu, j);

                                                if (!string.IsNullOrEmpty(myStr2))
                                                {
                                                    if ((myStr2.Length > 1) && (char.IsHighSurrogate(myStr2[myStr2.Length - 2])
                                                    && (char.IsLowSurrogate(myStr2[myStr2.Length - 1]))))
                                                    {

                                                        str = myStr2.Substring(myStr2.Length - 2);
                                                    }
                                                    else
                                                    {
                                                        str = myStr2.Substring(myStr2.Length - 1);
                                                    }
                                                }
                                                // MenuSplitLine may shorten myStr2 and updates
                                                // printinfo and jjh.
                                                MenuSplitLine(ref myStr2, ref printinfo, ref jjh, j);

                                                if (str1 + myStr2 != "")
                                                {
                                                    if (pageNumber == 0)
                                                    {
                                                        if (!tipFlag)
                                                        {
                                                            menulist[i] = "【" + menu_Offset + "】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.TrimStart() + myStr2;
                                                        }

                                                        else
                                                        {
                                                            menulist[i] = "【0】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.TrimStart() + myStr2;
                                                            tipFlag = false;
                                                        }

                                                    }
                                                    else
                                                    {
                                                        if (!tipFlag)
                                                        {
                                                            menulist.Insert(i + pageNumber, "【" + menu_Offset + "】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.TrimStart() + myStr2);
                                                        }
                                                        else
                                                        {
                                                            menulist.Insert(i + pageNumber, "【0】" + "9" + ConvertLeverToString(leverInt) + indentStr + str1.TrimStart() + myStr2);
                                                            tipFlag = false;

                                                        }

                                                    }
                                                    printinfo = false;
                                                    pageNumber++;
                                                    str1 = "";
                                                    myStr_Width = dblprn_width;
                                                    if (!tipFlag)
                                                    {
                                                        myStr_Width -= menu_Offset;
                                                    }
                                                    // The placed part is cut from the piece, and j--
                                                    // sends the rest through again.
                                                    myMenuStr[j] = myMenuStr[j].Remove(0, myStr2.Length);
                                                }
                                                else
                                                {
                                                    // Nothing was placed, so printinfo is set before the
                                                    // piece is tried again.
                                                    printinfo = true;
                                                }

                                                j--;
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (!tipFlag)
                                    {
                                        // An entry that fits stays on one line with its page part.
                                        myStr = "【" + menu_Offset + "】" + "9" + ConvertLeverToString(leverInt) + indentStr + myStr0.Trim() + myStr1 + menuPageAddInfo;
                                    }
                                    else
                                    {
                                        myStr = "【0】" + "9" + ConvertLeverToString(leverInt) + indentStr + myStr0.Trim() + myStr1 + menuPageAddInfo;
                                        tipFlag = false;
                                    }

                                    menulist[i] = myStr;
                                }
                            }

                        }
                        catch
                        {
                            // Any failure shows the entry and clears menulist, so no contents
                            // entries remain from this run.
                            System.Windows.Forms.MessageBox.Show(_.ChaseWord_00158 + menulist[i].Substring(2) + _.ChaseWord_00159, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            menulist.Clear();
                            break;
                        }
                    }
                    #endregion

                    List<string> hasPageMenu = new List<string>();
                    using (Graphics gx1 = CreateGraphics())
                    {
                        #region 处理多页点
                        // Prn_MenuList_String is the contents title, drawn in the contents title
                        // font.
                        str = MainFrm.Cw.Prn_MenuList_String;
                        fnt = MainFrm.Cw.Prn_Menu_Title_Fnt;

                        // A contents title wider than the page is wrapped. Its margin, twelve
                        // half-character widths, is held in leverInt.
                        if (gx1.MeasureString(str, fnt, max, sf).Width / scale > prn_width)
                        {
                            CreateMenuArr(str);
                            printinfo = false;
                            str1 = "";
                            Chr_Width = gx1.MeasureString("字", MainFrm.Cw.Prn_text_Fnt, max, sf).Width / scale / 2;
                            // The cast applies to Chr_Width first: 7.6 becomes 7, and 7 × 12 = 84.
                            leverInt = (int)Chr_Width * 12;
                            myStr_Width = prn_width - leverInt;
                            for (int i = 0; i < myMenuStr.Count; i++)
                            {
                                if (myMenuStr[i] != "")
                                {
                                    if (myMenuStr[i].Trim() == "")
                                    {
                                        mintotal = myMenuStr[i].Length * Chr_Width;
                                        if (mintotal < myStr_Width)
                                        {
                                            str1 += myMenuStr[i];
                                            myStr_Width -= mintotal;
                                        }
                                        else
                                        {
                                            // Title lines are stored as level-0 entries.
                                            hasPageMenu.Add("90" + str1.Trim());
                                            str1 = "";
                                            myStr_Width = prn_width - leverInt;
                                        }
                                    }
                                    else
                                    {
                                        mintotal = gx1.MeasureString(myMenuStr[i], fnt, max, sf).Width / scale;
                                        if (mintotal < myStr_Width)
                                        {
                                            str1 += myMenuStr[i]; myStr_Width -= mintotal;
                                            printinfo = false;
                                        }
                                        else
                                        {
                                            myStr2 = "";
                                            // Adds one unit at a time until the measured prefix is
                                            // wider than the free width.
                                            for (int j = 0; j < myMenuStr[i].Length; j++)
                                            {
                                                if ((j + 1 < myMenuStr[i].Length) && (char.IsHighSurrogate(myMenuStr[i][j])
                                                && (char.IsLowSurrogate(myMenuStr[i][j + 1]))))
                                                {
                                                    myStr2 += myMenuStr[i].Substring(j, 2);
                                                    j++;
                                                }
                                                else
                                                {
                                                    myStr2 += myMenuStr[i][j];
                                                }
                                                if (gx1.MeasureString(myStr2, fnt, max, sf).Width / scale > myStr_Width)
                                                {
                                                    if ((myStr2.Length > 1) && (char.IsHighSurrogate(myStr2[myStr2.Length - 2])
                                                    && (char.IsLowSurrogate(myStr2[myStr2.Length - 1]))))
                                                    {

                                                        // The last unit, a surrogate pair kept whole, is
                                                        // taken off again.
                                                        myStr2 = myStr2.Remove(myStr2.Length - 2);
                                                    }
                                                    else
                                                    {
                                                        myStr2 = myStr2.Remove(myStr2.Length - 1);
                                                    }
                                                    break;
                                                }
                                            }


                                            if (myStr2.Length > 0)
                                            {
                                                if ((myStr2.Length > 1) && (char.IsHighSurrogate(myStr2[myStr2.Length - 2])
                                                && (char.IsLowSurrogate(myStr2[myStr2.Length - 1]))))
                                                {
                                                    str = myStr2.Substring(myStr2.Length - 2);
                                                }
                                                else
                                                {
                                                    str = myStr2.Substring(myStr2.Length - 1);
                                                }
                                                printinfo = true;//若加入则必须换行

                                                MenuSplitLine(ref myStr2, ref printinfo, ref jjh, i);

                                                if (str1 + myStr2 != "")
                                                {
                                                    hasPageMenu.Add("90" + str1 + myStr2);
                                                    str1 = "";
                                                    myStr_Width = prn_width - leverInt;
                                                    // The placed part is cut from the piece, and i--
                                                    // retries the rest.
                                                    myMenuStr[i] = myMenuStr[i].Remove(0, myStr2.Length);
                                                }
                                            }
                                            else
                                            {
                                                if (!string.IsNullOrEmpty(str1))
                                                {
                                                    // Nothing of the piece fits, so the pending line is
                                                    // written on its own.
                                                    hasPageMenu.Add("90" + str1);
                                                }

                                                str1 = "";
                                                myStr_Width = prn_width - leverInt;

                                            }
                                            i--;
                                        }
                                    }
                                }
                                else
                                {
                                    myStr_Width = prn_width - leverInt;
                                }
                            }
                            if (!string.IsNullOrEmpty(str1))
                            {
                                hasPageMenu.Add("90" + str1.Trim());
                            }
                        }
                        else
                        {
                            // A title that fits becomes one entry.
                            hasPageMenu.Add("90" + str.Trim());
                        }
                        #endregion
                    }
                    // Title lines are inserted backwards so they end up in their original order at
                    // the front.
                    for (int i = hasPageMenu.Count - 1; i >= 0; i--)
                    {
                        menulist.Insert(0, hasPageMenu[i]);
                    }

                    //起始设定
                    for (int i = 0; i < menulist.Count; i++)
                    {
                        MyString mystr1 = new MyString();
                        // Reads and strips the indent prefix "【offset】". Entries without one get
                        // offset 0.
                        mat = Regex.Match(menulist[i], @"^【\d+\.*\d*】");
                        menu_Offset = 0f;
                        if (mat.Success)//(匹配【】)
                        {
                            menulist[i] = menulist[i].Remove(mat.Index, mat.Length);
                            string offsetStr = mat.Value;
                            offsetStr = offsetStr.Substring(0, offsetStr.Length - 1);
                            offsetStr = offsetStr.Remove(0, 1);
                            // The number between 【 and 】 becomes the left offset, so "【12.5】"
                            // gives 12.5.
                            menu_Offset = (float)Convert.ToDouble(offsetStr);
                        }
                        // With the prefix removed, index 1 holds the level.
                        leverInt = ConvertLeverToInt(menulist[i].Substring(1, 1));
                        Font minfnt;
                        Color intColor;
                        minfnt = MainFrm.Cw.Prn_text_Fnt;
                        // The entry colour stays the body colour unless cb_MenuFontColor is
                        // checked.
                        intColor = MainFrm.Cw.Prn_text_Fnt_Color;
                        switch (leverInt)
                        {
                            case 0:
                                minfnt = MainFrm.Cw.Prn_Menu_Title_Fnt;
                                if (cb_MenuFontColor.Checked)
                                {
                                    intColor = MainFrm.Cw.Prn_Title_Fnt_Color;
                                }
                                break;
                            case 1:
                                minfnt = MainFrm.Cw.Prn_Menu_Level_1_Fnt;
                                if (cb_MenuFontColor.Checked)
                                {
                                    intColor = MainFrm.Cw.Prn_Level_1_Fnt_Color;
                                }
                                break;
                            case 2:
                                if (cb_MenuFontColor.Checked)
                                {
                                    intColor = MainFrm.Cw.Prn_Level_2_Fnt_Color;
                                }
                                minfnt = MainFrm.Cw.Prn_Menu_Level_2_Fnt;
                                break;
                            case 3:
                                minfnt = MainFrm.Cw.Prn_Menu_Level_3_Fnt;
                                if (cb_MenuFontColor.Checked)
                                {
                                    intColor = MainFrm.Cw.Prn_Level_3_Fnt_Color;
                                }
                                break;
                            case 4:
                                minfnt = MainFrm.Cw.Prn_Menu_Level_4_Fnt;
                                if (cb_MenuFontColor.Checked)
                                {
                                    intColor = MainFrm.Cw.Prn_Level_4_Fnt_Color;
                                }
                                break;
                            case 5:
                                minfnt = MainFrm.Cw.Prn_Menu_Level_5_Fnt;
                                if (cb_MenuFontColor.Checked)
                                {
                                    intColor = MainFrm.Cw.Prn_Level_5_Fnt_Color;
                                }
                                break;
                            case 6:
                                minfnt = MainFrm.Cw.Prn_Menu_Level_6_Fnt;
                                if (cb_MenuFontColor.Checked)
                                {
                                    intColor = MainFrm.Cw.Prn_Level_6_Fnt_Color;
                                }
                                break;
                        }

                        myStr = menulist[i].Substring(2);
                        // The stored text keeps its "9" and level prefix.
                        mystr1.str = menulist[i];
                        mystr1.font = minfnt;
                        mystr1.color = intColor;
                        mystr1.flag = 0;
                        mystr1.lever = ConvertLeverToString(leverInt);

                        // Contents entries are placed before the body. Their positions in prnStrs
                        // equal their positions in menulist.
                        prnStrs.Insert(i, mystr1);
                        // leftOffset is set on the entry just inserted.
                        prnStrs[i].leftOffset = menu_Offset;
                    }


                    // Inserting at 0 shifts every contents entry down by one.
                    prnStrs.Insert(0, new MyString(myStr = "*StarMenuList*"));
                    // The end marker goes after the start marker and every entry, which is
                    // menulist.Count + 1.
                    prnStrs.Insert(menulist.Count + 1, new MyString(myStr = "*EndMenuList*"));

                    #region 打印页码切分
                    // mo1 is the index of the first entry on the current contents page, passed to
                    // CalcMenuLineSpace.
                    int mo1;
                    mo1 = 0;
                    // menuTop is the height taken by title lines and menuHeight the height taken
                    // by entries on the current page.
                    float menuHeight = 0;
                    float menuTop = 0;
                    using (Graphics gx1 = CreateGraphics())
                    {

                        // Paginates the contents. When the title block overflows a page, a
                        // placeholder title line and a new start marker are inserted to begin the
                        // next page.
                        for (int i = 0; i < menulist.Count + 2; i++)
                        {
                            if (prnStrs[i].str == "*EndMenuList*")
                            {
                                // CalcMenuLineSpace is called for the range from mo1 to i - 2 when
                                // the page is nearly full.
                                if (prn_Height - menuTop - menuHeight - lineOffset < lineTop + lineOffset)
                                {
                                    // 调整行间距
                                    CalcMenuLineSpace(menuTop + menuHeight - lineOffset - prn_Height, mo1, i - 2);
                                }
                                break;
                            }
                            else if (prnStrs[i].str == "*StarMenuList*" && !rb_Menu_Double.Checked)
                            {
                                i++;
                                // Title lines start with "90".
                                if (prnStrs[i].str.Substring(0, 2) == "90")
                                {
                                    while (prnStrs[i].str.Substring(0, 2) == "90")
                                    {
                                        menuTop += gx1.MeasureString("字", prnStrs[i].font, max, sf).Height / scale + lineOffset;
                                        if (menuTop > prn_Height)
                                        {
                                            // A title that overflows the page gets a placeholder
                                            // line and a new start marker, and counting restarts
                                            // at zero.
                                            prnStrs.Insert(i, new MyString("90**M**G**"));
                                            i++;
                                            prnStrs.Insert(i, new MyString("*StarMenuList*"));
                                            menuTop = 0;
                                        }
                                        i++;
                                    }
                                    // One more title-font line height is added after the title
                                    // lines.
                                    menuTop += gx1.MeasureString("字", MainFrm.Cw.Prn_Menu_Title_Fnt, max, sf).Height / scale + lineOffset;
                                    mo1 = i;
                                    // i-- lets the loop's i++ return to the first entry after the
                                    // title.
                                    i--;
                                }
                                else
                                {
                                    // Without title lines, the first entry is counted into
                                    // menuTop.
                                    menuTop += gx1.MeasureString("字", prnStrs[i].font, max, sf).Height / scale + lineOffset;
                                    mo1 = i;
                                }
                            }
                            else if (prnStrs[i].str == "*StarMenuList*" && rb_Menu_Double.Checked)
                            {
                                i++;
                                if (prnStrs[i].str.Substring(0, 2) == "90")
                                {
                                    while (prnStrs[i].str.Substring(0, 2) == "90")
                                    {
                                        menuTop += gx1.MeasureString("字", prnStrs[i].font, max, sf).Height / scale + lineOffset;
                                        if (menuTop > prn_Height)
                                        {
                                            prnStrs.Insert(i, new MyString("90**M**G**"));
                                            i++;
                                            prnStrs.Insert(i, new MyString("*StarMenuList*"));

                                            menuTop = 0;
                                        }
                                        i++;
                                    }
                                    menuTop += gx1.MeasureString("字", MainFrm.Cw.Prn_Menu_Title_Fnt, max, sf).Height / scale + lineOffset;
                                }
                                mo1 = i;
                                // mintotal counts full columns here, not a width.
                                mintotal = 0;
                                for (int j = mo1; j < menulist.Count + 2; j++)
                                {
                                    if (prnStrs[j].str == "*EndMenuList*")
                                    {
                                        if (prn_Height - menuTop - menuHeight - lineOffset < lineTop + lineOffset)
                                        {
                                            CalcMenuLineSpace(menuTop + menuHeight - lineOffset - prn_Height, mo1, j - 2);
                                        }
                                        i = j;
                                        break;
                                    }
                                    // In two-column mode mintotal counts column breaks. After two
                                    // columns are full, a new page starts.
                                    if (menuTop + menuHeight + gx1.MeasureString("字", prnStrs[j].font, max, sf).Height / scale > prn_Height)
                                    {
                                        // j-- leaves the entry that did not fit for the next
                                        // column.
                                        j--;
                                        CalcMenuLineSpace(menuTop + menuHeight - lineOffset - prn_Height, mo1, j);
                                        menuHeight = 0;
                                        mo1 = j;
                                        mintotal++;
                                    }
                                    else
                                    {
                                        menuHeight += gx1.MeasureString("字", prnStrs[j].font, max, sf).Height / scale + lineOffset;
                                    }
                                    if (mintotal > 1)
                                    {
                                        // Two full columns end the page, and menuTop and
                                        // menuHeight restart.
                                        menuTop = 0;
                                        menuHeight = 0;
                                        i = j;
                                        break;
                                    }
                                }

                            }
                            else if ((int)(menuTop + menuHeight + gx1.MeasureString("字", prnStrs[i].font, max, sf).Height / scale) > prn_Height)
                            {
                                // The overflowing entry is left for the next page; the loop's i++
                                // returns to it.
                                i--;
                                CalcMenuLineSpace(menuTop + menuHeight - lineOffset - prn_Height, mo1, i);
                                menuTop = 0;
                                menuHeight = 0;
                                mo1 = i;
                            }
                            else
                            {
                                menuHeight += gx1.MeasureString("字", prnStrs[i].font, max, sf).Height / scale + lineOffset;
                            }
                        }
                    }
                    #endregion
                }
                else
                {
                    System.Windows.Forms.MessageBox.Show(_.ChaseWord_00176, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    prn_Menulist_Flag = false;
                }
            }
            else
            {
                prn_Menulist_Flag = false;
            }
            #endregion

            // A trailing soft break would print an empty last page.
            if (prnStrs.Count > 0 && prnStrs[prnStrs.Count - 1].str == softSplitPageFlag)
            {
                prnStrs.RemoveAt(prnStrs.Count - 1);
            }

            // The face page is put back in front of the contents, so it prints first.
            if (printFacePage)
            {
                // Inserted backwards so faceList keeps its order at the front.
                for (int i = faceList.Count - 1; i >= 0; i--)
                {
                    prnStrs.Insert(0, faceList[i]);
                }
            }
            else
            {
                // Without a face page, faceList is emptied so nothing from an earlier run is
                // printed.
                faceList.Clear();
            }

            // Runs emptied by punctuation moves or marker removal are dropped, so the printer does
            // not handle empty items.
            for (int i = prnStrs.Count - 1; i >= 0; i--)//去空
            {
                if (prnStrs[i].str == "")
                {
                    prnStrs.RemoveAt(i);
                }
            }

            if (!isSample && pv != null)
            {
                // The progress panel is hidden once layout is done.
                pv.panel_Tip.Visible = false;

                pv.Refresh();
            }



            //前期变量初始化
            firstTopMargin = 0f;
            odd_even_Number = 0;
            linesPrinted = 0;
            // pageNumber was used as the pagination and contents counter, so it is set back to
            // zero here with the other page counters.
            pageNumber = 0;
            PageCount = 0;
            lastPageTitle = "";
            nextIsSplit = true;


        }

        #endregion
    }
}
