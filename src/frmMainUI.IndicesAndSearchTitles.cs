/*
 * Menu, context-menu and text-box handlers of the main form that act on the SQLite media database
 * whose path is in tbDBPath. They build SQL text and hand it to NMJCommon.ExecuteSQL or
 * NMJCommon.GetTable. Where the in-memory table dtTitles, the cached row drSavedRow or treeView1
 * mirror the data, they are patched in the same step so the screen agrees without a reload. The
 * bulk album-image job runs through the BackgroundWorker bwProgressBar behind a modal frmProgress.
 * bwAudioArtScan reports through that worker as pipe-separated "label|text|percent" strings and
 * checks ProgressCancelled between albums.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        /// <summary>
        /// Creates the tool's index set, then runs ANALYZE so SQLite's query planner has statistics
        /// that cover the new indexes. Every statement uses IF NOT EXISTS, so running it again on a
        /// database that already has them adds nothing.
        /// </summary>
        private void miCreateNMJT2Indices_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only path makes the click do nothing, with no message.
            if (tbDBPath.Text.Trim() != "")
            {
                toolStripStatusLabel1.Text = strings.UpdatingDB + "...";
                // The SQL below runs on the UI thread, so DoEvents is what lets the status label
                // repaint before the form blocks.
                Application.DoEvents();
                // Only names starting with NMJT are found and dropped by
                // miRemoveNMJT2Indices_Click, so the IDX_ and UIDX_ indexes in this list stay
                // after a remove. ANALYZE is kept last so its statistics include every index
                // created before it.
                ArrayList indexStatements = new ArrayList()
                {
                    "CREATE INDEX IF NOT EXISTS IDX_VIDEOS_SCAN_DIRS_ID ON VIDEOS(SCAN_DIRS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONGS_SCAN_DIRS_ID ON SONGS(SCAN_DIRS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_PHOTOS_SCAN_DIRS_ID ON PHOTOS(SCAN_DIRS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SHOWS_CONTENT_TTID ON SHOWS(CONTENT_TTID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SHOWS_TITLE ON SHOWS(TITLE ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SHOWS_SEARCH_TITLE ON SHOWS(SEARCH_TITLE ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SHOWS_YEAR ON SHOWS(YEAR ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SHOWS_RATING ON SHOWS(RATING ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SHOWS_PARENTAL_CONTROL ON SHOWS(PARENTAL_CONTROL ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_VIDEO_SUBTITLES_VIDEOS_ID ON VIDEO_SUBTITLES(VIDEOS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONGS_TITLE ON SONGS(TITLE ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONGS_SEARCH_TITLE ON SONGS(SEARCH_TITLE ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONGS_RATING ON SONGS(RATING ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONGS_RELEASE_DATE ON SONGS(RELEASE_DATE ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_ALBUMS_TITLE ON SONG_ALBUMS(TITLE ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_ALBUMS_SEARCH_TITLE ON SONG_ALBUMS(SEARCH_TITLE ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_ALBUMS_RELEASE_DATE ON SONG_ALBUMS(RELEASE_DATE ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_ALBUM_SONGS_ALBUMS_ID ON SONG_ALBUMS_SONGS(ALBUMS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_ALBUM_SONGS_SONGS_ID ON SONG_ALBUMS_SONGS(SONGS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_GENRES_SONGS_GENRES_ID ON SONG_GENRES_SONGS(GENRES_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_GENRES_SONGS_SONGS_ID ON SONG_GENRES_SONGS(SONGS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_GENRES_SONG_ALBUMS_ALBUMS_ID ON SONG_GENRES_SONG_ALBUMS(ALBUMS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_GENRES_SONG_ALBUMS_GENRES_ID ON SONG_GENRES_SONG_ALBUMS(GENRES_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_GROUPS_SONG_ALBUMS_GROUPS_ID ON SONG_GROUPS_SONG_ALBUMS(GROUPS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_GROUPS_SONG_ALBUMS_ALBUMS_ID ON SONG_GROUPS_SONG_ALBUMS(ALBUMS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_PERSONS_SONGS_PERSONS_ID ON SONG_PERSONS_SONGS(PERSONS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_PERSONS_SONGS_SONGS_ID ON SONG_PERSONS_SONGS(SONGS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_PERSONS_SONG_ALBUMS_PERSONS_ID ON SONG_PERSONS_SONG_ALBUMS(PERSONS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_SONG_PERSONS_SONG_ALBUMS_ALBUMS_ID ON SONG_PERSONS_SONG_ALBUMS(ALBUMS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_PHOTOS_TITLE ON PHOTOS(TITLE ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_PHOTOS_SEARCH_TITLE ON PHOTOS(SEARCH_TITLE ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_PHOTO_DATE_CAPTURE_TIME ON PHOTO_DATE(CAPTURE_TIME ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_PHOTO_ALBUMS_PHOTOS_PHOTO_ALBUMS_ID ON PHOTO_ALBUMS_PHOTOS(PHOTO_ALBUMS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS IDX_PHOTO_ALBUMS_PHOTOS_PHOTOS_ID ON PHOTO_ALBUMS_PHOTOS(PHOTOS_ID ASC)",
                    "CREATE UNIQUE INDEX IF NOT EXISTS UIDX_SHOWS_GENRES_GENRES_ID ON SHOWS_GENRES(SHOWS_ID ASC, GENRES_ID ASC)",
                    "CREATE UNIQUE INDEX IF NOT EXISTS UIDX_SHOWS_PERSONS_PERSONS_ID ON SHOWS_PERSONS(PERSONS_ID ASC, SHOWS_ID ASC, PERSON_TYPE ASC)",
                    "CREATE UNIQUE INDEX IF NOT EXISTS UIDX_EPISODES_ID ON EPISODES(EPISODE_ID ASC, SERIES_ID ASC, SEASON_ID ASC)",
                    "CREATE UNIQUE INDEX IF NOT EXISTS UIDX_SONGS_PATH ON SONGS(PATH ASC)",
                    "CREATE UNIQUE INDEX IF NOT EXISTS UIDX_PHOTOS_PATH ON PHOTOS(PATH ASC)",
                    "CREATE INDEX IF NOT EXISTS NMJT_SONG_ALBUMS_SONGS ON SONG_ALBUMS_SONGS(SONGS_ID ASC, ALBUMS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS NMJT_SHOWS_VIDEOS ON SHOWS_VIDEOS(SHOWS_ID ASC, VIDEOS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS NMJT_SHOWS_PERSONS ON SHOWS_PERSONS(SHOWS_ID ASC, PERSONS_ID ASC)",
                    "CREATE INDEX IF NOT EXISTS NMJT_SHOWS_KEYWORDS ON SHOWS_KEYWORDS(SHOWS_ID ASC, KEYWORDS_ID ASC)",
                    "ANALYZE"
                };
                NMJCommon.ExecuteSQL(indexStatements, tbDBPath.Text);
                // The two menu items are flipped so only the opposite action is offered next.
                miCreateNMJT2Indices.Enabled = false;
                miRemoveNMJT2Indices.Enabled = true;
                toolStripStatusLabel1.Text = strings.ProcessComplete + "...";
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Removes the indexes whose names begin with NMJT by reading their names from
        /// sqlite_master and dropping each one.
        /// </summary>
        private void miRemoveNMJT2Indices_Click(object sender, EventArgs e)
        {
            if (tbDBPath.Text.Trim() != "")
            {
                toolStripStatusLabel1.Text = strings.UpdatingDB + "...";
                Application.DoEvents();
                ArrayList dropStatements = new ArrayList();
                // SQLite's LIKE ignores ASCII case by default, so names such as nmjt_x also match.
                // Indexes with other prefixes are not selected.
                DataTable indexTable = NMJCommon.GetTable("SELECT name FROM sqlite_master WHERE type='index' AND name LIKE 'NMJT%'", tbDBPath.Text);
                if (indexTable != null)
                {
                    foreach (DataRow indexRow in indexTable.Rows)
                    {
                        // The name is quoted as an SQLite identifier, with each embedded double
                        // quote doubled. For example, a"b becomes "a""b".
                        dropStatements.Add("DROP INDEX \"" + indexRow["name"].ToString().Replace("\"", "\"\"") + "\"");
                    }
                    // When nothing matched, no SQL is sent, but the menus below still flip.
                    if (dropStatements.Count > 0)
                    {
                        NMJCommon.ExecuteSQL(dropStatements, tbDBPath.Text);
                    }
                    // When GetTable gives null, the menus keep their state, yet the status still
                    // reports completion.
                    miCreateNMJT2Indices.Enabled = true;
                    miRemoveNMJT2Indices.Enabled = false;
                }
                toolStripStatusLabel1.Text = strings.ProcessComplete + "...";
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Starts the bulk fill of missing album images. The RunType "BULKAUDIOIMAGES" in
        /// AddBackWorkParams is what the work handler receives as its argument.
        /// </summary>
        private void miFillInMissingAudioImages_Click(object sender, EventArgs e)
        {
            // The language chosen in the toolbar combo is copied into QueryLanguage before the
            // worker starts.
            QueryLanguage = tscboLanguage.Text;
            frmMainUI.AddBackWorkParams workParams = new frmMainUI.AddBackWorkParams();
            workParams.RunType = "BULKAUDIOIMAGES";
            frmThreadProgress = new frmProgress();
            // A new worker is built on each click, and the three handlers are attached to that
            // instance only.
            bwProgressBar = new BackgroundWorker();
            bwProgressBar.WorkerReportsProgress = true;
            bwProgressBar.DoWork += new DoWorkEventHandler(bwProgressBar_DoWork);
            bwProgressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwProgressBar_RunWorkerCompleted);
            bwProgressBar.ProgressChanged += new ProgressChangedEventHandler(bwProgressBar_ProgressChanged);
            // The worker is started before ShowDialog because ShowDialog blocks until the progress
            // form closes. Meanwhile the dialog's message loop keeps delivering ProgressChanged
            // events to it.
            bwProgressBar.RunWorkerAsync(workParams);
            frmThreadProgress.Text = strings.ScanForMissingImages;
            frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
            frmThreadProgress.ShowCancel = true;
            frmThreadProgress.ShowDialog();
        }

        /// <summary>
        /// Finds albums whose poster or thumbnail is blank or null. For each, it looks for an image
        /// next to a track and otherwise takes one embedded in the album's tracks, saving whatever
        /// it finds with SaveAlbumArt.
        /// </summary>
        private void bwAudioArtScan()
        {
            // The third field of each progress string is a percentage or -1. The middle field is
            // the text shown.
            bwProgressBar.ReportProgress(0, strings.Selecting + ":|" + strings.ProcessingBlankEntries + "|0");
            // The subquery takes the lowest SONGS_ID per album, so one track's PATH stands for its
            // album's folder. The join on SONG_ALBUM_POSTERS is an inner one, so albums without a
            // poster row are never returned.
            string query = "SELECT SONG_ALBUMS.ID, SONG_ALBUMS.TITLE, SONGS.PATH, SONG_ALBUM_POSTERS.POSTER, SONG_ALBUM_POSTERS.THUMBNAIL FROM SONG_ALBUMS, SONG_ALBUMS_SONGS, SONGS, SONG_ALBUM_POSTERS WHERE SONG_ALBUMS_SONGS.SONGS_ID IN (SELECT min(SONG_ALBUMS_SONGS.SONGS_ID) FROM SONG_ALBUMS_SONGS GROUP BY SONG_ALBUMS_SONGS.ALBUMS_ID) AND SONGS.ID = SONG_ALBUMS_SONGS.SONGS_ID AND SONG_ALBUMS.ID = SONG_ALBUMS_SONGS.ALBUMS_ID AND SONG_ALBUM_POSTERS.ID=SONG_ALBUMS_SONGS.ALBUMS_ID AND (POSTER='' OR THUMBNAIL='' OR POSTER IS NULL OR THUMBNAIL IS NULL)";
            DataTable albums = NMJCommon.GetTable(query, tbDBPath.Text);
            int processed = 0;
            Image albumImage;
            string[] windowsPath;
            string folder;
            foreach (DataRow album in albums.Rows)
            {
                bwProgressBar.ReportProgress(25, strings.Processing + "|" + NMJCommon.MakeUnsafe(album["TITLE"].ToString()) + "...|-1");
                // After a cancel, the remaining rows are still walked but skipped, and the
                // completion box is still shown.
                if (!ProgressCancelled)
                {
                    albumImage = null;
                    windowsPath = NMJCommon.PCHToWindowsPath(album["PATH"].ToString(), tbDBPath.Text);
                    // Element 3 of the mapped path is the Windows file path of the track. It is
                    // empty when the device path could not be mapped.
                    if (windowsPath[3] != "")
                    {
                        // The folder is everything before the last backslash. For example,
                        // D:\Music\Album\01.mp3 gives D:\Music\Album.
                        folder = windowsPath[3].Substring(0, windowsPath[3].LastIndexOf("\\"));
                        if (Directory.Exists(folder))
                        {
                            bwProgressBar.ReportProgress(50, strings.GettingImages + "|" + NMJCommon.MakeUnsafe(album["TITLE"].ToString()) + "...|-1");
                            // Files are tried in this order: "<album title>.jpg", cover.jpg,
                            // front.jpg, then folder.jpg. The first one found is loaded and the
                            // rest are ignored.
                            if (File.Exists(folder + "\\" + album["TITLE"].ToString() + ".jpg"))
                            {
                                albumImage = NMJCommon.ImageFromFile(folder + "\\" + album["TITLE"].ToString() + ".jpg", false);
                            }
                            else if (File.Exists(folder + "\\cover.jpg"))
                            {
                                albumImage = NMJCommon.ImageFromFile(folder + "\\cover.jpg", false);
                            }
                            else if (File.Exists(folder + "\\front.jpg"))
                            {
                                albumImage = NMJCommon.ImageFromFile(folder + "\\front.jpg", false);
                            }
                            else if (File.Exists(folder + "\\folder.jpg"))
                            {
                                albumImage = NMJCommon.ImageFromFile(folder + "\\folder.jpg", false);
                            }
                            // Reached when no file matched or loading gave null. This
                            // embedded-image lookup is given sDBPath as its database.
                            if (albumImage == null)
                            {
                                albumImage = NMJCommon.GetFirstAlbumEmbeddedImage(album["ID"].ToString(), sDBPath);
                            }
                            // Albums where no image turns up are left unchanged and are not
                            // counted as failures.
                            if (albumImage != null)
                            {
                                bwProgressBar.ReportProgress(80, strings.UpdatingImage + "|" + NMJCommon.MakeUnsafe(album["TITLE"].ToString()) + "...|-1");
                                SaveAlbumArt(album["ID"].ToString(), null, album["TITLE"].ToString(), albumImage);
                            }
                        }
                    }
                    // The percentage is taken before processed is incremented, and multiplied
                    // before dividing so integer division does not truncate it to zero. With 4
                    // albums the reports read 0, 25, 50 and 75.
                    bwProgressBar.ReportProgress(100, strings.ImageUpdateComplete + ":|" + album["TITLE"].ToString() + "...|" + (100 * processed / albums.Rows.Count).ToString());
                    processed++;
                }
            }
            MessageBox.Show(strings.UpdateComplete);
        }

        /// <summary>
        /// Opens the external tag editor on the folder of the selected album. The folder is found
        /// from the album node's first child track.
        /// </summary>
        private void cmiEditAlbumTags_Click(object sender, EventArgs e)
        {
            if (mitbTagApplication.Text != "" && File.Exists(mitbTagApplication.Text))
            {
                string albumFolder = "";
                // The album node's first child is named with a song ID. Column 3 of the matching
                // dtTitles row is the track's device path.
                DataRow[] trackRows = dtTitles.Select("ID='" + treeView1.SelectedNode.Nodes[0].Name.ToString() + "'");
                if (trackRows.Length > 0)
                {
                    string[] windowsPath = NMJCommon.PCHToWindowsPath(trackRows[0][3].ToString(), tbDBPath.Text);
                    // A backslash must be present, otherwise the Substring below would have no
                    // folder part to cut.
                    if (windowsPath[3] != "" && windowsPath[3].Contains("\\"))
                    {
                        albumFolder = windowsPath[3].Substring(0, windowsPath[3].LastIndexOf("\\"));
                        if (Directory.Exists(albumFolder))
                        {
                            // The folder is quoted so a path containing spaces reaches the tag
                            // application as one argument.
                            Process.Start(mitbTagApplication.Text, "\"" + albumFolder + "\"");
                        }
                    }
                }
            }
            else
            {
                // Shown only when the tag application path is blank or its file is missing. An
                // unmatched track or missing folder just does nothing.
                MessageBox.Show(strings.NoTagAppPath, strings.Error);
            }
        }

        /// <summary>
        /// Writes the .nfo for the movie cached in drSavedRow and then copies its images with
        /// CopyImgNfo. The completion box appears even when no row is cached.
        /// </summary>
        private void cmiExportMovieNfo_Click(object sender, EventArgs e)
        {
            if (drSavedRow != null)
            {
                NMJCommon.BuildNfoXML(drSavedRow, "movie", tbDBPath.Text, true);
                CopyImgNfo(drSavedRow["ID"].ToString(), drSavedRow["PATH"].ToString(), false);
            }
            MessageBox.Show(strings.NFOProcessed, strings.ProcessComplete, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void miBulkExportnfoFiles_Click(object sender, EventArgs e)
        {
            BackWorkCreateNFO();
        }

        /// <summary>
        /// Rebuilds an album's child nodes from dtTitles, sorted by TRACK_POSITION. Old children
        /// are cleared first, so any selection or state held on them is lost.
        /// </summary>
        private void ReorderTrackNodes(TreeNode AlbumNode)
        {
            TreeNode trackNode;
            DataRow[] trackRows = dtTitles.Select("ALBUMS_ID='" + AlbumNode.Name + "'", "TRACK_POSITION");
            AlbumNode.Nodes.Clear();
            foreach (DataRow trackRow in trackRows)
            {
                // Column 0, the song ID, becomes the node key that other handlers look up. Column
                // 1, the title, is shown after MakeUnsafe, and image 5 is the track icon.
                trackNode = AlbumNode.Nodes.Add(trackRow[0].ToString(), NMJCommon.MakeUnsafe(trackRow[1].ToString()), 5, 5);
                trackNode.ContextMenuStrip = cmiTrack;
                // In the column order of the song query in cmiMoveToNewAlbum_Click, column 12 is
                // PLAY_COUNT. A nonzero value draws the track in grey.
                if (Convert.ToInt32(trackRow[12]) == 0)
                {
                    trackNode.ForeColor = Control.DefaultForeColor;
                }
                else
                {
                    trackNode.ForeColor = Color.Gray;
                }
            }
        }

        /// <summary>
        /// Opens the free-form SQL dialog on the current database, or shows an error when no path
        /// is set.
        /// </summary>
        private void miExecuteSQL_Click(object sender, EventArgs e)
        {
            frmSQLQuery queryForm = new frmSQLQuery();
            if (tbDBPath.Text != "")
            {
                queryForm.DBPath = tbDBPath.Text;
                queryForm.ShowDialog();
            }
            else
            {
                MessageBox.Show(strings.NoDBSelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            // Disposed in both branches, because a form shown with ShowDialog is not disposed when
            // it closes.
            queryForm.Dispose();
        }

        /// <summary>
        /// Clears the image reference for whichever picture box the shared context menu was opened
        /// on. The menu's SourceControl identifies that box.
        /// </summary>
        private void cmiRemoveImageReference_Click(object sender, EventArgs e)
        {
            ToolStripItem menuItem = sender as ToolStripItem;
            if (menuItem != null && treeView1.SelectedNode != null)
            {
                ContextMenuStrip menu = menuItem.Owner as ContextMenuStrip;
                if (menu != null)
                {
                    Control sourceControl = menu.SourceControl;
                    switch (sourceControl.Name)
                    {
                        case "pbPoster":
                            // An empty tooltip on the box is taken to mean no image is referenced,
                            // so nothing is cleared.
                            if (toolTip1.GetToolTip(pbPoster) != "")
                            {
                                ClearVideoImage("POSTER");
                            }
                            break;
                        case "pbWallpaper":
                            if (toolTip1.GetToolTip(pbWallpaper) != "")
                            {
                                ClearVideoImage("WALLPAPER");
                            }
                            break;
                        case "pbThumbnail":
                            if (toolTip1.GetToolTip(pbThumbnail) != "")
                            {
                                ClearVideoImage("THUMBNAIL");
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes SCAN_DIRS_ID for every video from its path. Matching rows in dtTitles get the
        /// same value, so the displayed data agrees with the database.
        /// </summary>
        private void miRebuildSCANDIRSIDs_Click(object sender, EventArgs e)
        {
            ArrayList updateStatements = new ArrayList();
            DataTable videos = NMJCommon.GetTable("SELECT * FROM VIDEOS", tbDBPath.Text);
            string[] windowsPath;
            DataRow[] titleRows;
            foreach (DataRow video in videos.Rows)
            {
                windowsPath = NMJCommon.PCHToWindowsPath(video["PATH"].ToString(), tbDBPath.Text);
                // Element 0 is the scan-directory ID, and "-1" marks a path that maps to no scan
                // directory. Those videos, like unmappable ones, are left as they are.
                if (windowsPath[3] != "" && windowsPath[0] != "-1")
                {
                    // dtTitles rows carry the video ID in the column ID1.
                    titleRows = dtTitles.Select("ID1='" + video["ID"].ToString() + "'");
                    foreach (DataRow titleRow in titleRows)
                    {
                        titleRow["SCAN_DIRS_ID"] = windowsPath[0];
                    }
                    // Single quotes are doubled for the SQL literal. For example, O'Brien becomes
                    // O''Brien.
                    updateStatements.Add("UPDATE VIDEOS SET SCAN_DIRS_ID='" + windowsPath[0].Replace("'", "''") + "' WHERE ID='" + video["ID"].ToString().Replace("'", "''") + "'");
                }
            }
            // All updates are collected first and sent as one list. When none were produced,
            // nothing is sent.
            if (updateStatements.Count > 0)
            {
                NMJCommon.ExecuteSQL(updateStatements, tbDBPath.Text);
            }
            MessageBox.Show(strings.ProcessComplete);
        }

        /// <summary>
        /// A show's search title is committed when the box loses focus or on Enter, and only while
        /// a top-level node is selected. Pressing Enter and then leaving the box writes the same
        /// value twice.
        /// </summary>
        private void tbShowSearchTitle_Leave(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 0)
            {
                // Column 15 of the cached row supplies the title type passed to IndexTitle.
                UpdateSearchTitle(tbShowSearchTitle.Text, treeView1.SelectedNode.Name, drSavedRow[15].ToString());
            }
        }

        private void tbShowSearchTitle_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 0)
            {
                UpdateSearchTitle(tbShowSearchTitle.Text, treeView1.SelectedNode.Name, drSavedRow[15].ToString());
            }
        }

        /// <summary>
        /// Applies a new search title in three places: IndexTitle on the database, column 2 of the
        /// cached drSavedRow in MakeSafe form, and SHOWS.SEARCH_TITLE. The show ID is escaped by
        /// doubling quotes, while the title goes through MakeSafe.
        /// </summary>
        private void UpdateSearchTitle(string NewTitle, string TitleShowID, string TitleType)
        {
            if (treeView1.SelectedNode != null)
            {
                NMJCommon.IndexTitle(TitleShowID, NewTitle, TitleType, tbDBPath.Text);
                drSavedRow[2] = NMJCommon.MakeSafe(NewTitle);
                NMJCommon.ExecuteSQL("UPDATE SHOWS SET SEARCH_TITLE='" + NMJCommon.MakeSafe(NewTitle) + "' WHERE ID='" + TitleShowID.Replace("'", "''") + "'", tbDBPath.Text);
            }
        }

        private void tbSeriesSearchText_Leave(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 0)
            {
                // Series search titles always pass the fixed type "2" instead of reading it from
                // the cached row.
                UpdateSearchTitle(tbSeriesSearchText.Text, treeView1.SelectedNode.Name, "2");
            }
        }

        private void tbSeriesSearchText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && treeView1.SelectedNode != null && treeView1.SelectedNode.Level == 0)
            {
                UpdateSearchTitle(tbSeriesSearchText.Text, treeView1.SelectedNode.Name, "2");
            }
        }

        /// <summary>
        /// Scans one folder picked by the user for the media kind of the current tab. Tab 3 has no
        /// scan here, and indexes not listed in the switch do nothing.
        /// </summary>
        private void miScanSpecificFolder_Click(object sender, EventArgs e)
        {
            ProgressCancelled = false;
            if (tabControl1.SelectedIndex != 3)
            {
                string currentFolder = GetCurrentFolder();
                if (currentFolder.Trim() != "")
                {
                    // The dialog opens at the folder of the current item when there is one.
                    folderBrowserDialog1.SelectedPath = currentFolder;
                }
                DialogResult result = folderBrowserDialog1.ShowDialog();
                string selectedPath = folderBrowserDialog1.SelectedPath;
                if (selectedPath.Trim() != "" && result == DialogResult.OK)
                {
                    string[] pchPath = NMJCommon.WindowsToPCHPath(selectedPath, tbDBPath.Text);
                    // Folders that map to no device path ("-1") are refused with an error instead
                    // of being scanned.
                    if (pchPath[0] != "-1")
                    {
                        switch (tabControl1.SelectedIndex)
                        {
                            // Tabs 0 and 1 start the same kind of scan. Tab 4 sets the third flag,
                            // the same one the photo toolbar button sets.
                            case 0:
                                MediaScan(true, false, false, selectedPath);
                                break;
                            case 1:
                                MediaScan(true, false, false, selectedPath);
                                break;
                            case 2:
                                MediaScan(false, true, false, selectedPath);
                                break;
                            case 4:
                                MediaScan(false, false, true, selectedPath);
                                break;
                        }
                    }
                    else
                    {
                        MessageBox.Show(strings.InvalidMediaFilePath, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
        }

        /// <summary>
        /// Joins width and height into a "WxH" resolution, for example 1920 and 1080 give
        /// "1920x1080". It waits until both are non-blank and does not check that they are numbers.
        /// The same code on both boxes means either may be edited last.
        /// </summary>
        private void tbMediaWidth_Leave(object sender, EventArgs e)
        {
            if (tbMediaWidth.Text.Trim() != "" && tbMediaHeight.Text.Trim() != "")
            {
                tbMediaResolution.Text = tbMediaWidth.Text.Trim() + "x" + tbMediaHeight.Text.Trim();
            }
        }

        private void tbMediaHeight_Leave(object sender, EventArgs e)
        {
            if (tbMediaWidth.Text.Trim() != "" && tbMediaHeight.Text.Trim() != "")
            {
                tbMediaResolution.Text = tbMediaWidth.Text.Trim() + "x" + tbMediaHeight.Text.Trim();
            }
        }

        /// <summary>
        /// Same joining for the episode fields: both must be non-blank.
        /// </summary>
        private void tbEpHeight_Leave(object sender, EventArgs e)
        {
            if (tbEpWidth.Text.Trim() != "" && tbEpHeight.Text.Trim() != "")
            {
                tbEpResolution.Text = tbEpWidth.Text.Trim() + "x" + tbEpHeight.Text.Trim();
            }
        }

        private void tbEpWidth_Leave(object sender, EventArgs e)
        {
            if (tbEpWidth.Text.Trim() != "" && tbEpHeight.Text.Trim() != "")
            {
                tbEpResolution.Text = tbEpWidth.Text.Trim() + "x" + tbEpHeight.Text.Trim();
            }
        }

        /// <summary>
        /// SetHeader runs on Enter or on leaving the combo, so a typed value takes effect either
        /// way.
        /// </summary>
        private void cboPCH_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                SetHeader();
            }
        }

        private void cboPCH_Leave(object sender, EventArgs e)
        {
            SetHeader();
        }

        /// <summary>
        /// Moves the selected track into a new album of its own. It deletes the track from the
        /// database and dtTitles, creates an album from its file, then rebuilds the tree entries
        /// from a fresh query.
        /// </summary>
        private void cmiMoveToNewAlbum_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Name.Trim() != "")
            {
                DataRow[] trackRows = dtTitles.Select("ID='" + treeView1.SelectedNode.Name + "'");
                string[] windowsPath = NMJCommon.PCHToWindowsPath(trackRows[0][3].ToString(), tbDBPath.Text);
                if (File.Exists(windowsPath[3]))
                {
                    ArrayList mediaInfo = NMJCommon.GetAudioMediaInfo(windowsPath[3]);
                    // Media info must be readable before anything is deleted. Otherwise the track
                    // is left untouched.
                    if (mediaInfo.Count > 0)
                    {
                        string query = "";
                        ArrayList deleteStatements = new ArrayList();
                        string newAlbumId = "";
                        ArrayList files = new ArrayList();
                        files.Add(windowsPath[3]);
                        // The parent node's name is the current album ID, which DeleteTrack needs
                        // alongside the song ID.
                        DeleteTrack(deleteStatements, treeView1.SelectedNode.Name, treeView1.SelectedNode.Parent.Name, tbDBPath.Text);
                        if (deleteStatements.Count > 0)
                        {
                            NMJCommon.ExecuteSQL(deleteStatements, tbDBPath.Text);
                        }
                        dtTitles.Rows.Remove(trackRows[0]);
                        // A blank ID from AddNewAlbum leaves the track deleted with no new album
                        // shown.
                        newAlbumId = AddNewAlbum(files);
                        if (newAlbumId.Trim() != "")
                        {
                            // TRACK_POSITION is cast to INTEGER so it sorts numerically. The
                            // explicit column order must match dtTitles, because the first row is
                            // imported into that table below.
                            query = "SELECT SONGS.ID, SONGS.TITLE, SONGS.SEARCH_TITLE, SONGS.PATH, SONGS.SCAN_DIRS_ID, SONGS.FOLDERS_ID, SONGS.RUNTIME, SONGS.FORMAT, SONGS.LYRIC, SONGS.RATING, SONGS.HASH, SONGS.SIZE, SONGS.PLAY_COUNT, SONGS.BIT_RATE, CAST(SONGS.TRACK_POSITION AS INTEGER) AS TRACK_POSITION, SONGS.RELEASE_DATE, SONGS.CREATE_TIME, SONGS.UPDATE_STATE, SONGS.FILE_STATUS, SONGS.CUSTOM1, SONGS.CUSTOM2, SONGS.CUSTOM3, SONGS.CUSTOM4, SONGS.CUSTOM5, ";
                            query += "SONG_ALBUMS_SONGS.*, SONG_ALBUMS.*, SONG_PERSONS_SONGS.*, SONG_PERSONS.* FROM SONGS ";
                            query += "INNER JOIN SONG_ALBUMS_SONGS ON SONGS.ID = SONG_ALBUMS_SONGS.SONGS_ID ";
                            query += "INNER JOIN SONG_ALBUMS ON SONG_ALBUMS.ID = SONG_ALBUMS_SONGS.ALBUMS_ID ";
                            query += "INNER JOIN SONG_PERSONS_SONGS ON SONGS.ID = SONG_PERSONS_SONGS.SONGS_ID ";
                            query += "INNER JOIN SONG_PERSONS ON SONG_PERSONS_SONGS.PERSONS_ID = SONG_PERSONS.ID ";
                            query = query + " WHERE SONG_ALBUMS_SONGS.ALBUMS_ID='" + newAlbumId.Replace("'", "''") + "' ";
                            DataTable newAlbumTracks = NMJCommon.GetTable(query, tbDBPath.Text);
                            if (newAlbumTracks.Rows.Count > 0)
                            {
                                dtTitles.ImportRow(newAlbumTracks.Rows[0]);
                                // Column 34 of the joined row supplies the album node's text. The
                                // new node goes right after the old album, and Parent.Index is
                                // read here before the selected node is removed.
                                TreeNode albumNode = treeView1.Nodes.Insert(treeView1.SelectedNode.Parent.Index + 1, NMJCommon.MakeUnsafe(newAlbumTracks.Rows[0][34].ToString()));
                                albumNode.ImageIndex = 4;
                                albumNode.SelectedImageIndex = 4;
                                albumNode.Name = newAlbumId;
                                albumNode.ContextMenuStrip = cmAlbum;
                                // A clone keeps the node's Name, the song ID, so ExpandNode can
                                // find the track under the new album. The original node is then
                                // removed, and the old album node stays even when left empty.
                                TreeNode trackNode = (TreeNode)treeView1.SelectedNode.Clone();
                                albumNode.Nodes.Add(trackNode);
                                treeView1.SelectedNode.Remove();
                                ExpandNode(trackNode.Name, 1, true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Scans photos with no folder limit and clears any earlier cancel first.
        /// </summary>
        private void tsbPhotoScan_Click(object sender, EventArgs e)
        {
            ProgressCancelled = false;
            MediaScan(false, false, true, "");
        }

        /// <summary>
        /// Allows moving rows only in internal playlists, and scrolls the grid while a drag nears
        /// its top or bottom edge.
        /// </summary>
        private void dgPlaylist_DragOver(object sender, DragEventArgs e)
        {
            if (tbPlaylistType.Text == "Internal")
            {
                // Converting the grid's own Location from client to screen coordinates and
                // subtracting Location.Y leaves the screen Y of the grid's client top. The drag
                // event's e.Y is in screen coordinates too.
                Point screenPoint = dgPlaylist.PointToScreen(new Point(dgPlaylist.Location.X, dgPlaylist.Location.Y));
                int top = screenPoint.Y - dgPlaylist.Location.Y;
                int bottom = dgPlaylist.Height + top;
                top += dgPlaylist.ColumnHeadersHeight;
                e.Effect = DragDropEffects.Move;
                // Within one row height below the headers it scrolls up one row. For example, with
                // the top at screen 300, a 25-pixel header and 22-pixel rows, it scrolls while e.Y
                // ≤ 347, as long as the first row is not already shown.
                if (e.Y <= top + dgPlaylist.Rows[0].Height && dgPlaylist.FirstDisplayedScrollingRowIndex > 0)
                {
                    dgPlaylist.FirstDisplayedScrollingRowIndex -= 1;
                }
                // Within one row height of the bottom edge it scrolls down one row, stopping once
                // the last row is the first one displayed.
                if (e.Y >= bottom - dgPlaylist.Rows[0].Height && dgPlaylist.FirstDisplayedScrollingRowIndex < dgPlaylist.Rows.Count - 1)
                {
                    dgPlaylist.FirstDisplayedScrollingRowIndex += 1;
                }
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }
    }
}
