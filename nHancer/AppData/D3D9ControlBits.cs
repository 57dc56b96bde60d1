/*
 * Holds the Direct3D 9 control-bit word as a raw value without radio buttons, and reports it as a
 * label followed by lowercase hex.
 */
namespace nHancer.AppData
{
    // Direct3D 9 control bits (combo ComboD3D9ControlBits).
    // Registry value / nvapps.xml label (assumed names): D3D_ControlBits / d3d9_control_bits.
    public class D3D9ControlBits : Setting
    {
        public override object Clone()
        {
            return new D3D9ControlBits(this);
        }
        public D3D9ControlBits(D3D9ControlBits src) : base(src)
        {
        }
        public D3D9ControlBits(Settings settings)
            : base(SettingType.D3D9ControlBits, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "D3D_ControlBits"; } }
        protected override string XMLPropertyName { get { return "d3d9_control_bits"; } }
        public override int RadioButtonIndex
        {
            // The index is fixed at 0 and writes are ignored; the value changes only through
            // D3DHexValue.
            get { return 0; }
            set { }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            // With bAlways, a zero value is skipped, so only overridden or nonzero values appear.
            // For example, 0x400 gives the label plus "400".
            if (Overridden || (bAlways && D3DHexValue != 0))
                return Texts.SetDescrD3D9ControlBits + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            // The RTF form ignores bAlways and shows overridden values only, with the label in
            // bold.
            if (Overridden)
                return @"\b " + Texts.SetDescrD3D9ControlBits + @"\b0  " + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
