/*
 * Applies overlay images to the poster and thumbnail of each distinct title in the caller-supplied
 * dtShows table, after the caller sets the public fields. btApply_Click first collects unique
 * title IDs through AddTitle. For each ID it then reads poster, thumbnail and rating from the
 * database and hands the image paths to Overlay. Overlay merges each image and writes it back in
 * place, with positions read by ParamInt.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Adds the resolution and/or rating overlay to the poster and thumbnail of every title listed
    /// in one section (movies, or TV series and seasons), as the single-title menu items do.
    /// </summary>
    public partial class frmMassOverlays : Form
    {
        /// <summary>
        /// Only the exact value "TV" switches to series and season IDs; any other value uses
        /// ShowID.
        /// </summary>
        public string TVMOVIESection = "MOVIE";
        public string sDBPath = "";
        public string NMJFolder = "";
        public string NMJFolderPath = "";
        public DataTable dtShows;

        public frmMassOverlays()
        {
            InitializeComponent();
        }

        private void btApply_Click(object sender, EventArgs e)
        {
            // With no table or both boxes unchecked, nothing runs and the progress bar and status
            // stay as they were.
            if (dtShows == null || (!cbResolution.Checked && !cbRating.Checked))
                return;

            // Each titled image set once: the show of a movie row, the series and season of an
            // episode row, with the width and path of the first video met for it.
            Hashtable htDone = new Hashtable();
            // Keeps IDs in first-seen order, since Hashtable enumeration does not follow insertion
            // order.
            ArrayList alTitles = new ArrayList();
            foreach (DataRow dr in dtShows.Rows)
            {
                if (TVMOVIESection == "TV")
                {
                    // An episode row yields both its series and its season ID, so a season shared
                    // by ten episode rows is processed once, with the first episode's width and
                    // path.
                    AddTitle(htDone, alTitles, dr[Fields.EpisodesSeriesID].ToString(), dr);
                    AddTitle(htDone, alTitles, dr[Fields.EpisodesSeasonID].ToString(), dr);
                }
                else
                    AddTitle(htDone, alTitles, dr[Fields.ShowID].ToString(), dr);
            }

            string sOverlays = Application.StartupPath + "\\Overlays\\";
            int iResPos = ParamInt("OverlayPosition");
            int iRatingPos = ParamInt("OverlayRatingPos");
            // Maximum equals the distinct title count, so one increment per title ends exactly at
            // Maximum.
            pbProgress.Maximum = alTitles.Count;
            pbProgress.Value = 0;
            Cursor = Cursors.WaitCursor;
            foreach (string sShowID in alTitles)
            {
                DataRow dr = (DataRow)htDone[sShowID];
                DataTable dt = NMJCommon.GetTable("SELECT VIDEO_POSTERS.POSTER, VIDEO_POSTERS.THUMBNAIL, SHOWS.RATING FROM VIDEO_POSTERS " +
                    "INNER JOIN SHOWS ON SHOWS.ID = VIDEO_POSTERS.ID WHERE VIDEO_POSTERS.ID=@id", sDBPath, new SQLiteParameter("@id", sShowID));
                // A title with no poster row joined to SHOWS is skipped but still advances the
                // progress bar.
                if (dt.Rows.Count > 0)
                {
                    string sPoster = NMJCommon.GetImageWindowsPath(dt.Rows[0]["POSTER"].ToString(), NMJFolder, NMJFolderPath, sDBPath);
                    string sThumb = NMJCommon.GetImageWindowsPath(dt.Rows[0]["THUMBNAIL"].ToString(), NMJFolder, NMJFolderPath, sDBPath);
                    if (cbResolution.Checked)
                    {
                        int iWidth = 0;
                        // Width stays 0 when the column is empty or not numeric.
                        int.TryParse(dr[Fields.VidPropWidth].ToString(), out iWidth);
                        string sRes = NMJCommon.GetResolutionOverlayName(NMJCommon.GetContainerType(dr[Fields.VideoPath].ToString(), sDBPath), iWidth);
                        Overlay(sPoster, sOverlays + sRes, iResPos);
                        // The thumbnail overlay inserts _thumb before .png, so a name x.png
                        // becomes x_thumb.png.
                        Overlay(sThumb, sOverlays + sRes.Replace(".png", "_thumb.png"), iResPos);
                    }
                    double dRating;
                    if (cbRating.Checked && double.TryParse(dt.Rows[0]["RATING"].ToString(), out dRating))
                    {
                        // Convert.ToInt16 rounds to the nearest integer, ties to even, before
                        // scaling: 7.6 gives rating_80, 6.5 gives rating_60.
                        string sRating = "rating_" + (Convert.ToInt16(dRating) * 10).ToString();
                        Overlay(sPoster, sOverlays + sRating + ".png", iRatingPos);
                        Overlay(sThumb, sOverlays + sRating + "_thumb.png", iRatingPos);
                    }
                }
                pbProgress.Value += 1;
                // Lets the progress bar repaint while the loop holds the UI thread.
                Application.DoEvents();
            }
            Cursor = Cursors.Default;
            lbStatus.Text = strings.ProcessComplete;
        }

        private static void AddTitle(Hashtable htDone, ArrayList alTitles, string ShowID, DataRow dr)
        {
            // Empty IDs are dropped, and a repeated ID keeps the row first stored for it.
            if (ShowID != "" && !htDone.ContainsKey(ShowID))
            {
                htDone[ShowID] = dr;
                alTitles.Add(ShowID);
            }
        }

        private static int ParamInt(string Name)
        {
            int i = 0;
            // TryParse leaves 0 when the parameter is absent or not an integer.
            int.TryParse(NMJCommon.GetParam(Name, ""), out i);
            return i;
        }

        // Merges the overlay into the image at its own size and saves it over the image.
        private static void Overlay(string ImagePath, string OverlayPath, int Pos)
        {
            // A missing overlay file for a given resolution or rating leaves the image unchanged.
            if (ImagePath == null || ImagePath.Trim() == "" || !File.Exists(ImagePath) || !File.Exists(OverlayPath))
                return;
            Image imgImage = NMJCommon.ImageFromFile(ImagePath, true);
            Image imgMask = NMJCommon.ImageFromFile(OverlayPath, true);
            if (imgImage != null && imgMask != null)
            {
                Bitmap newImage = NMJCommon.MergeTwoImages(imgImage, imgMask, 0, Pos, imgImage.Size);
                // The result overwrites the source path, so a later run merges onto the already
                // overlaid image.
                if (newImage != null)
                    NMJCommon.saveJpeg(ImagePath, newImage, 100);
            }
        }

        /// <summary>
        /// Also reached by Escape, because btClose is the form's CancelButton.
        /// </summary>
        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
