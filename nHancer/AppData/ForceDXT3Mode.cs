/*
 * Maps the force-DXT3 switch between its stored value and a two-button index, and describes it as
 * on or off in plain and RTF summaries.
 */
namespace nHancer.AppData
{
    // Force DXT3 texture format: radio/tray index 0 = off (0), 1 = on (1).
    // Registry value / nvapps.xml label (assumed names): D3D_ForceDXT3 / force_dxt3.
    public class ForceDXT3Mode : Setting
    {
        public override object Clone()
        {
            return new ForceDXT3Mode(this);
        }
        public ForceDXT3Mode(ForceDXT3Mode src) : base(src)
        {
        }
        public ForceDXT3Mode(Settings settings)
            : base(SettingType.ForceDXT3, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "D3D_ForceDXT3"; } }
        protected override string XMLPropertyName { get { return "force_dxt3"; } }
        public override int RadioButtonIndex
        {
            get
            {
                // Any stored value above 1 gives -1, so neither button is selected.
                if (D3DHexValue <= 1)
                    return (int)D3DHexValue;
                return -1;
            }
            set
            {
                // Indices other than 0 and 1 are ignored, keeping the stored value.
                if (value >= 0 && value <= 1)
                    D3DHexValue = (uint)value;
            }
        }

        private string valueText()
        {
            // Any nonzero value reads as "on"; for example, 5 shows "on" even though
            // RadioButtonIndex gives -1 for it.
            return D3DHexValue == 0 ? Texts.SetDescrForceDXT3Off : Texts.SetDescrForceDXT3On;
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || bAlways)
                return valueText();
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            // The whole text is bold because there is no separate value part.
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
