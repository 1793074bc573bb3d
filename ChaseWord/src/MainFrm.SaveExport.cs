/*
 * Saves and exports the open document from the main form. For the own encrypted format,
 * File_Save_Func makes a time-stamped copy under DocPath's Backup folder and calls File_Save_Core.
 * File_Save_Core joins the main text, memo, environment data, references and base64 pictures
 * behind section markers and writes them encrypted. Otherwise it writes plain text and can also
 * write the embedded pictures as JPG files. Picture_Add, BackImage_Add and Add_RefInfo split that
 * same ☆/※ and [#*#]/[#~#] layout back into the shared static lists. File_ExportTxt builds a text
 * export from the main text, the memo entries and a heading list gathered in the shared MenuList.
 */
using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Runtime.CompilerServices;
 
namespace ChaseWord
{
    public partial class MainFrm : Form
    {
        /// <summary>
        /// 保存
        /// </summary>
        private void File_Save_Func()
        {
            //临时记录 文件名称
            string fnameTemp = Fname;
 
            //剥离出文件名
            if (!String.IsNullOrEmpty(fnameTemp))
            {
                // Keeps only the part after the last separator, e.g. C:\Docs\a.ncwd on Windows
                // becomes a.ncwd; a name with no separator is kept whole.
                if (fnameTemp.LastIndexOf(Path.DirectorySeparatorChar) != -1)
                    fnameTemp = fnameTemp.Substring(fnameTemp.LastIndexOf(Path.DirectorySeparatorChar) + 1, fnameTemp.Length - (fnameTemp.LastIndexOf(Path.DirectorySeparatorChar) + 1));
            }
 
            //对正式版文件进行时间定位备份
            if (isNCwdFile == true)
            {
                //生成带时间的备份文件名
                fnameTemp = fnameTemp.Substring(0, fnameTemp.LastIndexOf('.')) + "-" + DateTime.Now.Year.ToString() +
                        "." +
                        DateTime.Now.Month.ToString() + "." + DateTime.Now.Day.ToString() + "-" + DateTime.Now.Hour.ToString() +
                        "." + DateTime.Now.Minute.ToString() + "." + DateTime.Now.Second.ToString() + ".ncwd";
 
                //删除“\”
                fnameTemp = fnameTemp.Replace("\\", "");
 
                //文件存在时备份
                if (File.Exists(Fname))
                    File.Copy(Fname, DocPath + "Backup/" + fnameTemp, true);
            }
 
 
            //对正式版文件进行保存
            if (isNCwdFile == true)
            {
                // The time-stamped copy above, with unpadded year, month, day, hour, minute and
                // second, is made before this call overwrites Fname, so it holds the content as it
                // was before this save. File_Save_Core writes the own format and its backup
                // folders itself, so this branch returns before the plain-text steps below.
                File_Save_Core();
                MessageBox.Show(ChaseWord.@_.ChaseWord_00085, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
                // The title is rebuilt from Fname and the form's and both text boxes' change flags
                // are cleared, so File_Exit's check finds nothing pending.
                this.Text = Fname + " - 逐墨 -  ChaseWord";
                TextChange = false;
                Text_Main.TextChange = false;
                Text_Memo.TextChange = false;
                return;
            }
 
            //定义部分变量
            Boolean backupState1 = false, backupState2 = false;
 
 
            //检查备份目录是否存在
            if (StartBackup1 == "1")
            {
                // A backup folder is used only when its setting is the string "1" and the folder
                // exists; if it is enabled but missing, a warning is shown and the save goes on
                // without that copy.
                if (Directory.Exists(BackupPath1))
                    backupState1 = true;
                else
                    MessageBox.Show(ChaseWord.@_.ChaseWord_00198, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (StartBackup2 == "1")
            {
                // Same check for the second backup folder, independent of the first.
                if (Directory.Exists(BackupPath2))
                    backupState2 = true;
                else
                    MessageBox.Show(ChaseWord.@_.ChaseWord_00199, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
 
            //图片输出标识
            Boolean hasOutImg = false;
 
            // path keeps everything up to and including the last separator, e.g. C:\Docs\ for
            // C:\Docs\a.txt; exported pictures are written there.
            string path = Fname.Substring(0, Fname.LastIndexOf(Path.DirectorySeparatorChar) + 1);
 
            // fnameTemp is the bare file name, used both as the backup file name and as the prefix
            // of picture files, e.g. a.txt gives a.txt-<Pic_Name>.JPG.
            fnameTemp = Fname.Substring(Fname.LastIndexOf(Path.DirectorySeparatorChar) + 1, Fname.Length - (Fname.LastIndexOf(Path.DirectorySeparatorChar) + 1));
 
            //保存文档主体部分
            string save_content = Text_Main.Text.ToString().Replace("\n", "\r\n");
            // Picture references are searched for in the text being saved; the picture prompt
            // appears only when at least one reference exists and MyPictureList is not empty.
            MatchCollection mc;
            mc = Regex.Matches(save_content, pattern_Picture, RegexOptions.Multiline);
 
            //导出图片与否标识
            if (mc.Count > 0 && MyPictureList.Count > 0)
            {
                // The default button is Button2 (No), so pressing Enter saves the text without
                // writing pictures.
                if (MessageBox.Show(ChaseWord.@_.ChaseWord_00076, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                {
                    hasOutImg = true;
                }
            }
 
            // The memo is appended after a separator text only if it has non-whitespace content;
            // its line breaks get the same \n to \r\n conversion as the main text.
            if (Text_Memo.Text.ToString().Trim().Length > 0)
                save_content += ChaseWord.@_.ChaseWord_00086 + Text_Memo.Text.ToString().Replace("\n", "\r\n");
            // Any exception from the main file, a backup or a picture stops the remaining steps
            // and is shown as a message; the change flags then stay set because they are cleared
            // only at the end of this block.
            try
            {
                //保存文件
                if (FileEncode == null)
                {
                    // A missing encoding falls back to UTF-8 and is stored in FileEncode, so later
                    // saves reuse it.
                    FileEncode = Encoding.UTF8;
                }
 
                // The main file is written first; if it throws, no backup or picture is written.
                File.WriteAllText(Fname, save_content, FileEncode);
                //备份
                if (backupState1 && !String.IsNullOrEmpty(fnameTemp))
                {
                    // Backups reuse the bare file name inside the backup folder; the path is
                    // joined by plain concatenation, so BackupPath1 has to end with a separator.
                    File.WriteAllText(BackupPath1 + fnameTemp, save_content, FileEncode);
                }
                //备份
                if (backupState2 && !String.IsNullOrEmpty(fnameTemp))
                {
                    File.WriteAllText(BackupPath2 + fnameTemp, save_content, FileEncode);
                }
 
                //导出图片
                if (hasOutImg)
                {
                    // Every picture in MyPictureList is written here, whether or not the text
                    // references it.
                    for (int k = 0; k < MyPictureList.Count; k++)
                    {
                        // Pic_Stream holds base64 text; it is decoded into a memory stream that
                        // the image is loaded from.
                        using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(MyPictureList[k].Pic_Stream)))
                        {
                            var image = Image.FromStream(ms);
                            // Output name is folder + bare file name + hyphen + Pic_Name + .JPG,
                            // e.g. C:\Docs\a.txt-<Pic_Name>.JPG.
                            image.Save(path + fnameTemp + "-" + MyPictureList[k].Pic_Name + ".JPG");
 
                            if (backupState1 && !String.IsNullOrEmpty(fnameTemp))
                            {
                                image.Save(BackupPath1 + fnameTemp + "-" + MyPictureList[k].Pic_Name + ".JPG");
                            }
                            if (backupState2 && !String.IsNullOrEmpty(fnameTemp))
                            {
                                image.Save(BackupPath2 + fnameTemp + "-" + MyPictureList[k].Pic_Name + ".JPG");
                            }
 
                            // The image is disposed inside the using block, before the stream that
                            // backs it is closed.
                            image.Dispose();
                        }
                    }
                }
 
                // All three change flags are cleared, as on the own format's path.
                MessageBox.Show(ChaseWord.@_.ChaseWord_00085, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
                TextChange = false;
                Text_Main.TextChange = false;
                Text_Memo.TextChange = false;
            }
            catch (Exception e)
            {
                // Only the exception message is shown; the error is not rethrown to the caller.
                MessageBox.Show(e.Message);
            }
        }
        /// <summary>
        /// 保存
        /// </summary>
        private void File_Save_Core()
        {
            //定义部分变量
            Boolean backupState1 = false, backupState2 = false;
            //检查备份目录是否存在
            if (StartBackup1 == "1")
            {
                // Backup folders are checked here rather than by the caller, since File_Save_Func
                // returns for the own format before reaching its own checks; an enabled but
                // missing folder gives a warning and is skipped.
                if (Directory.Exists(BackupPath1))
                    backupState1 = true;
                else
                    MessageBox.Show(ChaseWord.@_.ChaseWord_00198, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            if (StartBackup2 == "1")
            {
                if (Directory.Exists(BackupPath2))
                    backupState2 = true;
                else
                    MessageBox.Show(ChaseWord.@_.ChaseWord_00199, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
 
            //1临时保存文件名
            string fnameTemp = Fname;
 
            //剥离出文件名
            if (!String.IsNullOrEmpty(fnameTemp))
            {
                // Same stripping as in File_Save_Func: backup copies use only the name after the
                // last separator.
                if (fnameTemp.LastIndexOf(Path.DirectorySeparatorChar) != -1)
                    fnameTemp = fnameTemp.Substring(fnameTemp.LastIndexOf(Path.DirectorySeparatorChar) + 1, fnameTemp.Length - (fnameTemp.LastIndexOf(Path.DirectorySeparatorChar) + 1));
            }
 
            // Called before allstr is built, which reads Envinfo just below.
            Env_GetSetInfo(); //获得环境数据
 
            string str_content = ""; //其他临时变量
            // Saved layout: a caret-position line, the main text, the memo marker and memo text,
            // the environment data, then the reference, picture and background picture sections,
            // each opened by its own marker.
            string allstr = "当前光标位置:" + Text_Main.Scr_CurrIdx + "\n"
                            + Text_Main.Text.ToString() + "\n<!♂∞§注释数据§∞♀/!>" + Text_Memo.Text + "\n" + Envinfo;
 
            //引用部分
            str_content = "<!♂∞§引用数据§∞♀/!>";
            // With no references the section is just its marker with nothing after it.
            for (int p = 0; p < MyBookInfo.Count; p++)
            {
                // Each reference becomes [#*#]Name[#~#]Another[#~#]ReleaseInfo, the layout
                // Add_RefInfo splits back on the same separators.
                str_content = str_content + "[#*#]" + MyBookInfo[p].Book_Name + "[#~#]" + MyBookInfo[p].Book_Another
                              + "[#~#]"
                              + MyBookInfo[p].Book_ReleaseInfo;
            }
 
            allstr = allstr + str_content;
            //图片部分
            str_content = "\n<!♂∞§图片数据§∞♀/!>";
            // Each picture becomes ☆index※name※base64, e.g. ☆1※name※data. Picture_Add splits on ☆
            // and then ※, reads fields 1 and 2, and renumbers from 1 rather than reading the
            // stored index.
            for (int p = 0; p < MyPictureList.Count; p++)
            {
                //图片
                str_content = str_content + "☆" + MyPictureList[p].Pic_Index + "※" + MyPictureList[p].Pic_Name + "※" +
                              MyPictureList[p].Pic_Stream;
            }
            //加入图片数据
            allstr = allstr + str_content;
 
            //背景图其他部分
            str_content = "\n<!♂∞§背景图片数据§∞♀/!>";
 
            //背景图片
            for (int p = 0; p < MyBackPictureList.Count; p++)
            {
                // Background pictures use the same ☆ and ※ layout, read back by BackImage_Add,
                // which keeps every entry without a name check.
                str_content = str_content + "☆" + MyBackPictureList[p].Pic_Index + "※" +
                              MyBackPictureList[p].Pic_Name + "※" +
                              MyBackPictureList[p].Pic_Stream;
            }
            //加入图片数据
            allstr = allstr + str_content;
 
            //写入文件
            if (Usercode.Length > 0)
            {
                //写入文件
                File.WriteAllText(Fname, Cw_AesDec.EncryptStringToBytes_Aes(allstr, Usercode), Encoding.UTF8);
 
                //备份
                if (backupState1 && !String.IsNullOrEmpty(fnameTemp))
                {
                    // Each backup encrypts allstr again with the same key instead of reusing the
                    // first result.
                    File.WriteAllText(BackupPath1 + fnameTemp, Cw_AesDec.EncryptStringToBytes_Aes(allstr, Usercode), Encoding.UTF8);
                }
                //备份
                if (backupState2 && !String.IsNullOrEmpty(fnameTemp))
                {
                    File.WriteAllText(BackupPath2 + fnameTemp, Cw_AesDec.EncryptStringToBytes_Aes(allstr, Usercode), Encoding.UTF8);
                }
 
            }
            else
            {
                // With an empty Usercode the text is encrypted with Default_Code instead; the file
                // and backup steps are otherwise the same.
                File.WriteAllText(Fname, Cw_AesDec.EncryptStringToBytes_Aes(allstr, Default_Code), Encoding.UTF8);
 
                //备份
                if (backupState1 && !String.IsNullOrEmpty(fnameTemp))
                {
                    File.WriteAllText(BackupPath1 + fnameTemp, Cw_AesDec.EncryptStringToBytes_Aes(allstr, Default_Code), Encoding.UTF8);
                }
                //备份
                if (backupState2 && !String.IsNullOrEmpty(fnameTemp))
                {
                    File.WriteAllText(BackupPath2 + fnameTemp, Cw_AesDec.EncryptStringToBytes_Aes(allstr, Default_Code), Encoding.UTF8);
                }
            }
 
 
        }
        /// <summary>
        /// 退出程序
        /// </summary>
        private void File_Exit()
        {
            DisposedTip(); //释放工具栏资源
            // File_Save runs when the form or either text box still has its change flag set,
            // before the in-memory data is cleared below.
            if (TextChange || Text_Main.TextChange || Text_Memo.TextChange)
            {
                File_Save();
            }
 
            Clearmemory(); //清除内存数据
 
            Environment_Clear();
            Env_StripStart();
 
            // Fname is emptied only after the save, which still needs the current file name.
            Fname = String.Empty; //给文件名赋空值
            this.Refresh();
            //退出程序
 
            this.ShowCursor(); //Show outcursor 功能
 
            GC.Collect(0);
            GC.WaitForPendingFinalizers(); //前者回收垃圾，后者等待终结器执行完毕
        }
        /// <summary>
        /// 页面显示主体函数
        /// </summary>
        private void Text_Main_Show()
        {
            //数据加载
            if (TextSrc.Length < 5000)
                Text_Main.Text = new StringBuilder(10000);
            else
                Text_Main.Text = new StringBuilder(TextSrc.Length * 2);
            //数据加载
            Text_Main.Text.Append(TextSrc);
            //数据加载
            Text_Main.Scr_CurrIdx = textCurrIdx;
 
            // The buffer was given an initial capacity of 10000 for sources under 5000 characters,
            // otherwise twice the source length, e.g. 8000 characters gives 16000. CreateText is
            // called only after Text and Scr_CurrIdx are assigned.
            Text_Main.CreateText(); //数据生成
            // Doubled line breaks are collapsed in a single pass that does not rescan its output,
            // e.g. three newlines become two.
            MemoText = MemoText.Replace("\n\n", "\n");
            // The memo is trimmed of leading and trailing whitespace before being loaded.
            Text_Memo.Text = new StringBuilder(MemoText.Trim());
            Text_Memo.CreateText(); //数据生成
        }
        /// <summary>
        /// 获取图片信息
        /// </summary>
        /// <param name="src"></param>
        private static void Picture_Add(String src)
        {
            // The list is cleared first, so each call replaces the pictures instead of adding to
            // them.
            MyPictureList.Clear();
            // Only names of the exact form 〔 + PicFlag + digits + 〕 are kept; PicFlag is escaped
            // so its characters match literally.
            string pattern_Img = "^〔" + Regex.Escape(PicFlag) + @"\d+〕$";
            //加入数据
            string[] temp = src.Split('☆');
            // Indexes are renumbered from 1 in the order entries are kept, so skipped entries
            // leave no gaps.
            int picIndex = 1;
            for (int i = 0; i < temp.Length; i++)
            {
                // Empty pieces are skipped, such as the one Split yields before a leading ☆.
                if (temp[i].Length > 0)
                {
                    // Field 0 is the stored index and is not read; field 1 is the name and field 2
                    // the base64 data.
                    string[] temp1 = temp[i].Split('※');
                    if (temp1.Length > 0)
                    {
                        if ((Regex.Match(temp1[1], pattern_Img)).Success)
                        {
                            Cw_Picture picinfo = new Cw_Picture()
                            {
                                Pic_Index = picIndex,
                                Pic_Name = temp1[1], //图片名称
                                Pic_Stream = temp1[2] //图片数据
                            };
                            MyPictureList.Add(picinfo);
                            picIndex++;
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 获取图片信息
        /// </summary>
        /// <param name="src"></param>
        private static void BackImage_Add(String src)
        {
            // Unlike Picture_Add, entries are kept whatever their name, with no pattern check.
            MyBackPictureList.Clear();
            //加入数据
            string[] temp = src.Split('☆');
            // Indexes again restart at 1 for each call.
            int picIndex = 1;
            for (int i = 0; i < temp.Length; i++)
            {
                if (temp[i].Length > 0)
                {
                    // Same field order as the save layout: index, name, base64 data.
                    string[] temp1 = temp[i].Split('※');
                    if (temp1.Length > 0)
                    {
                        Cw_Picture picinfo = new Cw_Picture()
                        {
                            Pic_Index = picIndex,
                            Pic_Name = temp1[1], //图片名称

                            Pic_Stream = temp1[2] //图片数据
                        };
                        MyBackPictureList.Add(picinfo);
                        picIndex++;
                    }
                }
            }
        }
        /// <summary>
        /// 显示引用信息添加
        /// </summary>
        /// <param name="refInfo"></param>
        private static void Add_RefInfo(String refInfo)
        {
            // An empty string leaves MyBookInfo untouched, and so does a string made only of [#*#]
            // separators, because the list is cleared only once at least one record is found.
            if (refInfo.Length > 0)
            {
                //加入引用
                string[] refList = { "[#*#]" };
                // Records are split on [#*#] with empty pieces dropped, e.g. [#*#]A[#~#]B[#~#]C
                // yields one record A[#~#]B[#~#]C.
                string[] temp = refInfo.Split(refList, StringSplitOptions.RemoveEmptyEntries);
                if (temp.Length > 0)
                {
                    refList = new[] { "[#~#]" };
                    MyBookInfo.Clear();
                    for (int i = 0; i < temp.Length; i++)
                    {
                        // Fields are split on [#~#] keeping empty pieces, so an empty alias still
                        // sits at position 1: A[#~#][#~#]C gives name A, an empty alias and
                        // release info C.
                        string[] temp1 = temp[i].Split(refList, StringSplitOptions.None);
                        if (temp1.Length > 0)
                        {
                            Cw_Quote cwReinfo = new Cw_Quote()
                            {
                                Book_Name = temp1[0], //书名
                                Book_Another = temp1[1],
                                Book_ReleaseInfo = temp1[2] //出版信息
                            };
                            MyBookInfo.Add(cwReinfo);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 导出文本
        /// </summary>
        private void File_ExportTxt()
        {
            this.ShowCursor(); //Show outcursor 功能
 
            //1.判断是否导出全部目录
            Boolean allmenu_state = true;
 
            //1.定义部分临时变量
            String exportTemp = "";
            String export_title = "";
            // nodemenu will hold the memo cut into one piece per memo entry; it stays null when
            // the memo is blank.
            String[] nodemenu = null;
 

            // MenuList is cleared before the first prompt so headings from an earlier export are
            // not carried over; File_ExportNode_Serach and the loops below add to it.
            MenuList.Clear();  
            // Cancelling this first prompt ends the export with nothing written.
            if (MessageBox.Show(ChaseWord.@_.ChaseWord_00070, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                    MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                //文档备注部分
                MemoText = Text_Memo.Text.ToString();
 
                //使用特殊文本进行处理
                const string memo_split = "‽><‽";
                // The split text is inserted before every literal ^〔 + MemoFlag, so the memo can
                // be cut at each entry; with MemoFlag F, ^〔F1〕a^〔F2〕b becomes the pieces ^〔F1〕a
                // and ^〔F2〕b.
                string memoCadan = MemoText.Replace("^〔" + MemoFlag, memo_split + "^〔" + 
                MemoFlag);

                //有注释时加入到目录中
                if (memoCadan.Trim(' ').Length > 0)
                {
                    // RemoveEmptyEntries drops the empty piece produced when the memo starts with
                    // a marker.
                    nodemenu = memoCadan.Split(new string[] { memo_split }, StringSplitOptions.RemoveEmptyEntries);
                }
 
                //主窗口指定内容
                MatchCollection mc;
                //检查输出部分
 
                if (Cw.ShowCheck)
                {
                    // With check boxes shown, CheckNodeList and MenuList are filled from the
                    // checked nodes, and the heading list is built from those alone.
                    CheckNodeList.Clear();
                    File_ExportNode_Serach();
 
                    if (CheckNodeList.Count > 0)
                    {
                        // allmenu_state false means only checked sections are exported; when
                        // nothing is checked the whole document is used.
                        allmenu_state = false;
                        export_title = File_ExportTxt_GetMenu_List();
                    }
                }
 
                //如果需要菜单
                if (MessageBox.Show(ChaseWord.@_.ChaseWord_00071, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                        MessageBoxDefaultButton.Button1) == DialogResult.OK)
                {
                    // This branch exports section by section, each followed by the memo entries it
                    // references.
                    if (allmenu_state) //如果没有检查
                    {
                        exportTemp = "";
 
                        //在内存上生成需要的菜单节点
                        if (G_Matches != null)
                        {
                            // Each heading match starts a section running to just before the next
                            // match, or to the end of the text for the last one, e.g. matches at 0
                            // and 50 give a first section Substring(0, 49).
                            for (int i = 0; i < G_Matches.Count; i++)
                            {
                                MenuList.Add(G_Matches[i].Value);
                                // In this branch the fixed label is added once per section.
                                exportTemp = exportTemp + ChaseWord.@_.ChaseWord_00072 + "\n";
                                //提取出对应的标题
                                int startIdx = G_Matches[i].Index;
                                int endIdx = 0;
                                if ((i + 1) < G_Matches.Count)
                                {
                                    endIdx = G_Matches[i + 1].Index - 1;
                                }
                                else
                                { //如果当前Match是最后一个，直接查看Text.text最后一个索引
                                    endIdx = Text_Main.Text.Length;
                                }
                                string exporttmp = Text_Main.Text.ToString().Substring(startIdx, endIdx - startIdx);
                                // Memo references in the section decide whether the memo label
                                // follows it and which memo pieces are appended.
                                mc = Regex.Matches(exporttmp, pattern_Memo, RegexOptions.Multiline);
                                if (mc.Count > 0)
                                    exportTemp = exportTemp + "\n" + exporttmp + "\n\n" + ChaseWord.@_.ChaseWord_00073 + "\n\n";
                                else
                                    exportTemp = exportTemp + "\n" + exporttmp + "\n";
 
                                //导出注释部分
                                if (nodemenu != null)
                                {
                                    for (int j = 0; j < mc.Count; j++)
                                    {
                                        for (int k = 0; k < nodemenu.Length; k++)
                                        {
                                            // A memo piece is appended when it contains a caret
                                            // followed by the reference text, e.g. the reference
                                            // 〔F1〕 matches a piece holding ^〔F1〕; a piece matching
                                            // two references is appended twice.
                                            if (Regex.IsMatch(nodemenu[k], @"(\s*)\^" + mc[j].Value, RegexOptions.Multiline))
                                                exportTemp = exportTemp + nodemenu[k] + "\n";
                                        }
                                    }
                                }
                            }

                            // The heading list is built only after the loop has filled MenuList.
                            export_title = File_ExportTxt_GetMenu_List();
                        }
                    }
                    else
                    {
                        //内容不为空时加入菜单标题
                        exportTemp = ChaseWord.@_.ChaseWord_00072;
                        // Each checked node position selects its heading match in G_Matches, so
                        // MyNodeList and G_Matches have to be in the same order.
                        for (int i = 0; i < CheckNodeList.Count; i++)
                        {
                            exportTemp = exportTemp + "\n";
                            if (G_Matches != null)
                            {
                                int startIdx = G_Matches[CheckNodeList[i]].Index;
                                int endIdx = 0;
                                // The last heading has no following match, so the else branch
                                // takes the text to its end.
                                if ((CheckNodeList[i] + 1) < G_Matches.Count)
                                {
                                    endIdx = G_Matches[CheckNodeList[i] + 1].Index - 1;
                                    string exporttmp = Text_Main.Text.ToString().Substring(startIdx, endIdx - startIdx);
                                    mc = Regex.Matches(exporttmp, pattern_Memo, RegexOptions.Multiline);
 
                                    if (mc.Count > 0)
                                        exportTemp = exportTemp + exporttmp + "\n\n" + ChaseWord.@_.ChaseWord_00073 + "\n\n";
                                    else
                                        exportTemp = exportTemp + exporttmp + "\n";
 
                                    if (nodemenu != null)
                                    {
                                        for (int j = 0; j < mc.Count; j++)
                                        {
                                            for (int k = 0; k < nodemenu.Length; k++)
                                            {
                                                if (Regex.IsMatch(nodemenu[k], @"(\s*)\^" + mc[j].Value, RegexOptions.Multiline))
                                                    exportTemp = exportTemp + nodemenu[k] + "\n";
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    string exporttmp = Text_Main.Text.ToString().Substring(startIdx);
                                    mc = Regex.Matches(exporttmp, pattern_Memo, RegexOptions.Multiline);
 
                                    if (mc.Count > 0)
                                        exportTemp = exportTemp + exporttmp + "\n\n" + ChaseWord.@_.ChaseWord_00073 + "\n\n";
                                    else
                                        exportTemp = exportTemp + exporttmp + "\n";
 
                                    if (nodemenu != null)
                                    {
                                        for (int j = 0; j < mc.Count; j++)
                                        {
                                            for (int k = 0; k < nodemenu.Length; k++)
                                            {
                                                if (Regex.IsMatch(nodemenu[k], @"(\s*)\^" + mc[j].Value, RegexOptions.Multiline))
                                                    exportTemp = exportTemp + nodemenu[k] + "\n";
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Without the heading prompt, the whole main text and the whole memo are
                    // exported as two blocks instead of section by section.
                    if (allmenu_state) //全部导出
                    {
 
                        //在内存上生成需要的菜单节点
                        if (G_Matches != null)
                        {
                            for (int i = 0; i < G_Matches.Count; i++)
                            {
                                MenuList.Add(G_Matches[i].Value);
                            }

                            export_title = File_ExportTxt_GetMenu_List();
                        }
 
                        // A null Text gives null from ?.ToString(), which concatenates as an empty
                        // string.
                        exportTemp = ChaseWord.@_.ChaseWord_00072 + "\n" + Text_Main.Text?.ToString();
                        if (MemoText.Length > 0)
                            exportTemp += "\n\n" + ChaseWord.@_.ChaseWord_00073 + "\n\n" + MemoText + "\n";
                    }
                    else //导出检查部分
                    {
                        // Checked sections are first joined into export_Result with a blank line
                        // after each; memo references are then looked up once across all of them.
                        String export_Result = "";
                        int endIdx = 0;
                        int startIdx = 0;
                        exportTemp = ChaseWord.@_.ChaseWord_00072 + "\n";
                        if (G_Matches != null)
                        {
                            for (int i = 0; i < CheckNodeList.Count; i++)
                            {
                                startIdx = G_Matches[CheckNodeList[i]].Index;
                                if ((CheckNodeList[i] + 1) < G_Matches.Count)
                                {
                                    endIdx = G_Matches[CheckNodeList[i] + 1].Index - 1;
                                    export_Result = export_Result + Text_Main.Text.ToString().Substring(startIdx, endIdx - startIdx)
                                    + "\n\n";
                                }
                                else
                                    export_Result = export_Result + Text_Main.Text.ToString().Substring(startIdx) + "\n\n";
                            }
 
                            //导出备注
                            mc = Regex.Matches(export_Result, pattern_Memo, RegexOptions.Multiline);
                            // The memo label is added only if at least one memo reference occurs
                            // in the joined sections.
                            if (mc.Count > 0)
                                exportTemp = exportTemp + export_Result + ChaseWord.@_.ChaseWord_00073 + "\n\n";
                            else
                                exportTemp = exportTemp + export_Result + "\n";
 
                            if (nodemenu != null)
                            {
                                for (int j = 0; j < mc.Count; j++)
                                {
                                    for (int k = 0; k < nodemenu.Length; k++)
                                    {
                                        if (Regex.IsMatch(nodemenu[k], @"(\s*)\^" + mc[j].Value, RegexOptions.Multiline))
                                            exportTemp = exportTemp + nodemenu[k] + "\n";
                                    }
                                }
                            }
                        }
                    }
                   
                }

                try
                {
                    string exportFname;
                    // The default export name is the document name up to its first dot, e.g.
                    // notes.v2.ncwd gives notes.
                    exportFname = Fname.Substring(Fname.LastIndexOf(Path.DirectorySeparatorChar) + 1, Fname.Length - (Fname.LastIndexOf(Path.DirectorySeparatorChar) + 1));
                    exportFname = exportFname.Substring(0, exportFname.IndexOf('.'));
                    // The dialog opens in the Export folder under DocPath with the generated name
                    // filled in.
                    SaveFileDialog sfd = new SaveFileDialog
                    {
                        InitialDirectory = DocPath + "Export/",
                        Filter = ChaseWord.@_.ChaseWord_00074,
                        Title = ChaseWord.@_.ChaseWord_00075,
                        FileName = exportFname //自动生成文件名
                    }; 
 
                    // Cancelling the save dialog writes nothing and skips the final message.
                    if (sfd.ShowDialog() == DialogResult.OK)
                    {
 
                        //导出图片
                        mc = Regex.Matches(exportTemp, pattern_Picture, RegexOptions.Multiline);
 
                        //判断是否生成图片
                        Boolean hasOutImg = false;
                        // The picture prompt appears only when the export text has a picture
                        // reference and pictures are loaded; No is the default.
                        if (mc.Count > 0 && MyPictureList.Count > 0)
                        {
                            if (MessageBox.Show(ChaseWord.@_.ChaseWord_00076, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                            {
                                hasOutImg = true;
                            }
                        }
 
                        //替换换行符
                        export_title = export_title.Replace("\n", "\r\n");
                        // Both parts get CRLF line breaks just before writing; the heading list
                        // comes before the body in the file.
                        exportTemp = exportTemp.Replace("\n", "\r\n");
                        File.WriteAllText(sfd.FileName, export_title + exportTemp, Encoding.UTF8);
 
                        //生成图片标记
                        if (hasOutImg)
                        {
                            //获取导出的图片列表
                        mc = Regex.Matches(exportTemp, pattern_Picture);
                        string fname, saveName;
                        fname = sfd.FileName;
                        // saveName is the chosen file name up to its first dot, and savePath its
                        // folder with the trailing separator, so pictures land beside the export
                        // file.
                        saveName = sfd.FileName.Substring(sfd.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1, fname.Length - (sfd.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1));
                        saveName = saveName.Substring(0, saveName.IndexOf('.'));
                        string savePath = sfd.FileName.Substring(0, sfd.FileName.LastIndexOf(Path.DirectorySeparatorChar) + 1);

                        // Unlike the plain-text save, only pictures whose name equals a reference
                        // found in the export text are written; a picture referenced twice is
                        // written twice to the same file.
                        for (int i = 0; i < mc.Count; i++)
                        {
                            // A failure on one reference shows an error naming it, and the loop
                            // goes on to the next.
                            try
                            {
                                //将文档对应的匹配列表数据保存信息与文内图片数据进行一一匹配以达到导出图片的目的
                                for (int k = 0; k < MyPictureList.Count; k++)
                                {
                                    if (mc[i].Value == MyPictureList[k].Pic_Name)
                                    {
                                        using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(MyPictureList[k].Pic_Stream)))
                                        {
                                            var image = Image.FromStream(ms);
                                            image.Save(savePath + saveName + "-" + MyPictureList[k].Pic_Name + ".JPG");
                                            image.Dispose();
                                        }
                                    }
                                }
                            }
                            catch
                            {
                                MessageBox.Show(ChaseWord.@_.ChaseWord_00077 + mc[i].Value + ChaseWord.@_.ChaseWord_00078, ChaseWord.@_.ChaseWord_00018,
                                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                        // The success message appears after the text and any pictures are written.
                        MessageBox.Show(ChaseWord.@_.ChaseWord_00079, ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    sfd.Dispose();
                }
                catch (Exception e)
                {
                    MessageBox.Show(e.Message);
                }
            }
        }
        /// <summary>
        /// 导出文本
        /// </summary>
        private static void File_ExportNode_Serach()
        {
            // Only prnNodeList is cleared here; the caller clears CheckNodeList and MenuList
            // before calling.
            prnNodeList.Clear(); //保存菜单打印时清空内容
             
            //查询要导出的节点
            for (int p = 0; p < MyNodeList.Count; p++)
            {
                if (MyNodeList[p].NodeCheck)//查到时添加到链表中
                {
                    // The node's position p is stored; the export uses it as an index into
                    // G_Matches.
                    CheckNodeList.Add(p);
                    prnNodeList.Add(MyNodeList[p]);
                    
                    // A heading is stored as TitleFlag + level + text, e.g. level 2 gives
                    // TitleFlag + 2 + text, the form File_ExportTxt_GetMenu_List reads.
                    string tag_title = TitleFlag + MyNodeList[p].NodeLever;
                    MenuList.Add(tag_title + MyNodeList[p].NodeText);
                }
            }
        }
 
        /// <summary>
        /// 导出文本
        /// </summary>
        private static string File_ExportTxt_GetMenu_List()
        {
            string exportTemp; //临时保存菜单标题
            // The list starts with a fixed label line.
            string export_title=$"{ChaseWord.@_.ChaseWord_00080}\n"; //临时保存菜单标题
            for (int p = 0; p < MenuList.Count; p++)
            {
                //删除左右的空格后保存
                exportTemp = MenuList[p].Trim(' ').Trim('\t').Trim('\n');
                // Spaces, tabs and newlines were trimmed from both ends in turn; tabs and spaces
                // are trimmed once more for whitespace the newline trim uncovered.
                exportTemp = exportTemp.Trim('\t').Trim(' ');
                // A level digit 0 to 9 right after TitleFlag gives that many leading spaces and is
                // removed along with the flag, e.g. TitleFlag + 2 + Intro becomes two spaces then
                // Intro; entries not starting that way are left out.
                if (!String.IsNullOrEmpty(exportTemp))
                {

                    //判断缩进的是{TitleFlag}+数字
                    if (exportTemp.StartsWith(TitleFlag + "0", StringComparison.Ordinal))
                        export_title = export_title + exportTemp.Substring(TitleFlag.Length + 1, exportTemp.Length - (TitleFlag.Length + 1)) + "\n";
                    else if (exportTemp.StartsWith(TitleFlag + "1", StringComparison.Ordinal))
                        export_title = export_title + " " + exportTemp.Substring(TitleFlag.Length + 1, exportTemp.Length - (TitleFlag.Length + 1)) + "\n";
                    else if (exportTemp.StartsWith(TitleFlag + "2", StringComparison.Ordinal))
                        export_title = export_title + "  " + exportTemp.Substring(TitleFlag.Length + 1, exportTemp.Length - (TitleFlag.Length + 1)) + "\n";
                    else if (exportTemp.StartsWith(TitleFlag + "3", StringComparison.Ordinal))
                        export_title = export_title + "   " + exportTemp.Substring(TitleFlag.Length + 1, exportTemp.Length - (TitleFlag.Length + 1)) + "\n";
                    else if (exportTemp.StartsWith(TitleFlag + "4", StringComparison.Ordinal))
                        export_title = export_title + "    " + exportTemp.Substring(TitleFlag.Length + 1, exportTemp.Length - (TitleFlag.Length + 1)) + "\n";
                    else if (exportTemp.StartsWith(TitleFlag + "5", StringComparison.Ordinal))
                        export_title = export_title + "     " + exportTemp.Substring(TitleFlag.Length + 1, exportTemp.Length - (TitleFlag.Length + 1)) + "\n";
                    else if (exportTemp.StartsWith(TitleFlag + "6", StringComparison.Ordinal))
                        export_title = export_title + "      " + exportTemp.Substring(TitleFlag.Length + 1, exportTemp.Length - (TitleFlag.Length + 1)) + "\n";
                    else if (exportTemp.StartsWith(TitleFlag + "7", StringComparison.Ordinal))
                        export_title = export_title + "       " + exportTemp.Substring(TitleFlag.Length + 1, exportTemp.Length - (TitleFlag.Length + 1)) + "\n";
                    else if (exportTemp.StartsWith(TitleFlag + "8", StringComparison.Ordinal))
                        export_title = export_title + "        " + exportTemp.Substring(TitleFlag.Length + 1, exportTemp.Length - (TitleFlag.Length + 1)) + "\n";
                    else if (exportTemp.StartsWith(TitleFlag + "9", StringComparison.Ordinal))
                        export_title = export_title + "         " + exportTemp.Substring(TitleFlag.Length + 1, exportTemp.Length - (TitleFlag.Length + 1)) + "\n";
                }
            }
 
            // Each kept heading ends with \n; the caller converts these to CRLF before writing.
            return export_title;
        }
        /// <summary>
        /// 窗口截屏
        /// </summary>
        private static void File_Save_CutScreen()
        {
            // Nothing is captured when there is no primary screen; otherwise its full bounds are
            // copied from the origin (0,0).
            if (Screen.PrimaryScreen != null)
            {
                //创建画布
                using (var bmp = new Bitmap(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height))
                {
                    // 创建绘图表面                  
                    using (var g = Graphics.FromImage(bmp))
                    {
                        //从原点开始，复制与屏幕尺寸相同的区域               
                        g.CopyFromScreen(new Point(0, 0), new Point(0, 0),new Size(Screen.PrimaryScreen.Bounds.Width, Screen.PrimaryScreen.Bounds.Height)); //从屏幕获得图像到bitmap 

                        string fname;
                        // The file name is Fname's part after the last separator, cut at its first
                        // dot, e.g. a.b.ncwd gives a.
                        fname = Fname.Substring(Fname.LastIndexOf(Path.DirectorySeparatorChar) + 1);
                        fname = fname.Substring(0, fname.IndexOf('.'));

                        // The ScreenShot folder under DocPath is created when it is missing.
                        if (!Directory.Exists(DocPath + "ScreenShot")) //判断目录是否存在
                        {
                            Directory.CreateDirectory(DocPath + "ScreenShot"); //创建一个目录
                        }
                        // The current minute and second are appended without separators, e.g.
                        // minute 5 and second 30 give a530.png.
                        bmp.Save(DocPath + "ScreenShot/" + fname + DateTime.Now.Minute + DateTime.Now.Second + ".png",
                            System.Drawing.Imaging.ImageFormat.Png); //保存截图           
                        g.Dispose();
                        MessageBox.Show(ChaseWord.@_.ChaseWord_00082 + DocPath +
                                        "ScreenShot/", ChaseWord.@_.ChaseWord_00018, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
 
        }
 
    
    }
}
