using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Asks for the season and episode number of a file whose name doesn't give them. The caller
    /// passes what it knows and reads both numbers back.
    /// </summary>
    public partial class frmEpisodeNumber : Form
    {
        public CultureInfo Culture = null;
        public string sFileName = "";
        public string sSeasonNumber = "";
        public string sEpisodeNumber = "";
        public string sTitleType = "";

        public frmEpisodeNumber()
        {
            InitializeComponent();
        }

        private void frmEpisodeNumber_Load(object sender, EventArgs e)
        {
            // The dialog may be opened from a worker thread, so it takes the UI language it is given.
            if (Culture != null)
            {
                ComponentResourceManager resources = new ComponentResourceManager(typeof(frmEpisodeNumber));
                resources.ApplyResources(this, "$this", Culture);
            }
            lbFile.Text = sFileName.TrimStart('\\');
            if (sTitleType != "")
                lbTitleType.Text = sTitleType;
            tbSeason.Text = sSeasonNumber;
            tbEpisode.Text = sEpisodeNumber;
        }

        /// <summary>Shows the window modally; called from background work, it comes up on the main window's thread.</summary>
        public new DialogResult ShowDialog()
        {
            return NMJCommon.OnMainThread(base.ShowDialog);
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            sSeasonNumber = tbSeason.Text.Trim();
            sEpisodeNumber = tbEpisode.Text.Trim();
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
