/*
 * Keeps a raw driver value with no radio mapping. The summaries show it as unpadded hex. It always
 * reports itself as an SLI setting, so Settings.GetSummary skips it unless includeSLI is set and
 * counts it in IncludesSLISettings.
 */
namespace nHancer.AppData
{
    // SLI stereo blit control bits (hex text TxtSLIStereo).
    // Registry value / nvapps.xml label (assumed names): D3DOGL_SLIStereoBlit / sli_stereo_blit.
    public class SLIStereoMode : Setting
    {
        public override object Clone()
        {
            return new SLIStereoMode(this);
        }
        public SLIStereoMode(SLIStereoMode src) : base(src)
        {
        }
        public SLIStereoMode(Settings settings)
            : base(SettingType.SLIStereo, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "D3DOGL_SLIStereoBlit"; } }
        protected override string XMLPropertyName { get { return "sli_stereo_blit"; } }
        public override int RadioButtonIndex
        {
            get { return 0; }
            set { }
        }
        public override bool IsSLISetting
        {
            // Fixed at true, and the setter discards assignments. A value copied into the base
            // field by copyBaseState is therefore never seen through this property.
            get { return true; }
            set { }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || (bAlways && D3DHexValue != 0))
                return Texts.SetDescrSLIStereo + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
                return @"\b " + Texts.SetDescrSLIStereo + @"\b0  " + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
