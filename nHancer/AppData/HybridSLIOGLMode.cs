/*
 * Holds the OpenGL hybrid SLI mode bits as a raw value without radio buttons. It marks them as
 * SLI-related and as supporting pathed executables, and reports them in hex.
 */
namespace nHancer.AppData
{
    // Hybrid SLI mode bits for OpenGL (hex text TxtHybridModeOGL), the counterpart of HybridSLIDX10Mode.
    // Registry value / nvapps.xml label (assumed names): OGL_HybridRenderingMode / hybrid_ogl_rendering_mode.
    public class HybridSLIOGLMode : Setting
    {
        public override object Clone()
        {
            return new HybridSLIOGLMode(this);
        }
        public HybridSLIOGLMode(HybridSLIOGLMode src) : base(src)
        {
        }
        public HybridSLIOGLMode(Settings settings)
            : base(SettingType.HybridSLIOGL, settings)
        {
            D3DHexValue = 0;
        }
        /// <summary>
        /// The OpenGL registry name is still supplied through D3DRegKey, and the value lives in
        /// D3DHexValue like the other settings.
        /// </summary>
        protected override string D3DRegKey { get { return "OGL_HybridRenderingMode"; } }
        protected override string XMLPropertyName { get { return "hybrid_ogl_rendering_mode"; } }
        public override bool SupportsPathedExecutables { get { return true; } }
        public override int RadioButtonIndex
        {
            get { return 0; }
            set { }
        }
        /// <summary>
        /// Writes are dropped, so this property always reads true.
        /// </summary>
        public override bool IsSLISetting
        {
            get { return true; }
            set { }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            // With bAlways, zero is skipped; an overridden value is shown even when it is 0. For
            // example, 0x11 adds "11".
            if (Overridden || (bAlways && D3DHexValue != 0))
                return Texts.SetDescrHybridOGL + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            // Only overridden values appear, and only the label is bold.
            if (Overridden)
                return @"\b " + Texts.SetDescrHybridOGL + @"\b0  " + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
