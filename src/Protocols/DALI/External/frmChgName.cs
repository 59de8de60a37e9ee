/*
 * Shows a device's current name read-only and returns what the user types as the new name. The
 * constructor stores the old name, and Load copies it into the read-only box. Save puts the new
 * box's text into the public newName field and closes with OK. Cancel and Escape close with Cancel
 * and leave newName unset.
 */
using System;
using QuameTix.Properties;
using MetroFramework;
using Timer = System.Timers.Timer;
using System.Timers;
using System.Windows.Forms;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmChgName : MetroFramework.Forms.MetroForm
    {
        string _oldName;
        public string newName;

        public frmChgName(string oldName)
        {
            Owner = (Form)Program.GetMainForm();
            _oldName = oldName;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(Name);
        }

        private void b_cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void b_save_Click(object sender, EventArgs e)
        {
            // The text is taken as entered, with no check here; the designer limits the box to 8
            // characters.
            newName = tb_newName.Text;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void cb_disableSA_CheckedChanged(object sender, EventArgs e)
        {
            
        }

        private void frmChgName_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            // This runs after the tab order is set, so the read-only box shows the name passed to
            // the constructor.
            tb_oldName.Text = _oldName;
        }

        private void frmChgName_KeyDown(object sender, KeyEventArgs e)
        {
            // As in the address dialog, only Escape with no modifiers goes through the Cancel
            // path.
            if ((e.KeyCode == Keys.Escape) && (e.Modifiers == 0))
            {
                b_cancel_Click(null, null);
            }
        }
    }
}
