/*
 * Runs whole tests through the main form's Start button, with Station setting how the unit
 * behaves. It then checks the recorded arrays, the processed gait measures, the plotted series and
 * the summary labels. Samples are numbered from 1, so sample i lies at (i - 1)/200 s: a 3 s
 * recording holds 601 samples and sample 2 is at 0.005 s.
 */
using System;
using System.Linq;
using Xunit;

namespace PacerPerformanceSystem.Tests
{
    public class RecordingTests
    {
        [Fact]
        public void AWalkIsRecordedProcessedAndPlotted()
        {
            Station.OnUi(() =>
            {
                MainForm form = Station.Open("load=walk\nspeed=1.5");
                form.CheckBoxPlotDistance.Checked = true;

                Station.RecordFor(form, 3.0);

                Assert.Equal("Start", form.ButtonStartStop.Text);
                Assert.Equal(601, PacerDeclares.samplecount);
                Assert.Equal(3.0f, PacerDeclares.timepoint[601], 3);
                // The data rate is measured during the run, so it can only be bounded, not fixed.
                Assert.InRange(PacerDeclares.datarate, 150f, 215f);
                // At 1.5 m/s, 3 s covers 4.5 m. Steps of 0.75 m come at 2 a second, giving six
                // steps that alternate legs.
                Assert.Equal(4.5, PacerDeclares.distance[601], 0.03);
                Assert.Equal(1.5, PacerDeclares.velocity[300], 0.05);
                Assert.Equal(6, PacerDeclares.stepcount);
                for (int step = 2; step <= PacerDeclares.stepcount; step++)
                {
                    Assert.Equal(2.0, PacerDeclares.steprate[step], 0.1);
                    Assert.Equal(0.75, PacerDeclares.steplength[step], 0.03);
                    Assert.NotEqual(PacerDeclares.rightleg[step - 1], PacerDeclares.rightleg[step]);
                }
                // The distance plot gets a point per sample because its box was ticked, and the
                // stride-rate plot gets a point per step.
                Assert.Equal(PacerDeclares.samplecount, form.FastLineDistance.Count);
                Assert.Equal(PacerDeclares.stepcount, form.FastLineStrideRate.Count);
                Assert.StartsWith("duration 3.00 s, distance 4.5", form.LabelGraphSummary.Text);
                Assert.StartsWith("6 steps, mean step rate", form.LabelGaitSummary.Text);
                Assert.EndsWith("right 3, left 3", form.LabelGaitSummary.Text);
            });
        }

        [Fact]
        public void WithNoUnitStartSaysSoAndNoTestRuns()
        {
            Station.OnUi(() =>
            {
                // The handshake gets only 0.5 s with no unit answering before Start is pressed.
                MainForm form = Station.Open("unit=absent", handshakeSeconds: 0.5);

                form.ButtonStartStop.PerformClick();

                // The press must leave the run flag and the read timer off and the button text
                // unchanged, so no test begins.
                Assert.Equal("XPV7 not found", form.StatusLabel.Text);
                Assert.False(XPV7_Support.Run_flag);
                Assert.False(form.USB_Read_Period.Enabled);
                Assert.Equal("Start", form.ButtonStartStop.Text);
            });
        }

        [Fact]
        public void TheAcquisitionConvertsTheRawReadings()
        {
            Station.OnUi(() =>
            {
                // Each setting changes one part of the conversion, so the expected values below
                // show where it applies.
                string config = Station.ConfigWith("hforcecal=0.5", "hforceoffset=-100", "vforcecal=0.2", "loadcell1=2",
                    "vforceoffset=-50", "vforceoffset1=10", "vforceoffset4=-40");
                MainForm form = Station.Open(Station.Steady + "speed=1.0", config);
                // The two conversion multipliers are shared statics. They are reset in finally so
                // later tests see 1 again even if the recording throws.
                PacerDeclares.forceconv = 2;
                PacerDeclares.distanceconv = 3;
                try
                {
                    Station.RecordFor(form, 1.0);
                }
                finally
                {
                    PacerDeclares.forceconv = 1;
                    PacerDeclares.distanceconv = 1;
                }

                // Horizontal: (1100 - 100) × 0.5 × 2 = 1000. Cell 1 is first multiplied by its
                // loadcell1 value of 2 and then gets its own offset: (2000 + 10) × 0.4 = 804. Cell
                // 2 has no offset: 2000 × 0.4 = 800.
                Assert.Equal((1100 - 100) * 0.5 * 2, Station.Mean(PacerDeclares.hforce), 0.5);
                Assert.Equal((1000 * 2 + 10) * 0.2 * 2, Station.Mean(PacerDeclares.vforce1), 0.5);
                Assert.Equal(2000 * 0.2 * 2, Station.Mean(PacerDeclares.vforce2), 0.5);
                Assert.Equal((4000 - 40) * 0.2 * 2, Station.Mean(PacerDeclares.vforce4), 0.5);
                // The total uses the cells after their loadcell multipliers but without their own
                // offsets, then applies the overall offset: (2000 + 2000 + 3000 + 4000 - 50) × 0.4
                // = 4380.
                Assert.Equal((2000 + 2000 + 3000 + 4000 - 50) * 0.2 * 2, Station.Mean(PacerDeclares.vforce), 0.5);
                Assert.Equal(70, Station.Mean(PacerDeclares.heartrate), 0.5);
                Assert.Equal(0.005f, PacerDeclares.timepoint[2]);
                Assert.Equal(0, PacerDeclares.distance[2]);
                // Distance is zero at sample 2 and ends near 1.0 m/s × 1 s × distanceconv 3 = 3.0.
                Assert.Equal(3.0, PacerDeclares.distance[PacerDeclares.samplecount], 0.1);
            });
        }

        [Fact]
        public void TheRealTimeGaitWindowCountsStepsWhileTheTestRuns()
        {
            Station.OnUi(() =>
            {
                // With showrealtime set, the real-time gait window opens and counts steps while
                // the run goes on.
                MainForm form = Station.Open("load=walk\nspeed=1.5", Station.ConfigWith("showrealtime=true"));

                Station.RecordFor(form, 2.6);

                RealTimeGait gait = My.MyProject.Forms.RealTimeGait;
                Assert.True(gait.Visible);
                // In 2.6 s at two steps a second, five steps are counted: three right and two
                // left, with one value line for each. The stride frequency of 1.0 is half that
                // step rate.
                Assert.Equal(5, gait.totalsteps);
                Assert.Equal(3, PacerDeclares.rightsteps);
                Assert.Equal(2, PacerDeclares.leftsteps);
                Assert.Equal(5, gait.LabelValues.Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length);
                Assert.Equal(1.0, PacerDeclares.RTStrideFrequency, 0.05);
                Assert.Equal(0.75, PacerDeclares.RTStrideLength, 0.03);
                Assert.StartsWith("steps 5 (left 2, right 3)", gait.LabelMeasures.Text);
            });
        }
    }
}
