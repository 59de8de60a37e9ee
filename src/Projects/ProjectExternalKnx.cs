/*
 * Common base for projects whose external side is a KNX object list held in mExternal.
 * Project-file parsing and writing, the external settings page and its options all go straight to
 * mExternal. The signals grid is shared with the internal side: internal columns come first, and
 * subclasses give their width through InternalColumnsCount. Grid edits, flag clicks and cell
 * validation are routed to mInternal or mExternal by column range, and form and protocol events
 * are passed on through the overridden events. Nothing here assigns mExternal, so it has to be set
 * before any member that uses it runs.
 */
using System;
using System.Xml;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using QuameTix.Common;
using QuameTix.Protocols;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.External;
using QuameTix.Protocols.KNX.Internal;

namespace QuameTix.Projects
{
    /// <summary>
    /// A project whose external protocol is KNX: each internal object is tied to the KNX
    /// communication object of the same row. The subclasses for each internal protocol (BACnet
    /// server, Modbus server) keep what their side needs.
    /// </summary>
    public abstract class ProjectExternalKnx : Project
    {
        public ExternalKnx mExternal;

        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler AutoEnumKNXColMainHandler;

        protected ProjectExternalKnx(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
        }

        /// <summary>
        /// Number of internal columns at the left of the grid; a grid column index at or above it
        /// belongs to mExternal and is shifted down by this value before it is passed on.
        /// </summary>
        protected abstract int InternalColumnsCount { get; }

        public override ExternalProtocol GetExternalProtocol()
        {
            return mExternal;
        }

        #region Project file

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        #endregion

        #region License

        /// <summary>
        /// Gives an empty string for the licence tiers 100, 250, 600, 1200 and 3000 and "-" for any
        /// other count, e.g. "600" gives "" and "500" gives "-"; text that is not a number makes
        /// Convert.ToInt32 throw a FormatException.
        /// </summary>
        internal static string GetLicenseComment(string license)
        {
            return new[] { 100, 250, 600, 1200, 3000 }.Contains(Convert.ToInt32(license)) ? "" : "-";
        }

        #endregion

        #region Forms

        public override Form LoadExternalForm()
        {
            frmInternalKNX form = (frmInternalKNX)GetExternalForm();
            form.UpdateInfo += UpdateInfoExternal;
            // TopLevel must be false before the form can be placed inside a parent control, which
            // it then fills.
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            mExternal.LoadFormOptions((frmInternalKNX)_form);
        }

        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            // UpdateNeedSave is raised only when mExternal reports that the control changed one of
            // its values.
            if (mExternal.UpdateInfo((Control)sender))
            {
                UpdateNeedSave(sender, e);
            }
        }

        #endregion

        #region Signals grid

        /// <summary>
        /// Splits the edited grid row by column range and saves the BACnet part and the KNX part
        /// into the signal of the row.
        /// </summary>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            // Cell 0 holds the 1-based row number, so row 5 maps to object index 4 on both sides.
            int objID = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;
            int internalCount = mInternal.GetInternalCols().Count;
            int externalCount = mExternal.GetExternalCols().Count;

            DataGridViewRow tempRow = new DataGridViewRow();
            for (int i = 0; i < internalCount; i++)
            {
                // A cell already owned by a row cannot be added to another, so each one is cloned;
                // Value is set on the clone explicitly so the edited value goes with it.
                DataGridViewCell cloneCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                cloneCell.Value = oldDataRow.Cells[i].Value;
                tempRow.Cells.Add(cloneCell);
            }
            mInternal.SaveThisRow(tempRow, objID);

            tempRow = new DataGridViewRow();
            // The external cells follow the internal ones: with 8 internal and 6 external columns,
            // cells 8 to 13 become cells 0 to 5 of the row passed to mExternal.
            for (int i = internalCount; i < internalCount + externalCount; i++)
            {
                DataGridViewCell cloneCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                cloneCell.Value = oldDataRow.Cells[i].Value;
                tempRow.Cells.Add(cloneCell);
            }
            mExternal.SaveThisRow(tempRow, objID);
        }

        /// <summary>
        /// A click on a KNX flag toggles it.
        /// </summary>
        public override string GetButtonValue(object value, int columnIndex)
        {
            if (columnIndex >= InternalColumnsCount && columnIndex < InternalColumnsCount + mExternal.columnsCount)
            {
                // With 7 internal columns, a click in column 9 toggles flag column 2 of mExternal.
                return mExternal.GetNextFlagValue(Convert.ToString(value), columnIndex - InternalColumnsCount);
            }
            return base.GetButtonValue(value, columnIndex);
        }

        public override bool IsEnabledObject(int objectID)
        {
            // Every object index is reported as enabled.
            return true;
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            RowValidation rowValidation;
            if (colIndex < InternalColumnsCount)
            {
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out rowValidation);
            }
            if (colIndex < InternalColumnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckAllowedValue(colIndex - InternalColumnsCount, formattedValue, out errorMessage, out rowValidation);
            }
            // Columns past both ranges are accepted without a check.
            return true;
        }

        #endregion

        #region Event forwarders

        protected void UpdateSignals(object sender, EventArgs e)
        {
            // The sender is replaced by an empty string, so subscribers cannot rely on it.
            UpdateSignalsGridView(String.Empty, e);
        }

        protected void OnUpdateNeedSave(object sender, EventArgs e)
        {
            UpdateNeedSave(sender, e);
        }

        protected void UpdateThisSignal(object sender, EventArgs e)
        {
            // The sender must be a CellModificationModel; the cast throws for any other object.
            UpdateThisSignalGridView((CellModificationModel)sender, e);
        }

        /// <summary>
        /// The sending address button of the KNX columns asks the main window to open the group
        /// address enumeration.
        /// </summary>
        protected void AutoEnumKNXGroupAddress(object sender, EventArgs e)
        {
            // The null-conditional call does nothing when no handler has subscribed.
            AutoEnumKNXColMainHandler?.Invoke(sender, e);
        }

        #endregion
    }
}
