/*
 * Maps a four-level performance and quality choice onto one D3DHexValue, which is written to both
 * the D3D and OpenGL quality-enhancement registry keys and to the image_settings XML property. The
 * radio button index and the hex value translate through four fixed pairs: 0 to 20, 1 to 10, 2 to
 * 0, and 3 to 0xfffffff6. Construction starts at zero, which matches the default string, and
 * SetToBestQuality sets 0xfffffff6 after the base class has run. Both summaries start with a
 * shared prefix text and then add the label for the current level.
 */
using System;

using nHancer.Properties;

namespace nHancer.AppData
{
    public class SysPerfMode : Setting
    {
        public override Object Clone()
        {
            return new SysPerfMode(this);
        }
        public SysPerfMode(SysPerfMode src) : base(src)
        {
        }
        public SysPerfMode(Settings settings)
            : base(SettingType.SysPerformance, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "D3D_QualityEnhancements"; } }
        /// <summary>
        /// RegValues pairs each key with the same D3DRegValue by position, so the D3D and OpenGL
        /// entries always receive identical bytes.
        /// </summary>
        public override string[] RegKeys { get { return new string[] { D3DRegKey, "Ogl_QualityEnhancements" }; } }
        public override byte[][] RegValues { get { return new byte[][] { D3DRegValue, D3DRegValue }; } }
        protected override string XMLPropertyName { get { return "image_settings"; } }
        public override int RadioButtonIndex
        {
            get
            {
                switch (D3DHexValue)
                {
                    case 20:
                        return 0;
                    case 10:
                        return 1;
                    case 0x00000000U:
                        return 2;
                    case 0xfffffff6U:
                        return 3;
                    default:
                        // Values outside the four known levels map to -1, so no radio button
                        // matches.
                        return -1;
                }
            }
            set
            {
                // Indexes other than 0 to 3 match no case and leave D3DHexValue unchanged.
                switch (value)
                {
                    case 0x00000000:
                        D3DHexValue = 20;
                        break;
                    case 0x00000001:
                        D3DHexValue = 10;
                        break;
                    case 0x00000002:
                        D3DHexValue = 0x00000000;
                        break;
                    case 0x00000003:
                        D3DHexValue = 0xfffffff6;
                        break;
                }
            }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || bAlways)
            {
                string s = Texts.SetDescrPerf;
                // An unrecognised value matches no case, so only the prefix is returned; for
                // example, 5 yields just SetDescrPerf.
                switch (D3DHexValue)
                {
                    case 20:
                        s += Texts.SetDescrHiPerf;
                        break;
                    case 10:
                        s += Texts.SetDescrPerf;
                        break;
                    case 0x00000000:
                        s += Texts.SetDescrQuality;
                        break;
                    case 0xfffffff6:
                        s += Texts.SetDescrHiQuality;
                        break;
                }
                return s;
            }
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
            {
                // Only the prefix is wrapped in the RTF bold control words, and the level label
                // after it stays plain; nothing is returned unless Overridden.
                string s = @"\b " + Texts.SetDescrPerf + @"\b0  ";
                switch (D3DHexValue)
                {
                    case 20:
                        s += Texts.SetDescrHiPerf;
                        break;
                    case 10:
                        s += Texts.SetDescrPerf;
                        break;
                    case 0x00000000:
                        s += Texts.SetDescrQuality;
                        break;
                    case 0xfffffff6:
                        s += Texts.SetDescrHiQuality;
                        break;
                }
                return s;
            }
            return "";
        }
        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
        public override void SetToBestQuality()
        {
            base.SetToBestQuality();
            D3DHexValue = 0xfffffff6;
        }
    }
}
