/*
 * Reacts to a selection in the main tree. It decides whether the selection change may go ahead,
 * lays out the panels and picture boxes for the active tab, and fills the detail controls.
 * treeView1_AfterSelect first asks CheckRecordsChanged about the previously selected node and can
 * send the selection back to it. It then sets up the tab-specific layout and calls
 * PopulateShowDetails, which finds the matching row in dtTitles, keeps it in drSavedRow and copies
 * its columns into the controls. ndPrevNode, blNodeMoving and blSave are shared between these
 * steps. GetPlaylistFileLines extracts entry lines from M3U and PLS playlist files, and a
 * drag-drop handler passes a dropped image to AddThumbnail.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        /// <summary>
        /// Assigning treeView1.SelectedNode from code raises this event again, so blNodeMoving
        /// serves as a re-entry flag. While it is true, a nested call only puts the selection back
        /// on ndPrevNode and does nothing else.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Lets pending window messages run before the selection is processed.
            Application.DoEvents();
            try
            {
                // No node, or a tab switch in progress (blProcessingTab), means the event is
                // ignored and no layout or data changes are made.
                if (treeView1.SelectedNode == null || blProcessingTab) { return; }
                // The unsaved-changes check runs only if a previous node with non-empty text
                // exists, no move is already under way and blSave is set. The first selection
                // after load therefore skips the check, because ndPrevNode is still null.
                if (ndPrevNode != null && ndPrevNode.Text != "" && !blNodeMoving && blSave)
                {
                    // A false result from CheckRecordsChanged means the user chose to stay on the
                    // previous node, so the new selection is reverted.
                    bool r = CheckRecordsChanged();

                    if (r == false)
                    {//cancel change of node
                        // The flag is raised before reselecting ndPrevNode. The nested AfterSelect
                        // then takes the cancel branch below instead of running the whole layout
                        // and populate path for the old node, and the flag is cleared once it
                        // returns.
                        blNodeMoving = true;
                        treeView1.SelectedNode = ndPrevNode;
                        blNodeMoving = false;
                        return;
                    }
                }

                // Only a nested call made while another call holds blNodeMoving reaches this. It
                // keeps the selection pinned to the node that was shown last.
                if (blNodeMoving) { //cancel change of node
                    if (ndPrevNode != null) {treeView1.SelectedNode = ndPrevNode;}
            } else {
                if (blNodeMoving == false && treeView1.SelectedNode != null) {
                    // Held true for the whole layout and populate work. Any AfterSelect raised
                    // while this work runs is turned back to ndPrevNode rather than starting a
                    // second pass.
                    blNodeMoving = true;
                    EnableAll(true);
                    EnableRemote();
                    // The tab index picks the layout: 0 videos, 1 TV shows, 2 music albums, 3
                    // playlists, 4 photo albums. Any other index hides the artwork boxes.
                    switch (tabControl1.SelectedIndex)
                    {
                        case 0://videos
                            // Moving a file up or down applies only to a level-1 file node that
                            // has at least one sibling. The first child can't move up and the last
                            // child can't move down. With three files under a title, selecting the
                            // middle one enables both items and selecting the first enables only
                            // Down.
                            if (treeView1.SelectedNode.Level == 1 && treeView1.SelectedNode.Parent.Nodes.Count > 1)
                            {
                                if (treeView1.SelectedNode.Parent.Nodes[0] != treeView1.SelectedNode)
                                {
                                    miMoveMovieFileUp.Enabled = true;
                                }
                                else
                                {
                                    miMoveMovieFileUp.Enabled = false;
                                }
                                if (treeView1.SelectedNode.Parent.Nodes[treeView1.SelectedNode.Parent.Nodes.Count - 1] != treeView1.SelectedNode)
                                {
                                    miMoveMovieFileDown.Enabled = true;
                                }
                                else
                                {
                                    miMoveMovieFileDown.Enabled = false;
                                }
                            }
                            else
                            {
                                miMoveMovieFileUp.Enabled = false;
                                miMoveMovieFileDown.Enabled = false;
                            }
                            {
                                pbWallpaper.Visible = true;
                                pbThumbnail.Visible = true;
                                pbPoster.Visible = true;
                                pbAlbumPoster.Visible = false;
                                pbAlbumThumbnail.Visible = false;
                                pbPhoto.Visible = false;
                            }
                            // A level-0 title node shows the title panel. A child file node shows
                            // the file details panel but loads its artwork by the parent title's
                            // Name, because images are keyed per title.
                            if (treeView1.SelectedNode.Level == 0)
                            {
                                panelVideoTitle.Enabled = true;
                                panelVideoDetails.Enabled = false;
                                panelVideoDetails.Hide();
                                panelVideoTitle.Show();
                                panelVideoTitle.BringToFront();
                                PopulateShowDetails();
                                DisplayVideoImages(treeView1.SelectedNode.Name);
                                btSelectImages.Enabled = true;
                            }
                            else
                            {
                                panelVideoTitle.Enabled = false;
                                panelVideoDetails.Enabled = true;
                                panelVideoTitle.Hide();
                                panelVideoDetails.Show();
                                panelVideoDetails.BringToFront();
                                PopulateShowDetails();
                                if (treeView1.SelectedNode.Level > 0)
                                {
                                    DisplayVideoImages(treeView1.SelectedNode.Parent.Name);
                                }
                                btSelectImages.Enabled = true;
                            }
                            break;
                        // TV shows use the same three artwork boxes as videos.
                        case 1: //tv shows
                            {
                                pbWallpaper.Visible = true;
                                pbThumbnail.Visible = true;
                                pbPoster.Visible = true;
                                pbAlbumPoster.Visible = false;
                                pbAlbumThumbnail.Visible = false;
                                pbPhoto.Visible = false;
                            }
                            // Level 0 and level 1 share panelSeries. The season number controls
                            // appear only on level 1, and level 2 switches to the episode panel.
                            // Each level loads images by its own node Name.
                            if (treeView1.SelectedNode.Level == 0)
                            {
                                panelSeries.BringToFront();
                                PopulateShowDetails();
                                DisplayVideoImages(treeView1.SelectedNode.Name);

                                nudSeasonNo.Visible = false;
                                lblSeasonNo.Visible = false;
                                btSelectImages.Enabled = true;
                            }
                            else if (treeView1.SelectedNode.Level == 2)
                            {
                                panelEpInfo.BringToFront();
                                PopulateShowDetails();
                                DisplayVideoImages(treeView1.SelectedNode.Name);
                                btSelectImages.Enabled = true;
                            }
                            else
                            {
                                panelSeries.BringToFront();
                                PopulateShowDetails();
                                DisplayVideoImages(treeView1.SelectedNode.Name);
                                nudSeasonNo.Visible = true;
                                lblSeasonNo.Visible = true;
                                btSelectImages.Enabled = true;
                            }
                            break;
                        case 2: //music albums
                            {
                                pbWallpaper.Visible = false;
                                pbThumbnail.Visible = false;
                                pbPoster.Visible = false;
                                pbAlbumPoster.Visible = true;
                                pbAlbumThumbnail.Visible = true;
                                pbPhoto.Visible = false;
                            }
                            // An album node enables the album group. A track node enables the
                            // track group and loads images by its parent album's Name.
                            if (treeView1.SelectedNode.Level == 0)
                            {
                                gbAlbumDetails.Enabled = true;
                                gbTrackDetails.Enabled = false;
                                DisplayVideoImages(treeView1.SelectedNode.Name);
                            }
                            else
                            {
                                gbAlbumDetails.Enabled = false;
                                gbTrackDetails.Enabled = true;
                                DisplayVideoImages(treeView1.SelectedNode.Parent.Name);
                            }
                            // The media info update button is enabled for both album and track
                            // selections, before the details are filled.
                            tsbMediaInfoUpdate.Enabled = true;
                            PopulateShowDetails();
                            break;
                        case 3: //playlists
                            // The playlist grid is unbound and emptied here so that
                            // PopulateShowDetails builds it again from the data table.
                            dgPlaylist.DataSource = null;
                            dgPlaylist.Rows.Clear();
                            PopulateShowDetails();
                            break;
                        case 4: //photo albums
                            {
                                pbWallpaper.Visible = false;
                                pbThumbnail.Visible = false;
                                pbPoster.Visible = false;
                                pbAlbumPoster.Visible = false;
                                pbAlbumThumbnail.Visible = false;
                                pbPhoto.Visible = true;
                            }
                            // For photo albums the details are filled first, and then the album or
                            // photo groups are enabled to match the node level.
                            PopulateShowDetails();
                            if (treeView1.SelectedNode.Level == 0)
                            {
                                tsbMediaInfoUpdate.Enabled = true;
                                gbEffects.Enabled = false;
                                gbPhotoAlbum.Enabled = true;
                                gbPhotoDetails.Enabled = false;
                                // At album level no single photo is selected, so the picture box
                                // is cleared instead of keeping the last photo.
                                pbPhoto.Image = null;

                            }
                            else
                            {
                                tsbMediaInfoUpdate.Enabled = true;
                                gbEffects.Enabled = true;
                                // A photo node enables the effects group and sets the effect
                                // combo, then loads images by its parent album's Name.
                                cboPhotoEffect.SelectedItem = 1;
                                gbPhotoAlbum.Enabled = false;
                                gbPhotoDetails.Enabled = true;
                                DisplayVideoImages(treeView1.SelectedNode.Parent.Name);
                            }
                            break;
                        default:
                            {
                                // Unknown tab indexes disable image selection and hide the artwork
                                // boxes. pbPhoto is left unchanged here.
                                btSelectImages.Enabled = false;
                                pbWallpaper.Visible = false;
                                pbThumbnail.Visible = false;
                                pbPoster.Visible = false;
                                pbAlbumPoster.Visible = false;
                                pbAlbumThumbnail.Visible = false;
                                btSelectImages.Enabled = false;
                            }
                            break;
                    }
                    if (treeView1.SelectedNode != null)
                    {
                        // Remembered as the node whose data is now on screen. The next selection
                        // change checks CheckRecordsChanged against it, and a cancelled change
                        // returns to it.
                        ndPrevNode = treeView1.SelectedNode;
                    }
                    // Called again after the tab layout has changed control states, so the remote
                    // controls match the final state.
                    EnableRemote();
                    blNodeMoving = false;
                }
                }
            }
            catch (Exception ex)
            {
                // Any exception from the layout or populate path is reported here. The flag is
                // cleared so that later selections are not all bounced back to ndPrevNode.
                MessageBox.Show(strings.Error + " : " + ex.Message, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                blNodeMoving = false;
            }
            // Clears the wait cursor that PopulateShowDetails turns on, including after an error
            // or an early return.
            Application.UseWaitCursor = false;
            Cursor = Cursors.Default;
            Application.DoEvents();
        }
        /// <summary>
        /// Finds the dtTitles row for the selected node and copies its columns into the controls of
        /// the active tab. The row is then kept in drSavedRow. The key is a node Name, matched
        /// against column 0, or column 26 for video file nodes. The row found also supplies the
        /// cast, genre and keyword lists. In the playlist tab it rebuilds the grid and can offer to
        /// renumber the playlist.
        /// </summary>
        private void PopulateShowDetails()
        {
            // Returns at once when called from a worker thread or when nothing is selected. In
            // either case the controls are left unchanged.
            if (InvokeRequired || treeView1.SelectedNode == null)
            {
                return;
            }
            // Raised only in the playlist branch when a track's SEQUENCE does not match its
            // position in REALSEQ order.
            bool blShowWarning = false;
            Application.UseWaitCursor = true;
            Application.DoEvents();
            string sTitleID;
            DataRow drFoundRow = null;
            int iTitleIndex = 0;
            // In these cases the selected node's own Name is the key: every video node, a TV
            // episode (level 2), a music track or photo (level 1), and any playlist node. Every
            // other node is looked up through its first descendant.
            if (tabControl1.SelectedIndex == 0 || (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 2) ||
                (tabControl1.SelectedIndex == 2 && treeView1.SelectedNode.Level == 1) ||
                (tabControl1.SelectedIndex == 3) ||
                (tabControl1.SelectedIndex == 4 && treeView1.SelectedNode.Level == 1))
            {
                sTitleID = treeView1.SelectedNode.Name;
            }
            else
            {
                // Music and photo albums at level 0 use their first child's Name. In the TV tab a
                // season (level 1) uses its first child's Name and a series uses its first
                // grandchild's Name. The series and season fields are then read from that first
                // item's row.
                if (tabControl1.SelectedIndex == 2 || tabControl1.SelectedIndex == 4)
                {
                    if (treeView1.SelectedNode.Level == 0)
                    {
                        // Reading Nodes[0] needs at least one child. A node without children makes
                        // the indexer throw, and the try block in treeView1_AfterSelect catches
                        // that.
                        sTitleID = treeView1.SelectedNode.Nodes[0].Name;
                    }
                    else
                    {
                        sTitleID = treeView1.SelectedNode.Nodes[0].Nodes[0].Name;
                    }
                }
                else
                {
                    if (treeView1.SelectedNode.Level == 1)
                    {
                        sTitleID = treeView1.SelectedNode.Nodes[0].Name;
                    }
                    else
                    {
                        sTitleID = treeView1.SelectedNode.Nodes[0].Nodes[0].Name;
                    }
                }
            }
            // Video child nodes are matched on column 26, and every other case is matched on
            // column 0. Assigning 0 explicitly on the next lines leaves the initial value
            // unchanged.
            if (treeView1.SelectedNode.Parent != null && tabControl1.SelectedIndex == 0)
            {
                iTitleIndex = 26;
            }
            if (treeView1.SelectedNode.Parent == null && tabControl1.SelectedIndex == 0)
            {
                iTitleIndex = 0;
            }
            if (treeView1.SelectedNode.Level == 2 && tabControl1.SelectedIndex == 1)
            {
                iTitleIndex = 0;
            }
            // Linear scan over the string form of the key column. The first matching row wins and
            // any later duplicates are ignored.
            foreach (DataRow row in dtTitles.Rows)
            {
                if (row[iTitleIndex].ToString() == sTitleID)
                {
                    drFoundRow = row;
                    break;
                }
            }
            // If nothing matches, no control is touched and drSavedRow keeps the row from the
            // previous selection. The progress bar and cursor resets below still run.
            if (drFoundRow != null)
            {
                // Every field below is read from drSavedRow, and the row stays there after the
                // method returns.
                drSavedRow = drFoundRow;
                switch (tabControl1.SelectedIndex)
                {
                    case 0:
                        {
                            // Subtitles and the status-bar text are shown only for a file node.
                            // For a title node the status label is cleared.
                            if (treeView1.SelectedNode.Level == 1)
                            {
                                PopulateSubtitles("Movie", treeView1.SelectedNode.Name);
                                toolStripStatusLabel2.Text = treeView1.SelectedNode.Text;
                            }
                            else
                            {
                                toolStripStatusLabel2.Text = "";
                            }
                            // Update() forces the tool strip to repaint right away so that the new
                            // status text shows during the rest of the work.
                            toolStrip1.Update();
                            tbCertificate.Text = drSavedRow[10].ToString();
                            tbShowContentID.Text = drSavedRow[24].ToString();
                            tbShowIMDBID.Text = drSavedRow[13].ToString();
                            tbShowRating.Text = drSavedRow[25].ToString();
                            // Both play-count boxes show column 37.
                            tbMoviePlayCount.Text = drSavedRow[37].ToString();
                            tbMovieVideoPlayCount.Text = drSavedRow[37].ToString();
                            double dblRuntime = 0;
                            // The runtime is stored in seconds and split with TimeSpan. For
                            // example, 5400 gives 1 h 30 min 0 s. Whole days are dropped by
                            // span.Hours, so 90000 seconds shows as 1:00:00. An unparsable value
                            // leaves the three boxes with their previous values.
                            if (double.TryParse(drSavedRow[11].ToString(), out dblRuntime))
                            {
                                TimeSpan span = TimeSpan.FromSeconds(dblRuntime);
                                nudMovieHours.Value = span.Hours;
                                nudMovieMins.Value = span.Minutes;
                                nudMovieSecs.Value = span.Seconds;
                            }
                            // Only the exact string "1" ticks the 3D box. An empty value or any
                            // other value clears it.
                            if (drSavedRow[35].ToString() == "1")
                            {
                                chk3D.Checked = true;
                            }
                            else
                            {
                                chk3D.Checked = false;
                            }
                            tbShowSearchTitle.Text = NMJCommon.MakeUnsafe(drSavedRow[2].ToString());
                            tbShowTotalItems.Text = drSavedRow[4].ToString();
                            int intState = 0;
                            // An update state that is not a number is repaired as the value 1. The
                            // database rows whose column is NULL and the in-memory rows that hold
                            // an empty string are both set to 1.
                            if (!int.TryParse(drSavedRow[14].ToString(), out intState))
                            {
                                intState = 1;
                                NMJCommon.ExecuteSQL("UPDATE SHOWS SET UPDATE_STATE='1' WHERE UPDATE_STATE IS NULL", tbDBPath.Text);
                                DataRow[] drBadRows = dtTitles.Select("UPDATE_STATE=''");
                                foreach (DataRow dr in drBadRows)
                                {
                                    dr[14] = "1";
                                }
                            }
                            // Stored states start at 1 and combo indexes at 0, so a stored 3
                            // selects index 2. A stored 0 gives -1, which leaves the combo with no
                            // selection.
                            cboShowUpdateState.SelectedIndex = intState - 1;
                            tbShowYear.Text = drSavedRow[5].ToString();
                            // intState is reused for the title type. A missing value is repaired
                            // to 0 in both the database and the table, and the stored number is
                            // used directly as the combo index.
                            if (!int.TryParse(drSavedRow[15].ToString(), out intState))
                            {
                                intState = 0;
                                NMJCommon.ExecuteSQL("UPDATE SHOWS SET TITLE_TYPE='0' WHERE TITLE_TYPE IS NULL", tbDBPath.Text);
                                DataRow[] drBadRows = dtTitles.Select("TITLE_TYPE=''");
                                foreach (DataRow dr in drBadRows)
                                {
                                    dr[15] = "0";
                                }
                            }
                            cboShowTitleType.SelectedIndex = intState;
                            tbSynopsis.Text = NMJCommon.MakeUnsafe(drSavedRow[44].ToString());
                            // An empty release date shows DefaultDate. A value is first tested
                            // with DateTime.TryParse under the current culture and then converted
                            // with the en-GB culture. A value that fails the test shows a warning
                            // and falls back to DefaultDate.
                            if (drSavedRow[6].ToString() != "")
                            {
                                DateTime dtReleaseDate;
                                if (DateTime.TryParse(drSavedRow[6].ToString(), out dtReleaseDate))
                                {
                                    dtiReleaseDate.Text = NMJCommon.DateToString(Convert.ToDateTime(drSavedRow[6], new System.Globalization.CultureInfo("en-GB")), false);
                                }
                                else
                                {
                                    MessageBox.Show("Data " + strings.Error + ": " + drSavedRow[6].ToString(), strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    dtiReleaseDate.Text = DefaultDate;
                                }
                            }
                            else
                            {
                                dtiReleaseDate.Text = DefaultDate;
                            }
                            // The hidden label keeps the raw seconds string of column 52 next to
                            // the hours, minutes and seconds split below.
                            lblHiddenRuntimeSecs.Text = drSavedRow[52].ToString();
                            // Same seconds-to-time split as above, into the video runtime boxes.
                            // dblRuntime is reused, and a parse failure leaves those boxes
                            // unchanged.
                            if (double.TryParse(drSavedRow[52].ToString(), out dblRuntime))
                            {
                                TimeSpan span = TimeSpan.FromSeconds(dblRuntime);
                                nudVideoHours.Value = span.Hours;
                                nudVideoMins.Value = span.Minutes;
                                nudVideoSecs.Value = span.Seconds;
                            }
                            // The media resolution, size, aspect, system, codec, frame rate and
                            // file size fields are plain copies of columns 53 to 59 and 34.
                            tbMediaResolution.Text = drSavedRow[53].ToString();
                            tbMediaHeight.Text = drSavedRow[55].ToString();
                            tbMediaAspect.Text = drSavedRow[56].ToString();
                            tbMediaWidth.Text = drSavedRow[54].ToString();
                            tbMediaSystem.Text = drSavedRow[57].ToString();
                            tbMediaCodec.Text = drSavedRow[58].ToString();
                            tbMediaFPS.Text = drSavedRow[59].ToString();
                            tbMediaFileSize.Text = drSavedRow[34].ToString();
                            tbShowID.Text = drSavedRow[0].ToString();
                            tbVideoID.Text = drSavedRow[26].ToString();
                            break;
                        }
                    case 1:
                        {
                            // The season number is reset first so that series and episode levels
                            // don't show a stale value. Only the level-1 branch below sets it
                            // again.
                            nudSeasonNo.Value = 0;
                            tbEpisodeCert.Text = drSavedRow[10].ToString();
                            tbSeriesContentID.Text = drSavedRow[24].ToString();
                            tbTVPlayCount.Text = drSavedRow[37].ToString();
                            tbSeriesRating.Text = drSavedRow[25].ToString();
                            double dblRuntime = 0;
                            // Episode runtime uses the same seconds split as the video tab. For
                            // example, 2700 gives 0 h 45 min 0 s.
                            if (double.TryParse(drSavedRow[11].ToString(), out dblRuntime))
                            {
                                TimeSpan span = TimeSpan.FromSeconds(dblRuntime);
                                nudEpHours.Value = span.Hours;
                                nudEpMins.Value = span.Minutes;
                                nudEpSecs.Value = span.Seconds;
                            }
                            tbEpisodeCert.Text = drSavedRow[10].ToString();
                            tbEpisodeNo.Text = drSavedRow[70].ToString();
                            toolStripStatusLabel2.Text = "";
                            toolStrip1.Update();
                            // The series, season and episode levels fill the same shared series
                            // controls from different columns of the same row.
                            switch (treeView1.SelectedNode.Level)
                            {
                                case 0:
                                    {
                                        tbSeriesIMDBID.Text = drSavedRow[22].ToString();
                                        tbSeriesSearchText.Text = NMJCommon.MakeUnsafe(drSavedRow[73].ToString());
                                        tbSeriesCert.Text = drSavedRow[19].ToString();
                                        tbSeriesTotalItems.Text = drSavedRow[74].ToString();
                                        tbSeriesShowID.Text = drSavedRow[67].ToString();
                                        tbSeriesContentID.Text = drSavedRow[38].ToString();
                                        // The series synopsis is fetched from the database by
                                        // NMJCommon.GetSeriesSynopsis, using column 67 and the
                                        // database path, rather than read from the row.
                                        tbSeriesSynopsis.Text = NMJCommon.GetSeriesSynopsis(drSavedRow[67].ToString(), tbDBPath.Text);
                                        // This branch converts a non-empty date with
                                        // Convert.ToDateTime and the en-GB culture, without a
                                        // TryParse check first. A value that can't be read throws
                                        // to the caller's catch.
                                        if (drSavedRow[40].ToString() != "")
                                        {
                                            dateSeriesRelease.Text = NMJCommon.DateToString(Convert.ToDateTime(drSavedRow[40], new System.Globalization.CultureInfo("en-GB")), false);
                                        }
                                        else
                                        {
                                            dateSeriesRelease.Text = DefaultDate;
                                        }
                                        tbSeriesYear.Text = drSavedRow[63].ToString();
                                        break;
                                    }
                                case 1:
                                    {
                                        tbSeriesIMDBID.Text = drSavedRow[23].ToString();
                                        tbSeriesSearchText.Text = NMJCommon.MakeUnsafe(drSavedRow[20].ToString());
                                        tbSeriesTotalItems.Text = drSavedRow[75].ToString();
                                        tbSeriesCert.Text = drSavedRow[21].ToString();
                                        tbSeriesShowID.Text = drSavedRow[68].ToString();
                                        int intSeasonID = 0;
                                        // A season value that is not a number shows as season 0.
                                        if (!int.TryParse(drSavedRow[69].ToString(), out intSeasonID))
                                        {
                                            intSeasonID = 0;
                                        }
                                        nudSeasonNo.Value = intSeasonID;
                                        tbSeriesContentID.Text = drSavedRow[39].ToString();
                                        // The season synopsis is looked up with column 68 instead
                                        // of the series column 67.
                                        tbSeriesSynopsis.Text = NMJCommon.GetSeriesSynopsis(drSavedRow[68].ToString(), tbDBPath.Text);
                                        if (drSavedRow[41].ToString() != "")
                                        {
                                            dateSeriesRelease.Text = NMJCommon.DateToString(Convert.ToDateTime(drSavedRow[41], new System.Globalization.CultureInfo("en-GB")), false);
                                        }
                                        else
                                        {
                                            dateSeriesRelease.Text = DefaultDate;
                                        }
                                        tbSeriesYear.Text = drSavedRow[64].ToString();
                                        break;
                                    }
                                case 2:
                                    {
                                        tbSeriesContentID.Text = drSavedRow[38].ToString();
                                        tbSeriesSearchText.Text = NMJCommon.MakeUnsafe(drSavedRow[2].ToString());
                                        tbSeriesShowID.Text = drSavedRow[0].ToString();
                                        // Episode subtitles are looked up by column 26 of the row.
                                        PopulateSubtitles("TV", drSavedRow[26].ToString());
                                        // The same date checks as the video tab, except that the
                                        // fallback DefaultDate is itself passed through Convert
                                        // and DateToString before it is shown.
                                        if (drSavedRow[6].ToString() != "")
                                        {
                                            DateTime dtReleaseDate;
                                            if (DateTime.TryParse(drSavedRow[6].ToString(), out dtReleaseDate))
                                            {
                                                dtOriginalAired.Text = NMJCommon.DateToString(Convert.ToDateTime(drSavedRow[6], new System.Globalization.CultureInfo("en-GB")), false);
                                            }
                                            else
                                            {
                                                MessageBox.Show("Data " + strings.Error + ": " + drSavedRow[6].ToString(), strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                dtOriginalAired.Text = NMJCommon.DateToString(Convert.ToDateTime(DefaultDate, new System.Globalization.CultureInfo("en-GB")), false);
                                            }
                                        }
                                        else
                                        {
                                            dtOriginalAired.Text = NMJCommon.DateToString(Convert.ToDateTime(DefaultDate, new System.Globalization.CultureInfo("en-GB")), false);
                                        }
                                        // The status bar shows column 27 for an episode, which is
                                        // the same value shown below as the media path.
                                        toolStripStatusLabel2.Text = drSavedRow[27].ToString();
                                        toolStrip1.Update();
                                        tbSeriesContentID.Text = drSavedRow[38].ToString();
                                        tbSeriesIMDBID.Text = drSavedRow[22].ToString();
                                        break;
                                    }
                            }
                            // These fields are filled at every TV level. For a series or season
                            // they come from the row of its first episode, because that episode's
                            // Name was the lookup key.
                            tbEpisodeSynopsis.Text = NMJCommon.MakeUnsafe(drSavedRow[44].ToString());
                            tbEpResolution.Text = drSavedRow[53].ToString();
                            tbEpHeight.Text = drSavedRow[55].ToString();
                            tbEpAspect.Text = drSavedRow[56].ToString();
                            tbEpWidth.Text = drSavedRow[54].ToString();
                            tbEpSystem.Text = drSavedRow[57].ToString();
                            tbEpCodec.Text = drSavedRow[58].ToString();
                            tbEpFPS.Text = drSavedRow[59].ToString();
                            tbEpFileSize.Text = drSavedRow[34].ToString();
                            tbSeriesMediaPath.Text = drSavedRow[27].ToString();
                            // The full path is also set as a tooltip so that long paths stay
                            // readable when the box clips them.
                            toolTip1.SetToolTip(tbSeriesMediaPath, drSavedRow[27].ToString());
                            toolTip1.ShowAlways = true;
                            tbEpContentID.Text = drSavedRow[24].ToString();
                            tbEpIMDBID.Text = drSavedRow[13].ToString();
                        }
                        break;
                    case 2:
                        {
                            // The album fields are filled at both levels. At album level the row
                            // found belongs to the first track, and the album columns are read
                            // from it.
                            tbAlbumSearchTitle.Text = NMJCommon.MakeUnsafe(drSavedRow[36].ToString());
                            tbAlbumLanguage.Text = drSavedRow[35].ToString();
                            string[] strArtists = new string[2];
                            // GetArtist returns an array, and its second element is shown as the
                            // artist name. The album uses column 33 and the track uses column 0.
                            strArtists = NMJCommon.GetArtist("ALBUM", drSavedRow[33].ToString());
                            tbAlbumArtist.Text = NMJCommon.MakeUnsafe(strArtists[1]);
                            tbAlbumTotalTracks.Text = drSavedRow[37].ToString();
                            dtpAlbumReleased.Value = NMJCommon.StringToDate(drSavedRow[38].ToString(), true);
                            if (treeView1.SelectedNode.Level == 1)
                            {
                                strArtists = NMJCommon.GetArtist("TRACK", drSavedRow[0].ToString());
                                tbTrackArtist.Text = NMJCommon.MakeUnsafe(strArtists[1]);
                                tbTrackBitrate.Text = drSavedRow[13].ToString();
                                tbTrackFormat.Text = drSavedRow[7].ToString();
                                tbTrackNumber.Text = drSavedRow[14].ToString();
                                tbTrackPath.Text = drSavedRow[3].ToString();
                                tbTrackPlayCount.Text = drSavedRow[12].ToString();
                                tbTrackRating.Text = drSavedRow[9].ToString();
                                tbTrackRuntime.Text = drSavedRow[6].ToString();
                                tbTrackSearchTitle.Text = NMJCommon.MakeUnsafe(drSavedRow[2].ToString());
                                tbTrackSize.Text = drSavedRow[11].ToString();
                                toolStripStatusLabel2.Text = drSavedRow[3].ToString();
                                dtpTrackReleased.Value = NMJCommon.StringToDate(drSavedRow[15].ToString(), true);
                                toolStrip1.Update();
                            }
                            else
                            {
                                // At album level every track field is blanked so that a previously
                                // shown track doesn't stay on screen.
                                tbTrackArtist.Text = "";
                                tbTrackBitrate.Text = "";
                                tbTrackFormat.Text = "";
                                tbTrackNumber.Text = "";
                                tbTrackPath.Text = "";
                                tbTrackPlayCount.Text = "";
                                tbTrackRating.Text = "";
                                tbTrackRuntime.Text = "";
                                tbTrackSearchTitle.Text = "";
                                tbTrackSize.Text = "";
                                toolStripStatusLabel2.Text = "";
                                dtpTrackReleased.Text = DefaultDate;
                                toolStrip1.Update();
                            }
                            break;
                        }
                    case 3:
                        {
                            // Unbinds the grid before manual rows are added, since rows can't be
                            // added to a bound grid.
                            if (dgPlaylist.DataBindings != null)
                            {
                                dgPlaylist.DataSource = null;
                            }
                            else
                            {
                                dgPlaylist.Rows.Clear();
                            }
                            {
                                // The three columns are created only on first use. All of them are
                                // made unsortable so that the grid keeps the REALSEQ order used
                                // for the sequence check.
                                if (dgPlaylist.Columns.Count == 0)
                                {
                                    dgPlaylist.Columns.Add("Seq", "Seq");
                                    DataGridViewColumn col = dgPlaylist.Columns[0];
                                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                                    dgPlaylist.Columns.Add("Title", "Title");
                                    col = dgPlaylist.Columns[1];
                                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                                    dgPlaylist.Columns.Add("Song ID", "List ID");
                                    col = dgPlaylist.Columns[2];
                                    col.AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
                                    foreach (DataGridViewColumn c in dgPlaylist.Columns)
                                    {
                                        c.SortMode = DataGridViewColumnSortMode.NotSortable;
                                    }
                                }
                            }
                            if (treeView1.SelectedNode != null)
                            {
                                int intCount = 0;
                                btAdd.Enabled = true;
                                btRemove.Enabled = true;
                                btUp.Enabled = true;
                                btDown.Enabled = true;

                                // Gets every table row whose ID equals the node Name, one row per
                                // playlist entry, ordered by REALSEQ ascending.
                                DataRow[] drSel = dtTitles.Select("ID='" + treeView1.SelectedNode.Name + "'", "REALSEQ asc");
                                foreach (DataRow r in drSel)
                                {
                                    intCount++;
                                    // The first entry's row supplies the playlist-wide path, track
                                    // count and type.
                                    if (intCount == 1)
                                    {
                                        tbPlaylistPath.Text = r["PATH"].ToString();
                                        toolStripStatusLabel2.Text = r["PATH"].ToString();
                                        tbPlaylistTrackCount.Text = r["TOTAL_ITEM"].ToString();
                                        if (r["FORMAT"].ToString() != "")
                                        {
                                            tbPlaylistType.Text = r["FORMAT"].ToString();
                                        }
                                        else
                                        {
                                            // An empty FORMAT is shown as "Internal".
                                            tbPlaylistType.Text = "Internal";
                                        }
                                    }
                                    dgPlaylist.DefaultCellStyle.ForeColor = Color.Black;
                                    dgPlaylist.Rows.Add(new object[] { r["SEQUENCE"].ToString(), NMJCommon.MakeUnsafe(r["TITLE"].ToString()), r["ID1"].ToString() });

                                    // An empty column 26 marks an entry with no matching track.
                                    // Its title cell is replaced with the not-in-database text and
                                    // the row is drawn in red.
                                    if (r[26].ToString() != "")
                                    {
                                        dgPlaylist.Rows[dgPlaylist.Rows.Count - 1].DefaultCellStyle.ForeColor = Color.Black;
                                    }
                                    else
                                    {
                                        dgPlaylist[1, dgPlaylist.Rows.Count - 1].Value = strings.TrackNotInDB;
                                        dgPlaylist.Rows[dgPlaylist.Rows.Count - 1].DefaultCellStyle.ForeColor = Color.Red;
                                    }
                                    // Positions are counted from 1 in REALSEQ order, so the
                                    // SEQUENCE values are expected to be 1, 2, 3 and so on. Values
                                    // 1, 2, 4 raise the warning at the third row, because 3 does
                                    // not equal 4. An empty SEQUENCE is skipped.
                                    if (r["SEQUENCE"].ToString() != "" && intCount != Convert.ToInt32(r["SEQUENCE"]))
                                    {
                                        blShowWarning = true;
                                    }
                                }
                                // If the auto-sized Title column is narrower than 255 pixels, it
                                // is switched to Fill so that it takes up the rest of the grid
                                // width.
                                if (dgPlaylist.Columns[1].Width < 255)
                                {
                                    dgPlaylist.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                                }
                            }
                            else
                            {
                                dgPlaylist.Rows.Clear();
                                tbPlaylistPath.Text = "";
                                tbPlaylistTrackCount.Text = "";
                                tbPlaylistType.Text = "";
                            }
                        }
                        break;
                    case 4:
                        {
                            // Photo album fields are filled at both levels. At album level the row
                            // is the first photo's row.
                            tbPAlbumSearchTitle.Text = NMJCommon.MakeUnsafe(drSavedRow[45].ToString());
                            tbPAlbumPath.Text = NMJCommon.MakeUnsafe(drSavedRow[46].ToString());
                            tbPAlbumCreated.Text = drSavedRow[48].ToString();
                            tbPhotoCount.Text = drSavedRow[47].ToString();
                            // The music tab's release-date picker is also set here, from column
                            // 38.
                            dtpAlbumReleased.Value = NMJCommon.StringToDate(drSavedRow[38].ToString(), true);
                            if (treeView1.SelectedNode.Level == 1)
                            {
                                tbPhotoSequence.Text = drSavedRow[37].ToString();
                                tbShutterSpeed.Text = drSavedRow[12].ToString();
                                tbFocalLength.Text = drSavedRow[13].ToString();
                                tbFlash.Text = drSavedRow[15].ToString();
                                tbModel.Text = drSavedRow[16].ToString();
                                tbPhotoSearchTitle.Text = NMJCommon.MakeUnsafe(drSavedRow[2].ToString());
                                tbFormat.Text = drSavedRow[7].ToString();
                                // Dimensions are joined as width x height, so 4000 and 3000 show
                                // as "4000x3000".
                                tbDimensions.Text = drSavedRow[8].ToString() + "x" + drSavedRow[9].ToString();
                                tbCaptureTime.Text = drSavedRow[10].ToString();
                                tbFocalNumber.Text = NMJCommon.MakeUnsafe(drSavedRow[11].ToString());
                                tbISOSpeed.Text = drSavedRow[14].ToString();
                                tbSize.Text = drSavedRow[17].ToString();
                                tbCreated.Text = drSavedRow[18].ToString();
                                toolStripStatusLabel2.Text = drSavedRow[3].ToString();
                                toolStrip1.Update();
                            }
                            else
                            {
                                // At album level the per-photo boxes are blanked. tbPhotoSequence
                                // is not cleared and keeps its last value.
                                tbShutterSpeed.Text = "";
                                tbFocalLength.Text = "";
                                tbFlash.Text = "";
                                tbModel.Text = "";
                                tbPhotoSearchTitle.Text = "";
                                tbFormat.Text = "";
                                tbDimensions.Text = "";
                                tbCaptureTime.Text = "";
                                tbFocalNumber.Text = "";
                                tbISOSpeed.Text = "";
                                tbSize.Text = "";
                                tbCreated.Text = "";
                                toolStripStatusLabel2.Text = "";
                                toolStrip1.Update();
                            }
                            break;
                        }
                }
                // Cast, genres and keywords are loaded only when a row was found, after drSavedRow
                // has been set.
                PopulateCastGenresKeywords();
            }
            // These resets run whether or not a row was found, and before any sequence prompt is
            // shown.
            toolStripProgressBar1.Value = 0;
            Application.UseWaitCursor = false;
            Application.DoEvents();
            {
                // If the sequence check failed, the user can renumber. Yes calls RenumberPlaylist
                // with the node Name and tab index, clears the grid and runs this method again to
                // show the result. No leaves the grid as loaded.
                if (blShowWarning)
                {
                    DialogResult result =
                        MessageBox.Show(strings.TrackSeqError, strings.Error, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                    if (result == DialogResult.Yes)
                    {
                        RenumberPlaylist(treeView1.SelectedNode.Name, tabControl1.SelectedIndex);
                        dgPlaylist.Rows.Clear();
                        PopulateShowDetails();
                    }
                }
            }
        }
        /// <summary>
        /// Reads a playlist file in the encoding reported by NMJCommon.GetEncoding and returns its
        /// entry lines in file order. The format is chosen by the file extension. Any extension
        /// other than M3U or PLS returns an empty array.
        /// </summary>
        private string[] GetPlaylistFileLines(string FilePath)
        {
            System.IO.FileStream fileStream = new System.IO.FileStream(FilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            Encoding enc = NMJCommon.GetEncoding(FilePath);
            System.IO.StreamReader sr = new System.IO.StreamReader(fileStream, enc);
            String strOutput = sr.ReadToEnd();
            
            // Lines split on CRLF or LF. The PLS branch also strips any stray \r.
            string[] strPlayLines = strOutput.Split(new string[] {"\r\n", "\n"},StringSplitOptions.None);
            ArrayList alItems = new ArrayList();
            // The extension is the text after the last dot, upper-cased, so "Mix.m3u" and
            // "Mix.M3U" both select M3U. A path with no dot compares the whole path and matches
            // neither case.
            string[] strSplit = FilePath.Split('.');
            switch (strSplit[strSplit.Length - 1].ToUpper())
            {
                case "M3U":
                    {
                        foreach (string strFileLine in strPlayLines)
                        {
                            // For M3U, blank lines and lines whose first non-space character is #
                            // are skipped. Kept lines are added as they are, with no trimming.
                            if (strFileLine.Trim() != "" && strFileLine.Trim().Substring(0, 1) != "#")
                            {
                                alItems.Add(strFileLine);
                            }
                        }
                    }
                    break;
                case "PLS":
                    {
                        foreach (string strFileLine in strPlayLines)
                        {
                            // For PLS, only lines starting with "File" (after trimming) are used,
                            // for example "File1=C:\Music\a.mp3", which yields "C:\Music\a.mp3". A
                            // line whose value itself contains '=' splits into more than two parts
                            // and is dropped.
                            if (strFileLine.Trim() != "" && strFileLine.Trim().StartsWith("File"))
                            {
                                string[] strLineSplit = strFileLine.Split('=');
                                if (strLineSplit.Length == 2)
                                {
                                    alItems.Add(strLineSplit[1].Replace("\r",""));
                                }
                            }
                        }
                    }
                    break;
            }
            // Turns the ArrayList into a typed string array. With no entries it is an empty array,
            // not null.
            string[] strFinal = (string[])alItems.ToArray(typeof(string));

            // The reader and the file stream are closed and disposed only after all parsing is
            // done.
            sr.Close(); sr.Dispose(); fileStream.Close(); fileStream.Dispose();
            return strFinal;
        }

        private void pbThumbnail_DragDrop(object sender, DragEventArgs e)
        {
            // The image is taken from the drag data by GetDroppedImage and passed straight to
            // AddThumbnail.
            Image img = GetDroppedImage(e);
            AddThumbnail(img);
        }
    }
}
