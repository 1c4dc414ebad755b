/*
 * Implements several media-library actions of the main form against the database at tbDBPath.Text:
 * a drag-over rule for the tree, deleting a show with its videos, adding a video file to a show,
 * reselecting a tree node after a reload, clearing stored images, and background photo and music
 * scans. Writes are mostly built as lists of SQL strings, and each list is handed to a single
 * NMJCommon.ExecuteSQL call. Paths move between Windows form and player form through
 * NMJCommon.WindowsToPCHPath and PCHToWindowsPath, and index 0 equal to "-1" marks a path that
 * could not be mapped. The scanners report progress as "status|detail|percent" strings through
 * bwProgressBar and check ProgressCancelled between phases. They back up the database before
 * adding anything, then show or dump the list of added entries.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.DirectoryServices.ActiveDirectory;
using System.Threading;
using System.Resources;
using Infralution.Localization;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        #region Drag Drop

        #region TreeView drag drop
        /// <summary>
        /// Decides the drag effect while a node is dragged over the tree. Move is allowed only for
        /// specific pairs of source level, destination level and selected tab, and only when the
        /// destination is not the source's current parent. Every other case, including any
        /// exception raised here, gives None.
        /// </summary>
        private void treeView1_DragOver(object sender, DragEventArgs e)
        {
            //just do standard drag and drop using pointtoclient and getnodeat
            try
            {
                NativeMethods.Scroll(treeView1);
                // DragEventArgs.X and Y are screen coordinates, so they are converted to tree
                // client coordinates before GetNodeAt can hit-test them.
                Point p = treeView1.PointToClient(new Point(e.X, e.Y));
                TreeNode destinationNode = treeView1.GetNodeAt(p);

                // Shows the levels and tab index in a debug text box. statusStrip1.Update forces a
                // repaint, because a drag loop gives the status strip no normal chance to redraw.
                tbPLDebug.Text = " OverLvl:" + sourceNode.Level.ToString() + " DestLvl:" + destinationNode.Level.ToString() + " Index:" + tabControl1.SelectedIndex.ToString();
                statusStrip1.Update();
                if (destinationNode != null)
                {
                    // Allowed pairs are as follows. On tab 0, any source onto a level-0 node. On
                    // tab 1, level 2 onto level 1 or level 1 onto level 0. On tabs 2 and 4, level
                    // 0 or level 1 onto level 0. For example, on tab 1 a level-2 node over a
                    // level-0 node gets None.
                    if (((destinationNode.Level == 0 && tabControl1.SelectedIndex == 0) ||
                        (destinationNode.Level == 1 && sourceNode.Level == 2 && tabControl1.SelectedIndex == 1) ||
                        (destinationNode.Level == 0 && sourceNode.Level == 1 && tabControl1.SelectedIndex == 1) ||
                        (destinationNode.Level == 0 && sourceNode.Level == 1 && tabControl1.SelectedIndex == 2) ||
                        (destinationNode.Level == 0 && sourceNode.Level == 0 && tabControl1.SelectedIndex == 2) ||
                        (destinationNode.Level == 0 && sourceNode.Level == 1 && tabControl1.SelectedIndex == 4) ||
                        (destinationNode.Level == 0 && sourceNode.Level == 0 && tabControl1.SelectedIndex == 4)
                        ))
                    {
                        // Dropping back onto the node that is already the source's parent is
                        // refused by comparing Names. For a level-1 source under node "12",
                        // hovering over "12" gives None and hovering over "15" gives Move. A root
                        // source, which has no parent, passes whenever the level rule passes.
                        if ((sourceNode.Parent != null && destinationNode.Name != sourceNode.Parent.Name) || sourceNode.Parent == null)
                        {
                            e.Effect = DragDropEffects.Move;
                        }
                        else
                        {
                            e.Effect = DragDropEffects.None;
                        }
                    }
                    else
                    {
                        e.Effect = DragDropEffects.None;
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }
            catch
            {
                e.Effect = DragDropEffects.None;
            }
        }
        #endregion
        #endregion

        #region Delete Media Handler

        /// <summary>
        /// Deletes the selected show and every video listed under it in the tree. If
        /// CheckMediaDelete says so, the media files on disk are removed first. The progress bar
        /// runs from 0 to 3, then resets to 0.
        /// </summary>
        private void cmiDeleteCompleteMovie_Click(object sender, EventArgs e)
        {
            // Should we delete the media from the drive as well?
            bool DeleteFromDrive = CheckMediaDelete();
            toolStripProgressBar1.Value = 0;
            toolStripProgressBar1.Maximum = 3;
            toolStripStatusLabel1.Text = strings.SettingUpSQL + "...";
            Application.UseWaitCursor = true;
            Application.DoEvents();

            ArrayList alVideoIDs = new ArrayList();
            ArrayList alMedia = new ArrayList();

            // Full Delete
            if (DeleteFromDrive)
            {
                // The rows of dtTitles whose ID equals the selected node's Name supply column 27,
                // which is passed to DeleteMediaFile. This happens before any database row is
                // removed.
                DataRow[] FoundRows = dtTitles.Select("ID='" + treeView1.SelectedNode.Name + "'");
                foreach (DataRow VideoFile in FoundRows)
                {
                    DeleteMediaFile(VideoFile[27].ToString());
                }
            }
            // The selected node's children carry video IDs in their Name, so these are the VIDEOS
            // rows to delete.
            foreach (TreeNode VideoFile in treeView1.SelectedNode.Nodes)
            {
                alVideoIDs.Add(VideoFile.Name);
            }

            // DeleteFullMovie only appends statements to alMedia; nothing runs until ExecuteSQL
            // below.
            alMedia = DeleteFullMovie(treeView1.SelectedNode.Name, alVideoIDs, alMedia);

            toolStripProgressBar1.Value = 2;
            toolStripStatusLabel1.Text = strings.RemovingRecords + "...";
            Application.DoEvents();
            // GetAdjacentNode must be read before the delete and the tree rebuild, while the node
            // still exists. Its result is used later as name, level and expand flag, so element 1
            // must parse as a number and element 2 as a boolean.
            string[] PrevNode = GetAdjacentNode();
            // The tree is rebuilt and the fields cleared only when the batch reports success.
            // DeleteInProgress stays raised for exactly that stretch.
            if (NMJCommon.ExecuteSQL(alMedia, tbDBPath.Text))
            {
                DeleteInProgress = true;
                PopulateTreeView();

                // hard refresh the DB and clear out all fields (hide info/resources)
                ClearAllFields();
                Application.DoEvents();
                DeleteInProgress = false;
            }
            // An empty first element means there is no neighbour to return to, so no reselection
            // happens.
            if (PrevNode[0] != "")
            {
                ExpandNode(PrevNode[0], Convert.ToInt16(PrevNode[1]), Convert.ToBoolean(PrevNode[2]));
            }
            toolStripProgressBar1.Value = 3;
            toolStripStatusLabel1.Text = strings.Ready + "...";
            Application.UseWaitCursor = false;
            // The form's own cursor is also reset, because clearing Application.UseWaitCursor
            // alone may leave it showing the wait cursor.
            this.Cursor = Cursors.Default;
            Application.DoEvents();
            toolStripProgressBar1.Value = 0;

        }

        /// <summary>
        /// Builds, but does not run, the DELETE statements for a show and its videos, appending
        /// them to alSQL and returning that same list. Each video ID adds six statements, and a
        /// non-empty ShowID adds seven more. For example, two videos plus a show give 2 × 6 + 7 =
        /// 19 appended statements. Passing "" as ShowID removes only the video rows.
        /// </summary>
        public ArrayList DeleteFullMovie(string ShowID, ArrayList VideoIDs, ArrayList alSQL)
        {
            foreach (string VideoID in VideoIDs)
            {
                alSQL.Add("DELETE FROM VIDEO_PROPERTIES WHERE ID='" + VideoID + "'");
                alSQL.Add("DELETE FROM VIDEOS WHERE ID='" + VideoID + "'");
                alSQL.Add("DELETE FROM SHOWS_VIDEOS WHERE VIDEOS_ID='" + VideoID + "'");
                alSQL.Add("DELETE FROM VIDEO_SUBTITLES WHERE VIDEOS_ID='" + VideoID + "'");
                alSQL.Add("DELETE FROM MOVIE_LAST_OPEN WHERE VIDEOS_ID='" + VideoID + "'");
                alSQL.Add("DELETE FROM VIDEO_BOOKMARKS WHERE VIDEOS_ID='" + VideoID + "'");
            }
            if (ShowID != "")
            {
                // Delete the show now
                alSQL.Add("DELETE FROM SHOWS WHERE ID='" + ShowID + "'");
                alSQL.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + ShowID + "'");
                alSQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + ShowID + "'");
                alSQL.Add("DELETE FROM SHOWS_KEYWORDS WHERE SHOWS_ID='" + ShowID + "'");
                alSQL.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + ShowID + "'");
                // Poster and synopsis rows are keyed by the show ID itself, not by a video ID.
                alSQL.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + ShowID + "'");
                alSQL.Add("DELETE FROM SYNOPSISES WHERE ID='" + ShowID + "'");
            }
            return alSQL;
        }
        #endregion

        #region Add Video Handler

        /// <summary>
        /// Makes a value usable inside a single-quoted SQL literal. Null becomes "", and each ' is
        /// doubled, so O'Brien becomes O''Brien.
        /// </summary>
        private static string SqlSafe(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Inserts one VIDEOS row and returns its new ID, then queues and runs the show link, the
        /// video properties and an optional subtitle row. saPathDets is a mapped path array: index
        /// 0 is stored as SCAN_DIRS_ID and index 3 is the player-side path. MInfo is read as width,
        /// height, aspect ratio, system, codec, fps, runtime and size at indices 0 to 7. Index 6 is
        /// trimmed in place, so the caller's list changes too.
        /// </summary>
        public string InsertVideoFile(string SelectedFilePath, string[] saPathDets, string CreateDate, ArrayList MInfo, string ShowID, string Language)
        {
            ArrayList alMedia = new ArrayList();
            string sSourcePath;

            string sNewID = "";
            // Status text is touched only when no Invoke is required, so a call from a non-UI
            // thread skips the label update instead of touching the control across threads.
            if (!toolStrip1.InvokeRequired)
            {
                toolStripStatusLabel1.Text = strings.CreatingVideoRecord;
                Application.DoEvents();
            }
            sSourcePath = saPathDets[3];

            string s3D = "0";
            // 3D is flagged from markers in the path, compared in upper case. For example,
            // "/share/Film.3dsbs.mkv" contains ".3DSBS" after ToUpper, so THREE_D becomes "1".
            if (sSourcePath.ToUpper().Contains(".3DSBS") || sSourcePath.ToUpper().Contains(".3DTAB") || sSourcePath.ToUpper().Contains(".3DRL") || sSourcePath.ToUpper().Contains("[3D]"))
            {
                s3D = "1";
            }
            // A fourth media-info entry of "3D BluRay" also flags 3D. The Count check keeps a
            // short list from failing on index 3.
            if (MInfo.Count > 3 && MInfo[3].ToString() == "3D BluRay")
            {
                s3D = "1";
            }

            // A disc structure is stored by its folder. "/share/Film/BDMV/STREAM/00001.m2ts"
            // becomes "/share/Film". This match is case-sensitive, while the VIDEO_TS match below
            // ignores case.
            if (sSourcePath.Contains("/BDMV"))
            {
                sSourcePath = sSourcePath.Substring(0, sSourcePath.IndexOf("/BDMV"));
            }

            if (sSourcePath.ToUpper().Contains("/VIDEO_TS"))
            {
                sSourcePath = sSourcePath.Substring(0, sSourcePath.ToUpper().IndexOf("/VIDEO_TS"));
            }

            // The same CreateDate, path and size are written here and used again in the lookup
            // below, so they must not change between the two statements.
            NMJCommon.ExecuteSQL("INSERT INTO VIDEOS (PATH, FILE_TYPE, SCAN_DIRS_ID, CREATE_TIME, UPDATE_STATE, SIZE, THREE_D, PLAY_COUNT) VALUES('" + NMJCommon.MakeFileSafe(sSourcePath) + "', '43', '" + saPathDets[0] + "', '" + CreateDate + "', '6', '" + SqlSafe(MInfo[7]) + "', '" + s3D + "', '0')", tbDBPath.Text);
            if (blDebug)
            {
                MessageBox.Show("getting new video ID");
            }
            // The new ID is found by matching creation time, path and size. ORDER BY ID DESC puts
            // the most recent matching row first when several identical rows exist.
            sNewID = NMJCommon.GetDBObject("SELECT ID FROM VIDEOS WHERE CREATE_TIME='" + CreateDate + "' AND PATH='" + NMJCommon.MakeFileSafe(sSourcePath) + "' and SIZE='" + SqlSafe(MInfo[7]) + "' ORDER BY ID DESC", tbDBPath.Text).ToString();
            if (blDebug)
            {
                MessageBox.Show("got new video id");
            }
            if (!toolStrip1.InvokeRequired)
            {
                toolStripStatusLabel1.Text = strings.LinkingRecords + "...";
                Application.DoEvents();
            }
            if (blDebug)
            {
                MessageBox.Show("adding mediainfo");
            }

            // The show link is queued, not executed, so it runs together with the properties in
            // one batch.
            alMedia.Add("INSERT INTO SHOWS_VIDEOS (SHOWS_ID, VIDEOS_ID) VALUES('" + ShowID + "', '" + sNewID + "')");

            // Runtime is reduced to its whole part for either decimal separator. "5423.75" and
            // "5423,75" both become "5423". Writing it back into MInfo affects the caller's list
            // as well.
            if (MInfo[6].ToString().Contains("."))
            {
                MInfo[6] = MInfo[6].ToString().Substring(0, MInfo[6].ToString().IndexOf("."));
            }

            if (MInfo[6].ToString().Contains(","))
            {
                MInfo[6] = MInfo[6].ToString().Substring(0, MInfo[6].ToString().IndexOf(","));
            }

            // RESOLUTION is built as width "x" height, so 1920 and 1080 give "1920x1080". The two
            // values are also stored separately in WIDTH and HEIGHT.
            alMedia.Add("INSERT INTO VIDEO_PROPERTIES (ID, RUNTIME, RESOLUTION, WIDTH, HEIGHT, ASPECT_RATIO, SYSTEM, VIDEO_CODEC, FPS) VALUES('" +
                        sNewID + "', '" +
                        SqlSafe(MInfo[6]) + "', '" +
                        SqlSafe(MInfo[0]) + "x" +
                        SqlSafe(MInfo[1]) + "', '" +
                        SqlSafe(MInfo[0]) + "', '" +
                        SqlSafe(MInfo[1]) + "', '" +
                        SqlSafe(MInfo[2]) + "', '" +
                        SqlSafe(MInfo[3]) + "', '" +
                        SqlSafe(MInfo[4]) + "', '" +
                        SqlSafe(MInfo[5]) + "')");

            if (blDebug)
            {
                MessageBox.Show("added mediainfo, getting external subs");
            }

            // The subtitle lookup uses the trimmed path, so for disc folders it looks for an .srt
            // beside the folder rather than inside BDMV or VIDEO_TS.
            string SubtitleSQL = AddExternalSubtitles(sNewID, sSourcePath, Language);
            if (blDebug)
            {
                MessageBox.Show("back from external subs");
            }

            if (SubtitleSQL != "")
            {
                alMedia.Add(SubtitleSQL);
            }

            if (alMedia.Count > 0)
            {
                NMJCommon.ExecuteSQL(alMedia, tbDBPath.Text);
            }
            return sNewID;
        }

        /// <summary>
        /// Looks for an .srt file with the same base name as the video. If one exists, returns an
        /// INSERT for VIDEO_SUBTITLES; otherwise returns "". The statement is returned rather than
        /// executed so the caller can add it to its batch. Any exception is caught and the empty
        /// result is returned, with a message shown only in debug mode.
        /// </summary>
        private string AddExternalSubtitles(string VideoID, string FilePath, string UILanguage)
        {
            string SubtitleSQL = "";
            try
            {
                // The stored player path is mapped back to a Windows path so File.Exists can check
                // it on this machine. An index 0 of "-1" means no mapping was found.
                string[] myPath = NMJCommon.PCHToWindowsPath(FilePath, tbDBPath.Text);
                // With no language given, "en" is used. A one-character value would make
                // Substring(0, 2) throw, and the catch then returns "".
                if (UILanguage == null || UILanguage == "")
                {
                    UILanguage = "en";
                }

                if (myPath[0] != "-1")
                {
                    if (File.Exists(myPath[3]))
                    {
                        // The extension after the last dot is replaced. "D:\Movies\Film.mkv"
                        // becomes "D:\Movies\Film.srt".
                        string ExtSubPath = myPath[3].Substring(0, myPath[3].LastIndexOf(".")) + ".srt";
                        if (File.Exists(ExtSubPath))
                        {
                            // FILE_NAME stores the player-side form of the subtitle path, so it is
                            // mapped back and must come out non-empty.
                            string[] aryExtSubInfo = NMJCommon.WindowsToPCHPath(ExtSubPath, tbDBPath.Text);
                            if (aryExtSubInfo[0] != "-1")
                            {
                                if (aryExtSubInfo[3].Trim() != "")
                                { // Found an external sub, pass it back out

                                    // Only the first two letters of the UI language choose the
                                    // stored subtitle language name. The checks run in sequence,
                                    // and any code not listed keeps "English". For example,
                                    // "de-DE" gives "Deutsch" and "ar" gives "English".
                                    string sExtSubLanguage = "English";
                                    if (UILanguage.Substring(0, 2) == "fr")
                                        sExtSubLanguage = "Français";
                                    if (UILanguage.Substring(0, 2) == "nl")
                                        sExtSubLanguage = "Nederlands";
                                    if (UILanguage.Substring(0, 2) == "de")
                                        sExtSubLanguage = "Deutsch";
                                    if (UILanguage.Substring(0, 2) == "nl")
                                        sExtSubLanguage = "Nederlands";
                                    if (UILanguage.Substring(0, 2) == "es")
                                        sExtSubLanguage = "Español";
                                    if (UILanguage.Substring(0, 2) == "it")
                                        sExtSubLanguage = "Italiano";
                                    if (UILanguage.Substring(0, 2) == "cz")
                                        sExtSubLanguage = "Československý";
                                    if (UILanguage.Substring(0, 2) == "sv")
                                        sExtSubLanguage = "Svenska";
                                    if (UILanguage.Substring(0, 2) == "no")
                                        sExtSubLanguage = "Norsk";
                                    if (UILanguage.Substring(0, 2) == "da")
                                        sExtSubLanguage = "Dansk";
                                    if (UILanguage.Substring(0, 2) == "fi")
                                        sExtSubLanguage = "Suomalainen";
                                    if (UILanguage.Substring(0, 2) == "pl")
                                        sExtSubLanguage = "Polski";
                                    if (UILanguage.Substring(0, 2) == "hu")
                                        sExtSubLanguage = "Magyar";
                                    if (UILanguage.Substring(0, 2) == "el")
                                        sExtSubLanguage = "ελληνικά";
                                    if (UILanguage.Substring(0, 2) == "tr")
                                        sExtSubLanguage = "Türkçe";
                                    if (UILanguage.Substring(0, 2) == "ru")
                                        sExtSubLanguage = "русский язык";
                                    if (UILanguage.Substring(0, 2) == "he")
                                        sExtSubLanguage = "עברית";
                                    if (UILanguage.Substring(0, 2) == "tr")
                                        sExtSubLanguage = "Türkçe";
                                    if (UILanguage.Substring(0, 2) == "ja")
                                        sExtSubLanguage = "日本語 (にほんご)";
                                    if (UILanguage.Substring(0, 2) == "pt")
                                        sExtSubLanguage = "Português";
                                    if (UILanguage.Substring(0, 2) == "zh")
                                        sExtSubLanguage = "中文 (Zhōngwén)";
                                    if (UILanguage.Substring(0, 2) == "sl")
                                        sExtSubLanguage = "Slovenski";
                                    if (UILanguage.Substring(0, 2) == "hr")
                                        sExtSubLanguage = "Croatian";
                                    if (UILanguage.Substring(0, 2) == "ko")
                                        sExtSubLanguage = "한국어 (韓國語)";

                                    // SIZE comes from the .srt file's length in bytes, and
                                    // CREATE_TIME comes from NMJCommon.Now at the time of the
                                    // lookup.
                                    FileInfo fSub = new FileInfo(ExtSubPath);

                                    SubtitleSQL = "INSERT INTO VIDEO_SUBTITLES (VIDEOS_ID, FILE_NAME,LANGUAGE,SIZE,CREATE_TIME,TYPE) VALUES('" +
                                                    VideoID + "', '" +
                                                    NMJCommon.MakeFileSafe(aryExtSubInfo[3].Trim()) + "', '" +
                                                    sExtSubLanguage + "', '" +
                                                    fSub.Length + "', '" +
                                                    NMJCommon.Now() + "', 'EXTERNAL' )";
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                if (blDebug)
                {
                    MessageBox.Show("An error occurred adding external subtitles", strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return SubtitleSQL;
        }

        /// <summary>
        /// Adds a file chosen in a dialog to the show selected in the tree. It reads the file's
        /// media info, inserts the video, updates the show's 3D flag, runtime and item count, then
        /// reloads and selects the new video node. A path that cannot be mapped to a player path is
        /// rejected with a message.
        /// </summary>
        private void cmiAddFileToThisMovie_Click(object sender, EventArgs e)
        {
            ArrayList MediaInfos = new ArrayList();

            openFileDialog1.FileName = "";
            openFileDialog1.Filter = VideoFilesFilter;

            // The dialog opens in the current folder when one is known; a blank result leaves the
            // dialog's directory as it was.
            string sDef = GetCurrentFolder();
            if (sDef.Trim() != "")
            {
                openFileDialog1.InitialDirectory = sDef;
            }
            DialogResult MyDialogResult = openFileDialog1.ShowDialog();
            string CreateDate = NMJCommon.Now();
            if (MyDialogResult == DialogResult.OK)
            {
                // Forward slashes are turned into backslashes before mapping. Index 0 of "-1"
                // means the file is outside every known path.
                string[] myPath = NMJCommon.WindowsToPCHPath(openFileDialog1.FileName.Replace('/', '\\'), tbDBPath.Text);
                string SelectedFile = openFileDialog1.FileName;

                if (SelectedFile != "")
                {
                    if (myPath[0] != "-1")
                    {
                        MediaInfos = NMJCommon.GetMediaInfo(SelectedFile);

                        toolStripProgressBar1.Value = 0;
                        toolStripProgressBar1.Maximum = 100;

                        toolStripStatusLabel1.Text = strings.GettingMovieInfo + "...";
                        Application.DoEvents();
                        // The selected node's Name is used as the SHOWS ID, both for the link row
                        // and for the UPDATE below.
                        string NewID = InsertVideoFile(openFileDialog1.FileName, myPath, CreateDate, MediaInfos, treeView1.SelectedNode.Name, tscboLanguage.Text);

                        // THREE_D for the show comes from the chk3D checkbox, independently of the
                        // per-file detection in InsertVideoFile, and overwrites the show's
                        // previous value.
                        string s3D = "0";
                        if (chk3D.Checked)
                        {
                            s3D = "1";
                        }

                        // MediaInfos[6] was already cut to its whole part inside InsertVideoFile,
                        // because it is the same list object. So "5423.75" adds 5423 to RUNTIME,
                        // and TOTAL_ITEM grows by one.
                        NMJCommon.ExecuteSQL("UPDATE SHOWS SET THREE_D='" + s3D + "', RUNTIME=RUNTIME + '" + SqlSafe(MediaInfos[6]) + "', TOTAL_ITEM=TOTAL_ITEM + 1, UPDATE_STATE='6', TITLE_TYPE='6' WHERE SHOWS.ID='" + treeView1.SelectedNode.Name + "'", tbDBPath.Text);
                        LoadAll();
                        if (NewID != "")
                        {
                            // After LoadAll rebuilds the tree, the new video is found by ID as a
                            // level-1 node, and its parent show is expanded.
                            ExpandNode(NewID, 1, true);
                        }
                    }
                    else
                    {
                        MessageBox.Show(strings.InvalidMediaFilePath, strings.InvalidFilePath, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        #endregion

        #region Expand Selected Node

        /// <summary>
        /// Finds nodes by Name anywhere in the tree and selects the one at the requested level (0
        /// to 2), optionally expanding its root ancestor. If several nodes match at that level, the
        /// last one wins. If none match, the selection stays as it was. The SelectedNode field is
        /// always synced with the tree's selection at the end.
        /// </summary>
        private void ExpandNode(string NodeName, int level, bool Expand)
        {
            TreeNode[] FoundNodes;
            FoundNodes = treeView1.Nodes.Find(NodeName, true);

            foreach (TreeNode FoundNode in FoundNodes)
            {
                if (FoundNode.Level == 0 && level == 0)
                {
                    if (Expand)
                    {
                        FoundNode.Expand();
                    }
                    treeView1.SelectedNode = FoundNode;
                }
                if (FoundNode.Level == 1 && level == 1)
                {
                    if (Expand)
                    {
                        FoundNode.Parent.Expand();
                    }
                    treeView1.SelectedNode = FoundNode;

                }
                if (FoundNode.Level == 2 && level == 2)
                {
                    if (Expand)
                    {
                        FoundNode.Parent.Parent.Expand();
                    }
                    treeView1.SelectedNode = FoundNode;

                }
            }
            SelectedNode = treeView1.SelectedNode;
        }

        #endregion

        #region Clear Image Handler

        /// <summary>
        /// Clears one stored image after a Yes/No confirmation. section is either ALBUMPOSTER,
        /// ALBUMTHUMBNAIL or a VIDEO_POSTERS column name, and an empty section does nothing. On
        /// tabs 0 and 2 a selected child node is replaced by its parent, so a video's image request
        /// goes to its show's row.
        /// </summary>
        private void ClearVideoImage(string section)
        {
            string NodeName = treeView1.SelectedNode.Name;
            if (section != "")
            {
                if (tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 2) // Movies or Show
                {
                    if (treeView1.SelectedNode.Level > 0) // VideoID was selected not the show
                    {
                        NodeName = treeView1.SelectedNode.Parent.Name;
                    }
                }
                DialogResult rtn = MessageBox.Show(strings.ClearImageConfirm, strings.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (rtn == DialogResult.Yes)
                {
                    // Both album sections write to SONG_ALBUM_POSTERS. Only the exact
                    // "ALBUMPOSTER" clears POSTER; any other ALBUM value clears THUMBNAIL.
                    if (section.StartsWith("ALBUM"))
                    {
                        if (section == "ALBUMPOSTER")
                        {
                            NMJCommon.ExecuteSQL("UPDATE SONG_ALBUM_POSTERS SET POSTER='' WHERE ID='" + NodeName + "'", tbDBPath.Text);
                        }
                        else
                        {
                            NMJCommon.ExecuteSQL("UPDATE SONG_ALBUM_POSTERS SET THUMBNAIL='' WHERE ID='" + NodeName + "'", tbDBPath.Text);
                        }
                    }
                    else
                    {
                        // section is placed into the SQL as a column name, so it must be a
                        // VIDEO_POSTERS column such as WALLPAPER, POSTER or THUMBNAIL. This update
                        // uses the parent-adjusted NodeName.
                        NMJCommon.ExecuteSQL("UPDATE VIDEO_POSTERS SET " + section + "='' WHERE ID='" + NodeName + "'", tbDBPath.Text);
                    }

                    // The matching picture box and tooltip are blanked so the display agrees with
                    // the cleared column. A section not listed here changes the database but not
                    // the display.
                    switch (section)
                    {
                        case "WALLPAPER":
                            pbWallpaper.ImageLocation = null;
                            pbWallpaper.Image = null;
                            toolTip1.SetToolTip(pbWallpaper, strings.NoImage);
                            break;
                        case "POSTER":
                            pbPoster.ImageLocation = null;
                            pbPoster.Image = null;
                            toolTip1.SetToolTip(pbPoster, strings.NoImage);
                            break;
                        case "THUMBNAIL":
                            pbThumbnail.ImageLocation = null;
                            pbThumbnail.Image = null;
                            toolTip1.SetToolTip(pbThumbnail, strings.NoImage);
                            break;
                        case "ALBUMPOSTER":

                            pbAlbumPoster.ImageLocation = null;
                            pbAlbumPoster.Image = null;
                            toolTip1.SetToolTip(pbAlbumPoster, strings.NoImage);
                            break;
                        case "ALBUMTHUMBNAIL":
                            pbAlbumThumbnail.ImageLocation = null;
                            pbAlbumThumbnail.Image = null;
                            toolTip1.SetToolTip(pbAlbumThumbnail, strings.NoImage);
                            break;
                    }
                }
            }
        }
        #endregion

        #region Background Worker Scanner Code
        /// <summary>
        /// Adds new image files under the PHOTO scan paths, or only Params.SpecificFolder when set,
        /// grouping them into albums named after each file's parent folder. Progress messages use
        /// "status|detail|percent". The percent climbs from 0 to 40 through setup, then spreads the
        /// last 60 points over the files.
        /// </summary>
        private void bwPhotoScan(AddBackWorkParams Params)
        {

            ArrayList alErrors = new ArrayList();
            // The worker thread gets the UI culture so the localized strings used in progress and
            // result messages match the form's language.
            Thread.CurrentThread.CurrentUICulture = cultureManager1.UICulture;
            string sCreateDate = NMJCommon.Now();

            bwProgressBar.ReportProgress(0, strings.GettingPaths + "...|" + strings.ScanningSettings + "...|0");
            // Cancellation is checked between each phase. A cancel stops further work, but the
            // final report and any result list still follow.
            DataTable dtPaths = NMJCommon.ScannerGetPaths("PHOTO", tbDBPath.Text);

            if (!ProgressCancelled)
            {
                bwProgressBar.ReportProgress(0, strings.DeterminingNewFiles + "...|" + strings.ScanningSettings + "...|0");
                // Existing albums are loaded once into memory, and new ones are appended to this
                // table, so later photos from the same folder reuse the album instead of creating
                // it again.
                DataTable dtAlbumFiles = NMJCommon.GetTable("SELECT ID, TITLE FROM PHOTO_ALBUMS", tbDBPath.Text);
                if (!ProgressCancelled)
                {
                    bwProgressBar.ReportProgress(10, strings.ExtractingValidFiles + "...|" + strings.ScanningPaths + "...|10");
                    string FilesFilter = "Image Files (*.jpg,*.jpeg,*.bmp,*.png,*.gif)|*.jpg;*.jpeg;*.bmp;*.png;*.gif|";
                    ArrayList alMediaFiles = ScannerBaseScan(dtPaths, FilesFilter, tbDBPath.Text, "PHOTO", Params.SpecificFolder);

                    if (!ProgressCancelled)
                    {
                        bwProgressBar.ReportProgress(20, "|" + strings.AddingFiles + "...|20");
                        if (alMediaFiles.Count > 0)
                        {
                            bwProgressBar.ReportProgress(30, "|" + strings.BackingUpDB + "...|30");
                            sCreateDate = NMJCommon.MakeFileSafe(sCreateDate);
                            // The backup name joins the database path, ".Scan_" and the scan
                            // timestamp with colons turned into underscores, since Windows file
                            // names cannot contain colons.
                            BackupDB(tbDBPath.Text + ".Scan_" + sCreateDate.Replace(":", "_"));

                            bwProgressBar.ReportProgress(40, "|" + strings.AddingFiles + "...|40");
                            alMediaFiles.Sort();
                            // Each file moves progress by 60 / count points. With 120 files each
                            // adds 0.5, so after 60 files the reported percent is 40 + 30 = 70.
                            double IncBy = 60d / alMediaFiles.Count;
                            double Position = 0;
                            int iCount = 0;
                            foreach (string photo in alMediaFiles)
                            {
                                string NewID = "";
                                string sTitle = "";
                                if (!ProgressCancelled)
                                {
                                    // The path is split on backslashes, and the folder above the
                                    // file names the album. "D:\Photos\Holiday\img1.jpg" gives
                                    // "Holiday". A bare file name has no parent and is skipped.
                                    string[] sItems = photo.Split('\\');
                                    if (sItems.Length > 1)
                                    {
                                        // Get album title from the parent folder
                                        sTitle = NMJCommon.MakeSafe(sItems[sItems.Length - 2].ToString());
                                    }
                                    if (sTitle != "")
                                    {
                                        iCount++;
                                        //Determine if the album already exists in the DB
                                        DataRow[] row = dtAlbumFiles.Select("TITLE='" + NMJCommon.MakeSafe(sTitle) + "'");
                                        if (row.Length == 0) // no album with this title yet
                                        {
                                            // AddNewPhotoAlbum is given the photo path, and its
                                            // returned ID is cached with the title. An empty ID
                                            // means the photo is not added below.
                                            NewID = AddNewPhotoAlbum(photo);
                                            DataRow newRow = dtAlbumFiles.NewRow();
                                            newRow["ID"] = NewID;
                                            newRow["TITLE"] = NMJCommon.MakeSafe(sTitle);
                                            dtAlbumFiles.Rows.Add(newRow);
                                            alErrors.Add(strings.Added + " Album: " + sTitle);
                                        }
                                        else
                                        {
                                            NewID = row[0]["ID"].ToString();
                                        }
                                        //add photo
                                        if (NewID != "")
                                        {
                                            // A file that does not load as an image is skipped
                                            // without a message.
                                            Image myImage = NMJCommon.ImageFromFile(photo, false);
                                            if (myImage != null)
                                            {
                                                AddNewPhotos(myImage, photo, NewID);
                                                alErrors.Add(strings.Added + " Photo: " + photo);
                                            }
                                        }
                                    }
                                }
                                Position += IncBy;
                                bwProgressBar.ReportProgress(0, "|" + strings.AddingFiles + "...|" + Convert.ToInt16((40 + Position)).ToString());
                            }
                        }
                    }
                }
            }

            // alErrors holds one line per added album or photo, so it is shown as the scan result.
            // Interactive runs get a dialog, while scheduled runs pass it to DumpArrlist under a
            // timestamped name.
            if (alErrors.Count > 0)
            {
                if (!blScheduleRun)
                {
                    frmErrorList ErrorList = new frmErrorList
                    {
                        StartPosition = FormStartPosition.CenterParent,
                        Text = strings.EntriesAdded,
                        alErrors = alErrors,
                        sGroupBoxLabel = strings.ScanResults
                    };

                    ErrorList.ShowDialog();
                }
                else
                {
                    //Dump to PC
                    NMJCommon.DumpArrlist("ScanResults_" + sCreateDate.Replace(":", "_"), alErrors);
                }
            }
            bwProgressBar.ReportProgress(100, "|" + strings.AddingFiles + "...|100");
        }

        /// <summary>
        /// Adds audio files under the MUSIC scan paths, or Params.SpecificFolder, in album groups.
        /// Sorted files are walked in order, and consecutive files sharing the same media-info
        /// title (index 0) and artist (index 9) form one group. When the key changes, the pending
        /// group is attached to an existing album through AddTrack, or created through AddNewAlbum.
        /// Track statements are collected and run in one batch at the end.
        /// </summary>
        private void bwMusicScan(AddBackWorkParams Params)
        {
            ArrayList alErrors = new ArrayList();
            ArrayList alTracks = new ArrayList();
            Thread.CurrentThread.CurrentUICulture = cultureManager1.UICulture;
            string sCreateDate = NMJCommon.Now();

            bwProgressBar.ReportProgress(0, strings.GettingPaths + "...|" + strings.ScanningSettings + "...|0");
            DataTable dtPaths = NMJCommon.ScannerGetPaths("MUSIC", tbDBPath.Text);

            if (!ProgressCancelled)
            {
                bwProgressBar.ReportProgress(0, strings.DeterminingNewFiles + "...|" + strings.ScanningSettings + "...|0");
                // Each row pairs an album with one of its persons as ID, TITLE, NAME, which lets a
                // group be matched by title and artist together.
                DataTable dtAlbumFiles = NMJCommon.GetTable("SELECT SONG_ALBUMS.ID, SONG_ALBUMS.TITLE, SONG_PERSONS.NAME " + 
                                                            "FROM SONG_ALBUMS, SONG_PERSONS_SONG_ALBUMS, SONG_PERSONS " + 
                                                            "WHERE SONG_ALBUMS.ID=SONG_PERSONS_SONG_ALBUMS.ALBUMS_ID AND SONG_PERSONS_SONG_ALBUMS.PERSONS_ID=SONG_PERSONS.ID", tbDBPath.Text);
                if (!ProgressCancelled)
                {
                    bwProgressBar.ReportProgress(10, strings.ExtractingValidFiles + "...|" + strings.ScanningPaths + "...|10");
                    string FilesFilter = "Audio Files (*.mp3,*.flac,*.ogg,*.m4a,*.ape,*.dsf,*.dff)|*.mp3;*.flac;*.ogg;*.m4a;*.ape;*.dsf;*.dff|";
                    ArrayList alMediaFiles = ScannerBaseScan(dtPaths, FilesFilter, tbDBPath.Text, "MUSIC", Params.SpecificFolder);

                    if (!ProgressCancelled)
                    {
                        bwProgressBar.ReportProgress(20, "|" + strings.AddingFiles + "...|20");
                        if (alMediaFiles.Count > 0)
                        {
                            bwProgressBar.ReportProgress(30, "|" + strings.BackingUpDB + "...|30");
                            sCreateDate = NMJCommon.MakeFileSafe(sCreateDate);
                            BackupDB(tbDBPath.Text + ".Scan_" + sCreateDate.Replace(":", "_"));

                            bwProgressBar.ReportProgress(40, "|" + strings.AddingFiles + "...|40");
                            // Sorting by path keeps files from the same folder next to each other,
                            // which the grouping below needs to find consecutive tracks of one
                            // album.
                            alMediaFiles.Sort();
                            string sLastTitle = "";
                            string sLastArtist = "";
                            ArrayList alSongsInAlbum = new ArrayList();
                            int AtYet = 0;
                            foreach (string Song in alMediaFiles)
                            {
                                // A cancel stops the walk, but the group collected so far is still
                                // processed after the loop, and the track batch still runs.
                                if (ProgressCancelled)
                                    break;
                                AtYet++;

                                ArrayList alSongDetails = NMJCommon.GetAudioMediaInfo(Song);
                                // Files whose media info has no title at index 0 are skipped and
                                // stay out of every group.
                                if (alSongDetails.Count > 0 && alSongDetails[0].ToString().Trim() != "")
                                {
                                    string sTitle = NMJCommon.MakeSafe(alSongDetails[0].ToString());
                                    string sArtist = NMJCommon.MakeSafe(alSongDetails[9].ToString());

                                    // Trace for sorted files A1, A2, B1, where the first two
                                    // belong to album X and the last to album Y. A1 starts the
                                    // group with key X. A2 matches and joins it. B1 differs, so X
                                    // is flushed and the group restarts with B1. The last group is
                                    // handled after the loop.
                                    if (sTitle != sLastTitle || sArtist != sLastArtist)
                                    {
                                        if (alSongsInAlbum.Count > 0)
                                        {
                                            // Find album
                                            DataRow[] foundrows = dtAlbumFiles.Select("TITLE='" + sLastTitle + "' AND NAME='" + sLastArtist + "'");
                                            if (foundrows.Length > 0)
                                            {
                                                string[] aryTracks = (string[])alSongsInAlbum.ToArray(typeof(string));
                                                // For an album already in the database, AddTrack
                                                // returns the track list with statements for these
                                                // files added. They run only in the batch after the
                                                // loop.
                                                alTracks = AddTrack(alTracks, foundrows[0]["ID"].ToString(), aryTracks);
                                            }
                                            else
                                            {
                                                // The percent is 40 + 60 / count × files seen. For
                                                // example, the 50th of 200 files reports 55.
                                                bwProgressBar.ReportProgress(0, strings.AddingNewAlbum + "|" + sLastTitle + "...|" + (40 + 60 / ((double)alMediaFiles.Count) * (double)AtYet));
                                                // AddNewAlbum writes at once. Its returned ID is
                                                // cached under the previous title and artist so
                                                // later groups with the same key find it.
                                                string rtn = AddNewAlbum(alSongsInAlbum);
                                                alErrors.Add(strings.Added + " Album: " + sLastTitle);
                                                if (rtn.Trim() != "")
                                                {
                                                    DataRow newAlbumRow = dtAlbumFiles.NewRow();
                                                    newAlbumRow["ID"] = rtn;
                                                    newAlbumRow["TITLE"] = sLastTitle;
                                                    newAlbumRow["NAME"] = sLastArtist;
                                                    dtAlbumFiles.Rows.Add(newAlbumRow);
                                                }
                                            }
                                            alSongsInAlbum.Clear();
                                            alSongsInAlbum.Add(Song);
                                            alErrors.Add(strings.Added + ": " + alSongDetails[1].ToString());
                                            sLastTitle = sTitle;
                                            sLastArtist = sArtist;
                                            bwProgressBar.ReportProgress(0, strings.AddingFiles + "|" + Song + "...|" + (40 + 60 / ((double)alMediaFiles.Count) * (double)AtYet));
                                            // The current song has already started the new group,
                                            // so the shared add path below is skipped for it.
                                            continue;
                                        }
                                    }
                                    bwProgressBar.ReportProgress(0, strings.AddingFiles + "|" + Song + "...|" + (40 + 60 / ((double)alMediaFiles.Count) * (double)AtYet));
                                    alSongsInAlbum.Add(Song);
                                    alErrors.Add(strings.Added + ": " + alSongDetails[1].ToString());
                                    sLastTitle = sTitle;
                                    sLastArtist = sArtist;
                                }
                             }
                            // The final group never meets a key change inside the loop, so it is
                            // flushed here. Its key is re-read from its first file.
                            if (alSongsInAlbum.Count > 0)
                            {
                                // Need to process the last album found in the Songs!
                                ArrayList alSongDetails = NMJCommon.GetAudioMediaInfo(alSongsInAlbum[0].ToString());
                                string sTitle = NMJCommon.MakeSafe(alSongDetails[0].ToString());
                                string sArtist = NMJCommon.MakeSafe(alSongDetails[9].ToString());
                                // Find album
                                DataRow[] foundrows = dtAlbumFiles.Select("TITLE='" + sTitle + "' AND NAME='" + sArtist + "'");
                                if (foundrows.Length > 0)
                                {
                                    string[] aryTracks = (string[])alSongsInAlbum.ToArray(typeof(string));
                                    alTracks = AddTrack(alTracks, foundrows[0]["ID"].ToString(), aryTracks);
                                }
                                else
                                {
                                    AddNewAlbum(alSongsInAlbum);
                                    alErrors.Add(strings.Added + " Album: " + sTitle);
                                }
                            }
                            if (alTracks.Count > 0)
                            {
                                NMJCommon.ExecuteSQL(alTracks, tbDBPath.Text);
                            }
                            // Results are shown or dumped, and 100 percent reported, only when
                            // files were found. With no files this method sends no final report.
                            if (alErrors.Count > 0)
                            {
                                if (!blScheduleRun)
                                {
                                    frmErrorList ErrorList = new frmErrorList
                                    {
                                        StartPosition = FormStartPosition.CenterParent,
                                        Text = strings.EntriesAdded,
                                        alErrors = alErrors,
                                        sGroupBoxLabel = strings.ScanResults
                                    };

                                    ErrorList.ShowDialog();
                                }
                                else
                                {
                                    //Dump to PC
                                    NMJCommon.DumpArrlist("ScanResults_" + sCreateDate.Replace(":", "_"), alErrors);
                                }
                            }
                            bwProgressBar.ReportProgress(100, "|" + strings.AddingFiles + "...|100");
                        }
                    }
                }
            }
        }

        #endregion
    }
}
