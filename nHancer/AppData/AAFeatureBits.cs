using nHancerNVAPIWrapper;

namespace nHancer.AppData {
    /// <summary>
    /// This is the anti-aliasing feature bits setting.
    /// </summary>
    public class AAFeatureBits : nHancer.AppData.Setting
    {

        /// <summary>
        /// Clone this object.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // This class holds no fields of its own, so the base copy constructor carries all of
            // its state.
            return new AAFeatureBits(this);
        }

        /// <summary>
        /// copy ctor
        /// </summary>
        public AAFeatureBits(AAFeatureBits src)
            : base(src)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        public AAFeatureBits(Settings settings) : base(SettingType.AAFeatureBits, settings)
        {
            // default settings
            // this setting can only be set to defaults by the user so Enabled is not set
            this.D3DHexValue = 0;
        }

        /// <summary>
        /// the registry key
        /// </summary>
        protected override string D3DRegKey
        {
            get { return "D3D_32661390"; }
        }

        /// <summary>
        /// override this to indicate this setting supports being overridden with pathed executables. Default is false for this property.
        /// </summary>
        public override bool SupportsPathedExecutables
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// the xml property name
        /// </summary>
        protected override string XMLPropertyName
        {
            get { return "aa_feature_bits"; }
        }

        /// <summary>
        /// Indicates which (if any) radio button choice is currently used. Return -1 for none.
        /// </summary>
        public override int RadioButtonIndex
        {
            get
            {
                // Always 0; the setter below discards what it is given.
                return 0;
            }
            set
            {
                // do nothing
            }
        }

        /// <summary>
        /// this summarizes the setting as a string. If bAlways is true, the value is returned whether or not this
        /// setting is enabled. Otherwise, if disabled, returns the empty string.
        /// </summary>
        /// <returns></returns>
        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            // With bAlways set, a value of 0 that is not overridden still yields the empty string,
            // so a zero shows only when overridden.
            if (Overridden || (bAlways && this.D3DHexValue != 0))
            {
                // Hex without prefix or padding, so 0x1A2 shows as "1a2", unlike the "0x00000000"
                // form of the default.
                return Texts.SetDescrAAFeatureBits + this.D3DHexValue.ToString("x");
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// this summarizes the setting in RTF DOC format. If the setting isn't enabled, the empty string is returned
        /// </summary>
        /// <returns></returns>
        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
            {
                // In RTF, \b turns bold on and \b0 off; the first space after each ends the
                // control word, so the double space leaves one visible space.
                return "\\b " + Texts.SetDescrAAFeatureBits + "\\b0  " + this.D3DHexValue.ToString("x");
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// returns the default default value
        /// </summary>
        /// <returns></returns>
        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }

    } // class AAFeatureBits

} // namespace
