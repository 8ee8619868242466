/*
 * Draws recorded test data on two TeeChart charts and runs the force zeroing and two-point force
 * calibration steps for this form. PlotSeries reads the shared static arrays in PacerDeclares into
 * fast-line series chosen by check boxes. Time series use indexes 1..samplecount and step series
 * use 1..stepcount. After filling the series it refreshes both charts and the two summaries, and
 * every check box handler here simply reruns it. The calibration buttons arm a timed 2.0 s test,
 * store a calmode of 1 to 6 and call StartStopTest. CalZero then averages samples 2..samplecount
 * into an offset or a reference point, resets calmode to 0 and appends the current factors to a
 * log. The factor and offset text boxes write their parsed text back into PacerDeclares whenever
 * it changes.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.IO.Ports;
using System.Linq;
using Steema.TeeChart;
using Steema.TeeChart.Drawing; 
using Steema.TeeChart.Export;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace PacerPerformanceSystem
{
    partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Rebuilds every series from scratch on each call, so it can be rerun from any check box
        /// without leaving stale points. Left-axis series are distance, velocity, acceleration,
        /// target, heart rate and the two COP positions. Right-axis series are power and the two
        /// forces. Step rate and step length go on the stride chart.
        /// </summary>
        private void PlotSeries()
        {
            // Any exception, such as a data array shorter than samplecount + 1, jumps to the
            // message box and skips the chart refresh and both summary updates.
            try
            {
                // Plot graph series of data

                // Here we're going to do some work to get the X (time) and Y (metric) axis declared.

                // Left Y axis and title
                TChartGraphs.Axes.Left.Title.Text = "";
                // Right Y axis and title
                TChartGraphs.Axes.Right.Title.Text = "";
                // Axis titles are built by appending one piece per checked series, so they are
                // emptied first; without this, each rerun would repeat the text.
                TChartStride.Axes.Left.Title.Text = "";
                TChartStride.Axes.Right.Title.Text = "";

                if (CheckBoxPlotDistance.Checked == true)
                {
                    // Plot Distance
                    FastLineDistance.Clear();
                    // Each series is cleared before points are added so a rerun does not duplicate
                    // them; an unchecked series is hidden and also emptied.
                    FastLineDistance.Visible = true;
                    // The line takes the check box's text colour, so each check box also serves as
                    // the legend key for its series.
                    FastLineDistance.LinePen.Color = CheckBoxPlotDistance.ForeColor;
                    // The arrays are read from index 1 through samplecount inclusive, so index 0
                    // is never plotted; x is the sample's timepoint.
                    for (long i = 1; i <= PacerDeclares.samplecount; i++)
                        FastLineDistance.Add(PacerDeclares.timepoint[i], PacerDeclares.distance[i]);

                    // This is an assignment rather than an append because distance is the first
                    // contributor to the left title; moving this block below another left-axis
                    // block would wipe that block's title text.
                    TChartGraphs.Axes.Left.Title.Text = "distance (" + PacerDeclares.distanceunits + ") ";
                }
                else
                {
                    FastLineDistance.Visible = false;
                    FastLineDistance.Clear();
                }

                if (CheckBoxPlotVelocity.Checked == true)
                {
                    // Plot Velocity
                    FastLineVelocity.Clear();
                    FastLineVelocity.Visible = true;
                    FastLineVelocity.LinePen.Color = CheckBoxPlotVelocity.ForeColor;
                    for (long i = 1; i <= PacerDeclares.samplecount; i++)
                        FastLineVelocity.Add(PacerDeclares.timepoint[i], PacerDeclares.velocity[i]);

                    // Appended after any distance text, so with both checked the title reads
                    // "distance (<units>) velocity (<units>) ", each piece ending in a space.
                    TChartGraphs.Axes.Left.Title.Text = TChartGraphs.Axes.Left.Title.Text + "velocity (" + PacerDeclares.speedunits + ") ";
                }
                else
                {
                    FastLineVelocity.Visible = false;
                    FastLineVelocity.Clear();
                }

                if (CheckBoxPlotAcceleration.Checked == true)
                {
                    // Plot Acceleration
                    FastLineAcceleration.Clear();
                    FastLineAcceleration.Visible = true;
                    FastLineAcceleration.LinePen.Color = CheckBoxPlotAcceleration.ForeColor;
                    for (long i = 1; i <= PacerDeclares.samplecount; i++)
                        FastLineAcceleration.Add(PacerDeclares.timepoint[i], PacerDeclares.acceleration[i]);

                    // The acceleration unit is fixed text here and is not taken from the unit
                    // settings used by the other titles.
                    TChartGraphs.Axes.Left.Title.Text = TChartGraphs.Axes.Left.Title.Text + "acceleration (m/s/s) ";
                }
                else
                {
                    FastLineAcceleration.Visible = false;
                    FastLineAcceleration.Clear();
                }


                if (CheckBoxPlotPower.Checked == true)
                {
                    // Plot Power
                    FastLinePower.Clear();
                    FastLinePower.Visible = true;
                    FastLinePower.LinePen.Color = CheckBoxPlotPower.ForeColor;
                    for (long i = 1; i <= PacerDeclares.samplecount; i++)
                        FastLinePower.Add(PacerDeclares.timepoint[i], PacerDeclares.power[i]);

                    // The right title is built from power, horizontal force and vertical force, in
                    // that order, for whichever of them are checked.
                    TChartGraphs.Axes.Right.Title.Text = TChartGraphs.Axes.Right.Title.Text + "power (" + PacerDeclares.powerunits + ") ";
                }
                else
                {
                    FastLinePower.Visible = false;
                    FastLinePower.Clear();
                }

                if (CheckBoxPlotHForce.Checked == true)
                {
                    // Plot Driving Force
                    FastLineHForce.Clear();
                    FastLineHForce.Visible = true;
                    FastLineHForce.LinePen.Color = CheckBoxPlotHForce.ForeColor;
                    for (long i = 1; i <= PacerDeclares.samplecount; i++)
                        FastLineHForce.Add(PacerDeclares.timepoint[i], PacerDeclares.hforce[i]);

                    TChartGraphs.Axes.Right.Title.Text = TChartGraphs.Axes.Right.Title.Text + "horizontal force (" + PacerDeclares.forceunits + ") ";
                }
                else
                {
                    FastLineHForce.Visible = false;
                    FastLineHForce.Clear();
                }

                if (CheckBoxPlotVForce.Checked == true)
                {
                    // Plot Vertical Force Force
                    FastLineVForce.Clear();
                    FastLineVForce.Visible = true;
                    FastLineVForce.LinePen.Color = CheckBoxPlotVForce.ForeColor;
                    for (long i = 1; i <= PacerDeclares.samplecount; i++)
                        FastLineVForce.Add(PacerDeclares.timepoint[i], PacerDeclares.vforce[i]);

                    TChartGraphs.Axes.Right.Title.Text = TChartGraphs.Axes.Right.Title.Text + "vertical force (" + PacerDeclares.forceunits + ") ";
                }
                else
                {
                    FastLineVForce.Visible = false;
                    FastLineVForce.Clear();
                }


                if (CheckBoxPlotTarget.Checked == true)
                {
                    // Plot Target

                    FastLineTarget.Clear();
                    FastLineTarget.Visible = true;
                    FastLineTarget.LinePen.Color = CheckBoxPlotTarget.ForeColor;
                    // pacerloaded is tested for every sample: when it is set the pacer velocity
                    // array is plotted, otherwise the programmed velocity array is used, both
                    // against the same timepoints.
                    for (long i = 1; i <= PacerDeclares.samplecount; i++)
                        if (PacerDeclares.pacerloaded)
                            FastLineTarget.Add(PacerDeclares.timepoint[i], PacerDeclares.pacervelocity[i]);
                        else
                            FastLineTarget.Add(PacerDeclares.timepoint[i], PacerDeclares.progvelocity[i]);
                    TChartGraphs.Axes.Left.Title.Text = TChartGraphs.Axes.Left.Title.Text + "target velocity (" + PacerDeclares.speedunits + ") ";
                }
                else
                {
                    FastLineTarget.Visible = false;
                    FastLineTarget.Clear();
                }

                if (CheckBoxPlotHeartRate.Checked == true)
                {
                    // Plot Heart Rate
                    FastLineHeartRate.Clear();
                    FastLineHeartRate.Visible = true;
                    FastLineHeartRate.LinePen.Color = CheckBoxPlotHeartRate.ForeColor;
                    for (long i = 1; i <= PacerDeclares.samplecount; i++)
                        FastLineHeartRate.Add(PacerDeclares.timepoint[i], PacerDeclares.heartrate[i]);

                    TChartGraphs.Axes.Left.Title.Text = TChartGraphs.Axes.Left.Title.Text + "heart rate (bpm) ";
                }
                else
                {
                    FastLineHeartRate.Visible = false;
                    FastLineHeartRate.Clear();
                }

                if (CheckBoxPlotCOPAP.Checked == true)
                {
                    // Plot Centre of Pressure
                    FastLineCOPAP.Clear();
                    FastLineCOPAP.Visible = true;
                    FastLineCOPAP.LinePen.Color = CheckBoxPlotCOPAP.ForeColor;
                    for (long i = 1; i <= PacerDeclares.samplecount; i++)
                        FastLineCOPAP.Add(PacerDeclares.timepoint[i], PacerDeclares.COPap[i]);

                    TChartGraphs.Axes.Left.Title.Text = TChartGraphs.Axes.Left.Title.Text + "COPap position (" + PacerDeclares.distanceunits + ") ";
                }
                else
                {
                    FastLineCOPAP.Visible = false;
                    FastLineCOPAP.Clear();
                }

                if (CheckBoxPlotCOPML.Checked == true)
                {
                    // Plot Centre of Pressure
                    FastLineCOPML.Clear();
                    FastLineCOPML.Visible = true;
                    FastLineCOPML.LinePen.Color = CheckBoxPlotCOPML.ForeColor;
                    for (long i = 1; i <= PacerDeclares.samplecount; i++)
                        FastLineCOPML.Add(PacerDeclares.timepoint[i], PacerDeclares.COPml[i]);

                    TChartGraphs.Axes.Left.Title.Text = TChartGraphs.Axes.Left.Title.Text + "COPml position (" + PacerDeclares.distanceunits + ") ";
                }
                else
                {
                    FastLineCOPML.Visible = false;
                    FastLineCOPML.Clear();
                }

                // The stride chart's x axis is the step number rather than time.
                TChartStride.Axes.Bottom.Title.Text = "step count";

                if (CheckBoxStepRate.Checked == true)
                {
                    // Plot strike rate
                    FastLineStrideRate.Clear();
                    FastLineStrideRate.Visible = true;
                    FastLineStrideRate.LinePen.Color = CheckBoxStepRate.ForeColor;
                    // Loops 1..stepcount and uses i itself as the x value; the index is cast to
                    // int only for the array lookup.
                    for (long i = 1; i <= PacerDeclares.stepcount; i++)
                        FastLineStrideRate.Add(i, PacerDeclares.steprate[(int)i]);

                    TChartStride.Axes.Left.Title.Text = TChartStride.Axes.Left.Title.Text + "step rate (Hz) ";
                }
                else
                {
                    FastLineStrideRate.Visible = false;
                    FastLineStrideRate.Clear();
                }

                if (CheckBoxStepLength.Checked == true)
                {
                    // Plot the step length
                    FastLineStrideLength.Clear();
                    FastLineStrideLength.Visible = true;
                    FastLineStrideLength.LinePen.Color = CheckBoxStepLength.ForeColor;
                    for (long i = 1; i <= PacerDeclares.stepcount; i++)
                        FastLineStrideLength.Add(i, PacerDeclares.steplength[(int)i]);

                    TChartStride.Axes.Left.Title.Text = TChartStride.Axes.Left.Title.Text + "step length (" + PacerDeclares.distanceunits + ") ";
                }
                else
                {
                    FastLineStrideLength.Visible = false;
                    FastLineStrideLength.Clear();

                }

                // Both charts are refreshed and then the summaries are updated, so the summaries
                // run only after all series are filled.
                TChartGraphs.Refresh();
                TChartStride.Refresh();
                UpdateGraphSummary();
                UpdateGaitSummary();


            }
            catch(Exception ex)
            {
                // Shows the full exception text, including the stack trace, rather than only the
                // message.
                Interaction.MsgBox("Error trying to plot the graph.\r\n" + ex.ToString());
            }
        }


        private void ButtonPrintChart_Click(object sender, EventArgs e)
        {
            // Opens TeeChart's print preview of the main graph chart only; the stride chart is not
            // included.
            TChartGraphs.Printer.Preview();
        }

        private void ButtonCopyChart_Click(object sender, EventArgs e)
        {
            // Renders the main chart as a 700 x 500 grayscale JPEG at quality 100 and puts the
            // image on the clipboard rather than in a file.
            var imgFormat = TChartGraphs.Export.Image.JPEG;
            imgFormat.Height = 500;
            imgFormat.Width = 700;
            imgFormat.GrayScale = true;
            imgFormat.Quality = 100;
            imgFormat.CopyToClipboard();
        }

        /// <summary>
        /// Every CheckedChanged handler below redraws all series, so the cost of a toggle grows
        /// with samplecount times the number of checked series.
        /// </summary>
        private void CheckBoxVForceGait_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxHForceGait_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxPlotDistance_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxPlotVelocity_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxPlotAcceleration_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxPlotPower_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxPlotHForce_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxPlotVForce_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxPlotTarget_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxPlotHeartRate_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }
        
        private void CheckBoxStepLength_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxStepRate_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        private void CheckBoxPlotCOPAP_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        } 

        private void CheckBoxPlotCOPML_CheckedChanged(object sender, EventArgs e)
        {
            PlotSeries();
        }

        /// <summary>
        /// Turns on the time end point with a 2.0 s target so the recording stops by itself, clears
        /// the horizontal offset, arms calmode 1 and starts the test. hforcecal is left unchanged.
        /// </summary>
        private void ButtonZeroHForce_Click(object sender, EventArgs e)
        {
            CheckBoxTimeEndPoint.Checked = true;
            TextTimeTarget.Text = "2.0";
            PacerDeclares.calmode = 1;
            PacerDeclares.hforceoffset = 0;
            StartStopTest();

        }
        /// <summary>
        /// Same as the horizontal zero, but arms calmode 2 and clears the combined vertical offset
        /// and all four channel offsets.
        /// </summary>
        private void ButtonZeroVForce_Click(object sender, EventArgs e)
        {
            CheckBoxTimeEndPoint.Checked = true;
            TextTimeTarget.Text = "2.0";
            PacerDeclares.calmode = 2;
            PacerDeclares.vforceoffset = 0;
            PacerDeclares.vforceoffset1 = 0;
            PacerDeclares.vforceoffset2 = 0;
            PacerDeclares.vforceoffset3 = 0;
            PacerDeclares.vforceoffset4 = 0;
            StartStopTest();
        }

        /// <summary>
        /// Stops the JIT from inlining or optimising this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining |  System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public void CalZero()
        {
            // Acts on the mode armed by a calibration button. A value with no case, including 0,
            // skips straight to the log write below.
            switch (PacerDeclares.calmode)
            {
                // Sums horizontal force from sample 2 onward and divides by the samplecount - 1
                // samples summed, giving their mean.
                case 1:
                    // calmode = 1 
                    PacerDeclares.hforceoffset = 0;
                    // don't include sample 1, may be spurious
                    for (int i = 2; i <= PacerDeclares.samplecount; i++)
                        PacerDeclares.hforceoffset = PacerDeclares.hforceoffset + PacerDeclares.hforce[i];

                    // The mean is scaled by forceconv and hforcecal and negated. For example, 200
                    // samples summing to 2000 give a mean of 10; with forceconv 2 and hforcecal 1,
                    // the offset is -5.
                    PacerDeclares.hforceoffset = -PacerDeclares.hforceoffset / (PacerDeclares.samplecount - 1) / PacerDeclares.forceconv / PacerDeclares.hforcecal;
                    PacerDeclares.calmode = 0;
                    TextBoxHForceOffset.Text = PacerDeclares.hforceoffset.ToString(CultureInfo.InvariantCulture);
                    // Restores the untimed test settings that the zero button had set.
                    CheckBoxTimeEndPoint.Checked = false;
                    TextTimeTarget.Text = "0.0";
                    break;

                // The combined vertical channel and the four separate channels are summed in one
                // pass over the same samples, and each uses the same divisor and vforcecal.
                case 2:
                    PacerDeclares.vforceoffset = 0;
                    PacerDeclares.vforceoffset1 = 0;
                    PacerDeclares.vforceoffset2 = 0;
                    PacerDeclares.vforceoffset3 = 0;
                    PacerDeclares.vforceoffset4 = 0;
                    // don't include sample 1, may be spurious
                    for (int i = 2; i <= PacerDeclares.samplecount; i++)
                    {
                        PacerDeclares.vforceoffset = PacerDeclares.vforceoffset + PacerDeclares.vforce[i];
                        PacerDeclares.vforceoffset1 = PacerDeclares.vforceoffset1 + PacerDeclares.vforce1[i];
                        PacerDeclares.vforceoffset2 = PacerDeclares.vforceoffset2 + PacerDeclares.vforce2[i];
                        PacerDeclares.vforceoffset3 = PacerDeclares.vforceoffset3 + PacerDeclares.vforce3[i];
                        PacerDeclares.vforceoffset4 = PacerDeclares.vforceoffset4 + PacerDeclares.vforce4[i];
                    }
                    PacerDeclares.vforceoffset = -PacerDeclares.vforceoffset / (PacerDeclares.samplecount - 1) / PacerDeclares.forceconv / PacerDeclares.vforcecal;
                    PacerDeclares.vforceoffset1 = -PacerDeclares.vforceoffset1 / (PacerDeclares.samplecount - 1) / PacerDeclares.forceconv / PacerDeclares.vforcecal;
                    PacerDeclares.vforceoffset2 = -PacerDeclares.vforceoffset2 / (PacerDeclares.samplecount - 1) / PacerDeclares.forceconv / PacerDeclares.vforcecal;
                    PacerDeclares.vforceoffset3 = -PacerDeclares.vforceoffset3 / (PacerDeclares.samplecount - 1) / PacerDeclares.forceconv / PacerDeclares.vforcecal;
                    PacerDeclares.vforceoffset4 = -PacerDeclares.vforceoffset4 / (PacerDeclares.samplecount - 1) / PacerDeclares.forceconv / PacerDeclares.vforcecal;
                    PacerDeclares.calmode = 0;
                    // Only the combined offset is shown. Writing the text fires
                    // TextBoxVForceOffset_TextChanged, which stores the parsed text back into
                    // vforceoffset.
                    TextBoxVForceOffset.Text = PacerDeclares.vforceoffset.ToString(CultureInfo.InvariantCulture);
                    CheckBoxTimeEndPoint.Checked = false;
                    TextTimeTarget.Text = "0.0";
                    break;

                // Records horizontal reference point 1 as a plain mean, not negated. With
                // hforcecal set to 1 by its button, the mean is in units of the raw value divided
                // by forceconv.
                case 3:
                    PacerDeclares.ADHForce1 = 0;
                    // don't include first sample as it may include spurious information
                    for (int i = 2; i <= PacerDeclares.samplecount; i++)
                        PacerDeclares.ADHForce1 = PacerDeclares.ADHForce1 + PacerDeclares.hforce[i];
                    PacerDeclares.ADHForce1 = PacerDeclares.ADHForce1 / (PacerDeclares.samplecount - 1) / PacerDeclares.forceconv / PacerDeclares.hforcecal;
                    PacerDeclares.calmode = 0;
                    LabelADHForce1.Text = Strings.Format(PacerDeclares.ADHForce1, "0.");
                    CheckBoxTimeEndPoint.Checked = false;
                    TextTimeTarget.Text = "0.0";
                    // Recomputes the slope from whatever second point is stored, so either point
                    // can be recorded first or re-recorded alone.
                    CalculateHForceSlope();
                    break;

                // Same as case 3, but it stores the second horizontal reference point.
                case 4:
                    PacerDeclares.ADHForce2 = 0;
                    // don't include first sample as it may include spurious information
                    for (int i = 2; i <= PacerDeclares.samplecount; i++)
                        PacerDeclares.ADHForce2 = PacerDeclares.ADHForce2 + PacerDeclares.hforce[i];
                    PacerDeclares.ADHForce2 = PacerDeclares.ADHForce2 / (PacerDeclares.samplecount - 1) / PacerDeclares.forceconv / PacerDeclares.hforcecal;
                    PacerDeclares.calmode = 0;
                    LabelADHForce2.Text = Strings.Format(PacerDeclares.ADHForce2, "0.");
                    CheckBoxTimeEndPoint.Checked = false;
                    TextTimeTarget.Text = "0.0";
                    CalculateHForceSlope();
                    break;

                // Vertical reference point 1, averaged the same way as the horizontal points but
                // using vforce and vforcecal.
                case 5:
                    PacerDeclares.ADVForce1 = 0;
                    // don't include sample 1, may be spurious
                    for (int i = 2; i <= PacerDeclares.samplecount; i++)
                        PacerDeclares.ADVForce1 = PacerDeclares.ADVForce1 + PacerDeclares.vforce[i];
                    PacerDeclares.ADVForce1 = PacerDeclares.ADVForce1 / (PacerDeclares.samplecount - 1) / PacerDeclares.forceconv / PacerDeclares.vforcecal;
                    PacerDeclares.calmode = 0;
                    LabelADVForce1.Text = Strings.Format(PacerDeclares.ADVForce1, "0.");
                    CheckBoxTimeEndPoint.Checked = false;
                    TextTimeTarget.Text = "0.0";
                    CalculateVForceSlope();
                    break;

                // Same as case 5, but it stores the second vertical reference point.
                case 6:
                    PacerDeclares.ADVForce2 = 0;
                    // don't include sample 1, may be spurious
                    for (int i = 2; i <= PacerDeclares.samplecount; i++)
                        PacerDeclares.ADVForce2 = PacerDeclares.ADVForce2 + PacerDeclares.vforce[i];    
                    PacerDeclares.ADVForce2 = PacerDeclares.ADVForce2 / (PacerDeclares.samplecount - 1) / PacerDeclares.forceconv / PacerDeclares.vforcecal;
                    PacerDeclares.calmode = 0;
                    LabelADVForce2.Text = Strings.Format(PacerDeclares.ADVForce2, "0.");
                    CheckBoxTimeEndPoint.Checked = false;
                    TextTimeTarget.Text = "0.0";
                    CalculateVForceSlope();
                    break;

            }

            // Finally write out these values in a log file.
            FileSystem.FileOpen(1, PacerDeclares.PPSPublicFolder + "PacerCalibrationLog.txt", OpenMode.Append, OpenAccess.Default);
            // Runs after every CalZero call, whatever calmode was, and writes one line with
            // today's date (no time of day) followed by all current factors and offsets, each to
            // one decimal.
            FileSystem.PrintLine(1, DateTime.Today.ToShortDateString(),
                Strings.Format(PacerDeclares.vforcecal,"0.0"),
                Strings.Format(PacerDeclares.vforceoffset,"0.0"),
                Strings.Format(PacerDeclares.vforceoffset1,"0.0"),
                Strings.Format(PacerDeclares.vforceoffset2,"0.0"),
                Strings.Format(PacerDeclares.vforceoffset3,"0.0"),
                Strings.Format(PacerDeclares.vforceoffset4,"0.0"),
                Strings.Format(PacerDeclares.hforcecal,"0.0"),
                Strings.Format(PacerDeclares.hforceoffset,"0.0"));
            // Releases file number 1; FileOpen on the next call would fail if that number were
            // still in use.
            FileSystem.FileClose(1);
        }

        // force ADC calibration

        public void CalculateHForceSlope()
        {
            float force1 = 0;
            float force2 = 0;

            // Equal reference points would divide by zero. The box then shows "undefined", and its
            // TextChanged handler reads that text with Conversion.Val, so hforcecal becomes 0.
            if (PacerDeclares.ADHForce2 - PacerDeclares.ADHForce1 == 0)
            {
                TextBoxHForceCalFactor.Text = "undefined";
                return;
            }
            
            // These are separate checks; the radio buttons allow at most one to match. If none is
            // checked, both forces stay 0 and the slope comes out as 0.
            if (RadioButtonNUnits.Checked == true)
            {
                force1 = (float)Conversion.Val(TextBoxHForce1.Text);
                force2 = (float)Conversion.Val(TextBoxHForce2.Text);
            }
            if (RadioButtonKGUnits.Checked == true)
            {
                // Converts kilogram-force to newtons using standard gravity.
                force1 = (float)(Conversion.Val(TextBoxHForce1.Text) * 9.80665);
                force2 = (float)(Conversion.Val(TextBoxHForce2.Text) * 9.80665);
            }
            if (RadioButtonPoundsUnits.Checked == true)
            {
                // Converts pound-force to newtons.
                force1 = (float)(Conversion.Val(TextBoxHForce1.Text) * 4.4482216);
                force2 = (float)(Conversion.Val(TextBoxHForce2.Text) * 4.4482216);
            }

            // Two-point slope in newtons per averaged unit. For example, 0 N at 50 and 100 kg
            // (980.665 N) at 1050 give 980.665 / 1000 = 0.980665.
            PacerDeclares.hforcecal = (force2 - force1) / (PacerDeclares.ADHForce2 - PacerDeclares.ADHForce1);
            // Writing the text fires TextBoxHForceCalFactor_TextChanged, which parses it back, so
            // the stored factor ends up rounded to five decimals.
            TextBoxHForceCalFactor.Text = PacerDeclares.hforcecal.ToString("0.00000", CultureInfo.InvariantCulture);
        }

        public void CalculateVForceSlope()
        {
            float force1 = 0;
            float force2 = 0;

            // Same guard as the horizontal slope; "undefined" is parsed by the TextChanged
            // handler, which leaves vforcecal at 0.
            if (PacerDeclares.ADVForce2 - PacerDeclares.ADVForce1 == 0)
            {
                TextBoxVForceCalFactor.Text = "undefined";
                return;
            }

            if (RadioButtonNUnits.Checked == true)
            {
                force1 = (float)Conversion.Val(TextBoxVForce1.Text);
                force2 = (float)Conversion.Val(TextBoxVForce2.Text);
            }
            if (RadioButtonKGUnits.Checked == true)
            {
                force1 = (float)(Conversion.Val(TextBoxVForce1.Text) * 9.80665);
                force2 = (float)(Conversion.Val(TextBoxVForce2.Text) * 9.80665);
            }
            if (RadioButtonPoundsUnits.Checked == true)
            {
                force1 = (float)(Conversion.Val(TextBoxVForce1.Text) * 4.4482216);
                force2 = (float)(Conversion.Val(TextBoxVForce2.Text) * 4.4482216);
            }

            // Example: 0 N at 20 and 500 N at 520 give 500 / 500 = 1.0.
            PacerDeclares.vforcecal = (force2 - force1) / (PacerDeclares.ADVForce2 - PacerDeclares.ADVForce1);
            TextBoxVForceCalFactor.Text = PacerDeclares.vforcecal.ToString("0.00000", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sets hforcecal to 1 and the offset to 0 so the captured point is uncalibrated, then arms
        /// calmode 3 for a 2.0 s run.
        /// </summary>
        private void ButtonHForce1_Click(object sender, EventArgs e)
        {
            CheckBoxTimeEndPoint.Checked = true;
            TextTimeTarget.Text = "2.0";
            PacerDeclares.hforcecal = 1;
            PacerDeclares.hforceoffset = 0;
            PacerDeclares.calmode = 3;
            StartStopTest();
        }

        /// <summary>
        /// Same as the first horizontal point, but it arms calmode 4.
        /// </summary>
        private void ButtonHForce2_Click(object sender, EventArgs e)
        {
            CheckBoxTimeEndPoint.Checked = true;
            TextTimeTarget.Text = "2.0";
            PacerDeclares.hforcecal = 1;
            PacerDeclares.hforceoffset = 0;
            PacerDeclares.calmode = 4;
            StartStopTest();
        }
        
        /// <summary>
        /// Arms calmode 5. Only the combined vertical offset is cleared here; the four channel
        /// offsets keep their values.
        /// </summary>
        private void ButtonVForce1_Click(object sender, EventArgs e)
        {
            CheckBoxTimeEndPoint.Checked = true;
            TextTimeTarget.Text = "2.0";
            PacerDeclares.vforcecal = 1;
            PacerDeclares.vforceoffset = 0;
            PacerDeclares.calmode = 5;
            StartStopTest();
        }

        /// <summary>
        /// Same as the first vertical point, but it arms calmode 6.
        /// </summary>
        private void ButtonVForce2_Click(object sender, EventArgs e)
        {
            CheckBoxTimeEndPoint.Checked = true;
            TextTimeTarget.Text = "2.0";
            PacerDeclares.vforcecal = 1;
            PacerDeclares.vforceoffset = 0;
            PacerDeclares.calmode = 6;
            StartStopTest();
        } 

        /// <summary>
        /// Conversion.Val reads the leading number and always uses a period as the decimal
        /// separator; text without a leading number gives 0. This also runs when code sets the
        /// text.
        /// </summary>
        private void TextBoxHForceCalFactor_TextChanged(object sender, EventArgs e)
        {
            PacerDeclares.hforcecal = (float)Conversion.Val(TextBoxHForceCalFactor.Text);
        }

        private void TextBoxVForceCalFactor_TextChanged(object sender, EventArgs e)
        {
            PacerDeclares.vforcecal = (float)Conversion.Val(TextBoxVForceCalFactor.Text);
        }

        /// <summary>
        /// Keeps hforceoffset equal to the parsed box text, including after CalZero writes its
        /// invariant-culture result there.
        /// </summary>
        private void TextBoxHForceOffset_TextChanged(object sender, EventArgs e)
        {
            PacerDeclares.hforceoffset = (float)Conversion.Val(TextBoxHForceOffset.Text);
        }

        private void TextBoxVForceOffset_TextChanged(object sender, EventArgs e)
        {
            PacerDeclares.vforceoffset = (float)Conversion.Val(TextBoxVForceOffset.Text);
        }
    }
}
