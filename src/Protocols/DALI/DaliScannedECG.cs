/*
 * Represents one control gear device found by a DALI scan, holding its short address, random
 * address, type and grid row index, and builds the DataGridView row that shows it in the scan
 * results. The row's colours, the Wink cell type and its visibility all come from the isLinked,
 * hideLinked, setVisible and typeMissmatch flags the caller passes in.
 */
using System;

namespace QuameTix.Protocols.DALI
{
    public class DaliScannedECG
    {
        
        public int ShortAddress { get; set; }
        public DaliTypeEcg Type { get; set; }
        public int RandomAddress { get; set; }

        public int RowIndex { get; set; }

        /// <summary>
        /// Copies each of the four properties from the given object, so the new instance starts
        /// with the same addresses, type and row index.
        /// </summary>
        public DaliScannedECG(DaliScannedECG baseObject)
        {
            this.RandomAddress = baseObject.RandomAddress;
            this.ShortAddress = baseObject.ShortAddress;
            this.Type = baseObject.Type;
            this.RowIndex = baseObject.RowIndex;
        }

        public DaliScannedECG()
        {

        }



        // Construye los elementos a mostrar en el datagridview
        // con el resultado del último escaneo.
        internal System.Windows.Forms.DataGridViewRow GetScanDiscoverRow(bool isLinked,bool hideLinked,bool setVisible, bool typeMissmatch = false)
        {
            System.Windows.Forms.DataGridViewRow row = new System.Windows.Forms.DataGridViewRow();
            System.Windows.Forms.DataGridViewTextBoxCell cell = new System.Windows.Forms.DataGridViewTextBoxCell();

            System.Windows.Forms.DataGridViewButtonCell buttonCell = new System.Windows.Forms.DataGridViewButtonCell();

            System.Drawing.Color cellColor;

            // Orange is used only when a device is both linked and has a type mismatch; a mismatch
            // on an unlinked device still gives white. The single & evaluates both bools, which
            // gives the same result as && here.
            if (isLinked & typeMissmatch)
            {
                cellColor = System.Drawing.Color.Orange;
            }
            else if (isLinked)
            {
                cellColor = System.Drawing.Color.LightGray;
            }
            else
            {
                cellColor = System.Drawing.Color.White;
            }



            // Cells are added in a fixed order (short address, random address, the literal "ECG",
            // type text, then Wink), so the grid's columns must follow this order.
            cell = new System.Windows.Forms.DataGridViewTextBoxCell();
            cell.Style.BackColor = cellColor;
            cell.Value = JalvirixDali.GetStringFromShortAddress(this.ShortAddress);
            row.Cells.Add(cell);

            cell = new System.Windows.Forms.DataGridViewTextBoxCell();
            cell.Style.BackColor = cellColor;
            cell.Value = JalvirixDali.GetStringFromRndAddress(this.RandomAddress);
            row.Cells.Add(cell);

            cell = new System.Windows.Forms.DataGridViewTextBoxCell();
            cell.Style.BackColor = cellColor;
            cell.Value = "ECG";
            row.Cells.Add(cell);

            cell = new System.Windows.Forms.DataGridViewTextBoxCell();
            cell.Style.BackColor = cellColor;
            cell.Value = JalvirixDali.GetStringFromECGType(this.Type);
            row.Cells.Add(cell);

            // Linked devices get a plain read-only text cell instead of a button, so Wink cannot
            // be clicked for them.
            if (isLinked)
            {
                cell = new System.Windows.Forms.DataGridViewTextBoxCell();
                cell.Style.BackColor = cellColor;
                cell.Value = "Wink";
                row.Cells.Add(cell);
                cell.ReadOnly = true;
            }
            else
            {
                buttonCell.Style.BackColor = cellColor;
                buttonCell.Value = "Wink";
                row.Cells.Add(buttonCell);
            }

            // When setVisible is false the row is always hidden; otherwise it is hidden only when
            // both hideLinked and isLinked hold. For example, setVisible=true, hideLinked=true and
            // isLinked=false gives a visible row.
            if (setVisible)
            {
                if (hideLinked && isLinked)
                {
                    row.Visible = false;
                }
                else
                {
                    row.Visible = true;
                }
            }
            else
            {
                row.Visible = false;
            }
            


            return row;
        }
    }
}
