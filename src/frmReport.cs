/*
 * Lets the user pick which columns of a caller-supplied DataTable to export, then writes the
 * table's rows to a CSV file. The caller fills dtData and SectionType before showing the form. The
 * Shown handler adds one grid row per table column, in column order, each with an Include
 * checkbox. btCreateExecute_Click walks every data row and keeps the fields whose grid row is
 * ticked, taking the header from the first row that yields data. It then asks for a file name and
 * hands the lines to NMJCommon.DumpArrlist, while btCreate_Click only closes the form.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Data;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infralution.Localization;

namespace NMJToolbox2
{
  	public class frmReport : System.Windows.Forms.Form
  	{
        /// <summary>
        /// Grid row i stands for column i of this table, so the columns must stay the same between
        /// showing the form and exporting.
        /// </summary>
        public System.Data.DataTable dtData = new DataTable();
        /// <summary>
        /// Used as the start of the suggested CSV file name.
        /// </summary>
        public string SectionType = "";
	    private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkOpenFile;
        private System.Windows.Forms.DataGridView dgSelection;
        private System.Windows.Forms.CheckBox chkAll;
        private System.Windows.Forms.Button btCreate;
        private System.Windows.Forms.Button btCreateExecute;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        private DataGridViewTextBoxColumn Data;
        private DataGridViewCheckBoxColumn Include;
  
    	public frmReport()
    	{
      		//
      		// Required for Windows Form Designer support
      		//
      		InitializeComponent();
    	}

        private void frmReport_Shown(object sender, EventArgs e)
  	    {
            // With no rows the grid stays empty, and the form closes right after the error
            // message.
            if (dtData.Rows.Count > 0)
            {
                foreach (DataColumn dc in dtData.Columns)
                {
                    dgSelection.Rows.Add(new Object[] { dc.Caption });
                }
            }
            else
            {
                MessageBox.Show("No data passed in to report on. Closing...", "No Data Supplied", MessageBoxButtons.OK, MessageBoxIcon.Error);
                this.Close();
            }
  	    }

        private void chkAll_CheckedChanged(object sender, EventArgs e)
        {
            foreach (DataGridViewRow Row in dgSelection.Rows)
            {
                // Cell 1 is the Include checkbox column, so setting it on every row ticks or
                // clears all columns at once.
                Row.Cells[1].Value = chkAll.Checked;
            }
        }

        private void btCreate_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btCreateExecute_Click(object sender, EventArgs e)
        {
            bool BlankConsidered = false;
            System.Collections.ArrayList alAllRows = new System.Collections.ArrayList();
            // DoEvents lets the wait cursor appear before the loop below holds the UI thread.
            Application.UseWaitCursor = true;
            Application.DoEvents();
            string sData = "";
            string sHeader = "";
            foreach (DataRow dr in dtData.Rows)
            {
                sData = "";
                sHeader = "";
                // Grid index i doubles as the column index into dr, which relies on the Shown
                // handler having added grid rows in column order.
                for (int i=0; i<dgSelection.Rows.Count; i++)
                {
                    // The checkbox cell's formatted value is a boolean, so its text is "True" only
                    // for a ticked box.
                    if (dgSelection[1, i].FormattedValue.ToString() == "True")
                    {
                        // The header is built alongside the first row that yields any field, and
                        // it stays fixed once BlankConsidered turns true.
                        if (!BlankConsidered)
                        {
                            if (sHeader != "")
                                sHeader += ",";
                            sHeader += dgSelection[0, i].Value.ToString();
                            // The check looks at the start of the whole joined header, so only a
                            // first selected caption such as "Id" gets the prefix, giving
                            // "REC_Id". After that the header starts with REC_ and is left alone.
                            if (sHeader.ToUpper().StartsWith("ID"))
                                sHeader = "REC_" + sHeader;
                        }
                        if (sData != "")
                            sData += ",";
                        // After NMJCommon.MakeUnsafe, each field has commas turned into spaces and
                        // quotes doubled, and is written as ="value". For example, a,"b" becomes
                        // ="a ""b""".
                        sData += "=\"" + NMJCommon.MakeUnsafe(dr[i].ToString()).Replace(",", " ").Replace("\"", "\"\"") + "\"";
                    }
                }
                // With no column ticked, every row gives an empty line, nothing is collected and
                // no file dialog appears.
                if (sData != "")
                {
                    if (!BlankConsidered)
                    {
                        BlankConsidered = true;
                        alAllRows.Add(sHeader);
                    }
                    alAllRows.Add(sData);
                }
            }
            if (alAllRows.Count > 0)
            {
                // Colons from the timestamp are replaced because Windows file names cannot contain
                // them.
                string sFileName = SectionType + "_" + NMJCommon.Now().Replace(":", "_") + ".csv";
                saveFileDialog1.FileName = sFileName;
                // The dialog starts in the executable's folder: slashes are turned into
                // backslashes and the text is cut at the last backslash, so C:\Tools\app.exe gives
                // C:\Tools.
                string sPath = Application.ExecutablePath.Replace('/', '\\');
                sPath = sPath.Substring(0, sPath.LastIndexOf(@"\"));
                saveFileDialog1.InitialDirectory = sPath;
                DialogResult result = new DialogResult();                
                result = saveFileDialog1.ShowDialog(); // Show the dialog.
                if (result == DialogResult.OK) // Test result.
                {
                    NMJCommon.DumpArrlist(saveFileDialog1.FileName, alAllRows);
                    if (chkOpenFile.Checked)
                    {
                        // The file is opened with its associated program only if the write
                        // actually produced it.
                        if (File.Exists(saveFileDialog1.FileName))
                            System.Diagnostics.Process.Start(saveFileDialog1.FileName);
                    }
                }                
            }
            Application.UseWaitCursor = false;
            Application.DoEvents();
        }

	    /// <summary>
    	/// Clean up any resources being used.
    	/// </summary>
    	protected override void Dispose( bool disposing )
    	{
      		if( disposing )
      		{
        		if (components != null) 
        		{
          			components.Dispose();
        		}
      		}
      		base.Dispose( disposing );
    	}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
	    {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmReport));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkOpenFile = new System.Windows.Forms.CheckBox();
            this.dgSelection = new System.Windows.Forms.DataGridView();
            this.Data = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Include = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.chkAll = new System.Windows.Forms.CheckBox();
            this.btCreate = new System.Windows.Forms.Button();
            this.btCreateExecute = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSelection)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.chkOpenFile);
            this.groupBox1.Controls.Add(this.dgSelection);
            this.groupBox1.Controls.Add(this.chkAll);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkOpenFile
            // 
            resources.ApplyResources(this.chkOpenFile, "chkOpenFile");
            this.chkOpenFile.Name = "chkOpenFile";
            this.chkOpenFile.UseVisualStyleBackColor = true;
            // 
            // dgSelection
            // 
            resources.ApplyResources(this.dgSelection, "dgSelection");
            this.dgSelection.AllowUserToAddRows = false;
            this.dgSelection.AllowUserToDeleteRows = false;
            this.dgSelection.AllowUserToResizeRows = false;
            this.dgSelection.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgSelection.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgSelection.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Data,
            this.Include});
            this.dgSelection.Name = "dgSelection";
            // 
            // Data
            // 
            resources.ApplyResources(this.Data, "Data");
            this.Data.Name = "Data";
            this.Data.ReadOnly = true;
            this.Data.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Include
            // 
            resources.ApplyResources(this.Include, "Include");
            this.Include.Name = "Include";
            this.Include.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // chkAll
            // 
            resources.ApplyResources(this.chkAll, "chkAll");
            this.chkAll.Name = "chkAll";
            this.chkAll.UseVisualStyleBackColor = true;
            this.chkAll.CheckedChanged += new System.EventHandler(this.chkAll_CheckedChanged);
            // 
            // btCreate
            // 
            resources.ApplyResources(this.btCreate, "btCreate");
            this.btCreate.Name = "btCreate";
            this.btCreate.UseVisualStyleBackColor = true;
            this.btCreate.Click += new System.EventHandler(this.btCreate_Click);
            // 
            // btCreateExecute
            // 
            resources.ApplyResources(this.btCreateExecute, "btCreateExecute");
            this.btCreateExecute.Name = "btCreateExecute";
            this.btCreateExecute.UseVisualStyleBackColor = true;
            this.btCreateExecute.Click += new System.EventHandler(this.btCreateExecute_Click);
            // 
            // saveFileDialog1
            // 
            resources.ApplyResources(this.saveFileDialog1, "saveFileDialog1");
            // 
            // frmReport
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btCreateExecute);
            this.Controls.Add(this.btCreate);
            this.Controls.Add(this.groupBox1);
            this.Name = "frmReport";
            this.Shown += new System.EventHandler(this.frmReport_Shown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgSelection)).EndInit();
            this.ResumeLayout(false);

	    }
		#endregion
	}
}
