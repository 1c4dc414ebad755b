using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Xml;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace NMJToolbox2
{
    /// <summary>
    /// Online lookups: web pages and downloads, the movie site's JSON API (api.themoviedb.org/3),
    /// the TV site's XML API (thetvdb.com), and the rating and running time from IMDB title pages.
    /// </summary>
    internal static partial class NMJCommon
    {
        // The movie site's API key, as frmMainUILogic.cs sends it.
        private const string TMDBApiKey = "YOUR_TMDB_API_KEY";
        private const string TMDBURL = "http://api.themoviedb.org/3/";
        private const string TVDBApiKey = "YOUR_TVDB_API_KEY";
        private static string sTVDBMirror = "";

        #region Web access

        /// <summary>
        /// Reads URL into memory. Timeout is the web query timeout setting in seconds; 0 takes the
        /// saved setting (100 seconds when there is none). Throws WebException when the request fails.
        /// </summary>
        private static byte[] WebGet(string URL, int Timeout)
        {
            if (Timeout <= 0)
            {
                int.TryParse(GetParam("WebTimeout", ""), out Timeout);
                if (Timeout <= 0) { Timeout = 100; }
            }
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(URL);
            request.Timeout = Timeout * 1000;
            request.ReadWriteTimeout = Timeout * 1000;
            request.UserAgent = "NMJToolbox2";
            using (WebResponse response = request.GetResponse())
            using (Stream stream = response.GetResponseStream())
            using (MemoryStream ms = new MemoryStream())
            {
                stream.CopyTo(ms);
                return ms.ToArray();
            }
        }

        // True when the site answered that the page or id does not exist.
        private static bool IsNotFound(WebException ex)
        {
            return ex.Response is HttpWebResponse && ((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.NotFound;
        }

        /// <summary>The text of a web page, or "" when it can't be read.</summary>
        public static string GetWebPage(string URL)
        {
            try
            {
                return Encoding.UTF8.GetString(WebGet(URL, 0));
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Downloads an image, or reads it when URL is a local file. OnUIThread is true when called on
        /// the window's own thread: a failed download is then reported in a message box; from a
        /// background worker it only gives null.
        /// </summary>
        public static Image DownloadImage(string URL, bool OnUIThread)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(File.Exists(URL) ? File.ReadAllBytes(URL) : WebGet(URL, 0)))
                using (Image img = Image.FromStream(ms))
                {
                    return new Bitmap(img);
                }
            }
            catch (Exception ex)
            {
                if (OnUIThread)
                {
                    MessageBox.Show(URL + "\n" + ex.Message, strings.DownloadError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return null;
            }
        }

        /// <summary>
        /// Downloads URL into a file of the same name in the temporary folder and returns its path,
        /// or "" when the download fails.
        /// </summary>
        public static string DownloadItem(string URL)
        {
            try
            {
                byte[] data = WebGet(URL, 0);
                string sFile = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(URL).LocalPath));
                File.WriteAllBytes(sFile, data);
                return sFile;
            }
            catch (Exception)
            {
                return "";
            }
        }

        /// <summary>
        /// Unpacks a downloaded zip into the program's folder, replacing files of the same name.
        /// </summary>
        public static bool UnzipFile(string ZipPath)
        {
            try
            {
                string sFolder = Path.GetDirectoryName(Application.ExecutablePath);
                using (ZipArchive zip = ZipFile.OpenRead(ZipPath))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        string sTarget = Path.GetFullPath(Path.Combine(sFolder, entry.FullName));
                        if (!sTarget.StartsWith(Path.GetFullPath(sFolder))) { return false; }
                        if (entry.Name == "")
                        {
                            Directory.CreateDirectory(sTarget);
                            continue;
                        }
                        Directory.CreateDirectory(Path.GetDirectoryName(sTarget));
                        entry.ExtractToFile(sTarget, true);
                    }
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        #endregion

        #region The movie site (JSON)

        /// <summary>
        /// Reads a JSON answer into a DataSet: the top object's values are the one row of
        /// "base_table", each list of objects is a table named after its key (for example "genres",
        /// "countries", "results") and each inner object a table of its own. A list of plain values
        /// becomes one comma separated value. All values are text. Null when the request fails.
        /// </summary>
        public static DataSet GetJSON(string URL, int Timeout)
        {
            try
            {
                string sJSON = Encoding.UTF8.GetString(WebGet(URL, Timeout));
                JObject joRoot = JsonConvert.DeserializeObject<JObject>(sJSON, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None });
                DataSet ds = new DataSet();
                JSONToTable(ds, "base_table", joRoot);
                return ds;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static DataTable JSONTable(DataSet ds, string TableName)
        {
            if (!ds.Tables.Contains(TableName)) { ds.Tables.Add(TableName); }
            return ds.Tables[TableName];
        }

        private static void JSONToTable(DataSet ds, string TableName, JObject Item)
        {
            DataTable dt = JSONTable(ds, TableName);
            DataRow dr = dt.NewRow();
            foreach (JProperty jp in Item.Properties())
            {
                string sValue = null;
                if (jp.Value.Type == JTokenType.Object)
                {
                    JSONToTable(ds, jp.Name, (JObject)jp.Value);
                    continue;
                }
                if (jp.Value.Type == JTokenType.Array)
                {
                    ArrayList alValues = new ArrayList();
                    foreach (JToken jt in jp.Value)
                    {
                        if (jt.Type == JTokenType.Object) { JSONToTable(ds, jp.Name, (JObject)jt); }
                        else { alValues.Add(Convert.ToString(((JValue)jt).Value, CultureInfo.InvariantCulture)); }
                    }
                    if (alValues.Count == 0)
                    {
                        // An empty list still gives its (empty) table.
                        JSONTable(ds, jp.Name);
                        continue;
                    }
                    sValue = String.Join(",", (string[])alValues.ToArray(typeof(string)));
                }
                else if (jp.Value.Type != JTokenType.Null)
                {
                    sValue = Convert.ToString(((JValue)jp.Value).Value, CultureInfo.InvariantCulture);
                }
                if (!dt.Columns.Contains(jp.Name)) { dt.Columns.Add(jp.Name, typeof(string)); }
                dr[jp.Name] = sValue == null ? (object)DBNull.Value : sValue;
            }
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Finds a movie and returns its details in Language ("en-GB") as GetJSON gives them
        /// ("base_table" with id, imdb_id, title, overview, release_date, vote_average, ...; "genres").
        /// The movie is taken by its content id ("tmdb603" or "603") when there is one, else by its
        /// IMDB id, else by searching for Title (a trailing "(1999)" narrows the year) and then for
        /// FilenameTitle. Null when nothing is found or the site can't be reached.
        /// </summary>
        public static DataSet JSONTMDB(string IMDBID, string ContentID, string Title, string Language, bool IncludeAdult, string FilenameTitle, int Timeout)
        {
            string sTMDBID = (ContentID ?? "").Replace("tmdb", "").Trim();
            string sLanguage = "&language=" + Uri.EscapeDataString(Language);
            if (sTMDBID == "" && IMDBID != null && IMDBID.StartsWith("tt"))
            {
                DataSet dsFind = GetJSON(TMDBURL + "find/" + Uri.EscapeDataString(IMDBID) + "?api_key=" + TMDBApiKey + "&external_source=imdb_id" + sLanguage, Timeout);
                if (dsFind != null && dsFind.Tables.Contains("movie_results") && dsFind.Tables["movie_results"].Rows.Count > 0)
                {
                    sTMDBID = dsFind.Tables["movie_results"].Rows[0]["id"].ToString();
                }
            }
            if (sTMDBID == "" && Title != null && Title.Trim() != "")
            {
                sTMDBID = TMDBSearch(Title, sLanguage, IncludeAdult, Timeout);
            }
            if (sTMDBID == "" && FilenameTitle != null && FilenameTitle.Trim() != "")
            {
                sTMDBID = TMDBSearch(FilenameTitle, sLanguage, IncludeAdult, Timeout);
            }
            if (sTMDBID == "")
            {
                return null;
            }
            return GetJSON(TMDBURL + "movie/" + Uri.EscapeDataString(sTMDBID) + "?api_key=" + TMDBApiKey + sLanguage, Timeout);
        }

        // The id of the best search hit: the first whose title is the one asked for, else the first.
        private static string TMDBSearch(string Title, string LanguageArg, bool IncludeAdult, int Timeout)
        {
            string sYear = "";
            Match mYear = Regex.Match(Title, @"^(.*?)\s*\((\d{4})\)\s*$");
            if (mYear.Success)
            {
                Title = mYear.Groups[1].Value;
                sYear = "&year=" + mYear.Groups[2].Value;
            }
            DataSet ds = GetJSON(TMDBURL + "search/movie?api_key=" + TMDBApiKey + "&query=" + Uri.EscapeDataString(Title.Trim()) + LanguageArg +
                "&include_adult=" + IncludeAdult.ToString().ToLower() + sYear, Timeout);
            if (ds == null || !ds.Tables.Contains("results") || ds.Tables["results"].Rows.Count == 0)
            {
                return "";
            }
            foreach (DataRow dr in ds.Tables["results"].Rows)
            {
                if (String.Compare(dr["title"].ToString(), Title.Trim(), true) == 0 || String.Compare(dr["original_title"].ToString(), Title.Trim(), true) == 0)
                {
                    return dr["id"].ToString();
                }
            }
            return ds.Tables["results"].Rows[0]["id"].ToString();
        }

        /// <summary>
        /// Replaces the show's cast and directors with the movie's credits: the first MaxCast actors
        /// (all of them when MaxCast is 0) and every crew member whose job is Director. Credits may
        /// hold the credits already read with GetJSON; null reads them. False when they can't be had.
        /// </summary>
        public static bool AddJSONCast(string TMDBID, string ShowID, int MaxCast, string DBPath, int Timeout, DataSet Credits)
        {
            if (Credits == null)
            {
                Credits = GetJSON(TMDBURL + "movie/" + Uri.EscapeDataString(TMDBID) + "/credits?api_key=" + TMDBApiKey, Timeout);
            }
            if (Credits == null)
            {
                return false;
            }
            ArrayList alSQL = new ArrayList();
            alSQL.Add(SQL("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID=@p0", ShowID));
            if (Credits.Tables.Contains("cast"))
            {
                int iCount = 0;
                foreach (DataRow dr in Credits.Tables["cast"].Rows)
                {
                    if (MaxCast > 0 && iCount++ >= MaxCast) { break; }
                    alSQL.Add(SQL("INSERT INTO SHOWS_PERSONS (PERSONS_ID, SHOWS_ID, PERSON_TYPE) VALUES (@p0, @p1, 'CAST')", GetCastID(dr["name"].ToString(), DBPath), ShowID));
                }
            }
            if (Credits.Tables.Contains("crew") && Credits.Tables["crew"].Columns.Contains("job"))
            {
                foreach (DataRow dr in Credits.Tables["crew"].Select("job='Director'"))
                {
                    alSQL.Add(SQL("INSERT INTO SHOWS_PERSONS (PERSONS_ID, SHOWS_ID, PERSON_TYPE) VALUES (@p0, @p1, 'DIRECTOR')", GetCastID(dr["name"].ToString(), DBPath), ShowID));
                }
            }
            return ExecuteSQL(alSQL, DBPath);
        }

        /// <summary>
        /// Replaces the show's keywords with the movie's. Keywords may hold the answer already read
        /// with GetJSON; null reads it. False when it can't be had.
        /// </summary>
        public static bool AddJSONKeywords(string TMDBID, string ShowID, string DBPath, int Timeout, DataSet Keywords)
        {
            if (Keywords == null)
            {
                Keywords = GetJSON(TMDBURL + "movie/" + Uri.EscapeDataString(TMDBID) + "/keywords?api_key=" + TMDBApiKey, Timeout);
            }
            if (Keywords == null)
            {
                return false;
            }
            ArrayList alSQL = new ArrayList();
            alSQL.Add(SQL("DELETE FROM SHOWS_KEYWORDS WHERE SHOWS_ID=@p0", ShowID));
            if (Keywords.Tables.Contains("keywords"))
            {
                foreach (DataRow dr in Keywords.Tables["keywords"].Rows)
                {
                    alSQL.Add(SQL("INSERT INTO SHOWS_KEYWORDS (KEYWORDS_ID, SHOWS_ID) VALUES (@p0, @p1)", GetKeywordID(dr["name"].ToString(), DBPath), ShowID));
                }
            }
            return ExecuteSQL(alSQL, DBPath);
        }

        /// <summary>Replaces the show's genres with those in the "genres" table of JSONTMDB's answer.</summary>
        public static void AddJSONGenres(DataSet TMDBData, string ShowID, string DBPath)
        {
            ArrayList alSQL = new ArrayList();
            alSQL.Add(SQL("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID=@p0", ShowID));
            foreach (DataRow dr in TMDBData.Tables["genres"].Rows)
            {
                alSQL.Add(SQL("INSERT INTO SHOWS_GENRES (GENRES_ID, SHOWS_ID) VALUES (@p0, @p1)", GetGenreID("video", dr["name"].ToString(), DBPath), ShowID));
            }
            ExecuteSQL(alSQL, DBPath);
        }

        #endregion

        #region The TV site (XML)

        /// <summary>
        /// The TV site's mirror for its data and banners ("http://thetvdb.com", no trailing slash),
        /// read once from its mirror list.
        /// </summary>
        public static string GetTVDBMirror()
        {
            if (sTVDBMirror == "")
            {
                sTVDBMirror = "http://thetvdb.com";
                try
                {
                    DataSet ds = new DataSet();
                    ds.ReadXml(new MemoryStream(WebGet("http://thetvdb.com/api/" + TVDBApiKey + "/mirrors.xml", 0)));
                    if (ds.Tables.Contains("Mirror"))
                    {
                        foreach (DataRow dr in ds.Tables["Mirror"].Rows)
                        {
                            int iMask = 0;
                            // Bit 1 of the type mask: xml files, bit 2: banners.
                            if (int.TryParse(dr["typemask"].ToString(), out iMask) && (iMask & 3) == 3)
                            {
                                sTVDBMirror = dr["mirrorpath"].ToString().TrimEnd('/');
                                break;
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            return sTVDBMirror;
        }

        // An XML answer of the TV site as a DataSet; an empty one when there is nothing.
        private static DataSet TVDBXML(string URL, int Timeout)
        {
            DataSet ds = new DataSet();
            ds.ReadXml(new MemoryStream(WebGet(URL, Timeout)));
            return ds;
        }

        /// <summary>
        /// Looks a series up on the TV site and returns its full record: the tables "Series" (one
        /// row: id, SeriesName, Overview, FirstAired, Rating, ContentRating, IMDB_ID, Actors and
        /// Genre as "|a|b|", poster, fanart, ...), "Episode" (SeasonNumber, EpisodeNumber,
        /// EpisodeName, FirstAired, Rating, IMDB_ID, Director, GuestStars, DVD_season,
        /// DVD_episodenumber, ...) and "Banner" (BannerPath, BannerType, Language, Season), texts
        /// in Language ("en"). ByID: Query is an IMDB id ("tt...") or the TV site's id ("tvdb123"
        /// or "123"); otherwise a series name, where a name found exactly wins and, with SeasonNo,
        /// a series that has that season. Gives an empty DataSet when nothing is found; when the
        /// site can't be reached outside BatchMode the error is shown.
        /// </summary>
        public static DataSet TVDBSearch(bool ByID, string Query, string Language, bool BatchMode, int Timeout, int SeasonNo = 0)
        {
            try
            {
                string sMirror = GetTVDBMirror();
                ArrayList alSeriesIDs = new ArrayList();
                Query = (Query ?? "").Trim();
                if (ByID && (Query.StartsWith("tvdb") || Regex.IsMatch(Query, @"^\d+$")))
                {
                    alSeriesIDs.Add(Query.Replace("tvdb", ""));
                }
                else if (Query != "")
                {
                    DataSet dsFound = TVDBXML(sMirror + "/api/" + (ByID ? "GetSeriesByRemoteID.php?imdbid=" : "GetSeries.php?seriesname=") +
                        Uri.EscapeDataString(Query) + "&language=" + Uri.EscapeDataString(Language), Timeout);
                    if (dsFound.Tables.Contains("Series"))
                    {
                        foreach (DataRow dr in dsFound.Tables["Series"].Rows)
                        {
                            if (String.Compare(dr["SeriesName"].ToString(), Query, true) == 0) { alSeriesIDs.Insert(0, dr["seriesid"].ToString()); }
                            else { alSeriesIDs.Add(dr["seriesid"].ToString()); }
                        }
                    }
                }
                DataSet dsFirst = null;
                foreach (string sSeriesID in alSeriesIDs)
                {
                    DataSet ds = TVDBXML(sMirror + "/api/" + TVDBApiKey + "/series/" + Uri.EscapeDataString(sSeriesID) + "/all/" + Uri.EscapeDataString(Language) + ".xml", Timeout);
                    if (!ds.Tables.Contains("Series") || ds.Tables["Series"].Rows.Count == 0) { continue; }
                    DataSet dsBanners = TVDBXML(sMirror + "/api/" + TVDBApiKey + "/series/" + Uri.EscapeDataString(sSeriesID) + "/banners.xml", Timeout);
                    if (dsBanners.Tables.Contains("Banner")) { ds.Tables.Add(dsBanners.Tables["Banner"].Copy()); }
                    if (dsFirst == null) { dsFirst = ds; }
                    if (SeasonNo == 0 || (ds.Tables.Contains("Episode") && ds.Tables["Episode"].Select("SeasonNumber='" + SeasonNo + "'").Length > 0))
                    {
                        return ds;
                    }
                }
                return dsFirst ?? new DataSet();
            }
            catch (WebException ex)
            {
                if (!BatchMode && !IsNotFound(ex))
                {
                    MessageBox.Show(ex.Message, strings.QueryingTheTVDB, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return new DataSet();
            }
            catch (XmlException)
            {
                return new DataSet();
            }
        }

        /// <summary>
        /// Queues the SQL that links the people (People "|a|b|") as PersonType ("CAST" or "DIRECTOR",
        /// at most MaxCast cast members, 0 for all) and the genres (Genres "|a|b|") to the show;
        /// people and genres new to the database are added to it now. ReplaceExisting first queues
        /// the removal of the show's present people and genres.
        /// </summary>
        public static ArrayList AddTVCastGenre(ArrayList SQL, string ShowsID, string People, string PersonType, string Genres, bool ReplaceExisting, int MaxCast, string DBPath)
        {
            if (ReplaceExisting)
            {
                SQL.Add(NMJCommon.SQL("DELETE FROM SHOWS_PERSONS WHERE SHOWS_ID=@p0", ShowsID));
                SQL.Add(NMJCommon.SQL("DELETE FROM SHOWS_GENRES WHERE SHOWS_ID=@p0", ShowsID));
            }
            int iCount = 0;
            foreach (string sName in People.Split('|'))
            {
                if (sName.Trim() == "") { continue; }
                if (PersonType == "CAST" && MaxCast > 0 && iCount >= MaxCast) { break; }
                SQL.Add(NMJCommon.SQL("INSERT INTO SHOWS_PERSONS (PERSONS_ID, SHOWS_ID, PERSON_TYPE) VALUES (@p0, @p1, @p2)", GetCastID(sName, DBPath), ShowsID, PersonType));
                iCount++;
            }
            foreach (string sGenre in Genres.Split('|'))
            {
                if (sGenre.Trim() == "") { continue; }
                SQL.Add(NMJCommon.SQL("INSERT INTO SHOWS_GENRES (GENRES_ID, SHOWS_ID) VALUES (@p0, @p1)", GetGenreID("video", sGenre, DBPath), ShowsID));
            }
            return SQL;
        }

        /// <summary>The synopsis of a series or season row, as the edit box shows it.</summary>
        public static string GetSeriesSynopsis(string ShowID, string DBPath)
        {
            object oSummary = GetDBObject("SELECT SUMMARY FROM SYNOPSISES WHERE ID=@p0", DBPath, ShowID);
            return oSummary == null || oSummary == DBNull.Value ? "" : MakeUnsafe(oSummary.ToString());
        }

        #endregion

        #region IMDB title pages

        // The structured data block of a title page (rating, running time), or null when the page
        // does not exist. Other failures are shown unless ScheduleRun.
        private static JObject IMDBTitleData(string TTID, bool ScheduleRun)
        {
            try
            {
                string sPage = Encoding.UTF8.GetString(WebGet("http://www.imdb.com/title/" + TTID + "/", 0));
                Match mData = Regex.Match(sPage, "<script type=\"application/ld\\+json\">(.*?)</script>", RegexOptions.Singleline);
                return mData.Success ? JsonConvert.DeserializeObject<JObject>(mData.Groups[1].Value, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }) : null;
            }
            catch (Exception ex)
            {
                if (!ScheduleRun && !(ex is WebException && IsNotFound((WebException)ex)))
                {
                    MessageBox.Show(ex.Message, strings.IMDBRatingsError, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                return null;
            }
        }

        /// <summary>
        /// The IMDB rating of a title ("7.9"; rounded to a whole number with RoundUp), or "" when the
        /// title or its rating can't be found.
        /// </summary>
        public static string GetIMDBRating(string TTID, bool RoundUp, bool ScheduleRun)
        {
            JObject joData = IMDBTitleData(TTID, ScheduleRun);
            if (joData == null || joData["aggregateRating"] == null || joData["aggregateRating"]["ratingValue"] == null)
            {
                return "";
            }
            double dRating = (double)joData["aggregateRating"]["ratingValue"];
            if (RoundUp)
            {
                return Math.Round(dRating, MidpointRounding.AwayFromZero).ToString(CultureInfo.InvariantCulture);
            }
            return dRating.ToString("0.0", CultureInfo.InvariantCulture);
        }

        /// <summary>The running time of a title in whole minutes ("97"), or "" when not found.</summary>
        public static string GetIMDBRuntime(string TTID, bool ScheduleRun)
        {
            JObject joData = IMDBTitleData(TTID, ScheduleRun);
            if (joData == null || joData["duration"] == null)
            {
                return "";
            }
            return ((int)XmlConvert.ToTimeSpan(joData["duration"].ToString()).TotalMinutes).ToString();
        }

        #endregion
    }
}
