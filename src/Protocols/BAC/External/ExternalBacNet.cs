/*
 * Keeps the settings of a BACnet client gateway, its client objects and its remote devices, and
 * moves them between project XML, a tab-separated ASCII import, the binary XBL tree, and the
 * DataGridView and options form. Grid rows and objects are linked by a 1-based index cell equal to
 * ConfigID + 1, and the device cell holds a device name that maps back to a position in
 * _bacDevices. Before XBL export the caller sets up the enabled lists. MountDevicesArray then
 * renumbers device references to enabled-device positions, and SortBACObjectsArray groups objects
 * so that each device covers one contiguous run. Runtime value lines use positions in that sorted
 * list.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using QuameTix.Common;
using QuameTix.Properties;
using System.Text;
using System.IO.Ports;
using QuameTix.JalvirixUtils;
using JalvirixComm;
using QuameTix.Forms;
using System.Linq;
using System.IO;
using System.Globalization;

namespace QuameTix.Protocols.BAC.External
{
    /// <summary>
    /// Class that implements conversion conditions Configuration.
    /// </summary>
    internal class ExternalBacNet : ExternalProtocol
    {
        /// <summary>
        /// Defines an Index column in DataGridView
        /// </summary>
        public int COL_INDEX
        {
            // The instance properties return the matching constants below. The constants must stay
            // const because CheckAllowedValue uses them as switch case labels, which need
            // compile-time values. The properties let callers reach the same numbers through an
            // instance.
            get
            {
                return _COL_INDEX;
            }
        }

        /// <summary>
        /// Defines an DevIndex column in DataGridView
        /// </summary>
        public int COL_DEVINDEX
        {
            get
            {
                return _COL_DEVINDEX;
            }
        }

        /// <summary>
        /// Define a Type column in DataGridView
        /// </summary>
        public int COL_TYPE
        {
            get
            {
                return _COL_TYPE;
            }
        }

        /// <summary>
        /// Defines a Instance column in DataGridView
        /// </summary>
        public int COL_INSTANCE
        {
            get
            {
                return _COL_INSTANCE;
            }
        }
        /// <summary>
        /// Defines an Index column in DataGridView
        /// </summary>
        public const int _COL_INDEX = 0;

        /// <summary>
        /// Defines an DevIndex column in DataGridView
        /// </summary>
        public const int _COL_DEVINDEX = 1;
        /// <summary>
        /// Define a Type column in DataGridView
        /// </summary>
        public const int _COL_TYPE = 2;
        /// <summary>
        /// Defines a Instance column in DataGridView
        /// </summary>
        public const int _COL_INSTANCE = 3;

        /// <summary>
        /// Lenght of string in Hex byte array
        /// </summary>
        public const int MAX_LENGTH_STRING = 64;
        /// <summary>
        /// Lenght of passwrd in Hex byte array
        /// </summary>
        public const int MAX_LENGTH_PWD = 20;

        /// <summary>
        /// Max instance value for a BACnet object
        /// </summary>
        public const int MAX_BACINSTANCE = 0x3FFFFE;

        /// <summary>
        /// Max string length
        /// </summary>
        public const int MAX_STRING_LENGTH = 128;

        /// <summary>
        /// Event for update ObjectInDataGrid
        /// </summary>
        public event EventHandler UpdateObjectInDataGridView;

        /// <summary>
        /// Event for auto enumeration of registers
        /// </summary>
        public event EventHandler AutoEnumRegistersHandler;

        /// <summary>
        /// Returned unchanged by GetTabName as the caption of the protocol form.
        /// </summary>
        private readonly string _myTabName = "BACnet Client";
        /// <summary>
        /// Returned by GetPrefix. The runtime lines built in CreateExternalUpdateValueLine and
        /// CreateExternalAskValueLine write "1BC:" as a literal and do not read this field.
        /// </summary>
        private readonly string _myPrefix = "BC";
        /// <summary>
        /// Set in the constructor only when initializeForm is true, and replaced with a fresh form
        /// every time GetMyForm runs.
        /// </summary>
        private frmExternalBacnet _myForm;


        /// <summary>
        /// List of defined in project.
        /// </summary>
        public List<BACNetClientObject> _bacObjects;
        /// <summary>
        /// List of enabled in project.
        /// </summary>
        public List<BACNetClientObject> _enabledBacObjects;

        /// <summary>
        /// List of enabled in project.
        /// </summary>
        public List<BACNetClientObject> _enabledVirtualBacObjects;

        /// <summary>
        /// List of backup objects for debug tests.
        /// </summary>
        public List<BACNetClientObject> _bacObjectsForRestore;

        /// <summary>
        /// List of defined in project.
        /// </summary>
        public List<BACnetDevice> _bacDevices;
        /// <summary>
        /// List of enabled in project.
        /// </summary>
        public List<BACnetDevice> _enabledBacDevices;

        /// <summary>
        /// Number of columns for the protocol.
        /// </summary>
        public int columnsCount = 4;

        /// <summary>
        /// Incremented once for each object added by ParseObjectsFromASCIIProject and
        /// ParseBACnetObjects. Other methods that add or remove objects, such as
        /// CreateBACnetObject, leave it unchanged.
        /// </summary>
        public int objectsCount;


        //Columns

        /// <summary>
        /// DataGridViewComboBox Column (Index).
        /// </summary>
        private DataGridViewColumn ch_index;

        /// <summary>
        /// DataGridViewComboBox Column (DevIndex).
        /// </summary>
        private DataGridViewColumn ch_devIndex;

        /// <summary>
        /// DataGridViewOptionsButtonCell Column (Type).
        /// </summary>
        private DataGridViewColumn ch_type;

        /// <summary>
        /// DataGridViewOptionsButtonCell Column (Instance).
        /// </summary>
        private DataGridViewColumn ch_instance;

        //----------------
        //Project variables
        //----------------

        /// <summary>
        /// Maximum number of objects
        /// </summary> 
        public int maxObjects = -1;
        /// <summary>
        /// Manufacturer identifier
        /// </summary>
        public short manufacturerID = 119;
        /// <summary>
        /// Order information
        /// </summary>
        public byte[] orderInfo = new byte[10];
        /// <summary>
        /// Application version
        /// </summary>
        public byte[] applicationVersion = new byte[5];
        /// <summary>
        /// Interface version
        /// </summary>
        public byte[] interfaceVersion = new byte[5];
        /// <summary>
        /// Maximum number of devices
        /// </summary>
        public int maxDevices = -1;
        /// <summary>
        /// BACNet Device name
        /// </summary>
        public string devName;
        /// <summary>
        /// Network media type: IP (1) or MSTP (0)
        /// </summary>
        public MediaType media;
        /// <summary>
        /// BACNet Device Password
        /// </summary>
        public string password;
        /// <summary>
        /// BACNet Device instance identifier
        /// </summary>
        public int devInstance;
        /// <summary>
        /// Boolean value if the application supports sequential execution of the OPERATOR-READ- PROPERTY service or not
        /// </summary>
        public bool seqComms;
        /// <summary>
        /// BACnet IP communication UDP port
        /// </summary>
        public ushort udpPort;
        /// <summary>
        /// BACnet IP network group role of the device ("0" -> BACnet/IP only, "1" -> Foreign Device, or "2" -> BBMD)
        /// </summary>
        public bool foreignDevice;
        /// <summary>
        /// Initial BBMD node IP address
        /// </summary>
        public string bbmdIP;
        /// <summary>
        /// Foreing device registration message sending time. After sending register the device must resend registration once this time expires
        /// </summary>
        public Int16 registrationTTL;
        /// <summary>
        /// Boolean value if device is a BBMD or not
        /// </summary>
        public bool isBBMD;
        /// <summary>
        /// BACnet MSTP Maximum number of master nodes
        /// </summary>
        public Int16 maxMasters;
        /// <summary>
        /// BACnet MSTP Maximum number of Information Frames per master tenure
        /// </summary>
        public Int16 maxInfoFrames;
        /// <summary>
        /// BACnet MSTP node number
        /// </summary>
        public int macAddress;
        /// <summary>
        /// BACnet MSTP Communication Baudrate
        /// </summary>
        public Int16 baudRate;
        /// <summary>
        /// BBMD 
        /// </summary>
        public List<BacBDTObject> _BDTTable;
        /// <summary>
        /// Kept only to be handed to the options form in LoadFormOptions, which uses it to validate
        /// types.
        /// </summary>
        private readonly Internal_Protocol _internalProtocol;

        //Constructor
        public ExternalBacNet(Internal_Protocol internalProtocol, bool initializeForm = true)
        {
            // When initializeForm is false no form is created, so the object can parse or export a
            // project without any UI. _enabledBacObjects, _enabledVirtualBacObjects and
            // _enabledBacDevices are not created here. They must be assigned before
            // MountDevicesArray or the XBL export run.
            if (initializeForm)
            {
                this._myForm = new frmExternalBacnet();
            }
            this._bacObjects = new List<BACNetClientObject>();
            this._bacObjectsForRestore = new List<BACNetClientObject>();
            this._bacDevices = new List<BACnetDevice>();
            this._BDTTable = new List<BacBDTObject>();
            this._internalProtocol = internalProtocol;
            // The grid columns are built once per instance, so GetExternalCols keeps returning the
            // same column objects.
            InitializeDataColumns();
        }

        /// <summary>
        /// Get the tabpage of the supported protocol.
        /// </summary>
        /// <returns></returns> System.Windows.Forms.Form from the supported protocol
        public override Form GetMyForm()
        {
            // Every call builds a new form and overwrites _myForm, including any form the
            // constructor created.
            this._myForm = new frmExternalBacnet();
            return this._myForm;
        }
        /// <summary>
        /// Retrieves all columns of the supported protocol
        /// </summary>
        /// <returns>List of all columns (DataGridViewColumns) of a supported protocol</returns>
        public override List<DataGridViewColumn> GetExternalCols()
        {
            // The list order must match the _COL_ constants (index 0, device 1, type 2, instance
            // 3). Row cells are read by those numbers, and PopulateRow adds cells in this same
            // order.
            return new List<DataGridViewColumn> { ch_index, ch_devIndex,ch_type, ch_instance};
        }

        /// <summary>
        /// Initialize external data set and protocol DataGridView rows
        /// </summary>
        public void InitializeDataColumns()
        {
            // One text template and one combo template are shared between columns. The grid clones
            // a column's CellTemplate for each new row, so sharing the template does not share
            // cell state.
            DataGridViewCell templateText = new DataGridViewTextBoxCell(), templateCombo = new DataGridViewComboBoxCell();

            // The index column is hidden and read-only but still carries the 1-based ConfigID + 1
            // that every row handler reads back. Its ValueType is uint, and automatic sorting is
            // enabled so it can order rows numerically.
            ch_index = new DataGridViewColumn();
            ch_index.Name = Resources.bacClient_ch_index;
            ch_index.ReadOnly = true;
            ch_index.Width = 25;
            ch_index.ValueType = typeof(uint);
            ch_index.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_index.Visible = false;
            ch_index.CellTemplate = templateText;
            ch_index.ToolTipText = Resources.bacClient_ch_indexTooltip;


            // Device column: a combo whose items are the device names plus "-" (see
            // AddDevicesToCombo). The later Visible = true assignment is the one that takes
            // effect.
            ch_devIndex = new DataGridViewColumn();
            ch_devIndex.Name = Resources.bacClient_ch_devIndex;
            ch_devIndex.Width = 120;
            ch_devIndex.Visible = false;
            ch_devIndex.ReadOnly = false;
            ch_devIndex.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_devIndex.Visible = true;
            ch_devIndex.CellTemplate = templateCombo;
            ch_devIndex.ToolTipText = Resources.bacClient_ch_devIndexTooltip;






            // Type column: a combo filled per cell in PopulateRow with the BACnet type strings
            // from JalvirixBACnet.PopulateTypesComboBox.
            ch_type = new DataGridViewColumn();
            ch_type.Name = Resources.bacClient_ch_type;
            ch_type.Width = 70;
            ch_type.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_type.CellTemplate = templateCombo;
            ch_type.ReadOnly = false;
            ch_type.Visible = true;
            ch_type.ToolTipText = Resources.bacClient_ch_typeTooltip;

            // Instance column: text template here. PopulateRow puts a
            // DataGridViewOptionsButtonCell in this position whose button starts auto-numbering.
            ch_instance = new DataGridViewColumn();
            ch_instance.Name = Resources.bacClient_ch_instance;
            ch_instance.Width = 60;
            ch_instance.SortMode = DataGridViewColumnSortMode.Automatic;
            ch_instance.Visible = true;
            ch_instance.CellTemplate = templateText;
            ch_instance.ToolTipText = Resources.bacClient_ch_instanceTooltip;


        }

        /// <summary>
        /// Validates a pasted or imported row and stops at the first failed check, returning ERROR
        /// with errorMessage left empty. The checks are: exactly columnsCount (4) cells, an integer
        /// index, a device cell that is "-" or a name in _bacDevices, and a valid type. A cell
        /// whose Value is null throws from ToString before any check can reject it.
        /// </summary>
        internal RowValidation CheckThisExcelRow(DataGridViewRow tempRow, out string errorMessage)
        {
            int tempint = 0;
            errorMessage = "";
            if (tempRow.Cells.Count != this.columnsCount)
            {
                return RowValidation.ERROR;
            }
            if (!int.TryParse(tempRow.Cells[this.COL_INDEX].Value.ToString(), out tempint))
            {
                return RowValidation.ERROR;
            }
            // "-" means no device. Any other text must equal a device Name exactly, because the
            // comparison is case-sensitive.
            if (!(tempRow.Cells[this.COL_DEVINDEX].Value.ToString() == "-") && this._bacDevices.FindIndex(x => x.Name == tempRow.Cells[this.COL_DEVINDEX].Value.ToString()) == -1)
            {
                return RowValidation.ERROR;
            }
            int tempval;
            //Check first if it's ST_XXXX
            if(int.TryParse(tempRow.Cells[this.COL_TYPE].Value.ToString(),out tempval))
            {
                if (JalvirixBACnet.GetStringFromBacType((BacnetType)tempval) == null)
                {
                    return RowValidation.ERROR;
                }
            }
            // Non-numeric type text must be in the string form: the text before the first ':' is
            // read as the type number, and the whole cell must equal exactly what
            // ParseBacTypeString produces for that number. A non-numeric prefix makes
            // Convert.ToInt32 throw. The catch logs the exception and reports ERROR instead of
            // letting it propagate.
            if (!int.TryParse(tempRow.Cells[this.COL_TYPE].Value.ToString(), out tempval))
            {
                try
                {
                    tempval = Convert.ToInt32(tempRow.Cells[this.COL_TYPE].Value.ToString().Split(':')[0]);
                    if (JalvirixBACnet.ParseBacTypeString((BacnetType)tempval) != tempRow.Cells[this.COL_TYPE].Value.ToString())
                    {
                        return RowValidation.ERROR;
                    }
                }
                catch(Exception ex)
                {
                    JalvirixLog.WriteError(ex);
                    return RowValidation.ERROR;

                }
                
                
            }

            return RowValidation.OK;
        }
      
        /// <summary>
        /// Dispatches an import by internalName. Only "ASCI-INT" loads anything. A null name or any
        /// other name returns with no change.
        /// </summary>
        internal void ParseBACnetObjectsFromV4(string signalsFile, string internalName)
        {
            if(internalName!=null)
            switch(internalName)
                {
                    default:
                        {
                            break;
                        }
                    case "ASCI-INT":
                        ParseObjectsFromASCIIProject(signalsFile);
                        break;
                }
            
        }

        /// <summary>
        /// Reads the file with the system default ANSI encoding and skips the first four lines.
        /// Each remaining line must have at least six tab-separated fields, otherwise indexing
        /// throws. Field 1 is a 1-based device number and is stored 0-based (for example "3"
        /// becomes DeviceIndex 2). Field 2 gives the type and field 5 the instance. ConfigID and
        /// ExternalID both take the current _bacObjects.Count, so imported objects are numbered
        /// consecutively after the existing ones.
        /// </summary>
        private void ParseObjectsFromASCIIProject(string signalsFile)
        {
            string[] lines = System.IO.File.ReadAllLines(signalsFile, System.Text.Encoding.Default);
            for(int i = 4; i < lines.Length ; i++)
            {
                string[] values = lines[i].Split('\t');
                int iDevIndex = Convert.ToInt32(values[1])-1;
                int parsedInstance = JalvirixBACnet.ParseBACInstanceFromV4(values[5]);
                BacnetType type = JalvirixBACnet.ParseBacTypeFromV4(values[2]);
                // A type field starting with "999" produces a virtual, fixed object with no
                // instance (BacInstance -1, emptyBacInstance true). Such an object is not general,
                // because isGeneral keeps its default of false.
                if (!values[2].StartsWith("999"))
                    CreateBACnetObject(this._bacObjects.Count, this._bacObjects.Count, iDevIndex, type, parsedInstance);
                else
                    CreateBACnetObject(this._bacObjects.Count, this._bacObjects.Count, iDevIndex, type, -1,true,true,true);

                    // Runs for every line, whichever branch created the object. The if/else covers
                    // only the two CreateBACnetObject calls.
                    this.objectsCount++;
            }
        }


        /// <summary>
        /// Builds _enabledBacDevices from the project devices that at least one enabled or
        /// enabled-virtual object references, keeping project order. Each referencing object's
        /// DeviceIndex is then rewritten from the project position to the device's position in the
        /// enabled list. Example: devices 0, 1 and 2, with objects only on 0 and 2. Device 0
        /// becomes enabled 0, device 2 becomes enabled 1, and objects that pointed at 2 now point
        /// at 1. Both enabled object lists and _enabledBacDevices must exist beforehand.
        /// </summary>
        internal void MountDevicesArray()
        {
            // Makes sure each ConfigID is remapped at most once across both lists. An entry whose
            // ConfigID was already handled, in either list, keeps its current DeviceIndex.
            List<int> usedConfigIds = new List<int>();

            for (int i = 0; i < this._bacDevices.Count; i++)
            {
                if(_enabledBacObjects.FindIndex(x => x.DeviceIndex == i) != -1)
                {
                    _enabledBacDevices.Add(this._bacDevices[i]);
                    // newDev is built from the device just added and replaces it in the list at
                    // the end of the block, once ErrExternalID is known.
                    BACnetDevice newDev = new BACnetDevice(_enabledBacDevices[_enabledBacDevices.Count - 1]);
                    for (int k = 0; k < _enabledBacObjects.Count; k++)
                    {
                        if (_enabledBacObjects[k].DeviceIndex == i && !usedConfigIds.Contains(_enabledBacObjects[k].ConfigID))
                        {
                            BACNetClientObject modObj = new BACNetClientObject(_enabledBacObjects[k]);
                            // The enabled-list position of the device. It always equals the new
                            // list length minus one because the device was just appended.
                            modObj.DeviceIndex = _enabledBacDevices.Count - 1;
                            _enabledBacObjects[k] = modObj;
                            usedConfigIds.Add(_enabledBacObjects[k].ConfigID);
                        }
                    }


                    for (int k = 0; k < _enabledVirtualBacObjects.Count; k++)
                    {
                        if (_enabledVirtualBacObjects[k].DeviceIndex == i && !usedConfigIds.Contains(_enabledVirtualBacObjects[k].ConfigID))
                        {
                            BACNetClientObject modObj = new BACNetClientObject(_enabledVirtualBacObjects[k]);
                            modObj.DeviceIndex = _enabledBacDevices.Count - 1;
                            _enabledVirtualBacObjects[k] = modObj;
                            usedConfigIds.Add(_enabledVirtualBacObjects[k].ConfigID);
                        }
                    }
                    // Searches the enabled, already remapped objects for a virtual one on this
                    // device and uses its ExternalID as the device's error id. -1 means none was
                    // found, and in that case CreateDevicesXBLNode leaves out XBL tag 3 for the
                    // device.
                    int tempIndex = _enabledBacObjects.FindIndex(x => (x.DeviceIndex == _enabledBacDevices.Count - 1 && x.IsVirtual));
                    if(tempIndex != -1)
                    {
                        newDev.ErrExternalID = _enabledBacObjects[tempIndex].ExternalID;
                    }
                    else
                    {
                        newDev.ErrExternalID = -1;
                    }
                    
                    _enabledBacDevices[_enabledBacDevices.Count - 1] = newDev;
                   
                }
                else if(_enabledVirtualBacObjects.FindIndex(x => x.DeviceIndex == i) != -1)
                {
                    _enabledBacDevices.Add(this._bacDevices[i]);
                    BACnetDevice newDev = new BACnetDevice(_enabledBacDevices[_enabledBacDevices.Count - 1]);
                    for (int k = 0; k < _enabledVirtualBacObjects.Count; k++)
                    {
                        if (_enabledVirtualBacObjects[k].DeviceIndex == i && !usedConfigIds.Contains(_enabledVirtualBacObjects[k].ConfigID))
                        {
                            BACNetClientObject modObj = new BACNetClientObject(_enabledVirtualBacObjects[k]);
                            modObj.DeviceIndex = _enabledBacDevices.Count - 1;
                            _enabledVirtualBacObjects[k] = modObj;
                            usedConfigIds.Add(_enabledVirtualBacObjects[k].ConfigID);
                        }
                    }


               
                    int tempIndex = _enabledBacObjects.FindIndex(x => (x.DeviceIndex == _enabledBacDevices.Count - 1 && x.IsVirtual));
                    if (tempIndex != -1)
                    {
                        newDev.ErrExternalID = _enabledBacObjects[tempIndex].ExternalID;
                    }
                    else
                    {
                        newDev.ErrExternalID = -1;
                    }
                    _enabledBacDevices[_enabledBacDevices.Count - 1] = newDev;

                }
            }
        }
        /// <summary>
        /// Must run after MountDevicesArray, because it groups objects by their remapped
        /// DeviceIndex and orders them by ObjectId within each group. Each enabled device then
        /// records the first and last position of its run. Example: DeviceIndex values 0,0,1,1,1
        /// give device 0 first 0 and last 1, and device 1 first 2 and last 4. These positions are
        /// also the object indexes used by the runtime lines further down.
        /// </summary>
        internal void SortBACObjectsArray()
        {
            _enabledBacObjects = _enabledBacObjects
                .OrderBy(x => x.DeviceIndex)
                .ThenBy(x => x.ObjectId)
                .ToList();
            for (int i = 0; i < _enabledBacDevices.Count; i++)
            {
                int first = _enabledBacObjects.FindIndex(x => x.DeviceIndex == i);
                int last =  _enabledBacObjects.FindLastIndex(x => x.DeviceIndex == i);

                // A device with no enabled objects gets first 0xFFFF and last 0 instead of -1,
                // because both values are later written as unsigned 16-bit fields.
                if (first == -1) first = 0xFFFF;
                if (last == -1) last = 0;

                BACnetDevice modDevice = new BACnetDevice(_enabledBacDevices[i]);
                modDevice.IndexFirst = first;
                modDevice.IndexLast = last;
                _enabledBacDevices[i] = modDevice;

            }
        }
        #region XBL

        //Get external node from XBL parsed node.
        internal void UpdateBACNetParametersFromXBL(XblNode bacNode)
        {
            // Reads the gateway settings back from an XBL node by tag: 1 device name, 4 device
            // instance, 5 BACnet/IP sub-node, 6 MS/TP sub-node. Other tags, including those
            // CreateExternalXBLNode writes for media, password and sequential comms, are ignored.
            // So those fields keep their current values.
            foreach(XblElement item in bacNode.Items)
            {
                switch (item.tagId)
                {
                    case 1:
                        this.devName = XBLParser.ConvertByteArrayFixedToString(item.rawContent);
                        break;
                    case 4:
                        // Array.Reverse works in place on the element's own rawContent. The
                        // big-endian bytes become little-endian for BitConverter, but the XBL
                        // element itself is changed. Reading the same node a second time would
                        // reverse the bytes back.
                        Array.Reverse(item.rawContent);
                        this.devInstance = (int)BitConverter.ToUInt32(item.rawContent, 0);
                        break;
                    case 5:
                        XblNode ipNode = (XblNode)item;
                        UpdateBacNetIPFromXBL(ipNode);
                        break;
                    case 6:
                        XblNode mstpNode = (XblNode)item;
                        UpdateBacNetMSTPFromXBL(mstpNode);
                        break;
                }
            }
        }

        /// <summary>
        /// Counterpart of CreateBACNetIpNode. Multi-byte numbers are reversed in place before
        /// conversion, as in the device-instance case. The tag 3 bytes go straight to IPAddress,
        /// and the tag 6 BDT payload is decoded by JalvirixBACnet.ExtractBDTInfoFromXBL, which
        /// replaces the whole table.
        /// </summary>
        private void UpdateBacNetIPFromXBL(XblNode ipNode)
        {
            foreach(XblElement item in ipNode.Items)
            {
                switch (item.tagId)
                {
                    case 1:
                        Array.Reverse(item.rawContent);
                        this.udpPort = BitConverter.ToUInt16(item.rawContent, 0);
                        break;
                    case 2:
                        this.foreignDevice = BitConverter.ToBoolean(item.rawContent, 0);
                        break;
                    case 3:
                        IPAddress ip = new IPAddress(item.rawContent);
                        this.bbmdIP = ip.ToString();
                        break;
                    case 4:
                        Array.Reverse(item.rawContent);
                        this.registrationTTL = BitConverter.ToInt16(item.rawContent, 0);
                        break;
                    case 5:
                        this.isBBMD = BitConverter.ToBoolean(item.rawContent, 0);
                        break;
                    case 6:
                       _BDTTable = JalvirixBACnet.ExtractBDTInfoFromXBL(item.rawContent);
                        break;
                }
            }
        }

        /// <summary>
        /// Counterpart of CreateBACNetMSTPNode. Each value is a single byte, so only rawContent[0]
        /// is read and widened. Example: a baud-rate byte of 3 gives baudRate 3, which the form
        /// later uses as a combo index.
        /// </summary>
        private void UpdateBacNetMSTPFromXBL(XblNode mstpNode)
        {
            foreach (XblElement item in mstpNode.Items)
            {
                switch (item.tagId)
                {
                    case 1:
                        this.maxMasters = Convert.ToInt16(item.rawContent[0]);
                        break;
                    case 2:
                        this.maxInfoFrames = Convert.ToInt16(item.rawContent[0]);
                        break;
                    case 3:
                        this.macAddress = Convert.ToInt32(item.rawContent[0]);
                        break;
                    case 4:
                        this.baudRate = Convert.ToInt16(item.rawContent[0]);
                        break;
                }
            }
        }
        #endregion 
        #region XML

        //XML File Parsing

        /// <summary>
        /// Parse protocol from XML node.
        /// </summary>
        /// <param name="node">XML node</param>
        internal void ParseProtocolXML(System.Xml.XmlNode node)
        {
            // Every element read with SelectSingleNode(...).InnerText is required. A missing one
            // gives null and throws NullReferenceException. Numbers must be in a form Convert
            // accepts, and booleans must be "True" or "False", which is what GetXMLProtocol
            // writes.
            this.devName = node.SelectSingleNode("DevName").InnerText;
            this.media = (MediaType)Convert.ToInt32(node.SelectSingleNode("Media").InnerText);
            this.password = node.SelectSingleNode("Password").InnerText;
            this.devInstance = Convert.ToInt32(node.SelectSingleNode("DevInstance").InnerText);
            this.seqComms = Convert.ToBoolean(node.SelectSingleNode("SequentialComms").InnerText);

            System.Xml.XmlNode auxXmlNode = node.SelectSingleNode("BACnetIP");
            this.udpPort = Convert.ToUInt16(auxXmlNode.SelectSingleNode("UDPPort").InnerText);
            this.foreignDevice = Convert.ToBoolean(auxXmlNode.SelectSingleNode("ForeignDevice").InnerText);
            this.bbmdIP = auxXmlNode.SelectSingleNode("BBMDIP").InnerText;
            this.registrationTTL = Convert.ToInt16(auxXmlNode.SelectSingleNode("RegistrationTTL").InnerText);
            this.isBBMD = Convert.ToBoolean(auxXmlNode.SelectSingleNode("BBMD").InnerText);
            auxXmlNode = auxXmlNode.SelectSingleNode("BDTTables");
            // The BDT table is replaced, not merged: ParseBDTTables clears _BDTTable first.
            this.ParseBDTTables(auxXmlNode);

            auxXmlNode = node.SelectSingleNode("BACnetMSTP");
            this.maxMasters = Convert.ToInt16(auxXmlNode.SelectSingleNode("MaxMasters").InnerText);
            this.maxInfoFrames = Convert.ToInt16(auxXmlNode.SelectSingleNode("MaxInfoFrames").InnerText);
            this.macAddress = Convert.ToInt32(auxXmlNode.SelectSingleNode("MACAddress").InnerText);
            this.baudRate = Convert.ToInt16(auxXmlNode.SelectSingleNode("Baudrate").InnerText);

            auxXmlNode = node.SelectSingleNode("BACnetDevices");
            // _bacDevices is replaced by a new list, so device positions now follow the XML order.
            // An absent BACnetDevices element gives an empty list.
            _bacDevices = this.ParseBACnetDevices(auxXmlNode);


            auxXmlNode = node.SelectSingleNode("Objects");
            // Objects are appended to _bacObjects without clearing it first, and each one also
            // increments objectsCount.
            this.ParseBACnetObjects(auxXmlNode);
        }
        private List<BACnetDevice> ParseBACnetDevices(System.Xml.XmlNode auxNode)
        {
            if (auxNode == null)
            {
                return new List<BACnetDevice>();
            }
            List<BACnetDevice> auxList = new List<BACnetDevice>();

            foreach (System.Xml.XmlNode node in auxNode.SelectNodes("BACnetDevice"))
            {
                auxList.Add(new BACnetDevice(node));
            }
            return auxList;
        }

        private void ParseBACnetObjects(System.Xml.XmlNode auxNode)
        {
            if (auxNode == null)
            {
                return;
            }

            foreach (System.Xml.XmlNode node in auxNode.SelectNodes("Object"))
            {
                this._bacObjects.Add(new BACNetClientObject(node));
                this.objectsCount++;
            }
        }
        /// <summary>
        /// Each BDTObject child becomes a BacBDTObject. The constructor also receives the parent
        /// BDTTables node.
        /// </summary>
        internal void ParseBDTTables(System.Xml.XmlNode auxNode)
        {
            _BDTTable.Clear();
            foreach(System.Xml.XmlNode node in auxNode.SelectNodes("BDTObject"))
            {
                _BDTTable.Add(new BacBDTObject(auxNode, node));
            }
        }
        //Create the External XML String for Project Export
        /// <summary>
        /// Get protocol attribute in XML format for export project
        /// </summary>
        /// <param name="node"></param>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        internal System.Xml.XmlElement GetXMLProtocol(System.Xml.XmlElement node, System.Xml.XmlDocument xDoc)
        {
            // Writes the same element names and nesting that ParseProtocolXML reads: top-level
            // device settings, then BACnetIP (with BDTTables), BACnetMSTP, BACnetDevices and
            // Objects. Renaming an element on one side without the other breaks project reload.
            // The given node is filled in place and also returned.
            System.Xml.XmlElement auxXMlWrite = xDoc.CreateElement("DevName");
            auxXMlWrite.InnerText = this.devName;
            node.AppendChild(auxXMlWrite);
            auxXMlWrite = xDoc.CreateElement("Media");
            auxXMlWrite.InnerText = ((int)this.media).ToString();
            node.AppendChild(auxXMlWrite);
            auxXMlWrite = xDoc.CreateElement("Password");
            auxXMlWrite.InnerText = this.password;
            node.AppendChild(auxXMlWrite);
            auxXMlWrite = xDoc.CreateElement("DevInstance");
            auxXMlWrite.InnerText = this.devInstance.ToString();
            node.AppendChild(auxXMlWrite);
            auxXMlWrite = xDoc.CreateElement("SequentialComms");
            auxXMlWrite.InnerText = this.seqComms.ToString();
            node.AppendChild(auxXMlWrite);


            auxXMlWrite = xDoc.CreateElement("BACnetIP");

            System.Xml.XmlElement auxNode = xDoc.CreateElement("UDPPort");
            auxNode.InnerText = this.udpPort.ToString();
            auxXMlWrite.AppendChild(auxNode);
            auxNode = xDoc.CreateElement("ForeignDevice");
            auxNode.InnerText = this.foreignDevice.ToString();
            auxXMlWrite.AppendChild(auxNode);
            auxNode = xDoc.CreateElement("BBMDIP");
            auxNode.InnerText = this.bbmdIP;
            auxXMlWrite.AppendChild(auxNode);
            auxNode = xDoc.CreateElement("RegistrationTTL");
            auxNode.InnerText = this.registrationTTL.ToString();
            auxXMlWrite.AppendChild(auxNode);
            auxNode = xDoc.CreateElement("BBMD");
            auxNode.InnerText = this.isBBMD.ToString();
            auxXMlWrite.AppendChild(auxNode);
            auxNode = xDoc.CreateElement("BDTTables");
            System.Xml.XmlElement auxNode2;
            // One BDTObject element per entry, enabled or not, so disabled entries survive a save
            // and reload.
            for(int i = 0; i < this._BDTTable.Count; i++)
            {
                auxNode2 = CreateBDTNode(i, xDoc);
                auxNode.AppendChild(auxNode2);
            }
            auxXMlWrite.AppendChild(auxNode);
            node.AppendChild(auxXMlWrite);

            auxXMlWrite = xDoc.CreateElement("BACnetMSTP");

            auxNode = xDoc.CreateElement("MaxMasters");
            auxNode.InnerText = this.maxMasters.ToString();
            auxXMlWrite.AppendChild(auxNode);
            auxNode = xDoc.CreateElement("MaxInfoFrames");
            auxNode.InnerText = this.maxInfoFrames.ToString();
            auxXMlWrite.AppendChild(auxNode);
            auxNode = xDoc.CreateElement("MACAddress");
            auxNode.InnerText = this.macAddress.ToString();
            auxXMlWrite.AppendChild(auxNode);
            auxNode = xDoc.CreateElement("Baudrate");
            auxNode.InnerText = this.baudRate.ToString();
            auxXMlWrite.AppendChild(auxNode);
            node.AppendChild(auxXMlWrite);

            auxXMlWrite = xDoc.CreateElement("BACnetDevices");
            foreach(BACnetDevice device in this._bacDevices)
            {
                auxXMlWrite.AppendChild(device.ToXml(xDoc));
            }
            node.AppendChild(auxXMlWrite);

            auxXMlWrite = xDoc.CreateElement("Objects");
            System.Xml.XmlElement element;
            for (int i = 0; i < this._bacObjects.Count; i++)
            {
                element = CreateObjectNode(i, xDoc);
                auxXMlWrite.AppendChild(element);
            }
            node.AppendChild(auxXMlWrite);
            
            return node;
        }

      
        private System.Xml.XmlElement CreateBDTNode(int i, System.Xml.XmlDocument xDoc)
        {
            System.Xml.XmlElement auxNode = xDoc.CreateElement("BDTObject");
            auxNode.SetAttribute("Enabled", this._BDTTable[i].Enabled.ToString());
            auxNode.SetAttribute("IP", this._BDTTable[i].Ip);
            auxNode.SetAttribute("Port", this._BDTTable[i].Port.ToString());
            auxNode.SetAttribute("Mask", this._BDTTable[i].Mask);
            auxNode.SetAttribute("Description", this._BDTTable[i].Description);
            return auxNode;
        }

        /// <summary>
        /// Serialises one object into an Object element. Both idxConfig and idxExternal are written
        /// from ConfigID. IdxOperations and IdxFilters are "index,flag" pairs separated by ';',
        /// with flag 1 for inverted. Example: operations 3 (not inverted) and 7 (inverted) give
        /// "3,0;7,1". An empty list gives an empty string. ObjectID is recomputed from Type and
        /// BacInstance at write time instead of taken from the stored ObjectId.
        /// </summary>
        internal System.Xml.XmlElement CreateObjectNode(int i, System.Xml.XmlDocument xDoc)
        {
            System.Xml.XmlElement auxNode = xDoc.CreateElement("Object");
            auxNode.SetAttribute("ID", this._bacObjects[i].ConfigID.ToString());

            System.Xml.XmlElement element7 = xDoc.CreateElement("idxConfig");
            element7.InnerText = this._bacObjects[i].ConfigID.ToString();
            auxNode.AppendChild(element7);
            element7 = xDoc.CreateElement("idxExternal");
            element7.InnerText = this._bacObjects[i].ConfigID.ToString();
            auxNode.AppendChild(element7);
            element7 = xDoc.CreateElement("IdxOperations");
            string tempString = "";
            for (int j = 0; j < this._bacObjects[i].OperationIDs.Count; j++)
            {
                tempString += this._bacObjects[i].OperationIDs[j].ConversionIndex.ToString();
                if (this._bacObjects[i].OperationIDs[j].IsInverted)
                {
                    tempString += ",1";
                }
                else { tempString += ",0"; }

                // The separator goes only between pairs, so the string has no trailing ';'.
                if (j != this._bacObjects[i].OperationIDs.Count - 1)
                {
                    tempString += ";";
                }
            }
            element7.InnerText = tempString;
            auxNode.AppendChild(element7);

            element7 = xDoc.CreateElement("IdxFilters");
            tempString = "";
            for (int j = 0; j < this._bacObjects[i].FilterIDs.Count; j++)
            {
                tempString += this._bacObjects[i].FilterIDs[j].ConversionIndex.ToString();
                if (this._bacObjects[i].FilterIDs[j].IsInverted)
                {
                    tempString += ",1";
                }
                else { tempString += ",0"; }

                if (j != this._bacObjects[i].FilterIDs.Count - 1)
                {
                    tempString += ";";
                }

            }
            element7.InnerText = tempString;
            auxNode.AppendChild(element7);

            element7 = xDoc.CreateElement("BACType");
            element7.InnerText = ((int)this._bacObjects[i].Type).ToString();
            auxNode.AppendChild(element7);
            element7 = xDoc.CreateElement("BACInstance");
            element7.InnerText = this._bacObjects[i].BacInstance.ToString();
            auxNode.AppendChild(element7);
            element7 = xDoc.CreateElement("ObjectID");
            element7.InnerText = JalvirixBACnet.GetObjectID(this._bacObjects[i].Type, this._bacObjects[i].BacInstance).ToString();
            auxNode.AppendChild(element7);
            element7 = xDoc.CreateElement("DeviceIndex");
            element7.InnerText = this._bacObjects[i].DeviceIndex.ToString();
            auxNode.AppendChild(element7);
            element7 = xDoc.CreateElement("Param");
            element7.InnerText = this._bacObjects[i].Param.ToString();
            auxNode.AppendChild(element7);
            element7 = xDoc.CreateElement("Active");
            element7.InnerText = this._bacObjects[i].Enabled.ToString();
            auxNode.AppendChild(element7);

            // The three flags are stored as attributes of one Virtual element, as "True"/"False"
            // text.
            element7 = xDoc.CreateElement("Virtual");
            element7.SetAttribute("Status", this._bacObjects[i].IsVirtual.ToString());
            element7.SetAttribute("Fixed", this._bacObjects[i].IsFixed.ToString());
            element7.SetAttribute("General", this._bacObjects[i].IsGeneral.ToString());
            auxNode.AppendChild(element7);

            return auxNode;
        }
        #endregion 
        //GUI methods

        /// <summary>
        /// Adds a row to the DataGridView
        /// </summary>
        /// <param name="row">Row of the DataGridView</param>
        /// <param name="i">Value of the row</param>
        internal void PopulateRow(ref DataGridViewRow row, int i)
        {
            // Builds the four cells in column order. The first holds ConfigID + 1, a 1-based
            // number that CheckThisRow, SaveThisRow and AutoEnumRegisters turn back into a list
            // index by subtracting 1. The row header shows the raw 0-based ConfigID. For fixed
            // objects the device, type and instance cells are read-only.
            DataGridViewCell textCell = new DataGridViewTextBoxCell();
            DataGridViewComboBoxCell comboCell = new DataGridViewComboBoxCell();
            DataGridViewOptionsButtonCell cellButton = new DataGridViewOptionsButtonCell();

            row.HeaderCell.Value = this._bacObjects[i].ConfigID.ToString();
            textCell.Value = (this._bacObjects[i].ConfigID + 1).ToString();
            textCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(textCell);

            comboCell = new DataGridViewComboBoxCell();
            comboCell.DropDownWidth = 50;
            comboCell = AddDevicesToCombo(comboCell);
            comboCell.FlatStyle = FlatStyle.Flat;
            comboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            // DeviceIndex -1 shows as "-", the last combo item. Any other index must be a valid
            // position in _bacDevices or the lookup throws.
            comboCell.Value = this.GetDeviceIndexValue(this._bacObjects[i]);
            row.Cells.Add(comboCell);
            comboCell.ReadOnly = false;
            if (_bacObjects[i].IsFixed)
            {
                comboCell.ReadOnly = true;
            }




            comboCell = new DataGridViewComboBoxCell();
            comboCell = JalvirixBACnet.PopulateTypesComboBox(comboCell,true);
            comboCell.FlatStyle = FlatStyle.Flat;
            comboCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
            comboCell.Value = JalvirixBACnet.ParseBacTypeString(this._bacObjects[i].Type);
            row.Cells.Add(comboCell);
            comboCell.ReadOnly = false;
            if (_bacObjects[i].IsFixed)
            {
                comboCell.ReadOnly = true;
            }



            cellButton = new DataGridViewOptionsButtonCell();
            // Clicking the instance button marks the cell through Tag and raises
            // AutoEnumRegistersHandler. The sender is an AutoEnumStruct with start 0, step 1 and
            // upper limit MAX_BACINSTANCE, and the button's event args are passed along. A handler
            // is expected to collect the actual numbers and call AutoEnumRegisters.
            cellButton.ButtonClickHandler = delegate (object o, OptionsButton.OptionsButtonEventArgs e)
            {
                cellButton.Tag = true;
                this.AutoEnumRegistersHandler(new AutoEnumStruct()
                {
                    Increment = 1,
                    StartIndex = 0,
                    MaxValue = ExternalBacNet.MAX_BACINSTANCE

                }, e);
            };
            
            cellButton.Value = JalvirixBACnet.GetInstanceString(this._bacObjects[i].BacInstance);
            cellButton.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(cellButton);
            if (_bacObjects[i].IsFixed)
                {
                cellButton.ReadOnly = true;
            }

        }

        /// <summary>
        /// Create a new BACnetObject
        /// </summary>
        /// <param name="idxConfig">ID</param>
        /// <param name="idxExternal">ID</param>
        /// <param name="devIndex">Device index</param>
        /// <param name="type">BacType</param>
        /// <param name="bacInstance">BACNet instance</param>
        /// <param name="emptyBacInstance">Instance is a -</param>
        /// <param name="isVirtual">Is a virtual signal</param>
        /// <param name="isFixed">Is fixed object</param>
        /// <param name="isGeneral">Is general error object</param>
        internal void CreateBACnetObject(int idxConfig, int idxExternal, int devIndex, BacnetType type, int bacInstance = -1,bool emptyBacInstance = false,bool isVirtual = false,bool isFixed = false, bool isGeneral = false)
        {

            // Builds one client object and appends it to _bacObjects. Param is set to 85 and
            // ConversionId to 255. With ConversionId 255, CreateObjectsXBLNode leaves out XBL tag
            // 4 for the object. The filter and operation lists start empty.
            BACNetClientObject auxObj = new BACNetClientObject();
            auxObj.ConfigID = (short)idxConfig;
            auxObj.ExternalID = (short)idxExternal;
            // Instance rules: -1 with emptyBacInstance stores -1 (no instance). -1 alone takes one
            // more than the highest instance already used by this type. Any other value is stored
            // as given. Example: existing instances 0, 3 and 4 of the same type give 5, and a type
            // with no objects yet gives 0.
            if (bacInstance == -1 && emptyBacInstance)
            {
                auxObj.BacInstance = -1;
    
            }
            else if (bacInstance == -1)
            {

                int max = -1;
                foreach (BACNetClientObject b in this._bacObjects)
                {
                    if ((b.Type == type) && (b.BacInstance > max))
                    { max = b.BacInstance; }
                }
                auxObj.BacInstance = max + 1;
                
            }
            else
            {
                auxObj.BacInstance = bacInstance;
            }
            auxObj.DeviceIndex = devIndex;
            auxObj.Type = type;
            // ObjectId is derived from type and instance, so it must be recomputed whenever either
            // one changes, as SaveThisRow and ExtractObjectInfoFromRow do.
            auxObj.ObjectId = JalvirixBACnet.GetObjectID(type, auxObj.BacInstance);
            auxObj.Param = 85;
            auxObj.FilterIDs = new List<ConversionId>();
            auxObj.OperationIDs = new List<ConversionId>();
            auxObj.ConversionId = (short)255;
            auxObj.IsVirtual = isVirtual;
            auxObj.IsFixed = isFixed;
            auxObj.IsGeneral = isGeneral;

                 
            this._bacObjects.Add(auxObj);
        }

        /// <summary>
        /// Moves a row up or down
        /// </summary>
        /// <param name="index">Moving position</param>
        /// <param name="move">Direction of movement (up or down)</param>
        internal void MoveRowByOne(int index, SignalsMove move)
        {
            // Swaps two neighbouring objects and their ConfigID/ExternalID so that the ids keep
            // matching list positions. Example: moving index 2 down, the object with id 2 becomes
            // id 3, the object with id 3 becomes id 2, and then their slots swap. The caller must
            // keep index + 1 in range for a move down and index greater than 0 for a move up.
            // Unlike most methods here, this one changes the objects in place.
            if (move == SignalsMove.MOVE_DOWN)
            {
                this._bacObjects[index].ConfigID += 1;
                this._bacObjects[index].ExternalID += 1;
                this._bacObjects[index + 1].ConfigID -= 1;
                this._bacObjects[index + 1].ExternalID -= 1;
                this._bacObjects.SwapListItems(index, index + 1);
                
            }
            else
            {
                this._bacObjects[index].ConfigID -= 1;
                this._bacObjects[index].ExternalID -= 1;
                this._bacObjects[index - 1].ConfigID += 1;
                this._bacObjects[index - 1].ExternalID += 1;
                this._bacObjects.SwapListItems(index, index - 1);
            }


        }

        /// <summary>
        /// -1 maps to "-", matching the extra combo item that AddDevicesToCombo appends.
        /// </summary>
        private string GetDeviceIndexValue(BACNetClientObject bacObject)
        {
            if(bacObject.DeviceIndex == -1)
            {
                return "-";
            }
            return _bacDevices[bacObject.DeviceIndex].Name;
        }
        /// <summary>
        /// Items follow _bacDevices order, and "-" is always last. The combo value is a device
        /// name, which GetIndexFromDeviceName turns back into a position.
        /// </summary>
        private DataGridViewComboBoxCell AddDevicesToCombo(DataGridViewComboBoxCell cellCombo)
        {
            foreach(BACnetDevice device in _bacDevices)
            {
                cellCombo.Items.Add(device.Name);
            }
            cellCombo.Items.Add("-");
            return cellCombo;
        }

        /// <summary>
        /// Returns false both for an object without a device (-1) and for one whose device is
        /// disabled. Any other index must be within _bacDevices.
        /// </summary>
        internal bool IsEnabledDevice(BACNetClientObject bacObject)
        {
            int index = bacObject.DeviceIndex;
            if (index == -1)
            {
                return false;
            }
            if(!_bacDevices[index].Enabled)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Get the protocol form name.
        /// </summary>
        /// <returns>Protocol form name</returns>
        public override string GetTabName()
        {
            return this._myTabName;
        }

        /// <summary>
        /// Get the protocol prefix.
        /// </summary>
        /// <returns>Protocol Prefix</returns>
        public override string GetPrefix()
        {
            return this._myPrefix;
        }

        //Response to cell value changes.
        public override DataGridViewRow CheckThisRow(DataGridViewRow dataGridViewRow, int indexChanged, ref bool isCorrect)
        {
            int instance = 0;
            // The hidden index cell is 1-based, so subtracting 1 gives the _bacObjects position. A
            // fixed object is only valid while its instance cell reads "-". Any other object needs
            // an integer from 0 to 0x3FFFFF. This method only ever clears isCorrect and never sets
            // it to true, so the caller's starting value decides the result when nothing fails.
            // The row is returned unchanged.
            int index = Convert.ToInt32(dataGridViewRow.Cells[this.COL_INDEX].Value.ToString()) - 1;
            if (_bacObjects[index].IsFixed)
            {
                if(dataGridViewRow.Cells[this.COL_INSTANCE].Value.ToString()!="-")
                {
                    isCorrect = false;
                }
            }
            else
            {
                if (!(int.TryParse(dataGridViewRow.Cells[this.COL_INSTANCE].Value.ToString(), out instance) && instance >= 0 && instance <= 0x3FFFFF))
                {
                    isCorrect = false;
                }
            }
                return dataGridViewRow;
        }

        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
            // Writes a validated grid row back into _bacObjects[rowIndex]. ConfigID and ExternalID
            // come from the 1-based index cell minus 1. The instance cell "-" becomes -1, the
            // device name goes back to a position (unknown names give -1), and ObjectId is
            // recomputed from the new type and instance.
            BACNetClientObject auxObj = new BACNetClientObject(this._bacObjects[rowIndex]);
            auxObj.ConfigID = (short)(Convert.ToInt32(tempDataRow.Cells[this.COL_INDEX].Value.ToString()) - 1);
            auxObj.ExternalID = auxObj.ConfigID;
            auxObj.Type = (BacnetType)JalvirixBACnet.ParseBacType(tempDataRow.Cells[this.COL_TYPE].Value.ToString());
            if (tempDataRow.Cells[this.COL_INSTANCE].Value.ToString() == "-")
            {
                auxObj.BacInstance = -1;
            }
            else
            {
                auxObj.BacInstance = Convert.ToInt32(tempDataRow.Cells[this.COL_INSTANCE].Value.ToString());
            }
               
            auxObj.ObjectId = JalvirixBACnet.GetObjectID(auxObj.Type, auxObj.BacInstance);
            auxObj.DeviceIndex = this.GetIndexFromDeviceName(tempDataRow.Cells[this.COL_DEVINDEX].Value.ToString());
            this._bacObjects[rowIndex] = auxObj;
        }
        /// <summary>
        /// Check bacnet params before save or run
        /// </summary>
        internal bool CheckBACnetParams(bool isDHCP)
        {
            return true;
        }

        /// <summary>
        /// The first device with an exactly equal name wins, so duplicate names always resolve to
        /// the lower position. "-" and unknown names both give -1.
        /// </summary>
        private int GetIndexFromDeviceName(string devName)
        {
            if(devName == "-")
            {
                return -1;
            }
            for(int i = 0; i < _bacDevices.Count; i++)  
            {
                if(_bacDevices[i].Name == devName)
                {
                    return (short)i;
                }
            }
            return -1;
        }

        internal string CheckProjectObjects(BACNetClientObject kNXComObject, ref int firstError)
        {
            return "0";
        }

        public override bool GetWriteEnabled(int index)
        {
            // Virtual objects and objects JalvirixBACnet classes as outputs report false.
            // Everything else reports true.
            if(this._bacObjects[index].IsVirtual ||  
               JalvirixBACnet.ObjectIsOutput(this._bacObjects[index]))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Adds increment to ConfigID and ExternalID of every object after position offset.
        /// Example: with 6 objects, offset 2 and increment 1 renumber positions 3, 4 and 5 from 3,
        /// 4, 5 to 4, 5, 6. A negative increment lowers them instead. The cast to short wraps
        /// values above 32767.
        /// </summary>
        internal void IncrementIdxConfig(int offset, int increment = 1)
        {
            for(int i = offset+1; i<_bacObjects.Count; i++)
            {
                int newConfigId = (this._bacObjects[i].ConfigID + increment);
                BACNetClientObject tempObject = new BACNetClientObject(this._bacObjects[i]);
                tempObject.ConfigID = (short)newConfigId;
                tempObject.ExternalID = (short)newConfigId;
                this._bacObjects[i] = tempObject;
            }
        }

        /// <summary>
        /// Builds a new object from a grid row in which the BACnet columns start offsetColumn cells
        /// to the right. ConfigID and ExternalID both take offsetCfgId. The second-to-last cell
        /// holds a conversion string that is parsed twice: once for filters and once for
        /// operations, told apart by the second flag. isError wins over isCommonVirtual. Error
        /// objects are fixed and virtual, common-virtual ones are fixed, virtual and general, and
        /// all others have no flags.
        /// </summary>
        internal BACNetClientObject ExtractObjectInfoFromRow(DataGridViewRow row, int offsetColumn = 0, int offsetCfgId = 0, bool isError = false, bool isCommonVirtual = false)
        {
            BACNetClientObject auxObj = new BACNetClientObject();
            auxObj.ConfigID = (short)offsetCfgId;
            auxObj.ExternalID = auxObj.ConfigID;
            auxObj.DeviceIndex = this.GetIndexFromDeviceName(row.Cells[this.COL_DEVINDEX + offsetColumn].Value.ToString());
            auxObj.Type = (BacnetType)JalvirixBACnet.ParseBacType(row.Cells[this.COL_TYPE + offsetColumn].Value.ToString());
            auxObj.BacInstance = JalvirixBACnet.ParseBacInstance(row.Cells[this.COL_INSTANCE + offsetColumn].Value.ToString());
            auxObj.ObjectId = JalvirixBACnet.GetObjectID(auxObj.Type, auxObj.BacInstance);
            auxObj.Param = 85;
            auxObj.FilterIDs = JalvirixConversion.ConvertStringToConversion(false, true, row.Cells[row.Cells.Count - 2].Value.ToString());
            auxObj.OperationIDs = JalvirixConversion.ConvertStringToConversion(false, false, row.Cells[row.Cells.Count - 2].Value.ToString());
            auxObj.ConversionId = 255;
            if (isError)
            {
                auxObj.IsFixed = true;
                auxObj.IsVirtual = true;
                auxObj.IsGeneral = false;

            }
            else if(isCommonVirtual)
            {
                auxObj.IsFixed = true;
                auxObj.IsVirtual = true;
                auxObj.IsGeneral = true;
            }
            else
            {
                auxObj.IsFixed = false;
                auxObj.IsVirtual = false;
                auxObj.IsGeneral = false;
            }
            
            return auxObj;
        }

        /// <summary>
        /// Adds the three editable columns, shifted by offset. The hidden index column is not
        /// added.
        /// </summary>
        internal void GetVisibleColumns(List<int> visibleCols, int offset)
        {
            visibleCols.Add(this.COL_DEVINDEX + offset);
            visibleCols.Add(this.COL_TYPE + offset);
            visibleCols.Add(this.COL_INSTANCE + offset);
        }
       

        /// <summary>
        /// Method to create the external node to add to the XBL (external node).
        /// </summary>
        /// <returns>value if node is create correctly or not</returns>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            
            {
                // Builds the external XBL node (id 12) from the current fields and enabled lists
                // in a fixed tag order. The tags are 1 name, 2 media, 3 password, 4 instance, then
                // 5 (IP) or 6 (MS/TP), 7 sequential comms, 8 devices and 9 objects.
                // MountDevicesArray and SortBACObjectsArray must have run first. Any exception,
                // such as an unparsable BBMD address, is logged, externalNode is set to null, a
                // resource message is returned, and the result is false.
                messageError = "";
                try
                {
                    //External Node ID 12
                    externalNode = new XblNode(12, 0, null, true);

                    //Device name. Tag ID 1
                    byte[] tempByteArray = XBLParser.ConvertStringToByteArrayFixLen(this.devName, MAX_LENGTH_STRING, 65);
                    XblNode tempNode = new XblNode(1, (uint)tempByteArray.Length, tempByteArray);
                    externalNode.Items.Add(tempNode);

                    //Media. Tag ID 2
                    byte[] tempByte = new byte[1];
                    // Media is written as one byte holding the enum's numeric value.
                    tempByte[0] = Convert.ToByte((int)this.media);
                    tempNode = new XblNode(2, 1, tempByte);
                    externalNode.Items.Add(tempNode);

                    //Password. Tag ID  3
                    tempByteArray = XBLParser.ConvertStringToByteArrayNull(this.password, MAX_LENGTH_PWD, 21);
                    tempNode = new XblNode(3, (uint)tempByteArray.Length, tempByteArray);
                    externalNode.Items.Add(tempNode);

                    //Instance. Tag ID 4
                    byte[] tempInstance = BitConverter.GetBytes(XBLParser.ReverseBytes((uint)this.devInstance));
                    XblNode tempNode2 = new XblNode(4, 4, tempInstance);
                    externalNode.Items.Add(tempNode2);



                    //Now, BACnet IP Node. Tag ID 5 or MSTP node Tag ID 6
                    if (this.media == MediaType.IP)
                    {
                        //Here we generate the BACNet IP Node
                        XblNode bacnetIPNode = CreateBACNetIpNode();
                        externalNode.Items.Add(bacnetIPNode);
                    }
                    else if (media == MediaType.MSTP)
                    {
                        XblNode bacnetMSTPNode = CreateBACNetMSTPNode();
                        externalNode.Items.Add(bacnetMSTPNode);
                    }

                    //Seq comms. Tag ID 7
                    tempByte = new byte[1];
                    tempByte[0] = Convert.ToByte(this.seqComms);
                    tempNode = new XblNode(7, 1, tempByte);
                    externalNode.Items.Add(tempNode);

                    // The devices and objects sub-nodes return null when their enabled lists are
                    // empty, and are then left out.
                    XblNode devicesNode = CreateDevicesXBLNode();
                    if (devicesNode != null)
                    {
                        externalNode.Items.Add(devicesNode);
                    }

                    XblNode objectsNode = CreateObjectsXBLNode();
                    if (objectsNode != null)
                    {
                        externalNode.Items.Add(objectsNode);
                    }
                    return true;

                }
                catch (Exception ex)
                {
                    JalvirixLog.WriteError(ex);
                    externalNode = null;
                    messageError = Resources.error_createExternalXBLNode;
                    return false;
                }
            }
        }

        /// <summary>
        /// Builds tag 9: an XBL array with one entry per enabled object, in the sorted order that
        /// the device index ranges refer to. Returns null when there are no enabled objects.
        /// </summary>
        private XblNode CreateObjectsXBLNode()
        { 
            XblNode auxNode = new XblNode(9, 0, null, true);
            XblArray auxArray = new XblArray(1, 0, null, true, this._enabledBacObjects.Count);
            for (int i = 0; i < this._enabledBacObjects.Count; i++)
            {
                auxArray.items[i] = new List<XblElement>();
                // -- Tag ID 1 --
                byte[] tempByte = new byte[9];
                byte[] tempByte2 = BitConverter.GetBytes(JalvirixBACnet.GetObjectID(this._enabledBacObjects[i].Type, this._enabledBacObjects[i].BacInstance));
                Array.Reverse(tempByte2);
                Buffer.BlockCopy(tempByte2, 0, tempByte, 0, 4);
                tempByte2 = BitConverter.GetBytes(85);
                Array.Reverse(tempByte2);
                Buffer.BlockCopy(tempByte2, 0, tempByte, 4, 4);
                Buffer.BlockCopy(BitConverter.GetBytes(this._enabledBacDevices[this._enabledBacObjects[i].DeviceIndex].WritePriority), 0, tempByte, 8, 1);
                XblNode tempNode = new XblNode(1, (uint)tempByte.Length, tempByte);
                auxArray.items[i].Add(tempNode);


                // -- Tag ID 2 --
                tempByte = new byte[2];
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)this._enabledBacObjects[i].ExternalID)), 0, tempByte, 0, 2);
                if (tempByte[0] == 00)
                {
                    tempByte[0] = tempByte[1];
                    Array.Resize(ref tempByte, 1);
                }
                XblNode tempNode2 = new XblNode(2, (uint)tempByte.Length, tempByte);
                auxArray.items[i].Add(tempNode2);


                // -- Tag ID 3 --
                tempByte = new byte[2];
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)this._enabledBacObjects[i].ConfigID)), 0, tempByte, 0, 2);
                if (tempByte[0] == 00)
                {
                    tempByte[0] = tempByte[1];
                    Array.Resize(ref tempByte, 1);
                }
                XblNode tempNode3 = new XblNode(3, (uint)tempByte.Length, tempByte);
                auxArray.items[i].Add(tempNode3);

                // 255 means no conversion, so tag 4 is written only for other values, as one byte.
                if (this._enabledBacObjects[i].ConversionId != 255)
                {
                    // -- Tag ID 4 --
                    tempByte = new byte[1];
                    tempByte[0] = BitConverter.GetBytes(this._enabledBacObjects[i].ConversionId)[0];
                    XblNode tempNode4 = new XblNode(4, 1, tempByte);
                    auxArray.items[i].Add(tempNode4);
                }

                XBLParser.UpdateArrayLenghtAndData(ref auxArray, i);
            }
            //All objects parsed. We just need to add the array.
            if(this._enabledBacObjects.Count > 0)
            {
                auxNode.Items.Add(auxArray);
                return auxNode;
            }
            return null;
        }

        /// <summary>
        /// Builds tag 8: one array entry per enabled device holding the address struct (tag 1) and
        /// config struct (tag 2). Tag 3 (error object id) is added only when ErrExternalID is not
        /// -1. Tag 4 (COV keep-alive) is added only for the COV and CONV_UNCONF read types. Tag 5
        /// (inter-frame time) is always added. Returns null when no device is enabled.
        /// </summary>
        private XblNode CreateDevicesXBLNode()
        {
            /*
               External Devices node --> Array        
                   Device address struct ---> Tag ID 1             
            */

            XblNode auxNode = new XblNode(8, 0, null, true);
            XblArray auxArray = new XblArray(1, 0, null, true, this._enabledBacDevices.Count);
            if(this._enabledBacDevices.Count == 0)
            {
                return null;
            }
            for (int i = 0; i < this._enabledBacDevices.Count; i++)
            {
                auxArray.items[i] = new List<XblElement>();
                XblNode nodeDevice = GetDeviceAddressStruct(this._enabledBacDevices[i]);
                auxArray.items[i].Add(nodeDevice);

                XblNode confXblNode = GetDeviceConfigStruct(this._enabledBacDevices[i]);
                auxArray.items[i].Add(confXblNode);

                if (this._enabledBacDevices[i].ErrExternalID != -1)
                {
                    // -- Tag ID 3 --
                    byte[] tempByte = new byte[2];
                    // Same leading-zero trimming as the object ids: 00 07 is sent as 07.
                    Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)this._enabledBacDevices[i].ErrExternalID)), 0, tempByte, 0, 2);
                    if (tempByte[0] == 00)
                    {
                        tempByte[0] = tempByte[1];
                        Array.Resize(ref tempByte, 1);
                    }
                    XblNode tempNode3 = new XblNode(3, (uint)tempByte.Length, tempByte);
                    auxArray.items[i].Add(tempNode3);

                }
                //KeepAlive COV. Tag ID 4
                if(this._enabledBacDevices[i].ReadType == BacDeviceReadType.COV || this._enabledBacDevices[i].ReadType == BacDeviceReadType.CONV_UNCONF)
                {
                    byte[] tempByte = JalvirixXBL.CreateXBLTagData((ushort)this._enabledBacDevices[i].KeepAliveCOV, true, true, 1);
                    XblNode intNode = new XblNode(4, (uint)tempByte.Length, tempByte);
                    auxArray.items[i].Add(intNode);
                }

                //Inter-Interval. Tag ID 5
                byte[] tempInterval = JalvirixXBL.CreateXBLTagData((uint)this._enabledBacDevices[i].TimeInterFrame, true, true, 1);
                XblNode tempNode2 = new XblNode(5, (uint)tempInterval.Length, tempInterval);
                auxArray.items[i].Add(tempNode2);


                XBLParser.UpdateArrayLenghtAndData(ref auxArray, i);

                
            }

            auxNode.Items.Add(auxArray);
            return auxNode;
        }

        /// <summary>
        /// Tag 2 is 9 bytes. Byte 0 is the low byte of ReadType. Bytes 1-4 are LifeTimeCOV
        /// multiplied by 60, with the BitConverter bytes reversed. Bytes 5-6 are IndexFirst, and
        /// bytes 7-8 the object count IndexLast - IndexFirst + 1. Example: IndexFirst 2 and
        /// IndexLast 4 give a count of 3. Both values come from SortBACObjectsArray.
        /// </summary>
        private XblNode GetDeviceConfigStruct(BACnetDevice device)
        {
            byte[] tempByte = new byte[9];


            Buffer.BlockCopy(BitConverter.GetBytes((int)device.ReadType), 0, tempByte, 0, 1);
            byte[] tempLifetimeCOV = BitConverter.GetBytes(device.LifeTimeCOV * 60);
            Array.Reverse(tempLifetimeCOV);
            Buffer.BlockCopy(tempLifetimeCOV, 0, tempByte, 1, 4);
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)device.IndexFirst)), 0, tempByte, 5, 2);
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)(device.IndexLast - device.IndexFirst+1))), 0, tempByte, 7, 2);


            return new XblNode(2, (uint)tempByte.Length, tempByte);
        }
        /// <summary>
        /// Tag 1 is 16 bytes. Byte 0 is 0 for a global recipient and 1 otherwise. Bytes 1-4 hold
        /// the device object ID for RecipientInstance, with the BitConverter bytes reversed. Bytes
        /// 5-6 hold the network number. Byte 7 is the address length, and bytes 8-15 the address
        /// padded with zeros. For a global recipient no switch case matches, so bytes 7-15 stay
        /// zero.
        /// </summary>
        private XblNode GetDeviceAddressStruct(BACnetDevice device)
        {
            byte[] tempByte = new byte[16];
            if(device.RecipientType == BacRecipientType.GLOBAL)
            {
                Buffer.BlockCopy(BitConverter.GetBytes((int)0), 0, tempByte, 0, 1);
            }
            else
            {
                Buffer.BlockCopy(BitConverter.GetBytes((int)1), 0, tempByte, 0, 1);
            }
            byte[] instance = BitConverter.GetBytes(JalvirixBACnet.GetObjectID(BacnetType.DEV, device.RecipientInstance));
            Array.Reverse(instance);
            Buffer.BlockCopy(instance, 0, tempByte, 1, 4);

            //Network number: if it's global, it's disregarder. Set to 65535
            if(device.RecipientType == BacRecipientType.GLOBAL)
            {
                // A global recipient always gets FF FF here, whatever RecipientNetworkNumber
                // holds.
                Buffer.BlockCopy(new byte[] { 255, 255 }, 0, tempByte, 5, 2);
            }
            else
            {
                byte[] tempNetNum = BitConverter.GetBytes((ushort)device.RecipientNetworkNumber);
                Array.Reverse(tempNetNum);
                Buffer.BlockCopy(tempNetNum, 0, tempByte, 5, 2);
            }
            byte[] tempAddress;
            byte[] tempAddressTmp;
            switch (device.RecipientType)
            {
                case BacRecipientType.DEVICE:
                    {
                        // A device recipient is addressed by instance only, so the length byte and
                        // all eight address bytes are filled with 255.
                        Buffer.BlockCopy(new byte[] { 255, 255, 255, 255, 255, 255, 255, 255, 255 }, 0, tempByte, 7, 9);
                        break;
                    }
                    case BacRecipientType.ADDRESS_IP:
                        {
                        //4Bytes for the IP, and 2 bytes for the port
                        tempAddress = JalvirixUtils.TypeUtils.IpPortToByteArray(device.RecipientAddressIP, device.RecipientAddressPort);
                        // The length byte is the low byte of the array length (6 for an IPv4
                        // address plus port). Buffer.BlockCopy throws if the address is longer
                        // than the 8-byte buffer.
                        Buffer.BlockCopy(BitConverter.GetBytes(tempAddress.Length), 0, tempByte, 7, 1);
                            tempAddressTmp = new byte[8];
                            Buffer.BlockCopy(tempAddress, 0, tempAddressTmp, 0, tempAddress.Length);
                            Buffer.BlockCopy(tempAddressTmp, 0, tempByte, 8, 8);
                            break;
                        }
                case BacRecipientType.ADDRESS_MSTP:
                    {
                        tempAddress = BitConverter.GetBytes(device.RecipientAddressMSTP);
                        // The length is fixed at 1, so only the first byte of RecipientAddressMSTP
                        // counts. The rest of its BitConverter bytes are copied but lie beyond the
                        // stated length.
                        Buffer.BlockCopy(BitConverter.GetBytes(1), 0, tempByte, 7, 1);
                        tempAddressTmp = new byte[8];
                        Buffer.BlockCopy(tempAddress, 0, tempAddressTmp, 0, tempAddress.Length);
                        Buffer.BlockCopy(tempAddressTmp, 0, tempByte, 8, 8);
                        break;
                    }
                case BacRecipientType.ADDRESS_OTHER:
                    {
                        tempAddress = device.RecipientOtherAddress;
                        Buffer.BlockCopy(BitConverter.GetBytes(tempAddress.Length), 0, tempByte, 7, 1);
                        tempAddressTmp = new byte[8];
                        Buffer.BlockCopy(tempAddress, 0, tempAddressTmp, 0, tempAddress.Length);
                        Buffer.BlockCopy(tempAddressTmp, 0, tempByte, 8, 8);
                        break;
                    }

            }
            

            return new XblNode(1, (uint)tempByte.Length, tempByte);
        }

        /// <summary>
        /// Builds tag 5 in the same order UpdateBacNetIPFromXBL reads: port (1), foreign-device
        /// flag (2), BBMD address (3), registration TTL (4), BBMD flag (5), and optionally the BDT
        /// (6). IPAddress.Parse throws on an invalid or empty bbmdIP. CreateExternalXBLNode's catch
        /// turns that into a false result.
        /// </summary>
        private XblNode CreateBACNetIpNode()
        {
            //BACNet IP Node ( Tag ID 5)
            XblNode bacnetIPNode = new XblNode(5, 0, null, true);

            //UDP Port ( Tag ID 1) (2 Bytes)
            XblNode tempNode2 = new XblNode(1, 2, BitConverter.GetBytes(XBLParser.ReverseBytes(this.udpPort)));
            bacnetIPNode.Items.Add(tempNode2);

            //Foreign Device  ( Tag ID 2) (1 Byte)
            byte[] tempByte = new byte[1];
            tempByte[0] = Convert.ToByte(this.foreignDevice);
            XblNode tempNode3 = new XblNode(2, 1, tempByte);
            bacnetIPNode.Items.Add(tempNode3);

            //BBMD IP  ( Tag ID 3) (4 Bytes)
            IPAddress auxIP = IPAddress.Parse(this.bbmdIP);
            // An IPv4 address gives exactly the 4 bytes the length field declares. An IPv6 address
            // would give 16 bytes against a declared length of 4.
            XblNode tempNode4 = new XblNode(3, 4, auxIP.GetAddressBytes());
            bacnetIPNode.Items.Add(tempNode4);

            //Registration TTL  ( Tag ID 4) (2 Bytes)
            XblNode tempNode5 = new XblNode(4, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)this.registrationTTL)));
            bacnetIPNode.Items.Add(tempNode5);

            //BBMD  ( Tag ID 5) (1 Byte)
            byte[] tempByte2 = new byte[1];
            tempByte2[0] = Convert.ToByte(this.isBBMD);
            XblNode tempNode6 = new XblNode(5, 1, tempByte2);
            bacnetIPNode.Items.Add(tempNode6);

            // The BDT is written only when the device is a BBMD and has entries. The payload is
            // always 80 bytes, ten per slot: 4 IP, 2 port, 4 mask. An entry keeps the slot of its
            // table position, so a disabled entry leaves its ten bytes zero instead of shifting
            // later entries forward. Example: entry 2 starts at byte 20, its port at 24 and its
            // mask at 26.
            if (this.isBBMD &&_BDTTable.Count > 0)
            {
                byte[] tempByte3 = new byte[(80)];
                int spacing = 10;
                //Just add enabled ones:
                for (int i = 0; i < this._BDTTable.Count; i++)
                {
                   
                    if (this._BDTTable[i].Enabled)
                    {
                        Buffer.BlockCopy(IPAddress.Parse(this._BDTTable[i].Ip).GetAddressBytes(), 0, tempByte3, i * spacing, 4);
                        Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)this._BDTTable[i].Port)), 0, tempByte3, (i * spacing + 4), 2);
                        Buffer.BlockCopy(IPAddress.Parse(this._BDTTable[i].Mask).GetAddressBytes(), 0, tempByte3, (i * spacing + 6), 4);
                    }
                }
                XblNode tempNode7 = new XblNode(6, (uint)tempByte3.Length, tempByte3);
                bacnetIPNode.Items.Add(tempNode7);
            }
            // Called once every child of the IP node, including the optional BDT, is in place.
            XBLParser.UpdateNodeLenghtAndData(ref bacnetIPNode);
            return bacnetIPNode;

        }

        /// <summary>
        /// Invoked when any change is detected in the BACNet client node form
        /// </summary>
        /// <param name="sender"> object that invokes the action</param>
        /// <param name="e"> event parameters</param>
        /// <param name="hasChanged"> flag for save</param>
        /// <param name="needUpdateSignals"> flag for signals grid</param>
        internal void UpdateInfoExternal(object sender, EventArgs e, ref bool hasChanged, ref bool needUpdateSignals)
        {
           
            // Copies one edited control back into the matching field, chosen by the control's
            // Name, and sets hasChanged only when the value differs. hasChanged is never set back
            // to false. Number text boxes go through Convert.ToInt32, so text that is not a number
            // throws FormatException. Renaming a control on the form silently stops its updates,
            // because unknown names fall to the default case.
            Control auxCtrl = (Control)sender;
            switch (auxCtrl.Name)
            {
                case "tb_udpPort":
                    {
                        if (this.udpPort != (ushort)Convert.ToInt32(auxCtrl.Text))
                        { hasChanged = true; }
                        this.udpPort = (ushort)Convert.ToInt32(auxCtrl.Text);
                        // The first BDT entry is kept in step with the device's own UDP port.
                        this.UpdateBBMDPort(this.udpPort);
                        break;
                    }
                case "tb_bbmdIP":
                    {
                        if (this.bbmdIP != auxCtrl.Text)
                        { hasChanged = true; }
                        this.bbmdIP = auxCtrl.Text;
                        break;
                    }
                case "tb_registrationTTL":
                    {
                        if (this.registrationTTL != (short)Convert.ToInt32(auxCtrl.Text))
                        { hasChanged = true; }
                        this.registrationTTL = (short)Convert.ToInt32(auxCtrl.Text);
                        break;
                    }
                case "tb_deviceName":
                    {
                        if (this.devName != auxCtrl.Text)
                        { hasChanged = true; }
                        this.devName = auxCtrl.Text;
                        break;
                    }
                case "nb_maxMasters":
                    {
                        NumericUpDown auxNum = (NumericUpDown)auxCtrl;
                        if (this.maxMasters != auxNum.Value)
                        { hasChanged = true; }
                        this.maxMasters = (short)auxNum.Value;
                        break;
                    }
                case "nb_maxFrames":
                    {
                        NumericUpDown auxNum = (NumericUpDown)auxCtrl;
                        if (this.maxInfoFrames != auxNum.Value)
                        { hasChanged = true; }
                        this.maxInfoFrames = (short)auxNum.Value;
                        break;
                    }
                case "nb_macAddress":
                    {
                        NumericUpDown auxNum = (NumericUpDown)auxCtrl;
                        if (this.macAddress != auxNum.Value)
                        { hasChanged = true; }
                        this.macAddress = (int)auxNum.Value;
                        break;
                    }
                case "cb_baudrate":
                    {
                        ComboBox auxCombo = (ComboBox)auxCtrl;
                        if (this.baudRate != (short)auxCombo.SelectedIndex)
                        { hasChanged = true; }
                        this.baudRate = (short)auxCombo.SelectedIndex;
                        break;
                    }
                case "tb_pwd":
                    {
                        if (this.password != auxCtrl.Text)
                        { hasChanged = true; }
                        this.password = auxCtrl.Text;
                        break;
                    }
                case "rb_IP":
                    {
                        RadioButton auxRd = (RadioButton)auxCtrl;
                        // media is derived from the checked state: rb_IP checked gives 1 (IP) and
                        // rb_MSTP checked gives 0 (MSTP). Both buttons set the same field, so
                        // whichever event arrives last decides.
                        if ((int)this.media != Convert.ToInt32(auxRd.Checked))
                        { hasChanged = true; }
                        this.media = (MediaType)Convert.ToInt32(auxRd.Checked);
                        break;
                    }
                case "rb_MSTP":
                    {
                        RadioButton auxRdMSTP = (RadioButton)auxCtrl;
                        if ((int)this.media != Convert.ToInt32(!auxRdMSTP.Checked))
                        { hasChanged = true; }
                        this.media = (MediaType)Convert.ToInt32(!auxRdMSTP.Checked);
                        break;
                    }
                case "nb_devInstance":
                    {
                        if (this.devInstance != Convert.ToInt32(auxCtrl.Text))
                        { hasChanged = true; }
                        this.devInstance = Convert.ToInt32(auxCtrl.Text);
                        break;
                    }
                case "cb_networkRole":
                    {
                        ComboBox auxCtrlCombo = (ComboBox)auxCtrl;

                        // Role index 2 means BBMD and 1 means foreign device. Any other index
                        // clears both flags. This is the same mapping LoadFormOptions uses to set
                        // the combo, and it keeps the two flags from both being true.
                        if (auxCtrlCombo.SelectedIndex == 2)
                        {
                            if (!this.isBBMD)
                            {
                                hasChanged = true;
                            }
                            this.isBBMD = true;
                            this.foreignDevice = false;
                        }
                        else if (auxCtrlCombo.SelectedIndex == 1)
                        {
                            if (!foreignDevice)
                            {
                                hasChanged = true;
                            }
                            this.isBBMD = false;
                            this.foreignDevice = true;

                        }
                        else
                        {
                            if (this.isBBMD || this.foreignDevice)
                            {
                                hasChanged = true;
                            }
                            this.isBBMD = false;
                            this.foreignDevice = false;
                        }
                        break;
                    }
                case "dgv_bdt":
                    {
                        DataGridView dgv = (DataGridView)auxCtrl;
                        // The BDT grid is copied into _BDTTable wholesale, and hasChanged is not
                        // touched for this control.
                        this.UpdateBDTValues(dgv);

                        break;
                    }
                case "cb_seqComms":
                    {
                        CheckBox ckCb = (CheckBox)auxCtrl;
                        if (this.seqComms != ckCb.Checked)
                        { hasChanged = true; }
                        this.seqComms = ckCb.Checked;
                        break;
                    }
                default:
                    break;
            }

        }

        private XblNode CreateBACNetMSTPNode()
        {
            // Builds tag 6 with four one-byte children: max masters, max info frames, MAC address
            // and baud-rate index. Only the low byte of each field is written, so for example a
            // maxMasters of 300 would be sent as 44.
            XblNode mstpNode = new XblNode(6, 0, null, true);
            byte[] temByte = new byte[1];
            temByte[0] = BitConverter.GetBytes(this.maxMasters)[0];

            XblNode tempNode = new XblNode(1, 1, temByte);
            mstpNode.Items.Add(tempNode);

            temByte = new byte[1];
            temByte[0] = BitConverter.GetBytes(this.maxInfoFrames)[0];
            tempNode = new XblNode(2, 1, temByte);
            mstpNode.Items.Add(tempNode);

            temByte = new byte[1];
            temByte[0] = BitConverter.GetBytes(this.macAddress)[0]; //Max value = 127. 1 Byte.
            tempNode = new XblNode(3, 1, temByte);
            mstpNode.Items.Add(tempNode);

            temByte = new byte[1];
            temByte[0] = BitConverter.GetBytes(this.baudRate)[0];
            tempNode = new XblNode(4, 1, temByte);
            mstpNode.Items.Add(tempNode);

            XBLParser.UpdateNodeLenghtAndData(ref mstpNode);
            return mstpNode;

        }
        /// <summary>
        /// Returns True if columnIndex is a column that supports multiple-cell data dragging
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        internal bool CheckColumnMultiselect(int columnIndex)
        {
            return true;
        }

        /// <summary>
        /// Validates if data value edition cam happen or not
        /// </summary>
        /// <param name="firstRowIndex">edited row index</param>
        /// <param name="rowIndex">specific edited dgv_row</param>
        /// <param name="columnIndex">edited dgv_col</param>
        /// <returns>false if the object is virtual, true otherwise</returns>
        internal bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            
            // A virtual object's cells cannot be edited. A negative columnIndex always passes.
            if (columnIndex >= 0 && this._bacObjects[rowIndex].IsVirtual)
            {
                return false;
            }
            return true;
        }
        #region FormOptions

        internal void LoadFormOptions(frmExternalBacnet externalForm, V6CommObject mComm)
        {
            // The form's helpers are set up first: the device list (passed as a new list from
            // ToList), comms object, license limit and internal protocol. Then the controls are
            // filled from the fields.
            externalForm.InitializeUnitsArray(this._bacDevices.ToList());
            externalForm.InitializeComms(mComm);
            externalForm.InitializeLicense(maxDevices);
            //Initialize External Protocol - Validation of Types.
            externalForm.InitializeInternalProtocol(this._internalProtocol);

            externalForm.tb_deviceName.Text = this.devName;
            externalForm.tb_pwd.Text = this.password;
            externalForm.nb_devInstance.Value = this.devInstance;
            externalForm.cb_seqComms.Checked = this.seqComms;
            externalForm.tb_udpPort.Text = this.udpPort.ToString();
            //Role Combo Box: 0 = BACnet/IP Only | 1 = Foreign Device | 2 = BBMD
            if (this.foreignDevice)
            {
                externalForm.cb_networkRole.SelectedIndex = 1;
            }
            else if (this.isBBMD)
            {
                externalForm.cb_networkRole.SelectedIndex = 2;
            }
            else
            {
                externalForm.cb_networkRole.SelectedIndex = 0;
            }
            externalForm.tb_bbmdIP.Text = this.bbmdIP;
            externalForm.tb_registrationTTL.Text = this.registrationTTL.ToString();
            //Update the BDT Grid View
            var auxArray = this.CreateBDTRows();
            // The BDT grid is cleared and refilled from _BDTTable, so it always reflects the
            // current table.
            externalForm.dgv_bdt.Rows.Clear();
            foreach (var tmpRow in auxArray)
            {
                externalForm.dgv_bdt.Rows.Add(tmpRow);
            }

            externalForm.nb_maxMasters.Value = this.maxMasters;
            externalForm.nb_maxFrames.Value = this.maxInfoFrames;
            externalForm.nb_macAddress.Text = this.macAddress.ToString();
            externalForm.cb_baudrate.SelectedIndex = baudRate;

            // media equal to IP checks the IP radio button. Every other value selects MS/TP.
            if (this.media == MediaType.IP) //If IP = 1, else it's MSTP = 0
            {
                externalForm.rb_MSTP.Checked = false;
                externalForm.rb_IP.Checked = true;
            }
            else
            {
                externalForm.rb_MSTP.Checked = true;
                externalForm.rb_IP.Checked = false;
            }
            externalForm.ArrangeGWModePanelsAfterSelect(this.media, this.foreignDevice, this.isBBMD);
            // AutoCheckNode is true only while the device tree is filled and is reset straight
            // afterwards.
            externalForm.AutoCheckNode = true;
            externalForm.FillDevicesTreeView();
            externalForm.AutoCheckNode = false;
        }

        /// <summary>
        /// One row per BDT entry with five cells: enabled check box, IP, port, mask and
        /// description. This is the column order UpdateBDTValues reads back. For a fixed entry the
        /// first three cells are read-only, and mask and description stay editable.
        /// </summary>
        internal List<DataGridViewRow> CreateBDTRows()
        {


            var auxArray = new List<DataGridViewRow>();
            foreach (var bdt in this._BDTTable)
            {
                var row = new DataGridViewRow();

                var cell = new DataGridViewCheckBoxCell();
                var cell2 = new DataGridViewTextBoxCell();

                cell.Value = bdt.Enabled;
                row.Cells.Add(cell);
                if (bdt.FixedBDT)
                {
                    cell.ReadOnly = true;

                }

                cell2.Value = bdt.Ip;
                row.Cells.Add(cell2);
                if (bdt.FixedBDT)
                {
                    cell2.ReadOnly = true;

                }

                cell2 = new DataGridViewTextBoxCell();
                cell2.Value = bdt.Port.ToString();
                row.Cells.Add(cell2);
                if (bdt.FixedBDT)
                {
                    cell2.ReadOnly = true;

                }


                cell2 = new DataGridViewTextBoxCell();
                cell2.Value = bdt.Mask;
                row.Cells.Add(cell2);

                cell2 = new DataGridViewTextBoxCell();
                cell2.Value = bdt.Description;
                row.Cells.Add(cell2);
                auxArray.Add(row);
            }
            return auxArray;
        }

        /// <summary>
        /// Entry 0 mirrors the device's own address. With an empty table nothing is changed.
        /// </summary>
        internal void UpdateBBMDIP(string ip)
        {
            if (this._BDTTable.Count > 0)
            {
                this._BDTTable[0].Ip = ip;
            }
        }

        internal void UpdateBBMDPort(int port)
        {
            if (this._BDTTable.Count > 0)
            {
                this._BDTTable[0].Port = port;
            }
        }
        /// <summary>
        /// Rebuilds _BDTTable from the grid. Only the first row becomes the fixed entry, because
        /// FixedBDT is set while the table is still empty. Cell 0 must hold a bool or the cast
        /// throws. An empty port cell becomes 0, and empty IP, mask and description cells become
        /// "". A port that is not a number throws FormatException.
        /// </summary>
        internal void UpdateBDTValues(DataGridView dgv)
        {
            this._BDTTable.Clear();
            foreach (DataGridViewRow row in dgv.Rows)
            {

                BacBDTObject newBDT = new BacBDTObject();
                newBDT.Enabled = (bool)row.Cells[0].Value;
                if (row.Cells[1].Value != null)
                {
                    newBDT.Ip = row.Cells[1].Value.ToString();
                }
                else
                {
                    newBDT.Ip = "";
                }

                newBDT.Port = Convert.ToInt32(row.Cells[2].Value != null ? row.Cells[2].Value.ToString() : "0");
                newBDT.Mask = row.Cells[3].Value != null ? row.Cells[3].Value.ToString() : "";
                newBDT.Description = row.Cells[4].Value != null ? row.Cells[4].Value.ToString() : "";
                if (this._BDTTable.Count == 0)
                {
                    newBDT.FixedBDT = true;
                }
                this._BDTTable.Add(newBDT);
            }

        }
        

       
        #endregion


        
        /// <summary>
        /// Removes the device at deletedDevice.Index and lowers by one every device Index above it,
        /// so that Index keeps matching the list position. Example: devices 0-3, delete 1, and
        /// former 2 and 3 become 1 and 2. Only the device list is renumbered here.
        /// </summary>
        internal void DeleteDevice(BACnetDevice deletedDevice)
        {
            this._bacDevices.RemoveAt(deletedDevice.Index);
            for(int i = 0; i < this._bacDevices.Count; i++)
            {
                if(this._bacDevices[i].Index > deletedDevice.Index)
                {
                    BACnetDevice temp = new BACnetDevice(this._bacDevices[i]);
                    temp.Index--;
                    this._bacDevices[i] = temp;
                }
            }
        }

        /// <summary>
        /// Numbers the BACnet instances of the selected cells. If any selected cell lies outside
        /// the instance column (shifted by colOffset), it returns false before changing anything.
        /// Cells are taken in row order. Virtual objects are skipped and do not use up a number.
        /// Example: start 10, step 5, rows A, B (virtual), C give A 10 and C 15. Each change is
        /// reported through UpdateObjectInDataGridView, with a CellModificationModel as sender.
        /// </summary>
        internal bool AutoEnumRegisters(int startIndex, int increment, DataGridViewSelectedCellCollection cellCollection, int colOffset)
        {
            List<DataGridViewCell> selCells = new List<DataGridViewCell>();
            foreach (DataGridViewCell cell in cellCollection)
            {
                if (cell.ColumnIndex != this.COL_INSTANCE + colOffset)
                {
                    return false;
                }
                selCells.Add(cell);
            }

            selCells = selCells.OrderBy(x => x.RowIndex).ToList();
            int tempCellValue = startIndex;
            for(int i = 0; i < selCells.Count; i++)
            {
                // Cell 0 of the owning row is the 1-based index cell, so subtracting 1 gives the
                // object's position in _bacObjects.
                int tempRowIndex = Convert.ToInt32(selCells[i].OwningRow.Cells[0].Value) - 1;
                BACNetClientObject tmpObject = new BACNetClientObject(this._bacObjects[tempRowIndex]);
                if (!tmpObject.IsVirtual)
                {
                    tmpObject.BacInstance = tempCellValue;

                    this._bacObjects[tempRowIndex] = tmpObject;
                    this.UpdateObjectInDataGridView.Invoke(new CellModificationModel()
                    {
                        ColIndex = this.COL_INSTANCE + colOffset,
                        NewValue = JalvirixBACnet.GetInstanceString(tmpObject.BacInstance),
                        ObjIndex = -1,
                        RowIndex = selCells[i].RowIndex
                    }, new EventArgs());
                    tempCellValue += increment;
                }
                
            }
            return true;
        }

        /// <summary>
        /// Only the index and instance columns sort numerically. Every other column reports false.
        /// Both checks use the unshifted column numbers.
        /// </summary>
        public override bool SortByNumber(int index)
        {
            if (index == this.COL_INDEX)
            {
                return true;
            }
            if (index == this.COL_INSTANCE)
            {
                return true;
            }
            return false;
        }

        public override bool CheckAllowedValue(int columnIndex , object value, out string errorMessage, out RowValidation error, List<object> args = null)
        {
            // errorMessage starts as "Invalid value" and is only overwritten for instance errors,
            // so it is never empty, even on success. A non-null, non-empty args supplies a preset
            // type in args[0].
            errorMessage = "Invalid value";
            BacnetType? type;
            if (args !=null && args.Count > 0)
            {
                //Use 1st element as BACType
                type = (BacnetType?)args[0];
            }
            else
            {
                type = null;
            }
            switch (columnIndex)
            {
                case _COL_TYPE:
                    {
                        // The type text is checked only when the caller passes an args list. The
                        // parsed type is appended to args so the caller can read it back. Without
                        // args any type text is accepted.
                        if(args != null)
                        {
                            if (!JalvirixBACnet.ValidTypeFromString((string)value, out type))
                            {
                                error = RowValidation.ERROR_FORMAT;
                                return false;
                            }

                            args.Add(type);
                        }
                        
                        break;
                    }
                case _COL_INSTANCE:
                    {
                        uint uintVal;
                        // The text must pass CheckUIntAndDash with bounds 0 to MAX_BACINSTANCE. A
                        // non-string value makes the cast throw.
                        if (!((string)value).CheckUIntAndDash(out uintVal, 0, MAX_BACINSTANCE))
                        {
                            errorMessage = Resources.col_error_BACInstance;
                            error = RowValidation.ERROR_FORMAT;
                            return false;
                        }
                        break;
                    }
                default:
                    {
                        error = RowValidation.OK;
                        return true;
                    }
            }
            error = RowValidation.OK;
            return true;
        }

        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id, ref int optParam1)
        {
            //Format: \x01[AI:0004]=[d/f]
            string[] splitLine = line.Split('=');
            // Parses a runtime value line. The text after the first ':' and before '=' is a hex
            // position in the sorted _enabledBacObjects, which is turned back into a ConfigID. A
            // value of exactly "f" becomes 255. Otherwise the first ';' field is parsed as an
            // invariant-culture float, and with three ';' fields the third becomes optParam1.
            // Example: "AI:000A=12.5;0;3" gives position 10, value 12.5 and optParam1 3.
            int objIndex = int.Parse(splitLine[0].Split(':')[1], System.Globalization.NumberStyles.HexNumber);
            var reffedSignal = this._enabledBacObjects[objIndex];
            id = reffedSignal.ConfigID;
            if (splitLine[1] == "f")
            {
                value = 255;
            }
            else
            {
                value = float.Parse(splitLine[1].Split(';')[0], CultureInfo.InvariantCulture.NumberFormat);
            }

            if(splitLine[1].Split(';').Length == 3)
            {

                optParam1 = Convert.ToInt32(splitLine[1].Split(';')[2]);
            }
       
        }

        internal string CreateExternalUpdateValueLine(string value, int objConfigID, string priority)
        {
            // The object is looked up by ConfigID in the enabled list, then in the enabled-virtual
            // list. The index passed on is its position in _enabledBacObjects, or -1 when it sits
            // only in the virtual list. An empty result from the helper is returned as "", and any
            // other result gets the "1BC:" prefix.
            BACNetClientObject reffedSignal = this.GetSortedObject(objConfigID);
            string tempValue = JalvirixBACnet.CreateSignalViewerLineNoPrefix(
                reffedSignal, 
                this._enabledBacObjects.FindIndex(x =>x.ConfigID == objConfigID), value, priority);
            if (tempValue == "")
            {
                return "";
            }
            tempValue = "1BC:" + tempValue;
            return tempValue;
        }

        private BACNetClientObject GetSortedObject(int objConfigID)
        {
            // Enabled objects take precedence over virtual ones with the same ConfigID. Null is
            // returned when neither list has it.
            if(this._enabledBacObjects.FindIndex(x => x.ConfigID == objConfigID) != -1)
            {
                return this._enabledBacObjects.Find(x => x.ConfigID == objConfigID);
            }
            return this._enabledVirtualBacObjects.Find(x => x.ConfigID == objConfigID);
        }

        internal string CreateExternalAskValueLine(int objConfigID)
        {
            string tempValue = "";
            // The object's position in the sorted enabled list is written as 8 uppercase hex
            // digits. Example: position 26 gives "1BC:0000001A?". A ConfigID not in the list gives
            // -1, which formats as "FFFFFFFF".
            tempValue = this._enabledBacObjects.FindIndex(x => x.ConfigID == objConfigID).ToString("X").PadLeft(8, '0');
            return "1BC:" + tempValue + "?";
        }
    }
}
