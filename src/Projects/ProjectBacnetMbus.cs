/*
 * Builds a gateway project that exposes M-Bus meter data as BACnet server objects, with an
 * optional Modbus-style register map as the extra MBS protocol. It keeps three models: mInternal
 * for BACnet objects, mExternal for M-Bus devices and objects, and mExtraMBS. The BACnet and M-Bus
 * object lists are matched by position, with ConfigID kept equal to the position, so every add,
 * delete, move, sort or import touches both lists together. Projects are loaded from XML or from
 * older V4 ini and signal files, edited through grid rows and device or template events, and
 * validated by CheckProject. Before XBL nodes are created, PreXBLActions builds the enabled lists,
 * the cross indexes and the conversion tables. PostXBLActions then puts the BACnet list back in
 * ConfigID order.
 */
using System;
using System.Xml;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;

using MetroFramework;
using FileDlgExtenders;
using Ookii.Dialogs;
using ClosedXML.Excel;

using QuameTix.Common;
using QuameTix.Protocols;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.MBUS;
using QuameTix.Protocols.MBUS.External;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using QuameTix.JalvirixUtils;

namespace QuameTix.Projects
{
    public class ProjectBacnetMbus : Project
    {
        /// <summary>
        /// BACnet server model. Its BacObjects list has one entry per grid row, and entry i is
        /// always treated as the partner of mExternal._mbusObjects[i].
        /// </summary>
        public InternalBacNet mInternal;
        /// <summary>
        /// M-Bus model. It holds the meters (_mbusDevices) and one M-Bus object per grid row, plus
        /// the enabled, error and device lists that are rebuilt before each export.
        /// </summary>
        ExternalMbus mExternal;

        /// <summary>
        /// MBS extra model. Its enabled register list is rebuilt only by PreXBLActionsWithExtra,
        /// which runs when ExtraProtocol is MBS.
        /// </summary>
        InternalMbs mExtraMBS;
        private const string ERROR_MAXOBJECTS = "MAXOBJECTS"; //-- when the number of enabled objects exceeds the license one.
        const string ERROR_MAXDEVICES = "MAXDEVICES";  //-- when the number of enabled devices exceeds the license one.
        /// <summary>
        /// Selects the licence scheme in UpdateProjectLicense; only the value 0 has a limits table
        /// in this class.
        /// </summary>
        private int licenseType;

        /// <summary>
        /// MAX_LENGTH_STRING is also the length given to MBS entries when FormatExtra is not 0.
        /// </summary>
        public const int MAX_LENGTH_STATETEXT = 24;
        public const int MAX_LENGTH_STRING = 32;
        public const int MAX_LENGTH_PWD = 20;

        /// <summary>
        /// Communication object received in InitializeExternalComms; it is handed to the M-Bus form
        /// there and again in LoadExternalConfigOptions.
        /// </summary>
        private JalvirixComm.V6CommObject _mComm;

        /// <summary>
        /// Most handlers below raise these events without a null check, so subscribers must be
        /// attached before the models or forms fire their events; only AddTemplate checks for null.
        /// </summary>
        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;
        public override event EventHandler AutoEnumColMainHandler;
        public override event EventHandler StopUpdateSignalsGridView;

        /// <summary>
        /// Fixed compatibility ID for this BACnet/M-Bus pair, independent of the protocols passed
        /// to the constructor.
        /// </summary>
        public override CompId CompatibilityID
        {
            get
            {
                return CompId.IBOX_BAC_MBUS;
            }
        }

        //-- OVERRIDE CONSTRUCTOR
        public ProjectBacnetMbus(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, initializeForm)
        {
            // Both grid-refresh events of the BACnet model go to UpdateSignals, and its save event
            // goes to UpdateNeedSaveProtocol; those handlers re-raise them as this project's
            // events.
            mInternal = new InternalBacNet(initializeForm);
            mInternal.UpdateSignalsGridViewInternal += new EventHandler(UpdateSignals);
            mInternal.UpdateObjectInDataGridView += new EventHandler(UpdateThisSignal);
            mInternal.UpdateNeedSave += new EventHandler(UpdateNeedSaveProtocol);
            mInternal.UpdateSignalsGridView += new EventHandler(UpdateSignals);

            // The M-Bus model receives this project itself. Its register auto-enumeration event is
            // forwarded to AutoEnumColMainHandler.
            mExternal = new ExternalMbus(this, initializeForm);
            mExternal.UpdateObjectInDataGridView += new EventHandler(UpdateThisSignal);
            mExternal.AutoEnumRegistersHandler += new EventHandler(AutoEnumRegistersHandler);

            // An MBS model exists from the start even without an extra protocol, so
            // GetExtraXMLNode and CreateExtraXBLNode always have an object to use;
            // ParseExtraProtocol replaces it when a file contains one.
            mExtraMBS = new InternalMbs(true, initializeForm);

            // Adds OEM code 0 to the OemCodes list inherited from the base project.
            OemCodes.Add(0);
        }

        #region [ Parse XML Files ]
        /// <summary>
        /// XML loading is passed whole to each model; this class adds no parsing of its own for the
        /// BACnet and M-Bus parts.
        /// </summary>
        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        /// <summary>
        /// Reads the ProtocolType attribute; a missing attribute throws. Only "MBS" is handled, and
        /// other types such as "ASCII" are accepted and left unparsed.
        /// </summary>
        public override void ParseExtraProtocol(XmlNode node)
        {
            string protocolType = node.Attributes["ProtocolType"].Value.ToString();
            switch (protocolType)
            {
                case "MBS":
                    // Replacing the instance drops the state of the model built in the constructor
                    // before the new settings are parsed into it.
                    mExtraMBS = new InternalMbs(true, true);
                    mExtraMBS.ParseProtocolXML(node);
                    break;
                case "ASCII":
                    break;
                default:
                    break;
            }
        }
        #endregion [ Parse XML Files ]

        #region [ Get XML Files ]
        /// <summary>
        /// Each GetXxxXMLNode passes the node and document to the matching model and returns its
        /// element; the ref node is not reassigned here.
        /// </summary>
        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        public override XmlElement GetExtraXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExtraMBS.GetXMLProtocol(node, xDoc);
        }
        #endregion [ Get XML Files ]

        #region [ Parse V4 Files ]
        /// <summary>
        /// Imports BACnet settings from a V4 ini file. Device name, instance and UDP port come from
        /// the BACNET section, while media, naming, password, BBMD address, TTL and the MS/TP
        /// values are fixed defaults. Any exception, for example from an empty Device or Port value
        /// that Convert cannot parse, makes the method return false.
        /// </summary>
        public override bool ParseInternalProtocolFromV4(JalvirixIni iniFile, string signalsFile, string externalName)
        {
            try
            {
                mInternal.DeviceName = iniFile.IniReadValue("BACNET", "DevName", "");
                mInternal.Media = true;
                mInternal.AutoBacName = false;
                mInternal.Password = "admin";
                mInternal.DeviceInstance = Convert.ToInt32(iniFile.IniReadValue("BACNET", "Device", ""));
                mInternal.UdpPort = Convert.ToUInt16(iniFile.IniReadValue("BACNET", "Port", ""));
                mInternal.IsForeignDevice = false;
                mInternal.BbmdIP = "1.1.1.1";
                mInternal.RegistrationTTL = 300;
                // BBMD is turned on when the EnableBBMD text contains a '1' anywhere, so both "1"
                // and "10" count as enabled.
                mInternal.IsBBMD = iniFile.IniReadValue("BACNET", "EnableBBMD", "").Contains("1");

                mInternal.MaxMasters = 127;
                mInternal.MaxInfoFrames = 1;
                mInternal.MacAddress = 1;
                mInternal.Baudrate = 0;

                // Signal rows are read only after all device settings have been set, and their
                // result counts toward the same try block.
                mInternal.ParseBACObjectsFromV4(signalsFile, externalName);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fills the M-Bus settings and the meter list from the MBus ini section, then reads the
        /// signal rows; conversions is always null on return. The first parse error returns false,
        /// and any devices added before it stay in _mbusDevices.
        /// </summary>
        public override bool ParseExternalProtocolFromV4(JalvirixIni iniFile, string signalsFile, string externalName, out List<ConversionV4> conversions)
        {
            conversions = null;
            try
            {
                // Baudios goes through V4Utils.ExtractV4Value before conversion. The boolean flags
                // are stored as integers, so "0" gives false and any other number gives true.
                mExternal.baudrate = Convert.ToInt32(V4Utils.ExtractV4Value(true, iniFile.IniReadValue("MBus", "Baudios", "")));
                mExternal.readOnStart = Convert.ToBoolean(Convert.ToInt32(iniFile.IniReadValue("MBus", "ReadOnStart", "")));
                mExternal.resetOnStart = Convert.ToBoolean(Convert.ToInt32(iniFile.IniReadValue("MBus", "ResetAtStart", "")));
                // The reset subcode 80 and the use of the default subcode are fixed for every V4
                // import. Interframe time is 0, and both timeout sets start from the library
                // defaults.
                mExternal.enableResetSubcode = true;
                mExternal.resetSubCode = 80;
                mExternal.useDefaultSubcode = true;
                // PollContinuos and TimePollCycle fall back to "1" when the key is missing. Most
                // other keys fall back to an empty string, which Convert cannot parse.
                mExternal.continousPoll = Convert.ToBoolean(Convert.ToInt32(iniFile.IniReadValue("MBus", "PollContinuos", "1")));
                mExternal.timePolling = Convert.ToInt32(iniFile.IniReadValue("MBus", "TimePollCycle", "1"));
                mExternal.timeInterFrame = 0;
                mExternal.timeoutsNKE = JalvirixMbus.GetDefaultTimeouts();
                mExternal.timeoutsUD1 = JalvirixMbus.GetDefaultTimeouts();

                //-- PARSE MBUS DEVICES (METERS) INFORMATION ---------------
                int devicesCount = Convert.ToInt32(iniFile.IniReadValue("MBus", "Devices", ""));
                // UseSecondAdd applies to the whole bus: when it is set, every imported device
                // gets IsPrimary false.
                bool useSecondAdd = Convert.ToBoolean(Convert.ToInt32(iniFile.IniReadValue("MBus", "UseSecondAdd", "")));

                // Device keys are 1-based while dev.Index is 0-based. For example, i = 0 reads
                // D1-On, D1-Name, D1-Pri and D1-Add and produces the device with Index 0.
                for (int i = 0; i < devicesCount; i++)
                {
                    MbusDevice dev = new MbusDevice();
                    dev.Index = i;
                    dev.Enabled = iniFile.IniReadValue("MBus", "D" + (i + 1).ToString() + "-On", "").Contains("1");
                    dev.IsPrimary = !useSecondAdd;
                    dev.Name = iniFile.IniReadValue("MBus", "D" + (i + 1).ToString() + "-Name", "");
                    dev.Address = Convert.ToInt32(iniFile.IniReadValue("MBus", "D" + (i + 1).ToString() + "-Pri", ""));
                    string M_bus_ID = iniFile.IniReadValue("MBus", "D" + (i + 1).ToString() + "-Add", "");

                    // A "---" address means the meter has no secondary identity; it gets
                    // identifier "0", manufacturer "FFF", and 255 for both version and medium.
                    if (M_bus_ID == "---")
                    {
                        dev.Identifier = "0";
                        dev.Manufacturer = "FFF";
                        dev.SoftVersion = 255;
                        dev.Medium = 255;
                    }
                    else
                    {

                        // Otherwise the text is split on '-' into identifier, manufacturer,
                        // version and medium. For example, "12345678-ABC-FF-7" gives version 255
                        // through GetIntValueFromFFString and medium 7. Fewer than four parts
                        // throws and fails the import.
                        dev.Identifier = M_bus_ID.Split('-')[0];
                        dev.Manufacturer = M_bus_ID.Split('-')[1];
                        dev.SoftVersion = GetIntValueFromFFString(M_bus_ID.Split('-')[2]);
                        dev.Medium = GetIntValueFromFFString(M_bus_ID.Split('-')[3]);
                    }

                    // An unnamed device is named from the 0-based loop index, so the device read
                    // from the D1 keys becomes "Device 0".
                    if (dev.Name == "")
                    {
                        dev.Name = "Device " + i.ToString();
                    }
                    mExternal._mbusDevices.Add(dev);
                }

                // Signal rows are parsed last, after every device is in _mbusDevices, so the rows
                // can refer to devices by index.
                mExternal.ParseMBUSObjectsFromBACV4(signalsFile);

            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        //-------------------- PARSE METHODS FOR V4 -------------------------------
        private void ParseMBUSErrorSignalsV4(string signalsFile)
        {
            // Reads a tab-separated V4 signal file. The third line holds "key=count", and data
            // rows start at the sixth line. Each row creates one BACnet object and one M-Bus
            // object at the end of their lists, so the two lists stay aligned position by
            // position.
            string[] lines = File.ReadAllLines(signalsFile);
            int nErrorSignals = Convert.ToInt32(lines[2].Split('=')[1]);

            for (int i = 5; i < lines.Length; i++)
            {
                string[] parsedLine = lines[i].Split('\t');
                //Parse BAC object
                int devIndex = Convert.ToInt32(parsedLine[1]) - 1;
                // Device, type code and BACnet type are numbers at the start of their columns; the
                // device column is 1-based, so a 0 there becomes -1. For example, "2-xyz" in the
                // code column gives typeCode 2.
                int typeCode = Convert.ToInt32(parsedLine[2].Split('-')[0]);
                int typeIndex = Convert.ToInt32(parsedLine[5].Split('-')[0]);
                int medium = 255;
                if (parsedLine[6] != "")
                    Convert.ToInt32(parsedLine[6]);

                // The register stays 255 when its column is "-" or empty.
                int register = 255;
                if (parsedLine[3] != "-" && parsedLine[3] != "")
                {
                    register = Convert.ToInt32(parsedLine[3]);
                }
                // The object's initial value is true when its column contains a '1'.
                bool trueValue = parsedLine[7].Contains("1");

                // && binds tighter than ||, so codes 1 to 3, and code 0 only with device -1, take
                // the first branch, which passes one extra true argument to each create call.
                // Every other code except 6 takes the second branch, and code 6 rows create
                // nothing.
                if (typeCode == 0 && devIndex == -1 || typeCode == 1 || typeCode == 2 || typeCode == 3)
                {
                    mInternal.CreateBacNetObject(parsedLine[4], (BacnetType)typeIndex, trueValue, -1, 255, -1, -1, mInternal.BacObjects.Count, mInternal.BacObjects.Count, true, true, -1, -1, true);
                    mInternal.ObjectsCount++;

                    mExternal.CreateMBUSObject(mExternal._mbusObjects.Count, mExternal._mbusObjects.Count, devIndex, (MbusCode)typeCode, register, true, true, true);
                    mExternal.objectsCount++;
                }
                else if (typeCode != 6)// General signals are not included in V5/V6 project
                {
                    mInternal.CreateBacNetObject(parsedLine[4], (BacnetType)typeIndex, trueValue, -1, 255, -1, -1, mInternal.BacObjects.Count, mInternal.BacObjects.Count, true, true, -1, -1);
                    mInternal.ObjectsCount++;

                    mExternal.CreateMBUSObject(mExternal._mbusObjects.Count, mExternal._mbusObjects.Count, devIndex, (MbusCode)typeCode, register, true, true);
                    mExternal.objectsCount++;
                }
            }
        }

        //-------------------- SPECIFIC METHODS -------------------------------
        public int GetIntValueFromFFString(string text)
        {
            // Maps the V4 placeholder "FF" to 255; any other text must be a decimal integer or
            // Convert throws. For example, "07" gives 7, and lowercase "ff" throws.
            if (text == "FF")
            {
                return 255;
            }
            else
            {
                return Convert.ToInt32(text);
            }
        }
        #endregion

        #region [ Create XBL Nodes ]
        /// <summary>
        /// Node creation is passed to the BACnet model, and its success flag and error text are
        /// returned unchanged.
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
        /// The extra node always comes from mExtraMBS; ExtraProtocolEnabled returns true whatever
        /// extra protocol is selected.
        /// </summary>
        public override bool CreateExtraXBLNode(out XblNode internalNode, out string messageError)
        {
            return mExtraMBS.CreateInternalXBLNode(out internalNode, out messageError);
        }
        #endregion [ Create XBL Nodes ]

        #region [ Specific methods for this protocol combination. Inherited from base class ]

        public override bool ExtraProtocolEnabled()
        {
            return true;
        }

        /// <summary>
        /// Turns the edit-time lists into export lists. Without MBS, it copies each active row on
        /// an enabled device into the enabled lists, with virtual rows going to the error lists. It
        /// then records where each error or control signal lives, sorts the BACnet objects by
        /// ObjectID, and rewrites all cross indexes as positions in BacObjectIdTable. Finally it
        /// builds the alarm, conversion and state tables. Any exception is logged and returns false
        /// with a resource message.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // CreateLinkTables sets these four flags to true, so they are cleared first to
                // keep a plain export from inheriting them after an MBS export.
                mLinkTable.ClearTable();
                mExternal.useLinkTables_idxBusActivity = false;
                mExternal.useLinkTables_idxCommErr = false;
                mExternal.useLinkTables_idxContPolling = false;
                mExternal.useLinkTables_idxForceBusReading = false;

                if (ExtraProtocol == Extra_Protocol.MBS)
                    PreXBLActionsWithExtra();
                else
                {
                    // New lists on every run, so repeated exports don't pile up entries from
                    // earlier runs.
                    mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
                    mExternal._enabledMbusObjects = new List<MbusObject>();
                    mExternal._enabledDevices = new List<MbusDevice>();
                    mInternal.ErrorSignals = new List<BACNetSrvObject>();
                    mExternal._enabledMbusErrorObjects = new List<MbusObject>();


                    // Row i of BacObjects pairs with _mbusObjects[i]. A row is exported only when
                    // it is active and its M-Bus device is enabled. ExternalID starts as the
                    // position in its own enabled list, so the third real row exported gets 2 on
                    // both sides.
                    for (int i = 0; i < mInternal.BacObjects.Count; i++)
                    {
                        if (mInternal.BacObjects[i].Active && !mInternal.BacObjects[i].IsVirtual && mExternal.IsEnabledDevice(mExternal._mbusObjects[i]))
                        {
                            BACNetSrvObject tempBacObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                            tempBacObject.ExternalID = (short)mInternal.EnabledBacObjects.Count;
                            mInternal.EnabledBacObjects.Add(tempBacObject);

                            MbusObject tempMbusObject = new MbusObject(mExternal._mbusObjects[i]);
                            tempMbusObject.ExternalID = (short)mExternal._enabledMbusObjects.Count;
                            mExternal._enabledMbusObjects.Add(tempMbusObject);
                        }
                        else if (mInternal.BacObjects[i].Active && mInternal.BacObjects[i].IsVirtual && mExternal.IsEnabledDevice(mExternal._mbusObjects[i]))
                        {
                            BACNetSrvObject tempBacErrorObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                            tempBacErrorObject.ExternalID = (short)mInternal.ErrorSignals.Count;
                            mInternal.ErrorSignals.Add(tempBacErrorObject);

                            MbusObject tempMbusObject = new MbusObject(mExternal._mbusObjects[i]);
                            tempMbusObject.ExternalID = (short)mExternal._enabledMbusErrorObjects.Count;
                            mExternal._enabledMbusErrorObjects.Add(tempMbusObject);
                        }
                    }

                    // Builds _enabledDevices in the M-Bus model; the error-signal loop below looks
                    // devices up in it by their Index.
                    mExternal.CreateEnabledDevicesList();

                    // For each error signal, the matching M-Bus error object is found by ConfigID.
                    // Its code decides where the BACnet ObjectID is stored: on the M-Bus model for
                    // bus-wide signals, or on the enabled device. These stored values are
                    // ObjectIDs for now and are turned into table positions further down.
                    for (int i = 0; i < mInternal.ErrorSignals.Count; i++)
                    {
                        BACNetSrvObject originalBacObject = new BACNetSrvObject(mInternal.ErrorSignals[i]);
                        MbusObject errorMbusObject = new MbusObject(mExternal._enabledMbusErrorObjects.Find(x => x.ConfigID == originalBacObject.ConfigID));

                        int devIndex = errorMbusObject.DeviceIndex;
                        // devIdx is the position in _enabledDevices of the device whose Index
                        // equals the signal's DeviceIndex, or -1 when no enabled device has that
                        // Index.
                        int devIdx = mExternal._enabledDevices.FindIndex(x => x.Index == devIndex);

                        switch (errorMbusObject.Code)
                        {
                            // COMM_ERR is stored per device when a device matched and in the
                            // global idxCommErr otherwise; in both cases the signal's ExternalID
                            // becomes -1.
                            case MbusCode.COMM_ERR:
                                if (devIdx == -1)
                                {
                                    mExternal.idxCommErr = originalBacObject.ObjectID;
                                }
                                else
                                {
                                    MbusDevice updatedDevice = new MbusDevice(mExternal._enabledDevices[devIdx]);
                                    updatedDevice.IdxCommError = originalBacObject.ObjectID;
                                    mExternal._enabledDevices[devIdx] = updatedDevice;
                                }
                                originalBacObject.ExternalID = -1;
                                break;
                            // Bus-level force-read and continuous-polling signals take their
                            // ExternalID from JalvirixMbus.GetExternalIdx for the code and device
                            // index.
                            case MbusCode.FORCE_BUS_READ:
                                mExternal.idxForceBusReading = originalBacObject.ObjectID;
                                originalBacObject.ExternalID = JalvirixMbus.GetExternalIdx(errorMbusObject.Code, errorMbusObject.DeviceIndex);
                                break;
                            case MbusCode.CONT_POLLING:
                                mExternal.idxContPolling = originalBacObject.ObjectID;
                                originalBacObject.ExternalID = JalvirixMbus.GetExternalIdx(errorMbusObject.Code, errorMbusObject.DeviceIndex);
                                break;
                            case MbusCode.BUS_ACTIVITY:
                                mExternal.idxBusActivity = originalBacObject.ObjectID;
                                originalBacObject.ExternalID = -1;
                                break;
                            // DEV_FORCE_READ gets a GetExternalIdx slot even when no device
                            // matched. DEV_STATUS gets one only when a device matched, and
                            // otherwise keeps the position-based ExternalID given earlier.
                            case MbusCode.DEV_FORCE_READ:
                                if (devIdx != -1)
                                {
                                    MbusDevice updatedDevice = new MbusDevice(mExternal._enabledDevices[devIdx]);
                                    updatedDevice.IdxForceDevReading = originalBacObject.ObjectID;
                                    mExternal._enabledDevices[devIdx] = updatedDevice;
                                }
                                originalBacObject.ExternalID = JalvirixMbus.GetExternalIdx(errorMbusObject.Code, errorMbusObject.DeviceIndex);
                                break;
                            case MbusCode.DEV_STATUS:
                                if (devIdx != -1)
                                {
                                    MbusDevice updatedDevice = new MbusDevice(mExternal._enabledDevices[devIdx]);
                                    updatedDevice.IdxStatus = originalBacObject.ObjectID;
                                    mExternal._enabledDevices[devIdx] = updatedDevice;

                                    originalBacObject.ExternalID = JalvirixMbus.GetExternalIdx(errorMbusObject.Code, errorMbusObject.DeviceIndex);
                                }
                                break;
                        }
                        // originalBacObject is a separate copy, so the edited object has to be
                        // stored back into ErrorSignals for the changes to count.
                        mInternal.ErrorSignals[i] = originalBacObject;
                    }

                    //--- Order objects ensuring objectID change when replacing values
                    mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();
                    // FillBacOnbjectAuxTable builds BacObjectIdTable from the list just sorted.
                    // Every FindIndex below returns a position in that table, so this call must
                    // follow the sort.
                    mInternal.FillBacOnbjectAuxTable();

                    //--- Update the ExternalID with the new position in the bacnet table
                    for (int i = 0; i < mInternal.BacObjectIdTable.Count; i++)
                    {
                        // For every non-virtual table entry with an external link, the partner
                        // M-Bus object's ExternalID becomes that entry's table position. For
                        // example, an object that sorted into fourth place gives its M-Bus partner
                        // ExternalID 3.
                        int extIdx = mInternal.BacObjectIdTable[i].externalID;
                        if (extIdx != -1 && (!mInternal.BacObjectIdTable[i].isVirtual))
                        {
                            MbusObject updatedOriginalAssignmentObject = new MbusObject(mExternal._enabledMbusObjects[extIdx]);
                            updatedOriginalAssignmentObject.ExternalID = (short)i;
                            mExternal._enabledMbusObjects[extIdx] = updatedOriginalAssignmentObject;
                        }
                    }
                    // The stored ObjectIDs become table positions. FindIndex gives -1 when the
                    // signal was not exported, for example when no BUS_ACTIVITY row is active.
                    mExternal.idxBusActivity = mInternal.BacObjectIdTable.FindIndex(x => x.objectID == mExternal.idxBusActivity);
                    mExternal.idxForceBusReading = mInternal.BacObjectIdTable.FindIndex(x => x.objectID == mExternal.idxForceBusReading);
                    mExternal.idxContPolling = mInternal.BacObjectIdTable.FindIndex(x => x.objectID == mExternal.idxContPolling);
                    // The same ObjectID-to-position change is applied to each device's comm-error,
                    // force-read and status indexes, writing a copy back each time.
                    for (int i = 0; i < mExternal._enabledDevices.Count; i++)
                    {
                        MbusDevice updatedDevice = new MbusDevice(mExternal._enabledDevices[i]);
                        updatedDevice.IdxCommError = mInternal.BacObjectIdTable.FindIndex(x => x.objectID == updatedDevice.IdxCommError);
                        updatedDevice.IdxForceDevReading = mInternal.BacObjectIdTable.FindIndex(x => x.objectID == updatedDevice.IdxForceDevReading);
                        updatedDevice.IdxStatus = mInternal.BacObjectIdTable.FindIndex(x => x.objectID == updatedDevice.IdxStatus);
                        mExternal._enabledDevices[i] = updatedDevice;
                    }

                    //for that the indexes have changed
                    mExternal.idxCommErr = mInternal.BacObjectIdTable.FindIndex(x => x.objectID == mExternal.idxCommErr);

                    // SortMBUSArray runs after every M-Bus ExternalID points at a BACnet table
                    // position; UpdateBACNetIndexes then reads the M-Bus entries in their new
                    // order.
                    mExternal.SortMBUSArray();

                    // Updating the external index of the internal BacObject table with the position in the external BacObject table
                    UpdateBACNetIndexes();

                    // The counter is reset to 0 before the alarm and fault tables are built; the
                    // MBS path ends with the same call sequence.
                    mInternal.ProcIdGenerator = 0;
                    mInternal.CreateAlarmFaultTables();

                    // Conversions are built after the sort, so each ConversionID indexes
                    // activeConversions as built for the final enabled lists.
                    CreateConversionsTable();

                    mInternal.CreateStatesTable();
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Prepares the export when MBS is the extra protocol. Every exported BACnet, M-Bus and MBS
        /// entry gets link-table items, and ExternalIDs are replaced by link indexes instead of
        /// direct positions on the other side. After CreateLinkTables, several passes find partners
        /// by ConfigID and call UpdateLinkTable with an index and a position, so the order of the
        /// passes matters. Unlike the plain path, virtual rows stay in EnabledBacObjects.
        /// </summary>
        public void PreXBLActionsWithExtra()
        {
            // A new link table replaces the inherited one, dropping items from any earlier export.
            mLinkTable = new LinkTable();
            mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
            mExternal._enabledMbusObjects = new List<MbusObject>();
            mExternal._enabledDevices = new List<MbusDevice>();
            mExternal._enabledMbusErrorObjects = new List<MbusObject>();
            mInternal.ErrorSignals = new List<BACNetSrvObject>();
            // MbsObjects is emptied as well, since CreateMBSObjectExtra appends to it and returns
            // its last element; it grows by one entry per exported row.
            mExtraMBS.MbsObjects = new List<MbsObject>();
            mExtraMBS.EnabledMbsObjects = new List<MbsObject>();
            // Running register value handed to each new MBS entry, in the order the rows are
            // exported.
            int mbsRegister = 0;

            int i;
            for (i = 0; i < mInternal.BacObjects.Count; i++)
            {
                // Virtual rows are exported here too. Every exported row goes into
                // EnabledBacObjects, and its M-Bus partner goes into the error list or the normal
                // list depending on IsVirtual.
                if (mInternal.BacObjects[i].Active && mExternal.IsEnabledDevice(mExternal._mbusObjects[i]))
                {
                    BACNetSrvObject tempObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                    tempObject.ExternalID = (short)mInternal.EnabledBacObjects.Count;
                    mInternal.EnabledBacObjects.Add(tempObject);

                    if (mInternal.BacObjects[i].IsVirtual)
                    {
                        MbusObject errorMbusObject = new MbusObject(mExternal._mbusObjects[i]);
                        // ExternalID is the row's position in EnabledBacObjects, so the fifth
                        // exported row gives 4; this links the M-Bus entry to its BACnet partner
                        // before link tables exist.
                        errorMbusObject.ExternalID = (short)mInternal.EnabledBacObjects.Count - 1;
                        mExternal._enabledMbusErrorObjects.Add(errorMbusObject);
                    }
                    else
                    {
                        MbusObject tempMbusObject = new MbusObject(mExternal._mbusObjects[i]);
                        tempMbusObject.ExternalID = (short)mInternal.EnabledBacObjects.Count - 1;
                        mExternal._enabledMbusObjects.Add(tempMbusObject);
                    }

                    //---- MBS Objects
                    MbsObject extraMbsObject = CreateMBSObjectExtra(mInternal.BacObjects[i], mbsRegister);
                    mExtraMBS.EnabledMbsObjects.Add(extraMbsObject);
                    // Format 1 moves the register on by two per signal, and other formats by one.
                    // For example, three signals in format 1 get 0, 2 and 4, and in format 0 they
                    // get 0, 1 and 2.
                    if (mExtraMBS.FormatExtra == 1)
                    {
                        mbsRegister++;
                    }
                    mbsRegister++;
                }
            }

            //-- Changing conversion indexes in template
            CreateConversionsTable();

            // Conversion IDs are copied by position. This works because EnabledMbsObjects received
            // exactly one entry per EnabledBacObjects entry, in the same order.
            for (i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                mExtraMBS.EnabledMbsObjects[i].conversionID = mInternal.EnabledBacObjects[i].ConversionID;
            }
            // Enabled devices must exist before CreateLinkTables, which gives link items to each
            // device's three indexes.
            mExternal.CreateEnabledDevicesList();
            

            //--- Create Linktables
            //--- First create the list with all the LinkTables sorted in the right position
            CreateLinkTables();


            //--- Update the ext_id in both lists with the index in the linktable --- //
            i = 0;
            // First pass: each BACnet entry finds its M-Bus and MBS partners by ConfigID, and
            // UpdateLinkTable gets each partner's link index with the BACnet ObjectID. Device
            // error signals use the per-device link indexes, and bus-wide ones use the four global
            // indexes.
            while (i < mInternal.EnabledBacObjects.Count)
            {
                int extObjIdx;
                if (mInternal.EnabledBacObjects[i].IsVirtual) //-- Error Objects
                {
                    int idx = mExternal._enabledMbusErrorObjects.FindIndex(x => x.ConfigID == mInternal.EnabledBacObjects[i].ConfigID);
                    int deviceIndex = mExternal._enabledMbusErrorObjects[idx].DeviceIndex;

                    // DeviceIndex 255 means no device and is treated like -1, so the signal is
                    // handled as a bus-wide one.
                    if (deviceIndex == 255)
                    {
                        deviceIndex = -1;
                    }

                    if (deviceIndex != -1)  //-- In this case the error signal is a device error signal ( connection status, device comm error, device force device reading
                    {
                        switch (mExternal._enabledMbusErrorObjects[idx].Code)
                        {
                            case MbusCode.COMM_ERR:
                                // After CreateLinkTables, IdxCommError, IdxForceDevReading and
                                // IdxStatus on each device hold link-table indexes.
                                extObjIdx = mExternal._enabledDevices[deviceIndex].IdxCommError;
                                mLinkTable.UpdateLinkTable(extObjIdx, mInternal.EnabledBacObjects[i].ObjectID);
                                break;

                            case MbusCode.DEV_FORCE_READ:
                                extObjIdx = mExternal._enabledDevices[deviceIndex].IdxForceDevReading;
                                mLinkTable.UpdateLinkTable(extObjIdx, mInternal.EnabledBacObjects[i].ObjectID);
                                break;

                            case MbusCode.DEV_STATUS:
                                extObjIdx = mExternal._enabledDevices[deviceIndex].IdxStatus;
                                mLinkTable.UpdateLinkTable(extObjIdx, mInternal.EnabledBacObjects[i].ObjectID);
                                break;
                        }
                    }
                    else  //-- Global error signals
                    {
                        switch (mExternal._enabledMbusErrorObjects[idx].Code)
                        {
                            case MbusCode.COMM_ERR:
                                extObjIdx = mExternal.idxCommErr;
                                mLinkTable.UpdateLinkTable(extObjIdx, mInternal.EnabledBacObjects[i].ObjectID);
                                break;
                            case MbusCode.BUS_ACTIVITY:
                                extObjIdx = mExternal.idxBusActivity;
                                mLinkTable.UpdateLinkTable(extObjIdx, mInternal.EnabledBacObjects[i].ObjectID);
                                break;
                            case MbusCode.CONT_POLLING:
                                extObjIdx = mExternal.idxContPolling;
                                mLinkTable.UpdateLinkTable(extObjIdx, mInternal.EnabledBacObjects[i].ObjectID);
                                break;
                            case MbusCode.FORCE_BUS_READ:
                                extObjIdx = mExternal.idxForceBusReading;
                                mLinkTable.UpdateLinkTable(extObjIdx, mInternal.EnabledBacObjects[i].ObjectID);
                                break;
                        }

                    }

                    // Every exported row also has an MBS partner; its externalID has been a link
                    // index since CreateLinkTables.
                    idx = mExtraMBS.EnabledMbsObjects.FindIndex(x => x.configID == mInternal.EnabledBacObjects[i].ConfigID);
                    extObjIdx = mExtraMBS.EnabledMbsObjects[idx].externalID;
                    mLinkTable.UpdateLinkTable(extObjIdx, mInternal.EnabledBacObjects[i].ObjectID);

                }
                else
                {
                    int idx = mExternal._enabledMbusObjects.FindIndex(x => x.ConfigID == mInternal.EnabledBacObjects[i].ConfigID);
                    extObjIdx = mExternal._enabledMbusObjects[idx].ExternalID;
                    mLinkTable.UpdateLinkTable(extObjIdx, mInternal.EnabledBacObjects[i].ObjectID);

                    //-- MBS
                    idx = mExtraMBS.EnabledMbsObjects.FindIndex(x => x.configID == mInternal.EnabledBacObjects[i].ConfigID);
                    extObjIdx = mExtraMBS.EnabledMbsObjects[idx].externalID;
                    mLinkTable.UpdateLinkTable(extObjIdx, mInternal.EnabledBacObjects[i].ObjectID);
                }
                i++;
            }

            //--- ORDER ARRAYS INDEXES WITH THE NEW CONFIGID
            mInternal.EnabledBacObjects = mInternal.EnabledBacObjects.OrderBy(x => x.ObjectID).ToList();
            // Sorts again by ObjectID and rebuilds the lookup table; the second pass then uses
            // positions in this sorted order.
            mInternal.FillBacOnbjectAuxTable();

            i = 0;
            // Second pass: same lookups as the first, but UpdateLinkTable gets the sorted BACnet
            // position i in place of the ObjectID.
            while (i < mInternal.EnabledBacObjects.Count)
            {
                int extObjIdx;
                if (mInternal.EnabledBacObjects[i].IsVirtual)
                {
                    int idx = mExternal._enabledMbusErrorObjects.FindIndex(x => x.ConfigID == mInternal.EnabledBacObjects[i].ConfigID);
                    int errorObjectIdx = mExternal._enabledMbusErrorObjects[idx].DeviceIndex;
                    MbusCode mbusCode = mExternal._enabledMbusErrorObjects[idx].Code;

                    if (errorObjectIdx == 255)
                    {
                        errorObjectIdx = -1;
                    }

                    if (errorObjectIdx != -1)
                    {
                        switch (mbusCode)
                        {
                            case MbusCode.COMM_ERR:
                                extObjIdx = mExternal._enabledDevices[errorObjectIdx].IdxCommError;
                                mLinkTable.UpdateLinkTable(extObjIdx, i);
                                break;
                            case MbusCode.DEV_FORCE_READ:
                                extObjIdx = mExternal._enabledDevices[errorObjectIdx].IdxForceDevReading;
                                mLinkTable.UpdateLinkTable(extObjIdx, i);
                                break;
                            case MbusCode.DEV_STATUS:
                                extObjIdx = mExternal._enabledDevices[errorObjectIdx].IdxStatus;
                                mLinkTable.UpdateLinkTable(extObjIdx, i);
                                break;
                        }
                    }
                    else  //-- Global error signals
                    {
                        switch (mExternal._enabledMbusErrorObjects[idx].Code)
                        {
                            case MbusCode.COMM_ERR:
                                extObjIdx = mExternal.idxCommErr;
                                mLinkTable.UpdateLinkTable(extObjIdx, i);
                                break;
                            case MbusCode.BUS_ACTIVITY:
                                extObjIdx = mExternal.idxBusActivity;
                                mLinkTable.UpdateLinkTable(extObjIdx, i);
                                break;
                            case MbusCode.CONT_POLLING:
                                extObjIdx = mExternal.idxContPolling;
                                mLinkTable.UpdateLinkTable(extObjIdx, i);
                                break;
                            case MbusCode.FORCE_BUS_READ:
                                extObjIdx = mExternal.idxForceBusReading;
                                mLinkTable.UpdateLinkTable(extObjIdx, i);
                                break;
                        }
                    }

                    idx = mExtraMBS.EnabledMbsObjects.FindIndex(x => x.configID == mInternal.EnabledBacObjects[i].ConfigID);
                    extObjIdx = mExtraMBS.EnabledMbsObjects[idx].externalID;
                    mLinkTable.UpdateLinkTable(extObjIdx, i);
                }
                else
                {
                    int idx = mExternal._enabledMbusObjects.FindIndex(x => x.ConfigID == mInternal.EnabledBacObjects[i].ConfigID);
                    extObjIdx = mExternal._enabledMbusObjects[idx].ExternalID;
                    mLinkTable.UpdateLinkTable(extObjIdx, i);

                    idx = mExtraMBS.EnabledMbsObjects.FindIndex(x => x.configID == mInternal.EnabledBacObjects[i].ConfigID);
                    extObjIdx = mExtraMBS.EnabledMbsObjects[idx].externalID;
                    mLinkTable.UpdateLinkTable(extObjIdx, i);
                }
                i++;
            }

            // M-Bus entries are sorted before the third pass, which links each one to its new
            // position i.
            mExternal.SortMBUSArray();

            // Third pass: each normal M-Bus entry links the partner BACnet link index to position
            // i, and the partner MBS link index with an offset of one.
            i = 0;
            // Updating the external index of the internal BacObject table with the position in the external BacObject table
            while (i < mExternal._enabledMbusObjects.Count)
            {
                //--- External
                int bacObjIdx = mInternal.EnabledBacObjects.FindIndex(x => x.ConfigID == mExternal._enabledMbusObjects[i].ConfigID);
                int extIdx = mInternal.EnabledBacObjects[bacObjIdx].ExternalID;
                mLinkTable.UpdateLinkTable(extIdx, i);

                //--- MBS
                bacObjIdx = mExtraMBS.EnabledMbsObjects.FindIndex(x => x.configID == mExternal._enabledMbusObjects[i].ConfigID);
                extIdx = mExtraMBS.EnabledMbsObjects[bacObjIdx].externalID;
                mLinkTable.UpdateLinkTable(extIdx + 1, i);

                i++;
            }

            i = 0;
            // Fourth pass: each M-Bus error entry links its BACnet link index, and its MBS link
            // index with an offset of one, to the slot GetExternalIdx gives for its code and
            // device.
            while (i < mExternal._enabledMbusErrorObjects.Count)
            {
                int devIndex = mExternal._enabledMbusErrorObjects[i].DeviceIndex;
                MbusCode code = mExternal._enabledMbusErrorObjects[i].Code;

                //--- External
                int bacObjIdx = mInternal.EnabledBacObjects.FindIndex(x => x.ConfigID == mExternal._enabledMbusErrorObjects[i].ConfigID);
                int extIdx = mInternal.EnabledBacObjects[bacObjIdx].ExternalID;
                mLinkTable.UpdateLinkTable(extIdx, JalvirixMbus.GetExternalIdx(code, devIndex));

                //--- MBS
                bacObjIdx = mExtraMBS.EnabledMbsObjects.FindIndex(x => x.configID == mExternal._enabledMbusErrorObjects[i].ConfigID);
                extIdx = mExtraMBS.EnabledMbsObjects[bacObjIdx].externalID;
                mLinkTable.UpdateLinkTable(extIdx + 1, JalvirixMbus.GetExternalIdx(code, devIndex));

                i++;
            }

            //!!--- This must be the last one in order to be visible to the whole project
            i = 0;
            // Fifth pass: each MBS entry links the BACnet link index and the M-Bus or device link
            // index, both with an offset of one, to its MBS position i. Virtual entries find the
            // M-Bus index through the device or global fields, as in the earlier passes.
            while (i < mExtraMBS.EnabledMbsObjects.Count)
            {
                int bacObjIdx;
                if (mExtraMBS.EnabledMbsObjects[i].isVirtual)
                {
                    int extIdx;

                    //-- Internal
                    bacObjIdx = mInternal.EnabledBacObjects.FindIndex(x => x.ConfigID == mExtraMBS.EnabledMbsObjects[i].configID);
                    extIdx = mInternal.EnabledBacObjects[bacObjIdx].ExternalID;
                    mLinkTable.UpdateLinkTable(extIdx + 1, i);

                    //--- External
                    bacObjIdx = mExternal._enabledMbusErrorObjects.FindIndex(x => x.ConfigID == mExtraMBS.EnabledMbsObjects[i].configID);
                    int devIndex = mExternal._enabledMbusErrorObjects[bacObjIdx].DeviceIndex;
                    MbusCode code = mExternal._enabledMbusErrorObjects[bacObjIdx].Code;

                    if (devIndex == 255)
                    {
                        devIndex = -1;
                    }

                    if (devIndex != -1)
                    {
                        switch (code)
                        {
                            case MbusCode.COMM_ERR:
                                extIdx = mExternal._enabledDevices[devIndex].IdxCommError;
                                mLinkTable.UpdateLinkTable(extIdx + 1, i);
                                break;
                            case MbusCode.DEV_FORCE_READ:
                                extIdx = mExternal._enabledDevices[devIndex].IdxForceDevReading;
                                mLinkTable.UpdateLinkTable(extIdx + 1, i);
                                break;
                            case MbusCode.DEV_STATUS:
                                extIdx = mExternal._enabledDevices[devIndex].IdxStatus;
                                mLinkTable.UpdateLinkTable(extIdx + 1, i);
                                break;
                        }
                    }
                    else  //-- Global error signals
                    {
                        switch (mExternal._enabledMbusErrorObjects[bacObjIdx].Code)
                        {
                            case MbusCode.COMM_ERR:
                                extIdx = mExternal.idxCommErr;
                                mLinkTable.UpdateLinkTable(extIdx + 1, i);
                                break;
                            case MbusCode.BUS_ACTIVITY:
                                extIdx = mExternal.idxBusActivity;
                                mLinkTable.UpdateLinkTable(extIdx + 1, i);
                                break;
                            case MbusCode.CONT_POLLING:
                                extIdx = mExternal.idxContPolling;
                                mLinkTable.UpdateLinkTable(extIdx + 1, i);
                                break;
                            case MbusCode.FORCE_BUS_READ:
                                extIdx = mExternal.idxForceBusReading;
                                mLinkTable.UpdateLinkTable(extIdx + 1, i);
                                break;
                        }
                    }
                }
                else
                {
                    //--- Internal
                    bacObjIdx = mInternal.EnabledBacObjects.FindIndex(x => x.ConfigID == mExtraMBS.EnabledMbsObjects[i].configID);
                    int extIdx = mInternal.EnabledBacObjects[bacObjIdx].ExternalID;
                    mLinkTable.UpdateLinkTable(extIdx + 1, i);

                    bacObjIdx = mExternal._enabledMbusObjects.FindIndex(x => x.ConfigID == mExtraMBS.EnabledMbsObjects[i].configID);
                    extIdx = mExternal._enabledMbusObjects[bacObjIdx].ExternalID;
                    mLinkTable.UpdateLinkTable(extIdx + 1, i);
                }
                i++;
            }

            // Ends the same way as the plain path. CreateConversionsTable runs again here, after
            // the link tables have replaced the ExternalIDs.
            mInternal.ProcIdGenerator = 0;
            mInternal.CreateAlarmFaultTables();

            CreateConversionsTable();
            mInternal.CreateStatesTable();
        }

        /// <summary>
        /// Creates two link items per exported entry and stores the index returned for the first
        /// back into the entry's ExternalID, or into the device's index field. After this call
        /// those fields are link-table indexes, not positions. The first argument differs per side:
        /// BACnet uses 1 and 2, M-Bus, device and global indexes use 0 and 2, and MBS uses 0 and 1.
        /// The fourth argument is false for the first item and true for the second.
        /// </summary>
        private void CreateLinkTables()
        {
            mLinkTable.ClearTable();

            //-- BACnet objects
            for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                // Each object is copied, edited and written back, the same pattern used for list
                // elements throughout this class.
                BACNetSrvObject tempObject = new BACNetSrvObject(mInternal.EnabledBacObjects[i]);
                tempObject.UseLinkTables = true;
                int newID = mLinkTable.CreateNewLinkItem(1, tempObject.ExternalID, tempObject.ConversionID, false);
                mLinkTable.CreateNewLinkItem(2, tempObject.ExternalID, 255, true);

                tempObject.ExternalID = newID;
                mInternal.EnabledBacObjects[i] = tempObject;
            }

            for (int i = 0; i < mExternal._enabledMbusObjects.Count; i++)
            {
                MbusObject tempMbusObject = new MbusObject(mExternal._enabledMbusObjects[i]);
                tempMbusObject.UseLinkTables = true;
                int newID = (short)mLinkTable.CreateNewLinkItem(0, tempMbusObject.ExternalID, tempMbusObject.ConversionID, false);
                mLinkTable.CreateNewLinkItem(2, tempMbusObject.ExternalID, tempMbusObject.ConversionID, true);
                tempMbusObject.ExternalID = (short)newID;
                mExternal._enabledMbusObjects[i] = tempMbusObject;
            }

            // Devices are edited directly through the list indexer. Each device's comm-error,
            // status and force-read indexes are replaced by link indexes, with ConversionID 255 on
            // both items.
            for (int i = 0; i < mExternal._enabledDevices.Count; i++)
            {
                mExternal._enabledDevices[i].UseLinkTables = true;

                int newID = (short)mLinkTable.CreateNewLinkItem(0, mExternal._enabledDevices[i].IdxCommError, 255, false);
                mLinkTable.CreateNewLinkItem(2, mExternal._enabledDevices[i].IdxCommError, 255, true);
                mExternal._enabledDevices[i].IdxCommError = (short)newID;

                newID = (short)mLinkTable.CreateNewLinkItem(0, mExternal._enabledDevices[i].IdxStatus, 255, false);
                mLinkTable.CreateNewLinkItem(2, mExternal._enabledDevices[i].IdxStatus, 255, true);
                mExternal._enabledDevices[i].IdxStatus = (short)newID;

                newID = (short)mLinkTable.CreateNewLinkItem(0, mExternal._enabledDevices[i].IdxForceDevReading, 255, false);
                mLinkTable.CreateNewLinkItem(2, mExternal._enabledDevices[i].IdxForceDevReading, 255, true);
                mExternal._enabledDevices[i].IdxForceDevReading = (short)newID;
            }
            // The four bus-level indexes also get link items, and each has its flag set beside it;
            // PreXBLActions clears these flags for exports without MBS.
            mExternal.useLinkTables_idxBusActivity = true;
            int linkTableIdx = (short)mLinkTable.CreateNewLinkItem(0, mExternal.idxBusActivity, 255, false);
            mLinkTable.CreateNewLinkItem(2, mExternal.idxBusActivity, 255, true);
            mExternal.idxBusActivity = (short)linkTableIdx;

            mExternal.useLinkTables_idxCommErr = true;
            linkTableIdx = (short)mLinkTable.CreateNewLinkItem(0, mExternal.idxCommErr, 255, false);
            mLinkTable.CreateNewLinkItem(2, mExternal.idxCommErr, 255, true);
            mExternal.idxCommErr = (short)linkTableIdx;

            mExternal.useLinkTables_idxContPolling = true;
            linkTableIdx = (short)mLinkTable.CreateNewLinkItem(0, mExternal.idxContPolling, 255, false);
            mLinkTable.CreateNewLinkItem(2, mExternal.idxContPolling, 255, true);
            mExternal.idxContPolling = (short)linkTableIdx;

            mExternal.useLinkTables_idxForceBusReading = true;
            linkTableIdx = (short)mLinkTable.CreateNewLinkItem(0, mExternal.idxForceBusReading, 255, false);
            mLinkTable.CreateNewLinkItem(2, mExternal.idxForceBusReading, 255, true);
            mExternal.idxForceBusReading = (short)linkTableIdx;


            // MBS entries come last, so their link items follow all the others. Only their second
            // item carries the ConversionID.
            for (int i = 0; i < mExtraMBS.EnabledMbsObjects.Count; i++)
            {
                MbsObject tempMbsObject = new MbsObject(mExtraMBS.EnabledMbsObjects[i]);
                tempMbsObject.useLinkTables = true;
                int newID = (short)mLinkTable.CreateNewLinkItem(0, tempMbsObject.externalID, 255, false);
                mLinkTable.CreateNewLinkItem(1, tempMbsObject.externalID, tempMbsObject.conversionID, true);
                tempMbsObject.externalID = (short)newID;
                mExtraMBS.EnabledMbsObjects[i] = tempMbsObject;
            }
        }

        /// <summary>
        /// Builds the MBS entry for one BACnet object. Input objects use read holding register and
        /// all others write holding register. FormatExtra 0 gives a 16-bit SHORT, and any other
        /// value gives length MAX_LENGTH_STRING with FLOAT. Slave number is 255 and the name is
        /// empty. ConfigID, ExternalID, the active, fixed, virtual and general flags, and
        /// ConversionID are copied from the BACnet object.
        /// </summary>
        private MbsObject CreateMBSObjectExtra(BACNetSrvObject bacObject, int register)
        {
            int length = 16;
            DataFormat dataFormat = DataFormat.SHORT;
            int numRegisters = register;
            int slaveNumber = 255;
            FunctionCodes functionCode;

            if (JalvirixBACnet.ObjectIsInput(bacObject))
                functionCode = FunctionCodes.READ_HOLDING_REGISTER;
            else
                functionCode = FunctionCodes.WRITE_HOLDING_REGISTER;

            if (mExtraMBS.FormatExtra == 0)
            {
                length = 16;
                dataFormat = DataFormat.SHORT;
            }
            else
            {
                length = MAX_LENGTH_STRING;
                dataFormat = DataFormat.FLOAT;
            }

            mExtraMBS.CreateMBSObject(bacObject.ConfigID, bacObject.ExternalID, "", bacObject.Active, length, (int)dataFormat, numRegisters, slaveNumber, (int)functionCode, bacObject.IsFixed, bacObject.IsVirtual, bacObject.IsGeneral, bacObject.ConversionID);
            // Returns a copy of the last MbsObjects entry, which is the one CreateMBSObject just
            // appended.
            return new MbsObject(mExtraMBS.MbsObjects.Last());
        }

        /// <summary>
        /// After SortMBUSArray, each M-Bus ExternalID is a BACnet table position. This follows it
        /// to the BACnet object and sets that object's ExternalID to 0x8000 plus the M-Bus
        /// position; for example, M-Bus position 5 gives 0x8005, which is 32773.
        /// </summary>
        private void UpdateBACNetIndexes()
        {
            for (int i = 0; i < mExternal._enabledMbusObjects.Count; i++)
            {
                //-- skip general signals
                int extIdx = mExternal._enabledMbusObjects[i].ExternalID;
                if (extIdx != -1)
                {
                    int objId = mInternal.BacObjectIdTable[extIdx].objectID;
                    BACNetSrvObject tempBacObject = new BACNetSrvObject(mInternal.EnabledBacObjects.Find(x => x.ObjectID == objId));
                    tempBacObject.ExternalID = 0x8000 + i;
                    int indexObj = mInternal.EnabledBacObjects.FindIndex(x => x.ObjectID == objId);
                    mInternal.EnabledBacObjects[indexObj] = tempBacObject;
                }
            }
        }

        /// <summary>
        /// Rebuilds activeConversions and activeMappings from scratch. Each enabled BACnet and
        /// M-Bus object gets an index into activeConversions, or 0xFF (255) when it has nothing to
        /// convert. On the BACnet side, filters count only for non-input objects while operations
        /// always count; on the M-Bus side either one counts.
        /// </summary>
        private void CreateConversionsTable()
        {
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();

            for (int i = 0; i < mInternal.EnabledBacObjects.Count; i++)
            {
                int conversionIdx = 0xFF;
                if ((!JalvirixBACnet.ObjectIsInput(mInternal.EnabledBacObjects[i]) && mInternal.EnabledBacObjects[i].FilterIDs.Count > 0) ||
                     mInternal.EnabledBacObjects[i].OperationIDs.Count > 0)
                {
                    // CreateConversionList works on activeConversions and returns the index the
                    // object should use.
                    conversionIdx = JalvirixConversion.CreateConversionList(mInternal.EnabledBacObjects[i].FilterIDs, mInternal.EnabledBacObjects[i].OperationIDs,
                        mFilters, mOperations, activeConversions);
                }

                BACNetSrvObject tempObject = new BACNetSrvObject(mInternal.EnabledBacObjects[i]);
                tempObject.ConversionID = (short)conversionIdx;
                mInternal.EnabledBacObjects[i] = tempObject;
            }

            for (int i = 0; i < mExternal._enabledMbusObjects.Count; i++)
            {
                int conversionIdx = 0xFF;
                if (mExternal._enabledMbusObjects[i].FilterIDs.Count > 0 || mExternal._enabledMbusObjects[i].OperationIDs.Count > 0)
                {
                    conversionIdx = JalvirixConversion.CreateConversionList(mExternal._enabledMbusObjects[i].FilterIDs, mExternal._enabledMbusObjects[i].OperationIDs,
                        mFilters, mOperations, activeConversions);
                }

                MbusObject tempObject = new MbusObject(mExternal._enabledMbusObjects[i]);
                tempObject.ConversionID = (short)conversionIdx;
                mExternal._enabledMbusObjects[i] = tempObject;
            }
        }

        /// <summary>
        /// Puts BacObjects back into ConfigID order after export; any error is logged and returns
        /// false with a resource message.
        /// </summary>
        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                messageError = Properties.Resources.error_postXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// XBLInfo[2] is given to the BACnet model and XBLInfo[3] to the M-Bus model. A shorter
        /// list or a different element type throws, which is logged and returns false.
        /// </summary>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> XBLInfo)
        {
            try
            {
                mInternal.UpdateBACNetParametersFromXBL((XblNode)XBLInfo[2]);
                mExternal.UpdateMBUSParametersFromXBL((XblNode)XBLInfo[3]);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("UpdateProjectParametersFromXBL", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps a licence number to limits of 25 objects per meter: 10 gives 250, 20 gives 500, 50
        /// gives 1250, 60 gives 1500 and 120 gives 3000. Any other number sets all three limits to
        /// -1, which CheckLicense treats as no limit. Non-numeric text throws from Convert.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            int license = Convert.ToInt32(appLicense);

            if (licenseType == 0)  // Object licences
            {
                switch (license)
                {
                    case 10:
                        mExternal.maxDevices = 10;
                        mInternal.maxObjects = 250;
                        mExternal.maxObjects = 250;
                        break;
                    case 20:
                        mExternal.maxDevices = 20;
                        mInternal.maxObjects = 500;
                        mExternal.maxObjects = 500;
                        break;
                    case 50:
                        mExternal.maxDevices = 50;
                        mInternal.maxObjects = 1250;
                        mExternal.maxObjects = 1250;
                        break;
                    case 60:
                        mExternal.maxDevices = 60;
                        mInternal.maxObjects = 1500;
                        mExternal.maxObjects = 1500;
                        break;
                    case 120:
                        mExternal.maxDevices = 120;
                        mInternal.maxObjects = 3000;
                        mExternal.maxObjects = 3000;
                        break;
                    default:
                        mExternal.maxDevices = -1;
                        mInternal.maxObjects = -1;
                        mExternal.maxObjects = -1;

                        break;
                }
            }
        }

        /// <summary>
        /// Uses the same table, keyed by selectedIndex. Any other value clears the limits to -1
        /// and, when deviceLicense is not null, applies that licence through UpdateProjectLicense.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            switch (selectedIndex)
            {
                case 10:
                    mExternal.maxDevices = 10;
                    mInternal.maxObjects = 250;
                    mExternal.maxObjects = 250;
                    break;
                case 20:
                    mExternal.maxDevices = 20;
                    mInternal.maxObjects = 500;
                    mExternal.maxObjects = 500;
                    break;
                case 50:
                    mExternal.maxDevices = 50;
                    mInternal.maxObjects = 1250;
                    mExternal.maxObjects = 1250;
                    break;
                case 60:
                    mExternal.maxDevices = 60;
                    mInternal.maxObjects = 1500;
                    mExternal.maxObjects = 1500;
                    break;
                case 120:
                    mExternal.maxDevices = 120;
                    mInternal.maxObjects = 3000;
                    mExternal.maxObjects = 3000;
                    break;
                default:
                    mExternal.maxDevices = -1;
                    mInternal.maxObjects = -1;
                    mExternal.maxObjects = -1;

                    if (deviceLicense != null)
                    {
                        UpdateProjectLicense(deviceLicense);
                    }
                    break;
            }
        }

        /// <summary>
        /// Counts every active row, whether or not its device is enabled, unlike CheckLicense,
        /// which also requires an enabled device.
        /// </summary>
        public override int GetActiveSignals()
        {
            int numActiveSignals = 0;
            foreach (BACNetSrvObject b in mInternal.BacObjects)
            {
                if (b.Active) numActiveSignals++;
            }
            return numActiveSignals;
        }

        public override int GetMaxSignals()
        {
            return mInternal.maxObjects;
        }

        /// <summary>
        /// Short text shown next to a licence number; numbers without a case give "-", and
        /// non-numeric text throws.
        /// </summary>
        internal static string GetLicenseComment(string license)
        {
            int actualLicense = Convert.ToInt32(license);

            switch (actualLicense)
            {
                case 10:
                    return "Max Obj=250 / Max MBUS Meters=10";
                case 20:
                    return "Max Obj=500 / Max MBUS Meters=20";
                case 60:
                    return "Max Obj=1500 / Max MBUS Meters=60";
                case 120:
                    return "Max Obj=3000 / Max MBUS Meters=120";
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Re-raises with String.Empty as sender, so the model's sender is not passed on.
        /// </summary>
        void UpdateSignals(object sender, EventArgs e)
        {
            UpdateSignalsGridView(String.Empty, e);
        }

        /// <summary>
        /// The sender must be a CellModificationModel, or the cast throws; it is passed on as the
        /// sender of the project event.
        /// </summary>
        void UpdateThisSignal(Object sender, EventArgs e)
        {
            CellModificationModel cellModification = (CellModificationModel)sender;
            UpdateThisSignalGridView(cellModification, e);
        }

        void UpdateNeedSaveProtocol(object sender, EventArgs e)
        {
            UpdateNeedSave(String.Empty, e);
        }

        private void AutoEnumRegistersHandler(object sender, EventArgs e)
        {
            AutoEnumColMainHandler(sender, e);
        }

        /// <summary>
        /// Sets which cells of one grid row can be edited; cell 0 holds the 1-based ConfigID. The
        /// type cell's ReadOnly comes from BacTypeEnabled, so it is editable only for
        /// FORCE_BUS_READ, CONT_POLLING and DEV_FORCE_READ rows. Fixed and virtual rows also lock
        /// device, code, register and the first cell after the M-Bus columns, which is the
        /// conversion text cell added by PopulateExtraParameters.
        /// </summary>
        override public DataGridViewRow CheckThisRowSpecific(DataGridViewRow dataGridViewRow, int indexChanged, int rowIndex = -1)
        {
            // For example, cell 0 showing "7" addresses BacObjects[6] and _mbusObjects[6].
            int objCfgID = Convert.ToInt32(dataGridViewRow.Cells[0].Value) - 1;

            dataGridViewRow.Cells[mInternal.COL_BACTYPE].ReadOnly = BacTypeEnabled(objCfgID);

            if (mInternal.AutoBacName)
                dataGridViewRow.Cells[mInternal.COL_BACNAME].ReadOnly = true;
            else
                dataGridViewRow.Cells[mInternal.COL_BACNAME].ReadOnly = false;


            if (mInternal.BacObjects[objCfgID].IsFixed || mInternal.BacObjects[objCfgID].IsVirtual)
            {
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_DEVICE].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_CODE].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_REGISTER].ReadOnly = true;
                dataGridViewRow.Cells[mInternal.columnsCount + mExternal.columnsCount].ReadOnly = true;
            }

            return dataGridViewRow;
        }

        private bool BacTypeEnabled(int objectIndex)
        {
            bool enabled;
            switch (mExternal._mbusObjects[objectIndex].Code)
            {
                case MbusCode.FORCE_BUS_READ:
                case MbusCode.CONT_POLLING:
                case MbusCode.DEV_FORCE_READ:
                    enabled = false;
                    break;
                default:
                    enabled = true;
                    break;
            }

            return enabled;
        }

        /// <summary>
        /// Builds one grid row per object in a fixed order: BACnet cells, M-Bus cells, then the
        /// conversion text and button cells. Other methods depend on that order when they add
        /// mInternal.columnsCount to reach M-Bus cells. Rows on disabled devices get the disabled
        /// fore colour. The back colour is the general colour, the virtual colour, or the default
        /// when cell 1 is true. Any exception gives false, null rows and the message.
        /// </summary>
        override public bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<string[]> lines = new List<string[]>();
            List<DataGridViewRow> mRows = new List<DataGridViewRow>();

            try
            {
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    string[] values = new string[mInternal.columnsCount];
                    string[] valuesExt = new string[mExternal.columnsCount];

                    DataGridViewRow row = new DataGridViewRow();
                    // GetBACTypesList limits the type choices for control codes, so the BACnet
                    // cells need the M-Bus code of the same row.
                    mInternal.PopulateRow(ref row, i, GetBACTypesList(i));
                    mExternal.PopulateRow(ref row, i);
                    PopulateExtraParameters(ref row, i);
                    // Called with indexChanged -1. The returned row is the same object that was
                    // passed in, so the return value can be ignored.
                    CheckThisRowSpecific(row, -1);

                    Color colorExternalRow;
                    if (!mExternal.IsEnabledDevice(mExternal._mbusObjects[i])) colorExternalRow = JalvirixColors.FORE_CELL_DISABLED;
                    else colorExternalRow = JalvirixColors.FORE_CELL_ENABLED;

                    foreach (DataGridViewCell c in row.Cells)
                    {
                        if (mInternal.BacObjects[i].IsGeneral)
                            c.Style.BackColor = JalvirixColors.BACK_CELL_GENERAL;
                        else if (mInternal.BacObjects[i].IsVirtual)
                            c.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        else if (Convert.ToBoolean(row.Cells[1].Value)) c.Style.BackColor = JalvirixColors.BACK_CELL_DEFAULT;
                        c.Style.ForeColor = colorExternalRow;
                    }

                    mRows.Add(row);

                    // Hides the row when HideDisabledRows is set and its device is disabled;
                    // otherwise it is shown.
                    ApplyRowVisualization(row, i);

                }

            }
            catch (Exception ex) // In case of exception, clear rows and save exception
            {
                errorMessage = Properties.Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            rows = mRows;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// FORCE_BUS_READ, CONT_POLLING and DEV_FORCE_READ are offered only output and value types:
        /// AO, AV, BO, BV, MO and MV. Every other code also gets the input types, in the order AI,
        /// AO, AV, BI, BO, BV, MI, MO, MV.
        /// </summary>
        private List<BacnetType> GetBACTypesList(int i)
        {
            bool read = true;

            switch (mExternal._mbusObjects[i].Code)
            {
                case MbusCode.FORCE_BUS_READ:
                case MbusCode.CONT_POLLING:
                case MbusCode.DEV_FORCE_READ:
                    read = false;
                    break;
            }

            List<BacnetType> bacnetType = new List<BacnetType>();
            if (read) bacnetType.Add(BacnetType.AI);
            bacnetType.Add(BacnetType.AO);
            bacnetType.Add(BacnetType.AV);
            if (read) bacnetType.Add(BacnetType.BI);
            bacnetType.Add(BacnetType.BO);
            bacnetType.Add(BacnetType.BV);
            if (read) bacnetType.Add(BacnetType.MI);
            bacnetType.Add(BacnetType.MO);
            bacnetType.Add(BacnetType.MV);

            return bacnetType;
        }

        /// <summary>
        /// Rows for the MBS summary, with BACnet, M-Bus and MBS cells per object. A row is kept
        /// only when its cell count equals the three column counts added together. On an exception
        /// it logs, shows a message box over the first open form, and returns an empty list.
        /// </summary>
        override public List<DataGridViewRow> PopulateSummaryGridView()
        {
            List<string[]> lines = new List<string[]>();
            Exception exception = null;
            string[] values = new string[mInternal.columnsCount];
            string[] valuesExt = new string[mExternal.columnsCount];
            string[] valuesExtra = new string[mExtraMBS.columnsCount];
            List<DataGridViewRow> mRows = new List<DataGridViewRow>();
            try
            {
                for (int i = 0; i < mInternal.ObjectsCount; i++)
                {
                    DataGridViewRow row = new DataGridViewRow();
                    mInternal.PopulateRow(ref row, i, GetBACTypesList(i));
                    mExternal.PopulateRow(ref row, i);
                    mExtraMBS.PopulateExtraRow(ref row, i);
                    if (row.Cells.Count == mInternal.columnsCount + mExternal.columnsCount + mExtraMBS.columnsCount)
                    {
                        foreach (DataGridViewCell c in row.Cells)
                        {
                            // Cell 1 being true turns the whole row white; otherwise its cells
                            // keep their style.
                            if (Convert.ToBoolean(row.Cells[1].Value)) c.Style.BackColor = Color.White;
                        }
                        mRows.Add(row);
                    }
                }
            }
            catch (Exception ex) // In case of exception, clear rows and save exception
            {
                exception = ex;
            }

            if (exception != null)
            {
                JalvirixLog.WriteError(Properties.Resources.message_errorDataGrid, exception);
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_errorDataGrid + exception.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                mRows.Clear();
            }

            return mRows;
        }

        /// <summary>
        /// Appends two cells: a text cell with the conversion description and a button cell showing
        /// "Enabled" or "-". The click handler runs later, so it reads the ConfigID again from the
        /// selected row and overwrites the captured i with it instead of trusting the creation-time
        /// value.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            //Create the button cell
            DataGridViewTextButtonCell cellConversions = new DataGridViewTextButtonCell();
            DataGridViewTextBoxCell cellConversionsText = new DataGridViewTextBoxCell();

            cellConversionsText.Value = "";

            cellConversions = new DataGridViewTextButtonCell()
            {
                ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
                {
                    Control btn = (Control)o;

                    // The button's control sits two parents below the DataGridView. The first
                    // selected cell is taken as the clicked one, and the cell just to its left
                    // receives the new description.
                    DataGridViewCell selectedCell = ((DataGridView)btn.Parent.Parent).SelectedCells[0];
                    i = Convert.ToInt32(selectedCell.OwningRow.Cells[0].Value) - 1;

                    DataGridViewCell Conversions = ((DataGridView)btn.Parent.Parent).Rows[selectedCell.RowIndex].Cells[selectedCell.ColumnIndex - 1];

                    ConversionObject internalObject = JalvirixConversion.GetConversionObject(mInternal.BacObjects[i]);
                    ConversionObject externalObject = JalvirixConversion.GetConversionObject(mExternal._mbusObjects[i]);

                    // The dialog edits both sides' filters and operations and the MAP index; it
                    // also receives the project's MAP tables and whether the BACnet object is
                    // multistate.
                    using (frmSelectConversion frm = new frmSelectConversion(mFilters, mOperations, internalObject, externalObject,
                        Internal_Protocol.BACNET, External_Protocol.MBUS, mInternal.MapTables, mInternal.BacObjects[i].MapIndex, JalvirixBACnet.ObjectIsMultistate(mInternal.BacObjects[i])))
                    {
                        frm.ShowDialog();

                        if (frm.saveResults)
                        {
                            mInternal.BacObjects[i] = JalvirixConversion.ReplaceConversions(mInternal.BacObjects[i], frm.InternalObject, frm.MAPIndex);
                            mExternal._mbusObjects[i] = JalvirixConversion.ReplaceConversions(mExternal._mbusObjects[i], frm.ExternalObject);

                            // After saving, the button shows "Enabled" when either side has any
                            // filter or operation, or when a multistate object has a MAP index
                            // other than -1 and 0xFF. Otherwise the description is cleared and the
                            // button shows "-".
                            if (frm.InternalObject.filterIDs.Count != 0 || frm.InternalObject.operationIDs.Count != 0 || frm.ExternalObject.filterIDs.Count != 0 ||
                                frm.ExternalObject.operationIDs.Count != 0 || (frm.MAPIndex != -1 && frm.MAPIndex != 0xFF && JalvirixBACnet.ObjectIsMultistate(mInternal.BacObjects[i])))
                            {
                                Conversions.Value = JalvirixConversion.CreateStringFromConversions(frm.InternalObject.filterIDs, frm.InternalObject.operationIDs,
                                     frm.ExternalObject.filterIDs, frm.ExternalObject.operationIDs, frm.MAPIndex);
                                e.Text = "Enabled";
                            }
                            else
                            {
                                Conversions.Value = "";
                                e.Text = "-";
                            }
                            // Save is flagged whenever the dialog reports saved results, whether
                            // or not the values differ.
                            UpdateNeedSave(String.Empty, e);
                        }
                    }
                    e.Handled = true;
                }
            };
            // On first display, any MapIndex other than -1 counts as a conversion, without the
            // multistate and 0xFF checks used by the click handler.
            if (mInternal.BacObjects[i].FilterIDs.Count != 0 || mInternal.BacObjects[i].OperationIDs.Count != 0 ||
                       mExternal._mbusObjects[i].FilterIDs.Count != 0 || mExternal._mbusObjects[i].OperationIDs.Count != 0 ||
                       mInternal.BacObjects[i].MapIndex != -1)
            {
                cellConversionsText.Value = JalvirixConversion.CreateStringFromConversions(mInternal.BacObjects[i].FilterIDs, mInternal.BacObjects[i].OperationIDs,
                    mExternal._mbusObjects[i].FilterIDs, mExternal._mbusObjects[i].OperationIDs, mInternal.BacObjects[i].MapIndex);
                cellConversions.Value = "Enabled";
            }
            else
            {
                cellConversions.Value = "-";
            }

            row.Cells.Add(cellConversionsText);
            row.Cells.Add(cellConversions);

            //-- Disable the button for the error signals
            if (mInternal.BacObjects[i].IsVirtual)
            {
                cellConversions.ReadOnly = true;
            }

        }

        /// <summary>
        /// Splits a grid row into its BACnet and M-Bus cell ranges using the models' column counts,
        /// cloning each cell with its value. Each model then saves its part at the ConfigID from
        /// cell 0, which is 1-based.
        /// </summary>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            DataGridViewRow tempRow = new DataGridViewRow();
            int objID = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1;

            for (int i = 0; i < mInternal.GetInternalCols().Count; i++)
            {
                DataGridViewCell cloneCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                cloneCell.Value = oldDataRow.Cells[i].Value;
                tempRow.Cells.Add(cloneCell);
            }
            mInternal.SaveThisRow(tempRow, objID);

            tempRow = new DataGridViewRow();
            for (int i = mInternal.GetInternalCols().Count; i < mInternal.GetInternalCols().Count + mExternal.GetExternalCols().Count; i++)
            {
                DataGridViewCell cloneCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                cloneCell.Value = oldDataRow.Cells[i].Value;
                tempRow.Cells.Add(cloneCell);
            }
            mExternal.SaveThisRow(tempRow, objID);
        }

        /// <summary>
        /// With indexRow -1 or an empty list, it appends a blank pair (an AI object and an M-Bus
        /// MEASURE object on device 255, register 0) and returns the filled row. Otherwise it calls
        /// IncrementIdxConfig on both models, creates the pair with ConfigID one above the row at
        /// indexRow, sorts both lists by ConfigID, and returns an empty row.
        /// </summary>
        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow row = new DataGridViewRow();

            if (indexRow == -1 || mInternal.BacObjects.Count == 0)
            {
                mInternal.CreateBacNetObject(String.Empty, BacnetType.AI, false, 95, 255, -1, -1, mInternal.BacObjects.Count, mInternal.BacObjects.Count, false, false);
                mInternal.ObjectsCount++;

                mExternal.CreateMBUSObject(mExternal._mbusObjects.Count, mExternal._mbusObjects.Count, 255, MbusCode.MEASURE, 0, false, false, false);
                mExternal.objectsCount++;

                row = new DataGridViewRow();
                // Both counts were just incremented, so count minus one is the new last position
                // on both sides.
                mInternal.PopulateRow(ref row, mExternal.objectsCount - 1, GetBACTypesList(mExternal.objectsCount - 1));
                mExternal.PopulateRow(ref row, mInternal.ObjectsCount - 1);
                PopulateExtraParameters(ref row, mInternal.ObjectsCount - 1);
            }
            else
            {
                mInternal.IncrementIdxConfig(indexRow, 1);
                mExternal.IncrementIdxConfig(indexRow, 1);

                // For example, when the row at indexRow has ConfigID 3, the new pair gets ConfigID
                // 4, and the sort below puts it right after that row in both lists.
                int configID = mInternal.BacObjects[indexRow].ConfigID + 1;

                mInternal.CreateBacNetObject(String.Empty, BacnetType.AI, false, 95, 255, -1, -1, configID, configID, false, false);
                mInternal.ObjectsCount++;

                mExternal.CreateMBUSObject(configID, configID, 255, MbusCode.MEASURE, 0, false, false, false);
                mExternal.objectsCount++;

                mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
                mExternal._mbusObjects = mExternal._mbusObjects.OrderBy(o => o.ConfigID).ToList();
            }

            return row;
        }

        /// <summary>
        /// Inserts count blank pairs after indexRow, with ConfigIDs starting one above that row's;
        /// ConfigID 3 with count 2 gives 4 and 5. Both lists are then sorted. indexRow -1 does
        /// nothing.
        /// </summary>
        public override void CreateRows(int count, int indexRow = -1)
        {
            if (indexRow != -1)
            {
                mInternal.IncrementIdxConfig(indexRow, count);
                mExternal.IncrementIdxConfig(indexRow, count);

                int firstConfigID = mInternal.BacObjects[indexRow].ConfigID + 1;
                for (int i = firstConfigID; i < firstConfigID + count; i++)
                {
                    mInternal.CreateBacNetObject(String.Empty, BacnetType.AI, false, 95, 255, -1, -1, i, i, false, false);
                    mInternal.ObjectsCount++;

                    mExternal.CreateMBUSObject(i, i, 255, MbusCode.MEASURE, 0, false, false, false);
                    mExternal.objectsCount++;
                }

                mInternal.BacObjects = mInternal.BacObjects.OrderBy(x => x.ConfigID).ToList();
                mExternal._mbusObjects = mExternal._mbusObjects.OrderBy(o => o.ConfigID).ToList();
            }
        }

        /// <summary>
        /// Removes the pair at a position and renumbers both lists so that ConfigID and ExternalID
        /// equal the position again; deleting position 2 of 5 turns the old 3 and 4 into 2 and 3.
        /// Callers that delete several rows go from the highest ConfigID down, so earlier deletions
        /// don't move later targets.
        /// </summary>
        public override void DeleteObject(int index)
        {
            mInternal.BacObjects.RemoveAt(index);
            mExternal._mbusObjects.RemoveAt(index);

            mInternal.ObjectsCount = mInternal.BacObjects.Count;
            mExternal.objectsCount = mExternal._mbusObjects.Count;

            //---> Update the col ConfigID and ExternalID
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                BACNetSrvObject tempObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                tempObject.ConfigID = (short)i;
                tempObject.ExternalID = (short)i;
                mInternal.BacObjects[i] = tempObject;
            }

            for (int j = 0; j < mExternal._mbusObjects.Count; j++)
            {
                MbusObject tempObject = new MbusObject(mExternal._mbusObjects[j]);
                tempObject.ConfigID = (short)j;
                tempObject.ExternalID = (short)j;
                mExternal._mbusObjects[j] = tempObject;
            }
        }

        /// <summary>
        /// Fixed and virtual rows can't be removed; every other row can.
        /// </summary>
        public override bool IsRemovableRow(int index)
        {
            if (mInternal.BacObjects[index].IsFixed || mInternal.BacObjects[index].IsVirtual)
                return false;
            else return true;
        }

        public override bool IsVirtualRow(int index)
        {
            if (mInternal.BacObjects[index].IsVirtual)
            {
                return true;
            }

            else return false;
        }

        public override bool IsGeneralRow(int index)
        {
            if (mInternal.BacObjects[index].IsGeneral)
            {
                return true;
            }
            else return false;
        }

        /// <summary>
        /// Rows whose device is disabled use the disabled colour, and all others use black.
        /// </summary>
        public override Color GetRowForeColor(int objectIndex)
        {
            if (!mExternal.IsEnabledDevice(mExternal._mbusObjects[objectIndex])) return JalvirixColors.FORE_CELL_DISABLED;
            else return Color.Black;
        }

        /// <summary>
        /// Moves the pair one position on both models together and reports one step moved.
        /// </summary>
        public override int ModifyObjectsPosition(int index, SignalsMove move)
        {
            MoveRowByOne(index, move);
            return 1;
        }

        private void MoveRowByOne(int index, SignalsMove move)
        {
            mInternal.MoveRowByOne(index, move);
            mExternal.MoveRowByOne(index, move);
        }

        //-------------------------- Check Project -------------------------------
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            // The checks run in order and stop at the first failure: at least one enabled object,
            // BACnet parameters, M-Bus parameters, licence limits, then per-object checks. Only
            // the per-object step sets firstError, so callers pass -1 and read any other value as
            // the offending object's ConfigID.
            errorMessage = String.Empty;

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

            // CheckMBUSParams returns true, so this step doesn't fail.
            if (!CheckMBUSParams())
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking MBUS parameters";
                return false;
            }

            // CheckLicense also rebuilds EnabledBacObjects as part of counting.
            if (!CheckLicense(out errorMessage))
            {
                error = ErrorCheckProject.LICENSE;
                return false;
            }
            errorMessage = CheckObjects(ref firstError);
            if (firstError != -1)
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
            error = ErrorCheckProject.NO_ERROR;
            return true;
        }

        /// <summary>
        /// Checks the active objects in order: duplicate names, duplicate ObjectIDs, then each
        /// model's own checks. With AutoBacName, a repeated name counts only when a prefix also
        /// repeats among the rows with repeated names. Returns "0" when everything passes, and
        /// otherwise an error text with the first offender's ConfigID in firstError.
        /// </summary>
        private string CheckObjects(ref int firstError)
        {
            List<BACNetSrvObject> objects = mInternal.BacObjects.Where(x => x.Active).ToList();
            // Keeps the M-Bus rows whose BACnet partner at the same ConfigID is active, so
            // position i lines up with objects[i] while both lists are in ConfigID order.
            List<MbusObject> externalObjects = mExternal._mbusObjects.Where(x => mInternal.BacObjects[x.ConfigID].Active).ToList();

            // Skip(1) in each name group leaves only the second and later holders of a name; for
            // example, names A, B, A yield the second A.
            var duplicates = objects.GroupBy(s => s.Name).SelectMany(grp => grp.Skip(1));
            if (duplicates.Any())
            {
                if (mInternal.AutoBacName)
                {
                    // Takes every object whose name repeats, groups those by Prefix, and keeps the
                    // second and later members of each prefix group.
                    var duplicatesPrefix = objects.GroupBy(s => s.Name).Where(grp => grp.Count() > 1).SelectMany(grp => grp).GroupBy(s => s.Prefix).SelectMany(grp => grp.Skip(1));
                    if (duplicatesPrefix.Any())
                    {
                        firstError = duplicatesPrefix.ElementAt(0).ConfigID;
                        return "Duplicated BAC name";
                    }
                }
                else
                {
                    firstError = duplicates.ElementAt(0).ConfigID;
                    return "Duplicated BAC name";
                }
            }

            // Take(1) reports at most one extra object per ObjectID group, which is enough to find
            // the first duplicate.
            duplicates = objects.GroupBy(s => s.ObjectID).SelectMany(grp => grp.Skip(1).Take(1));
            if (duplicates.Any())
            {
                firstError = duplicates.ElementAt(0).ConfigID;
                return "Duplicated ObjectId";
            }


            // Objects are checked in list order; virtual rows skip the M-Bus check, and the first
            // non-"0" result is returned.
            for (int i = 0; i < objects.Count; i++)
            {
                string error = mInternal.CheckProjectObjects(objects[i], ref firstError);
                if (error != "0") return error;

                if (!objects[i].IsVirtual)
                {
                    error = mExternal.CheckProjectObjects(externalObjects[i], ref firstError);
                    if (error != "0") return error;
                }

            }
            return "0";
        }

        /// <summary>
        /// Removes from every object any filter or operation reference whose ConversionIndex is
        /// past the end of mFilters or mOperations; with 3 filters, index 3 is dropped and index 2
        /// kept. The loops run backwards so RemoveAt doesn't skip the following entry.
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                BACNetSrvObject tempObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                for (int j = tempObject.FilterIDs.Count; j > 0; j--)
                {
                    if (tempObject.FilterIDs[j - 1].ConversionIndex > (mFilters.Count - 1))
                    {
                        tempObject.FilterIDs.RemoveAt(j - 1);
                    }
                }
                for (int j = tempObject.OperationIDs.Count; j > 0; j--)
                {
                    if (tempObject.OperationIDs[j - 1].ConversionIndex > (mOperations.Count - 1))
                    {
                        tempObject.OperationIDs.RemoveAt(j - 1);
                    }
                }
                mInternal.BacObjects[i] = tempObject;
            }

            for (int i = 0; i < mExternal._mbusObjects.Count; i++)
            {
                MbusObject tempObject = new MbusObject(mExternal._mbusObjects[i]);
                for (int j = tempObject.FilterIDs.Count; j > 0; j--)
                {
                    if (tempObject.FilterIDs[j - 1].ConversionIndex > (mFilters.Count - 1))
                    {
                        tempObject.FilterIDs.RemoveAt(j - 1);
                    }
                }
                for (int j = tempObject.OperationIDs.Count; j > 0; j--)
                {
                    if (tempObject.OperationIDs[j - 1].ConversionIndex > (mOperations.Count - 1))
                    {
                        tempObject.OperationIDs.RemoveAt(j - 1);
                    }
                }
                mExternal._mbusObjects[i] = tempObject;
            }
        }

        /// <summary>
        /// Counts what would be exported, meaning active rows on enabled devices, and the devices
        /// used by those rows, then compares both with the licence limits; -1 turns each check off.
        /// On success the M-Bus lists are cleared, while EnabledBacObjects stays filled.
        /// </summary>
        private bool CheckLicense(out string errorMessage)
        {
            mInternal.EnabledBacObjects = new List<BACNetSrvObject>();
            mExternal._enabledMbusObjects = new List<MbusObject>();
            mExternal._enabledDevices = new List<MbusDevice>();

            for (int i = 0; i < mInternal.BacObjects.Count; i++)
            {
                if (mInternal.BacObjects[i].Active && mExternal.IsEnabledDevice(mExternal._mbusObjects[i]))
                {
                    BACNetSrvObject tempObject = new BACNetSrvObject(mInternal.BacObjects[i]);
                    tempObject.ExternalID = (short)mInternal.EnabledBacObjects.Count;
                    mInternal.EnabledBacObjects.Add(tempObject);
                    mExternal._enabledMbusObjects.Add(mExternal._mbusObjects[i]);
                }
            }

            for (int i = 0; i < mExternal._mbusDevices.Count; i++)
            {
                // A device counts when any exported row has its list position as DeviceIndex.
                if (mExternal._enabledMbusObjects.FindIndex(x => x.DeviceIndex == i) != -1)
                {
                    mExternal._enabledDevices.Add(mExternal._mbusDevices[i]);
                }
            }

            // The object limit is exceeded when either side's count is above its limit; both
            // limits come from the same licence table.
            if (mInternal.maxObjects != -1 && (mInternal.EnabledBacObjects.Count > mInternal.maxObjects || mExternal._enabledMbusObjects.Count > mExternal.maxObjects))
            {
                errorMessage = Properties.Resources.error_maxObjects + mInternal.maxObjects.ToString();
                return false;
            }

            if (mExternal.maxDevices != -1 && mExternal._enabledDevices.Count > mExternal.maxDevices)
            {
                errorMessage = Properties.Resources.error_mbus_maxDevices + mExternal.maxDevices.ToString();
                return false;
            }

            mExternal._enabledMbusObjects.Clear();
            mExternal._enabledDevices.Clear();

            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Returns true; M-Bus parameters are not checked here.
        /// </summary>
        private bool CheckMBUSParams()
        {
            return true;
        }

        /// <summary>
        /// Connects the signals tab's auto-name and auto-enumeration controls to this project and
        /// shows the current AutoBacName setting on the checkbox.
        /// </summary>
        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils control)
        {
            control.AutoBacNameEnabledChanged += UpdateAutoBacName;
            control.AutoEnumBacInstance += AutoEnumBacInstance;
            control.cb_autoBacName.Checked = mInternal.AutoBacName;
            control.AutoEnumRegister += AutoEnumRegister;

            return control;
        }

        /// <summary>
        /// After grid edits, it refreshes automatic names, then updates trend logs and then
        /// schedules to match the changed objects. The first that reports a change returns true
        /// with its message, so schedules are not updated in a call where trend logs changed.
        /// </summary>
        public override bool RowModificationPostActions(out string changeMessage, Signals_Tab_Utils control = null)
        {
            changeMessage = "";
            if (mInternal.AutoBacName) mInternal.UpdateBacName(true);

            if (mInternal.TrendLogs.Count > 0)
            {
                bool result = mInternal.UpdateTrendLogsConfig(mInternal.TrendLogs, mInternal.BacObjects);
                if (result)
                {
                    changeMessage = Protocols.BAC.Internal.Resources.message_trendLogsModified;
                    return true;
                }
            }

            if (mInternal.Schedules.Count > 0)
            {
                bool result = mInternal.UpdateSchedulesConfig(mInternal.Schedules, mInternal.BacObjects);
                if (result)
                {
                    changeMessage = Protocols.BAC.Internal.Resources.message_schedulesModified;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The sender must be the checkbox. Its state is stored in AutoBacName and passed to
        /// UpdateBacName before the grid is refreshed and save is flagged.
        /// </summary>
        public void UpdateAutoBacName(object sender, EventArgs e)
        {
            CheckBox c = (CheckBox)sender;
            mInternal.AutoBacName = c.Checked;

            if (c.Checked)
            {
                mInternal.UpdateBacName(true);
            }
            else
            {
                mInternal.UpdateBacName(false);
            }
            UpdateSignalsGridView(String.Empty, e);
            UpdateNeedSave(sender, e);
        }

        /// <summary>
        /// The sender carries the start value and increment used to renumber BACnet instances.
        /// </summary>
        public void AutoEnumBacInstance(object sender, EventArgs e)
        {
            AutoEnumStruct autoEnum = (AutoEnumStruct)sender;
            mInternal.AutoEnumBACInstance(autoEnum.StartIndex, autoEnum.Increment);
            UpdateSignalsGridView(String.Empty, e);
            UpdateNeedSave(sender, e);
        }

        /// <summary>
        /// e.Args[0] is the grid selection. The BACnet column count lets the M-Bus model find its
        /// own columns in the selected cells, and save is flagged only when a register changed.
        /// </summary>
        public void AutoEnumRegister(object sender, MyEventArgs e)
        {
            AutoEnumStruct tempAutoEnumStruct = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection tempSelection = (DataGridViewSelectedCellCollection)e.Args[0];
            bool somethingChanged = mExternal.AutoEnumRegisters(tempAutoEnumStruct.StartIndex, tempAutoEnumStruct.Increment, tempSelection, mInternal.columnsCount);

            if (!somethingChanged) return;
            UpdateNeedSave(sender, e);
        }

        /// <summary>
        /// Swaps the ConfigID shown in cell 0 and in the first M-Bus cell between two adjacent
        /// rows; for example, "3" and "4" become "4" and "3".
        /// </summary>
        public override void ModifyMoveRow(DataGridViewRow thisRow, DataGridViewRow nextRow)
        {
            Int32 auxIndex = Convert.ToInt32(thisRow.Cells[0].Value);

            thisRow.Cells[0].Value = nextRow.Cells[0].Value;
            thisRow.Cells[mInternal.columnsCount].Value = nextRow.Cells[0].Value;

            nextRow.Cells[0].Value = auxIndex.ToString();
            nextRow.Cells[mInternal.columnsCount].Value = auxIndex.ToString();
        }

        /// <summary>
        /// Connects the BACnet form's buttons to the BACnet model's managers and sets the form up
        /// as an embedded child that fills its parent and scrolls.
        /// </summary>
        public override Form LoadInternalForm()
        {
            frmInternalBacnet form = (frmInternalBacnet)GetInternalForm();
            form.UpdateInfo += new EventHandler(UpdateInfoInternal);
            form.ManageMultistateValues += new EventHandler(ManageMultistateValues);
            form.ManageBinaryValues += new EventHandler(ManageBinaryValues);
            form.ManageNotificationClass += new EventHandler(ManageNotificationClass);
            form.ManageCalendars += new EventHandler(ManageCalendars);
            form.ManageSchedulers += new EventHandler(ManageSchedulers);
            form.ManageTrendLogs += new EventHandler(ManageTrendLogs);
            form.ShowObjectsInfo += new EventHandler(ShowObjectsInfo);
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;
            return form;
        }

        /// <summary>
        /// Connects the M-Bus form's device, template, timeout and update events to this project
        /// and embeds the form the same way as the BACnet form.
        /// </summary>
        public override Form LoadExternalForm()
        {
            frmExternalMbus form = (frmExternalMbus)GetExternalForm();
            form.UpdateInfo += new EventHandler(UpdateInfoExternal);
            form.ModifyDevice += new EventHandler<MyEventArgs>(ModifyDevice);
            form.RemoveDevice += new EventHandler<MyEventArgs>(RemoveDevice);
            form.AddDevice += new EventHandler<MyEventArgs>(AddDevice);
            form.CloneDevice += new EventHandler<MyEventArgs>(CloneDevice);
            form.InitializeDevices += new EventHandler<MyEventArgs>(InitializeDevices);
            form.StopUpdate += new EventHandler<MyEventArgs>(StopUpdate);
            form.ManageTimeouts += new EventHandler(ManageTimeouts);
            form.CreateTemplate += new EventHandler<MyEventArgs>(CreateTemplate);
            form.AddTemplate += new EventHandler<MyEventArgs>(AddTemplate);
            form.TopLevel = false;
            form.AutoScroll = true;
            form.Dock = DockStyle.Fill;

            return form;
        }

        /// <summary>
        /// The MBS form receives its change and summary events, and ApplyExtraOptions gets 1 and
        /// the current FormatExtra.
        /// </summary>
        public override Form LoadExtraMBSForm()
        {
            frmInternalMBS formMBS = (frmInternalMBS)GetExtraForm();

            formMBS.UpdateInfo += new EventHandler(UpdateInfoExtraMBS);
            formMBS.ViewSummary += new EventHandler(ViewMBSSummary);
            formMBS.TopLevel = false;
            formMBS.AutoScroll = true;
            formMBS.Dock = DockStyle.Fill;

            formMBS.ApplyExtraOptions(1, mExtraMBS.FormatExtra);

            return formMBS;
        }

        private Form GetExtraForm()
        {
            return mExtraMBS.GetMyForm();
        }

        public override void LoadInternalConfigOptions(Control _form)
        {
            mInternal.LoadFormOptions((Form)_form);
        }

        public override void LoadExternalConfigOptions(Control _form)
        {
            // Fills the M-Bus form from the model: the device array, settings, and a tree with one
            // "M-Bus Devices" root holding a node per device, each checked or unchecked as
            // GetDeviceTreeNode set it. autoCheckNode stays true only while the form is being
            // filled.
            frmExternalMbus form = (frmExternalMbus)_form;
            form.InitializeDevicesArray(mExternal._mbusDevices);
            form.InitializeInternalProtocol(_internalProtocol);
            form.autoCheckNode = true;
            //-- Setting checkbox and parameters value 

            form.cb_contPolling.Checked = mExternal.continousPoll;
            form.cb_readOnStart.Checked = mExternal.readOnStart;
            form.cb_resetOnStart.Checked = mExternal.resetOnStart;
            form.cb_resetSubcode.Checked = mExternal.enableResetSubcode;
            form.nb_pollPeriod.Value = mExternal.timePolling;
            form.cb_baudrate.Text = mExternal.baudrate.ToString();


            //-- Setting devices information and node checkstatus
            form.tv_devices.Nodes.Clear();
            form.tv_devices.Nodes.Add("M-Bus Devices");
            foreach (MbusDevice dev in mExternal._mbusDevices)
            {
                TreeNode devNode = mExternal.GetDeviceTreeNode(dev);
                form.tv_devices.Nodes[0].Nodes.Add(devNode);

                if (devNode.Checked)
                {
                    form.tv_devices.SetChecked(devNode, TriStateTreeView.CheckState.Checked);
                }
                else
                {
                    form.tv_devices.SetChecked(devNode, TriStateTreeView.CheckState.Unchecked);
                }
            }
            form.tv_devices.ExpandAll();
            form.InitializeComms(_mComm);
            form.autoCheckNode = false;
        }

        public override void LoadExtraConfigOptions(Control _formInternal)
        {
            frmInternalMBS form = (frmInternalMBS)_formInternal;
            mExtraMBS.LoadFormOptions(form);
        }

        public override string GetExtraTabName()
        {
            return "MBS";
        }

        /// <summary>
        /// Stores the comm object for later form loads and passes it to the form now; the control
        /// must be the M-Bus form, or the cast throws.
        /// </summary>
        public override void InitializeExternalComms(JalvirixComm.V6CommObject commObject, Control _form)
        {
            frmExternalMbus form = (frmExternalMbus)_form;
            _mComm = commObject;
            form.InitializeComms(_mComm);
        }

        /// <summary>
        /// Removes up to two trailing line-break characters, so "...\r\n" loses both. Lines
        /// starting with "0" go to the BACnet model and all others to the M-Bus model. On any
        /// error, id and value are set to -1 and the error is logged.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                //-- in case of sending a trim to the device, the line will contain "\r\n"
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);

                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id, ref optParam);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id);
                }
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError("ParseChangeOfValue", e);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Any column other than 2 writes through the M-Bus model, which doesn't receive priority.
        /// Errors are logged and give an empty line.
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int id, string priority = "16")
        {
            string answerLine = String.Empty;
            try
            {
                //-- IF columnIndex == 2 --> BACNET VALUE
                if (columnIndex == 2)
                {
                    answerLine = mInternal.CreateInternalUpdateValueLine(value, id, priority);
                }
                else
                {
                    answerLine = mExternal.CreateExternalUpdateValueLine(value, id);
                }
                return answerLine;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message, 0);
                return "";
            }
        }

        /// <summary>
        /// Same column split as CreateUpdateValueLine, used for read requests; errors are logged
        /// and give an empty string.
        /// </summary>
        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                string answerLine;
                if (columnIndex == 2)  //BAcNet
                {
                    answerLine = mInternal.CreateInternalAskValueLine(objConfigID);
                }
                else //-- External
                {
                    answerLine = mExternal.CreateExternalAskValueLine(objConfigID);
                }
                return answerLine;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return String.Empty;
            }
        }

        /// <summary>
        /// Returns both requests, BACnet first. If either throws, both entries come back empty.
        /// </summary>
        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                return new string[] {
                    mInternal.CreateInternalAskValueLine(objConfigID),
                    mExternal.CreateExternalAskValueLine(objConfigID)
                };
            }
            catch (Exception ex)
            {
                string[] answerLines = new string[] { "", "" };
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message, 0);
                return answerLines;
            }
        }

        public override bool CheckWriteEnabledInternal(int index)
        {
            return mInternal.GetWriteEnabled(index);
        }

        public override bool CheckWriteEnabledExternal(int index)
        {
            return mExternal.GetWriteEnabled(index);
        }

        /// <summary>
        /// Imports rows from a spreadsheet grid, appending when addSignals is true and replacing
        /// every row otherwise. Both lists are copied first. On any exception both lists are
        /// restored from those copies, a message names the failing row, and the copies are cleared.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            mInternal.BacObjectsForRestore = new List<BACNetSrvObject>();
            mInternal.BacObjectsForRestore = mInternal.BacObjects.ToList();

            mExternal._mbusObjectsForRestore = new List<MbusObject>();
            mExternal._mbusObjectsForRestore = mExternal._mbusObjects.ToList();

            int rowIndex = -1;
            try
            {
                if (addSignals)
                {
                    for (int i = 0; i < dgv_excel.Rows.Count; i++)
                    {
                        rowIndex = i;
                        bool isFixed = false;
                        bool isGeneral = false;
                        // The code and device cells classify the row. Codes starting with 1, 2 or
                        // 3, or with 0 and device "-", are general. Codes starting with 4 or 5, or
                        // with 0 and a device, are fixed. For example, "4..." gives fixed, and
                        // "7..." gives neither.
                        string code = dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_CODE].Value.ToString();
                        string dev = dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_DEVICE].Value.ToString();
                        if ((code.StartsWith("0") && dev == "-") || code.StartsWith("1") || code.StartsWith("2") || code.StartsWith("3")) isGeneral = true;
                        else if ((code.StartsWith("0") && dev != "-") || code.StartsWith("4") || code.StartsWith("5")) isFixed = true;

                        BACNetSrvObject newBacObject = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, mInternal.ObjectsCount, isFixed, isGeneral);
                        mInternal.BacObjects.Add(newBacObject);
                        mInternal.ObjectsCount++;

                        MbusObject newMbusObject = mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, mExternal.objectsCount, isFixed, isGeneral);
                        mExternal._mbusObjects.Add(newMbusObject);
                        mExternal.objectsCount++;

                    }
                }
                else
                {
                    mInternal.BacObjects.Clear();
                    mExternal._mbusObjects.Clear();
                    mInternal.ObjectsCount = 0;
                    mExternal.objectsCount = 0;

                    for (int i = 0; i < dgv_excel.Rows.Count; i++)
                    {
                        // In replace mode the reported row number is i + 1, and in append mode it
                        // is i.
                        rowIndex = i + 1;
                        bool isFixed = false;
                        bool isGeneral = false;
                        string code = dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_CODE].Value.ToString();
                        string dev = dgv_excel.Rows[i].Cells[mInternal.columnsCount + mExternal.COL_DEVICE].Value.ToString();
                        if ((code.StartsWith("0") && dev == "-") || code.StartsWith("1") || code.StartsWith("2") || code.StartsWith("3")) isGeneral = true;
                        else if ((code.StartsWith("0") && dev != "-") || code.StartsWith("4") || code.StartsWith("5")) isFixed = true;

                        BACNetSrvObject newBacObject = mInternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], 0, mInternal.ObjectsCount, isFixed, isGeneral);
                        mInternal.BacObjects.Add(newBacObject);
                        mInternal.ObjectsCount++;

                        MbusObject newMbusObject = mExternal.ExtractObjectInfoFromRow(dgv_excel.Rows[i], mInternal.columnsCount, mExternal.objectsCount, isFixed, isGeneral);
                        mExternal._mbusObjects.Add(newMbusObject);
                        mExternal.objectsCount++;

                    }
                }
                // Counts are set from the list sizes, so they match the lists whichever branch
                // ran.
                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._mbusObjects.Count;

                UpdateSignalsGridView(String.Empty, new EventArgs());
                mInternal.BacObjectsForRestore.Clear();
                mExternal._mbusObjectsForRestore.Clear();
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                if (rowIndex == -1)
                    MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdate, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                else
                    MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_unableUpdateIndex + rowIndex.ToString(), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // The lists become copies of the saved lists, and the counts are reset from them.
                mInternal.BacObjects = mInternal.BacObjectsForRestore.ToList();
                mExternal._mbusObjects = mExternal._mbusObjectsForRestore.ToList();

                mInternal.ObjectsCount = mInternal.BacObjects.Count;
                mExternal.objectsCount = mExternal._mbusObjectsForRestore.Count;

                mInternal.BacObjectsForRestore.Clear();
                mExternal._mbusObjectsForRestore.Clear();
            }
        }

        /// <summary>
        /// Validates an imported row in three stages: BACnet cells, then M-Bus cells, then
        /// conversion cells. A later stage replaces the result when its RowValidation compares
        /// greater than the previous stage's. The M-Bus and conversion stages run only when the
        /// BACnet stage didn't return ERROR.
        /// </summary>
        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            RowValidation returnValue = RowValidation.OK;
            int errorColumnIdx;

            DataGridViewRow internalRow = new DataGridViewRow();
            for (int i = 0; i < mInternal.GetInternalCols().Count; i++)
            {
                DataGridViewCell cloneCell = (DataGridViewCell)row.Cells[i].Clone();
                cloneCell.Value = row.Cells[i].Value;
                internalRow.Cells.Add(cloneCell);
                cloneCell.ReadOnly = false;
            }
            errorColumnIdx = 0;

            returnValue = mInternal.CheckThisExcelRow(internalRow, out errorMessage, out errorColumnIdx);
            if (returnValue != RowValidation.ERROR)
            {

                internalRow = new DataGridViewRow();
                for (int i = mInternal.GetInternalCols().Count; i < mExternal.GetExternalCols().Count + mInternal.GetInternalCols().Count; i++)
                {
                    DataGridViewCell cloneCell = (DataGridViewCell)row.Cells[i].Clone();
                    cloneCell.Value = row.Cells[i].Value;
                    internalRow.Cells.Add(cloneCell);
                    cloneCell.ReadOnly = false;
                }

                string externalErrorMessage;
                RowValidation tempReturnValue = mExternal.CheckThisExcelRow(internalRow, out externalErrorMessage);
                if (tempReturnValue > returnValue)
                {
                    errorMessage = externalErrorMessage;
                    return tempReturnValue;
                }

                RowValidation tempReturnValueConversions = CheckConversionRowIntegrity(row, mInternal.MapTables);
                if (tempReturnValueConversions > tempReturnValue)
                    return tempReturnValueConversions;
            }

            return returnValue;
        }

        /// <summary>
        /// The BACnet model reports whether save should be flagged and whether the grid must be
        /// rebuilt.
        /// </summary>
        void UpdateInfoInternal(object sender, EventArgs e)
        {
            bool somethingChanged = false;
            bool dgUpdate = false;
            mInternal.UpdateInfoInternal(sender, e, ref somethingChanged, ref dgUpdate);
            if (somethingChanged) UpdateNeedSave(sender, e);
            if (dgUpdate) UpdateSignalsGridView(String.Empty, e);
        }

        /// <summary>
        /// Chooses the setting by the control's Name; each case compares, flags a change, then
        /// stores the value. The baud rate combo text must be numeric, or Convert throws. Unknown
        /// names change nothing.
        /// </summary>
        void UpdateInfoExternal(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            bool somethingChanged = false;
            NumericUpDown nbUpDown;
            CheckBox checkBox;
            ComboBox comboBox;
            switch (c.Name)
            {
                case "nb_pollPeriod":
                    nbUpDown = (NumericUpDown)c;
                    if (mExternal.timePolling != nbUpDown.Value) somethingChanged = true;
                    mExternal.timePolling = (int)nbUpDown.Value;
                    break;
                case "cb_contPolling":
                    checkBox = (CheckBox)c;
                    if (mExternal.continousPoll != checkBox.Checked) somethingChanged = true;
                    mExternal.continousPoll = checkBox.Checked;
                    break;
                case "cb_readOnStart":
                    checkBox = (CheckBox)c;
                    if (mExternal.readOnStart != checkBox.Checked) somethingChanged = true;
                    mExternal.readOnStart = checkBox.Checked;
                    break;
                case "cb_resetOnStart":
                    checkBox = (CheckBox)c;
                    if (mExternal.resetOnStart != checkBox.Checked) somethingChanged = true;
                    mExternal.resetOnStart = checkBox.Checked;
                    break;
                case "cb_resetSubcode":
                    checkBox = (CheckBox)c;
                    if (mExternal.enableResetSubcode != checkBox.Checked) somethingChanged = true;
                    mExternal.enableResetSubcode = checkBox.Checked;
                    break;
                case "cb_baudrate":
                    comboBox = (ComboBox)c;
                    if (mExternal.baudrate != Convert.ToInt32(comboBox.Text)) somethingChanged = true;
                    mExternal.baudrate = Convert.ToInt32(comboBox.Text);
                    break;
            }

            if (somethingChanged) UpdateNeedSave(sender, e);
        }

        /// <summary>
        /// Same pattern for MBS settings: compare, flag a change, store. Combo text for baud rate,
        /// data bits and stop bits must be numeric, or Convert throws.
        /// </summary>
        void UpdateInfoExtraMBS(object sender, EventArgs e)
        {
            Control c = (Control)sender;
            bool somethingChanged = false;

            switch (c.Name)
            {
                case "cb_byteOrder":
                    ComboBox combo = (ComboBox)c;
                    if (mExtraMBS.ByteOrder != combo.SelectedIndex) somethingChanged = true;
                    mExtraMBS.ByteOrder = (short)combo.SelectedIndex;
                    break;
                case "cb_media":
                    ComboBox comb = (ComboBox)c;
                    if (mExtraMBS.Media != comb.SelectedIndex) somethingChanged = true;
                    mExtraMBS.Media = (short)comb.SelectedIndex;
                    break;
                case "cb_conType":
                    ComboBox co3 = (ComboBox)c;
                    if (mExtraMBS.ConnectionType != co3.SelectedIndex) somethingChanged = true;
                    mExtraMBS.ConnectionType = (short)co3.SelectedIndex;
                    break;
                case "cb_baudrate":
                    ComboBox co4 = (ComboBox)c;
                    if (mExtraMBS.BaudRate != Convert.ToInt32(co4.Text)) somethingChanged = true;
                    mExtraMBS.BaudRate = Convert.ToInt32(co4.Text);
                    break;
                case "cb_dataBits":
                    ComboBox co5 = (ComboBox)c;
                    if (mExtraMBS.DataBits != Convert.ToInt32(co5.Text)) somethingChanged = true;
                    mExtraMBS.DataBits = Convert.ToInt32(co5.Text);
                    break;
                case "cb_parity":
                    ComboBox co6 = (ComboBox)c;
                    if (mExtraMBS.Parity != co6.SelectedIndex) somethingChanged = true;
                    mExtraMBS.Parity = co6.SelectedIndex;
                    break;
                case "cb_stopBits":
                    ComboBox co7 = (ComboBox)c;
                    if (mExtraMBS.StopBits != Convert.ToInt32(co7.Text)) somethingChanged = true;
                    mExtraMBS.StopBits = Convert.ToInt32(co7.Text);
                    break;
                // Presets: index 0 sets 8 data bits, 1 stop bit and parity 0; index 1 sets parity
                // 2; index 2 sets parity 1; index 3 sets 2 stop bits and parity 0. A change is
                // flagged for any index, even one without a preset.
                case "cb_dataType":
                    ComboBox co8 = (ComboBox)c;
                    if (co8.SelectedIndex == 0)
                    {
                        mExtraMBS.DataBits = 8;
                        mExtraMBS.StopBits = 1;
                        mExtraMBS.Parity = 0;
                    }
                    else if (co8.SelectedIndex == 1)
                    {
                        mExtraMBS.DataBits = 8;
                        mExtraMBS.StopBits = 1;
                        mExtraMBS.Parity = 2;
                    }
                    else if (co8.SelectedIndex == 2)
                    {
                        mExtraMBS.DataBits = 8;
                        mExtraMBS.StopBits = 1;
                        mExtraMBS.Parity = 1;
                    }
                    else if (co8.SelectedIndex == 3)
                    {
                        mExtraMBS.DataBits = 8;
                        mExtraMBS.StopBits = 2;
                        mExtraMBS.Parity = 0;
                    }
                    somethingChanged = true;
                    break;
                case "nb_slaveNumber":
                    NumericUpDown nb2 = (NumericUpDown)c;
                    if (mExtraMBS.SlaveNumber != nb2.Value) somethingChanged = true;
                    mExtraMBS.SlaveNumber = (int)nb2.Value;
                    break;
                case "nb_tcpPort":
                    NumericUpDown nb3 = (NumericUpDown)c;
                    if (mExtraMBS.TcpPort != nb3.Value) somethingChanged = true;
                    mExtraMBS.TcpPort = (int)nb3.Value;
                    break;
                case "nb_keepAlive":
                    NumericUpDown nb4 = (NumericUpDown)c;
                    if (mExtraMBS.KeepAlive != nb4.Value) somethingChanged = true;
                    mExtraMBS.KeepAlive = (int)nb4.Value;
                    break;
                case "rb_updateCOV":
                    RadioButton rb = (RadioButton)sender;
                    if (mExtraMBS.IsUpdateCOV != rb.Checked) somethingChanged = true;
                    mExtraMBS.IsUpdateCOV = rb.Checked;
                    break;
                // FormatExtra sets the MBS register layout used in PreXBLActionsWithExtra: 0 gives
                // SHORT entries one register apart, and 1 gives FLOAT entries two registers apart.
                case "cb_analogFormat":
                    ComboBox comb8 = (ComboBox)c;
                    if (mExtraMBS.FormatExtra != comb8.SelectedIndex) somethingChanged = true;
                    mExtraMBS.FormatExtra = comb8.SelectedIndex;

                    break;
            }

            if (somethingChanged) UpdateNeedSave(sender, e);
        }

        /// <summary>
        /// Opens the MBS summary only for a valid project. CheckProject runs first and, on failure,
        /// shows its message with the 1-based object number. PreXBLActions then runs before the
        /// dialog opens; its failure is only logged.
        /// </summary>
        private void ViewMBSSummary(object sender, EventArgs e)
        {
            int index = -1;

            if (!CheckProject(ref index, false, out ErrorCheckProject error, out string errorMessage))
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_projectNOK + " " + errorMessage + ". " + Properties.Resources.message_CheckObject + " " + (index + 1), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            if (!PreXBLActions(out errorMessage))
            {
                JalvirixLog.WriteError(errorMessage, 0);
            }

            using (frmExtraSummary frm = new frmExtraSummary(this))
            {
                frm.ShowDialog();
            }
        }

        void ManageMultistateValues(object sender, EventArgs e)
        {
            mInternal.ManageMultistateValues();
        }

        void ManageBinaryValues(object sender, EventArgs e)
        {
            mInternal.ManageBinaryValues();
        }


        void ManageNotificationClass(object sender, EventArgs e)
        {
            mInternal.ManageNotificationClass();
        }

        void ManageCalendars(object sender, EventArgs e)
        {
            mInternal.ManageCalendars();
        }

        void ManageSchedulers(object sender, EventArgs e)
        {
            mInternal.ManageSchedules();
        }

        void ManageTrendLogs(object sender, EventArgs e)
        {
            mInternal.ManageTrendLogs();
        }

        void ShowObjectsInfo(object sender, EventArgs e)
        {
            using (frmObjectsInfo frm = new frmObjectsInfo(mInternal))
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Replaces the device at its own Index, so dev.Index must equal its position in
        /// _mbusDevices. Args[0] decides whether save and a grid refresh are raised.
        /// </summary>
        void ModifyDevice(object sender, EventArgs e)
        {
            MbusDevice dev = new MbusDevice((MbusDevice)sender);
            bool somethingChanged = (bool)((MyEventArgs)e).Args[0];

            mExternal._mbusDevices[dev.Index] = dev;

            if (somethingChanged)
            {
                UpdateNeedSave(String.Empty, e);
                UpdateSignalsGridView(String.Empty, e);
            }
        }

        void StopUpdate(object sender, EventArgs e)
        {
            StopUpdateSignalsGridView(String.Empty, e);
        }

        void ManageTimeouts(object sender, EventArgs e)
        {
            //--- Launch timeout form
            if (mExternal.ManageTimeoutsForm())
            {
                UpdateNeedSave(String.Empty, e);
            }
        }

        /// <summary>
        /// Appends the device and creates its three virtual rows using dev.Index, which must be the
        /// device's new position in the list.
        /// </summary>
        void AddDevice(object sender, EventArgs e)
        {
            bool somethingChanged = (bool)((MyEventArgs)e).Args[0];
            MbusDevice dev = new MbusDevice((MbusDevice)sender);

            mExternal._mbusDevices.Add(dev);
            int deviceIndex = dev.Index;
            CreateVirtualErrorSignals(deviceIndex);

            if (somethingChanged)
            {
                UpdateNeedSave(String.Empty, e);
                UpdateSignalsGridView(String.Empty, e);
            }
        }

        /// <summary>
        /// Passes copies of the project's lists to the template generator. Success shows a message;
        /// failure shows nothing here.
        /// </summary>
        void CreateTemplate(object sender, EventArgs e)
        {
            MbusDevice originalDevice = new MbusDevice((MbusDevice)sender);

            MbusTemplate templateToCreate = new MbusTemplate();

            // Generate template from the list of conversions of the project
            if (templateToCreate.GenerateTemplate(this, originalDevice, mInternal.BacObjects.ToList(), mExternal._mbusObjects.ToList(),
                                                    mFilters.ToList(), mOperations.ToList(), mInternal.BinaryStateValues, mInternal.MultiStateValues, mInternal.MapTables))
            {
                MetroMessageBox.Show(Application.OpenForms[0], Protocols.MB.External.Resources.export_template_success, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The sender is the new device, Args[0] is the change flag and Args[1] is the source
        /// device. The new device gets its virtual rows first. Then every non-virtual row of the
        /// source is copied onto it, keeping name, type, active state, units, LUT, MAP,
        /// notification class, code, register and filter and operation references.
        /// </summary>
        void CloneDevice(object sender, EventArgs e)
        {
            MbusDevice originalDevice = new MbusDevice((MbusDevice)sender);
            MyEventArgs myArgs = (MyEventArgs)e;

            bool somethingChanged = (bool)myArgs.Args[0];
            MbusDevice clonedDevice = new MbusDevice((MbusDevice)myArgs.Args[1]);

            mExternal._mbusDevices.Add(originalDevice);

            int deviceIndex = originalDevice.Index;
            CreateVirtualErrorSignals(deviceIndex);

            List<MbusObject> clonedObjects = mExternal._mbusObjects.Where(x => x.DeviceIndex == clonedDevice.Index && !x.IsVirtual).ToList();
            foreach (MbusObject cloneOriginal in clonedObjects)
            {
                // cloneOriginal.ConfigID is used as a BacObjects position, which works while
                // ConfigIDs equal positions.
                BACNetSrvObject updateBacNetObject = new BACNetSrvObject(mInternal.BacObjects[cloneOriginal.ConfigID]);

                int newIndex = mInternal.BacObjects.Count;
                mInternal.CreateBacNetObject(updateBacNetObject.Name, updateBacNetObject.TypeIndex, updateBacNetObject.Active,
                                            updateBacNetObject.BacUnits.index, updateBacNetObject.LutIndex, updateBacNetObject.MapIndex, updateBacNetObject.NcConfig.NotificationIndex,
                                            newIndex, newIndex, false, false);
                mInternal.ObjectsCount++;
                BACNetSrvObject tempBacUpdateConversions = new BACNetSrvObject(mInternal.BacObjects[mInternal.BacObjects.Count - 1]);
                tempBacUpdateConversions.FilterIDs = updateBacNetObject.FilterIDs;
                tempBacUpdateConversions.OperationIDs = updateBacNetObject.OperationIDs;
                mInternal.BacObjects[mInternal.BacObjects.Count - 1] = tempBacUpdateConversions;

                mExternal.CreateMBUSObject(newIndex, newIndex, deviceIndex, cloneOriginal.Code, cloneOriginal.Register, false, false, false);
                MbusObject updateMbusObject = new MbusObject(mExternal._mbusObjects[mExternal._mbusObjects.Count - 1]);
                updateMbusObject.FilterIDs = cloneOriginal.FilterIDs;
                updateMbusObject.OperationIDs = cloneOriginal.OperationIDs;
                mExternal._mbusObjects[mExternal._mbusObjects.Count - 1] = updateMbusObject;
                mExternal.objectsCount++;
            }

            if (somethingChanged)
            {
                UpdateNeedSave(String.Empty, e);
                UpdateSignalsGridView(String.Empty, e);
            }
        }

        /// <summary>
        /// Adds a device from a template. The device and its virtual rows come first. Then the
        /// template's filters, operations and state tables are merged into the project, reusing
        /// matching entries. Finally one row pair is added per template entry whose BACnet object
        /// is active, or for every entry when ImportDisabled is set; every imported M-Bus row is
        /// MEASURE with the template's register.
        /// </summary>
        public override void AddTemplate(object sender, EventArgs e)
        {
            MbusTemplate templateToImport = (MbusTemplate)sender;

            MbusDevice newDevice = new MbusDevice((MbusDevice)((MyEventArgs)e).Args[0]);

            mExternal._mbusDevices.Add(newDevice);

            int deviceIndex = newDevice.Index;
            CreateVirtualErrorSignals(deviceIndex);

            List<MbusObject> TemplateMBUSObjects = templateToImport.MBUSObjects();
            List<BACNetSrvObject> TemplateBACObjects = templateToImport.BACObjects;

            AddTemplateConversionsToProject(templateToImport, TemplateMBUSObjects, TemplateBACObjects);
            AddBACStatesToProject(templateToImport, TemplateBACObjects);


            for (int i = 0; i < TemplateMBUSObjects.Count; i++)
            {
                int newIndex = mInternal.BacObjects.Count;
                // TemplateBACObjects[i] pairs with TemplateMBUSObjects[i], so both template lists
                // must have the same length.
                if (TemplateBACObjects[i].Active || templateToImport.ImportDisabled)
                {
                    mInternal.CreateBacNetObject(TemplateBACObjects[i].Name, TemplateBACObjects[i].TypeIndex, TemplateBACObjects[i].Active,
                                                TemplateBACObjects[i].BacUnits.index, TemplateBACObjects[i].LutIndex, TemplateBACObjects[i].MapIndex, TemplateBACObjects[i].NcConfig.NotificationIndex,
                                                newIndex, newIndex, false, false);
                    mInternal.ObjectsCount++;

                    BACNetSrvObject tempBacUpdateConversions = new BACNetSrvObject(mInternal.BacObjects[mInternal.BacObjects.Count - 1]);
                    tempBacUpdateConversions.FilterIDs = TemplateBACObjects[i].FilterIDs;
                    tempBacUpdateConversions.OperationIDs = TemplateBACObjects[i].OperationIDs;
                    mInternal.BacObjects[mInternal.BacObjects.Count - 1] = tempBacUpdateConversions;

                    mExternal.CreateMBUSObject(newIndex, newIndex, deviceIndex, MbusCode.MEASURE, TemplateMBUSObjects[i].Register, false, false, false);

                    MbusObject updateMBUSObject = new MbusObject(mExternal._mbusObjects[mExternal._mbusObjects.Count - 1]);
                    updateMBUSObject.FilterIDs = TemplateMBUSObjects[i].FilterIDs;
                    updateMBUSObject.OperationIDs = TemplateMBUSObjects[i].OperationIDs;
                    mExternal._mbusObjects[mExternal._mbusObjects.Count - 1] = updateMBUSObject;
                    mExternal.objectsCount++;
                }
            }

            if (UpdateNeedSave != null) UpdateNeedSave(String.Empty, e);
            if (UpdateSignalsGridView != null) UpdateSignalsGridView(String.Empty, e);
        }

        /// <summary>
        /// For each template filter, and then each operation, it reuses an equal project entry or
        /// appends the template's one. UpdateConversionIdxObjects then remaps references in the
        /// template objects from template index i to the project index. The tracking lists are
        /// cleared between filters and operations.
        /// </summary>
        private void AddTemplateConversionsToProject(MbusTemplate template, List<MbusObject> tempMBUSObjects, List<BACNetSrvObject> tempBacObjects)
        {
            List<int> templateConversionIdx = new List<int>();
            List<int> templateMbusConversionIdx = new List<int>();
            for (int i = 0; i < template.Filters.Count; i++)
            {
                int conversionReplacementIdx = -1;

                if (JalvirixConversion.ConversionContained(template.Filters[i], mFilters, out conversionReplacementIdx))
                {
                    JalvirixBACnet.UpdateConversionIdxObjects(i, conversionReplacementIdx, tempBacObjects, templateConversionIdx, true);
                    JalvirixMbus.UpdateConversionIdxObjects(i, conversionReplacementIdx, tempMBUSObjects, templateMbusConversionIdx, true);
                }
                else
                {
                    mFilters.Add(template.Filters[i]);
                    conversionReplacementIdx = mFilters.Count - 1;

                    JalvirixBACnet.UpdateConversionIdxObjects(i, conversionReplacementIdx, tempBacObjects, templateConversionIdx, true);
                    JalvirixMbus.UpdateConversionIdxObjects(i, conversionReplacementIdx, tempMBUSObjects, templateMbusConversionIdx, true);
                }
            }

            templateConversionIdx.Clear();
            templateMbusConversionIdx.Clear();
            for (int i = 0; i < template.Operations.Count; i++)
            {
                int conversionReplacementIdx = -1;

                if (JalvirixConversion.ConversionContained(template.Operations[i], mOperations, out conversionReplacementIdx))
                {
                    JalvirixBACnet.UpdateConversionIdxObjects(i, conversionReplacementIdx, tempBacObjects, templateConversionIdx, false);
                    JalvirixMbus.UpdateConversionIdxObjects(i, conversionReplacementIdx, tempMBUSObjects, templateMbusConversionIdx, false);
                }
                else
                {
                    mOperations.Add(template.Operations[i]);
                    conversionReplacementIdx = mOperations.Count - 1;

                    JalvirixBACnet.UpdateConversionIdxObjects(i, conversionReplacementIdx, tempBacObjects, templateConversionIdx, false);
                    JalvirixMbus.UpdateConversionIdxObjects(i, conversionReplacementIdx, tempMBUSObjects, templateMbusConversionIdx, false);
                }
            }
        }

        /// <summary>
        /// Same merge for binary state texts, multistate texts and MAP tables. Appended binary and
        /// multistate entries get Index equal to their new position; with 4 existing entries, the
        /// new one gets Index 4.
        /// </summary>
        private void AddBACStatesToProject(MbusTemplate template, List<BACNetSrvObject> tempBacObjects)
        {
            List<int> templateStateIdx = new List<int>();
            for (int i = 0; i < template.BinaryStates.Count; i++)
            {
                int stateReplacementIdx = -1;

                if (JalvirixBACnet.LUTContained(template.BinaryStates[i], mInternal.BinaryStateValues, out stateReplacementIdx))
                {
                    JalvirixBACnet.UpdateStateIndexObject(i, stateReplacementIdx, tempBacObjects, templateStateIdx, true, false);
                }
                else
                {
                    mInternal.BinaryStateValues.Add(new BinaryStatesConfigObject(template.BinaryStates[i]) { Index = mInternal.BinaryStateValues.Count });
                    stateReplacementIdx = mInternal.BinaryStateValues.Count - 1;

                    JalvirixBACnet.UpdateStateIndexObject(i, stateReplacementIdx, tempBacObjects, templateStateIdx, true, false);
                }
            }

            templateStateIdx = new List<int>();
            for (int i = 0; i < template.MultistateStates.Count; i++)
            {
                int stateReplacementIdx = -1;

                if (JalvirixBACnet.LUTContained(template.MultistateStates[i], mInternal.MultiStateValues, out stateReplacementIdx))
                {
                    JalvirixBACnet.UpdateStateIndexObject(i, stateReplacementIdx, tempBacObjects, templateStateIdx, false, false);
                }
                else
                {
                    mInternal.MultiStateValues.Add(new MultiStatesConfigObject(template.MultistateStates[i]) { Index = mInternal.MultiStateValues.Count });
                    stateReplacementIdx = mInternal.MultiStateValues.Count - 1;

                    JalvirixBACnet.UpdateStateIndexObject(i, stateReplacementIdx, tempBacObjects, templateStateIdx, false, false);
                }
            }

            templateStateIdx = new List<int>();

            for (int i = 0; i < template.MAPTable.Count; i++)
            {
                int stateReplacementIdx = -1;

                if (JalvirixBACnet.LUTContained(template.MAPTable[i], mInternal.MapTables, out stateReplacementIdx))
                {
                    JalvirixBACnet.UpdateStateIndexObject(i, stateReplacementIdx, tempBacObjects, templateStateIdx, false, true);
                }
                else
                {
                    mInternal.MapTables.Add(template.MAPTable[i]);
                    stateReplacementIdx = mInternal.MapTables.Count - 1;

                    JalvirixBACnet.UpdateStateIndexObject(i, stateReplacementIdx, tempBacObjects, templateStateIdx, false, true);
                }
            }

            templateStateIdx.Clear();
        }

        /// <summary>
        /// Appends three active virtual row pairs for a device: a BI comm error with COMM_ERR, a BV
        /// force reading with DEV_FORCE_READ, and an AI status with DEV_STATUS. ConfigIDs are the
        /// current list counts, so the rows go to the end in that order.
        /// </summary>
        private void CreateVirtualErrorSignals(int idxCreated)
        {
            mInternal.CreateBacNetObject("Comm Error Device " + idxCreated.ToString(), BacnetType.BI, true, -1, 255, -1, -1, mInternal.BacObjects.Count, mInternal.BacObjects.Count, true, true);
            mInternal.ObjectsCount++;
            mExternal.CreateMBUSObject(mExternal._mbusObjects.Count, mExternal._mbusObjects.Count, idxCreated, MbusCode.COMM_ERR, 0, true, true, false);
            mExternal.objectsCount++;

            mInternal.CreateBacNetObject("Force reading Device " + idxCreated.ToString(), BacnetType.BV, true, -1, 255, -1, -1, mInternal.BacObjects.Count, mInternal.BacObjects.Count, true, true);
            mInternal.ObjectsCount++;
            mExternal.CreateMBUSObject(mExternal._mbusObjects.Count, mExternal._mbusObjects.Count, idxCreated, MbusCode.DEV_FORCE_READ, 0, true, true, false);
            mExternal.objectsCount++;

            mInternal.CreateBacNetObject("Status M-BUS Device " + idxCreated.ToString(), BacnetType.AI, true, 95, 255, -1, -1, mInternal.BacObjects.Count, mInternal.BacObjects.Count, true, true);
            mInternal.ObjectsCount++;
            mExternal.CreateMBUSObject(mExternal._mbusObjects.Count, mExternal._mbusObjects.Count, idxCreated, MbusCode.DEV_STATUS, 0, true, true, false);
            mExternal.objectsCount++;
        }

        /// <summary>
        /// Deletes the device's virtual rows from the highest ConfigID down, removes the device,
        /// then rewrites DeviceIndex on every remaining row. Rows of the removed device get 255 and
        /// rows of later devices shift down, so removing device 1 turns 2 into 1 and 3 into 2.
        /// </summary>
        private void RemoveDevice(object sender, EventArgs e)
        {
            MbusDevice deletedDevice = new MbusDevice((MbusDevice)sender);
            bool somethingChanged = (bool)((MyEventArgs)e).Args[0];

            List<MbusObject> deleteObjects = mExternal._mbusObjects.Where(x => x.IsVirtual && x.DeviceIndex == deletedDevice.Index).ToList().OrderByDescending(x => x.ConfigID).ToList();
            foreach (MbusObject d in deleteObjects)
            {
                DeleteObject(d.ConfigID);
            }

            mExternal.DeleteDevice(deletedDevice);

            //-- Update the DeviceIndex of the signals in subsequent devices
            for (int i = 0; i < mExternal._mbusObjects.Count; i++)
            {
                MbusObject temp = new MbusObject(mExternal._mbusObjects[i]);
                if (temp.DeviceIndex != 255)
                {
                    if (temp.DeviceIndex == deletedDevice.Index)
                    {
                        temp.DeviceIndex = 255;
                    }
                    else if (temp.DeviceIndex > deletedDevice.Index)
                    {
                        temp.DeviceIndex--;
                    }
                }
                mExternal._mbusObjects[i] = temp;
            }

            if (somethingChanged)
            {
                UpdateNeedSave(String.Empty, e);
                UpdateSignalsGridView(String.Empty, e);
            }
        }

        /// <summary>
        /// Replaces the device list with the sender's list. Args carry a delete flag, a register
        /// list and a memory bank offset. Device virtual rows are removed. Real device rows are
        /// deleted when the flag is set, moved to DeviceIndex -1 when memoryBank is 0, and kept
        /// otherwise. Every device then gets new virtual rows, and each register becomes an active
        /// AI row on device MeterIndex plus memoryBank.
        /// </summary>
        public void InitializeDevices(object sender, EventArgs e)
        {
            List<MbusDevice> devices = (List<MbusDevice>)sender;
            MyEventArgs args = (MyEventArgs)e;
            bool deleteCurrentDevices = (bool)args.Args[0];
            List<MbusRegister> dyn3DevicesRegs = (List<MbusRegister>)args.Args[1];
            int memoryBank = (int)args.Args[2];

            mExternal._mbusDevices = devices.ToList();

            //--> Remove external objects
            List<MbusObject> deleteObjects = mExternal._mbusObjects.Where(x => x.DeviceIndex != -1 && x.IsVirtual && !x.IsGeneral).ToList();
            deleteObjects = deleteObjects.OrderByDescending(x => x.ConfigID).ToList();
            foreach (MbusObject d in deleteObjects)
            {
                DeleteObject(d.ConfigID);
            }

            deleteObjects = mExternal._mbusObjects.Where(x => x.DeviceIndex != -1 && !x.IsVirtual && !x.IsGeneral).ToList();
            deleteObjects = deleteObjects.OrderByDescending(x => x.ConfigID).ToList();
            if (deleteCurrentDevices)
            {
                foreach (MbusObject d in deleteObjects)
                {
                    DeleteObject(d.ConfigID);
                }
            }
            else if (memoryBank == 0)
            {
                for (int i = 0; i < deleteObjects.Count; i++)
                {
                    // ConfigID is used as a position, which holds because DeleteObject renumbered
                    // both lists just above.
                    MbusObject temp = new MbusObject(mExternal._mbusObjects[deleteObjects[i].ConfigID]);
                    temp.DeviceIndex = -1;
                    mExternal._mbusObjects[deleteObjects[i].ConfigID] = temp;
                }
            }

            //-- ADD DEVICES
            for (int i = 0; i < mExternal._mbusDevices.Count; i++)
            {
                int deviceIndex = i;
                CreateVirtualErrorSignals(deviceIndex);
            }

            foreach (MbusRegister reg in dyn3DevicesRegs)
            {
                int newIndex = mInternal.BacObjects.Count;
                int convIdx = -1;
                float value = 0.0f;
                float weigth = 1;
                // Gives the BACnet units for the register's unit text and outputs a value and
                // weight. When GetConversion builds a conversion from them, it is added to
                // mOperations unless an equal one exists, and convIdx points at it; otherwise
                // convIdx stays -1.
                int units = JalvirixBACnet.GetUnitsFromRegister(reg.Units, out value, out weigth);

                Conversion tempConversion = reg.GetConversion(value, weigth);
                if (tempConversion != null)
                {
                    JalvirixConversion.AddConversionIfNotContained(tempConversion, mOperations, out convIdx, "(" + reg.Units + ") Operation_");
                }

                mInternal.CreateBacNetObject(reg.Description, BacnetType.AI, true, units, 255, -1, -1, newIndex, newIndex, false, false);
                mInternal.ObjectsCount++;
                mExternal.CreateMBUSObject(newIndex, newIndex, (reg.MeterIndex + memoryBank), MbusCode.MEASURE, reg.RegNum, false, false, false, convIdx);
                mExternal.objectsCount++;
            }

            UpdateNeedSave(String.Empty, e);
            UpdateSignalsGridView(String.Empty, e);
        }

        /// <summary>
        /// Visible columns: BACnet indexes start at 0, and M-Bus indexes are shifted by
        /// mInternal.columnsCount.
        /// </summary>
        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();
            int startingCol = 0;
            mInternal.GetVisibleColumns(visibleCols, startingCol);
            startingCol += mInternal.columnsCount;
            mExternal.GetVisibleColumns(visibleCols, startingCol);
            return visibleCols;
        }

        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> specificCols = new List<DataGridViewColumn>();
            if (ConversionsEnabled())
            {
                specificCols.AddRange(JalvirixConversion.GetColumnHeaders());
            }
            return specificCols;
        }

        public override List<DataGridViewColumn> GetExtraColumnHeaders()
        {
            return mExtraMBS.GetInternalCols();
        }

        /// <summary>
        /// Columns past both models, such as the conversion cells, always allow multi-change.
        /// </summary>
        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            bool multiSelect = true;

            if (columnIndex < mInternal.columnsCount)
            {
                multiSelect = mInternal.CheckColumnMultiselect(columnIndex);
            }
            else if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                multiSelect = mExternal.CheckColumnMultiselect(columnIndex);
            }
            return multiSelect;
        }

        public override bool IsEnabledObject(int objectID)
        {
            if (mExternal.IsEnabledDevice(mExternal._mbusObjects[objectID])) return true;
            else return false;
        }

        /// <summary>
        /// The M-Bus check receives the column relative to its own first column.
        /// </summary>
        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex)) return false;
            if (!mExternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex - mInternal.columnsCount)) return false;
            return true;
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        /// <summary>
        /// The new IP is applied as the BBMD IP, and the method always reports true.
        /// </summary>
        public override bool ChangedIPDetected(string ip)
        {
            mInternal.UpdateBBMDIP(ip);
            return true;
        }

        /// <summary>
        /// For a connected GATEWAY_V6_ONBOARD device, it returns true with a message when BACnet
        /// media is off, or when a LITE board is paired with advanced BACnet features. Any other
        /// device, or none, returns false.
        /// </summary>
        internal override bool CheckLowLimitations(DiscoveredDevice connectedDevice, ref string message)
        {
            if (connectedDevice != null && Convert.ToInt32(connectedDevice.compID) == (int)CompId.GATEWAY_V6_ONBOARD)
            {
                if (!mInternal.Media)
                {
                    message = Properties.Resources.message_low_bacip_media;
                    return true;
                }
                else if (int.TryParse(connectedDevice.pcbID, out int pcbId) && pcbId == (int)PcbID.LITE && mInternal.HasAdvancedFunctioanlity())
                {
                    message = Properties.Resources.message_low_bacip_advanced;
                    return true;
                }
            }
            return false;
        }

        public override bool CheckBWCompatibility(DiscoveredDevice connectedDevice)
        {
            try
            {
                Version checkVersion = new Version(connectedDevice.appVersion);
                switch (IntesisLicense.GetCompIdFromAppName(connectedDevice.appName))
                {
                    case CompId.IBOX_BAC_MBUS:
                        if (checkVersion < new Version("1.0.4.0")) return false;
                        break;
                    case CompId.IBOX_BACIP_MBUS:
                    default:
                        return true;
                }
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to execute CheckBWCompatibility: Error -> " + ex.Message, 0);
                return true;
            }
        }

        /// <summary>
        /// True when the row at cfgID has a different DeviceIndex from the row at lastIndex. cfgID
        /// equal to the list count gives false, and other out-of-range indexes are logged and give
        /// false.
        /// </summary>
        public override bool IncludeTableBorder(int cfgID, int lastIndex)
        {
            try
            {
                if (cfgID == mExternal._mbusObjects.Count) return false;
                else
                {
                    if (mExternal._mbusObjects[cfgID].DeviceIndex != mExternal._mbusObjects[lastIndex].DeviceIndex) return true;
                    else return false;
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }


        public override DataGridViewRow CheckInternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return mInternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        public override DataGridViewRow CheckExternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return mExternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }


        /// <summary>
        /// Sends BACnet columns to the BACnet model and M-Bus columns to the M-Bus model using its
        /// own index; any other column passes.
        /// </summary>
        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            if (colIndex < mInternal.columnsCount)
            {
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out RowValidation rowValidation);
            }
            else if (colIndex >= mInternal.columnsCount && colIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out RowValidation rowValidation);
            }
            return true;
        }

        /// <summary>
        /// Summary columns are BACnet, then M-Bus, then MBS, and each model receives the index with
        /// the earlier models' columns removed.
        /// </summary>
        public override bool VisibleSummaryCol(int index)
        {
            if (index < mInternal.columnsCount)
            {
                return mInternal.VisibleSummaryCol(index);
            }
            else if (index >= mInternal.columnsCount && index < mInternal.columnsCount + mExternal.columnsCount)
            {
                return mExternal.VisibleSummaryCol(index - mInternal.columnsCount);
            }
            return mExtraMBS.VisibleSummaryCol(index - mInternal.columnsCount - mExternal.columnsCount);
        }

        /// <summary>
        /// Only the BACnet model adds its own worksheet to the workbook.
        /// </summary>
        internal override void AddSpecificExcelWorksheets(XLWorkbook _workBookClosed)
        {
            mInternal.GetExcelSheet(_workBookClosed);
        }

        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            if (HideDisabledRows)
            {
                row.Visible = mExternal.IsEnabledDevice(mExternal._mbusObjects[objCfgId]);
            }
            else
            {
                row.Visible = true;
            }
        }
        #endregion
    }
}
