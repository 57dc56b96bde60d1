/*
 * Maps the multi-core support switch between its stored value and a two-button index, marks it as
 * SLI-related, and describes it as on or off.
 */
namespace nHancer.AppData
{
    // Multiple CPU core support for SLI configurations: radio index 0 = off (0), 1 = on (1).
    // Registry value / nvapps.xml label (assumed names): D3DOGL_MultiCore / multi_core_support.
    public class MultiCPUMode : Setting
    {
        public override object Clone()
        {
            return new MultiCPUMode(this);
        }
        public MultiCPUMode(MultiCPUMode src) : base(src)
        {
        }
        public MultiCPUMode(Settings settings)
            : base(SettingType.MultiCPU, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "D3DOGL_MultiCore"; } }
        protected override string XMLPropertyName { get { return "multi_core_support"; } }
        public override int RadioButtonIndex
        {
            get
            {
                // Stored values 0 and 1 are the index itself; a larger value gives -1 and no
                // button is selected.
                if (D3DHexValue <= 1)
                    return (int)D3DHexValue;
                return -1;
            }
            set
            {
                // Only 0 and 1 are accepted; any other index leaves the value as it was.
                if (value >= 0 && value <= 1)
                    D3DHexValue = (uint)value;
            }
        }
        /// <summary>
        /// The setter is empty, so this property always reads true.
        /// </summary>
        public override bool IsSLISetting
        {
            get { return true; }
            set { }
        }

        private string valueText()
        {
            // Every nonzero value reads as "on", including values that have no matching button.
            return D3DHexValue == 0 ? Texts.SetDescrMultiCPUOff : Texts.SetDescrMultiCPUOn;
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || bAlways)
                return valueText();
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            // Shown only when overridden; the whole text is bold.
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
