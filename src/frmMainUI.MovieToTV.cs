/*
 * Turns a movie title in the media database into TV-series records in one of two ways.
 * MoveMovieToTV builds a new series, seasons and episodes from the movie's video rows.
 * tsMovieToExistTv_Click instead attaches the movie as an episode of a series and season picked in
 * a dialog. MoveMovieToTV runs at once only the inserts whose generated IDs it must read back,
 * plus the EPISODES insert; everything else goes into one list that runs at the end, including
 * pointer rows, link copies, counter updates and removal of the old title. Both paths end by
 * reloading the series/season lists and rebuilding the tree, reselecting the node by name. The
 * remaining handlers keep the tree selection in step with mouse clicks, start image selection, and
 * look up a rating before calling the fuller SelectImages overload.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {

        #region Movies to TV

        // Moves an M-V to a TV-E
        private void MoveMovieToTV()
        {
            object dbobj;
            string sql = "";
            string iShowID = "";
            string iEpisodeID = "";
            string iSeasonID = "";
            // The node's Name holds a SHOWS ID. For an episode-level node it is replaced below by
            // the parent's Name, so every lookup, link copy and deletion afterwards targets the
            // movie row.
            string sTreeviewNodename = treeView1.SelectedNode.Name;
            // Collects statements that ExecuteSQL runs together at the end. Because the deletion
            // of the old title's genre, keyword and person links sits in this list,
            // DuplicateGenreKeywordCast can still read those links from the database inside the
            // episode loop.
            ArrayList sSQL = new ArrayList();

            // drSavedRow is the loaded title's row; without it nothing is converted and the user
            // is asked to select a node. Its columns 12, 16 and 44 supply the create time, content
            // ID and summary copied into the new rows.
            if (drSavedRow != null)
            {
                Application.UseWaitCursor = true;
                toolStripProgressBar1.Maximum = 100;
                // The bar only advances while below Maximum (100): 10 here, 10 after the series
                // insert, then 1 per episode.
                if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum)
                {
                    toolStripProgressBar1.Value = toolStripProgressBar1.Value + 10;
                }
                // This timestamp is stored on the series row and used, together with title and
                // type 2, to find that row's ID after the insert.
                string sCreateTime = NMJCommon.Now();
                toolStripStatusLabel1.Text = strings.MovingToTVShow + "...";
                Application.DoEvents();

                string sSeriesTitle;

                // Is this a movie node like Godzilla, or is it an episode node like Godzilla 1984 #42?
                if (treeView1.SelectedNode.Level == 0)
                {
                    // A level-0 node is the movie itself, so its text is the series title; for a
                    // deeper node the parent's text is used.
                    sSeriesTitle = treeView1.SelectedNode.Text;
                }
                else
                {
                    sSeriesTitle = treeView1.SelectedNode.Parent.Text;
                }

                // If this is an episode, get the etry for the movie
                if (treeView1.SelectedNode.Level == 1)
                {
                    sTreeviewNodename = treeView1.SelectedNode.Parent.Name;
                }

                // remove the row for which title_type==movie
                sSQL.Add("DELETE FROM SHOWS WHERE ID='" + sTreeviewNodename + "'");

                // Upper-casing happens before both the insert and the ID lookup, so the SELECT
                // matches the title exactly as stored.
                if (miMakeTitlesAllCapitals.Checked)
                {
                    sSeriesTitle = sSeriesTitle.ToUpper();
                }
                //create the main title
                sql = "INSERT INTO SHOWS (TITLE, SEARCH_TITLE, TOTAL_ITEM, YEAR, RELEASE_DATE, RATING, PARENTAL_CONTROL, RUNTIME, CREATE_TIME, TTID, UPDATE_STATE, TITLE_TYPE, CONTENT_ID, CONTENT_TTID) VALUES('" + NMJCommon.MakeSafe(sSeriesTitle) + "', '" + NMJCommon.MakeSafe(tbShowSearchTitle.Text) + "', '0', '" + tbShowYear.Text.Replace("'", "''") + "', '" + dtiReleaseDate.Text.Replace("'", "''") + "', '" + tbShowRating.Text.Replace("'", "''") + "', '" + tbCertificate.Text.Replace("'", "''") + "', '" + NMJCommon.GetSeconds(nudMovieHours.Value.ToString(), nudMovieMins.Value.ToString(), nudMovieSecs.Value.ToString()) + "', '" + sCreateTime + "', '" + tbShowIMDBID.Text.Replace("'", "''") + "', '6', '2', '" + drSavedRow[16].ToString().Replace("'", "''") + "', '" + tbShowContentID.Text.Replace("'", "''") + "')";
                // The series row (TITLE_TYPE '2') is written at once because its ID is needed
                // next. TOTAL_ITEM starts at '0' and is raised by one queued update per episode.
                NMJCommon.ExecuteSQL(sql, tbDBPath.Text);

                // get the ID
                sql = "SELECT ID FROM SHOWS WHERE TITLE='" + NMJCommon.MakeSafe(sSeriesTitle) + "' AND TITLE_TYPE = '2' AND CREATE_TIME='" + sCreateTime + "'";
                dbobj = NMJCommon.GetDBObject(sql, tbDBPath.Text);
                iShowID = dbobj.ToString();

                if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum)
                {
                    toolStripProgressBar1.Value = toolStripProgressBar1.Value + 10;
                }

                // Create synopsis and VIDEO_POSTERS pointers
                sSQL.Add("INSERT OR REPLACE INTO SYNOPSISES (ID, SUMMARY) VALUES('" + iShowID + "', '')");
                // Every new SHOWS row (series, season and episode) gets a synopsis row and a
                // poster row keyed by its ID. INSERT OR REPLACE overwrites an existing row with
                // that ID instead of failing.
                sSQL.Add("INSERT OR REPLACE INTO VIDEO_POSTERS (ID) VALUES('" + iShowID + "')");

                DataRow[] drEpisodes;
                string iSeasonNo = "";
                string iEpisodeNo = "0";
                int iEpisodeCount = 0;
                // Maps a season number string to the season row ID created during this run, so
                // episodes sharing a season number reuse one season row.
                Dictionary<String, String> SeasonIDs = new Dictionary<String, String>();

                // Each dtTitles row with the movie's ID becomes one episode. Column 27 holds the
                // media details parsed by GetEpisodeDetails, and column 26 holds the SHOWS_VIDEOS
                // row ID that is moved to the episode.
                drEpisodes = dtTitles.Select("ID='" + sTreeviewNodename + "'");

                //for each tV episode
                foreach (DataRow drEpisode in drEpisodes)
                {
                    string[] sEpisodeDetails = NMJCommon.GetEpisodeDetails(drEpisode[27].ToString());
                    // Index 0 is overwritten with the selected node's text; below, index 1 is read
                    // as the season, 2 as the episode number and 3 as the episode title.
                    sEpisodeDetails[0] = treeView1.SelectedNode.Text;

                    // If our episode has an season value in the media details
                    if (sEpisodeDetails.Length > 0 && sEpisodeDetails[1] != "")
                    {
                        iSeasonNo = sEpisodeDetails[1];
                    }
                    else
                    {
                        // Episodes with no season value all go into season "99".
                        iSeasonNo = "99";
                    }

                    // if we actually have an episode no.
                    if (sEpisodeDetails.Length > 1 && sEpisodeDetails[2] != "")
                    {
                        iEpisodeNo = sEpisodeDetails[2];
                    }
                    else
                    {
                        // if we don't have a valid episode no, we'll assign one
                        iEpisodeCount += 1;
                        // The counter advances only for rows without an episode number. For
                        // example, three rows where only the second carries "5" get episodes 1, 5
                        // and 2.
                        iEpisodeNo = iEpisodeCount.ToString();
                    }

                    // if we've added a season already, get the ID, else create a new season
                    if (SeasonIDs.Count > 0 && SeasonIDs.ContainsKey(iSeasonNo))
                    {
                        SeasonIDs.TryGetValue(iSeasonNo, out iSeasonID);
                    }
                    else
                    {
                        toolStripStatusLabel1.Text = strings.SettingUpSeason + "...";
                        Application.DoEvents();
                        if (miMakeTitlesAllCapitals.Checked)
                        {
                            sSeriesTitle = sSeriesTitle.ToUpper();
                        }
                        //create the season of the series
                        sql = "INSERT INTO SHOWS (TITLE, SEARCH_TITLE, TOTAL_ITEM, YEAR, RELEASE_DATE, RATING, PARENTAL_CONTROL, RUNTIME, CREATE_TIME, TTID, UPDATE_STATE, TITLE_TYPE, CONTENT_ID, CONTENT_TTID) VALUES('" + NMJCommon.MakeSafe(sSeriesTitle + " " + tsmSeasonWording.Text + " " + iSeasonNo) + "', '" + NMJCommon.ProcessArticle(NMJCommon.MakeSafe(sSeriesTitle) + " " + (tsmSeasonWording.Text + " " + iSeasonNo).Replace("'", "''")) + "', '0', '" + tbShowYear.Text.Replace("'", "''") + "', '" + dtiReleaseDate.Text.Replace("'", "''") + "', '" + tbShowRating.Text.Replace("'", "''") + "', '" + tbCertificate.Text.Replace("'", "''") + "', '" + NMJCommon.GetSeconds(nudVideoHours.Value.ToString(), nudVideoMins.Value.ToString(), nudVideoSecs.Value.ToString()) + "', '" + drSavedRow[12].ToString().Replace("'", "''") + "', '" + tbShowIMDBID.Text.Replace("'", "''") + "', '6', '5', '" + drSavedRow[16].ToString().Replace("'", "''") + "', '" + tbShowContentID.Text.Replace("'", "''") + "')";
                        // The season row (TITLE_TYPE '5') is titled series title + season wording
                        // + number, e.g. "Godzilla Season 99"; its search title is the same text
                        // passed through ProcessArticle. Its create time is copied from
                        // drSavedRow[12] and its runtime comes from the video spinners.
                        NMJCommon.ExecuteSQL(sql, tbDBPath.Text);

                        //get the id
                        sql = "SELECT ID FROM SHOWS WHERE TITLE='" + NMJCommon.MakeSafe(sSeriesTitle + " " + tsmSeasonWording.Text + " " + iSeasonNo) + "' AND TITLE_TYPE = '5'";
                        dbobj = NMJCommon.GetDBObject(sql, tbDBPath.Text);
                        iSeasonID = dbobj.ToString();
                        // The new season is indexed under its title with type "5", the same type
                        // used in the lookup above.
                        NMJCommon.IndexTitle(iSeasonID, NMJCommon.MakeSafe(sSeriesTitle + " " + tsmSeasonWording.Text + " " + iSeasonNo), "5", tbDBPath.Text);
                        //create a synopsis pointer
                        sSQL.Add("INSERT OR REPLACE INTO SYNOPSISES (ID, SUMMARY) VALUES('" + iSeasonID + "', '')");
                        //create a video_posters pointer
                        sSQL.Add("INSERT OR REPLACE INTO VIDEO_POSTERS (ID) VALUES('" + iSeasonID + "')");
                        //remember the season
                        SeasonIDs.Add(iSeasonNo, iSeasonID);
                    }
                    if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum)
                    {
                        toolStripProgressBar1.Value = toolStripProgressBar1.Value + 1;
                    }
                    toolStripStatusLabel1.Text = strings.WritingEpisode + "...";
                    Application.DoEvents();
                    if (miMakeTitlesAllCapitals.Checked)
                    {
                        // The capitals option applies to episode titles as well, again before the
                        // insert and the lookup, so both use the same text.
                        sEpisodeDetails[3] = sEpisodeDetails[3].ToUpper();
                    }

                    //create the episode as a row
                    sql = "INSERT INTO SHOWS (TITLE, SEARCH_TITLE, TOTAL_ITEM, YEAR, RELEASE_DATE, RATING, PARENTAL_CONTROL, RUNTIME, CREATE_TIME, TTID, UPDATE_STATE, TITLE_TYPE, CONTENT_ID, CONTENT_TTID) VALUES('" + NMJCommon.MakeSafe(sEpisodeDetails[3]) + "', '" + NMJCommon.ProcessArticle(NMJCommon.MakeSafe(sEpisodeDetails[3])) + "', '1', '" + tbShowYear.Text.Replace("'", "''") + "', '" + dtiReleaseDate.Text.Replace("'", "''") + "', '" + tbShowRating.Text.Replace("'", "''") + "', '" + tbCertificate.Text.Replace("'", "''") + "', '" + NMJCommon.GetSeconds(nudVideoHours.Value.ToString(), nudVideoMins.Value.ToString(), nudVideoSecs.Value.ToString()) + "', '" + drSavedRow[12].ToString().Replace("'", "''") + "', '" + tbShowIMDBID.Text.Replace("'", "''") + "', '6', '3', '" + drSavedRow[16].ToString().Replace("'", "''") + "', '" + tbShowContentID.Text.Replace("'", "''") + "')";
                    // The episode row has TITLE_TYPE '3' and TOTAL_ITEM '1'.
                    NMJCommon.ExecuteSQL(sql, tbDBPath.Text);
                    //get the Id
                    sql = "SELECT MAX(ID) FROM SHOWS WHERE TITLE='" + NMJCommon.MakeSafe(sEpisodeDetails[3]) + "' AND TITLE_TYPE = '3'";
                    dbobj = NMJCommon.GetDBObject(sql, tbDBPath.Text);
                    // Several episodes can share a title, so the lookup uses MAX(ID) to take the
                    // highest matching ID rather than an arbitrary one.
                    iEpisodeID = dbobj.ToString();
                    //create summaries individually
                    sSQL.Add("INSERT OR REPLACE INTO SYNOPSISES (ID, SUMMARY) VALUES('" + iEpisodeID + "', '" + drSavedRow[44].ToString().Replace("'", "''") + "')");
                    //create video_posters pointers
                    sSQL.Add("INSERT OR REPLACE INTO VIDEO_POSTERS (ID) VALUES('" + iEpisodeID + "')");

                    // Copy across things like genre, keywords, people, etc from the movie SHOW ID to the episode ID
                    DuplicateGenreKeywordCast(ref sSQL, sTreeviewNodename, iEpisodeID);

                    //Move video related records over to the episode
                    sSQL.Add("UPDATE SHOWS_VIDEOS SET SHOWS_ID='" + iEpisodeID.Replace("'", "''") + "' WHERE ID='" + drEpisode[26].ToString().Replace("'", "''") + "'");

                    // Update the count totals for the series, season
                    sSQL.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM + 1 WHERE ID='" + iShowID + "'");
                    // Both counters rise once per episode. Starting from 0, three episodes in one
                    // season leave the series and that season at TOTAL_ITEM 3.
                    sSQL.Add("UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM + 1 WHERE ID='" + iSeasonID + "'");

                    // Update the ETV table
                    sql = "INSERT INTO EPISODES (EPISODE_ID, SERIES_ID, SEASON_ID, SEASON, EPISODE) VALUES('" + iEpisodeID.Replace("'", "''") + "', '" + iShowID.Replace("'", "''") + "', '" + iSeasonID.Replace("'", "''") + "', '" + iSeasonNo.Replace("'", "''") + "', '" + iEpisodeNo.Replace("'", "''") + "')";
                    // The EPISODES row links the episode to its series and season IDs and numbers.
                    // It is executed immediately rather than queued.
                    NMJCommon.ExecuteSQL(sql, tbDBPath.Text);
                }
                // Finish off by removing the original titles
                sSQL.Add("DELETE FROM SHOWS WHERE ID='" + sTreeviewNodename + "'");
                // The old title's SHOWS row, group, genre, keyword and person links, poster and
                // synopsis are queued after every copy made in the loop, so they disappear only
                // when the final batch runs.
                sSQL.Add("DELETE FROM SHOW_GROUPS_SHOWS WHERE SHOWS_ID='" + sTreeviewNodename + "'");
                sSQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + sTreeviewNodename + "'");
                sSQL.Add("DELETE FROM SHOWS_KEYWORDS WHERE SHOWS_ID='" + sTreeviewNodename + "'");
                sSQL.Add("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID='" + sTreeviewNodename + "'");
                sSQL.Add("DELETE FROM VIDEO_POSTERS WHERE ID='" + sTreeviewNodename + "'");
                sSQL.Add("DELETE FROM SYNOPSISES WHERE ID='" + sTreeviewNodename + "'");
                // Runs every queued statement in the order it was added.
                NMJCommon.ExecuteSQL(sSQL, tbDBPath.Text);

                // reload our parameters
                SetupSeriesSeasonList();
                // The series/season list and genres are reloaded so the new series and seasons
                // appear; RefreshTreeView then rebuilds the tree.
                ReloadGenres(tabControl1.SelectedIndex);

                //update the treeview
                RefreshTreeView();
            }
            else
            {
                MessageBox.Show(strings.SelectANode, strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            // These resets run on both branches, so the bar, status text and cursor are cleared
            // even when nothing was selected.
            toolStripProgressBar1.Value = 0;
            toolStripStatusLabel1.Text = strings.Ready + "...";
            Application.DoEvents();
            Application.UseWaitCursor = false;
            Application.DoEvents();
        }

        /// <summary>
        /// Reads the genre, keyword and person link rows of OldShowID from the database at sDBPath
        /// and appends one INSERT per row, attaching the same GENRES_ID, KEYWORDS_ID, or PERSONS_ID
        /// with PERSON_TYPE to NewShowID. Nothing is written here; the caller executes the list. A
        /// show with no links leaves the list unchanged. This must run before the queued deletion
        /// of the old links executes.
        /// </summary>
        private void DuplicateGenreKeywordCast(ref ArrayList alSQL, string OldShowID, string NewShowID)
        {
            DataTable dtOld = new DataTable();
            string sOldShowID = OldShowID.Replace("'", "''");
            string sNewShowID = NewShowID.Replace("'", "''");
            dtOld = NMJCommon.GetTable("SELECT * FROM SHOWS_GENRES WHERE SHOWS_ID='" + sOldShowID + "'", sDBPath);
            foreach (DataRow drOld in dtOld.Rows)
            {
                alSQL.Add("INSERT INTO SHOWS_GENRES (GENRES_ID, SHOWS_ID) VALUES('" + drOld["GENRES_ID"].ToString().Replace("'", "''") + "','" + sNewShowID + "')");
            }

            dtOld = NMJCommon.GetTable("SELECT * FROM SHOWS_KEYWORDS WHERE SHOWS_ID='" + sOldShowID + "'", sDBPath);
            foreach (DataRow drOld in dtOld.Rows)
            {
                alSQL.Add("INSERT INTO SHOWS_KEYWORDS (KEYWORDS_ID, SHOWS_ID) VALUES('" + drOld["KEYWORDS_ID"].ToString().Replace("'", "''") + "','" + sNewShowID + "')");
            }

            dtOld = NMJCommon.GetTable("SELECT * FROM SHOWS_PERSONS WHERE SHOWS_ID='" + sOldShowID + "'", sDBPath);
            foreach (DataRow drOld in dtOld.Rows)
            {
                alSQL.Add("INSERT INTO SHOWS_PERSONS (PERSONS_ID, SHOWS_ID, PERSON_TYPE) VALUES('" + drOld["PERSONS_ID"].ToString().Replace("'", "''") + "','" + sNewShowID + "','" + drOld["PERSON_TYPE"].ToString().Replace("'", "''") + "')");
            }
        }

        //reloads the treeview and reselects the node
        private void RefreshTreeView()
        {
            // The selected node's name is remembered before PopulateTreeView replaces all the
            // nodes; with an empty tree or no selection, no reselection happens.
            string sNodeName = "";
            if (treeView1.Nodes.Count > 0 && treeView1.SelectedNode != null)
            {
                sNodeName = treeView1.SelectedNode.Name;
            }
            PopulateTreeView();
            if (sNodeName != "")
            {
                // The search covers all levels (searchAllChildren true), and the first node with
                // the same name is selected.
                TreeNode[] tnNewSelection = treeView1.Nodes.Find(sNodeName, true);
                // Keeps the restored selection highlighted even when the tree does not have focus.
                treeView1.HideSelection = false;
                if (tnNewSelection != null && tnNewSelection.Length > 0)
                {
                    treeView1.SelectedNode = tnNewSelection[0];
                }
            }
        }

        private void tsMovieToExistTv_Click(object sender, EventArgs e)
        {
            // The dialog is modal; its choices are read from its fields after it closes.
            frmMovieToTVChoose frm = new frmMovieToTVChoose();
            frm.sDBPath = tbDBPath.Text;
            frm.ShowDialog();

            // Build the episode details given the reply from the callee
            if (frm.sSeasonID != "" && frm.sTVSeriesID != "" && frm.sEpisodeNo != "")
            {
                // Update the movie node to be an episode node
                string sql = "UPDATE SHOWS SET TITLE_TYPE='3' WHERE ID='" + treeView1.SelectedNode.Parent.Name.ToString().Replace("'", "''") + "'";
                // Runs only when the series ID, season ID and episode number are all non-empty.
                // The show row named by the selected node's parent becomes an episode (TITLE_TYPE
                // '3'), and that same ID is written as EPISODE_ID below.
                NMJCommon.ExecuteSQL(sql, tbDBPath.Text);

                // Alter the count of episodes in the series and season
                sql = "UPDATE SHOWS SET TOTAL_ITEM = TOTAL_ITEM + 1 WHERE ID='" + frm.sTVSeriesID.Replace("'", "''") + "' OR ID='" + frm.sSeasonID.Replace("'", "''") + "'";
                // A single statement increments TOTAL_ITEM on both the chosen series and the
                // chosen season.
                NMJCommon.ExecuteSQL(sql, tbDBPath.Text);

                // Update the ETV table
                sql = "INSERT INTO EPISODES (EPISODE_ID, SERIES_ID, SEASON_ID, SEASON, EPISODE) ";
                sql += "VALUES('" + treeView1.SelectedNode.Parent.Name.ToString().Replace("'", "''") + "', ";
                sql += "'" + frm.sTVSeriesID.Replace("'", "''") + "', ";
                sql += "'" + frm.sSeasonID.Replace("'", "''") + "', ";
                // A null season number is written as an empty string.
                sql += "'" + (frm.sSeasonNo ?? "").Replace("'", "''") + "', ";
                sql += "'" + frm.sEpisodeNo.Replace("'", "''") + "')";
                NMJCommon.ExecuteSQL(sql, tbDBPath.Text);

                //reload our parameters
                SetupSeriesSeasonList();
                RefreshTreeView();
            }
        }
        #endregion

        #region Utils/Misc
        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenDBClicked();
        }

        // Ensure that if a right mouse button is clicked, the node clicked is what's selected
        private void treeView1_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // A right-click always moves the selection to the node under the pointer, so menu
                // actions apply to that node. A left-click does so only while no row is loaded
                // (drSavedRow null). Clicking empty space gives a null node and clears the
                // selection.
                if (e.Button == MouseButtons.Right || (e.Button == MouseButtons.Left && drSavedRow == null))
                {
                    treeView1.SelectedNode = treeView1.GetNodeAt(e.Location);
                }
            }
            catch (System.Exception ex)
            {
                // Any failure is reported in a message box instead of propagating out of the
                // event.
                MessageBox.Show(strings.Error + ": " + ex.Message);
            }
        }

        //simple function to find image
        private void btSelectImages_Click(object sender, EventArgs e)
        {
            //check to see if we have any titles added, if so, process, if not, clear
            if (treeView1.SelectedNode != null)
            {
                QueryLanguage = tscboLanguage.Text;
                if (QueryLanguage == "")
                {
                    // An empty language box falls back to "en-GB".
                    QueryLanguage = "en-GB";
                }

                // The current tab and node are stored in the form's SelectedTab and SelectedNode
                // fields before the image selection starts.
                SelectedTab = tabControl1.SelectedIndex;
                SelectedNode = treeView1.SelectedNode;
                // This calls the eight-argument overload directly, passing the file path from
                // drSavedRow["PATH"] and drSavedRow[25] as the last argument, so the rating lookup
                // of the six-argument overload is skipped.
                SelectImages("", drSavedRow["PATH"].ToString(), "", true, false, false, "", drSavedRow[25].ToString());

                // If we're in the series tab and an episode is selected, show the movie's images
                if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 1)
                {
                    // On tab 0 with an episode-level node selected, the images shown are those of
                    // the parent movie row.
                    DisplayVideoImages(treeView1.SelectedNode.Parent.Name);
                }
                else
                {
                    DisplayVideoImages(treeView1.SelectedNode.Name);
                }

                // Completion
                Application.UseWaitCursor = false;
                // Clears the wait cursor on both the application and the form once the images are
                // shown.
                this.Cursor = Cursors.Default;
            }
        }

        // Looks up the rating and calls the full overload of SelectImages
        private void SelectImages(string ShowID, string MediaFilePath, string CallType, bool LookupSuccess, bool BatchMode, bool FillMissing)
        {
            // Starts at "0". It stays "0" if no SHOWS row matches and GetDBObject returns null; a
            // null ShowID is queried as an empty ID.
            string MPAA = "0";
            object dbobj = NMJCommon.GetDBObject("SELECT RATING FROM SHOWS WHERE ID = '" + (ShowID ?? "").Replace("'", "''") + "'", sDBPath);
            if (dbobj != null)
            {
                MPAA = dbobj.ToString();
            }
            // The lookup's result is passed as the last argument, with an empty string before it.
            SelectImages(ShowID, MediaFilePath, CallType, LookupSuccess, BatchMode, FillMissing, "", MPAA);
        }

        #endregion
    }
}
