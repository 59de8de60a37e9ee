/*
 * Holds the DALI side of an external-protocol configuration: a list of ports, each with ECGs,
 * groups, binary inputs and input devices with instances, plus a flat list of signals (DaliObject)
 * that point into them by port, ECG, group, binary input, device and instance indexes.
 * Configuration is loaded from and saved to XML, edited through form event handlers that store
 * copies of the sent objects into _portsList, and shown as grid rows. To build the binary XBL
 * tree, MountEnabledECGArray must first compact the enabled ECGs and instances per port and
 * rewrite the indexes held by _enabledDlbjects, because the XBL builders index _enabledDLECG and
 * _enabledInstances by those compacted positions. Binary input settings can also be read back from
 * an XBL tree, and value lines prefixed "1DL:" are built and parsed for signal viewing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using JalvirixComm;
using QuameTix.Properties;

namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Extends ExternalProtocol, overriding its form, column, row and XBL hooks; the port and
    /// signal lists are public fields, so any holder of the instance can read and change them
    /// directly.
    /// </summary>
    internal class ExternalDali : ExternalProtocol
    {
        public const int MAX_STRING_LENGTH = 128;

        // GUI

        public int COL_INDEX = 0;

        /// <summary>
        /// Positions of the four grid columns, matching both the order GetExternalCols returns and
        /// the order PopulateRow adds cells; CheckThisRow and SaveThisRow read cells by these
        /// numbers, so they must change together with those two methods.
        /// </summary>
        public int COL_PORT = 1;
        public int COL_ECG = 2;
        public int COL_TRIGPOLL = 3;

        /// <summary>
        /// Bounds the changed-column check in CheckThisRow, where only column indexes 1 to 3 pass.
        /// </summary>
        public int columnsCount = 4;

        /// <summary>
        /// Returned unchanged by GetTabName and GetPrefix.
        /// </summary>
        private readonly string _myTabName = "DALI";
        private readonly string _myPrefix = "DL";

        public int maxObjects = -1;
        /// <summary>
        /// maxECG, maxPorts and maxInputDevices reach the form only through InitializeLicense in
        /// LoadFormOptions.
        /// </summary>
        public int maxECG = 2;
        public int maxPorts = 2;
        public int maxInputDevices = -1;

        /// <summary>
        /// Replaced by a new form on every GetMyForm call, so the instance made in the constructor
        /// does not outlive the first call.
        /// </summary>
        private frmExternalDali _myForm;

        /// <summary>
        /// Indexed by a signal's PortIndex throughout, which treats a port's position in this list
        /// as its Index.
        /// </summary>
        public List<DaliPort> _portsList;
        /// <summary>
        /// Every configured signal; GetSortedObject and SaveThisRow index this list by ConfigID or
        /// grid row, treating position as the signal's number.
        /// </summary>
        public List<DaliObject> _dlObjects;

        /// <summary>
        /// Port count read from the "Ports" XML element; CheckDaliParams and IsValidDevice bound
        /// their loops and checks by it rather than by _portsList.Count, so the two have to agree.
        /// </summary>
        public int _portsCount;
        /// <summary>
        /// Incremented once per signal parsed from XML; CreateDaliObject does not change it.
        /// </summary>
        public int objectsCount;

        /// <summary>
        /// Parsed from "DefaultECGParams"; it serves as the fallback when each ECG is parsed and as
        /// the reference when CreateECGNode decides which config blocks to write.
        /// </summary>
        private DaliEcg defaultECG;

        /// <summary>
        /// Signals used for the XBL build. MountEnabledECGArray rewrites EcgIndex and InstanceIndex
        /// on these objects in place, so any object also held in _dlObjects has those indexes
        /// changed there too.
        /// </summary>
        public List<DaliObject> _enabledDlbjects;
        /// <summary>
        /// One list per port in _portsList order, holding only enabled ECGs with a short address,
        /// so position k in a port's list is the compacted ECG index.
        /// </summary>
        public List<List<DaliEcg>> _enabledDLECG;
        /// <summary>
        /// Same per-port layout for enabled instances, sorted by short address and then instance
        /// number, with each instance's Index equal to its position.
        /// </summary>
        public List<List<DALI.Inputs.DaliInstance>> _enabledInstances;

        /// <summary>
        /// Created once in InitializeDataColumns; GetExternalCols hands out these same column
        /// objects on every call.
        /// </summary>
        private DataGridViewColumn ch_index,
            ch_port,
            ch_ecg,
            ch_triggerPoll;

        /// <summary>
        /// Handed to the form in LoadFormOptions.
        /// </summary>
        private Internal_Protocol _internalProtocol;
        
        /// <summary>
        /// Both events are raised with Invoke and no null check, so a handler has to be attached
        /// before any form event method below runs.
        /// </summary>
        public event EventHandler UpdateNeedSave;
        public event EventHandler UpdateSignalsGridView;

        /// <summary>
        /// With initializeForm false no form is built, but the lists and grid columns are always
        /// created; ParseProtocolXML later replaces _portsList and appends to _dlObjects.
        /// </summary>
        public ExternalDali(Internal_Protocol internalProtocol, bool initializeForm = true)
        {
            if (initializeForm) _myForm = new frmExternalDali(_portsCount);

            _portsList = new List<DaliPort>();
            _dlObjects = new List<DaliObject>();
            _internalProtocol = internalProtocol;

            InitializeDataColumns();
        }

        /// <summary>
        /// Builds a fresh form with the current _portsCount on each call; LoadFormOptions then
        /// fills it.
        /// </summary>
        public override Form GetMyForm()
        {
            _myForm = new frmExternalDali(_portsCount);
            return _myForm;
        }

        /// <summary>
        /// The order here fixes the column numbers COL_INDEX to COL_TRIGPOLL.
        /// </summary>
        public override List<DataGridViewColumn> GetExternalCols()
        {
            return new List<DataGridViewColumn>
            {
                ch_index,
                ch_port,
                ch_ecg,
                ch_triggerPoll
            };
        }

        public void InitializeDataColumns()
        {
            // One text-box cell serves as the template for all four columns; DataGridView clones
            // the template for each new row, so rows do not share cell values.
            DataGridViewCell tmpCell = new DataGridViewTextBoxCell();

            // The index column is hidden, read-only and typed uint, but it stays in the grid so
            // CheckThisRow and SaveThisRow can read the signal number from it.
            ch_index = new DataGridViewColumn();
            ch_index.Name = Properties.Resources.dl_index;
            ch_index.ReadOnly = true;
            ch_index.Width = 55;
            ch_index.ValueType = typeof(uint);
            ch_index.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_index.Visible = false;
            ch_index.CellTemplate = tmpCell;
            ch_index.ToolTipText = Properties.Resources.dl_indexTooltip;

            ch_port = new DataGridViewColumn();
            ch_port.Name = Properties.Resources.dl_port;
            ch_port.Width = 95;
            ch_port.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_port.Visible = true;
            ch_port.CellTemplate = tmpCell;
            ch_port.ToolTipText = Properties.Resources.dl_portTooltip;

            ch_ecg = new DataGridViewColumn();
            ch_ecg.Name = Properties.Resources.dl_unit;
            ch_ecg.Width = 95;
            ch_ecg.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_ecg.Visible = true;
            ch_ecg.CellTemplate = tmpCell;
            ch_ecg.ToolTipText = Properties.Resources.dl_unitTooltip;

            ch_triggerPoll = new DataGridViewColumn();
            ch_triggerPoll.Name = Properties.Resources.dl_trigger;
            ch_triggerPoll.Width = 95;
            ch_triggerPoll.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_triggerPoll.Visible = true;
            ch_triggerPoll.CellTemplate = tmpCell;
            ch_triggerPoll.ToolTipText = Properties.Resources.dl_triggerTooltip;
        }

        /// <summary>
        /// Accepts every row: the message is empty and the result is always OK.
        /// </summary>
        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage)
        {
            errorMessage = "";
            return RowValidation.OK;
        }

        /// <summary>
        /// Returns the DALI XBL
        /// </summary>
        /// <returns></returns>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            // Builds a DALI container with one PORT child, which is left out only when there are
            // no ports. Any exception is logged and turned into a false return with a null node
            // and a resource message. CreateECGsNode indexes _enabledDLECG, which is null until
            // MountEnabledECGArray runs, so with any port present that call has to come first.
            messageError = "";
            try
            {
                // Create DALI XBlEND
                externalNode = new XblNode((uint)Tag.DALI, 0, null, true);

                XblNode portsNode = CreatePortsNode();
                if (portsNode != null)
                {
                    externalNode.Items.Add(portsNode);
                }

                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(e);
                externalNode = null;
                messageError = Properties.Resources.error_createExternalXBLNode;
                return false;
            }
        }

        /// <summary>
        /// Each port becomes one entry of a PORT array whose children follow a fixed order: type,
        /// update-on-init, ECGs, binary inputs, power bus, then the optional fail level, fail mode,
        /// frame time, instances and the two instance flags. Optional children are left out instead
        /// of being written with a default value.
        /// </summary>
        private XblNode CreatePortsNode()
        {
            XblNode portsNode = new XblNode((uint)Tag.PORT, 0, null, true);
            XblArray portsArray = new XblArray((uint)Tag.PORT, 0, null, true, _portsList.Count);

            for (int portIndex = 0; portIndex < _portsList.Count; portIndex++)
            { // Por cada PORT
                portsArray.items[portIndex] = new List<XblElement>();
                // PortType
                byte[] content = new byte[1] { BitConverter.GetBytes((int)_portsList[portIndex].ChannelID)[0] };
                // Single-byte fields take byte 0 of BitConverter.GetBytes(int), the low byte on
                // little-endian hosts, so ChannelID 1 gives 0x01 and 300 would give 44.
                XblNode xblPortType = new XblNode((uint)Tag.PORT_TYPE, 1, content);
                portsArray.items[portIndex].Add(xblPortType);

                // UpdateOnInit
                content = new byte[1] { BitConverter.GetBytes(_portsList[portIndex].UpdateOnInit)[0] };
                // BitConverter.GetBytes(bool) yields one byte, 1 for true and 0 for false.
                XblNode xblUpdateOnInit = new XblNode((uint)Tag.UPDATE_INIT, 1, content);
                portsArray.items[portIndex].Add(xblUpdateOnInit);

                // ECGS
                XblNode ecgsNode = CreateECGsNode(portIndex);
                // The ECG child is absent when the builder returns null, which happens when the
                // port has no enabled ECG.
                if (ecgsNode != null)
                {
                    portsArray.items[portIndex].Add(ecgsNode);
                }

                // BINARY INPUTS
                XblNode binaryInputsNode = CreateBinaryInputsXBLNode(portIndex);
                if (binaryInputsNode != null)
                {
                    portsArray.items[portIndex].Add(binaryInputsNode);
                }

                // PowerBus
                content = new byte[1] { BitConverter.GetBytes(_portsList[portIndex].PowerBus)[0] };
                XblNode xblPowerBus = new XblNode((uint)Tag.PORT_POWER_BUS, 1, content);
                portsArray.items[portIndex].Add(xblPowerBus);

                // FailLevel
                XblNode xblFailLevel;
                // Written only when failsafe is enabled; the stated length is whatever size
                // BitConverter gives for the level's type.
                if (_portsList[portIndex].EnabledFailsafe)
                {
                    xblFailLevel = new XblNode(
                        (uint)Tag.FAIL_LEVEL,
                        (uint)BitConverter.GetBytes(_portsList[portIndex].FailSafeLevel).Length,
                        BitConverter.GetBytes(_portsList[portIndex].FailSafeLevel));
                    portsArray.items[portIndex].Add(xblFailLevel);
                }

                // FailMode
                if (_portsList[portIndex].FailSignalMode != DALIFailSignalMode.DISABLED)
                {
                    content = new byte[1] { BitConverter.GetBytes((int)_portsList[portIndex].FailSignalMode)[0] };
                    XblNode xblFailMode = new XblNode((uint)Tag.FAIL_MODE, 1, content);
                    portsArray.items[portIndex].Add(xblFailMode);
                }

                // TimeInterFrame
                if (_portsList[portIndex].TimeInterFrame != 0)
                {
                    // Skipped when TimeInterFrame is 0. The ushort cast keeps only the low 16
                    // bits, so 70000 would be written as 4464; the value goes through
                    // XBLParser.ReverseBytes before being split into 2 bytes.
                    XblNode xblTimeInterFrame = new XblNode(
                        (uint)Tag.FRAME_TIME,
                        2,
                        BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)_portsList[portIndex].TimeInterFrame)));
                    portsArray.items[portIndex].Add(xblTimeInterFrame);
                }

                // INSTANCES
                XblNode instancesNode = CreateInstancesNode(
                    portIndex,
                    _portsList[portIndex].EnableInstEvents,
                    _portsList[portIndex].EnableInstPoll);
                // The port's event and poll flags are passed into each instance's ToXBLItemList;
                // the flag nodes themselves follow the instances and are added only when true.
                if (instancesNode != null)
                {
                    portsArray.items[portIndex].Add(instancesNode);
                }

                // Instance events
                if (_portsList[portIndex].EnableInstEvents)
                {
                    // GetBytes(true)[0] is 1, so this node carries 1 whenever it is present.
                    content = new byte[1] { BitConverter.GetBytes(_portsList[portIndex].EnableInstEvents)[0] };
                    XblNode xblEnableInstEvents = new XblNode((uint)Tag.ENABLE_INSTANCE_EVENTS, 1, content);
                    portsArray.items[portIndex].Add(xblEnableInstEvents);
                }

                // Instance poll
                if (_portsList[portIndex].EnableInstPoll)
                {
                    content = new byte[1] { BitConverter.GetBytes(_portsList[portIndex].EnableInstPoll)[0] };
                    XblNode xblEnableInstPoll = new XblNode((uint)Tag.ENABLE_INSTANCE_POLL, 1, content);
                    portsArray.items[portIndex].Add(xblEnableInstPoll);
                }

                // Runs once per port entry, after all of that entry's children have been added.
                XBLParser.UpdateArrayLenghtAndData(ref portsArray, portIndex);
            }

            // If none ports were added, return empty node
            if (portsArray.items.Length == 0) return null;

            // Add Array
            portsNode.Items.Add(portsArray);

            // Reached only when the array has entries; with no ports the caller gets null and adds
            // no PORT child.
            return portsNode;
        }

        /// <summary>
        /// Returns null, so the port gets no BINARY_INPUTS child, when the OEM setting disables
        /// binary inputs; otherwise a node is returned even when the port has no binary inputs,
        /// holding an empty array.
        /// </summary>
        private XblNode CreateBinaryInputsXBLNode(int portIndex)
        {
            // Check if feature is enabled on the OEM
            if (!JalvirixOem.DALIBinaryInputsEnabled) return null;

            // Create BINARY_INPUTS Node
            XblNode xblBinInputsNode = new XblNode((uint)Tag.BINARY_INPUTS, 0, null, true);

            // Create BINARY_INPUT Arrays
            XblArray xblBinaryInput = new XblArray(
                (uint)Tag.BINARY_INPUT,
                0, null, true,
                _portsList[portIndex].BinaryInputs.Count);

            // binaryinputIndex always equals i, so each entry and its update call use the same
            // position.
            int binaryinputIndex = 0;
            for (int i = 0; i < _portsList[portIndex].BinaryInputs.Count; i++)
            {
                xblBinaryInput.items[binaryinputIndex] = new List<XblElement>();
                // Each entry holds the input's config bytes first, then its tag table and
                // conversion node when the builders return them.
                byte[] biConfigContent = _portsList[portIndex].BinaryInputs[i].GetBinaryConfigXBLArray();
                XblNode xblBinaryConfig = new XblNode(
                    (uint)Tag.BINARY_INPUT_CONFIG,
                    (uint)biConfigContent.Length,
                    biConfigContent);

                xblBinaryInput.items[binaryinputIndex].Add(xblBinaryConfig);

                // Add External IDs
                XblNode xblExternalIDs = CreateBinInputsExternalIDsNode(portIndex, i);
                if (xblExternalIDs != null)
                {
                    xblBinaryInput.items[binaryinputIndex].Add(xblExternalIDs);
                }

                // Add BinInput Conversions
                XblNode xblConversions = CreateBinInputsConversionsXBLNode(portIndex, i);
                if (xblConversions != null)
                {
                    xblBinaryInput.items[binaryinputIndex].Add(xblConversions);
                }
                binaryinputIndex++;

                XBLParser.UpdateArrayLenghtAndData(ref xblBinaryInput, i);
            }

            // Add Binary Inputs
            xblBinInputsNode.Items.Add(xblBinaryInput);

            return xblBinInputsNode;
        }

        /// <summary>
        /// Generates the XblNode using the ECG grouped by 
        /// type, grouping signals by them, iterating by types.
        /// </summary>
        /// <param name="portID"></param>
        /// <returns></returns>
        private XblNode CreateECGsNode(int portID)
        {
            // Ignore if no signals are visible
            if (_enabledDLECG[portID].Count == 0) return null;

            // Each entry carries the ECG type byte, the short address byte, the tag table and the
            // conversion node. k is the compacted position built by MountEnabledECGArray, and it
            // is passed on as the ECG index that signals' EcgIndex now hold.
            XblNode ecgsNode = new XblNode((uint)Tag.ECG, 0, null, true);
            XblArray ecgs = new XblArray((uint)Tag.ECG_ITEM, 0, null, true, _enabledDLECG[portID].Count);

            // Create ECGs Arrays
            for (int k = 0; k < _enabledDLECG[portID].Count; k++)
            {
                ecgs.items[k] = new List<XblElement>();
                // ECG Type
                byte[] content = new byte[1] { BitConverter.GetBytes((int)_enabledDLECG[portID][k].Type)[0] };
                XblNode xblECGType = new XblNode((uint)Tag.OBJECT_TYPE, 1, content);
                ecgs.items[k].Add(xblECGType);

                // Short address
                content = new byte[1] { BitConverter.GetBytes((int)_enabledDLECG[portID][k].ShortAddress)[0] };
                // The short address is truncated to its low byte; -1 cannot appear because
                // MountEnabledECGArray drops ECGs whose short address is -1.
                XblNode xblECGchannel = new XblNode((uint)Tag.ECG_SHORT_ADRESS, 1, content);
                ecgs.items[k].Add(xblECGchannel);


                // Add External IDs
                XblNode xblExternalIDs = CreateExternalIDsXBLNode(portID, k);
                if (xblExternalIDs != null)
                {
                    ecgs.items[k].Add(xblExternalIDs);
                }

                // Add Conversions
                XblNode xblConversions = CreateConversionsXBLNode(portID, k);
                if (xblConversions != null)
                {
                    ecgs.items[k].Add(xblConversions);
                }
                XBLParser.UpdateArrayLenghtAndData(ref ecgs, k);
            }

            // Add ECG
            ecgsNode.Items.Add(ecgs);

            return ecgsNode;
        }

        private XblNode CreateInstancesNode(int portID, bool insEvents, bool instPoll)
        {
            // Returns null when _enabledInstances has not been built, is empty, or holds no
            // instance for this port; each entry's items come entirely from the instance's
            // ToXBLItemList.
            if (_enabledInstances == null ||
                _enabledInstances.Count == 0 ||
                _enabledInstances[portID].Count == 0) return null;

            XblNode instancesNode = new XblNode((uint)Tag.INPUT_DEVICE_INSTANCES, 0, null, true);
            XblArray instancesArray = new XblArray((uint)Tag.INSTANCE, 0, null, true, _enabledInstances[portID].Count);

            for (int i = 0; i < _enabledInstances[portID].Count; i++)
            {
                // i equals the instance's Index after sorting, the same value its signals'
                // InstanceIndex now hold.
                instancesArray.items[i] = _enabledInstances[portID][i].ToXBLItemList(
                    portID, 
                    i, 
                    _enabledDlbjects,
                    insEvents,
                    instPoll);
                XBLParser.UpdateArrayLenghtAndData(ref instancesArray, i);
            }

            instancesNode.Items.Add(instancesArray);

            return instancesNode;
        }

        /// <summary>
        /// Generates the link node for all signals of an ECG.
        /// </summary>
        /// <param name="portIndex"></param>
        /// <param name="ecgIndex"></param>
        /// <returns>The XblNode with the info.</returns>
        private XblNode CreateExternalIDsXBLNode(int portIndex, int ecgIndex)
        {
            // Builds a tag table with one child per node number: tag id from GetSignalNodeNumber,
            // content from the external-id bytes. Because signals are sorted by SignalIndex first,
            // the lowest SignalIndex wins when several map to one node number; for example,
            // signals 7 and 3 sharing a number keep 3's external id. Returns null when no child
            // was added.
            List<DaliObject> signalsPort = JalvirixDali.GetSignalsInUnit(portIndex, _enabledDlbjects, ecgIndex);
            // Ordenar para evitar conflictos cuando hay DVs y DGVs
            signalsPort = signalsPort.OrderBy(x => x.SignalIndex).ToList();

            XblNode xblTagsTable = new XblNode((uint)Tag.TAGS_TABLE_HEADER, 0, null, true);
            
            for (int i = 0; i < signalsPort.Count; i++)
            {
                byte[] ext = JalvirixBinaryOps.GetExternalIdBytes(
                    signalsPort[i].ExternalID,
                    signalsPort[i].UseLinkTable);

                int id = JalvirixDali.GetSignalNodeNumber(signalsPort[i].SignalIndex);
                
                //Si ya existia un nodo con el mismo ID (especificamente los DVs y los DGVs)
                bool nodeAlreadyExists = false;
                foreach (XblElement node in xblTagsTable.Items)
                {
                    if (node.tagId == (uint)id)
                    {
                        nodeAlreadyExists = true;//Ya existe un nodo, no creamos otro
                        break;
                    }
                }
                if (!nodeAlreadyExists)
                {
                    XblNode xblId = new XblNode((uint)id, (uint)ext.Length, ext);
                    xblTagsTable.Items.Add(xblId);//Añadimos el nodo correspondiente al nodo tags table.
                }

                // Called after every signal, including duplicates that added nothing.
                XBLParser.UpdateNodeLenghtAndData(ref xblTagsTable);
            }

            if (xblTagsTable.Items.Count == 0) return null;

            return xblTagsTable;
        }

        /// <summary>
        /// Generates the link node for all binary inputs signals of a Port
        /// </summary>
        /// <param name="portIndex"></param>
        /// <param name="biIndex"></param>
        /// <returns>The XblNode with the info.</returns>
        private XblNode CreateBinInputsExternalIDsNode(int portIndex, int biIndex)
        {
            // Same build as CreateExternalIDsXBLNode, but over the signals linked to binary input
            // biIndex on this port and under the BI_TAGS_TABLE_HEADER tag.
            List<DaliObject> signalsPort = JalvirixDali.GetSignalsBinInput(portIndex, _enabledDlbjects, biIndex);
            // Order to avoid conflicts when there are DVs and DGVs

            signalsPort = signalsPort.OrderBy(x => x.SignalIndex).ToList();

            XblNode xblTagsTable = new XblNode((uint)Tag.BI_TAGS_TABLE_HEADER, 0, null, true);

            for (int i = 0; i < signalsPort.Count; i++)
            {
                byte[] ext = JalvirixBinaryOps.GetExternalIdBytes(
                    signalsPort[i].ExternalID,
                    signalsPort[i].UseLinkTable);

                int id = JalvirixDali.GetSignalNodeNumber(signalsPort[i].SignalIndex);

                //If a node with the same ID (especially DVs and DGVs) already exists
                bool nodeAlreadyExists = false;
                foreach (XblElement node in xblTagsTable.Items)
                {
                    if (node.tagId == (uint)id)
                    {
                        nodeAlreadyExists = true;// There is a node, we do not create another one
                        break;
                    }
                }
                if (!nodeAlreadyExists)
                {
                    XblNode xblId = new XblNode((uint)id, (uint)ext.Length, ext);
                    xblTagsTable.Items.Add(xblId);// Add the corresponding node to the node tags table.
                }

                XBLParser.UpdateNodeLenghtAndData(ref xblTagsTable);
            }

            if (xblTagsTable.Items.Count == 0) return null;

            return xblTagsTable;
        }

        /// <summary>
        /// Goes through each signal linked to an ECG, filtering the ones that have a conversion linked
        /// to it and adds a node with the conversion index.
        /// </summary>
        /// <param name="portIndex">Index of the port of the ECG.</param>
        /// <param name="ecgIndex">Index of this ECG.</param>
        /// <returns></returns>
        private XblNode CreateConversionsXBLNode(int portIndex, int ecgIndex)
        {
            // Like the tag table, but only signals whose ConversionID is not 0xFF contribute, each
            // giving a one-byte child holding the low byte of ConversionID, tagged with the
            // signal's node number. CreateDaliObject sets ConversionID to 0xFF, so signals made
            // there add nothing. Returns null when no child was added.
            List<DaliObject> signalsPort = JalvirixDali.GetSignalsInUnit(portIndex, _enabledDlbjects, ecgIndex);
            // Order to avoid conflicts when there are DVs and DGVs
            signalsPort = signalsPort.OrderBy(x => x.SignalIndex).ToList();
            XblNode xblConversionID = new XblNode((uint)Tag.CONVERSION_ID, 0, null, true);

            for (int i = 0; i < signalsPort.Count; i++)
            {
                if (signalsPort[i].ConversionID != 0xFF)
                {
                    byte[] content = new byte[1] { BitConverter.GetBytes(signalsPort[i].ConversionID)[0] };
                    int id = JalvirixDali.GetSignalNodeNumber(signalsPort[i].SignalIndex);
                    //If a node with the same ID (especially DVs and DGVs) already exists
                    bool nodeAlreadyExists = false;
                    foreach (XblElement node in xblConversionID.Items)
                    {
                        if (node.tagId == (uint)id)
                        {
                            nodeAlreadyExists = true;// There is a node, we do not create another one
                            break;
                        }
                    }
                    if (!nodeAlreadyExists)
                    {
                        XblNode xblId = new XblNode((uint)id, (uint)content.Length, content);
                        xblConversionID.Items.Add(xblId);// Add the corresponding node to the node tags table.
                    }
                    XBLParser.UpdateNodeLenghtAndData(ref xblConversionID);
                }
            }
            if (xblConversionID.Items.Count != 0)
                return xblConversionID;
            return null;
        }

        /// <summary>
        /// Goes through each signal linked to a Binary Input, filtering the ones that have a conversion linked
        /// to it and adds a node with the conversion index.
        /// </summary>
        /// <param name="portIndex">Index of the port of the Binary Input.</param>
        /// <param name="biIndex">Index of this BinanryInput.</param>
        /// <returns></returns>
        private XblNode CreateBinInputsConversionsXBLNode(int portIndex, int biIndex)
        {
            // Same as CreateConversionsXBLNode, applied to binary input signals under the
            // BI_CONVERSION_ID tag.
            List<DaliObject> signalsPort = JalvirixDali.GetSignalsBinInput(portIndex, _enabledDlbjects, biIndex);
            // Order to avoid conflicts when there are DVs and DGVs
            signalsPort = signalsPort.OrderBy(x => x.SignalIndex).ToList();
            XblNode xblConversionID = new XblNode((uint)Tag.BI_CONVERSION_ID, 0, null, true);

            for (int i = 0; i < signalsPort.Count; i++)
            {
                if (signalsPort[i].ConversionID != 0xFF)
                {
                    byte[] content = new byte[1] { BitConverter.GetBytes(signalsPort[i].ConversionID)[0] };
                    int id = JalvirixDali.GetSignalNodeNumber(signalsPort[i].SignalIndex);
                    //If a node with the same ID (especially DVs and DGVs) already exists
                    bool nodeAlreadyExists = false;
                    foreach (XblElement node in xblConversionID.Items)
                    {
                        if (node.tagId == (uint)id)
                        {
                            nodeAlreadyExists = true;// There is a node, we do not create another one
                            break;
                        }
                    }
                    if (!nodeAlreadyExists)
                    {
                        XblNode xblId = new XblNode((uint)id, (uint)content.Length, content);
                        xblConversionID.Items.Add(xblId);// Add the corresponding node to the node tags table.
                    }
                    XBLParser.UpdateNodeLenghtAndData(ref xblConversionID);
                }
            }

            if (xblConversionID.Items.Count == 0) return null;

            return xblConversionID;
        }

        /// <summary>
        /// Replicates the enabled ECG list to 2D array structure
        /// using a list to generates indexes. The ECG index will be changed.
        /// </summary>
        internal void MountEnabledECGArray()
        {
            // Rebuilds both per-port lists from scratch on each call, but the index rewrite on
            // _enabledDlbjects is cumulative, so it has to start from signals still holding
            // configuration indexes, and _enabledDlbjects must already be filled. Example: ECGs
            // with Index 0, 1 and 2, where 1 is disabled; signals on ECG 0 stay 0 and signals on
            // ECG 2 get EcgIndex 1, its position in enabledEcgOnPort.
            _enabledDLECG = new List<List<DaliEcg>>();
            _enabledInstances = new List<List<DALI.Inputs.DaliInstance>>();
            
            for (int ind = 0; ind < _portsList.Count; ind++)
            {
                List<DaliEcg> enabledEcgOnPort = new List<DaliEcg>();
                List<DALI.Inputs.DaliInstance> enabledInstancesOnPort = new List<DALI.Inputs.DaliInstance>();
                // ConfigIDs already compacted on this port, shared across all of its devices and
                // instances.
                List<int> dupConfID = new List<int>();

                for (int i = 0; i < _portsList[ind].EcgList.Count; i++)
                {
                    // If the ECG is not enabled or the short address is -1, it is not visible on the config
                    if (!_portsList[ind].EcgList[i].Enabled ||
                        _portsList[ind].EcgList[i].ShortAddress == -1) continue;

                    // Signals match on ECG Index and port Index; their new EcgIndex is the count
                    // of enabled ECGs that come before this one.
                    for (int j = 0; j < _enabledDlbjects.Count; j++)
                    {
                        if (_enabledDlbjects[j].EcgIndex == _portsList[ind].EcgList[i].Index &&
                            _enabledDlbjects[j].PortIndex == _portsList[ind].Index)
                        {
                            _enabledDlbjects[j].EcgIndex = enabledEcgOnPort.Count;
                        }
                    }

                    enabledEcgOnPort.Add(_portsList[ind].EcgList[i]);
                }

                // Signals keep InputDeviceIndex as the device's position; only InstanceIndex is
                // compacted. All instances of a device whose short address is -1 are left out.
                for (int i = 0; i < _portsList[ind].InputDeviceList.Count; i++) // Iterate input devices
                {
                    // If the short address is -1, it is not visible on the config
                    if (_portsList[ind].InputDeviceList[i].ShortAddress == -1) continue;

                    for (int j = 0; j < _portsList[ind].InputDeviceList[i].Instances.Count; j++) // Iterate instances
                    {
                        // If the instance is not enabled, it is not visible on the config
                        if (!_portsList[ind].InputDeviceList[i].Instances[j].Enabled) continue;

                        // Update instance indexes on enables dali objects
                        foreach (DaliObject dlObject in _enabledDlbjects.Where(
                            x => x.PortIndex == _portsList[ind].Index &&
                            x.InputDeviceIndex == _portsList[ind].InputDeviceList[i].Idx).ToList())
                        {
                            if (dlObject.InstanceIndex == _portsList[ind].InputDeviceList[i].Instances[j].Index &&
                                !dupConfID.Contains(dlObject.ConfigID))
                            {
                                // Instance indexes on enabled signals are compacted the same way,
                                // to the instance's position in the enabled list before sorting;
                                // SortEnabledInstancesArray then maps them again to the sorted
                                // position. Each signal is compacted once, keyed by ConfigID, so a
                                // later instance of the device whose Index equals the new value
                                // does not catch it again.
                                dlObject.InstanceIndex = enabledInstancesOnPort.Count;
                                dupConfID.Add(dlObject.ConfigID);
                            }
                        }

                        // Add instance to enabled instances list
                        enabledInstancesOnPort.Add(
                            new DALI.Inputs.DaliInstance(_portsList[ind].InputDeviceList[i].Instances[j])
                            {
                                // Not all the info is copied to the enabledInstancesOnPort list (it needs the ShortAddress from the ID)
                                ShortAddress = _portsList[ind].InputDeviceList[i].ShortAddress,
                                // Update Instance Index
                                Index = enabledInstancesOnPort.Count,
                            });
                    }
                }

                // Sort List
                SortEnabledInstancesArray(ref enabledInstancesOnPort, _portsList[ind].Index);

                // Lists are added in _portsList order, so the outer position matches the port
                // position the XBL builders pass in.
                _enabledDLECG.Add(enabledEcgOnPort);
                _enabledInstances.Add(enabledInstancesOnPort);
            }
        }

        /// <summary>
        /// Example: enabled instances A (short address 5, Index 0) and B (short address 2, Index 1)
        /// sort to B, A. At j = 0, signals with InstanceIndex 1 become 0; at j = 1, signals with
        /// InstanceIndex 0 become 1, while the ones just set to 0 are skipped because their
        /// ConfigID is already in dupConfID. portIndex is compared to the signal's PortIndex, so it
        /// is the port's Index.
        /// </summary>
        private void SortEnabledInstancesArray(ref List<DALI.Inputs.DaliInstance> enabledInstancesOnPort, int portIndex)
        {
            // The sorted list goes back to the caller, so the instances array keeps the same
            // order as the Index fields and the signal InstanceIndex values set below.
            enabledInstancesOnPort = enabledInstancesOnPort.OrderBy(x => x.ShortAddress)
                .ThenBy(x => x.InstanceNumber).ToList();

            List<int> dupConfID = new List<int>();

            for (int j = 0; j < enabledInstancesOnPort.Count; j++)
            {
                foreach (DaliObject daliObject in _enabledDlbjects)
                {
                    if (daliObject.PortIndex == portIndex &&
                        daliObject.InstanceIndex == enabledInstancesOnPort[j].Index &&
                        !dupConfID.Contains(daliObject.ConfigID))
                    {
                        daliObject.InstanceIndex = j;
                        dupConfID.Add(daliObject.ConfigID);
                    }
                }

                // Index is overwritten only after the signals are matched, because matching uses
                // the Index from before sorting.
                enabledInstancesOnPort[j].Index = j;
            }
        }

        /// <summary>
        /// Only PORT children of the DALI node are handled, and within them only binary input
        /// configuration is read back; every other setting in _portsList is kept.
        /// </summary>
        internal void UpdateParametersFromXBL(XblNode daliXBL)
        {
            foreach (XblElement element in daliXBL.Items)
            {
                if (element.tagId == (uint)Tag.PORT)
                {
                    XblNode portsNode = (XblNode)element;
                    ExtractPortsInfoFromXBL(portsNode);
                }
            }
        }

        private void ExtractPortsInfoFromXBL(XblNode portsNode)
        {
            // The PORT node's first child is taken as the port array, and each entry's position is
            // used as the _portsList index.
            XblArray portsArray = (XblArray)portsNode.Items[0];

            // Iterate the ports
            for (int port = 0; port < portsArray.items.Count(); port++)
            {
                foreach (XblElement portElement in portsArray.items[port])
                {
                    // Entries can hold elements that are not XblNode; those are skipped.
                    if (portElement as XblNode == null) continue;

                    // Look for Binary Inputs
                    if (portElement.tagId == (uint)Tag.BINARY_INPUTS)
                    {
                        XblNode biPortNode = (XblNode)portElement;
                        ExtractBIInfoFromXBL(port, biPortNode);
                    }
                }
            }
        }

        private void ExtractBIInfoFromXBL(int portIndex, XblNode allBiNode)
        {
            // The first child is the binary input array, and each entry's position is the index
            // into the port's BinaryInputs list.
            XblArray biArray = (XblArray)allBiNode.Items[0];

            // Iterate the Binary Inputs
            for (int biIndex = 0; biIndex < biArray.items.Count(); biIndex++)
            {
                foreach (XblElement biElement in biArray.items[biIndex])
                {
                    if (biElement.tagId == (uint)Tag.BINARY_INPUT_CONFIG)
                    {
                        UpdateBIConfigFromXBL(portIndex, biIndex, biElement.rawContent);
                    }
                }
            }
        }

        /// <summary>
        /// Byte offsets: 0 working mode, 1 switch mode, 2-5 level as float, 6 scene, 7 cyclic
        /// sending, 8-9 cyclic time, 10 dimmer mode, 11-12 time, 13 target mode, 14 group index, 15
        /// short address; BitConverter reads multi-byte fields in host byte order. Content shorter
        /// than 16 bytes makes a BlockCopy throw; the error is logged and the stored input is left
        /// unchanged, because the copy is only assigned back at the end.
        /// </summary>
        private void UpdateBIConfigFromXBL(int portIndex, int binInputndex, byte[] rawContent)
        {
            try
            {
                // Works on a copy built from the current input, which replaces the stored one only
                // after every field has been read.
                DaliBinaryInput updatedBI = new DaliBinaryInput(
                    _portsList[portIndex].BinaryInputs[binInputndex]);

                byte[] field = new byte[1];
                // Read BiMode
                Buffer.BlockCopy(rawContent, 0, field, 0, 1);
                updatedBI.WorkingMode = (DaliBiMode)Convert.ToInt32(field[0]);

                // Read BiSwitchMode
                field = new byte[1];
                Buffer.BlockCopy(rawContent, 1, field, 0, 1);
                updatedBI.SwitchMode = (DaliBiSwitchMode)Convert.ToInt32(field[0]);

                // Read BiLevel
                field = new byte[4];
                Buffer.BlockCopy(rawContent, 2, field, 0, 4);
                updatedBI.Level = BitConverter.ToSingle(field, 0);

                // Read BiScene
                field = new byte[1];
                Buffer.BlockCopy(rawContent, 6, field, 0, 1);
                updatedBI.Scene = Convert.ToInt32(field[0]);

                // Read BiCyclicSending
                field = new byte[1];
                Buffer.BlockCopy(rawContent, 7, field, 0, 1);
                // Any non-zero byte reads as true.
                updatedBI.CyclicSending = Convert.ToBoolean(field[0]);

                // Read BiCyclicTime
                field = new byte[2];
                Buffer.BlockCopy(rawContent, 8, field, 0, 2);
                updatedBI.CyclicTime = BitConverter.ToUInt16(field, 0);

                // Read BiDimmerMode
                field = new byte[1];
                Buffer.BlockCopy(rawContent, 10, field, 0, 1);
                updatedBI.DimmerMode = (DaliBiDimmerMode)Convert.ToInt32(field[0]);

                // Read BiTime
                field = new byte[2];
                Buffer.BlockCopy(rawContent, 11, field, 0, 2);
                updatedBI.Time = BitConverter.ToUInt16(field, 0);

                // Read BiTargetMode
                field = new byte[1];
                Buffer.BlockCopy(rawContent, 13, field, 0, 1);
                updatedBI.TargetMode = (DaliBiTarget)Convert.ToInt32(field[0]);

                // Read BiGroupIndex
                field = new byte[1];
                Buffer.BlockCopy(rawContent, 14, field, 0, 1);
                updatedBI.GroupIndex = Convert.ToInt32(field[0]);

                // Read BiShortAddress
                field = new byte[1];
                Buffer.BlockCopy(rawContent, 15, field, 0, 1);
                // A byte is read unsigned, so 0xFF gives 255 here, not -1.
                updatedBI.ShortAddress = Convert.ToInt32(field[0]);

                _portsList[portIndex].BinaryInputs[binInputndex] = updatedBI;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to UpdateBIConfigFromXBL. " + ex.StackTrace);
            }
        }

        /// <summary>
        /// The default ECG is parsed before the ports because each ECG falls back to it, and
        /// signals come last. A missing "Ports" or "PortList" element makes SelectSingleNode return
        /// null, and the next call on it throws.
        /// </summary>
        internal void ParseProtocolXML(XmlNode node)
        {
            _portsCount = Convert.ToInt32(node.SelectSingleNode("Ports").InnerText);

            XmlNode auxNode = node.SelectSingleNode("DefaultECGParams");

            defaultECG = new DaliEcg(auxNode, null);

            auxNode = node.SelectSingleNode("PortList");
            _portsList = ParseDaliPortsFromXML(auxNode, defaultECG);

            auxNode = node.SelectSingleNode("Signals");
            // Signals are appended to whatever _dlObjects already holds; a missing Signals element
            // adds none.
            ParseDaliObjectsFromXML(auxNode);
        }

        private void ParseDaliObjectsFromXML(XmlNode auxNode)
        {
            if (auxNode == null)
            {
                return;
            }

            foreach (XmlNode nodeXML in auxNode.SelectNodes("Signal"))
            {
                _dlObjects.Add(new DaliObject(nodeXML));
                objectsCount++;
            }
        }

        /// <summary>
        /// Checks the DALI parameters validity.
        /// </summary>
        /// <param name="errorMessage">Problem description</param>
        /// <returns>True if everything is correct</returns>
        internal bool CheckDaliParams(out string errorMessage)
        {
            // Loops over _portsCount ports. For each enabled device with a short address, its
            // enabled instances that have an instance number must be at most two, of different
            // Type when there are two, and each Resolution must lie in 1 to 16. The first failure
            // returns false with its resource message; for example, three such instances give the
            // count error, and two of the same Type give the type error.
            errorMessage = "";

            // Check the instances of each input device on every port
            for (int i = 0; i < _portsCount; i++)
            {
                foreach (DALI.Inputs.DaliInputDevice dev in _portsList[i].InputDeviceList.Where(
                    x => x.Enabled && x.ShortAddress != -1))
                {
                    List<DALI.Inputs.DaliInstance> instances = dev.Instances.Where(
                        x => x.Enabled && x.InstanceNumber != -1).ToList();

                    if (instances.Count > 2)
                    {
                        errorMessage = Resources.check_inst_invalidInstCount;
                        return false;
                    }

                    if (instances.Count == 2)
                    {
                        if (instances[0].Type == instances[1].Type)
                        {
                            errorMessage = Resources.check_inst_invalidInstType;
                            return false;
                        }

                    }

                    if (instances.Any(x => x.Resolution < 1 || x.Resolution > 16))
                    {
                        errorMessage = Resources.check_inst_invalidResolution;
                        return false;
                    }
                }
            }

            return true;
        }

        #region XML Protocol Extract methods

        /// <summary>
        /// The Index attribute and UpdateOnInit element are required; ChannelID defaults to the
        /// Index. The other settings fall back to the given texts: PowerBus True, FailSafeLevel 100
        /// (parsed with invariant culture), failsafe False, fail mode 0, instance events True,
        /// instance poll False and frame time 0.
        /// </summary>
        private List<DaliPort> ParseDaliPortsFromXML(XmlNode auxNode, DaliEcg defaultECG)
        {
            var portList = new List<DaliPort>();

            foreach (XmlNode portNode in auxNode.SelectNodes("Port"))
            {
                // Get Port Index
                DaliPort myDaliPort = new DaliPort();
                myDaliPort.Index = Convert.ToInt32(portNode.Attributes["Index"].Value);

                myDaliPort.ChannelID = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(portNode, "ChannelID", myDaliPort.Index.ToString()));
                myDaliPort.UpdateOnInit = Convert.ToBoolean(portNode.SelectSingleNode("UpdateOnInit").InnerText.ToString());
                myDaliPort.PowerBus = Convert.ToBoolean(JalvirixXML.GetInnerTextWithDefault(portNode, "PowerBus", "True"));
                myDaliPort.FailSafeLevel = Convert.ToSingle(JalvirixXML.GetInnerTextWithDefault(portNode, "FailSafeLevel", "100"), CultureInfo.InvariantCulture);
                myDaliPort.EnabledFailsafe = Convert.ToBoolean(JalvirixXML.GetInnerTextWithDefault(portNode, "FailSafeEnabled", "False"));
                myDaliPort.FailSignalMode = (DALIFailSignalMode)Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(portNode, "FailSignalMode", "0"));
                myDaliPort.EnableInstEvents = Convert.ToBoolean(JalvirixXML.GetInnerTextWithDefault(portNode, "EnableInstanceEvent", "True"));
                myDaliPort.EnableInstPoll = Convert.ToBoolean(JalvirixXML.GetInnerTextWithDefault(portNode, "EnableInstancePoll", "False"));
                myDaliPort.TimeInterFrame = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(portNode, "TimeInterFrame", "0"));

                // ECGList and GroupList are read without a null check; BinaryInputList and
                // InputDeviceList may be missing and then give defaults or an empty list.
                XmlNode auxNodePort = portNode.SelectSingleNode("ECGList");
                myDaliPort.EcgList = ParseECGs(auxNodePort, defaultECG);

                auxNodePort = portNode.SelectSingleNode("GroupList");
                myDaliPort.GroupList = ParseDaliGroups(auxNodePort);

                auxNodePort = portNode.SelectSingleNode("BinaryInputList");
                myDaliPort.BinaryInputs = ParseDaliBinaryInputs(auxNodePort);

                // INSTANCES
                auxNodePort = portNode.SelectSingleNode("InputDeviceList");
                myDaliPort.InputDeviceList = ParseDaliInputDevices(auxNodePort);

                portList.Add(myDaliPort);
            }

            return portList;
        }

        /// <summary>
        /// Each ECG is built with the default ECG passed in as its fallback.
        /// </summary>
        private List<DaliEcg> ParseECGs(XmlNode auxNode, DaliEcg defaultECG)
        {
            List<DaliEcg> ecgList = new List<DaliEcg>();

            foreach (XmlNode packetNode in auxNode.SelectNodes("ECG"))
            {
                ecgList.Add(new DaliEcg(packetNode, defaultECG));
            }

            return ecgList;
        }

        private List<DaliGroup> ParseDaliGroups(XmlNode auxNode)
        {
            List<DaliGroup> daliGroups = new List<DaliGroup>();

            foreach (XmlNode htUnitNode in auxNode.SelectNodes("Group"))
            {
                daliGroups.Add(new DaliGroup(htUnitNode));
            }

            return daliGroups;
        }

        /// <summary>
        /// Starts from the default binary inputs and replaces them by position with those from XML,
        /// so positions absent from XML keep their defaults, and the default count bounds how many
        /// XML nodes can be read.
        /// </summary>
        private List<DaliBinaryInput> ParseDaliBinaryInputs(XmlNode node)
        {
            List<DaliBinaryInput> daliBinaryInputs = JalvirixDali.GetDefaultBinaryInputs();

            if (node == null) return daliBinaryInputs;

            XmlNodeList xmlDalibiNodes = node.SelectNodes("BinaryInput");

            for (int i = 0; i < xmlDalibiNodes.Count; i++)
            {
                daliBinaryInputs[i] = new DaliBinaryInput(xmlDalibiNodes[i], i);
            }

            return daliBinaryInputs;
        }

        private List<DALI.Inputs.DaliInputDevice> ParseDaliInputDevices(XmlNode node)
        {
            List<DALI.Inputs.DaliInputDevice> daliInputDevices = new List<DALI.Inputs.DaliInputDevice>();

            if (node == null) return daliInputDevices;

            foreach (XmlNode inputDeviceNode in node.SelectNodes("InputDevice"))
            {
                DALI.Inputs.DaliInputDevice daliInputDev = new DALI.Inputs.DaliInputDevice(inputDeviceNode);
                daliInputDevices.Add(daliInputDev);
            }

            return daliInputDevices;
        }

        #endregion

        #region XML Protocol Save methods

        /// <summary>
        /// Writes in the order ParseProtocolXML reads: port count, default ECG params (fluorescent,
        /// emergency and LED blocks), ports, then every signal in _dlObjects.
        /// </summary>
        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            XmlElement auxNode = xDoc.CreateElement("Ports");
            auxNode.InnerText = _portsCount.ToString();
            node.AppendChild(auxNode);

            auxNode = xDoc.CreateElement("DefaultECGParams");
            auxNode.AppendChild(JalvirixDali.XMLWriteConfigFluorescent(defaultECG, xDoc));
            auxNode.AppendChild(JalvirixDali.XMLWriteConfigEmergency(defaultECG, xDoc));
            auxNode.AppendChild(JalvirixDali.XMLWriteConfigLED(defaultECG, xDoc));

            node.AppendChild(auxNode);
            auxNode = xDoc.CreateElement("PortList");
            for (int i = 0; i < _portsList.Count; i++)
            {
                XmlElement nodePort = CreatePortsListXMLNode(i, xDoc);
                auxNode.AppendChild(nodePort);
            }
            node.AppendChild(auxNode);

            auxNode = xDoc.CreateElement("Signals");
            for (int i = 0; i < _dlObjects.Count; i++)
            {
                auxNode.AppendChild(_dlObjects[i].ToXMLNode(xDoc));
            }
            node.AppendChild(auxNode);
            return node;
        }

        /// <summary>
        /// Mirrors ParseDaliPortsFromXML: Index and ChannelID become attributes, settings become
        /// child elements, booleans are written as "True" or "False", and the fail level uses
        /// invariant culture so it parses back the same way.
        /// </summary>
        private XmlElement CreatePortsListXMLNode(int portIndex, XmlDocument xDoc)
        {
            XmlElement elNode = xDoc.CreateElement("Port");
            elNode.SetAttribute("Index", _portsList[portIndex].Index.ToString());
            elNode.SetAttribute("ChannelID", _portsList[portIndex].ChannelID.ToString());

            XmlElement xmlAuxNode = xDoc.CreateElement("UpdateOnInit");
            xmlAuxNode.InnerText = _portsList[portIndex].UpdateOnInit.ToString();
            elNode.AppendChild(xmlAuxNode);

            xmlAuxNode = xDoc.CreateElement("PowerBus");
            xmlAuxNode.InnerText = _portsList[portIndex].PowerBus.ToString();
            elNode.AppendChild(xmlAuxNode);

            xmlAuxNode = xDoc.CreateElement("FailSafeLevel");
            xmlAuxNode.InnerText = _portsList[portIndex].FailSafeLevel.ToString(CultureInfo.InvariantCulture);
            elNode.AppendChild(xmlAuxNode);

            xmlAuxNode = xDoc.CreateElement("FailSafeEnabled");
            xmlAuxNode.InnerText = _portsList[portIndex].EnabledFailsafe.ToString();
            elNode.AppendChild(xmlAuxNode);

            xmlAuxNode = xDoc.CreateElement("FailSignalMode");
            xmlAuxNode.InnerText = ((int)_portsList[portIndex].FailSignalMode).ToString();
            elNode.AppendChild(xmlAuxNode);

            xmlAuxNode = xDoc.CreateElement("EnableInstanceEvent");
            xmlAuxNode.InnerText = _portsList[portIndex].EnableInstEvents.ToString();
            elNode.AppendChild(xmlAuxNode);

            xmlAuxNode = xDoc.CreateElement("EnableInstancePoll");
            xmlAuxNode.InnerText = _portsList[portIndex].EnableInstPoll.ToString();
            elNode.AppendChild(xmlAuxNode);

            xmlAuxNode = xDoc.CreateElement("TimeInterFrame");
            xmlAuxNode.InnerText = _portsList[portIndex].TimeInterFrame.ToString();
            elNode.AppendChild(xmlAuxNode);

            xmlAuxNode = xDoc.CreateElement("ECGList");
            // Repeated ECG Index values are only logged; every ECG is still written.
            if (_portsList[portIndex].EcgList.GroupBy(s => s.Index).SelectMany(grp => grp.Skip(1)).Count() > 0)
            {
                JalvirixLog.WriteError("DALI Repeated idxs");
            }
            for (int i = 0; i < _portsList[portIndex].EcgList.Count; i++)
            {
                XmlElement ecgNode = CreateECGNode(_portsList[portIndex].EcgList[i], xDoc);
                xmlAuxNode.AppendChild(ecgNode);
            }
            elNode.AppendChild(xmlAuxNode);

            xmlAuxNode = xDoc.CreateElement("GroupList");
            for (int i = 0; i < _portsList[portIndex].GroupList.Count; i++)
            {
                xmlAuxNode.AppendChild(_portsList[portIndex].GroupList[i].ToXML(xDoc));
            }
            elNode.AppendChild(xmlAuxNode);

            xmlAuxNode = xDoc.CreateElement("BinaryInputList");
            foreach (DaliBinaryInput auxbi in _portsList[portIndex].BinaryInputs)
            {
                xmlAuxNode.AppendChild(auxbi.ToXML(xDoc));
            }
            elNode.AppendChild(xmlAuxNode);

            // INSTANCES
            xmlAuxNode = xDoc.CreateElement("InputDeviceList");
            for (int i = 0; i < _portsList[portIndex].InputDeviceList.Count; i++)
            {
                xmlAuxNode.AppendChild(_portsList[portIndex].InputDeviceList[i].ToXML(xDoc));
            }
            elNode.AppendChild(xmlAuxNode);


            return elNode;
        }

        /// <summary>
        /// Attributes carry the ECG settings, with levels in invariant culture. Scenes are added
        /// when GetScenesXMLNode returns a node, and each of the fluorescent, emergency and LED
        /// blocks is added only when it differs from defaultECG.
        /// </summary>
        private XmlElement CreateECGNode(DaliEcg ecg, XmlDocument xDoc)
        {
            XmlElement xmleleMain = xDoc.CreateElement("ECG");
            //Attributes
            xmleleMain.SetAttribute("Index", ecg.Index.ToString());
            xmleleMain.SetAttribute("Description", ecg.Description.ToString());
            xmleleMain.SetAttribute("Enabled", ecg.Enabled.ToString());
            xmleleMain.SetAttribute("Type", ((int)ecg.Type).ToString());
            xmleleMain.SetAttribute("Port", ((int)ecg.PortType).ToString());
            xmleleMain.SetAttribute("ShortAddress", ecg.ShortAddress.ToString());
            xmleleMain.SetAttribute("PhysicalMin", ecg.PhysicalMin.ToString(CultureInfo.InvariantCulture));
            xmleleMain.SetAttribute("MinLevel", ecg.MinLevel.ToString(CultureInfo.InvariantCulture));
            xmleleMain.SetAttribute("MaxLevel", ecg.MaxLevel.ToString(CultureInfo.InvariantCulture));
            xmleleMain.SetAttribute("PowerDisabled", ecg.PowerDisabled.ToString());
            xmleleMain.SetAttribute("PowerLevel", ecg.PowerLevel.ToString(CultureInfo.InvariantCulture));
            xmleleMain.SetAttribute("FailDisabled", ecg.FailDisabled.ToString());
            xmleleMain.SetAttribute("FailLevel", ecg.FailLevel.ToString(CultureInfo.InvariantCulture));
            xmleleMain.SetAttribute("FadeRate", ((int)ecg.FadeRate).ToString());
            xmleleMain.SetAttribute("FadeTime", ((int)ecg.FadeTime).ToString());
            xmleleMain.SetAttribute("Groups", JalvirixDali.GetStringFromGroups(ecg.Groups));

            XmlNode xmlAuxNode = JalvirixDali.GetScenesXMLNode(ecg.Scenes, xDoc);
            if (xmlAuxNode != null) xmleleMain.AppendChild(xmlAuxNode);

            if (!JalvirixDali.ConfigFluorescentDefault(defaultECG, ecg))
                xmleleMain.AppendChild(JalvirixDali.XMLWriteConfigFluorescent(ecg, xDoc));

            if (!JalvirixDali.ConfigEmergencyDefault(defaultECG, ecg))
                xmleleMain.AppendChild(JalvirixDali.XMLWriteConfigEmergency(ecg, xDoc));

            if (!JalvirixDali.ConfigLEDDefault(defaultECG, ecg))
                xmleleMain.AppendChild(JalvirixDali.XMLWriteConfigLED(ecg, xDoc));

            return xmleleMain;
        }

        #endregion

        /// <summary>
        /// Appends a new signal with ConfigID and ExternalID both set to idxConfig, cast to short.
        /// Any conversionID other than -1 becomes the single entry of OperationIDs, and the legacy
        /// ConversionID is set to 0xFF, which the XBL conversion builders skip.
        /// </summary>
        public void CreateDaliObject(int idxConfig, int portIndex, int ecgIndex, int groupIndex, int binputIndex,
            int inputDeviceIndex, int instanceIndex, bool isVirtual, bool isFixed, bool isStatus, int signalIndex,
            int signalSpecIndex, DaliSignalType signalType, DaliReadType triggerPoll = DaliReadType.NONE, int conversionID = -1,
            bool conversionInverted = false)
        {
            DaliObject auxDaliobject = new DaliObject();
            auxDaliobject.ConfigID = (short)idxConfig;
            auxDaliobject.ExternalID = (short)idxConfig;
            auxDaliobject.PortIndex = portIndex;
            auxDaliobject.EcgIndex = ecgIndex;
            auxDaliobject.GroupIndex = groupIndex;
            auxDaliobject.BiIndex = binputIndex;
            auxDaliobject.Type = signalType;
            auxDaliobject.TriggerPoll = triggerPoll;
            auxDaliobject.InputDeviceIndex = inputDeviceIndex;
            auxDaliobject.InstanceIndex = instanceIndex;

            auxDaliobject.FilterIDs = new List<ConversionId>();
            auxDaliobject.OperationIDs = new List<ConversionId>();

            if (conversionID != -1)
            {
                auxDaliobject.OperationIDs.Add(new ConversionId()
                {
                    ConversionIndex = (short)conversionID,
                    IsInverted = conversionInverted,
                });
            }

            // Old Conversion Actuator
            auxDaliobject.ConversionID = 0xFF;

            auxDaliobject.Virtual = isVirtual;
            auxDaliobject.Fixed = isFixed;
            auxDaliobject.IsStatus = isStatus;
            auxDaliobject.SignalIndex = signalIndex;
            auxDaliobject.SignalSpecIndex = signalSpecIndex;

            _dlObjects.Add(auxDaliobject);
        }

        /// <summary>
        /// Adds four read-only cells in column order: the 1-based number (the header keeps the
        /// 0-based ConfigID), the port type name from the port's ChannelID, the unit name and the
        /// trigger/poll text.
        /// </summary>
        internal void PopulateRow(ref DataGridViewRow row, int i)
        {
            DataGridViewCell tmpCell = new DataGridViewTextBoxCell();

            int portIndex = _dlObjects[i].PortIndex;

            row.HeaderCell.Value = _dlObjects[i].ConfigID.ToString();
            // ConfigID 0 shows as "1"; SaveThisRow subtracts 1 again.
            tmpCell.Value = (_dlObjects[i].ConfigID + 1).ToString(); // Start from 1 in GUI
            tmpCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(tmpCell);
            tmpCell.ReadOnly = true;

            tmpCell = new DataGridViewTextBoxCell();
            tmpCell.Value = JalvirixDali.GetPortTypeString(
                (DaliPortType)_portsList[_dlObjects[i].PortIndex].ChannelID);
            row.Cells.Add(tmpCell);
            tmpCell.ReadOnly = true;

            // The unit column shows the first linked item in the order ECG, group, binary input,
            // input device, where -1 means not linked; "-" is shown when nothing is linked.
            tmpCell = new DataGridViewTextBoxCell();
            // EcgList
            if (_dlObjects[i].EcgIndex != -1)
            {
                tmpCell.Value = JalvirixDali.GetECGNameFromIndex(
                    _dlObjects[i].EcgIndex,
                    _portsList[portIndex].EcgList);
            }
            else if (_dlObjects[i].GroupIndex != -1)
            {
                tmpCell.Value = JalvirixDali.GetGroupNameFromIndex(
                    _dlObjects[i].GroupIndex,
                    _portsList[portIndex].GroupList);
            }
            else if (_dlObjects[i].BiIndex != -1)
            {
                tmpCell.Value = JalvirixDali.GetBINameFromIndex(
                    _dlObjects[i].BiIndex,
                    _portsList[portIndex].BinaryInputs);
            }
            else if (_dlObjects[i].InputDeviceIndex != -1)
            {
                tmpCell.Value = JalvirixDali.GetInputDeviceNameFromIndex(
                    _dlObjects[i].InputDeviceIndex,
                    _portsList[portIndex].InputDeviceList);
            }
            else
            {
                tmpCell.Value = "-";
            }

            row.Cells.Add(tmpCell);

            tmpCell.ReadOnly = true;

            tmpCell = new DataGridViewTextBoxCell();
            tmpCell.Value = JalvirixDali.GetStringFromReadType(_dlObjects[i].TriggerPoll);
            row.Cells.Add(tmpCell);

            tmpCell.ReadOnly = true;
        }

        /// <summary>
        /// Returns the given row as it is and leaves isCorrect unchanged.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow dataGridViewRow, int indexChanged, ref bool isCorrect)
        {
            int index = Convert.ToInt32(dataGridViewRow.Cells[COL_INDEX].Value);

            DataGridViewRow rowCorrect = dataGridViewRow;

            if (indexChanged < columnsCount && indexChanged > 0 &&
                dataGridViewRow.Cells[indexChanged].Value != null)
            {
                string value = (string)dataGridViewRow.Cells[indexChanged].Value;
            }

            return rowCorrect;
        }

        /// <summary>
        /// Only ECG, ERROR and INSTANCE signals are checked, against the short address of their ECG
        /// or input device; any other type counts as enabled. Indexes are used without range
        /// checks, so out-of-range values throw; IsValidDevice does the range checks.
        /// </summary>
        internal bool IsEnabledDevice(DaliObject dlObject)
        {
            bool enabled = true;

            switch (dlObject.Type)
            {
                case DaliSignalType.ECG:
                case DaliSignalType.ERROR:
                    enabled = _portsList[dlObject.PortIndex].EcgList[dlObject.EcgIndex].ShortAddress != -1;
                    break;

                case DaliSignalType.INSTANCE:
                    enabled = _portsList[dlObject.PortIndex].InputDeviceList[dlObject.InputDeviceIndex].ShortAddress != -1;
                    break;
                default:
                    break;
            }

            return enabled;
        }

        /// <summary>
        /// The port index must be below _portsCount, each other index that is not -1 must lie
        /// within its list on that port, and a linked ECG or input device must have a short
        /// address.
        /// </summary>
        internal bool IsValidDevice(DaliObject dlObject)
        {
            int portIndex = dlObject.PortIndex;
            int ecgIndex = dlObject.EcgIndex;
            int groupIndex = dlObject.GroupIndex;
            int binaryinputIndex = dlObject.BiIndex;
            int inputDeviceIndex = dlObject.InputDeviceIndex;

            if (portIndex < 0 || portIndex >= _portsCount) return false;

            if (ecgIndex != -1)
            {
                if (ecgIndex >= _portsList[portIndex].EcgList.Count) return false;
                if (_portsList[portIndex].EcgList[ecgIndex].ShortAddress == -1) return false;
            }

            if (groupIndex != -1)
            {
                if (groupIndex >= _portsList[portIndex].GroupList.Count) return false;
            }

            if (binaryinputIndex != -1)
            {
                if (binaryinputIndex >= _portsList[portIndex].BinaryInputs.Count) return false;
            }

            if (inputDeviceIndex != -1)
            {
                if (inputDeviceIndex >= _portsList[portIndex].InputDeviceList.Count) return false;
                if (_portsList[portIndex].InputDeviceList[inputDeviceIndex].ShortAddress == -1) return false;
            }

            return true;
        }

        /// <summary>
        /// Stores a copy of the row's signal with ConfigID taken from the 1-based index cell (a
        /// cell of "5" gives 4) and the trigger/poll value parsed from its text, marked fixed and
        /// not virtual.
        /// </summary>
        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            DaliObject tmpObj = new DaliObject(_dlObjects[rowIndex]);
            tmpObj.ConfigID = (short)(Convert.ToInt32(tempDataRow.Cells[COL_INDEX].Value.ToString()) - 1);
            tmpObj.TriggerPoll = JalvirixDali.GetReadTypeFromString(tempDataRow.Cells[COL_TRIGPOLL].Value.ToString());
            tmpObj.Fixed = true;
            tmpObj.Virtual = false;

            _dlObjects[rowIndex] = tmpObj;
        }

        /// <summary>
        /// Writable exactly when the signal is a status signal.
        /// </summary>
        public override bool GetWriteEnabled(int index)
        {
            return _dlObjects[index].IsStatus;
        }

        /// <summary>
        /// Shifts every signal after position offset by increment and keeps ExternalID equal to the
        /// new ConfigID; for example, offset 2 with increment 1 turns the ConfigIDs at positions 3
        /// and 4 into 4 and 5. Each shifted signal is replaced by a copy.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            for (int i = offset + 1; i < _dlObjects.Count; i++)
            {
                int newIndex = (int)(_dlObjects[i].ConfigID + increment);
                DaliObject newObj = new DaliObject(_dlObjects[i]);
                newObj.ConfigID = (short)newIndex;
                newObj.ExternalID = (short)newIndex;
                _dlObjects[i] = newObj;
            }
        }

        public override string GetTabName()
        {
            return _myTabName;
        }

        public override string GetPrefix()
        {
            return _myPrefix;
        }

        /// <summary>
        /// Only the unit and trigger/poll columns are listed, shifted by offset into the caller's
        /// grid numbering.
        /// </summary>
        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            visibleCols.Add(COL_ECG + offset);
            visibleCols.Add(COL_TRIGPOLL + offset);
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            return true;
        }

        /// <summary>
        /// Prefers the enabled signal, which carries compacted indexes after MountEnabledECGArray;
        /// otherwise it falls back to _dlObjects, using the ConfigID as a list position.
        /// </summary>
        internal DaliObject GetSortedObject(int objConfigID)
        {
            if (_enabledDlbjects.FindIndex(x => x.ConfigID == objConfigID) != -1)
            {
                return _enabledDlbjects.Find(x => x.ConfigID == objConfigID);
            }

            return _dlObjects[objConfigID];
        }

        /// <summary>
        /// The form gets a new list holding the same port objects. autoCheckNode is true only while
        /// FillPortTreeView runs.
        /// </summary>
        internal void LoadFormOptions(frmExternalDali externalForm, V6CommObject mComm)
        {
            externalForm.InitializePortArray(_portsList.ToList<DaliPort>());
            externalForm.InitializeInternalProtocol(_internalProtocol);
            externalForm.InitializeComms(mComm);
            externalForm.InitializeLicense(maxECG, _portsCount, maxPorts, maxInputDevices);
            externalForm.autoCheckNode = true;
            externalForm.FillPortTreeView();
            externalForm.autoCheckNode = false;
        }

        /// <summary>
        /// Removes the ECG by using its Index as a list position, then lowers every higher Index by
        /// one so that Index matches position again; deleting Index 2 from 0 to 4 leaves 0, 1, 3,
        /// 4, renumbered to 0, 1, 2, 3.
        /// </summary>
        internal void DeleteECG(int portIndex, DaliEcg deletedECG)
        {
            _portsList[portIndex].EcgList.RemoveAt(deletedECG.Index);

            //Rebase
            for (int i = 0; i < _portsList[portIndex].EcgList.Count; i++)
            {
                if (_portsList[portIndex].EcgList[i].Index > deletedECG.Index)
                {
                    DaliEcg tmpEcg = _portsList[portIndex].EcgList[i];
                    tmpEcg.Index--;
                    _portsList[portIndex].EcgList[i] = tmpEcg;
                }
            }
        }

        /// <summary>
        /// Same renumbering for devices by Idx; signals on this port whose InputDeviceIndex is
        /// above the removed one also move down by one.
        /// </summary>
        internal void DeleteInputDevice(int portIndex, DALI.Inputs.DaliInputDevice deletedInputDevice)
        {
            _portsList[portIndex].InputDeviceList.RemoveAt(deletedInputDevice.Idx);

            // rebase
            foreach (DALI.Inputs.DaliInputDevice inputDevice in _portsList[portIndex].InputDeviceList.Where(
                x => x.Idx > deletedInputDevice.Idx))
            {
                inputDevice.Idx--;
            }
            
            // Update also all the defined signals
            foreach (DaliObject dlObject in _dlObjects.Where(
                x => x.PortIndex == portIndex && x.InputDeviceIndex > deletedInputDevice.Idx))
            {
                dlObject.InputDeviceIndex--;
            }
        }

        /// <summary>
        /// Same pattern inside device idxInpDev: the instance is removed at its Index, higher Index
        /// values drop by one, and signals on that port and device with a higher InstanceIndex move
        /// down to match.
        /// </summary>
        internal void DeleteInstance(int portIndex, int idxInpDev, DALI.Inputs.DaliInstance deletedInstance)
        {
            _portsList[portIndex].InputDeviceList[idxInpDev].Instances.RemoveAt(deletedInstance.Index);

            // rebase
            foreach (DALI.Inputs.DaliInstance inputDevice in _portsList[portIndex].InputDeviceList[idxInpDev].Instances.Where(
                x => x.Index > deletedInstance.Index))
            {
                inputDevice.Index--;
            }
            
            // Update also all the defined signals
            foreach (DaliObject dlObject in _dlObjects.Where(
                x => x.PortIndex == portIndex && x.InputDeviceIndex == idxInpDev && x.InstanceIndex > deletedInstance.Index))
            {
                dlObject.InstanceIndex--;
            }
        }

        /// <summary>
        /// Only the index column sorts numerically.
        /// </summary>
        public override bool SortByNumber(int index)
        {
            if (index == COL_INDEX)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Accepts every value: empty message, OK row state, true.
        /// </summary>
        public override bool CheckAllowedValue(int columnIndex, object value, out string errorMessage, out RowValidation errorRow, List<object> args = null)
        {
            errorMessage = "";
            bool correct = true;
            errorRow = RowValidation.OK;

            return correct;
        }

        /// <summary>
        /// The trim runs twice, so up to two trailing CR or LF characters are removed; "x\r\n"
        /// becomes "x". When parsing fails, both id and value come back as -1.
        /// </summary>
        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id)
        {
            // Formato esperado: ‘subnet’:L ‘device’:I ‘ID’:T ‘valor’:V"
            //Remove \n and \r from end of "line"
            if (line.EndsWith("\n") || line.EndsWith("\r")) line = line.Substring(0, line.Length - 1);
            if (line.EndsWith("\n") || line.EndsWith("\r")) line = line.Substring(0, line.Length - 1);

            if (!JalvirixDali.ParseCOV(line, ref id, ref value, _enabledDlbjects, _portsList))
            {
                // For now, in order to avoid problems, we forced the ID and value to return an error.
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Returns "" when the helper produces no text; otherwise "1DL:" followed by the helper
        /// output for the signal, looked up through GetSortedObject, and its port's ChannelID. The
        /// helper runs twice with the same arguments.
        /// </summary>
        internal string CreateExternalUpdateValueLine(string value, int objConfigID)
        {
            string line;

            DaliObject dlObj = GetSortedObject(objConfigID);

            if (JalvirixDali.CreateSignalViewerLineNoPrefix(
                dlObj,
                _portsList[dlObj.PortIndex].ChannelID,
                value) == "")
            {
                return "";
            }

            // Build Line
            line = "1DL:" +
                JalvirixDali.CreateSignalViewerLineNoPrefix(dlObj, _portsList[dlObj.PortIndex].ChannelID, value);

            return line;
        }

        /// <summary>
        /// Non-status signals get "". The external id is written as uppercase hex padded to 8
        /// digits, so 0x1A2B gives "1DL:00001A2B?".
        /// </summary>
        internal string CreateExternalAskValueLine(int objConfigID)
        {
            DaliObject daliObj = GetSortedObject(objConfigID);

            if (!daliObj.IsStatus) return "";

            string line = JalvirixDali.ConstructDaliExternalID(
                daliObj,
                _portsList[daliObj.PortIndex].ChannelID).ToString("X");
            line = line.PadLeft(8, '0');

            return "1DL:" + line + "?";
        }

        #region Form Events

        /// <summary>
        /// The form handlers below share one pattern: sender is the edited object, Args carries the
        /// port position first and then any inner positions, and a copy of sender is stored at that
        /// position before the events are raised.
        /// </summary>
        internal void ModifyEcg(object sender, EventArgs e)
        {
            MyEventArgs myEventArgs = (MyEventArgs)e;

            DaliEcg ecg = new DaliEcg((DaliEcg)sender);
            int portID = (int)myEventArgs.Args[0];
            int ecgID = (int)myEventArgs.Args[1];

            _portsList[portID].EcgList[ecgID] = ecg;

            UpdateNeedSave.Invoke("", e);
        }

        /// <summary>
        /// Args holds port, device and instance positions in that order; the instance is copied
        /// twice before being stored.
        /// </summary>
        internal void ModifyInstance(object sender, EventArgs e)
        {
            MyEventArgs myEventArgs = (MyEventArgs)e;

            DALI.Inputs.DaliInstance instance = new DALI.Inputs.DaliInstance((DALI.Inputs.DaliInstance)sender);
            int portID = (int)myEventArgs.Args[0];
            int inpDeviceID = (int)myEventArgs.Args[1];
            int instanceID = (int)myEventArgs.Args[2];

            _portsList[portID].InputDeviceList[inpDeviceID].Instances[instanceID] = new DALI.Inputs.DaliInstance(instance);

            UpdateNeedSave.Invoke("", e);
        }

        /// <summary>
        /// The port is copied, and its ECG, group and device lists are replaced by new lists
        /// holding the same elements, so later adds or removes on the form's lists do not reach the
        /// stored port.
        /// </summary>
        internal void ModifyPort(object sender, EventArgs e)
        {
            MyEventArgs myEventArgs = (MyEventArgs)e;
            int portIndex = (int)myEventArgs.Args[0];

            DaliPort auxPort = new DaliPort((DaliPort)sender);
            auxPort.EcgList = ((DaliPort)sender).EcgList.ToList();
            auxPort.GroupList = ((DaliPort)sender).GroupList.ToList();
            auxPort.InputDeviceList = ((DaliPort)sender).InputDeviceList.ToList();
            _portsList[portIndex] = auxPort;

            UpdateNeedSave.Invoke("", e);
        }

        /// <summary>
        /// Args[1] decides whether the save and grid refresh events are raised; with false the ECG
        /// is appended without either event.
        /// </summary>
        internal void CreateECG(object sender, EventArgs e)
        {
            DaliEcg newEcg = new DaliEcg((DaliEcg)sender);
            MyEventArgs myEventArgs = (MyEventArgs)e;

            int portID = (int)myEventArgs.Args[0];
            bool refreshOutputs = (bool)myEventArgs.Args[1];

            _portsList[portID].EcgList.Add(newEcg);

            if (refreshOutputs)
            {
                UpdateNeedSave.Invoke("", e);
                UpdateSignalsGridView.Invoke("", e);
            }
        }

        /// <summary>
        /// Appends a copy of the device; Args[1] controls whether both events are raised.
        /// </summary>
        internal void CreateInputDevice(object sender, EventArgs e)
        {
            DALI.Inputs.DaliInputDevice inputDevice = new DALI.Inputs.DaliInputDevice((DALI.Inputs.DaliInputDevice)sender);
            MyEventArgs myEventArgs = (MyEventArgs)e;

            int portIndex = (int)myEventArgs.Args[0];
            bool refreshOutputs = (bool)myEventArgs.Args[1];

            _portsList[portIndex].InputDeviceList.Add(inputDevice);

            if (refreshOutputs)
            {
                UpdateNeedSave.Invoke("", e);
                UpdateSignalsGridView.Invoke("", e);
            }
        }

        /// <summary>
        /// Args holds port position, device position and the refresh flag; the instance is appended
        /// to that device's list.
        /// </summary>
        internal void CreateInstance(object sender, EventArgs e)
        {
            DALI.Inputs.DaliInstance newInstance = new DALI.Inputs.DaliInstance((DALI.Inputs.DaliInstance)sender);
            MyEventArgs myEventArgs = (MyEventArgs)e;

            int portIndex = (int)myEventArgs.Args[0];
            int inputDeviceIndex = (int)myEventArgs.Args[1];
            bool refreshOutputs = (bool)myEventArgs.Args[2];

            _portsList[portIndex].InputDeviceList[inputDeviceIndex].Instances.Add(new DALI.Inputs.DaliInstance(newInstance));

            if (refreshOutputs)
            {
                UpdateNeedSave.Invoke("", e);
                UpdateSignalsGridView.Invoke("", e);
            }
        }

        /// <summary>
        /// Replaces the device at its position and raises only the save event.
        /// </summary>
        internal void EnableInputDevice(object sender, EventArgs e)
        {
            MyEventArgs myEventArgs = (MyEventArgs)e;
            int portID = (int)myEventArgs.Args[0];
            int inpDevID = (int)myEventArgs.Args[1];

            DALI.Inputs.DaliInputDevice inputDevice = new DALI.Inputs.DaliInputDevice((DALI.Inputs.DaliInputDevice)sender);

            _portsList[portID].InputDeviceList[inpDevID] = new DALI.Inputs.DaliInputDevice(inputDevice);
            
            UpdateNeedSave.Invoke("", e);
        }
        
        /// <summary>
        /// Appends a copy of the ECG, with the same refresh handling as CreateECG.
        /// </summary>
        internal void CloneECG(object sender, EventArgs e)
        {
            DaliEcg ecgClone = new DaliEcg((DaliEcg)sender);
            MyEventArgs myEventArgs = (MyEventArgs)e;

            int portID = (int)myEventArgs.Args[0];
            bool refreshOutputs = (bool)myEventArgs.Args[1];

            _portsList[portID].EcgList.Add(ecgClone);

            if (refreshOutputs)
            {
                UpdateNeedSave.Invoke("", e);
                UpdateSignalsGridView.Invoke("", e);
            }
        }

        /// <summary>
        /// Appends the single copy made from sender to the device's instances; Args[2] controls the
        /// events.
        /// </summary>
        internal void CloneInstance(object sender, EventArgs e)
        {
            DALI.Inputs.DaliInstance newInstance = new DALI.Inputs.DaliInstance((DALI.Inputs.DaliInstance)sender);
            MyEventArgs myEventArgs = (MyEventArgs)e;

            int portIndex = (int)myEventArgs.Args[0];
            int inputDeviceIndex = (int)myEventArgs.Args[1];
            bool refreshOutputs = (bool)myEventArgs.Args[2];

            _portsList[portIndex].InputDeviceList[inputDeviceIndex].Instances.Add(newInstance);

            if (refreshOutputs)
            {
                UpdateNeedSave.Invoke("", e);
                UpdateSignalsGridView.Invoke("", e);
            }
        }

        /// <summary>
        /// Appends a copy of the device to the port, with Args[1] controlling the events.
        /// </summary>
        internal void CloneInputDevice(object sender, EventArgs e)
        {
            DALI.Inputs.DaliInputDevice inputDevice = new DALI.Inputs.DaliInputDevice((DALI.Inputs.DaliInputDevice)sender);
            MyEventArgs myEventArgs = (MyEventArgs)e;

            int portIndex = (int)myEventArgs.Args[0];
            bool refreshOutputs = (bool)myEventArgs.Args[1];

            _portsList[portIndex].InputDeviceList.Add(inputDevice);

            if (refreshOutputs)
            {
                UpdateNeedSave.Invoke("", e);
                UpdateSignalsGridView.Invoke("", e);
            }
        }

        /// <summary>
        /// Replaces the device at its position, then raises the grid refresh before the save event.
        /// </summary>
        internal void ModifyInputDevice(object sender, EventArgs e)
        {
            MyEventArgs myEventArgs = (MyEventArgs)e;
            DALI.Inputs.DaliInputDevice inputDevice = new DALI.Inputs.DaliInputDevice((DALI.Inputs.DaliInputDevice)sender);

            int portIndex = (int)myEventArgs.Args[0];
            int inputDeviceIndex = (int)myEventArgs.Args[1];

            _portsList[portIndex].InputDeviceList[inputDeviceIndex] = inputDevice;

            UpdateSignalsGridView.Invoke("", e);
            UpdateNeedSave.Invoke("", e);
        }

        #endregion
    }
}
