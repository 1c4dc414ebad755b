/*
 * Loads a folder's audio files into a list, fills in the album title, artist and genre from the
 * first track's tags, and picks a cover. On Add it writes one album row with its poster, artist,
 * title-group and genre links, then one song row with its links for each listed track. LoadFolder
 * must run before btAdd_Click, because AddAlbum takes the track paths from the list items' Tag and
 * the release date that LoadFolder saved. AddAlbum sets sAlbumID before the link inserts, and Exec
 * and AddTrack read it, so a failure after that point lets the click handler delete the partly
 * written album.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Adds an album from a folder of audio files: the tracks' tags fill in the album title, artist
    /// and genre, which the user may change, and the album, its tracks and their links are written
    /// to the database. The caller reads back the new album's ID, title and cover (base64).
    /// </summary>
    public partial class frmAddAudio : Form
    {
        /// <summary>
        /// When not empty, this replaces the window caption when the form is shown.
        /// </summary>
        public string sMode = "";
        public string sDBConnString = "";
        /// <summary>
        /// When true, AddTrack puts each stored track title behind its position, padded to two
        /// digits.
        /// </summary>
        public bool TagTrackNo = false;
        /// <summary>
        /// If the caller sets this to an existing folder, that folder loads on Shown; after a load
        /// it holds the folder without a trailing backslash.
        /// </summary>
        public string CurrentFolder = "";
        public bool Updated = false;
        public string sAlbumID = "";
        public string sTitle = "";
        public string sCoverImage = "";

        private static readonly string[] AudioTypes = { ".mp3", ".flac", ".m4a", ".ogg", ".wma", ".wav", ".aac", ".ape" };
        /// <summary>
        /// Taken from the first track's entry 12 when it has one, and stored on the album row;
        /// empty otherwise.
        /// </summary>
        private string sReleaseDate = "";

        public frmAddAudio()
        {
            InitializeComponent();
        }

        private void frmAddAudio_Shown(object sender, EventArgs e)
        {
            if (sMode != "")
                Text = sMode;
            if (CurrentFolder != "" && Directory.Exists(CurrentFolder))
                LoadFolder(CurrentFolder);
        }

        private void btBrowse_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            if (CurrentFolder != "")
                fbd.SelectedPath = CurrentFolder;
            if (fbd.ShowDialog() == DialogResult.OK)
                LoadFolder(fbd.SelectedPath.Replace('/', '\\'));
        }

        private void LoadFolder(string Folder)
        {
            // Trimming the trailing backslash keeps the paths joined below free of doubled
            // separators, e.g. "D:\Music\" becomes "D:\Music" and then "D:\Music\01.mp3".
            CurrentFolder = Folder.TrimEnd('\\');
            tbFolder.Text = CurrentFolder;
            lvTracks.Items.Clear();
            sCoverImage = "";
            pbCover.Image = null;

            ArrayList alFiles = new ArrayList();
            foreach (string sFile in Directory.GetFiles(CurrentFolder))
            {
                // Extensions are compared in lower case, so ".MP3" matches as well.
                if (Array.IndexOf(AudioTypes, Path.GetExtension(sFile).ToLower()) >= 0)
                    alFiles.Add(CurrentFolder + "\\" + Path.GetFileName(sFile));
            }
            // Sorting the full paths sets the track order in the list, and AddAlbum adds songs in
            // that same order.
            alFiles.Sort();
            if (alFiles.Count == 0)
            {
                // The list and cover are already cleared at this point, but the title, artist and
                // genre boxes keep their earlier text.
                MessageBox.Show(strings.NoAudioTracksFound, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Cursor = Cursors.WaitCursor;
            bool blFirst = true;
            foreach (string sFile in alFiles)
            {
                ArrayList alMedia = NMJCommon.GetAudioMediaInfo(sFile);
                ListViewItem lvi = new ListViewItem(Path.GetFileName(sFile));
                lvi.Tag = sFile;
                // The second column shows entry 2, which AddTrack uses as the track position; the
                // third shows entry 1, which AddTrack uses as the track title.
                lvi.SubItems.Add(alMedia.Count > 2 ? alMedia[2].ToString() : "");
                lvi.SubItems.Add(alMedia.Count > 1 ? alMedia[1].ToString() : "");
                lvTracks.Items.Add(lvi);

                // The album's details come from the first track's tags.
                if (blFirst && alMedia.Count > 9)
                {
                    tbTitle.Text = alMedia[0].ToString();
                    // Entry 9 is preferred for the artist, with entry 7 used when it is empty.
                    tbArtist.Text = alMedia[9].ToString() != "" ? alMedia[9].ToString() : alMedia[7].ToString();
                    tbGenre.Text = alMedia[8].ToString();
                    if (alMedia.Count > 10)
                        sCoverImage = alMedia[10].ToString().Trim();
                    if (alMedia.Count > 12)
                        sReleaseDate = alMedia[12].ToString();
                }
                // Only the first file is looked at, so if it has 9 or fewer entries, no track
                // fills in the album fields.
                blFirst = false;
            }
            Cursor = Cursors.Default;

            // A cover picture in the folder wins over the one embedded in the tracks.
            foreach (string sCover in new string[] { "cover.jpg", "front.jpg", "folder.jpg" })
            {
                if (File.Exists(CurrentFolder + "\\" + sCover))
                {
                    // Files are checked in the order cover.jpg, front.jpg, folder.jpg, and the
                    // first one found replaces any embedded cover.
                    sCoverImage = Convert.ToBase64String(File.ReadAllBytes(CurrentFolder + "\\" + sCover));
                    break;
                }
            }
            if (sCoverImage != "")
                pbCover.Image = NMJCommon.Base64ToImage(NMJCommon.SplitBase64(sCoverImage)[0].ToString());
        }

        private void btAdd_Click(object sender, EventArgs e)
        {
            if (tbTitle.Text.Trim() == "" || tbArtist.Text.Trim() == "")
            {
                MessageBox.Show(strings.EnterTitleAndArtist, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (lvTracks.Items.Count == 0)
            {
                MessageBox.Show(strings.NoAudioTracksFound, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                // An empty genre is stored as "General".
                AddAlbum(tbTitle.Text.Trim(), tbArtist.Text.Trim(), tbGenre.Text.Trim() == "" ? "General" : tbGenre.Text.Trim());
                Updated = true;
                Cursor = Cursors.Default;
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                Cursor = Cursors.Default;
                // A non-empty sAlbumID means the album row was inserted, so its rows are deleted
                // again; clearing the ID keeps a retry from deleting the wrong album.
                if (sAlbumID != "")
                {
                    ArrayList alSQL = NMJCommon.DeleteAlbum(new ArrayList(), sAlbumID);
                    if (alSQL.Count > 0)
                        NMJCommon.ExecuteSQL(alSQL, sDBConnString);
                    sAlbumID = "";
                }
                MessageBox.Show(strings.ErrorWhilstAddingAlbum + " " + ex.Message, strings.Error, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void AddAlbum(string Title, string Artist, string Genre)
        {
            string sNow = NMJCommon.Now();
            NMJCommon.ExecuteSQL("INSERT INTO SONG_ALBUMS (TITLE, TOTAL_ITEM, SEARCH_TITLE, RELEASE_DATE, UPDATE_STATE) VALUES (@title, @total, @search, @date, '6')", sDBConnString,
                new SQLiteParameter("@title", Title), new SQLiteParameter("@total", lvTracks.Items.Count.ToString()),
                new SQLiteParameter("@search", NMJCommon.ProcessArticle(Title)), new SQLiteParameter("@date", sReleaseDate));
            // The new ID is read back as the highest ID with this title, which relies on the row
            // just inserted being the newest one with that title.
            sAlbumID = NMJCommon.GetTable("SELECT MAX(ID) AS ID FROM SONG_ALBUMS WHERE TITLE=@title", sDBConnString,
                new SQLiteParameter("@title", Title)).Rows[0]["ID"].ToString();
            sTitle = Title;

            // The artist name goes through ProcessArticle for the person lookup, and also through
            // MakeSafe for the group lookup; the title group uses the title unchanged.
            string sArtistID = NMJCommon.GetArtistID(NMJCommon.ProcessArticle(Artist), sDBConnString);
            string sArtistGroupID = NMJCommon.GetSongGroupsID(NMJCommon.MakeSafe(NMJCommon.ProcessArticle(Artist)), sDBConnString);
            string sTitleGroupID = NMJCommon.GetSongGroupsID(Title, sDBConnString);
            string sGenreID = NMJCommon.GetMusicGenreID(Genre, sDBConnString);

            // The poster row takes the album's ID, so both unused values are passed as empty.
            Exec("INSERT INTO SONG_ALBUM_POSTERS (ID) VALUES (@album)", "", "");
            Exec("INSERT INTO SONG_PERSONS_SONG_ALBUMS (PERSONS_ID, ALBUMS_ID, PERSON_TYPE, CUSTOM1) VALUES (@a, @album, 'ARTIST', @b)", sArtistID, sArtistGroupID);
            Exec("INSERT INTO SONG_GROUPS_SONG_ALBUMS (GROUPS_ID, ALBUMS_ID) VALUES (@a, @album)", sTitleGroupID, "");
            if (sGenreID != "")
                Exec("INSERT INTO SONG_GENRES_SONG_ALBUMS (GENRES_ID, ALBUMS_ID) VALUES (@a, @album)", sGenreID, "");

            // Each track is read from its Tag path, in list order, with the shared artist ID,
            // genre ID and a single timestamp.
            foreach (ListViewItem lvi in lvTracks.Items)
                AddTrack(lvi.Tag.ToString(), sArtistID, sGenreID, sNow);
        }

        private void AddTrack(string TrackPath, string ArtistID, string GenreID, string Now)
        {
            // The code uses entry 3 of the returned array as the stored path and entry 0 as the
            // scan directory ID.
            string[] strPath = NMJCommon.WindowsToPCHPath(TrackPath, sDBConnString);
            ArrayList alResults = NMJCommon.GetAudioMediaInfo(TrackPath);
            // These defaults stay in place when the track has 8 or fewer entries, so its title
            // becomes strings.UnknownTitle and its position "0".
            string sTrackTitle = strings.UnknownTitle, sTrackPos = "0", sRuntime = "0", sFormat = "UNK", sSize = "0", sBitRate = "0", sDate = "";
            if (alResults.Count > 8)
            {
                sTrackTitle = alResults[1].ToString() != "" ? alResults[1].ToString() : Path.GetFileNameWithoutExtension(TrackPath);
                if (alResults[2].ToString().Trim() != "")
                    sTrackPos = alResults[2].ToString().Trim();
                sFormat = alResults[3].ToString();
                sRuntime = alResults[4].ToString();
                sSize = alResults[5].ToString();
                sBitRate = alResults[6].ToString();
                if (alResults.Count > 12)
                    sDate = alResults[12].ToString();
            }
            // The search title is made before any number is added, so searching and sorting ignore
            // it.
            string sSearch = NMJCommon.ProcessArticle(sTrackTitle);
            // Example: position "3" with title "Song" stores "03 Song"; position "12" stores "12
            // Song", since PadLeft never shortens the text.
            if (TagTrackNo && sTrackPos != "0")
                sTrackTitle = sTrackPos.PadLeft(2, '0') + " " + sTrackTitle;

            NMJCommon.ExecuteSQL("INSERT INTO SONGS (PATH, TITLE, SEARCH_TITLE, RUNTIME, FORMAT, SIZE, BIT_RATE, CREATE_TIME, UPDATE_STATE, TRACK_POSITION, SCAN_DIRS_ID, RELEASE_DATE) " +
                "VALUES (@path, @title, @search, @runtime, @format, @size, @bitrate, @now, '6', @pos, @scandir, @date)", sDBConnString,
                new SQLiteParameter("@path", strPath[3]), new SQLiteParameter("@title", sTrackTitle), new SQLiteParameter("@search", sSearch),
                new SQLiteParameter("@runtime", sRuntime), new SQLiteParameter("@format", sFormat), new SQLiteParameter("@size", sSize),
                new SQLiteParameter("@bitrate", sBitRate), new SQLiteParameter("@now", Now), new SQLiteParameter("@pos", sTrackPos),
                new SQLiteParameter("@scandir", strPath[0]), new SQLiteParameter("@date", sDate));
            // The song ID is read back as the highest ID with this path.
            string sSongID = NMJCommon.GetTable("SELECT MAX(ID) AS ID FROM SONGS WHERE PATH=@path", sDBConnString,
                new SQLiteParameter("@path", strPath[3])).Rows[0]["ID"].ToString();

            // The track position becomes the song's SEQUENCE within the album.
            Exec("INSERT INTO SONG_ALBUMS_SONGS (ALBUMS_ID, SONGS_ID, SEQUENCE) VALUES (@album, @a, @b)", sSongID, sTrackPos);
            if (GenreID != "")
                Exec("INSERT INTO SONG_GENRES_SONGS (SONGS_ID, GENRES_ID) VALUES (@a, @b)", sSongID, GenreID);
            if (ArtistID != "")
                Exec("INSERT INTO SONG_PERSONS_SONGS (PERSONS_ID, SONGS_ID, PERSON_TYPE) VALUES (@b, @a, 'ARTIST')", sSongID, ArtistID);
        }

        // Runs a link insert for the new album with up to two more values.
        private void Exec(string SQL, string A, string B)
        {
            // @album is always bound to the current sAlbumID, so this must not run before AddAlbum
            // sets it.
            NMJCommon.ExecuteSQL(SQL, sDBConnString, new SQLiteParameter("@album", sAlbumID), new SQLiteParameter("@a", A), new SQLiteParameter("@b", B));
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            Updated = false;
            DialogResult = DialogResult.Cancel;
        }
    }
}
