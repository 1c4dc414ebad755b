/*
 * Handles the movie and TV parts of the main form. It adds a movie file as a new show with its
 * video, poster, synopsis and title-index entries, repoints or reorders a movie's files, and
 * builds the SQL that removes movies or episodes whose paths have gone. It also deletes media
 * files on disk, changes play counts, and moves episodes or seasons into new seasons or series.
 * Every database call goes to the file named in tbDBPath.Text. Edits to the selected row are
 * copied into drSavedRow and the cached dtTitles table, so the view stays in step without a full
 * reload. Most methods collect statements in an ArrayList and run them as one batch;
 * RemoveMovieByPath, RemoveTVBYPath and MarkSeasonAsWatched only add to the list and leave running
 * it to the caller.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        #region Adding and changing movie files

        /// <summary>
        /// Adds a movie file as a new SHOWS entry with its video, then, when LookupOnline is set,
        /// fills its details and images from the movie site. Prompts are only shown when
        /// AllowPrompts is set, since the scanner runs it unattended. Returns the new SHOWS ID.
        /// </summary>
        private string AddNewMovie(string FilePath, bool LookupOnline, bool AllowPrompts, string Language)
        {
            // Taken once and used both as CREATE_TIME and, at the SELECT below, as the key that
            // finds the new row's ID, so both must use this same value.
            string sCreateTime = NMJCommon.Now();
            string[] saPathDets = NMJCommon.WindowsToPCHPath(FilePath, tbDBPath.Text);
            // Element 0 of the mapped path is "-1" when the file is under no known scan folder.
            // Element 0 otherwise serves as the scan-folder ID, and element 3 is the player-side
            // path stored in VIDEOS.
            if (saPathDets[0] == "-1")
            {
                // No message box is shown unless prompts are allowed, so unattended scans do not
                // stop here; either way the caller gets "" instead of an ID.
                if (AllowPrompts)
                {
                    MessageBox.Show(strings.InvalidMediaFilePath, strings.InvalidFilePath, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                return "";
            }

            //A disc structure is named by its folder, a file by its name
            string sTitle = FilePath;
            // Matching is on an upper-cased copy, so "\bdmv\" counts too. Example:
            // "D:\Films\Heat\BDMV\STREAM\00001.m2ts" is cut to "D:\Films\Heat", and the
            // last-backslash step below leaves "Heat"; "D:\Films\Heat.mkv" loses ".mkv" and also
            // becomes "Heat".
            if (sTitle.ToUpper().Contains("\\BDMV\\"))
            {
                sTitle = sTitle.Substring(0, sTitle.ToUpper().IndexOf("\\BDMV\\"));
            }
            else if (sTitle.ToUpper().Contains("\\VIDEO_TS\\"))
            {
                sTitle = sTitle.Substring(0, sTitle.ToUpper().IndexOf("\\VIDEO_TS\\"));
            }
            else if (sTitle.Contains("."))
            {
                sTitle = sTitle.Substring(0, sTitle.LastIndexOf("."));
            }
            sTitle = sTitle.Substring(sTitle.LastIndexOf("\\") + 1);
            if (miMakeTitlesAllCapitals.Checked)
            {
                sTitle = sTitle.ToUpper();
            }

            // Entry 6 of the media-info list is read as the runtime. It falls back to "0" when the
            // list is shorter, and a fraction is cut off, so "5400.25" is stored as "5400".
            ArrayList aMI = NMJCommon.GetMediaInfo(FilePath);
            string sRuntime = aMI.Count > 6 ? aMI[6].ToString() : "0";
            if (sRuntime.Contains(".")) { sRuntime = sRuntime.Substring(0, sRuntime.IndexOf(".")); }
            if (sRuntime == "") { sRuntime = "0"; }

            // The new show starts with one item, and TITLE_TYPE '1' is what the ID lookup below
            // and IndexTitle use for it. If the insert fails, nothing else is written and "" is
            // returned.
            if (!NMJCommon.ExecuteSQL("INSERT INTO SHOWS (TITLE, SEARCH_TITLE, TOTAL_ITEM, RUNTIME, CREATE_TIME, UPDATE_STATE, TITLE_TYPE, RELEASE_DATE) VALUES(@p0, @p1, '1', @p2, @p3, '6', '1', '9998-12-31')",
                tbDBPath.Text, NMJCommon.MakeSafe(sTitle), NMJCommon.ProcessArticle(NMJCommon.MakeSafe(sTitle)), sRuntime, sCreateTime))
            {
                return "";
            }
            // The insert does not hand back its ID, so it is read back by create time and type. If
            // several rows share the timestamp, ORDER BY ID DESC takes the highest.
            string sShowID = NMJCommon.GetDBObject("SELECT ID FROM SHOWS WHERE CREATE_TIME=@p0 AND TITLE_TYPE='1' ORDER BY ID DESC", tbDBPath.Text, sCreateTime).ToString();
            ArrayList alSQL = new ArrayList();
            // The poster and synopsis rows are keyed by the show ID. INSERT OR REPLACE keeps a
            // rerun from making duplicates. The batch result is not checked.
            alSQL.Add(NMJCommon.SQL("INSERT OR REPLACE INTO VIDEO_POSTERS (ID, CREATE_TIME) VALUES(@p0, @p1)", sShowID, sCreateTime));
            alSQL.Add(NMJCommon.SQL("INSERT OR REPLACE INTO SYNOPSISES (ID, SUMMARY) VALUES(@p0, '')", sShowID));
            NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
            // Runs only after the show row exists, so the video can be tied to sShowID.
            InsertVideoFile(FilePath, saPathDets, sCreateTime, aMI, sShowID, Language);
            NMJCommon.IndexTitle(sShowID, NMJCommon.MakeSafe(NMJCommon.ProcessArticle(sTitle)), "1", tbDBPath.Text);

            if (LookupOnline)
            {
                // An empty language falls back to "en-GB". The last argument is true when prompts
                // are off, so the online lookup runs without asking.
                UpdateTMDBInfo(sShowID, sTitle, "", "", Language == "" ? "en-GB" : Language, tsmUseIMDBRating.Checked, tsmRoundUpIMDB.Checked,
                    saPathDets[3], "1", Convert.ToInt32(miMaxCast.Text), !AllowPrompts);
            }
            // Tells the caller which node to reopen once the tree is reloaded;
            // tsbAddNewMovie_Click reads these after the job finishes.
            ExpandNodeID = sShowID;
            iNodelevel = 0;
            return sShowID;
        }

        /// <summary>
        /// Runs the add as an "ADDMOVIE" job on the background worker instead of calling
        /// AddNewMovie directly.
        /// </summary>
        private void tsbAddNewMovie_Click(object sender, EventArgs e)
        {
            if (tbDBPath.Text == "")
            {
                MessageBox.Show(strings.NoDBSelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            openFileDialog1.Multiselect = false;
            openFileDialog1.Filter = VideoFilesFilter;
            openFileDialog1.FileName = "";
            string strCurrentFolder = GetCurrentFolder();
            if (strCurrentFolder.Trim() != "")
            {
                openFileDialog1.InitialDirectory = strCurrentFolder;
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                AddBackWorkParams abwParams = new AddBackWorkParams();
                abwParams.RunType = "ADDMOVIE";
                // For this run type the SeriesID field carries the scan-prompt setting as text,
                // not a series ID.
                abwParams.SeriesID = AllowScanPrompts.ToString();
                // Forward slashes become backslashes so that AddNewMovie's "\BDMV\", "\VIDEO_TS\"
                // and last-backslash searches find the parts they need.
                abwParams.FilePaths = new string[] { openFileDialog1.FileName.Replace('/', '\\') };
                abwParams.Language = tscboLanguage.Text;
                QueryLanguage = tscboLanguage.Text;
                // RunBackWork shows a modal dialog, so the reload and node expansion below run
                // only after that dialog closes.
                RunBackWork(abwParams);
                LoadAll();
                if (ExpandNodeID != "")
                {
                    ExpandNode(ExpandNodeID, iNodelevel, true);
                }
            }
        }

        /// <summary>Runs one job on the background worker behind the progress dialog.</summary>
        private void RunBackWork(AddBackWorkParams abwParams)
        {
            // A fresh progress form and worker are made for every job, so handlers from an earlier
            // run are never attached twice.
            frmThreadProgress = new frmProgress();
            bwProgressBar = new BackgroundWorker();
            bwProgressBar.WorkerReportsProgress = true;
            bwProgressBar.DoWork += new DoWorkEventHandler(bwProgressBar_DoWork);
            bwProgressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwProgressBar_RunWorkerCompleted);
            bwProgressBar.ProgressChanged += new ProgressChangedEventHandler(bwProgressBar_ProgressChanged);
            // The worker is started before ShowDialog, because ShowDialog blocks this method until
            // the dialog is closed.
            bwProgressBar.RunWorkerAsync(abwParams);
            frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
            frmThreadProgress.ShowDialog();
        }

        private void btTMDB_Click(object sender, EventArgs e)
        {
            // The online lookup needs at least one of: a content ID, an IMDB ID, or a selected
            // node with a title.
            if (tbShowContentID.Text == "" && tbShowIMDBID.Text == "" && (treeView1.SelectedNode == null || treeView1.SelectedNode.Text == ""))
            {
                MessageBox.Show(strings.NoTitleOrID, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            tsbTMDB_Click(sender, e);
        }

        /// <summary>Points the selected video record at another media file and refreshes its media information.</summary>
        private void ChangeVideoFile()
        {
            // Only the first two tabs hold video records, and drSavedRow must hold the loaded
            // record, since its video ID is read from it below.
            if (treeView1.SelectedNode == null || drSavedRow == null || (tabControl1.SelectedIndex != 0 && tabControl1.SelectedIndex != 1))
            {
                MessageBox.Show(strings.SelectANode, strings.NoNodeSelected, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            openFileDialog1.Multiselect = false;
            openFileDialog1.Filter = VideoFilesFilter;
            openFileDialog1.FileName = "";
            string strCurrentFolder = GetCurrentFolder();
            if (strCurrentFolder.Trim() != "")
            {
                openFileDialog1.InitialDirectory = strCurrentFolder;
            }
            if (openFileDialog1.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            string sNewFile = openFileDialog1.FileName.Replace('/', '\\');
            string[] saPathDets = NMJCommon.WindowsToPCHPath(sNewFile, tbDBPath.Text);
            if (saPathDets[0] == "-1")
            {
                MessageBox.Show(strings.InvalidMediaFilePath, strings.InvalidFilePath, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A path may belong to only one VIDEOS row, so a file that is already in the database
            // is refused.
            object oExisting = NMJCommon.GetDBObject("SELECT ID FROM VIDEOS WHERE PATH=@p0", tbDBPath.Text, saPathDets[3]);
            if (oExisting != null && oExisting.ToString() != "")
            {
                MessageBox.Show(strings.WarningMediaExists, strings.MediaFileExists, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // Column 26 of the saved row holds the video ID and column 27 its path. Updating
            // column 27 after a successful write keeps the cached row in step with the database.
            string sVideoID = drSavedRow[26].ToString();
            if (NMJCommon.ExecuteSQL("UPDATE VIDEOS SET PATH=@p0, SCAN_DIRS_ID=@p1 WHERE ID=@p2", tbDBPath.Text, saPathDets[3], saPathDets[0], sVideoID))
            {
                drSavedRow[27] = saPathDets[3];
                // Only on the movie tab are level-1 nodes file nodes whose text is the path, so
                // only those are renamed.
                if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 1)
                {
                    treeView1.SelectedNode.Text = saPathDets[3];
                }
                MediaInfoUpdate();
            }
        }

        private void cmiChangeVideoFile_Click(object sender, EventArgs e)
        {
            ChangeVideoFile();
        }

        /// <summary>Moves the selected file of a movie one place up or down among the movie's files.</summary>
        private void MoveMovieFile(int Offset)
        {
            // Only file nodes (level 1, under their movie) can be moved, and a move past either
            // end of the list does nothing.
            TreeNode tnFile = treeView1.SelectedNode;
            if (tnFile == null || tnFile.Level != 1)
            {
                return;
            }
            int iOther = tnFile.Index + Offset;
            if (iOther < 0 || iOther >= tnFile.Parent.Nodes.Count)
            {
                return;
            }
            //The files of a movie come in the order of their SHOWS_VIDEOS rows, so the two rows swap videos
            string sShowID = tnFile.Parent.Name, sVideoID = tnFile.Name, sOtherID = tnFile.Parent.Nodes[iOther].Name;
            ArrayList alSQL = new ArrayList();
            // The temporary '-1' is needed because otherwise both rows would hold the same video
            // after the second step and could not be told apart. Example: rows (10,A),(10,B) with
            // B moved up become (10,-1),(10,B) and then (10,-1) turns into (10,A), so B now comes
            // first.
            alSQL.Add(NMJCommon.SQL("UPDATE SHOWS_VIDEOS SET VIDEOS_ID='-1' WHERE SHOWS_ID=@p0 AND VIDEOS_ID=@p1", sShowID, sVideoID));
            alSQL.Add(NMJCommon.SQL("UPDATE SHOWS_VIDEOS SET VIDEOS_ID=@p1 WHERE SHOWS_ID=@p0 AND VIDEOS_ID=@p2", sShowID, sVideoID, sOtherID));
            alSQL.Add(NMJCommon.SQL("UPDATE SHOWS_VIDEOS SET VIDEOS_ID=@p1 WHERE SHOWS_ID=@p0 AND VIDEOS_ID='-1'", sShowID, sOtherID));
            if (NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text))
            {
                // The flag is held true while the node is out of the tree and is cleared before
                // the node is reselected.
                blNodeMoving = true;
                TreeNode tnParent = tnFile.Parent;
                int iIndex = tnFile.Index;
                tnFile.Remove();
                // The index is reused after the removal: in [a,b,c,d], moving c down removes it
                // and inserts it at 3, giving [a,b,d,c]; moving it up inserts it at 1, giving
                // [a,c,b,d].
                tnParent.Nodes.Insert(iIndex + Offset, tnFile);
                blNodeMoving = false;
                treeView1.SelectedNode = tnFile;
            }
        }

        private void miMoveMovieFileUp_Click(object sender, EventArgs e)
        {
            MoveMovieFile(-1);
        }

        private void miMoveMovieFileDown_Click(object sender, EventArgs e)
        {
            MoveMovieFile(1);
        }

        private void miMoveToNewMovieEntry_Click(object sender, EventArgs e)
        {
            cmiMoveToNewMovieEntry_Click(sender, e);
        }

        private void miMoveToNewTVShow_Click(object sender, EventArgs e)
        {
            // The move to TV needs a Yes first; the movie-entry move above asks nothing.
            if (MessageBox.Show(strings.SureMoveToTV, strings.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                cmiMoveToNewTVShow_Click(sender, e);
            }
        }

        /// <summary>The SQL that removes the movies of the removed paths: a show goes with its last video.</summary>
        private ArrayList RemoveMovieByPath(DataTable dtMoviesToDelete, ArrayList alSQL)
        {
            // Covers every row that is not an episode (type 3); the table must have SHOWID,
            // VIDEOID and TITLE_TYPE columns.
            foreach (DataRow dr in dtMoviesToDelete.Select("TITLE_TYPE<>'3'"))
            {
                ArrayList alVideos = new ArrayList();
                alVideos.Add(dr["VIDEOID"].ToString());
                // The counts are read before the batch runs, so no pending deletes are included.
                // Example: a show with 3 videos and 2 of them removed gives 3 > 2, so only the
                // videos go and TOTAL_ITEM drops from 3 to 1. With all 3 removed, 3 <= 3, and the
                // show is passed on and removed too.
                object oOthers = NMJCommon.GetDBObject("SELECT COUNT(*) FROM SHOWS_VIDEOS WHERE SHOWS_ID=@p0", tbDBPath.Text, dr["SHOWID"].ToString());
                int iRemoved = dtMoviesToDelete.Select("SHOWID='" + dr["SHOWID"].ToString() + "'").Length;
                bool blLastVideo = Convert.ToInt32(oOthers) <= iRemoved;
                alSQL = DeleteFullMovie(blLastVideo ? dr["SHOWID"].ToString() : "", alVideos, alSQL);
                if (!blLastVideo)
                {
                    alSQL.Add(NMJCommon.SQL("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM - 1 WHERE ID=@p0", dr["SHOWID"].ToString()));
                }
            }
            return alSQL;
        }

        /// <summary>The SQL that removes the episodes of the removed paths, with seasons and series left empty.</summary>
        private ArrayList RemoveTVBYPath(DataTable dtMoviesToDelete, ArrayList alSQL)
        {
            // Counts how many removed episodes fall in each season and series so they can be
            // compared with the stored totals afterwards.
            Hashtable htSeasons = new Hashtable(), htSeries = new Hashtable();
            foreach (DataRow dr in dtMoviesToDelete.Select("TITLE_TYPE='3'"))
            {
                alSQL = DeleteEpisode(alSQL, dr["SHOWID"].ToString(), dr["VIDEOID"].ToString());
                DataTable dtEpisode = NMJCommon.GetTable("SELECT SERIES_ID, SEASON_ID FROM EPISODES WHERE EPISODE_ID=@p0", tbDBPath.Text, dr["SHOWID"].ToString());
                // An episode with no EPISODES row is still deleted but is neither counted nor
                // taken off any total.
                if (dtEpisode.Rows.Count > 0)
                {
                    string sSeason = dtEpisode.Rows[0]["SEASON_ID"].ToString(), sSeries = dtEpisode.Rows[0]["SERIES_ID"].ToString();
                    htSeasons[sSeason] = (htSeasons.ContainsKey(sSeason) ? (int)htSeasons[sSeason] : 0) + 1;
                    htSeries[sSeries] = (htSeries.ContainsKey(sSeries) ? (int)htSeries[sSeries] : 0) + 1;
                    // Each removed episode lowers the item count of both its season and its
                    // series.
                    alSQL.Add(NMJCommon.SQL("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM - 1 WHERE ID=@p0 OR ID=@p1", sSeason, sSeries));
                }
            }
            foreach (DictionaryEntry de in htSeasons)
            {
                // The database still holds all the episodes, since the batch has not run. When the
                // removed count reaches the stored count (for example 4 of 4), the season is
                // removed as well; series are checked the same way below.
                if (Convert.ToInt32(NMJCommon.GetDBObject("SELECT COUNT(*) FROM EPISODES WHERE SEASON_ID=@p0", tbDBPath.Text, de.Key.ToString())) <= (int)de.Value)
                {
                    alSQL = DeleteSeason(alSQL, de.Key.ToString());
                }
            }
            foreach (DictionaryEntry de in htSeries)
            {
                if (Convert.ToInt32(NMJCommon.GetDBObject("SELECT COUNT(*) FROM EPISODES WHERE SERIES_ID=@p0", tbDBPath.Text, de.Key.ToString())) <= (int)de.Value)
                {
                    alSQL = DeleteSeries(alSQL, de.Key.ToString());
                }
            }
            return alSQL;
        }
        #endregion

        #region Deleting media files

        /// <summary>With the "delete media files" setting on, asks whether the media files go too.</summary>
        private bool CheckMediaDelete()
        {
            // With the setting off, the user is not asked and the answer is false.
            if (!miDeleteMediaFiles.Checked)
            {
                return false;
            }
            return MessageBox.Show(strings.DeleteMediaMessage, strings.ConfirmMediaDelete, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
        }

        /// <summary>Deletes the media file (or disc folder) behind a player path.</summary>
        private void DeleteMediaFile(string PCHPath)
        {
            // When the player path cannot be mapped ("-1"), the path is used as given.
            string[] sPath = NMJCommon.PCHToWindowsPath(PCHPath, tbDBPath.Text);
            string sWinPath = NMJCommon.MakeUnsafe(sPath[0] != "-1" ? sPath[3] : PCHPath);
            try
            {
                // A file is tried first, then a folder, which is deleted with everything in it (as
                // for disc structures). A missing path or a failed delete only shows a message and
                // never throws, so the caller goes on with its database changes.
                if (File.Exists(sWinPath))
                {
                    File.Delete(sWinPath);
                }
                else if (Directory.Exists(sWinPath))
                {
                    Directory.Delete(sWinPath, true);
                }
                else
                {
                    MessageBox.Show(strings.FileNotFound + ": " + sWinPath, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region Watched and play counts

        /// <summary>Counts one more play of the selected movie file and dates its last play.</summary>
        private void VideoWatched()
        {
            // Works only on a file node; its name is the video ID and its parent's name is the
            // show ID.
            if (treeView1.SelectedNode == null || treeView1.SelectedNode.Level != 1)
            {
                return;
            }
            string sVideoID = treeView1.SelectedNode.Name;
            ArrayList alSQL = new ArrayList();
            alSQL.Add(NMJCommon.SQL("UPDATE VIDEOS SET PLAY_COUNT=PLAY_COUNT + 1 WHERE ID=@p0", sVideoID));
            alSQL.Add(NMJCommon.SQL("UPDATE SHOWS SET LAST_PLAY=@p0 WHERE ID=@p1", NMJCommon.Now(), treeView1.SelectedNode.Parent.Name));
            if (NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text))
            {
                // Cached rows are matched on ID1, the video ID, so the loaded table shows the new
                // count without a reload.
                foreach (DataRow dr in dtTitles.Select("ID1='" + sVideoID + "'"))
                {
                    dr["PLAY_COUNT"] = (Convert.ToInt32(dr["PLAY_COUNT"]) + 1).ToString();
                }
                // The leading "0" copes with an empty box: "" gives "0", then 0, then 1; "5" gives
                // "05", then 5, then 6.
                tbMovieVideoPlayCount.Text = Convert.ToString(Convert.ToInt32("0" + tbMovieVideoPlayCount.Text) + 1);
                // Gray marks a watched file in the tree; resetting the count puts back the default
                // colour.
                treeView1.SelectedNode.ForeColor = System.Drawing.Color.Gray;
            }
        }

        private void ResetMovieVideoPlayCount()
        {
            if (treeView1.SelectedNode == null || treeView1.SelectedNode.Level != 1)
            {
                return;
            }
            string sVideoID = treeView1.SelectedNode.Name;
            // The view is updated only when the write succeeds, as in VideoWatched.
            if (NMJCommon.ExecuteSQL("UPDATE VIDEOS SET PLAY_COUNT=0 WHERE ID=@p0", tbDBPath.Text, sVideoID))
            {
                foreach (DataRow dr in dtTitles.Select("ID1='" + sVideoID + "'"))
                {
                    dr["PLAY_COUNT"] = "0";
                }
                tbMovieVideoPlayCount.Text = "0";
                treeView1.SelectedNode.ForeColor = Control.DefaultForeColor;
            }
        }

        private void cmiMovieVideoWatched_Click(object sender, EventArgs e)
        {
            VideoWatched();
        }

        private void cmiResetMovieVideoPlayCount_Click(object sender, EventArgs e)
        {
            ResetMovieVideoPlayCount();
        }

        /// <summary>
        /// Adds to SQLCol the SQL that marks every episode of a season node watched (one more play,
        /// dated now) or unwatched (play count back to 0), and colours the episode nodes to match.
        /// </summary>
        private ArrayList MarkSeasonAsWatched(TreeNode SeasonNode, ArrayList SQLCol, bool Watched)
        {
            // One timestamp is shared by every episode in the season. Each episode node's name is
            // its show ID, so its videos are found through SHOWS_VIDEOS.
            string sNow = NMJCommon.Now();
            foreach (TreeNode tnEpisode in SeasonNode.Nodes)
            {
                if (Watched)
                {
                    SQLCol.Add(NMJCommon.SQL("UPDATE VIDEOS SET PLAY_COUNT=PLAY_COUNT + 1 WHERE ID IN (SELECT VIDEOS_ID FROM SHOWS_VIDEOS WHERE SHOWS_ID=@p0)", tnEpisode.Name));
                    SQLCol.Add(NMJCommon.SQL("UPDATE SHOWS SET LAST_PLAY=@p0 WHERE ID=@p1", sNow, tnEpisode.Name));
                }
                else
                {
                    // Unwatching sets the count to 0 and leaves LAST_PLAY as it is.
                    SQLCol.Add(NMJCommon.SQL("UPDATE VIDEOS SET PLAY_COUNT=0 WHERE ID IN (SELECT VIDEOS_ID FROM SHOWS_VIDEOS WHERE SHOWS_ID=@p0)", tnEpisode.Name));
                }
                // Cached episode rows are matched on ID, not ID1, because these nodes carry show
                // IDs rather than video IDs.
                foreach (DataRow dr in dtTitles.Select("ID='" + tnEpisode.Name + "'"))
                {
                    dr["PLAY_COUNT"] = Watched ? (Convert.ToInt32(dr["PLAY_COUNT"]) + 1).ToString() : "0";
                }
                tnEpisode.ForeColor = Watched ? System.Drawing.Color.Gray : Control.DefaultForeColor;
            }
            return SQLCol;
        }

        private void cmiMarkSeasonAsWatched_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 1)
            {
                // The batch runs only if statements were added. Its result is not checked, and the
                // season is coloured either way.
                ArrayList SQLCol = MarkSeasonAsWatched(treeView1.SelectedNode, new ArrayList(), true);
                if (SQLCol.Count > 0)
                {
                    NMJCommon.ExecuteSQL(SQLCol, tbDBPath.Text);
                }
                treeView1.SelectedNode.ForeColor = System.Drawing.Color.Gray;
            }
        }

        private void cmiMarkSeriesAsWatched_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 0)
            {
                // Statements from every season go into one list, so the whole series is written in
                // one batch.
                ArrayList SQLCol = new ArrayList();
                foreach (TreeNode tnSeason in treeView1.SelectedNode.Nodes)
                {
                    SQLCol = MarkSeasonAsWatched(tnSeason, SQLCol, true);
                    tnSeason.ForeColor = System.Drawing.Color.Gray;
                }
                if (SQLCol.Count > 0)
                {
                    NMJCommon.ExecuteSQL(SQLCol, tbDBPath.Text);
                }
                treeView1.SelectedNode.ForeColor = System.Drawing.Color.Gray;
            }
        }

        /// <summary>Marks every video of the movie and TV tabs watched, or none of them.</summary>
        private void MarkAllWatched(bool Watched)
        {
            if (tbDBPath.Text == "")
            {
                return;
            }
            if (Watched)
            {
                // Marking watched only raises unplayed videos (0 or NULL) to 1 and keeps higher
                // counts. Unmarking sets every count to 0. Both apply to every row in VIDEOS.
                NMJCommon.ExecuteSQL("UPDATE VIDEOS SET PLAY_COUNT=1 WHERE PLAY_COUNT=0 OR PLAY_COUNT IS NULL", tbDBPath.Text);
            }
            else
            {
                NMJCommon.ExecuteSQL("UPDATE VIDEOS SET PLAY_COUNT=0", tbDBPath.Text);
            }
            // The whole tree is rebuilt here because no cached row is updated.
            RefreshTreeView();
        }

        private void miMarkAllWatched_Click(object sender, EventArgs e)
        {
            MarkAllWatched(true);
        }

        private void miUnmarkAllWatched_Click(object sender, EventArgs e)
        {
            MarkAllWatched(false);
        }
        #endregion

        #region TV seasons and series

        /// <summary>Sets the runtime of a series and of a season to the sum of their episodes' runtimes.</summary>
        private void SetTVTotalTime(string SeriesID, string SeasonID)
        {
            ArrayList alSQL = new ArrayList();
            // {0} is filled with a fixed column name and only the ID is a parameter. IFNULL makes
            // a season or series with no episodes get 0 instead of NULL.
            string sSum = "(SELECT IFNULL(SUM(SHOWS.RUNTIME), 0) FROM SHOWS INNER JOIN EPISODES ON SHOWS.ID = EPISODES.EPISODE_ID WHERE EPISODES.{0}=@p0)";
            // An empty ID skips that update, so callers can total just one of the two.
            if (SeriesID != "")
            {
                alSQL.Add(NMJCommon.SQL("UPDATE SHOWS SET RUNTIME=" + string.Format(sSum, "SERIES_ID") + " WHERE ID=@p0", SeriesID));
            }
            if (SeasonID != "")
            {
                alSQL.Add(NMJCommon.SQL("UPDATE SHOWS SET RUNTIME=" + string.Format(sSum, "SEASON_ID") + " WHERE ID=@p0", SeasonID));
            }
            if (alSQL.Count > 0)
            {
                NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
            }
        }

        private void miChangeSeasonNumber_Click(object sender, EventArgs e)
        {
            // The season-number change needs the TV tab and a season node (level 1).
            if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 1)
            {
                cmiChangeSeasonNumber_Click(sender, e);
            }
            else
            {
                MessageBox.Show(strings.SelectANode, strings.NoNodeSelected, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void miUpdateInfoFromTheTVDB_Click(object sender, EventArgs e)
        {
            tsbQueryTVDB_Click(sender, e);
        }

        /// <summary>
        /// Makes a season of the given number in the series SeriesID, or, when SeriesID is "", in a new
        /// series named SeriesTitle, and returns the series' and the season's IDs.
        /// </summary>
        private string[] CreateSeriesAndSeason(string SeriesTitle, string SeasonNo, string SeriesID)
        {
            string sCreateTime = NMJCommon.Now();
            // Example: series "Lost", season wording "Season" and number "2" give "Lost Season 2".
            string sSeasonTitle = SeriesTitle + " " + tsmSeasonWording.Text + " " + SeasonNo;
            bool blNewSeries = SeriesID == "";
            ArrayList alSQL = new ArrayList();
            if (blNewSeries)
            {
                // A new series is inserted with TITLE_TYPE '2' and the season with '5'. Both start
                // with zero items and zero runtime; the caller fills these in later.
                alSQL.Add(NMJCommon.SQL("INSERT INTO SHOWS (TITLE, SEARCH_TITLE, TOTAL_ITEM, RUNTIME, CREATE_TIME, UPDATE_STATE, TITLE_TYPE, RELEASE_DATE) VALUES(@p0, @p1, '0', '0', @p2, '6', '2', '9998-12-31')",
                    NMJCommon.MakeSafe(SeriesTitle), NMJCommon.ProcessArticle(NMJCommon.MakeSafe(SeriesTitle)), sCreateTime));
            }
            alSQL.Add(NMJCommon.SQL("INSERT INTO SHOWS (TITLE, SEARCH_TITLE, TOTAL_ITEM, RUNTIME, CREATE_TIME, UPDATE_STATE, TITLE_TYPE, RELEASE_DATE) VALUES(@p0, @p1, '0', '0', @p2, '6', '5', '9998-12-31')",
                NMJCommon.MakeSafe(sSeasonTitle), NMJCommon.ProcessArticle(NMJCommon.MakeSafe(sSeasonTitle)), sCreateTime));
            if (!NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text))
            {
                // Null tells MoveEpisodes to stop before it changes any episode.
                return null;
            }
            // Both rows share sCreateTime, so each ID is read back by its type, taking the highest
            // ID on a tie.
            string sSeasonID = NMJCommon.GetDBObject("SELECT ID FROM SHOWS WHERE CREATE_TIME=@p0 AND TITLE_TYPE='5' ORDER BY ID DESC", tbDBPath.Text, sCreateTime).ToString();
            if (blNewSeries)
            {
                SeriesID = NMJCommon.GetDBObject("SELECT ID FROM SHOWS WHERE CREATE_TIME=@p0 AND TITLE_TYPE='2' ORDER BY ID DESC", tbDBPath.Text, sCreateTime).ToString();
            }
            alSQL.Clear();
            // Poster and synopsis rows go only to newly made rows; an existing series already has
            // its own.
            foreach (string sID in blNewSeries ? new string[] { sSeasonID, SeriesID } : new string[] { sSeasonID })
            {
                alSQL.Add(NMJCommon.SQL("INSERT OR REPLACE INTO SYNOPSISES (ID, SUMMARY) VALUES(@p0, '')", sID));
                alSQL.Add(NMJCommon.SQL("INSERT OR REPLACE INTO VIDEO_POSTERS (ID, CREATE_TIME) VALUES(@p0, @p1)", sID, sCreateTime));
            }
            NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
            NMJCommon.IndexTitle(sSeasonID, NMJCommon.MakeSafe(NMJCommon.ProcessArticle(sSeasonTitle)), "5", tbDBPath.Text);
            if (blNewSeries)
            {
                NMJCommon.IndexTitle(SeriesID, NMJCommon.MakeSafe(NMJCommon.ProcessArticle(SeriesTitle)), "2", tbDBPath.Text);
            }
            return new string[] { SeriesID, sSeasonID };
        }

        /// <summary>
        /// Moves the given episodes to a new season, in a new series when NewSeries is set, else in
        /// the episodes' own series, and updates the counts and runtimes of both places.
        /// </summary>
        private void MoveEpisodes(TreeNode[] Episodes, string SeasonNo, bool NewSeries)
        {
            // All episodes are taken to share the first one's season and series, and the array
            // must not be empty.
            TreeNode tnSeason = Episodes[0].Parent, tnSeries = tnSeason.Parent;
            string[] saIDs = CreateSeriesAndSeason(NMJCommon.MakeUnsafe(tnSeries.Text), SeasonNo, NewSeries ? "" : tnSeries.Name);
            if (saIDs == null) { return; }
            string sSeriesID = saIDs[0], sSeasonID = saIDs[1];
            ArrayList alSQL = new ArrayList();
            foreach (TreeNode tnEpisode in Episodes)
            {
                alSQL.Add(NMJCommon.SQL("UPDATE EPISODES SET SERIES_ID=@p0, SEASON_ID=@p1, SEASON=@p2 WHERE EPISODE_ID=@p3", sSeriesID, sSeasonID, SeasonNo, tnEpisode.Name));
            }
            foreach (string sID in new string[] { tnSeason.Name, tnSeries.Name, sSeasonID, sSeriesID })
            {
                string sColumn = (sID == tnSeries.Name || sID == sSeriesID) ? "SERIES_ID" : "SEASON_ID";
                // These counts run after the episode updates in the same list, so each total is
                // recounted from EPISODES in its new layout. When the series is kept, its ID
                // appears twice and is simply counted twice.
                alSQL.Add(NMJCommon.SQL("UPDATE SHOWS SET TOTAL_ITEM=(SELECT COUNT(*) FROM EPISODES WHERE " + sColumn + "=@p0) WHERE ID=@p0", sID));
            }
            // A season left with no episodes is deleted. Its series is deleted too when that was
            // its only season and the episodes went to a new series.
            if (Episodes.Length == tnSeason.Nodes.Count)
            {
                alSQL = DeleteSeason(alSQL, tnSeason.Name);
                if (tnSeries.Nodes.Count == 1 && NewSeries)
                {
                    alSQL = DeleteSeries(alSQL, tnSeries.Name);
                }
            }
            if (NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text))
            {
                // Runtimes are summed only after the batch succeeds, since the sums read the moved
                // episodes.
                SetTVTotalTime(sSeriesID, sSeasonID);
                SetTVTotalTime(tnSeries.Name, tnSeason.Name);
                SetupSeriesSeasonList();
                // The flag is held true while the tree is rebuilt and the fields are cleared, then
                // the new season's node (level 1) is opened.
                DeleteInProgress = true;
                PopulateTreeView();
                ClearAllFields();
                DeleteInProgress = false;
                ExpandNode(sSeasonID, 1, true);
            }
        }

        /// <summary>Asks for the season number that moved episodes get; null when cancelled.</summary>
        private string AskSeasonNumber(string FileName, string SeasonNo)
        {
            frmEpisodeNumber frmEPNo = new frmEpisodeNumber();
            frmEPNo.Culture = cultureManager1.UICulture;
            frmEPNo.sFileName = FileName;
            frmEPNo.sSeasonNumber = SeasonNo;
            frmEPNo.sEpisodeNumber = "";
            frmEPNo.sTitleType = "Season";
            frmEPNo.StartPosition = FormStartPosition.CenterParent;
            frmEPNo.ShowDialog();
            int iSeason;
            // Cancel, or text that is not a whole number, gives null. Otherwise the parsed number
            // is returned, so "02" comes back as "2".
            if (frmEPNo.DialogResult == DialogResult.Cancel || !int.TryParse(frmEPNo.sSeasonNumber, out iSeason))
            {
                return null;
            }
            return iSeason.ToString();
        }

        /// <summary>Moves the selected episode into a completely new series of its own.</summary>
        private void MoveEpisodeToNewSeries()
        {
            // Needs the TV tab and an episode node (level 2). The season number offered first
            // comes from column 69 of the saved row.
            if (tabControl1.SelectedIndex != 1 || treeView1.SelectedNode == null || treeView1.SelectedNode.Level != 2)
            {
                MessageBox.Show(strings.NoMoveOnlyEpisodeSeason, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            string sSeasonNo = AskSeasonNumber(treeView1.SelectedNode.Text, drSavedRow[69].ToString());
            if (sSeasonNo != null)
            {
                MoveEpisodes(new TreeNode[] { treeView1.SelectedNode }, sSeasonNo, true);
            }
        }

        private void cmiMoveEpisodeToANewSeason_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode == null || treeView1.SelectedNode.Level != 2)
            {
                MessageBox.Show(strings.NoMoveOnlyEpisodeSeason, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The episode stays in its own series, and no season number is offered first.
            string sSeasonNo = AskSeasonNumber(treeView1.SelectedNode.Text, "");
            if (sSeasonNo != null)
            {
                MoveEpisodes(new TreeNode[] { treeView1.SelectedNode }, sSeasonNo, false);
            }
        }

        private void cmiMoveSeasonToNewSeries_Click(object sender, EventArgs e)
        {
            // A season with no episodes is refused, because MoveEpisodes reads the season and
            // series from the first episode.
            if (treeView1.SelectedNode == null || treeView1.SelectedNode.Level != 1 || treeView1.SelectedNode.Nodes.Count == 0)
            {
                MessageBox.Show(strings.NoMoveOnlyEpisodeSeason, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            TreeNode[] tnEpisodes = new TreeNode[treeView1.SelectedNode.Nodes.Count];
            treeView1.SelectedNode.Nodes.CopyTo(tnEpisodes, 0);
            // The season keeps its number, taken from column 69 of the first cached row with this
            // SEASON_ID; "1" is used when no row matches.
            DataRow[] drSeason = dtTitles.Select("SEASON_ID='" + treeView1.SelectedNode.Name + "'");
            MoveEpisodes(tnEpisodes, drSeason.Length > 0 ? drSeason[0][69].ToString() : "1", true);
        }

        private void tsbMoveToNewSeries_Click(object sender, EventArgs e)
        {
            // A season node moves the whole season. Anything else goes to MoveEpisodeToNewSeries,
            // which shows the error unless an episode on the TV tab is selected.
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 1)
            {
                cmiMoveSeasonToNewSeries_Click(sender, e);
            }
            else
            {
                MoveEpisodeToNewSeries();
            }
        }
        #endregion
    }
}
