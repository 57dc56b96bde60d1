/*
 * Stores a short ASCII string packed into one 32-bit value, with the first character in the low
 * byte. The value is read and written in XML as a decimal number and sent to the registry only
 * when non-zero. VersionString converts between the packed and string forms, and the summaries
 * show the string.
 */
using System.Web.Configuration;

using nHancer.Registry;
using System.Text;

namespace nHancer.AppData
{
	public class OGLVersionMode : Setting
	{
		#region Constructors
		public override object Clone()
		{
			return new OGLVersionMode( this );
		}

		public OGLVersionMode(OGLVersionMode src) : base(src)
		{
			return;
		}

		public OGLVersionMode(Settings settings) : base(SettingType.OGLVersion, settings )
		{
			D3DHexValue        = 0;
			return;
		}
		#endregion

		#region Properties

		protected override string D3DRegKey
		{
			get
			{
				return "OGL_308826";
			}
		}		

		protected override string XMLPropertyName
		{
			get
			{
				return "ogl_version";
			}
		}

		protected override string XMLProperty
		{
			get
			{
				return Setting.uintDecToXMLString(D3DHexValue);
			}
			set
			{
				D3DHexValue = Setting.xmlStringToUIntDec(value);
			}
		}
		public override int       RadioButtonIndex
		{
			get
			{
				return 0;
			}
			set {}
		}
		/// <summary>
		/// A zero value means no string is set, so nothing is written.
		/// </summary>
		public override bool      IsToBeWrittenToRegistry
		{
			get
			{
				return (D3DHexValue!=0);
			}
		}
		#endregion
		#region Public methods
		public override string GetSummary(bool bAlways, Settings curSettings)
		{
			if( Overridden || (bAlways && D3DHexValue != 0))
				return Texts.SetDescrOGLVersion + VersionString;
			else
				return "";
		}
		public override string GetRTFSummary(Settings curSettings)
		{
			if( Overridden)
				return @"\b " + Texts.SetDescrOGLVersion + @"\b0  " + VersionString;
			else
				return "";
		}
		public string VersionString
		{
			get
			{
				StringBuilder sb = new StringBuilder();
				uint val = D3DHexValue;
				// Bytes are taken from low to high; once the remaining value is 31 or less nothing
				// more is appended, so 0x3231 gives "12".
				for( int i = 0; i < 4; i++)
				{
					if( val>31 )
						sb.Append( (char)(val & 0xff));
					val >>= 8;
				}
				return sb.ToString();
			}
			set
			{
				uint val = 0;
				// Builds from the fourth character down, shifting each earlier one in below it, so
				// "12" gives 0x3231; characters past the fourth are dropped.
				for( int i=3; i>=0 ; i--)
				{
					val <<= 8;
					if ( i < value.Length)
						val |= value[i];
				}
				D3DHexValue = val;
			}
		}
		                                                                   
        public override string GetDefaultDefaultValue()
		{
			return "0";
		}
		#endregion
	}
}
