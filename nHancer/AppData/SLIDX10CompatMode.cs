/*
 * Keeps one profile-only setting as a bit field in D3DHexValue. Its low bits pick a mode, and the
 * other bits are flags addressed by position. The menu-index properties translate between that
 * mode and a menu position, while SLIMode and the flag methods read and write the bits directly.
 * The summary methods turn the mode into text tagged with the raw value. The constructor and
 * SetToDefault both start the value at 1, which the menus show as index 3.
 */
namespace nHancer.AppData
{
	public class SLIDX10CompatMode : Setting
	{
		public override object Clone()
		{
			return new SLIDX10CompatMode(this);
		}

		public SLIDX10CompatMode(SLIDX10CompatMode src) : base(src)
		{
		}

		public SLIDX10CompatMode(Settings settings) : base(SettingType.SLIDX10, settings)
		{
            D3DHexValue = 0x00000001;
		}
		
		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}

		                                  
		protected override string D3DRegKey
		{
			get { return null;  }    											
		}
		                   
		public override bool SupportsPathedExecutables
		{
			get { return true; }
		}
		
		public override bool IsProfileOnly
		{
			get { return true; }
		}                                                  

		protected override string XMLPropertyName
		{
			get { return "multichip_dx10_rendering_mode"; }
		}

		public override int RadioButtonIndex
		{
			get
			{
				// Only the low three bits are read, so any higher flag bits do not affect the
				// index; e.g. 0x12 gives mode 2 and index 2, and 3 or 5 to 7 give -1.
				switch (D3DHexValue & 0x7)
				{
					case 0: return 1;
					case 1: return 3;
					case 0x2: return 2;
					case 0x04: return 0;
					default: return -1;
				}
			}
			set
			{
				// Indices outside 0 to 3 fall back to mode 0, the same as index 1.
				uint v = 0;
				switch (value)
				{
					case 0: v = 4; break;
					case 1: v = 0; break;
					case 2: v = 2; break;
					case 3: v = 1; break;
					default: v = 0; break;
				}
				// Clears the low four bits before inserting the mode, keeping flag bits above
				// them; e.g. 0x13 with index 0 becomes 0x14.
				D3DHexValue = (D3DHexValue & ~0x0000000FU) | v;
			}
		}
		
		public override int TrayMenuIndex
		{
            get
            {
                switch (D3DHexValue & 0x7)
                {
                    case 0: return 1;
                    case 1: return 3;
                    case 0x2: return 2;
                    case 0x04: return 0;
                    default: return -1;
                }
            }
            set
            {
                // Zeroes the whole value first, so choosing from the tray drops every flag bit,
                // unlike RadioButtonIndex; e.g. 0x13 with index 2 becomes 0x2.
                D3DHexValue = 0;
                RadioButtonIndex = value;
            }
        }

		public bool GetSLIFlag(int index)
		{
			// Tests bit index of the value; e.g. index 4 on 0x12 returns true.
			return (((int)D3DHexValue & (1 << index)) != 0);
		}

		public void SetSLIFlag(int index, bool check)
		{
			uint value = D3DHexValue;

			if (check)
				value |= (uint)(1 << index);
			else
				value &= ~(uint)(1 << index);

			// Writes back only when the bit actually changed.
			if (value != D3DHexValue)
			{
				D3DHexValue = value;
			}
		}

		public uint SLIMode
		{
			get
			{
				return D3DHexValue & 0xF;
			}
			set
			{
				// The incoming value is cut to four bits, so 0x13 stores mode 3 and the upper bits
				// stay as they were.
				D3DHexValue = (D3DHexValue & ~0xFU) | (value & 0xF);
			}
		}
		
		public override string GetSummary(bool bAlways, Settings curSettings)
		{
			// Returns an empty string unless the setting is overridden or bAlways asks for it
			// anyway.
			if (this.Overridden || bAlways)	
			{
				string summary = Texts.SetDescrSLIDX10;
				// Masks with 0xF, so values 7 to 15 reach the default branch and show only the raw
				// value.
				switch (D3DHexValue & 0xF)
				{
					case 0: 
						summary += Texts.SetDescrSLIAuto; 
                        summary += "[" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					case 1: 
						summary += Texts.SetDescrSLIAFR;
                        summary += "[" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					case 2: 
						summary += Texts.SetDescrSLISFR; 
                        summary += "[" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					case 3: 
						summary += Texts.SetDescrSLIAFRSFR; 
                        summary += "[" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					// The single mode is the only case that leaves out the bracketed raw value.
					case 4: 
						summary += Texts.SetDescrSLISingle;
						break;
					case 5: 
						summary += Texts.SetDescrSLIAFR4Way; 
                        summary += "[" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					case 6: 
						summary += Texts.SetDescrSLIAFR3Way; 
                        summary += "[" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					default: 
						summary = summary + "[" + uintToXMLString(D3DHexValue) + "]";  
						break;
				}
				return summary;
			}
			else return "";
		}
		
		public override string GetRTFSummary(Settings curSettings)
		{
			if (this.Overridden)
			{
                // The \b and \b0 RTF control words make the label bold; unlike GetSummary, there
                // is no bAlways path here.
                string summary = "\\b " + Texts.SetDescrSLIDX10 + "\\b0  ";
				// Masks with 0x7 rather than 0xF, so 8 to 15 fold onto cases 0 to 7; e.g. 0x9 is
				// shown as AFR.
				switch (D3DHexValue & 0x7)
				{
					case 0: 
						summary += Texts.SetDescrSLIAuto; 
                        summary += " [" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					case 1: 
						summary += Texts.SetDescrSLIAFR; 
                        summary += " [" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					case 3: 
						summary += Texts.SetDescrSLIAFRSFR;  
                        summary += " [" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					case 2: 
						summary += Texts.SetDescrSLISFR; 
                        summary += " [" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					case 4: 
						summary += Texts.SetDescrSLISingle;
						break;
					case 5: 
						summary += Texts.SetDescrSLIAFR4Way; 
                        summary += " [" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					case 6: 
						summary += Texts.SetDescrSLIAFR3Way; 
                        summary += " [" + uintToXMLString(D3DHexValue) + "]"; 
						break;
					default: 
						summary = summary + "[" + uintToXMLString(D3DHexValue) + "]";  
						break;
				}
				return summary;
			}
			else return "";
		}

		public override string GetDefaultDefaultValue()
		{
			return "0x00000001";
		}
		
		public override void SetToDefault()
		{
			base.SetToDefault();
			D3DHexValue = 0x00000001;
		}
		
		
		public override bool IsSLISetting
		{
			get
			{
				// read-only
				return true;
			}
			// Assignments are ignored, so the getter stays true.
			set
			{
				// read-only
			}
		}
	}
}
