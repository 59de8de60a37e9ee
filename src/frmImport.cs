using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Forms;
using QuameTix.JalvirixUtils;
using QuameTix.Projects;

namespace QuameTix
{
    /// <summary>
    /// Import of signals into the open project: the Signals sheet of a workbook the program
    /// exported (JalvirixExcel) is read into dgv_excel (ExcelParser), each row checked by the
    /// project, and OK hands the table to the main window. dgv_knxESF and dgv_knxPROJ hold the
    /// group addresses of a KNX list when one is imported, with the naming options the main window
    /// passes on.
    /// </summary>
    public class frmImport : MetroForm
    {
        private readonly GalneVan _project;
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
        private Button b_ok;
        private Button b_cancel;
        private Label l_file;
        private Label l_result;

        public frmImport(DataGridView signals, string internalPrefix, string externalPrefix, GalneVan project)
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
            l_file = new Label { Name = "l_file", Location = new Point(130, 76), Size = new Size(620, 20), AutoEllipsis = true };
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
            b_ok.Click += (s, e) => { DialogResult = DialogResult.OK; Close(); };
            b_cancel.Click += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };

            Name = "frmImport";
            Text = "Import signals";
            ClientSize = new Size(770, 530);
            Controls.AddRange(new Control[] { b_browse, l_file, rb_replace, rb_addAtTheEnd, dgv_excel, l_result, b_ok, b_cancel });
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
