/*
 * Exercises NMJCommon's static helpers against fresh databases built from the schema, and against
 * a settings file under /tmp. Escaping is checked by round trips through single-quoted SQL,
 * batches by their all-or-nothing result, settings by saving and reloading, and titles by article
 * stripping and first-letter grouping. Two tests change shared settings, and each restores them in
 * a finally block so later tests see the old values.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using Xunit;

namespace NMJToolbox2.Tests
{
    /// <summary>NMJCommon's database access, settings and text and date rules on a media.db from the schema.</summary>
    public class NMJCommonDbTests
    {
        [Fact]
        public void QuotedValueGoesThroughSingleQuotedSqlAndComesBack()
        {
            string db = TestDb.Create("common_quotes");
            // The title mixes an apostrophe, double quotes, an ampersand and a literal &apos;, so
            // the escaped forms of & and ' must not be confused on the way back.
            string title = "Ocean's \"Eleven\" & Co's &apos;";
            // Only MakeSafe lets this value sit inside the single-quoted literal; the insert
            // returning true shows the statement parsed.
            Assert.True(NMJCommon.ExecuteSQL("INSERT INTO SHOWS (TITLE, TITLE_TYPE) VALUES('" + NMJCommon.MakeSafe(title) + "', '1')", db));

            DataTable dt = NMJCommon.GetTable("SELECT TITLE FROM SHOWS WHERE TITLE='" + NMJCommon.MakeSafe(title) + "'", db);
            Assert.Single(dt.Rows);
            // The row holds the stored form, as the callers keep it in memory, and MakeUnsafe shows the text.
            Assert.Equal(NMJCommon.MakeSafe(title), dt.Rows[0]["TITLE"].ToString());
            // MakeUnsafe restores the exact title, literal &apos; included.
            Assert.Equal(title, NMJCommon.MakeUnsafe(dt.Rows[0]["TITLE"].ToString()));
        }

        [Fact]
        public void BatchWithAFailingStatementChangesNothingAndReturnsFalse()
        {
            string db = TestDb.Create("common_batch");
            ArrayList alSQL = new ArrayList();
            alSQL.Add("INSERT INTO SHOWS (TITLE) VALUES('first')");
            // A parameterised statement built by NMJCommon.SQL can share one batch with plain SQL
            // strings.
            alSQL.Add(NMJCommon.SQL("INSERT INTO SHOWS (TITLE) VALUES(@p0)", "second"));
            alSQL.Add("INSERT INTO NO_SUCH_TABLE (X) VALUES('x')");
            // The third statement fails, and the count of 0 shows the two inserts before it were
            // undone too.
            Assert.False(NMJCommon.ExecuteSQL(alSQL, db));
            Assert.Equal("0", NMJCommon.GetDBObject("SELECT COUNT(*) FROM SHOWS", db).ToString());

            alSQL.RemoveAt(2);
            // Without the failing statement the same list runs and both rows stay: count 2.
            Assert.True(NMJCommon.ExecuteSQL(alSQL, db));
            Assert.Equal("2", NMJCommon.GetDBObject("SELECT COUNT(*) FROM SHOWS", db).ToString());
        }

        [Fact]
        public void SettingSurvivesSaveAndReload()
        {
            string saved = NMJCommon.ParamFile;
            try
            {
                NMJCommon.ParamFile = "/tmp/nmjtests/common_settings/settings.xml";
                // The file is deleted so LoadParam starts with no settings at all.
                if (File.Exists(NMJCommon.ParamFile)) File.Delete(NMJCommon.ParamFile);
                NMJCommon.LoadParam();
                // The value and key hold backslashes, quotes, angle brackets, = and &; the reload
                // must give them back unchanged.
                string value = "\\share\\a=b \"<c>\" & 'd'";
                NMJCommon.UpdateParam("DB\\tmp\\x\\media.db", value);
                NMJCommon.SaveParam();

                NMJCommon.LoadParam();
                Assert.Equal(value, NMJCommon.GetParam("DB\\tmp\\x\\media.db", ""));
                Assert.Equal("dflt", NMJCommon.GetParam("NotSet", "dflt"));
                // A null default comes back as "", not null.
                Assert.Equal("", NMJCommon.GetParam("NotSet", null));
            }
            finally
            {
                NMJCommon.ParamFile = saved;
                NMJCommon.LoadParam();
            }
        }

        [Fact]
        public void ArticlesAreDroppedFromSearchTitlesAndTitlesAreIndexedByFirstLetter()
        {
            string noArticle = NMJCommon.GetParam("NoProcessArticle", "");
            string custom = NMJCommon.GetParam("CustomArticles", "");
            try
            {
                NMJCommon.UpdateParam("NoProcessArticle", "False");
                // Custom articles are a comma-separated list. "L'" has no space after it and is
                // still stripped from "L'Avventura".
                NMJCommon.UpdateParam("CustomArticles", "Der,L'");
                Assert.Equal("Matrix", NMJCommon.ProcessArticle("The Matrix"));
                Assert.Equal("Beautiful Mind", NMJCommon.ProcessArticle("a Beautiful Mind"));
                // Only a whole leading word counts: "Theory" keeps its "The", and "The" alone is
                // left as it is.
                Assert.Equal("Theory of Everything", NMJCommon.ProcessArticle("Theory of Everything"));
                Assert.Equal("The", NMJCommon.ProcessArticle("The"));
                Assert.Equal("Untergang", NMJCommon.ProcessArticle("Der Untergang"));
                Assert.Equal("Avventura", NMJCommon.ProcessArticle("L'Avventura"));
                NMJCommon.UpdateParam("NoProcessArticle", "True");
                Assert.Equal("The Matrix", NMJCommon.ProcessArticle("The Matrix"));
            }
            finally
            {
                NMJCommon.UpdateParam("NoProcessArticle", noArticle);
                NMJCommon.UpdateParam("CustomArticles", custom);
            }

            string db = TestDb.Create("common_index");
            // Show 7 is indexed twice, and the later title wins: one row, under Z, not M. Show 9,
            // indexed with "3" as the third argument, gets no group row.
            NMJCommon.IndexTitle("7", "matrix", "1", db);
            NMJCommon.IndexTitle("7", "Zulu", "1", db);
            NMJCommon.IndexTitle("8", "24 Hours", "2", db);
            NMJCommon.IndexTitle("9", "Pilot", "3", db);
            DataTable dt = NMJCommon.GetTable("SELECT SHOW_GROUPS_SHOWS.SHOWS_ID, SHOW_GROUPS.NAME FROM SHOW_GROUPS_SHOWS JOIN SHOW_GROUPS ON SHOW_GROUPS.ID=SHOW_GROUPS_SHOWS.GROUPS_ID ORDER BY SHOWS_ID", db);
            Assert.Equal(2, dt.Rows.Count);
            Assert.Equal("7 Z", dt.Rows[0][0] + " " + dt.Rows[0][1]);
            // A title starting with a digit, like "24 Hours", is grouped under "#".
            Assert.Equal("8 #", dt.Rows[1][0] + " " + dt.Rows[1][1]);
        }

        [Fact]
        public void DatesGoToAndFromTheDatabaseForm()
        {
            DateTime d = new DateTime(2001, 2, 3);
            Assert.Equal("2001-02-03", NMJCommon.DateToString(d, true));
            // A stored date with a time part reads back as the date alone.
            Assert.Equal(d, NMJCommon.StringToDate("2001-02-03", true));
            Assert.Equal(d, NMJCommon.StringToDate("2001-02-03 10:20:30", true));
            Assert.Equal(d, NMJCommon.StringToDate(NMJCommon.DateToString(d, false), false));
            Assert.Equal("9998-12-31", NMJCommon.DateToString(NMJCommon.StringToDate("9998-12-31", true), true));
            // An empty string and 0001-01-01 both read as the date that writes back as 9998-12-31.
            Assert.Equal("9998-12-31", NMJCommon.DateToString(NMJCommon.StringToDate("", true), true));
            Assert.Equal("9998-12-31", NMJCommon.DateToString(NMJCommon.StringToDate("0001-01-01", true), true));
            Assert.Matches(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}$", NMJCommon.Now());
            // Hours, minutes and seconds as text: 1*3600 + 2*60 + 3 = 3723.
            Assert.Equal("3723", NMJCommon.GetSeconds("1", "2", "3"));
        }
    }
}
