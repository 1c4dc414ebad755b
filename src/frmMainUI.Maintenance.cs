/*
 * Manages the media images, image folders and upkeep jobs of the open NMJ database, whose path
 * every method takes from tbDBPath.Text. Image display and saving run on the UI thread, and the
 * tab index selects the media kind: 0 and 1 are video, 2 is music and 4 is photos. The longer jobs
 * are started through RunBackWork with an AddBackWorkParams whose RunType names the job. The bw
 * methods do that work, report progress through bwProgressBar as "title|detail|percent" strings,
 * and check ProgressCancelled. blScheduleRun turns the dialogs into silent returns or log files,
 * and bwAddPlaylist hands back its result through ExpandNodeID, which its caller reads after
 * RunBackWork returns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        #region Video images

        /// <summary>
        /// Shows the images of a show (movie and TV tabs) or of an album (music tab) in the picture
        /// boxes; on the photo tab the selected photo is shown. A missing image clears its box.
        /// </summary>
        private void DisplayVideoImages(string ID)
        {
            // With no database or no ID the method returns at once, so the picture boxes keep
            // whatever they showed before.
            if (tbDBPath.Text == "" || ID == null)
            {
                return;
            }
            // Tab 3 and any other index not listed below leave the boxes unchanged.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                case 1:
                    DataTable dtImages = NMJCommon.GetTable("SELECT POSTER, THUMBNAIL, WALLPAPER FROM VIDEO_POSTERS WHERE ID=@p0", tbDBPath.Text, ID);
                    // A show with no VIDEO_POSTERS row gives an empty path for all three columns,
                    // so ShowImage clears the boxes instead of leaving the previous show's images
                    // on screen.
                    DataRow drImages = dtImages.Rows.Count > 0 ? dtImages.Rows[0] : null;
                    ShowImage(pbPoster, drImages == null ? "" : drImages["POSTER"].ToString());
                    ShowImage(pbThumbnail, drImages == null ? "" : drImages["THUMBNAIL"].ToString());
                    ShowImage(pbWallpaper, drImages == null ? "" : drImages["WALLPAPER"].ToString());
                    break;
                case 2:
                    // Albums have a poster and a thumbnail only, so no wallpaper box is touched on
                    // the music tab.
                    DataTable dtAlbum = NMJCommon.GetTable("SELECT POSTER, THUMBNAIL FROM SONG_ALBUM_POSTERS WHERE ID=@p0", tbDBPath.Text, ID);
                    DataRow drAlbum = dtAlbum.Rows.Count > 0 ? dtAlbum.Rows[0] : null;
                    ShowImage(pbAlbumPoster, drAlbum == null ? "" : drAlbum["POSTER"].ToString());
                    ShowImage(pbAlbumThumbnail, drAlbum == null ? "" : drAlbum["THUMBNAIL"].ToString());
                    break;
                case 4:
                    //The photo itself: its row is the one on show
                    if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level > 0 && drSavedRow != null)
                    {
                        // PCHToWindowsPath returns an array whose element 0 is "-1" when the
                        // player path cannot be mapped; element 3 is the Windows path, which still
                        // needs MakeUnsafe before it is used on disk.
                        string[] sPhotoPath = NMJCommon.PCHToWindowsPath(drSavedRow[3].ToString(), tbDBPath.Text);
                        if (sPhotoPath[0] != "-1" && File.Exists(NMJCommon.MakeUnsafe(sPhotoPath[3])))
                        {
                            pbPhoto.Image = NMJCommon.ImageFromFile(NMJCommon.MakeUnsafe(sPhotoPath[3]), false);
                            toolTip1.SetToolTip(pbPhoto, NMJCommon.MakeUnsafe(sPhotoPath[3]));
                        }
                        else
                        {
                            pbPhoto.Image = null;
                            toolTip1.SetToolTip(pbPhoto, strings.NoImage);
                        }
                    }
                    break;
            }
        }

        /// <summary>Shows the image file that a database image path names, or clears the box.</summary>
        private void ShowImage(PictureBox pbImage, string ImagePath)
        {
            // GetImageWindowsPath turns the database image path into a Windows file path; an empty
            // database path or an unmapped one ends as no image, and the tooltip then reads
            // NoImage.
            string sFile = NMJCommon.GetImageWindowsPath(ImagePath, sNMJFolder, sNMJFolderPath, tbDBPath.Text);
            Image img = null;
            if (sFile != "" && File.Exists(sFile))
            {
                img = NMJCommon.ImageFromFile(sFile, false);
            }
            // ImageLocation is cleared before Image is set, so the box shows the image loaded here
            // and not a file location set earlier.
            pbImage.ImageLocation = null;
            pbImage.Image = img;
            toolTip1.SetToolTip(pbImage, img != null ? sFile : strings.NoImage);
        }

        /// <summary>
        /// Each of the three wrappers passes the database column, the folder under media\video, the
        /// file name prefix and the size the player shows that kind of image at.
        /// </summary>
        private void AddPoster(Image img)
        {
            AddVideoImage(img, "POSTER", "poster", "poster_", szPoster, pbPoster);
        }

        private void AddThumbnail(Image img)
        {
            AddVideoImage(img, "THUMBNAIL", "thumbnail", "thumbnail_", szThumbnail, pbThumbnail);
        }

        /// <summary>
        /// The 720 wallpaper size is used only when mi720PWallpapers is checked and iDBMajor is 2
        /// or more; bwOptimiseImages applies the same rule.
        /// </summary>
        private void AddWallpaper(Image img)
        {
            //Wallpapers go into the poster folder, as SaveWallpaper puts them
            AddVideoImage(img, "WALLPAPER", "poster", "wallpaper_", (mi720PWallpapers.Checked && iDBMajor >= 2) ? szWallpaper720 : szWallpaper, pbWallpaper);
        }

        /// <summary>
        /// Saves an image the user gave (dropped or browsed for) at the player's size as the poster,
        /// thumbnail or wallpaper of the selected show, and shows it. A file of a movie takes its movie's images.
        /// </summary>
        private void AddVideoImage(Image img, string Column, string Folder, string Prefix, Size ImageSize, PictureBox pbImage)
        {
            // Only the movie and TV tabs take images here; a null image from a failed drop ends
            // silently.
            if (img == null || treeView1.SelectedNode == null || tbDBPath.Text == "" || (tabControl1.SelectedIndex != 0 && tabControl1.SelectedIndex != 1))
            {
                return;
            }
            // On tab 0 a node below the top level is a file of a movie, so its parent supplies the
            // ID and title; on tab 1 the selected node is used at any level.
            TreeNode tnShow = (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level > 0) ? treeView1.SelectedNode.Parent : treeView1.SelectedNode;
            // For example, prefix "poster_", node name "123" and title "Heat" give
            // "poster_123_Heat.jpg" before MakeFileSafe is applied; the title is unescaped with
            // MakeUnsafe and then made path-safe.
            string sFileName = NMJCommon.MakeFileSafe(Prefix + tnShow.Name + "_" + NMJCommon.PathSafe(NMJCommon.MakeUnsafe(tnShow.Text)) + ".jpg");
            // sNMJFolderPath is joined without a separator, so it must end in a backslash.
            string sFilePath = sNMJFolderPath + "media\\video\\" + Folder + "\\" + sFileName;
            try
            {
                Image imgSized = NMJCommon.resizeImage(img, ImageSize, miKeepAspect.Checked);
                // saveJpeg returns the path it actually wrote, and that returned name is what goes
                // into the database and the picture box.
                sFilePath = NMJCommon.saveJpeg(sFilePath, new Bitmap(imgSized), 100);
            }
            catch (Exception ex)
            {
                // A failure while resizing or saving is shown to the user, and the database is
                // left unchanged.
                MessageBox.Show(strings.ErrorUpdatingImages + ":\n\n" + ex.Message, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string sDBImage = "";
            // The "/share/" prefix is added only when sMediaPath is "1" and sMediaDB is non-empty
            // and different from it.
            if (sMediaPath != "" && sMediaDB != "" && sMediaPath == "1" && sMediaDB != sMediaPath)
            {
                sDBImage = "/share/";
            }
            // Only the file name after the last backslash is kept. With sNMJFolder "nmj" this
            // gives "nmj/media/video/poster/poster_123_Heat.jpg", or "/share/nmj/..." with the
            // prefix.
            sDBImage += sNMJFolder + "/media/video/" + Folder + "/" + sFilePath.Substring(sFilePath.LastIndexOf("\\") + 1);
            ArrayList alSQL = new ArrayList();
            // INSERT OR IGNORE creates the row only when it is missing and leaves an existing one
            // alone, so the UPDATE that follows always has a row to set; both statements go to
            // ExecuteSQL together.
            alSQL.Add(NMJCommon.SQL("INSERT OR IGNORE INTO VIDEO_POSTERS (ID, CREATE_TIME) VALUES(@p0, @p1)", tnShow.Name, NMJCommon.Now()));
            alSQL.Add(NMJCommon.SQL("UPDATE VIDEO_POSTERS SET " + Column + "=@p0 WHERE ID=@p1", sDBImage, tnShow.Name));
            // The box changes only when ExecuteSQL reports success; after a failure the new file
            // stays on disk but the box keeps its old image.
            if (NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text))
            {
                pbImage.ImageLocation = null;
                pbImage.Image = NMJCommon.ImageFromFile(sFilePath, false);
                toolTip1.SetToolTip(pbImage, sFilePath);
            }
        }

        /// <summary>The image dropped on a picture box: an image file, a bitmap, or the first image of a web page's HTML.</summary>
        private Image GetDroppedImage(DragEventArgs e)
        {
            Image img = null;
            // The formats are tried in a fixed order: a file drop, then a bitmap, then HTML. Of a
            // file drop only the first file is used, and a path that does not exist gives null.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                string[] saFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                if (saFiles != null && saFiles.Length > 0 && File.Exists(saFiles[0]))
                {
                    img = NMJCommon.ImageFromFile(saFiles[0], true);
                }
            }
            else if (e.Data.GetDataPresent(DataFormats.Bitmap))
            {
                img = e.Data.GetData(DataFormats.Bitmap) as Image;
            }
            else if (e.Data.GetDataPresent("HTML Format"))
            {
                object oHTML = e.Data.GetData("HTML Format");
                // The regex takes the quoted src value of the first img tag. For example, <img
                // class="a" src="/pics/b.jpg?w=1&amp;h=2"> yields "/pics/b.jpg?w=1&amp;h=2", and
                // HtmlDecode then turns "&amp;" into "&" before the download.
                Match mImage = Regex.Match(oHTML == null ? "" : oHTML.ToString(), "<img[^>]+src\\s*=\\s*[\"']([^\"']+)[\"']", RegexOptions.IgnoreCase);
                if (mImage.Success)
                {
                    img = NMJCommon.DownloadImage(System.Net.WebUtility.HtmlDecode(mImage.Groups[1].Value), true);
                }
            }
            return img;
        }

        private void ImageDragEnter(DragEventArgs e)
        {
            // Copy is offered for the same three formats that GetDroppedImage reads, so a drop is
            // only allowed when it can produce an image.
            if (e.Data.GetDataPresent("HTML Format") || e.Data.GetDataPresent(DataFormats.FileDrop) || e.Data.GetDataPresent(DataFormats.Bitmap))
            {
                e.Effect = DragDropEffects.Copy;
            }
            else
            {
                e.Effect = DragDropEffects.None;
            }
        }

        /// <summary>
        /// The poster, thumbnail and wallpaper boxes share ImageDragEnter for their drag-enter
        /// handling.
        /// </summary>
        private void pbPoster_DragEnter(object sender, DragEventArgs e)
        {
            ImageDragEnter(e);
        }

        private void pbPoster_DragDrop(object sender, DragEventArgs e)
        {
            // The dropped image may be null, and AddPoster returns quietly in that case.
            AddPoster(GetDroppedImage(e));
        }

        private void pbThumbnail_DragEnter(object sender, DragEventArgs e)
        {
            ImageDragEnter(e);
        }

        private void pbWallpaper_DragEnter(object sender, DragEventArgs e)
        {
            ImageDragEnter(e);
        }

        private void pbWallpaper_DragDrop(object sender, DragEventArgs e)
        {
            AddWallpaper(GetDroppedImage(e));
        }
        #endregion

        #region Image folders: optimise and clean up

        /// <summary>
        /// Shrinks the images in the program's own image folders that are larger than the player
        /// shows them. ImageType: 0 all, 1 video posters, 2 video thumbnails, 3 video wallpapers,
        /// 4 music covers, 5 music thumbnails.
        /// </summary>
        private void OptimiseImages(int ImageType)
        {
            if (tbDBPath.Text == "")
            {
                MessageBox.Show(strings.NoDBSelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The image type travels to the background job as a string in SeriesID.
            AddBackWorkParams abwParams = new AddBackWorkParams();
            abwParams.RunType = "OPTIMISEIMAGES";
            abwParams.SeriesID = ImageType.ToString();
            RunBackWork(abwParams);
            // The images are shown again after the job. On tab 1 the selected node is used as is;
            // on tabs 0 and 2 a child node's parent is used, as in AddVideoImage.
            if (treeView1.SelectedNode != null && tabControl1.SelectedIndex < 3)
            {
                DisplayVideoImages((tabControl1.SelectedIndex != 1 && treeView1.SelectedNode.Level > 0) ? treeView1.SelectedNode.Parent.Name : treeView1.SelectedNode.Name);
            }
        }

        /// <summary>
        /// ImageType takes the same codes as OptimiseImages. Each job below is a table, an image
        /// column and the largest size that the kind of image is kept at.
        /// </summary>
        private void bwOptimiseImages(int ImageType)
        {
            ArrayList alJobs = new ArrayList();
            // Type 0 matches every condition, so it queues all five jobs, in the order listed.
            if (ImageType == 0 || ImageType == 1) { alJobs.Add(new object[] { "VIDEO_POSTERS", "POSTER", szPoster }); }
            if (ImageType == 0 || ImageType == 2) { alJobs.Add(new object[] { "VIDEO_POSTERS", "THUMBNAIL", szThumbnail }); }
            // Wallpapers use the same size rule as AddWallpaper, so optimised wallpapers match
            // newly added ones.
            if (ImageType == 0 || ImageType == 3) { alJobs.Add(new object[] { "VIDEO_POSTERS", "WALLPAPER", (mi720PWallpapers.Checked && iDBMajor >= 2) ? szWallpaper720 : szWallpaper }); }
            if (ImageType == 0 || ImageType == 4) { alJobs.Add(new object[] { "SONG_ALBUM_POSTERS", "POSTER", szAlbum }); }
            if (ImageType == 0 || ImageType == 5) { alJobs.Add(new object[] { "SONG_ALBUM_POSTERS", "THUMBNAIL", szAlbumThumb }); }
            // The aspect setting is read once, before the loop, and used for every file.
            bool blKeepAspect = miKeepAspect.Checked;
            int iResized = 0;
            // Progress messages are split on "|" into text, detail and percent.
            bwProgressBar.ReportProgress(0, strings.ResizingImage + "||0");
            foreach (object[] oJob in alJobs)
            {
                //Table and column names come from the list above, never from the user
                DataTable dtImages = NMJCommon.GetTable("SELECT DISTINCT " + oJob[1] + " FROM " + oJob[0] + " WHERE " + oJob[1] + "<>''", tbDBPath.Text);
                // The third element of the job is boxed as an object, so it is cast back to a Size
                // here.
                Size szMax = (Size)oJob[2];
                int iRow = 0;
                // The query uses DISTINCT, so a file that several rows share is checked and
                // resized only once per job.
                foreach (DataRow dr in dtImages.Rows)
                {
                    // A cancel returns at once and skips the final report; files that have already
                    // been rewritten stay rewritten.
                    if (ProgressCancelled)
                    {
                        return;
                    }
                    iRow++;
                    // The percent runs per job and starts again at each job; for example, row 3 of
                    // 12 reports 25. Rows.Count is at least 1 inside the loop.
                    int iPerc = Convert.ToInt32(iRow * 100.0 / dtImages.Rows.Count);
                    string sFile = NMJCommon.GetImageWindowsPath(dr[0].ToString(), sNMJFolder, sNMJFolderPath, tbDBPath.Text);
                    bwProgressBar.ReportProgress(iPerc, strings.ResizingImage + "|" + sFile + "|" + iPerc.ToString());
                    //Only the program's own jpg files are rewritten: they keep their name
                    if (sFile == "" || !sFile.StartsWith(sNMJFolderPath, StringComparison.OrdinalIgnoreCase) || !File.Exists(sFile)
                        || !(sFile.ToLower().EndsWith(".jpg") || sFile.ToLower().EndsWith(".jpeg")))
                    {
                        // Files outside the program's own image folder, missing files and files
                        // that are not jpg are skipped, as are empty paths.
                        continue;
                    }
                    Image img = NMJCommon.ImageFromFile(sFile, false);
                    // A file is resized when either side is over the limit. With a limit of
                    // 300x450, an image of 280x500 is resized because its height is over, while
                    // 300x450 itself is left alone.
                    if (img != null && (img.Width > szMax.Width || img.Height > szMax.Height))
                    {
                        Image imgSized = NMJCommon.resizeImage(img, szMax, blKeepAspect);
                        // The loaded image is disposed before saveJpeg writes to the same path.
                        img.Dispose();
                        NMJCommon.saveJpeg(sFile, new Bitmap(imgSized), 100);
                        // Only rewritten files are counted, and the count goes into the completion
                        // message.
                        iResized++;
                    }
                    else if (img != null)
                    {
                        img.Dispose();
                    }
                }
            }
            bwProgressBar.ReportProgress(100, strings.ImageUpdateComplete + "|" + iResized.ToString() + "|100");
        }

        private void miCleanImageAll_Click(object sender, EventArgs e)
        {
            // CleanVideoImages takes a scope code: ALL, VP, VT, MC or MT, one per menu item.
            CleanVideoImages("ALL");
        }

        private void miCleanImageVideoPosters_Click(object sender, EventArgs e)
        {
            CleanVideoImages("VP");
        }

        private void miCleanImageVideoThumbnails_Click(object sender, EventArgs e)
        {
            CleanVideoImages("VT");
        }

        private void miCleanImageMusicCovers_Click(object sender, EventArgs e)
        {
            CleanVideoImages("MC");
        }

        private void miCleanImageMusicThumbnails_Click(object sender, EventArgs e)
        {
            CleanVideoImages("MT");
        }
        #endregion

        #region Scanning

        /// <summary>
        /// Scans the scan folders (or only Folder, a Windows path) for new media of the kinds asked
        /// for, one background job per kind, then shows the new entries.
        /// </summary>
        private void MediaScan(bool Video, bool Music, bool Photo, string Folder)
        {
            if (tbDBPath.Text == "")
            {
                // A scheduled run with no database returns silently instead of showing a message
                // box.
                if (!blScheduleRun)
                {
                    MessageBox.Show(strings.NoDBSelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }
            // The window is minimised only for a scheduled run that has this option checked.
            if (blScheduleRun && miMinimizeOnCommandlineScan.Checked)
            {
                WindowState = FormWindowState.Minimized;
            }
            // The cancel flag is cleared, so a cancel from an earlier job does not stop this scan.
            ProgressCancelled = false;
            if (Video)
            {
                // Each media kind gets its own BackWorkMediaScan call, in the order video, music,
                // photo; an empty Folder is passed along unchanged.
                BackWorkMediaScan("VIDEO", Folder);
            }
            if (Music)
            {
                BackWorkMediaScan("MUSIC", Folder);
            }
            if (Photo)
            {
                BackWorkMediaScan("PHOTO", Folder);
            }
            // The tree is refreshed once, after all the scans have been requested.
            RefreshTreeView();
        }

        private void tsbMediaScan_Click(object sender, EventArgs e)
        {
            ProgressCancelled = false;
            MediaScan(true, true, true, "");
        }

        private void tsbVideoScan_Click(object sender, EventArgs e)
        {
            ProgressCancelled = false;
            MediaScan(true, false, false, "");
        }

        private void tsbMusicScan_Click(object sender, EventArgs e)
        {
            ProgressCancelled = false;
            MediaScan(false, true, false, "");
        }

        private void miScanAndAddNewMedia_Click(object sender, EventArgs e)
        {
            // This menu item does the same as the toolbar's full media scan.
            tsbMediaScan_Click(sender, e);
        }

        /// <summary>Reads the media information of every track again; the tracks come from the music tab.</summary>
        private void miUpdateAllAudioMI_Click(object sender, EventArgs e)
        {
            if (tbDBPath.Text == "")
            {
                MessageBox.Show(strings.NoDBSelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The job takes its tracks from the music tab, so that tab is selected before the job
            // starts.
            if (tabControl1.SelectedIndex != 2)
            {
                tabControl1.SelectedIndex = 2;
            }
            AddBackWorkParams abwParams = new AddBackWorkParams();
            abwParams.RunType = "BULKAUDIOMI";
            RunBackWork(abwParams);
            // The artist list and the tree are rebuilt to show the re-read information.
            PopulateArtistCombo();
            RefreshTreeView();
        }
        #endregion

        #region Maintenance

        /// <summary>
        /// Removes the entries whose media files are gone: videos (with shows, seasons and series
        /// left empty), tracks (with albums left empty) and photos, as asked.
        /// </summary>
        private void RemoveDeletedEntries(bool Video, bool Music, bool Photo)
        {
            if (tbDBPath.Text == "")
            {
                if (!blScheduleRun)
                {
                    MessageBox.Show(strings.NoDBSelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                return;
            }
            AddBackWorkParams abwParams = new AddBackWorkParams();
            abwParams.RunType = "DELETEREMOVED";
            // Option1 is built from bool.ToString, for example "True|False|True", and
            // bwRemoveDeletedEntries compares each part against true.ToString().
            abwParams.Option1 = Video.ToString() + "|" + Music.ToString() + "|" + Photo.ToString();
            RunBackWork(abwParams);
            // DeleteInProgress is true only while the fields are cleared and the tree is rebuilt.
            DeleteInProgress = true;
            ClearAllFields();
            RefreshTreeView();
            DeleteInProgress = false;
            // The artist combo is reloaded only when tracks may have been removed and the music
            // tab is showing.
            if (Music && tabControl1.SelectedIndex == 2)
            {
                PopulateArtistCombo();
            }
        }

        /// <summary>
        /// A media file is gone when its scan folder is there but the file (or disc folder) is not.
        /// An unmapped path or an unreachable scan folder counts as there.
        /// </summary>
        private bool MediaFileGone(string PCHPath)
        {
            // Element 2 of the mapped path is the scan folder's Windows path. When it cannot be
            // reached, for example on an unplugged drive, the entry counts as present and is kept.
            string[] saPath = NMJCommon.PCHToWindowsPath(PCHPath, tbDBPath.Text);
            if (saPath[0] == "-1" || !Directory.Exists(saPath[2]))
            {
                return false;
            }
            string sWinPath = NMJCommon.MakeUnsafe(saPath[3]);
            // The directory check covers disc folders, so a video stored as a folder is not taken
            // for a missing file.
            return !File.Exists(sWinPath) && !Directory.Exists(sWinPath);
        }

        /// <summary>The "DELETEREMOVED" job: Options holds the video, music and photo flags as "True|False|True".</summary>
        private void bwRemoveDeletedEntries(string Options)
        {
            // Missing parts count as false; for example, "True" alone selects videos only.
            string[] saOptions = Options.Split('|');
            bool blVideo = saOptions.Length > 0 && saOptions[0] == true.ToString();
            bool blMusic = saOptions.Length > 1 && saOptions[1] == true.ToString();
            bool blPhoto = saOptions.Length > 2 && saOptions[2] == true.ToString();
            // alSQL gathers every statement so they run in one ExecuteSQL call at the end;
            // alRemoved holds the lines of the report.
            ArrayList alSQL = new ArrayList();
            ArrayList alRemoved = new ArrayList();

            if (blVideo && !ProgressCancelled)
            {
                // The query returns one row per show-video link, so a video linked to two shows is
                // checked twice.
                DataTable dtVideos = NMJCommon.GetTable("SELECT SHOWS.ID AS SHOWID, SHOWS.TITLE_TYPE, SHOWS.TITLE, VIDEOS.ID AS VIDEOID, VIDEOS.PATH FROM SHOWS JOIN SHOWS_VIDEOS ON SHOWS.ID=SHOWS_VIDEOS.SHOWS_ID JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID=VIDEOS.ID", tbDBPath.Text);
                // Clone copies only the columns, giving an empty table for the rows whose files
                // are gone.
                DataTable dtGone = dtVideos.Clone();
                int iRow = 0;
                foreach (DataRow dr in dtVideos.Rows)
                {
                    iRow++;
                    // TITLE_TYPE "3" is reported as a TV episode; any other value is reported as a
                    // movie.
                    bool blTV = dr["TITLE_TYPE"].ToString() == "3";
                    // Videos fill 0–30 percent, tracks 30–60, photos 60–90, the database update 95
                    // and the end 100. For example, row 50 of 200 reports 7 because of integer
                    // division.
                    bwProgressBar.ReportProgress(iRow * 30 / dtVideos.Rows.Count, strings.RemovingDeletedMedia + "|" + (blTV ? strings.ProcessingTVShows : strings.ProcessingMovies) + "...|-1");
                    if (MediaFileGone(dr["PATH"].ToString()))
                    {
                        dtGone.ImportRow(dr);
                        alRemoved.Add((blTV ? strings.DeletedEpisodeRecord : strings.RemovedMovieFile) + ": " + NMJCommon.MakeUnsafe(dr["TITLE"].ToString()) + " (" + NMJCommon.MakeUnsafe(dr["PATH"].ToString()) + ")");
                    }
                }
                // Both removers get the same table of gone rows, and each returns the statement
                // list to use next.
                alSQL = RemoveMovieByPath(dtGone, alSQL);
                alSQL = RemoveTVBYPath(dtGone, alSQL);
            }

            if (blMusic && !ProgressCancelled)
            {
                // The LEFT OUTER JOIN keeps tracks whose album row is missing; their album title
                // then reads as an empty string.
                DataTable dtTracks = NMJCommon.GetTable("SELECT SONGS.ID AS SONGID, SONGS.PATH, SONGS.TITLE, SONG_ALBUMS_SONGS.ALBUMS_ID AS ALBUMID, SONG_ALBUMS.TITLE AS ALBUMTITLE FROM SONGS JOIN SONG_ALBUMS_SONGS ON SONGS.ID=SONG_ALBUMS_SONGS.SONGS_ID LEFT OUTER JOIN SONG_ALBUMS ON SONG_ALBUMS.ID=SONG_ALBUMS_SONGS.ALBUMS_ID", tbDBPath.Text);
                DataTable dtGone = dtTracks.Clone();
                int iRow = 0;
                foreach (DataRow dr in dtTracks.Rows)
                {
                    iRow++;
                    bwProgressBar.ReportProgress(30 + iRow * 30 / dtTracks.Rows.Count, strings.RemovingDeletedMedia + "|" + strings.ProcessingTracks + "...|-1");
                    if (MediaFileGone(dr["PATH"].ToString()))
                    {
                        dtGone.ImportRow(dr);
                        alRemoved.Add(strings.RemovedTrack + ": " + NMJCommon.MakeUnsafe(dr["TITLE"].ToString()) + " (" + NMJCommon.MakeUnsafe(dr["PATH"].ToString()) + ")");
                    }
                }
                // An album is reported as removed only when all its tracks are gone, for example
                // 10 gone of 10 but not 9 of 10; htAlbums keeps it to a single line. The deletion
                // itself is left to RemoveMusicByPath.
                Hashtable htAlbums = new Hashtable();
                foreach (DataRow dr in dtGone.Rows)
                {
                    string sAlbumID = dr["ALBUMID"].ToString();
                    if (!htAlbums.ContainsKey(sAlbumID) && dtGone.Select("ALBUMID='" + sAlbumID + "'").Length == dtTracks.Select("ALBUMID='" + sAlbumID + "'").Length)
                    {
                        htAlbums[sAlbumID] = true;
                        alRemoved.Add(strings.RemovedAlbum + ": " + NMJCommon.MakeUnsafe(dr["ALBUMTITLE"].ToString()));
                    }
                }
                alSQL = RemoveMusicByPath(dtGone, alSQL);
            }

            if (blPhoto && !ProgressCancelled)
            {
                DataTable dtPhotos = NMJCommon.GetTable("SELECT PHOTOS.ID AS PHOTOSID, PHOTOS.PATH, PHOTO_ALBUMS_PHOTOS.PHOTO_ALBUMS_ID AS ALBUMID FROM PHOTOS JOIN PHOTO_ALBUMS_PHOTOS ON PHOTOS.ID=PHOTO_ALBUMS_PHOTOS.PHOTOS_ID", tbDBPath.Text);
                DataTable dtGone = dtPhotos.Clone();
                int iRow = 0;
                foreach (DataRow dr in dtPhotos.Rows)
                {
                    iRow++;
                    bwProgressBar.ReportProgress(60 + iRow * 30 / dtPhotos.Rows.Count, strings.RemovingDeletedMedia + "|" + strings.ProcessingPhotos + "...|-1");
                    if (MediaFileGone(dr["PATH"].ToString()))
                    {
                        dtGone.ImportRow(dr);
                        alRemoved.Add(strings.RemovedPhoto + ": " + NMJCommon.MakeUnsafe(dr["PATH"].ToString()));
                    }
                }
                Hashtable htAlbums = new Hashtable();
                // An album that loses every photo is deleted once through DeletePhotoAlbum, while
                // in any other album each gone photo is deleted on its own.
                foreach (DataRow dr in dtGone.Rows)
                {
                    string sAlbumID = dr["ALBUMID"].ToString();
                    //An album that loses every photo goes as a whole
                    if (dtGone.Select("ALBUMID='" + sAlbumID + "'").Length == dtPhotos.Select("ALBUMID='" + sAlbumID + "'").Length)
                    {
                        if (!htAlbums.ContainsKey(sAlbumID))
                        {
                            htAlbums[sAlbumID] = true;
                            alSQL = DeletePhotoAlbum(sAlbumID, alSQL);
                        }
                    }
                    else
                    {
                        alSQL = DeletePhoto(dr["PHOTOSID"].ToString(), sAlbumID, alSQL);
                    }
                }
            }

            // A cancel at any point means none of the gathered statements is run.
            if (alSQL.Count > 0 && !ProgressCancelled)
            {
                bwProgressBar.ReportProgress(95, strings.RemovingDeletedMedia + "|" + strings.UpdatingDB + "...|95");
                NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
            }
            bwProgressBar.ReportProgress(100, strings.RemovingDeletedMedia + "|" + strings.Complete + "|100");
            if (alRemoved.Count > 0)
            {
                if (blScheduleRun)
                {
                    // A scheduled run writes the list to a file named with the current time;
                    // colons are replaced because Windows file names cannot contain them.
                    NMJCommon.DumpArrlist("RemovedEntries_" + NMJCommon.Now().Replace(":", "_"), alRemoved);
                }
                else
                {
                    frmErrorList frmRemoved = new frmErrorList();
                    frmRemoved.StartPosition = FormStartPosition.CenterParent;
                    frmRemoved.Text = strings.EntriesRemoved;
                    frmRemoved.sGroupBoxLabel = strings.RemoveDeletedComplete;
                    frmRemoved.alErrors = alRemoved;
                    frmRemoved.ShowDialog();
                }
            }
            else if (!blScheduleRun)
            {
                MessageBox.Show(strings.RemoveDeletedComplete, strings.Complete, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>Deletes the .NMJ2BKUP copies that opening a database leaves beside it (the open one and the recent ones).</summary>
        private void RemoveBackups()
        {
            // The open database comes first, followed by the recent databases in _mru.
            List<string> liDatabases = new List<string>(_mru);
            if (tbDBPath.Text != "")
            {
                liDatabases.Insert(0, tbDBPath.Text);
            }
            ArrayList alRemoved = new ArrayList();
            foreach (string sDB in liDatabases)
            {
                string sBackup = sDB + ".NMJ2BKUP";
                // Listing each deleted backup stops a second attempt when the open database is
                // also in _mru.
                if (!alRemoved.Contains(sBackup) && File.Exists(sBackup))
                {
                    try
                    {
                        File.Delete(sBackup);
                        alRemoved.Add(sBackup);
                    }
                    catch (Exception ex)
                    {
                        // A backup that cannot be deleted is reported, and the loop goes on with
                        // the next one.
                        MessageBox.Show(string.Format(strings.ProcessFailed, ex.Message), strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
            if (alRemoved.Count > 0)
            {
                frmErrorList frmRemoved = new frmErrorList();
                frmRemoved.StartPosition = FormStartPosition.CenterParent;
                frmRemoved.Text = strings.EntriesRemoved;
                frmRemoved.sGroupBoxLabel = strings.EntriesRemoved;
                frmRemoved.alErrors = alRemoved;
                frmRemoved.ShowDialog();
            }
            else
            {
                MessageBox.Show(strings.ProcessComplete, strings.Complete, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// Cuts every show's cast down to the "maximum cast entries" setting, keeping the first
        /// ones, and removes the people no show refers to any more.
        /// </summary>
        private void TrimCastEntries()
        {
            int iMaxCast;
            // The limit must be a whole number of 0 or more in the menu item's text; anything else
            // returns without a message.
            if (tbDBPath.Text == "" || !int.TryParse(miMaxCast.Text, out iMaxCast) || iMaxCast < 0)
            {
                return;
            }
            Cursor = Cursors.WaitCursor;
            toolStripStatusLabel1.Text = strings.SelectingAllCastMembers + "...";
            statusStrip1.Update();
            // The subquery counts the cast rows of the same show that have a lower ID. A row is
            // beyond the limit when that count is at least the maximum; with a maximum of 3 and
            // IDs 10–14 the counts are 0 to 4, so IDs 13 and 14 go.
            const string sBeyondMax = "FROM SHOWS_PERSONS WHERE PERSON_TYPE='CAST' AND (SELECT COUNT(*) FROM SHOWS_PERSONS P2 WHERE P2.SHOWS_ID=SHOWS_PERSONS.SHOWS_ID AND P2.PERSON_TYPE='CAST' AND P2.ID<SHOWS_PERSONS.ID)>=@p0";
            // The count must be taken before the delete, because the same condition finds nothing
            // afterwards.
            int iRemoved = Convert.ToInt32(NMJCommon.GetDBObject("SELECT COUNT(*) " + sBeyondMax, tbDBPath.Text, iMaxCast));
            toolStripStatusLabel1.Text = strings.RemovingCastIndexLinks + "...";
            statusStrip1.Update();
            ArrayList alSQL = new ArrayList();
            alSQL.Add(NMJCommon.SQL("DELETE " + sBeyondMax, iMaxCast));
            NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
            toolStripStatusLabel1.Text = strings.RemovingPeople + "...";
            statusStrip1.Update();
            // The IS NOT NULL filter matters because NOT IN against a list that contains a NULL
            // matches no row at all in SQL.
            NMJCommon.ExecuteSQL("DELETE FROM VIDEO_PERSONS WHERE ID NOT IN (SELECT PERSONS_ID FROM SHOWS_PERSONS WHERE PERSONS_ID IS NOT NULL)", tbDBPath.Text);
            // The cast lists and the details are reloaded so that removed people no longer appear.
            LoadCastGenresKeywords(tabControl1.SelectedIndex);
            if (treeView1.SelectedNode != null && tabControl1.SelectedIndex < 2)
            {
                PopulateShowDetails();
            }
            toolStripStatusLabel1.Text = strings.Ready + "...";
            Cursor = Cursors.Default;
            MessageBox.Show(strings.ProcessComplete + ": " + iRemoved.ToString(), strings.EntriesRemoved, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Creates the program's own indices when the database lacks them, or removes them when it
        /// has them: the same work as the create and remove indices menu items, after asking.
        /// </summary>
        private void EditIndices()
        {
            if (tbDBPath.Text == "")
            {
                MessageBox.Show(strings.NoDBSelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The program's indices are recognised by names that start with "NMJT".
            DataTable dtIndices = NMJCommon.GetTable("SELECT name FROM sqlite_master WHERE type='index' AND name LIKE 'NMJT%'", tbDBPath.Text);
            bool blHasIndices = dtIndices != null && dtIndices.Rows.Count > 0;
            // The menu item that matches the current state supplies the question text, with the
            // "&" mnemonic marker removed.
            ToolStripMenuItem miAction = blHasIndices ? miRemoveNMJT2Indices : miCreateNMJT2Indices;
            if (MessageBox.Show(miAction.Text.Replace("&", "") + "?", strings.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (blHasIndices)
                {
                    // The click handlers are called directly, with the menu item as the sender.
                    miRemoveNMJT2Indices_Click(miAction, EventArgs.Empty);
                }
                else
                {
                    miCreateNMJT2Indices_Click(miAction, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Turns subtitle languages given as language codes (as the media information gives them,
        /// e.g. "en" or "fre") into the language's own name, as external subtitles are named.
        /// </summary>
        private void FixSubtitleLanguage()
        {
            if (tbDBPath.Text == "")
            {
                MessageBox.Show(strings.NoDBSelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The keys compare without regard to case, so "EN" and "en" find the same name.
            Dictionary<string, string> dicNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (CultureInfo ci in CultureInfo.GetCultures(CultureTypes.NeutralCultures))
            {
                // Cultures with no name or native name, such as the invariant culture, are
                // skipped.
                if (ci.Name == "" || ci.NativeName == "")
                {
                    continue;
                }
                // English gets the English name; other languages get their native name with a
                // capital first letter, for example "français" becomes "Français".
                string sName = ci.TwoLetterISOLanguageName == "en" ? "English" : char.ToUpper(ci.NativeName[0]) + ci.NativeName.Substring(1);
                // Each culture adds its two-letter, three-letter ISO and Windows codes; the first
                // culture to claim a code keeps it, and one-letter or null codes are skipped.
                foreach (string sCode in new string[] { ci.TwoLetterISOLanguageName, ci.ThreeLetterISOLanguageName, ci.ThreeLetterWindowsLanguageName })
                {
                    if (sCode != null && sCode.Length > 1 && !dicNames.ContainsKey(sCode))
                    {
                        dicNames[sCode] = sName;
                    }
                }
            }
            //The bibliographic codes (ISO 639-2/B, e.g. "fre", "ger") that differ from the codes above
            foreach (string sPair in "alb=sqi arm=hye baq=eus bur=mya chi=zho cze=ces dut=nld fre=fra geo=kat ger=deu gre=ell ice=isl mac=mkd mao=mri may=msa per=fas rum=ron slo=slk tib=bod wel=cym".Split(' '))
            {
                string[] saPair = sPair.Split('=');
                // An alias is added only when the first code is not yet a key and the second one
                // is; for example "ger" takes the name stored under "deu".
                if (!dicNames.ContainsKey(saPair[0]) && dicNames.ContainsKey(saPair[1]))
                {
                    dicNames[saPair[0]] = dicNames[saPair[1]];
                }
            }
            ArrayList alSQL = new ArrayList();
            DataTable dtSubs = NMJCommon.GetTable("SELECT ID, LANGUAGE FROM VIDEO_SUBTITLES", tbDBPath.Text);
            foreach (DataRow dr in dtSubs.Rows)
            {
                string sLanguage = dr["LANGUAGE"].ToString().Trim();
                // Only values of 2 or 3 characters are looked up, so a language that is already a
                // name, such as "English", is left alone.
                if (sLanguage.Length > 1 && sLanguage.Length < 4 && dicNames.ContainsKey(sLanguage))
                {
                    alSQL.Add(NMJCommon.SQL("UPDATE VIDEO_SUBTITLES SET LANGUAGE=@p0 WHERE ID=@p1", NMJCommon.MakeSafe(dicNames[sLanguage]), dr["ID"].ToString()));
                }
            }
            if (alSQL.Count > 0)
            {
                NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                if (treeView1.SelectedNode != null && tabControl1.SelectedIndex < 2)
                {
                    PopulateShowDetails();
                }
            }
            // The number of changed rows is shown even when it is zero.
            MessageBox.Show(strings.UpdateComplete + " (" + alSQL.Count.ToString() + ")", strings.Complete, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }
        #endregion

        #region Music and playlists

        private void miBulkGenreEdit_Click(object sender, EventArgs e)
        {
            if (tbDBPath.Text == "")
            {
                MessageBox.Show(strings.NoDBSelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The dialog gets the database path, and SetUpForm must run before it is shown;
            // afterwards the genre lists and the details are reloaded.
            frmBulkGenres frmGenres = new frmBulkGenres();
            frmGenres.sDBConnString = tbDBPath.Text;
            frmGenres.StartPosition = FormStartPosition.CenterParent;
            frmGenres.SetUpForm();
            frmGenres.ShowDialog();
            frmGenres.Dispose();
            LoadCastGenresKeywords(tabControl1.SelectedIndex);
            if (treeView1.SelectedNode != null && tabControl1.SelectedIndex < 2)
            {
                PopulateShowDetails();
            }
        }

        private void miAddNMJBasedPlaylist_Click(object sender, EventArgs e)
        {
            AddNMJPlaylist();
        }

        private void miAddM3uPlaylistFile_Click(object sender, EventArgs e)
        {
            // The menu item reuses the toolbar button's handler.
            tsbAddM3UFile_Click(sender, e);
        }

        /// <summary>Adds a playlist file (M3U or PLS) as a playlist of the tracks it lists that are in the database.</summary>
        private void tsbAddM3UFile_Click(object sender, EventArgs e)
        {
            if (tbDBPath.Text == "")
            {
                MessageBox.Show(strings.NoDBSelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            openFileDialog1.Multiselect = false;
            openFileDialog1.Filter = "Playlist Files (*.m3u, *.pls)|*.m3u;*.pls|All Files(*.*)|*.*";
            openFileDialog1.FileName = "";
            string strCurrentFolder = GetCurrentFolder();
            if (strCurrentFolder.Trim() != "")
            {
                openFileDialog1.InitialDirectory = strCurrentFolder;
            }
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                // ExpandNodeID is cleared first, so a value found after the job means a playlist
                // was added.
                ExpandNodeID = "";
                AddBackWorkParams abwParams = new AddBackWorkParams();
                abwParams.RunType = "ADDPLAYLIST";
                // Forward slashes are turned into backslashes because the job splits paths on "\".
                abwParams.Option1 = openFileDialog1.FileName.Replace('/', '\\');
                RunBackWork(abwParams);
                if (ExpandNodeID != "")
                {
                    PopulateTreeView();
                    ExpandNode(ExpandNodeID, 0, false);
                }
            }
        }

        /// <summary>
        /// The "ADDPLAYLIST" job: reads the playlist file, matches each entry to a track in SONGS by
        /// its path (relative entries from the playlist's folder) and stores the matched tracks as a
        /// playlist in SONG_PLS and SONG_PLS_ITEM. The entries that match no track are listed.
        /// </summary>
        private void bwAddPlaylist(string FilePath)
        {
            bwProgressBar.ReportProgress(0, strings.AddingPlaylist + "|" + strings.ExaminingPlaylist + "...|0");
            if (FilePath == null || !File.Exists(FilePath))
            {
                MessageBox.Show(strings.ErrorNoPLS, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            string[] saLines = GetPlaylistFileLines(FilePath);
            // This is the part before the last backslash; a path with no backslash gives an empty
            // folder.
            string sFolder = FilePath.Substring(0, Math.Max(FilePath.LastIndexOf("\\"), 0));
            ArrayList alSongIDs = new ArrayList();
            ArrayList alIgnored = new ArrayList();
            for (int i = 0; i < saLines.Length; i++)
            {
                // Lines fill 0–90 percent of the progress; saLines.Length is at least 1 inside the
                // loop.
                bwProgressBar.ReportProgress((i + 1) * 90 / saLines.Length, strings.ExaminingPlaylist + "|" + saLines[i].Trim() + "|-1");
                string sSongID = GetPlaylistTrackID(saLines[i].Trim(), sFolder);
                // Any line for which GetPlaylistTrackID returns "" goes to the ignored list; an
                // empty line does so too.
                if (sSongID != "")
                {
                    alSongIDs.Add(sSongID);
                }
                else
                {
                    alIgnored.Add(saLines[i].Trim());
                }
            }
            // When no track matches, no playlist record is created.
            if (alSongIDs.Count == 0)
            {
                MessageBox.Show(strings.NoValidPLSTracks, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            //A playlist file the player can reach keeps its path and format; any other becomes an internal playlist
            string sName = FilePath.Substring(FilePath.LastIndexOf("\\") + 1);
            // For example, "Road Trip.pls" gives format "PLS" and name "Road Trip"; a name with no
            // dot gets "M3U".
            string sFormat = sName.Contains(".") ? sName.Substring(sName.LastIndexOf(".") + 1).ToUpper() : "M3U";
            sName = sName.Contains(".") ? sName.Substring(0, sName.LastIndexOf(".")) : sName;
            string[] saPCH = NMJCommon.WindowsToPCHPath(FilePath, tbDBPath.Text);
            string sCreateTime = NMJCommon.Now();
            bwProgressBar.ReportProgress(95, strings.AddingPlaylist + "|" + sName + "|95");
            bool blAdded;
            // A file under a scan folder is stored with its player path, its scan folder ID from
            // element 0, its size and UPDATE_STATE '6'; any other file gets an internal path of
            // the form MUSIC/PLAYLIST/name.M3U.
            if (saPCH[0] != "-1")
            {
                blAdded = NMJCommon.ExecuteSQL("INSERT INTO SONG_PLS (NAME, PATH, FORMAT, SCAN_DIRS_ID, SIZE, TOTAL_ITEM, CREATE_TIME, UPDATE_STATE) VALUES(@p0, @p1, @p2, @p3, @p4, '0', @p5, '6')",
                    tbDBPath.Text, NMJCommon.MakeSafe(sName), NMJCommon.MakeFileSafe(saPCH[3]), sFormat, saPCH[0], new FileInfo(FilePath).Length.ToString(), sCreateTime);
            }
            else
            {
                blAdded = NMJCommon.ExecuteSQL("INSERT INTO SONG_PLS (NAME, PATH, TOTAL_ITEM, CREATE_TIME) VALUES(@p0, @p1, '0', @p2)",
                    tbDBPath.Text, NMJCommon.MakeSafe(sName), NMJCommon.MakeSafe("MUSIC/PLAYLIST/" + sName + ".M3U"), sCreateTime);
            }
            if (!blAdded)
            {
                return;
            }
            // The new ID is read back by name and creation time, newest first, because the insert
            // does not return it.
            object oPlaylistID = NMJCommon.GetDBObject("SELECT ID FROM SONG_PLS WHERE NAME=@p0 AND CREATE_TIME=@p1 ORDER BY ID DESC LIMIT 1", tbDBPath.Text, NMJCommon.MakeSafe(sName), sCreateTime);
            if (oPlaylistID == null)
            {
                return;
            }
            string sPlaylistID = oPlaylistID.ToString();
            ArrayList alSQL = new ArrayList();
            for (int i = 0; i < alSongIDs.Count; i++)
            {
                // SEQUENCE starts at 1 and follows the file's order, and a track listed twice is
                // stored twice.
                alSQL.Add(NMJCommon.SQL("INSERT INTO SONG_PLS_ITEM (PLS_ID, SONGS_ID, SEQUENCE) VALUES(@p0, @p1, @p2)", sPlaylistID, alSongIDs[i].ToString(), (i + 1).ToString()));
            }
            // TOTAL_ITEM is inserted as '0' and set to the real count together with the items.
            alSQL.Add(NMJCommon.SQL("UPDATE SONG_PLS SET TOTAL_ITEM=@p0 WHERE ID=@p1", alSongIDs.Count, sPlaylistID));
            if (NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text))
            {
                // tsbAddM3UFile_Click reads ExpandNodeID after the job, rebuilds the tree and
                // opens this playlist's node.
                ExpandNodeID = sPlaylistID;
                iNodelevel = 0;
            }
            bwProgressBar.ReportProgress(100, strings.AddingPlaylist + "|" + strings.Complete + "|100");
            if (alIgnored.Count > 0 && !blScheduleRun)
            {
                frmErrorList frmIgnored = new frmErrorList();
                frmIgnored.StartPosition = FormStartPosition.CenterParent;
                frmIgnored.Text = strings.TracksIgnoredTitle;
                frmIgnored.sGroupBoxLabel = strings.TracksIgnored;
                frmIgnored.alErrors = alIgnored;
                frmIgnored.ShowDialog();
            }
        }

        /// <summary>
        /// The SONGS ID of a playlist entry, "" when no track matches. An entry is a Windows path,
        /// absolute or relative to the playlist's folder, or a player path.
        /// </summary>
        private string GetPlaylistTrackID(string Entry, string PlaylistFolder)
        {
            if (Entry == "")
            {
                return "";
            }
            if (Entry.StartsWith("file:///", StringComparison.OrdinalIgnoreCase))
            {
                Entry = Uri.UnescapeDataString(Entry.Substring(8));
            }
            string sPCHPath = "";
            // A path that starts with "/" and contains no backslash is taken to be a player path
            // already.
            if (Entry.StartsWith("/") && !Entry.Contains("\\"))
            {
                //Already a player path
                sPCHPath = Entry;
            }
            else
            {
                string sWinPath = Entry.Replace('/', '\\');
                // A path counts as absolute when it starts with a backslash or has a drive colon
                // as its second character.
                bool blAbsolute = sWinPath.StartsWith("\\") || (sWinPath.Length > 1 && sWinPath[1] == ':');
                if (!blAbsolute)
                {
                    //Relative to the playlist's folder; "." and ".." parts are worked out here
                    List<string> liParts = new List<string>(PlaylistFolder.Split('\\'));
                    // For example, folder "D:\Music\Lists" with entry "..\Rock\a.mp3" gives
                    // "D:\Music\Rock\a.mp3".
                    foreach (string sPart in sWinPath.Split('\\'))
                    {
                        if (sPart == "..")
                        {
                            // Extra ".." parts beyond the start of the path are ignored instead of
                            // failing.
                            if (liParts.Count > 0) { liParts.RemoveAt(liParts.Count - 1); }
                        }
                        else if (sPart != "." && sPart != "")
                        {
                            liParts.Add(sPart);
                        }
                    }
                    sWinPath = string.Join("\\", liParts.ToArray());
                }
                // A Windows path outside every scan folder maps to "-1" and so matches no track.
                string[] saPCH = NMJCommon.WindowsToPCHPath(sWinPath, tbDBPath.Text);
                if (saPCH[0] != "-1")
                {
                    sPCHPath = saPCH[3];
                }
            }
            if (sPCHPath == "")
            {
                return "";
            }
            // The path is matched both in its MakeFileSafe form and as it stands, and the first
            // matching ID is used.
            object oID = NMJCommon.GetDBObject("SELECT ID FROM SONGS WHERE PATH=@p0 OR PATH=@p1 LIMIT 1", tbDBPath.Text, NMJCommon.MakeFileSafe(sPCHPath), sPCHPath);
            return oID == null ? "" : oID.ToString();
        }
        #endregion
    }
}
