/*
 * A dialog that asks a connected device which hardware tests it offers, lists the ones it
 * recognises, and runs them, showing each result in its grid row. On load it subscribes to the
 * comm object's message and connection-loss events, sends "HWTEST?", and polls isDiscovering until
 * InfoReceived has parsed the reply into test codes, or until about two seconds pass. Each code
 * found in _hwTest.AllTests becomes a row with a Go button, a description, a progress cell and a
 * message cell. Either start button sets isTesting, so later HWTEST lines reach ParseTestResult,
 * which moves onto the UI thread and colours the matching row. Closing unsubscribes both events.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using JalvirixComm;
using MetroFramework;
using QuameTix.Properties;
using System.Threading;
using System.Text.RegularExpressions;

namespace QuameTix
{
    public class frmHardwareTest : MetroFramework.Forms.MetroForm
    {
        #region Variables & Props

        /// <summary>
        /// Built from the two protocol objects; its AllTests list is the catalogue that codes
        /// reported by the device are matched against.
        /// </summary>
        IntesisHwTest _hwTest;
        /// <summary>
        /// Checked for null before disconnecting or unsubscribing, but Load and the start handlers
        /// use it without a check.
        /// </summary>
        private V6CommObject _mComm;

        /// <summary>
        /// Holds every test that got a grid row. ParseTestResult ignores any result whose code is
        /// not in this list.
        /// </summary>
        List<HwTest> _existingTests;
        /// <summary>
        /// Test codes from the discovery reply. Load sets it to an empty list, then InfoReceived
        /// replaces it.
        /// </summary>
        List<string> _parsedTests;
        /// <summary>
        /// Set by Load just before the query is sent and cleared by InfoReceived on the first
        /// HWTEST line. Load polls it to know when discovery is over.
        /// </summary>
        bool isDiscovering = false;
        /// <summary>
        /// Set by both start handlers and reset nowhere in this class. InfoReceived checks
        /// isDiscovering first, so discovery replies take priority over test results.
        /// </summary>
        bool isTesting = false;

        /// <summary>
        /// These delegates let the thread-safe helpers below call themselves again through Invoke
        /// on the form's thread.
        /// </summary>
        private delegate void AddRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow);
        private delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);
        private delegate void UpdateRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow, int index);

        #endregion

        #region Constructor

        // C'tor
        public frmHardwareTest(JalvirixComm.V6CommObject comm, Internal_Protocol internalProt, External_Protocol externalProt)
        {
            Owner = Program.GetMainForm(null);

            _mComm = comm;
            _hwTest = new IntesisHwTest(internalProt, externalProt);

            _existingTests = new List<HwTest>();

            // Creates the controls and attaches the Load and KeyDown handlers, so it must run
            // before anything touches dgv_tests.
            InitializeComponent();

            JalvirixAnalytics.TrackScreen(this.Name);
        }

        #endregion

        #region  [Custom Methods]

        // Custom Tooltips
        private void SetCustomTooltips()
        {
            // Customise tooltip because can not be done from properties window: 
            // In this case there is more than one control assigned to the same tooltip

            tt_hwTest.SetToolTip(b_testStart, Resources.tooltip_b_testStart);
            tt_hwTest.SetToolTip(b_testStart, Resources.tooltip_b_testStart);
            tt_hwTest.SetToolTip(b_close, Resources.tooltip_b_close);
        }

        // Thread-safe controls 
        public void AddRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow)
        {
            // When called from another thread, the call is repeated on the form's thread, and
            // Invoke blocks until the row has been added.
            if (dgv.InvokeRequired)
            {
                AddRowInDataGridViewCallback d = new AddRowInDataGridViewCallback(AddRowInDataGridView);
                Invoke(d, new object[] { dgv, dgvRow });
            }
            else
            {
                dgv.Rows.Add(dgvRow);
            }
        }

        public void UpdateRowInDataGridView(DataGridView dgv, DataGridViewRow dgvRow, int rowIndex)
        {
            if (dgv.InvokeRequired)
            {
                UpdateRowInDataGridViewCallback d = new UpdateRowInDataGridViewCallback(UpdateRowInDataGridView);
                Invoke(d, new object[] { dgv, dgvRow, rowIndex });
            }
            else
            {
                // A row is replaced by removing it and inserting the new one at the same index, so
                // rowIndex must be a valid row index.
                dgv.Rows.RemoveAt(rowIndex);
                dgv.Rows.Insert(rowIndex, dgvRow);
            }
        }

        // SetControlProperties (Color and Enabled properies)
        private void SetControlProperties(Control ctrl, Color backColor, Boolean enabled, Boolean visible)
        {
            // This follows the same marshaling pattern as the grid helpers: back color, Enabled
            // and Visible are all set on the UI thread in one call.
            if (ctrl.InvokeRequired)
            {
                SetControlPropertiesCallback d = new SetControlPropertiesCallback(SetControlProperties);
                Invoke(d, new object[] { ctrl, backColor, enabled, visible });
            }
            else
            {
                ctrl.BackColor = backColor;
                ctrl.Enabled = enabled;
                ctrl.Visible = visible;
            }

        }

        /// <summary>
        /// When the comm object reports a lost connection, the form disconnects it; the grid is not
        /// changed.
        /// </summary>
        private void CommLossConnection(object sender, EventArgs e)
        {
            if (_mComm != null)
            {
                _mComm.Disconnect();
            }
        }

        #endregion

        #region Methods

        private void InfoReceived(object s, EventArgs e)
        {
            
            // One message can carry several CRLF-separated lines, and each line is routed
            // separately depending on which phase is active.
            string[] info = Regex.Split(s.ToString(), "\r\n");

            foreach (string str in info)
            {
                if (isDiscovering)
                {
                    if (str.Contains("HWTEST"))
                    {
                        // Only the first HWTEST line is taken as the test list. After that
                        // isDiscovering is false, so later lines in the same message go to the
                        // isTesting branch if it is set.
                        this._parsedTests = ExtractTestsFromLine(str.ToString());
                        isDiscovering = false;
                    }
                }
                else if (isTesting)
                {
                    if (str.Contains("HWTEST"))
                    {
                        ParseTestResult(str.ToString());
                    }
                }
               
            }
        }

        private List<string> ExtractTestsFromLine(string line)
        {
            List<string> tests = new List<string>();
            // For example, "HWTEST:A;B;C" splits into "HWTEST" and "A;B;C". Only element 1 is
            // used, so any text after a second ':' is dropped, and a line with no ':' throws here.
            string[] start_split = line.Split(new char[] { ':' });

            // "A;B;C" becomes the codes "A", "B" and "C", in the order the device sent them.
            string[] listOfTests = start_split[1].Split(new char[] { ';' });

            foreach (string str in listOfTests)
            {
                tests.Add(str);
            }

            return tests;
        }

        private void FillTestTable(List<string> parsedTests)
        {
            // This adds rows to dgv_tests directly, so it has to run on the UI thread. Load calls
            // it there.
            foreach (string parsedTest in parsedTests)
            {
                DataGridViewRow row = CreateTestRow(parsedTest);
                
                if (row != null)
                    this.dgv_tests.Rows.Add(row);
            }
        }

        private DataGridViewRow CreateTestRow(string parsedTextName)
        {
            // Create a new row
            DataGridViewRow row = new DataGridViewRow();

            // Check if existing test
            int testIndex = _hwTest.AllTests.FindIndex(x => x.code == parsedTextName);
            // Codes the catalogue doesn't know produce no row. FillTestTable skips the null.
            if (testIndex == -1)
            {
                return null;
            }
            else
            {
                HwTest theTest = _hwTest.AllTests[testIndex];
                // Each row carries its test in Tag, so ParseTestResult and the Go button find the
                // test from the row even after the grid is sorted.
                _existingTests.Add(theTest);
                row.Tag = theTest;

                // Rendering components 

                DataGridViewCell cell = new DataGridViewTextBoxCell();
                DataGridViewCheckBoxCell chkcell = new DataGridViewCheckBoxCell();
                DataGridViewCell btn = new DataGridViewButtonCell();
                DataGridViewProgressCell pb = new DataGridViewProgressCell();

                // Cells are added in column order: button, description, progress, message.
                // ParseTestResult and the start handlers depend on this when they use Cells[2] and
                // Cells[3].
                btn = new DataGridViewButtonCell();
                btn.Value = "Go";
                row.Cells.Add(btn);

                cell = new DataGridViewTextBoxCell();
                cell.Value = theTest.description;
                row.Cells.Add(cell);

                pb = new DataGridViewProgressCell();
                pb.ProgressBarStyle = ProgressBarStyle.Continuous;
                pb.Value = 0;
                row.Cells.Add(pb);

                cell = new DataGridViewTextBoxCell();
                cell.Value = "";
                row.Cells.Add(cell);

                return row;
            }
        }

        private void ParseTestResult(string line)
        {
            if (line == "")
                return;

            // The call repeats itself on the UI thread and returns, so the parsing below always
            // runs on the UI thread.
            if (this.InvokeRequired)
            {
                Invoke(new Action<string>(ParseTestResult), new object[] { line });
                return;
            }

            string part1 = line.Split((new Char[] { ':' }))[0];

            // Set the test, result and message
            if (part1 == "HWTEST")
            {
                // For example, "HWTEST:T1=OK;done" gives testCode "T1" and result "OK;done". A
                // line with no '=' throws on the next line when it reads element [1].
                string testCode = (line.Split((new Char[] { ':' }))[1]).Split((new Char[] { '=' }))[0];
                string result = (line.Split((new Char[] { ':' }))[1]).Split((new Char[] { '=' }))[1];

                int testIndex = _existingTests.FindIndex(x => x.code == testCode);

                if (testIndex != -1)
                {
                    // The row is found through its Tag; this writes to the grid directly, so it
                    // has to run on the UI thread.
                    DataGridViewRow currentRow = null;
                    // Every row is scanned, so if two rows carry the same code, the last one is
                    // updated.
                    foreach (DataGridViewRow r in this.dgv_tests.Rows)
                        if (((HwTest)r.Tag).code == testCode) currentRow = r;

                    DataGridViewProgressCell cellProgress = (DataGridViewProgressCell)currentRow.Cells[2];

                    cellProgress.ProgressBarStyle = ProgressBarStyle.Continuous;

                    // Only a first segment of exactly "OK" marks success in green. Any other value
                    // shows "ERR" with a red row.
                    if (result.Split((new Char[] { ';' }))[0] == "OK")
                    {
                        cellProgress.Value = "OK";
                        cellProgress.ErrorText = "OK";
                        currentRow.DefaultCellStyle.BackColor = Color.YellowGreen;

                    }
                    else
                    {
                        cellProgress.Value = "ERR";
                        cellProgress.ErrorText = "FAILED";
                        currentRow.DefaultCellStyle.BackColor = Color.LightCoral;
                    }

                    // In "OK;done", the part after the first ';' ("done") goes into the message
                    // column. With no ';' the message cell is cleared.
                    if (result.Split((new Char[] { ';' })).Length > 1)
                    {
                        string message = result.Split((new Char[] { ';' }))[1];
                        currentRow.Cells[3].Value = message;

                    }
                    else
                    {
                        currentRow.Cells[3].Value = "";
                    }
                }

            }

        }
        #endregion

        #region Form Events

        private void b_scanStart_Click(object sender, EventArgs e)
        {
            // Setting isTesting without clearing the grid means results for every row can be
            // applied as they arrive.
            isTesting = true;

            foreach(DataGridViewRow row in dgv_tests.Rows)
            {
                // Each row goes back to white with a marquee bar, which stays until
                // ParseTestResult sets the row's result.
                row.DefaultCellStyle.BackColor = Color.White;
                DataGridViewProgressCell cellProgress = (DataGridViewProgressCell)row.Cells[2];

                cellProgress.ProgressBarStyle = ProgressBarStyle.Marquee;
            }

            // A single command starts all tests. The results come back as separate HWTEST lines.
            _mComm.SendString("HWTEST:START", true);
        }

        private void b_close_Click(object sender, EventArgs e)
        {
            if (_mComm != null)
            {
                // Unsubscribing before Close stops the comm object from calling back into the
                // closed form.
                _mComm.NewCommMessage -= InfoReceived;
                _mComm.ConnectionLoss -= CommLossConnection;
            }
          
            Close();
        }


        private void dgv_tests_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView dgv = (DataGridView)sender;

            // A click counts only on the Go button column of a data row; header clicks have
            // RowIndex -1.
            if (dgv.Columns[e.ColumnIndex] is DataGridViewButtonColumn && e.RowIndex >= 0)
            {
                isTesting = true;

                int testIndex = e.RowIndex;
                dgv.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.White;

                DataGridViewProgressCell cellProgress = (DataGridViewProgressCell)dgv.Rows[e.RowIndex].Cells[2];

                cellProgress.ProgressBarStyle = ProgressBarStyle.Marquee;

                // The row's Tag holds its test, so sorting the grid does not change the mapping.
                var test = (HwTest)dgv.Rows[testIndex].Tag;

                // For test code "T1" this sends "HWTEST:T1:START".
                _mComm.SendString("HWTEST:" + test.code + ":START", true);
            }
                

        }

        private void frmHardwareTest_Load(object sender, EventArgs e)
        {
            // Set the tab order in the whole PAGE
            TabOrderManager tom = new TabOrderManager(this);
            // The tab order is set before the grid is filled with rows.
            tom.SetTabOrder();

            // Set events
            _mComm.NewCommMessage += InfoReceived;
            _mComm.ConnectionLoss += CommLossConnection;

            // Set tootlips for this form
            SetCustomTooltips();

            // Clear the tests datagrid
            dgv_tests.Rows.Clear();

            // Get the existing tests through MAPS
            this._parsedTests = new List<string>();
            isDiscovering = true;
            // This counts 10 ms sleeps. The limit of 200 gives about two seconds, and the UI
            // thread is blocked the whole time.
            int timeoutCont = 0;

            // Send the command
            _mComm.SendString("HWTEST?", true);

            // Wait until we get the tests back...
            while (isDiscovering)
            {
                if (timeoutCont >= 200)
                    break;

                timeoutCont++;

                System.Threading.Thread.Sleep(10);
            }

            // The count reaches 200 only when the loop ran out of time. In that case the events
            // are released and the user is told the test could not start.
            if (timeoutCont == 200)
            {
                // Free the event
                if (_mComm != null)
                {
                    _mComm.NewCommMessage -= InfoReceived;
                    _mComm.ConnectionLoss -= CommLossConnection;
                }

                MetroMessageBox.Show(Application.OpenForms[0], "Unable to launch the Hardware Test", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                Close();
            }

            // And fill the table
            FillTestTable(_parsedTests);
        }

        private void frmHardwareTest_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape key pressed -> close form
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                // KeyPreview is true, so Escape reaches the form even while a child control has
                // focus. It closes the form the same way as the close button, unsubscribing first.
                b_close_Click(null, null);
            }
        }
                
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposed with the form in Dispose below.
        /// </summary>
        protected internal System.ComponentModel.IContainer components = null;
        protected internal System.Windows.Forms.Panel p_hardwareTest;
        protected internal System.Windows.Forms.Panel panel3;
        public System.Windows.Forms.DataGridView dgv_tests;
        protected internal System.Windows.Forms.DataGridViewButtonColumn dataGridViewButtonColumn1;
        protected internal System.Windows.Forms.Panel panel2;
        protected internal DataGridViewProgressColumn dataGridViewProgressColumn1;
        protected internal MetroFramework.Components.MetroToolTip tt_hwTest;
        protected internal System.Windows.Forms.DataGridViewButtonColumn Column2;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal DataGridViewProgressColumn col_status;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        protected internal System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal DataGridViewProgressColumn dataGridViewProgressColumn2;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroButton b_testStart;
        private MetroFramework.Controls.MetroButton b_close;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroLabel label1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The four columns of dgv_tests are added here in the same order as the cells built by
        /// CreateTestRow.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmHardwareTest));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.p_hardwareTest = new System.Windows.Forms.Panel();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.b_close = new MetroFramework.Controls.MetroButton();
            this.dgv_tests = new System.Windows.Forms.DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.col_status = new DataGridViewProgressColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.b_testStart = new MetroFramework.Controls.MetroButton();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.tt_hwTest = new MetroFramework.Components.MetroToolTip();
            this.dataGridViewButtonColumn1 = new System.Windows.Forms.DataGridViewButtonColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewProgressColumn2 = new DataGridViewProgressColumn();
            this.p_hardwareTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_tests)).BeginInit();
            this.SuspendLayout();
            // 
            // p_hardwareTest
            // 
            resources.ApplyResources(this.p_hardwareTest, "p_hardwareTest");
            this.p_hardwareTest.Controls.Add(this.label1);
            this.p_hardwareTest.Controls.Add(this.panel2);
            this.p_hardwareTest.Controls.Add(this.label2);
            this.p_hardwareTest.Controls.Add(this.b_close);
            this.p_hardwareTest.Controls.Add(this.dgv_tests);
            this.p_hardwareTest.Controls.Add(this.b_testStart);
            this.p_hardwareTest.Controls.Add(this.panel3);
            this.p_hardwareTest.Controls.Add(this.label6);
            this.p_hardwareTest.Name = "p_hardwareTest";
            this.tt_hwTest.SetToolTip(this.p_hardwareTest, resources.GetString("p_hardwareTest.ToolTip"));
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Name = "label1";
            this.tt_hwTest.SetToolTip(this.label1, resources.GetString("label1.ToolTip"));
            this.label1.WrapToLine = true;
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Name = "panel2";
            this.tt_hwTest.SetToolTip(this.panel2, resources.GetString("panel2.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_hwTest.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // b_close
            // 
            resources.ApplyResources(this.b_close, "b_close");
            this.b_close.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_close.ForeColor = System.Drawing.Color.DimGray;
            this.b_close.Name = "b_close";
            this.tt_hwTest.SetToolTip(this.b_close, resources.GetString("b_close.ToolTip"));
            this.b_close.UseSelectable = true;
            this.b_close.UseVisualStyleBackColor = false;
            this.b_close.Click += new System.EventHandler(this.b_close_Click);
            // 
            // dgv_tests
            // 
            resources.ApplyResources(this.dgv_tests, "dgv_tests");
            this.dgv_tests.AllowUserToAddRows = false;
            this.dgv_tests.AllowUserToDeleteRows = false;
            this.dgv_tests.AllowUserToResizeRows = false;
            this.dgv_tests.BackgroundColor = System.Drawing.Color.White;
            this.dgv_tests.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_tests.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgv_tests.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_tests.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgv_tests.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.dataGridViewTextBoxColumn2,
            this.col_status,
            this.Column1});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8F);
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_tests.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_tests.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_tests.EnableHeadersVisualStyles = false;
            this.dgv_tests.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_tests.Name = "dgv_tests";
            this.dgv_tests.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_tests.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_tests.RowHeadersVisible = false;
            this.dgv_tests.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.AutoSizeToAllHeaders;
            this.dgv_tests.RowTemplate.Height = 25;
            this.tt_hwTest.SetToolTip(this.dgv_tests, resources.GetString("dgv_tests.ToolTip"));
            this.dgv_tests.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_tests_CellContentClick);
            // 
            // Column2
            // 
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // col_status
            // 
            this.col_status.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.col_status, "col_status");
            this.col_status.Name = "col_status";
            this.col_status.ReadOnly = true;
            this.col_status.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.col_status.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // Column1
            // 
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            // 
            // b_testStart
            // 
            resources.ApplyResources(this.b_testStart, "b_testStart");
            this.b_testStart.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_testStart.ForeColor = System.Drawing.Color.DimGray;
            this.b_testStart.Name = "b_testStart";
            this.tt_hwTest.SetToolTip(this.b_testStart, resources.GetString("b_testStart.ToolTip"));
            this.b_testStart.UseSelectable = true;
            this.b_testStart.UseVisualStyleBackColor = false;
            this.b_testStart.Click += new System.EventHandler(this.b_scanStart_Click);
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.BackColor = System.Drawing.Color.LightGray;
            this.panel3.Name = "panel3";
            this.tt_hwTest.SetToolTip(this.panel3, resources.GetString("panel3.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.DimGray;
            this.label6.Name = "label6";
            this.tt_hwTest.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // tt_hwTest
            // 
            this.tt_hwTest.StyleManager = null;
            // 
            // dataGridViewButtonColumn1
            // 
            resources.ApplyResources(this.dataGridViewButtonColumn1, "dataGridViewButtonColumn1");
            this.dataGridViewButtonColumn1.Name = "dataGridViewButtonColumn1";
            this.dataGridViewButtonColumn1.ReadOnly = true;
            this.dataGridViewButtonColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewButtonColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewProgressColumn2
            // 
            this.dataGridViewProgressColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            resources.ApplyResources(this.dataGridViewProgressColumn2, "dataGridViewProgressColumn2");
            this.dataGridViewProgressColumn2.Name = "dataGridViewProgressColumn2";
            this.dataGridViewProgressColumn2.ReadOnly = true;
            this.dataGridViewProgressColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewProgressColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // frmHardwareTest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.p_hardwareTest);
            this.KeyPreview = true;
            this.Name = "frmHardwareTest";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.tt_hwTest.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmHardwareTest_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmHardwareTest_KeyDown);
            this.p_hardwareTest.ResumeLayout(false);
            this.p_hardwareTest.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_tests)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
