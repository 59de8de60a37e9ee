using QuameTix.Projects;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.LON.External
{
    /// <summary>
    /// A LON device read from its external interface file (XIF), as the project would add it: its
    /// error signal and one signal for each network variable, held in a project of the pair with
    /// only that device (Project), whose grid rows the template dialog shows and edits.
    /// </summary>
    public class XifTemplate
    {
        private readonly Internal_Protocol _internalProtocol;
        private readonly bool _initializeForm;
        private List<DataGridViewRow> _rows;

        public ProjectBacnetLon Project { get; private set; }
        public LonDevice LONDevice { get; set; }
        public bool Initialized { get; set; }
        public bool ImportDisabled { get; set; }

        /// <summary>
        /// The signals of the template; the first is the device's error signal (SNVT -1).
        /// </summary>
        public List<LonObject> LONObjects
        {
            get { return Project == null ? new List<LonObject>() : Project.mExternal._lonObjects; }
        }

        public XifTemplate(Internal_Protocol internalProtocol, bool initializeForm)
        {
            _internalProtocol = internalProtocol;
            _initializeForm = initializeForm;
            LONDevice = new LonDevice();
            _rows = new List<DataGridViewRow>();
        }

        /// <summary>
        /// Reads the XIF file at filePath as a device named templateName. Only LON projects with
        /// a BACnet server take XIF files. initialize marks the template ready to be added.
        /// </summary>
        public bool Load(string filePath, Internal_Protocol internalProtocol, string templateName, bool initialize)
        {
            Initialized = false;
            List<LonObject> variables = JalvirixLon.ReadXifVariables(filePath);
            if (variables == null || internalProtocol != Internal_Protocol.BACNET)
            {
                return false;
            }
            LonDevice device = JalvirixLon.CreateDefaultDevice(0);
            device.name = templateName;
            ProjectBacnetLon project = new ProjectBacnetLon(internalProtocol, External_Protocol.LON, _initializeForm);
            project.AddDeviceWithVariables(device, variables);
            Project = project;
            LONDevice = device;
            Initialized = initialize;
            return true;
        }

        public List<DataGridViewColumn> PopulateTemplateColumns()
        {
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            if (Project != null)
            {
                columns.AddRange(Project.GetInternalColumnHeaders());
                columns.AddRange(Project.GetExternalColumnHeaders());
                columns.AddRange(Project.GetSpecificColumnHeaders());
            }
            return columns;
        }

        public List<DataGridViewRow> PopulateTemplateTable()
        {
            _rows = new List<DataGridViewRow>();
            if (Project != null && Project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string errorMessage))
            {
                _rows = rows;
            }
            return _rows;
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
        /// of the name of signal index; askTruncateName is set when the name had to be cut.
        /// </summary>
        public void ModifyNameObj(int index, ref bool askTruncateName)
        {
            Project.PrefixObjectName(index, LONDevice.name, ref askTruncateName);
        }

        /// <summary>
        /// Indexes of the template's network variable signals to add: the enabled ones, or all of
        /// them with ImportDisabled.
        /// </summary>
        public List<int> GetImportedObjects()
        {
            return Enumerable.Range(0, LONObjects.Count).Where(i => !LONObjects[i].isVirtual && (ImportDisabled || Project.mInternal.BacObjects[i].Active)).ToList();
        }
    }
}
