/*
 * Builds the DALI configuration form's controls, its initially hidden settings panels and its
 * channel tree, and wires their event handlers.
 */
using FileDlgExtenders;
using MetroFramework;
using MetroFramework.Controls;
using Ookii.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmExternalDali : Form
    {
        /// <summary>
        /// Layout is suspended before the controls are configured, and setup continues in
        /// InitializeComponentPart2, Part3 and Part4, which are called last and in that order.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("Nodo2");
            System.Windows.Forms.TreeNode treeNode2 = new System.Windows.Forms.TreeNode("DALI Channel A", new System.Windows.Forms.TreeNode[] {
            treeNode1});
            System.Windows.Forms.TreeNode treeNode3 = new System.Windows.Forms.TreeNode("DALI Channel B");
            this.panel2 = new System.Windows.Forms.Panel();
            this.label11 = new MetroFramework.Controls.MetroLabel();
            this.label28 = new MetroFramework.Controls.MetroLabel();
            this.label41 = new MetroFramework.Controls.MetroLabel();
            this.p_group = new System.Windows.Forms.Panel();
            this.metroButton2 = new MetroFramework.Controls.MetroButton();
            this.label39 = new MetroFramework.Controls.MetroLabel();
            this.label38 = new MetroFramework.Controls.MetroLabel();
            this.tb_groupName = new MetroFramework.Controls.MetroTextBox();
            this.label37 = new MetroFramework.Controls.MetroLabel();
            this.label36 = new MetroFramework.Controls.MetroLabel();
            this.b_groupRemoveECG = new MetroFramework.Controls.MetroButton();
            this.b_groupAddECG = new MetroFramework.Controls.MetroButton();
            this.dgv_groupContained = new System.Windows.Forms.DataGridView();
            this.dgv_groupNonContained = new System.Windows.Forms.DataGridView();
            this.label35 = new MetroFramework.Controls.MetroLabel();
            this.label31 = new MetroFramework.Controls.MetroLabel();
            this.b_manageScenes = new MetroFramework.Controls.MetroButton();
            this.b_scanDALI = new MetroFramework.Controls.MetroButton();
            this.b_addECG = new MetroFramework.Controls.MetroButton();
            this.cb_updateOnInit = new MetroFramework.Controls.MetroCheckBox();
            this.b_manageGroups = new MetroFramework.Controls.MetroButton();
            this.label32 = new MetroFramework.Controls.MetroLabel();
            this.panel9 = new System.Windows.Forms.Panel();
            this.label33 = new MetroFramework.Controls.MetroLabel();
            this.label47 = new MetroFramework.Controls.MetroLabel();
            this.tt_externalDALI = new MetroFramework.Components.MetroToolTip();
            this.p_port = new System.Windows.Forms.Panel();
            this.metroLabel49 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel48 = new MetroFramework.Controls.MetroLabel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.p_binaryInputs = new System.Windows.Forms.Panel();
            this.b_manageBI = new MetroFramework.Controls.MetroButton();
            this.metroLabel2 = new MetroFramework.Controls.MetroLabel();
            this.panel5 = new System.Windows.Forms.Panel();
            this.metroLabel1 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel3 = new MetroFramework.Controls.MetroLabel();
            this.cb_powerBus = new MetroFramework.Controls.MetroCheckBox();
            this.l_portDescription = new MetroFramework.Controls.MetroLabel();
            this.label42 = new MetroFramework.Controls.MetroLabel();
            this.panel11 = new System.Windows.Forms.Panel();
            this.label68 = new MetroFramework.Controls.MetroLabel();
            this.p_failSafeOperation = new System.Windows.Forms.Panel();
            this.metroLabel7 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel6 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel4 = new MetroFramework.Controls.MetroLabel();
            this.cb_enableFailsafe = new MetroFramework.Controls.MetroCheckBox();
            this.panel13 = new System.Windows.Forms.Panel();
            this.metroLabel5 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel8 = new MetroFramework.Controls.MetroLabel();
            this.l_dalicomissioning = new MetroFramework.Controls.MetroLabel();
            this.p_ecgSummary = new System.Windows.Forms.Panel();
            this.panel19 = new System.Windows.Forms.Panel();
            this.metroLabel23 = new MetroFramework.Controls.MetroLabel();
            this.p_inputDeviceSummary = new System.Windows.Forms.Panel();
            this.rb_instModeBoth = new MetroFramework.Controls.MetroRadioButton();
            this.rb_instModePolling = new MetroFramework.Controls.MetroRadioButton();
            this.rb_instModeEvent = new MetroFramework.Controls.MetroRadioButton();
            this.metroLabel30 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel10 = new MetroFramework.Controls.MetroLabel();
            this.panel14 = new System.Windows.Forms.Panel();
            this.metroLabel11 = new MetroFramework.Controls.MetroLabel();
            this.b_addSensor = new MetroFramework.Controls.MetroButton();
            this.flowLayoutPanel6 = new System.Windows.Forms.FlowLayoutPanel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn7 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn8 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tv_devices = new TriStateTreeView();
            this.p_instance = new CustomPanel();
            this.l_instanceNumber = new MetroFramework.Controls.MetroLabel();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel27 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel5 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel29 = new System.Windows.Forms.Panel();
            this.l_instanceResolution = new MetroFramework.Controls.MetroLabel();
            this.metroLabel40 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel29 = new MetroFramework.Controls.MetroLabel();
            this.rb_instActiveYes = new MetroFramework.Controls.MetroRadioButton();
            this.rb_instActiveNo = new MetroFramework.Controls.MetroRadioButton();
            this.panel31 = new System.Windows.Forms.Panel();
            this.metroLabel42 = new MetroFramework.Controls.MetroLabel();
            this.p_instanceOccupancy = new System.Windows.Forms.Panel();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel17 = new System.Windows.Forms.Panel();
            this.metroLabel15 = new MetroFramework.Controls.MetroLabel();
            this.rb_instOccEvOccupiedNo = new MetroFramework.Controls.MetroRadioButton();
            this.rb_instOccEvOccupiedYes = new MetroFramework.Controls.MetroRadioButton();
            this.panel21 = new System.Windows.Forms.Panel();
            this.metroLabel16 = new MetroFramework.Controls.MetroLabel();
            this.rb_instOccEvVacantNo = new MetroFramework.Controls.MetroRadioButton();
            this.rb_instOccEvVacantYes = new MetroFramework.Controls.MetroRadioButton();
            this.panel22 = new System.Windows.Forms.Panel();
            this.metroLabel18 = new MetroFramework.Controls.MetroLabel();
            this.rb_instOccEvRepeatNo = new MetroFramework.Controls.MetroRadioButton();
            this.rb_instOccEvRepeatYes = new MetroFramework.Controls.MetroRadioButton();
            this.panel24 = new System.Windows.Forms.Panel();
            this.metroLabel19 = new MetroFramework.Controls.MetroLabel();
            this.rb_instOccEvMovNo = new MetroFramework.Controls.MetroRadioButton();
            this.rb_instOccEvMovYes = new MetroFramework.Controls.MetroRadioButton();
            this.panel25 = new System.Windows.Forms.Panel();
            this.metroLabel20 = new MetroFramework.Controls.MetroLabel();
            this.rb_instOccEvNoMovNo = new MetroFramework.Controls.MetroRadioButton();
            this.rb_instOccEvNoMovYes = new MetroFramework.Controls.MetroRadioButton();
            this.panel26 = new System.Windows.Forms.Panel();
            this.cb_instOccReporttimeDis = new MetroFramework.Controls.MetroCheckBox();
            this.cb_instOccHoldtimeDis = new MetroFramework.Controls.MetroCheckBox();
            this.metroLabel43 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel41 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel37 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel25 = new MetroFramework.Controls.MetroLabel();
            this.nb_instOccDeadtime = new NumericBoxEx();
            this.metroLabel24 = new MetroFramework.Controls.MetroLabel();
            this.nb_instOccReporttime = new NumericBoxEx();
            this.metroLabel22 = new MetroFramework.Controls.MetroLabel();
            this.nb_instOccHoldtime = new NumericBoxEx();
            this.panel18 = new System.Windows.Forms.Panel();
            this.metroLabel27 = new MetroFramework.Controls.MetroLabel();
            this.p_instanceLight = new System.Windows.Forms.Panel();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.panel28 = new System.Windows.Forms.Panel();
            this.metroLabel21 = new MetroFramework.Controls.MetroLabel();
            this.rb_instLightEvIllumNo = new MetroFramework.Controls.MetroRadioButton();
            this.rb_instLightEvIllumYes = new MetroFramework.Controls.MetroRadioButton();
            this.panel33 = new System.Windows.Forms.Panel();
            this.metroLabel46 = new MetroFramework.Controls.MetroLabel();
            this.b_instLightCalibration = new MetroFramework.Controls.MetroButton();
            this.metroLabel47 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel45 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel44 = new MetroFramework.Controls.MetroLabel();
            this.cb_instLightReporttimeDis = new MetroFramework.Controls.MetroCheckBox();
            this.metroLabel26 = new MetroFramework.Controls.MetroLabel();
            this.nb_instLightHys = new NumericBoxEx();
            this.metroLabel31 = new MetroFramework.Controls.MetroLabel();
            this.nb_instLightHysMin = new NumericBoxEx();
            this.metroLabel32 = new MetroFramework.Controls.MetroLabel();
            this.nb_instLightDeadtime = new NumericBoxEx();
            this.metroLabel33 = new MetroFramework.Controls.MetroLabel();
            this.nb_instLightReporttime = new NumericBoxEx();
            this.panel34 = new System.Windows.Forms.Panel();
            this.metroLabel34 = new MetroFramework.Controls.MetroLabel();
            this.p_delete = new System.Windows.Forms.Panel();
            this.metroLabel39 = new MetroFramework.Controls.MetroLabel();
            this.b_instanceDelete = new MetroFramework.Controls.MetroButton();
            this.metroLabel38 = new MetroFramework.Controls.MetroLabel();
            this.b_instanceClone = new MetroFramework.Controls.MetroButton();
            this.panel15 = new System.Windows.Forms.Panel();
            this.metroLabel28 = new MetroFramework.Controls.MetroLabel();
            this.cb_instanceType = new ComboBoxEx();
            this.metroLabel36 = new MetroFramework.Controls.MetroLabel();
            this.panel20 = new System.Windows.Forms.Panel();
            this.customPanel3 = new CustomPanel();
            this.panel23 = new System.Windows.Forms.Panel();
            this.metroLabel55 = new MetroFramework.Controls.MetroLabel();
            this.metroRadioButton5 = new MetroFramework.Controls.MetroRadioButton();
            this.metroRadioButton6 = new MetroFramework.Controls.MetroRadioButton();
            this.metroLabel56 = new MetroFramework.Controls.MetroLabel();
            this.numericBoxEx10 = new NumericBoxEx();
            this.metroLabel57 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel58 = new MetroFramework.Controls.MetroLabel();
            this.ch_id2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ch_id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.nb_timeInterFrame = new NumericBoxEx();
            this.p_inputDevice = new CustomPanel();
            this.metroLabel14 = new MetroFramework.Controls.MetroLabel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.nb_instancesToAdd = new NumericBoxEx();
            this.metroLabel13 = new MetroFramework.Controls.MetroLabel();
            this.b_addInstance = new MetroFramework.Controls.MetroButton();
            this.b_inputDeviceClone = new MetroFramework.Controls.MetroButton();
            this.metroLabel12 = new MetroFramework.Controls.MetroLabel();
            this.panel16 = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.l_inputDeviceSA = new MetroFramework.Controls.MetroLabel();
            this.metroLabel53 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel17 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel60 = new MetroFramework.Controls.MetroLabel();
            this.metroLabel61 = new MetroFramework.Controls.MetroLabel();
            this.tb_inputDeviceDescription = new MetroFramework.Controls.MetroTextBox();
            this.b_inputDeviceDelete = new MetroFramework.Controls.MetroButton();
            this.nb_failsafeLevel = new NumericBoxEx();
            this.cb_failSignalMode = new ComboBoxEx();
            this.nb_ecgToAdd = new NumericBoxEx();
            this.nb_sensorsToAdd = new NumericBoxEx();
            this.p_device = new CustomPanel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.p_devParams = new System.Windows.Forms.Panel();
            this.b_ecgClone = new MetroFramework.Controls.MetroButton();
            this.metroLabel9 = new MetroFramework.Controls.MetroLabel();
            this.panel12 = new System.Windows.Forms.Panel();
            this.label55 = new MetroFramework.Controls.MetroLabel();
            this.label54 = new MetroFramework.Controls.MetroLabel();
            this.label53 = new MetroFramework.Controls.MetroLabel();
            this.label52 = new MetroFramework.Controls.MetroLabel();
            this.label48 = new MetroFramework.Controls.MetroLabel();
            this.label51 = new MetroFramework.Controls.MetroLabel();
            this.label50 = new MetroFramework.Controls.MetroLabel();
            this.label49 = new MetroFramework.Controls.MetroLabel();
            this.tb_ecgPhysMinLvl = new MetroFramework.Controls.MetroTextBox();
            this.label34 = new MetroFramework.Controls.MetroLabel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.cb_failLvlDisabled = new MetroFramework.Controls.MetroCheckBox();
            this.cb_pwrOnDisabled = new MetroFramework.Controls.MetroCheckBox();
            this.b_ecgDelete = new MetroFramework.Controls.MetroButton();
            this.label44 = new MetroFramework.Controls.MetroLabel();
            this.b_ecgScenes = new MetroFramework.Controls.MetroButton();
            this.label43 = new MetroFramework.Controls.MetroLabel();
            this.b_ecgGroups = new MetroFramework.Controls.MetroButton();
            this.label27 = new MetroFramework.Controls.MetroLabel();
            this.cb_ecgFadeTime = new ComboBoxEx();
            this.cb_ecgFadeRate = new ComboBoxEx();
            this.label5 = new MetroFramework.Controls.MetroLabel();
            this.label6 = new MetroFramework.Controls.MetroLabel();
            this.nb_ecgSysFail = new NumericBoxEx();
            this.label4 = new MetroFramework.Controls.MetroLabel();
            this.nb_ecgPowerLevel = new NumericBoxEx();
            this.label3 = new MetroFramework.Controls.MetroLabel();
            this.nb_ecgMaxLevel = new NumericBoxEx();
            this.label2 = new MetroFramework.Controls.MetroLabel();
            this.nb_ecgMinLevel = new NumericBoxEx();
            this.label1 = new MetroFramework.Controls.MetroLabel();
            this.flowLayoutPanel7 = new System.Windows.Forms.FlowLayoutPanel();
            this.p_ledModules = new CustomPanel();
            this.metroLabel35 = new MetroFramework.Controls.MetroLabel();
            this.cb_ecgFastFadeTRange = new ComboBoxEx();
            this.label56 = new MetroFramework.Controls.MetroLabel();
            this.tb_ecgMinFastFadeTime = new MetroFramework.Controls.MetroTextBox();
            this.label46 = new MetroFramework.Controls.MetroLabel();
            this.panel6 = new System.Windows.Forms.Panel();
            this.cb_ecgDimmingCurve = new ComboBoxEx();
            this.label23 = new MetroFramework.Controls.MetroLabel();
            this.label9 = new MetroFramework.Controls.MetroLabel();
            this.label20 = new MetroFramework.Controls.MetroLabel();
            this.p_fluorescent = new CustomPanel();
            this.panel8 = new System.Windows.Forms.Panel();
            this.label25 = new MetroFramework.Controls.MetroLabel();
            this.rb_autoBurnInOFF = new MetroFramework.Controls.MetroRadioButton();
            this.rb_autoBurnInON = new MetroFramework.Controls.MetroRadioButton();
            this.label8 = new MetroFramework.Controls.MetroLabel();
            this.nb_ecgBurnTime = new NumericBoxEx();
            this.label7 = new MetroFramework.Controls.MetroLabel();
            this.p_emergLights = new CustomPanel();
            this.label63 = new MetroFramework.Controls.MetroLabel();
            this.label62 = new MetroFramework.Controls.MetroLabel();
            this.label61 = new MetroFramework.Controls.MetroLabel();
            this.label58 = new MetroFramework.Controls.MetroLabel();
            this.label57 = new MetroFramework.Controls.MetroLabel();
            this.label45 = new MetroFramework.Controls.MetroLabel();
            this.label40 = new MetroFramework.Controls.MetroLabel();
            this.tb_ecgMaxEmgLvl = new MetroFramework.Controls.MetroTextBox();
            this.tb_ecgMinEmgLvl = new MetroFramework.Controls.MetroTextBox();
            this.panel7 = new System.Windows.Forms.Panel();
            this.p_emgTest = new System.Windows.Forms.Panel();
            this.label60 = new MetroFramework.Controls.MetroLabel();
            this.label59 = new MetroFramework.Controls.MetroLabel();
            this.rb_ecgAutoTestDisabled = new MetroFramework.Controls.MetroRadioButton();
            this.rb_ecgAutoTestEnabled = new MetroFramework.Controls.MetroRadioButton();
            this.label18 = new MetroFramework.Controls.MetroLabel();
            this.nb_ecgFunctionTest = new NumericBoxEx();
            this.label13 = new MetroFramework.Controls.MetroLabel();
            this.nb_ecgDurationTest = new NumericBoxEx();
            this.label12 = new MetroFramework.Controls.MetroLabel();
            this.rb_emgLevelNo = new MetroFramework.Controls.MetroRadioButton();
            this.rb_emgLevelYes = new MetroFramework.Controls.MetroRadioButton();
            this.label30 = new MetroFramework.Controls.MetroLabel();
            this.label24 = new MetroFramework.Controls.MetroLabel();
            this.nb_ecgEmergLevel = new NumericBoxEx();
            this.nb_ecgTestExecutionTout = new NumericBoxEx();
            this.label19 = new MetroFramework.Controls.MetroLabel();
            this.label17 = new MetroFramework.Controls.MetroLabel();
            this.nb_ecgProlongTime = new NumericBoxEx();
            this.label10 = new MetroFramework.Controls.MetroLabel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.l_shrtAddress = new MetroFramework.Controls.MetroLabel();
            this.label26 = new MetroFramework.Controls.MetroLabel();
            this.label14 = new MetroFramework.Controls.MetroLabel();
            this.cb_ecgType = new ComboBoxEx();
            this.label21 = new MetroFramework.Controls.MetroLabel();
            this.label15 = new MetroFramework.Controls.MetroLabel();
            this.tb_ecgName = new MetroFramework.Controls.MetroTextBox();
            this.p_group.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_groupContained)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgv_groupNonContained)).BeginInit();
            this.p_port.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.p_binaryInputs.SuspendLayout();
            this.p_failSafeOperation.SuspendLayout();
            this.p_ecgSummary.SuspendLayout();
            this.p_inputDeviceSummary.SuspendLayout();
            this.flowLayoutPanel6.SuspendLayout();
            this.p_instance.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.panel27.SuspendLayout();
            this.flowLayoutPanel5.SuspendLayout();
            this.panel29.SuspendLayout();
            this.p_instanceOccupancy.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.panel17.SuspendLayout();
            this.panel21.SuspendLayout();
            this.panel22.SuspendLayout();
            this.panel24.SuspendLayout();
            this.panel25.SuspendLayout();
            this.panel26.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instOccDeadtime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instOccReporttime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instOccHoldtime)).BeginInit();
            this.p_instanceLight.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.panel28.SuspendLayout();
            this.panel33.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instLightHys)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instLightHysMin)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instLightDeadtime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instLightReporttime)).BeginInit();
            this.p_delete.SuspendLayout();
            this.customPanel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericBoxEx10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_timeInterFrame)).BeginInit();
            this.p_inputDevice.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_instancesToAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_failsafeLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgToAdd)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_sensorsToAdd)).BeginInit();
            this.p_device.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.p_devParams.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgSysFail)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgPowerLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgMaxLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgMinLevel)).BeginInit();
            this.flowLayoutPanel7.SuspendLayout();
            this.p_ledModules.SuspendLayout();
            this.p_fluorescent.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgBurnTime)).BeginInit();
            this.p_emergLights.SuspendLayout();
            this.p_emgTest.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgFunctionTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgDurationTest)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgEmergLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgTestExecutionTout)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nb_ecgProlongTime)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.LightGray;
            this.panel2.Location = new System.Drawing.Point(20, 43);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(554, 1);
            this.panel2.TabIndex = 105;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label11.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label11.ForeColor = System.Drawing.Color.DimGray;
            this.label11.Location = new System.Drawing.Point(17, 20);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(156, 21);
            this.label11.TabIndex = 104;
            this.label11.Text = "DALI Commissioning";
            // 
            // label28
            // 
            this.label28.AutoSize = true;
            this.label28.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label28.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label28.ForeColor = System.Drawing.Color.Black;
            this.label28.Location = new System.Drawing.Point(14, 153);
            this.label28.Name = "label28";
            this.label28.Size = new System.Drawing.Size(118, 15);
            this.label28.TabIndex = 149;
            this.label28.Text = "Update values on Init";
            // 
            // label41
            // 
            this.label41.AutoSize = true;
            this.label41.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label41.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label41.ForeColor = System.Drawing.Color.Black;
            this.label41.Location = new System.Drawing.Point(14, 66);
            this.label41.Name = "label41";
            this.label41.Size = new System.Drawing.Size(117, 15);
            this.label41.TabIndex = 162;
            this.label41.Text = "Scenes Management";
            // 
            // p_group
            // 
            this.p_group.Controls.Add(this.metroButton2);
            this.p_group.Controls.Add(this.label39);
            this.p_group.Controls.Add(this.label38);
            this.p_group.Controls.Add(this.tb_groupName);
            this.p_group.Controls.Add(this.label37);
            this.p_group.Controls.Add(this.label36);
            this.p_group.Controls.Add(this.b_groupRemoveECG);
            this.p_group.Controls.Add(this.b_groupAddECG);
            this.p_group.Controls.Add(this.dgv_groupContained);
            this.p_group.Controls.Add(this.dgv_groupNonContained);
            this.p_group.Controls.Add(this.label35);
            this.p_group.Location = new System.Drawing.Point(3, 710);
            this.p_group.Name = "p_group";
            this.p_group.Size = new System.Drawing.Size(480, 388);
            this.p_group.TabIndex = 146;
            this.p_group.Visible = false;
            // 
            // metroButton2
            // 
            this.metroButton2.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.metroButton2.ForeColor = System.Drawing.Color.DimGray;
            this.metroButton2.Location = new System.Drawing.Point(138, 62);
            this.metroButton2.Name = "metroButton2";
            this.metroButton2.Size = new System.Drawing.Size(72, 23);
            this.metroButton2.TabIndex = 165;
            this.metroButton2.Text = "Wink";
            this.metroButton2.UseSelectable = true;
            // 
            // label39
            // 
            this.label39.AutoSize = true;
            this.label39.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label39.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label39.ForeColor = System.Drawing.Color.Black;
            this.label39.Location = new System.Drawing.Point(13, 67);
            this.label39.Name = "label39";
            this.label39.Size = new System.Drawing.Size(70, 15);
            this.label39.TabIndex = 166;
            this.label39.Text = "Wink Group";
            // 
            // label38
            // 
            this.label38.AutoSize = true;
            this.label38.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label38.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label38.ForeColor = System.Drawing.Color.Black;
            this.label38.Location = new System.Drawing.Point(14, 37);
            this.label38.Name = "label38";
            this.label38.Size = new System.Drawing.Size(64, 15);
            this.label38.TabIndex = 164;
            this.label38.Text = "ECG Name";
            // 
            // tb_groupName
            // 
            this.tb_groupName.CustomButton.Image = null;
            this.tb_groupName.CustomButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.tb_groupName.CustomButton.Location = new System.Drawing.Point(145, 1);
            this.tb_groupName.CustomButton.Name = "";
            this.tb_groupName.CustomButton.Size = new System.Drawing.Size(21, 21);
            this.tb_groupName.CustomButton.Style = MetroFramework.MetroColorStyle.Blue;
            this.tb_groupName.CustomButton.TabIndex = 1;
            this.tb_groupName.CustomButton.UseSelectable = true;
            this.tb_groupName.CustomButton.Visible = false;
            this.tb_groupName.ForeColor = System.Drawing.Color.DimGray;
            this.tb_groupName.Lines = new string[0];
            this.tb_groupName.Location = new System.Drawing.Point(139, 33);
            this.tb_groupName.MaxLength = 16;
            this.tb_groupName.Name = "tb_groupName";
            this.tb_groupName.PasswordChar = '\0';
            this.tb_groupName.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.tb_groupName.SelectedText = "";
            this.tb_groupName.SelectionLength = 0;
            this.tb_groupName.SelectionStart = 0;
            this.tb_groupName.ShortcutsEnabled = true;
            this.tb_groupName.Size = new System.Drawing.Size(167, 23);
            this.tb_groupName.Style = MetroFramework.MetroColorStyle.Teal;
            this.tb_groupName.TabIndex = 163;
            this.tb_groupName.UseSelectable = true;
            this.tb_groupName.WaterMarkColor = System.Drawing.Color.FromArgb(109, 109, 109);
            this.tb_groupName.WaterMarkFont = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Pixel);
            this.tb_groupName.Validated += new System.EventHandler(this.tb_groupName_Validated);
            // 
            // label37
            // 
            this.label37.AutoSize = true;
            this.label37.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label37.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label37.ForeColor = System.Drawing.Color.Black;
            this.label37.Location = new System.Drawing.Point(274, 99);
            this.label37.Name = "label37";
            this.label37.Size = new System.Drawing.Size(127, 15);
            this.label37.TabIndex = 162;
            this.label37.Text = "ECG included in Group";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label36.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label36.ForeColor = System.Drawing.Color.Black;
            this.label36.Location = new System.Drawing.Point(11, 99);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(101, 15);
            this.label36.TabIndex = 161;
            this.label36.Text = "Not included ECG";
            // 
            // b_groupRemoveECG
            // 
            this.b_groupRemoveECG.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_groupRemoveECG.ForeColor = System.Drawing.Color.DimGray;
            this.b_groupRemoveECG.Location = new System.Drawing.Point(216, 362);
            this.b_groupRemoveECG.Name = "b_groupRemoveECG";
            this.b_groupRemoveECG.Size = new System.Drawing.Size(55, 23);
            this.b_groupRemoveECG.TabIndex = 161;
            this.b_groupRemoveECG.Text = "<-";
            this.b_groupRemoveECG.UseSelectable = true;
            // 
            // b_groupAddECG
            // 
            this.b_groupAddECG.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_groupAddECG.ForeColor = System.Drawing.Color.DimGray;
            this.b_groupAddECG.Location = new System.Drawing.Point(216, 334);
            this.b_groupAddECG.Name = "b_groupAddECG";
            this.b_groupAddECG.Size = new System.Drawing.Size(55, 23);
            this.b_groupAddECG.TabIndex = 160;
            this.b_groupAddECG.Text = "->";
            this.b_groupAddECG.UseSelectable = true;
            // 
            // dgv_groupContained
            // 
            this.dgv_groupContained.AllowUserToAddRows = false;
            this.dgv_groupContained.AllowUserToDeleteRows = false;
            this.dgv_groupContained.AllowUserToResizeRows = false;
            this.dgv_groupContained.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_groupContained.BackgroundColor = System.Drawing.Color.White;
            this.dgv_groupContained.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_groupContained.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_groupContained.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle2;
            this.dgv_groupContained.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_groupContained.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ch_id2,
            this.dataGridViewTextBoxColumn1,
            this.dataGridViewTextBoxColumn2,
            this.dataGridViewTextBoxColumn3});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(124)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_groupContained.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgv_groupContained.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_groupContained.EnableHeadersVisualStyles = false;
            this.dgv_groupContained.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_groupContained.Location = new System.Drawing.Point(277, 117);
            this.dgv_groupContained.Name = "dgv_groupContained";
            this.dgv_groupContained.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_groupContained.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgv_groupContained.RowHeadersVisible = false;
            this.dgv_groupContained.RowHeadersWidth = 38;
            this.dgv_groupContained.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_groupContained.RowTemplate.Height = 25;
            this.dgv_groupContained.RowTemplate.ReadOnly = true;
            this.dgv_groupContained.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgv_groupContained.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_groupContained.Size = new System.Drawing.Size(195, 268);
            this.dgv_groupContained.TabIndex = 144;
            // 
            // dgv_groupNonContained
            // 
            this.dgv_groupNonContained.AllowUserToAddRows = false;
            this.dgv_groupNonContained.AllowUserToDeleteRows = false;
            this.dgv_groupNonContained.AllowUserToResizeRows = false;
            this.dgv_groupNonContained.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells;
            this.dgv_groupNonContained.BackgroundColor = System.Drawing.Color.White;
            this.dgv_groupNonContained.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgv_groupNonContained.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_groupNonContained.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle6;
            this.dgv_groupNonContained.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgv_groupNonContained.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ch_id,
            this.dataGridViewTextBoxColumn5,
            this.dataGridViewTextBoxColumn6,
            this.Column1});
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle7.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(17)))), ((int)(((byte)(17)))), ((int)(((byte)(17)))));
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(114)))), ((int)(((byte)(124)))));
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.White;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgv_groupNonContained.DefaultCellStyle = dataGridViewCellStyle7;
            this.dgv_groupNonContained.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dgv_groupNonContained.EnableHeadersVisualStyles = false;
            this.dgv_groupNonContained.GridColor = System.Drawing.SystemColors.ControlLight;
            this.dgv_groupNonContained.Location = new System.Drawing.Point(15, 117);
            this.dgv_groupNonContained.Name = "dgv_groupNonContained";
            this.dgv_groupNonContained.RowHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("Segoe UI", 11F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgv_groupNonContained.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dgv_groupNonContained.RowHeadersVisible = false;
            this.dgv_groupNonContained.RowHeadersWidth = 24;
            this.dgv_groupNonContained.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgv_groupNonContained.RowTemplate.Height = 25;
            this.dgv_groupNonContained.RowTemplate.ReadOnly = true;
            this.dgv_groupNonContained.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.dgv_groupNonContained.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgv_groupNonContained.Size = new System.Drawing.Size(195, 268);
            this.dgv_groupNonContained.TabIndex = 143;
            // 
            // label35
            // 
            this.label35.AutoSize = true;
            this.label35.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label35.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label35.ForeColor = System.Drawing.Color.DimGray;
            this.label35.Location = new System.Drawing.Point(11, 2);
            this.label35.Name = "label35";
            this.label35.Size = new System.Drawing.Size(154, 21);
            this.label35.TabIndex = 142;
            this.label35.Text = "Group Configuration";
            // 
            // label31
            // 
            this.label31.AutoSize = true;
            this.label31.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label31.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label31.ForeColor = System.Drawing.Color.Black;
            this.label31.Location = new System.Drawing.Point(365, 54);
            this.label31.Name = "label31";
            this.label31.Size = new System.Drawing.Size(289, 15);
            this.label31.TabIndex = 163;
            this.label31.Text = "Note: DALI commissioning required to apply changes";
            // 
            // b_manageScenes
            // 
            this.b_manageScenes.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_manageScenes.ForeColor = System.Drawing.Color.DimGray;
            this.b_manageScenes.Location = new System.Drawing.Point(215, 63);
            this.b_manageScenes.Name = "b_manageScenes";
            this.b_manageScenes.Size = new System.Drawing.Size(72, 23);
            this.b_manageScenes.TabIndex = 100;
            this.b_manageScenes.Text = "Edit";
            this.b_manageScenes.UseSelectable = true;
            this.b_manageScenes.Click += new System.EventHandler(this.b_manageScenes_Click);
            // 
            // b_scanDALI
            // 
            this.b_scanDALI.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_scanDALI.ForeColor = System.Drawing.Color.DimGray;
            this.b_scanDALI.Location = new System.Drawing.Point(219, 50);
            this.b_scanDALI.Name = "b_scanDALI";
            this.b_scanDALI.Size = new System.Drawing.Size(134, 23);
            this.b_scanDALI.TabIndex = 1;
            this.b_scanDALI.Text = "Commissioning";
            this.b_scanDALI.UseSelectable = true;
            this.b_scanDALI.Click += new System.EventHandler(this.b_scanDALI_Click);
            // 
            // b_addECG
            // 
            this.b_addECG.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_addECG.ForeColor = System.Drawing.Color.DimGray;
            this.b_addECG.Location = new System.Drawing.Point(263, 32);
            this.b_addECG.Name = "b_addECG";
            this.b_addECG.Size = new System.Drawing.Size(39, 25);
            this.b_addECG.TabIndex = 155;
            this.b_addECG.Text = "Add";
            this.b_addECG.UseSelectable = true;
            this.b_addECG.Click += new System.EventHandler(this.b_addECG_Click);
            // 
            // cb_updateOnInit
            // 
            this.cb_updateOnInit.AutoSize = true;
            this.cb_updateOnInit.Checked = true;
            this.cb_updateOnInit.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_updateOnInit.Location = new System.Drawing.Point(215, 153);
            this.cb_updateOnInit.Name = "cb_updateOnInit";
            this.cb_updateOnInit.Size = new System.Drawing.Size(65, 15);
            this.cb_updateOnInit.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_updateOnInit.TabIndex = 102;
            this.cb_updateOnInit.Text = "Enabled";
            this.cb_updateOnInit.UseSelectable = true;
            this.cb_updateOnInit.Validated += new System.EventHandler(this.PortConfigurationChanged);
            // 
            // b_manageGroups
            // 
            this.b_manageGroups.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_manageGroups.ForeColor = System.Drawing.Color.DimGray;
            this.b_manageGroups.Location = new System.Drawing.Point(215, 92);
            this.b_manageGroups.Name = "b_manageGroups";
            this.b_manageGroups.Size = new System.Drawing.Size(72, 23);
            this.b_manageGroups.TabIndex = 101;
            this.b_manageGroups.Text = "Edit";
            this.b_manageGroups.UseSelectable = true;
            this.b_manageGroups.Click += new System.EventHandler(this.b_manageGroups_Click);
            // 
            // label32
            // 
            this.label32.AutoSize = true;
            this.label32.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label32.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label32.ForeColor = System.Drawing.Color.Black;
            this.label32.Location = new System.Drawing.Point(14, 95);
            this.label32.Name = "label32";
            this.label32.Size = new System.Drawing.Size(119, 15);
            this.label32.TabIndex = 165;
            this.label32.Text = "Groups Management";
            // 
            // panel9
            // 
            this.panel9.BackColor = System.Drawing.Color.LightGray;
            this.panel9.Location = new System.Drawing.Point(20, 114);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(554, 1);
            this.panel9.TabIndex = 107;
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label33.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label33.ForeColor = System.Drawing.Color.DimGray;
            this.label33.Location = new System.Drawing.Point(17, 91);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(143, 21);
            this.label33.TabIndex = 106;
            this.label33.Text = "DALI Configuration";
            // 
            // label47
            // 
            this.label47.AutoSize = true;
            this.label47.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label47.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label47.ForeColor = System.Drawing.Color.Black;
            this.label47.Location = new System.Drawing.Point(14, 37);
            this.label47.Name = "label47";
            this.label47.Size = new System.Drawing.Size(67, 15);
            this.label47.TabIndex = 166;
            this.label47.Text = "Add ECG(s)";
            // 
            // tt_externalDALI
            // 
            this.tt_externalDALI.StyleManager = null;
            // 
            // p_port
            // 
            this.p_port.Controls.Add(this.metroLabel49);
            this.p_port.Controls.Add(this.nb_timeInterFrame);
            this.p_port.Controls.Add(this.metroLabel48);
            this.p_port.Controls.Add(this.flowLayoutPanel1);
            this.p_port.Controls.Add(this.metroLabel3);
            this.p_port.Controls.Add(this.cb_powerBus);
            this.p_port.Controls.Add(this.l_portDescription);
            this.p_port.Controls.Add(this.label42);
            this.p_port.Controls.Add(this.panel11);
            this.p_port.Controls.Add(this.label68);
            this.p_port.Location = new System.Drawing.Point(3, 1104);
            this.p_port.Name = "p_port";
            this.p_port.Size = new System.Drawing.Size(504, 224);
            this.p_port.TabIndex = 167;
            this.p_port.Visible = false;
            // 
            // metroLabel49
            // 
            this.metroLabel49.AutoSize = true;
            this.metroLabel49.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel49.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel49.ForeColor = System.Drawing.Color.Black;
            this.metroLabel49.Location = new System.Drawing.Point(293, 91);
            this.metroLabel49.Name = "metroLabel49";
            this.metroLabel49.Size = new System.Drawing.Size(23, 15);
            this.metroLabel49.TabIndex = 184;
            this.metroLabel49.Text = "ms";
            // 
            // metroLabel48
            // 
            this.metroLabel48.AutoSize = true;
            this.metroLabel48.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel48.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel48.ForeColor = System.Drawing.Color.Black;
            this.metroLabel48.Location = new System.Drawing.Point(14, 91);
            this.metroLabel48.Name = "metroLabel48";
            this.metroLabel48.Size = new System.Drawing.Size(92, 15);
            this.metroLabel48.TabIndex = 182;
            this.metroLabel48.Text = "Time Interframe";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.p_binaryInputs);
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 116);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(493, 105);
            this.flowLayoutPanel1.TabIndex = 181;
            // 
            // p_binaryInputs
            // 
            this.p_binaryInputs.Controls.Add(this.b_manageBI);
            this.p_binaryInputs.Controls.Add(this.metroLabel2);
            this.p_binaryInputs.Controls.Add(this.panel5);
            this.p_binaryInputs.Controls.Add(this.metroLabel1);
            this.p_binaryInputs.Location = new System.Drawing.Point(0, 0);
            this.p_binaryInputs.Margin = new System.Windows.Forms.Padding(0);
            this.p_binaryInputs.Name = "p_binaryInputs";
            this.p_binaryInputs.Size = new System.Drawing.Size(480, 92);
            this.p_binaryInputs.TabIndex = 178;
            // 
            // b_manageBI
            // 
            this.b_manageBI.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_manageBI.ForeColor = System.Drawing.Color.DimGray;
            this.b_manageBI.Location = new System.Drawing.Point(215, 42);
            this.b_manageBI.Name = "b_manageBI";
            this.b_manageBI.Size = new System.Drawing.Size(72, 23);
            this.b_manageBI.TabIndex = 179;
            this.b_manageBI.Text = "Edit";
            this.b_manageBI.UseSelectable = true;
            this.b_manageBI.Click += new System.EventHandler(this.b_manageBI_Click);
            // 
            // metroLabel2
            // 
            this.metroLabel2.AutoSize = true;
            this.metroLabel2.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel2.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel2.ForeColor = System.Drawing.Color.Black;
            this.metroLabel2.Location = new System.Drawing.Point(14, 45);
            this.metroLabel2.Name = "metroLabel2";
            this.metroLabel2.Size = new System.Drawing.Size(150, 15);
            this.metroLabel2.TabIndex = 180;
            this.metroLabel2.Text = "Binary Inputs Management";
            // 
            // panel5
            // 
            this.panel5.BackColor = System.Drawing.Color.LightGray;
            this.panel5.Location = new System.Drawing.Point(15, 35);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(451, 1);
            this.panel5.TabIndex = 177;
            // 
            // metroLabel1
            // 
            this.metroLabel1.AutoSize = true;
            this.metroLabel1.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel1.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel1.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel1.Location = new System.Drawing.Point(10, 12);
            this.metroLabel1.Name = "metroLabel1";
            this.metroLabel1.Size = new System.Drawing.Size(201, 21);
            this.metroLabel1.TabIndex = 176;
            this.metroLabel1.Text = "Binary Inputs Configuration";
            // 
            // metroLabel3
            // 
            this.metroLabel3.AutoSize = true;
            this.metroLabel3.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel3.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel3.ForeColor = System.Drawing.Color.Black;
            this.metroLabel3.Location = new System.Drawing.Point(14, 62);
            this.metroLabel3.Name = "metroLabel3";
            this.metroLabel3.Size = new System.Drawing.Size(110, 15);
            this.metroLabel3.TabIndex = 180;
            this.metroLabel3.Text = "Power the DALI Bus";
            // 
            // cb_powerBus
            // 
            this.cb_powerBus.AutoSize = true;
            this.cb_powerBus.Checked = true;
            this.cb_powerBus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_powerBus.Location = new System.Drawing.Point(215, 62);
            this.cb_powerBus.Name = "cb_powerBus";
            this.cb_powerBus.Size = new System.Drawing.Size(65, 15);
            this.cb_powerBus.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_powerBus.TabIndex = 179;
            this.cb_powerBus.Text = "Enabled";
            this.cb_powerBus.UseSelectable = true;
            this.cb_powerBus.Validated += new System.EventHandler(this.PortConfigurationChanged);
            // 
            // l_portDescription
            // 
            this.l_portDescription.AutoSize = true;
            this.l_portDescription.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_portDescription.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_portDescription.ForeColor = System.Drawing.Color.Black;
            this.l_portDescription.Location = new System.Drawing.Point(215, 33);
            this.l_portDescription.Name = "l_portDescription";
            this.l_portDescription.Size = new System.Drawing.Size(62, 15);
            this.l_portDescription.TabIndex = 177;
            this.l_portDescription.Text = "Channel A";
            // 
            // label42
            // 
            this.label42.AutoSize = true;
            this.label42.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.label42.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label42.ForeColor = System.Drawing.Color.Black;
            this.label42.Location = new System.Drawing.Point(14, 33);
            this.label42.Name = "label42";
            this.label42.Size = new System.Drawing.Size(96, 15);
            this.label42.TabIndex = 176;
            this.label42.Text = "Channel number";
            // 
            // panel11
            // 
            this.panel11.BackColor = System.Drawing.Color.LightGray;
            this.panel11.Location = new System.Drawing.Point(15, 25);
            this.panel11.Name = "panel11";
            this.panel11.Size = new System.Drawing.Size(451, 1);
            this.panel11.TabIndex = 173;
            // 
            // label68
            // 
            this.label68.AutoSize = true;
            this.label68.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.label68.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.label68.ForeColor = System.Drawing.Color.DimGray;
            this.label68.Location = new System.Drawing.Point(11, 2);
            this.label68.Name = "label68";
            this.label68.Size = new System.Drawing.Size(139, 21);
            this.label68.TabIndex = 142;
            this.label68.Text = "Port Configuration";
            // 
            // p_failSafeOperation
            // 
            this.p_failSafeOperation.Controls.Add(this.metroLabel7);
            this.p_failSafeOperation.Controls.Add(this.nb_failsafeLevel);
            this.p_failSafeOperation.Controls.Add(this.metroLabel6);
            this.p_failSafeOperation.Controls.Add(this.metroLabel4);
            this.p_failSafeOperation.Controls.Add(this.cb_enableFailsafe);
            this.p_failSafeOperation.Controls.Add(this.panel13);
            this.p_failSafeOperation.Controls.Add(this.metroLabel5);
            this.p_failSafeOperation.Location = new System.Drawing.Point(0, 177);
            this.p_failSafeOperation.Margin = new System.Windows.Forms.Padding(0);
            this.p_failSafeOperation.Name = "p_failSafeOperation";
            this.p_failSafeOperation.Size = new System.Drawing.Size(504, 97);
            this.p_failSafeOperation.TabIndex = 181;
            this.p_failSafeOperation.Visible = false;
            // 
            // metroLabel7
            // 
            this.metroLabel7.AutoSize = true;
            this.metroLabel7.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel7.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel7.ForeColor = System.Drawing.Color.Black;
            this.metroLabel7.Location = new System.Drawing.Point(293, 72);
            this.metroLabel7.Name = "metroLabel7";
            this.metroLabel7.Size = new System.Drawing.Size(17, 15);
            this.metroLabel7.TabIndex = 186;
            this.metroLabel7.Text = "%";
            // 
            // metroLabel6
            // 
            this.metroLabel6.AutoSize = true;
            this.metroLabel6.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel6.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel6.ForeColor = System.Drawing.Color.Black;
            this.metroLabel6.Location = new System.Drawing.Point(14, 74);
            this.metroLabel6.Name = "metroLabel6";
            this.metroLabel6.Size = new System.Drawing.Size(113, 15);
            this.metroLabel6.TabIndex = 180;
            this.metroLabel6.Text = "Ballast Failsafe Level";
            // 
            // metroLabel4
            // 
            this.metroLabel4.AutoSize = true;
            this.metroLabel4.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel4.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel4.ForeColor = System.Drawing.Color.Black;
            this.metroLabel4.Location = new System.Drawing.Point(14, 45);
            this.metroLabel4.Name = "metroLabel4";
            this.metroLabel4.Size = new System.Drawing.Size(102, 15);
            this.metroLabel4.TabIndex = 179;
            this.metroLabel4.Text = "Failsafe Operation";
            // 
            // cb_enableFailsafe
            // 
            this.cb_enableFailsafe.AutoSize = true;
            this.cb_enableFailsafe.Checked = true;
            this.cb_enableFailsafe.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cb_enableFailsafe.Location = new System.Drawing.Point(215, 45);
            this.cb_enableFailsafe.Name = "cb_enableFailsafe";
            this.cb_enableFailsafe.Size = new System.Drawing.Size(65, 15);
            this.cb_enableFailsafe.Style = MetroFramework.MetroColorStyle.Teal;
            this.cb_enableFailsafe.TabIndex = 178;
            this.cb_enableFailsafe.Text = "Enabled";
            this.cb_enableFailsafe.UseSelectable = true;
            this.cb_enableFailsafe.CheckedChanged += new System.EventHandler(this.cb_enableFailsafe_CheckedChanged);
            this.cb_enableFailsafe.Validated += new System.EventHandler(this.PortConfigurationChanged);
            // 
            // panel13
            // 
            this.panel13.BackColor = System.Drawing.Color.LightGray;
            this.panel13.Location = new System.Drawing.Point(15, 35);
            this.panel13.Name = "panel13";
            this.panel13.Size = new System.Drawing.Size(451, 1);
            this.panel13.TabIndex = 177;
            // 
            // metroLabel5
            // 
            this.metroLabel5.AutoSize = true;
            this.metroLabel5.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel5.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel5.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel5.Location = new System.Drawing.Point(10, 12);
            this.metroLabel5.Name = "metroLabel5";
            this.metroLabel5.Size = new System.Drawing.Size(162, 21);
            this.metroLabel5.TabIndex = 176;
            this.metroLabel5.Text = "Failsafe Configuration";
            // 
            // metroLabel8
            // 
            this.metroLabel8.AutoSize = true;
            this.metroLabel8.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel8.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel8.ForeColor = System.Drawing.Color.Black;
            this.metroLabel8.Location = new System.Drawing.Point(14, 124);
            this.metroLabel8.Name = "metroLabel8";
            this.metroLabel8.Size = new System.Drawing.Size(77, 15);
            this.metroLabel8.TabIndex = 183;
            this.metroLabel8.Text = "Failure Signal";
            // 
            // l_dalicomissioning
            // 
            this.l_dalicomissioning.AutoSize = true;
            this.l_dalicomissioning.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.l_dalicomissioning.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.l_dalicomissioning.ForeColor = System.Drawing.Color.Black;
            this.l_dalicomissioning.Location = new System.Drawing.Point(17, 60);
            this.l_dalicomissioning.Name = "l_dalicomissioning";
            this.l_dalicomissioning.Size = new System.Drawing.Size(119, 15);
            this.l_dalicomissioning.TabIndex = 171;
            this.l_dalicomissioning.Text = "DALI Commissioning";
            // 
            // p_ecgSummary
            // 
            this.p_ecgSummary.Controls.Add(this.p_failSafeOperation);
            this.p_ecgSummary.Controls.Add(this.cb_failSignalMode);
            this.p_ecgSummary.Controls.Add(this.panel19);
            this.p_ecgSummary.Controls.Add(this.metroLabel8);
            this.p_ecgSummary.Controls.Add(this.b_addECG);
            this.p_ecgSummary.Controls.Add(this.label28);
            this.p_ecgSummary.Controls.Add(this.cb_updateOnInit);
            this.p_ecgSummary.Controls.Add(this.nb_ecgToAdd);
            this.p_ecgSummary.Controls.Add(this.label47);
            this.p_ecgSummary.Controls.Add(this.b_manageScenes);
            this.p_ecgSummary.Controls.Add(this.label41);
            this.p_ecgSummary.Controls.Add(this.label32);
            this.p_ecgSummary.Controls.Add(this.b_manageGroups);
            this.p_ecgSummary.Controls.Add(this.metroLabel23);
            this.p_ecgSummary.Location = new System.Drawing.Point(3, 1584);
            this.p_ecgSummary.Name = "p_ecgSummary";
            this.p_ecgSummary.Size = new System.Drawing.Size(504, 285);
            this.p_ecgSummary.TabIndex = 185;
            this.p_ecgSummary.Visible = false;
            // 
            // panel19
            // 
            this.panel19.BackColor = System.Drawing.Color.LightGray;
            this.panel19.Location = new System.Drawing.Point(15, 25);
            this.panel19.Name = "panel19";
            this.panel19.Size = new System.Drawing.Size(451, 1);
            this.panel19.TabIndex = 173;
            // 
            // metroLabel23
            // 
            this.metroLabel23.AutoSize = true;
            this.metroLabel23.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel23.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel23.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel23.Location = new System.Drawing.Point(11, 2);
            this.metroLabel23.Name = "metroLabel23";
            this.metroLabel23.Size = new System.Drawing.Size(161, 21);
            this.metroLabel23.TabIndex = 142;
            this.metroLabel23.Text = "Add ECGs on Channel";
            // 
            // p_inputDeviceSummary
            // 
            this.p_inputDeviceSummary.Controls.Add(this.rb_instModeBoth);
            this.p_inputDeviceSummary.Controls.Add(this.rb_instModePolling);
            this.p_inputDeviceSummary.Controls.Add(this.rb_instModeEvent);
            this.p_inputDeviceSummary.Controls.Add(this.metroLabel30);
            this.p_inputDeviceSummary.Controls.Add(this.metroLabel10);
            this.p_inputDeviceSummary.Controls.Add(this.nb_sensorsToAdd);
            this.p_inputDeviceSummary.Controls.Add(this.panel14);
            this.p_inputDeviceSummary.Controls.Add(this.metroLabel11);
            this.p_inputDeviceSummary.Controls.Add(this.b_addSensor);
            this.p_inputDeviceSummary.Location = new System.Drawing.Point(3, 1875);
            this.p_inputDeviceSummary.Name = "p_inputDeviceSummary";
            this.p_inputDeviceSummary.Size = new System.Drawing.Size(504, 94);
            this.p_inputDeviceSummary.TabIndex = 186;
            this.p_inputDeviceSummary.Visible = false;
            // 
            // rb_instModeBoth
            // 
            this.rb_instModeBoth.AutoSize = true;
            this.rb_instModeBoth.ForeColor = System.Drawing.Color.Black;
            this.rb_instModeBoth.Location = new System.Drawing.Point(433, 63);
            this.rb_instModeBoth.Name = "rb_instModeBoth";
            this.rb_instModeBoth.Size = new System.Drawing.Size(48, 15);
            this.rb_instModeBoth.TabIndex = 177;
            this.rb_instModeBoth.Text = "Both";
            this.rb_instModeBoth.UseSelectable = true;
            this.rb_instModeBoth.Validated += new System.EventHandler(this.InstanceMode_Validated);
            // 
            // rb_instModePolling
            // 
            this.rb_instModePolling.AutoSize = true;
            this.rb_instModePolling.ForeColor = System.Drawing.Color.Black;
            this.rb_instModePolling.Location = new System.Drawing.Point(320, 63);
            this.rb_instModePolling.Name = "rb_instModePolling";
            this.rb_instModePolling.Size = new System.Drawing.Size(107, 15);
            this.rb_instModePolling.TabIndex = 175;
            this.rb_instModePolling.Text = "Instance Polling";
            this.rb_instModePolling.UseSelectable = true;
            this.rb_instModePolling.Validated += new System.EventHandler(this.InstanceMode_Validated);
            // 
            // rb_instModeEvent
            // 
            this.rb_instModeEvent.AutoSize = true;
            this.rb_instModeEvent.ForeColor = System.Drawing.Color.Black;
            this.rb_instModeEvent.Location = new System.Drawing.Point(215, 63);
            this.rb_instModeEvent.Name = "rb_instModeEvent";
            this.rb_instModeEvent.Size = new System.Drawing.Size(99, 15);
            this.rb_instModeEvent.TabIndex = 174;
            this.rb_instModeEvent.Text = "Instance Event";
            this.rb_instModeEvent.UseSelectable = true;
            this.rb_instModeEvent.Validated += new System.EventHandler(this.InstanceMode_Validated);
            // 
            // metroLabel30
            // 
            this.metroLabel30.AutoSize = true;
            this.metroLabel30.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel30.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel30.ForeColor = System.Drawing.Color.Black;
            this.metroLabel30.Location = new System.Drawing.Point(14, 63);
            this.metroLabel30.Name = "metroLabel30";
            this.metroLabel30.Size = new System.Drawing.Size(156, 15);
            this.metroLabel30.TabIndex = 176;
            this.metroLabel30.Text = "Instance update value mode";
            // 
            // metroLabel10
            // 
            this.metroLabel10.AutoSize = true;
            this.metroLabel10.FontSize = MetroFramework.MetroLabelSize.Medium;
            this.metroLabel10.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel10.ForeColor = System.Drawing.Color.Black;
            this.metroLabel10.Location = new System.Drawing.Point(14, 35);
            this.metroLabel10.Name = "metroLabel10";
            this.metroLabel10.Size = new System.Drawing.Size(80, 15);
            this.metroLabel10.TabIndex = 166;
            this.metroLabel10.Text = "Add Sensor(s)";
            // 
            // panel14
            // 
            this.panel14.BackColor = System.Drawing.Color.LightGray;
            this.panel14.Location = new System.Drawing.Point(15, 25);
            this.panel14.Name = "panel14";
            this.panel14.Size = new System.Drawing.Size(451, 1);
            this.panel14.TabIndex = 173;
            // 
            // metroLabel11
            // 
            this.metroLabel11.AutoSize = true;
            this.metroLabel11.FontSize = MetroFramework.MetroLabelSize.Tall;
            this.metroLabel11.FontWeight = MetroFramework.MetroLabelWeight.Light;
            this.metroLabel11.ForeColor = System.Drawing.Color.DimGray;
            this.metroLabel11.Location = new System.Drawing.Point(11, 2);
            this.metroLabel11.Name = "metroLabel11";
            this.metroLabel11.Size = new System.Drawing.Size(180, 21);
            this.metroLabel11.TabIndex = 142;
            this.metroLabel11.Text = "Add Sensors on Channel";
            // 
            // b_addSensor
            // 
            this.b_addSensor.BackColor = System.Drawing.Color.FromArgb(224, 236, 224);
            this.b_addSensor.ForeColor = System.Drawing.Color.DimGray;
            this.b_addSensor.Location = new System.Drawing.Point(263, 32);
            this.b_addSensor.Name = "b_addSensor";
            this.b_addSensor.Size = new System.Drawing.Size(39, 23);
            this.b_addSensor.TabIndex = 155;
            this.b_addSensor.Text = "Add";
            this.b_addSensor.UseSelectable = true;
            this.b_addSensor.Click += new System.EventHandler(this.b_addSensor_Click);
            // 
            // flowLayoutPanel6
            // 
            this.flowLayoutPanel6.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.flowLayoutPanel6.AutoScroll = true;
            this.flowLayoutPanel6.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.flowLayoutPanel6.Controls.Add(this.p_instance);
            this.flowLayoutPanel6.Controls.Add(this.p_group);
            this.flowLayoutPanel6.Controls.Add(this.p_port);
            this.flowLayoutPanel6.Controls.Add(this.p_inputDevice);
            this.flowLayoutPanel6.Controls.Add(this.p_ecgSummary);
            this.flowLayoutPanel6.Controls.Add(this.p_inputDeviceSummary);
            this.flowLayoutPanel6.Controls.Add(this.p_device);
            this.flowLayoutPanel6.FlowDirection = System.Windows.Forms.FlowDirection.TopDown;
            this.flowLayoutPanel6.Location = new System.Drawing.Point(319, 131);
            this.flowLayoutPanel6.Name = "flowLayoutPanel6";
            this.flowLayoutPanel6.Size = new System.Drawing.Size(691, 671);
            this.flowLayoutPanel6.TabIndex = 189;
            this.flowLayoutPanel6.WrapContents = false;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn1.HeaderText = "ECG Name";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.Width = 65;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn2.HeaderText = "Addr.";
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn2.Width = 40;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn3.HeaderText = "Type";
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn3.Width = 35;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn4.HeaderText = "Type";
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn4.Width = 35;
            // 
            // dataGridViewTextBoxColumn5
            // 
            this.dataGridViewTextBoxColumn5.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn5.HeaderText = "ECG Name";
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            this.dataGridViewTextBoxColumn5.ReadOnly = true;
            this.dataGridViewTextBoxColumn5.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn5.Width = 65;
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn6.HeaderText = "Addr.";
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn6.Width = 40;
            // 
            // dataGridViewTextBoxColumn7
            // 
            this.dataGridViewTextBoxColumn7.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn7.HeaderText = "Addr.";
            this.dataGridViewTextBoxColumn7.Name = "dataGridViewTextBoxColumn7";
            this.dataGridViewTextBoxColumn7.ReadOnly = true;
            this.dataGridViewTextBoxColumn7.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn7.Width = 40;
            // 
            // dataGridViewTextBoxColumn8
            // 
            this.dataGridViewTextBoxColumn8.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn8.HeaderText = "Type";
            this.dataGridViewTextBoxColumn8.Name = "dataGridViewTextBoxColumn8";
            this.dataGridViewTextBoxColumn8.ReadOnly = true;
            this.dataGridViewTextBoxColumn8.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn8.Width = 35;
            // 
            // tv_devices
            // 
            this.tv_devices.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tv_devices.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tv_devices.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            this.tv_devices.Font = new System.Drawing.Font("Segoe UI", 8.75F);
            this.tv_devices.ImageIndex = 1;
            this.tv_devices.ItemHeight = 22;
            this.tv_devices.Location = new System.Drawing.Point(20, 131);
            this.tv_devices.Name = "tv_devices";
            treeNode1.Name = "Nodo2";
            treeNode1.Text = "Nodo2";
            treeNode2.Checked = true;
            treeNode2.Name = "Nodo0";
            treeNode2.Text = "DALI Channel A";
            treeNode3.Name = "Nodo0";
            treeNode3.Text = "DALI Channel B";
            this.tv_devices.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode2,
            treeNode3});
            this.InitializeComponentPart2();
            this.InitializeComponentPart3();
            this.InitializeComponentPart4();
        }
    }
}
