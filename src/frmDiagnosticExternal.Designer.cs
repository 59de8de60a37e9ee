namespace QuameTix
{
    partial class frmDiagnosticExternal
    {
        private System.ComponentModel.IContainer components;

        protected internal System.Windows.Forms.Button b_dock;
        protected internal System.Windows.Forms.Panel panel1;
        protected internal System.Windows.Forms.Button b_log;
        protected internal QuameTix.Forms.Controls.DiagnosticListBox lb_externalInfo;
        protected internal System.Windows.Forms.CheckBox cb_autoScroll;
        protected internal System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        protected internal System.Windows.Forms.CheckBox cb_comms;
        protected internal System.Windows.Forms.CheckBox cb_debug;
        protected internal System.Windows.Forms.CheckBox cb_enabled;
        private MetroFramework.Controls.MetroButton b_clear;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiagnosticExternal));
            this.b_dock = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.b_clear = new MetroFramework.Controls.MetroButton();
            this.cb_enabled = new System.Windows.Forms.CheckBox();
            this.cb_comms = new System.Windows.Forms.CheckBox();
            this.cb_debug = new System.Windows.Forms.CheckBox();
            this.cb_autoScroll = new System.Windows.Forms.CheckBox();
            this.b_log = new System.Windows.Forms.Button();
            this.lb_externalInfo = new QuameTix.Forms.Controls.DiagnosticListBox();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // b_dock
            // 
            resources.ApplyResources(this.b_dock, "b_dock");
            this.b_dock.BackColor = System.Drawing.Color.FromArgb(20, 80, 179);
            this.b_dock.FlatAppearance.BorderSize = 0;
            this.b_dock.Name = "b_dock";
            this.b_dock.TabStop = false;
            this.b_dock.UseVisualStyleBackColor = false;
            this.b_dock.MouseEnter += new System.EventHandler(this.b_dock_MouseEnter);
            this.b_dock.MouseLeave += new System.EventHandler(this.b_dock_MouseLeave);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(20, 80, 179);
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.b_log);
            this.panel1.Name = "panel1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.b_clear);
            this.flowLayoutPanel1.Controls.Add(this.cb_enabled);
            this.flowLayoutPanel1.Controls.Add(this.cb_comms);
            this.flowLayoutPanel1.Controls.Add(this.cb_debug);
            this.flowLayoutPanel1.Controls.Add(this.cb_autoScroll);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // b_clear
            // 
            this.b_clear.BackColor = System.Drawing.Color.FromArgb(13, 128, 126);
            this.b_clear.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.b_clear, "b_clear");
            this.b_clear.Name = "metroButton1";
            this.b_clear.UseSelectable = true;
            this.b_clear.UseVisualStyleBackColor = false;
            this.b_clear.Click += new System.EventHandler(this.b_clear_Click);
            // 
            // cb_enabled
            // 
            resources.ApplyResources(this.cb_enabled, "cb_enabled");
            this.cb_enabled.ForeColor = System.Drawing.Color.White;
            this.cb_enabled.Name = "cb_enabled";
            this.cb_enabled.UseVisualStyleBackColor = true;
            this.cb_enabled.CheckedChanged += new System.EventHandler(this.cb_enabled_CheckedChanged);
            // 
            // cb_comms
            // 
            this.cb_comms.AutoCheck = false;
            resources.ApplyResources(this.cb_comms, "cb_comms");
            this.cb_comms.ForeColor = System.Drawing.Color.White;
            this.cb_comms.Name = "cb_comms";
            this.cb_comms.UseVisualStyleBackColor = true;
            this.cb_comms.CheckedChanged += new System.EventHandler(this.cb_comms_CheckedChanged);
            this.cb_comms.Click += new System.EventHandler(this.cb_comms_Click);
            // 
            // cb_debug
            // 
            this.cb_debug.AutoCheck = false;
            resources.ApplyResources(this.cb_debug, "cb_debug");
            this.cb_debug.ForeColor = System.Drawing.Color.White;
            this.cb_debug.Name = "cb_debug";
            this.cb_debug.UseVisualStyleBackColor = true;
            this.cb_debug.CheckedChanged += new System.EventHandler(this.cb_debug_CheckedChanged);
            this.cb_debug.Click += new System.EventHandler(this.cb_debug_Click);
            // 
            // cb_autoScroll
            // 
            resources.ApplyResources(this.cb_autoScroll, "cb_autoScroll");
            this.cb_autoScroll.Checked = true;
            this.cb_autoScroll.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_autoScroll.ForeColor = System.Drawing.Color.White;
            this.cb_autoScroll.Name = "cb_autoScroll";
            this.cb_autoScroll.CheckedChanged += new System.EventHandler(this.cb_autoScroll_CheckedChanged);
            // 
            // b_log
            // 
            resources.ApplyResources(this.b_log, "b_log");
            this.b_log.BackColor = System.Drawing.Color.Transparent;
            this.b_log.BackgroundImage = QuameTix.Properties.Resources.log_icon;
            this.b_log.FlatAppearance.BorderSize = 0;
            this.b_log.Name = "b_log";
            this.b_log.UseVisualStyleBackColor = false;
            this.b_log.Click += new System.EventHandler(this.b_log_Click);
            this.b_log.MouseEnter += new System.EventHandler(this.b_log_MouseEnter);
            this.b_log.MouseLeave += new System.EventHandler(this.b_log_MouseLeave);
            // 
            // lb_externalInfo
            // 
            resources.ApplyResources(this.lb_externalInfo, "lb_externalInfo");
            this.lb_externalInfo.BackColor = System.Drawing.Color.White;
            this.lb_externalInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lb_externalInfo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lb_externalInfo.Name = "lb_externalInfo";
            this.lb_externalInfo.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // frmDiagnosticExternal
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.lb_externalInfo);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.b_dock);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDiagnosticExternal";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmDiagnosticExternal_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmDiagnosticExternal_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDiagnosticExternal_MouseMove);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
