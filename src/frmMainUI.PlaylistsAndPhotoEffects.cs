/*
 * Handles the main form's toolbar and playlist grid actions, plus the photo-effect preview and
 * save path. Playlist edits change three things side by side: the SQLite tables through
 * NMJCommon.ExecuteSQL, the in-memory dtTitles rows, and the dgPlaylist cells, all keyed by
 * treeView1.SelectedNode.Name as the playlist ID. Up and down arrow keys on the playlist tab are
 * sent through ProcessCmdKey to the move handlers, because the grid's own key events are
 * swallowed. Photo actions read the image path from drSavedRow, preview effects in pbPhoto, and
 * save the result over the source file along with a resized preview and thumbnail.
 */
#undef TRACE
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using System.DirectoryServices;
using System.Data.SQLite;



namespace NMJToolbox2
{
    public partial class frmMainUI : System.Windows.Forms.Form
    {

        #region "Subtitles codes"

        private void tsbEditSubtitles_Click(object sender, EventArgs e)
        {
            // Only a movie node at tree level 1 on tab 0, or a TV node at level 2 on tab 1, opens
            // the editor; any other tab or level does nothing.
            if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 1)
            {
                this.EditSubtitles("Movie");
            }
            else if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 2)
            {
                this.EditSubtitles("TV");
            }
        }

        #endregion

        #region "Report codes "

        /// <summary>
        /// Opens the report dialog only when the tree has nodes, so an empty section never produces
        /// a report.
        /// </summary>
        private void tsbReport_Click(object sender, EventArgs e)
        {
            if (treeView1.Nodes.Count > 0)
            {
                frmReport fmReport = new frmReport();
                fmReport.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
                // Tabs 0 to 2 map to a section name; any other tab leaves SectionType as the
                // dialog set it, and the check below then skips showing it.
                switch (tabControl1.SelectedIndex)
                {
                    case 0:
                        fmReport.SectionType = "Movies";
                        break;
                    case 1:
                        fmReport.SectionType = "TVShows";
                        break;
                    case 2:
                        fmReport.SectionType = "Music";
                        break;
                }

                if (fmReport.SectionType != "")
                {
                    // DataTable.Copy gives the report its own rows and schema, so anything the
                    // report changes does not touch dtTitles.
                    fmReport.dtData = dtTitles.Copy();
                    fmReport.ShowDialog();
                }
                fmReport.Close();
            }
        }

        #endregion

        #region "Scan animations and report"

        /// <summary>
        /// Hands the scan dialog the database path and the video and audio filters, then blocks
        /// until it closes.
        /// </summary>
        private void tsbScanReport_Click(object sender, EventArgs e)
        {
            frmScan fmScan=new frmScan();
            fmScan.StartPosition=System.Windows.Forms.FormStartPosition.CenterParent;
            fmScan.DBPath=tbDBPath.Text;
            fmScan.VideoFilter=VideoFilesFilter;
            fmScan.AudioFilter = AudioFilter;
            fmScan.ShowDialog();
        }

        #endregion

        #region "Playlist move up"

        /*Move any selected tracks up*/
        private void btUp_Click(object sender, EventArgs e)
        {
            int RowCount;
            RowCount = dgPlaylist.CurrentRow.Index;
            ArrayList alPostSeq = new ArrayList();
            ArrayList alSQL = new ArrayList();
            // Nothing moves when the first row is selected, because a selected row is swapped with
            // the row above it and row 0 has none. This also keeps Count - 1 from going below zero
            // in the loop.
            if (dgPlaylist.RowCount > 0 && !dgPlaylist.Rows[0].Selected)
            {
                if (dgPlaylist.SelectedRows.Count > 0)
                {
                    // Walks top to bottom. With rows 1 and 2 selected, row 1 swaps with row 0
                    // first, then row 2 swaps with the new row 1, so the whole block moves up by
                    // one and keeps its order.
                    for (int Count = 0; Count < dgPlaylist.Rows.Count; Count++)
                    {
                        if (dgPlaylist.Rows[Count].Selected)
                        {
                            /*SQL to update playlist sequencing */
                            alSQL.Add("UPDATE SONG_PLS_ITEM SET SEQUENCE=SEQUENCE - 1 WHERE SONG_PLS_ITEM.PLS_ID='" + treeView1.SelectedNode.Name + "' AND SONG_PLS_ITEM.ID='" + dgPlaylist.Rows[Count].Cells[2].Value.ToString() + "' AND SONG_PLS_ITEM.SEQUENCE='" + dgPlaylist.Rows[Count].Cells[0].Value.ToString() + "'");
                            // The two statements trade sequence numbers between the selected item
                            // and the one above it. Example with sequences 1 and 2: the selected
                            // item goes from 2 to 1 and the other from 1 to 2. Later pairs match
                            // on values the earlier pairs write, so the list must be applied in
                            // the order it is built.
                            alSQL.Add("UPDATE SONG_PLS_ITEM SET SEQUENCE=SEQUENCE + 1 WHERE SONG_PLS_ITEM.PLS_ID='" + treeView1.SelectedNode.Name + "' AND SONG_PLS_ITEM.ID='" + dgPlaylist.Rows[Count - 1].Cells[2].Value.ToString() + "' AND SONG_PLS_ITEM.SEQUENCE='" + dgPlaylist.Rows[Count - 1].Cells[0].Value.ToString() + "'");
                            /*update record in data table */
                            DataRow[] rows = this.dtTitles.Select("PLS_ID='" + treeView1.SelectedNode.Name + "' AND ID1='" + dgPlaylist.Rows[Count].Cells[2].Value.ToString() + "' AND SEQUENCE='" + dgPlaylist.Rows[Count].Cells[0].Value.ToString() + "'", "");
                            if (rows.Length > 0)
                            {
                                rows[0]["SEQUENCE"] = (Convert.ToInt32(dgPlaylist.Rows[Count].Cells[0].Value) - 1).ToString();
                                rows[0]["REALSEQ"] = Convert.ToInt32(dgPlaylist.Rows[Count].Cells[0].Value) - 1;
                            }
                            // The row above takes the selected row's old sequence, as text in
                            // SEQUENCE and as a number in REALSEQ, which is the column the table
                            // is sorted by.
                            rows = this.dtTitles.Select("PLS_ID='" + treeView1.SelectedNode.Name + "' AND ID1='" + dgPlaylist.Rows[Count - 1].Cells[2].Value.ToString() + "' AND SEQUENCE='" + dgPlaylist.Rows[Count - 1].Cells[0].Value.ToString() + "'", "");
                            if (rows.Length > 0)
                            {
                                rows[0]["SEQUENCE"] = dgPlaylist.Rows[Count].Cells[0].Value.ToString();
                                rows[0]["REALSEQ"] = Convert.ToInt32(dgPlaylist.Rows[Count].Cells[0].Value);
                            }
                            /*Update playlist track listing */
                            string s_Temp;
                            // Only the display value and item ID in columns 1 and 2 are swapped.
                            // Column 0 stays with the grid position, so each row still shows the
                            // sequence number its position now has.
                            string s_Temp2;
                            s_Temp = dgPlaylist.Rows[Count].Cells[1].Value.ToString();
                            s_Temp2 = dgPlaylist.Rows[Count].Cells[2].Value.ToString();
                            dgPlaylist.Rows[Count].Cells[1].Value = dgPlaylist.Rows[Count - 1].Cells[1].Value;
                            dgPlaylist.Rows[Count].Cells[2].Value = dgPlaylist.Rows[Count - 1].Cells[2].Value;
                            dgPlaylist.Rows[Count - 1].Cells[1].Value = s_Temp;
                            dgPlaylist.Rows[Count - 1].Cells[2].Value = s_Temp2;
                            // Remembers the new position of each moved item so the selection can
                            // follow the items after the loop.
                            alPostSeq.Add((Count - 1));
                        }
                    }
                    if (alSQL.Count > 0)
                    {
                        // All statements for every moved row run in one call, after the grid and
                        // dtTitles are already updated.
                        NMJCommon.ExecuteSQL(alSQL, this.tbDBPath.Text);
                    }
                    // Selection is cleared only after the loop, because the loop relies on
                    // Selected flags staying put while rows swap.
                    dgPlaylist.ClearSelection();
                    foreach (int RowName in alPostSeq)
                    {
                        dgPlaylist.Rows[RowName].Selected = true;
                    }
                }
            }
        }

        /// <summary>
        /// Catches Up and Down before the grid sees them, but only when tab 3 is active and
        /// dgPlaylist has focus, and turns them into the move-up and move-down actions.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            try
            {
                // WParam carries the virtual key code of the key message; comparing it to Keys.Up
                // ignores any modifier keys held with it.
                if (msg.WParam.ToInt32() == (int)Keys.Up && tabControl1.SelectedIndex == 3 && dgPlaylist.Focused)
                {
                    btUp_Click(this, System.EventArgs.Empty);
                }
                else if (msg.WParam.ToInt32() == (int)Keys.Down && tabControl1.SelectedIndex == 3 && dgPlaylist.Focused)
                {
                    btDown_Click(this, System.EventArgs.Empty);
                }
                else
                {
                    // Every other key goes straight to the base handler.
                    return base.ProcessCmdKey(ref msg, keyData);
                }
            }
            catch (Exception ex)
            {
                // A failure in a move handler is shown to the user and not rethrown. The key still
                // reaches the base handler below.
                MessageBox.Show(strings.OverriddenKeyEventsError + ex.Message);
            }
            // After a handled Up or Down, or after an error, control falls through to here, so the
            // base handler also gets the key.
            return base.ProcessCmdKey(ref msg, keyData);
        }
        #endregion

        #region "Playlist move down"

        /*move selected songs down*/
        private void btDown_Click(object sender, EventArgs e)
        {
            int RowCount;
            RowCount = dgPlaylist.CurrentRow.Index;
            ArrayList alPostSeq = new ArrayList();
            ArrayList alSQL = new ArrayList();
            // Mirror of the move-up guard: a selected last row blocks the move, which also keeps
            // Count + 1 inside the grid.
            if (dgPlaylist.RowCount > 0 && !dgPlaylist.Rows[dgPlaylist.Rows.Count - 1].Selected)
            {
                if (dgPlaylist.SelectedRows.Count > 0)
                {
                    // Walks bottom to top so that a selected block of rows moves down as one unit;
                    // walking top down would swap one item past the others in the block.
                    for (int Count = dgPlaylist.Rows.Count - 1; Count >= 0; Count--)
                    {
                        if (dgPlaylist.Rows[Count].Selected)
                        {
                            /*SQL to update playlist sequencing */
                            alSQL.Add("UPDATE SONG_PLS_ITEM SET SEQUENCE=SEQUENCE + 1 WHERE SONG_PLS_ITEM.PLS_ID='" + treeView1.SelectedNode.Name + "' AND SONG_PLS_ITEM.ID='" + dgPlaylist.Rows[Count].Cells[2].Value.ToString() + "' AND SONG_PLS_ITEM.SEQUENCE='" + dgPlaylist.Rows[Count].Cells[0].Value.ToString() + "'");
                            // The selected item's sequence goes up by one and the row below it
                            // goes down by one. Example with 4 and 5: the selected item becomes 5
                            // and the other becomes 4.
                            alSQL.Add("UPDATE SONG_PLS_ITEM SET SEQUENCE=SEQUENCE - 1 WHERE SONG_PLS_ITEM.PLS_ID='" + treeView1.SelectedNode.Name + "' AND SONG_PLS_ITEM.ID='" + dgPlaylist.Rows[Count + 1].Cells[2].Value.ToString() + "' AND SONG_PLS_ITEM.SEQUENCE='" + dgPlaylist.Rows[Count + 1].Cells[0].Value.ToString() + "'");
                            /*update record in data table */
                            DataRow[] rows = this.dtTitles.Select("PLS_ID='" + treeView1.SelectedNode.Name + "' AND ID1='" + dgPlaylist.Rows[Count].Cells[2].Value.ToString() + "' AND SEQUENCE='" + dgPlaylist.Rows[Count].Cells[0].Value.ToString() + "'", "");
                            if (rows.Length > 0)
                            {
                                rows[0]["SEQUENCE"] = (Convert.ToInt32(dgPlaylist.Rows[Count].Cells[0].Value) + 1).ToString();
                                rows[0]["REALSEQ"] = Convert.ToInt32(dgPlaylist.Rows[Count].Cells[0].Value) + 1;
                            }
                            rows = this.dtTitles.Select("PLS_ID='" + treeView1.SelectedNode.Name + "' AND ID1='" + dgPlaylist.Rows[Count + 1].Cells[2].Value.ToString() + "' AND SEQUENCE='" + dgPlaylist.Rows[Count + 1].Cells[0].Value.ToString() + "'", "");
                            if (rows.Length > 0)
                            {
                                rows[0]["SEQUENCE"] = dgPlaylist.Rows[Count].Cells[0].Value.ToString();
                                rows[0]["REALSEQ"] = Convert.ToInt32(dgPlaylist.Rows[Count].Cells[0].Value);
                            }
                            /*Update playlist track listing */
                            string s_Temp;
                            string s_Temp2;
                            s_Temp = dgPlaylist.Rows[Count].Cells[1].Value.ToString();
                            s_Temp2 = dgPlaylist.Rows[Count].Cells[2].Value.ToString();
                            dgPlaylist.Rows[Count].Cells[1].Value = dgPlaylist.Rows[Count + 1].Cells[1].Value;
                            dgPlaylist.Rows[Count].Cells[2].Value = dgPlaylist.Rows[Count + 1].Cells[2].Value;
                            dgPlaylist.Rows[Count + 1].Cells[1].Value = s_Temp;
                            dgPlaylist.Rows[Count + 1].Cells[2].Value = s_Temp2;
                            // The moved item now sits at Count + 1, so that row is reselected
                            // after the loop.
                            alPostSeq.Add((Count + 1));
                        }
                    }
                    if (alSQL.Count > 0)
                    {
                        NMJCommon.ExecuteSQL(alSQL, this.tbDBPath.Text);
                    }
                    dgPlaylist.ClearSelection();
                    foreach (int RowName in alPostSeq)
                    {
                        dgPlaylist.Rows[RowName].Selected = true;
                    }
                }
            }
        }

        #endregion

        #region "Playlist add"

        /// <summary>
        /// drSavedRow[0] is taken as the current playlist's ID. The grid is cleared only when the
        /// dialog returns at least one song, so cancelling leaves the list as it was.
        /// </summary>
        private void btAdd_Click(object sender, EventArgs e)
        {
            ArrayList alSongIDs = new ArrayList();
            alSongIDs = GetNewPlaylistTracks(drSavedRow[0].ToString());
            if (alSongIDs.Count > 0)
            {
                this.dgPlaylist.Rows.Clear();
                AddPlaylistTracks(alSongIDs, drSavedRow[0].ToString());
            }
        }
        /// <summary>
        /// Shows the track picker modally and reads its song list after it closes. An empty
        /// PlaylistID is used when the playlist does not exist yet.
        /// </summary>
        private ArrayList GetNewPlaylistTracks(string PlaylistID)
        {
            frmPlaylistAdd fmPlaylistAdd = new frmPlaylistAdd();
            fmPlaylistAdd.PlaylistID = PlaylistID;
            fmPlaylistAdd.DBPath = tbDBPath.Text;
            fmPlaylistAdd.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            fmPlaylistAdd.ShowDialog();
            ArrayList alSongIDs = fmPlaylistAdd.alSongs;
            fmPlaylistAdd.Close();
            return alSongIDs;
        }
        /// <summary>
        /// Appends songs after the current highest sequence and bumps TOTAL_ITEM by the number
        /// added. Example: highest sequence 7 and two songs gives new items 8 and 9, and TOTAL_ITEM
        /// goes up by 2.
        /// </summary>
        private void AddPlaylistTracks(ArrayList alSongIDs, string PlaylistID)
        {
            ArrayList alSQL = new ArrayList();
            object cnt = null;
            // The cast makes sequences sort as numbers, so 10 ranks above 9, which a text sort
            // would not do.
            cnt = NMJCommon.GetDBObject("SELECT SEQUENCE FROM SONG_PLS_ITEM WHERE PLS_ID='" + PlaylistID + "' ORDER BY CAST(SEQUENCE AS INTEGER) Desc LIMIT 1", this.tbDBPath.Text);
            string seq = "0";
            // With no existing items the query result stays null, seq keeps "0", and the first new
            // track gets sequence 1.
            if (cnt != null)
            {
                seq = cnt.ToString();
            }
            if (seq != "")
            {
                Int32 i = Convert.ToInt32(seq);
                for (int Count = 0; Count < alSongIDs.Count; Count++)
                {
                    i++;
                    alSQL.Add("insert into song_pls_item (PLS_ID,SONGS_ID,SEQUENCE) VALUES('" + PlaylistID + "','" + alSongIDs[Count].ToString() + "','" + i.ToString() + "')");
                }
                alSQL.Add("UPDATE song_pls set TOTAL_ITEM=TOTAL_ITEM + " + alSongIDs.Count.ToString() + " WHERE ID='" + PlaylistID + "'");
                // The TOTAL_ITEM update is always in the list, so a count above 1 means at least
                // one insert is present.
                if (alSQL.Count > 1)
                {
                    NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                }
                // dtTitles is rebuilt from the database so the new items carry the IDs and
                // sequences the database gave them.
                dtTitles = GetPlaylistTable();
                this.PopulateShowDetails();
            }
        }

        #endregion

        #region "Playlist remove track"

        /// <summary>
        /// Deletes the selected items, deletes the playlist itself when it ends up empty, and
        /// otherwise renumbers the remaining items 1..n in both the database and the grid.
        /// </summary>
        private void btRemove_Click(object sender, EventArgs e)
        {
            int SelectedRow = 0;
            ArrayList alSQL = new ArrayList();
            ArrayList alRemoved = new ArrayList();
            // Collects indexes from the bottom up, so removing each row in this order never shifts
            // the index of a row still waiting to be removed. The first index found, the lowest
            // selected row on screen, becomes the row to reselect afterwards.
            for (int Count = dgPlaylist.Rows.Count - 1; Count >= 0; Count--)
            {
                if (dgPlaylist.Rows[Count].Selected)
                {
                    alRemoved.Add(Count);
                    // 0 doubles as "not yet set", so if only row 0 is selected SelectedRow simply
                    // stays 0.
                    if (SelectedRow == 0)
                    {
                        SelectedRow = Count;
                    }
                }
            }
            for (int x = 0; x < alRemoved.Count; x++)
            {
                alSQL.Add("DELETE FROM SONG_PLS_ITEM WHERE SONG_PLS_ITEM.PLS_ID='" + treeView1.SelectedNode.Name + "' AND SONG_PLS_ITEM.ID='" + dgPlaylist.Rows[Convert.ToInt32(alRemoved[x])].Cells[2].Value.ToString() + "' AND SONG_PLS_ITEM.SEQUENCE='" + dgPlaylist.Rows[Convert.ToInt32(alRemoved[x])].Cells[0].Value.ToString() + "'");

                // The in-memory row is matched by playlist and item ID only, without the sequence
                // used in the DELETE statement.
                DataRow[] rows = this.dtTitles.Select("PLS_ID='" + treeView1.SelectedNode.Name + "' AND ID1='" + dgPlaylist.Rows[Convert.ToInt32(alRemoved[x])].Cells[2].Value.ToString() + "'", "");
                if (rows.Length > 0)
                { this.dtTitles.Rows.Remove(rows[0]); }

                dgPlaylist.Rows.RemoveAt(Convert.ToInt32(alRemoved[x]));
            }
            if (dgPlaylist.Rows.Count == 0)
            {
                // An empty playlist has its SONG_PLS row deleted in the same batch as its items,
                // and its tree node is removed.
                alSQL.Add("DELETE FROM SONG_PLS WHERE ID='" + treeView1.SelectedNode.Name + "'");
                this.treeView1.SelectedNode.Remove();
                this.dgPlaylist.Rows.Clear();
                // Lets the tree finish the node removal and pick a new selected node before
                // SelectedNode is checked for null.
                Application.DoEvents();
                if (treeView1.SelectedNode == null)
                {
                    this.tbPlaylistPath.Text = "";
                    this.tbPlaylistTrackCount.Text = "";
                    this.tbPlaylistType.Text = "";
                }
            }
            else
            {
                int Count = 0;
                // TOTAL_ITEM is set to the exact number of rows left, not decremented.
                alSQL.Add("UPDATE SONG_PLS SET TOTAL_ITEM='" + dgPlaylist.Rows.Count.ToString() + "' WHERE ID='" + treeView1.SelectedNode.Name + "'");
                DataRow[] rows = this.dtTitles.Select("ID='" + treeView1.SelectedNode.Name + "'", "");
                if (rows.Length > 0)
                {
                    rows[0]["TOTAL_ITEM"] = dgPlaylist.Rows.Count.ToString();
                }
                // Renumbers the playlist's remaining rows in REALSEQ order. Grid row Count - 1
                // gets the new number, which assumes the grid shows rows in that same order.
                // Example: sequences 1, 3, 4 become 1, 2, 3.
                DataRow[] drSelect = dtTitles.Select(@"ID='" + treeView1.SelectedNode.Name + "'",@"REALSEQ asc");
                foreach (DataRow dr in drSelect)
                {
                    Count = Count + 1;
                    dgPlaylist[0, Count - 1].Value = Count;
                    alSQL.Add("UPDATE SONG_PLS_ITEM SET SEQUENCE='" + Count + "' WHERE ID='" + dr["ID1"].ToString() + "'");
                    dr["SEQUENCE"] = Count.ToString();
                    dr["REALSEQ"] = Count;
                }
            }
            if (alSQL.Count > 0)
            {
                NMJCommon.ExecuteSQL(alSQL, this.tbDBPath.Text);
            }
            // Keeps the reselected row inside the list. Example: five rows with rows 3 and 4
            // removed gives SelectedRow 4 but only three rows left, so row 2 is selected. An
            // emptied list gives -1, and nothing is selected.
            if (dgPlaylist.RowCount <= SelectedRow)
            {
                SelectedRow = dgPlaylist.RowCount - 1;
            }
            if (dgPlaylist.RowCount > SelectedRow && SelectedRow >= 0)
            {
                // Row 0 is deselected first, so a selection the grid may have placed on row 0 does
                // not stay next to the intended row.
                dgPlaylist.Rows[0].Selected = false;
                dgPlaylist.Rows[SelectedRow].Selected = true;
            }
        }

        #endregion

        #region "Add New Playlist"

        private void tsbAddPlaylist_Click(object sender, EventArgs e)
        {
            this.AddNMJPlaylist();
        }

        /// <summary>
        /// Creating a playlist takes a non-blank name and at least one track. Cancelling either
        /// dialog creates nothing in the database.
        /// </summary>
        private void AddNMJPlaylist()
        {
            frmPlaylistName fmPlaylist = new frmPlaylistName();
            fmPlaylist.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            fmPlaylist.ShowDialog();
            string PLName = fmPlaylist.PlaylistName;
            if (PLName.Trim() != "")
            {
                ArrayList alSongIDs = new ArrayList();
                alSongIDs = GetNewPlaylistTracks("");
                if (alSongIDs.Count > 0)
                {
                    // Single quotes are doubled so the name can sit inside the SQL string literals
                    // below. The same escaped name is also used for the .M3U path.
                    string SafeName = PLName.Trim().Replace("'", "''");
                    string ts = NMJCommon.Now();
                    NMJCommon.ExecuteSQL("INSERT INTO SONG_PLS (NAME,PATH,CREATE_TIME) VALUES('" + SafeName + "','MUSIC/PLAYLIST/" + SafeName + ".M3U','" + ts + "')", tbDBPath.Text);
                    // The new row's ID is found again by name and creation timestamp, so both must
                    // match exactly what was just inserted.
                    string PlaylistID = NMJCommon.GetDBObject("Select ID from song_pls where NAME='" + SafeName + "' and create_time='" + ts + "' limit 1", tbDBPath.Text).ToString();
                    if (PlaylistID != "")
                    {
                        // The new playlist has no items yet, so its tracks start at sequence 1.
                        // The tree is then rebuilt and the new node expanded.
                        AddPlaylistTracks(alSongIDs, PlaylistID);
                        PopulateTreeView();
                        this.ExpandNode(PlaylistID, 0,false);
                    }
                }
            }
        }
        #endregion

        #region "Delete Playlist"

        /// <summary>
        /// Deletes the selected playlist's items and then its SONG_PLS row in one batch, and
        /// removes its tree node.
        /// </summary>
        private void cmiDeletePlaylist_Click(object sender, EventArgs e)
        {
            ArrayList alSQL = new ArrayList();
            alSQL.Add("DELETE FROM SONG_PLS_ITEM WHERE SONG_PLS_ITEM.PLS_ID='" + treeView1.SelectedNode.Name + "'");

            // Only the first matching dtTitles row is removed here.
            DataRow[] rows = this.dtTitles.Select("PLS_ID='" + treeView1.SelectedNode.Name + "'");
            if (rows.Length > 0)
            { this.dtTitles.Rows.Remove(rows[0]); }

            alSQL.Add("DELETE FROM SONG_PLS WHERE ID='" + treeView1.SelectedNode.Name + "'");
            NMJCommon.ExecuteSQL(alSQL, this.tbDBPath.Text);
            this.treeView1.SelectedNode.Remove();
            Application.DoEvents();
            // After the node is removed and events are processed, an empty tree selection clears
            // the grid and the playlist detail boxes.
            if (treeView1.SelectedNode == null)
            {
                this.dgPlaylist.Rows.Clear();
                this.tbPlaylistPath.Text = "";
                this.tbPlaylistTrackCount.Text = "";
                this.tbPlaylistType.Text = "";
            }
        }

        #endregion

        #region "track delete from playlist and database"
        /// <summary>
        /// Adds to the caller's alSQL the statements that delete a song and its links, and returns
        /// that same list; the caller has to run it. Playlists that still hold other songs are
        /// changed right away instead.
        /// </summary>
        public ArrayList DeleteTrack(ArrayList alSQL, string TrackID, string AlbumID, string DBConn)
        {
            alSQL.Add("DELETE FROM SONGS WHERE ID='" + TrackID + "'");
            alSQL.Add("DELETE FROM SONG_LAST_OPEN WHERE SONGS_ID='" + TrackID + "'");
            // Looks up every playlist that holds this song, so each one can be either deleted or
            // renumbered.
            DataTable dt = NMJCommon.GetTable("SELECT * FROM SONG_PLS_ITEM WHERE SONGS_ID='" + TrackID + "'", DBConn);
            if (dt.Rows.Count > 0)
            {
                foreach (DataRow dr1 in dt.Rows)
                {
                    DataTable dt2 = NMJCommon.GetTable("SELECT * FROM SONG_PLS_ITEM WHERE SONGS_ID<>'" + TrackID + "' and PLS_ID='" + dr1["PLS_ID"].ToString() + "'", DBConn);
                    // A playlist whose only song is this one is queued for deletion along with the
                    // rest of the batch.
                    if (dt2.Rows.Count == 0)
                    {
                        alSQL.Add("DELETE FROM SONG_PLS WHERE ID='" + dr1["PLS_ID"].ToString() + "'");
                    }
                    else
                    {
                        int iTab = 0;
                        // The tab index is read only on the UI thread. From a background thread
                        // iTab stays 0, so RenumberPlaylist reloads the playlist from the database
                        // and does not use dtTitles.
                        if (!this.InvokeRequired)
                        {
                            iTab = tabControl1.SelectedIndex;
                        }
                        // This runs at once and not through alSQL, because RenumberPlaylist reads
                        // the item list straight away and must no longer see the deleted song.
                        NMJCommon.ExecuteSQL("DELETE FROM SONG_PLS_ITEM WHERE SONGS_ID=@p0", DBConn, TrackID);
                        this.RenumberPlaylist(dr1["PLS_ID"].ToString(), iTab);
                    }
                }
            }
            alSQL.Add("DELETE FROM SONG_PLS_ITEM WHERE SONGS_ID='" + TrackID + "'");
            alSQL.Add("DELETE FROM SONG_PERSONS_SONGS WHERE SONGS_ID='" + TrackID + "'");
            alSQL.Add("DELETE FROM SONG_ALBUMS_SONGS WHERE SONGS_ID='" + TrackID + "'");
            alSQL.Add("DELETE FROM SONG_GENRES_SONGS WHERE SONGS_ID='" + TrackID + "'");
            // The album's TOTAL_ITEM goes down by one for each deleted track, regardless of the
            // other statements.
            alSQL.Add("UPDATE SONG_ALBUMS SET TOTAL_ITEM=TOTAL_ITEM - 1 WHERE ID='" + AlbumID + "'");
            return alSQL;
        }
        #endregion

        #region "Playlist rearrange numbers after delete"
        /// <summary>
        /// Renumbers a playlist's items 1..n in REALSEQ order and sets its TOTAL_ITEM to n.
        /// Example: items with REALSEQ 2, 5, 6 get sequences 1, 2, 3, and TOTAL_ITEM becomes 3.
        /// </summary>
        public void RenumberPlaylist(string PlaylistID, int SelectedTab)
        {
            ArrayList alSQL = new ArrayList();
            int Count = 0;
            DataTable dt;
            // On tab 3 the loaded dtTitles holds this playlist, so its rows are renumbered in
            // memory too. Otherwise a fresh playlist table is loaded and only the database is
            // changed.
            if (SelectedTab == 3)
            {
                DataRow[] drSelect = dtTitles.Select("ID='" + PlaylistID + "'", "REALSEQ asc");
                foreach (DataRow dr in drSelect)
                {
                    Count = Count + 1;
                    alSQL.Add("UPDATE SONG_PLS_ITEM SET SEQUENCE='" + Count + "' WHERE ID='" + dr["ID1"].ToString() + "'");
                    dr["SEQUENCE"] = Count.ToString();
                    dr["REALSEQ"] = Count;
                }
            }
            else
            {
                dt = GetPlaylistTable();
                DataRow[] drSelect = dt.Select("ID='" + PlaylistID + "'", "REALSEQ asc");
                foreach (DataRow dr in drSelect)
                {
                    Count = Count + 1;
                    alSQL.Add("UPDATE SONG_PLS_ITEM SET SEQUENCE='" + Count + "' WHERE ID='" + dr["ID1"].ToString() + "'");
                }
            }
            // Nothing is written and nothing is refreshed when the playlist has no rows left.
            if (alSQL.Count > 0)
            {
                alSQL.Add("UPDATE SONG_PLS SET TOTAL_ITEM='" + Count + "' WHERE ID='" + PlaylistID + "'");
                NMJCommon.ExecuteSQL(alSQL, this.tbDBPath.Text);
                PopulateShowDetails();
            }
        }

        #endregion

        #region "disable playlist data view keys as they act odd"

        /// <summary>
        /// The three key handlers swallow all grid key events, so the grid's own navigation does
        /// not also run. Up and Down reach the move handlers through ProcessCmdKey instead.
        /// </summary>
        private void dgPlaylist_KeyDown(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        private void dgPlaylist_KeyPress(object sender, KeyPressEventArgs e)
        {
            e.Handled = true;
        }

        private void dgPlaylist_KeyUp(object sender, KeyEventArgs e)
        {
            e.Handled = true;
        }

        #endregion

        #region "Show playlist track path in status bar"
        /// <summary>
        /// Shows the Windows path of the clicked track in the status bar. This only happens for
        /// playlists whose type box reads "Internal", and a header click (RowIndex -1) is ignored.
        /// </summary>
        private void dgPlaylist_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (tbPlaylistType.Text == "Internal" && e.RowIndex >= 0)
            {
                DataRow[] rows = dtTitles.Select("PLS_ID='" + treeView1.SelectedNode.Name + "' AND ID1='" + this.dgPlaylist[2, e.RowIndex].Value.ToString() + "'");
                if (rows.Length > 0)
                {
                    // PCHToWindowsPath returns an array whose element 3 is used as the Windows
                    // path, with "-1" meaning no match. The status bar is left as it was in that
                    // case.
                    string[] sFilePath = NMJCommon.PCHToWindowsPath(rows[0][26].ToString(), tbDBPath.Text);
                    if (sFilePath != null)
                    { if (sFilePath[3] != "-1") { toolStripStatusLabel2.Text = sFilePath[3]; } }
                }
            }
        }
        #endregion

        #region "Restrict access to tabs"
        /// <summary>
        /// While blProcessingTab is set, every tab change is cancelled so the user cannot leave a
        /// tab that is still loading.
        /// </summary>
        private void tabControl1_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (blProcessingTab == true)
            {
                e.Cancel = true;
            }
        }
        #endregion

        #region "Apply effect to images"
        private void cboPhotoEffect_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Programmatic changes to the effect list made while a tab is loading do not trigger
            // an effect.
            if (blProcessingTab == false)
            {
                ApplyEffect();
            }
        }

        private void trkSepiaIntensity_ValueChanged(object sender, EventArgs e)
        {
            // Copies the slider value into the text box, which the sepia code later reads with
            // Convert.ToInt32.
            tbSepiaIntensity.Text = trkSepiaIntensity.Value.ToString();
        }

        /// <summary>
        /// Draws the chosen effect into pbPhoto from a fresh copy of the photo file and returns the
        /// changed image. It returns null for index 0 (original) and index 2 (sepia), because sepia
        /// is applied later from its own controls.
        /// </summary>
        private Image ApplyEffect()
        {
            this.Cursor = Cursors.WaitCursor;
            toolStripStatusLabel1.Text = strings.ApplyingEffect + "...";
            toolStrip1.Update();
            Image imgDone = null;
            if (drSavedRow != null)
            {
                string[] sFilePath = NMJCommon.PCHToWindowsPath(drSavedRow[3].ToString(), tbDBPath.Text);
                // Each of these steps uses element 3 of the converted path; "-1" or a missing file
                // leaves the preview unchanged.
                if (sFilePath[3] != "-1")
                {
                    if (System.IO.File.Exists(sFilePath[3]))
                    {
                        Image imgSource;
                        imgSource = NMJCommon.ImageFromFile(sFilePath[3], false);
                        switch (cboPhotoEffect.SelectedIndex)
                        {
                            case (0):
                                gbSepia.Visible = false;
                                pbPhoto.Image = NMJCommon.ImageFromFile(sFilePath[3], false);
                                break;
                            case (1):
                                gbSepia.Visible = false;
                                imgDone = NMJCommon.ApplyGreyscale(imgSource);
                                pbPhoto.Image = imgDone;
                                break;
                            case (2):
                                // Choosing sepia only resets the intensity to 20 and shows its
                                // group box. The image changes only when Apply Sepia is pressed.
                                trkSepiaIntensity.Value = 20;
                                gbSepia.Visible = true;
                                break;
                            case (3):
                                gbSepia.Visible = false;
                                // RotateFlip changes imgSource in place, so the same object serves
                                // as both the preview and the return value.
                                imgSource.RotateFlip(System.Drawing.RotateFlipType.Rotate90FlipNone);
                                pbPhoto.Image = imgSource;
                                imgDone = imgSource;
                                break;
                            case (4):
                                gbSepia.Visible = false;
                                imgSource.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipNone);
                                pbPhoto.Image = imgSource;
                                imgDone = imgSource;
                                break;
                            case (5):
                                gbSepia.Visible = false;
                                imgSource.RotateFlip(System.Drawing.RotateFlipType.Rotate270FlipNone);
                                pbPhoto.Image = imgSource;
                                imgDone = imgSource;
                                break;
                        }
                    }
                }
                // The save buttons follow the chosen index alone and are enabled even when the
                // file could not be loaded.
                if (cboPhotoEffect.SelectedIndex == 0)
                {
                    btPhotoOverwrite.Enabled = false;
                    this.btPhotoAdd.Enabled = false;
                }
                else
                {
                    btPhotoOverwrite.Enabled = true;
                    btPhotoAdd.Enabled = true;
                }
            }
            // The cursor and status text are reset on every path, including when drSavedRow is
            // null.
            this.Cursor = Cursors.Default;
            toolStripStatusLabel1.Text = strings.Ready + "...";
            toolStrip1.Update();
            return imgDone;
        }

        /// <summary>
        /// Preview only: loads the photo, applies sepia at the intensity in the text box, shows it,
        /// and disposes the loaded source. Nothing is written to disk.
        /// </summary>
        private void btApplySepia_Click(object sender, EventArgs e)
        {
            string[] sFilePath = NMJCommon.PCHToWindowsPath(drSavedRow[3].ToString(), tbDBPath.Text);
            if (sFilePath[3] != "-1")
            {
                if (System.IO.File.Exists(sFilePath[3]))
                {
                    Image img;
                    img = NMJCommon.ImageFromFile(sFilePath[3], false);
                    Image imgSepia;
                    imgSepia = NMJCommon.SepiaProcess(img, Convert.ToInt32(tbSepiaIntensity.Text));
                    pbPhoto.Image = imgSepia;
                    img.Dispose();
                    img = null;
                }
            }
        }

        /// <summary>
        /// Writes the transformed image over the original, then writes a preview limited to 720x540
        /// and a 120x90 thumbnail into the NMJ media folders. It then refreshes the images shown
        /// and resets the effect to the original.
        /// </summary>
        private void btPhotoOverwrite_Click(object sender, EventArgs e)
        {
            Image imgDone = null;
            imgDone = this.TransformImage();
            string[] sPath = NMJCommon.PCHToWindowsPath(drSavedRow[3].ToString(), tbDBPath.Text);
            // A null imgDone, such as when the original (index 0) is chosen, skips all writing.
            if (sPath[3] != "" && System.IO.File.Exists(sPath[3]))
            {
                if (imgDone != null)
                {
                    // The write goes ahead if any one of the three files (the photo, or the files
                    // named by drSavedRow[6] and [5]) is not read-only.
                    if (((System.IO.File.GetAttributes(sPath[3]) & System.IO.FileAttributes.ReadOnly) == 0) ||
                                        ((System.IO.File.GetAttributes(drSavedRow[6].ToString()) & System.IO.FileAttributes.ReadOnly) == 0) ||
                                        ((System.IO.File.GetAttributes(drSavedRow[5].ToString()) & System.IO.FileAttributes.ReadOnly) == 0))
                    {
                        try
                        {
                            imgDone.Save(Path.GetFullPath(sPath[3]));
                            Size s;
                            s = new Size();
                            string sTest;
                            string sTest2;
                            Image imgtest;
                            // The preview file name is the part of drSavedRow[6] after its last
                            // "/", placed under the local media\photo\preview folder.
                            sTest = drSavedRow[6].ToString().Substring(drSavedRow[6].ToString().LastIndexOf("/") + 1);
                            sTest2 = sNMJFolderPath + "media\\photo\\preview\\" + sTest;
                            // Larger images are sized toward 720x540 and smaller ones keep their
                            // size. Example: 1024x768 targets 720x540, while 640x480 stays
                            // 640x480. miKeepAspect is passed on to resizeImage.
                            if (imgDone.Height > 540 || imgDone.Width > 720)
                            {
                                s.Height = 540;
                                s.Width = 720;
                            }
                            else
                            {
                                s.Height = imgDone.Height;
                                s.Width = imgDone.Width;
                            }
                            imgtest = NMJCommon.resizeImage(imgDone, s, this.miKeepAspect.Checked);
                            imgtest.Save(Path.GetFullPath(sTest2));
                            s.Height = 90;
                            s.Width = 120;
                            imgtest = NMJCommon.resizeImage(imgDone, s, this.miKeepAspect.Checked);
                            // The thumbnail file name comes from drSavedRow[5] in the same way,
                            // and the file goes into media\photo\thumbnail.
                            sTest = drSavedRow[5].ToString().Substring(drSavedRow[5].ToString().LastIndexOf("/") + 1);
                            sTest2 = sNMJFolderPath + "media\\photo\\thumbnail\\" + sTest;
                            imgtest.Save(Path.GetFullPath(sTest2));
                            imgDone.Dispose();
                            imgDone = null;
                            imgtest.Dispose();
                            imgtest = null;
                            DisplayVideoImages(treeView1.SelectedNode.Name);
                            // Setting index 0 raises SelectedIndexChanged, which reloads the
                            // original preview and disables the save buttons.
                            this.cboPhotoEffect.SelectedIndex = 0;
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(strings.ErrorUpdatingImages + ":\n\n" + ex.Message);
                        }
                    }
                    else
                    {
                        MessageBox.Show(strings.ReadOnlyImage, strings.FileIsReadOnly, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            Application.UseWaitCursor = false;
            toolStripStatusLabel1.Text = strings.Ready + "...";
            toolStrip1.Update();
        }

        /// <summary>
        /// Produces the image to save. For sepia it reads the file and applies the current
        /// intensity; for any other effect it calls ApplyEffect, which also redraws the preview.
        /// </summary>
        private Image TransformImage()
        {
            Image imgTransformed = null;
            toolStripStatusLabel1.Text = strings.ApplyingSepia + "...";
            if (cboPhotoEffect.SelectedIndex == 2)
            {
                string[] sFilePath = NMJCommon.PCHToWindowsPath(drSavedRow[3].ToString(), tbDBPath.Text);
                if (sFilePath[3] != "-1")
                {
                    if (System.IO.File.Exists(sFilePath[3]))
                    {
                        Application.UseWaitCursor = true;
                        toolStrip1.Update();
                        Image img = Image.FromFile(Path.GetFullPath(sFilePath[3]));
                        img = NMJCommon.SepiaProcess(img, Convert.ToInt32(tbSepiaIntensity.Text));
                        // The sepia result is copied into a new Bitmap, and the processed image is
                        // disposed.
                        imgTransformed = new Bitmap(img);
                        img.Dispose();
                        img = null;
                    }
                }
            }
            else
            {
                imgTransformed = ApplyEffect();
            }
            return imgTransformed;
        }

        /// <summary>
        /// Creates a PHOTO_ALBUMS row named after the folder that holds the image and returns the
        /// new ID as text, or "" when the path has no backslash. Example:
        /// D:\Photos\Holiday\img1.jpg gives the album name "Holiday".
        /// </summary>
        private string AddNewPhotoAlbum(string AlbumImageWinPath)
        {
            Application.UseWaitCursor = true;
            // Status text is touched only on the UI thread, because this method can also be called
            // from another thread.
            if (!this.InvokeRequired)
            {
                toolStripStatusLabel1.Text = strings.AddingNewAlbum;
                toolStrip1.Update();
            }
            string AlbumID = "";
            string[] sArray = AlbumImageWinPath.Split('\\');
            if (sArray.Length > 1)
            {
                string AlbumName;
                AlbumName = NMJCommon.MakeSafe(sArray[sArray.Length - 2].ToString());
                NMJCommon.WindowsToPCHPath(AlbumImageWinPath, this.tbDBPath.Text);
                string sTime;
                sTime = NMJCommon.Now();
                string sSQL;
                // The same cleaned name fills TITLE, SEARCH_TITLE and PATH, and the album starts
                // with TOTAL_ITEM 0.
                sSQL = "INSERT INTO PHOTO_ALBUMS (TITLE,SEARCH_TITLE,PATH,TOTAL_ITEM,CREATE_TIME) VALUES('" + AlbumName + "','" + AlbumName + "','" + AlbumName + "','0','" + sTime + "')";
                NMJCommon.ExecuteSQL(sSQL, tbDBPath.Text);
                // The new ID is found by its creation timestamp, with the highest ID winning if
                // two albums share that time.
                sSQL = "SELECT ID FROM PHOTO_ALBUMS WHERE CREATE_TIME='" + sTime + "' ORDER BY ID DESC LIMIT 1";
                object intTemp = NMJCommon.GetDBObject(sSQL, tbDBPath.Text);
                AlbumID = intTemp.ToString();
            }
            Application.UseWaitCursor = false;
            if (!this.InvokeRequired)
            {
                toolStripStatusLabel1.Text = strings.Ready + "...";
                toolStrip1.Update();
            }
            return AlbumID;
        }
        #endregion
    }
}
