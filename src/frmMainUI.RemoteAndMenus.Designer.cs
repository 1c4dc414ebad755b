using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace NMJToolbox2
{
    public partial class frmMainUI : Form
    {
        private void InitializeComponentPart2()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMainUI));
            this.gbRemote.Controls.Add(this.btRemSkipBack);
            this.gbRemote.Controls.Add(this.btRemSkipFwd);
            this.gbRemote.Controls.Add(this.btRemEnter);
            this.gbRemote.Controls.Add(this.btRemStop);
            this.gbRemote.Controls.Add(this.btRemPlay);
            this.gbRemote.Name = "gbRemote";
            this.gbRemote.TabStop = false;
            // 
            // btRemoteStandby
            // 
            resources.ApplyResources(this.btRemoteStandby, "btRemoteStandby");
            this.btRemoteStandby.FlatAppearance.BorderSize = 0;
            this.btRemoteStandby.Image = global::NMJToolbox2.icons.remote_standby;
            this.btRemoteStandby.Name = "btRemoteStandby";
            this.btRemoteStandby.Tag = "Mute";
            this.btRemoteStandby.UseVisualStyleBackColor = true;
            this.btRemoteStandby.Click += new System.EventHandler(this.btRemoteStandby_Click);
            // 
            // btRemPause
            // 
            resources.ApplyResources(this.btRemPause, "btRemPause");
            this.btRemPause.FlatAppearance.BorderSize = 0;
            this.btRemPause.Image = global::NMJToolbox2.icons.Remote_Pause;
            this.btRemPause.Name = "btRemPause";
            this.btRemPause.Tag = "Pause/Step";
            this.btRemPause.UseVisualStyleBackColor = true;
            this.btRemPause.Click += new System.EventHandler(this.btRemPause_Click);
            // 
            // btRemotePlayPlus
            // 
            resources.ApplyResources(this.btRemotePlayPlus, "btRemotePlayPlus");
            this.btRemotePlayPlus.FlatAppearance.BorderSize = 0;
            this.btRemotePlayPlus.Image = global::NMJToolbox2.icons.Remote_PlayPlus;
            this.btRemotePlayPlus.Name = "btRemotePlayPlus";
            this.btRemotePlayPlus.Tag = "Play All";
            this.btRemotePlayPlus.UseVisualStyleBackColor = true;
            this.btRemotePlayPlus.Click += new System.EventHandler(this.btRemotePlayPlus_Click);
            // 
            // btRemInfo
            // 
            resources.ApplyResources(this.btRemInfo, "btRemInfo");
            this.btRemInfo.FlatAppearance.BorderSize = 0;
            this.btRemInfo.Image = global::NMJToolbox2.icons.Remote_Info;
            this.btRemInfo.Name = "btRemInfo";
            this.btRemInfo.Tag = "Info";
            this.btRemInfo.UseVisualStyleBackColor = true;
            this.btRemInfo.Click += new System.EventHandler(this.btRemInfo_Click);
            // 
            // btRemMute
            // 
            resources.ApplyResources(this.btRemMute, "btRemMute");
            this.btRemMute.FlatAppearance.BorderSize = 0;
            this.btRemMute.Image = global::NMJToolbox2.icons.remote_mute;
            this.btRemMute.Name = "btRemMute";
            this.btRemMute.Tag = "Mute";
            this.btRemMute.UseVisualStyleBackColor = true;
            this.btRemMute.Click += new System.EventHandler(this.btRemMute_Click);
            // 
            // btRemRew
            // 
            resources.ApplyResources(this.btRemRew, "btRemRew");
            this.btRemRew.FlatAppearance.BorderSize = 0;
            this.btRemRew.Image = global::NMJToolbox2.icons.Remote_Rewind;
            this.btRemRew.Name = "btRemRew";
            this.btRemRew.Tag = "Rewind";
            this.btRemRew.UseVisualStyleBackColor = true;
            this.btRemRew.Click += new System.EventHandler(this.btRemRew_Click);
            // 
            // btRemFF
            // 
            resources.ApplyResources(this.btRemFF, "btRemFF");
            this.btRemFF.FlatAppearance.BorderSize = 0;
            this.btRemFF.Image = global::NMJToolbox2.icons.Remote_FF;
            this.btRemFF.Name = "btRemFF";
            this.btRemFF.Tag = "Fast Forward";
            this.btRemFF.UseVisualStyleBackColor = true;
            this.btRemFF.Click += new System.EventHandler(this.btRemFF_Click);
            // 
            // btRemSkipBack
            // 
            resources.ApplyResources(this.btRemSkipBack, "btRemSkipBack");
            this.btRemSkipBack.FlatAppearance.BorderSize = 0;
            this.btRemSkipBack.Image = global::NMJToolbox2.icons.Remote_SkipBack;
            this.btRemSkipBack.Name = "btRemSkipBack";
            this.btRemSkipBack.Tag = "Previous";
            this.btRemSkipBack.UseVisualStyleBackColor = true;
            this.btRemSkipBack.Click += new System.EventHandler(this.btRemSkipBack_Click);
            // 
            // btRemSkipFwd
            // 
            resources.ApplyResources(this.btRemSkipFwd, "btRemSkipFwd");
            this.btRemSkipFwd.FlatAppearance.BorderSize = 0;
            this.btRemSkipFwd.Image = global::NMJToolbox2.icons.Remote_SkipFwd;
            this.btRemSkipFwd.Name = "btRemSkipFwd";
            this.btRemSkipFwd.Tag = "Next";
            this.btRemSkipFwd.UseVisualStyleBackColor = true;
            this.btRemSkipFwd.Click += new System.EventHandler(this.btRemSkipFwd_Click);
            // 
            // btRemEnter
            // 
            resources.ApplyResources(this.btRemEnter, "btRemEnter");
            this.btRemEnter.FlatAppearance.BorderSize = 0;
            this.btRemEnter.Image = global::NMJToolbox2.icons.Remote_Enter1;
            this.btRemEnter.Name = "btRemEnter";
            this.btRemEnter.Tag = "Enter";
            this.btRemEnter.UseVisualStyleBackColor = true;
            this.btRemEnter.Click += new System.EventHandler(this.btRemEnter_Click);
            // 
            // btRemStop
            // 
            resources.ApplyResources(this.btRemStop, "btRemStop");
            this.btRemStop.FlatAppearance.BorderSize = 0;
            this.btRemStop.Image = global::NMJToolbox2.icons.Remote_Stop;
            this.btRemStop.Name = "btRemStop";
            this.btRemStop.Tag = "Stop";
            this.btRemStop.UseVisualStyleBackColor = true;
            this.btRemStop.Click += new System.EventHandler(this.btRemStop_Click);
            // 
            // btRemPlay
            // 
            resources.ApplyResources(this.btRemPlay, "btRemPlay");
            this.btRemPlay.FlatAppearance.BorderSize = 0;
            this.btRemPlay.Image = global::NMJToolbox2.icons.Remote_Play;
            this.btRemPlay.Name = "btRemPlay";
            this.btRemPlay.Tag = "Play";
            this.btRemPlay.UseVisualStyleBackColor = true;
            this.btRemPlay.Click += new System.EventHandler(this.btRemPlay_Click);
            // 
            // groupBox19
            // 
            resources.ApplyResources(this.groupBox19, "groupBox19");
            this.groupBox19.Controls.Add(this.btRefreshRemoteCombos);
            this.groupBox19.Controls.Add(this.label89);
            this.groupBox19.Controls.Add(this.label88);
            this.groupBox19.Controls.Add(this.cboDBShare);
            this.groupBox19.Controls.Add(this.cboPCH);
            this.groupBox19.Name = "groupBox19";
            this.groupBox19.TabStop = false;
            // 
            // btRefreshRemoteCombos
            // 
            resources.ApplyResources(this.btRefreshRemoteCombos, "btRefreshRemoteCombos");
            this.btRefreshRemoteCombos.Image = global::NMJToolbox2.icons.arrow_refresh_small;
            this.btRefreshRemoteCombos.Name = "btRefreshRemoteCombos";
            this.btRefreshRemoteCombos.UseVisualStyleBackColor = true;
            this.btRefreshRemoteCombos.Click += new System.EventHandler(this.btRefreshRemoteCombos_Click);
            // 
            // label89
            // 
            resources.ApplyResources(this.label89, "label89");
            this.label89.Name = "label89";
            // 
            // label88
            // 
            resources.ApplyResources(this.label88, "label88");
            this.label88.Name = "label88";
            // 
            // cboDBShare
            // 
            resources.ApplyResources(this.cboDBShare, "cboDBShare");
            this.cboDBShare.FormattingEnabled = true;
            this.cboDBShare.Name = "cboDBShare";
            this.cboDBShare.SelectedIndexChanged += new System.EventHandler(this.cboDBShare_SelectedIndexChanged);
            // 
            // cboPCH
            // 
            resources.ApplyResources(this.cboPCH, "cboPCH");
            this.cboPCH.FormattingEnabled = true;
            this.cboPCH.Name = "cboPCH";
            this.cboPCH.SelectedIndexChanged += new System.EventHandler(this.cboPCH_SelectedIndexChanged);
            this.cboPCH.TextChanged += new System.EventHandler(this.cboPCH_TextChanged);
            this.cboPCH.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cboPCH_KeyDown);
            this.cboPCH.Leave += new System.EventHandler(this.cboPCH_Leave);
            // 
            // Options
            // 
            this.Options.Controls.Add(this.gbControlPad);
            this.Options.Controls.Add(this.gbSubtitleTracks);
            this.Options.Controls.Add(this.gbAudioTracks);
            resources.ApplyResources(this.Options, "Options");
            this.Options.Name = "Options";
            this.Options.UseVisualStyleBackColor = true;
            // 
            // gbControlPad
            // 
            this.gbControlPad.Controls.Add(this.btHome);
            this.gbControlPad.Controls.Add(this.btTitle);
            this.gbControlPad.Controls.Add(this.btReturn);
            this.gbControlPad.Controls.Add(this.btRemLeft);
            this.gbControlPad.Controls.Add(this.btRemDown);
            this.gbControlPad.Controls.Add(this.btRemRight);
            this.gbControlPad.Controls.Add(this.bt4);
            this.gbControlPad.Controls.Add(this.bt7);
            this.gbControlPad.Controls.Add(this.bt8);
            this.gbControlPad.Controls.Add(this.bt0);
            this.gbControlPad.Controls.Add(this.btRemUp);
            this.gbControlPad.Controls.Add(this.btRemoteEnter);
            this.gbControlPad.Controls.Add(this.bt9);
            this.gbControlPad.Controls.Add(this.bt6);
            this.gbControlPad.Controls.Add(this.bt5);
            this.gbControlPad.Controls.Add(this.bt3);
            this.gbControlPad.Controls.Add(this.bt2);
            this.gbControlPad.Controls.Add(this.bt1);
            resources.ApplyResources(this.gbControlPad, "gbControlPad");
            this.gbControlPad.Name = "gbControlPad";
            this.gbControlPad.TabStop = false;
            // 
            // btHome
            // 
            this.btHome.BackgroundImage = global::NMJToolbox2.icons.Remote_Enter1;
            resources.ApplyResources(this.btHome, "btHome");
            this.btHome.FlatAppearance.BorderSize = 0;
            this.btHome.Image = global::NMJToolbox2.icons.Remote_Home;
            this.btHome.Name = "btHome";
            this.btHome.Tag = "Home";
            this.btHome.UseVisualStyleBackColor = true;
            this.btHome.Click += new System.EventHandler(this.btHome_Click);
            // 
            // btTitle
            // 
            this.btTitle.BackgroundImage = global::NMJToolbox2.icons.Remote_Enter1;
            resources.ApplyResources(this.btTitle, "btTitle");
            this.btTitle.FlatAppearance.BorderSize = 0;
            this.btTitle.Image = global::NMJToolbox2.icons.Remote_Title;
            this.btTitle.Name = "btTitle";
            this.btTitle.Tag = "Titre";
            this.btTitle.UseVisualStyleBackColor = true;
            this.btTitle.Click += new System.EventHandler(this.btTitle_Click);
            // 
            // btReturn
            // 
            this.btReturn.BackgroundImage = global::NMJToolbox2.icons.Remote_Enter1;
            resources.ApplyResources(this.btReturn, "btReturn");
            this.btReturn.FlatAppearance.BorderSize = 0;
            this.btReturn.Image = global::NMJToolbox2.icons.Remote_Return;
            this.btReturn.Name = "btReturn";
            this.btReturn.Tag = "Retour";
            this.btReturn.UseVisualStyleBackColor = true;
            this.btReturn.Click += new System.EventHandler(this.btReturn_Click);
            // 
            // btRemLeft
            // 
            resources.ApplyResources(this.btRemLeft, "btRemLeft");
            this.btRemLeft.FlatAppearance.BorderSize = 0;
            this.btRemLeft.Image = global::NMJToolbox2.icons.Remote_left;
            this.btRemLeft.Name = "btRemLeft";
            this.btRemLeft.Tag = "Left";
            this.btRemLeft.UseVisualStyleBackColor = true;
            this.btRemLeft.Click += new System.EventHandler(this.btRemLeft_Click);
            // 
            // btRemDown
            // 
            resources.ApplyResources(this.btRemDown, "btRemDown");
            this.btRemDown.FlatAppearance.BorderSize = 0;
            this.btRemDown.Image = global::NMJToolbox2.icons.Remote_down;
            this.btRemDown.Name = "btRemDown";
            this.btRemDown.Tag = "Down";
            this.btRemDown.UseVisualStyleBackColor = true;
            this.btRemDown.Click += new System.EventHandler(this.btRemDown_Click);
            // 
            // btRemRight
            // 
            resources.ApplyResources(this.btRemRight, "btRemRight");
            this.btRemRight.FlatAppearance.BorderSize = 0;
            this.btRemRight.Image = global::NMJToolbox2.icons.Remote_right;
            this.btRemRight.Name = "btRemRight";
            this.btRemRight.Tag = "Right";
            this.btRemRight.UseVisualStyleBackColor = true;
            this.btRemRight.Click += new System.EventHandler(this.btRemRight_Click);
            // 
            // bt4
            // 
            resources.ApplyResources(this.bt4, "bt4");
            this.bt4.FlatAppearance.BorderSize = 0;
            this.bt4.Image = global::NMJToolbox2.icons.four;
            this.bt4.Name = "bt4";
            this.bt4.Tag = "4";
            this.bt4.UseVisualStyleBackColor = true;
            this.bt4.Click += new System.EventHandler(this.bt4_Click);
            // 
            // bt7
            // 
            resources.ApplyResources(this.bt7, "bt7");
            this.bt7.FlatAppearance.BorderSize = 0;
            this.bt7.Image = global::NMJToolbox2.icons.seven;
            this.bt7.Name = "bt7";
            this.bt7.Tag = "7";
            this.bt7.UseVisualStyleBackColor = true;
            this.bt7.Click += new System.EventHandler(this.bt7_Click);
            // 
            // bt8
            // 
            resources.ApplyResources(this.bt8, "bt8");
            this.bt8.FlatAppearance.BorderSize = 0;
            this.bt8.Image = global::NMJToolbox2.icons.eight;
            this.bt8.Name = "bt8";
            this.bt8.Tag = "8";
            this.bt8.UseVisualStyleBackColor = true;
            this.bt8.Click += new System.EventHandler(this.bt8_Click);
            // 
            // bt0
            // 
            resources.ApplyResources(this.bt0, "bt0");
            this.bt0.FlatAppearance.BorderSize = 0;
            this.bt0.Image = global::NMJToolbox2.icons.zero;
            this.bt0.Name = "bt0";
            this.bt0.Tag = "0";
            this.bt0.UseVisualStyleBackColor = true;
            this.bt0.Click += new System.EventHandler(this.bt0_Click);
            // 
            // btRemUp
            // 
            resources.ApplyResources(this.btRemUp, "btRemUp");
            this.btRemUp.FlatAppearance.BorderSize = 0;
            this.btRemUp.Image = global::NMJToolbox2.icons.Remote_up;
            this.btRemUp.Name = "btRemUp";
            this.btRemUp.Tag = "Up";
            this.btRemUp.UseVisualStyleBackColor = true;
            this.btRemUp.Click += new System.EventHandler(this.btRemUp_Click);
            // 
            // btRemoteEnter
            // 
            resources.ApplyResources(this.btRemoteEnter, "btRemoteEnter");
            this.btRemoteEnter.FlatAppearance.BorderSize = 0;
            this.btRemoteEnter.Image = global::NMJToolbox2.icons.Remote_Enter1;
            this.btRemoteEnter.Name = "btRemoteEnter";
            this.btRemoteEnter.Tag = "Enter";
            this.btRemoteEnter.UseVisualStyleBackColor = true;
            this.btRemoteEnter.Click += new System.EventHandler(this.btRemoteEnter_Click);
            // 
            // bt9
            // 
            resources.ApplyResources(this.bt9, "bt9");
            this.bt9.FlatAppearance.BorderSize = 0;
            this.bt9.Image = global::NMJToolbox2.icons.nine;
            this.bt9.Name = "bt9";
            this.bt9.Tag = "9";
            this.bt9.UseVisualStyleBackColor = true;
            this.bt9.Click += new System.EventHandler(this.bt9_Click);
            // 
            // bt6
            // 
            resources.ApplyResources(this.bt6, "bt6");
            this.bt6.FlatAppearance.BorderSize = 0;
            this.bt6.Image = global::NMJToolbox2.icons.six;
            this.bt6.Name = "bt6";
            this.bt6.Tag = "6";
            this.bt6.UseVisualStyleBackColor = true;
            this.bt6.Click += new System.EventHandler(this.bt6_Click);
            // 
            // bt5
            // 
            resources.ApplyResources(this.bt5, "bt5");
            this.bt5.FlatAppearance.BorderSize = 0;
            this.bt5.Image = global::NMJToolbox2.icons.five;
            this.bt5.Name = "bt5";
            this.bt5.Tag = "5";
            this.bt5.UseVisualStyleBackColor = true;
            this.bt5.Click += new System.EventHandler(this.bt5_Click);
            // 
            // bt3
            // 
            resources.ApplyResources(this.bt3, "bt3");
            this.bt3.FlatAppearance.BorderSize = 0;
            this.bt3.Image = global::NMJToolbox2.icons.three;
            this.bt3.Name = "bt3";
            this.bt3.Tag = "3";
            this.bt3.UseVisualStyleBackColor = true;
            this.bt3.Click += new System.EventHandler(this.bt3_Click);
            // 
            // bt2
            // 
            resources.ApplyResources(this.bt2, "bt2");
            this.bt2.FlatAppearance.BorderSize = 0;
            this.bt2.Image = global::NMJToolbox2.icons.two;
            this.bt2.Name = "bt2";
            this.bt2.Tag = "2";
            this.bt2.UseVisualStyleBackColor = true;
            this.bt2.Click += new System.EventHandler(this.bt2_Click);
            // 
            // bt1
            // 
            resources.ApplyResources(this.bt1, "bt1");
            this.bt1.FlatAppearance.BorderSize = 0;
            this.bt1.Image = global::NMJToolbox2.icons.one;
            this.bt1.Name = "bt1";
            this.bt1.Tag = "1";
            this.bt1.UseVisualStyleBackColor = true;
            this.bt1.Click += new System.EventHandler(this.bt1_Click);
            // 
            // gbSubtitleTracks
            // 
            this.gbSubtitleTracks.Controls.Add(this.label91);
            this.gbSubtitleTracks.Controls.Add(this.cboSubtitles);
            resources.ApplyResources(this.gbSubtitleTracks, "gbSubtitleTracks");
            this.gbSubtitleTracks.Name = "gbSubtitleTracks";
            this.gbSubtitleTracks.TabStop = false;
            // 
            // label91
            // 
            resources.ApplyResources(this.label91, "label91");
            this.label91.Name = "label91";
            // 
            // cboSubtitles
            // 
            this.cboSubtitles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboSubtitles.FormattingEnabled = true;
            resources.ApplyResources(this.cboSubtitles, "cboSubtitles");
            this.cboSubtitles.Name = "cboSubtitles";
            this.cboSubtitles.SelectedIndexChanged += new System.EventHandler(this.cboSubtitles_SelectedIndexChanged);
            // 
            // gbAudioTracks
            // 
            this.gbAudioTracks.Controls.Add(this.label90);
            this.gbAudioTracks.Controls.Add(this.cboAudio);
            resources.ApplyResources(this.gbAudioTracks, "gbAudioTracks");
            this.gbAudioTracks.Name = "gbAudioTracks";
            this.gbAudioTracks.TabStop = false;
            // 
            // label90
            // 
            resources.ApplyResources(this.label90, "label90");
            this.label90.Name = "label90";
            // 
            // cboAudio
            // 
            this.cboAudio.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboAudio.FormattingEnabled = true;
            resources.ApplyResources(this.cboAudio, "cboAudio");
            this.cboAudio.Name = "cboAudio";
            this.cboAudio.SelectedIndexChanged += new System.EventHandler(this.cboAudio_SelectedIndexChanged);
            // 
            // cboGenreFilter
            // 
            resources.ApplyResources(this.cboGenreFilter, "cboGenreFilter");
            this.cboGenreFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboGenreFilter.FormattingEnabled = true;
            this.cboGenreFilter.Name = "cboGenreFilter";
            this.cboGenreFilter.SelectedIndexChanged += new System.EventHandler(this.cboGenreFilter_SelectedIndexChanged);
            // 
            // chkHideWatched
            // 
            resources.ApplyResources(this.chkHideWatched, "chkHideWatched");
            this.chkHideWatched.Name = "chkHideWatched";
            this.toolTip1.SetToolTip(this.chkHideWatched, resources.GetString("chkHideWatched.ToolTip"));
            this.chkHideWatched.UseVisualStyleBackColor = true;
            this.chkHideWatched.CheckedChanged += new System.EventHandler(this.chkHideWatched_CheckedChanged);
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.HideSelection = false;
            this.treeView1.LabelEdit = true;
            this.treeView1.Name = "treeView1";
            this.treeView1.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_BeforeLabelEdit);
            this.treeView1.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeView1_AfterLabelEdit);
            this.treeView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView1_ItemDrag);
            this.treeView1.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
            this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
            this.treeView1.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView1_DragOver);
            this.treeView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.treeView1_KeyDown);
            this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.moActions,
            this.moviesToolStripMenuItem,
            this.tVShowsToolStripMenuItem,
            this.musicToolStripMenuItem,
            this.utilitiesToolStripMenuItem,
            this.bulkActionsToolStripMenuItem,
            this.helpToolStripMenuItem});
            resources.ApplyResources(this.menuStrip1, "menuStrip1");
            this.menuStrip1.Name = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.miSave,
            this.miRecentFiles,
            this.toolStripSeparator31,
            this.miExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            resources.ApplyResources(this.fileToolStripMenuItem, "fileToolStripMenuItem");
            // 
            // openToolStripMenuItem
            // 
            resources.ApplyResources(this.openToolStripMenuItem, "openToolStripMenuItem");
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // miSave
            // 
            resources.ApplyResources(this.miSave, "miSave");
            this.miSave.Name = "miSave";
            this.miSave.Click += new System.EventHandler(this.miSave_Click);
            // 
            // miRecentFiles
            // 
            this.miRecentFiles.Name = "miRecentFiles";
            resources.ApplyResources(this.miRecentFiles, "miRecentFiles");
            // 
            // toolStripSeparator31
            // 
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            resources.ApplyResources(this.toolStripSeparator31, "toolStripSeparator31");
            // 
            // miExit
            // 
            this.miExit.Name = "miExit";
            resources.ApplyResources(this.miExit, "miExit");
            this.miExit.Click += new System.EventHandler(this.miExit_Click);
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.pathsToolStripMenuItem,
            this.systemToolStripMenuItem,
            this.languageToolStripMenuItem,
            this.toolStripSeparator30,
            this.miOverlays,
            this.miIgnoreWords,
            this.miCustomArticles,
            this.toolStripMenuItem1,
            this.maximumCastEntriesToolStripMenuItem,
            this.preferencesToolStripMenuItem1});
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            resources.ApplyResources(this.settingsToolStripMenuItem, "settingsToolStripMenuItem");
            // 
            // pathsToolStripMenuItem
            // 
            this.pathsToolStripMenuItem.Name = "pathsToolStripMenuItem";
            resources.ApplyResources(this.pathsToolStripMenuItem, "pathsToolStripMenuItem");
            this.pathsToolStripMenuItem.Click += new System.EventHandler(this.pathsToolStripMenuItem_Click);
            // 
            // systemToolStripMenuItem
            // 
            this.systemToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmCheckForUpdatesAtStartup,
            this.miCompressDatabaseOnExit,
            this.toolStripSeparator29,
            this.autoSaveToolStripMenuItem,
            this.mRUListItemsToolStripMenuItem,
            this.miAutoOpenLastDB,
            this.miMinimizeOnCommandlineScan,
            this.iMDBTop250ParametersToolStripMenuItem,
            this.toolStripSeparator32,
            this.miCreateNMJT2Indices,
            this.miRemoveNMJT2Indices,
            this.toolStripSeparator35,
            this.miDeleteMediaFiles,
            this.audioTagApplicationToolStripMenuItem,
            this.webQueryTimeoutSecondsToolStripMenuItem,
            this.toolStripSeparator36,
            this.miDebug});
            this.systemToolStripMenuItem.Name = "systemToolStripMenuItem";
            resources.ApplyResources(this.systemToolStripMenuItem, "systemToolStripMenuItem");
            // 
            // tsmCheckForUpdatesAtStartup
            // 
            this.tsmCheckForUpdatesAtStartup.Checked = true;
            this.tsmCheckForUpdatesAtStartup.CheckOnClick = true;
            this.tsmCheckForUpdatesAtStartup.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmCheckForUpdatesAtStartup.Name = "tsmCheckForUpdatesAtStartup";
            resources.ApplyResources(this.tsmCheckForUpdatesAtStartup, "tsmCheckForUpdatesAtStartup");
            // 
            // miCompressDatabaseOnExit
            // 
            this.miCompressDatabaseOnExit.CheckOnClick = true;
            this.miCompressDatabaseOnExit.Name = "miCompressDatabaseOnExit";
            resources.ApplyResources(this.miCompressDatabaseOnExit, "miCompressDatabaseOnExit");
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            resources.ApplyResources(this.toolStripSeparator29, "toolStripSeparator29");
            // 
            // autoSaveToolStripMenuItem
            // 
            this.autoSaveToolStripMenuItem.CheckOnClick = true;
            this.autoSaveToolStripMenuItem.Name = "autoSaveToolStripMenuItem";
            resources.ApplyResources(this.autoSaveToolStripMenuItem, "autoSaveToolStripMenuItem");
            // 
            // mRUListItemsToolStripMenuItem
            // 
            this.mRUListItemsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miMaxMRUItems});
            this.mRUListItemsToolStripMenuItem.Name = "mRUListItemsToolStripMenuItem";
            resources.ApplyResources(this.mRUListItemsToolStripMenuItem, "mRUListItemsToolStripMenuItem");
            // 
            // miMaxMRUItems
            // 
            this.miMaxMRUItems.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.miMaxMRUItems.DropDownWidth = 30;
            this.miMaxMRUItems.Items.AddRange(new object[] {
            resources.GetString("miMaxMRUItems.Items"),
            resources.GetString("miMaxMRUItems.Items1"),
            resources.GetString("miMaxMRUItems.Items2"),
            resources.GetString("miMaxMRUItems.Items3"),
            resources.GetString("miMaxMRUItems.Items4"),
            resources.GetString("miMaxMRUItems.Items5"),
            resources.GetString("miMaxMRUItems.Items6"),
            resources.GetString("miMaxMRUItems.Items7"),
            resources.GetString("miMaxMRUItems.Items8"),
            resources.GetString("miMaxMRUItems.Items9")});
            this.miMaxMRUItems.Name = "miMaxMRUItems";
            resources.ApplyResources(this.miMaxMRUItems, "miMaxMRUItems");
            // 
            // miAutoOpenLastDB
            // 
            this.miAutoOpenLastDB.CheckOnClick = true;
            this.miAutoOpenLastDB.Name = "miAutoOpenLastDB";
            resources.ApplyResources(this.miAutoOpenLastDB, "miAutoOpenLastDB");
            // 
            // miMinimizeOnCommandlineScan
            // 
            this.miMinimizeOnCommandlineScan.CheckOnClick = true;
            this.miMinimizeOnCommandlineScan.Name = "miMinimizeOnCommandlineScan";
            resources.ApplyResources(this.miMinimizeOnCommandlineScan, "miMinimizeOnCommandlineScan");
            // 
            // iMDBTop250ParametersToolStripMenuItem
            // 
            this.iMDBTop250ParametersToolStripMenuItem.Name = "iMDBTop250ParametersToolStripMenuItem";
            resources.ApplyResources(this.iMDBTop250ParametersToolStripMenuItem, "iMDBTop250ParametersToolStripMenuItem");
            this.iMDBTop250ParametersToolStripMenuItem.Click += new System.EventHandler(this.iMDBTop250ParametersToolStripMenuItem_Click);
            // 
            // toolStripSeparator32
            // 
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            resources.ApplyResources(this.toolStripSeparator32, "toolStripSeparator32");
            // 
            // miCreateNMJT2Indices
            // 
            resources.ApplyResources(this.miCreateNMJT2Indices, "miCreateNMJT2Indices");
            this.miCreateNMJT2Indices.Name = "miCreateNMJT2Indices";
            this.miCreateNMJT2Indices.Click += new System.EventHandler(this.miCreateNMJT2Indices_Click);
            // 
            // miRemoveNMJT2Indices
            // 
            resources.ApplyResources(this.miRemoveNMJT2Indices, "miRemoveNMJT2Indices");
            this.miRemoveNMJT2Indices.Name = "miRemoveNMJT2Indices";
            this.miRemoveNMJT2Indices.Click += new System.EventHandler(this.miRemoveNMJT2Indices_Click);
            // 
            // toolStripSeparator35
            // 
            this.toolStripSeparator35.Name = "toolStripSeparator35";
            resources.ApplyResources(this.toolStripSeparator35, "toolStripSeparator35");
            // 
            // miDeleteMediaFiles
            // 
            this.miDeleteMediaFiles.CheckOnClick = true;
            this.miDeleteMediaFiles.Name = "miDeleteMediaFiles";
            resources.ApplyResources(this.miDeleteMediaFiles, "miDeleteMediaFiles");
            this.miDeleteMediaFiles.Click += new System.EventHandler(this.miDeleteMediaFiles_Click);
            // 
            // audioTagApplicationToolStripMenuItem
            // 
            this.audioTagApplicationToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mitbTagApplication});
            this.audioTagApplicationToolStripMenuItem.Name = "audioTagApplicationToolStripMenuItem";
            resources.ApplyResources(this.audioTagApplicationToolStripMenuItem, "audioTagApplicationToolStripMenuItem");
            // 
            // mitbTagApplication
            // 
            resources.ApplyResources(this.mitbTagApplication, "mitbTagApplication");
            this.mitbTagApplication.AutoToolTip = true;
            this.mitbTagApplication.Name = "mitbTagApplication";
            // 
            // webQueryTimeoutSecondsToolStripMenuItem
            // 
            this.webQueryTimeoutSecondsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miWebTimeout});
            this.webQueryTimeoutSecondsToolStripMenuItem.Name = "webQueryTimeoutSecondsToolStripMenuItem";
            resources.ApplyResources(this.webQueryTimeoutSecondsToolStripMenuItem, "webQueryTimeoutSecondsToolStripMenuItem");
            // 
            // miWebTimeout
            // 
            this.miWebTimeout.Name = "miWebTimeout";
            resources.ApplyResources(this.miWebTimeout, "miWebTimeout");
            this.miWebTimeout.Leave += new System.EventHandler(this.miWebTimeout_Leave);
            // 
            // toolStripSeparator36
            // 
            this.toolStripSeparator36.Name = "toolStripSeparator36";
            resources.ApplyResources(this.toolStripSeparator36, "toolStripSeparator36");
            // 
            // miDebug
            // 
            this.miDebug.CheckOnClick = true;
            this.miDebug.Name = "miDebug";
            resources.ApplyResources(this.miDebug, "miDebug");
            this.miDebug.Click += new System.EventHandler(this.miDebug_Click);
            // 
            // languageToolStripMenuItem
            // 
            this.languageToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.micboLanguage});
            this.languageToolStripMenuItem.Name = "languageToolStripMenuItem";
            resources.ApplyResources(this.languageToolStripMenuItem, "languageToolStripMenuItem");
            // 
            // micboLanguage
            // 
            this.micboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.micboLanguage.Items.AddRange(new object[] {
            resources.GetString("micboLanguage.Items"),
            resources.GetString("micboLanguage.Items1"),
            resources.GetString("micboLanguage.Items2"),
            resources.GetString("micboLanguage.Items3"),
            resources.GetString("micboLanguage.Items4")});
            this.micboLanguage.Name = "micboLanguage";
            resources.ApplyResources(this.micboLanguage, "micboLanguage");
            this.micboLanguage.SelectedIndexChanged += new System.EventHandler(this.micboLanguage_SelectedIndexChanged);
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            resources.ApplyResources(this.toolStripSeparator30, "toolStripSeparator30");
            // 
            // miOverlays
            // 
            this.miOverlays.Name = "miOverlays";
            resources.ApplyResources(this.miOverlays, "miOverlays");
            this.miOverlays.Click += new System.EventHandler(this.miOverlays_Click);
            // 
            // miIgnoreWords
            // 
            this.miIgnoreWords.Name = "miIgnoreWords";
            resources.ApplyResources(this.miIgnoreWords, "miIgnoreWords");
            this.miIgnoreWords.Click += new System.EventHandler(this.miIgnoreWords_Click);
            // 
            // miCustomArticles
            // 
            this.miCustomArticles.Name = "miCustomArticles";
            resources.ApplyResources(this.miCustomArticles, "miCustomArticles");
            this.miCustomArticles.Click += new System.EventHandler(this.miCustomArticles_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmSeasonWording});
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            resources.ApplyResources(this.toolStripMenuItem1, "toolStripMenuItem1");
            // 
            // tsmSeasonWording
            // 
            this.tsmSeasonWording.Name = "tsmSeasonWording";
            resources.ApplyResources(this.tsmSeasonWording, "tsmSeasonWording");
            // 
            // maximumCastEntriesToolStripMenuItem
            // 
            this.maximumCastEntriesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miMaxCast});
            this.maximumCastEntriesToolStripMenuItem.Name = "maximumCastEntriesToolStripMenuItem";
            resources.ApplyResources(this.maximumCastEntriesToolStripMenuItem, "maximumCastEntriesToolStripMenuItem");
            // 
            // miMaxCast
            // 
            this.miMaxCast.Name = "miMaxCast";
            resources.ApplyResources(this.miMaxCast, "miMaxCast");
            this.miMaxCast.Leave += new System.EventHandler(this.miMaxCast_Leave);
            this.miMaxCast.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.miMaxCast_KeyPress);
            // 
            // preferencesToolStripMenuItem1
            // 
            this.preferencesToolStripMenuItem1.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmUseIMDBRating,
            this.tsmRoundUpIMDB,
            this.tsmDontProcessArticle,
            this.mi720PWallpapers,
            this.tsmAllowPrompts,
            this.miDefaultToEnglish,
            this.chkDoNotImportnfo,
            this.miSkipTrailers,
            this.miKeepAspect,
            this.miMakeTitlesAllCapitals,
            this.miPrefixTrackNumber,
            this.preferencesToolStripMenuItem,
            this.chkRecentByTime});
            this.preferencesToolStripMenuItem1.Name = "preferencesToolStripMenuItem1";
            resources.ApplyResources(this.preferencesToolStripMenuItem1, "preferencesToolStripMenuItem1");
            // 
            // tsmUseIMDBRating
            // 
            this.tsmUseIMDBRating.CheckOnClick = true;
            this.tsmUseIMDBRating.Name = "tsmUseIMDBRating";
            resources.ApplyResources(this.tsmUseIMDBRating, "tsmUseIMDBRating");
            // 
            // tsmRoundUpIMDB
            // 
            this.tsmRoundUpIMDB.CheckOnClick = true;
            this.tsmRoundUpIMDB.Name = "tsmRoundUpIMDB";
            resources.ApplyResources(this.tsmRoundUpIMDB, "tsmRoundUpIMDB");
            // 
            // tsmDontProcessArticle
            // 
            this.tsmDontProcessArticle.CheckOnClick = true;
            this.tsmDontProcessArticle.Name = "tsmDontProcessArticle";
            resources.ApplyResources(this.tsmDontProcessArticle, "tsmDontProcessArticle");
            this.tsmDontProcessArticle.Click += new System.EventHandler(this.tsmDontProcessArticle_Click);
            // 
            // mi720PWallpapers
            // 
            this.mi720PWallpapers.CheckOnClick = true;
            this.mi720PWallpapers.Name = "mi720PWallpapers";
            resources.ApplyResources(this.mi720PWallpapers, "mi720PWallpapers");
            // 
            // tsmAllowPrompts
            // 
            this.tsmAllowPrompts.CheckOnClick = true;
            this.tsmAllowPrompts.Name = "tsmAllowPrompts";
            resources.ApplyResources(this.tsmAllowPrompts, "tsmAllowPrompts");
            // 
            // miDefaultToEnglish
            // 
            this.miDefaultToEnglish.CheckOnClick = true;
            this.miDefaultToEnglish.Name = "miDefaultToEnglish";
            resources.ApplyResources(this.miDefaultToEnglish, "miDefaultToEnglish");
            // 
            // chkDoNotImportnfo
            // 
            this.chkDoNotImportnfo.CheckOnClick = true;
            this.chkDoNotImportnfo.Name = "chkDoNotImportnfo";
            resources.ApplyResources(this.chkDoNotImportnfo, "chkDoNotImportnfo");
            // 
            // miSkipTrailers
            // 
            this.miSkipTrailers.CheckOnClick = true;
            this.miSkipTrailers.Name = "miSkipTrailers";
            resources.ApplyResources(this.miSkipTrailers, "miSkipTrailers");
            // 
            // miKeepAspect
            // 
            this.miKeepAspect.Checked = true;
            this.miKeepAspect.CheckOnClick = true;
            this.miKeepAspect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.miKeepAspect.Name = "miKeepAspect";
            resources.ApplyResources(this.miKeepAspect, "miKeepAspect");
            // 
            // miMakeTitlesAllCapitals
            // 
            this.miMakeTitlesAllCapitals.CheckOnClick = true;
            this.miMakeTitlesAllCapitals.Name = "miMakeTitlesAllCapitals";
            resources.ApplyResources(this.miMakeTitlesAllCapitals, "miMakeTitlesAllCapitals");
            // 
            // miPrefixTrackNumber
            // 
            this.miPrefixTrackNumber.CheckOnClick = true;
            this.miPrefixTrackNumber.Name = "miPrefixTrackNumber";
            resources.ApplyResources(this.miPrefixTrackNumber, "miPrefixTrackNumber");
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.blahToolStripMenuItem});
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            resources.ApplyResources(this.preferencesToolStripMenuItem, "preferencesToolStripMenuItem");
            // 
            // blahToolStripMenuItem
            // 
            this.blahToolStripMenuItem.Name = "blahToolStripMenuItem";
            resources.ApplyResources(this.blahToolStripMenuItem, "blahToolStripMenuItem");
            // 
            // chkRecentByTime
            // 
            this.chkRecentByTime.CheckOnClick = true;
            this.chkRecentByTime.Name = "chkRecentByTime";
            resources.ApplyResources(this.chkRecentByTime, "chkRecentByTime");
            // 
            // moActions
            // 
            this.moActions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miNewEntry,
            this.miAddEntry,
            this.miDeleteEntry,
            this.toolStripSeparator21,
            this.miMediaInfoUpdate,
            this.toolStripSeparator22,
            this.miPlay,
            this.miMarkAsWatched,
            this.miResetPlayCount,
            this.miEditItemGenre,
            this.toolStripSeparator23,
            this.miRefreshTree,
            this.miExpandTree,
            this.miCollapseTree,
            this.toolStripSeparator24,
            this.miBulkGenreEdit,
            this.miMarkAllWatched,
            this.miUnmarkAllWatched,
            this.miExecuteSQL,
            this.miScanSpecificFolder,
            this.miMassAddOverlays});
            this.moActions.Name = "moActions";
            resources.ApplyResources(this.moActions, "moActions");
            // 
            // miNewEntry
            // 
            resources.ApplyResources(this.miNewEntry, "miNewEntry");
            this.miNewEntry.Name = "miNewEntry";
            this.miNewEntry.Click += new System.EventHandler(this.miNewEntry_Click);
            // 
            // miAddEntry
            // 
            resources.ApplyResources(this.miAddEntry, "miAddEntry");
            this.miAddEntry.Name = "miAddEntry";
            this.miAddEntry.Click += new System.EventHandler(this.miAddEntry_Click);
            // 
            // miDeleteEntry
            // 
            resources.ApplyResources(this.miDeleteEntry, "miDeleteEntry");
            this.miDeleteEntry.Name = "miDeleteEntry";
            this.miDeleteEntry.Click += new System.EventHandler(this.miDeleteEntry_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            resources.ApplyResources(this.toolStripSeparator21, "toolStripSeparator21");
            // 
            // miMediaInfoUpdate
            // 
            resources.ApplyResources(this.miMediaInfoUpdate, "miMediaInfoUpdate");
            this.miMediaInfoUpdate.Name = "miMediaInfoUpdate";
            this.miMediaInfoUpdate.Click += new System.EventHandler(this.miMediaInfoUpdate_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            resources.ApplyResources(this.toolStripSeparator22, "toolStripSeparator22");
            // 
            // miPlay
            // 
            resources.ApplyResources(this.miPlay, "miPlay");
            this.miPlay.Name = "miPlay";
            this.miPlay.Click += new System.EventHandler(this.miPlay_Click);
            // 
            // miMarkAsWatched
            // 
            this.miMarkAsWatched.Name = "miMarkAsWatched";
            resources.ApplyResources(this.miMarkAsWatched, "miMarkAsWatched");
            this.miMarkAsWatched.Click += new System.EventHandler(this.miMarkAsWatched_Click);
            // 
            // miResetPlayCount
            // 
            this.miResetPlayCount.Name = "miResetPlayCount";
            resources.ApplyResources(this.miResetPlayCount, "miResetPlayCount");
            this.miResetPlayCount.Click += new System.EventHandler(this.miResetPlayCount_Click);
            // 
            // miEditItemGenre
            // 
            this.miEditItemGenre.Name = "miEditItemGenre";
            resources.ApplyResources(this.miEditItemGenre, "miEditItemGenre");
            this.miEditItemGenre.Click += new System.EventHandler(this.miEditItemGenre_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            resources.ApplyResources(this.toolStripSeparator23, "toolStripSeparator23");
            // 
            // miRefreshTree
            // 
            resources.ApplyResources(this.miRefreshTree, "miRefreshTree");
            this.miRefreshTree.Name = "miRefreshTree";
            this.miRefreshTree.Click += new System.EventHandler(this.miRefreshTree_Click);
            // 
            // miExpandTree
            // 
            resources.ApplyResources(this.miExpandTree, "miExpandTree");
            this.miExpandTree.Name = "miExpandTree";
            this.miExpandTree.Click += new System.EventHandler(this.miExpandTree_Click);
            // 
            // miCollapseTree
            // 
            resources.ApplyResources(this.miCollapseTree, "miCollapseTree");
            this.miCollapseTree.Name = "miCollapseTree";
            this.miCollapseTree.Click += new System.EventHandler(this.miCollapseTree_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            resources.ApplyResources(this.toolStripSeparator24, "toolStripSeparator24");
            // 
            // miBulkGenreEdit
            // 
            resources.ApplyResources(this.miBulkGenreEdit, "miBulkGenreEdit");
            this.miBulkGenreEdit.Name = "miBulkGenreEdit";
            this.miBulkGenreEdit.Click += new System.EventHandler(this.miBulkGenreEdit_Click);
            // 
            // miMarkAllWatched
            // 
            this.miMarkAllWatched.Name = "miMarkAllWatched";
            resources.ApplyResources(this.miMarkAllWatched, "miMarkAllWatched");
            this.miMarkAllWatched.Click += new System.EventHandler(this.miMarkAllWatched_Click);
            // 
            // miUnmarkAllWatched
            // 
            this.miUnmarkAllWatched.Name = "miUnmarkAllWatched";
            resources.ApplyResources(this.miUnmarkAllWatched, "miUnmarkAllWatched");
            this.miUnmarkAllWatched.Click += new System.EventHandler(this.miUnmarkAllWatched_Click);
            // 
            // miExecuteSQL
            // 
            this.miExecuteSQL.Name = "miExecuteSQL";
            resources.ApplyResources(this.miExecuteSQL, "miExecuteSQL");
            this.miExecuteSQL.Click += new System.EventHandler(this.miExecuteSQL_Click);
            // 
            // miScanSpecificFolder
            // 
            this.miScanSpecificFolder.Name = "miScanSpecificFolder";
            resources.ApplyResources(this.miScanSpecificFolder, "miScanSpecificFolder");
            this.miScanSpecificFolder.Click += new System.EventHandler(this.miScanSpecificFolder_Click);
            // 
            // miMassAddOverlays
            // 
            this.miMassAddOverlays.Name = "miMassAddOverlays";
            resources.ApplyResources(this.miMassAddOverlays, "miMassAddOverlays");
            this.miMassAddOverlays.Click += new System.EventHandler(this.miMassAddOverlays_Click);
            // 
            // moviesToolStripMenuItem
            // 
            this.moviesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSeparator19,
            this.miMoveToNewTVShow,
            this.miMoveToNewMovieEntry,
            this.toolStripSeparator20,
            this.miUpdateInfoFromTheMovieDB});
            this.moviesToolStripMenuItem.Name = "moviesToolStripMenuItem";
            resources.ApplyResources(this.moviesToolStripMenuItem, "moviesToolStripMenuItem");
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            resources.ApplyResources(this.toolStripSeparator19, "toolStripSeparator19");
            // 
            // miMoveToNewTVShow
            // 
            resources.ApplyResources(this.miMoveToNewTVShow, "miMoveToNewTVShow");
            this.miMoveToNewTVShow.Name = "miMoveToNewTVShow";
            this.miMoveToNewTVShow.Click += new System.EventHandler(this.miMoveToNewTVShow_Click);
            // 
            // miMoveToNewMovieEntry
            // 
            resources.ApplyResources(this.miMoveToNewMovieEntry, "miMoveToNewMovieEntry");
            this.miMoveToNewMovieEntry.Name = "miMoveToNewMovieEntry";
            this.miMoveToNewMovieEntry.Click += new System.EventHandler(this.miMoveToNewMovieEntry_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            resources.ApplyResources(this.toolStripSeparator20, "toolStripSeparator20");
            // 
            // miUpdateInfoFromTheMovieDB
            // 
            resources.ApplyResources(this.miUpdateInfoFromTheMovieDB, "miUpdateInfoFromTheMovieDB");
            this.miUpdateInfoFromTheMovieDB.Name = "miUpdateInfoFromTheMovieDB";
            this.miUpdateInfoFromTheMovieDB.Click += new System.EventHandler(this.miUpdateInfoFromTheMovieDB_Click);
            // 
            // tVShowsToolStripMenuItem
            // 
            this.tVShowsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miChangeSeasonNumber,
            this.miMoveToMovies,
            this.miUpdateInfoFromTheTVDB,
            this.tsbMoveToNewSeries,
            this.miReportOnAllMissingEpisodes});
            this.tVShowsToolStripMenuItem.Name = "tVShowsToolStripMenuItem";
            resources.ApplyResources(this.tVShowsToolStripMenuItem, "tVShowsToolStripMenuItem");
            // 
            // miChangeSeasonNumber
            // 
            this.miChangeSeasonNumber.Name = "miChangeSeasonNumber";
            resources.ApplyResources(this.miChangeSeasonNumber, "miChangeSeasonNumber");
            this.miChangeSeasonNumber.Click += new System.EventHandler(this.miChangeSeasonNumber_Click);
            // 
            // miMoveToMovies
            // 
            resources.ApplyResources(this.miMoveToMovies, "miMoveToMovies");
            this.miMoveToMovies.Name = "miMoveToMovies";
            this.miMoveToMovies.Click += new System.EventHandler(this.miMoveToMovies_Click);
            // 
            // miUpdateInfoFromTheTVDB
            // 
            resources.ApplyResources(this.miUpdateInfoFromTheTVDB, "miUpdateInfoFromTheTVDB");
            this.miUpdateInfoFromTheTVDB.Name = "miUpdateInfoFromTheTVDB";
            this.miUpdateInfoFromTheTVDB.Click += new System.EventHandler(this.miUpdateInfoFromTheTVDB_Click);
            // 
            // tsbMoveToNewSeries
            // 
            this.tsbMoveToNewSeries.Name = "tsbMoveToNewSeries";
            resources.ApplyResources(this.tsbMoveToNewSeries, "tsbMoveToNewSeries");
            this.tsbMoveToNewSeries.Click += new System.EventHandler(this.tsbMoveToNewSeries_Click);
            // 
            // miReportOnAllMissingEpisodes
            // 
            this.miReportOnAllMissingEpisodes.Name = "miReportOnAllMissingEpisodes";
            resources.ApplyResources(this.miReportOnAllMissingEpisodes, "miReportOnAllMissingEpisodes");
            this.miReportOnAllMissingEpisodes.Click += new System.EventHandler(this.miReportOnAllMissingEpisodes_Click);
            // 
            // musicToolStripMenuItem
            // 
            this.musicToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miBrowseAlbumImages,
            this.miGroupStrayTracksToThisAlbum,
            this.miAddNMJBasedPlaylist,
            this.miAddM3uPlaylistFile});
            this.musicToolStripMenuItem.Name = "musicToolStripMenuItem";
            resources.ApplyResources(this.musicToolStripMenuItem, "musicToolStripMenuItem");
            // 
            // miBrowseAlbumImages
            // 
            this.miBrowseAlbumImages.Name = "miBrowseAlbumImages";
            resources.ApplyResources(this.miBrowseAlbumImages, "miBrowseAlbumImages");
            this.miBrowseAlbumImages.Click += new System.EventHandler(this.miBrowseAlbumImages_Click);
            // 
            // miGroupStrayTracksToThisAlbum
            // 
            resources.ApplyResources(this.miGroupStrayTracksToThisAlbum, "miGroupStrayTracksToThisAlbum");
            this.miGroupStrayTracksToThisAlbum.Name = "miGroupStrayTracksToThisAlbum";
            this.miGroupStrayTracksToThisAlbum.Click += new System.EventHandler(this.miGroupStrayTracksToThisAlbum_Click);
            // 
            // miAddNMJBasedPlaylist
            // 
            this.miAddNMJBasedPlaylist.Name = "miAddNMJBasedPlaylist";
            resources.ApplyResources(this.miAddNMJBasedPlaylist, "miAddNMJBasedPlaylist");
            this.miAddNMJBasedPlaylist.Click += new System.EventHandler(this.miAddNMJBasedPlaylist_Click);
            // 
            // miAddM3uPlaylistFile
            // 
            this.miAddM3uPlaylistFile.Name = "miAddM3uPlaylistFile";
            resources.ApplyResources(this.miAddM3uPlaylistFile, "miAddM3uPlaylistFile");
            this.miAddM3uPlaylistFile.Click += new System.EventHandler(this.miAddM3uPlaylistFile_Click);
            // 
            // utilitiesToolStripMenuItem
            // 
            this.utilitiesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFixVideoCount,
            this.miFixOrphanedSeasons,
            this.miFixInPaths,
            this.miBulkGetIMDBRatings,
            this.miDeleteOrphanedRecords,
            this.mRebuildIndex,
            this.miCleanUpImageFolders,
            this.miFixSubs,
            this.miEditIndices,
            this.miRemoveBackups,
            this.miTrimCastEntries,
            this.miRebuildSCANDIRSIDs,
            this.findDuplicatesCurrentTabToolStripMenuItem});
            this.utilitiesToolStripMenuItem.Name = "utilitiesToolStripMenuItem";
            resources.ApplyResources(this.utilitiesToolStripMenuItem, "utilitiesToolStripMenuItem");
            // 
            // miFixVideoCount
            // 
            this.miFixVideoCount.Name = "miFixVideoCount";
            resources.ApplyResources(this.miFixVideoCount, "miFixVideoCount");
            this.miFixVideoCount.Click += new System.EventHandler(this.miFixVideoCount_Click);
            // 
            // miFixOrphanedSeasons
            // 
            resources.ApplyResources(this.miFixOrphanedSeasons, "miFixOrphanedSeasons");
            this.miFixOrphanedSeasons.Name = "miFixOrphanedSeasons";
            this.miFixOrphanedSeasons.Click += new System.EventHandler(this.miFixOrphanedSeasons_Click);
            // 
            // miFixInPaths
            // 
            this.miFixInPaths.Name = "miFixInPaths";
            resources.ApplyResources(this.miFixInPaths, "miFixInPaths");
            this.miFixInPaths.Click += new System.EventHandler(this.miFixInPaths_Click);
            // 
            // miBulkGetIMDBRatings
            // 
            this.miBulkGetIMDBRatings.Name = "miBulkGetIMDBRatings";
            resources.ApplyResources(this.miBulkGetIMDBRatings, "miBulkGetIMDBRatings");
            this.miBulkGetIMDBRatings.Click += new System.EventHandler(this.miBulkGetIMDBRatings_Click);
            // 
            // miDeleteOrphanedRecords
            // 
            resources.ApplyResources(this.miDeleteOrphanedRecords, "miDeleteOrphanedRecords");
            this.miDeleteOrphanedRecords.Name = "miDeleteOrphanedRecords";
            this.miDeleteOrphanedRecords.Click += new System.EventHandler(this.miDeleteOrphanedRecords_Click);
            // 
            // mRebuildIndex
            // 
            this.mRebuildIndex.Name = "mRebuildIndex";
            resources.ApplyResources(this.mRebuildIndex, "mRebuildIndex");
            this.mRebuildIndex.Click += new System.EventHandler(this.mRebuildIndex_Click);
            // 
            // miCleanUpImageFolders
            // 
            this.miCleanUpImageFolders.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCleanImageAll,
            this.miCleanImageVideoPosters,
            this.miCleanImageVideoThumbnails,
            this.miCleanImageMusicCovers,
            this.miCleanImageMusicThumbnails});
            resources.ApplyResources(this.miCleanUpImageFolders, "miCleanUpImageFolders");
            this.miCleanUpImageFolders.Name = "miCleanUpImageFolders";
            // 
            // miCleanImageAll
            // 
            this.miCleanImageAll.Name = "miCleanImageAll";
            resources.ApplyResources(this.miCleanImageAll, "miCleanImageAll");
            this.miCleanImageAll.Click += new System.EventHandler(this.miCleanImageAll_Click);
            // 
            // miCleanImageVideoPosters
            // 
            this.miCleanImageVideoPosters.Name = "miCleanImageVideoPosters";
            resources.ApplyResources(this.miCleanImageVideoPosters, "miCleanImageVideoPosters");
            this.miCleanImageVideoPosters.Click += new System.EventHandler(this.miCleanImageVideoPosters_Click);
            // 
            // miCleanImageVideoThumbnails
            // 
            this.miCleanImageVideoThumbnails.Name = "miCleanImageVideoThumbnails";
            resources.ApplyResources(this.miCleanImageVideoThumbnails, "miCleanImageVideoThumbnails");
            this.miCleanImageVideoThumbnails.Click += new System.EventHandler(this.miCleanImageVideoThumbnails_Click);
            // 
            // miCleanImageMusicCovers
            // 
            this.miCleanImageMusicCovers.Name = "miCleanImageMusicCovers";
            resources.ApplyResources(this.miCleanImageMusicCovers, "miCleanImageMusicCovers");
            this.miCleanImageMusicCovers.Click += new System.EventHandler(this.miCleanImageMusicCovers_Click);
            // 
            // miCleanImageMusicThumbnails
            // 
            this.miCleanImageMusicThumbnails.Name = "miCleanImageMusicThumbnails";
            resources.ApplyResources(this.miCleanImageMusicThumbnails, "miCleanImageMusicThumbnails");
            this.miCleanImageMusicThumbnails.Click += new System.EventHandler(this.miCleanImageMusicThumbnails_Click);
            // 
            // miFixSubs
            // 
            this.miFixSubs.Name = "miFixSubs";
            resources.ApplyResources(this.miFixSubs, "miFixSubs");
            this.miFixSubs.Click += new System.EventHandler(this.miFixSubs_Click);
            // 
            // miEditIndices
            // 
            this.miEditIndices.Name = "miEditIndices";
            resources.ApplyResources(this.miEditIndices, "miEditIndices");
            this.miEditIndices.Click += new System.EventHandler(this.miEditIndices_Click);
            // 
            // miRemoveBackups
            // 
            this.miRemoveBackups.Name = "miRemoveBackups";
            resources.ApplyResources(this.miRemoveBackups, "miRemoveBackups");
            this.miRemoveBackups.Click += new System.EventHandler(this.miRemoveBackups_Click);
            // 
            // miTrimCastEntries
            // 
            this.miTrimCastEntries.Name = "miTrimCastEntries";
            resources.ApplyResources(this.miTrimCastEntries, "miTrimCastEntries");
            this.miTrimCastEntries.Click += new System.EventHandler(this.miTrimCastEntries_Click);
            // 
            // miRebuildSCANDIRSIDs
            // 
            this.miRebuildSCANDIRSIDs.Name = "miRebuildSCANDIRSIDs";
            resources.ApplyResources(this.miRebuildSCANDIRSIDs, "miRebuildSCANDIRSIDs");
            this.miRebuildSCANDIRSIDs.Click += new System.EventHandler(this.miRebuildSCANDIRSIDs_Click);
            // 
            // findDuplicatesCurrentTabToolStripMenuItem
            // 
            this.findDuplicatesCurrentTabToolStripMenuItem.Name = "findDuplicatesCurrentTabToolStripMenuItem";
            resources.ApplyResources(this.findDuplicatesCurrentTabToolStripMenuItem, "findDuplicatesCurrentTabToolStripMenuItem");
            this.findDuplicatesCurrentTabToolStripMenuItem.Click += new System.EventHandler(this.findDuplicatesCurrentTabToolStripMenuItem_Click);
            // 
            // bulkActionsToolStripMenuItem
            // 
            this.bulkActionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miUpdateAllAudioMI,
            this.miScanAndAddNewMedia,
            this.miCleanCoverImagePaths,
            this.miUpdateAllMoviesFromTheMovieDB,
            this.miUpdateAllTVSeriesFromTheTVDB,
            this.miFillInMissingVideoImages,
            this.miFillInMissingAudioImages,
            this.miRemoveDeletedFileEntries,
            this.miOptimiseImages,
            this.miBulkExportnfoFiles});
            this.bulkActionsToolStripMenuItem.Name = "bulkActionsToolStripMenuItem";
            resources.ApplyResources(this.bulkActionsToolStripMenuItem, "bulkActionsToolStripMenuItem");
            // 
            // miUpdateAllAudioMI
            // 
            this.miUpdateAllAudioMI.Name = "miUpdateAllAudioMI";
            resources.ApplyResources(this.miUpdateAllAudioMI, "miUpdateAllAudioMI");
            this.miUpdateAllAudioMI.Click += new System.EventHandler(this.miUpdateAllAudioMI_Click);
            // 
            // miScanAndAddNewMedia
            // 
            this.miScanAndAddNewMedia.Name = "miScanAndAddNewMedia";
            resources.ApplyResources(this.miScanAndAddNewMedia, "miScanAndAddNewMedia");
            this.miScanAndAddNewMedia.Click += new System.EventHandler(this.miScanAndAddNewMedia_Click);
            // 
            // miCleanCoverImagePaths
            // 
            this.miCleanCoverImagePaths.Name = "miCleanCoverImagePaths";
            resources.ApplyResources(this.miCleanCoverImagePaths, "miCleanCoverImagePaths");
            this.miCleanCoverImagePaths.Click += new System.EventHandler(this.miCleanCoverImagePaths_Click);
            // 
            // miUpdateAllMoviesFromTheMovieDB
            // 
            this.miUpdateAllMoviesFromTheMovieDB.Name = "miUpdateAllMoviesFromTheMovieDB";
            resources.ApplyResources(this.miUpdateAllMoviesFromTheMovieDB, "miUpdateAllMoviesFromTheMovieDB");
            this.miUpdateAllMoviesFromTheMovieDB.Click += new System.EventHandler(this.miUpdateAllMoviesFromTheMovieDB_Click);
            // 
            // miUpdateAllTVSeriesFromTheTVDB
            // 
            this.miUpdateAllTVSeriesFromTheTVDB.Name = "miUpdateAllTVSeriesFromTheTVDB";
            resources.ApplyResources(this.miUpdateAllTVSeriesFromTheTVDB, "miUpdateAllTVSeriesFromTheTVDB");
            this.miUpdateAllTVSeriesFromTheTVDB.Click += new System.EventHandler(this.miUpdateAllTVSeriesFromTheTVDB_Click);
            // 
            // miFillInMissingVideoImages
            // 
            this.miFillInMissingVideoImages.Name = "miFillInMissingVideoImages";
            resources.ApplyResources(this.miFillInMissingVideoImages, "miFillInMissingVideoImages");
            this.miFillInMissingVideoImages.Click += new System.EventHandler(this.miFillInMissingVideoImages_Click);
            // 
            // miFillInMissingAudioImages
            // 
            this.miFillInMissingAudioImages.Name = "miFillInMissingAudioImages";
            resources.ApplyResources(this.miFillInMissingAudioImages, "miFillInMissingAudioImages");
            this.miFillInMissingAudioImages.Click += new System.EventHandler(this.miFillInMissingAudioImages_Click);
            // 
            // miRemoveDeletedFileEntries
            // 
            this.miRemoveDeletedFileEntries.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmRemoveDeletedAll,
            this.tsmRemoveDeletedVideo,
            this.tsmRemoveDeletedMusic,
            this.tsmRemoveDeletedPhoto});
            this.miRemoveDeletedFileEntries.Name = "miRemoveDeletedFileEntries";
            resources.ApplyResources(this.miRemoveDeletedFileEntries, "miRemoveDeletedFileEntries");
            // 
            // tsmRemoveDeletedAll
            // 
            this.tsmRemoveDeletedAll.Name = "tsmRemoveDeletedAll";
            resources.ApplyResources(this.tsmRemoveDeletedAll, "tsmRemoveDeletedAll");
            this.tsmRemoveDeletedAll.Click += new System.EventHandler(this.tsmRemoveDeletedAll_Click);
            // 
            // tsmRemoveDeletedVideo
            // 
            this.tsmRemoveDeletedVideo.Name = "tsmRemoveDeletedVideo";
            resources.ApplyResources(this.tsmRemoveDeletedVideo, "tsmRemoveDeletedVideo");
            this.tsmRemoveDeletedVideo.Click += new System.EventHandler(this.tsmRemoveDeletedVideo_Click);
            // 
            // tsmRemoveDeletedMusic
            // 
            this.tsmRemoveDeletedMusic.Name = "tsmRemoveDeletedMusic";
            resources.ApplyResources(this.tsmRemoveDeletedMusic, "tsmRemoveDeletedMusic");
            this.tsmRemoveDeletedMusic.Click += new System.EventHandler(this.tsmRemoveDeletedMusic_Click);
            // 
            // tsmRemoveDeletedPhoto
            // 
            this.tsmRemoveDeletedPhoto.Name = "tsmRemoveDeletedPhoto";
            resources.ApplyResources(this.tsmRemoveDeletedPhoto, "tsmRemoveDeletedPhoto");
            this.tsmRemoveDeletedPhoto.Click += new System.EventHandler(this.tsmRemoveDeletedPhoto_Click);
            // 
            // miOptimiseImages
            // 
            this.miOptimiseImages.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOptimiseAll,
            this.miOptimseVideoPosters,
            this.miOptimiseVideoThumbs,
            this.miOptimiseVideoWall,
            this.miOptimiseMusicCovers,
            this.miOptimiseMusicThumb});
            this.miOptimiseImages.Name = "miOptimiseImages";
            resources.ApplyResources(this.miOptimiseImages, "miOptimiseImages");
            // 
            // miOptimiseAll
            // 
            this.miOptimiseAll.Name = "miOptimiseAll";
            resources.ApplyResources(this.miOptimiseAll, "miOptimiseAll");
            this.miOptimiseAll.Click += new System.EventHandler(this.miOptimiseAll_Click);
            // 
            // miOptimseVideoPosters
            // 
            this.miOptimseVideoPosters.Name = "miOptimseVideoPosters";
            resources.ApplyResources(this.miOptimseVideoPosters, "miOptimseVideoPosters");
            this.miOptimseVideoPosters.Click += new System.EventHandler(this.miOptimseVideoPosters_Click);
            // 
            // miOptimiseVideoThumbs
            // 
            this.miOptimiseVideoThumbs.Name = "miOptimiseVideoThumbs";
            resources.ApplyResources(this.miOptimiseVideoThumbs, "miOptimiseVideoThumbs");
            this.miOptimiseVideoThumbs.Click += new System.EventHandler(this.miOptimiseVideoThumbs_Click);
            // 
            // miOptimiseVideoWall
            // 
            this.miOptimiseVideoWall.Name = "miOptimiseVideoWall";
            resources.ApplyResources(this.miOptimiseVideoWall, "miOptimiseVideoWall");
            this.miOptimiseVideoWall.Click += new System.EventHandler(this.miOptimiseVideoWall_Click);
            // 
            // miOptimiseMusicCovers
            // 
            this.miOptimiseMusicCovers.Name = "miOptimiseMusicCovers";
            resources.ApplyResources(this.miOptimiseMusicCovers, "miOptimiseMusicCovers");
            this.miOptimiseMusicCovers.Click += new System.EventHandler(this.miOptimiseMusicCovers_Click);
            // 
            // miOptimiseMusicThumb
            // 
            this.miOptimiseMusicThumb.Name = "miOptimiseMusicThumb";
            resources.ApplyResources(this.miOptimiseMusicThumb, "miOptimiseMusicThumb");
            this.miOptimiseMusicThumb.Click += new System.EventHandler(this.miOptimiseMusicThumb_Click);
            // 
            // miBulkExportnfoFiles
            // 
            this.miBulkExportnfoFiles.Name = "miBulkExportnfoFiles";
            resources.ApplyResources(this.miBulkExportnfoFiles, "miBulkExportnfoFiles");
            this.miBulkExportnfoFiles.Click += new System.EventHandler(this.miBulkExportnfoFiles_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.nMJToolboxnetToolStripMenuItem,
            this.nMJForumThreadToolStripMenuItem,
            this.toolStripSeparator3,
            this.helpToolStripMenuItem1,
            this.toolStripSeparator2,
            this.tsmAbout});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            resources.ApplyResources(this.helpToolStripMenuItem, "helpToolStripMenuItem");
            // 
            // nMJToolboxnetToolStripMenuItem
            // 
            this.nMJToolboxnetToolStripMenuItem.Name = "nMJToolboxnetToolStripMenuItem";
            resources.ApplyResources(this.nMJToolboxnetToolStripMenuItem, "nMJToolboxnetToolStripMenuItem");
            this.nMJToolboxnetToolStripMenuItem.Click += new System.EventHandler(this.nMJToolboxnetToolStripMenuItem_Click);
            // 
            // nMJForumThreadToolStripMenuItem
            // 
            this.nMJForumThreadToolStripMenuItem.Name = "nMJForumThreadToolStripMenuItem";
            resources.ApplyResources(this.nMJForumThreadToolStripMenuItem, "nMJForumThreadToolStripMenuItem");
            this.nMJForumThreadToolStripMenuItem.Click += new System.EventHandler(this.nMJForumThreadToolStripMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // helpToolStripMenuItem1
            // 
            this.helpToolStripMenuItem1.Name = "helpToolStripMenuItem1";
            resources.ApplyResources(this.helpToolStripMenuItem1, "helpToolStripMenuItem1");
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // tsmAbout
            // 
            this.tsmAbout.Name = "tsmAbout";
            resources.ApplyResources(this.tsmAbout, "tsmAbout");
            this.tsmAbout.Click += new System.EventHandler(this.tsmAbout_Click);
            // 
            // tabControl1
            // 
            resources.ApplyResources(this.tabControl1, "tabControl1");
            this.tabControl1.Controls.Add(this.tpMovies);
            this.tabControl1.Controls.Add(this.tpTV);
            this.tabControl1.Controls.Add(this.tpMusic);
            this.tabControl1.Controls.Add(this.tpPlaylists);
            this.tabControl1.Controls.Add(this.tpPhoto);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            this.tabControl1.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            this.tabControl1.TabIndexChanged += new System.EventHandler(this.tabControl1_TabIndexChanged);
            // 
            // tpMovies
            // 
            this.tpMovies.BackColor = System.Drawing.SystemColors.Control;
            this.tpMovies.Controls.Add(this.panelVideoDetails);
            this.tpMovies.Controls.Add(this.panelVideoTitle);
            resources.ApplyResources(this.tpMovies, "tpMovies");
            this.tpMovies.Name = "tpMovies";
            // 
            // panelVideoDetails
            // 
            this.panelVideoDetails.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.panelVideoDetails, "panelVideoDetails");
            this.panelVideoDetails.Name = "panelVideoDetails";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.nudVideoMins);
            this.groupBox1.Controls.Add(this.label22);
            this.groupBox1.Controls.Add(this.tbMediaCodec);
            this.groupBox1.Controls.Add(this.nudVideoSecs);
            this.groupBox1.Controls.Add(this.nudVideoHours);
            this.groupBox1.Controls.Add(this.label87);
            this.groupBox1.Controls.Add(this.tbMovieVideoPlayCount);
            this.groupBox1.Controls.Add(this.label23);
            this.groupBox1.Controls.Add(this.tbVideoID);
            this.groupBox1.Controls.Add(this.gbMovieSubs);
            this.groupBox1.Controls.Add(this.chk3D);
            this.groupBox1.Controls.Add(this.label27);
            this.groupBox1.Controls.Add(this.lblHiddenRuntimeSecs);
            this.groupBox1.Controls.Add(this.tbMediaFPS);
            this.groupBox1.Controls.Add(this.label20);
            this.groupBox1.Controls.Add(this.label21);
            this.groupBox1.Controls.Add(this.tbMediaFileSize);
            this.groupBox1.Controls.Add(this.tbMediaSystem);
            this.groupBox1.Controls.Add(this.label19);
            this.groupBox1.Controls.Add(this.label18);
            this.groupBox1.Controls.Add(this.label17);
            this.groupBox1.Controls.Add(this.label16);
            this.groupBox1.Controls.Add(this.label15);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.tbMediaWidth);
            this.groupBox1.Controls.Add(this.tbMediaResolution);
            this.groupBox1.Controls.Add(this.tbMediaHeight);
            this.groupBox1.Controls.Add(this.tbMediaAspect);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // nudVideoMins
            // 
            resources.ApplyResources(this.nudVideoMins, "nudVideoMins");
            this.nudVideoMins.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudVideoMins.Name = "nudVideoMins";
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            this.label22.Name = "label22";
            // 
            // tbMediaCodec
            // 
            resources.ApplyResources(this.tbMediaCodec, "tbMediaCodec");
            this.tbMediaCodec.Name = "tbMediaCodec";
            // 
            // nudVideoSecs
            // 
            resources.ApplyResources(this.nudVideoSecs, "nudVideoSecs");
            this.nudVideoSecs.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
            this.nudVideoSecs.Name = "nudVideoSecs";
            // 
            // nudVideoHours
            // 
            resources.ApplyResources(this.nudVideoHours, "nudVideoHours");
            this.nudVideoHours.Maximum = new decimal(new int[] {
            24,
            0,
            0,
            0});
            this.nudVideoHours.Name = "nudVideoHours";
            // 
            // label87
            // 
            resources.ApplyResources(this.label87, "label87");
            this.label87.Name = "label87";
            // 
            // tbMovieVideoPlayCount
            // 
            resources.ApplyResources(this.tbMovieVideoPlayCount, "tbMovieVideoPlayCount");
            this.tbMovieVideoPlayCount.Name = "tbMovieVideoPlayCount";
            this.tbMovieVideoPlayCount.TextChanged += new System.EventHandler(this.tbMovieVideoPlayCount_TextChanged);
            // 
            // label23
            // 
            resources.ApplyResources(this.label23, "label23");
            this.label23.Name = "label23";
            // 
            // tbVideoID
            // 
            resources.ApplyResources(this.tbVideoID, "tbVideoID");
            this.tbVideoID.Name = "tbVideoID";
            // 
            // gbMovieSubs
            // 
            resources.ApplyResources(this.gbMovieSubs, "gbMovieSubs");
            this.gbMovieSubs.Controls.Add(this.rtbMovieSubtitles);
            this.gbMovieSubs.Name = "gbMovieSubs";
            this.gbMovieSubs.TabStop = false;
            // 
            // rtbMovieSubtitles
            // 
            resources.ApplyResources(this.rtbMovieSubtitles, "rtbMovieSubtitles");
            this.rtbMovieSubtitles.Name = "rtbMovieSubtitles";
            this.rtbMovieSubtitles.ReadOnly = true;
            this.rtbMovieSubtitles.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.rtbMovieSubtitles_MouseDoubleClick);
            // 
            // chk3D
            // 
            resources.ApplyResources(this.chk3D, "chk3D");
            this.chk3D.Name = "chk3D";
            this.chk3D.UseVisualStyleBackColor = true;
            this.chk3D.CheckedChanged += new System.EventHandler(this.chk3D_CheckedChanged);
            // 
            // label27
            // 
            resources.ApplyResources(this.label27, "label27");
        }
    }
}
