/*
 * Drives each calibration through the main form's buttons and text boxes while Station sets the
 * raw counts the unit reports. It then checks the computed factors and offsets both in the form
 * and in the shared PacerDeclares values that the next recording converts with. Under the steady
 * load the raw readings are 1100 counts horizontally and 1000, 2000, 3000 and 4000 on the four
 * vertical cells, and every expected number below is worked from those. Each calibration appends
 * one line to the calibration log, which the tests count. Several tests close and reopen the form
 * to prove that the values saved on closing are loaded again.
 */
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Microsoft.VisualBasic;
using Xunit;

namespace PacerPerformanceSystem.Tests
{
    /// <summary>Each calibration through its button, with the stand-in unit under a steady load.</summary>
    public class CalibrationTests
    {
        private static string[] LogLines()
        {
            // The log sits in the same folder as the configuration file. An absent log counts as
            // no lines, so a test that has calibrated nothing sees an empty array.
            string log = Path.Combine(Path.GetDirectoryName(Station.ConfigPath), "PacerCalibrationLog.txt");
            return File.Exists(log) ? File.ReadAllLines(log) : new string[0];
        }

        /// <summary>Both horizontal points, 10 kg at 1100 counts and 20 kg at 2100 counts.</summary>
        private static void CalibrateHForceWith10And20Kg(MainForm form)
        {
            // The typed loads are read in the selected unit, so kilograms are chosen first. The
            // first point is recorded at the load the form was opened with; Station.StandIn then
            // raises the horizontal reading to 2100 before the second point.
            form.RadioButtonKGUnits.Checked = true;
            form.TextBoxHForce1.Text = "10";
            form.TextBoxHForce2.Text = "20";
            Station.Record(form.ButtonHForce1);
            Station.StandIn("load=steady\nhforce=2100");
            Station.Record(form.ButtonHForce2);
        }

        [Fact]
        public void ZeroHForceFindsTheOffsetThatTheNextRecordingUses()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open(Station.Steady);

                Station.Record(form.ButtonZeroHForce);

                // The offset is the negated raw reading: 1100 counts under the steady load gives
                // -1100, both in the text box and in hforceoffset.
                Assert.Equal(-1100, Conversion.Val(form.TextBoxHForceOffset.Text), 0.5);
                Assert.Equal(-1100, PacerDeclares.hforceoffset, 0.5);
                Assert.False(form.CheckBoxTimeEndPoint.Checked);
                // Exactly one log line is expected, and it carries the offset with one decimal.
                Assert.Contains(Strings.Format(PacerDeclares.hforceoffset, "0.0"), LogLines().Single());
                Station.RecordFor(form, 1.0);
                // A fresh one-second recording adds the offset to each raw reading, so the mean
                // horizontal force comes out at zero.
                Assert.Equal(0, Station.Mean(PacerDeclares.hforce), 0.5);
            });
        }

        [Fact]
        public void ZeroVForceTwiceWithTheSameLoadGivesTheSameOffsets()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open(Station.Steady);

                // Zeroing twice must not stack. The second press has to work from the raw readings
                // again, not from already offset ones, or the offsets would differ.
                Station.Record(form.ButtonZeroVForce);
                Station.Record(form.ButtonZeroVForce);

                // The total offset is the negated sum of the four cells, 1000 + 2000 + 3000 + 4000
                // = 10000, while each cell keeps its own negated reading.
                Assert.Equal(-10000, Conversion.Val(form.TextBoxVForceOffset.Text), 0.5);
                Assert.Equal(-1000, PacerDeclares.vforceoffset1, 0.5);
                Assert.Equal(-2000, PacerDeclares.vforceoffset2, 0.5);
                Assert.Equal(-3000, PacerDeclares.vforceoffset3, 0.5);
                Assert.Equal(-4000, PacerDeclares.vforceoffset4, 0.5);
                // Each zeroing writes its own log line, so two presses leave two lines.
                Assert.Equal(2, LogLines().Length);
                Station.RecordFor(form, 1.0);
                Assert.Equal(0, Station.Mean(PacerDeclares.vforce), 0.5);
                Assert.Equal(0, Station.Mean(PacerDeclares.vforce3), 0.5);
            });
        }

        [Fact]
        public void TwoPointHorizontalCalibrationGivesTheFactorInTheChosenUnit()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open("load=steady\nhforce=1100");
                CalibrateHForceWith10And20Kg(form);

                Assert.Equal("1100", form.LabelADHForce1.Text);
                Assert.Equal("2100", form.LabelADHForce2.Text);
                // The slope is the load change over the count change. 10 kg over 1000 counts is
                // 0.01 kg per count, and times 9.807 N per kilogram that gives 0.09807.
                Assert.Equal(0.09807, Conversion.Val(form.TextBoxHForceCalFactor.Text), 0.00002);
                Assert.Equal(0.09807, PacerDeclares.hforcecal, 0.00002);
                Assert.Equal(2, LogLines().Length);
                form.RadioButtonPoundsUnits.Checked = true;
                // Switching to pounds and recalculating reuses the same two readings: 10 lb over
                // 1000 counts times 4.448 N per pound gives 0.04448.
                form.CalculateHForceSlope();
                Assert.Equal(0.04448, Conversion.Val(form.TextBoxHForceCalFactor.Text), 0.00002);

                // equal readings give no slope
                Station.StandIn("load=steady\nhforce=1100");
                Station.Record(form.ButtonHForce2);
                Assert.Equal("undefined", form.TextBoxHForceCalFactor.Text);
            });
        }

        [Fact]
        public void InACommaDecimalLocaleTheFactorAndOffsetKeepTheirFractionsAndAreSaved()
        {
            Station.OnUi(() =>
            {
                CultureInfo culture = Thread.CurrentThread.CurrentCulture;
                // In de-DE the decimal separator is a comma, and the factor and offset must still
                // keep their fractions through the text boxes and the saved file. The culture
                // belongs to the thread, so it is put back in finally to keep it out of later
                // tests.
                Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
                try
                {
                    MainForm form = Station.Open("load=steady\nhforce=1100");
                    // Before calibrating, the factor is the 0.1 loaded at opening, so a later
                    // 0.09807 can only come from the calibration.
                    Assert.Equal(0.1f, PacerDeclares.hforcecal);
                    CalibrateHForceWith10And20Kg(form);
                    Assert.Equal(0.09807, PacerDeclares.hforcecal, 0.00002);
                    Station.Record(form.ButtonZeroHForce);
                    // The zeroing recorded forces in newtons. Dividing their mean by the factor
                    // turns it back into counts, and the negation of that is the expected offset.
                    double offset = -Station.Mean(PacerDeclares.hforce) / PacerDeclares.hforcecal;
                    Assert.Equal(offset, PacerDeclares.hforceoffset, 0.005);

                    Station.Close();
                    // After reopening with config: null, the factor and offset must equal what the
                    // closing saved.
                    Station.Open(Station.Steady, config: null);
                    Assert.Equal(0.09807, PacerDeclares.hforcecal, 0.00002);
                    Assert.Equal(offset, PacerDeclares.hforceoffset, 0.005);
                }
                finally
                {
                    Thread.CurrentThread.CurrentCulture = culture;
                }
            });
        }

        [Fact]
        public void TwoPointVerticalCalibrationGivesTheFactorInNewtons()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open(Station.Steady);
                form.TextBoxVForce1.Text = "100";
                form.TextBoxVForce2.Text = "200";

                Station.Record(form.ButtonVForce1);
                Station.StandIn("load=steady\nvforce1=1250\nvforce2=2250\nvforce3=3250\nvforce4=4250");
                Station.Record(form.ButtonVForce2);

                // Under the steady load the four cells add up to 10000 counts. The second reading
                // adds 250 to each cell, giving 11000, and 100 N over those 1000 counts is 0.1 N
                // per count.
                Assert.Equal("10000", form.LabelADVForce1.Text);
                Assert.Equal("11000", form.LabelADVForce2.Text);
                Assert.Equal(0.1, Conversion.Val(form.TextBoxVForceCalFactor.Text), 0.00002);
                Assert.Equal(2, LogLines().Length);
            });
        }

        [Fact]
        public void TypedFactorsAndOffsetsAreUsedSavedOnClosingAndLoadedAtTheNextStart()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open(Station.Steady);
                // Typing into the boxes is enough for the next recording to use the values; no
                // calibration button is pressed.
                form.TextBoxHForceCalFactor.Text = "0.5";
                form.TextBoxHForceOffset.Text = "-100";
                form.TextBoxVForceCalFactor.Text = "0.2";
                form.TextBoxVForceOffset.Text = "-50";

                Station.RecordFor(form, 1.0);
                // Horizontal force is (raw + offset) × factor, so (1100 - 100) × 0.5 = 500. The
                // vertical force is (10000 - 50) × 0.2 = 1990.
                Assert.Equal(500, Station.Mean(PacerDeclares.hforce), 0.5);
                Assert.Equal((10000 - 50) * 0.2, Station.Mean(PacerDeclares.vforce), 0.5);

                Station.Close();
                // Closing writes the typed values into the configuration file as key=value lines.
                string saved = File.ReadAllText(Station.ConfigPath);
                Assert.Contains("hforcecal=0.5", saved);
                Assert.Contains("vforceoffset=-50", saved);

                form = Station.Open(Station.Steady, config: null);
                Assert.Equal("0.5", form.TextBoxHForceCalFactor.Text);
                Assert.Equal("-100", form.TextBoxHForceOffset.Text);
                Assert.Equal("0.2", form.TextBoxVForceCalFactor.Text);
                Assert.Equal("-50", form.TextBoxVForceOffset.Text);
            });
        }
    }
}
