/*
 * Connects the window's tab controls and tray menu items to the setting objects held by
 * nHancerMainInst, for the AntiAliasing, AAFeatureBits, AAFeatureBitsDX10, AnisoFiltering, VSync,
 * D3D9ControlBits, ColorScheme, SLIGraph and SLI setting types. Tab handlers read and write
 * nHancerMainInst.CurrentSettings, while the tray builders and tray click handlers use
 * nHancerMainInst.BaseSettings. Most handlers call checkPredefinedState before changing a setting:
 * when it returns false the control is set back from the stored value, and when it returns true
 * the setting is updated and SendActiveSettingChangedEvent is raised. The shared bRebuildingUI
 * flag is raised around programmatic control updates, so the handlers those updates trigger return
 * at once instead of writing back. Each of the three hex bit combos and the SLI mode combo has
 * three parts: a selection handler for list entries, a Leave handler that parses typed text, and
 * an Update method that redisplays the stored value.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using nHancer.AppData;

#endregion

namespace nHancer.UI
{
    #region MainWnd class definition
    /// <summary>
    /// Main Window.
    /// </summary>

    public partial class MainWnd : System.Windows.Forms.Form
    {
        /// <summary>
        /// Lays out the category radio buttons and the mode radio buttons of the active category.
        /// Category index i gets a visible button only when AntiAliasing.getAABySubIndex(i, 0)
        /// returns a mode. Whether a second mode (sub index 1) exists decides if the button shows
        /// that single mode's Label or the category's name.
        /// </summary>
        private void ShowAAModeRdBtns()
        {
            for (int i = 0; i < rdButtonsAA.Length; i++)
            {

                AntiAliasing aa = AntiAliasing.getAABySubIndex(i, 0);
                if (aa != null)
                {
                    rdButtonsAA[i].Visible = true;

                    // If the category has only one mode, the button names that mode and its Tag is
                    // "AA_" plus the mode's ResourceID. If it has two or more, CategoryName and
                    // CategoryResourceID are used instead.
                    AntiAliasing aaSub = AntiAliasing.getAABySubIndex(i, 1);
                    if (aaSub == null)
                    {
                        rdButtonsAA[i].Text = aa.Label;
                        rdButtonsAA[i].Tag = "AA_"+aa.ResourceID;
                    }
                    else
                    {
                        rdButtonsAA[i].Text = aa.CategoryName;
                        rdButtonsAA[i].Tag = "AA_"+aa.CategoryResourceID;
                    }
                }
                else
                {
                    rdButtonsAA[i].Visible = false;
                }

            }

            // Mode buttons are shown only when the active category has more than one mode, and
            // only as many as there are modes. For example, with 4 buttons and
            // activeAACategoryModes.Count of 3, buttons 0 to 2 get the mode labels and button 3 is
            // hidden. With a Count of 1, all four are hidden.
            for (int i = 0; i < rdButtonsAAModes.Length; i++)
            {
                if (activeAACategoryModes.Count > 1 && activeAACategoryModes.Count > i)
                {
                    rdButtonsAAModes[i].Visible = true;
                    rdButtonsAAModes[i].Text = (activeAACategoryModes[i] as AntiAliasing).Label;
                }
                else
                {
                    rdButtonsAAModes[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Handles a click on one of the active category's mode buttons by storing the button's
        /// position in rdButtonsAAModes as SubRadioButtonIndex.
        /// </summary>
        private void RdBtnAAMode_CheckedChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            RadioButton rdBtn = sender as RadioButton;
            if (rdBtn == null)
                return;

            AAMode aamode = nHancerMainInst.CurrentSettings[SettingType.AntiAliasing] as AAMode;
            if (aamode == null)
                return;

            int i = this.getRdButtonIndex(this.rdButtonsAAModes, rdBtn);
            // Only non-negative indices are acted upon.
            if (i >= 0)
            {
                // Nothing is written when the sender's index already equals SubRadioButtonIndex.
                // This covers a CheckedChanged event for a button that already matches the stored
                // mode.
                if (aamode.SubRadioButtonIndex != i)
                {
                    // force recreating the predefined mode
                    if (!checkPredefinedState(aamode))
                    {
                        // Reverting re-checks the button at the stored index while bRebuildingUI
                        // is set. The CheckedChanged events this raises therefore return at the
                        // top guard instead of re-entering this logic.
                        bRebuildingUI = true;
                        setActiveRadioButton(this.rdButtonsAAModes, aamode.SubRadioButtonIndex);
                        bRebuildingUI = false;
                        return;
                    }

                    aamode.SubRadioButtonIndex = i;
                    nHancerMainInst.SendActiveSettingChangedEvent();
                }
            }
        }

        /// <summary>
        /// Copies the checkbox into AAEnhanceMode. A mode marked EnhanceOnly takes a separate path:
        /// the user either gets a warning and the box is reset, or, when AllowOverridePreDef is set
        /// and the user confirms, the mode becomes an ordinary user setting carrying the new flag.
        /// </summary>
        private void ChkBtnAAEnhanced_CheckedChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            AAMode aamode = nHancerMainInst.CurrentSettings[SettingType.AntiAliasing] as AAMode;
            if (aamode == null)
                return;

            if (aamode.EnhanceOnly)
            {
                // Without override permission the click is refused outright, and the checkbox is
                // reset from AAEnhanceMode under bRebuildingUI.
                if (!this.AllowOverridePreDef)
                {
                    System.Windows.Forms.MessageBox.Show(Texts.OptionPrevented, "nHancer",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    bRebuildingUI = true;
                    this.ChkBtnAAEnhance.Checked = aamode.AAEnhanceMode;
                    bRebuildingUI = false;
                }
                else
                {
                    DialogResult dlgResult = System.Windows.Forms.MessageBox.Show(Texts.ConfirmOptionPreventedReset, "nHancer",
                        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);

                    if (dlgResult == DialogResult.Yes)
                    {
                        // On confirmation, the predefined and enhance-only markers are cleared
                        // before the checkbox value is stored. The application definition, when
                        // there is one, is marked Shadowed.
                        aamode.IsPredefined = false;
                        aamode.EnhanceOnly = false;
                        aamode.AAEnhanceMode = this.ChkBtnAAEnhance.Checked;

                        if (nHancerMainInst.CurrentSettings.AppDefinition != null)
                        {
                            nHancerMainInst.CurrentSettings.AppDefinition.Shadowed = true;
                        }
                        nHancerMainInst.SendActiveSettingChangedEvent();
                    }
                    else
                    {
                        // Declining the dialog puts the checkbox back to the stored flag without
                        // touching the setting.
                        bRebuildingUI = true;
                        this.ChkBtnAAEnhance.Checked = aamode.AAEnhanceMode;
                        bRebuildingUI = false;
                    }
                }
                // The EnhanceOnly path ends here whatever the answer. The shared assignment below
                // therefore runs only for modes that are not EnhanceOnly and pass
                // checkPredefinedState.
                return;
            }
            else
            {
                // force recreating the predefined mode
                if (!checkPredefinedState(aamode))
                {
                    bRebuildingUI = true;
                    this.ChkBtnAAEnhance.Checked = aamode.AAEnhanceMode;
                    bRebuildingUI = false;
                    return;
                }
            }

            aamode.AAEnhanceMode = this.ChkBtnAAEnhance.Checked;
            nHancerMainInst.SendActiveSettingChangedEvent();
        }

        /// <summary>
        /// Same pattern for AAGammaMode: a refused change resets the checkbox from the stored flag,
        /// and an accepted one copies the checkbox state into it.
        /// </summary>
        private void ChkBtnAAGamma_CheckedChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            AAMode aamode = nHancerMainInst.CurrentSettings[SettingType.AntiAliasing] as AAMode;
            if (aamode == null)
                return;

            // force recreating the predefined mode
            if (!checkPredefinedState(aamode))
            {
                bRebuildingUI = true;
                this.ChkBtnAAGamma.Checked = aamode.AAGammaMode;
                bRebuildingUI = false;
                return;
            }
            
            aamode.AAGammaMode = this.ChkBtnAAGamma.Checked;
            nHancerMainInst.SendActiveSettingChangedEvent();
        }

        /// <summary>
        /// Stores the transparency choice as the combo's SelectedIndex itself. The stored number is
        /// a position in the combo, and the revert path assigns it straight back to SelectedIndex.
        /// </summary>
        private void ComboTranspAA_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;

            AAMode aamode = nHancerMainInst.CurrentSettings[SettingType.AntiAliasing] as AAMode;
            if (aamode == null)
                return;

            // force recreating the predefined mode
            if (!checkPredefinedState(aamode))
            {
                bRebuildingUI = true;
                combo.SelectedIndex = aamode.AATransMode;
                bRebuildingUI = false;
                return;
            }
            
            aamode.AATransMode = combo.SelectedIndex;
            nHancerMainInst.SendActiveSettingChangedEvent();
        }

        /// <summary>
        /// Rebuilds the tray's AA submenu from BaseSettings. trayMenuAAModes is indexed [mode,
        /// category]: the outer loop walks dimension 1 (categories) and the inner loop walks
        /// dimension 0 (modes). So trayMenuAAModes[2, 1] is mode 2 of category 1 and takes its name
        /// from getAABySubIndex(1, 2).
        /// </summary>
        private void setActiveAATrayMenu()
        {
            AAMode aamode = nHancerMainInst.BaseSettings[SettingType.AntiAliasing] as AAMode;
            if (aamode == null)
                return;

            int categoryIndex = aamode.TrayMenuIndex;
            int modeIndex = aamode.TrayMenuSubIndex;

            for (int c = 0; c < trayMenuAAModes.GetLength(1); c++)
            {
                for (int m = 0; m < trayMenuAAModes.GetLength(0); m++)
                {
                    MenuItem menuItem = trayMenuAAModes[m, c];
                    if (menuItem == null)
                        continue;

                    // An item keeps its previous Text when no AntiAliasing exists for its slot.
                    // Null slots are skipped entirely.
                    AntiAliasing aa = AntiAliasing.getAABySubIndex(c, m);
                    if (aa != null)
                    {
                        menuItem.Text = aa.Name;
                    }

                    // At most one item ends up checked: the one at [TrayMenuSubIndex,
                    // TrayMenuIndex]. With category 1 and mode 2 stored, only trayMenuAAModes[2,
                    // 1] gets a check mark, and indices outside the array leave every item
                    // unchecked.
                    menuItem.Checked = (c == categoryIndex && m == modeIndex);
                }
            }

            // Flag items mirror GetTrayMenuFlag by their position in trayMenuAAFlags. The enhance
            // item is also disabled while the mode is EnhanceOnly.
            for(int f = 0; f < trayMenuAAFlags.GetLength(0); f++)
            {
                MenuItem menuItem = trayMenuAAFlags[f];
                if (menuItem != null)
                {
                    menuItem.Checked = aamode.GetTrayMenuFlag(f);
                    if (menuItem == this.menuTrayAAEnhance)
                    {
                        menuItem.Enabled = !aamode.EnhanceOnly;
                    }
                }
            }

        }

        /// <summary>
        /// Finds the clicked item by reference, first among the mode items and then among the flag
        /// items. A mode item stores its category and mode positions as TrayMenuIndex and
        /// TrayMenuSubIndex, and a flag item inverts the flag at its position. The first match ends
        /// the search whether or not checkPredefinedState allowed the change, and a sender found in
        /// neither array changes nothing.
        /// </summary>
        private void menuTrayAAMode_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.MenuItem menuItem = sender as System.Windows.Forms.MenuItem;
            if (menuItem == null)
                return;

            AAMode aamode = nHancerMainInst.BaseSettings[SettingType.AntiAliasing] as AAMode;
            if (aamode == null)
                return;

            for (int c = 0; c < trayMenuAAModes.GetLength(1); c++)
            {
                for (int m = 0; m < trayMenuAAModes.GetLength(0); m++)
                {
                    if (trayMenuAAModes[m, c] == menuItem)
                    {
                        // force recreating the predefined mode
                        if (checkPredefinedState(aamode))
                        {
                            aamode.TrayMenuIndex = c;
                            aamode.TrayMenuSubIndex = m;
                            nHancerMainInst.SendActiveSettingChangedEvent();
                        }
                        return;
                    }
                }
            }

            for (int f = 0; f < trayMenuAAFlags.GetLength(0); f++)
            {
                if (trayMenuAAFlags[f] == menuItem)
                {
                    // force recreating the predefined mode
                    if (checkPredefinedState(aamode))
                    {
                        aamode.SetTrayMenuFlag( f, !aamode.GetTrayMenuFlag(f) );
                        nHancerMainInst.SendActiveSettingChangedEvent();
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Shows a stored bit value in the combo. An entry whose BitMask equals D3DHexValue is
        /// selected; otherwise the value is written into the text box as lowercase hex without
        /// leading zeros. For example, a value of 26 with no matching entry appears as "0x1a".
        /// </summary>
        private void UpdateComboAAFeatureBits(AAFeatureBits aabits)
        {
            bool selected = false;

            foreach (CompatBitEntry value in this.ComboAAFeatureBits.Items)
            {
                if (value.BitMask == aabits.D3DHexValue)
                {
                    this.ComboAAFeatureBits.SelectedItem = value;
                    selected = true;
                    break;
                }
            }
            if (!selected)
            {
                this.ComboAAFeatureBits.Text = "0x" + aabits.D3DHexValue.ToString("x");
            }

        }

        /// <summary>
        /// Applies a list entry chosen in the combo to D3DHexValue. A null SelectedItem, as when no
        /// list entry is selected, is answered by redisplaying the stored value instead of writing
        /// anything.
        /// </summary>
        private void ComboAAFeatureBits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;

            AAFeatureBits aabits = nHancerMainInst.CurrentSettings[SettingType.AAFeatureBits] as AAFeatureBits;
            if (aabits == null)
                return;

            CompatBitEntry value = combo.SelectedItem as CompatBitEntry;
            if (value == null)
            {
                bRebuildingUI = true;
                this.UpdateComboAAFeatureBits(aabits);
                bRebuildingUI = false;
                return;
            }

            // force recreating the predefined mode
            if (!checkPredefinedState(aabits))
            {
                bRebuildingUI = true;
                this.UpdateComboAAFeatureBits(aabits);
                bRebuildingUI = false;
                return;
            }

            aabits.D3DHexValue = value.BitMask;
            nHancerMainInst.SendActiveSettingChangedEvent();

        }

        /// <summary>
        /// Commits text typed into the combo when it loses focus. The text is read as hex after a
        /// leading "0x" is removed, so "0x1A" and "1A" both give 26. Text that fails to parse is
        /// looked up as an entry's display Text instead; this includes empty text and more than
        /// eight hex digits, which overflow UInt32. Anything still unmatched raises a warning, and
        /// the stored value is redisplayed.
        /// </summary>
        private void ComboAAFeatureBits_Leave(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;

            AAFeatureBits aabits = nHancerMainInst.CurrentSettings[SettingType.AAFeatureBits] as AAFeatureBits;
            if (aabits == null)
                return;

            string sText = this.ComboAAFeatureBits.Text;
            // Only the lowercase prefix is removed, so "0X1A" fails to parse and falls through to
            // the entry lookup.
            if (sText.StartsWith("0x"))
                sText = sText.Substring(2);

            uint u = 0;

            try
            {
                u = UInt32.Parse(sText, System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                bool itemFound = false;
                // Parsing comes first, so an entry label that is itself valid hex, such as "ab",
                // is taken as that number rather than as the entry's BitMask.
                foreach (CompatBitEntry value in this.ComboAAFeatureBits.Items)
                {
                    if (value.Text == this.ComboAAFeatureBits.Text)
                    {
                        itemFound = true;
                        u = value.BitMask;
                        break;
                    }
                }
                if (!itemFound)
                {
                    System.Windows.Forms.MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    this.UpdateComboAAFeatureBits(aabits);
                    return;
                }
            }

            // An unchanged value returns before checkPredefinedState. Leaving the combo without
            // editing therefore neither touches a predefined setting nor raises a change event.
            if (u == aabits.D3DHexValue)
                return;

            // force recreating the predefined mode
            if (!checkPredefinedState(aabits))
            {
                bRebuildingUI = true;
                this.UpdateComboAAFeatureBits(aabits);
                bRebuildingUI = false;
                return;
            }

            aabits.D3DHexValue = u;
            nHancerMainInst.SendActiveSettingChangedEvent();
        }


        /// <summary>
        /// Same display rule as UpdateComboAAFeatureBits, applied to ComboAAFeatureBitsDX10 and the
        /// AAFeatureBitsDX10 setting: select the entry with the equal BitMask, or else show "0x"
        /// plus lowercase hex.
        /// </summary>
        private void UpdateComboAAFeatureBitsDX10(AAFeatureBitsDX10 aabits)
        {
            bool selected = false;

            foreach (CompatBitEntry value in this.ComboAAFeatureBitsDX10.Items)
            {
                if (value.BitMask == aabits.D3DHexValue)
                {
                    this.ComboAAFeatureBitsDX10.SelectedItem = value;
                    selected = true;
                    break;
                }
            }
            if (!selected)
            {
                this.ComboAAFeatureBitsDX10.Text = "0x" + aabits.D3DHexValue.ToString("x");
            }

        }

        /// <summary>
        /// Applies a chosen ComboAAFeatureBitsDX10 entry to AAFeatureBitsDX10.D3DHexValue. The
        /// stored value is redisplayed instead when no entry is selected or checkPredefinedState
        /// refuses.
        /// </summary>
        private void ComboAAFeatureBitsDX10_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;

            AAFeatureBitsDX10 aabits = nHancerMainInst.CurrentSettings[SettingType.AAFeatureBitsDX10] as AAFeatureBitsDX10;
            if (aabits == null)
                return;

            CompatBitEntry value = combo.SelectedItem as CompatBitEntry;
            if (value == null)
            {
                bRebuildingUI = true;
                this.UpdateComboAAFeatureBitsDX10(aabits);
                bRebuildingUI = false;
                return;
            }

            // force recreating the predefined mode
            if (!checkPredefinedState(aabits))
            {
                bRebuildingUI = true;
                this.UpdateComboAAFeatureBitsDX10(aabits);
                bRebuildingUI = false;
                return;
            }

            aabits.D3DHexValue = value.BitMask;
            nHancerMainInst.SendActiveSettingChangedEvent();

        }

        /// <summary>
        /// Parses typed DX10 bits by the same rules as ComboAAFeatureBits_Leave: hex after an
        /// optional lowercase "0x", then a lookup by entry label, then a warning and redisplay.
        /// </summary>
        private void ComboAAFeatureBitsDX10_Leave(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;

            AAFeatureBitsDX10 aabits = nHancerMainInst.CurrentSettings[SettingType.AAFeatureBitsDX10] as AAFeatureBitsDX10;
            if (aabits == null)
                return;

            string sText = this.ComboAAFeatureBitsDX10.Text;
            if (sText.StartsWith("0x"))
                sText = sText.Substring(2);

            uint u = 0;

            try
            {
                u = UInt32.Parse(sText, System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                bool itemFound = false;
                foreach (CompatBitEntry value in this.ComboAAFeatureBitsDX10.Items)
                {
                    if (value.Text == this.ComboAAFeatureBitsDX10.Text)
                    {
                        itemFound = true;
                        u = value.BitMask;
                        break;
                    }
                }
                if (!itemFound)
                {
                    System.Windows.Forms.MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    this.UpdateComboAAFeatureBitsDX10(aabits);
                    return;
                }
            }

            // An unchanged value returns before checkPredefinedState, so simply leaving the combo
            // changes nothing.
            if (u == aabits.D3DHexValue)
                return;

            // force recreating the predefined mode
            if (!checkPredefinedState(aabits))
            {
                bRebuildingUI = true;
                this.UpdateComboAAFeatureBitsDX10(aabits);
                bRebuildingUI = false;
                return;
            }

            aabits.D3DHexValue = u;
            nHancerMainInst.SendActiveSettingChangedEvent();
        }

        /// <summary>
        /// The AF radio buttons pass the work to updateRadioButton with rdButtonsAF and the
        /// AnisoFiltering setting type, after the same rebuild and null guards used throughout this
        /// class.
        /// </summary>
        private void RdBtnAF_CheckedChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            updateRadioButton(sender, this.rdButtonsAF, SettingType.AnisoFiltering);
        }

        /// <summary>
        /// Checks the AF tray item whose position equals TrayMenuIndex in BaseSettings and unchecks
        /// the rest. A stored index outside the array leaves every item unchecked.
        /// </summary>
        private void setActiveAFTrayMenu()
        {
            AFMode afmode = nHancerMainInst.BaseSettings[SettingType.AnisoFiltering] as AFMode;
            if (afmode == null)
                return;

            for (int m = 0; m < trayMenuAF.GetLength(0); m++)
            {
                MenuItem menuItem = trayMenuAF[m];
                if (menuItem == null)
                    continue;

                menuItem.Checked = (afmode.TrayMenuIndex == m);
            }
        }

        /// <summary>
        /// Stores the clicked item's position in trayMenuAF as TrayMenuIndex when
        /// checkPredefinedState allows it. A sender not found in the array changes nothing.
        /// </summary>
        private void menuTrayAFMode_Click(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem == null)
                return;

            AFMode afmode = nHancerMainInst.BaseSettings[SettingType.AnisoFiltering] as AFMode;
            if (afmode == null)
                return;

            for (int m = 0; m < trayMenuAF.GetLength(0); m++)
            {
                if (trayMenuAF[m] == menuItem)
                {
                    // force recreating the predefined mode
                    if (checkPredefinedState(afmode))
                    {
                        afmode.TrayMenuIndex = m;
                        nHancerMainInst.SendActiveSettingChangedEvent();
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// The VSync radio buttons pass the work to updateRadioButton with rdButtonsVSync and the
        /// VSync setting type.
        /// </summary>
        private void RdBtnVSync_CheckedChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            updateRadioButton(sender, this.rdButtonsVSync, SettingType.VSync);
        }

        /// <summary>
        /// The checkbox treats any TripleBuffer value other than Off as on. The setting is written
        /// only when checkbox and stored state disagree, so an unchanged box writes nothing. A
        /// checked box stores On and a cleared box stores Off.
        /// </summary>
        private void ChkBtnVSyncTripleBuffer_CheckedChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            VSyncMode vsyncmode = nHancerMainInst.CurrentSettings[SettingType.VSync] as VSyncMode;
            if (this.ChkBtnVSyncTripleBuffer.Checked != (vsyncmode.TripleBuffer != OnOffType.Off))
            {
                // force recreating the predefined mode
                if (!checkPredefinedState(vsyncmode))
                {
                    bRebuildingUI = true;
                    this.ChkBtnVSyncTripleBuffer.Checked = (vsyncmode.TripleBuffer != OnOffType.Off);
                    bRebuildingUI = false;
                    return;
                }

                vsyncmode.TripleBuffer = (this.ChkBtnVSyncTripleBuffer.Checked ? OnOffType.On : OnOffType.Off);
                nHancerMainInst.SendActiveSettingChangedEvent();
            }
        }

        /// <summary>
        /// Checks the VSync tray item at TrayMenuIndex, as for AF. Unlike the tab checkbox, the
        /// triple-buffer item is checked only when TripleBuffer is exactly On.
        /// </summary>
        private void setActiveVSyncTrayMenu()
        {
            VSyncMode vsyncmode = nHancerMainInst.BaseSettings[SettingType.VSync] as VSyncMode;
            if (vsyncmode == null)
                return;

            for (int m = 0; m < trayMenuVSync.GetLength(0); m++)
            {
                MenuItem menuItem = trayMenuVSync[m];
                if (menuItem == null)
                    continue;

                menuItem.Checked = (vsyncmode.TrayMenuIndex == m);
            }

            this.menuTrayVSyncTB.Checked = (vsyncmode.TripleBuffer == OnOffType.On);
        }

        /// <summary>
        /// Stores the clicked VSync item's position as TrayMenuIndex when checkPredefinedState
        /// allows it. The first match ends the loop either way.
        /// </summary>
        private void menuTrayVSyncMode_Click(object sender, EventArgs e)
        {
            MenuItem menuItem = sender as MenuItem;
            if (menuItem == null)
                return;

            VSyncMode vsyncmode = nHancerMainInst.BaseSettings[SettingType.VSync] as VSyncMode;
            if (vsyncmode == null)
                return;

            for (int m = 0; m < trayMenuVSync.GetLength(0); m++)
            {
                if (trayMenuVSync[m] == menuItem)
                {
                    // force recreating the predefined mode
                    if (checkPredefinedState(vsyncmode))
                    {
                        vsyncmode.TrayMenuIndex = m;
                        nHancerMainInst.SendActiveSettingChangedEvent();
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Toggles triple buffering from the tray: On becomes Off, and any other value, Off
        /// included, becomes On.
        /// </summary>
        private void menuTrayVSyncTB_Click(object sender, EventArgs e)
        {
            VSyncMode vsyncmode = nHancerMainInst.BaseSettings[SettingType.VSync] as VSyncMode;
            if (vsyncmode == null)
                return;

            // force recreating the predefined mode
            if (checkPredefinedState(vsyncmode))
            {
                vsyncmode.TripleBuffer = (vsyncmode.TripleBuffer == OnOffType.On ? OnOffType.Off : OnOffType.On);
                nHancerMainInst.SendActiveSettingChangedEvent();
            }
        }

        /// <summary>
        /// Same display rule as the other bit combos, for ComboD3D9ControlBits and
        /// D3D9ControlBits.D3DHexValue: select the entry with the equal BitMask, or else show "0x"
        /// plus lowercase hex.
        /// </summary>
        private void UpdateComboD3D9ControlBits(D3D9ControlBits d3d9bits)
        {
            bool selected = false;

            foreach (CompatBitEntry value in this.ComboD3D9ControlBits.Items)
            {
                if (value.BitMask == d3d9bits.D3DHexValue)
                {
                    this.ComboD3D9ControlBits.SelectedItem = value;
                    selected = true;
                    break;
                }
            }
            if (!selected)
            {
                this.ComboD3D9ControlBits.Text = "0x" + d3d9bits.D3DHexValue.ToString("x");
            }

        }

        /// <summary>
        /// Applies a chosen ComboD3D9ControlBits entry to D3DHexValue. The stored value is
        /// redisplayed when no entry is selected or checkPredefinedState refuses.
        /// </summary>
        private void ComboD3D9ControlBits_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;

            D3D9ControlBits d3d9bits = nHancerMainInst.CurrentSettings[SettingType.D3D9ControlBits] as D3D9ControlBits;
            if (d3d9bits == null)
                return;

            CompatBitEntry value = combo.SelectedItem as CompatBitEntry;
            if (value == null)
            {
                bRebuildingUI = true;
                this.UpdateComboD3D9ControlBits(d3d9bits);
                bRebuildingUI = false;
                return;
            }

            // force recreating the predefined mode
            if (!checkPredefinedState(d3d9bits))
            {
                bRebuildingUI = true;
                this.UpdateComboD3D9ControlBits(d3d9bits);
                bRebuildingUI = false;
                return;
            }

            d3d9bits.D3DHexValue = value.BitMask;
            nHancerMainInst.SendActiveSettingChangedEvent();

        }

        /// <summary>
        /// Parses typed D3D9 control bits by the same hex-then-label rules as the other Leave
        /// handlers, and stores them only when they differ from the current value and
        /// checkPredefinedState allows.
        /// </summary>
        private void ComboD3D9ControlBits_Leave(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;

            D3D9ControlBits d3d9bits = nHancerMainInst.CurrentSettings[SettingType.D3D9ControlBits] as D3D9ControlBits;
            if (d3d9bits == null)
                return;

            string sText = this.ComboD3D9ControlBits.Text;
            if (sText.StartsWith("0x"))
                sText = sText.Substring(2);

            uint u = 0;

            try
            {
                u = UInt32.Parse(sText, System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                bool itemFound = false;
                foreach (CompatBitEntry value in this.ComboD3D9ControlBits.Items)
                {
                    if (value.Text == this.ComboD3D9ControlBits.Text)
                    {
                        itemFound = true;
                        u = value.BitMask;
                        break;
                    }
                }
                if (!itemFound)
                {
                    System.Windows.Forms.MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    this.UpdateComboD3D9ControlBits(d3d9bits);
                    return;
                }
            }

            if (u == d3d9bits.D3DHexValue)
                return;

            // force recreating the predefined mode
            if (!checkPredefinedState(d3d9bits))
            {
                bRebuildingUI = true;
                this.UpdateComboD3D9ControlBits(d3d9bits);
                bRebuildingUI = false;
                return;
            }

            d3d9bits.D3DHexValue = u;
            nHancerMainInst.SendActiveSettingChangedEvent();
        }
        /// <summary>
        /// SelectionChangeCommitted is raised by a user's selection in the list, not by
        /// SelectedIndex assignments, so the index resets in this class do not come back here. A
        /// refused change reselects the stored scheme by exact name. FindStringExact returns -1
        /// when that name is not in the list, which clears the selection.
        /// </summary>
        private void ComboColScheme_SelectionChangeCommitted(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            ColorSchemeMode csmode = nHancerMainInst.CurrentSettings[SettingType.ColorScheme] as ColorSchemeMode;
            if (csmode == null)
                return;

            if (!checkPredefinedState(csmode))
            {
                bRebuildingUI = true;
                this.ComboColScheme.SelectedIndex = ComboColScheme.FindStringExact(csmode.ColorScheme);
                bRebuildingUI = false;
                return;
            }

            // The scheme is stored by its display string, so nothing is written while no item is
            // selected.
            if (ComboColScheme.SelectedItem != null)
            {
                csmode.ColorScheme = ComboColScheme.SelectedItem.ToString();
                nHancerMainInst.SendActiveSettingChangedEvent();
            }
        }

        /// <summary>
        /// Reloads the color scheme names from RegStorage on each Enter of tabQuality. The text
        /// shown before the reload is searched for afterwards: if it is no longer among the names,
        /// FindStringExact gives -1 and nothing stays selected. An empty list also leaves nothing
        /// selected.
        /// </summary>
        private void tabQuality_Enter(object sender, EventArgs e)
        {
            if (bRebuildingUI)
                return;

            if (this.nHancerMainInst == null || this.nHancerMainInst.RegStorage == null || this.nHancerMainInst.RegStorage.ColorSchemes == null)
                return;

            string[] colschemes = this.nHancerMainInst.RegStorage.ColorSchemes;

            string current = ComboColScheme.Text;
            ComboColScheme.Items.Clear();
            foreach (string cs in colschemes)
            {
                ComboColScheme.Items.Add(cs);
            }

            if (colschemes.Length > 0)
            {
                ComboColScheme.SelectedIndex = ComboColScheme.FindStringExact(current);
            }
            else
            {
                ComboColScheme.SelectedIndex = -1;
            }
        }


        /// <summary>
        /// The SLIGraph radio buttons pass the work to updateRadioButton with rdButtonsSLIGraph and
        /// the SLIGraph setting type.
        /// </summary>
        private void RdBtnSLIGraph_CheckedChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            updateRadioButton(sender, this.rdButtonsSLIGraph, SettingType.SLIGraph);
        }
        /// <summary>
        /// Flips the tray's SLIGraph choice between positions 0 and 1: a stored 1 becomes 0, and
        /// any other value becomes 1, so both 0 and 2 give 1. The setting is then marked not
        /// predefined before the change event goes out.
        /// </summary>
        private void menuTraySLIGraph_Click(object sender, EventArgs e)
        {
            Setting setting = nHancerMainInst.BaseSettings[SettingType.SLIGraph];
            if (setting == null)
                return;

            // force recreating the predefined mode
            if (checkPredefinedState(setting))
            {
                setting.TrayMenuIndex = (setting.TrayMenuIndex == 1 ? 0 : 1);
                setting.IsPredefined = false;
                nHancerMainInst.SendActiveSettingChangedEvent();
            }
        }


        /// <summary>
        /// Shows only the low three bits of D3DHexValue, so the shown number is 0 to 7. For
        /// example, 0x2D (45) gives 45 &amp; 7 = 5 and selects the entry whose BitMask is 5. With
        /// no matching entry the number is written in decimal without "0x". Because it is below 8,
        /// it reads the same in hex and parses back to the same value in ComboSLIMode_Leave.
        /// </summary>
        private void UpdateComboSLIMode(SLICompatMode sliCompatMode)
        {
            bool selected = false;
            uint sliModeNumeric = (sliCompatMode.D3DHexValue & 7u);

            foreach (CompatBitEntry value in this.ComboSLIMode.Items)
            {
                if (value.BitMask == sliModeNumeric)
                {
                    // Clearing the selection first makes the next assignment always a change of
                    // selection, so the matching entry is applied again even when it was already
                    // selected.
                    this.ComboSLIMode.SelectedItem = null;
                    this.ComboSLIMode.SelectedItem = value;
                    selected = true;
                    break;
                }
            }
            if (!selected)
            {
                this.ComboSLIMode.Text = sliModeNumeric.ToString();
            }
        }
        /// <summary>
        /// Applies a chosen entry to SLIMode rather than to D3DHexValue. A missing selection or a
        /// refusal by checkPredefinedState redisplays the stored mode.
        /// </summary>
        private void ComboSLIMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;

            SLICompatMode sliCompatMode = nHancerMainInst.CurrentSettings[SettingType.SLI] as SLICompatMode;
            if (sliCompatMode == null)
                return;

            CompatBitEntry value = combo.SelectedItem as CompatBitEntry;
            if (value == null)
            {
                bRebuildingUI = true;
                this.UpdateComboSLIMode(sliCompatMode);
                bRebuildingUI = false;
                return;
            }

            // force recreating the predefined mode
            if (!checkPredefinedState(sliCompatMode))
            {
                bRebuildingUI = true;
                this.UpdateComboSLIMode(sliCompatMode);
                bRebuildingUI = false;
                return;
            }

            sliCompatMode.SLIMode = value.BitMask;
            nHancerMainInst.SendActiveSettingChangedEvent();

        }

        /// <summary>
        /// Parses typed SLI mode text by the same hex-then-label rules as the bit combos. The
        /// result is compared with SLIMode and stored there.
        /// </summary>
        private void ComboSLIMode_Leave(object sender, EventArgs e)
        {
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            ComboBox combo = sender as ComboBox;
            if (combo == null)
                return;

            SLICompatMode sliCompatMode = nHancerMainInst.CurrentSettings[SettingType.SLI] as SLICompatMode;
            if (sliCompatMode == null)
                return;

            string sText = combo.Text;
            if (sText.StartsWith("0x"))
                sText = sText.Substring(2);

            uint sliModeNumeric = 0;

            try
            {
                sliModeNumeric = UInt32.Parse(sText, System.Globalization.NumberStyles.HexNumber);
            }
            catch (Exception)
            {
                bool itemFound = false;
                foreach (CompatBitEntry value in this.ComboSLIMode.Items)
                {
                    if (value.Text == combo.Text)
                    {
                        itemFound = true;
                        sliModeNumeric = value.BitMask;
                        break;
                    }
                }
                if (!itemFound)
                {
                    System.Windows.Forms.MessageBox.Show(Texts.OnlyHexValueAllowed, "nHancer",
                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    this.UpdateComboSLIMode(sliCompatMode);
                    return;
                }
            }

            if (sliModeNumeric == sliCompatMode.SLIMode)
                return;

            // force recreating the predefined mode
            if (!checkPredefinedState(sliCompatMode))
            {
                bRebuildingUI = true;
                this.UpdateComboSLIMode(sliCompatMode);
                bRebuildingUI = false;
                return;
            }

            sliCompatMode.SLIMode = sliModeNumeric;
            nHancerMainInst.SendActiveSettingChangedEvent();
        }
        /// <summary>
        /// ItemCheck is raised before the list applies the new state, so setting e.NewValue back to
        /// e.CurrentValue cancels the click. The click is kept only when all of these hold:
        /// MultiSelect is off; the SLI setting is Overridden or predefined, or the global settings
        /// are active; the new state differs from the stored flag; and checkPredefinedState allows
        /// the change. Every other path after the first guards reaches the cancel at the end.
        /// </summary>
        private void LstSLICompat_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {
            // These early returns, and the one for a missing SLI setting below, skip the cancel.
            // Checks made while bRebuildingUI is set therefore go through.
            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            if (nHancerMainInst.CurrentSettings != null && !this.MultiSelect)
            {
                SLICompatMode sliCompatMode = nHancerMainInst.CurrentSettings[SettingType.SLI] as SLICompatMode;
                if (sliCompatMode == null)
                    return;

                if (sliCompatMode.Overridden || sliCompatMode.IsPredefined || nHancerMainInst.GlobalSettingsActive)
                {
                    // List item n maps to SLI flag n + 3, so item 0 edits flag 3 and item 2 edits
                    // flag 5.
                    if (sliCompatMode.GetSLIFlag(e.Index + 3) != (e.NewValue == System.Windows.Forms.CheckState.Checked))
                    {
                        // force recreating the predefined mode
                        if (checkPredefinedState(sliCompatMode))
                        {
                            sliCompatMode.SetSLIFlag(e.Index + 3, e.NewValue == System.Windows.Forms.CheckState.Checked);
                            // An accepted flag change also clears IsPredefined before the change
                            // event is sent.
                            sliCompatMode.IsPredefined = false;
                            nHancerMainInst.SendActiveSettingChangedEvent();
                            return;
                        }
                    }
                }
            }
            // Cancels the click so the list keeps showing its previous state.
            e.NewValue = e.CurrentValue;
        }

        /// <summary>
        /// Same rules as LstSLICompat_ItemCheck, but for the OpenGL SLI flags, where list item n
        /// maps directly to flag n with no offset.
        /// </summary>
        private void LstSLIOGLOpt_ItemCheck(object sender, System.Windows.Forms.ItemCheckEventArgs e)
        {

            if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
                return;

            if (nHancerMainInst.CurrentSettings != null && !this.MultiSelect)
            {
                SLICompatMode sliCompatMode = nHancerMainInst.CurrentSettings[SettingType.SLI] as SLICompatMode;
                if (sliCompatMode == null)
                    return;

                if (sliCompatMode.Overridden || sliCompatMode.IsPredefined || nHancerMainInst.GlobalSettingsActive)
                {
                    if (sliCompatMode.GetOGLSLIFlag(e.Index) != (e.NewValue == System.Windows.Forms.CheckState.Checked))
                    {
                        // force recreating the predefined mode
                        if (checkPredefinedState(sliCompatMode))
                        {
                            sliCompatMode.SetOGLSLIFlag(e.Index, e.NewValue == System.Windows.Forms.CheckState.Checked);
                            // As with the other SLI list, an accepted change also clears
                            // IsPredefined.
                            sliCompatMode.IsPredefined = false;
                            nHancerMainInst.SendActiveSettingChangedEvent();
                            return;
                        }
                    }
                }
            }
            // Cancels the click when any condition above fails.
            e.NewValue = e.CurrentValue;
        }

    }
    #endregion
}
