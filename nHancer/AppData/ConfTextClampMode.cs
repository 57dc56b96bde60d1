/*
 * Holds one driver setting as a small number in D3DHexValue, stored under a fixed registry value
 * name and XML property name, and turns it into a three-way radio-button choice and a localized
 * summary text. The constructor starts the value at zero, which matches the string from
 * GetDefaultDefaultValue.
 */
using System;
using Microsoft.Win32;
using nHancer.Options;

namespace nHancer.AppData
{
	// Setting based on predefined values
	public class ConfTextClampMode : Setting
	{
		public override object Clone()
		{
			return new ConfTextClampMode(this);
		}

		public ConfTextClampMode(ConfTextClampMode src)
			: base(src)
		{
		}


		public ConfTextClampMode(Settings settings)
			: base(SettingType.ConfTextureClamp, settings)
		{
			D3DHexValue = 0x00000000;
		}

		protected override string D3DRegKey
		{
			get { return "Ogl_TexClampBehavior"; }
		}
		protected override string XMLPropertyName {
			get { return "conformant_texture_clamp"; }
		}

		/// <summary>
		/// Maps the stored values 2, 1 and 0 to buttons 0, 1 and 2. Any other stored value gives
		/// -1, and setting an index outside 0 to 2 leaves the value unchanged.
		/// </summary>
		public override int RadioButtonIndex
		{
			get {
				switch (D3DHexValue) {
					case 0x00000002: return 0;
					case 0x00000001: return 1;
					case 0x00000000: return 2;
				}
				return -1;
			}
			set {
				switch (value) {
					case 0: D3DHexValue = 0x00000002; break;
					case 1: D3DHexValue = 0x00000001; break;
					case 2: D3DHexValue = 0x00000000; break;
				}
			}
		}

		public override string GetSummary(bool bAlways, Settings curSettings)
		{
			// Outside an override, a summary appears only when bAlways is set and the value is
			// non-zero, so a zero value gives an empty string.
			if (Overridden || (bAlways && D3DHexValue != 0x00000000)) {
				if (D3DHexValue == 0x00000000)
					return Texts.SetDescrConfTxtClOn;
				else
					return Texts.SetDescrConfTxtClOff;
			}
			return "";
		}

		public override string GetRTFSummary(Settings curSettings)
		{
			if (Overridden) {
				if (D3DHexValue == 0x00000000)
					return "\\b " + Texts.SetDescrConfTxtClOn + "\\b0  ";
				else
					return "\\b " + Texts.SetDescrConfTxtClOff + "\\b0  ";
			}
			return "";
		}

		public override String GetDefaultDefaultValue()
		{
			return "0x00000000";
		}
	}
}
