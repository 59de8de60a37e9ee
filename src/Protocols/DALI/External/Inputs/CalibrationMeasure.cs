/*
 * Keeps one lux/raw calibration pair and shows it as a grid row, scaling the raw value down when
 * the sensor resolution exceeds a maximum. A value of -1 in either field means no reading and is
 * shown as "-". GetLimitedRaw and SetNonLimitedRaw convert between the stored full-resolution raw
 * value and the limited value shown or entered.
 */
using System;
using System.Windows.Forms;

namespace QuameTix.Protocols.DALI.External.Inputs
{
    public class CalibrationMeasure
    {
        public decimal Lux { get; set; }
        public decimal Raw { get; set; }

        public CalibrationMeasure()
        {

        }
        public CalibrationMeasure(CalibrationMeasure baseObject) 
        {
            this.Lux = baseObject.Lux; 
            this.Raw = baseObject.Raw; 
        }

        #region Functions
        /// <summary>
        /// Cells are added in a fixed order: lux, limited raw, a "Get Raw Data" button and a
        /// "Clear" button, so the receiving grid's columns must follow the same order.
        /// </summary>
        internal DataGridViewRow GetMeasureRow(int max_res, int res, bool isLimited)
        {
            DataGridViewRow tempRow = new DataGridViewRow();
            
            DataGridViewTextBoxCell luxCell = new DataGridViewTextBoxCell();
            luxCell.Value = GetMeasureValueString(Lux);
            tempRow.Cells.Add(luxCell);

            luxCell = new DataGridViewTextBoxCell();
            luxCell.Value = GetMeasureValueString(GetLimitedRaw(max_res, res, isLimited));
            tempRow.Cells.Add(luxCell);

            DataGridViewCell getDataBtnCell = new DataGridViewButtonCell();
            getDataBtnCell.Value = "Get Raw Data";
            tempRow.Cells.Add(getDataBtnCell);

            getDataBtnCell = new DataGridViewButtonCell();
            getDataBtnCell.Value = "Clear";
            tempRow.Cells.Add(getDataBtnCell);

            return tempRow;
        }

        private string GetMeasureValueString(decimal decimalValue)
        {
            if (decimalValue == -1)
            {
                return "-";
            }
            else
            {
                return decimalValue.ToString();
            }
        }

        /// <summary>
        /// Divides by 2 to the power of the resolution difference: resolution 16 with a maximum of
        /// 10 gives shift 6, so Raw 640 becomes 10. Decimal division keeps fractions, so Raw 5 with
        /// shift 1 gives 2.5. Raw is returned unchanged when limiting is off or the resolution is
        /// not above the maximum.
        /// </summary>
        public decimal GetLimitedRaw(int max_resolution, int resolution, bool isLimited)
        {
            if (this.Raw != -1 && isLimited && resolution > max_resolution)
            {
                int shift = resolution - max_resolution;

                return this.Raw / (decimal)Math.Pow(2, shift);
            }
            else return this.Raw;
        }

        /// <summary>
        /// Inverse of GetLimitedRaw: a value entered at the limited resolution is scaled back up
        /// (100 becomes 400 for shift 2). The -1 sentinel is never scaled.
        /// </summary>
        internal void SetNonLimitedRaw(decimal value, int max_res, int res, bool isLimited)
        {
            if (value != -1 && isLimited && res > max_res)
            {
                int shift = res - max_res;

                this.Raw = value * (decimal)Math.Pow(2, shift);
            }
            else this.Raw = value;
        }

        #endregion

    }
}
