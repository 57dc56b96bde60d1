/*
 * Represents a two-state OpenGL setting stored as one packed value under a single registry key and
 * a single XML property. The values 0 and 1 are the two states; summaries choose the disable text
 * for 0 and the enable text for any other value.
 */
using System.Windows.Forms;

namespace nHancer.AppData
{
	public class OGLMultiMonitorBuffer : Setting
	{

		// ***************************************************************************
		public override object Clone() 
		{
			return new nHancer.AppData.OGLMultiMonitorBuffer(this);
		} // end method
		// ***************************************************************************
		public OGLMultiMonitorBuffer(OGLMultiMonitorBuffer src) : base( src )
		{    
		} // end constructor
		// ***************************************************************************
		public OGLMultiMonitorBuffer(Settings settings): base(SettingType.OGLMultiMonitorBuffer, settings) 
		{
			// The new value matches the default text "0x00000000" returned below.
			this.D3DHexValue = 0;
		} // end constructure
		// ***************************************************************************
		public override bool SupportsPathedExecutables
		{
			get 
			{
				// Reports true, so this setting accepts executables given with a path.
				return true;
			} // end get
		} // end method
		// ***************************************************************************
		protected override string D3DRegKey 
		{
			get 
			{
				return "OGL_3899839318";
			} // end get
		} // end method
		// ***************************************************************************
		protected override string XMLPropertyName 
		{
			get 
			{
				return "ws_multimon_buffer";
			} // end get
		} // end method
		// ***************************************************************************
		public override int RadioButtonIndex 
		{
			get 
			{
				// Any stored value other than 0 or 1 reads as -1, meaning no button is selected.
				switch (this.D3DHexValue)
				{
						case 0: return 0;
						case 1: return 1;
						default: return -1;
				} // end switch
			} // end get
			set 
			{
				// Indexes other than 0 and 1 leave the value untouched.
				switch(value)
				{
						case 0: this.D3DHexValue = 0;
						break;
						case 1: this.D3DHexValue = 1;
						break;
				} // end switch
			} // end set
		} // end method
		// ***************************************************************************
		public override string GetSummary(bool bAlways, Settings curSettings)
		{
			if (this.Overridden || bAlways) 
			{
				// Any nonzero value reads as enabled here, even one that RadioButtonIndex reports
				// as -1.
				if (this.D3DHexValue == 0) 
					return Texts.SetDescrOGLMultiMonitorBufferDisable;
				return Texts.SetDescrOGLMultiMonitorBufferEnable;
			} // end if
			return "";
		} // end if
		// ***************************************************************************
		public override string GetRTFSummary(Settings curSettings)
		{
			if (this.Overridden) 
			{
				if (this.D3DHexValue == 0) 
					return "\\b " + Texts.SetDescrOGLMultiMonitorBufferDisable +"\\b0  ";
				return "\\b " + Texts.SetDescrOGLMultiMonitorBufferEnable + "\\b0  ";
			} // end if
			return "";
		} // end method
		// ***************************************************************************
		public override string GetDefaultDefaultValue() 
		{
			return "0x00000000";
		} // end method
		// ***************************************************************************
  } // end class
}
