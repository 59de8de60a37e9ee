namespace QuameTix.Protocols.KNX.Internal
{
    partial class frmInternalKNX
    {
        protected internal System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.tb_physicalAddress = new MetroFramework.Controls.MetroTextBox();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.cb_useExtAddresses = new MetroFramework.Controls.MetroCheckBox();
            this.tt_external = new MetroFramework.Components.MetroToolTip();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label1.ForeColor = System.Drawing.Color.DimGray;
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Text = "KNX";
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Location = new System.Drawing.Point(20, 50);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(400, 1);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Location = new System.Drawing.Point(20, 70);
            this.label5.Name = "label5";
            this.label5.Text = "Physical address";
            // 
            // tb_physicalAddress
            // 
            this.tb_physicalAddress.ForeColor = System.Drawing.Color.DimGray;
            this.tb_physicalAddress.Location = new System.Drawing.Point(220, 66);
            this.tb_physicalAddress.MaxLength = 32767;
            this.tb_physicalAddress.Name = "tb_physicalAddress";
            this.tb_physicalAddress.Size = new System.Drawing.Size(120, 23);
            this.tb_physicalAddress.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_physicalAddress.TabIndex = 1;
            this.tb_physicalAddress.UseSelectable = true;
            this.tt_external.SetToolTip(this.tb_physicalAddress, "Physical address of the gateway on the KNX bus, as area.line.device");
            this.tb_physicalAddress.Validating += new System.ComponentModel.CancelEventHandler(this.tb_physicalAddress_Validating);
            this.tb_physicalAddress.Validated += new System.EventHandler(this.UpdateFormInfo);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(20, 105);
            this.label2.Name = "label2";
            this.label2.Text = "Use extended group addresses";
            // 
            // cb_useExtAddresses
            // 
            this.cb_useExtAddresses.AutoSize = true;
            this.cb_useExtAddresses.Location = new System.Drawing.Point(220, 107);
            this.cb_useExtAddresses.Name = "cb_useExtAddresses";
            this.cb_useExtAddresses.Size = new System.Drawing.Size(26, 15);
            this.cb_useExtAddresses.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_useExtAddresses.TabIndex = 2;
            this.cb_useExtAddresses.UseSelectable = true;
            this.tt_external.SetToolTip(this.cb_useExtAddresses, "Allow group addresses with main groups 16 to 31");
            this.cb_useExtAddresses.Validated += new System.EventHandler(this.UpdateFormInfo);
            // 
            // tt_external
            // 
            this.tt_external.StyleManager = null;
            // 
            // frmInternalKNX
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(460, 160);
            this.Controls.Add(this.cb_useExtAddresses);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tb_physicalAddress);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "frmInternalKNX";
            this.Load += new System.EventHandler(this.frmInternalKNX_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private MetroFramework.Controls.MetroLabel label1;
        protected internal System.Windows.Forms.Panel panel1;
        private MetroFramework.Controls.MetroLabel label5;
        public MetroFramework.Controls.MetroTextBox tb_physicalAddress;
        private MetroFramework.Controls.MetroLabel label2;
        public MetroFramework.Controls.MetroCheckBox cb_useExtAddresses;
        protected internal MetroFramework.Components.MetroToolTip tt_external;
    }
}
