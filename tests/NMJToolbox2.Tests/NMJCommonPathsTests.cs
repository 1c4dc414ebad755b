/*
 * Checks NMJCommon's helpers that need no network against local fixtures. These cover the mapping
 * between player share paths and Windows folders backed by a SCAN_DIRS row, episode and movie
 * details parsed from file names, scan-type bit tests, and media information read from a WAV file
 * written on the spot. The path test writes to a database from TestDb and to folders under
 * /tmp/nmjtests, and sets the mapping through UpdateParam before any lookup.
 */
using System.Collections;
using System.Data.SQLite;
using System.IO;
using System.Text;
using Xunit;
using static NMJToolbox2.Tests.TestDb;

namespace NMJToolbox2.Tests
{
    public class NMJCommonPathsTests
    {
        private const string Movies = "/opt/sybhttpd/localhost.drives/NETWORK_SHARE/pathtest/Movies/";

        [Fact]
        public void PlayerPathMapsToWindowsAndBack_AndUnmappedGivesMinusOne()
        {
            string db = TestDb.Create("paths");
            // The Windows-form paths used below name these same folders with backslashes; Other is
            // the folder that no scan directory covers until the mapping is changed near the end.
            Directory.CreateDirectory("/tmp/nmjtests/paths/Films/Film");
            Directory.CreateDirectory("/tmp/nmjtests/paths/Other");
            // SCAN_DIRS row 3 with category '5' is what the lookups return in [0] and [4], so
            // those asserts trace back to this insert.
            Sql(db, "INSERT INTO SCAN_DIRS (ID, DIRECTORY, CATEGORY) VALUES (3, '" + Movies + "', '5')");
            NMJCommon.UpdateParam(Movies, "\\tmp\\nmjtests\\paths\\Films");
            NMJCommon.ClearPaths();

            string[] win = NMJCommon.PCHToWindowsPath(Movies + "Film/Film.mkv", db);
            Assert.Equal("3", win[0]);
            Assert.Equal("\\tmp\\nmjtests\\paths\\Films\\Film\\Film.mkv", win[3]);
            Assert.Equal("5", win[4]);

            // FILMS differs in case from the mapped Films folder yet still maps to row 3, so
            // Windows paths are matched without regard to case.
            string[] pch = NMJCommon.WindowsToPCHPath("\\tmp\\nmjtests\\paths\\FILMS\\Film\\Film.mkv", db);
            Assert.Equal("3", pch[0]);
            Assert.Equal(Movies + "Film/Film.mkv", pch[3]);

            // A path under no mapped folder, on either side, gives "-1" in [0] instead of a
            // scan-dir ID.
            Assert.Equal("-1", NMJCommon.WindowsToPCHPath("\\tmp\\nmjtests\\paths\\Other\\x.mkv", db)[0]);
            Assert.Equal("-1", NMJCommon.PCHToWindowsPath("/opt/sybhttpd/localhost.drives/USB/x.mkv", db)[0]);

            // After frmPaths saves a new Windows folder, the mapping follows it.
            NMJCommon.UpdateParam(Movies, "\\tmp\\nmjtests\\paths\\Other");
            NMJCommon.PathsChanged();
            Assert.Equal("\\tmp\\nmjtests\\paths\\Other\\x.mkv", NMJCommon.PCHToWindowsPath(Movies + "x.mkv", db)[3]);
            NMJCommon.ClearPaths();
        }

        [Fact]
        public void EpisodeDetailsFromFileNames()
        {
            string[] d = NMJCommon.GetEpisodeDetails("\\tv\\Show.Name.S01E02E03.The.Pilot.avi");
            // Dots act as word separators. S01E02E03 gives season 1 and episode 2 with leading
            // zeros dropped, and the last episode of the run, 3, lands in [6].
            Assert.Equal(new[] { "Show Name", "1", "2", "The Pilot" }, new[] { d[0], d[1], d[2], d[3] });
            Assert.Equal("3", d[6]);

            // The 2x05 form is read too, with the text around the dashes trimmed into series name
            // and title, and 05 read as 5.
            d = NMJCommon.GetEpisodeDetails("Other Show - 2x05 - Title.mkv");
            Assert.Equal(new[] { "Other Show", "2", "5", "Title" }, new[] { d[0], d[1], d[2], d[3] });

            // No series text before the pattern: the folder above a "Season" folder names it.
            d = NMJCommon.GetEpisodeDetails("/share/TV/My Show/Season 3/s03e10.mkv");
            Assert.Equal(new[] { "My Show", "3", "10" }, new[] { d[0], d[1], d[2] });

            // A movie: no season, and the name in [0] and [3].
            d = NMJCommon.GetEpisodeDetails("\\films\\Some Movie (2009) 720x480.mkv");
            Assert.Equal("", d[1]);
            Assert.Equal("", d[2]);
            Assert.Equal("Some Movie (2009) 720x480", d[0]);
            Assert.Equal(d[0], d[3]);
        }

        [Fact]
        public void ScanTypeBits()
        {
            // Scan types are combined as bit flags, so a directory's type is an OR of them and
            // ValidScanDirType tests whether one flag is in the mask; a mask of 0 accepts nothing.
            int movieAndAudio = ScanType.Movie | ScanType.Audio;
            Assert.True(NMJCommon.ValidScanDirType(ScanType.Movie, movieAndAudio));
            Assert.True(NMJCommon.ValidScanDirType(ScanType.Audio, movieAndAudio));
            Assert.False(NMJCommon.ValidScanDirType(ScanType.TV, movieAndAudio));
            Assert.False(NMJCommon.ValidScanDirType(ScanType.Photo, 0));
            Assert.True(NMJCommon.ValidScanDirType(ScanType.Playlist, 63));
        }

        [Fact]
        public void MediaInfoOfAWaveFile()
        {
            // One second of 8 kHz mono 16-bit silence.
            Directory.CreateDirectory("/tmp/nmjtests/mediainfo");
            int data = 16000;
            using (var w = new BinaryWriter(File.Create("/tmp/nmjtests/mediainfo/tone.wav")))
            {
                // Standard 44-byte WAV header: the RIFF size is the file length minus its first 8
                // bytes, 36 + data, because the fmt chunk with its header takes 24 bytes and the
                // data chunk header 8.
                w.Write(Encoding.ASCII.GetBytes("RIFF")); w.Write(36 + data); w.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
                // PCM format 1, one channel, 8000 samples a second. The byte rate 8000 × 1 × 2 =
                // 16000 and block align 2 follow from 16-bit mono, so 16000 data bytes last
                // exactly one second.
                w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
                w.Write(Encoding.ASCII.GetBytes("data")); w.Write(data); w.Write(new byte[data]);
            }
            // The same file named in Windows form; the NMJCommon calls are expected to find it
            // under /tmp.
            string wav = "\\tmp\\nmjtests\\mediainfo\\tone.wav";

            // GetAudioMediaInfo gives the base name without extension in [1], the format in [3],
            // "1" for the one-second file in [4], and the whole file size, 44 + 16000 = 16044, in
            // [5].
            ArrayList audio = NMJCommon.GetAudioMediaInfo(wav);
            Assert.Equal("tone", audio[1]);
            Assert.Equal("Wave", audio[3]);
            Assert.Equal("1", audio[4]);
            Assert.Equal((44 + data).ToString(), audio[5]);

            // GetMediaInfo on an audio-only file still returns all ten entries, with an empty
            // string in [0] and the audio codec PCM in [8].
            ArrayList video = NMJCommon.GetMediaInfo(wav);
            Assert.Equal(10, video.Count);
            Assert.Equal("", video[0]);
            Assert.Equal("1", video[6]);
            Assert.Equal("PCM", video[8]);
        }
    }
}
