/*
 * Reads a project XML file into a concrete Project object and keeps the column lists found in it.
 * InitializeProject drives the load. It opens the file, reads the protocol pair from the root
 * Project element, normalizes the two names and picks a Project subclass for that pair through
 * GetProject. It then checks OEM compatibility and the release license. After that it fills the
 * project section by section: Columns, Connection, Header, IBOX, the three protocol blocks and
 * HvacAddresses. It stops at the first step that returns false and reports the reason through a
 * Project_Error. The section helpers all write into the shared _project field, so they can run
 * only after that field has been assigned.
 */
using QuameTix.Projects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Xml;

namespace QuameTix
{
    /// <summary>
    /// One instance holds the state of one load at a time. A second call to InitializeProject
    /// overwrites the project, the two names and the column lists.
    /// </summary>
    public class ProjectParser
    {
        #region Attributes

        /// <summary>
        /// Stays null until InitializeProject has picked a subclass. Every section parser writes
        /// through this field, and the release check sets it back to null when it fails.
        /// </summary>
        private Project _project = null;
        /// <summary>
        /// Holds the internal protocol name after InitializeProject_getProtocols has normalized it,
        /// so it is the same string GetProject matched on.
        /// </summary>
        private string _internalName;
        /// <summary>
        /// Holds the external protocol name after normalization, for example "M-Bus" even when the
        /// file said "MBUS".
        /// </summary>
        private string _externalName;
        /// <summary>
        /// These three lists stay null until a column step assigns them. The synchronous step
        /// replaces all three with new lists, which are empty when the file has no Columns element.
        /// </summary>
        private List<XmlColumn> _internalCols;
        private List<XmlColumn> _externalCols;
        private List<XmlColumn> _extraCols;

        #endregion

        #region Properties
        /// <summary>
        /// Project
        /// </summary>
        public Project Project
        {
            // Null before any load and after a NOT_RELEASE result. It still holds the new instance
            // when a later step, such as the OEM check or a section parser, returned false.
            get { return _project; }
        }
        public string InternalName
        {
            get { return _internalName; }
            // Setting this only changes the stored string. It does not re-create Project or
            // re-read the file.
            set { _internalName = value; }
        }
        public string ExternalName
        {
            get { return _externalName; }
            // The same applies here: the value is stored and nothing else is updated.
            set { _externalName = value; }
        }
        public List<XmlColumn> InternalColumns
        {
            // Returns the list reference itself, so changes a caller makes to the list show up in
            // later reads.
            get { return _internalCols; }
        }
        public List<XmlColumn> ExternalColumns
        {
            get { return _externalCols; }
        }
        public List<XmlColumn> ExtraColumns
        {
            get { return _extraCols; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public ProjectParser()
        {
        }
        #endregion

        #region Methods
        #region Initialize Project
        #region Aux Initialize Project
        /// <summary>
        /// Loads the whole file into a DOM and selects the root element named Project. Any
        /// exception from Load, such as a missing file or malformed XML, is logged and becomes
        /// INVALID_PROJECT with nl set to null. A well-formed file whose root has another name
        /// still returns true with an empty nl, and the later steps then find no protocol names.
        /// </summary>
        private bool InitializeProject_LoadProject(string filename, out XmlDocument projectFile, out XmlNodeList nl,
                                                    out Project_Error error)
        {
            error = Project_Error.OK;
            projectFile = new XmlDocument();
            // With no resolver set, Load does not fetch external resources the file refers to,
            // such as an external DTD.
            projectFile.XmlResolver = null;

            try
            {
                projectFile.Load(filename);
                // A relative path evaluated from the document node matches only the root element,
                // so nl holds at most one node.
                nl = projectFile.SelectNodes("Project");

                return true;
            }
            catch (Exception exception)
            {
                JalvirixLog.WriteError(Properties.Resources.message_errorInvalidProject, exception);
                error = Project_Error.INVALID_PROJECT;
                nl = null;

                return false;
            }
        }
        /// <summary>
        /// Returns a two-element array: index 0 is the internal protocol name and index 1 the
        /// external one. Each is an empty string when the root element or its attribute is missing.
        /// </summary>
        private string[] InitializeProject_getProtocols(XmlNodeList nl)
        {
            string internalName = "";
            string externalName = "";

            if (nl != null && nl.Count > 0 && nl[0] != null && nl[0].Attributes!=null)
            {
                XmlAttribute iProtocolAttribute = nl[0].Attributes["InternalProtocol"];
                XmlAttribute eProtocolAttribute = nl[0].Attributes["ExternalProtocol"];

                if (iProtocolAttribute != null)
                {
                    internalName = iProtocolAttribute.Value;
                }
                if (eProtocolAttribute != null)
                {
                    externalName = eProtocolAttribute.Value;
                }
            }
            // Maps older spellings onto the exact, case-sensitive keys that GetProject matches.
            // For example, an ExternalProtocol of "MBUS" becomes "M-Bus" and reaches the M-Bus
            // cases. Any name not listed here passes through unchanged, so a different case or
            // spacing finds no project.
            if (externalName == "ModBus Master")
            {
                externalName = "Modbus Master";
            }
            else if (externalName == "MBUS")
            {
                externalName = "M-Bus";
            }
            if (internalName == "ModBus Slave")
            {
                internalName = "Modbus Slave";
            }

            return new string[] { internalName, externalName };
        }
        /// <summary>
        /// A missing OEMCode attribute is accepted as compatible. Only a present code that
        /// JalvirixOem rejects gives OEM_REJECT.
        /// </summary>
        private bool InitializeProject_getOEMCompatibility(XmlNodeList nl, out Project_Error error)
        {
            XmlAttribute oemCode = null;

            if (nl != null && nl.Count > 0 && nl[0] != null && nl[0].Attributes != null)
            {
                oemCode = nl[0].Attributes["OEMCode"];
            }
            // CheckProjectCompatibilityOEM receives the attribute node itself, not its value
            // string.
            if (oemCode != null && !JalvirixOem.CheckProjectCompatibilityOEM(oemCode))
            {
                error = Project_Error.OEM_REJECT;
                return false;
            }
            else
            {
                error = Project_Error.OK;
                return true;
            }
        }
        /// <summary>
        /// Serves as a BackgroundWorker DoWork handler and runs on a worker thread. It therefore
        /// only builds local lists and hands them back through e.Result. e.Argument must be the
        /// XmlNodeList passed to RunWorkerAsync. With a null or empty list, or no usable Columns
        /// element, the result holds three empty lists.
        /// </summary>
        private void InitializeProject_parseVisibleColumns(object sender, DoWorkEventArgs e)
        {
            XmlNodeList objects = (XmlNodeList)e.Argument;
            List<XmlColumn> iCols = new List<XmlColumn>();
            List<XmlColumn> eCols = new List<XmlColumn>();
            List<XmlColumn> extraCols = new List<XmlColumn>();
            XmlNodeList columns = null;
            if (objects != null && objects.Count > 0)
            {
                columns = objects[0].SelectNodes("Columns");
            }
            if (columns != null && columns.Count > 0 && columns[0].ChildNodes.Count >= 2)
            {
                iCols = JalvirixXML.ParseXMLColumns(columns[0].ChildNodes[0]);
                eCols = JalvirixXML.ParseXMLColumns(columns[0].ChildNodes[1]);
                extraCols = JalvirixXML.ParseXMLColumns(columns[0].ChildNodes[2]);
            }
            // The array order, internal then external then extra, is the order the completion
            // handler casts by. Changing one side without the other would assign the lists to the
            // wrong fields.
            e.Result = new object[] { iCols, eCols, extraCols };
        }
        private void initializeProject_loadxmmlnodes_protocols_done(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked before Result because reading Result from a worker that threw
            // raises an exception. On failure, the three column fields keep their previous values.
            if (e.Error == null && e.Result != null)
            {
                object[] objects = (object[])e.Result;
                _internalCols = (List<XmlColumn>)objects[0];
                _externalCols = (List<XmlColumn>)objects[1];
                _extraCols = (List<XmlColumn>)objects[2];
            }
        }
        /// <summary>
        /// Handlers are attached before RunWorkerAsync so the completion cannot be missed. The
        /// method returns at once. The column fields change only when RunWorkerCompleted runs,
        /// which is back on the starting thread when that thread is a UI thread, so readers of the
        /// column properties may see older values until then.
        /// </summary>
        private void initializeProject_loadxmmlnodes_protocolsAsync(XmlNodeList nl)
        {
            var bgw = new BackgroundWorker();

            bgw.RunWorkerCompleted +=
            new RunWorkerCompletedEventHandler(initializeProject_loadxmmlnodes_protocols_done);
            bgw.DoWork += new DoWorkEventHandler(this.InitializeProject_parseVisibleColumns);
            bgw.RunWorkerAsync(nl);
        }
        /// <summary>
        /// Synchronous column load used by InitializeProject. The fields are reset to empty lists
        /// first, so a file without a Columns element does not keep the columns of a previously
        /// loaded file. The lists are taken by child position under the first Columns element, not
        /// by element name: the first child gives internal columns, the second external, and the
        /// third extra. With exactly two children the extra list stays empty.
        /// </summary>
        private void InitializeProject_loadxmmlnodes_protocols(XmlNodeList nl)
        {
            _internalCols = new List<XmlColumn>();
            _externalCols = new List<XmlColumn>();
            _extraCols = new List<XmlColumn>();
            XmlNodeList columns = null;
            if (nl != null && nl.Count > 0)
            {
                columns = nl[0].SelectNodes("Columns");
            }
            if (columns != null && columns.Count > 0 && columns[0].ChildNodes.Count >= 2)
            {
                _internalCols = JalvirixXML.ParseXMLColumns(columns[0].ChildNodes[0]);
                _externalCols = JalvirixXML.ParseXMLColumns(columns[0].ChildNodes[1]);
                if (columns[0].ChildNodes.Count > 2)
                {
                    _extraCols = JalvirixXML.ParseXMLColumns(columns[0].ChildNodes[2]);
                }
            }
        }
        /// <summary>
        /// Returns true only when a Connection element exists and parses. A missing Connection
        /// element returns false with error still OK, so InitializeProject stops with no error
        /// code. A missing attribute or an unreadable isUSB value throws inside the parse, and the
        /// catch turns that into INVALID_PROJECT.
        /// </summary>
        private bool InitializeProject_loadxmmlnodes_connection(XmlNodeList nl, out Project_Error error)
        {
            error = Project_Error.OK;
            XmlNodeList connection = null;

            try
            {
                if (nl != null && nl.Count > 0)
                {
                    connection = nl[0].SelectNodes("Connection");
                }
                if (connection != null && connection.Count > 0)
                {
                    ParseConnectionValuesFromXML(connection[0]);
                    return true;
                }
            }
            catch (Exception exception)
            {
                JalvirixLog.WriteError(Properties.Resources.message_errorInvalidProject, exception);
                error = Project_Error.INVALID_PROJECT;
            }
            return false;
        }
        /// <summary>
        /// Unlike the other section helpers, error starts as INVALID_PROJECT, so a missing Header
        /// element fails with that code. When ParseHeaderValuesFromXML sets VERSION, that code is
        /// passed on unchanged. The final branch only ensures that a false result never reports OK.
        /// </summary>
        private bool InitializeProject_loadxmmlnodes_header(XmlNodeList nl, out Project_Error error)
        {
            XmlNodeList header = null;
            error = Project_Error.INVALID_PROJECT;
            if (nl != null && nl.Count > 0)
            {
                header = nl[0].SelectNodes("Header");
            }
            bool result = false;
            if (header != null && header.Count > 0)
            {
                Exception exception = null;
                try
                {
                    result = ParseHeaderValuesFromXML(header[0], out error);
                }
                catch (Exception e)
                {
                    // The parse assigns its out value only after all attribute reads. So when it
                    // throws, result stays false and error keeps INVALID_PROJECT from the start of
                    // this method.
                    exception = e;
                }
                if (exception != null)
                {
                    JalvirixLog.WriteError(Properties.Resources.message_errorInvalidProject, exception);
                }
                if (result)
                {
                    error = Project_Error.OK;
                }
                else if (error == Project_Error.OK)
                {
                    error = Project_Error.INVALID_PROJECT;
                }
            }
            return result;
        }
        /// <summary>
        /// IBOX is required. A missing element returns false with error OK. Any exception from
        /// ParseIBOXValuesFromXML, such as a missing required attribute or a non-numeric
        /// ExtraProtocol, becomes INVALID_PROJECT.
        /// </summary>
        private bool InitializeProject_loadxmmlnodes_ibox(XmlNodeList nl, out Project_Error error)
        {
            error = Project_Error.OK;
            XmlNodeList iBox = null;
            try
            {
                if (nl != null && nl.Count > 0)
                {
                    iBox = nl[0].SelectNodes("IBOX");
                }
                if (iBox != null && iBox.Count > 0)
                {
                    ParseIBOXValuesFromXML(iBox[0]);
                    return true;
                }
            }
            catch (Exception exception)
            {
                JalvirixLog.WriteError(Properties.Resources.message_errorInvalidProject, exception);
                error = Project_Error.INVALID_PROJECT;
            }
            return false;
        }
        /// <summary>
        /// Hands the first InternalProtocol element to the project's own parser. Like IBOX, this
        /// section is required: absence gives false with error OK, and an exception gives
        /// INVALID_PROJECT.
        /// </summary>
        private bool InitializeProject_loadxmmlnodes_intprotocol(XmlNodeList nl, out Project_Error error)
        {
            error = Project_Error.OK;
            XmlNodeList iProtocol = null;
            try
            {
                if (nl != null && nl.Count > 0)
                {
                    iProtocol = nl[0].SelectNodes("InternalProtocol");
                }
                if (iProtocol != null && iProtocol.Count > 0)
                {
                    _project.ParseInternalProtocol(iProtocol[0]);
                    return true;
                }
            }
            catch (Exception exception)
            {
                JalvirixLog.WriteError(Properties.Resources.message_errorInvalidProject, exception);
                error = Project_Error.INVALID_PROJECT;
            }
            return false;
        }
        /// <summary>
        /// Same pattern for the first ExternalProtocol element, which is also required.
        /// </summary>
        private bool InitializeProject_loadxmmlnodes_extprotocol(XmlNodeList nl, out Project_Error error)
        {
            error = Project_Error.OK;
            XmlNodeList eProtocol = null;
            try
            {
                if (nl != null && nl.Count > 0)
                {
                    eProtocol = nl[0].SelectNodes("ExternalProtocol");
                }
                if (eProtocol != null && eProtocol.Count > 0)
                {
                    _project.ParseExternalProtocol(eProtocol[0]);
                    return true;
                }
            }
            catch (Exception exception)
            {
                JalvirixLog.WriteError(Properties.Resources.message_errorInvalidProject, exception);
                error = Project_Error.INVALID_PROJECT;
            }
            return false;
        }
        /// <summary>
        /// ExtraProtocol is optional. With no such element the method returns true and changes
        /// nothing. Only an exception from ParseExtraProtocol makes it fail.
        /// </summary>
        private bool InitializeProject_loadxmmlnodes_extraprotocol(XmlNodeList nl, out Project_Error error)
        {
            error = Project_Error.OK;
            XmlNodeList eProtocol = null;
            try
            {
                if (nl != null && nl.Count > 0)
                {
                    eProtocol = nl[0].SelectNodes("ExtraProtocol");
                }
                if (eProtocol != null && eProtocol.Count > 0)
                {
                    _project.ParseExtraProtocol(eProtocol[0]);
                }
            }
            catch (Exception exception)
            {
                JalvirixLog.WriteError(Properties.Resources.message_errorInvalidProject, exception);
                error = Project_Error.INVALID_PROJECT;
                return false;
            }
            return true;
        }
        /// <summary>
        /// HvacAddresses is also optional. When it is missing, the project gets a new
        /// StoredHvacAddresses, so AddressesStorer is always replaced rather than left as it was.
        /// </summary>
        private bool InitializeProject_loadxmmlnodes_userAddressesHvac(XmlNodeList nl, out Project_Error error)
        {
            error = Project_Error.OK;
            XmlNodeList stdAddreses = null;
            try
            {
                if (nl != null && nl.Count > 0)
                {
                    stdAddreses = nl[0].SelectNodes("HvacAddresses");
                }
                if (stdAddreses != null && stdAddreses.Count > 0)
                {
                    _project.ParseHvacAddresses(stdAddreses[0]);
                }
                else
                {
                    _project.AddressesStorer = new StoredHvacAddresses();
                }
            }
            catch (Exception exception)
            {
                JalvirixLog.WriteError(Properties.Resources.message_errorInvalidProject, exception);
                error = Project_Error.INVALID_PROJECT;
                return false;
            }
            return true;
        }
        #endregion
        /// <summary>
        /// Parse Project
        /// </summary>
        /// <param name="filename">Filename</param>
        /// <param name="error">Project error. If load is OK, this parameter will Project_Error.OK.</param>
        public bool InitializeProject(string filename, out Project_Error error, bool initializeForm = true)
        {
            string internalName = "";
            string externalName = "";
            XmlDocument projectFile = new XmlDocument();
            new ProjectParser();
            XmlNodeList nl = null;
            // Every failure path below returns false. Error carries the reason set by the step
            // that failed, except where that step left it at OK.
            if (InitializeProject_LoadProject(filename, out projectFile, out nl, out error))
            {
                string[] protocols = InitializeProject_getProtocols(nl);
                internalName = protocols[0];
                externalName = protocols[1];
                _internalName = internalName;
                _externalName = externalName;
                // An unmatched protocol pair gives a null project with error OK. A constructor
                // that throws gives null with INVALID_PROJECT. Both cases return false here.
                _project = InitializeDefaultproject(internalName, externalName, out error, initializeForm);
                if (_project == null)
                {
                    return false;
                }
                // The OEM check runs after the project has been created, so when it rejects the
                // file the Project property still returns that new instance.
                if (!InitializeProject_getOEMCompatibility(nl, out error))
                {
                    return false;
                }
                // These three root attributes are read without null checks, so each must be
                // present. A missing one throws out of this method instead of setting error.
                _project.ProjectName = nl[0].Attributes["ProjectName"].Value;
                _project.ProjectDescription = nl[0].Attributes["ProjectDescription"].Value;
                _project.OrderCode = nl[0].Attributes["DeviceOrderCode"].Value;

                // This check runs before this file's Header section is parsed. When it fails, the
                // project is dropped so that Project returns null.
                if (!IntesisLicense.ProjectInRelease(_project.CompatibilityID))
                {
                    _project = null;
                    error = Project_Error.NOT_RELEASE;
                    return false;
                }
                else
                {
                    // Columns are loaded first and never fail the load. The remaining sections run
                    // in a fixed order, and the chain stops at the first helper that returns
                    // false, leaving the later sections unparsed. For example, a file without IBOX
                    // has Connection and Header applied but no protocol blocks.
                    InitializeProject_loadxmmlnodes_protocols(nl);
                    if (!InitializeProject_loadxmmlnodes_connection(nl, out error))
                    {
                        return false;
                    }
                    else if (!InitializeProject_loadxmmlnodes_header(nl, out error))
                    {
                        return false;
                    }
                    else if (!InitializeProject_loadxmmlnodes_ibox(nl, out error))
                    {
                        return false;
                    }
                    else if (!InitializeProject_loadxmmlnodes_intprotocol(nl, out error))
                    {
                        return false;
                    }
                    else if (!InitializeProject_loadxmmlnodes_extprotocol(nl, out error))
                    {
                        return false;
                    }
                    else if (!InitializeProject_loadxmmlnodes_extraprotocol(nl, out error))
                    {
                        return false;
                    }
                    else if (!InitializeProject_loadxmmlnodes_userAddressesHvac(nl, out error))
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
            // Reached only when every section step succeeded, so error is reset to OK whatever the
            // steps left in it.
            error = Project_Error.OK;
            return true;
        }
        #endregion
        #region Auxiliar Functions
        /// <summary>
        /// Chooses the concrete Project subclass with a nested switch on the normalized names: the
        /// outer key is the internal protocol and the inner key the external one. Matching is exact
        /// and case-sensitive, and a pair that is not listed leaves project null. Some classes
        /// serve two external keys and differ only in the External_Protocol value passed in. On the
        /// KNX side, the internal enum passed is KNX or KNX_HVAC depending on the external key.
        /// </summary>
        private Project GetProject(string intName, string extName, bool initializeForm = true)
        {
            Project project = null;


            switch (intName)
            {
                case "BACnet Server":
                    switch (extName)
                    {
                        case "KNX":
                            project = new ProjectBacNetKnx(Internal_Protocol.BACNET, External_Protocol.KNX, initializeForm);
                            break;
                        case "Modbus Master":
                            project = new ProjectBacnetMbm(Internal_Protocol.BACNET, External_Protocol.MBM, initializeForm);
                            break;
                        case "M-Bus":
                            project = new ProjectBacnetMbus(Internal_Protocol.BACNET, External_Protocol.MBUS, initializeForm);
                            break;
                        case "Fujitsu VRF":
                            project = new ProjectBacnetFj(Internal_Protocol.BACNET, External_Protocol.FUJITSU, initializeForm);
                            break;
                        case "Samsung NASA":
                            project = new ProjectBacnetSm(Internal_Protocol.BACNET, External_Protocol.SM, initializeForm);
                            break;
                        case "DALI":
                            project = new ProjectBacnetDali(Internal_Protocol.BACNET, External_Protocol.DALI, initializeForm);
                            break;
                        case "Hisense":
                            project = new ProjectBacnetHs(Internal_Protocol.BACNET, External_Protocol.HISENSE, initializeForm);
                            break;
                        case "Hitachi":
                            project = new ProjectBacnetHs(Internal_Protocol.BACNET, External_Protocol.HITACHI, initializeForm);
                            break;
                        case "PROFINET":
                            project = new ProjectBacnetPrt(Internal_Protocol.BACNET, External_Protocol.PROFINET, initializeForm);
                            break;
                        case "LON":
                            project = new ProjectBacnetLon(Internal_Protocol.BACNET, External_Protocol.LON, initializeForm);
                            break;
                        case "Panasonic":
                            project = new ProjectBACnetPA(Internal_Protocol.BACNET, External_Protocol.PA, initializeForm);
                            break;
                        case "BACnet Router":
                            project = new ProjectBacNetRouter(Internal_Protocol.BACNETROUTER, External_Protocol.DUMMY, initializeForm);
                            break;
                        case "Midea":
                            project = new ProjectBACnetMD(Internal_Protocol.BACNET, External_Protocol.MD, initializeForm);
                            break;
                    }
                    break;
                case "KNX":
                    switch (extName)
                    {
                        case "Modbus Master":
                            project = new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, initializeForm);
                            break;
                        case "Mitsubishi Electric":
                            project = new ProjectKnxMe(Internal_Protocol.KNX_HVAC, External_Protocol.ME, initializeForm);
                            break;
                        case "Samsung NASA":
                            project = new ProjectKnxSm(Internal_Protocol.KNX_HVAC, External_Protocol.SM, initializeForm);
                            break;
                        case "Hisense":
                            project = new ProjectKnxHs(Internal_Protocol.KNX_HVAC, External_Protocol.HISENSE, initializeForm);
                            break;
                        case "Hitachi":
                            project = new ProjectKnxHs(Internal_Protocol.KNX_HVAC, External_Protocol.HITACHI, initializeForm);
                            break;
                        case "BACnet Client":
                            project = new ProjectKnxBacnet(Internal_Protocol.KNX, External_Protocol.BACNET, initializeForm);
                            break;
                        case "M-Bus":
                            project = new ProjectKnxMbus(Internal_Protocol.KNX, External_Protocol.MBUS, initializeForm);
                            break;
                        case "DALI":
                            project = new ProjectKnxDali(Internal_Protocol.KNX, External_Protocol.DALI, initializeForm);
                            break;
                        case "Fujitsu VRF":
                            project = new ProjectKnxFj(Internal_Protocol.KNX_HVAC, External_Protocol.FUJITSU, initializeForm);
                            break;
                        case "Panasonic":
                            project = new ProjectKnxPA(Internal_Protocol.KNX_HVAC, External_Protocol.PA, initializeForm);
                            break;
                    }
                    break;
                case "Modbus Slave":
                    switch (extName)
                    {
                        case "KNX":
                            project = new ProjectMBSKNX(Internal_Protocol.MBS, External_Protocol.KNX, initializeForm);
                            break;
                        case "Mitsubishi Electric":
                            project = new ProjectMbsMe(Internal_Protocol.MBS, External_Protocol.ME, initializeForm);
                            break;
                        case "M-Bus":
                            project = new ProjectMbsMbus(Internal_Protocol.MBS, External_Protocol.MBUS, initializeForm);
                            break;
                        case "DALI":
                            project = new ProjectMbsDali(Internal_Protocol.MBS, External_Protocol.DALI, initializeForm);
                            break;
                        case "Samsung NASA":
                            project = new ProjectMbsSm(Internal_Protocol.MBS, External_Protocol.SM, initializeForm);
                            break;
                        case "Hisense":
                            project = new ProjectMbsHs(Internal_Protocol.MBS, External_Protocol.HISENSE, initializeForm);
                            break;
                        case "Hitachi":
                            project = new ProjectMbsHs(Internal_Protocol.MBS, External_Protocol.HITACHI, initializeForm);
                            break;
                        case "BACnet Client":
                            project = new ProjectMbsBacnet(Internal_Protocol.MBS, External_Protocol.BACNET, initializeForm);
                            break;
                        case "Modbus Router":
                            project = new ProjectMBSRouter(Internal_Protocol.MBS, External_Protocol.MBSROUTER, initializeForm);
                            break;
                        case "Panasonic":
                            project = new ProjectMBSPA(Internal_Protocol.MBS, External_Protocol.PA, initializeForm);
                            break;
                        case "Fujitsu VRF":
                            project = new ProjectMbsFj(Internal_Protocol.MBS, External_Protocol.FUJITSU, initializeForm);
                            break;
                    }
                    break;
                case "ASCII":
                    switch (extName)
                    {
                        case "BACnet Client":
                            project = new ProjectAsciiBacnet(Internal_Protocol.ASCII, External_Protocol.BACNET, initializeForm);
                            break;
                        case "KNX":
                            // This constructor takes only initializeForm, so no protocol values
                            // are passed from here.
                            project = new ProjectAsciiKnx(initializeForm);
                            break;
                    }
                    break;
                // With the internal name BACnet Router, the external name is ignored entirely.
                // Under BACnet Server, an external name of BACnet Router gives the same router
                // project.
                case "BACnet Router":
                    project = new ProjectBacNetRouter(Internal_Protocol.BACNETROUTER, External_Protocol.DUMMY, initializeForm);
                    break;
            }
            return project;
        }
        /// <summary>
        /// Table-driven lookup over projectsAndProtocolsMapping. It takes the first tuple whose
        /// internal and external strings (Item2 and Item4) equal the given names and casts that
        /// tuple's project to T. Building the table constructs one instance of every mapped project
        /// on each call. The cast throws InvalidCastException when the matched instance is not a T.
        /// </summary>
        private T GetProject<T>(string intName, string extName, bool initializeForm = true) where T : Project
        {
            var protocols = new KeyValuePair<string, string>(intName, extName);

            var project = (T)projectsAndProtocolsMapping(initializeForm)
                                                    .FirstOrDefault(o => o.Item2 == protocols.Key
                                                    && o.Item4 == protocols.Value).Item1;
            return project;
        }

        /// <summary>
        /// Each tuple holds a freshly built project, the internal name key, its Internal_Protocol,
        /// the external name key and its External_Protocol. Lookups take the first match, so list
        /// order decides which entry wins for a repeated key pair. The router project appears
        /// twice: under BACnet Router with Dummy, and under BACnet Server with BACnet Router, so
        /// both pairs resolve to it.
        /// </summary>
        private List<Tuple<Project, string, Internal_Protocol, string, External_Protocol>> projectsAndProtocolsMapping(bool initializeForm = true)
        {
            var _projectProtocolMapping = new List<Tuple<Project, string, Internal_Protocol, string, External_Protocol>>
            {
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacNetKnx(Internal_Protocol.BACNET, External_Protocol.KNX, initializeForm), "BACnet Server", Internal_Protocol.BACNET, "KNX", External_Protocol.KNX),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacnetMbm(Internal_Protocol.BACNET, External_Protocol.MBM, initializeForm), "BACnet Server", Internal_Protocol.BACNET,"Modbus Master", External_Protocol.MBM),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacnetMbus(Internal_Protocol.BACNET, External_Protocol.MBUS, initializeForm), "BACnet Server",Internal_Protocol.BACNET,  "M-Bus", External_Protocol.MBUS),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacnetFj(Internal_Protocol.BACNET, External_Protocol.FUJITSU, initializeForm), "BACnet Server",Internal_Protocol.BACNET, "Fujitsu VRF", External_Protocol.FUJITSU),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacnetSm(Internal_Protocol.BACNET, External_Protocol.SM, initializeForm), "BACnet Server", Internal_Protocol.BACNET, "Samsung NASA", External_Protocol.SM),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacnetDali(Internal_Protocol.BACNET, External_Protocol.DALI, initializeForm), "BACnet Server", Internal_Protocol.BACNET, "DALI", External_Protocol.DALI),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacnetHs(Internal_Protocol.BACNET, External_Protocol.HISENSE, initializeForm), "BACnet Server",Internal_Protocol.BACNET,  "Hisense", External_Protocol.HISENSE),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacnetHs(Internal_Protocol.BACNET, External_Protocol.HITACHI, initializeForm), "BACnet Server", Internal_Protocol.BACNET, "Hitachi", External_Protocol.HITACHI),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacnetPrt(Internal_Protocol.BACNET, External_Protocol.PROFINET, initializeForm), "BACnet Server",Internal_Protocol.BACNET, "PROFINET", External_Protocol.PROFINET),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacnetLon(Internal_Protocol.BACNET, External_Protocol.LON, initializeForm), "BACnet Server", Internal_Protocol.BACNET, "LON", External_Protocol.LON),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBACnetPA(Internal_Protocol.BACNET, External_Protocol.PA, initializeForm), "BACnet Server", Internal_Protocol.BACNET, "Panasonic", External_Protocol.PA),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBACnetMD(Internal_Protocol.BACNET, External_Protocol.MD, initializeForm), "BACnet Server", Internal_Protocol.BACNET, "Midea", External_Protocol.MD),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, initializeForm), "KNX",Internal_Protocol.KNX,  "Modbus Master", External_Protocol.MBM),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectKnxMe(Internal_Protocol.KNX_HVAC, External_Protocol.ME, initializeForm), "KNX",Internal_Protocol.KNX_HVAC,  "Mitsubishi Electric", External_Protocol.ME),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectKnxSm(Internal_Protocol.KNX_HVAC, External_Protocol.SM, initializeForm), "KNX",Internal_Protocol.KNX_HVAC, "Samsung NASA", External_Protocol.SM),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectKnxHs(Internal_Protocol.KNX_HVAC, External_Protocol.HISENSE, initializeForm), "KNX",Internal_Protocol.KNX_HVAC, "Hisense", External_Protocol.HISENSE),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectKnxHs(Internal_Protocol.KNX_HVAC, External_Protocol.HITACHI, initializeForm), "KNX",Internal_Protocol.KNX_HVAC, "Hitachi", External_Protocol.HITACHI),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectKnxBacnet(Internal_Protocol.KNX, External_Protocol.BACNET, initializeForm), "KNX",Internal_Protocol.KNX, "BACnet Client", External_Protocol.BACNET),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectKnxMbus(Internal_Protocol.KNX, External_Protocol.MBUS, initializeForm), "KNX",Internal_Protocol.KNX,  "M-Bus", External_Protocol.MBUS),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectKnxDali(Internal_Protocol.KNX, External_Protocol.DALI, initializeForm), "KNX",Internal_Protocol.KNX,  "DALI", External_Protocol.DALI),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectKnxFj(Internal_Protocol.KNX_HVAC, External_Protocol.FUJITSU, initializeForm), "KNX",Internal_Protocol.KNX_HVAC,  "Fujitsu VRF", External_Protocol.FUJITSU),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectKnxPA(Internal_Protocol.KNX_HVAC, External_Protocol.PA, initializeForm), "KNX",Internal_Protocol.KNX,  "Panasonic", External_Protocol.PA),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectMBSKNX(Internal_Protocol.MBS, External_Protocol.KNX, initializeForm), "Modbus Slave",Internal_Protocol.MBS, "KNX", External_Protocol.KNX),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectMbsMe(Internal_Protocol.MBS, External_Protocol.ME, initializeForm), "Modbus Slave", Internal_Protocol.MBS,"Mitsubishi Electric", External_Protocol.ME),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectMbsMbus(Internal_Protocol.MBS, External_Protocol.MBUS, initializeForm), "Modbus Slave", Internal_Protocol.MBS,"M-Bus", External_Protocol.MBUS),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectMbsDali(Internal_Protocol.MBS, External_Protocol.DALI, initializeForm), "Modbus Slave", Internal_Protocol.MBS,"DALI", External_Protocol.DALI),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectMbsSm(Internal_Protocol.MBS, External_Protocol.SM, initializeForm), "Modbus Slave", Internal_Protocol.MBS, "Samsung NASA", External_Protocol.SM),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectMbsHs(Internal_Protocol.MBS, External_Protocol.HISENSE, initializeForm), "Modbus Slave", Internal_Protocol.MBS,"Hisense", External_Protocol.HISENSE),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectMbsHs(Internal_Protocol.MBS, External_Protocol.HITACHI, initializeForm), "Modbus Slave",Internal_Protocol.MBS, "Hitachi", External_Protocol.HITACHI),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectMbsBacnet(Internal_Protocol.MBS, External_Protocol.BACNET, initializeForm), "Modbus Slave",Internal_Protocol.MBS,  "BACnet Client", External_Protocol.BACNET),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectMBSPA(Internal_Protocol.MBS, External_Protocol.PA, initializeForm), "Modbus Slave",Internal_Protocol.MBS, "Panasonic", External_Protocol.PA),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectMbsFj(Internal_Protocol.MBS, External_Protocol.FUJITSU, initializeForm), "Modbus Slave", Internal_Protocol.MBS,"Fujitsu VRF", External_Protocol.FUJITSU),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectAsciiBacnet(Internal_Protocol.ASCII, External_Protocol.BACNET, initializeForm), "ASCII", Internal_Protocol.ASCII,"BACnet Client", External_Protocol.BACNET),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectAsciiKnx(initializeForm), "ASCII",Internal_Protocol.ASCII, "KNX", External_Protocol.KNX),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacNetRouter(Internal_Protocol.BACNETROUTER, External_Protocol.DUMMY, initializeForm), "BACnet Router",Internal_Protocol.BACNETROUTER, "Dummy", External_Protocol.DUMMY),
                new Tuple<Project, string, Internal_Protocol, string, External_Protocol>(
                    new ProjectBacNetRouter(Internal_Protocol.BACNETROUTER, External_Protocol.DUMMY, initializeForm), "BACnet Server",Internal_Protocol.BACNETROUTER, "BACnet Router", External_Protocol.DUMMY),
            };
            // Every call returns a new list with new instances; nothing is cached between calls.
            return _projectProtocolMapping;
        }

        /// <summary>
        /// Public wrapper over the non-generic GetProject, used by InitializeProject. Exceptions
        /// from the chosen constructor are logged and turned into INVALID_PROJECT with a null
        /// result. An unmatched pair also yields null, but with error OK, so callers must test the
        /// returned value and not only error.
        /// </summary>
        public Project InitializeDefaultproject(string _internalName, string _externalName, out Project_Error error, bool initializeForm = true)
        {
            error = Project_Error.OK;
            try
            {
                return GetProject(_internalName, _externalName, initializeForm);
            }
            catch (Exception exception)
            {
                JalvirixLog.WriteError(exception);
                error = Project_Error.INVALID_PROJECT;
                return null;
            }
        }
        /// <summary>
        /// Parse iBOX values from XML
        /// </summary>
        /// <param name="xmlNode">XMLNode</param>
        private void ParseIBOXValuesFromXML(XmlNode xmlNode)
        {
            // Name, IP, NetMask, Gateway, DHCP and Pwd must all exist, or a NullReferenceException
            // reaches the IBOX step. DHCP must be text Convert.ToBoolean accepts, such as True or
            // false in any case.
            _project.ConfigName = xmlNode.Attributes["Name"].Value;
            _project.ConfigIP = xmlNode.Attributes["IP"].Value;
            _project.ConfigNetMask = xmlNode.Attributes["NetMask"].Value;
            _project.ConfigGateway = xmlNode.Attributes["Gateway"].Value;
            _project.ConfigDHCP = Convert.ToBoolean(xmlNode.Attributes["DHCP"].Value);
            _project.ConfigPwd = xmlNode.Attributes["Pwd"].Value;
            // The attribute holds the integer value of Extra_Protocol. The cast does not check
            // that the number is a defined member, so any integer is stored as given. A missing
            // attribute selects NONE.
            if (xmlNode.Attributes["ExtraProtocol"] != null)
            {
                _project.ExtraProtocol = (Extra_Protocol)Convert.ToInt32(xmlNode.Attributes["ExtraProtocol"].Value);
            }
            else
                _project.ExtraProtocol=Extra_Protocol.NONE;

            // Child elements are found by name with SelectSingleNode, which gives null when the
            // child is absent; what each helper does with null is up to JalvirixXML. Operations
            // and filters are written through out arguments straight into the project's fields.
            // Remapping parsing receives the existing mRemappings instance rather than a new one.
            JalvirixXML.ParseConversionsFromXML(xmlNode.SelectSingleNode("Conversions"), out _project.mOperations, out _project.mFilters);
            JalvirixXML.ParseRemappingFromXML(xmlNode.SelectSingleNode("RemapLUTs"), _project.mRemappings);
            _project.usbConfig = JalvirixXML.ParseUSBConfigFromXML(xmlNode.SelectSingleNode("USBConfig"));
        }
        private bool ParseHeaderValuesFromXML(XmlNode xmlNode, out Project_Error err)
        {
            // A header with no attributes at all fails at once with INVALID_PROJECT. A header
            // missing only some required attributes throws instead, and the caller maps that to
            // INVALID_PROJECT as well.
            if (xmlNode.Attributes == null || xmlNode.Attributes.Count <= 0)
            {
                err = Project_Error.INVALID_PROJECT;
                return false;
            }
            _project.HeaderDescription = xmlNode.Attributes["Description"].Value;
            // Version parsing needs two to four numeric parts, so a value like "1.2" parses but
            // "1" or plain text throws.
            _project.HeaderVersion = new Version(xmlNode.Attributes["Version"].Value.ToString());
            _project.HeaderCompVersion = new Version(xmlNode.Attributes["CompatibilityVersion"].Value.ToString());
            _project.CreationVersion = new Version(JalvirixXML.GetAttributeWithDefault(xmlNode, "CreationVersion", "0.0.0.0"));
            if (_project.CreationVersion == new Version("0.0.0.0"))
            {
                _project.CreationVersion = new Version(JalvirixUtils.VersioningUtils.GetSWVersion());
            }
            // TimeStamp is required. The value -1 is shown as a dash; any other text is stored as
            // it is.
            if (xmlNode.Attributes["TimeStamp"].Value != "-1")
            {
                _project.HeaderTimestamp = xmlNode.Attributes["TimeStamp"].Value;
            }
            else
            {
                _project.HeaderTimestamp = "-";
            }
            _project.HeaderEndianess = Convert.ToBoolean(xmlNode.Attributes["Endianess"].Value);
            // LicenseMode must be an integer string, or Convert.ToInt32 throws a FormatException.
            _project.HeaderLicenseMode = Convert.ToInt32(xmlNode.Attributes["LicenseMode"].Value);
            if (xmlNode.Attributes["CompatibilityID"] != null)
            {
                _project.HeaderCompatibilityID = xmlNode.Attributes["CompatibilityID"].Value.ToString();
            }
            else
            {
                // When CompatibilityID is absent, the header value defaults to the string "0".
                _project.HeaderCompatibilityID = "0";
            }
            var mapsVersion = JalvirixUtils.VersioningUtils.GetSWVersion();
            if (_project.HeaderVersion == new Version("0.0.0.0"))
            {
                err = Project_Error.OK;
            }
            else
            {
                var mapsVersionComparable = new Version(mapsVersion);
                if (_project.HeaderVersion > mapsVersionComparable)
                {
                    JalvirixLog.WriteAction(ActionKind.Fail, ActionType.Project, new[] { "Checking projectVersion", string.Format("Project version: {0}", _project.HeaderVersion.ToString()), string.Format("MAPS version: {0}", mapsVersion) }, Environment.NewLine);
                    err = Project_Error.VERSION;
                    return false;
                }
                err = Project_Error.OK;
            }
            return true;
        }
        /// <summary>
        /// Performs the same attribute reads as the overload below but writes into the given
        /// project instead of _project.
        /// </summary>
        private void ParseConnectionValuesFromXML(XmlNode xmlNode, Project project)
        {
            project.ConnectionPort = xmlNode.Attributes["Port"].Value;
            project.ConnectionPwd = xmlNode.Attributes["Pwd"].Value;
            project.ConnectionDevice = xmlNode.Attributes["Device"].Value;
            project.ConnectionUSB = Convert.ToBoolean(xmlNode.Attributes["isUSB"].Value);
        }

        /// <summary>
        /// Used by the Connection step. Port, Pwd, Device and isUSB are required. isUSB goes
        /// through Convert.ToBoolean, which accepts only True or False in any case, so other text
        /// throws and becomes INVALID_PROJECT in the caller.
        /// </summary>
        private void ParseConnectionValuesFromXML(XmlNode xmlNode)
        {
            _project.ConnectionPort = xmlNode.Attributes["Port"].Value;
            _project.ConnectionPwd = xmlNode.Attributes["Pwd"].Value;
            _project.ConnectionDevice = xmlNode.Attributes["Device"].Value;
            _project.ConnectionUSB = Convert.ToBoolean(xmlNode.Attributes["isUSB"].Value);
        }
        #endregion
    }
    #endregion Methods
}
