using System;
using System.ComponentModel;
using System.Windows.Forms;



using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;

using JalvirixComm; 

/* Build notes frmExtraProtocol
 * 
 * This windows form is the one that shows available OW protocols that can be assigned as extra protocols 
 * 
 * 
 */

namespace QuameTix
{
    /// <summary>
    /// Description of frmExtraProtocol.
    /// </summary>
    public partial class frmExtraProtocol : MetroForm
    {
        private int _extra;

        /// <summary>
        /// The selected index is cast straight to Extra_Protocol, so the combo box items must stay
        /// in the same order as the enum's numeric values.
        /// </summary>
        public Extra_Protocol ExtraProtocol
        {
            get {return (Extra_Protocol)this.cb_extraType.SelectedIndex; }            
        }

        public frmExtraProtocol(Extra_Protocol extraProtocol)            
        {
            //We'll prepare MainForm as the owner form for the received dialog, so we'll get all custom colors and styles
            this.Owner = Program.GetMainForm();
                        
            this.InitializeComponent();
            
            // Kept as an index until Load applies it to the combo box; it must be a valid item
            // index there.
            this._extra = (int)extraProtocol;
			
            JalvirixAnalytics.TrackScreen(this.Name);
        }

		void B_cancelClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}
		
		void B_saveClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

        
		void FrmExtraProtocolLoad(object sender, EventArgs e)
		{
            TabOrderManager _tabOrderMgr = new TabOrderManager(this);
            _tabOrderMgr.SetTabOrder();

            this.cb_extraType.SelectedIndex = this._extra;

        }

        void frmExtraProtocol_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape with no modifier acts as Cancel. KeyPreview is on, so the form sees the key
            // before the focused control does.
            if (e.KeyCode == Keys.Escape)
            {
                if (e.Modifiers == 0)
                {
                    B_cancelClick(null, null);
                }            
            }
        }
    }
}
