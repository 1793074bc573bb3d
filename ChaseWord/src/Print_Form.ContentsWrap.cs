/*
 * Trims the end of a candidate line of menu text so that a line break does not split a word, a
 * number, a protected token, or punctuation from the text it belongs to. MenuSplitLine reads info
 * (the text placed on the current line), the class member str, and the rest of myMenuStr[j] after
 * info's length, and reports back through its ref parameters. The branches are tried in a fixed
 * order, and the first one whose test on str succeeds decides the cut; most cuts remove info from
 * the index of the last regex match they find. isChange works as a toggle: when a cut would leave
 * info empty, a call with the flag unset empties info and sets it, while a call that arrives with
 * the flag set keeps info and clears it.
 */
using System.Text.RegularExpressions;

namespace ChaseWord;

public partial class Print_Form
{
    /// <summary>
    /// Every step reuses the shared matches member, so each new Regex.Matches call replaces the
    /// previous result. Computing the remainder with myMenuStr[j].Remove(0, info.Length) needs info
    /// to be no longer than myMenuStr[j]. addLen is assigned only in the double-width branch and
    /// otherwise keeps the caller's value.
    /// </summary>
    private void MenuSplitLine(ref string info, ref bool isChange, ref int addLen, int j)      //菜單截斷判斷
    {
        // Protected tokens are runs of letters joined by single dots or apostrophes (for example
        // "e.g" or "don't"), several degree/minute/second coordinate forms, a degrees N/E form,
        // and hh:mm:ss times with optional am/pm. The search covers all of info, not only its end.
        matches = Regex.Matches(info, "([A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+(\\.{1}|'{1}))+" +
            "[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+" +
            "|\\-*[1-9][0-9]*°[1-9][0-9]+'{1}[1-9][0-9]*\\\"\\-[1-9][0-9]*[d][1-9][0-9]*[m][0-9]+[s]" +
            "|-[1-9][0-9]*°[1-9][0-9]*\\.[0-9]+'\\-[1-9][0-9]*[d][1-9][0-9]*\\.[0-9]+[m]" +
            "|\\-[1-9][0-9]\\.[1-9][0-9]*°\\-[1-9][0-9]*\\.[1-9][0-9]*[d]" +
            "|[1-9][0-9]*°N,[1-9][0-9]*°'*[E]" +
            "|(am|AM|pm|PM)*[0-9]{2}:[0-9]{2}:[0-9]{2}(am|AM|pm|PM)*");     //菜單錯誤截斷字
        // A single hit anywhere in info discards the whole line content instead of cutting at the
        // token, and the method returns before any other branch is tried.
        if (matches.Count > 0)  //有菜單錯誤截斷字，全部捨去
        {
            // Example: with isChange false, info "at 10:30:00" becomes "" and isChange becomes
            // true; a repeat call with isChange true leaves info as passed and resets the flag.
            if (!isChange)
            {
                info = "";
                isChange = true;
            }
            else
            {
                isChange = false;
            }
            return;
        }
        // The test looks anywhere in str for opening-type marks such as opening brackets and
        // quotes, currency signs, #, @, &, ^, slashes and tildes, which should not end a line. It
        // runs before the number and letter tests, so a str that holds both such a mark and a
        // digit is handled here.
        if (Regex.IsMatch(str, @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^" +
            "&＆»＜<／/\\\\＼～〜､＿„〟" +
            "]+"))     //若 str 為菜單各式特殊字，調整至`info`應用
        {
            // The $ anchor ties the run to the very end of info, so for "Price (" the match "("
            // sits at index 6 and the cut keeps "Price ".
            matches = Regex.Matches(info, @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^" +
                "&＆»＜<／/\\\\＼～〜､＿„〟" +
                "]+$");       //取得 info 結尾的特殊字
            // If the trailing run is all of info, as with info "(", removing it leaves nothing, so
            // the toggle decides instead of a plain cut.
            if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
            {
                if (!isChange)      //若未改變，清除索引，並為清除改變用值
                {
                    info = info.Remove(matches[^1].Index);
                    isChange = true;
                }
                else
                {
                    isChange = false;
                }
            }
            else    //若終止索引值清除後不為空，進入應用
            {
                // Whenever a cut leaves text behind, info keeps the part before the match and the
                // flag is cleared.
                info = info.Remove(matches[^1].Index);
                isChange = false;
            }
            return;
        }
        // The number pattern allows optional currency signs, an optional minus sign, digits, then
        // an optional fraction and unit marks such as ℃, %, ‰ or °; the second alternative starts
        // at a decimal point. Because that alternative allows zero digits after the point, a str
        // of "." also passes this test and is handled here, not in the closing-punctuation branch.
        if (Regex.IsMatch(str, @"(\p{Sc})*(-?\d+)(\.*\d*℃*%*％*‰*°*)?|(\p{Sc})*(-?\.\d*)(℃*%*％*‰*°*)"))     //數字判斷
        {
            // The text after info is tested for starting with a number that is directly followed
            // by one or more opening-type marks, for example "12(" at the start of the next part.
            matches = Regex.Matches(myMenuStr[j].Remove(0, info.Length), @"^((\p{Sc})*(-?" +
            "\\d+)(\\.*\\d*℃*%*％*‰*°*)?|(\\p{Sc})*(-?\\.\\d*)(℃*%*％*‰*°*))" +
            "[#\\$\\(\\[\\{£¥\\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾" +
            "^&＆»＜<／/\\\\＼～〜､＿„〟]+");  //抓取數字後的尾標
            if (matches.Count > 0)  //判斷數字，若尾標後為項目截斷字，則可截斷
            {
                // Searches the end of info for an opening mark followed by a number; cutting at
                // the mark moves both to the next line, so "Set A (12" becomes "Set A ".
                matches = Regex.Matches(info, @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^" +
                "&＆»＜<／/\\\\＼～〜､＿„〟" +
                @"]+((\p{Sc})*(-?\d+)(\.*\d*℃*%*％*‰*°*)?|(\p{Sc})*(-?\.\d*)(℃*%*％*‰*°*))$");
                if (matches.Count > 0)       //若終止索引為項目截斷字+數字(後綴符號)，則截斷
                {
                    if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                    {
                        if (!isChange)      //若未改變，清除索引，並為清除改變用值
                        {
                            info = info.Remove(matches[^1].Index);
                            isChange = true;
                        }
                        else
                        {
                            isChange = false;
                        }
                    }
                    else    //若終止索引值清除後不為空，進入應用
                    {
                        info = info.Remove(matches[^1].Index);
                        isChange = false;
                    }
                }
                else
                {
                    // Without a leading mark, info is cut at the last number match it contains, so
                    // "Total 35" is cut at index 6 to "Total ".
                    matches = Regex.Matches(info, @"(\p{Sc})*(-?\d+)(\.*\d*℃*%*％*‰*°*)?|(\p{Sc})*(-?\.\d*)(℃*%*％*‰*°*)$");
                    if (matches.Count > 0)       //若終止索引為(符號字+)數字+項目截斷字時，僅截斷項目截斷字
                    {
                        if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                        {
                            if (!isChange)      //若未改變，清除索引，並為清除改變用值
                            {
                                info = info.Remove(matches[^1].Index);
                                isChange = true;
                            }
                            else
                            {
                                isChange = false;
                            }
                        }
                        else    //若終止索引值清除後不為空，進入應用
                        {
                            info = info.Remove(matches[^1].Index);
                            isChange = false;
                        }
                    }
                    else
                    {
                        // No number was found in info, so nothing is cut.
                        isChange = false;
                    }
                }
            }
            else    //若數字判斷TRUE但數字後綴非項目截斷字
            {
                // Here the text after info is searched with the number pattern alone, with no
                // trailing mark required; if it finds anything, the same two cuts as in the branch
                // above are tried on info.
                matches = Regex.Matches(myMenuStr[j].Remove(0, info.Length), @"^(\p{Sc})*(-?" +
                "\\d+)(\\.*\\d*℃*%*％*‰*°*)?|(\\p{Sc})*(-?\\.\\d*)(℃*%*％*‰*°*)");
                if (matches.Count > 0)
                {
                    // Example: info "Item (1" followed by "2) x" matches at the "(" and is cut to
                    // "Item ", so "(12" is not split.
                    matches = Regex.Matches(info, @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^" +
                "&＆»＜<／/\\\\＼～〜､＿„〟" +
                @"]+((\p{Sc})*(-?\d+)(\.*\d*℃*%*％*‰*°*)?|(\p{Sc})*(-?\.\d*)(℃*%*％*‰*°*))$");
                    if (matches.Count > 0)       //若數字後綴為尾巴截斷字，則可
                    {
                        if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                        {
                            if (!isChange)      //若未改變，清除索引，並為清除改變用值
                            {
                                info = info.Remove(matches[^1].Index);
                                isChange = true;
                            }
                            else
                            {
                                isChange = false;
                            }
                        }
                        else    //若終止索引值清除後不為空，進入應用
                        {
                            info = info.Remove(matches[^1].Index);
                            isChange = false;
                        }
                    }
                    else
                    {
                        // Example: info "Qty 1" followed by "5 pcs" is cut at index 4 to "Qty ",
                        // which keeps "15" together on the next line.
                        matches = Regex.Matches(info, @"(\p{Sc})*(-?\d+)(\.*\d*℃*%*％*‰*°*)?|(\p{Sc})*(-?\.\d*)(℃*%*％*‰*°*)$");
                        if (matches.Count > 0)       //若終止索引為數字+尾巴截斷字，則離開 "(符號字)?"／若單一數字則不截斷
                        {
                            if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                            {
                                if (!isChange)      //若未改變，清除索引，並為清除改變用值
                                {
                                    info = info.Remove(matches[^1].Index);
                                    isChange = true;
                                }
                                else
                                {
                                    isChange = false;
                                }
                            }
                            else    //若終止索引值清除後不為空，進入應用
                            {
                                info = info.Remove(matches[^1].Index);
                                isChange = false;
                            }
                        }
                        else
                        {
                            isChange = false;
                        }
                    }
                }
                else
                {
                    // The number pattern found nothing in the remaining text, so info is kept and
                    // the flag is cleared.
                    isChange = false;
                }
            }
        }
        else if (Regex.IsMatch(str, @"[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+"))  //字母判斷
        {
            // The letter class covers Latin, accented Latin, IPA, Greek and Cyrillic ranges. The
            // text after info is tested for a run of letters followed at once by closing-type
            // punctuation such as ) , . : ; ? or their full-width forms, which means a word
            // continues across the break and carries trailing punctuation with it.
            matches = Regex.Matches(myMenuStr[j].Remove(0, info.Length), @"^[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+" +
            "[!%\\),\\.:：;>?\\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\\*＊\\/＋\\+\\-－]+");    //抓取字母後的尾標，判斷是否為尾巴截斷字
            if (matches.Count > 0)
            {
                // If info ends with an opening mark followed by letters, the cut is made at the
                // mark, so "See (ref" becomes "See ".
                matches = Regex.Matches(info, @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^" +
                "&＆»＜<／/\\\\＼～〜､＿„〟" +
                "]+([A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+)$");      //判斷索引是否為項目截斷字+字母
                if (matches.Count > 0)       //若終止索引為項目截斷字+字母，則截掉字母後，若為空，則清除所有 info 的值
                {
                    if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                    {
                        if (!isChange)      //若未改變，清除索引，並為清除改變用值
                        {
                            info = info.Remove(matches[^1].Index);
                            isChange = true;
                        }
                        else
                        {
                            isChange = false;
                        }
                    }
                    else    //若終止索引值清除後不為空，進入應用
                    {
                        info = info.Remove(matches[^1].Index);
                        isChange = false;
                    }
                }
                else
                {
                    // Otherwise only the trailing letters are cut, so "Hello wor" followed by
                    // "ld." becomes "Hello ".
                    matches = Regex.Matches(info, @"[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+$");
                    if (matches.Count > 0)
                    {
                        if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                        {
                            if (!isChange)      //若未改變，清除索引，並為清除改變用值
                            {
                                info = info.Remove(matches[^1].Index);
                                isChange = true;
                            }
                            else
                            {
                                isChange = false;
                            }
                        }
                        else    //若終止索引值清除後不為空，進入應用
                        {
                            info = info.Remove(matches[^1].Index);
                            isChange = false;
                        }
                    }
                    else
                    {
                        isChange = false;
                    }
                }
            }
            else    //字母無尾標，進入判況
            {
                // Without trailing punctuation, the word counts as split only if the text after
                // info starts with a letter; a space or any other character there means info
                // already ends at a word boundary.
                matches = Regex.Matches(myMenuStr[j].Remove(0, info.Length), @"^[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+");   //判況字母後是否還有字母，有則截斷
                if (matches.Count > 0)   //後有字母
                {
                    // The same two cuts as above follow: first an opening mark plus letters, then
                    // bare trailing letters.
                    matches = Regex.Matches(info, @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝＄（［｛￡￥@＠＾^" +
                "&＆»＜<／/\\\\＼～〜､＿„〟" +
                "]+([A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+)$");      //判斷索引是否為項目截斷字+字母
                    if (matches.Count > 0)       //若尾標前的字母為項目截斷字+字母，則截斷字母後的尾標
                    {
                        if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                        {
                            if (!isChange)      //若未改變，清除索引，並為清除改變用值
                            {
                                info = info.Remove(matches[^1].Index);
                                isChange = true;
                            }
                            else
                            {
                                isChange = false;
                            }
                        }
                        else    //若終止索引值清除後不為空，進入應用
                        {
                            info = info.Remove(matches[^1].Index);
                            isChange = false;
                        }
                    }
                    else
                    {
                        matches = Regex.Matches(info, @"[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+$");      //判斷字母前索引是否為字母
                        if (matches.Count > 0)       //字母前為字母，則截掉字母前的索引
                        {
                            if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                            {
                                if (!isChange)      //若未改變，清除索引，並為清除改變用值
                                {
                                    info = info.Remove(matches[^1].Index);
                                    isChange = true;
                                }
                                else
                                {
                                    isChange = false;
                                }
                            }
                            else    //若終止索引值清除後不為空，進入應用
                            {
                                info = info.Remove(matches[^1].Index);
                                isChange = false;
                            }
                        }
                        else
                        {
                            isChange = false;
                        }
                    }
                }
                else
                {
                    // The next part does not start with a letter, so no cut is made.
                    isChange = false;
                }
            }
        }
        else if (Regex.IsMatch(str, @"[!%\),\.:：;>?\]}¢¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞>〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\*＊\/＋\+\-－]+"))  //尾巴截斷字判斷
        {
            // The closing-type set covers marks that should not open a line, such as ) , . : ; ! ?
            // ” 》 and their full-width forms, plus =, *, +, - and /. The text after info must
            // begin with one of them, and the Index == 0 check requires the first match to sit at
            // position 0.
            matches = Regex.Matches(myMenuStr[j].Remove(0, info.Length), @"^[!%\),\.:：;" +
            ">?\\]}¢" +
            "¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞" +
            ">〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\\*＊\\/＋\\+\\-－]+");   //去除尾巴上的尾巴，確認是否為尾巴截斷字
            // All the searches below run on info without its last str.Length characters, and in
            // this branch a cut is applied only when it would empty info. When text would remain,
            // info and isChange are left as they were, and the same holds when the next part does
            // not start with a closing mark.
            if (matches.Count > 0 && matches[0].Index == 0)     //各尾巴截斷字判斷，若真截斷後依前非為項目截斷字，則可截斷
            {
                // The checks run in this order: opening mark plus letters, bare letters, opening
                // mark plus number, bare number, and finally a double-width character. The first
                // pattern found decides.
                matches = Regex.Matches(info.Remove(info.Length - str.Length), @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝" +
                "＄" +
                @"（［｛￡￥@＠＾^&＆»＜<／/\\＼～〜､＿„〟]+([A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+)$");  //判斷終止索引是否為項目截斷字+字母
                if (matches.Count > 0)       //若終止索引為項目截斷字+字母，則截斷字母
                {
                    // The match index comes from the shortened string, which is a prefix of info,
                    // so the index is also a valid cut point in info itself.
                    if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                    {
                        if (!isChange)      //若未改變，清除索引，並為清除改變用值
                        {
                            info = info.Remove(matches[^1].Index);
                            isChange = true;
                        }
                        else
                        {
                            isChange = false;
                        }
                    }
                }
                else
                {
                    matches = Regex.Matches(info.Remove(info.Length - str.Length), @"[A-Za-zÀ-ÿĀ-ɏɐ-ʯͰ-ϿЀ-ԯá-þ]+$");
                    if (matches.Count > 0)       //判斷終止索引是否為字母
                    {
                        if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                        {
                            if (!isChange)      //若未改變，清除索引，並為清除改變用值
                            {
                                info = info.Remove(matches[^1].Index);
                                isChange = true;
                            }
                            else
                            {
                                isChange = false;
                            }
                        }
                    }
                    else
                    {
                        matches = Regex.Matches(info.Remove(info.Length - str.Length), @"[#\$\(\[\{£¥\^`‘“·〈《「『【〔〖〘〚〝﹙﹛﹝" +
                "＄" +
                "（［｛￡￥@＠＾^&＆»＜<／/\\\\＼～〜､＿„〟]+((\\p{Sc})*(-?\\d+)(\\.*\\d*℃*%*％*‰*°*)?|(\\p{Sc})*(-?\\.\\d*)(℃*%*％*‰*°*))$");      //判斷終止索引是否為項目截斷字+數字
                        if (matches.Count > 0)       //若終止索引為項目截斷字+數字，則截斷該數字
                        {
                            if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                            {
                                if (!isChange)      //若未改變，清除索引，並為清除改變用值
                                {
                                    info = info.Remove(matches[^1].Index);
                                    isChange = true;
                                }
                                else
                                {
                                    isChange = false;
                                }
                            }
                        }
                        else
                        {
                            // As in the other bare-number searches, this takes the last number
                            // match in the shortened text.
                            matches = Regex.Matches(info.Remove(info.Length - str.Length), @"(\p{Sc})*(-?\d+)(\.*\d*℃*%*％*‰*°*)?|(\p{Sc})*(-?\.\d*)(℃*%*％*‰*°*)$");
                            if (matches.Count > 0)       //判斷終止索引是否為數字
                            {
                                if (info.Remove(matches[^1].Index) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                                {
                                    if (!isChange)      //若未改變，清除索引，並為清除改變用值
                                    {
                                        info = info.Remove(matches[^1].Index);
                                        isChange = true;
                                    }
                                    else
                                    {
                                        isChange = false;
                                    }
                                }
                            }
                            else
                            {
                                // [^\x00-\xff] matches any UTF-16 unit above 0xFF, which covers
                                // CJK characters and also surrogate halves.
                                matches = Regex.Matches(info.Remove(info.Length - str.Length), @"[^\x00-\xff]$");
                                if (matches.Count > 0)       //若終止字後有雙字元文字(中、日、韓等)，需再截斷
                                {
                                    // addLen counts the UTF-16 units to drop from the end of info.
                                    // It starts at 1 for the final unit, and the loop walks left
                                    // from the unit before it.
                                    addLen = 1;
                                    // Each wide character adds one, a surrogate pair adds two, and
                                    // the first narrow character met is counted too before the
                                    // loop stops. Example: for "ab中。" the loop adds 1 for 中 and 1
                                    // for b, giving 3; for "a中文。" it reaches a and gives 4.
                                    for (int c = info.Length - 2; c >= 0; c--)    //查並數雙字串長度(左邊情況)
                                    {
                                        string checkWordLen_2;
                                        // A pair is recognised only when c > 1. Moving c back one
                                        // extra step stops the loop from visiting the high
                                        // surrogate again.
                                        if (c > 1 && char.IsHighSurrogate(info[c - 1]) && char.IsLowSurrogate(info[c]))
                                        {
                                            --c;
                                            ++addLen;
                                            checkWordLen_2 = info.Substring(c, 2);
                                        }
                                        else
                                        {
                                            checkWordLen_2 = info.Substring(c, 1);
                                        }
                                        if (Regex.IsMatch(checkWordLen_2, @"[^\x00-\xff]"))    //查並單雙字串位數(雙的算兩位計算)
                                        {
                                            ++addLen;
                                        }
                                        else
                                        {
                                            ++addLen;
                                            break;
                                        }
                                    }
                                    // The cut would drop addLen units from the end. For "a中文。"
                                    // that is all four, so the toggle applies; for "ab中。" the
                                    // result "a" is not empty, so info is left unchanged, though
                                    // addLen stays 3 for the caller.
                                    if (addLen > 0 && info.Remove(info.Length - addLen) == "")   //清除終止索引的值後，若為空，則清除所有 info 的值
                                    {
                                        if (!isChange)      //若未改變，清除索引，並為清除改變用值
                                        {
                                            info = info.Remove(info.Length - addLen);
                                            isChange = true;
                                        }
                                        else
                                        {
                                            isChange = false;
                                        }
                                    }
                                }
                                else
                                {
                                    // Nothing at the end of the shortened info matched any of the
                                    // patterns, so info is kept.
                                    isChange = false;
                                }
                            }
                        }
                    }
                }
            }
        }
        else if (Regex.IsMatch(str, @""))       //截斷前雙字元文字判斷
        {
            // This is the fallback branch: the empty pattern matches any string, so every str that
            // failed the earlier tests ends up here. It checks whether the text after info starts
            // with closing-type punctuation.
            MatchCollection tailMatches = Regex.Matches(myMenuStr[j].Remove(0, info.Length), @"^[!%\),\.:：;" +
            ">?\\]}¢" +
            "¨°ˇˉ―‖’”…‰′″›℃、。〃〉》」』】〕〗«＞" +
            ">〞﹚﹜﹞！＂％＇），．；？?］'｀｜｝￠〙〛〕‟=＝\\*＊\\/＋\\+\\-－]+"); //判斷截斷後第一個字是否為尾巴截斷字
            if (tailMatches.Count > 0 && tailMatches[0].Index == 0)     //若截斷後第一個字為尾巴截斷字，則將截斷前最後一個字移至下一行
            {
                if (!isChange)
                {
                    // This cut does not check for an empty result. Removing str moves the last
                    // piece to the next line together with the punctuation after it; for example,
                    // info "中文字" with str "字" and "。" following becomes "中文".
                    info = info.Remove(info.Length - str.Length);
                    isChange = true;
                }
                else
                {
                    isChange = false;
                }
            }
            else
            {
                // The next part does not begin with a closing mark, so the break stays where it
                // is.
                isChange = false;
            }
        }
    }
}
