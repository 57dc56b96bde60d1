using System;

namespace nHancer.AppData
{
	/// <summary>
	/// The 37 driver settings of a profile. The values 0-36 follow the order in which
	/// MainWnd.updateSettingControls() uses them, which is also the order of the
	/// override check boxes (overrideCheckBoxes[(int)type]); MainWnd loops over 0..36.
	/// </summary>
	public enum SettingType
	{
		/// <summary>
		/// The count must match Settings.SettingCount (37), and each value needs a case in
		/// Settings.createSetting, which throws for any other value.
		/// </summary>
		SLIGraph = 0,
		SLI = 1,
		SLIDX10 = 2,
		AntiAliasing = 3,
		AAFeatureBits = 4,
		AAFeatureBitsDX10 = 5,
		AnisoFiltering = 6,
		VSync = 7,
		D3D9ControlBits = 8,
		ColorScheme = 9,
		SysPerformance = 10,
		TrilinearOpt = 11,
		AnisoFilterOpt = 12,
		AnisoSampleOpt = 13,
		NegLODBIAS = 14,
		ForceDXT3 = 15,
		PrerenderLimit = 16,
		ForceMipMap = 17,
		ConfTextureClamp = 18,
		OGLSupportBits = 19,
		OGLSupportBits2 = 20,
		DriverExtLimit = 21,
		OGLVersion = 22,
		DynTiling = 23,
		SLIStereo = 24,
		LODBIAS = 25,
		MultiCPU = 26,
		OGLThreading = 27,
		HDR = 28,
		OGLMultiDispMode = 29,
		HybridSLI = 30,
		HybridSLIDX10 = 31,
		HybridSLIOGL = 32,
		AmbientOcclusionMode = 33,
		OGLSingleBackDepthBuffer = 34,
		OGLMultiMonitorBuffer = 35,
		PowerMode = 36
	}

	/// <summary>How serious the problems of a profile are (colour in the profile list).</summary>
	public enum WarnLevels
	{
		none = 0,
		minor = 1,
		major = 2
	}

	/// <summary>A plain off/on value as the driver stores it (0 = off).</summary>
	public enum OnOffType : uint
	{
		Off = 0,
		On = 1
	}

	/// <summary>nvapps.xml property aa_behavior_flags.</summary>
	[Flags]
	public enum AABehaviorMode : uint
	{
		None = 0x00000000,
		/// <summary>the control panel may only enhance the application's AA (prevent_cpl_aa)</summary>
		EnhanceOnly = 0x00000001
	}

	/// <summary>Transparency AA: bits inside the mask 0x03440000 of the AA value.</summary>
	public enum AATransModeType : uint
	{
		Off = 0x00000000,
		MS = 0x00040000,
		SS = 0x00400000,
		/// <summary>
		/// G80_MS equals MS | SS (0x00040000 | 0x00400000). The G80_SS values use the bits
		/// 0x03000000 instead.
		/// </summary>
		G80_MS = 0x00440000,
		G80_SS2 = 0x01000000,
		G80_SS4 = 0x02000000,
		G80_SS8 = 0x03000000
	}

	/// <summary>Gamma-correct AA: the bit 0x00020000 of the AA value.</summary>
	public enum AAGammaModeType : uint
	{
		Off = 0x00000000,
		On = 0x00020000,
		/// <summary>
		/// Same bit as On, so the two names compare equal.
		/// </summary>
		G80_On = 0x00020000
	}

	/// <summary>AA selector: bits inside the mask 0x30000000 (aa_selector).</summary>
	public enum AAEnhanceModeType : uint
	{
		None = 0x00000000,
		Override = 0x10000000,
		Enhance = 0x20000000
	}
}
