// Stands in for the chart control of System.Windows.Forms.DataVisualization (Chart, with its chart areas
// and series), which Mono does not implement: the chart keeps what it is given and draws its series
// plainly, a Line series as a line and any other as dots, on the span of all their points.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public class Chart : Control, ISupportInitialize
    {
        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();

        public SeriesCollection Series { get; } = new SeriesCollection();

        public Chart()
        {
            BackColor = Color.White;
            DoubleBuffered = true;
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        /// <summary>
        /// Unlike the library's chart, this stub draws no axes, grid lines, labels or chart areas.
        /// The Axis, Grid and LabelStyle settings are kept but never read.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DataPoint[] all = Series.SelectMany(s => s.Points).ToArray();
            if (all.Length == 0)
                return;
            double minX = all.Min(p => p.XValue), maxX = all.Max(p => p.XValue);
            double minY = all.Min(p => p.YValues[0]), maxY = all.Max(p => p.YValues[0]);
            Rectangle area = Rectangle.Inflate(ClientRectangle, -10, -10);
            Func<DataPoint, PointF> place = p => new PointF(
                area.Left + (float)(maxX > minX ? (p.XValue - minX) / (maxX - minX) * area.Width : area.Width / 2),
                area.Bottom - (float)(maxY > minY ? (p.YValues[0] - minY) / (maxY - minY) * area.Height : area.Height / 2));
            foreach (Series series in Series)
            {
                PointF[] points = series.Points.Select(place).ToArray();
                using (Pen pen = new Pen(series.Color))
                {
                    if (series.ChartType == SeriesChartType.Line && points.Length > 1)
                        e.Graphics.DrawLines(pen, points);
                    else
                        foreach (PointF point in points)
                            e.Graphics.DrawEllipse(pen, point.X - 3, point.Y - 3, 6, 6);
                }
            }
        }
    }

    public class ChartAreaCollection : Collection<ChartArea>
    {
    }

    public class SeriesCollection : Collection<Series>
    {
    }

    public class ChartArea
    {
        public string Name { get; set; }

        public Axis AxisX { get; } = new Axis();

        public Axis AxisX2 { get; } = new Axis();

        public Axis AxisY { get; } = new Axis();

        /// <summary>
        /// Does nothing in this stub; in the library it recomputes the axis ranges from the current
        /// series data.
        /// </summary>
        public void RecalculateAxesScale()
        {
        }
    }

    public class Axis
    {
        public int LabelAutoFitMaxFontSize { get; set; }

        public int LabelAutoFitMinFontSize { get; set; }

        public LabelStyle LabelStyle { get; } = new LabelStyle();

        public Color LineColor { get; set; }

        public Grid MajorGrid { get; } = new Grid();
    }

    public class LabelStyle
    {
        public Font Font { get; set; }

        public Color ForeColor { get; set; }
    }

    public class Grid
    {
        public Color LineColor { get; set; }
    }
}
