/*
 * Builds M-Bus meter templates from a project and reads them back for adding as new meters. Each
 * GenerateTemplate overload takes the meter's register signals and the internal objects that share
 * their indexes. It removes the meter's name from their names and keeps only the conversions they
 * use, renumbered. It then builds a one-meter project of the same type and writes conversions,
 * internal and external sections as XML. Load reverses this into a project the caller supplies and
 * sets Initialized. The grid and edit methods depend on state that Load leaves, so Load must
 * succeed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using QuameTix.JalvirixUtils;
using QuameTix.Projects;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MB.Internal;
using QuameTix.Protocols.MBUS.External;

namespace QuameTix.Protocols.MBUS
{
    /// <summary>
    /// A meter template: one M-Bus meter with its register signals, their internal protocol side
    /// (BACnet, KNX or Modbus slave objects) and the conversions (and BACnet state tables) they
    /// use. A template file (.bacmbus, .knxmbus, .mbsmbus) holds them as the project file does:
    /// the internal and external protocol sections of a project of the same pair that has only
    /// that meter, and its conversions.
    /// </summary>
    public class MbusTemplate
    {
        /// <summary>
        /// Root element name; Load rejects a file whose root element has another name.
        /// </summary>
        private const string ROOT = "MbusTemplate";
        /// <summary>
        /// Limit applied by ModifyNameObj to BACnet object names only.
        /// </summary>
        private const int MAX_BACNET_NAME = 64;

        /// <summary>
        /// Set only at the end of a successful Load; the grid and visible-column methods read it.
        /// </summary>
        private Project _project;
        /// <summary>
        /// Meter signals read by Load when it reads signals; MBUSObjects hands out copies of them.
        /// </summary>
        private List<MbusObject> _mbusObjects;
        /// <summary>
        /// Template names of the internal objects, by the same index as the loaded internal list;
        /// ModifyNameObj adds the meter's name in front of them.
        /// </summary>
        private List<string> _names;

        public MbusDevice MBUSDevice { get; set; }
        /// <summary>
        /// Read from the file by Load; saving writes the current OEM code instead of this value.
        /// </summary>
        public int AuthorOEM { get; set; }
        /// <summary>
        /// Cleared at the start of every Load and set only when it succeeds, so it is false after a
        /// failed load.
        /// </summary>
        public bool Initialized { get; private set; }
        public bool ImportDisabled { get; set; }

        /// <summary>
        /// Replaced during generation by the compacted lists that SaveTemplate writes, and by Load
        /// with the file's lists.
        /// </summary>
        public List<Conversion> Filters { get; private set; }
        public List<Conversion> Operations { get; private set; }

        /// <summary>
        /// Load fills only the list of the template's own protocol and leaves the others as they
        /// were, empty on a new template.
        /// </summary>
        public List<BACNetSrvObject> BACObjects { get; private set; }
        public List<BinaryStatesConfigObject> BinaryStates { get; private set; }
        public List<MultiStatesConfigObject> MultistateStates { get; private set; }
        public List<BACnetMAPState> MAPTable { get; private set; }
        public List<KnxComObject> KNXObjects { get; private set; }
        public List<MbsObject> MBSObjects { get; private set; }

        /// <summary>
        /// Every list starts empty, never null, so the Count bound checks in the edit methods hold
        /// before Load.
        /// </summary>
        public MbusTemplate()
        {
            _mbusObjects = new List<MbusObject>();
            _names = new List<string>();
            Filters = new List<Conversion>();
            Operations = new List<Conversion>();
            BACObjects = new List<BACNetSrvObject>();
            BinaryStates = new List<BinaryStatesConfigObject>();
            MultistateStates = new List<MultiStatesConfigObject>();
            MAPTable = new List<BACnetMAPState>();
            KNXObjects = new List<KnxComObject>();
            MBSObjects = new List<MbsObject>();
        }

        /// <summary>
        /// Copies of the template's meter signals (each with its own conversion lists).
        /// </summary>
        public List<MbusObject> MBUSObjects()
        {
            // FilterIDs and OperationIDs are rebuilt as new lists of CopyTo results, so the
            // returned signals don't share these lists with the template's.
            return _mbusObjects.Select(x => new MbusObject(x)
            {
                FilterIDs = x.FilterIDs.Select(c => c.CopyTo()).ToList(),
                OperationIDs = x.OperationIDs.Select(c => c.CopyTo()).ToList()
            }).ToList();
        }

        #region Generate

        /// <summary>
        /// Writes the template of a meter of a BACnet project to filePath (asked for when empty);
        /// false when nothing was written.
        /// </summary>
        public bool GenerateTemplate(Project project, MbusDevice device, List<BACNetSrvObject> bacObjects, List<MbusObject> mbusObjects,
            List<Conversion> filters, List<Conversion> operations, List<BinaryStatesConfigObject> binaryStates,
            List<MultiStatesConfigObject> multiStates, List<BACnetMAPState> mapTables, string filePath = null)
        {
            // Meter signals come in ConfigID order; each one's internal object is taken from
            // bacObjects at its ConfigID.
            List<MbusObject> meterObjects = GetMeterObjects(device, mbusObjects);
            List<BACNetSrvObject> internalObjects = new List<BACNetSrvObject>();
            foreach (MbusObject mbusObject in meterObjects)
            {
                BACNetSrvObject bacObject = new BACNetSrvObject(bacObjects[mbusObject.ConfigID]);
                // Stored without the meter prefix; ModifyNameObj adds the new meter's name back
                // when the template is added.
                bacObject.Name = RemoveDeviceName(bacObject.Name, device.Name);
                internalObjects.Add(bacObject);
            }
            // One compaction covers both sides, so a conversion used by either side is kept. The
            // first internalObjects.Count lists belong to the internal objects and the rest to the
            // meter signals. With 3 signals there are 6 lists: entries 0 to 2 are internal and
            // Skip(3) gives the signals'.
            CompactConversions(filters, operations, internalObjects.Select(x => x.FilterIDs).Concat(meterObjects.Select(x => x.FilterIDs)).ToList(),
                internalObjects.Select(x => x.OperationIDs).Concat(meterObjects.Select(x => x.OperationIDs)).ToList(),
                out List<List<ConversionId>> newFilterIds, out List<List<ConversionId>> newOperationIds);
            // Internal object i belongs to meter signal i, so both are renumbered from 0 and the
            // template does not depend on the source project's numbering.
            for (int i = 0; i < internalObjects.Count; i++)
            {
                internalObjects[i].ConfigID = (short)i;
                internalObjects[i].ExternalID = i;
                internalObjects[i].FilterIDs = newFilterIds[i];
                internalObjects[i].OperationIDs = newOperationIds[i];
            }

            // The skipped part holds the meter signals' new ids, in the same order as
            // meterObjects.
            Project templateProject = CreateTemplateProject(project, device, meterObjects, newFilterIds.Skip(internalObjects.Count).ToList(), newOperationIds.Skip(internalObjects.Count).ToList());
            // The cast holds because the template project has the same type as project, which is
            // BACnet-internal for this overload.
            InternalBacNet bacnet = (InternalBacNet)templateProject.mInternal;
            bacnet.BacObjects = internalObjects;
            bacnet.ObjectsCount = internalObjects.Count;
            // State value and map tables are copied whole, without compaction by use.
            bacnet.BinaryStateValues = binaryStates.ToList();
            bacnet.MultiStateValues = multiStates.ToList();
            bacnet.MapTables = mapTables.ToList();
            return SaveTemplate(templateProject, device, filePath);
        }

        /// <summary>
        /// Writes the template of a meter of a KNX project.
        /// </summary>
        public bool GenerateTemplate(Project project, MbusDevice device, List<KnxComObject> knxObjects, List<MbusObject> mbusObjects,
            List<Conversion> filters, List<Conversion> operations, string filePath = null)
        {
            // Same steps as the BACnet overload: the KNX objects are found at the signals'
            // ConfigIDs and get their Description prefix removed.
            List<MbusObject> meterObjects = GetMeterObjects(device, mbusObjects);
            List<KnxComObject> internalObjects = new List<KnxComObject>();
            foreach (MbusObject mbusObject in meterObjects)
            {
                KnxComObject knxObject = new KnxComObject(knxObjects[mbusObject.ConfigID]);
                knxObject.Description = RemoveDeviceName(knxObject.Description, device.Name);
                internalObjects.Add(knxObject);
            }
            // Lists are again internal objects first, then meter signals.
            CompactConversions(filters, operations, internalObjects.Select(x => x.FilterIDs).Concat(meterObjects.Select(x => x.FilterIDs)).ToList(),
                internalObjects.Select(x => x.OperationIDs).Concat(meterObjects.Select(x => x.OperationIDs)).ToList(),
                out List<List<ConversionId>> newFilterIds, out List<List<ConversionId>> newOperationIds);
            for (int i = 0; i < internalObjects.Count; i++)
            {
                internalObjects[i].ConfigID = (short)i;
                internalObjects[i].ExternalID = i;
                internalObjects[i].FilterIDs = newFilterIds[i];
                internalObjects[i].OperationIDs = newOperationIds[i];
            }

            Project templateProject = CreateTemplateProject(project, device, meterObjects, newFilterIds.Skip(internalObjects.Count).ToList(), newOperationIds.Skip(internalObjects.Count).ToList());
            InternalKnx knx = (InternalKnx)templateProject.mInternal;
            knx._knxObjects = internalObjects;
            knx.objectsCount = internalObjects.Count;
            return SaveTemplate(templateProject, device, filePath);
        }

        /// <summary>
        /// Writes the template of a meter of a Modbus slave project.
        /// </summary>
        public bool GenerateTemplate(Project project, MbusDevice device, List<MbsObject> mbsObjects, List<MbusObject> mbusObjects,
            List<Conversion> filters, List<Conversion> operations, string filePath = null)
        {
            List<MbusObject> meterObjects = GetMeterObjects(device, mbusObjects);
            List<MbsObject> internalObjects = new List<MbsObject>();
            foreach (MbusObject mbusObject in meterObjects)
            {
                // Modbus slave objects are found at the signals' ConfigIDs, like the other
                // overloads.
                MbsObject mbsObject = new MbsObject(mbsObjects[mbusObject.ConfigID]);
                mbsObject.description = RemoveDeviceName(mbsObject.description, device.Name);
                internalObjects.Add(mbsObject);
            }
            CompactConversions(filters, operations, internalObjects.Select(x => x.filterIDs).Concat(meterObjects.Select(x => x.FilterIDs)).ToList(),
                internalObjects.Select(x => x.operationIDs).Concat(meterObjects.Select(x => x.OperationIDs)).ToList(),
                out List<List<ConversionId>> newFilterIds, out List<List<ConversionId>> newOperationIds);
            for (int i = 0; i < internalObjects.Count; i++)
            {
                internalObjects[i].configID = (short)i;
                // Unlike the other two overloads, the external id is stored here as a short.
                internalObjects[i].externalID = (short)i;
                internalObjects[i].filterIDs = newFilterIds[i];
                internalObjects[i].operationIDs = newOperationIds[i];
            }

            Project templateProject = CreateTemplateProject(project, device, meterObjects, newFilterIds.Skip(internalObjects.Count).ToList(), newOperationIds.Skip(internalObjects.Count).ToList());
            InternalMbs mbs = (InternalMbs)templateProject.mInternal;
            mbs.MbsObjects = internalObjects;
            mbs.ObjectsCount = internalObjects.Count;
            return SaveTemplate(templateProject, device, filePath);
        }

        /// <summary>
        /// The meter's register signals, in their order; its status signals are made again for
        /// every meter and are not part of a template.
        /// </summary>
        private static List<MbusObject> GetMeterObjects(MbusDevice device, List<MbusObject> mbusObjects)
        {
            // Keeps only this meter's non-virtual signals. Ordering by ConfigID keeps the
            // project's order, so position i becomes the new id i.
            return mbusObjects.Where(x => x.DeviceIndex == device.Index && !x.IsVirtual).OrderBy(x => x.ConfigID).ToList();
        }

        /// <summary>
        /// Names are stored without the meter's name in front, which ModifyNameObj puts back with
        /// the name of the meter the template is added as.
        /// </summary>
        private static string RemoveDeviceName(string name, string deviceName)
        {
            // The prefix counts only with a space after it. For meter "Meter1", the name "Meter1
            // Energy" becomes "Energy" and "Meter10 Energy" stays unchanged; null is returned as
            // given.
            if (name != null && name.StartsWith(deviceName + " "))
                return name.Substring(deviceName.Length + 1);
            return name;
        }

        /// <summary>
        /// Keeps the filters and operations the signals use, in their order, and gives each list of
        /// conversion ids (internal objects first, then the meter signals) its new indexes.
        /// </summary>
        private void CompactConversions(List<Conversion> filters, List<Conversion> operations, List<List<ConversionId>> filterIds, List<List<ConversionId>> operationIds,
            out List<List<ConversionId>> newFilterIds, out List<List<ConversionId>> newOperationIds)
        {
            // Sets Filters and Operations, which SaveTemplate then writes.
            Filters = CompactConversionList(filters, filterIds, out newFilterIds);
            Operations = CompactConversionList(operations, operationIds, out newOperationIds);
        }

        private static List<Conversion> CompactConversionList(List<Conversion> conversions, List<List<ConversionId>> ids, out List<List<ConversionId>> newIds)
        {
            // Used indexes in range, distinct and sorted. For 5 conversions and id lists
            // [[3],[1,3],[7]], used is [1,3] and index 7 is dropped as out of range.
            List<int> used = ids.SelectMany(x => x).Select(x => (int)x.ConversionIndex).Where(x => x >= 0 && x < conversions.Count).Distinct().OrderBy(x => x).ToList();
            // Each id becomes its position in used and keeps IsInverted. In the example the lists
            // become [[1],[0,1],[]].
            newIds = ids.Select(list => list.Where(x => used.Contains(x.ConversionIndex))
                .Select(x => new ConversionId() { ConversionIndex = (short)used.IndexOf(x.ConversionIndex), IsInverted = x.IsInverted }).ToList()).ToList();
            // Copies of the kept conversions with Index set to their new position: copies of 1 and
            // 3 get Index 0 and 1.
            return used.Select((index, position) => new Conversion(conversions[index]) { Index = position }).ToList();
        }

        /// <summary>
        /// A project of the same pair, made without forms, holding the meter (as the first) and its
        /// signals numbered from 0.
        /// </summary>
        private static Project CreateTemplateProject(Project project, MbusDevice device, List<MbusObject> meterObjects, List<List<ConversionId>> filterIds, List<List<ConversionId>> operationIds)
        {
            // Created through the running project's own type, so mInternal and mExternal are the
            // kinds the overloads and this method cast to.
            Project templateProject = (Project)Activator.CreateInstance(project.GetType(), project._internalProtocol, project._externalProtocol, false);
            ExternalMbus external = (ExternalMbus)templateProject.mExternal;
            // The meter copy gets Index 0 so that the signals' DeviceIndex 0 below points at it.
            external._mbusDevices = new List<MbusDevice>() { new MbusDevice(device) { Index = 0 } };
            external._mbusObjects = new List<MbusObject>();
            for (int i = 0; i < meterObjects.Count; i++)
            {
                // Signal i takes filterIds[i] and operationIds[i], which match because both follow
                // meterObjects' order.
                external._mbusObjects.Add(new MbusObject(meterObjects[i])
                {
                    ConfigID = i,
                    ExternalID = i,
                    DeviceIndex = 0,
                    FilterIDs = filterIds[i],
                    OperationIDs = operationIds[i]
                });
            }
            external.objectsCount = external._mbusObjects.Count;
            return templateProject;
        }

        private bool SaveTemplate(Project templateProject, MbusDevice device, string filePath)
        {
            try
            {
                // The dialog is shown only when no path is given; an empty result means it was
                // cancelled and nothing is written.
                if (String.IsNullOrEmpty(filePath))
                {
                    filePath = FileUtils.SaveFileDialog("", GetFilter(templateProject._internalProtocol), "M-BUS Device Template", device.Name, true);
                    if (filePath == "")
                        return false;
                }

                XmlDocument xDoc = new XmlDocument();
                xDoc.AppendChild(xDoc.CreateXmlDeclaration("1.0", "utf-8", null));
                XmlElement root = xDoc.CreateElement(ROOT);
                // Load compares this number with the pair it is asked for and rejects a template
                // of another internal protocol.
                root.SetAttribute("InternalProtocol", ((int)templateProject._internalProtocol).ToString());
                root.SetAttribute("AuthorOEM", ((int)JalvirixOem.Code).ToString());
                xDoc.AppendChild(root);
                // Conversions, internal and external sections are child elements that Load finds
                // by name.
                root.AppendChild(JalvirixXML.GetConversionsNode(xDoc, Filters, Operations));
                XmlElement internalNode = xDoc.CreateElement("InternalProtocol");
                templateProject.GetInternalXMLNode(ref internalNode, xDoc);
                root.AppendChild(internalNode);
                XmlElement externalNode = xDoc.CreateElement("ExternalProtocol");
                templateProject.GetExternalXMLNode(ref externalNode, xDoc);
                root.AppendChild(externalNode);
                xDoc.Save(filePath);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while asking for the path, building or saving is logged and reported
                // as false.
                JalvirixLog.WriteError("Unable to save the M-Bus template", ex);
                return false;
            }
        }

        private static string GetFilter(Internal_Protocol internalProtocol)
        {
            switch (internalProtocol)
            {
                case Internal_Protocol.KNX:
                    return FileUtils.GetFilter(FileUtils.EDialogFilter.KnxMbusTemplate);
                case Internal_Protocol.MBS:
                    return FileUtils.GetFilter(FileUtils.EDialogFilter.MbsMbusTemplate);
                // Any internal protocol other than KNX and Modbus slave gets the BACnet template
                // filter.
                default:
                    return FileUtils.GetFilter(FileUtils.EDialogFilter.BacMbusTemplate);
            }
        }

        #endregion

        #region Load

        /// <summary>
        /// Reads a template made for internalProtocol into project (a new project of the pair,
        /// which then shows its signals); readSignals false reads only its meter.
        /// </summary>
        public bool Load(string filePath, Internal_Protocol internalProtocol, Project project, out MbusTemplateError error, bool readSignals)
        {
            Initialized = false;
            try
            {
                XmlDocument xDoc = new XmlDocument();
                // No external resources are resolved while the file is parsed.
                xDoc.XmlResolver = null;
                xDoc.Load(filePath);
                XmlNode root = xDoc.SelectSingleNode(ROOT);
                if (root == null)
                {
                    error = MbusTemplateError.LOAD;
                    return false;
                }
                // A missing attribute or a non-numeric value throws and ends up as LOAD in the
                // catch.
                if (Convert.ToInt32(root.Attributes["InternalProtocol"].Value) != (int)internalProtocol)
                {
                    error = MbusTemplateError.PROTOCOL;
                    return false;
                }
                AuthorOEM = Convert.ToInt32(root.Attributes["AuthorOEM"].Value);

                List<Conversion> operations, filters;
                // The out parameters come operations first, then filters.
                JalvirixXML.ParseConversionsFromXML(root.SelectSingleNode("Conversions"), out operations, out filters);
                Filters = filters;
                Operations = operations;
                // The project gets its own list instances, so changing its conversion lists does
                // not change Filters or Operations.
                project.mFilters = filters.ToList();
                project.mOperations = operations.ToList();

                // The external section is parsed before the meter check, and a template without a
                // meter is rejected as EMPTY.
                project.ParseExternalProtocol(root.SelectSingleNode("ExternalProtocol"));
                ExternalMbus external = (ExternalMbus)project.mExternal;
                if (external._mbusDevices.Count == 0)
                {
                    error = MbusTemplateError.EMPTY;
                    return false;
                }
                // Only the first meter is used; the template holds one meter at index 0.
                MBUSDevice = new MbusDevice(external._mbusDevices[0]);
                // Without signals, the signal lists and _names keep their earlier values, which
                // are empty on a new template.
                if (readSignals)
                {
                    project.ParseInternalProtocol(root.SelectSingleNode("InternalProtocol"));
                    // Shares the parsed project's list; MBUSObjects returns copies of it.
                    _mbusObjects = external._mbusObjects;
                    switch (internalProtocol)
                    {
                        case Internal_Protocol.BACNET:
                            InternalBacNet bacnet = (InternalBacNet)project.mInternal;
                            BACObjects = bacnet.BacObjects;
                            BinaryStates = bacnet.BinaryStateValues;
                            MultistateStates = bacnet.MultiStateValues;
                            MAPTable = bacnet.MapTables;
                            // These names have no meter prefix, which lets ModifyNameObj add the
                            // new meter's name.
                            _names = BACObjects.Select(x => x.Name).ToList();
                            break;
                        case Internal_Protocol.KNX:
                            KNXObjects = ((InternalKnx)project.mInternal)._knxObjects;
                            _names = KNXObjects.Select(x => x.Description).ToList();
                            break;
                        case Internal_Protocol.MBS:
                            MBSObjects = ((InternalMbs)project.mInternal).MbsObjects;
                            _names = MBSObjects.Select(x => x.description).ToList();
                            break;
                    }
                }
                _project = project;
                Initialized = true;
                error = MbusTemplateError.OK;
                return true;
            }
            catch (Exception ex)
            {
                // Malformed XML, a missing node or a failed cast all end here as LOAD.
                JalvirixLog.WriteError("Unable to load the M-Bus template " + filePath, ex);
                error = MbusTemplateError.LOAD;
                return false;
            }
        }

        /// <summary>
        /// The columns of the template's signals grid: those of the pair's signals grid.
        /// </summary>
        public void PopulateTemplateColumns(ref List<DataGridViewColumn> listColumns, out MbusTemplateError error)
        {
            listColumns = new List<DataGridViewColumn>();
            // LOAD with an empty list when no template has been loaded.
            error = MbusTemplateError.LOAD;
            if (!Initialized)
                return;
            // The order is internal, then external, then specific; ExternalVisibleColumn offsets
            // by the internal header count and relies on it.
            listColumns.AddRange(_project.GetInternalColumnHeaders());
            listColumns.AddRange(_project.GetExternalColumnHeaders());
            listColumns.AddRange(_project.GetSpecificColumnHeaders());
            error = MbusTemplateError.OK;
        }

        /// <summary>
        /// One row a signal, as the pair shows it in its signals grid.
        /// </summary>
        public void PopulateTemplateTable(ref List<DataGridViewRow> listRows, out MbusTemplateError error)
        {
            string message;
            listRows = new List<DataGridViewRow>();
            // EMPTY when nothing is loaded, when populating fails or gives null, or when there are
            // no rows; OK only with at least one row.
            error = MbusTemplateError.EMPTY;
            if (!Initialized || !_project.PopulateSignalsGridView(out listRows, out message) || listRows == null)
            {
                listRows = new List<DataGridViewRow>();
                return;
            }
            if (listRows.Count > 0)
                error = MbusTemplateError.OK;
        }

        public bool InternalVisibleColumn(int index)
        {
            // Column 1 of the internal side always counts as visible.
            return index == 1 || _project.GetListVisibleCols().Contains(index);
        }

        public bool ExternalVisibleColumn(int index)
        {
            // External indexes are shifted past the internal columns. With 5 internal headers,
            // external column 2 is checked as 7.
            return _project.GetListVisibleCols().Contains(index + _project.GetInternalColumnHeaders().Count);
        }

        #endregion

        #region Edition

        /// <summary>
        /// Whether the signal is added enabled (its internal object active).
        /// </summary>
        public void ModifyEnabledObjStatus(int index, bool enabled)
        {
            // Each list is bound-checked on its own. After Load only the template's protocol list
            // has items, so only that one applies; an out-of-range index changes nothing.
            if (index < BACObjects.Count)
                BACObjects[index].Active = enabled;
            if (index < KNXObjects.Count)
                KNXObjects[index].Enabled = enabled;
            if (index < MBSObjects.Count)
                MBSObjects[index].isEnabled = enabled;
        }

        /// <summary>
        /// Names the signal after the meter it is added as: the meter's name, a space and the name
        /// in the template. A BACnet name longer than 64 characters is cut, and truncated is set.
        /// </summary>
        public void ModifyNameObj(int index, ref bool truncated)
        {
            // _names is empty unless Load read signals, and then this does nothing.
            if (index >= _names.Count)
                return;
            // Meter "Meter1" and template name "Energy" give "Meter1 Energy".
            string name = MBUSDevice.Name + " " + _names[index];
            if (index < BACObjects.Count)
            {
                // A 70-character name keeps its first 64 characters. truncated is only ever set to
                // true, so one flag can collect the result over many signals.
                if (name.Length > MAX_BACNET_NAME)
                {
                    name = name.Substring(0, MAX_BACNET_NAME);
                    truncated = true;
                }
                BACObjects[index].Name = name;
            }
            // KNX and Modbus slave names are written without a length limit.
            if (index < KNXObjects.Count)
                KNXObjects[index].Description = name;
            if (index < MBSObjects.Count)
                MBSObjects[index].description = name;
        }

        #endregion
    }
}
