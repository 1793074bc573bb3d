/*
 * Turns marked-up text into styled runs for printing on Print_Form. RefreshMarkdown runs a fixed
 * series of regex passes for paired markers (//, ** or *, _, ==, --, ~~, ``). Each pass writes a
 * one-character style code into the Lever of each matched entry in myChars_Text, then strips the
 * markers from both the string and that list so the two stay aligned. AddNewMyStr and
 * AddNewMemoStr split text into runs that share color, font and code, and append MyString entries
 * to myStrs or memoStrs through the shared scratch lists myCharList and myStrList. Prn_Picture_Add
 * and ZoomP shrink a stored base64 image to fit the print area and queue it in prn_Picture, while
 * ConvertLeverToInt and ConvertLeverToString map the codes 0-9, A-Z, a-y to 0..60 and back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static ChaseWord.MainFrm;

namespace ChaseWord
{
    public partial class Print_Form : Form
    { 
        /// <summary>
        /// 识别markdown文本格式
        /// 转换单字符等级
        /// 清除，换行单独处理
        /// </summary>
        /// <param name="str"></param>
        private void RefreshMarkdown(ref string str)
        {
            // Requires myChars_Text to hold exactly one entry per character of str, in the same
            // order. Every pass indexes that list by regex match positions in str, and
            // Clear_StyleString removes the same spans from both, so the alignment still holds for
            // the next pass.
            string tempS_Str = string.Empty;
            // FontStyle is a flags enum, so ToString gives a comma-separated list such as "Bold,
            // Underline, Strikeout". The tests below reduce it to a base code: V for underline
            // plus strikeout, U for strikeout only, T for underline only, A for neither.
            string tempS_Lever = MainFrm.Cw.Prn_text_Fnt.Style.ToString();
            // The combined case must be tested first, because a style holding both flags also
            // contains each name on its own and would otherwise stop at U or T.
            if (tempS_Lever.Contains("Underline", System.StringComparison.CurrentCulture) && tempS_Lever.Contains("Strikeout", System.StringComparison.CurrentCulture))
            {
                tempS_Lever = "V";
            }
            else if (tempS_Lever.Contains("Strikeout", System.StringComparison.CurrentCulture))
            {
                tempS_Lever = "U";
            }
            else if (tempS_Lever.Contains("Underline", System.StringComparison.CurrentCulture))
            {
                tempS_Lever = "T";
            }
            else
            {
                tempS_Lever = "A";
            }
            // Only entries still at the default A take the base code; entries that already carry
            // another code, such as B or C, keep it.
            for (int i = 0; i < myChars_Text.Count; i++)
            {
                if (myChars_Text[i].Lever == "A")
                    myChars_Text[i].Lever = tempS_Lever;
            }
            // The pattern needs two slashes, then one character outside the class of space, '|',
            // '^' and '/', then the shortest text up to the next two slashes. For "a//bc//d" it
            // matches "//bc//" at index 1 with length 6.
            matches = Regex.Matches(str, @"/{2}[^ |^/].*?/{2}");//用标记//进行强调
            // The second font's style is read only when at least one // span exists; with no span
            // tempS_Str stays empty and the loop below does not run.
            if (matches.Count > 0)
            {
                // The second font's style is reduced to VV, UU or TT in the same way. If it has
                // neither underline nor strikeout, the text stays as ToString gave it, no case in
                // the switch below matches, and matched entries keep p.
                tempS_Str = MainFrm.Cw.Prn_text_Fnt_Sec.Style.ToString();
                if (tempS_Str.Contains("Underline", System.StringComparison.CurrentCulture) && tempS_Str.Contains("Strikeout", System.StringComparison.CurrentCulture))
                {
                    tempS_Str = "VV";
                }
                else if (tempS_Str.Contains("Strikeout", System.StringComparison.CurrentCulture))
                {
                    tempS_Str = "UU";
                }
                else if (tempS_Str.Contains("Underline", System.StringComparison.CurrentCulture))
                {
                    tempS_Str = "TT";
                }
            }
            // Matches are handled from last to first because Clear_StyleString shortens str and
            // myChars_Text. Working backwards leaves the stored Index of every earlier match still
            // valid.
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                for (int j = matches[i].Index; j < matches[i].Index + matches[i].Length; j++)
                {
                    // Entries coded B, C or v are left alone. All others become p, then t, s or r
                    // when the second font carries the line styles named in the notes on the
                    // cases.
                    if (myChars_Text[j].Lever != "B" && myChars_Text[j].Lever != "C" && myChars_Text[j].Lever != "v")
                    {
                        myChars_Text[j].Lever = "p";
                        switch (tempS_Str)
                        {
                            case "VV":
                                myChars_Text[j].Lever = "t";//Bold Italic Strikeout Underline
                                break;
                            case "UU":
                                myChars_Text[j].Lever = "s";//Bold Italic Strikeout
                                break;
                            case "TT":
                                myChars_Text[j].Lever = "r";// Bold Italic Underline 
                                break;
                        }
                    }
                }
                // Strips the two-character marker at each end, so "a//bc//d" becomes "abcd" and
                // the four slash entries leave myChars_Text.
                Clear_StyleString(ref str, matches[i].Index, matches[i].Length, 2);
            }
            // At each position the double-star alternative is tried first, so "**x**" is one bold
            // match rather than two single-star matches. Single stars give italic.
            matches = Regex.Matches(str, @"\*{2}[^ |^\*].*?\*{2}|\*{1}[^ |^\*].*?\*{1}");//用标记*或**进行强调
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                for (int j = matches[i].Index; j < matches[i].Index + matches[i].Length; j++)
                {
                    // The bold or italic choice is made from the whole match, so every character
                    // in the span, markers included, takes the same branch.
                    if (matches[i].Value.StartsWith("**"))//粗体
                    {
                        // Bold maps the base codes A, T, U, V onto H, I, J, K, and B and C entries
                        // keep their code. For example, with an underlined first font the base is
                        // T, so the text inside "**x**" gets I.
                        if (myChars_Text[j].Lever != "B" && myChars_Text[j].Lever != "C")
                        {
                            myChars_Text[j].Lever = "H";
                            switch (tempS_Lever)
                            {
                                case "V":
                                    myChars_Text[j].Lever = "K";
                                    break;
                                case "U":
                                    myChars_Text[j].Lever = "J";
                                    break;
                                case "T":
                                    myChars_Text[j].Lever = "I";
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Italic follows the same scheme with L, M, N, O for A, T, U, V.
                        if (myChars_Text[j].Lever != "B" && myChars_Text[j].Lever != "C")
                        {
                            myChars_Text[j].Lever = "L";//斜体
                            switch (tempS_Lever)
                            {
                                case "V":
                                    myChars_Text[j].Lever = "O";
                                    break;
                                case "U":
                                    myChars_Text[j].Lever = "N";
                                    break;
                                case "T":
                                    myChars_Text[j].Lever = "M";
                                    break;
                            }
                        }
                    }
                }
                // The marker width follows the match: two characters for "**", one for "*".
                if (matches[i].Value.StartsWith("**"))
                {
                    Clear_StyleString(ref str, matches[i].Index, matches[i].Length, 2);
                }
                else
                {
                    Clear_StyleString(ref str, matches[i].Index, matches[i].Length, 1);
                }
            }
            // Underscore pairs use a one-character marker and map A, T, U, V to P, Q, R, S, again
            // sparing B and C.
            matches = Regex.Matches(str, @"_{1}[^ |^_].*?_{1}");//用标记_进行强调
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                for (int j = matches[i].Index; j < matches[i].Index + matches[i].Length; j++)
                {
                    if (myChars_Text[j].Lever != "B" && myChars_Text[j].Lever != "C")
                    {
                        myChars_Text[j].Lever = "P";
                        switch (tempS_Lever)
                        {
                            case "V":
                                myChars_Text[j].Lever = "S";
                                break;
                            case "U":
                                myChars_Text[j].Lever = "R";
                                break;
                            case "T":
                                myChars_Text[j].Lever = "Q";
                                break;
                        }
                    }
                }
                Clear_StyleString(ref str, matches[i].Index, matches[i].Length, 1);
            }
            // The == pass rewrites codes already set by the passes above, so it must run after
            // them. For example, H becomes J, L becomes N, p becomes s, and a plain A becomes U.
            // Codes without a case keep their value.
            matches = Regex.Matches(str, @"={2}[^ |^=].*?={2}");//用标记==进行强调，底色
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                for (int j = matches[i].Index; j < matches[i].Index + matches[i].Length; j++)
                {
                    switch (myChars_Text[j].Lever)
                    {
                        case "A":
                            myChars_Text[j].Lever = "U";
                            break;
                        case "H":
                            myChars_Text[j].Lever = "J";
                            break;
                        case "L":
                            myChars_Text[j].Lever = "N";
                            break;
                        case "P":
                            myChars_Text[j].Lever = "R";
                            break;
                        case "T":
                            myChars_Text[j].Lever = "V";
                            break;
                        case "V":
                            myChars_Text[j].Lever = "U";
                            break;
                        case "p":
                            myChars_Text[j].Lever = "s";
                            break;
                        case "TT":
                            myChars_Text[j].Lever = "t";
                            break;
 
                    }
                }
                Clear_StyleString(ref str, matches[i].Index, matches[i].Length, 2);//清除标记
            }            
            // The -- pass adds the underline variant. A, U and V go to T, H goes to I, L to M, P
            // to Q, J to K, N to O and R to S, and B, C, p, v become n, o, r, w.
            matches = Regex.Matches(str, @"\-{2}[^ |^\-].*?\-{2}");//用标记--进行强调，底色_匹配成功
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                for (int j = matches[i].Index; j < matches[i].Index + matches[i].Length; j++)
                {
                    switch (myChars_Text[j].Lever)
                    {
                        case "A":
                            myChars_Text[j].Lever = "T";
                            break;
                        case "B":
                            myChars_Text[j].Lever = "n";
                            break;
                        case "C":
                            myChars_Text[j].Lever = "o";
                            break;
                        case "H":
                            myChars_Text[j].Lever = "I";
                            break;
                        case "L":
                            myChars_Text[j].Lever = "M";
                            break;
                        case "P":
                            myChars_Text[j].Lever = "Q";
                            break;
                        case "J":
                            myChars_Text[j].Lever = "K";
                            break;
                        case "N":
                            myChars_Text[j].Lever = "O";
                            break;
                        case "R":
                            myChars_Text[j].Lever = "S";
                            break;
                        case "U":
                            myChars_Text[j].Lever = "T";
                            break;
                        case "V":
                            myChars_Text[j].Lever = "T";
                            break;
                        case "p":
                            myChars_Text[j].Lever = "r";
                            break;
                        case "UU":
                            myChars_Text[j].Lever = "t";
                            break;
                        case "v":
                            myChars_Text[j].Lever = "w";
                            break;
                    }
                }
                Clear_StyleString(ref str, matches[i].Index, matches[i].Length, 2);
            }
            // The ~~ pass folds each family to one code whatever its line style. A, T, U, V become
            // b; H to K become d; L to O become f; P to S become h. B and n become j, C and o
            // become l, p, r, s, t become q, and v becomes x.
            matches = Regex.Matches(str, @"~{2}[^ |^~].*?~{2}");//用标记~~进行强调，删除
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                for (int j = matches[i].Index; j < matches[i].Index + matches[i].Length; j++)
                {
                    switch (myChars_Text[j].Lever)
                    {
                        case "A":
                            myChars_Text[j].Lever = "b";
                            break;
                        case "T":
                            myChars_Text[j].Lever = "b";
                            break;
                        case "U":
                            myChars_Text[j].Lever = "b";
                            break;
                        case "V":
                            myChars_Text[j].Lever = "b";
                            break;
                        case "B":
                            myChars_Text[j].Lever = "j";
                            break;
                        case "C":
                            myChars_Text[j].Lever = "l";
                            break;
                        case "H":
                            myChars_Text[j].Lever = "d";
                            break;
                        case "I":
                            myChars_Text[j].Lever = "d";
                            break;
                        case "J":
                            myChars_Text[j].Lever = "d";
                            break;
                        case "K":
                            myChars_Text[j].Lever = "d";
                            break;
                        case "L":
                            myChars_Text[j].Lever = "f";
                            break;
                        case "M":
                            myChars_Text[j].Lever = "f";
                            break;
                        case "N":
                            myChars_Text[j].Lever = "f";
                            break;
                        case "O":
                            myChars_Text[j].Lever = "f";
                            break;
                        case "P":
                            myChars_Text[j].Lever = "h";
                            break;
                        case "Q":
                            myChars_Text[j].Lever = "h";
                            break;
                        case "R":
                            myChars_Text[j].Lever = "h";
                            break;
                        case "S":
                            myChars_Text[j].Lever = "h";
                            break;
                        case "n":
                            myChars_Text[j].Lever = "j";
                            break;
                        case "o":
                            myChars_Text[j].Lever = "l";
                            break;                        
                        case "p":
                            myChars_Text[j].Lever = "q";
                            break;
                        case "r":
                            myChars_Text[j].Lever = "q";
                            break;                        
                        case "s":
                            myChars_Text[j].Lever = "q";
                            break;
                        case "t":
                            myChars_Text[j].Lever = "q";
                            break;
                        case "v":
                            myChars_Text[j].Lever = "x";
                            break;
                    }
                }
                Clear_StyleString(ref str, matches[i].Index, matches[i].Length, 2);
            }
            // The `` pass runs last and folds again. The plain family and b become c, the d family
            // e, the f family g, and the h family i. B, j, n become k, C, l, o become m, p, q, r,
            // s, t become u, and v and w become y. Each pass keys on codes left by the ones
            // before, so changing the pass order changes the result.
            matches = Regex.Matches(str, @"`{2}[^ |^`].*?`{2}");//用标记`强调，删除带下划线
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                for (int j = matches[i].Index; j < matches[i].Index + matches[i].Length; j++)
                {
                    switch (myChars_Text[j].Lever)
                    {
                        case "A":
                            myChars_Text[j].Lever = "c";
                            break;
                        case "B":
                            myChars_Text[j].Lever = "k";
                            break;
                        case "C":
                            myChars_Text[j].Lever = "m";
                            break;
                        case "H":
                            myChars_Text[j].Lever = "e";
                            break;
                        case "I":
                            myChars_Text[j].Lever = "e";
                            break;
                        case "J":
                            myChars_Text[j].Lever = "e";
                            break;
                        case "K":
                            myChars_Text[j].Lever = "e";
                            break;
                        case "L":
                            myChars_Text[j].Lever = "g";
                            break;
                        case "M":
                            myChars_Text[j].Lever = "g";
                            break;
                        case "N":
                            myChars_Text[j].Lever = "g";
                            break;
                        case "O":
                            myChars_Text[j].Lever = "g";
                            break;
                        case "P":
                            myChars_Text[j].Lever = "i";
                            break;
                        case "Q":
                            myChars_Text[j].Lever = "i";
                            break;
                        case "R":
                            myChars_Text[j].Lever = "i";
                            break;
                        case "S":
                            myChars_Text[j].Lever = "i";
                            break;                        
                        case "T":
                            myChars_Text[j].Lever = "c";
                            break;
                        case "U":
                            myChars_Text[j].Lever = "c";
                            break;
                        case "V":
                            myChars_Text[j].Lever = "c";
                            break;
                        case "b":
                            myChars_Text[j].Lever = "c";
                            break;
                        case "j":
                            myChars_Text[j].Lever = "k";
                            break;
                        case "n":
                            myChars_Text[j].Lever = "k";
                            break;
                        case "l":
                            myChars_Text[j].Lever = "m";
                            break;
                        case "o":
                            myChars_Text[j].Lever = "m";
                            break;
                        case "s":
                            myChars_Text[j].Lever = "u";
                            break;
                        case "q":
                            myChars_Text[j].Lever = "u";
                            break;
                        case "d":
                            myChars_Text[j].Lever = "e";
                            break;
                        case "f":
                            myChars_Text[j].Lever = "g";
                            break;
                        case "h":
                            myChars_Text[j].Lever = "i";
                            break;
                        case "p":
                            myChars_Text[j].Lever = "u";
                            break;
                        case "r":
                            myChars_Text[j].Lever = "u";
                            break;
                        case "t":
                            myChars_Text[j].Lever = "u";
                            break;
                        case "v":
                            myChars_Text[j].Lever = "y";
                            break;
                        case "w":
                            myChars_Text[j].Lever = "y";
                            break;
                    }
                }
                Clear_StyleString(ref str, matches[i].Index, matches[i].Length, 2);
            }
        }
        /// <summary>
        /// Removes len marker characters from each end of the span given by start and length, in
        /// both str and myChars_Text. The tail is removed first so that start still points at the
        /// head marker; removing the head first would shift the tail left by len. Example: start 1,
        /// length 6, len 2 removes indices 5-6, then 1-2.
        /// </summary>
        private void Clear_StyleString(ref string str, int start, int length,int len)
        {
            str = str.Remove(start + length - len, len);
            str = str.Remove(start, len);
            // The list removals repeat the string removals at the same positions, in the same
            // order, so each character keeps exactly one entry.
            myChars_Text.RemoveRange(start + length - len, len);
            myChars_Text.RemoveRange(start, len);
        }
        /// <summary>
        /// Maps a one-character code to its position in the sequence 0-9, A-Z, a-y: "0" gives 0,
        /// "A" 10, "Z" 35, "a" 36 and "y" 60. Any other value, including "z", null or a longer
        /// string, matches no case and returns 10, the same as "A".
        /// </summary>
        private static int ConvertLeverToInt(string leverStr)
        {
            int lever = 10;
            switch (leverStr)
            {
                case "0":
                    lever = 0;
                    break;
                case "1":
                    lever = 1;
                    break;
                case "2":
                    lever = 2;
                    break;
                case "3":
                    lever = 3;
                    break;
                case "4":
                    lever = 4;
                    break;
                case "5":
                    lever = 5;
                    break;
                case "6":
                    lever = 6;
                    break;
                case "7":
                    lever = 7;
                    break;
                case "8":
                    lever = 8;
                    break;
                case "9":
                    lever = 9;
                    break;
                case "A":
                    lever = 10;
                    break;
                case "B":
                    lever = 11;
                    break;
                case "C":
                    lever = 12;
                    break;
                case "D":
                    lever = 13;
                    break;
                case "E":
                    lever = 14;
                    break;
                case "F":
                    lever = 15;
                    break;
                case "G":
                    lever = 16;
                    break;
                case "H":
                    lever = 17;
                    break;
                case "I":
                    lever = 18;
                    break;
                case "J":
                    lever = 19;
                    break;
                case "K":
                    lever = 20;
                    break;
                case "L":
                    lever = 21;
                    break;
                case "M":
                    lever = 22;
                    break;
                case "N":
                    lever = 23;
                    break;
                case "O":
                    lever = 24;
                    break;
                case "P":
                    lever = 25;
                    break;
                case "Q":
                    lever = 26;
                    break;
                case "R":
                    lever = 27;
                    break;
                case "S":
                    lever = 28;
                    break;
                case "T":
                    lever = 29;
                    break;
                case "U":
                    lever = 30;
                    break;
                case "V":
                    lever = 31;
                    break;
                case "W":
                    lever = 32;
                    break;
                case "X":
                    lever = 33;
                    break;
                case "Y":
                    lever = 34;
                    break;
                case "Z":
                    lever = 35;
                    break;
                case "a":
                    lever = 36;
                    break;
                case "b":
                    lever = 37;
                    break;
                case "c":
                    lever = 38;
                    break;
                case "d":
                    lever = 39;
                    break;
                case "e":
                    lever = 40;
                    break;
                case "f":
                    lever = 41;
                    break;
                case "g":
                    lever = 42;
                    break;
                case "h":
                    lever = 43;
                    break;
                case "i":
                    lever = 44;
                    break;
                case "j":
                    lever = 45;
                    break;
                case "k":
                    lever = 46;
                    break;
                case "l":
                    lever = 47;
                    break;
                case "m":
                    lever = 48;
                    break;
                case "n":
                    lever = 49;
                    break;
                case "o":
                    lever = 50;
                    break;
                case "p":
                    lever = 51;
                    break;
                case "q":
                    lever = 52;
                    break;
                case "r":
                    lever = 53;
                    break;
                case "s":
                    lever = 54;
                    break;
                case "t":
                    lever = 55;
                    break;
                case "u":
                    lever = 56;
                    break;
                case "v":
                    lever = 57;
                    break;
                case "w":
                    lever = 58;
                    break;
                case "x":
                    lever = 59;
                    break;
                case "y":
                    lever = 60;
                    break;
            }
            return lever;
        }
        /// <summary>
        /// Inverse of ConvertLeverToInt over 0..60, so converting any listed code to an int and
        /// back returns the same code. Values outside 0..60 return "A".
        /// </summary>
        private static string ConvertLeverToString(int lever)
        {
            string str = "A";
            switch (lever)
            {
                case 0:
                    str = "0";
                    break;
                case 1:
                    str = "1";
                    break;
                case 2:
                    str = "2";
                    break;
                case 3:
                    str = "3";
                    break;
                case 4:
                    str = "4";
                    break;
                case 5:
                    str = "5";
                    break;
                case 6:
                    str = "6";
                    break;
                case 7:
                    str = "7";
                    break;
                case 8:
                    str = "8";
                    break;
                case 9:
                    str = "9";
                    break;
                case 10:
                    str = "A";
                    break;
                case 11:
                    str = "B";
                    break;
                case 12:
                    str = "C";
                    break;
                case 13:
                    str = "D";
                    break;
                case 14:
                    str = "E";
                    break;
                case 15:
                    str = "F";
                    break;
                case 16:
                    str = "G";
                    break;
                case 17:
                    str = "H";
                    break;
                case 18:
                    str = "I";
                    break;
                case 19:
                    str = "J";
                    break;
                case 20:
                    str = "K";
                    break;
                case 21:
                    str = "L";
                    break;
                case 22:
                    str = "M";
                    break;
                case 23:
                    str = "N";
                    break;
                case 24:
                    str = "O";
                    break;
                case 25:
                    str = "P";
                    break;
                case 26:
                    str = "Q";
                    break;
                case 27:
                    str = "R";
                    break;
                case 28:
                    str = "S";
                    break;
                case 29:
                    str = "T";
                    break;
                case 30:
                    str = "U";
                    break;
                case 31:
                    str = "V";
                    break;
                case 32:
                    str = "W";
                    break;
                case 33:
                    str = "X";
                    break;
                case 34:
                    str = "Y";
                    break;
                case 35:
                    str = "Z";
                    break;
                case 36:
                    str = "a";
                    break;
                case 37:
                    str = "b";
                    break;
                case 38:
                    str = "c";
                    break;
                case 39:
                    str = "d";
                    break;
                case 40:
                    str = "e";
                    break;
                case 41:
                    str = "f";
                    break;
                case 42:
                    str = "g";
                    break;
                case 43:
                    str = "h";
                    break;
                case 44:
                    str = "i";
                    break;
                case 45:
                    str = "j";
                    break;
                case 46:
                    str = "k";
                    break;
                case 47:
                    str = "l";
                    break;
                case 48:
                    str = "m";
                    break;
                case 49:
                    str = "n";
                    break;
                case 50:
                    str = "o";
                    break;
                case 51:
                    str = "p";
                    break;
                case 52:
                    str = "q";
                    break;
                case 53:
                    str = "r";
                    break;
                case 54:
                    str = "s";
                    break;
                case 55:
                    str = "t";
                    break;
                case 56:
                    str = "u";
                    break;
                case 57:
                    str = "v";
                    break;
                case 58:
                    str = "w";
                    break;
                case 59:
                    str = "x";
                    break;
                case 60:
                    str = "y";
                    break;
            }
            return str;
        }
        /// <summary>
        /// 添加图片
        /// </summary>
        /// <param name="old_Str"></param>
        /// <param name="new_Str"></param>
        private void Prn_Picture_Add(string old_Str, string new_Str)
        {
            // Every entry whose Pic_Name equals old_Str is processed, so duplicate names each add
            // their own entry to prn_Picture under new_Str. With no match, nothing is added.
            for (int i = 0; i < MainFrm.MyPictureList.Count; i++)
            {
                if (MainFrm.MyPictureList[i].Pic_Name == old_Str)
                {
                    using MemoryStream btmStrim = new MemoryStream(Convert.FromBase64String(MainFrm.MyPictureList[i].Pic_Stream));
                    // Pic_Stream holds base64 image bytes. Convert.FromBase64String throws
                    // FormatException on malformed text and Image.FromStream throws on unreadable
                    // data; neither is caught here.
                    Image img = Image.FromStream(btmStrim);
                    float p = 1;
                    // The copy is given the source's DPI so that the size arithmetic below yields
                    // the same physical size as the original image.
                    Bitmap newbtm = new Bitmap(img);
                    newbtm.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                    // Width in hundredths of an inch is pixels * 100 / DPI. Example: 1200 px at 96
                    // DPI gives 1250. If prn_width is 800, then p = 0.64 and the bitmap is scaled
                    // to 768 px, which is 800 at 96 DPI.
                    float w = (float)img.Width * 100 / img.HorizontalResolution;
                    // When the image already fits the width, p stays 1 and no scaling happens.
                    if (w > this.prn_width)
                    {
                        p = this.prn_width / w;
                        newbtm = ZoomP(newbtm, p, p);
                    }
                    // The height check runs on the bitmap that may already be shrunk, so an image
                    // still too tall after fitting the width is scaled again. Both steps use one
                    // factor for both axes, so the aspect ratio is kept.
                    float h = (float)newbtm.Height * 100 / img.VerticalResolution;
                    if (h > this.prn_Height)
                    {
                        p = this.prn_Height / h;
                        newbtm = ZoomP(newbtm, p, p);
                    }
                    // The final size, in the same hundredths-of-an-inch units and truncated to
                    // int, is stored with the picture.
                    int width = (int)(newbtm.Width * 100 / newbtm.HorizontalResolution);
                    int height = (int)(newbtm.Height * 100 / newbtm.VerticalResolution);
                    using MemoryStream btmStrim2 = new MemoryStream();
                    // Always re-encoded as JPEG, whatever the source format, and stored as base64
                    // in the new entry, while the entry in MyPictureList keeps its original data.
                    newbtm.Save(btmStrim2, ImageFormat.Jpeg);
                    string btmStr = Convert.ToBase64String(btmStrim2.ToArray());
                    Cw_PrintPic Cw_Prn = new Cw_PrintPic
                    {
                        Pic_Index = this.prn_width,
                        Pic_Name = new_Str,
                        Pic_Stream = btmStr,
                        Pic_Width = width,
                        Pic_Height = height,
                    };
                    prn_Picture.Add(Cw_Prn);
                }
            }
        }
        /// <summary>
        /// 缩放比
        /// </summary>
        /// <param name="img"></param>
        /// <param name="s"></param>
        /// <param name="v"></param>
        /// <returns></returns>
        private static Bitmap ZoomP(Bitmap img, float s, float v)
        {
            // The target size is the source size times the factors, truncated: 1200 * 0.64 gives
            // 768. The 32bpp RGB format has no alpha channel, and Clear paints white first, so
            // transparent areas of the source come out white.
            Bitmap bitmap = new Bitmap((int)(img.Width * s), (int)(img.Height * v), PixelFormat.Format32bppRgb);
            bitmap.SetResolution(img.HorizontalResolution, img.VerticalResolution);
            Graphics graphics = Graphics.FromImage(bitmap);
            graphics.Clear(Color.White);
            // The scale transform lets the draw call use the source's full pixel size and still
            // land inside the smaller bitmap.
            graphics.ScaleTransform(s, v);
            graphics.DrawImage(img, 0, 0, img.Width, img.Height);
            // The caller's bitmap is left as it was; only the new scaled bitmap is returned.
            img = bitmap;

            return img;
        }

        /// <summary>
        /// Splits one piece of text into MyString runs appended to myStrs, which is never cleared
        /// here. Null or empty text adds nothing. The marker strings P, spaceLineFlag, "\n" and
        /// "\r\n" pass through as one entry. Levers other than X and Y get a plain split at
        /// whitespace. X and Y go through the memo markup path, where each run's font, color and
        /// code come from its characters.
        /// </summary>
        private void AddNewMyStr(string str, Font font, Color color, string lever, byte flag)
        {
            if (!string.IsNullOrEmpty(str))
            {
                if (str != "P" && str != spaceLineFlag && str != "\n" && str != "\r\n")
                {
                    string tempStr = "";
                    string leverS = "";
                    Color tempColor = color;
                    // myCharList and myStrList are shared scratch lists on the form, reset here so
                    // that characters from an earlier call are not mixed in.
                    myCharList.Clear();
                    myStrList.Clear();
                    if (lever != "X" && lever != "Y")
                    {
                        //字符识别
                        for (int i = 0; i < str.Length; i++)
                        {
                            // Each character becomes one ShowTipChar with the caller's font and
                            // color and an empty code, so myCharList indices equal string indices
                            // and the whitespace match positions below can index it directly.
                            ShowTipChar s = new ShowTipChar(str[i].ToString(), font, color,"");
                            myCharList.Add(s);
                        }
                        // Whitespace characters get Color.Empty. That differs from any caller
                        // color except Color.Empty itself, so the grouping loop breaks the text at
                        // each change between words and spaces.
                        MatchCollection mcs = Regex.Matches(str, @"\s+");//匹配所有空白字符
                        for (int i = 0; i < mcs.Count; i++)
                        {
                            for (int j = mcs[i].Index; j < mcs[i].Index + mcs[i].Length; j++)
                            {
                                myCharList[j].color = Color.Empty;
                            }
                        }
                        // Groups characters by that color. Example: "ab cd" in red yields "ab", "
                        // ", "cd". Each run is added with the caller's font, color and lever; the
                        // per-character color only decides where runs split. Leading whitespace
                        // adds no empty run because tempStr is still empty at the first change.
                        for (int i = 0; i < myCharList.Count; i++)
                        {
                            if (myCharList[i].color != tempColor)
                            {
                                if (!string.IsNullOrEmpty(tempStr))
                                {
                                    myStrs.Add(new MyString(tempStr, font, color, lever, flag));
                                }
                                tempColor = myCharList[i].color;
                                tempStr = myCharList[i].str.ToString();
                            }
                            else
                            {
                                tempStr = tempStr + myCharList[i].str.ToString();
                            }
                        }
                        if (!string.IsNullOrEmpty(tempStr))
                        {
                            myStrs.Add(new MyString(tempStr, font, color, lever, flag));
                        }

                    }
                    else
                    {
                        //格式化标记符，如“{1}”格式侦测
                        MemoString_FormatFlag(ref str);
                        //进行标记解析识别
                        int strIndex = 0;
                        // The anchored pattern needs a literal '^', then Prn_M_Before, Prn_M_Info,
                        // one or more digits and Prn_M_Last, with a backslash put before the
                        // before and last markers so that a punctuation marker is matched
                        // literally. When the text starts this way, the first entry of
                        // myChars_Memo is skipped.
                        if (Regex.IsMatch(str, "^\\" + "^" + "\\" + MainFrm.Cw.Prn_M_Before + MainFrm.Cw.Prn_M_Info + @"\d+" + "\\" + MainFrm.Cw.Prn_M_Last))
                        {
                            strIndex = 1;
                        }
                        // myChars_Memo is read after MemoString_FormatFlag has been called on str.
                        // Entries at code A become plain characters in the current font and color,
                        // carrying A as their code; any other entry is passed by index to
                        // Memo_FormatMarkDownFlag.
                        for (int i = strIndex; i < myChars_Memo.Count; i++)
                        {
                            if (myChars_Memo[i].Lever == "A")
                            {
                                ShowTipChar s = new ShowTipChar(myChars_Memo[i].Ch_Str.ToString(), font, color, myChars_Memo[i].Lever);
                                myCharList.Add(s);
                            }
                            else
                            {
                                Memo_FormatMarkDownFlag(i);
                            }
                        }
                        // Builds runs from myCharList, with the font and color parameters and
                        // leverS holding the current run's state as the walk proceeds. A
                        // whitespace character closes a run that has visible text and starts a new
                        // run of its own.
                        for (int i = 0; i < myCharList.Count; i++)
                        {
                            // Trim removes every Unicode whitespace character, so tabs and
                            // non-breaking spaces count as blank here too.
                            if (myCharList[i].str.Trim() == "")//空格风格移除
                            {
                                if (tempStr.Trim() != "")
                                {
                                    if (i > 0)//空格风格移除
                                    {
                                        // The code of the character just before the space picks
                                        // the run's lever. For the lowercase codes b to u it
                                        // becomes lever plus leverS, for example "X" + "c" = "Xc";
                                        // otherwise the plain lever is used.
                                        if (myCharList[i - 1].lever == "b" || myCharList[i - 1].lever == "c" || myCharList[i - 1].lever == "d" || myCharList[i - 1].lever == "e" || myCharList[i - 1].lever == "f" || myCharList[i - 1].lever == "g" || myCharList[i - 1].lever == "h" || myCharList[i - 1].lever == "i" || myCharList[i - 1].lever == "j" || myCharList[i - 1].lever == "k" || myCharList[i - 1].lever == "l" || myCharList[i - 1].lever == "m" || myCharList[i - 1].lever == "n" || myCharList[i - 1].lever == "o" || myCharList[i - 1].lever == "p" || myCharList[i - 1].lever == "q" || myCharList[i - 1].lever == "r" || myCharList[i - 1].lever == "s" || myCharList[i - 1].lever == "t" || myCharList[i - 1].lever == "u")
                                        {
                                            myStrs.Add(new MyString(tempStr, font, color, lever + leverS, flag));
                                        }
                                        else
                                        {
                                            myStrs.Add(new MyString(tempStr, font, color, lever, flag));
                                        }
                                    }
                                    else
                                    {
                                        myStrs.Add(new MyString(tempStr, font, color, lever, flag));
                                    }
                                    // The space opens a new run, and the run state takes its
                                    // color, font and code.
                                    color = myCharList[i].color;
                                    font = myCharList[i].font;
                                    tempStr = myCharList[i].str;
                                    leverS = myCharList[i].lever;
                                }
                                else
                                {
                                    // Whitespace after whitespace, or before any visible text, is
                                    // appended to the pending run.
                                    tempStr += myCharList[i].str;
                                }
                            }
                            else
                            {
                                // A visible character starts a new run when its color, font name,
                                // font style or code differs from the run's. Font size is not
                                // compared, so characters that differ only in size stay in one
                                // run.
                                if (myCharList[i].color != color || myCharList[i].font.Name != font.Name || myCharList[i].font.Style != font.Style || myCharList[i].lever != leverS)
                                {
                                    if (tempStr != "")
                                    {
                                        // The same lever rule as for spaces, keyed this time on
                                        // the run's own code leverS.
                                        if (leverS == "b" || leverS == "c" || leverS == "d" || leverS == "e" || leverS == "f" || leverS == "g" || leverS == "h" || leverS == "i" || leverS == "j" || leverS == "k" || leverS == "l" || leverS == "m" || leverS == "n" || leverS == "o" || leverS == "p" || leverS == "q" || leverS == "r" || leverS == "s" || leverS == "t" || leverS == "u")
                                        {
                                            myStrs.Add(new MyString(tempStr, font, color, lever + leverS, flag));
                                        }
                                        else
                                        {
                                            myStrs.Add(new MyString(tempStr, font, color, lever, flag));
                                        }
                                    }
                                    else
                                    {
                                        myStrs.Add(new MyString(tempStr, font, color, lever, flag));
                                    }

                                    // The new run's state is taken from the character that caused
                                    // the break.
                                    color = myCharList[i].color;
                                    font = myCharList[i].font;
                                    tempStr = myCharList[i].str;
                                    leverS = myCharList[i].lever;
                                }
                                else if (tempStr.Trim() == "" && tempStr.Length > 0)
                                {
                                    // Pure whitespace before a visible character is flushed as its
                                    // own entry with lever plus leverS, whichever code leverS
                                    // holds.
                                    myStrs.Add(new MyString(tempStr, font, color, lever + leverS, flag));
                                    color = myCharList[i].color;
                                    font = myCharList[i].font;
                                    tempStr = myCharList[i].str;
                                    leverS = myCharList[i].lever;
                                }
                                else
                                {
                                    // Same color, font name, style and code, so the character
                                    // extends the run.
                                    tempStr += myCharList[i].str;
                                }
                            }
                        }
                        // Flushes the last run with the same lever rule. When nothing is pending,
                        // an entry with empty text is still added.
                        if (tempStr != "")
                        {
                            if (leverS == "b" || leverS == "c" || leverS == "d" || leverS == "e" || leverS == "f" || leverS == "g" || leverS == "h" || leverS == "i" || leverS == "j" || leverS == "k" || leverS == "l" || leverS == "m" || leverS == "n" || leverS == "o" || leverS == "p" || leverS == "q" || leverS == "r" || leverS == "s" || leverS == "t" || leverS == "u")
                            {
                                myStrs.Add(new MyString(tempStr, font, color, lever + leverS, flag));
                            }
                            else
                            {
                                myStrs.Add(new MyString(tempStr, font, color, lever, flag));
                            }
                        }
                        else
                        {
                            myStrs.Add(new MyString(tempStr, font, color, lever, flag));
                        }
                    }
                }
                else
                {
                    // Marker strings are stored as a single entry as they are, with no splitting
                    // or markup parsing.
                    MyString tempMyS = new MyString
                    {
                        str = str,
                        font = font,
                        color = color,
                        lever = lever,
                        flag = flag
                    };
                    myStrs.Add(tempMyS);
                }
            }
        }
        /// <summary>
        /// 添加批注内容
        /// </summary>
        /// <param name="str"></param>
        /// <param name="font"></param>
        /// <param name="color"></param>
        /// <param name="lever"></param>
        /// <param name="flag"></param>
        private void AddNewMemoStr(string str, Font font, Color color, string lever, byte flag)
        {
            // The memo counterpart of the X/Y path in AddNewMyStr: the same run building appends
            // to memoStrs instead of myStrs. Here every lever is parsed as markup, no leading
            // myChars_Memo entry is skipped, and marker strings get no pass-through. Null or empty
            // text adds nothing.
            if (!string.IsNullOrEmpty(str))
            {
                string tempStr = "";
                string leverS = "";
                // The shared scratch lists are reset before use, as in AddNewMyStr.
                myCharList.Clear();
                myStrList.Clear();
                //格式化标记符，如“{1}”格式侦测
                MemoString_FormatFlag(ref str);
                //进行标记解析识别
                for (int i = 0; i < myChars_Memo.Count; i++)
                {
                    // Code-A entries become plain characters in the current font and color; any
                    // other entry is handed by index to Memo_FormatMarkDownFlag.
                    if (myChars_Memo[i].Lever == "A")
                    {
                        ShowTipChar s = new ShowTipChar(myChars_Memo[i].Ch_Str.ToString(), font, color, myChars_Memo[i].Lever);
                        myCharList.Add(s);
                    }
                    else
                    {
                        Memo_FormatMarkDownFlag(i);
                    }
                }
                // The walk mirrors AddNewMyStr. The font and color parameters hold the current
                // run, and lever plus leverS is used for the codes b to u.
                for (int i = 0; i < myCharList.Count; i++)
                {
                    if (myCharList[i].str.Trim() == "")
                    {
                        if (tempStr.Trim() != "")
                        {
                            if (i > 0)//空格风格移除
                            {
                                if (myCharList[i - 1].lever == "b" || myCharList[i - 1].lever == "c" || myCharList[i - 1].lever == "d" || myCharList[i - 1].lever == "e" || myCharList[i - 1].lever == "f" || myCharList[i - 1].lever == "g" || myCharList[i - 1].lever == "h" || myCharList[i - 1].lever == "i" || myCharList[i - 1].lever == "j" || myCharList[i - 1].lever == "k" || myCharList[i - 1].lever == "l" || myCharList[i - 1].lever == "m" || myCharList[i - 1].lever == "n" || myCharList[i - 1].lever == "o" || myCharList[i - 1].lever == "p" || myCharList[i - 1].lever == "q" || myCharList[i - 1].lever == "r" || myCharList[i - 1].lever == "s" || myCharList[i - 1].lever == "t" || myCharList[i - 1].lever == "u")
                                {
                                    memoStrs.Add(new MyString(tempStr, font, color, lever + leverS, flag));
                                }
                                else
                                {
                                    memoStrs.Add(new MyString(tempStr, font, color, lever, flag));
                                }
                            }
                            else
                            {
                                memoStrs.Add(new MyString(tempStr, font, color, lever, flag));
                            }
                            // Only color, font and text are reset in this branch; leverS is set
                            // just below for both branches.
                            color = myCharList[i].color;
                            font = myCharList[i].font;
                            tempStr = myCharList[i].str;
                        }
                        else
                        {
                            tempStr += myCharList[i].str;
                        }
                        // Unlike AddNewMyStr, leverS is updated at every whitespace character,
                        // including ones appended to an existing whitespace run. A whitespace run
                        // therefore carries the code of its last character.
                        leverS = myCharList[i].lever;
                    }
                    else
                    {
                        // Font size is again not compared, so a change of size alone does not
                        // start a new run.
                        if (myCharList[i].color != color || myCharList[i].font.Name != font.Name || myCharList[i].font.Style != font.Style || myCharList[i].lever != leverS)
                        {
                            if (tempStr != "")
                            {
                                if (leverS == "b" || leverS == "c" || leverS == "d" || leverS == "e" || leverS == "f" || leverS == "g" || leverS == "h" || leverS == "i" || leverS == "j" || leverS == "k" || leverS == "l" || leverS == "m" || leverS == "n" || leverS == "o" || leverS == "p" || leverS == "q" || leverS == "r" || leverS == "s" || leverS == "t" || leverS == "u")
                                {
                                    memoStrs.Add(new MyString(tempStr, font, color, lever + leverS, flag));
                                }
                                else
                                {
                                    memoStrs.Add(new MyString(tempStr, font, color, lever, flag));
                                }
                            }
                            else
                            {
                                memoStrs.Add(new MyString(tempStr, font, color, lever, flag));
                            }

                            color = myCharList[i].color;
                            font = myCharList[i].font;
                            tempStr = myCharList[i].str;
                            leverS = myCharList[i].lever;
                        }
                        else if (tempStr.Trim() == "" && tempStr.Length > 0)
                        {
                            // Pure whitespace before a visible character is flushed as its own
                            // entry with lever plus leverS.
                            memoStrs.Add(new MyString(tempStr, font, color, lever + leverS, flag));
                            color = myCharList[i].color;
                            font = myCharList[i].font;
                            tempStr = myCharList[i].str;
                            leverS = myCharList[i].lever;
                        }
                        else
                        {
                            tempStr += myCharList[i].str;
                        }
                    }
                }
                // Final flush with the same lever rule; an empty pending run still adds an entry.
                if (tempStr != "")
                {
                    if (leverS == "b" || leverS == "c" || leverS == "d" || leverS == "e" || leverS == "f" || leverS == "g" || leverS == "h" || leverS == "i" || leverS == "j" || leverS == "k" || leverS == "l" || leverS == "m" || leverS == "n" || leverS == "o" || leverS == "p" || leverS == "q" || leverS == "r" || leverS == "s" || leverS == "t" || leverS == "u")
                    {
                        memoStrs.Add(new MyString(tempStr, font, color, lever + leverS, flag));
                    }
                    else
                    {
                        memoStrs.Add(new MyString(tempStr, font, color, lever, flag));
                    }
                }
                else
                {
                    memoStrs.Add(new MyString(tempStr, font, color, lever, flag));
                }
            }
        }
    }
}
