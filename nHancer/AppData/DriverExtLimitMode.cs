/*
 * Holds a numeric driver extension limit in the base class's D3DHexValue, with 0 as the default.
 * The registry conversion is not overridden here. The XML property converts through
 * uintToXMLString and xmlStringToUInt, and the summaries print the number in lowercase hex without
 * a prefix.
 */
using nHancerNVAPIWrapper;

namespace nHancer.AppData {
    public class DriverExtLimitMode : Setting {
        public override object Clone() {
            return new DriverExtLimitMode(this);
        }

        /// <summary>
        /// Declares no fields of its own, so nothing beyond base(src) needs copying.
        /// </summary>
        public DriverExtLimitMode(DriverExtLimitMode src) :
            base(src) {
        }

        public DriverExtLimitMode(Settings settings) :
            base(SettingType.DriverExtLimit, settings) {
            // 0x00000000 - no limit
            D3DHexValue = 0;
        }

        protected override string D3DRegKey {
            get { return "Ogl_ExtensionStringVersion"; }
        }

        protected override string XMLPropertyName {
            get { return "ogl_extension"; }
        }

        protected override string XMLProperty {
            get { return uintToXMLString(D3DHexValue); }
            set { D3DHexValue = xmlStringToUInt(value); }
        }

        public override int RadioButtonIndex {
            get { return 0; }
            set { /* no radio buttons */ }
        }

        public override string GetSummary(bool bAlways, Settings curSettings) {
            // With bAlways set, a zero value is still hidden unless it is overridden: 0x1A gives
            // the description plus "1a", while 0 gives "".
            if (Overridden || (bAlways && D3DHexValue != 0))
                return Texts.SetDescrDrvExtLmt + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetRTFSummary(Settings curSettings) {
            if (Overridden)
                return @"\b " + Texts.SetDescrDrvExtLmt + @"\b0  " + D3DHexValue.ToString("x");
            return "";
        }

        public override string GetDefaultDefaultValue() {
            return "0x00000000";
        }
    }
}
