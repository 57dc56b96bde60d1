/*
 * Shows a checkable list of application profiles in a dialog for importing, exporting or adapting
 * them. The caller passes the mode to the constructor, fills the list through ListedProfiles, can
 * pre-check entries through SelectedProfiles, and after the dialog closes reads SelectedProfiles
 * and OverwritePredef. When exactly one row is selected, RefreshDescriptions shows that profile's
 * description. In Import and Adapt modes it also looks up matching profiles in the main
 * application list and shows warnings. The field showItem links the SelectedProfiles setter with
 * the Shown handler, which scrolls the first pre-checked item into view.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using nHancer.AppData;

namespace nHancer.UI
{
	public class ProfileSelect : Form
	{
		// Available modes of the ProfileSelector.
		public enum SelectMode
		{
			Import,             // When importing profiles from XML files
			Adapt,              // When viewing the data of profiles other installations for the purpose
			                    // of adapting own profiles accordingly
			Export              // When exporting profiles to XML files
		}

        private Button BtnOk;
        private Button BtnCancel;
        private Label lblHeader;
        private Panel PanelMain;
        private GroupBox GrpProfiles;
        private Splitter SpltVert;
        private Panel PanelDescr;
        private GroupBox GrpDescrExist;
        private Splitter SpltHoriz;
        private GroupBox GrpImportDescr;
        private ListView lstProfiles;
        private Button BtnNone;
        private Button BtnSelAll;
        private ColumnHeader Application;
        private ColumnHeader Summary;
        private RichTextBox RTxtSelDescr;
        private RichTextBox RTxtExistDescr;
        private Label lblWarning;
        private PictureBox PicWarning;
        private CheckBox ChkBoxOverwritePredef;
        private ToolTip toolTip1;
        private Button BtnSelAllCustomized;
        private IContainer components;

		/// <summary>
		/// The mode this selector was opened in.
		/// </summary>
		private SelectMode selectMode;

		/// <summary>
		/// nHancer's Main UI, which is the parent of this control.
		/// </summary>
		protected nHancerMain nHancerMainInst;

		/// <summary>
		/// If set to a valid ListViewItem instance, cause the list to scroll to that item after displaying it.
		/// </summary>
		private ListViewItem showItem = null;

		/// <summary>
		/// The ProfileSelect's constructor.
		/// </summary>
		public ProfileSelect(SelectMode mode)
		{
			InitializeComponent();
			selectMode = mode;
			RTxtSelDescr.Rtf = "";
			// The pane for the existing profile and its splitter stay hidden until
			// RefreshDescriptions finds a match.
			GrpDescrExist.Visible = false;
			SpltHoriz.Visible = false;
			PicWarning.Visible = false;
			// The overwrite checkbox is hidden only in Export mode, so OverwritePredef keeps its
			// false value there.
			ChkBoxOverwritePredef.Visible = (mode != SelectMode.Export);
			ChkBoxOverwritePredef.Checked = false;
			nHancerMainInst = nHancerMain.GetInstance();
		}

		/// <summary>
		/// Dispose resource 
		/// </summary> 
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
        }

        /// <summary>
        /// Auto Code
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProfileSelect));
			this.BtnOk = new System.Windows.Forms.Button();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.lblHeader = new System.Windows.Forms.Label();
			this.PanelMain = new System.Windows.Forms.Panel();
			this.PanelDescr = new System.Windows.Forms.Panel();
			this.GrpImportDescr = new System.Windows.Forms.GroupBox();
			this.RTxtSelDescr = new System.Windows.Forms.RichTextBox();
			this.SpltHoriz = new System.Windows.Forms.Splitter();
			this.GrpDescrExist = new System.Windows.Forms.GroupBox();
			this.RTxtExistDescr = new System.Windows.Forms.RichTextBox();
			this.SpltVert = new System.Windows.Forms.Splitter();
			this.GrpProfiles = new System.Windows.Forms.GroupBox();
			this.BtnSelAllCustomized = new System.Windows.Forms.Button();
			this.ChkBoxOverwritePredef = new System.Windows.Forms.CheckBox();
			this.BtnNone = new System.Windows.Forms.Button();
			this.BtnSelAll = new System.Windows.Forms.Button();
			this.lstProfiles = new System.Windows.Forms.ListView();
			this.Application = new System.Windows.Forms.ColumnHeader();
			this.Summary = new System.Windows.Forms.ColumnHeader();
			this.lblWarning = new System.Windows.Forms.Label();
			this.PicWarning = new System.Windows.Forms.PictureBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.PanelMain.SuspendLayout();
			this.PanelDescr.SuspendLayout();
			this.GrpImportDescr.SuspendLayout();
			this.GrpDescrExist.SuspendLayout();
			this.GrpProfiles.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PicWarning)).BeginInit();
			this.SuspendLayout();
			// 
			// BtnOk
			// 
			this.BtnOk.AccessibleDescription = null;
			this.BtnOk.AccessibleName = null;
			resources.ApplyResources(this.BtnOk, "BtnOk");
			this.BtnOk.BackgroundImage = null;
			this.BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.BtnOk.Font = null;
			this.BtnOk.Name = "BtnOk";
			this.toolTip1.SetToolTip(this.BtnOk, resources.GetString("BtnOk.ToolTip"));
			// 
			// BtnCancel
			// 
			this.BtnCancel.AccessibleDescription = null;
			this.BtnCancel.AccessibleName = null;
			resources.ApplyResources(this.BtnCancel, "BtnCancel");
			this.BtnCancel.BackgroundImage = null;
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnCancel.Font = null;
			this.BtnCancel.Name = "BtnCancel";
			this.toolTip1.SetToolTip(this.BtnCancel, resources.GetString("BtnCancel.ToolTip"));
			// 
			// lblHeader
			// 
			this.lblHeader.AccessibleDescription = null;
			this.lblHeader.AccessibleName = null;
			resources.ApplyResources(this.lblHeader, "lblHeader");
			this.lblHeader.Font = null;
			this.lblHeader.Name = "lblHeader";
			this.toolTip1.SetToolTip(this.lblHeader, resources.GetString("lblHeader.ToolTip"));
			// 
			// PanelMain
			// 
			this.PanelMain.AccessibleDescription = null;
			this.PanelMain.AccessibleName = null;
			resources.ApplyResources(this.PanelMain, "PanelMain");
			this.PanelMain.BackgroundImage = null;
			this.PanelMain.Controls.Add(this.PanelDescr);
			this.PanelMain.Controls.Add(this.SpltVert);
			this.PanelMain.Controls.Add(this.GrpProfiles);
			this.PanelMain.Font = null;
			this.PanelMain.Name = "PanelMain";
			this.toolTip1.SetToolTip(this.PanelMain, resources.GetString("PanelMain.ToolTip"));
			// 
			// PanelDescr
			// 
			this.PanelDescr.AccessibleDescription = null;
			this.PanelDescr.AccessibleName = null;
			resources.ApplyResources(this.PanelDescr, "PanelDescr");
			this.PanelDescr.BackgroundImage = null;
			this.PanelDescr.Controls.Add(this.GrpImportDescr);
			this.PanelDescr.Controls.Add(this.SpltHoriz);
			this.PanelDescr.Controls.Add(this.GrpDescrExist);
			this.PanelDescr.Font = null;
			this.PanelDescr.Name = "PanelDescr";
			this.toolTip1.SetToolTip(this.PanelDescr, resources.GetString("PanelDescr.ToolTip"));
			// 
			// GrpImportDescr
			// 
			this.GrpImportDescr.AccessibleDescription = null;
			this.GrpImportDescr.AccessibleName = null;
			resources.ApplyResources(this.GrpImportDescr, "GrpImportDescr");
			this.GrpImportDescr.BackgroundImage = null;
			this.GrpImportDescr.Controls.Add(this.RTxtSelDescr);
			this.GrpImportDescr.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.GrpImportDescr.Font = null;
			this.GrpImportDescr.Name = "GrpImportDescr";
			this.GrpImportDescr.TabStop = false;
			this.toolTip1.SetToolTip(this.GrpImportDescr, resources.GetString("GrpImportDescr.ToolTip"));
			// 
			// RTxtSelDescr
			// 
			this.RTxtSelDescr.AccessibleDescription = null;
			this.RTxtSelDescr.AccessibleName = null;
			resources.ApplyResources(this.RTxtSelDescr, "RTxtSelDescr");
			this.RTxtSelDescr.BackColor = System.Drawing.SystemColors.Control;
			this.RTxtSelDescr.BackgroundImage = null;
			this.RTxtSelDescr.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.RTxtSelDescr.Font = null;
			this.RTxtSelDescr.Name = "RTxtSelDescr";
			this.RTxtSelDescr.ReadOnly = true;
			this.toolTip1.SetToolTip(this.RTxtSelDescr, resources.GetString("RTxtSelDescr.ToolTip"));
			this.RTxtSelDescr.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.RTxtSelDescr_LinkClicked);
			// 
			// SpltHoriz
			// 
			this.SpltHoriz.AccessibleDescription = null;
			this.SpltHoriz.AccessibleName = null;
			resources.ApplyResources(this.SpltHoriz, "SpltHoriz");
			this.SpltHoriz.BackgroundImage = null;
			this.SpltHoriz.Font = null;
			this.SpltHoriz.Name = "SpltHoriz";
			this.SpltHoriz.TabStop = false;
			this.toolTip1.SetToolTip(this.SpltHoriz, resources.GetString("SpltHoriz.ToolTip"));
			// 
			// GrpDescrExist
			// 
			this.GrpDescrExist.AccessibleDescription = null;
			this.GrpDescrExist.AccessibleName = null;
			resources.ApplyResources(this.GrpDescrExist, "GrpDescrExist");
			this.GrpDescrExist.BackgroundImage = null;
			this.GrpDescrExist.Controls.Add(this.RTxtExistDescr);
			this.GrpDescrExist.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.GrpDescrExist.Font = null;
			this.GrpDescrExist.Name = "GrpDescrExist";
			this.GrpDescrExist.TabStop = false;
			this.toolTip1.SetToolTip(this.GrpDescrExist, resources.GetString("GrpDescrExist.ToolTip"));
			// 
			// RTxtExistDescr
			// 
			this.RTxtExistDescr.AccessibleDescription = null;
			this.RTxtExistDescr.AccessibleName = null;
			resources.ApplyResources(this.RTxtExistDescr, "RTxtExistDescr");
			this.RTxtExistDescr.BackColor = System.Drawing.SystemColors.Control;
			this.RTxtExistDescr.BackgroundImage = null;
			this.RTxtExistDescr.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.RTxtExistDescr.Font = null;
			this.RTxtExistDescr.Name = "RTxtExistDescr";
			this.RTxtExistDescr.ReadOnly = true;
			this.toolTip1.SetToolTip(this.RTxtExistDescr, resources.GetString("RTxtExistDescr.ToolTip"));
			this.RTxtExistDescr.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.RTxtSelDescr_LinkClicked);
			// 
			// SpltVert
			// 
			this.SpltVert.AccessibleDescription = null;
			this.SpltVert.AccessibleName = null;
			resources.ApplyResources(this.SpltVert, "SpltVert");
			this.SpltVert.BackgroundImage = null;
			this.SpltVert.Font = null;
			this.SpltVert.Name = "SpltVert";
			this.SpltVert.TabStop = false;
			this.toolTip1.SetToolTip(this.SpltVert, resources.GetString("SpltVert.ToolTip"));
			// 
			// GrpProfiles
			// 
			this.GrpProfiles.AccessibleDescription = null;
			this.GrpProfiles.AccessibleName = null;
			resources.ApplyResources(this.GrpProfiles, "GrpProfiles");
			this.GrpProfiles.BackgroundImage = null;
			this.GrpProfiles.Controls.Add(this.BtnSelAllCustomized);
			this.GrpProfiles.Controls.Add(this.ChkBoxOverwritePredef);
			this.GrpProfiles.Controls.Add(this.BtnNone);
			this.GrpProfiles.Controls.Add(this.BtnSelAll);
			this.GrpProfiles.Controls.Add(this.lstProfiles);
			this.GrpProfiles.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.GrpProfiles.Font = null;
			this.GrpProfiles.Name = "GrpProfiles";
			this.GrpProfiles.TabStop = false;
			this.toolTip1.SetToolTip(this.GrpProfiles, resources.GetString("GrpProfiles.ToolTip"));
			// 
			// BtnSelAllCustomized
			// 
			this.BtnSelAllCustomized.AccessibleDescription = null;
			this.BtnSelAllCustomized.AccessibleName = null;
			resources.ApplyResources(this.BtnSelAllCustomized, "BtnSelAllCustomized");
			this.BtnSelAllCustomized.BackgroundImage = null;
			this.BtnSelAllCustomized.Font = null;
			this.BtnSelAllCustomized.Name = "BtnSelAllCustomized";
			this.toolTip1.SetToolTip(this.BtnSelAllCustomized, resources.GetString("BtnSelAllCustomized.ToolTip"));
			this.BtnSelAllCustomized.Click += new System.EventHandler(this.BtnSelAllCustomized_Click);
			// 
			// ChkBoxOverwritePredef
			// 
			this.ChkBoxOverwritePredef.AccessibleDescription = null;
			this.ChkBoxOverwritePredef.AccessibleName = null;
			resources.ApplyResources(this.ChkBoxOverwritePredef, "ChkBoxOverwritePredef");
			this.ChkBoxOverwritePredef.BackgroundImage = null;
			this.ChkBoxOverwritePredef.Font = null;
			this.ChkBoxOverwritePredef.Name = "ChkBoxOverwritePredef";
			this.toolTip1.SetToolTip(this.ChkBoxOverwritePredef, resources.GetString("ChkBoxOverwritePredef.ToolTip"));
			// 
			// BtnNone
			// 
			this.BtnNone.AccessibleDescription = null;
			this.BtnNone.AccessibleName = null;
			resources.ApplyResources(this.BtnNone, "BtnNone");
			this.BtnNone.BackgroundImage = null;
			this.BtnNone.Font = null;
			this.BtnNone.Name = "BtnNone";
			this.toolTip1.SetToolTip(this.BtnNone, resources.GetString("BtnNone.ToolTip"));
			this.BtnNone.Click += new System.EventHandler(this.BtnNone_Click);
			// 
			// BtnSelAll
			// 
			this.BtnSelAll.AccessibleDescription = null;
			this.BtnSelAll.AccessibleName = null;
			resources.ApplyResources(this.BtnSelAll, "BtnSelAll");
			this.BtnSelAll.BackgroundImage = null;
			this.BtnSelAll.Font = null;
			this.BtnSelAll.Name = "BtnSelAll";
			this.toolTip1.SetToolTip(this.BtnSelAll, resources.GetString("BtnSelAll.ToolTip"));
			this.BtnSelAll.Click += new System.EventHandler(this.BtnSelAll_Click);
			// 
			// lstProfiles
			// 
			this.lstProfiles.AccessibleDescription = null;
			this.lstProfiles.AccessibleName = null;
			resources.ApplyResources(this.lstProfiles, "lstProfiles");
			this.lstProfiles.BackgroundImage = null;
			this.lstProfiles.CheckBoxes = true;
			this.lstProfiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.Application,
            this.Summary});
			this.lstProfiles.Font = null;
			this.lstProfiles.FullRowSelect = true;
			this.lstProfiles.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lstProfiles.Name = "lstProfiles";
			this.lstProfiles.Sorting = System.Windows.Forms.SortOrder.Ascending;
			this.toolTip1.SetToolTip(this.lstProfiles, resources.GetString("lstProfiles.ToolTip"));
			this.lstProfiles.UseCompatibleStateImageBehavior = false;
			this.lstProfiles.View = System.Windows.Forms.View.Details;
			this.lstProfiles.SelectedIndexChanged += new System.EventHandler(this.lstProfiles_SelectedIndexChanged);
			// 
			// Application
			// 
			resources.ApplyResources(this.Application, "Application");
			// 
			// Summary
			// 
			resources.ApplyResources(this.Summary, "Summary");
			// 
			// lblWarning
			// 
			this.lblWarning.AccessibleDescription = null;
			this.lblWarning.AccessibleName = null;
			resources.ApplyResources(this.lblWarning, "lblWarning");
			this.lblWarning.ForeColor = System.Drawing.Color.OrangeRed;
			this.lblWarning.Name = "lblWarning";
			this.toolTip1.SetToolTip(this.lblWarning, resources.GetString("lblWarning.ToolTip"));
			this.lblWarning.UseMnemonic = false;
			// 
			// PicWarning
			// 
			this.PicWarning.AccessibleDescription = null;
			this.PicWarning.AccessibleName = null;
			resources.ApplyResources(this.PicWarning, "PicWarning");
			this.PicWarning.BackgroundImage = null;
			this.PicWarning.Font = null;
			this.PicWarning.Image = Images.WarningImage;
			this.PicWarning.ImageLocation = null;
			this.PicWarning.Name = "PicWarning";
			this.PicWarning.TabStop = false;
			this.toolTip1.SetToolTip(this.PicWarning, resources.GetString("PicWarning.ToolTip"));
			// 
			// ProfileSelect
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.ControlBox = false;
			this.Controls.Add(this.PicWarning);
			this.Controls.Add(this.lblWarning);
			this.Controls.Add(this.PanelMain);
			this.Controls.Add(this.lblHeader);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnOk);
			this.Font = null;
			this.Icon = null;
			this.Name = "ProfileSelect";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.toolTip1.SetToolTip(this, resources.GetString("$this.ToolTip"));
			this.Shown += new System.EventHandler(this.ProfileSelect_Shown);
			this.PanelMain.ResumeLayout(false);
			this.PanelDescr.ResumeLayout(false);
			this.GrpImportDescr.ResumeLayout(false);
			this.GrpDescrExist.ResumeLayout(false);
			this.GrpProfiles.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PicWarning)).EndInit();
			this.ResumeLayout(false);
        }

		public string Header
		{
			get
			{
				return (lblHeader.Text);
			}

			set
			{
				lblHeader.Text = value;
			}
		}


		public string Title
		{
			get
			{
				return (this.Text);
			}

			set
			{
				this.Text = value;
			}
		}


		public bool OverwritePredef
		{
			get
			{
				return (ChkBoxOverwritePredef.Checked);
			}

			set
			{
				ChkBoxOverwritePredef.Checked = value;
			}
		}

		// This holds the appdef list to be listed.
		public ArrayList ListedProfiles
		{
			set
			{
				ListViewItem item;

				// Items are added to whatever the list already holds, and base profiles are
				// skipped. The list sorts ascending by its text, so the order of the input is not
				// kept.
				foreach (AppDefinition appDef in value)
				{
					if (! appDef.IsBaseProfile)
					{
						item = new ListViewItem(appDef.AppName);
						// The Tag holds the AppDefinition, which the selection getter and setter,
						// the customized button and RefreshDescriptions read back.
						item.Tag = appDef;
						item.SubItems.Add(appDef.GetSummary(true));

						if (selectMode == SelectMode.Export)
						{
							item.ForeColor = appDef.ListTextColor;
						}
						else
						{
							item.ForeColor = appDef.ImportListTextColor;
						}
						lstProfiles.Items.Add(item);
					}
				}
			}
		}

		public ArrayList SelectedProfiles
		{
			get
			{
				ArrayList result = new ArrayList();

				// Returns the Tags of checked rows in list order, or an empty ArrayList if none
				// are checked.
				foreach (ListViewItem item in lstProfiles.CheckedItems)
				{
					result.Add(item.Tag);
				}
				return (result);
			}

			set
			{
				// Clears all checks first, so the given list replaces the previous selection
				// rather than adding to it.
				SelectAllProfiles(false);
				bool first = true;
				foreach (AppDefinition appDef in value)
				{
					foreach (ListViewItem lvi in lstProfiles.Items)
					{
						// This compares references, so only the same AppDefinition objects that
						// were listed match. Entries that were not listed are ignored.
						if (lvi.Tag == appDef)
						{
							lvi.Checked = true;
							// The first match follows the order of the value, not the list. For
							// example, with a value of [B, A] and a list sorted A, B, showItem is
							// B.
							if (first)
							{
								showItem = lvi;
								first = false;
							}
						}
					}
				}
				if (showItem != null)
				{
					// ProfileSelect_Shown repeats this scroll and then clears showItem.
					lstProfiles.EnsureVisible(lstProfiles.Items.IndexOf(showItem));
				}
			}
		}

		public void SelectAllProfiles(bool check)
		{
			foreach (ListViewItem item in lstProfiles.Items)
			{
				item.Checked = check;
			}
		}

		
		private void BtnSelAll_Click(object sender, System.EventArgs e)
		{
			SelectAllProfiles(true);
		}


		private void BtnSelAllCustomized_Click(object sender, System.EventArgs e)
		{
			AppDefinition appDef;

			foreach (ListViewItem item in lstProfiles.Items)
			{
				appDef = item.Tag as AppDefinition;
				// Only unchecked rows are changed, so this adds customized profiles without
				// removing any existing checks.
				if (! item.Checked)
				{
					if (selectMode == SelectMode.Export)
					{
						item.Checked = appDef.Customized;
					}
					else
					{
						item.Checked = appDef.XMLCustomizedFlag;
					}
				}
			}
		}


		private void BtnNone_Click(object sender, System.EventArgs e)
		{
			SelectAllProfiles(false);
		}


		private void lstProfiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			RefreshDescriptions();
		}


		private void RefreshDescriptions()
		{
			lblWarning.Text = "";
			PicWarning.Visible = false;

			// With zero or several rows selected, only the warning is cleared. Both description
			// panes keep their previous text.
			if (lstProfiles.SelectedItems.Count == 1)
			{
				AppDefinition appDef = lstProfiles.SelectedItems[0].Tag as AppDefinition;
				if (appDef == null)
					return;

				String xDescr = appDef.Description;
				// An empty description falls back to the RTF summary. Here the argument is true,
				// while the existing profile uses false.
				if ((xDescr == null) || (xDescr.Length == 0))
				{
					xDescr = appDef.GetRTFSummary(true);
				}
				RTxtSelDescr.Rtf = xDescr;

				if ((selectMode == SelectMode.Import) || (selectMode == SelectMode.Adapt))
				{
					List<nHancerMain.MatchLevel> bestMatchList
					  = nHancerMainInst.FindBestMatchInAppList(appDef, nHancerMainInst.ApplicationList, nHancerMain.MatchLevelEnum.nameOnly);
					// With no match, the existing-profile pane is hidden and no warning is shown.
					if (bestMatchList.Count == 0)
					{
						GrpDescrExist.Visible = false;
						SpltHoriz.Visible = false;
						return;
					}
					GrpDescrExist.Visible = true;
					SpltHoriz.Visible = true;

					// The first match is the one whose description is shown.
					AppDefinition appDefInList = bestMatchList[0].AppDef;
					if (appDefInList == null)
						return;

					xDescr = appDefInList.Description;
					if ((xDescr == null) || (xDescr.Length == 0))
					{
						xDescr = appDefInList.GetRTFSummary(false);
					}
					RTxtExistDescr.Rtf = xDescr;

					// With several matches, every name is joined with ", ", for example "A, B",
					// and passed into the warning text.
					if (bestMatchList.Count > 1)
					{
						string sExes = "";
						foreach (nHancerMain.MatchLevel oneMatch in bestMatchList)
						{
							AppDefinition curAppDef = oneMatch.AppDef;
							if (sExes.Length > 0)
							{
								sExes += ", " + curAppDef.AppName;
							}
							else
							{
								sExes = curAppDef.AppName;
							}
						}
						string warningString = String.Format(Texts.MultipleProfilesSameExe, sExes);
						lblWarning.Text = warningString;
						PicWarning.Visible = true;
					}
					else
					{
						// With a single match, a warning appears only when its AppName differs
						// from the selected profile's.
						if (appDefInList.AppName != appDef.AppName)
						{
							string warningString = String.Format(Texts.ProfilesDiffName, appDefInList.AppName);
							lblWarning.Text = warningString;
							PicWarning.Visible = true;
						}
					}
				}
			}
		}


		private void RTxtSelDescr_LinkClicked(object sender, LinkClickedEventArgs e)
		{
			// Both rich text boxes are wired to this handler in InitializeComponent.
			nHancerMain.OpenWebLink(e.LinkText);
		}


		private void ProfileSelect_Shown(object sender, EventArgs e)
		{
			if (showItem != null)
			{
				lstProfiles.EnsureVisible(lstProfiles.Items.IndexOf(showItem));
			}
			// Clearing the field stops a later showing from scrolling to a stale item.
			showItem = null;
		}
    }
}
