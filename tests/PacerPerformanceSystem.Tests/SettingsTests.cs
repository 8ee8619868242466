/*
 * Checks loading and saving of the INI configuration through PacerFunctions. The files are ones
 * Station places in the public documents folder, and PacerDeclares.configfile holds their path.
 * Missing keys take defaults that are written back, and a save followed by a load must return
 * every changed value.
 */
using System.IO;
using Xunit;

namespace PacerPerformanceSystem.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void LoadSettingsOnAnEmptyFileGivesTheDefaultsAndWritesThemIntoIt()
        {
            // An empty file has no keys, so every setting takes its default.
            PacerDeclares.configfile = Station.NewPublicFolder("");

            PacerFunctions.LoadSettings();

            Assert.Equal(200f, PacerDeclares.samplerate);
            Assert.Equal(0.02f, PacerDeclares.distancecalibration);
            Assert.Equal(0.001f, PacerDeclares.vforcecal);
            Assert.Equal(34f, PacerDeclares.totalinertia);
            Assert.Equal("Newtons", PacerDeclares.forceunits);
            Assert.Equal(1, PacerDeclares.treadmilltype);
            Assert.True(PacerDeclares.countinstage);
            Assert.False(PacerDeclares.showrealtime);
            string written = File.ReadAllText(PacerDeclares.configfile);
            Assert.Contains("[Sampling and Calibration]", written);
            Assert.Contains("hforcecal=0.001", written);
            Assert.Contains("speedunits=meters/second", written);
            Assert.Contains("velocityfiltercutoff=4", written);
            // Getting 0.02 rather than the 9 passed as the fallback shows the default was written
            // into the file.
            Assert.Equal("0.02", PacerFunctions.GetFromINI("Sampling and Calibration", "distancecalibration", "9", PacerDeclares.configfile));
        }

        [Fact]
        public void ChangedSettingsSurviveSaveThenLoad()
        {
            PacerDeclares.configfile = Station.NewPublicFolder(Station.ShippedConfig);
            PacerFunctions.LoadSettings();
            PacerDeclares.hforcecal = 0.25f;
            PacerDeclares.vforceoffset3 = -12.5f;
            PacerDeclares.showrealtime = true;
            PacerDeclares.forceunits = "pounds";
            PacerDeclares.treadmilltype = 2;

            PacerFunctions.SaveSettings();
            // The values are overwritten with ones never saved, so only a load from the file can
            // bring the saved ones back.
            PacerDeclares.hforcecal = 9;
            PacerDeclares.vforceoffset3 = 9;
            PacerDeclares.showrealtime = false;
            PacerDeclares.forceunits = "";
            PacerDeclares.treadmilltype = 9;
            PacerFunctions.LoadSettings();

            Assert.Equal(0.25f, PacerDeclares.hforcecal);
            Assert.Equal(-12.5f, PacerDeclares.vforceoffset3);
            Assert.True(PacerDeclares.showrealtime);
            Assert.Equal("pounds", PacerDeclares.forceunits);
            Assert.Equal(2, PacerDeclares.treadmilltype);
        }

        [Fact]
        public void FindProgramFolderNeedsPPSConfigInThePublicDocuments()
        {
            Station.OnUi(() =>
            {
                Station.Close();
                Station.NewPublicFolder(Station.ShippedConfig);
                Assert.True(PacerFunctions.FindProgramFolder());
                Assert.EndsWith(@"\Documents\Pacer Performance System\PPSConfig.ini", PacerDeclares.configfile);
                // FindProgramFolder reports to the status label of the project's default MainForm
                // instance, so that form is the one read here.
                Assert.Equal("Configuration file found: PPSConfig.ini", My.MyProject.Forms.MainForm.StatusLabel.Text);

                // With no folder, FindProgramFolder shows exactly one dialog, which Station
                // dismisses, and returns false. found starts true, so the false must come from the
                // call.
                Station.NewPublicFolder(null);
                bool found = true;
                Assert.Equal(1, Station.DismissDialogs(() => found = PacerFunctions.FindProgramFolder()));
                Assert.False(found);
            });
        }
    }
}
