/*
 * Handles database upkeep and the music tab of the main form. It fetches ratings by TTID for
 * shows, recounts child items for grouped video, series and season rows, keeps the artist filter
 * combo in step, adds and deletes albums and tracks, saves album artwork, and finds image files
 * that no poster row points to. Most methods read rows through NMJCommon.GetTable or the in-memory
 * dtTitles, collect SQL strings in an ArrayList, and run them in one NMJCommon.ExecuteSQL call
 * against the path in tbDBPath.Text. Shared form state includes treeView1.SelectedNode, whose Name
 * holds a database ID, and SavedArtist, which is captured on Enter and compared on Leave. The
 * sNMJFolder and sNMJFolderPath fields and the sMediaPath/sMediaDB pair decide how image paths are
 * written.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
	{
        /// <summary>
        /// Collects rating updates for SHOWS rows of title types 1, 2, 5 and 6 that have a usable
        /// TTID, then runs them as one batch at the end. When blScheduleRun is set, no message box
        /// is shown, so the method can run unattended.
        /// </summary>
        private void BulkGetIMDBRatings()
        {
            ArrayList alSQL = new ArrayList();
            Application.UseWaitCursor = true;
            // TITLE_TYPE is compared as a quoted string, matching how the rest of this file writes
            // it.
            DataTable dtMediaList = NMJCommon.GetTable("SELECT ID, TITLE, TTID, RATING, TITLE_TYPE FROM SHOWS WHERE TITLE_TYPE='5' OR TITLE_TYPE='2' OR TITLE_TYPE='1' OR TITLE_TYPE='6'", tbDBPath.Text);
            if (dtMediaList.Rows.Count > 0)
            {
                String strResults = "";

                // Maximum is the row count plus one, and the guard in the loop stops Value at
                // Maximum. With 10 rows, Maximum is 11 and Value ends at 10 before being reset to
                // 0 below.
                toolStripProgressBar1.Maximum = dtMediaList.Rows.Count + 1;
                toolStripProgressBar1.Value = 0;

                foreach (DataRow drShow in dtMediaList.Rows)
                {
                    try
                    {
                        // The empty check runs first, so Substring is never reached on an empty
                        // TTID. The "tt" prefix and the length above 2 reject values that hold no
                        // number after the prefix.
                        if (drShow["TTID"].ToString() != "" && drShow["TTID"].ToString().Substring(0, 2) == "tt" && drShow["TTID"].ToString().Length > 2)
                        {
                            toolStripStatusLabel1.Text = String.Format(strings.QueryingIMDBRating, NMJCommon.MakeUnsafe(drShow["TITLE"].ToString()));
                            // Update and DoEvents let the status text repaint while this loop runs
                            // on the UI thread.
                            toolStrip1.Update();
                            Application.DoEvents();

                            strResults = "";
                            // An empty result means no rating was found, and nothing is queued for
                            // that row.
                            strResults = NMJCommon.GetIMDBRating(drShow["TTID"].ToString(), tsmRoundUpIMDB.Checked, blScheduleRun);

                            if (strResults != "")
                            {
                                // Single quotes are doubled so the rating can sit inside a quoted
                                // SQL literal.
                                string strRating = (strResults ?? "").Replace("'", "''");

                                // Apply the rating to the episodes of a series or season
                                if (drShow["TITLE_TYPE"].ToString() == "2")
                                    alSQL.Add("UPDATE SHOWS SET RATING='" + strRating + "' WHERE ID IN (SELECT EPISODES.EPISODE_ID FROM EPISODES WHERE EPISODES.SERIES_ID='" + drShow["ID"].ToString() + "')");
                                else if (drShow["TITLE_TYPE"].ToString() == "5")
                                    alSQL.Add("UPDATE SHOWS SET RATING='" + strRating + "' WHERE ID IN (SELECT EPISODES.EPISODE_ID FROM EPISODES WHERE EPISODES.SEASON_ID='" + drShow["ID"].ToString() + "')");

                                // Every matching type gets its own row updated. For types 2 and 5,
                                // the episode updates queued above come first in the batch.
                                alSQL.Add("UPDATE SHOWS SET RATING='" + strRating + "' WHERE ID='" + drShow["ID"].ToString() + "'");
                            }
                        }
                    }
                    catch
                    {
                        // In a scheduled run, a failure for one title is skipped silently.
                        // Interactively, the wait cursor is dropped while the error box is open
                        // and restored afterwards, so the loop carries on with the next row.
                        if(!blScheduleRun)
                        {
                            Application.UseWaitCursor = false;
                            MessageBox.Show(strings.IMDBUpdateError + drShow["TITLE"].ToString() + ".", strings.IMDBRatingsError, MessageBoxButtons.OK, MessageBoxIcon.Error);
                            Application.UseWaitCursor = true;
                        }
                    }

                    if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum)
                        toolStripProgressBar1.Value += 1;
                }


                // When no rating was found at all, the database is not touched.
                if (alSQL.Count > 0)
                {
                    toolStripStatusLabel1.Text = strings.UpdatingDB + "...";
                    toolStrip1.Update();

                    NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                }
            }
            
            // This cleanup runs even when the query returned no rows.
            Application.UseWaitCursor = false;

            if (!blScheduleRun)
                MessageBox.Show(strings.UpdateComplete);

            toolStripProgressBar1.Value = 0;
            toolStripStatusLabel1.Text = strings.Ready + "...";
            toolStrip1.Update();
        }

        /// <summary>
        /// Recomputes TOTAL_ITEM and TITLE_TYPE on parent SHOWS rows from the link tables. Video
        /// groups from SHOWS_VIDEOS become type 1 for one item and type 6 for more. Episodes are
        /// grouped by SERIES_ID for type 2, then by SEASON_ID for type 5, and each episode is set
        /// to type 3 with a total of 1. All statements run in one batch.
        /// </summary>
        private void RebuildEpisodeCount()
        {
            ArrayList alSQL = new ArrayList();
            String strParent = "";
            int iChildCount = 0;
            String strTitleType = "1";

            // video rebuild
            DataTable dtVid = NMJCommon.GetTable("SELECT * FROM SHOWS_VIDEOS ORDER BY SHOWS_ID", tbDBPath.Text);
            if (dtVid.Rows.Count > 0)
            {
                strParent = "";
                iChildCount = 0;
                foreach (DataRow drD in dtVid.Rows)
                {
                    // This uses group-break counting over sorted rows. When the key changes, the
                    // count for the previous key is written and the counter restarts at 1 for the
                    // current row; otherwise the counter grows. For SHOWS_IDs 4, 4, 7: the counter
                    // goes 1, 2, then "4" is written with 2 (type 6) and the count restarts at 1.
                    // The last group, "7", is written after the loop with 1 (type 1).
                    if (strParent != "" && (drD["SHOWS_ID"].ToString() != strParent))
                    {
                        strTitleType = "1";
                        if (iChildCount > 1)
                            strTitleType = "6";

                        alSQL.Add("UPDATE SHOWS SET TOTAL_ITEM='" + iChildCount + "', TITLE_TYPE='" + strTitleType + "' WHERE ID='" + strParent + "'");
                        iChildCount = 1;
                    }
                    else
                    {
                        iChildCount += 1;
                    }
                    // Grouping depends on equal keys being adjacent, which the ORDER BY in the
                    // query provides. A key that reads as an empty string leaves strParent empty,
                    // so such rows are counted into the next group.
                    strParent = drD["SHOWS_ID"].ToString();
                }

                // The loop only writes a group when the key changes, so the last group has to be
                // written here.
                strTitleType = "1";
                if (iChildCount > 1)
                    strTitleType = "6";

                alSQL.Add("UPDATE SHOWS SET TOTAL_ITEM='" + iChildCount + "', TITLE_TYPE='" + strTitleType + "' WHERE ID='" + strParent + "'");
            }

            // tv show rebuild
            strParent = "";
            // The counters are reset because the video pass above leaves them holding its last
            // group.
            iChildCount = 0;
            DataTable dtTv = NMJCommon.GetTable("SELECT * FROM EPISODES", tbDBPath.Text);
            DataRow[] drSorted;
            
            if (dtTv.Rows.Count > 0)
            {
                // sort series first
                drSorted = dtTv.Select("", "SERIES_ID");
                foreach (DataRow drD in drSorted)
                {
                    if (strParent != "" && (drD["SERIES_ID"].ToString() != strParent))
                    {
                                    
                        alSQL.Add("UPDATE SHOWS SET TOTAL_ITEM='" + iChildCount + "', TITLE_TYPE='2' WHERE ID='" + strParent + "'");
                        iChildCount = 1;
                    }
                    else
                    {
                        iChildCount += 1;
                    }
                    strParent = drD["SERIES_ID"].ToString();
                }
                alSQL.Add("UPDATE SHOWS SET TOTAL_ITEM='" + iChildCount + "', TITLE_TYPE='2' WHERE ID='" + strParent + "'");

                // sort by season next
                drSorted = dtTv.Select("", "SEASON_ID");
                strParent = "";
                iChildCount = 0;
                foreach (DataRow drD in drSorted)
                {
                    if (strParent != "" && (drD["SEASON_ID"].ToString() != strParent))
                    {
                        alSQL.Add("UPDATE SHOWS SET TOTAL_ITEM='" + iChildCount + "', TITLE_TYPE='5' WHERE ID='" + strParent + "'");
                        iChildCount = 1;
                    }
                    else
                    {
                        iChildCount += 1;
                    }
                    strParent = drD["SEASON_ID"].ToString();
                }
                alSQL.Add("UPDATE SHOWS SET TOTAL_ITEM='" + iChildCount + "', TITLE_TYPE='5' WHERE ID='" + strParent + "'");

                // last, do the episodes
                foreach (DataRow drD in drSorted)
                {
                    alSQL.Add("UPDATE SHOWS SET TOTAL_ITEM='" + 1 + "', TITLE_TYPE='3' WHERE ID='" + drD["EPISODE_ID"].ToString() + "'");
                }
            }

            // wrap up
            if (alSQL.Count > 0 && NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text))
            {
                MessageBox.Show(strings.AllVideoUpdated, strings.ProcessComplete, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                SetupSeriesSeasonList();
            }
        }

        /// <summary>
        /// When a database path is set, first deletes SONG_PERSONS rows referenced by neither the
        /// album nor the song link table, then reloads NMJCommon.dtTrackArtistList. It then
        /// rebuilds cboArtistFilter with the ALL entry first, followed by the artist names.
        /// </summary>
        private void PopulateArtistCombo()
        {
            if (tbDBPath.Text != "")
            {
                // remove unused entries
                NMJCommon.ExecuteSQL("DELETE FROM SONG_PERSONS WHERE " +
                                     "SONG_PERSONS.ID NOT IN (SELECT SONG_PERSONS_SONG_ALBUMS.PERSONS_ID FROM SONG_PERSONS_SONG_ALBUMS) AND " +
                                      "SONG_PERSONS.ID NOT IN (SELECT SONG_PERSONS_SONGS.PERSONS_ID FROM SONG_PERSONS_SONGS)", tbDBPath.Text);
                NMJCommon.RefreshArtistList(tbDBPath.Text);
            }

            cboArtistFilter.Items.Clear();
            cboArtistFilter.Items.Add(strings.ALL);
            if (NMJCommon.dtTrackArtistList != null)
            {
                if (NMJCommon.dtTrackArtistList.Rows.Count > 0)
                {
                    // Sorting by NAME puts duplicate names next to each other, which the strSaved
                    // comparison needs in order to add each name once. The comparison uses the raw
                    // name, before MakeUnsafe.
                    DataRow[] drResults = NMJCommon.dtTrackArtistList.Select(null, "NAME");
                    String strSaved = "";
                    if (drResults.Length > 0)
                    {
                        foreach (DataRow drArtist in drResults)
                        {
                            if (drArtist["NAME"].ToString() != strSaved)
                                cboArtistFilter.Items.Add(NMJCommon.MakeUnsafe(drArtist["NAME"].ToString()));

                            strSaved = drArtist["NAME"].ToString();
                        }

                        // The first item is selected only when artists exist. With an empty table,
                        // the combo holds just ALL and nothing is selected.
                        cboArtistFilter.SelectedIndex = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the tree only when CheckRecordsChanged reports changes or no row is saved.
        /// Otherwise the click does nothing. The saved row and both album images are cleared before
        /// the tree is rebuilt.
        /// </summary>
        private void btFilterArtist_Click(object sender, EventArgs e)
        {
            bool RecordsChanged = CheckRecordsChanged();
            if (RecordsChanged || drSavedRow == null)
            {
                drSavedRow = null;
                pbAlbumPoster.Image = null;
                pbAlbumThumbnail.Image = null;
                PopulateTreeView();
                ClearDownMusic();
            }
        }

        /// <summary>
        /// Blanks every album and track field and resets the release date to today. The detail
        /// group boxes are disabled only when no tree node is selected, so a selected node keeps
        /// them editable.
        /// </summary>
        private void ClearDownMusic()
        {
            tbAlbumSearchTitle.Text = "";
            tbAlbumLanguage.Text = "";
            tbAlbumArtist.Text = "";
            tbAlbumTotalTracks.Text = "";
            dtpAlbumReleased.Value = DateTime.Today;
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
            if (treeView1.SelectedNode == null)
            {
                gbAlbumDetails.Enabled = false;
                gbTrackDetails.Enabled = false;
            }
        }

        /// <summary>
        /// Shows the dropped image and saves it as a quality-100 JPEG in the local music poster
        /// folder. It then writes the device-side path into POSTER on the SONG_ALBUM_POSTERS row
        /// whose ID is the selected node's Name, so a node must be selected.
        /// </summary>
        private void pbAlbumPoster_DragDrop(object sender, DragEventArgs e)
        {
            // Get the dropped image
            Image image = GetDroppedImage(e);
            if (image != null)
            {
                Size sizeImage = new Size();
                sizeImage.Height = 248;
                sizeImage.Width = 248;

                pbAlbumPoster.Image = image;
                // The file name joins the node's Name and Text and is passed through PathSafe
                // before use in both the local path and the stored path.
                string strFileName = NMJCommon.PathSafe("poster_" + treeView1.SelectedNode.Name + "_" + treeView1.SelectedNode.Text + ".jpg");
                string strFilePath = sNMJFolderPath + @"media\music\poster\" + strFileName;

                toolTip1.SetToolTip(pbPoster, strFilePath);

                // saveJpeg's returned path is kept locally, but the stored value below is rebuilt
                // from sNMJFolder and strFileName.
                strFilePath = NMJCommon.saveJpeg(strFilePath, new Bitmap(image), 100);

                string sUpdate = "UPDATE SONG_ALBUM_POSTERS SET POSTER='";
                // The "/share/" prefix is added only when both values are set, sMediaPath is "1"
                // and sMediaDB differs. For example, sMediaPath "1" with sMediaDB "0" gets the
                // prefix, and "1" with "1" does not. The same test appears in the thumbnail drop,
                // SaveAlbumArt and CleanUpImages, and the stored paths only match EntryExists
                // lookups if all four agree.
                if (sMediaPath != "" && sMediaDB != "" && sMediaPath == "1" && sMediaDB != sMediaPath)
                    sUpdate += "/share/";

                // The stored path uses sNMJFolder and forward slashes, while the file on disk was
                // written under sNMJFolderPath with backslashes.
                sUpdate += (sNMJFolder + "/media/music/poster/" + strFileName).Replace("'", "''") + "'";
                sUpdate += " WHERE ID='" + treeView1.SelectedNode.Name.Replace("'", "''") + "'";
                NMJCommon.ExecuteSQL(sUpdate, tbDBPath.Text);
            }
        }

        /// <summary>
        /// Accepts a drag as Copy when it carries HTML Format or a file drop; anything else is
        /// refused.
        /// </summary>
        private void pbAlbumPoster_DragEnter(object sender, DragEventArgs e)
        {
            string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);

            if (e.Data.GetDataPresent("HTML Format"))
                e.Effect = DragDropEffects.Copy;
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Works like the poster drop, but the image is resized to 248 by 248 first, keeping the
        /// aspect ratio when miKeepAspect is checked. The resized image is what gets saved into
        /// THUMBNAIL, while pbAlbumThumbnail keeps showing the original.
        /// </summary>
        private void pbAlbumThumbnail_DragDrop(object sender, DragEventArgs e)
        {
            // Get the dropped image
            Image image = GetDroppedImage(e);
            if (image != null)
            {

                Size sizeImage = new Size();
                sizeImage.Height = 248;
                sizeImage.Width = 248;

                pbAlbumThumbnail.Image = image;

                // Resizing reads from pbAlbumThumbnail.Image, which holds the dropped image
                // assigned just above.
                image = NMJCommon.resizeImage(pbAlbumThumbnail.Image, sizeImage, miKeepAspect.Checked);


                pbPoster.Image = image;
                string strFileName = NMJCommon.PathSafe("thumbnail_" + treeView1.SelectedNode.Name + "_" + treeView1.SelectedNode.Text + ".jpg");
                string strFilePath = sNMJFolderPath + @"media\music\thumbnail\" + strFileName;

                toolTip1.SetToolTip(pbPoster, strFilePath);

                strFilePath = NMJCommon.saveJpeg(strFilePath, new Bitmap(image), 100);

                string sUpdate = "UPDATE SONG_ALBUM_POSTERS SET THUMBNAIL='";

                if (sMediaPath != "" && sMediaDB != "" && sMediaPath == "1" && sMediaDB != sMediaPath)
                    sUpdate += "/share/";

                sUpdate += (sNMJFolder + "/media/music/thumbnail/" + strFileName).Replace("'", "''") + "'";
                sUpdate += " WHERE ID='" + treeView1.SelectedNode.Name.Replace("'", "''") + "'";
                NMJCommon.ExecuteSQL(sUpdate, tbDBPath.Text);
            }
        }

        private void pbAlbumThumbnail_DragEnter(object sender, DragEventArgs e)
        {
            string[] filenames = (string[])e.Data.GetData(DataFormats.FileDrop);
            if (e.Data.GetDataPresent("HTML Format"))
                e.Effect = DragDropEffects.Copy;
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Captures the artist text on entry so that Leave can tell whether it was edited.
        /// </summary>
        private void tbAlbumArtist_Enter(object sender, EventArgs e)
        {
            SavedArtist = tbAlbumArtist.Text;
        }

        /// <summary>
        /// Does nothing when the text is unchanged or when GetArtistID returns an empty ID.
        /// Otherwise the record is saved and the artist combo is rebuilt.
        /// </summary>
        private void tbAlbumArtist_Leave(object sender, EventArgs e)
        {
            if (SavedArtist != tbAlbumArtist.Text)
            {
                string strID = NMJCommon.GetArtistID(tbAlbumArtist.Text, tbDBPath.Text);
                if (strID != "")
                {
                    string strGrpID = NMJCommon.GetSongGroupsID(tbAlbumArtist.Text, tbDBPath.Text);

                    SaveRecord();
                    PopulateArtistCombo();
                }
            }
        }


        private void tbTrackArtist_Enter(object sender, EventArgs e)
        {
            SavedArtist = tbTrackArtist.Text;
        }

        /// <summary>
        /// Uses the selected node's Name as the song ID, so a node must be selected when the box
        /// loses focus.
        /// </summary>
        private void tbTrackArtist_Leave(object sender, EventArgs e)
        {
            UpdateTrackArtist(tbTrackArtist.Text, treeView1.SelectedNode.Name);
        }

        /// <summary>
        /// Compares against SavedArtist from the Enter handler. On a change with a non-empty artist
        /// ID, it repoints the song's ARTIST link to that ID. The combo is rebuilt only on the UI
        /// thread, because it touches controls.
        /// </summary>
        private void UpdateTrackArtist(string ArtistText, string SongID)
        {
            if (SavedArtist != ArtistText)
            {
                String strID = NMJCommon.GetArtistID(ArtistText, tbDBPath.Text);
                if (strID != "")
                {
                    NMJCommon.ExecuteSQL("UPDATE SONG_PERSONS_SONGS SET PERSONS_ID='" + strID.Replace("'", "''") + "' WHERE SONGS_ID='" + SongID.Replace("'", "''") + "' AND PERSON_TYPE='ARTIST'", tbDBPath.Text);

                    if (!this.InvokeRequired)
                        PopulateArtistCombo();
                }
            }
        }

        /// <summary>
        /// Remembers a sibling to move to afterwards: the next node, or the previous one when the
        /// album is last. It queues the album deletion plus one DeleteTrack per child node and runs
        /// them as a single batch. The album's rows leave dtTitles only if that batch succeeds, but
        /// the tree node is removed either way.
        /// </summary>
        private void cmiDeleteAlbum_Click(object sender, EventArgs e)
        {
            int iTrack = 0;
            string strNextNode = "";
            string strPrevNode = "";
            if (treeView1.SelectedNode.NextNode != null)
                strNextNode = treeView1.SelectedNode.NextNode.Name;

            if (treeView1.SelectedNode.PrevNode != null)
                strPrevNode = treeView1.SelectedNode.PrevNode.Name;

            if (strNextNode == "" && strPrevNode != "")
                strNextNode = strPrevNode;

            ArrayList alSQL = new ArrayList();
            alSQL = NMJCommon.DeleteAlbum(alSQL, treeView1.SelectedNode.Name);

            foreach (TreeNode n in treeView1.SelectedNode.Nodes)
            {
                alSQL = DeleteTrack(alSQL, n.Name, treeView1.SelectedNode.Name, tbDBPath.Text);
                iTrack += 1;
            }

            if (alSQL.Count > 0)
            {
                bool blRes = false;
                blRes = NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                if(blRes)
                {
                    DataRow[] drResults = dtTitles.Select("ALBUMS_ID='" + treeView1.SelectedNode.Name + "'");
                    foreach (DataRow dr in drResults)
                        dtTitles.Rows.Remove(dr);
                }
            }

            // blNodeMoving is held true while the node is removed and the counts are shown, and
            // ndPrevNode is cleared beforehand.
            blNodeMoving = true;
            ndPrevNode = null;
            if (treeView1.SelectedNode != null)
                treeView1.SelectedNode.Remove();

            // GetNodeCount(false) counts top-level album nodes and GetNodeCount(true) counts all
            // nodes, so the difference is the track count. For example, 3 albums holding 10 tracks
            // give 13 - 3 = 10.
            lbMessages.Text = String.Format(strings.MusicTotals, treeView1.GetNodeCount(false).ToString(), (treeView1.GetNodeCount(true) - treeView1.GetNodeCount(false)).ToString());
            blNodeMoving = false;

            PopulateArtistCombo();
            if (strNextNode != "")
                ExpandNode(strNextNode, 0, false);
        }


        /// <summary>
        /// Picks the next or previous sibling the same way as album deletion, and passes the parent
        /// album's Name to DeleteTrack. The node is removed and the combo refreshed only when
        /// statements were queued, even if ExecuteSQL then fails. dtTitles rows are dropped only on
        /// success.
        /// </summary>
        private void cmiDeleteTrack_Click(object sender, EventArgs e)
        {
            string strNextNode = "";
            string strprevNode = "";
            if(treeView1.SelectedNode.NextNode != null)
                strNextNode = treeView1.SelectedNode.NextNode.Name;
            if (treeView1.SelectedNode.PrevNode != null)
                strprevNode = treeView1.SelectedNode.PrevNode.Name;

            if (strNextNode == "" && strprevNode != "")
                strNextNode = strprevNode;

            ArrayList alSQL = new ArrayList();
            alSQL = DeleteTrack(alSQL, treeView1.SelectedNode.Name, treeView1.SelectedNode.Parent.Name, tbDBPath.Text);

            if (alSQL.Count > 0)
            {
                if (NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text))
                {
                    DataRow[] drResults = dtTitles.Select("ID='" + treeView1.SelectedNode.Name + "'");
                    foreach (DataRow dr in drResults)
                        dtTitles.Rows.Remove(dr);
                }

                PopulateArtistCombo();
                treeView1.SelectedNode.Remove();
                if (strNextNode != "")
                    ExpandNode(strNextNode, 1, true);
            }
        }

        /// <summary>
        /// Keeps tabControl1 disabled while the modal options dialog is open and while the chosen
        /// rebuilds run: video indexing first, then music. Each rebuild runs only if the dialog was
        /// not cancelled and its option was chosen. The completion message appears only when at
        /// least one option was chosen.
        /// </summary>
        private void RebuildIndex()
        {
            frmVidMusic frmOptions = new frmVidMusic();
            frmOptions.StartPosition = FormStartPosition.CenterParent;
            tabControl1.Enabled = false;
            frmOptions.ShowDialog();

            if(!frmOptions.Cancelled && frmOptions.ProcessVideo)
                NMJCommon.IndexTitle("", "**INDEX_ALL**", "", tbDBPath.Text);

            if (!frmOptions.Cancelled && frmOptions.ProcessMusic)
                NMJCommon.FixMusic(tbDBPath.Text);


            if (!frmOptions.Cancelled)
            {
                if (frmOptions.ProcessMusic || frmOptions.ProcessVideo)
                    MessageBox.Show(strings.IndexRebuildComplete, strings.RebuildComplete, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            tabControl1.Enabled = true;
        }

        /// <summary>
        /// Opens frmAddAudio preset with the mode, database path, track-number prefix option and,
        /// when it is not blank, the current folder. If the dialog reports Updated, the returned
        /// cover is saved for the new album, the combo and tree are rebuilt, and the new album is
        /// expanded.
        /// </summary>
        private void tsbAddAlbum_Click(object sender, EventArgs e)
        {
            string strFolderPath = "";
            frmAddAudio frmAddtoDB = new frmAddAudio();

            frmAddtoDB.sMode = strings.AddAlbum;
            frmAddtoDB.sDBConnString = tbDBPath.Text;
            frmAddtoDB.TagTrackNo = miPrefixTrackNumber.Checked;
            frmAddtoDB.StartPosition = FormStartPosition.CenterParent;

            strFolderPath = GetCurrentFolder();
            if (strFolderPath.Trim() != "")
                frmAddtoDB.CurrentFolder = strFolderPath;

            frmAddtoDB.ShowDialog();

            if (frmAddtoDB.Updated)
            {
                SaveAlbumArt(frmAddtoDB.sAlbumID, frmAddtoDB.sCoverImage, frmAddtoDB.sTitle, null);

                PopulateArtistCombo();
                PopulateTreeView();
                ExpandNode(frmAddtoDB.sAlbumID, 0, true);
            }

            frmAddtoDB.Close();
        }

        /// <summary>
        /// The source image comes from img when it is non-null, cloned; otherwise it is the first
        /// piece of the base64 text in Image. A full-size poster and a 248 by 248 thumbnail are
        /// written under the local folders, then both device paths are stored on the album's
        /// SONG_ALBUM_POSTERS row. Any exception ends the method without a message, so a failure
        /// after the first save leaves files with no database update.
        /// </summary>
        private void SaveAlbumArt(string AlbumID, string Image, string AlbumName, Image img)
        {
            if (Image != "" || img != null)
            {
                try
                {
                    Image image;
                    Size sizeImage = new Size();
                    sizeImage.Height = 248;
                    sizeImage.Width = 248;

                    // convert the string into image and save
                    ArrayList alArt;
                    if (img == null)
                    {
                        alArt = NMJCommon.SplitBase64(Image);
                        image = NMJCommon.Base64ToImage(alArt[0].ToString());
                    }
                    else
                        image = (System.Drawing.Image)img.Clone();


                    // Colons are dropped from the album name, then the Replace calls swap ' / < >
                    // & ? for underscores and remove double quotes. For example, "Rock/Roll?"
                    // becomes "Rock_Roll_".
                    string sFileName = AlbumID + "_" + NMJCommon.MakeUnsafe(AlbumName.Replace(":", "")) + ".jpg";
                    sFileName = sFileName.Replace("'", "_");
                    sFileName = sFileName.Replace("\"", "");
                    sFileName = sFileName.Replace("/", "_");
                    sFileName = sFileName.Replace("<", "_");
                    sFileName = sFileName.Replace(">", "_");
                    sFileName = sFileName.Replace("&", "_");
                    sFileName = sFileName.Replace("?", "_");
                    sFileName = NMJCommon.MakeFileSafe(sFileName);
                    // Poster and thumbnail share one file name and differ only in folder and
                    // prefix.
                    string strSavePath = sNMJFolderPath + @"media\music\poster\poster_" + sFileName;
                    string strSavePath2 = sNMJFolderPath + @"media\music\thumbnail\thumbnail_" + sFileName;

                    // The poster is saved before the resize because the next step replaces image
                    // with the smaller copy.
                    strSavePath = NMJCommon.saveJpeg(strSavePath, new Bitmap(image), 100);

                    image = NMJCommon.resizeImage(image, sizeImage, miKeepAspect.Checked);
                    strSavePath2 = NMJCommon.saveJpeg(strSavePath2, new Bitmap(image), 100);

                    // The stored paths are rebuilt from sNMJFolder with forward slashes; the local
                    // paths that saveJpeg returned are not used.
                    strSavePath = sNMJFolder + "/media/music/poster/poster_" + sFileName;
                    strSavePath2 = sNMJFolder + "/media/music/thumbnail/thumbnail_" + sFileName;

                    if (sMediaPath != "" && sMediaDB != "" && sMediaPath == "1" && sMediaDB != sMediaPath)
                    {
                        strSavePath = "/share/" + strSavePath;
                        strSavePath2 = "/share/" + strSavePath2;
                    }

                    // CREATE_TIME and MODIFY_TIME are both set to the current time on every save,
                    // so an earlier CREATE_TIME is overwritten.
                    NMJCommon.ExecuteSQL("UPDATE SONG_ALBUM_POSTERS SET POSTER='" + strSavePath.Replace("'", "''") + "', THUMBNAIL='" + strSavePath2.Replace("'", "''") + "', CREATE_TIME='" + NMJCommon.Now() + "', MODIFY_TIME='" + NMJCommon.Now() + "' where ID='" + AlbumID.Replace("'", "''") + "'", tbDBPath.Text);
                }
                catch (Exception ex)
                {
                    ex.ToString();
                    return;
                }

            }
        }

        /// <summary>
        /// Lets the user pick several audio files for the selected album, with backslashes
        /// replacing forward slashes in the paths. AddTrack inserts the songs itself and returns
        /// the link statements, which run here, followed by an artist list reload and a tree
        /// rebuild. The album ID is read before the rebuild so the album can be expanded again
        /// afterwards.
        /// </summary>
        private void cmiAddTrack_Click(object sender, EventArgs e)
        {
            ArrayList alSQL = new ArrayList();

            openFileDialog1.Filter = AudioFilter;
            openFileDialog1.Multiselect = true;
            String strFolderPath = GetCurrentFolder();
            if (strFolderPath.Trim() != "")
                openFileDialog1.InitialDirectory = strFolderPath;

            DialogResult result = openFileDialog1.ShowDialog(); // Show the dialog.

            if (result == DialogResult.OK) // Test result.
            {
                alSQL = AddTrack(alSQL, treeView1.SelectedNode.Name, Array.ConvertAll(openFileDialog1.FileNames, s => s.Replace('/', '\\')));
                if (alSQL.Count > 0)
                {
                    string strID = treeView1.SelectedNode.Name;
                    toolStripStatusLabel1.Text = strings.FinalizingUpdate + "...";
                    statusStrip1.Update();
                    NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                    NMJCommon.RefreshArtistList(tbDBPath.Text);
                    PopulateTreeView();
                    ExpandNode(strID, 0, true);
                }
            }
            // The dialog is shared, so multi-select is turned off again whatever the user chose.
            openFileDialog1.Multiselect = false;
            toolStripStatusLabel1.Text = strings.Ready + "...";
            statusStrip1.Update();
        }

        /// <summary>
        /// For each path not already in dtTitles, reads the media info, inserts a SONGS row at
        /// once, and looks up the new ID. It then appends album, genre, artist and composer link
        /// inserts to alSQL and returns the list for the caller to run. Song rows therefore exist
        /// even if that list is never run. Progress goes through bwProgressBar as "percent,
        /// stage|text|-1" when off the UI thread, and to the status bar otherwise.
        /// </summary>
        public ArrayList AddTrack(ArrayList alSQL, string AlbumID, string[] TrackPaths)
        {
            ArrayList alResults = new ArrayList();
            string sArtistID, sGenreID, sSongInsert, sComposerID;
            string sSongID;
            // The timestamp is taken once before the loop, so every song inserted in this call
            // shares it, and the ID lookup below matches on it.
            string strToday = NMJCommon.Now();
            string[] strPath;

            // loop throuh each file and get their media info
            foreach (string TrackPath in TrackPaths)
            {
                // From the converted path, element 3 is stored as PATH and used for the duplicate
                // check, and element 0 is stored as SCAN_DIRS_ID.
                strPath = NMJCommon.WindowsToPCHPath(TrackPath, tbDBPath.Text);
                DataRow[] drResults = dtTitles.Select("PATH='" + NMJCommon.MakeLikeSafe(strPath[3]) + "'");
                if (drResults.Length == 0)
                {
                    if (TrackPath != "")
                    {
                        if (this.InvokeRequired)
                            bwProgressBar.ReportProgress(0, strings.Selecting + "|" + strings.GettingMediaInfo + ":" + TrackPath + "...|-1");
                        else
                        {
                            toolStripStatusLabel1.Text = strings.GettingMediaInfo + ":" + TrackPath;
                            statusStrip1.Update();

                            if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum)
                                toolStripProgressBar1.Value = toolStripProgressBar1.Value + 1;
                        }
                        alResults = NMJCommon.GetAudioMediaInfo(TrackPath);
                    }

                    string strTitle = strings.UnknownTitle;
                    String strTrackPos = "0";
                    // More than eight entries count as real media info. Index 1 is the title, 2
                    // the track position, 3 the format, 4 the runtime, 5 the size, 6 the bit rate,
                    // 7 the artist, 8 the genre, 12 the release date and 13 the composer.
                    // Otherwise a placeholder row is inserted with "Unknown Title", 'UNK', zeros
                    // and the artist "Unknown".
                    if (alResults.Count > 8)
                    {
                        sArtistID = NMJCommon.GetArtistID(NMJCommon.ProcessArticle(alResults[7].ToString()), tbDBPath.Text);

                        if (this.InvokeRequired)
                            bwProgressBar.ReportProgress(50, strings.Adding + "|" + strings.AddingTrack + ":" + alResults[1].ToString() + "...|-1");
                        else
                        {
                            toolStripStatusLabel1.Text = strings.AddingTrack + ":" + alResults[1].ToString();
                            statusStrip1.Update();
                        }

                        // The track position stays "0" when the tag is empty.
                        if (alResults[2].ToString() != "")
                            strTrackPos = alResults[2].ToString();

                        strTitle = alResults[1].ToString();

                        if (miPrefixTrackNumber.Checked && alResults[2].ToString().Trim() != "")
                        {
                            // With prefixing on, track "3" gives the title "03 Song", while "12"
                            // stays "12 Song".
                            strTitle = strTrackPos.PadLeft(2, '0') + " " + strTitle;
                        }

                        sSongInsert = "INSERT INTO SONGS (PATH, TITLE, SEARCH_TITLE, RUNTIME, FORMAT, SIZE, BIT_RATE, CREATE_TIME, UPDATE_STATE, TRACK_POSITION, SCAN_DIRS_ID, RELEASE_DATE) VALUES ('" +
                                    NMJCommon.MakeFileSafe(strPath[3]) + "', '" + NMJCommon.MakeSafe(strTitle) + "', '" +
                                    NMJCommon.MakeSafe(NMJCommon.ProcessArticle(alResults[1].ToString())) + "', '" +
                                    NMJCommon.MakeSafe(alResults[4].ToString()) + "', '" + NMJCommon.MakeSafe(alResults[3].ToString()) + "', '" +
                                    NMJCommon.MakeSafe(alResults[5].ToString()) + "', '" + NMJCommon.MakeSafe(alResults[6].ToString()) + "', '" + strToday +
                                    "', '6', '" + strTrackPos.Replace("'", "''") + "','" + Convert.ToString(strPath[0]).Replace("'", "''") + "','" + Convert.ToString(alResults[12]).Replace("'", "''") + "')";
                    }
                    else
                    {
                                sSongInsert = "INSERT INTO SONGS (PATH,  TITLE, SEARCH_TITLE, RUNTIME, FORMAT, SIZE, BIT_RATE, CREATE_TIME, UPDATE_STATE, TRACK_POSITION, SCAN_DIRS_ID, RELEASE_DATE) VALUES ('" +
                                    NMJCommon.MakeFileSafe(strPath[3]) + "', '" + "Unknown Title', '" + "Unknown Title', '0', 'UNK', '0', '0', '" + strToday +
                                    "', '6', '" + strTrackPos.Replace("'", "''") + "','" + Convert.ToString(strPath[0]).Replace("'", "''") + "','" + Convert.ToString(alResults[12]).Replace("'", "''") + "')";
                                sArtistID = NMJCommon.GetArtistID("Unknown", tbDBPath.Text);

                    }
                    NMJCommon.ExecuteSQL(sSongInsert, tbDBPath.Text);

                    if (this.InvokeRequired)
                        bwProgressBar.ReportProgress(75, strings.AddingToAlbum + "|" + alResults[0].ToString() + "...|-1");

                    // The new song's ID is found by matching title, shared creation time and track
                    // position, and taking the largest matching ID.
                    sSongID = System.Convert.ToString(NMJCommon.GetDBObject("SELECT MAX(ID) FROM SONGS WHERE TITLE='" + NMJCommon.MakeSafe(strTitle) + "' AND CREATE_TIME='" + strToday + "' AND TRACK_POSITION='" + strTrackPos.Replace("'", "''") + "' ORDER BY ID LIMIT 1", tbDBPath.Text));

                    // SEQUENCE takes the raw track tag, which can be empty even when
                    // TRACK_POSITION fell back to "0".
                    alSQL.Add("INSERT INTO SONG_ALBUMS_SONGS (ALBUMS_ID, SONGS_ID, SEQUENCE) VALUES('" + AlbumID.Replace("'", "''") + "', '" + sSongID.Replace("'", "''") + "', '" + alResults[2].ToString().Replace("'", "''") + "')");

                    if (this.InvokeRequired)
                        bwProgressBar.ReportProgress(75, strings.Adding + "|Genre...|-1");

                    // Genre, artist and composer links are queued only when their lookups return a
                    // non-empty ID.
                    sGenreID = NMJCommon.GetMusicGenreID(alResults[8].ToString(), tbDBPath.Text);
                    if (sGenreID != "")
                        alSQL.Add("INSERT INTO SONG_GENRES_SONGS (SONGS_ID, GENRES_ID) VALUES('" + sSongID + "', '" + sGenreID + "')");

                    if (sArtistID != "")
                        alSQL.Add("INSERT INTO SONG_PERSONS_SONGS (PERSONS_ID, SONGS_ID, PERSON_TYPE) VALUES('" + sArtistID + "', '" + sSongID + "', 'ARTIST')");

                    sComposerID = NMJCommon.GetArtistID(NMJCommon.ProcessArticle(alResults[13].ToString()), tbDBPath.Text);
                    if (sComposerID != "")
                        alSQL.Add("INSERT INTO SONG_PERSONS_SONGS (PERSONS_ID, SONGS_ID, PERSON_TYPE) VALUES('" + sComposerID + "', '" + sSongID + "', 'COMPOSER')");
                }
            }


            if (this.InvokeRequired)
                bwProgressBar.ReportProgress(100, "|" + strings.Complete + "...|-1");
            else
            {
                toolStripStatusLabel1.Text = strings.Complete;
                statusStrip1.Update();
            }

            return alSQL;
        }

        #region CLEANUP USER IMAGES
        /// <summary>
        /// Finds the media folder by cutting tbDBPath.Text at its last "\media.db" and appending
        /// "\media", then lists the .jpg files in media\section\type. For example,
        /// "C:\nmj\media.db" with "music" and "poster" gives "C:\nmj\media\music\poster". An empty
        /// list comes back when an argument is empty or the folder is missing.
        /// </summary>
        private System.Collections.ArrayList GetFileList(string sSection, string sType)
        {
            System.Collections.ArrayList alFiles = new ArrayList();

            alFiles.Clear();
            // The cut happens before the emptiness checks, so the path must contain "\media.db"
            // here. This local sMediaPath hides the form field of the same name used for the
            // "/share/" test.
            string sMediaPath = tbDBPath.Text.Substring(0, tbDBPath.Text.LastIndexOf(@"\media.db"));
            sMediaPath += @"\media";

            if (sSection != "" && sType != "" && tbDBPath.Text != "")
            {
                DirectoryInfo dir = new DirectoryInfo(sMediaPath + @"\" + sSection + @"\" + sType);
                if (Directory.Exists(dir.ToString()))
                {
                    FileInfo[] rgFiles = dir.GetFiles("*.jpg");
                    foreach (FileInfo fi in rgFiles)
                    {
                        alFiles.Add((fi.Directory + @"\" + fi.Name).Replace('/', '\\'));
                    }
                }
                else
                    MessageBox.Show(String.Format(strings.DirectoryNotExist, dir.ToString()));
            }

            return alFiles;
        }

        /// <summary>
        /// Rebuilds, for each file, the path string the save methods store, and checks whether any
        /// poster row holds it. Unreferenced files go to BackupImage, and a false result from it
        /// stops the whole run with the progress bar left where it was.
        /// </summary>
        private void CleanUpImages(System.Collections.ArrayList alFileList, string sSection, string sType)
        {
            toolStripProgressBar1.Maximum = alFileList.Count;
            toolStripProgressBar1.Step = 10;
            int iLoop = 0;
            string strDBEntry = "";

            foreach (string sFile in alFileList)
            {
                toolStripStatusLabel2.Text = strings.Checking + ": " + sFile;
                toolStrip1.Update();
                Application.DoEvents();

                strDBEntry = "";
                if (sMediaPath != "" && sMediaDB != "" && sMediaPath == "1" && sMediaDB != sMediaPath)
                    strDBEntry = "/share/";

                strDBEntry += sNMJFolder + @"/media/";

                // The offset 7 is the length of "\media\", so only the part after the media folder
                // is kept. With no prefix, "...\media\music\poster\p.jpg" becomes sNMJFolder +
                // "/media/music/poster/p.jpg" once the slashes are flipped.
                strDBEntry += sFile.Substring(sFile.LastIndexOf(@"\media\") + 7);

                strDBEntry = strDBEntry.Replace(@"\", @"/");

                if (!EntryExists(sSection, strDBEntry))
                {
                    if (!BackupImage(sFile))
                        return;
                }

                iLoop += 1;
                // Value is clamped so it never passes Maximum, which would throw.
                if (iLoop > toolStripProgressBar1.Maximum)
                    iLoop = toolStripProgressBar1.Maximum;

                toolStripProgressBar1.Value = iLoop;
            }
        }

        /// <summary>
        /// The "video" section checks POSTER, THUMBNAIL and WALLPAPER in VIDEO_POSTERS; any other
        /// section checks POSTER and THUMBNAIL in SONG_ALBUM_POSTERS. The match is exact, so the
        /// prefix and slashes must equal what was stored. A non-null first value counts as found.
        /// </summary>
        private bool EntryExists(string sField, string sDBEntry)
        {
            sDBEntry = sDBEntry.Replace("'", "''");
            string strSQL = "";
            bool blResults = false;

            if (sField == "video")
            {
                strSQL = "SELECT * FROM VIDEO_POSTERS WHERE POSTER='" + sDBEntry + "' OR THUMBNAIL='" + sDBEntry + "' OR WALLPAPER='" + sDBEntry + "' LIMIT 1";
            }
            else
            {
                strSQL = "SELECT * FROM SONG_ALBUM_POSTERS WHERE POSTER='" + sDBEntry + "' OR THUMBNAIL='" + sDBEntry + "' LIMIT 1";
            }

            object objResults = NMJCommon.GetDBObject(strSQL, tbDBPath.Text);
            if (objResults != null)
                blResults = true;

            return blResults;
        }
        #endregion
    }
}
