/*
 * Drives the dialogs as the main window would. Each test builds a database with TestDb.Create and
 * Sql, then shows a form with Open so its Shown handler runs. It sets controls found by name with
 * Find and invokes private event handlers by reflection through Call and Click. A step that pops
 * up a modal message box or dialog goes through Dismiss, which polls the open forms on a WinForms
 * timer while the step is blocked, closes the first new modal window and hands back its caption
 * for the assertion. Results are checked afterwards in the database, the saved parameters or the
 * file written. Both classes belong to the Dialogs collection, so xUnit runs their tests one after
 * another, and Application.OpenForms never holds another test's windows.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static NMJToolbox2.Tests.TestDb;

namespace NMJToolbox2.Tests
{
    /// <summary>
    /// The first commit's dialogs (and the progress, list and share dialogs they open), shown as the
    /// main window shows them and driven through their own handlers.
    /// </summary>
    [Collection("Dialogs")]
    public class DialogTests
    {
        internal static object Call(Form f, string Method, params object[] Args)
        {
            // Looks the method up by name among public and non-public instance members and invokes
            // it on the form. The name must match exactly one method: an unknown name leaves
            // GetMethod null, and an overloaded name makes it throw AmbiguousMatchException.
            return f.GetType().GetMethod(Method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(f, Args);
        }

        internal static void Click(Form f, string Handler)
        {
            // Passes the form itself as sender and EventArgs.Empty, so a handler that reads its
            // sender sees the form rather than the button.
            Call(f, Handler, f, EventArgs.Empty);
        }

        internal static T Find<T>(Form f, string Name) where T : Control
        {
            // Searches the whole control tree and takes the first match. An absent name gives an
            // empty array, so the indexer throws.
            return (T)f.Controls.Find(Name, true)[0];
        }

        /// <summary>Shows the form and lets its Shown handler run.</summary>
        internal static void Open(Form f)
        {
            f.Show();
            // DoEvents pumps the queued messages, among them the one that raises Shown, so the
            // form has loaded its data before the test reads its controls.
            Application.DoEvents();
        }

        /// <summary>
        /// Runs a step that opens a modal window (a message box or a dialog) and closes that window
        /// once it is up. Gives the caption of the window closed, or null when none opened.
        /// </summary>
        internal static string Dismiss(Action Step, Action<Form> Inspect = null)
        {
            string sCaption = null;
            // Snapshot of the windows already open. Only a form missing from it counts as one the
            // step opened.
            var known = new ArrayList(Application.OpenForms);
            // A WinForms timer ticks on the UI thread's message loop, which keeps running inside
            // ShowDialog or MessageBox.Show. That lets the tick reach the modal window while Step
            // is still blocked in it.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    // Requires both Visible and Modal, so a form that is only created, or a
                    // modeless one the step shows, is passed over.
                    if (!known.Contains(f) && f.Visible && f.Modal)
                    {
                        // Stops the timer before anything else, so no second tick fires while
                        // Inspect runs or the window closes. Only the first new modal window is
                        // handled; a later one the step opens is not dismissed.
                        timer.Stop();
                        sCaption = f.Text;
                        // Inspect sees the window while it is still open, so it can read its
                        // controls, or fill them in and press a button, before the close.
                        Inspect?.Invoke(f);
                        f.Close();
                        return;
                    }
                }
            };
            timer.Start();
            try { Step(); }
            finally { timer.Stop(); timer.Dispose(); }
            // Stays null when no new modal window came up during the step.
            return sCaption;
        }

        /// <summary>
        /// Prefix of the folders and file paths these tests store in SCAN_DIRS and VIDEOS.
        /// </summary>
        private const string Share = "/opt/sybhttpd/localhost.drives/NETWORK_SHARE/";

        [Fact]
        public void PathsGridStoresTheWindowsFolderOfAScanFolder_AndRefusesAMissingFolder()
        {
            string db = TestDb.Create("dlgpaths");
            string sFilms = Share + "dlgpaths/Films/";
            // The folder really exists under /tmp/nmjtests, so a Windows path pointing at it can
            // pass the dialog's check. The parameter keyed by the scan folder is set to empty, so
            // the refused edit can be seen to leave it empty.
            Directory.CreateDirectory("/tmp/nmjtests/dlgpaths/Films");
            Sql(db, "INSERT INTO SCAN_DIRS (ID, DIRECTORY, CATEGORY) VALUES (1, '" + sFilms + "', '1')");
            NMJCommon.UpdateParam(sFilms, "");
            using (frmPaths f = new frmPaths { sDBPath = db })
            {
                Open(f);
                DataGridView dg = Find<DataGridView>(f, "dgPaths");
                Assert.Equal(sFilms, dg.Rows[0].Cells["PCH_PATH"].Value);
                // Makes the WINDOWS_PATH cell current, as a user editing it would, before the
                // end-edit handler is invoked.
                dg.CurrentCell = dg.Rows[0].Cells["WINDOWS_PATH"];

                // Names a folder that was never created. The test expects a Path Error message and
                // the stored mapping still empty.
                dg.Rows[0].Cells["WINDOWS_PATH"].Value = "\\tmp\\nmjtests\\dlgpaths\\Missing";
                // The event arguments name column 2 of row 0 as the edited cell.
                Assert.Equal("Path Error", Dismiss(() => Call(f, "dgPaths_CellEndEdit", dg, new DataGridViewCellEventArgs(2, 0))));
                Assert.Equal("", NMJCommon.GetParam(sFilms, ""));

                dg.Rows[0].Cells["WINDOWS_PATH"].Value = "\\tmp\\nmjtests\\dlgpaths\\Films";
                Call(f, "dgPaths_CellEndEdit", dg, new DataGridViewCellEventArgs(2, 0));
                // Ticking colTV and then saving with button1_Click is expected to turn the row's
                // stored CATEGORY from '1' into '3'.
                dg.Rows[0].Cells["colTV"].Value = true;
                Click(f, "button1_Click");
            }
            // After the form is disposed, the saved mapping turns the path of a file below the
            // scan folder into a path under the chosen Windows folder. The check reads element 3
            // of PCHToWindowsPath's result.
            Assert.Equal("\\tmp\\nmjtests\\dlgpaths\\Films\\Film\\Film.mkv", NMJCommon.PCHToWindowsPath(sFilms + "Film/Film.mkv", db)[3]);
            Assert.Equal("3", Scalar(db, "SELECT CATEGORY FROM SCAN_DIRS WHERE ID=1"));
        }

        [Fact]
        public void MultishareAddsAShareToScan_ButNotAnEmptyOne()
        {
            string db = TestDb.Create("dlgshare");
            // Seeds one existing share, so the list box holds two entries after the add.
            Sql(db, "INSERT INTO SCAN_DIRS (ID, DIRECTORY, CATEGORY) VALUES (1, '" + Share + "dlgshare/Films/', '1')");
            using (frmMultishare f = new frmMultishare { sDBPath = db })
            {
                Open(f);
                // With the text box still empty, Add is refused with the No Share Entered message.
                Assert.Equal("No Share Entered", Dismiss(() => Click(f, "btAdd_Click")));
                Find<TextBox>(f, "tbShare").Text = Share + "dlgshare/Music";
                Click(f, "btAdd_Click");
                Assert.Equal(2, Find<ListBox>(f, "lbShares").Items.Count);
            }
            // The share is typed without a trailing slash and is expected to be stored with one.
            Assert.Equal("1", Scalar(db, "SELECT COUNT(*) FROM SCAN_DIRS WHERE DIRECTORY='" + Share + "dlgshare/Music/'"));
        }

        [Fact]
        public void ScanReportListsAFileThatTheDatabaseLacks_AndNotOneItHolds()
        {
            string db = TestDb.Create("dlgscan");
            string sFilms = Share + "dlgscan/Films/";
            Directory.CreateDirectory("/tmp/nmjtests/dlgscan/Films");
            // Three files are created: one the database holds, one it lacks, and a .txt file the
            // report is expected to leave out.
            File.WriteAllText("/tmp/nmjtests/dlgscan/Films/Known.avi", "x");
            File.WriteAllText("/tmp/nmjtests/dlgscan/Films/Newcomer.avi", "x");
            File.WriteAllText("/tmp/nmjtests/dlgscan/Films/Notes.txt", "x");
            Sql(db, "INSERT INTO SCAN_DIRS (ID, DIRECTORY, CATEGORY) VALUES (1, '" + sFilms + "', '1');" +
                "INSERT INTO VIDEOS (ID, PATH) VALUES (1, '" + sFilms + "Known.avi')");
            NMJCommon.UpdateParam(sFilms, "\\tmp\\nmjtests\\dlgscan\\Films");
            NMJCommon.PathsChanged();

            // Keeps the thread's current synchronization context, so the finally block can put it
            // back for later tests.
            SynchronizationContext old = SynchronizationContext.Current;
            // The background job reports to the progress dialog through the window's message loop.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            try
            {
                using (frmScan f = new frmScan { DBPath = db, VideoFilter = "Video|*.avi;*.mkv|All|*.*", AudioFilter = "Audio|*.mp3|All|*.*" })
                {
                    Open(f);
                    // The asserts read tbOutput right after the click, so they rely on the report
                    // being written by the time the handler returns.
                    Click(f, "btReport_Click");
                    string sReport = Find<TextBox>(f, "tbOutput").Text;
                    Assert.Contains("\\tmp\\nmjtests\\dlgscan\\Films\\Newcomer.avi", sReport);
                    Assert.DoesNotContain("Known.avi", sReport);
                    Assert.DoesNotContain("Notes.txt", sReport);
                    // Counts only Newcomer.avi, since Known.avi is in VIDEOS and Notes.txt is not
                    // listed.
                    Assert.Contains("1 Video Files Not In The Database", sReport);
                }

                // Without a database the dialog says so and closes.
                using (frmScan f = new frmScan { VideoFilter = "Video|*.avi|All|*.*", AudioFilter = "Audio|*.mp3|All|*.*" })
                {
                    // With no DBPath set, opening the form brings up a Problem Detected message,
                    // and after it is dismissed the form is expected to be hidden.
                    Assert.Equal("Problem Detected", Dismiss(() => Open(f)));
                    Assert.False(f.Visible);
                }
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(old);
            }
        }

        [Fact]
        public void ProgressDialogShowsHeadingDetailAndPercent_AndCancels()
        {
            using (frmProgress f = new frmProgress { ShowCancel = true })
            {
                Open(f);
                f.ProgressValue = 10;
                // The percent comes from the third part of the string: 42.7 shows as 42, so the
                // value is cut, not rounded.
                f.ProgressString = "Adding files...|Film.avi|42.7";
                Assert.Equal(42, Find<ProgressBar>(f, "progressBar1").Value);
                // An empty heading keeps the last one; -1 leaves the bar where ProgressValue put it;
                // values past 100 stop at 100.
                f.ProgressValue = 1000;
                f.ProgressString = "|Other.avi|-1";
                Assert.Equal("Adding files...", Find<Label>(f, "lbHeading").Text);
                Assert.Equal("Other.avi", Find<Label>(f, "lbDetail").Text);
                Assert.Equal(100, Find<ProgressBar>(f, "progressBar1").Value);
                Assert.False(f.blCancelled);
                // The asserts around the click show Cancel turning blCancelled from false to true.
                Click(f, "btCancel_Click");
                Assert.True(f.blCancelled);
            }
        }

        [Fact]
        public void ShowErrorListShowsTheLines()
        {
            ArrayList alShown = new ArrayList();
            // ShowErrorList blocks in its modal list, so Dismiss copies the ListBox items in its
            // Inspect callback while the window is still open.
            string sCaption = Dismiss(() => NMJCommon.ShowErrorList(new ArrayList { "Series 4 has no seasons", "Season 9 has no series" }),
                f => alShown.AddRange(Find<ListBox>(f, "lbErrors").Items));
            // The caption is the Error entry of the strings resource.
            Assert.Equal(strings.Error, sCaption);
            Assert.Equal(new object[] { "Series 4 has no seasons", "Season 9 has no series" }, alShown.ToArray());
        }

        [Fact]
        public void ReportWritesTheTickedColumnsOfEveryRowToTheFileChosen()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("ID"); dt.Columns.Add("TITLE"); dt.Columns.Add("YEAR");
            // The rows carry a comma and embedded double quotes, so the CSV output shows how each
            // is treated.
            dt.Rows.Add("1", "Film, One", "2001");
            dt.Rows.Add("2", "Two \"Quoted\"", "2002");
            string sFile = "/tmp/nmjtests/dlgreport.csv";
            File.Delete(sFile);
            using (frmReport f = new frmReport())
            {
                f.SectionType = "Movies";
                f.dtData = dt;
                f.Show();
                Application.DoEvents();
                DataGridView dg = Find<DataGridView>(f, "dgSelection");
                // Ticks column 1 of the first two selection rows. The expected header shows these
                // stand for REC_ID and TITLE; YEAR is left unticked and is not written.
                dg[1, 0].Value = true;
                dg[1, 1].Value = true;
                // Mono's save dialog: its file name box is the one plain combo box that takes typing.
                Dismiss(() => Click(f, "btCreateExecute_Click"), d =>
                {
                    // The exact-type test leaves out classes derived from ComboBox.
                    FindAll<ComboBox>(d).Find(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = sFile;
                    // Accepts the dialog through whichever button reads Save or Open.
                    FindAll<Button>(d).Find(b => b.Text == "Save" || b.Text == "Open").PerformClick();
                });
            }
            // Every value is written as ="…". The comma in 'Film, One' becomes a space, giving two
            // spaces, and each double quote inside a value is doubled.
            Assert.Equal(new[] { "REC_ID,TITLE", "=\"1\",=\"Film  One\"", "=\"2\",=\"Two \"\"Quoted\"\"\"" }, File.ReadAllLines(sFile));
        }

        /// <summary>
        /// Depth-first walk that collects every control of type T, each parent before its children.
        /// Unlike Controls.Find it needs no control name.
        /// </summary>
        private static System.Collections.Generic.List<T> FindAll<T>(Control Parent) where T : Control
        {
            var all = new System.Collections.Generic.List<T>();
            foreach (Control c in Parent.Controls)
            {
                if (c is T) all.Add((T)c);
                all.AddRange(FindAll<T>(c));
            }
            return all;
        }

        [Fact]
        public void EditCastSavesAnAddedAndARemovedCastMember_AndWantsASelectionToRemove()
        {
            string db = TestDb.Create("dlgcast");
            // Seeds one show with one cast member and one director, so the director's row can be
            // checked afterwards as untouched.
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, TITLE_TYPE) VALUES (1, 'Film', '1');" +
                "INSERT INTO VIDEO_PERSONS (ID, NAME) VALUES (1, 'Ann Actor'), (2, 'Dan Director');" +
                "INSERT INTO SHOWS_PERSONS (PERSONS_ID, SHOWS_ID, PERSON_TYPE) VALUES (1, 1, 'CAST'), (2, 1, 'DIRECTOR')");
            using (frmEditCast f = new frmEditCast { sShowID = "1", sDBPath = db })
            {
                Open(f);
                ListBox lbCast = Find<ListBox>(f, "lbTitleCast");
                // With nothing selected in lbTitleCast, Remove is refused with an Error message.
                Assert.Equal("Error", Dismiss(() => Click(f, "btRemoveCast_Click")));

                // Types a name that is not in VIDEO_PERSONS. The final check expects it saved as a
                // cast member.
                Find<ComboBox>(f, "cboCastList").Text = "Bob Actor";
                Click(f, "btAddCast_Click");
                lbCast.SelectedItem = "Ann Actor";
                Click(f, "btRemoveCast_Click");
                Assert.True(f.blUpdated);
            }
            // group_concat gives only Bob Actor: the added name is linked as cast and Ann Actor's
            // cast link is gone.
            Assert.Equal("Bob Actor", Scalar(db, "SELECT group_concat(NAME) FROM SHOWS_PERSONS JOIN VIDEO_PERSONS ON VIDEO_PERSONS.ID=PERSONS_ID WHERE SHOWS_ID=1 AND PERSON_TYPE='CAST'"));
            Assert.Equal("1", Scalar(db, "SELECT COUNT(*) FROM SHOWS_PERSONS WHERE PERSON_TYPE='DIRECTOR'"));
        }

        [Fact]
        public void EditGenresAddsAGenreToTheTitle_AndWantsASelectionToRemove()
        {
            string db = TestDb.Create("dlggenre");
            // Drama is linked to two shows, so editing show 1 can be checked against show 2.
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, TITLE_TYPE) VALUES (1, 'Film', '1'), (2, 'Other', '1');" +
                "INSERT INTO VIDEO_GENRES (ID, NAME) VALUES (1, 'Drama');" +
                "INSERT INTO SHOWS_GENRES (GENRES_ID, SHOWS_ID) VALUES (1, 1), (1, 2)");
            using (frmEditGenreKeywords f = new frmEditGenreKeywords { Section = "video", WindowType = "Genres", EntryType = 1, sShowID = "1", sDBPath = db })
            {
                Open(f);
                Assert.Equal(new object[] { "Drama" }, new ArrayList(Find<ListBox>(f, "lbExisting").Items).ToArray());
                Assert.Equal("Error", Dismiss(() => Click(f, "btRemove_Click")));
                Find<ComboBox>(f, "cboSelection").Text = "Western";
                Click(f, "btAdd_Click");
            }
            Assert.Equal("Drama,Western", Scalar(db, "SELECT group_concat(NAME) FROM (SELECT NAME FROM SHOWS_GENRES JOIN VIDEO_GENRES ON VIDEO_GENRES.ID=GENRES_ID WHERE SHOWS_ID=1 ORDER BY NAME)"));
            // Show 2 still has its single Drama link.
            Assert.Equal("1", Scalar(db, "SELECT COUNT(*) FROM SHOWS_GENRES WHERE SHOWS_ID=2"));

            // A series with Update All Episodes: its episodes get the genres added and lose those removed.
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, TITLE_TYPE) VALUES (10, 'Series', '2'), (11, 'Pilot', '3'); INSERT INTO EPISODES (EPISODE_ID, SERIES_ID) VALUES (11, 10);" +
                "INSERT INTO SHOWS_GENRES (GENRES_ID, SHOWS_ID) VALUES (1, 10), (1, 11)");
            using (frmEditGenreKeywords f = new frmEditGenreKeywords { Section = "video", WindowType = "Genres", EntryType = 2, sShowID = "10", sDBPath = db })
            {
                Open(f);
                Find<ComboBox>(f, "cboSelection").Text = "Western";
                Click(f, "btAdd_Click");
                Find<ListBox>(f, "lbExisting").SelectedItem = "Drama";
                Click(f, "btRemove_Click");
            }
            // The episode is expected to end with Western alone.
            Assert.Equal("Western", Scalar(db, "SELECT group_concat(NAME) FROM SHOWS_GENRES JOIN VIDEO_GENRES ON VIDEO_GENRES.ID=GENRES_ID WHERE SHOWS_ID=11"));
        }

        [Fact]
        public void BulkGenresAppliesAGenreToTheChosenTitles_AndWantsAChoice()
        {
            string db = TestDb.Create("dlgbulk");
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, TTID, TITLE_TYPE) VALUES (1, 'Alpha', 'tt1', '1'), (2, 'Beta', 'tt2', '1'), (3, 'Gamma', 'tt3', '1')");
            using (frmBulkGenres f = new frmBulkGenres { sDBConnString = db })
            {
                Open(f);
                // The test calls SetUpForm after Open, and dgGenre is then expected to list all
                // three shows.
                f.SetUpForm();
                DataGridView dg = Find<DataGridView>(f, "dgGenre");
                Assert.Equal(3, dg.Rows.Count);
                Find<ComboBox>(f, "cboGenreEdit").Text = "Western";
                // With the selection cleared, Add is refused with Nothing Selected even though a
                // genre name is typed.
                dg.ClearSelection();
                Assert.Equal("Nothing Selected", Dismiss(() => Click(f, "btAddGenre_Click")));

                dg.Rows[0].Selected = true;
                dg.Rows[2].Selected = true;
                Click(f, "btAddGenre_Click");
            }
            // Only the selected rows 0 and 2, shows 1 and 3, get the new genre.
            Assert.Equal("1,3", Scalar(db, "SELECT group_concat(SHOWS_ID) FROM (SELECT SHOWS_ID FROM SHOWS_GENRES JOIN VIDEO_GENRES ON VIDEO_GENRES.ID=GENRES_ID WHERE NAME='Western' ORDER BY SHOWS_ID)"));
        }

        [Fact]
        public void PlaylistDialogsGiveTheNameAndTheChosenTracksNotYetInThePlaylist()
        {
            using (frmPlaylistName f = new frmPlaylistName())
            {
                // frmPlaylistName is never shown here; its handlers are invoked directly.
                Find<TextBox>(f, "tbName").Text = "Road Trip";
                Click(f, "btCancel_Click");
                // Cancel leaves PlaylistName empty even with text typed, and OK then gives the
                // text.
                Assert.Equal("", f.PlaylistName);
                Click(f, "btOK_Click");
                Assert.Equal("Road Trip", f.PlaylistName);
            }

            string db = TestDb.Create("dlgplaylist");
            // Three songs share one artist, album and genre, and song 1 is already in the Road
            // Trip playlist.
            Sql(db, "INSERT INTO SONGS (ID, TITLE, PATH) VALUES (1, 'One', 'a/1.mp3'), (2, 'Two', 'a/2.mp3'), (3, 'Three', 'a/3.mp3');" +
                "INSERT INTO SONG_PERSONS (ID, NAME) VALUES (1, 'Band');" +
                "INSERT INTO SONG_PERSONS_SONGS (PERSONS_ID, SONGS_ID) VALUES (1, 1), (1, 2), (1, 3);" +
                "INSERT INTO SONG_ALBUMS (ID, TITLE) VALUES (1, 'Album');" +
                "INSERT INTO SONG_ALBUMS_SONGS (ALBUMS_ID, SONGS_ID) VALUES (1, 1), (1, 2), (1, 3);" +
                "INSERT INTO SONG_GENRES (ID, NAME) VALUES (1, 'Rock');" +
                "INSERT INTO SONG_GENRES_SONGS (GENRES_ID, SONGS_ID) VALUES (1, 1), (1, 2), (1, 3);" +
                "INSERT INTO SONG_PLS (ID, NAME, TOTAL_ITEM) VALUES (1, 'Road Trip', 1);" +
                "INSERT INTO SONG_PLS_ITEM (PLS_ID, SONGS_ID, SEQUENCE) VALUES (1, 1, '1')");
            using (frmPlaylistAdd f = new frmPlaylistAdd { DBPath = db, PlaylistID = "1" })
            {
                Open(f);
                DataGridView dg = Find<DataGridView>(f, "dgTracks");
                // Only songs 2 and 3, those not yet in playlist 1, are listed.
                Assert.Equal(2, dg.Rows.Count);
                Assert.Equal("Band", dg.Rows[0].Cells["colArtist"].Value);
                Assert.Equal("Album", dg.Rows[0].Cells["colAlbum"].Value);
                Assert.Equal("Rock", dg.Rows[0].Cells["Genre"].Value);
                dg.ClearSelection();
                // Picks the row titled Three and selects its first cell.
                foreach (DataGridViewRow r in dg.Rows)
                    if (r.Cells["colTitle"].Value.ToString() == "Three")
                        r.Cells[0].Selected = true;
                Click(f, "btMoveToAdd_Click");
                Click(f, "btOK_Click");
                // Moving the track to the add list and pressing OK leaves alSongs holding the song
                // ID 3 as a string.
                Assert.Equal(new object[] { "3" }, f.alSongs.ToArray());
            }
        }
    }

    /// <summary>
    /// The empty class only carries the collection's name.
    /// </summary>
    [CollectionDefinition("Dialogs")]
    public class DialogsCollection
    {
    }

    /// <summary>The chart dialog, against the web stand-in's top-rated chart.</summary>
    [Collection("Dialogs")]
    public class DialogWebTests : IClassFixture<WebStandIn>
    {
        [Fact]
        public void Top250MarksTheOwnedFilmsAndFilesThemInItsGenre()
        {
            string db = TestDb.Create("dlgtop");
            // One show's ID is one the chart is expected to list, and the other's is one it is
            // not.
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, TTID, TITLE_TYPE) VALUES (1, 'Owned', 'tt0910001', '1'), (2, 'Not charted', 'tt0000009', '1')");
            // dtMovies holds ID, TITLE and TTID of every show, the rows the chart is matched
            // against.
            DataTable dtTitles = NMJCommon.GetTable("SELECT ID, TITLE, TTID FROM SHOWS", db);
            using (Top250 f = new Top250 { sDBPath = db, dtMovies = dtTitles })
            {
                DialogTests.Open(f);
                DataGridView dg = DialogTests.Find<DataGridView>(f, "dataGridView1");
                Assert.True(dg.Rows.Count > 1);
                int iOwned = 0;
                foreach (DataGridViewRow r in dg.Rows)
                {
                    // Column 3 holds the chart entry's ID. Only the owned film's row is PaleGreen;
                    // every other row is PaleVioletRed.
                    bool blOwned = r.Cells[3].Value.ToString() == "tt0910001";
                    Assert.Equal(blOwned ? System.Drawing.Color.PaleGreen : System.Drawing.Color.PaleVioletRed, r.DefaultCellStyle.BackColor);
                    if (blOwned) iOwned++;
                }
                Assert.Equal(1, iOwned);
                // The group box heading counts the owned films against all rows in the chart.
                Assert.StartsWith("Current IMDB Top Films - You have 1 of " + dg.Rows.Count, DialogTests.Find<GroupBox>(f, "groupBox1").Text);
                DialogTests.Click(f, "btAddToGenre_Click");
            }
            // After the add, only show 1 is linked to the chart's genre; the uncharted show is
            // not.
            Assert.Equal("1", Scalar(db, "SELECT group_concat(SHOWS_ID) FROM SHOWS_GENRES JOIN VIDEO_GENRES ON VIDEO_GENRES.ID=GENRES_ID WHERE NAME='IMDB Top 250'"));
        }
    }
}
