/*
 * Vertical sync setting with three known D3D values, each paired by position with an OpenGL swap
 * interval, plus a separate triple-buffering flag. The D3D value and the flag go to three registry
 * keys, but only the D3D key and the triple-buffer key are read back, since the swap interval
 * follows from the D3D value. In XML the same two parts appear as two properties, and the
 * per-property default, OS type and item type arrays use index 0 for vsync_default and 1 for
 * triple_buffering. Equality also compares the flag.
 */
using System;
using System.Web.Configuration;

using nHancer.Registry;

namespace nHancer.AppData
{
	public class VSyncMode : Setting
	{
        /// <summary>
        /// Indexed like XMLPropertyNames; SetXMLProperty overwrites the entry for whichever
        /// property it receives.
        /// </summary>
        public string[] defaultValues = { "0x60925292", "0x00000000" };
        public string[] osTypes = { null, null };
        public string[] xmlItemTypes = { null, null };

		#region Constructors
		public override object Clone()
		{ 
			return new VSyncMode( this );
		}
        public VSyncMode( VSyncMode src ) : base( src )
        {
            CopyFrom( src );
        }
		public override void CopyFrom( Setting src )
		{
			base.CopyFrom( src );

			VSyncMode  s   = (VSyncMode) src;

			// Assigns the field rather than the property, so copying does not mark the setting
			// changed; the cast above throws if src is not a VSyncMode.
			tripleBuffer= s.TripleBuffer;

		}
		public VSyncMode(Settings settings) : base(SettingType.VSync, settings )
		{
			TripleBuffer   = OnOffType.Off;
			// Starts at the first known value, which the summaries show as application controlled.
			D3DHexValue    = D3DValues[0];
		}
		#endregion

		#region Overrides
		public override bool Equals(Object cmp)
		{
			if (!base.Equals(cmp)) return false;

			VSyncMode s = cmp as VSyncMode;
			if (s == null) return false;

			if (TripleBuffer != s.TripleBuffer) return false;

			return true;
		}
		public override int GetHashCode()
		{
			// Hashing on the base alone stays consistent with Equals, which only adds a further
			// condition on top of the base check.
			return base.GetHashCode();
		}
		#endregion

		#region Properties

		protected override string D3DRegKey
		{
			get
			{
				return "D3D_60461791";
			}
		}		

		private OnOffType tripleBuffer;
		public OnOffType TripleBuffer
		{
			get
			{
				return tripleBuffer;
			}
			set
			{
				if( tripleBuffer != value)
				{
					tripleBuffer = value;
					this.Changed = true;
				}
			}
		}

		public override string[]	RegKeys
		{
			get
			{
				return new string[] {D3DRegKey,
										"Ogl_DefaultSwapInterval", 
										"Ogl_TripleBuffer"};
			}
		}

		public override string[]	ReadRegKeys
		{
			get
			{
				return new string[] {D3DRegKey, "Ogl_TripleBuffer"};
			}
		}

		public override byte[][]	RegValues
		{
			get
			{
				byte[][] val = new byte[3][];
				val[0] = D3DRegValue;
				// Example: D3DHexValue 0x08416747 matches index 1, so the OpenGL slot gets
				// 0xffffffff; a value matching none of the three leaves val[1] null.
				for( int i = 0; i <= 2; i++)
					if( D3DHexValue == D3DValues[i])
						val[1] = Setting.uintToByteArray( OGLValues[i]);
				// The enum is written as its numeric value.
				val[2] = Setting.uintToByteArray( (uint)TripleBuffer);
				return val;
			}
		}

		private uint[]	D3DValues = { 0x60925292,0x08416747,0x47814940};
		private uint[]	OGLValues = { 1, 0xffffffff, 0x10000001};

		public override void SetRegValue( string key, byte[] val)
		{
			// Keys are compared upper-cased, and D3DRegKey is already upper case, so any casing of
			// it matches; keys other than these two are ignored.
			string upperKey = key.ToUpper();
			if( upperKey.Equals(D3DRegKey))
			{
				D3DHexValue = byteArrayToUint( val );
				Overridden = true;
				return;
			}
			else 
				if( upperKey.Equals("OGL_TRIPLEBUFFER"))
			{
				TripleBuffer = (byteArrayToUint(val)==0)?OnOffType.Off : OnOffType.On;
				Overridden = true;
				return;
			}
		}

		protected override string XMLPropertyName
		{
			get
			{
				return "vsync_default";
			}
		}

		public override string[] XMLPropertyNames
		{
			get
			{
                // Triple buffering is named only when it is on, while XMLProperties always
                // supplies both values, so the two arrays keep the same length.
                return new string[] { XMLPropertyName, TripleBuffer != OnOffType.Off ? "triple_buffering" : null };
			}
		}

		public override string[] XMLProperties
		{
			get
			{
                return new string[] { XMLProperty, uintToXMLString((uint)TripleBuffer) };
			}
		}

		public override string[] DefaultValues { get { return defaultValues; } }
		public override string[] OSTypes { get { return osTypes; } }
		public override string[] XMLItemTypes { get { return xmlItemTypes; } }

        public override bool MatchesXMLProperty(string property)
        {
            return property.Equals(XMLPropertyName) || property.Equals("triple_buffering");
        }

		public override void SetXMLProperty( string property, string val, string defValue, string os_Type, string itemType)
		{
			// Each branch stores the value, marks the setting overridden and records defValue,
			// os_Type and itemType at that property's index; a non-null itemType also replaces
			// XMLItemType.
			if( property.Equals( XMLPropertyName))
			{
                XMLProperty = val;
                Overridden = true;
				defaultValues[0] = defValue;
				osTypes[0] = os_Type;
				xmlItemTypes[0] = itemType;
				if( itemType != null)
					XMLItemType = itemType;
                return;
			}    
			else 
				if( property.Equals("triple_buffering"))
			{
                TripleBuffer = (OnOffType)xmlStringToUInt(val);
                Overridden = true;
				defaultValues[1] = defValue;
				osTypes[1] = os_Type;
				xmlItemTypes[1] = itemType;
				if( itemType != null)
					XMLItemType = itemType;
            }
		}
		public override int       RadioButtonIndex
		{
			get
			{
				// The radio index is the position in D3DValues; any other value gives -1.
				for( int i = 0; i <= 2; i++)
					if( D3DHexValue == D3DValues[i])
						return i;
				return -1;
			}
			set
			{
				if( value>=0 && value<=2)
					D3DHexValue = D3DValues[value];
			}
		}
		
		public bool TripleChecked
		{
			get
			{
				return TripleBuffer != OnOffType.Off;
			}
			set
			{
				TripleBuffer = (value)? OnOffType.On : OnOffType.Off;
			}
		}

#endregion

		#region Public methods
		public override string GetSummary(bool bAlways, Settings curSettings)
		{
			if( Overridden || (bAlways))
			{
				string str = Texts.SetDescrVSync ;
				int i;
				// When no value matches, i ends at 3 and the default case prints the raw hex
				// value.
				for( i = 0; i <= 2; i++) if( D3DHexValue == D3DValues[i])
											break;
				switch( i)
				{
					case 0:
						str += Texts.SetDescrAppCtrld;
						break;
					case 1:
						str += Texts.SetDescrOff;
						break;
					case 2:
						str += Texts.SetDescrOn;
						break;
					default:
                        str += D3DHexValue.ToString("x");
						break;
				}
				if ( TripleBuffer != OnOffType.Off)
					str +=  " " + Texts.SetDescrTripleForced;
				return str;
			}
			else
                return ("");

		}
		public override string GetRTFSummary(Settings curSettings)
		{
			if( Overridden)
			{
				string str = @"\b " + Texts.SetDescrVSync + @"\b0  ";
				int i;
				for( i = 0; i <= 2; i++) if( D3DHexValue == D3DValues[i])
											break;
				switch( i)
				{
					case 0:
						str += Texts.SetDescrAppCtrld;
						break;
					case 1:
						str += Texts.SetDescrOff;
						break;
					case 2:
						str += Texts.SetDescrOn;
						break;
					default:
						str += D3DHexValue.ToString("x");
						break;
				}
				if ( TripleBuffer != OnOffType.Off)
					str +=  @" \b " + Texts.SetDescrTripleForced + @"\b0  ";
				return str;
			}
			else
				return ("");

		}
		                                                                   
		public override string GetDefaultDefaultValue()
		{
			return null;
		}
		#endregion

		#region Overrides

		public override void SetToDefault()
		{
			// Runs the base reset first, then restores the first known value and turns triple
			// buffering off.
			base.SetToDefault();
			D3DHexValue = D3DValues[0];
			TripleBuffer= OnOffType.Off;
		}

		#endregion

	    }
}
