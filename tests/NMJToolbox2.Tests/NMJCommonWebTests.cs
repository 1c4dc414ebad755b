/*
 * Exercises NMJCommon's web lookups (TMDB movies, TVDB series, IMDB title pages and plain
 * downloads) against a local HTTP server built from stubs/web. WebStandIn builds that project,
 * starts it on a free port and waits for it to accept connections. It then points
 * WebRequest.DefaultWebProxy at the server, so requests to the public host names reach it, and
 * Dispose restores the old proxy and stops the process. xUnit creates one WebStandIn for the whole
 * NMJCommonWebTests class, so every test shares that server; tests that write results use their
 * own database from TestDb.Create.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace NMJToolbox2.Tests
{
    /// <summary>Builds and starts the web stand-in (stubs/web) and routes the web requests through it.</summary>
    public sealed class WebStandIn : IDisposable
    {
        private readonly Process process;
        /// <summary>
        /// Captured when the fixture is created, before the constructor swaps the proxy, so Dispose
        /// can put it back.
        /// </summary>
        private readonly IWebProxy previousProxy = WebRequest.DefaultWebProxy;

        public WebStandIn()
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until an ancestor holds
            // stubs/web/web.csproj.
            while (!File.Exists(Path.Combine(root, "stubs", "web", "web.csproj")))
                root = Path.GetDirectoryName(root.TrimEnd('/', '\\'));
            string project = Path.Combine(root, "stubs", "web");
            // The build must finish with exit code 0 before the server starts, since the server is
            // run from its build output below.
            Run("dotnet", "build \"" + project + "\" -nologo -v q", true);

            // Binding port 0 lets the OS pick a free port; the listener is stopped at once so the
            // server process can bind that port itself.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            process = Run("dotnet", "\"" + Path.Combine(project, "bin", "Debug", "net10.0", "webstub.dll") + "\" --port " + port, false);
            // Up to a minute: on a busy machine the stand-in has taken more than 10 s to start.
            for (int i = 0; i < 600; i++)
            {
                // Each attempt either connects and ends the wait or sleeps 100 ms, so 600 attempts
                // give the minute; if none connects, the constructor carries on.
                try { using (new TcpClient("127.0.0.1", port)) break; }
                catch (SocketException) { Thread.Sleep(100); }
            }
            // What Mono makes of http_proxy=http://127.0.0.1:PORT for the program itself.
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port, true);
        }

        /// <summary>
        /// Starts a process with output and error redirected. With wait set, it blocks until exit
        /// and throws on a non-zero exit code; otherwise it returns the running process.
        /// </summary>
        private static Process Run(string file, string args, bool wait)
        {
            // The variable keys are copied into an ArrayList in the loop below because entries
            // cannot be removed from the collection while it is being enumerated.
            var psi = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            // The test host's MSBuild settings must not reach the stand-in's own build.
            foreach (string key in new ArrayList(psi.EnvironmentVariables.Keys))
                if (key.StartsWith("MSBuild", StringComparison.OrdinalIgnoreCase) || key == "DOTNET_HOST_PATH") psi.EnvironmentVariables.Remove(key);
            Process p = Process.Start(psi);
            // Both streams are read asynchronously and discarded, so the child cannot stall on a
            // full output pipe that nobody reads.
            p.OutputDataReceived += (s, e) => { };
            p.ErrorDataReceived += (s, e) => { };
            p.BeginOutputReadLine();
            p.BeginErrorReadLine();
            if (wait)
            {
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException("building the web stand-in failed");
            }
            return p;
        }

        public void Dispose()
        {
            WebRequest.DefaultWebProxy = previousProxy;
            // Kill and WaitForExit throw InvalidOperationException when there is no running
            // process to act on; that case is ignored so disposal still completes.
            try { process.Kill(); process.WaitForExit(); } catch (InvalidOperationException) { }
        }
    }

    /// <summary>
    /// The class has no constructor taking the fixture: it needs only the proxy that the shared
    /// WebStandIn installs.
    /// </summary>
    public class NMJCommonWebTests : IClassFixture<WebStandIn>
    {
        /// <summary>
        /// Runs a SELECT on the given database, opened through its TestDb.Unix form, and returns
        /// all rows; the adapter opens and closes the connection itself.
        /// </summary>
        private static DataTable Query(string db, string sql)
        {
            var dt = new DataTable();
            using (var con = new SQLiteConnection("Data Source=" + TestDb.Unix(db)))
            using (var da = new SQLiteDataAdapter(sql, con)) da.Fill(dt);
            return dt;
        }

        /// <summary>
        /// Lists show 7's people with their role in the order their links were inserted, so tests
        /// can compare names and roles by position.
        /// </summary>
        private const string ShowPeople = "SELECT VIDEO_PERSONS.NAME, SHOWS_PERSONS.PERSON_TYPE FROM SHOWS_PERSONS JOIN VIDEO_PERSONS ON VIDEO_PERSONS.ID=SHOWS_PERSONS.PERSONS_ID WHERE SHOWS_ID=7 ORDER BY SHOWS_PERSONS.ID";

        [Fact]
        public void MovieLookup_ByTitleOrIMDBID_FillsWhatUpdateTMDBInfoReads()
        {
            // By title, in the language asked for; the trailing year only narrows the search.
            DataSet ds = NMJCommon.JSONTMDB("", "", "The Glass Harbour (2004)", "de-DE", false, "", 10);
            // JSONTMDB puts the movie in a one-row base_table table, with its genres in a separate
            // genres table.
            DataRow movie = ds.Tables["base_table"].Rows[0];
            Assert.Equal("91001", movie["id"]);
            Assert.Equal("tt0910001", movie["imdb_id"]);
            Assert.Equal("Der gläserne Hafen", movie["title"]);
            Assert.StartsWith("Ein Lotse", movie["overview"].ToString());
            Assert.Equal("2004-05-14", movie["release_date"]);
            Assert.Equal("7.4", movie["vote_average"]);
            Assert.Equal(new[] { "Drama", "Thriller" }, new[] { ds.Tables["genres"].Rows[0]["name"], ds.Tables["genres"].Rows[1]["name"] });

            // By IMDB id; and by the file name's title when the tree title finds nothing.
            Assert.Equal("Orchard Street", NMJCommon.JSONTMDB("tt0910002", "", "Whatever", "en-GB", false, "", 10).Tables["base_table"].Rows[0]["title"]);
            Assert.Equal("91003", NMJCommon.JSONTMDB("", "", "No Such Film", "en-GB", false, "Lantern Season", 10).Tables["base_table"].Rows[0]["id"]);

            // The certificate and the country's release date, as the caller selects them.
            DataSet releases = NMJCommon.GetJSON("http://api.themoviedb.org/3/movie/91001/releases?api_key=YOUR_TMDB_API_KEY", 10);
            DataRow gb = releases.Tables["countries"].Select("iso_3166_1='GB'")[0];
            Assert.Equal("12A", gb["certification"]);
            Assert.Equal("2004-07-02", gb["release_date"]);
        }

        [Fact]
        public void MovieLookup_UnknownTitleOrId_GivesNull()
        {
            // An unknown title, an unknown id and a missing releases page all give null rather
            // than an empty DataSet, and AddJSONCast reports an unknown movie with false on a
            // fresh database.
            Assert.Null(NMJCommon.JSONTMDB("", "", "No Such Film", "en-GB", false, "", 10));
            Assert.Null(NMJCommon.JSONTMDB("", "tmdb99999", "The Glass Harbour", "en-GB", false, "", 10));
            Assert.Null(NMJCommon.GetJSON("http://api.themoviedb.org/3/movie/99999/releases?api_key=YOUR_TMDB_API_KEY", 10));
            Assert.False(NMJCommon.AddJSONCast("99999", "7", 0, TestDb.Create("webcastunknown"), 10, null));
        }

        [Fact]
        public void AddJSON_ReplacesCastDirectorsKeywordsAndGenres()
        {
            string db = TestDb.Create("webjsoncast");
            Assert.True(NMJCommon.AddJSONCast("91001", "7", 0, db, 10, null));
            // A second lookup replaces the first, with at most MaxCast actors; people are stored once.
            Assert.True(NMJCommon.AddJSONCast("91001", "7", 2, db, 10, null));
            DataTable people = Query(db, ShowPeople);
            // Names are stored in the program's stored (MakeSafe) form.
            Assert.Equal(new[] { "Mara O&apos;Keefe|CAST", "Tomas Reyna|CAST", "Alma Strand|DIRECTOR" },
                new[] { people.Rows[0][0] + "|" + people.Rows[0][1], people.Rows[1][0] + "|" + people.Rows[1][1], people.Rows[2][0] + "|" + people.Rows[2][1] });
            // Two actors, the cap from the second call, plus one director: the first call's links
            // for show 7 are gone.
            Assert.Equal(3, people.Rows.Count);
            // VIDEO_PERSONS holds 5 people while show 7 links only 3, so people from the first
            // lookup stay in the table after their links are replaced, and nobody met in both
            // lookups gets a second row.
            Assert.Equal(5L, Query(db, "SELECT COUNT(*) FROM VIDEO_PERSONS").Rows[0][0]);

            NMJCommon.AddJSONKeywords("91001", "7", db, 10, null);
            // Checks that these three keywords from movie 91001 end up linked to show 7.
            Assert.Equal(3L, Query(db, "SELECT COUNT(*) FROM SHOWS_KEYWORDS JOIN KEYWORDS ON KEYWORDS.ID=KEYWORDS_ID WHERE SHOWS_ID=7 AND KEYWORD IN ('harbour','corruption','small town')").Rows[0][0]);

            // AddJSONGenres takes the DataSet from a TMDB id lookup; running it twice must still
            // leave exactly one link per genre, as the count of 2 below shows.
            NMJCommon.AddJSONGenres(NMJCommon.JSONTMDB("", "91001", "", "en-GB", false, "", 10), "7", db);
            NMJCommon.AddJSONGenres(NMJCommon.JSONTMDB("", "91001", "", "en-GB", false, "", 10), "7", db);
            DataTable genres = Query(db, "SELECT NAME FROM SHOWS_GENRES JOIN VIDEO_GENRES ON VIDEO_GENRES.ID=GENRES_ID WHERE SHOWS_ID=7 ORDER BY NAME");
            Assert.Equal(new object[] { "Drama", "Thriller" }, new[] { genres.Rows[0][0], genres.Rows[1][0] });
            Assert.Equal(2, genres.Rows.Count);
        }

        [Fact]
        public void SeriesSearch_ByIMDBIdOrName_GivesSeriesEpisodesAndBanners()
        {
            // GetTVDBMirror returns the base URL that the banner download further down builds on.
            Assert.Equal("http://thetvdb.com", NMJCommon.GetTVDBMirror());
            // A first argument of true searches by id, here an IMDB id. The result has Series,
            // Episode and Banner tables, with text in the language asked for.
            DataSet ds = NMJCommon.TVDBSearch(true, "tt0920001", "de", true, 10);
            DataRow series = ds.Tables["Series"].Rows[0];
            Assert.Equal("Der Steinbruch", series["SeriesName"]);
            Assert.Equal("78001", series["id"]);
            // Actors come as one pipe-delimited string with a leading and a trailing pipe, the
            // same form AddTVCastGenre takes.
            Assert.Equal("|Hollis Grange|Beth Nyland|Owen Sato|", series["Actors"]);
            Assert.Equal("posters/78001-1.png", series["Poster"]);
            DataRow episode = ds.Tables["Episode"].Select("SeasonNumber='2' and EpisodeNumber='1'")[0];
            Assert.Equal("Sprengtag", episode["EpisodeName"]);
            // DVD ordering is kept beside aired ordering, with DVD episode numbers as text such as
            // 2.0.
            Assert.Single(ds.Tables["Episode"].Select("DVD_season='1' and DVD_episodenumber='2.0'"));
            Assert.Equal("seasons/78001-2.png", ds.Tables["Banner"].Select("Language='de' AND BannerType='season' AND Season='2'")[0]["BannerPath"]);

            // By name (any case, in English), with the season asked for, and by the TV site's own id.
            Assert.Equal("The Quarry", NMJCommon.TVDBSearch(false, "the quarry", "en", true, 10, 2).Tables["Series"].Rows[0]["SeriesName"]);
            // The tvdb prefix marks the TV site's own series id, and the returned row carries the
            // IMDB id back.
            Assert.Equal("tt0920001", NMJCommon.TVDBSearch(true, "tvdb78001", "en", true, 10).Tables["Series"].Rows[0]["IMDB_ID"]);
        }

        [Fact]
        public void SeriesSearch_UnknownSeries_GivesDataSetWithoutSeries()
        {
            // A name search with no match still returns a DataSet, just without a Series table,
            // while an id search with no match returns one with no tables at all; callers check
            // for the table, not for null.
            Assert.False(NMJCommon.TVDBSearch(false, "No Such Show", "en", true, 10).Tables.Contains("Series"));
            Assert.Empty(NMJCommon.TVDBSearch(true, "tvdb1", "en", true, 10).Tables);
            Assert.Empty(NMJCommon.TVDBSearch(true, "tt0999999", "en", true, 10).Tables);
        }

        [Fact]
        public void AddTVCastGenre_QueuesLinksAndAddsNewPeopleOnce()
        {
            string db = TestDb.Create("webtvcast");
            // Statements are appended to the ArrayList passed in and the same list comes back;
            // nothing reaches the database until ExecuteSQL runs the whole batch.
            ArrayList sql = NMJCommon.AddTVCastGenre(new ArrayList(), "7", "|Hollis Grange|Beth Nyland|Owen Sato|", "CAST", "|Crime|Drama|", true, 2, db);
            sql = NMJCommon.AddTVCastGenre(sql, "7", "|Greta Moss|", "DIRECTOR", "", false, 2, db);
            // Beth Nyland is already queued as a new person by the first call, so this call adds
            // only a second link for her, giving 4 links over 3 people.
            sql = NMJCommon.AddTVCastGenre(sql, "7", "|Beth Nyland|", "CAST", "", false, 2, db);
            Assert.True(NMJCommon.ExecuteSQL(sql, db));
            DataTable people = Query(db, ShowPeople);
            Assert.Equal(4, people.Rows.Count);
            Assert.Equal("Hollis Grange|CAST Beth Nyland|CAST Greta Moss|DIRECTOR Beth Nyland|CAST",
                string.Join(" ", new[] { 0, 1, 2, 3 }.Select(i => people.Rows[i][0] + "|" + people.Rows[i][1])));
            Assert.Equal(3L, Query(db, "SELECT COUNT(*) FROM VIDEO_PERSONS").Rows[0][0]);
            // Genres come only from the first call's pipe string, Crime and Drama; the later calls
            // pass an empty string and add none.
            Assert.Equal(2L, Query(db, "SELECT COUNT(*) FROM SHOWS_GENRES WHERE SHOWS_ID=7").Rows[0][0]);
        }

        [Fact]
        public void IMDBTitlePage_GivesRatingAndRuntime_EmptyForUnknownTitle()
        {
            // The same page gives 8.4 as read and 8 when the second argument is true; an unknown
            // title gives an empty string instead of throwing.
            Assert.Equal("8.4", NMJCommon.GetIMDBRating("tt0910002", false, true));
            Assert.Equal("8", NMJCommon.GetIMDBRating("tt0910002", true, true));
            Assert.Equal("131", NMJCommon.GetIMDBRuntime("tt0910003", true));
            Assert.Equal("", NMJCommon.GetIMDBRating("tt0999999", false, true));
            Assert.Equal("", NMJCommon.GetIMDBRuntime("tt0999999", true));
        }

        [Fact]
        public void Downloads_FileZipAndImage_FailuresGiveEmptyOrNull()
        {
            // DownloadItem saves the reply to a local file and returns its path; this file's first
            // line is a version number and its second the name of the zip to fetch.
            string latest = NMJCommon.DownloadItem("http://downloads.example/files/nmjt2latest.txt");
            string[] lines = File.ReadAllLines(latest);
            Assert.Equal("1.0.0.0", lines[0]);

            string zip = NMJCommon.DownloadItem("http://downloads.example/files/" + lines[1]);
            // UnzipFile extracts next to the executable, where the test looks for and then deletes
            // the unpacked file; it returns false for the text file, which is not a zip.
            Assert.True(NMJCommon.UnzipFile(zip));
            string unpacked = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), "NMJToolbox2-update.txt");
            Assert.True(File.Exists(unpacked));
            File.Delete(unpacked);
            Assert.False(NMJCommon.UnzipFile(latest));

            // A missing file gives an empty path, and a missing image further down gives null.
            Assert.Equal("", NMJCommon.DownloadItem("http://downloads.example/files/missing.zip"));
            using (Image poster = NMJCommon.DownloadImage(NMJCommon.GetTVDBMirror() + "/banners/posters/78001-1.png", false))
            {
                Assert.Equal(new Size(20, 30), poster.Size);
                // A local file (the image shown now, which the image dialog leaves alone) is read as it is.
                poster.Save("/tmp/poster.png");
                using (Image local = NMJCommon.DownloadImage("\\tmp\\poster.png", false))
                    Assert.Equal(poster.Size, local.Size);
            }
            Assert.Null(NMJCommon.DownloadImage(NMJCommon.GetTVDBMirror() + "/banners/posters/missing.png", false));
            // GetWebPage returns the page text, or an empty string when the server has no such
            // page.
            Assert.Contains("tt0910003", NMJCommon.GetWebPage("http://www.imdb.com/chart/top"));
            Assert.Equal("", NMJCommon.GetWebPage("http://www.imdb.com/chart/none"));
        }

        [Fact]
        public void GetSeriesSynopsis_ReadsTheRowsSummary()
        {
            string db = TestDb.Create("websynopsis");
            using (var con = new SQLiteConnection("Data Source=" + TestDb.Unix(db)))
            using (var cmd = new SQLiteCommand("INSERT INTO SYNOPSISES (ID, SUMMARY) VALUES (12, 'A chalk quarry')", con))
            {
                con.Open();
                cmd.ExecuteNonQuery();
            }
            // Returns the summary of the SYNOPSISES row with that ID; an ID with no row gives an
            // empty string.
            Assert.Equal("A chalk quarry", NMJCommon.GetSeriesSynopsis("12", db));
            Assert.Equal("", NMJCommon.GetSeriesSynopsis("13", db));
        }
    }
}
