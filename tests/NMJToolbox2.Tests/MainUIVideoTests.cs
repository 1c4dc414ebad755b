/*
 * Drives the program's main window through its own event handlers and then reads the SQLite tables
 * directly, so each test checks what an edit left in the database rather than what the screen
 * shows. Select picks a tab and a tree node as a click would, Set fills a box according to its
 * kind, and Save and Editor answer or work the modal windows that a step opens. Query and Scalar
 * read the results. Each test opens its own named sample database, works the window, and checks
 * stored values either while the window is open or after it is disposed. Text is stored in escaped
 * form, so expected values hold &apos; and &amp; where the typed text held ' and &.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NMJToolbox2.Tests
{
    /// <summary>
    /// The main window's editing of movies and TV entries, on the sample library (movie 1
    /// The Glass Harbour; series 10 The Quarry with season 11 = episodes 13, 14 and season 12 = episode 15).
    /// </summary>
    public class MainUIVideoTests
    {
        /// <summary>
        /// Fills a table from any SQL; the tests also pass UPDATE and DELETE batches here to
        /// prepare a library before the window opens, and then the returned table is simply not
        /// read.
        /// </summary>
        internal static DataTable Query(string db, string sql)
        {
            var dt = new DataTable();
            // The database path is handed to SQLite through TestDb.Unix, as the image tests do for
            // their folders, because the tests carry paths in the program's backslash form.
            using (var con = new SQLiteConnection("Data Source=" + TestDb.Unix(db)))
            using (var da = new SQLiteDataAdapter(sql, con)) da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Takes the first column of the first row. An empty result throws on Rows[0]. SQLite
        /// integers come back as long (hence 2L and 0L in the assertions) and text as string.
        /// </summary>
        internal static object Scalar(string db, string sql) { return Query(db, sql).Rows[0][0]; }

        /// <summary>Chooses a tab and then the node at the path of node names, as a click would.</summary>
        internal static void Select(frmMainUI f, int Tab, params string[] Path)
        {
            // The tab is set before the tree is read, because the tests expect the same node keys
            // to resolve differently on tab 0 (movies) and tab 1 (series).
            MainWindow.Get<TabControl>(f, "tabControl1").SelectedIndex = Tab;
            TreeView tv = MainWindow.Get<TreeView>(f, "treeView1");
            TreeNodeCollection nodes = tv.Nodes;
            TreeNode n = null;
            // Nodes are looked up by key, which the tests give as database IDs. A key that is
            // missing gives null, and the next n.Nodes throws.
            foreach (string name in Path) { n = nodes[name]; nodes = n.Nodes; }
            // Setting SelectedNode runs the tree's selection handling, including the save question
            // on leaving an edited entry that MovieDetailsAreSaved answers with Cancel.
            tv.SelectedNode = n;
        }

        /// <summary>
        /// Chooses how to write by the control's type. NumericUpDown takes any number through
        /// Convert.ToDecimal. DateTimePicker needs a real DateTime, because a string would fail the
        /// cast. Every other control gets Value.ToString() as its Text.
        /// </summary>
        internal static void Set(Control Parent, string Box, object Value)
        {
            Control c = MainWindow.Get<Control>(Parent, Box);
            if (c is NumericUpDown) ((NumericUpDown)c).Value = Convert.ToDecimal(Value);
            else if (c is DateTimePicker) ((DateTimePicker)c).Value = (DateTime)Value;
            else c.Text = Value.ToString();
        }

        /// <summary>
        /// Any confirmation the save raises is answered Yes, so saves never stop on a question.
        /// </summary>
        private static void Save(frmMainUI f) { MainWindow.Answering(DialogResult.Yes, () => MainWindow.Click(f, "miSave_Click")); }

        /// <summary>Opens an editor from the toolbar and works it: Edit runs while it is shown, then Exit.</summary>
        private static void Editor(frmMainUI f, string Button, Action<Form> Edit)
        {
            // The lambda handed to Modal runs the caller's edits on the shown editor and then
            // presses its Exit button itself, so the dialog closes after each use.
            MainUIStartTests.Modal(w => { Edit(w); MainWindow.Click(w, "btExit_Click"); return true; }, () => MainWindow.Click(f, Button));
        }

        [Fact]
        public void MovieDetailsAreSaved()
        {
            string db = TestDb.Sample("video-movie");
            frmMainUI f = MainUIStartTests.Shown(db);
            Select(f, 0, "1");
            TreeView tv = MainWindow.Get<TreeView>(f, "treeView1");
            // Cancel at the save question on leaving keeps the movie and its unsaved edit.
            Set(f, "tbShowYear", "2005");
            // The selection change is answered Cancel. The assertion checks that node 1 stays
            // selected and the box still shows the unsaved 2005.
            MainWindow.Answering(DialogResult.Cancel, () => Select(f, 0, "2"));
            Assert.Equal("1|2005", tv.SelectedNode.Name + "|" + MainWindow.Get<Control>(f, "tbShowYear").Text);
            // The label edit is driven as a pair, Before then After with the new text, which is
            // how the tree renames the movie's title.
            MainWindow.Call(f, "treeView1_BeforeLabelEdit", tv, new NodeLabelEditEventArgs(tv.SelectedNode));
            MainWindow.Call(f, "treeView1_AfterLabelEdit", tv, new NodeLabelEditEventArgs(tv.SelectedNode, "The Glass Harbour Redux"));
            Set(f, "tbShowYear", "2005"); Set(f, "tbShowRating", "8"); Set(f, "tbCertificate", "15");
            Set(f, "dtiReleaseDate", new DateTime(2005, 3, 4));
            // Runtime worked out: 2 h, 1 min and 5 s store as 2*3600 + 60 + 5 = 7265 seconds, the
            // RUNTIME expected below.
            Set(f, "nudMovieHours", 2); Set(f, "nudMovieMins", 1); Set(f, "nudMovieSecs", 5);
            Set(f, "tbSynopsis", "A pilot's ledger.");
            // Details are saved before the genre, keyword and cast editors open. The later checks
            // show the editors' changes stored too.
            Save(f);
            Editor(f, "tsbEditGenres_Click", w =>
            {
                Set(w, "cboSelection", "Mystery"); MainWindow.Click(w, "btAdd_Click");
                MainWindow.Get<ListBox>(w, "lbExisting").SelectedItem = "Thriller"; MainWindow.Click(w, "btRemove_Click");
            });
            Editor(f, "tsbEditKeywords_Click", w => { Set(w, "cboSelection", "ledger"); MainWindow.Click(w, "btAdd_Click"); });
            Editor(f, "tsbEditCast_Click", w =>
            {
                Set(w, "cboCastList", "Tomas Reyna"); MainWindow.Click(w, "btAddCast_Click");
                Set(w, "cboCastList", "Jonas Weir"); MainWindow.Click(w, "btAddDirector_Click");
            });
            // The window is disposed before the database is read, so every check below looks at
            // stored rows, not the form.
            f.Dispose();

            // SEARCH_TITLE drops the leading "The". The rating typed as 8 reads back as "8.0" once
            // cast to text. The date is stored as yyyy-MM-dd. The apostrophe in the synopsis is
            // stored as &apos;.
            Assert.Equal(new object[] { "The Glass Harbour Redux", "Glass Harbour Redux", "2005", "8.0", "15", "2005-03-04", 7265L, "A pilot&apos;s ledger." },
                Query(db, "SELECT TITLE, SEARCH_TITLE, YEAR, CAST(RATING AS TEXT), PARENTAL_CONTROL, RELEASE_DATE, RUNTIME, SUMMARY FROM SHOWS JOIN SYNOPSISES USING (ID) WHERE ID=1").Rows[0].ItemArray);
            // Thriller was removed and Mystery added; Drama was already linked. The ordered
            // subquery gives GROUP_CONCAT a fixed order, as in the checks that follow.
            Assert.Equal("Drama|Mystery", Scalar(db, "SELECT GROUP_CONCAT(NAME, '|') FROM (SELECT NAME FROM VIDEO_GENRES JOIN SHOWS_GENRES ON GENRES_ID=VIDEO_GENRES.ID WHERE SHOWS_ID=1 ORDER BY NAME)"));
            Assert.Equal("corruption|harbour|ledger", Scalar(db, "SELECT GROUP_CONCAT(KEYWORD, '|') FROM (SELECT KEYWORD FROM KEYWORDS JOIN SHOWS_KEYWORDS ON KEYWORDS_ID=KEYWORDS.ID WHERE SHOWS_ID=1 ORDER BY KEYWORD)"));
            // The same cast list adds a person either as CAST or as DIRECTOR, depending on the
            // button pressed, and PERSON_TYPE records which.
            Assert.Equal("CAST Mara O&apos;Keefe|CAST Tomas Reyna|DIRECTOR Alma Strand|DIRECTOR Jonas Weir",
                Scalar(db, "SELECT GROUP_CONCAT(P, '|') FROM (SELECT PERSON_TYPE || ' ' || NAME AS P FROM VIDEO_PERSONS JOIN SHOWS_PERSONS ON PERSONS_ID=VIDEO_PERSONS.ID WHERE SHOWS_ID=1 ORDER BY P)"));
        }

        [Fact]
        public void SeriesSeasonAndEpisodeEditsAreSaved()
        {
            string db = TestDb.Sample("video-tvedit");
            frmMainUI f = MainUIStartTests.Shown(db);
            Select(f, 1, "10");
            // The & in the series synopsis is expected back as &amp; in SUMMARY.
            Set(f, "tbSeriesYear", "2008"); Set(f, "tbSeriesCert", "15"); Set(f, "tbSeriesSynopsis", "Chalk & secrets");
            Save(f);
            Select(f, 1, "10", "11");
            // The season is edited through the same tbSeries boxes as its series; only the
            // selected node decides which row the save writes.
            Set(f, "tbSeriesCert", "12"); Set(f, "tbSeriesIMDBID", "tt0920100");
            Save(f);
            Select(f, 1, "10", "11", "14");
            // 50 minutes is stored as RUNTIME 3000 seconds. The episode number 3 lands in
            // EPISODES.EPISODE.
            Set(f, "tbEpisodeNo", "3"); Set(f, "tbEpisodeCert", "18"); Set(f, "tbEpisodeSynopsis", "The foreman"); Set(f, "nudEpMins", 50);
            Save(f);
            // Season 1 becomes season 3: its episodes and its title follow.
            Select(f, 1, "10", "11");
            // Renumbering works in three steps: the menu item readies nudSeasonNo, the value is
            // set, and its Leave handler applies it.
            MainWindow.Click(f, "miChangeSeasonNumber_Click");
            Set(f, "nudSeasonNo", 3);
            MainWindow.Click(f, "nudSeasonNo_Leave");
            f.Dispose();

            Assert.Equal("2008|15|Chalk &amp; secrets", Scalar(db, "SELECT YEAR || '|' || PARENTAL_CONTROL || '|' || SUMMARY FROM SHOWS JOIN SYNOPSISES USING (ID) WHERE ID=10"));
            // The season row keeps the certificate and IMDB id saved earlier, and its title is
            // rewritten to carry the new number, "The Quarry Season 3".
            Assert.Equal("12|tt0920100|The Quarry Season 3", Scalar(db, "SELECT PARENTAL_CONTROL || '|' || TTID || '|' || TITLE FROM SHOWS WHERE ID=11"));
            Assert.Equal("18|3000|The foreman|3|3", Scalar(db, "SELECT PARENTAL_CONTROL || '|' || RUNTIME || '|' || SUMMARY || '|' || SEASON || '|' || EPISODE FROM SHOWS JOIN SYNOPSISES USING (ID) JOIN EPISODES ON EPISODE_ID=SHOWS.ID WHERE SHOWS.ID=14"));
            // Episode 13 was not edited, yet its SEASON is 3 too: renumbering carries every
            // episode of the season.
            Assert.Equal("3", Scalar(db, "SELECT SEASON FROM EPISODES WHERE EPISODE_ID=13"));
        }

        [Fact]
        public void SeasonNumberMistakesAreCaught()
        {
            string db = TestDb.Sample("video-seasonno");
            frmMainUI f = MainUIStartTests.Shown(db);
            // With an episode selected there is no season to renumber.
            Select(f, 1, "10", "11", "13");
            // With an episode selected the menu item only shows one message. Answering returns the
            // captions it closed, so the test compares them with the program's resource strings.
            Assert.Equal(new[] { strings.NoNodeSelected }, MainWindow.Answering(DialogResult.OK, () => MainWindow.Click(f, "miChangeSeasonNumber_Click")));
            // The number of another season of the series is asked about; No leaves both seasons.
            Select(f, 1, "10", "11");
            MainWindow.Click(f, "miChangeSeasonNumber_Click");
            Set(f, "nudSeasonNo", 2);
            // Choosing season 2, which the series already has, raises the SeasonExists question.
            // Answering No puts the box back to 1 (checked next) and changes no rows.
            Assert.Equal(new[] { strings.SeasonExists }, MainWindow.Answering(DialogResult.No, () => MainWindow.Click(f, "nudSeasonNo_Leave")));
            Assert.Equal(1m, MainWindow.Get<NumericUpDown>(f, "nudSeasonNo").Value);
            f.Dispose();
            // Episodes 13, 14 and 15 keep seasons 1, 1 and 2, and both season rows 11 and 12
            // remain.
            Assert.Equal("1|1|2", Scalar(db, "SELECT GROUP_CONCAT(SEASON, '|') FROM (SELECT SEASON FROM EPISODES ORDER BY EPISODE_ID)"));
            Assert.Equal(2L, Scalar(db, "SELECT COUNT(*) FROM SHOWS WHERE ID IN (11, 12)"));
        }

        [Fact]
        public void EpisodesMoveAndPlayCountsChange()
        {
            string db = TestDb.Sample("video-tvmove");
            frmMainUI f = MainUIStartTests.Shown(db);
            // Season 1 watched: each of its episodes one more play; the series reset: none.
            Select(f, 1, "10", "11");
            // Marking the season watched adds one play to each of its episodes' videos. The third
            // video, from season 2, stays at 0.
            MainWindow.Click(f, "miMarkAsWatched_Click");
            Assert.Equal("2|1|0", Scalar(db, "SELECT GROUP_CONCAT(PLAY_COUNT, '|') FROM (SELECT PLAY_COUNT FROM VIDEOS WHERE ID IN (5, 6, 7) ORDER BY ID)"));
            Select(f, 1, "10");
            MainWindow.Click(f, "miResetPlayCount_Click");
            Assert.Equal(0L, Scalar(db, "SELECT SUM(PLAY_COUNT) FROM VIDEOS WHERE ID IN (5, 6, 7)"));
            // Marking all watched leaves no video at zero plays, and unmarking all brings the sum
            // over every video back to 0.
            MainWindow.Click(f, "miMarkAllWatched_Click");
            Assert.Equal(0L, Scalar(db, "SELECT COUNT(*) FROM VIDEOS WHERE PLAY_COUNT=0"));
            MainWindow.Click(f, "miUnmarkAllWatched_Click");
            Assert.Equal(0L, Scalar(db, "SELECT SUM(PLAY_COUNT) FROM VIDEOS"));

            // Spoil Heap moves to a new season 4 of the same series, typed into the number dialog.
            Select(f, 1, "10", "11", "14");
            // The number dialog is filled with "4" and confirmed from inside Modal, so the move
            // runs without a person at the keyboard.
            MainUIStartTests.Modal(w => { Set(w, "tbSeason", "4"); MainWindow.Click(w, "btOK_Click"); return true; },
                () => MainWindow.Click(f, "cmiMoveEpisodeToANewSeason_Click"));
            DataRow ep = Query(db, "SELECT SERIES_ID, SEASON_ID, SEASON FROM EPISODES WHERE EPISODE_ID=14").Rows[0];
            // SERIES_ID comes back as a long but SEASON as the string "4", so the expected array
            // mixes 10L and "4".
            Assert.Equal(new object[] { 10L, "4" }, new[] { ep["SERIES_ID"], ep["SEASON"] });
            // The new season is a SHOWS row with TITLE_TYPE '5', named after its number and
            // counting one item.
            Assert.Equal("The Quarry Season 4|1", Scalar(db, "SELECT TITLE || '|' || TOTAL_ITEM FROM SHOWS WHERE TITLE_TYPE='5' AND ID=" + ep["SEASON_ID"]));
            // After the move, season 11 counts one episode while series 10 still counts all three,
            // since the moved episode stayed in the series.
            Assert.Equal("1|3", Scalar(db, "SELECT (SELECT TOTAL_ITEM FROM SHOWS WHERE ID=11) || '|' || (SELECT TOTAL_ITEM FROM SHOWS WHERE ID=10)"));

            // Season 2 moves to a series of its own; its old season entry goes.
            Select(f, 1, "10", "12");
            // Moving a season to its own series asks for confirmation, which is answered Yes.
            MainWindow.Answering(DialogResult.Yes, () => MainWindow.Click(f, "tsbMoveToNewSeries_Click"));
            f.Dispose();
            DataRow moved = Query(db, "SELECT TITLE, TITLE_TYPE, SEASON FROM EPISODES JOIN SHOWS ON SHOWS.ID=SERIES_ID WHERE EPISODE_ID=15").Rows[0];
            // The new series takes the old title "The Quarry" with TITLE_TYPE '2'. The episode
            // keeps season number 2 but no longer points at series 10, and season row 12 is
            // deleted.
            Assert.Equal(new object[] { "The Quarry", "2", "2" }, moved.ItemArray);
            Assert.NotEqual(10L, Scalar(db, "SELECT SERIES_ID FROM EPISODES WHERE EPISODE_ID=15"));
            Assert.Equal(0L, Scalar(db, "SELECT COUNT(*) FROM SHOWS WHERE ID=12"));
        }

        [Fact]
        public void MoviesMoveToAnExistingOrANewTVShow()
        {
            string db = TestDb.Sample("video-movietotv");
            // The title is written in the stored escaped form before the window loads, so the last
            // check can show that a new show copies it unchanged.
            Query(db, "UPDATE SHOWS SET TITLE='Lantern&apos;s Season' WHERE ID=3");
            frmMainUI f = MainUIStartTests.Shown(db);
            // Orchard Street's file, from its context menu, becomes episode 3 of The Quarry Season 1.
            Select(f, 0, "2", "3");
            MainUIStartTests.Modal(w =>
            {
                // Series and season are chosen by the items' display text, and the episode number
                // is typed before OK.
                MainWindow.Get<ComboBox>(w, "cboSeries").SelectedItem = "The Quarry";
                MainWindow.Get<ComboBox>(w, "cboSeason").SelectedItem = "The Quarry Season 1";
                Set(w, "tbEpisodeNo", "3"); MainWindow.Click(w, "btOK_Click"); return true;
            }, () => MainWindow.Get<ToolStripMenuItem>(f, "tsMovieToExistTv").PerformClick());
            // The movie's SHOWS row becomes TITLE_TYPE 3, which the online test also reads as the
            // episode type. It is linked to series 10 and season 11 as season 1, episode 3.
            Assert.Equal("3|10|11|1|3", Scalar(db, "SELECT TITLE_TYPE || '|' || SERIES_ID || '|' || SEASON_ID || '|' || SEASON || '|' || EPISODE FROM SHOWS JOIN EPISODES ON EPISODE_ID=SHOWS.ID WHERE SHOWS.ID=2"));
            // Both totals grow by the new episode: the series to 4 and the season to 3.
            Assert.Equal("4|3", Scalar(db, "SELECT (SELECT TOTAL_ITEM FROM SHOWS WHERE ID=10) || '|' || (SELECT TOTAL_ITEM FROM SHOWS WHERE ID=11)"));

            // Lantern's Season's one file to a new show: a season of one episode, and the show's title as it was.
            Select(f, 0, "3", "4");
            MainWindow.Click(f, "cmiMovieToNewTv_Click");
            f.Dispose();
            // The query goes from video 4 to its episode, that episode's season and its series.
            // ToString makes the scalar comparable with the expected string.
            Assert.Equal("1|Lantern&apos;s Season", Scalar(db, "SELECT SHOWS.TOTAL_ITEM || '|' || SERIES.TITLE FROM SHOWS JOIN EPISODES ON SEASON_ID=SHOWS.ID JOIN SHOWS_VIDEOS ON SHOWS_ID=EPISODE_ID JOIN SHOWS SERIES ON SERIES.ID=SERIES_ID WHERE VIDEOS_ID=4").ToString());
        }
    }

    /// <summary>The online lookups of the video tabs, against the web stand-in.</summary>
    public class MainUIVideoOnlineTests : IClassFixture<WebStandIn>
    {
        [Fact]
        public void MovieAndSeriesDetailsComeFromTheSites()
        {
            string db = TestDb.Sample("video-online");
            // Ratings, synopses, people and keywords are emptied first, so every value asserted
            // below must have come from the lookups.
            MainUIVideoTests.Query(db, "UPDATE SHOWS SET RATING=0 WHERE ID IN (1, 10); UPDATE SYNOPSISES SET SUMMARY='' WHERE ID IN (1, 10); DELETE FROM SHOWS_PERSONS; DELETE FROM SHOWS_KEYWORDS");
            frmMainUI f = MainUIStartTests.Shown(db);
            // The option to take the rating from the title page is turned on, which the movie's
            // 7.9 (not 7.4) below depends on.
            MainWindow.Get<ToolStripMenuItem>(f, "tsmUseIMDBRating").Checked = true;
            // Query language index 0 is chosen; the expected certificate and release date are
            // those of its country.
            MainWindow.Get<ToolStripComboBox>(f, "tscboLanguage").SelectedIndex = 0;
            MainUIVideoTests.Select(f, 0, "1");
            MainUIStartTests.Modal(null, () => MainWindow.Click(f, "tsbTMDB_Click"));
            MainUIVideoTests.Select(f, 1, "10");
            MainUIStartTests.Modal(null, () => MainWindow.Click(f, "tsbQueryTVDB_Click"));
            f.Dispose();

            // The movie: the movie site's details, the rating from the title page (7.9, not the site's 7.4),
            // the certificate and release date of the query language's country (en-GB: GB).
            Assert.Equal("7.9|A harbour pilot finds a drowned ledger that names half the town.|12A|2004-07-02", MainUIVideoTests.Scalar(db, "SELECT CAST(RATING AS TEXT) || '|' || SUMMARY || '|' || PARENTAL_CONTROL || '|' || RELEASE_DATE FROM SHOWS JOIN SYNOPSISES USING (ID) WHERE ID=1"));
            Assert.Equal("corruption|harbour|small town", MainUIVideoTests.Scalar(db, "SELECT GROUP_CONCAT(KEYWORD, '|') FROM (SELECT KEYWORD FROM KEYWORDS JOIN SHOWS_KEYWORDS ON KEYWORDS_ID=KEYWORDS.ID WHERE SHOWS_ID=1 ORDER BY KEYWORD)"));
            Assert.Contains("Tomas Reyna", MainUIVideoTests.Scalar(db, "SELECT GROUP_CONCAT(NAME) FROM VIDEO_PERSONS JOIN SHOWS_PERSONS ON PERSONS_ID=VIDEO_PERSONS.ID WHERE SHOWS_ID=1").ToString());
            // The series: the TV site's id and overview, the rating from the title page; the episodes' ids.
            Assert.Equal("tvdb78001|8.5|A chalk quarry, a closed village and a detective who grew up in both.", MainUIVideoTests.Scalar(db, "SELECT CAST(CONTENT_TTID AS TEXT) || '|' || CAST(RATING AS TEXT) || '|' || SUMMARY FROM SHOWS JOIN SYNOPSISES USING (ID) WHERE ID=10"));
            // Episode rows (TITLE_TYPE '3') are read in ID order; each gained an id from the
            // series lookup.
            Assert.Equal("tt0920101|tt0920102|tt0920201", MainUIVideoTests.Scalar(db, "SELECT GROUP_CONCAT(TTID, '|') FROM (SELECT TTID FROM SHOWS WHERE TITLE_TYPE='3' ORDER BY ID)"));
        }

        [Fact]
        public void BulkRatingsChartAndMissingEpisodes()
        {
            string db = TestDb.Sample("video-bulk");
            // Spoil Heap (season 1, episode 2) is not in the library.
            MainUIVideoTests.Query(db, "UPDATE SHOWS SET RATING=0; DELETE FROM EPISODES WHERE EPISODE_ID=14");
            frmMainUI f = MainUIStartTests.Shown(db);
            MainUIStartTests.Modal(null, () => MainWindow.Click(f, "miBulkGetIMDBRatings_Click"));
            // Each entry is ID:rating. Movies 1 to 3 get their own ratings, while the series, its
            // seasons and its remaining episodes all read 8.5.
            Assert.Equal("1:7.9|2:8.4|3:8.6|10:8.5|11:8.5|12:8.5|13:8.5|15:8.5", MainUIVideoTests.Scalar(db, "SELECT GROUP_CONCAT(R, '|') FROM (SELECT ID || ':' || CAST(RATING AS TEXT) AS R FROM SHOWS WHERE RATING<>0 ORDER BY ID)"));

            // The chart: the films owned are filed in the genre "IMDB Top 250".
            MainUIVideoTests.Select(f, 0, "1");
            string owned = "";
            // The dialog's group box caption reports how many chart films the library has.
            // btAddToGenre files them before the dialog is closed.
            MainUIStartTests.Modal(w => { owned = MainWindow.Get<GroupBox>(w, "groupBox1").Text; MainWindow.Click(w, "btAddToGenre_Click"); MainWindow.Click(w, "btClose_Click"); return true; },
                () => MainWindow.Click(f, "tsbIMDBTop250_Click"));
            Assert.EndsWith("You have 3 of 3", owned);
            // All three owned films are now linked to the genre named "IMDB Top 250".
            Assert.Equal(3L, MainUIVideoTests.Scalar(db, "SELECT COUNT(*) FROM SHOWS_GENRES JOIN VIDEO_GENRES ON GENRES_ID=VIDEO_GENRES.ID WHERE NAME='IMDB Top 250'"));
            // A rank marker set in the chart's parameters that the page lacks finds no film; an empty one the built-in again.
            foreach (string marker in new[] { "<td class=\"rank\"", "" })
            {
                MainUIStartTests.Modal(w => { MainUIVideoTests.Set(w, "tbRankStart", marker); MainWindow.Click(w, "btSave_Click"); return true; },
                    () => MainWindow.Click(f, "iMDBTop250ParametersToolStripMenuItem_Click"));
                MainUIStartTests.Modal(w => { owned = MainWindow.Get<GroupBox>(w, "groupBox1").Text; MainWindow.Click(w, "btClose_Click"); return true; },
                    () => MainWindow.Click(f, "tsbIMDBTop250_Click"));
                Assert.EndsWith(marker == "" ? "You have 3 of 3" : "You have 0 of 0", owned);
            }

            // The missing-episode report lists the aired episode the library lacks.
            MainUIVideoTests.Select(f, 1, "10");
            ArrayList report = null;
            // The report window is captured as frmErrorList, and its alErrors list is kept for the
            // check after the window is disposed.
            MainUIStartTests.Modal(w => { report = ((frmErrorList)w).alErrors; return false; }, () => MainWindow.Click(f, "miReportOnAllMissingEpisodes_Click"));
            f.Dispose();
            // The report has a heading, then lines padded with " " entries, and one line per
            // missing aired episode with season, number, title and air date.
            Assert.Equal(new[] { "Missing Episodes", " ", "The Quarry Season 1, Ep 2, 'Spoil Heap' - 2009-09-21", " " }, report.Cast<string>());
        }
    }
}
