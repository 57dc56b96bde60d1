/*
 * Holds the second OpenGL application support bit word as a raw value without radio buttons,
 * allows it for pathed executables, and reports it as a label followed by lowercase hex.
 */
namespace nHancer.AppData
{
    // Second set of OpenGL application support bits (combo ComboCompatBits2).
    // Registry value / nvapps.xml label (assumed names, after OGLCompatBits):
    // OGL_App_SupportBits2 / ws_app_support_bits2.
    public class OGLCompatBits2 : Setting
    {
        public override object Clone()
        {
            return new OGLCompatBits2(this);
        }
        public OGLCompatBits2(OGLCompatBits2 src) : base(src)
        {
        }
        public OGLCompatBits2(Settings settings)
            : base(SettingType.OGLSupportBits2, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "OGL_App_SupportBits2"; } }
        protected override string XMLPropertyName { get { return "ws_app_support_bits2"; } }
        /// <summary>
        /// This returns true here.
        /// </summary>
        public override bool SupportsPathedExecutables { get { return true; } }
        public override int RadioButtonIndex
        {
            // The index is fixed at 0 and writes are ignored; the bits change only through
            // D3DHexValue.
            get { return 0; }
            set { }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            // With bAlways, a zero word is left out, while an overridden zero is still listed. For
            // example, 0x8000 adds "8000".
            if (Overridden || (bAlways && D3DHexValue != 0))
                return Texts.SetDescrOGLSupport2 + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            // The RTF form shows overridden values only, with the label in bold.
            if (Overridden)
                return @"\b " + Texts.SetDescrOGLSupport2 + @"\b0  " + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
