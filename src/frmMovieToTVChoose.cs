/*
 * Lets the user choose a TV series and one of its seasons from the database at sDBPath, and type
 * an episode number. Load fills the series list; picking a series loads its seasons, and picking a
 * season prefills the season number. Each combo's item index matches a row index in dtSeries or
 * dtSeasons. The public result fields are written only when OK passes its check, so sDBPath must
 * be set before the form is shown.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Picks the series, season and episode number that a movie becomes. All values stay empty
    /// when the user cancels.
    /// </summary>
    public partial class frmMovieToTVChoose : Form
    {
        public string sDBPath = "";
        public string sTVSeriesID = "";
        public string sSeasonID = "";
        public string sSeasonNo = "";
        public string sEpisodeNo = "";

        /// <summary>
        /// Rows are kept in the same order as the cboSeries items, so SelectedIndex picks the
        /// matching row.
        /// </summary>
        private DataTable dtSeries;
        /// <summary>
        /// Rows match the cboSeason items by index in the same way; this table is replaced on every
        /// series change.
        /// </summary>
        private DataTable dtSeasons;

        public frmMovieToTVChoose()
        {
            InitializeComponent();
        }

        private void frmMovieToTVChoose_Load(object sender, EventArgs e)
        {
            lbInfo.Text = strings.MoveToTVInstructions;
            dtSeries = NMJCommon.GetTable("SELECT ID, TITLE FROM SHOWS WHERE TITLE_TYPE='2' ORDER BY TITLE", sDBPath);
            cboSeries.Items.Clear();
            foreach (DataRow dr in dtSeries.Rows)
                cboSeries.Items.Add(NMJCommon.MakeUnsafe(dr["TITLE"].ToString()));
        }

        private void cboSeries_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clearing the items also resets the season selection to -1, so OK cannot pair the new
            // series with a row from the old season table.
            cboSeason.Items.Clear();
            tbSeasonNo.Text = "";
            if (cboSeries.SelectedIndex < 0)
                return;
            // The seasons of a series are the ones its episodes point at.
            dtSeasons = NMJCommon.GetTable("SELECT DISTINCT EPISODES.SEASON_ID, EPISODES.SEASON, SHOWS.TITLE FROM EPISODES " +
                "INNER JOIN SHOWS ON SHOWS.ID = EPISODES.SEASON_ID WHERE EPISODES.SERIES_ID=@id ORDER BY CAST(EPISODES.SEASON AS INTEGER)",
                sDBPath, new SQLiteParameter("@id", dtSeries.Rows[cboSeries.SelectedIndex]["ID"].ToString()));
            foreach (DataRow dr in dtSeasons.Rows)
                cboSeason.Items.Add(NMJCommon.MakeUnsafe(dr["TITLE"].ToString()));
        }

        private void cboSeason_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cboSeason.SelectedIndex >= 0)
                tbSeasonNo.Text = dtSeasons.Rows[cboSeason.SelectedIndex]["SEASON"].ToString();
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // The season number box itself is not checked here.
            if (cboSeries.SelectedIndex < 0 || cboSeason.SelectedIndex < 0 || tbEpisodeNo.Text.Trim() == "")
            {
                MessageBox.Show(strings.SeasonEpIncomplete, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            sTVSeriesID = dtSeries.Rows[cboSeries.SelectedIndex]["ID"].ToString();
            sSeasonID = dtSeasons.Rows[cboSeason.SelectedIndex]["SEASON_ID"].ToString();
            sSeasonNo = tbSeasonNo.Text.Trim();
            sEpisodeNo = tbEpisodeNo.Text.Trim();
            Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
