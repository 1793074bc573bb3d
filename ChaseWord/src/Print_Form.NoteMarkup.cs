/*
 * Parses inline markup in one memo string and produces a matching list of MyChar entries, each
 * tagged with a one- or two-letter level code in Lever that describes how that character should be
 * styled. The list starts with one entry per character at a base level taken from the memo font's
 * underline and strikeout style. Bracket passes then mark bracketed spans as level B or C and may
 * strip the bracket characters. Paired-marker passes (//, *, **, _, ==, --, ~~, ``) then re-map
 * levels and always strip their markers. Each removal is applied to both str and myChars_Memo at
 * the same index, so the string and the list stay the same length and aligned.
 */
using System;
using System.Drawing.Printing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;




namespace ChaseWord
{
    public partial class Print_Form : Form
    {
        /// <summary>
        /// Rewrites str in place through ref and rebuilds myChars_Memo so that entry i describes
        /// str[i] when the method returns. Later passes read the Lever values left by earlier
        /// passes, so the order of the regions matters. For example, `` can turn the "b" set by ~~
        /// into "c", and -- can turn the "U" set by == into "T".
        /// </summary>
        private void MemoString_FormatFlag(ref string str)
        {

            // Entries from an earlier call are dropped, because the list has to match only the
            // string being parsed now.
            myChars_Memo.Clear();
            MatchCollection matchinla;
            MyChar item;
            string strfrmt1 = string.Empty, sLever = string.Empty;

            // Builds one entry per character, so list index i lines up with str[i]. Every removal
            // below keeps this alignment by deleting the same index from both.
            for (int i = 0; i < str.Length; i++)
            {
                item = new MyChar
                {
                    Ch_Str = str[i],
                    Lever = "A",
                    flag = 0
                };
                myChars_Memo.Add(item);
            }

            #region 依主格式設定
            //內文格式以及注釋格式及 a01,a02,a03等任意文字標籤格式必須與下列設定之格式相互搭配
            strfrmt1 = string.Empty;
            // The style enum's string form, such as "Bold, Underline", is searched for flag names.
            // This reduces the memo font to one base level, which later passes also use to choose
            // their variant letters.
            sLever = MainFrm.Cw.Prn_Memo_Fnt.Style.ToString();

            //Bold, Italic, Regular, Strikeout, Underline
            if (sLever.Contains("Underline", System.StringComparison.CurrentCulture) && sLever.Contains("Strikeout", System.StringComparison.CurrentCulture))
            {
                sLever = "V";
            }
            else if (sLever.Contains("Strikeout", System.StringComparison.CurrentCulture))
            {
                sLever = "U";
            }
            else if (sLever.Contains("Underline", System.StringComparison.CurrentCulture))
            {
                sLever = "T";
            }
            else
            {
                sLever = "A";
            }


            
                 // At this point every entry is still "A", so every character takes the base
                 // level. If the font has neither underline nor strikeout, sLever is "A" and
                 // nothing changes.
                 for (int i = 0; i < myChars_Memo.Count; i++)
                 {
                    if (myChars_Memo[i].Lever == "A")
                    {
                        myChars_Memo[i].Lever = sLever;
                    }
                 }
            #endregion

            #region 內文層次指定
            #region 【】括號處理Start
            // The regex only runs when both an opening and a closing bracket are present somewhere
            // in the string.
            if (str.IndexOf('【', 0) != -1 && str.IndexOf('】', 0) != -1)
            {
                // The balancing-group pattern matches a complete, properly nested bracket pair
                // that stays on one line. For example, "【a【b】c】" is one match of length 7. An
                // unbalanced or line-broken pair does not match.
                matchinla = Regex.Matches(str, @"【(?>[^【】\r\n]+|【(?<Open>)|】(?<-Open>))*(?(Open)(?!))】", RegexOptions.Compiled);
                // Matches are handled from last to first, so characters removed inside a later
                // match never shift the Index of an earlier match still waiting to be processed.
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    // A match starting at index 1 is skipped only when the string begins with '^'.
                    // Every other match is processed.
                    if (matchinla[j].Index != 1 || (matchinla[j].Index == 1 && str.Substring(0, 1) != "^"))
                    {
                        for (int k = 0; k < matchinla[j].Length; k++)
                        {
                            // Every character of the span, including its brackets, becomes level
                            // "B".
                            myChars_Memo[matchinla[j].Index + k].Lever = "B";
                        }

                        // When Prn_UserFlag_A is false, the bracket characters are deleted from
                        // the string and the list, leaving only the inner text marked "B".
                        if (MainFrm.Cw.Prn_UserFlag_A == false)
                        {
                            // Walks the match backwards, so deleting a character at Index+k does
                            // not move the positions still to be checked at smaller k. Nested
                            // brackets inside the span are removed as well, because every position
                            // in Value is tested.
                            for (int k = matchinla[j].Length - 1; k >= 0; k--)
                            {
                                if (matchinla[j].Value[k] == '【' || matchinla[j].Value[k] == '】')
                                {
                                    str = str.Remove(matchinla[j].Index + k, 1);
                                    myChars_Memo.RemoveAt(matchinla[j].Index + k);
                                }
                            }
                        }
                    
                    }
                }
            }
            #endregion

            #region [ ]括號處理Start
            // Same handling for ASCII square brackets, but removal is controlled by
            // Prn_UserFlag_B. str was already shortened by the previous pass, so the regex runs on
            // the updated text.
            if (str.IndexOf('[', 0) != -1 && str.IndexOf(']', 0) != -1)
            {
                matchinla = Regex.Matches(str, @"\[(?>[^\[\]\r\n]+|\[(?<Open>)|\](?<-Open>))*(?(Open)(?!))\]", RegexOptions.Compiled);
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    if (matchinla[j].Index != 1 || (matchinla[j].Index == 1 && str.Substring(0, 1) != "^"))
                    {
                        for (int k = 0; k < matchinla[j].Length; k++)
                        {
                            myChars_Memo[matchinla[j].Index + k].Lever = "B";
                        }

                        if (MainFrm.Cw.Prn_UserFlag_B == false)
                        {
                            for (int k = matchinla[j].Length - 1; k >= 0; k--)
                            {
                                if (matchinla[j].Value[k] == '[' || matchinla[j].Value[k] == ']')
                                {
                                    str = str.Remove(matchinla[j].Index + k, 1);
                                    myChars_Memo.RemoveAt(matchinla[j].Index + k);
                                }
                            }
                        }                       
                    }
                }
            }
        #endregion

            #region ［］括號處理Start
            // Same handling for full-width square brackets, again controlled by Prn_UserFlag_B.
            if (str.IndexOf('［', 0) != -1 && str.IndexOf('］', 0) != -1)
            {
                matchinla = Regex.Matches(str, @"［(?>[^［］\r\n]+|［(?<Open>)|］(?<-Open>))*(?(Open)(?!))］", RegexOptions.Compiled);
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    if (matchinla[j].Index != 1 || (matchinla[j].Index == 1 && str.Substring(0, 1) != "^"))
                    {
                        for (int k = 0; k < matchinla[j].Length; k++)
                        {
                            myChars_Memo[matchinla[j].Index + k].Lever = "B";
                        }

                        if (MainFrm.Cw.Prn_UserFlag_B == false)
                        {
                            for (int k = matchinla[j].Length - 1; k >= 0; k--)
                            {
                                if (matchinla[j].Value[k] == '［' || matchinla[j].Value[k] == '］')
                                {
                                    str = str.Remove(matchinla[j].Index + k, 1);
                                    myChars_Memo.RemoveAt(matchinla[j].Index + k);
                                }
                            }
                        }                        
                    }
                }
            }
        #endregion

            #region 《》括號處理Start
            // Spans in 《》 become level "C" with no '^' check and no removal, so these brackets
            // always stay in the text. "C" overwrites any "B" set on the same characters by an
            // earlier pass.
            if (str.IndexOf('《', 0) != -1 && str.IndexOf('》', 0) != -1)
            {
                matchinla = Regex.Matches(str, @"《(?>[^《》\r\n]+|《(?<Open>)|》(?<-Open>))*(?(Open)(?!))》");
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    for (int k = 0; k < matchinla[j].Length; k++)
                    {
                        myChars_Memo[matchinla[j].Index + k].Lever = "C";
                    }
                }
            }
            #endregion

            #region <>括號處理Start
            // Angle-bracket spans get the '^' check and become "C". Their brackets are stripped
            // when Prn_BookFlag_B is false.
            if (str.IndexOf('<', 0) != -1 && str.IndexOf('>', 0) != -1)
            {
                matchinla = Regex.Matches(str, @"\<(?>[^\<\>\r\n]+|\<(?<Open>)|\>(?<-Open>))*(?(Open)(?!))\>", RegexOptions.Compiled);
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    if (matchinla[j].Index != 1 || (matchinla[j].Index == 1 && str.Substring(0, 1) != "^"))
                    {
                        for (int k = 0; k < matchinla[j].Length; k++)
                        {
                            myChars_Memo[matchinla[j].Index + k].Lever = "C";
                        }

                        if (MainFrm.Cw.Prn_BookFlag_B == false)
                        {
                            for (int k = matchinla[j].Length - 1; k >= 0; k--)
                            {
                                if (matchinla[j].Value[k] == '<' || matchinla[j].Value[k] == '>')
                                {
                                    str = str.Remove(matchinla[j].Index + k, 1);
                                    myChars_Memo.RemoveAt(matchinla[j].Index + k);
                                }
                            }
                        }  
                    }
                }
            }
            #endregion

            #region 》«括號處理Start
            // Here » opens and « closes the span. The span becomes "C" and its markers are kept.
            if (str.IndexOf('»', 0) != -1 && str.IndexOf('«', 0) != -1)
            {
                matchinla = Regex.Matches(str, @"»(?>[^»«\r\n]+|»(?<Open>)|«(?<-Open>))*(?(Open)(?!))«");
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    for (int k = 0; k < matchinla[j].Length; k++)
                    {
                        myChars_Memo[matchinla[j].Index + k].Lever = "C";
                    }
                }
            }
            #endregion

            #region ‹›括號處理Start
            // Single guillemet spans become "C" and their markers are kept.
            if (str.IndexOf('‹', 0) != -1 && str.IndexOf('›', 0) != -1)
            {
                matchinla = Regex.Matches(str, @"‹(?>[^‹›\r\n]+|‹(?<Open>)|›(?<-Open>))*(?(Open)(?!))›");
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    for (int k = 0; k < matchinla[j].Length; k++)
                    {
                        myChars_Memo[matchinla[j].Index + k].Lever = "C";
                    }
                }
            }
            #endregion

            #region //內文層次特別指定處理Start
            #region //內文層次特別指定
            // Runs with no presence check, so an empty collection simply skips the loop below. The
            // character after the opening // must not be a space, '|', '^' or '/', so "// x//"
            // does not match. The lazy .*? ends at the nearest closing //, and '.' keeps the span
            // on one line.
            matchinla = Regex.Matches(str, @"/{2}[^ |^/].*?/{2}");
            if (matchinla.Count > 0)
            {
                // The secondary text font decides the variant for // spans. If it has neither
                // underline nor strikeout, strfrmt1 keeps the raw style text, matches no case
                // below, and the characters stay at "p".
                strfrmt1 = MainFrm.Cw.Prn_text_Fnt_Sec.Style.ToString();
                //Bold, Italic, Regular, Strikeout, Underline
                if (strfrmt1.Contains("Underline", System.StringComparison.CurrentCulture) && strfrmt1.Contains("Strikeout", System.StringComparison.CurrentCulture))
                {
                    strfrmt1 = "VV";
                }
                else if (strfrmt1.Contains("Strikeout", System.StringComparison.CurrentCulture))
                {
                    strfrmt1 = "UU";
                }
                else if (strfrmt1.Contains("Underline", System.StringComparison.CurrentCulture))
                {
                    strfrmt1 = "TT";
                }
            }

            // Processed from last to first so the marker removals below do not shift earlier
            // matches.
            for (int j = matchinla.Count - 1; j >= 0; j--)
            {
                for (int k = 0; k < matchinla[j].Length; k++)
                {
                    // Characters already inside a B or C bracket span keep their level. Only other
                    // characters become "p", or its variant t, s or r.
                    if (myChars_Memo[matchinla[j].Index + k].Lever != "B" && myChars_Memo[matchinla[j].Index + k].Lever != "C")
                    {
                        myChars_Memo[matchinla[j].Index + k].Lever = "p";
                        switch (strfrmt1)
                        {
                            case "VV":
                                myChars_Memo[matchinla[j].Index + k].Lever = "t";
                                break;

                            case "UU":
                                myChars_Memo[matchinla[j].Index + k].Lever = "s";
                                break;

                            case "TT":
                                myChars_Memo[matchinla[j].Index + k].Lever = "r";
                                break;
                        }
                    }
                }

                // The closing pair is removed before the opening pair, so Index still points at
                // the opening pair. For "x//ab//y" (Index 1, Length 6), removing at 5 gives
                // "x//aby", then removing at 1 gives "xaby".
                myChars_Memo.RemoveRange(matchinla[j].Index + matchinla[j].Length - 2, 2);
                myChars_Memo.RemoveRange(matchinla[j].Index, 2);

                str = str.Remove(matchinla[j].Index + matchinla[j].Length - 2, 2);
                str = str.Remove(matchinla[j].Index, 2);
            }
            #endregion

            #endregion
            #endregion 內文層次指定End

            #region***內文層次指定*********
            #region ** 粗斜體字體flag
            // The first alternative matches **text**, the second *text*. Tried at each position, a
            // leading "**" is taken as a double-star span when it can close. As with //, the
            // character after the opening marker cannot be a space, '|', '^' or the marker itself.
            if (str.IndexOf('*', 0) != -1)
            {
                matchinla = Regex.Matches(str, @"\*{2}[^ |^\*].*?\*{2}|\*{1}[^ |^\*].*?\*{1}");
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    // Double-star spans become "H", adjusted by the memo font's base level.
                    if (matchinla[j].Value.StartsWith("**") && matchinla[j].Length > 2)
                    {
                        for (int k = 0; k < matchinla[j].Length; k++)
                        {
                            if (myChars_Memo[matchinla[j].Index + k].Lever != "B" && myChars_Memo[matchinla[j].Index + k].Lever != "C")
                            {
                                myChars_Memo[matchinla[j].Index + k].Lever = "H";
                                // The variant follows the memo base level found earlier: V gives
                                // K, U gives J, T gives I, and A leaves "H".
                                switch (sLever)
                                {
                                    case "V":
                                        myChars_Memo[matchinla[j].Index + k].Lever = "K";
                                        break;

                                    case "U":
                                        myChars_Memo[matchinla[j].Index + k].Lever = "J";
                                        break;

                                    case "T":
                                        myChars_Memo[matchinla[j].Index + k].Lever = "I";
                                        break;
                                }
                            }
                        }

                        // Strips the two closing stars and then the two opening stars, in the same
                        // order as the // pass.
                        myChars_Memo.RemoveRange(matchinla[j].Index + matchinla[j].Length - 2, 2);
                        myChars_Memo.RemoveRange(matchinla[j].Index, 2);

                        str = str.Remove(matchinla[j].Index + matchinla[j].Length - 2, 2);
                        str = str.Remove(matchinla[j].Index, 2);
                    }
                    else
                    {
                        // Single-star spans become "L", with O, N or M for base levels V, U and T.
                        // Bracket levels B and C are kept.
                        for (int k = 0; k < matchinla[j].Length; k++)
                        {
                            if (myChars_Memo[matchinla[j].Index + k].Lever != "B" && myChars_Memo[matchinla[j].Index + k].Lever != "C")
                            {
                                myChars_Memo[matchinla[j].Index + k].Lever = "L";
                                switch (sLever)
                                {
                                    case "V":
                                        myChars_Memo[matchinla[j].Index + k].Lever = "O";
                                        break;

                                    case "U":
                                        myChars_Memo[matchinla[j].Index + k].Lever = "N";
                                        break;

                                    case "T":
                                        myChars_Memo[matchinla[j].Index + k].Lever = "M";
                                        break;
                                }
                            }
                        }

                        // One marker is removed on each side. For "a*bc*d" (Index 1, Length 4),
                        // removing at 4 gives "a*bcd", then removing at 1 gives "abcd".
                        myChars_Memo.RemoveRange(matchinla[j].Index + matchinla[j].Length - 1, 1);
                        myChars_Memo.RemoveRange(matchinla[j].Index, 1);

                        str = str.Remove(matchinla[j].Index + matchinla[j].Length - 1, 1);
                        str = str.Remove(matchinla[j].Index, 1);
                    }
                }
            }
            #endregion

            #region **底線字體Flag
            // Underscore spans become "P", with S, R or Q for base levels V, U and T. Characters
            // at B or C are untouched. One underscore is removed on each side.
            if (str.IndexOf('_', 0) != -1)
            {
                matchinla = Regex.Matches(str, @"_{1}[^ |^_].*?_{1}");

                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    for (int k = 0; k < matchinla[j].Length; k++)
                    {
                        if (myChars_Memo[matchinla[j].Index + k].Lever != "B" && myChars_Memo[matchinla[j].Index + k].Lever != "C")
                        {
                            myChars_Memo[matchinla[j].Index + k].Lever = "P";
                            switch (sLever)
                            {
                                case "V":
                                    myChars_Memo[matchinla[j].Index + k].Lever = "S";
                                    break;

                                case "U":
                                    myChars_Memo[matchinla[j].Index + k].Lever = "R";
                                    break;

                                case "T":
                                    myChars_Memo[matchinla[j].Index + k].Lever = "Q";
                                    break;
                            }
                        }
                    }

                    myChars_Memo.RemoveRange(matchinla[j].Index + matchinla[j].Length - 1, 1);
                    myChars_Memo.RemoveRange(matchinla[j].Index, 1);

                    str = str.Remove(matchinla[j].Index + matchinla[j].Length - 1, 1);
                    str = str.Remove(matchinla[j].Index, 1);
                }
            }
            #endregion

            #region ==刪除線Flag
            // Here the regex is guarded by a check for "==" rather than a single character. Each
            // level in the span moves to its strikeout form: A→U, H→J, L→N, P→R, T→V, V→U, p→s.
            // Levels not listed, including B and C, stay as they are. Bold text "H" inside ==…==
            // ends as "J".
            if (str.IndexOf("==", 0) != -1)
            {
                matchinla = Regex.Matches(str, @"={2}[^ |^=].*?={2}");
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    for (int k = 0; k < matchinla[j].Length; k++)
                    {
                        switch (myChars_Memo[matchinla[j].Index + k].Lever)
                        {
                            case "A":
                                myChars_Memo[matchinla[j].Index + k].Lever = "U";
                                break;

                            case "H":
                                myChars_Memo[matchinla[j].Index + k].Lever = "J";
                                break;

                            case "L":
                                myChars_Memo[matchinla[j].Index + k].Lever = "N";
                                break;

                            case "P":
                                myChars_Memo[matchinla[j].Index + k].Lever = "R";
                                break;

                            case "T":
                                myChars_Memo[matchinla[j].Index + k].Lever = "V";
                                break;

                            case "V":
                                myChars_Memo[matchinla[j].Index + k].Lever = "U";
                                break;

                            case "p":
                                myChars_Memo[matchinla[j].Index + k].Lever = "s";
                                break;

                            case "TT":
                                myChars_Memo[matchinla[j].Index + k].Lever = "t";
                                break;
                        }
                    }

                    myChars_Memo.RemoveRange(matchinla[j].Index + matchinla[j].Length - 2, 2);
                    myChars_Memo.RemoveRange(matchinla[j].Index, 2);

                    str = str.Remove(matchinla[j].Index + matchinla[j].Length - 2, 2);
                    str = str.Remove(matchinla[j].Index, 2);
                }
            }
            #endregion

            #region --上底線Flag
            // Each level in the span moves to its underline form. This includes the bracket levels
            // (B→n, C→o) and the strikeout forms left by the == pass (J→K, N→O, R→S, U→T). Because
            // == runs first, text inside both markers ends at the -- result. For example, A
            // becomes U under ==, then T under --.
            if (str.IndexOf("--", 0) != -1)
            {
                matchinla = Regex.Matches(str, @"\-{2}[^ |^\-].*?\-{2}");
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    for (int k = 0; k < matchinla[j].Length; k++)
                    {
                        switch (myChars_Memo[matchinla[j].Index + k].Lever)
                        {
                            case "A":
                                myChars_Memo[matchinla[j].Index + k].Lever = "T";
                                break;

                            case "B":
                                myChars_Memo[matchinla[j].Index + k].Lever = "n";
                                break;

                            case "C":
                                myChars_Memo[matchinla[j].Index + k].Lever = "o";
                                break;

                            case "H":
                                myChars_Memo[matchinla[j].Index + k].Lever = "I";
                                break;

                            case "L":
                                myChars_Memo[matchinla[j].Index + k].Lever = "M";
                                break;

                            case "P":
                                myChars_Memo[matchinla[j].Index + k].Lever = "Q";
                                break;

                            case "J":
                                myChars_Memo[matchinla[j].Index + k].Lever = "K";
                                break;

                            case "N":
                                myChars_Memo[matchinla[j].Index + k].Lever = "O";
                                break;

                            case "R":
                                myChars_Memo[matchinla[j].Index + k].Lever = "S";
                                break;

                            case "U":
                                myChars_Memo[matchinla[j].Index + k].Lever = "T";
                                break;

                            case "V":
                                myChars_Memo[matchinla[j].Index + k].Lever = "T";
                                break;

                            case "p":
                                myChars_Memo[matchinla[j].Index + k].Lever = "r";
                                break;

                            case "UU":
                                myChars_Memo[matchinla[j].Index + k].Lever = "t";
                                break;

                            case "v":
                                myChars_Memo[matchinla[j].Index + k].Lever = "w";
                                break;
                        }
                    }

                    myChars_Memo.RemoveRange(matchinla[j].Index + matchinla[j].Length - 2, 2);
                    myChars_Memo.RemoveRange(matchinla[j].Index, 2);

                    str = str.Remove(matchinla[j].Index + matchinla[j].Length - 2, 2);
                    str = str.Remove(matchinla[j].Index, 2);
                }
            }
            #endregion

            #region ~~下底線Flag
            // Every variant of a category collapses to one letter: base A/T/U/V→b, B/n→j, C/o→l,
            // bold→d, single-star→f, underscore→h, the // levels→q, and v→x. Levels not listed
            // stay unchanged.
            if (str.IndexOf("~~", 0) != -1)
            {
                matchinla = Regex.Matches(str, @"~{2}[^ |^~].*?~{2}");
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    for (int k = 0; k < matchinla[j].Length; k++)
                    {
                        switch (myChars_Memo[matchinla[j].Index + k].Lever)
                        {
                            case "A":
                            case "T":
                            case "U":
                            case "V":
                                myChars_Memo[matchinla[j].Index + k].Lever = "b";
                                break;

                            case "B":
                            case "n":
                                myChars_Memo[matchinla[j].Index + k].Lever = "j";
                                break;

                            case "C":
                            case "o":
                                myChars_Memo[matchinla[j].Index + k].Lever = "l";
                                break;

                            case "H":
                            case "I":
                            case "J":
                            case "K":
                                myChars_Memo[matchinla[j].Index + k].Lever = "d";
                                break;

                            case "L":
                            case "M":
                            case "N":
                            case "O":
                                myChars_Memo[matchinla[j].Index + k].Lever = "f";
                                break;

                            case "P":
                            case "Q":
                            case "R":
                            case "S":
                                myChars_Memo[matchinla[j].Index + k].Lever = "h";
                                break;

                            case "p":
                            case "r":
                            case "s":
                            case "t":
                                myChars_Memo[matchinla[j].Index + k].Lever = "q";
                                break;

                            case "v":
                                myChars_Memo[matchinla[j].Index + k].Lever = "x";
                                break;
                        }
                    }

                    myChars_Memo.RemoveRange(matchinla[j].Index + matchinla[j].Length - 2, 2);
                    myChars_Memo.RemoveRange(matchinla[j].Index, 2);

                    str = str.Remove(matchinla[j].Index + matchinla[j].Length - 2, 2);
                    str = str.Remove(matchinla[j].Index, 2);
                }
            }
            #endregion

            #region ``Highlight Flag
            // This runs last so it can also take the letters set by the ~~ pass (b, j, d, f, h,
            // q). Each category maps to one letter: c, k, m, e, g, i, u, or y for v/w. As with
            // every marker pass, two backticks are then stripped from each side.
            if (str.IndexOf("``", 0) != -1)
            {
                matchinla = Regex.Matches(str, @"`{2}[^ |^`].*?`{2}");
                for (int j = matchinla.Count - 1; j >= 0; j--)
                {
                    for (int k = 0; k < matchinla[j].Length; k++)
                    {
                        switch (myChars_Memo[matchinla[j].Index + k].Lever)
                        {
                            case "A":
                            case "T":
                            case "U":
                            case "V":
                            case "b":
                                myChars_Memo[matchinla[j].Index + k].Lever = "c";
                                break;

                            case "B":
                            case "j":
                            case "n":
                                myChars_Memo[matchinla[j].Index + k].Lever = "k";
                                break;

                            case "C":
                            case "l":
                            case "o":
                                myChars_Memo[matchinla[j].Index + k].Lever = "m";
                                break;

                            case "H":
                            case "I":
                            case "J":
                            case "K":
                            case "d":
                                myChars_Memo[matchinla[j].Index + k].Lever = "e";
                                break;

                            case "L":
                            case "M":
                            case "N":
                            case "O":
                            case "f":
                                myChars_Memo[matchinla[j].Index + k].Lever = "g";
                                break;

                            case "P":
                            case "Q":
                            case "R":
                            case "S":
                            case "h":
                                myChars_Memo[matchinla[j].Index + k].Lever = "i";
                                break;

                            case "p":
                            case "q":
                            case "r":
                            case "s":
                            case "t":
                                myChars_Memo[matchinla[j].Index + k].Lever = "u";
                                break;

                            case "v":
                            case "w":
                                myChars_Memo[matchinla[j].Index + k].Lever = "y";
                                break;
                        }
                    }

                    myChars_Memo.RemoveRange(matchinla[j].Index + matchinla[j].Length - 2, 2);
                    myChars_Memo.RemoveRange(matchinla[j].Index, 2);

                    str = str.Remove(matchinla[j].Index + matchinla[j].Length - 2, 2);
                    str = str.Remove(matchinla[j].Index, 2);
                }
            }
            #endregion
            #endregion***內文層次指定End
        }
    }
}
