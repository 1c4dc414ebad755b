/*
 * Handles movie-tab actions on the main form: it pulls TMDB metadata for a show into the database,
 * reloads the selected row, turns a TV episode into a movie, renames tree items on every tab, and
 * removes library entries when media paths are dropped. Most database writes are gathered as SQL
 * strings in an ArrayList and run together by NMJCommon.ExecuteSQL at the end of each action. The
 * shared state is drSavedRow (the row shown in the detail panel), dtTitles (the loaded title list)
 * and the database path, taken from sDBPath or tbDBPath. UpdateTMDBInfo can run on a background
 * worker: when InvokeRequired is true it reports progress, and otherwise it updates the form
 * directly. tsbTMDB_Click shows the required order: update from TMDB, reload the row with
 * Refreshrow, then refresh the tree node and the cast, genre and keyword lists.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        private void tsbTMDB_Click(object sender, EventArgs e)
        {
            // Acts only on the first tab with a node selected. The node's name, level and expanded
            // state are saved first so the same node can be expanded again after the reload.
            if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode != null)
            {
                string sNodeName = treeView1.SelectedNode.Name;
                int iNodeLevel = treeView1.SelectedNode.Level;
                Boolean blIsNodeExpanded = treeView1.SelectedNode.IsExpanded;

                // Column 27 of the saved row is passed as the media file path and column 15 as the
                // title type. The call runs on the UI thread, so UpdateTMDBInfo reports no
                // progress and writes the content id box itself.
                UpdateTMDBInfo(treeView1.SelectedNode.Name,treeView1.SelectedNode.Text,tbShowContentID.Text,tbShowIMDBID.Text, tscboLanguage.Text,
                tsmUseIMDBRating.Checked, tsmRoundUpIMDB.Checked, drSavedRow[27].ToString(), drSavedRow[15].ToString(), Convert.ToInt32(miMaxCast.Text), false);

                // Reloads drSavedRow from the database after the batch has run, so the node text
                // below shows the title that TMDB returned.
                Refreshrow(tabControl1.SelectedIndex, ref drSavedRow);
                treeView1.SelectedNode.Text = NMJCommon.MakeUnsafe(drSavedRow[1].ToString());
                LoadCastGenresKeywords(tabControl1.SelectedIndex);
                ExpandNode(sNodeName, iNodeLevel, blIsNodeExpanded);
                // UpdateTMDBInfo sets the wait cursor but only clears it on its failure paths, so
                // the cursor is reset here.
                Application.UseWaitCursor = false;
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Re-reads one show with its video, synopsis and video-property columns, and copies the
        /// values into the passed row and the detail text boxes. Only the first tab is handled.
        /// </summary>
        private void Refreshrow(int SelectedTabIndex, ref DataRow drPassedRow)
        {
            //Refresh crucial fields
            if (SelectedTabIndex == 0)
            {
                // The id is joined straight into the SQL text, so it must be the plain show id
                // taken from the row.
                string sID = drPassedRow["id"].ToString();
                DataTable dtShows;
                // The numeric indexes used below follow the column order of this SELECT (SHOWS.*
                // first, then the casts and joined tables). Adding or reordering columns shifts
                // every index. Title types 2, 3 and 5 are excluded, so series and season rows give
                // no result and leave the row unchanged.
                dtShows = NMJCommon.GetTable("SELECT SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT), CAST(SHOWS.RATING AS TEXT), VIDEOS.ID, VIDEOS.PATH, VIDEOS.FILE_TYPE, VIDEOS.SCAN_DIRS_ID, VIDEOS.CREATE_TIME, VIDEOS.UPDATE_STATE, VIDEOS.FILE_STATUS, VIDEOS.HASH, VIDEOS.SIZE, VIDEOS.THREE_D, VIDEOS.RESOLUTION, VIDEOS.PLAY_COUNT, VIDEOS.CUSTOM1, VIDEOS.CUSTOM2, VIDEOS.CUSTOM3,VIDEOS.CUSTOM4,VIDEOS.CUSTOM5,SYNOPSISES.*, VIDEO_PROPERTIES.ID, VIDEO_PROPERTIES.RUNTIME, VIDEO_PROPERTIES.RESOLUTION, VIDEO_PROPERTIES.WIDTH, VIDEO_PROPERTIES.HEIGHT, VIDEO_PROPERTIES.ASPECT_RATIO, VIDEO_PROPERTIES.SYSTEM, VIDEO_PROPERTIES.VIDEO_CODEC, VIDEO_PROPERTIES.FPS, VIDEO_PROPERTIES.CUSTOM1, VIDEO_PROPERTIES.CUSTOM2, VIDEO_PROPERTIES.CUSTOM3, VIDEO_PROPERTIES.CUSTOM4, VIDEO_PROPERTIES.CUSTOM5  FROM SHOWS INNER JOIN SHOWS_VIDEOS ON SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID INNER JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID INNER JOIN SYNOPSISES ON SHOWS.ID = SYNOPSISES.ID INNER JOIN VIDEO_PROPERTIES ON VIDEOS.ID = VIDEO_PROPERTIES.ID WHERE (SHOWS.TITLE_TYPE <>'2' AND SHOWS.TITLE_TYPE <>'3' AND SHOWS.TITLE_TYPE <>'5')  AND SHOWS.ID='" + sID + "'", sDBPath);
                if (dtShows.Rows.Count > 0)
                {
                    // Overwrites the values of the existing row object so every holder of
                    // drSavedRow sees the fresh data. Setting ItemArray fails if the query returns
                    // more values than the row's table has columns.
                    drPassedRow.ItemArray = (Object[])dtShows.Rows[0].ItemArray.Clone();
                    tbCertificate.Text = drPassedRow[10].ToString();
                    tbShowYear.Text = drPassedRow[5].ToString();
                    tbShowContentID.Text = drPassedRow[24].ToString();
                    tbShowIMDBID.Text = drPassedRow[13].ToString();
                    tbShowRating.Text = drPassedRow[25].ToString();
                    tbSynopsis.Text = NMJCommon.MakeUnsafe(drPassedRow[44].ToString());
                    tbShowTotalItems.Text = drPassedRow[4].ToString();
                    // An empty release date leaves the date picker as it was.
                    if (drPassedRow[6].ToString() != "")
                    {
                        DateTime dtOUT;
                        // The check uses the current culture, while the conversion on the next
                        // line uses en-GB (day before month). A value such as 03/05/2010 is
                        // therefore shown as 3 May 2010.
                        if (DateTime.TryParse(drPassedRow[6].ToString(), out dtOUT))
                        {
                            dtiReleaseDate.Text = NMJCommon.DateToString(Convert.ToDateTime(drPassedRow[6], new System.Globalization.CultureInfo("en-GB")), false);
                        }
                        else
                        {
                            // An unparsable date is reported and the picker falls back to
                            // DefaultDate; the stored value is not changed.
                            MessageBox.Show("Data " + strings.Error + ": " + drPassedRow[6].ToString(), strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            dtiReleaseDate.Text = DefaultDate;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fetches a movie from TMDB and writes its ids, synopsis, rating, title, dates,
        /// certificate, cast, keywords, genres, runtime and images for ShowID. The SHOWS and
        /// SYNOPSISES updates are queued in alSQL and run only at the end, after the index entry is
        /// written. BulkMode hides the message boxes for records that cannot be used.
        /// </summary>
        private void UpdateTMDBInfo(string ShowID, string InitialMovieTitle, string ShowContentID, string IMDBID, string QueryLanguage,
        Boolean UseIMDBRating, Boolean RoundUpIMDB, string MediaFilePath, string ShowTitleType, int MaxCast, Boolean BulkMode)
        {
            ArrayList alSQL = new ArrayList();
            Application.UseWaitCursor = true;
            Application.DoEvents();
            string SearchTitle = InitialMovieTitle;
            // With an empty or null id nothing happens, and the wait cursor set above stays on for
            // the caller to clear.
            if (ShowID != "" && ShowID != null)
            {
                string sFilenameTitle = "";
                if (InvokeRequired)
                {
                    // Progress text has the form "title|message|-1", split on the pipe by whoever
                    // handles the worker's progress events.
                    bwProgressBar.ReportProgress(0, InitialMovieTitle + "|" + strings.QueryingTheMovieDB + "...|-1");
                }
                // A title from the file name is tried only when neither a TMDB nor an IMDb id is
                // known. For "/share/Movies/Alien.1979.mkv" the last segment "Alien.1979.mkv" goes
                // to StripIgnoreWords, and element 1 of its result, trimmed, becomes the search
                // title. That result must have at least two elements.
                if (ShowContentID == "" && IMDBID == "")
                {
                    String[] stringSeparators = new String[] { "/" };
                    String[] sPathParts = MediaFilePath.Split(stringSeparators, StringSplitOptions.None);
                    string[] sKeywords = NMJCommon.StripIgnoreWords(sPathParts[sPathParts.Length - 1]);
                    if (sKeywords[1].Trim() != "")
                    {
                        sFilenameTitle = sKeywords[1].Trim();
                    }
                }
                DataRow drOut = null;
                DataSet dsTMDB = new DataSet();
                dsTMDB = NMJCommon.JSONTMDB(IMDBID, ShowContentID, InitialMovieTitle, QueryLanguage, false, sFilenameTitle, Convert.ToInt16(miWebTimeout.Text));
                // If the lookup in a non-English language finds nothing, it is retried once in
                // en-GB without the filename title. An "en" language gets no second try.
                if (dsTMDB == null || !dsTMDB.Tables.Contains("base_table") || dsTMDB.Tables["base_table"].Rows.Count == 0)
                {
                    if (!QueryLanguage.StartsWith("en"))
                    {
                        dsTMDB = NMJCommon.JSONTMDB(IMDBID, ShowContentID, InitialMovieTitle, "en-GB", false, "", Convert.ToInt16(miWebTimeout.Text));
                    }
                }
                if (dsTMDB != null && dsTMDB.Tables.Contains("base_table") && dsTMDB.Tables["base_table"].Rows.Count > 0)
                {
                    drOut = dsTMDB.Tables["base_table"].Rows[0];
                }
                if (drOut != null)
                {
                    // The first result row is accepted if it has 21 or 17 columns or has an
                    // "overview" column. Any other shape is treated as a malformed record.
                    if (drOut.ItemArray.Length == 21 || drOut.ItemArray.Length == 17 || drOut.Table.Columns.Contains("overview"))
                    {
                        if (InvokeRequired)
                        {
                            bwProgressBar.ReportProgress(10, InitialMovieTitle + "|" + strings.Updating + "...|-1");
                        }

                        // A DBNull value turns into an empty string here, so when the column
                        // exists its value is written even if it is empty. Apostrophes are doubled
                        // so the value can go inside the quoted SQL literal.
                        if (drOut.Table.Columns.Contains("imdb_id") && drOut["imdb_id"].ToString() != null)
                        {
                            alSQL.Add("UPDATE SHOWS SET TTID='" + drOut["imdb_id"].ToString().Replace("'", "''") + "' WHERE ID='" + ShowID + "'");
                            slastTTID = drOut["imdb_id"].ToString();
                        }
                        if (drOut.Table.Columns.Contains("id") && drOut["id"].ToString() != null)
                        {
                            // The content id is stored with a "tmdb" prefix, while ShowContentID
                            // keeps the bare number for the releases and cast lookups below.
                            // slastTMDBID and slastTTID keep the ids of the last update.
                            alSQL.Add("UPDATE SHOWS SET CONTENT_TTID='tmdb" + drOut["id"].ToString().Replace("'", "''") + "' WHERE ID='" + ShowID + "'");
                            ShowContentID = drOut["id"].ToString();
                            slastTMDBID = drOut["id"].ToString();
                        }
                        if (InvokeRequired)
                        {
                            bwProgressBar.ReportProgress(20, InitialMovieTitle + "|" + strings.AddingSynopsis + "...|-1");
                        }
                        if (drOut.Table.Columns.Contains("overview") && drOut["overview"].ToString() != null)
                        {
                            alSQL.Add("UPDATE SYNOPSISES SET SUMMARY='" + NMJCommon.MakeSafe(drOut["overview"].ToString()) + "' WHERE ID='" + ShowID + "'");
                        }
                        if (InvokeRequired)
                        {
                            bwProgressBar.ReportProgress(30, InitialMovieTitle + "|" + string.Format(strings.QueryingIMDBRating, IMDBID) + "...|-1");
                        }
                        string sTMDBRating = "";
                        if (drOut.Table.Columns.Contains("vote_average"))
                        {
                            // TMDB's vote_average is the default rating. It is replaced by the
                            // IMDb rating only when that option is on, an IMDb id was passed in,
                            // and the lookup returns something. The id just read from TMDB is not
                            // used for this.
                            sTMDBRating = drOut["vote_average"].ToString();
                        }
                        if (UseIMDBRating && IMDBID != "")
                        {
                            string sIMDBRating = "";
                            sIMDBRating = NMJCommon.GetIMDBRating(IMDBID, RoundUpIMDB, blScheduleRun);
                            if (sIMDBRating != "")
                            {
                                sTMDBRating = sIMDBRating;
                            }
                        }
                        if (sTMDBRating.Trim() != "")
                        {
                            alSQL.Add("UPDATE SHOWS SET RATING='" + sTMDBRating.Replace("'", "''") + "' WHERE ID='" + ShowID + "'");
                        }
                        // "title" and "release_date" are read without a column check, so a
                        // response without them throws here.
                        if (drOut["title"].ToString() != null && drOut["title"].ToString() != "")
                        {
                            alSQL.Add("UPDATE SHOWS SET RATING='" + sTMDBRating.Replace("'", "''") + "' WHERE ID='" + ShowID + "'");
                            // The title is unescaped, escaped again and passed through
                            // ProcessArticle to build the search title used both in SQL and for
                            // IndexTitle.
                            SearchTitle = NMJCommon.ProcessArticle(NMJCommon.MakeSafe(NMJCommon.MakeUnsafe(drOut["title"].ToString())));
                            alSQL.Add("update shows set title='" + NMJCommon.MakeSafe(drOut["title"].ToString()) + "', search_title='" + SearchTitle + "' where ID='" + ShowID + "'");
                            // Later progress messages show the TMDB title instead of the one the
                            // caller passed.
                            InitialMovieTitle = drOut["title"].ToString();
                        }
                        if (drOut["release_date"].ToString() != null && drOut["release_date"].ToString() != "")
                        {
                            alSQL.Add("UPDATE SHOWS SET RELEASE_DATE='" + drOut["release_date"].ToString().Replace("'", "''") + "' WHERE ID='" + ShowID + "'");
                            // The year is the first four characters of the date, so "1979-05-25"
                            // gives "1979". A date shorter than four characters would throw.
                            alSQL.Add("UPDATE SHOWS SET YEAR='" + drOut["release_date"].ToString().Substring(0, 4).Replace("'", "''") + "' WHERE ID='" + ShowID + "'");
                        }
                        else
                        {
                            // Without a release date the show gets DefaultDate and the year 9998.
                            alSQL.Add("UPDATE SHOWS SET RELEASE_DATE='" + DefaultDate + "' WHERE ID='" + ShowID + "'");
                            alSQL.Add("UPDATE SHOWS SET YEAR='9998' WHERE ID='" + ShowID + "'");
                        }
                        if (InvokeRequired)
                        {
                            bwProgressBar.ReportProgress(40, InitialMovieTitle + "|" + strings.QueryingTheMovieDB + "...|-1");
                        }
                        // ShowContentID is the bare TMDB id when the response had an "id" column;
                        // otherwise it is whatever the caller passed.
                        string sTMDBURL = "http://api.themoviedb.org/3/movie/" + ShowContentID + "/releases?api_key=YOUR_TMDB_API_KEY";
                        DataSet dsJSONTMDB_releases = NMJCommon.GetJSON(sTMDBURL, Convert.ToInt16(miWebTimeout.Text));
                        if (dsJSONTMDB_releases != null && dsJSONTMDB_releases.Tables.Contains("countries"))
                        {
                            // The country code is the part of the language after '-', so "en-GB"
                            // looks for "GB". With no '-', IndexOf gives -1, the start becomes 0,
                            // and the whole string is used.
                            DataRow[] drCertificate = dsJSONTMDB_releases.Tables["countries"].Select("iso_3166_1='" + QueryLanguage.Substring(QueryLanguage.IndexOf('-') + 1) + "'");
                            if (drCertificate.Length > 0)
                            {
                                //movie release date is different depending on country
                                alSQL.Add("UPDATE SHOWS SET RELEASE_DATE='" + drCertificate[0]["release_date"].ToString().Replace("'", "''") + "' WHERE ID='" + ShowID + "'");
                                // These statements are queued after the general release date and
                                // year, and the batch runs in order, so the country-specific
                                // values win. Substring(0, 4) has the same length rule as above.
                                alSQL.Add("UPDATE SHOWS SET YEAR='" + drCertificate[0]["release_date"].ToString().Substring(0, 4).Replace("'", "''") + "' WHERE ID='" + ShowID + "'");
                                alSQL.Add("UPDATE SHOWS SET PARENTAL_CONTROL='" + drCertificate[0]["certification"].ToString().Replace("'", "''") + "' WHERE ID='" + ShowID + "'");
                            }
                        }
                        if (InvokeRequired)
                        {
                            bwProgressBar.ReportProgress(50, InitialMovieTitle + "|" + strings.UpdatingCastGenre + "...|-1");
                        }
                        // Any "tmdb" prefix is stripped for the cast and keyword calls, which
                        // write to the database themselves instead of through alSQL. Keywords and
                        // genres are added only when the cast call returns true, and genres come
                        // from the first TMDB response.
                        if (NMJCommon.AddJSONCast(ShowContentID.Replace("tmdb", ""), ShowID, MaxCast, sDBPath, (Int16)Convert.ToInt16(miWebTimeout.Text), null))
                        {
                            NMJCommon.AddJSONKeywords(ShowContentID.Replace("tmdb", ""), ShowID, sDBPath, (Int16)Convert.ToInt16(miWebTimeout.Text), null);
                            if(dsTMDB != null && dsTMDB.Tables.Contains("genres"))
                            {
                                NMJCommon.AddJSONGenres(dsTMDB, ShowID, sDBPath);
                            }
                        }
                        if (InvokeRequired)
                        {
                            bwProgressBar.ReportProgress(60, InitialMovieTitle + "|" + strings.Runtime + "...|-1");
                        }
                        // Runtime is taken from IMDb only for .ISO files that have an IMDb id.
                        if (MediaFilePath.ToUpper().EndsWith(".ISO") && IMDBID != "")
                        {
                            string sIMDBRuntime = "";
                            int iHours = 0;
                            int iMinutes = 0;
                            int iSeconds = 0;
                            sIMDBRuntime = NMJCommon.GetIMDBRuntime(IMDBID, blScheduleRun);
                            if (sIMDBRuntime != "")
                            {
                                // The minute count is split into hours and minutes and then turned
                                // into seconds: "117" gives 1 h 57 min and 3600 + 3420 = 7020
                                // seconds. Convert.ToInt16 limits the input to 32767.
                                iHours = Convert.ToInt16(sIMDBRuntime) / 60;
                                iMinutes = Convert.ToInt16(sIMDBRuntime) - (iHours * 60);
                                iSeconds = (iHours * 3600) + (iMinutes * 60);
                                sIMDBRuntime = iSeconds.ToString();
                                alSQL.Add("UPDATE SHOWS SET RUNTIME='" + sIMDBRuntime + "' WHERE ID='" + ShowID + "'");
                            }
                        }
                        if (InvokeRequired)
                        {
                            bwProgressBar.ReportProgress(70, InitialMovieTitle + "|" + strings.GettingImages + "...|-1");
                        }
                        // On the UI thread the current tree node is stored in the SelectedNode
                        // field before images are picked.
                        if (!InvokeRequired)
                        {
                            if (treeView1.SelectedNode != null)
                            {
                                SelectedNode = treeView1.SelectedNode;
                            }
                        }
                        // The background run passes "MOVIESCAN" as the mode. The UI run passes an
                        // empty mode and first shows the new content id in its text box.
                        if (InvokeRequired)
                        {
                            SelectImages(ShowID, MediaFilePath, "MOVIESCAN", true, true, true, "", sTMDBRating);
                        }
                        else
                        {
                            tbShowContentID.Text = "tmdb" + ShowContentID;
                            SelectImages(ShowID, MediaFilePath, "", true, true, true, "", sTMDBRating);
                        }
                        if (InvokeRequired)
                        {
                            bwProgressBar.ReportProgress(80, InitialMovieTitle + "|" + strings.IndexingNewEntry + "...|-1");
                        }
                        // The title index is written with the new search title before the queued
                        // updates reach the database.
                        NMJCommon.IndexTitle(ShowID, SearchTitle, ShowTitleType, sDBPath);
                        if (InvokeRequired)
                        {
                            bwProgressBar.ReportProgress(90, InitialMovieTitle + "|" + strings.UpdatingDB + "...|-1");
                        }
                        // The whole batch runs here, so an exception earlier in this method leaves
                        // all the queued updates unapplied.
                        if (alSQL.Count > 0)
                        {
                            NMJCommon.ExecuteSQL(alSQL, sDBPath);
                        }
                    }
                    else
                    {
                        // For an unusable row the wait cursor is cleared, and the message is shown
                        // only when not in bulk mode.
                        Application.UseWaitCursor = false;
                        Application.DoEvents();
                        if (!BulkMode)
                        {
                            MessageBox.Show(strings.MalformedTMDBRecord, strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                }
                else
                {
                    Application.UseWaitCursor = false;
                    Application.DoEvents();
                    if (!BulkMode)
                    {
                        MessageBox.Show(strings.MalformedTMDBRecord, strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                // Completion is reported even when nothing was found, so the progress display
                // always reaches 100.
                if (InvokeRequired)
                {
                    bwProgressBar.ReportProgress(100, InitialMovieTitle + "|" + strings.Complete + "...|-1");
                }
            }
        }

        /// <summary>
        /// Turns the selected TV episode into a movie. The value at index 68 is matched against
        /// SEASON_ID and the value at index 67 against SERIES_ID in dtTitles.
        /// </summary>
        private void cmiTVtoMovie_Click(object sender, EventArgs e)
        {
            Application.UseWaitCursor = true;
            Application.DoEvents();
            ArrayList alSQL = new ArrayList();
            DataRow[] drSeasonSeries;
            drSeasonSeries = dtTitles.Select("SEASON_ID = '" + drSavedRow[68].ToString() + "'");
            // Fewer than two rows for the season means this episode is its only one, so the season
            // show and its posters, synopsis, people, keywords, genres and group links are deleted
            // too.
            if (drSeasonSeries.Length < 2)
            {
                alSQL.Add("DELETE FROM SHOWS WHERE ID='" + drSavedRow[68].ToString() + "'");
                alSQL.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + drSavedRow[68].ToString() + "'");
                alSQL.Add("DELETE FROM SYNOPSISES WHERE ID='" + drSavedRow[68].ToString() + "'");
                alSQL.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + drSavedRow[68].ToString() + "'");
                alSQL.Add("DELETE FROM SHOWS_KEYWORDS WHERE SHOWS_ID='" + drSavedRow[68].ToString() + "'");
                alSQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + drSavedRow[68].ToString() + "'");
                alSQL.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + drSavedRow[68].ToString() + "'");
                // The series is checked only when its season was removed, and it is deleted in the
                // same way if no other loaded row uses it.
                drSeasonSeries = dtTitles.Select("SERIES_ID = '" + drSavedRow[67].ToString() + "'");
                if (drSeasonSeries.Length < 2)
                {
                    alSQL.Add("DELETE FROM SHOWS WHERE ID='" + drSavedRow[67].ToString() + "'");
                    alSQL.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + drSavedRow[67].ToString() + "'");
                    alSQL.Add("DELETE FROM SYNOPSISES WHERE ID='" + drSavedRow[67].ToString() + "'");
                    alSQL.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + drSavedRow[67].ToString() + "'");
                    alSQL.Add("DELETE FROM SHOWS_KEYWORDS WHERE SHOWS_ID='" + drSavedRow[67].ToString() + "'");
                    alSQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + drSavedRow[67].ToString() + "'");
                    alSQL.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + drSavedRow[67].ToString() + "'");
                }
            }
            // The episode link is dropped and the show becomes title type 1 with update state 6,
            // then it is indexed again under type "1" with the title from column 2.
            alSQL.Add("DELETE FROM EPISODES WHERE EPISODE_ID ='" + drSavedRow[0].ToString() + "'");
            alSQL.Add("UPDATE SHOWS SET TITLE_TYPE = '1', UPDATE_STATE = '6' WHERE ID ='" + drSavedRow[0].ToString() + "'");
            if (alSQL.Count > 0)
            {
                NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
            }
            NMJCommon.IndexTitle(drSavedRow[0].ToString(), drSavedRow[2].ToString(), "1", tbDBPath.Text);
            // Series and season lists and the tree are rebuilt so the removed season and series
            // disappear from view.
            SetupSeriesSeasonList();
            RefreshTreeView();
            Application.UseWaitCursor = false;
            Application.DoEvents();
        }

        /// <summary>
        /// Level 1 nodes on the first tab cannot be renamed. For any other node the old text is
        /// kept in sTempTitle so that AfterLabelEdit can detect an unchanged label. A node must be
        /// selected.
        /// </summary>
        private void treeView1_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 1)
            {
                e.CancelEdit = true;
            }
            else
            {
                sTempTitle = treeView1.SelectedNode.Text;
            }
        }

        /// <summary>
        /// Saves a new tree label to the table that matches the tab and node level, updates the
        /// cached row and search-title box, and runs all queued statements once at the end.
        /// </summary>
        private void treeView1_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Label is null when the edit is cancelled or the text is left unchanged, and nothing
            // is saved then.
            if (e.Label != null)
            {
                ArrayList alSQL = new ArrayList();
                string sID = "";
                string SearchTitle = NMJCommon.ProcessArticle(e.Label);
                if (e.Label != null && sTempTitle != e.Label)
                {
                    sID = treeView1.SelectedNode.Name;
                    string TitleType = "";
                    // Tabs 0 and 1 both store titles in SHOWS. The title type comes from the saved
                    // row, except that on tab 1 level 0 is indexed as 2 and level 1 as 5.
                    if (tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 1)
                    {
                        TitleType = drSavedRow[15].ToString();
                        if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 0)
                        {
                            TitleType = "2";
                        }
                        if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 1)
                        {
                            TitleType = "5";
                        }
                        alSQL.Add("UPDATE SHOWS SET TITLE='" + NMJCommon.MakeSafe(e.Label) + "', SEARCH_TITLE = '" + NMJCommon.MakeSafe(SearchTitle) + "' WHERE ID='" + sID + "'");
                        NMJCommon.IndexTitle(sID, SearchTitle, TitleType, tbDBPath.Text);
                    }
                    DataRow[] drSeason;
                    switch (tabControl1.SelectedIndex)
                    {
                        case 0:
                            drSavedRow[1] = e.Label;
                            drSavedRow[2] = SearchTitle;
                            tbShowSearchTitle.Text = SearchTitle;
                            break;
                        case 1:
                            switch (treeView1.SelectedNode.Level)
                            {
                                case 0:
                                    drSavedRow[71] = e.Label;
                                    drSavedRow[73] = SearchTitle;
                                    // Renaming a series also renames each child season: the title
                                    // becomes label + season wording + season number from column
                                    // 69. For example "Lost" + "Season" + "2" gives "Lost Season
                                    // 2". Each season is indexed again as type 5.
                                    foreach (TreeNode Item in treeView1.SelectedNode.Nodes)
                                    {
                                        if (Item.Level == 1)
                                        {
                                            drSeason = dtTitles.Select("SEASON_ID='" + Item.Name + "'");
                                            if (drSeason.Length > 0)
                                            {
                                                drSavedRow[72] = e.Label + " " + tsmSeasonWording.Text + " " + drSeason[0][69];
                                                drSavedRow[20] = SearchTitle + " " + tsmSeasonWording.Text + " " + drSeason[0][69];
                                                alSQL.Add("UPDATE SHOWS SET TITLE='" + NMJCommon.MakeSafe(e.Label) + " " + tsmSeasonWording.Text + " " + drSeason[0][69] + "', SEARCH_TITLE = '" + NMJCommon.MakeSafe(SearchTitle) + " " + tsmSeasonWording.Text + " " + drSeason[0][69] + "' WHERE ID='" + Item.Name + "'");
                                                Item.Text = e.Label + " " + tsmSeasonWording.Text + " " + drSeason[0][69];
                                                NMJCommon.IndexTitle(Item.Name, NMJCommon.MakeSafe(SearchTitle) + " " + tsmSeasonWording.Text + " " + drSeason[0][69], "5", tbDBPath.Text);
                                            }
                                        }
                                    }
                                    break;
                                case 1:
                                    drSavedRow[72] = e.Label;
                                    break;
                                case 2:
                                    drSavedRow[1] = e.Label;
                                    drSavedRow[2] = SearchTitle;
                                    break;
                            }
                            tbSeriesSearchText.Text = SearchTitle;
                            break;
                        case 2:
                            // Level 0 on the music tab is an album, which is also indexed again
                            // with IndexMusic. Every cached dtTitles row of that album gets the
                            // escaped title in column 34 and search title in column 36. Deeper
                            // levels are single songs.
                            if (treeView1.SelectedNode.Level == 0)
                            {
                                alSQL.Add("UPDATE SONG_ALBUMS SET TITLE='" + NMJCommon.MakeSafe(e.Label) + "', SEARCH_TITLE = '" + NMJCommon.MakeSafe(SearchTitle) + "' WHERE ID='" + sID + "'");
                                NMJCommon.IndexMusic(sID, SearchTitle, tbDBPath.Text);
                                DataRow[] drAlbum = dtTitles.Select("ALBUMS_ID='" + treeView1.SelectedNode.Name + "'");
                                if (drAlbum.Length > 0)
                                {
                                    foreach (DataRow drRow in drAlbum)
                                    {
                                        drRow[34] = NMJCommon.MakeSafe(e.Label);
                                        drRow[36] = NMJCommon.MakeSafe(SearchTitle);
                                    }

                                }
                                tbAlbumSearchTitle.Text = SearchTitle;
                            }
                            else
                            {
                                alSQL.Add("UPDATE SONGS SET TITLE='" + NMJCommon.MakeSafe(e.Label) + "', SEARCH_TITLE = '" + NMJCommon.MakeSafe(SearchTitle) + "' WHERE ID='" + sID + "'");
                                drSavedRow[1] = e.Label;
                                drSavedRow[2] = SearchTitle;
                                tbTrackSearchTitle.Text = SearchTitle;
                            }
                            break;
                        case 3:
                            // An empty column 3 means the playlist is only renamed in the
                            // database, with a path of the form "MUSIC/PLAYLIST/name.M3U".
                            if (drSavedRow[3].ToString() == "")
                            {
                                drSavedRow[1] = NMJCommon.MakeSafe(e.Label);
                                drSavedRow[2] = "MUSIC/PLAYLIST/" + NMJCommon.MakeSafe(e.Label) + ".M3U";
                                alSQL.Add("UPDATE SONG_PLS SET NAME='" + NMJCommon.MakeSafe(e.Label) + "', PATH='" + drSavedRow[2].ToString() + "' WHERE ID='" + treeView1.SelectedNode.Name + "'");
                                tbPlaylistPath.Text = drSavedRow[2].ToString();
                            }
                            else
                            {
                                // Otherwise the playlist file on disk is renamed and the stored
                                // path keeps its folder. For example "MUSIC/PLAYLIST/Old.m3u" with
                                // label "Road" and type "m3u" becomes "MUSIC/PLAYLIST/Road.m3u".
                                // If the file is not found, neither the disk nor the database
                                // changes. File.Move throws if the target name already exists.
                                string[] sPCHPath = NMJCommon.PCHToWindowsPath(drSavedRow[2].ToString(), tbDBPath.Text);
                                if (sPCHPath[3] != "" && File.Exists(sPCHPath[3]))
                                {
                                    string sPCHFilePath = sPCHPath[3].Substring(0, (sPCHPath[3].LastIndexOf("\\") + 1));
                                    File.Move(sPCHPath[3], sPCHFilePath + e.Label + "." + tbPlaylistType.Text);
                                    drSavedRow[2] = drSavedRow[2].ToString().Substring(0, drSavedRow[2].ToString().LastIndexOf("/") + 1) + e.Label + "." + tbPlaylistType.Text;
                                    drSavedRow[1] = NMJCommon.MakeSafe(e.Label);
                                    alSQL.Add("UPDATE SONG_PLS SET NAME='" + NMJCommon.MakeSafe(e.Label) + "', PATH='" + drSavedRow[2].ToString() + "' WHERE ID='" + treeView1.SelectedNode.Name + "'");
                                    tbPlaylistPath.Text = drSavedRow[2].ToString();
                                }
                            }
                            break;
                        case 4:
                            // Level 0 on the photo tab is a photo album (columns 44 and 45 of the
                            // row). Deeper levels are single photos.
                            if (treeView1.SelectedNode.Level == 0)
                            {
                                alSQL.Add("UPDATE PHOTO_ALBUMS SET TITLE='" + NMJCommon.MakeSafe(e.Label) + "', SEARCH_TITLE = '" + NMJCommon.MakeSafe(SearchTitle) + "' WHERE ID='" + treeView1.SelectedNode.Name + "'");
                                drSavedRow[44] = e.Label;
                                drSavedRow[45] = SearchTitle;
                                tbPAlbumSearchTitle.Text = SearchTitle;
                            }
                            else
                            {
                                alSQL.Add("UPDATE PHOTOS SET TITLE='" + NMJCommon.MakeSafe(e.Label) + "', SEARCH_TITLE = '" + NMJCommon.MakeSafe(SearchTitle) + "' WHERE ID='" + treeView1.SelectedNode.Name + "'");
                                drSavedRow[1] = e.Label;
                                drSavedRow[2] = SearchTitle;
                                tbPhotoSearchTitle.Text = SearchTitle;
                            }
                            break;
                    }
                    if (alSQL.Count > 0)
                    {
                        NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                    }
                }
            }
        }

        private void cboShowTitleType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Title types 2, 3 and 5 cannot be chosen here, and the box is reset to the saved
            // type. Setting SelectedIndex runs this handler again with the restored index.
            if (cboShowTitleType.SelectedIndex == 2 || cboShowTitleType.SelectedIndex == 3 || cboShowTitleType.SelectedIndex == 5)
            {
                MessageBox.Show(strings.MoveToTVInstructions, strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
                cboShowTitleType.SelectedIndex = Convert.ToInt32(drSavedRow[15]);
            }
        }

        private void pathsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Needs an open database. After the paths dialog closes, the path list, media path and
            // media database are reloaded from it.
            if (tbDBPath.Text != "")
            {
                frmPaths Paths = new frmPaths();
                Paths.sDBPath = tbDBPath.Text;
                Paths.StartPosition = FormStartPosition.CenterParent;
                Paths.ShowDialog();
                LoadPathList();
                sMediaPath = Paths.sMediaPath;
                sMediaDB = Paths.sMediaDB;
                if (Paths.alRemovedPaths.Count > 0)
                {
                    ArrayList alSQL = new ArrayList();
                    foreach(string sRemovedPath in Paths.alRemovedPaths)
                    {
                        // Apostrophes are doubled for the SQL literal. Each query uses LIKE
                        // 'path%', so every video, song, photo and photo album whose path starts
                        // with the removed path is matched. A '%' or '_' in the path also acts as
                        // a wildcard.
                        string sSafePath = (sRemovedPath ?? "").Replace("'", "''");
                        DataTable dtMoviesToDelete = NMJCommon.GetTable("SELECT SHOWS.ID AS SHOWID, SHOWS.TITLE_TYPE, VIDEOS.ID AS VIDEOID FROM SHOWS JOIN SHOWS_VIDEOS ON SHOWS.ID=SHOWS_VIDEOS.SHOWS_ID JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID=VIDEOS.ID WHERE VIDEOS.PATH LIKE '" + sSafePath + "%'", tbDBPath.Text);
                        // The same show and video rows are given to both the movie and TV removal
                        // helpers. All delete statements collect in one list across every removed
                        // path.
                        alSQL = RemoveMovieByPath(dtMoviesToDelete, alSQL);
                        alSQL = RemoveTVBYPath(dtMoviesToDelete, alSQL);
                        DataTable dtMusicToDelete = NMJCommon.GetTable("SELECT SONGS.ID AS SONGID, SONGS.PATH, SONG_ALBUMS_SONGS.ALBUMS_ID AS ALBUMID FROM SONGS JOIN SONG_ALBUMS_SONGS ON SONGS.ID=SONG_ALBUMS_SONGS.SONGS_ID WHERE SONGS.PATH LIKE '" + sSafePath + "%'", tbDBPath.Text);
                        alSQL = RemoveMusicByPath(dtMusicToDelete, alSQL);
                        DataTable dtPhotosToDelete = NMJCommon.GetTable("SELECT PHOTOS.ID AS PHOTOSID, PHOTOS.PATH, PHOTO_ALBUMS_PHOTOS.PHOTO_ALBUMS_ID AS ALBUMID FROM PHOTOS JOIN PHOTO_ALBUMS_PHOTOS ON PHOTOS.ID=PHOTO_ALBUMS_PHOTOS.PHOTOS_ID WHERE PHOTOS.PATH LIKE '" + sSafePath + "%'", tbDBPath.Text);
                        foreach (DataRow drRowphoto in dtPhotosToDelete.Rows)
                        {
                            alSQL=DeletePhoto(drRowphoto["PHOTOSID"].ToString(), drRowphoto["ALBUMID"].ToString(), alSQL);
                        }
                        DataTable dtPhotoAlbumsToDelete = NMJCommon.GetTable("SELECT PHOTO_ALBUMS.ID AS ALBUMID FROM PHOTO_ALBUMS WHERE PATH LIKE '" + sSafePath + "%'", tbDBPath.Text);
                        foreach (DataRow drRowalbum in dtPhotoAlbumsToDelete.Rows)
                        {
                            alSQL = DeletePhotoAlbum(drRowalbum["ALBUMID"].ToString(), alSQL);
                        }
                    }
                    // The collected statements run once, and everything is reloaded only if
                    // something was queued.
                    if (alSQL.Count > 0)
                    {
                        NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                        LoadAll();
                    }

                }
                Paths.Close();
            }
            else
            {
                MessageBox.Show(strings.OpenDBForPaths, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Queues deletes for songs under a removed path, and deletes an album when its last
        /// remaining song goes. Returns the same list with the statements added.
        /// </summary>
        private ArrayList RemoveMusicByPath(DataTable dtMusicToDelete, ArrayList alSQL)
        {
            if (dtMusicToDelete.Rows.Count > 0)
            {
                //if the albumid of the removed path exists in another path just delete the song
                DataTable dtExistingMusic = NMJCommon.GetTable("SELECT SONGS.ID AS SONGID, SONGS.PATH, SONG_ALBUMS_SONGS.ALBUMS_ID AS ALBUMID FROM SONGS JOIN SONG_ALBUMS_SONGS ON SONGS.ID=SONG_ALBUMS_SONGS.SONGS_ID ", tbDBPath.Text);
                foreach (DataRow drRmusic in dtMusicToDelete.Rows)
                {
                    alSQL = DeleteTrack(alSQL, drRmusic["SONGID"].ToString(), drRmusic["ALBUMID"].ToString(), tbDBPath.Text);
                    DataRow[] drMatch = dtExistingMusic.Select("ALBUMID='" + drRmusic["ALBUMID"].ToString() + "'");
                    // Fewer than two links means this song is the album's last one.
                    if (drMatch.Length < 2)
                    {
                        NMJCommon.DeleteAlbum(alSQL, drRmusic["ALBUMID"].ToString());
                    }
                    // Rows deleted from the working table no longer show up in later Select calls,
                    // so counts drop as songs are processed. For album X with songs A and B both
                    // removed: A sees 2 links and the album stays; B then sees 1 and the album is
                    // deleted.
                    DataRow[] drMatchsong = dtExistingMusic.Select("SONGID='" + drRmusic["SONGID"].ToString() + "'");
                    foreach (DataRow drVmusic in drMatchsong)
                    {
                        drVmusic.Delete();
                    }
                }
            }
            return alSQL;
        }
    }
}
