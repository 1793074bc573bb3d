/*
 * Lets the user change print fonts, colors, page layout and print options, storing each choice in
 * the shared MainFrm.Cw settings object and then redrawing the preview with Show_Sample. The font
 * and color buttons pass a one-character key to Set_Font or Set_FontColor, and a switch on that
 * key picks which font and color pair gets written. Checkboxes and radio buttons turn their state
 * into booleans or small integer codes. Most handlers also set MainFrm.TextChange so the settings
 * count as modified. The preview and print handlers clear isSample and printFacePage, replace
 * full-width spaces in tmpText and myMemo, run pDocument, and then set isSample back to true.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace ChaseWord
{
    public partial class Print_Form
    {
        //*** 字形字體設定   
        private void Set_Font(string lever,Font fnt,Color color)
        {
            // The dialog opens on the font and color the caller passes in. ShowColor and
            // ShowEffects are on, so a single dialog edits the font, its effects and its color
            // together, and both results are read back from fd after OK.
            FontDialog fd=new()
            {
                Font = fnt,
                Color = color,
                ShowColor = true,
                ShowEffects = true
            };
            // The catch below is empty, so any exception from the dialog or from a settings
            // assignment is dropped and control falls through to the Dispose call. If a failure
            // happens partway through a case, some fields may already be assigned while others are
            // not.
            try
            {
                // Cancel skips the switch and the sample refresh, leaving every setting as it was.
                if (fd.ShowDialog() == DialogResult.OK)
                {
                    // The key picks the target fields: "0" title, "1" to "6" heading levels, "A"
                    // body text, "p" Prn_text_Fnt_Sec, "B" user format, "C" book, "D", "E", "F",
                    // "W" and "a" the five summaries, and "X" memo. Matching is exact and
                    // case-sensitive. A key with no case assigns nothing, but Show_Sample still
                    // runs.
                    switch (lever)
                    {
                        case "0":
                            // Fonts are tested with != on the Font objects, while colors go
                            // through ToArgb. A font returned by the dialog can therefore count as
                            // a change even when it looks the same as the stored one.
                            if (MainFrm.Cw.Prn_Title_Fnt!=fd.Font)
                            {
                                MainFrm.Cw.Prn_Title_Fnt = fd.Font;
                                MainFrm.TextChange = true;
                            }
                            // ToArgb packs alpha, red, green and blue into one int. With it,
                            // Color.Red and Color.FromArgb(255, 0, 0) compare equal here, although
                            // Color's own == treats a named color and an unnamed one as different.
                            if (MainFrm.Cw.Prn_Title_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Title_Fnt_Color = fd.Color;
                                // TextChange is set only inside these tests, so pressing OK on an
                                // unchanged color does not mark the settings as modified through
                                // the color branch.
                                MainFrm.TextChange = true;
                            }
                            break;
                        case "1":
                            // Keys "1" to "6" repeat the title pattern, each against its own
                            // Prn_Level_n font and color fields.
                            if (MainFrm.Cw.Prn_Level_1_Fnt!=fd.Font)
                            {
                                MainFrm.Cw.Prn_Level_1_Fnt = fd.Font;
                                MainFrm.TextChange = true;
                            }
                            if (MainFrm.Cw.Prn_Level_1_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_1_Fnt_Color = fd.Color;
                                MainFrm.TextChange = true;
                            }
                            break;
                        case "2":
                            if (MainFrm.Cw.Prn_Level_2_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Level_2_Fnt = fd.Font;
                                MainFrm.TextChange = true;
                            }
                            if (MainFrm.Cw.Prn_Level_2_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_2_Fnt_Color = fd.Color;
                                MainFrm.TextChange = true;
                            }
                            break;
                        case "3":
                            if (MainFrm.Cw.Prn_Level_3_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Level_3_Fnt = fd.Font;
                                MainFrm.TextChange = true;
                            }
                            if (MainFrm.Cw.Prn_Level_3_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_3_Fnt_Color = fd.Color;
                                MainFrm.TextChange = true;
                            }
                            break;
                        case "4":
                            if (MainFrm.Cw.Prn_Level_4_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Level_4_Fnt = fd.Font;
                                MainFrm.TextChange = true;
                            }
                            if (MainFrm.Cw.Prn_Level_4_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_4_Fnt_Color = fd.Color;
                                MainFrm.TextChange = true;
                            }
                            break;
                        case"5":
                            if (MainFrm.Cw.Prn_Level_5_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Level_5_Fnt = fd.Font;
                                MainFrm.TextChange = true;
                            }
                            if (MainFrm.Cw.Prn_Level_5_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_5_Fnt_Color = fd.Color;
                                MainFrm.TextChange = true;
                            }
                            break;
                        case "6":
                            if (MainFrm.Cw.Prn_Level_6_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Level_6_Fnt = fd.Font;
                                MainFrm.TextChange = true;
                            }
                            if (MainFrm.Cw.Prn_Level_6_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_6_Fnt_Color = fd.Color;
                                MainFrm.TextChange = true;
                            }
                            break;
                        case "A":
                            // Body text: the font and the color are tested in two separate blocks,
                            // so either one can be stored without the other.
                            if (MainFrm.Cw.Prn_text_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_text_Fnt = fd.Font;
                                MainFrm.TextChange = true;
                            }
                            if (MainFrm.Cw.Prn_text_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_text_Fnt_Color = fd.Color;
                            }
                            break;
                        case "B":
                            // For key "B", the color test sits inside the font test. The color is
                            // compared and stored only when the font test succeeds. Keys "C", "D",
                            // "E", "F", "W", "a" and "X" use the same nesting.
                            if (MainFrm.Cw.Prn_User_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_User_Fnt = fd.Font;
                                if (MainFrm.Cw.Prn_User_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                                {
                                    MainFrm.Cw.Prn_User_Fnt_Color = fd.Color;
                                }                                
                                MainFrm.TextChange = true;
                            }                            
                            break;
                        case "C":
                            if (MainFrm.Cw.Prn_Book_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Book_Fnt = fd.Font;
                                // UserBook_Fnt takes its face and style from the new book font and
                                // its size from the current user font. Example: book font "Arial"
                                // 14pt bold with a user font of 12pt gives UserBook_Fnt as Arial
                                // 12pt bold. This is rebuilt only when the book font changes here;
                                // a later change to Prn_User_Fnt does not update it in this
                                // method.
                                UserBook_Fnt = new Font(fd.Font.Name, MainFrm.Cw.Prn_User_Fnt.Size, fd.Font.Style);
                                if (MainFrm.Cw.Prn_Book_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                                {
                                    MainFrm.Cw.Prn_Book_Fnt_Color = fd.Color;
                                }
                                MainFrm.TextChange = true;
                            }
                            break;
                       case "D":
                            if (MainFrm.Cw.Prn_Summary_01_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Summary_01_Fnt = fd.Font;
                                if (MainFrm.Cw.Prn_Summary_01_Color.ToArgb() != fd.Color.ToArgb())
                                {
                                    MainFrm.Cw.Prn_Summary_01_Color = fd.Color;
                                }
                                MainFrm.TextChange = true;
                            }
                            break;
                        case "E":
                            if (MainFrm.Cw.Prn_Summary_02_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Summary_02_Fnt = fd.Font;
                                if (MainFrm.Cw.Prn_Summary_02_Color.ToArgb() != fd.Color.ToArgb())
                                {
                                    MainFrm.Cw.Prn_Summary_02_Color = fd.Color;
                                }
                                MainFrm.TextChange = true;
                            }
                            break;
                        case "F":
                            if (MainFrm.Cw.Prn_Summary_03_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Summary_03_Fnt = fd.Font;
                                if (MainFrm.Cw.Prn_Summary_03_Color.ToArgb() != fd.Color.ToArgb())
                                {
                                    MainFrm.Cw.Prn_Summary_03_Color = fd.Color;
                                }
                                MainFrm.TextChange = true;
                            }
                            break;
                        // The fourth and fifth summaries use "W" and lowercase "a". Because
                        // matching is case-sensitive, "a" and "A" reach different fields, and the
                        // color buttons below must pass these same keys.
                        case "W":
                            if (MainFrm.Cw.Prn_Summary_04_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Summary_04_Fnt = fd.Font;
                                if (MainFrm.Cw.Prn_Summary_04_Color.ToArgb() != fd.Color.ToArgb())
                                {
                                    MainFrm.Cw.Prn_Summary_04_Color = fd.Color;
                                }
                                MainFrm.TextChange = true;
                            }
                            break;
                        case "a":
                            if (MainFrm.Cw.Prn_Summary_05_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Summary_05_Fnt = fd.Font;
                                if (MainFrm.Cw.Prn_Summary_05_Color.ToArgb() != fd.Color.ToArgb())
                                {
                                    MainFrm.Cw.Prn_Summary_05_Color = fd.Color;
                                }
                                MainFrm.TextChange = true;
                            }
                            break;
                        case "X":
                            if (MainFrm.Cw.Prn_Memo_Fnt != fd.Font)
                            {
                                MainFrm.Cw.Prn_Memo_Fnt = fd.Font;
                                if (MainFrm.Cw.Prn_Memo_Fnt_Color.ToArgb() != fd.Color.ToArgb())
                                {
                                    MainFrm.Cw.Prn_Memo_Fnt_Color = fd.Color;
                                }
                                MainFrm.TextChange = true;
                            }
                            break;
                        // Lowercase "p" is the Prn_text_Fnt_Sec pair. Set_FontColor uses uppercase
                        // "P" for a different field, Prn_MD_BoldItalic_Color.
                        case "p":
                            if (MainFrm.Cw.Prn_text_Fnt_Sec != fd.Font)
                            {
                                MainFrm.Cw.Prn_text_Fnt_Sec = fd.Font;                                
                                MainFrm.TextChange = true;
                            }
                            if (MainFrm.Cw.Prn_text_Fnt_Sec_Color.ToArgb() != fd.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_text_Fnt_Sec_Color = fd.Color;
                            }
                            break;
                    } 
                    // Runs after every OK, whether or not any value changed, so the preview is
                    // redrawn from whatever MainFrm.Cw now holds.
                    Show_Sample();
                }
                
            }
            catch
            {
              
            }
            // The catch swallows every exception, so this Dispose is reached on both the normal
            // path and the failing path.
            fd.Dispose();
        }
        //*** 設定標題字型顏色           
        private void Btn_TitleColor_Click(object sender, EventArgs e)
        {
            // Each color button passes its key with the current color so the dialog opens on that
            // color. The key must match a case label in Set_FontColor, or the chosen color is not
            // stored, although TextChange is still set.
            Set_FontColor("0", MainFrm.Cw.Prn_Title_Fnt_Color);
        }
        //*** 設定第一層標題字型顏色  
        private void Btn_Lever_1_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("1", MainFrm.Cw.Prn_Level_1_Fnt_Color);
        }
        //*** 設定第二層標題字型顏色  
        private void Btn_Lever_2_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("2", MainFrm.Cw.Prn_Level_2_Fnt_Color);
        }
        //*** 設定第三層標題字型顏色  
        private void Btn_Lever_3_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("3", MainFrm.Cw.Prn_Level_3_Fnt_Color);
        }
        //*** 設定第四層標題字型顏色  
        private void Btn_Lever_4_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("4", MainFrm.Cw.Prn_Level_4_Fnt_Color);
        }
        //*** 設定第五層標題字型顏色  
        private void Btn_Lever_5_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("5", MainFrm.Cw.Prn_Level_5_Fnt_Color);
        }
        //*** 設定第六層標題字型顏色  
        private void Btn_Lever_6_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("6", MainFrm.Cw.Prn_Level_6_Fnt_Color);
        }
        //*** 設定內文字型顏色  
        private void Btn_Txt_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("A", MainFrm.Cw.Prn_text_Fnt_Color);
        }

        //*** 設定內文註釋字型顏色  
        private void Btn_Txt_Sec_Color_Click(object sender, EventArgs e)
        {
            // "p" here reaches the Prn_text_Fnt_Sec_Color case in Set_FontColor.
            Set_FontColor("p", MainFrm.Cw.Prn_text_Fnt_Sec_Color);
        }
        //*** 設定用戶自訂字型顏色  
        private void Btn_UserColor_Click(object sender, EventArgs e)
        {
            Set_FontColor("B", MainFrm.Cw.Prn_User_Fnt_Color);
        }
        //*** 設定聖經書卷字型顏色  
        private void Btn_BookColor_Click(object sender, EventArgs e)
        {
            Set_FontColor("C", MainFrm.Cw.Prn_Book_Fnt_Color);
        }
        //*** 設定補充資料一的字型顏色
        private void Btn_Summary_01_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("D", MainFrm.Cw.Prn_Summary_01_Color);
        }
        //*** 設定補充資料二的字型顏色
        private void Btn_Summary_02_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("E", MainFrm.Cw.Prn_Summary_02_Color);
        }
        //*** 設定補充資料三的字型顏色
        private void Btn_Summary_03_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("F", MainFrm.Cw.Prn_Summary_03_Color);
        }
        //*** 設定補充資料四的字型顏色
        private void Btn_Summary_04_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("W", MainFrm.Cw.Prn_Summary_04_Color);
        }
        //*** 設定補充資料五的字型顏色
        private void Btn_Summary_05_Color_Click(object sender, EventArgs e)
        {
            Set_FontColor("a", MainFrm.Cw.Prn_Summary_05_Color);
        }
        //*** 設定備忘錄的字型顏色
        private void Btn_MemoColor_Click(object sender, EventArgs e)
        {
            Set_FontColor("X", MainFrm.Cw.Prn_Memo_Fnt_Color);
        }
        //*** 設定MD標記斜體字體顏色
        private void Btn_Italic_Click(object sender, EventArgs e)
        {
            // Keys "H", "L" and "P" exist only in Set_FontColor. Passed to Set_Font they would
            // match no case.
            Set_FontColor("H", MainFrm.Cw.Prn_MD_Italic_Color);
        }
        //*** 設定MD標記粗體字體顏色
        private void Btn_Bold_Click(object sender, EventArgs e)
        {
            Set_FontColor("L", MainFrm.Cw.Prn_MD_Bold_Color);
        }
        //*** 設定MD標記粗斜體字體顏色
        private void Btn_BoldItalic_Click(object sender, EventArgs e)
        {
            Set_FontColor("P", MainFrm.Cw.Prn_MD_BoldItalic_Color);
        }

        //*** 字型顏色設定
        private void Set_FontColor(string lever, Color color)
        {
            // The using block disposes the dialog even if ShowDialog or an assignment throws.
            // There is no catch here, unlike Set_Font, so such an exception goes on to the caller.
            using (ColorDialog colorDlg = new ColorDialog())
            {
                // FullOpen opens the dialog with its custom-color section already expanded.
                colorDlg.FullOpen = true;
                // Seeds the dialog with the caller's color, which is the stored value the button
                // passed in.
                colorDlg.Color = color;
                if (colorDlg.ShowDialog() == DialogResult.OK)
                {
                    // Takes the same keys as Set_Font plus "H", "L" and "P" for the three markdown
                    // emphasis colors. Only a color field is written; no font is touched.
                    switch (lever)
                    {
                        case "0":
                            // Comparing by ToArgb keeps the stored color whenever the picked one
                            // has the same alpha, red, green and blue, even if one is named and
                            // the other is not.
                            if (MainFrm.Cw.Prn_Title_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Title_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "1":
                            if (MainFrm.Cw.Prn_Level_1_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_1_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "2":
                            if (MainFrm.Cw.Prn_Level_2_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_2_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "3":
                            if (MainFrm.Cw.Prn_Level_3_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_3_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "4":
                            if (MainFrm.Cw.Prn_Level_4_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_4_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "5":
                            if (MainFrm.Cw.Prn_Level_5_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_5_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "6":
                            if (MainFrm.Cw.Prn_Level_6_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Level_6_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "A":
                            if (MainFrm.Cw.Prn_text_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_text_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "B":
                            if (MainFrm.Cw.Prn_User_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_User_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "C":
                            if (MainFrm.Cw.Prn_Book_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Book_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "D":
                            if (MainFrm.Cw.Prn_Summary_01_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Summary_01_Color = colorDlg.Color;
                            }
                            break;
                        case "E":
                            if (MainFrm.Cw.Prn_Summary_02_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Summary_02_Color = colorDlg.Color;
                            }
                            break;
                        case "F":
                            if (MainFrm.Cw.Prn_Summary_03_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Summary_03_Color = colorDlg.Color;
                            }
                            break;
                        case "H":
                            if (MainFrm.Cw.Prn_MD_Italic_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_MD_Italic_Color = colorDlg.Color;
                            }
                            break;
                        case "L":
                            if (MainFrm.Cw.Prn_MD_Bold_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_MD_Bold_Color = colorDlg.Color;
                            }
                            break;
                        case "P":
                            if (MainFrm.Cw.Prn_MD_BoldItalic_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_MD_BoldItalic_Color = colorDlg.Color;
                            }
                            break;
                        case "W":
                            if (MainFrm.Cw.Prn_Summary_04_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Summary_04_Color = colorDlg.Color;
                            }
                            break;
                        case "a":
                            if (MainFrm.Cw.Prn_Summary_05_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Summary_05_Color = colorDlg.Color;
                            }
                            break;
                        case "X":
                            if (MainFrm.Cw.Prn_Memo_Fnt_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_Memo_Fnt_Color = colorDlg.Color;
                            }
                            break;
                        case "p":
                            if (MainFrm.Cw.Prn_text_Fnt_Sec_Color.ToArgb() != colorDlg.Color.ToArgb())
                            {
                                MainFrm.Cw.Prn_text_Fnt_Sec_Color = colorDlg.Color;
                            }
                            break;
                    }
                    // Set after every OK, even when the color matched the stored one or the key
                    // fell through every case.
                    MainFrm.TextChange = true;
                    // Redraws the preview so the new color shows at once.
                    Show_Sample();
                }
               
            }
        }

        //*** 設定頁面
        private void Btn_PageSet_Click(object sender, EventArgs e)
        {
            // PaperSize and Margins are measured in hundredths of an inch, so the 100 used below
            // is one inch.
            if (psd.ShowDialog() == DialogResult.OK)
            {
                // 設定頁面不扯    02-08
                if (psd.PageSettings != null && 
                    (psd.PageSettings.PaperSize.Width - psd.PageSettings.Margins.Left -
                    psd.PageSettings.Margins.Right) < 100 ||
                    (psd.PageSettings.PaperSize.Height - psd.PageSettings.Margins.Top -
                    psd.PageSettings.Margins.Bottom) < 100)
                {
                    // The test above flags a page whose printable width or height, meaning the
                    // paper size minus the two margins, is under 100. Example: width 850 with left
                    // and right margins of 400 leaves 50, so this warning appears and the page
                    // falls back to A4.
                    MessageBox.Show(_.ChaseWord_00175, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    // 827 by 1169 hundredths of an inch is A4 (8.27 by 11.69 inches). With 100 on
                    // each margin, the printable area becomes 627 by 969.
                    psd.PageSettings.PaperSize = new("A4",827,1169);  //設定A4大小
                    psd.PageSettings.Margins.Left = 100;       //左邊界100
                    psd.PageSettings.Margins.Right = 100;       //右邊界100
                    psd.PageSettings.Margins.Top = 100;         //上邊界100
                    psd.PageSettings.Margins.Bottom = 100;       //下邊界100
                    // DefaultPageSettings is assigned only on this fallback path.
                    pDocument.DefaultPageSettings = psd.PageSettings;
                }
                // Copies the final page setup into MainFrm.Cw, whether it is the user's choice or
                // the A4 fallback, so the layout is kept with the other print settings.
                MainFrm.Cw.Prn_PaperName = psd.PageSettings.PaperSize.PaperName;
                MainFrm.Cw.Prn_PaperSize_Width=psd.PageSettings.PaperSize.Width;
                MainFrm.Cw.Prn_PaperSize_Height =psd.PageSettings.PaperSize.Height;
                MainFrm.Cw.Prn_PaperSize_Margin_Top = psd.PageSettings.Margins.Top;
                MainFrm.Cw.Prn_PaperSize_Margin_Bootom = psd.PageSettings.Margins.Bottom;
                MainFrm.Cw.Prn_PaperSize_Margin_Left = psd.PageSettings.Margins.Left;
                MainFrm.Cw.Prn_PaperSize_Margin_Right = psd.PageSettings.Margins.Right;
                // Landscape is stored separately from the paper size. Width and height above are
                // copied as PaperSize reports them, not swapped for orientation.
                MainFrm.Cw.Prn_PaperSize_Landscape = psd.PageSettings.Landscape;
                // Marks the settings as modified, then redraws the sample with the new page size
                // and margins.
                MainFrm.TextChange=true;
                Show_Sample();
            }
        }
        //*** 列印預覽
        private void Btn_Prv_Click(object sender, EventArgs e)
        {
            // isSample stays false while the preview form is open and is set back to true only
            // after that form closes. printFacePage is cleared so the preview run starts with that
            // flag off.
            isSample = false;
            printFacePage = false;
            ClearLine();
            tmpText = tmpText.Replace("　", "  ");
            myMemo = myMemo.Replace("　", "  ");
            // The copy count is taken from pd's PrinterSettings so the preview uses the same
            // copies value as printing would.
            pDocument.PrinterSettings.Copies=pd.PrinterSettings.Copies;
            // StandardPrintController generates pages without the progress dialog that
            // Btn_Print_Click wraps around printing.
            pDocument.PrintController = new StandardPrintController();
            // A new preview form is made on every click. A form shown with ShowDialog is not
            // disposed when it closes, so the Dispose after it is needed.
            pv=new PrintView_Form();
            // The same pDocument instance is handed to all three members, so they all work on this
            // one document.
            pv.pC.Document = pDocument;
            pv.psd.Document= pDocument;
            pv.pd.Document = pDocument;
            pv.ShowDialog();
            pv.Dispose();
            isSample=true;
        }
        //*** 列印
        private void Btn_Print_Click(object sender, EventArgs e)
        {
            // Nothing is prepared or printed unless this dialog returns OK.
            if (pd.ShowDialog() == DialogResult.OK)
            {
                // *** 列印前 clear tmpText列印方式暫有問題故另行處理
                isSample = false;
                printFacePage = false; // 列印前先將標題頁旗標清除
                ClearLine();
                // 全型空白會列印成亂碼
                tmpText = tmpText.Replace("　", "  ");
                // Uses the same full-width space replacement as the preview path, and also changes
                // the stored text in place.
                myMemo = myMemo.Replace("　", "  ");
                // Copies is read back after the dialog closes, so the count chosen in it reaches
                // pDocument.
                pDocument.PrinterSettings.Copies=pd.PrinterSettings.Copies;
                try
                {
                    // PrintControllerWithStatusDialog wraps the standard controller and shows a
                    // progress dialog while pages are generated.
                    pDocument.PrintController = new PrintControllerWithStatusDialog(new StandardPrintController());
                    pDocument.Print();
                }
                catch                
                {
                    // Any exception from setting the controller or from Print is caught here.
                    // pDocument is disposed and the exception is not reported; isSample is still
                    // set back below.
                    pDocument.Dispose();
                }
                isSample = true;
            }
        }
        //*** 列印標題置中
        private void Cb_Title_Middle_Click(object sender, EventArgs e)
        {
            // Centering flags are stored as ints, 1 for checked and 0 for unchecked. A Click
            // handler runs after the box has toggled, so Checked already holds the new state.
            if (cb_Title_Middle.Checked)
            {
                MainFrm.Cw.Prn_Title_Middle = 1;
            }
            else
            {
                MainFrm.Cw.Prn_Title_Middle = 0;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //*** 列印第一層標題置中
        private void Cb_Level1_Middle_Click(object sender, EventArgs e)
        {
            // Same 1/0 mapping for the level 1 heading. The handlers for levels 2 to 6 and the
            // memo title follow it.
            if (cb_Level1_Middle.Checked)
            {
                MainFrm.Cw.Prn_Level_1_Middle = 1;
            }
            else
            {
                MainFrm.Cw.Prn_Level_1_Middle = 0;
            }
            MainFrm.TextChange = true;
            Show_Sample();           
        }
        //*** 列印第二層標題置中
        private void Cb_Level2_Middle_Click(object sender, EventArgs e)
        {
            if (cb_Level2_Middle.Checked)
            {
                MainFrm.Cw.Prn_Level_2_Middle = 1;
            }
            else
            {
                MainFrm.Cw.Prn_Level_2_Middle = 0;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //*** 列印第三層標題置中
        private void Cb_Level3_Middle_Click(object sender, EventArgs e)
        {
            if (cb_Level3_Middle.Checked)
            {
                MainFrm.Cw.Prn_Level_3_Middle = 1;
            }
            else
            {
                MainFrm.Cw.Prn_Level_3_Middle = 0;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //*** 列印第四層標題置中
        private void Cb_Level4_Middle_Click(object sender, EventArgs e)
        {
            if (cb_Level4_Middle.Checked)
            {
                MainFrm.Cw.Prn_Level_4_Middle = 1;
            }
            else
            {
                MainFrm.Cw.Prn_Level_4_Middle = 0;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //*** 列印第五層標題置中
        private void Cb_Level5_Middle_Click(object sender, EventArgs e)
        {
            if (cb_Level5_Middle.Checked)
            {
                MainFrm.Cw.Prn_Level_5_Middle = 1;
            }
            else
            {
                MainFrm.Cw.Prn_Level_5_Middle = 0;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //*** 列印第六層標題置中
        private void Cb_Level6_Middle_Click(object sender, EventArgs e)
        {
            if (cb_Level6_Middle.Checked)
            {
                MainFrm.Cw.Prn_Level_6_Middle = 1;
            }
            else
            {
                MainFrm.Cw.Prn_Level_6_Middle = 0;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //          *** 備忘錄標題置中
        private void Cb_Memo_Middle_Click(object sender, EventArgs e)
        {
            if (cb_Memo_Middle.Checked)
            {
                MainFrm.Cw.Prn_Memo_IsMiddle = 1;
            }
            else
            {
                MainFrm.Cw.Prn_Memo_IsMiddle = 0;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //*** 列印章節頁碼
        // 03-14 將章節頁碼與程式頁碼分開來
        private void Cb_PrintPageInfo_Click(object sender, EventArgs e)
        {
            // The flag and the Enabled state of nine dependent controls are set together so they
            // stay in step. A new dependent control has to be added to both branches.
            if (cb_PrintPageInfo.Checked)
            {
                MainFrm.Cw.Prn_Page_Info = true;
                btn_PageNumber_Font.Enabled = true;
                btn_PageNumberColor.Enabled = true;
                pb_PrintPageNumber_A.Enabled = true;
                pb_PrintPageNumber_B.Enabled = true;
                cb_AddFirstTitle_Header.Enabled = true;
                cb_Header_Line.Enabled = true;
                cb_Footer_Line.Enabled = true;
                txt_PageFirstInfo.Enabled = true;
                txt_PageLastInfo.Enabled = true;
            }
            else
            {
                MainFrm.Cw.Prn_Page_Info = false;
                btn_PageNumber_Font.Enabled = false;
                btn_PageNumberColor.Enabled = false;
                pb_PrintPageNumber_A.Enabled = false;
                pb_PrintPageNumber_B.Enabled = false;
                cb_AddFirstTitle_Header.Enabled = false;
                cb_Header_Line.Enabled = false;
                cb_Footer_Line.Enabled = false;
                txt_PageFirstInfo.Enabled = false;
                txt_PageLastInfo.Enabled = false;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //*** 列印目錄
        private void Cb_PrintList_Click(object sender, EventArgs e)
        {
            // Turning the table of contents on or off also enables or disables its six related
            // controls, matching Prn_List_Info.
            if (cb_PrintList.Checked)
            {
                MainFrm.Cw.Prn_List_Info = true;
                txt_MenuList_String.Enabled = true;
                txt_MenuFlag.Enabled = true;
                rb_Menu_Single.Enabled = true;
                rb_Menu_Double.Enabled = true;
                cb_MenuNumFont.Enabled = true;
                cb_MenuFontColor.Enabled = true;
            }
            else
            {
                MainFrm.Cw.Prn_List_Info = false;
                txt_MenuList_String.Enabled = false;
                txt_MenuFlag.Enabled = false;
                rb_Menu_Single.Enabled = false;
                rb_Menu_Double.Enabled = false;
                cb_MenuNumFont.Enabled = false;
                cb_MenuFontColor.Enabled = false;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //*** 依章節開啟新頁
        private void Cb_PrintNewPage_Click(object sender, EventArgs e)
        {
            // The level combo box can be used only while page breaks by section are on.
            if (cb_PrintNewPage.Checked)
            {
                MainFrm.Cw.Prn_New_Page = true;
                cmb_New_Page_Lever.Enabled = true;
            }
            else
            {
                MainFrm.Cw.Prn_New_Page = false;
                cmb_New_Page_Lever.Enabled = false;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        
        //*** 依章節開啟新頁次層級
        private void Cmb_New_Page_Lever_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores the zero-based SelectedIndex as it is. If the selection is cleared, that
            // value is -1. This handler does not set TextChange.
            MainFrm.Cw.Prn_New_Page_Lever = cmb_New_Page_Lever.SelectedIndex;
            Show_Sample();
        }       
        //*** 清除注音編號及隱藏註解
        private void Cb_ClearLine_CheckedChanged(object sender, EventArgs e)
        {
            // This is wired to CheckedChanged rather than Click, so it also runs when Checked is
            // set from code.
            if (cb_ClearLine.Checked)
            {
                MainFrm.Cw.Prn_ClearLine = true;
            }
            else
            {
                MainFrm.Cw.Prn_ClearLine = false;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //*** 登錄用戶自訂列印格式
        private void Cb_Prn_UserFlag_A_Click(object sender, EventArgs e)
        {
            // Here Show_Sample runs before TextChange is set, the reverse of most handlers in this
            // file. The same order is used for the user flag B and book flag handlers.
            if (cb_Prn_UserFlag_A.Checked)
            {
                MainFrm.Cw.Prn_UserFlag_A = true;
            }
            else
            {
                MainFrm.Cw.Prn_UserFlag_A = false;
            }
            Show_Sample();
            MainFrm.TextChange = true;
        }
        private void Cb_Prn_UserFlag_B_Click(object sender, EventArgs e)
        {
            if (cb_Prn_UserFlag_B.Checked)
            {
                MainFrm.Cw.Prn_UserFlag_B = true;
            }
            else
            {                 
               MainFrm.Cw.Prn_UserFlag_B = false;                
            }
            Show_Sample();
            MainFrm.TextChange = true;
        }
        //*** 登錄聖經書卷列印格式
        private void Cb_Prn_BookFlag_B_Click(object sender, EventArgs e)
        {
            if (cb_Prn_BookFlag_B.Checked)
            {
                MainFrm.Cw.Prn_BookFlag_B = true;
            }
            else
            {
                MainFrm.Cw.Prn_BookFlag_B = false;
            }
            Show_Sample();
            MainFrm.TextChange = true;
        }
        //*** 設定目錄項標號及字型顏色   
        private void Cb_MenuNumFont_Click(object sender, EventArgs e)
        {
            if (cb_MenuNumFont.Checked)
            {
                MainFrm.Cw.Prn_Menu_Number = true;
            }
            else
            {
                MainFrm.Cw.Prn_Menu_Number = false;
            }
            MainFrm.TextChange = true;
            // The flag and TextChange are always updated, but the sample is redrawn only while
            // cb_PrintList is checked.
            if (cb_PrintList.Checked)
            {
                Show_Sample();                
            }
        }
        private void Cb_MenuFontColor_Click(object sender, EventArgs e)
        {
            if (cb_MenuFontColor.Checked)
            {
                MainFrm.Cw.Prn_Menu_FontColor = true;
            }
            else
            {
                MainFrm.Cw.Prn_Menu_FontColor = false;
            }
            MainFrm.TextChange = true;
            // Same rule as the number option: the sample refreshes only while the table of
            // contents is on.
            if (cb_PrintList.Checked)
            {
                Show_Sample();
            }
        }
        //*** 列印圖片
        private void Rb_NoPrnImg_Click(object sender, EventArgs e)
        {
            // Maps the image radio buttons to a code: rb_NoPrnImg gives 0, rb_PrnImg_Middle gives
            // 1, and any other state falls to 2. When neither named button is checked, the result
            // is 2.
            if (rb_NoPrnImg.Checked)
            {
                MainFrm.Cw.Prn_Img = 0;
            }
            else if (rb_PrnImg_Middle.Checked)
            {
                MainFrm.Cw.Prn_Img = 1;
            }
            else
            {
                MainFrm.Cw.Prn_Img = 2;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        // *** 列印備忘錄
        private void Rb_NoMemo_Click(object sender, EventArgs e)
        {
            // Memo codes: rb_NoMemo gives 0, rb_MemoCurr 1, rb_MemoInText 2, and every other state
            // 3.
            if (rb_NoMemo.Checked)
            {
                MainFrm.Cw.Prn_Memo = 0;
            }
            else if (rb_MemoCurr.Checked)
            {
                MainFrm.Cw.Prn_Memo = 1;
            }
            else if (rb_MemoInText.Checked)
            {
                MainFrm.Cw.Prn_Memo = 2;
            }
            else
            {
                MainFrm.Cw.Prn_Memo = 3;
            }
            MainFrm.TextChange = true;
            Show_Sample();
        }
        //*** 備忘錄資訊
        private void Txt_Memo_TextChanged(object sender, EventArgs e)  // 備註變更
        {
            // Stores the trimmed text on every change, so each keystroke updates Prn_M_Info and
            // redraws the sample. Example: "  note " is stored as "note".
            MainFrm.Cw.Prn_M_Info = txt_Memo.Text.Trim();
            MainFrm.TextChange = true;
            Show_Sample();
        }
        // 處理備註離開後怎麼有些怪字
        private void Txt_Memo_Leave(object sender, EventArgs e)  
        {
           // Text made only of whitespace is cleared. Setting Text to "" raises TextChanged again
           // when the old text was not empty, and the handler above then stores "".
           if (txt_Memo.Text.Trim() == "")
            {
                txt_Memo.Text = "";
            }
        }
    }
}
