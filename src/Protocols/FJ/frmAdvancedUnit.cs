using MetroFramework;
using MetroFramework.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Protocols.FJ
{
    /// <summary>
    /// The extra parameters of an air unit (those the gateway reported in the scan, or the
    /// defaults of a unit added by hand), with their values to edit. Accept writes the values into
    /// the unit's list of parameters.
    /// </summary>
    public class frmAdvancedUnit : MetroForm
    {
        private readonly FjAirUnit _unit;
        private readonly DataGridView dgv_params;

        public frmAdvancedUnit(FjAirUnit unit)
        {
            _unit = unit;

            Text = "Unit advanced";
            Size = new Size(420, 380);
            StartPosition = FormStartPosition.CenterParent;

            dgv_params = new DataGridView
            {
                Name = "dgv_params",
                Location = new Point(20, 65),
                Size = new Size(380, 230),
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            dgv_params.Columns.Add("col_name", "Parameter");
            dgv_params.Columns.Add("col_value", "Value");
            dgv_params.Columns[0].ReadOnly = true;
            foreach (FJAirUnitParam param in unit.extraParameters)
            {
                dgv_params.Rows.Add(param.name, param.value.ToString());
            }
            Controls.Add(dgv_params);

            Button accept = new Button { Name = "b_accept", Text = "Accept", Location = new Point(230, 305) };
            Button cancel = new Button { Text = "Cancel", Location = new Point(325, 305), DialogResult = DialogResult.Cancel };
            accept.Click += b_accept_Click;
            Controls.Add(accept);
            Controls.Add(cancel);
            AcceptButton = accept;
            CancelButton = cancel;
        }

        /// <summary>
        /// Every value must be a whole number; otherwise nothing is written.
        /// </summary>
        private void b_accept_Click(object sender, EventArgs e)
        {
            int[] values = new int[dgv_params.Rows.Count];
            for (int i = 0; i < dgv_params.Rows.Count; i++)
            {
                if (!int.TryParse(Convert.ToString(dgv_params.Rows[i].Cells[1].Value), out values[i]))
                {
                    MetroMessageBox.Show(this, Resources.message_validNumber, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    return;
                }
            }
            for (int i = 0; i < values.Length; i++)
            {
                _unit.extraParameters[i].value = values[i];
            }
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
