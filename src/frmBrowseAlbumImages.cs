/*
 * Turns each track path from the caller into a Windows path, gathers the pictures embedded in each
 * track and the image files in each separate track folder, and lists them as thumbnails. Full-size
 * copies are kept in a parallel list that each item's Tag indexes into. The two buttons copy the
 * selected picture into SelectedPoster or SelectedThumb for the caller to read once the dialog
 * closes.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Shows the images found beside an album's tracks and embedded in them, and lets the user
    /// pick one as the album poster and one as its thumbnail.
    /// </summary>
    public partial class frmBrowseAlbumImages : Form
    {
        public string DBPath = "";
        public ArrayList alTrackPaths = new ArrayList();
        /// <summary>
        /// These stay null unless the user picks a picture; closing does not set a DialogResult, so
        /// the caller has to check them.
        /// </summary>
        public Bitmap SelectedPoster = null;
        public Bitmap SelectedThumb = null;

        private ArrayList alImages = new ArrayList();

        public frmBrowseAlbumImages()
        {
            InitializeComponent();
        }

        private void frmBrowseAlbumImages_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Hashtable htFolders = new Hashtable();
            foreach (string sTrack in alTrackPaths)
            {
                // Entry 3 of the converted path is used, and tracks whose conversion gives null or
                // empty are skipped.
                string sWinPath = NMJCommon.PCHToWindowsPath(sTrack, DBPath)[3];
                if (sWinPath == null || sWinPath == "")
                    continue;

                // Images embedded in the track
                ArrayList alMedia = NMJCommon.GetAudioMediaInfo(sWinPath);
                if (alMedia.Count > 10 && alMedia[10].ToString().Trim() != "")
                {
                    // Each part from SplitBase64 becomes its own entry, labelled with the track's
                    // file name.
                    foreach (object oArt in NMJCommon.SplitBase64(alMedia[10].ToString()))
                        AddImage(NMJCommon.Base64ToImage(oArt.ToString()), sWinPath.Substring(sWinPath.LastIndexOf("\\") + 1));
                }

                // Image files in the track's folder, each folder once
                string sFolder = sWinPath.Substring(0, sWinPath.LastIndexOf("\\") + 1);
                // The folder path keeps its trailing backslash, and the hashtable makes sure a
                // folder shared by several tracks is listed only once.
                if (!htFolders.ContainsKey(sFolder) && Directory.Exists(sFolder))
                {
                    htFolders[sFolder] = true;
                    foreach (string sFile in Directory.GetFiles(sFolder))
                    {
                        string sExt = Path.GetExtension(sFile).ToLower();
                        if (sExt == ".jpg" || sExt == ".jpeg" || sExt == ".png" || sExt == ".bmp" || sExt == ".gif")
                            AddImage(NMJCommon.ImageFromFile(sFile, false), Path.GetFileName(sFile));
                    }
                }
            }
            Cursor = Cursors.Default;
        }

        private void AddImage(Image img, string sName)
        {
            if (img == null)
                return;
            // Two separate copies are made: the full-size one stays in alImages, while the
            // ImageList shows its own copy at 96x96.
            alImages.Add(new Bitmap(img));
            ilImages.Images.Add(new Bitmap(img));
            // Both lists grow together, so the new image's ImageList index and its alImages index
            // are both Count - 1.
            ListViewItem lvi = new ListViewItem(sName + " (" + img.Width + "x" + img.Height + ")", ilImages.Images.Count - 1);
            // The Tag holds the alImages index, so the full-size picture can be found from the
            // selected item.
            lvi.Tag = alImages.Count - 1;
            lvImages.Items.Add(lvi);
        }

        private Bitmap ChosenImage()
        {
            if (lvImages.SelectedItems.Count == 0)
            {
                MessageBox.Show(strings.NoEntrySelected, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            // The same Bitmap object from alImages is returned, so poster and thumbnail can end up
            // as one shared instance.
            return (Bitmap)alImages[(int)lvImages.SelectedItems[0].Tag];
        }

        private void btPoster_Click(object sender, EventArgs e)
        {
            Bitmap bm = ChosenImage();
            if (bm != null)
            {
                SelectedPoster = bm;
                pbPoster.Image = bm;
            }
        }

        private void btThumb_Click(object sender, EventArgs e)
        {
            Bitmap bm = ChosenImage();
            if (bm != null)
            {
                SelectedThumb = bm;
                pbThumb.Image = bm;
            }
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
