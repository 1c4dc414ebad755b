using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        #region State

        // Set for the length of a delete so CheckRecordsChanged does not ask about the row being removed.
        private bool DeleteInProgress = false;
        // Mirrors the Skip trailers menu option for the video scan.
        private bool SkipTrailers = false;
        // Guards against re-entry while a database is opened or the player is queried.
        private bool blBusy = false;
        // Set while fields are cleared down, so change handlers can tell it is not the user.
        private bool blClearingDown = false;
        private bool blDebug = false;
        // Set while the tree selection is being moved by the code rather than by the user.
        private bool blNodeMoving = false;
        // Set while a tab switch rebuilds the tree.
        private bool blProcessingTab = false;
        // Set when the program was started with command-line arguments.
        private bool blScheduleRun = false;
        // Set while the player reports that it is buffering.
        private bool buffering = false;

        // Playlist grid drag and drop.
        private Rectangle dragBoxFromMouseDown = Rectangle.Empty;
        private int rowIndexFromMouseDown = -1;
        private int rowIndexOfItemUnderMouseToDrop = -1;

        // Tree drag and drop.
        private TreeNode sourceNode = null;

        // Tables loaded from the open database.
        private DataTable dtCastList = null;
        private DataTable dtGenreList = null;
        private DataTable dtKeywordsList = null;
        private DataTable dtSeriesInfo = null;
        private DataTable dtTitles = null;

        // DB_VERSION of the open database.
        private int iDBMajor = 0;
        private int iDBMinor = 0;

        // Tree level of the node to reselect after a background add.
        private int iNodelevel = 0;

        // Tab index captured before image selection runs.
        private int SelectedTab = 0;

        // The scan prompts follow the Allow prompts menu option (turned off for scheduled runs).
        private bool AllowScanPrompts
        {
            get { return tsmAllowPrompts.Checked; }
        }

        private const string ProjectSiteUrl = "http://project-site.example";
        private const string ForumThreadUrl = "http://project-site.example/forum";
        private const string DonateUrl = "http://project-site.example/donate";

        #endregion

        #region Recent databases

        /// <summary>
        /// Puts a database path at the top of the recent list, dropping any older copy of it and
        /// anything past iMRUCount entries.
        /// </summary>
        private void AddMRU(string DBPath)
        {
            if (DBPath == null || DBPath.Trim() == "")
            {
                return;
            }
            _mru.RemoveAll(delegate (string s) { return string.Compare(s, DBPath, StringComparison.OrdinalIgnoreCase) == 0; });
            _mru.Insert(0, DBPath);
            while (_mru.Count > iMRUCount)
            {
                _mru.RemoveAt(_mru.Count - 1);
            }
            ShowMRU();
        }

        /// <summary>
        /// Reads the MRU setting: the paths joined by '|', a character no Windows path holds.
        /// </summary>
        private void DecodeMRU(string MRU)
        {
            _mru.Clear();
            foreach (string sPath in MRU.Split('|'))
            {
                if (sPath.Trim() != "" && !_mru.Exists(delegate (string s) { return string.Compare(s, sPath, StringComparison.OrdinalIgnoreCase) == 0; }))
                {
                    _mru.Add(sPath);
                }
            }
            ShowMRU();
        }

        private string EncodeMRU()
        {
            List<string> liSave = new List<string>();
            foreach (string sPath in _mru)
            {
                if (liSave.Count >= iMRUCount)
                {
                    break;
                }
                liSave.Add(sPath);
            }
            return string.Join("|", liSave.ToArray());
        }

        /// <summary>
        /// Lists the recent databases under File > recent files.
        /// </summary>
        private void ShowMRU()
        {
            miRecentFiles.DropDownItems.Clear();
            int iCount = 0;
            foreach (string sPath in _mru)
            {
                if (iCount >= iMRUCount)
                {
                    break;
                }
                ToolStripMenuItem mi = new ToolStripMenuItem(sPath.Replace("&", "&&"));
                mi.Tag = sPath;
                mi.Click += new EventHandler(miRecentFile_Click);
                miRecentFiles.DropDownItems.Add(mi);
                iCount++;
            }
            miRecentFiles.Enabled = iCount > 0;
        }

        /// <summary>
        /// Opens a database from the recent list. As with File > Open, the outgoing database goes
        /// into the list and gets its recently-added history written.
        /// </summary>
        private void miRecentFile_Click(object sender, EventArgs e)
        {
            string sPath = ((ToolStripMenuItem)sender).Tag.ToString();
            if (blBusy || sPath == tbDBPath.Text || !CheckRecordsChanged())
            {
                return;
            }
            if (!File.Exists(sPath))
            {
                MessageBox.Show(sPath, strings.FileNotFound, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                _mru.Remove(sPath);
                ShowMRU();
                return;
            }
            string sSavedFile = tbDBPath.Text;
            string sSaveVideoID = VideoStartupID;
            string sSaveMusicID = MusicStartupID;
            string sSavePhotoID = PhotoStartupID;
            if (sSavedFile != "")
            {
                AddMRU(sSavedFile);
            }
            if (OpenPreviousDB(sPath) && sSavedFile != "")
            {
                if ((sSaveVideoID != "") || (sSaveMusicID != "") || (sSavePhotoID != ""))
                {
                    SaveRecent(sSaveVideoID, sSaveMusicID, sSavePhotoID, sSavedFile);
                }
            }
        }

        /// <summary>
        /// Opens a database without the file dialog (the last one at startup, the one given on
        /// the command line, or one from the recent list), the same way File > Open loads it.
        /// </summary>
        private bool OpenPreviousDB(string DBPath)
        {
            bool blLoaded = false;
            bool blTemp = blBusy;
            blBusy = true;
            tbDBPath.Text = DBPath;
            tabControl1.Enabled = false;
            Application.UseWaitCursor = true;
            this.UseWaitCursor = true;
            Application.DoEvents();

            if (File.Exists(tbDBPath.Text))
            {
                BackupDB(tbDBPath.Text + ".NMJ2BKUP");
            }

            if (LoadAll())
            {
                toolStripStatusLabel1.Text = strings.FixingBadData;
                Application.DoEvents();
                FixBadData();
                SetupSeriesSeasonList();
                toolStripProgressBar1.Value = 0;
                toolStripStatusLabel1.Text = strings.Ready + "...";
                Application.DoEvents();
                tabControl1.SelectedIndex = 0;

                if (tbDBPath.Text != "")
                {
                    VideoStartupID = NMJCommon.GetLastVideoID(tbDBPath.Text);
                    MusicStartupID = NMJCommon.GetLastMusicID(tbDBPath.Text);
                    PhotoStartupID = NMJCommon.GetLastPhotoID(tbDBPath.Text);
                }
                tabControl1.Enabled = true;
                blLoaded = true;
            }
            blBusy = blTemp;
            Application.UseWaitCursor = false;
            this.UseWaitCursor = false;
            Application.DoEvents();
            return blLoaded;
        }

        #endregion

        #region Database helpers

        /// <summary>
        /// Turns the editing parts of the window on or off: the tab pages, saving, and the
        /// edit buttons that apply to the current tab.
        /// </summary>
        private void EnableAll(bool Enable)
        {
            tpMovies.Enabled = Enable;
            tpTV.Enabled = Enable;
            tpMusic.Enabled = Enable;
            tpPlaylists.Enabled = Enable;
            tpPhoto.Enabled = Enable;
            btSave.Enabled = Enable;
            miSave.Enabled = Enable;

            int iTab = tabControl1.SelectedIndex;
            // Cast and subtitles belong to videos; genres and keywords to videos and music.
            tsbEditCast.Enabled = Enable && (iTab == 0 || iTab == 1);
            tsbEditSubtitles.Enabled = Enable && (iTab == 0 || iTab == 1);
            tsbEditGenres.Enabled = Enable && iTab >= 0 && iTab <= 2;
            tsbEditKeywords.Enabled = Enable && iTab >= 0 && iTab <= 2;
            // Playlists have no media info to update.
            tsbMediaInfoUpdate.Enabled = Enable && iTab != 3;
        }

        /// <summary>
        /// Reads the database's scan folders and the Windows folder set for each (Settings >
        /// Paths) into alPCHPath and alWinPath, index for index.
        /// </summary>
        private void LoadPathList()
        {
            alPCHPath.Clear();
            alWinPath.Clear();
            if (tbDBPath.Text == "")
            {
                return;
            }
            DataTable dtPaths = NMJCommon.GetTable("SELECT DIRECTORY FROM SCAN_DIRS ORDER BY ID", tbDBPath.Text);
            if (dtPaths != null)
            {
                foreach (DataRow dr in dtPaths.Rows)
                {
                    string sDirectory = dr["DIRECTORY"].ToString();
                    if (sDirectory != "")
                    {
                        alPCHPath.Add(sDirectory);
                        alWinPath.Add(NMJCommon.GetParam(sDirectory, ""));
                    }
                }
            }
        }

        /// <summary>
        /// Repairs data that the player can leave behind and that the tree and the watched
        /// handlers cannot read: play counts that are empty instead of a number.
        /// </summary>
        private void FixBadData()
        {
            NMJCommon.ExecuteSQL(new ArrayList()
            {
                "UPDATE VIDEOS SET PLAY_COUNT=0 WHERE PLAY_COUNT IS NULL OR PLAY_COUNT=''",
                "UPDATE SONGS SET PLAY_COUNT=0 WHERE PLAY_COUNT IS NULL OR PLAY_COUNT=''"
            }, tbDBPath.Text);
        }

        /// <summary>
        /// Finds the node to select once the selected one is removed: the next sibling, else the
        /// previous one, else the parent. Returns its name, its level and whether ExpandNode is to
        /// expand; the name is "" when there is none.
        /// </summary>
        private string[] GetAdjacentNode()
        {
            string[] sResult = new string[] { "", "0", false.ToString() };
            TreeNode tnSelected = treeView1.SelectedNode;
            if (tnSelected == null)
            {
                return sResult;
            }
            TreeNode tnAdjacent = tnSelected.NextNode;
            if (tnAdjacent == null)
            {
                tnAdjacent = tnSelected.PrevNode;
            }
            if (tnAdjacent == null)
            {
                tnAdjacent = tnSelected.Parent;
            }
            if (tnAdjacent != null)
            {
                sResult[0] = tnAdjacent.Name;
                sResult[1] = tnAdjacent.Level.ToString();
                // A child node only shows when its branch is open; a top node keeps its state.
                sResult[2] = (tnAdjacent.Level > 0 || tnAdjacent.IsExpanded).ToString();
            }
            return sResult;
        }

        /// <summary>
        /// The Windows folder of the selected entry's media (the folder itself for a folder rip),
        /// or "" when nothing is selected or its path has no Windows path set.
        /// </summary>
        private string GetCurrentFolder()
        {
            string sFolder = "";
            if (treeView1.SelectedNode != null && drSavedRow != null && drSavedRow.RowState != DataRowState.Detached
                && drSavedRow.Table.Columns.Contains("PATH") && drSavedRow["PATH"].ToString() != "")
            {
                string[] sWinPath = NMJCommon.PCHToWindowsPath(drSavedRow["PATH"].ToString(), tbDBPath.Text);
                if (sWinPath[0] != "-1" && sWinPath[3] != "")
                {
                    string sPath = NMJCommon.MakeUnsafe(sWinPath[3]);
                    if (Directory.Exists(sPath))
                    {
                        sFolder = sPath;
                    }
                    else if (sPath.LastIndexOf("\\") > 0)
                    {
                        sFolder = sPath.Substring(0, sPath.LastIndexOf("\\"));
                    }
                }
            }
            return sFolder;
        }

        private void OpenContainingFolder()
        {
            string sFolder = GetCurrentFolder();
            if (sFolder != "" && Directory.Exists(sFolder))
            {
                Process.Start(sFolder);
            }
            else
            {
                MessageBox.Show(strings.PathsNotDefined, strings.InvalidPathSettings, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Selects the next node, after the selected one and wrapping round, whose text holds the
        /// search phrase.
        /// </summary>
        private void SearchTree()
        {
            string sPhrase = tbSearchPhrase.Text.Trim();
            if (sPhrase == "" || treeView1.Nodes.Count == 0)
            {
                return;
            }
            List<TreeNode> liNodes = new List<TreeNode>();
            AddNodes(treeView1.Nodes, liNodes);
            int iStart = liNodes.IndexOf(treeView1.SelectedNode);
            for (int i = 1; i <= liNodes.Count; i++)
            {
                TreeNode tn = liNodes[(iStart + i) % liNodes.Count];
                if (tn.Text.IndexOf(sPhrase, StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    treeView1.SelectedNode = tn;
                    tn.EnsureVisible();
                    treeView1.Focus();
                    return;
                }
            }
            MessageBox.Show(string.Format(strings.SearchNotFound, sPhrase), strings.Information, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        private void AddNodes(TreeNodeCollection Nodes, List<TreeNode> liNodes)
        {
            foreach (TreeNode tn in Nodes)
            {
                liNodes.Add(tn);
                AddNodes(tn.Nodes, liNodes);
            }
        }

        /// <summary>
        /// Shows the play count on the movie tree the way BuildTreeView does: grey once watched.
        /// </summary>
        private void ShowPlayCount(string PlayCount, int Level)
        {
            int iCount;
            if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode != null && treeView1.SelectedNode.Level == Level
                && int.TryParse(PlayCount, out iCount))
            {
                treeView1.SelectedNode.ForeColor = (iCount == 0) ? Control.DefaultForeColor : Color.Gray;
            }
        }

        #endregion

        #region Control Events

        private void btOpenDB_DoubleClick(object sender, EventArgs e)
        {
            // blBusy stops a second dialog while the one from the click is open.
            OpenDBClicked();
        }

        private void tbDBPath_TextChanged(object sender, EventArgs e)
        {

        }

        private void btSearchTree_Click(object sender, EventArgs e)
        {
            SearchTree();
        }

        private void tbSearchPhrase_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                e.SuppressKeyPress = true;
                SearchTree();
            }
        }

        private void btTreeExpand_Click(object sender, EventArgs e)
        {
            treeView1.BeginUpdate();
            treeView1.ExpandAll();
            if (treeView1.SelectedNode != null)
            {
                treeView1.SelectedNode.EnsureVisible();
            }
            treeView1.EndUpdate();
        }

        private void btTreeCollapse_Click(object sender, EventArgs e)
        {
            treeView1.BeginUpdate();
            treeView1.CollapseAll();
            treeView1.EndUpdate();
        }

        private void miExpandTree_Click(object sender, EventArgs e)
        {
            btTreeExpand_Click(sender, e);
        }

        private void miCollapseTree_Click(object sender, EventArgs e)
        {
            btTreeCollapse_Click(sender, e);
        }

        private void miRefreshTree_Click(object sender, EventArgs e)
        {
            btRefreshTree_Click(sender, e);
        }

        private void miSave_Click(object sender, EventArgs e)
        {
            SaveRecord();
        }

        private void tabControl1_TabIndexChanged(object sender, EventArgs e)
        {

        }

        private void treeView1_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {

        }

        private void treeView1_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 renames the selected entry (the tree allows label editing).
            if (e.KeyCode == Keys.F2 && treeView1.SelectedNode != null)
            {
                treeView1.SelectedNode.BeginEdit();
            }
        }

        private void cboSortOrder_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The order only applies to a loaded tree, and a tab switch rebuilds the tree itself.
            if (!blProcessingTab && dtTitles != null && tbDBPath.Text != "")
            {
                PopulateTreeView();
            }
        }

        private void cboArtistFilter_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Filtering waits until the combo has taken the new text, which PopulateTreeView reads.
            BeginInvoke(new MethodInvoker(delegate { btFilterArtist_Click(sender, e); }));
        }

        private void tscboLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            QueryLanguage = tscboLanguage.Text;
        }

        private void miMaxCast_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Digits only.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
            {
                e.Handled = true;
            }
        }

        private void miMaxCast_Leave(object sender, EventArgs e)
        {
            int iMaxCast;
            if (!int.TryParse(miMaxCast.Text, out iMaxCast) || iMaxCast < 0)
            {
                MessageBox.Show(strings.InvalidDefaultToZero, strings.MaxCast, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                miMaxCast.Text = "0";
            }
        }

        /// <summary>
        /// Edits the words that are stripped from file names before a title is looked up: one per
        /// line here, kept comma separated in the IgnoreWords setting (as frmCustomArticles keeps
        /// CustomArticles).
        /// </summary>
        private void miIgnoreWords_Click(object sender, EventArgs e)
        {
            using (Form frmWords = new Form())
            {
                TextBox tbWords = new TextBox();
                Button btOK = new Button();
                Button btCancel = new Button();

                frmWords.Text = miIgnoreWords.Text.Replace("&", "");
                frmWords.StartPosition = FormStartPosition.CenterParent;
                frmWords.FormBorderStyle = FormBorderStyle.FixedDialog;
                frmWords.MinimizeBox = false;
                frmWords.MaximizeBox = false;
                frmWords.ShowInTaskbar = false;
                frmWords.ClientSize = new Size(300, 330);

                tbWords.Multiline = true;
                tbWords.ScrollBars = ScrollBars.Vertical;
                tbWords.SetBounds(12, 12, 276, 270);
                tbWords.Text = NMJCommon.GetParam("IgnoreWords", "").Replace(",", Environment.NewLine);

                btOK.Text = "OK";
                btOK.DialogResult = DialogResult.OK;
                btOK.SetBounds(132, 294, 75, 24);
                btCancel.Text = "Cancel";
                btCancel.DialogResult = DialogResult.Cancel;
                btCancel.SetBounds(213, 294, 75, 24);

                frmWords.Controls.Add(tbWords);
                frmWords.Controls.Add(btOK);
                frmWords.Controls.Add(btCancel);
                frmWords.CancelButton = btCancel;

                if (frmWords.ShowDialog(this) == DialogResult.OK)
                {
                    string sWords = "";
                    foreach (string sLine in tbWords.Lines)
                    {
                        if (sLine.Trim() != "")
                        {
                            sWords += (sWords == "" ? "" : ",") + sLine.Trim().Replace(",", "");
                        }
                    }
                    NMJCommon.UpdateParam("IgnoreWords", sWords);
                }
            }
        }

        private void miDeleteMediaFiles_Click(object sender, EventArgs e)
        {
            // Turning on the deletion of media files from the drive is confirmed first.
            if (!blBusy && miDeleteMediaFiles.Checked)
            {
                DialogResult r = MessageBox.Show(strings.DeleteMediaMessage, strings.ConfirmMediaDelete, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (r != DialogResult.Yes)
                {
                    miDeleteMediaFiles.Checked = false;
                }
            }
        }

        private void dateTimePicker1_ValueChanged(object sender, EventArgs e)
        {

        }

        private void chk3D_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void tbEpisodeNo_Leave(object sender, EventArgs e)
        {
            // The episode number must be a whole number; anything else puts the stored one back.
            int iEpisode;
            if (tbEpisodeNo.Text.Trim() != "" && !int.TryParse(tbEpisodeNo.Text.Trim(), out iEpisode))
            {
                MessageBox.Show(strings.InvalidValue, strings.Error);
                if (drSavedRow != null && drSavedRow.RowState != DataRowState.Detached && drSavedRow.ItemArray.Length > 70)
                {
                    tbEpisodeNo.Text = drSavedRow[70].ToString();
                }
                else
                {
                    tbEpisodeNo.Text = "";
                }
            }
        }

        private void tbMoviePlayCount_TextChanged(object sender, EventArgs e)
        {
            ShowPlayCount(tbMoviePlayCount.Text, 0);
        }

        private void tbMovieVideoPlayCount_TextChanged(object sender, EventArgs e)
        {
            ShowPlayCount(tbMovieVideoPlayCount.Text, 1);
        }

        private void miMovieOpenContainingFolder_Click(object sender, EventArgs e)
        {
            OpenContainingFolder();
        }

        private void miMovieFileOpenContainingFolder_Click(object sender, EventArgs e)
        {
            OpenContainingFolder();
        }

        private void miSeriesOpenContainingFolder_Click(object sender, EventArgs e)
        {
            OpenContainingFolder();
        }

        private void miSeasonOpenContainingFolder_Click(object sender, EventArgs e)
        {
            OpenContainingFolder();
        }

        private void miEpisodeOpenContainingFolder_Click(object sender, EventArgs e)
        {
            OpenContainingFolder();
        }

        private void miAlbumOpenContainingFolder_Click(object sender, EventArgs e)
        {
            OpenContainingFolder();
        }

        private void miTrackOpenContainingFolder_Click(object sender, EventArgs e)
        {
            OpenContainingFolder();
        }

        private void btDonate_Click(object sender, EventArgs e)
        {
            Process.Start(DonateUrl);
        }

        private void nMJForumThreadToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(ForumThreadUrl);
        }

        private void nMJToolboxnetToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Process.Start(ProjectSiteUrl);
        }

        private void btTest_Click_1(object sender, EventArgs e)
        {

        }

        #endregion
    }
}
