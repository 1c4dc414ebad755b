/*
 * Drives the main window through its own event handlers against media.db files built from the
 * schema, then checks the rows, image files and dialog captions each job leaves behind. Library
 * registers a scan folder and its local mapping for a new database; the remote test does the same
 * on the shared PlayerStandIn's share instead. Tests open the window and fill it through the
 * program's video or media scan before acting on the result. Run pumps the message loop while a
 * handler works, answering modal dialogs with OK and returning their captions, which tests count
 * or compare. Select, Drop, NewJpeg and Mp3 give the handlers a selected node, dropped files and
 * real image and audio files.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using static NMJToolbox2.Tests.TestDb;

namespace NMJToolbox2.Tests
{
    /// <summary>
    /// The main window's image, scanning and remote-control jobs, through its own handlers on a
    /// media.db made from the schema; the movies come in through the program's own video scan.
    /// </summary>
    public class MainUIMediaTests : IClassFixture<PlayerStandIn>
    {
        /// <summary>
        /// Prefix under which SCAN_DIRS and stored paths name files as the player sees them;
        /// Library pairs Share + NAME/Films/ with a local folder, so scanned rows carry this
        /// prefix, e.g. Share + "media-scan/Films/Alien.avi".
        /// </summary>
        private const string Share = "/opt/sybhttpd/localhost.drives/NETWORK_SHARE/";
        private readonly PlayerStandIn player;

        public MainUIMediaTests(PlayerStandIn player) { this.player = player; }

        /// <summary>
        /// A media.db whose scan folder Films (movies, category 1) maps to /tmp/nmjtests/NAME/Films,
        /// as the paths dialog stores the pair, holding the given files.
        /// </summary>
        private static string Library(string name, params string[] files)
        {
            string db = TestDb.Create(name);
            string films = "/tmp/nmjtests/" + name + "/Films/";
            Directory.CreateDirectory(films);
            foreach (string f in files) File.WriteAllText(films + f, "not really a video");
            // The directory keeps its trailing slash and the category is stored as text; the same
            // string, slash included, is the parameter name below, pairing the share folder with
            // its local Windows-style path.
            Sql(db, "INSERT INTO SCAN_DIRS (ID, DIRECTORY, CATEGORY) VALUES (1, '" + Share + name + "/Films/', '1')");
            NMJCommon.UpdateParam(Share + name + "/Films/", "\\tmp\\nmjtests\\" + name + "\\Films");
            // Called once the pair is stored and before any window opens on this database.
            NMJCommon.PathsChanged();
            return db;
        }

        /// <summary>
        /// Runs Action with the window's message loop reporting background work, answering each
        /// modal window but the progress dialog (which closes itself when its job ends) with OK;
        /// Fill may set a dialog up first. Returns the captions answered.
        /// </summary>
        private static string[] Run(Action Action, Action<Form> Fill = null)
        {
            var captions = new System.Collections.Generic.List<string>();
            var answered = new System.Collections.Generic.HashSet<Form>();
            // The previous context is restored in the finally block, so later code on this thread
            // doesn't post to a loop that no one pumps.
            SynchronizationContext old = SynchronizationContext.Current;
            // With a WinForms context installed, work a handler starts that reports back through
            // the context is posted to this thread's message loop, which keeps running while a
            // modal dialog is shown.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // This timer ticks through that same message loop, so it fires only while something
            // pumps messages, such as a dialog's modal run; every 100 ms it looks for dialogs to
            // answer.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    // answered.Add returns false for a form already handled, so a dialog that is
                    // still closing is neither answered nor recorded twice; the progress dialog is
                    // left to close itself.
                    if (f.Modal && f.Visible && f.DialogResult == DialogResult.None && !(f is frmProgress) && answered.Add(f))
                    {
                        captions.Add(f.Text);
                        if (Fill != null) Fill(f);
                        // Fill may close the dialog or set its result itself; only a dialog still
                        // open and undecided gets OK, which ends its modal run.
                        if (f.Visible && f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.OK;
                    }
                }
            };
            timer.Start();
            // The timer is stopped and the context restored even when Action throws, so a failed
            // assertion leaves no ticks answering the next test's dialogs.
            try { Action(); }
            finally { timer.Stop(); timer.Dispose(); SynchronizationContext.SetSynchronizationContext(old); }
            return captions.ToArray();
        }

        private static void Select(frmMainUI f, string Name)
        {
            TreeView tv = MainWindow.Get<TreeView>(f, "treeView1");
            // The window isn't shown: the tree reports a selection once it has its handle.
            Assert.NotEqual(IntPtr.Zero, tv.Handle);
            // Find matches node keys at every depth, here show IDs; indexing [0] throws when no
            // node has that key.
            tv.SelectedNode = tv.Nodes.Find(Name, true)[0];
        }

        private static void Drop(frmMainUI f, string Handler, string File)
        {
            // A drop of one file path with Copy both allowed and chosen; the handler is called
            // directly, with the window as sender.
            var e = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { File }), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy);
            MainWindow.Call(f, Handler, f, e);
        }

        private static string NewJpeg(string path, int w, int h)
        {
            using (var bm = new Bitmap(w, h))
            using (var g = Graphics.FromImage(bm))
            {
                // A solid fill, saved as a JPEG of exactly the caller's width and height, e.g.
                // 1200 by 1600 for the drop test.
                g.Clear(Color.Red);
                bm.Save(path, System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            return path;
        }

        /// <summary>An MP3 file: an ID3v2.3 tag (album, album artist, title) and silent MPEG frames.</summary>
        private static void Mp3(string path, string album, string artist, string title)
        {
            // Frames are built in memory first because the 10-byte header written later needs
            // their total length.
            var tag = new MemoryStream();
            foreach (var frame in new[] { new[] { "TALB", album }, new[] { "TPE2", artist }, new[] { "TIT2", title } })
            {
                // ASCII, so text.Length is also the byte count.
                byte[] text = System.Text.Encoding.ASCII.GetBytes(frame[1]);
                tag.Write(System.Text.Encoding.ASCII.GetBytes(frame[0]), 0, 4);
                // After the 4-byte ID: a 4-byte big-endian size, two flag bytes, then encoding
                // byte 0; the size counts that encoding byte, so "Blue" gives 5, and only the low
                // size byte is set, so text stays under 255 bytes.
                tag.Write(new byte[] { 0, 0, 0, (byte)(text.Length + 1), 0, 0, 0 }, 0, 7);
                tag.Write(text, 0, text.Length);
            }
            using (var fs = File.Create(path))
            {
                int n = (int)tag.Length;
                // "ID3", version 3.0, no flags, then the tag size in four seven-bit bytes as ID3v2
                // stores it; only the last two are filled, e.g. a 45-byte tag gives 0 and 45, a
                // 200-byte one gives 1 and 72.
                fs.Write(new byte[] { (byte)'I', (byte)'D', (byte)'3', 3, 0, 0, 0, 0, (byte)(n >> 7), (byte)(n & 127) }, 0, 10);
                tag.WriteTo(fs);
                // Twenty identical frames follow the tag, so the file carries audio data behind
                // it.
                for (int i = 0; i < 20; i++)
                {
                    byte[] mpeg = new byte[417];
                    mpeg[0] = 0xFF; mpeg[1] = 0xFB; mpeg[2] = 0x90; mpeg[3] = 0x64;
                    fs.Write(mpeg, 0, mpeg.Length);
                }
            }
        }

        [Fact]
        public void ScanAddsNewVideoMusicAndPhotosOnce_AndNotAnUntaggedTrack()
        {
            // Alien.avi is the one video file; Notes.txt sits beside it in the same folder.
            string db = Library("media-scan", "Alien.avi", "Notes.txt");
            string dir = "/tmp/nmjtests/media-scan/Films/";
            Mp3(dir + "01.mp3", "Blue", "The Band", "First");
            // 02.mp3 has no ID3 tag; the SONGS count of 1 below shows the scan leaves it out.
            File.WriteAllText(dir + "02.mp3", "no tag");
            NewJpeg(dir + "Beach.jpg", 40, 30);
            Directory.CreateDirectory(dir + "Shore");
            NewJpeg(dir + "Shore/Dune.jpg", 40, 30);
            // The folder's category is changed from Library's movie value so one folder yields
            // video, music and photo entries, as the three summaries below show.
            Sql(db, "UPDATE SCAN_DIRS SET CATEGORY='25'");
            frmMainUI f = MainWindow.Open(db);
            string report = "";
            DialogResult closed = DialogResult.None;
            Run(() => MainWindow.Click(f, "tsbScanReport_Click"), d =>
            {
                MainWindow.Click(d, "btReport_Click");
                report = MainWindow.Get<TextBox>(d, "tbOutput").Text;
                // Close ends the dialog's modal run (a hidden one would keep the window disabled);
                // the run is ended here either way, so that a hidden dialog fails rather than hangs.
                MainWindow.Click(d, "btExit_Click");
                closed = d.DialogResult;
                d.DialogResult = DialogResult.OK;
            });
            // The report names the file by its mapped local path, with backslashes, not by its
            // share path.
            Assert.Contains("\\tmp\\nmjtests\\media-scan\\Films\\Alien.avi", report);
            Assert.Equal(DialogResult.OK, closed);
            // Each kind's summary, no error; a second scan finds nothing new.
            Assert.Equal(new[] { "Entries Added", "Entries Added", "Entries Added" }, Run(() => MainWindow.Click(f, "tsbMediaScan_Click")));
            Assert.DoesNotContain(strings.Error, Run(() => MainWindow.Click(f, "tsbMediaScan_Click")));
            // The show exists once after two scans.
            Assert.Equal("1", Scalar(db, "SELECT COUNT(*) FROM SHOWS WHERE TITLE='Alien'"));
            Assert.Equal(Share + "media-scan/Films/Alien.avi", Scalar(db, "SELECT PATH FROM VIDEOS"));
            // Song and album are joined through SONG_ALBUMS_SONGS; the tagged album and title come
            // back as "Blue|First".
            Assert.Equal("Blue|First", Scalar(db, "SELECT SONG_ALBUMS.TITLE || '|' || SONGS.TITLE FROM SONG_ALBUMS, SONGS, SONG_ALBUMS_SONGS WHERE SONGS_ID=SONGS.ID AND ALBUMS_ID=SONG_ALBUMS.ID"));
            Assert.Equal("1", Scalar(db, "SELECT COUNT(*) FROM SONGS"));
            // Each folder its own album, though both are made within the same second.
            Assert.Equal("Films|" + Share + "media-scan/Films/Beach.jpg," + "Shore|" + Share + "media-scan/Films/Shore/Dune.jpg", Scalar(db, "SELECT GROUP_CONCAT(P) FROM (SELECT PHOTO_ALBUMS.TITLE || '|' || PHOTOS.PATH AS P FROM PHOTO_ALBUMS, PHOTOS, PHOTO_ALBUMS_PHOTOS WHERE PHOTOS_ID=PHOTOS.ID AND PHOTO_ALBUMS_ID=PHOTO_ALBUMS.ID ORDER BY P)"));

            // NFO export of the movies, as ticked in its dialog.
            Run(() => MainWindow.Click(f, "miBulkExportnfoFiles_Click"), d =>
            {
                // Only the movie box is ticked before OK.
                MainWindow.Get<CheckBox>(d, "cbMovies").Checked = true;
                MainWindow.Click(d, "btOK_Click");
            });
            // The NFO is written beside the video with the same base name.
            Assert.Contains("<title>Alien</title>", File.ReadAllText(dir + "Alien.nfo"));
            f.Dispose();
        }

        [Fact]
        public void PosterThumbnailAndWallpaperDroppedOnTheirBoxesAreSavedAtThePlayersSizes_ButNotAFileThatIsNoImage()
        {
            string db = Library("media-images", "Alien.avi");
            frmMainUI f = MainWindow.Open(db);
            Run(() => MainWindow.Click(f, "tsbVideoScan_Click"));
            string id = Scalar(db, "SELECT ID FROM SHOWS");
            Select(f, id);
            // Unticked, the dropped image is resized to each box's exact size rather than fitted,
            // which lets the sizes below be compared exactly.
            MainWindow.Get<ToolStripMenuItem>(f, "miKeepAspect").Checked = false;
            string jpg = NewJpeg("/tmp/nmjtests/media-images/big.jpg", 1200, 1600);

            Drop(f, "pbPoster_DragDrop", jpg);
            Drop(f, "pbThumbnail_DragDrop", jpg);
            Drop(f, "pbWallpaper_DragDrop", jpg);
            foreach (string column in new[] { "POSTER", "THUMBNAIL", "WALLPAPER" })
            {
                // The stored value is a path relative to the library folder, so the file is read
                // under /tmp/nmjtests/media-images/.
                string image = Scalar(db, "SELECT " + column + " FROM VIDEO_POSTERS WHERE ID=" + id);
                Assert.StartsWith("nmj_database/media/video/", image);
                // Each column is checked against its own size field of the window.
                Size size = MainWindow.Get<Size>(f, column == "POSTER" ? "szPoster" : column == "THUMBNAIL" ? "szThumbnail" : "szWallpaper");
                using (Image img = Image.FromFile("/tmp/nmjtests/media-images/" + image))
                    Assert.Equal(size, img.Size);
            }
            Assert.NotNull(MainWindow.Get<PictureBox>(f, "pbPoster").Image);

            // A dropped text file is no image: the poster stays as it was.
            string poster = Scalar(db, "SELECT POSTER FROM VIDEO_POSTERS");
            File.WriteAllText("/tmp/nmjtests/media-images/notes.jpg", "text");
            // The text file raises exactly one answered dialog, and the stored poster path stays
            // the same.
            Assert.Single(Run(() => Drop(f, "pbPoster_DragDrop", "/tmp/nmjtests/media-images/notes.jpg")));
            Assert.Equal(poster, Scalar(db, "SELECT POSTER FROM VIDEO_POSTERS"));
            f.Dispose();
        }

        [Fact]
        public void OptimiseShrinksAnOversizedPoster_AndCleaningMovesOnlyUnusedImagesToBackup()
        {
            string db = Library("media-tidy", "Alien.avi");
            string folder = "/tmp/nmjtests/media-tidy/nmj_database/media/video/poster/";
            Directory.CreateDirectory(folder);
            // used.jpg becomes the video's poster below; unused.jpg is named by no row.
            NewJpeg(folder + "used.jpg", 440, 660);
            NewJpeg(folder + "unused.jpg", 10, 10);
            frmMainUI f = MainWindow.Open(db);
            Run(() => MainWindow.Click(f, "tsbVideoScan_Click"));
            // The poster is set after the scan, which is what makes the VIDEO_POSTERS row.
            Sql(db, "UPDATE VIDEO_POSTERS SET POSTER='nmj_database/media/video/poster/used.jpg'");

            Run(() => MainWindow.Click(f, "miOptimseVideoPosters_Click"));
            using (Image img = NMJCommon.ImageFromFile(folder + "used.jpg", false))
                Assert.Equal(MainWindow.Get<Size>(f, "szPoster"), img.Size);

            // Cleaning answers one dialog; the referenced poster stays, the unreferenced one moves
            // into the backup subfolder.
            Assert.Single(Run(() => MainWindow.Click(f, "miCleanImageVideoPosters_Click")));
            Assert.True(File.Exists(folder + "used.jpg"));
            Assert.False(File.Exists(folder + "unused.jpg"));
            Assert.True(File.Exists(folder + "backup/unused.jpg"));
            f.Dispose();
        }

        [Fact]
        public void RatingOverlayOfASavedRatingIsDrawnOnThePosterInItsCornerOnly()
        {
            string db = Library("media-overlay", "Alien.avi");
            string folder = "/tmp/nmjtests/media-overlay/nmj_database/media/video/poster/";
            Directory.CreateDirectory(folder);
            frmMainUI f = MainWindow.Open(db);
            Run(() => MainWindow.Click(f, "tsbVideoScan_Click"));
            // A grey poster exactly the window's poster size, so the pixel positions below are in
            // poster coordinates.
            Size size = MainWindow.Get<Size>(f, "szPoster");
            using (var bm = new Bitmap(size.Width, size.Height))
            using (var g = Graphics.FromImage(bm))
            {
                g.Clear(Color.Gray);
                bm.Save(folder + "alien.jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
            }
            Sql(db, "UPDATE VIDEO_POSTERS SET POSTER='nmj_database/media/video/poster/alien.jpg', THUMBNAIL=''");
            Select(f, Scalar(db, "SELECT ID FROM SHOWS"));
            // The rating as the user types and saves it: 7.2 selects rating_70.png.
            MainWindow.Get<TextBox>(f, "tbShowRating").Text = "7.2";
            Run(() => MainWindow.Click(f, "btSave_Click"));

            // The shipped art is transparent: an opaque blue badge stands in for the test's length.
            string art = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "Overlays");
            string badge = Path.Combine(art, "rating_70.png");
            // The shipped badge's bytes are kept to be written back in the finally block; when
            // none existed the test's badge is deleted instead.
            byte[] shipped = File.Exists(badge) ? File.ReadAllBytes(badge) : null;
            Directory.CreateDirectory(art);
            try
            {
                using (var bm = new Bitmap(60, 30))
                using (var g = Graphics.FromImage(bm))
                {
                    g.Clear(Color.Blue);
                    bm.Save(badge, System.Drawing.Imaging.ImageFormat.Png);
                }
                // Position "1" puts the badge in the top right corner, as the pixel checks
                // require.
                NMJCommon.UpdateParam("OverlayRatingPos", "1");
                Run(() => MainWindow.Click(f, "cmAddRatingOverlay_Click"));
                using (var img = (Bitmap)NMJCommon.ImageFromFile(folder + "alien.jpg", false))
                {
                    // Blue in the top right corner, grey beside and below the badge and in the middle.
                    Color c = img.GetPixel(size.Width - 30, 15);
                    Assert.True(c.B > 200 && c.R < 60, c.ToString());
                    // Left of the badge in the top band, 15 pixels below its bottom edge, and the
                    // centre must all stay grey.
                    foreach (Point p in new[] { new Point(30, 15), new Point(size.Width - 30, 45), new Point(size.Width / 2, size.Height / 2) })
                    {
                        Color o = img.GetPixel(p.X, p.Y);
                        // Color.Gray is 128 in each channel; the tolerance of 12 absorbs JPEG
                        // loss.
                        Assert.True(Math.Abs(o.R - 128) < 12 && Math.Abs(o.B - 128) < 12, p + " " + o);
                    }
                }
            }
            finally
            {
                // Restores the shipped badge or removes the test's, clears the position setting
                // and closes the window, whatever the assertions did.
                if (shipped != null) File.WriteAllBytes(badge, shipped); else File.Delete(badge);
                NMJCommon.UpdateParam("OverlayRatingPos", "");
                f.Dispose();
            }
        }

        [Fact]
        public void RemotePlaysTheSelectedMovieOnTheChosenShare_ShowsItsStatusAndTracks_AndSaysWhenThePlayerIsGone()
        {
            // The stand-in's share Media is /tmp/nmjtests/player, whose media.db the window opens.
            string db = player.DBPath;
            Directory.CreateDirectory("/tmp/nmjtests/player/Films");
            File.WriteAllText("/tmp/nmjtests/player/Films/Alien.avi", "x");
            Sql(db, "INSERT INTO SCAN_DIRS (ID, DIRECTORY, CATEGORY) VALUES (1, '" + PlayerStandIn.Share + "Films/', '1')");
            NMJCommon.UpdateParam(PlayerStandIn.Share + "Films/", "\\tmp\\nmjtests\\player\\Films");
            NMJCommon.PathsChanged();
            frmMainUI f = MainWindow.Open(db);
            Run(() => MainWindow.Click(f, "tsbVideoScan_Click"));
            string id = Scalar(db, "SELECT ID FROM SHOWS");
            Sql(db, "INSERT INTO VIDEO_SUBTITLES (VIDEOS_ID, LANGUAGE, TYPE) SELECT ID, 'Dutch', 'INTERNAL' FROM VIDEOS WHERE PATH LIKE '%Alien.avi'");
            Select(f, id);

            ComboBox pch = MainWindow.Get<ComboBox>(f, "cboPCH");
            ComboBox share = MainWindow.Get<ComboBox>(f, "cboDBShare");
            pch.Text = player.Address;
            // Setting Text raises no SelectedIndexChanged, so the handler is called directly to
            // list the player's shares.
            MainWindow.Call(f, "cboPCH_SelectedIndexChanged", pch, EventArgs.Empty);
            Assert.Equal(new object[] { PlayerStandIn.Share + "nmj_database/media.db" }, share.Items.Cast<object>().ToArray());
            Assert.Equal(PlayerStandIn.Share + "nmj_database/media.db", share.Text);
            // The remote buttons below are used with the second page of tabPicRemote selected.
            MainWindow.Get<TabControl>(f, "tabPicRemote").SelectedIndex = 1;

            // Play, then refresh, so the status box shows what the player reports.
            MainWindow.Click(f, "btRemPlay_Click");
            MainWindow.Click(f, "btRefreshRemInfo_Click");
            RichTextBox status = MainWindow.Get<RichTextBox>(f, "rtbPlaybackStatus");
            Assert.Contains("Title: Alien.avi", status.Text);
            Assert.Contains(strings.Status + ": play", status.Text);
            ComboBox audio = MainWindow.Get<ComboBox>(f, "cboAudio");
            ComboBox subs = MainWindow.Get<ComboBox>(f, "cboSubtitles");
            Assert.Equal(new object[] { "English", "German" }, audio.Items.Cast<object>().ToArray());
            Assert.Equal(new object[] { "None", "Dutch (Track 1)" }, subs.Items.Cast<object>().ToArray());

            audio.SelectedIndex = 1;
            subs.SelectedIndex = 1;
            MainWindow.Click(f, "btRemPause_Click");
            Assert.Contains(strings.Status + ": pause", status.Text);
            // Audio index 1 is shown as track 2.
            Assert.Contains(strings.AudioTrack + ": 2", status.Text);
            Assert.Contains(strings.Subtitle + ": Dutch (Track 1)", status.Text);

            MainWindow.Click(f, "btRemStop_Click");
            // After stop the status box holds exactly the idle line.
            Assert.Equal(strings.PlaybackStatus + ": " + strings.Idle, status.Text);

            // A TV episode plays its own file (video 100 of show 102).
            Sql(db, "INSERT INTO SHOWS (ID, TITLE, TITLE_TYPE) VALUES (100, 'The Quarry', '2'), (101, 'The Quarry Season 1', '5'), (102, 'Chalk', '3');" +
                "INSERT INTO VIDEOS (ID, PATH) VALUES (100, '" + PlayerStandIn.Share + "TV/Chalk.mkv'); INSERT INTO SHOWS_VIDEOS (SHOWS_ID, VIDEOS_ID) VALUES (102, 100);" +
                "INSERT INTO SYNOPSISES (ID) VALUES (100), (101), (102); INSERT INTO VIDEO_PROPERTIES (ID) VALUES (100);" +
                "INSERT INTO EPISODES (EPISODE_ID, SERIES_ID, SEASON_ID, SEASON, EPISODE) VALUES (102, 100, 101, '1', '1')");
            TabControl tabs = MainWindow.Get<TabControl>(f, "tabControl1");
            // The tab control gets its handle first, as the tree does in Select, before its
            // selected page is changed.
            Assert.NotEqual(IntPtr.Zero, tabs.Handle);
            tabs.SelectedIndex = 1;
            // With the second page selected, node 102 is selected so play uses that episode's
            // file.
            Select(f, "102");
            MainWindow.Click(f, "btRemPlay_Click");
            MainWindow.Click(f, "btRefreshRemInfo_Click");
            Assert.Contains("Title: Chalk.mkv", status.Text);

            // A player that no longer answers: the window says so rather than showing a status.
            pch.Text = "127.0.0.1:1";
            Assert.Single(Run(() => MainWindow.Click(f, "btRefreshRemInfo_Click")));
            f.Dispose();
        }
    }
}
