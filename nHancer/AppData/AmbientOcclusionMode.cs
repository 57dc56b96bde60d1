/*
 * Stores ambient occlusion as two values: the on/off D3DHexValue handled by the base class and a
 * separate flags word. Each registry and XML array member is widened to two entries, with the main
 * value first and the flags second. Reading the flags key or flags property sets AoFlags and marks
 * the setting overridden, while any other key or property goes to the base. Copying, cloning,
 * comparing and resetting all carry the flags along.
 */
using System;

namespace nHancer.AppData
{
    // Ambient occlusion: D3DHexValue 0 = off, 1 = on (ChkBtnAOEnabled); AoFlags = the compatibility flags (ComboAOFlags).
    // Registry values / nvapps.xml labels (assumed names):
    // D3D_AmbientOcclusion / ambient_occlusion_mode and D3D_AmbientOcclusionFlags / ambient_occlusion_flags.
    public class AmbientOcclusionMode : Setting
    {
        /// <summary>
        /// SetRegValue matches this name case-insensitively, whereas FlagsXMLName is matched with
        /// case-sensitive Equals.
        /// </summary>
        private const string FlagsRegKey = "D3D_AmbientOcclusionFlags";
        private const string FlagsXMLName = "ambient_occlusion_flags";

        public override object Clone()
        {
            return new AmbientOcclusionMode(this);
        }
        public AmbientOcclusionMode(AmbientOcclusionMode src) : base(src)
        {
            // The field is assigned directly, so a copy does not pass through the setter that
            // raises Changed.
            aoFlags = src.aoFlags;
        }
        public AmbientOcclusionMode(Settings settings)
            : base(SettingType.AmbientOcclusionMode, settings)
        {
            D3DHexValue = 0;
        }
        public override void CopyFrom(Setting src)
        {
            base.CopyFrom(src);
            // The cast throws InvalidCastException when src is a different Setting subclass.
            AoFlags = ((AmbientOcclusionMode)src).AoFlags;
        }

        public override bool Equals(object cmp)
        {
            // The cast runs only when base.Equals returned true. Two settings that differ only in
            // their flags compare unequal.
            return base.Equals(cmp) && ((AmbientOcclusionMode)cmp).aoFlags == aoFlags;
        }
        public override int GetHashCode()
        {
            // The flags are left out of the hash. This stays consistent with Equals, because equal
            // objects still share the base hash.
            return base.GetHashCode();
        }

        private uint aoFlags;
        public uint AoFlags
        {
            get { return aoFlags; }
            set
            {
                // Writing the current value again leaves Changed untouched.
                if (aoFlags != value)
                {
                    aoFlags = value;
                    Changed = true;
                }
            }
        }

        protected override string D3DRegKey { get { return "D3D_AmbientOcclusion"; } }
        protected override string XMLPropertyName { get { return "ambient_occlusion_mode"; } }
        public override int RadioButtonIndex
        {
            // There are no radio buttons for this setting, so reads give 0 and writes are dropped.
            get { return 0; }
            set { }
        }

        public override string[] RegKeys { get { return new string[] { D3DRegKey, FlagsRegKey }; } }
        public override string[] ReadRegKeys { get { return RegKeys; } }
        /// <summary>
        /// The order matches RegKeys: the main value bytes come first, then the flags converted by
        /// uintToByteArray.
        /// </summary>
        public override byte[][] RegValues { get { return new byte[][] { D3DRegValue, uintToByteArray(aoFlags) }; } }
        public override void SetRegValue(string key, byte[] val)
        {
            if (string.Equals(key, FlagsRegKey, StringComparison.OrdinalIgnoreCase))
            {
                AoFlags = byteArrayToUint(val);
                Overridden = true;
            }
            else
                base.SetRegValue(key, val);
        }

        /// <summary>
        /// The second name is null when aoFlags is 0, while XMLProperties still has a second entry,
        /// so both arrays keep length 2.
        /// </summary>
        public override string[] XMLPropertyNames { get { return new string[] { XMLPropertyName, aoFlags != 0 ? FlagsXMLName : null }; } }
        public override string[] XMLProperties { get { return new string[] { XMLProperty, uintToXMLString(aoFlags) }; } }
        public override string[] DefaultValues { get { return new string[] { base.DefaultValues[0], "0x00000000" }; } }
        /// <summary>
        /// The flags entry reuses the OS type of the main value.
        /// </summary>
        public override string[] OSTypes { get { return new string[] { base.OSTypes[0], base.OSTypes[0] }; } }
        public override string[] XMLItemTypes { get { return new string[] { XMLItemType, XMLItemType }; } }
        public override bool MatchesXMLProperty(string property)
        {
            return base.MatchesXMLProperty(property) || FlagsXMLName.Equals(property);
        }
        public override void SetXMLProperty(string property, string val, string defValue, string os_Type, string itemType)
        {
            if (FlagsXMLName.Equals(property))
            {
                // A null itemType keeps the current XMLItemType.
                AoFlags = xmlStringToUInt(val);
                Overridden = true;
                if (itemType != null)
                    XMLItemType = itemType;
            }
            else
                base.SetXMLProperty(property, val, defValue, os_Type, itemType);
        }

        private string valueText()
        {
            string s = D3DHexValue != 0 ? Texts.SetDescrAOOn : Texts.SetDescrAOOff;
            // The flags are appended in lowercase hex without a prefix; for example, 0x2A adds
            // "2a".
            if (aoFlags != 0)
                s += Texts.SetDescrAOFlags + aoFlags.ToString("x");
            return s;
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || bAlways)
                return Texts.SetDescrAO + valueText();
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
                return @"\b " + Texts.SetDescrAO + @"\b0  " + valueText();
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }

        public override void SetToDefault()
        {
            base.SetToDefault();
            // The flags are cleared through the setter, so Changed is raised if they were nonzero.
            AoFlags = 0;
        }
    }
}
