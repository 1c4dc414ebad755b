/*
 * Edits either the keyword links or the genre links of one item, chosen by WindowType. Section
 * decides whether the item is a video show, a music album or a single track, and so which link
 * table is read and written. On Shown, the form may load the album's songs or the series' episodes
 * into dtTracks. It then loads every link of the chosen kind into dtSelection, fills the picker
 * with distinct names and filters to sShowID for the existing list. Add and remove queue SQL
 * statements, optionally repeated for each dtTracks row, and run them through
 * NMJCommon.ExecuteSQL.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

namespace NMJToolbox2
{
    public partial class frmEditGenreKeywords : Form
    {
        /// <summary>
        /// Expected to be "video", "musicAlbum" or "musicTrack". Any other value builds no genre
        /// query and leaves the existing list unfilled.
        /// </summary>
        public string Section;
        /// <summary>
        /// Either "Keywords" or "Genres". It picks the window title, the query and which name
        /// column is read from each row.
        /// </summary>
        public string WindowType;
        public bool blUpdated = false;
        /// <summary>
        /// Holds all link rows of the chosen kind joined to their names. It is kept after
        /// PopulateSelectionList so that PopulateExisting can filter it without a second query.
        /// </summary>
        private DataTable dtSelection;
        /// <summary>
        /// Holds SONGS_ID rows for an album or EPISODE_ID rows for a series, depending on Section.
        /// It stays null when neither was loaded, which the add and remove code checks for.
        /// </summary>
        private DataTable dtTracks;
        /// <summary>
        /// Only the value 2 is tested, and only together with Section "video", where it turns on
        /// episode propagation.
        /// </summary>
        public int EntryType;

        /// <summary>
        /// Holds a show, album or song ID, depending on Section.
        /// </summary>
        public string sShowID = "";
        public string sDBPath = "";

        public frmEditGenreKeywords()
        {
            InitializeComponent();
        }

        private void frmEditGenreKeywords_Shown(object sender, EventArgs e)
        {
            switch (this.WindowType)
            {
                case "Keywords":
                    this.Text = global::NMJToolbox2.strings.EditKeywords;
                    break;

                case "Genres":
                    this.Text = global::NMJToolbox2.strings.EditGenres;
                    // The designer starts the check box checked, so album tracks or series
                    // episodes are loaded here without waiting for a CheckedChanged event.
                    if (this.Section == "musicAlbum" && chkAlbumUpdateTracks.Checked) GetTracks();
                    if (this.Section == "video" && chkAlbumUpdateTracks.Checked && EntryType == 2) GetEpisodes();
                    break;
            }

            if (this.sDBPath != "")
            {
                if (this.sShowID != "")
                {
                    PopulateSelectionList();
                    // PopulateSelectionList hides the form when it cannot build a query, and in
                    // that case the existing list is not filled.
                    if (this.Visible)
                    {
                        PopulateExisting();
                    }
                }
                else
                {
                    MessageBox.Show("Invalid SHOWS_ID supplied, edit aborted", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    this.DialogResult = DialogResult.Cancel;
                }
            }
            else
            {
                MessageBox.Show("Invalid database path supplied, edit aborted", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.DialogResult = DialogResult.Cancel;
            }
            // Runs on every path, including the aborted ones.
            ResizeControls();
        }

        private void PopulateSelectionList()
        {
            string sLastGenre = "";
            string sSQL = "";
            switch (this.WindowType)
            {
                case "Keywords":
                    sSQL = "SELECT SHOWS_KEYWORDS.*, KEYWORDS.* from SHOWS_KEYWORDS ";
                    sSQL += "INNER JOIN KEYWORDS ON SHOWS_KEYWORDS.KEYWORDS_ID = KEYWORDS.ID ";
                    sSQL += "ORDER BY KEYWORDS.KEYWORD";
                    break;
                case "Genres":
                    switch (this.Section)
                    {
                        case "video":
                            sSQL = "SELECT SHOWS_GENRES.*, VIDEO_GENRES.* from SHOWS_GENRES ";
                            sSQL += "INNER JOIN VIDEO_GENRES ON SHOWS_GENRES.GENRES_ID = VIDEO_GENRES.ID ";
                            sSQL += "ORDER BY VIDEO_GENRES.NAME";
                            // Only series entries show the check box, relabelled for episodes.
                            // Other videos hide it while it may stay checked, and dtTracks stays
                            // null for them, so nothing is propagated.
                            if (EntryType == 2)
                            {
                                chkAlbumUpdateTracks.Visible = true;
                                chkAlbumUpdateTracks.Text = "Update All Episodes";
                            }
                            else
                            {
                                chkAlbumUpdateTracks.Visible = false;
                            }
                            break;
                        case "musicAlbum":
                            sSQL = "SELECT SONG_GENRES_SONG_ALBUMS.*, SONG_GENRES.* from SONG_GENRES_SONG_ALBUMS ";
                            sSQL += "INNER JOIN SONG_GENRES ON SONG_GENRES_SONG_ALBUMS.GENRES_ID = SONG_GENRES.ID ";
                            sSQL += "ORDER BY SONG_GENRES.NAME";
                            // Albums show the check box with its designer label.
                            chkAlbumUpdateTracks.Visible = true;
                            break;
                        case "musicTrack":
                            sSQL = "SELECT SONG_GENRES_SONGS.*, SONG_GENRES.* from SONG_GENRES_SONGS ";
                            sSQL += "INNER JOIN SONG_GENRES ON SONG_GENRES_SONGS.GENRES_ID = SONG_GENRES.ID ";
                            sSQL += "ORDER BY SONG_GENRES.NAME";
                            // Unchecking here raises CheckedChanged, which does nothing for
                            // musicTrack. A single track never propagates its changes to other
                            // rows.
                            chkAlbumUpdateTracks.Checked = false;
                            break;
                    }
                    break;
            }
            // An empty query means the WindowType and Section pair matched none of the cases
            // above.
            if (sSQL != "")
            {
                dtSelection = NMJCommon.GetTable(sSQL, this.sDBPath);
                if (dtSelection.Rows.Count > 0)
                {
                    cboSelection.Items.Clear();
                    foreach (DataRow dr in dtSelection.Rows)
                    {
                        if (this.WindowType == "Genres")
                        {
                            // Consecutive rows with the same ID collapse into one entry, and
                            // sLastGenre holds the previous row's ID. For example, link rows with
                            // IDs 4, 4, 7 add two names.
                            if (dr["GENRES_ID"].ToString() != sLastGenre)
                            {
                                cboSelection.Items.Add(NMJCommon.MakeUnsafe(dr["name"].ToString()));
                                sLastGenre = dr["GENRES_ID"].ToString();
                            }
                        }
                        else
                        {
                            if (dr["KEYWORDS_ID"].ToString() != sLastGenre)
                            {
                                cboSelection.Items.Add(NMJCommon.MakeUnsafe(dr["keyword"].ToString()));
                                sLastGenre = dr["KEYWORDS_ID"].ToString();
                            }
                        }
                    }
                }
            }
            else
            {
                MessageBox.Show("An invalid parameter was passed to Edit Genres/Keywords. Aborting edit.", "Invalid Parameter", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Hide();
            }
        }

        private void PopulateExisting()
        {
            DataRow[] drGenres;
            switch (this.Section)
            {
                case "video":
                    // Each Section filters on its own link column. Keyword rows carry SHOWS_ID, as
                    // AddItem inserts them, so they are matched under "video".
                    drGenres = dtSelection.Select("SHOWS_ID='" + this.sShowID + "'");
                    break;
                case "musicAlbum":
                    drGenres = dtSelection.Select("ALBUMS_ID='" + this.sShowID + "'");
                    break;
                case "musicTrack":
                    drGenres = dtSelection.Select("SONGS_ID='" + this.sShowID + "'");
                    break;
                default:
                    drGenres = null;
                    break;
            }
            // When nothing matches, the list box keeps its current items.
            if (drGenres != null && drGenres.Length > 0)
            {
                lbExisting.Items.Clear();
                foreach (DataRow dr in drGenres)
                {
                    if (this.WindowType == "Genres")
                    {
                        lbExisting.Items.Add(NMJCommon.MakeUnsafe(dr["name"].ToString()));
                    }
                    else
                    {
                        lbExisting.Items.Add(NMJCommon.MakeUnsafe(dr["keyword"].ToString()));
                    }
                }
            }
        }

        private void btExit_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            AddItem();
            // The typed text is appended to the list whether or not AddItem found an ID.
            this.lbExisting.Items.Add(this.cboSelection.Text);
        }

        
        private void btRemove_Click(object sender, EventArgs e)
        {
            ArrayList arSQL = new ArrayList();
            if (this.lbExisting.SelectedIndex != -1)
            {
                // The last remaining entry cannot be removed from this form.
                if (this.lbExisting.Items.Count < 2)
                {
                    MessageBox.Show("You cannot remove the only entry.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                else
                {
                    if (this.WindowType == "Genres")
                    {
                        string sGenreID;
                        switch (this.Section)
                        {
                            case "video":
                                // Video genres are resolved by name in the "video" group, while
                                // album and track genres use "music".
                                sGenreID = NMJCommon.GetGenreID(this.Section, this.lbExisting.SelectedItem.ToString(), this.sDBPath);
                                arSQL.Add("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID='" + this.sShowID + "' AND GENRES_ID='" + sGenreID + "'");
                                // The same genre link is also removed from every episode in
                                // dtTracks, but only while the check box is checked and the
                                // episodes were loaded.
                                if (chkAlbumUpdateTracks.Checked && dtTracks != null)
                                {
                                    foreach (DataRow dr in dtTracks.Rows)
                                    {
                                        // This statement is built through NMJCommon.SQL, with @p0
                                        // and @p1 filled from the episode ID and the genre ID.
                                        arSQL.Add(NMJCommon.SQL("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID=@p0 AND GENRES_ID=@p1", dr["EPISODE_ID"], sGenreID));
                                    }
                                }
                                break;
                            case "musicAlbum":
                                sGenreID = NMJCommon.GetGenreID("music", this.lbExisting.SelectedItem.ToString(), this.sDBPath);
                                arSQL.Add("DELETE FROM SONG_GENRES_SONG_ALBUMS WHERE ALBUMS_ID='" + this.sShowID + "' AND GENRES_ID='" + sGenreID + "'");
                                if (chkAlbumUpdateTracks.Checked && dtTracks != null)
                                {
                                    foreach (DataRow dr in dtTracks.Rows)
                                    {
                                        // Removes the genre from each song on the album as well as
                                        // from the album itself.
                                        arSQL.Add("DELETE FROM SONG_GENRES_SONGS WHERE SONGS_ID='" + dr["SONGS_ID"].ToString() + "' AND GENRES_ID='" + sGenreID + "'");
                                    }
                                }
                                break;
                            case "musicTrack":
                                arSQL.Add("DELETE FROM SONG_GENRES_SONGS WHERE SONGS_ID='" + this.sShowID + "' AND GENRES_ID='" + NMJCommon.GetGenreID("music", this.lbExisting.SelectedItem.ToString(), this.sDBPath) + "'");
                                break;
                        }
                    }
                    else
                    {
                        arSQL.Add("DELETE FROM SHOWS_KEYWORDS WHERE SHOWS_ID='" + this.sShowID + "' AND KEYWORDS_ID='" + NMJCommon.GetKeywordID(this.lbExisting.SelectedItem.ToString(), this.sDBPath) + "'");
                    }
                    // Under Genres with an unmatched Section nothing is queued, yet the list item
                    // is still removed and blUpdated is set.
                    if (arSQL.Count > 0)
                    {
                        // All queued statements go to ExecuteSQL in one call: the main row first,
                        // then one per track or episode.
                        NMJCommon.ExecuteSQL(arSQL, this.sDBPath);
                    }
                    this.lbExisting.Items.RemoveAt(this.lbExisting.SelectedIndex);
                    this.blUpdated = true;
                }
            }
            else
            {
                MessageBox.Show("You must select an entry to remove.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AddItem()
        {
            ArrayList arSQL = new ArrayList();
            string sGenreKeywordID = "";
            if (this.WindowType == "Genres")
            {
                if (this.Section == "video")
                {
                    sGenreKeywordID = NMJCommon.GetGenreID("video", this.cboSelection.Text, sDBPath);
                }
                else
                {
                    sGenreKeywordID = NMJCommon.GetGenreID("music", this.cboSelection.Text, this.sDBPath);
                }
            }
            else
            {
                sGenreKeywordID = NMJCommon.GetKeywordID(this.cboSelection.Text, this.sDBPath);
            }
            // An empty ID means the typed name matched no existing genre or keyword, so nothing is
            // written.
            if (sGenreKeywordID != "")
            {
                if (this.WindowType == "Genres")
                {
                    if (this.Section == "video")
                    {
                        arSQL.Add("INSERT INTO SHOWS_GENRES (GENRES_ID, SHOWS_ID) VALUES ('" + sGenreKeywordID + "', '" + this.sShowID + "')");
                        if (chkAlbumUpdateTracks.Checked && dtTracks != null)
                        {
                            foreach (DataRow dr in dtTracks.Rows)
                            {
                                // Episodes are linked with INSERT OR REPLACE, whereas album tracks
                                // below use a plain INSERT.
                                arSQL.Add("INSERT OR REPLACE INTO SHOWS_GENRES (GENRES_ID, SHOWS_ID) VALUES ('" + sGenreKeywordID + "', '" + dr["EPISODE_ID"].ToString() + "')");
                            }
                        }
                    }
                    else
                    {
                        if (this.Section == "musicAlbum")
                        {
                            arSQL.Add("INSERT INTO SONG_GENRES_SONG_ALBUMS (GENRES_ID, ALBUMS_ID) VALUES ('" + sGenreKeywordID + "', '" + this.sShowID + "')");
                            if (chkAlbumUpdateTracks.Checked && dtTracks != null)
                            {
                                foreach (DataRow dr in dtTracks.Rows)
                                {
                                    arSQL.Add("INSERT INTO SONG_GENRES_SONGS (GENRES_ID, SONGS_ID) VALUES ('" + sGenreKeywordID + "', '" + dr["SONGS_ID"].ToString() + "')");
                                }
                            }
                        }
                        else
                        {
                            arSQL.Add("INSERT INTO SONG_GENRES_SONGS (GENRES_ID, SONGS_ID) VALUES ('" + sGenreKeywordID + "', '" + this.sShowID + "')");
                        }
                    }
                }
                else
                {
                    arSQL.Add("INSERT INTO SHOWS_KEYWORDS (KEYWORDS_ID, SHOWS_ID) VALUES ('" + sGenreKeywordID + "', '" + this.sShowID + "')");
                }
                // The batch holds the main row's insert first, then one insert per dtTracks row
                // when propagation applies.
                NMJCommon.ExecuteSQL(arSQL, this.sDBPath);
                this.blUpdated = true;
            }
            else
            {
                MessageBox.Show("An Error occurred adding the new record.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void frmEditGenreKeywords_Resize(object sender, EventArgs e)
        {
            ResizeControls();
        }

        private void ResizeControls()
        {
            // Example: Width 815 gives (815 - 115) / 2 = 350, so both group boxes are 350 wide.
            // Integer division drops any odd pixel, so Width 816 also gives 350.
            int nWidth = (this.Width - 115) / 2;
            this.gbSelection.Width = nWidth;
            this.gbExisting.Width = this.gbSelection.Width;
            // Both buttons sit 6 pixels right of the selection box, and the existing box starts 6
            // pixels past them, so gbSelection.Left and btAdd.Width set the rest of the row.
            this.btAdd.Left = (this.gbSelection.Left + this.gbSelection.Width) + 6;
            this.btRemove.Left = (this.gbSelection.Left + this.gbSelection.Width) + 6;
            this.gbExisting.Left = (this.btAdd.Left + this.btAdd.Width) + 6;
            this.cboSelection.Height = this.gbSelection.Height - 19;
        }

        /// <summary>
        /// Reloads dtTracks on every toggle, whether checked or unchecked. Add and remove test
        /// Checked at click time, so a loaded table is ignored while the box is unchecked.
        /// </summary>
        private void chkAlbumUpdateTracks_CheckedChanged(object sender, EventArgs e)
        {
            if (this.Section == "musicAlbum")
            {
                GetTracks();
            }
            else
            {
                if (this.Section == "video" && EntryType == 2)
                {
                    GetEpisodes();
                }
            }
        }

        private void GetTracks()
        {
            // The song IDs land in dtTracks under SONGS_ID, which the musicAlbum add and remove
            // branches read.
            string sSQL = "SELECT SONGS_ID FROM SONG_ALBUMS_SONGS WHERE ALBUMS_ID='" + this.sShowID + "'";
            dtTracks = NMJCommon.GetTable(sSQL, this.sDBPath);
        }

        private void GetEpisodes()
        {
            // Episodes share dtTracks with album tracks, and the video branches read EPISODE_ID
            // from it.
            string sSQL = "SELECT EPISODE_ID FROM EPISODES WHERE SERIES_ID='" + this.sShowID + "'";
            dtTracks = NMJCommon.GetTable(sSQL, this.sDBPath);
        }
    }
}
