/*
 * Checks that the SELECTs in Queries return each column at the ordinal Fields gives it. ReadOne
 * makes a fresh database and inserts one show, video, synopsis and video-properties row tied
 * together by IDs 10 and 20. It then runs a query through NMJCommon.GetTable and demands exactly
 * one row back. AssertShowColumns reads every ordinal the movie and TV queries share, and the TV
 * test adds the ordinals of the EPISODES columns.
 */
using System.Data;
using System.Data.SQLite;
using Xunit;

namespace NMJToolbox2.Tests
{
    /// <summary>The player's schema (stubs/media-db) against the SELECTs in Queries and the ordinals in Fields.</summary>
    public class QueriesTests
    {
        // One distinct value per column, so a column out of order puts a wrong value at an ordinal.
        private const string Rows =
            "INSERT INTO SHOWS (ID, TITLE, SEARCH_TITLE, TOTAL_ITEM, YEAR, RELEASE_DATE, PARENTAL_CONTROL, RUNTIME, CREATE_TIME, TTID, UPDATE_STATE, TITLE_TYPE, CONTENT_ID, CONTENT_TTID, RATING, THREE_D, CUSTOM1, CUSTOM5) " +
            "VALUES (10, 'Title', 'Search', 1, '2001', '2001-02-03', 'PG', 5400, '2020-01-01 10:00:00', 'tt0000010', '6', '{0}', 'cid', 'tmdb77', '7.5', '1', 'series-cert', 'season-tt');" +
            "INSERT INTO VIDEOS (ID, PATH, FILE_TYPE, SCAN_DIRS_ID, CREATE_TIME, UPDATE_STATE, SIZE, THREE_D, RESOLUTION, PLAY_COUNT, CUSTOM1, CUSTOM5) " +
            "VALUES (20, 'VIDEO/a.mkv', '43', 3, '2020-01-02', '6', '12345', '0', '1920x1080', 4, 'tvdb-series', 'series-created');" +
            "INSERT INTO SHOWS_VIDEOS (SHOWS_ID, VIDEOS_ID) VALUES (10, 20);" +
            "INSERT INTO SYNOPSISES (ID, SUMMARY, TAGLINE, CUSTOM5) VALUES (10, 'Plot', 'Tag', 'syn5');" +
            "INSERT INTO VIDEO_PROPERTIES (ID, RUNTIME, RESOLUTION, WIDTH, HEIGHT, ASPECT_RATIO, SYSTEM, VIDEO_CODEC, FPS, CUSTOM1, CUSTOM5) " +
            "VALUES (20, 5399, 'HD', '1920', '1080', '16:9', 'PAL', 'h264', '25', 'vp1', 'season-year');";

        /// <summary>
        /// titleType replaces the {0} in Rows and becomes SHOWS.TITLE_TYPE; extraSql runs in the
        /// same batch after the shared rows.
        /// </summary>
        private static DataRow ReadOne(string name, string titleType, string extraSql, string query)
        {
            string db = TestDb.Create(name);
            using (var con = new SQLiteConnection("Data Source=" + TestDb.Unix(db)))
            {
                con.Open();
                new SQLiteCommand(Rows.Replace("{0}", titleType) + extraSql, con).ExecuteNonQuery();
            }
            DataTable dt = NMJCommon.GetTable(query, db);
            // Exactly one row must come back, which needs the joins on show 10 and video 20 to
            // line up; a query that drops or repeats rows fails here before any ordinal is
            // checked.
            Assert.Single(dt.Rows);
            return dt.Rows[0];
        }

        /// <summary>
        /// Values are compared through ToString, so a column stored as a number and one stored as
        /// text both compare as their text.
        /// </summary>
        private static void AssertShowColumns(DataRow r)
        {
            Assert.Equal("10", r[Fields.ShowID].ToString());
            Assert.Equal("Title", r[Fields.ShowTitle].ToString());
            Assert.Equal("Search", r[Fields.ShowSearchTitle].ToString());
            Assert.Equal("1", r[Fields.ShowTotalItems].ToString());
            Assert.Equal("2001", r[Fields.ShowYear].ToString());
            Assert.Equal("2001-02-03", r[Fields.ShowReleaseDate].ToString());
            Assert.Equal("PG", r[Fields.ShowParentalControl].ToString());
            Assert.Equal("5400", r[Fields.ShowRuntime].ToString());
            Assert.Equal("2020-01-01 10:00:00", r[Fields.ShowCreated].ToString());
            Assert.Equal("tt0000010", r[Fields.ShowTTID].ToString());
            Assert.Equal("6", r[Fields.ShowUpdateState].ToString());
            Assert.Equal("cid", r[Fields.ShowContentID].ToString());
            Assert.Equal("1", r[Fields.Show3D].ToString());
            // SHOWS.CUSTOM1 and CUSTOM5 are read as the series certificate and season TTID, and
            // CONTENT_TTID as ShowContentTTID, so these columns are checked by their Fields names
            // rather than their schema names.
            Assert.Equal("series-cert", r[Fields.SeriesCertificate].ToString());
            Assert.Equal("season-tt", r[Fields.SeasonTTID].ToString());
            Assert.Equal("tmdb77", r[Fields.ShowContentTTID].ToString());
            Assert.Equal("7.5", r[Fields.ShowRating].ToString());

            Assert.Equal("20", r[Fields.VideoID].ToString());
            Assert.Equal("VIDEO/a.mkv", r[Fields.VideoPath].ToString());
            Assert.Equal("43", r[Fields.VideoFileType].ToString());
            Assert.Equal("3", r[Fields.VideoScanDir].ToString());
            Assert.Equal("12345", r[Fields.VideoSize].ToString());
            Assert.Equal("1920x1080", r[Fields.VideoResolution].ToString());
            Assert.Equal("4", r[Fields.VideoPlayCount].ToString());
            // VIDEOS.CUSTOM1 and CUSTOM5 are read as the TVDB series ID and the series creation
            // value.
            Assert.Equal("tvdb-series", r[Fields.TVDBSeriesID].ToString());
            Assert.Equal("series-created", r[Fields.SeriesCreated].ToString());

            Assert.Equal("10", r[Fields.SynopID].ToString());
            Assert.Equal("Plot", r[Fields.SynopText].ToString());
            Assert.Equal("Tag", r[Fields.SynopTagline].ToString());
            Assert.Equal("syn5", r[Fields.SynopCustom5].ToString());

            Assert.Equal("20", r[Fields.VidPropID].ToString());
            Assert.Equal("5399", r[Fields.VidPropRunTime].ToString());
            Assert.Equal("HD", r[Fields.VidPropResolution].ToString());
            Assert.Equal("1920", r[Fields.VidPropWidth].ToString());
            Assert.Equal("1080", r[Fields.VidPropHeight].ToString());
            Assert.Equal("16:9", r[Fields.VidPropAspect].ToString());
            Assert.Equal("PAL", r[Fields.VidPropSystem].ToString());
            Assert.Equal("h264", r[Fields.VidPropCodec].ToString());
            Assert.Equal("25", r[Fields.VidPropFPS].ToString());
            Assert.Equal("vp1", r[Fields.VidPropCustom1].ToString());
            // VIDEO_PROPERTIES.CUSTOM5 is read as the season year.
            Assert.Equal("season-year", r[Fields.SeasonYear].ToString());
        }

        [Fact]
        public void MovieRowHasEachValueAtItsFieldsOrdinal()
        {
            // Title type 1 with no extra rows, since Queries.Movie needs no EPISODES row.
            DataRow r = ReadOne("queries_movie", "1", "", Queries.Movie);
            AssertShowColumns(r);
            // SeasonYear is the movie query's last column: a count of SeasonYear + 1 means no
            // column follows it.
            Assert.Equal(Fields.SeasonYear + 1, r.Table.Columns.Count);
        }

        [Fact]
        public void TVSeriesRowAddsTheEpisodeColumns()
        {
            // Title type 3, plus an EPISODES row whose EPISODE_ID is 10, the same value as
            // SHOWS.ID.
            DataRow r = ReadOne("queries_tv", "3",
                "INSERT INTO EPISODES (ID, EPISODE_ID, SERIES_ID, SEASON_ID, SEASON, EPISODE, CUSTOM1, CUSTOM5) VALUES (30, 10, 11, 12, '02', '05', 'Series', '9');",
                Queries.TVSeries);
            AssertShowColumns(r);
            Assert.Equal("30", r[Fields.EpisodesID].ToString());
            Assert.Equal("10", r[Fields.EpisodesEpisodeID].ToString());
            Assert.Equal("11", r[Fields.EpisodesSeriesID].ToString());
            Assert.Equal("12", r[Fields.EpisodesSeasonID].ToString());
            // SEASON and EPISODE are stored as '02' and '05' and come back as 2 and 5.
            Assert.Equal("2", r[Fields.EpisodesSeasonNum].ToString());
            Assert.Equal("5", r[Fields.EpisodesEpisodeNum].ToString());
            // EPISODES.CUSTOM1 is read as the series title and CUSTOM5 as the season count.
            Assert.Equal("Series", r[Fields.EpisodesSeriesTitle].ToString());
            Assert.Equal("9", r[Fields.EpisodesSeasonCount].ToString());
        }
    }
}
