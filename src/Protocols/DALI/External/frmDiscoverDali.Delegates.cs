/*
 * Declares private delegate types for this part of the form class, each matching a method that
 * acts on a DataGridView or control: adding, inserting, removing or clearing rows, updating one
 * cell, setting text, or setting Enabled and Visible. Delegates with these signatures can be
 * passed to Control.Invoke to run such a method on the control's thread.
 */
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using MetroFramework.Controls;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmDiscoverDali : MetroFramework.Forms.MetroForm
    {
        private delegate void AddRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow);
        private delegate void ClearDataGridViewRowsCallback(DataGridView dgv);
        private delegate void ClearRowsInDatagridviewCallback(DataGridView dgv);
        private delegate void InsertRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow, int position);
        private delegate void RemoveThisRowIndexCallback(DataGridView dgv, int rowIndex);
        private delegate void SetControlPropertiesCallback(Control ctrl, bool enabled, bool visible);
        private delegate void SetTextInLabelCallback(Control ctrl, string text);
        private delegate void UpdateCellWithValueCallback(DataGridView dgv, int rowIndex, int cellIndex, string value);
    }

}
