/*
 * Breaks a list of styled text segments into display lines of a given pixel width, writing the
 * pieces and explicit "\n" break entries into a second list and adding each break's height to a
 * running total. SplitLine measures each text element with TextRenderer, keeps a segment whole
 * when it fits in the width left, and otherwise builds the longest prefix that fits. It passes
 * that prefix to AddStrToLine, which uses the regex constants to shorten or lengthen it so words,
 * numbers, times, coordinates, opening symbols and short runs of closing punctuation tend to stay
 * together at the break. SplitLine changes the list passed in as it goes: it trims split segments
 * in place, inserts moved symbols as new segments and removes used-up segments.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Text;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace ChaseWord
{
    /// <summary>
    /// 用于文本分行的静态类
    /// </summary>
    public static class Cw_SplitLine
    {
        /// <summary>
        /// 不应该出现在行尾的前置符号
        /// </summary>
        const string highSurrogateRegex = @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^&＆»＜<／/\\＼～〜､＿„〟]+";
        /// <summary>
        /// Matches a number: optional currency signs, an optional minus, digits and an optional
        /// tail of dots, digits and unit signs such as ℃, %, ‰ or °. The second alternative covers
        /// numbers that start with a dot, so a lone "." also matches, which sends a cut ending in a
        /// dot to the number branch of AddStrToLine.
        /// </summary>
        const string statisticRegex = @"(\p{Sc})*(-?\d+)(\.*\d*℃*%*％*‰*°*)?|(\p{Sc})*(-?\.\d*)(℃*%*％*‰*°*)";
        /// <summary>
        /// Runs of closing punctuation and operator signs that should not begin a line;
        /// AddStrToLine pulls a short run of them back onto the line above.
        /// </summary>
        const string marksRegex = @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+";//中英文混合标点
        /// <summary>
        /// Letter ranges covering basic Latin, the Latin supplements and extensions, IPA, Greek and
        /// Cyrillic; a run of them is treated as one word that should not be split.
        /// </summary>
        const string ensRegex = @"[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+";//捕捉英文字母
        /// <summary>
        /// A chain of letter runs joined by single dots or apostrophes, such as e.g or don't, kept
        /// whole on one line.
        /// </summary>
        const string boundaryRegex = @"([A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+(\.{1}|'{1}))+[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+";//捕捉带有"."或者"'”符号的英文
        /// <summary>
        /// Angle notations written as fixed sequences of signed numbers with °, ' and ", or with
        /// the letters d, m and s.
        /// </summary>
        const string angularRegex = @"\-*[1-9][0-9]*°[1-9][0-9]+'{1}[1-9][0-9]*\""\-[1-9][0-9]*[d][1-9][0-9]*[m][0-9]+[s]|\-[1-9][0-9]*°[1-9][0-9]*\.[0-9]+'\-[1-9][0-9]*[d][1-9][0-9]*\.[0-9]+[m]|\-[1-9][0-9]\.[1-9][0-9]*°\-[1-9][0-9]*\.[1-9][0-9]*[d]";//匹配几种弧度表旧方式旧方式
        /// <summary>
        /// Coordinate pairs such as 30°N,120°E.
        /// </summary>
        const string angularRegex2 = @"[1-9][0-9]*°N,[1-9][0-9]*°'*[E]";//匹配几种弧度表新方式
        /// <summary>
        /// Clock times hh:mm:ss with an optional am or pm before or after.
        /// </summary>
        const string angularRegex3 = @"(am|AM|pm|PM)*[0-9]{2}:[0-9]{2}:[0-9]{2}(am|AM|pm|PM)*";//匹配时间

        /// <summary>
        /// 试图为获取行尾剪切后余下的字符串添加额外的字符
        /// </summary>
        /// <param name="beforeIsNewLine">前一行是新行开头</param>
        /// <param name="srcStr">原始数据</param>
        /// <param name="info">当前的裁剪文本</param>
        /// <param name="next_Str">下一行是否为预留空行</param>
        /// <returns></returns>
        public static string AddStrToLine(bool beforeIsNewLine, string srcStr, string info, string next_Str)
        {
            // A run of closing marks shorter than this is pulled up onto the current line, and a
            // protected token that overshoots the cut by this many characters or fewer is left
            // where it is.
            int maxFuLength = 3;
            int maxHeaderLength = 1;
            Match m1;
            MatchCollection matches1;

            string cutStr;
            // cutStr is the last text element of info, the character just before the break; a
            // surrogate pair counts as one element so the tests below see the whole character.
            // info must not be empty, which SplitLine makes sure of before calling.
            if (info.Length >= 2 && char.IsLowSurrogate(info[info.Length - 1] ) && char.IsHighSurrogate(info[info.Length-2])  )
            {
                cutStr = info.Substring(info.Length - 2);//当前字符串最后一位[]
            }
            else
            {
                cutStr = info.Substring(info.Length - 1);//当前字符串最后一位[]
            }
           
            // This check runs on the whole of srcStr, not just near the break: if any dotted word,
            // angle, coordinate or time match exists anywhere, only this branch runs and the
            // character-class branches below are skipped, even when no match spans the cut.
            matches1 = Regex.Matches(srcStr, boundaryRegex + "|" + angularRegex + "|" + angularRegex2 + "|" +angularRegex3);//捕捉边缘数字或字母   
            if (matches1.Count > 0)
            {
                for (int a1 = 0; a1 < matches1.Count; a1++)
                {
                    // A match that starts inside info and ends beyond it spans the break. Example:
                    // srcStr "ab 12:30:45pm" cut after "ab 12:3" (length 7): the time match starts
                    // at 3 and ends at 13.
                    if ((matches1[a1].Index > 0) && (matches1[a1].Index < info.Length)
                        && (matches1[a1].Index + matches1[a1].Length) > info.Length)
                    {
                        // In the example the overshoot is 13 - 7 = 6, more than maxFuLength, so
                        // the token moves down; an overshoot of 3 or less skips to the next match,
                        // and if no other match spans the cut, info comes back unchanged.
                        if ((matches1[a1].Index + matches1[a1].Length) - info.Length <= maxFuLength)
                            continue;

                        // t1 is all text before the token, "ab " in the example, and becomes the
                        // line so the whole token starts the next line.
                        string t1 = srcStr.Substring(0, matches1[a1].Index);

                        if (t1 == "")
                        {
                            m1 = Regex.Match(matches1[a1].Value, "."); //寻找第一个字母
                            if (m1.Success == false)
                                break;
                            else
                            {
                                t1 = srcStr.Substring(0, matches1[a1].Index + m1.Length);
                                info = t1;
                            }
                        }
                        else
                        {
                            info = t1;
                        }                   
                        // Only the first spanning match is handled.
                        break;
                    }
                    else if (matches1[a1].Index == 0 && matches1[a1].Length > info.Length)//从头就跨过切点
                    {
                        // A token that begins the string and already runs past the cut cannot stay
                        // whole here, so nothing is taken; SplitLine then restores the original
                        // cut on a fresh line, or moves the whole segment to a new line otherwise.
                        info = "";
                        break;
                    }
                }
            }
            else if (Regex.IsMatch(cutStr, highSurrogateRegex))//前置符号
            {
                // The line would end with an opening symbol such as （, 《, $ or @. The run of such
                // symbols at the end of info is found; because cutStr itself matched, it holds at
                // least that character. Example: info "价格（" gives a run at index 2, and info
                // becomes "价格" so "（" opens the next line.
                matches1 = Regex.Matches(info, highSurrogateRegex + "$");
                // When the run is the whole of info it is dropped only if this line did not start
                // fresh; on a fresh line it stays, so the line is not left empty.
                if ((matches1.Count > 0) && (matches1[matches1.Count - 1].Index == 0 &&beforeIsNewLine == false) )
                {
                    info = info.Remove(matches1[matches1.Count - 1].Index);
                }
                else if (matches1[matches1.Count - 1].Index > 0)
                {
                    info = info.Remove(matches1[matches1.Count - 1].Index);
                }

            }          
            else if (Regex.IsMatch(cutStr, statisticRegex))//数据矫正
            {
                // The break falls after a digit or dot. The text after the cut is tested for a
                // number followed by closing marks; srcStr.Remove relies on info being a prefix of
                // srcStr.
                matches1 = Regex.Matches(srcStr.Remove(0, info.Length), "^(" + statisticRegex + ")" + @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+");

                if (matches1.Count > 0)
                {
                    // A number preceded by opening symbols, such as "（12" or "$3", is moved down
                    // together with those symbols.
                    matches1 = Regex.Matches(info, highSurrogateRegex + "(" + statisticRegex + ")$");
                    if (matches1.Count > 0)//删除前置，联合符号
                    {
                        // At index 0 on a non-fresh line info is emptied so the whole segment
                        // moves to the next line; on a fresh line the number is left split, since
                        // nothing shorter could go there.
                        if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                        {
                            info = info.Remove(matches1[matches1.Count - 1].Index);
                        }
                        else if (matches1[matches1.Count - 1].Index > 0)
                        {
                            info = info.Remove(matches1[matches1.Count - 1].Index);
                        }
                    }
                    else
                    {
                        // With no opening symbols before it, info is cut at the start of the last
                        // number match. Example: srcStr "总计120）" cut as "总计1": the rest "20）"
                        // matched above, the last match in info is "1" at index 2, and info
                        // becomes "总计".
                        matches1 = Regex.Matches(info, statisticRegex + "$");
                        if (matches1.Count > 0 )
                        {
                            if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                            {
                                info = info.Remove(matches1[matches1.Count - 1].Index);
                            }
                            else if (matches1[matches1.Count - 1].Index > 0)
                            {
                                info = info.Remove(matches1[matches1.Count - 1].Index);
                            }
                        }
                    }
                }
                else//不在最后
                {
                    // No closing mark follows the number; this checks whether the number simply
                    // continues past the break, as in "总计1" followed by "20元".
                    matches1 = Regex.Matches(srcStr.Remove(0, info.Length), "^" + statisticRegex);
                    if (matches1.Count > 0)
                    {
                        // Same removal as above: the number, with any opening symbols before it,
                        // goes to the next line.
                        matches1 = Regex.Matches(info, highSurrogateRegex + "(" + statisticRegex + ")$");
                        if (matches1.Count > 0)
                        {
                            if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                            {
                                info = info.Remove(matches1[matches1.Count - 1].Index);
                            }
                            else if (matches1[matches1.Count - 1].Index > 0)
                            {
                                info = info.Remove(matches1[matches1.Count - 1].Index);
                            }
                        }
                        else
                        {
                            matches1 = Regex.Matches(info, statisticRegex + "$");
                            if (matches1.Count > 0)
                            {
                                if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                                {
                                    info = info.Remove(matches1[matches1.Count - 1].Index);
                                }
                                else if (matches1[matches1.Count - 1].Index > 0)
                                {
                                    info = info.Remove(matches1[matches1.Count - 1].Index);
                                }
                            }
                        }
                    }
                    else
                    {
                        // The text after the break is not a number; if closing marks follow
                        // instead, a run of one or two is appended. Example: info "共12", rest
                        // "，其": the run "，" has length 1, so info becomes "共12，".
                        matches1 = Regex.Matches(srcStr.Remove(0, info.Length), "^" + @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+");
                        if (matches1.Count > 0)
                        {
                            if (matches1[0].Index == 0 && matches1[0].Length < maxFuLength)
                            {
                                info = info + matches1[0].Value;
                            }
                            else
                            {
                                // A run of three or more marks is too long to pull up, so a number
                                // with opening symbols before it moves down instead; a bare number
                                // is left in place here.
                                matches1 = Regex.Matches(info, highSurrogateRegex + "(" + statisticRegex + ")$");
                                if (matches1.Count > 0)
                                {
                                    if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                                    {
                                        info = info.Remove(matches1[matches1.Count - 1].Index);
                                    }
                                    else if (matches1[matches1.Count - 1].Index > 0)
                                    {
                                        info = info.Remove(matches1[matches1.Count - 1].Index);
                                    }
                                }
                            }
                        }
                        else if (info == "." && (srcStr.Length <= 1 || Regex.IsMatch(srcStr.Substring(1, 1), ensRegex) ||
                             Regex.IsMatch(srcStr.Substring(1, 1), @"[0-9]")))
                        {
                            info = "";
                        }
                    }
                }
            }    
            else if (Regex.IsMatch(cutStr, ensRegex))//字母矫正
            {
                // The break falls after a letter. First it checks whether the word continues past
                // the break and then ends in closing marks.
                matches1 = Regex.Matches(srcStr.Remove(0, info.Length), "^" + ensRegex + @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+");

                if (matches1.Count > 0)
                {
                   
                    // The match holds both the letters and the marks, so only very short tails are
                    // appended. Example: srcStr "cats, dogs" cut as "cat" gives "s," (length 2),
                    // and info becomes "cats,".
                    if (matches1[0].Index == 0 && matches1[0].Length<maxFuLength)
                    {
                        info = info + matches1[0].Value;
                    }
                    else
                    {
                        // Otherwise the trailing word, with any opening symbols before it such as
                        // "(" or "“", is cut off so it starts the next line; a word filling all of
                        // info is kept only on a fresh line.
                        matches1 = Regex.Matches(info, highSurrogateRegex + ensRegex + "$");
                        if (matches1.Count > 0)
                        {
                            if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                            {
                                info = info.Remove(matches1[matches1.Count - 1].Index);
                            }
                            else if ( matches1[matches1.Count - 1].Index > 0)
                            {
                                info = info.Remove(matches1[matches1.Count - 1].Index);
                            }
                        }
                        else
                        {
                            // Without opening symbols only the trailing letter run is cut off,
                            // under the same fresh-line rule.
                            matches1 = Regex.Matches(info, ensRegex + "$");
                            if (matches1.Count > 0)
                            {
                                if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                                {
                                    info = info.Remove(matches1[matches1.Count - 1].Index);
                                }
                                else if (matches1[matches1.Count - 1].Index > 0 )
                                {
                                    info = info.Remove(matches1[matches1.Count - 1].Index);
                                }
                            }
                        }

                    }

                }
                else
                {
                    // The word continues past the break with no marks after it. Example: srcStr
                    // "hello world" cut as "hello wo" leaves "rld" here.
                    matches1 = Regex.Matches(srcStr.Remove(0, info.Length), "^" + ensRegex );
                    if (matches1.Count > 0)
                    {                      
                        if (matches1[0].Index == 0 && matches1[0].Length < maxHeaderLength)
                        {
                            info =info +  matches1[0].Value;
                        }
                        else
                        {
                            matches1 = Regex.Matches(info, highSurrogateRegex + ensRegex + "$");
                            if (matches1.Count > 0)
                            {
                                if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                                {
                                    info = info.Remove(matches1[matches1.Count - 1].Index);
                                }
                                else if (matches1[matches1.Count - 1].Index > 0)
                                {
                                    info = info.Remove(matches1[matches1.Count - 1].Index);
                                }
                            }
                            else
                            {
                                // In the example the last letter run "wo" starts at index 6, so
                                // info becomes "hello " and "world" starts the next line whole; a
                                // word filling all of info stays on a fresh line and is broken
                                // there.
                                matches1 = Regex.Matches(info,  ensRegex + "$");
                                if (matches1.Count > 0)
                                {
                                    if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                                    {
                                        info = info.Remove(matches1[matches1.Count - 1].Index);
                                    }
                                    else if (matches1[matches1.Count - 1].Index > 0)
                                    {
                                        info = info.Remove(matches1[matches1.Count - 1].Index);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // The break falls at a word end and closing marks follow directly; a run
                        // of one or two is appended, while a longer run moves the word down
                        // instead.
                        matches1 = Regex.Matches(srcStr.Remove(0, info.Length), "^" + @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+");
                        if (matches1.Count > 0)
                        {
                            if (matches1[0].Index == 0 && matches1[0].Length < maxFuLength)
                            {
                                info = info + matches1[0].Value;
                            }
                            else
                            {
                                matches1 = Regex.Matches(info, highSurrogateRegex + ensRegex + "$");
                                if (matches1.Count > 0)
                                {
                                    if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                                    {
                                        info = info.Remove(matches1[matches1.Count - 1].Index);
                                    }
                                    else if (matches1[matches1.Count - 1].Index > 0)
                                    {
                                        info = info.Remove(matches1[matches1.Count - 1].Index);
                                    }
                                }
                                else
                                {
                                    matches1 = Regex.Matches(info, ensRegex + "$");
                                    if (matches1.Count > 0)
                                    {
                                        if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                                        {
                                            info = info.Remove(matches1[matches1.Count - 1].Index);
                                        }
                                        else if (matches1[matches1.Count - 1].Index > 0)
                                        {
                                            info = info.Remove(matches1[matches1.Count - 1].Index);
                                        }
                                    }
                                }
                            }

                        }
                    }
                }

            }     
            else if (Regex.IsMatch(cutStr, marksRegex))//不应该开头的符号,可能出现不匹配的情况
            {
                // The line already ends with a closing mark; if more marks follow the break and
                // that part is one or two characters, it is appended so the run stays together.
                matches1 = Regex.Matches(srcStr.Remove(0, info.Length), "^" + marksRegex);
                if (matches1.Count > 0)
                {
                    if (matches1[0].Index == 0 && matches1[0].Length < maxFuLength)
                    {
                        info = info + matches1[0].Value;
                    }
                    else
                    {
                        // A longer run cannot be pulled up, so the code tries in turn the last
                        // word with opening symbols, the last bare word, a number with opening
                        // symbols and finally the last number match; the first pattern that
                        // matches decides what moves down.
                        matches1 = Regex.Matches(info, highSurrogateRegex + ensRegex + "$");

                        if (matches1.Count > 0)
                        {
                            if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                            {
                                info = info.Remove(matches1[matches1.Count - 1].Index);
                            }
                            else if (matches1[matches1.Count - 1].Index > 0)
                            {
                                info = info.Remove(matches1[matches1.Count - 1].Index);
                            }
                        }
                        else
                        {
                            matches1 = Regex.Matches(info, ensRegex + "$");
                            if (matches1.Count > 0)
                            {
                                if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                                {
                                    info = info.Remove(matches1[matches1.Count - 1].Index);
                                }
                                else if (matches1[matches1.Count - 1].Index > 0)
                                {
                                    info = info.Remove(matches1[matches1.Count - 1].Index);
                                }
                            }
                            else
                            {
                                matches1 = Regex.Matches(info, highSurrogateRegex + "(" + statisticRegex + ")$");
                                if (matches1.Count > 0)
                                {
                                    if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                                    {
                                        info = info.Remove(matches1[matches1.Count - 1].Index);
                                    }
                                    else if (matches1[matches1.Count - 1].Index > 0)
                                    {
                                        info = info.Remove(matches1[matches1.Count - 1].Index);
                                    }
                                }
                                else
                                {
                                    matches1 = Regex.Matches(info, statisticRegex + "$");
                                    if (matches1.Count > 0)
                                    {
                                        if (matches1[matches1.Count - 1].Index == 0 && beforeIsNewLine == false)
                                        {
                                            info = info.Remove(matches1[matches1.Count - 1].Index);
                                        }
                                        else if (matches1[matches1.Count - 1].Index > 0)
                                        {
                                            info = info.Remove(matches1[matches1.Count - 1].Index);
                                        }
                                    }
                                    else
                                    {
                                        // Last fallback: tests the final element against the
                                        // opening-symbol class, then walks back over the run of
                                        // such symbols, counting in legth2 how many characters to
                                        // drop, with a surrogate pair counted as two.
                                        matches1 = Regex.Matches(info.Substring(info.Length - cutStr.Length), highSurrogateRegex);

                                        if (matches1.Count > 0 && matches1.Count > 0)
                                        {
                                            int legth2 = 1;
                                            for (int t1 = info.Length - 2; t1 >= 0; t1--)
                                            {
                                                string numStr;
                                                if (t1 > 1 && char.IsHighSurrogate(info[t1 - 1]) && char.IsLowSurrogate(info[t1]))
                                                {
                                                    t1 --;
                                                    legth2 ++;
                                                    numStr = info.Substring(t1, 2);
                                                }
                                                else
                                                {
                                                    numStr = info.Substring(t1, 1);
                                                }


                                                if (Regex.IsMatch(numStr, highSurrogateRegex))
                                                {
                                                    legth2 +=1;
                                                }
                                                else
                                                {
                                                    legth2 += 1;
                                                    break;
                                                }
                                            }

                                            // info is emptied only when the counted span reaches
                                            // its start and the line is not fresh; otherwise it is
                                            // left as it is.
                                            if (legth2 > 0 && info.Remove(info.Length - legth2) == "" && beforeIsNewLine == false)
                                            {
                                                info = info.Remove(info.Length - legth2);
                                            }
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
                else if (cutStr == "." && info.Length > 1)
                {
                    // A dot ends the line: text3 is the text element just before it and
                    // cutTextFuStr is the first character after the break.
                    StringInfo info1 = new StringInfo(info);

                    string text3 = info1.SubstringByTextElements(info1.LengthInTextElements - 2, 1);                    
                    string cutTextFuStr = srcStr.Remove(0, info.Length);
                    if (cutTextFuStr.Length > 0)
                    {
                        cutTextFuStr = cutTextFuStr.Substring(0, 1);
                    }
                    if (cutTextFuStr != "" && Regex.IsMatch(text3, ensRegex))
                    {
                        // A dot between a letter and a letter or digit, as in "a.b", is moved down
                        // so it does not end the line; the early return skips the second test.
                        if (Regex.IsMatch(cutTextFuStr, ensRegex ) || Regex.IsMatch(cutTextFuStr, @"[0-9]"))
                        {
                            info = info.Remove(info.Length - 1);
                            return info;
                        }
                    }
                   
                    // Also covers a digit before the dot, as in "3.14", so the dot goes down with
                    // the part that follows.
                    if (cutTextFuStr != "" && (Regex.IsMatch(text3, ensRegex) ||
                        Regex.IsMatch(text3, @"[0-9]")) && (Regex.IsMatch(cutTextFuStr, ensRegex) ||
                        Regex.IsMatch(cutTextFuStr, @"[0-9]")))
                    {
                        info = info.Remove(info.Length - 1);
                    }
                }
            }


            else if (next_Str.Trim()!= "")
            {
                // Default case for any other last character, such as a CJK character or a space,
                // taken only when the element that did not fit is not blank. It pulls a short run
                // of closing marks up from the next line. Example: info "你好", rest "。”下", run "。”"
                // of length 2, so info becomes "你好。”".
                matches1 = Regex.Matches(srcStr.Remove(0, info.Length), "^" + marksRegex);

               
                if (matches1.Count > 0 &&   matches1[0].Index == 0 && matches1[0].Length < maxFuLength)
                {
                    // A single dot is pulled up only when the character after it is not a letter
                    // or digit, so "3.14" or "a.b" is not split after the dot; a dot that ends
                    // srcStr is always pulled up.
                    if (matches1[0].Value == ".")//特殊的点加强
                    {
                        if (srcStr.Length > info.Length + 1)
                        {
                            string str1 = srcStr.Substring(info.Length + 1, 1);
                            if (str1 != "" && !Regex.IsMatch(str1, ensRegex) && !Regex.IsMatch(str1, @"[0-9]"))
                            {
                                info += matches1[0].Value;
                            }
                        }
                        else
                        {
                            info = info + matches1[0].Value;
                        }
                    }
                    else
                    {
                        info = info + matches1[0].Value;
                    }

                }
                else if (matches1.Count > 0 && matches1[0].Index == 0)
                {
                    // For a run of three or more marks only the part before its first dot-like
                    // character (．, ·, . or …) is pulled up, and only when that part is shorter
                    // than maxFuLength. Example: run "”）……" has "…" at index 2, so "”）" is
                    // appended.
                    m1 = Regex.Match(matches1[0].Value, @"[．·.…]+");
                    if (m1.Success == true && m1.Index != 0)
                    {
                        string testStr = matches1[0].Value.Remove(m1.Index);
                        if (testStr.Length < maxFuLength)
                        {
                            info = info + testStr;
                        }
                    }
                }



            }

            // Every change either appends text from the start of the rest or removes a tail, so
            // the result stays a prefix of srcStr; SplitLine relies on this when it cuts the
            // result's length off the segment.
            return info;
        }

        /// <summary>
        /// 分行处理字符串
        /// </summary>
        /// <param name="list">原始数据</param>
        /// <param name="newList">存储分行数据</param>
        /// <param name="show_Width">要显示的宽度</param>
        public static void SplitLine(List<ShowTipStr> list, List<ShowTipStr> newList,
            Graphics g, float space_Width,float show_Width, ref float height, float lineSpace,float wordSpace)
        {
            // Measured pixel width of the current segment, or of the prefix being built while
            // splitting.
            float mesSureLength;
            // Bounding size passed to MeasureText for single text elements.
            int maxMeasSureLength = 2000;
            Match m3; //匹配点或者 句子
            string mesuText;
            MatchCollection m2;//匹配
            // True when the current line holds nothing yet, or only whitespace after a break;
            // passed to AddStrToLine as beforeIsNewLine.
            bool blChacgeNewLine;
            // Set after a segment was used up exactly at a break or could not fit at all; the next
            // pass then writes a break before handling the segment at i.
            bool onLongWord = false;
            // Width left on the current line; reset to show_Width at every break.
            float Text_Width = show_Width;//计算残留宽度

            // i is moved back with i-- to reprocess a shortened or following segment, and the list
            // grows or shrinks inside the loop, so its count is read on every pass.
            for (int i = 0; i <list.Count; i++)//遍历链表
            { 
                if (onLongWord)//如果这个是长单字，需要更换新宽度
                {
                    bool boo1 = false;
                    if (list[i].str != "\n")
                    {
                        string info = list[i].str;
                        //******************* 把依赖符号错放前面的标点附加上去********************************
                        m3 = Regex.Match(info, marksRegex);
                        if (m3.Success && m3.Index == 0)
                        {
                            // The condition admits runs of length 1 to 3.
                            if (m3.Length < 3 || (m3.Length < 4 && m3.Length == 3))
                            {
                                newList.Add(new ShowTipStr(m3.Value, list[i].font, list[i].color,list[i].lever));
                                list[i].str = info.Remove(0, m3.Length);
                                // If the marks were the whole segment, i steps past it; the
                                // emptied segment stays in the list but is skipped.
                                if (list[i].str == "")
                                {
                                    i++;
                                }
                                boo1 = true;
                            }
                        }
                        //*****************************************************************
                        if (boo1 == false)
                        {
                            // Otherwise, if the last output piece ends in opening symbols, that
                            // run is removed from it and inserted at i as its own segment, so it
                            // starts the new line with the text it belongs to.
                            if (newList.Count > 0)
                            {
                                if (newList[newList.Count-1].str.Trim() != "" && newList[newList.Count-1].str.Trim()!="\n")
                                {
                                    info = newList[newList.Count-1].str;
                                    m2 = Regex.Matches(info, highSurrogateRegex);
                                    if (m2.Count > 0 && m2[m2.Count-1].Index + m2[m2.Count-1].Length == info.Length)
                                    {
                                        newList[newList.Count-1].str = info.Remove(m2[m2.Count-1].Index);
                                        list.Insert(i, new ShowTipStr(m2[m2.Count-1].Value, 
                                            newList[newList.Count - 1].font, 
                                            newList[newList.Count-1].color,
                                           newList[newList.Count-1].lever));
                                    }
                                }
                               
                            }
                        }
                        // Stepping past the last segment leaves nothing for a new line, so the
                        // loop ends without adding a break.
                        if (i == list.Count)
                        {
                            break;
                        }                          
                       
                        // Break entries always use the remark font and color, and height grows by
                        // that font's height plus lineSpace regardless of the segment's own font.
                        newList.Add(new ShowTipStr("\n", MainFrm.Cw.Remark_Text_Font, MainFrm.Cw.Remark_Text_Color, ""));//对于长单字，增加空行处理
                        height += (MainFrm.Cw.Remark_Text_Font.Height + lineSpace);
                        Text_Width = show_Width;
                    }
                    onLongWord = false;
                }
                //****************************************************************************************
                if (list[i].str == "\n")//这句认为还在当前行尾
                {
                    // An explicit "\n" segment is copied as a break and resets the width left.
                    newList.Add(new ShowTipStr("\n", MainFrm.Cw.Remark_Text_Font, MainFrm.Cw.Remark_Text_Color, ""));
                    Text_Width = show_Width;
                    height += (MainFrm.Cw.Remark_Text_Font.Height + lineSpace);
                }
                else if (list[i].str.Trim() == "")                  
                {
                    // Whitespace is costed at space_Width per character instead of being measured;
                    // if it does not fit, it is dropped and a break is written in its place.
                    mesSureLength = list[i].str.Length * space_Width;
                    if (mesSureLength < Text_Width)
                    {
                        newList.Add(new ShowTipStr(list[i].str, list[i].font,list[i].color,list[i].lever));
                        Text_Width = Text_Width - mesSureLength;
                    }
                    else
                    {
                        newList.Add(new ShowTipStr("\n", MainFrm.Cw.Remark_Text_Font, MainFrm.Cw.Remark_Text_Color, ""));
                        Text_Width = show_Width;
                        height += (MainFrm.Cw.Remark_Text_Font.Height + lineSpace);
                    }

                }
                else//不含有\n  然后还是一样使用测量方法
                {
                   
                    mesSureLength = 0;
                    // Each text element is measured on its own, a surrogate pair as one, and
                    // wordSpace is added after each; the sum is compared with the width left.
                    for (int a1 = 0; a1 < list[i].str.Length; a1++)
                    {
                        if ((a1 + 1) < list[i].str.Length && char.IsHighSurrogate(list[i].str[a1]))
                        {
                            mesSureLength += TextRenderer.MeasureText(g, 
                                list[i].str.Substring(a1, 2), list[i].font, 
                                new Size(maxMeasSureLength, maxMeasSureLength), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix)
                                .Width + wordSpace;
                            a1++;
                        }
                        else
                        {
                            mesSureLength += TextRenderer.MeasureText(g,
                               list[i].str[a1].ToString() , list[i].font,
                               new Size(maxMeasSureLength, maxMeasSureLength), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix)
                               .Width + wordSpace;

                        }
                    }

                    // The whole segment fits: copy it and reduce the width left.
                    if (mesSureLength < Text_Width  )
                    {
                        newList.Add(new ShowTipStr(list[i].str, list[i].font, list[i].color, list[i].lever));
                        Text_Width = Text_Width - mesSureLength;
                    }
                    else//分行
                    {
                        string mayNext = "";
                        mesuText = "";
                        mesSureLength = 0;
                        // Builds the longest prefix that fits, one element at a time, with the
                        // same measurement as above.
                        for (int a1 = 0; a1 < list[i].str.Length; a1++)
                        {
                            if ((a1+1) < list[i].str.Length && char.IsHighSurrogate(list[i].str[a1]))
                            {
                                mesSureLength += TextRenderer.MeasureText(g, list[i].str.Substring(a1, 2), list[i].font, new Size(maxMeasSureLength, maxMeasSureLength), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width + wordSpace;
                                mesuText += list[i].str[a1];
                                a1++;
                                mesuText += list[i].str[a1];
                            }
                            else
                            {
                                mesSureLength += TextRenderer.MeasureText(g, list[i].str[a1].ToString(), list[i].font, new Size(maxMeasSureLength, maxMeasSureLength), TextFormatFlags.NoPadding | TextFormatFlags.NoPrefix).Width + wordSpace;
                                mesuText += list[i].str[a1];
                            }
                            // The last wordSpace is not counted and 3 pixels of overshoot are
                            // allowed. Example: Text_Width 100, wordSpace 2, elements 20 wide:
                            // after five, 110 - 2 = 108 > 103, so the fifth becomes mayNext and
                            // four (88) stay. If nothing overshoots, the whole segment is taken
                            // and mayNext stays empty.
                            if (mesSureLength - wordSpace > Text_Width + 3)
                            {
                                if (mesuText.Length >= 2 &&char.IsLowSurrogate(mesuText[mesuText.Length-1]) && char.IsHighSurrogate(mesuText[mesuText.Length - 2]))
                                {
                                    mayNext = mesuText.Substring(mesuText.Length - 2);//下一行的字符串[没有其他操作的情况下]
                                    mesuText = mesuText.Remove(mesuText.Length - 2);//当前行字符串
                                }
                                else
                                {
                                    mayNext = mesuText.Substring(mesuText.Length - 1);//下一行的字符串[没有其他操作的情况下]
                                    mesuText = mesuText.Remove(mesuText.Length - 1);//当前行字符串
                                }

                                break;
                            }

                        }

                       
                        //***************截取字符串*******************************
                        if (mesuText == "" && Text_Width == show_Width)//行首也放不下一个字：至少放下这个字
                        {
                            // Even one element wider than a full line is placed, so each pass on a
                            // fresh line takes at least one element.
                            mesuText = mayNext;
                            mayNext = "";
                        }
                        if (mesuText.Length > 0)
                        {
                            // The line counts as fresh when nothing is output yet, the last entry
                            // is a break, the only entry is whitespace, or the last entry is
                            // whitespace right after "\n" or "\r\n".
                            if (newList.Count == 0 || newList[newList.Count - 1].str == "\n")
                            {
                                blChacgeNewLine = true;
                            }
                            else if (newList.Count == 1 && newList[newList.Count - 1].str.Trim() == "")
                            {
                                blChacgeNewLine = true;
                            }
                            else if (newList.Count>1 && newList[newList.Count-1].str.Trim()=="" && (newList[newList.Count - 2].str == "\n" || newList[newList.Count - 2].str == "\r\n"))
                            {
                                blChacgeNewLine = true;
                            }
                            else
                            {
                                blChacgeNewLine = false;
                            }
                            //试图为当前行；补全数据
                            string backup = mesuText;
                            // AddStrToLine may shorten, lengthen or empty the prefix; mayNext
                            // tells it what the first element past the cut is.
                            mesuText = AddStrToLine(blChacgeNewLine, list[i].str, mesuText,mayNext );

                            if (mesuText == "" && blChacgeNewLine == true)
                            {
                                mesuText = backup;//为避免出现空行，如果恢复。
                            }
                            if (mesuText != "")
                            {
                                // The prefix is cut off the segment in place, so its remainder is
                                // handled on the next pass.
                                list[i].str = list[i].str.Remove(0, mesuText.Length);
                                newList.Add(new ShowTipStr(mesuText, list[i].font, list[i].color, list[i].lever));
                            }


                            // Leftover text goes on a new line; otherwise the segment is used up
                            // and removed, and onLongWord makes the next segment open with a
                            // break.
                            if (list[i].str != "")
                            {
                                newList.Add(new ShowTipStr("\n", MainFrm.Cw.Remark_Text_Font, MainFrm.Cw.Remark_Text_Color, ""));
                                height += (MainFrm.Cw.Remark_Text_Font.Height + lineSpace);
                                Text_Width = show_Width;
                            }
                            else
                            {
                                list.RemoveAt(i);
                                onLongWord = true;
                            }

                            
                            // Step back so the same index is processed again: the remainder of
                            // this segment, or the following segment after RemoveAt.
                            i--;
                        }
                        else//长单字，换行
                        {
                            // Nothing fits in the width left on a line that is not fresh: the
                            // segment is retried after onLongWord starts a new line.
                            onLongWord = true;
                            i--;
                        }


                    }
                }
            }
        }
    }
}
