/*
 * Tests dialogs that are created but never shown. Handlers, Load included, are invoked by
 * reflection through Click, and controls are read through Find. Each test works on its own
 * database from TestDb.Create or restores the parameter it changes in a finally block.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static NMJToolbox2.Tests.TestDb;

namespace NMJToolbox2.Tests
{
    /// <summary>The jobs of the dialogs that run without the main window, driven through their handlers.</summary>
    public class Dialogs9Tests
    {
        private static void Click(Form f, string Handler)
        {
            // Finds only non-public handlers, unlike DialogTests.Call, which also looks at public
            // ones.
            f.GetType().GetMethod(Handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(f, new object[] { f, EventArgs.Empty });
        }

        private static T Find<T>(Form f, string Name) where T : Control
        {
            return (T)f.Controls.Find(Name, true)[0];
        }

        [Fact]
        public void SqlQueryRunsStatementsAndShowsRows()
        {
            string db = TestDb.Create("dlg9sql");
            using (frmSQLQuery f = new frmSQLQuery { DBPath = db })
            {
                Find<TextBox>(f, "tbSQL").Text = "INSERT INTO VIDEO_GENRES (NAME) VALUES ('Noir')";
                // The INSERT runs first, so the SELECT after it returns exactly the row it added.
                Click(f, "btRun_Click");
                Find<TextBox>(f, "tbSQL").Text = "SELECT NAME FROM VIDEO_GENRES";
                Click(f, "btRun_Click");
                // Results are read from the grid's DataSource, which the run leaves as a
                // DataTable.
                DataTable dt = (DataTable)Find<DataGridView>(f, "dgvResults").DataSource;
                Assert.Single(dt.Rows);
                Assert.Equal("Noir", dt.Rows[0]["NAME"].ToString());

                // A statement the database refuses is reported, not thrown.
                Find<TextBox>(f, "tbSQL").Text = "UPDATE VIDEO_GENRES SET NOSUCH=1";
                Click(f, "btRun_Click");
                Assert.StartsWith(strings.InvalidSQL, Find<Label>(f, "lbStatus").Text);
                // So is a query, with the database's reason.
                Find<TextBox>(f, "tbSQL").Text = "SELECT * FROM NOSUCH";
                Click(f, "btRun_Click");
                Assert.StartsWith(strings.InvalidSQL, Find<Label>(f, "lbStatus").Text);
                Label status = Find<Label>(f, "lbStatus");
                Assert.Contains("no such table: NOSUCH", status.Text);
                // The label has room for all of it.
                Assert.InRange(TextRenderer.MeasureText(status.Text, status.Font, new System.Drawing.Size(status.Width, 0), TextFormatFlags.WordBreak).Height, 1, status.Height);
            }
        }

        [Fact]
        public void WatchedHistoryListsPlayedVideosLatestFirst()
        {
            string db = TestDb.Create("dlg9watched");
            // Show 2 has an empty LAST_PLAY and series 4 has none, so only the film and the
            // episode are listed. The episode's later LAST_PLAY puts it first, named after its
            // series.
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, LAST_PLAY, TITLE_TYPE) VALUES (1, 'Old Film', '2024-01-01 20:00:00', '1'), (2, 'Unseen', '', '1'), " +
                "(3, 'Pilot', '2024-03-01 21:00:00', '3'), (4, 'Some Series', '', '2');" +
                "INSERT INTO VIDEOS (ID, PLAY_COUNT) VALUES (11, 2), (12, 0), (13, 1);" +
                "INSERT INTO SHOWS_VIDEOS (SHOWS_ID, VIDEOS_ID) VALUES (1, 11), (2, 12), (3, 13);" +
                "INSERT INTO EPISODES (EPISODE_ID, SERIES_ID, SEASON_ID, SEASON, EPISODE) VALUES (3, 4, 5, '1', '1');");
            using (frmWatchedHistory f = new frmWatchedHistory { sDBPath = db })
            {
                Click(f, "frmWatchedHistory_Load");
                ListView lv = Find<ListView>(f, "lvHistory");
                Assert.Equal(2, lv.Items.Count);
                Assert.Equal("Some Series - Pilot", lv.Items[0].Text);
                Assert.Equal("Old Film", lv.Items[1].Text);
                // Sub-item 2 holds the play count from VIDEOS, 2 for the film.
                Assert.Equal("2", lv.Items[1].SubItems[2].Text);
            }
        }

        [Fact]
        public void CustomArticlesAreUsedByProcessArticle()
        {
            // Keeps the CustomArticles parameter so the finally block can restore it for other
            // tests.
            string sSaved = NMJCommon.GetParam("CustomArticles", "");
            try
            {
                using (frmCustomArticles f = new frmCustomArticles())
                {
                    Click(f, "frmCustomArticles_Load");
                    // One article per line.
                    Find<TextBox>(f, "tbArticles").Text = "Der" + Environment.NewLine + "Le";
                    Click(f, "btSave_Click");
                }
                Assert.NotEqual("Der Untergang", NMJCommon.ProcessArticle("Der Untergang"));
                Assert.StartsWith("Untergang", NMJCommon.ProcessArticle("Der Untergang"));
                // Derby Day is left alone, so Der only counts as a whole leading word.
                Assert.Equal("Derby Day", NMJCommon.ProcessArticle("Derby Day"));
            }
            finally
            {
                NMJCommon.UpdateParam("CustomArticles", sSaved);
            }
        }
    }
}
