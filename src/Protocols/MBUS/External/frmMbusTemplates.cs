/*
 * Lets the user pick an M-BUS device template and review it before it is used. The template comes
 * either from a file whose extension depends on the internal protocol or from the template
 * explorer dialog. LoadTemplate fills the grid from the MbusTemplate created in the constructor.
 * The Paint and CellPainting handlers draw a two-level header: the internal and external tab names
 * sit in the top half, above their column groups. On save, the device name, per-row enabled flags,
 * object names and the import-disabled flag are written back into that same template. The caller
 * then reads InitializedTemplate when DialogResult is OK.
 */
using QuameTix.Projects;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using FileDlgExtenders;
using System.Windows.Forms;
using QuameTix.Protocols;
using QuameTix.Properties;
using System.Reflection;
using System.Xml.Schema;
using System.Xml.Serialization;
using Microsoft.VisualBasic.FileIO;
using ClosedXML.Excel;

namespace QuameTix.Protocols.MBUS.External
{
    public partial class frmMbusTemplates : MetroFramework.Forms.MetroForm
    {
        #region Declarations

        QuameTix.Projects.Project _mProject = null;
        MbusTemplate _template = null;
        List<MbusDevice> _MBUSdevicesList;
        Internal_Protocol _internalProtocol;
        /// <summary>
        /// Set through a ref argument by ModifyNameObj during save and reset on every successful
        /// load; when true, save asks the user to confirm before closing.
        /// </summary>
        bool askTruncateName = false;

        /// <summary>
        /// Returns the template instance created in the constructor, so it is non-null even if
        /// nothing was loaded; only a DialogResult of OK means it was initialized.
        /// </summary>
        public MbusTemplate InitializedTemplate
        {
            get { return _template; }            
        }

        #endregion

        #region Public functions

        private void frmMBUSTemplates_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            // DoubleBuffered is not public on DataGridView, so it is set by reflection to cut
            // flicker from the custom header painting below.
            dgv_objects.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dgv_objects, true, null);
            dgv_objects.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // Doubling the header height leaves the top half for the group captions drawn in
            // dgv_objects_Paint and the bottom half for the column captions drawn in
            // dgv_objects_CellPainting; resizing stays disabled so this split holds.
            dgv_objects.ColumnHeadersHeight = dgv_objects.ColumnHeadersHeight * 2;
            SetCustomTooltips();
        }

        #endregion

        #region Constructors

        public frmMbusTemplates(QuameTix.Projects.Project project, List<MbusDevice> devicesList, Internal_Protocol internalProtocol)
        {
            // Owner is assigned before InitializeComponent; the template starts empty and is only
            // filled by LoadTemplate.
            Owner = Program.GetMainForm(null);
            _mProject = project;
            _template = new MbusTemplate();
            _MBUSdevicesList = devicesList;
            _internalProtocol = internalProtocol;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        #endregion

        #region Private methods

        private void SetCustomTooltips()
        {
            tt_mbmTemplates.SetToolTip(b_save, Resources.tooltip_b_save);
            tt_mbmTemplates.SetToolTip(b_cancel, Resources.tooltip_b_cancel);
            tt_mbmTemplates.SetToolTip(b_browse, Resources.tooltip_mbm_b_browse);
            tt_mbmTemplates.SetToolTip(b_download, Resources.tooltip_mbm_b_download);
            tt_mbmTemplates.SetToolTip(cb_importDisabled, Resources.tooltip_mbm_cb_importDisabled);
            tt_mbmTemplates.SetToolTip(tb_devName, Resources.tooltip_mbm_tb_devName);
        }

        #endregion

        #region Events methods

        #region Form/Page methods

        private void b_browse_Click(object sender, EventArgs e)
        {
            string path;
            CustomOpenTemplateFile ofd = new CustomOpenTemplateFile();
            // Each internal protocol gets its own template extension; any protocol not listed
            // falls back to the bacmbus filter.
            switch (_internalProtocol)
            {
                case Internal_Protocol.BACNET:
                    ofd.Extension = "bacmbus";
                    ofd.FileDlgFilter = "M-BUS Device Template(*.bacmbus)|*.bacmbus";
                    break;
                case Internal_Protocol.KNX:
                    ofd.Extension = "knxmbus";
                    ofd.FileDlgFilter = "M-BUS Device Template(*.knxmbus)|*.knxmbus";
                    break;
                case Internal_Protocol.MBS:
                    ofd.Extension = "mbsmbus";
                    ofd.FileDlgFilter = "M-BUS Device Template(*.mbsmbus)|*.mbsmbus";
                    break;
                default:
                    ofd.Extension = "bacmbus";
                    ofd.FileDlgFilter = "M-BUS Device Template(*.bacmbus)|*.bacmbus";
                    break;
            }
            ofd.FileDlgCaption = "Please, select a M-BUS device template";
            ofd.FileDlgDefaultViewMode = Win32Types.FolderViewMode.List;
            ofd.FileDlgInitialDirectory = "C:";

            if (ofd.ShowDialog(this) == DialogResult.OK) {
                path = ofd.MSDialog.FileName;
            } else {
                return;
            }

            // The grid is emptied before loading because LoadTemplate only adds columns and rows
            // and never clears them.
            dgv_objects.Columns.Clear();
            dgv_objects.Rows.Clear();
            LoadTemplate(path);            
        }

        /// <summary>
        /// Runs in three stages: load the file, build the columns, build the rows. Each stage
        /// aborts with the same message, and the errorInfo values are not shown to the user. The
        /// device panel and grid are only made visible after all three succeed.
        /// </summary>
        void LoadTemplate(string filePath) {
            MbusTemplateError errorInfo = MbusTemplateError.LOAD;

            //// Try to open template
            if (!_template.Load(filePath, _internalProtocol, _mProject, out errorInfo, true)) {
                MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Unable to open template. Please, ensure is a valid template file.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            //// Try to read columns
            List <DataGridViewColumn> listColumns = null;
            _template.PopulateTemplateColumns(ref listColumns, out errorInfo);
            if (listColumns.Count == 0) {
                MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Unable to open template. Please, ensure is a valid template file.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            //// Try to populate rows
            List<DataGridViewRow> listRows = null;
            _template.PopulateTemplateTable(ref listRows, out errorInfo);
            if (listRows.Count == 0) {
                MetroFramework.MetroMessageBox.Show(System.Windows.Forms.Application.OpenForms[0], "Unable to open template. Please, ensure is a valid template file.", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            // Index is only assigned once the column is added, so visibility and read-only state
            // are set after Add; column 1 is left editable because save reads each row's enabled
            // flag from Cells[1].
            foreach (DataGridViewColumn col in listColumns)
            {
                dgv_objects.Columns.Add(col);
                col.Visible = IsVisibleCol(col.Index);
                if (col.Index != 1)
                    col.ReadOnly = true;
            }

            foreach (DataGridViewRow row in listRows)
            {
                dgv_objects.Rows.Add(row);
            }

            p_devInfo.Visible = true;
            dgv_objects.Visible = true;
            l_emptyTable.Visible = false;
            cb_importDisabled.Visible = true;
            tb_devName.Text = _template.MBUSDevice.Name;
            l_templateManufacturer.Text = _template.MBUSDevice.Manufacturer;
            l_templateAuthor.Text = JalvirixOem.GetManufacturerName(_template.AuthorOEM);
            // A freshly loaded template has no pending name truncation, so the flag from any
            // earlier save attempt is cleared.
            askTruncateName = false;
        }

        private void b_download_Click(object sender, EventArgs e)
        {
            // The explorer is disposed by the using block; the grid is only cleared and reloaded
            // when it returns OK with a file path.
            using (frmTemplateExplorer expTemplates = new frmTemplateExplorer(_internalProtocol, External_Protocol.MBUS)) {
                expTemplates.ShowDialog();

                if (expTemplates.DialogResult == DialogResult.OK) {
                    dgv_objects.Columns.Clear();
                    dgv_objects.Rows.Clear();
                    LoadTemplate(expTemplates.FilePath);
                }
            }
        }

        /// <summary>
        /// Grid columns are the internal columns followed by the external ones, so the index is
        /// rebased for the external part. Example: with 5 internal columns, grid index 7 maps to
        /// external column 2.
        /// </summary>
        private bool IsVisibleCol(int index)
        {
            if (index < _mProject.mInternal.GetInternalCols().Count)
                return _template.InternalVisibleColumn(index);
            else
            {
                index = index - _mProject.mInternal.GetInternalCols().Count;
                return _template.ExternalVisibleColumn(index);
            }
        }

        /// <summary>
        /// Draws the group captions into the top half of the header after the grid paints itself.
        /// Each caption spans from the first visible column of its group across the widths of the
        /// later visible columns in that group.
        /// </summary>
        private void dgv_objects_Paint(object sender, PaintEventArgs e)
        {
            string intTabName = _mProject.GetInternalTabName();
            string extTabName = _mProject.GetExternalTabName();
            
            // Paint the internal header
            if (dgv_objects.ColumnCount > 0)
            {
                // The internal caption starts at the first visible column at index 3 or later and
                // spans visible columns up to the internal header count.
                int i = GetFirstColumnVisible(3);
                Rectangle r1 = dgv_objects.GetCellDisplayRectangle(i, -1, true);
                int w = 0;
                for (int j = i + 1; j < _mProject.GetInternalColumnHeaders().Count; j++)
                {
                    if (dgv_objects.Columns[j].Visible)
                    {
                        w += dgv_objects.GetCellDisplayRectangle(j, -1, true).Width;
                    }
                }

                // When the first column is scrolled off, the display rectangle can come back with
                // X of 0; it is pushed past the row headers or by one pixel so the grid border is
                // not covered.
                if (r1.X == 0 && dgv_objects.RowHeadersVisible)
                    r1.X = dgv_objects.RowHeadersWidth;
                if (r1.Y == 0)
                    r1.Y++;
                if (r1.X == 0)
                    r1.X++;
                r1.Width = r1.Width + w - 1;
                r1.Height = dgv_objects.ColumnHeadersHeight / 2 - 2;

                // Paint background
                e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark), r1);

                // Paint text
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisWord;
                format.FormatFlags = StringFormatFlags.LineLimit;
                e.Graphics.DrawString(intTabName, dgv_objects.ColumnHeadersDefaultCellStyle.Font, new SolidBrush(dgv_objects.ColumnHeadersDefaultCellStyle.ForeColor), r1, format);
            }

            // Paint the external header
            if (dgv_objects.ColumnCount > 0)
            {
                int i = GetFirstColumnVisible(_mProject.GetInternalColumnHeaders().Count);
                Rectangle r1 = dgv_objects.GetCellDisplayRectangle(i, -1, true);
                int w = 0;
                int n;
                // With conversions enabled the last grid column is left out of the external
                // caption span.
                if (_mProject.ConversionsEnabled())
                {
                    n = dgv_objects.Columns.Count - 1;
                }
                else
                {
                    n = dgv_objects.Columns.Count;
                }
                for (int j = i + 1; j < n; j++)
                {
                    if (dgv_objects.Columns[j].Visible)
                    {
                        w += dgv_objects.GetCellDisplayRectangle(j, -1, true).Width;
                    }
                }
                r1.Width = r1.Width + w;
                r1.Height = r1.Height / 2 - 2;
                // A zero width means the start column is not displayed, so nothing is drawn for
                // the external group.
                if (r1.Width == 0)
                    return;

                // Paint background
                e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark), r1);

                // Paint text
                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisWord;
                format.FormatFlags = StringFormatFlags.LineLimit;
                e.Graphics.DrawString(extTabName, dgv_objects.ColumnHeadersDefaultCellStyle.Font, new SolidBrush(dgv_objects.ColumnHeadersDefaultCellStyle.ForeColor), r1, format);
            }
        }

        /// <summary>
        /// Returns 0 when no visible column exists at or after offset.
        /// </summary>
        private int GetFirstColumnVisible(int offset)
        {
            for (int i = offset; i < dgv_objects.ColumnCount; i++)
            {
                if (dgv_objects.Columns[i].Visible)
                    return i;
            }
            return 0;
        }

        /// <summary>
        /// Header cells are painted only in their bottom half and marked handled, which keeps the
        /// top half free for dgv_objects_Paint.
        /// </summary>
        private void dgv_objects_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            bool lastVisibleColIndex;
            if (e.RowIndex == -1 && e.ColumnIndex > -1)
            {
                Rectangle r2 = e.CellBounds;
                r2.Y = e.CellBounds.Y + e.CellBounds.Height / 2;
                r2.Height = e.CellBounds.Height / 2;
                e.PaintBackground(r2, true);
                e.PaintContent(r2);
                e.Handled = true;
            }

            // The last visible internal column gets a single right border, which draws a divider
            // between the internal and external groups.
            lastVisibleColIndex = true;
            if (e.ColumnIndex != -1 && e.ColumnIndex < _mProject.mInternal.GetInternalCols().Count)
            {
                for (int i = e.ColumnIndex + 1; i < _mProject.mInternal.GetInternalCols().Count; i++)
                {
                    if (dgv_objects.Columns[i].Visible)
                    {
                        lastVisibleColIndex = false;
                        break;
                    }
                }
                if (lastVisibleColIndex)
                {
                    e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;
                }
            }
        }

        /// <summary>
        /// Scrolling moves the columns, so the top header band is invalidated to redraw the group
        /// captions at their new positions.
        /// </summary>
        private void dgv_objects_Scroll(object sender, ScrollEventArgs e)
        {
            Rectangle rtHeader = dgv_objects.DisplayRectangle;
            rtHeader.Height = dgv_objects.ColumnHeadersHeight / 2;
            dgv_objects.Invalidate(rtHeader);
        }

        /// <summary>
        /// A width change alters the caption spans, so the top header band is repainted just as
        /// after a scroll.
        /// </summary>
        private void dgv_objects_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            Rectangle rtHeader = dgv_objects.DisplayRectangle;
            rtHeader.Height = dgv_objects.ColumnHeadersHeight / 2;
            dgv_objects.Invalidate(rtHeader);
        }

        #endregion

        #region Buttons methods

        /// <summary>
        /// Rejects a device name equal to any name already in the device list, using exact
        /// case-sensitive string comparison; this check runs even if no template was loaded.
        /// </summary>
        private void b_save_Click(object sender, EventArgs e) {
            foreach (MbusDevice mbmDevice in _MBUSdevicesList) {
                if (tb_devName.Text == mbmDevice.Name) {
                    MetroFramework.MetroMessageBox.Show(this.TopLevelControl, Resources.message_MBMDeviceNameInvalid, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }


            // When the name was edited, a new MbusDevice is built from the template's device and
            // given the new name, rather than renaming the existing device object.
            if (tb_devName.Text != _template.MBUSDevice.Name) {
                MbusDevice device = new MbusDevice(_template.MBUSDevice);
                device.Name = tb_devName.Text;
                _template.MBUSDevice = device;
            }

            // Row i is matched to template object i, so grid row order must stay as
            // PopulateTemplateTable produced it; the checkbox value in column 1 becomes the
            // object's enabled state.
            for (int i = 0; i < dgv_objects.Rows.Count; i++) {
                _template.ModifyEnabledObjStatus(i, Convert.ToBoolean(dgv_objects.Rows[i].Cells[1].Value));
                _template.ModifyNameObj(i, ref askTruncateName);
            }
            _template.ImportDisabled = cb_importDisabled.Checked;

            // Cancelling here keeps the dialog open, but the enabled states and names written
            // above are already applied to the template.
            if (askTruncateName)
            {
                if (MetroFramework.MetroMessageBox.Show(this.TopLevelControl, string.Format(Resources.message_BACnetNameExceeds64char, 64), "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                    return;
            }

            // The result depends on the template's Initialized flag, so saving without a loaded
            // template ends as Cancel.
            if (_template.Initialized)
                DialogResult = DialogResult.OK;
            else
                DialogResult = DialogResult.Cancel;
            Close();
        }


        /// <summary>
        /// Leaves the template as it is and reports Cancel to the caller.
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        #endregion

        #endregion
    }
}
