using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace QuameTix.Protocols
{
    /// <summary>
    /// Base of the protocols on the internal side of a project (BACnet server, Modbus slave, KNX,
    /// ASCII...). A project keeps its internal protocol object and shows its columns first in the
    /// signals grid; each protocol checks and saves its own slice of a grid row.
    /// </summary>
    public abstract class InternalProtocol
    {
        /// <summary>
        /// Raised by the protocol when the whole signals grid must be filled again.
        /// </summary>
        public event EventHandler UpdateSignalsGridViewInternal;

        protected void OnUpdateSignalsGridViewInternal(object sender, EventArgs e)
        {
            UpdateSignalsGridViewInternal?.Invoke(sender, e);
        }

        /// <summary>
        /// Configuration form of the protocol.
        /// </summary>
        public abstract Form GetMyForm();

        /// <summary>
        /// Column headers of the protocol's slice of the signals grid, in grid order.
        /// </summary>
        public abstract List<DataGridViewColumn> GetInternalCols();

        public abstract bool CreateInternalXBLNode(out XblNode internalNode, out string messageError);

        public abstract string GetTabName();

        /// <summary>
        /// Prefix of the protocol in the gateway's console lines (for example "BS" for BACnet
        /// server).
        /// </summary>
        public abstract string GetPrefix();

        /// <summary>
        /// Checks the protocol's slice of a grid row after the cell at indexChanged was edited, and
        /// returns the row with its values and read-only flags set.
        /// </summary>
        public abstract DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect);

        /// <summary>
        /// Stores the protocol's slice of a grid row into the object at rowIndex.
        /// </summary>
        public abstract void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex);

        public abstract bool GetWriteEnabled(int index);

        /// <summary>
        /// True when the column at index is sorted by number instead of text.
        /// </summary>
        public abstract bool SortByNumber(int index);

        public abstract bool CheckAllowedValue(int colIndex, object value, out string errorMessage, out RowValidation error, List<object> args = null);

        /// <summary>
        /// Fills the configuration form with the protocol settings. A protocol without settings on
        /// its form keeps the form as it is.
        /// </summary>
        public virtual void LoadFormOptions(Form internalForm)
        {
        }
    }
}
