/*
 * A dialog that collects a start group address, an increment from 1 to 255 and a level count of 1,
 * 2 or 3, then stores them in a KnxAutoEnumStruct. The caller reads that struct through
 * AutoEnumResult after the dialog closes. OK keeps the dialog open until the start text parses as
 * an address and every generated address fits in a ushort. Cancel and Esc mark the result with -1
 * values.
 */
using MetroFramework.Forms;
using QuameTix.Protocols.KNX;

namespace QuameTix
{
    /// <summary>
    /// Over this form the user can set some parameters in order
    /// to auto-generate KNX addresses for the selected objects
    /// </summary>
    public class frmAutoEnumKNX : MetroForm
    {
        /// <summary>
        /// Filled in by the button handlers and returned unchanged by AutoEnumResult. After a
        /// cancel, StartAddress and Increment are -1, and Level keeps whatever was last set.
        /// </summary>
        private KnxAutoEnumStruct _autoEnumResult;
        /// <summary>
        /// Sets how many addresses b_save_Click checks. The first object takes the start address,
        /// so only offsets 1 to objectsCount - 1 are tested.
        /// </summary>
        private int _selectedObjects;

        protected internal System.ComponentModel.IContainer components;
        protected internal System.Windows.Forms.Panel panel1;
        private NumericBoxEx nb_increment;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroRadioButton rb_level2;
        private MetroFramework.Controls.MetroRadioButton rb_level1;
        private MetroFramework.Controls.MetroRadioButton rb_level3;
        private MetroFramework.Controls.MetroTextBox tb_startVal;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label2;

        /// <summary>
        /// Read-only. Allow the parent form to get the user selected enumeration values
        /// </summary>
        public KnxAutoEnumStruct AutoEnumResult
        {
            get
            {
                return _autoEnumResult;
            }
        }

        public frmAutoEnumKNX(int objectsCount)
        {
            // The owner is set before InitializeComponent, so the dialog is tied to the main form
            // from the start.
            base.Owner = Program.GetMainForm(null);
            _autoEnumResult = new KnxAutoEnumStruct();
            _selectedObjects = objectsCount;
            InitializeComponent();
            JalvirixAnalytics.TrackScreen(this.Name);
        }

        private void frmAutoEnumKNX_Load(object sender, System.EventArgs e)
        {
            // Runs at Load, after InitializeComponent has created every control, so all the
            // controls exist when the tab order is set.
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();
        }

        /// <summary>
        /// When the level is changed we update the struct containing the info
        /// </summary>
        private void LevelChanged(object sender, System.EventArgs e)
        {
            // CheckedChanged fires on both the button being unchecked and the one being checked.
            // Reading the current Checked states gives the same result either way.
            if (rb_level1.Checked)
            {
                _autoEnumResult.Level = 1;
            }
            else if (rb_level2.Checked)
            {
                _autoEnumResult.Level = 2;
            }
            else if (rb_level3.Checked)
            {
                _autoEnumResult.Level = 3;
            }
        }

        /// <summary>
        /// On cancel we clear the struct and close the form
        /// </summary>
        private void b_cancel_Click(object sender, System.EventArgs e)
        {
            // -1 lies outside the ushort range that a valid start address can have, so the caller
            // can tell a cancelled dialog from a real result.
            _autoEnumResult.StartAddress = -1;
            _autoEnumResult.Increment = -1;
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        private void frmAutoEnumKNX_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // This fires while a child control has focus because KeyPreview is true. It reacts
            // only to a bare Esc, with no Shift, Ctrl or Alt held.
            if (e.KeyCode == System.Windows.Forms.Keys.Escape && e.Modifiers == 0) //Esc
            {
                // The cancel handler ignores its arguments, so passing null for both is enough.
                b_cancel_Click(null, null);
            }
        }

        /// <summary>
        /// When OK button is clicked we update the struct containing the info
        /// and close the form
        /// </summary>
        private void b_save_Click(object sender, System.EventArgs e)
        {
            ushort startAddress;

            //First we check that the initial address is enterd correctly
            if (!JalvirixKnx.ConvertStringToKNXAddress(tb_startVal.Text, out startAddress))
            {
                // The dialog stays open so the user can correct the value.
                MetroFramework.MetroMessageBox.Show(this.TopLevelControl, "Please, select a valid value Group Address Value", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                return;
            }

            //Then we check that the generated addresses are valid
            for (int i = 1; i < _selectedObjects; i++)
            {
                // Each offset i * increment, for i from 1 to objectsCount - 1, is added to the start
                // and must still fit a ushort (0..65535). For example, start 65534 with 3 objects and
                // increment 1 gives 65535 and then 65536, which TryParse rejects. With 0 or 1
                // objects the loop does not run.
                uint address = (uint)(startAddress + i * (int)nb_increment.Value);
                ushort check;

                // An address is rejected here when it goes above 65535.
                if (!ushort.TryParse(address.ToString(), out check))
                {
                    MetroFramework.MetroMessageBox.Show(this.TopLevelControl, "Please, select a valid value Group Address Value", "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                    return;
                }
            }

            // The level is set again here because the designer checks rb_level1 before
            // LevelChanged is attached. Without this step, LevelChanged never runs for the default
            // choice.
            if (rb_level1.Checked)
            {
                _autoEnumResult.Level = 1;
            }
            else if (rb_level2.Checked)
            {
                _autoEnumResult.Level = 2;
            }
            else if (rb_level3.Checked)
            {
                _autoEnumResult.Level = 3;
            }

            _autoEnumResult.StartAddress = startAddress;
            // The cast is exact because the designer limits the box to whole values from 1 to 255.
            _autoEnumResult.Increment = (int)nb_increment.Value;
            DialogResult = System.Windows.Forms.DialogResult.OK;
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Besides the layout, this sets the default level (rb_level1 checked), the increment
        /// bounds of 1 to 255 with a default of 1, and KeyPreview, which the Esc handling depends
        /// on.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.tb_startVal = new MetroFramework.Controls.MetroTextBox();
            this.rb_level3 = new MetroFramework.Controls.MetroRadioButton();
            this.rb_level2 = new MetroFramework.Controls.MetroRadioButton();
            this.rb_level1 = new MetroFramework.Controls.MetroRadioButton();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.nb_increment = new NumericBoxEx();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_increment)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.panel1.Controls.Add(this.tb_startVal);
            this.panel1.Controls.Add(this.rb_level3);
            this.panel1.Controls.Add(this.rb_level2);
            this.panel1.Controls.Add(this.rb_level1);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.nb_increment);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.b_save);
            this.panel1.Controls.Add(this.b_cancel);
            this.panel1.Location = new System.Drawing.Point(0, 30);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(300, 181);
            this.panel1.TabIndex = 1;
            // 
            // tb_startVal
            // 
            this.tb_startVal.CustomButton.Image = null;
            this.tb_startVal.CustomButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tb_startVal.CustomButton.Location = new System.Drawing.Point(53, 1);
            this.tb_startVal.CustomButton.Name = "";
            this.tb_startVal.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.tb_startVal.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_startVal.CustomButton.TabIndex = 1;
            this.tb_startVal.CustomButton.UseSelectable = true;
            this.tb_startVal.CustomButton.Visible = false;
            this.tb_startVal.ForeColor = System.Drawing.Color.DimGray;
            this.tb_startVal.Lines = new string[0];
            this.tb_startVal.Location = new System.Drawing.Point(131, 86);
            this.tb_startVal.MaxLength = 32767;
            this.tb_startVal.Name = "tb_startVal";
            this.tb_startVal.PasswordChar = '\0';
            this.tb_startVal.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_startVal.SelectedText = "";
            this.tb_startVal.SelectionLength = 0;
            this.tb_startVal.SelectionStart = 0;
            this.tb_startVal.ShortcutsEnabled = true;
            this.tb_startVal.Size = new System.Drawing.Size(75, 23);
            this.tb_startVal.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_startVal.TabIndex = 80;
            this.tb_startVal.UseSelectable = true;
            this.tb_startVal.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_startVal.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            // 
            // rb_level3
            // 
            this.rb_level3.AutoSize = true;
            this.rb_level3.Location = new System.Drawing.Point(131, 59);
            this.rb_level3.Name = "rb_level3";
            this.rb_level3.Size = new System.Drawing.Size(64, 15);
            this.rb_level3.TabIndex = 79;
            this.rb_level3.Text = "3 Levels";
            this.rb_level3.UseSelectable = true;
            this.rb_level3.CheckedChanged += new System.EventHandler(this.LevelChanged);
            // 
            // rb_level2
            // 
            this.rb_level2.AutoSize = true;
            this.rb_level2.Location = new System.Drawing.Point(131, 36);
            this.rb_level2.Name = "rb_level2";
            this.rb_level2.Size = new System.Drawing.Size(64, 15);
            this.rb_level2.TabIndex = 78;
            this.rb_level2.Text = "2 Levels";
            this.rb_level2.UseSelectable = true;
            this.rb_level2.CheckedChanged += new System.EventHandler(this.LevelChanged);
            // 
            // rb_level1
            // 
            this.rb_level1.AutoSize = true;
            this.rb_level1.Checked = true;
            this.rb_level1.Location = new System.Drawing.Point(131, 13);
            this.rb_level1.Name = "rb_level1";
            this.rb_level1.Size = new System.Drawing.Size(85, 15);
            this.rb_level1.TabIndex = 77;
            this.rb_level1.TabStop = true;
            this.rb_level1.Text = "Single Level";
            this.rb_level1.UseSelectable = true;
            this.rb_level1.CheckedChanged += new System.EventHandler(this.LevelChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(13, 13);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 15);
            this.label2.TabIndex = 76;
            this.label2.Text = "Format:";
            // 
            // nb_increment
            // 
            this.nb_increment.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.nb_increment.Location = new System.Drawing.Point(131, 113);
            this.nb_increment.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nb_increment.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nb_increment.Name = "nb_increment";
            this.nb_increment.Size = new System.Drawing.Size(75, 31);
            this.nb_increment.TabIndex = 57;
            this.nb_increment.Value = new decimal(new int[] { 1, 0, 0, 0 });
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(13, 115);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 15);
            this.label1.TabIndex = 58;
            this.label1.Text = "Increment";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Location = new System.Drawing.Point(13, 86);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 15);
            this.label7.TabIndex = 75;
            this.label7.Text = "Start Value";
            // 
            // b_save
            // 
            this.b_save.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.b_save.Location = new System.Drawing.Point(131, 142);
            this.b_save.Name = "b_save";
            this.b_save.TabIndex = 72;
            this.b_save.Text = "OK";
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // b_cancel
            // 
            this.b_cancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.b_cancel.Location = new System.Drawing.Point(212, 142);
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.TabIndex = 73;
            this.b_cancel.Text = "Cancel";
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // frmAutoEnumKNX
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(300, 211);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "frmAutoEnumKNX";
            this.Resizable = false;
            this.ShadowType = MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.Text = "Auto Group Address";
            this.Load += new System.EventHandler(this.frmAutoEnumKNX_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmAutoEnumKNX_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_increment)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
