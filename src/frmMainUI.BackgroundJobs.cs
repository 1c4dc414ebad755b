/*
 * Turns a dataset of series and episode rows into queued SQL update statements and starts the
 * form's background jobs. UpdateTVDBInfo reads the first row of the "Series" table. It appends
 * UPDATE statements for a show, a season or an episode to the caller's list and returns that list.
 * The launcher methods fill an AddBackWorkParams whose RunType string picks the job, create a new
 * BackgroundWorker wired to bwProgressBar_DoWork, bwProgressBar_ProgressChanged and
 * bwProgressBar_RunWorkerCompleted, start it, and then block on frmThreadProgress.ShowDialog, so
 * every step after ShowDialog waits for the dialog to close. Each launch replaces the shared
 * bwProgressBar and frmThreadProgress fields, so ReportProgress calls in UpdateTVDBInfo go to the
 * worker started most recently.
 */
namespace NMJToolbox2
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Windows.Forms;
    using System.Collections;
    using NMJToolbox2;
    using System.Resources;

    public partial class frmMainUI : Form
    {
        /// <summary>
        /// Which row kind is updated depends on which numbers are empty: both empty updates the
        /// series, only EpisodeNo empty updates a season, and anything else updates an episode when
        /// an "Episode" table exists. A non-empty EpisodeNo with an empty SeasonNo therefore also
        /// lands in the episode branch. The "Series" table must have at least one row, because
        /// every branch reads Rows[0]. The returned list is the one passed in, or the list handed
        /// back by NMJCommon.AddTVCastGenre.
        /// </summary>
        private ArrayList UpdateTVDBInfo(DataSet TVDBDataset, string ShowsID, string SeasonNo, string EpisodeNo, bool DVDOrder, ArrayList SQL)
        {
            string CAGRating;
            string SeriesRating;
            // Both ratings start empty so the later checks can fall back to "0" when no rating is
            // found.
            CAGRating = "";
            SeriesRating = "";
            // Without a "Series" table, or with an empty ShowsID, nothing is appended and SQL is
            // returned unchanged.
            if (TVDBDataset.Tables.Contains("Series"))
            {
                if (ShowsID != "")
                {
                    string firstAired;
                    // These dates are the defaults for the series branch. The season and episode
                    // branches may overwrite them.
                    firstAired = TVDBDataset.Tables["Series"].Rows[0]["FirstAired"].ToString();
                    if (firstAired == "")
                    {
                        // A missing first-aired date is replaced by DefaultDate so that
                        // RELEASE_DATE and YEAR still get a value.
                        firstAired = this.DefaultDate;
                    }
                    string year;
                    year = firstAired;
                    if (year != "")
                    {
                        // Keeps the leading four characters as the year, e.g. "2005-09-13" gives
                        // "2005". The date must be at least four characters long at this point.
                        year = year.Substring(0, 4);
                    }
                    //Update series
                    if (SeasonNo == "" && EpisodeNo == "")
                    {
                        // The series rating from the dataset is used unless the IMDB option is
                        // checked, an IMDB_ID is present and NMJCommon.GetIMDBRating returns a
                        // non-empty string.
                        CAGRating = TVDBDataset.Tables["Series"].Rows[0]["Rating"].ToString();
                        if (this.tsmUseIMDBRating.Checked == true && TVDBDataset.Tables["Series"].Rows[0]["IMDB_ID"].ToString() != "")
                        {
                            SeriesRating = NMJCommon.GetIMDBRating(TVDBDataset.Tables["Series"].Rows[0]["IMDB_ID"].ToString(),
                                this.tsmRoundUpIMDB.Checked, this.blScheduleRun);
                            if (SeriesRating != "")
                            {
                                CAGRating = SeriesRating;
                            }
                        }
                        if (CAGRating == "")
                        {
                            CAGRating = "0";
                        }
                        // The upper-cased name is written back into the dataset row, so the SQL,
                        // the status text and the later reads of SeriesName in this call all see
                        // the capitalised title.
                        if (this.miMakeTitlesAllCapitals.Checked)
                        {
                            TVDBDataset.Tables["Series"].Rows[0]["SeriesName"] = TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString().ToUpper();
                        }
                        // Each text value goes through NMJCommon.MakeSafe before it is quoted.
                        // CONTENT_TTID is built as "tvdb" followed by the series id, e.g. id 12345
                        // gives 'tvdb12345'. UPDATE_STATE is set to '6' in all three branches.
                        SQL.Add("UPDATE SHOWS SET UPDATE_STATE='6', YEAR='" + NMJCommon.MakeSafe(year) + "', TITLE='"
                               + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString())
                               + "', SEARCH_TITLE='" + NMJCommon.MakeSafe(NMJCommon.ProcessArticle(TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString
                                   ())) + "', RELEASE_DATE='"
                               + NMJCommon.MakeSafe(firstAired) + "', RATING='" + NMJCommon.MakeSafe(CAGRating) + "', " + "PARENTAL_CONTROL='"
                               + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["ContentRating"].ToString())
                               + "', TTID='" + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["IMDB_ID"].ToString())
                               + "', CONTENT_TTID='tvdb" + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["id"].ToString()) + "' WHERE ID='" + ShowsID + "'");
                        // The summary row is keyed by the same ID as the SHOWS row.
                        SQL.Add("UPDATE SYNOPSISES SET SUMMARY='"
                               + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["Overview"].ToString())
                               + "' WHERE ID='" + ShowsID + "'");
                        // When called off the UI thread, the status goes through the worker as one
                        // pipe-separated string ending in -1. On the UI thread the label is set
                        // directly, and Update() forces a repaint because the loop does not return
                        // to the message pump in between.
                        if (this.statusStrip1.InvokeRequired == true)
                        {
                            this.bwProgressBar.ReportProgress(0,
                                                              strings.Updating + ":" + TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString()
                                                              + "|" + strings.UpdatingCastGenre + "...|-1");
                        }
                        else
                        {
                            this.toolStripStatusLabel1.Text = strings.UpdatingCastGenre + " - " + TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString();
                            this.statusStrip1.Update();
                        }

                        // The list passed in may be replaced, so the result is reassigned.
                        // miMaxCast.Text must hold an integer, or Convert.ToInt32 throws a
                        // FormatException.
                        SQL = NMJCommon.AddTVCastGenre(SQL, ShowsID, TVDBDataset.Tables["Series"].Rows[0]["Actors"].ToString(), "CAST",
                                                       TVDBDataset.Tables["Series"].Rows[0]["Genre"].ToString(), true,
                                                       Convert.ToInt32(this.miMaxCast.Text), this.tbDBPath.Text);
                    }

                    //update season
                    else if (SeasonNo != "" && EpisodeNo == "")
                    {
                        DataRow[] drTVEpisode;
                        // Without an "Episode" table the season keeps the series dates and an
                        // empty rating, which becomes "0" below, and its title is still written.
                        if (TVDBDataset.Tables.Contains("Episode"))
                        {
                            if (this.miMakeTitlesAllCapitals.Checked)
                            {
                                TVDBDataset.Tables["Series"].Rows[0]["SeriesName"] = TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString().ToUpper();
                            }
                            // Takes the season's dates from its first episode, e.g. SeasonNo "2"
                            // gives the filter "SeasonNumber='2' and EpisodeNumber='1'". The dates
                            // are replaced only when that episode has a non-blank FirstAired of at
                            // least four characters.
                            drTVEpisode = TVDBDataset.Tables["Episode"].Select("SeasonNumber='" + SeasonNo + "' and EpisodeNumber='1'");
                            if (drTVEpisode.Length > 0 && drTVEpisode[0]["FirstAired"].ToString().Trim() != "" && drTVEpisode[0]["FirstAired"].ToString().Length >= 4)
                            {
                                year = drTVEpisode[0]["FirstAired"].ToString().Substring(0, 4);
                                firstAired = drTVEpisode[0]["FirstAired"].ToString();
                            }
                            CAGRating = TVDBDataset.Tables["Series"].Rows[0]["Rating"].ToString();
                            if (this.tsmUseIMDBRating.Checked == true && TVDBDataset.Tables["Series"].Rows[0]["IMDB_ID"].ToString() != "")
                            {
                                SeriesRating = "";
                                SeriesRating = NMJCommon.GetIMDBRating(TVDBDataset.Tables["Series"].Rows[0]["IMDB_ID"].ToString(),
                                    this.tsmRoundUpIMDB.Checked, this.blScheduleRun);
                                if (SeriesRating != "")
                                {
                                    CAGRating = SeriesRating;
                                }
                            }
                        }
                        // The upper-cased wording is used only in TITLE and SEARCH_TITLE. The
                        // progress text and IndexTitle below read the unchanged
                        // tsmSeasonWording.Text.
                        string strSeasonWording;
                        strSeasonWording = this.tsmSeasonWording.Text;
                        if (CAGRating == "")
                        {
                            CAGRating = "0";
                        }
                        if (this.miMakeTitlesAllCapitals.Checked)
                        {
                            strSeasonWording = strSeasonWording.ToUpper();
                        }

                        // The season title is the series name, the wording and the number joined
                        // by spaces, e.g. "Lost", "Season" and "2" give "Lost Season 2".
                        // SEARCH_TITLE applies ProcessArticle to the series name only, then
                        // appends the wording and the number.
                        SQL.Add("UPDATE SHOWS SET UPDATE_STATE='6', YEAR='" + NMJCommon.MakeSafe(year) + "', TITLE='"
                               + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString() + " " + strSeasonWording + " " + SeasonNo)
                               + "', SEARCH_TITLE='" + NMJCommon.MakeSafe(
                                   NMJCommon.ProcessArticle(TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString()) + " " + strSeasonWording + " " + SeasonNo)
                               + "', RELEASE_DATE='" + NMJCommon.MakeSafe(firstAired) + "', RATING='" + NMJCommon.MakeSafe(CAGRating) +
                               "', " + "PARENTAL_CONTROL='" + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["ContentRating"].ToString())
                               + "', TTID='" + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["IMDB_ID"].ToString())
                               + "', CONTENT_TTID='tvdb" + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["id"].ToString()) + "' WHERE ID='" + ShowsID + "'");
                        SQL.Add("UPDATE SYNOPSISES SET SUMMARY='"
                               + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["Overview"].ToString())
                               + "' WHERE ID='" + ShowsID + "'");
                        if (this.statusStrip1.InvokeRequired == true)
                        {
                            this.bwProgressBar.ReportProgress(0,
                                                              strings.Updating + ":" + TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString()
                                                              + " " + this.tsmSeasonWording.Text + " " + SeasonNo + "|" + strings.UpdatingCastGenre +
                                                              "...|-1");
                        }
                        else
                        {
                            this.toolStripStatusLabel1.Text = strings.UpdatingCastGenre + " - " + TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString()
                                                              + " " + this.tsmSeasonWording.Text + " " + SeasonNo;
                            this.statusStrip1.Update();
                        }

                        // The season row gets the series-level actors and genre, the same as the
                        // series row.
                        SQL = NMJCommon.AddTVCastGenre(SQL, ShowsID, TVDBDataset.Tables["Series"].Rows[0]["Actors"].ToString(), "CAST",
                                                       TVDBDataset.Tables["Series"].Rows[0]["Genre"].ToString(), true,
                                                       Convert.ToInt32(this.miMaxCast.Text), this.tbDBPath.Text);
                        // Unlike the statements above, this runs at once against the database at
                        // tbDBPath.Text instead of being added to SQL.
                        NMJCommon.IndexTitle(ShowsID,
                                            NMJCommon.ProcessArticle(TVDBDataset.Tables["Series"].Rows[0]["SeriesName"].ToString()) + " " +
                                            this.tsmSeasonWording.Text + " " + SeasonNo, "5", this.tbDBPath.Text);
                    }

                    //update episode
                    else if (TVDBDataset.Tables.Contains("Episode"))
                    {
                        DataRow[] drTVEpisode;
                        // DVD order matches on the DVD columns and appends ".0" to the episode
                        // number, e.g. EpisodeNo "3" matches DVD_episodenumber '3.0'. Aired order
                        // compares the plain numbers.
                        if (DVDOrder == true)
                        {
                            drTVEpisode = TVDBDataset.Tables["Episode"].Select("DVD_season='" + SeasonNo + "' and DVD_episodenumber='" + EpisodeNo + ".0'");
                        }
                        else
                        {
                            drTVEpisode = TVDBDataset.Tables["Episode"].Select("SeasonNumber='" + SeasonNo + "' and EpisodeNumber='" + EpisodeNo + "'");
                        }

                        // When no episode matches, nothing is appended for this episode.
                        if ((drTVEpisode.Length > 0))
                        {
                            // The starting rating comes from the episode row, but the IMDB lookup
                            // uses the series IMDB_ID, so when it succeeds every episode of a
                            // series gets the same rating.
                            CAGRating = drTVEpisode[0]["Rating"].ToString();
                            if (this.tsmUseIMDBRating.Checked == true && TVDBDataset.Tables["Series"].Rows[0]["IMDB_ID"].ToString() != "")
                            {
                                SeriesRating = "";
                                SeriesRating = NMJCommon.GetIMDBRating(TVDBDataset.Tables["Series"].Rows[0]["IMDB_ID"].ToString(),
                                    this.tsmRoundUpIMDB.Checked, this.blScheduleRun);
                                if (SeriesRating != "")
                                {
                                    CAGRating = SeriesRating;
                                }
                            }
                            string episodeName;
                            episodeName = drTVEpisode[0]["EpisodeName"].ToString();
                            // A blank episode name becomes "Episode " plus the number, e.g.
                            // "Episode 3".
                            if (episodeName.Trim() == "")
                            {
                                episodeName = "Episode " + EpisodeNo;
                            }

                            // The episode's own first-aired date takes the place of the series
                            // date, with the same DefaultDate fallback and four-character year.
                            firstAired = drTVEpisode[0]["FirstAired"].ToString();
                            if (firstAired == "")
                            {
                                firstAired = this.DefaultDate;
                            }
                            year = firstAired;
                            if (year != "")
                            {
                                year = year.Substring(0, 4);
                            }
                            if (this.miMakeTitlesAllCapitals.Checked)
                            {
                                episodeName = episodeName.ToUpper();
                            }
                            if (CAGRating == "")
                            {
                                CAGRating = "0";
                            }
                            // Here MakeSafe runs before ProcessArticle, the reverse of the series
                            // and season branches. TTID and CONTENT_TTID come from the episode
                            // row, while PARENTAL_CONTROL comes from the series row.
                            SQL.Add("UPDATE SHOWS SET TITLE='" + NMJCommon.MakeSafe(episodeName) + "', SEARCH_TITLE='" +
                                   NMJCommon.ProcessArticle(NMJCommon.MakeSafe(episodeName)) + "', UPDATE_STATE='6', YEAR='" + NMJCommon.MakeSafe(year) + "', RELEASE_DATE='"
                                   + NMJCommon.MakeSafe(firstAired) + "', RATING='" + NMJCommon.MakeSafe(CAGRating) + "', " + "PARENTAL_CONTROL='"
                                   + NMJCommon.MakeSafe(TVDBDataset.Tables["Series"].Rows[0]["ContentRating"].ToString())
                                   + "', TTID='" + NMJCommon.MakeSafe(drTVEpisode[0]["IMDB_ID"].ToString())
                                   + "', CONTENT_TTID='tvdb" + NMJCommon.MakeSafe(drTVEpisode[0]["id"].ToString()) + "' WHERE ID='" + ShowsID + "'");
                            SQL.Add("UPDATE SYNOPSISES SET SUMMARY='" + NMJCommon.MakeSafe(drTVEpisode[0]["Overview"].ToString())
                                   + "' WHERE ID='" + ShowsID + "'");
                            // The status text reads the raw EpisodeName column, so it shows
                            // neither the "Episode n" fallback nor the upper-casing.
                            if (this.statusStrip1.InvokeRequired == true)
                            {
                                this.bwProgressBar.ReportProgress(0,
                                                                  strings.Updating + ":" + drTVEpisode[0]["EpisodeName"].ToString() + "|"
                                                                  + strings.UpdatingCastGenre + "...|-1");
                            }
                            else
                            {
                                this.toolStripStatusLabel1.Text = strings.UpdatingCastGenre + " - " + drTVEpisode[0]["EpisodeName"].ToString();
                                this.statusStrip1.Update();
                            }

                            // The episode gets three cast passes in order: the series actors with
                            // the genre and true, then the episode's guest stars as CAST with no
                            // genre and false, then its director as DIRECTOR.
                            SQL = NMJCommon.AddTVCastGenre(SQL, ShowsID, TVDBDataset.Tables["Series"].Rows[0]["Actors"].ToString(), "CAST",
                                                           TVDBDataset.Tables["Series"].Rows[0]["Genre"].ToString(), true, Convert.ToInt32(this.miMaxCast.Text),
                                                           this.tbDBPath.Text);
                            if (this.statusStrip1.InvokeRequired == true)
                            {
                                this.bwProgressBar.ReportProgress(0,
                                                                  strings.Updating + ":" + drTVEpisode[0]["EpisodeName"].ToString() + "|"
                                                                  + strings.UpdatingCastGenre + "...|-1");
                            }
                            else
                            {
                                this.toolStripStatusLabel1.Text = strings.UpdatingCastGenre + " - " + drTVEpisode[0]["EpisodeName"].ToString();
                                this.statusStrip1.Update();
                            }

                            SQL = NMJCommon.AddTVCastGenre(SQL, ShowsID, drTVEpisode[0]["GuestStars"].ToString(), "CAST", "", false,
                                                           Convert.ToInt32(this.miMaxCast.Text), this.tbDBPath.Text);
                            if (this.statusStrip1.InvokeRequired == true)
                            {
                                this.bwProgressBar.ReportProgress(0, strings.Updating + ":" + drTVEpisode[0]["EpisodeName"].ToString() + "|" + strings.UpdatingDirectors + "|-1");
                            }
                            else
                            {
                                this.toolStripStatusLabel1.Text = string.Format(strings.UpdatingDirector, drTVEpisode[0]["EpisodeName"].ToString());
                                this.statusStrip1.Update();
                            }

                            SQL = NMJCommon.AddTVCastGenre(SQL, ShowsID, drTVEpisode[0]["Director"].ToString(), "DIRECTOR", "", false,
                                                           Convert.ToInt32(this.miMaxCast.Text), this.tbDBPath.Text);
                        }
                    }

                }
            }
            // The same list comes back whether or not anything was appended.
            return SQL;
        }

        /// <summary>
        /// Clears the image only when a tree node is selected and the picture box's tooltip text is
        /// non-empty.
        /// </summary>
        private void pbWallpaper_DoubleClick(object sender, EventArgs e)
        {
            if (((this.treeView1.SelectedNode != null) && (this.toolTip1.GetToolTip(this.pbWallpaper) != "")))
            {
                this.ClearVideoImage("WALLPAPER");
            }
        }

        /// <summary>
        /// Same guard as the wallpaper box, for the thumbnail.
        /// </summary>
        private void pbThumbnail_DoubleClick(object sender, EventArgs e)
        {
            if (((this.treeView1.SelectedNode != null) && (this.toolTip1.GetToolTip(this.pbThumbnail) != "")))
            {
                this.ClearVideoImage("THUMBNAIL");
            }
        }

        /// <summary>
        /// Same guard as the wallpaper box, for the poster.
        /// </summary>
        private void pbPoster_DoubleClick(object sender, EventArgs e)
        {
            if (((this.treeView1.SelectedNode != null) && (this.toolTip1.GetToolTip(this.pbPoster) != "")))
            {
                this.ClearVideoImage("POSTER");
            }
        }

        /// <summary>
        /// Used from a season node: the parent node's Name is passed as the series and the selected
        /// node's Name as the season. The selected node and its parent must both be non-null.
        /// </summary>
        private void cmiAddEpisodesSeason_Click(object sender, EventArgs e)
        {
            string strAddIMDBID = "";
            if (this.drSavedRow != null)
            {
                // The series IMDB id is taken from drSavedRow by column index when a row has been
                // saved. Otherwise it stays empty.
                strAddIMDBID = this.drSavedRow[0x16].ToString();
            }

            // The shared dialog is switched to multi-select for this pick and set back to
            // single-select at the end, including when the user cancels.
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Filter = this.VideoFilesFilter;
            this.openFileDialog1.FileName = "";
            string strCurrentFolder;
            strCurrentFolder = this.GetCurrentFolder();
            if (strCurrentFolder.Trim() != "")
            {
                this.openFileDialog1.InitialDirectory = strCurrentFolder;
            }

            DialogResult dr = this.openFileDialog1.ShowDialog();
            if (((dr == DialogResult.OK) && (this.openFileDialog1.FileNames.Length > 0)))
            {
                // Forward slashes become backslashes, and the paths are sorted so the files are
                // handed over in name order.
                string[] fileNames = Array.ConvertAll(this.openFileDialog1.FileNames, s => s.Replace('/', '\\'));
                Array.Sort(fileNames);
                this.BackWorkAddTVEpisodes(this.treeView1.SelectedNode.Parent.Name, this.treeView1.SelectedNode.Name, fileNames, strAddIMDBID);
            }
            this.openFileDialog1.Multiselect = false;
        }

        /// <summary>
        /// Used from a series node: the node's Name is the series id and the season is left empty.
        /// </summary>
        private void cmiAddEpisodesSeries_Click(object sender, EventArgs e)
        {
            string strAddIMDBID = "";
            if (this.drSavedRow != null)
            {
                strAddIMDBID = this.drSavedRow[0x16].ToString();
            }

            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Filter = this.VideoFilesFilter;
            this.openFileDialog1.FileName = "";
            string strCurrentFolder;
            strCurrentFolder = this.GetCurrentFolder();
            if (strCurrentFolder.Trim() != "")
            {
                this.openFileDialog1.InitialDirectory = strCurrentFolder;
            }

            DialogResult dr = this.openFileDialog1.ShowDialog();
            if (((dr == DialogResult.OK) && (this.openFileDialog1.FileNames.Length > 0)))
            {
                string[] fileNames = Array.ConvertAll(this.openFileDialog1.FileNames, s => s.Replace('/', '\\'));
                Array.Sort(fileNames);
                BackWorkAddTVEpisodes(this.treeView1.SelectedNode.Name, "", fileNames, strAddIMDBID);
            }
            this.openFileDialog1.Multiselect = false;
        }

        /// <summary>
        /// Launches the "ADDTVFILE" job for the given files. Empty SeriesID and SeasonID mean no
        /// existing series or season is targeted. Once the progress dialog closes, the series'
        /// CREATE_TIME is stamped, the data is reloaded, and the last remembered node is expanded
        /// again.
        /// </summary>
        private void BackWorkAddTVEpisodes(string SeriesID, string SeasonID, string[] FilePaths, string IMDB_ID)
        {
            AddBackWorkParams abwParams;
            abwParams = new AddBackWorkParams();
            abwParams.RunType = "ADDTVFILE";
            abwParams.SeriesIMDBID = "";
            // The IMDB id is passed on only when both it and the series id are non-blank.
            if ((SeriesID.Trim() != "" && IMDB_ID.Trim() != ""))
            {
                abwParams.SeriesIMDBID = IMDB_ID.Trim();
            }
            abwParams.SeriesID = SeriesID;
            abwParams.SeasonID = SeasonID;
            abwParams.FilePaths = FilePaths;
            abwParams.tvTV = this.treeView1;
            if (this.tscboLanguage.Text != "")
            {
                // Only the first two characters of the language are sent, e.g. "en-GB" gives "en".
                // The combo text must be at least two characters long.
                abwParams.Language = this.tscboLanguage.Text.Substring(0, 2);
            }

            // The worker is started before ShowDialog because ShowDialog blocks until the dialog
            // closes. The worker's progress and completion events run while the dialog is open.
            this.frmThreadProgress = new frmProgress();
            this.bwProgressBar = new BackgroundWorker();
            this.bwProgressBar.WorkerReportsProgress = true;
            this.bwProgressBar.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwProgressBar_DoWork);
            this.bwProgressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwProgressBar_RunWorkerCompleted);
            this.bwProgressBar.ProgressChanged += new ProgressChangedEventHandler(this.bwProgressBar_ProgressChanged);
            this.bwProgressBar.RunWorkerAsync(abwParams);

            this.frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
            this.frmThreadProgress.ShowDialog();
            if (SeriesID != "")
            {
                // This timestamp update runs directly after the job, not through the queued
                // statements.
                NMJCommon.ExecuteSQL("UPDATE SHOWS SET CREATE_TIME='" + NMJCommon.Now() + "' WHERE ID='" + SeriesID + "'", this.tbDBPath.Text);
            }
            this.LoadAll();
            if (this.ExpandNodeID != "")
            {
                this.ExpandNode(this.ExpandNodeID, this.iNodelevel, true);
            }

        }

        /// <summary>
        /// ScanType is matched without regard to case against "VIDEO", "MUSIC" and "PHOTO". Any
        /// other value leaves RunType unset.
        /// </summary>
        private void BackWorkMediaScan(string ScanType, string SpecificPath)
        {
            AddBackWorkParams abwParams;
            abwParams = new AddBackWorkParams();
            if (ScanType.ToUpper() == "VIDEO")
            {
                abwParams.RunType = "VIDEOSCANNER";
            }
            if (ScanType.ToUpper() == "MUSIC")
            {
                abwParams.RunType = "MUSICSCANNER";
            }
            if (ScanType.ToUpper() == "PHOTO")
            {
                abwParams.RunType = "PHOTOSCANNER";
            }
            abwParams.SpecificFolder = SpecificPath;
            abwParams.SeriesID = "";
            abwParams.SeasonID = "";
            abwParams.tvTV = this.treeView1;
            // The media scan sends the full language text, with "en-GB" as the default, unlike the
            // two-letter form used by the TV jobs. The same value is kept in QueryLanguage.
            abwParams.Language = "en-GB";
            if (tscboLanguage.Text != "")
            {
                abwParams.Language = tscboLanguage.Text;
            }
            this.QueryLanguage = abwParams.Language;
            this.frmThreadProgress = new frmProgress();
            this.bwProgressBar = new BackgroundWorker();
            this.bwProgressBar.WorkerReportsProgress = true;
            this.bwProgressBar.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwProgressBar_DoWork);
            this.bwProgressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwProgressBar_RunWorkerCompleted);
            this.bwProgressBar.ProgressChanged += new ProgressChangedEventHandler(this.bwProgressBar_ProgressChanged);
            this.bwProgressBar.RunWorkerAsync(abwParams);
            // The cancel option is shown only when blScheduleRun is false. It is set after the
            // worker starts but before the dialog is shown.
            if (this.blScheduleRun == false)
            {
                this.frmThreadProgress.ShowCancel = true;
            }
            else
            {
                this.frmThreadProgress.ShowCancel = false;
            }
            this.frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
            this.frmThreadProgress.Text = strings.ScanForNewMedia;
            this.frmThreadProgress.ShowDialog();
            // After a music scan the artist filter is reset to its first entry.
            if (ScanType.ToUpper() == "MUSIC")
            {
                cboArtistFilter.SelectedIndex = 0;
            }
            this.frmThreadProgress.ShowCancel = false;
        }

        /// <summary>
        /// Asks which library kinds to process, then launches the "NFOSCAN" job. The SeriesID and
        /// SeasonID fields carry the choices as strings.
        /// </summary>
        private void BackWorkCreateNFO()
        {
            frmNFOChoose frmChoose = new frmNFOChoose();
            frmChoose.StartPosition = FormStartPosition.CenterParent;
            frmChoose.ShowDialog();

            AddBackWorkParams abwParams;
            abwParams = new AddBackWorkParams();
            abwParams.RunType = "NFOSCAN";
            // SeriesID becomes "BOTH", "TV" or "MOVIES". It stays null or empty when nothing was
            // picked, and then the method returns without starting a job.
            if (frmChoose.TV && frmChoose.Movies)
            {
                abwParams.SeriesID = "BOTH";
            }
            else
            {
                if (frmChoose.TV)
                {
                    abwParams.SeriesID = "TV";
                }
                if (frmChoose.Movies)
                {
                    abwParams.SeriesID = "MOVIES";
                }
            }
            if (string.IsNullOrEmpty(abwParams.SeriesID))
            {
                return;
            }
            // The overwrite choice travels as the string "TRUE" or "FALSE" in SeasonID.
            abwParams.SeasonID = "FALSE";
            if (frmChoose.Overwrite)
            {
                abwParams.SeasonID = "TRUE";
            }
            this.frmThreadProgress = new frmProgress();
            this.bwProgressBar = new BackgroundWorker();
            this.bwProgressBar.WorkerReportsProgress = true;
            this.bwProgressBar.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwProgressBar_DoWork);
            this.bwProgressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwProgressBar_RunWorkerCompleted);
            this.bwProgressBar.ProgressChanged += new ProgressChangedEventHandler(this.bwProgressBar_ProgressChanged);
            this.bwProgressBar.RunWorkerAsync(abwParams);
            if (this.blScheduleRun == false)
            {
                this.frmThreadProgress.ShowCancel = true;
            }
            else
            {
                this.frmThreadProgress.ShowCancel = false;
            }
            this.frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
            this.frmThreadProgress.Text = strings.Processing + " NFO...";
            this.frmThreadProgress.ShowDialog();
            this.frmThreadProgress.ShowCancel = false;
        }

        /// <summary>
        /// Launches the "TVDBINFO" job for the node with the given id. DVDOrder travels in Option1
        /// as "True" or "False".
        /// </summary>
        private void BackgroundWorkTVDBUpdate(string nodeID, bool NewEntry, bool DVDOrder)
        {
            AddBackWorkParams abwParams;
            abwParams = new AddBackWorkParams();
            abwParams.RunType = "TVDBINFO";
            abwParams.tvTV = this.treeView1;
            abwParams.SeriesID = nodeID;
            if (tscboLanguage.Text != "")
            {
                abwParams.Language = tscboLanguage.Text.Substring(0, 2);
            }

            abwParams.SeriesIMDBID = "";
            abwParams.Option1 = DVDOrder.ToString();
            // For an existing entry, a non-empty content id box takes precedence over
            // tbSeriesIMDBID.Text. Otherwise, when a row is saved and the IMDB box value is not
            // overridden by the content id, a dtTitles row whose ID equals drSavedRow[68] supplies
            // the value from column 0x17.
            if (NewEntry == false)
            {
                abwParams.SeriesIMDBID = this.tbSeriesIMDBID.Text;
                if (tbSeriesContentID.Text != "")
                {
                    abwParams.SeriesIMDBID = tbSeriesContentID.Text;
                }
                else if (drSavedRow != null)
                {
                    DataRow[] drTitle;
                    drTitle = this.dtTitles.Select("ID='" + this.drSavedRow[68] + "'");
                    if (drTitle.Length > 0)
                    {
                        abwParams.SeriesIMDBID = drTitle[0][0x17].ToString();
                    }
                }
                // Remembers the selected node so it can be expanded again after the reload. For a
                // new entry the values from the previous run are reused.
                if (treeView1.SelectedNode != null)
                {
                    this.ExpandNodeID = treeView1.SelectedNode.Name;
                    this.iNodelevel = treeView1.SelectedNode.Level;
                }
            }

            this.frmThreadProgress = new frmProgress();
            this.bwProgressBar = new BackgroundWorker();
            this.bwProgressBar.WorkerReportsProgress = true;
            this.bwProgressBar.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwProgressBar_DoWork);
            this.bwProgressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwProgressBar_RunWorkerCompleted);
            this.bwProgressBar.ProgressChanged += new ProgressChangedEventHandler(this.bwProgressBar_ProgressChanged);
            this.frmThreadProgress.Text = strings.QueryingTheTVDB + "...";
            this.bwProgressBar.RunWorkerAsync(abwParams);
            this.frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
            this.frmThreadProgress.ShowDialog();
            // blSave is false while the tree is expanded again and the details are refilled, and
            // is set back to true afterwards.
            this.LoadAll();
            this.blSave = false;
            this.ExpandNode(this.ExpandNodeID, this.iNodelevel, true);
            this.PopulateShowDetails();
            this.blSave = true;
        }

        /// <summary>
        /// Adds files as a new series: empty series, season and IMDB values are passed. The paths
        /// are used as the dialog returns them, without the slash replacement done by the episode
        /// menu handlers.
        /// </summary>
        private void tsbAddNewTV_Click(object sender, EventArgs e)
        {
            this.openFileDialog1.Multiselect = true;
            this.openFileDialog1.Filter = this.VideoFilesFilter;
            this.openFileDialog1.FileName = "";
            string strCurrentFolder;
            strCurrentFolder = this.GetCurrentFolder();
            if (strCurrentFolder.Trim() != "")
            {
                this.openFileDialog1.InitialDirectory = strCurrentFolder;
            }

            DialogResult dr = this.openFileDialog1.ShowDialog();
            if (dr == DialogResult.OK)
            {
                string[] fileNames = this.openFileDialog1.FileNames;
                Array.Sort(fileNames);
                this.BackWorkAddTVEpisodes("", "", fileNames, "");
            }
            this.openFileDialog1.Multiselect = false;
        }

        /// <summary>
        /// Shows the completion message when BackWorkDeleteOrphans returns true.
        /// </summary>
        private void DeleteOrphans()
        {
            if (this.BackWorkDeleteOrphans(true))
            {
                MessageBox.Show(strings.Complete + "!", strings.DatabaseVerified,
                                MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Launches the "ORPHANS" job and returns true once the progress dialog has closed.
        /// </summary>
        private bool BackWorkDeleteOrphans(bool ShowFixList)
        {
            AddBackWorkParams abwParams;
            abwParams = new AddBackWorkParams();
            abwParams.RunType = "ORPHANS";

            this.frmThreadProgress = new frmProgress();
            this.bwProgressBar = new BackgroundWorker();
            this.bwProgressBar.WorkerReportsProgress = true;
            this.bwProgressBar.DoWork += new System.ComponentModel.DoWorkEventHandler(this.bwProgressBar_DoWork);
            this.bwProgressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.bwProgressBar_RunWorkerCompleted);
            this.bwProgressBar.ProgressChanged += new ProgressChangedEventHandler(this.bwProgressBar_ProgressChanged);
            this.bwProgressBar.RunWorkerAsync(abwParams);
            this.frmThreadProgress.Text = strings.FixOrphanedRecords;
            this.frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
            this.frmThreadProgress.ShowDialog();
            return true;
        }
    }
}
