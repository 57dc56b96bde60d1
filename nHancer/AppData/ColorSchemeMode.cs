/*
 * Keeps one color scheme name as a string-valued Setting and exposes it in three ways: the
 * ColorScheme property, a registry byte value through stringToByteArray and byteArrayToString, and
 * an XML property string. Both storage views write through ColorScheme, so loading a value that
 * differs from the current one sets Changed. Cloning builds a new instance through the copy
 * constructor, which ends in CopyFrom to copy the name.
 */
using System;
using nHancerNVAPIWrapper;

namespace nHancer.AppData {
    public class ColorSchemeMode : Setting {
        #region ICloneable

        public override object Clone() {
            return new ColorSchemeMode(this);
        }

        public ColorSchemeMode(ColorSchemeMode src) :
            base(src) {
            CopyFrom(src);
        }

        #endregion

        #region ICloneable copy

        public override void CopyFrom(Setting src) {
            base.CopyFrom(src);
            // The cast throws InvalidCastException if src is a different Setting subtype, so src
            // must be a ColorSchemeMode.
            colorScheme = ((ColorSchemeMode)src).colorScheme;
        }

        #endregion

        public ColorSchemeMode(Settings settings) :
            base(SettingType.ColorScheme, settings) {
            // Starts empty, the same value that GetDefaultDefaultValue returns and SetToDefault
            // assigns.
            colorScheme = "";
        }

        #region Equals / GetHashCode

        public override bool Equals(object cmp) {
            if (!base.Equals(cmp))
                return false;
            ColorSchemeMode src = cmp as ColorSchemeMode;
            if (src == null)
                return false;
            // String == is ordinal and case-sensitive, so "Default" and "default" count as
            // different schemes.
            return ColorScheme == src.ColorScheme;
        }

        //######## READ THIS BEFORE CHANGING ##########
        //  Whenever you override Equals(), you must also
        //  override the GetHashCode() method. Objects that
        //  are equal, must have the same hashcode!
        //  see C# language specification 9.2.5 chapter "object.GetHashCode()"
        public override int GetHashCode() {
            // Only ColorScheme is hashed; any two objects Equals accepts share the same
            // ColorScheme, so their hashes match.
            return ColorScheme.GetHashCode();
        }

        #endregion

        #region ColorScheme

        public string ColorScheme {
            get { return colorScheme; }
            set {
                // Assigning the current value leaves Changed alone, so re-reading an unchanged
                // registry or XML value does not mark the setting as modified.
                if (colorScheme != value) {
                    colorScheme = value;
                    Changed = true;
                }
            }
        }

        #endregion

        #region Setting members

        #region VistaProfile

        protected override string D3DRegKey {
            get { return "Color_Profile"; }
        }

        protected override string XMLPropertyName {
            get { return "color_profile"; }
        }

        protected override string XMLProperty {
            get { return ColorScheme; }
            set { ColorScheme = value; }
        }

        protected override byte[] D3DRegValue {
            get { return stringToByteArray(ColorScheme); }
            set { ColorScheme = byteArrayToString(value); }
        }

        #endregion

        public override int RadioButtonIndex {
            get { return 0; }
            set { /* no radio buttons */ }
        }

        public override string GetSummary(bool bAlways, Settings curSettings) {
            if (Overridden || bAlways)
                return Texts.SetDescrColScheme + ColorScheme;
            return "";
        }

        public override string GetRTFSummary(Settings curSettings) {
            if (Overridden)
                return @"\b " + Texts.SetDescrColScheme + @"\b0  " + ColorScheme;
            return "";
        }

        public override string GetDefaultDefaultValue() {
            return "";
        }

        public override void SetToDefault() {
            base.SetToDefault();
            ColorScheme = "";
        }

        #endregion

        #region Data members

        private string colorScheme;

        #endregion
    }
}
