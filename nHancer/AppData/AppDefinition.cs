/*
 * Models one application profile: its name, a list of executables matched by name, a Settings
 * object that points back to the profile, and metadata flags. A profile is built either directly
 * or from an XML profile entry, and CreateXMLProfileEntry turns it back into one. Property setters
 * raise a local changed flag, and Changed also reports the settings' own flag. ResetChanged clears
 * both, so a freshly loaded profile starts clean. Separate comparisons cover settings, metadata,
 * NV-only settings and executables, and display helpers build an RTF summary, list colours and
 * warnings.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using nHancer.XML;

namespace nHancer.AppData
{
	public class AppDefinition
	{
        /// <summary>
        /// IsBaseProfile treats a profile as the base profile only when its name matches this text
        /// exactly, case included, and it has no executables.
        /// </summary>
        public const string BaseProfileName = "Base Profile";

        private string appName;
		private List<ExecDefinition> executables = new List<ExecDefinition>();
		private Settings settings;
		private bool isBaseSetting;
        private string description;
        private bool manual;
        private string os_type;
        private string itemtype;
        private bool xmlCustomizedFlag;
		private bool changed;
        private bool shadowed;
        private bool foundOnSystem;
        private bool foundOnSystemNew;
        private WarnLevels warnLevel;

		/// <summary>
		/// Settings is created with a back-reference to this profile, so the profile's Changed can
		/// include changes made inside the settings.
		/// </summary>
		public AppDefinition(string appName, bool isBaseSetting)
		{
            this.appName = appName;
		    this.isBaseSetting = isBaseSetting;
            this.settings = new Settings(this);
			this.changed = false;
            this.shadowed = false;
            this.warnLevel = WarnLevels.none;
		}

        /// <summary>
        /// The label is trimmed before it becomes AppName. Each boolean attribute is stored as a
        /// string and counts as true only when it equals bool.ToString(), i.e. "True" with exact
        /// case; null, "true" or any other text gives false.
        /// </summary>
        public AppDefinition(nHancer.XML.NVAppsSchema.FILEPROFILESETPROFILE profile): this(profile.Label.Trim(), false)
        {
            OS_Type = profile.OS_TYPE;
            Itemtype = profile.Itemtype;
            this.Description = profile.Description;
            if (profile.Manual != null && profile.Manual.Equals(true.ToString()))
            {
                this.Manual = true;
            }
            else
            {
                this.Manual = false;
            }
            if (profile.Shadowed != null && profile.Shadowed.Equals(true.ToString()))
            {
                this.Shadowed = true;
            }
            else
            {
                this.Shadowed = false;
            }
            if (profile.FoundOnSystem != null && profile.FoundOnSystem.Equals(true.ToString()))
            {
                this.FoundOnSystem = true;
            }
            else
            {
                this.FoundOnSystem = false;
            }
            if (profile.Customized != null && profile.Customized.Equals(true.ToString()))
            {
                this.XMLCustomizedFlag = true;
            }
            else
            {
                this.XMLCustomizedFlag = false;
            }

            if (profile.APPLICATION != null)
            {
                foreach (nHancer.XML.NVAppsSchema.FILEPROFILESETPROFILEAPPLICATION exe in profile.APPLICATION)
                {
                    // AddExecutable skips names already present, compared without case, so a
                    // repeated label in the XML adds only one entry.
                    this.AddExecutable(new ExecDefinition(this, exe.Label, exe.Launcher));
                }
            }

            Settings settings = this.Settings;
            if (profile.PROPERTY != null && settings != null)
            {
                foreach (nHancer.XML.NVAppsSchema.FILEPROFILESETPROFILEPROPERTY p in profile.PROPERTY)
                {
                    settings.InterpreteXMLProperty(p, true, true);
                }
            }
            // The setters above have marked the profile as changed, so both flags are cleared here
            // and a profile just read from XML does not look edited.
            this.ResetChanged();
        }

		/// <summary>
		/// Executables must match as sets: each list must contain every entry of the other, so
		/// order and duplicates do not matter and names compare without case. Settings count as
		/// equal when they are the same reference, both null included, or when Settings.Equals
		/// accepts them.
		/// </summary>
		public bool EqualsSettings(object cmp, bool ignorePredefFlags)
		{
			AppDefinition cmpAppDef = cmp as AppDefinition;
			if (cmpAppDef == null)
				return false;

			if (!allExecsFound(executables, cmpAppDef.executables))
				return false;
			if (!allExecsFound(cmpAppDef.executables, executables))
				return false;
			if (this.Settings != cmpAppDef.Settings)
            {
                if (this.Settings == null || !this.Settings.Equals(cmpAppDef.Settings, ignorePredefFlags))
                {
                    return false;
                }
            }
				
			return true;
		}

        public bool EqualsMetaData(object cmp, bool ignoreShadow)
        {
            AppDefinition cmpAppDef = cmp as AppDefinition;
            if (cmpAppDef == null)
                return false;
            if (!this.AppName.Equals(cmpAppDef.AppName))
                return false;
            if (this.Description != null && cmpAppDef.Description != null && !this.Description.Equals(cmpAppDef.Description))
                return false;
            if ((this.Description != null && this.Description.Length > 0) != (cmpAppDef.Description != null && cmpAppDef.Description.Length > 0))
                return false;
            if (!ignoreShadow && this.Shadowed != cmpAppDef.Shadowed)
                return false;
            if (this.Manual != cmpAppDef.Manual)
                return false;

            return true;
        }

        /// <summary>
        /// Works like EqualsSettings but skips the executables and compares settings with
        /// EqualsIgnoreNonNVOpts.
        /// </summary>
        public bool EqualsNVSettings(object cmp, bool ignorePredefFlag)
		{
            AppDefinition cmpAppDef = cmp as AppDefinition;
			if (cmpAppDef == null)
				return false;

		    if (this.Settings != cmpAppDef.Settings)
            {
                if (this.Settings == null || !this.Settings.EqualsIgnoreNonNVOpts(cmpAppDef.Settings, ignorePredefFlag))
                {
                    return false;
                }
            }

            return true;
		}

        public bool EqualsNVSettings(object cmp)
        {
            return EqualsNVSettings(cmp, false);
        }

		/// <summary>
		/// Returns a bit mask: 1 when an executable of this profile is missing from cmpAppDef, and
		/// 2 when one of cmpAppDef's is missing here. For example, this {a.exe, b.exe} against
		/// {A.EXE} gives 1, and 0 means the sets match.
		/// </summary>
		public int EqualsExecutables(AppDefinition cmpAppDef)
		{
			int flags = 0;

			if (!allExecsFound(executables, cmpAppDef.executables))
				flags++;
			if (!allExecsFound(cmpAppDef.executables, executables))
				flags+=2;

			return flags;
		}

		public void CopyNonNVOpts(AppDefinition src)
		{
			this.Settings.CopyNonNVOpts(src.Settings);
		}

        /// <summary>
        /// OS_Type, Itemtype and Shadowed are not copied. AppName, Description and Manual go
        /// through setters that mark the profile changed; FoundOnSystem and XMLCustomizedFlag do
        /// not.
        /// </summary>
        public void CopyMeta(AppDefinition src)
        {
            this.AppName = src.AppName;
            if (src.Description != null)
                this.Description = (string)src.Description.Clone();
            else
                this.Description = null;
            this.Manual = src.Manual;
            this.FoundOnSystem = src.FoundOnSystem;
            this.XMLCustomizedFlag = src.XMLCustomizedFlag;
        }

		/// <summary>
		/// With replace the list is emptied first; otherwise names already present, compared
		/// without case, are skipped. Each copy is rebound to this profile, and changed is set even
		/// when nothing was added.
		/// </summary>
		public void CopyExecs(AppDefinition src, bool replace)
		{
			if (replace)
				executables.Clear();

			foreach (ExecDefinition exe in src.Executables)
				if (!executables.Contains(exe))
					executables.Add(new ExecDefinition(this, exe));

			changed = true;
		}

		public void CopyPredefOpts(AppDefinition src, bool replace, bool includeSettings)
		{
            settings.CopyPredefOpts(src.Settings, replace, includeSettings);
		}

		/// <summary>
		/// Merges the predefined options of every other profile in the list. replace applies only
		/// to the first entry actually copied and is then cleared, so later entries add to the
		/// first rather than wiping it. An entry that is this same object is skipped.
		/// </summary>
		public void CopyPredefOpts(System.Collections.ArrayList src, bool replace, bool includeSettings)
		{
			if(src.Count == 0)
				return;

			for(int i = 0; i < src.Count; i++)
                if (this != src[i])
                {
                    CopyPredefOpts(src[i] as AppDefinition, replace, includeSettings);
                    replace = false;
                }
		}

		public void ClearExecs()
		{
			executables.Clear();
		}

		/// <summary>
		/// List.Contains uses ExecDefinition.Equals, so only the executable name counts, without
		/// case, and launchers are ignored.
		/// </summary>
		private static bool allExecsFound(List<ExecDefinition> execList1, List<ExecDefinition> execList2)
		{
			foreach (ExecDefinition exec in execList1)
				if (!execList2.Contains(exec))
					return false;

			return true;
		}

		/// <summary>
		/// Builds the XML entry that the XML constructor reads back.
		/// </summary>
		public nHancer.XML.NVAppsSchema.FILEPROFILESETPROFILE CreateXMLProfileEntry(bool extendedScheme, bool includeExecs, bool includePredefAsExtra, bool includePredefAsStandard, bool onlyPredefsAsExtra, bool suppressPreDefFlag)
		{
			nHancer.XML.NVAppsSchema.FILEPROFILESETPROFILE ret = new nHancer.XML.NVAppsSchema.FILEPROFILESETPROFILE();

            ret.Label = AppName.Trim();
            ret.OS_TYPE = OS_Type;
            ret.Itemtype = Itemtype;

			if (includeExecs)
			{
                ret.APPLICATION = new nHancer.XML.NVAppsSchema.FILEPROFILESETPROFILEAPPLICATION[this.Executables.Count];
				int i=0;
                foreach (AppDefinition.ExecDefinition exe in this.Executables)
				{
                    ret.APPLICATION[i] = new nHancer.XML.NVAppsSchema.FILEPROFILESETPROFILEAPPLICATION();
                    ret.APPLICATION[i].Label = exe.Executable;
                    // A launcher is written only when the main instance reports Rel185DriverFound
                    // and the launcher is non-empty.
                    if (nHancerMain.GetInstance().Rel185DriverFound &&
                        exe.Launcher != null && exe.Launcher.Length > 0)
                    {
                        ret.APPLICATION[i].Launcher = exe.Launcher;
                    }
                    // Each application entry carries the profile's OS_TYPE.
                    ret.APPLICATION[i].OS_TYPE = OS_Type;
					i++;
				}
			}
			// Flags are written as bool.ToString() text, matching the "True" test in the XML
			// constructor. Customized is written from the computed property, not from
			// XMLCustomizedFlag.
			if (extendedScheme)
			{
                ret.Description = Description;
                ret.Manual = Manual.ToString();
                ret.Customized = Customized.ToString();
                ret.Shadowed = Shadowed.ToString();
                ret.FoundOnSystem = FoundOnSystem.ToString();
			}
			else
			{
                // Without the extended scheme the metadata is dropped; FoundOnSystem is not
                // assigned in this branch.
                ret.Description = null;
				ret.Manual = null;
				ret.Customized = null;
                ret.Shadowed = null;
			}

            if (this.Settings != null)
            {
                ret.PROPERTY = this.Settings.CreateXMLProperties(extendedScheme, includePredefAsExtra, includePredefAsStandard, onlyPredefsAsExtra, suppressPreDefFlag);
            }

		    return ret;
		}

        /// <summary>
        /// The hash depends only on AppName, so renaming a profile changes its hash while it sits
        /// in a hashed collection.
        /// </summary>
        public override int GetHashCode()
        {
            return AppName.GetHashCode();
        }
		#region Properties

        public string AppName {
          get { return appName; }
          set { appName = value; Changed = true; }
        }

		/// <summary>
		/// The read-only wrapper stops callers from editing the list directly; use AddExecutable or
		/// RemoveExecutable, which keep the changed flag current.
		/// </summary>
		public ReadOnlyCollection<ExecDefinition> Executables
		{
			get { return executables.AsReadOnly(); }
		}

        public bool HasExecutables
        {
            get { return executables.Count > 0; }
        }

        public void AddExecutable(ExecDefinition exec)
        {
            if (!executables.Contains(exec))
            {
                executables.Add(exec);
                this.Changed = true;
            }
        }

		/// <summary>
		/// The profile is marked changed even when exec was not in the list.
		/// </summary>
		public void RemoveExecutable(ExecDefinition exec)
		{
			executables.Remove(exec);
			this.Changed = true;
		}

		/// <summary>
		/// Replacing Settings does not mark the profile changed.
		/// </summary>
		public Settings Settings {
          get { return settings; }
          set { settings = value;}
        }

		public bool IsBaseSetting {
			get { return isBaseSetting; }
		}

        public string Description {
          get { return description; }
          set { description = value; Changed = true; }
        }

        public bool Manual
        {
            get { return manual; }
            set { manual = value; Changed = true; }
        }

        public string OS_Type
        {
            get { return os_type; }
            set { os_type = value; Changed = true; }
        }

        public string Itemtype
        {
            get { return itemtype; }
            set { itemtype = value; Changed = true; }
        }

        /// <summary>
        /// Computed rather than stored: the profile counts as customized when its settings include
        /// custom values, when it is manual, or when it has a non-empty description.
        /// </summary>
        public bool Customized
        {
            get {
                return (Settings != null && Settings.IncludesCustomSettings) || Manual ||
                    (Description != null && Description.Length > 0);
            }
        }

        /// <summary>
        /// Holds the Customized value read from imported XML, kept apart from the computed
        /// Customized; import views use it instead.
        /// </summary>
        public virtual bool XMLCustomizedFlag
        {
            get { return xmlCustomizedFlag; }
            set { xmlCustomizedFlag = value; }
        }

		public bool OnlyPredefinedSettings {
			get { return Settings != null && Settings.OnlyPredefinedSettings; }
		}

		public bool IncludesPredefinedSettings {
			get { return Settings != null && Settings.IncludesPredefinedSettings; }
		}

        /// <summary>
        /// OS_Type is compared with "Vista" with exact case, or all settings must be Vista-only.
        /// </summary>
        public bool VistaProfile
        {
            get { return OS_Type == "Vista" ||
                (Settings != null && Settings.OnlyVistaSettings); }
        }

        public bool SLIOnlyProfile
        {
            get { return Settings != null && Settings.OnlySLISettings; }
        }

        /// <summary>
        /// The setter writes only the local flag, so setting false leaves Settings.Changed as it
        /// is; ResetChanged clears both.
        /// </summary>
        public bool Changed
        {
          get { return changed || (Settings != null && Settings.Changed); }
          set { changed = value; }
        }

        /// <summary>
        /// The stored flag counts only while the profile is customized. For example, shadowed set
        /// to true on a profile with no custom settings, not manual and with no description reads
        /// as false.
        /// </summary>
        public bool Shadowed
        {
            get { return shadowed && Customized; }
            set { shadowed = value; Changed = true; }
        }

        public bool FoundOnSystem
        {
            get { return foundOnSystem; }
            set { foundOnSystem = value; }
        }

        public bool FoundOnSystemNew
        {
			get { return foundOnSystemNew; }
			set { foundOnSystemNew = value; }
        }

		#endregion

		/// <summary>
		/// Two definitions are equal when their executable names match after ToUpper; the launcher
		/// is ignored, and two null names are equal.
		/// </summary>
		public class ExecDefinition : System.IEquatable<ExecDefinition>
		{
			private AppDefinition container;
			private string executable;
            private string launcher;

			public ExecDefinition(AppDefinition container, string executable, string launcher)
			{
				this.container = container;
				this.executable = executable;
                this.launcher = launcher;
			}

            /// <summary>
            /// Copies name and launcher but binds the copy to the given container, so later edits
            /// mark that profile changed.
            /// </summary>
            public ExecDefinition(AppDefinition container, ExecDefinition src)
            {
                this.container = container;
                this.executable = src.executable;
                this.launcher = src.launcher;
            }

            public bool Equals(ExecDefinition other)
            {
                if (executable != null)
                {
                    if (other.executable == null)
                        return false;
                    if (!executable.ToUpper().Equals(other.executable.ToUpper()))
                        return false;
                }
                else if (other.executable != null)
                {
                    return false;
                }
                return true;
            }

            public AppDefinition Container
            {
                get { return container; }
			}

            public string Executable
			{
                get { return executable; }
                // The nested class writes the container's private changed field directly, so
                // editing an executable marks its profile changed.
                set { executable = value;  container.changed = true; }
            }

			public string Launcher
			{
                get { return launcher; }
                set { launcher = value;  container.changed = true; }
			}
		}

		public void ResetChanged()
        {
          this.changed = false;
          if (this.Settings != null)
              this.Settings.ResetChanged();
        }

        /// <summary>
        /// Clearing Shadowed goes through its setter, so reverting also marks the profile changed.
        /// </summary>
        public void RevertToPredefSettings()
        {
            this.Settings.RevertToPredefSettings();
            this.Shadowed = false;
        }

        /// <summary>
        /// Returns an empty string when there are no settings.
        /// </summary>
        public string GetSummary(bool includeSLI)
        {
            if (this.Settings != null)
                return this.Settings.GetSummary(false, includeSLI);
            return "";
        }

        /// <summary>
        /// Choosing the header: shadowed comes first. Otherwise &amp;&amp; binds tighter than ||,
        /// so in a normal view the computed Customized decides, and in an import view (Import true)
        /// XMLCustomizedFlag decides.
        /// </summary>
        public string GetRTFSummary(bool Import)
        {
            // Fixed RTF prologue with font and colour tables; the header and the summary follow
            // it.
            string retString =
    "{\\rtf1\\ansi\\ansicpg1252\\deff0\\deflang2057{\\fonttbl{\\f0\\fswiss\\fcharset0 Arial;}}{\\colortbl ;\\red0\\green128\\blue128;\\red0\\green0\\blue255;}\\viewkind4\\uc1\\pard\\lang1031\\f0\\fs24 ";

            if (Shadowed)
            {
                retString += string.Format(Texts.DescriptionHeaderShadowed, this.AppName);
            }
            else if (!Import && Customized || Import && XMLCustomizedFlag)
            {
                retString += string.Format(Texts.DescriptionHeaderCustom, this.AppName);
            }
            else
            {
                retString += string.Format(Texts.DescriptionHeaderPreDef, this.AppName);
            }

            if (this.Settings != null)
            {
                retString += "\\fs20\\par\\par " + this.Settings.GetRTFSummary() + "\\par}";
            }

            string newRTFString = "";
            char ch;
            int chInt;
            foreach (char c in retString)
            {
                ch = c;
                if (ch > 255)
                {
                    chInt = ch;
                    newRTFString += "\\u" + chInt.ToString() + " ";
                }
                else
                {
                    newRTFString += ch;
                }
            }

            return newRTFString;
        }

        public WarnLevels WarnLevel
        {
            get { return warnLevel; }
            set { warnLevel = value; }
        }

        /// <summary>
        /// Both tests are needed: a profile named like the base profile but with executables is an
        /// ordinary profile.
        /// </summary>
        public bool IsBaseProfile {
            get { return appName.Equals(BaseProfileName) && Executables.Count == 0; }
        }



        /// <summary>
        /// A warning level always wins. Otherwise the first of Manual, Shadowed and Customized that
        /// is true picks the colour, so a manual profile with a minor warning shows DarkOrange.
        /// </summary>
        public Color ListTextColor
        {
			get
			{
				switch(WarnLevel)
				{
					case WarnLevels.minor: return Color.DarkOrange;
					case WarnLevels.major: return Color.Red;
					default:
						if(Manual) return Color.DarkViolet;
						if(Shadowed) return Color.Blue;
						if(Customized) return Color.DarkCyan;
						return SystemColors.WindowText;
				}
			}
        }

        /// <summary>
        /// Same order as ListTextColor, except that the stored XMLCustomizedFlag replaces the
        /// computed Customized for imported profiles.
        /// </summary>
        public Color ImportListTextColor
        {
            get
            {
                switch(WarnLevel)
                {
                    case WarnLevels.minor: return Color.DarkOrange;
                    case WarnLevels.major: return Color.Red;
                    default:
                        if(Manual) return Color.DarkViolet;
                        if(Shadowed) return Color.Blue;
                        if(XMLCustomizedFlag) return Color.DarkCyan;
                        return SystemColors.WindowText;
                }
            }
        }

        /// <summary>
        /// Warnings from the settings come first. The missing-executables text is used only when
        /// there are no such warnings and the profile is not the base profile, is not manual and
        /// has no executables.
        /// </summary>
        public string GetSettingWarning()
        {
            string warnings = "";

            if (this.Settings != null)
                warnings = this.Settings.GetSettingWarning();
            if (!this.IsBaseProfile)
            {
                if (warnings.Length == 0 && !this.Manual && this.Executables.Count == 0)
                {
                    warnings = nHancer.Texts.ProfileWithoutExes;
                }
            }
            return warnings;
        }
	}

}
