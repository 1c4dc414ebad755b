using System;
using System.Collections;
using System.Data;
using System.DirectoryServices;
using System.IO;
using System.Net;

namespace NMJToolbox2
{
    internal static partial class NMJCommon
    {
        /// <summary>The port of the player's remote-control interface.</summary>
        private const int PlayerPort = 8008;

        /// <summary>How long a command waits for the player, in milliseconds.</summary>
        private const int PlayerTimeout = 3000;

        /// <summary>Each command the program sends, as the module and arg0 of the player's URL.</summary>
        private static readonly Hashtable htPlayerCommands = new Hashtable()
        {
            { "GetShares", "file_operation?arg0=list_user_storage_file" },
            { "GetDatabase", "metadata_database?arg0=check_database" },
            { "PlayFile", "metadata_database?arg0=play_file" },
            { "PlaybackStatus", "playback?arg0=get_current_vod_info" },
            { "ListSubtitles", "playback?arg0=list_subtitle" },
            { "SetSubtitle", "playback?arg0=set_subtitle" },
            { "ListAudio", "playback?arg0=list_audio" },
            { "SetAudio", "playback?arg0=set_audio" },
            { "GetPlaybackSpeed", "playback?arg0=get_speed" },
            { "SetPlaybackSpeed", "playback?arg0=set_speed" },
            { "StopPlayback", "playback?arg0=stop_vod" },
            { "SendKey", "system?arg0=send_key" },
            { "GetFirmware", "system?arg0=get_firmware_version" }
        };

        /// <summary>
        /// Sends one command to the player at the address typed or chosen (a name or address, with
        /// ":port" if not 8008). Argument holds the command's values separated by '|', sent as arg1,
        /// arg2, ... The XML reply is read into a DataSet: the root table "theDavidBox" holds
        /// returnValue (0 = done), "response" and the tables under it hold the answer. A player that
        /// does not answer gives an empty DataSet.
        /// </summary>
        internal static DataSet TheDavidBox(string Player, string Command, string Argument)
        {
            DataSet dsReply = new DataSet();
            if (Player == null || Player.Trim() == "" || !htPlayerCommands.ContainsKey(Command))
            {
                return dsReply;
            }
            string sHost = Player.Trim();
            if (!sHost.Contains(":"))
            {
                sHost += ":" + PlayerPort;
            }
            string sURL = "http://" + sHost + "/" + htPlayerCommands[Command];
            if (Argument != null && Argument != "")
            {
                string[] sArgs = Argument.Split('|');
                for (int i = 0; i < sArgs.Length; i++)
                {
                    sURL += "&arg" + (i + 1) + "=" + Uri.EscapeDataString(sArgs[i]);
                }
            }
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(sURL);
                // The player is on the local network: never through the web proxy.
                request.Proxy = null;
                request.Timeout = PlayerTimeout;
                request.ReadWriteTimeout = PlayerTimeout;
                using (WebResponse response = request.GetResponse())
                using (Stream stream = response.GetResponseStream())
                {
                    dsReply.ReadXml(stream);
                }
            }
            catch (Exception)
            {
                dsReply = new DataSet();
            }
            return dsReply;
        }

        /// <summary>
        /// The lines shown in the playback box: "Title: name", status, and position / length.
        /// Empty when the player is idle or does not answer.
        /// </summary>
        internal static ArrayList GetPlaybackText(string Player)
        {
            ArrayList alText = new ArrayList();
            DataSet ds = TheDavidBox(Player, "PlaybackStatus", "");
            if (ds.Tables.Contains("theDavidBox") && ds.Tables.Contains("response") &&
                ds.Tables["theDavidBox"].Rows[0]["returnValue"].ToString() == "0")
            {
                DataRow dr = ds.Tables["response"].Rows[0];
                alText.Add("Title: " + PlayerValue(dr, "title"));
                alText.Add(strings.Status + ": " + PlayerValue(dr, "currentStatus"));
                alText.Add(strings.Runtime + ": " + PlayerTime(PlayerValue(dr, "currentTime")) + " / " + PlayerTime(PlayerValue(dr, "totalTime")));
            }
            return alText;
        }

        private static string PlayerValue(DataRow Row, string Column)
        {
            return Row.Table.Columns.Contains(Column) ? Row[Column].ToString() : "";
        }

        /// <summary>Seconds as h:mm:ss.</summary>
        private static string PlayerTime(string Seconds)
        {
            int iSeconds = 0;
            int.TryParse(Seconds, out iSeconds);
            return TimeSpan.FromSeconds(iSeconds).ToString(@"h\:mm\:ss");
        }

        /// <summary>
        /// The machines of the local network. Windows network browsing is used where there is one;
        /// this machine's own name is always in the list, so a player answering here is found too.
        /// </summary>
        internal static ArrayList GetNetworkMachines()
        {
            ArrayList alMachines = new ArrayList();
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
            {
                try
                {
                    using (DirectoryEntry deRoot = new DirectoryEntry("WinNT:"))
                    {
                        foreach (DirectoryEntry deDomain in deRoot.Children)
                        {
                            foreach (DirectoryEntry deMachine in deDomain.Children)
                            {
                                if (deMachine.SchemaClassName == "Computer" && !alMachines.Contains(deMachine.Name))
                                {
                                    alMachines.Add(deMachine.Name);
                                }
                            }
                        }
                    }
                }
                catch (Exception)
                {
                }
            }
            if (!alMachines.Contains(Environment.MachineName))
            {
                alMachines.Add(Environment.MachineName);
            }
            return alMachines;
        }

        /// <summary>The machines that answer the player's interface.</summary>
        internal static ArrayList GetPopcornHours(ArrayList Machines)
        {
            ArrayList alPlayers = new ArrayList();
            foreach (string sMachine in Machines)
            {
                DataSet ds = TheDavidBox(sMachine, "GetFirmware", "");
                if (ds.Tables.Contains("theDavidBox"))
                {
                    alPlayers.Add(sMachine);
                }
            }
            return alPlayers;
        }
    }
}
