/*
 * Checks the two rule sets that profile import and re-import build on, using profiles made by the
 * local helper. The first test ranks candidate profiles against an imported one with
 * FindBestMatchInAppList and reduces the ranking to a single winner. It then runs the exe and name
 * searches on the main instance's ApplicationList inside App.Invoke. The second test reads a
 * hand-made nvapps.xml with XMLStorage, writes it back in the NV format and in the extended
 * scheme, and finally feeds it a malformed file. Both tests bracket their work with App.Reset,
 * App.Start and App.Stop.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using nHancer;
using nHancer.AppData;
using nHancer.XML;
using Xunit;

namespace nHancerTests
{
    // The rules the profile jobs rest on: matching profiles in import/re-import, and reading/writing nvapps.xml.
    public class ProfileRulesTests
    {
        /// <summary>
        /// Builds a profile with one ExecDefinition per given exe, in order. With no exes the
        /// profile has none, as the exe-less Foo in the list searches needs.
        /// </summary>
        static AppDefinition Profile(string name, params string[] exes)
        {
            AppDefinition app = new AppDefinition(name, false);
            foreach (string exe in exes)
                app.AddExecutable(new AppDefinition.ExecDefinition(app, exe, null));
            return app;
        }

        // match levels of FindBestMatchInAppList, the single best match (none when two are equally good), and the
        // exe/name searches
        [Fact]
        public void MatchingByExecutablesAndName()
        {
            App.Reset();
            nHancerMain main = App.Start("/nosplash");
            // Besides foo, which matches the import exactly, fooOther shares only the name, Both
            // shares only an exe written in upper case, and Zed shares nothing. One and the
            // disabled profile are used only by the list searches further down.
            AppDefinition foo = Profile("Foo", "foo.exe"), fooOther = Profile("Foo", "bar.exe"), both = Profile("Both", "FOO.EXE", "x.exe"),
                one = Profile("One", "foo.exe"), disabled = Profile(string.Format(nHancer.Texts.OriginalDisabledProfile, "Foo")), zed = Profile("Zed", "zed.exe");
            ArrayList list = new ArrayList { foo, fooOther, both, zed };
            AppDefinition import = Profile("Foo", "foo.exe");

            var matches = main.FindBestMatchInAppList(import, list, nHancerMain.MatchLevelEnum.nameOnly);
            // Three of the four candidates match and Zed is absent. The allExes level can only
            // come from Both, whose name differs, so FOO.EXE counts as foo.exe despite its case.
            Assert.Equal(new[] { nHancerMain.MatchLevelEnum.identicalExesWithName, nHancerMain.MatchLevelEnum.allExes, nHancerMain.MatchLevelEnum.nameOnly },
                matches.Select(m => m.Value).ToArray());
            nHancerMain.MatchLevelEnum level;
            // The best level wins: foo, at identicalExesWithName, comes back with that level
            // through the out parameter.
            Assert.Same(foo, main.GetSingleBestMatchFromMatchList(matches, out level));
            Assert.Equal(nHancerMain.MatchLevelEnum.identicalExesWithName, level);
            // Raising the minimum level to identicalExes drops the allExes and nameOnly matches,
            // leaving foo alone.
            Assert.Equal(new[] { foo }, main.FindBestMatchInAppList(import, list, nHancerMain.MatchLevelEnum.identicalExes).Select(m => m.AppDef));

            // A second profile just like foo ties with it at the top level, and the tie yields
            // null instead of either one.
            list.Add(Profile("Foo", "foo.exe"));
            Assert.Null(main.GetSingleBestMatchFromMatchList(main.FindBestMatchInAppList(import, list, nHancerMain.MatchLevelEnum.nameOnly), out level));

            App.Invoke(() =>
            {
                main.ApplicationList.Clear();
                main.ApplicationList.AddRange(new[] { foo, fooOther, both, one, disabled, Profile("Foo") });
                // With true, a profile qualifies only when it holds every exe of the searched one.
                // foo, Both (despite its extra x.exe) and One do, in list order, while fooOther,
                // the disabled profile and the exe-less Foo do not.
                Assert.Equal(new[] { foo, both, one }, main.FindProfilesWithSameExecs(import, true).Cast<AppDefinition>());
                // Two adds two.exe, which no profile has. With false one shared exe is enough, so
                // the same three come back.
                Assert.Equal(new[] { foo, both, one }, main.FindProfilesWithSameExecs(Profile("Two", "foo.exe", "two.exe"), false).Cast<AppDefinition>());
                // With true, two.exe must be present as well, so no profile qualifies.
                Assert.Empty(main.FindProfilesWithSameExecs(Profile("Two", "foo.exe", "two.exe"), true));
                // With both flags set, the number of name matches falls from three to two.
                Assert.Equal(3, main.FindProfilesWithSameName(import, false, false).Count);
                Assert.Equal(2, main.FindProfilesWithSameName(import, true, true).Count);
                main.ApplicationList.Clear();
            });
            App.Stop();
        }

        // reading: a bare '&' and 'value=' are accepted, unknown attributes and elements go to ErrorList, profiles without
        // a label are skipped, a broken file is not read; writing: a bare "&" without BOM in NV format, "&amp;" with BOM
        // in the extended scheme
        [Fact]
        public void XmlReadAndWriteRules()
        {
            App.Reset();
            App.Start("/nosplash");
            string file = ProfileJobTests.Temp("rules.xml");
            // The fifth line of the text holds a bare '&' inside an attribute, an unknown Foo
            // attribute, a lower-case 'value' and an unknown Bar element. A PROFILE with no Label
            // follows it.
            File.WriteAllText(file, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<FILE>\n<INFO Number=\"00001036\"/>\n<PROFILESET>\n"
                + "<PROFILE Label=\"Tom & Jerry\" Foo=\"1\"><APPLICATION Label=\"tj.exe\"/><PROPERTY Label=\"vsync_default\" value=\"0x47814940\"/><Bar/></PROFILE>\n"
                + "<PROFILE><APPLICATION Label=\"nolabel.exe\"/></PROFILE>\n</PROFILESET>\n</FILE>\n");
            XMLStorage storage = new XMLStorage(file, false, false);
            // The read succeeds despite these, and each problem becomes a text in ErrorList
            // instead of an exception.
            Assert.True(storage.ReadStorage(true));
            Assert.Equal(2, storage.ErrorList.Count);
            // LineNumber 5 is the first PROFILE, since the declaration, FILE, INFO and PROFILESET
            // fill the four lines before it. The attribute error is listed before the element
            // error, and the position is matched loosely with \d+.
            Assert.Matches(@"^Unknown Attribute: Foo='1' - LineNumber: 5 - LinePosition: \d+$", storage.ErrorList[0]);
            Assert.Matches(@"^Unknown Element: Bar - LineNumber: 5 - LinePosition: \d+$", storage.ErrorList[1]);
            // Assert.Single both checks that the label-less profile was skipped and returns the
            // one that remains.
            AppDefinition tj = Assert.Single(storage.GetAppSettings().Cast<AppDefinition>());
            Assert.Equal("Tom & Jerry", tj.AppName);
            // The lower-case 'value' attribute was still taken as the vsync value.
            Assert.True(tj.Settings[SettingType.VSync].Overridden);

            // WriteStorage(true) on the non-extended storage gives the NV format. The first byte
            // is '<', so no UTF-8 BOM precedes it, the '&' stays bare, the INFO Number read
            // earlier is kept, and the attribute is written as 'Value'.
            storage.SetAppSettings(new ArrayList { tj });
            storage.WriteStorage(true);
            byte[] nv = File.ReadAllBytes(file);
            Assert.Equal((byte)'<', nv[0]);
            string text = File.ReadAllText(file);
            Assert.Contains("Label=\"Tom & Jerry\"", text);
            Assert.Contains("Number=\"00001036\"", text);
            Assert.Contains("Value=\"0x47814940\"", text);

            // The same file goes through an XMLStorage whose third argument is true and is written
            // with false. Now the file opens with the EF BB BF BOM and the '&' is escaped.
            XMLStorage extended = new XMLStorage(file, false, true);
            extended.SetAppSettings(new ArrayList { tj });
            extended.WriteStorage(false);
            Assert.Equal(new byte[] { 0xEF, 0xBB, 0xBF }, File.ReadAllBytes(file).Take(3));
            Assert.Contains("Label=\"Tom &amp; Jerry\"", File.ReadAllText(file));
            // The PROFILE element is never closed, so the XML is malformed. ReadStorage then
            // reports false and GetAppSettings is empty, even though SetAppSettings had given this
            // storage a profile before.
            File.WriteAllText(file, "<FILE><PROFILESET><PROFILE Label=\"X\"></PROFILESET></FILE>");
            Assert.False(extended.ReadStorage(true));
            Assert.Empty(extended.GetAppSettings());
            App.Stop();
        }
    }
}
