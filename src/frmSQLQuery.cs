/*
 * The Run handler routes the statement by its first word: row-returning verbs go through
 * NMJCommon.GetTable into the grid, the rest through NMJCommon.ExecuteSQL, and any failure lands
 * in the status label.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace NMJToolbox2
{
    /// <summary>
    /// Runs a statement typed by the user on the open database: a query shows its rows, any other
    /// statement is executed.
    /// </summary>
    public partial class frmSQLQuery : Form
    {
        /// <summary>
        /// Must be set by the caller before Run is pressed; while it is empty, Run does nothing.
        /// </summary>
        public string DBPath = "";

        public frmSQLQuery()
        {
            InitializeComponent();
        }

        private void btRun_Click(object sender, EventArgs e)
        {
            string sSQL = tbSQL.Text.Trim();
            if (sSQL == "" || DBPath == "")
                return;

            Cursor = Cursors.WaitCursor;
            try
            {
                // Splitting into at most two parts on whitespace or "(" isolates the verb, so
                // "select\n*" gives "SELECT".
                string sVerb = sSQL.Split(new char[] { ' ', '\t', '\r', '\n', '(' }, 2)[0].ToUpper();
                if (sVerb == "SELECT" || sVerb == "PRAGMA" || sVerb == "WITH" || sVerb == "EXPLAIN")
                {
                    DataTable dt = NMJCommon.GetTable(sSQL, DBPath);
                    // GetTable reports failure through this property; rethrowing sends it to the
                    // catch below.
                    if (dt.ExtendedProperties["Error"] != null)
                        throw new Exception(dt.ExtendedProperties["Error"].ToString());
                    dgvResults.DataSource = dt;
                    lbStatus.Text = dt.Rows.Count.ToString() + " rows";
                }
                else
                {
                    // Clears the grid so earlier rows are not taken as this statement's output.
                    dgvResults.DataSource = null;
                    if (NMJCommon.ExecuteSQL(sSQL, DBPath))
                        lbStatus.Text = strings.Completed;
                    else
                        lbStatus.Text = strings.InvalidSQL;
                }
            }
            catch (Exception ex)
            {
                dgvResults.DataSource = null;
                lbStatus.Text = strings.InvalidSQL + " " + ex.Message;
            }
            Cursor = Cursors.Default;
        }

        private void btClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
