/*
 * Drives NMJCommon's player calls against a local process built from stubs/player that answers on
 * a free loopback port. PlayerStandIn fills a TestDb database with video 5 linked to show 7, its
 * 5400-second runtime and a French internal subtitle. It then starts the process with two shares,
 * Media and Empty, and two audio tracks. xUnit shares one PlayerStandIn across all PlayerTests, so
 * each test that plays starts with PlayFile and stops playback before it ends.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Xunit;

namespace NMJToolbox2.Tests
{
    /// <summary>Starts the player stand-in (stubs/player, built first if needed) on a free port.</summary>
    public sealed class PlayerStandIn : IDisposable
    {
        /// <summary>
        /// Player-side path of the Media share, which GetShares is expected to return first and
        /// under which the database path is built.
        /// </summary>
        public const string Share = "/opt/sybhttpd/localhost.drives/NETWORK_SHARE/Media/";
        public readonly string Address;
        public readonly string DBPath;
        private readonly Process process;

        public PlayerStandIn()
        {
            DBPath = TestDb.Create("player");
            Directory.CreateDirectory("/tmp/nmjtests/player-empty");
            using (var con = new SQLiteConnection("Data Source=" + TestDb.Unix(DBPath)))
            {
                con.Open();
                // Video 5 sits under the Media share and is linked to show 7, the IDs that the
                // PlayFile targets v5 and s7 name. Its runtime of 5400 seconds is the 1:30:00 that
                // the status text ends with.
                new SQLiteCommand("INSERT INTO VIDEOS (ID, PATH) VALUES (5, '" + Share + "Movies/Film.mkv');" +
                    "INSERT INTO SHOWS_VIDEOS (SHOWS_ID, VIDEOS_ID) VALUES (7, 5);" +
                    "INSERT INTO VIDEO_PROPERTIES (ID, RUNTIME) VALUES (5, 5400);" +
                    "INSERT INTO VIDEO_SUBTITLES (VIDEOS_ID, LANGUAGE, TYPE) VALUES (5, 'French', 'INTERNAL');", con).ExecuteNonQuery();
            }

            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(root, "stubs", "player"))) root = Path.GetDirectoryName(root.TrimEnd('/'));
            string dll = Path.Combine(root, "stubs/player/bin/Debug/net10.0/player.dll");
            // Builds the player only when its dll is missing, so an existing build is used as it
            // stands.
            if (!File.Exists(dll))
                Process.Start(new ProcessStartInfo("dotnet", "build \"" + Path.Combine(root, "stubs/player/player.csproj") + "\"") { UseShellExecute = false }).WaitForExit();

            // Port 0 gets a free port from the OS, which is released before the player process
            // binds it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Address = "127.0.0.1:" + port;
            // Each share name maps to a local folder; Empty holds no database, which the
            // GetDatabase test relies on, and --audio gives the two tracks ListAudio reports.
            process = Process.Start(new ProcessStartInfo("dotnet", "\"" + dll + "\" --port " + port +
                " --share Media=/tmp/nmjtests/player --share Empty=/tmp/nmjtests/player-empty --audio English,German") { UseShellExecute = false, RedirectStandardOutput = true });
            // Blocks until the player writes its first line, so no test connects before it
            // listens.
            process.StandardOutput.ReadLine(); // "listening on ..."
        }

        public void Dispose()
        {
            if (!process.HasExited) process.Kill();
        }
    }

    public class PlayerTests : IClassFixture<PlayerStandIn>
    {
        private readonly PlayerStandIn player;
        /// <summary>
        /// The path GetDatabase reports for the Media share; tests pass it to PlayFile.
        /// </summary>
        private string Database { get { return PlayerStandIn.Share + "nmj_database/media.db"; } }

        public PlayerTests(PlayerStandIn player) { this.player = player; }

        /// <summary>
        /// Reads one column of a table's first row as text and throws if the table is absent, so
        /// checks for a missing table use Tables.Contains instead.
        /// </summary>
        private string Value(DataSet ds, string table, string column)
        {
            return ds.Tables[table].Rows[0][column].ToString();
        }

        [Fact]
        public void SharesAndTheirDatabasePath()
        {
            DataSet shares = NMJCommon.TheDavidBox(player.Address, "GetShares", "");
            // Two shares, with Media first.
            Assert.Equal(2, shares.Tables["file"].Rows.Count);
            Assert.Equal(PlayerStandIn.Share, shares.Tables["file"].Rows[0]["path"].ToString());

            DataSet db = NMJCommon.TheDavidBox(player.Address, "GetDatabase", PlayerStandIn.Share);
            Assert.Equal(Database, Value(db, "response", "database_path"));

            // A share with no database has no "response" table, which is what the caller checks.
            DataSet none = NMJCommon.TheDavidBox(player.Address, "GetDatabase", shares.Tables["file"].Rows[1]["path"].ToString());
            Assert.Equal("1", Value(none, "theDavidBox", "returnValue"));
            Assert.False(none.Tables.Contains("response"));
        }

        [Fact]
        public void PlayAFileThenReadItsStatus()
        {
            // PlayFile takes the database path, the item (s7 for show 7) and a play mode joined by
            // pipes; returnValue 0 means the player accepted it.
            DataSet play = NMJCommon.TheDavidBox(player.Address, "PlayFile", Database + "|s7|single");
            Assert.Equal("0", Value(play, "theDavidBox", "returnValue"));

            ArrayList text = NMJCommon.GetPlaybackText(player.Address);
            // GetPlaybackText gives a title line, a status line and a time line ending in the full
            // runtime, 5400 s shown as 1:30:00.
            Assert.Equal("Title: Film.mkv", text[0]);
            Assert.Equal(strings.Status + ": play", text[1]);
            Assert.EndsWith("/ 1:30:00", text[2].ToString());

            DataSet subs = NMJCommon.TheDavidBox(player.Address, "ListSubtitles", "");
            // One subtitle track, the French one inserted for video 5, with track 0 current.
            Assert.Equal("1", Value(subs, "response", "NumberOfTrack"));
            Assert.Equal("French", Value(subs, "subtitle", "language"));
            Assert.Equal("0", Value(subs, "subtitleList", "currentTrack"));

            DataSet audio = NMJCommon.TheDavidBox(player.Address, "ListAudio", "");
            // The two --audio names give two audio rows, with German second.
            Assert.Equal("German", audio.Tables["audio"].Rows[1]["audio_Text"].ToString());
            Assert.Equal("1", Value(audio, "response", "currentAudio"));

            NMJCommon.TheDavidBox(player.Address, "StopPlayback", "");
            Assert.Equal("1", Value(NMJCommon.TheDavidBox(player.Address, "PlaybackStatus", ""), "theDavidBox", "returnValue"));
            Assert.Empty(NMJCommon.GetPlaybackText(player.Address));
        }

        [Fact]
        public void PauseKeyThenNormalSpeed()
        {
            NMJCommon.TheDavidBox(player.Address, "PlayFile", Database + "|v5|single");
            // SendKey takes a key and its context joined by a pipe; pausing makes the reported
            // speed 0 and the status line read pause.
            NMJCommon.TheDavidBox(player.Address, "SendKey", "pause|playback");
            Assert.Equal("0", Value(NMJCommon.TheDavidBox(player.Address, "GetPlaybackSpeed", ""), "response", "speed"));
            Assert.Equal(strings.Status + ": pause", NMJCommon.GetPlaybackText(player.Address)[1]);

            // Setting 1x brings the reported speed back to 1.
            NMJCommon.TheDavidBox(player.Address, "SetPlaybackSpeed", "1x");
            Assert.Equal("1", Value(NMJCommon.TheDavidBox(player.Address, "GetPlaybackSpeed", ""), "response", "speed"));
            NMJCommon.TheDavidBox(player.Address, "StopPlayback", "");
        }

        [Fact]
        public void APlayerThatDoesNotAnswer()
        {
            // A port that was free a moment ago and is closed again, so connecting to it is
            // refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            string silent = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // A player that does not answer gives a DataSet without a theDavidBox table rather
            // than null or an exception, and no playback text.
            DataSet ds = NMJCommon.TheDavidBox(silent, "PlaybackStatus", "");
            Assert.NotNull(ds);
            Assert.False(ds.Tables.Contains("theDavidBox"));
            Assert.Empty(NMJCommon.GetPlaybackText(silent));
            // GetPopcornHours keeps only the addresses that answer, here dropping the silent one.
            Assert.Equal(new ArrayList { player.Address }, NMJCommon.GetPopcornHours(new ArrayList { silent, player.Address }));
        }
    }
}
