namespace nHancer {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Help {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal Help() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("nHancer.Help", typeof(Help).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string AA_12XS {
            get {
                return ResourceManager.GetString("AA_12XS", resourceCulture);
            }
        }
        
        internal static string AA_16XS {
            get {
                return ResourceManager.GetString("AA_16XS", resourceCulture);
            }
        }
        
        internal static string AA_32XS {
            get {
                return ResourceManager.GetString("AA_32XS", resourceCulture);
            }
        }
        
        internal static string AA_4XS {
            get {
                return ResourceManager.GetString("AA_4XS", resourceCulture);
            }
        }
        
        internal static string AA_8XS {
            get {
                return ResourceManager.GetString("AA_8XS", resourceCulture);
            }
        }
        
        internal static string AA_8XS2 {
            get {
                return ResourceManager.GetString("AA_8XS2", resourceCulture);
            }
        }
        
        internal static string AA_AppControlled {
            get {
                return ResourceManager.GetString("AA_AppControlled", resourceCulture);
            }
        }
        
        internal static string AA_Combined {
            get {
                return ResourceManager.GetString("AA_Combined", resourceCulture);
            }
        }
        
        internal static string AA_CS {
            get {
                return ResourceManager.GetString("AA_CS", resourceCulture);
            }
        }
        
        internal static string AA_MS {
            get {
                return ResourceManager.GetString("AA_MS", resourceCulture);
            }
        }
        
        internal static string AA_MS16X {
            get {
                return ResourceManager.GetString("AA_MS16X", resourceCulture);
            }
        }
        
        internal static string AA_MS16XQ {
            get {
                return ResourceManager.GetString("AA_MS16XQ", resourceCulture);
            }
        }
        
        internal static string AA_MS2X {
            get {
                return ResourceManager.GetString("AA_MS2X", resourceCulture);
            }
        }
        
        internal static string AA_MS2XQ {
            get {
                return ResourceManager.GetString("AA_MS2XQ", resourceCulture);
            }
        }
        
        internal static string AA_MS32X {
            get {
                return ResourceManager.GetString("AA_MS32X", resourceCulture);
            }
        }
        
        internal static string AA_MS4X {
            get {
                return ResourceManager.GetString("AA_MS4X", resourceCulture);
            }
        }
        
        internal static string AA_MS4X9tap {
            get {
                return ResourceManager.GetString("AA_MS4X9tap", resourceCulture);
            }
        }
        
        internal static string AA_MS4XG {
            get {
                return ResourceManager.GetString("AA_MS4XG", resourceCulture);
            }
        }
        
        internal static string AA_MS8X {
            get {
                return ResourceManager.GetString("AA_MS8X", resourceCulture);
            }
        }
        
        internal static string AA_MS8XQ {
            get {
                return ResourceManager.GetString("AA_MS8XQ", resourceCulture);
            }
        }
        
        internal static string AA_None {
            get {
                return ResourceManager.GetString("AA_None", resourceCulture);
            }
        }
        
        internal static string AA_QSLI {
            get {
                return ResourceManager.GetString("AA_QSLI", resourceCulture);
            }
        }
        
        internal static string AA_SLI {
            get {
                return ResourceManager.GetString("AA_SLI", resourceCulture);
            }
        }
        
        internal static string AA_SS {
            get {
                return ResourceManager.GetString("AA_SS", resourceCulture);
            }
        }
        
        internal static string AA_SS1X2 {
            get {
                return ResourceManager.GetString("AA_SS1X2", resourceCulture);
            }
        }
        
        internal static string AA_SS2X1 {
            get {
                return ResourceManager.GetString("AA_SS2X1", resourceCulture);
            }
        }
        
        internal static string AA_SS2X2 {
            get {
                return ResourceManager.GetString("AA_SS2X2", resourceCulture);
            }
        }
        
        internal static string AA_SS3X3 {
            get {
                return ResourceManager.GetString("AA_SS3X3", resourceCulture);
            }
        }
        
        internal static string AA_SS4X4 {
            get {
                return ResourceManager.GetString("AA_SS4X4", resourceCulture);
            }
        }
        
        internal static string AAFeatureBits {
            get {
                return ResourceManager.GetString("AAFeatureBits", resourceCulture);
            }
        }
        
        internal static string AAFlagEnhance {
            get {
                return ResourceManager.GetString("AAFlagEnhance", resourceCulture);
            }
        }
        
        internal static string AAFlagGamma {
            get {
                return ResourceManager.GetString("AAFlagGamma", resourceCulture);
            }
        }
        
        internal static string AAFlagTransMS {
            get {
                return ResourceManager.GetString("AAFlagTransMS", resourceCulture);
            }
        }
        
        internal static string AAFlagTransSS {
            get {
                return ResourceManager.GetString("AAFlagTransSS", resourceCulture);
            }
        }
        
        internal static string AF_12 {
            get {
                return ResourceManager.GetString("AF_12", resourceCulture);
            }
        }
        
        internal static string AF_16 {
            get {
                return ResourceManager.GetString("AF_16", resourceCulture);
            }
        }
        
        internal static string AF_2 {
            get {
                return ResourceManager.GetString("AF_2", resourceCulture);
            }
        }
        
        internal static string AF_4 {
            get {
                return ResourceManager.GetString("AF_4", resourceCulture);
            }
        }
        
        internal static string AF_6 {
            get {
                return ResourceManager.GetString("AF_6", resourceCulture);
            }
        }
        
        internal static string AF_8 {
            get {
                return ResourceManager.GetString("AF_8", resourceCulture);
            }
        }
        
        internal static string AF_App {
            get {
                return ResourceManager.GetString("AF_App", resourceCulture);
            }
        }
        
        internal static string AF_Off {
            get {
                return ResourceManager.GetString("AF_Off", resourceCulture);
            }
        }
        
        internal static string AniFilOpt_Off {
            get {
                return ResourceManager.GetString("AniFilOpt_Off", resourceCulture);
            }
        }
        
        internal static string AniFilOpt_On {
            get {
                return ResourceManager.GetString("AniFilOpt_On", resourceCulture);
            }
        }
        
        internal static string AniSamOpt_Off {
            get {
                return ResourceManager.GetString("AniSamOpt_Off", resourceCulture);
            }
        }
        
        internal static string AniSamOpt_On {
            get {
                return ResourceManager.GetString("AniSamOpt_On", resourceCulture);
            }
        }
        
        internal static string AOEnable {
            get {
                return ResourceManager.GetString("AOEnable", resourceCulture);
            }
        }
        
        internal static string AOFlags {
            get {
                return ResourceManager.GetString("AOFlags", resourceCulture);
            }
        }
        
        internal static string ColScheme {
            get {
                return ResourceManager.GetString("ColScheme", resourceCulture);
            }
        }
        
        internal static string ConfClamp_HW {
            get {
                return ResourceManager.GetString("ConfClamp_HW", resourceCulture);
            }
        }
        
        internal static string ConfClamp_Off {
            get {
                return ResourceManager.GetString("ConfClamp_Off", resourceCulture);
            }
        }
        
        internal static string ConfClamp_Spec {
            get {
                return ResourceManager.GetString("ConfClamp_Spec", resourceCulture);
            }
        }
        
        internal static string D3D9Compat {
            get {
                return ResourceManager.GetString("D3D9Compat", resourceCulture);
            }
        }
        
        internal static string DrvExtLimit {
            get {
                return ResourceManager.GetString("DrvExtLimit", resourceCulture);
            }
        }
        
        internal static string DynTiling {
            get {
                return ResourceManager.GetString("DynTiling", resourceCulture);
            }
        }
        
        internal static string ForceDXT3_Off {
            get {
                return ResourceManager.GetString("ForceDXT3_Off", resourceCulture);
            }
        }
        
        internal static string ForceDXT3_On {
            get {
                return ResourceManager.GetString("ForceDXT3_On", resourceCulture);
            }
        }
        
        internal static string HDR_Off {
            get {
                return ResourceManager.GetString("HDR_Off", resourceCulture);
            }
        }
        
        internal static string HDR_On {
            get {
                return ResourceManager.GetString("HDR_On", resourceCulture);
            }
        }
        
        internal static string HybridMode {
            get {
                return ResourceManager.GetString("HybridMode", resourceCulture);
            }
        }
        
        internal static string LODBIAS {
            get {
                return ResourceManager.GetString("LODBIAS", resourceCulture);
            }
        }
        
        internal static string MipMap_Bi {
            get {
                return ResourceManager.GetString("MipMap_Bi", resourceCulture);
            }
        }
        
        internal static string MipMap_None {
            get {
                return ResourceManager.GetString("MipMap_None", resourceCulture);
            }
        }
        
        internal static string MipMap_Tri {
            get {
                return ResourceManager.GetString("MipMap_Tri", resourceCulture);
            }
        }
        
        internal static string MultiCore_Off {
            get {
                return ResourceManager.GetString("MultiCore_Off", resourceCulture);
            }
        }
        
        internal static string MultiCore_On {
            get {
                return ResourceManager.GetString("MultiCore_On", resourceCulture);
            }
        }
        
        internal static string NegLOD_Allow {
            get {
                return ResourceManager.GetString("NegLOD_Allow", resourceCulture);
            }
        }
        
        internal static string NegLOD_Clamp {
            get {
                return ResourceManager.GetString("NegLOD_Clamp", resourceCulture);
            }
        }
        
        internal static string OGLCtrlErrorRep_On {
            get {
                return ResourceManager.GetString("OGLCtrlErrorRep_On", resourceCulture);
            }
        }
        
        internal static string OGLCtrlThreading_Off {
            get {
                return ResourceManager.GetString("OGLCtrlThreading_Off", resourceCulture);
            }
        }
        
        internal static string OGLCtrlThreading_On {
            get {
                return ResourceManager.GetString("OGLCtrlThreading_On", resourceCulture);
            }
        }
        
        internal static string OGLMultiDisp_Compat {
            get {
                return ResourceManager.GetString("OGLMultiDisp_Compat", resourceCulture);
            }
        }
        
        internal static string OGLMultiDisp_Multi {
            get {
                return ResourceManager.GetString("OGLMultiDisp_Multi", resourceCulture);
            }
        }
        
        internal static string OGLMultiDisp_Single {
            get {
                return ResourceManager.GetString("OGLMultiDisp_Single", resourceCulture);
            }
        }
        
        internal static string OGLSupportBits {
            get {
                return ResourceManager.GetString("OGLSupportBits", resourceCulture);
            }
        }
        
        internal static string OGLVersion {
            get {
                return ResourceManager.GetString("OGLVersion", resourceCulture);
            }
        }
        
        internal static string Perf_HP {
            get {
                return ResourceManager.GetString("Perf_HP", resourceCulture);
            }
        }
        
        internal static string Perf_HQ {
            get {
                return ResourceManager.GetString("Perf_HQ", resourceCulture);
            }
        }
        
        internal static string Perf_P {
            get {
                return ResourceManager.GetString("Perf_P", resourceCulture);
            }
        }
        
        internal static string Perf_Q {
            get {
                return ResourceManager.GetString("Perf_Q", resourceCulture);
            }
        }
        
        internal static string PowerMode_Adapt {
            get {
                return ResourceManager.GetString("PowerMode_Adapt", resourceCulture);
            }
        }
        
        internal static string PowerMode_Max {
            get {
                return ResourceManager.GetString("PowerMode_Max", resourceCulture);
            }
        }
        
        internal static string Prerender {
            get {
                return ResourceManager.GetString("Prerender", resourceCulture);
            }
        }
        
        internal static string SLI_Flags {
            get {
                return ResourceManager.GetString("SLI_Flags", resourceCulture);
            }
        }
        
        internal static string SLIGraph_Off {
            get {
                return ResourceManager.GetString("SLIGraph_Off", resourceCulture);
            }
        }
        
        internal static string SLIGraph_On {
            get {
                return ResourceManager.GetString("SLIGraph_On", resourceCulture);
            }
        }
        
        internal static string SLIMode {
            get {
                return ResourceManager.GetString("SLIMode", resourceCulture);
            }
        }
        
        internal static string SLIStereoMode {
            get {
                return ResourceManager.GetString("SLIStereoMode", resourceCulture);
            }
        }
        
        internal static string TriOpt_Off {
            get {
                return ResourceManager.GetString("TriOpt_Off", resourceCulture);
            }
        }
        
        internal static string TriOpt_On {
            get {
                return ResourceManager.GetString("TriOpt_On", resourceCulture);
            }
        }
        
        internal static string VSync_App {
            get {
                return ResourceManager.GetString("VSync_App", resourceCulture);
            }
        }
        
        internal static string VSync_Off {
            get {
                return ResourceManager.GetString("VSync_Off", resourceCulture);
            }
        }
        
        internal static string VSync_On {
            get {
                return ResourceManager.GetString("VSync_On", resourceCulture);
            }
        }
        
        internal static string VSync_TripleBuf {
            get {
                return ResourceManager.GetString("VSync_TripleBuf", resourceCulture);
            }
        }
    }
}
