/*
 * Fetches poster, thumbnail and wallpaper images for the selected movie or TV item, or for a movie
 * just added by a scan, and shows and edits that item's cast, keywords and genres, plus album and
 * track genres on the music tab. SelectImages picks each image from a user-set file, a path chosen
 * in an image dialog or an online TV lookup, works out a video height, container type and audio
 * codec to pass along, and gathers the SQL returned by the save routines into one list that runs
 * against the database at the end. The cast, keyword and genre views read the tree selection and
 * tab index and fill shared tables (dtCastList, dtKeywordsList, dtGenreList) that are cleared and
 * reloaded after an edit dialog reports a change. dtGenreList has to be loaded by ReloadGenres
 * before PopulateCastGenresKeywords reads it. Many steps check InvokeRequired, so SelectImages can
 * run on a background worker during a movie scan: there it reports progress through bwProgressBar
 * instead of touching status-bar controls.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.DirectoryServices;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {

        #region Select images

        /// <summary>
        /// Doubles every single quote so the value can sit inside a single-quoted SQL or DataTable
        /// filter literal, and turns null into an empty string. For example, O'Brien becomes
        /// O''Brien.
        /// </summary>
        private static string EscapeSqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// ShowID decides the mode: when it is non-empty the images are chosen automatically (user
        /// files first, then the dialog's first lookup results); when it is empty the image dialog
        /// is shown modally. CallType "MOVIESCAN" means the call comes from a scan of a just-added
        /// movie and uses LastAddedMediaName and sLastShowID in place of the tree selection.
        /// FillMissing limits writes to image columns that are still empty in VIDEO_POSTERS. The
        /// SQL built along the way runs only once, after all three images have been handled.
        /// </summary>
        private void SelectImages(string ShowID, string MediaFilePath, string CallType, bool LookupSuccess, bool BatchMode, bool FillMissing, string AudioCodec, string Rating)
        {
            try
            {
                bool blAudioOverlay = false;
                // Both the audio-overlay and the general overlay settings must be "True". Later
                // steps read the audio codec from DVD or Blu-ray structures only when this flag is
                // set.
                if (NMJCommon.GetParam("OverlayAudioOn", "") == "True" && NMJCommon.GetParam("OverlaysOn", "") == "True") { blAudioOverlay = true; }

                string sResolution = "";
                string sCodec = "";
                int iHeight = 0;

                // Get video resolution
                if (drSavedRow != null && CallType == "" && !BatchMode && !FillMissing)
                {
                    // Only a single interactive call (no CallType, no batch, no fill-missing)
                    // starts from the height stored in column 54 of the saved row. If that text
                    // does not parse, TryParse leaves iHeight at 0, which later steps treat as
                    // "unknown".
                    int.TryParse(drSavedRow[54].ToString(), out iHeight);
                }

                // Convert player path to Windows path
                if (MediaFilePath.Contains("/"))
                {
                    // A path containing forward slashes is a player-side path. Element 3 of the
                    // converted array is used as the local Windows path for the directory and file
                    // checks below.
                    string[] arrPath = NMJCommon.PCHToWindowsPath(MediaFilePath, tbDBPath.Text);

                    MediaFilePath = arrPath[3];
                }

                // FInd video resolution and audio codec
                ArrayList alQuery = new ArrayList();

                string sQuery;
                string sFile;
                string sFileID = "";
                // Passed to every DownloadImage call. A movie scan sends false, and every other
                // call sends true.
                bool blReplaceHighRes = true;

                if (CallType == "MOVIESCAN")
                {
                    blReplaceHighRes = false;
                }

                string newShowID = ShowID;
                if (newShowID == "")
                {
                    if (SelectedTab == 0 || (SelectedTab == 1 && SelectedNode.Level == 2))
                    {
                        newShowID = drSavedRow[0].ToString();
                    }
                    else if (SelectedTab == 1 && SelectedNode.Level == 1)
                    {
                        newShowID = drSavedRow[68].ToString();
                    }
                    else
                    {
                        newShowID = drSavedRow[67].ToString();
                    }
                }

                // Without a tree selection, only a movie scan can go on, because the file name and
                // ID below otherwise come from SelectedNode.
                if (SelectedNode != null || CallType == "MOVIESCAN")
                {
                    // Chosen to do a movie or TV series	
                    if (SelectedTab == 0 || SelectedTab == 1)
                    {

                        Image imPoster = null;
                        frmSelectShowImages frmImages = new frmSelectShowImages {Language = QueryLanguage};

                        try
                        {
                            // Get Name and ShowID

                            if (CallType == "MOVIESCAN")
                            {
                                // The image file name comes from the media name made path-safe
                                // plus ".jpg", and sFileID is the ID that SavePoster,
                                // SaveThumbnail and SaveWallpaper get for this item.
                                sFile = NMJCommon.PathSafe(LastAddedMediaName) + ".jpg";
                                sFileID = sLastShowID;
                            }
                            else if (SelectedNode.Level == 1 && SelectedTab == 0)
                            {
                                // On the movie tab a level-1 node sits under a movie node, so the
                                // name and ID come from the parent and the images belong to the
                                // movie itself.
                                sFile = NMJCommon.PathSafe(SelectedNode.Parent.Text) + ".jpg";
                                sFileID = SelectedNode.Parent.Name;
                            }
                            else
                            {
                                sFile = NMJCommon.PathSafe(SelectedNode.Text) + ".jpg";
                                sFileID = SelectedNode.Name;
                            }

                            // TV lookups are different to movie ones so need all this stuff
                            DataSet dsXML;

                            // TV items need their artwork list from a TVDB search before the
                            // dialog can offer images. The result's "Banner" table is handed to
                            // the dialog, and the TVType and SeasonNo values tell it which level
                            // of the series is being handled.
                            if (CallType != "MOVIESCAN" && SelectedTab == 1)
                            {
                                dsXML = new DataSet();

                                if (SelectedNode.Level == 0)
                                {
                                    // An ID lookup is used when the IMDB box holds something like
                                    // "tt0123" (starts with "tt", longer than 2 characters) or the
                                    // content box starts with "tvdb" and is longer than 4.
                                    // Otherwise the search uses the node text as a name. The
                                    // language passed is the first two characters of
                                    // QueryLanguage, so "en-GB" gives "en".
                                    if ((tbSeriesIMDBID.Text != "" && tbSeriesIMDBID.Text.Length > 2 && tbSeriesIMDBID.Text.Substring(0, 2) == "tt") ||
                                        (tbSeriesContentID.Text != "" && tbSeriesContentID.Text.Length > 4 && tbSeriesContentID.Text.Substring(0, 4) == "tvdb"))
                                    {
                                        // When both IDs look valid, the tvdb content ID wins over
                                        // the IMDB ID.
                                        if (tbSeriesContentID.Text != "" && tbSeriesContentID.Text.Length > 4 && tbSeriesContentID.Text.Substring(0, 4) == "tvdb") { dsXML = NMJCommon.TVDBSearch(true, tbSeriesContentID.Text, QueryLanguage.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text)); }
                                        else { dsXML = NMJCommon.TVDBSearch(true, tbSeriesIMDBID.Text, QueryLanguage.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text)); }
                                    }
                                    else
                                        { dsXML = NMJCommon.TVDBSearch(false, SelectedNode.Text, QueryLanguage.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text)); }
                                    
                                    frmImages.TVType = "SERIES";
                                }
                                // A season node searches by the same IDs, or by the parent node
                                // text (the series name) when neither ID is usable. Some branches
                                // here take the language from the combo box text, not from
                                // QueryLanguage.
                                if (treeView1.SelectedNode.Level == 1)
                                {
                                    if (tbSeriesContentID.Text != "" && tbSeriesContentID.Text.Length > 4 && tbSeriesContentID.Text.Substring(0, 4) == "tvdb")
                                        { dsXML = NMJCommon.TVDBSearch(true, tbSeriesContentID.Text, tscboLanguage.Text.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text)); }
                                    else
                                    {
                                        if (tbSeriesIMDBID.Text != "" && tbSeriesIMDBID.Text.Length > 2 && tbSeriesIMDBID.Text.Substring(0, 2) == "tt")
                                            { dsXML = NMJCommon.TVDBSearch(true, tbSeriesIMDBID.Text, QueryLanguage.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text)); }
                                        else
                                            { dsXML = NMJCommon.TVDBSearch(false, treeView1.SelectedNode.Parent.Text, QueryLanguage.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text)); }
                                    }
                                    
                                    frmImages.TVType = "SEASON";
                                    // Column 69 of the saved row gives the dialog the season
                                    // number, so it can pick season artwork from the banner table.
                                    frmImages.SeasonNo = drSavedRow[69].ToString();
                                }
                                // An episode node is two levels down, so a name search uses the
                                // grandparent node text, the series name.
                                if (treeView1.SelectedNode.Level == 2)
                                {
                                    if (tbSeriesContentID.Text != "" && tbSeriesContentID.Text.Length > 4 && tbSeriesContentID.Text.Substring(0, 4) == "tvdb")
                                        { dsXML = NMJCommon.TVDBSearch(true, tbSeriesContentID.Text, tscboLanguage.Text.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text)); }
                                    else
                                    {
                                        if (tbSeriesIMDBID.Text != "" && tbSeriesIMDBID.Text.Length > 2 && tbSeriesIMDBID.Text.Substring(0, 2) == "tt")
                                            { dsXML = NMJCommon.TVDBSearch(true, tbSeriesIMDBID.Text, tscboLanguage.Text.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text)); }
                                        else
                                            { dsXML = NMJCommon.TVDBSearch(false, treeView1.SelectedNode.Parent.Parent.Text, tscboLanguage.Text.Substring(0, 2), true, Convert.ToInt16(miWebTimeout.Text)); }
                                    }
                                    
                                    frmImages.TVType = "EPISODE";
                                }

                                // Copy gives the dialog its own detached table, independent of the
                                // search result DataSet. An empty result leaves dtTVImages unset.
                                if (dsXML.Tables.Count > 0)
                                {
                                    frmImages.dtTVImages = dsXML.Tables["Banner"].Copy();
                                }
                            }

                            imPoster = null;
                            // The current images' source paths are kept as tooltips on the three
                            // picture boxes. Seeding them into the dialog means that an image the
                            // user leaves untouched keeps its existing path.
                            frmImages.sPostPath = toolTip1.GetToolTip(pbPoster);
                            frmImages.sThumbPath = toolTip1.GetToolTip(pbThumbnail);
                            frmImages.sWallPath = toolTip1.GetToolTip(pbWallpaper);
                            if (SelectedTab == 0)
                            {
                                // Text boxes can only be read on the UI thread. A background call
                                // keeps whatever slastTMDBID and slastTTID were last stored there.
                                if (this.InvokeRequired == false)
                                {
                                    slastTMDBID = tbShowContentID.Text;
                                    slastTTID = tbShowIMDBID.Text;
                                }

                                // On the movie tab the content ID goes to the dialog when it is
                                // non-blank, and the IMDB ID is used only as a fallback.
                                if (slastTMDBID.Trim() != "")
                                    { frmImages.sTTID = slastTMDBID; }
                                else
                                    { frmImages.sTTID = slastTTID; }
                            }
                            else
                            {
                                frmImages.sTTID = tbSeriesIMDBID.Text;
                            }

                            frmImages.StartPosition = FormStartPosition.CenterParent;

                            // The existing VIDEO_POSTERS row, if any, is checked later when
                            // FillMissing is set, to see which of the POSTER, THUMBNAIL and
                            // WALLPAPER columns are still empty.
                            DataTable dtImages = NMJCommon.GetTable("SELECT * FROM VIDEO_POSTERS WHERE ID='" + EscapeSqlText(ShowID) + "' " + "LIMIT 1", tbDBPath.Text);

                            // A TV item needs at least one banner row from the search. Movies and
                            // movie scans always go on.
                            if ((SelectedTab == 1 && frmImages.dtTVImages.Rows.Count > 0) || SelectedTab == 0 || CallType == "MOVIESCAN")
                            {
                                // Automatic mode: a user-set poster file takes priority, and the
                                // dialog's first-image lookup runs only if the earlier lookup
                                // succeeded and no user poster was found.
                                if (ShowID != "")
                                {
                                    if (this.InvokeRequired == false)
                                        { QueryLanguage = tscboLanguage.Text; }

                                    // The fallback language keeps the two-character Substring
                                    // calls from failing on an empty value.
                                    if (QueryLanguage == "")
                                        { QueryLanguage = "en-GB"; }

                                    // Check for user-set images
                                    string GrabUserPoster = GetUserImage("POSTER", MediaFilePath);
                                    // An empty string from GetUserImage means there is no user-set
                                    // poster for this media path.
                                    if (GrabUserPoster != "")
                                    {
                                        imPoster = NMJCommon.ImageFromFile(GrabUserPoster, false);
                                    }

                                    if (LookupSuccess && imPoster == null)
                                    {
                                        // Search Movie Database for images of this show
                                        frmImages.GetFirstImages(frmImages.sTTID, QueryLanguage.Substring(0, 2));
                                    }
                                }
                                else
                                {
                                    frmImages.ShowDialog();
                                }

                                // The progress bar maximum is the number of non-empty image paths,
                                // from 0 to 3. Each image step below raises the value by one,
                                // capped at this maximum.
                                int iCount = 0;
                                if (this.InvokeRequired == false)
                                {
                                    if (frmImages.sPostPath != "") { iCount = iCount + 1; }
                                    if (frmImages.sThumbPath != "") { iCount = iCount + 1; }
                                    if (frmImages.sWallPath != "") { iCount = iCount + 1; }
                                    toolStripProgressBar1.Maximum = iCount;
                                    toolStripProgressBar1.Value = 0;

                                    toolStripStatusLabel1.Text = strings.GettingMediaInfo;
                                    Application.DoEvents();
                                }

                                // Resolution and audio detection runs only when there is a poster
                                // image, or a poster or thumbnail path that does not start with
                                // "No". Paths starting with "No" are treated as not chosen
                                // throughout this method.
                                if (imPoster != null || ((frmImages.sPostPath != null) && (frmImages.sPostPath != "") && !(frmImages.sPostPath.StartsWith("No"))) ||
                                  ((frmImages.sThumbPath != null) && (frmImages.sThumbPath != "") && !(frmImages.sThumbPath.StartsWith("No"))))
                                {
                                    // A folder that contains VIDEO_TS, or a path inside one, is
                                    // treated as a DVD. It defaults to height 720 when nothing
                                    // better was found.
                                    if ((Directory.Exists(MediaFilePath + "\\VIDEO_TS")) || (MediaFilePath.ToUpper().Contains("\\VIDEO_TS")))
                                    {
                                        sResolution = "DVD";
                                        if (iHeight == 0) { iHeight = 720; }
                                        if (NMJCommon.GetParam("OverlayAudioOn", "") == "True" && AudioCodec == "")
                                        {
                                            if (!MediaFilePath.ToUpper().Contains("\\VIDEO_TS"))
                                                MediaFilePath += "\\VIDEO_TS\\VIDEO_TS.IFO";

                                            // The path is first pointed at VIDEO_TS\VIDEO_TS.IFO
                                            // when it is only the disc folder. GetBigIFO then
                                            // replaces it with the IFO file whose media info is
                                            // read.
                                            MediaFilePath = NMJCommon.GetBigIFO(MediaFilePath);

                                            if (File.Exists(MediaFilePath))
                                            {
                                                if (blAudioOverlay)
                                                {
                                                    ArrayList alTest = NMJCommon.GetMediaInfo(MediaFilePath);
                                                    // The media info list must have at least 10 entries.
                                                    // Entry 0 becomes the height, and entries 8 and 9
                                                    // are joined with "!" to form the audio codec
                                                    // string.
                                                    if (alTest.Count > 9)
                                                    {
                                                        int.TryParse(alTest[0].ToString(), out iHeight);
                                                        AudioCodec = alTest[8] + "!" + alTest[9];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else if (Directory.Exists(MediaFilePath + "\\BDMV") || MediaFilePath.Contains("\\BDMV\\"))
                                    {
                                        // A Blu-ray folder structure defaults to 1920 when no
                                        // height is known. The audio codec is read from the
                                        // playlist that GetBigMPLS selects.
                                        sResolution = "BluRay";
                                        if (iHeight == 0) { iHeight = 1920; }

                                        if (NMJCommon.GetParam("OverlayAudioOn", "") == "True" && AudioCodec == "")
                                        {
                                            // A path that is not already a .MPLS file is pointed
                                            // at the disc's BDMV\PLAYLIST folder, so GetBigMPLS
                                            // searches that folder.
                                            if (!MediaFilePath.ToUpper().EndsWith(".MPLS"))
                                            {
                                                MediaFilePath += "\\BDMV\\PLAYLIST";
                                            }

                                            string MpLSName = ("");
                                            MpLSName = NMJCommon.GetBigMPLS(MediaFilePath).MPLSName;

                                            if (File.Exists(MpLSName))
                                            {
                                                if (blAudioOverlay)
                                                {
                                                    ArrayList alTest = NMJCommon.GetMediaInfo(MpLSName);

                                                    if (alTest.Count > 9)
                                                    {
                                                        int.TryParse(alTest[0].ToString(), out iHeight);
                                                        AudioCodec = alTest[8] + "!" + alTest[9];
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Check to see if this file exists in the video_properties table to get width
                                        int FileMediaWidth = 0;
                                        // The WIDTH stored for this show's video replaces iHeight
                                        // when it is a positive number, so a file that has already
                                        // been scanned needs no media probe for its size.
                                        object stat = NMJCommon.GetDBObject("SELECT WIDTH from VIDEO_PROPERTIES, SHOWS_VIDEOS WHERE SHOWS_VIDEOS.SHOWS_ID='" + EscapeSqlText(ShowID) + "' " + "AND VIDEO_PROPERTIES.ID=SHOWS_VIDEOS.VIDEOS_ID", sDBPath);
                                        if (stat != null && stat.ToString() != "") { int.TryParse(stat.ToString(), out FileMediaWidth); }

                                        if (FileMediaWidth > 0) { iHeight = FileMediaWidth; }

                                        // The file is probed only when no size is known yet, or
                                        // when the audio overlay setting is on and no codec was
                                        // passed in.
                                        if (iHeight == 0 || (NMJCommon.GetParam("OverlayAudioOn", "") == "True" && AudioCodec == ""))
                                        {
                                            ArrayList alMediaInfo;
                                            alMediaInfo = NMJCommon.GetMediaInfo(MediaFilePath);
                                            // First element in the Arraylist is the width - if the user has just added the show we need to re-get this
                                            // Also, if we need to get the audio codec then we need to get all the media info
                                            if (alMediaInfo.Count > 9)
                                            {
                                                if (iHeight == 0)
                                                {
                                                    int.TryParse(alMediaInfo[0].ToString(), out iHeight);
                                                }
                                                if (AudioCodec == "")
                                                {
                                                    AudioCodec = alMediaInfo[8] + "!" + alMediaInfo[9];
                                                }
                                            }

                                            // Because of short-circuit evaluation, an empty list
                                            // or a blank first entry goes straight to the
                                            // saved-row fallback. Otherwise the TryParse in this
                                            // condition overwrites iHeight with entry 0, even if a
                                            // width came from the database. If it fails, iHeight
                                            // is set to 0 and the fallback to column 54 of the
                                            // saved row runs.
                                            if (alMediaInfo.Count <= 0 ||
                                                !(alMediaInfo[0].ToString().Trim() != "") || !(int.TryParse(alMediaInfo[0].ToString(), out iHeight)))
                                            {
                                                if (drSavedRow != null)
                                                {
                                                    int.TryParse(drSavedRow[54].ToString(), out iHeight);
                                                }
                                            }
                                        }

                                        sResolution = NMJCommon.GetContainerType(MediaFilePath, tbDBPath.Text);
                                        // An ISO whose path contains "[3D]" and whose height is
                                        // 720 or less is raised to 1920.
                                        if (iHeight <= 720 && sResolution == "ISO" && MediaFilePath.Contains("[3D]"))
                                        {
                                            iHeight = 1920;
                                        }
                                    }
                                }

                                // Get Video codec here
                                object stat2 = NMJCommon.GetDBObject("SELECT VIDEO_CODEC FROM VIDEO_PROPERTIES, SHOWS_VIDEOS WHERE SHOWS_VIDEOS.SHOWS_ID='" + EscapeSqlText(sFileID) + "' " + "AND VIDEO_PROPERTIES.ID=SHOWS_VIDEOS.VIDEOS_ID", sDBPath);
                                // The video codec is looked up by sFileID, the ID of the tree node
                                // or scanned item, not by ShowID. A missing row leaves sCodec
                                // empty.
                                if (stat2 != null) { sCodec = stat2.ToString(); }

                                // The wait cursor is cleared at the end of the method only on the
                                // UI thread.
                                Application.UseWaitCursor = true;
                                // A poster is written when the dialog holds a poster path, or, on
                                // the TV tab in automatic mode, when a user-set poster image was
                                // loaded.
                                if ((frmImages.sPostPath != null && frmImages.sPostPath != "") ||
                                    (ShowID != "" && imPoster != null && SelectedTab == 1))
                                {
                                    // With FillMissing set, the write goes ahead only if a
                                    // VIDEO_POSTERS row exists and its POSTER column is empty.
                                    // Without FillMissing it always goes ahead. The same test is
                                    // repeated below for THUMBNAIL and WALLPAPER.
                                    if ((ShowID != "" && FillMissing != false && dtImages.Rows.Count > 0 && (dtImages.Rows[0]["POSTER"].ToString() == null || dtImages.Rows[0]["POSTER"].ToString() == "")) || !(FillMissing))
                                    {

                                        if (this.InvokeRequired == false)
                                        {
                                            toolStripStatusLabel1.Text = strings.DownloadingPoster + "...";
                                            Application.DoEvents();
                                        }
                                        else
                                        {
                                            // The progress text is split on "|" into a status
                                            // message, the media name and -1. The percentage steps
                                            // 0, 33, 66 and 100 follow the poster, thumbnail and
                                            // wallpaper stages.
                                            if (CallType == "MOVIESCAN")
                                            { bwProgressBar.ReportProgress(0, strings.DownloadingPoster + "...|" + LastAddedMediaName + "|-1"); }
                                        }

                                        // A user-set poster already in imPoster skips the
                                        // download.
                                        if (frmImages.sPostPath != "" && imPoster == null && !(frmImages.sPostPath.StartsWith("No ")))
                                        {
                                            // We have a path so now we need to download this
                                            sQuery = frmImages.sPostPath.Replace("thumb.jpg", "mid.jpg");
                                            // The thumbnail-sized URL is rewritten to the
                                            // full-size one, so ".../w154/abc.jpg" becomes
                                            // ".../original/abc.jpg" and a "thumb.jpg" suffix
                                            // becomes "mid.jpg".
                                            sQuery = sQuery.Replace("/w154/", "/original/");
                                            imPoster = NMJCommon.DownloadImage(sQuery, blReplaceHighRes);
                                            
                                        }

                                        if (imPoster != null)
                                        {
                                            // SavePoster receives the list and returns it with
                                            // this image's SQL added. Nothing is written to the
                                            // database until the list runs at the end of the
                                            // method.
                                            alQuery = SavePoster(alQuery, sFile, sFileID, imPoster, iHeight, sResolution, AudioCodec, Rating, sCodec.Trim());
                                        }
                                        
                                        if (this.InvokeRequired == false)
                                        {
                                            // The value is capped because images from user files
                                            // add steps that were not counted in the maximum, and
                                            // going past it would throw.
                                            if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum)
                                            { toolStripProgressBar1.Value += 1; }
                                            statusStrip1.Update();
                                        }
                                    }
                                }

                                // A movie scan with a poster image also goes into this step, so
                                // the thumbnail can be built from the poster when no thumbnail
                                // path was chosen.
                                if ((frmImages.sThumbPath != "" && frmImages.sThumbPath != null && !(frmImages.sThumbPath.StartsWith("No "))) || (CallType == "MOVIESCAN" && imPoster != null))
                                {
                                    if ((ShowID != "" && FillMissing != false && dtImages.Rows.Count > 0 && (dtImages.Rows[0]["THUMBNAIL"].ToString() == null || dtImages.Rows[0]["THUMBNAIL"].ToString() == "")) || !(FillMissing))
                                    {
                                        if (this.InvokeRequired == false)
                                        {
                                            toolStripStatusLabel1.Text = strings.DownloadingThumbnail + "...";
                                            Application.DoEvents();
                                        }
                                        else
                                        {
                                            if (CallType == "MOVIESCAN")
                                            { bwProgressBar.ReportProgress(33, strings.DownloadingThumbnail + "...|" + LastAddedMediaName + "|-1"); }
                                            
                                        }

                                        if (frmImages.sThumbPath != null && frmImages.sThumbPath != "")
                                        {
                                            // In automatic mode the poster image already loaded is
                                            // reused as the thumbnail source. Only the dialog
                                            // mode, or a missing poster, downloads the thumbnail
                                            // path.
                                            if (imPoster == null || ShowID == "")
                                            {
                                                // We have a path so now we need to download this
                                                imPoster = null; // make sure this is "clean"
                                                sQuery = frmImages.sThumbPath.Replace("thumb.jpg", "mid.jpg");
                                                sQuery = sQuery.Replace("/w154/", "/original/");
                                                // Besides the poster rewrites, a "w342" size segment
                                                // is also changed to "original".
                                                sQuery = sQuery.Replace("w342", "original");

                                                imPoster = NMJCommon.DownloadImage(sQuery, blReplaceHighRes);
                                                
                                            }
                                        }

                                        if (imPoster != null)
                                        {
                                            // When sThumbPath is empty, imPoster still holds the
                                            // poster image here, so the thumbnail is made from the
                                            // poster.
                                            alQuery = SaveThumbnail(alQuery, sFile, sFileID, imPoster, iHeight, sResolution, AudioCodec, Rating, sCodec);
                                        }

                                        if (this.InvokeRequired == false)
                                        {
                                            if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum)
                                            { toolStripProgressBar1.Value += 1; }
                                            statusStrip1.Update();
                                        }

                                    }
                                }

                                // Wallpapers are different, they are only for user-used images in image search
                                imPoster = null;
                                // imPoster is reset above so that a poster or thumbnail image is
                                // never saved as the wallpaper. Only automatic mode looks for a
                                // user-set wallpaper file.
                                if (ShowID != "")
                                {
                                    // Check for user-set images
                                    string GrabUserWall = GetUserImage("WALLPAPER", MediaFilePath);
                                    if (GrabUserWall != "")
                                    {
                                        imPoster = NMJCommon.ImageFromFile(GrabUserWall, false);
                                    }
                                }
                                // A user wallpaper file is enough to go on even when the dialog
                                // gave no wallpaper path.
                                if ((frmImages.sWallPath != "" && frmImages.sWallPath != null && !(frmImages.sWallPath.StartsWith("No "))) || (ShowID != "" && imPoster != null))
                                {
                                    if ((ShowID != "" && FillMissing != false && dtImages.Rows.Count > 0 && (dtImages.Rows[0]["WALLPAPER"].ToString() == null || dtImages.Rows[0]["WALLPAPER"].ToString() == "")) || !(FillMissing))
                                    {
                                        if (this.InvokeRequired == false)
                                        {
                                            toolStripStatusLabel1.Text = strings.DownloadingWallpaper + "...";
                                            Application.DoEvents();
                                            statusStrip1.Update();
                                        }
                                        else
                                        {
                                            if (CallType == "MOVIESCAN")
                                            { bwProgressBar.ReportProgress(66, strings.DownloadingWallpaper + "...|" + LastAddedMediaName + "|-1"); }
                                            
                                        }

                                        // The download runs only when no user wallpaper was found.
                                        // The "w780" and "w300" size segments are both changed to
                                        // "original".
                                        if (((frmImages.sWallPath != null) && (frmImages.sWallPath != "")) && imPoster == null)
                                        {
                                            // We have a path so now we need to download this
                                            sQuery = frmImages.sWallPath.Replace("w780", "original");
                                            sQuery = sQuery.Replace("w300", "original");
                                            imPoster = NMJCommon.DownloadImage(sQuery, blReplaceHighRes);
                                            
                                        }
                                        if (imPoster != null)
                                        {
                                            // Unlike the poster and thumbnail, the wallpaper save
                                            // gets no height, resolution, codec or rating values.
                                            alQuery = SaveWallpaper(alQuery, sFile, sFileID, imPoster);
                                        }
                                        
                                        if (this.InvokeRequired == false)
                                        {
                                            if (toolStripProgressBar1.Value < toolStripProgressBar1.Maximum)
                                            { toolStripProgressBar1.Value += 1; }
                                            statusStrip1.Update();
                                        }
                                        else
                                        {
                                            if (CallType == "MOVIESCAN")
                                            { bwProgressBar.ReportProgress(100, strings.DownloadComplete + "|" + strings.Completed + ": " + LastAddedMediaName + "|-1"); }
                                        }
                                        Application.DoEvents();
                                    }

                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // This message box shows even in batch mode. Execution then carries
                            // on, so any SQL already collected before the error is still written
                            // below.
                            MessageBox.Show(ex.Message, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // Write SQL Query to DB
                        if (alQuery.Count > 0)
                        {
                            // All collected statements run together in one call, after the poster,
                            // thumbnail and wallpaper steps.
                            NMJCommon.ExecuteSQL(alQuery, tbDBPath.Text);
                        }

                        // The dialog is closed and disposed whether or not it was shown, because
                        // it is created for every pass through the TV and movie branch.
                        frmImages.Close();
                        frmImages.Dispose();

                        if (this.InvokeRequired == false)
                        {
                            toolStripProgressBar1.Value = 0;
                            toolStripStatusLabel1.Text = strings.ImageUpdateComplete;
                        }
                        else
                        {
                            if (CallType == "MOVIESCAN")
                            { bwProgressBar.ReportProgress(100, strings.DownloadComplete + "|" + strings.Completed + ": " + LastAddedMediaName + "|-1"); }
                        }
                        Application.DoEvents();
                    }
                }
            }
            catch (Exception ex)
            {
                // In batch mode errors from the outer block are swallowed so that a long run does
                // not stop at a message box.
                if (!BatchMode)
                {
                    MessageBox.Show(strings.Error + ": " + ex.Message);
                }
            }
            // Status-bar controls and the wait cursor are only touched on the UI thread. A
            // background scan has already reported completion through the worker.
            if (this.InvokeRequired == false)
            {
                Application.UseWaitCursor = false;
                toolStripStatusLabel1.Text = strings.Ready + "...";
                Application.DoEvents();
            }
        }

        #endregion

        #region Genres and Keywords stuff

        /// <summary>
        /// Fills the rich text boxes for the current tab from the selected tree node. Cast and
        /// keywords are queried fresh for the node, while genres are filtered from dtGenreList,
        /// which ReloadGenres must have loaded beforehand.
        /// </summary>
        private void PopulateCastGenresKeywords()
        {

            // Is this a Song or a Show
            DataRow[] drResults = null;
            DataRow[] drKResults = null;
            DataRow[] drGenreResults = null;

            string sResult = "";
            string sKResult = "";
            string sGenre = "";
            string sWhere = "";

            if (treeView1.SelectedNode != null && tabControl1.SelectedIndex != 2)
            {
                // Level-1 nodes on the movie tab are skipped, so their boxes keep the text from
                // the last movie shown.
                if (!(treeView1.SelectedNode.Level == 1 && tabControl1.SelectedIndex == 0))
                {
                    // Clear the textboxes first
                    if (tabControl1.SelectedIndex == 0)
                    {
                        rtbMovieCast.Text = "";
                        rtbMovieKeywords.Text = "";
                        rtbMovieGenre.Text = "";
                    }
                    else
                    {
                        rtbTVEpisodeCast.Text = "";
                        rtbTVShowCast.Text = "";
                        rtbTVEpisodeKeywords.Text = "";
                        rtbTVShowKeywords.Text = "";
                        rtbTVEpisodeGenres.Text = "";
                        rtbTVShowGenres.Text = "";


                    }

                    // The node Name holds the show ID that the SHOWS_PERSONS, SHOWS_KEYWORDS and
                    // SHOWS_GENRES rows are keyed by.
                    sWhere = treeView1.SelectedNode.Name;
                    if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 1) { sWhere = treeView1.SelectedNode.Parent.Name; }

                    string sSQLPers = "SELECT SHOWS_PERSONS.ID, SHOWS_PERSONS.SHOWS_ID, SHOWS_PERSONS.PERSON_TYPE, VIDEO_PERSONS.NAME from SHOWS_PERSONS, ";
                    sSQLPers = sSQLPers + "VIDEO_PERSONS WHERE SHOWS_PERSONS.SHOWS_ID='" + EscapeSqlText(sWhere) + "' AND SHOWS_PERSONS.PERSONS_ID = VIDEO_PERSONS.ID ";
                    // The joined cast rows are kept in dtCastList. Their column order is the
                    // SELECT order: ID, SHOWS_ID, PERSON_TYPE, NAME.
                    dtCastList = NMJCommon.GetTable(sSQLPers, tbDBPath.Text);

                    //Population cast
                    drResults = dtCastList.Select("SHOWS_ID='" + EscapeSqlText(sWhere) + "'", "PERSON_TYPE DESC");
                    // The filtered rows come out sorted by PERSON_TYPE text in descending order,
                    // which sets the order of names in the box. No match leaves the box empty.
                    if (drResults.Length > 0)
                    {
                        foreach (DataRow dr in drResults)
                        {
                            // Column 3 is the person's NAME. MakeUnsafe converts the stored text
                            // before it is shown.
                            sResult = NMJCommon.MakeUnsafe(dr[3].ToString());

                            switch (tabControl1.SelectedIndex)
                            {
                                case 0:
                                    // Directors are shown in blue and everyone else in black.
                                    if (dr[2].ToString() == "DIRECTOR")
                                    { rtbMovieCast.SelectionColor = Color.Blue; }
                                    else
                                    { rtbMovieCast.SelectionColor = Color.Black; }
                                    // Assigning SelectedText inserts at the caret in the current
                                    // SelectionColor. After an insert the selection is empty, so
                                    // each name lands after the previous one with its own colour.
                                    rtbMovieCast.SelectedText = rtbMovieCast.SelectedText + sResult + Environment.NewLine;
                                    break;
                                case 1:
                                    // On the TV tab a level-2 node is an episode and goes to the
                                    // episode boxes. Series and season nodes go to the show boxes.
                                    if (treeView1.SelectedNode.Level == 2)
                                    {
                                        if (dr[2].ToString() == "DIRECTOR")
                                        { rtbTVEpisodeCast.SelectionColor = Color.Blue; }
                                        else
                                        { rtbTVEpisodeCast.SelectionColor = Color.Black; }
                                        rtbTVEpisodeCast.SelectedText = rtbTVEpisodeCast.SelectedText + sResult + Environment.NewLine;
                                    }
                                    else
                                    {
                                        if (dr[2].ToString() == "DIRECTOR")
                                        { rtbTVShowCast.SelectionColor = Color.Blue; }
                                        else
                                        { rtbTVShowCast.SelectionColor = Color.Black; }
                                        rtbTVShowCast.SelectedText = rtbTVShowCast.SelectedText + sResult + Environment.NewLine;
                                    }
                                    break;
                            }
                        }
                    }

                    // Get Show/Episode Keywords
                    string sSQLKeys = "SELECT SHOWS_KEYWORDS.*, KEYWORDS.* from SHOWS_KEYWORDS, KEYWORDS ";
                    // Both tables are selected with "*", so the keyword text is found by position
                    // in the combined row, not by name.
                    sSQLKeys = sSQLKeys + "WHERE SHOWS_KEYWORDS.SHOWS_ID='" + EscapeSqlText(sWhere) + "' AND SHOWS_KEYWORDS.KEYWORDS_ID=KEYWORDS.ID";
                    dtKeywordsList = NMJCommon.GetTable(sSQLKeys, tbDBPath.Text);

                    drKResults = dtKeywordsList.Select("SHOWS_ID='" + EscapeSqlText(sWhere) + "'");
                    if (drKResults.Length > 0)
                    {
                        foreach (DataRow dr in drKResults)
                        {
                            // Column 9 of the combined SHOWS_KEYWORDS and KEYWORDS row is the text
                            // shown.
                            sKResult = NMJCommon.MakeUnsafe(dr[9].ToString());

                            switch (tabControl1.SelectedIndex)
                            {
                                case 0:
                                    // MOVIES
                                    rtbMovieKeywords.SelectionColor = Color.Black;
                                    rtbMovieKeywords.SelectedText = rtbMovieKeywords.SelectedText + sKResult + Environment.NewLine;
                                    break;
                                case 1:
                                    // TV
                                    if (treeView1.SelectedNode.Level == 2)
                                    {
                                        rtbTVEpisodeKeywords.SelectionColor = Color.Black;
                                        rtbTVEpisodeKeywords.SelectedText = rtbTVEpisodeKeywords.SelectedText + sKResult + Environment.NewLine;
                                    }
                                    else
                                    {
                                        rtbTVShowKeywords.SelectionColor = Color.Black;
                                        rtbTVShowKeywords.SelectedText = rtbTVShowKeywords.SelectedText + sKResult + Environment.NewLine;
                                    }

                                    break;
                            }
                        }
                    }

                    // GET GENRE STUFF
                    drGenreResults = dtGenreList.Select("SHOWS_ID='" + EscapeSqlText(sWhere) + "'");
                    // dtGenreList holds the genres of every show, so this filter picks out the
                    // current one. If ReloadGenres has not run, dtGenreList is null here.
                    if (drGenreResults.Length > 0)
                    {
                        foreach (DataRow dr in drGenreResults)
                        {
                            // Column 9 of the combined SHOWS_GENRES and VIDEO_GENRES row is the
                            // genre text shown.
                            sGenre = NMJCommon.MakeUnsafe(dr[9].ToString());
                            switch (tabControl1.SelectedIndex)
                            {
                                case 0:
                                    rtbMovieGenre.SelectionColor = Color.Black;
                                    rtbMovieGenre.SelectedText = rtbMovieGenre.SelectedText + sGenre + Environment.NewLine;
                                    break;
                                case 1:
                                    // TV
                                    if (treeView1.SelectedNode.Level == 2)
                                    {
                                        rtbTVEpisodeGenres.SelectionColor = Color.Black;
                                        rtbTVEpisodeGenres.SelectedText = rtbTVEpisodeGenres.SelectedText + sGenre + Environment.NewLine;
                                    }
                                    else
                                    {
                                        rtbTVShowGenres.SelectionColor = Color.Black;
                                        rtbTVShowGenres.SelectedText = rtbTVShowGenres.SelectedText + sGenre + Environment.NewLine;
                                    }

                                    break;
                            }
                        }
                    }
                }
            }

            // MUSIC TAB
            if (treeView1.SelectedNode != null && tabControl1.SelectedIndex == 2)
            {
                // On the music tab, level-0 nodes are albums and level-1 nodes are tracks. The
                // album ID is either the node Name or its parent's Name.
                sWhere = treeView1.SelectedNode.Name;

                rtbTrackGenre.Clear();
                if (treeView1.SelectedNode.Level == 1)
                {
                    // For a track, sWhere moves to the parent album, while the track genre query
                    // below still uses the track's own node Name.
                    sWhere = treeView1.SelectedNode.Parent.Name;

                    // Track genres are filled only when a track is selected. Otherwise the track
                    // box stays cleared.
                    DataTable dtSong = NMJCommon.GetTable("SELECT SONG_GENRES_SONGS.*, SONG_GENRES.* FROM SONG_GENRES_SONGS INNER JOIN SONG_GENRES ON SONG_GENRES_SONGS.GENRES_ID=SONG_GENRES.ID WHERE SONG_GENRES_SONGS.SONGS_ID='" + EscapeSqlText(treeView1.SelectedNode.Name) + "'", tbDBPath.Text);
                    if (dtSong.Rows.Count > 0)
                    {
                        foreach (DataRow dr in dtSong.Rows)
                        { rtbTrackGenre.SelectedText = rtbTrackGenre.SelectedText + NMJCommon.MakeUnsafe(dr["NAME"].ToString()) + Environment.NewLine; }
                    }
                }

                rtbAlbumGenre.Clear();
                // Album genres are always shown for the album that owns the selection.
                DataTable dtSongAl = NMJCommon.GetTable("SELECT SONG_GENRES_SONG_ALBUMS.*, SONG_GENRES.* FROM SONG_GENRES_SONG_ALBUMS INNER JOIN SONG_GENRES ON SONG_GENRES_SONG_ALBUMS.GENRES_ID=SONG_GENRES.ID WHERE SONG_GENRES_SONG_ALBUMS.ALBUMS_ID='" + EscapeSqlText(sWhere) + "'", tbDBPath.Text);
                if (dtSongAl.Rows.Count > 0)
                {
                    foreach (DataRow dr in dtSongAl.Rows)
                    { rtbAlbumGenre.SelectedText = rtbAlbumGenre.SelectedText + NMJCommon.MakeUnsafe(dr["NAME"].ToString()) + Environment.NewLine; }
                }
            }
        }

        /// <summary>
        /// Resolves the show ID from the selection (the parent movie for a level-1 movie node) and
        /// edits its cast in a modal dialog.
        /// </summary>
        private void EditCast()
        {

            if (treeView1.SelectedNode != null)
            {
                string sWhere = "";
                sWhere = treeView1.SelectedNode.Name;
                if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 1) { sWhere = treeView1.SelectedNode.Parent.Name; }

                frmEditCast frmCast = new frmEditCast();
                frmCast.sShowID = sWhere;
                frmCast.sDBPath = tbDBPath.Text;
                frmCast.StartPosition = FormStartPosition.CenterParent;
                frmCast.ShowDialog();

                // The tables are reloaded before repopulating, because PopulateCastGenresKeywords
                // reads dtGenreList and the old data would show otherwise.
                if (frmCast.blUpdated == true)
                {
                    LoadCastGenresKeywords(tabControl1.SelectedIndex);
                    PopulateCastGenresKeywords();
                }
            }
        }

        /// <summary>
        /// Opens the genre or keyword editor for the selection, with EditType passed on as the
        /// dialog's window type. After a change it reloads the lists and restores the tree
        /// position.
        /// </summary>
        private void EditGenreKeywords(string EditType)
        {
            if (treeView1.SelectedNode != null && tabControl1.SelectedIndex >= 0 && tabControl1.SelectedIndex <= 2)
            {

                // The node name, level and expanded state are captured before the dialog, so that
                // ExpandNode can find and restore the node after the reload.
                string expNode = treeView1.SelectedNode.Name;
                int goBackTo = treeView1.SelectedNode.Level;
                bool isExpanded = treeView1.SelectedNode.IsExpanded;

                int EntryType = 0;
                string sWhere = "";

                // EntryType codes: 1 for any movie node, 2 for a TV series, 5 for a season and 3
                // for an episode. Music selections leave it at 0.
                if (tabControl1.SelectedIndex == 0)
                { EntryType = 1; } // Movies
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 0)
                { EntryType = 2; } // TV Show Level
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 1)
                { EntryType = 5; } // TV Season Level
                if (tabControl1.SelectedIndex == 1 && treeView1.SelectedNode.Level == 2)
                { EntryType = 3; } // TV Episode

                sWhere = treeView1.SelectedNode.Name;
                if (tabControl1.SelectedIndex == 0 && treeView1.SelectedNode.Level == 1) { sWhere = treeView1.SelectedNode.Parent.Name; }

                frmEditGenreKeywords frmEdit = new frmEditGenreKeywords();

                // Music albums (level 0) and tracks use separate sections. Every other tab edits
                // video genres.
                if (tabControl1.SelectedIndex == 2)
                {
                    if (treeView1.SelectedNode.Level == 0)
                    { frmEdit.Section = "musicAlbum"; }
                    else
                    { frmEdit.Section = "musicTrack"; }
                }
                else
                {
                    frmEdit.Section = "video";
                }

                frmEdit.sShowID = sWhere;
                frmEdit.WindowType = EditType;
                frmEdit.sDBPath = tbDBPath.Text;
                frmEdit.EntryType = EntryType;
                frmEdit.StartPosition = FormStartPosition.CenterParent;
                frmEdit.ShowDialog();

                // Only a confirmed change triggers the reload, the repopulation and the tree
                // restore, in that order.
                if (frmEdit.blUpdated == true)
                {
                    LoadCastGenresKeywords(tabControl1.SelectedIndex);
                    PopulateCastGenresKeywords();
                    ExpandNode(expNode, goBackTo, isExpanded);
                }
            }
        }


        #endregion

        #region Misc. genre / keywords stuff

        /// <summary>
        /// The toolbar button and double-clicks on any of the three cast boxes all open the same
        /// cast editor for the current selection.
        /// </summary>
        private void tsbEditCast_Click(object sender, EventArgs e)
        {
            EditCast();
        }

        private void rtbMovieCast_DoubleClick(object sender, EventArgs e)
        {
            EditCast();
        }

        private void rtbTVEpisodeCast_DoubleClick(object sender, EventArgs e)
        {
            EditCast();
        }

        private void rtbTVShowCast_DoubleClick(object sender, EventArgs e)
        {
            EditCast();
        }

        /// <summary>
        /// The cast and keyword tables are only cleared here. PopulateCastGenresKeywords queries
        /// them again, while genres are reloaded right away.
        /// </summary>
        private void LoadCastGenresKeywords(int iTabIndex)
        {
            // iTabIndex = current tab (0 = movies, 1 = tv, 2 = music)
            // Reset the main dataset to stop them being populated more than once
            dtCastList = null;
            dtKeywordsList = null;
            ReloadGenres(iTabIndex);
        }

        /// <summary>
        /// Loads every genre link for the tab into dtGenreList and rebuilds the genre filter combo
        /// from the distinct names.
        /// </summary>
        private void ReloadGenres(int iTabIndex)
        {
            string sSQLGenres = "";

            dtGenreList = null;
            // Get Info
            if (iTabIndex == 2)
            {
                // Music reads the SONG_GENRES table directly, sorted by name.
                sSQLGenres = "SELECT SONG_GENRES.* from SONG_GENRES ";
                sSQLGenres = sSQLGenres + "ORDER BY SONG_GENRES.NAME";
            }
            else
            {
                // Video genres are joined to their show links and ordered by show, then name, so
                // one show's genres come out alphabetically.
                sSQLGenres = "SELECT SHOWS_GENRES.*, VIDEO_GENRES.* from SHOWS_GENRES ";
                sSQLGenres = sSQLGenres + "INNER JOIN VIDEO_GENRES ON SHOWS_GENRES.GENRES_ID = VIDEO_GENRES.ID ";
                sSQLGenres = sSQLGenres + "ORDER BY SHOWS_GENRES.SHOWS_ID, VIDEO_GENRES.NAME";
            }
            
            dtGenreList = NMJCommon.GetTable(sSQLGenres, tbDBPath.Text);

            // The combo is only rebuilt on the UI thread and when genres exist. An empty result
            // leaves the previous filter entries in place.
            if (dtGenreList.Rows.Count > 0 && this.InvokeRequired == false)
            {
                DataTable dtFilteredGenres = null;
                // ToTable with distinct set to true keeps one row per NAME, so rows "Drama",
                // "Action", "Drama" give "Action" and "Drama" after the ascending sort.
                dtFilteredGenres = dtGenreList.DefaultView.ToTable(true, "NAME");
                DataRow[] drGenres = dtFilteredGenres.Select("", "NAME ASC");

                // Populate Genre Filter
                cboGenreFilter.Items.Clear();
                // "All" is always the first entry and is selected, so every rebuild resets the
                // filter to no genre restriction.
                cboGenreFilter.Items.Add("All");
                foreach (DataRow dr in drGenres)
                {
                    cboGenreFilter.Items.Add(NMJCommon.MakeUnsafe(dr["NAME"].ToString()));
                }
                cboGenreFilter.SelectedIndex = 0;
            }

        }

        #endregion
    }
}
