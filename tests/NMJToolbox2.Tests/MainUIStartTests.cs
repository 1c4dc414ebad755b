/*
 * These tests drive the main window through MainWindow helpers that reach its controls, fields and
 * handlers by name, on databases built by TestDb. They cover four areas: settings that survive a
 * close and restart, command-line runs that end by themselves, the tree on each tab under sort,
 * filter and search, and the dialogs behind the Settings menu. Modal polls for modal dialogs while
 * an action runs, lets a callback handle each one or answers it OK, and returns their captions for
 * the tests to assert on. NMJCommon's parameter store is shared by every test and saved to a file,
 * so tests that change it put values back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace NMJToolbox2.Tests
{
    /// <summary>
    /// The main window's start (settings read back), its command-line run, browsing the tree and
    /// the Settings menu, on media.dbs made from the schema and the sample library.
    /// </summary>
    public class MainUIStartTests
    {
        /// <summary>
        /// The window as it is once shown: every control has its handle (under Mono a tab switch
        /// raises no SelectedIndexChanged and a DateTimePicker gives no Text without one).
        /// </summary>
        internal static frmMainUI Shown(string db)
        {
            frmMainUI f = MainWindow.Open(db);
            Handles(f);
            return f;
        }

        /// <summary>
        /// Reading Handle forces the native window to be created, and recursing into Controls
        /// covers controls nested in panels and tab pages. The value itself is never used.
        /// </summary>
        private static void Handles(Control c)
        {
            IntPtr h = c.Handle;
            foreach (Control k in c.Controls) Handles(k);
        }

        /// <summary>
        /// Runs Action while modal windows are handled: Handle gets each new one first and says
        /// whether it dealt with it; any other is answered OK. The progress window of a background
        /// job is left to close itself. Returns the captions of the windows answered.
        /// </summary>
        internal static List<string> Modal(Func<Form, bool> Handle, Action Action)
        {
            List<string> captions = new List<string>();
            HashSet<Form> seen = new HashSet<Form>();
            // A Windows Forms timer ticks on the UI thread's message queue, so it still fires
            // while a dialog's own ShowDialog loop runs inside Action. It checks every 100 ms.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                // OpenForms is copied with ToList because setting DialogResult closes the form,
                // which would change the collection during the loop.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // The seen set keeps a dialog that is still open on the next tick from being
                    // recorded or answered twice. This matters when Handle leaves it open while it
                    // works.
                    if (!f.Modal || !f.Visible || f is frmProgress || seen.Contains(f)) continue;
                    seen.Add(f);
                    captions.Add(f.Text);
                    // Setting DialogResult on a modal form closes it and makes ShowDialog return
                    // that value. A Handle that returns false falls through to OK.
                    if (Handle == null || !Handle(f)) f.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            // The timer is stopped even if Action throws, so it cannot go on answering dialogs
            // that belong to later tests.
            try { Action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return captions;
        }

        private static DataTable Query(string db, string sql)
        {
            var dt = new DataTable();
            using (var con = new SQLiteConnection("Data Source=" + TestDb.Unix(db)))
            using (var da = new SQLiteDataAdapter(sql, con)) da.Fill(dt);
            return dt;
        }

        private static string[] Top(TreeView tv) { return tv.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(); }
        /// <summary>
        /// Each node's text is followed by its children in brackets, recursively. For example, a
        /// series with two empty seasons gives "Show(S1(),S2())". Two calls with equal results mean
        /// two trees of the same shape and order.
        /// </summary>
        private static string Tree(TreeNodeCollection nodes) { return string.Join(",", nodes.Cast<TreeNode>().Select(n => n.Text + "(" + Tree(n.Nodes) + ")")); }

        #region Start

        [Fact]
        public void Start_OpensWithTheSettingsSavedOnClosing()
        {
            string db = TestDb.Sample("start-settings");
            // The recent-files entry is filed in the backslash form, like the paths that
            // MainWindow.Open accepts.
            string other = "\\tmp\\nmjtests\\start-other\\nmj_database\\media.db";
            frmMainUI a = MainWindow.Open(db);
            a.Size = new System.Drawing.Size(1010, 705);
            // AddMRU files other first. Closing then files db ahead of it, which is why the
            // read-back order is db, other.
            MainWindow.Call(a, "AddMRU", other);
            MainWindow.Get<ToolStripMenuItem>(a, "autoSaveToolStripMenuItem").Checked = true;
            MainWindow.Get<ToolStripMenuItem>(a, "miAutoOpenLastDB").Checked = true;
            MainWindow.Get<ToolStripTextBox>(a, "miMaxCast").Text = "7";
            MainWindow.Get<ToolStripTextBox>(a, "tsmSeasonWording").Text = "Series";
            // Closing saves the settings (and files the open database as the most recent).
            MainWindow.Call(a, "frmMain_FormClosing", a, new FormClosingEventArgs(CloseReason.UserClosing, false));
            a.Dispose();

            // A new start: the constructor, then what frmMain_Shown does first (read the file, apply it).
            frmMainUI b = MainWindow.Open("");
            // LoadParam reloads the file that FormClosing saved, and LoadParams then applies those
            // values to the new window's size and menus.
            NMJCommon.LoadParam();
            MainWindow.Call(b, "LoadParams");
            try
            {
                Assert.Equal(new System.Drawing.Size(1010, 705), b.Size);
                // Only the first two recent entries are compared, because the list can also hold
                // entries filed by other tests.
                Assert.Equal(new[] { db, other }, MainWindow.Get<ToolStripMenuItem>(b, "miRecentFiles").DropDownItems
                    .Cast<ToolStripItem>().Select(i => i.Tag.ToString()).Take(2).ToArray());
                Assert.True(MainWindow.Get<ToolStripMenuItem>(b, "autoSaveToolStripMenuItem").Checked);
                Assert.True(MainWindow.Get<ToolStripMenuItem>(b, "miAutoOpenLastDB").Checked);
                Assert.Equal("7", MainWindow.Get<ToolStripTextBox>(b, "miMaxCast").Text);
                Assert.Equal("Series", MainWindow.Get<ToolStripTextBox>(b, "tsmSeasonWording").Text);
                Assert.Equal(db, NMJCommon.GetParam("LastDBOpen", ""));
            }
            finally
            {
                // Later tests expect prompts and no auto save.
                NMJCommon.UpdateParam("AutoSave", "False");
                NMJCommon.UpdateParam("AutoOpenLastDB", "False");
                NMJCommon.UpdateParam("MaxCast", "");
                NMJCommon.UpdateParam("SeasonWord", "");
                NMJCommon.SaveParam();
                b.Dispose();
            }
        }

        #endregion

        #region Command line

        /// <summary>Starts the program as Program.Main does with Args and lets it run until it ends itself.</summary>
        private static List<string> RunCommandLine(params string[] Args)
        {
            // The arguments go to the constructor, the same way Program.Main passes them. The
            // switches are acted on once the window is shown.
            frmMainUI f = new frmMainUI(Args);
            List<string> captions = Modal(null, () =>
            {
                f.Show();
                // The 120-second limit turns a run that never ends into a failed assertion below,
                // rather than a test that hangs.
                DateTime until = DateTime.Now.AddSeconds(120);
                // DoEvents pumps the message queue so that the form's start-up work and its
                // closing can happen. The loop ends as soon as the form has disposed itself.
                while (!f.IsDisposed && DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
            });
            // The run ends with Application.Exit; its quit message must not end the next test's dialogs.
            Application.DoEvents();
            Assert.True(f.IsDisposed, "the command-line run did not end");
            return captions;
        }

        [Fact]
        public void CommandLine_CleanVideoRemovesTheEntriesWhoseFilesAreGoneAndExits()
        {
            string db = TestDb.Sample("start-cmd");
            // A share of its own, mapped to a folder that holds only two of the movie files.
            string share = "/opt/sybhttpd/localhost.drives/NETWORK_SHARE/StartCmd/";
            using (var con = new SQLiteConnection("Data Source=" + TestDb.Unix(db)))
            {
                con.Open();
                // The scan directory and every video path are moved onto a share used only by this
                // test, so the mapping set below resolves them to the temporary folder.
                new SQLiteCommand("UPDATE SCAN_DIRS SET DIRECTORY='" + share + "'; UPDATE VIDEOS SET PATH=REPLACE(PATH, '/Media/', '/StartCmd/');", con).ExecuteNonQuery();
            }
            Directory.CreateDirectory("/tmp/nmjtests/start-cmd/share/Movies");
            // The files are empty because only their existence is checked. Any movie whose file is
            // missing from this folder counts as gone.
            File.WriteAllText("/tmp/nmjtests/start-cmd/share/Movies/Lantern Season (2011).mkv", "");
            File.WriteAllText("/tmp/nmjtests/start-cmd/share/Movies/Orchard Street (1998).mkv", "");
            NMJCommon.LoadParam();
            // The parameter key is the share path itself and its value is the Windows folder,
            // matching how the Paths dialog stores the mapping.
            NMJCommon.UpdateParam(share, "\\tmp\\nmjtests\\start-cmd\\share");
            NMJCommon.SaveParam();

            // An empty caption list means the clean-up ran without showing any dialog.
            Assert.Empty(RunCommandLine(db, "/CLEANVIDEO"));

            Assert.Equal(new[] { "Lantern Season", "Orchard Street" },
                Query(db, "SELECT TITLE FROM SHOWS ORDER BY TITLE").Rows.Cast<DataRow>().Select(r => r[0].ToString()).ToArray());
            Assert.Equal(2, Query(db, "SELECT * FROM VIDEOS").Rows.Count);
            // Music and photos were not asked for: their files are gone too but they stay.
            Assert.Equal(5, Query(db, "SELECT * FROM SONGS").Rows.Count);
            Assert.Equal(2, Query(db, "SELECT * FROM PHOTOS").Rows.Count);
        }

        [Fact]
        public void CommandLine_HelpShowsTheSwitchesAndAMissingDatabaseIsReported()
        {
            // /HELP shows exactly one dialog, titled with the help caption, and the run then ends.
            Assert.Equal(new[] { strings.ArgumentHelp }, RunCommandLine("/HELP"));

            // The harmless mistake: a database path that isn't there.
            string missing = "\\tmp\\nmjtests\\start-none\\nmj_database\\media.db";
            // A database that is not there gives a single error dialog, and the check after it
            // confirms the run did not create the file.
            Assert.Equal(new[] { strings.Error }, RunCommandLine(missing, "/VIDEO"));
            Assert.False(File.Exists(TestDb.Unix(missing)));
        }

        #endregion

        #region Browse

        [Fact]
        public void Browse_TreeHoldsEveryKindAndFollowsSortFiltersAndSearch()
        {
            string db = TestDb.Sample("start-browse");
            // Rated below Spoil Heap, Blasting Day puts Season 2 first in the rating order.
            TestDb.Sql(db, "UPDATE SHOWS SET RATING='7.5' WHERE ID=15");
            // A newer database (minor version 10) and a genre with an apostrophe.
            TestDb.Sql(db, "UPDATE DB_VERSION SET VERSION='1.10'; INSERT INTO VIDEO_GENRES (ID, NAME) VALUES (90, 'Children&apos;s'); INSERT INTO SHOWS_GENRES (SHOWS_ID, GENRES_ID) VALUES (2, 90)");
            frmMainUI f = null;
            // No dialog may appear on opening, not even for the newer database version set just
            // above.
            Assert.Empty(MainWindow.Answering(DialogResult.OK, () => f = Shown(db)));
            try
            {
                TabControl tabs = MainWindow.Get<TabControl>(f, "tabControl1");
                TreeView tv = MainWindow.Get<TreeView>(f, "treeView1");
                ComboBox sort = MainWindow.Get<ComboBox>(f, "cboSortOrder");
                ComboBox genre = MainWindow.Get<ComboBox>(f, "cboGenreFilter");
                CheckBox hide = MainWindow.Get<CheckBox>(f, "chkHideWatched");

                // Movies, one with two files.
                tabs.SelectedIndex = 0;
                // Sort choices are found by their localized caption, so the test does not depend
                // on the order of items in the box.
                sort.SelectedIndex = sort.Items.IndexOf(strings.AlphabeticalSearchTitle);
                Assert.Equal(new[] { "The Glass Harbour", "Lantern Season", "Orchard Street" }, Top(tv));
                // The first movie node holds one child for each of its two files.
                Assert.Equal(2, tv.Nodes[0].Nodes.Count);
                sort.SelectedIndex = sort.Items.IndexOf(strings.ByRating);
                Assert.Equal(new[] { "Lantern Season", "The Glass Harbour", "Orchard Street" }, Top(tv));
                genre.SelectedIndex = genre.Items.IndexOf("Comedy");
                Assert.Equal(new[] { "Orchard Street" }, Top(tv));
                genre.SelectedIndex = 0;
                // The genre is stored with the entity &apos;, yet the box is searched by the plain
                // apostrophe. This checks that the name is decoded before it is listed.
                genre.SelectedIndex = genre.Items.IndexOf("Children's");
                Assert.Equal(new[] { "Orchard Street" }, Top(tv));
                genre.SelectedIndex = 0;
                // Hiding watched items drops Orchard Street and keeps the order of the last sort
                // chosen.
                hide.Checked = true;
                Assert.Equal(new[] { "Lantern Season", "The Glass Harbour" }, Top(tv));

                // TV: series, seasons, episodes; the watched episode stays hidden. Leaving a
                // selected movie that is not the last raises no error, and a sort TV lacks
                // becomes the first, in the tree as in the box.
                sort.SelectedIndex = sort.Items.IndexOf(strings.ByRuntime);
                tv.SelectedNode = tv.Nodes[0];
                Assert.Empty(MainWindow.Answering(DialogResult.OK, () => tabs.SelectedIndex = 1));
                Assert.Equal(strings.Alphabetical, sort.Text);
                string shown = Tree(tv.Nodes);
                // Picking another sort and coming back to the first rebuilds the tree. It must
                // match the tree built on the tab switch, which shows that the fallback sort was
                // really applied.
                sort.SelectedIndex = 1;
                sort.SelectedIndex = 0;
                Assert.Equal(Tree(tv.Nodes), shown);
                Assert.Equal("The Quarry", tv.Nodes.Cast<TreeNode>().Single().Text);
                Assert.Equal(new[] { "The Quarry Season 1", "The Quarry Season 2" }, tv.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                // Hide watched is still on, so season 1 lists one episode. Turning it off below
                // brings back the second one.
                Assert.Equal(new[] { "Spoil Heap" }, tv.Nodes[0].Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                hide.Checked = false;
                Assert.Equal(2, tv.Nodes[0].Nodes[0].Nodes.Count);

                // Music: albums with their tracks, the artist filter, then search.
                tabs.SelectedIndex = 2;
                Assert.Equal(new[] { "Night Ferry", "Salt Roads" }, Top(tv));
                Assert.Equal(new[] { "Low Tide", "The Causeway", "Salt Roads" }, tv.Nodes[1].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
                MainWindow.Get<ComboBox>(f, "cboArtistFilter").Text = "Fenna Lowe";
                // Typing an artist only sets the combo text; the button click is what applies the
                // filter to the tree.
                MainWindow.Click(f, "btFilterArtist_Click");
                Assert.Equal(new[] { "Night Ferry" }, Top(tv));
                // The toolbar gives the search box room to click and type into.
                ToolStripTextBox search = MainWindow.Get<ToolStripTextBox>(f, "tbSearchPhrase");
                // Laying out the owning tool strip gives the search box its real width, which the
                // assertion then checks.
                search.Owner.PerformLayout();
                Assert.Equal(100, search.Width);
                search.Text = "clock";
                // A match selects the node and fills the detail fields, as the track artist shown
                // for it proves.
                MainWindow.Click(f, "btSearchTree_Click");
                Assert.Equal("Harbour Clock", tv.SelectedNode.Text);
                Assert.Equal("Fenna Lowe", MainWindow.Get<TextBox>(f, "tbTrackArtist").Text);

                tabs.SelectedIndex = 3;
                Assert.Equal(new[] { "Evening Mix" }, Top(tv));
                tabs.SelectedIndex = 4;
                // The photo folder is looked up by name because the test does not fix where it
                // sits among the top-level nodes.
                Assert.Equal(new[] { "IMG_0101", "IMG_0102" }, tv.Nodes.Cast<TreeNode>().Single(n => n.Text == "Coast Walk").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            }
            finally { f.Dispose(); }
        }

        [Fact]
        public void Browse_SearchWithoutAMatchSaysSoAndKeepsTheSelection()
        {
            frmMainUI f = Shown(TestDb.Sample("start-search"));
            try
            {
                TreeView tv = MainWindow.Get<TreeView>(f, "treeView1");
                // A search with no match shows one information dialog and leaves this selected
                // node in place.
                tv.SelectedNode = tv.Nodes[1];
                MainWindow.Get<ToolStripTextBox>(f, "tbSearchPhrase").Text = "nowhere";
                Assert.Equal(new[] { strings.Information }, MainWindow.Answering(DialogResult.OK, () => MainWindow.Click(f, "btSearchTree_Click")));
                Assert.Same(tv.Nodes[1], tv.SelectedNode);
                // The search starts after the selection and wraps round.
                MainWindow.Get<ToolStripTextBox>(f, "tbSearchPhrase").Text = "season";
                MainWindow.Click(f, "btSearchTree_Click");
                Assert.Equal("Lantern Season", tv.SelectedNode.Text);
            }
            finally { f.Dispose(); }
        }

        #endregion

        #region Settings

        [Fact]
        public void Settings_PathsOverlaysAndArticlesAreKeptFromTheirDialogs()
        {
            string db = TestDb.Sample("start-paths");
            string share = "/opt/sybhttpd/localhost.drives/NETWORK_SHARE/StartPaths/";
            using (var con = new SQLiteConnection("Data Source=" + TestDb.Unix(db)))
            {
                con.Open();
                new SQLiteCommand("UPDATE SCAN_DIRS SET DIRECTORY='" + share + "'", con).ExecuteNonQuery();
            }
            Directory.CreateDirectory("/tmp/nmjtests/start-paths/share");
            frmMainUI f = MainWindow.Open(db);
            try
            {
                // Paths: the share's Windows folder, and no photos scanned from it.
                Modal(d =>
                {
                    if (!(d is frmPaths)) return false;
                    DataGridView grid = MainWindow.Get<DataGridView>(d, "dgPaths");
                    // The current cell is set first so that its column index can be handed to the
                    // end-edit handler.
                    grid.CurrentCell = grid.Rows[0].Cells["WINDOWS_PATH"];
                    grid.Rows[0].Cells["WINDOWS_PATH"].Value = "\\tmp\\nmjtests\\start-paths\\share";
                    // Setting Value in code raises no end-edit event, so the handler that takes up
                    // the new path is called directly.
                    MainWindow.Call(d, "dgPaths_CellEndEdit", grid, new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, 0));
                    grid.Rows[0].Cells["colPhoto"].Value = false;
                    // Clicking the dialog's button keeps the edits, and returning true tells Modal
                    // that this dialog is already dealt with.
                    MainWindow.Click(d, "button1_Click");
                    return true;
                }, () => MainWindow.Click(f, "pathsToolStripMenuItem_Click"));
                // CATEGORY is compared with the value the dialog writes once the photo box has
                // been cleared.
                Assert.Equal("47", Query(db, "SELECT CATEGORY FROM SCAN_DIRS").Rows[0][0].ToString());
                // The share prefix is replaced by the Windows folder entered in the dialog, and
                // the rest of the path follows with backslashes. The fourth element of the
                // returned array holds this mapped path.
                Assert.Equal("\\tmp\\nmjtests\\start-paths\\share\\Movies\\x.mkv", NMJCommon.PCHToWindowsPath(share + "Movies/x.mkv", db)[3]);

                // Overlays on: the status bar says so.
                Modal(d =>
                {
                    if (!(d is frmOverlayOptions)) return false;
                    MainWindow.Get<CheckBox>(d, "cbOverlaysOn").Checked = true;
                    MainWindow.Click(d, "btOK_Click");
                    return true;
                }, () => MainWindow.Click(f, "miOverlays_Click"));
                Assert.Equal(strings.OverlaysOnFlag, MainWindow.Get<ToolStripLabel>(f, "tslOverlays").Text);

                // Custom articles are dropped from search titles like the built-in ones.
                Modal(d =>
                {
                    if (!(d is frmCustomArticles)) return false;
                    // Articles are entered one per line.
                    MainWindow.Get<TextBox>(d, "tbArticles").Text = "Der" + Environment.NewLine + "La";
                    MainWindow.Click(d, "btSave_Click");
                    return true;
                }, () => MainWindow.Click(f, "miCustomArticles_Click"));
                // "Der" is one of the custom articles, so it is stripped along with the space that
                // follows it.
                Assert.Equal("Himmel", NMJCommon.ProcessArticle("Der Himmel"));
            }
            finally
            {
                // These settings go back to their defaults so later tests see overlays off and no
                // custom articles.
                NMJCommon.UpdateParam("OverlaysOn", "False");
                NMJCommon.UpdateParam("CustomArticles", "");
                NMJCommon.SaveParam();
                f.Dispose();
            }
        }

        [Fact]
        public void Settings_MaximumCastThatIsNoNumberFallsBackToZero()
        {
            frmMainUI f = MainWindow.Open("");
            try
            {
                ToolStripTextBox max = MainWindow.Get<ToolStripTextBox>(f, "miMaxCast");
                max.Text = "12";
                // A positive whole number is accepted without a prompt.
                Assert.Empty(MainWindow.Answering(DialogResult.OK, () => MainWindow.Click(f, "miMaxCast_Leave")));
                max.Text = "-3";
                // A negative count raises exactly one warning, after which the box is reset to
                // "0".
                Assert.Equal(new[] { strings.MaxCast }, MainWindow.Answering(DialogResult.OK, () => MainWindow.Click(f, "miMaxCast_Leave")));
                Assert.Equal("0", max.Text);
            }
            finally { f.Dispose(); }
        }

        [Fact]
        public void Settings_LanguageFromTheMenuSetsTheCultureAndIsSaved_AndTheQueryLanguageFollowsItsCombo()
        {
            frmMainUI f = MainWindow.Open("");
            // Changing the menu language switches the thread's cultures. The originals are kept
            // here so the finally block can restore them for later tests.
            System.Globalization.CultureInfo ui = System.Threading.Thread.CurrentThread.CurrentUICulture;
            System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            try
            {
                // Index 1 of the interface-language menu gives de-DE to the culture manager, to
                // both thread cultures and to the UILanguage parameter as "1".
                MainWindow.Get<ToolStripComboBox>(f, "micboLanguage").SelectedIndex = 1;
                Assert.Equal("de-DE", MainWindow.Get<System.Globalization.CultureInfo>(MainWindow.Get<object>(f, "cultureManager1"), "UICulture").Name);
                Assert.Equal("de-DE", System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal("de-DE", System.Threading.Thread.CurrentThread.CurrentCulture.Name);
                Assert.Equal("1", NMJCommon.GetParam("UILanguage", ""));
                // The query-language combo works on its own. Its index 3 sets the field to "de"
                // and leaves the interface culture unchanged.
                MainWindow.Get<ToolStripComboBox>(f, "tscboLanguage").SelectedIndex = 3;
                Assert.Equal("de", MainWindow.Get<string>(f, "QueryLanguage"));
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentUICulture = ui;
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
                NMJCommon.UpdateParam("UILanguage", "");
                NMJCommon.SaveParam();
                f.Dispose();
            }
        }

        #endregion
    }

    /// <summary>The start-up update check, against the web stand-in.</summary>
    public class MainUIStartWebTests : IClassFixture<WebStandIn>
    {
        [Fact]
        public void Settings_UpdateCheckReadsTheLatestVersionAndOffersNothingWhenCurrent_AndAFailedMediaInfoUpdateKeepsTheLibrary()
        {
            string latest = Path.Combine(Path.GetTempPath(), "nmjt2latest.txt");
            // The file is deleted first, so whatever is read from it below must have been written
            // by this check.
            File.Delete(latest);
            string library = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "MediaInfo.dll");
            frmMainUI f = MainWindow.Open("");
            try
            {
                bool updated = true;
                // No dialog appears, so the No answer is never used. CheckProgramUpdate returns
                // false because no update is offered.
                Assert.Empty(MainWindow.Answering(DialogResult.No, () => updated = (bool)MainWindow.Call(f, "CheckProgramUpdate")));
                Assert.False(updated);
                // The first line of the file holds the latest version read from the web, and it
                // equals the running assembly's version, which is why nothing was offered.
                Assert.Equal(typeof(frmMainUI).Assembly.GetName().Version.ToString(), File.ReadAllLines(latest)[0]);

                // A MediaInfo download that can't be unzipped puts the library it replaced back.
                File.WriteAllText(library, "the library in use");
                // Pointing MediaInfoFile at the text file makes the download something that cannot
                // be unzipped.
                MainWindow.Set(f, "MediaInfoFile", "nmjt2latest.txt");
                // Two dialogs are answered Yes, the offer and then the failure report, and
                // MediaInfoCheck returns false.
                Assert.Equal(2, MainWindow.Answering(DialogResult.Yes, () => Assert.False((bool)MainWindow.Call(f, "MediaInfoCheck"))).Count);
                // The library is back with its marker text, and no .old backup is left behind.
                Assert.Equal("the library in use", File.ReadAllText(library));
                Assert.False(File.Exists(library + ".old"));
            }
            finally
            {
                // Both files are removed so that no placeholder library is left next to the
                // executable for other tests.
                File.Delete(library);
                File.Delete(library + ".old");
                f.Dispose();
            }
        }
    }
}
