// Stand-in for the framework's System.Windows.Forms.DataVisualization charting controls, which are a
// stub that throws under Mono: it holds the series the program adds and draws them with GDI+.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace System.Windows.Forms.DataVisualization.Charting
{
    /// <summary>
    /// Holds the series a caller adds and draws them with GDI+, either on paint or into a PNG
    /// through SaveImage. Draw stacks StackedArea series by point index, scales every point into
    /// one plot box with five grid lines and labels, and adds a legend strip when any Legend
    /// exists. Changing the series list repaints the control. Only two chart types and two x value
    /// types are defined, unlike the framework's many.
    /// </summary>
    public enum SeriesChartType { Line, StackedArea }
    public enum ChartValueType { Double, DateTime }
    public enum ChartImageFormat { Png }

    public class ChartArea
    {
        public string Name { get; set; }
        public ChartArea(string name) { Name = name; }
    }

    public class Legend
    {
        public string Name { get; set; }
        public Legend(string name) { Name = name; }
    }

    public class DataPoint
    {
        public double XValue { get; set; }
        /// <summary>
        /// The framework's DataPoint keeps its y values in a YValues array; this one holds a single
        /// YValue.
        /// </summary>
        public double YValue { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        private readonly Series owner;
        internal DataPointCollection(Series s) { owner = s; }

        /// <summary>Adds a point; a DateTime x is kept as its OLE date, as the framework does.</summary>
        public int AddXY(object x, double y)
        {
            Add(new DataPoint { XValue = x is DateTime d ? d.ToOADate() : Convert.ToDouble(x), YValue = y });
            return Count - 1;
        }
    }

    public class Series
    {
        public string Name { get; set; }
        public SeriesChartType ChartType { get; set; } = SeriesChartType.Line;
        public ChartValueType XValueType { get; set; } = ChartValueType.Double;
        public string ChartArea { get; set; }
        public string Legend { get; set; }
        public DataPointCollection Points { get; }
        public Series(string name) { Name = name; Points = new DataPointCollection(this); }
    }

    /// <summary>The chart control: one area with axes, its series (stacked areas are summed in order), and a legend.</summary>
    public class Chart : Control
    {
        private static readonly Color[] Palette = { Color.SteelBlue, Color.DarkOrange, Color.SeaGreen, Color.Firebrick, Color.MediumPurple, Color.Goldenrod, Color.Teal, Color.SaddleBrown };

        public Collection<ChartArea> ChartAreas { get; } = new Collection<ChartArea>();
        public Collection<Legend> Legends { get; } = new Collection<Legend>();
        public ObservableCollection<Series> Series { get; } = new ObservableCollection<Series>();

        public Chart()
        {
            DoubleBuffered = true;
            BackColor = Color.White;
            Series.CollectionChanged += (s, e) => Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        protected override void OnResize(EventArgs e) { base.OnResize(e); Invalidate(); }

        /// <summary>
        /// The format argument is ignored and PNG is always written, whereas the framework saves in
        /// the format asked for.
        /// </summary>
        public void SaveImage(string imageFileName, ChartImageFormat format)
        {
            using (Bitmap bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(BackColor);
                    Draw(g, new Rectangle(0, 0, bmp.Width, bmp.Height));
                }
                bmp.Save(imageFileName, ImageFormat.Png);
            }
        }

        /// <summary>
        /// Series ChartArea and Legend names are ignored: all series share one plot and one legend,
        /// where the framework draws each series in its named area.
        /// </summary>
        private void Draw(Graphics g, Rectangle bounds)
        {
            int legendWidth = Legends.Count > 0 ? 140 : 0;
            Rectangle plot = Rectangle.FromLTRB(bounds.Left + 60, bounds.Top + 10, bounds.Right - 10 - legendWidth, bounds.Bottom - 40);
            if (plot.Width < 10 || plot.Height < 10) return;
            List<Series> all = Series.ToList();
            // Cumulative y per point for stacked series (stacked by point index), plain y for lines.
            List<double[]> bottoms = new List<double[]>(), tops = new List<double[]>();
            double[] sum = new double[all.Count == 0 ? 0 : all.Max(s => s.Points.Count)];
            foreach (Series s in all)
            {
                double[] lo = new double[s.Points.Count], hi = new double[s.Points.Count];
                for (int i = 0; i < s.Points.Count; i++)
                {
                    bool stacked = s.ChartType == SeriesChartType.StackedArea;
                    lo[i] = stacked ? sum[i] : 0;
                    hi[i] = lo[i] + s.Points[i].YValue;
                    if (stacked) sum[i] = hi[i];
                }
                bottoms.Add(lo); tops.Add(hi);
            }
            List<DataPoint> pts = all.SelectMany(s => s.Points).ToList();
            double xMin = pts.Count > 0 ? pts.Min(p => p.XValue) : 0, xMax = pts.Count > 0 ? pts.Max(p => p.XValue) : 1;
            if (xMax <= xMin) xMax = xMin + 1;
            double yMin = Math.Min(0, tops.SelectMany(t => t).DefaultIfEmpty(0).Min()), yMax = tops.SelectMany(t => t).DefaultIfEmpty(1).Max();
            if (yMax <= yMin) yMax = yMin + 1;
            Func<double, float> X = x => plot.Left + (float)((x - xMin) / (xMax - xMin) * plot.Width);
            Func<double, float> Y = y => plot.Bottom - (float)((y - yMin) / (yMax - yMin) * plot.Height);

            using (Pen grid = new Pen(Color.Gainsboro))
            using (Font font = new Font(FontFamily.GenericSansSerif, 8f))
            {
                bool dates = all.Any(s => s.XValueType == ChartValueType.DateTime);
                for (int i = 0; i <= 4; i++)
                {
                    double y = yMin + (yMax - yMin) * i / 4, x = xMin + (xMax - xMin) * i / 4;
                    g.DrawLine(grid, plot.Left, Y(y), plot.Right, Y(y));
                    g.DrawString(y.ToString("0.##"), font, Brushes.Black, bounds.Left + 2, Y(y) - 6);
                    string xs = dates ? DateTime.FromOADate(x).ToString("HH:mm:ss") : x.ToString("0.##");
                    g.DrawString(xs, font, Brushes.Black, X(x) - 20, plot.Bottom + 4);
                }
                g.DrawRectangle(Pens.Black, plot);

                for (int k = 0; k < all.Count; k++)
                {
                    Series s = all[k];
                    Color c = Palette[k % Palette.Length];
                    PointF[] top = s.Points.Select((p, i) => new PointF(X(p.XValue), Y(tops[k][i]))).ToArray();
                    if (top.Length == 0) continue;
                    if (s.ChartType == SeriesChartType.StackedArea && top.Length > 1)
                    {
                        PointF[] bottom = s.Points.Select((p, i) => new PointF(X(p.XValue), Y(bottoms[k][i]))).Reverse().ToArray();
                        using (Brush b = new SolidBrush(Color.FromArgb(160, c))) g.FillPolygon(b, top.Concat(bottom).ToArray());
                    }
                    using (Pen p = new Pen(c, 2)) { if (top.Length > 1) g.DrawLines(p, top); else g.DrawEllipse(p, top[0].X - 2, top[0].Y - 2, 4, 4); }
                }

                if (legendWidth > 0)
                {
                    for (int k = 0; k < all.Count; k++)
                    {
                        float ly = plot.Top + 4 + k * 18;
                        using (Brush b = new SolidBrush(Palette[k % Palette.Length])) g.FillRectangle(b, plot.Right + 10, ly, 12, 12);
                        g.DrawString(all[k].Name, font, Brushes.Black, plot.Right + 26, ly);
                    }
                }
            }
        }
    }
}
