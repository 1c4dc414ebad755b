/*
 * Drives the main window's music, playlist and photo jobs end to end against a throwaway SQLite
 * media database whose one share maps to a local folder under /tmp/nmjtests. Each test builds its
 * rows with Setup or Music, opens the window on a tab and picks tree nodes through the window's
 * own handlers, then checks the rows read back with Scalar. Dialogs the handlers raise are
 * answered by Answer or MainWindow.Answering, which return the captions seen, so tests can assert
 * which messages appeared. Wav, Ifd and Photo write real media files, so the reading code meets
 * genuine RIFF, TIFF and JPEG headers.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static NMJToolbox2.Tests.TestDb;

namespace NMJToolbox2.Tests
{
    /// <summary>The main window's music, playlist and photo jobs, through its own handlers.</summary>
    public class MainUIMusicPhotoTests
    {
        /// <summary>
        /// The player path of the share; stored tracks and photos sit under it, and the tests
        /// expect new paths the program stores to start with it too.
        /// </summary>
        private const string Share = "/opt/sybhttpd/localhost.drives/NETWORK_SHARE/mp/";

        // A media.db whose one scan folder (ID 1) is the Windows folder \tmp\nmjtests\NAME\Media.
        private static string Setup(string name)
        {
            string db = TestDb.Create(name);
            Directory.CreateDirectory("/tmp/nmjtests/" + name + "/Media/Blue");
            Sql(db, "INSERT INTO SCAN_DIRS (ID, DIRECTORY, CATEGORY) VALUES (1, '" + Share + "', '8')");
            // The local folder is stored as a parameter keyed by the share path, which lets the
            // program turn player paths into local files; ClearPaths runs after the mapping
            // changes.
            NMJCommon.UpdateParam(Share, "\\tmp\\nmjtests\\" + name + "\\Media");
            NMJCommon.ClearPaths();
            return db;
        }

        // Album 1 "Blue" (tracks 11, 12) and a stray album 2 "Blue" (track 13) in the same folder, by Ann, Jazz.
        private static string Music(string name)
        {
            string db = Setup(name);
            // Album 2 repeats album 1's title, artist and genre, and its one track lies in the
            // same Blue folder, which is what the stray-track test expects to be merged;
            // TOTAL_ITEM starts at 2 and 1.
            Sql(db, "INSERT INTO SONG_PERSONS (ID, NAME) VALUES (1, 'Ann'), (2, 'Bob');" +
                "INSERT INTO SONG_GENRES (ID, NAME) VALUES (1, 'Jazz');" +
                "INSERT INTO SONG_ALBUMS (ID, TITLE, SEARCH_TITLE, TOTAL_ITEM) VALUES (1, 'Blue', 'Blue', 2), (2, 'Blue', 'Blue', 1);" +
                "INSERT INTO SONG_ALBUM_POSTERS (ID) VALUES (1), (2);" +
                "INSERT INTO SONGS (ID, TITLE, SEARCH_TITLE, PATH, SCAN_DIRS_ID, TRACK_POSITION, RELEASE_DATE) VALUES " +
                "(11, 'One', 'One', '" + Share + "Blue/01.wav', 1, '1', '2001-05-01'), (12, 'Two', 'Two', '" + Share + "Blue/02.wav', 1, '2', '2001-05-01'), (13, 'Three', 'Three', '" + Share + "Blue/03.wav', 1, '3', '2001-05-01');" +
                "INSERT INTO SONG_ALBUMS_SONGS (ALBUMS_ID, SONGS_ID) VALUES (1, 11), (1, 12), (2, 13);" +
                "INSERT INTO SONG_PERSONS_SONGS (PERSONS_ID, SONGS_ID, PERSON_TYPE) VALUES (1, 11, 'ARTIST'), (1, 12, 'ARTIST'), (1, 13, 'ARTIST');" +
                "INSERT INTO SONG_PERSONS_SONG_ALBUMS (PERSONS_ID, ALBUMS_ID, PERSON_TYPE) VALUES (1, 1, 'ARTIST'), (1, 2, 'ARTIST');" +
                "INSERT INTO SONG_GENRES_SONGS (GENRES_ID, SONGS_ID) VALUES (1, 11), (1, 12), (1, 13);" +
                "INSERT INTO SONG_GENRES_SONG_ALBUMS (GENRES_ID, ALBUMS_ID) VALUES (1, 1), (1, 2);");
            return db;
        }

        // The main window on the given tab (Mono raises no tab change on a window not shown).
        private static frmMainUI Open(string db, int tab)
        {
            frmMainUI f = MainWindow.Open(db);
            // Setting SelectedIndex raises no event on a window never shown, so the next line
            // calls the handler by hand to fill the tree for that tab.
            MainWindow.Get<TabControl>(f, "tabControl1").SelectedIndex = tab;
            MainWindow.Call(f, "tabControl1_SelectedIndexChanged", f, EventArgs.Empty);
            return f;
        }

        // Selects the node of that ID and level as the program does after a change (ExpandNode).
        private static void Select(frmMainUI f, string id, int level)
        {
            // Mono's tree (window not shown) tells of a new selection only once it has a handle.
            TreeView tree = MainWindow.Get<TreeView>(f, "treeView1");
            // Reading Handle forces the tree's handle to exist; without it the selection made
            // below raises no event.
            tree.Handle.ToString();
            // Clearing the selection first makes a node that is already selected count as a fresh
            // selection when ExpandNode picks it again.
            tree.SelectedNode = null;
            MainWindow.Call(f, "ExpandNode", id, level, true);
        }

        private static void Type(frmMainUI f, string box, string text)
        {
            MainWindow.Get<Control>(f, box).Text = text;
        }

        // A silent PCM WAV (8 kHz, mono, 16 bit) with RIFF INFO tags: title, genre and date (no track number).
        private static void Wav(string path, string title, int ms)
        {
            var info = new MemoryStream();
            foreach (var tag in new[] { Tuple.Create("INAM", title), Tuple.Create("IGNR", "Jazz"), Tuple.Create("ICRD", "2003-04-05") })
            {
                // Each INFO sub-chunk is a four-letter id, a 4-byte length that counts the
                // trailing NUL, then the text; "Jazz\0" is 5 bytes, so one pad byte keeps the next
                // sub-chunk on an even offset, as RIFF requires.
                byte[] v = Encoding.ASCII.GetBytes(tag.Item2 + "\0");
                info.Write(Encoding.ASCII.GetBytes(tag.Item1), 0, 4);
                info.Write(BitConverter.GetBytes(v.Length), 0, 4);
                info.Write(v, 0, v.Length);
                if (v.Length % 2 == 1) info.WriteByte(0);
            }
            // At 8000 samples a second of 2 bytes each the audio takes 16 bytes per millisecond,
            // so 2000 ms gives 32000 bytes of silence and a runtime of 2 seconds.
            int data = 16 * ms;
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // The RIFF size counts all that follows its own field: "WAVE" (4), the fmt chunk
                // with its header (24), the LIST header plus "INFO" (12), the tags, the data
                // header (8) and the samples.
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(4 + 24 + 12 + (int)info.Length + 8 + data); w.Write(Encoding.ASCII.GetBytes("WAVE"));
                // PCM format 1, one channel, 8000 Hz, 16000 bytes a second, 2-byte blocks and 16
                // bits a sample; the byte rate must equal rate times block size for the runtime to
                // come out right.
                w.Write(Encoding.ASCII.GetBytes("fmt ")); w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("LIST")); w.Write(4 + (int)info.Length); w.Write(Encoding.ASCII.GetBytes("INFO")); w.Write(info.ToArray());
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(data); w.Write(new byte[data]);
            }
        }

        /// <summary>
        /// Runs Action while the modal windows that open are answered in turn by Fill (a file dialog by
        /// a path typed into it and Open, one of the program's dialogs by a call that fills and closes
        /// it); any other (message boxes) gets OK. The progress window closes itself. Returns the captions.
        /// </summary>
        private static List<string> Answer(Action Action, params object[] Fill)
        {
            var captions = new List<string>();
            var answered = new HashSet<Form>();
            int next = 0;
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the nested
            // message loop of each modal dialog the action opens.
            var timer = new Timer { Interval = 100 };
            timer.Tick += delegate
            {
                foreach (Form m in Application.OpenForms.Cast<Form>().ToList())
                {
                    // Mono shows a file dialog again in the same window, its last answer still set.
                    if (!m.Modal || !m.Visible || answered.Contains(m) || m is frmProgress) continue;
                    // A form is answered once while shown; hiding it takes it out of the set, so
                    // the same form shown again is answered anew with the next fill.
                    answered.Add(m);
                    m.VisibleChanged += delegate { if (!m.Visible) answered.Remove(m); };
                    captions.Add(m.Text);
                    // Fill entries are used in the order the dialogs appear; once they run out,
                    // later dialogs only get OK.
                    object fill = next < Fill.Length ? Fill[next++] : null;
                    if (fill is string)
                    {
                        // Mono's file dialog: the file name box is its one plain combo box that takes typing.
                        m.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && c.DropDownStyle == ComboBoxStyle.DropDown).Text = (string)fill;
                        m.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
                    }
                    else if (fill != null) ((Action<Form>)fill)(m);
                    // A dialog the fill left open, or a message box, closes by getting OK; one the
                    // fill already closed is left alone.
                    if (m.Visible) m.DialogResult = DialogResult.OK;
                }
            };
            timer.Start();
            // The timer is stopped and disposed even when the action throws, so it cannot answer
            // windows of a later test.
            try { Action(); }
            finally { timer.Stop(); timer.Dispose(); }
            return captions;
        }

        [Fact]
        public void AlbumAndTrackEditsAreSaved()
        {
            string db = Music("music-edit");
            frmMainUI f = Open(db, 2);
            Select(f, "1", 0);
            Type(f, "tbAlbumLanguage", "French");
            Type(f, "tbAlbumArtist", "Bob");
            MainWindow.Click(f, "btSave_Click");
            // The album's language and its one linked artist are read back joined by '|', so a
            // save that drops either fails here.
            Assert.Equal("French|Bob", Scalar(db, "SELECT LANGUAGE || '|' || (SELECT NAME FROM SONG_PERSONS JOIN SONG_PERSONS_SONG_ALBUMS ON PERSONS_ID=SONG_PERSONS.ID WHERE ALBUMS_ID=1) FROM SONG_ALBUMS WHERE ID=1"));

            // No captions means moving from the saved album to track 12 raised no dialog.
            Assert.Empty(MainWindow.Answering(DialogResult.Yes, () => Select(f, "12", 1)));
            Type(f, "tbTrackRating", "4");
            Type(f, "tbTrackNumber", "7");
            Type(f, "tbTrackArtist", "Bob");
            MainWindow.Click(f, "btSave_Click");
            Assert.Equal("4|7|Bob", Scalar(db, "SELECT RATING || '|' || TRACK_POSITION || '|' || (SELECT NAME FROM SONG_PERSONS JOIN SONG_PERSONS_SONGS ON PERSONS_ID=SONG_PERSONS.ID WHERE SONGS_ID=12) FROM SONGS WHERE ID=12"));
            f.Dispose();
        }
    

        [Fact]
        public void StrayTracksOfTheSameAlbumAreGroupedFromTheMusicMenu()
        {
            string db = Music("music-stray");
            frmMainUI f = Open(db, 2);
            Select(f, "1", 0);
            MainWindow.Answering(DialogResult.Yes, () => MainWindow.Click(f, "miGroupStrayTracksToThisAlbum_Click"));
            // All three track links now point at album 1, and "1:3" shows album 2 gone while album
            // 1 counts three tracks.
            Assert.Equal("1,1,1", Scalar(db, "SELECT GROUP_CONCAT(ALBUMS_ID) FROM SONG_ALBUMS_SONGS"));
            Assert.Equal("1:3", Scalar(db, "SELECT GROUP_CONCAT(ID || ':' || TOTAL_ITEM) FROM SONG_ALBUMS"));
            // The album's tree node is refilled and lists the merged track too.
            Assert.Equal(3, MainWindow.Get<TreeView>(f, "treeView1").Nodes.Find("1", false)[0].Nodes.Count);
            f.Dispose();
        }

        [Fact]
        public void TrackMediaInfoIsReadFromTheAudioFile()
        {
            string db = Music("music-mi");
            Wav("/tmp/nmjtests/music-mi/Media/Blue/01.wav", "The First Light", 2000);
            // A year alone, as tags give it: the track is shown and left without a date error.
            Sql(db, "UPDATE SONGS SET RELEASE_DATE='2001' WHERE ID=11");
            frmMainUI f = Open(db, 2);
            Assert.DoesNotContain(strings.Error, MainWindow.Answering(DialogResult.No, () =>
            {
                Select(f, "11", 1);
                Select(f, "12", 1);
                Select(f, "11", 1);
                MainWindow.Click(f, "tsbMediaInfoUpdate_Click");
            }));
            // The tags fill the title and the full date, replacing the year alone; SEARCH_TITLE
            // drops the leading "The", FORMAT and the 2-second runtime come from the audio, and
            // SIZE is the file's byte length.
            Assert.Equal("The First Light|First Light|Wave|2|" + new FileInfo("/tmp/nmjtests/music-mi/Media/Blue/01.wav").Length + "|2003-04-05",
                Scalar(db, "SELECT TITLE || '|' || SEARCH_TITLE || '|' || FORMAT || '|' || RUNTIME || '|' || SIZE || '|' || RELEASE_DATE FROM SONGS WHERE ID=11"));
            // The selected tree node is renamed to the title read from the file.
            Assert.Equal("The First Light", MainWindow.Get<TreeView>(f, "treeView1").SelectedNode.Text);
            f.Dispose();
        }

        private static string Items(string db)
        {
            // SEQUENCE is cast to an integer so that, for instance, 10 sorts after 9 rather than
            // after 1.
            return Scalar(db, "SELECT GROUP_CONCAT(SONGS_ID) FROM (SELECT SONGS_ID FROM SONG_PLS_ITEM ORDER BY CAST(SEQUENCE AS INTEGER))");
        }

        [Fact]
        public void PlaylistIsCreatedFilledReorderedAndDeleted()
        {
            string db = Music("pl-make");
            frmMainUI f = Open(db, 3);
            // The first dialog the add opens gets a name and is confirmed; the second adds the
            // tracks.
            Action<Form> name = d => { MainWindow.Get<TextBox>(d, "tbName").Text = "Mix"; MainWindow.Click(d, "btOK_Click"); };
            Action<Form> tracks = d =>
            {
                // A double click on an artist moves all of the artist's tracks to the list to add.
                MainWindow.Call(d, "dgTracks_CellDoubleClick", d, new DataGridViewCellEventArgs(1, 0));
                MainWindow.Click(d, "btOK_Click");
            };
            // Two captions: the name dialog and the track dialog, answered in that order.
            Assert.Equal(2, Answer(() => MainWindow.Click(f, "tsbAddPlaylist_Click"), name, tracks).Count);
            Assert.Equal("Mix|3", Scalar(db, "SELECT NAME || '|' || TOTAL_ITEM FROM SONG_PLS"));
            string order = Items(db);
            // The items are compared sorted, as the test does not fix the order in which the
            // artist's tracks are added.
            Assert.Equal(new[] { "11", "12", "13" }, order.Split(',').OrderBy(x => x));

            // The new playlist listed; its first track moves down one place.
            DataGridView grid = MainWindow.Get<DataGridView>(f, "dgPlaylist");
            Select(f, Scalar(db, "SELECT ID FROM SONG_PLS"), 0);
            Assert.Equal(3, grid.Rows.Count);
            grid.CurrentCell = grid.Rows[0].Cells[0];
            grid.ClearSelection();
            grid.Rows[0].Selected = true;
            // Moving the selected first row down swaps the first two items; the third stays.
            MainWindow.Click(f, "btDown_Click");
            string[] o = order.Split(',');
            Assert.Equal(o[1] + "," + o[0] + "," + o[2], Items(db));
            // A click on a column header (row -1) picks no track.
            MainWindow.Call(f, "dgPlaylist_CellClick", grid, new DataGridViewCellEventArgs(1, -1));

            MainWindow.Click(f, "cmiDeletePlaylist_Click");
            // Replace turns "0|0" into "0|", so the assertion holds only when no playlist and no
            // item remain.
            Assert.Equal("0|", Scalar(db, "SELECT COUNT(*) || '|' || (SELECT COUNT(*) FROM SONG_PLS_ITEM) FROM SONG_PLS").Replace("|0", "|"));
            // The playlist tree is empty once its one playlist is deleted.
            Assert.Empty(MainWindow.Get<TreeView>(f, "treeView1").Nodes);
            f.Dispose();
        }

        [Fact]
        public void M3UFileIsImportedAsAPlaylistOfTheTracksItNames()
        {
            string db = Music("pl-m3u");
            // The stored title and path keep &apos; where the M3U has a plain apostrophe, and the
            // test expects the two to match.
            Sql(db, "INSERT INTO SONGS (ID, TITLE, PATH) VALUES (14, 'It&apos;s Four', '" + Share + "Blue/04 It&apos;s Four.wav')");
            // A relative entry, a Windows path and a player path.
            File.WriteAllText("/tmp/nmjtests/pl-m3u/Media/mix.m3u", "#EXTM3U\r\n#EXTINF:1,Four\r\nBlue\\04 It's Four.wav\r\n" +
                "\\tmp\\nmjtests\\pl-m3u\\Media\\Blue\\02.wav\r\n" + Share + "Blue/01.wav\r\n");
            frmMainUI f = Open(db, 3);
            // The one dialog is the file dialog, answered with the playlist's local path.
            Assert.Equal(new[] { "Open" }, Answer(() => MainWindow.Click(f, "tsbAddM3UFile_Click"), "/tmp/nmjtests/pl-m3u/Media/mix.m3u"));
            // The playlist is named after the file, stored under the share path with the share's
            // ID, and counts the three tracks it matched.
            Assert.Equal("mix|" + Share + "mix.m3u|M3U|1|3", Scalar(db, "SELECT NAME || '|' || PATH || '|' || FORMAT || '|' || SCAN_DIRS_ID || '|' || TOTAL_ITEM FROM SONG_PLS"));
            // Items keep the file's order: the relative entry (14), the Windows path (12), the
            // player path (11).
            Assert.Equal("14,12,11", Items(db));
            Assert.Equal("mix", MainWindow.Get<TreeView>(f, "treeView1").SelectedNode.Text);
            f.Dispose();
        }

        [Fact]
        public void PlaylistFileEntriesMatchingNoTrackAreListedAndAFileWithNoneIsRefused()
        {
            string db = Music("pl-none");
            File.WriteAllText("/tmp/nmjtests/pl-none/Media/none.m3u", "#EXTM3U\r\nBlue\\other.wav\r\n");
            File.WriteAllText("/tmp/nmjtests/pl-none/Media/some.pls", "[playlist]\r\nFile1=Blue\\03.wav\r\nFile2=Blue\\gone.wav\r\nNumberOfEntries=2\r\n");
            frmMainUI f = Open(db, 3);
            // The job as the worker runs it, here on the window's own thread.
            MainWindow.Set(f, "bwProgressBar", new System.ComponentModel.BackgroundWorker { WorkerReportsProgress = true });
            // none.m3u names no stored track, so only an error message appears and no playlist is
            // stored.
            Assert.Equal(new[] { strings.Error }, Answer(() => MainWindow.Call(f, "bwAddPlaylist", "\\tmp\\nmjtests\\pl-none\\Media\\none.m3u")));
            Assert.Equal("0", Scalar(db, "SELECT COUNT(*) FROM SONG_PLS"));

            // some.pls matches 03.wav but not gone.wav: the playlist is made with one track and a
            // message reports the ignored entry.
            Assert.Equal(new[] { strings.TracksIgnoredTitle }, Answer(() => MainWindow.Call(f, "bwAddPlaylist", "\\tmp\\nmjtests\\pl-none\\Media\\some.pls")));
            Assert.Equal("some|PLS|1", Scalar(db, "SELECT NAME || '|' || FORMAT || '|' || TOTAL_ITEM FROM SONG_PLS"));
            Assert.Equal("13", Items(db));
            f.Dispose();
        }
    

        // An IFD at Offset (in the TIFF block) of entries {tag, type, count, value bytes}; values over 4 bytes follow it.
        private static byte[] Ifd(int Offset, params object[][] Entries)
        {
            var head = new MemoryStream();
            var tail = new MemoryStream();
            // Long values go after the entry count (2 bytes), the 12-byte entries and the 4-byte
            // next-IFD offset; three entries at offset 8 put them at 8 + 2 + 36 + 4 = 50.
            int dataAt = Offset + 2 + Entries.Length * 12 + 4;
            head.Write(BitConverter.GetBytes((short)Entries.Length), 0, 2);
            foreach (object[] e in Entries)
            {
                byte[] v = (byte[])e[3];
                head.Write(BitConverter.GetBytes((ushort)(int)e[0]), 0, 2);
                head.Write(BitConverter.GetBytes((ushort)(int)e[1]), 0, 2);
                head.Write(BitConverter.GetBytes((int)e[2]), 0, 4);
                // Values of up to 4 bytes sit in the entry itself, padded with zeros; longer ones
                // are replaced by their offset and appended to the tail.
                if (v.Length <= 4) head.Write(v.Concat(new byte[4 - v.Length]).ToArray(), 0, 4);
                else { head.Write(BitConverter.GetBytes(dataAt + (int)tail.Length), 0, 4); tail.Write(v, 0, v.Length); }
            }
            // A zero next-IFD offset ends the chain.
            head.Write(new byte[4], 0, 4);
            tail.WriteTo(head);
            return head.ToArray();
        }

        // A 64x48 JPEG photo of one colour, with the EXIF values of a camera when Model is given.
        private static void Photo(string path, System.Drawing.Color colour, string Model)
        {
            var bmp = new System.Drawing.Bitmap(64, 48);
            using (var g = System.Drawing.Graphics.FromImage(bmp)) g.Clear(colour);
            var ms = new MemoryStream();
            bmp.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
            byte[] jpeg = ms.ToArray();
            var file = new MemoryStream();
            // The EXIF block goes right after the JPEG's first two bytes, the start-of-image
            // marker.
            file.Write(jpeg, 0, 2);
            if (Model != null)
            {
                byte[] model = Encoding.ASCII.GetBytes(Model + "\0"), date = Encoding.ASCII.GetBytes("2021:06:05 14:30:00\0");
                // The standard EXIF tags for camera model and date-time (ASCII, type 2) and the
                // pointer (LONG, type 4) to the EXIF sub-IFD.
                Func<int, byte[]> ifd0 = at => Ifd(8, new object[] { 0x110, 2, model.Length, model }, new object[] { 0x132, 2, date.Length, date }, new object[] { 0x8769, 4, 1, BitConverter.GetBytes(at) });
                // The pointer's value doesn't change the IFD's length, so building it once with 0
                // gives the sub-IFD's offset: 2 + 36 + 4 + 8 + 20 = 70 bytes, so 78 for "TestCam".
                int exifAt = 8 + ifd0(0).Length;
                // "II" marks the TIFF block as little-endian, as BitConverter writes on
                // little-endian hosts; the first IFD follows the 8-byte header, and the sub-IFD
                // holds the f-number as the rational 28/10 = 2.8 and ISO 400 as a SHORT.
                byte[] tiff = Encoding.ASCII.GetBytes("II*\0").Concat(BitConverter.GetBytes(8)).Concat(ifd0(exifAt))
                    .Concat(Ifd(exifAt, new object[] { 0x829D, 5, 1, BitConverter.GetBytes(28).Concat(BitConverter.GetBytes(10)).ToArray() },
                                        new object[] { 0x8827, 3, 1, BitConverter.GetBytes((ushort)400) })).ToArray();
                // The APP1 length is big-endian and counts its own 2 bytes, the 6 bytes of
                // "Exif\0\0" and the TIFF block.
                int len = 2 + 6 + tiff.Length;
                file.Write(new byte[] { 0xFF, 0xE1, (byte)(len >> 8), (byte)len }, 0, 4);
                file.Write(Encoding.ASCII.GetBytes("Exif\0\0"), 0, 6);
                file.Write(tiff, 0, tiff.Length);
            }
            file.Write(jpeg, 2, jpeg.Length - 2);
            File.WriteAllBytes(path, file.ToArray());
        }

        [Fact]
        public void PhotoAlbumIsMadeAndAPhotoAddedWithItsExifValues()
        {
            string db = Setup("photo-add");
            Directory.CreateDirectory("/tmp/nmjtests/photo-add/Media/Trip");
            Photo("/tmp/nmjtests/photo-add/Media/Trip/sea.jpg", System.Drawing.Color.Blue, null);
            Photo("/tmp/nmjtests/photo-add/Media/Trip/hill.jpg", System.Drawing.Color.Green, "TestCam");
            frmMainUI f = Open(db, 4);
            Assert.Equal(new[] { "Open" }, Answer(() => MainWindow.Click(f, "tsbAddPhotoAlbum_Click"), "/tmp/nmjtests/photo-add/Media/Trip/sea.jpg"));
            // The album takes the folder name and the photo the file name without extension; one
            // photo counted, 64 by 48 as drawn.
            Assert.Equal("Trip|1|sea|" + Share + "Trip/sea.jpg|jpg|64|48", Scalar(db, "SELECT PHOTO_ALBUMS.TITLE || '|' || TOTAL_ITEM || '|' || PHOTOS.TITLE || '|' || PHOTOS.PATH || '|' || FORMAT || '|' || WIDTH || '|' || HEIGHT FROM PHOTO_ALBUMS, PHOTOS"));
            // Thumbnail and preview are made where the stored paths say.
            Assert.Equal("nmj_database/media/photo/thumbnail/thumbnail_sea.jpg|nmj_database/media/photo/preview/preview_sea.jpg", Scalar(db, "SELECT THUMBNAIL || '|' || PREVIEW FROM PHOTOS"));
            Assert.True(File.Exists("/tmp/nmjtests/photo-add/nmj_database/media/photo/thumbnail/thumbnail_sea.jpg"));
            Assert.True(File.Exists("/tmp/nmjtests/photo-add/nmj_database/media/photo/preview/preview_sea.jpg"));

            Assert.Equal(new[] { "Open" }, Answer(() => MainWindow.Click(f, "cmiAddPhoto_Click"), "/tmp/nmjtests/photo-add/Media/Trip/hill.jpg"));
            // The EXIF date's colons become dashes, 28/10 is stored as 2.8, and adding the photo
            // raises the album count to 2.
            Assert.Equal("TestCam|2021-06-05 14:30:00|2.8|400|2", Scalar(db, "SELECT MODEL || '|' || CAPTURE_TIME || '|' || F_NUMBER || '|' || ISO_SPEED || '|' || (SELECT TOTAL_ITEM FROM PHOTO_ALBUMS) FROM PHOTOS WHERE TITLE='hill'"));
            // Only hill carries a date, so its day's row counts one photo.
            Assert.Equal("2021-06-05|1", Scalar(db, "SELECT CAPTURE_TIME || '|' || TOTAL_ITEM FROM PHOTO_DATE"));
            Assert.Equal("hill", MainWindow.Get<TreeView>(f, "treeView1").SelectedNode.Text);
            f.Dispose();
        }
    

        private static System.Drawing.Color Pixel(string path)
        {
            // The bitmap is built from a copy of the bytes, so the file is not held open; the
            // pixel lies inside the one-colour image.
            using (var b = new System.Drawing.Bitmap(new MemoryStream(File.ReadAllBytes(path)))) return b.GetPixel(30, 20);
        }

        [Fact]
        public void GreyscaleOverwritesThePhotoAndSepiaAddsATintedCopy()
        {
            string db = Setup("photo-fx");
            string dir = "/tmp/nmjtests/photo-fx/";
            Directory.CreateDirectory(dir + "Media/Trip");
            Directory.CreateDirectory(dir + "nmj_database/media/photo/preview");
            Directory.CreateDirectory(dir + "nmj_database/media/photo/thumbnail");
            Photo(dir + "Media/Trip/red.jpg", System.Drawing.Color.FromArgb(200, 40, 40), null);
            Sql(db, "INSERT INTO PHOTO_ALBUMS (ID, TITLE, TOTAL_ITEM) VALUES (1, 'Trip', 1);" +
                "INSERT INTO PHOTOS (ID, TITLE, PATH, THUMBNAIL, PREVIEW) VALUES (21, 'red', '" + Share + "Trip/red.jpg', 'nmj_database/media/photo/thumbnail/thumbnail_red.jpg', 'nmj_database/media/photo/preview/preview_red.jpg');" +
                "INSERT INTO PHOTO_ALBUMS_PHOTOS (PHOTO_ALBUMS_ID, PHOTOS_ID) VALUES (1, 21);");
            frmMainUI f = Open(db, 4);
            Select(f, "21", 1);
            ComboBox effect = MainWindow.Get<ComboBox>(f, "cboPhotoEffect");

            // Index 1 is the greyscale effect, written over the original file.
            effect.SelectedIndex = 1;
            Assert.Empty(Answer(() => MainWindow.Click(f, "btPhotoOverwrite_Click")));
            System.Drawing.Color grey = Pixel(dir + "Media/Trip/red.jpg");
            // Grey means red and blue about equal; the usual luma weights give 0.299·200 +
            // 0.587·40 + 0.114·40 ≈ 88, inside the range.
            Assert.InRange(grey.R - grey.B, -3, 3);
            Assert.InRange(grey.R, 80, 110);
            Assert.True(File.Exists(dir + "nmj_database/media/photo/preview/preview_red.jpg"));
            Assert.True(File.Exists(dir + "nmj_database/media/photo/thumbnail/thumbnail_red.jpg"));

            effect.SelectedIndex = 2;
            Assert.Empty(Answer(() => MainWindow.Click(f, "btPhotoAdd_Click")));
            Assert.Equal("2", Scalar(db, "SELECT TOTAL_ITEM FROM PHOTO_ALBUMS"));
            // The copy is the second photo row; its player path is turned back into the local file
            // to read it.
            string copy = Scalar(db, "SELECT PATH FROM PHOTOS WHERE ID<>21").Replace(Share, dir + "Media/");
            System.Drawing.Color sepia = Pixel(copy);
            // Sepia leaves red above green by about 20 and green above blue by about 40.
            Assert.InRange(sepia.R - sepia.G, 15, 25);
            Assert.InRange(sepia.G - sepia.B, 35, 45);
            f.Dispose();
        }
    }
}
