using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace nHancer
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0"), DebuggerNonUserCode]
    internal class Texts
    {
        private static ResourceManager resourceMan;

        private static CultureInfo resourceCulture;

        internal Texts()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static ResourceManager ResourceManager
        {
            get
            {
                if (ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("nHancer.Texts", typeof(Texts).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string AADescr_12XS
        {
            get
            {
                return ResourceManager.GetString("AADescr_12XS", resourceCulture);
            }
        }

        internal static string AADescr_16XS
        {
            get
            {
                return ResourceManager.GetString("AADescr_16XS", resourceCulture);
            }
        }

        internal static string AADescr_32XS
        {
            get
            {
                return ResourceManager.GetString("AADescr_32XS", resourceCulture);
            }
        }

        internal static string AADescr_4XS
        {
            get
            {
                return ResourceManager.GetString("AADescr_4XS", resourceCulture);
            }
        }

        internal static string AADescr_8XS
        {
            get
            {
                return ResourceManager.GetString("AADescr_8XS", resourceCulture);
            }
        }

        internal static string AADescr_8XS2
        {
            get
            {
                return ResourceManager.GetString("AADescr_8XS2", resourceCulture);
            }
        }

        internal static string AADescr_AppControlled
        {
            get
            {
                return ResourceManager.GetString("AADescr_AppControlled", resourceCulture);
            }
        }

        internal static string AADescr_MS16X
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS16X", resourceCulture);
            }
        }

        internal static string AADescr_MS16XQ
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS16XQ", resourceCulture);
            }
        }

        internal static string AADescr_MS2X
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS2X", resourceCulture);
            }
        }

        internal static string AADescr_MS2XQ
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS2XQ", resourceCulture);
            }
        }

        internal static string AADescr_MS32X
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS32X", resourceCulture);
            }
        }

        internal static string AADescr_MS32XQ
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS32XQ", resourceCulture);
            }
        }

        internal static string AADescr_MS4X
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS4X", resourceCulture);
            }
        }

        internal static string AADescr_MS4X9tap
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS4X9tap", resourceCulture);
            }
        }

        internal static string AADescr_MS4XG
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS4XG", resourceCulture);
            }
        }

        internal static string AADescr_MS8X
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS8X", resourceCulture);
            }
        }

        internal static string AADescr_MS8XQ
        {
            get
            {
                return ResourceManager.GetString("AADescr_MS8XQ", resourceCulture);
            }
        }

        internal static string AADescr_None
        {
            get
            {
                return ResourceManager.GetString("AADescr_None", resourceCulture);
            }
        }

        internal static string AADescr_QSLI
        {
            get
            {
                return ResourceManager.GetString("AADescr_QSLI", resourceCulture);
            }
        }

        internal static string AADescr_QSLI16X
        {
            get
            {
                return ResourceManager.GetString("AADescr_QSLI16X", resourceCulture);
            }
        }

        internal static string AADescr_QSLI32X
        {
            get
            {
                return ResourceManager.GetString("AADescr_QSLI32X", resourceCulture);
            }
        }

        internal static string AADescr_QSLI8X
        {
            get
            {
                return ResourceManager.GetString("AADescr_QSLI8X", resourceCulture);
            }
        }

        internal static string AADescr_SLI
        {
            get
            {
                return ResourceManager.GetString("AADescr_SLI", resourceCulture);
            }
        }

        internal static string AADescr_SLI16X
        {
            get
            {
                return ResourceManager.GetString("AADescr_SLI16X", resourceCulture);
            }
        }

        internal static string AADescr_SLI16XQ
        {
            get
            {
                return ResourceManager.GetString("AADescr_SLI16XQ", resourceCulture);
            }
        }

        internal static string AADescr_SLI32X
        {
            get
            {
                return ResourceManager.GetString("AADescr_SLI32X", resourceCulture);
            }
        }

        internal static string AADescr_SLI32XQ
        {
            get
            {
                return ResourceManager.GetString("AADescr_SLI32XQ", resourceCulture);
            }
        }

        internal static string AADescr_SLI64X
        {
            get
            {
                return ResourceManager.GetString("AADescr_SLI64X", resourceCulture);
            }
        }

        internal static string AADescr_SLI64XQ
        {
            get
            {
                return ResourceManager.GetString("AADescr_SLI64XQ", resourceCulture);
            }
        }

        internal static string AADescr_SLI8X
        {
            get
            {
                return ResourceManager.GetString("AADescr_SLI8X", resourceCulture);
            }
        }

        internal static string AADescr_SS1X2
        {
            get
            {
                return ResourceManager.GetString("AADescr_SS1X2", resourceCulture);
            }
        }

        internal static string AADescr_SS2X1
        {
            get
            {
                return ResourceManager.GetString("AADescr_SS2X1", resourceCulture);
            }
        }

        internal static string AADescr_SS2X2
        {
            get
            {
                return ResourceManager.GetString("AADescr_SS2X2", resourceCulture);
            }
        }

        internal static string AADescr_SS3X3
        {
            get
            {
                return ResourceManager.GetString("AADescr_SS3X3", resourceCulture);
            }
        }

        internal static string AADescr_SS4X4
        {
            get
            {
                return ResourceManager.GetString("AADescr_SS4X4", resourceCulture);
            }
        }

        internal static string AADescr_Unknown
        {
            get
            {
                return ResourceManager.GetString("AADescr_Unknown", resourceCulture);
            }
        }

        internal static string AAFeatureBitDunia
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitDunia", resourceCulture);
            }
        }

        internal static string AAFeatureBitDX10_01000000
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitDX10_01000000", resourceCulture);
            }
        }

        internal static string AAFeatureBitDX10_02000000
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitDX10_02000000", resourceCulture);
            }
        }

        internal static string AAFeatureBitDX10_05000000
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitDX10_05000000", resourceCulture);
            }
        }

        internal static string AAFeatureBitDX10_Dunia
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitDX10_Dunia", resourceCulture);
            }
        }

        internal static string AAFeatureBitDX10_HAWX
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitDX10_HAWX", resourceCulture);
            }
        }

        internal static string AAFeatureBitDX10_MassTech
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitDX10_MassTech", resourceCulture);
            }
        }

        internal static string AAFeatureBitDX10Bioshock
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitDX10Bioshock", resourceCulture);
            }
        }

        internal static string AAFeatureBitEA
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitEA", resourceCulture);
            }
        }

        internal static string AAFeatureBitEmpire
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitEmpire", resourceCulture);
            }
        }

        internal static string AAFeatureBitGamebryo
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitGamebryo", resourceCulture);
            }
        }

        internal static string AAFeatureBitHDR
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitHDR", resourceCulture);
            }
        }

        internal static string AAFeatureBitHL2
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitHL2", resourceCulture);
            }
        }

        internal static string AAFeatureBitIllusion
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitIllusion", resourceCulture);
            }
        }

        internal static string AAFeatureBitJericho
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitJericho", resourceCulture);
            }
        }

        internal static string AAFeatureBitLeague
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitLeague", resourceCulture);
            }
        }

        internal static string AAFeatureBitNone
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitNone", resourceCulture);
            }
        }

        internal static string AAFeatureBitNWN
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitNWN", resourceCulture);
            }
        }

        internal static string AAFeatureBitOdin
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitOdin", resourceCulture);
            }
        }

        internal static string AAFeatureBitOverlordII
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitOverlordII", resourceCulture);
            }
        }

        internal static string AAFeatureBitScimitar
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitScimitar", resourceCulture);
            }
        }

        internal static string AAFeatureBitSTALKER
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitSTALKER", resourceCulture);
            }
        }

        internal static string AAFeatureBitStarcraftII
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitStarcraftII", resourceCulture);
            }
        }

        internal static string AAFeatureBitUE3
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitUE3", resourceCulture);
            }
        }

        internal static string AAFeatureBitVanguard
        {
            get
            {
                return ResourceManager.GetString("AAFeatureBitVanguard", resourceCulture);
            }
        }

        internal static string AAName_12XS
        {
            get
            {
                return ResourceManager.GetString("AAName_12XS", resourceCulture);
            }
        }

        internal static string AAName_16XS
        {
            get
            {
                return ResourceManager.GetString("AAName_16XS", resourceCulture);
            }
        }

        internal static string AAName_32XS
        {
            get
            {
                return ResourceManager.GetString("AAName_32XS", resourceCulture);
            }
        }

        internal static string AAName_4XS
        {
            get
            {
                return ResourceManager.GetString("AAName_4XS", resourceCulture);
            }
        }

        internal static string AAName_8XS
        {
            get
            {
                return ResourceManager.GetString("AAName_8XS", resourceCulture);
            }
        }

        internal static string AAName_8XS2
        {
            get
            {
                return ResourceManager.GetString("AAName_8XS2", resourceCulture);
            }
        }

        internal static string AAName_AppControlled
        {
            get
            {
                return ResourceManager.GetString("AAName_AppControlled", resourceCulture);
            }
        }

        internal static string AAName_Combined
        {
            get
            {
                return ResourceManager.GetString("AAName_Combined", resourceCulture);
            }
        }

        internal static string AAName_CS
        {
            get
            {
                return ResourceManager.GetString("AAName_CS", resourceCulture);
            }
        }

        internal static string AAName_G80SS
        {
            get
            {
                return ResourceManager.GetString("AAName_G80SS", resourceCulture);
            }
        }

        internal static string AAName_MS
        {
            get
            {
                return ResourceManager.GetString("AAName_MS", resourceCulture);
            }
        }

        internal static string AAName_MS16X
        {
            get
            {
                return ResourceManager.GetString("AAName_MS16X", resourceCulture);
            }
        }

        internal static string AAName_MS16XQ
        {
            get
            {
                return ResourceManager.GetString("AAName_MS16XQ", resourceCulture);
            }
        }

        internal static string AAName_MS2X
        {
            get
            {
                return ResourceManager.GetString("AAName_MS2X", resourceCulture);
            }
        }

        internal static string AAName_MS2XQ
        {
            get
            {
                return ResourceManager.GetString("AAName_MS2XQ", resourceCulture);
            }
        }

        internal static string AAName_MS32X
        {
            get
            {
                return ResourceManager.GetString("AAName_MS32X", resourceCulture);
            }
        }

        internal static string AAName_MS32XQ
        {
            get
            {
                return ResourceManager.GetString("AAName_MS32XQ", resourceCulture);
            }
        }

        internal static string AAName_MS4X
        {
            get
            {
                return ResourceManager.GetString("AAName_MS4X", resourceCulture);
            }
        }

        internal static string AAName_MS4X9tap
        {
            get
            {
                return ResourceManager.GetString("AAName_MS4X9tap", resourceCulture);
            }
        }

        internal static string AAName_MS4XG
        {
            get
            {
                return ResourceManager.GetString("AAName_MS4XG", resourceCulture);
            }
        }

        internal static string AAName_MS8X
        {
            get
            {
                return ResourceManager.GetString("AAName_MS8X", resourceCulture);
            }
        }

        internal static string AAName_MS8XQ
        {
            get
            {
                return ResourceManager.GetString("AAName_MS8XQ", resourceCulture);
            }
        }

        internal static string AAName_None
        {
            get
            {
                return ResourceManager.GetString("AAName_None", resourceCulture);
            }
        }

        internal static string AAName_QSLI
        {
            get
            {
                return ResourceManager.GetString("AAName_QSLI", resourceCulture);
            }
        }

        internal static string AAName_QSLI16X
        {
            get
            {
                return ResourceManager.GetString("AAName_QSLI16X", resourceCulture);
            }
        }

        internal static string AAName_QSLI32X
        {
            get
            {
                return ResourceManager.GetString("AAName_QSLI32X", resourceCulture);
            }
        }

        internal static string AAName_QSLI8X
        {
            get
            {
                return ResourceManager.GetString("AAName_QSLI8X", resourceCulture);
            }
        }

        internal static string AAName_SLI
        {
            get
            {
                return ResourceManager.GetString("AAName_SLI", resourceCulture);
            }
        }

        internal static string AAName_SLI16X
        {
            get
            {
                return ResourceManager.GetString("AAName_SLI16X", resourceCulture);
            }
        }

        internal static string AAName_SLI16XQ
        {
            get
            {
                return ResourceManager.GetString("AAName_SLI16XQ", resourceCulture);
            }
        }

        internal static string AAName_SLI32X
        {
            get
            {
                return ResourceManager.GetString("AAName_SLI32X", resourceCulture);
            }
        }

        internal static string AAName_SLI32XQ
        {
            get
            {
                return ResourceManager.GetString("AAName_SLI32XQ", resourceCulture);
            }
        }

        internal static string AAName_SLI64X
        {
            get
            {
                return ResourceManager.GetString("AAName_SLI64X", resourceCulture);
            }
        }

        internal static string AAName_SLI64XQ
        {
            get
            {
                return ResourceManager.GetString("AAName_SLI64XQ", resourceCulture);
            }
        }

        internal static string AAName_SLI8X
        {
            get
            {
                return ResourceManager.GetString("AAName_SLI8X", resourceCulture);
            }
        }

        internal static string AAName_SS
        {
            get
            {
                return ResourceManager.GetString("AAName_SS", resourceCulture);
            }
        }

        internal static string AAName_SS1X2
        {
            get
            {
                return ResourceManager.GetString("AAName_SS1X2", resourceCulture);
            }
        }

        internal static string AAName_SS2X1
        {
            get
            {
                return ResourceManager.GetString("AAName_SS2X1", resourceCulture);
            }
        }

        internal static string AAName_SS2X2
        {
            get
            {
                return ResourceManager.GetString("AAName_SS2X2", resourceCulture);
            }
        }

        internal static string AAName_SS3X3
        {
            get
            {
                return ResourceManager.GetString("AAName_SS3X3", resourceCulture);
            }
        }

        internal static string AAName_SS4X4
        {
            get
            {
                return ResourceManager.GetString("AAName_SS4X4", resourceCulture);
            }
        }

        internal static string AAName_Unknown
        {
            get
            {
                return ResourceManager.GetString("AAName_Unknown", resourceCulture);
            }
        }

        internal static string AAShortDescr_AppControlled
        {
            get
            {
                return ResourceManager.GetString("AAShortDescr_AppControlled", resourceCulture);
            }
        }

        internal static string AdminRoleEquired
        {
            get
            {
                return ResourceManager.GetString("AdminRoleEquired", resourceCulture);
            }
        }

        internal static string AlreadyRunning
        {
            get
            {
                return ResourceManager.GetString("AlreadyRunning", resourceCulture);
            }
        }

        internal static string AOFlags01
        {
            get
            {
                return ResourceManager.GetString("AOFlags01", resourceCulture);
            }
        }

        internal static string AOFlags02
        {
            get
            {
                return ResourceManager.GetString("AOFlags02", resourceCulture);
            }
        }

        internal static string AOFlags03
        {
            get
            {
                return ResourceManager.GetString("AOFlags03", resourceCulture);
            }
        }

        internal static string AOFlags04
        {
            get
            {
                return ResourceManager.GetString("AOFlags04", resourceCulture);
            }
        }

        internal static string AOFlags05
        {
            get
            {
                return ResourceManager.GetString("AOFlags05", resourceCulture);
            }
        }

        internal static string AOFlags06
        {
            get
            {
                return ResourceManager.GetString("AOFlags06", resourceCulture);
            }
        }

        internal static string AOFlags07
        {
            get
            {
                return ResourceManager.GetString("AOFlags07", resourceCulture);
            }
        }

        internal static string AOFlags08
        {
            get
            {
                return ResourceManager.GetString("AOFlags08", resourceCulture);
            }
        }

        internal static string AOFlags09
        {
            get
            {
                return ResourceManager.GetString("AOFlags09", resourceCulture);
            }
        }

        internal static string AOFlags0A
        {
            get
            {
                return ResourceManager.GetString("AOFlags0A", resourceCulture);
            }
        }

        internal static string AOFlags0D
        {
            get
            {
                return ResourceManager.GetString("AOFlags0D", resourceCulture);
            }
        }

        internal static string AOFlags0E
        {
            get
            {
                return ResourceManager.GetString("AOFlags0E", resourceCulture);
            }
        }

        internal static string AOFlags0F
        {
            get
            {
                return ResourceManager.GetString("AOFlags0F", resourceCulture);
            }
        }

        internal static string AOFlags10
        {
            get
            {
                return ResourceManager.GetString("AOFlags10", resourceCulture);
            }
        }

        internal static string AOFlags10000
        {
            get
            {
                return ResourceManager.GetString("AOFlags10000", resourceCulture);
            }
        }

        internal static string AOFlags20000
        {
            get
            {
                return ResourceManager.GetString("AOFlags20000", resourceCulture);
            }
        }

        internal static string AOFlags40000
        {
            get
            {
                return ResourceManager.GetString("AOFlags40000", resourceCulture);
            }
        }

        internal static string AOFlags50000
        {
            get
            {
                return ResourceManager.GetString("AOFlags50000", resourceCulture);
            }
        }

        internal static string AOFlags60000
        {
            get
            {
                return ResourceManager.GetString("AOFlags60000", resourceCulture);
            }
        }

        internal static string AOFlags70000
        {
            get
            {
                return ResourceManager.GetString("AOFlags70000", resourceCulture);
            }
        }

        internal static string AOFlags80000
        {
            get
            {
                return ResourceManager.GetString("AOFlags80000", resourceCulture);
            }
        }

        internal static string AOFlags90000
        {
            get
            {
                return ResourceManager.GetString("AOFlags90000", resourceCulture);
            }
        }

        internal static string AOFlagsA0000
        {
            get
            {
                return ResourceManager.GetString("AOFlagsA0000", resourceCulture);
            }
        }

        internal static string AOFlagsB0000
        {
            get
            {
                return ResourceManager.GetString("AOFlagsB0000", resourceCulture);
            }
        }

        internal static string AOFlagsNone
        {
            get
            {
                return ResourceManager.GetString("AOFlagsNone", resourceCulture);
            }
        }

        internal static string AskForAutostart
        {
            get
            {
                return ResourceManager.GetString("AskForAutostart", resourceCulture);
            }
        }

        internal static string BackupNVAppsFailed
        {
            get
            {
                return ResourceManager.GetString("BackupNVAppsFailed", resourceCulture);
            }
        }

        internal static string BackupNVRegistryFailed
        {
            get
            {
                return ResourceManager.GetString("BackupNVRegistryFailed", resourceCulture);
            }
        }

        internal static string ConfirmDeleteCustomProfiles
        {
            get
            {
                return ResourceManager.GetString("ConfirmDeleteCustomProfiles", resourceCulture);
            }
        }

        internal static string ConfirmOptionPreventedReset
        {
            get
            {
                return ResourceManager.GetString("ConfirmOptionPreventedReset", resourceCulture);
            }
        }

        internal static string ConflictingProfileNameWarning
        {
            get
            {
                return ResourceManager.GetString("ConflictingProfileNameWarning", resourceCulture);
            }
        }

        internal static string ConflictingProfileWarning
        {
            get
            {
                return ResourceManager.GetString("ConflictingProfileWarning", resourceCulture);
            }
        }

        internal static string D3D9ControlBit1000
        {
            get
            {
                return ResourceManager.GetString("D3D9ControlBit1000", resourceCulture);
            }
        }

        internal static string D3D9ControlBit280
        {
            get
            {
                return ResourceManager.GetString("D3D9ControlBit280", resourceCulture);
            }
        }

        internal static string D3D9ControlBit400
        {
            get
            {
                return ResourceManager.GetString("D3D9ControlBit400", resourceCulture);
            }
        }

        internal static string D3D9ControlBitNone
        {
            get
            {
                return ResourceManager.GetString("D3D9ControlBitNone", resourceCulture);
            }
        }

        internal static string DelAppConfirmation
        {
            get
            {
                return ResourceManager.GetString("DelAppConfirmation", resourceCulture);
            }
        }

        internal static string DelAppNotPossiblePreDef163
        {
            get
            {
                return ResourceManager.GetString("DelAppNotPossiblePreDef163", resourceCulture);
            }
        }

        internal static string DelExeConfirmation
        {
            get
            {
                return ResourceManager.GetString("DelExeConfirmation", resourceCulture);
            }
        }

        internal static string DelMultipleAppConfirmation
        {
            get
            {
                return ResourceManager.GetString("DelMultipleAppConfirmation", resourceCulture);
            }
        }

        internal static string DescriptionHeaderCustom
        {
            get
            {
                return ResourceManager.GetString("DescriptionHeaderCustom", resourceCulture);
            }
        }

        internal static string DescriptionHeaderPreDef
        {
            get
            {
                return ResourceManager.GetString("DescriptionHeaderPreDef", resourceCulture);
            }
        }

        internal static string DescriptionHeaderShadowed
        {
            get
            {
                return ResourceManager.GetString("DescriptionHeaderShadowed", resourceCulture);
            }
        }

        internal static string DualSLIDetected
        {
            get
            {
                return ResourceManager.GetString("DualSLIDetected", resourceCulture);
            }
        }

        internal static string DuplicateApplication
        {
            get
            {
                return ResourceManager.GetString("DuplicateApplication", resourceCulture);
            }
        }

        internal static string ErrorExporting
        {
            get
            {
                return ResourceManager.GetString("ErrorExporting", resourceCulture);
            }
        }

        internal static string ErrorImporting
        {
            get
            {
                return ResourceManager.GetString("ErrorImporting", resourceCulture);
            }
        }

        internal static string ErrorResettingProfiles
        {
            get
            {
                return ResourceManager.GetString("ErrorResettingProfiles", resourceCulture);
            }
        }

        internal static string ErrorWritingAppReg
        {
            get
            {
                return ResourceManager.GetString("ErrorWritingAppReg", resourceCulture);
            }
        }

        internal static string ErrorWritingAppXML
        {
            get
            {
                return ResourceManager.GetString("ErrorWritingAppXML", resourceCulture);
            }
        }

        internal static string ErrorWritingBaseReg
        {
            get
            {
                return ResourceManager.GetString("ErrorWritingBaseReg", resourceCulture);
            }
        }

        internal static string ErrorWritingExtProfileXML
        {
            get
            {
                return ResourceManager.GetString("ErrorWritingExtProfileXML", resourceCulture);
            }
        }

        internal static string ErrorWritingGPUInfo
        {
            get
            {
                return ResourceManager.GetString("ErrorWritingGPUInfo", resourceCulture);
            }
        }

        internal static string ErrorWritingOptions
        {
            get
            {
                return ResourceManager.GetString("ErrorWritingOptions", resourceCulture);
            }
        }

        internal static string ExecutionError
        {
            get
            {
                return ResourceManager.GetString("ExecutionError", resourceCulture);
            }
        }

        internal static string ExeFileDlgFilter
        {
            get
            {
                return ResourceManager.GetString("ExeFileDlgFilter", resourceCulture);
            }
        }

        internal static string ExeFileDlgTitle
        {
            get
            {
                return ResourceManager.GetString("ExeFileDlgTitle", resourceCulture);
            }
        }

        internal static string ExportFileDlgFilter
        {
            get
            {
                return ResourceManager.GetString("ExportFileDlgFilter", resourceCulture);
            }
        }

        internal static string ExportFileDlgTitle
        {
            get
            {
                return ResourceManager.GetString("ExportFileDlgTitle", resourceCulture);
            }
        }

        internal static string GenericExceptionAdvice
        {
            get
            {
                return ResourceManager.GetString("GenericExceptionAdvice", resourceCulture);
            }
        }

        internal static string GlobalOptions
        {
            get
            {
                return ResourceManager.GetString("GlobalOptions", resourceCulture);
            }
        }

        internal static string GPUInfo
        {
            get
            {
                return ResourceManager.GetString("GPUInfo", resourceCulture);
            }
        }

        internal static string HeaderAdaptExtendedProfiles
        {
            get
            {
                return ResourceManager.GetString("HeaderAdaptExtendedProfiles", resourceCulture);
            }
        }

        internal static string HeaderExportProfiles
        {
            get
            {
                return ResourceManager.GetString("HeaderExportProfiles", resourceCulture);
            }
        }

        internal static string HeaderImportProfiles
        {
            get
            {
                return ResourceManager.GetString("HeaderImportProfiles", resourceCulture);
            }
        }

        internal static string ImportFileDlgFilter
        {
            get
            {
                return ResourceManager.GetString("ImportFileDlgFilter", resourceCulture);
            }
        }

        internal static string ImportFileDlgTitle
        {
            get
            {
                return ResourceManager.GetString("ImportFileDlgTitle", resourceCulture);
            }
        }

        internal static string InvalidAppName
        {
            get
            {
                return ResourceManager.GetString("InvalidAppName", resourceCulture);
            }
        }

        internal static string MultipleDelMixedProfile163
        {
            get
            {
                return ResourceManager.GetString("MultipleDelMixedProfile163", resourceCulture);
            }
        }

        internal static string MultipleProfilesSameExe
        {
            get
            {
                return ResourceManager.GetString("MultipleProfilesSameExe", resourceCulture);
            }
        }

        internal static string MultipleResetPreDefProfile163
        {
            get
            {
                return ResourceManager.GetString("MultipleResetPreDefProfile163", resourceCulture);
            }
        }

        internal static string NewApplication
        {
            get
            {
                return ResourceManager.GetString("NewApplication", resourceCulture);
            }
        }

        internal static string NoDifferingImportProfiles
        {
            get
            {
                return ResourceManager.GetString("NoDifferingImportProfiles", resourceCulture);
            }
        }

        internal static string NoPrimaryDisplay
        {
            get
            {
                return ResourceManager.GetString("NoPrimaryDisplay", resourceCulture);
            }
        }

        internal static string NVAPIInitFailed
        {
            get
            {
                return ResourceManager.GetString("NVAPIInitFailed", resourceCulture);
            }
        }

        internal static string NVAPINoDisplaysFound
        {
            get
            {
                return ResourceManager.GetString("NVAPINoDisplaysFound", resourceCulture);
            }
        }

        internal static string NVAppsReadError
        {
            get
            {
                return ResourceManager.GetString("NVAppsReadError", resourceCulture);
            }
        }

        internal static string OGLSupportBitCS4
        {
            get
            {
                return ResourceManager.GetString("OGLSupportBitCS4", resourceCulture);
            }
        }

        internal static string OGLSupportBitDoom3
        {
            get
            {
                return ResourceManager.GetString("OGLSupportBitDoom3", resourceCulture);
            }
        }

        internal static string OGLSupportBitInventor
        {
            get
            {
                return ResourceManager.GetString("OGLSupportBitInventor", resourceCulture);
            }
        }

        internal static string OGLSupportBitKotor2
        {
            get
            {
                return ResourceManager.GetString("OGLSupportBitKotor2", resourceCulture);
            }
        }

        internal static string OGLSupportBitNone
        {
            get
            {
                return ResourceManager.GetString("OGLSupportBitNone", resourceCulture);
            }
        }

        internal static string OGLSupportBitNVDemo
        {
            get
            {
                return ResourceManager.GetString("OGLSupportBitNVDemo", resourceCulture);
            }
        }

        internal static string OGLSupportBitQuake3
        {
            get
            {
                return ResourceManager.GetString("OGLSupportBitQuake3", resourceCulture);
            }
        }

        internal static string OGLSupportBitRiddick
        {
            get
            {
                return ResourceManager.GetString("OGLSupportBitRiddick", resourceCulture);
            }
        }

        internal static string OGLVersionDefault
        {
            get
            {
                return ResourceManager.GetString("OGLVersionDefault", resourceCulture);
            }
        }

        internal static string OnlyHexValueAllowed
        {
            get
            {
                return ResourceManager.GetString("OnlyHexValueAllowed", resourceCulture);
            }
        }

        internal static string OptionPredefined
        {
            get
            {
                return ResourceManager.GetString("OptionPredefined", resourceCulture);
            }
        }

        internal static string OptionPrevented
        {
            get
            {
                return ResourceManager.GetString("OptionPrevented", resourceCulture);
            }
        }

        internal static string OriginalDisabledProfile
        {
            get
            {
                return ResourceManager.GetString("OriginalDisabledProfile", resourceCulture);
            }
        }

        internal static string OverrideD3DBugWarning
        {
            get
            {
                return ResourceManager.GetString("OverrideD3DBugWarning", resourceCulture);
            }
        }

        internal static string ProfilesDiffName
        {
            get
            {
                return ResourceManager.GetString("ProfilesDiffName", resourceCulture);
            }
        }

        internal static string ProfileWithoutExes
        {
            get
            {
                return ResourceManager.GetString("ProfileWithoutExes", resourceCulture);
            }
        }

        internal static string QuadSLIDetected
        {
            get
            {
                return ResourceManager.GetString("QuadSLIDetected", resourceCulture);
            }
        }

        internal static string ReadingGlobalRegistryError
        {
            get
            {
                return ResourceManager.GetString("ReadingGlobalRegistryError", resourceCulture);
            }
        }

        internal static string ReadingRegistryKey
        {
            get
            {
                return ResourceManager.GetString("ReadingRegistryKey", resourceCulture);
            }
        }

        internal static string RegistryUpdated
        {
            get
            {
                return ResourceManager.GetString("RegistryUpdated", resourceCulture);
            }
        }

        internal static string RegPathNotFound
        {
            get
            {
                return ResourceManager.GetString("RegPathNotFound", resourceCulture);
            }
        }

        internal static string RegStorageInitFailed
        {
            get
            {
                return ResourceManager.GetString("RegStorageInitFailed", resourceCulture);
            }
        }

        internal static string ResetPreDefProfile163
        {
            get
            {
                return ResourceManager.GetString("ResetPreDefProfile163", resourceCulture);
            }
        }

        internal static string RestoreFileDlgFilter
        {
            get
            {
                return ResourceManager.GetString("RestoreFileDlgFilter", resourceCulture);
            }
        }

        internal static string RestoreFileDlgTitle
        {
            get
            {
                return ResourceManager.GetString("RestoreFileDlgTitle", resourceCulture);
            }
        }

        internal static string RunForFirstTime
        {
            get
            {
                return ResourceManager.GetString("RunForFirstTime", resourceCulture);
            }
        }

        internal static string RunWithDifferentDriver
        {
            get
            {
                return ResourceManager.GetString("RunWithDifferentDriver", resourceCulture);
            }
        }

        internal static string ScanStatusDirectory
        {
            get
            {
                return ResourceManager.GetString("ScanStatusDirectory", resourceCulture);
            }
        }

        internal static string ScanStatusGameExplorer
        {
            get
            {
                return ResourceManager.GetString("ScanStatusGameExplorer", resourceCulture);
            }
        }

        internal static string ScanStatusStartMenu
        {
            get
            {
                return ResourceManager.GetString("ScanStatusStartMenu", resourceCulture);
            }
        }

        internal static string ServiceNotAvailable
        {
            get
            {
                return ResourceManager.GetString("ServiceNotAvailable", resourceCulture);
            }
        }

        internal static string ServiceWrongVersion
        {
            get
            {
                return ResourceManager.GetString("ServiceWrongVersion", resourceCulture);
            }
        }

        internal static string SetDescrAA
        {
            get
            {
                return ResourceManager.GetString("SetDescrAA", resourceCulture);
            }
        }

        internal static string SetDescrAAEnhance
        {
            get
            {
                return ResourceManager.GetString("SetDescrAAEnhance", resourceCulture);
            }
        }

        internal static string SetDescrAAFeatureBits
        {
            get
            {
                return ResourceManager.GetString("SetDescrAAFeatureBits", resourceCulture);
            }
        }

        internal static string SetDescrAAFeatureBitsDX10
        {
            get
            {
                return ResourceManager.GetString("SetDescrAAFeatureBitsDX10", resourceCulture);
            }
        }

        internal static string SetDescrAAGammaOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrAAGammaOn", resourceCulture);
            }
        }

        internal static string SetDescrAATransMS
        {
            get
            {
                return ResourceManager.GetString("SetDescrAATransMS", resourceCulture);
            }
        }

        internal static string SetDescrAATransSS2
        {
            get
            {
                return ResourceManager.GetString("SetDescrAATransSS2", resourceCulture);
            }
        }

        internal static string SetDescrAATransSS4
        {
            get
            {
                return ResourceManager.GetString("SetDescrAATransSS4", resourceCulture);
            }
        }

        internal static string SetDescrAATransSS8
        {
            get
            {
                return ResourceManager.GetString("SetDescrAATransSS8", resourceCulture);
            }
        }

        internal static string SetDescrAF
        {
            get
            {
                return ResourceManager.GetString("SetDescrAF", resourceCulture);
            }
        }

        internal static string SetDescrAnisoOff
        {
            get
            {
                return ResourceManager.GetString("SetDescrAnisoOff", resourceCulture);
            }
        }

        internal static string SetDescrAnisoOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrAnisoOn", resourceCulture);
            }
        }

        internal static string SetDescrAnisoSamOff
        {
            get
            {
                return ResourceManager.GetString("SetDescrAnisoSamOff", resourceCulture);
            }
        }

        internal static string SetDescrAnisoSamOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrAnisoSamOn", resourceCulture);
            }
        }

        internal static string SetDescrAO
        {
            get
            {
                return ResourceManager.GetString("SetDescrAO", resourceCulture);
            }
        }

        internal static string SetDescrAOFlags
        {
            get
            {
                return ResourceManager.GetString("SetDescrAOFlags", resourceCulture);
            }
        }

        internal static string SetDescrAOOff
        {
            get
            {
                return ResourceManager.GetString("SetDescrAOOff", resourceCulture);
            }
        }

        internal static string SetDescrAOOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrAOOn", resourceCulture);
            }
        }

        internal static string SetDescrAppCtrld
        {
            get
            {
                return ResourceManager.GetString("SetDescrAppCtrld", resourceCulture);
            }
        }

        internal static string SetDescrColScheme
        {
            get
            {
                return ResourceManager.GetString("SetDescrColScheme", resourceCulture);
            }
        }

        internal static string SetDescrConfTxtClOff
        {
            get
            {
                return ResourceManager.GetString("SetDescrConfTxtClOff", resourceCulture);
            }
        }

        internal static string SetDescrConfTxtClOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrConfTxtClOn", resourceCulture);
            }
        }

        internal static string SetDescrD3D9ControlBits
        {
            get
            {
                return ResourceManager.GetString("SetDescrD3D9ControlBits", resourceCulture);
            }
        }

        internal static string SetDescrDrvExtLmt
        {
            get
            {
                return ResourceManager.GetString("SetDescrDrvExtLmt", resourceCulture);
            }
        }

        internal static string SetDescrDynTiling
        {
            get
            {
                return ResourceManager.GetString("SetDescrDynTiling", resourceCulture);
            }
        }

        internal static string SetDescrForceDXT3Off
        {
            get
            {
                return ResourceManager.GetString("SetDescrForceDXT3Off", resourceCulture);
            }
        }

        internal static string SetDescrForceDXT3On
        {
            get
            {
                return ResourceManager.GetString("SetDescrForceDXT3On", resourceCulture);
            }
        }

        internal static string SetDescrHDROff
        {
            get
            {
                return ResourceManager.GetString("SetDescrHDROff", resourceCulture);
            }
        }

        internal static string SetDescrHDROn
        {
            get
            {
                return ResourceManager.GetString("SetDescrHDROn", resourceCulture);
            }
        }

        internal static string SetDescrHiPerf
        {
            get
            {
                return ResourceManager.GetString("SetDescrHiPerf", resourceCulture);
            }
        }

        internal static string SetDescrHiQuality
        {
            get
            {
                return ResourceManager.GetString("SetDescrHiQuality", resourceCulture);
            }
        }

        internal static string SetDescrHybridOGL
        {
            get
            {
                return ResourceManager.GetString("SetDescrHybridOGL", resourceCulture);
            }
        }

        internal static string SetDescrHybridSLI
        {
            get
            {
                return ResourceManager.GetString("SetDescrHybridSLI", resourceCulture);
            }
        }

        internal static string SetDescrHybridSLIDX10
        {
            get
            {
                return ResourceManager.GetString("SetDescrHybridSLIDX10", resourceCulture);
            }
        }

        internal static string SetDescrLOADBIAS
        {
            get
            {
                return ResourceManager.GetString("SetDescrLOADBIAS", resourceCulture);
            }
        }

        internal static string SetDescrMipMapBi
        {
            get
            {
                return ResourceManager.GetString("SetDescrMipMapBi", resourceCulture);
            }
        }

        internal static string SetDescrMipMapNone
        {
            get
            {
                return ResourceManager.GetString("SetDescrMipMapNone", resourceCulture);
            }
        }

        internal static string SetDescrMipMapTri
        {
            get
            {
                return ResourceManager.GetString("SetDescrMipMapTri", resourceCulture);
            }
        }

        internal static string SetDescrMultiCPUOff
        {
            get
            {
                return ResourceManager.GetString("SetDescrMultiCPUOff", resourceCulture);
            }
        }

        internal static string SetDescrMultiCPUOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrMultiCPUOn", resourceCulture);
            }
        }

        internal static string SetDescrNegLOD
        {
            get
            {
                return ResourceManager.GetString("SetDescrNegLOD", resourceCulture);
            }
        }

        internal static string SetDescrNegLODAllow
        {
            get
            {
                return ResourceManager.GetString("SetDescrNegLODAllow", resourceCulture);
            }
        }

        internal static string SetDescrNegLODClamp
        {
            get
            {
                return ResourceManager.GetString("SetDescrNegLODClamp", resourceCulture);
            }
        }

        internal static string SetDescrNoCPLAA
        {
            get
            {
                return ResourceManager.GetString("SetDescrNoCPLAA", resourceCulture);
            }
        }

        internal static string SetDescrNoCPLAF
        {
            get
            {
                return ResourceManager.GetString("SetDescrNoCPLAF", resourceCulture);
            }
        }

        internal static string SetDescrOff
        {
            get
            {
                return ResourceManager.GetString("SetDescrOff", resourceCulture);
            }
        }

        internal static string SetDescrOGLMultiDisplMdCompat
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLMultiDisplMdCompat", resourceCulture);
            }
        }

        internal static string SetDescrOGLMultiDisplMdMulti
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLMultiDisplMdMulti", resourceCulture);
            }
        }

        internal static string SetDescrOGLMultiDisplMdSingle
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLMultiDisplMdSingle", resourceCulture);
            }
        }

        internal static string SetDescrOGLMultiMonitorBufferDisable
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLMultiMonitorBufferDisable", resourceCulture);
            }
        }

        internal static string SetDescrOGLMultiMonitorBufferEnable
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLMultiMonitorBufferEnable", resourceCulture);
            }
        }

        internal static string SetDescrOGLSingleBackDepthBufferDisable
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLSingleBackDepthBufferDisable", resourceCulture);
            }
        }

        internal static string SetDescrOGLSingleBackDepthBufferEnable
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLSingleBackDepthBufferEnable", resourceCulture);
            }
        }

        internal static string SetDescrOGLSupport
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLSupport", resourceCulture);
            }
        }

        internal static string SetDescrOGLSupport2
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLSupport2", resourceCulture);
            }
        }

        internal static string SetDescrOGLThreadCtrl
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLThreadCtrl", resourceCulture);
            }
        }

        internal static string SetDescrOGLThreadCtrlErrorOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLThreadCtrlErrorOn", resourceCulture);
            }
        }

        internal static string SetDescrOGLThreadCtrlMultiGPUOff
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLThreadCtrlMultiGPUOff", resourceCulture);
            }
        }

        internal static string SetDescrOGLThreadCtrlMultiGPUOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLThreadCtrlMultiGPUOn", resourceCulture);
            }
        }

        internal static string SetDescrOGLVersion
        {
            get
            {
                return ResourceManager.GetString("SetDescrOGLVersion", resourceCulture);
            }
        }

        internal static string SetDescrOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrOn", resourceCulture);
            }
        }

        internal static string SetDescrPerf
        {
            get
            {
                return ResourceManager.GetString("SetDescrPerf", resourceCulture);
            }
        }

        internal static string SetDescrPowerAdaptive
        {
            get
            {
                return ResourceManager.GetString("SetDescrPowerAdaptive", resourceCulture);
            }
        }

        internal static string SetDescrPowerMaximum
        {
            get
            {
                return ResourceManager.GetString("SetDescrPowerMaximum", resourceCulture);
            }
        }

        internal static string SetDescrPrerenderLimit
        {
            get
            {
                return ResourceManager.GetString("SetDescrPrerenderLimit", resourceCulture);
            }
        }

        internal static string SetDescrQuality
        {
            get
            {
                return ResourceManager.GetString("SetDescrQuality", resourceCulture);
            }
        }

        internal static string SetDescrSLI
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLI", resourceCulture);
            }
        }

        internal static string SetDescrSLIAFR
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIAFR", resourceCulture);
            }
        }

        internal static string SetDescrSLIAFR3Way
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIAFR3Way", resourceCulture);
            }
        }

        internal static string SetDescrSLIAFR4Way
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIAFR4Way", resourceCulture);
            }
        }

        internal static string SetDescrSLIAFRSFR
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIAFRSFR", resourceCulture);
            }
        }

        internal static string SetDescrSLIAuto
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIAuto", resourceCulture);
            }
        }

        internal static string SetDescrSLIDX10
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIDX10", resourceCulture);
            }
        }

        internal static string SetDescrSLIEnabledOff
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIEnabledOff", resourceCulture);
            }
        }

        internal static string SetDescrSLIEnabledOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIEnabledOn", resourceCulture);
            }
        }

        internal static string SetDescrSLIGraphOff
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIGraphOff", resourceCulture);
            }
        }

        internal static string SetDescrSLIGraphOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIGraphOn", resourceCulture);
            }
        }

        internal static string SetDescrSLINewAFR
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLINewAFR", resourceCulture);
            }
        }

        internal static string SetDescrSLISFR
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLISFR", resourceCulture);
            }
        }

        internal static string SetDescrSLISingle
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLISingle", resourceCulture);
            }
        }

        internal static string SetDescrSLIStereo
        {
            get
            {
                return ResourceManager.GetString("SetDescrSLIStereo", resourceCulture);
            }
        }

        internal static string SetDescrTriOptOff
        {
            get
            {
                return ResourceManager.GetString("SetDescrTriOptOff", resourceCulture);
            }
        }

        internal static string SetDescrTriOptOn
        {
            get
            {
                return ResourceManager.GetString("SetDescrTriOptOn", resourceCulture);
            }
        }

        internal static string SetDescrTripleForced
        {
            get
            {
                return ResourceManager.GetString("SetDescrTripleForced", resourceCulture);
            }
        }

        internal static string SetDescrVSync
        {
            get
            {
                return ResourceManager.GetString("SetDescrVSync", resourceCulture);
            }
        }

        internal static string SettingNotInProfiles
        {
            get
            {
                return ResourceManager.GetString("SettingNotInProfiles", resourceCulture);
            }
        }

        internal static string SettingOnlyInOGLProfiles
        {
            get
            {
                return ResourceManager.GetString("SettingOnlyInOGLProfiles", resourceCulture);
            }
        }

        internal static string SLIDisabled
        {
            get
            {
                return ResourceManager.GetString("SLIDisabled", resourceCulture);
            }
        }

        internal static string SLIEnabled
        {
            get
            {
                return ResourceManager.GetString("SLIEnabled", resourceCulture);
            }
        }

        internal static string SLIModeAFR
        {
            get
            {
                return ResourceManager.GetString("SLIModeAFR", resourceCulture);
            }
        }

        internal static string SLIModeAFR3Way
        {
            get
            {
                return ResourceManager.GetString("SLIModeAFR3Way", resourceCulture);
            }
        }

        internal static string SLIModeAFR4Way
        {
            get
            {
                return ResourceManager.GetString("SLIModeAFR4Way", resourceCulture);
            }
        }

        internal static string SLIModeAFRSFR
        {
            get
            {
                return ResourceManager.GetString("SLIModeAFRSFR", resourceCulture);
            }
        }

        internal static string SLIModeAuto
        {
            get
            {
                return ResourceManager.GetString("SLIModeAuto", resourceCulture);
            }
        }

        internal static string SLIModeNewAFR
        {
            get
            {
                return ResourceManager.GetString("SLIModeNewAFR", resourceCulture);
            }
        }

        internal static string SLIModeSFR
        {
            get
            {
                return ResourceManager.GetString("SLIModeSFR", resourceCulture);
            }
        }

        internal static string SLIModeSingle
        {
            get
            {
                return ResourceManager.GetString("SLIModeSingle", resourceCulture);
            }
        }

        internal static string TitleAdaptExtendedProfiles
        {
            get
            {
                return ResourceManager.GetString("TitleAdaptExtendedProfiles", resourceCulture);
            }
        }

        internal static string TitleExportProfiles
        {
            get
            {
                return ResourceManager.GetString("TitleExportProfiles", resourceCulture);
            }
        }

        internal static string TitleImportProfiles
        {
            get
            {
                return ResourceManager.GetString("TitleImportProfiles", resourceCulture);
            }
        }

        internal static string WritingAppRegistryError
        {
            get
            {
                return ResourceManager.GetString("WritingAppRegistryError", resourceCulture);
            }
        }

        internal static string WritingGlobalRegistryError
        {
            get
            {
                return ResourceManager.GetString("WritingGlobalRegistryError", resourceCulture);
            }
        }

        internal static string WritingRegistryKey
        {
            get
            {
                return ResourceManager.GetString("WritingRegistryKey", resourceCulture);
            }
        }

        internal static string WrongDriverVersion
        {
            get
            {
                return ResourceManager.GetString("WrongDriverVersion", resourceCulture);
            }
        }

        internal static string XMLParseValueError
        {
            get
            {
                return ResourceManager.GetString("XMLParseValueError", resourceCulture);
            }
        }

        internal static string XMLReadError
        {
            get
            {
                return ResourceManager.GetString("XMLReadError", resourceCulture);
            }
        }
    }
}
