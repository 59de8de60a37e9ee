namespace QuameTix
{
    partial class frmSignalsConfiguration
    {
        protected internal System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSignalsConfiguration));
            this.b_Save = new MetroFramework.Controls.MetroButton();
            this.b_cancel = new MetroFramework.Controls.MetroButton();
            this.l_Common = new MetroFramework.Controls.MetroLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flp_common = new System.Windows.Forms.FlowLayoutPanel();
            this.flp_internal = new System.Windows.Forms.FlowLayoutPanel();
            this.flp_external = new System.Windows.Forms.FlowLayoutPanel();
            this.l_External = new MetroFramework.Controls.MetroLabel();
            this.l_Internal = new MetroFramework.Controls.MetroLabel();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // b_Save
            // 
            resources.ApplyResources(this.b_Save, "b_Save");
            this.b_Save.Name = "b_Save";
            this.b_Save.UseSelectable = true;
            this.b_Save.Click += new System.EventHandler(this.b_Save_Click);
            // 
            // b_cancel
            // 
            resources.ApplyResources(this.b_cancel, "b_cancel");
            this.b_cancel.Name = "b_cancel";
            this.b_cancel.UseSelectable = true;
            this.b_cancel.Click += new System.EventHandler(this.b_cancel_Click);
            // 
            // l_Common
            // 
            resources.ApplyResources(this.l_Common, "l_Common");
            this.l_Common.BackColor = System.Drawing.Color.White;
            this.l_Common.ForeColor = System.Drawing.Color.Black;
            this.l_Common.Name = "l_Common";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.flp_common);
            this.panel1.Controls.Add(this.flp_internal);
            this.panel1.Controls.Add(this.flp_external);
            this.panel1.Controls.Add(this.l_External);
            this.panel1.Controls.Add(this.l_Common);
            this.panel1.Controls.Add(this.l_Internal);
            this.panel1.Controls.Add(this.b_cancel);
            this.panel1.Controls.Add(this.b_Save);
            this.panel1.Name = "panel1";
            // 
            // flp_common
            // 
            resources.ApplyResources(this.flp_common, "flp_common");
            this.flp_common.Name = "flp_common";
            // 
            // flp_internal
            // 
            resources.ApplyResources(this.flp_internal, "flp_internal");
            this.flp_internal.Name = "flp_internal";
            // 
            // flp_external
            // 
            resources.ApplyResources(this.flp_external, "flp_external");
            this.flp_external.Name = "flp_external";
            // 
            // l_External
            // 
            resources.ApplyResources(this.l_External, "l_External");
            this.l_External.BackColor = System.Drawing.Color.White;
            this.l_External.ForeColor = System.Drawing.Color.Black;
            this.l_External.Name = "l_External";
            // 
            // l_Internal
            // 
            resources.ApplyResources(this.l_Internal, "l_Internal");
            this.l_Internal.BackColor = System.Drawing.Color.White;
            this.l_Internal.ForeColor = System.Drawing.Color.Black;
            this.l_Internal.Name = "l_Internal";
            // 
            // frmSignalsConfiguration
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.Name = "frmSignalsConfiguration";
            this.Resizable = false;
            this.ShadowType = MetroFramework.Forms.MetroFormShadowType.AeroShadow;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmSignalsConfiguration_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmSignalsConfiguration_KeyDown);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }

        protected internal MetroFramework.Controls.MetroButton b_Save;
        protected internal MetroFramework.Controls.MetroButton b_cancel;
        protected internal MetroFramework.Controls.MetroLabel l_Common;
        protected internal System.Windows.Forms.Panel panel1;
        protected internal MetroFramework.Controls.MetroLabel l_External;
        protected internal MetroFramework.Controls.MetroLabel l_Internal;
        protected internal System.Windows.Forms.FlowLayoutPanel flp_external;
        protected internal System.Windows.Forms.FlowLayoutPanel flp_common;
        protected internal System.Windows.Forms.FlowLayoutPanel flp_internal;
    }
}
