/*
 * Edits a list of scene index and percent pairs in place. On load it ticks the check box and shows
 * the number box for each scene in the caller's list, and ticking or unticking a check box shows
 * or hides its matching number box. Save rebuilds the list from every visible number box, while
 * cancel closes without touching it. Escape asks for confirmation only when an input changed after
 * loading finished.
 */
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using MetroFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmEcgScenes : MetroFramework.Forms.MetroForm
    {
        /// <summary>
        /// Set by the change handler that load attaches at its end, and cleared there, so the
        /// values filled in during load do not count as user edits.
        /// </summary>
        bool formModified = false;
        /// <summary>
        /// Same instance the caller passed in; SaveConfiguration clears and refills it, so the
        /// caller reads the result from its own list.
        /// </summary>
        public List<DaliScene> selectedScenes;

        public frmEcgScenes(List<DaliScene> scenesInECG)
        {
            Owner = (Form)Program.GetMainForm();
            selectedScenes = scenesInECG;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        private void frmECGGroups_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();

            // A scene whose Index lies outside 0..15 matches no case and is silently dropped;
            // PercentValue must lie within the box's Minimum..Maximum, or assigning Value throws.
            foreach (DaliScene ds in selectedScenes)
            {
                switch (ds.Index)
                {
                    // Ticking the box also raises sceneCheckChanged, which already shows nb_p0;
                    // the explicit Visible = true repeats that.
                    case 0: cb_s0.Checked = true; nb_p0.Value = ds.PercentValue; nb_p0.Visible = true; break;
                    case 1: cb_s1.Checked = true; nb_p1.Value = ds.PercentValue; nb_p1.Visible = true; break;
                    case 2: cb_s2.Checked = true; nb_p2.Value = ds.PercentValue; nb_p2.Visible = true; break;
                    case 3: cb_s3.Checked = true; nb_p3.Value = ds.PercentValue; nb_p3.Visible = true; break;
                    case 4: cb_s4.Checked = true; nb_p4.Value = ds.PercentValue; nb_p4.Visible = true; break;
                    case 5: cb_s5.Checked = true; nb_p5.Value = ds.PercentValue; nb_p5.Visible = true; break;
                    case 6: cb_s6.Checked = true; nb_p6.Value = ds.PercentValue; nb_p6.Visible = true; break;
                    case 7: cb_s7.Checked = true; nb_p7.Value = ds.PercentValue; nb_p7.Visible = true; break;
                    case 8: cb_s8.Checked = true; nb_p8.Value = ds.PercentValue; nb_p8.Visible = true; break;
                    case 9: cb_s9.Checked = true; nb_p9.Value = ds.PercentValue; nb_p9.Visible = true; break;
                    case 10: cb_s10.Checked = true; nb_p10.Value = ds.PercentValue; nb_p10.Visible = true; break;
                    case 11: cb_s11.Checked = true; nb_p11.Value = ds.PercentValue; nb_p11.Visible = true; break;
                    case 12: cb_s12.Checked = true; nb_p12.Value = ds.PercentValue; nb_p12.Visible = true; break;
                    case 13: cb_s13.Checked = true; nb_p13.Value = ds.PercentValue; nb_p13.Visible = true; break;
                    case 14: cb_s14.Checked = true; nb_p14.Value = ds.PercentValue; nb_p14.Visible = true; break;
                    case 15: cb_s15.Checked = true; nb_p15.Value = ds.PercentValue; nb_p15.Visible = true; break;
                }
            }

            //Check to see if there have been anu changes to the form
            CommonUtils.EventsChangedOnForm(this, InputControls_OnChange);
            // Reset after the handlers are attached, so the form starts out as unmodified.
            formModified = false;
        }

        private void InputControls_OnChange(object sender, EventArgs e)
        {
            formModified = true;
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            SaveConfiguration();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void SaveConfiguration()
        {
            selectedScenes.Clear();

            foreach (Control c in p_scenes.Controls)
            {
                // The exact type test skips any subclass of NumericBoxEx; only visible boxes,
                // meaning ticked scenes, are saved.
                if (c.GetType() == typeof(NumericBoxEx) && c.Visible)
                {
                    NumericUpDown nUD = (NumericUpDown)c;
                    // The name "nb_p12" minus its four-character prefix gives index 12; list order
                    // follows p_scenes.Controls, not scene index.
                    int sceneIndex = Convert.ToInt32(nUD.Name.Substring(4));

                    DaliScene ds = new DaliScene();
                    ds.Index = sceneIndex;
                    // Casting the decimal to int drops any fractional part, so 42.7 becomes 42.
                    ds.PercentValue = (int)nUD.Value;
                    selectedScenes.Add(ds);
                }
            }
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void sceneCheckChanged(object sender, EventArgs e)
        {
            CheckBox cb = (CheckBox)sender;
            // "cb_s7" yields "7", which is looked up as "nb_p7"; First throws if no control has
            // that name.
            string numText = cb.Name.Substring(4);

            NumericUpDown nud = p_scenes.Controls.Find("nb_p" + numText, true).First() as NumericUpDown;

            if (cb.Checked)
            {
                nud.Visible = true;
            }
            else
            {
                nud.Visible = false;
            }
        }

        private void frmEcgScenes_KeyDown(object sender, KeyEventArgs e)
        {
            // Only a bare Escape counts; KeyPreview lets the form see the key before the focused
            // control does.
            if (e.KeyCode == Keys.Escape && e.Modifiers == Keys.None)
            {
                if (formModified)
                {
                    DialogResult d = MetroMessageBox.Show(TopLevelControl, Resources.message_closeForm, "", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                    // Only OK discards the edits; choosing Cancel leaves the dialog open.
                    if (d == DialogResult.OK)
                        b_cancel_Click(null, null);
                }
                else
                {
                    b_cancel_Click(null, null);
                }
            }
        }
    }
}
