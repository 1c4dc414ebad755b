/*
 * Repairs TV records in the database, bulk-fills missing show artwork, and handles a few tree-view
 * menu and double-click actions. FixTV runs four repair passes over EPISODES and SHOWS. Each pass
 * queues SQL in a list and executes it before the next query runs, so later passes see earlier
 * deletions and inserts. The bulk image fill starts bwProgressBar with RunType "BULKVIDEOIMAGES"
 * and sets QueryLanguage first. bwBulkVideoImages then downloads images per show and passes them
 * to SavePoster, SaveThumbnail and SaveWallpaper. Each of those writes a JPEG to disk and appends
 * an UPDATE to a shared list, which runs once at the end of the scan.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        /// <summary>
        /// Repairs orphaned and duplicate TV links in four passes: duplicate episode rows, episodes
        /// pointing at missing shows, missing series rows and missing season rows. Every row
        /// deleted or added is described in alErrors and shown in a dialog at the end. When nothing
        /// changed, a completion message box is shown instead.
        /// </summary>
        private void FixTV()
        {
            // alErrors collects the user-facing lines for the results dialog; alSQL is the queued
            // batch, cleared after each pass executes.
            ArrayList alErrors = new ArrayList();
            ArrayList alSQL = new ArrayList();
            // Set whenever any pass executes statements; it decides between refreshing the series
            // list with the results dialog and the plain completion message.
            bool bUpdate = false;
            DataTable dtTemp;
            string sTitle;
            
            //1. Check to see if there are multiple rows with the same episode id, then delete them
            dtTemp = NMJCommon.GetTable("SELECT * FROM EPISODES ORDER BY EPISODE_ID, SERIES_ID", tbDBPath.Text);
            if (dtTemp.Rows.Count > 0)
            {
                string sEpisodeID = "";
                string sSeriesID = "";
                // Example: rows (E5,S1,id10), (E5,S1,id11), (E5,S2,id12). Row 10 starts the group.
                // Row 11 has the same series and is kept. Row 12 has a different series from row
                // 10 and is deleted. sSeriesID is not updated inside a group, so every later row
                // whose series differs from the first is deleted.
                foreach (DataRow drRow in dtTemp.Rows)
                {
                    if (drRow["EPISODE_ID"].ToString() == sEpisodeID)
                    {
                        //if it's the same, series ids should be different, because if they were also the same, the entire record would have been the same
                        if (sSeriesID != drRow["SERIES_ID"].ToString())
                        {
                            alSQL.Add("DELETE FROM EPISODES WHERE ID='" + drRow["ID"].ToString() + "'");
                            alErrors.Add(strings.DeletedEpisodeRecord + " " + drRow["ID"].ToString() + " " +strings.AsItHasNoLinks+".");
                        }
                    }
                    else
                    {
                        sSeriesID = drRow["SERIES_ID"].ToString();
                        sEpisodeID = drRow["EPISODE_ID"].ToString();
                    }
                }
            }
            // Executing here, before the next query, keeps the deleted rows out of the join below.
            if (alSQL.Count > 0)
            {
                NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                bUpdate = true;
                alSQL.Clear();
            }
            //2. a. check to see if there is a link to the show not on the show table, in that case just delete the link. 
            dtTemp = NMJCommon.GetTable("SELECT * FROM EPISODES LEFT OUTER JOIN SHOWS ON SHOWS.ID=EPISODES.EPISODE_ID WHERE SHOWS.ID IS NULL", tbDBPath.Text);
            if (dtTemp.Rows.Count > 0)
            {
                foreach (DataRow drRow in dtTemp.Rows)
                {
                    alSQL.Add("DELETE FROM EPISODES WHERE ID='" + drRow["ID"].ToString() + "'");
                    alErrors.Add(strings.DeletedEpisodeRecord + " " + drRow["ID"].ToString() + " " + strings.AsItHasNoLinks + ".");
                }
            }
            if (alSQL.Count > 0)
            {
                NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                bUpdate = true;
                alSQL.Clear();
            }
            
            //2. Check if there is a link to a series that does not have that series as a show, make an entry
            dtTemp = NMJCommon.GetTable("SELECT * FROM EPISODES LEFT OUTER JOIN SHOWS ON SHOWS.ID=EPISODES.SERIES_ID WHERE SHOWS.ID IS NULL ORDER BY EPISODES.SERIES_ID", tbDBPath.Text);
            if (dtTemp.Rows.Count > 0)
            {
                string sSeriesID = "";
                foreach (DataRow drRow in dtTemp.Rows)
                {
                    // The first row of a group inserts the series with TOTAL_ITEM 1, and each
                    // further row queues an increment. Example: three orphan episodes for series
                    // 77 produce one INSERT and two UPDATEs, leaving TOTAL_ITEM at 3 once the
                    // batch runs in order.
                    if (sSeriesID != drRow["SERIES_ID"].ToString())
                    {
                        sTitle = "";
                        // The series name is recovered from the video file of this episode. If no
                        // video is linked, sTitle stays empty and the default name is used.
                        object objPath = NMJCommon.GetDBObject("SELECT PATH FROM VIDEOS, SHOWS_VIDEOS WHERE SHOWS_VIDEOS.SHOWS_ID='" + drRow["EPISODE_ID"].ToString() + "' AND SHOWS_VIDEOS.VIDEOS_ID=VIDEOS.ID", tbDBPath.Text);
                        if (objPath != null)
                        {
                            sTitle = objPath.ToString();
                        }
                        string sSeriesName = "-Fixed Series-";
                        // An empty path keeps the "-Fixed Series-" name. Otherwise only the text
                        // after the last '/' is parsed, so the directory part cannot affect the
                        // parsed series name.
                        if (sTitle.Trim() != "")
                        {
                            //we remove the container type, probably should have done that before, but doesn't matter, it's already in the NMJ DB
                            if (sTitle.Contains("/"))
                            {
                                sTitle = sTitle.Substring(sTitle.LastIndexOf('/') + 1);
                            }
                            string[] saEpisode = NMJCommon.GetEpisodeDetails(sTitle);
                            // Element 0 of GetEpisodeDetails is used as the series name; a blank
                            // value falls back to the default name.
                            if (saEpisode[0].Trim() != "")
                            {
                                sSeriesName = saEpisode[0].Trim() + " (Added By Fix TV)";
                            }
                        }
                        string sSearchTitle = NMJCommon.MakeSafe(NMJCommon.ProcessArticle(sSeriesName));
                        // The new row is written with UPDATE_STATE 6 and TITLE_TYPE 2, the same
                        // type value that bwBulkVideoImages treats as a series.
                        alSQL.Add("INSERT INTO SHOWS(ID, TITLE, SEARCH_TITLE, UPDATE_STATE, TITLE_TYPE, TOTAL_ITEM) VALUES('" + drRow["SERIES_ID"].ToString() + "', '" + NMJCommon.MakeSafe(sSeriesName) + "', '"+sSearchTitle+"', '6', '2', '1')");
                        alErrors.Add(strings.AddedSeries + " (" + drRow["SERIES_ID"].ToString() + ") " + sSeriesName+".");
                        sSeriesID = drRow["SERIES_ID"].ToString();
                    }
                    else
                    {
                        alSQL.Add("UPDATE SHOWS SET TOTAL_ITEM=TOTAL_ITEM + 1 WHERE ID='" + drRow["SERIES_ID"].ToString() + "'");
                    }
                }
            }
            // This batch must run before the season pass, because the season pass reads the series
            // title from SHOWS, including series rows just inserted here.
            if (alSQL.Count > 0)
            {
                NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                bUpdate = true;
                alSQL.Clear();
            }

            //we link the seasons table any other tables are fixed
            DataTable dtSeason = NMJCommon.GetTable("SELECT * FROM EPISODES LEFT OUTER JOIN SHOWS ON SHOWS.ID=EPISODES.SEASON_ID WHERE SHOWS.ID IS NULL", tbDBPath.Text);
            if (dtSeason.Rows.Count > 0)
            {
                foreach (DataRow drRow in dtSeason.Rows)
                {
                    // The season title is built from its parent series title. If the series row is
                    // still missing, the episode is skipped and no season is created for it.
                    dtTemp = NMJCommon.GetTable("SELECT * FROM SHOWS WHERE SHOWS.ID='" + drRow["SERIES_ID"].ToString() + "'", tbDBPath.Text);
                    if (dtTemp.Rows.Count > 0)
                    {
                        //now check if we have not linked them already
                        string sTemp = dtTemp.Rows[0]["TITLE"].ToString();
                        string sSeasonNo = drRow["SEASON"].ToString();
                        // Example: series title "Lost", season wording "Season" and season 2 give
                        // "Lost Season 2".
                        string sSeasonName = sTemp + " " + tsmSeasonWording.Text + " " + sSeasonNo;
                        bool blFound = false;
                        // alSQL holds only season INSERTs at this point, so finding the season
                        // name text in any queued statement means this season was already queued
                        // by an earlier episode row.
                        foreach (string sLink in alSQL)
                        {
                            if (sLink.Contains(sSeasonName))
                            {
                                blFound = true;
                            }
                        }
                        if (!blFound)
                        {
                            alErrors.Add(string.Format(strings.AddedRecord,sTemp + " "+tsmSeasonWording.Text+" "+ sSeasonNo+" "));
                            string sTempSeaName = NMJCommon.MakeSafe(sTemp + " " + tsmSeasonWording.Text + " " + sSeasonNo);
                            if (miMakeTitlesAllCapitals.Checked)
                            {
                                sTempSeaName = sTempSeaName.ToUpper();
                            }

                            // TOTAL_ITEM for the new season is the number of episodes that already
                            // reference this SEASON_ID. If the count query returns null, the value
                            // stays "0".
                            object objEpTotal = NMJCommon.GetDBObject("SELECT count(*) FROM EPISODES WHERE SEASON_ID='" + drRow["SEASON_ID"].ToString() + "'", tbDBPath.Text);
                            string sTotalEps = "0";
                            if (objEpTotal != null)
                            {
                                //we take the total number of episodes as the record says they should be
                                sTotalEps = objEpTotal.ToString();
                            }
                            // TITLE_TYPE 5 marks the row as a season, the value bwBulkVideoImages
                            // handles as the season case. SEARCH_TITLE passes through
                            // ProcessArticle, while TITLE may be uppercased by the menu option.
                            alSQL.Add("INSERT INTO SHOWS (ID, TITLE, SEARCH_TITLE, UPDATE_STATE, TITLE_TYPE, TOTAL_ITEM) VALUES('" + drRow["SEASON_ID"].ToString() + "', '" + sTempSeaName + "', '" + NMJCommon.ProcessArticle(NMJCommon.MakeSafe(sTemp) + " " + tsmSeasonWording.Text + " " + sSeasonNo) + "', '6', '5', '" + sTotalEps + "')");
                        }
                    }
                }
            }

            if (alSQL.Count > 0)
            {
                NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                bUpdate = true;
                alSQL.Clear();
            }

            if (bUpdate)
            {
                //if we had errors, we want to display them
                SetupSeriesSeasonList();
                if (alErrors.Count > 0)
                {
                    frmErrorList frmErrors = new frmErrorList();
                    frmErrors.Text = strings.RecordsFixed;
                    frmErrors.alErrors = alErrors;
                    frmErrors.ShowDialog();
                    // Tab index 1 is reloaded only after the dialog closes, so its contents match
                    // the repaired data.
                    if (tabControl1.SelectedIndex==1)
                    {
                        LoadAll();
                    }
                }
            }
            else
            {
                MessageBox.Show(strings.Complete);
            }
            if (blDebug)
            {
                NMJCommon.DumpArrlist("SeasonFix.txt", alSQL);
            }
        }

        /// <summary>
        /// Starts the bulk image scan on a background worker and blocks the UI with a modal
        /// progress form that offers a cancel button.
        /// </summary>
        private void miFillInMissingVideoImages_Click(object sender, EventArgs e)
        {
            //this is where we go through all the blank image entries in the video image and try to fill them in with some images
            //we do that only for movies and shows. 

            //first we need to know the language
            QueryLanguage = tscboLanguage.Text;

            // The RunType string travels to the shared DoWork handler as the RunWorkerAsync
            // argument, and that handler selects the work to run.
            AddBackWorkParams Params = new AddBackWorkParams();
            Params.RunType = "BULKVIDEOIMAGES";
            frmThreadProgress = new frmProgress();
            bwProgressBar = new BackgroundWorker();
            bwProgressBar.WorkerReportsProgress = true;
            bwProgressBar.DoWork += new DoWorkEventHandler(bwProgressBar_DoWork);
            bwProgressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwProgressBar_RunWorkerCompleted);
            bwProgressBar.ProgressChanged += new ProgressChangedEventHandler(bwProgressBar_ProgressChanged);
            // The worker is started before ShowDialog, because ShowDialog does not return until
            // the progress form closes.
            bwProgressBar.RunWorkerAsync(Params);
            frmThreadProgress.Text = strings.ScanForMissingImages;
            frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
            frmThreadProgress.ShowCancel = true;
            frmThreadProgress.ShowDialog();
        }

        /// <summary>
        /// Runs on the worker thread. For every show, series or season that has a VIDEO_POSTERS row
        /// with at least one blank image column, it fetches artwork. The fetch goes through TVDB
        /// for types 2 and 5, and through frmSelectShowImages.GetFirstImages for the others. Images
        /// are saved to disk immediately, while their database UPDATEs are queued and executed
        /// together after the loop.
        /// </summary>
        private void bwBulkVideoImages()
        {
            //here we fill in the missing video images - videos_posters needs its jpg for poster and thumbnail, and for those that are wallpaper enabled, wallpaper
            
            string sBanner = NMJCommon.GetTVDBMirror() + "/banners/";
            ArrayList alSQL = new ArrayList();

            //We get rows in shows, where we do have video_posters entry, but one or all the three jpg files are blank.
            //now we just go through all video posters, where we don't have any three fills. 
            //we need a bit of wiggle room in case there are missing records
            DataTable dtShows = NMJCommon.GetTable("SELECT SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT) AS REAL_TTID, VIDEO_POSTERS.* " +
                "FROM SHOWS, VIDEO_POSTERS WHERE  " +
                "VIDEO_POSTERS.ID=SHOWS.ID AND (SHOWS.CONTENT_TTID <> '' OR SHOWS.TTID <> '')" +
                "AND (NOT(SHOWS.CONTENT_TTID is null) OR NOT(SHOWS.TTID is null)) " +
                "AND SHOWS.TITLE_TYPE IN ('1', '2', '4', '5', '6') " +
                "AND (VIDEO_POSTERS.POSTER is null OR VIDEO_POSTERS.THUMBNAIL is null OR VIDEO_POSTERS.WALLPAPER is null OR VIDEO_POSTERS.POSTER = '' OR VIDEO_POSTERS.THUMBNAIL= '' OR VIDEO_POSTERS.WALLPAPER = '') " +
                "ORDER BY SHOWS.CONTENT_TTID", tbDBPath.Text);
            
            // Nothing is reported, not even the completion message, when no rows match or the scan
            // was cancelled before it started.
            if (dtShows.Rows.Count > 0 && !ProgressCancelled)
            {
                bwProgressBar.ReportProgress(0, strings.Updating + ":|" + strings.ProcessingBlankEntries + "...|0");
                
                int iCount = 0;
                foreach (DataRow drRow in dtShows.Rows)
                {
                    // Progress text has three '|'-separated parts, the last being the percentage
                    // done. Example: iCount 3 of 12 rows gives 3/12*100 = 25. Convert.ToInt16
                    // rounds to the nearest even number on .5, so 1 of 8 (12.5) reports 12.
                    bwProgressBar.ReportProgress(0, strings.Updating + ":" + drRow["TITLE"].ToString() + "||" + Convert.ToString(Convert.ToInt16((double)iCount / dtShows.Rows.Count * 100)));
                    // After a cancel, the remaining rows are skipped without incrementing iCount,
                    // but the updates already queued are still executed after the loop.
                    if (!ProgressCancelled)
                    {
                        string sTempPoster = "";
                        frmSelectShowImages ShowImages = new frmSelectShowImages();
                        ShowImages.SeasonNo = "";
                        object objPath = null; object objUnknown = null;
                        // A video path is needed for codec and container overlays. A series (2) or
                        // season (5) has no video of its own, so the first episode found for it
                        // supplies one. Any other type is linked to its video directly through
                        // SHOWS_VIDEOS.
                        switch (drRow["TITLE_TYPE"].ToString())
                        {
                            case "2":
                                objUnknown = NMJCommon.GetDBObject("SELECT EPISODE_ID FROM EPISODES WHERE SERIES_ID='" + drRow["ID"].ToString() + "' LIMIT 1", sDBPath);
                                if (objUnknown != null)
                                {
                                    objPath = NMJCommon.GetDBObject("SELECT VIDEOS.PATH FROM VIDEOS,SHOWS_VIDEOS WHERE SHOWS_VIDEOS.SHOWS_ID='" + objUnknown.ToString() + "' AND SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID LIMIT 1", sDBPath);
                                }
                                break;
                            case "5":
                                objUnknown = NMJCommon.GetDBObject("SELECT EPISODE_ID FROM EPISODES WHERE SEASON_ID='" + drRow["ID"].ToString() + "' LIMIT 1", sDBPath);
                                if (objUnknown != null)
                                {
                                    objPath = NMJCommon.GetDBObject("SELECT VIDEOS.PATH FROM VIDEOS,SHOWS_VIDEOS WHERE SHOWS_VIDEOS.SHOWS_ID='" + objUnknown + "' AND SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID LIMIT 1", sDBPath);
                                }
                                break;
                            default:
                                objPath = NMJCommon.GetDBObject("SELECT VIDEOS.PATH FROM VIDEOS,SHOWS_VIDEOS WHERE SHOWS_VIDEOS.SHOWS_ID='" + drRow["ID"].ToString() + "' AND SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID LIMIT 1", sDBPath);
                                break;
                        }

                        string sPath = objPath != null ? objPath.ToString() : "";
                        string[] saMedia = NMJCommon.PCHToWindowsPath(sPath, tbDBPath.Text);
                        string sFilename = "";
                        // Element 3 of PCHToWindowsPath's result is the path used from here on. If
                        // it is null, the loop body below is skipped and this row gets no images.
                        sPath = saMedia[3];
                        // The body always ends at the final break, so it runs at most once per
                        // row.
                        while (sPath != null)//this gives us a place to break out from using goto - we want to do the same operations multiple moves.
                        {
                            string sAudioCodec = "";
                            int iVideoWidth = 0;
                            // The "!" default matches the "a!b" shape built from media-info fields
                            // 8 and 9, so overlay code always receives the same two-part form.
                            string sRating = "!";
                            string sContainerType = "";
                            // Media info is read only when audio or codec overlays are enabled.
                            // The list must have more than nine entries, because indexes 0, 4, 8
                            // and 9 are read.
                            if (NMJCommon.GetParam("OverlayAudioOn", "") == "True" || NMJCommon.GetParam("OverlayCodecOn", "") == "True")
                            {
                                ArrayList alMediaInfo = NMJCommon.GetMediaInfo(sPath);
                                if (alMediaInfo != null)
                                {
                                    if (alMediaInfo.Count > 9)
                                    {
                                        sAudioCodec = alMediaInfo[4].ToString();
                                        sRating = alMediaInfo[8] + "!" + alMediaInfo[9];
                                        int.TryParse(alMediaInfo[0].ToString(), out iVideoWidth);
                                    }
                                }
                            }
                            // The container type is looked up only when overlays are on; otherwise
                            // it stays empty and is passed on as such.
                            if (NMJCommon.GetParam("OverlaysOn", "") == "True")
                            {
                                sContainerType = NMJCommon.GetContainerType(sPath, tbDBPath.Text);
                            }

                            if (drRow["TITLE_TYPE"].ToString() == "2"
                                || drRow["TITLE_TYPE"].ToString() == "5")
                            {
                                ShowImages.TVType = drRow["TITLE_TYPE"].ToString() == "2" ? "SERIES" : "SEASON";
                                // Seasons need their season number to pick a season banner. It
                                // comes from the first episode that carries this SEASON_ID.
                                if (drRow["TITLE_TYPE"].ToString() == "5")
                                {
                                    //we need to know the season for which we want to do
                                    string sSeasonNumber = "";
                                    object objSeasonNumber = NMJCommon.GetDBObject("SELECT SEASON FROM EPISODES WHERE SEASON_ID='" + drRow["ID"].ToString() + "' LIMIT 1", tbDBPath.Text);
                                    if (objSeasonNumber != null)
                                    {
                                        sSeasonNumber = objSeasonNumber.ToString();
                                    }
                                    if ((drRow["TTID"] != null && drRow["TTID"].ToString() != "") || (drRow["REAL_TTID"] != null && drRow["REAL_TTID"].ToString() != ""))
                                    {
                                        //we get the Wallpaper
                                        DataSet dsWebData;
                                        // TTID is preferred over REAL_TTID for the search, and the
                                        // two-letter language and the menu timeout are passed
                                        // along.
                                        if (drRow["TTID"] != null && drRow["TTID"].ToString() != "")
                                        {
                                            dsWebData = NMJCommon.TVDBSearch(true, drRow["TTID"].ToString(), QueryLanguage.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text));
                                        }
                                        else
                                        {
                                            dsWebData = NMJCommon.TVDBSearch(true, drRow["REAL_TTID"].ToString(), QueryLanguage.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text));
                                        }
                                        if (dsWebData != null && dsWebData.Tables.Count > 0)
                                        {
                                            Image imPosterWallpapers;
                                            imPosterWallpapers = null;
                                            // Without a Banner table or a season number, the code
                                            // falls through to the series poster below, provided
                                            // the series has one.
                                            if (dsWebData.Tables.Contains("Banner") && sSeasonNumber != "")
                                            {
                                                bwProgressBar.ReportProgress(0, strings.Updating + ":" + drRow["TITLE"].ToString() + "|Grabbing Image|" + Convert.ToString(Convert.ToInt16((double)iCount / dtShows.Rows.Count * 100)));
                                                //for seasons we pull either the season entry that matches the episoe number of the season, or we refresh the poster entry with the match for the serie
                                                if (dsWebData.Tables["Banner"].Columns.Contains("Season"))
                                                {
                                                    DataRow[] drBanners;
                                                    //1: language and we try case-insensitively
                                                    drBanners = dsWebData.Tables["Banner"].Select("Language='" + QueryLanguage.Substring(0, 2) + "' AND BannerType='season' AND Season='" + sSeasonNumber + "'");
                                                    if (drBanners.Length > 0)
                                                    {
                                                        //first we try with the same language as the user request.
                                                        sTempPoster = sBanner + drBanners[0]["BannerPath"];
                                                        imPosterWallpapers = NMJCommon.DownloadImage(sTempPoster, false);
                                                    }
                                                    else
                                                    {
                                                        //if this is not there, we take the poster of the series
                                                        sTempPoster = sBanner + dsWebData.Tables["Series"].Rows[0]["Poster"];
                                                        imPosterWallpapers = NMJCommon.DownloadImage(sTempPoster, false);
                                                    }
                                                }
                                                else
                                                {
                                                    sTempPoster = sBanner + dsWebData.Tables["Series"].Rows[0]["Poster"];
                                                    imPosterWallpapers = NMJCommon.DownloadImage(sTempPoster, false);
                                                }
                                            }
                                            else if (dsWebData.Tables["Series"].Rows[0]["Poster"].ToString() != "")
                                            {
                                                sTempPoster = sBanner + dsWebData.Tables["Series"].Rows[0]["Poster"].ToString();
                                                imPosterWallpapers = NMJCommon.DownloadImage(sTempPoster, false);
                                            }
                                            // For a season, the one downloaded image becomes both
                                            // the poster and the thumbnail. Unlike the series
                                            // branch, existing POSTER and THUMBNAIL values are not
                                            // checked first.
                                            if (imPosterWallpapers != null)
                                            {
                                                bwProgressBar.ReportProgress(66, strings.Updating + ":" + drRow["TITLE"].ToString() + "|" + strings.Updating + " Poster/Thumbnail|" + Convert.ToString(Convert.ToInt16((double)iCount / dtShows.Rows.Count * 100)));
                                                sFilename = NMJCommon.MakeUnsafe(drRow["TITLE"].ToString());
                                                alSQL = SavePoster(alSQL, NMJCommon.PathSafe(sFilename) + ".jpg", drRow["ID"].ToString(), imPosterWallpapers, iVideoWidth, sContainerType, sRating, drRow["RATING"].ToString(), sAudioCodec);
                                                alSQL = SaveThumbnail(alSQL, NMJCommon.PathSafe(sFilename) + ".jpg", drRow["ID"].ToString(), imPosterWallpapers, iVideoWidth, sContainerType, sRating, drRow["RATING"].ToString(), sAudioCodec);
                                            }
                                            imPosterWallpapers = null;
                                            // The wallpaper always comes from the series Fanart.
                                            // An empty Fanart value leaves the season's wallpaper
                                            // untouched.
                                            if (dsWebData.Tables["Series"].Rows[0]["Fanart"].ToString() != "")
                                            {
                                                //we deal with wallpaper
                                                bwProgressBar.ReportProgress(100, strings.Updating + ":" + drRow["TITLE"].ToString() + "|Grabbing Wallpaper|" + Convert.ToString(Convert.ToInt16((double)iCount / dtShows.Rows.Count * 100)));
                                                sTempPoster = sBanner + dsWebData.Tables["Series"].Rows[0]["Fanart"].ToString();
                                                imPosterWallpapers = NMJCommon.DownloadImage(sTempPoster, false);
                                                if (imPosterWallpapers != null)
                                                {
                                                    sFilename = NMJCommon.MakeUnsafe(drRow["TITLE"].ToString());
                                                    alSQL = SaveWallpaper(alSQL, NMJCommon.PathSafe(sFilename) + ".jpg", drRow["ID"].ToString(), imPosterWallpapers);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    ShowImages.TVType = "SERIES";
                                    //to know if we are a tv boxed set or not, we need the video information
                                    if ((drRow["TTID"] != null && drRow["TTID"].ToString() != "") || (drRow["REAL_TTID"] != null && drRow["REAL_TTID"].ToString() != ""))
                                    {
                                        //Poster
                                        DataSet dsWebData;
                                        if (drRow["TTID"] != null && drRow["TTID"].ToString() != "")
                                        {
                                            dsWebData = NMJCommon.TVDBSearch(true, drRow["TTID"].ToString(), QueryLanguage.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text));
                                        }
                                        else
                                        {
                                            dsWebData = NMJCommon.TVDBSearch(true, drRow["REAL_TTID"].ToString(), QueryLanguage.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text));
                                        }
                                        if (dsWebData != null && dsWebData.Tables.Count > 0)
                                        {
                                            // The poster and the thumbnail both come from the
                                            // series Poster, so a series missing both downloads
                                            // the same file twice.
                                            if (dsWebData.Tables["Series"].Rows[0]["Poster"].ToString() != "")
                                            {
                                                if (drRow["POSTER"] == null || drRow["POSTER"].ToString() == "")
                                                {
                                                    //No Poster, we need one
                                                    bwProgressBar.ReportProgress(33, strings.Updating + ":" + drRow["TITLE"].ToString() + "|Grabbing Poster|" + Convert.ToString(Convert.ToInt16((double)iCount / dtShows.Rows.Count * 100)));
                                                    string sPosterPath = sBanner + dsWebData.Tables["Series"].Rows[0]["Poster"].ToString();
                                                    Image imPoster = NMJCommon.DownloadImage(sPosterPath, false);
                                                    if (imPoster != null)
                                                    {
                                                        //Save as a poster, the item
                                                        sFilename = NMJCommon.MakeUnsafe(drRow["TITLE"].ToString());
                                                        alSQL = SavePoster(alSQL, NMJCommon.PathSafe(sFilename) + ".jpg", drRow["ID"].ToString(), imPoster, iVideoWidth, sContainerType, sRating, drRow["RATING"].ToString(), sAudioCodec);
                                                    }
                                                }
                                            }
                                            if (dsWebData.Tables["Series"].Rows[0]["Poster"].ToString() != "")
                                            {
                                                if (drRow["THUMBNAIL"] == null || drRow["THUMBNAIL"].ToString() == "")
                                                {
                                                    //No Thumbnail, we need one
                                                    bwProgressBar.ReportProgress(66, strings.Updating + ":" + drRow["TITLE"].ToString() + "|Grabbing Thumbnail|" + Convert.ToString(Convert.ToInt16((double)iCount / dtShows.Rows.Count * 100)));
                                                    string sPosterPath = sBanner + dsWebData.Tables["Series"].Rows[0]["Poster"].ToString();
                                                    Image imPoster = NMJCommon.DownloadImage(sPosterPath, false);
                                                    if (imPoster != null)
                                                    {
                                                        //Save as a thumbnail, the item
                                                        sFilename = NMJCommon.MakeUnsafe(drRow["TITLE"].ToString());
                                                        alSQL = SaveThumbnail(alSQL, NMJCommon.PathSafe(sFilename) + ".jpg", drRow["ID"].ToString(), imPoster, iVideoWidth, sContainerType, sRating, drRow["RATING"].ToString(), sAudioCodec);
                                                    }
                                                }
                                            }
                                            if (dsWebData.Tables["Series"].Rows[0]["Fanart"].ToString() != "")
                                            {
                                                if (drRow["WALLPAPER"] == null || drRow["WALLPAPER"].ToString() == "")
                                                {
                                                    //we need wallpaper
                                                    bwProgressBar.ReportProgress(100, "Updating:" + drRow["TITLE"].ToString() + "|Grabbing Wallpaper|" + Convert.ToString(Convert.ToInt16((double)iCount / dtShows.Rows.Count * 100)));
                                                    string sPosterPath = sBanner + dsWebData.Tables["Series"].Rows[0]["Fanart"].ToString();
                                                    Image Wallpaper = NMJCommon.DownloadImage(sPosterPath, false);
                                                    if (Wallpaper != null)
                                                    {
                                                        sFilename = NMJCommon.MakeUnsafe(drRow["TITLE"].ToString());
                                                        alSQL = SaveWallpaper(alSQL, NMJCommon.PathSafe(sFilename) + ".jpg", drRow["ID"].ToString(), Wallpaper);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Movies and the remaining types go through frmSelectShowImages
                                // without showing it. The three paths are preset to
                                // strings.NoImage so that a path GetFirstImages does not fill
                                // still reads as "none".
                                ShowImages.TVType = "";
                                ShowImages.Language = QueryLanguage;

                                ShowImages.sPostPath = strings.NoImage;
                                ShowImages.sThumbPath = strings.NoImage;
                                ShowImages.sWallPath = strings.NoImage;
                                // This branch prefers REAL_TTID and falls back to TTID, the
                                // reverse of the order used by the TV branches.
                                if (drRow["REAL_TTID"].ToString() != null && drRow["REAL_TTID"].ToString() != "")
                                {
                                    ShowImages.sTTID =  drRow["REAL_TTID"].ToString();
                                }
                                else
                                {
                                    ShowImages.sTTID = drRow["TTID"].ToString();
                                }
                                ShowImages.StartPosition = FormStartPosition.CenterParent;
                                
                                ShowImages.GetFirstImages(ShowImages.sTTID,QueryLanguage.Substring(0,2));
                                
                                if (drRow["POSTER"] == null || drRow["POSTER"].ToString() == "")
                                {
                                    // A path that is empty or starts with "No " counts as no image
                                    // found, and the column is left as it is.
                                    if (ShowImages.sPostPath != "" && !ShowImages.sPostPath.StartsWith("No "))
                                    {
                                        bwProgressBar.ReportProgress(33, "Updating:" + drRow["TITLE"].ToString() + "|Grabbing Poster|" + Convert.ToString(Convert.ToInt16((double)iCount / dtShows.Rows.Count * 100)));
                                        sTempPoster = ShowImages.sPostPath.Replace("thumb.jpg", "mid.jpg");
                                        // The w154 size segment is swapped for "original" so the
                                        // full-size image is downloaded; for example
                                        // ".../w154/abc.jpg" becomes ".../original/abc.jpg".
                                        sTempPoster = ShowImages.sPostPath.Replace("/w154/", "/original/");
                                        Image moviePoster = NMJCommon.DownloadImage(sTempPoster, false);
                                        if (moviePoster != null)
                                        {
                                            sFilename = NMJCommon.MakeUnsafe(drRow["TITLE"].ToString());
                                            alSQL = SavePoster(alSQL, NMJCommon.PathSafe(sFilename) + ".jpg", drRow["ID"].ToString(), moviePoster, iVideoWidth, sContainerType, sRating, drRow["RATING"].ToString(), sAudioCodec);
                                        }
                                    }
                                }
                                if (drRow["THUMBNAIL"] == null || drRow["THUMBNAIL"].ToString() == "")
                                {
                                    if (ShowImages.sThumbPath != "" && !ShowImages.sThumbPath.StartsWith("No "))
                                    {
                                        bwProgressBar.ReportProgress(66, "Updating:" + drRow["TITLE"].ToString() + "|Grabbing Thumbnail|" + Convert.ToString(Convert.ToInt16((double)iCount / dtShows.Rows.Count * 100)));
                                        sTempPoster = ShowImages.sThumbPath.Replace("thumb.jpg", "mid.jpg");
                                        sTempPoster = ShowImages.sThumbPath.Replace("/w154/", "/original/");
                                        Image moviePoster = NMJCommon.DownloadImage(sTempPoster, false);
                                        if (moviePoster != null)
                                        {
                                            sFilename = NMJCommon.MakeUnsafe(drRow["TITLE"].ToString());
                                            alSQL = SaveThumbnail(alSQL, NMJCommon.PathSafe(sFilename) + ".jpg", drRow["ID"].ToString(), moviePoster, iVideoWidth, sContainerType, sRating, drRow["RATING"].ToString(), sAudioCodec);
                                        }
                                    }
                                }
                                if (drRow["WALLPAPER"] == null || drRow["WALLPAPER"].ToString() == "")
                                {
                                    if (ShowImages.sWallPath != "" && !ShowImages.sWallPath.StartsWith("No "))
                                    {
                                        bwProgressBar.ReportProgress(100, "Updating:" + drRow["TITLE"].ToString() + "|Grabbing Wallpaper|" + Convert.ToString(Convert.ToInt16((double)iCount / dtShows.Rows.Count * 100)));
                                        sTempPoster = ShowImages.sWallPath.Replace("thumb.jpg", "mid.jpg");
                                        // Wallpaper URLs carry a w300 size segment, which is
                                        // likewise swapped for "original".
                                        sTempPoster = ShowImages.sWallPath.Replace("/w300/", "/original/");
                                        Image moviePoster = NMJCommon.DownloadImage(sTempPoster, false);
                                        if (moviePoster != null)
                                        {
                                            sFilename = NMJCommon.MakeUnsafe(drRow["TITLE"].ToString());
                                            alSQL = SaveWallpaper(alSQL, NMJCommon.PathSafe(sFilename) + ".jpg", drRow["ID"].ToString(), moviePoster);
                                        }
                                    }
                                }
                            }
                            break;//0 Run through
                        }
                        iCount += 1;
                    }
                }
                // All UPDATEs from the whole scan run in one batch here, after every image file
                // has been written to disk.
                if (alSQL.Count > 0)
                {
                    NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                }
                bwProgressBar.ReportProgress(100, strings.Complete + "!||100");
            }
        }
        
        /// <summary>
        /// Writes one poster JPEG for a show and appends the matching VIDEO_POSTERS update to
        /// alSQL. The same list is returned, and callers assign it back. The image is resized to
        /// szPoster, keeping its aspect ratio when that menu option is checked, and overlays are
        /// merged onto it before it is saved at quality 100.
        /// </summary>
        private ArrayList SavePoster(ArrayList alSQL, string Filename, string ShowID, Image ImageToSave, int VideoWidth, string ContainerType, string AudioCodec, string Rating, string VidCodec)
        {
            //we need to save the file in a specific location, so that the database is updated
            Filename = NMJCommon.MakeFileSafe(Filename);
            // The disk path uses backslashes under sNMJFolderPath, while the database value built
            // below uses forward slashes under sNMJFolder. Both end in poster_{ShowID}_{Filename},
            // so the two stay in step.
            string sSavePath = sNMJFolderPath + "media\\video\\poster\\poster_" + ShowID + "_" + Filename;
            ImageToSave = NMJCommon.resizeImage(ImageToSave, szPoster, miKeepAspect.Checked);
            ImageToSave = NMJCommon.MergeTwoImages(ImageToSave, VideoWidth, ContainerType, AudioCodec, Rating, szPoster, VidCodec);
            sSavePath = NMJCommon.saveJpeg(sSavePath, new Bitmap(ImageToSave), 100L);
            //update the darn database (inefficient, but it works)
            string sSQL = "UPDATE VIDEO_POSTERS SET POSTER='";
            // The "/share/" prefix is added only when sMediaPath is "1" and sMediaDB is non-empty
            // and different from it.
            if (sMediaPath != "" && sMediaDB != "" && sMediaPath == "1" && sMediaDB != sMediaPath)
            {
                //this is where nmj changes the name of the poster path '/media' by '/share' for special cases
                sSQL += "/share/";
            }
            // Example: ShowID 42 and file name Heroes.jpg give a stored value ending in
            // /media/video/poster/poster_42_Heroes.jpg.
            sSQL += NMJCommon.MakeSafe(sNMJFolder + "/media/video/poster/poster_" + ShowID + "_" + Filename) + "'";
            sSQL += " WHERE ID='" + NMJCommon.MakeSafe(ShowID) + "'";
            alSQL.Add(sSQL);
            return alSQL;
        }

        /// <summary>
        /// Same steps as SavePoster, but for the thumbnail folder and szThumbnail. The file is
        /// named thumbnail_{ShowID}_{Filename}, and the THUMBNAIL column is updated.
        /// </summary>
        private ArrayList SaveThumbnail(ArrayList alSQL, string Filename, string ShowID, Image ImageToSave, int VideoWidth, string ContainerType, string AudioCodec, string Rating, string VidCodec)
        {
            //we need to save the file in a specific location, so that the database is updated
            Filename = NMJCommon.MakeFileSafe(Filename);
            string sSavePath = sNMJFolderPath + "media\\video\\thumbnail\\thumbnail_" + ShowID + "_" + Filename;
            ImageToSave = NMJCommon.resizeImage(ImageToSave, szThumbnail, miKeepAspect.Checked);
            ImageToSave = NMJCommon.MergeTwoImages(ImageToSave, VideoWidth, ContainerType, AudioCodec, Rating, szThumbnail, VidCodec);
            sSavePath = NMJCommon.saveJpeg(sSavePath, new Bitmap(ImageToSave), 100L);
            //update the darn database (inefficient, but it works)
            string sSQL = "UPDATE VIDEO_POSTERS SET THUMBNAIL='";
            if (sMediaPath != "" && sMediaDB != "" && sMediaPath == "1" && sMediaDB != sMediaPath)
            {
                sSQL += "/share/";
            }
            sSQL += NMJCommon.MakeSafe(sNMJFolder + "/media/video/thumbnail/thumbnail_" + ShowID + "_" + Filename) + "'";
            sSQL += " WHERE ID='" + NMJCommon.MakeSafe(ShowID) + "'";
            alSQL.Add(sSQL);
            return alSQL;
        }   

        /// <summary>
        /// Saves a wallpaper with no overlays, only resized. It is stored in the poster folder with
        /// a wallpaper_ prefix, and the WALLPAPER column is updated.
        /// </summary>
        private ArrayList SaveWallpaper(ArrayList alSQL, string Filename, string ShowID, Image ImageToSave)
        {
            //we need to save the file in a specific location, so that the database is updated
            Filename = NMJCommon.MakeFileSafe(Filename);
            string sSavePath = sNMJFolderPath + "media\\video\\poster\\wallpaper_" + ShowID + "_" + Filename;
            Size ImageSize;
            ImageSize = new Size();
            // The 720 size is used only when its menu option is checked and the database major
            // version is at least 2; otherwise the standard wallpaper size applies.
            if (mi720PWallpapers.Checked && iDBMajor >= 2)
            {
                ImageSize = szWallpaper720;
            }
            else
            {
                ImageSize = szWallpaper;
            }
            ImageToSave = NMJCommon.resizeImage(ImageToSave, ImageSize, miKeepAspect.Checked);
            sSavePath = NMJCommon.saveJpeg(sSavePath, new Bitmap(ImageToSave), 100L);
            //update the darn database (inefficient, but it works)
            string sSQL = "UPDATE VIDEO_POSTERS SET WALLPAPER='";
            if (sMediaPath != "" && sMediaDB != "" && sMediaPath == "1" && sMediaDB != sMediaPath)
            {
                sSQL += "/share/";
            }
            sSQL += NMJCommon.MakeSafe(sNMJFolder + "/media/video/poster/wallpaper_" + ShowID + "_" + Filename) + "'";
            sSQL += " WHERE ID='" + NMJCommon.MakeSafe(ShowID) + "'";
            alSQL.Add(sSQL);
            return alSQL;
        }
        
        /// <summary>
        /// Acts only when a tree node is selected and pbPoster carries a non-empty tooltip.
        /// ClearVideoImage is passed "ALBUMPOSTER".
        /// </summary>
        private void pbAlbumPoster_DoubleClick(object sender, EventArgs e)
        {
            //we delete the image, and if there is an image that comes from the scanner, we pick that one. 
            if (treeView1.SelectedNode != null && toolTip1.GetToolTip(pbPoster) != "")
            {
                ClearVideoImage("ALBUMPOSTER");
            }
        }

        /// <summary>
        /// Uses the same guard as the poster handler, including the pbPoster tooltip check, and
        /// passes "ALBUMTHUMBNAIL" to ClearVideoImage.
        /// </summary>
        private void pbAlbumThumbnail_DoubleClick(object sender, EventArgs e)
        {
            //we delete the image, and if there is an image that comes from the scanner, we pick that one. 
            if (treeView1.SelectedNode != null && toolTip1.GetToolTip(pbPoster) != "")
            {
                ClearVideoImage("ALBUMTHUMBNAIL");
            }
        }
        
        private void changeVideoFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ChangeVideoFile();
        }

        /// <summary>
        /// Updates three places for the selected track: column 12 of drSavedRow, PLAY_COUNT in
        /// SONGS for the id held in the node's Name, and the play-count text box. If no track of
        /// the album in dtTitles still has PLAY_COUNT '0', the parent node turns grey as well.
        /// </summary>
        private void cmiMarkAsPlayed_Click(object sender, EventArgs e)
        {
            //we mark the current song as played on the right area, and we update the database too. 
            treeView1.SelectedNode.ForeColor = Color.Gray;
            //we need to know if all the other tracks have been played, so we have to read their values
            drSavedRow[12] = (Convert.ToInt16(drSavedRow[12]) + 1).ToString();
            NMJCommon.ExecuteSQL("UPDATE SONGS SET PLAY_COUNT=PLAY_COUNT + 1 WHERE ID='" + treeView1.SelectedNode.Name.ToString() + "'", tbDBPath.Text);
            // Column 33 of drSavedRow supplies the album id, and the filter compares PLAY_COUNT as
            // the text '0'.
            DataRow[] drBlank = dtTitles.Select("ALBUMS_ID='" + drSavedRow[33].ToString() + "' AND PLAY_COUNT='0'");
            if (drBlank.Length == 0)
            {
                treeView1.SelectedNode.Parent.ForeColor = Color.Gray;
            }
            // The text box is incremented on its own value, so it must already hold a number.
            tbTrackPlayCount.Text = (Convert.ToInt16(tbTrackPlayCount.Text) + 1).ToString();
        }

        /// <summary>
        /// Sets the selected track's count to zero in drSavedRow, in SONGS and in the text box. The
        /// parent album node goes back to the default colour without checking whether other tracks
        /// were played.
        /// </summary>
        private void cmiResetPlayCount_Click(object sender, EventArgs e)
        {
            //we change the color of the song to black again
            treeView1.SelectedNode.ForeColor = DefaultForeColor;
            drSavedRow[12] = "0";
            NMJCommon.ExecuteSQL("UPDATE SONGS SET PLAY_COUNT='0' WHERE ID='" + treeView1.SelectedNode.Name.ToString() + "'", tbDBPath.Text);
            treeView1.SelectedNode.Parent.ForeColor = DefaultForeColor;
            tbTrackPlayCount.Text = "0";
        }
    }
}
