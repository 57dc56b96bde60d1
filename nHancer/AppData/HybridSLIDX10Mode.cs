/*
 * Wraps a raw hex value for one D3DOGL key and its XML property, zero by default, marked as an SLI
 * setting and as supporting pathed executables. Summaries show a label with the value in lowercase
 * hex, and only when the setting is overridden or, with bAlways set, when the value is non-zero.
 */
using System.Web.Configuration;

using nHancer.Registry;

namespace nHancer.AppData
{
	public class HybridSLIDX10Mode : Setting
	{
		#region Constructors
		public override object Clone()
		{
			return new HybridSLIDX10Mode( this );
		}

		public HybridSLIDX10Mode(HybridSLIDX10Mode src) : base(src)
		{
			return;
		}

		public HybridSLIDX10Mode(Settings settings) : base(SettingType.HybridSLIDX10, settings )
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
				return "D3DOGL_67207558";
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
				return "hybrid_dx10_rendering_mode";
			}
		}

		/// <summary>
		/// Fixed at 0 with writes ignored, so no button choice stands behind this value.
		/// </summary>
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
			if( Overridden || (bAlways && D3DHexValue != 0))
				return Texts.SetDescrHybridSLIDX10 + D3DHexValue.ToString("x");
			else
				return "";
		}
		public override string GetRTFSummary(Settings curSettings)
		{
			if( Overridden)
				return @"\b " + Texts.SetDescrHybridSLIDX10 + @"\b0  " + D3DHexValue.ToString("x");
			else
				return "";
		}
		                                                                   
        public override string GetDefaultDefaultValue()
		{
			return "0x00000000";
		}

		public override bool IsSLISetting
		{
			// Always true; the setter discards its argument, so this flag stays set.
			get { return true; }
			set {}
		}
#endregion
	}
}
