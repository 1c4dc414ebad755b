// Web stand-in: the online sites the program looks things up on can't be reached here, so this small
// server answers in their place. It listens on 127.0.0.1 and is used as an HTTP proxy
// (http_proxy=http://127.0.0.1:PORT): the request line carries the absolute URL, and the host in it
// picks the site. It answers as
//   api.themoviedb.org  the movie site's JSON API v3 (search, find by IMDB id, details in the language
//                       asked for, releases, credits, keywords, images, configuration)
//   image.tmdb.org      the movie site's images (/t/p/SIZE/FILE)
//   thetvdb.com         the TV site's XML API (GetSeries.php, GetSeriesByRemoteID.php, mirrors.xml,
//                       series/ID/all/LANG.xml, banners.xml, actors.xml) and its /banners/ images
//   www.imdb.com        title pages (/title/ttNNNNNNN/) and the top-rated chart (/chart/top)
//   downloads.example   /files/nmjt2latest.txt and the zips it names
// Every answer is computed from catalogue.json (a few movies, one series) and the PNGs in images/.
// Unknown ids get the error answers the real sites give (for the movie site a 404 with its JSON status).
// Start: dotnet run --project stubs/web -- --port 8099
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;
using System.Xml.Linq;

internal static class Program
{
    static JsonObject Cat;
    static string BaseDir;
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    static int Main(string[] args)
    {
        int port = 8099;
        for (int i = 0; i < args.Length - 1; i++)
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
        BaseDir = AppContext.BaseDirectory;
        if (!File.Exists(Path.Combine(BaseDir, "catalogue.json"))) BaseDir = Directory.GetCurrentDirectory();
        Cat = JsonNode.Parse(File.ReadAllText(Path.Combine(BaseDir, "catalogue.json"))).AsObject();
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("web stand-in listening on 127.0.0.1:" + port);
        while (true)
        {
            TcpClient client = listener.AcceptTcpClient();
            new Thread(() => Serve(client)) { IsBackground = true }.Start();
        }
    }

    // ---------------------------------------------------------------- HTTP
    class Reply
    {
        public int Status = 200;
        public string Type = "text/html; charset=utf-8";
        public byte[] Body = new byte[0];
        public static Reply Text(int status, string type, string body) => new Reply { Status = status, Type = type, Body = Encoding.UTF8.GetBytes(body) };
    }

    static void Serve(TcpClient client)
    {
        using (client)
        using (NetworkStream ns = client.GetStream())
        {
            try
            {
                string requestLine = ReadLine(ns);
                if (string.IsNullOrEmpty(requestLine)) return;
                var headers = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                string line;
                while (!string.IsNullOrEmpty(line = ReadLine(ns)))
                {
                    int c = line.IndexOf(':');
                    if (c > 0) headers[line.Substring(0, c).Trim()] = line.Substring(c + 1).Trim();
                }
                string[] parts = requestLine.Split(' ');
                Reply reply;
                Uri url = null;
                // Requests tunnelled with CONNECT get a 501 here, so only plain http URLs are
                // answered; a real HTTP proxy would open the tunnel and pass the HTTPS traffic
                // through.
                if (parts.Length < 2) reply = Reply.Text(400, "text/plain", "Bad request");
                else if (parts[0] == "CONNECT") reply = Reply.Text(501, "text/plain", "HTTPS (CONNECT) is not served by the web stand-in");
                else
                {
                    string target = parts[1];
                    if (!target.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
                        target = "http://" + (headers.TryGetValue("Host", out string h) ? h : "localhost") + target;
                    url = new Uri(target);
                    try { reply = Answer(url); }
                    catch (Exception ex) { reply = Reply.Text(500, "text/plain", ex.Message); }
                }
                Console.WriteLine(reply.Status + " " + (url != null ? url.ToString() : requestLine));
                // Mono's client reads "Proxy-Connection", not "Connection", of a proxy's answer: without it
                // it pools the connection that this closes, and its next request fails (ReceiveFailure).
                string head = "HTTP/1.1 " + reply.Status + " " + Reason(reply.Status) + "\r\n" +
                              "Content-Type: " + reply.Type + "\r\nContent-Length: " + reply.Body.Length + "\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n";
                byte[] hb = Encoding.ASCII.GetBytes(head);
                ns.Write(hb, 0, hb.Length);
                if (parts.Length < 1 || parts[0] != "HEAD") ns.Write(reply.Body, 0, reply.Body.Length);
                ns.Flush();
            }
            catch (IOException) { }
        }
    }

    static string ReadLine(Stream s)
    {
        var sb = new StringBuilder();
        int b;
        while ((b = s.ReadByte()) != -1 && b != '\n')
            if (b != '\r') sb.Append((char)b);
        return b == -1 && sb.Length == 0 ? null : sb.ToString();
    }

    static string Reason(int status) => status switch
    {
        200 => "OK", 400 => "Bad Request", 401 => "Unauthorized", 404 => "Not Found", 501 => "Not Implemented", _ => "Error"
    };

    static Dictionary<string, string> Query(Uri url)
    {
        var q = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        foreach (string pair in url.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            int e = pair.IndexOf('=');
            string k = Uri.UnescapeDataString((e < 0 ? pair : pair.Substring(0, e)).Replace('+', ' '));
            q[k] = e < 0 ? "" : Uri.UnescapeDataString(pair.Substring(e + 1).Replace('+', ' '));
        }
        return q;
    }

    static Reply Answer(Uri url)
    {
        string host = url.Host.ToLowerInvariant();
        string[] seg = url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries).Select(Uri.UnescapeDataString).ToArray();
        var q = Query(url);
        switch (host)
        {
            case "api.themoviedb.org": return Tmdb(seg, q);
            case "image.tmdb.org":
                // /t/p/SIZE/FILE
                return seg.Length == 4 && seg[0] == "t" && seg[1] == "p" ? Image(seg[3]) : NotFoundHtml();
            case "thetvdb.com":
            case "www.thetvdb.com": return Tvdb(seg, q);
            case "www.imdb.com":
            case "imdb.com": return Imdb(seg);
            case "downloads.example": return Downloads(seg);
        }
        // Any host other than the sites above gets a 502 here, where a real proxy would forward
        // the request to that host.
        return Reply.Text(502, "text/plain", "The web stand-in does not answer for " + host);
    }

    static Reply NotFoundHtml() => Reply.Text(404, "text/html; charset=utf-8", "<html><head><title>404 Not Found</title></head><body><h1>Not Found</h1></body></html>");

    static Reply Image(string key)
    {
        JsonObject images = Cat["images"].AsObject();
        string file = images.ContainsKey(key) ? (string)images[key] : null;
        if (file == null || !File.Exists(Path.Combine(BaseDir, "images", file))) return NotFoundHtml();
        return new Reply { Type = "image/png", Body = File.ReadAllBytes(Path.Combine(BaseDir, "images", file)) };
    }

    static IEnumerable<JsonObject> Movies => Cat["movies"].AsArray().Select(n => n.AsObject());
    static IEnumerable<JsonObject> Series => Cat["series"].AsArray().Select(n => n.AsObject());

    // Text in the language asked for ("de-DE" or "de"); a missing translation gives null.
    static JsonObject Tr(JsonObject item, string language)
    {
        string lang = string.IsNullOrEmpty(language) ? "en" : language.Split('-')[0].ToLowerInvariant();
        JsonObject t = item["translations"].AsObject();
        return t.ContainsKey(lang) ? t[lang].AsObject() : null;
    }

    static JsonObject En(JsonObject item) => item["translations"]["en"].AsObject();

    // ---------------------------------------------------------------- the movie site (JSON)
    static Reply Json(int status, JsonNode body) => Reply.Text(status, "application/json;charset=utf-8", body.ToJsonString());

    static Reply TmdbError(int status, int code, string message) =>
        Json(status, new JsonObject { ["status_code"] = code, ["status_message"] = message, ["success"] = false });

    static Reply TmdbNotFound() => TmdbError(404, 34, "The resource you requested could not be found.");

    static Reply Tmdb(string[] seg, Dictionary<string, string> q)
    {
        if (seg.Length < 2 || seg[0] != "3") return TmdbNotFound();
        // Any non-blank api_key is accepted here; the real movie site checks the key and answers
        // 401 with status_code 7 for one it does not know.
        if (!q.TryGetValue("api_key", out string key) || key.Trim() == "")
            return TmdbError(401, 7, "Invalid API key: You must be granted a valid key.");
        q.TryGetValue("language", out string language);
        // Only the image base URLs and the backdrop and poster sizes are returned here, whereas
        // the real configuration also lists logo, profile and still sizes and a change_keys array.
        if (seg[1] == "configuration" && seg.Length == 2)
            return Json(200, new JsonObject
            {
                ["images"] = new JsonObject
                {
                    ["base_url"] = "http://image.tmdb.org/t/p/",
                    ["secure_base_url"] = "https://image.tmdb.org/t/p/",
                    ["backdrop_sizes"] = new JsonArray("w300", "w780", "w1280", "original"),
                    ["poster_sizes"] = new JsonArray("w92", "w154", "w185", "w342", "w500", "w780", "original")
                }
            });
        // Search here is a plain substring test on titles lowercased and stripped of everything
        // but letters and digits, across every translation, with an optional year prefix on
        // release_date; the answer is always one unranked page, unlike the real site, which ranks
        // and pages its results.
        if (seg[1] == "search" && seg.Length == 3 && seg[2] == "movie")
        {
            q.TryGetValue("query", out string query);
            if (string.IsNullOrWhiteSpace(query))
                return Json(422, new JsonObject { ["errors"] = new JsonArray("query must be provided") });
            q.TryGetValue("year", out string year);
            string needle = Norm(query);
            var found = Movies.Where(m => m["translations"].AsObject().Any(t => Norm((string)t.Value["title"]).Contains(needle))
                                          && (string.IsNullOrEmpty(year) || ((string)m["release_date"]).StartsWith(year)))
                              .Select(m => (JsonNode)MovieSummary(m, language)).ToArray();
            return Json(200, new JsonObject
            {
                ["page"] = 1, ["results"] = new JsonArray(found), ["total_pages"] = found.Length > 0 ? 1 : 0, ["total_results"] = found.Length
            });
        }
        if (seg[1] == "find" && seg.Length == 3)
        {
            q.TryGetValue("external_source", out string source);
            if (source != "imdb_id") return TmdbError(400, 22, "Invalid parameters: Your request parameters are incorrect.");
            var movies = Movies.Where(m => (string)m["imdb_id"] == seg[2]).Select(m => (JsonNode)MovieSummary(m, language)).ToArray();
            var tv = Series.Where(s => (string)s["imdb_id"] == seg[2]).Select(s => (JsonNode)new JsonObject
            {
                ["id"] = (int)s["id"], ["name"] = (string)(Tr(s, language) ?? En(s))["name"], ["first_air_date"] = (string)s["first_aired"]
            }).ToArray();
            return Json(200, new JsonObject
            {
                ["movie_results"] = new JsonArray(movies), ["person_results"] = new JsonArray(), ["tv_results"] = new JsonArray(tv),
                ["tv_episode_results"] = new JsonArray(), ["tv_season_results"] = new JsonArray()
            });
        }
        if (seg[1] == "movie" && seg.Length >= 3)
        {
            // The movie id may also be an IMDB id, as on the real site.
            JsonObject m = Movies.FirstOrDefault(x => x["id"].ToString() == seg[2] || (string)x["imdb_id"] == seg[2]);
            if (m == null) return TmdbNotFound();
            int id = (int)m["id"];
            if (seg.Length == 3) return Json(200, MovieDetails(m, language));
            switch (seg[3])
            {
                case "releases":
                    return Json(200, new JsonObject
                    {
                        ["id"] = id,
                        ["countries"] = new JsonArray(m["releases"].AsArray().Select(r => (JsonNode)new JsonObject
                        {
                            ["certification"] = (string)r["certification"], ["iso_3166_1"] = (string)r["iso_3166_1"],
                            ["primary"] = (string)r["iso_3166_1"] == "US", ["release_date"] = (string)r["release_date"]
                        }).ToArray())
                    });
                case "credits":
                case "casts":
                    int order = 0;
                    return Json(200, new JsonObject
                    {
                        ["id"] = id,
                        ["cast"] = new JsonArray(m["cast"].AsArray().Select(c => (JsonNode)new JsonObject
                        {
                            // cast_id is just the position plus one, credit_id is built from the
                            // movie and person ids, and profile_path is always null here, where
                            // the real site gives its own ids and each person's picture path.
                            ["cast_id"] = order + 1, ["character"] = (string)c["character"], ["credit_id"] = id + "c" + c["id"], ["id"] = (int)c["id"],
                            ["name"] = (string)c["name"], ["order"] = order++, ["profile_path"] = null
                        }).ToArray()),
                        ["crew"] = new JsonArray(m["crew"].AsArray().Select(c => (JsonNode)new JsonObject
                        {
                            ["credit_id"] = id + "w" + c["id"], ["department"] = (string)c["department"], ["id"] = (int)c["id"],
                            ["job"] = (string)c["job"], ["name"] = (string)c["name"], ["profile_path"] = null
                        }).ToArray())
                    });
                case "keywords":
                    return Json(200, new JsonObject { ["id"] = id, ["keywords"] = m["keywords"].DeepClone() });
                case "images":
                    return Json(200, new JsonObject
                    {
                        ["id"] = id,
                        ["backdrops"] = new JsonArray(ImageEntry((string)m["backdrop"], 1280, 720)),
                        ["posters"] = new JsonArray(ImageEntry((string)m["poster"], 680, 1000))
                    });
            }
        }
        return TmdbNotFound();
    }

    /// <summary>
    /// Every image gets the fixed language en, vote_average 5.3 and vote_count 3 here, and each
    /// movie lists only one backdrop and one poster; the real site lists all images with their own
    /// values.
    /// </summary>
    static JsonObject ImageEntry(string file, int w, int h) => new JsonObject
    {
        ["aspect_ratio"] = Math.Round((double)w / h, 3), ["file_path"] = "/" + file, ["height"] = h, ["iso_639_1"] = "en",
        ["vote_average"] = 5.3, ["vote_count"] = 3, ["width"] = w
    };

    static string Norm(string s) => new string((s ?? "").ToLowerInvariant().Where(char.IsLetterOrDigit).ToArray());

    static JsonObject MovieSummary(JsonObject m, string language)
    {
        JsonObject t = Tr(m, language);
        return new JsonObject
        {
            ["adult"] = false, ["backdrop_path"] = "/" + (string)m["backdrop"], ["genre_ids"] = m["genre_ids"].DeepClone(), ["id"] = (int)m["id"],
            ["original_language"] = (string)m["original_language"], ["original_title"] = (string)En(m)["title"],
            ["overview"] = t != null ? (string)t["overview"] : "", ["popularity"] = (double)m["vote_count"] / 100.0,
            ["poster_path"] = "/" + (string)m["poster"], ["release_date"] = (string)m["release_date"],
            ["title"] = (string)(t ?? En(m))["title"], ["video"] = false,
            ["vote_average"] = (double)m["vote_average"], ["vote_count"] = (int)m["vote_count"]
        };
    }

    // Details in the language asked for: without a translation the title is the original one and the
    // overview is empty, as on the real site.
    static JsonObject MovieDetails(JsonObject m, string language)
    {
        JsonObject t = Tr(m, language);
        JsonArray genreNames = (t ?? En(m))["genres"].AsArray();
        JsonArray ids = m["genre_ids"].AsArray();
        // Budget, revenue, homepage, tagline, collection and production companies are fixed at
        // zero, empty or null, status is always Released, and the one spoken language is named
        // English whatever its code; the real site fills these from the movie's record.
        return new JsonObject
        {
            ["adult"] = false, ["backdrop_path"] = "/" + (string)m["backdrop"], ["belongs_to_collection"] = null, ["budget"] = 0,
            ["genres"] = new JsonArray(ids.Select((g, i) => (JsonNode)new JsonObject { ["id"] = (int)g, ["name"] = (string)genreNames[i] }).ToArray()),
            ["homepage"] = "", ["id"] = (int)m["id"], ["imdb_id"] = (string)m["imdb_id"],
            ["original_language"] = (string)m["original_language"], ["original_title"] = (string)En(m)["title"],
            ["overview"] = t != null ? (string)t["overview"] : "", ["popularity"] = (double)m["vote_count"] / 100.0,
            ["poster_path"] = "/" + (string)m["poster"], ["production_companies"] = new JsonArray(),
            ["release_date"] = (string)m["release_date"], ["revenue"] = 0, ["runtime"] = (int)m["runtime"],
            ["spoken_languages"] = new JsonArray(new JsonObject { ["iso_639_1"] = (string)m["original_language"], ["name"] = "English" }),
            ["status"] = "Released", ["tagline"] = "", ["title"] = (string)(t ?? En(m))["title"], ["video"] = false,
            ["vote_average"] = (double)m["vote_average"], ["vote_count"] = (int)m["vote_count"]
        };
    }

    // ---------------------------------------------------------------- the TV site (XML)
    static Reply Xml(XElement root) =>
        Reply.Text(200, "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n" + root.ToString());

    static string Pipe(IEnumerable<string> items)
    {
        var list = items.ToList();
        return list.Count == 0 ? "" : "|" + string.Join("|", list) + "|";
    }

    static string Num(JsonNode n) => n == null ? "" : ((double)n).ToString("0.0", Inv);

    static Reply Tvdb(string[] seg, Dictionary<string, string> q)
    {
        q.TryGetValue("language", out string language);
        if (seg.Length >= 2 && seg[0] == "banners")
        {
            // /banners/PATH and the thumbnails under /banners/_cache/PATH
            int skip = seg[1] == "_cache" ? 2 : 1;
            return Image(string.Join("/", seg.Skip(skip)));
        }
        if (seg.Length == 2 && seg[0] == "api" && seg[1] == "GetSeries.php")
        {
            q.TryGetValue("seriesname", out string name);
            string needle = Norm(name);
            var hits = needle == "" ? new List<JsonObject>() :
                Series.Where(s => s["translations"].AsObject().Any(t => Norm((string)t.Value["name"]).Contains(needle))).ToList();
            return Xml(new XElement("Data", hits.Select(s => SearchEntry(s, language))));
        }
        if (seg.Length == 2 && seg[0] == "api" && seg[1] == "GetSeriesByRemoteID.php")
        {
            q.TryGetValue("imdbid", out string imdb);
            q.TryGetValue("zap2it", out string zap);
            var hits = Series.Where(s => (!string.IsNullOrEmpty(imdb) && (string)s["imdb_id"] == imdb) ||
                                         (!string.IsNullOrEmpty(zap) && (string)s["zap2it_id"] == zap));
            return Xml(new XElement("Data", hits.Select(s => SearchEntry(s, language))));
        }
        if (seg.Length == 3 && seg[0] == "api" && seg[2] == "mirrors.xml")
            return Xml(new XElement("Mirrors", new XElement("Mirror",
                new XElement("id", 1), new XElement("mirrorpath", "http://thetvdb.com"), new XElement("typemask", 7))));
        if (seg.Length >= 5 && seg[0] == "api" && seg[2] == "series")
        {
            JsonObject s = Series.FirstOrDefault(x => x["id"].ToString() == seg[3]);
            if (s == null) return NotFoundHtml();
            if (seg.Length == 6 && seg[4] == "all" && seg[5].EndsWith(".xml"))
                return Xml(new XElement("Data", SeriesRecord(s, seg[5].Replace(".xml", "")),
                    s["episodes"].AsArray().Select(e => EpisodeRecord(s, e.AsObject(), seg[5].Replace(".xml", "")))));
            if (seg.Length == 5 && seg[4].EndsWith(".xml") && seg[4] != "banners.xml" && seg[4] != "actors.xml")
                return Xml(new XElement("Data", SeriesRecord(s, seg[4].Replace(".xml", ""))));
            // Every banner gets the fixed Rating 7.5000 and RatingCount 4 here, where the real TV
            // site gives each banner's own rating.
            if (seg.Length == 5 && seg[4] == "banners.xml")
                return Xml(new XElement("Banners", s["banners"].AsArray().Select(b => new XElement("Banner",
                    new XElement("id", (int)b["id"]), new XElement("BannerPath", (string)b["path"]),
                    new XElement("BannerType", (string)b["type"]), new XElement("BannerType2", (string)b["type2"]),
                    new XElement("Language", (string)b["language"]),
                    b["season"] != null ? new XElement("Season", (int)b["season"]) : null,
                    new XElement("Rating", "7.5000"), new XElement("RatingCount", 4)))));
            if (seg.Length == 5 && seg[4] == "actors.xml")
            {
                int order = 0;
                return Xml(new XElement("Actors", s["actors"].AsArray().Select(a => new XElement("Actor",
                    new XElement("id", (int)a["id"]), new XElement("Image", (string)a["image"]), new XElement("Name", (string)a["name"]),
                    new XElement("Role", (string)a["role"]), new XElement("SortOrder", order++)))));
            }
        }
        return NotFoundHtml();
    }

    static XElement SearchEntry(JsonObject s, string language)
    {
        string lang = string.IsNullOrEmpty(language) || language == "all" ? "en" : language;
        JsonObject t = Tr(s, lang) ?? En(s);
        return new XElement("Series",
            new XElement("seriesid", (int)s["id"]), new XElement("language", Tr(s, lang) != null ? lang : "en"),
            new XElement("SeriesName", (string)t["name"]), new XElement("banner", (string)s["banner"]),
            new XElement("Overview", (string)t["overview"]), new XElement("FirstAired", (string)s["first_aired"]),
            new XElement("Network", (string)s["network"]), new XElement("IMDB_ID", (string)s["imdb_id"]),
            new XElement("zap2it_id", (string)s["zap2it_id"]), new XElement("id", (int)s["id"]));
    }

    // The full series record; texts missing in the language asked for come in English.
    static XElement SeriesRecord(JsonObject s, string language)
    {
        JsonObject t = Tr(s, language) ?? En(s);
        // Airs_DayOfWeek and Airs_Time are fixed at Monday, 9:00 PM for any series here, while the
        // real record gives the series' own airing slot.
        return new XElement("Series",
            new XElement("id", (int)s["id"]),
            new XElement("Actors", Pipe(s["actors"].AsArray().Select(a => (string)a["name"]))),
            new XElement("Airs_DayOfWeek", "Monday"), new XElement("Airs_Time", "9:00 PM"),
            new XElement("ContentRating", (string)s["content_rating"]), new XElement("FirstAired", (string)s["first_aired"]),
            new XElement("Genre", Pipe(s["genres"].AsArray().Select(g => (string)g))),
            new XElement("IMDB_ID", (string)s["imdb_id"]), new XElement("Language", Tr(s, language) != null ? language : "en"),
            new XElement("Network", (string)s["network"]), new XElement("Overview", (string)t["overview"]),
            new XElement("Rating", Num(s["rating"])), new XElement("RatingCount", (int)s["rating_count"]),
            new XElement("Runtime", (int)s["runtime"]), new XElement("SeriesName", (string)t["name"]),
            new XElement("Status", (string)s["status"]), new XElement("banner", (string)s["banner"]),
            new XElement("fanart", (string)s["fanart"]), new XElement("poster", (string)s["poster"]),
            new XElement("zap2it_id", (string)s["zap2it_id"]));
    }

    static XElement EpisodeRecord(JsonObject s, JsonObject e, string language)
    {
        JsonObject t = Tr(e, language) ?? En(e);
        return new XElement("Episode",
            new XElement("id", (int)e["id"]),
            new XElement("DVD_episodenumber", ((int)e["dvd_number"]).ToString("0.0", Inv)),
            new XElement("DVD_season", (int)e["dvd_season"]),
            new XElement("Director", Pipe(new[] { (string)e["director"] })),
            new XElement("EpisodeName", (string)t["name"]), new XElement("EpisodeNumber", (int)e["number"]),
            new XElement("FirstAired", (string)e["first_aired"]),
            new XElement("GuestStars", Pipe(e["guest_stars"].AsArray().Select(g => (string)g))),
            new XElement("IMDB_ID", (string)e["imdb_id"]), new XElement("Language", Tr(e, language) != null ? language : "en"),
            new XElement("Overview", (string)t["overview"]), new XElement("Rating", Num(e["rating"])),
            new XElement("SeasonNumber", (int)e["season"]), new XElement("Writer", Pipe(new[] { (string)e["writer"] })),
            new XElement("filename", (string)e["image"]), new XElement("seasonid", (int)s["id"] * 10 + (int)e["season"]),
            new XElement("seriesid", (int)s["id"]));
    }

    // ---------------------------------------------------------------- IMDB pages
    static Reply Imdb(string[] seg)
    {
        if (seg.Length == 2 && seg[0] == "chart" && seg[1] == "top") return Reply.Text(200, "text/html; charset=utf-8", TopChart());
        if (seg.Length >= 2 && seg[0] == "title")
        {
            JsonObject m = Movies.FirstOrDefault(x => (string)x["imdb_id"] == seg[1]);
            JsonObject s = Series.FirstOrDefault(x => (string)x["imdb_id"] == seg[1]);
            if (m != null) return Reply.Text(200, "text/html; charset=utf-8", TitlePage(seg[1], "Movie", (string)En(m)["title"],
                (string)m["release_date"], (double)m["imdb_rating"], (int)m["imdb_votes"], (int)m["runtime"]));
            if (s != null) return Reply.Text(200, "text/html; charset=utf-8", TitlePage(seg[1], "TVSeries", (string)En(s)["name"],
                (string)s["first_aired"], (double)s["imdb_rating"], (int)s["imdb_votes"], (int)s["runtime"]));
        }
        return NotFoundHtml();
    }

    static string Html(string s) => WebUtility.HtmlEncode(s);

    // A title page with the structured data block that carries the rating and the running time.
    static string TitlePage(string ttid, string type, string name, string date, double rating, int votes, int minutes)
    {
        var ld = new JsonObject
        {
            ["@context"] = "https://schema.org", ["@type"] = type, ["url"] = "/title/" + ttid + "/", ["name"] = name,
            ["aggregateRating"] = new JsonObject
            {
                ["@type"] = "AggregateRating", ["ratingCount"] = votes, ["bestRating"] = 10, ["worstRating"] = 1, ["ratingValue"] = rating
            },
            ["datePublished"] = date,
            ["duration"] = "PT" + (minutes / 60 > 0 ? (minutes / 60) + "H" : "") + (minutes % 60 > 0 ? (minutes % 60) + "M" : "")
        };
        return "<!DOCTYPE html>\n<html lang=\"en-US\">\n<head>\n<meta charset=\"utf-8\">\n<title>" + Html(name) + " (" + date.Substring(0, 4) +
               ") - IMDb</title>\n<script type=\"application/ld+json\">" + ld.ToJsonString() + "</script>\n</head>\n<body>\n<h1>" + Html(name) +
               "</h1>\n<div data-testid=\"hero-rating-bar__aggregate-rating__score\"><span>" + rating.ToString("0.0", Inv) +
               "</span><span>/10</span></div>\n<li data-testid=\"title-techspec_runtime\">" + (minutes / 60) + "h " + (minutes % 60) + "m</li>\n</body>\n</html>\n";
    }

    // The top-rated chart, ordered by rating, one film per table row as the chart page lays it out.
    static string TopChart()
    {
        // The chart lists only the catalogue's movies, however few, not the 250 titles its own
        // page title names, and each row carries just rank, rating, poster, directors, title and
        // year.
        var sb = new StringBuilder("<!DOCTYPE html>\n<html>\n<head><title>IMDb Top 250 - IMDb</title></head>\n<body>\n<table class=\"chart full-width\">\n<tbody class=\"lister-list\">\n");
        int rank = 0;
        foreach (JsonObject m in Movies.OrderByDescending(x => (double)x["imdb_rating"]).ThenByDescending(x => (int)x["imdb_votes"]))
        {
            rank++;
            string tt = (string)m["imdb_id"];
            double r = (double)m["imdb_rating"];
            sb.Append("<tr>\n<td class=\"posterColumn\">\n")
              .Append("<span name=\"rk\" data-value=\"").Append(rank).Append("\"></span>\n")
              .Append("<span name=\"ir\" data-value=\"").Append(r.ToString("0.0", Inv)).Append("\"></span>\n")
              .Append("<img src=\"http://image.tmdb.org/t/p/w92/").Append((string)m["poster"]).Append("\" width=\"45\" height=\"67\" alt=\"\"/>\n</td>\n")
              .Append("<td class=\"titleColumn\">\n      ").Append(rank).Append(".\n")
              .Append("      <a href=\"/title/").Append(tt).Append("/\" title=\"").Append(Html(string.Join(", ", m["crew"].AsArray().Where(c => (string)c["job"] == "Director").Select(c => (string)c["name"] + " (dir.)"))))
              .Append("\" >").Append(Html((string)En(m)["title"])).Append("</a>\n")
              .Append("<span class=\"secondaryInfo\">(").Append(((string)m["release_date"]).Substring(0, 4)).Append(")</span>\n</td>\n")
              .Append("<td class=\"ratingColumn imdbRating\">\n<strong>").Append(r.ToString("0.0", Inv)).Append("</strong>\n</td>\n</tr>\n");
        }
        return sb.Append("</tbody>\n</table>\n</body>\n</html>\n").ToString();
    }

    // ---------------------------------------------------------------- downloads
    static Reply Downloads(string[] seg)
    {
        JsonObject d = Cat["downloads"].AsObject();
        if (seg.Length == 2 && seg[0] == "files")
        {
            if (seg[1] == "nmjt2latest.txt")
                return Reply.Text(200, "text/plain", (string)d["latest_version"] + "\r\n" + (string)d["latest_zip"] + "\r\n");
            JsonObject zips = d["zips"].AsObject();
            if (zips.ContainsKey(seg[1]))
            {
                var ms = new MemoryStream();
                using (var zip = new ZipArchive(ms, ZipArchiveMode.Create, true))
                    foreach (var entry in zips[seg[1]].AsObject())
                        using (var w = new StreamWriter(zip.CreateEntry(entry.Key).Open()))
                            w.Write((string)entry.Value);
                return new Reply { Type = "application/zip", Body = ms.ToArray() };
            }
        }
        return NotFoundHtml();
    }
}
