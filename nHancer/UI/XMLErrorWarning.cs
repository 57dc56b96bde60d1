using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace nHancer.UI
{
	/// <summary>
	/// Warns that the driver's nvapps.xml holds elements or attributes nHancer does not know.
	/// Continue returns DialogResult.OK, Cancel DialogResult.Cancel (loading stops).
	/// </summary>
	public class XMLErrorWarning : Form
	{
		private PictureBox PicWarning;
		private Label lblInfo;
		private TextBox txtErrors;
		private CheckBox ChkIgnore;
		private Button BtnContinue;
		private Button BtnCancel;

		public XMLErrorWarning()
		{
			InitializeComponent();
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(XMLErrorWarning));
			this.PicWarning = new PictureBox();
			this.lblInfo = new Label();
			this.txtErrors = new TextBox();
			this.ChkIgnore = new CheckBox();
			this.BtnContinue = new Button();
			this.BtnCancel = new Button();
			((ISupportInitialize)(this.PicWarning)).BeginInit();
			this.SuspendLayout();
			// 
			// PicWarning
			// 
			resources.ApplyResources(this.PicWarning, "PicWarning");
			this.PicWarning.Image = Images.WarningImage;
			this.PicWarning.Name = "PicWarning";
			this.PicWarning.TabStop = false;
			// 
			// lblInfo
			// 
			resources.ApplyResources(this.lblInfo, "lblInfo");
			this.lblInfo.Name = "lblInfo";
			// 
			// txtErrors
			// 
			resources.ApplyResources(this.txtErrors, "txtErrors");
			this.txtErrors.Multiline = true;
			this.txtErrors.Name = "txtErrors";
			this.txtErrors.ReadOnly = true;
			this.txtErrors.ScrollBars = ScrollBars.Both;
			this.txtErrors.WordWrap = false;
			// 
			// ChkIgnore
			// 
			resources.ApplyResources(this.ChkIgnore, "ChkIgnore");
			this.ChkIgnore.Name = "ChkIgnore";
			// 
			// BtnContinue
			// 
			resources.ApplyResources(this.BtnContinue, "BtnContinue");
			this.BtnContinue.DialogResult = DialogResult.OK;
			this.BtnContinue.Name = "BtnContinue";
			// 
			// BtnCancel
			// 
			resources.ApplyResources(this.BtnCancel, "BtnCancel");
			this.BtnCancel.DialogResult = DialogResult.Cancel;
			this.BtnCancel.Name = "BtnCancel";
			// 
			// XMLErrorWarning
			// 
			resources.ApplyResources(this, "$this");
			this.AcceptButton = this.BtnContinue;
			this.CancelButton = this.BtnCancel;
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnContinue);
			this.Controls.Add(this.ChkIgnore);
			this.Controls.Add(this.txtErrors);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.PicWarning);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "XMLErrorWarning";
			this.ShowIcon = false;
			((ISupportInitialize)(this.PicWarning)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The XML errors found in the driver's nvapps.xml, one a line.
		/// </summary>
		public List<string> ErrorList
		{
			// Each entry becomes one line of the read-only box, in list order; a null list throws
			// here.
			set { txtErrors.Lines = value.ToArray(); }
		}

		/// <summary>
		/// True if the user does not want this warning again for the current driver.
		/// </summary>
		public bool IgnoreError
		{
			// Read this after ShowDialog returns. LoadProfiles stores the current driver version
			// when it is checked, so the dialog is not shown again until the version changes.
			get { return ChkIgnore.Checked; }
		}
	}
}
