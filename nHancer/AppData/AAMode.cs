/*
 * Holds one anti-aliasing setting as five parts: the selected mode, gamma, transparency,
 * enhance/override mode and behavior flags. It converts that state to and from a single packed
 * registry value and a set of XML profile properties. D3DHexValue packs the parts with bitmasks,
 * and its setter, SetRegValue and SetXMLProperty split incoming values back into fields. The
 * EnhanceOnly behavior flag counts only when the owning Settings has an AppDefinition; while it is
 * set, it forces enhance mode, reports the setting as prevented and blocks the predefined mark.
 * Radio-button and tray-menu accessors map UI indexes onto the same fields and mark the setting
 * Changed.
 */
using System;
using System.Collections;
using System.Windows.Forms;

using Message = System.Windows.Forms.Message;
using Marshal = System.Runtime.InteropServices.Marshal;

namespace nHancer.AppData
{
	// ***************************************************************************
	// ************************** AAMode ****************************
	// ***************************************************************************
	public class AAMode : Setting
	{
		/// <summary>
		/// The current mode; its HexCode supplies the bits under 0xC00000FF of the packed value,
		/// and its Type drives the radio and tray indexes and the enhance rules.
		/// </summary>
		private AntiAliasing selAAMode;
		private AAGammaModeType aaGammaMode;
		private AATransModeType aaTransMode;
		private AAEnhanceModeType aaEnhanceMode;
		/// <summary>
		/// Not part of D3DHexValue; it is written out only through the non-overridden XML
		/// properties and carries the EnhanceOnly bit.
		/// </summary>
		private AABehaviorMode aaBehaviorFlags;
		// ***************************************************************************
		public override object Clone() 
		{
			// The copy constructor copies the base state and then all five AA fields through
			// CopyFrom.
			return new nHancer.AppData.AAMode(this);
		} // end method
		/// <summary>
		/// Five slots shared by index with XMLPropertyNames and XMLProperties: 0 aa_default, 1
		/// gamma_correct_aa, 2 transparency_aa, 3 aa_selector, 4 ws_aa_fs_gamma. SetXMLProperty
		/// fills slots 0 to 3 and never writes slot 4; CopyFrom does not copy these arrays.
		/// </summary>
		public string[] defaultValues = {"0x00000000", "0x00020000", "0x00000000", "0x00000000", "0x00000002"};
		public string[] osTypes = {null, null, null, null, null};
		public string[] xmlItemTypes = {null, null, null, null, null};
		/// <summary>
		/// Single-slot metadata for aa_behavior_flags, filled by SetXMLProperty.
		/// </summary>
		public string[] defaultValuesNonOverridden = {null};
		public string[] xmlItemTypesNonOverridden = {null};
		public string[] osTypesNonOverridden = {null};

		// ***************************************************************************
		public AAMode(AAMode src) : base( src )
		{
			CopyFrom(src);
		} // end constructor
		// ***************************************************************************
		public override void CopyFrom(Setting src)
		{
			base.CopyFrom(src);
			// Throws InvalidCastException if src is a Setting of another kind.
			AAMode modeSrc = (AAMode)src;			
			this.selAAMode = modeSrc.selAAMode;
			this.aaGammaMode = modeSrc.aaGammaMode;
			this.aaTransMode = modeSrc.aaTransMode;
			this.aaEnhanceMode = modeSrc.aaEnhanceMode;
			this.aaBehaviorFlags = modeSrc.aaBehaviorFlags;
		} // end method
		// ***************************************************************************
		public AAMode(Settings settings): base(SettingType.AntiAliasing, settings) 
		{
			// A new setting starts on the default mode with gamma, transparency, enhance and
			// behavior flags all off.
			this.selAAMode = AntiAliasing.getAADefault();
			this.aaGammaMode = AAGammaModeType.Off;
			this.aaTransMode = AATransModeType.Off;
			this.aaEnhanceMode = AAEnhanceModeType.None;
			this.aaBehaviorFlags = AABehaviorMode.None;
		} // end constructure
		// ***************************************************************************
		public override bool Equals (object cmp)
		{
			AAMode mode = cmp as AAMode;
			if ( mode == null )
				return false;
			if (this.Type != mode.Type)
				return false;
			// Only the selected-mode bits of the packed values are compared here; gamma,
			// transparency and enhance are checked field by field below. Reading D3DHexValue can
			// store Override into either object's enhance field.
			if ((this.D3DHexValue & 0xC00000FF) != (mode.D3DHexValue & 0xC00000FF))
				return false;

			// The override, prevention and predefined flags matter only when neither side belongs
			// to a base setting.
			if (!this.Settings.IsBaseSetting && !mode.Settings.IsBaseSetting) 
			{
				if (this.Overridden != mode.Overridden ||
					this.IsPrevented != mode.IsPrevented ||
					this.IsPredefined != mode.IsPredefined)
					return false;
			}

			// This compares the bool property, so Override and None count as equal; only Enhance
			// versus not-Enhance differs.
			if (this.AAEnhanceMode != mode.AAEnhanceMode)
				return false;
			if (this.aaGammaMode != mode.aaGammaMode)
				return false;
			if (this.aaTransMode != mode.aaTransMode)
				return false;
			if (this.aaBehaviorFlags != mode.aaBehaviorFlags)
				return false;

			return true;
		} // end method        
		// ***************************************************************************
		public override int GetHashCode()
		{
			// The hash ignores all five AA fields.
			return base.GetHashCode();
		} // end method
		// ***************************************************************************
		public AntiAliasing SelAAMode
		{
			get
			{
				return this.selAAMode;
			} // end get
		} // end method
		// ***************************************************************************
		public bool AAGammaMode 
		{
			get 
			{
				// Both the plain and the G80 "on" values read as true.
				return (this.aaGammaMode == AAGammaModeType.On || this.aaGammaMode == AAGammaModeType.G80_On);
			} // end get
			set 
			{
				// True always stores G80_On, never the plain On value; Changed is set only when
				// the stored value actually changes.
				AAGammaModeType gammamode = AAGammaModeType.Off;
				if (value)
					gammamode = AAGammaModeType.G80_On;
				if (this.aaGammaMode != gammamode) 
				{
					this.aaGammaMode = gammamode;
					this.Changed = true;
				} // end if
			} // end set
		} // end method
		// ***************************************************************************
		public int AATransMode
		{
			get 
			{
				// Old and G80 variants collapse to one UI level: MS or G80_MS gives 1, G80_SS2
				// gives 2, SS or G80_SS4 gives 3, G80_SS8 gives 4, and anything else gives 0.
				switch (this.aaTransMode) 
				{
						case AATransModeType.MS:
						case AATransModeType.G80_MS:
						return 1;

						case AATransModeType.G80_SS2:
						return 2;

						case AATransModeType.SS:
						case AATransModeType.G80_SS4:
						return 3;
          
						case AATransModeType.G80_SS8:
						return 4;

						default:
						return 0;
				} // end switch
			} // end get
			set 
			{
				// Writing always stores a G80 variant, and any value outside 1 to 4 turns
				// transparency off. Changed is set even when the value is unchanged.
				switch (value) 
				{
						case 1:this.aaTransMode = AATransModeType.G80_MS;
						break;

						case 2:this.aaTransMode = AATransModeType.G80_SS2;
						break;

						case 3:this.aaTransMode = AATransModeType.G80_SS4;
						break;

						case 4:this.aaTransMode = AATransModeType.G80_SS8;
						break;

						default:this.aaTransMode = AATransModeType.Off;
						break;
				} // end switch
				this.Changed = true;
			} // end set
		} // end method
		// ***************************************************************************
		public bool AAEnhanceMode 
		{
			get 
			{
				// Only Enhance reads true; Override and None both read false.
				return (this.aaEnhanceMode == AAEnhanceModeType.Enhance);
			} // end get
			set 
			{
				// False maps to Override, not None, and EnhanceOnly forces Enhance whatever value
				// is passed. For example, with EnhanceOnly set, SetTrayMenuFlag(0, false) still
				// leaves Enhance in place.
				AAEnhanceModeType aamode = AAEnhanceModeType.Override;
				if (value || this.EnhanceOnly)
					aamode = AAEnhanceModeType.Enhance;
				if (this.aaEnhanceMode != aamode) 
				{
					this.aaEnhanceMode = aamode;
					this.Changed = true;					
				} // end if
			} // end set
		} // ends method
		// ***************************************************************************
		public AABehaviorMode AABehavoirFlags 
		{
			get 
			{
				return this.aaBehaviorFlags;
			} // end get
			set 
			{
				if (this.aaBehaviorFlags != value) 
				{
					this.aaBehaviorFlags = value;
					this.Changed = true;
				} // end if
			} // end set
		} // ends method
		// ***************************************************************************
		protected override string D3DRegKey 
		{
			get 
			{
				return "D3DOGL_70835937";
			} // end get
		} // end method
		// ***************************************************************************
		public override string[] RegKeys 
		{
			get 
			{
				return new string[] {this.D3DRegKey};
			} // end get
		} // end method
		// ***************************************************************************
		public override string[] ReadRegKeys 
		{
			get 
			{
				return new string[] {this.D3DRegKey};
			} // end get
		} // end method
		// ***************************************************************************
		public override byte[][] RegValues 
		{
			get 
			{
				// One value, paired with the single key that RegKeys returns.
				return new byte[][] {this.D3DRegValue};
			} // end get
		} // end method
		// ***************************************************************************
		public override void SetRegValue (string key, byte[] val) 
		{
			// The incoming key is upper-cased before comparing, so its case does not matter.
			string upperKey = key.ToUpper();
			if (upperKey.Equals(this.D3DRegKey)) 
			{
				uint newVal = byteArrayToUint(val);
				// Without either bit of 0x30000000, only the bits of 0x0FFFFF00 survive. For
				// example, 0xC0020004 becomes 0x00020000, which drops the low byte and top nibble
				// before the mode lookup.
				if ((newVal & 0x30000000) == 0)
					newVal &= 0x0FFFFF00;
				this.D3DHexValue = newVal;
				// The Overridden setter can force Enhance at this point if EnhanceOnly is set.
				this.Overridden = true;						
			} // end if
		} // end method
		// ***************************************************************************
		public override uint D3DHexValue 
		{
			get 
			{
				// Packing starts from the mode bits of HexCode and ORs in the gamma and
				// transparency enum values.
				uint val = this.selAAMode.HexCode & 0xC00000FF;
				val |= (uint)this.aaGammaMode;
				val |= (uint)this.aaTransMode;
				// The enhance bits depend on mode Type. Type 1 without EnhanceOnly always gets
				// Override. Any other nonzero Type uses the stored mode, replacing zero with
				// Override and saving it, so this getter changes state. Type 0 with EnhanceOnly
				// returns only the Enhance value, dropping gamma and transparency.
				if (this.selAAMode.Type == 1 && !this.EnhanceOnly) 
					val |= (uint)AAEnhanceModeType.Override;
				else if (this.selAAMode.Type != 0) 
				{
					if (this.aaEnhanceMode == 0)
						this.aaEnhanceMode = AAEnhanceModeType.Override;
					val |= (uint)this.aaEnhanceMode;                          
				} // end if
				else if (this.EnhanceOnly)
					val = (uint)AAEnhanceModeType.Enhance;
				return val;
			} // end get
			set 
			{
				// Unpacks with masks: 0x30000000 goes to enhance, 0x00020000 to gamma and
				// 0x03440000 to transparency. The mode is looked up from the whole value, and
				// Changed is always set.
				this.aaEnhanceMode = (AAEnhanceModeType)(value & 0x30000000);
				this.selAAMode = AntiAliasing.getAAByCode(value);
				this.aaGammaMode = (AAGammaModeType)(value & 0x00020000);
				this.aaTransMode = (AATransModeType)(value & 0x03440000);
				this.Changed = true;
			} // end set
		} // end method
		// ***************************************************************************
		protected override string XMLPropertyName 
		{
			get 
			{
				// Empty; the five names come from XMLPropertyNames instead.
				return "";
			} // end get
		} // end method
		// ***************************************************************************
		public override string[] XMLPropertyNames 
		{
			get 
			{
				// Slot 1 and slot 4 are named only while gamma is nonzero, and slot 2 only while
				// transparency is nonzero; the unnamed slots stay null.
				string[] val = {"aa_default", null, null, "aa_selector", null} ;
				if (this.aaGammaMode != 0) 
				{
					val[1] = "gamma_correct_aa";
					val[4] = "ws_aa_fs_gamma";
				} // end if

				if (this.aaTransMode != 0)
					val[2] = "transparency_aa";
				return val;
			} // end get
		} // end method
		// ***************************************************************************
		public override bool MatchesXMLProperty(string property) 
		{
			// Exact, case-sensitive matching; a null property throws.
			return (property.Equals("aa_default") ||
				property.Equals("gamma_correct_aa") ||
				property.Equals("transparency_aa") ||
				property.Equals("aa_selector") ||
				property.Equals("prevent_cpl_aa") ||
				property.Equals("ws_aa_fs_gamma") ||
				property.Equals("aa_behavior_flags"));
		} // end method
		// ***************************************************************************
		public override string[] XMLProperties
		{
			get 
			{
				string[] val = new string[5];
				// Slot 0 holds only the mode bits of the selected mode's HexCode.
				uint appdef = (this.selAAMode.HexCode & 0xC00000FF);
				val[0] = uintToXMLString(appdef);
				val[1] = uintToXMLString((uint)this.aaGammaMode); 
				// Slot 4 is the literal 2 when gamma is on and 3 when it is off.
				if (this.aaGammaMode != 0) 
				{
					val[4] = "0x00000002";
				} 
				else
					val[4] = "0x00000003";

				val[2] = uintToXMLString((uint)this.aaTransMode);                  

				// Priority order: EnhanceOnly writes Enhance, then Type 1 writes Override, then
				// Type 0 writes 0, and otherwise the stored mode is written. Unlike D3DHexValue, a
				// zero stored mode is not replaced with Override here.
				if (this.EnhanceOnly)
					val[3] = uintToXMLString((uint)AAEnhanceModeType.Enhance);
				else if (this.selAAMode.Type == 1)
					val[3] = uintToXMLString((uint)AAEnhanceModeType.Override);
				else if (this.selAAMode.Type == 0)
					val[3] = uintToXMLString(0);
				else 
					val[3] = uintToXMLString((uint)this.aaEnhanceMode);     
           
				return val;
			} // end get    
		} // end method
		// ***************************************************************************
		public override string[] DefaultValues 
		{
			get {return this.defaultValues;} // end get
		} // end method
		// ***************************************************************************
		public override string[] OSTypes 
		{
			get {return this.osTypes;} // end get
		} // end method
		// ***************************************************************************
		public override string[] XMLItemTypes 
		{
			get {return this.xmlItemTypes;} // end get
		} // end method
		// ***************************************************************************
		public override string[] XMLPropertyNamesNonOverridden 
		{
			get 
			{
				// Behavior flags are exported only while nonzero; otherwise the name and value
				// arrays are both null.
				if (this.aaBehaviorFlags != 0)
					return new string[]{"aa_behavior_flags",};
				return null;
			} // end get
		} // end method
		// ***************************************************************************
		public override string[] XMLPropertiesNonOverridden
		{
			get 
			{
				if (this.aaBehaviorFlags != 0) 
				{
					return new string[]{uintToXMLString((uint)this.aaBehaviorFlags),};
				} // end if
				return null;            
			} // end get    
		} // end method
		// ***************************************************************************
		public override string[] DefaultValuesNonOverridden 
		{
			get {return this.defaultValuesNonOverridden;} // end get
		} // end method
		// ***************************************************************************
		public override string[] XMLItemTypesNonOverridden 
		{
			get {return this.xmlItemTypesNonOverridden;} // end get
		} // end method
		// ***************************************************************************
		public override string[] OSTypesNonOverridden 
		{
			get {return this.osTypesNonOverridden;} // end get
		} // end method
		// ***************************************************************************
		public override void SetXMLProperty(string property, string val, string defValue, string os_Type, string itemType) 
		{
			// index picks the slot of the metadata arrays to fill. It stays -1 for
			// aa_behavior_flags and for unknown names, so those do not mark the setting
			// Overridden.
			uint value = xmlStringToUInt(val);
			int index = -1;
			if (property.Equals("aa_default"))
			{
				this.selAAMode = AntiAliasing.getAAByCode(value);
				// Enhance is updated only when aa_default carries those bits, so a plain
				// aa_default keeps an enhance mode read earlier from aa_selector.
				if ((value & 0x30000000) != 0)
					this.aaEnhanceMode = (AAEnhanceModeType)(value & 0x30000000);
				index = 0;
			}
			else if (property.Equals("gamma_correct_aa")) 
			{
				this.aaGammaMode = (AAGammaModeType)(value & 0x00020000);
				index = 1;
			}
			else if (property.Equals("transparency_aa")) 
			{
				this.aaTransMode = (AATransModeType)(value & 0x03440000);
				index = 2;
			}
			else if (property.Equals("aa_selector")) 
			{
				this.aaEnhanceMode = (AAEnhanceModeType)(value & 0x30000000);
				// The selector bits are merged into the current mode's HexCode and the mode is
				// looked up again, so the result depends on whether aa_default was read first.
				this.selAAMode = AntiAliasing.getAAByCode(this.selAAMode.HexCode | (value & 0x30000000));
				index = 3;
			}
			else if (property.Equals("aa_behavior_flags")) 
			{
				// Behavior flags and their metadata go to the non-overridden slots.
				this.aaBehaviorFlags = (AABehaviorMode)value;
				this.defaultValuesNonOverridden[0] = defValue;
				this.osTypesNonOverridden[0] = os_Type;
				this.xmlItemTypesNonOverridden[0] = itemType;
			} // end if

			if (index >= 0) 
			{
				this.Overridden = true;
				this.defaultValues[index] = defValue;
				this.osTypes[index] = os_Type;
				this.xmlItemTypes[index] = itemType;
				// Across several properties, the last non-null item type read becomes the
				// setting's item type.
				if (itemType != null)
					this.XMLItemType = itemType;
			} // end if
		} // end method
		// ***************************************************************************
		public override bool IsPredefined 
		{
			get 
			{
				// The setting is never predefined while EnhanceOnly is set, and the setter is
				// ignored then. Setting it to false stores an empty string rather than null.
				return (XMLItemType != null && XMLItemType.Equals(ItemTypePreDef) && !this.EnhanceOnly);
			} // end get
			set 
			{
				if (!this.EnhanceOnly)
					XMLItemType = value ? ItemTypePreDef : "";
			} // end set
		} // end method
		// ***************************************************************************
		public override bool IsCustomized 
		{
			get 
			{
				// A setting in EnhanceOnly state whose packed value is just Enhance (Type 0) does
				// not count as customized. The D3DHexValue read here can store Override into the
				// enhance field.
				return (this.Overridden && 
					!this.IsPredefined &&
					!(this.EnhanceOnly && this.D3DHexValue == (uint)AAEnhanceModeType.Enhance));
			} // end get
		} // end method
		// ***************************************************************************
		public override int RadioButtonIndex 
		{
			get  
			{
				return this.selAAMode.Type;
			} // end get
			set 
			{
				// Picks the first mode of the requested type; a type with no modes falls back to
				// the default mode.
				ArrayList modes = AntiAliasing.getModesForType(value);
				if (modes.Count == 0)
					this.selAAMode = AntiAliasing.getAADefault();
				else
					this.selAAMode = modes[0] as AntiAliasing;        
				this.Changed = true;
			} // end set
		} // end method
		// ***************************************************************************
		public int SubRadioButtonIndex 
		{
			get  
			{
				return this.selAAMode.SubIndex;
			} // end get
			set 
			{
				// The sub-index is resolved on the current mode; a null result falls back to the
				// default mode.
				this.selAAMode = this.selAAMode.getAABySubIndex(value);
				if (this.selAAMode == null)
					this.selAAMode = AntiAliasing.getAADefault();
				this.Changed = true;
			} // end set
		} // end method
		// ***************************************************************************
		public override int TrayMenuIndex 
		{
			get  
			{
				return this.selAAMode.Type;
			} // end get
			set 
			{
				// Same selection as RadioButtonIndex: the first mode of the type, or the default
				// mode when the type has none.
				ArrayList modes = AntiAliasing.getModesForType(value);
				if (modes.Count == 0)
					this.selAAMode = AntiAliasing.getAADefault();
				else
					this.selAAMode = modes[0] as AntiAliasing;        
				this.Changed = true;
			} // end set
		} // end method
		// ***************************************************************************
		public int TrayMenuSubIndex 
		{
			get  
			{
				return this.selAAMode.SubIndex;
			} // end get
			set 
			{
				this.selAAMode = this.selAAMode.getAABySubIndex(value);
				if (this.selAAMode == null)
					this.selAAMode = AntiAliasing.getAADefault();
				this.Changed = true;
			} // end set
		} // end method
		// ***************************************************************************
		public bool GetTrayMenuFlag(int Index) 
		{
			// Flag 0 is enhance, flag 1 is gamma, and flags 2 to 5 are transparency levels 1 to 4.
			// At most one transparency flag reads true, since all four come from one value.
			switch (Index) 
			{
					case 0:
					return this.AAEnhanceMode;

					case 1:
					return this.AAGammaMode;
		        
					case 2:
					return (this.AATransMode == 1);

					case 3:
					return (this.AATransMode == 2);

					case 4:
					return (this.AATransMode == 3);

					case 5:
					return (this.AATransMode == 4);

					default:
					return false;
			} // end switch
		} // end method
		// ***************************************************************************
		public void SetTrayMenuFlag(int Index, bool flag) 
		{
			switch (Index) 
			{
					// Clearing any of flags 2 to 5 turns transparency off entirely. For example,
					// with level 3 active, SetTrayMenuFlag(2, false) still ends at Off.
					case 0:this.AAEnhanceMode = flag;
					break;

					case 1:this.AAGammaMode = flag;
					break;
		        
					case 2:this.AATransMode = flag ? 1 : 0;
					break;

					case 3:this.AATransMode = flag ? 2 : 0;
					break;

					case 4:this.AATransMode = flag ? 3 : 0;
					break;

					case 5:this.AATransMode = flag ? 4 : 0;
					break;
			} // end switch    
		} // end method
		// ***************************************************************************
		public string GetAAModeHelpCode(int index)
		{
			// index counts within the modes that share the current Type; an index out of range
			// returns an empty string.
			ArrayList modes = AntiAliasing.getModesForType(this.selAAMode.Type);
			if (index >= 0 && index < modes.Count) 
			{
				AntiAliasing aaMode = modes[index] as AntiAliasing;
				return "AA_"+aaMode.ResourceID;
			} // end if
			return "";            
		} // end method
		// ***************************************************************************
		public bool EnhanceOnly
		{
			get 
			{
				return (this.Settings.AppDefinition != null && ((this.aaBehaviorFlags & AABehaviorMode.EnhanceOnly) != 0));
			} // end get
			set 
			{
				// Without an AppDefinition the write is ignored. With one, Changed is set even
				// when the flag is already in the requested state.
				if (this.Settings.AppDefinition != null) 
				{
					if (value)
						this.aaBehaviorFlags |= AABehaviorMode.EnhanceOnly;
					else
						this.aaBehaviorFlags &= ~AABehaviorMode.EnhanceOnly;
					this.Changed = true;
				} // end if
			} // end set
		} // end method
		// ***************************************************************************
		public override bool IsPrevented 
		{
			get 
			{
				// Prevention follows EnhanceOnly alone; the setter does nothing.
				return this.EnhanceOnly;
			} // end get
			set 
			{
			} // end set
		} // end method
		// ***************************************************************************
		public override bool ModificationPrevented
		{
			get 
			{
				return false;
			} // end get
		} // end method
		// ***************************************************************************
		public override bool Overridden
		{
			get 
			{
				return this.overridden;
			} // end get
			set 
			{
				if (this.overridden != value) 
				{
					this.overridden = value;
					// On a real change, EnhanceOnly forces Enhance, because the AAEnhanceMode
					// setter ignores its value in that state.
					if (this.EnhanceOnly)
						this.AAEnhanceMode = true;
					this.Changed = true;
				} // end if
			} // end method
		} // end method
		// ***************************************************************************
		public override string GetSummary(bool bAlways, Settings curSettings)
		{
			// Transparency adds at most one suffix. When the setting is not overridden and bAlways
			// is false, only the EnhanceOnly state produces text.
			if (this.Overridden || bAlways) 
			{
				string ret = Texts.SetDescrAA + this.SelAAMode.ShortDescription;
				if (this.AAEnhanceMode)
					ret += Texts.SetDescrAAEnhance;
				if (this.aaGammaMode == AAGammaModeType.On || this.aaGammaMode == AAGammaModeType.G80_On)
					ret += Texts.SetDescrAAGammaOn;
				if (this.aaTransMode == AATransModeType.MS || this.aaTransMode == AATransModeType.G80_MS)
					ret += Texts.SetDescrAATransMS;
				else if (this.aaTransMode == AATransModeType.SS || this.aaTransMode == AATransModeType.G80_SS4)
					ret += Texts.SetDescrAATransSS4;
				else if (this.aaTransMode == AATransModeType.G80_SS2)
					ret += Texts.SetDescrAATransSS2;
				else if (this.aaTransMode == AATransModeType.G80_SS8)
					ret += Texts.SetDescrAATransSS8;
				return ret;
			} // end if
			else 
			{
				if (this.EnhanceOnly)
					return Texts.SetDescrNoCPLAA;
			} // end if
			return "";
		} // end if
		// ***************************************************************************
		public override string GetRTFSummary(Settings curSettings)
		{
			if (this.Overridden)
			{
				// The \b and \b0 RTF control words bold the label. Unlike GetSummary, there is no
				// bAlways path here.
				string ret = "\\b " + Texts.SetDescrAA + "\\b0  " + this.SelAAMode.ShortDescription;
				if (this.AAEnhanceMode)
					ret += Texts.SetDescrAAEnhance;
				if (this.aaGammaMode == AAGammaModeType.On || this.aaGammaMode == AAGammaModeType.G80_On)
					ret += Texts.SetDescrAAGammaOn;
				if (this.aaTransMode == AATransModeType.MS || this.aaTransMode == AATransModeType.G80_MS)
					ret += Texts.SetDescrAATransMS;
				else if (this.aaTransMode == AATransModeType.SS || this.aaTransMode == AATransModeType.G80_SS4)
					ret += Texts.SetDescrAATransSS4;
				else if (this.aaTransMode == AATransModeType.G80_SS2)
					ret += Texts.SetDescrAATransSS2;
				else if (this.aaTransMode == AATransModeType.G80_SS8)
					ret += Texts.SetDescrAATransSS8;
				return ret;
			} // end if
			else 
			{
				if (this.EnhanceOnly)
					return "\\b " + Texts.SetDescrNoCPLAA +"\\b0 ";
			} // end if
			return "";
		} // end method
		// ***************************************************************************
		public override string GetDefaultDefaultValue() 
		{
			return null;
		} // end method
		// ***************************************************************************
		public override void SetToDefault()
		{
			base.SetToDefault();
			this.selAAMode = AntiAliasing.getAADefault();
			// Gamma is on here, while the Settings constructor starts with it off; behavior flags
			// are left as they are.
			this.aaGammaMode = AAGammaModeType.G80_On;
			this.aaTransMode = AATransModeType.Off;
			this.aaEnhanceMode = AAEnhanceModeType.None;
		} // end method
  } // end class
}
