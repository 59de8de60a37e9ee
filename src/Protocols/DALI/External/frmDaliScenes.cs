/*
 * A grid shows one row per ECG with a text cell per scene. Load writes each stored scene's
 * PercentValue into column Index + 1, then hooks up change tracking. CellValidating keeps every
 * non-empty cell an integer from 0 to 100, so SaveConfiguration can parse cells without checking.
 * Save runs EndEdit first and stops if the current cell fails. Rows are read back by position, so
 * row i must stay ECG i.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using MetroFramework;
using MetroFramework.Controls;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;

namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Edits the 16 scenes of every ECG of a port in one grid: a level from 0 to 100 % in a
    /// scene's cell, or an empty cell for a scene the ECG does not have. EcgList gives the port's
    /// ECGs back on save; only an ECG whose scenes changed gets a new object and scene list.
    /// </summary>
    public class frmDaliScenes : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Set by any cell change after Load, and read by Escape to decide whether to ask before
        /// closing.
        /// </summary>
        private bool formModified;
        public List<DaliEcg> EcgList { get; private set; }

        protected internal IContainer components;
        private DataGridView dgv_scenes;
        private MetroLabel l_scenes;
        private MetroButton b_save;
        private MetroButton b_cancel;

        public frmDaliScenes(List<DaliEcg> ecgList)
        {
            Owner = (Form)Program.GetMainForm();
            EcgList = ecgList;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        private void frmDaliScenes_Load(object sender, EventArgs e)
        {
            foreach (DaliEcg ecg in EcgList)
            {
                int row = dgv_scenes.Rows.Add();
                dgv_scenes.Rows[row].Cells[0].Value = ecg.Description;
                // Scenes whose Index is outside 0 to SCENES_COUNT - 1 get no cell.
                // SaveConfiguration compares against all stored scenes, so a save turns such an
                // ECG into a new object whose list lacks them.
                foreach (DaliScene scene in ecg.Scenes.Where(x => x.Index >= 0 && x.Index < JalvirixDali.SCENES_COUNT))
                    dgv_scenes.Rows[row].Cells[scene.Index + 1].Value = scene.PercentValue.ToString();
            }
            // Hooked up after filling, so Load's own writes do not count as changes.
            dgv_scenes.CellValueChanged += InputControls_OnChange;
            formModified = false;
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        private void dgv_scenes_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            string value = Convert.ToString(e.FormattedValue).Trim();
            // Column 0 is the read-only name. A cell that is empty after Trim means no scene, so
            // only spaces also pass.
            if (e.ColumnIndex == 0 || value == "")
                return;
            int percent;
            // Cancelling keeps the focus in the cell until its value passes or is cleared.
            if (!TypeUtils.CheckInteger(value, out percent, 0, 100))
            {
                MetroMessageBox.Show(this, "The scene level must be a value from 0 to 100 %, or empty for no scene", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            // EndEdit returns false when validation of the current cell is cancelled; nothing is
            // saved then and the form stays open.
            if (!dgv_scenes.EndEdit())
                return;
            SaveConfiguration();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SaveConfiguration()
        {
            List<DaliEcg> newEcgList = new List<DaliEcg>();
            for (int i = 0; i < EcgList.Count; i++)
            {
                List<DaliScene> scenes = new List<DaliScene>();
                for (int s = 0; s < JalvirixDali.SCENES_COUNT; s++)
                {
                    // Convert.ToString(null) gives an empty string, so a cell never filled counts
                    // as no scene.
                    string value = Convert.ToString(dgv_scenes.Rows[i].Cells[s + 1].Value).Trim();
                    // The cell already passed validation, so it is parsed with the invariant
                    // culture; each scene takes the ECG's PortType as its Port.
                    if (value != "")
                        scenes.Add(new DaliScene() { Index = s, PercentValue = Convert.ToInt32(value, CultureInfo.InvariantCulture), Port = EcgList[i].PortType });
                }

                // The new list is built in ascending Index, so the stored scenes are sorted the
                // same way before being compared pair by pair.
                List<DaliScene> oldScenes = EcgList[i].Scenes.OrderBy(x => x.Index).ToList();
                // Zip stops at the shorter list, so the counts are compared first. For example,
                // stored S3 = 50 and S1 = 20 against cells S1 "20" and S3 "50" is unchanged, so
                // the ECG keeps its object.
                if (scenes.Count == oldScenes.Count && scenes.Zip(oldScenes, (a, b) => a.Index == b.Index && a.PercentValue == b.PercentValue).All(x => x))
                {
                    newEcgList.Add(EcgList[i]);
                }
                else
                {
                    DaliEcg ecg = new DaliEcg(EcgList[i]);
                    ecg.Scenes = scenes;
                    newEcgList.Add(ecg);
                }
            }
            // Replaced only on save; the caller reads EcgList once DialogResult is OK.
            EcgList = newEcgList;
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmDaliScenes_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                // KeyPreview lets the form see Escape first. With no changes the form closes at
                // once; otherwise it closes only on OK.
                if (!formModified || MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, string.Empty, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk) == DialogResult.OK)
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

        private void InitializeComponent()
        {
            l_scenes = new MetroLabel();
            dgv_scenes = new DataGridView();
            b_save = new MetroButton();
            b_cancel = new MetroButton();
            ((ISupportInitialize)dgv_scenes).BeginInit();
            SuspendLayout();
            // 
            // l_scenes
            // 
            l_scenes.AutoSize = true;
            l_scenes.Location = new Point(23, 60);
            l_scenes.Name = "l_scenes";
            l_scenes.Text = "Scene levels (%) of each ECG; empty for no scene";
            // 
            // dgv_scenes
            // 
            dgv_scenes.AllowUserToAddRows = false;
            dgv_scenes.AllowUserToDeleteRows = false;
            dgv_scenes.AllowUserToResizeRows = false;
            dgv_scenes.BackgroundColor = Color.White;
            dgv_scenes.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dgv_scenes.Columns.Add(new DataGridViewTextBoxColumn() { Name = "col_ecg", HeaderText = "ECG", ReadOnly = true, Width = 120, Frozen = true });
            for (int i = 0; i < JalvirixDali.SCENES_COUNT; i++)
                dgv_scenes.Columns.Add(new DataGridViewTextBoxColumn() { Name = "col_s" + i, HeaderText = "S" + i, Width = 40, MaxInputLength = 3 });
            dgv_scenes.Location = new Point(23, 85);
            dgv_scenes.Name = "dgv_scenes";
            dgv_scenes.RowHeadersVisible = false;
            dgv_scenes.Size = new Size(780, 360);
            dgv_scenes.CellValidating += new DataGridViewCellValidatingEventHandler(dgv_scenes_CellValidating);
            // 
            // b_save
            // 
            b_save.Location = new Point(623, 460);
            b_save.Name = "b_save";
            b_save.Size = new Size(85, 30);
            b_save.Text = "Save";
            b_save.UseSelectable = true;
            b_save.Click += new EventHandler(b_save_Click);
            // 
            // b_cancel
            // 
            b_cancel.Location = new Point(718, 460);
            b_cancel.Name = "b_cancel";
            b_cancel.Size = new Size(85, 30);
            b_cancel.Text = "Cancel";
            b_cancel.UseSelectable = true;
            b_cancel.Click += new EventHandler(b_cancel_Click);
            // 
            // frmDaliScenes
            // 
            ClientSize = new Size(826, 510);
            ControlBox = false;
            Controls.Add(l_scenes);
            Controls.Add(dgv_scenes);
            Controls.Add(b_save);
            Controls.Add(b_cancel);
            KeyPreview = true;
            MaximizeBox = false;
            Name = "frmDaliScenes";
            Resizable = false;
            ShowInTaskbar = false;
            Text = "DALI Scenes";
            Load += new EventHandler(frmDaliScenes_Load);
            KeyDown += new KeyEventHandler(frmDaliScenes_KeyDown);
            ((ISupportInitialize)dgv_scenes).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
