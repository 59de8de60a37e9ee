using QuameTix.JalvirixUtils;
using QuameTix.Projects;
using MetroFramework.Forms;
using System;
using System.Windows.Forms;

using QuameTix.Common_classes.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Dynamic;

namespace QuameTix
{
    public partial class frmView : MetroForm
    {
        /// <summary>
        /// This stays null until Save is clicked, so after Cancel or Escape DiagLayout returns
        /// null.
        /// </summary>
        private string _selectedLayout;

        /// <summary>
        /// Gets the diag layout.
        /// </summary>
        /// <value>
        /// The diag layout.
        /// </value>
        public string DiagLayout { get { return _selectedLayout; } }


        /******************************************************************************
         * CONSTRUCTOR
         ******************************************************************************/
        /// <summary>
        /// Initializes a new instance of the <see cref="frmView" /> class.
        /// </summary>
        public frmView()
        {
            // The owner is taken from the main form before the controls are built.
            this.Owner = Program.GetMainForm(null);
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(this.Name);
        }

        /// <summary>
        /// Handles the Click event of the b_cancel control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Handles the Click event of the b_save control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void b_save_Click(object sender, EventArgs e)
        {
            // This is set before Close so that ShowDialog returns OK to the caller.
            DialogResult = System.Windows.Forms.DialogResult.OK;

            if (rb_layout1.Checked == true)
            {
                _selectedLayout = "layout_1.xml";
            }
            else if (rb_layout2.Checked == true)
            {
                _selectedLayout = "layout_2.xml";
            }
            else if (rb_layout3.Checked == true)
            {
                _selectedLayout = "layout_3.xml";
            }
            else if (rb_layout4.Checked == true)
            {
                _selectedLayout = "layout_4.xml";
            }
            else if (rb_layout5.Checked == true)
            {
                _selectedLayout = "layout_5.xml";
            }
            else
            {
                // This is the fallback when no radio button is checked. rb_layout1 is checked by
                // default, so it matches the initial choice.
                _selectedLayout = "layout_1.xml";
            }
            Close();
        }
        private void frmView_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            // Each preview passes through ConvertImageByOem. pb_layoutN is shown beside rb_layoutN
            // in the same table row.
            this.pb_layout1.BackgroundImage = IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset_p1, true);
            this.pb_layout2.BackgroundImage = IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset_p2, true);
            this.pb_layout3.BackgroundImage = IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset_p3, true);
            this.pb_layout4.BackgroundImage = IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset_p4, true);
            this.pb_layout5.BackgroundImage = IntesisImages.ConvertImageByOem(Properties.Resources.diag_preset_p5, true);
        }
        /// <summary>
        /// Handles the KeyDown event of the frmView control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void frmView_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so Escape reaches the form even while a child control has focus.
            // Escape pressed with Shift, Ctrl or Alt is ignored.
            if ((e.KeyCode == Keys.Escape) && (e.Modifiers == 0))
            {
                b_cancel_Click(null, null);
            }
        }
    }
}
