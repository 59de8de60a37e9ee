#region
using JalvirixComm;
using QuameTix.Projects;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
#endregion

namespace QuameTix
{
    /// <summary>
    /// The signals of the open project with their values on the gateway. The gateway reports each change of
    /// a value in a line of the side it belongs to ("0" internal, "1" external); the project reads the signal
    /// and the value from it, and the value's cell is coloured for a moment. A value can be asked for
    /// (double click, or Refresh for all of them) and a writable one typed in and sent.
    /// </summary>
    public class frmDiagnosticSignals : DockContent
    {
        #region Global variables
        /// <summary>
        /// Pause in milliseconds between two batches of changed values painted.
        /// </summary>
        private const int UPDATECOLOR_TOUT = 200;
        /// <summary>
        /// How long in milliseconds a changed value keeps its colour.
        /// </summary>
        private const int RESTORECOLOR_TOUT = 1000;
        /// <summary>
        /// Pause in milliseconds between the questions of a refresh, so that the gateway is not flooded.
        /// </summary>
        private const int REFRESH_TOUT = 50;
        /// <summary>
        /// The BACnet priority of a written value when none is chosen.
        /// </summary>
        private const string DEFAULT_PRIORITY = "16";
        /// <summary>
        /// A change of value: the side and prefix, the hexadecimal identifier, "=" and the value.
        /// </summary>
        private static readonly Regex ChangeOfValueLine = new Regex(@"^(\d\w+):[0-9A-Fa-f]+=");

        private readonly Project _mProject;
        private readonly V6CommObject _mComm;
        /// <summary>
        /// Values received and not painted yet: configuration id, value column, value. Filled by the
        /// communication thread, emptied by the update colour thread on the UI thread.
        /// </summary>
        private readonly List<Tuple<int, int, double>> _changes = new List<Tuple<int, int, double>>();
        /// <summary>
        /// Cells coloured by a change, with the time they were.
        /// </summary>
        private readonly Dictionary<DataGridViewCell, DateTime> _changedCells = new Dictionary<DataGridViewCell, DateTime>();
        private readonly Dictionary<int, DataGridViewRow> _rows = new Dictionary<int, DataGridViewRow>();
        private int _internalValueColumn = -1;
        private int _externalValueColumn = -1;
        private int _internalPriorityColumn = -1;
        private int _externalPriorityColumn = -1;
        private Thread _updateColorThread;
        private Thread _restoreColorThread;
        private Thread _refreshThread;
        private bool _stopRefresh;
        public bool StopChangeColorThread = true;
        public bool UpdateColorThreadRunning;
        public bool RestoreColorThreadRunning;
        public bool RefreshThreadRunning;

        protected internal Panel panel1;
        protected internal FlowLayoutPanel flowLayoutPanel1;
        protected internal DataGridView dgv_signals;
        private MetroFramework.Controls.MetroButton b_refresh;
        private MetroFramework.Controls.MetroButton b_clear;
        private System.ComponentModel.IContainer components;
        #endregion

        public frmDiagnosticSignals(Project mProject, V6CommObject mComm)
        {
            _mProject = mProject;
            _mComm = mComm;
            InitializeComponent();
            CreateColumns();
            PopulateSignals();
            if (_mComm != null)
                _mComm.NewCommMessage += CommReceived;
        }

        #region Signals
        /// <summary>
        /// "#", then each side's value column, the side's name as its header. A BACnet side writes with a
        /// priority, chosen in a column before its value; so the value columns fall where the projects look
        /// for them (the internal value at 1, or at 2 after a BACnet priority).
        /// </summary>
        private void CreateColumns()
        {
            dgv_signals.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_number", HeaderText = "#", Width = 45, ReadOnly = true });
            bool internalBacnet = _mProject._internalProtocol == Internal_Protocol.BACNET || _mProject._internalProtocol == Internal_Protocol.BACNETROUTER;
            if (internalBacnet)
                _internalPriorityColumn = dgv_signals.Columns.Add(PriorityColumn());
            _internalValueColumn = dgv_signals.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_internalValue", HeaderText = _mProject.GetInternalTabName(), Width = 140 });
            if (_mProject._externalProtocol != External_Protocol.DUMMY)
            {
                if (_mProject._externalProtocol == External_Protocol.BACNET)
                    _externalPriorityColumn = dgv_signals.Columns.Add(PriorityColumn());
                _externalValueColumn = dgv_signals.Columns.Add(new DataGridViewTextBoxColumn { Name = "col_externalValue", HeaderText = _mProject.GetExternalTabName(), Width = 140 });
            }
            foreach (DataGridViewColumn column in dgv_signals.Columns)
                column.SortMode = DataGridViewColumnSortMode.NotSortable;
        }

        private static DataGridViewComboBoxColumn PriorityColumn()
        {
            DataGridViewComboBoxColumn column = new DataGridViewComboBoxColumn { HeaderText = "Priority", Width = 60, FlatStyle = FlatStyle.Flat };
            column.Items.AddRange(Enumerable.Range(1, 16).Select(p => p.ToString()).ToArray());
            return column;
        }

        /// <summary>
        /// A row for each signal of the project that the gateway holds (one that can be asked for), as the
        /// project would be sent: the project's lists of enabled objects, which the gateway's lines count,
        /// are made first.
        /// </summary>
        private void PopulateSignals()
        {
            _rows.Clear();
            _changedCells.Clear();
            dgv_signals.Rows.Clear();
            List<DataGridViewRow> signals;
            string message;
            if (!_mProject.PreXBLActions(out message))
                JalvirixLog.WriteError("Diagnostic signals: " + message);
            if (!_mProject.PopulateSignalsGridView(out signals, out message))
            {
                JalvirixLog.WriteError("Diagnostic signals: " + message);
                return;
            }
            for (int i = 0; i < signals.Count; i++)
            {
                int configId = Convert.ToInt32(signals[i].Cells[0].Value) - 1;
                if (!_mProject.IsEnabledObject(configId) || _mProject.CreateAskValueLines(configId).All(string.IsNullOrEmpty))
                    continue;
                DataGridViewRow row = dgv_signals.Rows[dgv_signals.Rows.Add()];
                row.Tag = i;
                row.Cells[0].Value = configId + 1;
                SetSide(row, _internalPriorityColumn, _internalValueColumn, _mProject.CheckWriteEnabledInternal(i), _mProject.GetInternalDiagnosticTooltip(i));
                if (_externalValueColumn != -1)
                    SetSide(row, _externalPriorityColumn, _externalValueColumn, _mProject.CheckWriteEnabledExternal(i), _mProject.GetExternalDiagnosticTooltip(i));
                _rows[configId] = row;
            }
        }

        private static void SetSide(DataGridViewRow row, int priorityColumn, int valueColumn, bool writable, string tooltip)
        {
            row.Cells[valueColumn].ReadOnly = !writable;
            row.Cells[valueColumn].ToolTipText = tooltip;
            if (priorityColumn != -1)
            {
                row.Cells[priorityColumn].Value = DEFAULT_PRIORITY;
                row.Cells[priorityColumn].ReadOnly = !writable;
            }
        }

        /// <summary>
        /// Empties every value (the gateway reports them anew once connected), taking the signals of the
        /// project as they are now. May be called from any thread.
        /// </summary>
        public void ClearValues()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(ClearValues));
                return;
            }
            lock (_changes)
            {
                _changes.Clear();
            }
            PopulateSignals();
        }
        #endregion

        #region Gateway lines
        /// <summary>
        /// Text received from the gateway (on the communication thread): each change of value of this
        /// project's sides is read by the project and queued for the update colour thread.
        /// </summary>
        private void CommReceived(object sender, EventArgs e)
        {
            foreach (string line in Regex.Split(sender.ToString(), "\r\n"))
            {
                Match match = ChangeOfValueLine.Match(line);
                int column;
                if (!match.Success)
                    continue;
                if (match.Groups[1].Value == "0" + _mProject.GetInternalPrefix())
                    column = _internalValueColumn;
                else if (match.Groups[1].Value == "1" + _mProject.GetExternalPrefix() && _externalValueColumn != -1)
                    column = _externalValueColumn;
                else
                    continue;

                int id = -1;
                double value = 0;
                int optParam = 0;
                _mProject.ParseChangeOfValue(line, ref id, ref value, line[0] - '0', ref optParam);
                if (id < 0)
                    continue;
                lock (_changes)
                {
                    _changes.Add(Tuple.Create(id, column, value));
                }
            }
        }

        private void SendLine(string line)
        {
            if (!string.IsNullOrEmpty(line) && _mComm != null)
                _mComm.SendString(line, false);
        }

        /// <summary>
        /// Asks the gateway for every value, one signal after the other, on a thread of its own; the
        /// answers come back as changes of value.
        /// </summary>
        private void RefreshValues()
        {
            if (RefreshThreadRunning)
                return;
            List<int> ids = _rows.Keys.ToList();
            _stopRefresh = false;
            RefreshThreadRunning = true;
            _refreshThread = new Thread(() =>
            {
                try
                {
                    foreach (int id in ids)
                    {
                        if (_stopRefresh)
                            break;
                        foreach (string line in _mProject.CreateAskValueLines(id))
                            SendLine(line);
                        Thread.Sleep(REFRESH_TOUT);
                    }
                }
                catch (Exception ex)
                {
                    JalvirixLog.WriteError(ex);
                }
                RefreshThreadRunning = false;
            });
            _refreshThread.IsBackground = true;
            _refreshThread.Start();
        }

        /// <summary>
        /// Stops a refresh under way, so that no value is asked for any more, and waits for it.
        /// </summary>
        public void ForceStopRefreshValues()
        {
            _stopRefresh = true;
            while (RefreshThreadRunning)
                Thread.Sleep(10);
        }
        #endregion

        #region Colour threads
        /// <summary>
        /// Starts the two threads that paint the changed values and take their colour back.
        /// </summary>
        public void StartChangeColorThread()
        {
            StopChangeColorThread = false;
            if (!UpdateColorThreadRunning)
            {
                UpdateColorThreadRunning = true;
                _updateColorThread = new Thread(UpdateColorThread);
                _updateColorThread.IsBackground = true;
                _updateColorThread.Start();
            }
            if (!RestoreColorThreadRunning)
            {
                RestoreColorThreadRunning = true;
                _restoreColorThread = new Thread(RestoreColorThread);
                _restoreColorThread.IsBackground = true;
                _restoreColorThread.Start();
            }
        }

        /// <summary>
        /// Every UPDATECOLOR_TOUT ms moves the queued values into their cells on the UI thread, coloured.
        /// </summary>
        private void UpdateColorThread()
        {
            while (!StopChangeColorThread)
            {
                try
                {
                    if (IsHandleCreated)
                        Invoke(new Action(ShowChanges));
                    Thread.Sleep(UPDATECOLOR_TOUT);
                }
                catch (Exception ex)
                {
                    JalvirixLog.WriteError(ex);
                }
            }
            UpdateColorThreadRunning = false;
        }

        private void ShowChanges()
        {
            List<Tuple<int, int, double>> changes;
            lock (_changes)
            {
                changes = _changes.ToList();
                _changes.Clear();
            }
            foreach (Tuple<int, int, double> change in changes)
            {
                DataGridViewRow row;
                if (!_rows.TryGetValue(change.Item1, out row))
                    continue;
                DataGridViewCell cell = row.Cells[change.Item2];
                if (cell.IsInEditMode)
                    continue;
                cell.Value = change.Item3.ToString(CultureInfo.InvariantCulture);
                cell.Style.BackColor = JalvirixColors.DIAGNOSTIC_HIGHLIGHT_BACKCOLOR;
                _changedCells[cell] = DateTime.Now;
            }
        }

        /// <summary>
        /// Gives the cells whose change is older than RESTORECOLOR_TOUT ms their own colour back.
        /// </summary>
        private void RestoreColorThread()
        {
            while (!StopChangeColorThread)
            {
                try
                {
                    if (IsHandleCreated)
                        Invoke(new Action(RestoreColors));
                    Thread.Sleep(RESTORECOLOR_TOUT / 4);
                }
                catch (Exception ex)
                {
                    JalvirixLog.WriteError(ex);
                }
            }
            RestoreColorThreadRunning = false;
        }

        private void RestoreColors()
        {
            DateTime now = DateTime.Now;
            foreach (DataGridViewCell cell in _changedCells.Where(c => (now - c.Value).TotalMilliseconds >= RESTORECOLOR_TOUT).Select(c => c.Key).ToList())
            {
                cell.Style.BackColor = Color.Empty;
                _changedCells.Remove(cell);
            }
        }
        #endregion

        #region Window events
        private void frmDiagnosticSignals_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();
            Icon = JalvirixOem.Icon;
            panel1.BackColor = JalvirixOem.CorporativeColor;
            // DoubleBuffered is protected on Control, so it is set through reflection to reduce flicker
            // while values change.
            dgv_signals.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(dgv_signals, true, null);
        }

        private void b_refresh_Click(object sender, EventArgs e)
        {
            RefreshValues();
        }

        private void b_clear_Click(object sender, EventArgs e)
        {
            ClearValues();
        }

        /// <summary>
        /// A double click on a value asks the gateway for it.
        /// </summary>
        private void dgv_signals_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || (e.ColumnIndex != _internalValueColumn && e.ColumnIndex != _externalValueColumn))
                return;
            SendLine(_mProject.CreateAskValueLine(e.ColumnIndex, Convert.ToInt32(dgv_signals.Rows[e.RowIndex].Cells[0].Value) - 1));
        }

        /// <summary>
        /// A value typed in is sent to the gateway, with the priority of its side where it has one.
        /// </summary>
        private void dgv_signals_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || (e.ColumnIndex != _internalValueColumn && e.ColumnIndex != _externalValueColumn))
                return;
            DataGridViewRow row = dgv_signals.Rows[e.RowIndex];
            object value = row.Cells[e.ColumnIndex].Value;
            if (value == null || value.ToString().Trim().Length == 0)
                return;
            int priorityColumn = e.ColumnIndex == _internalValueColumn ? _internalPriorityColumn : _externalPriorityColumn;
            string priority = priorityColumn == -1 ? DEFAULT_PRIORITY : Convert.ToString(row.Cells[priorityColumn].Value);
            SendLine(_mProject.CreateUpdateValueLine(value.ToString().Trim(), (int)row.Tag, e.ColumnIndex, Convert.ToInt32(row.Cells[0].Value) - 1, priority));
        }

        protected override void OnDockStateChanged(EventArgs e)
        {
            base.OnDockStateChanged(e);
            // A document-docked panel that is still hidden is activated so it becomes visible in its tab.
            if (DockState == DockState.Document && !Visible)
                DockHandler.Activate();
        }
        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopChangeColorThread = true;
                _stopRefresh = true;
                if (_mComm != null)
                    _mComm.NewCommMessage -= CommReceived;
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.b_refresh = new MetroFramework.Controls.MetroButton();
            this.b_clear = new MetroFramework.Controls.MetroButton();
            this.dgv_signals = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_signals)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.FromArgb(20, 80, 179);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(376, 44);
            this.panel1.TabIndex = 1;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.b_refresh);
            this.flowLayoutPanel1.Controls.Add(this.b_clear);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Padding = new System.Windows.Forms.Padding(5, 5, 0, 0);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // b_refresh
            // 
            this.b_refresh.BackColor = System.Drawing.Color.FromArgb(13, 128, 126);
            this.b_refresh.ForeColor = System.Drawing.Color.White;
            this.b_refresh.Name = "b_refresh";
            this.b_refresh.Size = new System.Drawing.Size(80, 28);
            this.b_refresh.TabIndex = 0;
            this.b_refresh.Text = "Refresh";
            this.b_refresh.UseSelectable = true;
            this.b_refresh.UseVisualStyleBackColor = false;
            this.b_refresh.Click += new System.EventHandler(this.b_refresh_Click);
            // 
            // b_clear
            // 
            this.b_clear.BackColor = System.Drawing.Color.FromArgb(13, 128, 126);
            this.b_clear.ForeColor = System.Drawing.Color.White;
            this.b_clear.Name = "b_clear";
            this.b_clear.Size = new System.Drawing.Size(80, 28);
            this.b_clear.TabIndex = 1;
            this.b_clear.Text = "Clear";
            this.b_clear.UseSelectable = true;
            this.b_clear.UseVisualStyleBackColor = false;
            this.b_clear.Click += new System.EventHandler(this.b_clear_Click);
            // 
            // dgv_signals
            // 
            this.dgv_signals.AllowUserToAddRows = false;
            this.dgv_signals.AllowUserToDeleteRows = false;
            this.dgv_signals.AllowUserToResizeRows = false;
            this.dgv_signals.BackgroundColor = System.Drawing.Color.White;
            this.dgv_signals.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgv_signals.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgv_signals.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnKeystrokeOrF2;
            this.dgv_signals.Name = "dgv_signals";
            this.dgv_signals.RowHeadersVisible = false;
            this.dgv_signals.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgv_signals.TabIndex = 0;
            this.dgv_signals.CellDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_signals_CellDoubleClick);
            this.dgv_signals.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgv_signals_CellEndEdit);
            // 
            // frmDiagnosticSignals
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(376, 403);
            this.ControlBox = false;
            this.Controls.Add(this.dgv_signals);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDiagnosticSignals";
            this.Text = "Signals";
            this.Load += new System.EventHandler(this.frmDiagnosticSignals_Load);
            this.panel1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgv_signals)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
