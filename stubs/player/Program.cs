// Stand-in for the network media player's remote-control interface (HTTP on port 8008), which is a
// device and can't be had here. It listens on 127.0.0.1 and on the addresses of this machine's name
// (which the program finds players by) and keeps one player's state: its shares and the jukebox
// database (nmj_database/media.db) on each, the file playing with the play queue, speed, position,
// mute, the audio tracks and the subtitle tracks. Each command is answered from that state in the
// player's XML form (<theDavidBox> ... <returnValue>).
//
//   dotnet run --project stubs/player -- --share NAME=FOLDER [--share ...] [--port 8008] [--audio English,French]
//
// A share's player path is /opt/sybhttpd/localhost.drives/NETWORK_SHARE/NAME/. PlayFile takes a
// database path and "s<show id>" or "v<video id>", and looks the file up in that media.db
// (read with the system's libsqlite3).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;

internal static class Program
{
    private const string ShareRoot = "/opt/sybhttpd/localhost.drives/NETWORK_SHARE/";

    private static readonly Dictionary<string, string> Shares = new Dictionary<string, string>();
    private static List<string> AudioTracks = new List<string> { "English" };

    // Playback state.
    private static List<string> Queue = new List<string>();
    private static int QueueIndex = -1;
    private static string PlayingDatabase = "";
    private static List<string> Subtitles = new List<string>();
    private static int CurrentAudio = 1;
    private static int CurrentSubtitle = 0;
    private static string[] SubtitleSettings = { "0", "0", "0", "0", "0" }; // color, size, position, encoding, offset
    private static int Speed = 1;
    private static bool Paused = false;
    private static double PositionAt = 0;
    private static Stopwatch Clock = new Stopwatch();
    private static long TotalTime = 0;
    private static bool Muted = false;
    private static bool Standby = false;

    private static int Main(string[] args)
    {
        int port = 8008;
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            else if (args[i] == "--audio") AudioTracks = args[i + 1].Split(',').ToList();
            else if (args[i] == "--share")
            {
                string[] parts = args[i + 1].Split('=', 2);
                Shares[parts[0]] = parts[1];
            }
            else { Console.Error.WriteLine("unknown option " + args[i]); return 2; }
        }
        // A plain HTTP server on the loopback address and on every address this machine's name
        // resolves to (the program finds players by machine name), answering whatever host name it used.
        List<TcpListener> listeners = Dns.GetHostAddresses(Dns.GetHostName()).Append(IPAddress.Loopback).Distinct()
            .Select(address => new TcpListener(address, port)).ToList();
        listeners.ForEach(l => l.Start());
        Console.WriteLine("player stand-in listening on " + string.Join(", ", listeners.Select(l => l.LocalEndpoint)));
        while (true)
        {
            List<Socket> ready = listeners.Select(l => l.Server).ToList();
            Socket.Select(ready, null, null, -1);
            using (TcpClient client = listeners.First(l => l.Server == ready[0]).AcceptTcpClient())
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] requestLine = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                if (requestLine.Length < 2) continue;
                Uri url = new Uri(new Uri("http://player/"), requestLine[1]);
                string reply;
                try { reply = Answer(url.AbsolutePath.Trim('/'), System.Web.HttpUtility.ParseQueryString(url.Query)); }
                catch (Exception ex) { reply = Reply(1, "<error>" + SecurityElement.Escape(ex.Message) + "</error>"); }
                byte[] body = Encoding.UTF8.GetBytes(reply);
                byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
                stream.Write(head, 0, head.Length);
                stream.Write(body, 0, body.Length);
            }
        }
    }

    private static string Reply(int returnValue, string response)
    {
        return "<?xml version=\"1.0\" encoding=\"UTF-8\"?><theDavidBox>" +
               (response == null ? "" : "<response>" + response + "</response>") +
               "<returnValue>" + returnValue + "</returnValue></theDavidBox>";
    }

    private static string X(string name, object value)
    {
        return "<" + name + ">" + SecurityElement.Escape(value.ToString()) + "</" + name + ">";
    }

    private static string Answer(string module, System.Collections.Specialized.NameValueCollection q)
    {
        UpdatePosition();
        string command = module + "/" + q["arg0"];
        switch (command)
        {
            case "file_operation/list_user_storage_file":
                return Reply(0, string.Concat(Shares.Keys.Select(name =>
                    "<file>" + X("name", name) + X("path", ShareRoot + name + "/") + X("isFolder", "true") + "</file>")));
            case "metadata_database/check_database":
                {
                    string share = ShareOf(q["arg1"] ?? "");
                    if (share == null || !File.Exists(Path.Combine(Shares[share], "nmj_database", "media.db")))
                        return Reply(1, null);
                    return Reply(0, X("database_path", ShareRoot + share + "/nmj_database/media.db"));
                }
            case "metadata_database/play_file":
                return PlayFile(q["arg1"] ?? "", q["arg2"] ?? "", q["arg3"] ?? "single");
            case "playback/get_current_vod_info":
                if (QueueIndex < 0) return Reply(1, null);
                return Reply(0, X("title", Path.GetFileName(Queue[QueueIndex].TrimEnd('/'))) + X("fullPath", Queue[QueueIndex]) +
                    X("currentStatus", Paused ? "pause" : Speed == 1 ? "play" : "fast forward") +
                    X("currentTime", (long)PositionAt) + X("totalTime", TotalTime) + X("mediatype", "video"));
            case "playback/list_audio":
                if (QueueIndex < 0) return Reply(1, null);
                return Reply(0, X("currentAudio", CurrentAudio) + string.Concat(AudioTracks.Select((t, i) =>
                    "<audio track=\"" + (i + 1) + "\">" + SecurityElement.Escape(t) + "</audio>")));
            case "playback/set_audio":
                {
                    int n;
                    if (QueueIndex < 0 || !int.TryParse(q["arg1"], out n) || n < 1 || n > AudioTracks.Count) return Reply(1, null);
                    CurrentAudio = n;
                    return Reply(0, null);
                }
            case "playback/list_subtitle":
                if (QueueIndex < 0) return Reply(1, null);
                return Reply(0, X("NumberOfTrack", Subtitles.Count) + "<subtitleList>" + X("currentTrack", CurrentSubtitle) +
                    X("currentColor", SubtitleSettings[0]) + X("currentSize", SubtitleSettings[1]) + X("currentPosition", SubtitleSettings[2]) +
                    X("currentEncoding", SubtitleSettings[3]) + X("currentOffset", SubtitleSettings[4]) +
                    string.Concat(Subtitles.Select((s, i) => "<subtitle>" + X("track", i + 1) + X("language", s) + "</subtitle>")) +
                    "</subtitleList>");
            case "playback/set_subtitle":
                {
                    int n;
                    if (QueueIndex < 0 || !int.TryParse(q["arg1"], out n) || n < 0 || n > Subtitles.Count) return Reply(1, null);
                    CurrentSubtitle = n;
                    for (int i = 0; i < 5; i++) if (q["arg" + (i + 2)] != null) SubtitleSettings[i] = q["arg" + (i + 2)];
                    return Reply(0, null);
                }
            case "playback/get_speed":
                if (QueueIndex < 0) return Reply(1, null);
                return Reply(0, X("speed", Paused ? 0 : Speed));
            case "playback/set_speed":
                {
                    int n;
                    if (QueueIndex < 0 || !int.TryParse((q["arg1"] ?? "").TrimEnd('x'), out n) || n == 0) return Reply(1, null);
                    Speed = n;
                    Paused = false;
                    return Reply(0, null);
                }
            case "playback/stop_vod":
                if (QueueIndex < 0) return Reply(1, null);
                Stop();
                return Reply(0, null);
            case "system/send_key":
                return SendKey(q["arg1"] ?? "", q["arg2"] ?? "");
            case "system/get_firmware_version":
                // The firmware version is a fixed string here, whereas a real player reports the
                // version it runs.
                return Reply(0, X("firmwareVersion", "stand-in-1.0"));
            default:
                return Reply(1, X("error", "unknown command " + command));
        }
    }

    /// <summary>The share whose player path starts the given player path.</summary>
    private static string ShareOf(string playerPath)
    {
        return Shares.Keys.FirstOrDefault(name => (playerPath + "/").StartsWith(ShareRoot + name + "/"));
    }

    private static string PlayFile(string database, string item, string mode)
    {
        string share = ShareOf(database);
        if (share == null || item.Length < 2) return Reply(1, null);
        string dbFile = Path.Combine(Shares[share], database.Substring((ShareRoot + share + "/").Length));
        if (!File.Exists(dbFile)) return Reply(1, null);
        string id = item.Substring(1);
        List<string[]> rows;
        using (Sqlite db = new Sqlite(dbFile))
        {
            if (item[0] == 's')
                rows = db.Query("SELECT VIDEOS.ID, VIDEOS.PATH FROM SHOWS_VIDEOS JOIN VIDEOS ON VIDEOS.ID = SHOWS_VIDEOS.VIDEOS_ID " +
                                "WHERE SHOWS_VIDEOS.SHOWS_ID = ?1 ORDER BY VIDEOS.ID", id);
            else if (mode == "all")
                // The episode and the ones after it in its season.
                rows = db.Query("SELECT V.ID, V.PATH FROM EPISODES E JOIN SHOWS_VIDEOS SV ON SV.SHOWS_ID = E.EPISODE_ID JOIN VIDEOS V ON V.ID = SV.VIDEOS_ID " +
                                "WHERE E.SEASON_ID = (SELECT E2.SEASON_ID FROM EPISODES E2 JOIN SHOWS_VIDEOS SV2 ON SV2.SHOWS_ID = E2.EPISODE_ID WHERE SV2.VIDEOS_ID = ?1) " +
                                "AND CAST(E.EPISODE AS INTEGER) >= (SELECT CAST(E3.EPISODE AS INTEGER) FROM EPISODES E3 JOIN SHOWS_VIDEOS SV3 ON SV3.SHOWS_ID = E3.EPISODE_ID WHERE SV3.VIDEOS_ID = ?1) " +
                                "ORDER BY CAST(E.EPISODE AS INTEGER)", id);
            else
                rows = db.Query("SELECT ID, PATH FROM VIDEOS WHERE ID = ?1", id);
            if (rows.Count == 0 && item[0] == 'v')
                rows = db.Query("SELECT ID, PATH FROM VIDEOS WHERE ID = ?1", id);
        }
        if (rows.Count == 0) return Reply(1, null);
        PlayingDatabase = dbFile;
        Queue = rows.Select(r => r[1]).ToList();
        StartItem(0, rows.Select(r => r[0]).ToList());
        return Reply(0, null);
    }

    private static List<string> QueueIDs = new List<string>();

    private static void StartItem(int index, List<string> ids)
    {
        if (ids != null) QueueIDs = ids;
        QueueIndex = index;
        Speed = 1;
        Paused = false;
        PositionAt = 0;
        Clock.Restart();
        CurrentAudio = 1;
        CurrentSubtitle = 0;
        using (Sqlite db = new Sqlite(PlayingDatabase))
        {
            List<string[]> runtime = db.Query("SELECT RUNTIME FROM VIDEO_PROPERTIES WHERE ID = ?1", QueueIDs[index]);
            TotalTime = runtime.Count > 0 && long.TryParse(runtime[0][0], out long t) ? t : 0;
            Subtitles = db.Query("SELECT LANGUAGE FROM VIDEO_SUBTITLES WHERE VIDEOS_ID = ?1 ORDER BY ID", QueueIDs[index]).Select(r => r[0] ?? "").ToList();
        }
    }

    private static void Stop()
    {
        QueueIndex = -1;
        Queue.Clear();
        Subtitles.Clear();
        Clock.Reset();
    }

    /// <summary>Moves the position on by the time passed at the current speed; the end of a file plays the next.</summary>
    private static void UpdatePosition()
    {
        if (QueueIndex < 0) return;
        // No file is decoded: the position is only the clock time elapsed, multiplied by the
        // speed.
        if (!Paused) PositionAt = Math.Max(0, PositionAt + Clock.Elapsed.TotalSeconds * Speed);
        Clock.Restart();
        if (TotalTime > 0 && PositionAt >= TotalTime)
        {
            if (QueueIndex + 1 < Queue.Count) StartItem(QueueIndex + 1, null);
            else Stop();
        }
    }

    private static string SendKey(string key, string source)
    {
        switch (key)
        {
            case "power":
                Standby = !Standby;
                if (Standby && QueueIndex >= 0) Stop();
                return Reply(0, null);
            case "mute":
                // Mute only flips a flag that is reported back; no sound is affected.
                Muted = !Muted;
                return Reply(0, X("mute", Muted ? "1" : "0"));
            case "pause":
                if (QueueIndex < 0) return Reply(1, null);
                Paused = !Paused;
                return Reply(0, null);
            case "fwd":
            case "rewind":
                if (QueueIndex < 0) return Reply(1, null);
                if (key == "fwd") Speed = Speed >= 2 && Speed < 32 ? Speed * 2 : 2;
                else Speed = Speed <= -2 && Speed > -32 ? Speed * 2 : -2;
                Paused = false;
                return Reply(0, null);
            case "next":
            case "prev":
                if (QueueIndex < 0) return Reply(1, null);
                if (key == "next" && QueueIndex + 1 < Queue.Count) StartItem(QueueIndex + 1, null);
                else if (key == "prev" && QueueIndex > 0 && PositionAt < 5) StartItem(QueueIndex - 1, null);
                else StartItem(QueueIndex, null);
                return Reply(0, null);
            case "home":
                if (QueueIndex >= 0) Stop();
                return Reply(0, null);
            // These keys are answered with success but change no state, whereas a real player acts
            // on them in its on-screen interface.
            case "info": case "enter": case "return": case "title":
            case "up": case "down": case "left": case "right":
            case "zero": case "one": case "two": case "three": case "four":
            case "five": case "six": case "seven": case "eight": case "nine":
                return Reply(0, null);
            default:
                return Reply(1, X("error", "unknown key " + key));
        }
    }

    /// <summary>Read-only queries on a media.db through the system's libsqlite3.</summary>
    private sealed class Sqlite : IDisposable
    {
        private const string Lib = "libsqlite3.so.0";
        [DllImport(Lib)] private static extern int sqlite3_open_v2(byte[] filename, out IntPtr db, int flags, IntPtr vfs);
        [DllImport(Lib)] private static extern int sqlite3_close(IntPtr db);
        [DllImport(Lib)] private static extern int sqlite3_prepare_v2(IntPtr db, byte[] sql, int nByte, out IntPtr stmt, IntPtr tail);
        [DllImport(Lib)] private static extern int sqlite3_bind_text(IntPtr stmt, int index, byte[] value, int n, IntPtr destructor);
        [DllImport(Lib)] private static extern int sqlite3_step(IntPtr stmt);
        [DllImport(Lib)] private static extern int sqlite3_column_count(IntPtr stmt);
        [DllImport(Lib)] private static extern IntPtr sqlite3_column_text(IntPtr stmt, int column);
        [DllImport(Lib)] private static extern int sqlite3_finalize(IntPtr stmt);
        [DllImport(Lib)] private static extern IntPtr sqlite3_errmsg(IntPtr db);

        private readonly IntPtr db;

        public Sqlite(string file)
        {
            if (sqlite3_open_v2(Utf8(file), out db, 1 /* read-only */, IntPtr.Zero) != 0)
                throw new IOException("cannot open " + file);
        }

        public List<string[]> Query(string sql, string parameter)
        {
            List<string[]> rows = new List<string[]>();
            if (sqlite3_prepare_v2(db, Utf8(sql), -1, out IntPtr stmt, IntPtr.Zero) != 0)
                throw new InvalidOperationException(Marshal.PtrToStringUTF8(sqlite3_errmsg(db)));
            try
            {
                sqlite3_bind_text(stmt, 1, Utf8(parameter), -1, new IntPtr(-1));
                while (sqlite3_step(stmt) == 100) // SQLITE_ROW
                {
                    string[] row = new string[sqlite3_column_count(stmt)];
                    for (int i = 0; i < row.Length; i++) row[i] = Marshal.PtrToStringUTF8(sqlite3_column_text(stmt, i));
                    rows.Add(row);
                }
            }
            finally { sqlite3_finalize(stmt); }
            return rows;
        }

        public void Dispose() { sqlite3_close(db); }

        private static byte[] Utf8(string s) { return Encoding.UTF8.GetBytes(s + "\0"); }
    }
}
