using System.Windows.Forms;
using Microsoft.VisualBasic;

namespace PacerPerformanceSystem
{
    /// <summary>
    /// The real-time gait window: the step times RealtimeGaitMeasures appends to LabelValues, and
    /// the measures it works out while a test runs.
    /// </summary>
    partial class RealTimeGait : System.Windows.Forms.Form
    {
        //steps counted before the last reset, the steps since it, and those last shown
        public int stepsreset;
        public int totalsteps;
        public int prevtotalsteps;

        public RealTimeGait()
        {
            InitializeComponent();
        }

        /// <summary>Shows the measures again when the step count has changed.</summary>
        public void ShowMeasures()
        {
            totalsteps = (int)(PacerDeclares.leftsteps + PacerDeclares.rightsteps) - stepsreset;
            if (totalsteps == prevtotalsteps)
                return;
            prevtotalsteps = totalsteps;
            LabelMeasures.Text = "steps " + totalsteps + " (left " + PacerDeclares.leftsteps + ", right " + PacerDeclares.rightsteps + ")\r\n"
                + "stride length " + Strings.Format(PacerDeclares.RTStrideLength, "0.00") + " " + PacerDeclares.distanceunits + "\r\n"
                + "stride frequency " + Strings.Format(PacerDeclares.RTStrideFrequency, "0.00") + " Hz\r\n"
                + "contact time right - left " + Strings.Format(PacerDeclares.RTContactTimePerc, "0.0") + " %\r\n"
                + "peak vertical force right - left " + Strings.Format(PacerDeclares.RTVForcePerc, "0.0") + " %\r\n"
                + "step length left - right " + Strings.Format(PacerDeclares.RTStrideLengthPerc, "0.0") + " %\r\n"
                + (PacerDeclares.RTWalk ? "walking" : "running");
        }
    }
}
