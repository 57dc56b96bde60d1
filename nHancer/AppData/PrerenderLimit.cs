/*
 * Defines two driver settings as Setting subclasses, a pre-render frame limit and a power
 * management mode. Each one supplies the registry value name, the XML property name and a default
 * hex string to the base class, and builds its summary text from D3DHexValue. The copy
 * constructors back Clone. PrerenderLimitMode writes one value under two registry names, while
 * PowerMode maps a two-way radio button choice onto the values 0 and 1.
 */
using System;
using nHancer.Registry;

namespace nHancer.AppData
{
	internal class PrerenderLimitMode : Setting
	{
        public override object Clone()
        {
            return new PrerenderLimitMode(this);
        }

        public PrerenderLimitMode(PrerenderLimitMode src):base(src){}
        public PrerenderLimitMode(Settings settings) : base(SettingType.PrerenderLimit, settings) 
		{
			this.D3DHexValue = 0x00000003; // official value
		}

		protected override string D3DRegKey
		{
			get { return @"D3D_98764205"; }
		}

        protected override string XMLPropertyName
        {
            get { return "max_prerender_frames"; }
        }

        public override bool MatchesXMLProperty(string property)
        {
            // Also accepts "prerender_limit", so XML that uses either property name is matched to
            // this setting.
            return ( property.Equals(XMLPropertyName) || property.Equals("prerender_limit")) ;
        }

        public override bool IsNVAppsSetting
        {
            get { return true; }
        }

        public override string[] RegKeys 
        {
            // Pairs by index with RegValues: the D3D name and the OpenGL name each receive the
            // same value.
            get { return new string[] { D3DRegKey, "Ogl_MaxFramesAllowed" }; }
        }

        public override byte[][] RegValues
        {
            // Both entries are the same D3DRegValue bytes, one for each name in RegKeys.
            get { return new byte[][] { D3DRegValue, D3DRegValue }; }
        } 

        public override int RadioButtonIndex
        {
            get { return 0; }
            // This setting has no radio choice, so assignments are ignored and the getter always
            // reports 0.
            set { ; }
        }

		public override string GetSummary(bool bAlways, Settings curSettings)
		{
            // Shown when overridden, or when bAlways is set and the value is nonzero. The number
            // is appended in decimal, so a value of 3 yields the description text followed by "3".
            if (Overridden || (bAlways && D3DHexValue != 0))
                return Texts.SetDescrPrerenderLimit + D3DHexValue;
			return "";
		}

        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
                return @"\b " + Texts.SetDescrPrerenderLimit + @"\b0  " + D3DHexValue;
            return "";
        }

		public override string GetDefaultDefaultValue()
		{
			return "0x00000003";
		}
	}

    public class PowerMode : Setting
    {
        public override object Clone()
        {
            return new PowerMode(this);
        }

        public PowerMode(PowerMode src):base(src){}
        public PowerMode(Settings settings)
            : base(SettingType.PowerMode, settings)
        {
            this.D3DHexValue = 0;
        }

        protected override string D3DRegKey
        {
            get { return @"D3DOGL_12039265"; }
        }

        protected override string XMLPropertyName
        {
            get { return "power_management_mode"; }
        }

        public override int RadioButtonIndex
        {
            // Any nonzero stored value reads as index 1.
            get { return D3DHexValue == 0 ? 0 : 1; }
            // Index 1 stores 1, and every other index stores 0.
            set { D3DHexValue = (value == 1) ? 1u : 0; }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || bAlways)
                return (D3DHexValue == 0) ? Texts.SetDescrPowerAdaptive : Texts.SetDescrPowerMaximum;
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
                return @"\b " + ((D3DHexValue == 0) ? Texts.SetDescrPowerAdaptive : Texts.SetDescrPowerMaximum) + @"\b0  ";
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
