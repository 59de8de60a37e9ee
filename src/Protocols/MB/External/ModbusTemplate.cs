using QuameTix.JalvirixUtils;
using QuameTix.Projects;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.MB.External
{
    public enum Modbus_Template_Error
    {
        OK,
        LOAD,
        PROTOCOL,
        COLUMNS,
        ROWS
    }

    /// <summary>
    /// A Modbus device with its signals, kept in a file to be added to other projects. The file
    /// holds, under a "ModbusTemplate" root, the conversions and the internal and external
    /// protocol sections of a project of the same protocol pair that has only that device, on the
    /// serial line. Loading parses them into such a project (Project), whose grid rows the
    /// template dialog shows and edits.
    /// </summary>
    public class ModbusTemplate
    {
        public const string ROOT_NAME = "ModbusTemplate";

        private List<DataGridViewRow> _rows;

        public Project Project { get; private set; }
        public ExternalMbm External { get; private set; }
        public MbmDevice MBMDevice { get; set; }
        public int AuthorOEM { get; set; }
        public bool Initialized { get; set; }
        public bool ImportDisabled { get; set; }

        public ModbusTemplate()
        {
            MBMDevice = new MbmDevice();
            _rows = new List<DataGridViewRow>();
        }

        /// <summary>
        /// A project of the pair the template belongs to, without forms.
        /// </summary>
        internal static Project CreateProject(Internal_Protocol internalProtocol)
        {
            if (internalProtocol == Internal_Protocol.KNX)
            {
                return new ProjectKnxMbm(Internal_Protocol.KNX, External_Protocol.MBM, false);
            }
            return new ProjectBacnetMbm(Internal_Protocol.BACNET, External_Protocol.MBM, false);
        }

        private static ExternalMbm GetExternal(Project project)
        {
            ProjectKnxMbm knxProject = project as ProjectKnxMbm;
            return knxProject != null ? knxProject.mExternal : ((ProjectBacnetMbm)project).mExternal;
        }

        /// <summary>
        /// Writes templateProject, which holds only the template's device, to filePath.
        /// </summary>
        public static bool Save(string filePath, Project templateProject, Internal_Protocol internalProtocol)
        {
            try
            {
                XmlDocument xDoc = new XmlDocument();
                XmlElement root = xDoc.CreateElement(ROOT_NAME);
                root.SetAttribute("InternalProtocol", internalProtocol.ToString());
                root.SetAttribute("AuthorOEM", ((int)JalvirixOem.Code).ToString());
                xDoc.AppendChild(root);
                root.AppendChild(JalvirixXML.GetConversionsNode(xDoc, templateProject.mFilters, templateProject.mOperations));
                XmlElement node = xDoc.CreateElement("InternalProtocol");
                root.AppendChild(templateProject.GetInternalXMLNode(ref node, xDoc));
                node = xDoc.CreateElement("ExternalProtocol");
                root.AppendChild(templateProject.GetExternalXMLNode(ref node, xDoc));
                xDoc.Save(filePath);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Reads a template file written for internalProtocol. initialize marks the template ready
        /// to be added once loaded.
        /// </summary>
        public bool Load(string filePath, Internal_Protocol internalProtocol, out Modbus_Template_Error error, bool initialize)
        {
            error = Modbus_Template_Error.LOAD;
            Initialized = false;
            try
            {
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.Load(filePath);
                XmlNode root = xDoc.SelectSingleNode(ROOT_NAME);
                if (root == null)
                {
                    return false;
                }
                if (root.Attributes["InternalProtocol"].Value != internalProtocol.ToString())
                {
                    error = Modbus_Template_Error.PROTOCOL;
                    return false;
                }
                Project project = CreateProject(internalProtocol);
                JalvirixXML.ParseConversionsFromXML(root.SelectSingleNode("Conversions"), out project.mOperations, out project.mFilters);
                project.ParseInternalProtocol(root.SelectSingleNode("InternalProtocol"));
                project.ParseExternalProtocol(root.SelectSingleNode("ExternalProtocol"));
                ExternalMbm external = GetExternal(project);
                if (external._rtuDevices.Count != 1)
                {
                    return false;
                }
                Project = project;
                External = external;
                MBMDevice = new MbmDevice(external._rtuDevices[0]);
                AuthorOEM = Convert.ToInt32(root.Attributes["AuthorOEM"].Value);
                Initialized = initialize;
                error = Modbus_Template_Error.OK;
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        public void PopulateTemplateColumns(ref List<DataGridViewColumn> columns, out Modbus_Template_Error error)
        {
            columns = new List<DataGridViewColumn>();
            error = Modbus_Template_Error.COLUMNS;
            if (Project == null)
            {
                return;
            }
            columns.AddRange(Project.GetInternalColumnHeaders());
            columns.AddRange(Project.GetExternalColumnHeaders());
            columns.AddRange(Project.GetSpecificColumnHeaders());
            error = Modbus_Template_Error.OK;
        }

        public void PopulateTemplateTable(ref List<DataGridViewRow> rows, out Modbus_Template_Error error)
        {
            rows = new List<DataGridViewRow>();
            error = Modbus_Template_Error.ROWS;
            if (Project == null || !Project.PopulateSignalsGridView(out List<DataGridViewRow> projectRows, out string errorMessage))
            {
                return;
            }
            _rows = projectRows;
            rows = projectRows;
            error = Modbus_Template_Error.OK;
        }

        public bool InternalVisibleColumn(int index)
        {
            return index == 1 || Project.GetListVisibleCols().Contains(index);
        }

        public bool ExternalVisibleColumn(int index)
        {
            return Project.GetListVisibleCols().Contains(index + Project.GetInternalColumnHeaders().Count);
        }

        /// <summary>
        /// Enables or disables signal index of the template.
        /// </summary>
        public void ModifyEnabledObjStatus(int index, bool enabled)
        {
            _rows[index].Cells[1].Value = enabled;
            Project.UpdateObjectsFromRowInfo(_rows[index], index);
        }

        /// <summary>
        /// BACnet object names must be unique in the gateway, so the device name is put in front
        /// of the name of signal index, "&lt;device&gt;_&lt;name&gt;"; a name longer than 64 characters
        /// is cut, and askTruncateName is then set. KNX objects keep their names.
        /// </summary>
        public void ModifyNameObj(int index, ref bool askTruncateName)
        {
            ProjectBacnetMbm bacnetProject = Project as ProjectBacnetMbm;
            if (bacnetProject != null)
            {
                bacnetProject.PrefixObjectName(index, MBMDevice.Name, ref askTruncateName);
            }
        }

        /// <summary>
        /// Indexes of the template signals to add: the enabled ones, or all of them with
        /// ImportDisabled.
        /// </summary>
        public List<int> GetImportedObjects(Func<int, bool> isEnabled)
        {
            return Enumerable.Range(0, External._mbmObjects.Count).Where(i => ImportDisabled || isEnabled(i)).ToList();
        }
    }
}
