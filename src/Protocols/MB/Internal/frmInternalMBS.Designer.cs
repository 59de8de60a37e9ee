using MetroFramework.Controls;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix.Protocols.MB.Internal
{
    partial class frmInternalMBS
    {
        protected internal System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public NumericBoxEx nb_slaveNumber;
        public ComboBoxEx cb_media;
        public ComboBoxEx cb_byteOrder;
        public ComboBoxEx cb_addressMode;
        public ComboBoxEx cb_conType;
        public ComboBoxEx cb_baudrate;
        public ComboBoxEx cb_dataType;
        public ComboBoxEx cb_dataBits;
        public ComboBoxEx cb_parity;
        public ComboBoxEx cb_stopBits;
        public NumericBoxEx nb_tcpPort;
        public NumericBoxEx nb_keepAlive;
        public MetroRadioButton rb_updateAlways;
        public MetroRadioButton rb_updateCOV;
        public MetroCheckBox cb_commLoss;
        public NumericBoxEx nb_commLossTimeout;
        public ComboBoxEx cb_analogFormat;
        public MetroButton b_summary;
        protected internal Panel p_general;
        protected internal Panel p_RTUConfig;
        protected internal Panel p_TCPConfig;
        protected internal Panel p_updateMode;
        protected internal Panel p_commLoss;
        protected internal Panel p_extra;
        protected internal FlowLayoutPanel flowLayoutPanel1;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.flowLayoutPanel1 = new FlowLayoutPanel();
            this.SuspendLayout();

            this.p_general = NewPanel("Modbus Slave", 250);
            this.nb_slaveNumber = AddNumeric(p_general, "nb_slaveNumber", "Slave number", 40, 1, 247);
            this.cb_media = AddCombo(p_general, "cb_media", "Media", 75, new object[] { "RTU", "TCP", "RTU + TCP" });
            this.cb_byteOrder = AddCombo(p_general, "cb_byteOrder", "Byte order", 110, new object[] { "Big endian", "Little endian", "Word swap" });
            this.cb_addressMode = AddCombo(p_general, "cb_addressMode", "Address mode", 145, new object[] { "Fixed", "Custom", "V4 compatible" });
            this.cb_media.SelectedIndexChanged -= control_Leave;
            this.cb_media.SelectedIndexChanged += cb_media_SelectedIndexChanged;
            this.cb_addressMode.SelectedIndexChanged -= control_Leave;
            this.cb_addressMode.SelectedIndexChanged += cb_addressMode_SelectedIndexChanged;

            this.p_updateMode = new Panel() { Location = new Point(0, 180), Size = new Size(330, 30) };
            this.rb_updateAlways = new MetroRadioButton() { Name = "rb_updateAlways", Text = "Update always", Location = new Point(10, 5), Size = new Size(130, 20), Checked = true };
            this.rb_updateCOV = new MetroRadioButton() { Name = "rb_updateCOV", Text = "Update on change", Location = new Point(150, 5), Size = new Size(150, 20) };
            this.rb_updateAlways.CheckedChanged += rb_update_CheckedChanged;
            this.rb_updateCOV.CheckedChanged += rb_update_CheckedChanged;
            this.p_updateMode.Controls.Add(rb_updateAlways);
            this.p_updateMode.Controls.Add(rb_updateCOV);
            this.p_general.Controls.Add(p_updateMode);

            this.p_commLoss = new Panel() { Location = new Point(0, 215), Size = new Size(330, 30) };
            this.cb_commLoss = new MetroCheckBox() { Name = "cb_commLoss", Text = "Communication loss (s)", Location = new Point(10, 5), Size = new Size(170, 20) };
            this.cb_commLoss.CheckedChanged += cb_commLoss_CheckedChanged;
            this.nb_commLossTimeout = new NumericBoxEx() { Name = "nb_commLossTimeout", Location = new Point(190, 3), Size = new Size(120, 22), Minimum = 1, Maximum = 3600, Value = 60, Enabled = false };
            this.nb_commLossTimeout.Validated += control_Leave;
            this.p_commLoss.Controls.Add(cb_commLoss);
            this.p_commLoss.Controls.Add(nb_commLossTimeout);
            this.p_general.Controls.Add(p_commLoss);

            this.p_extra = NewPanel("Published registers", 80);
            this.cb_analogFormat = AddCombo(p_extra, "cb_analogFormat", "Format", 40, new object[] { "16 bits", "32 bits (float)" });
            this.b_summary = new MetroButton() { Name = "b_summary", Text = "Summary", Location = new Point(200, 5), Size = new Size(110, 25) };
            this.b_summary.Click += b_summary_Click;
            this.p_extra.Controls.Add(b_summary);
            this.b_summary.BringToFront();
            this.p_extra.Visible = false;

            this.p_TCPConfig = NewPanel("TCP", 110);
            this.nb_tcpPort = AddNumeric(p_TCPConfig, "nb_tcpPort", "TCP port", 40, 1, 65535);
            this.nb_keepAlive = AddNumeric(p_TCPConfig, "nb_keepAlive", "Keep alive (min)", 75, 0, 1440);

            this.p_RTUConfig = NewPanel("RTU", 250);
            this.cb_conType = AddCombo(p_RTUConfig, "cb_conType", "Connection", 40, new object[] { "RS-485", "RS-232" });
            this.cb_baudrate = AddCombo(p_RTUConfig, "cb_baudrate", "Baudrate", 75, new object[] { "1200", "2400", "4800", "9600", "19200", "38400", "57600", "115200" });
            this.cb_dataType = AddCombo(p_RTUConfig, "cb_dataType", "Data coding", 110, new object[] { "8N1", "8E1", "8O1", "8N2" });
            this.cb_dataType.SelectedIndexChanged -= control_Leave;
            this.cb_dataType.SelectedIndexChanged += cb_dataType_SelectedIndexChanged;
            this.cb_dataBits = AddCombo(p_RTUConfig, "cb_dataBits", "Data bits", 145, new object[] { "7", "8" });
            this.cb_parity = AddCombo(p_RTUConfig, "cb_parity", "Parity", 180, new object[] { "None", "Odd", "Even" });
            this.cb_stopBits = AddCombo(p_RTUConfig, "cb_stopBits", "Stop bits", 215, new object[] { "1", "2" });

            this.flowLayoutPanel1.Dock = DockStyle.Fill;
            this.flowLayoutPanel1.AutoScroll = true;
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Controls.AddRange(new Control[] { p_general, p_extra, p_TCPConfig, p_RTUConfig });

            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.White;
            this.ClientSize = new Size(700, 520);
            this.Controls.Add(this.flowLayoutPanel1);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "frmInternalMBS";
            this.Load += new System.EventHandler(this.frmInternalMBS_Load);
            this.ResumeLayout(false);
        }

        private static Panel NewPanel(string title, int height)
        {
            Panel panel = new Panel() { Size = new Size(340, height), Margin = new Padding(10) };
            panel.Controls.Add(new MetroLabel() { Text = title, FontSize = MetroFramework.MetroLabelSize.Medium, ForeColor = Color.DimGray, Location = new Point(5, 5), Size = new Size(300, 25) });
            return panel;
        }

        private ComboBoxEx AddCombo(Panel panel, string name, string label, int top, object[] items)
        {
            panel.Controls.Add(new MetroLabel() { Text = label, Location = new Point(10, top), Size = new Size(170, 20) });
            ComboBoxEx combo = new ComboBoxEx() { Name = name, DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(190, top), Size = new Size(120, 22) };
            combo.Items.AddRange(items);
            combo.SelectedIndexChanged += control_Leave;
            panel.Controls.Add(combo);
            return combo;
        }

        private NumericBoxEx AddNumeric(Panel panel, string name, string label, int top, int minimum, int maximum)
        {
            panel.Controls.Add(new MetroLabel() { Text = label, Location = new Point(10, top), Size = new Size(170, 20) });
            NumericBoxEx numeric = new NumericBoxEx() { Name = name, Location = new Point(190, top), Size = new Size(120, 22), Minimum = minimum, Maximum = maximum };
            numeric.Validated += control_Leave;
            panel.Controls.Add(numeric);
            return numeric;
        }
    }
}
