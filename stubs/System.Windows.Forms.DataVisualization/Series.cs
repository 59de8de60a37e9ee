// Stands in for the series of System.Windows.Forms.DataVisualization's charts (Series, their data points
// and chart types), which Mono does not implement: a series keeps the points added to it.
using System.Collections.ObjectModel;
using System.Drawing;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum SeriesChartType
    {
        Point = 0,
        Line = 3
    }

    public enum MarkerStyle
    {
        Circle = 2
    }

    public class Series
    {
        public string Name { get; set; }

        public string ChartArea { get; set; }

        public string Legend { get; set; }

        public SeriesChartType ChartType { get; set; }

        public Color Color { get; set; }

        public MarkerStyle MarkerStyle { get; set; }

        public bool IsVisibleInLegend { get; set; }

        public bool IsXValueIndexed { get; set; }

        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    public class DataPoint
    {
        public double XValue { get; set; }

        public double[] YValues { get; set; }
    }

    public class DataPointCollection : Collection<DataPoint>
    {
        public int AddXY(object xValue, params object[] yValue)
        {
            Add(new DataPoint { XValue = Convert.ToDouble(xValue), YValues = Array.ConvertAll(yValue, y => Convert.ToDouble(y)) });
            return Count - 1;
        }
    }
}
