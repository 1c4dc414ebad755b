using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Lists the posters, thumbnails and wallpapers offered online for a title and lets the user
    /// choose one of each. Movies are looked up on the movie database by sTTID; TV images come from
    /// the series' banner table (dtTVImages) for the TVType and SeasonNo given. The chosen paths are
    /// read back from sPostPath, sThumbPath and sWallPath; a path starting with "No " means none.
    /// </summary>
    public partial class frmSelectShowImages : Form
    {
        public string Language = "en-GB";
        public string TVType = "";
        public string SeasonNo = "";
        public DataTable dtTVImages = new DataTable();
        public string sTTID = "";
        public string sPostPath = "";
        public string sThumbPath = "";
        public string sWallPath = "";

        private const string TMDBImageURL = "http://image.tmdb.org/t/p/";
        private string sOrigPost, sOrigThumb, sOrigWall;

        public frmSelectShowImages()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Looks up the images of a title and takes the first of each kind as the choice, for runs
        /// that don't ask the user. Lists stay filled for the dialog.
        /// </summary>
        public void GetFirstImages(string TTID, string Lang)
        {
            sTTID = TTID;
            FillLists(Lang);
            sPostPath = lbPosters.Items.Count > 1 ? lbPosters.Items[1].ToString() : strings.NoImage;
            sThumbPath = lbThumbs.Items.Count > 1 ? lbThumbs.Items[1].ToString() : strings.NoImage;
            sWallPath = lbWalls.Items.Count > 1 ? lbWalls.Items[1].ToString() : strings.NoImage;
        }

        private void FillLists(string Lang)
        {
            lbPosters.Items.Clear();
            lbThumbs.Items.Clear();
            lbWalls.Items.Clear();
            lbPosters.Items.Add(strings.NoImage);
            lbThumbs.Items.Add(strings.NoImage);
            lbWalls.Items.Add(strings.NoImage);

            if (TVType == "")
            {
                string sID = sTTID.Replace("tmdb", "").Trim();
                if (sID == "")
                    return;
                int iTimeout = 100;
                int.TryParse(NMJCommon.GetParam("WebTimeout", "100"), out iTimeout);
                DataSet ds = NMJCommon.GetJSON("http://api.themoviedb.org/3/movie/" + sID + "/images?api_key=YOUR_TMDB_API_KEY&include_image_language=" + Lang + ",en,null", iTimeout);
                if (ds == null)
                    return;
                if (ds.Tables.Contains("posters"))
                {
                    foreach (DataRow dr in ds.Tables["posters"].Rows)
                    {
                        lbPosters.Items.Add(TMDBImageURL + "w154" + dr["file_path"].ToString());
                        lbThumbs.Items.Add(TMDBImageURL + "w154" + dr["file_path"].ToString());
                    }
                }
                if (ds.Tables.Contains("backdrops"))
                {
                    foreach (DataRow dr in ds.Tables["backdrops"].Rows)
                        lbWalls.Items.Add(TMDBImageURL + "w300" + dr["file_path"].ToString());
                }
            }
            else if (dtTVImages != null && dtTVImages.Columns.Contains("BannerType") && dtTVImages.Columns.Contains("BannerPath"))
            {
                string sBanners = NMJCommon.GetTVDBMirror() + "/banners/";
                foreach (DataRow dr in dtTVImages.Rows)
                {
                    string sType = dr["BannerType"].ToString();
                    string sSeason = dtTVImages.Columns.Contains("Season") ? dr["Season"].ToString() : "";
                    string sPath = sBanners + dr["BannerPath"].ToString();
                    // A season takes its own season images; a series or episode the series posters.
                    if ((TVType == "SEASON" && sType == "season" && sSeason == SeasonNo) || (TVType != "SEASON" && sType == "poster"))
                    {
                        lbPosters.Items.Add(sPath);
                        lbThumbs.Items.Add(sPath);
                    }
                    if (sType == "fanart")
                        lbWalls.Items.Add(sPath);
                }
            }
        }

        private void frmSelectShowImages_Shown(object sender, EventArgs e)
        {
            sOrigPost = sPostPath;
            sOrigThumb = sThumbPath;
            sOrigWall = sWallPath;
            Cursor = Cursors.WaitCursor;
            if (lbPosters.Items.Count == 0)
                FillLists(Language.Length >= 2 ? Language.Substring(0, 2) : "en");
            Cursor = Cursors.Default;
            lbPoster.Text = sPostPath;
            lbThumb.Text = sThumbPath;
            lbWall.Text = sWallPath;
        }

        private void lbPosters_SelectedIndexChanged(object sender, EventArgs e)
        {
            sPostPath = Choose(lbPosters, lbPoster);
        }

        private void lbThumbs_SelectedIndexChanged(object sender, EventArgs e)
        {
            sThumbPath = Choose(lbThumbs, lbThumb);
        }

        private void lbWalls_SelectedIndexChanged(object sender, EventArgs e)
        {
            sWallPath = Choose(lbWalls, lbWall);
        }

        // Shows the chosen image and returns its path.
        private string Choose(ListBox lb, Label lbPath)
        {
            string sPath = lb.SelectedItem == null ? strings.NoImage : lb.SelectedItem.ToString();
            lbPath.Text = sPath;
            pbPreview.Image = null;
            if (sPath.StartsWith("http"))
            {
                Cursor = Cursors.WaitCursor;
                pbPreview.Image = NMJCommon.DownloadImage(sPath, false);
                Cursor = Cursors.Default;
            }
            return sPath;
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            Close();
        }

        // Cancelling keeps the paths the caller passed in.
        private void btCancel_Click(object sender, EventArgs e)
        {
            sPostPath = sOrigPost;
            sThumbPath = sOrigThumb;
            sWallPath = sOrigWall;
            Close();
        }
    }
}
