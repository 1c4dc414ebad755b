using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Data;
using System.Data.SQLite;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics.Eventing.Reader;

namespace NMJToolbox2
{
public partial class frmMainUI : Form
  {
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainUI));
            System.Windows.Forms.DataGridViewCellStyle playListAlternatingRowStyle = new System.Windows.Forms.DataGridViewCellStyle();
            label27.Name = "label27";
            resources.ApplyResources(this.lblHiddenRuntimeSecs, "lblHiddenRuntimeSecs");
            this.lblHiddenRuntimeSecs.Name = "lblHiddenRuntimeSecs";
            resources.ApplyResources(this.tbMediaFPS, "tbMediaFPS");
            this.tbMediaFPS.Name = "tbMediaFPS";
            resources.ApplyResources(this.label20, "label20");
            this.label20.Name = "label20";
            resources.ApplyResources(this.label21, "label21");
            this.label21.Name = "label21";
            resources.ApplyResources(this.tbMediaFileSize, "tbMediaFileSize");
            this.tbMediaFileSize.Name = "tbMediaFileSize";
            resources.ApplyResources(this.tbMediaSystem, "tbMediaSystem");
            this.tbMediaSystem.Name = "tbMediaSystem";
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            resources.ApplyResources(this.label16, "label16");
            this.label16.Name = "label16";
            resources.ApplyResources(this.label15, "label15");
            this.label15.Name = "label15";
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this.tbMediaWidth, "tbMediaWidth");
            this.tbMediaWidth.Name = "tbMediaWidth";
            this.tbMediaWidth.Leave += new System.EventHandler(this.tbMediaWidth_Leave);
            resources.ApplyResources(this.tbMediaResolution, "tbMediaResolution");
            this.tbMediaResolution.Name = "tbMediaResolution";
            resources.ApplyResources(this.tbMediaHeight, "tbMediaHeight");
            this.tbMediaHeight.Name = "tbMediaHeight";
            this.tbMediaHeight.Leave += new System.EventHandler(this.tbMediaHeight_Leave);
            resources.ApplyResources(this.tbMediaAspect, "tbMediaAspect");
            this.tbMediaAspect.Name = "tbMediaAspect";
            // 
            // panelVideoTitle
            // 
            resources.ApplyResources(this.panelVideoTitle, "panelVideoTitle");
            this.panelVideoTitle.Controls.Add(this.gbMovieDetails);
            this.panelVideoTitle.Controls.Add(this.gbGenre);
            this.panelVideoTitle.Controls.Add(this.gbKeywords);
            this.panelVideoTitle.Controls.Add(this.gbMovieCast);
            this.panelVideoTitle.Controls.Add(this.gbSynopsis);
            this.panelVideoTitle.Controls.Add(this.gbNMJParameters);
            this.panelVideoTitle.Name = "panelVideoTitle";
            // 
            // gbMovieDetails
            // 
            resources.ApplyResources(this.gbMovieDetails, "gbMovieDetails");
            this.gbMovieDetails.Controls.Add(this.nudMovieMins);
            this.gbMovieDetails.Controls.Add(this.nudMovieSecs);
            this.gbMovieDetails.Controls.Add(this.nudMovieHours);
            this.gbMovieDetails.Controls.Add(this.btTMDB);
            this.gbMovieDetails.Controls.Add(this.btIMDB);
            this.gbMovieDetails.Controls.Add(this.lbHiddenShowRuntime);
            this.gbMovieDetails.Controls.Add(this.dtiReleaseDate);
            this.gbMovieDetails.Controls.Add(this.label9);
            this.gbMovieDetails.Controls.Add(this.label7);
            this.gbMovieDetails.Controls.Add(this.label8);
            this.gbMovieDetails.Controls.Add(this.tbShowYear);
            this.gbMovieDetails.Controls.Add(this.label6);
            this.gbMovieDetails.Controls.Add(this.label10);
            this.gbMovieDetails.Controls.Add(this.label11);
            this.gbMovieDetails.Controls.Add(this.tbShowContentID);
            this.gbMovieDetails.Controls.Add(this.tbShowIMDBID);
            this.gbMovieDetails.Controls.Add(this.label5);
            this.gbMovieDetails.Controls.Add(this.label4);
            this.gbMovieDetails.Controls.Add(this.tbShowSearchTitle);
            this.gbMovieDetails.Controls.Add(this.tbCertificate);
            this.gbMovieDetails.Controls.Add(this.tbShowRating);
            this.gbMovieDetails.Name = "gbMovieDetails";
            this.gbMovieDetails.TabStop = false;
            // 
            // nudMovieMins
            // 
            resources.ApplyResources(this.nudMovieMins, "nudMovieMins");
            this.nudMovieMins.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudMovieMins.Name = "nudMovieMins";
            // 
            // nudMovieSecs
            // 
            resources.ApplyResources(this.nudMovieSecs, "nudMovieSecs");
            this.nudMovieSecs.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudMovieSecs.Name = "nudMovieSecs";
            // 
            // nudMovieHours
            // 
            resources.ApplyResources(this.nudMovieHours, "nudMovieHours");
            this.nudMovieHours.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.nudMovieHours.Name = "nudMovieHours";
            // 
            // btTMDB
            // 
            this.btTMDB.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btTMDB, "btTMDB");
            this.btTMDB.Name = "btTMDB";
            this.btTMDB.UseVisualStyleBackColor = false;
            this.btTMDB.Click += new System.EventHandler(this.btTMDB_Click);
            // 
            // btIMDB
            // 
            this.btIMDB.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btIMDB, "btIMDB");
            this.btIMDB.Name = "btIMDB";
            this.btIMDB.UseVisualStyleBackColor = false;
            this.btIMDB.Click += new System.EventHandler(this.btIMDB_Click);
            // 
            // lbHiddenShowRuntime
            // 
            resources.ApplyResources(this.lbHiddenShowRuntime, "lbHiddenShowRuntime");
            this.lbHiddenShowRuntime.Name = "lbHiddenShowRuntime";
            // 
            // dtiReleaseDate
            // 
            resources.ApplyResources(this.dtiReleaseDate, "dtiReleaseDate");
            this.dtiReleaseDate.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtiReleaseDate.Name = "dtiReleaseDate";
            this.dtiReleaseDate.ValueChanged += new System.EventHandler(this.dateTimePicker1_ValueChanged);
            // 
            // label9
            // 
            resources.ApplyResources(this.label9, "label9");
            this.label9.Name = "label9";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // tbShowYear
            // 
            resources.ApplyResources(this.tbShowYear, "tbShowYear");
            this.tbShowYear.Name = "tbShowYear";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.Name = "label10";
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.Name = "label11";
            // 
            // tbShowContentID
            // 
            resources.ApplyResources(this.tbShowContentID, "tbShowContentID");
            this.tbShowContentID.Name = "tbShowContentID";
            // 
            // tbShowIMDBID
            // 
            resources.ApplyResources(this.tbShowIMDBID, "tbShowIMDBID");
            this.tbShowIMDBID.Name = "tbShowIMDBID";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // tbShowSearchTitle
            // 
            resources.ApplyResources(this.tbShowSearchTitle, "tbShowSearchTitle");
            this.tbShowSearchTitle.Name = "tbShowSearchTitle";
            this.tbShowSearchTitle.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbShowSearchTitle_KeyDown);
            this.tbShowSearchTitle.Leave += new System.EventHandler(this.tbShowSearchTitle_Leave);
            // 
            // tbCertificate
            // 
            resources.ApplyResources(this.tbCertificate, "tbCertificate");
            this.tbCertificate.Name = "tbCertificate";
            // 
            // tbShowRating
            // 
            resources.ApplyResources(this.tbShowRating, "tbShowRating");
            this.tbShowRating.Name = "tbShowRating";
            // 
            // gbGenre
            // 
            resources.ApplyResources(this.gbGenre, "gbGenre");
            this.gbGenre.Controls.Add(this.rtbMovieGenre);
            this.gbGenre.Name = "gbGenre";
            this.gbGenre.TabStop = false;
            // 
            // rtbMovieGenre
            // 
            resources.ApplyResources(this.rtbMovieGenre, "rtbMovieGenre");
            this.rtbMovieGenre.Name = "rtbMovieGenre";
            this.rtbMovieGenre.ReadOnly = true;
            this.rtbMovieGenre.DoubleClick += new System.EventHandler(this.rtbMovieGenre_DoubleClick);
            // 
            // gbKeywords
            // 
            resources.ApplyResources(this.gbKeywords, "gbKeywords");
            this.gbKeywords.Controls.Add(this.rtbMovieKeywords);
            this.gbKeywords.Name = "gbKeywords";
            this.gbKeywords.TabStop = false;
            // 
            // rtbMovieKeywords
            // 
            resources.ApplyResources(this.rtbMovieKeywords, "rtbMovieKeywords");
            this.rtbMovieKeywords.Name = "rtbMovieKeywords";
            this.rtbMovieKeywords.ReadOnly = true;
            this.rtbMovieKeywords.DoubleClick += new System.EventHandler(this.rtbMovieKeywords_DoubleClick);
            // 
            // gbMovieCast
            // 
            resources.ApplyResources(this.gbMovieCast, "gbMovieCast");
            this.gbMovieCast.Controls.Add(this.rtbMovieCast);
            this.gbMovieCast.Name = "gbMovieCast";
            this.gbMovieCast.TabStop = false;
            // 
            // rtbMovieCast
            // 
            resources.ApplyResources(this.rtbMovieCast, "rtbMovieCast");
            this.rtbMovieCast.Name = "rtbMovieCast";
            this.rtbMovieCast.ReadOnly = true;
            this.rtbMovieCast.DoubleClick += new System.EventHandler(this.rtbMovieCast_DoubleClick);
            // 
            // gbSynopsis
            // 
            resources.ApplyResources(this.gbSynopsis, "gbSynopsis");
            this.gbSynopsis.Controls.Add(this.tbSynopsis);
            this.gbSynopsis.Name = "gbSynopsis";
            this.gbSynopsis.TabStop = false;
            // 
            // tbSynopsis
            // 
            resources.ApplyResources(this.tbSynopsis, "tbSynopsis");
            this.tbSynopsis.Name = "tbSynopsis";
            // 
            // gbNMJParameters
            // 
            resources.ApplyResources(this.gbNMJParameters, "gbNMJParameters");
            this.gbNMJParameters.Controls.Add(this.tbMoviePlayCount);
            this.gbNMJParameters.Controls.Add(this.label48);
            this.gbNMJParameters.Controls.Add(this.label24);
            this.gbNMJParameters.Controls.Add(this.tbShowID);
            this.gbNMJParameters.Controls.Add(this.cboShowUpdateState);
            this.gbNMJParameters.Controls.Add(this.cboShowTitleType);
            this.gbNMJParameters.Controls.Add(this.label14);
            this.gbNMJParameters.Controls.Add(this.label13);
            this.gbNMJParameters.Controls.Add(this.label12);
            this.gbNMJParameters.Controls.Add(this.tbShowTotalItems);
            this.gbNMJParameters.Name = "gbNMJParameters";
            this.gbNMJParameters.TabStop = false;
            // 
            // tbMoviePlayCount
            // 
            resources.ApplyResources(this.tbMoviePlayCount, "tbMoviePlayCount");
            this.tbMoviePlayCount.Name = "tbMoviePlayCount";
            this.tbMoviePlayCount.TextChanged += new System.EventHandler(this.tbMoviePlayCount_TextChanged);
            // 
            // label48
            // 
            resources.ApplyResources(this.label48, "label48");
            this.label48.Name = "label48";
            // 
            // label24
            // 
            resources.ApplyResources(this.label24, "label24");
            this.label24.Name = "label24";
            // 
            // tbShowID
            // 
            resources.ApplyResources(this.tbShowID, "tbShowID");
            this.tbShowID.Name = "tbShowID";
            // 
            // cboShowUpdateState
            // 
            this.cboShowUpdateState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboShowUpdateState.FormattingEnabled = true;
            this.cboShowUpdateState.Items.AddRange(new object[] {
            resources.GetString("cboShowUpdateState.Items"),
            resources.GetString("cboShowUpdateState.Items1"),
            resources.GetString("cboShowUpdateState.Items2"),
            resources.GetString("cboShowUpdateState.Items3"),
            resources.GetString("cboShowUpdateState.Items4"),
            resources.GetString("cboShowUpdateState.Items5")});
            resources.ApplyResources(this.cboShowUpdateState, "cboShowUpdateState");
            this.cboShowUpdateState.Name = "cboShowUpdateState";
            // 
            // cboShowTitleType
            // 
            this.cboShowTitleType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboShowTitleType.FormattingEnabled = true;
            this.cboShowTitleType.Items.AddRange(new object[] {
            resources.GetString("cboShowTitleType.Items"),
            resources.GetString("cboShowTitleType.Items1"),
            resources.GetString("cboShowTitleType.Items2"),
            resources.GetString("cboShowTitleType.Items3"),
            resources.GetString("cboShowTitleType.Items4"),
            resources.GetString("cboShowTitleType.Items5"),
            resources.GetString("cboShowTitleType.Items6")});
            resources.ApplyResources(this.cboShowTitleType, "cboShowTitleType");
            this.cboShowTitleType.Name = "cboShowTitleType";
            this.cboShowTitleType.SelectedIndexChanged += new System.EventHandler(this.cboShowTitleType_SelectedIndexChanged);
            // 
            // label14
            // 
            resources.ApplyResources(this.label14, "label14");
            this.label14.Name = "label14";
            // 
            // label13
            // 
            resources.ApplyResources(this.label13, "label13");
            this.label13.Name = "label13";
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // tbShowTotalItems
            // 
            resources.ApplyResources(this.tbShowTotalItems, "tbShowTotalItems");
            this.tbShowTotalItems.Name = "tbShowTotalItems";
            // 
            // tpTV
            // 
            this.tpTV.BackColor = System.Drawing.SystemColors.Control;
            this.tpTV.Controls.Add(this.panelSeries);
            this.tpTV.Controls.Add(this.panelEpInfo);
            resources.ApplyResources(this.tpTV, "tpTV");
            this.tpTV.Name = "tpTV";
            // 
            // panelSeries
            // 
            resources.ApplyResources(this.panelSeries, "panelSeries");
            this.panelSeries.BackColor = System.Drawing.SystemColors.Control;
            this.panelSeries.Controls.Add(this.gbTVKeywords);
            this.panelSeries.Controls.Add(this.gbTVGenres);
            this.panelSeries.Controls.Add(this.gbTVShowCast);
            this.panelSeries.Controls.Add(this.gbTVShowSynopsis);
            this.panelSeries.Controls.Add(this.groupBox8);
            this.panelSeries.Name = "panelSeries";
            // 
            // gbTVKeywords
            // 
            this.gbTVKeywords.Controls.Add(this.rtbTVShowKeywords);
            resources.ApplyResources(this.gbTVKeywords, "gbTVKeywords");
            this.gbTVKeywords.Name = "gbTVKeywords";
            this.gbTVKeywords.TabStop = false;
            // 
            // rtbTVShowKeywords
            // 
            resources.ApplyResources(this.rtbTVShowKeywords, "rtbTVShowKeywords");
            this.rtbTVShowKeywords.Name = "rtbTVShowKeywords";
            this.rtbTVShowKeywords.ReadOnly = true;
            this.rtbTVShowKeywords.DoubleClick += new System.EventHandler(this.rtbTVShowKeywords_DoubleClick);
            // 
            // gbTVGenres
            // 
            this.gbTVGenres.Controls.Add(this.rtbTVShowGenres);
            resources.ApplyResources(this.gbTVGenres, "gbTVGenres");
            this.gbTVGenres.Name = "gbTVGenres";
            this.gbTVGenres.TabStop = false;
            // 
            // rtbTVShowGenres
            // 
            resources.ApplyResources(this.rtbTVShowGenres, "rtbTVShowGenres");
            this.rtbTVShowGenres.Name = "rtbTVShowGenres";
            this.rtbTVShowGenres.ReadOnly = true;
            this.rtbTVShowGenres.DoubleClick += new System.EventHandler(this.rtbTVShowGenres_DoubleClick);
            // 
            // gbTVShowCast
            // 
            this.gbTVShowCast.Controls.Add(this.rtbTVShowCast);
            resources.ApplyResources(this.gbTVShowCast, "gbTVShowCast");
            this.gbTVShowCast.Name = "gbTVShowCast";
            this.gbTVShowCast.TabStop = false;
            // 
            // rtbTVShowCast
            // 
            resources.ApplyResources(this.rtbTVShowCast, "rtbTVShowCast");
            this.rtbTVShowCast.Name = "rtbTVShowCast";
            this.rtbTVShowCast.ReadOnly = true;
            this.rtbTVShowCast.DoubleClick += new System.EventHandler(this.rtbTVShowCast_DoubleClick);
            // 
            // gbTVShowSynopsis
            // 
            this.gbTVShowSynopsis.Controls.Add(this.tbSeriesSynopsis);
            resources.ApplyResources(this.gbTVShowSynopsis, "gbTVShowSynopsis");
            this.gbTVShowSynopsis.Name = "gbTVShowSynopsis";
            this.gbTVShowSynopsis.TabStop = false;
            // 
            // tbSeriesSynopsis
            // 
            resources.ApplyResources(this.tbSeriesSynopsis, "tbSeriesSynopsis");
            this.tbSeriesSynopsis.Name = "tbSeriesSynopsis";
            // 
            // groupBox8
            // 
            resources.ApplyResources(this.groupBox8, "groupBox8");
            this.groupBox8.Controls.Add(this.btLaunchTVDB);
            this.groupBox8.Controls.Add(this.btLaunchTVIMDB);
            this.groupBox8.Controls.Add(this.nudSeasonNo);
            this.groupBox8.Controls.Add(this.lblSeasonNo);
            this.groupBox8.Controls.Add(this.label30);
            this.groupBox8.Controls.Add(this.label25);
            this.groupBox8.Controls.Add(this.tbSeriesContentID);
            this.groupBox8.Controls.Add(this.dateSeriesRelease);
            this.groupBox8.Controls.Add(this.tbSeriesShowID);
            this.groupBox8.Controls.Add(this.label31);
            this.groupBox8.Controls.Add(this.label29);
            this.groupBox8.Controls.Add(this.label28);
            this.groupBox8.Controls.Add(this.tbSeriesIMDBID);
            this.groupBox8.Controls.Add(this.tbSeriesTotalItems);
            this.groupBox8.Controls.Add(this.label32);
            this.groupBox8.Controls.Add(this.tbSeriesYear);
            this.groupBox8.Controls.Add(this.label34);
            this.groupBox8.Controls.Add(this.label35);
            this.groupBox8.Controls.Add(this.label36);
            this.groupBox8.Controls.Add(this.tbSeriesSearchText);
            this.groupBox8.Controls.Add(this.tbSeriesCert);
            this.groupBox8.Controls.Add(this.tbSeriesRating);
            this.groupBox8.Name = "groupBox8";
            this.groupBox8.TabStop = false;
            // 
            // btLaunchTVDB
            // 
            this.btLaunchTVDB.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btLaunchTVDB, "btLaunchTVDB");
            this.btLaunchTVDB.Name = "btLaunchTVDB";
            this.btLaunchTVDB.UseVisualStyleBackColor = false;
            this.btLaunchTVDB.Click += new System.EventHandler(this.btLaunchTVDB_Click);
            // 
            // btLaunchTVIMDB
            // 
            this.btLaunchTVIMDB.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.btLaunchTVIMDB, "btLaunchTVIMDB");
            this.btLaunchTVIMDB.Name = "btLaunchTVIMDB";
            this.btLaunchTVIMDB.UseVisualStyleBackColor = false;
            this.btLaunchTVIMDB.Click += new System.EventHandler(this.btLaunchTVIMDB_Click);
            // 
            // nudSeasonNo
            // 
            resources.ApplyResources(this.nudSeasonNo, "nudSeasonNo");
            this.nudSeasonNo.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            this.nudSeasonNo.Name = "nudSeasonNo";
            this.nudSeasonNo.Enter += new System.EventHandler(this.nudSeasonNo_Enter);
            this.nudSeasonNo.KeyUp += new System.Windows.Forms.KeyEventHandler(this.nudSeasonNo_KeyUp);
            this.nudSeasonNo.Leave += new System.EventHandler(this.nudSeasonNo_Leave);
            // 
            // lblSeasonNo
            // 
            resources.ApplyResources(this.lblSeasonNo, "lblSeasonNo");
            this.lblSeasonNo.Name = "lblSeasonNo";
            // 
            // label30
            // 
            resources.ApplyResources(this.label30, "label30");
            this.label30.Name = "label30";
            // 
            // label25
            // 
            resources.ApplyResources(this.label25, "label25");
            this.label25.Name = "label25";
            // 
            // tbSeriesContentID
            // 
            resources.ApplyResources(this.tbSeriesContentID, "tbSeriesContentID");
            this.tbSeriesContentID.Name = "tbSeriesContentID";
            // 
            // dateSeriesRelease
            // 
            resources.ApplyResources(this.dateSeriesRelease, "dateSeriesRelease");
            this.dateSeriesRelease.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateSeriesRelease.Name = "dateSeriesRelease";
            // 
            // tbSeriesShowID
            // 
            resources.ApplyResources(this.tbSeriesShowID, "tbSeriesShowID");
            this.tbSeriesShowID.Name = "tbSeriesShowID";
            // 
            // label31
            // 
            resources.ApplyResources(this.label31, "label31");
            this.label31.Name = "label31";
            // 
            // label29
            // 
            resources.ApplyResources(this.label29, "label29");
            this.label29.Name = "label29";
            // 
            // label28
            // 
            resources.ApplyResources(this.label28, "label28");
            this.label28.Name = "label28";
            // 
            // tbSeriesIMDBID
            // 
            resources.ApplyResources(this.tbSeriesIMDBID, "tbSeriesIMDBID");
            this.tbSeriesIMDBID.Name = "tbSeriesIMDBID";
            // 
            // tbSeriesTotalItems
            // 
            resources.ApplyResources(this.tbSeriesTotalItems, "tbSeriesTotalItems");
            this.tbSeriesTotalItems.Name = "tbSeriesTotalItems";
            // 
            // label32
            // 
            resources.ApplyResources(this.label32, "label32");
            this.label32.Name = "label32";
            // 
            // tbSeriesYear
            // 
            resources.ApplyResources(this.tbSeriesYear, "tbSeriesYear");
            this.tbSeriesYear.Name = "tbSeriesYear";
            // 
            // label34
            // 
            resources.ApplyResources(this.label34, "label34");
            this.label34.Name = "label34";
            // 
            // label35
            // 
            resources.ApplyResources(this.label35, "label35");
            this.label35.Name = "label35";
            // 
            // label36
            // 
            resources.ApplyResources(this.label36, "label36");
            this.label36.Name = "label36";
            // 
            // tbSeriesSearchText
            // 
            resources.ApplyResources(this.tbSeriesSearchText, "tbSeriesSearchText");
            this.tbSeriesSearchText.Name = "tbSeriesSearchText";
            this.tbSeriesSearchText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbSeriesSearchText_KeyDown);
            this.tbSeriesSearchText.Leave += new System.EventHandler(this.tbSeriesSearchText_Leave);
            // 
            // tbSeriesCert
            // 
            resources.ApplyResources(this.tbSeriesCert, "tbSeriesCert");
            this.tbSeriesCert.Name = "tbSeriesCert";
            // 
            // tbSeriesRating
            // 
            resources.ApplyResources(this.tbSeriesRating, "tbSeriesRating");
            this.tbSeriesRating.Name = "tbSeriesRating";
            // 
            // panelEpInfo
            // 
            resources.ApplyResources(this.panelEpInfo, "panelEpInfo");
            this.panelEpInfo.BackColor = System.Drawing.SystemColors.Control;
            this.panelEpInfo.Controls.Add(this.groupBox7);
            this.panelEpInfo.Controls.Add(this.gbTVSubs);
            this.panelEpInfo.Controls.Add(this.gbEpisodeGenres);
            this.panelEpInfo.Controls.Add(this.gbEpisodeKeywords);
            this.panelEpInfo.Controls.Add(this.gbEpisodeCast);
            this.panelEpInfo.Controls.Add(this.gbEpisodeSynopsis);
            this.panelEpInfo.Name = "panelEpInfo";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.label39);
            this.groupBox7.Controls.Add(this.tbEpCodec);
            this.groupBox7.Controls.Add(this.nudEpMins);
            this.groupBox7.Controls.Add(this.nudEpSecs);
            this.groupBox7.Controls.Add(this.nudEpHours);
            this.groupBox7.Controls.Add(this.dtOriginalAired);
            this.groupBox7.Controls.Add(this.label50);
            this.groupBox7.Controls.Add(this.label49);
            this.groupBox7.Controls.Add(this.tbTVPlayCount);
            this.groupBox7.Controls.Add(this.tbEpisodeNo);
            this.groupBox7.Controls.Add(this.label47);
            this.groupBox7.Controls.Add(this.tbEpisodeCert);
            this.groupBox7.Controls.Add(this.label46);
            this.groupBox7.Controls.Add(this.label3);
            this.groupBox7.Controls.Add(this.label37);
            this.groupBox7.Controls.Add(this.tbEpContentID);
            this.groupBox7.Controls.Add(this.label26);
            this.groupBox7.Controls.Add(this.tbEpFPS);
            this.groupBox7.Controls.Add(this.tbSeriesMediaPath);
            this.groupBox7.Controls.Add(this.label33);
            this.groupBox7.Controls.Add(this.label38);
            this.groupBox7.Controls.Add(this.tbEpFileSize);
            this.groupBox7.Controls.Add(this.tbEpSystem);
            this.groupBox7.Controls.Add(this.label40);
            this.groupBox7.Controls.Add(this.label41);
            this.groupBox7.Controls.Add(this.label42);
            this.groupBox7.Controls.Add(this.label43);
            this.groupBox7.Controls.Add(this.label44);
            this.groupBox7.Controls.Add(this.label45);
            this.groupBox7.Controls.Add(this.tbEpWidth);
            this.groupBox7.Controls.Add(this.tbEpResolution);
            this.groupBox7.Controls.Add(this.tbEpHeight);
            this.groupBox7.Controls.Add(this.tbEpAspect);
            this.groupBox7.Controls.Add(this.tbEpIMDBID);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // label39
            // 
            resources.ApplyResources(this.label39, "label39");
            this.label39.Name = "label39";
            // 
            // tbEpCodec
            // 
            resources.ApplyResources(this.tbEpCodec, "tbEpCodec");
            this.tbEpCodec.Name = "tbEpCodec";
            // 
            // nudEpMins
            // 
            resources.ApplyResources(this.nudEpMins, "nudEpMins");
            this.nudEpMins.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudEpMins.Name = "nudEpMins";
            // 
            // nudEpSecs
            // 
            resources.ApplyResources(this.nudEpSecs, "nudEpSecs");
            this.nudEpSecs.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudEpSecs.Name = "nudEpSecs";
            // 
            // nudEpHours
            // 
            resources.ApplyResources(this.nudEpHours, "nudEpHours");
            this.nudEpHours.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.nudEpHours.Name = "nudEpHours";
            // 
            // dtOriginalAired
            // 
            resources.ApplyResources(this.dtOriginalAired, "dtOriginalAired");
            this.dtOriginalAired.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtOriginalAired.Name = "dtOriginalAired";
            // 
            // label50
            // 
            resources.ApplyResources(this.label50, "label50");
            this.label50.Name = "label50";
            // 
            // label49
            // 
            resources.ApplyResources(this.label49, "label49");
            this.label49.Name = "label49";
            // 
            // tbTVPlayCount
            // 
            resources.ApplyResources(this.tbTVPlayCount, "tbTVPlayCount");
            this.tbTVPlayCount.Name = "tbTVPlayCount";
            // 
            // tbEpisodeNo
            // 
            resources.ApplyResources(this.tbEpisodeNo, "tbEpisodeNo");
            this.tbEpisodeNo.Name = "tbEpisodeNo";
            this.tbEpisodeNo.Leave += new System.EventHandler(this.tbEpisodeNo_Leave);
            // 
            // label47
            // 
            resources.ApplyResources(this.label47, "label47");
            this.label47.Name = "label47";
            // 
            // tbEpisodeCert
            // 
            resources.ApplyResources(this.tbEpisodeCert, "tbEpisodeCert");
            this.tbEpisodeCert.Name = "tbEpisodeCert";
            // 
            // label46
            // 
            resources.ApplyResources(this.label46, "label46");
            this.label46.Name = "label46";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label37
            // 
            resources.ApplyResources(this.label37, "label37");
            this.label37.Name = "label37";
            // 
            // tbEpContentID
            // 
            resources.ApplyResources(this.tbEpContentID, "tbEpContentID");
            this.tbEpContentID.Name = "tbEpContentID";
            // 
            // label26
            // 
            resources.ApplyResources(this.label26, "label26");
            this.label26.Name = "label26";
            // 
            // tbEpFPS
            // 
            resources.ApplyResources(this.tbEpFPS, "tbEpFPS");
            this.tbEpFPS.Name = "tbEpFPS";
            // 
            // tbSeriesMediaPath
            // 
            resources.ApplyResources(this.tbSeriesMediaPath, "tbSeriesMediaPath");
            this.tbSeriesMediaPath.Name = "tbSeriesMediaPath";
            this.tbSeriesMediaPath.ReadOnly = true;
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // label38
            // 
            resources.ApplyResources(this.label38, "label38");
            this.label38.Name = "label38";
            // 
            // tbEpFileSize
            // 
            resources.ApplyResources(this.tbEpFileSize, "tbEpFileSize");
            this.tbEpFileSize.Name = "tbEpFileSize";
            // 
            // tbEpSystem
            // 
            resources.ApplyResources(this.tbEpSystem, "tbEpSystem");
            this.tbEpSystem.Name = "tbEpSystem";
            // 
            // label40
            // 
            resources.ApplyResources(this.label40, "label40");
            this.label40.Name = "label40";
            // 
            // label41
            // 
            resources.ApplyResources(this.label41, "label41");
            this.label41.Name = "label41";
            // 
            // label42
            // 
            resources.ApplyResources(this.label42, "label42");
            this.label42.Name = "label42";
            // 
            // label43
            // 
            resources.ApplyResources(this.label43, "label43");
            this.label43.Name = "label43";
            // 
            // label44
            // 
            resources.ApplyResources(this.label44, "label44");
            this.label44.Name = "label44";
            // 
            // label45
            // 
            resources.ApplyResources(this.label45, "label45");
            this.label45.Name = "label45";
            // 
            // tbEpWidth
            // 
            resources.ApplyResources(this.tbEpWidth, "tbEpWidth");
            this.tbEpWidth.Name = "tbEpWidth";
            this.tbEpWidth.Leave += new System.EventHandler(this.tbEpWidth_Leave);
            // 
            // tbEpResolution
            // 
            resources.ApplyResources(this.tbEpResolution, "tbEpResolution");
            this.tbEpResolution.Name = "tbEpResolution";
            // 
            // tbEpHeight
            // 
            resources.ApplyResources(this.tbEpHeight, "tbEpHeight");
            this.tbEpHeight.Name = "tbEpHeight";
            this.tbEpHeight.Leave += new System.EventHandler(this.tbEpHeight_Leave);
            // 
            // tbEpAspect
            // 
            resources.ApplyResources(this.tbEpAspect, "tbEpAspect");
            this.tbEpAspect.Name = "tbEpAspect";
            // 
            // tbEpIMDBID
            // 
            resources.ApplyResources(this.tbEpIMDBID, "tbEpIMDBID");
            this.tbEpIMDBID.Name = "tbEpIMDBID";
            // 
            // gbTVSubs
            // 
            resources.ApplyResources(this.gbTVSubs, "gbTVSubs");
            this.gbTVSubs.Controls.Add(this.rtbTVSubs);
            this.gbTVSubs.Name = "gbTVSubs";
            this.gbTVSubs.TabStop = false;
            // 
            // rtbTVSubs
            // 
            resources.ApplyResources(this.rtbTVSubs, "rtbTVSubs");
            this.rtbTVSubs.Name = "rtbTVSubs";
            this.rtbTVSubs.ReadOnly = true;
            this.rtbTVSubs.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rtbTVSubs_MouseDoubleClick);
            // 
            // gbEpisodeGenres
            // 
            this.gbEpisodeGenres.Controls.Add(this.rtbTVEpisodeGenres);
            resources.ApplyResources(this.gbEpisodeGenres, "gbEpisodeGenres");
            this.gbEpisodeGenres.Name = "gbEpisodeGenres";
            this.gbEpisodeGenres.TabStop = false;
            // 
            // rtbTVEpisodeGenres
            // 
            resources.ApplyResources(this.rtbTVEpisodeGenres, "rtbTVEpisodeGenres");
            this.rtbTVEpisodeGenres.Name = "rtbTVEpisodeGenres";
            this.rtbTVEpisodeGenres.ReadOnly = true;
            this.rtbTVEpisodeGenres.DoubleClick += new System.EventHandler(this.rtbTVEpisodeGenres_DoubleClick);
            // 
            // gbEpisodeKeywords
            // 
            this.gbEpisodeKeywords.Controls.Add(this.rtbTVEpisodeKeywords);
            resources.ApplyResources(this.gbEpisodeKeywords, "gbEpisodeKeywords");
            this.gbEpisodeKeywords.Name = "gbEpisodeKeywords";
            this.gbEpisodeKeywords.TabStop = false;
            // 
            // rtbTVEpisodeKeywords
            // 
            resources.ApplyResources(this.rtbTVEpisodeKeywords, "rtbTVEpisodeKeywords");
            this.rtbTVEpisodeKeywords.Name = "rtbTVEpisodeKeywords";
            this.rtbTVEpisodeKeywords.ReadOnly = true;
            this.rtbTVEpisodeKeywords.DoubleClick += new System.EventHandler(this.rtbTVEpisodeKeywords_DoubleClick);
            // 
            // gbEpisodeCast
            // 
            this.gbEpisodeCast.Controls.Add(this.rtbTVEpisodeCast);
            resources.ApplyResources(this.gbEpisodeCast, "gbEpisodeCast");
            this.gbEpisodeCast.Name = "gbEpisodeCast";
            this.gbEpisodeCast.TabStop = false;
            // 
            // rtbTVEpisodeCast
            // 
            resources.ApplyResources(this.rtbTVEpisodeCast, "rtbTVEpisodeCast");
            this.rtbTVEpisodeCast.Name = "rtbTVEpisodeCast";
            this.rtbTVEpisodeCast.ReadOnly = true;
            this.rtbTVEpisodeCast.DoubleClick += new System.EventHandler(this.rtbTVEpisodeCast_DoubleClick);
            // 
            // gbEpisodeSynopsis
            // 
            resources.ApplyResources(this.gbEpisodeSynopsis, "gbEpisodeSynopsis");
            this.gbEpisodeSynopsis.Controls.Add(this.tbEpisodeSynopsis);
            this.gbEpisodeSynopsis.Name = "gbEpisodeSynopsis";
            this.gbEpisodeSynopsis.TabStop = false;
            // 
            // tbEpisodeSynopsis
            // 
            resources.ApplyResources(this.tbEpisodeSynopsis, "tbEpisodeSynopsis");
            this.tbEpisodeSynopsis.Name = "tbEpisodeSynopsis";
            // 
            // tpMusic
            // 
            this.tpMusic.BackColor = System.Drawing.SystemColors.Control;
            this.tpMusic.Controls.Add(this.gbAlbumDetails);
            this.tpMusic.Controls.Add(this.gbTrackDetails);
            this.tpMusic.Controls.Add(this.groupBox10);
            resources.ApplyResources(this.tpMusic, "tpMusic");
            this.tpMusic.Name = "tpMusic";
            // 
            // gbAlbumDetails
            // 
            this.gbAlbumDetails.Controls.Add(this.gbAlbumGenre);
            this.gbAlbumDetails.Controls.Add(this.label66);
            this.gbAlbumDetails.Controls.Add(this.label55);
            this.gbAlbumDetails.Controls.Add(this.tbAlbumArtist);
            this.gbAlbumDetails.Controls.Add(this.label54);
            this.gbAlbumDetails.Controls.Add(this.label53);
            this.gbAlbumDetails.Controls.Add(this.label51);
            this.gbAlbumDetails.Controls.Add(this.dtpAlbumReleased);
            this.gbAlbumDetails.Controls.Add(this.tbAlbumTotalTracks);
            this.gbAlbumDetails.Controls.Add(this.tbAlbumLanguage);
            this.gbAlbumDetails.Controls.Add(this.tbAlbumSearchTitle);
            resources.ApplyResources(this.gbAlbumDetails, "gbAlbumDetails");
            this.gbAlbumDetails.Name = "gbAlbumDetails";
            this.gbAlbumDetails.TabStop = false;
            // 
            // gbAlbumGenre
            // 
            resources.ApplyResources(this.gbAlbumGenre, "gbAlbumGenre");
            this.gbAlbumGenre.Controls.Add(this.rtbAlbumGenre);
            this.gbAlbumGenre.Name = "gbAlbumGenre";
            this.gbAlbumGenre.TabStop = false;
            // 
            // rtbAlbumGenre
            // 
            resources.ApplyResources(this.rtbAlbumGenre, "rtbAlbumGenre");
            this.rtbAlbumGenre.Name = "rtbAlbumGenre";
            this.rtbAlbumGenre.ReadOnly = true;
            this.rtbAlbumGenre.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rtbAlbumGenre_MouseDoubleClick);
            // 
            // label66
            // 
            resources.ApplyResources(this.label66, "label66");
            this.label66.Name = "label66";
            // 
            // label55
            // 
            resources.ApplyResources(this.label55, "label55");
            this.label55.Name = "label55";
            // 
            // tbAlbumArtist
            // 
            resources.ApplyResources(this.tbAlbumArtist, "tbAlbumArtist");
            this.tbAlbumArtist.Name = "tbAlbumArtist";
            this.tbAlbumArtist.Enter += new System.EventHandler(this.tbAlbumArtist_Enter);
            this.tbAlbumArtist.Leave += new System.EventHandler(this.tbAlbumArtist_Leave);
            // 
            // label54
            // 
            resources.ApplyResources(this.label54, "label54");
            this.label54.Name = "label54";
            // 
            // label53
            // 
            resources.ApplyResources(this.label53, "label53");
            this.label53.Name = "label53";
            // 
            // label51
            // 
            resources.ApplyResources(this.label51, "label51");
            this.label51.Name = "label51";
            // 
            // dtpAlbumReleased
            // 
            resources.ApplyResources(this.dtpAlbumReleased, "dtpAlbumReleased");
            this.dtpAlbumReleased.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpAlbumReleased.Name = "dtpAlbumReleased";
            // 
            // tbAlbumTotalTracks
            // 
            resources.ApplyResources(this.tbAlbumTotalTracks, "tbAlbumTotalTracks");
            this.tbAlbumTotalTracks.Name = "tbAlbumTotalTracks";
            // 
            // tbAlbumLanguage
            // 
            resources.ApplyResources(this.tbAlbumLanguage, "tbAlbumLanguage");
            this.tbAlbumLanguage.Name = "tbAlbumLanguage";
            // 
            // tbAlbumSearchTitle
            // 
            resources.ApplyResources(this.tbAlbumSearchTitle, "tbAlbumSearchTitle");
            this.tbAlbumSearchTitle.Name = "tbAlbumSearchTitle";
            // 
            // gbTrackDetails
            // 
            this.gbTrackDetails.Controls.Add(this.gbTrackGenre);
            this.gbTrackDetails.Controls.Add(this.label65);
            this.gbTrackDetails.Controls.Add(this.tbTrackArtist);
            this.gbTrackDetails.Controls.Add(this.label64);
            this.gbTrackDetails.Controls.Add(this.tbTrackBitrate);
            this.gbTrackDetails.Controls.Add(this.label63);
            this.gbTrackDetails.Controls.Add(this.tbTrackNumber);
            this.gbTrackDetails.Controls.Add(this.label62);
            this.gbTrackDetails.Controls.Add(this.tbTrackSize);
            this.gbTrackDetails.Controls.Add(this.label61);
            this.gbTrackDetails.Controls.Add(this.tbTrackPlayCount);
            this.gbTrackDetails.Controls.Add(this.label60);
            this.gbTrackDetails.Controls.Add(this.tbTrackFormat);
            this.gbTrackDetails.Controls.Add(this.label59);
            this.gbTrackDetails.Controls.Add(this.tbTrackRating);
            this.gbTrackDetails.Controls.Add(this.label58);
            this.gbTrackDetails.Controls.Add(this.tbTrackPath);
            this.gbTrackDetails.Controls.Add(this.label57);
            this.gbTrackDetails.Controls.Add(this.tbTrackRuntime);
            this.gbTrackDetails.Controls.Add(this.label56);
            this.gbTrackDetails.Controls.Add(this.dtpTrackReleased);
            this.gbTrackDetails.Controls.Add(this.label52);
            this.gbTrackDetails.Controls.Add(this.tbTrackSearchTitle);
            resources.ApplyResources(this.gbTrackDetails, "gbTrackDetails");
            this.gbTrackDetails.Name = "gbTrackDetails";
            this.gbTrackDetails.TabStop = false;
            // 
            // gbTrackGenre
            // 
            resources.ApplyResources(this.gbTrackGenre, "gbTrackGenre");
            this.gbTrackGenre.Controls.Add(this.rtbTrackGenre);
            this.gbTrackGenre.Name = "gbTrackGenre";
            this.gbTrackGenre.TabStop = false;
            // 
            // rtbTrackGenre
            // 
            resources.ApplyResources(this.rtbTrackGenre, "rtbTrackGenre");
            this.rtbTrackGenre.Name = "rtbTrackGenre";
            this.rtbTrackGenre.ReadOnly = true;
            this.rtbTrackGenre.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rtbTrackGenre_MouseDoubleClick);
            // 
            // label65
            // 
            resources.ApplyResources(this.label65, "label65");
            this.label65.Name = "label65";
            // 
            // tbTrackArtist
            // 
            resources.ApplyResources(this.tbTrackArtist, "tbTrackArtist");
            this.tbTrackArtist.Name = "tbTrackArtist";
            this.tbTrackArtist.Enter += new System.EventHandler(this.tbTrackArtist_Enter);
            this.tbTrackArtist.Leave += new System.EventHandler(this.tbTrackArtist_Leave);
            // 
            // label64
            // 
            resources.ApplyResources(this.label64, "label64");
            this.label64.Name = "label64";
            // 
            // tbTrackBitrate
            // 
            resources.ApplyResources(this.tbTrackBitrate, "tbTrackBitrate");
            this.tbTrackBitrate.Name = "tbTrackBitrate";
            // 
            // label63
            // 
            resources.ApplyResources(this.label63, "label63");
            this.label63.Name = "label63";
            // 
            // tbTrackNumber
            // 
            resources.ApplyResources(this.tbTrackNumber, "tbTrackNumber");
            this.tbTrackNumber.Name = "tbTrackNumber";
            // 
            // label62
            // 
            resources.ApplyResources(this.label62, "label62");
            this.label62.Name = "label62";
            // 
            // tbTrackSize
            // 
            resources.ApplyResources(this.tbTrackSize, "tbTrackSize");
            this.tbTrackSize.Name = "tbTrackSize";
            // 
            // label61
            // 
            resources.ApplyResources(this.label61, "label61");
            this.label61.Name = "label61";
            // 
            // tbTrackPlayCount
            // 
            resources.ApplyResources(this.tbTrackPlayCount, "tbTrackPlayCount");
            this.tbTrackPlayCount.Name = "tbTrackPlayCount";
            // 
            // label60
            // 
            resources.ApplyResources(this.label60, "label60");
            this.label60.Name = "label60";
            // 
            // tbTrackFormat
            // 
            resources.ApplyResources(this.tbTrackFormat, "tbTrackFormat");
            this.tbTrackFormat.Name = "tbTrackFormat";
            // 
            // label59
            // 
            resources.ApplyResources(this.label59, "label59");
            this.label59.Name = "label59";
            // 
            // tbTrackRating
            // 
            resources.ApplyResources(this.tbTrackRating, "tbTrackRating");
            this.tbTrackRating.Name = "tbTrackRating";
            // 
            // label58
            // 
            resources.ApplyResources(this.label58, "label58");
            this.label58.Name = "label58";
            // 
            // tbTrackPath
            // 
            resources.ApplyResources(this.tbTrackPath, "tbTrackPath");
            this.tbTrackPath.Name = "tbTrackPath";
            // 
            // label57
            // 
            resources.ApplyResources(this.label57, "label57");
            this.label57.Name = "label57";
            // 
            // tbTrackRuntime
            // 
            resources.ApplyResources(this.tbTrackRuntime, "tbTrackRuntime");
            this.tbTrackRuntime.Name = "tbTrackRuntime";
            // 
            // label56
            // 
            resources.ApplyResources(this.label56, "label56");
            this.label56.Name = "label56";
            // 
            // dtpTrackReleased
            // 
            resources.ApplyResources(this.dtpTrackReleased, "dtpTrackReleased");
            this.dtpTrackReleased.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dtpTrackReleased.Name = "dtpTrackReleased";
            // 
            // label52
            // 
            resources.ApplyResources(this.label52, "label52");
            this.label52.Name = "label52";
            // 
            // tbTrackSearchTitle
            // 
            resources.ApplyResources(this.tbTrackSearchTitle, "tbTrackSearchTitle");
            this.tbTrackSearchTitle.Name = "tbTrackSearchTitle";
            // 
            // groupBox10
            // 
            this.groupBox10.Controls.Add(this.btFilterArtist);
            this.groupBox10.Controls.Add(this.cboArtistFilter);
            resources.ApplyResources(this.groupBox10, "groupBox10");
            this.groupBox10.Name = "groupBox10";
            this.groupBox10.TabStop = false;
            // 
            // btFilterArtist
            // 
            resources.ApplyResources(this.btFilterArtist, "btFilterArtist");
            this.btFilterArtist.Name = "btFilterArtist";
            this.btFilterArtist.UseVisualStyleBackColor = true;
            this.btFilterArtist.Click += new System.EventHandler(this.btFilterArtist_Click);
            // 
            // cboArtistFilter
            // 
            this.cboArtistFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboArtistFilter.FormattingEnabled = true;
            resources.ApplyResources(this.cboArtistFilter, "cboArtistFilter");
            this.cboArtistFilter.Name = "cboArtistFilter";
            this.cboArtistFilter.SelectionChangeCommitted += new System.EventHandler(this.cboArtistFilter_SelectionChangeCommitted);
            // 
            // tpPlaylists
            // 
            this.tpPlaylists.BackColor = System.Drawing.SystemColors.Control;
            this.tpPlaylists.Controls.Add(this.groupBox13);
            resources.ApplyResources(this.tpPlaylists, "tpPlaylists");
            this.tpPlaylists.Name = "tpPlaylists";
            // 
            // groupBox13
            // 
            resources.ApplyResources(this.groupBox13, "groupBox13");
            this.groupBox13.Controls.Add(this.btRemove);
            this.groupBox13.Controls.Add(this.btAdd);
            this.groupBox13.Controls.Add(this.btDown);
            this.groupBox13.Controls.Add(this.btUp);
            this.groupBox13.Controls.Add(this.dgPlaylist);
            this.groupBox13.Controls.Add(this.label69);
            this.groupBox13.Controls.Add(this.label68);
            this.groupBox13.Controls.Add(this.label67);
            this.groupBox13.Controls.Add(this.tbPlaylistTrackCount);
            this.groupBox13.Controls.Add(this.tbPlaylistPath);
            this.groupBox13.Controls.Add(this.tbPlaylistType);
            this.groupBox13.Name = "groupBox13";
            this.groupBox13.TabStop = false;
            // 
            // btRemove
            // 
            resources.ApplyResources(this.btRemove, "btRemove");
            this.btRemove.Name = "btRemove";
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // btAdd
            // 
            resources.ApplyResources(this.btAdd, "btAdd");
            this.btAdd.Name = "btAdd";
            this.btAdd.UseVisualStyleBackColor = true;
            this.btAdd.Click += new System.EventHandler(this.btAdd_Click);
            // 
            // btDown
            // 
            resources.ApplyResources(this.btDown, "btDown");
            this.btDown.Name = "btDown";
            this.btDown.UseVisualStyleBackColor = true;
            this.btDown.Click += new System.EventHandler(this.btDown_Click);
            // 
            // btUp
            // 
            resources.ApplyResources(this.btUp, "btUp");
            this.btUp.Name = "btUp";
            this.btUp.UseVisualStyleBackColor = true;
            this.btUp.Click += new System.EventHandler(this.btUp_Click);
            // 
            // dgPlaylist
            // 
            this.dgPlaylist.AllowDrop = true;
            this.dgPlaylist.AllowUserToAddRows = false;
            this.dgPlaylist.AllowUserToDeleteRows = false;
            this.dgPlaylist.AllowUserToResizeRows = false;
            playListAlternatingRowStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.dgPlaylist.AlternatingRowsDefaultCellStyle = playListAlternatingRowStyle;
            resources.ApplyResources(this.dgPlaylist, "dgPlaylist");
            this.dgPlaylist.BackgroundColor = System.Drawing.SystemColors.ControlLight;
            this.dgPlaylist.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgPlaylist.Name = "dgPlaylist";
            this.dgPlaylist.ReadOnly = true;
            this.dgPlaylist.RowHeadersVisible = false;
            this.dgPlaylist.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgPlaylist.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgPlaylist_CellClick);
            this.dgPlaylist.DragDrop += new System.Windows.Forms.DragEventHandler(this.dgPlaylist_DragDrop);
            this.dgPlaylist.DragOver += new System.Windows.Forms.DragEventHandler(this.dgPlaylist_DragOver);
            this.dgPlaylist.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgPlaylist_KeyDown);
            this.dgPlaylist.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.dgPlaylist_KeyPress);
            this.dgPlaylist.KeyUp += new System.Windows.Forms.KeyEventHandler(this.dgPlaylist_KeyUp);
            this.dgPlaylist.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgPlaylist_MouseDown);
            this.dgPlaylist.MouseMove += new System.Windows.Forms.MouseEventHandler(this.dgPlaylist_MouseMove);
            // 
            // label69
            // 
            resources.ApplyResources(this.label69, "label69");
            this.label69.Name = "label69";
            // 
            // label68
            // 
            resources.ApplyResources(this.label68, "label68");
            this.label68.Name = "label68";
            // 
            // label67
            // 
            resources.ApplyResources(this.label67, "label67");
            this.label67.Name = "label67";
            // 
            // tbPlaylistTrackCount
            // 
            resources.ApplyResources(this.tbPlaylistTrackCount, "tbPlaylistTrackCount");
            this.tbPlaylistTrackCount.Name = "tbPlaylistTrackCount";
            // 
            // tbPlaylistPath
            // 
            resources.ApplyResources(this.tbPlaylistPath, "tbPlaylistPath");
            this.tbPlaylistPath.Name = "tbPlaylistPath";
            // 
            // tbPlaylistType
            // 
            resources.ApplyResources(this.tbPlaylistType, "tbPlaylistType");
            this.tbPlaylistType.Name = "tbPlaylistType";
            // 
            // tpPhoto
            // 
            this.tpPhoto.BackColor = System.Drawing.SystemColors.Control;
            this.tpPhoto.Controls.Add(this.gbEffects);
            this.tpPhoto.Controls.Add(this.gbPhotoAlbum);
            this.tpPhoto.Controls.Add(this.gbPhotoDetails);
            resources.ApplyResources(this.tpPhoto, "tpPhoto");
            this.tpPhoto.Name = "tpPhoto";
            // 
            // gbEffects
            // 
            this.gbEffects.Controls.Add(this.btPhotoAdd);
            this.gbEffects.Controls.Add(this.btPhotoOverwrite);
            this.gbEffects.Controls.Add(this.gbSepia);
            this.gbEffects.Controls.Add(this.cboPhotoEffect);
            resources.ApplyResources(this.gbEffects, "gbEffects");
            this.gbEffects.Name = "gbEffects";
            this.gbEffects.TabStop = false;
            // 
            // btPhotoAdd
            // 
            resources.ApplyResources(this.btPhotoAdd, "btPhotoAdd");
            this.btPhotoAdd.Name = "btPhotoAdd";
            this.btPhotoAdd.UseVisualStyleBackColor = true;
            this.btPhotoAdd.Click += new System.EventHandler(this.btPhotoAdd_Click);
            // 
            // btPhotoOverwrite
            // 
            resources.ApplyResources(this.btPhotoOverwrite, "btPhotoOverwrite");
            this.btPhotoOverwrite.Name = "btPhotoOverwrite";
            this.btPhotoOverwrite.UseVisualStyleBackColor = true;
            this.btPhotoOverwrite.Click += new System.EventHandler(this.btPhotoOverwrite_Click);
            // 
            // gbSepia
            // 
            this.gbSepia.Controls.Add(this.btApplySepia);
            this.gbSepia.Controls.Add(this.tbSepiaIntensity);
            this.gbSepia.Controls.Add(this.trkSepiaIntensity);
            resources.ApplyResources(this.gbSepia, "gbSepia");
            this.gbSepia.Name = "gbSepia";
            this.gbSepia.TabStop = false;
            // 
            // btApplySepia
            // 
            resources.ApplyResources(this.btApplySepia, "btApplySepia");
            this.btApplySepia.Name = "btApplySepia";
            this.btApplySepia.UseVisualStyleBackColor = true;
            this.btApplySepia.Click += new System.EventHandler(this.btApplySepia_Click);
            // 
            // tbSepiaIntensity
            // 
            resources.ApplyResources(this.tbSepiaIntensity, "tbSepiaIntensity");
            this.tbSepiaIntensity.Name = "tbSepiaIntensity";
            // 
            // trkSepiaIntensity
            // 
            resources.ApplyResources(this.trkSepiaIntensity, "trkSepiaIntensity");
            this.trkSepiaIntensity.Maximum = 100;
            this.trkSepiaIntensity.Name = "trkSepiaIntensity";
            this.trkSepiaIntensity.Value = 20;
            this.trkSepiaIntensity.ValueChanged += new System.EventHandler(this.trkSepiaIntensity_ValueChanged);
            // 
            // cboPhotoEffect
            // 
            this.cboPhotoEffect.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboPhotoEffect.FormattingEnabled = true;
            this.cboPhotoEffect.Items.AddRange(new object[] {
            resources.GetString("cboPhotoEffect.Items"),
            resources.GetString("cboPhotoEffect.Items1"),
            resources.GetString("cboPhotoEffect.Items2"),
            resources.GetString("cboPhotoEffect.Items3"),
            resources.GetString("cboPhotoEffect.Items4"),
            resources.GetString("cboPhotoEffect.Items5")});
            resources.ApplyResources(this.cboPhotoEffect, "cboPhotoEffect");
            this.cboPhotoEffect.Name = "cboPhotoEffect";
            this.cboPhotoEffect.SelectedIndexChanged += new System.EventHandler(this.cboPhotoEffect_SelectedIndexChanged);
            // 
            // gbPhotoAlbum
            // 
            this.gbPhotoAlbum.Controls.Add(this.label84);
            this.gbPhotoAlbum.Controls.Add(this.tbPAlbumCreated);
            this.gbPhotoAlbum.Controls.Add(this.label85);
            this.gbPhotoAlbum.Controls.Add(this.tbPhotoCount);
            this.gbPhotoAlbum.Controls.Add(this.label83);
            this.gbPhotoAlbum.Controls.Add(this.tbPAlbumPath);
            this.gbPhotoAlbum.Controls.Add(this.label81);
            this.gbPhotoAlbum.Controls.Add(this.tbPAlbumSearchTitle);
            resources.ApplyResources(this.gbPhotoAlbum, "gbPhotoAlbum");
            this.gbPhotoAlbum.Name = "gbPhotoAlbum";
            this.gbPhotoAlbum.TabStop = false;
            // 
            // label84
            // 
            resources.ApplyResources(this.label84, "label84");
            this.label84.Name = "label84";
            // 
            // tbPAlbumCreated
            // 
            resources.ApplyResources(this.tbPAlbumCreated, "tbPAlbumCreated");
            this.tbPAlbumCreated.Name = "tbPAlbumCreated";
            // 
            // label85
            // 
            resources.ApplyResources(this.label85, "label85");
            this.label85.Name = "label85";
            // 
            // tbPhotoCount
            // 
            resources.ApplyResources(this.tbPhotoCount, "tbPhotoCount");
            this.tbPhotoCount.Name = "tbPhotoCount";
            // 
            // label83
            // 
            resources.ApplyResources(this.label83, "label83");
            this.label83.Name = "label83";
            // 
            // tbPAlbumPath
            // 
            resources.ApplyResources(this.tbPAlbumPath, "tbPAlbumPath");
            this.tbPAlbumPath.Name = "tbPAlbumPath";
            // 
            // label81
            // 
            resources.ApplyResources(this.label81, "label81");
            this.label81.Name = "label81";
            // 
            // tbPAlbumSearchTitle
            // 
            resources.ApplyResources(this.tbPAlbumSearchTitle, "tbPAlbumSearchTitle");
            this.tbPAlbumSearchTitle.Name = "tbPAlbumSearchTitle";
            // 
            // gbPhotoDetails
            // 
            this.gbPhotoDetails.Controls.Add(this.label86);
            this.gbPhotoDetails.Controls.Add(this.tbPhotoSequence);
            this.gbPhotoDetails.Controls.Add(this.label82);
            this.gbPhotoDetails.Controls.Add(this.label80);
            this.gbPhotoDetails.Controls.Add(this.label79);
            this.gbPhotoDetails.Controls.Add(this.label78);
            this.gbPhotoDetails.Controls.Add(this.label77);
            this.gbPhotoDetails.Controls.Add(this.label76);
            this.gbPhotoDetails.Controls.Add(this.label75);
            this.gbPhotoDetails.Controls.Add(this.label74);
            this.gbPhotoDetails.Controls.Add(this.label73);
            this.gbPhotoDetails.Controls.Add(this.label72);
            this.gbPhotoDetails.Controls.Add(this.label71);
            this.gbPhotoDetails.Controls.Add(this.label70);
            this.gbPhotoDetails.Controls.Add(this.tbFlash);
            this.gbPhotoDetails.Controls.Add(this.tbModel);
            this.gbPhotoDetails.Controls.Add(this.tbSize);
            this.gbPhotoDetails.Controls.Add(this.tbFocalNumber);
            this.gbPhotoDetails.Controls.Add(this.tbCreated);
            this.gbPhotoDetails.Controls.Add(this.tbShutterSpeed);
            this.gbPhotoDetails.Controls.Add(this.tbFormat);
            this.gbPhotoDetails.Controls.Add(this.tbDimensions);
            this.gbPhotoDetails.Controls.Add(this.tbCaptureTime);
            this.gbPhotoDetails.Controls.Add(this.tbFocalLength);
            this.gbPhotoDetails.Controls.Add(this.tbISOSpeed);
            this.gbPhotoDetails.Controls.Add(this.tbPhotoSearchTitle);
            resources.ApplyResources(this.gbPhotoDetails, "gbPhotoDetails");
            this.gbPhotoDetails.Name = "gbPhotoDetails";
            this.gbPhotoDetails.TabStop = false;
            // 
            // label86
            // 
            resources.ApplyResources(this.label86, "label86");
            this.label86.Name = "label86";
            // 
            // tbPhotoSequence
            // 
            resources.ApplyResources(this.tbPhotoSequence, "tbPhotoSequence");
            this.tbPhotoSequence.Name = "tbPhotoSequence";
            // 
            // label82
            // 
            resources.ApplyResources(this.label82, "label82");
            this.label82.Name = "label82";
            // 
            // label80
            // 
            resources.ApplyResources(this.label80, "label80");
            this.label80.Name = "label80";
            // 
            // label79
            // 
            resources.ApplyResources(this.label79, "label79");
            this.label79.Name = "label79";
            // 
            // label78
            // 
            resources.ApplyResources(this.label78, "label78");
            this.label78.Name = "label78";
            // 
            // label77
            // 
            resources.ApplyResources(this.label77, "label77");
            this.label77.Name = "label77";
            // 
            // label76
            // 
            resources.ApplyResources(this.label76, "label76");
            this.label76.Name = "label76";
            // 
            // label75
            // 
            resources.ApplyResources(this.label75, "label75");
            this.label75.Name = "label75";
            // 
            // label74
            // 
            resources.ApplyResources(this.label74, "label74");
            this.label74.Name = "label74";
            // 
            // label73
            // 
            resources.ApplyResources(this.label73, "label73");
            this.label73.Name = "label73";
            // 
            // label72
            // 
            resources.ApplyResources(this.label72, "label72");
            this.label72.Name = "label72";
            // 
            // label71
            // 
            resources.ApplyResources(this.label71, "label71");
            this.label71.Name = "label71";
            // 
            // label70
            // 
            resources.ApplyResources(this.label70, "label70");
            this.label70.Name = "label70";
            // 
            // tbFlash
            // 
            resources.ApplyResources(this.tbFlash, "tbFlash");
            this.tbFlash.Name = "tbFlash";
            // 
            // tbModel
            // 
            resources.ApplyResources(this.tbModel, "tbModel");
            this.tbModel.Name = "tbModel";
            // 
            // tbSize
            // 
            resources.ApplyResources(this.tbSize, "tbSize");
            this.tbSize.Name = "tbSize";
            // 
            // tbFocalNumber
            // 
            resources.ApplyResources(this.tbFocalNumber, "tbFocalNumber");
            this.tbFocalNumber.Name = "tbFocalNumber";
            // 
            // tbCreated
            // 
            resources.ApplyResources(this.tbCreated, "tbCreated");
            this.tbCreated.Name = "tbCreated";
            // 
            // tbShutterSpeed
            // 
            resources.ApplyResources(this.tbShutterSpeed, "tbShutterSpeed");
            this.tbShutterSpeed.Name = "tbShutterSpeed";
            // 
            // tbFormat
            // 
            resources.ApplyResources(this.tbFormat, "tbFormat");
            this.tbFormat.Name = "tbFormat";
            // 
            // tbDimensions
            // 
            resources.ApplyResources(this.tbDimensions, "tbDimensions");
            this.tbDimensions.Name = "tbDimensions";
            // 
            // tbCaptureTime
            // 
            resources.ApplyResources(this.tbCaptureTime, "tbCaptureTime");
            this.tbCaptureTime.Name = "tbCaptureTime";
            // 
            // tbFocalLength
            // 
            resources.ApplyResources(this.tbFocalLength, "tbFocalLength");
            this.tbFocalLength.Name = "tbFocalLength";
            // 
            // tbISOSpeed
            // 
            resources.ApplyResources(this.tbISOSpeed, "tbISOSpeed");
            this.tbISOSpeed.Name = "tbISOSpeed";
            // 
            // tbPhotoSearchTitle
            // 
            resources.ApplyResources(this.tbPhotoSearchTitle, "tbPhotoSearchTitle");
            this.tbPhotoSearchTitle.Name = "tbPhotoSearchTitle";
            // 
            // tbPLDebug
            // 
            resources.ApplyResources(this.tbPLDebug, "tbPLDebug");
            this.tbPLDebug.Name = "tbPLDebug";
            // 
            // btTest
            // 
            resources.ApplyResources(this.btTest, "btTest");
            this.btTest.Name = "btTest";
            this.btTest.UseVisualStyleBackColor = true;
            this.btTest.Click += new System.EventHandler(this.btTest_Click_1);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel1,
            this.toolStripProgressBar1});
            resources.ApplyResources(this.statusStrip1, "statusStrip1");
            this.statusStrip1.Name = "statusStrip1";
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            resources.ApplyResources(this.toolStripStatusLabel2, "toolStripStatusLabel2");
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            resources.ApplyResources(this.toolStripStatusLabel1, "toolStripStatusLabel1");
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            resources.ApplyResources(this.toolStripProgressBar1, "toolStripProgressBar1");
            this.toolStripProgressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // tbDBPath
            // 
            resources.ApplyResources(this.tbDBPath, "tbDBPath");
            this.tbDBPath.Name = "tbDBPath";
            this.tbDBPath.TextChanged += new System.EventHandler(this.tbDBPath_TextChanged);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btOpenDB,
            this.btSave,
            this.toolStripSeparator1,
            this.btTreeExpand,
            this.btTreeCollapse,
            this.btRefreshTree,
            this.toolStripSeparator4,
            this.tsbTMDB,
            this.tsbQueryTVDB,
            this.tscboLanguage,
            this.toolStripSeparator6,
            this.tsbMediaInfoUpdate,
            this.toolStripSeparator17,
            this.tsbAddNewMovie,
            this.tsbAddNewTV,
            this.tsbAddAlbum,
            this.tsbAddPlaylist,
            this.tsbAddM3UFile,
            this.tsbAddPhotoAlbum,
            this.toolStripSeparator5,
            this.tsbEditCast,
            this.tsbEditKeywords,
            this.tsbEditGenres,
            this.tsbEditSubtitles,
            this.toolStripSeparator18,
            this.tsbReport,
            this.tsbScanReport,
            this.toolStripSeparator34,
            this.tsbMediaScan,
            this.btSearchTree,
            this.tbSearchPhrase,
            this.toolStripSeparator33,
            this.tsbVideoScan,
            this.tsbMusicScan,
            this.tsbPhotoScan,
            this.tslOverlays,
            this.toolStripSeparator38,
            this.tsbViewingHistory,
            this.tsbIMDBTop250,
            this.toolStripButton2});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btOpenDB
            // 
            this.btOpenDB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btOpenDB.DoubleClickEnabled = true;
            resources.ApplyResources(this.btOpenDB, "btOpenDB");
            this.btOpenDB.Name = "btOpenDB";
            this.btOpenDB.Click += new System.EventHandler(this.btOpenDB_Click);
            this.btOpenDB.DoubleClick += new System.EventHandler(this.btOpenDB_DoubleClick);
            // 
            // btSave
            // 
            this.btSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btSave, "btSave");
            this.btSave.Name = "btSave";
            this.btSave.Click += new System.EventHandler(this.btSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // btTreeExpand
            // 
            this.btTreeExpand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btTreeExpand, "btTreeExpand");
            this.btTreeExpand.Name = "btTreeExpand";
            this.btTreeExpand.Click += new System.EventHandler(this.btTreeExpand_Click);
            // 
            // btTreeCollapse
            // 
            this.btTreeCollapse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btTreeCollapse, "btTreeCollapse");
            this.btTreeCollapse.Name = "btTreeCollapse";
            this.btTreeCollapse.Click += new System.EventHandler(this.btTreeCollapse_Click);
            // 
            // btRefreshTree
            // 
            this.btRefreshTree.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.btRefreshTree, "btRefreshTree");
            this.btRefreshTree.Name = "btRefreshTree";
            this.btRefreshTree.Click += new System.EventHandler(this.btRefreshTree_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // tsbTMDB
            // 
            this.tsbTMDB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbTMDB, "tsbTMDB");
            this.tsbTMDB.Name = "tsbTMDB";
            this.tsbTMDB.Click += new System.EventHandler(this.tsbTMDB_Click);
            // 
            // tsbQueryTVDB
            // 
            this.tsbQueryTVDB.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbQueryTVDB, "tsbQueryTVDB");
            this.tsbQueryTVDB.Name = "tsbQueryTVDB";
            this.tsbQueryTVDB.Click += new System.EventHandler(this.tsbQueryTVDB_Click);
            // 
            // tscboLanguage
            // 
            this.tscboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tscboLanguage.DropDownWidth = 80;
        }
  }
}
