/*
 * Shows a read-only summary of the objects in a BACnet server. Both public constructors read the
 * values from their source and pass them to the private one. That constructor keeps the signal
 * list and flattens notification classes, calendars, schedules and trend logs into (type,
 * instance) pairs. On Load, FillInfo adds the device and the active signals to those pairs, writes
 * the three labels and adds one grid row per object type. Instance lists are formatted as ranges
 * by GetRangesString. Close and Escape only close the window.
 */
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Shows what the BACnet server of the project holds: its device, how many signals are
    /// enabled (of the gateway's limit, when it has one), and for each object type the number of
    /// objects and the instances they use, the device object, notification classes, calendars,
    /// schedules and trend logs included. Instances used twice within one type are listed apart.
    /// The window only reads the server.
    /// </summary>
    public class frmObjectsInfo : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Grid column positions, in the order FillInfo passes the cells to Rows.Add.
        /// </summary>
        public const int COL_TYPE = 0;
        public const int COL_COUNT = 1;
        public const int COL_INSTANCES = 2;
        public const int COL_REPEATED = 3;

        private readonly string _deviceName;
        private readonly int _deviceInstance;
        private readonly int _maxObjects;
        private readonly List<BACNetSrvObject> _bacObjects;
        /// <summary>
        /// Built once in the constructor with ToList, so later changes to the source lists are not
        /// shown. _bacObjects, in contrast, is read when Load runs.
        /// </summary>
        private readonly List<KeyValuePair<BacnetType, int>> _advancedObjects;

        public DataGridView dgv_objects;
        public MetroLabel l_device;
        public MetroLabel l_signals;
        public MetroLabel l_total;
        private MetroButton b_close;

        public frmObjectsInfo(InternalBacNet internalBacNet)
            : this(internalBacNet.DeviceName, internalBacNet.DeviceInstance, internalBacNet.maxObjects, internalBacNet.BacObjects,
                internalBacNet.NcList, internalBacNet.Calendars, internalBacNet.Schedules, internalBacNet.TrendLogs)
        {
        }

        /// <summary>
        /// The objects of the BACnet router's own server.
        /// </summary>
        public frmObjectsInfo(InternalBacNetRouter router)
            : this(router.devName, router.devInstance, router.maxObjects, router._bacObjects,
                router.NcList, router.Calendars, router.Schedules, router.TrendLogs)
        {
        }

        private frmObjectsInfo(string deviceName, int deviceInstance, int maxObjects, List<BACNetSrvObject> bacObjects,
            List<NotificationClassObject> ncList, List<BACCalendar> calendars, List<BacSchedule> schedules, List<BacTrendLog> trendLogs)
        {
            _deviceName = deviceName;
            _deviceInstance = deviceInstance;
            _maxObjects = maxObjects;
            _bacObjects = bacObjects;
            _advancedObjects = ncList.Select(x => new KeyValuePair<BacnetType, int>(x.TypeIndex, x.BacInstance))
                .Concat(calendars.Select(x => new KeyValuePair<BacnetType, int>(x.TypeIndex, x.BacInstance)))
                .Concat(schedules.Select(x => new KeyValuePair<BacnetType, int>(x.TypeIndex, x.BacInstance)))
                .Concat(trendLogs.Select(x => new KeyValuePair<BacnetType, int>(x.TypeIndex, x.BacInstance))).ToList();
            InitializeComponent();
        }

        private void frmObjectsInfo_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            JalvirixAnalytics.TrackScreen(Name);
            dgv_objects.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            FillInfo();
        }

        private void FillInfo()
        {
            // The server holds the device, the enabled signals and the objects of the advanced
            // settings; a disabled signal is not sent to the gateway.
            List<KeyValuePair<BacnetType, int>> objects = new List<KeyValuePair<BacnetType, int>>();
            // The device is always counted, so the total is at least 1 even with no signals.
            objects.Add(new KeyValuePair<BacnetType, int>(BacnetType.DEV, _deviceInstance));
            objects.AddRange(_bacObjects.Where(x => x.Active).Select(x => new KeyValuePair<BacnetType, int>(x.TypeIndex, x.BacInstance)));
            objects.AddRange(_advancedObjects);

            l_device.Text = string.Format("Device: {0}, instance {1}", _deviceName, _deviceInstance);
            // Disabled is the rest of the signal list: 10 signals with 7 active show "7 enabled, 3
            // disabled".
            int enabled = _bacObjects.Count(x => x.Active);
            l_signals.Text = string.Format("Signals: {0} enabled, {1} disabled", enabled, _bacObjects.Count - enabled)
                + (_maxObjects > 0 ? string.Format(" (at most {0})", _maxObjects) : "");
            l_total.Text = string.Format("Objects in the BACnet server: {0}", objects.Count);

            dgv_objects.Rows.Clear();
            // One row per object type, in ascending numeric order of the type.
            foreach (IGrouping<BacnetType, KeyValuePair<BacnetType, int>> type in objects.GroupBy(x => x.Key).OrderBy(x => (int)x.Key))
            {
                // The count keeps duplicates. AI instances 0, 1, 1, 2 give a count of 4, instances
                // "0-2" and repeated "1".
                List<int> instances = type.Select(x => x.Value).ToList();
                // Each instance used more than once is listed once.
                List<int> repeated = instances.GroupBy(x => x).Where(x => x.Count() > 1).Select(x => x.Key).ToList();
                dgv_objects.Rows.Add(JalvirixBACnet.ParseBacTypeString(type.Key), instances.Count.ToString(),
                    GetRangesString(instances), GetRangesString(repeated));
            }
        }

        /// <summary>
        /// The instances as ranges in ascending order: "0-3, 7, 10-11"; "-" stands for no instance.
        /// </summary>
        private static string GetRangesString(List<int> instances)
        {
            // Duplicates are removed before the ranges are built, so a repeated instance shows
            // once.
            List<int> sorted = instances.Distinct().OrderBy(x => x).ToList();
            List<string> ranges = new List<string>();
            int i = 0;
            while (i < sorted.Count)
            {
                int j = i;
                // The run is extended while the next value is exactly one more than the current
                // one.
                while (j + 1 < sorted.Count && sorted[j + 1] == sorted[j] + 1)
                {
                    j++;
                }
                // A run of one value goes through GetInstanceString; a longer run is written
                // "first-last". So 0, 1, 2, 3, 7, 10, 11 gives "0-3", "7", "10-11".
                ranges.Add(j == i ? JalvirixBACnet.GetInstanceString(sorted[i]) : sorted[i] + "-" + sorted[j]);
                i = j + 1;
            }
            // With no instances the loop does not run and Join returns an empty string.
            return string.Join(", ", ranges);
        }

        private void b_close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void frmObjectsInfo_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                Close();
            }
        }

        /// <summary>
        /// The grid is read-only with full-row selection, and its last column fills the remaining
        /// width.
        /// </summary>
        private void InitializeComponent()
        {
            dgv_objects = new DataGridView();
            l_device = new MetroLabel();
            l_signals = new MetroLabel();
            l_total = new MetroLabel();
            b_close = new MetroButton();
            ((System.ComponentModel.ISupportInitialize)dgv_objects).BeginInit();
            SuspendLayout();

            l_device.Location = new Point(20, 60);
            l_device.Size = new Size(520, 20);
            l_device.Name = "l_device";

            l_signals.Location = new Point(20, 85);
            l_signals.Size = new Size(520, 20);
            l_signals.Name = "l_signals";

            dgv_objects.AllowUserToAddRows = false;
            dgv_objects.AllowUserToDeleteRows = false;
            dgv_objects.AllowUserToResizeRows = false;
            dgv_objects.ReadOnly = true;
            dgv_objects.RowHeadersVisible = false;
            dgv_objects.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv_objects.BackgroundColor = Color.White;
            dgv_objects.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_type", HeaderText = "Type", Width = 80 });
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_count", HeaderText = "Objects", Width = 60 });
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_instances", HeaderText = "Instances", Width = 250 });
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_repeated", HeaderText = "Repeated instances", AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            dgv_objects.Location = new Point(20, 115);
            dgv_objects.Size = new Size(520, 260);
            dgv_objects.Name = "dgv_objects";

            l_total.Location = new Point(20, 385);
            l_total.Size = new Size(400, 20);
            l_total.Name = "l_total";

            b_close.Text = "Close";
            b_close.Name = "b_close";
            b_close.Location = new Point(455, 385);
            b_close.Size = new Size(85, 25);
            b_close.Click += b_close_Click;

            ClientSize = new Size(560, 430);
            Controls.Add(l_device);
            Controls.Add(l_signals);
            Controls.Add(dgv_objects);
            Controls.Add(l_total);
            Controls.Add(b_close);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Resizable = false;
            Name = "frmObjectsInfo";
            Text = "Objects Information";
            StartPosition = FormStartPosition.CenterParent;
            Load += frmObjectsInfo_Load;
            KeyDown += frmObjectsInfo_KeyDown;
            ((System.ComponentModel.ISupportInitialize)dgv_objects).EndInit();
            ResumeLayout(false);
        }
    }
}
