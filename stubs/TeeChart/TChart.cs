// Stand-in for the Steema TeeChart chart control, which NuGet does not serve. It holds only the
// members the program uses: the TChart control with its left, right and bottom axes, FastLine
// series, a print preview and a JPEG copy to the clipboard. It draws with System.Drawing: the axes
// with their titles, and each visible series scaled to its points.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using Steema.TeeChart.Styles;

namespace Steema.TeeChart
{
    public class TChart : Control
    {
        public TChart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            Axes = new Axes();
            Series = new SeriesCollection(this);
            Printer = new Printer(this);
            Export = new Exporter(this);
        }

        public Axes Axes { get; }
        public SeriesCollection Series { get; }
        public Printer Printer { get; }
        public Exporter Export { get; }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle, false);
        }

        /// <summary>Draws the chart into bounds; in grey tones when grayScale is set.</summary>
        internal void Draw(Graphics g, Rectangle bounds, bool grayScale)
        {
            g.SmoothingMode = SmoothingMode.AntiAlias;
            g.FillRectangle(Brushes.White, bounds);
            bool hasRight = Axes.Right.Title.Text != "";
            foreach (FastLine line in Series)
                hasRight |= line.Visible && line.VertAxis == VerticalAxis.Right && line.Count > 0;
            var plot = Rectangle.FromLTRB(bounds.Left + 70, bounds.Top + 10, bounds.Right - (hasRight ? 70 : 15), bounds.Bottom - 45);
            if (plot.Width < 10 || plot.Height < 10)
                return;

            double xMin, xMax, leftMin, leftMax, rightMin, rightMax;
            Range(line => true, true, out xMin, out xMax);
            Range(line => line.VertAxis == VerticalAxis.Left, false, out leftMin, out leftMax);
            Range(line => line.VertAxis == VerticalAxis.Right, false, out rightMin, out rightMax);

            using (var font = new Font(FontFamily.GenericSansSerif, 8f))
            using (var format = new StringFormat { Alignment = StringAlignment.Center })
            {
                g.DrawRectangle(Pens.Gray, plot);
                for (int tick = 0; tick <= 4; tick++)
                {
                    float x = plot.Left + plot.Width * tick / 4f;
                    float y = plot.Bottom - plot.Height * tick / 4f;
                    g.DrawLine(Pens.Gainsboro, x, plot.Top, x, plot.Bottom);
                    g.DrawString(Label(xMin + (xMax - xMin) * tick / 4), font, Brushes.Black, x, plot.Bottom + 3, format);
                    var leftLabel = Label(leftMin + (leftMax - leftMin) * tick / 4);
                    g.DrawString(leftLabel, font, Brushes.Black, plot.Left - 3 - g.MeasureString(leftLabel, font).Width, y - 6);
                    if (hasRight)
                        g.DrawString(Label(rightMin + (rightMax - rightMin) * tick / 4), font, Brushes.Black, plot.Right + 3, y - 6);
                }
                g.DrawString(Axes.Bottom.Title.Text, font, Brushes.Black, (plot.Left + plot.Right) / 2f, plot.Bottom + 20, format);
                DrawVertical(g, Axes.Left.Title.Text, font, format, bounds.Left + 12, (plot.Top + plot.Bottom) / 2f, -90);
                DrawVertical(g, Axes.Right.Title.Text, font, format, bounds.Right - 12, (plot.Top + plot.Bottom) / 2f, 90);
            }

            g.SetClip(plot);
            foreach (FastLine line in Series)
            {
                if (!line.Visible || line.Count < 2)
                    continue;
                double yMin = line.VertAxis == VerticalAxis.Right ? rightMin : leftMin;
                double yMax = line.VertAxis == VerticalAxis.Right ? rightMax : leftMax;
                var points = new PointF[line.Count];
                for (int i = 0; i < points.Length; i++)
                    points[i] = new PointF((float)(plot.Left + (line.XValues[i] - xMin) / (xMax - xMin) * plot.Width),
                                           (float)(plot.Bottom - (line.YValues[i] - yMin) / (yMax - yMin) * plot.Height));
                Color color = line.LinePen.Color;
                if (grayScale)
                {
                    int grey = (int)(color.R * 0.299 + color.G * 0.587 + color.B * 0.114);
                    color = Color.FromArgb(grey, grey, grey);
                }
                using (var pen = new Pen(color, 1.5f))
                    g.DrawLines(pen, points);
            }
            g.ResetClip();
        }

        /// <summary>The range of the chosen visible series, along x or y; 0 to 1 when empty.</summary>
        private void Range(Predicate<FastLine> chosen, bool alongX, out double min, out double max)
        {
            min = double.MaxValue;
            max = double.MinValue;
            foreach (FastLine line in Series)
            {
                if (!line.Visible || !chosen(line))
                    continue;
                foreach (double value in alongX ? line.XValues : line.YValues)
                {
                    if (double.IsNaN(value) || double.IsInfinity(value))
                        continue;
                    min = Math.Min(min, value);
                    max = Math.Max(max, value);
                }
            }
            if (min > max)
            {
                min = 0;
                max = 1;
            }
            if (max == min)
            {
                min -= 0.5;
                max += 0.5;
            }
        }

        private static string Label(double value)
        {
            return value.ToString("G4");
        }

        private static void DrawVertical(Graphics g, string text, Font font, StringFormat format, float x, float y, float angle)
        {
            var state = g.Save();
            g.TranslateTransform(x, y);
            g.RotateTransform(angle);
            g.DrawString(text, font, Brushes.Black, 0, -6, format);
            g.Restore(state);
        }

        /// <summary>Draws the chart on a new bitmap of the given size.</summary>
        internal Bitmap Render(int width, int height, bool grayScale)
        {
            var bitmap = new Bitmap(width, height);
            using (var g = Graphics.FromImage(bitmap))
                Draw(g, new Rectangle(0, 0, width, height), grayScale);
            return bitmap;
        }
    }

    public class Axes
    {
        public Axis Left { get; } = new Axis();
        public Axis Right { get; } = new Axis();
        public Axis Bottom { get; } = new Axis();
    }

    public class Axis
    {
        public AxisTitle Title { get; } = new AxisTitle();
    }

    public class AxisTitle
    {
        public string Text { get; set; } = "";
    }

    /// <summary>The series of a chart, drawn in the order they were added.</summary>
    public class SeriesCollection : Collection<FastLine>
    {
        private readonly TChart m_Chart;

        internal SeriesCollection(TChart chart)
        {
            m_Chart = chart;
        }

        protected override void InsertItem(int index, FastLine item)
        {
            base.InsertItem(index, item);
            m_Chart.Invalidate();
        }
    }

    public class Printer
    {
        private readonly TChart m_Chart;

        internal Printer(TChart chart)
        {
            m_Chart = chart;
        }

        /// <summary>Shows a print preview of the chart, drawn on the page's margins.</summary>
        public void Preview()
        {
            using (var document = new PrintDocument())
            using (var dialog = new PrintPreviewDialog())
            {
                document.PrintPage += (sender, e) => m_Chart.Draw(e.Graphics, e.MarginBounds, false);
                dialog.Document = document;
                dialog.ClientSize = new Size(800, 600);
                dialog.ShowDialog(m_Chart.FindForm());
            }
        }
    }

    public class Exporter
    {
        internal Exporter(TChart chart)
        {
            Image = new Export.ImageExport(chart);
        }

        public Export.ImageExport Image { get; }
    }
}

namespace Steema.TeeChart.Export
{
    public class ImageExport
    {
        internal ImageExport(TChart chart)
        {
            JPEG = new JPEGFormat(chart);
        }

        public JPEGFormat JPEG { get; }
    }

    public class JPEGFormat
    {
        private readonly TChart m_Chart;

        internal JPEGFormat(TChart chart)
        {
            m_Chart = chart;
            Width = chart.Width;
            Height = chart.Height;
        }

        public int Width { get; set; }
        public int Height { get; set; }
        public bool GrayScale { get; set; }
        public int Quality { get; set; } = 75;

        /// <summary>Draws the chart at Width x Height, encodes it as JPEG at Quality and puts the
        /// image on the clipboard.</summary>
        public void CopyToClipboard()
        {
            var stream = new MemoryStream();
            using (Bitmap bitmap = m_Chart.Render(Width, Height, GrayScale))
            {
                ImageCodecInfo codec = Array.Find(ImageCodecInfo.GetImageEncoders(), c => c.FormatID == ImageFormat.Jpeg.Guid);
                var parameters = new EncoderParameters(1);
                parameters.Param[0] = new EncoderParameter(Encoder.Quality, (long)Quality);
                bitmap.Save(stream, codec, parameters);
            }
            stream.Position = 0;
            Clipboard.SetImage(Image.FromStream(stream));
        }
    }
}

namespace Steema.TeeChart.Drawing
{
    public class ChartPen
    {
        public Color Color { get; set; } = Color.Black;
    }
}

namespace Steema.TeeChart.Styles
{
    public enum VerticalAxis
    {
        Left,
        Right
    }

    /// <summary>A line series of (x, y) points, on the left or right vertical axis.</summary>
    public class FastLine
    {
        public FastLine()
        {
            XValues = new List<double>();
            YValues = new List<double>();
            LinePen = new Drawing.ChartPen();
            Visible = true;
        }

        public List<double> XValues { get; }
        public List<double> YValues { get; }
        public Drawing.ChartPen LinePen { get; }
        public bool Visible { get; set; }
        public VerticalAxis VertAxis { get; set; }
        public string Title { get; set; }
        public int Count => XValues.Count;

        public int Add(double x, double y)
        {
            XValues.Add(x);
            YValues.Add(y);
            return XValues.Count - 1;
        }

        public void Clear()
        {
            XValues.Clear();
            YValues.Clear();
        }
    }
}
