/*
 * Creates, opens, converts and saves the editor's documents. Opening runs from File_Open to
 * File_Try_Open, then File_Try_Decrypt, then File_Open_Sub. The file is read with its detected
 * encoding into TextSrc and decrypted with either a typed password or Default_Code. It is then
 * split into body, memo, settings, references and pictures before the editing UI is shown. Saving
 * is the reverse in File_Save_New, which joins those parts behind marker lines and writes them
 * encrypted. Plain text files become .ncwd files by being written once through File_Save_New and
 * reopened, and every step relies on shared fields such as Fname, TextSrc, FileEncode, isNCwdFile
 * and the TextChange flags set by the step before.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ChaseWord.TextRich;
using FBitmap = System.Drawing.Bitmap;
using THREAD = System.Threading.Thread;

namespace ChaseWord
{
    public partial class MainFrm : Form
    {
        /// <summary>
        /// Makes a new document. It offers to save pending edits and asks where the new file goes.
        /// It then writes the current editor state there with File_Save_New and loads it back
        /// through File_Open's named-path branch, so the usual loading steps set up the window. Any
        /// exception is shown in a message box and the create is abandoned.
        /// </summary>
        private void File_Create()
        {
            this.ShowCursor();
            try
            {
                this.DisposedTip();
                this.ShowCursor();
                // A change in the form or in either text box counts as unsaved work; File_Save
                // itself asks the user whether to keep it.
                if (TextChange || Text_Main.TextChange || Text_Memo.TextChange)
                {
                    File_Save();
                }
                var sfd = new SaveFileDialog
                {
                    InitialDirectory = DocPath + "Data/",
                    Filter = _.ChaseWord_00060,
                    Title = _.ChaseWord_00061
                };
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    GC.Collect();

                    GC.WaitForPendingFinalizers();//等待CLR完成垃圾回收 （可选）
                    this.AutoSize = true;

                    File_EnvSet();
                    Fname = sfd.FileName;
                    // The file must exist on disk before File_Open reads it back; File_Open then
                    // loads it like any file chosen by name.
                    File_Save_New();
                    File_Open(sfd.FileName);
                    isFocus = 2;
                    Text_Main.Focus(); 
                    Text_Main.MyCaret_Updata();
                }
                sfd.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Opens a document. An empty fileName shows an open dialog; any other value is used as the
        /// path directly. Files ending in .ncwd are loaded as they are. Other files can be
        /// converted: they are read as text, saved as a new .ncwd file and reopened. If the user
        /// declines or cancels, the file is loaded unconverted with isNCwdFile false.
        /// </summary>
        private void File_Open(string fileName)
        {
            this.ShowCursor();
            DisposedTip();
            if (TextChange || Text_Main.TextChange || Text_Memo.TextChange)
            {
                // A title other than the bare program title means a document name is shown
                // (File_Open_Sub and the save methods put it first), so only then are pending
                // edits offered for saving.
                if (Text != "逐墨 -  ChaseWord")
                {
                    File_Save();

                    GC.Collect();

                    GC.WaitForPendingFinalizers();//等待CLR完成垃圾回收 （可选）
                }
            }

            if (fileName.Length == 0)
            {
                var ofd = new OpenFileDialog
                {
                    InitialDirectory = DocPath + "Data/",
                    Filter = _.ChaseWord_00062
                };
                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    var fname = ofd.FileName;
                    ofd.Dispose();

                    Environment_Clear();
                    Env_StripStart();
                    this.Refresh();

                    string mystr = fname;
                    // Cuts the path down to its bare name, then compares everything from the last
                    // dot on; for C:\Data\Book.ncwd, j first points past the last separator,
                    // giving Book.ncwd, and the suffix compared is .ncwd.
                    int j = fname.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                    mystr = mystr.Substring(j, mystr.Length - j);
                    j = mystr.LastIndexOf('.');
                    if (mystr.Substring(j, mystr.Length - j) == ".ncwd")
                    {
                        isNCwdFile = true;

                        // LockWindowUpdate on the panel's handle stops it repainting while the
                        // document is built; passing IntPtr.Zero releases the lock.
                        LockWindowUpdate(Panel_Back.Handle);

                        this.File_Try_Open(fname);

                        LockWindowUpdate(IntPtr.Zero);
                    }
                    else if (MessageBox.Show(_.ChaseWord_00063, _.ChaseWord_00018,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        LockWindowUpdate(Panel_Back.Handle);

                        File_EnvSet();
                        // A null encoding means the file could not be read as text; that case
                        // shows an error and quits the whole application.
                        FileEncode = Cw_File_Encode.GetFileEncoding(fname);
                        if (FileEncode != null)
                        {
                            Fname = fname;
                            // Windows line ends become single \n, matching the \n separators
                            // File_Save_New writes.
                            var mytext = File.ReadAllText(fname, FileEncode).Replace("\r\n", "\n");

                            if (fname.LastIndexOf(Path.DirectorySeparatorChar) != -1)
                            {
                                Fname = fname.Substring(fname.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                            }

                            // Proposes a free name in the Data folder: the bare name gets the
                            // .ncwd extension, and while that file exists a 0 is added before the
                            // extension, so notes.txt becomes notes.ncwd, then notes0.ncwd,
                            // notes00.ncwd and so on.
                            Fname = Fname.Remove(Fname.LastIndexOf(".")) + ".ncwd";
                            while (File.Exists(DocPath + "Data/" + Fname))
                            {
                                Fname = Fname.Remove(Fname.LastIndexOf("."));
                                Fname += "0.ncwd";
                            }
                            
                            var sfd = new SaveFileDialog
                            {
                                InitialDirectory = DocPath + "Data/",
                                FileName = Fname,
                                Filter = _.ChaseWord_00060,
                                Title = _.ChaseWord_00061
                            };
                            if (sfd.ShowDialog() == DialogResult.OK)
                            {
                                Fname = sfd.FileName;
                                // The text is put into the editor first so that File_Save_New
                                // writes it as the body of the new file.
                                Text_Main.Text.Append(mytext);

                                File_Save_New();

                                isNCwdFile = true;

                                // Reloading the new file resets Text_Main, so the converted text
                                // is put back below into a fresh buffer.
                                this.File_Try_Open(Fname);

                                Text_Main.Initialize();
                                Text_Main.Scr_CurrIdx = 0;

                                // Buffer size: under 5000 characters a fixed capacity of 10000 is
                                // used, otherwise double the length, so 3000 characters get 10000
                                // and 8000 get 16000.
                                if (mytext.Length < 5000)
                                {
                                    Text_Main.Text = new StringBuilder(10000);
                                }
                                else
                                {
                                    Text_Main.Text = new StringBuilder(mytext.Length * 2);
                                }

                                Text_Main.Text.Append(mytext);

                                Text_Main.CreateText();

                                TreeView_TreeNode_Format();
                                Show_CurrNode();

                                this.Get_FileInfo();

                                LockWindowUpdate(IntPtr.Zero);

                                isFocus = 2;
                                Text_Main.Focus();

                            }
                            else
                            {
                                // Cancelling the save dialog still opens the original file, only
                                // without conversion.
                                isNCwdFile = false;
                                LockWindowUpdate(Panel_Back.Handle);
                                this.File_Try_Open(fname);
                                LockWindowUpdate(IntPtr.Zero);
                            }
                            sfd.Dispose();
                        }
                        else
                        {
                            MessageBox.Show(_.ChaseWord_00129, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Application.Exit();
                        }
                    }
                    else
                    {
                        isNCwdFile = false;
                        LockWindowUpdate(Panel_Back.Handle);
                        File_Try_Open(fname);
                        LockWindowUpdate(IntPtr.Zero);
                    }
                    if (Main_Menu.Visible) Main_Menu.Refresh();
                }
                else
                {
                    ofd.Dispose();
                }
            }
            else
            {
                // With a given path the whole form is locked rather than just the panel, and the
                // extension is taken from the full path; the conversion steps below mirror the
                // dialog branch.
                this.Refresh();
                LockWindowUpdate(this.Handle);
                File_EnvSet();

                string mystr = fileName;
                int j = fileName.LastIndexOf(".");
                if (mystr.Substring(j, mystr.Length - j) == ".ncwd")
                {
                    isNCwdFile = true;
                    this.File_Try_Open(fileName);
                }
                else if (MessageBox.Show(_.ChaseWord_00063, _.ChaseWord_00018,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    FileEncode = Cw_File_Encode.GetFileEncoding(fileName);
                    if (FileEncode != null)
                    {
                        Fname = fileName;
                        var mytext = File.ReadAllText(fileName, FileEncode).Replace("\r\n", "\n");

                        if (fileName.LastIndexOf(Path.DirectorySeparatorChar) != -1)
                        {
                            Fname = fileName.Substring(fileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                        }

                        Fname = Fname.Remove(Fname.LastIndexOf(".")) + ".ncwd";
                        // Same free-name search in the Data folder as in the dialog branch.
                        while (File.Exists(DocPath + "Data/" + Fname))
                        {
                            Fname = Fname.Remove(Fname.LastIndexOf("."));
                            Fname += "0.ncwd";
                        }
                        var sfd = new SaveFileDialog
                        {
                            InitialDirectory = DocPath + "Data/",
                            FileName = Fname,
                            Filter = _.ChaseWord_00060,
                            Title = _.ChaseWord_00061
                        };
                        if (sfd.ShowDialog() == DialogResult.OK)
                        {
                            Fname = sfd.FileName;
                            Text_Main.Text.Append(mytext);

                            File_Save_New();

                            isNCwdFile = true;
                            this.File_Try_Open(Fname);

                            Text_Main.Initialize();
                            Text_Main.Scr_CurrIdx = 0;

                            if (mytext.Length < 5000)
                            {
                                Text_Main.Text = new StringBuilder(10000);
                            }
                            else
                            {
                                Text_Main.Text = new StringBuilder(mytext.Length * 2);
                            }

                            Text_Main.Text.Append(mytext);

                            Text_Main.CreateText();

                            TreeView_TreeNode_Format();
                            Show_CurrNode();

                            this.Get_FileInfo();

                            isFocus = 2;
                            Text_Main.Focus();

                        }
                        else
                        {
                            isNCwdFile = false;
                            this.File_Try_Open(fileName);
                        }
                        sfd.Dispose();
                    }
                    else
                    {
                        MessageBox.Show(_.ChaseWord_00129, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        Application.Exit();
                    }
                }
                else
                {
                    isNCwdFile = false;
                    this.File_Try_Open(fileName);
                }
            }
            // Releases any window lock left by the branches above and repaints the panel.
            LockWindowUpdate(IntPtr.Zero);
            Panel_Back.Refresh();
            if (!string.IsNullOrEmpty(Fname))
            {
                Text_Main.MyCaret_Updata();
                
                // Setting TopMost on and straight off again raises the window above others without
                // keeping it pinned there.
                TopMost = true;
                TopMost = false;
            }
        }

        /// <summary>
        /// Loads fileName through File_Try_Decrypt. On success it shows the editing panel,
        /// right-aligns and shows the status items, enables the menu and moves focus to the main
        /// text. Any failure ends in File_Exit.
        /// </summary>
        private void File_Try_Open(string fileName)
        {
            if (File_Try_Decrypt(fileName))
            {
                Panel_Back.Enabled = true;
                Panel_Back.Visible = true;

                Strip_WordCount.Alignment = ToolStripItemAlignment.Right;
                Strip_CharOfCurrChapter.Alignment = ToolStripItemAlignment.Right;
                Strip_Process.Alignment = ToolStripItemAlignment.Right;
                Strip_Annotations.Alignment = ToolStripItemAlignment.Right;
                Strip_Capters.Alignment = ToolStripItemAlignment.Right;
                Strip_Model.Alignment = ToolStripItemAlignment.Right;

                Strip_Model.Visible = true;
                Strip_WordCount.Visible = true;
                Strip_CharOfCurrChapter.Visible = true;
                Strip_Process.Visible = true;
                Strip_Annotations.Visible = true;
                Strip_Capters.Visible = true;

                Main_Menu_Set_Enabled();

                Env_StripOpenFile();

                isFocus = 2;
                Text_Main.Focus();
                Text_Main.MyCaret_Updata();
                return;
            }
            File_Exit();
        }

        /// <summary>
        /// Reads fileName into TextSrc and hands it to File_Open_Sub, returning its result. For
        /// .ncwd files the text is decrypted first: a file starting with the fixed prefix uses
        /// Default_Code, and any other non-empty file asks for a password. Non-.ncwd files are
        /// parsed as read. A null encoding or any exception, including one thrown while parsing,
        /// gives false after a message.
        /// </summary>
        private bool File_Try_Decrypt(string fileName)
        {
            try
            {
                bool openSccu = false;
                FileEncode = Cw_File_Encode.GetFileEncoding(fileName);
                if (FileEncode != null)
                {
                    
                    TextSrc = File.ReadAllText(fileName, FileEncode);
                   
                    // Fname is set here because File_Open_Sub refuses to load while it is empty.
                    Fname = fileName;
                    if (isNCwdFile)
                    {
                        if (!TextSrc.StartsWith("yJ6EbcYHyVzJJgSrsrXWC", StringComparison.Ordinal))
                        {
                            string txt_Tmp = TextSrc;
                            // An empty file without the prefix falls through with openSccu still
                            // false, so nothing is loaded.
                            if (TextSrc.Length > 0)
                            {
                                bool decrypted = false;
                                var myinput = new Input_Form();
                                myinput.ipt_Lable.Text = _.ChaseWord_00065;
                                myinput.Text = _.ChaseWord_00066;
                                myinput.txt_Code.Text = "";
                                myinput.txt_Code.UseSystemPasswordChar = true;
                                if (myinput.ShowDialog(this) == DialogResult.OK)
                                {
                                    // The password steps leave the decrypted text in TextSrc.
                                    // Giving up in the retry prompt clears Fname, which makes
                                    // File_Open_Sub return false.
                                    File_Decrypt_Sub(ref txt_Tmp, ref decrypted, ref myinput);
                                    openSccu = File_Open_Sub();
                                }
                                else
                                {
                                    // Cancelling the password prompt calls File_Exit and reports
                                    // failure.
                                    this.File_Exit();
                                    openSccu = false;
                                }
                                myinput.Dispose();
                            }
                        }
                        else
                        {
                            TextSrc = Cw_AesDec.DecryptStringFromBytes_Aes(TextSrc, Default_Code);
                            openSccu = File_Open_Sub();
                        }
                    }
                    else
                    {
                        File_EnvSet();
                        openSccu = File_Open_Sub();
                    }
                    return openSccu;
                }
                else
                {
                    MessageBox.Show(_.ChaseWord_00129, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }

            }
            catch (Exception Ex)
            {
                MessageBox.Show(Ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Decrypts txt_Tmp with the typed password into TextSrc. A decrypt that throws is handed
        /// to File_Decrypt_Sub_A, which offers retries. Only on success is the password kept in
        /// Usercode, so later saves by File_Save_New encrypt with the same password.
        /// </summary>
        private static bool File_Decrypt_Sub(ref string txt_Tmp, ref bool openSccu, ref Input_Form myinput)
        {
            if (myinput.DialogResult == DialogResult.OK)
            {
                try
                {
                    TextSrc = Cw_AesDec.DecryptStringFromBytes_Aes(txt_Tmp, myinput.TextBoxValue);
                    openSccu = true;
                }
                catch
                {
                    openSccu = File_Decrypt_Sub_A(ref txt_Tmp, ref openSccu, ref myinput);
                }
            }
            else
            {
                openSccu = false;
            }
            if (openSccu)
            {
                MainFrm.Usercode = myinput.TextBoxValue;
            }
            myinput.Dispose();
            return openSccu;
        }

        /// <summary>
        /// Shows a retry prompt after a failed password. Retry asks again and decrypts, and the
        /// result counts as success only if the text contains the background-picture marker, which
        /// File_Save_New writes into every file. A decrypt that throws again calls this method
        /// recursively, so the user can retry until they cancel. Cancelling either dialog clears
        /// Fname and returns false.
        /// </summary>
        private static bool File_Decrypt_Sub_A(ref string txt_Tmp, ref bool openSccu, ref Input_Form myinput)
        {
            try
            {
                myinput.TextBoxValue = "";
                if (MessageBox.Show(_.ChaseWord_00067, _.ChaseWord_00018, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1) == DialogResult.Retry)
                {
                    myinput.txt_Code.Text = "";
                    myinput.txt_Code.UseSystemPasswordChar = true;
                    myinput.ShowDialog();
                    if (myinput.DialogResult == DialogResult.OK)
                    {
                        TextSrc = Cw_AesDec.DecryptStringFromBytes_Aes(txt_Tmp, myinput.TextBoxValue);
                        if (TextSrc.IndexOf(@"<!♂∞§背景图片数据§∞♀/!>") != -1)
                        {
                            openSccu = true;
                        }
                    }
                    else
                    {
                        openSccu = false;
                        Fname = "";
                    }
                }
                else
                {
                    openSccu = false;
                    Fname = "";
                }
            }
            catch
            {
                openSccu = File_Decrypt_Sub_A(ref txt_Tmp, ref openSccu, ref myinput);
            }
            return openSccu;
        }

        /// <summary>
        /// Splits TextSrc into its parts and shows them, returning false at once when Fname is
        /// empty. Without the memo marker the whole text is the body, and the memo keeps what the
        /// memo box already holds. An exception while displaying resets the workspace and returns
        /// false.
        /// </summary>
        private bool File_Open_Sub()
        {
            if (Fname.Length != 0)
            {
                Strip_Tip.Text = _.ChaseWord_00068 + Fname + _.ChaseWord_00069;
                StripI_Main.Refresh(); //刷新控件状态
                Text = Fname + " - 逐墨 -  ChaseWord ";

                // File_Save_New writes body, memo marker, memo, Envinfo, then the reference,
                // picture and background-picture sections, each marker after a newline. Parsing
                // cuts at the memo marker first, then peels the other sections off the end of the
                // memo text in reverse order.
                int nameIndex = TextSrc.IndexOf(@"<!♂∞§注释数据§∞♀/!>", StringComparison.Ordinal);
                string wd_BackData = string.Empty;
                string wd_ImgData = string.Empty;
                Text_Memo.Initialize();
                Text_Main.Initialize();
                if (nameIndex != -1)
                {
                    var mystr = TextSrc;
                    // 15 is the length of the memo marker, so j is the first character after it;
                    // nameIndex - 1 also drops the newline written before the marker.
                    int j = nameIndex + 15;
                    MemoText = mystr.Substring(j, mystr.Length - j);
                    TextSrc = TextSrc.Substring(0, nameIndex - 1);

                    //获得当前光标位置
                    const int at = 0;
                    // The first line holds the cursor label and index. Removing the label from a
                    // line such as the label followed by 42 leaves "42", which Convert.ToInt32
                    // parses; a non-number throws out to File_Try_Decrypt.
                    var idx = TextSrc.IndexOf('\n', at);
                    if (idx != -1)
                    {
                        textCurrIdx = Convert.ToInt32(TextSrc.Substring(0, idx + 1).Substring(0, idx).Replace("\n", "").Replace("当前光标位置:", ""));
                        if (textCurrIdx < 0)
                        {
                            textCurrIdx = 0; //如果光标位置为-1时
                        }

                    }
                    else
                    {
                        textCurrIdx = 0;
                    }
                    // With no newline idx is -1 and Remove takes nothing away.
                    TextSrc = TextSrc.Remove(0, idx + 1);

                    nameIndex = MemoText.IndexOf(@"<!♂∞§背景图片数据§∞♀/!>", StringComparison.Ordinal);
                    if (nameIndex != -1)
                    {
                        mystr = MemoText;
                        // 17, 15, 15 and 19 are the lengths of the background, picture, reference
                        // and settings markers, so j lands just after each; every cut also drops
                        // the one character before its marker.
                        j = nameIndex + 17;
                        wd_BackData = mystr.Substring(j, mystr.Length - j);
                        MemoText = MemoText.Substring(0, nameIndex - 1);
                    }

                    nameIndex = MemoText.IndexOf(@"<!♂∞§图片数据§∞♀/!>", StringComparison.Ordinal);
                    if (nameIndex != -1)
                    {
                        mystr = MemoText;
                        j = nameIndex + 15;
                        wd_ImgData = mystr.Substring(j, mystr.Length - j);
                        MemoText = MemoText.Substring(0, nameIndex - 1);
                    }

                    nameIndex = MemoText.IndexOf(@"<!♂∞§引用数据§∞♀/!>", StringComparison.Ordinal);
                    if (nameIndex != -1)
                    {
                        mystr = MemoText;
                        j = nameIndex + 15;
                        Add_RefInfo(mystr.Substring(j, mystr.Length - j));
                        MemoText = MemoText.Substring(0, nameIndex - 1);
                    }

                    nameIndex = MemoText.IndexOf(@"<!♂∞§文件环境变量设置§∞♀/!>", StringComparison.Ordinal);
                    if (nameIndex != -1)
                    {
                        mystr = MemoText;
                        j = nameIndex + 19;
                        Envinfo = mystr.Substring(j, mystr.Length - j);
                        MemoText = MemoText.Substring(0, nameIndex - 1);
                    }

                    // If Envinfo contains the memo marker followed by =, the text after those 16
                    // characters becomes the memo and Envinfo is cut just before the marker.
                    nameIndex = Envinfo.IndexOf(@"<!♂∞§注释数据§∞♀/!>=", StringComparison.Ordinal); //防止出错
                    if (nameIndex != -1)
                    {
                        mystr = Envinfo;
                        j = nameIndex + 16;
                        MemoText = mystr.Substring(j, mystr.Length - j);

                        Envinfo = Envinfo.Substring(0, nameIndex - 1);
                    }

                }
                else
                {
                    MemoText = Text_Memo.Text.ToString();
                    Text_Memo.Text.Capacity = 16;
                }

                try
                {
                    // All four screen parts are switched on before the document is shown.
                    Cw.Scr_Show_List = true;
                    Cw.Scr_Show_Memo = true;
                    Cw.Scr_Show_Status = true;
                    Cw.Scr_Show_Title = true;
                    // The background pictures come first: the settings show the outline's one.
                    BackImage_Add(wd_BackData);
                    this.Environment_SetDefEnv();
                    Picture_Add(wd_ImgData);
                    Text_Main_Show();
                    TreeView_TreeNode_Format();
                    Show_CurrNode();
                    Get_FileInfo();
                    Strip_Tip.Text = _.ChaseWord_00013;
                    return true;
                }
                catch (Exception ex)
                {
                    // A failed display resets the workspace to its starting state and frees memory
                    // before reporting false.
                    Environment_Clear();
                    Env_StripStart();
                    MessageBox.Show(ex.Message);
                    TopMost = false;
                    GC.Collect();

                    GC.WaitForPendingFinalizers();//等待CLR完成垃圾回收 （可选）
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the whole document to Fname. The text is a first line with the cursor label and
        /// Scr_CurrIdx, the body, the memo marker and memo text, Envinfo, then the reference,
        /// picture and background-picture sections. All of it is encrypted and written as UTF-8,
        /// and copies go to the enabled backup folders.
        /// </summary>
        private void File_Save_New()
        {
            bool b_Bakup1 = false;
            bool b_Bakup2 = false;
            // A backup is made only when its setting is "1" and its folder exists; a missing
            // folder gives a warning, but the main save still goes ahead.
            if (StartBackup1 == @"1")
            {
                if (Directory.Exists(BackupPath1))
                {
                    b_Bakup1 = true;
                }
                else
                {
                    MessageBox.Show(_.ChaseWord_00198, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            if (StartBackup2 == @"1")
            {
                if (Directory.Exists(BackupPath2))
                {
                    b_Bakup2 = true;
                }
                else
                {
                    MessageBox.Show(_.ChaseWord_00199, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            // Backups use only the bare name, so C:\Data\Book.ncwd is written as BackupPath1 +
            // Book.ncwd; the backup paths need a trailing separator for the name to land inside
            // the folder.
            string fileName = Fname; //存储文件名

            if (!string.IsNullOrEmpty(fileName) && fileName.LastIndexOf(Path.DirectorySeparatorChar) != -1)
            {
                var mystr = fileName;
                int j = fileName.LastIndexOf(Path.DirectorySeparatorChar) + 1;
                fileName = mystr.Substring(j, mystr.Length - j);
            }
            // Env_GetSetInfo runs before Envinfo is placed into the text below.
            Env_GetSetInfo();
            string mytxt = "当前光标位置:" + Text_Main.Scr_CurrIdx + "\n" + Text_Main.Text + "\n<!♂∞§注释数据§∞♀/!>" +
                           Text_Memo.Text + "\n" + Envinfo + "\n";

            // Each reference adds [#*#], then name, another and release info separated by [#~#];
            // with no books only the marker is written.
            var refInfo = @"<!♂∞§引用数据§∞♀/!>";
            for (int i = 0; i < MyBookInfo.Count; i++)
            {
                refInfo = refInfo + @"[#*#]" + MyBookInfo[i].Book_Name + @"[#~#]" + MyBookInfo[i].Book_Another + @"[#~#]" + MyBookInfo[i].Book_ReleaseInfo;
            }
            mytxt += refInfo;

            // Each picture adds ☆index※name※stream. The background list uses the same form, and
            // its marker is written even when the list is empty, which File_Decrypt_Sub_A relies
            // on to recognise a good password.
            string picInfo = "\n" + @"<!♂∞§图片数据§∞♀/!>";
            for (int i = 0; i < MyPictureList.Count; i++)
            {
                picInfo = picInfo + @"☆" + MyPictureList[i].Pic_Index + @"※" + MyPictureList[i].Pic_Name + @"※" + MyPictureList[i].Pic_Stream;
            }
            mytxt += picInfo;

            string bkpicInfo = "\n" + @"<!♂∞§背景图片数据§∞♀/!>";
            for (int i = 0; i < MyBackPictureList.Count; i++)
            {
                bkpicInfo = bkpicInfo + @"☆" + MyBackPictureList[i].Pic_Index + @"※" + MyBackPictureList[i].Pic_Name + @"※" + MyBackPictureList[i].Pic_Stream;
            }
            mytxt += bkpicInfo;

            // A non-empty Usercode, set after a successful password entry, is the key; otherwise
            // Default_Code is used for the file and both backups.
            if (Usercode.Length > 0)
            {
                File.WriteAllText(Fname, Cw_AesDec.EncryptStringToBytes_Aes(mytxt, Usercode), Encoding.UTF8);
                if (b_Bakup1 && !string.IsNullOrEmpty(fileName))
                {
                    File.WriteAllText(BackupPath1 + fileName, Cw_AesDec.EncryptStringToBytes_Aes(mytxt, Usercode), Encoding.UTF8);
                }
                if (b_Bakup2 && !string.IsNullOrEmpty(fileName))
                {
                    File.WriteAllText(BackupPath2 + fileName, Cw_AesDec.EncryptStringToBytes_Aes(mytxt, Usercode), Encoding.UTF8);
                }
            }
            else
            {
                File.WriteAllText(Fname, Cw_AesDec.EncryptStringToBytes_Aes(mytxt, Default_Code), Encoding.UTF8);
                if (b_Bakup1 && !string.IsNullOrEmpty(fileName))
                {
                    File.WriteAllText(BackupPath1 + fileName, Cw_AesDec.EncryptStringToBytes_Aes(mytxt, Default_Code), Encoding.UTF8);
                }
                if (b_Bakup2 && !string.IsNullOrEmpty(fileName))
                {
                    File.WriteAllText(BackupPath2 + fileName, Cw_AesDec.EncryptStringToBytes_Aes(mytxt, Default_Code), Encoding.UTF8);
                }
            }
        }

        /// <summary>
        /// Asks whether to save. A document already in .ncwd form, or one the user chooses not to
        /// convert, goes straight to File_Save_Func. Converting asks for a .ncwd name in the file's
        /// own folder. Only on OK does Fname change, and the document then becomes .ncwd with UTF-8
        /// encoding. Errors are shown, not thrown.
        /// </summary>
        private void File_Save()
        {
            this.ShowCursor();
            try
            {
                if ((MessageBox.Show(_.ChaseWord_00084,
                    _.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) ==
                     DialogResult.Yes))
                {
                    if (!isNCwdFile)
                    {
                        if (MessageBox.Show(_.ChaseWord_00083,
                            _.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) ==
                            DialogResult.Yes)
                        {
                            if (!string.IsNullOrEmpty(Fname))
                            {
                                string tmpname = Fname;
                                string desDictory = Fname.Substring(0, Fname.LastIndexOf(Path.DirectorySeparatorChar));

                                //这里用tempname是为了防止用户取消保存的情况下，仍然去修改了fname的值，从而导致不必要的修改。

                                Fname = Fname.Substring(Fname.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                                // Example: C:\Notes\a.txt offers a.ncwd in C:\Notes.
                                Fname = Fname.Remove(Fname.LastIndexOf(".")) + ".ncwd";

                                var fsave = new SaveFileDialog
                                {
                                    InitialDirectory = desDictory + "/",
                                    FileName = Fname,
                                    Filter = _.ChaseWord_00060,
                                    Title = _.ChaseWord_00061
                                };
                                fsave.FileName = Fname;

                                if (fsave.ShowDialog() == DialogResult.OK)
                                {
                                    Fname = fsave.FileName;
                                    FileEncode = Encoding.UTF8;
                                    isNCwdFile = true;
                                    File_Save_Func();
                                }
                                else
                                {
                                    Fname = tmpname;
                                }
                            }
                        }
                        else
                        {
                            File_Save_Func();
                        }
                    }
                    else
                    {
                        File_Save_Func();
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Saves under a new name chosen in the Data folder, suggesting the current bare name with
        /// .ncwd. On OK the file is written by File_Save_Core, the title updated and all three
        /// change flags cleared. Cancelling leaves Fname as it was.
        /// </summary>
        private void File_SaveAs()
        {
            try
            {
                string myFName = Fname.Substring(Fname.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                var sfd = new SaveFileDialog
                {
                    InitialDirectory = DocPath + "Data/",
                    FileName = myFName.Remove(myFName.LastIndexOf(".")) + ".ncwd",
                    Filter = _.ChaseWord_00060,
                    Title = _.ChaseWord_00185
                };
                if (sfd.ShowDialog() == DialogResult.OK)
                {
                    Fname = sfd.FileName;
                    File_Save_Core();
                    Text = Fname + " - 逐墨 -  ChaseWord";
                    TextChange = false;
                    Text_Main.TextChange = false;
                    Text_Memo.TextChange = false;
                }
                sfd.Dispose();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Saves through File_Save_ChangeCode. A file not yet in .ncwd form needs the user's
        /// consent, and declining only shows a notice, so nothing is written. Focus then returns to
        /// the main text unless an exception was shown.
        /// </summary>
        private void File_AutoSave(string info, bool needBackup)
        {
            this.ShowCursor();
            try
            {
                if (!isNCwdFile)
                {
                    if (MessageBox.Show(_.ChaseWord_00090, _.ChaseWord_00018,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                    {
                        File_Save_ChangeCode(info, needBackup);
                    }
                    else
                    {
                        MessageBox.Show(_.ChaseWord_00091, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    File_Save_ChangeCode(info, needBackup);
                }
                isFocus = 2;
                Text_Main.Focus();
                Text_Main.MyCaret_Updata();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// With needBackup, the file currently on disk is copied into DocPath's Backup folder,
        /// under its name plus a timestamp, before File_Save_Core overwrites it; an existing copy
        /// of that name is replaced. A confirmation follows when info is the ChaseWord_00088 text
        /// or "New Code".
        /// </summary>
        private void File_Save_ChangeCode(string info, bool needBackup)
        {
            if (needBackup)
            {
                string backfile = Fname;
                string backstr = backfile;
                // j points at the last separator, so backfile keeps it at the front, for example
                // \a.ncwd.
                int j = backfile.LastIndexOf(Path.DirectorySeparatorChar);
                backfile = backstr.Substring(j, backstr.Length - j);
                // Adds a local timestamp without zero padding. At 9:05:07 on 3 March 2024,
                // "\a.ncwd" becomes "\a-2024.3.3-9.5.7.ncwd". The leading separator is kept here
                // and removed below.
                backfile = backfile.Substring(0, backfile.LastIndexOf('.')) + "-" + DateTime.Now.Year + "." +
                           DateTime.Now.Month + "." + DateTime.Now.Day + "-" + DateTime.Now.Hour + "." +
                           DateTime.Now.Minute + "." + DateTime.Now.Second + ".ncwd";
                if (info != "New Code")
                {
                    // Any other info is put in front, and spaces in the rest are removed. Info X
                    // with \a-stamp.ncwd gives X\a-stamp.ncwd, which the next line turns into
                    // Xa-stamp.ncwd.
                    backfile = info + backfile.Replace(" ", "");//去掉字符串中的空格
                }
                backfile = backfile.Replace(Path.DirectorySeparatorChar.ToString(), "");//去掉字符串中的路径符号
                File.Copy(Fname, DocPath + "Backup/" + backfile, true);
                MessageBox.Show(_.ChaseWord_00087, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            File_Save_Core();
            if (info.Length > 0)
            {
                if (info == _.ChaseWord_00088 || info == "New Code")
                {
                    MessageBox.Show(_.ChaseWord_00089, _.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            TextChange = false;
            Text = Fname + " - 逐墨 -  ChaseWord";
        }

    }
}
