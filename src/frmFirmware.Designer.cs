namespace QuameTix
{
    partial class frmFirmware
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmFirmware));
            this.tt_firmware = new MetroFramework.Components.MetroToolTip();
            this.p_firmware = new TransparentPanel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.l_infoConnected = new MetroFramework.Controls.MetroLabel();
            this.p_progress = new System.Windows.Forms.Panel();
            this.pb_transferFIRM = new MetroFramework.Controls.MetroProgressBar();
            this.l_transfering = new MetroFramework.Controls.MetroLabel();
            this.l_bytesSent = new MetroFramework.Controls.MetroLabel();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.l_newFilename = new MetroFramework.Controls.MetroLabel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.l_currentName = new MetroFramework.Controls.MetroLabel();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.l_newVersion = new MetroFramework.Controls.MetroLabel();
            this.l_newLicense = new MetroFramework.Controls.MetroLabel();
            this.l_newModel = new MetroFramework.Controls.MetroLabel();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.l_modelNameUpdate = new MetroFramework.Controls.MetroLabel();
            this.l_currentVersion = new MetroFramework.Controls.MetroLabel();
            this.l_currentLicense = new MetroFramework.Controls.MetroLabel();
            this.l_currentModel = new MetroFramework.Controls.MetroLabel();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.l_modelName = new MetroFramework.Controls.MetroLabel();
            this.b_checkFirmwareUpdate = new MetroFramework.Controls.MetroButton();
            this.b_close = new MetroFramework.Controls.MetroButton();
            this.b_sendFirmware = new MetroFramework.Controls.MetroButton();
            this.b_browseFirmware = new MetroFramework.Controls.MetroButton();
            this.p_firmware.SuspendLayout();
            this.p_progress.SuspendLayout();
            this.SuspendLayout();
            // 
            // tt_firmware
            // 
            this.tt_firmware.StyleManager = null;
            // 
            // p_firmware
            // 
            resources.ApplyResources(this.p_firmware, "p_firmware");
            this.p_firmware.Controls.Add(this.panel4);
            this.p_firmware.Controls.Add(this.l_infoConnected);
            this.p_firmware.Controls.Add(this.p_progress);
            this.p_firmware.Controls.Add(this.label10);
            this.p_firmware.Controls.Add(this.label5);
            this.p_firmware.Controls.Add(this.l_newFilename);
            this.p_firmware.Controls.Add(this.label6);
            this.p_firmware.Controls.Add(this.l_currentName);
            this.p_firmware.Controls.Add(this.label4);
            this.p_firmware.Controls.Add(this.l_newVersion);
            this.p_firmware.Controls.Add(this.l_newLicense);
            this.p_firmware.Controls.Add(this.l_newModel);
            this.p_firmware.Controls.Add(this.label7);
            this.p_firmware.Controls.Add(this.label8);
            this.p_firmware.Controls.Add(this.l_modelNameUpdate);
            this.p_firmware.Controls.Add(this.l_currentVersion);
            this.p_firmware.Controls.Add(this.l_currentLicense);
            this.p_firmware.Controls.Add(this.l_currentModel);
            this.p_firmware.Controls.Add(this.label3);
            this.p_firmware.Controls.Add(this.label2);
            this.p_firmware.Controls.Add(this.l_modelName);
            this.p_firmware.Controls.Add(this.b_checkFirmwareUpdate);
            this.p_firmware.Controls.Add(this.b_close);
            this.p_firmware.Controls.Add(this.b_sendFirmware);
            this.p_firmware.Controls.Add(this.b_browseFirmware);
            this.p_firmware.Name = "p_firmware";
            this.tt_firmware.SetToolTip(this.p_firmware, resources.GetString("p_firmware.ToolTip"));
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.BackColor = System.Drawing.Color.LightGray;
            this.panel4.Name = "panel4";
            this.tt_firmware.SetToolTip(this.panel4, resources.GetString("panel4.ToolTip"));
            // 
            // l_infoConnected
            // 
            resources.ApplyResources(this.l_infoConnected, "l_infoConnected");
            this.l_infoConnected.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_infoConnected.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_infoConnected.ForeColor = System.Drawing.Color.Black;
            this.l_infoConnected.Name = "l_infoConnected";
            this.tt_firmware.SetToolTip(this.l_infoConnected, resources.GetString("l_infoConnected.ToolTip"));
            // 
            // p_progress
            // 
            resources.ApplyResources(this.p_progress, "p_progress");
            this.p_progress.Controls.Add(this.pb_transferFIRM);
            this.p_progress.Controls.Add(this.l_transfering);
            this.p_progress.Controls.Add(this.l_bytesSent);
            this.p_progress.Name = "p_progress";
            this.tt_firmware.SetToolTip(this.p_progress, resources.GetString("p_progress.ToolTip"));
            // 
            // pb_transferFIRM
            // 
            resources.ApplyResources(this.pb_transferFIRM, "pb_transferFIRM");
            this.pb_transferFIRM.MarqueeAnimationSpeed = 300;
            this.pb_transferFIRM.Name = "pb_transferFIRM";
            this.tt_firmware.SetToolTip(this.pb_transferFIRM, resources.GetString("pb_transferFIRM.ToolTip"));
            // 
            // l_transfering
            // 
            resources.ApplyResources(this.l_transfering, "l_transfering");
            this.l_transfering.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_transfering.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_transfering.ForeColor = System.Drawing.Color.Black;
            this.l_transfering.Name = "l_transfering";
            this.tt_firmware.SetToolTip(this.l_transfering, resources.GetString("l_transfering.ToolTip"));
            // 
            // l_bytesSent
            // 
            resources.ApplyResources(this.l_bytesSent, "l_bytesSent");
            this.l_bytesSent.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_bytesSent.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_bytesSent.ForeColor = System.Drawing.Color.Black;
            this.l_bytesSent.Name = "l_bytesSent";
            this.tt_firmware.SetToolTip(this.l_bytesSent, resources.GetString("l_bytesSent.ToolTip"));
            // 
            // label10
            // 
            resources.ApplyResources(this.label10, "label10");
            this.label10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label10.ForeColor = System.Drawing.Color.Black;
            this.label10.Name = "label10";
            this.tt_firmware.SetToolTip(this.label10, resources.GetString("label10.ToolTip"));
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label5.ForeColor = System.Drawing.Color.Black;
            this.label5.Name = "label5";
            this.tt_firmware.SetToolTip(this.label5, resources.GetString("label5.ToolTip"));
            // 
            // l_newFilename
            // 
            resources.ApplyResources(this.l_newFilename, "l_newFilename");
            this.l_newFilename.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_newFilename.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_newFilename.ForeColor = System.Drawing.Color.Black;
            this.l_newFilename.Name = "l_newFilename";
            this.tt_firmware.SetToolTip(this.l_newFilename, resources.GetString("l_newFilename.ToolTip"));
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label6.ForeColor = System.Drawing.Color.Black;
            this.label6.Name = "label6";
            this.tt_firmware.SetToolTip(this.label6, resources.GetString("label6.ToolTip"));
            // 
            // l_currentName
            // 
            resources.ApplyResources(this.l_currentName, "l_currentName");
            this.l_currentName.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_currentName.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_currentName.ForeColor = System.Drawing.Color.Black;
            this.l_currentName.Name = "l_currentName";
            this.tt_firmware.SetToolTip(this.l_currentName, resources.GetString("l_currentName.ToolTip"));
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Name = "label4";
            this.tt_firmware.SetToolTip(this.label4, resources.GetString("label4.ToolTip"));
            // 
            // l_newVersion
            // 
            resources.ApplyResources(this.l_newVersion, "l_newVersion");
            this.l_newVersion.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_newVersion.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_newVersion.ForeColor = System.Drawing.Color.Black;
            this.l_newVersion.Name = "l_newVersion";
            this.tt_firmware.SetToolTip(this.l_newVersion, resources.GetString("l_newVersion.ToolTip"));
            // 
            // l_newLicense
            // 
            resources.ApplyResources(this.l_newLicense, "l_newLicense");
            this.l_newLicense.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_newLicense.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_newLicense.ForeColor = System.Drawing.Color.Black;
            this.l_newLicense.Name = "l_newLicense";
            this.tt_firmware.SetToolTip(this.l_newLicense, resources.GetString("l_newLicense.ToolTip"));
            // 
            // l_newModel
            // 
            resources.ApplyResources(this.l_newModel, "l_newModel");
            this.l_newModel.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_newModel.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_newModel.ForeColor = System.Drawing.Color.Black;
            this.l_newModel.Name = "l_newModel";
            this.tt_firmware.SetToolTip(this.l_newModel, resources.GetString("l_newModel.ToolTip"));
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label7.ForeColor = System.Drawing.Color.Black;
            this.label7.Name = "label7";
            this.tt_firmware.SetToolTip(this.label7, resources.GetString("label7.ToolTip"));
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label8.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label8.ForeColor = System.Drawing.Color.Black;
            this.label8.Name = "label8";
            this.tt_firmware.SetToolTip(this.label8, resources.GetString("label8.ToolTip"));
            // 
            // l_modelNameUpdate
            // 
            resources.ApplyResources(this.l_modelNameUpdate, "l_modelNameUpdate");
            this.l_modelNameUpdate.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_modelNameUpdate.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_modelNameUpdate.ForeColor = System.Drawing.Color.Black;
            this.l_modelNameUpdate.Name = "l_modelNameUpdate";
            this.tt_firmware.SetToolTip(this.l_modelNameUpdate, resources.GetString("l_modelNameUpdate.ToolTip"));
            // 
            // l_currentVersion
            // 
            resources.ApplyResources(this.l_currentVersion, "l_currentVersion");
            this.l_currentVersion.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_currentVersion.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_currentVersion.ForeColor = System.Drawing.Color.Black;
            this.l_currentVersion.Name = "l_currentVersion";
            this.tt_firmware.SetToolTip(this.l_currentVersion, resources.GetString("l_currentVersion.ToolTip"));
            // 
            // l_currentLicense
            // 
            resources.ApplyResources(this.l_currentLicense, "l_currentLicense");
            this.l_currentLicense.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_currentLicense.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_currentLicense.ForeColor = System.Drawing.Color.Black;
            this.l_currentLicense.Name = "l_currentLicense";
            this.tt_firmware.SetToolTip(this.l_currentLicense, resources.GetString("l_currentLicense.ToolTip"));
            // 
            // l_currentModel
            // 
            resources.ApplyResources(this.l_currentModel, "l_currentModel");
            this.l_currentModel.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_currentModel.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_currentModel.ForeColor = System.Drawing.Color.Black;
            this.l_currentModel.Name = "l_currentModel";
            this.tt_firmware.SetToolTip(this.l_currentModel, resources.GetString("l_currentModel.ToolTip"));
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Name = "label3";
            this.tt_firmware.SetToolTip(this.label3, resources.GetString("label3.ToolTip"));
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Name = "label2";
            this.tt_firmware.SetToolTip(this.label2, resources.GetString("label2.ToolTip"));
            // 
            // l_modelName
            // 
            resources.ApplyResources(this.l_modelName, "l_modelName");
            this.l_modelName.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_modelName.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_modelName.ForeColor = System.Drawing.Color.Black;
            this.l_modelName.Name = "l_modelName";
            this.tt_firmware.SetToolTip(this.l_modelName, resources.GetString("l_modelName.ToolTip"));
            // 
            // b_checkFirmwareUpdate
            // 
            resources.ApplyResources(this.b_checkFirmwareUpdate, "b_checkFirmwareUpdate");
            this.b_checkFirmwareUpdate.Name = "b_checkFirmwareUpdate";
            this.b_checkFirmwareUpdate.TabStop = false;
            this.tt_firmware.SetToolTip(this.b_checkFirmwareUpdate, resources.GetString("b_checkFirmwareUpdate.ToolTip"));
            this.b_checkFirmwareUpdate.UseSelectable = true;
            this.b_checkFirmwareUpdate.Click += new System.EventHandler(this.b_checkFirmwareUpdate_Click);
            // 
            // b_close
            // 
            resources.ApplyResources(this.b_close, "b_close");
            this.b_close.Name = "b_close";
            this.b_close.TabStop = false;
            this.tt_firmware.SetToolTip(this.b_close, resources.GetString("b_close.ToolTip"));
            this.b_close.UseSelectable = true;
            this.b_close.Click += new System.EventHandler(this.b_close_Click);
            // 
            // b_sendFirmware
            // 
            resources.ApplyResources(this.b_sendFirmware, "b_sendFirmware");
            this.b_sendFirmware.Name = "b_sendFirmware";
            this.tt_firmware.SetToolTip(this.b_sendFirmware, resources.GetString("b_sendFirmware.ToolTip"));
            this.b_sendFirmware.UseSelectable = true;
            this.b_sendFirmware.Click += new System.EventHandler(this.b_send_Click);
            // 
            // b_browseFirmware
            // 
            resources.ApplyResources(this.b_browseFirmware, "b_browseFirmware");
            this.b_browseFirmware.Name = "b_browseFirmware";
            this.b_browseFirmware.TabStop = false;
            this.tt_firmware.SetToolTip(this.b_browseFirmware, resources.GetString("b_browseFirmware.ToolTip"));
            this.b_browseFirmware.UseSelectable = true;
            this.b_browseFirmware.Click += new System.EventHandler(this.b_browse_Click);
            // 
            // frmFirmware
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ControlBox = false;
            this.Controls.Add(this.p_firmware);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmFirmware";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.tt_firmware.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmFirmware_FormClosing);
            this.Load += new System.EventHandler(this.frmFirmware_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmFirmware_KeyDown);
            this.p_firmware.ResumeLayout(false);
            this.p_firmware.PerformLayout();
            this.p_progress.ResumeLayout(false);
            this.p_progress.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TransparentPanel p_firmware;
        protected internal MetroFramework.Components.MetroToolTip tt_firmware;
        protected internal System.Windows.Forms.Panel p_progress;
        protected internal System.Windows.Forms.Panel panel4;
        private MetroFramework.Controls.MetroButton b_browseFirmware;
        private MetroFramework.Controls.MetroProgressBar pb_transferFIRM;
        private MetroFramework.Controls.MetroButton b_sendFirmware;
        private MetroFramework.Controls.MetroLabel l_transfering;
        private MetroFramework.Controls.MetroButton b_close;
        private MetroFramework.Controls.MetroLabel l_bytesSent;
        private MetroFramework.Controls.MetroButton b_checkFirmwareUpdate;
        private MetroFramework.Controls.MetroLabel l_currentVersion;
        private MetroFramework.Controls.MetroLabel l_currentLicense;
        private MetroFramework.Controls.MetroLabel l_currentModel;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroLabel l_modelName;
        private MetroFramework.Controls.MetroLabel l_newVersion;
        private MetroFramework.Controls.MetroLabel l_newLicense;
        private MetroFramework.Controls.MetroLabel l_newModel;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroLabel label8;
        private MetroFramework.Controls.MetroLabel l_modelNameUpdate;
        private MetroFramework.Controls.MetroLabel l_newFilename;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel l_currentName;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroLabel l_infoConnected;
    }
}
