using System.Collections.Generic;
using System.Windows.Forms;

namespace QuameTix.Protocols
{
    /// <summary>
    /// Base of the protocols on the external side of a project (BACnet client, DALI, Modbus master,
    /// M-Bus, air-conditioner buses...). A project keeps its external protocol object and shows its
    /// columns after the internal ones in the signals grid; each protocol checks and saves its own
    /// slice of a grid row.
    /// </summary>
    public abstract class ExternalProtocol
    {
        /// <summary>
        /// Configuration form of the protocol.
        /// </summary>
        public abstract Form GetMyForm();

        /// <summary>
        /// Column headers of the protocol's slice of the signals grid, in grid order.
        /// </summary>
        public abstract List<DataGridViewColumn> GetExternalCols();

        public abstract bool CreateExternalXBLNode(out XblNode externalNode, out string messageError);

        public abstract string GetTabName();

        /// <summary>
        /// Prefix of the protocol in the gateway's console lines (for example "MD" for the Midea
        /// bus).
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
    }
}
