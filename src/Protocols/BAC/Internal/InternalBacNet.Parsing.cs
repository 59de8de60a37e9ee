/*
 * Turns user edits, project XML and tab-separated signal lists into BACnet server settings and
 * objects, then prepares the lookup tables those objects point into. UpdateInfoInternal copies one
 * edited control into the matching property and reports whether anything changed. Imported rows
 * and XML nodes become BACNetSrvObject entries appended to BacObjects, usually with ObjectsCount
 * advanced by the caller. The table parsers must run before ParseBACObjects, since states counts
 * are read from MultiStateValues by LutIndex. CreateStatesTable and CreateAlarmFaultTables work on
 * EnabledBacObjects and ErrorSignals, which must already be filled, and rewrite their LutIndex
 * values and the alarm and fault lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using System.Text;
using System.Globalization;
using System.Net.NetworkInformation;
using JalvirixComm;
using System.ComponentModel;
using System.IO.Compression;
using Ionic.Zip;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MBUS;


namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Bacnet Internal Class
    /// </summary>
    public partial class InternalBacNet : InternalProtocol
    {
        #region Private methods

        /// <summary>
        /// Picks the setting to update from the sender's control Name, stores the control's value
        /// in the matching property and sets hasChanged only when the stored value differs;
        /// needUpdateSignals is passed through untouched. Numeric text boxes go through
        /// Convert.ToInt32, so text that is not a number throws FormatException before the property
        /// is written.
        /// </summary>
        public void UpdateInfoInternal(object sender, EventArgs e, ref bool hasChanged, ref bool needUpdateSignals)
        {
            // The cast throws InvalidCastException if the sender is not a WinForms Control, so
            // this handler is only meant for control events.
            Control ctrl = (Control)sender;
            switch (ctrl.Name)
            {
                case "tb_deviceName":
                    {
                        if (DeviceName != ctrl.Text)
                        {
                            hasChanged = true;
                        }
                        DeviceName = ctrl.Text;
                        break;
                    }
                case "rb_IP":
                    {
                        // Media is true for IP; checking rb_IP stores true directly.
                        RadioButton rb_IP = (RadioButton)ctrl;
                        if (Media != rb_IP.Checked)
                        {
                            hasChanged = true;
                        }
                        Media = rb_IP.Checked;
                        break;
                    }
                case "rb_MSTP":
                    {
                        // Both radio buttons drive the single Media flag: rb_MSTP stores the
                        // inverse of its Checked state, so MSTP checked gives Media false and IP
                        // unchecked gives the same result.
                        RadioButton rb_MSTP = (RadioButton)ctrl;
                        if (Media != !rb_MSTP.Checked)
                        {
                            hasChanged = true;
                        }
                        Media = !rb_MSTP.Checked;
                        break;
                    }
                case "tb_pwd":
                    {
                        if (Password != ctrl.Text)
                        {
                            hasChanged = true;
                        }
                        Password = ctrl.Text;
                        break;
                    }
                case "tb_devInstance":
                    {
                        if(DeviceInstance != Convert.ToInt32(ctrl.Text))
                        {
                            hasChanged = true;
                        }
                        DeviceInstance = Convert.ToInt32(ctrl.Text);
                        break;
                    }
                case "tb_udpPort":
                    {
                        // The Int32 is narrowed to UInt16, so in an unchecked context an entry of
                        // 70000 becomes 4464 (70000 - 65536) rather than failing.
                        if (UdpPort != (UInt16)Convert.ToInt32(ctrl.Text))
                        {
                            hasChanged = true;
                        }
                        UdpPort = (UInt16)Convert.ToInt32(ctrl.Text);
                        // UpdateBBMDPort receives the new port on every edit of this box, whether
                        // or not the value changed.
                        UpdateBBMDPort(UdpPort);
                        break;
                    }
                case "cb_networkRole":
                    {
                        ComboBox cb_role = (ComboBox)ctrl;
                        // The combo index selects the role: 2 means BBMD, 1 means foreign device,
                        // anything else (0, or -1 with no selection) means neither, and the two
                        // flags are never both set.
                        if (cb_role.SelectedIndex == 2)
                        {
                            if (!IsBBMD || IsForeignDevice)
                            {
                                hasChanged = true;
                            }
                            IsBBMD = true;
                            IsForeignDevice = false;
                        }
                        else if (cb_role.SelectedIndex == 1)
                        {
                            if (IsBBMD || !IsForeignDevice)
                            {
                                hasChanged = true;
                            }
                            IsBBMD = false;
                            IsForeignDevice = true;
                        }
                        else
                        {
                            if (IsBBMD || IsForeignDevice)
                            {
                                hasChanged = true;
                            }
                            IsBBMD = false;
                            IsForeignDevice = false;
                        }
                        break;
                    }
                case "tb_bbmdIP":
                    {
                        if (BbmdIP != ctrl.Text)
                        {
                            hasChanged = true;
                        }
                        BbmdIP = ctrl.Text;
                        break;
                    }
                case "tb_registrationTTL":
                    {
                        // Narrowing to Int16 means that, in an unchecked context, a TTL of 40000
                        // is stored as -25536.
                        if (RegistrationTTL != (Int16)Convert.ToInt32(ctrl.Text))
                        {
                            hasChanged = true;
                        }
                        RegistrationTTL = (Int16)Convert.ToInt32(ctrl.Text);
                        break;
                    }
                case "nb_maxMasters":
                    {
                        NumericUpDown nb_role = (NumericUpDown)ctrl;
                        // The decimal value is compared as is but stored truncated toward zero by
                        // the Int16 cast, so a fractional value such as 3.7 is stored as 3 yet
                        // still counts as a change on every edit.
                        if (MaxMasters != nb_role.Value)
                        {
                            hasChanged = true;
                        }
                        MaxMasters = (Int16)nb_role.Value;
                        break;
                    }
                case "nb_maxFrames":
                {
                    NumericUpDown nb_role = (NumericUpDown)ctrl;
                    if (MaxInfoFrames != nb_role.Value)
                    {
                        hasChanged = true;
                    }
                    MaxInfoFrames = (Int16)nb_role.Value;
                    break;
                }
                case "nb_macAddress":
                    {
                        NumericUpDown nb_role = (NumericUpDown)ctrl;

                        if (MacAddress != nb_role.Value)
                        {
                            hasChanged = true;
                        }
                        MacAddress = (int)(nb_role.Value);
                        break;
                    }
                case "cb_baudrate":
                    {
                        ComboBox nb_role = (ComboBox)ctrl;

                        // Baudrate holds the combo's selected position, not a rate; with nothing
                        // selected it stores -1.
                        if (Baudrate != (short)nb_role.SelectedIndex)
                        {
                            hasChanged = true;
                        }
                        Baudrate = (short)(nb_role.SelectedIndex);
                        break;
                    }
                case "dgv_bdt":
                    {
                        // The whole BDT table is rebuilt from the grid by UpdateBDTValues, and the
                        // change flag is raised unconditionally because no comparison is made.
                        DataGridView dgv = (DataGridView)ctrl;
                        this.UpdateBDTValues(dgv);
                        hasChanged = true;
                    }
                    break;
            }
        }


        /// <summary>
        /// Create a new BACnet recognized object from a new signal
        /// </summary>
        /// <param name="bacName">Name associated with the object</param>
        /// <param name="type">BACnet code of individual signal</param>
        /// <param name="active">Relinquish to default state property</param>
        /// <param name="units">Index of the measuring units defined by the Bacnet protocol</param>
        /// <param name="stateIndex">Index in the table of states of the value that the signal will represent</param>
        /// <param name="mapIndex">Index in the tables of mapping between external protocol and Bacnet</param>
        /// <param name="ncIndex">Notification Class index related with this BacObject</param>
        /// <param name="idxConfig">index of the BacObject inside the list of elements of the Bacnet gateway.</param>
        /// <param name="idxExternal">Index of the signal mappped by the bacnet config object inside the external protocol device you are connected to.</param>
        /// <param name="isVirtual">If is a virtual signal</param>
        /// <param name="isFixed">if is a fixed signal</param>
        /// <param name="bacInstance">Bacnet instance value for this object. Default = -1.</param>
        /// <param name="numOfStates">Number of states contemplated for this object. Default = -1.</param>
        /// <param name="isGeneral">Flag which indicates whether the object is identified as general or not. Default false.</param>
        /// <param name="description">Description of the object</param>
        /// <param name="conversionID">Index of the conversion operation to apply. Default = -1.</param>
        /// <param name="conversionInverted">Whether the conversion operation is inverted</param>
        public void CreateBacNetObject(string bacName, BacnetType type, bool active, int units, int stateIndex,
                                               int mapIndex, int ncIndex, int idxConfig, int idxExternal, bool isVirtual, bool isFixed, int bacInstance = -1, int numOfStates = -1, bool isGeneral = false,
                                               string description = "", int conversionID = -1, bool conversionInverted =false)
        {
            // Builds the object in dependency order: instance, then object ID, then prefix, and
            // appends it to BacObjects at the end. ObjectsCount is not touched here; the importers
            // below increment it after each call.
            BACNetSrvObject mybacnetObject = new BACNetSrvObject();
            // Both indexes are cast to short, so values above 32767 do not keep their value.
            mybacnetObject.ConfigID = (short)idxConfig;
            mybacnetObject.ExternalID = (short)idxExternal;
            mybacnetObject.TypeIndex = type;
            mybacnetObject.Active = active;
            mybacnetObject.BacUnits = JalvirixBACnet.GetUnitsFromIndex(units);
            // GetNextBACInstance is given the requested instance (-1 when none) together with
            // BacObjects before this object is added, so the list it sees holds only the existing
            // objects.
            mybacnetObject.BacInstance = JalvirixBACnet.GetNextBACInstance(bacInstance, mybacnetObject.TypeIndex, BacObjects);
            // The object ID depends on the instance chosen on the previous line, so these two
            // lines must stay in this order.
            mybacnetObject.ObjectID = JalvirixBACnet.GetObjectID(mybacnetObject.TypeIndex, mybacnetObject.BacInstance);
            mybacnetObject.NcConfig = new NotificationClassConfig();
            mybacnetObject.NcConfig.NotificationIndex = ncIndex;
            mybacnetObject.LutIndex = stateIndex;
            // A stateIndex equal to MAX_TOTAL_BYTES_DESCRIPTION means "no state table" and is
            // stored as -1; the Modbus importers pass this constant for exactly that case.
            if (mybacnetObject.LutIndex == MAX_TOTAL_BYTES_DESCRIPTION)
            {
                mybacnetObject.LutIndex = -1;
            }
            mybacnetObject.MapIndex = mapIndex;

            // Binary and multistate objects get COV -1; all other types start with a COV increment
            // of 0.
            if (JalvirixBACnet.ObjectIsBinary(mybacnetObject) || JalvirixBACnet.ObjectIsMultistate(mybacnetObject))
            {
                mybacnetObject.Cov = -1;
            }
            else
            {
                mybacnetObject.Cov = 0;
            }

            // Relinquish default depends on direction: multistate outputs start at 1.0, other
            // outputs at 0, and non-output objects carry -1.
            if (JalvirixBACnet.ObjectIsOutput(mybacnetObject))
            {
                if (JalvirixBACnet.ObjectIsMultistate(mybacnetObject))
                {
                    mybacnetObject.RelinquishDefault = 1.0f;
                }
                else
                {
                    mybacnetObject.RelinquishDefault = 0;
                }
            }
            else
            {
                mybacnetObject.RelinquishDefault = -1;
            }

            // States count when none is given: a multistate object with no table gets 65535; one
            // whose LutIndex is inside MultiStateValues takes that table's ElementsCount (LutIndex
            // 2 with five tables whose third has 4 elements gives 4); otherwise numOfStates is
            // kept, so LutIndex 7 with five tables leaves -1.
            if (numOfStates == -1 && JalvirixBACnet.ObjectIsMultistate(mybacnetObject) && mybacnetObject.LutIndex == -1)
            {
                mybacnetObject.StatesCount = 65535;
            }
            else if (numOfStates == -1 && JalvirixBACnet.ObjectIsMultistate(mybacnetObject) && MultiStateValues.Count > mybacnetObject.LutIndex)
            {
                mybacnetObject.StatesCount = MultiStateValues[mybacnetObject.LutIndex].ElementsCount;
            }
            else
            {
                mybacnetObject.StatesCount = numOfStates;
            }
            // The prefix joins the type string and the instance with underscores, e.g. instance 12
            // gives "<type>_12_", the same format GetPrefixFromObject builds on load.
            mybacnetObject.Prefix = JalvirixBACnet.GetStringFromBacType(type) + "_" + mybacnetObject.BacInstance.ToString() + "_";

            // An empty name is replaced using the current ObjectsCount, e.g. a count of 3 gives
            // "New Object_3".
            if (bacName == "")
            {
                mybacnetObject.Name = "New Object_" + ObjectsCount.ToString();
            }
            else
            {
                mybacnetObject.Name = bacName;
            }
            mybacnetObject.Description = description;
            mybacnetObject.FilterIDs = new List<ConversionId>();
            mybacnetObject.OperationIDs = new List<ConversionId>();
            // -1 means no conversion; otherwise exactly one operation entry is added with the
            // inversion flag, while FilterIDs always starts empty.
            if (conversionID != -1)
            {
                ConversionId auxConversion = new ConversionId();
                auxConversion.ConversionIndex = (short)conversionID;
                auxConversion.IsInverted = conversionInverted;
                mybacnetObject.OperationIDs.Add(auxConversion);
            }
            // ConversionID is set to the same MAX_TOTAL_BYTES_DESCRIPTION marker as
            // ParseBACObjects uses, rather than to conversionID.
            mybacnetObject.ConversionID = MAX_TOTAL_BYTES_DESCRIPTION;
            mybacnetObject.IsVirtual = isVirtual;
            mybacnetObject.IsFixed = isFixed;
            
            mybacnetObject.IsGeneral = isGeneral;
            BacObjects.Add(mybacnetObject);
        }

        /// <summary>
        /// Serialises BdtTable[i] as a detached BDTObject element whose five attribute names match
        /// what ParseBDTTables reads back; the caller must append it to the document, and i must be
        /// a valid index.
        /// </summary>
        internal XmlElement CreateBDTNode(int i, XmlDocument xDoc)
        {
            XmlElement auxCollection = xDoc.CreateElement("BDTObject");
            auxCollection.SetAttribute("Enabled", this.BdtTable[i].Enabled.ToString());
            auxCollection.SetAttribute("IP", this.BdtTable[i].Ip);
            auxCollection.SetAttribute("Port", this.BdtTable[i].Port.ToString());
            auxCollection.SetAttribute("Mask", this.BdtTable[i].Mask);
            auxCollection.SetAttribute("Description", this.BdtTable[i].Description);
            return auxCollection;
        }

        /// <summary>
        /// Creates a list of states based on the objects created by the user
        /// </summary>

        internal void CreateStatesTable()
        {
            // Keeps only the state tables that enabled objects or error signals refer to, in their
            // original order, and renumbers each LutIndex to its position in the kept list. Binary
            // tables are numbered after the multistate ones, so both share one index space: if
            // multistate tables 1 and 3 are used, they become 0 and 1; if binary tables 0 and 2
            // are also used, those become 2 and 3.
            List<int> idxsOfMultiState = new List<int>();

            //Cleaning the tables.
            this.EnabledMultiStateValues = new List<MultiStatesConfigObject>();
            this.EnabledBinaryStateValues = new List<BinaryStatesConfigObject>();

            //Selecting the multistate objects that we will include when creating our content file.
            for (int i = 0; i < this.MultiStateValues.Count; i++)
            {
                bool found = false;
                // Enabled objects are searched first and error signals only when nothing matched,
                // and the break plus the found flag add each table index at most once.
                for (int j = 0; j < this.EnabledBacObjects.Count; j++)
                {
                    if (JalvirixBACnet.ObjectIsMultistate(this.EnabledBacObjects[j]))
                    {
                        if (this.EnabledBacObjects[j].LutIndex == i)
                        {
                            idxsOfMultiState.Add(i);
                            found = true;
                            break;
                        }
                    }
                }
                if(!found)
                {
                    for (int j = 0; j < this.ErrorSignals.Count; j++)
                    {
                        if (JalvirixBACnet.ObjectIsMultistate(this.ErrorSignals[j]))
                        {
                            if (this.ErrorSignals[j].LutIndex == i)
                            {
                                idxsOfMultiState.Add(i);
                                found = true;
                                break;
                            }
                        }
                    }
                }
            }

            //Including the selected multistate objects to our creation list
            foreach (int mIdx in idxsOfMultiState)
            {
                // Positions in EnabledMultiStateValues follow the order of idxsOfMultiState, which
                // is what the remapping below relies on.
                this.EnabledMultiStateValues.Add(this.MultiStateValues[mIdx]);
            }

            //Selecting the index of those multistate objects once they are in our content creation file.
            for (int i = 0; i < this.EnabledBacObjects.Count; i++)
            {
                // The membership test uses the original LutIndex, and only multistate objects are
                // rewritten, because binary objects use the same numbers for a different table
                // list.
                if (idxsOfMultiState.Contains(this.EnabledBacObjects[i].LutIndex))
                {
                    // A new object is built from the entry and stored back in its slot, so the
                    // list element is replaced rather than edited in place.
                    BACNetSrvObject auxObj = new BACNetSrvObject(this.EnabledBacObjects[i]);
                    if (JalvirixBACnet.ObjectIsMultistate(auxObj))
                    {
                        auxObj.LutIndex = idxsOfMultiState.IndexOf(this.EnabledBacObjects[i].LutIndex);
                        EnabledBacObjects[i] = auxObj;
                    }
                }
            }

            // Error signals get the same remapping so they point into the same kept table list as
            // the enabled objects.
            for (int i = 0; i < this.ErrorSignals.Count; i++)
            {
                if (idxsOfMultiState.Contains(this.ErrorSignals[i].LutIndex))
                {
                    BACNetSrvObject auxObj = new BACNetSrvObject(this.ErrorSignals[i]);
                    if (JalvirixBACnet.ObjectIsMultistate(auxObj))
                    {
                        auxObj.LutIndex = idxsOfMultiState.IndexOf(this.ErrorSignals[i].LutIndex);
                        ErrorSignals[i] = auxObj;
                    }
                }
            }

            // The list is reused for binary table indexes, so it must be emptied first or
            // multistate indexes would be treated as binary matches.
            idxsOfMultiState.Clear();

            // The number of kept multistate tables becomes the offset for binary indexes, e.g. 2
            // kept multistate tables turn the first kept binary table into index 2.
            int clearIdx = this.EnabledMultiStateValues.Count;
            for (int i = 0; i < this.BinaryStateValues.Count; i++)
            {
                bool found = false;
                for (int j = 0; j < this.EnabledBacObjects.Count; j++)
                {
                    if (JalvirixBACnet.ObjectIsBinary(this.EnabledBacObjects[j]))
                    {
                        if (this.EnabledBacObjects[j].LutIndex == i)
                        {
                            idxsOfMultiState.Add(i);
                            found = true;
                            break;
                        }
                    }
                }
                if (!found)
                {
                    for (int j = 0; j < this.ErrorSignals.Count; j++)
                    {
                        if (JalvirixBACnet.ObjectIsBinary(this.ErrorSignals[j]))
                        {
                            if (this.ErrorSignals[j].LutIndex == i)
                            {
                                idxsOfMultiState.Add(i);
                                found = true;
                                break;
                            }
                        }
                    }
                }
            }

            //Including the selected binary state objects to our creation list
            foreach (int mIdx in idxsOfMultiState)
            {
                this.EnabledBinaryStateValues.Add(this.BinaryStateValues[mIdx]);
            }

            //Selecting the index of those binary state objects once they are in our content creation file.
            for (int i = 0; i < this.EnabledBacObjects.Count; i++)
            {
                if (idxsOfMultiState.Contains(this.EnabledBacObjects[i].LutIndex))
                {
                    BACNetSrvObject auxObj = new BACNetSrvObject(this.EnabledBacObjects[i]);
                    if (JalvirixBACnet.ObjectIsBinary(auxObj))
                    {
                        // Only binary objects still hold original binary indexes at this point;
                        // multistate objects were already renumbered above and are skipped by the
                        // type check.
                        auxObj.LutIndex = idxsOfMultiState.IndexOf(this.EnabledBacObjects[i].LutIndex) + clearIdx;
                        EnabledBacObjects[i] = auxObj;
                    }
                }
            }

            for (int i = 0; i < this.ErrorSignals.Count; i++)
            {
                if (idxsOfMultiState.Contains(this.ErrorSignals[i].LutIndex))
                {
                    BACNetSrvObject auxObj = new BACNetSrvObject(this.ErrorSignals[i]);
                    if (JalvirixBACnet.ObjectIsBinary(auxObj))
                    {
                        auxObj.LutIndex = idxsOfMultiState.IndexOf(this.ErrorSignals[i].LutIndex) + clearIdx;
                        ErrorSignals[i] = auxObj;
                    }
                }
            }
        }


        internal void CreateAlarmFaultTables()
        {
            // Both lists are rebuilt from scratch on each call, and the same two lists are handed
            // to every qualifying NcConfig in turn, enabled objects first and then error signals,
            // so their contents depend on that order.
            this.AlarmValues = new List<string>();
            this.FaultValues = new List<string>();
            for (int i = 0; i < this.EnabledBacObjects.Count; i++)
            {
                // Only multistate objects that are not outputs and that have a notification class
                // (NotificationIndex other than -1) contribute alarm and fault values.
                if (JalvirixBACnet.ObjectIsMultistate(this.EnabledBacObjects[i]) && !JalvirixBACnet.ObjectIsOutput(this.EnabledBacObjects[i]) && this.EnabledBacObjects[i].NcConfig.NotificationIndex!=-1)
                {
                    this.EnabledBacObjects[i].NcConfig.UpdateAlarmValuesId(this.AlarmValues);
                    this.EnabledBacObjects[i].NcConfig.UpdateFaultValuesId(this.FaultValues);
                }
            }

            for (int i = 0; i < this.ErrorSignals.Count; i++)
            {
                if (JalvirixBACnet.ObjectIsMultistate(this.ErrorSignals[i]) && !JalvirixBACnet.ObjectIsOutput(this.ErrorSignals[i]) && this.ErrorSignals[i].NcConfig.NotificationIndex != -1)
                {
                    this.ErrorSignals[i].NcConfig.UpdateAlarmValuesId(this.AlarmValues);
                    this.ErrorSignals[i].NcConfig.UpdateFaultValuesId(this.FaultValues);
                }
            }
        }

        /// <summary>
        /// Replaces BdtTable with the entries under auxNode; there is no null check here, so
        /// auxNode must be non-null. A BDTObject missing any of the five attributes throws
        /// NullReferenceException on .Value.
        /// </summary>
        internal void ParseBDTTables(XmlNode auxNode)
        {
            //Clear Data
            this.BdtTable.Clear();

            foreach (XmlNode multiStateLUT in auxNode.SelectNodes("BDTObject"))
            {
                BacBDTObject newBDT = new BacBDTObject();
                // Only the first BDTObject node is marked FixedBDT; the check compares node
                // references against a fresh SelectNodes result on every pass.
                if (auxNode.SelectNodes("BDTObject")[0] == multiStateLUT)
                {
                    newBDT.FixedBDT = true;
                }
                else
                {
                    newBDT.FixedBDT = false;
                }
                newBDT.Enabled = Convert.ToBoolean(multiStateLUT.Attributes["Enabled"].Value);
                newBDT.Ip = multiStateLUT.Attributes["IP"].Value.ToString();
                // Port is read back with Convert.ToInt32, matching the ToString form CreateBDTNode
                // writes.
                newBDT.Port = Convert.ToInt32(multiStateLUT.Attributes["Port"].Value);
                newBDT.Mask = multiStateLUT.Attributes["Mask"].Value.ToString();
                newBDT.Description = multiStateLUT.Attributes["Description"].Value.ToString();
                this.BdtTable.Add(newBDT);
            }
        }

        /// <summary>
        /// Parses the multistate tables from the project file or the protocol file
        /// </summary>
        /// <param name="auxNode"></param>
        internal void ParseMultiStateTables(XmlNode auxNode)
        {
            //Clear Data
            this.MultiStateValues.Clear();


            // A null node leaves the table empty after clearing it.
            if (auxNode != null)
            {
                foreach (XmlNode multiStateLUT in auxNode.SelectNodes("LUT"))
                {
                    MultiStatesConfigObject auxMultiState = new MultiStatesConfigObject();
                    // ElementsCount comes from the NumberOfElements attribute and is not checked
                    // against the number of State children read below.
                    auxMultiState.ElementsCount = System.Convert.ToInt32(multiStateLUT.Attributes["NumberOfElements"].Value);
                    auxMultiState.Index = System.Convert.ToInt32(multiStateLUT.Attributes["id"].Value);

                    auxMultiState.TextsList = new List<string>();
                    foreach (XmlNode auxText in multiStateLUT.SelectNodes("State"))
                    {
                        string text = auxText.Attributes["Text"].Value;
                        auxMultiState.TextsList.Add(text);
                    }
                    // Objects refer to tables by position in this list (see
                    // MultiStateValues[LutIndex] in ParseBACObjects), not by the id attribute
                    // stored in Index, so node order in the file matters.
                    this.MultiStateValues.Add(auxMultiState);
                }
            }
        }

        /// <summary>
        /// Parses the binary states tables from the project file or the protocol file
        /// </summary>
        /// <param name="auxNode"></param>
        internal void ParseBinaryStateTables(XmlNode auxNode)
        {
            //Clear Data
            this.BinaryStateValues.Clear();

            if (auxNode != null)
            {
                foreach (XmlNode multiStateLUT in auxNode.SelectNodes("LUT"))
                {
                    BinaryStatesConfigObject auxBinaryState = new BinaryStatesConfigObject();
                    // Each LUT node needs id, ActiveText and InactiveText attributes; a missing
                    // one throws NullReferenceException.
                    auxBinaryState.Index = System.Convert.ToInt32(multiStateLUT.Attributes["id"].Value);
                    auxBinaryState.ActiveText = multiStateLUT.Attributes["ActiveText"].Value.ToString();
                    auxBinaryState.InactiveText = multiStateLUT.Attributes["InactiveText"].Value.ToString();
                    this.BinaryStateValues.Add(auxBinaryState);
                }
            }
        }

        /// <summary>
        /// Parses the states tables from the project file or the protocol file
        /// </summary>
        /// <param name="auxNode"></param>
        internal void ParseMAPStateTables(XmlNode auxNode)
        {
            //Clear Data
            this.MapTables.Clear();

            if (auxNode != null)
            {
                foreach (XmlNode multiStateLUT in auxNode.SelectNodes("LUT"))
                {
                    BACnetMAPState auxMapState = new BACnetMAPState();
                    auxMapState.numberOfElements = System.Convert.ToInt32(multiStateLUT.Attributes["NumberOfElements"].Value);
                    // Unlike the other tables, the index is the list position rather than an
                    // attribute from the file.
                    auxMapState.index = this.MapTables.Count;
                    // DefaultState is optional and falls back to 0.
                    if (multiStateLUT.Attributes["DefaultState"] != null)
                    {
                        auxMapState.defaultState = System.Convert.ToInt32(multiStateLUT.Attributes["DefaultState"].Value);
                    }
                    else
                    {
                        auxMapState.defaultState = 0;
                    }
                    auxMapState.values = new List<int>();
                    foreach (XmlNode auxText in multiStateLUT.SelectNodes("State"))
                    {
                        int value = System.Convert.ToInt32(auxText.Attributes["Value"].Value);
                        auxMapState.values.Add(value);
                    }
                    auxMapState.name = "";
                    this.MapTables.Add(auxMapState);
                }
            }
        }


        internal void ParseBACObjectsFromV4(string signalsFile, string externalName)
        {
            // Selects an importer by external protocol name; any other name leaves BacObjects
            // unchanged. Modbus TCP is imported by the separate public
            // ParseObjectsFromModbusTCPProject.
            switch (externalName)
            {
                case "KNX":
                    ParseObjectsFromKNXProject(signalsFile);
                    break;
                case "Modbus":
                    ParseObjectsFromModbusRTUProject(signalsFile);
                    break;
                case "MBus":
                    ParseObjectsFromMBUSProject(signalsFile);
                    break;
                default:
                    break;
            }
        }

        private void ParseObjectsFromModbusRTUProject(string signalsFile)
        {
            // Reads a tab-separated signal list with the system default encoding; the first five
            // lines (0 to 4) are headers and every following line becomes one object, so a line
            // with too few columns throws IndexOutOfRangeException.
            string[] lines = File.ReadAllLines(signalsFile, Encoding.Default);
            for (int i = 5; i < lines.Length; i++)
            {
                string[] auxLine = lines[i].Split('\t');
                // Only the number before the first '-' is used as the BACnet type, e.g. "5-Text"
                // gives 5.
                int type = Convert.ToInt32(auxLine[8].Split('-')[0]);
                int instance = -1;
                // An empty instance column leaves -1, so CreateBacNetObject's GetNextBACInstance
                // call receives -1 instead of a requested instance.
                if (auxLine[9] != "")
                {
                    instance = Convert.ToInt32(auxLine[9]);
                }
                bool enableReliability = auxLine[InternalBacNet._COL_RELDEFAULT].Contains("1");
                // Rows whose column 2 starts with "0" become virtual, fixed objects whose config
                // and external indexes are the current BacObjects count; the other rows derive
                // them from column 0.
                if (auxLine[2].StartsWith("0"))
                {
                    //Is Digital
                    this.CreateBacNetObject(auxLine[7], (BacnetType)type, enableReliability, -1, MAX_TOTAL_BYTES_DESCRIPTION, -1, -1, this.BacObjects.Count, this.BacObjects.Count, true, true, instance, -1,
                        false, "", -1, false);
                }
                else
                {
                    // Config and external indexes come from column 0, e.g. "10" gives idxConfig 8
                    // and idxExternal 9.
                    this.CreateBacNetObject(auxLine[7], (BacnetType)type, enableReliability, -1, MAX_TOTAL_BYTES_DESCRIPTION, -1, -1, Convert.ToInt32(auxLine[0]) - 2, Convert.ToInt32(auxLine[0]) - 1, false, false, instance, -1,
                            false, "", -1, false);
                }
                // Every imported row advances ObjectsCount, which CreateBacNetObject uses to name
                // objects that have no name.
                this.ObjectsCount++;
            }
        }

        private void ParseObjectsFromMBUSProject(string signalsFile)
        {
            string[] lines = File.ReadAllLines(signalsFile, Encoding.Default);
            // MBus lists have four header lines; column 1 is a 1-based external index, so 0
            // becomes -1.
            for (int i = 4; i < lines.Length; i++)
            {
                string[] auxLine = lines[i].Split('\t');
                MbusCode code = JalvirixMbus.GetMBUSCodeFromV4(Convert.ToInt32(auxLine[2].Split('-')[0]));
                int idxExt = Convert.ToInt32(auxLine[1])-1;
                BacnetType type = (BacnetType)Convert.ToInt32(auxLine[5].Split('-')[0]);
                int instance = JalvirixBACnet.ParseBACInstanceFromV4(auxLine[6]);
                bool relDefault = auxLine[7].Contains("1");
                int units = JalvirixBACnet.ParseBACUnitsFromV4(auxLine[8], -1);
                bool isVirtual = false;
                bool isFixed = false;
                // The M-Bus code sets the flags: COMM_ERR is virtual and fixed only when the
                // external index is -1, the three bus-wide codes are virtual and fixed, the
                // per-device codes are virtual only, and MEASURE and any other code leave both
                // false.
                switch (code)
                {
                    case MbusCode.COMM_ERR:
                        isVirtual = true;
                        if (idxExt == -1)
                        {
                            isFixed = true;
                        }
                        break;
                    case MbusCode.FORCE_BUS_READ:
                    case MbusCode.CONT_POLLING:
                    case MbusCode.BUS_ACTIVITY:
                        isVirtual = true;
                        isFixed = true;
                        break;
                    case MbusCode.DEV_FORCE_READ:
                    case MbusCode.DEV_STATUS:
                        isVirtual = true;
                        isFixed = false;
                        break;
                    case MbusCode.MEASURE:
                        isVirtual = false;
                        isFixed = false;
                        break;
                }

                this.CreateBacNetObject(auxLine[4], type, relDefault, units, -1, -1, -1, this.BacObjects.Count, this.BacObjects.Count, isVirtual, isVirtual, instance, -1,
                        isFixed, "", -1, false);
                this.ObjectsCount++;
            }
        }

        public void ParseObjectsFromModbusTCPProject(string signalsFile, List<MbmTcpNode> tcpNodes = null)
        {
            // Reads a tab-separated Modbus TCP list after five header lines and creates objects
            // only for usable rows, so ObjectsCount grows only for those. tcpNodes must be
            // supplied, since its Count is read for every row.
            string[] lines = File.ReadAllLines(signalsFile, Encoding.Default);
            for (int i = 5; i < lines.Length; i++)
            {
                string[] auxLine = lines[i].Split('\t');
                bool warning = false;
                // The BACnet type is the number before the first '-' in column 9.
                int type = Convert.ToInt32(auxLine[9].Split('-')[0]);
                int instance = -1;
                if(auxLine[InternalBacNet._COL_RELDEFAULT] != "")
                {
                    instance = Convert.ToInt32(auxLine[InternalBacNet._COL_RELDEFAULT]);
                }
                bool enableReliability = auxLine[InternalBacNet._COL_COVINCREMENT].Contains("1");
                int deviceIndex = Convert.ToInt32(auxLine[1]);
                // Column 1 is a 1-based device index; a value past the end of tcpNodes marks the
                // row with a warning so it is skipped.
                if (deviceIndex-1 >= tcpNodes.Count)
                {
                    warning = true;
                }
                int parsedInt = -1;
                // Column 2 must parse as an integer, otherwise the row is also skipped.
                if(!int.TryParse(auxLine[2],out parsedInt) || deviceIndex - 1 >= tcpNodes.Count)
                {
                    warning = true;
                }
                // Rows whose column 3 starts with "0" are skipped as well, so an object is created
                // only when all three checks pass.
                if (!auxLine[3].StartsWith("0") && !warning)
                {
                    this.CreateBacNetObject(auxLine[8], (BacnetType)type, enableReliability, -1, MAX_TOTAL_BYTES_DESCRIPTION, -1, -1, this.BacObjects.Count, this.BacObjects.Count, false, false, instance, -1,
                                            false, "", -1, false);
                    this.ObjectsCount++;
                }
            }
        }

        private void ParseObjectsFromKNXProject(string signalsFile)
        {
            //Objects
            string[] lines = File.ReadAllLines(signalsFile, Encoding.Default);
            // KNX lists have four header lines, and only rows whose column 1 starts with "1"
            // become objects.
            for (int i = 4; i < lines.Length; i++)
            {
                string[] auxLine = lines[i].Split('\t');
                if (auxLine[1].StartsWith("1"))
                {
                    int type = Convert.ToInt32(auxLine[11].Split('-')[0]);
                    int instance = -1;
                    if (auxLine[12] != "")
                    {
                        instance = Convert.ToInt32(auxLine[12]);
                    }
                    int units = -1;
                    // The units column is optional; rows with 14 or fewer fields keep units at -1.
                    if (auxLine.Length > 14)
                    {
                        units = JalvirixBACnet.ParseBACUnitsFromV4(auxLine[14], -1);
                    }
                    bool enableReliability = auxLine[13].Contains("1");
                    this.CreateBacNetObject(auxLine[10], (BacnetType)type, enableReliability, units, -1, -1, -1, this.BacObjects.Count, this.BacObjects.Count, false, false, instance, -1,
                           false, "", -1, false);
                    this.ObjectsCount++;
                }
                
            }
        }

        

        /// <summary>
        /// Parses the BACnet objects from project file
        /// </summary>
        /// <param name="_objects"></param>
        internal void ParseBACObjects(XmlNodeList _objects)
        {
            // Turns each XML object node into a BACNetSrvObject, appends it and advances
            // ObjectsCount. MultiStateValues must already be parsed, because multistate objects
            // with a table read their states count from it. The BACName, Active, BACType,
            // BACInstance, Polarity, LUT, MAP, idxConfig, idxExternal, IdxFilters, IdxOperations,
            // Units, COV and Relinquish elements are required; a missing one throws
            // NullReferenceException.
            foreach (XmlNode bacNetObject in _objects)
            {
                BACNetSrvObject auxBacnetObject = new BACNetSrvObject();
                auxBacnetObject.Name = bacNetObject.SelectSingleNode("BACName").InnerText;
                if (bacNetObject.SelectSingleNode("Description") != null)
                {
                    auxBacnetObject.Description = bacNetObject.SelectSingleNode("Description").InnerText.ToString();
                }
                else
                {
                    auxBacnetObject.Description = "";
                }
                auxBacnetObject.Active = Convert.ToBoolean(bacNetObject.SelectSingleNode("Active").InnerText);
                auxBacnetObject.TypeIndex = (BacnetType)Convert.ToInt32(bacNetObject.SelectSingleNode("BACType").InnerText);
                auxBacnetObject.BacInstance = Convert.ToInt32(bacNetObject.SelectSingleNode("BACInstance").InnerText);
                // The object ID is not read from the file but recomputed from the stored type and
                // instance.
                auxBacnetObject.ObjectID = JalvirixBACnet.GetObjectID(auxBacnetObject.TypeIndex, auxBacnetObject.BacInstance);
                auxBacnetObject.Polarity = Convert.ToBoolean(bacNetObject.SelectSingleNode("Polarity").InnerText);
                auxBacnetObject.LutIndex = Convert.ToInt32(bacNetObject.SelectSingleNode("LUT").InnerText);
                auxBacnetObject.MapIndex = Convert.ToInt32(bacNetObject.SelectSingleNode("MAP").InnerText);
                auxBacnetObject.ConfigID = Convert.ToInt16(bacNetObject.SelectSingleNode("idxConfig").InnerText);
                auxBacnetObject.ExternalID = Convert.ToInt32(bacNetObject.SelectSingleNode("idxExternal").InnerText);
                // The prefix is rebuilt from type and instance, so it always matches the loaded
                // values.
                auxBacnetObject.Prefix = GetPrefixFromObject(auxBacnetObject);

                // To control empty LUTs
                if (auxBacnetObject.LutIndex == MAX_TOTAL_BYTES_DESCRIPTION)
                {
                    auxBacnetObject.LutIndex = -1;
                }

                if (auxBacnetObject.MapIndex == MAX_TOTAL_BYTES_DESCRIPTION)
                {
                    auxBacnetObject.MapIndex = -1;
                }

                auxBacnetObject.FilterIDs = JalvirixConversion.ParseConversionIDs(bacNetObject.SelectSingleNode("IdxFilters").InnerText);
                auxBacnetObject.OperationIDs = JalvirixConversion.ParseConversionIDs(bacNetObject.SelectSingleNode("IdxOperations").InnerText);
                auxBacnetObject.ConversionID = MAX_TOTAL_BYTES_DESCRIPTION;
                // Units are created only when the new object does not already carry a BACUnits
                // instance.
                if (auxBacnetObject.BacUnits == null)
                {
                    auxBacnetObject.BacUnits = new BACUnits();
                }
                auxBacnetObject.BacUnits.index = Convert.ToInt32(bacNetObject.SelectSingleNode("Units").Attributes["Value"].Value);
                
                if (auxBacnetObject.BacUnits.index == MAX_TOTAL_BYTES_DESCRIPTION)
                {
                    auxBacnetObject.BacUnits.index = -1;
                }
                // The description is looked up after the marker is turned into -1, so -1 is what
                // reaches GetUnitsDescriptionFromIndex.
                auxBacnetObject.BacUnits.description = JalvirixBACnet.GetUnitsDescriptionFromIndex(auxBacnetObject.BacUnits.index);

                // The invariant culture makes "0.5" parse the same on any system locale.
                auxBacnetObject.Cov = Convert.ToSingle(bacNetObject.SelectSingleNode("COV").InnerText, CultureInfo.InvariantCulture);
                auxBacnetObject.RelinquishDefault = Convert.ToSingle(bacNetObject.SelectSingleNode("Relinquish").InnerText, CultureInfo.InvariantCulture);
                // COV is kept only for analog types; every other type is forced to -1 regardless
                // of the file.
                if (!JalvirixBACnet.TypeIsAnalog(auxBacnetObject.TypeIndex))
                {
                    auxBacnetObject.Cov = -1;
                }
                // First pass: NumOfStates from the file wins; otherwise a multistate object with
                // no table gets 65535, one with a table takes that table's ElementsCount (an
                // out-of-range LutIndex throws), and others get -1.
                if (bacNetObject.SelectSingleNode("NumOfStates") != null)
                {
                    auxBacnetObject.StatesCount = Convert.ToInt32(bacNetObject.SelectSingleNode("NumOfStates").InnerText);
                }
                else if (JalvirixBACnet.ObjectIsMultistate(auxBacnetObject) && auxBacnetObject.LutIndex == -1)
                {
                    auxBacnetObject.StatesCount = 65535;
                }
                else if (JalvirixBACnet.ObjectIsMultistate(auxBacnetObject) && auxBacnetObject.LutIndex != -1)
                {
                    auxBacnetObject.StatesCount = MultiStateValues[auxBacnetObject.LutIndex].ElementsCount;
                }
                else
                {
                    auxBacnetObject.StatesCount = -1;
                }

                // Second pass overrides by type: multistate objects left at -1 become 65535,
                // binary objects always become 2 and analog objects always -1, so a binary node
                // with NumOfStates 5 ends up with 2.
                if (JalvirixBACnet.ObjectIsMultistate(auxBacnetObject) && auxBacnetObject.StatesCount == -1)
                {
                    auxBacnetObject.StatesCount = 65535;
                }
                else if (JalvirixBACnet.ObjectIsBinary(auxBacnetObject))
                {
                    auxBacnetObject.StatesCount = 2;
                }
                else if (JalvirixBACnet.ObjectIsAnalog(auxBacnetObject))
                {
                    auxBacnetObject.StatesCount = -1;
                }

                auxBacnetObject.NcConfig = new NotificationClassConfig(bacNetObject.SelectSingleNode("NotificationClass"));

                XmlNode isVirtual = bacNetObject.SelectSingleNode("Virtual");

                // The Virtual element is optional; when present its Status and Fixed attributes
                // are required and General is optional. When it is absent, IsGeneral stays at
                // whatever the new object was created with.
                if (isVirtual != null)
                {
                    auxBacnetObject.IsVirtual = Convert.ToBoolean(isVirtual.Attributes["Status"].Value);
                    auxBacnetObject.IsFixed = Convert.ToBoolean(isVirtual.Attributes["Fixed"].Value);
                    if (isVirtual.Attributes["General"] != null)
                    {
                        auxBacnetObject.IsGeneral = Convert.ToBoolean(isVirtual.Attributes["General"].Value);
                    }
                }
                else
                {
                    auxBacnetObject.IsVirtual = false;
                    auxBacnetObject.IsFixed = false;
                }

                this.BacObjects.Add(auxBacnetObject);
                this.ObjectsCount++;
            }
        }

        /// <summary>
        /// Gets the prefix of a BacObject based on its type and instance.
        /// </summary>
        /// <param name="newObject"></param>
        /// <returns></returns>
        private string GetPrefixFromObject(BACNetSrvObject newObject)
        {
            // Produces "<type string>_<instance>_", e.g. instance 7 gives "<type>_7_", the same
            // format CreateBacNetObject uses.
            return JalvirixBACnet.GetStringFromBacType(newObject.TypeIndex) + "_" + newObject.BacInstance.ToString() + "_";
        }

        /// <summary>
        /// Parses the Notification Classes from project file
        /// </summary>
        /// <param name="auxNode"></param>
        internal void ParseNotificationClasses(XmlNode auxNode)
        {
            // A null node adds nothing; entries are appended without clearing NcList, so parsing
            // the same node twice duplicates them.
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode ncItem in auxNode.SelectNodes("NotificationClassObject"))
            {
                NcList.Add(new NotificationClassObject(ncItem));
            }
        }

        /// <summary>
        /// Parses the Trend Logs from project file
        /// </summary>
        /// <param name="auxNode"></param>
        internal void ParseBACTrendLogs(XmlNode auxNode)
        {
            // Same pattern as the notification classes: null is ignored and TrendLogs is appended
            // to, not cleared.
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode trendLogNode in auxNode.SelectNodes("TrendLogObject"))
            {
                TrendLogs.Add(new BacTrendLog(trendLogNode));
            }
        }
        /* Aux methods */
        public List<int> GetIntListFromString(string innerText, char separator)
        {
            // An empty string yields an empty list; otherwise every piece is converted, e.g.
            // "1,2,3" with ',' gives [1, 2, 3], while "1,,2" throws FormatException on the empty
            // piece and null throws NullReferenceException at Split.
            List<int> list = new List<int>();
            if (innerText == "")
            {
                return list;
            }
            string[] listString = innerText.Split(separator);
            foreach(string text in listString)
            {
                list.Add(Convert.ToInt32(text));
            }
            return list;
        }
        /* End Aux methods*/

        /// <summary>
        /// Parses the Calendars from project file
        /// </summary>
        /// <param name="auxNode"></param>
        internal void ParseBACCalendars(XmlNode auxNode)
        {
            // Null is ignored, and Calendars is appended to without being cleared first.
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode calendarNode in auxNode.SelectNodes("BACnetCalendarObject"))
            {
                Calendars.Add(new BACCalendar(calendarNode));
            }
        }

        /// <summary>
        /// Parses the Schedules from project file
        /// </summary>
        /// <param name="auxNode"></param>
        internal void ParseBACSchedulers(XmlNode auxNode)
        {
            // Null is ignored, and Schedules is appended to without being cleared first.
            if (auxNode == null)
            {
                return;
            }
            foreach (XmlNode schedulerNode in auxNode.SelectNodes("BACnetSchedulerObject"))
            {
                Schedules.Add(new BacSchedule(schedulerNode));
            }
        }


        /// <summary>
        /// Populates a row with the content of a BacObject of the list of all BacObjects
        /// </summary>
        /// <param name="row">DataGRIDViewRow to populate</param>
        /// <param name="i">Current index of the bacObject we want to use for the population</param>
        /// <param name="types">List of types that we can select from this device</param>
        internal void PopulateRow(ref DataGridViewRow row, int i, List<BacnetType> types = null, bool forceInstance = false, bool forceType = false, string forcedName = "")
        {
            // The calls run in column order; PopulateCellConfigID appends its cell to row.Cells,
            // so reordering appending calls shifts the columns. The NC and state-text cells
            // receive the index i rather than the object.
            PopulateCellConfigID(BacObjects[i], row);
            PopulateCellEnabled(BacObjects[i], row);
            PopulateCellDescription(BacObjects[i], row, MAX_TOTAL_BYTES_DESCRIPTION);
            PopulateCellBACName(BacObjects[i], row, forcedName);
            PopulateCellBACType(BacObjects[i], row, forceType, types);
            PopulateCellBACInstance(BacObjects[i], row, forceInstance);
            PopulateCellUnits(BacObjects[i], row);
            PopulateCellNC(i, row);
            PopulateCellStateText(i, row);
            PopulateCellNumberOfStates(BacObjects[i], row);
            PopulateCellRelinquishDefault(BacObjects[i], row);
            PopulateCellCOVIncrement(BacObjects[i], row);
        }

        /// <summary>
        /// Populates the ConfigID value of the corresponding row.
        /// </summary>
        private void PopulateCellConfigID(BACNetSrvObject bacObject, DataGridViewRow row)
        {
            DataGridViewTextBoxCell auxCell = new DataGridViewTextBoxCell();
            // The grid shows ConfigID as 1-based, so a ConfigID of 0 is displayed as "1".
            auxCell.Value = (bacObject.ConfigID + 1).ToString();
            auxCell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(auxCell);
            auxCell.ReadOnly = true;
        }

        #endregion
    }
}
