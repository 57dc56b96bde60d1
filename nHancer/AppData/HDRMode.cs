/*
 * Models an on/off setting of type SettingType.HDR that is stored under its D3D registry key and
 * the hdr_lighting XML property, and is flagged as an NVApps setting. Its whole state is the
 * single D3DHexValue: zero means off, and 0x1F is the value that turning it on, construction and
 * SetToDefault all write. The radio button index and both summaries are read from that value.
 */
using System;

using nHancer.Properties;

namespace nHancer.AppData
{
    public class HDRMode : Setting
    {
        public override Object Clone()
        {
            return new HDRMode(this);
        }
        public HDRMode(HDRMode src) : base(src)
        {
        }
        public HDRMode(Settings settings)
            : base(SettingType.HDR, settings)
        {
            D3DHexValue = 0x1F;
        }
        protected override string D3DRegKey { get { return "D3D_95739038"; } }
        protected override string XMLPropertyName { get { return "hdr_lighting"; } }
        public override bool IsNVAppsSetting { get { return true; } }
        public override int RadioButtonIndex
        {
            get
            {
                // Any nonzero value reads as index 1, not only 0x1F, so a stored value such as 0x5
                // still shows as on.
                if (D3DHexValue == 0x00000000U)
                    return 0;
                else
                    return 1;
            }
            set
            {
                // Only index 1 turns it on; every other index, including -1, writes zero.
                if (value == 1)
                    D3DHexValue = 0x1F;
                else
                    D3DHexValue = 0x00000000;
            }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            // Returns an empty string unless the setting is overridden or bAlways asks for the
            // text anyway.
            if (Overridden || bAlways)
            {
                if (D3DHexValue == 0x00000000U)
                    return Texts.SetDescrHDROff;
                else
                    return Texts.SetDescrHDROn;
            }
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
            {
                if (D3DHexValue == 0x00000000U)
                    return @"\b " + Texts.SetDescrHDROff + @"\b0  ";
                 else
                    return @"\b " + Texts.SetDescrHDROn + @"\b0  ";
            }
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x0000001F";
        }
       
        public override void SetToDefault()
        {
            // The base reset runs first, so this on value replaces whatever the base leaves in
            // D3DHexValue.
            base.SetToDefault();
            D3DHexValue = 0x1F;
        }
    }
}
