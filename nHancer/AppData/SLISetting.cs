/*
 * Holds one SLI configuration as three values and moves them between registry byte arrays, XML
 * strings and UI indices. The three values are a D3D word whose low four bits pick the render
 * mode, a word of OpenGL option bits, and an SLI antialiasing switch. The registry and XML members
 * each work on three parallel slots in the same order (D3D, OpenGL options, SLI AA), so names and
 * values line up by index. The radio and tray indices read and write the same fields, and SLI AA
 * takes precedence over the low bits whenever it is on.
 */
using System;
using nHancer;

namespace nHancer.AppData
{
	#region enums
	public enum AAType { AppControlled, None, MSOnly, SSOnly, Combined, Unknown=5 };
	/// <summary>
	/// Values 0, 1, 2 and 4 match the low-nibble codes that GetSummary reports as auto, AFR, SFR
	/// and single.
	/// </summary>
	public enum SLIType { Auto, AFR, SFR, Single=4 };
	#endregion

	#region SLI setting

	public class SLIMode : Setting
	{
		/// <summary>
		/// Clone this SLIMode object.
		/// </summary>
		/// <returns>
		/// cloned SLIMode object
		/// </returns>
		public override Object Clone()
		{
			return new SLIMode(this);
		}
		
		public SLIMode(SLIMode src) : base(src) { }

		public SLIMode() : base(SettingType.SLI)
		{
			D3DHexValue = 0;
			OGLOpts = OGLOptsDef;
			SLIAA = SLIAAType.Off;
		}

		#region private and public members
		
		/// <summary>
		/// All sixteen low bits set; when OGLOpts equals this, RegKeys and XMLPropertyNames leave
		/// the OpenGL slot null.
		/// </summary>
		const uint OGLOptsDef = 65535;

		uint oglOpts;
		public uint OGLOpts
		{ 
			get { return oglOpts; }
			set { oglOpts = value; Changed = true; }
		}

		SLIAAType sliAA;
		public SLIAAType SLIAA
		{
			get { return sliAA; }
			set { sliAA = value; Changed = true; }
		}
		#endregion

		#region Registry related

		protected override System.String D3DRegKey
		{ 
			get { return @"D3DOGL_67207556"; }
		}

		public override string[] RegKeys
		{ 
			get 
			{
				// Slot 1 stays null for default OpenGL options, but slot 2 is always named, while
				// RegValues still supplies all three values in the same order.
				System.String[] keys = new string[3];
				keys[0] = D3DRegKey;
				if (this.OGLOpts != SLIMode.OGLOptsDef)
					keys[1] = "Ogl_18920725";
				keys[2] = "D3DOGL_12677978";
				return keys;
			}
		}

		public override string[] ReadRegKeys
		{ 
			get 
			{
				int i = 0;
				System.String[] keys = new string[3];
				keys[i++] = D3DRegKey;
				keys[i++] = "Ogl_18920725";
				keys[i++] = "D3DOGL_12677978";
				return keys;
			}
		}
		
		public override byte[][] RegValues
		{ 
			get
			{ 
				int i = 0;
				byte[][] regVals = new byte[3][];
				regVals[i++] = this.D3DRegValue;
				regVals[i++] = Setting.uintToByteArray(this.OGLOpts);
				regVals[i++] = Setting.uintToByteArray((uint)this.SLIAA);
				return regVals;
			}
		}
        
		public override void SetRegValue(string key, byte[] val)
		{
			// Only the incoming key is uppercased before matching; an unrecognised key is ignored
			// and leaves Overridden unchanged.
			string keyup = key.ToUpper();
			if (keyup.Equals(D3DRegKey))
			{
				this.D3DHexValue = Setting.byteArrayToUint(val);
				Overridden = true;
			}
			else if (keyup.Equals("OGL_18920725"))
			{
				this.OGLOpts = Setting.byteArrayToUint(val);
				Overridden = true;
			}
			else if (keyup.Equals("D3DOGL_12677978"))
			{
				this.SLIAA = (SLIAAType) Setting.byteArrayToUint(val);
				Overridden = true;
			}
		}

		#endregion

		#region XML related

		protected override System.String XMLPropertyName
		{ 
			get { return "multichip_rendering_mode"; }
		}

		public override string[] XMLPropertyNames
		{ 
			get 
			{
				// Slots 1 and 2 stay null when their values are at the defaults, so only
				// non-default extras are named.
				System.String[] keys = new string[3];
				keys[0] = this.XMLPropertyName;
				if (this.OGLOpts != SLIMode.OGLOptsDef)
					keys[1] = "multichip_ogl_options";
				if (this.SLIAA != SLIAAType.Off)
					keys[2] = "sli_aa";
				return keys;
			}
		}

		public override string[] XMLProperties
		{ 
			get
			{ 
				int i = 0;
				string[] props = new string[3];
				props[i++] = this.XMLProperty;
				props[i++] = Setting.uintToXMLString(this.OGLOpts);
				props[i++] = Setting.uintToXMLString((uint)this.SLIAA);
				return props; 
			}
		}

		public override bool MatchesXMLProperty(string property)
		{
			return property.Equals(this.XMLPropertyName) ||
				property.Equals("multichip_ogl_options") ||
				property.Equals("sli_aa");
		}

		public override void SetXMLProperty(string property, string val)
		{
			if (property.Equals(XMLPropertyName))
				XMLProperty = val;
			else if (property.Equals("multichip_ogl_options"))
				OGLOpts = Setting.xmlStringToUInt(val);
			else if (property.Equals("sli_aa"))
				SLIAA = (SLIAAType) Setting.xmlStringToUInt(val);
		}

		#endregion

		#region Setting hooks

		public override int RadioButtonIndex
		{ 
			set
			{
				// Set the D3D Registry hex value
				uint newVal = 0;
                SLIAAType newSAA = SLIAAType.Off;
				// Index 0 selects nibble 4, 1 selects 0, 2 selects 2 and 3 selects 1; index 4
				// selects nibble 0 with SLI AA on, and any other index falls back to nibble 0 with
				// SLI AA off.
				switch (value)
				{
					case 0: newVal = 4; break;
					case 1: newVal = 0; break;
					case 2: newVal = 2; break;
					case 3: newVal = 1; break;
					case 4: newVal = 0; newSAA = SLIAAType.On; break;
					default: newVal = 0; break; 
				}
				// Only the low nibble is replaced, so 0x2430001 with index 2 becomes 0x2430002 and
				// the upper bits survive.
				D3DHexValue = (D3DHexValue & 0xFFFFFFF0) | newVal;
				SLIAA = newSAA;
			}
			get
			{
				// SLI AA is checked first, so index 4 wins over whatever the low nibble holds; a
				// nibble with no case, such as 3, yields -1.
				if (SLIAA == SLIAAType.On)
					return (int)4;
				switch (D3DHexValue & 0xF)
				{
					case 4: return (int)0;
					case 0: return (int)1; 
					case 2: return (int)2;
					case 1: return (int)3;
					default: return (-1);
				}
			}
		}

		public override int TrayMenuIndex
		{ 
			set 
			{
				// Both fields are cleared first, so indices 0 to 3 go through RadioButtonIndex on
				// a zero word and lose any upper bits; tray index 4 means the exact constant
				// below, unlike radio index 4.
				SLIAA = SLIAAType.Off;
				D3DHexValue = 0;
				if (value==5)
				{
					SLIAA = SLIAAType.On;
				}
				else if (value==4)
				{
					D3DHexValue = 37945345; // 0x2430001
				}
				else this.RadioButtonIndex = value;
			}
			get 
			{
				uint val = D3DHexValue & 0xF;
				if (this.SLIAA == SLIAAType.On)
					return (int)5;
				// The whole word is compared before the nibble switch, because that constant's low
				// nibble is 1 and would otherwise read back as index 3.
				if (D3DHexValue == 37945345)
					return (int)4;
				switch (val)
				{
					case 4: return (int)0;
					case 0: return (int)1; 
					case 2: return (int)2;
					case 1: return (int)3;
					default: return -1;
				}
			}
		}

		public bool GetSLIFlag(int index)
		{
			// Tests bit index of the D3D word; index 0 reads the lowest bit of the mode nibble.
			return (((int)D3DHexValue & (1 << index)) == 0) ? false : true;
		}

		public void SetSLIFlag(int index, bool check)
		{
			uint newVal = D3DHexValue;
			if (check) newVal |= (uint)(1 << index);
			else newVal &= ~((uint)(1 << index));
			// Assigns only when the bit actually flips.
			if (newVal != D3DHexValue)
				D3DHexValue = newVal;
		}

		public bool GetOGLSLIFlag(int index)
		{
			return (((int)OGLOpts & (1 << index)) == 0) ? false : true;
		}

		public void SetOGLSLIFlag(int index, bool check)
		{
			uint newVal = OGLOpts;
			if (check) newVal |= (uint)(1 << index);
			else newVal &= ~((uint)(1 << index));
			// Assigns only on a real change, so setting a bit that is already set does not raise
			// Changed.
			if (newVal != OGLOpts)
				OGLOpts = newVal;
		}

		public override string GetSummary(bool bAlways, Settings curSettings)
		{
			// Returns an empty string unless the setting was overridden or bAlways is true; a
			// nibble outside 0, 1, 2 and 4 adds no mode text.
			if (Overridden || bAlways)
			{
				String str = nHancerMain.TextRM.GetString("SetDescrSLI");
				if (SLIAA == SLIAAType.On) 
					str += nHancerMain.TextRM.GetString("SetDescrSLIAA");
				else
				{
					switch (D3DHexValue & 0xF)
					{
						case 0: str += nHancerMain.TextRM.GetString("SetDescrSLIAuto"); break; 
						case 1: str += nHancerMain.TextRM.GetString("SetDescrSLIAFR"); break;
						case 2: str += nHancerMain.TextRM.GetString("SetDescrSLISFR"); break;
						case 4: str += nHancerMain.TextRM.GetString("SetDescrSLISingle"); break;
						default: break;
					}
				}
				return str;
			}
			else return "";
		}

		public override void SetToDefault()
		{
			// Nibble 4 reads back as radio index 0, whereas the constructor starts from 0, which
			// reads back as index 1.
			D3DHexValue = 0x4;
			OGLOpts = OGLOptsDef;
			SLIAA = SLIAAType.Off;
		}

		#endregion
	}

	#endregion
}
