/*
 * Manages the photo section of the main form and routes the shared menu items to the handlers for
 * each tab. AddNewPhotos is the common path for adding a photo. It writes a thumbnail and a
 * preview copy under the NMJ folder, inserts a PHOTOS row with EXIF values, reads back the new ID,
 * and then runs one batch that links the photo to its album and updates the per-day counts. The
 * three add handlers (saving an edited copy, picking files for an album, picking files for a new
 * album) all call it, then rebuild the tree and re-select a node. Deletion first collects SQL
 * strings through DeletePhotoAlbum or DeletePhoto, asks GetAdjacentNode where to go before
 * anything is removed, and only then runs the batch and repopulates. All of this shares
 * treeView1's selection, drSavedRow, dtTitles, openFileDialog1 and the database path in
 * tbDBPath.Text.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Windows.Forms.ComponentModel;
using Infralution.Localization;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.DirectoryServices;

namespace NMJToolbox2
{
	public partial class frmMainUI : System.Windows.Forms.Form
	{
        // Helper function for Adding New Photos
        /// <summary>
        /// Helper function. Add new photos
        /// </summary>
        /// <returns>the Database ID of the newly added photo</returns>
        private string AddNewPhotos(System.Drawing.Image NewImage, string MainImageWinPath, string AlbumID)
        {
            // Collects the album and date statements. They run as one batch only after the PHOTOS
            // row exists and its ID is known.
            ArrayList alSQL = new ArrayList();
            // Stays null if ImageInfo cannot be built from the image. Every metadata read below
            // then yields an empty string instead of failing.
            ImageInfo ii = null;

            // Create an ImageInfo instance
            try
            {
                // Errors are swallowed here on purpose, so an image with unreadable metadata can
                // still be added; it just gets empty EXIF columns.
                ImageInfo imageInfo = new ImageInfo(NewImage);
                ii = imageInfo;
            }
            catch
            {
            }

            // The wait cursor is cleared only at the end of the successful path.
            Application.UseWaitCursor = true;
            // On the UI thread the progress strip is updated directly. From a worker thread,
            // progress goes through bwProgressBar as a percentage plus a '|'-joined status text,
            // path and trailing -1. The same two-way pattern repeats for every stage below.
            if (!InvokeRequired)
            {
                // Each later UI-thread stage adds one to Value, and the final stage resets it to
                // 0.
                this.toolStripProgressBar1.Maximum = 7;
                this.toolStripProgressBar1.Value = 0;
                this.toolStripProgressBar1.Value += 1;
                this.toolStripStatusLabel1.Text = strings.Adding + " " + MainImageWinPath + "...";
                toolStrip1.Update();
            }
            else
            {
                // The worker-thread percentages for the stages run 0, 20, 40, 60, 70, 80 and
                // finally 100.
                bwProgressBar.ReportProgress(0, strings.Adding + " ...|" + MainImageWinPath + "...|-1");
            }
            // Lets the form repaint the status text before the slow image and database work of the
            // next stage.
            Application.DoEvents();

            // Player-side path of the thumbnail, built with forward slashes and stored in the
            // THUMBNAIL column.
            string sThumbPCH = "";
            string sSQL = "";

            // Player-side path of the preview, stored in the PREVIEW column.
            string sPreviewPCH = "";
            // Target box passed to resizeImage. It is reused, first for the thumbnail and then for
            // the preview.
            Size bsz = new Size();

            // Windows path where the current resized copy is written. It is reused for the
            // thumbnail and then for the preview.
            string sTileOrWritePath = "";
            // Optional prefix for the stored player paths. It stays empty unless the media
            // settings below select "/share/".
            string sPathDir = "";
            // Returned to the caller. It stays empty if anything fails before the ID lookup
            // completes.
            string sID = "";
            //Now we need to create and save the various versions of the photo
            //From this saved photo we can get the pertinent information we need to add to the database here
            try
            {
                //  create the required directories
                if (!System.IO.Directory.Exists(sNMJFolderPath + "media\\"))
                {
                    // Each level of media\photo\thumbnail and media\photo\preview is created if
                    // missing, so the Save calls below have a folder to write into.
                    System.IO.Directory.CreateDirectory(sNMJFolderPath + "media\\");
                }
                if (!System.IO.Directory.Exists(sNMJFolderPath + "media\\photo"))
                {
                    System.IO.Directory.CreateDirectory(sNMJFolderPath + "media\\photo");
                }
                if (!System.IO.Directory.Exists(sNMJFolderPath + "media\\photo\\thumbnail"))
                {
                    System.IO.Directory.CreateDirectory(sNMJFolderPath + "media\\photo\\thumbnail");
                }
                if (!System.IO.Directory.Exists(sNMJFolderPath + "media\\photo\\preview"))
                {
                    System.IO.Directory.CreateDirectory(sNMJFolderPath + "media\\photo\\preview");
                }

                // The prefix is used only when sMediaPath is exactly "1" and sMediaDB is a
                // different non-empty value. For example, sMediaPath "1" with sMediaDB "0" gives
                // "/share/"; if both are "1", or either is empty, the prefix stays "".
                if (sMediaPath != "" && sMediaDB  != "")
                {
                    if (sMediaPath == "1" && sMediaDB != sMediaPath)
                    {
                        sPathDir = "/share/";
                    }
                }

                // Of the returned array, element 0 becomes SCAN_DIRS_ID and element 3 becomes the
                // PATH column, both here and in the ID lookup below.
                string[] sPCHSeparatedPaths = NMJCommon.WindowsToPCHPath(MainImageWinPath, tbDBPath.Text);

                //Get just the file name without the path
                string sActualFilename = MainImageWinPath.Substring(MainImageWinPath.LastIndexOf("\\")+1);

                if (!InvokeRequired)
                {
                    this.toolStripProgressBar1.Value += 1;
                    this.toolStripStatusLabel1.Text = strings.CreatingThumbnail;
                    toolStrip1.Update();
                }
                else
                {
                    bwProgressBar.ReportProgress(20, strings.CreatingThumbnail + " ...|" + MainImageWinPath + "...|-1");
                }
                Application.DoEvents();

                //  Thumbnail
                sTileOrWritePath = sNMJFolderPath + "media\\photo\\thumbnail\\thumbnail_" + sActualFilename;
                // The thumbnail box is 120 wide by 90 high. Whether the image keeps its
                // proportions inside that box depends on the miKeepAspect menu check.
                bsz.Height = 90;
                bsz.Width = 120;
                System.Drawing.Image imgNew = NMJCommon.resizeImage(NewImage, bsz, miKeepAspect.Checked);
                imgNew.Save(Path.GetFullPath(sTileOrWritePath));
                // The stored path uses forward slashes and the MakeFileSafe form of the file name,
                // prefixed by sPathDir and sNMJFolder.
                sThumbPCH = sThumbPCH + sPathDir + sNMJFolder + "/media/photo/thumbnail/thumbnail_" + NMJCommon.MakeFileSafe(sActualFilename);

                if (!InvokeRequired)
                {
                    this.toolStripProgressBar1.Value += 1;
                    this.toolStripStatusLabel1.Text = strings.CreatingPreview;
                    toolStrip1.Update();
                }
                else
                {
                    bwProgressBar.ReportProgress(40, strings.CreatingPreview + " ...|" + MainImageWinPath + "...|-1");
                }
                Application.DoEvents();

                //  Preview
                sTileOrWritePath = sNMJFolderPath + "media\\photo\\preview\\preview_" + sActualFilename;

                //Maximum preview on a TV has to be 720 X 540
                //But the photo might be smaller, so need to save the aspect at the original image dimensions
                if (NewImage.Height > 540 || NewImage.Width > 720)
                {
                    // A 4000x3000 photo gets the 720x540 box. A 640x480 photo keeps its own size,
                    // because it fits within both limits.
                    bsz.Height = 540;
                    bsz.Width = 720;
                }
                else
                {
                    bsz.Height = NewImage.Height;
                    bsz.Width = NewImage.Width;
                }
                // imgNew now holds the preview. It is disposed right after saving because only the
                // stored path is needed from here on.
                imgNew = NMJCommon.resizeImage(NewImage, bsz, miKeepAspect.Checked);
                imgNew.Save(Path.GetFullPath(sTileOrWritePath));
                imgNew.Dispose();
                imgNew = null;
                // Built the same way as sThumbPCH, but under media/photo/preview with a "preview_"
                // prefix.
                sPreviewPCH = sPreviewPCH + sPathDir + sNMJFolder + "/media/photo/preview/preview_" + NMJCommon.MakeFileSafe(sActualFilename);

                // Add the photo to the database
                FileInfo fiPhoto = new FileInfo(MainImageWinPath);

                if (!InvokeRequired)
                {
                    this.toolStripProgressBar1.Value += 1;
                    this.toolStripStatusLabel1.Text = strings.UpdatingDBWithPhotoInformation;
                    toolStrip1.Update();
                }
                else
                {
                    bwProgressBar.ReportProgress(60, strings.UpdatingDBWithPhotoInformation + " ...|" + MainImageWinPath + "...|-1");
                }
                Application.DoEvents();

                // Every metadata value is read only when ii exists; otherwise it is "". An empty
                // capture time also skips the PHOTO_DATE step below.
                string sCaptureTime = ii != null
                                          ? NMJCommon.GetImageMetadata(PropertyTagId.DateTime, ii)
                                          : "";
                string sFNumber = ii != null ? NMJCommon.GetImageMetadata(PropertyTagId.ExifFNumber, ii) : "";
                string sExposureTime = ii != null ? NMJCommon.GetImageMetadata(PropertyTagId.ExifExposureTime, ii) : "";
                string sFocalLengh = ii != null ? NMJCommon.GetImageMetadata(PropertyTagId.ExifFocalLength, ii) : "";
                string sISOSpeed = ii != null ? NMJCommon.GetImageMetadata(PropertyTagId.ExifISOSpeed, ii) : "";
                string sFlash = ii != null ? NMJCommon.GetImageMetadata(PropertyTagId.ExifFlash, ii) : "";
                string sModel = ii != null ? NMJCommon.GetImageMetadata(PropertyTagId.Camera_Model, ii) : "";

                // TITLE and SEARCH_TITLE both hold the name without its extension. FORMAT is the
                // lower-cased extension without the dot, so ".JPG" becomes "jpg". SIZE is the file
                // length and CREATE_TIME the file's creation time as yyyy-MM-dd HH:mm:ss. A name
                // with no '.' makes LastIndexOf return -1, so Substring throws and the catch below
                // reports the error.
                sSQL = "INSERT INTO PHOTOS (TITLE, SEARCH_TITLE,PATH, SCAN_DIRS_ID,THUMBNAIL,PREVIEW,FORMAT,WIDTH,HEIGHT,CAPTURE_TIME,F_NUMBER,SHUTTLE_SPEED,FOCAL_LENGTH,ISO_SPEED,FLASH,MODEL,SIZE,CREATE_TIME,UPDATE_STATE) VALUES('" + NMJCommon.MakeSafe(sActualFilename.Substring(0,sActualFilename.LastIndexOf('.'))) + "','" + NMJCommon.MakeSafe(sActualFilename.Substring(0,sActualFilename.LastIndexOf('.'))) + "','" + NMJCommon.MakeFileSafe(sPCHSeparatedPaths[3]) + "','" + sPCHSeparatedPaths[0] + "','" + sThumbPCH + "','" + sPreviewPCH + "','" + NMJCommon.MakeSafe(fiPhoto.Extension.Substring(1).ToLower()) + "','" + NewImage.Width + "','" + NewImage.Height + "','" + NMJCommon.MakeSafe(sCaptureTime) + "','" + NMJCommon.MakeSafe(sFNumber) + "','" + NMJCommon.MakeSafe(sExposureTime) + "','" + NMJCommon.MakeSafe(sFocalLengh) + "','" + NMJCommon.MakeSafe(sISOSpeed) + "','" + NMJCommon.MakeSafe(sFlash) + "','" + NMJCommon.MakeSafe(sModel) + "','" + fiPhoto.Length + "','" +  string.Format("{0:yyyy-MM-dd HH:mm:ss}", fiPhoto.CreationTime)+ "','6')";
                
                // The row is inserted on its own, ahead of the batch, because the link statements
                // need the ID it receives.
                NMJCommon.ExecuteSQL(sSQL, tbDBPath.Text);

                // Finds the new row by title, capture time and path. LIMIT 1 takes one row if
                // earlier identical entries exist.
                sSQL = "SELECT ID FROM PHOTOS WHERE TITLE='" + NMJCommon.MakeSafe(sActualFilename.Substring(0, sActualFilename.LastIndexOf('.'))) + "' AND CAPTURE_TIME='" + NMJCommon.MakeSafe(sCaptureTime) + "' AND PATH='" + NMJCommon.MakeFileSafe(sPCHSeparatedPaths[3]) + "' LIMIT 1";

                object oPhotoID = NMJCommon.GetDBObject(sSQL, tbDBPath.Text);
                // If the lookup returns null, ToString throws here and the catch reports it.
                // Nothing is then added to the album.
                sID = oPhotoID.ToString();

                if (!InvokeRequired)
                {
                    this.toolStripProgressBar1.Value += 1;
                    this.toolStripStatusLabel1.Text = strings.AddingToAlbum + "...";
                    toolStrip1.Update();
                }
                else
                {
                    bwProgressBar.ReportProgress(70, strings.AddingToAlbum + " ...|" + MainImageWinPath + "...|-1");
                }
                Application.DoEvents();

                //  Add the Photo to the Album
                alSQL.Add("INSERT INTO PHOTO_ALBUMS_PHOTOS (PHOTO_ALBUMS_ID,PHOTOS_ID) VALUES('" + AlbumID + "','" + sID + "')");
                alSQL.Add("UPDATE PHOTO_ALBUMS SET TOTAL_ITEM = TOTAL_ITEM + 1 WHERE ID='" + AlbumID + "'");

                if (!InvokeRequired)
                {
                    this.toolStripProgressBar1.Value += 1;
                    this.toolStripStatusLabel1.Text = strings.AddingToDateIndex;
                    toolStrip1.Update();
                }
                else
                {
                    bwProgressBar.ReportProgress(80, strings.AddingToDateIndex + " ...|" + MainImageWinPath + "...|-1");
                }
                Application.DoEvents();

                //  Add the Date also
                //  FIRST: find if the date has already been added, by ID
                string sPhotoDateID = "";
                // A capture time shorter than ten characters gets no date entry. Otherwise its
                // first ten characters are the day key shared with DeletePhotoAlbum and
                // DeletePhoto, so the increments and decrements match.
                if (sCaptureTime.Length > 9)
                {
                    object oPhotoDateID = NMJCommon.GetDBObject("SELECT ID FROM PHOTO_DATE WHERE CAPTURE_TIME='" + NMJCommon.MakeSafe(sCaptureTime.Substring(0, 10)) + "' LIMIT 1", tbDBPath.Text);
                    if (oPhotoDateID != null)
                    {
                        sPhotoDateID = oPhotoDateID.ToString();
                    }

                    // A day that already has a row gets its count raised. A new day is inserted
                    // with TOTAL_ITEM 1.
                    if (sPhotoDateID != "")
                    {
                        //  update the count on PHOTO_DATE
                        alSQL.Add("UPDATE PHOTO_DATE SET TOTAL_ITEM=TOTAL_ITEM + 1 WHERE ID='" + sPhotoDateID + "'");
                    }
                    else
                    {
                        //  insert the date row 
                        alSQL.Add("INSERT INTO PHOTO_DATE (CAPTURE_TIME,TOTAL_ITEM) VALUES('" + NMJCommon.MakeSafe(sCaptureTime.Substring(0, 10)) + "','1')");
                    }
                }

                if (alSQL.Count > 0)
                {
                    // Runs the album link, the album count and the date statement together, in the
                    // order they were queued.
                    NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                }
            
                // From here on the UI is reset to its idle state. This happens only after the
                // database work has succeeded.
                Application.UseWaitCursor = false;
                if (!InvokeRequired)
                {
                    this.toolStripProgressBar1.Value = 0;
                    this.toolStripStatusLabel1.Text = strings.Ready + "...";
                    toolStrip1.Update();
                }
                else
                {
                    bwProgressBar.ReportProgress(100, strings.Ready + " ...||-1");
                }
                Application.DoEvents();

                // AddNewPhotos takes ownership of the image and disposes it on success. Callers
                // that still need the bitmap pass a clone, as tsbAddPhotoAlbum_Click does. Setting
                // the parameter to null affects only this local.
                NewImage.Dispose();
                NewImage = null;
                fiPhoto= null;
                ii = null;
            }
            catch (Exception ex)
            {
                // Any failure in the file or database steps ends up here. The ID, possibly still
                // empty, is returned.
                MessageBox.Show(strings.Error + ": " + ex.Message);
            }
            return sID;
        }

        // Event Handler
        /// <summary>
        /// Add a Photo at the same location of the TreeView selected node (of the Selected PhotoAlbum)
        /// </summary>
        private void btPhotoAdd_Click(object sender, System.EventArgs e)
        {
            // An album node's Name holds the PHOTO_ALBUMS ID.
            string sAlbumID = treeView1.SelectedNode.Name;
            
            if (treeView1.SelectedNode.Level == 1) // we selected a photo item; we have to add to the parent (album) 
            {
                sAlbumID = treeView1.SelectedNode.Parent.Name;
            }
            

            // A null result skips saving and adding entirely.
            System.Drawing.Image imgNew = TransformImage();

            //Pass the original image path, not the preview to the AddNewPhotos method
            string sDisplayedImagePath = drSavedRow["PATH"].ToString();
            //And add a version stamp to it...
            //This will add a new unique image based on the original
            string sSavedImagePath = sDisplayedImagePath.Substring(0, sDisplayedImagePath.LastIndexOf(".")) + NMJCommon.MakeFileSafe(NMJCommon.Now()) + sDisplayedImagePath.Substring(sDisplayedImagePath.LastIndexOf("."));

            //Separate the path finally for handling...
            string[] sSeparatedPaths = NMJCommon.PCHToWindowsPath(sSavedImagePath, tbDBPath.Text);

            if (sSeparatedPaths[3] != "-1") //-1 if the path is to a file in another scan_dir...
            {
                if (imgNew != null)
                {
                    // The file must exist on disk before AddNewPhotos runs, because that method
                    // reads its length and creation time through FileInfo.
                    imgNew.Save(Path.GetFullPath(sSeparatedPaths[3]));

                    // Adds the new file to the same album as the selected node. The returned ID
                    // selects it after the tree is rebuilt.
                    string sPHOID = AddNewPhotos(imgNew, sSeparatedPaths[3], sAlbumID);

                    imgNew.Dispose();
                    imgNew = null;

                    // The tree is rebuilt from the database so the new photo node exists before
                    // ExpandNode looks for it at level 1.
                    PopulateTreeView();
                    ExpandNode(sPHOID, 1, true);
                }
            }
        }

        /// <summary>
        /// Adds a Photo at the same location of the TreeView selected node
        /// </summary>
        /// <param name="AlbumID">the 'ID' of the PhotoAlbum</param>
        private void AddPhoto(string AlbumID)
        {
            // Allows several files to be picked in one dialog, limited by PhotoFilter.
            openFileDialog1.Multiselect = true;
            openFileDialog1.Filter = PhotoFilter;
            DialogResult rs = openFileDialog1.ShowDialog();
            if (rs != DialogResult.Cancel)
            {
                try
                {
                    // Each file is added in turn. AddNewPhotos reports its own errors, so this
                    // catch mainly sees load failures from Image.FromFile, and such a failure
                    // stops the remaining files.
                    foreach (string sFile in openFileDialog1.FileNames)
                    {
                        // Image.FromFile keeps the file open until the image is disposed, which
                        // AddNewPhotos does on success.
                        System.Drawing.Image img = System.Drawing.Image.FromFile(sFile);
                        AddNewPhotos(img, sFile.Replace('/', '\\'), AlbumID);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, strings.ErrorWhilstAddingPhoto,MessageBoxButtons.OK, MessageBoxIcon.Error );
                }
            }
        }

        // Event Handler
        /// <summary>
        /// Add a Photo at the selected node of the PhotoAlbum
        /// </summary>
        private void cmiAddPhoto_Click(object sender, System.EventArgs e)
        {
            // Same album resolution as btPhotoAdd_Click: a photo node at level 1 is replaced by
            // its parent album.
            string sAlbumID = treeView1.SelectedNode.Name;
            if (treeView1.SelectedNode.Level == 1)
            {
                sAlbumID = treeView1.SelectedNode.Parent.Name;
            }
            // The tree is repopulated after the dialog closes, whether or not any photo was added.
            AddPhoto(sAlbumID);
            // Now repopulate the TreeView
             PopulateTreeView();
            
            // Uses the last file chosen in the dialog to find and select the newest photo in this
            // album.
            if (openFileDialog1.FileNames.Length > 0)
            {
                // Expand the added photo
                string[] sSeparatedPaths = NMJCommon.WindowsToPCHPath(openFileDialog1.FileNames[openFileDialog1.FileNames.Length - 1].Replace('/', '\\'), tbDBPath.Text);

                if (sSeparatedPaths[3] != "")
                {
                    // Looks up the photo by its converted path, restricted to this album through
                    // the PHOTO_ALBUMS_PHOTOS join.
                    object oPhotoID = NMJCommon.GetDBObject("SELECT PHOTOS.ID FROM PHOTOS JOIN PHOTO_ALBUMS_PHOTOS ON PHOTO_ALBUMS_PHOTOS.PHOTOS_ID=PHOTOS.ID WHERE PATH='" + NMJCommon.MakeFileSafe(sSeparatedPaths[3]) + "' AND PHOTO_ALBUMS_ID='" + sAlbumID + "'", tbDBPath.Text);
                    if (oPhotoID != null)
                    {
                        ExpandNode(oPhotoID.ToString(), 1, true);
                    }
                }
            }
        }

        // Event Handler
        private void tsbAddPhotoAlbum_Click(object sender, System.EventArgs e)
        {
            openFileDialog1.Filter = PhotoFilter;
            openFileDialog1.Multiselect = true;
            DialogResult rs = openFileDialog1.ShowDialog();
            if (rs != DialogResult.Cancel && openFileDialog1.FileNames.Length > 0)
            {
                try
                {
                    // The new album is created from the first selected file. A blank ID means no
                    // album was created, and nothing is added.
                    string sNewAlbumID = AddNewPhotoAlbum(openFileDialog1.FileNames[ 0].Replace('/', '\\'));

                    if (sNewAlbumID.Trim() != "")
                    {
                        string[] sPath;
                        DataRow[] foundRows;
                        // Forward slashes are normalised to backslashes before any path
                        // conversion, as in the other add paths.
                        foreach (string sFile in Array.ConvertAll(openFileDialog1.FileNames, s => s.Replace('/', '\\')))
                        {
                            sPath = NMJCommon.WindowsToPCHPath(sFile, tbDBPath.Text);

                            // A "-1" scan-directory element means the file is outside the known
                            // scan directories, and it is skipped.
                            if (sPath[0] != "-1")
                            {

                                // Skips files whose converted path is already in dtTitles, the
                                // table loaded with the tree. dtTitles is not refreshed inside
                                // this loop.
                                foundRows = dtTitles.Select("PATH='" + NMJCommon.MakeFileSafe(sPath[3]) + "'");
                                if (foundRows == null || foundRows.Length == 0)
                                {
                                    Image img = NMJCommon.ImageFromFile(sFile, false);
                                    // A clone is passed because AddNewPhotos disposes the image it
                                    // gets. The loaded original is disposed here, which releases
                                    // the file.
                                    Image imgNew = (Image)img.Clone();
                                    AddNewPhotos(imgNew, sFile, sNewAlbumID);
                                    img.Dispose();
                                    img = null;
                                }
                            }
                        }

                        // Rebuilds from the database and opens the new album at level 0.
                        PopulateTreeView();
                        ExpandNode(sNewAlbumID, 0, true);
                    }
                }                    
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, strings.ErrorWhilstAddingAlbum, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        // Event Handler
        private void cmiDeletePhotoAlbum_Click(object sender, System.EventArgs e)
        {
            ArrayList alSQL = new ArrayList();
            if (treeView1.SelectedNode != null)
            {
                // DeletePhotoAlbum only queues statements. The database is unchanged until the
                // ExecuteSQL call below.
                alSQL = DeletePhotoAlbum(treeView1.SelectedNode.Name, alSQL);
                // determine which node we should move to after deleting the photo/album
                string[] sDelInfo = GetAdjacentNode();
                NMJCommon.ExecuteSQL(alSQL,tbDBPath.Text);
                PopulateTreeView();
                if (sDelInfo[0] != "")
                {
                    // An empty ID means there is no node to move to, and the tree is left
                    // unselected.
                    ExpandNode(sDelInfo[0], Convert.ToInt16(sDelInfo[1]), Convert.ToBoolean(sDelInfo[2]));
                }
            }
        }

        // Event Handler
        private void cmiDeletePhoto_Click(object sender, System.EventArgs e)
        {
            ArrayList alSQL = new ArrayList();
            if (treeView1.SelectedNode != null)
            {
                // Expects a photo node at level 1, whose parent is the album. miDeleteEntry_Click
                // calls this only at that level.
                string sAlbumID = treeView1.SelectedNode.Parent.Name;

                // Removing the last photo removes the whole album instead, so no empty album row
                // is left behind.
                if (treeView1.SelectedNode.Parent.Nodes.Count == 1)
                {
                    //This was the last photo for the album, so just delete the album
                    alSQL = DeletePhotoAlbum(sAlbumID, alSQL);
                }
                else
                {
                    //There are more photos in this album, so just delete it
                    alSQL = DeletePhoto(treeView1.SelectedNode.Name, treeView1.SelectedNode.Parent.Name, alSQL);
                }


                // determine which node we should move to after deleting the photo/album
                string[] sDelInfo = GetAdjacentNode();
                // Runs the queued statements only after the next node has been chosen.
                NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);

                PopulateTreeView();
                if (sDelInfo[0] != "")
                {
                    ExpandNode(sDelInfo[0], Convert.ToInt16(sDelInfo[1]), Convert.ToBoolean(sDelInfo[2]));
                    return;
                }
            }
            else
            {
                MessageBox.Show(strings.NoEntryToDelete + " " + strings.DeleteCancelled, strings.NoEntrySelected,
            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        // Helper Function
        private ArrayList DeletePhotoAlbum(string PhotoAlbumID, ArrayList alSQL)
        {
            // A null ID returns the list unchanged.
            if (PhotoAlbumID != null)
            {
                // Statements are queued in this order: album row; then, per photo, the date
                // decrement and the PHOTOS and PHOTO_LAST_OPEN deletes; then the links; then
                // removal of empty days. The empty-day cleanup therefore comes after every
                // decrement.
                alSQL.Add("DELETE FROM PHOTO_ALBUMS WHERE ID='" + PhotoAlbumID + "'");

                //Iterate through all the photos and delete the information for this album
                DataTable dtPhotos = NMJCommon.GetTable("SELECT PHOTO_ALBUMS_PHOTOS.*, PHOTOS.* FROM PHOTO_ALBUMS_PHOTOS JOIN PHOTOS ON PHOTOS.ID=PHOTO_ALBUMS_PHOTOS.PHOTOS_ID WHERE PHOTO_ALBUMS_PHOTOS.PHOTO_ALBUMS_ID='" + PhotoAlbumID + "'", tbDBPath.Text);
                foreach (DataRow dr in dtPhotos.Rows)
                {
                    // Uses the same ten-character day key as AddNewPhotos, so each added photo's
                    // increment is undone here.
                    if (dr["CAPTURE_TIME"].ToString().Length > 9)
                    {
                        alSQL.Add("UPDATE PHOTO_DATE SET TOTAL_ITEM = TOTAL_ITEM - 1 WHERE CAPTURE_TIME='" + NMJCommon.MakeSafe(dr["CAPTURE_TIME"].ToString().Substring(0,10)) + "'");
                    }
                    // The PHOTOS_ID column of the join gives the photo ID for each linked row.
                    alSQL.Add("DELETE FROM PHOTOS WHERE ID='" + dr["PHOTOS_ID"].ToString() + "'");
                    alSQL.Add("DELETE FROM PHOTO_LAST_OPEN WHERE PHOTOS_ID='" + dr["PHOTOS_ID"].ToString() + "'");
                }

                // All links are removed with one statement after the per-photo work.
                alSQL.Add("DELETE FROM PHOTO_ALBUMS_PHOTOS WHERE PHOTO_ALBUMS_ID='" + PhotoAlbumID + "'");

                // Delete any empty PHOTO_DATEs
                alSQL.Add("DELETE FROM PHOTO_DATE WHERE total_item < 1");
            }
            return alSQL;
        }

        // Helper Function
        private ArrayList DeletePhoto(string PhotoID, string AlbumID, ArrayList alSQL)
        {
            // A null or empty ID queues nothing and shows the "no entry" message instead.
            if (PhotoID != null && PhotoID != "")
            {
                //  First get a ref to the 'Capture time' of this photo. we need this to reduce the count in PHOTO_DATE table

                string sCaptureTime = (string)NMJCommon.GetDBObject("SELECT CAPTURE_TIME FROM PHOTOS WHERE ID='" + PhotoID + "'", sDBPath);

                // Determine whether to reset the count total
                if (this.drSavedRow != null)
                {
                    // The day count is lowered only when drSavedRow is set and the capture time
                    // has at least ten characters, matching the rule in AddNewPhotos.
                    if (sCaptureTime.Length > 9)
                    {
                        alSQL.Add("UPDATE PHOTO_DATE SET TOTAL_ITEM = TOTAL_ITEM - 1 WHERE CAPTURE_TIME='" + NMJCommon.MakeSafe(sCaptureTime.Substring(0,10)) + "'");
                    }
                }

                // Removes the photo, its last-open entry and its link to this album, then lowers
                // the album's TOTAL_ITEM by one to balance the increment in AddNewPhotos.
                alSQL.Add("DELETE FROM PHOTOS WHERE ID='" + PhotoID + "'");
                alSQL.Add("DELETE FROM PHOTO_LAST_OPEN WHERE PHOTOS_ID='" + PhotoID + "'");
                alSQL.Add("DELETE FROM PHOTO_ALBUMS_PHOTOS WHERE PHOTOS_ID='" + PhotoID + "' AND PHOTO_ALBUMS_ID='" + AlbumID + "'");
                alSQL.Add("UPDATE PHOTO_ALBUMS SET TOTAL_ITEM = TOTAL_ITEM - 1 WHERE ID='" + AlbumID + "'");
                // Delete any date empty rows there might be
                alSQL.Add("DELETE FROM PHOTO_DATE WHERE total_item < 1");
            }
            else
            {
              MessageBox.Show(strings.NoEntryToDelete + " " + strings.DeleteCancelled, strings.NoEntrySelected,
            MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return alSQL;
        }

        /// <summary>
        /// Invoke keyword editor
        /// </summary>
        private void rtbAlbumGenre_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Both genre boxes open the same "Genres" keyword editor on double-click.
            EditGenreKeywords("Genres");
        }
        /// <summary>
        /// Invoke keyword editor
        /// </summary>
        private void rtbTrackGenre_MouseDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            EditGenreKeywords("Genres");
        }

#region Event Handlers

        /// <summary>
        /// Moves tracks with the same title in the same folder into the selected album, then
        /// deletes albums left empty by the move.
        /// </summary>
        private void cmiGroupStrayTracks_Click(object sender, System.EventArgs e)
        {

            // We will use the currently selected album as the starting reference album
            string sRefID = treeView1.SelectedNode.Name;
            ArrayList alSQL = new ArrayList();

            // Get the full path of selected TRACK and searh for the same path in the entire list.
            string sPathInfo = drSavedRow[3].ToString().Substring(0, drSavedRow[3].ToString().LastIndexOf("/"));
            //  We might have '%' in the name, so convert to underscore
            sPathInfo = NMJCommon.MakeLikeSafe(sPathInfo);
            // Finds rows titled like the selected node in another album whose PATH starts with
            // that folder. The appended '%' makes the match a prefix match. Results are sorted by
            // PATH.
            DataRow[] foundRows = dtTitles.Select("TITLE1='" + NMJCommon.MakeSafe(treeView1.SelectedNode.Text) + "' AND ALBUMS_ID<>'" + treeView1.SelectedNode.Name + "' AND PATH LIKE '" + sPathInfo + "%'", "PATH");

            //  Note: We don't use the more accurate 'SONG_ALBUMS_ID'column , but the 'Album_ID' in "dtTitles" datatable. This column refers to the parent Album
            //  and is a more reliable way of determining what the earlier album for this track incorrectly is.
            for (int i = 0; i < foundRows.Length; i++)
            {
                // Column 33 is read by position, so a change to dtTitles' column order changes
                // what is compared here. Each matching row queues three statements: reassign the
                // track, lower the old album's total, raise the selected album's total.
                if (foundRows[i][33].ToString() != treeView1.SelectedNode.Name)
                {
                    alSQL.Add("UPDATE SONG_ALBUMS_SONGS SET ALBUMS_ID='" + treeView1.SelectedNode.Name + "' WHERE SONGS_ID='" + foundRows[i][0].ToString() + "'");
                    alSQL.Add("UPDATE SONG_ALBUMS SET TOTAL_ITEM=TOTAL_ITEM - 1 WHERE ID='" + foundRows[i][33].ToString() + "'");
                    alSQL.Add("UPDATE SONG_ALBUMS SET TOTAL_ITEM=TOTAL_ITEM + 1 WHERE ID='" + treeView1.SelectedNode.Name + "'");
                }
            }

            // The cleanup and refresh run only if the batch reports success.
            if (NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text))
            {
                // Now remove orphaned albums
                DeleteInProgress = true;
                // Albums whose TOTAL_ITEM fell below 1 after the move are collected for deletion.
                DataTable dt = NMJCommon.GetTable("SELECT ID FROM SONG_ALBUMS WHERE TOTAL_ITEM < '1'", tbDBPath.Text);
                if (dt.Rows.Count > 0)
                {
                    // The list is cleared so that only NMJCommon.DeleteAlbum's statements run in
                    // the second batch.
                    alSQL.Clear();
                    foreach(DataRow dr in dt.Rows)
                    {
                        NMJCommon.DeleteAlbum(alSQL,dr["ID"].ToString());
                    }

                    if (alSQL.Count > 0)
                    {
                        NMJCommon.ExecuteSQL(alSQL, tbDBPath.Text);
                    }

                    
                }

                Application.DoEvents();

                // refresh the treeview. skip populating the textboxes from the treeview eventhandler, then manually update the selected item
                PopulateTreeView();
                foundRows = dtTitles.Select("TOTAL_ITEM < '1'");
                // Fields are cleared after the tree rebuild, then the reference album is
                // reselected at level 0.
                ClearAllFields();
                Application.DoEvents();
                ExpandNode(sRefID, 0, true);

                // DeleteInProgress is cleared only on this success path.
                DeleteInProgress = false;
            }
        }

        /// <summary>
        /// Same as "New"
        /// </summary>
        private void miAddEntry_Click(object sender, System.EventArgs e)
        {
            // Nothing happens when the tree is empty or has no selection. Otherwise the tab index
            // picks the handler: 0 movies, 1 TV, 2 music, 3 playlists, 4 photos.
            if (treeView1.Nodes.Count > 0)
            {
                if (treeView1.SelectedNode != null)
                {

                    switch (tabControl1.SelectedIndex)
                    {
                        case 0: //movies
                            if (treeView1.SelectedNode.Level == 0)
                            {
                                cmiAddFileToThisMovie_Click(this, null);
                            }
                            break;
                        case 1: //tv
                            if (treeView1.SelectedNode.Level == 0)
                            {
                                // For TV, a series node adds episodes to the series, and a season
                                // node adds episodes to that season.
                                cmiAddEpisodesSeries_Click(this, null);
                            }
                            if (treeView1.SelectedNode.Level == 1)
                            {
                                cmiAddEpisodesSeason_Click(this, null);
                            }

                            break;
                        case 2: //MUSIC
                            if (treeView1.SelectedNode.Level == 0)
                            {
                                cmiAddTrack_Click(this, null);
                            }
                            break;

                        case 3: //playlists
                            // Playlists have no per-entry add action.
                            break;

                        case 4: //Photo
                            if (treeView1.SelectedNode.Level == 0)
                            {
                                cmiAddPhoto_Click(this, null);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Same as "Delete"
        /// </summary>
        private void miDeleteEntry_Click(object sender, System.EventArgs e)
        {
            // The tab and node level together pick the delete handler. Level 0 is the top item;
            // deeper levels are files, seasons, episodes, tracks or photos.
            if (treeView1.SelectedNode != null)
            {
                switch (tabControl1.SelectedIndex)
                {
                    case 0: //movies
                        if (treeView1.SelectedNode.Level == 0)
                        {
                            cmiDeleteCompleteMovie_Click(this, null);
                        }
                        if (treeView1.SelectedNode.Level == 1)
                        {
                            cmiDeleteMovieFileEntry_Click(this, null);
                        }
                        break;
                    case 1: //tv
                        if (treeView1.SelectedNode.Level == 0)
                        {
                            cmiDeleteTVSeries_Click(this, null);
                        }
                        if (treeView1.SelectedNode.Level == 1)
                        {
                            cmiDeleteSeason_Click(this, null);
                        }
                        if (treeView1.SelectedNode.Level == 2)
                        {
                            cmiDeleteEpisode_Click(this, null);
                        }
                        break;
                    case 2: //MUSIC
                        if (treeView1.SelectedNode.Level == 0)
                        {
                            cmiDeleteAlbum_Click(this, null);
                        }
                        if (treeView1.SelectedNode.Level == 1)
                        {
                            cmiDeleteTrack_Click(this, null);
                        }
                        break;

                    case 3: //playlists
                        if (treeView1.SelectedNode.Level == 0)
                        {
                            cmiDeletePlaylist_Click(this, null);
                        }
                        break;
                    case 4: //Photo
                        if (treeView1.SelectedNode.Level == 0)
                        {
                            cmiDeletePhotoAlbum_Click(this, null);
                        }
                        if (treeView1.SelectedNode.Level == 1)
                        {
                            cmiDeletePhoto_Click(this, null);
                        }
                        break;

                }

            }
        }
        private void miNewEntry_Click(object sender, System.EventArgs e)
        {
            // Unlike the add and delete routes, a new entry needs no selected node, because each
            // handler creates a top-level item.
            switch (tabControl1.SelectedIndex)
            {
                case 0: //movies
                    tsbAddNewMovie_Click(this, null);
                    break;
                case 1: //tv
                    tsbAddNewTV_Click(this, null);
                    break;
                case 2: //MUSIC
                    tsbAddAlbum_Click(this, null);
                    break;

                case 3: //playlists
                    tsbAddPlaylist_Click(this, null);
                    break;
                case 4: //Photo
                    tsbAddPhotoAlbum_Click(this, null);
                    break;
            }
        }
        private void miResetPlayCount_Click(object sender, System.EventArgs e)
        {
            // Only the movie and TV tabs support resetting play counts; the node level picks the
            // item, file, season or episode handler.
            if (treeView1.SelectedNode != null)
            {
                //movies resetplaycounts
                if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 0)
                {
                    cmiResetMoviePlayCount_Click(this, null);
                }
                if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 1)
                {
                    cmiResetMovieVideoPlayCount_Click(this, null);
                }
                //series resetplaycounts
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 0)
                {
                    cmResetSeriesPlayCount_Click(this, null);
                }
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 1)
                {
                    cmResetSeasonPlayCount_Click(this, null);
                }
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 2)
                {
                    cmiResetTVPlayCount_Click(this, null);
                }
            }
        }
        private void miMarkAsWatched_Click(object sender, System.EventArgs e)
        {
            // Mirrors the play-count routing: only movie and TV tabs, with the node level choosing
            // which handler marks the item as watched.
            if (treeView1.SelectedNode != null)
            {
                //movies resetplaycounts and watched
                if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 0)
                {
                    cmiMovieWatched_Click(this, null);
                }
                if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 1)
                {
                    cmiMovieVideoWatched_Click(this, null);
                }
                //series resetplaycounts and watched
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 0)
                {
                    cmiMarkSeriesAsWatched_Click(this, null);
                }
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 1)
                {
                    cmiMarkSeasonAsWatched_Click(this, null);
                }
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 2)
                {
                    cmiTVWatched_Click(this, null);
                }
            }
        }

        private void miPlay_Click(object sender, System.EventArgs e)
        {
            // Only playable file nodes respond: level 1 on the movies tab and level 2 (episodes)
            // on the TV tab.
            if (treeView1.SelectedNode != null)
            {
                if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 1)
                {
                    cmiMoviePlay_Click(this, null);
                }
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 2)
                {
                    cmiPlayTVFile_Click(this, null);
                }
            }
        }

        private void miMoveToMovies_Click(object sender, System.EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                // Only a TV episode node (tab 1, level 2) can be moved to movies.
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 2) //tv episode
                {
                    cmiTVtoMovie_Click(this, null);
                }
            }
        }
        private void miBrowseAlbumImages_Click(object sender, System.EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                // Only an album node on the music tab responds.
                if (tabControl1.SelectedIndex == 2 && treeView1.SelectedNode.Level == 0)
                {
                    cmiBrowseAlbumImages_Click(this, null);
                }
            }
        }
        private void miGroupStrayTracksToThisAlbum_Click(object sender, System.EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                // Only an album node on the music tab responds, because the grouping uses that
                // album as its target.
                if (tabControl1.SelectedIndex == 2 && treeView1.SelectedNode.Level == 0)
                {
                    cmiGroupStrayTracks_Click(this, null);
                }
            }
        }
        private void miFixVideoCount_Click(object sender, System.EventArgs e)
        {
            // The episode counts are always rebuilt, but the data is reloaded only when the movies
            // or TV tab is showing.
            RebuildEpisodeCount();
            if (tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 1)
            {
                LoadAll();
            }
        }
        private void miFixOrphanedSeasons_Click(object sender, System.EventArgs e)
        {
            FixOrphanedSeasons();
        }
        private void miFixInPaths_Click(object sender, System.EventArgs e)
        {
            FixBackslash();
        }
        /// <summary>
        /// Route from the menu to the source
        /// </summary>
        private void miBulkGetIMDBRatings_Click(object sender, System.EventArgs e)
        {
            // After the bulk update, the selected node's name, level and expanded state are saved
            // before the tree rebuild and restored with ExpandNode.
            BulkGetIMDBRatings();
            if (treeView1.SelectedNode != null)
            {
                if (tabControl1.SelectedIndex == 0 || tabControl1.SelectedIndex == 1)
                {
                    //refresh the treeview as data has been added
                    string sRefID = treeView1.SelectedNode.Name;

                    int iLevel = treeView1.SelectedNode.Level;
                    bool bIsExpanded = treeView1.SelectedNode.IsExpanded;
                    PopulateTreeView();
                    ExpandNode(sRefID, iLevel, bIsExpanded);
                }

            }

        }
        /// <summary>
        /// Route from the menu to the source
        /// </summary>
        private void miDeleteOrphanedRecords_Click(object sender, System.EventArgs e)
        {
            DeleteOrphans();
        }
        /// <summary>
        /// Routes from the menu to the Rebuild Index method
        /// </summary>
        private void mRebuildIndex_Click(object sender, System.EventArgs e)
        {
            RebuildIndex();
        }
        private void miMediaInfoUpdate_Click(object sender, System.EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                // The tab picks which node level can be updated: movie files at level 1, TV
                // episodes at level 2, playlist and cast entries at level 1. Music and photos are
                // ignored.
                switch (tabControl1.SelectedIndex)
                {
                    case 0: //movies
                        if (treeView1.SelectedNode.Level == 1)
                        {
                            tsbMediaInfoUpdate_Click(this, null);
                        }
                        break;
                    case 1: //tv
                        if (treeView1.SelectedNode.Level == 2)
                        {
                            tsbMediaInfoUpdate_Click(this, null);
                        }
                        break;
                    case 2: //MUSIC
                        break;

                    case 3: //playlists
                        if (treeView1.SelectedNode.Level == 1)
                        {
                            tsbMediaInfoUpdate_Click(this, null);
                        }
                        break;
                    case 4: //Photo
                        break;
                    case 5: //cast
                        if (treeView1.SelectedNode.Level == 1)
                        {
                            tsbMediaInfoUpdate_Click(this, null);
                        }
                        break;

                }

            }
        }
        /// <summary>
        /// Get online info for a movie or Episode
        /// </summary>
        private void miUpdateInfoFromTheMovieDB_Click(object sender, System.EventArgs e)
        {
            if (treeView1.SelectedNode != null)
            {
                // The movies tab queries the movie handler and the TV tab the TV handler. Other
                // tabs do nothing.
                switch (tabControl1.SelectedIndex)
                {
                    case 0: //movies
                        tsbTMDB_Click(this, null);
                        break;
                    case 1: //tv
                        tsbQueryTVDB_Click(this, null);
                        break;
                }

            }
        }
#endregion
    }
}
