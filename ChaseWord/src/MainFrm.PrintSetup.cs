/*
 * Prepares printing and manages the user code and the stored environment for the main editor form.
 * Print_Set asks CreatPrintText for the text and memo to print, copies the stored Cw print
 * settings into a Print_Form's controls, shows that form modally, then restores TextChange and
 * rebuilds G_Matches. CreatPrintText uses each CheckNodeList entry as an index into G_Matches, so
 * the two must describe the same heading order. Change_UserCode sets, replaces or clears Usercode
 * through repeated Input_Form prompts and saves through File_AutoSave. Environment_GetOfUser loads
 * and decrypts the environment file, and uses the defaults if that fails.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using static ChaseWord._;

namespace ChaseWord;

public partial class MainFrm : Form

{
	/// <summary>
	/// Shows ChaseWord_00120 when the editor is blank and ChaseWord_00121 when the built print text
	/// is blank; the dialog opens only when both hold text.
	/// </summary>
	private void Print_Set()

	{
		ShowCursor();
		// The Trim check rejects text made only of whitespace, which the Length check alone would
		// let through.
		if (Text_Main.Text.Length > 0 && Text_Main.Text.ToString().Trim() != "")
		{
			DisposedTip();
			// myText can come back empty even though the editor has text, for example when
			// sections are selected but G_Matches is null.
			CreatPrintText(out var myText, out var sourceMyMemo);
			if (myText.Trim().Length > 0)
			{
				// TextChange is cleared for the dialog's lifetime; afterwards a true value is kept
				// and saved, otherwise the old value returns, so opening the dialog never drops a
				// pending change flag.
				envOldState = TextChange;
				TextChange = false;
				// The font takes the book font's name and style but the user font's size; Idx and
				// Edit_CurrIdx both start at the editor's current index.
				Print_Form printSetForm = new Print_Form
				{
					UserBook_Fnt = new Font(Cw.Prn_Book_Fnt.Name, Cw.Prn_User_Fnt.Size, Cw.Prn_Book_Fnt.Style),
					Idx = Text_Main.Scr_CurrIdx,
					Edit_CurrIdx = Text_Main.Scr_CurrIdx,
					TitleFlag = TitleFlag,
					MemoFlag = MemoFlag,
					PicFlag = PicFlag,
					myText = myText,
					sourceMyMemo = sourceMyMemo,
					firstShow = true
				};
				// Paper size and margins are assigned next, which needs a PageSettings object to
				// exist.
				if (printSetForm.psd.PageSettings == null)

				{
					printSetForm.psd.PageSettings = new PageSettings();
				}

				// PaperSize dimensions and Margins are in hundredths of an inch.
				printSetForm.psd.PageSettings.PaperSize =
					new PaperSize(Cw.Prn_PaperName, Cw.Prn_PaperSize_Width, Cw.Prn_PaperSize_Height);
				printSetForm.psd.PageSettings.Margins.Bottom = Cw.Prn_PaperSize_Margin_Bootom;
				printSetForm.psd.PageSettings.Margins.Top = Cw.Prn_PaperSize_Margin_Top;
				printSetForm.psd.PageSettings.Margins.Left = Cw.Prn_PaperSize_Margin_Left;
				printSetForm.psd.PageSettings.Margins.Right = Cw.Prn_PaperSize_Margin_Right;
				printSetForm.psd.PageSettings.Landscape = Cw.Prn_PaperSize_Landscape;
				// These alignment settings are ints where 1 checks the box; any other value leaves
				// the checkbox in its initial state.
				if (Cw.Prn_Title_Middle == 1)

				{
					printSetForm.cb_Title_Middle.Checked = true;
				}

				if (Cw.Prn_Level_1_Middle == 1)

				{
					printSetForm.cb_Level1_Middle.Checked = true;
				}

				if (Cw.Prn_Level_2_Middle == 1)

				{
					printSetForm.cb_Level2_Middle.Checked = true;
				}

				if (Cw.Prn_Level_3_Middle == 1) printSetForm.cb_Level3_Middle.Checked = true;
				if (Cw.Prn_Level_4_Middle == 1) printSetForm.cb_Level4_Middle.Checked = true;
				if (Cw.Prn_Level_5_Middle == 1) printSetForm.cb_Level5_Middle.Checked = true;
				if (Cw.Prn_Level_6_Middle == 1) printSetForm.cb_Level6_Middle.Checked = true;
				// The page-info setting enables or disables the page-number font, colour, position
				// and header/footer controls as one group; when it is false the main checkbox
				// itself is left as it was.
				if (Cw.Prn_Page_Info == true)

				{
					printSetForm.cb_PrintPageInfo.Checked = true;
					printSetForm.btn_PageNumber_Font.Enabled = true;
					printSetForm.btn_PageNumberColor.Enabled = true;
					printSetForm.pb_PrintPageNumber_A.Enabled = true;
					printSetForm.pb_PrintPageNumber_B.Enabled = true;
					printSetForm.cb_AddFirstTitle_Header.Enabled = true;
					printSetForm.cb_Header_Line.Enabled = true;
					printSetForm.cb_Footer_Line.Enabled = true;
					printSetForm.txt_PageFirstInfo.Enabled = true;
					printSetForm.txt_PageLastInfo.Enabled = true;
				}

				else

				{
					printSetForm.btn_PageNumber_Font.Enabled = false;
					printSetForm.btn_PageNumberColor.Enabled = false;
					printSetForm.pb_PrintPageNumber_A.Enabled = false;
					printSetForm.pb_PrintPageNumber_B.Enabled = false;
					printSetForm.cb_AddFirstTitle_Header.Enabled = false;
					printSetForm.cb_Header_Line.Enabled = false;
					printSetForm.cb_Footer_Line.Enabled = false;
					printSetForm.txt_PageFirstInfo.Enabled = false;
					printSetForm.txt_PageLastInfo.Enabled = false;
				}

				// Both branches fill the text boxes and the style radio, so the stored values are
				// already in place if the user enables the list later; a style of 0 picks single,
				// anything else double.
				if (Cw.Prn_List_Info == true)

				{
					printSetForm.cb_PrintList.Checked = true;
					printSetForm.txt_MenuFlag.Text = Cw.Prn_Menu_Flag;
					printSetForm.txt_MenuFlag.Enabled = true;
					printSetForm.txt_MenuList_String.Text = Cw.Prn_MenuList_String;
					printSetForm.txt_MenuList_String.Enabled = true;
					printSetForm.rb_Menu_Single.Enabled = true;
					printSetForm.rb_Menu_Double.Enabled = true;
					printSetForm.cb_MenuNumFont.Enabled = true;
					printSetForm.cb_MenuFontColor.Enabled = true;
					if (Cw.Prn_MenuList_Style == 0)

					{
						printSetForm.rb_Menu_Single.Checked = true;
					}

					else

					{
						printSetForm.rb_Menu_Double.Checked = true;
					}
				}

				else

				{
					printSetForm.txt_MenuFlag.Text = Cw.Prn_Menu_Flag;
					printSetForm.txt_MenuFlag.Enabled = false;
					printSetForm.txt_MenuList_String.Text = Cw.Prn_MenuList_String;
					printSetForm.txt_MenuList_String.Enabled = false;
					if (Cw.Prn_MenuList_Style == 0)

					{
						printSetForm.rb_Menu_Single.Checked = true;
					}

					else

					{
						printSetForm.rb_Menu_Double.Checked = true;
					}

					printSetForm.rb_Menu_Single.Enabled = false;
					printSetForm.rb_Menu_Double.Enabled = false;
					printSetForm.cb_MenuNumFont.Enabled = false;
					printSetForm.cb_MenuFontColor.Enabled = false;
				}

				if (Cw.Prn_New_Page == true)

				{
					printSetForm.cb_PrintNewPage.Checked = true;
					printSetForm.cmb_New_Page_Lever.Enabled = true;
				}

				else

				{
					printSetForm.cmb_New_Page_Lever.Enabled = false;
				}

				// The stored index is applied whether or not the combo is enabled; it must be -1
				// or within Items, or the ComboBox throws ArgumentOutOfRangeException.
				printSetForm.cmb_New_Page_Lever.SelectedIndex = Cw.Prn_New_Page_Lever;
				if (Cw.Prn_Menu_Number == true)

				{
					printSetForm.cb_MenuNumFont.Checked = true;
				}

				if (Cw.Prn_Menu_FontColor == true)

				{
					printSetForm.cb_MenuFontColor.Checked = true;
				}

				// 0, 1 and 2 select the first three memo options; every other value falls to
				// rb_MemoLast.
				switch (Cw.Prn_Memo)
				{
					case 0:
						printSetForm.rb_NoMemo.Checked = true;
						break;
					case 1:
						printSetForm.rb_MemoCurr.Checked = true;
						break;
					case 2:
						printSetForm.rb_MemoInText.Checked = true;
						break;
					default:
						printSetForm.rb_MemoLast.Checked = true;
						break;
				}

				// 1 selects middle and 0 no image; every other value selects left.
				switch (Cw.Prn_Img)
				{
					case 1:
						printSetForm.rb_PrnImg_Middle.Checked = true;
						break;
					case 0:
						printSetForm.rb_NoPrnImg.Checked = true;
						break;
					default:
						printSetForm.rb_PrnImg_Left.Checked = true;
						break;
				}

				// Items are compared as numbers, so with items 1, 1.5 and 2 and a stored height of
				// 1.5, index 1 is selected; no match leaves the selection unchanged.
				for (var j = 0; j < printSetForm.cmb_PrnLine.Items.Count; j++)

				{
					if (Convert.ToDouble(printSetForm.cmb_PrnLine.Items[j]) == Cw.Prn_LineHeight)

					{
						printSetForm.cmb_PrnLine.SelectedIndex = j;
						break;
					}
				}

				// Same search for the word spacing, comparing items as integers.
				for (var k = 0; k < printSetForm.cmb_WordSpcae.Items.Count; k++)

				{
					if (Convert.ToInt32(printSetForm.cmb_WordSpcae.Items[k]) == Cw.Prn_WordSpace)

					{
						printSetForm.cmb_WordSpcae.SelectedIndex = k;
						break;
					}
				}

				// alignmentIndex is not reset between summaries, so a value outside 0–2 reuses the
				// previous summary's index: with Summary_01 = 2 and Summary_02 = 7, both combos
				// get index 2.
				var alignmentIndex = 0;
				switch (Cw.Prn_Summary_01_Aligment)

				{
					case 0:
						alignmentIndex = 0;
						break;
					case 1:
						alignmentIndex = 1;
						break;
					case 2:
						alignmentIndex = 2;
						break;
				}

				printSetForm.cmb_Summary_01_Aligment.SelectedIndex = alignmentIndex;
				switch (Cw.Prn_Summary_02_Aligment)

				{
					case 0:
						alignmentIndex = 0;
						break;
					case 1:
						alignmentIndex = 1;
						break;
					case 2:
						alignmentIndex = 2;
						break;
				}

				printSetForm.cmb_Summary_02_Aligment.SelectedIndex = alignmentIndex;
				switch (Cw.Prn_Summary_03_Aligment)

				{
					case 0:
						alignmentIndex = 0;
						break;
					case 1:
						alignmentIndex = 1;
						break;
					case 2:
						alignmentIndex = 2;
						break;
				}

				printSetForm.cmb_Summary_03_Aligment.SelectedIndex = alignmentIndex;
				switch (Cw.Prn_Summary_04_Aligment)

				{
					case 0:
						alignmentIndex = 0;
						break;
					case 1:
						alignmentIndex = 1;
						break;
					case 2:
						alignmentIndex = 2;
						break;
				}

				printSetForm.cmb_Summary_04_Aligment.SelectedIndex = alignmentIndex;
				switch (Cw.Prn_Summary_05_Aligment)

				{
					case 0:
						alignmentIndex = 0;
						break;
					case 1:
						alignmentIndex = 1;
						break;
					case 2:
						alignmentIndex = 2;
						break;
				}

				printSetForm.cmb_Summary_05_Aligment.SelectedIndex = alignmentIndex;
				// Any nonzero value checks the box.
				if (Cw.Prn_Text_Middle == 0)

				{
					printSetForm.cb_Text_Middle.Checked = false;
				}

				else

				{
					printSetForm.cb_Text_Middle.Checked = true;
				}

				if (Cw.Prn_Memo_IsMiddle == 0)

				{
					printSetForm.cb_Memo_Middle.Checked = false;
				}

				else

				{
					printSetForm.cb_Memo_Middle.Checked = true;
				}

				if (Cw.Prn_ClearLine == true)

				{
					printSetForm.cb_ClearLine.Checked = true;
				}

				else

				{
					printSetForm.cb_ClearLine.Checked = false;
				}

				if (Cw.Prn_UserFlag_A == true)

				{
					printSetForm.cb_Prn_UserFlag_A.Checked = true;
				}

				else

				{
					printSetForm.cb_Prn_UserFlag_A.Checked = false;
				}

				if (Cw.Prn_UserFlag_B == true)

				{
					printSetForm.cb_Prn_UserFlag_B.Checked = true;
				}

				else

				{
					printSetForm.cb_Prn_UserFlag_B.Checked = false;
				}

				if (Cw.Prn_BookFlag_B == true)

				{
					printSetForm.cb_Prn_BookFlag_B.Checked = true;
				}

				else

				{
					printSetForm.cb_Prn_BookFlag_B.Checked = false;
				}

				// true puts the page number in the header, false in the footer.
				if (Cw.Prn_PageNumber_Where == true)

				{
					printSetForm.rb_PageNumber_Header.Checked = true;
				}

				else

				{
					printSetForm.rb_PageNumber_Footer.Checked = true;
				}

				if (Cw.Prn_AddFirstTitle_Header == true)

				{
					printSetForm.cb_AddFirstTitle_Header.Checked = true;
				}

				else

				{
					printSetForm.cb_AddFirstTitle_Header.Checked = false;
				}

				if (Cw.Prn_Header_Line == true)

				{
					printSetForm.cb_Header_Line.Checked = true;
				}

				else

				{
					printSetForm.cb_Header_Line.Checked = false;
				}

				if (Cw.Prn_Footer_Line == true)

				{
					printSetForm.cb_Footer_Line.Checked = true;
				}

				else

				{
					printSetForm.cb_Footer_Line.Checked = false;
				}

				// Only 0, 1, 2, 3 and 5 select a radio; 4 or any other value leaves the position
				// radios as they were.
				switch (Cw.Prn_PageNumber_Position)

				{
					case 0:
						printSetForm.rb_PageNumber_Right_Odd.Checked = true;
						break;
					case 1:
						printSetForm.rb_PageNumber_Right_Even.Checked = true;
						break;
					case 2:
						printSetForm.rb_PageNumber_Left.Checked = true;
						break;
					case 3:
						printSetForm.rb_PageNumber_Center.Checked = true;
						break;
					case 5:
						printSetForm.rb_PageNumber_Right.Checked = true;
						break;
				}

				// ShowDialog blocks until the user closes the form; a form shown modally is not
				// disposed on close, hence the explicit Dispose below.
				printSetForm.ShowDialog();
				printSetForm.Close();
				if (TextChange)

				{
					envOldState = TextChange;
				}

				else

				{
					TextChange = envOldState;
				}

				printSetForm.Dispose();
				// Rebuilds the heading index from the current text: lines that start with the
				// escaped TitleFlag followed by exactly one digit, with Multiline letting ^ and $
				// match at each line. With TitleFlag "#", the line "#1 Intro" matches.
				G_Matches = Regex.Matches(Text_Main.Text.ToString(), "^" + Regex.Escape(TitleFlag) + "\\d{1}(.*)$",
					RegexOptions.Multiline);
			}

			else

			{
				MessageBox.Show(ChaseWord_00121, ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
		}

		else

		{
			MessageBox.Show(ChaseWord_00120, ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}
	}

	/// <summary>
	/// Returns the whole editor text and the normalised memo text, unless check mode yields
	/// selected sections; then it returns those sections and only the memo entries they reference.
	/// </summary>
	private void CreatPrintText(out string myText, out string myMemo)

	{
		var myAll = true;
		myText = "";
		myMemo = "";
		string[] memoEntries = null;
		// MemoText is refreshed as a side effect, before any normalisation.
		MemoText = Text_Memo.Text.ToString();
		var text = MemoText;
		// Line breaks are reduced to LF, then a single non-overlapping pass collapses pairs:
		// "\n\n\n" becomes "\n\n", not "\n".
		text = text.Replace("\r\n", "\n");
		text = text.Replace("\r", "\n");
		text = text.Replace("\n\n", "\n");
		if (text == "\n") text = "";
		var separator = new[]
		{
			"‽><‽"
		};
		// Puts the separator before each line that starts a memo so Split gives one entry per
		// memo, each beginning with "^〔" plus MemoFlag; RemoveEmptyEntries drops empty pieces.
		text = text.Replace("\n^〔" + MemoFlag, "\n‽><‽^〔" + MemoFlag);
		if (text.Trim().Length > 0) memoEntries = text.Split(separator, StringSplitOptions.RemoveEmptyEntries);

		var checkedCount = 0;
		// Sections are used only in check mode, when at least one node is checked and
		// File_ExportNode_Serach leaves CheckNodeList non-empty; otherwise the whole text is
		// printed.
		if (Cw.ShowCheck)

		{
			for (var i = 0; i < MyNodeList.Count; i++)

			{
				if (MyNodeList[i].NodeCheck == true)

					checkedCount++;
			}

			if (checkedCount > 0)

			{
				CheckNodeList.Clear();
				File_ExportNode_Serach();
				if (CheckNodeList.Count > 0)

					myAll = false;
			}

			else

			{
				myAll = true;
			}
		}

		// The early return also skips the leading-newline trim at the end.
		if (myAll)

		{
			myText = Text_Main.Text.ToString();
			myMemo = text;
			return;
		}

		else if (G_Matches != null)

		{
			// Each section runs from its heading's match start up to the next heading: with
			// headings at 0 and 10 it takes characters 0–8 and leaves out the line break at 9. The
			// last heading runs to the end of the text.
			for (var i = 0; i < CheckNodeList.Count; i++)

			{
				var index = G_Matches[CheckNodeList[i]].Index;
				string value;
				if (CheckNodeList[i] + 1 < G_Matches.Count)

				{
					var sectionEnd = G_Matches[CheckNodeList[i] + 1].Index - 1;
					value = Text_Main.Text.ToString().Substring(index, sectionEnd - index);
				}

				else

				{
					value = Text_Main.Text.ToString().Substring(index);
				}

				// Each section gets a leading "\n"; the closing loop removes leading newlines, so
				// the result does not start with a blank line.
				myText = myText + "\n" + value;
				if (memoEntries != null)

				{
					// For each memo marker found in the section, only the first memo entry that
					// starts with "^" plus the marker is appended, followed by "\n".
					var matchCollection = Regex.Matches(value, pattern_Memo);
					for (var j = 0; j < matchCollection.Count; j++)

					{
						for (var k = 0; k < memoEntries.Length; k++)

						{
							if (memoEntries[k].StartsWith("^" + matchCollection[j].Value))

							{
								myMemo = myMemo + memoEntries[k] + "\n";
								break;
							}
						}
					}
				}
			}
		}

		while (myText.Length > 0 && myText.StartsWith("\n")) myText = myText.Remove(0, 1);
	}

	/// <summary>
	/// With no code set, the user sets a new one. With a code set, the current code must be entered
	/// before it can be replaced or cleared.
	/// </summary>
	private void Change_UserCode()

	{
		ShowCursor();
		// The first entry is shown unmasked and then confirmed in the same form; an empty first
		// entry only shows ChaseWord_00107.
		if (Usercode.Length == 0)

		{
			Input_Form input_Form = new Input_Form();
			input_Form.ipt_Lable.Text = ChaseWord_00101;
			input_Form.Text = ChaseWord_00102;
			input_Form.txt_Code.UseSystemPasswordChar = false;
			input_Form.ShowDialog();
			if (input_Form.DialogResult == DialogResult.OK)

			{
				if (input_Form.TextBoxValue.Length > 0)

				{
					var textBoxValue = input_Form.TextBoxValue;
					input_Form.txt_Code.Text = "";
					input_Form.ipt_Lable.Text = ChaseWord_00103;
					input_Form.Text = ChaseWord_00104;
					input_Form.txt_Code.Focus();
					input_Form.ShowDialog();
					if (input_Form.TextBoxValue != textBoxValue)

					{
						MessageBox.Show(ChaseWord_00105, ChaseWord_00017, MessageBoxButtons.OK, MessageBoxIcon.Hand);
					}

					else

					{
						MessageBox.Show(ChaseWord_00106, ChaseWord_00018, MessageBoxButtons.OK,
							MessageBoxIcon.Asterisk);
						// TextChange is set so the save goes through with the new code.
						Usercode = input_Form.TextBoxValue;
						TextChange = true;
						File_AutoSave("New Code", true);
					}
				}

				else

				{
					MessageBox.Show(ChaseWord_00107, ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}

			input_Form.Dispose();
			return;
		}

		// The current code is entered masked and must equal Usercode exactly; a mismatch shows
		// ChaseWord_00114.
		Input_Form input_Form2 = new Input_Form();
		input_Form2.txt_Code.UseSystemPasswordChar = true;
		input_Form2.ipt_Lable.Text = ChaseWord_00108;
		input_Form2.Text = ChaseWord_00109;
		input_Form2.ShowDialog();
		if (input_Form2.DialogResult == DialogResult.OK)

		{
			if (input_Form2.TextBoxValue == Usercode)

			{
				// The new code is shown unmasked and must be typed twice the same; two equal
				// non-empty entries replace the code, and two empty entries clear it and save with
				// an empty label.
				input_Form2.txt_Code.UseSystemPasswordChar = false;
				input_Form2.txt_Code.Text = "";
				input_Form2.ipt_Lable.Text = ChaseWord_00110;
				input_Form2.Text = ChaseWord_00111;
				input_Form2.ShowDialog();
				var textBoxValue2 = input_Form2.TextBoxValue;
				input_Form2.txt_Code.Text = "";
				input_Form2.ipt_Lable.Text = ChaseWord_00103;
				input_Form2.Text = ChaseWord_00104;
				input_Form2.ShowDialog();
				if (input_Form2.TextBoxValue != textBoxValue2)

				{
					MessageBox.Show(ChaseWord_00105, ChaseWord_00017, MessageBoxButtons.OK, MessageBoxIcon.Hand);
				}

				else if (textBoxValue2.Length > 0)

				{
					MessageBox.Show(ChaseWord_00112, ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					Usercode = input_Form2.TextBoxValue;
					File_AutoSave(ChaseWord_00088, true);
				}

				else

				{
					MessageBox.Show(ChaseWord_00113, ChaseWord_00018, MessageBoxButtons.OK,
						MessageBoxIcon.Exclamation);
					Usercode = "";
					File_AutoSave("", true);
				}
			}

			else

			{
				MessageBox.Show(ChaseWord_00114, ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		input_Form2.Dispose();
	}

	/// <summary>
	/// Reads DefaultSystemEnv.ini from DocPath as UTF-8, decrypts it with Default_Code and applies
	/// it; an exception in any of these steps shows ChaseWord_00059 and applies
	/// Environment_SetOfDef instead.
	/// </summary>
	private void Environment_GetOfUser()

	{
		try

		{
			Envinfo = File.ReadAllText(DocPath + "DefaultSystemEnv.ini", Encoding.UTF8);
			Envinfo = Cw_AesDec.DecryptStringFromBytes_Aes(Envinfo, Default_Code);
			Environment_SetDefEnv();
		}

		catch

		{
			MessageBox.Show(ChaseWord_00059, ChaseWord_00017, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			Environment_SetOfDef();
		}
	}
}
