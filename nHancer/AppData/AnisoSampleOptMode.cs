/*
 * Keeps a two-state value that feeds a D3D key and an OpenGL key, listed in the same order in
 * RegKeys and RegValues. Radio index 0 or 1 equals the value, the summaries read 0 as off and any
 * other value as on, and best quality sets 0.
 */
using System.Web.Configuration;

using nHancer.Registry;

namespace nHancer.AppData
{
	public class AnisoSampleOptMode : Setting
	{
		#region Constructors
		public override object Clone()
		{
			return new AnisoSampleOptMode( this );
		}

		public AnisoSampleOptMode(AnisoSampleOptMode src) : base(src)
		{
			return;
		}

		public AnisoSampleOptMode(Settings settings) : base(SettingType.AnisoSampleOpt, settings)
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
				return "D3D_30913648";
			}
		}		


		public override string[]	RegKeys
		{
			get
			{
				return new string[] { D3DRegKey, "Ogl_1190801a"};
			}
		}

		public override byte[][]	RegValues
		{
			get
			{
				// When the value is exactly 1 the OpenGL key receives the fixed constant,
				// otherwise 0; this order must match RegKeys.
				return new byte[][] { D3DRegValue,
										Setting.uintToByteArray((D3DHexValue==1)?(0xA95300C4):0)};
			}
		}

		protected override string XMLPropertyName
		{
			get
			{
				return "aniso_sample_optimization";
			}
		}

		public override int RadioButtonIndex
		{
			get
			{
				// Only 0 and 1 are valid button positions; larger values give -1, and writes
				// outside 0..1 are ignored.
				if( D3DHexValue<=1) return (int) D3DHexValue;
				return -1;
			}
			set
			{
				if( value >= 0 && value <= 1)	D3DHexValue = (uint)value;
			}
		}
		#endregion
		#region Public methods
		public override bool OverrideWarning()
		{
			// driver 78.03 or later has solved this issue
			if( nHancerMain.GetInstance().GeForceDriverVersion >= 7803)
				return true;
			// Drivers below version 7803 fall through to the base D3D bug warning, whose result
			// decides the return value.
			return this.OverrideD3DBugWarning();
		}

        public override string GetSummary(bool bAlways, Settings curSettings)
		{
			if( Overridden || (bAlways))
			{
				if( D3DHexValue == 0) return Texts.SetDescrAnisoSamOff;
                return Texts.SetDescrAnisoSamOn;
			}
			else
				return "";
		}
		public override string GetRTFSummary(Settings curSettings)
		{
			if( Overridden)
			{
                if( D3DHexValue == 0) return @"\b " + Texts.SetDescrAnisoSamOff + @"\b0 ";
                return @"\b " + Texts.SetDescrAnisoSamOn + @"\b0 ";
			}
			else
				return "";
		}
		                                                                   
		public override string GetDefaultDefaultValue()
		{
			return "0x00000000";
		}
		#endregion

		#region Overrides

		public override void SetToBestQuality()
		{
			base.SetToBestQuality();
			D3DHexValue = 0;
		}
		#endregion
	}
}
