/*
 * Pairs an ASCII internal protocol with a BACnet client external protocol so that each signal is
 * an ASCII object and a BACnet object stored at the same position in two parallel lists. Every
 * grid row follows the same layout: the ASCII columns first, then the BACnet columns starting at
 * mInternal.columnsCount, then a conversion text cell and a conversion button cell. Each add,
 * delete, move, import or device change is applied to both lists in the same order, and config IDs
 * are renumbered or re-sorted so that the list index keeps matching the config ID. Before the XBL
 * image is built, PreXBLActions picks out the enabled pairs, sorts them by ASCII string and
 * cross-links each side's externalID to its partner's final position. Device events from the
 * BACnet form add or remove one virtual "Comm Error" signal per device, placed right after the
 * existing virtual signals.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuameTix.Protocols;
using QuameTix.Protocols.ASCII;
using QuameTix.Protocols.ASCII.Internal;
using System.Xml;
using System.Windows.Forms;
using MetroFramework;
using System.Drawing;
using QuameTix.Properties;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
using QuameTix.Common;
using JalvirixComm;
using static QuameTix.Protocols.ASCII.JalvirixAscii;
using Resources = QuameTix.Properties.Resources;
namespace QuameTix.Projects
{
    /// <summary>
    /// Keeps two protocol models whose object lists must stay the same length and in the same
    /// order, because most methods index both lists with one shared position.
    /// </summary>
    public class ProjectAsciiBacnet : Project
    {
        private const string ERROR_MAXOBJECTS = "MAXOBJECTS";
        /// <summary>
        /// Owns the ASCII objects, their ASCII-side settings and the ASCII half of every grid row.
        /// </summary>
        private InternalAscii mInternal;
        /// <summary>
        /// Owns the BACnet devices, the BACnet objects and the BACnet half of every grid row.
        /// </summary>
        private ExternalBacNet mExternal;
        /// <summary>
        /// Read only by UpdateProjectLicense, which changes the object limits only while this value
        /// is 0.
        /// </summary>
        private int licenseType;
        /// <summary>
        /// Set by InitializeExternalComms and passed to the BACnet form in
        /// LoadExternalConfigOptions, so that call must come first or the form receives the field's
        /// null default.
        /// </summary>
        private V6CommObject _mComm;

        public override CompId CompatibilityID { get => CompId.IBOX_ASCII_BAC; }
        public override event EventHandler UpdateSignalsGridView;
        public override event EventHandler UpdateThisSignalGridView;
        public override event EventHandler UpdateNeedSave;

        public override event EventHandler AutoEnumColMainHandler;
        public override event EventHandler AutoEnumASCIIColMainHandler;
        public override event EventHandler StopUpdateSignalsGridView;

        /// <summary>
        /// Builds the concrete ASCII and BACnet models and forwards their grid events through this
        /// project's events, so the UI only subscribes here.
        /// </summary>
        public ProjectAsciiBacnet(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true) : base(_internal, _external, initializeForm)
        {
            mInternal = new InternalAscii(false, initializeForm);
            mInternal.UpdateSignalsGridViewInternal += UpdateSignals;
            mInternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mInternal.AutoEnumASCIIString += AutoEnumASCIIString;

            // The BACnet model gets both events it raises forwarded; its row-update event shares
            // the same handler as the ASCII model's.
            mExternal = new ExternalBacNet(Internal_Protocol.MBS, initializeForm);
            mExternal.UpdateObjectInDataGridView += UpdateThisSignal;
            mExternal.AutoEnumRegistersHandler += AutoEnumRegistersHandler;

            OemCodes.Add(0);
        }
        #region Overriden_routines
        public override void ParseInternalProtocol(XmlNode node)
        {
            mInternal.ParseProtocolXML(node);
        }

        public override void ParseExternalProtocol(XmlNode node)
        {
            mExternal.ParseProtocolXML(node);
        }

        public override XmlElement GetInternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mInternal.GetXMLProtocol(node, xDoc);
        }

        public override XmlElement GetExternalXMLNode(ref XmlElement node, XmlDocument xDoc)
        {
            return mExternal.GetXMLProtocol(node, xDoc);
        }

        /// <summary>
        /// Imports the ASCII settings from an old-format INI file, then the ASCII objects from the
        /// signals file; any parse or conversion error makes it return false, and fields set before
        /// the failure stay set.
        /// </summary>
        public override bool ParseInternalProtocolFromV4(JalvirixIni iniFile, string signalsFile, string externalName)
        {
            try
            {
                // The baud rate has no default, so an empty value makes the conversion throw and
                // the import fails.
                mInternal.baudRate = Convert.ToInt32(JalvirixUtils.V4Utils.ExtractV4Value(true, iniFile.IniReadValue("ASCI-INT", "Baudios", "")));
                mInternal.media = Convert.ToInt32(JalvirixUtils.V4Utils.ExtractV4Value(false, iniFile.IniReadValue("ASCI-INT", "RS_TCP", "0")));
                mInternal.connectionType = 0;
                mInternal.tcpPort = Convert.ToInt32(JalvirixUtils.V4Utils.ExtractV4Value(false, iniFile.IniReadValue("ASCI-INT", "Port", "0")));
                // Settings that the old format does not hold are filled in with fixed values: "="
                // to write, "?" to read and a keep-alive of 30.
                mInternal.writeCommand = "=";
                mInternal.readCommand = "?";
                mInternal.keepAlive = 30;
                // The passed externalName is replaced by the first section name of the INI file; a
                // file with no sections throws here and the method returns false.
                externalName = iniFile.GetSectionNames()[0];
                mInternal.ParseASCIIObjectsFromV4(signalsFile, externalName);
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Imports the BACnet settings and one BACnetDevice per entry from the old-format INI file,
        /// then the BACnet objects; conversions is always set to null, and any exception returns
        /// false.
        /// </summary>
        public override bool ParseExternalProtocolFromV4(JalvirixIni iniFile, string signalsFile, string externalName, out List<ConversionV4> conversions)
        {
            conversions = null;
            try
            {
                mExternal.devName = iniFile.IniReadValue("BACNET", "DevName", "");
                mExternal.devInstance = Convert.ToInt32(iniFile.IniReadValue("BACNET", "Device", "246"));
                // Sequential comms is off only when the value is exactly "0"; an empty value
                // counts as on.
                mExternal.seqComms = iniFile.IniReadValue("BACNET", "SecuencialComms", "") != "0";
                mExternal.maxMasters = 127;
                mExternal.maxInfoFrames = 1;
                // The device count has no usable default: empty text makes Convert.ToInt32 throw,
                // which ends the import with false.
                int machines = Convert.ToInt32(iniFile.IniReadValue("BACNET", "Maquinas", ""));
                // Per-device keys are 1-based: for i = 0 the keys read are "M1-Activada",
                // "M1-Nombre", "M1-Device" and so on, while Index stays 0-based.
                for (int i = 0; i < machines; i++)
                {
                    BACnetDevice newBacDev = JalvirixBACnet.CreateDefaultDevice(null);
                    newBacDev.Index = i;
                    // A device counts as enabled if its value contains a "1" anywhere, so "1" and
                    // "10" both enable it.
                    newBacDev.Enabled = (iniFile.IniReadValue("BACNET", "M" + (i + 1) + "-Activada", "").Contains("1"));
                    newBacDev.Name = iniFile.IniReadValue("BACNET", "M" + (i + 1) + "-Nombre", "");
                    newBacDev.RecipientInstance = Convert.ToInt32(iniFile.IniReadValue("BACNET", "M" + (i + 1) + "-Device", ""));
                    newBacDev.RecipientAddressIP = iniFile.IniReadValue("BACNET", "M" + (i + 1) + "-IP", "");
                    newBacDev.RecipientAddressPort = Convert.ToInt32(iniFile.IniReadValue("BACNET", "M" + (i + 1) + "-Port", ""));
                    newBacDev.ReadType = JalvirixBACnet.ParseReadTypeV4(iniFile.IniReadValue("BACNET", "M" + (i + 1) + "-Lectura", ""));

                    // This flag is a single global key, so every imported device gets the same
                    // recipient type.
                    if (iniFile.IniReadValue("BACNET", "SendWhoIs2DirectIp", "") == "1")
                    {
                        newBacDev.RecipientType = BacRecipientType.ADDRESS_IP;
                    }

                    mExternal._bacDevices.Add(newBacDev);
                }
                mExternal.ParseBACnetObjectsFromV4(signalsFile, externalName);
            }
            catch (Exception)
            {
                return false;
            }
            return true;
        }

        public override bool CreateInternalXBLNode(out XblNode internalNode, out string messageError)
        {
            if (!mInternal.CreateInternalXBLNode(out internalNode, out messageError))
                return false;
            return true;
        }

        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            if (!mExternal.CreateExternalXBLNode(out externalNode, out messageError))
                return false;
            return true;
        }

        /// <summary>
        /// Builds the enabled lists that feed the XBL image and wires each ASCII object to its
        /// BACnet partner by position, across three reorderings: the initial pick, the ASCII sort
        /// and the BACnet sort. Each pass re-points the IDs that the previous reorder left behind,
        /// so the passes must run in this order. On any exception the error is logged, a generic
        /// message is returned and the result is false.
        /// </summary>
        public override bool PreXBLActions(out string messageError)
        {
            messageError = "";
            try
            {
                // All enabled lists are rebuilt from scratch on each call; CheckLicense also
                // overwrites and clears the first two, so it must not run between this method and
                // the XBL build.
                mInternal._enabledAsciiObjects = new List<AsciiObject>();
                mExternal._enabledBacObjects = new List<BACNetClientObject>();
                mExternal._enabledVirtualBacObjects = new List<BACNetClientObject>();
                mExternal._enabledBacDevices = new List<BACnetDevice>();
                // A pair is kept only if the ASCII object is enabled and the BACnet object's
                // device is enabled; _bacObjects[i] is read for every i, so both lists must have
                // the same length.
                for (int i = 0; i < mInternal._asciiObjects.Count; i++)
                {
                    // For a normal pair, each side stores the position its partner will take.
                    // Example with A normal, V virtual, B normal: A gets ASCII 0 ↔ BACnet 0, and B
                    // gets ASCII position 2 with externalID 1, because V occupies ASCII position 1
                    // but is not in the BACnet list.
                    if (mInternal._asciiObjects[i].isEnabled && !mInternal._asciiObjects[i].isVirtual && mExternal.IsEnabledDevice(mExternal._bacObjects[i]))
                    {
                        AsciiObject enabledAsciiObject = new AsciiObject(mInternal._asciiObjects[i]);
                        BACNetClientObject enabledBacObject = new BACNetClientObject(mExternal._bacObjects[i]);
                        enabledBacObject.ExternalID = (short)(mInternal._enabledAsciiObjects.Count + 0);
                        enabledAsciiObject.externalID = (short)(mExternal._enabledBacObjects.Count + 0);
                        mExternal._enabledBacObjects.Add(enabledBacObject);
                        mInternal._enabledAsciiObjects.Add(enabledAsciiObject);
                    }
                    else
                    {
                        // A virtual (comm-error) pair keeps its ASCII object in the main enabled
                        // list, but its BACnet object goes into the separate virtual list. The
                        // ASCII side points into the virtual list and the virtual BACnet object
                        // points back to the ASCII position just added, which is V at 1 in the
                        // example above.
                        if (mInternal._asciiObjects[i].isEnabled && mInternal._asciiObjects[i].isVirtual && mExternal.IsEnabledDevice(mExternal._bacObjects[i]))
                        {
                            AsciiObject enabledAsciiObject = new AsciiObject(mInternal._asciiObjects[i]);
                            enabledAsciiObject.externalID = (short)(mExternal._enabledVirtualBacObjects.Count + 0);
                            mInternal._enabledAsciiObjects.Add(enabledAsciiObject);
                            BACNetClientObject enabledBacObject = new BACNetClientObject(mExternal._bacObjects[i]);
                            enabledBacObject.ExternalID = (short)(mInternal._enabledAsciiObjects.Count - 1);
                            mExternal._enabledVirtualBacObjects.Add(enabledBacObject);
                        }
                    }
                }

                // Sorting by ASCII String to give more flexibility from user
                mInternal._enabledAsciiObjects = mInternal._enabledAsciiObjects.OrderBy(x => x.asciiString, StringComparer.Ordinal).ToList();

                // The sort above moved the ASCII objects, so each BACnet partner's ExternalID is
                // reset to the ASCII object's new position i. For virtual pairs the ASCII
                // externalID is then set to -1, because a virtual object has no entry in the main
                // BACnet list.
                for (int i = 0; i < mInternal._enabledAsciiObjects.Count; i++)
                {
                    int bacObjectIndex = mInternal._enabledAsciiObjects[i].externalID;
                    // IDs set by the first pass are never -1, so the -1 tests only separate normal
                    // objects from virtual ones by the isVirtual flag.
                    if (bacObjectIndex != -1 && !mInternal._enabledAsciiObjects[i].isVirtual)
                    {
                        BACNetClientObject modifiedBacObject = new BACNetClientObject(mExternal._enabledBacObjects[bacObjectIndex]);
                        modifiedBacObject.ExternalID = (short)(0 + i);
                        mExternal._enabledBacObjects[bacObjectIndex] = modifiedBacObject;
                    }
                    else if (bacObjectIndex != -1 && mInternal._enabledAsciiObjects[i].isVirtual)
                    {
                        BACNetClientObject modifiedBacObject = new BACNetClientObject(mExternal._enabledVirtualBacObjects[bacObjectIndex]);
                        modifiedBacObject.ExternalID = (short)(0 + i);
                        mExternal._enabledVirtualBacObjects[bacObjectIndex] = modifiedBacObject;
                        AsciiObject modifiedAsciiObject = new AsciiObject(mInternal._enabledAsciiObjects[i]);
                        modifiedAsciiObject.externalID = -1;
                        mInternal._enabledAsciiObjects[i] = modifiedAsciiObject;
                    }
                }

                // Virtual signals only exists inside External (BACnet) because it's only used to monitor if there's a communication issue,
                // so Virtual signals has to be modified from here (using the external objects information)
                mExternal.MountDevicesArray();

                // This sort reorders _enabledBacObjects, so every ASCII externalID set in the
                // first pass is stale afterwards and is repaired by the loop below.
                mExternal.SortBACObjectsArray();

                // Walks the BACnet objects in their final order and writes each position i back
                // into the ASCII object they point to; virtual ASCII objects keep -1 because no
                // object in this list points to them.
                for (int i = 0; i < mExternal._enabledBacObjects.Count; i++)
                {
                    int asciiObjectIndex = mExternal._enabledBacObjects[i].ExternalID;
                    if (asciiObjectIndex != -1)
                    {
                        AsciiObject modifiedAsciiObject = new AsciiObject(mInternal._enabledAsciiObjects[asciiObjectIndex]);
                        modifiedAsciiObject.externalID = (short)(0 + i);
                        mInternal._enabledAsciiObjects[asciiObjectIndex] = modifiedAsciiObject;
                    }
                }

                // Each device records, as ErrExternalID, the ASCII position of its comm-error
                // signal. DeviceIndex is used as a position in _enabledBacDevices, so
                // MountDevicesArray must already have filled that list.
                for (int i = 0; i < mExternal._enabledVirtualBacObjects.Count; i++)
                {
                    int deviceIndex = mExternal._enabledVirtualBacObjects[i].DeviceIndex;
                    BACnetDevice modifiedBacDevice = new BACnetDevice(mExternal._enabledBacDevices[deviceIndex]);
                    modifiedBacDevice.ErrExternalID = mExternal._enabledVirtualBacObjects[i].ExternalID;
                    mExternal._enabledBacDevices[deviceIndex] = modifiedBacDevice;
                }

                // Runs last because conversion IDs are stored on the objects in their final
                // positions.
                CreateConversionsTable();
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                messageError = Resources.error_preXBLActions;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the shared activeConversions and activeMappings tables and stamps each enabled
        /// ASCII and normal BACnet object with the table position returned for its filters and
        /// operations. The value 0xFF (255) marks an object with neither. Virtual BACnet objects
        /// are not visited, so they keep whatever ConversionId they had.
        /// </summary>
        private void CreateConversionsTable()
        {
            activeConversions = new List<Conversion>();
            activeMappings = new List<RemapLut>();
            for (int i = 0; i < mInternal._enabledAsciiObjects.Count; i++)
            {
                int convPos = 0xFF;
                if (mInternal._enabledAsciiObjects[i].filterIDs.Count > 0 || mInternal._enabledAsciiObjects[i].operationIDs.Count > 0)
                {
                    // Both protocols append to the same activeConversions list, so the positions
                    // returned for ASCII and BACnet objects share one numbering.
                    convPos = JalvirixConversion.CreateConversionList(mInternal._enabledAsciiObjects[i].filterIDs, mInternal._enabledAsciiObjects[i].operationIDs,
                                    mFilters, mOperations, activeConversions);
                }
                AsciiObject modifiedObject = new AsciiObject(mInternal._enabledAsciiObjects[i]);
                modifiedObject.conversionID = (short)convPos;
                mInternal._enabledAsciiObjects[i] = modifiedObject;
            }

            for (int i = 0; i < mExternal._enabledBacObjects.Count; i++)
            {
                int convPos = 0xFF;
                if (mExternal._enabledBacObjects[i].FilterIDs.Count > 0 || mExternal._enabledBacObjects[i].OperationIDs.Count > 0)
                {
                    convPos = JalvirixConversion.CreateConversionList(mExternal._enabledBacObjects[i].FilterIDs, mExternal._enabledBacObjects[i].OperationIDs,
                                    mFilters, mOperations, activeConversions);
                }
                BACNetClientObject modifiedObject = new BACNetClientObject(mExternal._enabledBacObjects[i]);
                modifiedObject.ConversionId = (short)convPos;
                mExternal._enabledBacObjects[i] = modifiedObject;
            }
        }

        public override bool PostXBLActions(out string messageError)
        {
            messageError = "";
            return true;
        }

        /// <summary>
        /// Only the element at position 3 is used and it must be an XblNode; a shorter list or
        /// another element type throws, is logged and returns false.
        /// </summary>
        public override bool UpdateProjectParametersFromXBL(List<XblElement> xblInfo)
        {
            try
            {
                mExternal.UpdateBACNetParametersFromXBL((XblNode)xblInfo[3]);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Maps a numeric license string to the object limits of both sides, but only while
        /// licenseType is 0. A non-numeric string throws to the caller, because the conversion is
        /// outside any try.
        /// </summary>
        public override void UpdateProjectLicense(string appLicense)
        {
            int license = Convert.ToInt32(appLicense);

            // Update the number of objects allowed with the new license.
            if (this.licenseType == 0)
            {
                switch (license)
                {
                    // License 100 is the one case where the two sides differ: 100 ASCII objects
                    // but 250 BACnet objects.
                    case 100:
                        mInternal.maxObjects = 100;
                        mExternal.maxObjects = 250;
                        break;
                    case 250:
                        mInternal.maxObjects = 250;
                        mExternal.maxObjects = 250;
                        break;
                    case 600:
                        mInternal.maxObjects = 600;
                        mExternal.maxObjects = 600;
                        break;
                    case 1200:
                        mInternal.maxObjects = 1200;
                        mExternal.maxObjects = 1200;
                        break;
                    case 3000:
                        mInternal.maxObjects = 3000;
                        mExternal.maxObjects = 3000;
                        break;
                    // Any unlisted license sets -1, which CheckLicense treats as no limit.
                    default:
                        mInternal.maxObjects = -1;
                        mExternal.maxObjects = -1;
                        break;
                }
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Indexes 1 to 3 set fixed limits of 100, 500 or 3000 on both sides. Any other index first
        /// removes the limits, then applies deviceLicense if one is given; for example index 0 with
        /// "600" ends at 600 on both sides.
        /// </summary>
        public override void SetManualLicense(int selectedIndex, string deviceLicense)
        {
            switch (selectedIndex)
            {
                case 1:
                    mInternal.maxObjects = 100;
                    mExternal.maxObjects = 100;
                    break;
                case 2:
                    mInternal.maxObjects = 500;
                    mExternal.maxObjects = 500;
                    break;
                case 3:
                    mInternal.maxObjects = 3000;
                    mExternal.maxObjects = 3000;
                    break;
                default:
                    mInternal.maxObjects = -1;
                    mExternal.maxObjects = -1;
                    if (deviceLicense != null)
                        UpdateProjectLicense(deviceLicense);
                    break;
            }
        }

        /// <summary>
        /// Counts enabled ASCII objects, virtual ones included, and ignores whether their BACnet
        /// device is enabled.
        /// </summary>
        public override int GetActiveSignals()
        {
            // Return active internal signals
            int enabledObj = 0;
            foreach (AsciiObject obj in mInternal._asciiObjects)
            {
                if (obj.isEnabled)
                    enabledObj++;
            }
            return enabledObj;
        }

        public override int GetMaxSignals()
        {
            // Returns -1 when no limit is set.
            return mInternal.maxObjects;
        }

        #endregion

        #region BACnet routine
        /// <summary>
        /// Returns "" for each of the five known license sizes and "-" for any other number; text
        /// that is not a number throws.
        /// </summary>
        internal static string GetLicenseComment(string license)
        {
            switch (Convert.ToInt32(license))
            {
                case 100:
                    return "";
                case 250:
                    return "";
                case 600:
                    return "";
                case 1200:
                    return "";
                case 3000:
                    return "";
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Validates one edited grid row in two slices: the ASCII cells [0, Ni) and the BACnet
        /// cells [Ni, Ni+Ne), where Ni and Ne are the two column counts. Each slice is copied into
        /// a temporary row so each model sees its own columns starting at 0. The first failing
        /// slice makes the method return null with isCorrect false; otherwise the checked values
        /// and ReadOnly flags are copied back and the derived cells are recomputed.
        /// </summary>
        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, ref bool isCorrect, int indexChanged)
        {
            DataGridViewRow result = oldDataRow;
            DataGridViewRow tempDataRow = new DataGridViewRow();
            bool isBinary = Convert.ToBoolean(oldDataRow.Cells[1].Value);

            for (int i = 0; i < mInternal.GetInternalCols().Count; i++)
            {
                // The source cells and their copies are made editable so each validator can
                // rewrite any cell; the ReadOnly state each validator sets is copied back
                // afterwards.
                oldDataRow.Cells[i].ReadOnly = false;
                DataGridViewCell newCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                newCell.Value = oldDataRow.Cells[i].Value;
                tempDataRow.Cells.Add(newCell);
                newCell.ReadOnly = false;
            }

            tempDataRow = mInternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
            if (!isCorrect)
                return null;
            for (int i = 0; i < mInternal.GetInternalCols().Count; i++)
            {
                result.Cells[i].Value = tempDataRow.Cells[i].Value;
                result.Cells[i].ReadOnly = tempDataRow.Cells[i].ReadOnly;
            }

            tempDataRow = new DataGridViewRow();
            for (int i = mInternal.GetInternalCols().Count; i < mExternal.GetExternalCols().Count + mInternal.GetInternalCols().Count; i++)
            {
                oldDataRow.Cells[i].ReadOnly = false;
                DataGridViewCell newCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                newCell.Value = oldDataRow.Cells[i].Value;
                tempDataRow.Cells.Add(newCell);
                newCell.ReadOnly = false;
            }

            // The changed column is shifted into BACnet coordinates, so it is negative when the
            // edit was in an ASCII column.
            tempDataRow = mExternal.CheckThisRow(tempDataRow, indexChanged - mInternal.GetInternalCols().Count, ref isCorrect);
            if (!isCorrect)
                return null;
            for (int i = mInternal.GetInternalCols().Count; i < mExternal.GetExternalCols().Count + mInternal.GetInternalCols().Count; i++)
            {
                result.Cells[i].Value = tempDataRow.Cells[i - mInternal.GetInternalCols().Count].Value;
                result.Cells[i].ReadOnly = tempDataRow.Cells[i - mInternal.GetInternalCols().Count].ReadOnly;
            }
            // Runs after both slices are copied back, because it derives ASCII cells from the
            // BACnet type that was just validated.
            result = CheckThisRowSpecific(result, indexChanged);
            return result;
        }

        private void UpdateSignals(object sender, EventArgs e)
        {
            // The sender is replaced with "" before forwarding.
            UpdateSignalsGridView.Invoke("", e);
        }

        private void UpdateThisSignal(object sender, EventArgs e)
        {
            // The sender must be a CellModificationModel; any other sender throws
            // InvalidCastException here.
            CellModificationModel CellModification = (CellModificationModel)sender;
            UpdateThisSignalGridView.Invoke(CellModification, e);
        }

        private void AutoEnumRegistersHandler(object sender, EventArgs e)
        {
            AutoEnumColMainHandler.Invoke(sender, e);
        }

        private void AutoEnumASCIIString(object sender, EventArgs e)
        {
            AutoEnumASCIIColMainHandler.Invoke(sender, e);
        }

        /// <summary>
        /// Builds one grid row for each object index from 0 to mInternal.objectsCount - 1: ASCII
        /// cells, then BACnet cells, then the two conversion cells, then colours, visibility and
        /// the derived cells. Any exception returns false with rows set to null and the exception
        /// text added to the message.
        /// </summary>
        public override bool PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage)
        {
            List<DataGridViewRow> dataGridViewRows = new List<DataGridViewRow>();
            try
            {
                for (int i = 0; i < mInternal.objectsCount; i++)
                {
                    DataGridViewRow dataGridViewRow = new DataGridViewRow();

                    mInternal.PopulateRow(ref dataGridViewRow, i);
                    mExternal.PopulateRow(ref dataGridViewRow, i);
                    PopulateExtraParameters(ref dataGridViewRow, i);
                    Color newForeColor;
                    // Text is greyed when the object's BACnet device is disabled, using the same
                    // test as IsEnabledObject.
                    if (!mExternal.IsEnabledDevice(mExternal._bacObjects[i]))
                        newForeColor = JalvirixColors.FORE_CELL_DISABLED;
                    else
                        newForeColor = JalvirixColors.FORE_CELL_ENABLED;

                    foreach (DataGridViewCell segmentCell in dataGridViewRow.Cells)
                    {
                        // Virtual rows get the virtual back colour. For other rows, white is set
                        // only when cell 1 holds true, and the remaining cells keep their default
                        // back colour.
                        if (mInternal._asciiObjects[i].isVirtual)
                            segmentCell.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                        else
                        {
                            if (Convert.ToBoolean(dataGridViewRow.Cells[1].Value))
                                segmentCell.Style.BackColor = Color.White;
                        }
                        segmentCell.Style.ForeColor = newForeColor;
                    }
                    dataGridViewRows.Add(dataGridViewRow);
                    ApplyRowVisualization(dataGridViewRow, i);
                    // The row is edited in place, so the copy already added to the list shows the
                    // result even though only the local variable is reassigned.
                    dataGridViewRow = CheckThisRowSpecific(dataGridViewRow, -1, rowIndex: dataGridViewRows.Count - 1);
                }
            }
            catch (Exception ex)
            {
                errorMessage = Resources.message_errorDataGrid + ex.Message;
                rows = null;
                return false;
            }
            rows = dataGridViewRows;
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// Derives the ASCII digital/analog and read/write cells from the BACnet type in column Ni
        /// + COL_TYPE, then locks cells by row kind. Binary types give DIGITAL, all others ANALOG.
        /// Output types give WRITE, input types READ, and any other type READ_WRITE. The same row
        /// instance is returned.
        /// </summary>
        public override DataGridViewRow CheckThisRowSpecific(DataGridViewRow newDataRow, int indexChanged, int rowIndex = -1)
        {
            BacnetType bacType = (BacnetType)JalvirixBACnet.ParseBacType(newDataRow.Cells[mInternal.columnsCount + mExternal.COL_TYPE].Value.ToString());
            if (JalvirixBACnet.TypeIsBinary(bacType))
            {
                newDataRow.Cells[mInternal.COL_DIGITAL].Value = ConvertADToString(AsciiAdMode.DIGITAL);
            }
            else
            {
                newDataRow.Cells[mInternal.COL_DIGITAL].Value = ConvertADToString(AsciiAdMode.ANALOG);
            }

            if (JalvirixBACnet.TypeIsOutput(bacType))
            {
                newDataRow.Cells[mInternal.COL_READWRITE].Value = GetRWStringFromIndex(AsciiReadWrite.WRITE);
            }
            else if (JalvirixBACnet.TypeIsInput(bacType))
            {
                newDataRow.Cells[mInternal.COL_READWRITE].Value = GetRWStringFromIndex(AsciiReadWrite.READ);
            }
            else
            {
                newDataRow.Cells[mInternal.COL_READWRITE].Value = GetRWStringFromIndex(AsciiReadWrite.READ_WRITE);
            }

            // An output type cannot send spontaneous values, so that cell is forced to false and
            // locked; for other types it is unlocked again.
            if (JalvirixBACnet.TypeIsOutput(bacType))
            {
                newDataRow.Cells[mInternal.COL_SPONS].Value = false;
                newDataRow.Cells[mInternal.COL_SPONS].ReadOnly = true;
            }
            else
                newDataRow.Cells[mInternal.COL_SPONS].ReadOnly = false;

            // Cell 0 holds the 1-based object ID, so "5" refers to _asciiObjects[4]; the object
            // position is taken from this cell, not from the row's place in the grid.
            int currOffset = Convert.ToInt32(newDataRow.Cells[0].Value) - 1;
            if (mInternal._asciiObjects[currOffset].isVirtual)
            {
                // A virtual comm-error row keeps its generated identity: its ID, description, mode
                // and BACnet addressing cells are locked, and so is the first cell after both
                // protocol blocks, the conversion text cell.
                newDataRow.Cells[mInternal.COL_CONFIGID].ReadOnly = true;
                newDataRow.Cells[mInternal.COL_DESCRIPTION].ReadOnly = true;
                newDataRow.Cells[mInternal.COL_DIGITAL].ReadOnly = true;
                newDataRow.Cells[mInternal.COL_READWRITE].ReadOnly = true;
                newDataRow.Cells[mInternal.columnsCount + mExternal.COL_INDEX].ReadOnly = true;
                newDataRow.Cells[mInternal.columnsCount + mExternal.COL_DEVINDEX].ReadOnly = true;
                newDataRow.Cells[mInternal.columnsCount + mExternal.COL_INSTANCE].ReadOnly = true;
                newDataRow.Cells[mInternal.columnsCount + mExternal.COL_TYPE].ReadOnly = true;
                newDataRow.Cells[mInternal.columnsCount + mExternal.columnsCount].ReadOnly = true;
            }
            else
            {
                // On normal rows only the two derived cells are locked, because the BACnet type
                // sets their values.
                newDataRow.Cells[mInternal.COL_DIGITAL].ReadOnly = true;
                newDataRow.Cells[mInternal.COL_READWRITE].ReadOnly = true;
            }
            // The ASCII string cell is editable only while automatic ASCII strings are off.
            newDataRow.Cells[mInternal.COL_ASCIISTRING].ReadOnly = mInternal.autoASCIIString;
            return newDataRow;
        }

        #region Extra parameters column management

        /// <summary>
        /// Appends two cells to the row: a text cell holding the conversion summary and a button
        /// cell showing "Enabled" or "-" that opens the conversion dialog.
        /// </summary>
        private void PopulateExtraParameters(ref DataGridViewRow row, int i)
        {
            DataGridViewTextButtonCell dgvc = new DataGridViewTextButtonCell();
            DataGridViewTextBoxCell dgvc_text = new DataGridViewTextBoxCell();
            dgvc_text.Value = "";

            // Set custom click behaviour
            dgvc = new DataGridViewTextButtonCell();
            // The handler ignores the index it was built with: it reassigns the captured i from
            // the ID cell of the selected row, so it follows the object even after rows move. It
            // treats the button control's grandparent as the DataGridView, and the conversion text
            // cell as the cell just left of the selected one.
            dgvc.ButtonClickHandler = delegate (object o, TextButton.TextButtonEventArgs e)
            {
                Control c = (Control)o;
                DataGridViewCell cell = ((DataGridView)c.Parent.Parent).SelectedCells[0];
                i = Convert.ToInt32(cell.OwningRow.Cells[0].Value) - 1;
                DataGridViewCell conversionsCell = ((DataGridView)c.Parent.Parent).Rows[cell.RowIndex].Cells[cell.ColumnIndex-1];
                ConversionObject objInternal = JalvirixConversion.GetConversionObject(mInternal._asciiObjects[i]);
                ConversionObject objExternal = JalvirixConversion.GetConversionObject(mExternal._bacObjects[i]);
                using (frmSelectConversion form = new frmSelectConversion(mFilters, mOperations, objInternal, objExternal, Internal_Protocol.ASCII, External_Protocol.BACNET))
                {
                    form.ShowDialog();
                    // Only a saved dialog changes anything. It replaces the conversions on both
                    // objects, refreshes the text cell and the button text, and raises
                    // UpdateNeedSave.
                    if (form.saveResults)
                    {
                        mInternal._asciiObjects[i] = JalvirixConversion.ReplaceConversions(mInternal._asciiObjects[i], form.InternalObject);
                        mExternal._bacObjects[i] = JalvirixConversion.ReplaceConversions(mExternal._bacObjects[i], form.ExternalObject);

                        if (form.InternalObject.filterIDs.Count != 0 || form.InternalObject.operationIDs.Count != 0 ||
                                form.ExternalObject.filterIDs.Count != 0 || form.ExternalObject.operationIDs.Count != 0)
                        {
                            conversionsCell.Value = JalvirixConversion.CreateStringFromConversions(form.InternalObject.filterIDs, form.InternalObject.operationIDs,
                                                         form.ExternalObject.filterIDs, form.ExternalObject.operationIDs, -1);
                            e.Text = "Enabled";
                        }
                        else
                        {
                            conversionsCell.Value = "";
                            e.Text = "-";
                        }
                        UpdateNeedSave("", e);
                    }
                }
                // The click is marked handled whether or not the dialog was saved.
                e.Handled = true;
            };

            // Set display text in cell
            if (mInternal._asciiObjects[i].filterIDs.Count != 0 || mInternal._asciiObjects[i].operationIDs.Count != 0 ||
                    mExternal._bacObjects[i].FilterIDs.Count != 0 || mExternal._bacObjects[i].OperationIDs.Count != 0)
            {
                dgvc_text.Value = JalvirixConversion.CreateStringFromConversions(mInternal._asciiObjects[i].filterIDs, mInternal._asciiObjects[i].operationIDs,
                                    mExternal._bacObjects[i].FilterIDs, mExternal._bacObjects[i].OperationIDs, -1);
                dgvc.Value = "Enabled";
            }
            else
                dgvc.Value = "-";


            // Add info to dataGridView row
            row.Cells.Add(dgvc_text);
            row.Cells.Add(dgvc);

            // Virtual rows cannot open the conversion dialog.
            if (mInternal._asciiObjects[i].isVirtual)
                dgvc.ReadOnly = true;
        }
        #endregion
        /// <summary>
        /// Writes an edited row back into the model. The ASCII slice and the BACnet slice are each
        /// copied into their own temporary row and saved at the object position taken from the ID
        /// cell; rowIndex is not used.
        /// </summary>
        public override void UpdateObjectsFromRowInfo(DataGridViewRow oldDataRow, int rowIndex)
        {
            DataGridViewRow tempDataRow = new DataGridViewRow();

            // Get internal row and update
            // Because ID changes depending on columns, this must be checked always from column 0
            int id = Convert.ToInt32(oldDataRow.Cells[0].Value) - 1; // Id must be reducted to fit dataGridView

            for (int i = 0; i < mInternal.GetInternalCols().Count; i++)
            {
                DataGridViewCell newCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                newCell.Value = oldDataRow.Cells[i].Value;
                tempDataRow.Cells.Add(newCell);
            }

            mInternal.SaveThisRow(tempDataRow, id);

            // Get external row and update. For offset --> mexternal.columnIndex + mInternal.columnIndex (already updated)
            tempDataRow = new DataGridViewRow();
            for (int i = mInternal.GetInternalCols().Count; i < mInternal.GetInternalCols().Count + mExternal.GetExternalCols().Count; i++)
            {
                DataGridViewCell newCell = (DataGridViewCell)oldDataRow.Cells[i].Clone();
                newCell.Value = oldDataRow.Cells[i].Value;
                tempDataRow.Cells.Add(newCell);
            }

            mExternal.SaveThisRow(tempDataRow, id);
        }

        /// <summary>
        /// Adds one object pair and returns its row. With indexRow -1, or an empty list, it appends
        /// at the end: for a count of 12 it creates "Obj_12" with ASCII string "D0012" and a BACnet
        /// AI with no device and no instance (-1, -1). Otherwise it inserts after indexRow and
        /// returns a row with no cells.
        /// </summary>
        public override DataGridViewRow CreateNewRow(int indexRow = -1)
        {
            DataGridViewRow newDataGridViewRow = new DataGridViewRow();
            // if indexOfNewRow == -1, then new row is appended at the end of the list
            if (indexRow == -1 || mInternal._asciiObjects.Count == 0)
            {
                mInternal.CreateASCIIObject(mInternal._asciiObjects.Count, mInternal._asciiObjects.Count, "Obj_" + mInternal._asciiObjects.Count, false, "D" + mInternal._asciiObjects.Count.ToString().PadLeft(4, '0'), AsciiReadWrite.READ, false, AsciiAdMode.ANALOG);
                mInternal.objectsCount++;

                mExternal.CreateBACnetObject(mExternal._bacObjects.Count, mExternal._bacObjects.Count, -1, BacnetType.AI, -1, false);
                mExternal.objectsCount++;

                newDataGridViewRow = new DataGridViewRow();
                // Both objects were just appended, so objectsCount - 1 on either side is the new
                // pair's index.
                mInternal.PopulateRow(ref newDataGridViewRow, mExternal.objectsCount - 1);
                mExternal.PopulateRow(ref newDataGridViewRow, mInternal.objectsCount - 1);

                PopulateExtraParameters(ref newDataGridViewRow, mInternal.objectsCount - 1);
                return newDataGridViewRow;
            }

            // The config IDs after indexRow are incremented on both sides first, and the new pair
            // takes the ID just after indexRow's; for example, row 3 with config 3 gets a new pair
            // with config 4.
            mInternal.IncrementIdxConfig(indexRow);
            mExternal.IncrementIdxConfig(indexRow);
            int idxConfig = mInternal._asciiObjects[indexRow].configID + 1;
            mInternal.CreateASCIIObject(idxConfig, idxConfig, "Obj_" + idxConfig, false, "D" + idxConfig.ToString().PadLeft(4, '0'), AsciiReadWrite.READ, false, AsciiAdMode.ANALOG);
            mInternal.objectsCount++;

            mExternal.CreateBACnetObject(idxConfig, idxConfig, -1, BacnetType.AI, -1);
            mExternal.objectsCount++;

            // Objects are ordered by config ID when a new object is created
            mInternal._asciiObjects = mInternal._asciiObjects.OrderBy(x => x.configID).ToList();
            mExternal._bacObjects = mExternal._bacObjects.OrderBy(o => o.ConfigID).ToList();

            newDataGridViewRow = new DataGridViewRow();
            return newDataGridViewRow;
        }

        /// <summary>
        /// Inserts count object pairs after indexRow and does nothing when indexRow is -1. For
        /// example, indexRow 2 with config 2 and count 3 creates configs 3, 4 and 5, named "Obj_3"
        /// to "Obj_5" with strings "D0003" to "D0005".
        /// </summary>
        public override void CreateRows(int count, int indexRow = -1)
        {
            if (indexRow == -1)
                return;
            mInternal.IncrementIdxConfig(indexRow, count);
            mExternal.IncrementIdxConfig(indexRow, count);
            int idxConfig = mInternal._asciiObjects[indexRow].configID + 1;
            for (int i = idxConfig; i < idxConfig + count; i++)
            {
                mInternal.CreateASCIIObject(i, i, "Obj_" + i, false, "D" + i.ToString().PadLeft(4, '0'), AsciiReadWrite.READ, false, AsciiAdMode.ANALOG);
                mInternal.objectsCount++;
                mExternal.CreateBACnetObject(i, i, -1, BacnetType.AI, -1);
                mExternal.objectsCount++;
            }
            // Objects are ordered by config ID when new objects are created
            mInternal._asciiObjects = mInternal._asciiObjects.OrderBy(x => x.configID).ToList();
            mExternal._bacObjects = mExternal._bacObjects.OrderBy(o => o.ConfigID).ToList();

        }

        /// <summary>
        /// Removes the pair at index from both lists and renumbers every remaining object so that
        /// configID and externalID equal its new position; deleting 1 from [0, 1, 2] turns the old
        /// 2 into 1.
        /// </summary>
        public override void DeleteObject(int index)
        {
            mInternal._asciiObjects.RemoveAt(index);
            mExternal._bacObjects.RemoveAt(index);
            mInternal.objectsCount = mInternal._asciiObjects.Count;
            mExternal.objectsCount = mExternal._bacObjects.Count;
            for (int i = 0; i < mInternal._asciiObjects.Count; i++)
            {
                AsciiObject modifiedObject = new AsciiObject(mInternal._asciiObjects[i]);
                modifiedObject.configID = (short)i;
                modifiedObject.externalID = (short)i;
                mInternal._asciiObjects[i] = modifiedObject;
            }
            for (int i = 0; i < mExternal._bacObjects.Count; i++)
            {
                BACNetClientObject modifiedObject = new BACNetClientObject(mExternal._bacObjects[i]);
                modifiedObject.ConfigID = (short)i;
                modifiedObject.ExternalID = (short)i;
                mExternal._bacObjects[i] = modifiedObject;
            }
        }

        public override bool IsRemovableRow(int index)
        {
            // Rows whose ASCII object is marked fixed cannot be removed.
            if (mInternal._asciiObjects[index].isFixed)
                return false;
            return true;
        }

        public override bool IsVirtualRow(int index)
        {
            if (mInternal._asciiObjects[index].isVirtual)
                return true;
            return false;
        }

        public override Color GetRowForeColor(int objectIndex)
        {
            // Uses black for rows on enabled devices, while PopulateSignalsGridView uses
            // FORE_CELL_ENABLED.
            if (!mExternal.IsEnabledDevice(mExternal._bacObjects[objectIndex]))
                return JalvirixColors.FORE_CELL_DISABLED;
            else
                return Color.Black;
        }

        /// <summary>
        /// Always moves by a single step and reports 1.
        /// </summary>
        public override int ModifyObjectsPosition(int index, SignalsMove move)
        {
            MoveRowByOne(index, move);
            return 1;
        }

        private void MoveRowByOne(int index, SignalsMove move)
        {
            // Both models move the same index in the same direction, which keeps the pairs
            // aligned.
            mInternal.MoveRowByOne(index, move);
            mExternal.MoveRowByOne(index, move);
        }


        /// <summary>
        /// Checks the project in a fixed order and stops at the first failure: at least one enabled
        /// signal, then the BACnet parameters, then the license limits, then each object. Success
        /// is judged only by firstError still being -1 after CheckObjects, so callers must pass -1
        /// in.
        /// </summary>
        public override bool CheckProject(ref int firstError, bool isDHCP, out ErrorCheckProject error, out string errorMessage)
        {
            errorMessage = "";
            // Check if there's enough signals to enable
            if (!mInternal.CheckMinimumObjectEnabled())
            {
                error = ErrorCheckProject.NO_SIGNALS;
                return false;
            }

            // Internal parameters are always OK, because only setted via comboBox

            // External parameters
            if (!mExternal.CheckBACnetParams(isDHCP))
            {
                error = ErrorCheckProject.GENERAL;
                errorMessage = "Error checking BACnet parameters";
                return false;
            }

            // Check LICENSE
            if (!CheckLicense())
            {
                error = ErrorCheckProject.LICENSE;
                // The message ends with the ASCII-side limit, even though the license check may
                // have failed on the BACnet count.
                errorMessage = Resources.error_maxObjects + mInternal.maxObjects;
                return false;

            }

            errorMessage = CheckObjects(ref firstError);
            if (firstError == -1)
            {
                error = ErrorCheckProject.NO_ERROR;
                return true;
            }
            else
            {
                error = ErrorCheckProject.SIGNAL;
                return false;
            }
        }

        /// <summary>
        /// Removes filter and operation references that point past the current filter and operation
        /// lists. The loops run backwards so RemoveAt does not skip entries; with three filters,
        /// references to [1, 4, 2] become [1, 2].
        /// </summary>
        public override void UpdateConversionIndexes()
        {
            for (int i = 0; i < mInternal._asciiObjects.Count; i++)
            {
                AsciiObject modifiedObject = new AsciiObject(mInternal._asciiObjects[i]);
                for (int j = modifiedObject.filterIDs.Count; j > 0; j--)
                {
                    if (modifiedObject.filterIDs[j - 1].ConversionIndex > mFilters.Count - 1)
                        modifiedObject.filterIDs.RemoveAt(j - 1);
                }
                for (int j = modifiedObject.operationIDs.Count; j > 0; j--)
                {
                    if (modifiedObject.operationIDs[j - 1].ConversionIndex > mOperations.Count - 1)
                        modifiedObject.operationIDs.RemoveAt(j - 1);
                }
                mInternal._asciiObjects[i] = modifiedObject;
            }
            for (int i = 0; i < mExternal._bacObjects.Count; i++)
            {
                BACNetClientObject modifiedObject = new BACNetClientObject(mExternal._bacObjects[i]);
                for (int j = modifiedObject.FilterIDs.Count; j > 0; j--)
                {
                    if (modifiedObject.FilterIDs[j - 1].ConversionIndex > mFilters.Count - 1)
                        modifiedObject.FilterIDs.RemoveAt(j - 1);
                }
                for (int j = modifiedObject.OperationIDs.Count; j > 0; j--)
                {
                    if (modifiedObject.OperationIDs[j - 1].ConversionIndex > mOperations.Count - 1)
                        modifiedObject.OperationIDs.RemoveAt(j - 1);
                }
                mExternal._bacObjects[i] = modifiedObject;
            }
        }

        /// <summary>
        /// Prepares the ASCII settings form for embedding: TopLevel false lets it be placed inside
        /// another control, and Dock fills that container. Its changes come back through
        /// UpdateInfoInternal.
        /// </summary>
        public override Form LoadInternalForm()
        {
            frmInternalAscii formInternal = (frmInternalAscii)GetInternalForm();
            formInternal.UpdateInfo += UpdateInfoInternal;
            formInternal.TopLevel = false;
            formInternal.AutoScroll = true;
            formInternal.Dock = DockStyle.Fill;
            return formInternal;
        }

        /// <summary>
        /// Prepares the BACnet form the same way and subscribes every device and object event it
        /// raises to the handlers in the Events region.
        /// </summary>
        public override Form LoadExternalForm()
        {
            frmExternalBacnet formExternal = (frmExternalBacnet)GetExternalForm();
            formExternal.UpdateInfo += UpdateInfoExternal;
            formExternal.ModifyDevice += ModifyDevice;
            formExternal.CreateDevice += CreateDevice;
            formExternal.RemoveDevice += RemoveDevice;
            formExternal.ModifyDeviceUpdate += ModifyDeviceUpdate;
            formExternal.AddObjects += AddObjects;
            formExternal.IntializeAllDevices += IntializeAllDevices;
            formExternal.TopLevel = false;
            formExternal.AutoScroll = true;
            formExternal.Dock = DockStyle.Fill;
            return formExternal;
        }

        /// <summary>
        /// Returns "0" when every enabled object is valid, or an error text with firstError set.
        /// Both filtered lists use the same test over the parallel lists, so position i in one
        /// matches position i in the other. The BACnet filter looks up its ASCII partner by
        /// ConfigID, which relies on ConfigID equalling the list index.
        /// </summary>
        private string CheckObjects(ref int firstError)
        {
            List<AsciiObject> enabledAsciiObjects = mInternal._asciiObjects.Where(x => x.isEnabled && IsEnabledObject(x.configID)).ToList();
            List<BACNetClientObject> enabledBacObjects = mExternal._bacObjects.Where(x => mInternal._asciiObjects[x.ConfigID].isEnabled && IsEnabledObject(x.ConfigID)).ToList();

            foreach (AsciiObject obj in enabledAsciiObjects)
            {
                string currString = obj.asciiString;
                // For each object, looks for another object with the same ASCII string. firstError
                // receives the position of the match in the filtered list; with strings ["D0001",
                // "D0002", "D0001"] the first object finds position 2.
                int index = enabledAsciiObjects.FindIndex(x => currString == x.asciiString && x.configID != obj.configID);
                if (index != -1)
                {
                    firstError = index;
                    return "ASCII String repeated";
                }
            }

            // Each pair is checked ASCII first, then BACnet, and the first text other than "0" is
            // returned.
            for (int i = 0; i < enabledAsciiObjects.Count; i++)
            {
                string error = mInternal.CheckProjectObjects(enabledAsciiObjects[i], ref firstError);
                if (error != "0")
                    return error;
                error = mExternal.CheckProjectObjects(enabledBacObjects[i], ref firstError);
                if (error != "0")
                    return error;
            }
            return "0";
        }

        /// <summary>
        /// Counts the enabled objects against both limits; virtual ones and objects on disabled
        /// devices are included. The enabled lists are used only as counters and are cleared on
        /// success, which wipes whatever PreXBLActions stored there. When the limit is -1 no limit
        /// applies.
        /// </summary>
        private bool CheckLicense()
        {
            mInternal._enabledAsciiObjects = new List<AsciiObject>();
            mExternal._enabledBacObjects = new List<BACNetClientObject>();
            for (int i = 0; i < mInternal._asciiObjects.Count; i++)
            {
                if (mInternal._asciiObjects[i].isEnabled)
                {
                    AsciiObject tempAscii = new AsciiObject(mInternal._asciiObjects[i]);
                    tempAscii.externalID = (short)mInternal._asciiObjects.Count;
                    mInternal._enabledAsciiObjects.Add(tempAscii);
                    mExternal._enabledBacObjects.Add(mExternal._bacObjects[i]);
                }
            }
            if (mInternal.maxObjects != -1)
            {
                if (mInternal._enabledAsciiObjects.Count > mInternal.maxObjects ||
                        mExternal._enabledBacObjects.Count > mExternal.maxObjects)
                    return false;
            }
            mInternal._enabledAsciiObjects.Clear();
            mExternal._enabledBacObjects.Clear();
            return true;
        }

        /// <summary>
        /// Routes a received line by its first character: a line starting with "0" is parsed as
        /// ASCII, any other line as BACnet. On any exception, including a null line, the error is
        /// logged and both id and value are set to -1.
        /// </summary>
        public override void ParseChangeOfValue(string line, ref int id, ref double value, int idProtocol, ref int optParam)
        {
            try
            {
                // Strips one trailing CR or LF. If another is then found, it is stripped too, so
                // "x\r\n" becomes "x".
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);
                if (line.EndsWith("\n") || line.EndsWith("\r"))
                    line = line.Substring(0, line.Length - 1);

                // Check if it's an internal or external line
                if (line.StartsWith("0"))
                {
                    mInternal.ParseInternalChangeOfValue(line, ref value, ref id);
                }
                else
                {
                    mExternal.ParseExternalChangeOfValue(line, ref value, ref id, ref optParam);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                id = -1;
                value = -1;
            }
        }

        /// <summary>
        /// Column 1 builds an ASCII write line and every other column a BACnet write line, using
        /// the given BACnet priority. rowIndex is not used, and any exception is logged and returns
        /// "".
        /// </summary>
        public override string CreateUpdateValueLine(string value, int rowIndex, int columnIndex, int objectId, string priority = "16")
        {
            string msg = "";
            try
            {
                if (columnIndex == 1)
                    msg = mInternal.CreateInternalUpdateValueLine(value, objectId);
                else
                    msg = mExternal.CreateExternalUpdateValueLine(value, objectId, priority);

                return msg;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateUpdateValueLine: " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Column 1 asks the ASCII side for the value and every other column asks the BACnet side;
        /// any exception is logged and returns "".
        /// </summary>
        public override string CreateAskValueLine(int columnIndex, int objConfigID)
        {
            try
            {
                string line;
                if (columnIndex == 1)
                    line = mInternal.CreateInternalAskValueLine(objConfigID);
                else
                    line = mExternal.CreateExternalAskValueLine(objConfigID);
                return line;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return "";
            }
        }

        /// <summary>
        /// Returns the ASCII and BACnet request lines in that order; if either call throws, both
        /// entries come back as "".
        /// </summary>
        public override string[] CreateAskValueLines(int objConfigID)
        {
            try
            {
                string[] lines = new string[] {mInternal.CreateInternalAskValueLine(objConfigID),
                                               mExternal.CreateExternalAskValueLine(objConfigID)};
                return lines;
            }
            catch (Exception ex)
            {
                string[] lines = new string[] { "", "" };
                JalvirixLog.WriteError("Unable to CreateAskValueLine: " + ex.Message);
                return lines;
            }
        }

        /// <summary>
        /// Loads objects from an imported sheet, either appending rows or replacing all non-virtual
        /// objects. The lists are copied first so that any exception restores them, refreshes the
        /// counts and shows a message that names the failing row when one is known.
        /// </summary>
        public override void PopulateProjectFromDataGridView(DataGridView dgv_excel, bool addSignals)
        {
            // Backup config in case new form doesn't fix errors
            mInternal._asciiObjectsForRestore = new List<AsciiObject>();
            mInternal._asciiObjectsForRestore = mInternal._asciiObjects.ToList();
            mExternal._bacObjectsForRestore = new List<BACNetClientObject>();
            mExternal._bacObjectsForRestore = mExternal._bacObjects.ToList();

            int error = -1;
            try
            {
                if (addSignals)    // Just add signals not overwrite
                {
                    for (int y = 0; y < dgv_excel.Rows.Count; y++)
                    {
                        // In append mode the row number reported on failure is the 0-based y.
                        error = y;
                        ManageRowFromDataGridView(dgv_excel.Rows[y]);
                    }
                }
                else
                {
                    // Replace mode keeps only the virtual comm-error objects on each side and
                    // renumbers their IDs from 0 before the imported rows are appended behind
                    // them.
                    mInternal._asciiObjects = mInternal._asciiObjects.Where(x => x.isVirtual).ToList();
                    mExternal._bacObjects = mExternal._bacObjects.Where(x => x.IsVirtual).ToList();
                    int configId = 0;
                    mInternal._asciiObjects.ForEach(x => { x.configID = configId++; x.externalID = (short)x.configID; });
                    configId = 0;
                    mExternal._bacObjects.ForEach(x => { x.ConfigID = (short)configId++; x.ExternalID = x.ConfigID; });
                    mInternal.objectsCount = mInternal._asciiObjects.Count;
                    mExternal.objectsCount = mExternal._bacObjects.Count;

                    for (int y = 0; y < dgv_excel.Rows.Count; y++)
                    {
                        // In replace mode the row number reported on failure is 1-based.
                        error = y + 1;
                        ManageRowFromDataGridView(dgv_excel.Rows[y]);
                    }
                }
                mInternal.objectsCount = mInternal._asciiObjects.Count;
                mExternal.objectsCount = mExternal._bacObjects.Count;
                // The grid is refreshed only after a full import; the restore path does not raise
                // it.
                UpdateSignalsGridView("", new EventArgs());
                mInternal._asciiObjectsForRestore.Clear();
                mExternal._bacObjectsForRestore.Clear();
            }
            catch (Exception ex) // Restore project if something goes wrong
            {
                JalvirixLog.WriteError(ex);
                if (error == -1)
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableUpdate, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.message_unableUpdateIndex + error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                mInternal._asciiObjects = mInternal._asciiObjectsForRestore.ToList();
                mExternal._bacObjects = mExternal._bacObjectsForRestore.ToList();
                mInternal.objectsCount = mInternal._asciiObjects.Count;
                mExternal.objectsCount = mExternal._bacObjects.Count;

                mInternal._asciiObjectsForRestore.Clear();
                mExternal._bacObjectsForRestore.Clear();
            }
        }

        /// <summary>
        /// Adds one imported row as an object pair. A row whose BACnet instance cell reads "-" is
        /// treated as virtual: it adds nothing and only copies enabled, description, spontaneous
        /// and ASCII string onto the ASCII object at the position of the first BACnet object with
        /// the same device index. A virtual row with no match changes nothing, and a null instance
        /// cell throws.
        /// </summary>
        private void ManageRowFromDataGridView(DataGridViewRow dataGridViewRow)
        {
            bool isVirtual = false;
            int bacIndex = -1;
            if (dataGridViewRow.Cells[mInternal.columnsCount + mExternal.COL_INSTANCE].Value.ToString() == "-")
                isVirtual = true;

            // The BACnet side is extracted first because the virtual lookup below needs its
            // DeviceIndex.
            BACNetClientObject newBACObject = mExternal.ExtractObjectInfoFromRow(dataGridViewRow, mInternal.columnsCount, mExternal.objectsCount, isVirtual);
            
            if (isVirtual)
            {
                bacIndex = mExternal._bacObjects.FindIndex(x => x.DeviceIndex == newBACObject.DeviceIndex);
            }
            else
            {
                mExternal._bacObjects.Add(newBACObject);
                mExternal.objectsCount++;
            }

            AsciiObject newInternalObject = mInternal.ExtractObjectInfoFromRow(dataGridViewRow, 0, mInternal.objectsCount, isVirtual);
            if (isVirtual && bacIndex > -1)
            {
                mInternal._asciiObjects[bacIndex].isEnabled = newInternalObject.isEnabled;
                mInternal._asciiObjects[bacIndex].description = newInternalObject.description;
                mInternal._asciiObjects[bacIndex].sponsEnabled = newInternalObject.sponsEnabled;
                mInternal._asciiObjects[bacIndex].asciiString = newInternalObject.asciiString;
            }
            else if (!isVirtual)
            {
                mInternal._asciiObjects.Add(newInternalObject);
                mInternal.objectsCount++;
            }
        }

        /// <summary>
        /// Validates an imported row slice by slice and returns the more severe RowValidation
        /// value, compared by enum order. If the ASCII slice returns ERROR, the BACnet and
        /// conversion checks are skipped.
        /// </summary>
        public override RowValidation CheckExcelRowIntegrity(DataGridViewRow row, out string errorMessage)
        {
            RowValidation returnValue = RowValidation.OK;
            DataGridViewRow auxRow = new DataGridViewRow();
            for (int j = 0; j < mInternal.columnsCount; j++)
            {
                DataGridViewCell newCell = (DataGridViewCell)row.Cells[j].Clone();
                newCell.Value = row.Cells[j].Value;
                auxRow.Cells.Add(newCell);
                newCell.ReadOnly = false;
            }

            returnValue = mInternal.CheckThisExcelRow(auxRow, out errorMessage);

            if (returnValue != RowValidation.ERROR)
            {
                auxRow = new DataGridViewRow();
                for (int j = mInternal.columnsCount; j < mExternal.columnsCount + mInternal.columnsCount; j++)
                {
                    DataGridViewCell newCell = (DataGridViewCell)row.Cells[j].Clone();
                    newCell.Value = row.Cells[j].Value;
                    auxRow.Cells.Add(newCell);
                    newCell.ReadOnly = false;
                }
                RowValidation result = mExternal.CheckThisExcelRow(auxRow, out string error);
                if (result > returnValue)
                {
                    errorMessage = error;
                    return result;
                }

                // In the case of BACnet there's no result to check in external so send null row
                RowValidation resultConv = CheckConversionRowIntegrity(row, null);
                // The conversion result is compared with the BACnet result, and when it wins it is
                // returned without changing errorMessage.
                if (resultConv > result)
                {
                    return resultConv;
                }
            }
            return returnValue;
        }


        #endregion
        #region Events

        /// <summary>
        /// Applies one change from the ASCII settings form, chosen by the sending control's Name.
        /// The field is marked for saving only when the value actually changed, except the
        /// data-type preset, which always marks. Controls with unknown names are ignored.
        /// </summary>
        private void UpdateInfoInternal(object sender, EventArgs e)
        {
            Control cSender = (Control)sender;
            bool needsUpdate = false;

            switch (cSender.Name)
            {
                case "rb_updateCOV":
                    // This branch casts to RadioButton, while the others cast to the type their
                    // control name suggests; a mismatched control type throws
                    // InvalidCastException.
                    RadioButton rb = (RadioButton)sender;
                    if (mInternal.detectCOV != rb.Checked)
                        needsUpdate = true;
                    mInternal.detectCOV = rb.Checked;
                    break;
                case "cb_ansRequired":
                    CheckBox cb = (CheckBox)cSender;
                    if (mInternal.answerRequired != cb.Checked)
                        needsUpdate = true;
                    mInternal.answerRequired = cb.Checked;
                    break;
                case "cb_useCustomStrings":
                    CheckBox cbCustomTerminator = (CheckBox)cSender;
                    if (mInternal.customStrings != cbCustomTerminator.Checked)
                        needsUpdate = true;
                    mInternal.customStrings = cbCustomTerminator.Checked;
                    break;
                case "tb_readCmd":
                    if (mInternal.readCommand != cSender.Text)
                        needsUpdate = true;
                    mInternal.readCommand = cSender.Text;
                    break;
                case "tb_writeCmd":
                    if (mInternal.writeCommand != cSender.Text)
                        needsUpdate = true;
                    mInternal.writeCommand = cSender.Text;
                    break;
                case "cb_media":
                    ComboBox cbMedia = (ComboBox)cSender;
                    if (mInternal.media != (short)cbMedia.SelectedIndex)
                        needsUpdate = true;
                    mInternal.media = (short)cbMedia.SelectedIndex;
                    break;
                case "cb_conType":
                    ComboBox cbCon = (ComboBox)cSender;
                    if (mInternal.connectionType != (short)cbCon.SelectedIndex)
                        needsUpdate = true;
                    mInternal.connectionType = (short)cbCon.SelectedIndex;
                    break;
                case "cb_baudrate":
                    ComboBox cbBaud = (ComboBox)cSender;
                    // The combo box text must be numeric; other text throws FormatException.
                    if (mInternal.baudRate != Convert.ToInt32(cbBaud.Text))
                        needsUpdate = true;
                    mInternal.baudRate = Convert.ToInt32(cbBaud.Text);
                    break;
                case "cb_dataBits":
                    ComboBox cbData = (ComboBox)cSender;
                    if (mInternal.dataBits != Convert.ToInt32(cbData.Text))
                        needsUpdate = true;
                    mInternal.dataBits = Convert.ToInt32(cbData.Text);
                    break;
                case "cb_parity":
                    ComboBox cbPar = (ComboBox)cSender;
                    if (mInternal.parity != cbPar.SelectedIndex)
                        needsUpdate = true;
                    mInternal.parity = cbPar.SelectedIndex;
                    break;
                case "cb_stopBits":
                    ComboBox cbStop = (ComboBox)cSender;
                    if (mInternal.stopBits != Convert.ToInt32(cbStop.Text))
                        needsUpdate = true;
                    mInternal.stopBits = Convert.ToInt32(cbStop.Text);
                    break;
                // Presets set data bits, stop bits and parity together; parity 0, 1 and 2 match
                // the codes in the case comments, and an unknown index leaves the settings
                // unchanged.
                case "cb_dataType":
                    ComboBox cb_dataType = (ComboBox)cSender;
                    switch (cb_dataType.SelectedIndex)
                    {
                        case 0:
                            mInternal.dataBits = 8;
                            mInternal.stopBits = 1;
                            mInternal.parity = 0;  //DS8 1-N
                            break;
                        case 1:
                            mInternal.dataBits = 8;
                            mInternal.stopBits = 1;
                            mInternal.parity = 2;  // 8/E/1
                            break;
                        case 2:
                            mInternal.dataBits = 8;
                            mInternal.stopBits = 1;
                            mInternal.parity = 1;  // 8/O/1
                            break;
                        case 3:
                            mInternal.dataBits = 8;
                            mInternal.stopBits = 2;
                            mInternal.parity = 0;  // DS2 1-N
                            break;
                        default:
                            break;
                    }
                    needsUpdate = true;
                    break;
                case "nb_tcpPort":
                    NumericUpDown nb_tcpPort = (NumericUpDown)cSender;
                    // NumericUpDown.Value is a decimal, so the cast to int drops any fraction, for
                    // example 30.7 becomes 30.
                    if (mInternal.tcpPort != nb_tcpPort.Value)
                        needsUpdate = true;
                    mInternal.tcpPort = (int)nb_tcpPort.Value;
                    break;
                case "nb_keepAlive":
                    NumericUpDown nb_keepAlive = (NumericUpDown)cSender;
                    if (mInternal.keepAlive != nb_keepAlive.Value)
                        needsUpdate = true;
                    mInternal.keepAlive = (int)nb_keepAlive.Value;
                    break;
                default:
                    break;
            }
            if (needsUpdate)
                UpdateNeedSave(sender, e);
        }

        /// <summary>
        /// The BACnet model sets both flags itself; this handler only raises the save and
        /// grid-refresh events it asks for.
        /// </summary>
        private void UpdateInfoExternal(object sender, EventArgs e)
        {
            bool needsUpdate = false;
            bool needsSignalsUpdate = false;

            mExternal.UpdateInfoExternal(sender, e, ref needsUpdate, ref needsSignalsUpdate);

            if (needsUpdate)
                UpdateNeedSave(sender, e);
            if (needsSignalsUpdate)
                UpdateSignalsGridView("", e);
        }


        /// <summary>
        /// Adds a copy of the sent device and its comm-error signal; the save and refresh events
        /// are raised only when the bool in Args[0] is true.
        /// </summary>
        private void CreateDevice(object sender, EventArgs e)
        {
            BACnetDevice newDevice = new BACnetDevice((BACnetDevice)sender);
            bool needsUpdate = (bool)((MyEventArgs)e).Args[0];
            mExternal._bacDevices.Add(newDevice);
            CreateDeviceVirtualSignals(newDevice, newDevice.Index);
            if (needsUpdate)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }

        /// <summary>
        /// Replaces the whole device list with the discovered devices. In REPLACE mode every object
        /// on both sides is cleared first. For each device, its comm-error signal is deleted and
        /// recreated, so the device ends up with exactly one, and then its discovered objects are
        /// appended.
        /// </summary>
        private void IntializeAllDevices(object sender, EventArgs e)
        {
            List<BACnetDevice> allDevices = (List<BACnetDevice>)sender;
            MyEventArgs myEvent = (MyEventArgs)e;
            List<BACNetClientObject> newObjects = (List<BACNetClientObject>)myEvent.Args[0];
            BacnetDiscoverImportMode mode = (BacnetDiscoverImportMode)myEvent.Args[1];
            mExternal._bacDevices.Clear();
            if (mode == BacnetDiscoverImportMode.REPLACE)
            {
                mInternal._asciiObjects.Clear();
                mExternal._bacObjects.Clear();
            }
            for (int i = 0; i < allDevices.Count; i++)
            {
                mExternal._bacDevices.Add(allDevices[i]);
                DeleteDeviceVirtualSignals(allDevices[i]);
                CreateDeviceVirtualSignals(allDevices[i], allDevices[i].Index);
                // Retrieving the new objects of this device, so that the iteration is always the same and works with values saved in JSON file
                List<BACNetClientObject> signalsToAdd = newObjects.Where(x => x.DeviceIndex == allDevices[i].Index).OrderBy(x => x.BacInstance).ToList();
                for (int j = 0; j < signalsToAdd.Count; j++)
                {
                    int index = mInternal._asciiObjects.Count;
                    // The ASCII read/write mode comes from the BACnet type, and the ASCII string
                    // is built from the position, so index 37 gets "D0037".
                    mInternal.CreateASCIIObject(index, index, signalsToAdd[j].Description, true, "D" + index.ToString().PadLeft(4, '0'), GetRWModeFromBACnetClient(signalsToAdd[j].Type), false, AsciiAdMode.ANALOG);
                    mInternal.objectsCount++;
                    mExternal.CreateBACnetObject(mExternal._bacObjects.Count, mExternal._bacObjects.Count, signalsToAdd[j].DeviceIndex, signalsToAdd[j].Type, signalsToAdd[j].BacInstance, false);
                    mExternal.objectsCount++;
                }
            }
            UpdateNeedSave("", e);
            UpdateSignalsGridView("", e);
        }

        /// <summary>
        /// Appends one pair per EDE entry, ordered by instance, with both config IDs equal to the
        /// ASCII list count at that moment. Only the save event is raised, not a grid refresh.
        /// </summary>
        private void AddObjects(object sender, EventArgs e)
        {
            foreach (EdeObject device in ((List<EdeObject>)sender).OrderBy(x => x.Instance).ToList())
            {
                int index = mInternal._asciiObjects.Count;
                mInternal.CreateASCIIObject(index, index, device.Name, true, "D" + index.ToString().PadLeft(4, '0'), AsciiReadWrite.READ, false, AsciiAdMode.ANALOG);
                mInternal.objectsCount++;
                mExternal.CreateBACnetObject(index, index, device.DeviceIndex, device.Type, device.Instance, false);
                mExternal.objectsCount++;
            }
            UpdateNeedSave("", e);
        }

        /// <summary>
        /// Replaces the device at Args[0] with a copy of the sender; an index at or beyond the
        /// device count is ignored.
        /// </summary>
        private void ModifyDeviceUpdate(object sender, MyEventArgs e)
        {
            MyEventArgs myEvent = e;
            BACnetDevice newDevice = new BACnetDevice((BACnetDevice)sender);
            int idx = (int)myEvent.Args[0];
            bool needsUpdate = (bool)myEvent.Args[1];
            if (idx >= mExternal._bacDevices.Count)
                return;
            mExternal._bacDevices[idx] = newDevice;
            if (needsUpdate)
            {
                UpdateSignalsGridView("", e);
                UpdateNeedSave("", e);
            }
        }

        /// <summary>
        /// Inserts one comm-error signal for the device right after the last existing virtual
        /// object, which keeps all error signals grouped at the front. Example: with virtual
        /// objects at configs 0 and 1, the new one goes to 2 and the objects from 2 on move up one.
        /// A negative enabledIndex does nothing.
        /// </summary>
        private void CreateDeviceVirtualSignals(BACnetDevice device, int enabledIndex)
        {
            if (enabledIndex < 0)
                return;
            int newIndex = CalculteIdToInsertSignal(device);
            int size = 1;
            // The same room-making call is used in CreateNewRow, with the config just before the
            // insert point; when there are no virtual objects that is -1.
            mInternal.IncrementIdxConfig(newIndex - 1, size);
            mExternal.IncrementIdxConfig(newIndex - 1, size);

            CreateErrorSignal(device, newIndex);

            // Sorting places the new pair at its config ID position in both lists.
            mInternal._asciiObjects = mInternal._asciiObjects.OrderBy(x => x.configID).ToList();
            mExternal._bacObjects = mExternal._bacObjects.OrderBy(x => x.ConfigID).ToList();
        }

        /// <summary>
        /// Returns 0 when there are no virtual objects, otherwise the highest virtual ConfigID plus
        /// 1.
        /// </summary>
        private int CalculteIdToInsertSignal(BACnetDevice device)
        {
            List<BACNetClientObject> allVirtualObjects = mExternal._bacObjects.Where(x => x.IsVirtual).ToList();
            if (allVirtualObjects.Count == 0)
                return 0;
            return allVirtualObjects.OrderByDescending(x => x.ConfigID).First().ConfigID + 1;
        }

        /// <summary>
        /// Creates the comm-error pair for a device: a fixed "Comm Error" description and an ASCII
        /// string with the device index added after the padded position, so position 3 on device 1
        /// gives "D00031". The BACnet side is a BI with instance -1. A configID of -1 appends at
        /// the end of each list.
        /// </summary>
        private void CreateErrorSignal(BACnetDevice device, int configID = -1)
        {
            int index;
            if (configID == -1)
                index = mInternal._asciiObjects.Count;
            else
                index = configID;
            mInternal.CreateASCIIObject(index, index, "Comm Error", true, "D" + index.ToString().PadLeft(4, '0') + device.Index, AsciiReadWrite.READ, false, AsciiAdMode.ANALOG, true, true);

            if (configID == -1)
                index = mExternal._bacObjects.Count;
            else
                index = configID;
            mExternal.CreateBACnetObject(index, index, device.Index, BacnetType.BI, -1, true, true, true);
            // Counts are taken from the list lengths instead of incremented, so they stay right
            // however the objects were added.
            mInternal.objectsCount = mInternal._asciiObjects.Count;
            mExternal.objectsCount = mExternal._bacObjects.Count;
        }

        /// <summary>
        /// Replaces the device at Args[0] and always raises the save event, without refreshing the
        /// grid.
        /// </summary>
        private void ModifyDevice(object sender, EventArgs e)
        {
            MyEventArgs myEvent = (MyEventArgs)e;
            BACnetDevice modifiedDevice = new BACnetDevice((BACnetDevice)sender);
            int index = (int)myEvent.Args[0];
            mExternal._bacDevices[index] = modifiedDevice;
            UpdateNeedSave("", e);
        }

        /// <summary>
        /// Removes a device in a fixed order: its comm-error signals first, while device indexes
        /// still match, then the device itself, then the remaining objects are re-pointed. Objects
        /// on the removed device get -1, and higher indexes drop by one; removing device 1 turns 1
        /// into -1 and 2 into 1.
        /// </summary>
        private void RemoveDevice(object sender, EventArgs e)
        {
            BACnetDevice device = new BACnetDevice((BACnetDevice)sender);
            bool needsUpdate = (bool)((MyEventArgs)e).Args[0];
            DeleteDeviceVirtualSignals(device);
            mExternal.DeleteDevice(device);
            for (int i = 0; i < mExternal._bacObjects.Count; i++)
            {
                BACNetClientObject tempObject = new BACNetClientObject(mExternal._bacObjects[i]);
                if (tempObject.DeviceIndex != -1)
                {
                    if (tempObject.DeviceIndex == device.Index)
                        tempObject.DeviceIndex = -1;
                    else if (tempObject.DeviceIndex > device.Index)
                        tempObject.DeviceIndex--;
                }
                mExternal._bacObjects[i] = tempObject;
            }
            if (needsUpdate)
            {
                UpdateNeedSave("", e);
                UpdateSignalsGridView("", e);
            }
        }

        /// <summary>
        /// Deletes the device's virtual objects from the highest ConfigID down, because
        /// DeleteObject renumbers everything after the deleted slot. With virtual objects at 2 and
        /// 5, deleting 2 first would turn 5 into 4, and the later delete at 5 would remove the
        /// wrong object.
        /// </summary>
        private void DeleteDeviceVirtualSignals(BACnetDevice newDevice, int index = -1)
        {
            if (index == -1)
                index = newDevice.Index;
            List<BACNetClientObject> virtualObjects = mExternal._bacObjects.Where(x => x.DeviceIndex == index && x.IsVirtual).ToList().OrderByDescending(x => x.ConfigID).ToList();
            foreach (BACNetClientObject obj in virtualObjects)
                DeleteObject(obj.ConfigID);
        }

        #endregion
        #region Specific CFG

        /// <summary>
        /// Collects visible column positions for the full row layout; the BACnet positions are
        /// shifted by the ASCII column count.
        /// </summary>
        public override List<int> GetListVisibleCols()
        {
            List<int> visibleCols = new List<int>();

            /* ASCII PROTOCOL */
            int offset = 0;
            mInternal.GetVisibleColumns(visibleCols, offset);

            /* BACNET PROTOCOL */
            offset += mInternal.columnsCount;
            mExternal.GetVisibleColumns(visibleCols, offset);

            return visibleCols;
        }

        public override List<DataGridViewColumn> GetSpecificColumnHeaders()
        {
            List<DataGridViewColumn> colHeaderConversions = new List<DataGridViewColumn>();
            // The conversion columns are added only when conversions are enabled; otherwise the
            // list is empty.
            if (ConversionsEnabled())
            {
                colHeaderConversions.AddRange(JalvirixConversion.GetColumnHeaders());
            }
            return colHeaderConversions;
        }

        public override void LoadInternalConfigOptions(Control _formInternal)
        {
            frmInternalAscii formInternal = (frmInternalAscii)_formInternal;

            mInternal.LoadFormOptions(formInternal);
        }

        public override void LoadExternalConfigOptions(Control _formExternal)
        {
            frmExternalBacnet formExternal = (frmExternalBacnet)_formExternal;
            mExternal.LoadFormOptions(formExternal, _mComm);
        }

        /// <summary>
        /// Stores the comm object for later form loading and passes the device license limit to the
        /// form.
        /// </summary>
        public override void InitializeExternalComms(V6CommObject commObject, Control frmExternal)
        {
            frmExternalBacnet form = (frmExternalBacnet)frmExternal;
            _mComm = commObject;
            form.InitializeComms(_mComm);
            form.InitializeLicense(mExternal.maxDevices);

        }

        public override bool CheckWriteEnabledInternal(int index)
        {
            return mInternal.GetWriteEnabled(index);
        }

        public override bool CheckWriteEnabledExternal(int index)
        {
            return mExternal.GetWriteEnabled(index);
        }
        #endregion
        #region Signals Tab UI

        /// <summary>
        /// Hides three automatic-naming controls on the signals tab and subscribes the two
        /// enumeration handlers.
        /// </summary>
        public override Signals_Tab_Utils GetSpecificSignalsHandlers(Signals_Tab_Utils dgv)
        {
            dgv.cb_autoBacName.Visible = false;
            dgv.b_autoEnumBacInstance.Visible = false;
            dgv.cb_autoASCIIString.Visible = false;

            dgv.AutoEnumASCII += AutoEnumASCII;
            dgv.AutoEnumRegister += AutoEnumRegister;

            return dgv;
        }

        private void AutoEnumASCII(object sender, MyEventArgs e)
        {
            AsciiAutoEnumStruct myStruct = (AsciiAutoEnumStruct)sender;
            DataGridViewSelectedCellCollection selectedCells = (DataGridViewSelectedCellCollection)e.Args[0];
            // The ASCII columns start at 0, so no offset is needed; the save event is raised only
            // when enumeration succeeds.
            int offset = 0;
            if (!mInternal.AutoASCIIString(myStruct.StartIndex, myStruct.Increment, selectedCells, offset))
                return;
            UpdateNeedSave(sender, e);
        }

        private void UpdateAutoASCIIString(object sender, EventArgs e)
        {
        }

        public void AutoEnumRegister(object sender, MyEventArgs e)
        {
            AutoEnumStruct myStruct = (AutoEnumStruct)sender;
            DataGridViewSelectedCellCollection selectedCells = (DataGridViewSelectedCellCollection)e.Args[0];
            // The BACnet columns start after the ASCII ones, so the selected cells are read with
            // that offset.
            int offset = mInternal.columnsCount;
            if (!mExternal.AutoEnumRegisters(myStruct.StartIndex, myStruct.Increment, selectedCells, offset))
                return;
            UpdateNeedSave(sender, e);
        }
        #endregion

        /// <summary>
        /// Swaps the object IDs of two rows being exchanged. The ID appears both in column 0 and in
        /// the first BACnet column, so both copies are swapped; rows showing 4 and 3 end up showing
        /// 3 and 4.
        /// </summary>
        public override void ModifyMoveRow(DataGridViewRow dataGridViewRow, DataGridViewRow prevRow)
        {
            int aux = Convert.ToInt32(dataGridViewRow.Cells[0].Value);
            dataGridViewRow.Cells[0].Value = prevRow.Cells[0].Value;
            dataGridViewRow.Cells[mInternal.columnsCount].Value = prevRow.Cells[0].Value;

            prevRow.Cells[0].Value = aux.ToString();
            prevRow.Cells[mInternal.columnsCount].Value = aux.ToString();
        }

        public override bool ColumnAllowMultiChange(int columnIndex)
        {
            bool returnValue = true;
            // Columns past both protocol blocks, such as the conversion cells, always allow
            // changing several rows at once.
            if (columnIndex < mInternal.columnsCount)
            {
                returnValue = mInternal.CheckColumnMultiselect(columnIndex);
            }
            else if (columnIndex < mInternal.columnsCount + mExternal.columnsCount)
            {
                returnValue = mExternal.CheckColumnMultiselect(columnIndex);
            }
            return returnValue;
        }

        public override bool IsEnabledObject(int objectId)
        {
            // An object counts as enabled when the device of its BACnet object is enabled;
            // objectId is used directly as the list position.
            if (mExternal.IsEnabledDevice(mExternal._bacObjects[objectId]))
                return true;
            else
                return false;
        }

        public override bool CheckThisValue(int firstRowIndex, int rowIndex, int columnIndex)
        {
            if (!mInternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex))
                return false;
            // The BACnet check gets the column shifted into its own coordinates, so it is negative
            // for ASCII columns.
            if (!mExternal.CheckThisValue(firstRowIndex, rowIndex, columnIndex - mInternal.columnsCount))
                return false;

            return true;
        }

        public override InternalProtocol GetInternalProtocol()
        {
            return mInternal;
        }

        public override bool ChangedIPDetected(string ip)
        {
            // Passes the new IP to the BACnet side and always reports true.
            mExternal.UpdateBBMDIP(ip);
            return true;
        }

        /// <summary>
        /// Returns true where the device index changes between two objects, so a border can
        /// separate device groups. An objIndex equal to the list count returns false, and any other
        /// out-of-range index is logged and returns false.
        /// </summary>
        public override bool IncludeTableBorder(int objIndex, int lastIndex)
        {
            try
            {
                if (objIndex == mExternal._bacObjects.Count)
                    return false;
                if (mExternal._bacObjects[objIndex].DeviceIndex != mExternal._bacObjects[lastIndex].DeviceIndex)
                    return true;
                return false;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Passed straight through with no column shift, so the caller must give a row that holds
        /// only the ASCII columns.
        /// </summary>
        public override DataGridViewRow CheckInternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return mInternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        /// <summary>
        /// Passed straight through with no column shift, so the caller must give a row that holds
        /// only the BACnet columns starting at 0.
        /// </summary>
        public override DataGridViewRow CheckExternalRow(DataGridViewRow tempDataRow, int indexChanged, ref bool isCorrect)
        {
            return mExternal.CheckThisRow(tempDataRow, indexChanged, ref isCorrect);
        }

        public override bool ValidateCell(int colIndex, object formattedValue, out string errorMessage)
        {
            errorMessage = "";
            // Each column is checked by the model that owns it, using that model's own column
            // numbering; columns past both blocks are always valid.
            if (colIndex < mInternal.columnsCount)
                return mInternal.CheckAllowedValue(colIndex, formattedValue, out errorMessage, out RowValidation returnType);
            else if (colIndex >= mInternal.columnsCount && colIndex < mInternal.columnsCount + mExternal.columnsCount)
                return mExternal.CheckAllowedValue(colIndex - mInternal.columnsCount, formattedValue, out errorMessage, out RowValidation returnType);
            else
                return true;
        }

        /// <summary>
        /// Call internal/external visibility manager functions to check if a row can be visualized in order to the disabled rows or not
        /// </summary>
        /// <param name="row">Row</param>
        /// <param name="objCfgId">Index</param>
        internal override void ApplyRowVisualization(DataGridViewRow row, int objCfgId)
        {
            // objCfgId is used directly as a position in the BACnet list, so it must equal the
            // object's index there.
            if (HideDisabledRows)
            {
                row.Visible = mExternal.IsEnabledDevice(mExternal._bacObjects[objCfgId]);
            }
            else
            {
                row.Visible = true;
            }
        }
    }
}
