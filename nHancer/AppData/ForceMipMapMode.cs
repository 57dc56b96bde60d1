/*
 * Maps the forced-mipmap value between its stored number and a three-button index, and names it as
 * none, bilinear or trilinear in plain and RTF summaries.
 */
namespace nHancer.AppData
{
    // Forced mipmaps: radio index 0 = none (0), 1 = bilinear (1), 2 = trilinear (2).
    // Registry value / nvapps.xml label (assumed names): D3D_ForceMipMaps / force_mipmaps.
    public class ForceMipMapMode : Setting
    {
        public override object Clone()
        {
            return new ForceMipMapMode(this);
        }
        public ForceMipMapMode(ForceMipMapMode src) : base(src)
        {
        }
        public ForceMipMapMode(Settings settings)
            : base(SettingType.ForceMipMap, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "D3D_ForceMipMaps"; } }
        protected override string XMLPropertyName { get { return "force_mipmaps"; } }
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
                // Indices outside 0..2 are ignored and the current value stays.
                if (value >= 0 && value <= 2)
                    D3DHexValue = (uint)value;
            }
        }

        private string valueText()
        {
            switch (D3DHexValue)
            {
                case 0:
                    return Texts.SetDescrMipMapNone;
                case 1:
                    return Texts.SetDescrMipMapBi;
                // The default also covers values above 2, so 7 reads as trilinear even though
                // RadioButtonIndex returns -1.
                default:
                    return Texts.SetDescrMipMapTri;
            }
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || bAlways)
                return valueText();
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            // Shown only when overridden; the text is bold in full.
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
