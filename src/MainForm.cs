using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace PacerPerformanceSystem
{
    partial class MainForm : System.Windows.Forms.Form
    {
        //true when FindProgramFolder found PPSConfig.ini, so closing saves the settings into it
        private bool configfound;
        //the unfinished last line of the sample stream, kept for the next tick
        private string pendingline = "";
        //the belt count of the first sample of the test
        private int firstbeltcount;
        private Stopwatch testtime = new Stopwatch();

        public MainForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The default instance, as XPV7_Support calls it: the same form as My.MyProject.Forms.MainForm.
        /// </summary>
        public static MainForm DefInstance
        {
            get { return My.MyProject.Forms.MainForm; }
        }

        public void StatusMessage(string message)
        {
            StatusLabel.Text = message;
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            configfound = PacerFunctions.FindProgramFolder();
            if (!configfound)
            {
                BeginInvoke(new MethodInvoker(Close));
                return;
            }
            PacerFunctions.LoadSettings();
            TextBoxHForceCalFactor.Text = PacerDeclares.hforcecal.ToString(CultureInfo.InvariantCulture);
            TextBoxHForceOffset.Text = PacerDeclares.hforceoffset.ToString(CultureInfo.InvariantCulture);
            TextBoxVForceCalFactor.Text = PacerDeclares.vforcecal.ToString(CultureInfo.InvariantCulture);
            TextBoxVForceOffset.Text = PacerDeclares.vforceoffset.ToString(CultureInfo.InvariantCulture);
            XPV7_Support.XPV7ParameterInitialisation();
            short Function_Code = XPV7_Support.ReadSystemInfo;
            XPV7_Support.XPV7(ref Function_Code);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (configfound)
                PacerFunctions.SaveSettings();
        }

        private void USB_Read_Delay_Tick(object sender, EventArgs e)
        {
            XPV7_Support.ServiceUSBReadDelay();
        }

        private void ButtonStartStop_Click(object sender, EventArgs e)
        {
            StartStopTest();
        }

        /// <summary>
        /// Starts a test when none runs; otherwise stops it and processes what was recorded.
        /// </summary>
        public void StartStopTest()
        {
            if (!XPV7_Support.Run_flag)
            {
                XPV7_Support.PurgeWholeSystem();
                if (!XPV7_Support.Run_flag)
                {
                    StatusMessage(XPV7_Support.FlowStatus);
                    return;
                }
                pendingline = "";
                testtime.Restart();
                ButtonStartStop.Text = "Stop";
                if (PacerDeclares.showrealtime)
                    My.MyProject.Forms.RealTimeGait.Show();
            }
            else
            {
                XPV7_Support.StopDataFlow();
                ButtonStartStop.Text = "Start";
                if (PacerDeclares.calmode != 0)
                    CalZero();
                PacerFunctions.SmoothDataSets();
                PacerFunctions.CalculateCurve3Data();
                PacerFunctions.GaitMeasures();
                PlotSeries();
            }
        }

        /// <summary>
        /// The acquisition: turns each whole line of the sample stream into the next sample, and
        /// stops the test at the time end point or when the arrays are full.
        /// </summary>
        private void USB_Read_Period_Tick(object sender, EventArgs e)
        {
            string[] lines = (pendingline + USBModule.USB_read()).Split('\r');
            pendingline = lines[lines.Length - 1];
            bool endpoint = false;
            for (int l = 0; l < lines.Length - 1 && !endpoint; l++)
            {
                string[] values = lines[l].Trim().Split(',');
                if (values.Length < 7)
                    continue;
                StoreSample(values);
                if (PacerDeclares.showrealtime)
                    PacerFunctions.RealtimeGaitMeasures();
                endpoint = PacerDeclares.samplecount >= XPV7_Support.ArraySize
                    || (CheckBoxTimeEndPoint.Checked && PacerDeclares.timepoint[PacerDeclares.samplecount] >= Conversion.Val(TextTimeTarget.Text));
            }
            if (PacerDeclares.samplecount > 1)
            {
                PacerDeclares.datarate = (float)((PacerDeclares.samplecount - 1) / testtime.Elapsed.TotalSeconds);
                StatusMessage(Strings.Format(PacerDeclares.timepoint[PacerDeclares.samplecount], "0.0") + " s   speed "
                    + Strings.Format(PacerFunctions.AverageSpeed(), "0.00") + " " + PacerDeclares.speedunits + "   horizontal force "
                    + Strings.Format(PacerFunctions.AverageHForce(), "0.0") + " " + PacerDeclares.forceunits + "   power "
                    + Strings.Format(PacerFunctions.AveragePower(), "0.0") + " " + PacerDeclares.powerunits + "   heart rate "
                    + Strings.Format(PacerFunctions.AverageHR(), "0") + " bpm");
                if (PacerDeclares.showrealtime)
                    My.MyProject.Forms.RealTimeGait.ShowMeasures();
            }
            if (endpoint)
                StartStopTest();
        }

        /// <summary>
        /// Stores one line of the stream (belt count, horizontal AD, vertical AD of load cells 1 to
        /// 4, heart rate) as the sample after samplecount, converted to the chosen units.
        /// </summary>
        private void StoreSample(string[] values)
        {
            int n = PacerDeclares.samplecount + 1;
            int beltcount = (int)Conversion.Val(values[0]);
            float hforceraw = (float)Conversion.Val(values[1]);
            float v1 = (float)Conversion.Val(values[2]) * PacerDeclares.loadcell1;
            float v2 = (float)Conversion.Val(values[3]) * PacerDeclares.loadcell2;
            float v3 = (float)Conversion.Val(values[4]) * PacerDeclares.loadcell3;
            float v4 = (float)Conversion.Val(values[5]) * PacerDeclares.loadcell4;
            float vscale = PacerDeclares.vforcecal * PacerDeclares.forceconv;
            if (n == 2)
                firstbeltcount = beltcount;
            PacerDeclares.timepoint[n] = (n - 1) / PacerDeclares.samplerate;
            PacerDeclares.distance[n] = (beltcount - firstbeltcount) * PacerDeclares.distancecalibration * PacerDeclares.distanceconv;
            if (PacerDeclares.treadmilltype != 2)
                PacerDeclares.hforce[n] = (hforceraw + PacerDeclares.hforceoffset) * PacerDeclares.hforcecal * PacerDeclares.forceconv;
            PacerDeclares.vforce1[n] = (v1 + PacerDeclares.vforceoffset1) * vscale;
            PacerDeclares.vforce2[n] = (v2 + PacerDeclares.vforceoffset2) * vscale;
            PacerDeclares.vforce3[n] = (v3 + PacerDeclares.vforceoffset3) * vscale;
            PacerDeclares.vforce4[n] = (v4 + PacerDeclares.vforceoffset4) * vscale;
            PacerDeclares.vforce[n] = (v1 + v2 + v3 + v4 + PacerDeclares.vforceoffset) * vscale;
            PacerDeclares.heartrate[n] = (float)Conversion.Val(values[6]);
            //power at the speed of the last readout, as Differentiate works it out after the test
            PacerDeclares.power[n] = PacerDeclares.currentspeed / PacerDeclares.speedconv * (PacerDeclares.hforce[n] / PacerDeclares.forceconv) * PacerDeclares.powerconv;
            PacerDeclares.samplecount = n;
        }

        /// <summary>
        /// The test's duration and distance, and the mean and peak of each plotted series.
        /// </summary>
        private void UpdateGraphSummary()
        {
            int last = PacerDeclares.samplecount;
            string summary = "duration " + Strings.Format(PacerDeclares.timepoint[last], "0.00") + " s, distance "
                + Strings.Format(PacerDeclares.distance[last], "0.00") + " " + PacerDeclares.distanceunits;
            summary += SeriesSummary(CheckBoxPlotDistance, "distance", PacerDeclares.distance, PacerDeclares.distanceunits);
            summary += SeriesSummary(CheckBoxPlotVelocity, "velocity", PacerDeclares.velocity, PacerDeclares.speedunits);
            summary += SeriesSummary(CheckBoxPlotAcceleration, "acceleration", PacerDeclares.acceleration, "m/s/s");
            summary += SeriesSummary(CheckBoxPlotPower, "power", PacerDeclares.power, PacerDeclares.powerunits);
            summary += SeriesSummary(CheckBoxPlotHForce, "horizontal force", PacerDeclares.hforce, PacerDeclares.forceunits);
            summary += SeriesSummary(CheckBoxPlotVForce, "vertical force", PacerDeclares.vforce, PacerDeclares.forceunits);
            summary += SeriesSummary(CheckBoxPlotTarget, "target velocity", PacerDeclares.pacerloaded ? PacerDeclares.pacervelocity : PacerDeclares.progvelocity, PacerDeclares.speedunits);
            summary += SeriesSummary(CheckBoxPlotHeartRate, "heart rate", PacerDeclares.heartrate, "bpm");
            summary += SeriesSummary(CheckBoxPlotCOPAP, "COPap", PacerDeclares.COPap, PacerDeclares.distanceunits);
            summary += SeriesSummary(CheckBoxPlotCOPML, "COPml", PacerDeclares.COPml, PacerDeclares.distanceunits);
            LabelGraphSummary.Text = summary;
        }

        //"; name mean m, peak p units" for a checked series over samples 1 to samplecount
        private static string SeriesSummary(CheckBox plotted, string name, float[] data, string units)
        {
            if (!plotted.Checked || PacerDeclares.samplecount < 1)
                return "";
            double sum = 0;
            float peak = float.MinValue;
            for (int i = 1; i <= PacerDeclares.samplecount; i++)
            {
                sum += data[i];
                peak = Math.Max(peak, data[i]);
            }
            return "; " + name + " mean " + Strings.Format(sum / PacerDeclares.samplecount, "0.00") + ", peak " + Strings.Format(peak, "0.00") + " " + units;
        }

        /// <summary>
        /// The step count, the mean step rate and step length, and how many steps were right and left.
        /// </summary>
        private void UpdateGaitSummary()
        {
            int right = 0;
            double rate = 0;
            double length = 0;
            for (int i = 1; i <= PacerDeclares.stepcount; i++)
            {
                rate += PacerDeclares.steprate[i];
                length += PacerDeclares.steplength[i];
                if (PacerDeclares.rightleg[i])
                    right++;
            }
            int steps = Math.Max(PacerDeclares.stepcount, 1);
            LabelGaitSummary.Text = PacerDeclares.stepcount + " steps, mean step rate " + Strings.Format(rate / steps, "0.00")
                + " Hz, mean step length " + Strings.Format(length / steps, "0.00") + " " + PacerDeclares.distanceunits
                + "; right " + right + ", left " + (PacerDeclares.stepcount - right);
        }
    }
}
