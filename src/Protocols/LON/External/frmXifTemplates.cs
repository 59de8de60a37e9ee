/*
 * Shows a picker for a XIF file, loads it into an XifTemplate and shows the template's objects in
 * a grid whose header has two levels. The user can then change the device name and each object's
 * enabled flag. The constructor creates an empty template. Browsing clears the grid and calls
 * LoadXIFFile, which fills columns and rows from the template. The Paint, CellPainting, Scroll and
 * ColumnWidthChanged handlers keep the header bands drawn above the column titles. Save checks the
 * name, writes the grid's edits back into the template and sets DialogResult, after which the
 * caller reads InitializedTemplate.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using MetroFramework;
using QuameTix.Properties;
using QuameTix.Projects;
using System.Windows.Forms.VisualStyles;
using System.Linq;




namespace QuameTix.Protocols.LON.External
{
    public class frmXifTemplates : MetroFramework.Forms.MetroForm
    {
        Project _mProject = null;
        /// <summary>
        /// Created empty in the constructor and filled by LoadXIFFile; the grid's rows and the
        /// template's LONObjects share the same order and index.
        /// </summary>
        private XifTemplate _template;

        /// <summary>
        /// LON Devices configured in the current project
        /// </summary>
        private List<LonDevice> _LONdevicesList = new List<LonDevice>();
        /// <summary>
        /// Passed to the template both when it is created and on each Load call.
        /// </summary>
        private Internal_Protocol _internalProtocol;
        /// <summary>
        /// Set through a ref argument by ModifyNameObj during save. LoadXIFFile clears it so a
        /// warning from an earlier attempt does not carry over to a newly loaded file.
        /// </summary>
        bool askTruncateName = false;

        /// <summary>
        /// Holds the template as edited by this form, and is meaningful to the caller mainly after
        /// the form closes with DialogResult.OK.
        /// </summary>
        public XifTemplate InitializedTemplate
        {
            get
            {
                return _template;
            }
        }

        #region Form Events

        /// <summary>
        /// Runs after InitializeComponent, so dgv_objects exists and its designer-set header height
        /// is the base that gets doubled here.
        /// </summary>
        private void frmXIFTemplates_Load(object sender, EventArgs e)
        {
            //Set up tab order
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();

            // DoubleBuffered is a protected property of Control, so it is set through reflection;
            // this keeps the custom header bands and cells from flickering on repaint.
            dgv_objects.GetType().GetProperty("DoubleBuffered", 
                System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(dgv_objects, true, null);

            // Turning off header resizing keeps the doubled height fixed, and both the Paint and
            // CellPainting handlers split that height into two halves.
            dgv_objects.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            // Each header will have 2 levels. Everyone will have the same size.
            dgv_objects.ColumnHeadersHeight = dgv_objects.ColumnHeadersHeight * 2;

            SetCustomTooltips();
        }

        /// <summary>
        /// The template is created before InitializeComponent and before any file is chosen, so
        /// until LoadXIFFile succeeds it holds nothing from a file.
        /// </summary>
        public frmXifTemplates(Project project, List<LonDevice> devicesList, Internal_Protocol internalProtocol)
        {
            // Setting Owner ties this dialog to the window returned by Program.GetMainForm.
            this.Owner = Program.GetMainForm(null);
            _mProject = project;
            _template = new XifTemplate(internalProtocol, true);
            _LONdevicesList = devicesList;
            _internalProtocol = internalProtocol;
            InitializeComponent();

           
            JalvirixAnalytics.TrackScreen(Name);
           
        }

        /// <summary>
        /// Sets the custom tooltips
        /// </summary>
        private void SetCustomTooltips()
        {
            tt_mbmTemplates.SetToolTip(b_save, Properties.Resources.tooltip_b_save);
            tt_mbmTemplates.SetToolTip(b_cancel, Properties.Resources.tooltip_b_cancel);

            tt_mbmTemplates.SetToolTip(b_browse, Properties.Resources.tooltip_mbm_b_browse);
            tt_mbmTemplates.SetToolTip(cb_importDisabled, Properties.Resources.tooltip_mbm_cb_importDisabled);            
            tt_mbmTemplates.SetToolTip(tb_devName, Properties.Resources.tooltip_mbm_tb_devName);
        }

        /// <summary>
        /// Open a new XIF file selecting with a file browser
        /// </summary>
        private void b_browse_Click(object sender, EventArgs e)
        {
            // Assigned only when the dialog returns OK; any other result leaves the current grid
            // untouched.
            string filePath;

            // Ask the path to the XIF file
            CustomOpenTemplateFile customOpenFile = new CustomOpenTemplateFile();
            customOpenFile.FileDlgFilter = "XIF File(*.XIF)|*.XIF";
            customOpenFile.Extension = "XIF";
            customOpenFile.FileDlgCaption = "Please, select a XIF file";
            customOpenFile.FileDlgDefaultViewMode = Win32Types.FolderViewMode.List;
            // The picker starts in the C: drive each time; it is not remembered between calls.
            customOpenFile.FileDlgInitialDirectory = "C:";
            DialogResult dialogResult = customOpenFile.ShowDialog(this);

            if (dialogResult == DialogResult.OK)
            {
                filePath = customOpenFile.MSDialog.FileName;
            }
            else
            {
                return;
            }

            // Wipe out the table
            this.dgv_objects.Columns.Clear();
            this.dgv_objects.Rows.Clear();

            // Load em up!
            LoadXIFFile(filePath);
        }

        /// <summary>
        /// Loads the XIF file specified in 'filePath'
        /// </summary>
        /// <param name="filePath">The path to the XIF file</param>
        private void LoadXIFFile(string filePath)
        {
            // The file name without extension becomes the template name, e.g. "D:\xif\Boiler.XIF"
            // gives "Boiler".
            string templateName = System.IO.Path.GetFileNameWithoutExtension(filePath);

            // The three checks below show the same message. A load failure, no columns or no rows
            // each stop the method before the grid or the device panel is changed.
            if (!_template.Load(filePath, _internalProtocol, templateName, true))
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Unable to open XIF File. Please, ensure is a valid XIF File.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // List with the DataGridViewColumns
            List<DataGridViewColumn> dgv_cols = _template.PopulateTemplateColumns();
            if (dgv_cols.Count == 0)
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Unable to open XIF File. Please, ensure is a valid XIF File.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // List with the DataGridViewRows
            List<DataGridViewRow> dgv_rows = _template.PopulateTemplateTable();

            if (dgv_rows.Count == 0)
            {
                MetroMessageBox.Show(Application.OpenForms[0], "Unable to open XIF File. Please, ensure is a valid XIF File.", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Add columns to the DataGridView
            foreach (DataGridViewColumn col in dgv_cols)
            {
                dgv_objects.Columns.Add(col);
                // Columns are added to the grid first so col.Index is assigned. IsVisibleCol and
                // the read-only rule then use that grid position.
                col.Visible = IsVisibleCol(col.Index);
                // Column 1 is the only one left editable; b_save_Click reads that same column as
                // each row's enabled flag.
                if (col.Index!=1)
                    col.ReadOnly = true;
            }

            // Add rows to the DataGridView
            foreach (DataGridViewRow row in dgv_rows)
            {
                // Rows.Count is the index of the row about to be added, so row n is matched with
                // LONObjects[n]. Objects whose snvtNumber is -1 get every cell locked and tinted
                // with BACK_CELL_VIRTUAL.
                if (_template.LONObjects[dgv_objects.Rows.Count].snvtNumber == -1)
                {
                    // Virtual objects = not editable 
                    foreach (DataGridViewCell cell in row.Cells)
                    {
                        cell.ReadOnly = true;
                        cell.Style.BackColor = JalvirixColors.BACK_CELL_VIRTUAL;
                    }
                }

                this.dgv_objects.Rows.Add(row);
            }

            // Update the Form controls

            p_devInfo.Visible = true;
            // The grid and device panel are only revealed after a successful load, replacing the
            // empty-table label.
            dgv_objects.Visible = true;
            l_emptyTable.Visible = false;
            cb_importDisabled.Visible = true;

            // Update the device name
            tb_devName.Text = _template.LONDevice.name;
            // The flag is reset so that only the next save sets it again.
            askTruncateName = false;
        }

        /// <summary>
        /// Checks if the column whose index is 'index' is visible or not
        /// </summary>
        /// <param name="index">The column index</param>
        /// <returns>True if the column is visible, false otherwise</returns>
        bool IsVisibleCol(int index)
        {

            // Grid columns come first from the project's internal columns, then from the
            // template's external ones. With 5 internal columns, index 3 asks
            // InternalVisibleColumn(3) and index 7 asks ExternalVisibleColumn(2).
            if (index < _mProject.mInternal.GetInternalCols().Count)
            {
                return _template.InternalVisibleColumn(index);
            }
            else
            {
                index -= _mProject.mInternal.GetInternalCols().Count;
                return _template.ExternalVisibleColumn(index);
            }
        }

        /// <summary>
        /// Draws the header of the DataGridView selected
        /// </summary>
        private void dgv_objects_Paint(object sender, PaintEventArgs e)
        {
            // Get the header names
            string upper_header = _mProject.GetInternalTabName(); // Jalvirix Connection - Ex. RS-232
            // The two names are drawn as bands in the top half of the header row, side by side.
            // The upper_header band spans the internal columns and the lower_header band spans the
            // external ones, while CellPainting puts the column titles in the bottom half.
            string lower_header = _mProject.GetExternalTabName(); //BACnet IP
            int first_col_up = 0;
            int first_col_low = 0;
            int last_col = 0;


            // Draw the header: upper level
            if (dgv_objects.ColumnCount > 0)
            {
                // Position of the first internal column visible
                first_col_up = GetFirstColumnVisible(3);

                // Position and dimensions of the first internal column visible            
                Rectangle flagRect = dgv_objects.GetCellDisplayRectangle(first_col_up, -1, true);

                int remaining_width = 0;

                // Increase the width of the box so it covers up all the columns in the upper header
                for (int i = first_col_up + 1; i < _mProject.GetInternalColumnHeaders().Count; i++)
                {
                    if (dgv_objects.Columns[i].Visible)
                    {
                        remaining_width = remaining_width + dgv_objects.GetCellDisplayRectangle(i, -1, true).Width;
                    }
                }

                // If the band begins at the left edge and row headers are shown, it is moved past
                // them. Zero X or Y is then nudged by one pixel so the fill stays inside the
                // grid's border.
                if (flagRect.X == 0)
                {
                    if (dgv_objects.RowHeadersVisible)
                    {
                        flagRect.X = dgv_objects.RowHeadersWidth;
                    }
                }
                if (flagRect.Y == 0)
                {
                    flagRect.Y += 1;
                }
                if (flagRect.X == 0)
                {
                    flagRect.X += 1;
                }

                // Subtracting one pixel and taking half the header height minus 2 keeps the band
                // clear of the right and lower borders.
                flagRect.Width = flagRect.Width + remaining_width - 1;
                flagRect.Height = dgv_objects.ColumnHeadersHeight / 2 - 2;

                // Draw the rectangle and its contents
                e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark), flagRect);

                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisWord;
                format.FormatFlags = StringFormatFlags.LineLimit;

                e.Graphics.DrawString(upper_header,
                                      dgv_objects.ColumnHeadersDefaultCellStyle.Font,
                                      new SolidBrush(dgv_objects.ColumnHeadersDefaultCellStyle.ForeColor),
                                      flagRect,
                                      format);
            }


            // Draw the header: lower level
            if (dgv_objects.ColumnCount > 0)
            {
                // The external band starts at the first visible column at or after the internal
                // column count.
                first_col_low = GetFirstColumnVisible(_mProject.GetInternalColumnHeaders().Count);

                Rectangle flagRect = dgv_objects.GetCellDisplayRectangle(first_col_low, -1, true);

                int remaining_width = 0;

                // When conversions are enabled, the last grid column is left out of the external
                // band's width.
                if (_mProject.ConversionsEnabled())
                {
                    last_col = dgv_objects.Columns.Count - 1;
                }
                else
                {
                    last_col = dgv_objects.Columns.Count;
                }

                for (int i = first_col_low + 1; i < last_col; i++)
                {
                    if (dgv_objects.Columns[i].Visible)
                    {
                        remaining_width = remaining_width + dgv_objects.GetCellDisplayRectangle(i, -1, true).Width;
                    }
                }


                flagRect.Width = flagRect.Width + remaining_width;
                // Here the height comes from the cell rectangle rather than ColumnHeadersHeight,
                // giving the top half of the header cell minus 2 pixels.
                flagRect.Height = flagRect.Height / 2 - 2;

                // A zero width means there is nothing to cover, e.g. when the external columns are
                // out of view, so no band or text is drawn.
                if (flagRect.Width == 0)
                {
                   return;
                }

                // Draw the rectangle and its contents
                e.Graphics.FillRectangle(new SolidBrush(SystemColors.ControlDark), flagRect);

                StringFormat format = new StringFormat();
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                format.Trimming = StringTrimming.EllipsisWord;
                format.FormatFlags = StringFormatFlags.LineLimit;

                e.Graphics.DrawString(lower_header,
                                      dgv_objects.ColumnHeadersDefaultCellStyle.Font,
                                      new SolidBrush(dgv_objects.ColumnHeadersDefaultCellStyle.ForeColor),
                                      flagRect,
                                      format);
            }
        }

        /// <summary>
        /// Returns the first visible column of a DataGridView, starting from 'offset'
        /// </summary>
        /// <param name="offset">Index to start from</param>
        /// <returns>The column number</returns>
        private int GetFirstColumnVisible(int offset)
        {
            // The scan stops at the first visible column, so the result is at least offset unless
            // the fallback is used.
            for (int index = offset; index < dgv_objects.ColumnCount; index++)
            {
                if (dgv_objects.Columns[index].Visible)
                {
                    return index;
                }
            }
            // The 0 fallback makes a band start at the first grid column when no column from
            // offset on is visible.
            return 0;
        }

        /// <summary>
        /// Enables the 2 level header DataGridView
        /// </summary>
        private void dgv_objects_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Header cells are painted only in their lower half, and Handled stops the default
            // full-height painting. This leaves the top half free for the bands drawn in
            // dgv_objects_Paint.
            if (e.RowIndex == -1 && e.ColumnIndex > -1)
            {
                Rectangle r2 = e.CellBounds;

                r2.Y += e.CellBounds.Height / 2;
                r2.Height = e.CellBounds.Height / 2;

                e.PaintBackground(r2, true);
                e.PaintContent(r2);
                e.Handled = true;
            }

            // This part runs for every cell of a column, header or data. The last visible internal
            // column gets a single right border, separating the internal group from the external
            // one.
            bool last = true;
            if (e.ColumnIndex != -1)
            {
                if (e.ColumnIndex < _mProject.mInternal.GetInternalCols().Count)
                {
                    for (int i = e.ColumnIndex + 1; i < _mProject.mInternal.GetInternalCols().Count; i++)
                    {
                        if (dgv_objects.Columns[i].Visible)
                        {
                            last = false;
                            break;
                        }
                    }
                    if (last)
                    {
                        e.AdvancedBorderStyle.Right = DataGridViewAdvancedCellBorderStyle.Single;
                    }
                }
            }
        }

        /// <summary>
        /// Covers the upper header of the DataGridView when the Grid is scrolled
        /// </summary>
        private void dgv_objects_Scroll(object sender, ScrollEventArgs e)
        {
            // Only the top half of the header is invalidated, since that is where the bands are
            // drawn. Repainting it moves the bands to the columns' new positions.
            Rectangle headerCovered = dgv_objects.DisplayRectangle;

            headerCovered.Height = dgv_objects.ColumnHeadersHeight / 2;
            dgv_objects.Invalidate(headerCovered);
        }

        /// <summary>
        /// Covers the upper header of the DataGridView when the width of some column is changed
        /// </summary>
        private void dgv_objects_ColumnWidthChanged(object sender, DataGridViewColumnEventArgs e)
        {
            // Column widths change the band widths summed in dgv_objects_Paint, so the same strip
            // is repainted.
            Rectangle headerCovered = dgv_objects.DisplayRectangle;

            headerCovered.Height = dgv_objects.ColumnHeadersHeight / 2;
            dgv_objects.Invalidate(headerCovered);
        }

        /// <summary>
        /// Applies the modified parameters to the XIF Template and closes the form
        /// </summary>
        private void b_save_Click(object sender, EventArgs e)
        {
            // Check if the name of the Device is valid
            foreach (LonDevice lonDev in _LONdevicesList)
            {
                //The name cannot be equal to other device names
                if (tb_devName.Text == lonDev.name)
                {
                    // The match is an exact, case-sensitive string comparison against every listed
                    // device; any hit stops the save before the template is changed.
                    MetroMessageBox.Show(TopLevelControl,
                        Properties.Resources.message_MBMDeviceNameInvalid,
                        "",
                        MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            // Check if the name has been modified
            if (tb_devName.Text != _template.LONDevice.name)
            {
                // A new LonDevice built from the template's device is renamed and swapped in,
                // rather than renaming the template's device directly.
                LonDevice newLonDev = new LonDevice(_template.LONDevice);
                newLonDev.name = tb_devName.Text;
                _template.LONDevice = newLonDev;
            }

            // Save the changes in all the fields that have been modified
            for (int index = 0; index < dgv_objects.Rows.Count; index++)
            {
                // Each row index is also the template's object index. The enabled flag comes from
                // column 1, and a null cell value turns into false through Convert.ToBoolean.
                _template.ModifyEnabledObjStatus(index, Convert.ToBoolean(dgv_objects.Rows[index].Cells[1].Value));
                _template.ModifyNameObj(index, ref askTruncateName);
            }
            _template.ImportDisabled = cb_importDisabled.Checked;
            // The flag is set by ModifyNameObj when a name passes the 64-character limit in the
            // message. Choosing Cancel leaves the form open, but the edits above have already been
            // written into the template.
            if (askTruncateName)
            {
                DialogResult yesno = MetroMessageBox.Show(TopLevelControl,
                    string.Format(Properties.Resources.message_BACnetNameExceeds64char, 64),
                    "",
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);

                if (yesno != DialogResult.OK)
                    return;
            }

            // Check that Template has been initialised
            if (_template.Initialized)
            {
                DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            Close();
        }

        /// <summary>
        /// Cancels the view of the XIFTemplate comparison
        /// </summary>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        #endregion

    

        private void frmXifTemplates_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so Escape reaches this handler even when a child
            // control has focus. Only Escape with no modifier keys cancels.
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                b_cancel_Click(null, null);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Translation

        #region View's elements

        
        /// <summary>
        /// Owns the components created in InitializeComponent and is released in Dispose.
        /// </summary>
        protected internal System.ComponentModel.IContainer components;
        private TransparentPanel p_templates;
        private MetroFramework.Controls.MetroLabel l_exploreTemplate;
        protected internal System.Windows.Forms.Panel panel1;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        protected internal System.Windows.Forms.Panel panel3;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroButton b_browse;

        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        /// <summary>
        /// Filled only by LoadXIFFile, and its header is painted in two levels by the Paint and
        /// CellPainting handlers.
        /// </summary>
        protected internal System.Windows.Forms.DataGridView dgv_objects;
        private MetroFramework.Controls.MetroTextBox tb_devName;
        private MetroFramework.Controls.MetroLabel l_devName;
        private MetroFramework.Controls.MetroCheckBox cb_importDisabled;
        private MetroFramework.Controls.MetroLabel l_emptyTable;
        protected internal System.Windows.Forms.Panel p_devInfo;
        protected internal MetroFramework.Components.MetroToolTip tt_mbmTemplates;


        #endregion

        #region Translation methods

        /// <summary>
        /// Builds the controls, applies the localized resources and connects the grid's paint,
        /// scroll and width events and the form's Load and KeyDown events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmXifTemplates));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tt_mbmTemplates = new MetroFramework.Components.MetroToolTip();
            this.p_templates = new QuameTix.TransparentPanel();
            this.p_devInfo = new System.Windows.Forms.Panel();
            this.l_devName = new MetroFramework.Controls.MetroLabel();
            this.tb_devName = new MetroFramework.Controls.MetroTextBox();
            this.l_emptyTable = new MetroFramework.Controls.MetroLabel();
            this.cb_importDisabled = new MetroFramework.Controls.MetroCheckBox();
            this.b_browse = new MetroFramework.Controls.MetroButton();
            this.dgv_objects = new System.Windows.Forms.DataGridView();
            this.l_exploreTemplate = new MetroFramework.Controls.MetroLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.p_templates.SuspendLayout();
            this.p_devInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_objects)).BeginInit();
            this.SuspendLayout();
            // 
            // tt_mbmTemplates
            // 
            this.tt_mbmTemplates.StyleManager = null;
            // 
            // p_templates
            // 
            resources.ApplyResources(this.p_templates, "p_templates");
            this.p_templates.Controls.Add(this.p_devInfo);
            this.p_templates.Controls.Add(this.l_emptyTable);
            this.p_templates.Controls.Add(this.cb_importDisabled);
            this.p_templates.Controls.Add(this.b_browse);
            this.p_templates.Controls.Add(this.dgv_objects);
            this.p_templates.Controls.Add(this.l_exploreTemplate);
            this.p_templates.Controls.Add(this.panel1);
            this.p_templates.Controls.Add(this.label1);
            this.p_templates.Controls.Add(this.b_cancel);
            this.p_templates.Controls.Add(this.b_save);
            this.p_templates.Controls.Add(this.panel3);
            this.p_templates.Controls.Add(this.label6);
            this.p_templates.Name = "p_templates";
            this.tt_mbmTemplates.SetToolTip(this.p_templates, resources.GetString("p_templates.ToolTip"));
            // 
            // p_devInfo
            // 
            resources.ApplyResources(this.p_devInfo, "p_devInfo");
            this.p_devInfo.Controls.Add(this.l_devName);
            this.p_devInfo.Controls.Add(this.tb_devName);
            this.p_devInfo.Name = "p_devInfo";
            this.tt_mbmTemplates.SetToolTip(this.p_devInfo, resources.GetString("p_devInfo.ToolTip"));
            // 
            // l_devName
            // 
            resources.ApplyResources(this.l_devName, "l_devName");
            this.l_devName.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_devName.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_devName.ForeColor = System.Drawing.Color.Black;
            this.l_devName.Name = "l_devName";
            this.tt_mbmTemplates.SetToolTip(this.l_devName, resources.GetString("l_devName.ToolTip"));
            // 
            // tb_devName
            // 
            resources.ApplyResources(this.tb_devName, "tb_devName");
            this.tb_devName.CustomButton.AccessibleDescription = resources.GetString("resource.AccessibleDescription");
            this.tb_devName.CustomButton.AccessibleName = resources.GetString("resource.AccessibleName");
            this.tb_devName.CustomButton.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("resource.Anchor")));
            this.tb_devName.CustomButton.AutoSize = ((bool)(resources.GetObject("resource.AutoSize")));
            this.tb_devName.CustomButton.AutoSizeMode = ((System.Windows.Forms.AutoSizeMode)(resources.GetObject("resource.AutoSizeMode")));
            this.tb_devName.CustomButton.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("resource.BackgroundImage")));
            this.tb_devName.CustomButton.BackgroundImageLayout = ((System.Windows.Forms.ImageLayout)(resources.GetObject("resource.BackgroundImageLayout")));
            this.tb_devName.CustomButton.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("resource.Dock")));
            this.tb_devName.CustomButton.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("resource.FlatStyle")));
            this.tb_devName.CustomButton.Font = ((System.Drawing.Font)(resources.GetObject("resource.Font")));
            this.tb_devName.CustomButton.Image = ((System.Drawing.Image)(resources.GetObject("resource.Image")));
            this.tb_devName.CustomButton.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.ImageAlign")));
            this.tb_devName.CustomButton.ImageIndex = ((int)(resources.GetObject("resource.ImageIndex")));
            this.tb_devName.CustomButton.ImageKey = resources.GetString("resource.ImageKey");
            this.tb_devName.CustomButton.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("resource.ImeMode")));
            this.tb_devName.CustomButton.Location = ((System.Drawing.Point)(resources.GetObject("resource.Location")));
            this.tb_devName.CustomButton.MaximumSize = ((System.Drawing.Size)(resources.GetObject("resource.MaximumSize")));
            this.tb_devName.CustomButton.Name = "";
            this.tb_devName.CustomButton.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("resource.RightToLeft")));
            this.tb_devName.CustomButton.Size = ((System.Drawing.Size)(resources.GetObject("resource.Size")));
            this.tb_devName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_devName.CustomButton.TabIndex = ((int)(resources.GetObject("resource.TabIndex")));
            this.tb_devName.CustomButton.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("resource.TextAlign")));
            this.tb_devName.CustomButton.TextImageRelation = ((System.Windows.Forms.TextImageRelation)(resources.GetObject("resource.TextImageRelation")));
            this.tb_devName.CustomButton.UseSelectable = true;
            this.tb_devName.CustomButton.Visible = ((bool)(resources.GetObject("resource.Visible")));
            this.tb_devName.ForeColor = System.Drawing.Color.DimGray;
            this.tb_devName.Lines = new string[0];
            this.tb_devName.MaxLength = 32767;
            this.tb_devName.Name = "tb_devName";
            this.tb_devName.PasswordChar = '\0';
            this.tb_devName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_devName.SelectedText = "";
            this.tb_devName.SelectionLength = 0;
            this.tb_devName.SelectionStart = 0;
            this.tb_devName.ShortcutsEnabled = true;
            this.tb_devName.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_mbmTemplates.SetToolTip(this.tb_devName, resources.GetString("tb_devName.ToolTip"));
            this.tb_devName.UseSelectable = true;
            this.tb_devName.WaterMarkColor = System.Drawing.Color.FromArgb(((int)(((byte)(109)))), ((int)(((byte)(109)))), ((int)(((byte)(109)))));
            this.tb_devName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // l_emptyTable
            // 
            resources.ApplyResources(this.l_emptyTable, "l_emptyTable");
            this.l_emptyTable.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_emptyTable.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_emptyTable.ForeColor = System.Drawing.Color.Black;
            this.l_emptyTable.Name = "l_emptyTable";
            this.tt_mbmTemplates.SetToolTip(this.l_emptyTable, resources.GetString("l_emptyTable.ToolTip"));
            // 
            // cb_importDisabled
            // 
            resources.ApplyResources(this.cb_importDisabled, "cb_importDisabled");
            this.cb_importDisabled.Checked = true;
            this.cb_importDisabled.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_importDisabled.Name = "cb_importDisabled";
            this.cb_importDisabled.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_mbmTemplates.SetToolTip(this.cb_importDisabled, resources.GetString("cb_importDisabled.ToolTip"));
            this.cb_importDisabled.UseSelectable = true;
            // 
            // b_browse
            // 
            resources.ApplyResources(this.b_browse, "b_browse");
            this.b_browse.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(236)))), ((int)(((byte)(224)))));
            this.b_browse.ForeColor = System.Drawing.Color.DimGray;
            this.b_browse.Name = "b_browse";
            this.tt_mbmTemplates.SetToolTip(this.b_browse, resources.GetString("b_browse.ToolTip"));
            this.b_browse.UseSelectable = true;
            this.b_browse.UseVisualStyleBackColor = false;
            this.b_browse.Click += new System.EventHandler(this.b_browse_Click);
            // 
            // dgv_objects
            // 
            resources.ApplyResources(this.dgv_objects, "dgv_objects");
            this.dgv_objects.AllowUserToAddRows = false;
            this.dgv_objects.AllowUserToDeleteRows = false;
            this.dgv_objects.AllowUserToResizeRows = false;
            this.dgv_objects.BackgroundColor = System.Drawing.Color.White;
            this.dgv_objects.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_objects.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_objects.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.ControlLight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_objects.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_objects.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_objects.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_objects.EnableHeadersVisualStyles = false;
            this.dgv_objects.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_objects.Name = "dgv_objects";
            this.dgv_objects.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_objects.RowHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_objects.RowHeadersVisible = false;
            this.dgv_objects.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_objects.RowTemplate.Height = 25;
            this.tt_mbmTemplates.SetToolTip(this.dgv_objects, resources.GetString("dgv_objects.ToolTip"));
            this.dgv_objects.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgv_objects_CellPainting);
            this.dgv_objects.ColumnWidthChanged += new System.Windows.Forms.DataGridViewColumnEventHandler(this.dgv_objects_ColumnWidthChanged);
            this.dgv_objects.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dgv_objects_Scroll);
            this.dgv_objects.Paint += new System.Windows.Forms.PaintEventHandler(this.dgv_objects_Paint);
            // 
            // l_exploreTemplate
            // 
            resources.ApplyResources(this.l_exploreTemplate, "l_exploreTemplate");
            this.l_exploreTemplate.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_exploreTemplate.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_exploreTemplate.ForeColor = System.Drawing.Color.Black;
            this.l_exploreTemplate.Name = "l_exploreTemplate";
            this.tt_mbmTemplates.SetToolTip(this.l_exploreTemplate, resources.GetString("l_exploreTemplate.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_mbmTemplates.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Name = "label1";
            this.tt_mbmTemplates.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_mbmTemplates.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_mbmTemplates.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_mbmTemplates.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Name = "label6";
            this.tt_mbmTemplates.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // frmXifTemplates
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.p_templates);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmXifTemplates";
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.tt_mbmTemplates.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmXIFTemplates_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmXifTemplates_KeyDown);
            this.p_templates.ResumeLayout(false);
            this.p_templates.PerformLayout();
            this.p_devInfo.ResumeLayout(false);
            this.p_devInfo.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_objects)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

    }
}
