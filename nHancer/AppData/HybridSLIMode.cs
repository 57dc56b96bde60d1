/*
 * Holds the Direct3D hybrid SLI mode bits as a raw value without radio buttons. It marks them as
 * SLI-related and as supporting pathed executables, and reports them in hex.
 */
namespace nHancer.AppData
{
    // Hybrid SLI mode bits for Direct3D (hex text TxtHybridMode), the counterpart of HybridSLIDX10Mode.
    // Registry value / nvapps.xml label (assumed names): D3D_HybridRenderingMode / hybrid_rendering_mode.
    public class HybridSLIMode : Setting
    {
        public override object Clone()
        {
            return new HybridSLIMode(this);
        }
        public HybridSLIMode(HybridSLIMode src) : base(src)
        {
        }
        public HybridSLIMode(Settings settings)
            : base(SettingType.HybridSLI, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "D3D_HybridRenderingMode"; } }
        protected override string XMLPropertyName { get { return "hybrid_rendering_mode"; } }
        /// <summary>
        /// This returns true, as HybridSLIOGLMode and OGLCompatBits2 also do in this set of
        /// settings.
        /// </summary>
        public override bool SupportsPathedExecutables { get { return true; } }
        public override int RadioButtonIndex
        {
            get { return 0; }
            set { }
        }
        /// <summary>
        /// The setter ignores writes, so this property always reads true.
        /// </summary>
        public override bool IsSLISetting
        {
            get { return true; }
            set { }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            // An overridden value appears even when it is 0. With bAlways, a value is shown only
            // when it is nonzero; for example, 0x3 adds "3".
            if (Overridden || (bAlways && D3DHexValue != 0))
                return Texts.SetDescrHybridSLI + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            // The RTF form lists overridden values only, with the label in bold.
            if (Overridden)
                return @"\b " + Texts.SetDescrHybridSLI + @"\b0  " + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
