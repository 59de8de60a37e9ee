/*
 * Lets the user pick BACnet objects to add to a trend log or schedule, within the number of slots
 * it has left. The constructor filters the candidate list and works out the remaining capacity.
 * Load fills one grid row per candidate, in candidate order. Save maps each checked row back to
 * the candidate at the same index. It sets SelectedPoints and closes with OK only if the number
 * checked fits the remaining capacity.
 */
using MetroFramework;
using MetroFramework.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.BAC.Internal
{
    /// <summary>
    /// Picks the BACnet objects that a trend log records or a schedule writes: the objects of the
    /// project that the log or schedule does not hold yet, of the allowed types (any type when the
    /// list is empty), up to maxObjects in all. SelectedPoints holds the object identifiers picked.
    /// </summary>
    public class frmTrendLogObjectSelect : MetroFramework.Forms.MetroForm
    {
        private const int COL_CHECK = 0;

        private readonly List<BACNetSrvObject> _candidates;
        private readonly int _maxNewObjects;

        public List<int> SelectedPoints { get; private set; }

        public DataGridView dgv_objects;
        private MetroLabel l_description;
        private MetroButton b_save;
        private MetroButton b_cancel;

        public frmTrendLogObjectSelect(List<BACNetSrvObject> objects, List<int> currentIds, BacnetType ownerType, int maxObjects, List<int> allowedTypes)
        {
            // Objects already in currentIds are never offered, and a null or empty allowedTypes
            // lets every type through.
            _candidates = objects.Where(x => !currentIds.Contains(x.ObjectID)
                && (allowedTypes == null || allowedTypes.Count == 0 || allowedTypes.Contains((int)x.TypeIndex))).ToList();
            // The remaining capacity can go negative when currentIds already exceeds maxObjects,
            // so the label and the message clamp it to 0 for display. Example: maxObjects 8 with 5
            // current ids gives 3.
            _maxNewObjects = maxObjects - currentIds.Count;
            InitializeComponent();
            l_description.Text = (ownerType == BacnetType.SCH ? "Objects the schedule writes" : "Objects the trend log records")
                + string.Format(" (up to {0} more)", Math.Max(_maxNewObjects, 0));
        }

        private void frmTrendLogObjectSelect_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            JalvirixAnalytics.TrackScreen(Name);
            dgv_objects.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            foreach (BACNetSrvObject obj in _candidates)
            {
                // The ID column shows ConfigID plus one; the row order follows _candidates, which
                // b_save_Click relies on.
                dgv_objects.Rows.Add(false, (obj.ConfigID + 1).ToString(), obj.Name,
                    ((int)obj.TypeIndex).ToString() + "-" + JalvirixBACnet.GetStringFromBacType(obj.TypeIndex), obj.BacInstance.ToString());
            }
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            // Commits a checkbox still being edited, so its last toggle is read into Value below.
            dgv_objects.EndEdit();
            List<int> selected = new List<int>();
            for (int i = 0; i < dgv_objects.Rows.Count; i++)
            {
                if (Convert.ToBoolean(dgv_objects.Rows[i].Cells[COL_CHECK].Value))
                {
                    // Row i stands for _candidates[i], because rows were added in that order and
                    // the grid forbids adding or deleting rows.
                    selected.Add(_candidates[i].ObjectID);
                }
            }
            // Example: with 3 slots left, checking 4 rows shows the message and leaves the form
            // open with SelectedPoints unchanged.
            if (selected.Count > _maxNewObjects)
            {
                MetroMessageBox.Show(this, string.Format("At most {0} more objects can be added", Math.Max(_maxNewObjects, 0)), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            SelectedPoints = selected;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // A null SelectedPoints together with DialogResult.Cancel tells the caller nothing was
            // picked.
            SelectedPoints = null;
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmTrendLogObjectSelect_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                b_cancel_Click(null, null);
            }
        }

        private void InitializeComponent()
        {
            dgv_objects = new DataGridView();
            l_description = new MetroLabel();
            b_save = new MetroButton();
            b_cancel = new MetroButton();
            ((System.ComponentModel.ISupportInitialize)dgv_objects).BeginInit();
            SuspendLayout();

            l_description.Location = new Point(20, 60);
            l_description.Size = new Size(480, 20);
            l_description.Name = "l_description";

            dgv_objects.AllowUserToAddRows = false;
            dgv_objects.AllowUserToDeleteRows = false;
            dgv_objects.AllowUserToResizeRows = false;
            dgv_objects.RowHeadersVisible = false;
            dgv_objects.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            dgv_objects.BackgroundColor = Color.White;
            dgv_objects.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            dgv_objects.Columns.Add(new DataGridViewCheckBoxColumn() { Name = "ch_select", HeaderText = "", Width = 30 });
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_id", HeaderText = "ID", Width = 50, ReadOnly = true });
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_name", HeaderText = "Name", Width = 200, ReadOnly = true });
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_type", HeaderText = "Type", Width = 90, ReadOnly = true });
            dgv_objects.Columns.Add(new DataGridViewTextBoxColumn() { Name = "ch_instance", HeaderText = "Instance", Width = 90, ReadOnly = true });
            dgv_objects.Location = new Point(20, 90);
            dgv_objects.Size = new Size(480, 300);
            dgv_objects.Name = "dgv_objects";

            b_save.Text = "Save";
            b_save.Name = "b_save";
            b_save.Location = new Point(320, 405);
            b_save.Size = new Size(85, 25);
            b_save.Click += b_save_Click;

            b_cancel.Text = "Cancel";
            b_cancel.Name = "b_cancel";
            b_cancel.Location = new Point(415, 405);
            b_cancel.Size = new Size(85, 25);
            b_cancel.Click += b_cancel_Click;

            ClientSize = new Size(520, 445);
            Controls.Add(l_description);
            Controls.Add(dgv_objects);
            Controls.Add(b_save);
            Controls.Add(b_cancel);
            KeyPreview = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Resizable = false;
            Name = "frmTrendLogObjectSelect";
            Text = "Select Objects";
            StartPosition = FormStartPosition.CenterParent;
            Load += frmTrendLogObjectSelect_Load;
            KeyDown += frmTrendLogObjectSelect_KeyDown;
            ((System.ComponentModel.ISupportInitialize)dgv_objects).EndInit();
            ResumeLayout(false);
        }
    }
}
