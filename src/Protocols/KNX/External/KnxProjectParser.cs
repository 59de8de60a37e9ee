/*
 * Reads a KNX project archive from disk and turns its communication objects into rows for an
 * import grid. InitializeKNXProject extracts the archive and sets NeedPassword when it holds inner
 * .zip files. UnCompressFile then opens those with a password, and LoadKNXProject finds the
 * project folder and picks schema 16 or 20 from the tool version. PopulateKNXObjects walks the
 * project XML to fill comObjects and GAddresses. Each step reads fields the one before sets, so
 * they run in that order. The lookup helpers and ExtractRowsFromKNXProj then match reference ids,
 * differently per schema, to resolve addresses, names and datapoint types.
 */
using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using IO = System.IO;
using IOC = System.IO.Compression;
using Ionic.Zip;
using System.Windows.Forms;
using QuameTix.Protocols.BAC;

namespace QuameTix.Protocols.KNX.External
{
    public class KnxProjectParser
    {
        /// <summary>
        /// Set by AssignNeedPasswordFlag when the extracted archive has a .zip file at its top
        /// level.
        /// </summary>
        private bool _needPassword = false;
        /// <summary>
        /// Chosen by LoadProjectSchema; every id comparison in the lookup helpers switches on it,
        /// so it must be set before PopulateKNXObjects and the Extract methods run.
        /// </summary>
        private KNXProjectSchema _projectSchema;

        private string projFileName;
        /// <summary>
        /// Extraction folder: the system temp path plus the archive's file name with its extension,
        /// so "house.knxproj" is extracted into a folder named house.knxproj inside the temp
        /// directory.
        /// </summary>
        private string tempPath;
        private string projectXMLfileName;
        private string projectInfoXMLFile;
        /// <summary>
        /// Null until InitializeKNXProject creates it. PopulateKNXObjects only appends to it and to
        /// the node lists, so a second populate without re-initialising adds every object again.
        /// </summary>
        private List<KnxProjComObject> _comObjects = null;
        private List<KnxProjGroupAddress> _addresses = null;
        private List<XmlNode> deviceInstanceNodes;
        private List<XmlNode> groupAddressNodes;
        /// <summary>
        /// Cache of loaded catalog documents, created on first use by GetCatalogFromFilePath and
        /// kept for the parser's lifetime.
        /// </summary>
        private List<XmlDocument> catalogsXML;
        /// <summary>
        /// Non-null once UnCompressFile has extracted the outer archive; later calls, for example a
        /// retry with another password, reuse that extraction instead of redoing it.
        /// </summary>
        private IOC.ZipArchive zipProject = null;
        private string projectPath = "";

        public bool NeedPassword => _needPassword;
        public KNXProjectSchema ProjectSchema => _projectSchema;
        public List<KnxProjComObject> comObjects { get { return _comObjects; } }
        public List<KnxProjGroupAddress> GAddresses { get { return _addresses; } }

        /// <summary>
        /// Raised once per device during PopulateKNXObjects; the sender is a progress string, not
        /// the parser.
        /// </summary>
        public event EventHandler IncrementImportData;

        public KnxProjectParser()
        {
        }

        /// <summary>
        /// Resets the result lists, derives tempPath and extracts the archive to detect password
        /// protection. It returns FILE_NOT_FOUND when extraction fails for any reason, INVALID when
        /// building the path throws, and OK otherwise.
        /// </summary>
        public bool InitializeKNXProject(string _filename, out Knx_Project_Parser_Error error)
        {
            deviceInstanceNodes = new List<XmlNode>();
            groupAddressNodes = new List<XmlNode>();
            _comObjects = new List<KnxProjComObject>();
            _addresses = new List<KnxProjGroupAddress>();

            projFileName = _filename;
            try {
                tempPath = $"{IO.Path.GetTempPath()}{IO.Path.GetFileName(projFileName)}";
                _needPassword = false;
                // AssignNeedPasswordFlag swallows its own exceptions, so an unreadable or corrupt
                // archive also ends up here as FILE_NOT_FOUND.
                if (!AssignNeedPasswordFlag()) {
                    error = Knx_Project_Parser_Error.FILE_NOT_FOUND;
                    return false;
                }
            }
            catch (Exception ex) {
                JalvirixLog.WriteError(Resources.message_error, ex);
                error = Knx_Project_Parser_Error.INVALID;
                return false;
            }
            error = Knx_Project_Parser_Error.OK;
            return true;
        }

        /// <summary>
        /// Extracts the whole outer archive into tempPath and decides whether a password is needed
        /// from what it finds there. Returns false on any exception.
        /// </summary>
        private bool AssignNeedPasswordFlag()
        {
            try {
                IOC.ZipArchive zip = IOC.ZipFile.Open(projFileName, System.IO.Compression.ZipArchiveMode.Read);
                // ExtractToDirectory throws when a target file already exists, so an earlier
                // extraction of the same archive is removed first.
                if (IO.Directory.Exists(tempPath)) {
                    IO.Directory.Delete(tempPath, true);
                }
                IOC.ZipFileExtensions.ExtractToDirectory(zip, tempPath);

                // GetFiles lists only the top level of tempPath, so a nested .zip inside a
                // subfolder does not count.
                if (IO.Directory.GetFiles(tempPath).Any(file => file.EndsWith(".zip"))) {
                    _needPassword = true;
                }
                else {
                    _needPassword = false;
                }
                return true;
            }
            catch (Exception) {
                return false;
            }
        }

        /// <summary>
        /// Locates the project folder and its two XML files in the extracted tree, then sets the
        /// schema. It must run after InitializeKNXProject, and after UnCompressFile when a password
        /// was needed, because the project folder may only exist once the inner zip is extracted.
        /// </summary>
        public bool LoadKNXProject()
        {
            try {
                // Find the project folder
                string[] tempDirs = IO.Directory.GetDirectories(tempPath);
                foreach (string tmpDir in tempDirs) {
                    // The loop has no break, so with several "P-" folders the last one listed
                    // wins.
                    if (IO.Path.GetFileName(tmpDir).StartsWith("P-")) {
                        projectPath = tmpDir;
                    }
                }

                // Find the project data file and the project info file
                string[] projectFiles = IO.Directory.GetFiles(projectPath);
                foreach (string fileName in projectFiles) {
                    // Same rule here: the last file whose name starts with "0" becomes the project
                    // data file read by PopulateKNXObjects.
                    if (IO.Path.GetFileName(fileName).StartsWith("0")) {
                        projectXMLfileName = fileName;
                    }
                    else if (IO.Path.GetFileName(fileName).ToUpper() == "PROJECT.XML") {
                        projectInfoXMLFile = fileName;
                    }
                }
                LoadProjectSchema(projectInfoXMLFile);
                return true;
            }
            catch (Exception e) {
                JalvirixLog.WriteError(e);
                return false;
            }
        }

        /// <summary>
        /// Reads ToolVersion from the project info file and sets _projectSchema; on failure it logs
        /// and leaves the schema unchanged.
        /// </summary>
        private bool LoadProjectSchema(string projectInfoXMLFile)
        {
            try {
                XmlDocument projectXML = new XmlDocument();
                projectXML.Load(projectInfoXMLFile);
                // If tool version node contains 5.7.x DLL means that schema is "Schema 20"
                if (projectXML.ChildNodes[1].Attributes["ToolVersion"].Value.StartsWith("5.7")) {
                    _projectSchema = KNXProjectSchema.SCHEMA_20;
                }
                else {
                    // Any other one, will be "Schema 16"
                    _projectSchema = KNXProjectSchema.SCHEMA_16;
                }
                return true;
            }
            catch (Exception e) {
                JalvirixLog.WriteError(e);
                return false;
            }
        }

        /// <summary>
        /// Extracts every top-level .zip in tempPath with the given password. A failure on any
        /// inner zip returns UNCOMPRESS_FILE at once, and so does any other exception.
        /// </summary>
        public bool UnCompressFile(string password, out Knx_Project_Parser_Error err)
        {
            try {
                // The first call re-extracts the outer archive from scratch, deleting what
                // InitializeKNXProject left, and keeps the archive open in zipProject.
                if (zipProject == null) {
                    zipProject = IOC.ZipFile.Open(projFileName, System.IO.Compression.ZipArchiveMode.Read);
                    if (IO.Directory.Exists(tempPath)) {
                        IO.Directory.Delete(tempPath, true);
                    }
                    IOC.ZipFileExtensions.ExtractToDirectory(zipProject, tempPath);
                }

                string[] projects = IO.Directory.GetFiles(tempPath);
                foreach (string fileName in projects) {
                    if (IO.Path.GetFileName(fileName).EndsWith(".zip")) {
                        try {
                            ZipFile PrivZip = new ZipFile(fileName) {
                                Password = password
                            };
                            // The target folder is the zip path without its ".zip" suffix, so
                            // "P-0123.zip" is extracted into "P-0123" beside it, where
                            // LoadKNXProject looks for "P-" folders.
                            PrivZip.ExtractAll(fileName.Substring(0, fileName.Length - 4));
                        }
                        catch (Exception e) {
                            JalvirixLog.WriteError(e);
                            err = Knx_Project_Parser_Error.UNCOMPRESS_FILE;
                            return false;
                        }
                    }
                }

                err = Knx_Project_Parser_Error.OK;
                return true;
            }
            catch {
                err = Knx_Project_Parser_Error.UNCOMPRESS_FILE;
                return false;
            }
        }

        /// <summary>
        /// Loads the project data file, collects all DeviceInstance nodes and turns their com
        /// object refs into KnxProjComObject entries, then collects GroupAddress nodes into
        /// KnxProjGroupAddress entries. Any exception outside the per-ref handler stops the walk
        /// and returns false, leaving the lists partly filled.
        /// </summary>
        public bool PopulateKNXObjects()
        {
            
            // The event delegate is copied once so the null check and the invocations use the same
            // subscriber list.
            EventHandler handler = IncrementImportData;
            int deviceIteration = 0;
            try {
                // Load the XML
                XmlDocument projectXML = new XmlDocument();
                projectXML.Load(projectXMLfileName);

                GetDeviceInstanceNodes(projectXML);
                foreach (XmlNode node in deviceInstanceNodes) {
                    // Hace el Increment de la barra de progreso
                    handler?.Invoke($"{++deviceIteration};{deviceInstanceNodes.Count};{0}", new EventArgs());
                    ProcessThisDeviceNode(node);
                }
                // Group addresses are read after all devices, because the com objects only store
                // reference ids and are resolved against _addresses later.
                GetGroupAddressNodes(projectXML);
                foreach (XmlNode nodeGA in groupAddressNodes) {
                    ProcessThisGANode(nodeGA);
                }
            }
            catch (Exception ex) {
                JalvirixLog.WriteError(ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds one group address from a GroupAddress node and its ancestors. A missing Address,
        /// Id or Name attribute, or a parent without Name, throws and aborts PopulateKNXObjects.
        /// </summary>
        private void ProcessThisGANode(XmlNode node)
        {
            KnxProjGroupAddress gANew = new KnxProjGroupAddress();
            // Address is parsed as a decimal number and must fit 0..65535, otherwise Convert
            // throws.
            gANew.address = Convert.ToUInt16(node.Attributes["Address"].Value);
            gANew.id = node.Attributes["Id"].Value;
            gANew.gaName = node.Attributes["Name"].Value;
            // gsName comes from the parent node, gpName from the grandparent, which may have no
            // Name and then yields "".
            gANew.gsName = node.ParentNode.Attributes["Name"].Value;
            if (node.ParentNode.ParentNode.Attributes["Name"] != null) {
                gANew.gpName = node.ParentNode.ParentNode.Attributes["Name"].Value;
            }
            else {
                gANew.gpName = "";
            }
            if (node.Attributes["DatapointType"] != null) {
                gANew.dataType = node.Attributes["DatapointType"].Value;
            }
            // Add the new GA to the list
            _addresses.Add(gANew);
        }

        /// <summary>
        /// Reads the device's Hardware2ProgramRefId, which schema 20 uses to find the catalog, and
        /// processes each child of the first ComObjectInstanceRefs node found at any depth.
        /// </summary>
        private void ProcessThisDeviceNode(XmlNode deviceInstance)
        {
            string hardware2ProgramRefId = deviceInstance.Attributes["Hardware2ProgramRefId"].Value;
            XmlNode comObjectProjectNodes = GetSpecificNode(deviceInstance, "ComObjectInstanceRefs");
            if (comObjectProjectNodes != null) {
                foreach (XmlNode comObjectProjectNode in comObjectProjectNodes.ChildNodes) {
                    try {
                        ProcessThisComObjectInstanceRef(comObjectProjectNode, hardware2ProgramRefId);
                    }
                    catch (Exception ex) {
                        JalvirixLog.WriteError(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Turns one ComObjectInstanceRef into a KnxProjComObject. Flags, name, size and type come
        /// from the matching catalog ComObject; attributes present on the project node then
        /// override them. Schema 16 takes the group address links from Send and Receive child
        /// nodes, schema 20 from the Links attribute. Refs without those links are skipped.
        /// </summary>
        private void ProcessThisComObjectInstanceRef(XmlNode comObjectProjectNode, string hardware2ProgramRefId)
        {
            bool write = false, read = false, communicationFlag = false, transmitFlag = false,
                updateFlag = false, readOnInitFlag = false;
            string description = "", dataType = "", sendingName = "", objectSize = "";
            List<string> listeningName = new List<string>();

            string comObjectRef = comObjectProjectNode.Attributes["RefId"].Value;
            // Computed for both schemas; a RefId without "_R" makes it throw, and the ref is then
            // skipped by the caller's handler.
            string comObjectName = GetComObjectName(comObjectRef);

            switch (_projectSchema) {
                case KNXProjectSchema.SCHEMA_16:
                    // Look for ComObjectInstanceRefs child node in order to add som knx com objects
                    if (comObjectProjectNode.HasChildNodes && comObjectProjectNode.FirstChild.Name == "Connectors") {
                        // Find the path where the xml with this program is.
                        string catalogPath = "";
                        // Get all directories inside the Temporal path
                        string[] dirs = IO.Directory.GetDirectories(tempPath);

                        // Find the appropiat directory for the temporal path                
                        foreach (string dir in dirs) {
                            // Picks the first extracted directory whose name starts the com object
                            // name, for example folder "M-1" for "M-1_A-2_O-3". If none matches,
                            // catalogPath stays "" and the catalog lookup throws.
                            if (comObjectName.StartsWith(IO.Path.GetFileName(dir))) {
                                catalogPath = dir;
                                break;
                            }
                        }

                        // Get the com object specific XML node
                        XmlNode comObjectCatalogNode = GetComObjectCatalogXMLNode(catalogPath, comObjectName);
                        // The catalog node and all six flag attributes must exist; a missing one
                        // throws and the ref is skipped.
                        write = comObjectCatalogNode.Attributes["WriteFlag"].Value == "Enabled";
                        read = comObjectCatalogNode.Attributes["ReadFlag"].Value == "Enabled";
                        communicationFlag = comObjectCatalogNode.Attributes["CommunicationFlag"].Value == "Enabled";
                        transmitFlag = comObjectCatalogNode.Attributes["TransmitFlag"].Value == "Enabled";
                        updateFlag = comObjectCatalogNode.Attributes["UpdateFlag"].Value == "Enabled";
                        readOnInitFlag = comObjectCatalogNode.Attributes["ReadOnInitFlag"].Value == "Enabled";
                        description = comObjectCatalogNode.Attributes["Name"].Value;
                        if (comObjectCatalogNode.Attributes["ObjectSize"] != null) {
                            objectSize = comObjectCatalogNode.Attributes["ObjectSize"].Value;
                        }
                        if (comObjectCatalogNode.Attributes["DatapointType"] != null) {
                            dataType = comObjectCatalogNode.Attributes["DatapointType"].Value;
                        }
                        // Now search for parameters in the project XML file.
                        write = UpdateFlagStatusFromProject(comObjectProjectNode, "WriteFlag", write);
                        read = UpdateFlagStatusFromProject(comObjectProjectNode, "ReadFlag", read);
                        communicationFlag = UpdateFlagStatusFromProject(comObjectProjectNode, "CommunicationFlag", communicationFlag);
                        transmitFlag = UpdateFlagStatusFromProject(comObjectProjectNode, "TransmitFlag", transmitFlag);
                        updateFlag = UpdateFlagStatusFromProject(comObjectProjectNode, "UpdateFlag", updateFlag);
                        readOnInitFlag = UpdateFlagStatusFromProject(comObjectProjectNode, "ReadOnInitFlag", readOnInitFlag);

                        // A DatapointType on the project node replaces the catalog's type; in
                        // schema 16 ObjectSize always stays the catalog's.
                        if (comObjectProjectNode.Attributes["DatapointType"] != null) {
                            dataType = comObjectProjectNode.Attributes["DatapointType"].Value;
                        }

                        // Send Address
                        XmlNode sendNode = GetSpecificNode(comObjectProjectNode, "Send");
                        if (sendNode != null) {
                            // Only the first Send node found is used; its GroupAddressRefId is the
                            // full group address id matched by the schema 16 lookups.
                            sendingName = sendNode.Attributes["GroupAddressRefId"].Value;
                        }

                        // List of Listening Addresses
                        List<XmlNode> ListeningAddressesNodes = GetSpecificNodeList(comObjectProjectNode, "Receive");
                        // Receive nodes are gathered at any depth under the ref, in document
                        // order.
                        foreach (XmlNode node in ListeningAddressesNodes) {
                            listeningName.Add(node.Attributes["GroupAddressRefId"].Value);
                        }
                        KnxProjComObject knxComObject = new KnxProjComObject {
                            W = write,
                            R = read,
                            commEnabled = communicationFlag,
                            Ri = readOnInitFlag,
                            T = transmitFlag,
                            U = updateFlag,
                            description = description,
                            dataType = dataType,
                            objectSize = objectSize,
                            sendingName = sendingName,
                            listeningName = listeningName
                        };
                        _comObjects.Add(knxComObject);
                    }
                    break;
                // Links holds space-separated group address references: the first one is the
                // sending address, the rest are listening addresses.
                case KNXProjectSchema.SCHEMA_20:
                    // Look for ComObjectInstanceRefs child node in order to add som knx com objects
                    if (comObjectProjectNode.Attributes["Links"] != null) {
                        // Get sendingName and listeningName
                        string[] links = comObjectProjectNode.Attributes["Links"].Value.ToString().Split(' ');
                        // Find the path where the xml with this program is.
                        string catalogPath = GetCatalogPathFromHardware2ProgramRefId(hardware2ProgramRefId);
                        // Get the com object specific XML node
                        XmlNode comObjectCatalogNode = GetComObjectCatalogXMLNodeSchema20(catalogPath, hardware2ProgramRefId, comObjectProjectNode);

                        // The catalog file is found from the device's Hardware2ProgramRefId, not
                        // from the com object name as in schema 16.
                        write = comObjectCatalogNode.Attributes["WriteFlag"].Value == "Enabled";
                        read = comObjectCatalogNode.Attributes["ReadFlag"].Value == "Enabled";
                        communicationFlag = comObjectCatalogNode.Attributes["CommunicationFlag"].Value == "Enabled";
                        transmitFlag = comObjectCatalogNode.Attributes["TransmitFlag"].Value == "Enabled";
                        updateFlag = comObjectCatalogNode.Attributes["UpdateFlag"].Value == "Enabled";
                        readOnInitFlag = comObjectCatalogNode.Attributes["ReadOnInitFlag"].Value == "Enabled";
                        description = comObjectCatalogNode.Attributes["Name"].Value;
                        if (comObjectCatalogNode.Attributes["ObjectSize"] != null) {
                            objectSize = comObjectCatalogNode.Attributes["ObjectSize"].Value;
                        }
                        if (comObjectCatalogNode.Attributes["DatapointType"] != null) {
                            dataType = comObjectCatalogNode.Attributes["DatapointType"].Value;
                        }

                        // Now search for parameters in the project XML file.
                        write = UpdateFlagStatusFromProject(comObjectProjectNode, "WriteFlag", write);
                        read = UpdateFlagStatusFromProject(comObjectProjectNode, "ReadFlag", read);
                        communicationFlag = UpdateFlagStatusFromProject(comObjectProjectNode, "CommunicationFlag", communicationFlag);
                        transmitFlag = UpdateFlagStatusFromProject(comObjectProjectNode, "TransmitFlag", transmitFlag);
                        updateFlag = UpdateFlagStatusFromProject(comObjectProjectNode, "UpdateFlag", updateFlag);
                        readOnInitFlag = UpdateFlagStatusFromProject(comObjectProjectNode, "ReadOnInitFlag", readOnInitFlag);

                        // Unlike schema 16, schema 20 also lets the project node override
                        // ObjectSize.
                        if (comObjectProjectNode.Attributes["ObjectSize"] != null) {
                            objectSize = comObjectProjectNode.Attributes["ObjectSize"].Value;
                        }

                        if (comObjectProjectNode.Attributes["DatapointType"] != null) {
                            dataType = comObjectProjectNode.Attributes["DatapointType"].Value;
                        }

                        // Send Address
                        sendingName = links[0];

                        // List of Listening Addresses
                        if (links.Length > 1) {
                            // For Links "GA-1 GA-5 GA-7" this gives sendingName "GA-1" and
                            // listening names "GA-5" and "GA-7"; a single link leaves the list
                            // empty.
                            for (int i = 1; i < links.Length; i++) {
                                listeningName.Add(links[i]);
                            }
                        }
                        KnxProjComObject knxComObject = new KnxProjComObject {
                            W = write,
                            R = read,
                            commEnabled = communicationFlag,
                            Ri = readOnInitFlag,
                            T = transmitFlag,
                            U = updateFlag,
                            description = description,
                            dataType = dataType,
                            objectSize = objectSize,
                            sendingName = sendingName,
                            listeningName = listeningName
                        };
                        _comObjects.Add(knxComObject);
                    }
                    
                    break;
            }
        }

        /// <summary>
        /// Returns the formatted address of the first group address whose id matches the name, in
        /// the given level style, or "" when none matches.
        /// </summary>
        internal string ExtractGAValueOfThisAddress(List<KnxProjGroupAddress> gAddresses, string sendingName, int level)
        {
            // Simple find method of the list.
            
            int index;
            switch (_projectSchema) {
                case KNXProjectSchema.SCHEMA_16:
                    index = gAddresses.FindIndex(x => x.id == sendingName);
                    if (index != -1) {
                        return JalvirixKnx.ConvertKNXAddressToString(gAddresses[index].address, level, false);
                    }
                    return "";
                case KNXProjectSchema.SCHEMA_20:
                    // Schema 20 links carry only the part of the id after the first underscore, so
                    // an id like "P-0123-0_GA-5" matches "GA-5". Every id must contain an
                    // underscore or the indexing throws.
                    index = gAddresses.FindIndex(x => x.id.Split('_')[1] == sendingName);
                    if (index != -1) {
                        return JalvirixKnx.ConvertKNXAddressToString(gAddresses[index].address, level, false);
                    }
                    return "";
                default:
                    return "";
            }

        }

        /// <summary>
        /// Joins the formatted listening addresses with ", ". Unmatched names add an empty string,
        /// so matched "A" followed by an unmatched name gives "A, ", while an unmatched first name
        /// adds nothing.
        /// </summary>
        internal string ExtractSendingAddresses(List<KnxProjGroupAddress> gAddresses, List<string> listeningName, int level)
        {
            string listeningAddresses = "";
            foreach (string listeningGA in listeningName) {
                if (listeningAddresses != "") {
                    listeningAddresses += ", ";
                }
                listeningAddresses += ExtractGAValueOfThisAddress(gAddresses, listeningGA, level);
            }
            return listeningAddresses;
        }

        /// <summary>
        /// Linear search with the same id matching as ExtractGAValueOfThisAddress, returning the
        /// first match's gpName or "".
        /// </summary>
        internal string ExtractGPNameOfThisAddress(List<KnxProjGroupAddress> gAddresses, string sendingName)
        {
            switch (_projectSchema) {
                case KNXProjectSchema.SCHEMA_16:
                    foreach (KnxProjGroupAddress gAddress in gAddresses) {
                        if (sendingName == gAddress.id) {
                            return gAddress.gpName;
                        }
                    }
                    break;
                case KNXProjectSchema.SCHEMA_20:
                    foreach (KnxProjGroupAddress gAddress in gAddresses) {
                        string shortId = gAddress.id.Split('_')[1];
                        if (sendingName == shortId) {
                            return gAddress.gpName;
                        }
                    }
                    break;
            }
            return "";
        }

        /// <summary>
        /// Same search, returning gsName.
        /// </summary>
        internal string ExtractGSNameOfThisAddress(List<KnxProjGroupAddress> gAddresses, string sendingName)
        {
            switch (_projectSchema) {
                case KNXProjectSchema.SCHEMA_16:
                    foreach (KnxProjGroupAddress gAddress in gAddresses) {
                        if (sendingName == gAddress.id) {
                            return gAddress.gsName;
                        }
                    }
                    break;
                case KNXProjectSchema.SCHEMA_20:
                    foreach (KnxProjGroupAddress gAddress in gAddresses) {
                        string shortId = gAddress.id.Split('_')[1];
                        if (sendingName == shortId) {
                            return gAddress.gsName;
                        }
                    }
                    break;
            }
            return "";
        }

        /// <summary>
        /// Same search, returning gaName.
        /// </summary>
        internal string ExtractGANameOfThisAddress(List<KnxProjGroupAddress> gAddresses, string sendingName)
        {
            switch (_projectSchema) {
                case KNXProjectSchema.SCHEMA_16:
                    foreach (KnxProjGroupAddress gAddress in gAddresses) {
                        if (sendingName == gAddress.id) {
                            return gAddress.gaName;
                        }
                    }
                    break;
                case KNXProjectSchema.SCHEMA_20:
                    foreach (KnxProjGroupAddress gAddress in gAddresses) {
                        string shortId = gAddress.id.Split('_')[1];
                        if (sendingName == shortId) {
                            return gAddress.gaName;
                        }
                    }
                    break;
            }
            return "";
        }

        /// <summary>
        /// Produces the DPT text shown in the grid as "main.sub: description". It uses the object's
        /// data type, or the sending group address's when the object has none, and returns "1.001:
        /// switch" when no address matches. Returns null if parsing throws. A result ending in ": "
        /// means the DPT is not enabled, which ExtractRowsFromKNXProj treats as a reason to fall
        /// back to the object size.
        /// </summary>
        internal string GetValueFromKNXProjDPTType(string objectDataType, string sendingName, List<KnxProjGroupAddress> gAddresses)
        {
            try {
                string dptValue;
                if (objectDataType == "") {
                    // No data type in the com object, take it from the group address
                    int index;
                    switch (_projectSchema) {
                        case KNXProjectSchema.SCHEMA_16:
                            index = gAddresses.FindIndex(x => x.id == sendingName);
                            if (index == -1) {
                                return "1.001: switch";
                            }
                            dptValue = gAddresses[index].dataType;
                            break;
                        case KNXProjectSchema.SCHEMA_20:
                            index = gAddresses.FindIndex(x => x.id.Split('_')[1] == sendingName);
                            if (index == -1) {
                                return "1.001: switch";
                            }
                            dptValue = gAddresses[index].dataType;
                            break;
                        default:
                            return "1.001: switch";
                    }
                }
                else {
                    dptValue = objectDataType;
                }

                // The DPST check comes first; the fixed offsets strip the prefix and its dash, so
                // "DPST-5-1" becomes "5-1" and "DPT-9" becomes "9".
                if (dptValue.Contains("DPST")) {
                    dptValue = dptValue.Substring(5, dptValue.Length - 5);
                }
                else if (dptValue.Contains("DPT")) {
                    dptValue = dptValue.Substring(4, dptValue.Length - 4);
                }

                string[] dptParts = dptValue.Split('-');
                int mainNumber = Convert.ToInt32(dptParts[0]);
                int subNumber;
                if (dptParts.Length > 1) {
                    // The subtype is everything after the first dash, so "5-1" gives main 5 and
                    // sub 1, formatted below as "5.001"; without a dash "9" gives "9.x".
                    subNumber = Convert.ToInt32(dptValue.Substring(dptValue.IndexOf("-") + 1, dptValue.Length - dptValue.IndexOf("-") - 1));
                }
                else {
                    subNumber = -1;
                }

                if (subNumber != -1) {
                    dptValue = mainNumber.ToString() + "." + subNumber.ToString().PadLeft(3, '0');
                }
                else {
                    dptValue = mainNumber.ToString() + ".x";
                }

                string description = JalvirixKnx.GetDPTDescriptionFromValueString(dptValue);
                if (description == null) {
                    // When the exact subtype has no description but a default one exists, the
                    // value is widened to the main type, so "5.001" becomes "5.x".
                    if ((description = JalvirixKnx.GetDefaultDPTDesciption(dptValue)) != null) {
                        dptValue = dptValue.Split('.')[0] + ".x";
                    }
                }
                if (!JalvirixKnx.IsEnabledDPT(dptValue)) {
                    description = null;
                }
                // A disabled DPT keeps its number but gets a null description, giving for example
                // "9.x: ".
                dptValue = dptValue + ": " + description;
                return dptValue;
            }
            catch (Exception ex) {
                JalvirixLog.WriteError("Error parsing DPTValue", ex);
                return null;
            }
        }

        /// <summary>
        /// Maps an object size to a default DPT through JalvirixKnx and formats it like
        /// GetValueFromKNXProjDPTType. Returns null when the size has no default or on error, and
        /// "value: " when that DPT is disabled.
        /// </summary>
        internal string GetValueFromKNXProjObjSize(string objectSize, string sendingName, List<KnxProjGroupAddress> gAddresses)
        {
            try {
                string dptValue = JalvirixKnx.getDefaulDPTFromObjectSize(objectSize);
                if (dptValue == null) {
                    return null;
                }
                string description = JalvirixKnx.GetDPTDescriptionFromValueString(dptValue);
                if (!JalvirixKnx.IsEnabledDPT(dptValue)) {
                    description = null;
                }
                dptValue = dptValue + ": " + description;
                return dptValue;
            }
            catch (Exception ex) {
                JalvirixLog.WriteError("Error parsing DPTValue", ex);
                return null;
            }
        }

        /// <summary>
        /// The part of Hardware2ProgramRefId before the first underscore must equal an extracted
        /// directory name, for example "M-0001_H-2_HP-3" needs a folder "M-0001". Returns null when
        /// none matches.
        /// </summary>
        private string GetCatalogPathFromHardware2ProgramRefId(string hardware2ProgramRefId)
        {
            // Get the id of the catalog program in the Hardware2ProgramRefId and search for this app in the Data folder
            string projId = hardware2ProgramRefId.Split('_')[0];
            // Find the appropiate directory for the extracted files from the KNX. project.
            string[] dirs = IO.Directory.GetDirectories(tempPath);
            foreach (string dir in dirs) {
                if (projId == IO.Path.GetFileName(dir)) {
                    return dir;
                }
            }
            return null;
        }

        /// <summary>
        /// Depth-first search that returns the first node with the given name at any depth. A match
        /// inside an earlier child wins over a later sibling, and the start node itself is not
        /// tested.
        /// </summary>
        private XmlNode GetSpecificNode(XmlNode comObjectProjectNode, string nodeName)
        {
            foreach (XmlNode node1 in comObjectProjectNode.ChildNodes) {
                if (node1.Name == nodeName) {
                    return node1;
                }
                XmlNode node2 = GetSpecificNode(node1, nodeName);
                if (node2 != null) {
                    return node2;
                }
            }
            return null;
        }

        /// <summary>
        /// Collects every descendant with the given name in document order, without searching
        /// inside a matched node.
        /// </summary>
        private List<XmlNode> GetSpecificNodeList(XmlNode comObjectProjectNode, string nodeName)
        {
            List<XmlNode> nodeList = new List<XmlNode>();
            foreach (XmlNode node1 in comObjectProjectNode.ChildNodes) {

                if (node1.Name == nodeName) {
                    nodeList.Add(node1);
                }
                else {
                    List<XmlNode> node2 = GetSpecificNodeList(node1, nodeName);
                    if (node2.Count != 0) {
                        nodeList = nodeList.Concat(node2).ToList();
                    }
                }
            }
            return nodeList;
        }

        /// <summary>
        /// Helper method to get flag from project 
        /// </summary>
        private bool UpdateFlagStatusFromProject(XmlNode comObjectProjectNode, string flagName, bool flag)
        {
            // Only a project attribute that is present changes the catalog value: an empty value
            // gives false, and any non-empty text gives true.
            if (comObjectProjectNode.Attributes[flagName] != null) {
                if (comObjectProjectNode.Attributes[flagName].Value == "") {
                    flag = false;
                }
                else {
                    flag = true;
                }
            }
            return flag;
        }

        /// <summary>
        /// Schema 16 catalog lookup: takes the first file in catalogPath whose name, minus its last
        /// four characters, starts the com object name, then searches that document for the
        /// ComObject with that exact Id.
        /// </summary>
        private XmlNode GetComObjectCatalogXMLNode(string catalogPath, string comObjectName)
        {
            string fileName = "";
            XmlDocument ComObjectCat = new XmlDocument();
            // Now we search for the appropiate XML file with this ComObjects catalog
            foreach (string file in IO.Directory.GetFiles(catalogPath)) {
                string tmp = IO.Path.GetFileName(file);
                // Drops a four-character extension such as ".xml", so "M-1_A-2.xml" is compared as
                // "M-1_A-2".
                tmp = tmp.Substring(0, tmp.Length - 4);
                if (tmp.StartsWith(tmp) && comObjectName.StartsWith(tmp)) {
                    fileName = file;
                    break;
                }
            }

            // And finally we look for the specific com object XML node
            ComObjectCat = GetCatalogFromFilePath(fileName);
            return FindComObjectNode(ComObjectCat.ChildNodes, comObjectName);
        }

        /// <summary>
        /// Schema 20 catalog lookup: builds the expected catalog file name and com object Id from
        /// Hardware2ProgramRefId and the ref's RefId, then searches that file.
        /// Hardware2ProgramRefId needs at least three underscore parts, and its third part at least
        /// four dash parts.
        /// </summary>
        private XmlNode GetComObjectCatalogXMLNodeSchema20(string catalogPath, string hardware2ProgramRefId, XmlNode comObjectProjectNode)
        {
            XmlDocument ComObjectCat = new XmlDocument();

            // First try to find the right path of the XML file where the specific com objects are.
            // The expected file name to find included in the KNX.org website
            string[] tmp0 = hardware2ProgramRefId.Split('_');
            string[] tmp1 = tmp0[2].Split('-');
            string tmp2 = tmp1[0] + "-" + tmp1[1] + "-" + tmp1[2] + "-" + tmp1[3];
            if (tmp1.Length > 4) {
                if (tmp1[4].StartsWith("O")) {
                    tmp2 = tmp2 + "-" + tmp1[4];
                }
            }
            // Example: "M-1_H-2_HP-10-01-AB" gives third part "HP-10-01-AB", kept as four dash
            // parts, then "HP" becomes "A", giving file name "M-1_A-10-01-AB". A fifth part
            // starting with "O" is appended too.
            string pathCatalogFile = tmp0[0] + "_" + tmp2.Replace("HP", "A");
            
            string catalogFilePath = "";
            // Now let's find the Catalog file where the com objects are specified
            foreach (string file in IO.Directory.GetFiles(catalogPath)) {
                if (IO.Path.GetFileNameWithoutExtension(file) == pathCatalogFile) {
                    catalogFilePath = file;
                    break;
                }
            }

            // Open catalog file to find the com specific com object
            ComObjectCat = GetCatalogFromFilePath(catalogFilePath);
            // The expected Id is the file name plus the part of RefId before its first underscore,
            // so RefId "O-3_R-4" gives "M-1_A-10-01-AB_O-3".
            string expectedID = pathCatalogFile + "_" + comObjectProjectNode.Attributes["RefId"].Value.Split('_')[0];
            return FindComObjectNodeSchema20(ComObjectCat.ChildNodes, expectedID);
        }

        /// <summary>
        /// Find and return the document (catalog) based in the filepath of the XML file
        /// </summary>
        private XmlDocument GetCatalogFromFilePath(string catalogFilePath)
        {
            // A catalog file is parsed once and reused for every later com object that points to
            // it.
            if (catalogsXML == null) {
                catalogsXML = new List<XmlDocument>();
            }

            // Search and return the catalog xml if it already exists in the list
            foreach (XmlDocument catalog in catalogsXML) {
                // The document's base URI uses forward slashes; converting them to backslashes
                // lets a Windows file path be found inside it as a substring.
                if (catalog.BaseURI.Replace('/', '\\').Contains(catalogFilePath)) {
                    return catalog;
                }
            }
            
            // If the catalog is not in the list, then we add it
            XmlDocument document = new XmlDocument();
            document.Load(catalogFilePath);
            catalogsXML.Add(document);

            return document;
        }

        /// <summary>
        /// Depth-first search for a ComObject element with the exact Id; every ComObject met on the
        /// way must have an Id attribute, or the search throws.
        /// </summary>
        private XmlNode FindComObjectNode(XmlNodeList nodes, string comObjectName)
        {
            foreach (XmlNode node1 in nodes) {
                if (node1.Name == "ComObject" && node1.Attributes["Id"].Value == comObjectName) {
                    return node1;
                }
                XmlNode node2 = FindComObjectNode(node1.ChildNodes, comObjectName);
                if (node2 != null) {
                    return node2;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search as FindComObjectNode, used with the Id built for schema 20.
        /// </summary>
        private XmlNode FindComObjectNodeSchema20(XmlNodeList childNodes, string expectedID)
        {
            foreach (XmlNode node1 in childNodes) {
                if (node1.Name == "ComObject" && node1.Attributes["Id"].Value == expectedID) {
                    return node1;
                }

                XmlNode node2 = FindComObjectNodeSchema20(node1.ChildNodes, expectedID);
                if (node2 != null) {
                    return node2;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the com object name, the part of the reference before "_R"
        /// </summary>
        private string GetComObjectName(string comObjectRef)
        {
            // Example: "M-1_A-2_O-3_R-4" gives "M-1_A-2_O-3". Without "_R" the index is -1 and
            // Substring throws.
            int index = comObjectRef.IndexOf("_R");
            return comObjectRef.Substring(0, index);
        }

        private void GetDeviceInstanceNodes(XmlDocument projectXML)
        {

            // Appends to deviceInstanceNodes, which InitializeKNXProject must have created.
            FindDeviceInstanceNodes(projectXML.ChildNodes);
        }

        private void GetGroupAddressNodes(XmlDocument projectXML)
        {
            FindGroupAddressNodes(projectXML.ChildNodes);
        }

        /// <summary>
        /// The search keeps descending into matched nodes, so a DeviceInstance nested inside
        /// another is collected as well.
        /// </summary>
        private void FindDeviceInstanceNodes(XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes) {
                if (node.Name == "DeviceInstance") {
                    deviceInstanceNodes.Add(node);
                }
                FindDeviceInstanceNodes(node.ChildNodes);
            }
        }

        /// <summary>
        /// Skips the whole AdditionalGroupAddresses subtree and does not look inside a GroupAddress
        /// once found.
        /// </summary>
        private void FindGroupAddressNodes(XmlNodeList nodes)
        {
            foreach (XmlNode node in nodes) {
                if (node.Name != "AdditionalGroupAddresses") {
                    if (node.Name == "GroupAddress") {
                        groupAddressNodes.Add(node);
                    }
                    else {
                        FindGroupAddressNodes(node.ChildNodes);
                    }

                }
            }
        }

        /// <summary>
        /// Reads GroupAddressStyle from the project info file and returns the address level passed
        /// to the formatting helpers: ThreeLevel 3, TwoLevel 2, Free or any other value 1. If the
        /// path is missing or the file cannot be read it returns 3.
        /// </summary>
        public int ExtractGALevel()
        {
            try {
                // Load the XML
                XmlDocument projectXML = new XmlDocument();
                projectXML.Load(projectInfoXMLFile);

                // GroupAddressStyle cur path: Project -> Project -> Installations -> Installation -> GroupAddressStyle
                string tmp = projectXML.ChildNodes[1].ChildNodes[0].ChildNodes[0].Attributes["GroupAddressStyle"].Value.ToString();
                if (tmp != null) {
                    switch (tmp) {
                        case "ThreeLevel":
                            return 3;
                        case "TwoLevel":
                            return 2;
                        case "Free":
                            return 1;
                        default:
                            return 1;
                    }
                }
                return 1;
            }
            catch (Exception ex) {
                JalvirixLog.WriteError(ex);
                return 3;
            }
        }

        /// <summary>
        /// One import row per com object, in the layout of the ESF rows (see EsfProjectParser)
        /// with the listening addresses added as column 13. Addresses are written with level
        /// levels. The DPT is the object's, or its sending address's, or the default of its size;
        /// a row whose DPT is not offered is greyed out and not selected. For a BACnet server the
        /// BACnet type follows the DPT.
        /// </summary>
        public List<DataGridViewRow> ExtractRowsFromKNXProj(string internalName, int level)
        {
            List<DataGridViewRow> rows = new List<DataGridViewRow>();
            foreach (KnxProjComObject comObject in _comObjects)
            {
                // Cells are added in a fixed order that the grid columns rely on: selection,
                // gpName, gsName, sending address, gaName, DPT, description, BACnet type or blank,
                // flags U, T, Ri, W and R, then the listening addresses.
                DataGridViewRow row = new DataGridViewRow();
                DataGridViewCheckBoxCell selectionCell = new DataGridViewCheckBoxCell() { Value = true };
                row.Cells.Add(selectionCell);
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = ExtractGPNameOfThisAddress(_addresses, comObject.sendingName) });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = ExtractGSNameOfThisAddress(_addresses, comObject.sendingName) });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = ExtractGAValueOfThisAddress(_addresses, comObject.sendingName, level) });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = ExtractGANameOfThisAddress(_addresses, comObject.sendingName) });

                string dpt = GetValueFromKNXProjDPTType(comObject.dataType, comObject.sendingName, _addresses);
                // A null result or one ending in ": " (a disabled DPT) falls back to the default
                // DPT for the object size.
                if (dpt == null || dpt.EndsWith(": "))
                {
                    dpt = GetValueFromKNXProjObjSize(comObject.objectSize, comObject.sendingName, _addresses);
                }
                DataGridViewComboBoxCell dptCell = JalvirixKnx.AddAllDPTItemsToCombo(new DataGridViewComboBoxCell());
                dptCell.FlatStyle = FlatStyle.Flat;
                // The value is set only when it equals one of the combo's items exactly; otherwise
                // the cell stays null and the row is greyed out below.
                if (dpt != null && dptCell.Items.Contains(dpt))
                {
                    dptCell.Value = dpt;
                }
                row.Cells.Add(dptCell);
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = comObject.description });

                if (internalName == IBProtocol.BS.ToString())
                {
                    DataGridViewComboBoxCell bacnetCell = JalvirixBACnet.PopulateTypesComboBox(new DataGridViewComboBoxCell(), false, null);
                    // The BACnet type is derived from the DPT actually set in the combo, which may
                    // be null when no DPT matched.
                    bacnetCell.Value = JalvirixBACnet.ParseBacTypeString(JalvirixKnx.GetBACTypeFromKNXEIS((string)dptCell.Value));
                    bacnetCell.FlatStyle = FlatStyle.Flat;
                    row.Cells.Add(bacnetCell);
                }
                else
                {
                    row.Cells.Add(new DataGridViewTextBoxCell() { Value = "" });
                }

                // Each flag cell shows the flag's letter when it is set, and " " otherwise.
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = JalvirixKnx.ReturnFlag(comObject.U, IB_Flags.U.ToString(), " ") });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = JalvirixKnx.ReturnFlag(comObject.T, IB_Flags.T.ToString(), " ") });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = JalvirixKnx.ReturnFlag(comObject.Ri, "Ri", " ") });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = JalvirixKnx.ReturnFlag(comObject.W, IB_Flags.W.ToString(), " ") });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = JalvirixKnx.ReturnFlag(comObject.R, IB_Flags.R.ToString(), " ") });
                row.Cells.Add(new DataGridViewTextBoxCell() { Value = ExtractSendingAddresses(_addresses, comObject.listeningName, level) });

                foreach (DataGridViewCell cell in row.Cells)
                {
                    // Only the selection checkbox and the combo boxes stay editable.
                    cell.ReadOnly = !(cell is DataGridViewCheckBoxCell || cell is DataGridViewComboBoxCell);
                }
                // A row without a valid DPT is unchecked and fully read-only, so it cannot be
                // selected for import.
                if (dptCell.Value == null)
                {
                    row.DefaultCellStyle.ForeColor = System.Drawing.Color.DarkGray;
                    row.DefaultCellStyle.BackColor = System.Drawing.Color.LightGray;
                    selectionCell.Value = false;
                    row.ReadOnly = true;
                }
                rows.Add(row);
            }
            return rows;
        }

        /// <summary>
        /// Accepts every row and always returns an empty error message.
        /// </summary>
        public RowValidation CheckKNXProjRow(DataGridViewRow dataGridViewRow, string internalName, out string errorMessage)
        {
            errorMessage = "";
            return RowValidation.OK;
        }
    }
}
