/*
 * Holds the negative LOD bias choice as a hex value stored under a fixed registry key and XML
 * property name. Values 0 and 1 map to radio button indexes, and both summaries read 0 as allow, 1
 * as clamp, and any other value as hex.
 */
using System.Text;

namespace nHancer.AppData
{
	/// <summary>
	/// Settings relating to the Negative LOD BIAS Override and Anisotropis Filtering Mode.
	/// </summary>
	public class NegLODBIASMode : Setting
	{
		
		#region Setting overrides
		
		public override object Clone()
		{
			return new NegLODBIASMode(this);
		}
		
		public NegLODBIASMode(NegLODBIASMode src) : base(src)
		{
		}

		public NegLODBIASMode(Settings settings) : base(SettingType.NegLODBIAS, settings)
		{
			this.D3DHexValue = 0;
		}

		protected override string D3DRegKey { get { return "D3D_16579523"; } }

		protected override string XMLPropertyName { get { return "d3d_negative_lod_bias_status"; } }

		public override int RadioButtonIndex
		{
			get
			{
				// Any other value, such as 5, gives -1, so no radio button is selected.
				return D3DHexValue >= 0 && D3DHexValue <= 1 ? (int)D3DHexValue : -1;
			}
			set
			{
				// Out-of-range indexes are ignored and the stored value stays unchanged.
				if (value >=0 && value <= 1)
				{
					D3DHexValue = (uint)value;
				}
			}
		}

		public override string GetSummary(bool bAlways, Settings curSettings)
		{
			// With bAlways set, a nonzero value gets a summary even when not overridden.
			if (Overridden || (bAlways && D3DHexValue != 0))
			{
				string sDesc = Texts.SetDescrNegLOD;
				switch (D3DHexValue)
				{
					case 0x0000: sDesc += Texts.SetDescrNegLODAllow; break;
					case 0x0001: sDesc += Texts.SetDescrNegLODClamp; break;
					default: sDesc += D3DHexValue.ToString("X"); break;
				}
				return sDesc;
			}
			else
				return "";
		}

		public override string GetRTFSummary(Settings curSettings)
		{
			if (Overridden)
			{
				// \b and \b0 switch RTF bold on and off around the label.
				string sDesc = @"\b " + Texts.SetDescrNegLOD + @"\b0  ";
				switch (D3DHexValue)
				{
					case 0x0000: sDesc += Texts.SetDescrNegLODAllow; break;
					case 0x0001: sDesc += Texts.SetDescrNegLODClamp; break;
					default: sDesc += D3DHexValue.ToString("X"); break;
				}
				return sDesc;
			}
			else
				return "";
		}

		public override string GetDefaultDefaultValue()
		{
			return "0x00000000";
		}
		
		public override void SetToDefault()
		{
			base.SetToDefault();
			// Runs after the base reset and sets the value to 0, the same value the constructor
			// starts with.
			D3DHexValue = 0;
		}

		#endregion
	}
}
