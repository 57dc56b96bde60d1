/*
 * Holds the SLI dynamic tiling count as a raw value without radio buttons, flags it as
 * SLI-related, and reports it as a label followed by lowercase hex.
 */
namespace nHancer.AppData
{
    // SLI dynamic tiling: number of tile divisions (hex text TxtDynTiling).
    // Registry value / nvapps.xml label (assumed names): D3DOGL_DynamicTiling / dynamic_tiling.
    public class DynTilingMode : Setting
    {
        public override object Clone()
        {
            return new DynTilingMode(this);
        }
        public DynTilingMode(DynTilingMode src) : base(src)
        {
        }
        public DynTilingMode(Settings settings)
            : base(SettingType.DynTiling, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "D3DOGL_DynamicTiling"; } }
        protected override string XMLPropertyName { get { return "dynamic_tiling"; } }
        public override int RadioButtonIndex
        {
            get { return 0; }
            set { }
        }
        /// <summary>
        /// The setter discards writes, so this property always reads true.
        /// </summary>
        public override bool IsSLISetting
        {
            get { return true; }
            set { }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            // When bAlways is set, a zero count is still left out. A count of 16 shows as the
            // label plus "10", because the number is printed in hex.
            if (Overridden || (bAlways && D3DHexValue != 0))
                return Texts.SetDescrDynTiling + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            // Only overridden values appear here, whatever the plain summary would show.
            if (Overridden)
                return @"\b " + Texts.SetDescrDynTiling + @"\b0  " + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
