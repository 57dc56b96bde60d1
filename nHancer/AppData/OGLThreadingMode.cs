/*
 * Stores three independent bit flags in one driver value and exposes each one as a bool property
 * that the UI sets separately. The radio index is fixed at 0 and ignores assignments, because the
 * value is not a single choice. The summaries put a common label first, then one text for each set
 * bit, so the readout follows whatever combination of flags is stored.
 */
namespace nHancer.AppData
{
    // OpenGL threading control, one value of flag bits (check boxes ChkBtnOGLCtrl*):
    // 0x1 = multi-threading on, 0x2 = multi-threading off, 0x4 = error reporting on.
    // Registry value / nvapps.xml label (assumed names, as are the bits): Ogl_ThreadControl / ogl_thread_control.
    public class OGLThreadingMode : Setting
    {
        private const uint ThreadingOn = 0x1;
        private const uint ThreadingOff = 0x2;
        private const uint ErrorReporting = 0x4;

        public override object Clone()
        {
            return new OGLThreadingMode(this);
        }
        public OGLThreadingMode(OGLThreadingMode src) : base(src)
        {
        }
        public OGLThreadingMode(Settings settings)
            : base(SettingType.OGLThreading, settings)
        {
            D3DHexValue = 0;
        }
        protected override string D3DRegKey { get { return "Ogl_ThreadControl"; } }
        protected override string XMLPropertyName { get { return "ogl_thread_control"; } }
        public override int RadioButtonIndex
        {
            get { return 0; }
            set { }
        }

        private void setBit(uint bit, bool on)
        {
            // Sets or clears one bit and leaves the others alone. Because it writes through
            // D3DHexValue, Changed is raised only if the bit actually flips. Example: value 0x5
            // with setBit(0x4, false) gives 0x1.
            D3DHexValue = on ? D3DHexValue | bit : D3DHexValue & ~bit;
        }

        public bool MultiThreadOn
        {
            get { return (D3DHexValue & ThreadingOn) != 0; }
            set { setBit(ThreadingOn, value); }
        }

        public bool MultiThreadOff
        {
            get { return (D3DHexValue & ThreadingOff) != 0; }
            set { setBit(ThreadingOff, value); }
        }

        public bool ErrorOn
        {
            get { return (D3DHexValue & ErrorReporting) != 0; }
            set { setBit(ErrorReporting, value); }
        }

        private string flagsText()
        {
            // Each set bit appends a space followed by its text, so 0x3 yields two space-prefixed
            // texts and 0 yields "". The leading space separates the first text from the label.
            string s = "";
            if (MultiThreadOn)
                s += " " + Texts.SetDescrOGLThreadCtrlMultiGPUOn;
            if (MultiThreadOff)
                s += " " + Texts.SetDescrOGLThreadCtrlMultiGPUOff;
            if (ErrorOn)
                s += " " + Texts.SetDescrOGLThreadCtrlErrorOn;
            return s;
        }

        public override string GetSummary(bool bAlways, Settings curSettings)
        {
            // Even with bAlways, a value of 0 gives no summary here, unlike the base class,
            // because there would be no flags to list.
            if (Overridden || (bAlways && D3DHexValue != 0))
                return Texts.SetDescrOGLThreadCtrl + flagsText();
            return "";
        }

        public override string GetRTFSummary(Settings curSettings)
        {
            if (Overridden)
                return @"\b " + Texts.SetDescrOGLThreadCtrl + @"\b0 " + flagsText();
            return "";
        }

        public override string GetDefaultDefaultValue()
        {
            return "0x00000000";
        }
    }
}
