/*
 * Maps the OpenGL multi-display mode between its stored value and a three-button index, and names
 * it as compatibility, multi-display or single-display in plain and RTF summaries.
 */
namespace nHancer.AppData
{
    // OpenGL multi-display/multi-GPU mode: radio index 0 = compatibility (0), 1 = multi-display performance (1), 2 = single-display performance (2).
    // Registry value / nvapps.xml label (assumed names): OGL_MultiDisplayMode / ogl_multidisplay_mode.
    public class OGLMultiDisplayMode : Setting
    {
        public override object Clone()
        {
            return new OGLMultiDisplayMode(this);
        }
        public OGLMultiDisplayMode(OGLMultiDisplayMode src) : base(src)
        {
        }
        public OGLMultiDisplayMode(Settings settings)
            : base(SettingType.OGLMultiDispMode, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "OGL_MultiDisplayMode"; } }
        protected override string XMLPropertyName { get { return "ogl_multidisplay_mode"; } }
        public override int RadioButtonIndex
        {
            get
            {
                // Values 0 to 2 are used directly as the index; anything larger gives -1.
                if (D3DHexValue <= 2)
                    return (int)D3DHexValue;
                return -1;
            }
            set
            {
                // An index outside 0..2 is ignored and the stored value stays.
                if (value >= 0 && value <= 2)
                    D3DHexValue = (uint)value;
            }
        }

        private string valueText()
        {
            switch (D3DHexValue)
            {
                case 0:
                    return Texts.SetDescrOGLMultiDisplMdCompat;
                case 1:
                    return Texts.SetDescrOGLMultiDisplMdMulti;
                // The default covers 2 and every larger value, so 9 is described as single-display
                // even though no button matches it.
                default:
                    return Texts.SetDescrOGLMultiDisplMdSingle;
            }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            // With bAlways, the mode is described even when it is not overridden, including the
            // default 0.
            if (Overridden || bAlways)
                return valueText();
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            // Only overridden values appear, with the whole text in bold.
            if (Overridden)
                return @"\b " + valueText() + @"\b0  ";
            return "";
        }

        /// <summary>
        /// This matches the value 0 set in the constructor, which is the compatibility mode.
        /// </summary>
        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
