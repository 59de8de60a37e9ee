using QuameTix.JalvirixUtils;

namespace QuameTix.Protocols.BAC.External
{
    partial class frmAdvDiscoverBACnet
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmAdvDiscoverBACnet));
            this.p_discover = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.p_mstp = new System.Windows.Forms.Panel();
            this.p_mstpSlaves = new System.Windows.Forms.Panel();
            this.nb_mstpSlaveTout = new NumericBoxEx();
            this.metroLabel12 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel10 = new MetroFramework.Controls.MetroLabel();
            this.nb_mstpMACEnd = new NumericBoxEx();
            this.nb_mstpMACStart = new NumericBoxEx();
            this.metroLabel11 = new MetroFramework.Controls.MetroLabel();
            this.cb_mstpEnableSlaves = new MetroFramework.Controls.MetroCheckBox();
            this.nb_mstpTout = new NumericBoxEx();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.nb_mstpStep = new NumericBoxEx();
            this.metroLabel6 = new MetroFramework.Controls.MetroLabel();
            this.nb_mstpEnd = new NumericBoxEx();
            this.nb_mstpStart = new NumericBoxEx();
            this.metroLabel9 = new MetroFramework.Controls.MetroLabel();
            this.l_mstpTitle = new MetroFramework.Controls.MetroLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.b_save = new MetroFramework.Controls.MetroButton();
            this.p_ip = new System.Windows.Forms.Panel();
            this.p_ipMSTPMasters = new System.Windows.Forms.Panel();
            this.nb_netNumber = new NumericBoxEx();
            this.nb_ipMACTout = new NumericBoxEx();
            this.metroLabel14 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel15 = new MetroFramework.Controls.MetroLabel();
            this.nb_ipMACEnd = new NumericBoxEx();
            this.nb_ipMACStart = new NumericBoxEx();
            this.metroLabel16 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel13 = new MetroFramework.Controls.MetroLabel();
            this.cb_ipEnableMasters = new MetroFramework.Controls.MetroCheckBox();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.nb_IPtimeout = new NumericBoxEx();
            this.metroLabel5 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel8 = new MetroFramework.Controls.MetroLabel();
            this.nb_IPstep = new NumericBoxEx();
            this.metroLabel7 = new MetroFramework.Controls.MetroLabel();
            this.nb_IPscanEnd = new NumericBoxEx();
            this.nb_IPscanStart = new NumericBoxEx();
            this.metroLabel4 = new MetroFramework.Controls.MetroLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.tt_advDiscoverBACnet = new MetroFramework.Components.MetroToolTip();
            this.p_discover.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.p_mstp.SuspendLayout();
            this.p_mstpSlaves.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpSlaveTout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpMACEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpMACStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpTout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpStart)).BeginInit();
            this.p_ip.SuspendLayout();
            this.p_ipMSTPMasters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_netNumber)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ipMACTout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ipMACEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ipMACStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_IPtimeout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_IPstep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_IPscanEnd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_IPscanStart)).BeginInit();
            this.SuspendLayout();
            // 
            // p_discover
            // 
            resources.ApplyResources(this.p_discover, "p_discover");
            this.p_discover.Controls.Add(this.tableLayoutPanel1);
            this.p_discover.Name = "p_discover";
            this.tt_advDiscoverBACnet.SetToolTip(this.p_discover, resources.GetString("p_discover.ToolTip"));
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.p_mstp, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.b_cancel, 2, 2);
            this.tableLayoutPanel1.Controls.Add(this.b_save, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.p_ip, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tt_advDiscoverBACnet.SetToolTip(this.tableLayoutPanel1, resources.GetString("tableLayoutPanel1.ToolTip"));
            // 
            // p_mstp
            // 
            resources.ApplyResources(this.p_mstp, "p_mstp");
            this.tableLayoutPanel1.SetColumnSpan(this.p_mstp, 3);
            this.p_mstp.Controls.Add(this.p_mstpSlaves);
            this.p_mstp.Controls.Add(this.cb_mstpEnableSlaves);
            this.p_mstp.Controls.Add(this.nb_mstpTout);
            this.p_mstp.Controls.Add(this.metroLabel2);
            this.p_mstp.Controls.Add(this.metroLabel3);
            this.p_mstp.Controls.Add(this.nb_mstpStep);
            this.p_mstp.Controls.Add(this.metroLabel6);
            this.p_mstp.Controls.Add(this.nb_mstpEnd);
            this.p_mstp.Controls.Add(this.nb_mstpStart);
            this.p_mstp.Controls.Add(this.metroLabel9);
            this.p_mstp.Controls.Add(this.l_mstpTitle);
            this.p_mstp.Controls.Add(this.panel1);
            this.p_mstp.Name = "p_mstp";
            this.tt_advDiscoverBACnet.SetToolTip(this.p_mstp, resources.GetString("p_mstp.ToolTip"));
            // 
            // p_mstpSlaves
            // 
            resources.ApplyResources(this.p_mstpSlaves, "p_mstpSlaves");
            this.p_mstpSlaves.Controls.Add(this.nb_mstpSlaveTout);
            this.p_mstpSlaves.Controls.Add(this.metroLabel12);
            this.p_mstpSlaves.Controls.Add(this.metroLabel10);
            this.p_mstpSlaves.Controls.Add(this.nb_mstpMACEnd);
            this.p_mstpSlaves.Controls.Add(this.nb_mstpMACStart);
            this.p_mstpSlaves.Controls.Add(this.metroLabel11);
            this.p_mstpSlaves.Name = "p_mstpSlaves";
            this.tt_advDiscoverBACnet.SetToolTip(this.p_mstpSlaves, resources.GetString("p_mstpSlaves.ToolTip"));
            // 
            // nb_mstpSlaveTout
            // 
            resources.ApplyResources(this.nb_mstpSlaveTout, "nb_mstpSlaveTout");
            this.nb_mstpSlaveTout.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nb_mstpSlaveTout.Name = "nb_mstpSlaveTout";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_mstpSlaveTout, resources.GetString("nb_mstpSlaveTout.ToolTip"));
            this.nb_mstpSlaveTout.Value = new decimal(new int[] { 400, 0, 0, 0 });
            // 
            // metroLabel12
            // 
            resources.ApplyResources(this.metroLabel12, "metroLabel12");
            this.metroLabel12.ForeColor = System.Drawing.Color.Black;
            this.metroLabel12.Name = "metroLabel12";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel12, resources.GetString("metroLabel12.ToolTip"));
            // 
            // metroLabel10
            // 
            resources.ApplyResources(this.metroLabel10, "metroLabel10");
            this.metroLabel10.ForeColor = System.Drawing.Color.Black;
            this.metroLabel10.Name = "metroLabel10";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel10, resources.GetString("metroLabel10.ToolTip"));
            // 
            // nb_mstpMACEnd
            // 
            resources.ApplyResources(this.nb_mstpMACEnd, "nb_mstpMACEnd");
            this.nb_mstpMACEnd.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.nb_mstpMACEnd.Minimum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nb_mstpMACEnd.Name = "nb_mstpMACEnd";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_mstpMACEnd, resources.GetString("nb_mstpMACEnd.ToolTip"));
            this.nb_mstpMACEnd.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_mstpMACStart
            // 
            resources.ApplyResources(this.nb_mstpMACStart, "nb_mstpMACStart");
            this.nb_mstpMACStart.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nb_mstpMACStart.Minimum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nb_mstpMACStart.Name = "nb_mstpMACStart";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_mstpMACStart, resources.GetString("nb_mstpMACStart.ToolTip"));
            this.nb_mstpMACStart.Value = new decimal(new int[] { 128, 0, 0, 0 });
            // 
            // metroLabel11
            // 
            resources.ApplyResources(this.metroLabel11, "metroLabel11");
            this.metroLabel11.ForeColor = System.Drawing.Color.Black;
            this.metroLabel11.Name = "metroLabel11";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel11, resources.GetString("metroLabel11.ToolTip"));
            // 
            // cb_mstpEnableSlaves
            // 
            resources.ApplyResources(this.cb_mstpEnableSlaves, "cb_mstpEnableSlaves");
            this.cb_mstpEnableSlaves.Name = "cb_mstpEnableSlaves";
            this.cb_mstpEnableSlaves.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_advDiscoverBACnet.SetToolTip(this.cb_mstpEnableSlaves, resources.GetString("cb_mstpEnableSlaves.ToolTip"));
            this.cb_mstpEnableSlaves.UseSelectable = true;
            this.cb_mstpEnableSlaves.CheckedChanged += new System.EventHandler(this.cb_mstpEnableSlaves_CheckedChanged);
            // 
            // nb_mstpTout
            // 
            resources.ApplyResources(this.nb_mstpTout, "nb_mstpTout");
            this.nb_mstpTout.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nb_mstpTout.Name = "nb_mstpTout";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_mstpTout, resources.GetString("nb_mstpTout.ToolTip"));
            this.nb_mstpTout.Value = new decimal(new int[] { 400, 0, 0, 0 });
            // 
            // metroLabel2
            // 
            resources.ApplyResources(this.metroLabel2, "metroLabel2");
            this.metroLabel2.ForeColor = System.Drawing.Color.Black;
            this.metroLabel2.Name = "metroLabel2";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel2, resources.GetString("metroLabel2.ToolTip"));
            // 
            // metroLabel3
            // 
            resources.ApplyResources(this.metroLabel3, "metroLabel3");
            this.metroLabel3.ForeColor = System.Drawing.Color.Black;
            this.metroLabel3.Name = "metroLabel3";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel3, resources.GetString("metroLabel3.ToolTip"));
            // 
            // nb_mstpStep
            // 
            resources.ApplyResources(this.nb_mstpStep, "nb_mstpStep");
            this.nb_mstpStep.Maximum = new decimal(new int[] { 65536, 0, 0, 0 });
            this.nb_mstpStep.Name = "nb_mstpStep";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_mstpStep, resources.GetString("nb_mstpStep.ToolTip"));
            this.nb_mstpStep.Value = new decimal(new int[] { 65536, 0, 0, 0 });
            // 
            // metroLabel6
            // 
            resources.ApplyResources(this.metroLabel6, "metroLabel6");
            this.metroLabel6.ForeColor = System.Drawing.Color.Black;
            this.metroLabel6.Name = "metroLabel6";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel6, resources.GetString("metroLabel6.ToolTip"));
            // 
            // nb_mstpEnd
            // 
            resources.ApplyResources(this.nb_mstpEnd, "nb_mstpEnd");
            this.nb_mstpEnd.Maximum = new decimal(new int[] { 4194302, 0, 0, 0 });
            this.nb_mstpEnd.Name = "nb_mstpEnd";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_mstpEnd, resources.GetString("nb_mstpEnd.ToolTip"));
            this.nb_mstpEnd.Value = new decimal(new int[] { 4194302, 0, 0, 0 });
            // 
            // nb_mstpStart
            // 
            resources.ApplyResources(this.nb_mstpStart, "nb_mstpStart");
            this.nb_mstpStart.Maximum = new decimal(new int[] { 4194302, 0, 0, 0 });
            this.nb_mstpStart.Name = "nb_mstpStart";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_mstpStart, resources.GetString("nb_mstpStart.ToolTip"));
            // 
            // metroLabel9
            // 
            resources.ApplyResources(this.metroLabel9, "metroLabel9");
            this.metroLabel9.ForeColor = System.Drawing.Color.Black;
            this.metroLabel9.Name = "metroLabel9";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel9, resources.GetString("metroLabel9.ToolTip"));
            // 
            // l_mstpTitle
            // 
            resources.ApplyResources(this.l_mstpTitle, "l_mstpTitle");
            this.l_mstpTitle.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.l_mstpTitle.ForeColor = System.Drawing.Color.DimGray;
            this.l_mstpTitle.Name = "l_mstpTitle";
            this.tt_advDiscoverBACnet.SetToolTip(this.l_mstpTitle, resources.GetString("l_mstpTitle.ToolTip"));
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Name = "panel1";
            this.tt_advDiscoverBACnet.SetToolTip(this.panel1, resources.GetString("panel1.ToolTip"));
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.tt_advDiscoverBACnet.SetToolTip(this.b_cancel, resources.GetString("b_cancel.ToolTip"));
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // b_save
            // 
            resources.ApplyResources(this.b_save, "b_save");
            this.b_save.Name = "b_save";
            this.tt_advDiscoverBACnet.SetToolTip(this.b_save, resources.GetString("b_save.ToolTip"));
            this.b_save.UseSelectable = true;
            this.b_save.Click += new System.EventHandler(this.b_save_Click);
            // 
            // p_ip
            // 
            resources.ApplyResources(this.p_ip, "p_ip");
            this.tableLayoutPanel1.SetColumnSpan(this.p_ip, 3);
            this.p_ip.Controls.Add(this.p_ipMSTPMasters);
            this.p_ip.Controls.Add(this.cb_ipEnableMasters);
            this.p_ip.Controls.Add(this.label11);
            this.p_ip.Controls.Add(this.nb_IPtimeout);
            this.p_ip.Controls.Add(this.metroLabel5);
            this.p_ip.Controls.Add(this.metroLabel8);
            this.p_ip.Controls.Add(this.nb_IPstep);
            this.p_ip.Controls.Add(this.metroLabel7);
            this.p_ip.Controls.Add(this.nb_IPscanEnd);
            this.p_ip.Controls.Add(this.nb_IPscanStart);
            this.p_ip.Controls.Add(this.metroLabel4);
            this.p_ip.Controls.Add(this.panel4);
            this.p_ip.Name = "p_ip";
            this.tt_advDiscoverBACnet.SetToolTip(this.p_ip, resources.GetString("p_ip.ToolTip"));
            // 
            // p_ipMSTPMasters
            // 
            resources.ApplyResources(this.p_ipMSTPMasters, "p_ipMSTPMasters");
            this.p_ipMSTPMasters.Controls.Add(this.nb_netNumber);
            this.p_ipMSTPMasters.Controls.Add(this.nb_ipMACTout);
            this.p_ipMSTPMasters.Controls.Add(this.metroLabel14);
            this.p_ipMSTPMasters.Controls.Add(this.metroLabel15);
            this.p_ipMSTPMasters.Controls.Add(this.nb_ipMACEnd);
            this.p_ipMSTPMasters.Controls.Add(this.nb_ipMACStart);
            this.p_ipMSTPMasters.Controls.Add(this.metroLabel16);
            this.p_ipMSTPMasters.Controls.Add(this.metroLabel13);
            this.p_ipMSTPMasters.Name = "p_ipMSTPMasters";
            this.tt_advDiscoverBACnet.SetToolTip(this.p_ipMSTPMasters, resources.GetString("p_ipMSTPMasters.ToolTip"));
            // 
            // nb_netNumber
            // 
            resources.ApplyResources(this.nb_netNumber, "nb_netNumber");
            this.nb_netNumber.Maximum = new decimal(new int[] { 64, 0, 0, 0 });
            this.nb_netNumber.Name = "nb_netNumber";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_netNumber, resources.GetString("nb_netNumber.ToolTip"));
            // 
            // nb_ipMACTout
            // 
            resources.ApplyResources(this.nb_ipMACTout, "nb_ipMACTout");
            this.nb_ipMACTout.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nb_ipMACTout.Name = "nb_ipMACTout";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_ipMACTout, resources.GetString("nb_ipMACTout.ToolTip"));
            this.nb_ipMACTout.Value = new decimal(new int[] { 400, 0, 0, 0 });
            // 
            // metroLabel14
            // 
            resources.ApplyResources(this.metroLabel14, "metroLabel14");
            this.metroLabel14.ForeColor = System.Drawing.Color.Black;
            this.metroLabel14.Name = "metroLabel14";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel14, resources.GetString("metroLabel14.ToolTip"));
            // 
            // metroLabel15
            // 
            resources.ApplyResources(this.metroLabel15, "metroLabel15");
            this.metroLabel15.ForeColor = System.Drawing.Color.Black;
            this.metroLabel15.Name = "metroLabel15";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel15, resources.GetString("metroLabel15.ToolTip"));
            // 
            // nb_ipMACEnd
            // 
            resources.ApplyResources(this.nb_ipMACEnd, "nb_ipMACEnd");
            this.nb_ipMACEnd.Maximum = new decimal(new int[] { 254, 0, 0, 0 });
            this.nb_ipMACEnd.Minimum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nb_ipMACEnd.Name = "nb_ipMACEnd";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_ipMACEnd, resources.GetString("nb_ipMACEnd.ToolTip"));
            this.nb_ipMACEnd.Value = new decimal(new int[] { 254, 0, 0, 0 });
            // 
            // nb_ipMACStart
            // 
            resources.ApplyResources(this.nb_ipMACStart, "nb_ipMACStart");
            this.nb_ipMACStart.Maximum = new decimal(new int[] { 255, 0, 0, 0 });
            this.nb_ipMACStart.Minimum = new decimal(new int[] { 128, 0, 0, 0 });
            this.nb_ipMACStart.Name = "nb_ipMACStart";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_ipMACStart, resources.GetString("nb_ipMACStart.ToolTip"));
            this.nb_ipMACStart.Value = new decimal(new int[] { 128, 0, 0, 0 });
            // 
            // metroLabel16
            // 
            resources.ApplyResources(this.metroLabel16, "metroLabel16");
            this.metroLabel16.ForeColor = System.Drawing.Color.Black;
            this.metroLabel16.Name = "metroLabel16";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel16, resources.GetString("metroLabel16.ToolTip"));
            // 
            // metroLabel13
            // 
            resources.ApplyResources(this.metroLabel13, "metroLabel13");
            this.metroLabel13.ForeColor = System.Drawing.Color.Black;
            this.metroLabel13.Name = "metroLabel13";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel13, resources.GetString("metroLabel13.ToolTip"));
            // 
            // cb_ipEnableMasters
            // 
            resources.ApplyResources(this.cb_ipEnableMasters, "cb_ipEnableMasters");
            this.cb_ipEnableMasters.Name = "cb_ipEnableMasters";
            this.cb_ipEnableMasters.Style = MetroFramework.MetroColorStyle.Teal;
            this.tt_advDiscoverBACnet.SetToolTip(this.cb_ipEnableMasters, resources.GetString("cb_ipEnableMasters.ToolTip"));
            this.cb_ipEnableMasters.UseSelectable = true;
            this.cb_ipEnableMasters.CheckedChanged += new System.EventHandler(this.cb_ipEnableMasters_CheckedChanged);
            // 
            // label11
            // 
            resources.ApplyResources(this.label11, "label11");
            this.label11.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label11.ForeColor = System.Drawing.Color.DimGray;
            this.label11.Name = "label11";
            this.tt_advDiscoverBACnet.SetToolTip(this.label11, resources.GetString("label11.ToolTip"));
            // 
            // nb_IPtimeout
            // 
            resources.ApplyResources(this.nb_IPtimeout, "nb_IPtimeout");
            this.nb_IPtimeout.Maximum = new decimal(new int[] { 1000, 0, 0, 0 });
            this.nb_IPtimeout.Name = "nb_IPtimeout";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_IPtimeout, resources.GetString("nb_IPtimeout.ToolTip"));
            this.nb_IPtimeout.Value = new decimal(new int[] { 200, 0, 0, 0 });
            // 
            // metroLabel5
            // 
            resources.ApplyResources(this.metroLabel5, "metroLabel5");
            this.metroLabel5.ForeColor = System.Drawing.Color.Black;
            this.metroLabel5.Name = "metroLabel5";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel5, resources.GetString("metroLabel5.ToolTip"));
            // 
            // metroLabel8
            // 
            resources.ApplyResources(this.metroLabel8, "metroLabel8");
            this.metroLabel8.ForeColor = System.Drawing.Color.Black;
            this.metroLabel8.Name = "metroLabel8";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel8, resources.GetString("metroLabel8.ToolTip"));
            // 
            // nb_IPstep
            // 
            resources.ApplyResources(this.nb_IPstep, "nb_IPstep");
            this.nb_IPstep.Maximum = new decimal(new int[] { 65536, 0, 0, 0 });
            this.nb_IPstep.Name = "nb_IPstep";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_IPstep, resources.GetString("nb_IPstep.ToolTip"));
            this.nb_IPstep.Value = new decimal(new int[] { 65536, 0, 0, 0 });
            // 
            // metroLabel7
            // 
            resources.ApplyResources(this.metroLabel7, "metroLabel7");
            this.metroLabel7.ForeColor = System.Drawing.Color.Black;
            this.metroLabel7.Name = "metroLabel7";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel7, resources.GetString("metroLabel7.ToolTip"));
            // 
            // nb_IPscanEnd
            // 
            resources.ApplyResources(this.nb_IPscanEnd, "nb_IPscanEnd");
            this.nb_IPscanEnd.Maximum = new decimal(new int[] { 4194302, 0, 0, 0 });
            this.nb_IPscanEnd.Name = "nb_IPscanEnd";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_IPscanEnd, resources.GetString("nb_IPscanEnd.ToolTip"));
            this.nb_IPscanEnd.Value = new decimal(new int[] { 4194302, 0, 0, 0 });
            // 
            // nb_IPscanStart
            // 
            resources.ApplyResources(this.nb_IPscanStart, "nb_IPscanStart");
            this.nb_IPscanStart.Maximum = new decimal(new int[] { 4194302, 0, 0, 0 });
            this.nb_IPscanStart.Name = "nb_IPscanStart";
            this.tt_advDiscoverBACnet.SetToolTip(this.nb_IPscanStart, resources.GetString("nb_IPscanStart.ToolTip"));
            // 
            // metroLabel4
            // 
            resources.ApplyResources(this.metroLabel4, "metroLabel4");
            this.metroLabel4.ForeColor = System.Drawing.Color.Black;
            this.metroLabel4.Name = "metroLabel4";
            this.tt_advDiscoverBACnet.SetToolTip(this.metroLabel4, resources.GetString("metroLabel4.ToolTip"));
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Name = "panel4";
            this.tt_advDiscoverBACnet.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
            // 
            // tt_advDiscoverBACnet
            // 
            this.tt_advDiscoverBACnet.StyleManager = null;
            // 
            // frmAdvDiscoverBACnet
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.p_discover);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAdvDiscoverBACnet";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.tt_advDiscoverBACnet.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.frmAdvDiscoverBACnet_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmAdvDiscoverBACnet_KeyDown);
            this.p_discover.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.p_mstp.ResumeLayout(false);
            this.p_mstp.PerformLayout();
            this.p_mstpSlaves.ResumeLayout(false);
            this.p_mstpSlaves.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpSlaveTout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpMACEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpMACStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpTout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_mstpStart)).EndInit();
            this.p_ip.ResumeLayout(false);
            this.p_ip.PerformLayout();
            this.p_ipMSTPMasters.ResumeLayout(false);
            this.p_ipMSTPMasters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_netNumber)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ipMACTout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ipMACEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ipMACStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_IPtimeout)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_IPstep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_IPscanEnd)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_IPscanStart)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        protected internal System.Windows.Forms.Panel p_discover;
        protected internal System.Windows.Forms.Panel panel4;
        private NumericBoxEx nb_IPtimeout;
        private NumericBoxEx nb_IPstep;
        private NumericBoxEx nb_IPscanEnd;
        private NumericBoxEx nb_IPscanStart;
        private NumericBoxEx nb_mstpTout;
        private NumericBoxEx nb_mstpStep;
        private NumericBoxEx nb_mstpEnd;
        private NumericBoxEx nb_mstpStart;
        protected internal System.Windows.Forms.Panel panel1;
        private NumericBoxEx nb_mstpSlaveTout;
        private NumericBoxEx nb_mstpMACEnd;
        private NumericBoxEx nb_mstpMACStart;
        protected internal System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        protected internal System.Windows.Forms.Panel p_mstp;
        protected internal System.Windows.Forms.Panel p_ip;
        protected internal System.Windows.Forms.Panel p_ipMSTPMasters;
        protected internal System.Windows.Forms.Panel p_mstpSlaves;
        private NumericBoxEx nb_netNumber;
        private NumericBoxEx nb_ipMACTout;
        private NumericBoxEx nb_ipMACEnd;
        private NumericBoxEx nb_ipMACStart;
        protected internal MetroFramework.Components.MetroToolTip tt_advDiscoverBACnet;
        private MetroFramework.Controls.MetroButton b_cancel;
        private MetroFramework.Controls.MetroButton b_save;
        private MetroFramework.Controls.MetroLabel metroLabel5;
        private MetroFramework.Controls.MetroLabel metroLabel8;
        private MetroFramework.Controls.MetroLabel metroLabel7;
        private MetroFramework.Controls.MetroLabel metroLabel4;
        private MetroFramework.Controls.MetroLabel metroLabel2;
        private MetroFramework.Controls.MetroLabel metroLabel3;
        private MetroFramework.Controls.MetroLabel metroLabel6;
        private MetroFramework.Controls.MetroLabel metroLabel9;
        private MetroFramework.Controls.MetroLabel l_mstpTitle;
        private MetroFramework.Controls.MetroLabel label11;
        private MetroFramework.Controls.MetroLabel metroLabel12;
        private MetroFramework.Controls.MetroLabel metroLabel10;
        private MetroFramework.Controls.MetroLabel metroLabel11;
        private MetroFramework.Controls.MetroLabel metroLabel13;
        private MetroFramework.Controls.MetroCheckBox cb_mstpEnableSlaves;
        private MetroFramework.Controls.MetroCheckBox cb_ipEnableMasters;
        private MetroFramework.Controls.MetroLabel metroLabel14;
        private MetroFramework.Controls.MetroLabel metroLabel15;
        private MetroFramework.Controls.MetroLabel metroLabel16;
    }
}
