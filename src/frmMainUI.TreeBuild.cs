/*
 * Loads the records for the selected tab from the SQLite database into the shared dtTitles table
 * and shows them as a grouped tree in treeView1. PopulateTreeView picks a query by tab, applies
 * the genre, artist and sort choices, and post-processes the rows: it merges series and season
 * details for TV and sets album dates for music. It then passes a sort string to
 * BuildTreeView(string). The parameterless BuildTreeView re-sorts the loaded dtTitles without
 * querying again. BuildTreeView(string) walks the sorted rows once and starts a parent node
 * whenever a grouping key changes, so rows that share a parent must be adjacent.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.DirectoryServices;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Infralution.Localization;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        /// <summary>
        /// Runs the query for the current tab, stores the result in dtTitles and chooses sGroupBy,
        /// the in-memory sort that BuildTreeView(string) applies. For movies and photos sGroupBy
        /// stays empty, so grouping depends on the SQL ORDER BY. For TV the SQL order is fixed and
        /// the user's choice is applied only through sGroupBy. For music both are set. Tabs run 0
        /// movies, 1 TV, 2 music, 3 playlists, 4 photos. Any other index runs no query and rebuilds
        /// the tree from whatever dtTitles already holds.
        /// </summary>
        private void PopulateTreeView()
        {
            // An empty string means BuildTreeView(string) applies no sort of its own.
            string sGroupBy = "";
            
            // Replaced by the list that MergeSeriesData returns; only the TV branch reads it.
            ArrayList myErrorList = new ArrayList();

            // Build the datatable
            toolStripStatusLabel1.Text = strings.Selecting + "...";
            // Lets the form repaint so the status text shows before the query blocks the UI
            // thread.
            Application.DoEvents();
            string sSQL;
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    // Movies
                    sSQL = "";
                    // Inner joins mean a show appears only if it has a video, a synopsis and a
                    // video properties row. A show with two videos yields two rows, which
                    // BuildTreeView turns into one title node with two file children. The WHERE
                    // clause excludes three TITLE_TYPE values and ends in a space, so AND clauses
                    // and ORDER BY can be appended.
                    sSQL = "SELECT SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT), CAST(SHOWS.RATING AS TEXT), VIDEOS.ID, VIDEOS.PATH, VIDEOS.FILE_TYPE, VIDEOS.SCAN_DIRS_ID, VIDEOS.CREATE_TIME, VIDEOS.UPDATE_STATE, VIDEOS.FILE_STATUS, VIDEOS.HASH, VIDEOS.SIZE, VIDEOS.THREE_D, VIDEOS.RESOLUTION, VIDEOS.PLAY_COUNT, VIDEOS.CUSTOM1, VIDEOS.CUSTOM2, VIDEOS.CUSTOM3,VIDEOS.CUSTOM4,VIDEOS.CUSTOM5,SYNOPSISES.*, VIDEO_PROPERTIES.ID, VIDEO_PROPERTIES.RUNTIME, VIDEO_PROPERTIES.RESOLUTION, VIDEO_PROPERTIES.WIDTH, VIDEO_PROPERTIES.HEIGHT, VIDEO_PROPERTIES.ASPECT_RATIO, VIDEO_PROPERTIES.SYSTEM, VIDEO_PROPERTIES.VIDEO_CODEC, VIDEO_PROPERTIES.FPS, VIDEO_PROPERTIES.CUSTOM1, VIDEO_PROPERTIES.CUSTOM2, VIDEO_PROPERTIES.CUSTOM3, VIDEO_PROPERTIES.CUSTOM4, VIDEO_PROPERTIES.CUSTOM5  FROM SHOWS INNER JOIN SHOWS_VIDEOS ON SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID INNER JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID INNER JOIN SYNOPSISES ON SHOWS.ID = SYNOPSISES.ID INNER JOIN VIDEO_PROPERTIES ON VIDEOS.ID = VIDEO_PROPERTIES.ID WHERE (SHOWS.TITLE_TYPE <>'2' AND SHOWS.TITLE_TYPE <>'3' AND SHOWS.TITLE_TYPE <>'5') ";

                    // Check for a filter
                    if (cboGenreFilter.SelectedIndex > 0)
                    {
                        // Index 0 of the genre box applies no filter. The name goes through
                        // MakeSafe before being quoted in the DataTable filter. Only the first
                        // matching row's GENRES_ID is used, and if no genre row matches, the query
                        // runs unfiltered.
                        DataRow[] drGenres = dtGenreList.Select("NAME = '" + NMJCommon.MakeSafe(cboGenreFilter.SelectedItem.ToString()) + "'");

                        // Check if we found anything
                        if (drGenres.Length > 0)
                        {
                            // Keeps only shows linked to that genre through SHOWS_GENRES.
                            sSQL = sSQL + " AND SHOWS.ID IN (SELECT SHOWS_ID FROM SHOWS_GENRES WHERE GENRES_ID = '" + drGenres[0]["GENRES_ID"].ToString() + "')";
                        }
                    }

                    // Sort ordering
                    if (cboSortOrder.Text == strings.DateAdded)
                    {
                        // Since sGroupBy stays empty for movies, this ORDER BY is the only order
                        // BuildTreeView sees, and its title grouping needs each show's rows to
                        // come out adjacent.
                        sSQL += "ORDER BY SHOWS.CREATE_TIME DESC";
                    }
                    else if (cboSortOrder.Text == strings.Alphabetical)
                    {
                        sSQL += "ORDER BY UPPER(SHOWS.TITLE)";
                    }
                    else if (cboSortOrder.Text == strings.AlphabeticalSearchTitle)
                    {
                        sSQL += "ORDER BY UPPER(SHOWS.SEARCH_TITLE)";
                    }
                    else if (cboSortOrder.Text == strings.ByRating)
                    {
                        // Rating is compared as text, so in descending order "9" comes before
                        // "10".
                        sSQL += "ORDER BY CAST(SHOWS.RATING AS TEXT) DESC";
                    }
                    else
                    {
                        // Any sort text not matched above, including ByRuntime, falls back to
                        // runtime order.
                        sSQL += "ORDER BY SHOWS.RUNTIME";
                    }

                    // Populate the datatable
                    dtTitles = NMJCommon.GetTable(sSQL, tbDBPath.Text);
                    // Movies are grouped by the SQL order alone.
                    sGroupBy = "";
                    break;
                case 1:
                    // TV Shows

                    // First grab TV Shows
                    sSQL = "";
                    // Uses the movie column set plus EPISODES columns. SEASON and EPISODE are cast
                    // to integers as SEASONNO and EPISODENO so the DataTable sort is numeric:
                    // episode 10 follows 9 rather than 1. No genre filter or sort choice enters
                    // this SQL; the user's order is applied later through sGroupBy.
                    sSQL = "SELECT  SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT), CAST(SHOWS.RATING AS TEXT), VIDEOS.ID, VIDEOS.PATH, VIDEOS.FILE_TYPE, VIDEOS.SCAN_DIRS_ID, VIDEOS.CREATE_TIME, VIDEOS.UPDATE_STATE, VIDEOS.FILE_STATUS, VIDEOS.HASH, VIDEOS.SIZE, VIDEOS.THREE_D, VIDEOS.RESOLUTION, VIDEOS.PLAY_COUNT, VIDEOS.CUSTOM1, VIDEOS.CUSTOM2, VIDEOS.CUSTOM3,VIDEOS.CUSTOM4,VIDEOS.CUSTOM5,SYNOPSISES.*, VIDEO_PROPERTIES.ID, VIDEO_PROPERTIES.RUNTIME, VIDEO_PROPERTIES.RESOLUTION, VIDEO_PROPERTIES.WIDTH, VIDEO_PROPERTIES.HEIGHT, VIDEO_PROPERTIES.ASPECT_RATIO, VIDEO_PROPERTIES.SYSTEM, VIDEO_PROPERTIES.VIDEO_CODEC, VIDEO_PROPERTIES.FPS, VIDEO_PROPERTIES.CUSTOM1, VIDEO_PROPERTIES.CUSTOM2, VIDEO_PROPERTIES.CUSTOM3, VIDEO_PROPERTIES.CUSTOM4, VIDEO_PROPERTIES.CUSTOM5, EPISODES.ID, EPISODES.EPISODE_ID, EPISODES.SERIES_ID, EPISODES.SEASON_ID, CAST(EPISODES.SEASON AS INTEGER) AS SEASONNO, CAST(EPISODES.EPISODE AS INTEGER) AS EPISODENO, EPISODES.CUSTOM1, EPISODES.CUSTOM2, EPISODES.CUSTOM3, EPISODES.CUSTOM4, EPISODES.CUSTOM5 FROM EPISODES INNER JOIN SHOWS ON SHOWS.ID = EPISODES.EPISODE_ID INNER JOIN SHOWS_VIDEOS ON SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID INNER JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID INNER JOIN SYNOPSISES ON SHOWS.ID = SYNOPSISES.ID INNER JOIN VIDEO_PROPERTIES ON VIDEOS.ID = VIDEO_PROPERTIES.ID ORDER BY EPISODES.SEASON, EPISODES.SEASON_ID, EPISODES.EPISODE, EPISODES.SERIES_ID";
                    dtTitles = NMJCommon.GetTable(sSQL, tbDBPath.Text);
                    // Called before MergeSeriesData, which searches liSeriesSeasonNames for each
                    // row's season and series IDs.
                    SetupSeriesSeasonList();
                    // Writes series and season details into dtTitles in place and returns one
                    // message per missing season or series entry.
                    myErrorList = MergeSeriesData(ref dtTitles);
                    Application.DoEvents();

                    // Check if we have at least one real error
                    if (myErrorList.Count > 0)
                    {
                        // Give us a chance to show what went wrong.
                        NMJCommon.ShowErrorList(myErrorList);

                        // Only on Yes does FixOrphanedSeasons run and the whole load repeat; on No
                        // the tree is built from the rows as merged so far.
                        DialogResult dRes = MessageBox.Show(strings.FixTVErrors, strings.TryToFix, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                        if (dRes == System.Windows.Forms.DialogResult.Yes)
                        {
                            FixOrphanedSeasons();

                            // Repopulate
                            sSQL = "SELECT  SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT), CAST(SHOWS.RATING AS TEXT), VIDEOS.ID, VIDEOS.PATH, VIDEOS.FILE_TYPE, VIDEOS.SCAN_DIRS_ID, VIDEOS.CREATE_TIME, VIDEOS.UPDATE_STATE, VIDEOS.FILE_STATUS, VIDEOS.HASH, VIDEOS.SIZE, VIDEOS.THREE_D, VIDEOS.RESOLUTION, VIDEOS.PLAY_COUNT, VIDEOS.CUSTOM1, VIDEOS.CUSTOM2, VIDEOS.CUSTOM3,VIDEOS.CUSTOM4,VIDEOS.CUSTOM5,SYNOPSISES.*, VIDEO_PROPERTIES.ID, VIDEO_PROPERTIES.RUNTIME, VIDEO_PROPERTIES.RESOLUTION, VIDEO_PROPERTIES.WIDTH, VIDEO_PROPERTIES.HEIGHT, VIDEO_PROPERTIES.ASPECT_RATIO, VIDEO_PROPERTIES.SYSTEM, VIDEO_PROPERTIES.VIDEO_CODEC, VIDEO_PROPERTIES.FPS, VIDEO_PROPERTIES.CUSTOM1, VIDEO_PROPERTIES.CUSTOM2, VIDEO_PROPERTIES.CUSTOM3, VIDEO_PROPERTIES.CUSTOM4, VIDEO_PROPERTIES.CUSTOM5, EPISODES.ID, EPISODES.EPISODE_ID, EPISODES.SERIES_ID, EPISODES.SEASON_ID, CAST(EPISODES.SEASON AS INTEGER) AS SEASONNO, CAST(EPISODES.EPISODE AS INTEGER) AS EPISODENO, EPISODES.CUSTOM1, EPISODES.CUSTOM2, EPISODES.CUSTOM3, EPISODES.CUSTOM4, EPISODES.CUSTOM5 FROM EPISODES INNER JOIN SHOWS ON SHOWS.ID = EPISODES.EPISODE_ID INNER JOIN SHOWS_VIDEOS ON SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID INNER JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID INNER JOIN SYNOPSISES ON SHOWS.ID = SYNOPSISES.ID INNER JOIN VIDEO_PROPERTIES ON VIDEOS.ID = VIDEO_PROPERTIES.ID ORDER BY EPISODES.SEASON, EPISODES.SEASON_ID, EPISODES.EPISODE, EPISODES.SERIES_ID";
                            // Same query as above, rerun so the rows reflect what
                            // FixOrphanedSeasons changed. The series list is rebuilt before
                            // merging again.
                            dtTitles = NMJCommon.GetTable(sSQL, tbDBPath.Text);
                            SetupSeriesSeasonList();
                            myErrorList = MergeSeriesData(ref dtTitles);

                            // If still errors, let them know the fix failed
                            if (myErrorList.Count > 0)
                            {
                                // This is a warning only; the tree is still built from the partly
                                // merged data.
                                MessageBox.Show(strings.TVFixFailed, strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }

                    }

                    // Sorting
                    if (cboSortOrder.Text == strings.Alphabetical)
                    {
                        // These keys name dtTitles columns, not SQL columns. The trailing
                        // SERIES_ID, SEASONNO, SEASON_ID and EPISODENO keys keep each series'
                        // seasons and episodes adjacent, which BuildTreeView needs in order to
                        // nest them.
                        sGroupBy = "CUSTOM14 asc, SERIES_ID asc, SEASONNO asc, SEASON_ID, EPISODENO asc";
                    }
                    else if (cboSortOrder.Text == strings.DateAdded)
                    {
                        sGroupBy = "CUSTOM51 DESC, CUSTOM14 asc, SERIES_ID asc, SEASONNO asc, SEASON_ID, EPISODENO asc";
                    }
                    else if (cboSortOrder.Text == strings.AlphabeticalSearchTitle)
                    {
                        sGroupBy = "CUSTOM34 asc, SERIES_ID asc, SEASONNO asc, SEASON_ID, EPISODENO asc";
                    }
                    else
                    {
                        // Any other sort choice, including ByRating, lands here.
                        sGroupBy = "CAST(SHOWS.RATING AS TEXT), SERIES_ID asc, SEASONNO asc, SEASON_ID, EPISODENO asc";
                    }
                    break;
                case 2:
                    // Music Albums
                    sSQL = "";
                    // TRACK_POSITION is cast to an integer so track 10 sorts after track 9. Inner
                    // joins drop songs that lack an album link or a person link.
                    sSQL = "SELECT SONGS.ID, SONGS.TITLE, SONGS.SEARCH_TITLE, SONGS.PATH, SONGS.SCAN_DIRS_ID, SONGS.FOLDERS_ID, SONGS.RUNTIME, SONGS.FORMAT, SONGS.LYRIC, SONGS.RATING, SONGS.HASH, SONGS.SIZE, SONGS.PLAY_COUNT, SONGS.BIT_RATE, CAST(SONGS.TRACK_POSITION AS INTEGER) AS TRACK_POSITION, SONGS.RELEASE_DATE, SONGS.CREATE_TIME, SONGS.UPDATE_STATE, SONGS.FILE_STATUS, SONGS.CUSTOM1, SONGS.CUSTOM2, SONGS.CUSTOM3, SONGS.CUSTOM4, SONGS.CUSTOM5, ";
                    sSQL = sSQL + "SONG_ALBUMS_SONGS.*, SONG_ALBUMS.*, SONG_PERSONS_SONGS.*, SONG_PERSONS.* FROM SONGS ";
                    sSQL = sSQL + "INNER JOIN SONG_ALBUMS_SONGS ON SONGS.ID = SONG_ALBUMS_SONGS.SONGS_ID ";
                    sSQL = sSQL + "INNER JOIN SONG_ALBUMS ON SONG_ALBUMS.ID = SONG_ALBUMS_SONGS.ALBUMS_ID ";
                    sSQL = sSQL + "INNER JOIN SONG_PERSONS_SONGS ON SONGS.ID = SONG_PERSONS_SONGS.SONGS_ID ";
                    sSQL = sSQL + "INNER JOIN SONG_PERSONS ON SONG_PERSONS_SONGS.PERSONS_ID = SONG_PERSONS.ID ";
                    // Only ARTIST links are joined, so a song with two artists yields two rows.
                    sSQL = sSQL + "WHERE SONG_PERSONS_SONGS.PERSON_TYPE = 'ARTIST' ";

                    // Check for a filter
                    if (cboGenreFilter.SelectedIndex > 0)
                    {
                        // Same lookup as for movies, but this uses the genre row's ID column
                        // instead of GENRES_ID.
                        DataRow[] drGenres = dtGenreList.Select("NAME = '" + NMJCommon.MakeSafe(cboGenreFilter.SelectedItem.ToString()) + "'");

                        // Check if we found anything
                        if (drGenres.Length > 0)
                        {
                            // Keeps songs whose album is tagged with the chosen genre in
                            // SONG_GENRES_SONG_ALBUMS.
                            sSQL = sSQL + " AND SONG_ALBUMS_SONGS.ALBUMS_ID IN (SELECT SONG_GENRES_SONG_ALBUMS.ALBUMS_ID FROM SONG_GENRES_SONG_ALBUMS WHERE GENRES_ID = '" + drGenres[0]["ID"].ToString() + "')";
                        }
                    }

                    // Artist filter
                    if (cboArtistFilter.Text != strings.ALL)
                    {
                        // Compares NAME exactly against the artist box text after MakeSafe; the
                        // ALL entry applies no filter.
                        sSQL = sSQL + " AND NAME='" + NMJCommon.MakeSafe(cboArtistFilter.Text) + "' ";
                    }
                    sGroupBy = "";

                    // Sort ordering
                    if (cboSortOrder.Text == strings.Alphabetical)
                    {
                        sSQL += "ORDER BY SONG_ALBUMS.TITLE, SONG_ALBUMS.ID, TRACK_POSITION";
                        // The SQL order and sGroupBy use matching keys, so each album's rows stay
                        // adjacent either way.
                        sGroupBy = "TITLE1, ALBUMS_ID, TRACK_POSITION";
                    }
                    else if (cboSortOrder.Text == strings.DateAdded)
                    {
                        sSQL += "ORDER BY  SONG_ALBUMS.SEARCH_TITLE, SONG_ALBUMS.ID, TRACK_POSITION";
                        // Puts newest albums first using CUSTOM12, which ProcessAlbumAddedDate
                        // fills below. The SQL still orders by album so that method sees each
                        // album's rows together.
                        sGroupBy = "CUSTOM12 DESC, SEARCH_TITLE1, ALBUMS_ID, TRACK_POSITION";
                    }
                    else
                    {
                        sSQL += "ORDER BY SONG_ALBUMS.SEARCH_TITLE, SONG_ALBUMS.ID, TRACK_POSITION";
                        sGroupBy = "SEARCH_TITLE1, ALBUMS_ID, TRACK_POSITION";
                    }
                    dtTitles = NMJCommon.GetTable(sSQL, tbDBPath.Text);
                    // Must follow GetTable and precede BuildTreeView, because the DateAdded sort
                    // reads the CUSTOM12 values this writes.
                    ProcessAlbumAddedDate();
                    break;
                case 3:
                    // Playlists
                    dtTitles = GetPlaylistTable();
                    // GetPlaylistTable already orders by name, ID and numeric sequence; sGroupBy
                    // repeats that order in memory.
                    sGroupBy = "NAME asc, ID asc, REALSEQ asc";
                    break;
                case 4:
                    // Photo Albums
                    sSQL = "";
                    // Left outer joins keep photos that have no date or album row. Their album
                    // columns come back empty, which BuildTreeView treats as a photo without an
                    // album and offers to delete.
                    sSQL = "SELECT PHOTOS.*, PHOTO_DATE.*, PHOTO_ALBUMS_PHOTOS.*, PHOTO_ALBUMS.* FROM PHOTOS ";
                    sSQL = sSQL + "LEFT OUTER JOIN PHOTO_DATE ON PHOTOS.ID = PHOTO_DATE.ID ";
                    sSQL = sSQL + "LEFT OUTER JOIN PHOTO_ALBUMS_PHOTOS ON PHOTOS.ID = PHOTO_ALBUMS_PHOTOS.PHOTOS_ID ";
                    sSQL = sSQL + "LEFT OUTER JOIN PHOTO_ALBUMS ON PHOTO_ALBUMS.ID = PHOTO_ALBUMS_PHOTOS.PHOTO_ALBUMS_ID ";
                    sSQL += "ORDER BY PHOTO_ALBUMS.TITLE, PHOTO_ALBUMS.ID, PHOTOS.TITLE";
                    dtTitles = NMJCommon.GetTable(sSQL, tbDBPath.Text);
                    // Photos rely on the SQL order of album title, album ID and photo title.
                    sGroupBy = "";
                    break;
                default:
                    // For an unknown tab no query runs and dtTitles keeps its previous contents.
                    sSQL = "";
                    break;
            }

            // build treeview
            BuildTreeView(sGroupBy);

            toolStripStatusLabel1.Text = strings.CompletingTask + "...";
            Application.DoEvents();
            // The sort box is shown only for movies, TV and music, and only when a table was
            // loaded.
            if (dtTitles != null && tabControl1.SelectedIndex < 3)
            {
                cboSortOrder.Visible = true;
            }
            else
            {
                cboSortOrder.Visible = false;
            }
            // Re-enables the controls and resets the progress bar once the tree is built.
            EnableAll(true);
            toolStripStatusLabel1.Text = strings.Complete + "...";
            toolStripProgressBar1.Value = 0;
            Application.DoEvents();
        }

        /// <summary>
        /// Gives every song row an album-level date in CUSTOM12 for the DateAdded music sort. Rows
        /// are read in table order. Each time ALBUMS_ID changes, the CREATE_TIME of that first row
        /// is remembered and copied into every row until the next change. Example: rows (A, t1),
        /// (A, t2), (B, t3) get CUSTOM12 values t1, t1, t3. An album whose rows are not adjacent
        /// gets a separate date for each run, so the table must already be grouped by album.
        /// </summary>
        private void ProcessAlbumAddedDate()
        {
            // Holds the album ID of the current run; it starts empty so the first row always
            // starts a run.
            string s1 = "";
            // Holds the CREATE_TIME of the current run's first row.
            string s2 = "";
            foreach (DataRow song in dtTitles.Rows)
            {
                if (s1 != song["ALBUMS_ID"].ToString())
                {
                    s1 = song["ALBUMS_ID"].ToString();
                    s2 = song["CREATE_TIME"].ToString();
                }
                song["CUSTOM12"] = s2;
            }
        }


        /// <summary>
        /// Re-sorts the already loaded dtTitles by the current sort choice and rebuilds the tree
        /// without running a query. Unlike PopulateTreeView, it also sets an in-memory sort for
        /// movies, using dtTitles column names. For playlists, photos and other tabs sGroupBy stays
        /// empty.
        /// </summary>
        private void BuildTreeView()
        {
            string sGroupBy = "";
            // sorting
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    // Movies
                    if (cboSortOrder.Text == strings.ByRuntime)
                    {
                        // Sort text matching none of the movie cases falls through to SEARCH_TITLE
                        // at the end.
                        sGroupBy = "RUNTIME";
                    }
                    else if (cboSortOrder.Text == strings.ByRating)
                    {
                        sGroupBy = "CAST(SHOWS.RATING AS TEXT) DESC";
                    }
                    else if (cboSortOrder.Text == strings.DateAdded)
                    {
                        sGroupBy = "CREATE_TIME DESC";
                    }
                    else if (cboSortOrder.Text == strings.Alphabetical)
                    {
                        sGroupBy = "TITLE";
                    }
                    else
                    {
                        // Any unmatched text, including AlphabeticalSearchTitle, sorts by
                        // SEARCH_TITLE.
                        sGroupBy = "SEARCH_TITLE";
                    }
                    break;
                case 1:
                    // TV Shows
                    if (cboSortOrder.Text == strings.ByRating)
                    {
                        // Here ByRating is matched explicitly and unmatched text falls to
                        // CUSTOM34, whereas PopulateTreeView sends unmatched text to the rating
                        // sort. The trailing keys keep seasons and episodes adjacent, as there.
                        sGroupBy = "CAST(SHOWS.RATING AS TEXT) DESC, SERIES_ID asc, SEASONNO asc, SEASON_ID, EPISODENO asc";
                    }
                    else if (cboSortOrder.Text == strings.Alphabetical)
                    {
                        sGroupBy = "CUSTOM14 asc, SERIES_ID asc, SEASONNO asc, SEASON_ID, EPISODENO asc";
                    }
                    else if (cboSortOrder.Text == strings.DateAdded)
                    {
                        sGroupBy = "CUSTOM51 DESC, CUSTOM14 asc, SERIES_ID asc, SEASONNO asc, SEASON_ID, EPISODENO asc";
                    }
                    else
                    {
                        sGroupBy = "CUSTOM34 asc, SERIES_ID asc, SEASONNO asc, SEASON_ID, EPISODENO asc";
                    }
                    break;
                case 2:
                    // Music Albums
                    if (cboSortOrder.Text == strings.Alphabetical)
                    {
                        // These are the same keys PopulateTreeView uses for music, so a re-sort
                        // gives the same order as a fresh load.
                        sGroupBy = "TITLE1, ALBUMS_ID, TRACK_POSITION";
                    }
                    else if (cboSortOrder.Text == strings.DateAdded)
                    {
                        sGroupBy = "CUSTOM12 DESC, SEARCH_TITLE1, ALBUMS_ID, TRACK_POSITION";
                    }
                    else
                    {
                        sGroupBy = "SEARCH_TITLE1, ALBUMS_ID, TRACK_POSITION";
                    }
                    break;
            }

            // build treeview
            BuildTreeView(sGroupBy);
        }

        /// <summary>
        /// Rebuilds treeView1 from dtTitles in one pass over the rows sorted by sSortBy. Each tab's
        /// branch starts a top-level node whenever its grouping key differs from the previous row's
        /// (kept in sTitle). It then adds children under the last top-level node, so rows with
        /// equal keys must be adjacent or the same parent appears twice. TV adds a season level,
        /// tracked by sSeason and mySeasonCount. The counters feed the totals message, and the
        /// tab's add buttons are enabled at the end.
        /// </summary>
        private void BuildTreeView(string sSortBy)
        {
            // Counts top-level nodes added.
            int myCount = 0;
            // Counts second-level nodes: movie files, TV seasons, tracks or photos. Playlists add
            // none, so it stays zero for them.
            int mySubCount = 0;
            // Counts episode nodes; used for TV only.
            int myTVSeasonCount = 0;
            // Counts seasons under the current series and is reset for each series. It also serves
            // as the index of the season node that receives episodes.
            int mySeasonCount = 0;
            TreeNode myNode;

            toolStripStatusLabel1.Text = strings.PopulatingTree + "...";
            Application.DoEvents();
            // populate treeview
            treeView1.BeginUpdate();
            // BeginUpdate holds off redrawing while every node is cleared and re-added; EndUpdate
            // at the end repaints once.
            treeView1.Nodes.Clear();
            // With no rows the tree stays empty, but the totals and toolbar buttons below are
            // still set.
            if (dtTitles.Rows.Count > 0)
            {
                EnableAll(true);
                treeView1.Enabled = true;
                string sTitle = "";
                string sSeason = "";
                DataRow[] drResults;

                // Makes string comparisons in the Select filters and the sort below ignore case.
                dtTitles.CaseSensitive = false;
                // A null filter selects every row; an empty sSortBy applies no sort here.
                foreach (DataRow row in dtTitles.Select(null, sSortBy))
                {
                    switch (tabControl1.SelectedIndex)
                    {
                        #region Movies

                        case 0:
                            // With the box checked, rows whose column 37 is anything but "0" are
                            // skipped before grouping. A title whose rows are all skipped
                            // therefore gets no node.
                            if (chkHideWatched.Checked && (chkHideWatched.Checked && row[37].ToString() != "0"))
                            {
                                continue;
                            }
                            // A new column 0 value starts a top-level node keyed by it. Column 35
                            // equal to "1" picks image 11 instead of 0.
                            if (row[0].ToString() != sTitle)
                            {
                                if (row[35].ToString() == "1")
                                {
                                    myNode = treeView1.Nodes.Add(row[0].ToString(), NMJCommon.MakeUnsafe(row[1].ToString()), 11, 11);
                                }
                                else
                                {
                                    myNode = treeView1.Nodes.Add(row[0].ToString(), NMJCommon.MakeUnsafe(row[1].ToString()), 0, 0);
                                }
                                myNode.ContextMenuStrip = cmMovieEntry;
                                // The title is drawn grey unless column 37 of its first row is
                                // "0".
                                if (row[37].ToString() == "0")
                                {
                                    myNode.ForeColor = Control.DefaultForeColor;
                                }
                                else
                                {
                                    myNode.ForeColor = Color.Gray;
                                }
                                sTitle = row[0].ToString();
                                myCount++;
                            }
                            // Every movie row, including the one that created the title, adds a
                            // child under the newest top-level node, keyed by column 26 and
                            // labelled with column 27.
                            treeView1.Nodes[(treeView1.Nodes.Count - 1)].Nodes.Add(row[26].ToString(), NMJCommon.MakeUnsafe(row[27].ToString()), 1, 1).ContextMenuStrip = cmMovieFile;
                            mySubCount++;
                            break;
                        #endregion

                        #region TV

                        case 1:
                            // An episode is shown only if columns 1, 71 and 72 are non-empty.
                            // Columns 71 and 72 are the series and season names that
                            // MergeSeriesData writes, so rows without them are left out of the
                            // tree and the counts.
                            if (row[1].ToString() != "" && row[71].ToString() != "" && row[72].ToString() != "")
                            {
                                if (chkHideWatched.Checked && (chkHideWatched.Checked && row[37].ToString() != "0"))
                                {
                                    continue;
                                }
                                // new TV Show
                                if (row[67].ToString() != sTitle)
                                {
                                    myNode = treeView1.Nodes.Add(row[67].ToString(), NMJCommon.MakeUnsafe(row[71].ToString()), 3, 3);
                                    myNode.ContextMenuStrip = cmiTVSeries;
                                    // The series keeps the default colour if any row in the whole
                                    // table with its SERIES_ID has PLAY_COUNT 0; otherwise it is
                                    // grey.
                                    drResults = dtTitles.Select("SERIES_ID='" + row[67].ToString() + "' AND PLAY_COUNT=0");
                                    if (drResults.Length > 0)
                                    {
                                        myNode.ForeColor = Control.DefaultForeColor;
                                    }
                                    else
                                    {
                                        myNode.ForeColor = Color.Gray;
                                    }
                                    sTitle = row[67].ToString();
                                    mySeasonCount = 0;
                                    sSeason = "";
                                    myCount++;
                                }
                                // Column 68, matched against SEASON_ID, starts a season node under
                                // the newest series node, greyed by the same PLAY_COUNT test.
                                if (row[68].ToString() != sSeason)
                                {
                                    myNode = treeView1.Nodes[(treeView1.Nodes.Count - 1)].Nodes.Add(row[68].ToString(), NMJCommon.MakeUnsafe(row[72].ToString()), 2, 2);
                                    myNode.ContextMenuStrip = cmTVSeason;
                                    drResults = dtTitles.Select("SEASON_ID='" + row[68].ToString() + "' AND PLAY_COUNT=0");
                                    if (drResults.Length > 0)
                                    {
                                        myNode.ForeColor = Control.DefaultForeColor;
                                    }
                                    else
                                    {
                                        myNode.ForeColor = Color.Gray;
                                    }
                                    sSeason = row[68].ToString();
                                    mySeasonCount++;
                                    mySubCount++;
                                }
                                // mySeasonCount - 1 indexes the newest season under the current
                                // series. After the second season node is added, mySeasonCount is
                                // 2 and episodes go to Nodes[1].
                                myNode = treeView1.Nodes[(treeView1.Nodes.Count - 1)].Nodes[(mySeasonCount - 1)].Nodes.Add(row[0].ToString(), NMJCommon.MakeUnsafe(row[1].ToString()), 1, 1);
                                myNode.ContextMenuStrip = cmTVEpisode;
                                // Unlike the string test above, this converts column 37 to an
                                // integer, so a value that cannot be converted throws.
                                if (System.Convert.ToInt32(row[37]) == 0)
                                {
                                    myNode.ForeColor = Control.DefaultForeColor;
                                }
                                else
                                {
                                    myNode.ForeColor = Color.Gray;
                                }
                                myTVSeasonCount++;
                            }
                            break;
                        #endregion

                        #region Music

                        case 2:
                            // new song album
                            if (row[33].ToString() != sTitle)
                            {
                                drResults = dtTitles.Select("ALBUMS_ID='" + row[33].ToString() + "' AND PLAY_COUNT=0");
                                myNode = treeView1.Nodes.Add(row[33].ToString(), NMJCommon.MakeUnsafe(row[34].ToString()), 4, 4);
                                myNode.ContextMenuStrip = cmAlbum;
                                if (drResults.Length > 0)
                                {
                                    myNode.ForeColor = Control.DefaultForeColor;
                                }
                                else
                                {
                                    myNode.ForeColor = Color.Gray;
                                }
                                sTitle = row[33].ToString();
                                myCount++;
                            }
                            // Each song row becomes a track child, so a song that appears in two
                            // rows, as with two artists, is shown twice. Column 12 decides its
                            // colour.
                            myNode = treeView1.Nodes[(treeView1.Nodes.Count - 1)].Nodes.Add(row[0].ToString(), NMJCommon.MakeUnsafe(row[1].ToString()), 5, 5);
                            myNode.ContextMenuStrip = cmiTrack;
                            if (System.Convert.ToInt32(row[12]) == 0)
                            {
                                myNode.ForeColor = Control.DefaultForeColor;
                            }
                            else
                            {
                                myNode.ForeColor = Color.Gray;
                            }
                            mySubCount++;
                            break;
                        #endregion

                        #region Playlist

                        case 3:
                            // new playlist
                            if (row[0].ToString() != sTitle)
                            {
                                myNode = treeView1.Nodes.Add(row[0].ToString(), NMJCommon.MakeUnsafe(row[1].ToString()), 8, 8);
                                myNode.ContextMenuStrip = cmPlaylist;
                                sTitle = row[0].ToString();
                                myCount++;
                            }
                            break;
                        #endregion

                        #region Photo

                        case 4:
                            // new photo album
                            if (row[35].ToString() != "")
                            {
                                if (row[35].ToString() != sTitle)
                                {
                                    string t = NMJCommon.MakeUnsafe(row[44].ToString());
                                    // An album with a blank title gets a fixed label instead of
                                    // empty node text.
                                    if (t.Trim() == "") { t = "Unknown Album"; }

                                    myNode = treeView1.Nodes.Add(row[35].ToString(), t, 9, 9);
                                    myNode.ContextMenuStrip = cmPhotoAlbum;
                                    sTitle = row[35].ToString();
                                    myCount++;
                                }

                                // Each photo row becomes a child of the newest album node.
                                myNode = treeView1.Nodes[(treeView1.Nodes.Count - 1)].Nodes.Add(row[0].ToString(), NMJCommon.MakeUnsafe(row[1].ToString()), 10, 10);
                                myNode.ContextMenuStrip = cmPhoto;
                                mySubCount++;
                            }
                            else
                            {
                                // CORRUPT!!
                                DialogResult dRes = MessageBox.Show(String.Format(strings.PhotoHasNoAlbum, row[1].ToString()), strings.Error, MessageBoxButtons.YesNo, MessageBoxIcon.Error);
                                if (dRes == System.Windows.Forms.DialogResult.Yes)
                                {
                                    // Deletes the PHOTOS row by ID at once; dtTitles is not
                                    // reloaded here.
                                    NMJCommon.ExecuteSQL("DELETE FROM PHOTOS WHERE ID='" + row[0].ToString() + "'", tbDBPath.Text);
                                }
                            }
                            break;
                        #endregion
                    }

                }
            }
            // Shows the counters for the current tab in the totals message and enables that tab's
            // add buttons. An unknown tab clears the message and disables them all.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    lbMessages.Text = (String.Format(strings.MovieTotals, myCount.ToString(), mySubCount.ToString()));
                    tsbAddNewMovie.Enabled = true;
                    break;
                case 1:
                    lbMessages.Text = (String.Format(strings.TVTotals, myCount.ToString(), mySubCount.ToString(), myTVSeasonCount.ToString()));
                    tsbAddNewTV.Enabled = true;
                    break;
                case 2:
                    lbMessages.Text = (String.Format(strings.MusicTotals, myCount.ToString(), mySubCount.ToString()));
                    tsbAddAlbum.Enabled = true;
                    break;
                case 3:
                    lbMessages.Text = (String.Format(strings.PlaylistTotals, myCount.ToString(), mySubCount.ToString()));
                    tsbAddPlaylist.Enabled = true;
                    tsbAddM3UFile.Enabled = true;
                    break;
                case 4:
                    lbMessages.Text = (String.Format(strings.PhotoTotals, myCount.ToString(), mySubCount.ToString()));
                    tsbAddPhotoAlbum.Enabled = true;
                    break;
                default:
                    lbMessages.Text = "";
                    tsbAddNewMovie.Enabled = false;
                    tsbAddNewTV.Enabled = false;
                    tsbAddAlbum.Enabled = false;
                    tsbAddPlaylist.Enabled = false;
                    tsbAddM3UFile.Enabled = false;
                    tsbAddPhotoAlbum.Enabled = false;
                    break;
            }
            treeView1.EndUpdate();
            toolStripStatusLabel1.Text = strings.Ready + "...";
            Application.DoEvents();
        }

        /// <summary>
        /// Copies series and season details from liSeriesSeasonNames into each row of dtMerge, in
        /// place. Rows are processed only when the table has rows and column 15 of the first row is
        /// "3"; otherwise an empty list comes back. For each row it looks up the entry whose
        /// RecordID equals column 68, then the one matching column 67. Each miss adds a message
        /// built from columns 1 and 0. Every lookup is a linear Find, so cost grows with the row
        /// count times the list length.
        /// </summary>
        private ArrayList MergeSeriesData(ref DataTable dtMerge)
        {
            ArrayList myErrorList = new ArrayList();

            // Only the first row's column 15 is tested; later rows are processed whatever their
            // own value.
            if (dtMerge.Rows.Count > 0 && dtMerge.Rows[0][15].ToString() == "3")
            {
                foreach (DataRow drTV in dtMerge.Rows)
                {
                    ID_Text idSeries;

                    // The delegate captures drTV, so each Find compares entries against the
                    // current row's column 68.
                    idSeries = liSeriesSeasonNames.Find(delegate(ID_Text Season) { return Season.RecordID == drTV[68].ToString(); });
                    if (idSeries != null)
                    {
                        // RecordText goes to column 72, the season name BuildTreeView displays;
                        // the other texts fill further columns of the row.
                        drTV[72] = idSeries.RecordText;
                        drTV[20] = idSeries.RecordText2;
                        drTV[75] = idSeries.RecordText3;
                        drTV[21] = idSeries.RecordText4;
                        drTV[23] = idSeries.RecordText5;
                        drTV[39] = idSeries.RecordText6;
                        drTV[41] = idSeries.RecordText8;
                        drTV[62] = idSeries.RecordText12;
                        // An empty RecordText11 leaves column 64 as loaded.
                        if (idSeries.RecordText11 != "")
                        {
                            drTV[64] = idSeries.RecordText11;
                        }
                    }
                    else
                    {
                        myErrorList.Add(String.Format(strings.NoSeasonRecord, drTV[1].ToString(), drTV[0].ToString()));
                    }

                    // The series lookup runs even if the season lookup failed, so one row can add
                    // two messages.
                    idSeries = liSeriesSeasonNames.Find(delegate(ID_Text Season) { return Season.RecordID == drTV[67].ToString(); });
                    if (idSeries != null)
                    {
                        drTV[71] = idSeries.RecordText;
                        drTV[73] = idSeries.RecordText2;
                        drTV[74] = idSeries.RecordText3;
                        drTV[19] = idSeries.RecordText4;
                        drTV[22] = idSeries.RecordText5;
                        drTV[38] = idSeries.RecordText6;
                        drTV[40] = idSeries.RecordText7;
                        drTV[42] = idSeries.RecordText9;
                        // Column 62 was also set from the season entry above; when both entries
                        // are found, the series value is the one kept.
                        drTV[62] = idSeries.RecordText12;
                        // An empty RecordText10 likewise keeps column 63's loaded value.
                        if (idSeries.RecordText10 != "")
                        {
                            drTV[63] = idSeries.RecordText10;
                        }
                    }
                    else
                    {
                        myErrorList.Add(String.Format(strings.NoSeriesRecord, drTV[1].ToString(), drTV[0].ToString()));
                    }

                }
            }
            return myErrorList;
        }


        /// <summary>
        /// Loads every playlist with its items and songs, one row per item, ordered by playlist
        /// name, playlist ID and numeric sequence.
        /// </summary>
        private DataTable GetPlaylistTable()
        {
            DataTable myPlaylist = new DataTable();

            string sSQL = "SELECT SONG_PLS.*, SONG_PLS_ITEM.*, SONGS.*, CAST(SONG_PLS_ITEM.SEQUENCE AS INTEGER) AS REALSEQ FROM SONG_PLS ";
            // Left outer joins keep a playlist with no items as one row with empty item and song
            // columns, so it still gets a node.
            sSQL = sSQL + "LEFT OUTER JOIN SONG_PLS_ITEM ON SONG_PLS.ID = SONG_PLS_ITEM.PLS_ID ";
            sSQL = sSQL + "LEFT OUTER JOIN SONGS ON SONGS.ID = SONG_PLS_ITEM.SONGS_ID ";
            // REALSEQ is SEQUENCE cast to an integer, so item 10 sorts after item 9 rather than
            // between 1 and 2.
            sSQL += "ORDER BY SONG_PLS.NAME, SONG_PLS.ID, REALSEQ";

            myPlaylist = NMJCommon.GetTable(sSQL, tbDBPath.Text);
            return myPlaylist;
        }


    }
}
