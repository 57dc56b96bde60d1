using System.Linq;
using System.Windows.Forms;
using nHancer;
using nHancer.AppData;
using Xunit;

namespace nHancerTests
{
    public class StartTests
    {
        // the start reads the stand-in GPU and driver, the driver key's global values and the seeded profiles
        [Fact]
        public void StartsWithSeededProfilesAndGlobalValues()
        {
            App.Reset();
            nHancerMain main = App.Start("/nosplash");
            Assert.Equal(18618u, main.GeForceDriverVersion);
            Assert.Equal(0x0191u, main.HardwareID);
            Assert.Contains(main.ApplicationList.Cast<AppDefinition>(), app => app.AppName == "Crysis");
            Assert.NotNull(main.BaseProfile);
            RadioButton[] vsync = App.Control<RadioButton[]>("rdButtonsVSync");
            // The checked VSync radio reflects the driver key's seeded global value.
            Assert.True(App.Invoke(() => vsync[1].Checked));
            App.Stop();
        }
    }
}
