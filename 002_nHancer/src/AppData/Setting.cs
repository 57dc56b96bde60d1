using System;
using System.Globalization;
using System.Text;
using System.Windows.Forms;

namespace nHancer.AppData
{
	/// <summary>
	/// Abstract base of every driver setting of a profile (or of the global settings).
	///
	/// A setting keeps one 32-bit value (D3DHexValue) that is stored
	///  - in the registry under D3DRegKey (global) or "_exe:" + D3DRegKey (profile, RegistryStorage adds the prefix),
	///    as a 4-byte little-endian REG_BINARY (uintToByteArray/byteArrayToUint);
	///  - in nvapps.xml as PROPERTY Label=XMLPropertyName Value="0x%08X" (uintToXMLString/xmlStringToUInt).
	/// Settings with more than one value override RegKeys/RegValues/XMLPropertyNames/XMLProperties etc.
	///
	/// Flags: Overridden (the profile sets the value, else the global one applies), IsPredefined (the value is
	/// NVIDIA's, i.e. XMLItemType == ItemTypePreDef), IsPrevented / ModificationPrevented (the driver's
	/// "prevented" values, Itemtype == ItemTypePrevented), Changed (not yet saved).
	/// </summary>
	public abstract class Setting : ICloneable
	{
		/// <summary>Itemtype attribute of a predefined (NVIDIA) value.</summary>
		public const string ItemTypePreDef = "PreDef";
		/// <summary>Itemtype attribute of a value NVIDIA prevents from being changed (predefined too).</summary>
		public const string ItemTypePrevented = "Prevent";

		#region Data members

		private readonly SettingType type;
		private Settings settings;
		private bool changed;
		protected bool overridden;
		private bool isPrevented;
		private bool modificationPrevented;
		private bool isSLISetting;
		private string xmlItemType;
		/// <summary>the value (D3D value) of the setting</summary>
		protected uint d3dHexValue;
		/// <summary>Default attribute of the (single) nvapps.xml property</summary>
		protected string defaultValue;
		/// <summary>OS_TYPE attribute of the (single) nvapps.xml property</summary>
		protected string osType;

		#endregion

		#region Constructors

		protected Setting(SettingType type, Settings settings)
		{
			this.type = type;
			this.settings = settings;
			this.defaultValue = GetDefaultDefaultValue();
		}

		/// <summary>Only for the older classes that do not know their collection yet (Settings sets it).</summary>
		protected Setting(SettingType type) : this(type, null)
		{
		}

		/// <summary>Copy constructor: same collection, value and flags as src.</summary>
		protected Setting(Setting src)
		{
			this.type = src.type;
			this.settings = src.settings;
			copyBaseState(src);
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

		/// <summary>Copies value and flags of src (same class); marks this setting changed if anything differs.</summary>
		public virtual void CopyFrom(Setting src)
		{
			if (src == null || ReferenceEquals(src, this))
				return;
			bool differs = d3dHexValue != src.d3dHexValue || overridden != src.overridden
				|| isPrevented != src.isPrevented || modificationPrevented != src.modificationPrevented
				|| !string.Equals(xmlItemType, src.xmlItemType);
			copyBaseState(src);
			if (differs)
				changed = true;
		}

		#endregion

		#region Identity and owner

		public SettingType Type
		{
			get { return type; }
		}

		/// <summary>The collection this setting belongs to.</summary>
		public Settings Settings
		{
			get { return settings; }
			internal set { settings = value; }
		}

		public bool Changed
		{
			get { return changed; }
			set { changed = value; }
		}

		#endregion

		#region Value

		/// <summary>The 32-bit value of the setting.</summary>
		public virtual uint D3DHexValue
		{
			get { return d3dHexValue; }
			set
			{
				if (d3dHexValue != value)
				{
					d3dHexValue = value;
					Changed = true;
				}
			}
		}

		/// <summary>Index of the radio button (or choice) that shows the value; -1 when none fits.</summary>
		public abstract int RadioButtonIndex { get; set; }

		/// <summary>Index of the tray menu item that shows the value (default: the radio button index).</summary>
		public virtual int TrayMenuIndex
		{
			get { return RadioButtonIndex; }
			set { RadioButtonIndex = value; }
		}

		#endregion

		#region Flags

		/// <summary>The profile sets this value itself (else the global value applies).</summary>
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

		/// <summary>Itemtype of the value in nvapps.xml ("PreDef" for NVIDIA's values, "" for the user's).</summary>
		public string XMLItemType
		{
			get { return xmlItemType; }
			set
			{
				if (!string.Equals(xmlItemType, value))
				{
					bool wasPredef = IsPredefinedItemType(xmlItemType);
					xmlItemType = value;
					if (wasPredef != IsPredefinedItemType(value))
						changed = true;
				}
			}
		}

		/// <summary>true for the item types that mark a predefined (NVIDIA) value</summary>
		public static bool IsPredefinedItemType(string itemType)
		{
			return itemType != null && (itemType.Equals(ItemTypePreDef) || itemType.Equals(ItemTypePrevented));
		}

		/// <summary>The value is NVIDIA's (read from nvapps.xml as predefined).</summary>
		public virtual bool IsPredefined
		{
			get { return IsPredefinedItemType(XMLItemType); }
			set
			{
				if (value)
				{
					if (!IsPredefinedItemType(XMLItemType))
						XMLItemType = ItemTypePreDef;
				}
				else
					XMLItemType = "";
			}
		}

		/// <summary>The value is one NVIDIA prevents (it is written to the registry even if not overridden).</summary>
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

		/// <summary>The user may not change the value (unless predefined values may be overridden).</summary>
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

		/// <summary>The profile sets a value of its own (not NVIDIA's).</summary>
		public virtual bool IsCustomized
		{
			get { return Overridden && !IsPredefined; }
		}

		/// <summary>Only profiles have this setting (no global value).</summary>
		public virtual bool IsProfileOnly
		{
			get { return false; }
		}

		/// <summary>The setting only matters with SLI.</summary>
		public virtual bool IsSLISetting
		{
			get { return isSLISetting; }
			set { isSLISetting = value; }
		}

		/// <summary>The setting is one of the driver's nvapps.xml settings (else nHancer keeps it in its own file).</summary>
		public virtual bool IsNVAppsSetting
		{
			get { return true; }
		}

		/// <summary>Executables with a path are allowed for this setting.</summary>
		public virtual bool SupportsPathedExecutables
		{
			get { return false; }
		}

		/// <summary>The setting can be written for a profile as "_exe:" registry values.</summary>
		public virtual bool SupportsAutoProfile
		{
			get { return true; }
		}

		/// <summary>false: the global registry values are deleted instead of written.</summary>
		public virtual bool IsToBeWrittenToRegistry
		{
			get { return true; }
		}

		#endregion

		#region Registry

		/// <summary>Name of the registry value (without "_exe:" prefix); null when the setting has none.</summary>
		protected abstract string D3DRegKey { get; }

		/// <summary>The value as REG_BINARY data.</summary>
		protected virtual byte[] D3DRegValue
		{
			get { return uintToByteArray(D3DHexValue); }
			set { D3DHexValue = byteArrayToUint(value); }
		}

		/// <summary>Names of the registry values that are written (parallel to RegValues).</summary>
		public virtual string[] RegKeys
		{
			get
			{
				if (D3DRegKey == null || D3DRegKey.Length == 0)
					return new string[0];
				return new string[] { D3DRegKey };
			}
		}

		/// <summary>Names of the registry values that are read (each is handed to SetRegValue).</summary>
		public virtual string[] ReadRegKeys
		{
			get
			{
				if (D3DRegKey == null || D3DRegKey.Length == 0)
					return new string[0];
				return new string[] { D3DRegKey };
			}
		}

		/// <summary>Data of the registry values named by RegKeys.</summary>
		public virtual byte[][] RegValues
		{
			get
			{
				if (D3DRegKey == null || D3DRegKey.Length == 0)
					return new byte[0][];
				return new byte[][] { D3DRegValue };
			}
		}

		/// <summary>Takes a value read from the registry (key without prefix); missing values (null) are ignored.</summary>
		public virtual void SetRegValue(string key, byte[] val)
		{
			if (val == null || key == null || D3DRegKey == null)
				return;
			if (string.Equals(key, D3DRegKey, StringComparison.OrdinalIgnoreCase))
			{
				D3DRegValue = val;
				Overridden = true;
			}
		}

		/// <summary>OS_TYPE of each value ("XP", "Vista" or null for both); never null.</summary>
		public virtual string[] OSTypes
		{
			get { return new string[] { osType }; }
		}

		/// <summary>Called before the global values are written; false skips writing them.</summary>
		public virtual bool PreRegSetAction()
		{
			return true;
		}

		/// <summary>Called after the global values were written.</summary>
		public virtual void PostRegSetAction()
		{
		}

		#endregion

		#region nvapps.xml

		/// <summary>Label of the (main) nvapps.xml property.</summary>
		protected abstract string XMLPropertyName { get; }

		/// <summary>The value as nvapps.xml text ("0x%08X").</summary>
		protected virtual string XMLProperty
		{
			get { return uintToXMLString(D3DHexValue); }
			set { D3DHexValue = xmlStringToUInt(value); }
		}

		/// <summary>Labels of the properties written when overridden; a null entry is not written.</summary>
		public virtual string[] XMLPropertyNames
		{
			get { return new string[] { XMLPropertyName }; }
		}

		/// <summary>Values of the properties named by XMLPropertyNames.</summary>
		public virtual string[] XMLProperties
		{
			get { return new string[] { XMLProperty }; }
		}

		/// <summary>Default attributes of the properties named by XMLPropertyNames.</summary>
		public virtual string[] DefaultValues
		{
			get { return new string[] { defaultValue }; }
		}

		/// <summary>Itemtype attributes of the properties named by XMLPropertyNames (as read).</summary>
		public virtual string[] XMLItemTypes
		{
			get { return new string[] { XMLItemType }; }
		}

		/// <summary>Properties written whether the setting is overridden or not (null: none).</summary>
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

		/// <summary>true if this setting reads the nvapps.xml property of that label.</summary>
		public virtual bool MatchesXMLProperty(string property)
		{
			string name = XMLPropertyName;
			return property != null && name != null && name.Length > 0 && property.Equals(name);
		}

		/// <summary>Takes a PROPERTY read from nvapps.xml (one this setting matches); marks it overridden.</summary>
		public virtual void SetXMLProperty(string property, string val, string defValue, string os_Type, string itemType)
		{
			if (!MatchesXMLProperty(property))
				return;
			XMLProperty = val;
			Overridden = true;
			defaultValue = defValue;
			osType = os_Type;
			if (itemType != null)
				XMLItemType = itemType;
		}

		/// <summary>The driver's default of the value, as nvapps.xml text (Default attribute); null if none.</summary>
		public virtual string GetDefaultDefaultValue()
		{
			return null;
		}

		#endregion

		#region Converters

		/// <summary>4-byte little-endian REG_BINARY data of a value.</summary>
		public static byte[] uintToByteArray(uint val)
		{
			return new byte[] { (byte)(val & 0xFF), (byte)((val >> 8) & 0xFF), (byte)((val >> 16) & 0xFF), (byte)((val >> 24) & 0xFF) };
		}

		/// <summary>Value of little-endian REG_BINARY data (up to 4 bytes; null or empty give 0).</summary>
		public static uint byteArrayToUint(byte[] val)
		{
			uint ret = 0;
			if (val == null)
				return 0;
			for (int i = Math.Min(val.Length, 4) - 1; i >= 0; i--)
				ret = (ret << 8) | val[i];
			return ret;
		}

		/// <summary>"0x%08X"</summary>
		public static string uintToXMLString(uint val)
		{
			return "0x" + val.ToString("X8", CultureInfo.InvariantCulture);
		}

		/// <summary>Parses "0x..." (or bare hex digits); anything else gives 0.</summary>
		public static uint xmlStringToUInt(string val)
		{
			if (val == null)
				return 0;
			string s = val.Trim();
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				s = s.Substring(2);
			uint ret;
			if (s.Length > 0 && uint.TryParse(s, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out ret))
				return ret;
			return 0;
		}

		/// <summary>Decimal text (e.g. ogl_version).</summary>
		public static string uintDecToXMLString(uint val)
		{
			return val.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>Parses decimal text ("0x..." is taken as hex); anything else gives 0.</summary>
		public static uint xmlStringToUIntDec(string val)
		{
			if (val == null)
				return 0;
			string s = val.Trim();
			if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
				return xmlStringToUInt(s);
			uint ret;
			if (uint.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out ret))
				return ret;
			int iret;
			if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out iret))
				return unchecked((uint)iret);
			return 0;
		}

		/// <summary>REG_BINARY data of a string: UTF-16LE with a terminating zero (null gives one zero char).</summary>
		public static byte[] stringToByteArray(string val)
		{
			return Encoding.Unicode.GetBytes((val ?? "") + "\0");
		}

		/// <summary>String of REG_BINARY data (UTF-16LE, or single-byte text when it is not), up to the first zero.</summary>
		public static string byteArrayToString(byte[] val)
		{
			if (val == null || val.Length == 0)
				return "";
			string s;
			if (val.Length >= 2 && val[1] == 0 && val[0] != 0 || val.Length >= 2 && val[0] == 0 && val[1] == 0)
				s = Encoding.Unicode.GetString(val, 0, val.Length & ~1);
			else
				s = Encoding.Default.GetString(val);
			int end = s.IndexOf('\0');
			return end >= 0 ? s.Substring(0, end) : s;
		}

		#endregion

		#region Defaults

		/// <summary>The driver's default: not overridden, not predefined, value from GetDefaultDefaultValue().</summary>
		public virtual void SetToDefault()
		{
			Overridden = false;
			IsPredefined = false;
			IsPrevented = false;
			ModificationPrevented = false;
			string def = GetDefaultDefaultValue();
			if (def != null)
				XMLProperty = def;
		}

		/// <summary>Best image quality: the default, which the quality settings change further.</summary>
		public virtual void SetToBestQuality()
		{
			SetToDefault();
		}

		#endregion

		#region Summaries and warnings

		/// <summary>One line of plain text for the profile summary ("" when not overridden, unless bAlways).</summary>
		public virtual string GetSummary(bool bAlways, Settings curSettings)
		{
			if (Overridden || bAlways)
				return XMLPropertyName + ": " + uintToXMLString(D3DHexValue);
			return "";
		}

		/// <summary>An RTF fragment for the profile description ("" when not overridden).</summary>
		public virtual string GetRTFSummary(Settings curSettings)
		{
			if (Overridden)
				return @"\b " + XMLPropertyName + @":\b0  " + uintToXMLString(D3DHexValue);
			return "";
		}

		/// <summary>Asked before a profile overrides the setting; false keeps it un-overridden.</summary>
		public virtual bool OverrideWarning()
		{
			return true;
		}

		/// <summary>Warns about the D3D bug of older drivers; true if the user goes on.</summary>
		public bool OverrideD3DBugWarning()
		{
			DialogResult res = MessageBox.Show(Texts.OverrideD3DBugWarning, "nHancer", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
			return res == DialogResult.Yes;
		}

		#endregion

		#region Equality

		/// <summary>Same class and value; for profile settings also the same override/predefined/prevented flags.</summary>
		public override bool Equals(object cmp)
		{
			Setting s = cmp as Setting;
			if (s == null)
				return false;
			if (ReferenceEquals(this, s))
				return true;
			if (GetType() != s.GetType() || Type != s.Type)
				return false;
			if (D3DHexValue != s.D3DHexValue)
				return false;
			bool thisBase = Settings == null || Settings.IsBaseSetting;
			bool otherBase = s.Settings == null || s.Settings.IsBaseSetting;
			if (!thisBase && !otherBase)
			{
				if (Overridden != s.Overridden || IsPrevented != s.IsPrevented || IsPredefined != s.IsPredefined)
					return false;
			}
			return true;
		}

		public override int GetHashCode()
		{
			return (int)type;
		}

		#endregion

		public override string ToString()
		{
			return type.ToString() + "=" + uintToXMLString(D3DHexValue);
		}
	}
}
