using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
using QuameTix.JalvirixUtils;
using QuameTix.Projects;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.External;

namespace QuameTix
{
    /// <summary>
    /// Import of signals into the open project: the Signals sheet of a workbook the program
    /// exported (JalvirixExcel) is read into dgv_excel (ExcelParser), each row checked by the
    /// project, and OK hands the table to the main window. dgv_knxESF and dgv_knxPROJ hold the
    /// group addresses of a KNX list when one is imported (an ESF file or an ETS project, offered
    /// when the external protocol is KNX and the internal one is a BACnet or Modbus server,
    /// IBProtocol), with the naming options the main window passes on.
    /// </summary>
    public class frmImport : MetroForm
    {
        private readonly Project _project;
        private readonly DataGridView _signals;
        private readonly string _internalPrefix;
        private readonly string _externalPrefix;

        public DataGridView dgv_excel;
        public DataGridView dgv_knxESF;
        public DataGridView dgv_knxPROJ;
        public RadioButton rb_addAtTheEnd;
        public RadioButton rb_replace;
        public int exportMode;
        public bool useGPName;
        public bool useGSName;
        public bool useGAName = true;
        public bool useObjectName;
        public string separator = " ";

        private Button b_browse;
        private Button b_browseEsf;
        private Button b_browseKnxProj;
        private FlowLayoutPanel p_knxNames;
        private CheckBox cb_useGPName;
        private CheckBox cb_useGSName;
        private CheckBox cb_useGAName;
        private CheckBox cb_useObjectName;
        private TextBox tb_separator;
        private Button b_ok;
        private Button b_cancel;
        private Label l_file;
        private Label l_result;

        public frmImport(DataGridView signals, string internalPrefix, string externalPrefix, Project project)
        {
            Owner = Program.GetMainForm();
            _signals = signals;
            _internalPrefix = internalPrefix;
            _externalPrefix = externalPrefix;
            _project = project;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        private void InitializeComponent()
        {
            b_browse = new Button { Name = "b_browse", Text = "Browse...", Location = new Point(20, 70), Size = new Size(100, 28) };
            l_file = new Label { Name = "l_file", Location = new Point(330, 76), Size = new Size(420, 20), AutoEllipsis = true };
            bool knxExternal = _project._externalProtocol == External_Protocol.KNX && Enum.IsDefined(typeof(IBProtocol), _internalPrefix);
            b_browseEsf = new Button { Name = "b_browseEsf", Text = "ESF file...", Location = new Point(125, 70), Size = new Size(95, 28), Visible = knxExternal };
            b_browseKnxProj = new Button { Name = "b_browseKnxProj", Text = "ETS project...", Location = new Point(225, 70), Size = new Size(100, 28), Visible = knxExternal };
            cb_useGPName = new CheckBox { Name = "cb_useGPName", Text = "Main group", AutoSize = true, Checked = useGPName };
            cb_useGSName = new CheckBox { Name = "cb_useGSName", Text = "Middle group", AutoSize = true, Checked = useGSName };
            cb_useGAName = new CheckBox { Name = "cb_useGAName", Text = "Address", AutoSize = true, Checked = useGAName };
            cb_useObjectName = new CheckBox { Name = "cb_useObjectName", Text = "Object", AutoSize = true, Checked = useObjectName };
            tb_separator = new TextBox { Name = "tb_separator", Text = separator, Width = 30 };
            p_knxNames = new FlowLayoutPanel { Name = "p_knxNames", Location = new Point(340, 100), Size = new Size(410, 30), WrapContents = false, Visible = false };
            p_knxNames.Controls.AddRange(new Control[] { new Label { Text = "Names:", AutoSize = true }, cb_useGPName, cb_useGSName, cb_useGAName, cb_useObjectName, tb_separator });
            rb_replace = new RadioButton { Name = "rb_replace", Text = "Replace the signals", Location = new Point(20, 105), AutoSize = true, Checked = true };
            rb_addAtTheEnd = new RadioButton { Name = "rb_addAtTheEnd", Text = "Add at the end", Location = new Point(200, 105), AutoSize = true };
            dgv_excel = new DataGridView
            {
                Name = "dgv_excel", Location = new Point(20, 135), Size = new Size(730, 330),
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                AllowUserToAddRows = false, ReadOnly = true, RowHeadersVisible = false, BackgroundColor = Color.White
            };
            l_result = new Label { Name = "l_result", Location = new Point(20, 475), Size = new Size(520, 40), Anchor = AnchorStyles.Bottom | AnchorStyles.Left };
            b_ok = new Button { Name = "b_ok", Text = "Import", Location = new Point(560, 480), Size = new Size(90, 28), Enabled = false, Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            b_cancel = new Button { Name = "b_cancel", Text = "Cancel", Location = new Point(660, 480), Size = new Size(90, 28), Anchor = AnchorStyles.Bottom | AnchorStyles.Right };
            b_browse.Click += b_browse_Click;
            b_browseEsf.Click += (s, e) => BrowseKnxList(true);
            b_browseKnxProj.Click += (s, e) => BrowseKnxList(false);
            b_ok.Click += (s, e) =>
            {
                useGPName = cb_useGPName.Checked;
                useGSName = cb_useGSName.Checked;
                useGAName = cb_useGAName.Checked;
                useObjectName = cb_useObjectName.Checked;
                separator = tb_separator.Text;
                exportMode = rb_replace.Checked ? 0 : 1;
            };
            b_ok.Click += (s, e) => { DialogResult = DialogResult.OK; Close(); };
            b_cancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };

            Name = "frmImport";
            Text = "Import signals";
            ClientSize = new Size(770, 530);
            Controls.AddRange(new Control[] { b_browse, b_browseEsf, b_browseKnxProj, l_file, rb_replace, rb_addAtTheEnd, p_knxNames, dgv_excel, l_result, b_ok, b_cancel });
            AcceptButton = b_ok;
            CancelButton = b_cancel;
        }

        private void b_browse_Click(object sender, EventArgs e)
        {
            string path = FileUtils.OpenFileDialog(IntesisPaths._PATH_IMPORTFILE, FileUtils.EDialogFilter.Excel, "Open file");
            if (!File.Exists(path))
                return;
            IntesisPaths._PATH_IMPORTFILE = Path.GetDirectoryName(path);
            string message;
            if (!LoadExcel(path, out message))
                MetroMessageBox.Show(this, message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        private void BrowseKnxList(bool isESF)
        {
            string path = isESF
                ? FileUtils.OpenFileDialog(IntesisPaths._PATH_KNXESF, FileUtils.EDialogFilter.KnxEsf, "Open file")
                : FileUtils.OpenFileDialog(IntesisPaths._PATH_KNXPROJ, FileUtils.EDialogFilter.KnxProject, "Open file");
            if (!File.Exists(path))
                return;
            if (isESF)
                IntesisPaths._PATH_KNXESF = Path.GetDirectoryName(path);
            else
                IntesisPaths._PATH_KNXPROJ = Path.GetDirectoryName(path);
            string message;
            if (!LoadKnxList(path, isESF, null, out message))
                MetroMessageBox.Show(this, message, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Reads the group addresses of an ESF file into dgv_knxESF, or of an ETS project into
        /// dgv_knxPROJ, shown in place of the workbook table. An ETS project with a password asks
        /// for it unless password is given. False with the reason when the list cannot be read.
        /// </summary>
        public bool LoadKnxList(string path, bool isESF, string password, out string message)
        {
            message = "";
            l_file.Text = path;
            b_ok.Enabled = false;
            dgv_excel.Rows.Clear();
            dgv_excel.Columns.Clear();
            Controls.Remove(dgv_knxESF);
            Controls.Remove(dgv_knxPROJ);
            dgv_knxESF = null;
            dgv_knxPROJ = null;

            List<DataGridViewRow> rows = null;
            if (isESF)
            {
                Knx_Extract_Rows_Esf_Error error;
                if (!new EsfProjectParser().ExtractRowsFromESFProj(path, _internalPrefix, ref rows, out error))
                {
                    message = "Unable to read the ESF file (" + error + ")";
                    return false;
                }
            }
            else
            {
                KnxProjectParser parser = new KnxProjectParser();
                Knx_Project_Parser_Error error;
                if (parser.InitializeKNXProject(path, out error) && parser.NeedPassword)
                {
                    if (password == null)
                        password = Microsoft.VisualBasic.Interaction.InputBox("Password of the KNX project", Text, "");
                    parser.UnCompressFile(password, out error);
                }
                if (error != Knx_Project_Parser_Error.OK || !parser.LoadKNXProject() || !parser.PopulateKNXObjects())
                {
                    message = "Unable to read the KNX project (" + error + ")";
                    return false;
                }
                rows = parser.ExtractRowsFromKNXProj(_internalPrefix, parser.ExtractGALevel());
            }

            DataGridView grid = new DataGridView
            {
                Name = isESF ? "dgv_knxESF" : "dgv_knxPROJ", Location = dgv_excel.Location, Size = dgv_excel.Size, Anchor = dgv_excel.Anchor,
                AllowUserToAddRows = false, RowHeadersVisible = false, BackgroundColor = Color.White
            };
            grid.Columns.AddRange(EsfProjectParser.CreateImportColumns(!isESF).ToArray());
            grid.Rows.AddRange(rows.ToArray());
            if (isESF)
                dgv_knxESF = grid;
            else
                dgv_knxPROJ = grid;
            Controls.Add(grid);
            grid.BringToFront();
            p_knxNames.Visible = true;
            l_result.Text = rows.Count + " group addresses";
            b_ok.Enabled = rows.Count > 0;
            return true;
        }

        /// <summary>
        /// Reads the workbook into dgv_excel. False with the reason when it is not a signals
        /// workbook of this project's protocols or cannot be read; rows the project refuses are
        /// marked in red and keep Import disabled.
        /// </summary>
        public bool LoadExcel(string path, out string message)
        {
            dgv_excel.Rows.Clear();
            dgv_excel.Columns.Clear();
            b_ok.Enabled = false;
            l_file.Text = path;
            message = "";
            Controls.Remove(dgv_knxESF);
            Controls.Remove(dgv_knxPROJ);
            dgv_knxESF = null;
            dgv_knxPROJ = null;
            p_knxNames.Visible = false;

            Excel_Parser_Error err;
            string internalName = "", externalName = "";
            if (!ExcelParser.GetProtocolsFromHeader(path, out err, ref internalName, ref externalName)
                || internalName != IntesisProtocols.GetProtocolName(_project._internalProtocol)
                || externalName != IntesisProtocols.GetProtocolName(_project._externalProtocol))
            {
                message = Properties.Resources.error_excel_fileHeader;
                return false;
            }

            List<DataGridViewColumn> cols;
            List<DataGridViewRow> rows;
            try
            {
                ExcelParser parser = new ExcelParser(path, _project);
                if (!parser.Parse(out err, out cols, out rows))
                {
                    message = err == Excel_Parser_Error.VERSION
                        ? string.Format(Properties.Resources.message_newerMapsVersion, JalvirixOem.ApplicationName)
                        : Properties.Resources.error_excel_sheet;
                    return false;
                }
                dgv_excel.Columns.AddRange(cols.ToArray());
                dgv_excel.Rows.AddRange(rows.ToArray());

                int refused = 0;
                foreach (DataGridViewRow row in dgv_excel.Rows)
                {
                    RowValidation validation;
                    string rowMessage;
                    if (!parser.CheckRowIntegrity(row, out validation, out rowMessage) && validation != RowValidation.WARNING)
                    {
                        row.DefaultCellStyle.BackColor = Color.FromArgb(255, 163, 110);
                        row.Cells[0].ToolTipText = rowMessage;
                        refused++;
                    }
                }
                l_result.Text = refused == 0 ? dgv_excel.Rows.Count + " signals" : refused + " of " + dgv_excel.Rows.Count + " signals refused";
                b_ok.Enabled = refused == 0 && dgv_excel.Rows.Count > 0;
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                message = Properties.Resources.message_unableImportProject;
                return false;
            }
        }
    }
}
