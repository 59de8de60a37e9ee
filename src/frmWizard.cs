/*
 * Lists project templates read from the XML files in the templates folder beside the entry
 * executable and lets the user pick one, narrowing the grid by typed order-code text and by one
 * internal-protocol toggle button at a time. On load, each file becomes a TemplateProject in
 * _templates, and LoadTemplates copies the eligible ones into the grid, revealing the button of
 * each protocol that got rows. Typing or toggling a button runs ApplyFilter, which hides, shows,
 * removes or adds rows through CheckRow, HideAll and LoadInternalProjects. The internalProtocol
 * field is the shared protocol filter. Selection changes raise EnableNextButton, and a
 * double-click raises CreateProject.
 */
namespace QuameTix
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Xml;
    using System.Linq;
    using QuameTix.Common_classes;
    using System.IO;
    using QuameTix.Common_classes.Models;

    public partial class frmWizard : Form
    {
        /// <summary>
        /// Holds every parsed template, including ones never put in the grid; ApplyFilter searches
        /// it for an exact order-code match.
        /// </summary>
        private List<TemplateProject> _templates;
        /// <summary>
        /// Set by the first accepted double-click so later double-clicks do not raise CreateProject
        /// again; nothing in this class sets it back to false.
        /// </summary>
        public bool isCreating = false;
        /// <summary>
        /// Grid column positions, matching the cell order built in LoadInternalProjects: name,
        /// internal protocol, external protocol, description, order code.
        /// </summary>
        private const int INDEX_COL_ORDERCODE = 4;
        private const int INDEX_COL_INTERNAL = 1;
        /// <summary>
        /// Order codes with this suffix are left out of the initial list and appear only when the
        /// user types the whole code.
        /// </summary>
        private const string PROJECT_CODE_END = "TT";
        /// <summary>
        /// Empty means no protocol filter; otherwise CheckRow hides every row whose
        /// internal-protocol cell is not exactly equal to this text.
        /// </summary>
        public string internalProtocol = "";
        public List<string> externalProtocols = new List<string>();

        /// <summary>
        /// Raised with a boxed bool as sender, true when the grid has a selected cell.
        /// </summary>
        public event EventHandler EnableNextButton;
        public event EventHandler CreateProject;

        public frmWizard() => this.InitializeComponent();

        private void SetOEMResources()
        {
            // Replaces the designer's fixed selection colour in both the row and default cell
            // styles with the OEM colour.
            this.dgv_templates.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            this.dgv_templates.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
        }

        private void frmWizard_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();
            SetOEMResources();
            // Rebuilt on each load; grid order comes later from the protocol sequence in
            // LoadTemplates, not from file order.
            _templates = new List<TemplateProject>();
            var files = Directory.GetFiles(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\templates\\");
            foreach (var file in files)
            {
                LoadTemplateInformation(file);
            }
            LoadTemplates();
            // Puts the caret in the filter box so typing filters at once.
            tb_filter.Focus();
        }

        private void b_internalBAC_Click(object sender, EventArgs e)
        {
            var pressedInternal = (Button)sender;

            // The border width is the toggle state: 0 means off. Turning on sets the filter before
            // SelectThisInternal so ApplyFilter sees it, then marks this button; turning off
            // clears the filter and refilters by text only. Only "BACnet Server" is set, so rows
            // whose protocol cell reads "BACnet Router" are hidden while this is on.
            if (b_internalBAC.FlatAppearance.BorderSize == 0)
            {
                internalProtocol = "BACnet Server";
                SelectThisInternal(pressedInternal.Name);
                b_internalBAC.FlatAppearance.BorderSize = 2;
                b_internalBAC.FlatAppearance.BorderColor = JalvirixOem.CorporativeColor;
            }
            else
            {
                internalProtocol = "";
                b_internalBAC.FlatAppearance.BorderSize = 0;
                ApplyFilter(tb_filter.Text);
            }

        }

        private void b_internalMBS_Click(object sender, EventArgs e)
        {
            var pressedInternal = (Button)sender;

            // Same toggle as the BACnet button, using "Modbus Slave".
            if (b_internalMBS.FlatAppearance.BorderSize == 0)
            {
                internalProtocol = "Modbus Slave";
                SelectThisInternal(pressedInternal.Name);
                b_internalMBS.FlatAppearance.BorderSize = 2;
                b_internalMBS.FlatAppearance.BorderColor = JalvirixOem.CorporativeColor;
            }
            else
            {
                internalProtocol = "";
                b_internalMBS.FlatAppearance.BorderSize = 0;
                ApplyFilter(tb_filter.Text);
            }
        }

        private void b_internalKNX_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;

            // Same toggle as the BACnet button, using "KNX".
            if (b_internalKNX.FlatAppearance.BorderSize == 0)
            {
                internalProtocol = "KNX";
                SelectThisInternal(b.Name);
                b_internalKNX.FlatAppearance.BorderSize = 2;
                b_internalKNX.FlatAppearance.BorderColor = JalvirixOem.CorporativeColor;
            }
            else
            {
                internalProtocol = "";
                b_internalKNX.FlatAppearance.BorderSize = 0;
                ApplyFilter(tb_filter.Text);
            }
        }

        private void b_internalASCII_Click(object sender, EventArgs e)
        {
            Button b = (Button)sender;

            // Same toggle as the BACnet button, using "ASCII".
            if (b_internalASCII.FlatAppearance.BorderSize == 0)
            {
                internalProtocol = "ASCII";
                SelectThisInternal(b.Name);
                b_internalASCII.FlatAppearance.BorderSize = 2;
                b_internalASCII.FlatAppearance.BorderColor = JalvirixOem.CorporativeColor;
            }
            else
            {
                internalProtocol = "";
                b_internalASCII.FlatAppearance.BorderSize = 0;
                ApplyFilter(tb_filter.Text);
            }
        }

        /// <summary>
        /// Refilters with the current text, then clears the border of every other control in
        /// p_Internal; the cast expects all its children to be buttons. The caller marks the
        /// pressed button afterwards.
        /// </summary>
        private void SelectThisInternal(string controlName)
        {
            ApplyFilter(tb_filter.Text);
            foreach (System.Windows.Forms.Control c in p_Internal.Controls)
            {
                if (c.Name != controlName)
                {
                    var tempButton = (Button)c;
                    tempButton.FlatAppearance.BorderSize = 0;
                }
            }
        }

        /// <summary>
        /// Adds a grid row for each template whose internal protocol equals either argument, whose
        /// OEM codes accept the current OEM and whose order code does not end in the suffix.
        /// </summary>
        private void LoadProtocolProjects(string protocolFilter, string protocolExtraFilter = "")
        {
            foreach (var tmp in _templates)
            {
                if (tmp.InternalProtocol == protocolFilter || tmp.InternalProtocol == protocolExtraFilter)
                {
                    if (tmp.OemCodeSupported(JalvirixOem.Code))
                    {
                        if (!tmp.OrderCode.ToUpper().EndsWith(PROJECT_CODE_END))
                        {
                            dgv_templates.Rows.Add(tmp.GetTemplateRow());
                            SetVisibleButton(tmp.InternalProtocol);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The call order fixes the grid order: BACnet server and router, then KNX, Modbus, ASCII.
        /// </summary>
        private void LoadTemplates()
        {
            LoadProtocolProjects("BACnet Server", "BACnet Router");
            LoadProtocolProjects("KNX");
            LoadProtocolProjects("Modbus Slave");
            LoadProtocolProjects("ASCII");
        }

        /// <summary>
        /// A button becomes visible only once a row of its protocol is added; other values, such as
        /// "BACnet Router", change nothing.
        /// </summary>
        private void SetVisibleButton(string internalProtocol)
        {
            switch (internalProtocol)
            {
                case "BACnet Server":
                    b_internalBAC.Visible = true;
                    break;
                case "KNX":
                    b_internalKNX.Visible = true;
                    break;
                case "Modbus Slave":
                    b_internalMBS.Visible = true;
                    break;
                case "ASCII":
                    b_internalASCII.Visible = true;
                    break;
            }
        }

        private void LoadTemplateInformation(string fileName)
        {
            XmlDocument xmlFile = new XmlDocument();
            xmlFile.Load(fileName);
            // Reads the root "Project" element; SelectSingleNode returns null when it is absent.
            XmlNode project = xmlFile.SelectSingleNode("Project");
            _templates.Add(new TemplateProject(project, fileName));
        }

        /// <summary>
        /// Runs on every row state change, so selecting and clearing rows both refresh the Next
        /// button.
        /// </summary>
        private void dgv_templates_RowStateChanged(object sender, DataGridViewRowStateChangedEventArgs e)
        {
            EventHandler nextButtonEnabled = EnableNextButton;
            if (dgv_templates.SelectedCells.Count > 0)
                nextButtonEnabled(true, e);
            else
                nextButtonEnabled(false, e);
        }

        private void dgv_templates_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!isCreating)
            {
                // Index -1 means a header was clicked. isCreating is set before the selection
                // check, so even a double-click with no selection blocks later ones.
                if (e.RowIndex != -1 && e.ColumnIndex != -1)
                {
                    isCreating = true;
                    EventHandler createProject = CreateProject;
                    if (dgv_templates.SelectedCells.Count > 0)
                        createProject(sender, e);
                }
            }
        }

        private void tb_filter_TextChanged(object sender, EventArgs e)
        {
            ApplyFilter(tb_filter.Text);
        }


        /// <summary>
        /// Rows are walked from the last index down because CheckRow may remove row i, which would
        /// shift later rows in a forward loop; going down also leaves firstRowVisible at the lowest
        /// matching index. An exact code match in the grid switches to HideAll and stops. If
        /// nothing in the grid matched exactly but a template with the suffix has exactly the typed
        /// code, its row is added. Example: typing "ab" becomes "AB", and a row "XAB1" stays
        /// visible and can be selected. An empty filter matches every code.
        /// </summary>
        private void ApplyFilter(string templateString)
        {
            var firstRowVisible = -1;
            templateString = templateString.ToUpper();
            for (var i = dgv_templates.Rows.Count - 1; i >= 0; i--)
            {
                var orderCode = dgv_templates.Rows[i].Cells[INDEX_COL_ORDERCODE].Value.ToString().ToUpper();
                if (orderCode.Equals(templateString))
                {
                    HideAll(templateString);
                    return;
                }
                CheckRow(orderCode, templateString, i, ref firstRowVisible);
            }

            var lastParentIndex = _templates.FindIndex(x => x.OrderCode.ToUpper().Equals(templateString));
            if (templateString.EndsWith(PROJECT_CODE_END) && lastParentIndex > -1)
                LoadInternalProjects(_templates[lastParentIndex]);
            else if (firstRowVisible > -1)
                dgv_templates.Rows[firstRowVisible].Selected = true;
            else
                dgv_templates.ClearSelection();
        }

        /// <summary>
        /// The protocol check runs first and returns early, so hidden rows never become
        /// firstRowVisible. Rows that fail CheckOrderCode keep their visibility, except suffix
        /// rows, which are removed. Suffix rows are visible only when the child lookup matches, and
        /// they never become firstRowVisible.
        /// </summary>
        private void CheckRow(string orderCode, string templateString, int i, ref int firstRowVisible)
        {
            var internalProtocol = dgv_templates.Rows[i].Cells[INDEX_COL_INTERNAL].Value.ToString();
            if (!"".Equals(this.internalProtocol))
            {
                if (internalProtocol.Equals(this.internalProtocol))
                {
                    dgv_templates.Rows[i].Visible = true;
                }
                else
                {
                    dgv_templates.Rows[i].Visible = false;
                    return;
                }
            }

            if (JalvirixOem.CheckOrderCode(orderCode))
            {
                if (orderCode.Contains(templateString) && !orderCode.EndsWith(PROJECT_CODE_END))
                {
                    firstRowVisible = i;
                    dgv_templates.Rows[i].Visible = true;
                }
                else
                {
                    if (IsContainedInChilds(orderCode, templateString))
                        dgv_templates.Rows[i].Visible = true;
                    else
                        dgv_templates.Rows[i].Visible = false;
                }
            }
            else
            {
                if (orderCode.EndsWith(PROJECT_CODE_END))
                    dgv_templates.Rows.RemoveAt(i);
            }
        }

        /// <summary>
        /// Takes the first license entry whose upper-cased order code occurs inside the row's code
        /// and checks whether any of its child codes contains the typed text; false when no entry
        /// matches.
        /// </summary>
        private bool IsContainedInChilds(string parentOrderCode, string templateString)
        {
            var allOrderCodes = IntesisLicense.InitializeAllOrderCodes();
            var containsParent = allOrderCodes.Any(x => parentOrderCode.Contains(x.OrderCode.ToUpper()));
            return containsParent && allOrderCodes.Find(x => parentOrderCode.Contains(x.OrderCode.ToUpper())).ChildOrderCodes.Any(x => x.Contains(templateString));
        }

        /// <summary>
        /// Shows and selects only rows whose code equals the typed text exactly; all others are
        /// hidden.
        /// </summary>
        private void HideAll(string templateString)
        {
            for (var i = 0; i < dgv_templates.Rows.Count; i++)
            {
                if (dgv_templates.Rows[i].Cells[INDEX_COL_ORDERCODE].Value.ToString().ToUpper().Equals(templateString))
                {
                    dgv_templates.Rows[i].Visible = true;
                    dgv_templates.Rows[i].Selected = true;
                }
                else
                {
                    dgv_templates.Rows[i].Visible = false;
                }
            }
        }

        private void LoadInternalProjects(TemplateProject tmp)
        {
            // Cells follow the grid's column order so INDEX_COL_INTERNAL and INDEX_COL_ORDERCODE
            // read the right values.
            var row = new DataGridViewRow();

            DataGridViewCell cell = new DataGridViewTextBoxCell { Value = tmp.TemplateName };
            row.Cells.Add(cell);

            cell = new DataGridViewTextBoxCell() { Value = tmp.InternalProtocol };
            row.Cells.Add(cell);

            cell = new DataGridViewTextBoxCell() { Value = tmp.ExternalProtocol };
            row.Cells.Add(cell);

            cell = new DataGridViewTextBoxCell() { Value = tmp.Description };
            row.Cells.Add(cell);

            cell = new DataGridViewTextBoxCell() { Value = tmp.OrderCode };
            row.Cells.Add(cell);


            // The row is added only when the current OEM code is listed; break keeps a duplicated
            // code from adding it twice.
            foreach (int oemCode in tmp.OemCodes)
            {
                if (oemCode == (int)JalvirixOem.Code)
                {
                    dgv_templates.Rows.Add(row);
                    SetVisibleButton(tmp.InternalProtocol);
                    break;
                }
            }
        }
    }
}
