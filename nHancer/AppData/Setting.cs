/*
 * Holds one driver value as a 32-bit number and converts it between four-byte little-endian
 * registry data, a "0x%08X" nvapps.xml string and summary text. Subclasses supply the registry
 * name, the XML label, the radio mapping and the default string. The base class stores the flags
 * (overridden, item type, prevented) that Settings reads when it writes, compares or copies
 * profiles. The setters of the value, Overridden, IsPrevented and ModificationPrevented raise
 * Changed only when the stored value differs. Settings.Changed polls that flag and ResetChanged
 * clears it.
 */
using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace nHancer.AppData
{
	/// <summary>
	/// A driver setting of a profile or of the global settings: a 32-bit value (D3DHexValue), stored in the
	/// registry as 4-byte little-endian REG_BINARY under D3DRegKey and in nvapps.xml as PROPERTY
	/// XMLPropertyName = "0x%08X". Itemtype of the property: ItemTypePreDef = NVIDIA's (predefined) value,
	/// ItemTypePrevented = predefined and prevented, "" = the user's value.
	/// </summary>
	public abstract class Setting : ICloneable
	{
		/// <summary>
		/// Both item types count as predefined in IsPredefinedItemType. Null, "" or any other text
		/// counts as the user's value.
		/// </summary>
		public const string ItemTypePreDef = "PreDef";
		public const string ItemTypePrevented = "Prevent";

		#region Data members

		private readonly SettingType type;
		private readonly Settings settings;
		private bool changed;
		protected bool overridden;
		private bool isPrevented;
		private bool modificationPrevented;
		private bool isSLISetting;
		private string xmlItemType;
		private uint d3dHexValue;
		private string defaultValue;
		private string osType;

		#endregion

		#region Constructors

		protected Setting(SettingType type, Settings settings)
		{
			this.type = type;
			this.settings = settings;
			// This virtual call runs before the derived constructor body, so an override must
			// return a constant and not read derived fields.
			this.defaultValue = GetDefaultDefaultValue();
		}

		protected Setting(Setting src)
		{
			this.type = src.type;
			this.settings = src.settings;
			copyBaseState(src);
			// Unlike CopyFrom, the clone keeps src's Changed state instead of forcing it to true.
			this.changed = src.changed;
		}

		private void copyBaseState(Setting src)
		{
			this.d3dHexValue = src.d3dHexValue;
			this.overridden = src.overridden;
			this.isPrevented = src.isPrevented;
			this.modificationPrevented = src.modificationPrevented;
			this.isSLISetting = src.isSLISetting;
			this.xmlItemType = src.xmlItemType;
			this.defaultValue = src.defaultValue;
			this.osType = src.osType;
		}

		public abstract object Clone();

		public virtual void CopyFrom(Setting src)
		{
			copyBaseState(src);
			// Set here because copyBaseState writes the fields directly and bypasses the setters
			// that would otherwise raise Changed.
			changed = true;
		}

		#endregion

		#region Identity and owner

		public SettingType Type
		{
			get { return type; }
		}

		public Settings Settings
		{
			get { return settings; }
		}

		public bool Changed
		{
			get { return changed; }
			set { changed = value; }
		}

		#endregion

		#region Value

		public virtual uint D3DHexValue
		{
			get { return d3dHexValue; }
			set
			{
				// Assigning an equal value leaves Changed alone, so reloading identical data does
				// not mark the setting as changed.
				if (d3dHexValue != value)
				{
					d3dHexValue = value;
					Changed = true;
				}
			}
		}

		public abstract int RadioButtonIndex { get; set; }

		public virtual int TrayMenuIndex
		{
			get { return RadioButtonIndex; }
			set { RadioButtonIndex = value; }
		}

		#endregion

		#region Flags

		public virtual bool Overridden
		{
			get { return overridden; }
			set
			{
				if (overridden != value)
				{
					overridden = value;
					Changed = true;
				}
			}
		}

		public string XMLItemType
		{
			get { return xmlItemType; }
			set
			{
				// Only a switch between predefined and the user's raises changed. "PreDef" to
				// "Prevent" does not, and neither does null to "". "PreDef" to "" does.
				if (!string.Equals(xmlItemType, value))
				{
					bool wasPredef = IsPredefinedItemType(xmlItemType);
					xmlItemType = value;
					if (wasPredef != IsPredefinedItemType(value))
						changed = true;
				}
			}
		}

		public static bool IsPredefinedItemType(string itemType)
		{
			return itemType != null && (itemType.Equals(ItemTypePreDef) || itemType.Equals(ItemTypePrevented));
		}

		public virtual bool IsPredefined
		{
			get { return IsPredefinedItemType(XMLItemType); }
			set
			{
				// Setting true keeps an existing "Prevent" instead of turning it into "PreDef".
				// Setting false always stores "", not null.
				if (value)
				{
					if (!IsPredefinedItemType(XMLItemType))
						XMLItemType = ItemTypePreDef;
				}
				else
					XMLItemType = "";
			}
		}

		public virtual bool IsPrevented
		{
			get { return isPrevented; }
			set
			{
				if (isPrevented != value)
				{
					isPrevented = value;
					Changed = true;
				}
			}
		}

		public virtual bool ModificationPrevented
		{
			get { return modificationPrevented; }
			set
			{
				if (modificationPrevented != value)
				{
					modificationPrevented = value;
					Changed = true;
				}
			}
		}

		public virtual bool IsCustomized
		{
			// True for a value the profile sets that is not NVIDIA's. Settings uses this to colour
			// the user's values in the RTF summary and in IncludesCustomSettings.
			get { return Overridden && !IsPredefined; }
		}

		public virtual bool IsProfileOnly
		{
			get { return false; }
		}

		public virtual bool IsSLISetting
		{
			get { return isSLISetting; }
			set { isSLISetting = value; }
		}

		public virtual bool IsNVAppsSetting
		{
			get { return true; }
		}

		public virtual bool SupportsPathedExecutables
		{
			get { return false; }
		}

		public virtual bool SupportsAutoProfile
		{
			get { return true; }
		}

		public virtual bool IsToBeWrittenToRegistry
		{
			get { return true; }
		}

		#endregion

		#region Registry

		protected abstract string D3DRegKey { get; }

		protected virtual byte[] D3DRegValue
		{
			get { return uintToByteArray(D3DHexValue); }
			set { D3DHexValue = byteArrayToUint(value); }
		}

		public virtual string[] RegKeys
		{
			// A null D3DRegKey makes the setting contribute no registry entry. RegKeys and
			// RegValues stay index-aligned.
			get { return D3DRegKey == null ? new string[0] : new string[] { D3DRegKey }; }
		}

		public virtual string[] ReadRegKeys
		{
			get { return D3DRegKey == null ? new string[0] : new string[] { D3DRegKey }; }
		}

		public virtual byte[][] RegValues
		{
			get { return D3DRegKey == null ? new byte[0][] : new byte[][] { D3DRegValue }; }
		}

		public virtual void SetRegValue(string key, byte[] val)
		{
			// Keys match case-insensitively. A null byte array is ignored, and any match marks the
			// setting as overridden.
			if (val != null && string.Equals(key, D3DRegKey, StringComparison.OrdinalIgnoreCase))
			{
				D3DRegValue = val;
				Overridden = true;
			}
		}

		public virtual string[] OSTypes
		{
			// Returns a one-element array even when osType is null, so it stays index-aligned with
			// XMLPropertyNames.
			get { return new string[] { osType }; }
		}

		public virtual bool PreRegSetAction()
		{
			return true;
		}

		public virtual void PostRegSetAction()
		{
		}

		#endregion

		#region nvapps.xml

		protected abstract string XMLPropertyName { get; }

		protected virtual string XMLProperty
		{
			get { return uintToXMLString(D3DHexValue); }
			set { D3DHexValue = xmlStringToUInt(value); }
		}

		public virtual string[] XMLPropertyNames
		{
			get { return new string[] { XMLPropertyName }; }
		}

		public virtual string[] XMLProperties
		{
			get { return new string[] { XMLProperty }; }
		}

		public virtual string[] DefaultValues
		{
			get { return new string[] { defaultValue }; }
		}

		public virtual string[] XMLItemTypes
		{
			get { return new string[] { XMLItemType }; }
		}

		public virtual string[] XMLPropertyNamesNonOverridden
		{
			get { return null; }
		}

		public virtual string[] XMLPropertiesNonOverridden
		{
			get { return null; }
		}

		public virtual string[] DefaultValuesNonOverridden
		{
			get { return null; }
		}

		public virtual string[] XMLItemTypesNonOverridden
		{
			get { return null; }
		}

		public virtual string[] OSTypesNonOverridden
		{
			get { return null; }
		}

		public virtual bool MatchesXMLProperty(string property)
		{
			// Exact, case-sensitive match. Settings.InterpreteXMLProperty trims the label before
			// calling this.
			return property.Equals(XMLPropertyName);
		}

		public virtual void SetXMLProperty(string property, string val, string defValue, string os_Type, string itemType)
		{
			if (!MatchesXMLProperty(property))
				return;
			// The text is parsed through XMLProperty before Overridden is set. A null itemType
			// keeps the current item type, whereas defValue and os_Type overwrite their fields
			// even when null.
			XMLProperty = val;
			Overridden = true;
			defaultValue = defValue;
			osType = os_Type;
			if (itemType != null)
				XMLItemType = itemType;
		}

		public virtual string GetDefaultDefaultValue()
		{
			return null;
		}

		#endregion

		#region Converters

		public static byte[] uintToByteArray(uint val)
		{
			// Little-endian: 0x12345678 becomes {0x78, 0x56, 0x34, 0x12}.
			return new byte[] { (byte)(val & 0xFF), (byte)((val >> 8) & 0xFF), (byte)((val >> 16) & 0xFF), (byte)((val >> 24) & 0xFF) };
		}

		public static uint byteArrayToUint(byte[] val)
		{
			uint ret = 0;
			// Walks from the highest used index down, so byte 0 ends up lowest. Example: {0x01,
			// 0x02} gives 0x0201. Bytes past the fourth are ignored, and an empty array gives 0.
			for (int i = Math.Min(val.Length, 4) - 1; i >= 0; i--)
				ret = (ret << 8) | val[i];
			return ret;
		}

		public static string uintToXMLString(uint val)
		{
			// Always eight upper-case digits: 26 becomes "0x0000001A".
			return "0x" + val.ToString("X8", CultureInfo.InvariantCulture);
		}

		public static uint xmlStringToUInt(string val)
		{
			string s = val.Trim();
			// The prefix is optional and matched case-insensitively. Text that is not hex leaves
			// TryParse's out value at 0, so " 0x1a " gives 26 and "zz" gives 0.
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				s = s.Substring(2);
			uint ret;
			uint.TryParse(s, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out ret);
			return ret;
		}

		public static string uintDecToXMLString(uint val)
		{
			return val.ToString(CultureInfo.InvariantCulture);
		}

		public static uint xmlStringToUIntDec(string val)
		{
			uint ret;
			// The decimal counterpart. Text that does not parse as a uint, such as "-5", gives 0.
			uint.TryParse(val.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out ret);
			return ret;
		}

		public static byte[] stringToByteArray(string val)
		{
			// Produces UTF-16LE with a trailing NUL, the byte form of a registry string value.
			return Encoding.Unicode.GetBytes(val + "\0");
		}

		public static string byteArrayToString(byte[] val)
		{
			// Drops an odd trailing byte so decoding covers only whole UTF-16 units, then cuts at
			// the first NUL. Example: the bytes for "ab\0x" give "ab".
			string s = Encoding.Unicode.GetString(val, 0, val.Length & ~1);
			int end = s.IndexOf('\0');
			return end >= 0 ? s.Substring(0, end) : s;
		}

		#endregion

		#region Defaults

		public virtual void SetToDefault()
		{
			// Clears the flags first, then applies the default text, which resets D3DHexValue
			// through XMLProperty. When there is no default, the current value stays.
			Overridden = false;
			IsPredefined = false;
			IsPrevented = false;
			ModificationPrevented = false;
			string def = GetDefaultDefaultValue();
			if (def != null)
				XMLProperty = def;
		}

		public virtual void SetToBestQuality()
		{
			SetToDefault();
		}

		#endregion

		#region Summaries and warnings

		public virtual string GetSummary(bool bAlways, Settings curSettings)
		{
			// The value always appears as eight hex digits, so 3 shows as ": 0x00000003" after the
			// label.
			if (Overridden || bAlways)
				return XMLPropertyName + ": " + uintToXMLString(D3DHexValue);
			return "";
		}

		public virtual string GetRTFSummary(Settings curSettings)
		{
			if (Overridden)
				return @"\b " + XMLPropertyName + @":\b0  " + uintToXMLString(D3DHexValue);
			return "";
		}

		public virtual bool OverrideWarning()
		{
			return true;
		}

		public bool OverrideD3DBugWarning()
		{
			// Returns true only when the user answers Yes.
			return MessageBox.Show(Texts.OverrideD3DBugWarning, "nHancer", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes;
		}

		#endregion

		#region Equality

		public override bool Equals(object cmp)
		{
			Setting s = cmp as Setting;
			// The runtime type and the value must match. The flags are also compared only when
			// both settings belong to profiles. Against the global settings, the value alone
			// decides.
			if (s == null || GetType() != s.GetType() || D3DHexValue != s.D3DHexValue)
				return false;
			if (!Settings.IsBaseSetting && !s.Settings.IsBaseSetting)
				return Overridden == s.Overridden && IsPrevented == s.IsPrevented && IsPredefined == s.IsPredefined;
			return true;
		}

		public override int GetHashCode()
		{
			// Hashes on the setting type alone. Equal settings share a runtime type, and each
			// subclass shown here passes one fixed SettingType.
			return (int)type;
		}

		#endregion
	}
}
