/*
 * Pairs a BACnet server protocol (mInternal) with an MD protocol (mExternal) in one project, where
 * each signal is one BACnet object and one MdObject at the same list index. Line and unit events
 * from the external form create, delete or rebuild fixed groups of signals: seven broadcast
 * signals and seventeen per unit. Each signal's name, instance number and allowed-value text come
 * from its line, unit and signal index. The signals grid shows each pair as one row, with internal
 * columns first and external columns after them, and edits are split back to each side. Before the
 * XBL is built, PreXBLActions filters the active, enabled pairs, links their IDs and builds
 * conversion, alarm and state tables; PostXBLActions then restores ConfigID order. License limits,
 * project checks, Excel import with rollback and test-line routing are also handled here.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Windows.Forms;
using Ookii.Dialogs;
using System.Xml;


using QuameTix.Protocols;
using QuameTix.Protocols.PA;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.MD;

using Microsoft.VisualBasic;

using JalvirixComm;
using System.Drawing;

namespace QuameTix.Projects
{
    /// <summary>
    /// Keeps mInternal.BacObjects and mExternal._mdObjects as parallel lists: index i on both sides
    /// describes the same signal, and after each create or delete ConfigID equals list position.
    /// Most methods here index both lists with the same i, so code that adds, removes or reorders
    /// one side must do the same to the other.
    /// </summary>
    public class ProjectBACnetMD : Project
    {
        #region BACnet MD SignalsConventions
        /// <summary>
        /// Signal indices for the seven broadcast signals, which are used only when the unit index
        /// is -1. GetBACNameFromIndex, GetBACInstanceFromMDUnit and GetAllowedValues switch on
        /// them, and their count must equal GetSignalsToAddBroadcast.
        /// </summary>
        private const int SIG_BAC_MD_GLOBAL_ONOFF = 0;
        private const int SIG_BAC_MD_GLOBAL_MODE = 1;
        private const int SIG_BAC_MD_GLOBAL_FANSPEED = 2;
        private const int SIG_BAC_MD_GLOBAL_VANEPOS = 3;
        private const int SIG_BAC_MD_GLOBAL_SETPOINT = 4;
        private const int SIG_BAC_MD_GLOBAL_OPMODE_FORCE = 5;
        private const int SIG_BAC_MD_GLOBAL_RC_LOCK = 6;


        /// <summary>
        /// Per-unit signal indices 0 to 16, with _S and _C pairs sharing a subject. They overlap
        /// the global values 0 to 6, so the unit index decides which table a value belongs to.
        /// Their count must equal GetSignalsToAdd.
        /// </summary>
        private const int SIG_BAC_MD_ONOFF_S = 0;
        private const int SIG_BAC_MD_ONOFF_C = 1;

        private const int SIG_BAC_MD_MODE_S = 2;
        private const int SIG_BAC_MD_MODE_C = 3;

        private const int SIG_BAC_MD_SETPOINT_S = 4;
        private const int SIG_BAC_MD_SETPOINT_C = 5;

        private const int SIG_BAC_MD_FANSPEED_S = 6;
        private const int SIG_BAC_MD_FANSPEED_C = 7;

        private const int SIG_BAC_MD_VANEPOS_S = 8;
        private const int SIG_BAC_MD_VANEPOS_C = 9;

        private const int SIG_BAC_MD_ROOMTEMP_S = 10;

        private const int SIG_BAC_MD_UNIT_ERRORCODE_S = 11;

        private const int SIG_BAC_MD_COMMERROR_S = 12;

        private const int SIG_BAC_MD_RC_LOCK_S = 13;
        private const int SIG_BAC_MD_RC_LOCK_C = 14;

        private const int SIG_BAC_MD_OPMODE_FORCE_S = 15;
        private const int SIG_BAC_MD_OPMODE_FORCE_C = 16;
        #endregion
        /// <summary>
        /// The base constructor runs first. Fresh InternalBacNet and ExternalMD instances are then
        /// created with the same initializeForm flag, and their events are rerouted to this
        /// project's events. UpdateSignalsGridViewInternal and UpdateSignalsGridView both end in
        /// UpdateSignals. OEM code 0 is registered.
        /// </summary>
        public ProjectBACnetMD(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true) : base(_internal, _external, initializeForm)
        {
            mInternal = new InternalBacNet(initializeForm);
            mInternal.UpdateSignalsGridViewInternal += new EventHandler(UpdateSignals);
            mInternal.UpdateObjectInDataGridView += new EventHandler(UpdateThisSignal);
            mInternal.UpdateNeedSave += new EventHandler(UpdateNeedSaveProtocol);
            mInternal.UpdateSignalsGridView += UpdateSignals;
            mExternal = new ExternalMD(initializeForm);

            OemCodes.Add(0);
        }
        /// <summary>
        /// These four events pass protocol notifications to the hosting UI; the private relay
        /// handlers and the unit/line handlers below raise them.
        /// </summary>
        public override event EventHandler UpdateSignalsGridView;

        public override event EventHandler UpdateThisSignalGridView;

        public override event EventHandler UpdateNeedSave;

        public override event EventHandler StopUpdateSignalsGridView;

        #region Parameters
        /// <summary>
        /// Identifies this internal/external pairing to the rest of the program as
        /// CompId.MD_AC_BAC.
        /// </summary>
        public override QuameTix.Projects.CompId CompatibilityID
        {
            get
            {
                return CompId.MD_AC_BAC;
            }
        }

        /// <summary>BACnet protocol class</summary>
        public InternalBacNet mInternal;
        /// <summary>MD AC protocol class</summary>
        public ExternalMD mExternal;
        #endregion

        #region Parse/Get/Create Config
        /// <summary>
        /// Parser for specific internal protocol parameters parser
        /// </summary>
        /// <param name="node">Current node to obtain info</param>
        public override void ParseInternalProtocol(XmlNode node)
        {
            // XML loading and saving are split by side: the BACnet half and the MD half each parse
            // and write their own node.
            mInternal.ParseProtocolXML(node);
        }
        /// <summary>
        /// Parser for specific external protocol parameters parser
        /// </summary>
        /// <param name="node">Current node to obtain info</param>
        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }
        /// <summary>
        /// Get internal protocol xml node
        /// </summary>
        /// <param name="node">Node where info shount be saved</param>
        /// <param name="xDoc">Parent document</param>
        /// <returns></returns>
        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }
        /// <summary>
        /// Get external protocol xml node
        /// </summary>
        /// <param name="node">Node where info shount be saved</param>
        /// <param name="xDoc">Parent document</param>
        /// <returns></returns>
        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }
        /// <summary>
        /// XBL node creation is delegated per side, and any failure text comes back through
        /// messageError.
        /// </summary>
        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            return mInternal.CreateInternalXBLNode(out internalNode, out messageError);
        }
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            return mExternal.CreateExternalXBLNode(out externalNode, out messageError);
        }
        /// <summary>
        /// Prepares the enabled objects and tables before creating the xbl
        /// </summary>
        /// <param name="messageError">Error description</param>
        /// <returns>False in case error</returns>
        public override bool PreXBLActions(out string messageError)
        {
            // Builds the export view in stages, and the order matters because ExternalID changes
            // meaning along the way. It first holds a position in _enabledMDObjects, then is used
            // to link sorted IDs, and finally holds the MD-specific ID from ConstructMDExternalID.
            // Any exception is logged and the method returns false with a resource message,
            // leaving partly built lists as they are.
            messageError = "";
            try
            {
                // Both enabled lists are recreated here, so repeated calls do not accumulate
                // entries from earlier exports.
                mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
                mExternal._enabledMDObjects = new List<MdObject>();
                for (int i = 0; i < mInternal.BacObjects.Count; i++)
                {
                    // A pair is exported only when the BACnet object is active and its MD device
                    // is enabled, and index i is used on both lists. ExternalID temporarily stores
                    // the pair's position among exported MD objects, so the third exported pair
                    // gets 2.
                    if (mInternal.BacObjects[i].Active && mExternal.IsEnabledDevice(mExternal._mdObjects[i]))
                    {
                        BACNetSrvObject enabledObj = new BACNetSrvObject(mInternal.BacObjects[i]);
                        enabledObj.ExternalID = (short)mInternal.EnabledBacObjects.Count;
                        if (mInternal.AutoBacName)
                            enabledObj.Name = GetBACNameFromIndex(mExternal._mdObjects[i].LineIndex, mExternal._mdObjects[i].UnitIndex, mExternal._mdObjects[i].SignalSpecIndex);
                        mInternal.EnabledBacObjects.Add(enabledObj);
                        mExternal._enabledMDObjects.Add(mExternal._mdObjects[i]);
                    }
                }
                // Sorting by ObjectID reorders only the BACnet list. The position saved in
                // ExternalID still finds the matching MD entry, which is why it was stored before
                // the sort.
                mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();
                mInternal.FillBacOnbjectAuxTable();
                // Each entry of BacObjectIdTable whose externalID is not -1 links back: the MD
                // object at that enabled position gets the table index i as its ExternalID.
                for (int i = 0; i < mInternal.BacObjectIdTable.Count; i++)
                {
                    int externalIdx = mInternal.BacObjectIdTable[i].externalID;
                    if (externalIdx != -1)
                        mExternal._enabledMDObjects[externalIdx].ExternalID = (short)i;
                }
                mExternal.MountLinesUnitsArray();
                CreateConversionsTable();
                // Second pass: the temporary ExternalID picks the MD object, and then ExternalID
                // is overwritten with ConstructMDExternalID's result. For unit signals this uses
                // the unit's relative position in the line's EnabledUnitList; broadcast objects
                // (UnitIndex -1) pass -1. It runs after MountLinesUnitsArray, and the edited copy
                // is stored back at i.
                for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
                {
                    BACNetSrvObject bacObj = new BACNetSrvObject(mInternal.EnabledBacObjects[i]);
                    MdObject mdObj = mExternal._enabledMDObjects[bacObj.ExternalID];
                    int relativeIUIndex = -1;
                    int lineIdx = mdObj.LineIndex;
                    if (mdObj.UnitIndex != -1)
                        relativeIUIndex = JalvirixMD.GetRelativeIUIndex(mdObj, mExternal._linesList[lineIdx].EnabledUnitList);
                    bacObj.ExternalID = JalvirixMD.ConstructMDExternalID(mdObj, relativeIUIndex, false);
                    mInternal.EnabledBacObjects[i] = bacObj;
                }
                // The procedure ID counter is reset, and the alarm/fault and state tables are
                // built from the final, sorted enabled list.
                mInternal.ProcIdGenerator = 0;
                mInternal.CreateAlarmFaultTables();
                mInternal.CreateStatesTable();
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }
        private void CreateConversionsTable()
        {
            // activeConversions starts empty on each call, and activeMappings refers to
            // mRemappings itself. An object gets a real ID only when it has at least one filter or
            // operation; otherwise it keeps 255. The BACnet objects are processed first, so their
            // entries come first in the shared activeConversions list.
            activeConversions = new List<Conversion>();
            activeMappings = mRemappings;
            for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                int conversionID = 255;
                if (mInternal.EnabledBacObjects[i].FilterIDs.Count > 0 || mInternal.EnabledBacObjects[i].OperationIDs.Count > 0)
                    conversionID = JalvirixConversion.CreateConversionList(mInternal.EnabledBacObjects[i].FilterIDs, mInternal.EnabledBacObjects[i].OperationIDs, mFilters, mOperations, activeConversions);
                BACNetSrvObject obj = mInternal.EnabledBacObjects[i];
                obj.ConversionID = (short)conversionID;
                mInternal.EnabledBacObjects[i] = obj;
            }
            for (int i = 0; i < mExternal._enabledMDObjects.Count; i++)
            {
                int conversionID = 255;
                if (mExternal._enabledMDObjects[i].FilterIDs.Count > 0 || mExternal._enabledMDObjects[i].OperationIDs.Count > 0)
                    conversionID = JalvirixConversion.CreateConversionList(mExternal._enabledMDObjects[i].FilterIDs, mExternal._enabledMDObjects[i].OperationIDs, mFilters, mOperations, activeConversions);
                mExternal._enabledMDObjects[i].ConversionID = (short)conversionID;
            }
        }
        /// <summary>
        /// Restores the objects order after creating the xbl
        /// </summary>
        /// <param name="messageError">Error description</param>
        /// <returns>False in case error</returns>
        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // Puts BacObjects back in ConfigID order after export; an exception is logged and
                // reported through messageError.
                mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_postXBLActions;
                return false;
            }
        }
        /// <summary>
        /// Updates current project object with imported parameters
        /// </summary>
        /// <param name="XBLInfo">Array for internal, external and device strings obtained from xbl</param>
        /// <returns>False in case error</returns>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            try
            {
                // Only element 2 of XBLInfo is read, and it is cast to XblNode for the BACnet
                // side; the MD side is not updated from the XBL. A short list or a failed cast
                // ends in the catch and returns false.
                mInternal.UpdateBACNetParametersFromXBL(((XblNode)XBLInfo[2]));
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Updates current project license
        /// </summary>
        /// <param name="appLicense">License selected in the application</param>
        public override void UpdateProjectLicense(string appLicense)
        {
            int intLic;
            // appLicense must be numeric text. Convert.ToInt32 runs outside any try, so
            // non-numeric input throws to the caller. Limits change only while licenseType is 0:
            // 16 gives 1 line and 1500 objects, 64 gives 1 line and 3000, and 128 gives 2 lines
            // and 3000. Any other value sets -1, which CheckLicense treats as no unit limit.
            intLic = Convert.ToInt32(appLicense);
            if (this.licenseType == 0)
            {
                switch (intLic)
                {
                    case 16:
                        this.mExternal.maxLines = 1;
                        this.mExternal.maxUnits = 16;
                        this.mInternal.maxObjects = 1500;
                        this.mExternal.maxObjects = 1500;
                        break;

                    case 64:
                        this.mExternal.maxLines = 1;
                        this.mExternal.maxUnits = 64;
                        this.mInternal.maxObjects = 3000;
                        this.mExternal.maxObjects = 3000;
                        break;
                    case 128:
                        this.mExternal.maxLines = 2;
                        this.mExternal.maxUnits = 128;
                        this.mInternal.maxObjects = 3000;
                        this.mExternal.maxObjects = 3000;
                        break;
                    default:
                        this.mExternal.maxLines = -1;
                        this.mExternal.maxUnits = -1;
                        this.mInternal.maxObjects = -1;
                        this.mExternal.maxObjects = -1;
                        break;
                }
            }
        }
        /// <summary>
        /// Sets license in manual mode for project
        /// </summary>
        /// <param name="selectedIndex">Index for license selected</param>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            // Unlike UpdateProjectLicense, this leaves maxLines as it is. For any other index the
            // limits are first cleared to -1. If a device license string is given,
            // UpdateProjectLicense then reapplies it, which has an effect only when licenseType is
            // 0.
            switch (selectedIndex)
            {
                case 16:
                    this.mExternal.maxUnits = 16;
                    this.mInternal.maxObjects = 1500;
                    this.mExternal.maxObjects = 1500;
                    break;

                case 64:
                    this.mExternal.maxUnits = 64;
                    this.mInternal.maxObjects = 3000;
                    this.mExternal.maxObjects = 3000;
                    break;
                case 128:
                    this.mExternal.maxUnits = 128;
                    this.mInternal.maxObjects = 3000;
                    this.mExternal.maxObjects = 3000;
                    break;
                default:
                    this.mExternal.maxUnits = -1;
                    this.mInternal.maxObjects = -1;
                    this.mExternal.maxObjects = -1;
                    if (deviceLicense != null)
                        UpdateProjectLicense(deviceLicense);
                    break;
            }
        }

        /// <summary>
        /// Get number of active signals
        /// </summary>
        /// <returns></returns>
        public override int GetActiveSignals()
        {
            // Counts every BACnet object with Active set, whether or not its MD device is enabled,
            // so the result can exceed what PreXBLActions exports.
            int activeSignals = 0;
            foreach (BACNetSrvObject obj in mInternal.BacObjects)
                if (obj.Active == true)
                    activeSignals++;
            return activeSignals;
        }
        /// <summary>
        /// Get maximum number of active signals
        /// </summary>
        /// <returns></returns>
        public override int GetMaxSignals()
        {
            // The license methods give the MD side the same maxObjects, so only the BACnet figure
            // is reported; it is -1 when the license set no limit.
            return mInternal.maxObjects;
        }
        #endregion

        #region Procotol Variables

        private const string ERROR_MAXOBJECTS = "MAXOBJECTS";
        private const string ERROR_MAXUNITS = "MAXUNITS";

        /// <summary>License type of the device</summary>
        private int licenseType;
        #endregion
        #region Protocol-specific Variables

        /// <summary>Maximum lenght for state texts</summary>
        public const int MAX_LENGTH_STATETEXT = 24;
        /// <summary>Maximum lenght for device names</summary>
        public const int MAX_LENGTH_STRING = 32;
        /// <summary>Maximum lenght for passwords</summary>
        public const int MAX_LENGTH_PWD = 20;
        #endregion
        #region Internal Protocol Methods
        /// <summary>
        /// Strings that describe the license for the protocol
        /// </summary>
        /// <param name="connectString">String from license to parse</param>
        /// <returns>Returns a string describing the license</returns>
        internal static string GetLicenseComment(string license)
        {
            // Returns "-" for any license string; the argument is not read.
            return "-";
        }
        
        #endregion
        #region UPDATE SIGNALS RELATED METHODS
        private void UpdateSignals(object sender, EventArgs e)
        {
            // The relay handlers forward internal events outward with an empty string as sender.
            // UpdateThisSignal casts its sender to CellModificationModel so the grid can refresh
            // one cell; any other sender type throws InvalidCastException.
            UpdateSignalsGridView("", e);
        }
        private void UpdateThisSignal(object sender, EventArgs e)
        {
            CellModificationModel thisCellModel = (CellModificationModel)sender;
            UpdateThisSignalGridView(thisCellModel, e);
        }
        private void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            UpdateNeedSave("", e);
        }
        /// <summary>
        /// Executes specific code for a datagridview row
        /// </summary>
        /// <param name="dataGridViewRow">DataGridViewRow with the object config</param>
        /// <param name="IndexChanged">IndexChanged != -1 if the config value added/subtracted 1 to another one (shifted index in changedIndex</param>
        /// <param name="rowIndex">rowIndex is the row index of base configuration to load (for remap tab)</param>
        /// <returns></returns>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {

            int i = Convert.ToInt32(dataGridViewRow.Cells[0].Value);

            // The BAC name cell is editable only while auto naming is off; with auto naming, names
            // are recomputed from line, unit and signal indices in PopulateSignalsGridView and
            // UpdateAutoBacName.
            if (mInternal.AutoBacName == true)
            {
                dataGridViewRow.Cells[mInternal.COL_BACNAME].ReadOnly = true;
            }
            else
            {
                dataGridViewRow.Cells[mInternal.COL_BACNAME].ReadOnly = false;
            }
            
            

            // Description, config ID, state count, map value, object type and units are locked on
            // every row, whatever the mode.
            dataGridViewRow.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_CONFIGID].ReadOnly = true;
            

            dataGridViewRow.Cells[mInternal.COL_NUMSTATES].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_MAPVALUE].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_BACTYPE].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.COL_UNITS].ReadOnly = true;

            // In FIXED instance mode ChangeObjectAddresses derives instance numbers from the MD
            // indices, so the BAC ID cell is locked; in other modes the user may edit it.
            if (mInternal.InstanceMode == BACInstanceMode.FIXED)
            {
                dataGridViewRow.Cells[mInternal.COL_BACID].ReadOnly = true;
            }
            else
            {
                dataGridViewRow.Cells[mInternal.COL_BACID].ReadOnly = false;
            }

            // External columns follow all internal columns, so each MD column index is offset by
            // mInternal.columnsCount. The index, unit, IU and line cells are read-only on every
            // row.
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_INDEX].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_UNIT].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_IU].ReadOnly = true;
            dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_LINE].ReadOnly = true;

            return dataGridViewRow;
        }

        /// <summary>
        /// Populate Signals Grid View
        /// </summary>
        /// <param name="rows">List of datagrid rows of the protocol</param>
        /// <param name="errorMessage">Message error returned</param>
        /// <returns></returns>
        #region POPULATE AND CHECK CONFIG METHODS
        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {

            // Builds one row per index below mInternal.ObjectsCount and reads _mdObjects and
            // BacObjects at the same index, so ObjectsCount must match both list counts. Any
            // exception, including an index past either list, returns false with rows set to null.
            List<string[]> gridDataInternal = new List<string[]>();
            List<DataGridViewRow> rowsInternal = new List<DataGridViewRow>();

            try
            {
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    string[] signalRowInternal = new string[mInternal.columnsCount];
                    string[] signalRowExternal = new string[mExternal.columnsCount];
                    
                    DataGridViewRow dataRow = new DataGridViewRow();
                    MdObject obj = mExternal._mdObjects[i];

                    // With auto naming the row receives a name computed from the MD indices
                    // instead of an empty string. For example, a unit with IUAddress 4 on
                    // SETPOINT_C gets "U05_Setpoint_C".
                    if (mInternal.AutoBacName)
                        mInternal.PopulateRow(ref dataRow, i, null, false, true, GetBACNameFromIndex(obj.LineIndex, obj.UnitIndex, obj.SignalSpecIndex));
                    else
                        mInternal.PopulateRow(ref dataRow, i, null, false, true, "");

                    mExternal.PopulateRow(ref dataRow, i);

                    // ConversionsEnabled returns false in this class, so this branch is not taken
                    // and rows get no conversion cells.
                    if (ConversionsEnabled())
                        PopulateExtraParameters(ref dataRow, i);
                    CheckThisRowSpecific(dataRow, -1);
                    Color backColor = GetRowBackColor(i);
                    Color foreColor = GetRowForeColor(i);

                    // Background priority: general objects first, then virtual ones. Other objects
                    // get the default color only when cell 1 holds true; otherwise their style
                    // stays unchanged. Every cell gets the fore color from GetRowForeColor, which
                    // is gray for disabled MD devices.
                    foreach (DataGridViewCell cellDevice in dataRow.Cells)
                    {
                        if (mInternal.BacObjects[i].IsGeneral)
                        {
                            cellDevice.Style.BackColor = JalvirixColors.BACK_CELL_GENERAL;
                        }
                        else if (mInternal.BacObjects[i].IsVirtual)
                        {
                            cellDevice.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        }
                        else
                        {
                            if (Convert.ToBoolean(dataRow.Cells[1].Value))
                            {
                                cellDevice.Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;
                            }
                        }
                        cellDevice.Style.ForeColor = foreColor;
                    }

                    rowsInternal.Add(dataRow);
                }
            }
            catch (Exception ex)
            {
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            rows = rowsInternal;

            errorMessage = "";
            return true;
        }

        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            // Adds a text cell that lists the current conversions and a button cell showing
            // "Enabled" or "-". The click handler does not rely on the captured i. It reassigns i
            // from the clicked row's first cell, which is 1-based, so "7" selects object 6, and it
            // writes its text into the cell one column left of the button.
            DataGridViewTextButtonCell cellButton = new DataGridViewTextButtonCell();

            DataGridViewTextBoxCell cell = new DataGridViewTextBoxCell();
            cell.Value = "";
            
            cellButton = new DataGridViewTextButtonCell { ButtonClickHandler = (o, e) =>
            {
                   var control = (System.Windows.Forms.Control)o;
                   DataGridViewSelectedCellCollection cells = ((DataGridView)control.Parent.Parent).SelectedCells;
                   DataGridViewCell cellButton1 = cells[0];
                   i = Convert.ToInt32(cellButton1.OwningRow.Cells[0].Value) - 1;
                   DataGridViewCell cellStr = ((DataGridView)control.Parent.Parent).Rows[cellButton1.RowIndex].Cells[cellButton1.ColumnIndex - 1];
                   ConversionObject convObject =JalvirixConversion.GetConversionObject(mInternal.BacObjects[i]);
                   ConversionObject convObject2 = JalvirixConversion.GetConversionObject(mExternal._mdObjects[i]);
                   // The dialog edits BACnet and MD conversions together. Both objects are
                   // replaced, the cells updated and UpdateNeedSave raised only when saveResults
                   // is set; cancelling changes nothing.
                   using (frmSelectConversion frmConv = new frmSelectConversion(mFilters, mOperations, convObject, convObject2, Internal_Protocol.BACNET, External_Protocol.MD))
                   {
                       frmConv.ShowDialog();
                       if (frmConv.saveResults)
                       {
                           mInternal.BacObjects[i] = JalvirixConversion.ReplaceConversions(mInternal.BacObjects[i], frmConv.InternalObject, frmConv.MAPIndex);
                           mExternal._mdObjects[i] = JalvirixConversion.ReplaceConversions(mExternal._mdObjects[i], frmConv.ExternalObject);
                           // Because && binds tighter than ||, the multistate test applies only to
                           // the MAP index term. Any filter or operation on either side shows
                           // "Enabled", while a MAP index other than -1 and 255 counts only for
                           // multistate objects.
                           if (frmConv.InternalObject.filterIDs.Count != 0 || frmConv.InternalObject.operationIDs.Count != 0 ||
                               frmConv.ExternalObject.filterIDs.Count != 0 || frmConv.ExternalObject.operationIDs.Count != 0 || (
                               frmConv.MAPIndex != -1 && frmConv.MAPIndex != 255) &&
                               JalvirixBACnet.ObjectIsMultistate(mInternal.BacObjects[i]))
                           {
                               cellStr.Value = JalvirixConversion.CreateStringFromConversions(frmConv.InternalObject.filterIDs, frmConv.InternalObject.operationIDs, frmConv.ExternalObject.filterIDs, frmConv.ExternalObject.operationIDs, frmConv.MAPIndex);
                               e.Text = "Enabled";
                           }
                           else
                           {
                               cellStr.Value = "";
                               e.Text = "-";
                           }
                           UpdateNeedSave("", e);
                       }
                   }
                   e.Handled = true;
               } };
            // Initial state: any filter or operation on either side, or a MapIndex other than -1,
            // shows the conversion text and "Enabled". Virtual objects get a read-only button.
            if (mInternal.BacObjects[i].FilterIDs.Count != 0 || mInternal.BacObjects[i].OperationIDs.Count != 0 ||
                mExternal._mdObjects[i].FilterIDs.Count != 0 || mExternal._mdObjects[i].OperationIDs.Count != 0 ||
                mInternal.BacObjects[i].MapIndex != -1)
            {
                cell.Value = JalvirixConversion.CreateStringFromConversions(mInternal.BacObjects[i].FilterIDs, mInternal.BacObjects[i].OperationIDs, mExternal._mdObjects[i].FilterIDs, mExternal._mdObjects[i].OperationIDs, mInternal.BacObjects[i].MapIndex);
                cellButton.Value = "Enabled";
            }
            else
            {
                cellButton.Value = "-";
            }

            row.Cells.Add(cell);
            row.Cells.Add(cellButton);
            if (mInternal.BacObjects[i].IsVirtual)
            {
                cellButton.ReadOnly = true;
            }
        }

        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            // Splits the combined row: the first GetInternalCols().Count cells go to the BACnet
            // side's SaveThisRow, and the next GetExternalCols().Count cells go to the MD side.
            // Values are assigned after Clone. Cell 0 holds a 1-based number, so row number 12
            // saves to index 11 on both sides.
            DataGridViewRow dataRow = new DataGridViewRow();
            int index;
            index = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;

            for (int i = 0; i < mInternal.GetInternalCols().Count; i++)
            {
                DataGridViewCell tempCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                tempCell.Value = oldDataRow.Cells[i].Value;
                dataRow.Cells.Add(tempCell);
            }
            mInternal.SaveThisRow(dataRow, index);
            dataRow = new DataGridViewRow();
            for (int i = mInternal.GetInternalCols().Count; i < mExternal.GetExternalCols().Count + mInternal.GetInternalCols().Count; i++)
            {
                DataGridViewCell tempCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                tempCell.Value = oldDataRow.Cells[i].Value;
                dataRow.Cells.Add(tempCell);

            }
            mExternal.SaveThisRow(dataRow, index);
        }
        #endregion
        #endregion

        #region Add/Remove Internal
        public override void DeleteObject(int index)
        {
            // Removes the pair at index from both lists, resyncs both counts and renumbers the
            // survivors so ConfigID again equals list position. Callers that delete several
            // objects go in descending ConfigID order, so each removal leaves the lower indices
            // still to be deleted in place.
            this.mInternal.BacObjects.RemoveAt(index);
            this.mExternal._mdObjects.RemoveAt(index);

            this.mInternal.ObjectsCount = this.mInternal.BacObjects.Count;
            this.mExternal.objectsCount = this.mExternal._mdObjects.Count;

            for (int i = 0; i < this.mInternal.BacObjects.Count; i++)
            {
                BACNetSrvObject bacnetObj = mInternal.BacObjects[i];
                bacnetObj.ConfigID = (short)i;
                bacnetObj.ExternalID = (short)i;
                mInternal.BacObjects[i] = bacnetObj;
            }
            for (int i = 0; i < mExternal._mdObjects.Count; i++)
            {
                mExternal._mdObjects[i].ConfigID = (short)i;
                mExternal._mdObjects[i].ConfigID = (short)i;
            }
        }
        public override bool IsRemovableRow(int index)
        {
            // Objects flagged IsFixed cannot be removed; CreateMDBacNetObject passes isGeneral
            // into that slot, so broadcast signals are the fixed ones.
            if (mInternal.BacObjects[index].IsFixed)
                return false;

            return true;
        }

        public override bool IsVirtualRow(int index)
        {
            if (mInternal.BacObjects[index].IsVirtual)
                return true;

            return false;
        }

        public override bool IsGeneralRow(int index)
        {
            if (mInternal.BacObjects[index].IsGeneral)
                return true;

            return false;
        }

        /// <summary>
        /// Rows whose MD device is disabled are drawn in FORE_CELL_DISABLED, all others in black.
        /// </summary>
        public override Color GetRowForeColor(int objectIndex)
        {
            if (!mExternal.IsEnabledDevice(mExternal._mdObjects[objectIndex]))
                return JalvirixColors.FORE_CELL_DISABLED;
            return Color.Black;
        }
        #endregion

        #region Check Project

        /// <summary>
        /// Check IU-Box project configuration
        /// </summary>
        /// <param name="firstError">Index of first error about no enabled objects (-1 = not error)</param>
        /// <param name="isDHCP">Flag about IP Assignment method</param>
        /// <param name="error">Error code (index) about project configuration</param>
        /// <param name="errorMessage">Text of error found</param>
        /// <returns>Return TRUE if project configuration is OK, FALSE otherwise</returns>
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            // Checks run in order and the first failure returns: at least one enabled object,
            // BACnet parameters for the DHCP setting, MD parameters (with their own message),
            // license, then per-object checks. On success errorMessage is the "0" returned by
            // CheckObjects, and the result depends on firstError still being -1.
            errorMessage = "";

            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }
            if (!mInternal.CheckBacNetParams(isDHCP))
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking BACnet parameters";
                return false;
            }
            if (!this.mExternal.CheckMDParams(out errorMessage))
            {
                error = ErrorCheckProject.GENERAL;
                return false;
            }
            if (!CheckLicense(out errorMessage))
            {
                error = ErrorCheckProject.LICENSE;
                return false;
            }
            errorMessage = CheckObjects(ref firstError);
            if (firstError == -1)
                error = ErrorCheckProject.NO_ERROR;
            else
                error = ErrorCheckProject.SIGNAL;
            return (firstError == -1);
        }

        private string CheckObjects(ref int firstError)
        {
            // Only active objects are checked, and grp.Skip(1) keeps every repeat after the first
            // object of each name. Without auto naming any repeat is an error, reported at that
            // object's ConfigID. With auto naming, all objects whose name occurs more than once
            // are regrouped by Prefix, and an error is raised only when a prefix group holds two
            // of them; two "A" objects with prefixes p and q pass.
            List<BACNetSrvObject> activeObjects = mInternal.BacObjects.Where(x => x.Active==true).ToList();
            var duplicates = activeObjects.GroupBy(s => s.Name).SelectMany(grp => grp.Skip(1));
            if (duplicates.Count() > 0)
            {
                if (this.mInternal.AutoBacName)
                {
                    var duplicateNamesAndPrefix = activeObjects.GroupBy(s => s.Name).Where(grp => grp.Count() > 1).SelectMany(grp => grp).GroupBy(s => s.Prefix).SelectMany(grp => grp.Skip(1));
                    if (duplicateNamesAndPrefix.Count() > 0)
                    {
                        firstError = duplicateNamesAndPrefix.ElementAt(0).ConfigID;
                        return "Duplicated BAC name";
                    }
                }
                else
                {
                    firstError = duplicates.ElementAt(0).ConfigID;
                    return "Duplicated BAC name";
                }
            }

            // Skip(1).Take(1) keeps one repeat per ObjectID, and the first such repeat's ConfigID
            // becomes firstError.
            duplicates = activeObjects.GroupBy(s => s.ObjectID).SelectMany(grp => grp.Skip(1).Take(1));
            if (duplicates.Count() > 0)
            {
                firstError = duplicates.ElementAt(0).ConfigID;
                return "Duplicated ObjectId";
            }

            try
            {

                // Each active object is passed to CheckProjectObjects, and the first result other
                // than "0" is returned. "0" means all objects passed; an exception is logged and
                // turned into a fixed message.
                for (int size = 0; size < activeObjects.Count; size++)
                {
                    string ret = mInternal.CheckProjectObjects(activeObjects[size], ref firstError);
                    if (ret != "0")
                        return ret;

                }
                return "0";  // All is OK !!!
            }
            catch(Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return "Unable to generate enabled objects collection. Please, check indexes are properly ordered.";
            }

        }

        public override void UpdateConversionIndexes()
        {
            // Drops filter and operation references whose ConversionIndex points past the end of
            // mFilters or mOperations; with 3 filters, any index above 2 is removed. The loops
            // count down so RemoveAt does not shift entries not yet visited. BACnet objects are
            // stored back by index, and MD objects are copied, trimmed and put back.
            for (int i = 0; i < this.mInternal.BacObjects.Count; i++)
            {
                BACNetSrvObject objInternal = mInternal.BacObjects[i];
                for (int j = objInternal.FilterIDs.Count; j > 0; j--)
                {
                    if (objInternal.FilterIDs[j - 1].ConversionIndex > mFilters.Count - 1)
                    {
                        objInternal.FilterIDs.RemoveAt(j - 1);
                    }
                }
                for (int j = objInternal.OperationIDs.Count; j > 0; j--)
                {
                    if (objInternal.OperationIDs[j - 1].ConversionIndex > mOperations.Count - 1)
                    {
                        objInternal.OperationIDs.RemoveAt(j - 1);
                    }
                }
                mInternal.BacObjects[i] = objInternal; 

            }


            for (int i = 0; i < this.mExternal._mdObjects.Count; i++)
            {
                MdObject obj = new MdObject(this.mExternal._mdObjects[i]);
                for (int j = obj.FilterIDs.Count; j > 0; j--)
                {
                    if (obj.FilterIDs[j - 1].ConversionIndex > mFilters.Count - 1)
                    {
                        obj.FilterIDs.RemoveAt(j - 1);
                    }
                }
                for (int j = obj.OperationIDs.Count; j > 0; j--)
                {
                    if (obj.OperationIDs[j - 1].ConversionIndex > mOperations.Count - 1)
                    {
                        obj.OperationIDs.RemoveAt(j - 1);
                    }
                }
                mExternal._mdObjects[i] = obj;

            }

        }



        private bool CheckLicense(out string errorMessage)
        {
            if (this.mExternal.maxLines == 1 && this.mExternal._linesList[1].Enabled == true)
            {
                errorMessage = Protocols.PA.Resources.license_maxLines;
                return false;
            }
            if ((this.mExternal._linesList[0].UnitsList.Count(x => x.Enabled == true) > this.mExternal.maxUnits) && (this.mExternal.maxUnits != -1))
            {
                errorMessage = string.Format(Protocols.PA.Resources.license_maxUnits, this.mExternal.maxUnits);
                return false;
            }

            errorMessage = "";
            return true;
        }
        #endregion

        #region Project/Signals Related Method
        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            // Hides the automatic instance button, subscribes the name checkbox to
            // UpdateAutoBacName and loads its state from AutoBacName. UseDefaultName is set to
            // match, and the same control is returned.
            control.b_autoEnumBacInstance.Visible = false;
            control.AutoBacNameEnabledChanged += new EventHandler(UpdateAutoBacName);
            control.cb_autoBacName.Checked = this.mInternal.AutoBacName;
            mInternal.UseDefaultName = mInternal.AutoBacName;
            return control;
        }

        /// <summary>
        /// Check is some modifications are required in project and save
        /// </summary>
        /// <returns>Return strMessage if there is notification for user, "" if all are OK</returns>
        public override bool RowModificationPostActions(out string changeMessage, Signals_Tab_Utils control = null)
        {
            // Trend logs are checked first; when they change, the method returns at once and
            // schedules are not examined in that call. A true result means changeMessage holds
            // text for the user.
            changeMessage = "";
            if (this.mInternal.TrendLogs.Count > 0)
            {
                if (this.mInternal.UpdateTrendLogsConfig(this.mInternal.TrendLogs, mInternal.BacObjects))
                {
                    changeMessage = Protocols.BAC.Internal.Resources.message_trendLogsModified;
                    return true;
                }
            }
            if (this.mInternal.Schedules.Count > 0)
            {
                if (this.mInternal.UpdateSchedulesConfig(this.mInternal.Schedules, mInternal.BacObjects))
                {
                    changeMessage = Protocols.BAC.Internal.Resources.message_schedulesModified;
                    return true;
                }
            }
            return false;
        }
        public void UpdateAutoBacName(Object sender, EventArgs e)
        {
            // The sender must be the CheckBox. Every object's name is reset with SetThisBACName
            // using the computed name, with the inverse of the check state as third argument. Then
            // the grid refreshes and the save flag is raised.
            CheckBox thisCb = (CheckBox)sender;
            
            this.mInternal.AutoBacName = thisCb.Checked;
            this.mInternal.UseDefaultName = this.mInternal.AutoBacName;
            for (int i=0;i<this.mInternal.BacObjects.Count; i++)
            {
                if (thisCb.Checked)
                    mInternal.SetThisBACName(i, GetBACNameFromIndex(mExternal._mdObjects[i].LineIndex, mExternal._mdObjects[i].UnitIndex, mExternal._mdObjects[i].SignalSpecIndex), false);
                else
                    mInternal.SetThisBACName(i, GetBACNameFromIndex(mExternal._mdObjects[i].LineIndex, mExternal._mdObjects[i].UnitIndex, mExternal._mdObjects[i].SignalSpecIndex), true);

            }
            UpdateSignalsGridView("", e);
            UpdateNeedSave(sender, e);
        }
        #endregion
        #region Import/Export Excel
        public override void ModifyMoveRow(DataGridViewRow thisRow, DataGridViewRow nextRow)
        {
            // Swaps the numbers in column 0 and writes them into the first external column as
            // well. For example, if thisRow shows 5 and nextRow 6, thisRow gets 6 in both cells
            // and nextRow gets "5" in both. The external cell takes its value from column 0, not
            // from its own previous value.
            int tempBacId = Convert.ToInt32(thisRow.Cells[0].Value);
            thisRow.Cells[0].Value = nextRow.Cells[0].Value;
            thisRow.Cells[this.mInternal.columnsCount].Value = nextRow.Cells[0].Value;

            nextRow.Cells[0].Value = tempBacId.ToString();
            nextRow.Cells[this.mInternal.columnsCount].Value = tempBacId.ToString();
        }
        #endregion

        #region Forms Internal
        /// <summary>
        /// Load web form for internal protocol
        /// </summary>
        /// <returns></returns>
        public override Form LoadInternalForm()
        {
            // GetInternalForm must return a frmInternalBacnet, or the cast throws. Each call adds
            // another set of handlers to the form it gets. TopLevel is false so the form can be
            // docked inside another control; the instance mode selector is enabled and the state
            // manager turned off.
            frmInternalBacnet thisForm = (frmInternalBacnet)GetInternalForm();
            
            thisForm.UpdateInfo += new EventHandler(UpdateInfoInternal);
            thisForm.ManageMultistateValues += new EventHandler(ManageMultistateValues);
            thisForm.ManageBinaryValues += new EventHandler(ManageBinaryValues);
            thisForm.ManageNotificationClass += new EventHandler(ManageNotificationClass);
            thisForm.ManageCalendars += new EventHandler(ManageCalendars);
            thisForm.ManageSchedulers += new EventHandler(ManageSchedulers);
            thisForm.ManageTrendLogs += new EventHandler(ManageTrendLogs);
            thisForm.ShowObjectsInfo += new EventHandler(ShowObjectsInfo);
            thisForm.InstanceModeChanged += new EventHandler(InstanceModeChanged);


            thisForm.TopLevel = false;
            thisForm.AutoScroll = true;
            thisForm.Dock = System.Windows.Forms.DockStyle.Fill;

            thisForm.SetInstanceModeEnabled(true);
            thisForm.enabled_stateManager = false;
            return thisForm;
        }

        #region Update Grid Methods
        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool saveNeeded = false;
            bool updateNeeded = false;
            // mInternal decides through the two ref flags; the save notification is raised before
            // the grid refresh.
            this.mInternal.UpdateInfoInternal(sender, e, ref saveNeeded, ref updateNeeded);
            if (saveNeeded)
                UpdateNeedSave(sender, e);

            if (updateNeeded)
                UpdateSignalsGridView("", e);
        }

        private void ManageMultistateValues(object sender, EventArgs e)
        {    
            // The Manage handlers open mInternal's editors and raise no project events here.
            this.mInternal.ManageMultistateValues();
        }

        private void ManageBinaryValues(object sender, EventArgs e)
        {
            this.mInternal.ManageBinaryValues();
        }

        private void ManageNotificationClass(object sender, EventArgs e)
        {
            this.mInternal.ManageNotificationClass();
        }

        private void ManageCalendars(object sender, EventArgs e)
        {
            this.mInternal.ManageCalendars();
        }

        private void ManageSchedulers(object sender, EventArgs e)
        {
            this.mInternal.ManageSchedules();
        }

        private void ManageTrendLogs(object sender, EventArgs e)
        {
            this.mInternal.ManageTrendLogs();
        }

        private void ShowObjectsInfo(object sender, EventArgs e)
        {
            // Shows the objects info dialog modally over its parent; using disposes it after it
            // closes.
            using (frmObjectsInfo popupForm = new frmObjectsInfo(this.mInternal))
            {
                popupForm.StartPosition = FormStartPosition.CenterParent;
                popupForm.ShowDialog();
            }
        }
        private void InstanceModeChanged(object sender, EventArgs e)
        {
            // The sender carries the boxed BACInstanceMode. It is stored before
            // UpdateSignalsWithReadMode runs, because that method switches on it.
            BACInstanceMode instanceMode = (BACInstanceMode)sender;
            this.mInternal.InstanceMode = instanceMode;
            UpdateSignalsWithReadMode();
            UpdateNeedSave(sender, e);
        }


        private void UpdateSignalsWithReadMode()
        {

            // FIXED recomputes every instance number; CUSTOM keeps the user's numbers; any other
            // mode changes nothing. The grid refreshes in every case.
            switch (this.mInternal.InstanceMode)
            {
                case BACInstanceMode.FIXED:
                    ChangeObjectAddresses();
                    break;
                case BACInstanceMode.CUSTOM:
                    break;

            }

            UpdateSignals(null, new EventArgs());
        }
        private void ChangeObjectAddresses()
        {
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                BACNetSrvObject objInternal = new BACNetSrvObject(mInternal.BacObjects[i]);
                MdObject obj = new MdObject(this.mExternal._mdObjects[i]);
                objInternal.BacInstance = GetBACInstanceFromMDUnit(obj.LineIndex, obj.UnitIndex, obj.SignalSpecIndex);
                mInternal.BacObjects[i] = objInternal;
                UpdateThisSignalGridView(new CellModificationModel { ColIndex = mInternal.COL_BACID, NewValue = objInternal.BacInstance.ToString(), ObjIndex = -1, RowIndex = objInternal.ConfigID }, new EventArgs());
            }
        }


        private void StopUpdate(object sender, EventArgs e)
        {
            // Forwards the external form's stop request to the hosting grid.
            StopUpdateSignalsGridView("", e);
        }

        /// <summary>Adds or removes the signals of a unit</summary>
        /// <param name="sender">Object with MdUnit info</param>
        /// <param name="e">Event arguments (with line index, unit index and update flags)</param>
        private void AddRemoveUnit(object sender, EventArgs e)
        {
            // Args must hold the line index, unit index, updateGrid and forceUpdate, boxed as int,
            // int, bool, bool; the direct casts throw on other types. The unit is copied before
            // storing, and its previous enabled state is read before it is replaced.
            MyEventArgs thisMy = (MyEventArgs)e;
            MdUnit newUnit = new MdUnit((MdUnit)sender);
            int lineObtained = (int)thisMy.Args[0];
            int unitObtained = (int)thisMy.Args[1];
            bool updateGrid = (bool)thisMy.Args[2];
            bool forceUpdate = (bool)thisMy.Args[3];
            bool wasEnabled = mExternal._linesList[lineObtained].UnitsList[unitObtained].Enabled;
            bool isEnabled = newUnit.Enabled;

            // An unchanged unit triggers a refresh and save only when both updateGrid and
            // forceUpdate are set.
            if (JalvirixMD.MDUnitsEqual(newUnit, mExternal._linesList[lineObtained].UnitsList[unitObtained]))
            {
                if (updateGrid && forceUpdate)
                {
                    UpdateSignalsGridView("", e);
                    UpdateNeedSave("", e);
                }
                return;
            }

            mExternal._linesList[lineObtained].UnitsList[unitObtained] = newUnit;

            // A disabled line or unit loses its signals (nothing happens if it had none). A unit
            // that has just become enabled gets its 17 signals. A unit that stays enabled but
            // changed in other fields keeps its existing signals.
            if (!mExternal._linesList[lineObtained].Enabled || !mExternal._linesList[lineObtained].UnitsList[unitObtained].Enabled)
                DeleteUnitSignals(lineObtained, mExternal._linesList[lineObtained].UnitsList[unitObtained]);
            else if (isEnabled && !wasEnabled)
                CreateUnitSignals(lineObtained, mExternal._linesList[lineObtained].UnitsList[unitObtained]);

            this.mInternal.ObjectsCount = this.mInternal.BacObjects.Count;
            this.mExternal.objectsCount = this.mExternal._mdObjects.Count;

            if (updateGrid)
            {
                UpdateSignalsGridView("", e);
                UpdateNeedSave("", e);
            }
        }

        /// <summary>Modifies a unit and recreates its signals</summary>
        /// <param name="sender">Object with MdUnit info</param>
        /// <param name="e">Event arguments (with line index, unit index and update flag)</param>
        private void ModifyUnit(object sender, EventArgs e)
        {
            // Args hold line index, unit index and updateGrid, and the sender is stored without
            // copying. A disabled unit is only stored. An enabled one has its signals deleted and
            // recreated, so names and instances follow settings such as IUAddress. The save flag
            // is raised even without a grid refresh.
            MyEventArgs thisMy = (MyEventArgs)e;
            MdUnit newUnit = (MdUnit)sender;
            int lineObtained = (int)thisMy.Args[0];
            int unitObtained = (int)thisMy.Args[1];
            bool updateGrid = (bool)thisMy.Args[2];

            if (JalvirixMD.MDUnitsEqual(newUnit, mExternal._linesList[lineObtained].UnitsList[unitObtained]))
                return;

            mExternal._linesList[lineObtained].UnitsList[unitObtained] = newUnit;

            if (!newUnit.Enabled)
                return;

            DeleteUnitSignals(lineObtained, mExternal._linesList[lineObtained].UnitsList[unitObtained]);
            CreateUnitSignals(lineObtained, mExternal._linesList[lineObtained].UnitsList[unitObtained]);
            this.mInternal.ObjectsCount = this.mInternal.BacObjects.Count;
            this.mExternal.objectsCount = this.mExternal._mdObjects.Count;

            if (updateGrid)
                UpdateSignalsGridView("", e);
            UpdateNeedSave("", e);
        }
        #endregion
        #endregion

        #region Forms External
        /// <summary>
        /// Loads web form for external protocol configuration
        /// </summary>
        /// <returns></returns>
        public override Form LoadExternalForm()
        {
            // The form must be a frmExternalMD. Its InitializePALine event drives InitializeMDLine
            // here. The form is embedded and docked the same way as the internal form.
            frmExternalMD thisForm = (frmExternalMD)GetExternalForm();
            thisForm.ModifyUnitNoUpdate += new EventHandler<MyEventArgs>(ModifyUnitNoUpdate);
            thisForm.ModifyLineNoUpdate += new EventHandler<MyEventArgs>(ModifyLineNoUpdate);
            thisForm.AddRemoveUnit += new EventHandler<MyEventArgs>(AddRemoveUnit);
            thisForm.ModifyUnit += new EventHandler<MyEventArgs>(ModifyUnit);
            thisForm.InitializePALine += new EventHandler<MyEventArgs>(InitializeMDLine);
            thisForm.UpdateTemperatureMode += new EventHandler<MyEventArgs>(UpdateTemperatureMode);
            thisForm.StopUpdate += new EventHandler<MyEventArgs>(StopUpdate);

            thisForm.TopLevel = false;
            thisForm.AutoScroll = true;
            thisForm.Dock = System.Windows.Forms.DockStyle.Fill;

            return thisForm;
        }
        #endregion
        #region XBL
        /// <summary>
        /// Load specific config options in form
        /// </summary>
        /// <param name="_form">Form to load info</param>
        /// <returns></returns>
        public override void LoadInternalConfigOptions(Control _form)
        {
            // The control must be a Form for the BACnet side to load its options.
            Form IPForm = (Form)_form;
            mInternal.LoadFormOptions(IPForm);
        }
        /// <summary>
        /// Load specific config options in form
        /// </summary>
        /// <param name="_form">Form to load info</param>
        /// <returns></returns>
        public override void LoadExternalConfigOptions(Control _form)
        {
            // Passes _mComm, which stays null until InitializeExternalComms has stored a comm
            // object.
            frmExternalMD sillyForm = (frmExternalMD)_form;
            this.mExternal.LoadFormOptions(sillyForm, _mComm);
        }

        /// <summary>
        /// Initialice and update form controls for external protocol
        /// </summary>
        /// <param name="commObject">Communication object with comm parameters</param>
        /// <returns></returns>
        public override void InitializeExternalComms(V6CommObject commObject, Control _form)
        {
            // Stores the comm object for later LoadExternalConfigOptions calls, then hands the
            // form the current maxLines and maxUnits. The form therefore shows whatever limits the
            // license methods set before this call.
            frmExternalMD sillyForm = (frmExternalMD)_form;
            _mComm = commObject;
            sillyForm.InitializeComms(_mComm);

            sillyForm.InitializeLicense(
                this.mExternal.maxLines,
                this.mExternal.maxUnits
            );
        }

        /// <summary>
        /// Shared between InitializeExternalComms, which sets it, and LoadExternalConfigOptions,
        /// which reads it.
        /// </summary>
        private JalvirixComm.V6CommObject _mComm;
        #endregion


        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam1)
        {
            try
            {
                // The two identical trims remove up to two trailing line-break characters, so a
                // line ending in "\r\n" loses both, while a third would remain. A leading "0"
                // routes the line to the BACnet parser and anything else to the MD parser. On any
                // exception, including a null line, id and value become -1 and optParam1 is left
                // as it was.
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id, ref optParam1);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id, true);
                }

            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                id = -1;
                value = -1;
            }
        }
        #region Friendly testing
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objConfigId, string priority = "16")
        {
            string strVal = "";
            try
            {
                // Column index 2 selects the BACnet side, and any other column selects the MD
                // side; priority is used only by BACnet. On error the message is logged and ""
                // returned.
                if (columnIndex == 2)
                {
                    strVal = mInternal.CreateInternalUpdateValueLine(value, objConfigId, priority);
                }
                else
                {
                    strVal = mExternal.CreateExternalUpdateValueLine(value, objConfigId);
                }
                return strVal;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message);
                return "";
            }
        }

        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                string returnString;
                // Uses the same column routing as CreateUpdateValueLine: column 2 asks the BACnet
                // side, any other column the MD side.
                if (columnIndex == 2)
                {
                    returnString = mInternal.CreateInternalAskValueLine(objConfigID);
                }
                else
                {
                    returnString = mExternal.CreateExternalAskValueLine(objConfigID);
                }
                return returnString;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return "";
            }
        }
        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                // Returns the BACnet ask line first and the MD line second. An exception on either
                // side gives two empty strings, even if the other line was built.
                return new string[] { mInternal.CreateInternalAskValueLine(objConfigID), mExternal.CreateExternalAskValueLine(objConfigID) };
            }
            catch (Exception ex)
            {
                string []returnString = new string[] { "", "" };
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return returnString;
            }
        }
        public override bool CheckWriteEnabledInternal(int index)
        {
            // Write permission is answered per side, from the object at the given index.
            return mInternal.GetWriteEnabled(index);
        }
        public override bool CheckWriteEnabledExternal(int index)
        {
            return mExternal.GetWriteEnabled(index);
        }
        #endregion
        #region Other methods and properties


        /// <summary> Populate Project from Excel data
        /// <param name="dgv_excel" type="DataGridView"> DataGridView with excel contents </param>
        /// <remarks> Updated 11/12: Added restore signals if problems </remarks>
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // Snapshots of both lists are taken first. ToList makes new lists, so later Add and
            // Clear calls on the live lists do not affect them.
            this.mInternal.BacObjectsForRestore = new List<BACNetSrvObject>();
            this.mInternal.BacObjectsForRestore = this.mInternal.BacObjects.ToList();
            this.mExternal._mdObjectsForRestore = new List<MdObject>();
            this.mExternal._mdObjectsForRestore = this.mExternal._mdObjects.ToList();
            
            int errorIndex = -1;
            try
            {
                // With addSignals the rows are appended after the existing objects; otherwise both
                // lists and counters are cleared and rebuilt. Internal cells start at column 0 and
                // MD cells at mInternal.columnsCount, and "-" in the MD unit column marks a row as
                // automatic. The current count is passed as the new ConfigID, so imported objects
                // take consecutive positions.
                if (addSignals == true)
                {
                    for (int i = 0; i < dgv_excel.Rows.Count; i++)
                    {
                        errorIndex = i;
                        bool automatic = false;
                        bool conversionsEnabled = false;


                        if (dgv_excel.Rows[i].Cells[this.mInternal.columnsCount + mExternal.COL_UNIT].Value.ToString() == "-")
                            automatic = true;
                        
                        BACNetSrvObject obj = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, mInternal.ObjectsCount,automatic,conversionsEnabled);
                        mInternal.BacObjects.Add(obj);
                        mInternal.ObjectsCount++;

                        MdObject obj2 = mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, mExternal.objectsCount, automatic);
                        mExternal._mdObjects.Add(obj2);
                        mExternal.objectsCount++;

                    }
                }
                else
                {
                    this.mInternal.BacObjects.Clear();
                    this.mExternal._mdObjects.Clear();

                    this.mInternal.ObjectsCount = 0;
                    this.mExternal.objectsCount = 0;

                    for (int i = 0; i < dgv_excel.Rows.Count; i++)
                    {
                        // In replace mode the reported row number is i + 1, while append mode
                        // reports i; it stays -1 only if the failure happens before the first row.
                        errorIndex = i + 1;
                        bool automatic = false;
                        bool conversionsEnabled = false;


                        if (dgv_excel.Rows[i].Cells[this.mInternal.columnsCount + mExternal.COL_UNIT].Value.ToString() == "-")
                            automatic = true;

                        BACNetSrvObject obj = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, mInternal.ObjectsCount,automatic, conversionsEnabled);
                        mInternal.BacObjects.Add(obj);
                        mInternal.ObjectsCount++;

                        MdObject obj2 = mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, mExternal.objectsCount, automatic);
                        mExternal._mdObjects.Add(obj2);
                        mExternal.objectsCount++;
                    }
                }
                // After success the counts are resynced, the grid refreshed and the snapshots
                // released.
                this.mInternal.ObjectsCount = this.mInternal.BacObjects.Count;
                this.mExternal.objectsCount = this.mExternal._mdObjects.Count;
                UpdateSignalsGridView("", new EventArgs());

                this.mInternal.BacObjectsForRestore.Clear();
                this.mExternal._mdObjectsForRestore.Clear();
            }
            catch(Exception ex)
            {
                // On failure a message box is shown over the first open form, both lists are
                // restored from the snapshots, and the counts and snapshots are reset. A null MD
                // unit cell makes Value.ToString() throw and also lands here.
                JalvirixLog.WriteError(ex);
                if (errorIndex == -1)
                {
                    MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Properties.Resources.message_unableUpdate, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + errorIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                this.mInternal.BacObjects = this.mInternal.BacObjectsForRestore.ToList();
                this.mExternal._mdObjects = this.mExternal._mdObjectsForRestore.ToList();
                this.mInternal.ObjectsCount = this.mInternal.BacObjects.Count;
                this.mExternal.objectsCount = this.mExternal._mdObjects.Count;
                this.mInternal.BacObjectsForRestore.Clear();
                this.mExternal._mdObjectsForRestore.Clear();
            }
        }

        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            // The internal columns are copied into writable cells and checked by the BACnet side
            // first; ERROR stops there. Otherwise the MD columns are checked, and RowValidation
            // values are compared with >, so the larger value wins. A worse MD result is returned
            // with its message; otherwise a conversion result worse than the MD result is
            // returned; otherwise the internal result.
            RowValidation isCorrect = RowValidation.OK;
            DataGridViewRow dataRow = new DataGridViewRow();
            for (int i = 0; i < mInternal.GetInternalCols().Count; i++)
            {
                DataGridViewCell tempCell = (DataGridViewCell)row.Cells[i].Clone();
                tempCell.Value = row.Cells[i].Value;
                dataRow.Cells.Add(tempCell);
                tempCell.ReadOnly = false;
            }
            int newBACId = 0;
            isCorrect = this.mInternal.CheckThisExcelRow(dataRow, out errorMessage, out newBACId);
            if (isCorrect != RowValidation.ERROR)
            {
                dataRow = new DataGridViewRow();
                for (int i = this.mInternal.GetInternalCols().Count; i < mExternal.GetExternalCols().Count + this.mInternal.GetInternalCols().Count; i++)
                {
                    DataGridViewCell tempCell = (DataGridViewCell)row.Cells[i].Clone();
                    tempCell.Value = row.Cells[i].Value;
                    dataRow.Cells.Add(tempCell);
                    tempCell.ReadOnly = false;
                }
                string externalErrorMessage;
                RowValidation returnStatus = this.mExternal.CheckThisExcelRow(dataRow, out externalErrorMessage);
                if (returnStatus > isCorrect)
                {
                    errorMessage = externalErrorMessage;
                    return returnStatus;
                }
                RowValidation convStatus = CheckConversionRowIntegrity(row, mInternal.MapTables);
                if (convStatus > returnStatus)
                    return convStatus;
                
                return isCorrect;
            }
            return isCorrect;
        }
        #endregion

        public void CreateGlobalSignals()
        {
            // Gets the insert position from GetIdToInsert(-1, -1). Both sides' IncrementIdxConfig
            // receive idToInsert - 1 and the count 7 to make room for the new ConfigIDs starting
            // at idToInsert. The seven pairs are then created, and both lists are sorted so
            // position matches ConfigID again; with idToInsert 0 the new objects take ConfigIDs 0
            // to 6.
            int idToInsert = mExternal.GetIdToInsert(-1, -1);
            int signalsToAdd = GetSignalsToAddBroadcast();

            mInternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);
            mExternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);

            CreateGlobalSignalsWithParams(idToInsert);

            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            this.mExternal._mdObjects = this.mExternal._mdObjects.OrderBy(x => x.ConfigID).ToList();
        }

        private void DeleteGlobalSignals()
        {
            // Broadcast objects are those with both line and unit index -1. They are deleted
            // highest ConfigID first, so each removal leaves the lower ones in place.
            foreach(MdObject obj in this.mExternal._mdObjects.Where(x => x.LineIndex == -1 && x.UnitIndex == -1).ToList().OrderByDescending(x => x.ConfigID).ToList())
                DeleteObject(obj.ConfigID);
        }

        private void InitializeSignals(object sender, EventArgs e)
        {
            // The sender must be a List<MdLine>. Broadcast signals are rebuilt before the per-line
            // signals.
            InitializeGlobalSignals();
            InitializeMDLines(sender, e);
        }

        private void InitializeGlobalSignals()
        {
            // Replaces the broadcast signals with a fresh set, resyncs counts, and raises save and
            // refresh.
            DeleteGlobalSignals();

            CreateGlobalSignals();

            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            this.mExternal.objectsCount = mExternal._mdObjects.Count;
            UpdateNeedSave("", new EventArgs());

            UpdateSignalsGridView("", new EventArgs());
        }

        private void InitializeMDLines(object sender, EventArgs e)
        {
            // Replaces _linesList with a copy of the given list and gives each line a copied
            // UnitsList. Each line's signals are then rebuilt through InitializeMDLine, which
            // takes the line index from the line itself rather than from the event arguments.
            List<MdLine> Lines = (List<MdLine>)sender;
            this.mExternal._linesList = Lines.ToList();

            for (int i = 0; i < Lines.Count; i++)
            {
                MdLine thisLine = Lines[i];
                thisLine.UnitsList = Lines[i].UnitsList.ToList();
                mExternal._linesList[i] = thisLine;
                InitializeMDLine(mExternal._linesList[i], new MyEventArgs(new object[] { i }));
            }
        }

        /// <summary>Recreates the signals of the units of a line</summary>
        /// <param name="sender">Object with data related to the event</param>
        /// <param name="e">Event arguments</param>
        private void InitializeMDLine(object sender, EventArgs e)
        {
            // The line is copied and stored at its own Index, which must already exist in
            // _linesList. Every object on that line is deleted, highest ConfigID first. If the
            // line is enabled, 17 signals are created for each enabled unit in UnitsList order,
            // with counts resynced after each unit. Refresh and save are raised even for a
            // disabled line.
            MdLine newLine = new MdLine((MdLine)sender);


            MyEventArgs my = (MyEventArgs)e;
            mExternal._linesList[newLine.Index] = newLine;

            foreach (MdObject obj in this.mExternal._mdObjects.Where(x => x.LineIndex == newLine.Index).ToList().OrderByDescending(x => x.ConfigID).ToList())
                this.DeleteObject(obj.ConfigID);
            if (this.mExternal._linesList[newLine.Index].Enabled == true)
                foreach (MdUnit thisUnit in mExternal._linesList[newLine.Index].UnitsList)
                {
                    if (thisUnit.Enabled == true)
                    {
                        CreateUnitSignals(newLine.Index, thisUnit);
                        this.mInternal.ObjectsCount = this.mInternal.BacObjects.Count;
                        this.mExternal.objectsCount = this.mExternal._mdObjects.Count;
                    }
                }
            UpdateSignalsGridView("", e);
            UpdateNeedSave("", e);
        }

        private int GetSignalsToAddBroadcast()
        {
            // Must equal the seven BACnet and seven MD creations in CreateGlobalSignalsWithParams,
            // because CreateGlobalSignals shifts existing ConfigIDs by this count.
            int signalsToAdd = 7;
            return signalsToAdd;
        }

        private int CalculteIdToInsertBroadcast(int lineIdx)
        {

            List<MdObject> result = this.mExternal._mdObjects.Where(x => x.LineIndex < lineIdx).ToList();

            if (result.Count == 0)
                return 0;
            return result.OrderByDescending(x => x.ConfigID).ToList().First().ConfigID + 1;
        }

        private int CalculteIdToInsertGeneral()
        {
            // General signals are placed at ConfigID 0.
            return 0;
        }

        private void DeleteBroadcastSignals(int lineIdx)
        {
            // Removes the objects of line lineIdx with unit index -1, highest ConfigID first.
            foreach (MdObject obj in this.mExternal._mdObjects.Where(x => x.LineIndex == lineIdx && x.UnitIndex == -1).ToList().OrderByDescending(x => x.ConfigID).ToList())
                DeleteObject(obj.ConfigID);
        }

        /// <summary>Modifies the unit in withouth sending message for update the UI in the datagridview. Used during import operations</summary>
        /// <param name="sender">Object with MdUnit info</param>
        /// <param name="e">Event arguments (with line and unit index)</param>
        private void ModifyUnitNoUpdate(object sender, EventArgs e)
        {
            // Args are read with Convert.ToInt32, so any convertible boxed number works. Only the
            // unit is stored; signals stay as they are and the grid is not refreshed, but the save
            // flag is raised.
            MyEventArgs thisMy = (MyEventArgs)e;
            MdUnit newUnit = (MdUnit)sender;
            int lineObtained = Convert.ToInt32(thisMy.Args[0]);
            int unitObtained = Convert.ToInt32(thisMy.Args[1]);

            if (JalvirixMD.MDUnitsEqual(newUnit, mExternal._linesList[lineObtained].UnitsList[unitObtained]))
                return;

            mExternal._linesList[lineObtained].UnitsList[unitObtained] = newUnit;

            UpdateNeedSave("", e);
        }
        
        /// <summary>Update the MD temperature mode scale measure. Also, BACnet signal limits</summary>
        /// <param name="sender">Object with new temperature mode</param>
        /// <param name="e">Event arguments</param>
        private void UpdateTemperatureMode(object sender, EventArgs e)
        {
            // The new mode is stored first because signal creation reads it for the setpoint and
            // room temperature units and the allowed-value text. All signals are then rebuilt from
            // the current lines, and the saved user settings are reapplied by RestoreUserConfig.
            mExternal.TemperatureMode = (MdTemperatureMode)sender;
            List<BACNetSrvObject> bacObjs=mInternal.BacObjects.ToList();
            List<MdObject> paObjs=mExternal._mdObjects.ToList();
            InitializeSignals(mExternal._linesList, new EventArgs());
            RestoreUserConfig(bacObjs, paObjs);
            UpdateNeedSave("", e);
        }
        
        /// <summary>Modifies the line without updating the DataGridView</summary>
        /// <param name="sender">Object with MdLine info</param>
        /// <param name="e">Event arguments</param>
        private void ModifyLineNoUpdate(object sender, EventArgs e)
        {
            // Stores a copy of the line at its Index without touching its signals or the grid;
            // only the save flag is raised.
            MdLine newLine = new MdLine((MdLine)sender);
            
            mExternal._linesList[newLine.Index] = newLine;
            UpdateNeedSave("", e);
        }
        private void DeleteUnitSignals(int lineIdx, MdUnit unit)
        {
            // Removes the objects matching both the line and unit.Index, highest ConfigID first.
            foreach (MdObject obj in this.mExternal._mdObjects.Where(x => x.LineIndex == lineIdx && x.UnitIndex == unit.Index).ToList().OrderByDescending(x => x.ConfigID).ToList())
                this.DeleteObject(obj.ConfigID);
        }

        public void CreateUnitSignals(int lineIdx, MdUnit unit)
        {
            // GetIdToInsert takes the unit index first and the line index second. Existing
            // ConfigIDs are shifted by 17 from the insert point on both sides before the new pairs
            // are created at idToInsert, and both lists are then re-sorted so position equals
            // ConfigID.
            int idToInsert = mExternal.GetIdToInsert(unit.Index, lineIdx);
            int signalsToAdd = GetSignalsToAdd();
            mInternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);
            mExternal.IncrementIdxConfig(idToInsert - 1, signalsToAdd);
            CreateSignalsWithParams(lineIdx, unit, idToInsert);
            mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            this.mExternal._mdObjects = this.mExternal._mdObjects.OrderBy(x => x.ConfigID).ToList();
        }

        
        private void CreateGlobalSignalsWithParams(int position)
        {
            int index;
            // A position of -1 appends after the last BACnet object. Both the BACnet and MD loops
            // start from the same value, so the seven BACnet and seven MD objects get matching
            // ConfigIDs in pairs.
            if (position == -1)
                index = this.mInternal.BacObjects.Count;
            else
                index = position;

            // The setpoint's units argument depends on the temperature mode: 62 normally and 64
            // when the mode is FAHRENHEIT.
            int tempScale = 62;
            if (this.mExternal.TemperatureMode == MdTemperatureMode.FAHRENHEIT)
                tempScale = 64;

            // Broadcast BACnet objects are created active, virtual and general. Mode, fan speed
            // and vane position pass conversionID 0, 1 and 2, which are the operation IDs
            // InitializeConversions creates.
            CreateMDBacNetObject(-1, -1, SIG_BAC_MD_GLOBAL_ONOFF, index++, BacnetType.BO, true, -1, 0, true, true);
            CreateMDBacNetObject(-1, -1, SIG_BAC_MD_GLOBAL_MODE, index++, BacnetType.MO, true, -1, 0, true, true, 0);
            CreateMDBacNetObject(-1, -1, SIG_BAC_MD_GLOBAL_FANSPEED, index++, BacnetType.MO, true, -1, 1, true, true, 1);
            CreateMDBacNetObject(-1, -1, SIG_BAC_MD_GLOBAL_VANEPOS, index++, BacnetType.BO, true, -1, 1, true, true, 2);
            CreateMDBacNetObject(-1, -1, SIG_BAC_MD_GLOBAL_SETPOINT, index++, BacnetType.AO, true, tempScale, -1, true, true);
            CreateMDBacNetObject(-1, -1, SIG_BAC_MD_GLOBAL_OPMODE_FORCE, index++, BacnetType.BO, true, -1, 4, true, true);
            CreateMDBacNetObject(-1, -1, SIG_BAC_MD_GLOBAL_RC_LOCK, index++, BacnetType.BO, true, -1, 3, true, true);


            if (position == -1)
                index = this.mInternal.BacObjects.Count;
            else
                index = position;

            // C# evaluates arguments left to right, so in CreateMDObject(index, index++, …) both
            // first arguments receive the same value and index increases afterwards; the first
            // call gets (0, 0), the next (1, 1). The eighth argument is the MD signal index, which
            // does not follow the constant order (vane position 4, setpoint 3).
            this.mExternal.CreateMDObject(index, index++, -1, -1, true, true, false, 0, SIG_BAC_MD_GLOBAL_ONOFF);
            this.mExternal.CreateMDObject(index, index++, -1, -1, true, true, false, 1, SIG_BAC_MD_GLOBAL_MODE);
            this.mExternal.CreateMDObject(index, index++, -1, -1, true, true, false, 2, SIG_BAC_MD_GLOBAL_FANSPEED);
            this.mExternal.CreateMDObject(index, index++, -1, -1, true, true, false, 4, SIG_BAC_MD_GLOBAL_VANEPOS);
            this.mExternal.CreateMDObject(index, index++, -1, -1, true, true, false, 3, SIG_BAC_MD_GLOBAL_SETPOINT);
            this.mExternal.CreateMDObject(index, index++, -1, -1, true, true, false, 5, SIG_BAC_MD_GLOBAL_OPMODE_FORCE);
            this.mExternal.CreateMDObject(index, index++, -1, -1, true, true, false, 6, SIG_BAC_MD_GLOBAL_RC_LOCK);
        }

        private void CreateSignalsWithParams(int lineIdx, MdUnit unit, int configID = -1)
        {
            // A configID of -1 appends. The BACnet start uses BacObjects.Count and the MD start
            // uses _mdObjects.Count, which agree while the lists stay parallel.
            int index;
            if (configID == -1)
                index = this.mInternal.BacObjects.Count;
            else
                index = configID;
            int IUIdx = unit.Index;
            int tempScale = 62;
            if (this.mExternal.TemperatureMode == MdTemperatureMode.FAHRENHEIT)
                tempScale = 64;

            // All 17 BACnet objects are active and neither virtual nor general. Status signals use
            // input types (BI, MI, AI), and commands use output types (BO, MO, AO). Mode, fan
            // speed and vane position commands pass conversionIDs 0, 1 and 2. Setpoint and room
            // temperature use tempScale, and the error code uses 95 as units.
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_ONOFF_S, index++, BacnetType.BI, true, -1, 0, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_ONOFF_C, index++, BacnetType.BO, true, -1, 0, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_MODE_S, index++, BacnetType.MI, true, -1, 0, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_MODE_C, index++, BacnetType.MO, true, -1, 0, false, false, 0);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_SETPOINT_S, index++, BacnetType.AI, true, tempScale, -1, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_SETPOINT_C, index++, BacnetType.AO, true, tempScale, -1, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_FANSPEED_S, index++, BacnetType.MI, true, -1, 1, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_FANSPEED_C, index++, BacnetType.MO, true, -1, 1, false, false, 1);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_VANEPOS_S, index++, BacnetType.BI, true, -1, 1, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_VANEPOS_C, index++, BacnetType.BO, true, -1, 1, false, false, 2);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_ROOMTEMP_S, index++, BacnetType.AI, true, tempScale, -1, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_UNIT_ERRORCODE_S, index++, BacnetType.AI, true, 95, -1, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_COMMERROR_S, index++, BacnetType.BI, true, -1, 2, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_RC_LOCK_S, index++, BacnetType.BI, true, -1, 3, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_RC_LOCK_C, index++, BacnetType.BO, true, -1, 3, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_OPMODE_FORCE_S, index++, BacnetType.BI, true, -1, 4, false, false);
            CreateMDBacNetObject(lineIdx, IUIdx, SIG_BAC_MD_OPMODE_FORCE_C, index++, BacnetType.BO, true, -1, 4, false, false);

            if (configID == -1)
                index = mExternal._mdObjects.Count;
            else
                index = configID;
            
            // The third bool is true for every _S object and for room temperature, error code and
            // communication error, and false for every _C object. The eighth argument is the MD
            // signal index shared by each pair, so both remote control lock objects use 19. Mode,
            // fan speed and vane position status objects also pass 0, 1 or 2 and true.
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, true, 0, SIG_BAC_MD_ONOFF_S);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, false, 0, SIG_BAC_MD_ONOFF_C);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, true, 1, SIG_BAC_MD_MODE_S, 0, true);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, false, 1, SIG_BAC_MD_MODE_C);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, true, 2, SIG_BAC_MD_SETPOINT_S);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, false, 2, SIG_BAC_MD_SETPOINT_C);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, true, 3, SIG_BAC_MD_FANSPEED_S, 1, true);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, false, 3, SIG_BAC_MD_FANSPEED_C);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, true, 4, SIG_BAC_MD_VANEPOS_S, 2, true);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, false, 4, SIG_BAC_MD_VANEPOS_C);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, true, 5, SIG_BAC_MD_ROOMTEMP_S);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, true, 20, SIG_BAC_MD_UNIT_ERRORCODE_S);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, true, 25, SIG_BAC_MD_COMMERROR_S);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, true, 19, SIG_BAC_MD_RC_LOCK_S);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, false, 19, SIG_BAC_MD_RC_LOCK_C);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, true, 18, SIG_BAC_MD_OPMODE_FORCE_S);
            mExternal.CreateMDObject(index, index++, lineIdx, IUIdx, false, true, false, 18, SIG_BAC_MD_OPMODE_FORCE_C);



        }
        
        
        private void CreateMDBacNetObject(int lineIdx, int unitIdx, int idxSignal, int cfgID, BacnetType type, bool active,
                int units, int stateIndex, bool isVirtual, bool isGeneral, int conversionID = -1, bool conversionInverted = false)
        {
            // cfgID is used as both ConfigID and ExternalID. Name, instance and description are
            // computed from the indices and the current temperature mode, the map index is -1, and
            // isGeneral fills the isFixed slot. For unit signals the helpers read
            // _linesList[lineIdx].UnitsList[unitIdx], so the unit must already be stored there.
            mInternal.CreateBacNetObject(
                    GetBACNameFromIndex(lineIdx, unitIdx, idxSignal), type, active, units, stateIndex, -1, -1,
                    cfgID, cfgID, //configID, External ID
                    isVirtual, true,
                    GetBACInstanceFromMDUnit(lineIdx, unitIdx, idxSignal), //BACnetID
                    -1, // mapIndex
                    isGeneral, // isFixed
                    GetAllowedValues(unitIdx,idxSignal,mExternal.TemperatureMode), // description
                    conversionID, conversionInverted // Conversion handling 
                );

        }
        /// <summary>Obtains the BACnet ObjectID from the MD external Index</summary>
        /// <param name="lineIdx">Index Line of IUSignalObject</param>
        /// <param name="IUIdx">Index Line of IUSignalObject</param>
        /// <param name="signalSpecIndex">Index Line of IUSignalObject</param>
        private int GetBACInstanceFromMDUnit(int lineIdx, int IUIdx, int signalSpecIndex=0)
        {
            int objIdx;
            // Broadcast signals return their offset alone, from 0 to 3, without the line/unit
            // formula; an unknown index gives -1.
            if (IUIdx == -1) //General Signals
            {
                switch (signalSpecIndex)
                {
                    case SIG_BAC_MD_GLOBAL_ONOFF:
                        objIdx = 0;
                        break;
                    case SIG_BAC_MD_GLOBAL_MODE:
                        objIdx = 0;
                        break;
                    case SIG_BAC_MD_GLOBAL_FANSPEED:
                        objIdx = 1;
                        break;
                    case SIG_BAC_MD_GLOBAL_VANEPOS:
                        objIdx = 1;
                        break;
                    case SIG_BAC_MD_GLOBAL_SETPOINT:
                        objIdx = 0;
                        break;
                    case SIG_BAC_MD_GLOBAL_OPMODE_FORCE:
                        objIdx = 2;
                        break;
                    case SIG_BAC_MD_GLOBAL_RC_LOCK:
                        objIdx = 3;
                        break;
                    default:
                        objIdx = -1;
                        break;
                }
                return objIdx;
            }
            else
            {

                MdUnit unit = mExternal._linesList[lineIdx].UnitsList[IUIdx];
                switch (signalSpecIndex)
                {
                    case SIG_BAC_MD_ONOFF_S:
                        objIdx = 0;
                        break;
                    case SIG_BAC_MD_ONOFF_C:
                        objIdx = 0;
                        break;
                    case SIG_BAC_MD_MODE_S:
                        objIdx = 0;
                        break;
                    case SIG_BAC_MD_MODE_C:
                        objIdx = 0;
                        break;
                    case SIG_BAC_MD_SETPOINT_S:
                        objIdx = 0;
                        break;
                    case SIG_BAC_MD_SETPOINT_C:
                        objIdx = 0;
                        break;
                    case SIG_BAC_MD_FANSPEED_S:
                        objIdx = 1;
                        break;
                    case SIG_BAC_MD_FANSPEED_C:
                        objIdx = 1;
                        break;
                    case SIG_BAC_MD_VANEPOS_S:
                        objIdx = 1;
                        break;
                    case SIG_BAC_MD_VANEPOS_C:
                        objIdx = 1;
                        break;
                    case SIG_BAC_MD_ROOMTEMP_S:
                        objIdx = 1;
                        break;
                    case SIG_BAC_MD_UNIT_ERRORCODE_S:
                        objIdx = 2;
                        break;
                    case SIG_BAC_MD_COMMERROR_S:
                        objIdx = 2;
                        break;
                    case SIG_BAC_MD_RC_LOCK_S:
                        objIdx = 3;
                        break;
                    case SIG_BAC_MD_RC_LOCK_C:
                        objIdx = 2;
                        break;
                    case SIG_BAC_MD_OPMODE_FORCE_S:
                        objIdx = 4;
                        break;
                    case SIG_BAC_MD_OPMODE_FORCE_C:
                        objIdx = 3;
                        break;
                    default:
                        objIdx = -1;
                        break;
                }
            }
            return (IUIdx + 1) * 100 + lineIdx * 20000 + objIdx;
        }
        private string GetBACNameFromIndex(int lineIdx, int IUIdx, int signalSpecIndex)
        {
            // Broadcast signals have fixed names, and an unknown index gives "".
            if (IUIdx == -1) //General Signals
            {
                switch (signalSpecIndex)
                {
                    case SIG_BAC_MD_GLOBAL_ONOFF:
                        return "On/Off (all units)";
                    case SIG_BAC_MD_GLOBAL_MODE:
                        return "Mode (all units)";
                    case SIG_BAC_MD_GLOBAL_FANSPEED:
                        return "FanSpeed (all units)";
                    case SIG_BAC_MD_GLOBAL_VANEPOS:
                        return "Vane Position (all units)";
                    case SIG_BAC_MD_GLOBAL_SETPOINT:
                        return "Temperature Setpoint (all units)";
                    case SIG_BAC_MD_GLOBAL_OPMODE_FORCE:
                        return "Operating mode force (all Units)";
                    case SIG_BAC_MD_GLOBAL_RC_LOCK:
                        return "Remote control lock (all units)";
                    default:
                        return "";
                }
            }
            else if (IUIdx != -1)
            {
                MdUnit unit = mExternal._linesList[lineIdx].UnitsList[IUIdx];
                // The prefix uses IUAddress plus one with at least two digits: IUAddress 0 gives
                // "U01_", 9 gives "U10_" and 99 gives "U100_". Names therefore follow the unit's
                // address rather than its list index.
                string strIU = "U" + (unit.IUAddress + 1).ToString("00") + "_";
                switch (signalSpecIndex)
                {
                    case SIG_BAC_MD_ONOFF_S:
                        return strIU + "On/Off_S";
                    case SIG_BAC_MD_ONOFF_C:
                        return strIU + "On/Off_C";
                    case SIG_BAC_MD_MODE_S:
                        return strIU + "Mode_S";
                    case SIG_BAC_MD_MODE_C:
                        return strIU + "Mode_C";
                    case SIG_BAC_MD_SETPOINT_S:
                        return strIU + "Setpoint_S";
                    case SIG_BAC_MD_SETPOINT_C:
                        return strIU + "Setpoint_C";
                    case SIG_BAC_MD_FANSPEED_S:
                        return strIU + "FanSpeed_S";
                    case SIG_BAC_MD_FANSPEED_C:
                        return strIU + "FanSpeed_C";
                    case SIG_BAC_MD_VANEPOS_S:
                        return strIU + "Vane Position_S";
                    case SIG_BAC_MD_VANEPOS_C:
                        return strIU + "Vane Position_C";
                    case SIG_BAC_MD_ROOMTEMP_S:
                        return strIU + "Room Temperature";
                    case SIG_BAC_MD_UNIT_ERRORCODE_S:
                        return strIU + "Unit Error Code";
                    case SIG_BAC_MD_COMMERROR_S:
                        return strIU + "Communication Error IU";
                    case SIG_BAC_MD_RC_LOCK_S:
                        return strIU + "Remote control lock_S";
                    case SIG_BAC_MD_RC_LOCK_C:
                        return strIU + "Remote control lock_C";
                    case SIG_BAC_MD_OPMODE_FORCE_S:
                        return strIU + "Operating mode force_S";
                    case SIG_BAC_MD_OPMODE_FORCE_C:
                        return strIU + "Operating mode force_C";
                    default:
                        return "";
                }
            }
            return "";
        }

        /// <summary>Gets the number of signals added for each unit</summary>
        private int GetSignalsToAdd()
        {
            // Must equal the 17 objects per side created in CreateSignalsWithParams, because
            // CreateUnitSignals shifts ConfigIDs by this count.
            int signalsToAdd = 17;
            return signalsToAdd;
        }

        private int CalculteIdToInsert(int lineIdx, int selectedUnit)
        {
            // Returns the position after the last object of a lower-indexed unit on the same line,
            // or 0 when there is none. If unit 0 of the line ends at ConfigID 23, unit 1 gets 24.
            List<MdObject> result = this.mExternal._mdObjects.Where(x => x.LineIndex == lineIdx && x.UnitIndex < selectedUnit).ToList();



            if (result.Count == 0)
                return 0;
            return result.OrderByDescending(x => x.ConfigID).ToList().First().ConfigID + 1;
        }

        public override List<int> GetListVisibleCols()
        {
            // Collects the BACnet visible columns first and then the MD ones, shifted by
            // mInternal.columnsCount to match the combined grid layout.
            List<int> ColumVisibility= new List<int>();
            int offset = 0;
            mInternal.GetVisibleColumns(ColumVisibility, offset);
            offset += mInternal.columnsCount;
            mExternal.GetVisibleColumns(ColumVisibility, offset);
            
            return ColumVisibility;
        }
        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> returnCols= new List<DataGridViewColumn>();
            if (ConversionsEnabled())
                returnCols.AddRange(JalvirixConversion.GetColumnHeaders());
            return returnCols;
        }
        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            // Columns in the internal range ask the BACnet side, the next range asks the MD side,
            // and any column beyond both allows multi-change.
            bool ret = true;
            if (columnIndex < mInternal.columnsCount)
            {
                ret = mInternal.CheckColumnMultiselect(columnIndex);
            }
            else if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                ret = mExternal.CheckColumnMultiselect(columnIndex);


            }
            return ret;
        }
        public override bool IsEnabledObject(int objectID)
        {
            // objectID is used directly as an index into _mdObjects, and the result is the enabled
            // state of that MD device.
            if (mExternal.IsEnabledDevice(mExternal._mdObjects[objectID]))
                return true;
            return false;
        }
        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            // Only the BACnet side validates the value; the MD side is not consulted.
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex))
                return false;
            return true;
        }

        public override bool IsFixedRows()
        {
            // Rows are fixed here, Excel import is reported as unavailable, and conversions are
            // disabled, so conversion columns and buttons are never added.
            return true; 
        }

        public override bool ImportAvailable()
        {
            return false;
        }
        public override bool ConversionsEnabled()
        {
            return false;
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        public override bool ChangedIPDetected(string ip)
        {
            // Passes the new IP to the BACnet side's BBMD setting and reports the change as
            // handled.
            mInternal.UpdateBBMDIP(ip);
            return true;
        }

        public override string GetInternalDiagnosticTooltip(int objIndex)
        {
            
            // The internal tooltip uses the signal-spec index and temperature mode. The external
            // tooltip uses the MD SignalIndex and is produced by JalvirixMD.
            MdObject sig = mExternal._mdObjects[objIndex];
            
            return GetAllowedValues(sig.UnitIndex, sig.SignalSpecIndex, mExternal.TemperatureMode);
        }
        public override string GetExternalDiagnosticTooltip(int objIndex)
        {
            MdObject sig = mExternal._mdObjects[objIndex];
            return JalvirixMD.GetSignalAllowedValues(sig.SignalIndex, sig.UnitIndex, mExternal.TemperatureMode);
        }
        private string GetAllowedValues(int iuIndex, int signalSpecIndex, MdTemperatureMode tempMode)
        {
            // Returns the allowed-value text for broadcast or unit signals. Setpoint and room
            // temperature text depends on tempMode, and a mode other than CELSIUS or FAHRENHEIT
            // breaks out and returns "". The broadcast setpoint range (16..30 ºC) differs from the
            // per-unit one (17..30 ºC).
            if (iuIndex == -1)
            {
                switch (signalSpecIndex)
                {
                    case SIG_BAC_MD_GLOBAL_ONOFF:
                        return "0-Off, 1-On";
                    case SIG_BAC_MD_GLOBAL_MODE:
                        return "1-Heat, 2-Cool, 3-Fan, 4-Dry, 5-Auto";
                    case SIG_BAC_MD_GLOBAL_FANSPEED:
                        return "1-Auto, 2-Low, 3-Med, 4-High";
                    case SIG_BAC_MD_GLOBAL_VANEPOS:
                        return "0-Swing Off, 1-Swing On";
                    case SIG_BAC_MD_GLOBAL_OPMODE_FORCE:
                        return "0-No force, 1-Force";
                    case SIG_BAC_MD_GLOBAL_RC_LOCK:
                        return "0-Unlock, 1-Lock";
                    case SIG_BAC_MD_GLOBAL_SETPOINT:
                        switch (tempMode)
                        {
                            case MdTemperatureMode.CELSIUS:
                                return "16..30 ºC";
                            case MdTemperatureMode.FAHRENHEIT:
                                return "61..86 ºF";
                        }
                        break;
                    default:
                        return "";
                }
            }
            else
            {
                switch (signalSpecIndex)
                {

                    case SIG_BAC_MD_ONOFF_S:
                        return "0-Off, 1-On";
                    case SIG_BAC_MD_ONOFF_C:
                        return "0-Off, 1-On";
                    case SIG_BAC_MD_MODE_S:
                        return "1-Heat, 2-Cool, 3-Fan, 4-Dry, 5-Auto";
                    case SIG_BAC_MD_MODE_C:
                        return "1-Heat, 2-Cool, 3-Fan, 4-Dry, 5-Auto";
                    case SIG_BAC_MD_SETPOINT_S:
                    case SIG_BAC_MD_SETPOINT_C:
                        switch (tempMode)
                        {
                            case MdTemperatureMode.CELSIUS:
                                return "17..30 ºC";
                            case MdTemperatureMode.FAHRENHEIT:
                                return "62..88 ºF";
                        }
                        break;
                    case SIG_BAC_MD_FANSPEED_S:
                        return "1-Auto, 2-Low, 3-Med, 4-High";
                    case SIG_BAC_MD_FANSPEED_C:
                        return "1-Auto, 2-Low, 3-Med, 4-High";
                    case SIG_BAC_MD_VANEPOS_S:
                        return "0-Swing Off, 1-Swing On";
                    case SIG_BAC_MD_VANEPOS_C:
                        return "0-Swing Off, 1-Swing On";
                    case SIG_BAC_MD_ROOMTEMP_S:
                        switch (tempMode)
                        {
                            case MdTemperatureMode.CELSIUS:
                                return "-35..92,5 ºC";
                            case MdTemperatureMode.FAHRENHEIT:
                                return "-31..198,5 ºF";
                        }
                        break;
                    case SIG_BAC_MD_UNIT_ERRORCODE_S:
                        return "0-No Error, X-Error(0..255)";
                    case SIG_BAC_MD_COMMERROR_S:
                        return "0-No Error, 1-Error";
                    case SIG_BAC_MD_RC_LOCK_S:
                        return "0-Unlock, 1-Lock";
                    case SIG_BAC_MD_RC_LOCK_C:
                        return "0-Unlock, 1-Lock";
                    case SIG_BAC_MD_OPMODE_FORCE_S:
                        return "0-Not force, 1-Force";
                    case SIG_BAC_MD_OPMODE_FORCE_C:
                        return "0-Not force, 1-Force";
                    default:
                        return "";

                }
            }
            return "";            
         }

        public override bool NeedRecreateSignals(Version projVersion)
        {
            Version emptyVersion=new Version("0.0.0.0");
            
            if (projVersion == emptyVersion || projVersion < new Version(Application.ProductVersion))
                return true;
            else
                return false;
        }

        public override void RecreateSignals(Version projVersion)
        {
            // Conversion and state tables are reset to their defaults before the signals are
            // rebuilt. Then the current lists are snapshotted, all signals are recreated from the
            // lines, and the user settings are reapplied.
            InitializeConversions();
            InitializeStateTexts();
            
            List<BACNetSrvObject> bacObjs = this.mInternal.BacObjects.ToList();
            List<MdObject> paObjs=this.mExternal._mdObjects.ToList();
            InitializeSignals(mExternal._linesList, new EventArgs());
            RestoreUserConfig(bacObjs, paObjs);
        }

        private void RestoreUserConfig(List<BACNetSrvObject> _userBACObjects, List<MdObject> _userPAObjects)
        {
            // The old lists are paired by position, so both snapshots must come from the same
            // moment. Each old MD object is found in the rebuilt list by line, unit, signal-spec
            // index and MD signal index. The BACnet object at that position receives Active, Name,
            // RelinquishDefault, Cov and NcConfig. Old signals with no match are dropped, new ones
            // keep their defaults, and if two old entries match the same object the later one
            // wins.
            for (int i = 0; i < _userBACObjects.Count; i++)
            {
                int idx = this.mExternal._mdObjects.FindIndex(x => x.LineIndex ==  _userPAObjects[i].LineIndex && x.UnitIndex == _userPAObjects[i].UnitIndex &&
                    x.SignalSpecIndex == _userPAObjects[i].SignalSpecIndex && x.SignalIndex == _userPAObjects[i].SignalIndex);
                if (idx != -1)
                {
                    BACNetSrvObject objInternal = mInternal.BacObjects[idx];
                    objInternal.Active = _userBACObjects[i].Active;
                    objInternal.Name = _userBACObjects[i].Name;
                    objInternal.RelinquishDefault = _userBACObjects[i].RelinquishDefault;
                    objInternal.Cov = _userBACObjects[i].Cov;
                    objInternal.NcConfig = _userBACObjects[i].NcConfig;
                    mInternal.BacObjects[idx] = objInternal;
                }
            }
        }
        /// <summary>
        /// Inits conversions table. 
        /// </summary>
        private void InitializeConversions()
        {
            // Creates three LUT_REMAP operations with IDs 0, 1 and 2, each passing 0, 1 or 2 as
            // its third argument, equal to the remapping IDs below. Each remapping's count
            // argument equals its array lengths: 5, 4 and 2. Filters stay empty.
            mOperations.Clear();
            mFilters.Clear();
            mOperations.Add(JalvirixConversion.CreateConversion(0, Enums.ConversionType.LUT_REMAP, 0, 0, 0, 0));
            mOperations.Add(JalvirixConversion.CreateConversion(1, Enums.ConversionType.LUT_REMAP, 1, 0, 0, 0));
            mOperations.Add(JalvirixConversion.CreateConversion(2, Enums.ConversionType.LUT_REMAP, 2, 0, 0, 0));
            mRemappings.Clear();
            mRemappings.Add(JalvirixConversion.CreateRemapping(0, 5, 0, 0, new[] { 0f, 1f, 2f, 3f, 4f }, new float[] { 1, 4, 3, 2, 0 }));
            mRemappings.Add(JalvirixConversion.CreateRemapping(1, 4, 0, 0, new[] { 0f, 1f, 2, 3 }, new float[] { 0f, 3, 4, 5 }));
            mRemappings.Add(JalvirixConversion.CreateRemapping(2, 2, 0, 0, new[] { 0f, 1 }, new float[] { 0f, 10 }));

        }
        /// <summary> 
        /// Init State Texts in the internal Protocol
        /// </summary>
        private void InitializeStateTexts()
        {
            // MultiState Values 
            mInternal.MultiStateValues.Clear();
            // Both state tables are cleared, then two multistate and five binary texts are added.
            // The stateIndex arguments in the signal creation methods use 0 and 1 for multistate
            // objects and 0 to 4 for binary ones, all within these IDs.
            mInternal.BinaryStateValues.Clear();

            //ID: 0    Name: Mode    States: 5   States Text: Auto, Heat, Dry, Fan, Cool
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(0, 5, new[] { "Auto", "Heat", "Dry", "Fan", "Cool" }, ""));
            //ID: 1    Name: Fan Speed    States: 4   States Text: Auto, Low, Med, High
            mInternal.MultiStateValues.Add(JalvirixBACnet.CreateMxStateText(1, 4, new[] { "Auto", "Low", "Med", "High" }, ""));

            //ID: 0    Name: On/Off    State 0: Off     State 1: On
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(0, "Off", "On", ""));
            // ID: 1    Name: Vane Pos    State 0: Swing Off     State 1: Swing On
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(1, "Swing Off", "Swing On", ""));
            //ID: 2    Name: Comm Error    State 0: No Error     State 1: Error
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(2, "No Error", "Error", ""));
            //ID: 3    Name: RC Lock    State 0: Unlock     State 1: Lock    
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(3, "Unlock", "Lock", ""));
            //ID: 4    Name: Operating Mode Force    State 0: No force     State 1: Force            
            mInternal.BinaryStateValues.Add(JalvirixBACnet.CreateBxStateText(4, "No force", "Force", ""));


        }
        /// <summary>
        /// Check object is the last of a unit to include a spacer
        /// </summary>
        /// <param name="cfgID">Objects* to compare</param>
        /// <param name="lastIndex">Objects* to compare</param>
        /// <returns></returns>
        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            try
            {
                // A cfgID equal to the object count lies past the last object and gives false.
                // Otherwise a border is drawn when the two objects' unit indices differ; cfgID 17
                // on unit 1 after lastIndex 16 on unit 0 gives true. Only UnitIndex is compared,
                // not the line, and any exception is logged and gives false.
                if (cfgID == this.mExternal._mdObjects.Count)
                    return false;
                if (this.mExternal._mdObjects[cfgID].UnitIndex != this.mExternal._mdObjects[lastIndex].UnitIndex)
                    return true;
                else
                    return false;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Check that the specific protocol values are correct. Additional check for thisRows
        /// </summary>
        /// <param name="dataGridViewRow">DataGridViewRow with the object config</param>
        /// <returns></returns>
        public override DataGridViewRow CheckInternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            // Row checks are delegated per side, with each side receiving only its own row and
            // reporting through isCorrect.
            return this.mInternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        public override DataGridViewRow CheckExternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return this.mExternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        /// <summary>
        /// Validation for cell modification in protocol
        /// </summary>
        /// <param name="colIndex">Column index for modification</param>
        /// <param name="formattedValue">Value to check</param>
        /// <param name="errorMessage">Error message from check</param>
        /// <returns></returns>
        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            RowValidation error;
            // Internal columns are checked with their own index. External columns have the
            // internal count subtracted, so with 20 internal columns, column 22 becomes MD column
            // 2. Columns beyond both ranges pass, and the validation code is discarded.
            if (colIndex < mInternal.columnsCount)
            {
                return this.mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out error);
            }
            else if ((colIndex >= mInternal.columnsCount) && (colIndex < mInternal.columnsCount + mExternal.columnsCount))
            {
                return this.mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out error);
            }
            return true;
        }

        internal override bool CheckLowLimitations(DiscoveredDevice connectedDevice, ref string message)
        {
            // Applies only when a device is connected and the license allows two lines. If the
            // BACnet Media flag is false, it returns true with a message; otherwise it returns
            // false and leaves message unchanged.
            if (connectedDevice != null && mExternal.maxLines == 2)
            {
                if (!mInternal.Media)
                {
                    message = Properties.Resources.message_low_bacip_media;
                    return true;
                }
            }
            return false;
        }

        internal override void AddSpecificExcelWorksheets(ClosedXML.Excel.XLWorkbook _workBookClosed)
        {
            // Only the BACnet side contributes a worksheet to the Excel export.
            mInternal.GetExcelSheet(_workBookClosed);
        }
    }
}
