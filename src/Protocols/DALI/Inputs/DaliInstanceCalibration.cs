/*
 * Keeps a list of lux/raw calibration pairs, where -1 in either field marks an unfilled entry, and
 * fits a straight-line Conversion through the complete pairs by linear regression. Raw values are
 * stored unscaled. Every path that shows or fits them first passes them through
 * CalibrationMeasure.GetLimitedRaw with the caller's resolution, and SetCalibrationParamsFromRows
 * reverses this with SetNonLimitedRaw. GenerateConversion is called directly and also by
 * GetRegressionValues for the chart line, so both use the same fit.
 */
using QuameTix.Protocols.DALI.External.Inputs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using System.Windows.Forms.DataVisualization.Charting;
using System.Windows.Forms;

namespace QuameTix.Protocols.DALI.Inputs
{
    public class DaliInstanceCalibration
    {
        /// <summary>
        /// First argument to every GetLimitedRaw and SetNonLimitedRaw call in this class.
        /// DaliInstance.ToXBLItemList also caps Resolution at this value.
        /// </summary>
        public const int MAX_LIMITED_RESOLUTION = 10;
        /// <summary>
        /// Number of empty slots the parameterless constructor creates; the XmlNode constructor
        /// with a null node creates 5 instead.
        /// </summary>
        public const int MEASURES_COUNT = 10;

        private List<CalibrationMeasure> _measures;
        public List<CalibrationMeasure> Measures { get { return _measures; } }

        /// <summary>
        /// Starts with MEASURES_COUNT entries whose Lux and Raw are -1, the marker every other
        /// method here treats as unfilled.
        /// </summary>
        public DaliInstanceCalibration()
        {
            _measures = new List<CalibrationMeasure>();
            for (int i = 0; i < MEASURES_COUNT; i++)
            {
                CalibrationMeasure m = new CalibrationMeasure();
                m.Lux = -1;
                m.Raw = -1;
                _measures.Add(m);
            }
        }

        public DaliInstanceCalibration(DaliInstanceCalibration baseObject)
        {
            CopyFrom(baseObject);
        }

        /// <summary>
        /// ToList makes a new list that holds the same CalibrationMeasure objects. A field changed
        /// on one measure shows in both copies, but SetCalibrationParamsFromRows replaces the list
        /// of only one.
        /// </summary>
        private void CopyFrom(DaliInstanceCalibration baseObject)
        {
            _measures = baseObject._measures.ToList();
        }

        /// <summary>
        /// Creates a new instance from XML node
        /// </summary>
        /// <param name="node">XML node containing the instance configuration</param>
        public DaliInstanceCalibration(XmlNode node)
        {
            _measures = new List<CalibrationMeasure>();
            // A node with no Measure children gives an empty list, for which GenerateConversion
            // returns null. Placeholder entries are created only when the node itself is null.
            if (node != null)
            {
                foreach (XmlNode measureNode in node.SelectNodes("Measure"))
                {
                    CalibrationMeasure m = new CalibrationMeasure();
                    // A Measure element missing its Lux or Raw attribute throws here, because the
                    // attribute lookup returns null. Parsing with the invariant culture reads
                    // '12.5' the same on any locale.
                    m.Lux = Convert.ToDecimal(measureNode.Attributes["Lux"].Value, CultureInfo.InvariantCulture);
                    m.Raw = Convert.ToDecimal(measureNode.Attributes["Raw"].Value, CultureInfo.InvariantCulture);
                    _measures.Add(m);
                }
            }
            else
            {
                for (int i = 0; i < 5; i++)
                {
                    CalibrationMeasure m = new CalibrationMeasure();
                    m.Lux = -1;
                    m.Raw = -1;
                    _measures.Add(m);
                }
            }
        }

        internal XmlNode ToXML(XmlDocument xDoc)
        {
            var instanceCalibrationNode = xDoc.CreateElement("CalibrationConfig");

            foreach (CalibrationMeasure m in _measures)
            {
                XmlElement mNode = xDoc.CreateElement("Measure");
                // Written with InvariantCulture, as the XmlNode constructor reads them.
                mNode.SetAttribute("Lux", m.Lux.ToString(CultureInfo.InvariantCulture));
                mNode.SetAttribute("Raw", m.Raw.ToString(CultureInfo.InvariantCulture));
                instanceCalibrationNode.AppendChild(mNode);
            }

            return instanceCalibrationNode;
        }

        /// <summary>
        /// Returns null when there are no measures, fewer than two complete pairs, or the
        /// regression reports failure. The result holds r in Param2 and intercept in Param3, with
        /// Param1 and Param4 set to 0. GetRegressionValues evaluates it as Raw * Param2 * 10^Param1
        /// + Param3, so with Param2 2 and Param3 5, raw 100 maps to 205.
        /// </summary>
        public Conversion GenerateConversion(int resolution, bool isLimited)
        {
            if (_measures.Count == 0)
            {
                return null;
            }

            // Works on copies so that the scaling below leaves the stored raw values unchanged.
            List<CalibrationMeasure> limitedMeasures = new List<CalibrationMeasure>();
            foreach (CalibrationMeasure m in _measures)
            {
                limitedMeasures.Add(new CalibrationMeasure(m));
            }
            // This two-pair check runs before scaling, on the unscaled values.
            if (limitedMeasures.Where(x => x.Raw != -1 && x.Lux != -1).ToList().Count < 2)
            {
                return null;
            }

            foreach (CalibrationMeasure m in limitedMeasures)
            {
                m.Raw = m.GetLimitedRaw(MAX_LIMITED_RESOLUTION, resolution, isLimited);
            }

            // Only complete pairs enter the regression.
            List<CalibrationMeasure> completeMeasures = limitedMeasures.Where(m => m.Raw != -1 && m.Lux != -1).ToList();
            double[] x = new double[completeMeasures.Count];
            double[] y = new double[completeMeasures.Count];
            for (int i = 0; i < completeMeasures.Count; i++)
            {
                x[i] = (double)completeMeasures[i].Raw;
                y[i] = (double)completeMeasures[i].Lux;
            }

            double intercept, slopeLog, r;
            // Of the three outputs only r and intercept are kept; slopeLog is not stored in the
            // conversion.
            bool res = JalvirixMath.LinearRegression(x, y, out slopeLog, out intercept, out r);
            if (res)
            {
                Conversion conv = new Conversion();
                conv.Type = Enums.ConversionType.ARITH;
                conv.Param1 = (float)0;
                conv.Param2 = (float)r;
                conv.Param3 = (float)intercept;
                conv.Param4 = (float)0;
                return conv;
            }
            return null;
        }

        /// <summary>
        /// Rebuilds the chart from scratch. All series are cleared, the complete pairs are added as
        /// points at their scaled raw positions, and a line of fitted values at those positions is
        /// added when a conversion can be generated. Returns false when fewer than two pairs are
        /// complete, leaving the chart cleared; an exception is logged and also returns false.
        /// </summary>
        public bool FillCalibrationChart(Chart calibrationChart, int res, bool isLimited)
        {
            try
            {
                calibrationChart.Invalidate();

                calibrationChart.Series.Clear();

                //No point in filling the chart if we dont have a valid values to fill the chart
                if (_measures.Where(x => x.Lux != -1 && x.Raw != -1).ToList().Count < 2)
                {
                    return false;
                }

                Series points = new Series
                {
                    Name = "serie_points",
                    Color = JalvirixOem.CorporativeColor,
                    IsVisibleInLegend = false,
                    IsXValueIndexed = false,
                    ChartType = SeriesChartType.Point,
                    MarkerStyle = MarkerStyle.Circle
                };

                foreach (CalibrationMeasure measure in _measures)
                {
                    if (measure.Raw != -1 && measure.Lux != -1)
                    {
                        points.Points.AddXY(measure.GetLimitedRaw(MAX_LIMITED_RESOLUTION, res, isLimited), measure.Lux);
                    }
                }

                calibrationChart.Series.Add(points);

                List<decimal> regXs;
                List<decimal> regYs;
                if (GetRegressionValues(res, isLimited, out regXs, out regYs))
                {
                    Series regression = new Series
                    {
                        Name = "serie_regression",
                        Color = JalvirixOem.CorporativeColor,
                        IsVisibleInLegend = false,
                        ChartType = SeriesChartType.Line
                    };

                    for (int i = 0; i < regXs.Count; i++)
                    {
                        regression.Points.AddXY(regXs[i], regYs[i]);
                    }

                    calibrationChart.Series.Add(regression);
                }

                // Axes are rescaled after the series change so that the new points fit the visible
                // range.
                calibrationChart.ChartAreas[0].RecalculateAxesScale();
                calibrationChart.Invalidate();
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }
            return false;
        }

        /// <summary>
        /// The out lists are always assigned and stay empty when no conversion exists. Each X is a
        /// complete measure's scaled raw value and each Y is the conversion applied to it, so the
        /// line shares X positions with the chart points.
        /// </summary>
        private bool GetRegressionValues(int resolution, bool isLimited, out List<decimal> regressionX, out List<decimal> regressionY)
        {
            Conversion conv = GenerateConversion(resolution, isLimited);
            regressionX = new List<decimal>();
            regressionY = new List<decimal>();

            if (conv == null)
            {
                return false;
            }

            decimal slopeLog = (decimal)conv.Param1;
            decimal r = (decimal)conv.Param2;
            decimal intercept = (decimal)conv.Param3;
            for (int i = 0; i < _measures.Count; i++)
            {
                if (_measures[i].Raw != -1 && _measures[i].Lux != -1)
                {
                    regressionX.Add(_measures[i].GetLimitedRaw(MAX_LIMITED_RESOLUTION, resolution, isLimited));
                    // Param1 is always 0 from GenerateConversion, so the power of ten is 1 and the
                    // expression reduces to Raw * r + intercept.
                    regressionY.Add(_measures[i].GetLimitedRaw(MAX_LIMITED_RESOLUTION, resolution, isLimited) * r * (decimal)Math.Pow(10, (double)slopeLog) + intercept);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns one row per stored measure, unfilled entries included. The resolutions are
        /// passed to GetMeasureRow for display scaling.
        /// </summary>
        public List<DataGridViewRow> GetCalibrationRows(int max_resolution, int resolution, bool isLimited)
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (CalibrationMeasure m in _measures)
            {
                rows.Add(m.GetMeasureRow(max_resolution, resolution, isLimited));
            }
            return rows;
        }

        /// <summary>
        /// Set the calibration data from the "measures" rows
        /// </summary>
        /// <param name="rows"></param>
        /// <param name="resolution">The resolution in which we are shown the calibration params</param>
        /// <param name="isLimited">A boolean to say if we are in limited mode or not</param>
        /// <returns></returns>
        internal bool SetCalibrationParamsFromRows(DataGridViewRowCollection rows, int resolution, bool isLimited)
        {
            // The rows are read into a new list, so a row that fails to parse leaves the stored
            // measures as they were.
            List<CalibrationMeasure> measures = new List<CalibrationMeasure>();
            try
            {
                foreach (DataGridViewRow row in rows)
                {
                    CalibrationMeasure m = new CalibrationMeasure();
                    // A cell showing '-' marks an unfilled value, stored as -1. A null cell Value
                    // throws here and ends in the catch.
                    if (row.Cells[0].Value.ToString() == "-")
                    {
                        m.Lux = -1;
                    }
                    else
                    {
                        // Convert.ToDecimal on a string value parses with the current culture,
                        // unlike the invariant culture used for XML.
                        m.Lux = Convert.ToDecimal(row.Cells[0].Value);
                    }
                    if (row.Cells[1].Value.ToString() == "-")
                    {
                        m.Raw = -1;
                    }
                    else
                    {
                        // The raw value is typed at the displayed resolution. SetNonLimitedRaw
                        // converts it back to the stored scale, reversing the GetLimitedRaw used
                        // to display it.
                        m.SetNonLimitedRaw(Convert.ToDecimal(row.Cells[1].Value), MAX_LIMITED_RESOLUTION, resolution, isLimited);
                    }
                    measures.Add(m);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
            // The stored list takes the row count, which need not equal MEASURES_COUNT.
            _measures = measures;
            return true;
        }
    }
}
