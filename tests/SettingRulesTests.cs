/*
 * Exercises the settings model without the window. Profiles are written to and read from files
 * under the rules folder through XMLStorage, and Settings objects are compared with their
 * Equals(other, flag) overload. One test reads a hand-written nvapps.xml and writes it in both
 * formats. Another sends each AA category through nvapps.xml and through a registry value. A third
 * merges changed global settings into the Base Profile. The constructor makes sure a nHancerMain
 * singleton exists before any settings are built.
 */
using System;
using System.Collections;
using System.IO;
using nHancer;
using nHancer.AppData;
using nHancer.XML;
using Xunit;

namespace nHancerTests
{
    // The rules the settings jobs rest on, through the AppData and XML classes: nvapps.xml PROPERTY entries, AA modes
    // in XML and registry values, the Base Profile merge.
    public class SettingRulesTests
    {
        /// <summary>
        /// All files of these tests go to this one folder, which Write creates on demand. A later
        /// write of the same name replaces the earlier file, as aa.xml is replaced on every round
        /// of the AA test.
        /// </summary>
        private static readonly string Dir = Path.Combine(App.Home, "rules");

        /// <summary>
        /// xUnit builds a new instance for each test, so this runs before every test. A singleton
        /// that is already present is left in place; only a missing one is created, by setting the
        /// private static field through reflection.
        /// </summary>
        public SettingRulesTests()
        {
            // the profiles read the driver version of the running nHancer
            if (nHancerMain.GetInstance() == null)
                typeof(nHancerMain).GetField("singleInstance", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic)
                    .SetValue(null, new nHancerMain());
        }

        /// <summary>
        /// Writes the profiles to Dir\name and returns the full path, so a call can be nested in
        /// Read. The flag passed to WriteStorage is the inverse of extended, as the profile tests
        /// pair them: true for the NV format, false for the extended scheme.
        /// </summary>
        private static string Write(ArrayList apps, bool extended, string name)
        {
            Directory.CreateDirectory(Dir);
            string file = Path.Combine(Dir, name);
            XMLStorage storage = new XMLStorage(file, false, extended);
            storage.SetAppSettings(apps);
            storage.WriteStorage(!extended);
            return file;
        }

        /// <summary>
        /// Reads the file in the format it was written in and returns its first profile. A failed
        /// read fails the test at once, and a file without profiles throws on the index.
        /// </summary>
        private static AppDefinition Read(string file, bool extended)
        {
            XMLStorage storage = new XMLStorage(file, false, extended);
            Assert.True(storage.ReadStorage(true));
            return (AppDefinition)storage.GetAppSettings()[0];
        }

        /// <summary>
        /// Makes a Foo profile with foo.exe whose settings the caller shapes before the profile is
        /// handed back.
        /// </summary>
        private static AppDefinition Profile(Action<Settings> set)
        {
            AppDefinition app = new AppDefinition("Foo", false);
            app.AddExecutable(new AppDefinition.ExecDefinition(app, "foo.exe", null));
            set(app.Settings);
            return app;
        }

        // NVIDIA's values (no Itemtype in nvapps.xml) are predefined, Itemtype="" marks the user's; both, an unknown
        // property and the decimal ogl_version survive nvapps.xml and the extended scheme
        [Fact]
        public void NVAppsPropertiesRoundTrip()
        {
            Directory.CreateDirectory(Dir);
            string source = Path.Combine(Dir, "source.xml");
            // The source has five properties: vsync and triple buffering with no Itemtype, AA and
            // the OpenGL version with an empty Itemtype, and one label no setting knows. The
            // OpenGL version is the only value written in decimal.
            File.WriteAllText(source, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<FILE><INFO Number=\"00001036\"/><PROFILESET>"
                + "<PROFILE Label=\"Foo\"><APPLICATION Label=\"foo.exe\"/>"
                + "<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\"/><PROPERTY Label=\"triple_buffering\" Value=\"0x00000001\"/>"
                + "<PROPERTY Label=\"aa_default\" Value=\"0x00000010\" Itemtype=\"\"/>"
                + "<PROPERTY Label=\"ogl_version\" Value=\"3223090\" Itemtype=\"\"/>"
                + "<PROPERTY Label=\"unknown_label\" Value=\"0x00000005\"/></PROFILE></PROFILESET></FILE>");
            AppDefinition foo = Read(source, false);
            VSyncMode vsync = (VSyncMode)foo.Settings[SettingType.VSync];
            AAMode aa = (AAMode)foo.Settings[SettingType.AntiAliasing];
            // Triple buffering comes from its own PROPERTY but lands on the VSyncMode as
            // TripleBuffer.
            Assert.True(vsync.Overridden && vsync.IsPredefined);
            Assert.Equal(2, vsync.RadioButtonIndex);
            Assert.Equal(OnOffType.On, vsync.TripleBuffer);
            Assert.True(aa.Overridden && !aa.IsPredefined);
            // Assert.Same requires the AA value to select the very AntiAliasing object at
            // sub-index 2 of category 2, not an equal copy.
            Assert.Same(AntiAliasing.getAABySubIndex(2, 2), aa.SelAAMode);
            Assert.Equal("2.1", ((OGLVersionMode)foo.Settings[SettingType.OGLVersion]).VersionString);

            // In nvapps.xml a predefined value is written with no Itemtype at all, so its element
            // closes right after Value. The user's values keep Itemtype="", and the unknown
            // property is written back unchanged.
            string nvapps = File.ReadAllText(Write(new ArrayList { foo }, false, "nvapps.xml"));
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\" />", nvapps);
            Assert.Contains("<PROPERTY Label=\"aa_default\" Value=\"0x00000010\" Itemtype=\"\"", nvapps);
            Assert.Contains("<PROPERTY Label=\"ogl_version\" Value=\"3223090\" Itemtype=\"\"", nvapps);
            Assert.Contains("<PROPERTY Label=\"unknown_label\" Value=\"0x00000005\" />", nvapps);
            string extended = File.ReadAllText(Write(new ArrayList { foo }, true, "extended.xml"));
            // The extended scheme instead marks the predefined value with Itemtype="PreDef".
            Assert.Contains("<PROPERTY Label=\"vsync_default\" Value=\"0x47814940\" Itemtype=\"PreDef\"", extended);

            // Both files must read back to settings equal to the original under Equals(...,
            // false), which also compares the predefined flags, as the Base Profile test shows.
            foreach (AppDefinition back in new[] { Read(Path.Combine(Dir, "nvapps.xml"), false), Read(Path.Combine(Dir, "extended.xml"), true) })
                Assert.True(back.Settings.Equals(foo.Settings, false));
        }

        // every AA category (with gamma and transparency flags) comes back from nvapps.xml and from the registry value;
        // "off" and "application-controlled" share mode bits 0 and differ by the selector only
        [Fact]
        public void AAModesRoundTrip()
        {
            // Six AA categories, 0 to 5, are tested; the first mode of each stands for its
            // category.
            for (int type = 0; type < 6; type++)
            {
                AntiAliasing mode = AntiAliasing.getAABySubIndex(type, 0);
                AppDefinition foo = Profile(s =>
                {
                    AAMode set = (AAMode)s[SettingType.AntiAliasing];
                    set.Overridden = true;
                    // The radio index is the category number, so each round selects one category.
                    set.RadioButtonIndex = mode.Type;
                    // Only categories above 1 get the gamma and transparency flags; the first two
                    // make the round trip with none.
                    if (mode.Type > 1)
                    {
                        set.AAGammaMode = true;
                        set.AATransMode = 1;
                    }
                });
                AAMode aa = (AAMode)foo.Settings[SettingType.AntiAliasing];
                // Write, then Read of the returned path, gives the AA setting after a pass through
                // nvapps.xml.
                AAMode aaBack = (AAMode)Read(Write(new ArrayList { foo }, false, "aa.xml"), false).Settings[SettingType.AntiAliasing];
                // The result is compared with == against the catalogue entry, and the two labels
                // in the message show which category came back wrong.
                Assert.True(mode == aaBack.SelAAMode, mode.Label + " read back from nvapps.xml as " + aaBack.SelAAMode.Label);
                Assert.True(aa.Equals(aaBack));

                // A fresh Settings with no profile, given only the first registry value of the
                // written setting under the AA value name, must arrive at the same mode.
                AAMode fromRegistry = (AAMode)new Settings(null)[SettingType.AntiAliasing];
                fromRegistry.SetRegValue("D3DOGL_70835937", aa.RegValues[0]);
                Assert.True(mode == fromRegistry.SelAAMode, mode.Label + " read back from the registry as " + fromRegistry.SelAAMode.Label);
            }
        }

        // the Base Profile merge: only the changed global values are copied, as the user's, and the profile then equals
        // the global settings in those; Equals of profiles also weighs the override and predefined flags
        [Fact]
        public void BaseProfileMergeCopiesChangedGlobalValues()
        {
            Settings global = new Settings(null);
            AppDefinition baseProfile = new AppDefinition(AppDefinition.BaseProfileName, false);
            VSyncMode predefined = (VSyncMode)baseProfile.Settings[SettingType.VSync];
            // The Base Profile starts with a vsync value marked with ItemTypePreDef.
            predefined.SetXMLProperty("vsync_default", "0x08416747", null, null, Setting.ItemTypePreDef);
            // ResetChanged comes first so that only the edits below, VSync's radio index and
            // triple buffering and the LODBIAS value, are marked as changed for the merge.
            global.ResetChanged();
            global[SettingType.VSync].RadioButtonIndex = 2;
            ((VSyncMode)global[SettingType.VSync]).TripleBuffer = OnOffType.On;
            global[SettingType.LODBIAS].D3DHexValue = 4;

            // The merge overwrites the predefined vsync value: it becomes overridden and the
            // user's, with the global radio index and triple buffering. LODBIAS is taken over too,
            // while SysPerformance, unchanged globally, stays not overridden.
            baseProfile.Settings.CopyFrom(global, false, true, true, true);
            Assert.True(predefined.Overridden && !predefined.IsPredefined);
            Assert.Equal(2, predefined.RadioButtonIndex);
            Assert.Equal(OnOffType.On, predefined.TripleBuffer);
            Assert.Equal(4u, baseProfile.Settings[SettingType.LODBIAS].D3DHexValue);
            Assert.False(baseProfile.Settings[SettingType.SysPerformance].Overridden);

            // A second profile copies the merged settings with a different last flag and then
            // equals them.
            AppDefinition other = Profile(s => s.CopyFrom(baseProfile.Settings, true, true, true, false));
            Assert.True(other.Settings.Equals(baseProfile.Settings, false));
            // Flipping only the predefined flag breaks equality with false but not with true, so
            // true leaves that flag out of the comparison. An override flag, as on HDR, still
            // counts with true.
            other.Settings[SettingType.VSync].IsPredefined = true;
            Assert.False(other.Settings.Equals(baseProfile.Settings, false));
            Assert.True(other.Settings.Equals(baseProfile.Settings, true));
            other.Settings[SettingType.HDR].Overridden = true;
            Assert.False(other.Settings.Equals(baseProfile.Settings, true));
            // The global settings equal the merged profile, but an HDR change made globally after
            // the merge, and so never copied, makes them differ.
            Assert.True(global.Equals(baseProfile.Settings, false));
            global[SettingType.HDR].D3DHexValue = 0;
            Assert.False(global.Equals(baseProfile.Settings, false));
        }
    }
}
