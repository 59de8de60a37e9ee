/*
 * Builds a fixed-layout settings page and passes user actions out through two events. Committing a
 * choice in the alignment list raises UpdateInfo, and confirming the save dialog of the export
 * button raises ExportGSD with the chosen path. The owner fills the two size labels through
 * ShowBlobSizes, and the page keeps no settings of its own.
 */
using MetroFramework.Controls;
using System;
using System.Windows.Forms;

namespace QuameTix.Protocols.PRT.External
{
    /// <summary>
    /// PROFINET settings page of a project: the alignment of the signals in the cyclic data
    /// blocks, the sizes of those blocks, and the export of the GSD file that describes them.
    /// </summary>
    public class frmExternalPrt : Form
    {
        /// <summary>
        /// Raised only when the user commits a choice in cb_offsetMode, with the combo box as
        /// sender.
        /// </summary>
        public event EventHandler UpdateInfo;

        /// <summary>
        /// Raised with the chosen file path as the first argument.
        /// </summary>
        public event EventHandler<MyEventArgs> ExportGSD;

        public ComboBoxEx cb_offsetMode;
        private MetroLabel l_offsetMode;
        private MetroLabel l_inputSize;
        private MetroLabel l_outputSize;
        private MetroButton b_exportGSD;

        public frmExternalPrt()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            l_offsetMode = new MetroLabel() { Text = "Offsets alignment", Location = new System.Drawing.Point(20, 20), AutoSize = true };
            cb_offsetMode = new ComboBoxEx() { Name = "cb_offsetMode", DropDownStyle = ComboBoxStyle.DropDownList, Location = new System.Drawing.Point(180, 18), Width = 160 };
            cb_offsetMode.Items.AddRange(new object[] { "Byte", "16 bit", "32 bit" });
            cb_offsetMode.SelectionChangeCommitted += new EventHandler(control_Leave);
            l_inputSize = new MetroLabel() { Location = new System.Drawing.Point(20, 60), AutoSize = true };
            l_outputSize = new MetroLabel() { Location = new System.Drawing.Point(20, 90), AutoSize = true };
            b_exportGSD = new MetroButton() { Name = "b_exportGSD", Text = "Export GSD file", Location = new System.Drawing.Point(20, 130), Width = 160, Height = 28 };
            b_exportGSD.Click += new EventHandler(b_exportGSD_Click);
            Controls.AddRange(new Control[] { l_offsetMode, cb_offsetMode, l_inputSize, l_outputSize, b_exportGSD });
            Name = "frmExternalPrt";
            BackColor = System.Drawing.Color.White;
        }

        internal void ShowBlobSizes(int inputSize, int outputSize)
        {
            l_inputSize.Text = "Input data size: " + inputSize + " bytes";
            l_outputSize.Text = "Output data size: " + outputSize + " bytes";
        }

        private void control_Leave(object sender, EventArgs e)
        {
            UpdateInfo?.Invoke(sender, e);
        }

        private void b_exportGSD_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = "GSD File(*.xml)|*.xml";
                dialog.FileName = "GSDML-V2.32-JalvirixBox.xml";
                // Cancelling the dialog raises nothing, and the dialog is disposed either way.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    ExportGSD?.Invoke(this, new MyEventArgs(dialog.FileName));
                }
            }
        }
    }
}
