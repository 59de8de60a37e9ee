/*
 * Shows a dialog of checkboxes for choosing which grid columns are visible, in three groups:
 * common, internal protocol and external protocol. On load, each column in the caller's lists
 * becomes a checkbox in its flow panel, ticked when the column is visible and hidden when the
 * column is not offered for selection. Saving empties those same lists and refills them with new
 * columns that carry only a Visible flag, one per checkbox in panel order, so the caller reads the
 * results by index through its own list references. Ctrl+Alt+D reveals the hidden checkboxes, and
 * Escape cancels.
 */
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix
{
    public partial class frmSignalsConfiguration : MetroForm
    {
        /// <summary>
        /// Caller-owned lists: read at load, then cleared and refilled on save.
        /// </summary>
        public List<DataGridViewColumn> commonCols;
        public List<DataGridViewColumn> internalCols;
        public List<DataGridViewColumn> externalCols;

        /// <summary>
        /// Texts shown as the internal and external group headings.
        /// </summary>
        private string internalProtocol, externalProtocol;

        public int[] InternalIdxSelectables { get => _internalIdxSelectables; set => _internalIdxSelectables = value; }
        public int[] ExternalIdxSelectables { get => _externalIdxSelectables; set => _externalIdxSelectables = value; }

        /// <summary>
        /// Indices of the internal or external columns offered for selection. Null means every
        /// index, apart from the fixed exclusions in the load handler.
        /// </summary>
        private int[] _internalIdxSelectables, _externalIdxSelectables;
        /// <summary>
        /// Lets Ctrl+Alt+D also reveal common checkbox 4.
        /// </summary>
        private bool conversionAllowed;

        

        /// <summary>
        /// Leaves all the lists null, so loading adds no checkboxes.
        /// </summary>
        public frmSignalsConfiguration()
        {
            InitializeComponent();
        }

        public frmSignalsConfiguration(List<DataGridViewColumn> commonCols, List<DataGridViewColumn> internalCols, List<DataGridViewColumn> externalCols, string internalName, string externalName, int[] internalIdxSelectables = null, int[] externalIdxSelectables = null, bool conversionIsAllowed = false)
        {
            this.commonCols = commonCols;
            this.internalCols = internalCols;
            this.externalCols = externalCols;
            this.internalProtocol = internalName;
            this.externalProtocol = externalName;
            this.conversionAllowed = conversionIsAllowed;
            _internalIdxSelectables = internalIdxSelectables;
            _externalIdxSelectables = externalIdxSelectables;
            InitializeComponent();
        }

        private void frmSignalsConfiguration_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();

            if (commonCols != null)
            {
                for (int i = 0; i < commonCols.Count; i++)
                {
                    // Common column 4 is never offered. Its checkbox is still created, but hidden,
                    // so indices line up on save.
                    bool selectable = (i != 4); // Filtro columnas que no queremos que aparezcan en este formulario


                    if (commonCols[i].Visible)
                    {
                        AddColumnToPanel(flp_common, commonCols[i].Name, true, selectable);
                    }
                    else
                    {
                        AddColumnToPanel(flp_common, commonCols[i].Name, false, selectable);
                    }
                }
            }

            if (internalCols != null)
            {
                for (int i = 0; i < internalCols.Count; i++)
                {
                    // Example: with {0, 2}, internal columns 0 and 2 get visible checkboxes and
                    // column 1 gets a hidden one.
                    bool selectable = _internalIdxSelectables != null ? _internalIdxSelectables.ToList().Exists(x => x == i) : true;

                    if (internalCols[i].Visible)
                    {
                        AddColumnToPanel(flp_internal, internalCols[i].Name, true, selectable);
                    }
                    else
                    {
                        AddColumnToPanel(flp_internal, internalCols[i].Name, false, selectable);
                    }
                }
            }

            if (externalCols != null)
            {
                for (int i = 0; i < externalCols.Count; i++)
                {
                    // External column 0 is never offered, even when it is listed in the selectable
                    // indices.
                    bool selectable = i != 0 && (_externalIdxSelectables != null ? _externalIdxSelectables.ToList().Exists(x => x == i) : true);


                    if (externalCols[i].Visible)
                    {
                        AddColumnToPanel(flp_external, externalCols[i].Name, true, selectable);
                    }
                    else
                    {
                        AddColumnToPanel(flp_external, externalCols[i].Name, false, selectable);
                    }
                }
            }

            l_Internal.Text = internalProtocol;
            l_External.Text = externalProtocol;
        }

        /// <summary>
        /// Each checkbox takes its TabIndex from how many controls the panel already holds, giving
        /// 0, 1, 2 in insertion order. Non-selectable columns are added as invisible checkboxes
        /// rather than skipped, keeping one checkbox per column.
        /// </summary>
        private void AddColumnToPanel(Panel p_external, string name, bool isChecked, bool selectable = true)
        {
            MetroFramework.Controls.MetroCheckBox cb = new MetroFramework.Controls.MetroCheckBox();
            cb.Text = name;
            cb.Checked = isChecked;
            cb.Location = GetNextLocation(p_external);
            cb.TabIndex = p_external.Controls.Count;
            cb.Visible = selectable;
            p_external.Controls.Add(cb);
            cb.Margin = new Padding(0, 0, 0, 0);
        }

        /// <summary>
        /// Places a control 21 px below the lowest existing child, at x 12; an empty panel gives
        /// (12, 21).
        /// </summary>
        private Point GetNextLocation(Panel p_external)
        {
            int x = 12, y = 0;

            foreach (Control c in p_external.Controls)
            {
                if (y < c.Location.Y)
                {
                    y = c.Location.Y;
                }
            }

            y = y + 21;

            return new Point(x, y);
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            // Cancel leaves the caller's lists untouched.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void b_Save_Click(object sender, EventArgs e)
        {
            // The lists are cleared in place, so the caller, which holds the same references, sees
            // the new contents.
            commonCols.Clear();
            internalCols.Clear();
            externalCols.Clear();

            // Hidden checkboxes are included, so the rebuilt lists keep one entry per original
            // column in the same order. Each new column has only Visible set.
            for (int i = 0; i < flp_common.Controls.Count; i++)
            {
                DataGridViewColumn dgvc = new DataGridViewColumn();
                if (((MetroFramework.Controls.MetroCheckBox)flp_common.Controls[i]).Checked)
                {
                    dgvc.Visible = true;
                }
                else
                {
                    dgvc.Visible = false;
                }

                commonCols.Add(dgvc);
            }

            for (int i = 0; i < flp_internal.Controls.Count; i++)
            {
                DataGridViewColumn dgvc = new DataGridViewColumn();
                if (((MetroFramework.Controls.MetroCheckBox)flp_internal.Controls[i]).Checked)
                {
                    dgvc.Visible = true;
                }
                else
                {
                    dgvc.Visible = false;
                }

                internalCols.Add(dgvc);
            }

            for (int i = 0; i < flp_external.Controls.Count; i++)
            {
                DataGridViewColumn dgvc = new DataGridViewColumn();
                if (((MetroFramework.Controls.MetroCheckBox)flp_external.Controls[i]).Checked)
                {
                    dgvc.Visible = true;
                }
                else
                {
                    dgvc.Visible = false;
                }

                externalCols.Add(dgvc);
            }


            // Without external columns, at least one internal column must be visible; with them,
            // at least one in each group must be. Otherwise a message is shown and the dialog
            // stays open.
            if (externalCols.Count == 0)
            {
                if (!internalCols.Exists(x => x.Visible))
                {
                    MetroFramework.MetroMessageBox.Show(this, QuameTix.Properties.Resources.message_columnSelect, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            if (externalCols.Count != 0)
            {
                if (!internalCols.Exists(x => x.Visible) || !externalCols.Exists(y => y.Visible))
                {
                    MetroFramework.MetroMessageBox.Show(this, QuameTix.Properties.Resources.message_columnSelect, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }

            this.DialogResult = DialogResult.OK;
            Close();
        }

        
        /// <summary>
        /// Ctrl+Alt+D shows external checkbox 0, common checkbox 4 when conversion is allowed, and
        /// every internal or external checkbox whose index is not in its selectable list.
        /// </summary>
        private void frmSignalsConfiguration_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.Alt && e.KeyCode == Keys.D)
            {
                if (flp_external.Controls.Count > 0)
                {
                    flp_external.Controls[0].Visible = true;
                }
                if (conversionAllowed)
                {
                    // Expects the common panel to hold at least five checkboxes.
                    flp_common.Controls[4].Visible = true;
                }
                if (_internalIdxSelectables != null)
                {
                    for (int i = 0; i < flp_internal.Controls.Count; i++)
                    {
                        if (!_internalIdxSelectables.ToList().Exists(x => x == i))
                        {
                            flp_internal.Controls[i].Visible = true;
                        }
                    }
                }

                if (_externalIdxSelectables != null)
                {
                    for (int i = 0; i < flp_external.Controls.Count; i++)
                    {
                        if (!_externalIdxSelectables.ToList().Exists(x => x == i))
                        {
                            flp_external.Controls[i].Visible = true;
                        }
                    }
                }
            }
            else if (e.KeyCode == Keys.Escape && e.Modifiers == 0)
            {
                // Plain Escape with no modifiers acts like the cancel button.
                b_cancel_Click(null, null);
            }
        }

    }
}
