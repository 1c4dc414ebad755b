/*
 * Fills TV show metadata and artwork in the media database from TheTVDB. bwBulkTVDBUpdate walks
 * episode rows sorted by series and season and runs one TVDB search per series, by a tt or tvdb id
 * or else by name, with an English retry. It passes each result to UpdateTVDBInfo for the series,
 * each new season and every episode, and gathers the SQL lines it returns into one list that runs
 * at the end. GetDefaultSingleTVImages and GetDefaultTVImages take a TVDB data set and build
 * poster, thumbnail and wallpaper JPEGs under sNMJFolderPath, preferring a local image found by
 * GetUserImage, and write their relative paths into VIDEO_POSTERS. The image methods share form
 * state such as sDropPath, sMediaDB, sMediaPath and drSavedRow, and GetDefaultTVImages also drives
 * the picture boxes and status strip when it runs on the UI thread.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Security.Principal;
using System.Windows.Forms;

namespace NMJToolbox2
{
	public partial class frmMainUI : System.Windows.Forms.Form
	{
        /// <summary>
        /// Progress goes through bwProgressBar as "status|detail|percent" strings. DVDOrder is
        /// passed only to the season and episode updates; the series update always gets false.
        /// </summary>
        private void bwBulkTVDBUpdate(string language, bool DVDOrder)
        {
            string sSQL = "";
            // The last series and season IDs seen let the loop spot where a group starts in the
            // sorted rows, so each series is searched once and each season is written once.
            string iPrevSeriesID = "";
            string iPrevSeasonID = "";
            string iNewSeriesID = "";
            DataRow[] drtTitles = null;
            ArrayList alSQLLines = new ArrayList();
            int iPos = 0;
            DataTable dtSelectShows = new DataTable();
            DataSet dsTVDBData = new DataSet();
            // These flags are raised when a series or season starts and cleared after every row,
            // so the series and season updates run only on the first row of each group.
            bool bNewShow = false;
            bool bNewSeason = false;

            //have to join the tables here
            if (!dtTitles.Columns.Contains("SERIES_ID"))
            {

                // When dtTitles has no SERIES_ID column, the episode rows are rebuilt from the
                // database by joining episodes to shows, videos, synopses and video properties.
                // The loop below reads columns by position (0, 1, 22, 38, 68 to 72), so a row from
                // either source must keep this column order for those reads to land on the same
                // fields.
                sSQL = "SELECT " +
                    " SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT), CAST(SHOWS.RATING AS TEXT), " +
                    " VIDEOS.ID, VIDEOS.PATH, VIDEOS.FILE_TYPE, VIDEOS.SCAN_DIRS_ID, VIDEOS.CREATE_TIME, VIDEOS.UPDATE_STATE, VIDEOS.FILE_STATUS, VIDEOS.HASH," +
                    " VIDEOS.SIZE, VIDEOS.THREE_D, VIDEOS.RESOLUTION, VIDEOS.PLAY_COUNT, VIDEOS.CUSTOM1, VIDEOS.CUSTOM2, VIDEOS.CUSTOM3,VIDEOS.CUSTOM4,VIDEOS.CUSTOM5," +
                    "SYNOPSISES.*," +
                    " VIDEO_PROPERTIES.ID, VIDEO_PROPERTIES.RUNTIME, VIDEO_PROPERTIES.RESOLUTION, VIDEO_PROPERTIES.WIDTH, VIDEO_PROPERTIES.HEIGHT," +
                    " VIDEO_PROPERTIES.ASPECT_RATIO, VIDEO_PROPERTIES.SYSTEM, VIDEO_PROPERTIES.VIDEO_CODEC, VIDEO_PROPERTIES.FPS," +
                    " VIDEO_PROPERTIES.CUSTOM1, VIDEO_PROPERTIES.CUSTOM2, VIDEO_PROPERTIES.CUSTOM3, VIDEO_PROPERTIES.CUSTOM4, VIDEO_PROPERTIES.CUSTOM5," +
                    " EPISODES.ID, EPISODES.EPISODE_ID, EPISODES.SERIES_ID, EPISODES.SEASON_ID, CAST(EPISODES.SEASON AS INTEGER) AS SEASONNO, CAST(EPISODES.EPISODE AS INTEGER) AS EPISODENO," +
                    " EPISODES.CUSTOM1, EPISODES.CUSTOM2, EPISODES.CUSTOM3, EPISODES.CUSTOM4, EPISODES.CUSTOM5" +
                    " FROM EPISODES" +
                    " INNER JOIN SHOWS ON SHOWS.ID = EPISODES.EPISODE_ID" +
                    " INNER JOIN SHOWS_VIDEOS ON SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID" +
                    " INNER JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID" +
                    " INNER JOIN SYNOPSISES ON SHOWS.ID = SYNOPSISES.ID" +
                    " INNER JOIN VIDEO_PROPERTIES ON VIDEOS.ID = VIDEO_PROPERTIES.ID" +
                    " ORDER BY EPISODES.SERIES_ID, EPISODES.SEASON, EPISODES.SEASON_ID, EPISODES.EPISODE";
                // Runs the query against the database file named in tbDBPath.
                dtSelectShows = NMJCommon.GetTable(sSQL, tbDBPath.Text);

                //add the proper series and season columns
                SetupSeriesSeasonList();

                //merge the two tables so we have one to search now
                MergeSeriesData(ref dtSelectShows);

                //keep it in order to search online
                drtTitles = dtSelectShows.Select("", "SERIES_ID, SEASON_ID");
            }
            else
            {
                // Both branches sort by SERIES_ID then SEASON_ID. The change detection in the loop
                // depends on every series and season forming one unbroken run of rows.
                drtTitles = dtTitles.Select("", "SERIES_ID, SEASON_ID");
            }


            // The wait cursor stays on for the whole run and is cleared only after the database
            // write at the end.
            System.Windows.Forms.Application.UseWaitCursor = true;
            bwProgressBar.ReportProgress(0, strings.QueryingTheTVDB + "|" + strings.GettingTVSeriesInfo + "...|0");

            //check the string is length 2 not 5 for the language that can be passed in from smartupdate (they must be saved as 2)
            if (language == "") { language = "en"; }
            // Only two-letter codes are kept, so "de-DE" becomes "de", and an empty language has
            // already become "en".
            if (language.Length > 2)
            {
                language = language.Substring(0, 2);
            }

            //then go through and update informatiom
            foreach (DataRow dr in drtTitles)
            {
                //get the series info, by id where one is known, otherwise by name
                if (dr["SERIES_ID"].ToString() != iPrevSeriesID)
                {
                    // A new series starts here. Its search key comes from column 38, or from
                    // column 22 when column 38 is empty.
                    iPrevSeriesID = dr["SERIES_ID"].ToString();
                    iNewSeriesID = dr[38].ToString();
                    if (iNewSeriesID == "") { iNewSeriesID = dr[22].ToString(); }
                    // A key such as "tt0123" or "tvdb81189" is searched as an ID (first argument
                    // true). Anything else, including a bare "tt", falls to the name search on
                    // column 71.
                    if ((iNewSeriesID.Length > 2 && iNewSeriesID.Substring(0, 2) == "tt") ||
                        (iNewSeriesID.Length > 4 && iNewSeriesID.Substring(0, 4) == "tvdb"))
                    {
                        // The timeout comes from the miWebTimeout text through Convert.ToInt16,
                        // which throws if that text is not a number.
                        dsTVDBData = NMJCommon.TVDBSearch(true, iNewSeriesID, language, true,
                            Convert.ToInt16(this.miWebTimeout.Text));
                        //fall back to english if nothing was found in the chosen language
                        if (((dsTVDBData == null) || (!(dsTVDBData.Tables.Contains("Series")))) && language != "en")
                        {
                            // The English retry runs only when the first search gave null or no
                            // Series table and the chosen language was not already "en".
                            dsTVDBData = NMJCommon.TVDBSearch(true, iNewSeriesID, "en", true,
                                Convert.ToInt16(this.miWebTimeout.Text));
                        }
                    }
                    else
                    {
                        // The name in column 71 goes through MakeUnsafe before it is used as the
                        // search text.
                        dsTVDBData = NMJCommon.TVDBSearch(false, NMJCommon.MakeUnsafe(dr[71].ToString()), language, true,
                            Convert.ToInt16(this.miWebTimeout.Text));
                        //fall back to english if nothing was found in the chosen language
                        if (((dsTVDBData == null) || (!(dsTVDBData.Tables.Contains("Series")))) && language != "en")
                        {
                            dsTVDBData = NMJCommon.TVDBSearch(false, NMJCommon.MakeUnsafe(dr[71].ToString()), "en", true,
                                Convert.ToInt16(this.miWebTimeout.Text));
                        }
                    }

                    // Both flags are set, so the first row of a new series writes the series
                    // record and its first season as well.
                    bNewShow = true;
                    bNewSeason = true;
                }
                // When the search returned null, every row of that series is skipped, but iPos
                // still advances, so the progress percentage stays correct.
                if (dsTVDBData != null)
                {
                    if (dsTVDBData.Tables.Count > 0)
                    {
                        bwProgressBar.ReportProgress(20, strings.UpdatingTVShow + "|" + strings.GettingEpisodeInfo + "...|0");

                        // Column 68 is the season key. A change within the same series starts a
                        // new season update.
                        if (dr[68].ToString() != iPrevSeasonID)
                        {
                            iPrevSeasonID = dr[68].ToString();
                            bNewSeason = true;
                        }
                        if (bNewShow)
                        {
                            bwProgressBar.ReportProgress(30, strings.UpdatingSeries + "|" +
                                dr[71].ToString() + "...|0");
                            // UpdateTVDBInfo takes the list and returns it, so statements build up
                            // across every call until the single ExecuteSQL below. The series
                            // update passes empty season and episode values.
                            alSQLLines = UpdateTVDBInfo(dsTVDBData, iPrevSeriesID, "", "", false, alSQLLines);
                        }
                        if (bNewSeason)
                        {
                            bwProgressBar.ReportProgress(60, strings.UpdatingSeason + "|" +
                                NMJCommon.MakeUnsafe(dr[72].ToString()) + "...|" +
                                Convert.ToInt16((iPos / (double)drtTitles.Length * 100)).ToString());

                            // The season is updated using the season key from column 68 and the
                            // value in column 69.
                            alSQLLines = UpdateTVDBInfo(dsTVDBData, iPrevSeasonID, dr[69].ToString(), "", DVDOrder, alSQLLines);
                        }

                        bwProgressBar.ReportProgress(100, strings.Updating + "|" + NMJCommon.MakeUnsafe(dr[1].ToString()) + "...|" +
                        Convert.ToInt16((iPos / (double)drtTitles.Length * 100)).ToString());
                        // Every row gets an episode update keyed by its own ID in column 0, using
                        // columns 69 and 70.
                        alSQLLines = UpdateTVDBInfo(dsTVDBData, dr[0].ToString(), dr[69].ToString(), dr[70].ToString(), DVDOrder, alSQLLines);
                    }
                }
                // iPos counts every row, including rows skipped because no data was found.
                iPos++;
                bNewSeason = false;
                bNewShow = false;
            }
            // With no rows the report shows 100 instead of dividing by zero. Otherwise iPos equals
            // the row count here, which also gives 100.
            bwProgressBar.ReportProgress(100, strings.Updating + "|" + strings.Complete + "...|" +
            Convert.ToInt16(drtTitles.Length > 0 ? (iPos / (double)drtTitles.Length * 100) : 100).ToString());

            //then save it in the db, bye bye
            if (alSQLLines.Count > 0)
            {
                bwProgressBar.ReportProgress(100, strings.UpdatingDB + "|" +
                string.Format(strings.InsertingSQLQueries, alSQLLines.Count.ToString()) + "...|100");

                // Clearing drSavedRow means GetDefaultTVImages skips its local image lookup until
                // a row is saved again.
                drSavedRow = null;
                // All statements run in one call. Nothing is written when no update produced a
                // line.
                NMJCommon.ExecuteSQL(alSQLLines, tbDBPath.Text);
            }
            System.Windows.Forms.Application.UseWaitCursor = false;
        }

        /// <summary>
        /// Builds the poster, thumbnail and wallpaper for one show ID and writes their paths to
        /// VIDEO_POSTERS. A Nodelevel of 1 with a SeasonNo makes the poster search prefer season
        /// banners.
        /// </summary>
        private void GetDefaultSingleTVImages(DataSet dsTVDBData, string ShowIDToUpdate, int Nodelevel, string MediaFilePath,
            string SeasonNo, string Language, string VideoWidth, string AudioCodec, string Rating, string VidCodec)
        {
            // The container type is worked out from the media path and is later fed to
            // MergeTwoImages with the codec, rating and width values.
            string sContainerType = NMJCommon.GetContainerType(MediaFilePath, this.tbDBPath.Text);

            int iWidth = 0;
            int iTemp = 0;
            // A VideoWidth that is not a number leaves the width at 0.
            if (int.TryParse(VideoWidth, out iTemp)) { iWidth = iTemp; }

            // Codes of two or more letters are cut to two ("fr-FR" becomes "fr"). Empty or
            // one-letter values fall back to "en".
            if (Language != "" && Language.Length > 1)
            {
                Language = Language.Substring(0, 2);
            }
            else
            {
                Language = "en";
            }

            bool bRunOnThread = true;
            // bRunOnThread is false when treeView1 needs Invoke, and it is passed on to every
            // DownloadImage call.
            if (this.treeView1.InvokeRequired) { bRunOnThread = false; }

            string sImageSaveName = "";
            string sOutSavePath = "";
            // Banner paths from the TVDB tables are relative, so they are appended to this mirror
            // base.
            string sMirror = NMJCommon.GetTVDBMirror() + "/banners/";
            string sBannerBaseURL = NMJCommon.GetTVDBMirror() + "/banners/_cache/";
            string sImageSearch = "";
            string sSeasonAppend = "";
            string sTitleAppend = "";

            string sInSharePath = "";

            System.Drawing.Image img;
            ArrayList alSQLLines = new System.Collections.ArrayList();

            if ((dsTVDBData != null) && (dsTVDBData.Tables.Contains("Series")))
            {
                // Only the first Series row is used. Its path-safe name is added to every saved
                // file name.
                string sFolderSafeMediaName = NMJCommon.PathSafe(dsTVDBData.Tables["Series"].Rows[0]["SeriesName"].ToString());
                sTitleAppend = "_" + sFolderSafeMediaName;

                //check if we want to use a local image first...
                //POSTERS
                img = null;
                string sLocalFile = "";
                // A local poster next to the media wins over any download. In that case
                // sSeasonAppend stays empty even at season level.
                sLocalFile = this.GetUserImage("POSTER", MediaFilePath);
                if (sLocalFile != "") { img = NMJCommon.ImageFromFile(sLocalFile, false); }
                else if (Nodelevel == 1 && dsTVDBData.Tables.Contains("Banner") && SeasonNo != "")
                {
                    // The season suffix is set only on this branch, so series-level files carry no
                    // season part.
                    sSeasonAppend = "_" + SeasonNo;
                    if (dsTVDBData.Tables["Banner"].Columns.Contains("Season"))
                    {
                        //try and match the season and the language
                        DataRow[] drSeasonBanners = dsTVDBData.Tables["Banner"].Select("Language='" + Language +
                        "' AND BannerType='season' AND Season='" + SeasonNo + "'");

                        // The first matching row is used. The fallback order is a season banner in
                        // the chosen language, then an English season banner, then the series
                        // poster.
                        if (drSeasonBanners.Length > 0)
                        {
                            sImageSearch = sMirror + drSeasonBanners[0]["BannerPath"].ToString();
                            img = NMJCommon.DownloadImage(sImageSearch, bRunOnThread);
                        }
                        else
                        {
                            //otherwise once more with feeling but ... en bannas
                            drSeasonBanners = dsTVDBData.Tables["Banner"].Select("Language='en' AND BannerType='season' AND Season='" + SeasonNo + "'");
                            if (drSeasonBanners.Length > 0)
                            {
                                sImageSearch = sMirror + drSeasonBanners[0]["BannerPath"].ToString();
                                img = NMJCommon.DownloadImage(sImageSearch, bRunOnThread);
                            }
                            else
                            {
                                //as a fallback, this is confusing
                                sImageSearch = sMirror + dsTVDBData.Tables["Series"].Rows[0]["Poster"].ToString();
                                img = NMJCommon.DownloadImage(sImageSearch, bRunOnThread);
                            }
                        }
                    }
                    else
                    {
                        //as a fallback, this is confusing
                        sImageSearch = sMirror + dsTVDBData.Tables["Series"].Rows[0]["Poster"].ToString();
                        img = NMJCommon.DownloadImage(sImageSearch, bRunOnThread);
                    }
                }
                else if (dsTVDBData.Tables["Series"].Rows[0]["Poster"].ToString() != "")
                {
                    // This branch covers series-level nodes, or requests without a season, when
                    // the series has a poster.
                    sImageSearch = sMirror + dsTVDBData.Tables["Series"].Rows[0]["Poster"].ToString();
                    img = NMJCommon.DownloadImage(sImageSearch, bRunOnThread);

                }

                //set the share bit and redirect the relative path if its not a direct database write
                sInSharePath = "";
                // When sMediaDB is "0" and sMediaPath is "1", sDropPath is replaced by "/share/".
                // Otherwise it is simply removed, leaving a relative path.
                if ((sMediaDB == "0") && (sMediaPath == "1")) { sInSharePath = "/share/"; }
                if (img != null)
                {
                    // A clone of the unscaled image is kept because img is resized and merged for
                    // the poster, and the thumbnail is built from the original.
                    Image OrigImage = (Image)img.Clone();

                    //poster save
                    sImageSaveName = "poster_s_" + ShowIDToUpdate + sTitleAppend + sSeasonAppend + ".jpg";

                    img = NMJCommon.resizeImage(img, this.szPoster, this.miKeepAspect.Checked);
                    // The resized image is merged with the width, container, audio codec, rating
                    // and video codec values at poster size.
                    img = NMJCommon.MergeTwoImages(img, iWidth, sContainerType, AudioCodec, Rating, this.szPoster, VidCodec);

                    sOutSavePath = NMJCommon.MakeSafe(this.sNMJFolderPath + @"media\video\poster\" + sImageSaveName);
                    // saveJpeg returns the path that was written, and that path is the one stored
                    // in the database.
                    sOutSavePath = NMJCommon.saveJpeg(sOutSavePath, new Bitmap(img), 100);

                    //path most be relative
                    alSQLLines.Add("UPDATE VIDEO_POSTERS SET POSTER='" + NMJCommon.MakeSafe(sOutSavePath.Replace(this.sDropPath, sInSharePath)
                    .Replace("\\", "/")) + "' WHERE ID='" + ShowIDToUpdate + "'");

                    //thumbnails, make it a copy of the original 
                    sImageSaveName = sImageSaveName.Replace("poster", "thumbnail");
                    // The thumbnail name comes from the poster name, for example
                    // "thumbnail_s_12_Foo_2.jpg". It is built from the unscaled clone at thumbnail
                    // size.
                    OrigImage = NMJCommon.resizeImage(OrigImage, this.szThumbnail, this.miKeepAspect.Checked);
                    OrigImage = NMJCommon.MergeTwoImages(OrigImage, iWidth, sContainerType, AudioCodec, Rating, this.szThumbnail, VidCodec);

                    // Thumbnails go to the thumbnail folder; posters and wallpapers share the
                    // poster folder.
                    sOutSavePath = NMJCommon.MakeSafe(this.sNMJFolderPath + @"media\video\thumbnail\" + sImageSaveName);
                    sOutSavePath = NMJCommon.saveJpeg(sOutSavePath, new Bitmap(OrigImage), 100);

                    //path must be relative
                    alSQLLines.Add("UPDATE VIDEO_POSTERS SET THUMBNAIL='" + NMJCommon.MakeSafe(sOutSavePath.Replace(this.sDropPath, sInSharePath)
                            .Replace("\\", "/")) + "' WHERE ID='" + ShowIDToUpdate + "'");



                }
                // Resetting img keeps a poster from being reused as the wallpaper when no
                // wallpaper is found.
                img = null;

                //WALLPAPERS
                sLocalFile = "";
                // Wallpapers have no season-specific search: a local image, or else the series
                // fanart.
                sLocalFile = this.GetUserImage("WALLPAPER", MediaFilePath);
                if (sLocalFile != "") { img = NMJCommon.ImageFromFile(sLocalFile, false); }
                else if (dsTVDBData.Tables["Series"].Rows[0]["Fanart"].ToString() != "")
                {
                    sImageSearch = sMirror + dsTVDBData.Tables["Series"].Rows[0]["Fanart"].ToString();
                    img = NMJCommon.DownloadImage(sImageSearch, bRunOnThread);
                }

                if (img != null)
                {
                    sImageSaveName = "wallpaper_s_" + ShowIDToUpdate + sTitleAppend + sSeasonAppend + ".jpg";
                    Size szTestThis = new Size();
                    // The 720 size is used only when that option is checked and the database major
                    // version is at least 2.
                    if (this.mi720PWallpapers.Checked && this.iDBMajor >= 2)
                    {
                        szTestThis = this.szWallpaper720;
                    }
                    else
                    {
                        szTestThis = this.szWallpaper;
                    }
                    img = NMJCommon.resizeImage(img, szTestThis, this.miKeepAspect.Checked);

                    // The wallpaper is saved under the poster folder with a "wallpaper_s_" prefix.
                    NMJCommon.MakeSafe(sOutSavePath = this.sNMJFolderPath + @"media\video\poster\" + sImageSaveName);
                    sOutSavePath = NMJCommon.saveJpeg(sOutSavePath, new Bitmap(img), 100);

                    //path must be relative
                    alSQLLines.Add("UPDATE VIDEO_POSTERS SET WALLPAPER='" + NMJCommon.MakeSafe(sOutSavePath.Replace(this.sDropPath, sInSharePath)
                        .Replace("\\", "/")) + "' WHERE ID='" + ShowIDToUpdate + "'");
                }

                //now execute the sql statements
                if (alSQLLines.Count > 0)
                {
                    // This show's statements run together. When no image was found, nothing is
                    // written.
                    NMJCommon.ExecuteSQL(alSQLLines, this.tbDBPath.Text);
                }
            }
        }

        /// <summary>
        /// Builds images for the selected tree node and stores each path twice: under the Name of
        /// the node's first child and under the node's own Name.
        /// </summary>
        private void GetDefaultTVImages(DataSet dsTVDBData, TreeNode SelectedNode, int TabIndex)
        {
            string sMirror = NMJCommon.GetTVDBMirror() + "/banners/";
            string sBannerBaseURL = NMJCommon.GetTVDBMirror() + "/banners/_cache/";

            string sImageSaveName = "";
            string sOutSavePath = "";

            System.Drawing.Image img;
            ArrayList alSQLLines = new System.Collections.ArrayList();

            string sInSharePath = "";
            bool bRunOnThread = true;

            // bRunOnThread is false when toolStrip1 needs Invoke. Every UI update below is also
            // skipped off the UI thread.
            if (this.toolStrip1.InvokeRequired) { bRunOnThread = false; }
            // The node must have at least one child node, because the first child's Name is the
            // first ID updated.
            string sUpdateID = SelectedNode.Nodes[0].Name;

            //if the tree info is now ready to use (including bitmaps) then carry on
            if ((dsTVDBData != null) && (dsTVDBData.Tables.Contains("Series")))
            {
                // DoEvents lets the status label repaint before the blocking download starts.
                if (!this.toolStrip1.InvokeRequired)
                {
                    toolStripStatusLabel1.Text = strings.DownloadingPoster + "...";
                    System.Windows.Forms.Application.DoEvents();
                }
                //posters, use a local image where there is one
                img = null;
                string sLocalFile = "";
                // The local image lookup runs only when drSavedRow is set, using its PATH column.
                // Otherwise the series poster is downloaded.
                if (drSavedRow != null) { sLocalFile = this.GetUserImage("POSTER", drSavedRow["PATH"].ToString()); }
                if (sLocalFile != "") { img = NMJCommon.ImageFromFile(sLocalFile, false); }
                else if (dsTVDBData.Tables["Series"].Rows[0]["Poster"].ToString() != "")
                {
                    string sImageSearch = sMirror + dsTVDBData.Tables["Series"].Rows[0]["Poster"].ToString();
                    img = NMJCommon.DownloadImage(sImageSearch, bRunOnThread);
                }

                //set the share bit and redirect the relative path if its not a direct database write
                sInSharePath = "";
                // This uses the same rule as the single-show method: "/share/" or an empty prefix
                // replaces sDropPath.
                if ((sMediaDB == "0") && (sMediaPath == "1")) { sInSharePath = "/share/"; }
                if (img != null)
                {
                    //make the dirty bit safe for the filename
                    if (SelectedNode.Level == 1 && TabIndex == 0)
                    {
                        // On tab 0, a level-1 node takes its file name from its parent. For
                        // example, a parent named 7 with text "Foo" gives "poster_s_7_Foo.jpg".
                        // Any other node uses its own name and text.
                        sImageSaveName = "poster_s_" + SelectedNode.Parent.Name + "_" + NMJCommon.PathSafe(SelectedNode.Parent.Text) + ".jpg";
                    }
                    else
                    {
                        sImageSaveName = "poster_s_" + SelectedNode.Name + "_" + NMJCommon.PathSafe(SelectedNode.Text) + ".jpg";
                    }
                    if (!this.pbPoster.InvokeRequired)
                    {
                        // The unscaled image is shown first, then replaced with the saved file
                        // once it has been written.
                        this.pbPoster.Image = img;
                    }
                    img = NMJCommon.resizeImage(img, this.szPoster, this.miKeepAspect.Checked);

                    sOutSavePath = NMJCommon.MakeSafe(this.sNMJFolderPath + @"media\video\poster\" + sImageSaveName);
                    sOutSavePath = NMJCommon.saveJpeg(sOutSavePath, new Bitmap(img), 100);

                    if (!this.pbPoster.InvokeRequired)
                    {
                        // Loading back the saved file shows what was written, and the tooltip
                        // shows its path.
                        this.pbPoster.Image = NMJCommon.ImageFromFile(sOutSavePath, false);
                        this.toolTip1.SetToolTip(this.pbPoster, sOutSavePath);
                    }

                    //path must be relative
                    alSQLLines.Add("UPDATE VIDEO_POSTERS SET POSTER='" + NMJCommon.MakeSafe(sOutSavePath.Replace(this.sDropPath, sInSharePath)
                        .Replace("\\", "/")) + "' WHERE ID='" + sUpdateID + "'");

                    // The second statement updates the node's own row, so each image path is
                    // stored in two VIDEO_POSTERS rows.
                    alSQLLines.Add("UPDATE VIDEO_POSTERS SET POSTER='" + NMJCommon.MakeSafe(sOutSavePath.Replace(this.sDropPath, sInSharePath)
                        .Replace("\\", "/")) + "' WHERE ID='" + SelectedNode.Name + "'");
                    if (!this.statusStrip1.InvokeRequired)
                    {
                        // The progress bar steps by one but never goes past its maximum.
                        if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum) { toolStripProgressBar1.Value += 1; }
                        this.statusStrip1.Update();
                        toolStripStatusLabel1.Text = strings.DownloadingThumbnail + "...";
                        System.Windows.Forms.Application.DoEvents();

                        // The thumbnail box briefly shows the poster-sized image before the
                        // thumbnail is made.
                        pbThumbnail.Image = img;
                    }
                    //thumbnails, make it a copy of the original 
                    sImageSaveName = sImageSaveName.Replace("poster", "thumbnail");
                    // The thumbnail is resized from the poster-sized image rather than from the
                    // download.
                    img = NMJCommon.resizeImage(img, this.szThumbnail, this.miKeepAspect.Checked);

                    sOutSavePath = NMJCommon.MakeSafe(this.sNMJFolderPath + @"media\video\thumbnail\" + sImageSaveName);
                    sOutSavePath = NMJCommon.saveJpeg(sOutSavePath, new Bitmap(img), 100);

                    alSQLLines.Add("UPDATE VIDEO_POSTERS SET THUMBNAIL='" + NMJCommon.MakeSafe(sOutSavePath.Replace(this.sDropPath, sInSharePath)
                       .Replace("\\", "/")) + "' WHERE ID='" + sUpdateID + "'");

                    alSQLLines.Add("UPDATE VIDEO_POSTERS SET THUMBNAIL='" + NMJCommon.MakeSafe(sOutSavePath.Replace(this.sDropPath, sInSharePath)
                        .Replace("\\", "/")) + "' WHERE ID='" + SelectedNode.Name + "'");
                    if (!this.pbThumbnail.InvokeRequired)
                    {
                        this.pbThumbnail.Image = NMJCommon.ImageFromFile(sOutSavePath, false);
                        if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum) { toolStripProgressBar1.Value += 1; }
                        this.statusStrip1.Update();
                        toolStripStatusLabel1.Text = strings.DownloadingWallpaper + "...";
                        System.Windows.Forms.Application.DoEvents();
                        this.statusStrip1.Update();
                    }
                }
                img = null;

                //WALLPAPERS
                sLocalFile = "";
                // The wallpaper follows the same order: a local file for drSavedRow's PATH, then
                // the series fanart.
                if (drSavedRow != null) { sLocalFile = this.GetUserImage("WALLPAPER", drSavedRow["PATH"].ToString()); }
                if (sLocalFile != "") { img = NMJCommon.ImageFromFile(sLocalFile, false); }
                else if (dsTVDBData.Tables["Series"].Rows[0]["Fanart"].ToString() != "")
                {
                    string sImageSearch = sMirror + dsTVDBData.Tables["Series"].Rows[0]["Fanart"].ToString();
                    img = NMJCommon.DownloadImage(sImageSearch, bRunOnThread);
                }

                if (img != null)
                {
                    //make the dirty bit safe for the filename
                    if (SelectedNode.Level == 1 && TabIndex == 0)
                    {
                        // The file name follows the same parent-or-self rule as the poster, with a
                        // "wallpaper_s_" prefix.
                        sImageSaveName = "wallpaper_s_" + SelectedNode.Parent.Name + "_" + NMJCommon.PathSafe(SelectedNode.Parent.Text) + ".jpg";
                    }
                    else
                    {
                        sImageSaveName = "wallpaper_s_" + SelectedNode.Name + "_" + NMJCommon.PathSafe(SelectedNode.Text) + ".jpg";
                    }
                    if (!this.toolStrip1.InvokeRequired)
                    {
                        toolStripStatusLabel1.Text = strings.ResizingImage + "...";
                        System.Windows.Forms.Application.DoEvents();
                        this.statusStrip1.Update();

                        this.pbWallpaper.Image = img;
                    }
                    Size szTestThis = new Size();
                    // The 720 wallpaper size needs both the menu option and a database major
                    // version of 2 or higher.
                    if (this.mi720PWallpapers.Checked && this.iDBMajor >= 2)
                    {
                        szTestThis = this.szWallpaper720;
                    }
                    else
                    {
                        szTestThis = this.szWallpaper;
                    }
                    img = NMJCommon.resizeImage(img, szTestThis, this.miKeepAspect.Checked); ;


                    // Like the single-show method, this saves the wallpaper into the poster
                    // folder.
                    NMJCommon.MakeSafe(sOutSavePath = this.sNMJFolderPath + @"media\video\poster\" + sImageSaveName);
                    sOutSavePath = NMJCommon.saveJpeg(sOutSavePath, new Bitmap(img), 100);

                    if (!this.pbWallpaper.InvokeRequired)
                    {
                        this.pbWallpaper.Image = NMJCommon.ImageFromFile(sOutSavePath, false);
                        this.toolTip1.SetToolTip(this.pbWallpaper, sOutSavePath);
                    }

                    //path must be relative
                    alSQLLines.Add("UPDATE VIDEO_POSTERS SET WALLPAPER='" + NMJCommon.MakeSafe(sOutSavePath.Replace(this.sDropPath, sInSharePath)
                        .Replace("\\", "/")) + "' WHERE ID='" + sUpdateID + "'");

                    alSQLLines.Add("UPDATE VIDEO_POSTERS SET WALLPAPER='" + NMJCommon.MakeSafe(sOutSavePath.Replace(this.sDropPath, sInSharePath)
                        .Replace("\\", "/")) + "' WHERE ID='" + SelectedNode.Name + "'");

                }

                //now execute the sql statements
                if (alSQLLines.Count > 0)
                {
                    // All statements for both IDs run in one call, and only when at least one
                    // image was saved.
                    NMJCommon.ExecuteSQL(alSQLLines, this.tbDBPath.Text);
                }
            }
        }
        /// <summary>
        /// Returns the path of an existing local image beside the media, or "" when none is found.
        /// The search order is a name based on the media, then folder.&lt;ext&gt;, then a bare
        /// &lt;ext&gt; file in the folder.
        /// </summary>
        private string GetUserImage(string ImageType, string MediaPath)
        {
            string path = "";
            string sSaveName = "";
            string sExportPath = "";
            string[] sPath;
            // A path containing "/" is treated as a player path and translated. Element 3 of the
            // result holds the Windows path used from here on.
            if (MediaPath.Contains(@"/"))
            {
                sPath = NMJCommon.PCHToWindowsPath(MediaPath, this.tbDBPath.Text);
                MediaPath = sPath[3]; //the translated path to work with
            }
            //have to reverse engineer to get it from the unsplit export path
            MediaPath = NMJCommon.GetFolderRipPath(MediaPath, this.tbDBPath.Text);
            // When MediaPath is a file rather than an existing folder, the search folder is its
            // parent. Otherwise the path itself is the folder.
            if ((MediaPath.Contains("\\")) && (Directory.Exists(MediaPath) == false))
            {
                sExportPath = MediaPath.Substring(0, MediaPath.LastIndexOf("\\"));
            }
            else
            {
                sExportPath = MediaPath;
            }

            sSaveName = "";
            string sExtension = "";
            // WALLPAPER looks for "fanart.jpg" and POSTER for "jpg". Any other type leaves the
            // extension empty.
            if (ImageType == "WALLPAPER") { sExtension = "fanart.jpg"; }
            if (ImageType == "POSTER") { sExtension = "jpg"; }

            if (Directory.Exists(sExportPath))
            {
                if (MediaPath.Contains("."))
                {
                    // For example, "D:\TV\Show\ep1.avi" gives "D:\TV\Show\ep1.jpg" for a poster
                    // and "D:\TV\Show\ep1.fanart.jpg" for a wallpaper.
                    sSaveName = MediaPath.Substring(0, MediaPath.LastIndexOf(".")) + "." + sExtension;
                }
                else
                {
                    // A folder path without a dot is named after its last folder, so "D:\TV\Show"
                    // gives "D:\TV\Show\Show.jpg".
                    string sTempSave = MediaPath;
                    if (MediaPath.EndsWith(@"\"))
                    {
                        sTempSave = sTempSave.Substring(0, sTempSave.Length - 1);
                    }
                    sTempSave = sTempSave.Substring(sTempSave.LastIndexOf(@"\"));
                    sSaveName = MediaPath + sTempSave + "." + sExtension;
                }
                //now test if this exists
                if (File.Exists(sSaveName))
                {
                    path = sSaveName;
                }
                else
                {
                    // The second try is folder.jpg, or folder.fanart.jpg for wallpapers, in the
                    // search folder.
                    sSaveName = sExportPath + "\\" + "folder." + sExtension;
                    if (File.Exists(sSaveName))
                    {
                        path = sSaveName;
                    }
                    else
                    {
                        // The last try is the bare extension as a file name, such as "fanart.jpg"
                        // for wallpapers.
                        sSaveName = sExportPath + "\\" + sExtension;
                        if (File.Exists(sSaveName))
                        {
                            path = sSaveName;
                        }
                    }
                }
            }
            // An empty result means the folder does not exist or none of the candidates were
            // found.
            return path;
        }

    } // frmMain
} // Namespace
