/*
 * Maps one driver value to a two-state radio choice. Index 0 stores 0 and index 1 stores 1. The
 * summaries show the matching text from Texts, either always or only when the profile overrides
 * the value.
 */
namespace nHancer.AppData
{
    // OpenGL single-backbuffer depth buffer: radio index 0 = disable (0), 1 = enable (1).
    // Registry value / nvapps.xml label (assumed names): OGL_SingleBackDepthBuffer / ogl_single_backdepth_buffer.
    public class OGLSingleBackDepthBufferMode : Setting
    {
        public override object Clone()
        {
            return new OGLSingleBackDepthBufferMode(this);
        }
        public OGLSingleBackDepthBufferMode(OGLSingleBackDepthBufferMode src) : base(src)
        {
        }
        public OGLSingleBackDepthBufferMode(Settings settings)
            : base(SettingType.OGLSingleBackDepthBuffer, settings)
        {
            // The field already starts at 0, so this assignment does not raise Changed. It also
            // agrees with the default string "0x00000000" that the base constructor stored.
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "OGL_SingleBackDepthBuffer"; } }
        protected override string XMLPropertyName { get { return "ogl_single_backdepth_buffer"; } }
        public override int RadioButtonIndex
        {
            get
            {
                // A stored value above 1 (for example 2, read from the registry) returns -1, so it
                // maps to neither button. The setter ignores indexes outside 0..1, so such a value
                // stays until something else replaces it.
                if (D3DHexValue <= 1)
                    return (int)D3DHexValue;
                return -1;
            }
            set
            {
                if (value >= 0 && value <= 1)
                    D3DHexValue = (uint)value;
            }
        }

        private string valueText()
        {
            // Every nonzero value, not only 1, reads as the enable text.
            return D3DHexValue == 0 ? Texts.SetDescrOGLSingleBackDepthBufferDisable : Texts.SetDescrOGLSingleBackDepthBufferEnable;
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || bAlways)
                return valueText();
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
                return @"\b " + valueText() + @"\b0  ";
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
