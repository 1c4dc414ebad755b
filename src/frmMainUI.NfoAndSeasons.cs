/*
 * Builds NFO files and copies poster and wallpaper images beside each movie and TV episode, and
 * handles the tree-view commands for playing files, counting plays and changing season numbers. It
 * also repairs the database: it gives orphaned seasons a parent series and turns backslashes in
 * video paths into forward slashes. NFO building runs on the background worker bwProgressBar,
 * reports progress and stops when ProgressCancelled is set. The other handlers work on the node
 * selected in treeView1, and most keep the in-memory table dtTitles and the saved row drSavedRow
 * in step with the SQL they run. Every database call is passed tbDBPath.Text. A season edit uses
 * gsSeasonNo and blClearingDown between the focus, key and update methods.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        /// <summary>
        /// Runtype is upper-cased and compared with MOVIES, TV and BOTH, so any other value does
        /// nothing. Movies run first, then TV. With BOTH, the movie pass fills 0 to 50 percent and
        /// the TV pass fills 50 to 100. A cancel during the movie loop also skips the TV pass,
        /// because the TV block checks ProgressCancelled before it queries.
        /// </summary>
        private void bwCreateNFOFiles(string Runtype, bool Overwrite)
        {
            int iProgress = 0;
            if (Runtype.ToUpper() == "MOVIES" || Runtype.ToUpper() == "BOTH")
            {
                // A progress value of -1, with empty text between the pipes, is reported while the
                // query runs and before any percentage is known.
                bwProgressBar.ReportProgress(-1, strings.Selecting + " FILMS:||-1");
                if (!ProgressCancelled)
                {
                    // Inner joins give one row per show and video pair, so a show linked to two
                    // videos gives two rows and is processed twice. Rows with TITLE_TYPE 2, 3 or 5
                    // are left out.
                    DataTable drResult = NMJCommon.GetTable("SELECT SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT), CAST(SHOWS.RATING AS TEXT), VIDEOS.ID, VIDEOS.PATH, VIDEOS.FILE_TYPE, VIDEOS.SCAN_DIRS_ID, VIDEOS.CREATE_TIME, VIDEOS.UPDATE_STATE, VIDEOS.FILE_STATUS, VIDEOS.HASH, VIDEOS.SIZE, VIDEOS.THREE_D, VIDEOS.RESOLUTION, VIDEOS.PLAY_COUNT, VIDEOS.CUSTOM1, VIDEOS.CUSTOM2, VIDEOS.CUSTOM3,VIDEOS.CUSTOM4,VIDEOS.CUSTOM5,SYNOPSISES.*, VIDEO_PROPERTIES.ID, VIDEO_PROPERTIES.RUNTIME, VIDEO_PROPERTIES.RESOLUTION, VIDEO_PROPERTIES.WIDTH, VIDEO_PROPERTIES.HEIGHT, VIDEO_PROPERTIES.ASPECT_RATIO, VIDEO_PROPERTIES.SYSTEM, VIDEO_PROPERTIES.VIDEO_CODEC, VIDEO_PROPERTIES.FPS, VIDEO_PROPERTIES.CUSTOM1, VIDEO_PROPERTIES.CUSTOM2, VIDEO_PROPERTIES.CUSTOM3, VIDEO_PROPERTIES.CUSTOM4, VIDEO_PROPERTIES.CUSTOM5  FROM SHOWS INNER JOIN SHOWS_VIDEOS ON SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID INNER JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID INNER JOIN SYNOPSISES ON SHOWS.ID = SYNOPSISES.ID INNER JOIN VIDEO_PROPERTIES ON VIDEOS.ID = VIDEO_PROPERTIES.ID WHERE (SHOWS.TITLE_TYPE <>'2' AND SHOWS.TITLE_TYPE <>'3' AND SHOWS.TITLE_TYPE <>'5') ", this.tbDBPath.Text);
                    foreach (DataRow _myRow in drResult.Rows)
                    {
                        if (ProgressCancelled)
                            break;

                        // The loop never runs on an empty table, so the division by the row count
                        // cannot be by zero. Example: 25 of 100 rows gives 25; with BOTH it is
                        // halved to 12.5, and Convert.ToInt16 rounds that to even, giving 12.
                        double dPercComplete = Convert.ToDouble(iProgress) / drResult.Rows.Count * 100;
                        if (Runtype.ToUpper() == "BOTH")
                            dPercComplete = dPercComplete / 2;

                        // The message has three pipe-separated parts: the action with the row's
                        // second column made safe, then the whole percentage.
                        bwProgressBar.ReportProgress(Convert.ToInt16(dPercComplete), strings.Updating + ":|" + NMJCommon.MakeSafe(_myRow[1].ToString()) + "...|" +  Convert.ToInt16(dPercComplete).ToString());
                        // The NFO is written first and the images are copied after it; the same
                        // Overwrite flag controls both.
                        NMJCommon.BuildNfoXML(_myRow, "MOVIE", this.tbDBPath.Text , Overwrite);
                        CopyImgNfo(_myRow["ID"].ToString(), _myRow["PATH"].ToString(), Overwrite);
                        iProgress ++;
                    }
                }
            }

            iProgress = 0;
            if (Runtype.ToUpper() == "TV" || Runtype.ToUpper() == "BOTH")
            {
                bwProgressBar.ReportProgress(-1, strings.Selecting + " TV:||-1");
                if (!ProgressCancelled)
                {
                    // The TV query starts from EPISODES. SEASON and EPISODE are cast to integers
                    // as SEASONNO and EPISODENO so that later code can compare and sort them as
                    // numbers.
                    DataTable drResult = NMJCommon.GetTable("SELECT  SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT), CAST(SHOWS.RATING AS TEXT), VIDEOS.ID, VIDEOS.PATH, VIDEOS.FILE_TYPE, VIDEOS.SCAN_DIRS_ID, VIDEOS.CREATE_TIME, VIDEOS.UPDATE_STATE, VIDEOS.FILE_STATUS, VIDEOS.HASH, VIDEOS.SIZE, VIDEOS.THREE_D, VIDEOS.RESOLUTION, VIDEOS.PLAY_COUNT, VIDEOS.CUSTOM1, VIDEOS.CUSTOM2, VIDEOS.CUSTOM3,VIDEOS.CUSTOM4,VIDEOS.CUSTOM5,SYNOPSISES.*, VIDEO_PROPERTIES.ID, VIDEO_PROPERTIES.RUNTIME, VIDEO_PROPERTIES.RESOLUTION, VIDEO_PROPERTIES.WIDTH, VIDEO_PROPERTIES.HEIGHT, VIDEO_PROPERTIES.ASPECT_RATIO, VIDEO_PROPERTIES.SYSTEM, VIDEO_PROPERTIES.VIDEO_CODEC, VIDEO_PROPERTIES.FPS, VIDEO_PROPERTIES.CUSTOM1, VIDEO_PROPERTIES.CUSTOM2, VIDEO_PROPERTIES.CUSTOM3, VIDEO_PROPERTIES.CUSTOM4, VIDEO_PROPERTIES.CUSTOM5, EPISODES.ID, EPISODES.EPISODE_ID, EPISODES.SERIES_ID, EPISODES.SEASON_ID, CAST(EPISODES.SEASON AS INTEGER) AS SEASONNO, CAST(EPISODES.EPISODE AS INTEGER) AS EPISODENO, EPISODES.CUSTOM1, EPISODES.CUSTOM2, EPISODES.CUSTOM3, EPISODES.CUSTOM4, EPISODES.CUSTOM5 FROM EPISODES INNER JOIN SHOWS ON SHOWS.ID = EPISODES.EPISODE_ID INNER JOIN SHOWS_VIDEOS ON SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID INNER JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID INNER JOIN SYNOPSISES ON SHOWS.ID = SYNOPSISES.ID INNER JOIN VIDEO_PROPERTIES ON VIDEOS.ID = VIDEO_PROPERTIES.ID ", this.tbDBPath.Text);
                    // The series and season list is rebuilt before MergeSeriesData changes
                    // drResult in place through ref.
                    SetupSeriesSeasonList();
                    MergeSeriesData(ref drResult);
                    foreach (DataRow _myRow in drResult.Rows)
                    {
                        if (ProgressCancelled)
                            break;

                        // Example: 40 of 100 episodes gives 40, and with BOTH it becomes 50 + 20 =
                        // 70.
                        double dPercComplete = Convert.ToDouble(iProgress) / drResult.Rows.Count * 100;
                        if (Runtype.ToUpper() == "BOTH")
                            dPercComplete = 50 + (dPercComplete / 2);

                        bwProgressBar.ReportProgress(Convert.ToInt16(dPercComplete), strings.Updating + ":|" + NMJCommon.MakeSafe(_myRow[1].ToString()) + "...|" + Convert.ToInt16(dPercComplete).ToString());
                        NMJCommon.BuildNfoXML(_myRow, "TVSHOW",this.tbDBPath.Text,Overwrite);
                        // Images are looked up by SEASON_ID, not by the episode's own ID, so every
                        // episode of a season gets a copy of the same season artwork beside its
                        // own file.
                        CopyImgNfo(_myRow["SEASON_ID"].ToString(), _myRow["PATH"].ToString(), Overwrite);
                        iProgress ++;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the VIDEO_POSTERS row for sShowID and copies its POSTER as a .jpg and its
        /// WALLPAPER as a .fanart.jpg next to the video at ShowPath. Any exception is caught and
        /// ignored, so a failing title does not stop the batch loop that calls this.
        /// </summary>
        private void CopyImgNfo(string sShowID, string ShowPath, bool Overwrite)
        {
            try
            {
                DataTable drIMGs = NMJCommon.GetTable("SELECT * FROM VIDEO_POSTERS WHERE ID='" + sShowID + "'", this.tbDBPath.Text);
                if (drIMGs != null && drIMGs.Rows.Count > 0)
                {
                    string sImgPath = "";
                    // A first element of "-1" marks a path that cannot be converted. The fourth
                    // element holds the Windows path that is used for the targets.
                    string[] sMoviePath = NMJCommon.PCHToWindowsPath(ShowPath, this.tbDBPath.Text);

                    // Nothing is copied when the poster row's second column is empty or when the
                    // path could not be converted.
                    if (drIMGs.Rows[0][1].ToString() != "" && sMoviePath[0] != "-1")
                    {
                        sImgPath = NMJCommon.GetImageWindowsPath(drIMGs.Rows[0]["POSTER"].ToString(), sNMJFolder, sNMJFolderPath, this.tbDBPath.Text);
                        // When the video path is a folder, each image is written as a sibling file
                        // named after the folder. For example, D:\Films\Alien gives
                        // D:\Films\Alien.jpg.
                        bool blIsDir = (Directory.Exists(sMoviePath[3]));
                        string sImgToCopytTo = "";
                        if (File.Exists(sImgPath) || blIsDir)
                        {
                            string[] sMovie = sMoviePath[3].Split(Convert.ToChar(@"\"));
                            if (blIsDir)
                            {
                                sImgToCopytTo = sMoviePath[3] + ".jpg";
                            }
                            else
                            {
                                // For a file, the last path segment loses everything from its
                                // final dot. For example, D:\Films\Alien.mkv gives
                                // D:\Films\Alien.jpg. A name with no dot makes Substring throw,
                                // and the outer catch then ends the whole method.
                                sMovie[sMovie.Length - 1] = sMovie[sMovie.Length - 1].Substring(0, sMovie[sMovie.Length - 1].LastIndexOf("."));
                                sMovie[sMovie.Length - 1] = sMovie[sMovie.Length - 1] + ".jpg";
                                sImgToCopytTo = String.Join(@"\", sMovie);
                            }
                            // An existing image is kept unless Overwrite is set; the true argument
                            // lets File.Copy replace it when Overwrite is set.
                            if (!File.Exists(sImgToCopytTo) || Overwrite)
                                File.Copy(sImgPath, sImgToCopytTo, true);
                        }

                        // The wallpaper goes through the same steps as the poster, with the suffix
                        // .fanart.jpg; sImgToCopytTo and blIsDir are reused.
                        sImgPath = NMJCommon.GetImageWindowsPath(drIMGs.Rows[0]["WALLPAPER"].ToString(), sNMJFolder, sNMJFolderPath, this.tbDBPath.Text);
                        if (File.Exists(sImgPath) || blIsDir)
                        {
                            string[] sMovie = sMoviePath[3].Split(Convert.ToChar(@"\"));
                            if (blIsDir)
                            {
                                sImgToCopytTo = sMoviePath[3] + ".fanart.jpg";
                            }
                            else
                            {
                                sMovie[sMovie.Length - 1] = sMovie[sMovie.Length - 1].Substring(0, sMovie[sMovie.Length - 1].LastIndexOf("."));
                                sMovie[sMovie.Length - 1] = sMovie[sMovie.Length - 1] + ".fanart.jpg";
                                sImgToCopytTo = String.Join(@"\", sMovie);
                            }
                            if (!File.Exists(sImgToCopytTo) || Overwrite)
                                File.Copy(sImgPath, sImgToCopytTo, true);
                        }
                    }
                }

            }
            catch { }
            
        }

        /// <summary>
        /// The series, season and episode menu items all pass the selected node's Name with both
        /// flags false; the toolbar button below adds a check for no selection.
        /// </summary>
        private void cmiSeriesTVDB_Click(object sender, EventArgs e)
        {
            BackgroundWorkTVDBUpdate(treeView1.SelectedNode.Name, false, false);
        }

        private void cmiSeasonTVDB_Click(object sender, EventArgs e)
        {
            BackgroundWorkTVDBUpdate(treeView1.SelectedNode.Name, false, false);
        }

        private void cmiEpisodeTVDB_Click(object sender, EventArgs e)
        {
            BackgroundWorkTVDBUpdate(treeView1.SelectedNode.Name, false, false);
        }

        private void tsbQueryTVDB_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                BackgroundWorkTVDBUpdate(treeView1.SelectedNode.Name, false, false);
            }
            else
            {
                MessageBox.Show(strings.SelectANode, strings.NoNodeSelected , MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        //Play the selected file
        public void PlayFile(string VideoPath)
        {
            // If conversion gives a non-empty Windows path it replaces VideoPath; otherwise the
            // given path is kept. Blu-ray folders (BDMV), DVD folders (VIDEO_TS) and .ISO images
            // are refused with a warning. Any other existing file is opened with Process.Start,
            // which uses the shell's default program.
            string[] sNMJPath = NMJCommon.PCHToWindowsPath(VideoPath, this.tbDBPath.Text);
            if (sNMJPath[0] != "-1")
            {
                if (sNMJPath[3] != "")
                    VideoPath = sNMJPath[3];

                VideoPath = NMJCommon.MakeUnsafe(VideoPath);

                if (Directory.Exists(VideoPath + "\\BDMV"))
                {
                    MessageBox.Show(strings.BDNoPlay, strings.PlaybackError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (Directory.Exists(VideoPath + "\\VIDEO_TS"))
                {
                    MessageBox.Show(strings.DVDNoPlay, strings.PlaybackError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (VideoPath.ToUpper().EndsWith(".ISO"))
                {
                    MessageBox.Show(strings.ISONoPlay, strings.PlaybackError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                if (File.Exists(VideoPath))
                    Process.Start(NMJCommon.MakeUnsafe(VideoPath));
                else
                {
                    MessageBox.Show(String.Format(strings.VideoPlayFileMissing, VideoPath), strings.PlaybackError, MessageBoxButtons.OK, MessageBoxIcon.Warning); 
                    return;
                }
            }
            else
                MessageBox.Show(strings.InvlidPathPlayMessage, strings.InvalidPathSettings, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void cmiMoviePlay_Click(object sender, EventArgs e)
        {
            // The movie command treats the selected node's text as the video path, while the TV
            // command below takes it from the series media path box.
            PlayFile(treeView1.SelectedNode.Text);
        }

        private void cmiPlayTVFile_Click(object sender, EventArgs e)
        {
            PlayFile(tbSeriesMediaPath.Text);
        }

        private void tsmDontProcessArticle_Click(object sender, EventArgs e)
        {
            // The check state is stored as the text "True" or "False" under the key
            // NoProcessArticle.
            NMJCommon.UpdateParam("NoProcessArticle", tsmDontProcessArticle.Checked.ToString()); 
        }

        private void cmiMoveToNewTVShow_Click(object sender, EventArgs e)
        {
            MoveMovieToTV();
        }

        private void cmiChangeSeasonNumber_Click(object sender, EventArgs e)
        {
            // The value before editing is saved so UpdateSeasonNo can tell whether it changed and
            // put it back if the new value is rejected.
            gsSeasonNo = nudSeasonNo.Value.ToString();
            nudSeasonNo.Enabled = true;
            nudSeasonNo.Focus();
        }

        private void nudSeasonNo_Enter(object sender, EventArgs e)
        {
            gsSeasonNo = nudSeasonNo.Value.ToString();
        }

        /// <summary>
        /// blClearingDown blocks a second run while one update is in progress, because DoEvents and
        /// focus changes during the update can raise Leave again.
        /// </summary>
        private void nudSeasonNo_Leave(object sender, EventArgs e)
        {
            if (!blClearingDown)
            {
                blClearingDown = true;
                UpdateSeasonNo();
                Application.DoEvents();
                blClearingDown = false;
            }
        }

        /// <summary>
        /// treeView1.Focus is called while the flag is still set, so the Leave event that the focus
        /// change fires skips the update instead of running it twice.
        /// </summary>
        private void nudSeasonNo_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                if (!blClearingDown)
                {
                    blClearingDown = true;
                    UpdateSeasonNo();
                    Application.DoEvents();
                    treeView1.Focus();
                    blClearingDown = false;
                }
            }
        }

        /// <summary>
        /// Does nothing unless the value differs from gsSeasonNo. A number with a fraction, such as
        /// 3.5, fails int.TryParse, so the old value is restored. If another season of the same
        /// series already has the new number, the episodes can be merged into it; otherwise the
        /// season is renumbered in place.
        /// </summary>
        private void UpdateSeasonNo()
        {
            int iSeason;

            if (nudSeasonNo.Value.ToString() != gsSeasonNo)
            {
                iSeason = 0;
                if (!(int.TryParse(nudSeasonNo.Value.ToString(), out iSeason)))
                {
                    MessageBox.Show(strings.InvalidValue, strings.Error);
                    nudSeasonNo.Value = Convert.ToInt32(gsSeasonNo);
                    return;
                }

                string sOldID = treeView1.SelectedNode.Name;
                string sSeriesID = treeView1.SelectedNode.Parent.Name;
                string sNewID = "";
                ArrayList SQLList = new ArrayList();

                string sSeason = nudSeasonNo.Value.ToString();
                // Looks in dtTitles for a season of the same series, the selected node's parent,
                // that already has the new number.
                DataRow[] dr = dtTitles.Select("SEASONNO='" + sSeason + "' AND SERIES_ID='" + sSeriesID + "'");
                if (dr.Length > 0)
                {
                    DialogResult dgDialog = MessageBox.Show(strings.SeasonExistsMessage, strings.SeasonExists, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (dgDialog == DialogResult.Yes)
                    {
                        SQLList.Add("DELETE FROM SHOWS WHERE ID='" + sOldID + "'");
                        // On Yes, the old season's SHOWS row is queued for deletion and the
                        // matching row's column 68 becomes the target season ID. On No, the value
                        // is reset from drSavedRow column 69 and gsSeasonNo is left unchanged.
                        sNewID = dr[0][68].ToString();
                    }
                    else
                    {
                        nudSeasonNo.Value = Convert.ToInt32(drSavedRow[69].ToString());
                        nudSeasonNo.Focus();
                        return;
                    }
                }
                else sNewID = sOldID;

                if (sNewID != "")
                {
                    bool IsOrphan = false;
                    // IsOrphan is true only when the episodes are being merged into a different
                    // season node.
                    if (sNewID != treeView1.SelectedNode.Name) IsOrphan = true;

                    // The title is the parent series text, the season wording and the number, for
                    // example "Lost Season 4". The search title is the same text passed through
                    // ProcessArticle.
                    string sNewName = NMJCommon.MakeSafe(treeView1.SelectedNode.Parent.Text + " " + tsmSeasonWording.Text + " " + nudSeasonNo.Value.ToString());
                    string sNewSearchTitle = NMJCommon.ProcessArticle(NMJCommon.MakeSafe(treeView1.SelectedNode.Parent.Text + " " + tsmSeasonWording.Text + " " + nudSeasonNo.Value.ToString()));

                    DataRow[] drEpisodes = dtTitles.Select("SEASON_ID='" + treeView1.SelectedNode.Name + "'");
                    DataRow[] drArray = dtTitles.Select("SEASON_ID='" + sNewID + "'", "EPISODENO");

                    // Every in-memory episode row of the old season is moved to the new season ID
                    // and number and gets the new title columns.
                    foreach (DataRow dr1 in drEpisodes)
                    {
                        dr1["SEASONNO"] = sSeason;
                        dr1["SEASON_ID"] = sNewID;
                        dr1["CUSTOM24"] =  sNewName;
                        dr1["CUSTOM2"] =  sNewSearchTitle;
                    }

                    // The level-1 tree node with the target ID is found, and each episode node of
                    // the old season is cloned into it in order of episode number, which is read
                    // from column 70.
                    if (IsOrphan)
                    {
                        TreeNode tnNewSeason = new TreeNode();
                        TreeNode[] tnFound = treeView1.Nodes.Find(sNewID, true);
                        foreach (TreeNode tnNode in tnFound)
                        {
                            if (tnNode.Level == 1)
                                tnNewSeason = tnNode;
                        }

                        if (tnNewSeason != null)
                        {
                            foreach (TreeNode tnEpisode in treeView1.SelectedNode.Nodes)
                            {
                                int iEpisode = 0;
                                DataRow[] drEpisode = dtTitles.Select("ID='" + tnEpisode.Name + "'");
                                if (drEpisode.Length > 0 && !int.TryParse(drEpisode[0][70].ToString(), out iEpisode))
                                    iEpisode = 0;

                                string sInsertBeforeID = "";
                                int iExistingEpisode = 0;
                                TreeNode tnClone = (TreeNode)tnEpisode.Clone();
                                foreach (TreeNode tnExisting in tnNewSeason.Nodes)
                                {
                                    DataRow[] drExisting = dtTitles.Select("ID='" + tnExisting.Name + "'");
                                    if (drExisting.Length > 0)
                                    {
                                        if (!int.TryParse(drExisting[0][70].ToString(), out iExistingEpisode))
                                            iExistingEpisode = 0;

                                        // The first existing episode is always taken, and later
                                        // ones replace it only when their number is not above the
                                        // moved episode's number. After the loop, iExistingEpisode
                                        // holds the last existing node's number.
                                        if (iEpisode >= iExistingEpisode || sInsertBeforeID == "")
                                            sInsertBeforeID = drExisting[0][0].ToString();
                                    }
                                }

                                // Example: moving episode 5 into a season holding 2 and 4 appends
                                // it, because 5 is greater than 4. Moving episode 1 keeps the ID
                                // of episode 2 and inserts the clone before it, giving 1, 2, 4.
                                if (iEpisode > iExistingEpisode)
                                    tnNewSeason.Nodes.Add(tnClone);
                                else
                                {
                                    TreeNode[] tnInsertBefore = tnNewSeason.Nodes.Find(sInsertBeforeID, true);
                                    if (tnInsertBefore.Length > 0)
                                        tnNewSeason.Nodes.Insert(tnInsertBefore[0].Index, tnClone);
                                    else
                                        tnNewSeason.Nodes.Add(tnClone);
                                }
                            }
                            // The old season node is removed only after all its episodes have been
                            // cloned into the target node.
                            treeView1.SelectedNode.Remove();
                        }
                    }
                    else
                    {
                        treeView1.SelectedNode.Text = NMJCommon.MakeUnsafe(sNewName);
                        treeView1.SelectedNode.Name = sNewID;
                    }

                    // The batch runs in order: the old season row is deleted when merging, the
                    // season number is updated, the season ID is moved when it changes, and the
                    // title of the target season row is set.
                    SQLList.Add("UPDATE EPISODES SET SEASON='" + sSeason + "' WHERE SEASON_ID='" + sOldID + "'");
                    if (sNewID != sOldID)
                        SQLList.Add("UPDATE EPISODES SET SEASON_ID='" + sNewID + "' WHERE SEASON_ID='" + sOldID + "'");
                    SQLList.Add("UPDATE SHOWS SET TITLE='" + sNewName + "', SEARCH_TITLE='" + sNewSearchTitle + "' WHERE ID='" + sNewID + "'");
                    NMJCommon.ExecuteSQL(SQLList, this.tbDBPath.Text);

                    // TOTAL_ITEM becomes the number of episodes now in the target season; nothing
                    // is written when none are found.
                    DataTable dtEpisodes = NMJCommon.GetTable("SELECT * FROM EPISODES WHERE SEASON_ID='" + sNewID + "' AND SEASON='" + sSeason + "'", this.tbDBPath.Text);
                    if (dtEpisodes.Rows.Count > 0)
                        NMJCommon.ExecuteSQL("UPDATE SHOWS SET TOTAL_ITEM='" + dtEpisodes.Rows.Count.ToString() + "' WHERE ID='" + sNewID + "'", this.tbDBPath.Text);

                    // The lists are rebuilt and dtTitles is merged again, then the details are
                    // refreshed and the target season node is expanded at level 1.
                    SetupSeriesSeasonList();
                    MergeSeriesData(ref dtTitles);
                    PopulateShowDetails();
                    ExpandNode(sNewID, 1, true);
                }
                // Recording the new value stops a later Leave or Enter from running the same
                // change again.
                gsSeasonNo = sSeason;
            }
        }

        /// <summary>
        /// Finds episodes whose SERIES_ID is '0' and creates one new series SHOWS row for each
        /// distinct season. Rows are sorted by SEASON_ID so the sLastSeasonID check handles each
        /// season once. FixTV runs afterwards even when no orphans are found.
        /// </summary>
        private void FixOrphanedSeasons()
        {
            int iFixed = 0;
            ArrayList SQLList = new ArrayList();
            DataTable dtOrphans = NMJCommon.GetTable("SELECT EPISODES.*, SHOWS.* FROM EPISODES INNER JOIN SHOWS ON EPISODES.SEASON_ID=SHOWS.ID WHERE EPISODES.SERIES_ID='0' ORDER BY SEASON_ID, SEASON", this.tbDBPath.Text);
            if (dtOrphans.Rows.Count > 0)
            {
                string sLastSeasonID = "";
                foreach (DataRow _myRow in dtOrphans.Rows)
                {
                    if (_myRow["SEASON_ID"].ToString() != sLastSeasonID)
                    {
                        string sNow = NMJCommon.Now();
                        string sTitle = StripSeasonWording(_myRow["TITLE"].ToString());
                        string sSearchTitle = StripSeasonWording(_myRow["SEARCH_TITLE"].ToString());
                        if (miMakeTitlesAllCapitals.Checked)
                            sTitle = sTitle.ToUpper();

                        // Single quotes are doubled so the titles can be placed inside SQL string
                        // literals.
                        string sSqlTitle = sTitle.Replace("'", "''");
                        string sSqlSearchTitle = sSearchTitle.Replace("'", "''");

                        // The new row is inserted with UPDATE_STATE '99', found again by title,
                        // that state and the CREATE_TIME timestamp, and then switched to '6'. The
                        // marker value is used only to read back the ID of the row just added.
                        NMJCommon.ExecuteSQL("INSERT INTO SHOWS (TITLE,SEARCH_TITLE,UPDATE_STATE,TITLE_TYPE, CREATE_TIME) VALUES('" + sSqlTitle + "', '" + sSqlSearchTitle + "', '99', '2', '" + sNow + "')", this.tbDBPath.Text);
                        string sSeriesID = NMJCommon.GetDBObject("SELECT ID FROM SHOWS WHERE TITLE='" + sSqlTitle + "' AND UPDATE_STATE='99' AND CREATE_TIME='" + sNow + "' LIMIT 1", this.tbDBPath.Text).ToString();
                        // The poster, synopsis and episode reassignment statements are only queued
                        // here; they run together after the loop.
                        SQLList.Add("INSERT INTO VIDEO_POSTERS (ID) VALUES('" + sSeriesID + "')");
                        SQLList.Add("INSERT INTO SYNOPSISES (ID) VALUES('" + sSeriesID + "')");
                        SQLList.Add("UPDATE EPISODES SET SERIES_ID='" + sSeriesID + "' WHERE SEASON_ID ='" + _myRow["SEASON_ID"].ToString() + "'");
                        NMJCommon.ExecuteSQL("UPDATE SHOWS SET UPDATE_STATE='6' WHERE UPDATE_STATE='99'", this.tbDBPath.Text);
                        sLastSeasonID = _myRow["SEASON_ID"].ToString();
                        iFixed++;
                    }
                }

                if (SQLList.Count > 0)
                    NMJCommon.ExecuteSQL(SQLList, this.tbDBPath.Text);

                SetupSeriesSeasonList();
                MessageBox.Show(String.Format(strings.FixedSeriesToSeasons, iFixed.ToString()), strings.ProcessComplete, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            FixTV();
        }

        /// <summary>
        /// Cuts the text at the first " Season", or, failing that, at a space followed by the
        /// custom season wording. For example, "Lost Season 2" gives "Lost". Text with neither is
        /// returned unchanged.
        /// </summary>
        private string StripSeasonWording(string sValue)
        {
            int iCut = sValue.IndexOf(" Season");
            if (iCut < 0 && tsmSeasonWording.Text != "")
                iCut = sValue.IndexOf(" " + tsmSeasonWording.Text);
            return iCut < 0 ? sValue : sValue.Substring(0, iCut);
        }

        private void cmiResetMoviePlayCount_Click(object sender, EventArgs e)
        {
            // On a level-0 movie node, every child video is reset. A child node's Name is the
            // video ID, which matches the ID1 column in dtTitles and ID in VIDEOS. A level-1 node
            // is handed to ResetMovieVideoPlayCount.
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 0)
            {
                ArrayList SQLList = new ArrayList();
                tbMoviePlayCount.Text = "0";
                foreach (TreeNode tnVideo in treeView1.SelectedNode.Nodes)
                {
                    foreach (DataRow dr in dtTitles.Select("ID1= '" + tnVideo.Name.ToString() + "'"))
                        dr["PLAY_COUNT"] = "0";

                    SQLList.Add("UPDATE VIDEOS SET PLAY_COUNT=0 WHERE ID='" + tnVideo.Name.ToString() + "'");
                }

                if (SQLList.Count > 0)
                    NMJCommon.ExecuteSQL(SQLList, this.tbDBPath.Text);
            }
            else if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 1)
            {
                ResetMovieVideoPlayCount();
            }
        }

        private void cmiResetTVPlayCount_Click(object sender, EventArgs e)
        {
            // Assumes an episode node with a season parent and a series grandparent; all three go
            // back to the default colour.
            treeView1.SelectedNode.ForeColor = Control.DefaultForeColor;
            treeView1.SelectedNode.Parent.ForeColor = Control.DefaultForeColor;
            treeView1.SelectedNode.Parent.Parent.ForeColor = Control.DefaultForeColor;
            tbTVPlayCount.Text = "0";
            // The column at index 37 of the saved row is zeroed along with the text box, and the
            // row's column 26 supplies the VIDEOS ID for the update.
            drSavedRow[37] = "0";
            NMJCommon.ExecuteSQL("UPDATE VIDEOS SET PLAY_COUNT=0 WHERE ID='" + drSavedRow[26].ToString() + "'", this.tbDBPath.Text);
        }

        private void FixBackslash()
        {
            // Each path containing a backslash is rewritten with forward slashes and doubled
            // quotes. The message gives the number of rows changed and appears only when VIDEOS
            // has rows.
            DataTable dtVideos = NMJCommon.GetTable("SELECT ID, PATH FROM VIDEOS", this.tbDBPath.Text);
            if (dtVideos.Rows.Count > 0)
            {
                ArrayList SQLList = new ArrayList();
                string sPath = "";
                foreach (DataRow _myRow in dtVideos.Rows)
                {
                    sPath = _myRow["PATH"].ToString();
                    if (sPath.Contains("\\"))
                        SQLList.Add("UPDATE VIDEOS SET PATH='" + sPath.Replace("\\", "/").Replace("'", "''") + "' WHERE ID='" + _myRow["ID"].ToString() + "'");
                }

                if (SQLList.Count > 0)
                    NMJCommon.ExecuteSQL(SQLList, this.tbDBPath.Text);

                MessageBox.Show(String.Format(strings.FixedBackslashErrors, SQLList.Count.ToString()), strings.ProcessComplete, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void cmiMovieWatched_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 0)
            {
                ArrayList SQLList = new ArrayList();
                // The text box must hold a whole number or Convert.ToInt32 throws. The database
                // adds one to its stored count instead of writing the value shown.
                tbMoviePlayCount.Text = Convert.ToString(Convert.ToInt32(tbMoviePlayCount.Text) + 1);
                foreach (TreeNode tnVideo in treeView1.SelectedNode.Nodes)
                {
                    foreach (DataRow dr in dtTitles.Select("ID1= '" + tnVideo.Name.ToString() + "'"))
                        dr["PLAY_COUNT"] = (Convert.ToInt32(dr["PLAY_COUNT"]) + 1).ToString();

                    SQLList.Add("UPDATE VIDEOS SET PLAY_COUNT=PLAY_COUNT + 1 WHERE ID='" + tnVideo.Name.ToString() + "'");
                }

                if (SQLList.Count > 0)
                    NMJCommon.ExecuteSQL(SQLList, this.tbDBPath.Text);
            }
            else if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 1)
            {
                VideoWatched();
            }
        }

        private void cmiTVWatched_Click(object sender, EventArgs e)
        {
            // Only the episode node turns gray; its parents' colours are left as they are.
            treeView1.SelectedNode.ForeColor = Color.Gray;
            tbTVPlayCount.Text = Convert.ToString(Convert.ToInt32(tbTVPlayCount.Text) + 1);
            drSavedRow[37] = Convert.ToString(Convert.ToInt32(drSavedRow[37]) + 1);
            NMJCommon.ExecuteSQL("UPDATE VIDEOS SET PLAY_COUNT=PLAY_COUNT + 1 WHERE ID='" + drSavedRow[26].ToString() + "'", this.tbDBPath.Text);
        }

        private void btLaunchTVIMDB_Click(object sender, EventArgs e)
        {
            // Opens the title page for the series IMDb ID in the default browser, and only when
            // the ID box is not empty.
            if (tbSeriesIMDBID.Text != "")
                Process.Start("http://www.imdb.com/title/" + tbSeriesIMDBID.Text + "/");
        }

        private void btLaunchTVDB_Click(object sender, EventArgs e)
        {
            // The "tvdb" prefix is removed from the content ID before it is placed in the web
            // address.
            if (tbSeriesContentID.Text != "")
                Process.Start("http://thetvdb.com/?tab=series&id=" + tbSeriesContentID.Text.Replace("tvdb", "") + "&lid=7");
        }

        private void tsbEditGenres_Click(object sender, EventArgs e)
        {
            EditGenreKeywords("Genres");
        }

        private void tsbEditKeywords_Click(object sender, EventArgs e)
        {
            EditGenreKeywords("Keywords");
        }

        private void tsmAbout_Click(object sender, EventArgs e)
        {
            // The splash form is shown modally with its OK button enabled and is disposed once it
            // closes.
            frmSplash fSplash = new frmSplash();
            fSplash.StartPosition = FormStartPosition.CenterParent;
            fSplash.blShowOK = true;
            fSplash.ShowDialog();
            fSplash.Dispose();
        }
    }
}
