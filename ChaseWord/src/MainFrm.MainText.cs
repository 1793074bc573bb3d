/*
 * Manages the main text area's settings dialogs and its refresh after caret moves or settings
 * changes. Each dialog is filled from the shared Cw settings or the form's flag strings. On OK,
 * the values are copied back, TextChange is set, and the affected areas are redrawn. Changes to
 * the title, memo or picture flag are carried into the stored texts by Text_Refresh_All, which
 * then rebuilds Text_Main and Text_Memo. Caret and selection updates check the caret for memo or
 * picture markers and refresh the outline tree. Most handlers end by setting isFocus to 2,
 * focusing Text_Main and updating its caret.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static ChaseWord.BaseFunc.MessageInfo;

namespace ChaseWord
{
	public partial class MainFrm : Form 
	{
		/// <summary>
		/// Opens the full style dialog. On OK it copies every value back, derives the emphasis
		/// fonts and refreshes all dependent areas while Text_Main's redraw is locked.
		/// </summary>
		private void Text_Main_EnvSet()
		{
			ShowCursor();
			// TextChange is saved and cleared while the dialog is open. Cancel restores the saved
			// value (208), and OK forces it to true (204).
			envOldState = TextChange;
			TextChange = false;
			Edit_Form envForm = new(){
				//-1
				ChapterFont = Cw.Fnt_Lever0,
				ChapterFontColor = Cw.Clr_Lever0,
				ChapterIsMiddle = Cw.Alg_Lever0,
				MemoSubFont = Cw.Fnt_MemoFlag,
				MemoSubColor = Cw.Clr_MemoFlag,
				UserFont = Cw.Fnt_Ref,
				UserRefColor = Cw.Clr_Ref,
				BookFont = Cw.Fnt_Book,
				BookColor = Cw.Clr_Book,
				EditBackImg = Cw.Clr_Edit_BackColor,
				EditFont = Cw.Fnt_Edit,
				EditColor = Cw.Clr_Edit,
				EditFont_Sec = Cw.Fnt_Edit_Sec,
				EditColor_Sec = Cw.Clr_Edit_Sec,
				EditIsMiddle = Cw.Alg_Main_Edit,
				//-2
				LeverFont_01 = Cw.Fnt_Lever1,
				LeverFont_02 = Cw.Fnt_Lever2,
				LeverFont_03 = Cw.Fnt_Lever3,
				LeverFont_04 = Cw.Fnt_Lever4,
				LeverFont_05 = Cw.Fnt_Lever5,
				LeverFont_06 = Cw.Fnt_Lever6,
				Summary_01_Font = Cw.Fnt_Summary1,
				Summary_02_Font = Cw.Fnt_Summary2,
				Summary_03_Font = Cw.Fnt_Summary3,
				Summary_04_Font = Cw.Fnt_Summary4,
				Summary_05_Font = Cw.Fnt_Summary5,
				LeverColor_01 = Cw.Clr_Lever1,
				LeverColor_02 = Cw.Clr_Lever2,
				LeverColor_03 = Cw.Clr_Lever3,
				LeverColor_04 = Cw.Clr_Lever4,
				LeverColor_05 = Cw.Clr_Lever5,
				LeverColor_06 = Cw.Clr_Lever6,
				Summary_01_Color = Cw.Clr_Summary1,
				Summary_02_Color = Cw.Clr_Summary2,
				Summary_03_Color = Cw.Clr_Summary3,
				Summary_04_Color = Cw.Clr_Summary4,
				Summary_05_Color = Cw.Clr_Summary5,
				LeverIsMiddle_01 = Cw.Alg_Lever1,
				LeverIsMiddle_02 = Cw.Alg_Lever2,
				LeverIsMiddle_03 = Cw.Alg_Lever3,
				LeverIsMiddle_04 = Cw.Alg_Lever4,
				LeverIsMiddle_05 = Cw.Alg_Lever5,
				LeverIsMiddle_06 = Cw.Alg_Lever6,
				Summary_01_Aligment = Cw.Alg_summary1,
				Summary_02_Aligment = Cw.Alg_summary2,
				Summary_03_Aligment = Cw.Alg_summary3,
				Summary_04_Aligment = Cw.Alg_summary4,
				Summary_05_Aligment = Cw.Alg_summary5,
				Alg_Line = Cw.Alg_Line,
				//标题设置
				old_TitleStr = TitleFlag,
				//批注设置
				old_MemoStr = MemoFlag,
				//插图设置
				old_PicStr = PicFlag, 
				//正文样式设置：斜体、粗体、删除线、下划线颜色
				MD_Italic_Color = Cw.Clr_Italic,
				MD_Bold_Color = Cw.Clr_Bold,
				MD_BoldItalic_Color = Cw.Clr_ItalicBold,
				//正文细节设置，①制表符转空格数目
				tabToSapce = TabToSpace,
				//②设置空格
				margin_Top = Cw.Text_MarginTop,
				margin_Left = Cw.Text_MarginLeft,
				lineSpace = Cw.Text_LineSpace,
				wordSpace = Cw.Text_WordSpace
			};
			envForm.ShowDialog();

			// DialogResult is read after ShowDialog returns, so the dialog's properties still hold
			// the user's choices here.
			if (envForm.DialogResult == DialogResult.OK)//如果有更改需要刷新样式
			{
				// Suppresses redraw of Text_Main during the refresh steps below;
				// LockWindowUpdate(IntPtr.Zero) at 203 releases it.
				LockWindowUpdate(Text_Main.Handle);//设置锁定
				Cw.Fnt_Lever0 = envForm.ChapterFont;
				Cw.Clr_Lever0 = envForm.ChapterFontColor;
				Cw.Alg_Lever0 = envForm.ChapterIsMiddle;
				Cw.Fnt_MemoFlag = envForm.MemoSubFont;
				Cw.Clr_MemoFlag = envForm.MemoSubColor;
				Cw.Fnt_Ref = envForm.UserFont;
				Cw.Clr_Ref = envForm.UserRefColor;
				Cw.Fnt_Book = envForm.BookFont;
				Cw.Clr_Book = envForm.BookColor;
				//正文区样式
				Cw.Clr_Edit_BackColor = envForm.EditBackImg;
				Cw.Fnt_Edit = envForm.EditFont;
				Cw.Clr_Edit = envForm.EditColor;
				Cw.Fnt_Edit_Sec = envForm.EditFont_Sec;
				Cw.Clr_Edit_Sec = envForm.EditColor_Sec;
				Cw.Alg_Main_Edit = envForm.EditIsMiddle;

				Cw.Fnt_Lever1 = envForm.LeverFont_01;
				Cw.Fnt_Lever2 = envForm.LeverFont_02;
				Cw.Fnt_Lever3 = envForm.LeverFont_03;
				Cw.Fnt_Lever4 = envForm.LeverFont_04;
				Cw.Fnt_Lever5 = envForm.LeverFont_05;
				Cw.Fnt_Lever6 = envForm.LeverFont_06;
				Cw.Fnt_Summary1 = envForm.Summary_01_Font;
				Cw.Fnt_Summary2 = envForm.Summary_02_Font;
				Cw.Fnt_Summary3 = envForm.Summary_03_Font;
				Cw.Fnt_Summary4 = envForm.Summary_04_Font;
				Cw.Fnt_Summary5 = envForm.Summary_05_Font;

				Cw.Clr_Lever1 = envForm.LeverColor_01;
				Cw.Clr_Lever2 = envForm.LeverColor_02;
				Cw.Clr_Lever3 = envForm.LeverColor_03;
				Cw.Clr_Lever4 = envForm.LeverColor_04;
				Cw.Clr_Lever5 = envForm.LeverColor_05;
				Cw.Clr_Lever6 = envForm.LeverColor_06;
				Cw.Clr_Summary1 = envForm.Summary_01_Color;
				Cw.Clr_Summary2 = envForm.Summary_02_Color;
				Cw.Clr_Summary3 = envForm.Summary_03_Color;
				Cw.Clr_Summary4 = envForm.Summary_04_Color;
				Cw.Clr_Summary5 = envForm.Summary_05_Color;

				Cw.Alg_Lever1 = envForm.LeverIsMiddle_01;
				Cw.Alg_Lever2 = envForm.LeverIsMiddle_02;
				Cw.Alg_Lever3 = envForm.LeverIsMiddle_03;
				Cw.Alg_Lever4 = envForm.LeverIsMiddle_04;
				Cw.Alg_Lever5 = envForm.LeverIsMiddle_05;
				Cw.Alg_Lever6 = envForm.LeverIsMiddle_06;
				Cw.Alg_summary1 = envForm.Summary_01_Aligment;
				Cw.Alg_summary2 = envForm.Summary_02_Aligment;
				Cw.Alg_summary3 = envForm.Summary_03_Aligment;
				Cw.Alg_summary4 = envForm.Summary_04_Aligment;
				Cw.Alg_summary5 = envForm.Summary_05_Aligment;
				Cw.Alg_Line = envForm.Alg_Line;

				// Rebuilds the italic, bold and bold-italic fonts from the edit font's name and
				// size, keeping its underline and strikeout. For example, an edit font styled
				// Underline yields 1, so the italic font becomes Italic | Underline.
				switch (Get_FontStyleModel(Cw.Fnt_Edit))
				{
					case 0:
						//斜体
						Cw.Fnt_Italic = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size, FontStyle.Italic);
						//粗体
						Cw.Fnt_Bold = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size, FontStyle.Bold);
						//粗斜体
						Cw.Fnt_ItalicBold = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size, FontStyle.Bold | FontStyle.Italic);
						break;
					case 1:
						//斜体
						Cw.Fnt_Italic = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size, FontStyle.Italic | FontStyle.Underline);
						//粗体
						Cw.Fnt_Bold = new Font(Cw.Fnt_Edit.Name,Cw.Fnt_Edit.Size, FontStyle.Bold | FontStyle.Underline);
						//粗斜体
						Cw.Fnt_ItalicBold = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size,  FontStyle.Bold | FontStyle.Italic| FontStyle.Underline);
						break;
					case 2:
						//斜体
						Cw.Fnt_Italic = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size,  FontStyle.Italic | FontStyle.Strikeout);
						//粗体
						Cw.Fnt_Bold = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size,  FontStyle.Bold | FontStyle.Strikeout);
						//粗斜体
						Cw.Fnt_ItalicBold = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size,  FontStyle.Bold | FontStyle.Italic | FontStyle.Strikeout);
						break;
					case 3:
						//斜体
						Cw.Fnt_Italic = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size,  FontStyle.Italic | FontStyle.Strikeout | FontStyle.Underline);
						//粗体
						Cw.Fnt_Bold = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size,  FontStyle.Bold | FontStyle.Strikeout | FontStyle.Underline);
						//粗斜体
						Cw.Fnt_ItalicBold = new Font(Cw.Fnt_Edit.Name, Cw.Fnt_Edit.Size,  FontStyle.Bold | FontStyle.Italic | FontStyle.Strikeout | FontStyle.Underline);
						break;
				}
				Cw.Clr_Italic = envForm.MD_Italic_Color;
				Cw.Clr_Bold = envForm.MD_Bold_Color;
				Cw.Clr_ItalicBold = envForm.MD_BoldItalic_Color;

				TabToSpace = envForm.tabToSapce;
				Cw.Text_MarginTop = envForm.margin_Top;
				Cw.Text_MarginLeft = envForm.margin_Left;
				Cw.Text_WordSpace = envForm.wordSpace;
				Cw.Text_LineSpace = envForm.lineSpace;
				//各对象刷新：
				Env_TextRefresh();//①刷新第一、二级对象，注意，对象同时也应考虑标题正则的重写！
				Env_MemoRefresh();//②刷新批注区
				Env_LabTitleRefresh();//③刷新最上端标题栏
				Env_StripOpenFile();//④刷新底端状态栏打开文件按钮的提示文本
				Env_FindColorSet();//⑤刷新搜索区背景色
				// The old_* values come back from the dialog. Text_Refresh_All compares them with
				// the current TitleFlag, MemoFlag and PicFlag and rewrites only the flags that
				// differ. It runs before TreeView_TreeNode_Format so the tree is built from the
				// rewritten text.
				Text_Refresh_All(Text_Main.Text.ToString(), envForm.old_TitleStr, envForm.old_MemoStr, envForm.old_PicStr);//⑥循环刷新所有存储的节点对象文本
				TreeView_TreeNode_Format();
				Show_CurrNode();
				Get_FileInfo();
				LockWindowUpdate(IntPtr.Zero);//解除锁定
				TextChange = true;
			}
			else
			{
				TextChange = envOldState;
			}
			envForm.Close();
			// The same focus value every handler here sets before handing focus back to Text_Main.
			isFocus = 2;
			Text_Main.Focus();
			Text_Main.Refresh();
			Text_Main.MyCaret_Updata();
		}
		//独立功能函数
		private static byte Get_FontStyleModel(Font font)
		{
			// FontStyle.ToString lists the set flags by name, for example "Bold, Underline", so
			// the flags are found by substring search.
			string str = font.Style.ToString();//根据名称判断 进而设置当前支持下划线和删除线的按钮值
			// Both flags give 3, Strikeout alone gives 2, Underline alone gives 1, and anything
			// else gives 0. For example, "Italic, Strikeout" gives 2.
			byte styleModel = str.IndexOf("Underline") != -1 && str.IndexOf("Strikeout") != -1 ? (byte)3 : (str.IndexOf("Strikeout") != -1 ? (byte)2 : (str.IndexOf("Underline") != -1 ? (byte)1 : (byte)0));
			return styleModel;
		}
		//更改选区后刷新目录树显示
		private void Text_Main_Updata(string callobject)
		{
			//① 获取当前行
			(string myline, int idx) =  Text_Main.Line_GetCurrLine();

			//②判空并检测批注插图信息
			if (string.IsNullOrEmpty(Text_Main.selectString))//判断选区是否为空
			{
				// Works on a copy of the caret index. For calls not coming from "UserKey", when
				// caret_OurRange is set, it is moved one position forward, but only while the
				// result stays inside the text.
				int AreaCurrScrIdx = Text_Main.Scr_CurrIdx;
				//↓若手动修改则应手动更改AreaCurrScrIdx
				if (callobject != "UserKey" && Text_Main.caret_OurRange && AreaCurrScrIdx + 1 < Text_Main.Text.Length)
				{
					AreaCurrScrIdx++;
				}
				// The index minus idx from Line_GetCurrLine is passed with the line to
				// Get_InfoText; an empty result means no marker at the caret.
				string matchstr = Get_InfoText(AreaCurrScrIdx - idx, myline);
				//↓ 1.文本为批注信息
				if (matchstr.Length > 0 && Regex.IsMatch(matchstr, pattern_GetMemo))
				{
					Text_Memo_Move(matchstr);
					Show_CurrMemoInfo(matchstr, Text_Main.GetCurrPosition(), 0);
				}
				//↓ 2.文本为插图信息
				else if (matchstr.Length > 0 && Regex.IsMatch(matchstr, pattern_Picture))
				{
					Text_Main_ShowPicture(matchstr);//下面函数会检测是否含插图
				}
				//↓ 3.什么都不是，则舍弃对插图和批注的操作，并关闭用于显示正文批注提示文字的窗体
				else
				{
					// Resetting PictureName and currMemoName to empty leaves no active picture or
					// memo for later lookups.
					DisposedTip();
					PictureName = "";
					currMemoName = "";
				}
			}

			//③TreeView显示
			if (callobject == "UserKey")//目录树/状态条 刷新操作
			{
				// Matches a title line: optional leading newlines, the escaped TitleFlag, then
				// exactly one digit. Such a line, a selection or a pending tree update forces a
				// full rebuild, and the three flags are then cleared so the rebuild happens once.
				if (Regex.IsMatch(myline, "^(\\n*)" + Regex.Escape(TitleFlag) + @"\d{1}(.*)$")
					|| Text_Main.hadSelect || Text_Main.Text_Updata_Tree)//如果用户按键修改则需要刷新目录树内容
				{
					TreeView_TreeNode_Format();
					Show_CurrNode();
					text_Refresh = false;
					Text_Main.hadSelect = false;
					Text_Main.Text_Updata_Tree = false;
				}
				else if (!Text_Main.EditKeyWown && !text_Refresh)
				{
					Show_CurrNode();
					//就是高亮操作，在字符编辑按键的时候，不需要高亮，只在切换光标所在行时操作       
				}
				// If the info tree popup is showing, the mouse is moved 7 px right and 12 px down
				// from Text_Main's top-left on screen, and the popup is hidden.
				if (Tree_View_Info.Visible)//根据编辑区面板的位置更改鼠标光标显示的位置
				{
					SetCursorPos(Panel_Main.PointToScreen(Text_Main.Location).X + 7, Panel_Main.PointToScreen(Text_Main.Location).Y + 12);
					Tree_View_Info.Visible = false;
				}
			}
			else if (callobject == "Mouse")//目录树显示操作
			{
				// A pending text_Refresh is consumed here with a full tree rebuild; otherwise only
				// the current node is shown.
				if (text_Refresh)//删除行，如果删除了当前目录树显示位置以前的内容那么置顶显示。
				{
					TreeView_TreeNode_Format();
					Show_CurrNode();
					text_Refresh = false;
				}
				else
				{
					Show_CurrNode();
				}
			}

			// File info is refreshed on every call, whichever branch ran.
			Get_FileInfo();
		}
		/// <summary>
		/// Toggles read-only mode on both the form flag and Text_Main and updates the status text;
		/// any selection is cleared first. TextChange becomes true in both directions.
		/// </summary>
		private void Text_Main_EditMode()//更改编辑模式
		{			
			if (Text_Main.selectString.Length > 0)
			{
				Text_Main.Clear_SelectString(true);
			}
			if (ReadOnly)
			{
				ReadOnly = false;
				Text_Main.ReadOnly = false;
				Strip_Model.Text = MessageId00007;
			}
			else
			{
				ReadOnly = true;
				Text_Main.ReadOnly = true;
				Strip_Model.Text = MessageId00006;
			}
			Text_Main.ModelUpdata();
			TextChange = true;
			isFocus = 2;
			Text_Main.Focus();
			Text_Main.MyCaret_Updata();
		}
		/// <summary>
		/// Applies the chosen color to the text, memo, title and strip areas, including each strip
		/// item. Env_FindColorSet runs even when the dialog is cancelled.
		/// </summary>
		private void Text_Main_BackImgSet()//设置正文区的背景色
		{
			ShowCursor();
			ColorDialog clrD = new(){
				AllowFullOpen = true,
				FullOpen = true,
				Color = Cw.Clr_Edit_BackColor
			};
			if (clrD.ShowDialog() == DialogResult.OK)
			{
				Cw.Clr_Edit_BackColor = clrD.Color;

				Text_Main.BackColor = clrD.Color;
				Text_Memo.BackColor = clrD.Color;//所有区域都一起设置
				Lab_Title.BackColor = clrD.Color;
				StripI_Main.BackColor = clrD.Color;
				for (int i = 0; i < StripI_Main.Items.Count; i++)
				{
					StripI_Main.Items[i].BackColor = Text_Main.BackColor;
				}
				TextChange = true;
			}
			Env_FindColorSet();
			isFocus = 2;
			Text_Main.Focus();
			Text_Main.MyCaret_Updata();
		}
		private void Text_Main_MarginSet()//内边距设置 顶 /左
		{
			// These flags choose the cheapest refresh: a word-space change triggers
			// Refresh_WordSpace and takes precedence; otherwise a margin or line-space change
			// triggers Refres_Margin_Line.
			bool textReresh = false, wordSpaceRefresh = false;
			Set_Form propForm = new(){
				Text = MessageId00194,
				top_Max = 300,
				left_Max = 300,
				Ctrl_Top = Cw.Text_MarginTop,
				Ctrl_Left = Cw.Text_MarginLeft,
				Ctrl_Line = Cw.Text_LineSpace,
				Ctrl_Word = Cw.Text_WordSpace
			};
			// The labels show the same 0–300 range set by top_Max and left_Max.
			propForm.Lable_Top.Text = MessageId00196 + " (0 - 300):";
			propForm.Label_Left.Text = MessageId00197 + " (0 - 300):";
			propForm.ShowDialog();
			if (propForm.DialogResult == DialogResult.OK)
			{
				if ((Cw.Text_MarginTop != propForm.Ctrl_Top) || (Cw.Text_MarginLeft != propForm.Ctrl_Left) || (Cw.Text_LineSpace != propForm.Ctrl_Line))
				{
					textReresh = true;
				}
				if (Cw.Text_WordSpace != propForm.Ctrl_Word)
				{
					wordSpaceRefresh = true;
				}
				Cw.Text_MarginTop = propForm.Ctrl_Top;
				Cw.Text_MarginLeft = propForm.Ctrl_Left;
				Cw.Text_LineSpace = propForm.Ctrl_Line;
				Cw.Text_WordSpace = propForm.Ctrl_Word;
				// Margins are scaled and truncated to short; for example, a margin of 20 at scale
				// 1.5 gives 30.
				Text_Main.MarginLeft = (short)(Cw.Text_MarginLeft * scale);
				Text_Main.MarginTop = (short)(Cw.Text_MarginTop * scale);
				Text_Main.LineSpace = Cw.Text_LineSpace;
				Text_Main.CharSpace = Cw.Text_WordSpace;
				if (wordSpaceRefresh)
				{
					Text_Main.Refresh_WordSpace();
				}
				else if (textReresh)
				{
					Text_Main.Refres_Margin_Line();
				}
				TextChange = true;
			}
			// propForm is disposed here, where the other dialogs only call Close.
			propForm.Dispose();
			isFocus = 2;
			Text_Main.Focus();
			Text_Main.MyCaret_Updata();
		}
		private void Text_Main_Line_StyleSet()
		{
			ShowCursor();
			SetLine_Form lineForm = new(){
				Line_Height = Cw.Line_Height,
				Line_Color = Cw.Line_Color,
				Line_Style = Cw.Line_Style,
				Line_Lenght = Cw.Line_Lenght,
				Line_Space = Cw.Line_Space
			};
			lineForm.ShowDialog();
			// Only OK copies the five line values back and repaints the three split labels that
			// draw the line.
			if (lineForm.DialogResult == DialogResult.OK)
			{
				Cw.Line_Height = lineForm.Line_Height;
				Cw.Line_Color = lineForm.Line_Color;
				Cw.Line_Style = lineForm.Line_Style;
				Cw.Line_Lenght = lineForm.Line_Lenght;
				Cw.Line_Space = lineForm.Line_Space;
				TextChange = true;
				Lab_Split_Left.Refresh();
				Lab_Split_Top.Refresh();
				Lab_Split_Right.Refresh();
			}
			lineForm.Close();
			isFocus = 2;
			Text_Main.Focus();
			Text_Main.MyCaret_Updata();
		}
		//实时更改涉及节点文本的自定义标志符用不到
		private void Text_Refresh_All(string tmpStr, string titleFlag, string memoFlag, string picFlag)//更改批注标志后，循环所有标题、批注、插图对象然后刷新
		{
			string str, regstr;
			bool isRerange = false;
			MatchCollection mc;

			if (TitleFlag != titleFlag)//更改了标题标志时
			{
				// Two multiline alternatives: a line of only newlines, the flag and digits, or a
				// line starting with the flag and digits followed by any text. The loop runs from
				// the last match backwards so that edits do not shift the indexes of earlier
				// matches.
				regstr = "^(\\n*)" + Regex.Escape(TitleFlag) + @"\d+\r?$" + "|" + "^" + Regex.Escape(TitleFlag) + @"\d+[\s\S]*?\r?$";
				mc = Regex.Matches(tmpStr, regstr, RegexOptions.Multiline);
				for (int i = mc.Count - 1; i >= 0; i--)
				{
					str = mc[i].Value;
					// IndexOf skips any leading newlines inside the match. The old flag is removed
					// and replaced by the new flag trimmed of charsToTrim; for example, old "@"
					// and new "$" turn "@2 Intro" into "$2 Intro".
					int index = str.IndexOf(TitleFlag);
					tmpStr = tmpStr.Remove(mc[i].Index + index, TitleFlag.Length);
					tmpStr = tmpStr.Insert(mc[i].Index + index, titleFlag.Trim(charsToTrim));
				}
				// The stored flag is updated only after the rewrite, because the loop still
				// searches for the old flag.
				TitleFlag = titleFlag;
			}

			if (MemoFlag != memoFlag)//更改了批注标志，涉及正文与批注
			{
				//↓ 1.调整正文批注标志 //
				mc = Regex.Matches(tmpStr, pattern_Memo);
				for (int i = mc.Count - 1; i >= 0; i--)
				{
					// The flag is taken to start one character after each match. That many
					// characters of the old flag are replaced with the new one, again working
					// backwards.
					tmpStr = tmpStr.Remove(mc[i].Index + 1, MemoFlag.Length);
					tmpStr = tmpStr.Insert(mc[i].Index + 1, memoFlag);
				}

				//↓ 2.调整临时批注标志 //
				str = Text_Memo.Text.ToString();
				// The memo area is rewritten only when it holds non-whitespace text. Its Scr_Start
				// is saved and restored as Scr_CurrIdx after Initialize so the view stays in
				// place.
				if (str.Trim().Length > 0)
				{
					mc = Regex.Matches(str, pattern_Memo, RegexOptions.Multiline);

					for (int i = mc.Count - 1; i >= 0; i--)
					{
						str = str.Remove(mc[i].Index + 1, MemoFlag.Length);
						str = str.Insert(mc[i].Index + 1, memoFlag);
					}
					Text_Memo.RegStr_Refresh(memoFlag);
					int idx = Text_Memo.Scr_Start;
					Text_Memo.Initialize();
					Text_Memo.Text = new StringBuilder(str);
					Text_Memo.Scr_CurrIdx = idx;
					Text_Memo.CreateText();
					// Marks the memo area as already rebuilt, so the generic memo rebuild at 522
					// is skipped.
					isRerange = true;
				}

				MemoFlag = memoFlag;
			}

			if (PicFlag != picFlag)//涉及正文和图片
			{
				//↓ 1.调整正文中插图的标志 //
				regstr = pattern_Picture;
				mc = Regex.Matches(tmpStr, regstr);
				for (int i = mc.Count - 1; i >= 0; i--)
				{
					tmpStr = tmpStr.Remove(mc[i].Index + 1, PicFlag.Length);
					tmpStr = tmpStr.Insert(mc[i].Index + 1, picFlag);
				}

				//↓ 2.调整图片缓存集中的插图名 //
				for (int i = 0; i < MyPictureList.Count; i++)
				{
					// Cached names have the form 〔 + flag + number + 〕, so the old flag is
					// replaced at position 1 to keep cache names equal to the rewritten markers.
					str = MyPictureList[i].Pic_Name;
					str = str.Remove(1, PicFlag.Length);
					str = str.Insert(1, picFlag);
					MyPictureList[i].Pic_Name = str;
				}

				PicFlag = picFlag;
			}

			//重刷新
			if (tmpStr.Trim().Length > 0)
			{
				Environment_RegStr_Refresh();//调整正则对应的 Standardization.regex 组
				int idx = Text_Main.Scr_Start;
				Text_Main.Initialize();
				Text_Main.Scr_CurrIdx = idx;
				// The buffer capacity is 10000 for text under 5000 characters and twice the length
				// otherwise; for example, 8000 characters give 16000.
				if (tmpStr.Length < 5000)
				{
					Text_Main.Text = new StringBuilder(10000);
				}
				else
				{
					Text_Main.Text = new StringBuilder(tmpStr.Length * 2);
				}
				Text_Main.Text.Append(tmpStr);
				Text_Main.CreateText();

				//需要额外刷新批注信息
				if (!isRerange)
				{
					str = Text_Memo.Text.ToString();
					idx = Text_Memo.Scr_Start;
					Text_Memo.Initialize();
					Text_Memo.Text = new StringBuilder(str);
					Text_Memo.Scr_CurrIdx = idx;
					Text_Memo.CreateText();
				}
			}
		}
		//插入整个引用信息
		private static void Text_Main_Edit_QuoteInfo()
		{
			Quote_Form quoteForm = new ();
			// The dialog edits its own list. MyBookInfo is cleared and refilled from that list
			// only on OK, so cancelling leaves it untouched.
			quoteForm.currQuote.Clear();
			quoteForm.isChange = false;
			quoteForm.Code = Default_Code;
			if (MyBookInfo.Count > 0)
			{
				for (int i = 0; i < MyBookInfo.Count; i++)
				{ 
					quoteForm.currQuote.Add(MyBookInfo[i]);
				}
			}
			quoteForm.ShowDialog();
			if (quoteForm.DialogResult == DialogResult.OK)
			{
				MyBookInfo.Clear();
				for (int i = 0; i < quoteForm.currQuote.Count; i++)
				{ 
					MyBookInfo.Add(quoteForm.currQuote[i]);
				}				
				TextChange = true;
			}
			quoteForm.Close();
		}
		//插入引用信息
		private void Text_Main_Insert_RefInfo()
		{
			//在格式化过后可能会出现窗体偏移量不对的问题
			if (Text_Main.Width > 300 & Text_Main.Height > 200)
			{
				(string myline, int idx)= Text_Main.Line_GetCurrLine();//调备忘①
				string matchstr = Get_InfoText(Text_Main.Scr_CurrIdx - idx, myline);//调备忘②
				if (matchstr.Length > 0)
				{
					// Nothing is inserted while the caret sits on a memo or picture marker.
					if (Regex.IsMatch(matchstr, pattern_GetMemo) || Regex.IsMatch(matchstr, pattern_GetPic))
					{
						MessageBox.Show(MessageId00009, MessageId00017, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}
				InsertRef_Form infoForm = new(){Height = 760 ,Width = 24};
				infoForm.list_RefInfo.Items.Clear();
				// Each item is twice the font height plus 10; for example, a 12 px font gives 34.
				infoForm.list_RefInfo.ItemHeight = infoForm.list_RefInfo.Font.Height * 2 + 10;//每项高度为字高2倍 + 10
				if (MyBookInfo.Count > 0)
				{
					for (int i = 0; i < MyBookInfo.Count; i++)
					{
						// Each entry joins the name, the second field and the release info with a
						// full-width comma.
						infoForm.list_RefInfo.Items.Add(MyBookInfo[i].Book_Name + "，" + MyBookInfo[i].Book_Another + "，" + MyBookInfo[i].Book_ReleaseInfo);
					}

					if (infoForm.list_RefInfo.Items.Count > 0)
					{
						// all_height is item count × ItemHeight. If it is below the list height,
						// the form shrinks to fit, for example 3 × 34 = 102 gives a height of 112.
						int all_height = 0;
						for (int i = 0; i < infoForm.list_RefInfo.Items.Count; i++)
						{
							all_height += infoForm.list_RefInfo.ItemHeight;
						}
						if (all_height < infoForm.list_RefInfo.Height)
						{
							infoForm.Height = all_height + 10;
						}
						infoForm.Width = Text_Main.Width;
						//调整出现的偏移值计算
						Point currPos = Text_Main.GetCurrPosition();//在正文区光标位置
						Point pt = Panel_Main.PointToScreen(Text_Main.Location);//光标所在正文区左上角位置
						pt.Y += currPos.Y;//光标的准确Y轴的Screen位置
						//计算多倍行距的偏差值
						int offval = (int)Math.Ceiling(Text_Main.GetCurrMaxHeight() * Text_Main.LineSpace - Text_Main.GetCurrMaxHeight()  * (Text_Main.LineSpace - 1) / 2);//用光标所在行最大字高  * (行倍距-1) / 2为偏差值
						// The form is capped to the larger of the space above the caret (less
						// offval) and the space below it.
						int maxheight1 = currPos.Y - offval;//至光标处真正剩余的高度

						int maxheight2 = Text_Main.Height - currPos.Y;//这是剩下全部可用的高度
						if (maxheight2 > maxheight1)
						{
							if (infoForm.Height > maxheight2) { infoForm.Height = maxheight2; }
						}
						else 
						{
							if (infoForm.Height > maxheight1) { infoForm.Height = maxheight1; }
						}
						//计算最右和最底界限差值
						Rectangle screen = Screen.GetWorkingArea(this);
						// If the form would pass the working-area bottom, it moves above the caret
						// by its height plus offval and is clamped at 0. If all_height does not
						// fit above the caret, it is pinned to 0.
						if (pt.Y + infoForm.Height > screen.Height)//判断当窗体的显示超出了屏幕边界，则重新计算
						{
							//只有当窗体可以向上移动时，才进行向上移动操作
							if (pt.Y - all_height >= 0)
							{
								pt.Y = pt.Y - infoForm.Height - offval;
								if (pt.Y < 0) 
								{
									pt.Y = 0;
								}
							}
							else//否则则卡住窗体。
							{
								pt.Y = 0;
							}
						}
						//计算剩余窗体高 / 项数 的余数，位置多修正2px
                        infoForm.Height -= (infoForm.Height % infoForm.list_RefInfo.ItemHeight - 2);
						infoForm.Location = pt;
						infoForm.list_RefInfo.SelectedIndex = 0;
						// info is seeded with currLanguage; after OK the same property holds the
						// text inserted at 640.
						infoForm.info = currLanguage;
						infoForm.ShowDialog();
						if (infoForm.DialogResult == DialogResult.OK)
						{
							bool isLineCreate = false;
							// Insert reports through the ref flag whether a line was created, and
							// only then are the lines updated.
							Text_Main.Insert(infoForm.info, ref isLineCreate);
							if(isLineCreate) Text_Main.Line_Updata(false, true);
							TextChange = true;
							isFocus = 2;
							Text_Main.Focus();
							Text_Main.MyCaret_Updata();
						}
					}
				}
				else
				{
					// With no book info there is nothing to pick, so warning 00008 is shown
					// instead.
					MessageBox.Show(MessageId00008, MessageId00017, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
				infoForm.Dispose();
			}
			else
			{
				MessageBox.Show(MessageId00010, MessageId00017, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		#region 文本查看时的静默编辑功能--保留
		//文本整理
		private void Text_Main_Sort()//静默编辑
		{
			// Runs only after the user confirms. It clears line info and the selection, sorts
			// memos and pictures, rebuilds both areas, then saves.
			if (MessageBox.Show(MessageId00014, MessageId00018, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				Text_Main.Line_ClearInfo();//①先清空行信息
				Text_Main.Clear_SelectString(true);
				int refreshidx = Text_Main.Scr_Start;	
				Text_Memo_Short();//⑤对批注排序
				Picture_Short();//④对插图排序				
				// The memo area is reloaded from MemoText only when it currently has text.
				if (Text_Memo.Text.ToString().Length > 0)
				{
					Text_Memo.Text.Clear();
					Text_Memo.Text = new StringBuilder(MemoText);
					Text_Memo.CreateText();
					Text_Memo.Line_MoveTo_Idx(0);
				}
				
				// The saved scroll index is applied before the list update and again after
				// Text_Refresh so the view returns to where it was.
				Text_Main.Scr_CurrIdx = refreshidx;			
				Text_Main.UpdateList();
				Text_Main.Line_Edit_Updata(Text_Main.Text.ToString(), 0);
				Text_Main.Text_Refresh();				
				
				Text_Main.Scr_CurrIdx = refreshidx;
				Text_Main.Line_MoveTo_Idx(refreshidx);
				File_AutoSave("", false);//③重新保存
				(string myline, int idx) = Text_Main.Line_GetCurrLine();//从最后一行开始进行搜寻更新缓存情况					
				// As in Text_Main_Updata, the marker at the caret is checked, with memos tested
				// first.
				string matchstr = Get_InfoText(Text_Main.Scr_CurrIdx - idx, myline);//最后一行更新完后显示的可能是批注或插图信息
				//↓ 检测批注信息
				if (matchstr.Length > 0 && Regex.IsMatch(matchstr, pattern_GetMemo))
				{
					Text_Memo_Move(matchstr);
				}
				else if (matchstr.Length > 0 && Regex.IsMatch(matchstr, pattern_Picture))//关键字符串非批注信息，进一步检测是否为插图信息
				{
					Text_Main_ShowPicture(matchstr);//会自动检索接下来的行是否为插图
				}

				// The status shows how many memo entries match ^〔 + MemoFlag + digits + 〕 in the
				// memo text.
				Strip_Annotations.Text = MessageId00015 + Regex.Matches(Text_Memo.Text.ToString(), "\\^〔" + Regex.Escape(MemoFlag) + @"\d+〕").Count.ToString();
				isFocus = 2;
				Text_Main.Focus();
				Text_Main.MyCaret_Updata();
			}
		}
		//插图排序函数
		private void Picture_Short()
		{
			bool flag = false;
			//收集
			string regstr = pattern_Picture;
			// Markers are collected in text order; their positions decide the expected numbering.
			MatchCollection mc = Regex.Matches(Text_Main.Text.ToString(), regstr);

			// With equal counts, cache entries whose name matches no marker are dropped. j is
			// stepped back after RemoveAt so the element shifted into j is also checked.
			if (mc.Count == MyPictureList.Count)
			{
				bool found;
				//循环删除缓存集合中不存在的元素。
				for (int j = 0; j < MyPictureList.Count; j++)
				{
					found = false;
					for (int i = 0; i < mc.Count; i++)  //循环判断集合中是否存在该元素
					{
						if (MyPictureList[j].Pic_Name == mc[i].Value)
						{
							found = true;
							break;
						}
					}
					if (!found)//没找到相同的元素
					{
						MyPictureList.RemoveAt(j);
						j--;//删除元素后，当前位置元素为下一个点未判断过元素
					}
				}
				//检测是否有重新排序的必要
				for (int i = 0; i < mc.Count; i++)
				{
					// A marker's number minus 1 must equal its position. For example, markers
					// numbered 1 and 3 fail at the second (3 − 1 ≠ 1), so renumbering runs.
					if (Convert.ToInt32(mc[i].Value.Replace("〔" + PicFlag, "").Replace("〕", "")) - 1 != i)
					{
						flag = true;
						break;
					}
				}
				if (flag)
				{
					Picture_ShortSub(mc);
				}
			}
			else if (mc.Count < MyPictureList.Count)
			{
				if (MessageBox.Show(MessageId00096, MessageId00018, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK)
				{
					//循环删除缓存集合中不存在的元素。
					for (int j = 0; j < MyPictureList.Count; j++)
					{
						bool found = false;
						for (int i = 0; i < mc.Count; i++)  //循环判断集合中是否存在该元素
						{
							if (MyPictureList[j].Pic_Name == mc[i].Value)
							{
								found = true;
								break;
							}
						}
						if (!found)//没找到相同的元素
						{
							MyPictureList.RemoveAt(j);
							j--;//删除元素后，当前位置元素为下一个点未判断过元素
						}
					}
					//检测是否有重排序的必要
					for (int i = 0; i < mc.Count; i++)
					{
						if (Convert.ToInt32(mc[i].Value.Replace("〔" + PicFlag, "").Replace("〕", "")) - 1 != i)
						{
							flag = true;
							break;
						}
					}
					if (flag)
					{
						Picture_ShortSub(mc);
					}
				}
				else
				{
					MessageBox.Show(MessageId00097, MessageId00018, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			else
			{
				// More markers than cached pictures also shows error 00097, and nothing is
				// changed.
				MessageBox.Show(MessageId00097, MessageId00018, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
		#endregion
	}
}
