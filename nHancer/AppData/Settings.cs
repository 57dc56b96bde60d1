using System;
using System.Collections.Generic;
using System.Text;
using nHancer.XML.NVAppsSchema;

namespace nHancer.AppData
{
	/// <summary>
	/// The driver settings of one profile (AppDefinition) or, with no AppDefinition, the global settings:
	/// one Setting of each SettingType, indexed by (int)SettingType.
	///
	/// Besides the settings, a profile keeps the nvapps.xml PROPERTY entries that came from NVIDIA
	/// (the predefined values, with their attributes as read) and the properties no setting knows.
	/// They are written back unchanged, so that NVIDIA's values survive when nHancer rewrites nvapps.xml,
	/// and a "shadowed" profile can be written with NVIDIA's original values next to the user's ones.
	///
	/// Itemtype attribute of a PROPERTY: none = NVIDIA's value (predefined by default when read from nvapps.xml),
	/// Setting.ItemTypePreDef = predefined (written so in the extended scheme), Setting.ItemTypePrevented =
	/// predefined and prevented, "" = a value of the user's.
	/// </summary>
	public class Settings
	{
		public const int SettingCount = 37;

		private readonly Setting[] settings;
		private readonly AppDefinition appDefinition;
		private readonly List<FILEPROFILESETPROFILEPROPERTY> predefProperties = new List<FILEPROFILESETPROFILEPROPERTY>();
		private bool changed;

		#region Construction

		/// <summary>
		/// A null owner gives the global settings. Changed is cleared after creation, so a new
		/// collection does not count as changed.
		/// </summary>
		public Settings(AppDefinition owner)
		{
			this.appDefinition = owner;
			this.settings = new Setting[SettingCount];
			for (int i = 0; i < SettingCount; i++)
			{
				// The array index equals the SettingType value, which this[SettingType] relies on.
				settings[i] = createSetting((SettingType)i);
				settings[i].Changed = false;
			}
		}

		private Setting createSetting(SettingType type)
		{
			switch (type)
			{
				case SettingType.SLIGraph: return new SLIGraphMode(this);
				case SettingType.SLI: return new SLICompatMode(this);
				case SettingType.SLIDX10: return new SLIDX10CompatMode(this);
				case SettingType.AntiAliasing: return new AAMode(this);
				case SettingType.AAFeatureBits: return new AAFeatureBits(this);
				case SettingType.AAFeatureBitsDX10: return new AAFeatureBitsDX10(this);
				case SettingType.VSync: return new VSyncMode(this);
				case SettingType.ColorScheme: return new ColorSchemeMode(this);
				case SettingType.SysPerformance: return new SysPerfMode(this);
				case SettingType.AnisoFilterOpt: return new AnisoFilterOptMode(this);
				case SettingType.AnisoSampleOpt: return new AnisoSampleOptMode(this);
				case SettingType.NegLODBIAS: return new NegLODBIASMode(this);
				case SettingType.PrerenderLimit: return new PrerenderLimitMode(this);
				case SettingType.ConfTextureClamp: return new ConfTextClampMode(this);
				case SettingType.OGLSupportBits: return new OGLCompatBits(this);
				case SettingType.DriverExtLimit: return new DriverExtLimitMode(this);
				case SettingType.OGLVersion: return new OGLVersionMode(this);
				case SettingType.LODBIAS: return new LODBIASMode(this);
				case SettingType.HDR: return new HDRMode(this);
				case SettingType.HybridSLIDX10: return new HybridSLIDX10Mode(this);
				case SettingType.OGLMultiMonitorBuffer: return new OGLMultiMonitorBuffer(this);
				case SettingType.PowerMode: return new PowerMode(this);
				case SettingType.AnisoFiltering: return new AFMode(this);
				case SettingType.D3D9ControlBits: return new D3D9ControlBits(this);
				case SettingType.TrilinearOpt: return new TrilinearOptMode(this);
				case SettingType.ForceDXT3: return new ForceDXT3Mode(this);
				case SettingType.ForceMipMap: return new ForceMipMapMode(this);
				case SettingType.OGLSupportBits2: return new OGLCompatBits2(this);
				case SettingType.DynTiling: return new DynTilingMode(this);
				case SettingType.SLIStereo: return new SLIStereoMode(this);
				case SettingType.MultiCPU: return new MultiCPUMode(this);
				case SettingType.OGLThreading: return new OGLThreadingMode(this);
				case SettingType.OGLMultiDispMode: return new OGLMultiDisplayMode(this);
				case SettingType.HybridSLI: return new HybridSLIMode(this);
				case SettingType.HybridSLIOGL: return new HybridSLIOGLMode(this);
				case SettingType.AmbientOcclusionMode: return new AmbientOcclusionMode(this);
				case SettingType.OGLSingleBackDepthBuffer: return new OGLSingleBackDepthBufferMode(this);
				default: throw new ArgumentOutOfRangeException("type");
			}
		}

		#endregion

		#region Access

		public Setting this[int i]
		{
			get { return settings[i]; }
		}

		public Setting this[SettingType type]
		{
			get { return settings[(int)type]; }
		}

		public int Length
		{
			get { return settings.Length; }
		}

		public AppDefinition AppDefinition
		{
			get { return appDefinition; }
		}

		/// <summary>true for the global settings (the values in the display driver's registry key).</summary>
		public bool IsBaseSetting
		{
			get { return appDefinition == null || appDefinition.IsBaseSetting; }
		}

		public bool Changed
		{
			get
			{
				if (changed)
					return true;
				foreach (Setting s in settings)
					if (s.Changed)
						return true;
				return false;
			}
		}

		public void ResetChanged()
		{
			changed = false;
			foreach (Setting s in settings)
				s.Changed = false;
		}

		/// <summary>
		/// Returns the first match in SettingType order, or null when no setting claims the label.
		/// </summary>
		private Setting findSetting(string label)
		{
			foreach (Setting s in settings)
				if (s.MatchesXMLProperty(label))
					return s;
			return null;
		}

		/// <summary>
		/// A setting counts as set when it is overridden or prevented.
		/// </summary>
		private static bool isSet(Setting s)
		{
			return s.Overridden || s.IsPrevented;
		}

		#endregion

		#region nvapps.xml

		/// <summary>
		/// Takes one PROPERTY of a profile: hands it to the setting that matches its label.
		/// A property with Itemtype PreDef/Prevent, or without Itemtype when predefinedByDefault, is NVIDIA's:
		/// the setting is marked predefined and, when keepPredefined, the property is kept as read
		/// (properties no setting knows are always kept).
		/// </summary>
		public void InterpreteXMLProperty(FILEPROFILESETPROFILEPROPERTY p, bool predefinedByDefault, bool keepPredefined)
		{
			if (p == null || p.Label == null)
				return;
			string label = p.Label.Trim();
			string itemType = p.Itemtype;
			// A missing Itemtype counts as NVIDIA's only with predefinedByDefault. An empty
			// Itemtype is always the user's.
			bool predef = Setting.IsPredefinedItemType(itemType) || (itemType == null && predefinedByDefault);

			Setting setting = findSetting(label);
			// Unknown labels are always kept so they are written back. Known NVIDIA values are
			// also kept when keepPredefined, besides going to their setting.
			if (setting == null || (predef && keepPredefined))
			{
				keepProperty(p);
			}
			if (setting != null)
			{
				// A predefined property without a predefined type of its own gets "PreDef". A
				// user's property keeps its type, or gets "" when it has none.
				string settingItemType = predef ? (Setting.IsPredefinedItemType(itemType) ? itemType : Setting.ItemTypePreDef)
				                                : (itemType ?? "");
				setting.SetXMLProperty(label, p.Value, p.Default, p.OS_TYPE, settingItemType);
				// "Prevent" also blocks modification.
				if (itemType != null && itemType.Equals(Setting.ItemTypePrevented))
				{
					setting.IsPrevented = true;
					setting.ModificationPrevented = true;
				}
			}
		}

		private void keepProperty(FILEPROFILESETPROFILEPROPERTY p)
		{
			// A copy, so later edits of p do not reach the kept list. The trimmed label replaces
			// an earlier entry with the same text.
			FILEPROFILESETPROFILEPROPERTY copy = cloneProperty(p);
			copy.Label = p.Label.Trim();
			int idx = indexOfPredefProperty(copy.Label);
			if (idx >= 0)
				predefProperties[idx] = copy;
			else
				predefProperties.Add(copy);
			// Marks the profile changed even when the copy equals the entry it replaced.
			changed = true;
		}

		private int indexOfPredefProperty(string label)
		{
			// Case-sensitive comparison.
			for (int i = 0; i < predefProperties.Count; i++)
				if (predefProperties[i].Label.Equals(label))
					return i;
			return -1;
		}

		private static FILEPROFILESETPROFILEPROPERTY cloneProperty(FILEPROFILESETPROFILEPROPERTY p)
		{
			FILEPROFILESETPROFILEPROPERTY c = new FILEPROFILESETPROFILEPROPERTY();
			c.Label = p.Label;
			c.Value = p.Value;
			c.Itemtype = p.Itemtype;
			c.Default = p.Default;
			c.OS_TYPE = p.OS_TYPE;
			return c;
		}

		/// <summary>
		/// The PROPERTY entries of this profile.
		/// extendedScheme: nHancer's own files (all settings; else settings that are not nvapps.xml settings are left out).
		/// includePredefAsExtra: NVIDIA's values are written as they were read (the kept properties).
		/// includePredefAsStandard: NVIDIA's values are written from the settings (with the current values).
		/// onlyPredefsAsExtra: only the kept properties, all of them (the original entry of a shadowed profile).
		/// suppressPreDefFlag: every value is written as the user's (Itemtype ""), so that it is not read back as NVIDIA's.
		/// Properties a setting does not write and no setting knows are always kept.
		/// </summary>
		public FILEPROFILESETPROFILEPROPERTY[] CreateXMLProperties(bool extendedScheme, bool includePredefAsExtra,
			bool includePredefAsStandard, bool onlyPredefsAsExtra, bool suppressPreDefFlag)
		{
			List<FILEPROFILESETPROFILEPROPERTY> result = new List<FILEPROFILESETPROFILEPROPERTY>();
			// Holds the labels already written. addProperty drops any later property with the same
			// label, so the first source wins: kept NVIDIA values, then the settings, then the
			// remaining kept properties.
			Dictionary<string, bool> written = new Dictionary<string, bool>();

			if (onlyPredefsAsExtra)
			{
				// Writes every kept property, whatever the state of the settings.
				foreach (FILEPROFILESETPROFILEPROPERTY p in predefProperties)
					addProperty(result, written, keptProperty(p, suppressPreDefFlag));
				return result.ToArray();
			}

			// NVIDIA's values as read
			if (includePredefAsExtra)
			{
				foreach (FILEPROFILESETPROFILEPROPERTY p in predefProperties)
					if (keptPropertyStillValid(p))
						addProperty(result, written, keptProperty(p, suppressPreDefFlag));
			}

			foreach (Setting s in settings)
			{
				if (!extendedScheme && !s.IsNVAppsSetting)
					continue;

				if (s.Overridden)
				{
					// A predefined setting is written from its value when includePredefAsStandard
					// is set, or when extras are written but no kept property holds it. Otherwise
					// the kept property, or nothing, stands for it.
					bool skip = s.IsPredefined && !includePredefAsStandard
						&& (!includePredefAsExtra || coveredByKeptProperties(s));
					if (!skip)
						addSettingProperties(result, written, s, s.XMLPropertyNames, s.XMLProperties, s.DefaultValues,
							s.OSTypes, s.XMLItemTypes, suppressPreDefFlag);
				}
				// These extras are written whether or not the setting is overridden.
				addSettingProperties(result, written, s, s.XMLPropertyNamesNonOverridden, s.XMLPropertiesNonOverridden,
					s.DefaultValuesNonOverridden, s.OSTypesNonOverridden, s.XMLItemTypesNonOverridden, suppressPreDefFlag);
			}

			// kept properties the settings did not write (unknown ones, ones a setting matches but ignores)
			foreach (FILEPROFILESETPROFILEPROPERTY p in predefProperties)
				if (!written.ContainsKey(p.Label) && keptPropertyStillValid(p))
					addProperty(result, written, keptProperty(p, suppressPreDefFlag));

			return result.ToArray();
		}

		// a kept property is written unless the setting it belongs to no longer holds NVIDIA's value
		private bool keptPropertyStillValid(FILEPROFILESETPROFILEPROPERTY p)
		{
			Setting s = findSetting(p.Label);
			if (s == null)
				return true;
			// A kept property is also written while its setting is prevented.
			return (s.IsPredefined && s.Overridden) || s.IsPrevented;
		}

		private bool coveredByKeptProperties(Setting s)
		{
			foreach (FILEPROFILESETPROFILEPROPERTY p in predefProperties)
				if (s.MatchesXMLProperty(p.Label))
					return true;
			return false;
		}

		private static FILEPROFILESETPROFILEPROPERTY keptProperty(FILEPROFILESETPROFILEPROPERTY p, bool suppressPreDefFlag)
		{
			FILEPROFILESETPROFILEPROPERTY c = cloneProperty(p);
			// An empty Itemtype makes the value read back as the user's.
			if (suppressPreDefFlag)
				c.Itemtype = "";
			return c;
		}

		private static void addProperty(List<FILEPROFILESETPROFILEPROPERTY> result, Dictionary<string, bool> written,
			FILEPROFILESETPROFILEPROPERTY p)
		{
			// A property with an empty label or no value is never written, and a second one with
			// the same label is dropped.
			if (p.Label == null || p.Label.Length == 0 || p.Value == null || written.ContainsKey(p.Label))
				return;
			written.Add(p.Label, true);
			result.Add(p);
		}

		private static string at(string[] arr, int i)
		{
			// A null or shorter array gives null, which leaves that attribute out.
			return (arr != null && i < arr.Length) ? arr[i] : null;
		}

		private static void addSettingProperties(List<FILEPROFILESETPROFILEPROPERTY> result, Dictionary<string, bool> written,
			Setting s, string[] names, string[] values, string[] defaults, string[] osTypes, string[] itemTypes,
			bool suppressPreDefFlag)
		{
			if (names == null || values == null)
				return;
			for (int i = 0; i < names.Length; i++)
			{
				string name = names[i];
				string value = at(values, i);
				if (name == null || name.Length == 0 || value == null)
					continue;
				FILEPROFILESETPROFILEPROPERTY p = new FILEPROFILESETPROFILEPROPERTY();
				p.Label = name;
				p.Value = value;
				p.Default = at(defaults, i);
				p.OS_TYPE = at(osTypes, i);
				string it = at(itemTypes, i);
				// A predefined setting writes its own predefined type if it has one. Otherwise it
				// writes Prevent when both prevented flags are set, else PreDef. A user's setting
				// never writes a predefined type, and null becomes "".
				if (s.IsPredefined)
				{
					if (suppressPreDefFlag)
						it = "";
					else if (!Setting.IsPredefinedItemType(it))
						it = s.IsPrevented && s.ModificationPrevented ? Setting.ItemTypePrevented : Setting.ItemTypePreDef;
				}
				else if (it == null || Setting.IsPredefinedItemType(it))
				{
					it = "";
				}
				p.Itemtype = it;
				addProperty(result, written, p);
			}
		}

		#endregion

		#region Comparing

		/// <summary>
		/// Same values in every setting that either collection sets (for profiles: overridden or prevented, with the
		/// same flags); ignorePredefFlags: whether a value is NVIDIA's or the user's does not matter.
		/// </summary>
		public bool Equals(Settings other, bool ignorePredefFlags)
		{
			return equals(other, ignorePredefFlags, false);
		}

		public bool EqualsIgnoreNonNVOpts(Settings other, bool ignorePredefFlag)
		{
			return equals(other, ignorePredefFlag, true);
		}

		public override bool Equals(object obj)
		{
			return Equals(obj as Settings, false);
		}

		public override int GetHashCode()
		{
			// A constant, consistent with Equals, but every Settings lands in the same hash
			// bucket.
			return SettingCount;
		}

		private bool equals(Settings other, bool ignorePredefFlags, bool onlyNVOpts)
		{
			if (other == null)
				return false;
			if (ReferenceEquals(this, other))
				return true;
			// When either side is the global settings, every setting is compared, set or not.
			bool compareAll = IsBaseSetting || other.IsBaseSetting;
			for (int i = 0; i < SettingCount; i++)
			{
				Setting a = settings[i];
				Setting b = other.settings[i];
				if (onlyNVOpts && !a.IsNVAppsSetting)
					continue;
				// Settings unset on both sides are skipped, so their leftover values do not
				// matter.
				if (!compareAll && !isSet(a) && !isSet(b))
					continue;
				if (ignorePredefFlags && a.IsPredefined != b.IsPredefined)
				{
					// A clone takes a's predefined flag, so only the value and the other flags are
					// compared, and b stays untouched.
					Setting bb = (Setting)b.Clone();
					bb.IsPredefined = a.IsPredefined;
					if (!a.Equals(bb))
						return false;
				}
				else if (!a.Equals(b))
					return false;
			}
			return true;
		}

		#endregion

		#region Copying

		/// <summary>
		/// Copies values of src into these settings.
		/// includePredefFlags: the copied settings keep src's predefined flags (else they become the user's values).
		/// includeNVOpts / includeNonNVOpts: copy the nvapps.xml settings / the others.
		/// changedOnly: copy only the settings changed in src.
		/// From a profile only the settings it sets are copied; the settings copied into a profile become overridden.
		/// </summary>
		public void CopyFrom(Settings src, bool includePredefFlags, bool includeNVOpts, bool includeNonNVOpts, bool changedOnly)
		{
			if (src == null || ReferenceEquals(src, this))
				return;
			for (int i = 0; i < SettingCount; i++)
			{
				Setting s = src.settings[i];
				Setting d = settings[i];
				bool nv = s.IsNVAppsSetting;
				if ((nv && !includeNVOpts) || (!nv && !includeNonNVOpts))
					continue;
				if (changedOnly && !s.Changed)
					continue;
				// From a profile, unset settings are skipped so they do not overwrite ours.
				if (!src.IsBaseSetting && !isSet(s))
					continue;
				// Setting.CopyFrom marks d changed. In a profile the copy then becomes overridden
				// even if src's setting was only prevented.
				d.CopyFrom(s);
				if (!IsBaseSetting)
					d.Overridden = true;
				// Must follow the copy, because CopyFrom takes over src's item type.
				if (!includePredefFlags && d.IsPredefined)
					d.IsPredefined = false;
			}
		}

		public void CopyNonNVOpts(Settings src)
		{
			if (src == null || ReferenceEquals(src, this))
				return;
			for (int i = 0; i < SettingCount; i++)
			{
				if (!src.settings[i].IsNVAppsSetting)
					settings[i].CopyFrom(src.settings[i]);
			}
		}

		/// <summary>
		/// Takes NVIDIA's values of src: its kept properties (replace: instead of ours) and, with includeSettings,
		/// its predefined settings where ours hold no value of the user's.
		/// </summary>
		public void CopyPredefOpts(Settings src, bool replace, bool includeSettings)
		{
			if (src == null || ReferenceEquals(src, this))
				return;
			// With replace, our kept properties are dropped first. Otherwise src's are added only
			// for labels we do not already keep.
			if (replace)
				predefProperties.Clear();
			foreach (FILEPROFILESETPROFILEPROPERTY p in src.predefProperties)
			{
				if (replace || indexOfPredefProperty(p.Label) < 0)
					keepProperty(p);
			}
			if (includeSettings)
			{
				for (int i = 0; i < SettingCount; i++)
				{
					Setting s = src.settings[i];
					Setting d = settings[i];
					// Here src holds NVIDIA's value for this setting.
					bool srcPredef = (s.IsPredefined && s.Overridden) || s.IsPrevented;
					if (srcPredef)
					{
						// A value of the user's in d is never overwritten.
						if (!d.IsCustomized)
							d.CopyFrom(s);
					}
					else if (replace && d.IsPredefined)
					{
						d.Overridden = false;
						d.IsPredefined = false;
						d.IsPrevented = false;
						d.ModificationPrevented = false;
					}
				}
			}
			// Marks the profile changed even if nothing was copied.
			changed = true;
		}

		/// <summary>All values become the user's: no predefined flags, no kept NVIDIA properties.</summary>
		public void ClearPredef()
		{
			if (predefProperties.Count > 0)
				changed = true;
			predefProperties.Clear();
			foreach (Setting s in settings)
			{
				if (s.IsPredefined)
					s.IsPredefined = false;
				// ModificationPrevented is cleared for every setting, while IsPrevented stays.
				s.ModificationPrevented = false;
			}
		}

		/// <summary>Drops the user's values; NVIDIA's (kept) values of the settings concerned come back.</summary>
		public void RemoveAllNonPredefSettings()
		{
			// Resets first and applies kept values afterwards, and only to the settings reset
			// here. Applying them before SetToDefault would have them cleared again.
			List<Setting> reset = new List<Setting>();
			foreach (Setting s in settings)
			{
				if (s.Overridden && !s.IsPredefined && !s.IsPrevented)
				{
					s.SetToDefault();
					reset.Add(s);
				}
			}
			foreach (FILEPROFILESETPROFILEPROPERTY p in predefProperties)
			{
				Setting s = findSetting(p.Label);
				if (s != null && reset.Contains(s))
					applyKeptProperty(s, p);
			}
		}

		/// <summary>Back to NVIDIA's values: every setting not predefined is reset, the kept values are applied again.</summary>
		public void RevertToPredefSettings()
		{
			foreach (Setting s in settings)
			{
				// Predefined settings are left alone. The loop below then reapplies every kept
				// value, predefined settings included.
				if (!s.IsPredefined && (s.Overridden || s.IsPrevented))
					s.SetToDefault();
			}
			foreach (FILEPROFILESETPROFILEPROPERTY p in predefProperties)
			{
				Setting s = findSetting(p.Label);
				if (s != null)
					applyKeptProperty(s, p);
			}
		}

		private static void applyKeptProperty(Setting s, FILEPROFILESETPROFILEPROPERTY p)
		{
			// A kept property is always applied as NVIDIA's, so a missing or "" type becomes
			// PreDef.
			string it = Setting.IsPredefinedItemType(p.Itemtype) ? p.Itemtype : Setting.ItemTypePreDef;
			s.SetXMLProperty(p.Label, p.Value, p.Default, p.OS_TYPE, it);
			if (it.Equals(Setting.ItemTypePrevented))
			{
				s.IsPrevented = true;
				s.ModificationPrevented = true;
			}
		}

		#endregion

		#region Queries

		public bool IncludesCustomSettings
		{
			get
			{
				foreach (Setting s in settings)
					if (s.IsCustomized)
						return true;
				return false;
			}
		}

		/// <summary>The profile holds NVIDIA values (predefined settings or kept NVIDIA properties, not the user's: Itemtype "").</summary>
		public bool IncludesPredefinedSettings
		{
			get
			{
				foreach (FILEPROFILESETPROFILEPROPERTY p in predefProperties)
					if (p.Itemtype != "")
						return true;
				foreach (Setting s in settings)
					if ((s.IsPredefined && s.Overridden) || s.IsPrevented)
						return true;
				return false;
			}
		}

		public bool OnlyPredefinedSettings
		{
			get { return IncludesPredefinedSettings && !IncludesCustomSettings; }
		}

		/// <summary>Every value the profile holds is for Vista only (OS_TYPE "Vista"), and there is one at least.</summary>
		public bool OnlyVistaSettings
		{
			get
			{
				bool any = false;
				foreach (Setting s in settings)
				{
					// Only overridden settings count; a setting that is only prevented is ignored.
					if (!s.Overridden)
						continue;
					string[] names = s.XMLPropertyNames;
					string[] os = s.OSTypes;
					for (int i = 0; names != null && i < names.Length; i++)
					{
						if (names[i] == null || names[i].Length == 0)
							continue;
						// Exact, case-sensitive "Vista", so a null OS type fails.
						if (!"Vista".Equals(at(os, i)))
							return false;
						any = true;
					}
				}
				foreach (FILEPROFILESETPROFILEPROPERTY p in predefProperties)
				{
					if (!"Vista".Equals(p.OS_TYPE))
						return false;
					any = true;
				}
				// False when the profile holds nothing at all.
				return any;
			}
		}

		public bool IncludesSLISettings
		{
			get
			{
				foreach (Setting s in settings)
					if (isSet(s) && s.IsSLISetting)
						return true;
				return false;
			}
		}

		public bool OnlySLISettings
		{
			get
			{
				bool any = false;
				foreach (Setting s in settings)
				{
					if (!isSet(s))
						continue;
					if (!s.IsSLISetting)
						return false;
					any = true;
				}
				// An empty profile does not count as SLI-only.
				return any;
			}
		}

		#endregion

		#region Summaries

		/// <summary>One line: the summaries of the settings (always: also those not set); SLI ones only with includeSLI.</summary>
		public string GetSummary(bool always, bool includeSLI)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Setting s in settings)
			{
				if (!includeSLI && s.IsSLISetting)
					continue;
				string str = s.GetSummary(always, this);
				if (str == null || str.Length == 0)
					continue;
				if (sb.Length > 0)
					sb.Append(", ");
				sb.Append(str);
			}
			return sb.ToString();
		}

		/// <summary>RTF lines (without header) of the settings the profile sets; the user's values in colour 1.</summary>
		public string GetRTFSummary()
		{
			StringBuilder sb = new StringBuilder();
			foreach (Setting s in settings)
			{
				string str = s.GetRTFSummary(this);
				if (str == null || str.Length == 0)
					continue;
				if (sb.Length > 0)
					sb.Append("\\par ");
				// Colour 1 marks the user's values; it is never used in the global settings.
				if (s.IsCustomized && !IsBaseSetting)
					sb.Append("\\cf1 ").Append(str).Append("\\cf0 ");
				else
					sb.Append(str);
			}
			return sb.ToString();
		}

		/// <summary>Warnings about the values of a profile ("" if none): settings that take no effect in a profile.</summary>
		public string GetSettingWarning()
		{
			if (IsBaseSetting)
				return "";
			StringBuilder sb = new StringBuilder();
			foreach (Setting s in settings)
			{
				// Warns only about overridden settings that are neither in nvapps.xml nor
				// supported by automatic profiles.
				if (!s.Overridden || s.IsNVAppsSetting || s.SupportsAutoProfile)
					continue;
				string text = Texts.SettingNotInProfiles;
				if (text == null || text.Length == 0)
					continue;
				string line;
				try
				{
					// The text may use {0} for the summary and {1} for the type. A malformed
					// pattern falls back to the plain text.
					line = string.Format(text, s.GetSummary(true, this), s.Type);
				}
				catch (FormatException)
				{
					line = text;
				}
				if (sb.Length > 0)
					sb.Append("\n");
				sb.Append(line);
			}
			return sb.ToString();
		}

		#endregion

		#region Defaults

		public void SetToDefault()
		{
			foreach (Setting s in settings)
				markIfChanged(s, s.SetToDefault);
		}

		public void SetToBestQuality()
		{
			foreach (Setting s in settings)
				markIfChanged(s, s.SetToBestQuality);
		}

		// some settings (AAMode) reset their fields directly: a value that changes is to be written all the same
		private static void markIfChanged(Setting s, Action reset)
		{
			uint old = s.D3DHexValue;
			reset();
			// Only the value is compared here; flag changes are marked by their own setters.
			if (s.D3DHexValue != old)
				s.Changed = true;
		}

		#endregion
	}
}
