/*
 * Keeps the media database named in tbDBPath in step with the media files on disk, and tidies the
 * image folders. Media-info updates start from the toolbar handler or the parameterless overload
 * and go into MediaInfoUpdate. That method turns the stored player path into a Windows path with
 * NMJCommon.PCHToWindowsPath, reads properties from the file and writes UPDATE statements. It also
 * copies the same values into rows of the in-memory dtTitles table before refreshing the form.
 * GetTrackMediaInfo is shared by the single-track, album and bulk audio paths: it adds SQL strings
 * to an ArrayList that the caller runs as one batch. The code also relies on shared form state:
 * drSavedRow for the current record, treeView1's selected node, and the status strip, whose second
 * label holds the current file path.
 */
using System;
using System.Collections;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using NMJToolbox2;

namespace NMJToolbox2
{
    public partial class frmMainUI : System.Windows.Forms.Form
    {
        /// <summary>
        /// Moves the file into a "backup" folder next to it and returns true only if the original
        /// is gone afterwards. For example, "C:\a\b.jpg" gives backupPath "C:\a\backup" and
        /// backupFile "C:\a\backup\b.jpg", because the second Substring keeps the leading
        /// backslash. Both paths are built before the try block, so the argument is expected to
        /// contain at least one backslash.
        /// </summary>
        private bool BackupImage(string sFilepath)
        {
            string backupPath = sFilepath.Substring(0, sFilepath.LastIndexOf("\\")) + "\\backup";
            string backupFile = backupPath + sFilepath.Substring(sFilepath.LastIndexOf("\\"));
            try
            {
                if (!Directory.Exists(backupPath))
                {
                    Directory.CreateDirectory(backupPath);
                }
                // File.Move throws when the destination already exists, so an older backup with
                // the same name is deleted first and then replaced.
                if (File.Exists(backupFile))
                {
                    File.Delete(backupFile);
                }
                File.Move(sFilepath, backupFile);

                // Checks again after the move and reports failure through a message box if the
                // source is still there, rather than trusting the move alone.
                if (File.Exists(sFilepath))
                {
                    MessageBox.Show(string.Format(strings.OriginalFileNotMoved, sFilepath));
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Any exception from creating the folder, deleting or moving is shown to the user
                // and turned into a false return. It is not rethrown.
                MessageBox.Show(string.Format(strings.ProcessFailed, ex.ToString()));
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Runs GetFileList and CleanUpImages for the media and image kinds chosen by CleanType:
        /// "ALL" runs all four passes, and "VP", "VT", "MC" and "MT" each run one. Nothing happens
        /// when no database path is set. The tab control is disabled for the whole run and enabled
        /// again at the end. An unrecognised code skips every pass but still resets the status
        /// strip and shows the completion message.
        /// </summary>
        private void CleanVideoImages(string CleanType)
        {
            if (tbDBPath.Text != "")
            {
                tabControl1.Enabled = false;
                ArrayList DBCleanList;

                switch (CleanType)
                {
                    case "ALL":
                        toolStripStatusLabel1.Text = strings.Processing + " Video POSTERS";
                        // Update forces the status text to repaint before the blocking file scan
                        // starts. Without it the label would not change until the work finished.
                        this.toolStrip1.Update();
                        DBCleanList = GetFileList("video", "poster");
                        CleanUpImages(DBCleanList, "video","poster");

                        toolStripStatusLabel1.Text = "Processing Video THUMBNAILS";
                        this.toolStrip1.Update();
                        DBCleanList = GetFileList("video", "thumbnail");
                        CleanUpImages(DBCleanList, "video","thumbnail");

                        toolStripStatusLabel1.Text = "Processing Video WALLPAPERS";
                        this.toolStrip1.Update();
                        // This pass uses the music/poster list. Each GetFileList result is passed
                        // to CleanUpImages with the same media and image-kind pair.
                        DBCleanList = GetFileList("music", "poster");
                        CleanUpImages(DBCleanList, "music","poster");

                        toolStripStatusLabel1.Text = "Processing Music Thumbnails";
                        this.toolStrip1.Update();
                        DBCleanList = GetFileList("music", "thumbnail");
                        CleanUpImages(DBCleanList, "music","thumbnail");

                        toolStripStatusLabel1.Text = "";
                        break;
                    case "VP":
                        DBCleanList = GetFileList("video", "poster");
                        CleanUpImages(DBCleanList, "video","poster");
                        break;
                    case "VT":
                        DBCleanList = GetFileList("video", "thumbnail");
                        CleanUpImages(DBCleanList, "video","thumbnail");
                        break;
                    case "MC":
                        DBCleanList = GetFileList("music", "poster");
                        CleanUpImages(DBCleanList, "music","poster");
                        break;
                    case "MT":
                        DBCleanList = GetFileList("music", "thumbnail");
                        CleanUpImages(DBCleanList, "music","thumbnail");
                        break;
                }

                // Puts the progress bar and both status labels back to their idle state. DoEvents
                // lets that repaint happen before the modal completion message opens.
                Application.UseWaitCursor = false;
                this.toolStripProgressBar1.Value = 0;
                this.toolStripStatusLabel1.Text = strings.Ready + "...";
                this.toolStripStatusLabel2.Text = "";
                this.toolStrip1.Update();
                Application.DoEvents();

                MessageBox.Show(strings.ImageCleanUpComplete);
                tabControl1.Enabled = true;
            }
        }

        /// <summary>
        /// Blanks every track detail box. It also clears the second status label, which holds the
        /// current file path that the parameterless MediaInfoUpdate overload reads.
        /// </summary>
        private void ClearTrackFields()
        {
            this.tbTrackArtist.Text = "";
            this.tbTrackBitrate.Text = "";
            this.tbTrackFormat.Text = "";
            this.tbTrackNumber.Text = "";
            this.tbTrackPath.Text = "";
            this.tbTrackPlayCount.Text = "";
            this.tbTrackRating.Text = "";
            this.tbTrackRuntime.Text = "";
            this.tbTrackSearchTitle.Text = "";
            this.tbTrackSize.Text = "";
            this.toolStripStatusLabel2.Text = "";
            this.toolStrip1.Update();
        }

        private void ClearAlbumFields()
        {
            this.tbAlbumSearchTitle.Text = "";
            this.tbAlbumLanguage.Text = "";
            this.tbAlbumArtist.Text = "";
            this.tbAlbumTotalTracks.Text = "";
            // The release date is not left empty: it is set back to the form's DefaultDate string
            // converted by NMJCommon.StringToDate.
            this.dtpAlbumReleased.Value = NMJCommon.StringToDate(this.DefaultDate, true);
        }
        /// <summary>
        /// Gathers the path (column 3 of the first matching dtTitles row) for each child track of
        /// the selected album node and opens the album image browser on them. Each chosen poster or
        /// thumbnail is then saved as a JPEG under the local NMJ folder, shown in its picture box
        /// and recorded in SONG_ALBUM_POSTERS for the album whose ID is the node's Name. The
        /// selected node must not be null, because its Nodes are read straight away.
        /// </summary>
        private void cmiBrowseAlbumImages_Click(object sender, System.EventArgs e)
        {
            ArrayList alTracks = new ArrayList();
            frmBrowseAlbumImages fbai = new frmBrowseAlbumImages();
            fbai.DBPath = tbDBPath.Text;
            fbai.StartPosition = FormStartPosition.CenterParent;

            foreach (TreeNode trnNode in treeView1.SelectedNode.Nodes)
            {
                DataRow[] drr;

                drr = dtTitles.Select("ID='" + trnNode.Name + "'");
                if (drr.Length > 0)
                {
                    alTracks.Add(drr[0][3].ToString());
                }
            }

            if (alTracks.Count > 0)
            {
                fbai.alTrackPaths = alTracks;
                fbai.ShowDialog();

                // sTempPath is the local Windows target without an extension, in the form
                // "poster_<album ID>_<title made file-name-safe>". sImageFile, built below, is the
                // same location as the player sees it, with forward slashes.
                string sTempPath = sNMJFolderPath + "media\\music\\poster\\poster_" + treeView1.SelectedNode.Name + "_" + NMJCommon.MakeFileSafe(treeView1.SelectedNode.Text);
                string sImageFile = "";

                // The "/share/" prefix is added only when sMediaPath is exactly "1" and sMediaDB
                // is non-empty and different from it. In every other case the stored path starts
                // with sNMJFolder.
                if (sMediaPath != "" && sMediaDB != "" && sMediaPath == "1" && sMediaDB != sMediaPath)
                {
                    sImageFile = "/share/";
                }
                sImageFile = sImageFile + sNMJFolder + "/media/music/poster/poster_" + treeView1.SelectedNode.Name + "_" + NMJCommon.MakeFileSafe(treeView1.SelectedNode.Text);

                if (fbai.SelectedPoster != null)
                {

                    // The dialog's bitmap is cloned, so the image passed to saveJpeg is a separate
                    // Bitmap object from the one the dialog holds.
                    Bitmap bmPoster = (Bitmap)fbai.SelectedPoster.Clone();

                    // saveJpeg returns the path it actually wrote. The code uses that path from
                    // here on, not the base name built above.
                    sTempPath = NMJCommon.saveJpeg(sTempPath, bmPoster, 100);
                    // Copies the saved file's name into the player path after its last '/'. For
                    // example, a return of "...\poster\poster_12_Abc.jpg" turns
                    // ".../poster/poster_12_Abc" into ".../poster/poster_12_Abc.jpg", so the
                    // database points at the file that really exists.
                    string sTmpImgPath = sTempPath.Substring(sTempPath.LastIndexOf("\\") + 1);
                    sImageFile = sImageFile.Substring(0, sImageFile.LastIndexOf("/") + 1) + sTmpImgPath;

                    pbAlbumPoster.Image = NMJCommon.ImageFromFile(sTempPath, true);
                    NMJCommon.ExecuteSQL("UPDATE SONG_ALBUM_POSTERS SET POSTER='" + sImageFile + "' WHERE ID='" + treeView1.SelectedNode.Name + "'", tbDBPath.Text);
                }

                // Both paths are rebuilt for the thumbnail because the poster step may have
                // overwritten them. The thumbnail is written only if the user picked one,
                // independently of the poster.
                sTempPath = sNMJFolderPath + "media\\music\\thumbnail\\thumbnail_" + treeView1.SelectedNode.Name + "_" + NMJCommon.MakeFileSafe(treeView1.SelectedNode.Text);
                sImageFile = "";

                if (sMediaPath != "" && sMediaDB != "" && sMediaPath == "1" && sMediaDB != sMediaPath)
                {
                    sImageFile = "/share/";
                }
                sImageFile = sImageFile + sNMJFolder + "/media/music/thumbnail/thumbnail_" + treeView1.SelectedNode.Name + "_" + NMJCommon.MakeFileSafe(treeView1.SelectedNode.Text);

                if (fbai.SelectedThumb != null)
                {

                    Bitmap bmThumb = (Bitmap)fbai.SelectedThumb.Clone();
                    sTempPath = NMJCommon.saveJpeg(sTempPath, bmThumb, 100);
                    string sTmpImgPath = sTempPath.Substring(sTempPath.LastIndexOf("\\") + 1);
                    sImageFile = sImageFile.Substring(0, sImageFile.LastIndexOf("/") + 1) + sTmpImgPath;

                    pbAlbumThumbnail.Image = NMJCommon.ImageFromFile(sTempPath, true);
                    NMJCommon.ExecuteSQL("UPDATE SONG_ALBUM_POSTERS SET THUMBNAIL='" + sImageFile + "' WHERE ID='" + treeView1.SelectedNode.Name + "'", tbDBPath.Text);
                }
            }
            else
            {
                // If no child track of the node has a row in dtTitles, the browser is never opened
                // and only a warning is shown.
                MessageBox.Show(strings.NoAudioTracksFound, strings.NoAudioTracksFound, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// On the first tab with a top-level node selected, updates every file row whose ID matches
        /// the node, which covers all parts of a multi-file title. In every other case it updates
        /// the single file named in the status label. The selected node is dereferenced at once, so
        /// a node must be selected. The details panel is refreshed on every path.
        /// </summary>
        private void tsbMediaInfoUpdate_Click(object sender, System.EventArgs e)
        {
            if (treeView1.SelectedNode.Level == 0 && tabControl1.SelectedIndex == 0)
            {
                DataRow[] rowsTV = dtTitles.Select("ID='" + treeView1.SelectedNode.Name + "'");
                if (rowsTV != null && rowsTV.Length > 0)
                {
                    foreach (DataRow dtrTV in rowsTV)
                    {
                        MediaInfoUpdate(dtrTV["PATH"].ToString(), tabControl1.SelectedIndex, 1, dtrTV["ID"].ToString());
                    }
                    // Runs after the per-file loop, so the total is taken once all files have been
                    // processed. Column 11 of the rows is overwritten only when the returned total
                    // is positive.
                    int iMovieRuntime = NMJCommon.SaveTotalMovieRuntime(treeView1.SelectedNode.Name, sDBPath);
                    if (iMovieRuntime > 0)
                    {
                        foreach (DataRow drrMovieRuntime in rowsTV)
                        {
                            drrMovieRuntime[11] = iMovieRuntime;
                        }
                    }
                }
            }
            else
            {
                MediaInfoUpdate(toolStripStatusLabel2.Text, this.tabControl1.SelectedIndex, treeView1.SelectedNode.Level, treeView1.SelectedNode.Name);
            }
            PopulateShowDetails();
        }

        /// <summary>
        /// Convenience overload that takes all its inputs from the current UI state: the file path
        /// in the status label, the active tab, and the selected node's level and name.
        /// </summary>
        private void MediaInfoUpdate()
        {
            MediaInfoUpdate(toolStripStatusLabel2.Text, this.tabControl1.SelectedIndex, treeView1.SelectedNode.Level, treeView1.SelectedNode.Name);
        }

        /// <summary>
        /// Works out which kind of record to update from TabIndex and NodeLevel. Tab 0 level 1 and
        /// tab 1 level 2 are video files, tab 2 covers album or track audio, and tab 4 level 1 is a
        /// photo. FileInfo[3] holds the Windows path of the file. The whole body is skipped when no
        /// tree node is selected. The audio branch checks the live tabControl1.SelectedIndex, not
        /// the TabIndex argument.
        /// </summary>
        private void MediaInfoUpdate(string FilePath, int TabIndex, int NodeLevel, string ExpandID)
        {
            if (treeView1.SelectedNode != null)
            {


            ArrayList MediaInfo = new ArrayList();
            string[] FileInfo = NMJCommon.PCHToWindowsPath(FilePath, tbDBPath.Text);
            // A disc folder is swapped for a file that media info can read: the largest IFO inside
            // VIDEO_TS, or the playlist that GetBigMPLS picks inside BDMV/PLAYLIST.
            if (Directory.Exists(FileInfo[3] + "\\VIDEO_TS") || Directory.Exists(FileInfo[3] + "\\BDMV"))
            {
                bool FileFound = false;

                if (Directory.Exists(FileInfo[3] + "\\VIDEO_TS"))
                {
                    string sLargestIFO = NMJCommon.GetBigIFO(FileInfo[3] + "\\VIDEO_TS\\VIDEO_TS.IFO");
                    if (sLargestIFO != "" )
                    {
                        FileInfo[3] = sLargestIFO;
                        FileFound = true;
                    }
                }

                // Once the VIDEO_TS step has succeeded, FileInfo[3] is an IFO file path, so this
                // directory test no longer matches and DVD structure wins when both are present.
                if (Directory.Exists(FileInfo[3] + "\\BDMV"))
                {
                    string sLargestPlaylist = NMJCommon.GetBigMPLS(FileInfo[3] + "\\BDMV\\PLAYLIST").MPLSName;
                    if (sLargestPlaylist != ""  )
                    {
                        FileInfo[3] = sLargestPlaylist;
                        FileFound = true;
                    }
                }

                // If neither lookup gave a file, the user is asked to choose one, starting in the
                // disc folder. If they cancel, FileInfo[3] stays as the folder, File.Exists fails
                // below, and the file-missing message is shown.
                if (!FileFound)
                {
                    openFileDialog1.Filter = VideoFilesFilter;
                    openFileDialog1.InitialDirectory = FileInfo[3];
                    openFileDialog1.ShowDialog();

                    if (openFileDialog1.FileName != "" && File.Exists(openFileDialog1.FileName))
                    {
                        FileInfo[3] = openFileDialog1.FileName;
                    }
                }
            }

            // Continues when the path mapped, meaning element 0 is not "-1", or when an album node
            // on tab 2 is selected. Album nodes have no file of their own, so they are let through
            // without the file check too.
            if ((FileInfo.Length > 0 && FileInfo[0] != "-1") || (TabIndex == 2 && NodeLevel == 0))
            {
                if ((FileInfo[3] != null && File.Exists(FileInfo[3].ToString())) || (TabIndex == 2 && NodeLevel == 0))
                {

                    if ((TabIndex == 0 && NodeLevel == 1) || (TabIndex == 1 && NodeLevel == 2))
                    {
                        //add runtime correction for .iso if runtime is not found in media
                        MediaInfo = NMJCommon.GetMediaInfo(FileInfo[3]);
                        // For ISO images with no runtime (fewer than 7 items, or element 6 equal
                        // to "0"), the runtime is fetched using the IMDB ID in the show box and
                        // treated as minutes. For example, "125" gives iHours 2, iMins 5 and
                        // iSeconds 7500. That value is written back only when index 6 exists.
                        if (FileInfo[3].ToUpper().EndsWith(".ISO") && this.tbShowIMDBID.Text != "")
                        {
                            if (MediaInfo.Count < 7 || MediaInfo[6].ToString() == "0")
                            {
                                string sSeconds = "";
                                int iHours = 0;
                                int iMins = 0;
                                int iSeconds = 0;
                                sSeconds = NMJCommon.GetIMDBRuntime(this.tbShowIMDBID.Text, blScheduleRun);
                                if (sSeconds != "" && Int32.TryParse(sSeconds, out iSeconds))
                                {
                                    iHours = Convert.ToInt16(sSeconds) / 60;
                                    iMins = Convert.ToInt16(sSeconds) - (iHours * 60);
                                    iSeconds = (iHours * 3600) + (iMins * 60);
                                    sSeconds = iSeconds.ToString();

                                    if (MediaInfo.Count > 6)
                                    {
                                        MediaInfo[6] = iSeconds.ToString();
                                    }
                                }
                            }
                        }
                        // The list positions follow the columns they are written to: 0 width, 1
                        // height, 2 aspect ratio, 3 system, 4 codec, 5 fps, 6 runtime, 7 size.
                        // drSavedRow[26] is the video key in both WHERE clauses, so the current
                        // record must be the file being updated.
                        if (MediaInfo.Count > 0)
                        {
                            NMJCommon.ExecuteSQL("UPDATE VIDEO_PROPERTIES SET " +
                                "RUNTIME='" + NMJCommon.MakeSafe(MediaInfo[6].ToString()) + "', RESOLUTION='" + NMJCommon.MakeSafe(MediaInfo[0].ToString()) + "x" + NMJCommon.MakeSafe(MediaInfo[1].ToString()) + "', WIDTH='" + NMJCommon.MakeSafe(MediaInfo[0].ToString()) +
                                "', HEIGHT='" + NMJCommon.MakeSafe(MediaInfo[1].ToString()) + "', ASPECT_RATIO='" + NMJCommon.MakeSafe(MediaInfo[2].ToString()) + "', SYSTEM='" + NMJCommon.MakeSafe(MediaInfo[3].ToString()) +
                                "', VIDEO_CODEC='" + NMJCommon.MakeSafe(MediaInfo[4].ToString()) + "', FPS='" + NMJCommon.MakeSafe(MediaInfo[5].ToString()) + "' WHERE ID='" + drSavedRow[26].ToString() + "'", tbDBPath.Text);

                            NMJCommon.ExecuteSQL("UPDATE VIDEOS SET SIZE='" + NMJCommon.MakeSafe(MediaInfo[7].ToString()) + "' WHERE ID='" + drSavedRow[26].ToString() + "'", tbDBPath.Text);

                            //now update the datatable
                            DataRow[] rowFile = dtTitles.Select("ID1='" + drSavedRow[26].ToString() + "'");
                            if (rowFile.Length > 0)
                            {
                                int iMovieRuntime = NMJCommon.SaveTotalMovieRuntime(rowFile[0][0].ToString(), sDBPath);
                                int iFileRuntime = 0;
                                Int32.TryParse(MediaInfo[6].ToString(), out iFileRuntime);
                                if (iMovieRuntime > 0)
                                {
                                    rowFile[0][11] = iMovieRuntime;
                                }
                                else
                                {
                                    rowFile[0][11] = iFileRuntime;
                                }

                                // Every row of the parent title (ID equal to drSavedRow[0]) and
                                // the SHOWS table get the total runtime, even when it is 0.
                                // Columns 52 to 59 and 34 then mirror the values just written to
                                // VIDEO_PROPERTIES and VIDEOS.
                                DataRow[] rowShow = dtTitles.Select("ID='" + drSavedRow[0].ToString() + "'");
                                foreach (DataRow drr in rowShow)
                                {
                                    drr[11] = iMovieRuntime;
                                }

                                NMJCommon.ExecuteSQL("UPDATE SHOWS SET RUNTIME='" + iMovieRuntime + "' WHERE ID='" + drSavedRow[0].ToString() + "'", tbDBPath.Text);
                                rowFile[0][52] = iFileRuntime;
                                rowFile[0][53] = MediaInfo[0].ToString() + "x" + MediaInfo[1].ToString();
                                rowFile[0][54] = MediaInfo[0].ToString();
                                rowFile[0][55] = MediaInfo[1].ToString();
                                rowFile[0][56] = MediaInfo[2].ToString();
                                rowFile[0][57] = MediaInfo[3].ToString();
                                rowFile[0][58] = MediaInfo[4].ToString();
                                rowFile[0][59] = MediaInfo[5].ToString();
                                rowFile[0][34] = MediaInfo[7].ToString();
                            }
                            // A list longer than 10 entries carries embedded subtitle data, which
                            // AddSubtitles stores. A shorter list clears the file's subtitle rows,
                            // so no earlier subtitle entries are left behind.
                            if (MediaInfo.Count > 10)
                            {
                                NMJCommon.AddSubtitles(drSavedRow[26].ToString(), MediaInfo, tbDBPath.Text);
                            }
                            else
                            {
                                NMJCommon.ExecuteSQL("DELETE FROM VIDEO_SUBTITLES WHERE VIDEOS_ID='" + drSavedRow[26].ToString() + "'", tbDBPath.Text);
                            }

                            //Add external subtitle info to DB
                            string sExtSubs = AddExternalSubtitles(drSavedRow[26].ToString(), FilePath, tscboLanguage.Text);
                            if (sExtSubs != "")
                            {
                                NMJCommon.ExecuteSQL(sExtSubs, tbDBPath.Text);
                            }

                            //refresh info on form
                            PopulateShowDetails();
                        }
                        else
                        {
                            MessageBox.Show(strings.NoMediaInfoReturned, strings.NoMediaInfo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    if (tabControl1.SelectedIndex == 2)
                    {
                    ArrayList alAlbumSQL = new ArrayList(); //these are just local array lists used for updating thedb

                    // Single track: the audio info fills drSavedRow in memory, and the node is
                    // renamed to element 1, the track title. An empty album ID is passed, so only
                    // track-level statements are queued for the batch below.
                    if (NodeLevel == 1)
                    {
                        ArrayList vMILocal = new ArrayList();
                        toolStripStatusLabel1.Text = strings.GettingMediaInfo + " : " + FileInfo[3];
                        this.statusStrip1.Update();
                        vMILocal = NMJCommon.GetAudioMediaInfo(FileInfo[3]);
                        alAlbumSQL = GetTrackMediaInfo(ExpandID, FileInfo[3], "", alAlbumSQL);
                        UpdateTrackMIDatarow(drSavedRow, vMILocal);
                        //update the tree view node name
                        treeView1.SelectedNode.Text = vMILocal[1].ToString();
                    }
                    else if (NodeLevel == 0)
                    {

                        // Album: all tracks whose ALBUMS_ID matches are handed to a
                        // BackgroundWorker with RunType "ALBUMMIUPDATE". The worker is started
                        // before ShowDialog, and ShowDialog blocks here until the progress form
                        // closes, so the artist refresh runs after that. Cancel is hidden during
                        // scheduled runs.
                        DataRow[] drrTracks;
                        drrTracks = dtTitles.Select("ALBUMS_ID='" + ExpandID + "'");

                        if (drrTracks.Length > 0)
                        {
                            AddBackWorkParams bGoAway = new AddBackWorkParams();
                            bGoAway.RunType = "ALBUMMIUPDATE";
                            bGoAway.PassedDataRowArray = drrTracks;

                            frmThreadProgress = new frmProgress();
                            bwProgressBar = new System.ComponentModel.BackgroundWorker();
                            bwProgressBar.WorkerReportsProgress = true;
                            bwProgressBar.DoWork += new DoWorkEventHandler(bwProgressBar_DoWork);
                            bwProgressBar.RunWorkerCompleted += new RunWorkerCompletedEventHandler(bwProgressBar_RunWorkerCompleted);
                            bwProgressBar.ProgressChanged += new ProgressChangedEventHandler(bwProgressBar_ProgressChanged);
                            bwProgressBar.RunWorkerAsync(bGoAway);
                            if (!blScheduleRun)
                            {
                                frmThreadProgress.ShowCancel = true;
                            }
                            else
                            {
                                frmThreadProgress.ShowCancel = false;
                            }
                            frmThreadProgress.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
                            frmThreadProgress.Text = strings.GettingMediaInfo;
                            frmThreadProgress.ShowDialog();
                            frmThreadProgress.ShowCancel = false;
                            NMJCommon.RefreshArtistList(tbDBPath.Text);
                            PopulateArtistCombo();
                        }

                    }
                    // Runs the statements queued on the single-track path as one batch. The artist
                    // list is then refreshed, because GetTrackMediaInfo may have added people.
                    if (alAlbumSQL.Count > 0)
                    {
                        NMJCommon.ExecuteSQL(alAlbumSQL, tbDBPath.Text);
                        NMJCommon.RefreshArtistList(tbDBPath.Text);
                    }
                    // For an album node, the child tracks are re-sorted and the node text is set
                    // from column 34 of the album's row (matched on ID2), passed through
                    // MakeUnsafe.
                    if (NodeLevel == 0)
                    {
                        ReorderTrackNodes(this.treeView1.SelectedNode);

                        DataRow[] drrTitlesInfo = dtTitles.Select("ID2='" + ExpandID + "'");
                        if (drrTitlesInfo.Length > 0)
                            treeView1.SelectedNode.Text = NMJCommon.MakeUnsafe(drrTitlesInfo[0][34].ToString());
                    }

                    // Re-expands the updated node so the tree shows the new values. An empty ID
                    // skips this.
                    if (ExpandID != "")
                    {
                        ExpandNode(ExpandID, NodeLevel, true);
                    }

                    PopulateShowDetails();

                    }

                    // Photo: the format is the lower-cased extension without its dot, size is the
                    // file length in bytes, and create time is the file's creation time in
                    // "yyyy-MM-dd HH:mm:ss". The camera fields come from the image's EXIF tags
                    // through GetImageMetadata. UPDATE_STATE is set to '6', the same value the
                    // song updates use.
                    if (TabIndex == 4 && NodeLevel == 1)
                    {
                        System.IO.FileInfo finfo = new System.IO.FileInfo(FileInfo[3]);
                        string sFileName = toolStripStatusLabel2.Text.Substring(toolStripStatusLabel2.Text.LastIndexOf("/"));
                        if (sFileName.Contains("."))
                        {
                            sFileName = sFileName.Substring(0, sFileName.LastIndexOf(".") - 1);
                        }
                        toolStripProgressBar1.Value += 1;
                        toolStripStatusLabel1.Text = strings.UpdatingDBWithPhotoInformation;
                        this.toolStrip1.Update();
                        Application.DoEvents();

                        Image oImage = NMJCommon.ImageFromFile(FileInfo[3], false);
                        ImageInfo oII = new ImageInfo(oImage);
                        NMJCommon.ExecuteSQL("UPDATE PHOTOS SET FORMAT='" + NMJCommon.MakeSafe(finfo.Extension.Substring(1).ToLower()) + "'," +
                            "WIDTH='" + oImage.Width.ToString() + "',HEIGHT='" + oImage.Height.ToString() + "'," +
                            "CAPTURE_TIME='" + NMJCommon.MakeSafe(NMJCommon.GetImageMetadata(PropertyTagId.DateTime, oII)) + "'," +
                            "F_NUMBER='" + NMJCommon.MakeSafe(NMJCommon.GetImageMetadata(PropertyTagId.ExifFNumber, oII)) + "'," +
                            "SHUTTLE_SPEED='" + NMJCommon.MakeSafe(NMJCommon.GetImageMetadata(PropertyTagId.ExifExposureTime, oII)) + "'," +
                            "FOCAL_LENGTH='" + NMJCommon.MakeSafe(NMJCommon.GetImageMetadata(PropertyTagId.ExifFocalLength, oII)) + "'," +
                            "ISO_SPEED='" + NMJCommon.MakeSafe(NMJCommon.GetImageMetadata(PropertyTagId.ExifISOSpeed, oII)) + "'," +
                            "FLASH='" + NMJCommon.MakeSafe(NMJCommon.GetImageMetadata(PropertyTagId.ExifFlash, oII)) + "'," +
                            "MODEL='" + NMJCommon.MakeSafe(NMJCommon.GetImageMetadata(PropertyTagId.Camera_Model, oII)) + "'," +
                            "SIZE='" + finfo.Length.ToString() + "'," +
                            "CREATE_TIME='" + string.Format("{0:yyyy-MM-dd HH:mm:ss}", finfo.CreationTime) + "'," +
                            "UPDATE_STATE='6'" +
                            " WHERE ID='" + ExpandID + "'", tbDBPath.Text);
                        // LoadAll reloads the data before the node is re-expanded. The loaded
                        // image is disposed only after the update, and it holds the file until
                        // then.
                        LoadAll();

                        if (ExpandID != "")
                        {
                            ExpandNode(ExpandID, NodeLevel, true);
                        }
                        oImage.Dispose();
                        oImage = null;

                    }

                }
                else
                {
                    // Reached when the resolved path does not exist, including a cancelled file
                    // dialog. Nothing is written to the database.
                    MessageBox.Show(strings.FileMissing + " " + strings.UpdateCancelled, strings.FileNotFound, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            // The status text is reset on every path that had a selected node, whether the update
            // succeeded or failed.
            toolStripStatusLabel1.Text = strings.Ready;
            this.statusStrip1.Update();
            }
        }

        /// <summary>
        /// Updates every track of one album and reports progress through bwProgressBar, whose
        /// WorkerReportsProgress is set in MediaInfoUpdate. Only the first track whose file exists
        /// passes the album ID (column 33), so the album-level statements are queued once, and the
        /// album's in-memory rows (ID2) take that track's title and release date. Tracks with
        /// missing files are skipped but still counted in the percentage. All queued SQL runs in
        /// one batch at the end.
        /// </summary>
        private void bwAlbumMIUpdate(DataRow[] Tracks)
        {
            ArrayList SQLArray = new ArrayList();
            string[] vFileInfo;
            bool blFirstTrack = true;
            int i = 0;

            string sFile;
            foreach (DataRow drFile in Tracks)
            {
                sFile = drFile["PATH"].ToString();
                vFileInfo = NMJCommon.PCHToWindowsPath(sFile, tbDBPath.Text);

                // Integer percentage: track 3 of 8 gives 300 / 8 = 37. The message has three
                // '|'-separated parts: caption, path and percentage.
                bwProgressBar.ReportProgress((i * 100) / Tracks.Length, strings.GettingMediaInfo + "|" + drFile["PATH"].ToString() + "...|" + ((i * 100) / Tracks.Length).ToString());

                if (File.Exists(vFileInfo[3]))
                {
                    ArrayList vMILocal = new ArrayList();

                    vMILocal = NMJCommon.GetAudioMediaInfo(vFileInfo[3]);
                    UpdateTrackMIDatarow(drFile, vMILocal);

                    if (blFirstTrack)
                    {
                        blFirstTrack = false;
                        SQLArray = GetTrackMediaInfo(drFile[0].ToString(), vFileInfo[3], drFile[33].ToString(), SQLArray);

                        DataRow[] drrAlbums = dtTitles.Select("ID2='" + drFile[33].ToString() + "'");
                        foreach (DataRow drr in drrAlbums)
                        {
                            drr["TITLE1"] = NMJCommon.MakeSafe(vMILocal[0].ToString());
                            drr["SEARCH_TITLE1"] = NMJCommon.MakeSafe(NMJCommon.ProcessArticle(vMILocal[0].ToString()));
                            drr["RELEASE_DATE1"] = vMILocal[12].ToString();
                        }
                    }
                    else
                    {
                        SQLArray = GetTrackMediaInfo(drFile[0].ToString(), vFileInfo[3],"", SQLArray);
                    }
                }

                i = i + 1;
            }
            if (SQLArray.Count > 0)
            {
                NMJCommon.ExecuteSQL(SQLArray, tbDBPath.Text);
            }
        }

        /// <summary>
        /// Copies audio info into a track row by column number. It runs only when the list has more
        /// than 6 entries, yet it reads up to index 12, so the list must really hold at least 13.
        /// The genre links are written to the database at once, not batched.
        /// </summary>
        private void UpdateTrackMIDatarow(DataRow drTrack, ArrayList TrackMediaInfo)
        {
            string sArtistID = "";
            if (TrackMediaInfo.Count > 6 && drTrack != null)
            {
                drTrack[34] = NMJCommon.MakeSafe(TrackMediaInfo[0].ToString());
                drTrack[1] = NMJCommon.MakeSafe(TrackMediaInfo[1].ToString());
                drTrack[36] = NMJCommon.MakeSafe(NMJCommon.ProcessArticle(TrackMediaInfo[0].ToString()));
                drTrack[2] = NMJCommon.MakeSafe(NMJCommon.ProcessArticle(TrackMediaInfo[1].ToString()));
                // The "0" prefix turns an empty track number into 0 instead of a parse failure.
                // For example, "7" becomes "07", which converts to 7.
                drTrack[14] = Convert.ToInt64("0" + TrackMediaInfo[2]);
                drTrack[27] = TrackMediaInfo[2].ToString();
                drTrack[7] = TrackMediaInfo[3].ToString();
                drTrack[6] = TrackMediaInfo[4].ToString();
                drTrack[11] = TrackMediaInfo[5].ToString();
                drTrack[13] = TrackMediaInfo[6].ToString();
                drTrack[15] = TrackMediaInfo[12].ToString();
                drTrack[38] = TrackMediaInfo[12].ToString();

                // sArtistID holds the genre ID that GetGenreID looks up for element 8. It is
                // applied both to this song and to its whole album (column 33).
                sArtistID = NMJCommon.GetGenreID("music", TrackMediaInfo[8].ToString(), tbDBPath.Text);
                NMJCommon.ExecuteSQL("UPDATE SONG_GENRES_SONGS SET GENRES_ID='" + sArtistID + "' WHERE SONGS_ID='" + drTrack[0].ToString() + "'", tbDBPath.Text);
                NMJCommon.ExecuteSQL("UPDATE SONG_GENRES_SONG_ALBUMS SET GENRES_ID='" + sArtistID + "' WHERE ALBUMS_ID='" + drTrack[33].ToString() + "'", tbDBPath.Text);
            }
        }

        /// <summary>
        /// Media-info pass over every audio row in dtTitles. The rows are sorted by ALBUMS_ID, so
        /// tracks of one album are next to each other. The first track of each album whose file
        /// exists passes the album ID, so album-level SQL is queued once per album. sAlbumID only
        /// moves on when the file exists, so if an album's first file is missing, its next existing
        /// track takes that role.
        /// </summary>
        private void BulkAudioMIUpdate()
        {
            int i = 0;
            ArrayList alSQL = new ArrayList();
            string sAlbumID = "";
            DataRow[] drr = dtTitles.Select("", "ALBUMS_ID");

            bwProgressBar.ReportProgress(0, strings.Checking + "/" + strings.Updating + "...|" + strings.Checking + "/" + strings.Updating + "...|0");

            foreach (DataRow drrTrack in drr)
            {


                int iBWPerc;

                // Floating-point percentage: i = 1 of 3 rows gives 33. Progress is reported before
                // the file check, so missing files still advance it.
                iBWPerc = System.Convert.ToInt32((i / (double)drr.Length) * 100.0);
                bwProgressBar.ReportProgress(iBWPerc, strings.Checking + "/" + strings.Updating + "...|" + drrTrack["PATH"].ToString() + "|" + iBWPerc.ToString());


                string sFile = drrTrack["PATH"].ToString();
                string[] vFileInfo = NMJCommon.PCHToWindowsPath(sFile, tbDBPath.Text);

                if (System.IO.File.Exists(vFileInfo[3]))
                {

                    if (drrTrack["ALBUMS_ID"].ToString() != sAlbumID)
                    {
                        alSQL = GetTrackMediaInfo(drrTrack["ID"].ToString(), vFileInfo[3], drrTrack["ALBUMS_ID"].ToString(), alSQL);
                        sAlbumID = drrTrack["ALBUMS_ID"].ToString();
                    }
                    else
                    {
                        alSQL = GetTrackMediaInfo(drrTrack["ID"].ToString(), vFileInfo[3], "", alSQL);
                    }
                }

                i = i + 1;
            }
            bwProgressBar.ReportProgress(99, strings.ScanComplete + "...|" + strings.UpdatingDB + "...|99");
            if (alSQL.Count > 0)
            {
                // The batch runs against sDBPath, not the text box path that GetTrackMediaInfo's
                // immediate lookups use.
                NMJCommon.ExecuteSQL(alSQL, sDBPath);
            }
        }

        /// <summary>
        /// Reads the audio info for one file and appends UPDATE, DELETE and INSERT strings to
        /// alSQL, then returns the same list. New SONG_PERSONS rows and the track artist change are
        /// written immediately. If the media info list is empty, alSQL is returned unchanged.
        /// Indices used: 0 album title, 1 track title, 2 track number, 3 format, 4 runtime, 5 size,
        /// 6 bitrate, 7 performer, 9 album performer, 12 release date, 13 composer.
        /// </summary>
        private ArrayList GetTrackMediaInfo(string SongsID, string MediaFileWinPath, string AlbumID, ArrayList alSQL)
        {
            DataRow[] drSD;
            drSD = dtTitles.Select("ID='" + SongsID + "'");
            //get Media Info
            ArrayList alMIL = new ArrayList();
            alMIL = NMJCommon.GetAudioMediaInfo(MediaFileWinPath);

            if (alMIL.Count > 0)
            {
                string sPerformer;
                string sArtistID2;
                string sCustom1;

                // The album-level work runs only when an album ID is passed. The album artist
                // comes from element 9 and falls back to element 7 when element 9 is blank after
                // trimming.
                if (AlbumID != "")
                {
                    sPerformer = NMJCommon.ProcessArticle(alMIL[9].ToString().Trim());
                    if (sPerformer == "")
                    {
                        sPerformer = NMJCommon.ProcessArticle(alMIL[7].ToString());
                    }

                    sArtistID2 = NMJCommon.GetArtistID(sPerformer, tbDBPath.Text);

                    if (alMIL[0].ToString().Trim() != "")
                    {
                        alSQL.Add("UPDATE SONG_ALBUMS SET " +
                            "TITLE='" + NMJCommon.MakeSafe(alMIL[0].ToString()) + "'," +
                            "SEARCH_TITLE='" + NMJCommon.MakeSafe(NMJCommon.ProcessArticle(alMIL[0].ToString())) + "'," +
                            "RELEASE_DATE='" + NMJCommon.MakeSafe(alMIL[12].ToString()) + "'" +
                            " WHERE ID='" + AlbumID + "'");
                    }

                    // An unknown performer is inserted straight away and then looked up again, so
                    // the link update below can use the new ID in the same pass.
                    if (sArtistID2 == "")
                    {
                        NMJCommon.ExecuteSQL("INSERT INTO SONG_PERSONS (NAME) VALUES('" + NMJCommon.MakeSafe(sPerformer) + "')", tbDBPath.Text);
                        sArtistID2 = NMJCommon.GetArtistID(sPerformer, tbDBPath.Text);
                    }

                    // The album's person link is updated only when both the artist ID and the song
                    // group ID are non-empty.
                    if (sArtistID2 != "")
                    {
                        sCustom1 = NMJCommon.GetSongGroupsID(sPerformer, tbDBPath.Text);
                        if (sCustom1 != "")
                            alSQL.Add("UPDATE SONG_PERSONS_SONG_ALBUMS SET " +
                                "PERSONS_ID='" + sArtistID2 + "', " +
                                "CUSTOM1='" + sCustom1 + "'" +
                                " WHERE ALBUMS_ID='" + AlbumID + "'");
                    }
                }

                string sTrackTitle = alMIL[1].ToString();

                // With the menu option checked, the track number is padded to two digits and put
                // in front of the title. For example, "3" and "Song" give "03 Song", while "12"
                // stays "12".
                if (miPrefixTrackNumber.Checked && alMIL[2].ToString().Trim() != "")
                {
                    sTrackTitle = alMIL[2].ToString().PadLeft(2, '0') + " " + sTrackTitle;
                }

                if (drSD.Length > 0)
                {
                    drSD[0][6] = alMIL[4].ToString();
                    drSD[0][7] = alMIL[3].ToString();
                    drSD[0][11] = alMIL[5].ToString();
                    drSD[0][13] = alMIL[6].ToString();
                    drSD[0][14] = Convert.ToInt64("0" + alMIL[2]);
                    drSD[0][15] = alMIL[12].ToString();
                }

                // SEARCH_TITLE is built from the title without the number prefix, so the prefix
                // option does not change searching. RUNTIME and the other fields take the raw
                // media-info values.
                alSQL.Add("UPDATE SONGS SET " +
                    "TITLE='" + NMJCommon.MakeSafe(sTrackTitle) + "'," +
                    "SEARCH_TITLE='" + NMJCommon.MakeSafe(NMJCommon.ProcessArticle(alMIL[1].ToString())) + "'," +
                    "RUNTIME='" + NMJCommon.MakeSafe(alMIL[4].ToString()) + "'," +
                    "FORMAT='" + NMJCommon.MakeSafe(alMIL[3].ToString()) + "'," +
                    "SIZE='" + NMJCommon.MakeSafe(alMIL[5].ToString()) + "'," +
                    "BIT_RATE='" + NMJCommon.MakeSafe(alMIL[6].ToString()) + "'," +
                    "UPDATE_STATE='6'," +
                    "TRACK_POSITION='" + NMJCommon.MakeSafe(alMIL[2].ToString()) + "'," +
                    "RELEASE_DATE='" + NMJCommon.MakeSafe(alMIL[12].ToString()) + "'" +
                    " WHERE ID='" + SongsID + "'");

                // The track artist comes from element 7 after ProcessArticle and is applied
                // through UpdateTrackArtist outside the returned batch.
                sPerformer = NMJCommon.ProcessArticle(alMIL[7].ToString());

                UpdateTrackArtist(sPerformer, SongsID);
                // The composer link is replaced (delete then insert) only when element 13 names a
                // person already in the database. Unknown composers are not added.
                if (alMIL[13].ToString().Trim() != "")
                {
                    sArtistID2 = NMJCommon.GetArtistID(alMIL[13].ToString().Trim(), tbDBPath.Text);
                    if (sArtistID2 != "")
                    {
                        alSQL.Add("DELETE FROM SONG_PERSONS_SONGS WHERE " +
                        "SONGS_ID='" + SongsID + "' AND PERSON_TYPE='COMPOSER'");
                        alSQL.Add("INSERT INTO SONG_PERSONS_SONGS (PERSONS_ID,SONGS_ID, PERSON_TYPE) " +
                        "VALUES('" + sArtistID2 + "','" + SongsID + "', 'COMPOSER')");

                    }
                }
            }
            return alSQL;
        }
        /// <summary>
        /// Clears both subtitle boxes, then lists each subtitle row as "language (type)" in the
        /// movie box when SubsType is "Movie" and in the TV box for any other value.
        /// </summary>
        private void PopulateSubtitles(string SubsType, string VideoID)
        {
            this.rtbMovieSubtitles.Clear();
            this.rtbTVSubs.Clear();

            DataTable dtSubs = NMJCommon.GetTable("SELECT * FROM VIDEO_SUBTITLES WHERE VIDEOS_ID='" + VideoID + "'", tbDBPath.Text);

            if (dtSubs.Rows.Count > 0)
            {
                string sSub;
                foreach (DataRow drr in dtSubs.Rows)
                {
                    if (drr["language"] != null && drr["type"] != null)
                    {
                        sSub = drr["language"].ToString() + " (" + drr["type"].ToString() + ")" + Environment.NewLine;
                        if (SubsType == "Movie")
                        {
                            this.rtbMovieSubtitles.Text += sSub;
                        }
                        else
                        {
                            this.rtbTVSubs.Text += sSub;
                        }
                    }
                }
            }
        }
        private void rtbTVSubs_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            EditSubtitles("TV");
        }

        private void rtbMovieSubtitles_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            EditSubtitles("Movie");
        }

        /// <summary>
        /// Opens the subtitle editor for the video key drSavedRow[26]. The matching box is reloaded
        /// only when the editor reports a change. Categories other than "Movie" and "TV" do
        /// nothing.
        /// </summary>
        private void EditSubtitles(string Category)
        {
            if (Category == "Movie" || Category == "TV")
            {
                frmEditSubtitles frmES = new frmEditSubtitles();
                frmES.StartPosition = FormStartPosition.CenterParent;
                frmES.DBPath = this.tbDBPath.Text;
                frmES.VideoID = this.drSavedRow[26].ToString();
                frmES.ShowDialog();

                if (frmES.SubsUpdated)
                {
                    PopulateSubtitles(Category, frmES.VideoID);
                }
                frmES = null;
            }
        }
    }
}
