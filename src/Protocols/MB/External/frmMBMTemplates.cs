using QuameTix.Properties;
using MetroFramework;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;


namespace QuameTix.Protocols.MB.External
{
    public partial class frmMbmTemplates : MetroForm
    {
        private Projects.Project _mProject;
        private ModbusTemplate _template;
        private List<MbmDevice> _MBMdevicesList;
        private Internal_Protocol _internalProtocol;
        private bool askTruncateName;
        public ModbusTemplate InitializedTemplate { get { return _template; } }

        private void frmMBMTemplates_Load(object sender, EventArgs e)
        {
            var x = new TabOrderManager(this);
            x.SetTabOrder();
            // DoubleBuffered is a protected member of Control, so it can only be set through
            // reflection on the non-public instance property. Double buffering cuts flicker while
            // the two-band header is custom painted.
            dgv_objects.GetType().GetProperty("DoubleBuffered",
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(dgv_objects, true, null);
            dgv_objects.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // The header is doubled so it holds two bands. The top half carries the group captions
            // drawn in dgv_objects_Paint and the bottom half the column captions drawn in
            // CellPainting. For example, a 20 px header becomes 40 px with two 20 px bands.
            // Resizing stays disabled so the grid does not shrink it back.
            dgv_objects.ColumnHeadersHeight = dgv_objects.ColumnHeadersHeight * 2;
            dgv_objects.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            dgv_objects.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            SetCustomTooltips();
        }

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="project">Current project</param>
        public frmMbmTemplates(Projects.Project project, List<MbmDevice> devicesList, Internal_Protocol internalProtocol)
        {
            // Owning the dialog by the main form keeps it above that form.
            this.Owner = Program.GetMainForm(null);

            // Initialize project and desired format
            _mProject = project;
            // Until a load succeeds, InitializedTemplate returns this empty template.
            _template = new ModbusTemplate();
            _MBMdevicesList = devicesList;
            _internalProtocol = internalProtocol;

            // Initialize form components
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        /// <summary>
        /// Sets up tooltip
        /// </summary>
        private void SetCustomTooltips()
        {
            tt_mbmTemplates.SetToolTip(this.b_save, Properties.Resources.tooltip_b_save);
            tt_mbmTemplates.SetToolTip(this.b_cancel, Properties.Resources.tooltip_b_cancel);
            tt_mbmTemplates.SetToolTip(this.b_browse, Properties.Resources.tooltip_mbm_b_browse);
            tt_mbmTemplates.SetToolTip(this.b_download, Properties.Resources.tooltip_mbm_b_download);
            tt_mbmTemplates.SetToolTip(this.cb_importDisabled, Properties.Resources.tooltip_mbm_cb_importDisabled);
            tt_mbmTemplates.SetToolTip(this.tb_devName, Properties.Resources.tooltip_mbm_tb_devName);
        }

        /// <summary>
        /// Show a file dialog and loads the template file selected to the
        /// grid view
        /// </summary>
        private void b_browse_Click(object sender, EventArgs e)
        {
            string filePath;
            CustomOpenTemplateFile openFile = new CustomOpenTemplateFile();
            switch (_internalProtocol)
            {
                case Internal_Protocol.BACNET:
                    openFile.Extension = "bacmbm";
                    openFile.FileDlgFilter = "Modbus Device Template(*.bacmbm)|*.bacmbm";
                    break;
                case Internal_Protocol.KNX:
                    openFile.Extension = "knxmbm";
                    openFile.FileDlgFilter = "Modbus Device Template(*.knxmbm)|*.knxmbm";
                    break;
                default:
                    openFile.Extension = "bacmbm";
                    openFile.FileDlgFilter = "Modbus Device Template(*.bacmbm)|*.bacmbm";
                    break;
            }
            openFile.FileDlgCaption = "Please, select a Modbus device template";
            openFile.FileDlgDefaultViewMode = Win32Types.FolderViewMode.List;
            openFile.FileDlgInitialDirectory = "C:";

            if (openFile.ShowDialog(this) == DialogResult.OK)
                filePath = openFile.MSDialog.FileName;
            else
                return;
            
            // Columns and rows of the previous template are removed first. If the new template
            // then fails to load, the grid stays empty.
            dgv_objects.Columns.Clear();
            dgv_objects.Rows.Clear();
            LoadTemplate(filePath);
        }

        /// <summary>
        /// Loads all info of the template selected because the information of the 
        /// type of objects and the fields it has will be defined by the user
        /// </summary>
        /// <param name="filePath">Path of the file to load</param>
        private void LoadTemplate(string filePath)
        {
            Modbus_Template_Error error = Modbus_Template_Error.LOAD;

            //Loads the document
            if (!_template.Load(filePath, _internalProtocol, out error, true))
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Unable to open template. Please, ensure is a valid template file.", "", MessageBoxButtons.OK,
                      MessageBoxIcon.Asterisk);
                return;
            }

            //Populates the columns
            List<DataGridViewColumn> lCols = null;
            _template.PopulateTemplateColumns(ref lCols, out error);
            // An empty column or row list is treated as an invalid template and aborts before
            // anything is added to the grid.
            if (lCols.Count == 0)
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Unable to open template. Please, ensure is a valid template file.", "", MessageBoxButtons.OK,
                      MessageBoxIcon.Asterisk);
                return;
            }

            //Populates the rows
            List<DataGridViewRow> lRows = null;
            _template.PopulateTemplateTable(ref lRows, out error);
            if (lRows.Count == 0)
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Unable to open template. Please, ensure is a valid template file.", "", MessageBoxButtons.OK,
                      MessageBoxIcon.Asterisk);
                return;
            }

            //Add columns to the grid
            foreach (DataGridViewColumn col in lCols)
            {
                // The column must be added before reading Index, which stays -1 until the column
                // belongs to a grid. Column 1 is the only editable one, and b_save_Click reads it
                // as each object's enabled flag.
                dgv_objects.Columns.Add(col);
                col.Visible = IsVisibleCol(col.Index);
                if (col.Index != 1)
                {
                    col.ReadOnly = true;
                }
            }

            //Add the rows to the grid
            foreach (DataGridViewRow row in lRows)
            {
                dgv_objects.Rows.Add(row);
            }

            // Show/hide controls
            p_devInfo.Visible = true;
            dgv_objects.Visible = true;
            l_emptyTable.Visible = false;
            cb_importDisabled.Visible = true;

            // Filling the values of the form
            tb_devName.Text = _template.MBMDevice.Name;
            l_templateManufacturer.Text = _template.MBMDevice.Manufacturer;
            l_templateAuthor.Text = JalvirixOem.GetManufacturerName(_template.AuthorOEM);

            //Truncation of object names even asking for confirmation
            askTruncateName = false;
        }

        /// <summary>
        /// Opens a window with all devices supported for their respective protocol
        /// </summary>
        private void b_download_Click(object sender, EventArgs e)
        {
            // The explorer is disposed only after its FilePath has been read.
            using (frmTemplateExplorer explorer = new frmTemplateExplorer(_internalProtocol, External_Protocol.MBM))
            {
                explorer.ShowDialog();

                if (explorer.DialogResult == DialogResult.OK)
                {
                    dgv_objects.Columns.Clear();
                    dgv_objects.Rows.Clear();
                    LoadTemplate(explorer.FilePath);
                }
            }
        }

        /// <summary>
        /// Checks which columns must be visible for that template
        /// </summary>
        /// <param name="index">Index of the column, if it's an internal or external object</param>
        /// <returns>True or False depending if is visible or not</returns>
        private bool IsVisibleCol(int index)
        {
            // Grid columns below the internal column count belong to the internal part. The rest
            // are rebased to zero for the external part. For example, with 5 internal columns,
            // grid column 7 is external column 2.
            if (index < _mProject.mInternal.GetInternalCols().Count)
                return _template.InternalVisibleColumn(index);
            else
            {
                index = (index - _mProject.mInternal.GetInternalCols().Count);
                return _template.ExternalVisibleColumn(index);
            }
        }

        /// <summary>
        /// As custom header has been disabled, this method paints 2 rows as headers
        /// adapting them to the objects dependning on the matched columns
        /// </summary>
        private void dgv_objects_Paint(object sender, PaintEventArgs e)
        {
            string iHeaderName = _mProject.GetInternalTabName();
            string eHeaderName = _mProject.GetExternalTabName();
            if (dgv_objects.ColumnCount > 0)
            {
                //Internal header painting
                int firstInternalCol = GetFirstColumnVisible(3);
                var eRect = dgv_objects.GetCellDisplayRectangle(firstInternalCol, -1, true);
                int width = 0;
                for (int i = firstInternalCol + 1; i < _mProject.GetInternalColumnHeaders().Count; i++)
                {
                    if (dgv_objects.Columns[i].Visible)
                        width += dgv_objects.GetCellDisplayRectangle(i, -1, true).Width;
                }
                // A display rectangle is empty when its column is scrolled out of view. A zero X
                // is then moved past the row headers, or one pixel in, so the band does not cover
                // the grid border.
                if (eRect.X == 0 && dgv_objects.RowHeadersVisible)
                    eRect.X = dgv_objects.RowHeadersWidth;
                if (eRect.Y == 0)
                    eRect.Y++;
                if (eRect.X == 0)
                    eRect.X++;
                // One pixel is left free so the boundary between the internal and external bands
                // stays visible.
                eRect.Width = eRect.Width + width - 1;
                // Half the header height minus 2 keeps the band inside the top half. For example,
                // a 40 px header gives an 18 px band.
                eRect.Height = dgv_objects.ColumnHeadersHeight / 2 - 2;
                e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark), eRect);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisWord;
                sf.FormatFlags = StringFormatFlags.LineLimit;
                e.Graphics.DrawString(iHeaderName, dgv_objects.ColumnHeadersDefaultCellStyle.Font,
                    new SolidBrush(dgv_objects.ColumnHeadersDefaultCellStyle.ForeColor), eRect, sf);

                //External header painting
                int firstExternalCol = GetFirstColumnVisible(_mProject.GetInternalColumnHeaders().Count);
                var iRect = dgv_objects.GetCellDisplayRectangle(firstExternalCol, -1, true);
                width = 0;
                int coltocount = 0;

                // With conversions enabled, the last column is left out of the external band.
                if (_mProject.ConversionsEnabled())
                    coltocount = dgv_objects.Columns.Count - 1;
                else
                    coltocount = dgv_objects.Columns.Count;

                for (int i = firstExternalCol + 1; i < coltocount; i++)
                {
                    if (dgv_objects.Columns[i].Visible)
                        width += dgv_objects.GetCellDisplayRectangle(i, -1, true).Width;
                }
                iRect.Width = iRect.Width + width;
                // The header cell rectangle spans both bands, so it is halved as for the internal
                // band.
                iRect.Height = iRect.Height / 2 - 2;
                // A zero width means no external column is shown, so nothing is drawn.
                if (iRect.Width == 0)
                    return;
                e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark), iRect);
                sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                sf.Trimming = StringTrimming.EllipsisWord;
                sf.FormatFlags = StringFormatFlags.LineLimit;
                e.Graphics.DrawString(eHeaderName, dgv_objects.ColumnHeadersDefaultCellStyle.Font,
                    new SolidBrush(dgv_objects.ColumnHeadersDefaultCellStyle.ForeColor), iRect, sf);
            }
        }

        /// <summary>
        /// Gets the first visible column after the columns passed as parameter
        /// </summary>
        /// <param name="offset">Number of columns to skip to check if they are visible</param>
        /// <returns>Column index</returns>
        private int GetFirstColumnVisible(int offset)
        {
            for (int i = offset; i < dgv_objects.ColumnCount; i++)
            {
                if (dgv_objects.Columns[i].Visible)
                    return i;
            }
            // When no column from offset onward is visible, the band falls back to column 0.
            return 0;
        }

        /// <summary>
        /// Draws the cell if is a header to disable the automatic design on each
        /// column that is not the centered ones
        /// </summary>
        private void dgv_objects_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            //Performs an action depending on if it is a header or not
            if (e.RowIndex == -1 && e.ColumnIndex > -1)
            {
                // Only the bottom half of each header cell is painted, so the top half stays free
                // for the group band. Setting Handled stops the default painting, which would draw
                // the caption over the full height. For example, a 40 px cell gets its caption at
                // Y+20 with height 20.
                Rectangle newRec = e.CellBounds;
                newRec.Y += e.CellBounds.Height / 2;
                newRec.Height = e.CellBounds.Height / 2;
                e.PaintBackground(newRec, true);
                e.PaintContent(newRec);
                e.Handled = true;
            }

            //Checks if it is the last column to be visible in the internal objects part
            var rightMost = true;
            // Cell borders are horizontal only, so a right border on the last visible internal
            // column is what separates the two groups.
            if (e.ColumnIndex != -1 && e.ColumnIndex < _mProject.mInternal.GetInternalCols().Count)
            {
                for (int i = e.ColumnIndex + 1; i < _mProject.mInternal.GetInternalCols().Count; i++)
                {
                    if (dgv_objects.Columns[i].Visible)
                    {
                        rightMost = false;
                        break;
                    }
                }

                //Draws the last column
                if (rightMost)
                {
                    e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;
                }
            }
        }

        /// <summary>
        /// Repaints all the top headers even when the user its scrolling
        /// horizontally
        /// </summary>
        private void dgv_objects_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling shifts the columns under the painted bands. Only the top half is
            // invalidated so Paint redraws the bands at their new place.
            Rectangle rtHeader = dgv_objects.DisplayRectangle;
            rtHeader.Height = dgv_objects.ColumnHeadersHeight / 2;
            dgv_objects.Invalidate(rtHeader);
        }

        /// <summary>
        /// Repaints the column headers when the width of a column is changed
        /// </summary>
        private void dgv_objects_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            Rectangle rtHeader = dgv_objects.DisplayRectangle;
            rtHeader.Height = dgv_objects.ColumnHeadersHeight / 2;
            dgv_objects.Invalidate(rtHeader);
        }

        /// <summary>
        /// Save button click
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            //Checks if the name already exists
            foreach (MbmDevice mbmDevice in _MBMdevicesList)
            {
                // The name is compared exactly, case included, against every existing device. A
                // match aborts the save with the dialog left open.
                if (tb_devName.Text == mbmDevice.Name)
                {
                    MetroMessageBox.Show(TopLevelControl, Resources.message_MBMDeviceNameInvalid, "", MessageBoxButtons.OK,
                        MessageBoxIcon.Asterisk);
                    return;
                }
            }

            //Modifies the device's name
            if (tb_devName.Text != _template.MBMDevice.Name)
            {
                var modDevice = new MbmDevice(_template.MBMDevice);
                modDevice.Name = tb_devName.Text;
                _template.MBMDevice = modDevice;
            }


            //Sets all the objects status together with their names
            for (int i = 0; i < dgv_objects.Rows.Count; i++)
            {
                // Row i is taken as template object i, so the row order must match the template's
                // object order. A null cell converts to false.
                _template.ModifyEnabledObjStatus(i, Convert.ToBoolean(dgv_objects.Rows[i].Cells[1].Value));
                // askTruncateName is passed by reference, and any object can set it to true. The
                // user is then asked once for the whole save.
                _template.ModifyNameObj(i, ref askTruncateName);
            }

            //Checks import disabled
            _template.ImportDisabled = cb_importDisabled.Checked;

            //Check if BACnet name is too long
            if (askTruncateName)
            {
                // 64 fills the length placeholder in the resource message.
                if (MetroMessageBox.Show(TopLevelControl, string.Format(Resources.message_BACnetNameExceeds64char, 64),
                        "", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) != DialogResult.OK)
                    return;
            }

            // If all is ok, close window and set the template as created
            if (_template.Initialized)
                this.DialogResult = DialogResult.OK;
            else
                this.DialogResult = DialogResult.Cancel;

            this.Close();
        }

        /// <summary>
        /// Cancel button click
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }


        /// <summary>
        /// Close window with "Escape"
        /// </summary>
        private void frmMbmTemplates_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a plain Escape cancels; with any modifier held the key is ignored. KeyPreview
            // lets the form see the key before the focused control.
            if ((e.KeyCode == Keys.Escape) && (e.Modifiers == 0))
            {
                b_cancel_Click(null, null);
            }
        }
    }
}
