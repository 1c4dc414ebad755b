/*
 * Drives the remote-control side of the main form and a few menu and context-menu actions. A
 * network scan fills cboPCH; choosing a box asks it, through NMJCommon.TheDavidBox, for its shares
 * and their database paths, which fill cboDBShare. EnableRemote opens the control pads only when
 * both combos are set, a tree node is selected and tab 0 or 1 is active. Button handlers send one
 * command each and then refresh the view through UpdatePlaybackStatus. That method reads playback
 * text, matches it to the local database for a thumbnail, and lists audio and subtitle tracks. The
 * shared blBusy flag stops programmatic combo changes from being sent back to the box, and the
 * timRemoteUpdateTimer handlers give delayed one-shot refreshes that keep polling while the box
 * reports buffering.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using NMJToolbox2;
using System.DirectoryServices;
using Infralution.Localization;
using System.Globalization;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        /// <summary>
        /// Queues one UPDATE per child of the selected node and sends them all in one ExecuteSQL
        /// call. Each child's Name is used as the SONGS.ID, and PLAY_COUNT is raised by one rather
        /// than set. The parent and every child are grayed to show played state. SelectedNode must
        /// be non-null, since it is dereferenced at once.
        /// </summary>
        private void cmiMarkAllTracksPlayed_Click(object sender, EventArgs e)
        {
            ArrayList sql = new ArrayList();
            treeView1.SelectedNode.ForeColor = Color.Gray;
            foreach (TreeNode n in treeView1.SelectedNode.Nodes)
            {
                sql.Add("UPDATE SONGS SET PLAY_COUNT=PLAY_COUNT + 1 WHERE ID='" + n.Name.ToString() + "'");
                n.ForeColor = Color.Gray;
            }
            // When the node has no children nothing is written to the database, but the parent has
            // already been grayed.
            if (sql.Count > 0) NMJCommon.ExecuteSQL(sql, tbDBPath.Text);
        }

        /// <summary>
        /// Counterpart of the handler above: it sets PLAY_COUNT to zero outright for each child
        /// song and puts the parent and children back to the default text color.
        /// </summary>
        private void cmiResetPlayCountToZero_Click(object sender, EventArgs e)
        {
            ArrayList sql = new ArrayList();
            treeView1.SelectedNode.ForeColor = Control.DefaultForeColor;
            foreach (TreeNode n in treeView1.SelectedNode.Nodes)
            {
                sql.Add("UPDATE SONGS SET PLAY_COUNT='0' WHERE ID='" + n.Name.ToString() + "'");
                n.ForeColor = Control.DefaultForeColor;
            }
            if (sql.Count > 0) NMJCommon.ExecuteSQL(sql, tbDBPath.Text);
        }

        /// <summary>
        /// A network scan runs only when the remote tab (index 1) is shown and no box has been
        /// found or typed yet. Every other tab change just refreshes playback status, which does
        /// nothing itself unless the remote tab is showing. EnableRemote always runs last so the
        /// pads match the new state.
        /// </summary>
        private void tabPicRemote_SelectedIndexChanged(object sender, EventArgs e)
        {
            toolStripProgressBar1.Maximum = 100;
            ResizePictureBoxes();

            if ((cboPCH.Items.Count == 0) && tabPicRemote.SelectedIndex == 1 && cboPCH.Text.Trim() == "")
            {
                RepopulateRemoteCombos();
            }
            else
            {
                UpdatePlaybackStatus();
            }
            EnableRemote();
        }

        /// <summary>
        /// Scans the network and then probes each machine found. Progress moves 0, 50, 100 and then
        /// back to 0 while the status text names each stage. The discovery calls block the UI
        /// thread, so the form is repainted by hand between stages.
        /// </summary>
        private void RepopulateRemoteCombos()
        {
            toolStripProgressBar1.Maximum = 100;
            Application.UseWaitCursor = true;
            this.Cursor = Cursors.WaitCursor;
            // DoEvents lets the wait cursor and the status text paint before the blocking scan
            // starts; without it the form would look frozen.
            Application.DoEvents();
            toolStripStatusLabel1.Text = strings.ScanningNetwork + "...";
            toolStripProgressBar1.Value = 0;
            toolStrip1.Update();
            Application.DoEvents();
            ArrayList machines = NMJCommon.GetNetworkMachines();

            if (machines.Count > 0)
            {
                toolStripStatusLabel1.Text = strings.LookingForPCH + "...";
                toolStripProgressBar1.Value = 50;
                toolStrip1.Update();
                Application.DoEvents();

                // A null list and an empty list are both treated as "none found". The combo is
                // cleared only when boxes were found, so a failed rescan keeps the earlier list.
                ArrayList pchBoxes = NMJCommon.GetPopcornHours(machines);
                if (pchBoxes != null)
                    if (pchBoxes.Count > 0)
                    {
                        toolStripStatusLabel1.Text = strings.PopulatingPCHList + "...";
                        toolStripProgressBar1.Value = 100;
                        toolStrip1.Update();
                        Application.DoEvents();

                        cboPCH.Items.Clear();
                        foreach (string box in pchBoxes)
                        {
                            cboPCH.Items.Add(box);
                        }
                    }
            }
            // Status and cursor are reset on every path, including when no machines or boxes were
            // found.
            toolStripStatusLabel1.Text = strings.Ready + "...";
            toolStripProgressBar1.Value = 0;
            toolStrip1.Update();
            Application.UseWaitCursor = false;
            this.Cursor = Cursors.Default;
            Application.DoEvents();

            // Setting SelectedIndex fires cboPCH_SelectedIndexChanged, which goes on to fetch the
            // shares. For example, one box found selects it and loads shares at once; three found
            // opens the dropdown so the user picks one.
            if (cboPCH.Items.Count == 1)
            {
                cboPCH.SelectedIndex = 0;
            }
            else if (cboPCH.Items.Count > 0)
            {
                cboPCH.DroppedDown = true;
            }
        }

        /// <summary>
        /// Gate for the remote and control pads. All of these must hold: a box name, a database
        /// share, a selected tree node, and tab 0 or 1. btRemotePlayPlus is enabled only on tab 1,
        /// because multi-play is only used for TV episodes in PlaySelection.
        /// </summary>
        public void EnableRemote()
        {
            if ((cboPCH.Text == "") ||
                (cboDBShare.Text == "") ||
                (treeView1.SelectedNode == null)||
                ((tabControl1.SelectedIndex != 0) && (tabControl1.SelectedIndex != 1)))
            {
                gbRemote.Enabled = false;
                gbControlPad.Enabled = false;
            }
            else if ((tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 1))
            {
                gbRemote.Enabled = true;
                gbControlPad.Enabled = true;
                if (tabControl1.SelectedIndex == 1)
                {
                    btRemotePlayPlus.Enabled = true;
                }
                else
                {
                    btRemotePlayPlus.Enabled = false;
                }
            }
            else
            {
                gbRemote.Enabled = false;
                gbControlPad.Enabled = false;
            }
        }
        public void PopulateRemoteSettings()
        {

        }
        /// <summary>
        /// Rebuilds cboDBShare for the chosen box. The box is asked for its shares, and then each
        /// non-blank share path is queried with GetDatabase. Only shares that return a non-blank
        /// database_path are listed, so shares with no database are left out. The list is cleared
        /// first so switching boxes leaves no stale paths.
        /// </summary>
        private void cboPCH_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboPCH.Text != "")
            {
                cboDBShare.Items.Clear();
                DataSet response = NMJCommon.TheDavidBox(cboPCH.Text, "GetShares", "");

                if (response != null && response.Tables.Contains("file"))
                {
                    DataRowCollection rdrShares = response.Tables["file"].Rows;
                    foreach (DataRow drShare in rdrShares)
                    {//here we actually need to cycle thru the returned shares and only add valid ones
                        String sShare = drShare["path"].ToString();
                        if (sShare != null && sShare.Trim() != "")
                        {
                            DataSet rsDBShare = NMJCommon.TheDavidBox(cboPCH.Text, "GetDatabase", sShare);
                            if (rsDBShare.Tables.Contains("response"))
                            {
                                // Only the first row of the response table is read, so each share
                                // adds at most one path.
                                string sDBShare = rsDBShare.Tables["response"].Rows[0]["database_path"].ToString();
                                if (sDBShare.Trim() != "")
                                {
                                    cboDBShare.Items.Add(sDBShare);
                                }
                            }
                        }
                    }
                }
                // Auto-selection works as in RepopulateRemoteCombos: one path is picked at once,
                // and several open the dropdown.
                if (cboDBShare.Items.Count == 1)
                {
                    cboDBShare.SelectedIndex = 0;
                }
                else if (cboDBShare.Items.Count > 0)
                {
                    cboDBShare.DroppedDown = true;
                }
            }
            EnableRemote();
            // SetHeader queries the box's firmware, so the window title follows the newly chosen
            // box.
            SetHeader();
        }

        private void cboDBShare_SelectedIndexChanged(object sender, EventArgs e)
        {
            EnableRemote();
        }

        private void btRemPlay_Click(object sender, EventArgs e)
        {
            PlaySelection(false);
        }

        /// <summary>
        /// Returns the raw PlaybackStatus answer so PlaySelection can reuse it. When the combos are
        /// empty, the remote tab is hidden or blBusy is set, nothing is queried and an empty
        /// DataSet (not null) is returned; callers then find no "theDavidBox" table and treat it as
        /// no answer. A returnValue of "1" is shown as idle and clears the track lists. Any other
        /// value fills the view from the text lines, the database match and the track lists.
        /// </summary>
        public DataSet UpdatePlaybackStatus()
        {
            rtbPlaybackStatus.ForeColor = Color.Black;
            DataSet ds = new DataSet();
            if (cboDBShare.Text != "" && cboPCH.Text != "" && tabPicRemote.SelectedIndex == 1 && blBusy == false)
            {
                ds = NMJCommon.TheDavidBox(cboPCH.Text, "PlaybackStatus", "");
                if (ds != null && ds.Tables.Contains("theDavidBox"))
                {
                    if (ds.Tables["theDavidBox"].Rows[0]["returnValue"].ToString() == "1")
                    {
                        pbPlaybackThumb.Image=null;
                        rtbPlaybackStatus.Clear();
                        toolTip1.SetToolTip(pbPlaybackThumb, "");
                        rtbPlaybackStatus.ForeColor = Color.Red;
                        rtbPlaybackStatus.Text = strings.PlaybackStatus + ": " + strings.Idle;
                        cboSubtitles.Items.Clear();
                        cboAudio.Items.Clear();
                        gbSubtitleTracks.Enabled = false;
                        gbAudioTracks.Enabled = false;
                    }
                    else
                    {

                        ArrayList playBackText = NMJCommon.GetPlaybackText(cboPCH.Text);
                        // The buffering flag is read by timRemoteUpdateTimer_Tick to keep polling.
                        // It is set only when the second text line equals the localized Status
                        // label followed by ": buffering".
                        if (playBackText.Count > 1 && playBackText[1].ToString() == strings.Status + ": buffering")
                        {
                            buffering = true;
                        }
                        else
                        {
                            buffering = false;
                        }
                        DataTable dt = new DataTable();
                        if (playBackText.Count > 1)
                        {
                            // The first line carries the title. Its "Title: " prefix is stripped,
                            // the rest is made LIKE-safe, and it is matched as the tail of
                            // VIDEOS.PATH through the leading '%'.
                            String sTitle = NMJCommon.MakeLikeSafe(playBackText[0].ToString().Replace("Title: ", ""));

                            dt = NMJCommon.GetTable("SELECT VIDEOS.*, SHOWS.*,VIDEO_POSTERS.* from VIDEOS, SHOWS, SHOWS_VIDEOS, VIDEO_POSTERS WHERE VIDEOS.PATH LIKE '%" + sTitle + "' AND SHOWS_VIDEOS.VIDEOS_ID=VIDEOS.ID AND SHOWS_VIDEOS.SHOWS_ID=SHOWS.ID AND SHOWS.ID=VIDEO_POSTERS.ID",tbDBPath.Text);
                            if (dt!=null && dt.Rows.Count > 0)
                            {
                                // ID1 is the name the DataTable gives the second column called ID
                                // in the join, here the SHOWS one. Quotes are doubled so the value
                                // can sit inside a SQL string literal.
                                String sSeriesID = dt.Rows[0]["ID1"].ToString().Replace("'", "''");
                                // Title type 3 is the TV show case (see PlaySelection). For it,
                                // the result is replaced by the episode row joined to its season's
                                // show and poster, so the thumbnail comes from that season.
                                if (dt.Rows[0]["TITLE_TYPE"].ToString() == "3")
                                {
                                    dt = NMJCommon.GetTable("SELECT SHOWS.*, EPISODES.*, VIDEO_POSTERS.* from EPISODES, SHOWS, VIDEO_POSTERS WHERE EPISODES.EPISODE_ID='" + sSeriesID + "' AND SHOWS.ID=EPISODES.SEASON_ID AND VIDEO_POSTERS.ID=SHOWS.ID",tbDBPath.Text);
                                }
                            }
                        }
                        // dt is still the empty new DataTable when fewer than two text lines came
                        // back, so the thumbnail is left untouched in that case.
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            String sImgPath = "";
                            if (dt.Rows[0]["THUMBNAIL"].ToString() != "")
                            {
                                sImgPath = NMJCommon.GetImageWindowsPath(dt.Rows[0]["THUMBNAIL"].ToString(), sNMJFolder, sNMJFolderPath, tbDBPath.Text);
                                Image img = NMJCommon.ImageFromFile(sImgPath,false);
                                pbPlaybackThumb.Image = img;
                                toolTip1.SetToolTip(pbPlaybackThumb, sImgPath);
                            }
                            else
                            {
                                pbPlaybackThumb.ImageLocation = null;
                                pbPlaybackThumb.Image = null;
                                toolTip1.SetToolTip(pbPlaybackThumb, strings.NoThumbnailImage);
                            }
                        }
                        DataSet dsSubInfo = NMJCommon.TheDavidBox(cboPCH.Text, "ListSubtitles", "");
                        DataSet dsAudioInfo = NMJCommon.TheDavidBox(cboPCH.Text, "ListAudio", "");
                        // Stays 0 unless the box reports subtitle tracks. Index 0 of cboSubtitles
                        // is the "None" entry added below.
                        Int16 iSubTrack = 0;

                        // The audio list is refreshed only when the box answered with returnValue
                        // "0". Otherwise the audio group is disabled and the old items stay in
                        // place.
                        if (dsAudioInfo != null && dsAudioInfo.Tables.Contains("theDavidBox") &&
                            dsAudioInfo.Tables["theDavidBox"].Rows[0]["returnValue"].ToString() == "0") //no error!
                        {
                            cboAudio.Items.Clear();

                            if (dsAudioInfo != null && dsAudioInfo.Tables.Contains("audio"))
                            {
                                gbAudioTracks.Enabled = true;
                                foreach (DataRow dr in dsAudioInfo.Tables["audio"].Rows)
                                {
                                    cboAudio.Items.Add(dr["audio_Text"].ToString());
                                }
                            }
                            else
                            {
                                gbAudioTracks.Enabled = false;
                                cboAudio.Items.Add(strings.Default);
                            }
                            // blBusy keeps cboAudio_SelectedIndexChanged from sending SetAudio
                            // back to the box for this programmatic change. currentAudio counts
                            // from 1, so for example currentAudio 2 selects combo index 1.
                            blBusy = true;
                            cboAudio.SelectedIndex = Convert.ToInt16(dsAudioInfo.Tables["response"].Rows[0]["currentAudio"]) - 1;
                            playBackText.Add(strings.AudioTrack + ": " + dsAudioInfo.Tables["response"].Rows[0]["currentAudio"].ToString());
                            Application.DoEvents();
                            blBusy = false;
                        }
                        else
                        {
                            gbAudioTracks.Enabled = false;
                        }

                        if (dsSubInfo != null && dsSubInfo.Tables.Contains("theDavidBox"))
                        {
                            cboSubtitles.Items.Clear();
                            // "None" takes index 0, so listed tracks start at index 1. The combo
                            // index is then used as the track number, both here and in
                            // cboSubtitles_SelectedIndexChanged.
                            cboSubtitles.Items.Add("None");
                            if (dsSubInfo.Tables["theDavidBox"].Rows[0]["returnValue"].ToString() == "0" &&
                                Convert.ToInt16(dsSubInfo.Tables["response"].Rows[0]["NumberOfTrack"]) > 0)
                            {
                                gbSubtitleTracks.Enabled = true;
                                foreach (DataRow dr in dsSubInfo.Tables["subtitle"].Rows)
                                {
                                    cboSubtitles.Items.Add(dr["language"].ToString() + " (Track " + dr["track"].ToString() + ")");
                                }
                                // currentTrack is used directly as the combo index. For example,
                                // currentTrack 2 selects the second listed track, and its text
                                // goes into the status lines.
                                iSubTrack = Convert.ToInt16(dsSubInfo.Tables["subtitleList"].Rows[0]["currentTrack"]);
                                playBackText.Add(strings.Subtitle + ": " + cboSubtitles.Items[iSubTrack].ToString());
                            }
                            else
                            {
                                gbSubtitleTracks.Enabled = false;
                                playBackText.Add(strings.Subtitle + ": None");
                            }
                            // This guard matters when UpdatePlaybackStatus runs while a subtitle
                            // selection is already in progress. In that case the combo is not
                            // moved, which avoids a SetSubtitle loop.
                            if (blBusy == false)
                            {
                                blBusy = true;
                                cboSubtitles.SelectedIndex = iSubTrack;
                                Application.DoEvents();
                                blBusy = false;
                            }
                        }
                        // The status box is rebuilt from all collected lines, including the audio
                        // and subtitle lines added above.
                        rtbPlaybackStatus.Clear();
                        rtbPlaybackStatus.ForeColor = Color.Black;
                        foreach (String s in playBackText)
                        {
                            rtbPlaybackStatus.Text = rtbPlaybackStatus.Text + s + Environment.NewLine;
                        }
                    }
                }
                else
                {
                    // Shown when the box gave no usable PlaybackStatus answer.
                    MessageBox.Show(strings.PCH_NoResponse);
                }
            }
            return ds;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            UpdatePlaybackStatus();
        }

        private void btRemotePlayPlus_Click(object sender, EventArgs e)
        {
            PlaySelection(true);
        }

        /// <summary>
        /// Plays the item behind drSavedRow on the chosen box. Playback state is refreshed first,
        /// and "0" is taken to mean something is playing. If the playing speed is not "1", the
        /// first press only resets it to 1x and plays nothing new. At normal speed the user is
        /// asked whether to stop the current title. Multiplay picks "|all" over "|single" for
        /// single TV episodes.
        /// </summary>
        private void PlaySelection(Boolean Multiplay)
        {
            if (cboPCH.Text != "" && cboDBShare.Text != "")
            {
                DataSet dsPlayback = UpdatePlaybackStatus();
                if (dsPlayback != null && dsPlayback.Tables.Contains("theDavidBox"))
                {
                    Boolean blContinue = true;
                    if (dsPlayback.Tables["theDavidBox"].Rows[0]["returnValue"].ToString() == "0") //playback not idle
                    {
                        DataSet dsSpeed = NMJCommon.TheDavidBox(cboPCH.Text,"GetPlaybackSpeed","");
                        if(dsSpeed!=null && dsSpeed.Tables.Contains("response") && dsSpeed.Tables["response"].Rows[0]["speed"].ToString()!= "1"){
                            NMJCommon.TheDavidBox(cboPCH.Text,"SetPlaybackSpeed","1x");
                            blContinue=false;
                            UpdatePlaybackStatus();
                        }else{
                        //playback in progress so we check to see if the user wants to stop playback this media and start playing the new one
                        DialogResult dlgResult = MessageBox.Show(strings.PCH_Currently_Playing + dsPlayback.Tables["response"].Rows[0]["title"].ToString() + "\n\n" + strings.WantToStop,
                                                                 strings.AlreadyPlaying,
                                                                 MessageBoxButtons.YesNo,
                                                                 MessageBoxIcon.Question);
                        if (dlgResult == DialogResult.Yes)
                        {
                            NMJCommon.TheDavidBox(cboPCH.Text, "StopPlayback", "");
                        }
                        else
                        {
                            blContinue = false;
                        }
                        }
                    }
                    if (blContinue == true)
                    {
                        DataRow[] dra;
                        // Column 15 of the saved row holds the title type, and column 0 its ID.
                        // drSavedRow must already hold the selected title's row.
                        switch (drSavedRow[15].ToString())//title type
                        {
                            case "2":
                            case "0"://movie
                            case "1"://concert
                            case "4":
                            case "5":
                            case "6":
                                // Non-TV types all send "share|s<id>|single", so exactly one file
                                // is played.
                                dsPlayback = NMJCommon.TheDavidBox(cboPCH.Text, "PlayFile",
                                                                   cboDBShare.Text + "|s" + drSavedRow[0].ToString()
                                                                   + "|single");
                                break;
                            case "3": //tvshow
                                // A series node (level 0) or season node (level 1) plays the first
                                // unplayed episode, found by filtering dtTitles. For example,
                                // series node "12" filters SERIES_ID='12' AND PLAY_COUNT=0 and
                                // sends "share|v<col 26>|all" for the first match. If every
                                // episode is played, nothing is sent.
                                if (treeView1.SelectedNode.Level == 0 || treeView1.SelectedNode.Level == 1)
                                {
                                    //find first unplayed episode.
                                    if (treeView1.SelectedNode.Level == 0)
                                    {
                                        dra = dtTitles.Select("SERIES_ID='" + treeView1.SelectedNode.Name + "' AND PLAY_COUNT=0");
                                    }
                                    else
                                    {
                                        dra = dtTitles.Select("SEASON_ID='" + treeView1.SelectedNode.Name + "' AND PLAY_COUNT=0");
                                    }
                                    if (dra.Length > 0)
                                    {
                                        dsPlayback = NMJCommon.TheDavidBox(cboPCH.Text, "PlayFile",
                                                                    cboDBShare.Text + "|v" + dra[0][26].ToString() + "|all");
                                    }

                                }
                                else
                                {
                                    // For an episode node, single play also marks the episode
                                    // watched through cmiTVWatched_Click. Multi-play sends "|all"
                                    // and leaves the played state alone.
                                    if (Multiplay)
                                    {
                                        dsPlayback = NMJCommon.TheDavidBox(cboPCH.Text, "PlayFile",
                                               cboDBShare.Text + "|v" + drSavedRow[26].ToString() + "|all");
                                    }
                                    else
                                    {
                                        dsPlayback = NMJCommon.TheDavidBox(cboPCH.Text, "PlayFile",
                                               cboDBShare.Text + "|v" + drSavedRow[26].ToString() + "|single");
                                        cmiTVWatched_Click(null, null);
                                    }
                                }
                                break;
                            default:
                                break;
                        }

                    }
                        // Runs whenever the box answered the status query, even if the user
                        // declined to stop playback, so the view catches up about three seconds
                        // later.
                        TimerRemoteUpdate(3000);
                    }
                }
            else
            {
                // Reached when the box or share combo is empty, not on a failed network reply.
                MessageBox.Show(strings.PCH_NoResponse);
            }
        }

        private void btRefreshRemoteCombos_Click(object sender, EventArgs e)
        {
            RepopulateRemoteCombos();
        }

        private void btRefreshRemInfo_Click(object sender, EventArgs e)
        {
            UpdatePlaybackStatus();
        }

        /// <summary>
        /// Commands that change playback refresh at once. Skips use the delayed timer further down,
        /// and the info and enter keys do not refresh.
        /// </summary>
        private void btRemStop_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "StopPlayback", "");
            UpdatePlaybackStatus();
        }

        private void btRemMute_Click(object sender, EventArgs e)
        {
            // SendKey takes "key|context"; this handler and several below send "playback" as the
            // context.
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "mute|playback");
            UpdatePlaybackStatus();
        }

        private void btRemInfo_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "info|playback");
        }

        private void btRemEnter_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "enter|");
        }

        private void btRemFF_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "fwd|playback");
            UpdatePlaybackStatus();
        }

        private void btRemRew_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "rewind|playback");
            UpdatePlaybackStatus();
        }

        /// <summary>
        /// Track changes take a moment on the box, so the refresh is delayed one second instead of
        /// being done at once.
        /// </summary>
        private void btRemSkipBack_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "prev|playback");
            TimerRemoteUpdate(1000);
        }
        private void btRemSkipFwd_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "next|playback");
            TimerRemoteUpdate(1000);
        }
        private void btRemPause_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "pause|playback");
            UpdatePlaybackStatus();
        }

        /// <summary>
        /// Keeps the form's flag and NMJCommon's debug setting in step with the menu check state.
        /// </summary>
        private void miDebug_Click(object sender, EventArgs e)
        {
            blDebug = miDebug.Checked;
            NMJCommon.SetDebug(blDebug);
        }

        /// <summary>
        /// Arms a one-shot delayed refresh. Values below 1 fall back to 1000 ms. If the timer is
        /// already running, the call is ignored, so the first pending delay wins. For example,
        /// PlaySelection's 3000 followed by a skip's 1000 still fires at 3000.
        /// </summary>
        private void TimerRemoteUpdate(Int32 Milliseconds)
        {
            if (Milliseconds<1)
            {
                Milliseconds = 1000;
            }
            if (!timRemoteUpdateTimer.Enabled)
            {
                timRemoteUpdateTimer.Interval=Milliseconds;
                timRemoteUpdateTimer.Start();
            }
        }

        /// <summary>
        /// The timer is stopped after each refresh, so every arm gives exactly one tick. While the
        /// box reports buffering, it re-arms every 2000 ms until buffering ends.
        /// </summary>
        private void timRemoteUpdateTimer_Tick(object sender, EventArgs e)
        {
            UpdatePlaybackStatus();
            timRemoteUpdateTimer.Stop();
            if (buffering)
            {
                TimerRemoteUpdate(2000);
            }
        }

        private void btRemoteStandby_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "power|");
            UpdatePlaybackStatus();
        }
        /// <summary>
        /// Restores the form from the tray icon and hides the icon while the window is shown.
        /// </summary>
        private void notifyIconNMJT2_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            this.Show();
            this.WindowState = FormWindowState.Normal;
            this.BringToFront();
            notifyIconNMJT2.Visible = false;
        }

        /// <summary>
        /// Digit buttons each send their key with an empty context and then refresh status; the
        /// same pattern runs through bt0.
        /// </summary>
        private void bt1_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "one|");
            UpdatePlaybackStatus();
        }

        private void bt2_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "two|");
            UpdatePlaybackStatus();
        }

        private void bt3_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "three|");
            UpdatePlaybackStatus();
        }

        private void bt4_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "four|");
            UpdatePlaybackStatus();
        }

        private void bt5_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "five|");
            UpdatePlaybackStatus();
        }

        private void bt6_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "six|");
            UpdatePlaybackStatus();
        }

        private void bt7_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "seven|");
            UpdatePlaybackStatus();
        }

        private void bt8_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "eight|");
            UpdatePlaybackStatus();
        }

        private void bt9_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "nine|");
            UpdatePlaybackStatus();
        }

        private void bt0_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "zero|");
            UpdatePlaybackStatus();
        }

        /// <summary>
        /// Arrow, enter, home, title and return buttons send navigation keys with an empty context,
        /// followed by an immediate refresh.
        /// </summary>
        private void btRemUp_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "up|");
            UpdatePlaybackStatus();
        }
        private void btRemDown_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "down|");
            UpdatePlaybackStatus();
        }
        private void btRemLeft_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "left|");
            UpdatePlaybackStatus();
        }
        private void btRemRight_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "right|");
            UpdatePlaybackStatus();
        }

        private void btRemoteEnter_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "enter|");
            UpdatePlaybackStatus();
        }

        private void btHome_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "home|");
            UpdatePlaybackStatus();
        }
        private void btTitle_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "title|");
            UpdatePlaybackStatus();
        }
        private void btReturn_Click(object sender, EventArgs e)
        {
            NMJCommon.TheDavidBox(cboPCH.Text, "SendKey", "return|");
            UpdatePlaybackStatus();
        }

        /// <summary>
        /// Changes only the subtitle track. The box's current color, size, position, encoding and
        /// offset are read and sent back unchanged, so those settings are kept. The combo index is
        /// the track number, with 0 meaning None. Setting blBusy around TimerRemoteUpdate only
        /// spans arming the timer, so the flag is false again when the refresh runs. Any exception
        /// is swallowed.
        /// </summary>
        private void cboSubtitles_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (blBusy == false)
            {
                try
                {
                    DataSet dsSubInfo = NMJCommon.TheDavidBox(cboPCH.Text, "ListSubtitles", "");
                    if (dsSubInfo != null && dsSubInfo.Tables.Contains("theDavidBox") &&
                        dsSubInfo.Tables["theDavidBox"].Rows[0]["returnValue"].ToString() == "0" &&
                        dsSubInfo.Tables.Contains("subtitleList"))
                    {
                        String sSetSub = cboSubtitles.SelectedIndex.ToString() +
                            "|" + dsSubInfo.Tables["subtitleList"].Rows[0]["currentColor"].ToString() +
                            "|" + dsSubInfo.Tables["subtitleList"].Rows[0]["currentSize"].ToString() +
                            "|" + dsSubInfo.Tables["subtitleList"].Rows[0]["currentPosition"].ToString() +
                            "|" + dsSubInfo.Tables["subtitleList"].Rows[0]["currentEncoding"].ToString() +
                            "|" + dsSubInfo.Tables["subtitleList"].Rows[0]["currentOffset"].ToString();
                        NMJCommon.TheDavidBox(cboPCH.Text, "SetSubtitle", sSetSub);
                        blBusy = true;
                        TimerRemoteUpdate(3000);
                        blBusy = false;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Combo indexes start at 0 but the box counts audio tracks from 1, so one is added. For
        /// example, index 0 sends "1". blBusy blocks this handler while UpdatePlaybackStatus sets
        /// the index itself.
        /// </summary>
        private void cboAudio_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (blBusy == false)
            {
                NMJCommon.TheDavidBox(cboPCH.Text, "SetAudio", (cboAudio.SelectedIndex + 1).ToString());
                blBusy = true;
                TimerRemoteUpdate(3000);
                blBusy = false;
            }
        }

        /// <summary>
        /// Switches the UI language. Both the UI culture and the formatting culture of the current
        /// thread are set, and the index is stored as the UILanguage parameter. Then the tree and
        /// detail panels are laid out again, the localized combo and group texts are refreshed, and
        /// the data is reloaded when a database path is set. blBusy is held for the whole change,
        /// so combo handlers fired meanwhile do nothing.
        /// </summary>
        private void micboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (blBusy == false)
            {
                Boolean blbusysave = blBusy;
                blBusy = true;
                cultureManager1.UICulture = new CultureInfo(micboLanguage.SelectedItem.ToString());
                System.Threading.Thread.CurrentThread.CurrentUICulture = cultureManager1.UICulture;
                System.Threading.Thread.CurrentThread.CurrentCulture = cultureManager1.UICulture;
                this.settingsToolStripMenuItem.DropDown.Close();
                NMJCommon.UpdateParam("UILanguage", micboLanguage.SelectedIndex.ToString());
                // Tree size is recomputed from Panel2's client area, and the panels are pinned at
                // the origin, because a language switch can change control sizes.
                treeView1.Width = splitContainer1.Panel2.ClientSize.Width - 12;
                treeView1.Height = splitContainer1.Panel2.ClientSize.Height - (treeView1.Top + 6);
                Point zeroPoint = new Point();
                zeroPoint.X=0;
                zeroPoint.Y=0;
                panelEpInfo.Location=zeroPoint;
                panelSeries.Location = zeroPoint;
                panelVideoDetails.Location = zeroPoint;
                panelVideoTitle.Location =zeroPoint;
                SetSortCombo();
                PopulateArtistCombo();
                if (tabControl1.SelectedIndex == 0) { gbVideoImages.Text = strings.MovieImages; }
                if (tabControl1.SelectedIndex == 1) { gbVideoImages.Text = strings.TVShowImages; }
                if (tabControl1.SelectedIndex == 2) { gbVideoImages.Text = strings.AlbumImages; }
                if (tabControl1.SelectedIndex == 4) { gbVideoImages.Text = strings.Photograph; }
                if (tbDBPath.Text != "")
                {
                    LoadAll();
                }
                if (treeView1.Nodes.Count > 0)
                {
                    tabControl1.Enabled = true;
                }
                // The saved value is always false here because of the guard above, so this reopens
                // the combo handlers.
                blBusy = blbusysave;
            }
        }

        /// <summary>
        /// The item count shows which tab the list was built for: 5 for movies (tab 0), 4 for TV
        /// (tab 1), 3 for music (tab 2). A mismatch rebuilds the list. A match only re-translates
        /// the items in place and keeps the selection.
        /// </summary>
        private void SetSortCombo()
        {
            int iIndex = cboSortOrder.SelectedIndex;

                if ((cboSortOrder.Items.Count == 5 && tabControl1.SelectedIndex != 0) ||
                    (cboSortOrder.Items.Count == 4 && tabControl1.SelectedIndex != 1) ||
                    (cboSortOrder.Items.Count == 3 && tabControl1.SelectedIndex != 2))
                {
                    cboSortOrder.Items.Clear();
                    cboSortOrder.Items.Add(strings.Alphabetical);
                    cboSortOrder.Items.Add(strings.DateAdded);
                    cboSortOrder.Items.Add(strings.AlphabeticalSearchTitle);
                    if (tabControl1.SelectedIndex <= 1)
                    {
                        cboSortOrder.Items.Add(strings.ByRating);
                    }

                    if (tabControl1.SelectedIndex == 0)
                    {
                        cboSortOrder.Items.Add(strings.ByRuntime);
                    }
                    // The old index is kept only where it still means the same thing. Any index
                    // above 2 on a list shorter than 5 goes back to 0. For example, ByRating (3)
                    // on movies becomes 0 when switching to TV, even though TV also has ByRating
                    // at 3.
                    if ((iIndex > 2 && cboSortOrder.Items.Count < 5) || (iIndex > (cboSortOrder.Items.Count - 1)))
                    {
                        cboSortOrder.SelectedIndex = 0;
                    }
                    else
                    {
                        cboSortOrder.SelectedIndex = iIndex;
                    }
                }
                else
                {
                    cboSortOrder.Items[0] = strings.Alphabetical;
                    cboSortOrder.Items[1] = strings.DateAdded;
                    cboSortOrder.Items[2] = strings.AlphabeticalSearchTitle;
                    if (cboSortOrder.Items.Count == 4)
                    {
                        cboSortOrder.Items[3] = strings.ByRating;
                    }
                    if (cboSortOrder.Items.Count == 5)
                    {
                        cboSortOrder.Items[4] = strings.ByRuntime;
                    }
                }
        }

        private void miFixSubs_Click(object sender, EventArgs e)
        {
            FixSubtitleLanguage();
        }

        private void miEditIndices_Click(object sender, EventArgs e)
        {
            EditIndices();
        }

        private void miRemoveBackups_Click(object sender, EventArgs e)
        {
            RemoveBackups();
        }

        private void miTrimCastEntries_Click(object sender, EventArgs e)
        {
            TrimCastEntries();
        }

        /// <summary>
        /// Each image-optimise menu item passes its own code to OptimiseImages: 0 from the "all"
        /// item and 1 to 5 from the specific items below.
        /// </summary>
        private void miOptimiseAll_Click(object sender, EventArgs e)
        {
            OptimiseImages(0);
        }

        private void miOptimseVideoPosters_Click(object sender, EventArgs e)
        {
            OptimiseImages(1);
        }

        private void miOptimiseVideoThumbs_Click(object sender, EventArgs e)
        {
            OptimiseImages(2);
        }

        private void miOptimiseVideoWall_Click(object sender, EventArgs e)
        {
            OptimiseImages(3);
        }

        private void miOptimiseMusicCovers_Click(object sender, EventArgs e)
        {
            OptimiseImages(4);
        }

        private void miOptimiseMusicThumb_Click(object sender, EventArgs e)
        {
            OptimiseImages(5);
        }

        /// <summary>
        /// The application exits only when CheckRecordsChanged returns true; otherwise the form
        /// stays open.
        /// </summary>
        private void miExit_Click(object sender, EventArgs e)
        {
            Boolean proceed;
            proceed = CheckRecordsChanged();
            if (proceed == true)
            {
                Application.Exit();
            }
        }
        /// <summary>
        /// Rebuilds the window title from scratch on every call, so repeated calls do not stack
        /// suffixes. The version comes from the executing assembly. The box name and firmware are
        /// appended only when GetFirmware returns "0" and a non-empty firmwareVersion.
        /// </summary>
        private void SetHeader()
        {
            // Get the type of System.Int32 to identify its parent assembly which is CLR itself.
            Type t = Type.GetType("System.Int32");

            Assembly a = Assembly.GetAssembly(t);
            AssemblyName corename = a.GetName();
            Assembly g = Assembly.GetExecutingAssembly();
            AssemblyName name = g.GetName();
            Text = "NMJ Toolbox2"
                + " [" + name.Version + "]"
                + " - http://project-site.example";
            DataSet dsGetFirmware = NMJCommon.TheDavidBox(cboPCH.Text, "GetFirmware", "");
            if (dsGetFirmware != null && dsGetFirmware.Tables.Contains("theDavidBox") && dsGetFirmware.Tables["theDavidBox"].Rows[0]["returnValue"].ToString() == "0" && dsGetFirmware.Tables["response"].Rows[0]["firmwareVersion"].ToString() != null && dsGetFirmware.Tables["response"].Rows[0]["firmwareVersion"].ToString() != "")
                Text = Text + " - " + cboPCH.Text + " Firmware:("
                    + dsGetFirmware.Tables["response"].Rows[0]["firmwareVersion"].ToString() + ")";
        }

        private void cboPCH_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Context-menu entry that hands off to MoveEpisodeToNewSeries.
        /// </summary>
        private void cmiMoveToComleteyNewSeries_Click(object sender, EventArgs e)
        {
            MoveEpisodeToNewSeries();
        }
    }
}
