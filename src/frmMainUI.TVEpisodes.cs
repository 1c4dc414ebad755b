/*
 * Adds TV episode files to the NMJ database and refreshes their TVDB metadata, all run from the
 * form's background worker with progress sent through bwProgressBar.ReportProgress as
 * pipe-separated text. bwAddTVEpisode fetches one TVDB DataSet for the whole batch, then for each
 * file finds or creates the series and season SHOWS rows, writes episode and video rows, and
 * queues the remaining statements in a list that runs as a single batch at the end. Both
 * bwTVDBUpdate overloads follow the same pattern: query TVDB by IMDB ID or by title with an
 * English retry, gather UpdateTVDBInfo statements, then run them once. They share form state: the
 * database path in tbDBPath, the cached dtTitles table, drSavedRow, and ExpandNodeID/iNodelevel,
 * which select the tree node to expand afterwards.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Data;
using System.DirectoryServices;
using System.Xml.Serialization;

namespace NMJToolbox2
{
    public partial class frmMainUI : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only when the deferred SQL batch runs successfully. It returns false for an
        /// empty file list, an unmappable path, a rollback or a failed batch. SHOWS rows for the
        /// series, season and episodes, plus series and season VIDEO_POSTERS, video files and
        /// subtitles, are written straight away. EPISODES links, episode posters, SYNOPSISES rows
        /// and the TOTAL_ITEM/RUNTIME increments wait in aSQLQ until every file has been processed.
        /// </summary>
        private bool bwAddTVEpisode(AddBackWorkParams Params, string SeasonNumber, bool BatchMode)
        {
            int iSeasonNo = 0;
            string SeriesID = Params.SeriesID, SeasonID = Params.SeasonID;
            string[] sFileArr = Params.FilePaths;
            TreeView tvTV = Params.tvTV;
            ExpandNodeID = SeriesID;

            if (blDebug) { MessageBox.Show("Start of adding TV"); }
            int iProgress = 0, iCurrentRow = 0;
            string sIMDBID = Params.SeriesIMDBID;
            bool blResult = false;
            DataSet dsTVDBInfo = new DataSet();
            System.Collections.ArrayList aMI = new System.Collections.ArrayList();
            // One timestamp is shared by every row this call creates. Each new SHOWS row is found
            // again by CREATE_TIME plus TITLE_TYPE, and the rollback deletes every SHOWS row
            // carrying this value.
            string sCreateTime = NMJCommon.Now();
            // WindowsToPCHPath puts "-1" in element 0 when the path cannot be mapped, and that
            // value is tested below.
            string[] sNewPathArr = new string[1];
            string sEpisodeID = "", sSeasonNo = "", sVideoID = "";
            System.Collections.ArrayList aSQLQ = new System.Collections.ArrayList();
            string sLanguage = Params.Language;

            bool blNewSeries = false;
            // This overwrites the assignment made at the top of the method. The node to expand is
            // chosen later: a new series, else a new season, else the episode of a single-file
            // add, else the season after a successful batch. iNodelevel follows as 0, 1 or 2.
            ExpandNodeID = "";
            iNodelevel = 0;

            // A null ID is turned into an empty string so the comparisons and Substring call below
            // do not throw.
            if (sIMDBID == null) { sIMDBID = ""; }
            //can't work with no files
            if (sFileArr.Length > 0)
            {
                // Only the first file's path is checked here to decide whether to go on. Each
                // file's path is converted again inside the loop.
                sNewPathArr = NMJCommon.WindowsToPCHPath(sFileArr[0], tbDBPath.Text);
                if (blDebug) { MessageBox.Show("Getting TVDB info"); }
                
                //lets try and connect to the TVDB to get what we're supposed to
                 String query_language = "en";
                 // Only the first two characters of the configured language are used, for example
                 // "de-DE" becomes "de". An empty or one-character setting keeps "en".
                 if (QueryLanguage.Length > 1)
                 {
                     query_language = QueryLanguage.Substring(0, 2);
                 }

                 // An ID starting with "tt" and longer than two characters is searched directly.
                 // Any other value falls through to a search by the series name parsed from the
                 // first file.
                 if (sIMDBID != "" && (sIMDBID.Substring(0, 2) == "tt" && sIMDBID.Length > 2))
                 {
                     dsTVDBInfo = NMJCommon.TVDBSearch(true, sIMDBID, query_language, BatchMode, Convert.ToInt16(miWebTimeout.Text));
                     // The search is retried in English when the localized one returns null or no
                     // "Series" table. It is skipped when the query language is already English.
                     if ((dsTVDBInfo == null || !dsTVDBInfo.Tables.Contains("Series")) && query_language != "en")
                     {
                         dsTVDBInfo = NMJCommon.TVDBSearch(true, sIMDBID, "en", BatchMode, Convert.ToInt16(miWebTimeout.Text));
                     }
                 }
                 else
                 {
                     // no IMDB ID but let's try with a filename.
                    string sFileName = sFileArr[0];
                    // For disc structures, the folder holding the BDMV or VIDEO_TS directory is
                    // used as the name. For example, "D:\TV\Foo S01E02\BDMV\STREAM\00001.m2ts" is
                    // cut to "D:\TV\Foo S01E02" and then to "Foo S01E02". The BDMV test is
                    // case-sensitive; the VIDEO_TS test goes through ToUpper.
                    if (sFileName.Contains("\\BDMV\\") || sFileName.ToUpper().Contains("\\VIDEO_TS\\"))
                    {
                        if (sFileName.Contains("\\BDMV\\"))
                        {
                            sFileName = sFileName.Substring(0, sFileName.IndexOf("\\BDMV"));
                        }
                        if (sFileName.ToUpper().Contains("\\VIDEO_TS\\"))
                        {
                            sFileName = sFileName.Substring(0, sFileName.ToUpper().IndexOf("\\VIDEO_TS"));
                        }
                        if (sFileName.Contains("\\"))
                        {
                            sFileName = sFileName.Substring(sFileName.LastIndexOf("\\") + 1);
                        }
                    }
                    else
                    {
                        // For an ordinary file, only the last path segment, extension included, is
                        // passed to the parser.
                        if (sFileName.Contains("\\"))
                        {
                            sFileName = sFileName.Substring(sFileName.LastIndexOf("\\") + 1);
                        }
                    }

                    // Element 0 of the parsed details is used as the series title for the search,
                    // and element 5 as the season number that narrows it.
                    string[] sEpDet = NMJCommon.GetEpisodeDetails(sFileName);

                    if (sEpDet[5] != "")
                    {
                        // If element 5 does not parse, iSeasonNo stays 0.
                        int.TryParse(sEpDet[5], out iSeasonNo);
                    }
                    // The season number is passed to the localized search only. The English retry
                    // below leaves it out.
                    dsTVDBInfo = NMJCommon.TVDBSearch(false, NMJCommon.MakeSafe(sEpDet[0]), query_language, BatchMode, Convert.ToInt16(miWebTimeout.Text), iSeasonNo);

                    if (dsTVDBInfo == null || !dsTVDBInfo.Tables.Contains("Series"))
                    {
                        if (query_language != "en")
                        {
                            dsTVDBInfo = NMJCommon.TVDBSearch(false, NMJCommon.MakeSafe(sEpDet[0]), "en", BatchMode, Convert.ToInt16(miWebTimeout.Text));
                        }
                    }
                 }//if using imdb id
                if (blDebug) { MessageBox.Show("Got TVDB info"); }
                // When the first path cannot be mapped, no file is processed and the invalid-path
                // message is shown instead.
                if (sNewPathArr[0] != "-1")
                {
                    //store SeasonNo if we can
                    if (SeasonID != "")
                    {
                        //if there's no season number, then get one from the DB, otherwise, use what we've already got
                        if (SeasonNumber == "")
                        {
                            // With a known season ID but no number supplied, column 69 of the
                            // cached dtTitles row for that season is taken as the season number.
                            // If no row matches, sSeasonNo stays empty and the dialog below starts
                            // blank.
                            DataRow[] drr = dtTitles.Select("SEASON_ID='" + SeasonID + "'");
                            if (drr.Length > 0)
                            {
                                sSeasonNo = drr[0][69].ToString();
                            }
                        }
                        else
                        {
                            sSeasonNo = SeasonNumber;
                        }
                    }
                    //do some stuff
                    System.Windows.Forms.Application.UseWaitCursor = true;
                    // DoEvents lets the wait cursor show before the long loop begins.
                    System.Windows.Forms.Application.DoEvents();
                    if (blDebug) { MessageBox.Show("Processing Episode"); }
                    foreach (string sFilePath in sFileArr)
                    {
                        // Media info is read once per file. Index 6 is used as the runtime, and
                        // indexes 0, 8 and 9 are passed to the image fetch.
                        aMI = NMJCommon.GetMediaInfo(sFilePath);
                        if (blDebug) { NMJCommon.DumpArrlist("MI.txt", aMI); }
                        string sShortName = sFilePath;
                        if (sShortName.Contains(@"\"))
                        {
                            sShortName = sShortName.Substring(sShortName.LastIndexOf(@"\") + 1);
                        }
                        iProgress = 0;
                        bwProgressBar.ReportProgress(iProgress, strings.GettingEpisodeInfo + "|" + sShortName + "...|-1");
                        iCurrentRow++;
                        // Here the details are parsed from the full path of the current file,
                        // whereas the search above used only the first file's trimmed name.
                        string[] sDetails = NMJCommon.GetEpisodeDetails(sFilePath);
                        // When the season or episode number is missing, the user is asked through
                        // a modal dialog. The wait cursor is turned off while the dialog is open
                        // and back on after it closes.
                        if (sDetails[1] == "" || sDetails[2] == "")
                        {
                            //open dialog box
                            frmEpisodeNumber frmEPNo = new frmEpisodeNumber();
                            frmEPNo.Culture = this.cultureManager1.UICulture;
                            // The name shown in the dialog keeps its leading backslash, because
                            // Substring starts at the last separator.
                            frmEPNo.sFileName = sFilePath.Substring(sFilePath.LastIndexOf(@"\"));
                            frmEPNo.sSeasonNumber = sSeasonNo;
                            frmEPNo.sEpisodeNumber = sDetails[2];
                            frmEPNo.sTitleType = "Season/Episode";
                            frmEPNo.StartPosition = FormStartPosition.CenterParent;
                            Application.UseWaitCursor = false;
                            frmEPNo.ShowDialog();
                            Application.UseWaitCursor = true;
                            sDetails[1] = frmEPNo.sSeasonNumber;
                            // The first season entered by hand becomes sSeasonNo, so later files'
                            // dialogs are pre-filled with it.
                            if (sSeasonNo == "") { sSeasonNo = sDetails[1]; }
                            sDetails[2] = frmEPNo.sEpisodeNumber;
                            // For example, an entered episode number "1 2" gives the title
                            // "Episode 12".
                            if (sDetails[0] == sDetails[3]) //if the Episode is the same as the filename, use the season + episodenumber to build a name.
                            {
                                sDetails[3] = "Episode " + sDetails[2].Replace(" ", "");
                            }

                        }
                        // This lookup runs only while SeriesID is empty. Once the first file has
                        // resolved it, later files reuse that ID. The match is on the TVDB series
                        // name with TITLE_TYPE 2.
                        if (SeriesID == "" && dsTVDBInfo != null && dsTVDBInfo.Tables.Contains("Series"))
                        {
                            //no series ID? then try and retrieve if from the database
                            object objResult = NMJCommon.GetDBObject("SELECT ID FROM SHOWS WHERE TITLE='" + NMJCommon.MakeSafe(dsTVDBInfo.Tables["Series"].Rows[0]["SeriesName"].ToString()) + "' AND TITLE_TYPE='2'", tbDBPath.Text);
                            if (objResult != null && objResult.ToString() != "")
                            {
                                SeriesID = objResult.ToString();
                            }
                        }
                        if (blDebug) { MessageBox.Show("Adding series"); }
                        //so it's not already added?
                        if (SeriesID == "")
                        {
                            // A new series is titled from the name parsed from the file, not from
                            // the TVDB name. It is upper-cased when the all-capitals option is
                            // checked.
                            string sMakeSafeSeriesTitle = NMJCommon.MakeSafe(sDetails[0]);
                            if (miMakeTitlesAllCapitals.Checked)
                            {
                                sMakeSafeSeriesTitle = sMakeSafeSeriesTitle.ToUpper();
                            }
                            iProgress = 20;
                            bwProgressBar.ReportProgress(iProgress, "Creating SHOWS for Series...|" + sShortName + "|-1");
                            // The series row starts with TOTAL_ITEM 0 and RUNTIME 0. The deferred
                            // UPDATE statements raise these values once per added episode.
                            NMJCommon.ExecuteSQL("INSERT INTO SHOWS (TITLE, SEARCH_TITLE, TOTAL_ITEM, CREATE_TIME, UPDATE_STATE, TITLE_TYPE, RUNTIME, RELEASE_DATE) VALUES('" + sMakeSafeSeriesTitle + "', '" + NMJCommon.MakeSafe(NMJCommon.ProcessArticle(sDetails[0])) + "', '0', '" + sCreateTime + "', '6', '2', '0','9998-12-31')", tbDBPath.Text);
                            // The new ID is found again through this call's timestamp and
                            // TITLE_TYPE 2, so it depends on sCreateTime being unique to this run.
                            SeriesID = NMJCommon.GetDBObject("SELECT ID FROM SHOWS WHERE CREATE_TIME='" + sCreateTime + "' AND TITLE_TYPE='2'", tbDBPath.Text).ToString();
                            NMJCommon.ExecuteSQL("INSERT INTO VIDEO_POSTERS (ID, CREATE_TIME) VALUES('" + SeriesID + "', '" + sCreateTime + "')", tbDBPath.Text);
                            aSQLQ.Add("INSERT INTO SYNOPSISES (ID) VALUES('" + SeriesID + "')");
                            // Setting blNewSeries also skips the lookup of an existing season in
                            // EPISODES below, since a series created just now has none.
                            blNewSeries = true; //Only for use when re-extracting. If the series is not found in the DB, then lots of tests fail for what to do with seasons.
                            ExpandNodeID = SeriesID;
                            //Index title
                            NMJCommon.IndexTitle(SeriesID, NMJCommon.MakeSafe(NMJCommon.ProcessArticle(sDetails[0])), "2", tbDBPath.Text);
                            // Series metadata and default images are fetched only when the TVDB
                            // result holds at least one series row. The image call receives media
                            // info index 0 and indexes 8 and 9 joined with "!".
                            if (dsTVDBInfo != null && dsTVDBInfo.Tables.Contains("Series") && dsTVDBInfo.Tables["Series"].Rows.Count > 0)
                            {
                                string sRating = dsTVDBInfo.Tables["Series"].Rows[0]["Rating"].ToString();
                                aSQLQ = UpdateTVDBInfo(dsTVDBInfo, SeriesID, "", "", false, aSQLQ);
                                GetDefaultSingleTVImages(dsTVDBInfo, SeriesID, 0, sFilePath, "", query_language, aMI[0].ToString(), aMI[8].ToString() + "!" + aMI[9].ToString(), sRating, "");
                            }

                        }//end if new series

                        if (blDebug) { MessageBox.Show("Finished series processing season"); }

                        iProgress = 30;
                        bwProgressBar.ReportProgress(iProgress, strings.CheckingSeasonInDB + "...|" + sShortName + "|-1");
                        // The season is resolved only when no SeasonID was passed in or found for
                        // an earlier file. After the first file creates or finds it, every later
                        // file is linked to that same season.
                        if (SeasonID == "")
                        {
                            iProgress = 50;
                            bwProgressBar.ReportProgress(iProgress, "|" + strings.CreatingSHOWSForSeason + "...|" + sShortName + "|-1");
                            DataRow[] drSearch = null;

                            if (!blNewSeries)
                            {
                                // An existing season is found through any EPISODES row that has
                                // this series and season number; LIMIT 1 takes just one.
                                object objResult = NMJCommon.GetDBObject("SELECT SEASON_ID FROM EPISODES WHERE SERIES_ID='" + SeriesID + "' AND SEASON='" + NMJCommon.MakeSafe(sDetails[1]) + "' LIMIT 1", tbDBPath.Text);
                                if (objResult != null && objResult.ToString() != "")
                                {
                                    SeasonID = objResult.ToString();
                                }
                            }
                            if (SeasonID == null) { SeasonID = ""; }
                            if (drSearch != null && drSearch.Length > 0) //if there is already season data from the tvdb, use that
                            {
                                SeasonID = drSearch[0][68].ToString();
                            }
                            else if (SeasonID == "")
                            {
                                // The season title is the series title, the season wording from
                                // the menu and the number. For example, with the wording "Season"
                                // and season 2 it becomes "FOO Season 2". The search title is
                                // built from the same parts without upper-casing.
                                string sMakeSafeSeriesTitle = NMJCommon.MakeSafe(sDetails[0]);
                                if (miMakeTitlesAllCapitals.Checked)
                                {
                                    sMakeSafeSeriesTitle = sMakeSafeSeriesTitle.ToUpper();
                                }
                                NMJCommon.ExecuteSQL("INSERT INTO SHOWS (TITLE, SEARCH_TITLE, TOTAL_ITEM, RUNTIME, CREATE_TIME, UPDATE_STATE, TITLE_TYPE, RELEASE_DATE) VALUES('" + sMakeSafeSeriesTitle + " " + NMJCommon.MakeSafe(tsmSeasonWording.Text) + " " + NMJCommon.MakeSafe(sDetails[1]) + "', '" + NMJCommon.ProcessArticle(NMJCommon.MakeSafe(sDetails[0] + " " + tsmSeasonWording.Text + " " + sDetails[1])) + "', '0', '0', '" + sCreateTime + "', '6', '5','9998-12-31')", tbDBPath.Text);
                                // The season row is read back with TITLE_TYPE 5 and the shared
                                // timestamp, in the same way as the series row.
                                SeasonID = NMJCommon.GetDBObject("SELECT ID FROM SHOWS WHERE CREATE_TIME='" + sCreateTime + "' AND TITLE_TYPE='5'", tbDBPath.Text).ToString();
                                // A newly created series keeps priority as the node to expand. A
                                // new season becomes the target, at level 1, only when nothing was
                                // chosen yet.
                                if (ExpandNodeID == "")
                                {
                                    ExpandNodeID = SeasonID;
                                    iNodelevel = 1;
                                }
                                if (SeasonID != "")
                                {
                                    NMJCommon.IndexTitle(SeasonID, NMJCommon.MakeSafe(sDetails[0]) + " " + tsmSeasonWording.Text + " " + sDetails[1], "5", tbDBPath.Text);
                                    NMJCommon.ExecuteSQL("INSERT INTO VIDEO_POSTERS (ID, CREATE_TIME) VALUES('" + SeasonID + "', '" + sCreateTime + "')", tbDBPath.Text);
                                    aSQLQ.Add("INSERT INTO SYNOPSISES (ID) VALUES('" + SeasonID + "')");
                                }
                                if (dsTVDBInfo != null && dsTVDBInfo.Tables.Contains("Series") && dsTVDBInfo.Tables["Series"].Rows.Count > 0)
                                {
                                    string sRating = dsTVDBInfo.Tables["Series"].Rows[0]["Rating"].ToString();
                                    // The season number is passed so UpdateTVDBInfo and the image
                                    // fetch can select that season's data. The image fetch gets
                                    // level 1 here, where the series call used 0.
                                    aSQLQ = UpdateTVDBInfo(dsTVDBInfo, SeasonID, sDetails[1], "", false, aSQLQ);
                                    GetDefaultSingleTVImages(dsTVDBInfo, SeasonID, 1, sFilePath, sDetails[1], query_language, aMI[0].ToString(), aMI[8].ToString() + "!" + aMI[9].ToString(), sRating, "");
                                }
                            }
                        }//end if no season ID
                        if (blDebug) { MessageBox.Show("Finished season Series ID=" + SeriesID + " Season ID=" + SeasonID); }
                        //did something go wrong?
                        if (SeriesID == "" || SeasonID == "" || SeriesID == null || SeasonID == null)
                        {
                            // The same rollback message appears below if the final batch fails.
                            MessageBox.Show(strings.RollbackSeries, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            NMJCommon.ExecuteSQL("DELETE FROM SHOWS WHERE CREATE_TIME='" + sCreateTime + "'", tbDBPath.Text);
                            aSQLQ.Clear();
                            break;
                        }
                        else
                        {
                            //ok, now episode
                            if (blDebug) { MessageBox.Show("Starting Episode"); }
                            iProgress = 60;
                            bwProgressBar.ReportProgress(iProgress, strings.GettingMediaInfo + ":...|" + sShortName + "|-1");
                            // A file can hold several episodes. Element 2 gives the first episode
                            // number and elements 6 onward give the rest, so a file parsed with
                            // episodes 3 and 4 produces two episode rows, each with its own video
                            // record for the same file.
                            System.Collections.ArrayList aEpisodeNumbers = new System.Collections.ArrayList();
                            aEpisodeNumbers.Add(sDetails[2]);
                            if (sDetails.Length > 6)
                            {
                                for (int aEpNoCount = 6; aEpNoCount < sDetails.Length; aEpNoCount++)
                                {
                                    aEpisodeNumbers.Add(sDetails[aEpNoCount]);
                                }
                            }
                            for (int y = 0; y < aEpisodeNumbers.Count; y++)
                            {
                                string sThisEpisodeTitle = "";
                                string sThisEpisodeNo = aEpisodeNumbers[y].ToString();
                                // Only the first episode gets the parsed title. Extra episodes are
                                // named "Episode " plus their number.
                                if (y == 0)
                                {
                                    sThisEpisodeTitle = sDetails[3];
                                }
                                else
                                {
                                    sThisEpisodeTitle = "Episode " + sThisEpisodeNo;
                                }
                                iProgress = 80;
                                if (blDebug) { MessageBox.Show("Adding Episode"); }

                                if (miMakeTitlesAllCapitals.Checked)
                                {
                                    sThisEpisodeTitle = sThisEpisodeTitle.ToUpper();
                                }

                                bwProgressBar.ReportProgress(iProgress, strings.WritingEpisode + "...|" + sShortName + "|-1");
                                // Each episode row starts with TOTAL_ITEM 1 and the runtime from
                                // media info index 6.
                                NMJCommon.ExecuteSQL("INSERT INTO SHOWS (TITLE, SEARCH_TITLE, TOTAL_ITEM, RUNTIME, CREATE_TIME, UPDATE_STATE, TITLE_TYPE, RELEASE_DATE) VALUES('" + NMJCommon.MakeSafe(sThisEpisodeTitle) + "', '" + NMJCommon.ProcessArticle(NMJCommon.MakeSafe(sThisEpisodeTitle)) + "', '1', '" + aMI[6].ToString() + "', '" + sCreateTime + "', '6', '3','9998-12-31')", tbDBPath.Text);
                                // The new episode is found by title, timestamp, type 3 and
                                // runtime. ORDER BY ID DESC picks the newest of several matches,
                                // which is the row inserted just now.
                                sEpisodeID = NMJCommon.GetDBObject("SELECT ID FROM SHOWS WHERE TITLE='" + NMJCommon.MakeSafe(sThisEpisodeTitle) + "' AND CREATE_TIME='" + sCreateTime + "' AND TITLE_TYPE='3' AND RUNTIME='" + aMI[6].ToString() + "' ORDER BY ID DESC", tbDBPath.Text).ToString();
                                // An episode becomes the node to expand only when a single file is
                                // added and no series or season was created.
                                if (sFileArr.Length == 1 && ExpandNodeID == "")
                                {
                                    ExpandNodeID = sEpisodeID;
                                    iNodelevel = 2;
                                }

                                if (blDebug) { MessageBox.Show("adding Episode video file"); }

                                sNewPathArr = NMJCommon.WindowsToPCHPath(sFilePath, tbDBPath.Text);
                                if (blDebug) { MessageBox.Show("got path"); }
                                // The returned video ID is what AddSubtitles uses below to attach
                                // this file's subtitle tracks.
                                sVideoID = InsertVideoFile(sFilePath, sNewPathArr, sCreateTime, aMI, sEpisodeID, sLanguage);
                                if (blDebug) { MessageBox.Show("got video id=" + sVideoID); }
                                // The episode-to-series/season link is queued, so it is written
                                // only if the whole batch runs.
                                aSQLQ.Add("INSERT INTO EPISODES (EPISODE_ID, SERIES_ID, SEASON_ID, SEASON, EPISODE) VALUES('" + sEpisodeID + "', '" + SeriesID + "', '" + SeasonID + "', '" + NMJCommon.MakeSafe(sDetails[1]) + "', '" + NMJCommon.MakeSafe(sThisEpisodeNo) + "')");

                                iProgress = 85;
                                bwProgressBar.ReportProgress(iProgress, strings.SettingUpPoster + "...|" + sShortName + "|-1");
                                if (blDebug) { MessageBox.Show("creating posters record"); }
                                aSQLQ.Add("INSERT INTO VIDEO_POSTERS (ID, CREATE_TIME) VALUES('" + sEpisodeID + "', '" + sCreateTime + "')");

                                iProgress = 90;
                                bwProgressBar.ReportProgress(iProgress, strings.AddingSubtitles + "...|" + sShortName + "|-1");
                                if (blDebug) { MessageBox.Show("adding subtitles"); }
                                NMJCommon.AddSubtitles(sVideoID, aMI, tbDBPath.Text);
                              
                                iProgress = 95;
                                bwProgressBar.ReportProgress(iProgress, strings.AddingSynopsis + "...|" + sShortName + "|-1");
                                aSQLQ.Add("INSERT INTO SYNOPSISES (ID) VALUES('" + sEpisodeID + "')");

                                string sRuntime = "";
                                // The runtime is added only when media info supplied one. For
                                // example, a runtime of 45 gives "UPDATE SHOWS SET TOTAL_ITEM =
                                // TOTAL_ITEM + 1, RUNTIME=RUNTIME + 45 WHERE ID='…'". Both series
                                // and season are raised once per episode number, so a two-episode
                                // file adds 2 items and twice the runtime.
                                if (aMI[6].ToString() != "") { sRuntime = ", RUNTIME=RUNTIME + " + aMI[6].ToString(); }
                                aSQLQ.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM + 1" + sRuntime + " WHERE ID='" + SeriesID + "'");
                                aSQLQ.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM + 1" + sRuntime + " WHERE ID='" + SeasonID + "'");

                                // Episode metadata is queued whenever a DataSet exists; unlike the
                                // series and season steps, the "Series" table is not checked here.
                                if (dsTVDBInfo != null)
                                {
                                    aSQLQ = UpdateTVDBInfo(dsTVDBInfo, sEpisodeID, sDetails[1], sThisEpisodeNo, false, aSQLQ);
                                }
                            }//for episodecount
                        }
                        iProgress = 100;
                        bwProgressBar.ReportProgress(iProgress, "Completed!|" + sShortName + "|-1");
                    }//end of do each file
                    bwProgressBar.ReportProgress(100, strings.CompletingTask + "||-1");
                    if (blDebug) { MessageBox.Show("finished, adding SQL"); }
                    // All deferred statements run in one call. On success the series and season
                    // total times are recomputed, and the season becomes the expand target when
                    // nothing else was chosen.
                    if (aSQLQ.Count > 0)
                    {
                        if (!NMJCommon.ExecuteSQL(aSQLQ, tbDBPath.Text))
                        {
                            MessageBox.Show(strings.RollbackSeries, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                        else
                        {
                            blResult = true;
                            SetTVTotalTime(SeriesID, SeasonID);
                            if (ExpandNodeID == "")
                            {
                                ExpandNodeID = SeasonID;
                                iNodelevel = 1;
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show(strings.InvalidMediaFilePath, strings.InvalidFilePath, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            if (blDebug) { MessageBox.Show("Complete, success=" + blResult.ToString()); }
            // This final progress report and the cursor reset happen on every path, including an
            // empty file list.
            bwProgressBar.ReportProgress(100, strings.Completed + "|" + strings.TVEpisodesAdded + "!|-1");
            Application.UseWaitCursor = false;
            return blResult;
        }//end add tv episode

        /// <summary>
        /// Refreshes TVDB data for one series, one season and a list of episode IDs. alEpisodeNos
        /// must line up index by index with alEpisodeIDs. Nothing is queried unless at least one
        /// episode ID and a non-empty title are given. Every statement is gathered first and run as
        /// one batch.
        /// </summary>
        private void bwTVDBUpdate(string SeriesID, string SeriesTitle, string SeasonID, string SeasonNo, System.Collections.ArrayList alEpisodeIDs, System.Collections.ArrayList alEpisodeNos, string language, string SeriesTTID, bool BatchMode)
        {
            System.Collections.ArrayList alSQLQ = new System.Collections.ArrayList();
            int iCurrentRow = 0;
            // The progress percentage is iCurrentRow / iTotalRows * 100, for example 1 of 4 gives
            // 25.
            int iTotalRows = alEpisodeIDs.Count;
            if (alEpisodeIDs.Count > 0 && SeriesTitle != "")
            {
                DataSet dsTVDBInfo = new DataSet();
                //now lets start the actual update proper
                Application.UseWaitCursor = true;
                bwProgressBar.ReportProgress(0, strings.QueryingTheTVDB + "|" + strings.GettingTVSeriesInfo + "...|0");
                // An empty language defaults to "en", and a longer code is cut to two letters, for
                // example "fr-FR" becomes "fr".
                if (language == "") { language = "en"; }
                if (language.Length > 2)
                {
                    language = language.Substring(0, 2);
                }

                // An ID starting with "tt" is searched directly; otherwise the series title is
                // used. Both paths retry in English when the localized search finds no "Series"
                // table.
                if (SeriesTTID != "" && SeriesTTID.Substring(0,2) == "tt" && SeriesTTID.Length > 2)
                {
                    dsTVDBInfo = NMJCommon.TVDBSearch(true, SeriesTTID, language, BatchMode, Convert.ToInt16(miWebTimeout.Text));
                    if ((dsTVDBInfo == null || !dsTVDBInfo.Tables.Contains("Series")) && language != "en")
                    {
                        dsTVDBInfo = NMJCommon.TVDBSearch(true, SeriesTTID, "en", BatchMode, Convert.ToInt16(miWebTimeout.Text));
                    }
                }
                else
                {
                    dsTVDBInfo = NMJCommon.TVDBSearch(false, SeriesTitle, language, BatchMode, Convert.ToInt16(miWebTimeout.Text));
                
                    if (dsTVDBInfo == null || !dsTVDBInfo.Tables.Contains("Series"))
                    {
                      if (language != "en")
                      {
                        dsTVDBInfo = NMJCommon.TVDBSearch(false, SeriesTitle, "en", BatchMode, Convert.ToInt16(miWebTimeout.Text));
                      }
                    }
                }

                bwProgressBar.ReportProgress(20, strings.UpdatingTVShow + "|" + strings.GettingEpisodeInfo + "...|0");
                // The series row is updated only when an ID was given and the search returned at
                // least one table.
                if (SeriesID != "")
                {
                    bwProgressBar.ReportProgress(30, strings.UpdatingSeries + "|" + SeriesTitle + "...|0");
                    if (dsTVDBInfo != null && dsTVDBInfo.Tables.Count > 0)
                    {
                        alSQLQ = UpdateTVDBInfo(dsTVDBInfo, SeriesID, "", "", false, alSQLQ);
                    }
                    iCurrentRow++;//2
                }
                if (SeasonID != "")
                {
                    bwProgressBar.ReportProgress(60, strings.UpdatingSeason + "|" + SeriesTitle + " " + tsmSeasonWording.Text + " " + SeasonNo + "...|" + Convert.ToInt16((double)iCurrentRow / (double)iTotalRows * 100).ToString());


                    // The season number is passed so the season's entry in the TVDB data can be
                    // matched.
                    alSQLQ = UpdateTVDBInfo(dsTVDBInfo, SeasonID, SeasonNo, "", false, alSQLQ);

                    bwProgressBar.ReportProgress(80, strings.UpdatingImage + "|" + SeriesTitle + " " + tsmSeasonWording.Text + " " + SeasonNo + "...|" + Convert.ToInt16((double)iCurrentRow / (double)iTotalRows * 100).ToString());

                    iCurrentRow++;
                }

                for (int y = 0; y < alEpisodeIDs.Count; y++)
                {
                    bwProgressBar.ReportProgress(0, strings.UpdatingDB + "|" + strings.Episode + " " + alEpisodeIDs[y].ToString() + "...|" + Convert.ToInt16((double)iCurrentRow / (double)iTotalRows * 100).ToString());

                    if (dsTVDBInfo != null && dsTVDBInfo.Tables.Count > 0)
                    {
                        // Each episode is updated with the shared season number and its own
                        // episode number from the parallel list.
                        alSQLQ = UpdateTVDBInfo(dsTVDBInfo, alEpisodeIDs[y].ToString(), SeasonNo, alEpisodeNos[y].ToString(), false, alSQLQ);
                    }
                    iCurrentRow++;
                }

                if (alSQLQ.Count > 0)
                {
                    bwProgressBar.ReportProgress(100, strings.FinalisingSQLInjection + "|" + String.Format(strings.InsertingSQLQueries, alSQLQ.Count.ToString()) + "|100");
                    // The shared cached row, which the tree-based overload also uses, is cleared
                    // before the batch runs.
                    drSavedRow = null;
                    NMJCommon.ExecuteSQL(alSQLQ, tbDBPath.Text);
                }//end of if count>0
            }
            //End running code
            Application.UseWaitCursor = false;

        }//end bwTVDBUpdate

        /// <summary>
        /// Refreshes TVDB data for the tree node whose Name equals NodeID, plus everything under
        /// it. Node Name is used as the database ID and Text as the title; tree depth 0, 1 and 2 is
        /// treated as series, season and episode. DVDOrder is passed to the season and episode
        /// updates, while the series update always gets false.
        /// </summary>
        private void bwTVDBUpdate(bool NewEntry, System.Windows.Forms.TreeView tvTV, String NodeID, String language, String SeriesIMDBID, Boolean BatchMode, Boolean DVDOrder)
        {
            TreeNode tvSelectedNode = null;
            DataRow[] drr = null;
            System.Collections.ArrayList aSQLQ = new System.Collections.ArrayList();
            int iCurrentRow = 0;
            int iTotalRows = 0;
            // When refreshing an existing entry that has a known ID, BatchMode is forced off
            // before it reaches TVDBSearch.
            if (!NewEntry && SeriesIMDBID != "") { BatchMode = false; }
            //need to find the node
            if (tvTV != null)
            {
                // Find searches every level. The loop keeps the last match, so if several nodes
                // share the name, the last one found is used.
                TreeNode[] tnFound = tvTV.Nodes.Find(NodeID, true);
                foreach (TreeNode tnNode in tnFound)
                {
                    tvSelectedNode = tnNode;
                }

            }
            if (tvSelectedNode != null)
            {
                // GetNodeCount(true) counts all descendants. For example, a series with two
                // seasons of three episodes each gives 8 + 1 = 9, and a lone episode node gives 0
                // + 1 = 1.
                iTotalRows = tvSelectedNode.GetNodeCount(true) + 1;//make sure we always have division by 1 at minimum
                //now we've got the single item - get the series name for searching on. Probably faster without of having to do six queries
                string SeriesName = "";
                string SeriesID = "";
                // The series name and ID come from the node itself, its parent or its grandparent,
                // depending on depth. A deeper node leaves the name empty, and then nothing is
                // done.
                if (tvSelectedNode.Level == 0)
                {
                    SeriesName = tvSelectedNode.Text;
                    SeriesID = tvSelectedNode.Name;
                }
                if (tvSelectedNode.Level == 1)
                {
                    SeriesName = tvSelectedNode.Parent.Text;
                    SeriesID = tvSelectedNode.Parent.Name;
                }
                if (tvSelectedNode.Level == 2)
                {
                    SeriesName = tvSelectedNode.Parent.Parent.Text;
                    SeriesID = tvSelectedNode.Parent.Parent.Name;
                }
                if (SeriesName != "")
                {
                    DataSet dsTVDBInfo = new DataSet();

                    //now lets start the actual update proper
                    Application.UseWaitCursor = true;
                    bwProgressBar.ReportProgress(0, strings.QueryingTheTVDB + "|" + strings.GettingTVSeriesInfo + "...|0");
                    // The language is normalised the same way as in the other overload: empty
                    // becomes "en", and longer codes are cut to two letters.
                    if (language == "") { language = "en"; }
                    if (language.Length > 2)
                    {
                        language = language.Substring(0, 2);
                    }

                    // An ID search happens only for an existing entry. Here a "tvdb" prefix is
                    // accepted as well as "tt". New entries and entries without an ID always
                    // search by series name.
                    if (!NewEntry && SeriesIMDBID != "")
                    {
                        //we have tt then we have an IMDB tag
                        if ((SeriesIMDBID.Length > 2 && SeriesIMDBID.Substring(0, 2) == "tt") || (SeriesIMDBID.Length > 4 && SeriesIMDBID.Substring(0, 4) == "tvdb"))
                        {
                            dsTVDBInfo = NMJCommon.TVDBSearch(true, SeriesIMDBID, language, BatchMode, Convert.ToInt16(miWebTimeout.Text));
                            if ((dsTVDBInfo == null || !dsTVDBInfo.Tables.Contains("Series")) && language != "en")
                            {
                                dsTVDBInfo = NMJCommon.TVDBSearch(true, SeriesIMDBID, "en", BatchMode, Convert.ToInt16(miWebTimeout.Text));
                            }
                        }
                        else
                        {
                            dsTVDBInfo = NMJCommon.TVDBSearch(false, SeriesName, language, BatchMode, Convert.ToInt16(miWebTimeout.Text));
                            if (dsTVDBInfo == null || !dsTVDBInfo.Tables.Contains("Series"))
                            {
                                if (language != "en")
                                {
                                    dsTVDBInfo = NMJCommon.TVDBSearch(false, SeriesName, "en", BatchMode, Convert.ToInt16(miWebTimeout.Text));
                                }
                            }
                        }
                    }
                    else
                    {
                        dsTVDBInfo = NMJCommon.TVDBSearch(false, SeriesName, language, BatchMode, Convert.ToInt16(miWebTimeout.Text));
                        if (dsTVDBInfo == null || !dsTVDBInfo.Tables.Contains("Series"))
                        {
                            if (language != "en")
                            {
                                dsTVDBInfo = NMJCommon.TVDBSearch(false, SeriesName, "en", BatchMode, Convert.ToInt16(miWebTimeout.Text));
                            }
                        }
                    }

                    bwProgressBar.ReportProgress(20, strings.UpdatingTVShow + "|" + strings.GettingEpisodeInfo + "...|0");
                    // For a series node, the series is updated first, then each season, then each
                    // episode in that season. Column 69 of the cached dtTitles row is read as the
                    // season number and column 70 as the episode number.
                    if (tvSelectedNode.Level == 0) //this is the series
                    {
                        bwProgressBar.ReportProgress(30, strings.UpdatingSeries + "|" + tvSelectedNode.Text + "...|0");
                        if (dsTVDBInfo != null && dsTVDBInfo.Tables.Count > 0)
                        {
                            aSQLQ = UpdateTVDBInfo(dsTVDBInfo, tvSelectedNode.Name, "", "", false, aSQLQ);
                        }
                        iCurrentRow++;//2
                        foreach (TreeNode tn in tvSelectedNode.Nodes)
                        {
                            drr = dtTitles.Select("SEASON_ID='" + tn.Name + "'");
                            if (dsTVDBInfo != null && dsTVDBInfo.Tables.Count > 0)
                            {
                                bwProgressBar.ReportProgress(60, strings.UpdatingSeason + "|" + tn.Text + "...|" + Convert.ToInt16((double)iCurrentRow / (double)iTotalRows * 100).ToString());

                                aSQLQ = UpdateTVDBInfo(dsTVDBInfo, tn.Name, drr[0][69].ToString(), "", DVDOrder, aSQLQ);

                                // Default images are fetched only for new entries. Existing ones
                                // only get their metadata refreshed.
                                if (NewEntry)
                                {
                                    bwProgressBar.ReportProgress(80, strings.UpdatingImage + "|" + tn.Text + "...|" + Convert.ToInt16((double)iCurrentRow / (double)iTotalRows * 100).ToString());

                                    GetDefaultTVImages(dsTVDBInfo, tvSelectedNode, 1);
                                    bwProgressBar.ReportProgress(100, strings.UpdatingImage + "|" + tn.Text + "...|" + Convert.ToInt16((double)iCurrentRow / (double)iTotalRows * 100).ToString());
                                }
                            }
                            iCurrentRow++;
                            // Every episode increments the counter, so the percentage climbs
                            // across the whole series.
                            foreach (TreeNode tnEp in tn.Nodes)
                            {
                                bwProgressBar.ReportProgress(0, strings.Updating + "|" + tnEp.Text + "...|" + Convert.ToInt16((double)iCurrentRow / (double)iTotalRows * 100).ToString());
                                drr = dtTitles.Select("EPISODE_ID='" + tnEp.Name + "'");
                                if (dsTVDBInfo != null && dsTVDBInfo.Tables.Count > 0)
                                {
                                    aSQLQ = UpdateTVDBInfo(dsTVDBInfo, tnEp.Name, drr[0][69].ToString(), drr[0][70].ToString(), DVDOrder, aSQLQ);
                                }
                                iCurrentRow++;
                            }
                        }
                        bwProgressBar.ReportProgress(100, strings.Updating + "|" + strings.Complete + "...|" + Convert.ToInt16((double)iCurrentRow / (double)iTotalRows * 100).ToString());
                    }
                    // For a season node, only that season and its own episodes are updated, using
                    // the same columns of dtTitles.
                    if (tvSelectedNode.Level == 1)
                    {
                        bwProgressBar.ReportProgress(30, strings.UpdatingSeries + "|" + tvSelectedNode.Text + "...|0");
                        drr = dtTitles.Select("SEASON_ID='" + tvSelectedNode.Name + "'");
                        if (dsTVDBInfo != null && dsTVDBInfo.Tables.Count > 0)
                        {
                            aSQLQ = UpdateTVDBInfo(dsTVDBInfo, tvSelectedNode.Name, drr[0][69].ToString(), "", DVDOrder, aSQLQ);
                        }
                        foreach (TreeNode tnEp in tvSelectedNode.Nodes)
                        {
                            bwProgressBar.ReportProgress(0, strings.Updating + "|" + tnEp.Text + "...|" + Convert.ToInt16((double)iCurrentRow / (double)iTotalRows * 100).ToString());
                            drr = dtTitles.Select("EPISODE_ID='" + tnEp.Name + "'");
                            if (dsTVDBInfo != null && dsTVDBInfo.Tables.Count > 0)
                            {
                                aSQLQ = UpdateTVDBInfo(dsTVDBInfo, tnEp.Name, drr[0][69].ToString(), drr[0][70].ToString(), DVDOrder, aSQLQ);
                            }
                        }
                    }
                    // For an episode node, the row is found by ID and stored in drSavedRow. If no
                    // row matches, the update uses whatever drSavedRow already held.
                    if (tvSelectedNode.Level == 2)
                    {
                        bwProgressBar.ReportProgress(0, strings.Updating + "|" + tvSelectedNode.Text + "...|" + Convert.ToInt16((double)iCurrentRow / (double)iTotalRows * 100).ToString());
                        if (dsTVDBInfo != null && dsTVDBInfo.Tables.Count > 0)
                        {
                            drr = dtTitles.Select("ID='" + tvSelectedNode.Name + "'");
                            if (drr.Length > 0) { drSavedRow = drr[0]; }
                            aSQLQ = UpdateTVDBInfo(dsTVDBInfo, tvSelectedNode.Name, drSavedRow[69].ToString(), drSavedRow[70].ToString(), DVDOrder, aSQLQ);
                        }
                    }
                    // All collected statements run in one batch, and drSavedRow is cleared first,
                    // as in the other overload.
                    if (aSQLQ.Count > 0)
                    {
                        bwProgressBar.ReportProgress(100, strings.UpdatingDB + "|" + String.Format(strings.InsertingSQLQueries, aSQLQ.Count.ToString()) + "...|100");
                        drSavedRow = null;
                        NMJCommon.ExecuteSQL(aSQLQ, tbDBPath.Text);
                    }//end of if count>0
                }//end of if seriesname!=""
            }
            // The wait cursor is reset whether or not a node or series name was found.
            Application.UseWaitCursor = false;
        }
    }

}
