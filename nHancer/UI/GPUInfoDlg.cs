/*
 * Builds a read-only text report of the graphics setup once, when the dialog is constructed, and
 * lets the user save that same text to a file. Report lines come from resource format strings,
 * filled with values from the NVAPI wrapper when one exists and from nHancerMain.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using nHancer.NVAPI;

namespace nHancer.UI
{
	/// <summary>
	/// Shows what nHancer knows of the graphics hardware (NVAPI and nHancerMain) and saves it to a text file.
	/// </summary>
	public class GPUInfoDlg : Form
	{
		private TextBox txtInfo;
		private Button BtnSave;
		private Button BtnClose;
		private SaveFileDialog saveFileDlg;
		private ComponentResourceManager resources;

		public GPUInfoDlg()
		{
			// This must run first, because GetInfoLines reads its format strings through the
			// resource manager created here.
			InitializeComponent();
			txtInfo.Lines = GetInfoLines();
		}

		private void InitializeComponent()
		{
			this.resources = new ComponentResourceManager(typeof(GPUInfoDlg));
			this.txtInfo = new TextBox();
			this.BtnSave = new Button();
			this.BtnClose = new Button();
			this.saveFileDlg = new SaveFileDialog();
			this.SuspendLayout();
			// 
			// txtInfo
			// 
			resources.ApplyResources(this.txtInfo, "txtInfo");
			this.txtInfo.Multiline = true;
			this.txtInfo.Name = "txtInfo";
			this.txtInfo.ReadOnly = true;
			this.txtInfo.ScrollBars = ScrollBars.Both;
			this.txtInfo.WordWrap = false;
			// 
			// BtnSave
			// 
			resources.ApplyResources(this.BtnSave, "BtnSave");
			this.BtnSave.Name = "BtnSave";
			this.BtnSave.Click += new EventHandler(this.BtnSave_Click);
			// 
			// BtnClose
			// 
			resources.ApplyResources(this.BtnClose, "BtnClose");
			this.BtnClose.DialogResult = DialogResult.Cancel;
			this.BtnClose.Name = "BtnClose";
			// 
			// saveFileDlg
			// 
			resources.ApplyResources(this.saveFileDlg, "saveFileDlg");
			// 
			// GPUInfoDlg
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.BtnClose;
			this.Controls.Add(this.BtnClose);
			this.Controls.Add(this.BtnSave);
			this.Controls.Add(this.txtInfo);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "GPUInfoDlg";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private string Format(string key, params object[] args)
		{
			// key names a resource string that is used as the composite format for args.
			return string.Format(resources.GetString(key), args);
		}

		private string[] GetInfoLines()
		{
			nHancerMain main = nHancerMain.GetInstance();
			List<string> lines = new List<string>();
			lines.Add(Texts.GPUInfo);
			lines.Add(Format("InfoVersion", nHancerMain.Version));

			nvAPI api = main.NvAPI;
			if (api == null)
			{
				lines.Add(resources.GetString("InfoNoNvAPI"));
			}
			else
			{
				string apiVers;
				try
				{
					// If the version query fails, the exception message takes the version's place,
					// so the rest of the report is still built.
					apiVers = api.APIVers;
				}
				catch (NVAPIException e)
				{
					apiVers = e.Message;
				}
				lines.Add(Format("InfoNvAPIVersion", apiVers));

				foreach (NVAPIDisplay display in api.DisplayList)
				{
					lines.Add(Format("InfoDisplay", display.DisplayName));
					lines.Add(Format("InfoAdapter", display.AdapterName));
					// The driver number is split by 100 for display, e.g. 18622 gives 186 and 22.
					lines.Add(Format("InfoDriver", display.DriverVersion / 100, display.DriverVersion % 100));
					// Each attached display lists every physical GPU behind its logical GPU; each
					// unattached display below lists its single GPU.
					foreach (NVAPIPhysicalGPU gpu in display.LogicalGPU.PhysGPUList)
					{
						AddGPULines(lines, gpu);
					}
				}
				foreach (NVAPIUnAttachedDisplay display in api.UnAttachedDisplayList)
				{
					lines.Add(resources.GetString("InfoUnAttached"));
					AddGPULines(lines, display.PhysicalGPU);
				}
			}

			// These lines are added whether or not NVAPI is available.
			lines.Add(Format("InfoHardwareID", main.HardwareID));
			lines.Add(Format("InfoGeForceDriver", main.GeForceDriverVersion / 100, main.GeForceDriverVersion % 100));
			lines.Add(Format("InfoSLI", main.SLIEnabled, main.SLICapable));
			return lines.ToArray();
		}

		private void AddGPULines(List<string> lines, NVAPIPhysicalGPU gpu)
		{
			lines.Add(Format("InfoGPU", gpu.FullName));
			lines.Add(Format("InfoIDs", gpu.DeviceID, gpu.SubSysID, gpu.RevID, gpu.ExtDevID));
			lines.Add(Format("InfoTypes", gpu.SystemType, gpu.GPUType));
			lines.Add(Format("InfoBuffers", gpu.FrameBuffer, gpu.VirtualBuffer));
			lines.Add(Format("InfoBIOS", gpu.BIOSVersion, gpu.PCIeLanes));
		}

		private void BtnSave_Click(object sender, EventArgs e)
		{
			// Cancelling the dialog writes nothing.
			if (saveFileDlg.ShowDialog(this) != DialogResult.OK)
				return;

			try
			{
				// Saves exactly the text shown, one file line per text box line. A write error is
				// shown in a message box instead of propagating.
				File.WriteAllLines(saveFileDlg.FileName, txtInfo.Lines);
			}
			catch (Exception ex)
			{
				string errMsg = string.Format(Texts.ErrorWritingGPUInfo, ex.Message);
				MessageBox.Show(errMsg, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
