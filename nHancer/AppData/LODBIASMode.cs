using System;
using nHancerNVAPIWrapper;

namespace nHancer.AppData
{
    /// <summary>
    /// This is the texture filtering - LOD bias (OpenGL) setting.
    /// </summary>
    public class LODBIASMode : Setting
    {
        
        /// <summary>
        /// Clone this object.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            // No fields of its own, so the base copy constructor carries all the state both
            // registry values derive from.
            return new LODBIASMode(this);
        }

        /// <summary>
        /// copy ctor
        /// </summary>
        public LODBIASMode(LODBIASMode src)
            : base(src)
        { }

        /// <summary>
        /// ctor
        /// </summary>
        public LODBIASMode(Settings settings)
            : base(SettingType.LODBIAS, settings)
        {
            // default settings
            // these settings can only be set to defaults by the user so Enabled is not set
            this.D3DHexValue = 0;
        }

        /// <summary>
        /// the registry key
        /// Given that only a single D3D value exists for this setting, we store in that key the LOD bias value that applies to
        /// both D3D and OpenGL. In the case of OpenGL, we use this value multiplied by two so we keep a continuous -N - N scale
        /// for this setting. Further, we allow the exact fraction specification down to three decimal places; internally it is
        /// scaled by a factor of 8 so -1.000 is stored as -8, for example. 
        /// </summary>
        protected override string D3DRegKey
        {
            get { return "D3D_88481200"; }
        }

        /// <summary>
        /// the xml property name
        /// </summary>
        protected override string XMLPropertyName
        {
            get { return "lod_bias"; }
        }

        /// <summary>
        /// indicates whether this setting belongs to the NVApp set of driver settings or is independent
        /// </summary>
        public override bool IsNVAppsSetting
        {
            get
            {
                return false; // this particular one is stored in NVProfiles dll which we don't access
            }
        }

        /// <summary>
        /// specific to this setting, since we have two reg values to set; the D3D one and the OpenGL one
        /// </summary>
        public override String[] RegKeys
        {
            get
            {
                // A new array is built on every read, so changing the returned array does not
                // change the setting.
                String[] regKeys = new String[2];
                regKeys[0] = this.D3DRegKey;
                // Slot 0 must stay the D3D key and slot 1 the OpenGL key to line up with
                // RegValues.
                regKeys[1] = "Ogl_TexLODBias";
                return regKeys;
            }
        }

        /// <summary>
        /// specific to this setting, since we have two reg values to set; the D3D one and the OpenGL one.
        /// also, we use the value*2 for OpenGL reg value.
        /// </summary>
        public override byte[][] RegValues
        {
            get
            {
                byte[][] regValues = new byte[2][];

                // Index order matches RegKeys: 0 holds the D3D value as stored, 1 the OpenGL value
                // at twice that, so a D3D value of 12 (1.500) is written as 24.
                regValues[0] = this.D3DRegValue;
                // the OpenGL value is some kind of scaled cubing number, I don't understand it -- we'll use *2
                regValues[1] = uintToByteArray(this.D3DHexValue * 2);

                return regValues;
            }
        }

        /// <summary>
        /// Indicates which (if any) radio button choice is currently used. Return -1 for none.
        /// </summary>
        public override int RadioButtonIndex
        {
            get
            {
                // Always 0; the setter discards what it is given.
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
            // The int cast makes the stored value read as signed before dividing by 8, so 12 is
            // summarized as "1.500" and -8 as "-1.000".
            if (this.Overridden || (bAlways && this.D3DHexValue != 0))
            {
                // internally we are storing values from -2048 - +2048. make the conversion here
                double floatValue = (int)D3DHexValue / 8.0;
                return Texts.SetDescrLOADBIAS + floatValue.ToString("0.000");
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
            // Same scaling as GetSummary, always to three decimals, so a stored 1 prints as
            // "0.125"; only an overridden setting gives any text.
            if(this.Overridden)
            {
                // internally we are storing values from -2048 - +2048. make the conversion here
                double floatValue = (int)D3DHexValue / 8.0;
                return "\\b " + Texts.SetDescrLOADBIAS + "\\b0  " + floatValue.ToString("0.000");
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
            // Matches the 0 set in the constructor, a bias of 0.000 for both D3D and OpenGL.
            return "0x00000000";
        }

    } // class LODBIASMode

} // namespace
