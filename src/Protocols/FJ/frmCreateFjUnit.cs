using MetroFramework;
using MetroFramework.Forms;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Protocols.FJ
{
    /// <summary>
    /// Adds an air unit by hand: indoor or outdoor, its refrigerant system, its unit number and
    /// its description. The unit gets the default extra parameters. unitIndex is the position the
    /// unit takes in the list, -1 when the window was closed without a unit.
    /// </summary>
    public class frmCreateFjUnit : MetroForm
    {
        private readonly List<FjAirUnit> _airUnits;
        private readonly DefaultAirUnit _defAirUnit;
        private readonly RadioButton rb_indoor;
        private readonly RadioButton rb_outdoor;
        private readonly NumericUpDown nb_refID;
        private readonly NumericUpDown nb_unitID;
        private readonly TextBox tb_description;

        public FjAirUnit newUnit;
        public int unitIndex = -1;

        public frmCreateFjUnit(List<FjAirUnit> airUnits, DefaultAirUnit defAirUnit)
        {
            _airUnits = airUnits;
            _defAirUnit = defAirUnit;

            Text = "New unit";
            Size = new Size(360, 300);
            StartPosition = FormStartPosition.CenterParent;

            rb_indoor = new RadioButton { Name = "rb_indoor", Text = "Indoor unit", Location = new Point(20, 70), AutoSize = true, Checked = true };
            rb_outdoor = new RadioButton { Name = "rb_outdoor", Text = "Outdoor unit", Location = new Point(170, 70), AutoSize = true };
            // Indoor units take the numbers 0 to 63, outdoor units 0 to 3.
            rb_indoor.CheckedChanged += (s, e) => nb_unitID.Maximum = rb_indoor.Checked ? 63 : 3;
            nb_refID = new NumericUpDown { Name = "nb_refID", Minimum = 0, Maximum = 99, Location = new Point(150, 105), Width = 80 };
            nb_unitID = new NumericUpDown { Name = "nb_unitID", Minimum = 0, Maximum = 63, Location = new Point(150, 140), Width = 80 };
            tb_description = new TextBox { Name = "tb_description", Location = new Point(150, 175), Width = 170 };
            Controls.Add(rb_indoor);
            Controls.Add(rb_outdoor);
            Controls.Add(new Label { Text = "Ref. System", Location = new Point(20, 108), AutoSize = true });
            Controls.Add(nb_refID);
            Controls.Add(new Label { Text = "Unit ID", Location = new Point(20, 143), AutoSize = true });
            Controls.Add(nb_unitID);
            Controls.Add(new Label { Text = "Description", Location = new Point(20, 178), AutoSize = true });
            Controls.Add(tb_description);

            Button accept = new Button { Name = "b_accept", Text = "Accept", Location = new Point(150, 225) };
            Button cancel = new Button { Text = "Cancel", Location = new Point(245, 225), DialogResult = DialogResult.Cancel };
            accept.Click += b_accept_Click;
            Controls.Add(accept);
            Controls.Add(cancel);
            AcceptButton = accept;
            CancelButton = cancel;
        }

        /// <summary>
        /// A unit of the same kind, refrigerant system and number as one in the list is refused.
        /// Without a description the unit is described by its number, as discovery does.
        /// </summary>
        private void b_accept_Click(object sender, EventArgs e)
        {
            bool isIndoor = rb_indoor.Checked;
            int refrigID = (int)nb_refID.Value;
            int unitID = (int)nb_unitID.Value;
            if (_airUnits.Exists(x => x.isIndoor == isIndoor && x.refrigID == refrigID && x.unitID == unitID))
            {
                MetroMessageBox.Show(this, "A unit with this refrigerant system and unit ID already exists", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            newUnit = new FjAirUnit()
            {
                enabled = true,
                isManual = true,
                isIndoor = isIndoor,
                refrigID = refrigID,
                unitID = unitID,
                description = tb_description.Text.Trim() == "" ? unitID.ToString() : tb_description.Text.Trim(),
                extraParameters = _defAirUnit.LoadDefaultParams()
            };
            unitIndex = _airUnits.Count;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
