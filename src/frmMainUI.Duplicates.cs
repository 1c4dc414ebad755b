/*
 * Handles main-window menu and context-menu actions over the loaded titles table dtTitles and the
 * database at the chosen path: it exports NFO files, recounts album tracks, reports aired TV
 * episodes missing from the library using TheTVDB, replaces artwork, toggles audio overlays and
 * scans for duplicates. Long jobs (bulk TVDB update, duplicate scan) are packed into an
 * AddBackWorkParams with a RunType string and run on a new BackgroundWorker wired to the
 * bwProgressBar_ handlers, while a modal frmProgress blocks the caller. Reports are collected as
 * lines in an ArrayList and shown in frmErrorList.
 */
#region References

using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Net.Cache;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;

#endregion

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        /// <summary>
        /// Exports NFO files for every episode under the selected series node. Its children are
        /// treated as season nodes and their children as episodes whose Name is a title ID.
        /// Episodes with no matching row are skipped silently, and the completion message still
        /// shows once even if nothing was exported.
        /// </summary>
        private void cmiSeriesExportNFO_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                foreach (TreeNode trnSeason in treeView1.SelectedNode.Nodes)
                {
                    foreach (TreeNode trnEpisode in trnSeason.Nodes)
                    {
                        // Looks up the row by ID. The node name is inserted into the filter as it
                        // stands.
                        DataRow[] drSelectRow = dtTitles.Select("ID='" + trnEpisode.Name + "'");

                        if (drSelectRow.Length > 0)
                        {
                            NMJCommon.BuildNfoXML(drSelectRow[0], "TVSHOW", tbDBPath.Text, true);
                            CopyImgNfo(drSelectRow[0]["ID"].ToString(), drSelectRow[0]["PATH"].ToString(), false);
                        }
                    }
                }
                MessageBox.Show(@strings.NFOProcessed, @strings.ProcessComplete, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Works one level shallower than the series export: each direct child of the selected node
        /// is looked up as a title ID.
        /// </summary>
        private void cmiSeasonExportNFO_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                foreach (TreeNode trnSeason in treeView1.SelectedNode.Nodes)
                {
                    DataRow[] drSelectRow = dtTitles.Select("ID='" + trnSeason.Name + "'");

                    if (drSelectRow.Length > 0)
                    {
                        NMJCommon.BuildNfoXML(drSelectRow[0], "TVSHOW", tbDBPath.Text, true);
                        CopyImgNfo(drSelectRow[0]["ID"].ToString(), drSelectRow[0]["PATH"].ToString(), false);
                    }
                }
                MessageBox.Show(@strings.NFOProcessed, @strings.ProcessComplete, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Uses drSavedRow, the currently held row, instead of the tree, so nothing runs and no
        /// message shows when no row is held.
        /// </summary>
        private void cmiEpisodeExportNFO_Click(object sender, EventArgs e)
        {
            if (drSavedRow != null)
            {
                NMJCommon.BuildNfoXML(drSavedRow, "TVSHOW", tbDBPath.Text, true);
                CopyImgNfo(drSavedRow["ID"].ToString(), drSavedRow["PATH"].ToString(), false);
                MessageBox.Show(@strings.NFOProcessed, @strings.ProcessComplete, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Opens the shared genre/keyword editor in its "Genres" mode.
        /// </summary>
        private void miEditItemGenre_Click(object sender, EventArgs e)
        {
            EditGenreKeywords("Genres");
        }

        /// <summary>
        /// Recounts tracks for the selected album, whose node Name is the album ID. For example, 12
        /// dtTitles rows with that ALBUMS_ID write TOTAL_ITEM 12. With zero rows nothing is
        /// updated, so the stored count stays as it was.
        /// </summary>
        private void cmiUpdateTrackCount_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                DataRow[] drSelectRow = dtTitles.Select("ALBUMS_ID='" + treeView1.SelectedNode.Name + "'");

                if (drSelectRow.Length > 0)
                {
                    // Apostrophes in the ID are doubled so it stays a valid SQL string literal.
                    NMJCommon.ExecuteSQL(
                        "UPDATE SONG_ALBUMS SET TOTAL_ITEM='" + drSelectRow.Length + "' WHERE ID='" +
                        treeView1.SelectedNode.Name.Replace("'", "''") + "'", tbDBPath.Text);
                    tbAlbumTotalTracks.Text = drSelectRow.Length.ToString();

                    // The in-memory rows are updated as well, so the table matches the database
                    // without a reload.
                    foreach (DataRow dr in drSelectRow)
                    {
                        dr["TOTAL_ITEM"] = drSelectRow.Length.ToString();
                    }
                }
            }
        }

        /// <summary>
        /// Runs only on the TV tab (index 1). For each show (TITLE_TYPE 2) with a content ID or
        /// TTID, it fetches the TheTVDB episode list and lists every aired, non-special episode
        /// that has no matching episode row in dtTitles.
        /// </summary>
        private void miReportOnAllMissingEpisodes_Click(object sender, EventArgs e)
        {
            Application.UseWaitCursor = true;
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();

            if (tabControl1.SelectedIndex == 1)
            {
                ArrayList alList = new ArrayList();
                // The content ID is cast to text so the "tvdb" prefix test below can work on it as
                // a string.
                DataTable dtTempShows =
                    NMJCommon.GetTable(
                        "SELECT SHOWS.*, CAST(SHOWS.CONTENT_TTID AS TEXT) AS REAL_CONTENT_ID FROM SHOWS WHERE TITLE_TYPE='2'",
                        sDBPath);

                foreach (DataRow dr in dtTempShows.Rows)
                {
                    bool blHasChanges = false;

                    if ((dr["REAL_CONTENT_ID"] != null && dr["REAL_CONTENT_ID"].ToString() != "") ||
                        (dr["TTID"] != null && dr["TTID"].ToString() != ""))
                    {
                        toolStripStatusLabel1.Text = strings.QueryingTheTVDB + " (" + dr["TITLE"] + ")";
                        Application.DoEvents();
                        DataSet dsTVDBContent;
                        // IDs carrying the "tvdb" prefix are searched as they are. Otherwise the
                        // show's TTID is used.
                        if (dr["REAL_CONTENT_ID"] != null && dr["REAL_CONTENT_ID"].ToString().StartsWith("tvdb"))
                        {
                            dsTVDBContent = NMJCommon.TVDBSearch(true, dr["REAL_CONTENT_ID"].ToString(),
                                                                 QueryLanguage.Substring(0, 2), true,
                                                                 Convert.ToInt16(miWebTimeout.Text));
                        }
                        else
                        {
                            dsTVDBContent = NMJCommon.TVDBSearch(true, dr["TTID"].ToString(),
                                                                 QueryLanguage.Substring(0, 2), true,
                                                                 Convert.ToInt16(miWebTimeout.Text));
                        }
                        toolStripStatusLabel1.Text = strings.Processing + " " + dr["TITLE"];
                        Application.DoEvents();

                        // A show whose result has no Episode table contributes nothing.
                        if (dsTVDBContent.Tables.Count > 0 && dsTVDBContent.Tables.Contains("Episode"))
                        {
                            foreach (DataRow drEpisode in dsTVDBContent.Tables["Episode"].Rows)
                            {
                                // Season 0 episodes are skipped.
                                if (drEpisode["SeasonNumber"].ToString() != "0")
                                {
                                    DateTime tempAired;
                                    DateTime tempNow;
                                    // A failed parse leaves DateTime.MinValue, which is always <=
                                    // today. The blank FirstAired check below is what keeps
                                    // undated episodes out.
                                    DateTime.TryParse(drEpisode["FirstAired"].ToString(), out tempAired);
                                    // Today is taken from the first 10 characters of
                                    // NMJCommon.Now().
                                    DateTime.TryParse(NMJCommon.Now().Substring(0, 10), out tempNow);

                                    if (tempAired <= tempNow && drEpisode["FirstAired"].ToString().Trim() != "")
                                    {
                                        // Convert.ToInt16 throws if the season or episode number
                                        // is not numeric.
                                        int iSeaNo = Convert.ToInt16(drEpisode["SeasonNumber"]);
                                        int iEpNo = Convert.ToInt16(drEpisode["EpisodeNumber"]);
                                        DataRow[] drEpisodeRow =
                                            dtTitles.Select("TITLE_TYPE='3' AND SERIES_ID='" + dr["ID"] + "' AND SEASONNO=" +
                                                            iSeaNo + " AND EPISODENO=" + iEpNo);

                                        if (drEpisodeRow.Length == 0)
                                        {
                                            // The header and a blank line are added once, before
                                            // the first missing entry of the whole report.
                                            if (alList.Count == 0)
                                            {
                                                alList.Add(@"Missing Episodes");
                                                alList.Add(@" ");
                                            }
                                            alList.Add(
                                                NMJCommon.MakeUnsafe(dr["TITLE"].ToString()) + @" " + tsmSeasonWording.Text +
                                                @" " + iSeaNo + @", Ep " + iEpNo + @", '" + drEpisode["EpisodeName"] +
                                                @"' - " + drEpisode["FirstAired"]);
                                            blHasChanges = true;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // A blank separator line follows each show that added at least one entry.
                    if (blHasChanges && alList.Count > 0)
                        alList.Add(@" ");
                }

                Application.UseWaitCursor = false;
                Cursor = Cursors.Default;
                toolStripStatusLabel1.Text = strings.Ready + @"...";
                Application.DoEvents();

                // No dialog appears when nothing is missing.
                if (alList.Count > 0)
                {
                    frmErrorList f = new frmErrorList();
                    f.StartPosition = FormStartPosition.CenterParent;
                    f.Text = strings.ReportComplete;
                    f.alErrors = alList;
                    f.sGroupBoxLabel = strings.ProcessComplete;
                    f.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Replaces the poster, wallpaper or thumbnail with a picked JPG or PNG. The target is
        /// chosen by the Name of the control the context menu was opened on, and any other name
        /// does nothing. Files that fail to load (null image) are ignored.
        /// </summary>
        private void cmiBrowseForNewImage_Click(object sender, EventArgs e)
        {
            Image bmI = null;
            string sImgPath = "";
            openFileDialog1.Filter = @"Image Files (*.jpg, *.png)|*.jpg;*.png";
            openFileDialog1.FileName = "";
            ToolStripItem tmp = sender as ToolStripItem;

            if (tmp != null && treeView1.SelectedNode != null)
            {
                ContextMenuStrip p = tmp.Owner as ContextMenuStrip;

                if (p != null)
                {
                    DialogResult dr = openFileDialog1.ShowDialog();

                    if (dr == DialogResult.OK)
                    {
                        sImgPath = openFileDialog1.FileName;

                        if (File.Exists(sImgPath))
                        {
                            bmI = NMJCommon.ImageFromFile(sImgPath, true);

                            if (bmI != null)
                            {
                                switch (p.SourceControl.Name)
                                {
                                    case "pbPoster":
                                        AddPoster(bmI);
                                        break;
                                    case "pbWallpaper":
                                        AddWallpaper(bmI);
                                        break;
                                    case "pbThumbnail":
                                        AddThumbnail(bmI);
                                        break;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Starts the bulk TVDB update as a BULKTVDBINFO run with no single series. The language is
        /// the first two characters of the selected language, and is left unset when none is
        /// selected.
        /// </summary>
        private void miUpdateAllTVSeriesFromTheTVDB_Click(object sender, EventArgs e)
        {
            AddBackWorkParams Params = new AddBackWorkParams();
            Params.RunType = "BULKTVDBINFO";
            Params.tvTV = null;
            Params.SeriesID = "";

            if (tscboLanguage.Text != "")
                Params.Language = tscboLanguage.Text.Substring(0, 2);

            Params.SeriesIMDBID = "";
            Params.Option1 = "false";
            // A fresh progress form and worker are created on each run, and the handlers are
            // attached to the new worker.
            frmThreadProgress = new frmProgress();
            bwProgressBar = new BackgroundWorker();
            bwProgressBar.WorkerReportsProgress = true;
            bwProgressBar.DoWork += bwProgressBar_DoWork;
            bwProgressBar.RunWorkerCompleted += bwProgressBar_RunWorkerCompleted;
            bwProgressBar.ProgressChanged += bwProgressBar_ProgressChanged;
            frmThreadProgress.Text = strings.QueryingTheTVDB + "...";
            // The worker starts before ShowDialog because ShowDialog blocks until the progress
            // form closes.
            bwProgressBar.RunWorkerAsync(Params);
            frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
            frmThreadProgress.ShowDialog();

            // After the dialog closes, the TV tab is reloaded and re-expanded to the remembered
            // node. blSave is cleared while the details are repopulated and set back to true
            // afterwards.
            if (tabControl1.SelectedIndex == 1)
            {
                LoadAll();
                blSave = false;
                ExpandNode(ExpandNodeID, iNodelevel, true);
                PopulateShowDetails();
                blSave = true;
            }
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            FindDuplicates();
        }

        private void findDuplicatesCurrentTabToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FindDuplicates();
        }

        /// <summary>
        /// Queues a DUPESCAN run whose SeriesID carries the scope: "TV" on tab 1, "MOVIES" on tab
        /// 0. On other tabs SeriesID stays unset, and bwFindDuplicates then takes its TV branch
        /// because the value is not "MOVIES".
        /// </summary>
        private void FindDuplicates()
        {
            AddBackWorkParams Params = new AddBackWorkParams();
            Params.RunType = "DUPESCAN";

            if (tabControl1.SelectedIndex == 1)
            {
                Params.SeriesID = "TV";
            }
            else if (tabControl1.SelectedIndex == 0)
            {
                Params.SeriesID = "MOVIES";
            }

            frmThreadProgress = new frmProgress();
            bwProgressBar = new BackgroundWorker();
            bwProgressBar.WorkerReportsProgress = true;
            bwProgressBar.DoWork += bwProgressBar_DoWork;
            bwProgressBar.RunWorkerCompleted += bwProgressBar_RunWorkerCompleted;
            bwProgressBar.ProgressChanged += bwProgressBar_ProgressChanged;
            bwProgressBar.RunWorkerAsync(Params);

            // Cancel is offered only for interactive runs, not scheduled ones.
            if (!blScheduleRun)
            {
                frmThreadProgress.ShowCancel = true;
            }
            else
            {
                frmThreadProgress.ShowCancel = false;
            }

            frmThreadProgress.StartPosition = FormStartPosition.CenterScreen;
            frmThreadProgress.Text = strings.Processing + " duplicates...";
            frmThreadProgress.ShowDialog();
            // ShowCancel is reset once the dialog has closed.
            frmThreadProgress.ShowCancel = false;
        }

        /// <summary>
        /// Finds duplicates by sorting rows so that equal keys sit next to each other, then
        /// comparing each row only with the row before it. Columns are read by position: 27 is the
        /// stored path, converted with PCHToWindowsPath, and element 3 of the result is shown.
        /// Progress messages are pipe-separated text with the running counter i.
        /// </summary>
        private void bwFindDuplicates(AddBackWorkParams Params)
        {
            string sPreviousShowID = "";
            string sPreviousShow = "";
            string sPreviousSeriesID = "";
            string sSeriesID = "";
            string sSeriesContent = "";
            string sPath = "";

            ArrayList alErrors = new ArrayList();
            int i = 0;

            if (Params.SeriesID == "MOVIES")
            {
                // Only movies with a non-empty TTID are considered, sorted by TTID.
                DataRow[] drTitles = dtTitles.Select("TTID<>''", "TTID");

                foreach (DataRow dr in drTitles)
                {
                    bwProgressBar.ReportProgress(i, strings.Processing + @"...|" + dr[1] + @"...|" + i);

                    // Because rows are sorted, equal column-13 values are adjacent. For example,
                    // three rows sharing one value produce two reports.
                    if (sPreviousSeriesID != "" && dr[13].ToString() == sPreviousSeriesID)
                    {
                        string[] sSepPath = NMJCommon.PCHToWindowsPath(dr[27].ToString(), sDBPath);
                        bool blCDFound = false;
                        // This pattern marks multi-part files by a bracketed marker with a
                        // trailing digit in the path.
                        const string sCDIdent = @"^(.*)\[[CD|PART|DISC|DISK].*(\d{1})\](.*)";
                        Match m = Regex.Match(sSepPath[3], sCDIdent,
                                              RegexOptions.IgnoreCase);

                        // Both the current path and the previous path must match the pattern
                        // before the pair is treated as parts of one film rather than a duplicate.
                        if (m.Success)
                        {
                            m = Regex.Match(sPreviousShow, sCDIdent,
                                            RegexOptions.IgnoreCase);

                            if (m.Success)
                            {
                                blCDFound = true;
                            }
                        }

                        // Two consecutive rows with the same row ID are not reported.
                        if (sPreviousShowID == dr[0].ToString())
                            blCDFound = true;

                        if (!blCDFound)
                        {
                            alErrors.Add("Movie " + sSeriesContent + " duplicated here: " + sPreviousShow + " and here: " + sSepPath[3]);
                        }
                    }

                    // The previous-row state is updated for every row, including reported ones, so
                    // each duplicate is reported against its immediate predecessor.
                    sPreviousShowID = dr[0].ToString();
                    sPreviousSeriesID = dr[13].ToString();
                    sSeriesContent = dr[1].ToString();
                    string[] sPathSep = NMJCommon.PCHToWindowsPath(dr[27].ToString(), sDBPath);
                    sPreviousShow = sPathSep[3];
                    i++;
                    bwProgressBar.ReportProgress(i, strings.Processing + @"...|" + dr[1] + @"...|" + i);
                }
            }
            else
            {
                // An empty filter takes every row of dtTitles, sorted by series, season and
                // episode.
                DataRow[] drSeries = dtTitles.Select("", "SERIES_ID, SEASON_ID, EPISODENO");
                string sSeasonNo = "";
                string sEpNo = "";

                foreach (DataRow dr in drSeries)
                {
                    bwProgressBar.ReportProgress(i, strings.Processing + "...|" + dr[71] + @"...|" + i);

                    if (sSeriesID != "" && dr[22].ToString() == sSeriesID)
                    {
                        // Within one series (column 22), a row is a duplicate only when both the
                        // season (69) and episode (70) columns equal those of the previous row.
                        if (sSeasonNo == dr[69].ToString() && sEpNo == dr[70].ToString())
                        {
                            string[] sPathSep = NMJCommon.PCHToWindowsPath(dr[27].ToString(), sDBPath);
                            alErrors.Add(sSeriesContent + @", " + tsmSeasonWording.Text + @" " + sSeasonNo + @", Ep " +
                                         sEpNo + @" here: " + sPath + @" and here: " + sPathSep[3]);
                        }
                    }

                    sSeriesID = dr[22].ToString();
                    sSeriesContent = dr[71].ToString();
                    string[] sPathSep2 = NMJCommon.PCHToWindowsPath(dr[27].ToString(), sDBPath);
                    sPath = sPathSep2[3];
                    sEpNo = dr[70].ToString();
                    sSeasonNo = dr[69].ToString();
                    i++;

                    bwProgressBar.ReportProgress(i, strings.Processing + @"...|" + dr[71] + @"...|" + i);
                }
            }

            Application.DoEvents();

            // The duplicate list is shown only when at least one duplicate was found.
            if (alErrors.Count > 0)
            {
                frmErrorList f = new frmErrorList();
                f.Text = strings.Duplicates;
                f.sGroupBoxLabel = strings.Duplicates;
                f.alErrors = alErrors;
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowDialog();
            }
        }

        /// <summary>
        /// The three flags select video, music and photo in that order, as the single-type handlers
        /// below show.
        /// </summary>
        private void tsmRemoveDeletedAll_Click(object sender, EventArgs e)
        {
            RemoveDeletedEntries(true, true, true);
        }

        private void tsmRemoveDeletedVideo_Click(object sender, EventArgs e)
        {
            RemoveDeletedEntries(true, false, false);
        }

        private void tsmRemoveDeletedMusic_Click(object sender, EventArgs e)
        {
            RemoveDeletedEntries(false, true, false);
        }

        private void tsmRemoveDeletedPhoto_Click(object sender, EventArgs e)
        {
            RemoveDeletedEntries(false, false, true);
        }

        private void iMDBTop250ParametersToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Form f7 = new frmTop250Params();
            f7.ShowDialog();
        }

        /// <summary>
        /// Overlays atmos.png onto the held title's images, then redisplays them. It needs both a
        /// selected node and a held row.
        /// </summary>
        private void cmiOverlayAtmos_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && drSavedRow != null)
            {
                NMJCommon.OverlayAudio("atmos.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
                DisplayVideoImages(drSavedRow[0].ToString());
            }
        }

        /// <summary>
        /// Repopulation is skipped while blProcessingTab is set.
        /// </summary>
        private void cboGenreFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!blProcessingTab) { PopulateTreeView(); }
        }

        /// <summary>
        /// Same as the Atmos overlay, using DTS-X.png.
        /// </summary>
        private void cmiOverlayDTSX_Click(object sender, EventArgs e)
        {
            if (treeView1.SelectedNode != null && drSavedRow != null)
            {
                NMJCommon.OverlayAudio("DTS-X.png", drSavedRow[0].ToString(), sDBPath, sNMJFolder, sNMJFolderPath, szPoster, szThumbnail);
                DisplayVideoImages(drSavedRow[0].ToString());
            }
        }

        /// <summary>
        /// Toggles the stored OverlaysOn parameter. Any value other than "True", including a
        /// missing one, switches overlays on (red label), and "True" switches them off (blue
        /// label).
        /// </summary>
        private void tslOverlays_Click(object sender, EventArgs e)
        {
            if (NMJCommon.GetParam("OverlaysOn", "") == "True")
            {
                NMJCommon.UpdateParam("OverlaysOn", "False");
                tslOverlays.ForeColor = Color.Blue;
                tslOverlays.Text = strings.OverlaysOffFlag;
            }
            else
            {
                NMJCommon.UpdateParam("OverlaysOn", "True");
                tslOverlays.ForeColor = Color.Red;
                tslOverlays.Text = strings.OverlaysOnFlag;
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
