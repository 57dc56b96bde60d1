/*
 * Describes one driver setting held as a raw hex value, written under a single D3D key and XML
 * property, with zero as its default and no choice behind the radio buttons. Its summaries are a
 * label from Texts followed by the value in lowercase hex.
 */
using System.Web.Configuration;

using nHancer.Registry;

namespace nHancer.AppData
{
	public class AAFeatureBitsDX10 : Setting
	{
		#region Constructors
		public override object Clone()
		{
			return new AAFeatureBitsDX10( this );
		}
		public AAFeatureBitsDX10(AAFeatureBitsDX10 src) : base(src)
		{
			return;
		}

		public AAFeatureBitsDX10(Settings settings) : base(SettingType.AAFeatureBitsDX10, settings )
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
				return "D3D_30346756";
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
				return "d3d10_aa_feature_bits";
			}
		}

		/// <summary>
		/// Reads as 0 whatever the value and drops writes, so the radio buttons never change the
		/// value.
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
			// With bAlways set and no override, a value of 0 gives an empty summary, while 0x1a
			// gives the label plus "1a".
			if( Overridden || (bAlways && D3DHexValue != 0))
				return Texts.SetDescrAAFeatureBitsDX10 + D3DHexValue.ToString("x");
			else
				return "";
		}
		public override string GetRTFSummary(Settings curSettings)
		{
			if( Overridden)
				return @"\b " + Texts.SetDescrAAFeatureBitsDX10 + @"\b0  " + D3DHexValue.ToString("x");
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
