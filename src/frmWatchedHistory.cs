/*
 * When the form loads, fills the list with every show row whose linked video has a play count
 * above zero, read from the database at sDBPath. That field has to be set before the form loads.
 * Each item shows the title, the last-play value and the count.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>Lists the videos that have been watched, the most recently played first.</summary>
    public partial class frmWatchedHistory : Form
    {
        public string sDBPath = "";

        public frmWatchedHistory()
        {
            InitializeComponent();
        }

        private void frmWatchedHistory_Load(object sender, EventArgs e)
        {
            PopulateHistory();
        }

        private void PopulateHistory()
        {
            lvHistory.Items.Clear();
            // With no database path, no query runs and the list stays empty.
            if (sDBPath == "")
                return;

            // An episode is listed with its series' title in front of its own.
            DataTable dt = NMJCommon.GetTable("SELECT SHOWS.*, VIDEOS.PLAY_COUNT AS WATCHED_COUNT, SERIES.TITLE AS SERIES_TITLE FROM SHOWS " +
                "INNER JOIN SHOWS_VIDEOS ON SHOWS.ID = SHOWS_VIDEOS.SHOWS_ID " +
                "INNER JOIN VIDEOS ON SHOWS_VIDEOS.VIDEOS_ID = VIDEOS.ID " +
                "LEFT JOIN EPISODES ON EPISODES.EPISODE_ID = SHOWS.ID " +
                "LEFT JOIN SHOWS AS SERIES ON SERIES.ID = EPISODES.SERIES_ID " +
                "WHERE VIDEOS.PLAY_COUNT > 0", sDBPath);
            if (dt.Rows.Count == 0)
                return;

            DataView dv = new DataView(dt);
            dv.Sort = dt.Columns[Fields.ShowLastPlay].ColumnName + " DESC";
            // The inner joins give one row per watched video, so a show linked to two watched
            // videos is listed twice, each time with that video's count.
            foreach (DataRowView drv in dv)
            {
                string sTitle = NMJCommon.MakeUnsafe(drv[Fields.ShowTitle].ToString());
                // A show that is not an episode has no SERIES row from the left join, so
                // SERIES_TITLE is DBNull and its ToString is "". Series "A" with episode "B" gives
                // "A - B".
                if (drv["SERIES_TITLE"].ToString() != "")
                    sTitle = NMJCommon.MakeUnsafe(drv["SERIES_TITLE"].ToString()) + " - " + sTitle;
                ListViewItem lvi = new ListViewItem(sTitle);
                // The show id is kept in Name and is not shown in any column.
                lvi.Name = drv[Fields.ShowID].ToString();
                lvi.SubItems.Add(drv[Fields.ShowLastPlay].ToString());
                lvi.SubItems.Add(drv["WATCHED_COUNT"].ToString());
                lvHistory.Items.Add(lvi);
            }
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
