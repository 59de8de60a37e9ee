/*
 * Builds its controls in code and is read after ShowDialog. The Accept and Cancel buttons close it
 * with OK or Cancel, and NumOfDevices gives the chosen count.
 */
using MetroFramework.Forms;
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// Asks how many copies of the selected item to make, from 1 to the most the caller allows.
    /// </summary>
    public class frmCloneCount : MetroForm
    {
        private readonly NumericUpDown _count;

        public int NumOfDevices
        {
            get { return (int)_count.Value; }
        }

        public frmCloneCount(int maxDevices)
        {
            Text = "Clone";
            Size = new Size(300, 170);
            StartPosition = FormStartPosition.CenterParent;

            Controls.Add(new Label { Text = "Number of copies", Location = new Point(20, 70), AutoSize = true });
            // Math.Max keeps Maximum at least equal to Minimum. A maxDevices of 0 or less gives
            // the range 1 to 1, while 5 gives 1 to 5.
            _count = new NumericUpDown { Minimum = 1, Maximum = Math.Max(1, maxDevices), Value = 1, Location = new Point(150, 68), Width = 100 };
            Controls.Add(_count);

            // A button's DialogResult closes the modal form with that result when the button is
            // pressed.
            Button accept = new Button { Text = "Accept", Location = new Point(70, 105), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Location = new Point(170, 105), DialogResult = DialogResult.Cancel };
            Controls.Add(accept);
            Controls.Add(cancel);
            // AcceptButton and CancelButton let Enter and Escape press these buttons.
            AcceptButton = accept;
            CancelButton = cancel;
        }
    }
}
