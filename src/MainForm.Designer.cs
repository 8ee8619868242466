namespace PacerPerformanceSystem
{
    partial class MainForm
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.TChartGraphs = new Steema.TeeChart.TChart();
            this.TChartStride = new Steema.TeeChart.TChart();
            this.FastLineDistance = new Steema.TeeChart.Styles.FastLine();
            this.FastLineVelocity = new Steema.TeeChart.Styles.FastLine();
            this.FastLineAcceleration = new Steema.TeeChart.Styles.FastLine();
            this.FastLinePower = new Steema.TeeChart.Styles.FastLine();
            this.FastLineHForce = new Steema.TeeChart.Styles.FastLine();
            this.FastLineVForce = new Steema.TeeChart.Styles.FastLine();
            this.FastLineTarget = new Steema.TeeChart.Styles.FastLine();
            this.FastLineHeartRate = new Steema.TeeChart.Styles.FastLine();
            this.FastLineCOPAP = new Steema.TeeChart.Styles.FastLine();
            this.FastLineCOPML = new Steema.TeeChart.Styles.FastLine();
            this.FastLineStrideRate = new Steema.TeeChart.Styles.FastLine();
            this.FastLineStrideLength = new Steema.TeeChart.Styles.FastLine();
            this.GroupBoxPlot = new System.Windows.Forms.GroupBox();
            this.GroupBoxCalibration = new System.Windows.Forms.GroupBox();
            this.CheckBoxPlotDistance = new System.Windows.Forms.CheckBox();
            this.CheckBoxPlotVelocity = new System.Windows.Forms.CheckBox();
            this.CheckBoxPlotAcceleration = new System.Windows.Forms.CheckBox();
            this.CheckBoxPlotPower = new System.Windows.Forms.CheckBox();
            this.CheckBoxPlotHForce = new System.Windows.Forms.CheckBox();
            this.CheckBoxPlotVForce = new System.Windows.Forms.CheckBox();
            this.CheckBoxPlotTarget = new System.Windows.Forms.CheckBox();
            this.CheckBoxPlotHeartRate = new System.Windows.Forms.CheckBox();
            this.CheckBoxPlotCOPAP = new System.Windows.Forms.CheckBox();
            this.CheckBoxPlotCOPML = new System.Windows.Forms.CheckBox();
            this.CheckBoxStepRate = new System.Windows.Forms.CheckBox();
            this.CheckBoxStepLength = new System.Windows.Forms.CheckBox();
            this.CheckBoxVForceGait = new System.Windows.Forms.CheckBox();
            this.CheckBoxHForceGait = new System.Windows.Forms.CheckBox();
            this.CheckBoxTimeEndPoint = new System.Windows.Forms.CheckBox();
            this.ButtonStartStop = new System.Windows.Forms.Button();
            this.ButtonPrintChart = new System.Windows.Forms.Button();
            this.ButtonCopyChart = new System.Windows.Forms.Button();
            this.ButtonZeroHForce = new System.Windows.Forms.Button();
            this.ButtonHForce1 = new System.Windows.Forms.Button();
            this.ButtonHForce2 = new System.Windows.Forms.Button();
            this.ButtonZeroVForce = new System.Windows.Forms.Button();
            this.ButtonVForce1 = new System.Windows.Forms.Button();
            this.ButtonVForce2 = new System.Windows.Forms.Button();
            this.TextTimeTarget = new System.Windows.Forms.TextBox();
            this.TextBoxHForceOffset = new System.Windows.Forms.TextBox();
            this.TextBoxHForce1 = new System.Windows.Forms.TextBox();
            this.TextBoxHForce2 = new System.Windows.Forms.TextBox();
            this.TextBoxHForceCalFactor = new System.Windows.Forms.TextBox();
            this.TextBoxVForceOffset = new System.Windows.Forms.TextBox();
            this.TextBoxVForce1 = new System.Windows.Forms.TextBox();
            this.TextBoxVForce2 = new System.Windows.Forms.TextBox();
            this.TextBoxVForceCalFactor = new System.Windows.Forms.TextBox();
            this.LabelHForceOffset = new System.Windows.Forms.Label();
            this.LabelADHForce1 = new System.Windows.Forms.Label();
            this.LabelADHForce2 = new System.Windows.Forms.Label();
            this.LabelHForceCalFactor = new System.Windows.Forms.Label();
            this.LabelVForceOffset = new System.Windows.Forms.Label();
            this.LabelADVForce1 = new System.Windows.Forms.Label();
            this.LabelADVForce2 = new System.Windows.Forms.Label();
            this.LabelVForceCalFactor = new System.Windows.Forms.Label();
            this.LabelHorizontal = new System.Windows.Forms.Label();
            this.LabelVertical = new System.Windows.Forms.Label();
            this.LabelGraphSummary = new System.Windows.Forms.Label();
            this.LabelGaitSummary = new System.Windows.Forms.Label();
            this.RadioButtonNUnits = new System.Windows.Forms.RadioButton();
            this.RadioButtonKGUnits = new System.Windows.Forms.RadioButton();
            this.RadioButtonPoundsUnits = new System.Windows.Forms.RadioButton();
            this.StatusStrip = new System.Windows.Forms.StatusStrip();
            this.StatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.USB_Read_Delay = new System.Windows.Forms.Timer(this.components);
            this.USB_Read_Period = new System.Windows.Forms.Timer(this.components);
            this.GroupBoxPlot.SuspendLayout();
            this.GroupBoxCalibration.SuspendLayout();
            this.StatusStrip.SuspendLayout();
            this.SuspendLayout();
            //
            // TChartGraphs
            //
            this.TChartGraphs.Location = new System.Drawing.Point(10, 10);
            this.TChartGraphs.Name = "TChartGraphs";
            this.TChartGraphs.Size = new System.Drawing.Size(900, 430);
            this.TChartGraphs.Axes.Bottom.Title.Text = "time (s)";
            this.TChartGraphs.Series.Add(this.FastLineDistance);
            this.TChartGraphs.Series.Add(this.FastLineVelocity);
            this.TChartGraphs.Series.Add(this.FastLineAcceleration);
            this.TChartGraphs.Series.Add(this.FastLinePower);
            this.TChartGraphs.Series.Add(this.FastLineHForce);
            this.TChartGraphs.Series.Add(this.FastLineVForce);
            this.TChartGraphs.Series.Add(this.FastLineTarget);
            this.TChartGraphs.Series.Add(this.FastLineHeartRate);
            this.TChartGraphs.Series.Add(this.FastLineCOPAP);
            this.TChartGraphs.Series.Add(this.FastLineCOPML);
            //
            // TChartStride
            //
            this.TChartStride.Location = new System.Drawing.Point(10, 505);
            this.TChartStride.Name = "TChartStride";
            this.TChartStride.Size = new System.Drawing.Size(900, 260);
            this.TChartStride.Axes.Bottom.Title.Text = "step count";
            this.TChartStride.Series.Add(this.FastLineStrideRate);
            this.TChartStride.Series.Add(this.FastLineStrideLength);
            //
            // FastLineDistance
            //
            this.FastLineDistance.Title = "Distance";
            this.FastLineDistance.LinePen.Color = System.Drawing.Color.Blue;
            //
            // FastLineVelocity
            //
            this.FastLineVelocity.Title = "Velocity";
            this.FastLineVelocity.LinePen.Color = System.Drawing.Color.Red;
            //
            // FastLineAcceleration
            //
            this.FastLineAcceleration.Title = "Acceleration";
            this.FastLineAcceleration.LinePen.Color = System.Drawing.Color.DarkOrange;
            //
            // FastLinePower
            //
            this.FastLinePower.Title = "Power";
            this.FastLinePower.LinePen.Color = System.Drawing.Color.Purple;
            this.FastLinePower.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
            //
            // FastLineHForce
            //
            this.FastLineHForce.Title = "Horizontal force";
            this.FastLineHForce.LinePen.Color = System.Drawing.Color.Green;
            this.FastLineHForce.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
            //
            // FastLineVForce
            //
            this.FastLineVForce.Title = "Vertical force";
            this.FastLineVForce.LinePen.Color = System.Drawing.Color.SaddleBrown;
            this.FastLineVForce.VertAxis = Steema.TeeChart.Styles.VerticalAxis.Right;
            //
            // FastLineTarget
            //
            this.FastLineTarget.Title = "Target velocity";
            this.FastLineTarget.LinePen.Color = System.Drawing.Color.Gray;
            //
            // FastLineHeartRate
            //
            this.FastLineHeartRate.Title = "Heart rate";
            this.FastLineHeartRate.LinePen.Color = System.Drawing.Color.Crimson;
            //
            // FastLineCOPAP
            //
            this.FastLineCOPAP.Title = "COP anterior-posterior";
            this.FastLineCOPAP.LinePen.Color = System.Drawing.Color.Teal;
            //
            // FastLineCOPML
            //
            this.FastLineCOPML.Title = "COP medio-lateral";
            this.FastLineCOPML.LinePen.Color = System.Drawing.Color.Olive;
            //
            // FastLineStrideRate
            //
            this.FastLineStrideRate.Title = "Step rate";
            this.FastLineStrideRate.LinePen.Color = System.Drawing.Color.Blue;
            //
            // FastLineStrideLength
            //
            this.FastLineStrideLength.Title = "Step length";
            this.FastLineStrideLength.LinePen.Color = System.Drawing.Color.Red;
            //
            // LabelGraphSummary
            //
            this.LabelGraphSummary.Location = new System.Drawing.Point(10, 443);
            this.LabelGraphSummary.Name = "LabelGraphSummary";
            this.LabelGraphSummary.Size = new System.Drawing.Size(900, 58);
            //
            // LabelGaitSummary
            //
            this.LabelGaitSummary.Location = new System.Drawing.Point(10, 768);
            this.LabelGaitSummary.Name = "LabelGaitSummary";
            this.LabelGaitSummary.Size = new System.Drawing.Size(900, 40);
            //
            // GroupBoxPlot
            //
            this.GroupBoxPlot.Controls.Add(this.CheckBoxPlotDistance);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxPlotVelocity);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxPlotAcceleration);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxPlotPower);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxPlotHForce);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxPlotVForce);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxPlotTarget);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxPlotHeartRate);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxPlotCOPAP);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxPlotCOPML);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxStepRate);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxStepLength);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxVForceGait);
            this.GroupBoxPlot.Controls.Add(this.CheckBoxHForceGait);
            this.GroupBoxPlot.Location = new System.Drawing.Point(920, 10);
            this.GroupBoxPlot.Name = "GroupBoxPlot";
            this.GroupBoxPlot.Size = new System.Drawing.Size(340, 230);
            this.GroupBoxPlot.Text = "Plot";
            //
            // CheckBoxPlotDistance
            //
            this.CheckBoxPlotDistance.AutoSize = true;
            this.CheckBoxPlotDistance.Checked = true;
            this.CheckBoxPlotDistance.ForeColor = System.Drawing.Color.Blue;
            this.CheckBoxPlotDistance.Location = new System.Drawing.Point(10, 20);
            this.CheckBoxPlotDistance.Name = "CheckBoxPlotDistance";
            this.CheckBoxPlotDistance.Text = "Distance";
            this.CheckBoxPlotDistance.CheckedChanged += new System.EventHandler(this.CheckBoxPlotDistance_CheckedChanged);
            //
            // CheckBoxPlotVelocity
            //
            this.CheckBoxPlotVelocity.AutoSize = true;
            this.CheckBoxPlotVelocity.Checked = true;
            this.CheckBoxPlotVelocity.ForeColor = System.Drawing.Color.Red;
            this.CheckBoxPlotVelocity.Location = new System.Drawing.Point(10, 42);
            this.CheckBoxPlotVelocity.Name = "CheckBoxPlotVelocity";
            this.CheckBoxPlotVelocity.Text = "Velocity";
            this.CheckBoxPlotVelocity.CheckedChanged += new System.EventHandler(this.CheckBoxPlotVelocity_CheckedChanged);
            //
            // CheckBoxPlotAcceleration
            //
            this.CheckBoxPlotAcceleration.AutoSize = true;
            this.CheckBoxPlotAcceleration.ForeColor = System.Drawing.Color.DarkOrange;
            this.CheckBoxPlotAcceleration.Location = new System.Drawing.Point(10, 64);
            this.CheckBoxPlotAcceleration.Name = "CheckBoxPlotAcceleration";
            this.CheckBoxPlotAcceleration.Text = "Acceleration";
            this.CheckBoxPlotAcceleration.CheckedChanged += new System.EventHandler(this.CheckBoxPlotAcceleration_CheckedChanged);
            //
            // CheckBoxPlotPower
            //
            this.CheckBoxPlotPower.AutoSize = true;
            this.CheckBoxPlotPower.ForeColor = System.Drawing.Color.Purple;
            this.CheckBoxPlotPower.Location = new System.Drawing.Point(10, 86);
            this.CheckBoxPlotPower.Name = "CheckBoxPlotPower";
            this.CheckBoxPlotPower.Text = "Power";
            this.CheckBoxPlotPower.CheckedChanged += new System.EventHandler(this.CheckBoxPlotPower_CheckedChanged);
            //
            // CheckBoxPlotHForce
            //
            this.CheckBoxPlotHForce.AutoSize = true;
            this.CheckBoxPlotHForce.ForeColor = System.Drawing.Color.Green;
            this.CheckBoxPlotHForce.Location = new System.Drawing.Point(10, 108);
            this.CheckBoxPlotHForce.Name = "CheckBoxPlotHForce";
            this.CheckBoxPlotHForce.Text = "Horizontal force";
            this.CheckBoxPlotHForce.CheckedChanged += new System.EventHandler(this.CheckBoxPlotHForce_CheckedChanged);
            //
            // CheckBoxPlotVForce
            //
            this.CheckBoxPlotVForce.AutoSize = true;
            this.CheckBoxPlotVForce.Checked = true;
            this.CheckBoxPlotVForce.ForeColor = System.Drawing.Color.SaddleBrown;
            this.CheckBoxPlotVForce.Location = new System.Drawing.Point(10, 130);
            this.CheckBoxPlotVForce.Name = "CheckBoxPlotVForce";
            this.CheckBoxPlotVForce.Text = "Vertical force";
            this.CheckBoxPlotVForce.CheckedChanged += new System.EventHandler(this.CheckBoxPlotVForce_CheckedChanged);
            //
            // CheckBoxPlotTarget
            //
            this.CheckBoxPlotTarget.AutoSize = true;
            this.CheckBoxPlotTarget.ForeColor = System.Drawing.Color.Gray;
            this.CheckBoxPlotTarget.Location = new System.Drawing.Point(10, 152);
            this.CheckBoxPlotTarget.Name = "CheckBoxPlotTarget";
            this.CheckBoxPlotTarget.Text = "Target velocity";
            this.CheckBoxPlotTarget.CheckedChanged += new System.EventHandler(this.CheckBoxPlotTarget_CheckedChanged);
            //
            // CheckBoxPlotHeartRate
            //
            this.CheckBoxPlotHeartRate.AutoSize = true;
            this.CheckBoxPlotHeartRate.ForeColor = System.Drawing.Color.Crimson;
            this.CheckBoxPlotHeartRate.Location = new System.Drawing.Point(10, 174);
            this.CheckBoxPlotHeartRate.Name = "CheckBoxPlotHeartRate";
            this.CheckBoxPlotHeartRate.Text = "Heart rate";
            this.CheckBoxPlotHeartRate.CheckedChanged += new System.EventHandler(this.CheckBoxPlotHeartRate_CheckedChanged);
            //
            // CheckBoxPlotCOPAP
            //
            this.CheckBoxPlotCOPAP.AutoSize = true;
            this.CheckBoxPlotCOPAP.ForeColor = System.Drawing.Color.Teal;
            this.CheckBoxPlotCOPAP.Location = new System.Drawing.Point(170, 20);
            this.CheckBoxPlotCOPAP.Name = "CheckBoxPlotCOPAP";
            this.CheckBoxPlotCOPAP.Text = "COP anterior-posterior";
            this.CheckBoxPlotCOPAP.CheckedChanged += new System.EventHandler(this.CheckBoxPlotCOPAP_CheckedChanged);
            //
            // CheckBoxPlotCOPML
            //
            this.CheckBoxPlotCOPML.AutoSize = true;
            this.CheckBoxPlotCOPML.ForeColor = System.Drawing.Color.Olive;
            this.CheckBoxPlotCOPML.Location = new System.Drawing.Point(170, 42);
            this.CheckBoxPlotCOPML.Name = "CheckBoxPlotCOPML";
            this.CheckBoxPlotCOPML.Text = "COP medio-lateral";
            this.CheckBoxPlotCOPML.CheckedChanged += new System.EventHandler(this.CheckBoxPlotCOPML_CheckedChanged);
            //
            // CheckBoxStepRate
            //
            this.CheckBoxStepRate.AutoSize = true;
            this.CheckBoxStepRate.Checked = true;
            this.CheckBoxStepRate.ForeColor = System.Drawing.Color.Blue;
            this.CheckBoxStepRate.Location = new System.Drawing.Point(170, 86);
            this.CheckBoxStepRate.Name = "CheckBoxStepRate";
            this.CheckBoxStepRate.Text = "Step rate";
            this.CheckBoxStepRate.CheckedChanged += new System.EventHandler(this.CheckBoxStepRate_CheckedChanged);
            //
            // CheckBoxStepLength
            //
            this.CheckBoxStepLength.AutoSize = true;
            this.CheckBoxStepLength.Checked = true;
            this.CheckBoxStepLength.ForeColor = System.Drawing.Color.Red;
            this.CheckBoxStepLength.Location = new System.Drawing.Point(170, 108);
            this.CheckBoxStepLength.Name = "CheckBoxStepLength";
            this.CheckBoxStepLength.Text = "Step length";
            this.CheckBoxStepLength.CheckedChanged += new System.EventHandler(this.CheckBoxStepLength_CheckedChanged);
            //
            // CheckBoxVForceGait
            //
            this.CheckBoxVForceGait.AutoSize = true;
            this.CheckBoxVForceGait.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxVForceGait.Location = new System.Drawing.Point(170, 130);
            this.CheckBoxVForceGait.Name = "CheckBoxVForceGait";
            this.CheckBoxVForceGait.Text = "Vertical force (gait)";
            this.CheckBoxVForceGait.CheckedChanged += new System.EventHandler(this.CheckBoxVForceGait_CheckedChanged);
            //
            // CheckBoxHForceGait
            //
            this.CheckBoxHForceGait.AutoSize = true;
            this.CheckBoxHForceGait.ForeColor = System.Drawing.Color.Black;
            this.CheckBoxHForceGait.Location = new System.Drawing.Point(170, 152);
            this.CheckBoxHForceGait.Name = "CheckBoxHForceGait";
            this.CheckBoxHForceGait.Text = "Horizontal force (gait)";
            this.CheckBoxHForceGait.CheckedChanged += new System.EventHandler(this.CheckBoxHForceGait_CheckedChanged);
            //
            // CheckBoxTimeEndPoint
            //
            this.CheckBoxTimeEndPoint.AutoSize = true;
            this.CheckBoxTimeEndPoint.Location = new System.Drawing.Point(920, 290);
            this.CheckBoxTimeEndPoint.Name = "CheckBoxTimeEndPoint";
            this.CheckBoxTimeEndPoint.Text = "Stop the test at (s)";
            //
            // GroupBoxCalibration
            //
            this.GroupBoxCalibration.Controls.Add(this.RadioButtonNUnits);
            this.GroupBoxCalibration.Controls.Add(this.RadioButtonKGUnits);
            this.GroupBoxCalibration.Controls.Add(this.RadioButtonPoundsUnits);
            this.GroupBoxCalibration.Controls.Add(this.ButtonZeroHForce);
            this.GroupBoxCalibration.Controls.Add(this.ButtonHForce1);
            this.GroupBoxCalibration.Controls.Add(this.ButtonHForce2);
            this.GroupBoxCalibration.Controls.Add(this.ButtonZeroVForce);
            this.GroupBoxCalibration.Controls.Add(this.ButtonVForce1);
            this.GroupBoxCalibration.Controls.Add(this.ButtonVForce2);
            this.GroupBoxCalibration.Controls.Add(this.TextBoxHForceOffset);
            this.GroupBoxCalibration.Controls.Add(this.TextBoxHForce1);
            this.GroupBoxCalibration.Controls.Add(this.TextBoxHForce2);
            this.GroupBoxCalibration.Controls.Add(this.TextBoxHForceCalFactor);
            this.GroupBoxCalibration.Controls.Add(this.TextBoxVForceOffset);
            this.GroupBoxCalibration.Controls.Add(this.TextBoxVForce1);
            this.GroupBoxCalibration.Controls.Add(this.TextBoxVForce2);
            this.GroupBoxCalibration.Controls.Add(this.TextBoxVForceCalFactor);
            this.GroupBoxCalibration.Controls.Add(this.LabelHForceOffset);
            this.GroupBoxCalibration.Controls.Add(this.LabelADHForce1);
            this.GroupBoxCalibration.Controls.Add(this.LabelADHForce2);
            this.GroupBoxCalibration.Controls.Add(this.LabelHForceCalFactor);
            this.GroupBoxCalibration.Controls.Add(this.LabelVForceOffset);
            this.GroupBoxCalibration.Controls.Add(this.LabelADVForce1);
            this.GroupBoxCalibration.Controls.Add(this.LabelADVForce2);
            this.GroupBoxCalibration.Controls.Add(this.LabelVForceCalFactor);
            this.GroupBoxCalibration.Controls.Add(this.LabelHorizontal);
            this.GroupBoxCalibration.Controls.Add(this.LabelVertical);
            this.GroupBoxCalibration.Location = new System.Drawing.Point(920, 325);
            this.GroupBoxCalibration.Name = "GroupBoxCalibration";
            this.GroupBoxCalibration.Size = new System.Drawing.Size(340, 350);
            this.GroupBoxCalibration.Text = "Force calibration (loads in the chosen unit)";
            //
            // RadioButtonNUnits
            //
            this.RadioButtonNUnits.Checked = true;
            this.RadioButtonNUnits.Location = new System.Drawing.Point(10, 22);
            this.RadioButtonNUnits.Name = "RadioButtonNUnits";
            this.RadioButtonNUnits.Size = new System.Drawing.Size(55, 20);
            this.RadioButtonNUnits.Text = "N";
            //
            // RadioButtonKGUnits
            //
            this.RadioButtonKGUnits.Location = new System.Drawing.Point(70, 22);
            this.RadioButtonKGUnits.Name = "RadioButtonKGUnits";
            this.RadioButtonKGUnits.Size = new System.Drawing.Size(55, 20);
            this.RadioButtonKGUnits.Text = "kg";
            //
            // RadioButtonPoundsUnits
            //
            this.RadioButtonPoundsUnits.Location = new System.Drawing.Point(130, 22);
            this.RadioButtonPoundsUnits.Name = "RadioButtonPoundsUnits";
            this.RadioButtonPoundsUnits.Size = new System.Drawing.Size(55, 20);
            this.RadioButtonPoundsUnits.Text = "lb";
            //
            // ButtonStartStop
            //
            this.ButtonStartStop.Location = new System.Drawing.Point(920, 250);
            this.ButtonStartStop.Name = "ButtonStartStop";
            this.ButtonStartStop.Size = new System.Drawing.Size(120, 26);
            this.ButtonStartStop.Text = "Start";
            this.ButtonStartStop.Click += new System.EventHandler(this.ButtonStartStop_Click);
            //
            // ButtonPrintChart
            //
            this.ButtonPrintChart.Location = new System.Drawing.Point(1050, 250);
            this.ButtonPrintChart.Name = "ButtonPrintChart";
            this.ButtonPrintChart.Size = new System.Drawing.Size(100, 26);
            this.ButtonPrintChart.Text = "Print chart";
            this.ButtonPrintChart.Click += new System.EventHandler(this.ButtonPrintChart_Click);
            //
            // ButtonCopyChart
            //
            this.ButtonCopyChart.Location = new System.Drawing.Point(1160, 250);
            this.ButtonCopyChart.Name = "ButtonCopyChart";
            this.ButtonCopyChart.Size = new System.Drawing.Size(100, 26);
            this.ButtonCopyChart.Text = "Copy chart";
            this.ButtonCopyChart.Click += new System.EventHandler(this.ButtonCopyChart_Click);
            //
            // ButtonZeroHForce
            //
            this.ButtonZeroHForce.Location = new System.Drawing.Point(10, 72);
            this.ButtonZeroHForce.Name = "ButtonZeroHForce";
            this.ButtonZeroHForce.Size = new System.Drawing.Size(100, 26);
            this.ButtonZeroHForce.Text = "Zero H force";
            this.ButtonZeroHForce.Click += new System.EventHandler(this.ButtonZeroHForce_Click);
            //
            // ButtonHForce1
            //
            this.ButtonHForce1.Location = new System.Drawing.Point(10, 102);
            this.ButtonHForce1.Name = "ButtonHForce1";
            this.ButtonHForce1.Size = new System.Drawing.Size(100, 26);
            this.ButtonHForce1.Text = "H point 1";
            this.ButtonHForce1.Click += new System.EventHandler(this.ButtonHForce1_Click);
            //
            // ButtonHForce2
            //
            this.ButtonHForce2.Location = new System.Drawing.Point(10, 132);
            this.ButtonHForce2.Name = "ButtonHForce2";
            this.ButtonHForce2.Size = new System.Drawing.Size(100, 26);
            this.ButtonHForce2.Text = "H point 2";
            this.ButtonHForce2.Click += new System.EventHandler(this.ButtonHForce2_Click);
            //
            // ButtonZeroVForce
            //
            this.ButtonZeroVForce.Location = new System.Drawing.Point(10, 222);
            this.ButtonZeroVForce.Name = "ButtonZeroVForce";
            this.ButtonZeroVForce.Size = new System.Drawing.Size(100, 26);
            this.ButtonZeroVForce.Text = "Zero V force";
            this.ButtonZeroVForce.Click += new System.EventHandler(this.ButtonZeroVForce_Click);
            //
            // ButtonVForce1
            //
            this.ButtonVForce1.Location = new System.Drawing.Point(10, 252);
            this.ButtonVForce1.Name = "ButtonVForce1";
            this.ButtonVForce1.Size = new System.Drawing.Size(100, 26);
            this.ButtonVForce1.Text = "V point 1";
            this.ButtonVForce1.Click += new System.EventHandler(this.ButtonVForce1_Click);
            //
            // ButtonVForce2
            //
            this.ButtonVForce2.Location = new System.Drawing.Point(10, 282);
            this.ButtonVForce2.Name = "ButtonVForce2";
            this.ButtonVForce2.Size = new System.Drawing.Size(100, 26);
            this.ButtonVForce2.Text = "V point 2";
            this.ButtonVForce2.Click += new System.EventHandler(this.ButtonVForce2_Click);
            //
            // TextTimeTarget
            //
            this.TextTimeTarget.Location = new System.Drawing.Point(1210, 288);
            this.TextTimeTarget.Name = "TextTimeTarget";
            this.TextTimeTarget.Size = new System.Drawing.Size(50, 22);
            this.TextTimeTarget.Text = "0.0";
            //
            // TextBoxHForceOffset
            //
            this.TextBoxHForceOffset.Location = new System.Drawing.Point(120, 74);
            this.TextBoxHForceOffset.Name = "TextBoxHForceOffset";
            this.TextBoxHForceOffset.Size = new System.Drawing.Size(90, 22);
            this.TextBoxHForceOffset.TextChanged += new System.EventHandler(this.TextBoxHForceOffset_TextChanged);
            //
            // TextBoxHForce1
            //
            this.TextBoxHForce1.Location = new System.Drawing.Point(120, 104);
            this.TextBoxHForce1.Name = "TextBoxHForce1";
            this.TextBoxHForce1.Size = new System.Drawing.Size(60, 22);
            this.TextBoxHForce1.Text = "10";
            //
            // TextBoxHForce2
            //
            this.TextBoxHForce2.Location = new System.Drawing.Point(120, 134);
            this.TextBoxHForce2.Name = "TextBoxHForce2";
            this.TextBoxHForce2.Size = new System.Drawing.Size(60, 22);
            this.TextBoxHForce2.Text = "20";
            //
            // TextBoxHForceCalFactor
            //
            this.TextBoxHForceCalFactor.Location = new System.Drawing.Point(120, 164);
            this.TextBoxHForceCalFactor.Name = "TextBoxHForceCalFactor";
            this.TextBoxHForceCalFactor.Size = new System.Drawing.Size(90, 22);
            this.TextBoxHForceCalFactor.TextChanged += new System.EventHandler(this.TextBoxHForceCalFactor_TextChanged);
            //
            // TextBoxVForceOffset
            //
            this.TextBoxVForceOffset.Location = new System.Drawing.Point(120, 224);
            this.TextBoxVForceOffset.Name = "TextBoxVForceOffset";
            this.TextBoxVForceOffset.Size = new System.Drawing.Size(90, 22);
            this.TextBoxVForceOffset.TextChanged += new System.EventHandler(this.TextBoxVForceOffset_TextChanged);
            //
            // TextBoxVForce1
            //
            this.TextBoxVForce1.Location = new System.Drawing.Point(120, 254);
            this.TextBoxVForce1.Name = "TextBoxVForce1";
            this.TextBoxVForce1.Size = new System.Drawing.Size(60, 22);
            this.TextBoxVForce1.Text = "10";
            //
            // TextBoxVForce2
            //
            this.TextBoxVForce2.Location = new System.Drawing.Point(120, 284);
            this.TextBoxVForce2.Name = "TextBoxVForce2";
            this.TextBoxVForce2.Size = new System.Drawing.Size(60, 22);
            this.TextBoxVForce2.Text = "20";
            //
            // TextBoxVForceCalFactor
            //
            this.TextBoxVForceCalFactor.Location = new System.Drawing.Point(120, 314);
            this.TextBoxVForceCalFactor.Name = "TextBoxVForceCalFactor";
            this.TextBoxVForceCalFactor.Size = new System.Drawing.Size(90, 22);
            this.TextBoxVForceCalFactor.TextChanged += new System.EventHandler(this.TextBoxVForceCalFactor_TextChanged);
            //
            // LabelHForceOffset
            //
            this.LabelHForceOffset.Location = new System.Drawing.Point(215, 77);
            this.LabelHForceOffset.Name = "LabelHForceOffset";
            this.LabelHForceOffset.Size = new System.Drawing.Size(110, 18);
            this.LabelHForceOffset.Text = "offset (counts)";
            //
            // LabelADHForce1
            //
            this.LabelADHForce1.Location = new System.Drawing.Point(190, 107);
            this.LabelADHForce1.Name = "LabelADHForce1";
            this.LabelADHForce1.Size = new System.Drawing.Size(130, 18);
            //
            // LabelADHForce2
            //
            this.LabelADHForce2.Location = new System.Drawing.Point(190, 137);
            this.LabelADHForce2.Name = "LabelADHForce2";
            this.LabelADHForce2.Size = new System.Drawing.Size(130, 18);
            //
            // LabelHForceCalFactor
            //
            this.LabelHForceCalFactor.Location = new System.Drawing.Point(215, 167);
            this.LabelHForceCalFactor.Name = "LabelHForceCalFactor";
            this.LabelHForceCalFactor.Size = new System.Drawing.Size(110, 18);
            this.LabelHForceCalFactor.Text = "factor (N/count)";
            //
            // LabelVForceOffset
            //
            this.LabelVForceOffset.Location = new System.Drawing.Point(215, 227);
            this.LabelVForceOffset.Name = "LabelVForceOffset";
            this.LabelVForceOffset.Size = new System.Drawing.Size(110, 18);
            this.LabelVForceOffset.Text = "offset (counts)";
            //
            // LabelADVForce1
            //
            this.LabelADVForce1.Location = new System.Drawing.Point(190, 257);
            this.LabelADVForce1.Name = "LabelADVForce1";
            this.LabelADVForce1.Size = new System.Drawing.Size(130, 18);
            //
            // LabelADVForce2
            //
            this.LabelADVForce2.Location = new System.Drawing.Point(190, 287);
            this.LabelADVForce2.Name = "LabelADVForce2";
            this.LabelADVForce2.Size = new System.Drawing.Size(130, 18);
            //
            // LabelVForceCalFactor
            //
            this.LabelVForceCalFactor.Location = new System.Drawing.Point(215, 317);
            this.LabelVForceCalFactor.Name = "LabelVForceCalFactor";
            this.LabelVForceCalFactor.Size = new System.Drawing.Size(110, 18);
            this.LabelVForceCalFactor.Text = "factor (N/count)";
            //
            // LabelHorizontal
            //
            this.LabelHorizontal.Location = new System.Drawing.Point(10, 52);
            this.LabelHorizontal.Name = "LabelHorizontal";
            this.LabelHorizontal.Size = new System.Drawing.Size(320, 18);
            this.LabelHorizontal.Text = "Horizontal force: loads, mean readings";
            //
            // LabelVertical
            //
            this.LabelVertical.Location = new System.Drawing.Point(10, 202);
            this.LabelVertical.Name = "LabelVertical";
            this.LabelVertical.Size = new System.Drawing.Size(320, 18);
            this.LabelVertical.Text = "Vertical force: loads, mean readings";
            //
            // StatusStrip
            //
            this.StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { this.StatusLabel });
            this.StatusStrip.Name = "StatusStrip";
            //
            // StatusLabel
            //
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Text = "Ready";
            //
            // USB_Read_Delay
            //
            this.USB_Read_Delay.Interval = 600;
            this.USB_Read_Delay.Tick += new System.EventHandler(this.USB_Read_Delay_Tick);
            //
            // USB_Read_Period
            //
            this.USB_Read_Period.Interval = 50;
            this.USB_Read_Period.Tick += new System.EventHandler(this.USB_Read_Period_Tick);
            //
            // MainForm
            //
            this.ClientSize = new System.Drawing.Size(1270, 835);
            this.Controls.Add(this.TChartGraphs);
            this.Controls.Add(this.LabelGraphSummary);
            this.Controls.Add(this.TChartStride);
            this.Controls.Add(this.LabelGaitSummary);
            this.Controls.Add(this.GroupBoxPlot);
            this.Controls.Add(this.ButtonStartStop);
            this.Controls.Add(this.ButtonPrintChart);
            this.Controls.Add(this.ButtonCopyChart);
            this.Controls.Add(this.CheckBoxTimeEndPoint);
            this.Controls.Add(this.TextTimeTarget);
            this.Controls.Add(this.GroupBoxCalibration);
            this.Controls.Add(this.StatusStrip);
            this.Name = "MainForm";
            this.Text = "Pacer Performance System";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.GroupBoxPlot.ResumeLayout(false);
            this.GroupBoxPlot.PerformLayout();
            this.GroupBoxCalibration.ResumeLayout(false);
            this.GroupBoxCalibration.PerformLayout();
            this.StatusStrip.ResumeLayout(false);
            this.StatusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        internal Steema.TeeChart.TChart TChartGraphs;
        internal Steema.TeeChart.TChart TChartStride;
        internal Steema.TeeChart.Styles.FastLine FastLineDistance;
        internal Steema.TeeChart.Styles.FastLine FastLineVelocity;
        internal Steema.TeeChart.Styles.FastLine FastLineAcceleration;
        internal Steema.TeeChart.Styles.FastLine FastLinePower;
        internal Steema.TeeChart.Styles.FastLine FastLineHForce;
        internal Steema.TeeChart.Styles.FastLine FastLineVForce;
        internal Steema.TeeChart.Styles.FastLine FastLineTarget;
        internal Steema.TeeChart.Styles.FastLine FastLineHeartRate;
        internal Steema.TeeChart.Styles.FastLine FastLineCOPAP;
        internal Steema.TeeChart.Styles.FastLine FastLineCOPML;
        internal Steema.TeeChart.Styles.FastLine FastLineStrideRate;
        internal Steema.TeeChart.Styles.FastLine FastLineStrideLength;
        internal System.Windows.Forms.GroupBox GroupBoxPlot;
        internal System.Windows.Forms.GroupBox GroupBoxCalibration;
        internal System.Windows.Forms.CheckBox CheckBoxPlotDistance;
        internal System.Windows.Forms.CheckBox CheckBoxPlotVelocity;
        internal System.Windows.Forms.CheckBox CheckBoxPlotAcceleration;
        internal System.Windows.Forms.CheckBox CheckBoxPlotPower;
        internal System.Windows.Forms.CheckBox CheckBoxPlotHForce;
        internal System.Windows.Forms.CheckBox CheckBoxPlotVForce;
        internal System.Windows.Forms.CheckBox CheckBoxPlotTarget;
        internal System.Windows.Forms.CheckBox CheckBoxPlotHeartRate;
        internal System.Windows.Forms.CheckBox CheckBoxPlotCOPAP;
        internal System.Windows.Forms.CheckBox CheckBoxPlotCOPML;
        internal System.Windows.Forms.CheckBox CheckBoxStepRate;
        internal System.Windows.Forms.CheckBox CheckBoxStepLength;
        internal System.Windows.Forms.CheckBox CheckBoxVForceGait;
        internal System.Windows.Forms.CheckBox CheckBoxHForceGait;
        internal System.Windows.Forms.CheckBox CheckBoxTimeEndPoint;
        internal System.Windows.Forms.Button ButtonStartStop;
        internal System.Windows.Forms.Button ButtonPrintChart;
        internal System.Windows.Forms.Button ButtonCopyChart;
        internal System.Windows.Forms.Button ButtonZeroHForce;
        internal System.Windows.Forms.Button ButtonHForce1;
        internal System.Windows.Forms.Button ButtonHForce2;
        internal System.Windows.Forms.Button ButtonZeroVForce;
        internal System.Windows.Forms.Button ButtonVForce1;
        internal System.Windows.Forms.Button ButtonVForce2;
        internal System.Windows.Forms.TextBox TextTimeTarget;
        internal System.Windows.Forms.TextBox TextBoxHForceOffset;
        internal System.Windows.Forms.TextBox TextBoxHForce1;
        internal System.Windows.Forms.TextBox TextBoxHForce2;
        internal System.Windows.Forms.TextBox TextBoxHForceCalFactor;
        internal System.Windows.Forms.TextBox TextBoxVForceOffset;
        internal System.Windows.Forms.TextBox TextBoxVForce1;
        internal System.Windows.Forms.TextBox TextBoxVForce2;
        internal System.Windows.Forms.TextBox TextBoxVForceCalFactor;
        internal System.Windows.Forms.Label LabelHForceOffset;
        internal System.Windows.Forms.Label LabelADHForce1;
        internal System.Windows.Forms.Label LabelADHForce2;
        internal System.Windows.Forms.Label LabelHForceCalFactor;
        internal System.Windows.Forms.Label LabelVForceOffset;
        internal System.Windows.Forms.Label LabelADVForce1;
        internal System.Windows.Forms.Label LabelADVForce2;
        internal System.Windows.Forms.Label LabelVForceCalFactor;
        internal System.Windows.Forms.Label LabelHorizontal;
        internal System.Windows.Forms.Label LabelVertical;
        internal System.Windows.Forms.Label LabelGraphSummary;
        internal System.Windows.Forms.Label LabelGaitSummary;
        internal System.Windows.Forms.RadioButton RadioButtonNUnits;
        internal System.Windows.Forms.RadioButton RadioButtonKGUnits;
        internal System.Windows.Forms.RadioButton RadioButtonPoundsUnits;
        internal System.Windows.Forms.StatusStrip StatusStrip;
        internal System.Windows.Forms.ToolStripStatusLabel StatusLabel;
        internal System.Windows.Forms.Timer USB_Read_Delay;
        internal System.Windows.Forms.Timer USB_Read_Period;
    }
}
