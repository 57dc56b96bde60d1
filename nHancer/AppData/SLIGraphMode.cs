/*
 * Two-state SLI setting kept as one of two fixed values, with 877871204 as its default and
 * 609506690 as the alternative; the radio buttons and summaries translate between them. It resets
 * itself without calling the base reset, reports false for IsNVAppsSetting and reports true for
 * SupportsAutoProfile.
 */
using System.Web.Configuration;

using nHancer.Registry;

namespace nHancer.AppData
{
	internal class SLIGraphMode : Setting
	{
		#region Constructors
		public override object Clone()
		{
			return new SLIGraphMode( this );
		}

		public SLIGraphMode(SLIGraphMode src) : base(src)
		{
			return;
		}

		public SLIGraphMode(Settings settings) : base(SettingType.SLIGraph, settings )
		{
			D3DHexValue        = 877871204;
			return;
		}
		#endregion

		#region Properties

		protected override string D3DRegKey
		{
			get
			{
				return "D3DOGL_1ee11671";
			}
		}		

		protected override string XMLPropertyName
		{
			get
			{
				return "sli_graph";
			}
		}

		public override int RadioButtonIndex
		{
			get
			{
				// Any value other than the default selects button 1, while the summaries call only
				// 609506690 on, so an unknown value shows as button 1 but reads as off.
				if( D3DHexValue != 877871204) return 1;
				return 0;
			}
            set
			{
				// Any non-zero index picks the alternative value.
				if( value != 0)	D3DHexValue = 609506690;
				else		D3DHexValue = 877871204;
			}
		}
		#endregion
		#region Public methods
		public override string GetSummary(bool bAlways, Settings curSettings)
		{
			if( Overridden || (bAlways))
			{
				if( D3DHexValue == 609506690) return Texts.SetDescrSLIGraphOn;
                return Texts.SetDescrSLIGraphOff;
			}
			else
				return "";
		}
		public override string GetRTFSummary(Settings curSettings)
		{
			if( Overridden)
			{
                if( D3DHexValue == 609506690) return @"\b " + Texts.SetDescrSLIGraphOn + @"\b0  ";
                return @"\b " + Texts.SetDescrSLIGraphOff + @"\b0  ";
			}
			else
				return "";
		}
		                                                                   
		public override string GetDefaultDefaultValue()
		{
			// Returns null rather than a hex string; SetToDefault sets the default value itself.
			return null;
		}
		#endregion

		#region Overrides
		public override void SetToDefault()
		{
			IsPredefined	= false;
			Overridden		= false;
            D3DHexValue = 877871204;
        }

		public override bool IsNVAppsSetting
		{
			get
			{
				return false;
			}
		}

		public override bool SupportsAutoProfile
		{
			get
			{
				return true;
			}
		}

		public override bool IsSLISetting
		{
			get { return true; }
			set {}
		}
		#endregion

	}
}
