/*
 * Raw hex setting for the key OGL_App_SupportBits and its XML counterpart, zero by default and
 * usable with pathed executables. The radio index is pinned at 0 and writes to it are dropped, and
 * the summaries append the value in lowercase hex to a label.
 */
using System.Web.Configuration;

using nHancer.Registry;

namespace nHancer.AppData
{
	public class OGLCompatBits : Setting
	{
		#region Constructors
		public override object Clone()
		{
			return new OGLCompatBits( this );
		}

		public OGLCompatBits(OGLCompatBits src) : base(src)
		{
			return;
		}

		public OGLCompatBits(Settings settings) : base(SettingType.OGLSupportBits, settings )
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
				return "OGL_App_SupportBits";
			}
		}		

		public override bool SupportsPathedExecutables
		{
			get
			{
				return true;
			}
		}

		protected override string XMLPropertyName
		{
			get
			{
				return "ws_app_support_bits";
			}
		}

		public override int RadioButtonIndex
		{
			get
			{
				return 0;
			}
			set {}
		}

		#endregion
		#region Public methods
		public override string GetSummary(bool bAlways, Settings curSettings)
		{
			// In the plain summary a zero value is hidden unless the setting is overridden; the
			// RTF form needs an override in every case.
			if( Overridden || (bAlways && D3DHexValue != 0))
				return Texts.SetDescrOGLSupport + D3DHexValue.ToString("x");
			else
				return "";
		}
		public override string GetRTFSummary(Settings curSettings)
		{
			if( Overridden)
				return @"\b " + Texts.SetDescrOGLSupport + @"\b0  " + D3DHexValue.ToString("x");
			else
				return "";
		}
		                                                                   
        public override string GetDefaultDefaultValue()
		{
			return "0x00000000";
		}

		#endregion
	}
}
