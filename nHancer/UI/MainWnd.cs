/*
 * Fills the settings form's tabs and the tray icon menu from the selected settings group, and
 * turns user clicks on override checkboxes and radio buttons back into setting changes.
 * updateSettingControls handles each setting type the same way: it takes the entry from the
 * current group when that entry is overridden and from the base group when it is not. It then
 * marks the entry's override checkbox through setBaseSettingState and enables its controls through
 * the enableSettingButtons overloads, which read that checkbox, so the state call has to come
 * first. The bRebuildingUI field is shared by all handlers: they return early while it is set, and
 * code that resets a control itself sets it around the write. Accepted user changes pass
 * checkPredefinedState, update the setting and raise SendActiveSettingChangedEvent. CreateAAMenu
 * rebuilds the anti-aliasing tray submenu on every refresh.
 */
namespace nHancer.UI {

public partial class MainWnd : System.Windows.Forms.Form
{
  // updates all UI controls of tabs and tray icon context menu with values from selected settings group
  private void updateSettingControls()
  {
    // Holds the entry for types that are shown only through members of the base Setting class;
    // types with their own class get typed locals below.
    AppData.Setting setting;
    AppData.Settings currentSettings = nHancerMainInst.CurrentSettings;
    AppData.Settings baseSettings    = nHancerMainInst.BaseSettings;

    // set values for single settings group (global)
    bool GlobalSettingsState = GlobalSettingsActive;
    // With the global view active, both groups are the same object, so every overridden-or-base
    // choice below reads the base group.
    if (GlobalSettingsState)
      currentSettings = baseSettings;

    // SLI: SLI Rendering Mode
    AppData.SettingType type = AppData.SettingType.SLIGraph;
    // Repeated for every type below: an entry that is not overridden shows the base group's value.
    // The 'as' cast gives null if the entry is of another class, and the next member access would
    // then throw.
    bool Overridden = currentSettings[type].Overridden;
    AppData.SLIGraphMode sliSetting = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.SLIGraphMode;
    // Must run before enableSettingButtons, because that method reads the Checked state of the
    // override checkbox set here.
    setBaseSettingState(sliSetting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsSLIGraph, sliSetting.RadioButtonIndex);
    // The tray item reflects only the base group and is checked when its TrayMenuIndex is 1,
    // whatever profile is selected.
    menuTraySLIGraph.Checked = baseSettings[type].TrayMenuIndex == 1;
     
    // detect SLI mode in hardware: if inactive, disable corresponding UI controls
    menuTraySLIGraph.Enabled = nHancerMainInst.SLIEnabled;
    // Without active SLI in the global view, both radio arrays are switched off directly;
    // otherwise they follow the override state of the setting.
    if (!nHancerMainInst.SLIEnabled && GlobalSettingsState != false)
      enableSettingButtons(rdButtonsSLIGraph, null, false);
    else
      enableSettingButtons(sliSetting, rdButtonsSLIGraph);

    // SLI capable, on, off ...
    if (nHancerMainInst.SLICapable)
    {
      // Both labels show capability, then the second label states in green or red whether SLI is
      // on.
      PicSLILogo.Visible = true;
      labSLIDetect1.Text = Texts.DualSLIDetected;
      if (nHancerMainInst.SLIEnabled)
      {
        labSLIDetect2.Text       = Texts.SLIEnabled;
        labSLIDetect2.ForeColor  = System.Drawing.Color.Green;
      }
      else
      {
	labSLIDetect2.Text       = Texts.SLIDisabled;
        labSLIDetect2.ForeColor  = System.Drawing.Color.Red;
      }
    }
    else
    {
      // Without SLI capability the detection labels and the logo are hidden.
      labSLIDetect1.Visible    = false;
      labSLIDetect2.Visible    = false;
      PicSLILogo.Visible       = false;
    }

    // SLI compatibility bits
    type      = AppData.SettingType.SLI;
    Overridden = currentSettings[type].Overridden;
    bool b    = true;
    AppData.SLICompatMode sliSetting2 = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.SLICompatMode;
    setBaseSettingState(sliSetting2, Overridden, GlobalSettingsState);
    UpdateComboSLIMode(sliSetting2);
    setActiveSLITrayMenu();
    // The list starts at flag bit 3, so item k-3 shows flag k: item 0 shows bit 3 and item 28
    // shows bit 31, which needs 29 list items.
    for (int k = 3; k < 32; k++)
      LstSLICompat.Items[k - 3].Checked = sliSetting2.GetSLIFlag(k);
    // Format "x" gives lowercase hex with no prefix, for example 42 is shown as "2a".
    EditSLIGeneralHex.Text = sliSetting2.D3DHexValue.ToString("x");

    // SLI OpenGL rendering options
    for (int k = 0; k < 32; k++)
      LstSLIOGLOpt.Items[k].Checked = sliSetting2.GetOGLSLIFlag(k);
    EditSLIOGLHex.Text = sliSetting2.OGLOpts.ToString("x");

    // SLI compatibility, OpenGL bits - enable/disable controls
    b = enableSettingButtons(sliSetting2);
    ComboSLIMode.Enabled       = b;
    btnAFR2.Enabled            = b;
    EditSLIGeneralHex.ReadOnly = !b;
    EditSLIOGLHex.ReadOnly     = !b;

    // SLI DirectX 10 compatibility bits
    type      = AppData.SettingType.SLIDX10;
    Overridden = currentSettings[type].Overridden;
    AppData.SLIDX10CompatMode sliSetting3 = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.SLIDX10CompatMode;
    setBaseSettingState(sliSetting3, Overridden, GlobalSettingsState);
    UpdateComboSLIDX10Mode(sliSetting3);
    // Offset 4 here: item 0 shows bit 4 and item 27 shows bit 31, so the list needs 28 items.
    for (int k = 4; k < 32; k++)
      LstSLIDX10Compat.Items[k - 4].Checked = sliSetting3.GetSLIFlag(k);
    EditSLIDX10GeneralHex.Text = sliSetting3.D3DHexValue.ToString("x");
    // Unlike the DX9 bits above, the DX10 hex field and combo also stay locked whenever the global
    // view is shown.
    b = enableSettingButtons(sliSetting3) && !GlobalSettingsState;
    EditSLIDX10GeneralHex.ReadOnly = !b;
    ComboSLIDX10Mode.Enabled       = b;

    // state flags for AA Transparency and AA enhancement controls
    bool enableAATrans = true, enableAAEnhance = false;

    // Anti-Aliasing radio buttons
    type    = AppData.SettingType.AntiAliasing;
    Overridden = currentSettings[type].Overridden;
    AppData.AAMode aaSetting = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.AAMode;
    setBaseSettingState(aaSetting, Overridden, GlobalSettingsState);

    // A non-null selected mode sets the active AA type and clears the cached mode list, which
    // forces the reload below.
    AppData.AntiAliasing aaMode = aaSetting.SelAAMode;
    if (aaMode != null)
    {
      activeAAType = aaMode.Type;
      activeAACategoryModes = null;
    }
    // activeAACategoryModes is a field that survives between refreshes; when no mode is selected,
    // the last type and its list are kept, and the category radio buttons are rebuilt only when
    // the list was cleared.
    if (activeAACategoryModes == null)
    {
      activeAACategoryModes = AppData.AntiAliasing.getModesForType(activeAAType);
      ShowAAModeRdBtns();
    }
    
    // Rebuilt before setActiveAATrayMenu so the check marks land on the items of the new menu.
    CreateAAMenu();

    setActiveRadioButton(rdButtonsAA, aaSetting.RadioButtonIndex);
    // The sub index selects a mode within the active category's radio buttons.
    setActiveRadioButton(rdButtonsAAModes, aaSetting.SubRadioButtonIndex); // AA Category modes  
    setActiveAATrayMenu();

    // It's a NVIDIA Anti-Aliasing mode
    if (aaMode != null)
    {
      TxtAADescr.Text = aaMode.Description;
    }

    // Transparency Supersampling
    if (activeAAType == 1)
    {
      ChkBtnAAGamma.Checked = false;
      ComboTranspAA.SelectedIndex = 0;
      enableAATrans = true;
    }
    else
    {
      ChkBtnAAGamma.Checked = aaSetting.AAGammaMode;
      ComboTranspAA.SelectedIndex = aaSetting.AATransMode;
      enableAATrans = false;
    }
    // AA Command Enhancement Bits
    ChkBtnAAEnhance.Checked = ((aaSetting.AAEnhanceMode && activeAAType != 0) || aaSetting.EnhanceOnly);  

    // Disable command enhancement bits for Custom AA mode
    enableAAEnhance = (activeAAType == 0 && !aaSetting.EnhanceOnly == true);

    // Enable AA-Controls and AA-Category Controls (if custom AA is selected)
    // But after the custom mode check to get the visual status of the enhandcement bits
    b = enableSettingButtons(aaSetting, rdButtonsAA, rdButtonsAAModes);
    // The override state b and the per-type flags must both allow the control.
    ChkBtnAAGamma.Enabled     = b && !enableAATrans;
    ComboTranspAA.Enabled       = b && !enableAATrans;
    ChkBtnAAEnhance.Enabled   = b && !enableAAEnhance;

    // Anti-Alasing compatibility Bits (DirectX) 
    type    = AppData.SettingType.AAFeatureBits;
    Overridden = currentSettings[type].Overridden;
    AppData.AAFeatureBits aaSetting2 = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.AAFeatureBits;
    setBaseSettingState(aaSetting2, Overridden, GlobalSettingsState);
    UpdateComboAAFeatureBits(aaSetting2);
    b = enableSettingButtons(aaSetting2);
    ComboAAFeatureBits.Enabled = b;
    
    // Anti-Alasing compatibility Bits (DirectX10) 
    type    = AppData.SettingType.AAFeatureBitsDX10;
    Overridden = currentSettings[type].Overridden;
    AppData.AAFeatureBitsDX10 aaSetting2DX10 = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.AAFeatureBitsDX10;
    setBaseSettingState(aaSetting2DX10, Overridden, GlobalSettingsState);
    UpdateComboAAFeatureBitsDX10(aaSetting2DX10);
    b = enableSettingButtons(aaSetting2DX10);
    ComboAAFeatureBitsDX10.Enabled = b;

    // Anisotropic Filtering Mode
    type    = AppData.SettingType.AnisoFiltering;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveAFTrayMenu();  
    setActiveRadioButton(rdButtonsAF, setting.RadioButtonIndex);
    enableSettingButtons(setting, rdButtonsAF);

    // Vertical Sync Mode
    type    = AppData.SettingType.VSync;
    Overridden = currentSettings[type].Overridden;
    AppData.VSyncMode vsyncSetting = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.VSyncMode;
    setBaseSettingState(vsyncSetting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsVSync, vsyncSetting.RadioButtonIndex);
    setActiveVSyncTrayMenu();
    ChkBtnVSyncTripleBuffer.Checked = vsyncSetting.TripleChecked;
    b = enableSettingButtons(vsyncSetting, rdButtonsVSync);
    ChkBtnVSyncTripleBuffer.Enabled = b;
    
    // DX9: Max Single LOD value
    type    = AppData.SettingType.D3D9ControlBits;
    Overridden = currentSettings[type].Overridden;
    AppData.D3D9ControlBits d3d9cbSetting = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.D3D9ControlBits;
    setBaseSettingState(d3d9cbSetting, Overridden, GlobalSettingsState);
    UpdateComboD3D9ControlBits(d3d9cbSetting);
    b = enableSettingButtons(d3d9cbSetting);
    ComboD3D9ControlBits.Enabled = b;
    
    // Color-adjustment Scheme
    string[] colorSchemes = nHancerMainInst.RegStorage.ColorSchemes;
    ComboColScheme.Items.Clear();
    foreach (string scheme in colorSchemes)
      ComboColScheme.Items.Add(scheme);

    type       = AppData.SettingType.ColorScheme;
    Overridden = currentSettings[type].Overridden;
    AppData.ColorSchemeMode colorSetting = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.ColorSchemeMode;
    setBaseSettingState(colorSetting, Overridden, GlobalSettingsState);
    b = enableSettingButtons(colorSetting);
    ComboColScheme.Enabled = b && !GlobalSettingsState;
    // A locked or global view shows no selection; FindStringExact also returns -1 when the stored
    // name is not in the list, which leaves the combo empty.
    if (!b || GlobalSettingsState)
      ComboColScheme.SelectedIndex = -1;
    else
      ComboColScheme.SelectedIndex = ComboColScheme.FindStringExact(colorSetting.ColorScheme);

    // System Performance Mode
    type    = AppData.SettingType.SysPerformance;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsPerf, setting.RadioButtonIndex);
    setActivePerfTrayMenu();  
    enableSettingButtons(setting, rdButtonsPerf);

    // Optimized Trilinear Texture Filtering Mode
    type    = AppData.SettingType.TrilinearOpt;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsTriOpt, setting.RadioButtonIndex);
    menuTrayOptTrilinear.Checked = baseSettings[type].TrayMenuIndex == 1;
    enableSettingButtons(setting, rdButtonsTriOpt);

    // Optimized Anisotropic Filtering Mode ("reserved bit 2", no public driver exposure)
    if (nHancerMainInst.AdvancedMode)
    {
      // Shifts the groups below to make room; when advanced mode is off, this type's checkbox and
      // radio buttons are not refreshed at all.
      ShowAnisoFilterOpt(true);
      type    = AppData.SettingType.AnisoFilterOpt;
      Overridden = currentSettings[type].Overridden;
      setting = (Overridden ? currentSettings[type] : baseSettings[type]);
      setBaseSettingState(setting, Overridden, GlobalSettingsState);
      setActiveRadioButton(rdButtonsAnisoFilter, setting.RadioButtonIndex);
      menuTrayOptAnisoFilter.Checked = baseSettings[type].TrayMenuIndex == 1;
      enableSettingButtons(setting, rdButtonsAnisoFilter);
    }
    else
      ShowAnisoFilterOpt(false);

    // Anisotropic Sample Optimization Mode
    type    = AppData.SettingType.AnisoSampleOpt;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsAnisoSample, setting.RadioButtonIndex);
    menuTrayOptAnisoSample.Checked = baseSettings[type].TrayMenuIndex == 1;
    enableSettingButtons(setting, rdButtonsAnisoSample);

    // Negative LOD Bias Mode
    type    = AppData.SettingType.NegLODBIAS;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsNegLODBIAS, setting.RadioButtonIndex);
    menuTrayOptLODClamp.Checked = baseSettings[type].TrayMenuIndex == 1;
    enableSettingButtons(setting, rdButtonsNegLODBIAS);

    // DXT-3 Support Mode
    type    = AppData.SettingType.ForceDXT3;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsForceDXT3, setting.RadioButtonIndex);
    menuTrayOptForceDXT3.Checked = baseSettings[type].TrayMenuIndex == 1;
    enableSettingButtons(setting, rdButtonsForceDXT3);

    // Max Prerendered Frames
    type    = AppData.SettingType.PrerenderLimit;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    uint prerenderVal = setting.D3DHexValue;
    // The numeric control takes at most 8 here; a stored 12 is shown as 8. A uint cannot go below
    // zero, so no lower clamp is needed.
    if (prerenderVal > 8)
      prerenderVal = 8;
    NumPrerender.Value = prerenderVal;
    b = enableSettingButtons(setting);
    NumPrerender.ReadOnly = !b;

    // Forced MipMap Detail Level
    type    = AppData.SettingType.ForceMipMap;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsMipMap, setting.RadioButtonIndex);
    enableSettingButtons(setting, rdButtonsMipMap);

    // Restrict Conformant Texture Extension
    type    = AppData.SettingType.ConfTextureClamp;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsConfClamp, setting.RadioButtonIndex);
    enableSettingButtons(setting, rdButtonsConfClamp);

    // OpenGL compatibility bits
    type    = AppData.SettingType.OGLSupportBits;
    Overridden = currentSettings[type].Overridden;
    AppData.OGLCompatBits oglcSetting = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.OGLCompatBits;
    setBaseSettingState(oglcSetting, Overridden, GlobalSettingsState);
    UpdateComboOGLCompatBits(oglcSetting);
    b = enableSettingButtons(oglcSetting);
    ComboCompatBits.Enabled = b;

     // OpenGL compatibility bits 2
    type    = AppData.SettingType.OGLSupportBits2;
    Overridden = currentSettings[type].Overridden;
    AppData.OGLCompatBits2 oglc2Setting = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.OGLCompatBits2;
    setBaseSettingState(oglc2Setting, Overridden, GlobalSettingsState);
    UpdateComboOGLCompatBits2(oglc2Setting);
    b = enableSettingButtons(oglc2Setting);
    ComboCompatBits2.Enabled = b;
  
    // driver extension count limit
    type    = AppData.SettingType.DriverExtLimit;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    TxtDrvLimit.Text = setting.D3DHexValue.ToString("x");
    b = enableSettingButtons(setting);
    TxtDrvLimit.ReadOnly = !b;

    // force OpenGL version
    type    = AppData.SettingType.OGLVersion;
    Overridden = currentSettings[type].Overridden;
    AppData.OGLVersionMode oglvSetting = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.OGLVersionMode;
    setBaseSettingState(oglvSetting, Overridden, GlobalSettingsState);
    // An entry that is not written shows the combo's first item instead of a version string.
    if (oglvSetting.IsToBeWrittenToRegistry)
      ComboOGLVersion.Text = oglvSetting.VersionString;
    else
      ComboOGLVersion.SelectedIndex = 0;
    // Clears the text highlight that setting Text or SelectedIndex can leave in the editable
    // combo.
    ComboOGLVersion.SelectionLength = 0;

    b = enableSettingButtons(oglvSetting);
    ComboOGLVersion.Enabled = b;
    
    // DynamicTiling, Number of tile divisions
    type    = AppData.SettingType.DynTiling;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    TxtDynTiling.Text = setting.D3DHexValue.ToString("x");
    b = enableSettingButtons(setting);
    TxtDynTiling.ReadOnly = !b;

    // SLI stereo blit control
    type    = AppData.SettingType.SLIStereo;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    TxtSLIStereo.Text = setting.D3DHexValue.ToString("x");
    b = enableSettingButtons(setting);
    TxtSLIStereo.ReadOnly = !b;

    // LOD BIAS ADJUSTMENT MODE
    type    = AppData.SettingType.LODBIAS;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveLODBIASTrayMenu();  

    // LODBIAS: Negative or Positive (OpenGL only): values in steps of 0,125
    double val = (int)setting.D3DHexValue/8.0;
    // The control range is -3 to 3, which is raw values -24 to 24; anything beyond is shown at the
    // limit.
    if (val >= 3.0)
      val = 3.0;
    if (val <= -3.0)
      val = -3.0;
    NumLODBIAS.Value = (decimal)val;
    b = enableSettingButtons(setting);
    NumLODBIAS.Enabled = b;
      
    // Multiple CPU Core support for SLI configurations
    type    = AppData.SettingType.MultiCPU;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsMultiCPU, setting.RadioButtonIndex);
    enableSettingButtons(setting, rdButtonsMultiCPU);

    // OpenGL threading control
    type    = AppData.SettingType.OGLThreading;
    Overridden = currentSettings[type].Overridden;
    AppData.OGLThreadingMode oglThreadSetting = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.OGLThreadingMode;
    setBaseSettingState(oglThreadSetting, Overridden, GlobalSettingsState);
    b = enableSettingButtons(oglThreadSetting);
    // The three OpenGL checkboxes share one enable state and each shows its own flag of the same
    // entry.
    ChkBtnOGLCtrlErrorRepOn.Enabled = b;
    ChkBtnOGLCtrlErrorRepOn.Checked = oglThreadSetting.ErrorOn;
    ChkBtnOGLCtrlThreadingOff.Enabled = b;
    ChkBtnOGLCtrlThreadingOff.Checked = oglThreadSetting.MultiThreadOff;
    ChkBtnOGLCtrlThreadingOn.Enabled = b;
    ChkBtnOGLCtrlThreadingOn.Checked = oglThreadSetting.MultiThreadOn;

    // High Dynamic Range (HDR) Mode - bit 9
    type    = AppData.SettingType.HDR;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsHDR, setting.RadioButtonIndex);
    enableSettingButtons(setting, rdButtonsHDR);

    // OpenGL multi-display, multi-GPU mode
    type    = AppData.SettingType.OGLMultiDispMode;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsOGLMultiDispMode, setting.RadioButtonIndex);
    enableSettingButtons(setting, rdButtonsOGLMultiDispMode);

    // Hybrid SLI mode bits
    type    = AppData.SettingType.HybridSLI;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    TxtHybridMode.Text = setting.D3DHexValue.ToString("x");
    b = enableSettingButtons(setting);
    TxtHybridMode.ReadOnly = !b;

    // Hybrid SLI mode bits for DX10
    type    = AppData.SettingType.HybridSLIDX10;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    TxtHybridModeDX10.Text = setting.D3DHexValue.ToString("x");
    b = enableSettingButtons(setting);
    TxtHybridModeDX10.ReadOnly = !b;

    // Hybrid SLI mode bits for OpenGL
    type    = AppData.SettingType.HybridSLIOGL;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    TxtHybridModeOGL.Text = setting.D3DHexValue.ToString("x");
    b = enableSettingButtons(setting);
    TxtHybridModeOGL.ReadOnly = !b;

    // Ambient Occlusion Mode & Flags
    type    = AppData.SettingType.AmbientOcclusionMode;
    Overridden = currentSettings[type].Overridden;
    AppData.AmbientOcclusionMode aoSetting = (Overridden ? currentSettings[type] : baseSettings[type]) as AppData.AmbientOcclusionMode;
    setBaseSettingState(aoSetting, Overridden, GlobalSettingsState);
    UpdateComboAOFlags(aoSetting);
    // Shown as on whenever the stored value is non-zero.
    ChkBtnAOEnabled.Checked = (aoSetting.D3DHexValue != 0);
    b = enableSettingButtons(aoSetting);
    ComboAOFlags.Enabled = b;
    // The on/off box can be changed only when flags are set or the global view is shown, in
    // addition to the override state.
    ChkBtnAOEnabled.Enabled = (b && (aoSetting.AoFlags != 0 || GlobalSettingsState));
    
    // single-backbuffer depth buffer is required
    type    = AppData.SettingType.OGLSingleBackDepthBuffer;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsOGLSnglBckDpthBuf, setting.RadioButtonIndex);
    enableSettingButtons(setting, rdButtonsOGLSnglBckDpthBuf);

    // OpenGL multi-display configuration buffer
    type    = AppData.SettingType.OGLMultiMonitorBuffer;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsOGLMultMonBuf, setting.RadioButtonIndex);
    enableSettingButtons(setting, rdButtonsOGLMultMonBuf);

    // PowerMode control
    type    = AppData.SettingType.PowerMode;
    Overridden = currentSettings[type].Overridden;
    setting = (Overridden ? currentSettings[type] : baseSettings[type]);
    setBaseSettingState(setting, Overridden, GlobalSettingsState);
    setActiveRadioButton(rdButtonsPowerMode, setting.RadioButtonIndex);
    enableSettingButtons(setting, rdButtonsPowerMode);
  }

  private void TabCtrlSettings_TabIndexChanged(object sender, System.EventArgs e)
  {
    // Skipped during a rebuild so a tab change raised by setup code does not refresh half-built
    // controls.
    if (!bRebuildingUI)
      updateSettingControls();
  }

  /// <summary>
  /// Collapses or restores the gap left by the anisotropic filter group. Example: filter group at Y
  /// 100, sample group at Y 160. Hiding stores 60 in lastDelta and moves the sample group and the
  /// five groups below it up by 60. Showing sees both groups at Y 100 and moves them all down by
  /// 60. A second call with the same argument finds the positions already adjusted and moves
  /// nothing.
  /// </summary>
  private void ShowAnisoFilterOpt(bool show)
  {
    // show/hide checkboxes, adjust group positions
    GrpAnisoFilterOpt.Visible = show;
    menuTrayOptAnisoFilter.Visible = show;
    int delta = 0;
    if (show == true)
    {
      if (GrpAnisoSampleOpt.Location.Y == GrpAnisoFilterOpt.Location.Y)
      {
        // lastDelta is a field that keeps the gap removed by the last hide, because it cannot be
        // measured once the groups overlap.
        delta = -lastDelta;
      }
    }
    if (show == false)
    {
      if (GrpAnisoSampleOpt.Location.Y > GrpAnisoFilterOpt.Location.Y)
      {
        lastDelta = delta = GrpAnisoSampleOpt.Location.Y - GrpAnisoFilterOpt.Location.Y;
      }
    }
    if (delta != 0)
    {
      GrpAnisoSampleOpt.Location = new System.Drawing.Point(GrpAnisoSampleOpt.Location.X, GrpAnisoSampleOpt.Location.Y - delta);
      GrpNegLODBIAS.Location     = new System.Drawing.Point(GrpNegLODBIAS.Location.X, GrpNegLODBIAS.Location.Y - delta);
      GrpLODBIAS.Location        = new System.Drawing.Point(GrpLODBIAS.Location.X, GrpLODBIAS.Location.Y - delta);
      GrpDXT3.Location           = new System.Drawing.Point(GrpDXT3.Location.X, GrpDXT3.Location.Y - delta);
      GrpPrerender.Location      = new System.Drawing.Point(GrpPrerender.Location.X, GrpPrerender.Location.Y - delta);
      GrpPowerMode.Location      = new System.Drawing.Point(GrpPowerMode.Location.X, GrpPowerMode.Location.Y - delta);
    }
  }

  /// <summary>
  /// Unchecking one radio button raises this event as well; only the button that became checked
  /// acts, and each action requests a full refresh by passing true.
  /// </summary>
  private void RdBtnSettProfile_CheckedChanged(object sender, System.EventArgs e)
  {
    // Ignored while controls are being set from code.
    if (bRebuildingUI) return;

    if (sender == RdBtnSettGlobal && RdBtnSettGlobal.Checked)
    {
      GlobalSettingsActive = true;
      nHancerMainInst.SendActiveSettingChangedEvent(true);
      return;
    }
    if (sender == RdBtnSettProfile && RdBtnSettProfile.Checked)
    {
      GlobalSettingsActive = false;
      nHancerMainInst.SendActiveSettingChangedEvent(true);
      return;
    }
  }

  // setActiveRadioButton
  private void setActiveRadioButton(System.Windows.Forms.RadioButton[] btnArray, int index)
  {
    // An index of -1, or one past the end, leaves every button unchecked.
    for (int k = 0; k < btnArray.Length; k++)
      btnArray[k].Checked = (k == index);
  }

  // setBaseSettingState
  private void setBaseSettingState(AppData.Setting setting, bool Overridden, bool bGlobal)
  {
    // The numeric value of the setting type indexes the override checkbox array, so the array
    // order must follow the enum.
    int type = (int)setting.Type;

    // Checked when the entry is overridden, predefined, or shown in the global view and not
    // limited to profiles.
    overrideCheckBoxes[type].Checked  = Overridden || setting.IsPredefined || (bGlobal && !setting.IsProfileOnly);
    // Users can toggle overrides only for a single profile, not in the global view or with several
    // entries selected.
    overrideCheckBoxes[type].Enabled  = !bGlobal && !MultiSelect;
    overrideCheckBoxes[type].Visible  = true;
  }
  
  // enableSettingButtons helper
  private void enableRadioButtons(System.Windows.Forms.RadioButton[] btnArray, bool enable)
  {
    for (int k = 0; k < btnArray.Length; k++)
      btnArray[k].Enabled = enable;
  }
  // enableSettingButtons helper
  private void enableSettingButtons(System.Windows.Forms.RadioButton[] btnArray, System.Windows.Forms.RadioButton[] btnArray2, bool enabled)
  {    
    // Either array may be null, which lets one helper serve settings with zero, one or two radio
    // arrays.
    if (btnArray != null)
      enableRadioButtons(btnArray, enabled);
    if (btnArray2 != null)
      enableRadioButtons(btnArray2, enabled);
  }
  // enableSettingButtons helper
  private bool enableSettingButtons(AppData.Setting setting, System.Windows.Forms.RadioButton[] btnArray, System.Windows.Forms.RadioButton[] btnArray2)
  {    
    System.Windows.Forms.CheckBox overrideChkBox = overrideCheckBoxes[(int)setting.Type];
    bool Predefined = setting.IsPredefined;
    // Controls are editable only when the override checkbox is checked or the setting is
    // predefined, and never with several entries selected.
    bool enabled    = (overrideChkBox.Checked || Predefined) && !MultiSelect;

    enableSettingButtons(btnArray, btnArray2, enabled); 

    return enabled;
  }
  // enableSettingButtons helper
  private bool enableSettingButtons(AppData.Setting setting, System.Windows.Forms.RadioButton[] btnArray)
  {
    return enableSettingButtons(setting, btnArray, null);
  }
  // enableSettingButtons helper
  private bool enableSettingButtons(AppData.Setting setting)
  {
    return enableSettingButtons(setting, null, null);
  }
  
  // ChkBtnOvrd_CheckedChanged: respond to button clicks
  private void ChkBtnOvrd_CheckedChanged(object sender, System.EventArgs e)
  {
    // Nothing to update while the UI is rebuilt or before a settings group exists.
    if (bRebuildingUI || nHancerMainInst.CurrentSettings == null)
      return;
      
    System.Windows.Forms.CheckBox chkBtn = sender as System.Windows.Forms.CheckBox;
    if (chkBtn == null)
      return;
      
    // Finds the setting type by locating the sender in the checkbox array; the loop ends at
    // SettingCount when there is no match.
    int typeVal = 0;
    for (; typeVal < AppData.Settings.SettingCount; typeVal++)
    {
      if (object.ReferenceEquals(chkBtn, overrideCheckBoxes[typeVal]))
        break;
    }
    if (typeVal == AppData.Settings.SettingCount)
      return; // not found!
    
    AppData.SettingType type = (AppData.SettingType)typeVal;

    AppData.Setting setting = nHancerMainInst.CurrentSettings[type];

    // A refused change puts the checkbox back to the stored state; the guard keeps this handler
    // from acting on its own write.
    if (!checkPredefinedState(setting))
    {
      bRebuildingUI    = true;
      chkBtn.Checked    = setting.Overridden;
      bRebuildingUI    = false;
      return;
    }
    else if (chkBtn.Checked && !setting.OverrideWarning())
    {
      chkBtn.Checked = false;
      return;
    }

    // An accepted change is now the user's own, so the predefined mark is dropped before listeners
    // are told.
    setting.Overridden     = chkBtn.Checked;
    setting.IsPredefined    = false;
    nHancerMainInst.SendActiveSettingChangedEvent();
  }

  // return index of rdButtons
  private int getRdButtonIndex(System.Windows.Forms.RadioButton[] rdButtons, System.Windows.Forms.RadioButton btn)
  {
    // Compares references and returns -1 when the button is not in the array.
    for (int k = 0; k < rdButtons.Length; k++)
    {
      if (object.ReferenceEquals(rdButtons[k], btn))
        return k;
    }
    return -1;
  }
  
  // updateRadioButton
  private void updateRadioButton(object sender, System.Windows.Forms.RadioButton[] rdButtons, AppData.SettingType type)
  {
    // Senders that are not radio buttons or not in the given array change nothing.
    System.Windows.Forms.RadioButton btn = sender as System.Windows.Forms.RadioButton;
    if (btn == null)
      return;
    int index = getRdButtonIndex(rdButtons, btn);
    if (index >= 0)
    {
      AppData.Setting setting = nHancerMainInst.CurrentSettings[type];
      // An event for the button whose index already matches the stored one, such as the uncheck of
      // the previous button, changes nothing.
      if (setting.RadioButtonIndex != index)
      {
        // A refused change puts the stored selection back under the rebuild guard so the resulting
        // events are ignored.
        if (!checkPredefinedState(setting))
        {
          bRebuildingUI     = true;
          setActiveRadioButton(rdButtons, setting.RadioButtonIndex);
          bRebuildingUI     = false;
          return;
        }

        // The new index is stored and the predefined mark is dropped so the entry counts as the
        // user's choice.
        setting.RadioButtonIndex     = index;
        setting.IsPredefined = false;
        nHancerMainInst.SendActiveSettingChangedEvent();
      }
    }
  }
  
  // check if predefined setting was changed - if yes, let user decide
  // return value: true if it's ok - user decided to care - false if not
  private bool checkPredefinedState(AppData.Setting setting)
  {
    // Entries with no application definition have no predefined values to protect, so any change
    // is allowed.
    AppData.AppDefinition appDef = setting.Settings.AppDefinition;
    if (appDef == null)
      return true;
    // A locked entry is refused with a message unless overriding predefined values is allowed;
    // then the user is asked, and Yes clears both marks and sets Shadowed on the definition.
    if (setting.ModificationPrevented)
    {
      if (!AllowOverridePreDef)
      {
        System.Windows.Forms.MessageBox.Show(Texts.OptionPrevented, "nHancer", 
        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
        return false;
      }
      else
      {
        System.Windows.Forms.DialogResult rslt = 
        System.Windows.Forms.MessageBox.Show(Texts.ConfirmOptionPreventedReset, "nHancer", 
        System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Question);
        if (rslt == System.Windows.Forms.DialogResult.Yes)
        {
          setting.IsPredefined         = false;
          setting.ModificationPrevented = false;
          appDef.Shadowed               = true;
          return true;
        }
        else
          return false;
      }
    }
    // A predefined entry on a definition that is not Shadowed is refused unless overriding is
    // allowed. Example: predefined, not allowed, Shadowed true, passes to the else branch.
    if (setting.IsPredefined && !AllowOverridePreDef && appDef.Shadowed == false)
    {
      System.Windows.Forms.MessageBox.Show(Texts.OptionPredefined, "nHancer", 
      System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
      return false;
    }
    else
    {
      // The first accepted change to a predefined entry sets Shadowed on the definition; every
      // accepted path clears IsPredefined.
      if (setting.IsPredefined && appDef.Shadowed == false)
        appDef.Shadowed = true;
      setting.IsPredefined = false;
      return true;
    }
  }

  private void RTxtDescription_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
  {
    // Passes the clicked link text on to the shared opener.
    nHancerMain.OpenWebLink(e.LinkText);
  }

  private void tabCompatibility_Enter(object sender, System.EventArgs e)
  {
    // Entering the tab removes the text highlight from the version combo.
    ComboOGLVersion.SelectionLength = 0;
  }
  
  /// <summary>
  /// Create new menu list, merge original and new list, replace original
  /// </summary>
  private void CreateAAMenu()
  {
    // trayMenuAAModes is reallocated on each call with one column per sub index (0 to 5); a
    // single-mode column fills only row 0, and a category fills rows 0 onward. A type must not
    // list more modes than AASubIndexNum rows, or the row index overflows.
    System.Windows.Forms.MenuItem newMenu = new System.Windows.Forms.MenuItem();

    trayMenuAAModes = new System.Windows.Forms.MenuItem[AppData.AntiAliasing.AASubIndexNum, 6];

    for (int i = 0; i < 6; i++)
    {
      // Sub indices with no mode at position 0 are skipped and leave their column empty.
      AppData.AntiAliasing aaMode = AppData.AntiAliasing.getAABySubIndex(i, 0);
      if (aaMode == null) continue;

      AppData.AntiAliasing aaMode2 = AppData.AntiAliasing.getAABySubIndex(i, 1);
      // With only one mode at this sub index it becomes a direct radio item; otherwise a category
      // submenu is built from every mode of that type, not only the two looked up here.
      if (aaMode2 == null)
      {
        System.Windows.Forms.MenuItem menuItem = new System.Windows.Forms.MenuItem(aaMode.Label,
         new System.EventHandler(menuTrayAAMode_Click));
        menuItem.RadioCheck = true;
        trayMenuAAModes[0,i]  = menuItem;
        newMenu.MenuItems.Add(menuItem);
      }
      else
      {  
        System.Windows.Forms.MenuItem menuCategory = new System.Windows.Forms.MenuItem(aaMode.CategoryName);
        newMenu.MenuItems.Add(menuCategory);

        System.Collections.ArrayList alLicensedAAModes = AppData.AntiAliasing.getModesForType( aaMode.Type );

        int j = 0;
        foreach (AppData.AntiAliasing mode in alLicensedAAModes)
        {
          System.Windows.Forms.MenuItem menuItem = new System.Windows.Forms.MenuItem(mode.Label,
            new System.EventHandler(menuTrayAAMode_Click));
          menuItem.RadioCheck = true;
          trayMenuAAModes[j, i] = menuItem;
          j++;
          menuCategory.MenuItems.Add(menuItem);
        }
      }
    }

   
           // Save original position, merge menu and delete old one, insert new menu at position of menuTrayAA
        int idx = MenuTrayIcon.MenuItems.IndexOf( menuTrayAA );
        // After the first call the tray menu holds a clone instead of menuTrayAA, so IndexOf
        // returns -1 and the stored AAMenuIndex from earlier calls is used.
        if( idx >= 0 ) AAMenuIndex = idx;
        // menuTrayAA serves as a template: its fixed items are cloned each time, and
        // trayMenuAAFlags is pointed at the clones found at the same positions as
        // trayMenuAAFlagsOrig in the template.
        System.Windows.Forms.MenuItem temp = menuTrayAA.CloneMenu();               
        for( int i = 0; i < trayMenuAAFlags.Length; i++ )
        {
          idx = menuTrayAA.MenuItems.IndexOf( trayMenuAAFlagsOrig[i] );
          if( idx >= 0 && idx < temp.MenuItems.Count )
            trayMenuAAFlags[i] = temp.MenuItems[idx];
        }
        // The new submenu keeps the template's caption.
        newMenu.Text = menuTrayAA.Text;
        // AddRange takes an array, so the new items are copied out of the collection first.
        System.Windows.Forms.MenuItem[] aaItems = new System.Windows.Forms.MenuItem[newMenu.MenuItems.Count];
        newMenu.MenuItems.CopyTo(aaItems, 0);
        temp.MenuItems.AddRange(aaItems);
        // The old submenu is swapped for the new one at the same position, keeping the tray menu
        // order.
        MenuTrayIcon.MenuItems.RemoveAt(AAMenuIndex);
        MenuTrayIcon.MenuItems.Add( AAMenuIndex, temp );
  }
  
  
  private void RdBtnAACategory_CheckedChanged( object sender, System.EventArgs e )
  {
    // Ignored during a rebuild or before a settings group exists.
    if( bRebuildingUI || nHancerMainInst.CurrentSettings == null ) return;
    // The category radio buttons write the AntiAliasing entry's RadioButtonIndex through the
    // shared radio button path.
    updateRadioButton( sender, rdButtonsAA, AppData.SettingType.AntiAliasing  );
  }
}

} // namespace nHancer.UI
