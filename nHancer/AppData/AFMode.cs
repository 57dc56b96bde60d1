/*
 * Keeps the anisotropic filtering value in D3DHexValue and converts it both ways to a radio-button
 * index through a fixed level table. It also builds the plain and RTF summary lines, where 0 and 1
 * get their own texts.
 */
using System;

namespace nHancer.AppData
{
    // Anisotropic filtering level: 0 = application-controlled, 1 = off, else the level (2x ... 16x).
    // Registry value / nvapps.xml label (assumed names): D3DOGL_AnisoLevel / aniso_level.
    public class AFMode : Setting
    {
        /// <summary>
        /// The array position is the radio-button index. For example, value 8 gives index 5, and
        /// index 7 gives value 16.
        /// </summary>
        private static readonly uint[] levels = { 0, 1, 2, 4, 6, 8, 12, 16 };

        public override object Clone()
        {
            return new AFMode(this);
        }
        public AFMode(AFMode src) : base(src)
        {
        }
        public AFMode(Settings settings)
            : base(SettingType.AnisoFiltering, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "D3DOGL_AnisoLevel"; } }
        protected override string XMLPropertyName { get { return "aniso_level"; } }
        public override int RadioButtonIndex
        {
            get
            {
                // A value that is not in the table, such as 3, gives -1, so no button matches it.
                return Array.IndexOf(levels, D3DHexValue);
            }
            set
            {
                // An index outside 0..7 is ignored and the current value stays unchanged.
                if (value >= 0 && value < levels.Length)
                    D3DHexValue = levels[value];
            }
        }

        private string levelText()
        {
            if (D3DHexValue == 1)
                return Texts.SetDescrOff;
            // Value 12 yields "12x". Value 0 never reaches this line from the summaries, because
            // they test for it first.
            return D3DHexValue + "x";
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            if (Overridden || bAlways)
            {
                if (D3DHexValue == 0)
                    return Texts.SetDescrNoCPLAF;
                // With bAlways set, a setting that is not overridden is still described.
                return Texts.SetDescrAF + levelText();
            }
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
            {
                if (D3DHexValue == 0)
                    return @"\b " + Texts.SetDescrNoCPLAF + @"\b0  ";
                // Only the label is bold; the level text follows the \b0 reset.
                return @"\b " + Texts.SetDescrAF + @"\b0  " + levelText();
            }
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
