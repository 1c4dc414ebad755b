/*
 * Runs the main window's Maintenance jobs on a database built for each test and checks the rows
 * they leave behind. Open, Click and Get come from MainWindow. Run starts a job and, on a WinForms
 * timer ticking inside the job's modal loops, records each new modal window's caption and answers
 * it, letting a Work callback fill in or inspect a window first. An exception thrown in the
 * callback is held and rethrown once the job returns, so an assertion made inside a dialog still
 * fails the test. The test that changes saved parameters sets them back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static NMJToolbox2.Tests.MainWindow;
using static NMJToolbox2.Tests.TestDb;

namespace NMJToolbox2.Tests
{
    /// <summary>The Maintenance menu's jobs (and the SQL and watched-history windows), run through the main window.</summary>
    public class MainUIMaintenanceTests
    {
        private const string Share = "/opt/sybhttpd/localhost.drives/NETWORK_SHARE/mainttest/";

        /// <summary>
        /// Runs Do while answering each modal window that opens with Answer, as MainWindow.Answering does,
        /// but leaves the progress window to its job (the job closes it) and lets Work handle a window
        /// first: Work returns true when it has dealt with (and closed) the window. Returns the captions.
        /// </summary>
        private static List<string> Run(DialogResult Answer, Action Do, Func<Form, bool> Work = null)
        {
            List<string> captions = new List<string>();
            Exception failure = null;
            // This is the WinForms timer, the only Timer among the imported namespaces. Its ticks
            // run on the UI thread inside any modal loop the job enters.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // Copies OpenForms to a list first, so windows closing during the walk do not
                // change the collection being enumerated.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Skips the progress window, modeless or hidden forms and forms that already
                    // have a result, so each window is answered once. Nothing more is answered
                    // once over 20 captions are recorded.
                    if (f is frmProgress || !f.Modal || !f.Visible || f.DialogResult != DialogResult.None || captions.Count > 20) continue;
                    captions.Add(f.Text);
                    bool blDone = false;
                    // A throwing Work counts as not handled, and only the first exception is kept.
                    try { blDone = Work != null && Work(f); }
                    catch (Exception ex) { failure = failure ?? ex; }
                    // Setting DialogResult on a modal form ends its ShowDialog; this is how every
                    // window Work left alone gets answered.
                    if (!blDone) f.DialogResult = Answer;
                }
            };
            timer.Start();
            try { Do(); }
            finally { timer.Stop(); timer.Dispose(); }
            // Rethrown on the test's side after the job returns, so a failed assertion inside Work
            // fails the test.
            if (failure != null) throw failure;
            return captions;
        }

        private static T Find<T>(Form f, string Name) where T : Control
        {
            return (T)f.Controls.Find(Name, true)[0];
        }

        [Fact]
        public void VideoCountsOrphanedSeasonsAndPathsAreFixed()
        {
            string db = TestDb.Create("maint-fix");
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, SEARCH_TITLE, TITLE_TYPE, TOTAL_ITEM) VALUES (1, 'Film', 'Film', '1', 0), " +
                "(20, 'Drama', 'Drama', '2', 0), (21, 'Drama Season 1', 'Drama Season 1', '5', 0), (22, 'Pilot', 'Pilot', '3', 0), (23, 'Next', 'Next', '3', 0), " +
                "(31, 'Stray Season 2', 'Stray Season 2', '5', 0), (32, 'Lost', 'Lost', '3', 0);" +
                "INSERT INTO VIDEOS (ID, PATH) VALUES (11, 'share\\Movies\\Film.cd1.avi'), (12, '" + Share + "Movies/Film.cd2.avi');" +
                "INSERT INTO SHOWS_VIDEOS (SHOWS_ID, VIDEOS_ID) VALUES (1, 11), (1, 12);" +
                // Episode 23 names a season (41) that has no show; season 31 belongs to no series.
                "INSERT INTO EPISODES (EPISODE_ID, SERIES_ID, SEASON_ID, SEASON, EPISODE) VALUES (22, 20, 21, '1', '1'), (23, 20, 41, '2', '1'), (32, 0, 31, '2', '5');");
            frmMainUI f = Open(db);

            // Film 1 has two videos, so its TOTAL_ITEM becomes 2 and its TITLE_TYPE 6. Season 21
            // counts its one episode and series 20 its two.
            Run(DialogResult.OK, () => Click(f, "miFixVideoCount_Click"));
            Assert.Equal("2|6", Scalar(db, "SELECT TOTAL_ITEM || '|' || TITLE_TYPE FROM SHOWS WHERE ID=1"));
            Assert.Equal("1|5", Scalar(db, "SELECT TOTAL_ITEM || '|' || TITLE_TYPE FROM SHOWS WHERE ID=21"));
            Assert.Equal("2|2", Scalar(db, "SELECT TOTAL_ITEM || '|' || TITLE_TYPE FROM SHOWS WHERE ID=20"));

            Run(DialogResult.OK, () => Click(f, "miFixOrphanedSeasons_Click"));
            // The stray season gets a series of its own; the missing season is added to its series.
            Assert.Equal("Stray|2", Scalar(db, "SELECT TITLE || '|' || TITLE_TYPE FROM SHOWS WHERE ID=(SELECT SERIES_ID FROM EPISODES WHERE EPISODE_ID=32)"));
            // Season 41 is created from episode 23's season number 2 and its series' title, as
            // 'Drama Season 2' holding one item.
            Assert.Equal("Drama Season 2|5|1", Scalar(db, "SELECT TITLE || '|' || TITLE_TYPE || '|' || TOTAL_ITEM FROM SHOWS WHERE ID=41"));
            // A stray season named with the configured wording gets its series too.
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, SEARCH_TITLE, TITLE_TYPE) VALUES (50, 'Moor Series 1', 'Moor Series 1', '5'), (51, 'Fen', 'Fen', '3');" +
                "INSERT INTO EPISODES (EPISODE_ID, SERIES_ID, SEASON_ID, SEASON, EPISODE) VALUES (51, 0, 50, '1', '1');");
            // With the wording set to Series, 'Moor Series 1' is split at that word and its new
            // series is titled Moor.
            Get<ToolStripTextBox>(f, "tsmSeasonWording").Text = "Series";
            Run(DialogResult.OK, () => Click(f, "miFixOrphanedSeasons_Click"));
            Assert.Equal("Moor", Scalar(db, "SELECT TITLE FROM SHOWS WHERE ID=(SELECT SERIES_ID FROM EPISODES WHERE EPISODE_ID=51)"));

            Run(DialogResult.OK, () => Click(f, "miFixInPaths_Click"));
            // Backslashes in the stored path become forward slashes.
            Assert.Equal("share/Movies/Film.cd1.avi", Scalar(db, "SELECT PATH FROM VIDEOS WHERE ID=11"));
            f.Dispose();

            // A database of movies only: their counts are fixed too.
            Sql(db, "DELETE FROM EPISODES; UPDATE SHOWS SET TOTAL_ITEM=0, TITLE_TYPE='1' WHERE ID=1");
            // A fresh main window runs the count job again on the database, now without episodes.
            f = Open(db);
            Run(DialogResult.OK, () => Click(f, "miFixVideoCount_Click"));
            Assert.Equal("2|6", Scalar(db, "SELECT TOTAL_ITEM || '|' || TITLE_TYPE FROM SHOWS WHERE ID=1"));
            f.Dispose();
        }

        [Fact]
        public void DeleteOrphanedRecordsRemovesUnlinkedRowsAndAddsMissingOnes()
        {
            string db = TestDb.Create("maint-orphans");
            // Show 5 has no videos, poster 99 and the person link to show 98 point at nothing, and
            // album 3 has no tracks. Video 11 and show 1 have no VIDEO_PROPERTIES or SYNOPSISES
            // rows.
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, TITLE_TYPE) VALUES (1, 'Film', '1'), (5, 'Empty Season', '5');" +
                "INSERT INTO VIDEOS (ID, PATH) VALUES (11, '" + Share + "Film.avi');" +
                "INSERT INTO SHOWS_VIDEOS (SHOWS_ID, VIDEOS_ID) VALUES (1, 11);" +
                "INSERT INTO VIDEO_POSTERS (ID) VALUES (1), (99);" +
                "INSERT INTO SHOWS_PERSONS (PERSONS_ID, SHOWS_ID, PERSON_TYPE) VALUES (7, 98, 'CAST');" +
                "INSERT INTO VIDEO_PERSONS (ID, NAME) VALUES (7, 'Nobody');" +
                "INSERT INTO SONG_ALBUMS (ID, TITLE) VALUES (3, 'No Tracks');");
            frmMainUI f = Open(db);

            var captions = Run(DialogResult.OK, () => Click(f, "miDeleteOrphanedRecords_Click"));

            // The list of fixes, then the closing message.
            Assert.Equal(2, captions.Count);
            Assert.Equal(strings.DatabaseVerified, captions[1]);
            Assert.Equal("1", Scalar(db, "SELECT GROUP_CONCAT(ID) FROM SHOWS"));
            Assert.Equal("0", Scalar(db, "SELECT COUNT(*) FROM VIDEO_POSTERS WHERE ID=99"));
            Assert.Equal("0|0", Scalar(db, "SELECT (SELECT COUNT(*) FROM SHOWS_PERSONS) || '|' || (SELECT COUNT(*) FROM SONG_ALBUMS)"));
            // The job adds the missing VIDEO_PROPERTIES row for video 11 and the SYNOPSISES row
            // for show 1.
            Assert.Equal("11|1", Scalar(db, "SELECT (SELECT GROUP_CONCAT(ID) FROM VIDEO_PROPERTIES) || '|' || (SELECT COUNT(*) FROM SYNOPSISES WHERE ID=1)"));
            f.Dispose();
        }

        [Fact]
        public void IndicesAreCreatedRemovedAndRebuilt()
        {
            string db = TestDb.Create("maint-indices");
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, SEARCH_TITLE, TITLE_TYPE) VALUES (1, 'Zulu', 'Zulu', '1')");
            frmMainUI f = Open(db);
            // Counts the indexes whose names begin with NMJT.
            const string sOwn = "SELECT COUNT(*) FROM sqlite_master WHERE type='index' AND name LIKE 'NMJT%'";

            // The same menu item toggles: answered Yes it adds four indexes, and the next run,
            // again answered Yes, removes them.
            Run(DialogResult.Yes, () => Click(f, "miEditIndices_Click"));
            Assert.Equal("4", Scalar(db, sOwn));
            Assert.True(Get<ToolStripMenuItem>(f, "miRemoveNMJT2Indices").Enabled);
            Run(DialogResult.Yes, () => Click(f, "miEditIndices_Click"));
            Assert.Equal("0", Scalar(db, sOwn));

            // Work ticks only Video in the frmVidMusic choice and presses OK itself; every other
            // window gets OK from Run.
            Run(DialogResult.OK, () => Click(f, "mRebuildIndex_Click"), d =>
            {
                if (!(d is frmVidMusic)) return false;
                Find<CheckBox>(d, "cbVideo").Checked = true;
                Find<CheckBox>(d, "cbMusic").Checked = false;
                Find<Button>(d, "btOK").PerformClick();
                return true;
            });
            // The show Zulu is expected in the group named Z.
            Assert.Equal("Z", Scalar(db, "SELECT NAME FROM SHOW_GROUPS JOIN SHOW_GROUPS_SHOWS ON GROUPS_ID=SHOW_GROUPS.ID WHERE SHOWS_ID=1"));
            f.Dispose();
        }

        [Fact]
        public void SubtitleCodesBecomeLanguageNames()
        {
            string db = TestDb.Create("maint-subs");
            Sql(db, "INSERT INTO VIDEO_SUBTITLES (ID, VIDEOS_ID, LANGUAGE) VALUES (1, 11, 'en'), (2, 11, 'fre'), (3, 11, 'Deutsch'), (4, 11, 'xx'), (5, 11, 'ger')");
            frmMainUI f = Open(db);

            Run(DialogResult.OK, () => Click(f, "miFixSubs_Click"));

            // en becomes English, fre Français and ger Deutsch. A name already spelled out and the
            // unknown code xx stay as they are.
            Assert.Equal("English|Français|Deutsch|xx|Deutsch", Scalar(db, "SELECT GROUP_CONCAT(LANGUAGE, '|') FROM (SELECT LANGUAGE FROM VIDEO_SUBTITLES ORDER BY ID)"));
            f.Dispose();
        }

        [Fact]
        public void TrimCastKeepsTheFirstEntriesOfEachShow()
        {
            string db = TestDb.Create("maint-cast");
            Sql(db, "INSERT INTO VIDEO_PERSONS (ID, NAME) VALUES (1, 'Lead'), (2, 'Second'), (3, 'Extra'), (4, 'Writer');" +
                "INSERT INTO SHOWS_PERSONS (ID, PERSONS_ID, SHOWS_ID, PERSON_TYPE) VALUES (10, 1, 5, 'CAST'), (11, 4, 5, 'WRITER'), (12, 2, 5, 'CAST'), (13, 3, 5, 'CAST'), (14, 1, 6, 'CAST')");
            frmMainUI f = Open(db);
            Get<ToolStripTextBox>(f, "miMaxCast").Text = "2";

            var captions = Run(DialogResult.OK, () => Click(f, "miTrimCastEntries_Click"));

            Assert.Equal(new[] { strings.EntriesRemoved }, captions);
            // Show 5 keeps its first two CAST rows by ID, 10 and 12, plus its writer row 11. Row
            // 13, the third cast row, goes, and show 6's row 14 is untouched.
            Assert.Equal("10,11,12,14", Scalar(db, "SELECT GROUP_CONCAT(ID) FROM (SELECT ID FROM SHOWS_PERSONS ORDER BY ID)"));
            // Person 3 is deleted once nothing links to it, while person 4 stays through the
            // writer row.
            Assert.Equal("1,2,4", Scalar(db, "SELECT GROUP_CONCAT(ID) FROM (SELECT ID FROM VIDEO_PERSONS ORDER BY ID)"));
            f.Dispose();
        }

        [Fact]
        public void RemoveBackupsDeletesTheCopiesOfTheOpenAndRecentDatabases()
        {
            string other = TestDb.Create("maint-backup2");
            // Backup file of a second database that is only in the recent-files list.
            File.WriteAllText(TestDb.Unix(other) + ".NMJ2BKUP", "old copy");
            string db = TestDb.Create("maint-backup");
            frmMainUI f = Open(db);
            // Opening a database leaves a .NMJ2BKUP copy beside it.
            Assert.True(File.Exists(TestDb.Unix(db) + ".NMJ2BKUP"));
            // Adds the second database to the private recent-files list, so its backup is removed
            // too.
            Get<System.Collections.Generic.List<string>>(f, "_mru").Add(other);

            var captions = Run(DialogResult.OK, () => Click(f, "miRemoveBackups_Click"));

            Assert.Equal(new[] { strings.EntriesRemoved }, captions);
            Assert.False(File.Exists(TestDb.Unix(db) + ".NMJ2BKUP"));
            Assert.False(File.Exists(TestDb.Unix(other) + ".NMJ2BKUP"));
            Assert.True(File.Exists(TestDb.Unix(db)));
            f.Dispose();
        }

        [Fact]
        public void RemoveDeletedEntriesDropsOnlyEntriesWhoseFilesAreGone()
        {
            string db = TestDb.Create("maint-deleted");
            string win = "\\tmp\\nmjtests\\maint-deleted\\media";
            Directory.CreateDirectory("/tmp/nmjtests/maint-deleted/media/Album");
            File.WriteAllText("/tmp/nmjtests/maint-deleted/media/Kept.avi", "x");
            File.WriteAllText("/tmp/nmjtests/maint-deleted/media/Album/01 Here.mp3", "x");
            File.WriteAllText("/tmp/nmjtests/maint-deleted/media/Album/kept.jpg", "x");
            // Maps the share to the folder created above, so Kept.avi, 01 Here.mp3 and kept.jpg
            // are found.
            NMJCommon.UpdateParam(Share, win);
            // The offline share's folder is not there: its entries stay.
            NMJCommon.UpdateParam("/opt/sybhttpd/localhost.drives/USB/", "\\tmp\\nmjtests\\maint-deleted\\offline");
            Sql(db, "INSERT INTO SCAN_DIRS (ID, DIRECTORY, CATEGORY) VALUES (4, '" + Share + "', '0'), (6, '/opt/sybhttpd/localhost.drives/USB/', '0');" +
                "INSERT INTO SHOWS (ID, TITLE, TITLE_TYPE) VALUES (1, 'Kept', '1'), (2, 'Gone', '1');" +
                "INSERT INTO VIDEOS (ID, PATH) VALUES (11, '" + Share + "Kept.avi'), (12, '" + Share + "Gone.avi');" +
                "INSERT INTO SHOWS_VIDEOS (SHOWS_ID, VIDEOS_ID) VALUES (1, 11), (2, 12);" +
                "INSERT INTO SONG_ALBUMS (ID, TITLE) VALUES (5, 'Album');" +
                "INSERT INTO SONGS (ID, TITLE, PATH) VALUES (21, 'Here', '" + Share + "Album/01 Here.mp3'), (22, 'Gone', '" + Share + "Album/02 Gone.mp3'), " +
                "(23, 'Offline', '/opt/sybhttpd/localhost.drives/USB/x.mp3');" +
                "INSERT INTO SONG_ALBUMS_SONGS (ALBUMS_ID, SONGS_ID) VALUES (5, 21), (5, 22), (5, 23);" +
                "INSERT INTO SONG_PLS (ID, NAME, TOTAL_ITEM) VALUES (7, 'Mix', 3);" +
                "INSERT INTO SONG_PLS_ITEM (ID, PLS_ID, SONGS_ID, SEQUENCE) VALUES (1, 7, 21, '1'), (2, 7, 22, '2'), (3, 7, 23, '3');" +
                "INSERT INTO PHOTO_ALBUMS (ID, TITLE) VALUES (8, 'Album');" +
                "INSERT INTO PHOTOS (ID, TITLE, PATH, CAPTURE_TIME) VALUES (31, 'kept', '" + Share + "Album/kept.jpg', '2024-05-01 10:00:00'), (32, 'gone', '" + Share + "Album/gone.jpg', '2024-05-02 10:00:00');" +
                "INSERT INTO PHOTO_ALBUMS_PHOTOS (PHOTO_ALBUMS_ID, PHOTOS_ID) VALUES (8, 31), (8, 32);");
            // ClearPaths runs after the mappings are set here, and again in finally after they are
            // reset.
            NMJCommon.ClearPaths();
            try
            {
                frmMainUI f = Open(db);

                var captions = Run(DialogResult.OK, () => Click(f, "tsmRemoveDeletedAll_Click"));

                Assert.Contains(strings.EntriesRemoved, captions);
                Assert.Equal("1", Scalar(db, "SELECT GROUP_CONCAT(ID) FROM SHOWS"));
                Assert.Equal("11", Scalar(db, "SELECT GROUP_CONCAT(ID) FROM VIDEOS"));
                // Song 22's file is missing, so it goes. Song 23 stays because its share's folder
                // is absent.
                Assert.Equal("21,23", Scalar(db, "SELECT GROUP_CONCAT(ID) FROM (SELECT ID FROM SONGS ORDER BY ID)"));
                Assert.Equal("5", Scalar(db, "SELECT GROUP_CONCAT(ID) FROM SONG_ALBUMS"));
                // The playlist keeps the other two tracks, renumbered.
                Assert.Equal("21:1,23:2|2", Scalar(db, "SELECT GROUP_CONCAT(SONGS_ID || ':' || SEQUENCE) || '|' || (SELECT TOTAL_ITEM FROM SONG_PLS) FROM (SELECT * FROM SONG_PLS_ITEM ORDER BY ID)"));
                // Photo 32 goes, and album 8 stays because photo 31 remains in it.
                Assert.Equal("31|8", Scalar(db, "SELECT GROUP_CONCAT(ID) || '|' || (SELECT GROUP_CONCAT(ID) FROM PHOTO_ALBUMS) FROM PHOTOS"));
                f.Dispose();
            }
            finally
            {
                NMJCommon.UpdateParam(Share, "");
                NMJCommon.UpdateParam("/opt/sybhttpd/localhost.drives/USB/", "");
                NMJCommon.ClearPaths();
            }
        }

        [Fact]
        public void FindDuplicatesReportsMoviesSharingAnImdbId()
        {
            string db = TestDb.Create("maint-dupes");
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, TTID, TITLE_TYPE) VALUES (1, 'Film', 'tt0000001', '1'), (2, 'Film Again', 'tt0000001', '1'), (3, 'Other', 'tt0000002', '1');" +
                "INSERT INTO VIDEOS (ID, PATH) VALUES (11, '" + Share + "a/Film.avi'), (12, '" + Share + "b/Film.avi'), (13, '" + Share + "Other.avi');" +
                "INSERT INTO SHOWS_VIDEOS (SHOWS_ID, VIDEOS_ID) VALUES (1, 11), (2, 12), (3, 13);" +
                "INSERT INTO SYNOPSISES (ID) VALUES (1), (2), (3); INSERT INTO VIDEO_PROPERTIES (ID) VALUES (11), (12), (13);");
            frmMainUI f = Open(db);
            System.Collections.ArrayList alFound = null;

            // Work returns false, so each window, the error list included, still gets OK after
            // alFound is taken.
            Run(DialogResult.OK, () => Click(f, "findDuplicatesCurrentTabToolStripMenuItem_Click"), d =>
            {
                // The worker's list comes up on the main window's thread (under Mono one on the worker's thread takes no input).
                Assert.False(d.InvokeRequired);
                if (d is frmErrorList) alFound = ((frmErrorList)d).alErrors;
                return false;
            });

            // Only the two films that share an ID are reported, as a single entry.
            Assert.Single(alFound);
            Assert.StartsWith("Movie Film", alFound[0].ToString());
            f.Dispose();
        }

        [Fact]
        public void SqlAndWatchedHistoryWindowsWorkOnTheOpenDatabase()
        {
            // With no database open the SQL window is refused.
            frmMainUI none = Open("");
            Assert.Equal(new[] { strings.Error }, Run(DialogResult.OK, () => Click(none, "miExecuteSQL_Click")));
            none.Dispose();

            string db = TestDb.Create("maint-sql");
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, LAST_PLAY, TITLE_TYPE) VALUES (1, 'Seen', '2024-01-01 20:00:00', '1');" +
                "INSERT INTO VIDEOS (ID, PLAY_COUNT) VALUES (11, 3); INSERT INTO SHOWS_VIDEOS (SHOWS_ID, VIDEOS_ID) VALUES (1, 11);");
            frmMainUI f = Open(db);

            // Work runs the statement in the SQL window, checks the Completed status, closes the
            // window and returns true so Run does not answer it.
            Run(DialogResult.OK, () => Click(f, "miExecuteSQL_Click"), d =>
            {
                Find<TextBox>(d, "tbSQL").Text = "UPDATE SHOWS SET TITLE='Seen Twice' WHERE ID=1";
                Find<Button>(d, "btRun").PerformClick();
                Assert.Equal(strings.Completed, Find<Label>(d, "lbStatus").Text);
                d.Close();
                return true;
            });
            Assert.Equal("Seen Twice", Scalar(db, "SELECT TITLE FROM SHOWS WHERE ID=1"));

            string sListed = null;
            Run(DialogResult.OK, () => Click(f, "tsbViewingHistory_Click"), d =>
            {
                // Joins each item's text with its sub-item 2, the play count.
                sListed = string.Join("|", Find<ListView>(d, "lvHistory").Items.Cast<ListViewItem>().Select(i => i.Text + "|" + i.SubItems[2].Text));
                return false;
            });
            Assert.Equal("Seen Twice|3", sListed);
            f.Dispose();
        }
    }
}
