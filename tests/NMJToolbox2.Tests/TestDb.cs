using System;
using System.Data.SQLite;
using System.IO;

// Forms, the settings file and the stand-ins are shared by the whole program, so tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace NMJToolbox2.Tests
{
    /// <summary>A fresh media.db made from the player's schema in stubs/media-db, for one test.</summary>
    internal static class TestDb
    {
        /// <summary>Creates /tmp/nmjtests/NAME/nmj_database/media.db and returns it Windows-style,
        /// as the program takes paths (MONO_IOMAP=all reaches it).</summary>
        public static string Create(string name)
        {
            string folder = "/tmp/nmjtests/" + name + "/nmj_database";
            if (Directory.Exists("/tmp/nmjtests/" + name)) Directory.Delete("/tmp/nmjtests/" + name, true);
            Directory.CreateDirectory(folder);
            using (var con = new SQLiteConnection("Data Source=" + folder + "/media.db"))
            {
                con.Open();
                using (var cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")), con))
                    cmd.ExecuteNonQuery();
            }
            return "\\tmp\\nmjtests\\" + name + "\\nmj_database\\media.db";
        }

        /// <summary>Create, then the sample library of stubs/media-db/sample.sql loaded into it.</summary>
        public static string Sample(string name)
        {
            string db = Create(name);
            using (var con = new SQLiteConnection("Data Source=" + Unix(db)))
            {
                con.Open();
                using (var cmd = new SQLiteCommand(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample.sql")), con))
                    cmd.ExecuteNonQuery();
            }
            return db;
        }

        /// <summary>Runs SQL on a test's media.db.</summary>
        public static void Sql(string db, string sql)
        {
            using (var con = new SQLiteConnection("Data Source=" + Unix(db)))
            {
                con.Open();
                new SQLiteCommand(sql, con).ExecuteNonQuery();
            }
        }

        /// <summary>The first value a query on a test's media.db gives, as text.</summary>
        public static string Scalar(string db, string sql)
        {
            using (var con = new SQLiteConnection("Data Source=" + Unix(db)))
            {
                con.Open();
                return Convert.ToString(new SQLiteCommand(sql, con).ExecuteScalar());
            }
        }

        /// <summary>The Unix form of a path that Create or a test wrote Windows-style.</summary>
        public static string Unix(string path) { return path.Replace('\\', '/'); }
    }
}
