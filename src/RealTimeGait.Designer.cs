namespace PacerPerformanceSystem
{
    partial class RealTimeGait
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
            this.LabelMeasures = new System.Windows.Forms.Label();
            this.LabelValues = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            // LabelMeasures
            //
            this.LabelMeasures.Location = new System.Drawing.Point(10, 10);
            this.LabelMeasures.Name = "LabelMeasures";
            this.LabelMeasures.Size = new System.Drawing.Size(300, 130);
            this.LabelMeasures.Text = "no steps yet";
            //
            // LabelValues
            //
            this.LabelValues.Location = new System.Drawing.Point(10, 150);
            this.LabelValues.Name = "LabelValues";
            this.LabelValues.Size = new System.Drawing.Size(300, 300);
            //
            // RealTimeGait
            //
            this.ClientSize = new System.Drawing.Size(320, 460);
            this.Controls.Add(this.LabelMeasures);
            this.Controls.Add(this.LabelValues);
            this.Name = "RealTimeGait";
            this.Text = "Real-time gait";
            this.ResumeLayout(false);
        }

        internal System.Windows.Forms.Label LabelMeasures;
        internal System.Windows.Forms.Label LabelValues;
    }
}
