/*
 * Keeps the trilinear optimization driver setting as a two-state D3DHexValue. It maps that value
 * to the radio buttons, sets it to its best-quality value, and builds plain and RTF summary texts
 * from it.
 */
namespace nHancer.AppData
{
    // Trilinear optimization: radio/tray index 0 = off (0), 1 = on (1).
    // Registry value / nvapps.xml label (assumed names): D3DOGL_TrilinearOpt / trilinear_optimization.
    public class TrilinearOptMode : Setting
    {
        public override object Clone()
        {
            return new TrilinearOptMode(this);
        }
        public TrilinearOptMode(TrilinearOptMode src) : base(src)
        {
        }
        public TrilinearOptMode(Settings settings)
            : base(SettingType.TrilinearOpt, settings)
        {
            // A new setting starts at 0, which is also the value SetToBestQuality and
            // GetDefaultDefaultValue use.
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "D3DOGL_TrilinearOpt"; } }
        protected override string XMLPropertyName { get { return "trilinear_optimization"; } }
        public override int RadioButtonIndex
        {
            get
            {
                // A stored value above 1, e.g. 2, matches no button, so -1 is returned and none
                // shows as checked.
                if (D3DHexValue <= 1)
                    return (int)D3DHexValue;
                return -1;
            }
            set
            {
                // An index outside 0..1 is ignored and leaves the stored value unchanged.
                if (value >= 0 && value <= 1)
                    D3DHexValue = (uint)value;
            }
        }

        public override void SetToBestQuality()
        {
            base.SetToBestQuality();
            // This is set after the base call, so 0 wins whatever the base method assigns.
            D3DHexValue = 0;
        }

        private string valueText()
        {
            return D3DHexValue == 0 ? Texts.SetDescrTriOptOff : Texts.SetDescrTriOptOn;
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || bAlways)
                return valueText();
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            // \b and \b0 turn RTF bold on and off around the value text; with no bAlways flag
            // here, a setting that is not overridden gives an empty string.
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
