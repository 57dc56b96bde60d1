/*
 * Event handlers for the main window that turn edits in the SLI, filtering and compatibility
 * controls (hex text boxes, combo boxes, checked lists, radio groups, numeric fields and tray menu
 * items) into changes on Setting objects looked up by SettingType. Most handlers follow one path:
 * return at once while bRebuildingUI is set or CurrentSettings is null, fetch the setting, ask
 * checkPredefinedState, then either write the new value, clear IsPredefined and call
 * SendActiveSettingChangedEvent, or put the stored value back into the control. bRebuildingUI is
 * the shared state that ties this together: code raises it around its own writes to controls so
 * the change events those writes cause are not taken as user edits. Tray menu handlers work on
 * BaseSettings rather than CurrentSettings, and match menu items to settings by their index in the
 * trayMenu arrays.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.ServiceProcess;
using System.Globalization;

using nHancer.AppData;

namespace nHancer.UI
{
	public partial class MainWnd : System.Windows.Forms.Form
	{
		/// <summary>
		/// Writes one fixed D3D value into the SLI setting of the current settings, but only when
		/// checkPredefinedState returns true; otherwise the setting is left unchanged.
		/// </summary>
		private void btnAFR2_Click(object sender, System.EventArgs e)
		{
			// bRebuildingUI is raised while code itself fills controls, so returning here keeps
			// those programmatic updates from being stored as user edits.
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			SLICompatMode sliMode = nHancerMainInst.CurrentSettings[SettingType.SLI] as SLICompatMode;
			if(sliMode == null)
				return;
			if(checkPredefinedState(sliMode))
			{
				sliMode.D3DHexValue = 0x02430001;
				sliMode.IsPredefined = false;
				nHancerMainInst.SendActiveSettingChangedEvent();
			}
		}

		/// <summary>
		/// Runs on every keystroke. Text that is empty or not hex makes Parse throw, and the catch
		/// only traces it, so the setting keeps its old value until the text parses. A value equal
		/// to the stored one does nothing, which makes writing the stored value back into the box
		/// harmless.
		/// </summary>
		private void EditSLIGeneralHex_TextChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			try
			{
				SLICompatMode sliMode = nHancerMainInst.CurrentSettings[SettingType.SLI] as SLICompatMode;
				if(sliMode == null)
					return;
				// HexNumber accepts bare digits only: "1f" gives 31, while "0x1f" or more than
				// eight digits throws and ends in the catch below.
				uint val = UInt32.Parse(EditSLIGeneralHex.Text, NumberStyles.HexNumber);
				if(val != sliMode.D3DHexValue)
				{
					if(!checkPredefinedState(sliMode))
					{
						bRebuildingUI = true;
						// Lowercase hex without a prefix, the same form the parser above accepts.
						// The raised flag makes the nested TextChanged return at its first check.
						EditSLIGeneralHex.Text = sliMode.D3DHexValue.ToString("x");
						bRebuildingUI = false;
					}
					else
					{
						sliMode.D3DHexValue = val;
						sliMode.IsPredefined = false;
						nHancerMainInst.SendActiveSettingChangedEvent();
					}
				}
			}
			catch(System.Exception ex)
			{
				nHancerMain.Trace("Number error in input field: " + ex.ToString());
			}
		}

		/// <summary>
		/// Same flow as EditSLIGeneralHex_TextChanged, but the hex box is compared with and written
		/// to OGLOpts instead of D3DHexValue.
		/// </summary>
		private void EditSLIOGLHex_TextChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			try
			{
				SLICompatMode sliMode = nHancerMainInst.CurrentSettings[SettingType.SLI] as SLICompatMode;
				if(sliMode == null)
					return;
				uint val = UInt32.Parse(EditSLIOGLHex.Text, NumberStyles.HexNumber);
				if(val != sliMode.OGLOpts)
				{
					if(!checkPredefinedState(sliMode))
					{
						bRebuildingUI = true;
						EditSLIOGLHex.Text = sliMode.OGLOpts.ToString("x");
						bRebuildingUI = false;
					}
					else
					{
						sliMode.OGLOpts = val;
						sliMode.IsPredefined = false;
						nHancerMainInst.SendActiveSettingChangedEvent();
					}
				}
			}
			catch(System.Exception ex)
			{
				nHancerMain.Trace("Number error in input field: " + ex.ToString());
			}
		}

		/// <summary>
		/// Item i is checked exactly when TrayMenuIndex equals i, so at most one item is checked
		/// and none is checked when the index is outside the array. Null slots are skipped, so the
		/// array may have gaps.
		/// </summary>
		private void setActiveSLITrayMenu()
		{
			SLICompatMode sliMode = nHancerMainInst.BaseSettings[SettingType.SLI] as SLICompatMode;
			if(sliMode == null)
				return;
			for(int i=0; i<this.trayMenuSLI.GetLength(0); i++)
			{
				MenuItem itm = this.trayMenuSLI[i];
				if(itm != null)
					itm.Checked = (sliMode.TrayMenuIndex == i);
			}
		}

		/// <summary>
		/// Finds the clicked item's position by reference and stores that position as
		/// TrayMenuIndex. After a match it returns whether or not the change was allowed; an item
		/// not in the array changes nothing.
		/// </summary>
		private void menuTraySLIMode_Click(object sender, System.EventArgs e)
		{
			MenuItem itm = sender as MenuItem;
			if(itm == null)
				return;
			SLICompatMode sliMode = nHancerMainInst.BaseSettings[SettingType.SLI] as SLICompatMode;
			if(sliMode == null)
				return;
			for(int i=0; i<this.trayMenuSLI.GetLength(0); i++)
			{
				if(this.trayMenuSLI[i] == itm)
				{
					if(checkPredefinedState(sliMode))
					{
						sliMode.TrayMenuIndex = i;
						sliMode.IsPredefined = false;
						nHancerMainInst.SendActiveSettingChangedEvent();
					}
					return;
				}
			}
		}

		/// <summary>
		/// The previous flag value is saved and restored rather than cleared, so a call made during
		/// an outer rebuild leaves the flag raised for that rebuild. List item 0 shows flag 3 and
		/// item 28 shows flag 31, so the list needs at least 29 items.
		/// </summary>
		private void LstSLICompat_VisibleChanged(object sender, System.EventArgs e)
		{
			bool bOldState = bRebuildingUI;
			bRebuildingUI = true;
			if(LstSLICompat.Visible == true)
			{
				SLICompatMode sliMode = nHancerMainInst.CurrentSettings[SettingType.SLI] as SLICompatMode;
				for(int i = 3; i < 32; i++)
					LstSLICompat.Items[(i-3)].Checked = sliMode.GetSLIFlag(i);
			}
			bRebuildingUI = bOldState;
		}

		/// <summary>
		/// Unlike the D3D list, this one maps item i straight to OGL flag i for i from 0 to 31, so
		/// it needs 32 items.
		/// </summary>
		private void LstSLIOGLOpt_VisibleChanged(object sender, System.EventArgs e)
		{
			bool bOldState = bRebuildingUI;
			bRebuildingUI = true;
			if(LstSLIOGLOpt.Visible == true)
			{
				SLICompatMode sliMode = nHancerMainInst.CurrentSettings[SettingType.SLI] as SLICompatMode;
				for(int i = 0; i < 32; i++)
					LstSLIOGLOpt.Items[i].Checked = sliMode.GetOGLSLIFlag(i);
			}
			bRebuildingUI = bOldState;
		}

		/// <summary>
		/// Only the low four bits of D3DHexValue choose the entry; for example 0x123 &amp; 0x0F
		/// gives 3, which selects the entry whose BitMask is 3. Setting SelectedItem to null first
		/// makes the entry get assigned again even if it is already selected. With no match, the
		/// value is shown as text such as "0x3", which ComboSLIDX10Mode_Leave strips back to hex.
		/// </summary>
		private void UpdateComboSLIDX10Mode(SLIDX10CompatMode sliCompatMode)
		{
			bool bComboBoxEntryFound = false;
			uint val = sliCompatMode.D3DHexValue & 0x0F;
			foreach(CompatBitEntry entry in ComboSLIDX10Mode.Items)
			{
				if(entry.BitMask == val)
				{
					ComboSLIDX10Mode.SelectedItem = null;
					ComboSLIDX10Mode.SelectedItem = entry;
					bComboBoxEntryFound = true;
					break;
				}
			}
			if(!bComboBoxEntryFound)
			{
				ComboSLIDX10Mode.Text = "0x" + val.ToString("x");
			}
		}

		/// <summary>
		/// A null selection, such as while text is being typed, and a refusal from
		/// checkPredefinedState both redraw the combo from the stored setting under bRebuildingUI.
		/// Only a listed entry reaches the write of its BitMask into SLIMode.
		/// </summary>
		private void ComboSLIDX10Mode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			ComboBox combobox = sender as ComboBox;
			if(combobox == null)
				return;
			SLIDX10CompatMode sliCompatMode = nHancerMainInst.CurrentSettings[SettingType.SLIDX10] as SLIDX10CompatMode;
			if(sliCompatMode == null)
				return;
			CompatBitEntry entry = combobox.SelectedItem as CompatBitEntry;
			if(entry == null)
			{
				bRebuildingUI = true;
				UpdateComboSLIDX10Mode(sliCompatMode);
				bRebuildingUI = false;
				return;
			}
			if(!checkPredefinedState(sliCompatMode))
			{
				bRebuildingUI = true;
				UpdateComboSLIDX10Mode(sliCompatMode);
				bRebuildingUI = false;
				return;
			}
			sliCompatMode.SLIMode = entry.BitMask;
			nHancerMainInst.SendActiveSettingChangedEvent();
		}

		/// <summary>
		/// Commits typed text when focus leaves. Text with an optional "0x" prefix is parsed as
		/// hex, so "0x5" gives 5. If that fails, the raw text is matched against the entries'
		/// display texts, so typing an entry's name selects its BitMask. Anything else brings a
		/// warning and the stored value is shown again.
		/// </summary>
		private void ComboSLIDX10Mode_Leave(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			ComboBox combobox = sender as ComboBox;
			if(combobox == null)
				return;
			SLIDX10CompatMode sliCompatMode = nHancerMainInst.CurrentSettings[SettingType.SLIDX10] as SLIDX10CompatMode;
			if(sliCompatMode == null)
				return;
			string text = combobox.Text;
			if(text.StartsWith("0x"))
				text = text.Substring(2);
			uint val = 0;
			try
			{
				val = UInt32.Parse(text, NumberStyles.HexNumber);
			}
			catch(Exception)
			{
				bool bComboBoxEntryFound = false;
				foreach(CompatBitEntry entry in ComboSLIDX10Mode.Items)
				{
					if(entry.Text == combobox.Text)
					{
						bComboBoxEntryFound = true;
						val = entry.BitMask;
						break;
					}
				}
				if(!bComboBoxEntryFound)
				{
					MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					UpdateComboSLIDX10Mode(sliCompatMode);
					return;
				}
			}
			// An unchanged value returns before checkPredefinedState, so leaving the combo without
			// an edit never asks for permission or raises a change event.
			if(val == sliCompatMode.SLIMode)
				return;
			if(!checkPredefinedState(sliCompatMode))
			{
				bRebuildingUI = true;
				UpdateComboSLIDX10Mode(sliCompatMode);
				bRebuildingUI = false;
				return;
			}
			sliCompatMode.SLIMode = val;
			nHancerMainInst.SendActiveSettingChangedEvent();
		}

		/// <summary>
		/// ItemCheck fires before the check state changes, so setting NewValue at the end cancels
		/// the click. A change is kept only when MultiSelect is off, the setting is Overridden or
		/// IsPredefined, the flag really differs and checkPredefinedState agrees. Each kept change
		/// returns early. Item e.Index maps to flag e.Index+4, so item 0 is flag 4, matching
		/// LstSLIDX10Compat_VisibleChanged.
		/// </summary>
		private void LstSLIDX10Compat_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			if((nHancerMainInst.CurrentSettings != null) && !MultiSelect)
			{
				SLIDX10CompatMode sliCompatMode = nHancerMainInst.CurrentSettings[SettingType.SLIDX10] as SLIDX10CompatMode;
				if(sliCompatMode == null)
					return;
				if(sliCompatMode.Overridden || sliCompatMode.IsPredefined)
				{
					if(sliCompatMode.GetSLIFlag((e.Index+4)) != (e.NewValue == CheckState.Checked))
					{
						if(checkPredefinedState(sliCompatMode))
						{
							sliCompatMode.SetSLIFlag((e.Index+4), (e.NewValue == CheckState.Checked));
							sliCompatMode.IsPredefined = false;
							nHancerMainInst.SendActiveSettingChangedEvent();
							return;
						}
					}
				}
			}
			// Every refused path ends here and puts the box back to the state it had before the
			// click.
			e.NewValue = e.CurrentValue;
		}

		/// <summary>
		/// Same flow as the SLI general hex box, applied to D3DHexValue of the SLIDX10 setting.
		/// </summary>
		private void EditSLIDX10GeneralHex_TextChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			try
			{
				SLIDX10CompatMode sliCompatMode = nHancerMainInst.CurrentSettings[SettingType.SLIDX10] as SLIDX10CompatMode;
				if(sliCompatMode == null)
					return;
				uint val = UInt32.Parse(EditSLIDX10GeneralHex.Text, NumberStyles.HexNumber);
				if(val != sliCompatMode.D3DHexValue)
				{
					if(!checkPredefinedState(sliCompatMode))
					{
						bRebuildingUI = true;
						EditSLIDX10GeneralHex.Text = sliCompatMode.D3DHexValue.ToString("x");
						bRebuildingUI = false;
					}
					else
					{
						sliCompatMode.D3DHexValue = val;
						sliCompatMode.IsPredefined = false;
						nHancerMainInst.SendActiveSettingChangedEvent();
					}
				}
			}
			catch(System.Exception ex)
			{
				nHancerMain.Trace("Number error in input field: " + ex.ToString());
			}
		}

		/// <summary>
		/// Items 0 to 27 show flags 4 to 31, the same offset ItemCheck uses when it writes flags.
		/// </summary>
		private void LstSLIDX10Compat_VisibleChanged(object sender, System.EventArgs e)
		{
			bool bOldState = bRebuildingUI;
			bRebuildingUI = true;
			if(LstSLIDX10Compat.Visible == true)
			{
				SLIDX10CompatMode sliCompatMode = nHancerMainInst.CurrentSettings[SettingType.SLIDX10] as SLIDX10CompatMode;
				for(int i = 4; i < 32; i++)
					LstSLIDX10Compat.Items[(i-4)].Checked = sliCompatMode.GetSLIFlag(i);
			}
			bRebuildingUI = bOldState;
		}

		/// <summary>
		/// When a group's buttons share this handler, it runs for the button losing its check as
		/// well as the one gaining it. The sender is passed with the group array and the setting
		/// type so updateRadioButton can tell which button fired.
		/// </summary>
		private void RdBtnPerf_CheckedChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			updateRadioButton(sender, this.rdButtonsPerf, SettingType.SysPerformance);
		}

		/// <summary>
		/// Same index-to-checkmark sync as setActiveSLITrayMenu, driven by TrayMenuIndex of the
		/// performance setting in BaseSettings.
		/// </summary>
		private void setActivePerfTrayMenu()
		{
			SysPerfMode perfMode = nHancerMainInst.BaseSettings[SettingType.SysPerformance] as SysPerfMode;
			if(perfMode == null)
				return;
			for(int i=0; i<this.trayMenuPerf.GetLength(0); i++)
			{
				MenuItem itm = this.trayMenuPerf[i];
				if(itm != null)
					itm.Checked = (perfMode.TrayMenuIndex == i);
			}
		}

		/// <summary>
		/// Same lookup by reference as menuTraySLIMode_Click, storing the clicked item's position
		/// in the performance setting's TrayMenuIndex.
		/// </summary>
		private void menuTrayPerfMode_Click(object sender, System.EventArgs e)
		{
			MenuItem itm = sender as MenuItem;
			if(itm == null)
				return;
			SysPerfMode perfMode = nHancerMainInst.BaseSettings[SettingType.SysPerformance] as SysPerfMode;
			if(perfMode == null)
				return;
			for(int i=0; i<this.trayMenuPerf.GetLength(0); i++)
			{
				if(this.trayMenuPerf[i] == itm)
				{
					if(checkPredefinedState(perfMode))
					{
						perfMode.TrayMenuIndex = i;
						perfMode.IsPredefined = false;
						nHancerMainInst.SendActiveSettingChangedEvent();
					}
					return;
				}
			}
		}

		private void RdBtnTriOpt_CheckedChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			updateRadioButton(sender, this.rdButtonsTriOpt, SettingType.TrilinearOpt);
		}


		/// <summary>
		/// Toggles TrayMenuIndex on the base setting: 1 becomes 0, and any other value, including
		/// 0, becomes 1.
		/// </summary>
		private void menuTrayOptTrilinear_Click(object sender, System.EventArgs e)
		{
			Setting set = nHancerMainInst.BaseSettings[SettingType.TrilinearOpt];
			if(set == null)
				return;
			if(checkPredefinedState(set))
			{
				set.TrayMenuIndex = (set.TrayMenuIndex == 1) ? 0 : 1;
				set.IsPredefined = false;			
				nHancerMainInst.SendActiveSettingChangedEvent();
			}
		}

		private void RdBtnAnisoFilterOpt_CheckedChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			updateRadioButton(sender, this.rdButtonsAnisoFilter, SettingType.AnisoFilterOpt);
		}

		/// <summary>
		/// Same 0/1 toggle as the trilinear tray item, applied to the anisotropic filter setting.
		/// </summary>
		private void menuTrayOptAnisoFilter_Click(object sender, System.EventArgs e)
		{
			Setting set = nHancerMainInst.BaseSettings[SettingType.AnisoFilterOpt];
			if(set == null)
				return;
			if(checkPredefinedState(set))
			{
				set.TrayMenuIndex = (set.TrayMenuIndex == 1) ? 0 : 1;
				set.IsPredefined = false;			
				nHancerMainInst.SendActiveSettingChangedEvent();
			}
		}

		private void RdBtnAnisoSampleOpt_CheckedChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			updateRadioButton(sender, this.rdButtonsAnisoSample, SettingType.AnisoSampleOpt);
		}

		/// <summary>
		/// Same 0/1 toggle, applied to the anisotropic sample setting.
		/// </summary>
		private void menuTrayOptAnisoSample_Click(object sender, System.EventArgs e)
		{
			Setting set = nHancerMainInst.BaseSettings[SettingType.AnisoSampleOpt];
			if(set == null)
				return;
			if(checkPredefinedState(set))
			{
				set.TrayMenuIndex = (set.TrayMenuIndex == 1) ? 0 : 1;
				set.IsPredefined = false;			
				nHancerMainInst.SendActiveSettingChangedEvent();
			}
		}

		private void RdBtnNegLODBIAS_CheckedChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			updateRadioButton(sender, this.rdButtonsNegLODBIAS, SettingType.NegLODBIAS);
		}

		/// <summary>
		/// Same 0/1 toggle, applied to the NegLODBIAS setting.
		/// </summary>
		private void menuTrayOptLODClamp_Click(object sender, System.EventArgs e)
		{
			Setting set = nHancerMainInst.BaseSettings[SettingType.NegLODBIAS];
			if(set == null)
				return;
			if(checkPredefinedState(set))
			{
				set.TrayMenuIndex = (set.TrayMenuIndex == 1) ? 0 : 1;
				set.IsPredefined = false;			
				nHancerMainInst.SendActiveSettingChangedEvent();
			}
		}

		private void RdBtnForceDXT3_CheckedChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			updateRadioButton(sender, this.rdButtonsForceDXT3, SettingType.ForceDXT3);
		}

		/// <summary>
		/// Same 0/1 toggle, applied to the ForceDXT3 setting.
		/// </summary>
		private void menuTrayOptForceDXT3_Click(object sender, System.EventArgs e)
		{
			Setting set = nHancerMainInst.BaseSettings[SettingType.ForceDXT3];
			if(set == null)
				return;
			if(checkPredefinedState(set))
			{
				set.TrayMenuIndex = (set.TrayMenuIndex == 1) ? 0 : 1;
				set.IsPredefined = false;			
				nHancerMainInst.SendActiveSettingChangedEvent();
			}
		}

		/// <summary>
		/// Callers have already checked bRebuildingUI and CurrentSettings. Casting the decimal
		/// drops the fractional part, so 3.7 is stored as 3. The equality test makes a repeated
		/// call with the same value do nothing.
		/// </summary>
		private void NumPrerender_Changed()
		{
			Setting set = nHancerMainInst.CurrentSettings[SettingType.PrerenderLimit];
			uint val = (uint)this.NumPrerender.Value;
			if(val != set.D3DHexValue)
			{
				if(checkPredefinedState(set))
				{
					set.D3DHexValue = val;
					set.IsPredefined = false;
					nHancerMainInst.SendActiveSettingChangedEvent();
				}
			}
		}

		/// <summary>
		/// ValueChanged and Leave both lead to NumPrerender_Changed, and its equality test turns
		/// the second of the two into a no-op.
		/// </summary>
		private void NumPrerender_ValueChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			NumPrerender_Changed();
		}

		private void NumPrerender_Leave(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			NumPrerender_Changed();
		}

		/// <summary>
		/// Sends the mip-map radio group and its setting type to updateRadioButton.
		/// </summary>
		private void RdBtnForceMipMap_CheckedChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			updateRadioButton(sender, this.rdButtonsMipMap, SettingType.ForceMipMap);
		}

		/// <summary>
		/// Sends the conformant texture clamp radio group and its setting type to
		/// updateRadioButton.
		/// </summary>
		private void RdBtnConfClamp_CheckedChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			updateRadioButton(sender, this.rdButtonsConfClamp, SettingType.ConfTextureClamp);
		}

		/// <summary>
		/// Unlike the SLIDX10 combo, this compares the whole D3DHexValue with each BitMask.
		/// Unmatched values are shown as "0x"-prefixed hex.
		/// </summary>
		private void UpdateComboOGLCompatBits(OGLCompatBits oglBits)
		{
			bool bComboBoxEntryFound = false;
			foreach(CompatBitEntry entry in ComboCompatBits.Items)
			{
				if(entry.BitMask == oglBits.D3DHexValue)
				{
					ComboCompatBits.SelectedItem = entry;
					bComboBoxEntryFound = true;
					break;
				}
			}
			if(!bComboBoxEntryFound)
			{
				ComboCompatBits.Text = "0x" + oglBits.D3DHexValue.ToString("x");
			}
		}

		/// <summary>
		/// Same flow as ComboSLIDX10Mode_SelectedIndexChanged, except that the entry's BitMask
		/// replaces D3DHexValue of the OGLSupportBits setting as a whole.
		/// </summary>
		private void ComboCompatBits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			ComboBox combobox = sender as ComboBox;
			if(combobox == null)
				return;
			OGLCompatBits oglBits = nHancerMainInst.CurrentSettings[SettingType.OGLSupportBits] as OGLCompatBits;
			if(oglBits == null)
				return;
			CompatBitEntry entry = combobox.SelectedItem as CompatBitEntry;
			if(entry == null)
			{
				bRebuildingUI = true;
				UpdateComboOGLCompatBits(oglBits);
				bRebuildingUI = false;
				return;
			}
			if(!checkPredefinedState(oglBits))
			{
				bRebuildingUI = true;
				UpdateComboOGLCompatBits(oglBits);
				bRebuildingUI = false;
				return;
			}
			oglBits.D3DHexValue = entry.BitMask;
			nHancerMainInst.SendActiveSettingChangedEvent();
		}

		/// <summary>
		/// Same parsing order as ComboSLIDX10Mode_Leave: prefixed or bare hex first, then an exact
		/// match with an entry's text, then a warning.
		/// </summary>
		private void ComboCompatBits_Leave(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			ComboBox combobox = sender as ComboBox;
			if(combobox == null)
				return;
			OGLCompatBits oglBits = nHancerMainInst.CurrentSettings[SettingType.OGLSupportBits] as OGLCompatBits;
			if(oglBits == null)
				return;
			string text = ComboCompatBits.Text;
			if(text.StartsWith("0x"))
				text = text.Substring(2);
			uint val = 0;
			try
			{
				val = UInt32.Parse(text, NumberStyles.HexNumber);
			}
			catch(Exception)
			{
				bool bComboBoxEntryFound = false;
				foreach(CompatBitEntry entry in ComboCompatBits.Items)
				{
					if(entry.Text == ComboCompatBits.Text)
					{
						bComboBoxEntryFound = true;
						val = entry.BitMask;
						break;
					}
				}
				if(!bComboBoxEntryFound)
				{
					MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					UpdateComboOGLCompatBits(oglBits);
					return;
				}
			}
			if(val == oglBits.D3DHexValue)
				return;
			if(!checkPredefinedState(oglBits))
			{
				bRebuildingUI = true;
				UpdateComboOGLCompatBits(oglBits);
				bRebuildingUI = false;
				return;
			}
			oglBits.D3DHexValue = val;
			nHancerMainInst.SendActiveSettingChangedEvent();
		}

		/// <summary>
		/// Copy of UpdateComboOGLCompatBits for the second combo and the OGLSupportBits2 setting.
		/// </summary>
		private void UpdateComboOGLCompatBits2(OGLCompatBits2 oglBits)
		{
			bool bComboBoxEntryFound = false;
			foreach(CompatBitEntry entry in ComboCompatBits2.Items)
			{
				if(entry.BitMask == oglBits.D3DHexValue)
				{
					ComboCompatBits2.SelectedItem = entry;
					bComboBoxEntryFound = true;
					break;
				}
			}
			if(!bComboBoxEntryFound)
			{
				ComboCompatBits2.Text = "0x" + oglBits.D3DHexValue.ToString("x");
			}
		}

		/// <summary>
		/// Same flow as ComboCompatBits_SelectedIndexChanged, for OGLSupportBits2.
		/// </summary>
		private void ComboCompatBits2_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			ComboBox combobox = sender as ComboBox;
			if(combobox == null)
				return;
			OGLCompatBits2 oglBits = nHancerMainInst.CurrentSettings[SettingType.OGLSupportBits2] as OGLCompatBits2;
			if(oglBits == null)
				return;
			CompatBitEntry entry = combobox.SelectedItem as CompatBitEntry;
			if(entry == null)
			{
				bRebuildingUI = true;
				UpdateComboOGLCompatBits2(oglBits);
				bRebuildingUI = false;
				return;
			}
			if(!checkPredefinedState(oglBits))
			{
				bRebuildingUI = true;
				UpdateComboOGLCompatBits2(oglBits);
				bRebuildingUI = false;
				return;
			}
			oglBits.D3DHexValue = entry.BitMask;
			nHancerMainInst.SendActiveSettingChangedEvent();
		}

		/// <summary>
		/// Same flow as ComboCompatBits_Leave, for the second combo and the OGLSupportBits2
		/// setting.
		/// </summary>
		private void ComboCompatBits2_Leave(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			ComboBox combobox = sender as ComboBox;
			if(combobox == null)
				return;
			OGLCompatBits2 oglBits = nHancerMainInst.CurrentSettings[SettingType.OGLSupportBits2] as OGLCompatBits2;
			if(oglBits == null)
				return;
			string text = ComboCompatBits2.Text;
			if(text.StartsWith("0x"))
				text = text.Substring(2);
			uint val = 0;
			try
			{
				val = UInt32.Parse(text, NumberStyles.HexNumber);
			}
			catch(Exception)
			{
				bool bComboBoxEntryFound = false;
				foreach(CompatBitEntry entry in ComboCompatBits2.Items)
				{
					if(entry.Text == ComboCompatBits2.Text)
					{
						bComboBoxEntryFound = true;
						val = entry.BitMask;
						break;
					}
				}
				if(!bComboBoxEntryFound)
				{
					MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					UpdateComboOGLCompatBits2(oglBits);
					return;
				}
			}
			if(val == oglBits.D3DHexValue)
				return;
			if(!checkPredefinedState(oglBits))
			{
				bRebuildingUI = true;
				UpdateComboOGLCompatBits2(oglBits);
				bRebuildingUI = false;
				return;
			}
			oglBits.D3DHexValue = val;
			nHancerMainInst.SendActiveSettingChangedEvent();
		}

		/// <summary>
		/// Here checkPredefinedState runs before parsing, so a refusal resets the box even when the
		/// text is not hex. There is no equality test, so each parsable keystroke writes and raises
		/// an event: typing "1f" stores 1 and then 0x1f.
		/// </summary>
		private void TxtDrvLimit_TextChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			Setting set = nHancerMainInst.CurrentSettings[SettingType.DriverExtLimit];
			if(!checkPredefinedState(set))
			{
				bRebuildingUI = true;
				TxtDrvLimit.Text = set.D3DHexValue.ToString("x");
				bRebuildingUI = false;
				return;
			}
			try
			{
				uint val = UInt32.Parse(TxtDrvLimit.Text, NumberStyles.HexNumber);
				set.D3DHexValue = val;
				set.IsPredefined = false;
				nHancerMainInst.SendActiveSettingChangedEvent();
			}
			catch(System.Exception ex)
			{
				nHancerMain.Trace("Number error in input field: " + ex.ToString());
			}
		}

		/// <summary>
		/// Index 0 is paired with the state that is not written: restoring selects it when
		/// IsToBeWrittenToRegistry is false, and choosing it writes 0. Any other selection, or
		/// typed text that leaves SelectedIndex at -1, is stored through VersionString.
		/// </summary>
		private void ComboOGLVersion_TextChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			OGLVersionMode setOGLVersion = nHancerMainInst.CurrentSettings[SettingType.OGLVersion] as OGLVersionMode;
			if(!checkPredefinedState(setOGLVersion))
			{
				bRebuildingUI = true;
				if(setOGLVersion.IsToBeWrittenToRegistry == true)
					ComboOGLVersion.Text = setOGLVersion.VersionString;
				else
					ComboOGLVersion.SelectedIndex = 0;
				bRebuildingUI = false;
				return;
			}
			if(ComboOGLVersion.SelectedIndex == 0)
				setOGLVersion.D3DHexValue = 0;
			else
				setOGLVersion.VersionString = ComboOGLVersion.Text;
			setOGLVersion.IsPredefined = false;
			nHancerMainInst.SendActiveSettingChangedEvent();
		}

		/// <summary>
		/// Same order as TxtDrvLimit_TextChanged, but a parse failure shows a warning instead of a
		/// trace line.
		/// </summary>
		private void TxtDynTiling_TextChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			Setting set = nHancerMainInst.CurrentSettings[SettingType.DynTiling];
			if(!checkPredefinedState(set))
			{
				bRebuildingUI = true;
				TxtDynTiling.Text = set.D3DHexValue.ToString("x");
				bRebuildingUI = false;
				return;
			}
			try
			{
				uint val = UInt32.Parse(TxtDynTiling.Text, NumberStyles.HexNumber);
				set.D3DHexValue = val;
				set.IsPredefined = false;
				nHancerMainInst.SendActiveSettingChangedEvent();
			}
			catch(Exception)
			{
				// an emptied box is being edited: warn only of what is not hex
				if(TxtDynTiling.Text.Length == 0)
					return;
				MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer", MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Same flow as TxtDrvLimit_TextChanged, for the SLIStereo setting.
		/// </summary>
		private void TxtSLIStereo_TextChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			Setting set = nHancerMainInst.CurrentSettings[SettingType.SLIStereo];
			if(!checkPredefinedState(set))
			{
				bRebuildingUI = true;
				TxtSLIStereo.Text = set.D3DHexValue.ToString("x");
				bRebuildingUI = false;
				return;
			}
			try
			{
				uint val = UInt32.Parse(TxtSLIStereo.Text, NumberStyles.HexNumber);
				set.D3DHexValue = val;
				set.IsPredefined = false;
				nHancerMainInst.SendActiveSettingChangedEvent();
			}
			catch(System.Exception ex)
			{
				nHancerMain.Trace("Number error in input field: " + ex.ToString());
			}
		}

		/// <summary>
		/// The box value is stored in eighths, rounded, and negatives keep their two's-complement
		/// bits through the int cast. For example 0.375 gives 3, and -1.5 gives -12, stored as
		/// 0xFFFFFFF4. Math.Round rounds halves to even, so 0.0625 times 8 is 0.5, which becomes 0.
		/// </summary>
		private void NumLODBIAS_Changed()
		{
			Setting set = nHancerMainInst.CurrentSettings[SettingType.LODBIAS];
			uint val = (uint)(int)Math.Round(Decimal.ToDouble(this.NumLODBIAS.Value)*8);
			if(val != set.D3DHexValue)
			{
				if(checkPredefinedState(set))
				{
					set.D3DHexValue = val;
					set.IsPredefined = false;
					nHancerMainInst.SendActiveSettingChangedEvent();
				}
			}
		}

		/// <summary>
		/// Like the prerender pair, ValueChanged and Leave share NumLODBIAS_Changed, and its
		/// equality test absorbs the repeated call.
		/// </summary>
		private void NumLODBIAS_ValueChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			NumLODBIAS_Changed();
		}

		private void NumLODBIAS_Leave(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			NumLODBIAS_Changed();
		}

		/// <summary>
		/// Item i is checked when the stored value, read as an int, equals i - 4, so item 0 stands
		/// for -4 and item 4 for 0. This is the raw stored value, which NumLODBIAS_Changed scales
		/// by eight, so item 0 matches a box value of -0.5.
		/// </summary>
		private void setActiveLODBIASTrayMenu()
		{
			Setting lodBiasSetting = nHancerMainInst.BaseSettings[SettingType.LODBIAS];
			if(lodBiasSetting == null)
				return;
			for(int i=0; i<this.trayMenuLOD.GetLength(0); i++)
			{
				MenuItem itm = this.trayMenuLOD[i];
				if(itm != null)
					itm.Checked = ((int)lodBiasSetting.D3DHexValue == (i - 4));
			}
		}

		/// <summary>
		/// Stores i - 4 as uint, so negative positions wrap: item 0 writes 0xFFFFFFFC, which the
		/// int cast in setActiveLODBIASTrayMenu reads back as -4.
		/// </summary>
		private void menuTrayLODBIAS_Click(object sender, System.EventArgs e)
		{
			MenuItem itm = sender as MenuItem;
			if(itm == null)
				return;
			Setting lodBiasSetting = nHancerMainInst.BaseSettings[SettingType.LODBIAS];
			if(lodBiasSetting == null)
				return;
			for(int i=0; i<this.trayMenuLOD.GetLength(0); i++)
			{
				if(this.trayMenuLOD[i] == itm)
				{
					if(checkPredefinedState(lodBiasSetting))
					{
						lodBiasSetting.D3DHexValue = (uint)(i - 4);
						lodBiasSetting.IsPredefined = false;
						nHancerMainInst.SendActiveSettingChangedEvent();
					}
					return;
				}
			}
		}

		/// <summary>
		/// Sends the multi-CPU radio group and its setting type to updateRadioButton.
		/// </summary>
		private void RdBtnMultiCPU_CheckedChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			updateRadioButton(sender, this.rdButtonsMultiCPU, SettingType.MultiCPU);
		}

		private void menuTrayMultiCPU_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Sends the HDR radio group and its setting type to updateRadioButton.
		/// </summary>
		private void RdBtnHDR_CheckedChanged(object sender, System.EventArgs e)
		{
			if((bRebuildingUI) || (nHancerMainInst.CurrentSettings == null))
				return;
			updateRadioButton(sender, this.rdButtonsHDR, SettingType.HDR);
		}
	}
}
