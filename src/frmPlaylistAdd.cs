/*
 * Lets the user pick songs to add to a playlist using two grids. Tracks are queried once from the
 * database when the form is shown and kept in dtTrackList. They are then copied into the left
 * grid, filtered by the chosen column and text. Rows move between the left and right grids by
 * button or double-click, and each rebuild of the left grid drops tracks already on the right. On
 * OK the song IDs of the right grid are gathered into alSongs for the caller, which sets DBPath
 * and PlaylistID before the form is shown.
 */
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;

using System.Windows.Forms;

namespace NMJToolbox2
{
  public class frmPlaylistAdd : Form
  {
    /// <summary>
    /// Database path handed to NMJCommon.GetTable for the track query.
    /// </summary>
    public string DBPath;
    /// <summary>
    /// Filled on OK with the ID text of every row in the right grid, for the caller to read after
    /// the dialog closes.
    /// </summary>
    public ArrayList alSongs = new ArrayList();
    /// <summary>
    /// Songs already in the playlist with this ID are left out of the query; null is treated as an
    /// empty string.
    /// </summary>
    public string PlaylistID;
    /// <summary>
    /// Query result kept so that filtering rebuilds the grid from memory without querying again.
    /// </summary>
    DataTable dtTrackList;
    private IContainer components;
    private GroupBox gbSelect;
    private Button btOK;
    private Button btCancel;
    private DataGridView dgTracks;
    private DataGridViewTextBoxColumn colSongID;
    private DataGridViewTextBoxColumn colArtist;
    private DataGridViewTextBoxColumn colTitle;
    private DataGridViewTextBoxColumn colAlbum;
    private DataGridViewTextBoxColumn Released;
    private DataGridViewTextBoxColumn Genre;
    private Button btFilter;
    private ComboBox cboFilterColumn;
    private TextBox tbFilterText;
    private GroupBox gbToAdd;
    private DataGridView dgToAdd;
    private DataGridViewTextBoxColumn colAddSongID;
    private DataGridViewTextBoxColumn colAddArtist;
    private DataGridViewTextBoxColumn colAddTitle;
    private DataGridViewTextBoxColumn colAddAlbum;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private Button btMoveToAdd;
    private Button btRemoveFromAdd;

    public frmPlaylistAdd()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Clearing first means a second OK yields each ID once, not twice.
    /// </summary>
    private void btOK_Click(object sender, System.EventArgs e)
    {
      alSongs.Clear();
      foreach (DataGridViewRow dr in dgToAdd.Rows)
      {
        alSongs.Add(dr.Cells[0].Value.ToString());
      }
      this.DialogResult = DialogResult.OK;
    }

    void LoadTracks()
    {
      string sSql = "Select SONGS.*, SONG_PERSONS.NAME, SONG_ALBUMS.TITLE, SONG_GENRES.NAME from SONGS ";
      sSql += "join SONG_PERSONS_SONGS ON SONG_PERSONS_SONGS.SONGS_ID=SONGS.ID ";
      sSql += "JOIN SONG_PERSONS ON SONG_PERSONS.ID=SONG_PERSONS_SONGS.PERSONS_ID ";
      sSql += "JOIN SONG_ALBUMS_SONGS ON SONG_ALBUMS_SONGS.SONGS_ID=SONGS.ID ";
      sSql += "JOIN SONG_ALBUMS ON SONG_ALBUMS_SONGS.ALBUMS_ID=SONG_ALBUMS.ID ";
      sSql += "JOIN SONG_GENRES_SONGS ON SONG_GENRES_SONGS.SONGS_ID=SONGS.ID ";
      sSql += "JOIN SONG_GENRES ON SONG_GENRES_SONGS.GENRES_ID=SONG_GENRES.ID ";
      // Doubling any single quote keeps the ID inside the quoted SQL literal.
      sSql += "where  SONGS.ID NOT IN (SELECT SONG_PLS_ITEM.SONGS_ID from SONG_PLS_ITEM WHERE SONG_PLS_ITEM.PLS_ID='" + (PlaylistID ?? "").Replace("'", "''") + "') ";
      sSql += "ORDER BY SONG_PERSONS.NAME";
      dtTrackList = NMJCommon.GetTable(sSql, DBPath);
      PopulateGrid();
    }

    void PopulateGrid()
    {
      // The whole rebuild is skipped when the query returned no rows, leaving the grid as it was.
      if (dtTrackList.Rows.Count > 0)
      {
        int columnid = 0;
        int temp = cboFilterColumn.SelectedIndex;
        // The combo position maps to the result column shown in grid column position+1, e.g. item
        // 0 gives index 24 (grid column 1) and item 3 gives 15 (grid column 4). With nothing
        // selected, columnid stays 0.
        switch (temp)
        {
          case 0: columnid = 24;
            break;
          case 1: columnid = 1;
            break;
          case 2: columnid = 25;
            break;
          case 3: columnid = 15;
            break;
          case 4: columnid = 26;
            break;
        }
        dgTracks.SuspendLayout();
        dgTracks.Rows.Clear();
        foreach (DataRow dr in dtTrackList.Rows)
        {
          // Empty filter text keeps every row; otherwise a column must be chosen and its value
          // must contain the text case-insensitively, e.g. "beat" matches "The Beatles". With no
          // column chosen, non-empty text keeps no row.
          if (tbFilterText.Text.Trim() == "" || (columnid != 0 && tbFilterText.Text.Trim() != "" && dr[columnid].ToString().ToUpper().Contains(tbFilterText.Text.Trim().ToUpper())))
          {
            dgTracks.Rows.Add(new object[] { dr[0].ToString(), NMJCommon.MakeUnsafe(dr[24].ToString()), NMJCommon.MakeUnsafe(dr[1].ToString()), NMJCommon.MakeUnsafe(dr[25].ToString()), NMJCommon.MakeUnsafe(dr[15].ToString()), NMJCommon.MakeUnsafe(dr[26].ToString()) });
          }
        }
        dgTracks.ResumeLayout();
        // The rebuild refills every track, so rows already in the right grid are removed again to
        // keep them from showing on both sides.
        RemoveAddlist();
      }
        
    }

    /// <summary>
    /// Loading on Shown rather than in the constructor lets the caller set DBPath and PlaylistID in
    /// between.
    /// </summary>
    private void frmPlaylistAdd_Shown(object sender, System.EventArgs e)
    {
      LoadTracks();
    }

    private void btCancel_Click(object sender, System.EventArgs e)
    {
      if (this.Visible)
      {
        this.DialogResult = DialogResult.Cancel;
      }
    }

    /// <summary>
    /// Key code 27 (Escape) reapplies the filter and 13 (Enter) runs the OK handler; in both cases
    /// the base processing still runs afterward. Exceptions from the handlers are shown in a
    /// message box instead of propagating.
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      try
      {
        if (msg.WParam.ToInt32() == 27)
        {
          btFilter_Click(this, System.EventArgs.Empty);
        }
        else if (msg.WParam.ToInt32() == 13)
        {
          btOK_Click(this, System.EventArgs.Empty);
        }
        else
        {
          // If we didn't handle the key, let the default key processing take action
          return base.ProcessCmdKey(ref msg, keyData);
        }
      }
      catch (System.Exception ex)
      {
        System.Windows.Forms.MessageBox.Show("Key Overridden Events Error:" + ex.Message);
      }

      return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// Double-clicking a cell in grid column 1 or 3 moves every row with the same text in that
    /// column. Walking from the last row down means RemoveAt only shifts rows already visited, e.g.
    /// matches at 1 and 3 are moved as 3, then 1.
    /// </summary>
    private void dgTracks_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
    {
      if (e.ColumnIndex == 1 || e.ColumnIndex == 3)
      {
        if (e.RowIndex >= 0)
        {
          string sSearch = dgTracks[e.ColumnIndex, e.RowIndex].Value.ToString();
          for (int y = dgTracks.Rows.Count - 1; y >= 0; y--)
          {
            if (dgTracks[e.ColumnIndex, y].Value.ToString() == sSearch)
            {
              MoveToAdd(y);
            }
          }
        }
      }
    }

    /// <summary>
    /// Copies cell values by index, so both grids must keep six columns in the same order; the
    /// source row is removed afterward.
    /// </summary>
    void MoveToAdd(int RowID)
    {
      DataGridViewRow dr2 = (DataGridViewRow)dgTracks.Rows[RowID].Clone();
      int tempId = dgToAdd.Rows.Add(dr2);
      for (int i = 0; i < dgToAdd.Rows[tempId].Cells.Count; i++)
      {
        dgToAdd.Rows[tempId].Cells[i].Value = dgTracks.Rows[RowID].Cells[i].Value;
      }
      dgTracks.Rows.RemoveAt(RowID);
    }

    /// <summary>
    /// Mirror of MoveToAdd, from the right grid back to the left.
    /// </summary>
    void RemoveFromAdd(int RowID)
    {
      DataGridViewRow dr2 = (DataGridViewRow)dgToAdd.Rows[RowID].Clone();
      int tempId = dgTracks.Rows.Add(dr2);
      for (int i = 0; i < dgTracks.Rows[tempId].Cells.Count; i++)
      {
        dgTracks.Rows[tempId].Cells[i].Value = dgToAdd.Rows[RowID].Cells[i].Value;
      }
      dgToAdd.Rows.RemoveAt(RowID);
    }

    private void btFilter_Click(object sender, System.EventArgs e)
    {
      PopulateGrid();
    }

    private void btMoveToAdd_Click(object sender, System.EventArgs e)
    {
      dgTracks.SuspendLayout();
      dgToAdd.SuspendLayout();
      foreach (DataGridViewCell dr in dgTracks.SelectedCells)
      {
        // Header cells report row index -1 and are skipped.
        if (dr.RowIndex > -1)
        {
          MoveToAdd(dr.RowIndex);
        }
      }
      dgTracks.ResumeLayout();
      dgToAdd.ResumeLayout();
    }

    private void btRemoveFromAdd_Click(object sender, System.EventArgs e)
    {
      foreach (DataGridViewCell dr in dgToAdd.SelectedCells)
      {
        if (dr.RowIndex > -1)
        {
          RemoveFromAdd(dr.RowIndex);
        }
      }
    }

    /// <summary>
    /// Splits the form width minus 89 pixels between the two group boxes, e.g. a width of 889 gives
    /// each 400, puts the right box at 461 and both move buttons at 418.
    /// </summary>
    private void frmPlaylistAdd_Resize(object sender, System.EventArgs e)
    {
      gbSelect.Width = (this.Width - 89) / 2;
      gbToAdd.Width = gbSelect.Width;
      gbToAdd.Left = gbToAdd.Width + 61;
      btMoveToAdd.Left = gbToAdd.Width + 18;
      btRemoveFromAdd.Left = gbToAdd.Width + 18;
    }

    /// <summary>
    /// For each right-grid row, the first left-grid row with the same ID in column 0 is removed.
    /// The break leaves the inner loop right after RemoveAt so it does not keep enumerating the
    /// changed collection.
    /// </summary>
    void RemoveAddlist()
    {
      foreach (DataGridViewRow dr2 in dgToAdd.Rows)
      {
        foreach(DataGridViewRow dr in dgTracks.Rows)
        {
          if (dr2.Cells[0].Value.ToString() == dr.Cells[0].Value.ToString())
          {
            dgTracks.Rows.RemoveAt(dr.Cells[0].RowIndex);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Same as dgTracks_CellDoubleClick, moving matching rows from the right grid back to the left.
    /// </summary>
    private void dgToAdd_CellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
    {
      if (e.ColumnIndex == 1 || e.ColumnIndex == 3)
      {
        if (e.RowIndex >= 0)
        {
          string sSearch = dgToAdd[e.ColumnIndex, e.RowIndex].Value.ToString();
          for (int y = dgToAdd.Rows.Count - 1; y >= 0; y--)
          {
            if (dgToAdd[e.ColumnIndex, y].Value.ToString() == sSearch)
            {
              RemoveFromAdd(y);
            }
          }
        }
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Both grids get six read-only columns in matching order, which the index-based copying in
    /// MoveToAdd and RemoveFromAdd depends on.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPlaylistAdd));
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
      System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
      this.gbSelect = new System.Windows.Forms.GroupBox();
      this.btFilter = new System.Windows.Forms.Button();
      this.cboFilterColumn = new System.Windows.Forms.ComboBox();
      this.tbFilterText = new System.Windows.Forms.TextBox();
      this.dgTracks = new System.Windows.Forms.DataGridView();
      this.colSongID = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colArtist = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colAlbum = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Released = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.Genre = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.btOK = new System.Windows.Forms.Button();
      this.btCancel = new System.Windows.Forms.Button();
      this.gbToAdd = new System.Windows.Forms.GroupBox();
      this.dgToAdd = new System.Windows.Forms.DataGridView();
      this.colAddSongID = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colAddArtist = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colAddTitle = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.colAddAlbum = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.btMoveToAdd = new System.Windows.Forms.Button();
      this.btRemoveFromAdd = new System.Windows.Forms.Button();
      this.gbSelect.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgTracks)).BeginInit();
      this.gbToAdd.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgToAdd)).BeginInit();
      this.SuspendLayout();
      // 
      // gbSelect
      // 
      resources.ApplyResources(this.gbSelect, "gbSelect");
      this.gbSelect.Controls.Add(this.btFilter);
      this.gbSelect.Controls.Add(this.cboFilterColumn);
      this.gbSelect.Controls.Add(this.tbFilterText);
      this.gbSelect.Controls.Add(this.dgTracks);
      this.gbSelect.Name = "gbSelect";
      this.gbSelect.TabStop = false;
      // 
      // btFilter
      // 
      this.btFilter.Image = icons.magnifier;
      resources.ApplyResources(this.btFilter, "btFilter");
      this.btFilter.Name = "btFilter";
      this.btFilter.UseVisualStyleBackColor = true;
      this.btFilter.Click += new System.EventHandler(this.btFilter_Click);
      // 
      // cboFilterColumn
      // 
      this.cboFilterColumn.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboFilterColumn.FormattingEnabled = true;
      this.cboFilterColumn.Items.AddRange(new object[] {
            resources.GetString("cboFilterColumn.Items"),
            resources.GetString("cboFilterColumn.Items1"),
            resources.GetString("cboFilterColumn.Items2"),
            resources.GetString("cboFilterColumn.Items3"),
            resources.GetString("cboFilterColumn.Items4")});
      resources.ApplyResources(this.cboFilterColumn, "cboFilterColumn");
      this.cboFilterColumn.Name = "cboFilterColumn";
      // 
      // tbFilterText
      // 
      resources.ApplyResources(this.tbFilterText, "tbFilterText");
      this.tbFilterText.Name = "tbFilterText";
      // 
      // dgTracks
      // 
      this.dgTracks.AllowUserToAddRows = false;
      this.dgTracks.AllowUserToDeleteRows = false;
      this.dgTracks.AllowUserToResizeRows = false;
      dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.dgTracks.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle2;
      resources.ApplyResources(this.dgTracks, "dgTracks");
      this.dgTracks.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
      this.dgTracks.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgTracks.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colSongID,
            this.colArtist,
            this.colTitle,
            this.colAlbum,
            this.Released,
            this.Genre});
      this.dgTracks.Name = "dgTracks";
      this.dgTracks.RowHeadersVisible = false;
      this.dgTracks.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgTracks_CellDoubleClick);
      // 
      // colSongID
      // 
      this.colSongID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.colSongID, "colSongID");
      this.colSongID.Name = "colSongID";
      this.colSongID.ReadOnly = true;
      // 
      // colArtist
      // 
      this.colArtist.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.colArtist, "colArtist");
      this.colArtist.Name = "colArtist";
      this.colArtist.ReadOnly = true;
      // 
      // colTitle
      // 
      this.colTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.colTitle, "colTitle");
      this.colTitle.Name = "colTitle";
      this.colTitle.ReadOnly = true;
      // 
      // colAlbum
      // 
      this.colAlbum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.colAlbum, "colAlbum");
      this.colAlbum.Name = "colAlbum";
      this.colAlbum.ReadOnly = true;
      // 
      // Released
      // 
      this.Released.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.Released, "Released");
      this.Released.Name = "Released";
      this.Released.ReadOnly = true;
      // 
      // Genre
      // 
      this.Genre.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.Genre, "Genre");
      this.Genre.Name = "Genre";
      this.Genre.ReadOnly = true;
      // 
      // btOK
      // 
      resources.ApplyResources(this.btOK, "btOK");
      this.btOK.Name = "btOK";
      this.btOK.UseVisualStyleBackColor = true;
      this.btOK.Click += new System.EventHandler(this.btOK_Click);
      // 
      // btCancel
      // 
      resources.ApplyResources(this.btCancel, "btCancel");
      this.btCancel.Name = "btCancel";
      this.btCancel.UseVisualStyleBackColor = true;
      this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
      // 
      // gbToAdd
      // 
      resources.ApplyResources(this.gbToAdd, "gbToAdd");
      this.gbToAdd.Controls.Add(this.dgToAdd);
      this.gbToAdd.Name = "gbToAdd";
      this.gbToAdd.TabStop = false;
      // 
      // dgToAdd
      // 
      this.dgToAdd.AllowUserToAddRows = false;
      this.dgToAdd.AllowUserToDeleteRows = false;
      this.dgToAdd.AllowUserToResizeRows = false;
      dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
      this.dgToAdd.AlternatingRowsDefaultCellStyle = dataGridViewCellStyle3;
      resources.ApplyResources(this.dgToAdd, "dgToAdd");
      this.dgToAdd.BackgroundColor = System.Drawing.SystemColors.ButtonFace;
      this.dgToAdd.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgToAdd.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAddSongID,
            this.colAddArtist,
            this.colAddTitle,
            this.colAddAlbum,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2});
      this.dgToAdd.Name = "dgToAdd";
      this.dgToAdd.RowHeadersVisible = false;
      this.dgToAdd.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgToAdd_CellDoubleClick);
      // 
      // colAddSongID
      // 
      this.colAddSongID.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.colAddSongID, "colAddSongID");
      this.colAddSongID.Name = "colAddSongID";
      this.colAddSongID.ReadOnly = true;
      // 
      // colAddArtist
      // 
      this.colAddArtist.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.colAddArtist, "colAddArtist");
      this.colAddArtist.Name = "colAddArtist";
      this.colAddArtist.ReadOnly = true;
      // 
      // colAddTitle
      // 
      this.colAddTitle.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.colAddTitle, "colAddTitle");
      this.colAddTitle.Name = "colAddTitle";
      this.colAddTitle.ReadOnly = true;
      // 
      // colAddAlbum
      // 
      this.colAddAlbum.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.colAddAlbum, "colAddAlbum");
      this.colAddAlbum.Name = "colAddAlbum";
      this.colAddAlbum.ReadOnly = true;
      // 
      // dataGridViewTextBoxColumn1
      // 
      this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
      this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
      this.dataGridViewTextBoxColumn1.ReadOnly = true;
      // 
      // dataGridViewTextBoxColumn2
      // 
      this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
      resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
      this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
      this.dataGridViewTextBoxColumn2.ReadOnly = true;
      // 
      // btMoveToAdd
      // 
      resources.ApplyResources(this.btMoveToAdd, "btMoveToAdd");
      this.btMoveToAdd.Name = "btMoveToAdd";
      this.btMoveToAdd.UseVisualStyleBackColor = true;
      this.btMoveToAdd.Click += new System.EventHandler(this.btMoveToAdd_Click);
      // 
      // btRemoveFromAdd
      // 
      resources.ApplyResources(this.btRemoveFromAdd, "btRemoveFromAdd");
      this.btRemoveFromAdd.Name = "btRemoveFromAdd";
      this.btRemoveFromAdd.UseVisualStyleBackColor = true;
      this.btRemoveFromAdd.Click += new System.EventHandler(this.btRemoveFromAdd_Click);
      // 
      // frmPlaylistAdd
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.btRemoveFromAdd);
      this.Controls.Add(this.btMoveToAdd);
      this.Controls.Add(this.gbToAdd);
      this.Controls.Add(this.btCancel);
      this.Controls.Add(this.btOK);
      this.Controls.Add(this.gbSelect);
      this.Name = "frmPlaylistAdd";
      this.Shown += new System.EventHandler(this.frmPlaylistAdd_Shown);
      this.Resize += new System.EventHandler(this.frmPlaylistAdd_Resize);
      this.gbSelect.ResumeLayout(false);
      this.gbSelect.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.dgTracks)).EndInit();
      this.gbToAdd.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.dgToAdd)).EndInit();
      this.ResumeLayout(false);

    }
  }
}
