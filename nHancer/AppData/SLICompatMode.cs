/*
 * Holds one setting made of two unsigned words: the inherited D3DHexValue, whose low three bits
 * pick a rendering mode and whose other bits act as flags, and OGLOpts, a second flag word. Both
 * words are moved to and from two registry values and two XML properties, and both are shown as
 * text summaries. A tray menu index maps onto the mode bits. Any real change to OGLOpts sets
 * Changed, and loading either word from the registry or XML sets Overridden.
 */
using System;

namespace nHancer.AppData
{
    public class SLICompatMode : Setting
    {
        /// <summary>
        /// Default for OGLOpts. RegKeys and XMLPropertyNames only list the second key or property
        /// when OGLOpts differs from this value.
        /// </summary>
        private const uint OGLOptsDef = 65535;

        private uint oglOpts;

        public override object Clone()
        {
            return new SLICompatMode(this);
        }

        /// <summary>
        /// These arrays are filled per slot by SetXMLProperty: slot 0 is the mode property and slot
        /// 1 is the OGLOpts property. CopyFrom does not copy them, so a clone starts with these
        /// initial arrays.
        /// </summary>
        public string[] defaultValues = new string[2] { "0x00000004", "0x0000FFFF" };
        public string[] osTypes = new string[2];
        public string[] xmlItemTypes = new string[2];

        /// <summary>
        /// The base constructor copies the shared state, and CopyFrom then adds OGLOpts.
        /// </summary>
        public SLICompatMode(SLICompatMode src)
            : base(src)
        {
            CopyFrom(src);
        }
        public override void CopyFrom(Setting src)
        {
            base.CopyFrom(src);
            this.OGLOpts = ((SLICompatMode)src).OGLOpts;
        }

        /// <summary>
        /// Starts with mode 4 and OGLOpts at its default, the same values SetToDefault restores.
        /// </summary>
        public SLICompatMode(Settings settings)
            : base(SettingType.SLI, settings)
        {
            D3DHexValue = 4;
            OGLOpts = OGLOptsDef;
        }

        /// <summary>
        /// Compares the base state first, then OGLOpts.
        /// </summary>
        public override bool Equals(object cmp)
        {
            if (!base.Equals(cmp)) { return false; }
            SLICompatMode converted = cmp as SLICompatMode;
            if (converted == null) { return false; }
            return this.OGLOpts.Equals(converted.OGLOpts);
        }

        /// <summary>
        /// OGLOpts is left out of the hash. Objects that differ only in OGLOpts share a hash, which
        /// is allowed.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public uint OGLOpts
        {
            get { return oglOpts; }
            set
            {
                // The equality check keeps Changed from being set when the same value is written
                // again.
                if (oglOpts != value)
                {
                    oglOpts = value;
                    Changed = true;
                }
            }
        }

        protected override string D3DRegKey { get { return "D3DOGL_67207556"; } }

        public override bool SupportsPathedExecutables { get { return true; } }

        /// <summary>
        /// Slot 1 is null when OGLOpts is at its default, unless this setting belongs to the base
        /// settings. RegValues still returns both values, so only the keys decide what is written.
        /// </summary>
        public override string[] RegKeys {
            get
            {
                string[] keys = new string[2];
                keys[0] = D3DRegKey;
                if(OGLOpts != OGLOptsDef || Settings.IsBaseSetting) { keys[1] = "Ogl_18920725"; }
                return keys;
            }
        }

        // Read settings that are in the registry.
        public override string[] ReadRegKeys
        {
            get
            {
                // Both names are always listed, so a stored OGLOpts value is read back even when
                // the current value is the default.
                string[] keys = new string[2];
                keys[0] = D3DRegKey;
                keys[1] = "Ogl_18920725";
                return keys;
            }
        }

        public override byte[][] RegValues
        {
            get
            {
                byte[][] vals = new byte[2][];
                vals[0] = D3DRegValue;
                vals[1] = uintToByteArray(OGLOpts);
                return vals;
            }
        }

        public override void SetRegValue(string key, byte[] val)
        {
            // Matching works on the upper-cased key, so "Ogl_18920725" in any case matches the
            // upper-case literal. A key that matches neither name is ignored and leaves Overridden
            // unchanged.
            string strKey = key.ToUpper();
            if (strKey.Equals(D3DRegKey)) { D3DHexValue = byteArrayToUint(val); Overridden = true; }
            else if (strKey.Equals("OGL_18920725")) { OGLOpts = byteArrayToUint(val); Overridden = true; }
        }

        protected override string XMLPropertyName { get { return "multichip_rendering_mode"; } }
        public override string[] XMLPropertyNames
        {
            get
            {
                string[] props = new string[2];
                props[0] = XMLPropertyName;
                // Slot 1 is left null at the default, in the same way as RegKeys.
                if (OGLOpts != OGLOptsDef) { props[1] = "multichip_ogl_options"; }
                return props;
            }
        }

        public override string[] XMLProperties
        {
            get
            {
                string[] props = new string[2];
                props[0] = XMLProperty;
                props[1] = uintToXMLString(OGLOpts);
                return props;
            }
        }

        public override bool MatchesXMLProperty(string property)
        {
            return property.Equals(XMLPropertyName) || property.Equals("multichip_ogl_options");
        }

        public override string[] DefaultValues { get { return defaultValues; } }
        public override string[] OSTypes { get { return osTypes; } }
        public override string[] XMLItemTypes { get { return xmlItemTypes; } }

        public override void SetXMLProperty(string property, string val, string defValue, string os_Type, string itemType)
        {
            // The index stays -1 for an unknown property, so nothing is marked overridden and no
            // slot is written.
            int index = -1;
            if (property.Equals(XMLPropertyName)) { XMLProperty = val; index = 0; }
            else if (property.Equals("multichip_ogl_options")) { OGLOpts = xmlStringToUInt(val); index = 1; }
            if (index >= 0)
            {
                Overridden = true;
                defaultValues[index] = defValue;
                osTypes[index] = os_Type;
                xmlItemTypes[index] = itemType;
                // A null item type keeps the XMLItemType already stored.
                if (itemType != null)
                {
                    XMLItemType = itemType;
                }
            }
        }
        
        /// <summary>
        /// Only bits 0 to 2 are read or replaced. For example, with D3DHexValue 12 the getter
        /// returns 4, and setting 1 gives (12 &amp; ~7) | 1 = 9.
        /// </summary>
        public uint SLIMode
        {
            get { return D3DHexValue & 0x7; }
            set { D3DHexValue = (D3DHexValue & ~(uint)0x7) | (value & 0x7); }
        }

        public override int RadioButtonIndex
        {
            get { return 0; }
            set { }
        }

        public override int TrayMenuIndex
        {
            get
            {
                // The exact whole value is tested before the mode bits. Its low three bits are 1,
                // so without this test it would report index 3 instead of 4.
                if (this.D3DHexValue == 37945345) return 4;
                switch (SLIMode)
                {
                    case 0x4: return 0;
                    case 0x0: return 1;
                    case 0x2: return 2;
                    case 0x1: return 3;
                    case 0x3: return 5;
                    case 0x6: return 6;
                    case 0x5: return 7;
                    // Mode 7 has no menu entry and returns -1.
                    default: return -1;
                }
            }

            // Index 4 replaces the whole D3DHexValue, while every other index only rewrites the
            // three mode bits and keeps the flags. Indexes outside 0 to 7 are ignored.
            set
            {
                switch (value)
                {
                    case 0: SLIMode = 0x4; break;
                    case 1: SLIMode = 0x0; break;
                    case 2: SLIMode = 0x2; break;
                    case 3: SLIMode = 0x1; break;
                    case 4: this.D3DHexValue = 37945345; break;
                    case 5: SLIMode = 0x3; break;
                    case 6: SLIMode = 0x6; break;
                    case 7: SLIMode = 0x5; break;
                    default: break;
                }
            }
        }

        /// <summary>
        /// Index is a bit position. C# masks an int shift count to five bits, so index 32 tests bit
        /// 0.
        /// </summary>
        public bool GetSLIFlag(int index)
        {
            return !((D3DHexValue & ((uint)(1 << index))) == 0);
        }

        public void SetSLIFlag(int index, bool check)
        {
            uint newVal = this.D3DHexValue;
            if (check) newVal |= ((uint)1 << index);
            else newVal &= ~((uint)1 << index);
            // The value is assigned only on a real change.
            if (newVal != this.D3DHexValue) { this.D3DHexValue = newVal; }
        }

        public bool GetOGLSLIFlag(int index)
        {
            return !((OGLOpts & ((uint)(1 << index))) == 0);
        }

        public void SetOGLSLIFlag(int index, bool check)
        {
            uint newVal = this.OGLOpts;
            if (check) newVal |= ((uint)1 << index);
            else newVal &= ~((uint)1 << index);
            // Writing only on a difference avoids setting Changed through the OGLOpts setter.
            if (newVal != this.OGLOpts) { this.OGLOpts = newVal; }
        }

        /// <summary>
        /// Returns an empty string unless the setting is overridden or bAlways is true. Every mode
        /// except 4 appends D3DHexValue in brackets, and an unlisted mode (7) gets only the
        /// bracketed value.
        /// </summary>
        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || bAlways)
            {
                string str = Texts.SetDescrSLI;
                switch (SLIMode)
                {
                    case 0x0: 
                        str += Texts.SetDescrSLIAuto;
                        str += "[" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x1:
                        str += Texts.SetDescrSLIAFR;
                        str += "[" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x3:
                        str += Texts.SetDescrSLIAFRSFR;
                        str += "[" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x5:
                        str += Texts.SetDescrSLIAFR4Way;
                        str += "[" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x6:
                        str += Texts.SetDescrSLIAFR3Way;
                        str += "[" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x2:
                        str += Texts.SetDescrSLISFR;
                        str += "[" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x4:
                        str += Texts.SetDescrSLISingle;
                        break;
                    default:
                        str += "[" + uintToXMLString(D3DHexValue) + "]";
                        break;
                }
                return str;
            }
            return "";
        }
        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
            {
                // "\b" and "\b0" switch RTF bold on and off around the label. Unlike GetSummary,
                // this ignores bAlways and puts a space before the bracket, except in the default
                // case.
                string str = "\\b " + Texts.SetDescrSLI + "\\b0  ";
                switch (SLIMode)
                {
                    case 0x0:
                        str += Texts.SetDescrSLIAuto;
                        str += " [" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x1:
                        str += Texts.SetDescrSLIAFR;
                        str += " [" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x2:
                        str += Texts.SetDescrSLISFR;
                        str += " [" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x3:
                        str += Texts.SetDescrSLIAFRSFR;
                        str += " [" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x4:
                        str += Texts.SetDescrSLISingle;
                        break;
                    case 0x5:
                        str += Texts.SetDescrSLIAFR4Way;
                        str += " [" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    case 0x6:
                        str += Texts.SetDescrSLIAFR3Way;
                        str += " [" + uintToXMLString(D3DHexValue) + "]";
                        break;
                    default:
                        str += "[" + uintToXMLString(D3DHexValue) + "]";
                        break;
                }
                return str;
            }
            return "";
        }
        public override string GetDefaultDefaultValue()
        {
            return null;
        }
        /// <summary>
        /// Restores the same two values that the Settings constructor sets, after the base reset.
        /// </summary>
        public override void SetToDefault()
        {
            base.SetToDefault();
            D3DHexValue = 4;
            OGLOpts = OGLOptsDef;
        }
        public override bool IsSLISetting
        {
            get { return true; }
            set { }
        }
    }
}
