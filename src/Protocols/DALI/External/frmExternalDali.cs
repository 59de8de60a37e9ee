/*
 * Windows Forms editor for a DALI bus configuration. The partial class declares the controls for
 * port, control-gear, group, input-device and instance panels, plus the addressing limits it uses
 * and a set of outgoing events through which edits and commands leave the form. The constructor
 * stores the port count, creates a DaliComm for port A and then builds the controls. The Load
 * handler runs later, when the form is first shown: it stacks alternative panels at a shared
 * position, fixes the tab order, records the screen view, applies tooltips and hides the
 * binary-input panel when the OEM settings turn that feature off. SetFailsafeEnabled lets other
 * code in the assembly show or hide the fail-safe panel.
 */
using QuameTix.Properties;
using JalvirixComm;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Newtonsoft.Json;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmExternalDali : Form
    {
        #region attributes
        /// <summary>
        /// Ports known to the form, as DaliPort objects. It has no initializer and the constructor
        /// does not set it, so it stays null until other code assigns a list; any reader must allow
        /// for that.
        /// </summary>
        List<DaliPort> _portList;
        /// <summary>
        /// Communication object handed to the DaliComm built in the constructor. It is read there,
        /// before InitializeComponent runs, with whatever value the field holds at that moment.
        /// </summary>
        private V6CommObject _mComm;
        /// <summary>
        /// Helper created once per form instance and bound to DaliPortType.A at construction. The
        /// port type is fixed when the object is created, not chosen later.
        /// </summary>
        private DaliComm _daliComm;
        /// <summary>
        /// Per-instance limits. As int fields without initializers they start at 0. They are
        /// separate from the fixed MAX_ constants below (64, 16, 64 and 4), so changing one does
        /// not affect the other.
        /// </summary>
        private int _maxECG;
        private int _maxPorts;
        /// <summary>
        /// The only field in this group set by the constructor, copied from its portsCount
        /// argument.
        /// </summary>
        private int _portsCount;
        private int _maxInputDevices;
        /// <summary>
        /// Public, so classes outside the form can set it directly. Like the private counters and
        /// flag below, it starts at its default (false, or 0 for the ints) until assigned.
        /// </summary>
        public bool autoCheckNode;
        int updateDevCounter;
        int updateInstanceCounter;
        bool automaticCheckingNode;

        private Internal_Protocol _internalProtocol;

        /// <summary>
        /// Port node indices: A is 0 and B is 1. NODE_ECG and NODE_INPUTDEV reuse the same two
        /// numbers, so a bare 0 or 1 does not say which set is meant. Use the named constant that
        /// matches what is being indexed.
        /// </summary>
        private const int NODE_PORT_A       = 0;
        private const int NODE_PORT_B       = 1;
        private const int NODE_ECG          = 0;
        private const int NODE_INPUTDEV     = 1;
        /// <summary>
        /// 64 matches the DALI short-address range 0 to 63, the number of control gear one bus line
        /// can address individually.
        /// </summary>
        private const int MAX_ECG           = 64;
        /// <summary>
        /// DALI defines 16 groups, numbered 0 to 15, so group indices run from 0 to MAX_GROUPS - 1.
        /// </summary>
        private const int MAX_GROUPS        = 16;
        /// <summary>
        /// Input devices also get one short address each from 0 to 63, which gives 64 in total.
        /// </summary>
        private const int MAX_INPUTDEV      = 64;
        /// <summary>
        /// Instance limit per input device, fixed at four here.
        /// </summary>
        private const int MAX_INSTANCES     = 4;

        /// <summary>
        /// Navigation state for the device tree. collapsing starts false. previousSelectedNode is
        /// public, so other classes can read or replace the last selection.
        /// </summary>
        private TreeNode topNode;
        private bool collapsing;
        public TreeNode previousSelectedNode;
        /// <summary>
        /// Designer controls. None has an initializer, so each one holds null until the form's
        /// initialization assigns it. The Load handler reads several of these panels, so it depends
        /// on that having happened first.
        /// </summary>
        protected internal Panel panel2;
        private CustomPanel p_device;
        private NumericBoxEx nb_ecgSysFail;
        private NumericBoxEx nb_ecgPowerLevel;
        private NumericBoxEx nb_ecgMaxLevel;
        private NumericBoxEx nb_ecgMinLevel;
        private CustomPanel p_fluorescent;
        private NumericBoxEx nb_ecgBurnTime;
        private CustomPanel p_emergLights;
        private NumericBoxEx nb_ecgEmergLevel;
        private NumericBoxEx nb_ecgTestExecutionTout;
        private NumericBoxEx nb_ecgFunctionTest;
        private NumericBoxEx nb_ecgDurationTest;
        private NumericBoxEx nb_ecgProlongTime;
        private CustomPanel p_ledModules;
        public ComboBoxEx cb_ecgType;
        public ComboBoxEx cb_ecgFadeTime;
        public ComboBoxEx cb_ecgFadeRate;
        public ComboBoxEx cb_ecgDimmingCurve;
        protected internal Panel p_group;
        public DataGridView dgv_groupContained;
        public DataGridView dgv_groupNonContained;
        /// <summary>
        /// Tri-state tree view of the devices. It is public, so code outside the form can reach it
        /// directly.
        /// </summary>
        public TriStateTreeView tv_devices;
        protected internal DataGridViewTextBoxColumn ch_id2;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        protected internal Panel p_emgTest;
        protected internal DataGridViewTextBoxColumn ch_id;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        protected internal DataGridViewTextBoxColumn Column1;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
        protected internal DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
        protected internal Panel panel4;
        protected internal Panel panel3;
        protected internal Panel panel7;
        protected internal Panel panel8;
        protected internal Panel panel6;
        protected internal Panel panel9;
        private NumericBoxEx nb_ecgToAdd;
        protected internal MetroFramework.Components.MetroToolTip tt_externalDALI;
        protected internal Panel p_port;
        protected internal Panel panel11;
        protected internal Panel panel12;
        protected internal Panel p_binaryInputs;
        private MetroFramework.Controls.MetroButton b_manageBI;
        private MetroFramework.Controls.MetroLabel metroLabel2;
        protected internal Panel panel5;
        private MetroFramework.Controls.MetroLabel metroLabel1;
        private MetroFramework.Controls.MetroLabel metroLabel3;
        protected internal Panel p_devParams;
        private IContainer components;
        private FlowLayoutPanel flowLayoutPanel1;
        protected internal Panel p_failSafeOperation;
        private NumericBoxEx nb_failsafeLevel;
        protected internal Panel panel13;
        private MetroFramework.Controls.MetroLabel metroLabel5;
        private MetroFramework.Controls.MetroLabel metroLabel8;
        public ComboBoxEx cb_failSignalMode;
        protected internal Panel p_ecgSummary;
        protected internal Panel panel19;
        protected internal Panel p_inputDeviceSummary;
        private NumericBoxEx nb_sensorsToAdd;
        protected internal Panel panel14;
        private CustomPanel p_inputDevice;
        protected internal Panel panel16;
        protected internal Panel panel10;
        protected internal Panel panel1;
        private NumericBoxEx nb_instancesToAdd;
        private CustomPanel p_instance;
        protected internal Panel p_instanceOccupancy;
        protected internal Panel panel18;
        protected internal Panel panel20;
        private CustomPanel customPanel3;
        protected internal Panel panel23;
        private NumericBoxEx numericBoxEx10;
        protected internal Panel panel15;
        protected internal Panel panel25;
        protected internal Panel panel24;
        protected internal Panel panel22;
        protected internal Panel panel21;
        protected internal Panel panel17;
        private FlowLayoutPanel flowLayoutPanel2;
        protected internal Panel panel26;
        private NumericBoxEx nb_instOccDeadtime;
        private NumericBoxEx nb_instOccReporttime;
        private NumericBoxEx nb_instOccHoldtime;
        protected internal Panel p_instanceLight;
        private FlowLayoutPanel flowLayoutPanel3;
        protected internal Panel panel28;
        protected internal Panel panel33;
        private NumericBoxEx nb_instLightHys;
        private NumericBoxEx nb_instLightHysMin;
        private NumericBoxEx nb_instLightDeadtime;
        private NumericBoxEx nb_instLightReporttime;
        protected internal Panel panel34;
        public ComboBoxEx cb_instanceType;
        private FlowLayoutPanel flowLayoutPanel4;
        private Panel p_delete;
        protected internal Panel panel27;
        private FlowLayoutPanel flowLayoutPanel5;
        protected internal Panel panel29;
        protected internal Panel panel31;
        private MetroFramework.Controls.MetroLabel label11;
        private MetroFramework.Controls.MetroLabel label6;
        private MetroFramework.Controls.MetroLabel label5;
        private MetroFramework.Controls.MetroLabel label4;
        private MetroFramework.Controls.MetroLabel label3;
        private MetroFramework.Controls.MetroLabel label2;
        private MetroFramework.Controls.MetroLabel label1;
        private MetroFramework.Controls.MetroLabel label21;
        private MetroFramework.Controls.MetroLabel label15;
        private MetroFramework.Controls.MetroTextBox tb_ecgName;
        private MetroFramework.Controls.MetroLabel label8;
        private MetroFramework.Controls.MetroLabel label7;
        private MetroFramework.Controls.MetroRadioButton rb_autoBurnInOFF;
        private MetroFramework.Controls.MetroRadioButton rb_autoBurnInON;
        private MetroFramework.Controls.MetroRadioButton rb_ecgAutoTestDisabled;
        private MetroFramework.Controls.MetroRadioButton rb_ecgAutoTestEnabled;
        private MetroFramework.Controls.MetroLabel label19;
        private MetroFramework.Controls.MetroLabel label18;
        private MetroFramework.Controls.MetroLabel label17;
        private MetroFramework.Controls.MetroLabel label13;
        private MetroFramework.Controls.MetroLabel label12;
        private MetroFramework.Controls.MetroLabel label10;
        private MetroFramework.Controls.MetroLabel label9;
        private MetroFramework.Controls.MetroLabel label20;
        private MetroFramework.Controls.MetroLabel label14;
        private MetroFramework.Controls.MetroLabel label23;
        private MetroFramework.Controls.MetroLabel label24;
        private MetroFramework.Controls.MetroLabel label25;
        private MetroFramework.Controls.MetroLabel label26;
        private MetroFramework.Controls.MetroLabel label27;
        private MetroFramework.Controls.MetroLabel label28;
        private MetroFramework.Controls.MetroCheckBox cb_updateOnInit;
        private MetroFramework.Controls.MetroButton b_addECG;
        private MetroFramework.Controls.MetroButton b_scanDALI;
        private MetroFramework.Controls.MetroLabel label35;
        private MetroFramework.Controls.MetroButton b_ecgDelete;
        private MetroFramework.Controls.MetroLabel label38;
        private MetroFramework.Controls.MetroTextBox tb_groupName;
        private MetroFramework.Controls.MetroLabel label37;
        private MetroFramework.Controls.MetroLabel label36;
        private MetroFramework.Controls.MetroButton b_groupRemoveECG;
        private MetroFramework.Controls.MetroButton b_groupAddECG;
        private MetroFramework.Controls.MetroButton metroButton2;
        private MetroFramework.Controls.MetroLabel label39;
        private MetroFramework.Controls.MetroButton b_ecgGroups;
        private MetroFramework.Controls.MetroButton b_manageScenes;
        private MetroFramework.Controls.MetroLabel label41;
        private MetroFramework.Controls.MetroButton b_ecgScenes;
        private MetroFramework.Controls.MetroLabel label43;
        private MetroFramework.Controls.MetroLabel label44;
        private MetroFramework.Controls.MetroLabel l_shrtAddress;
        private MetroFramework.Controls.MetroCheckBox cb_failLvlDisabled;
        private MetroFramework.Controls.MetroCheckBox cb_pwrOnDisabled;
        private MetroFramework.Controls.MetroRadioButton rb_emgLevelNo;
        private MetroFramework.Controls.MetroRadioButton rb_emgLevelYes;
        private MetroFramework.Controls.MetroLabel label30;
        private MetroFramework.Controls.MetroLabel label31;
        private MetroFramework.Controls.MetroButton b_manageGroups;
        private MetroFramework.Controls.MetroLabel label32;
        private MetroFramework.Controls.MetroLabel label33;
        private MetroFramework.Controls.MetroTextBox tb_ecgPhysMinLvl;
        private MetroFramework.Controls.MetroLabel label34;
        private MetroFramework.Controls.MetroLabel label45;
        private MetroFramework.Controls.MetroLabel label40;
        private MetroFramework.Controls.MetroTextBox tb_ecgMaxEmgLvl;
        private MetroFramework.Controls.MetroTextBox tb_ecgMinEmgLvl;
        private MetroFramework.Controls.MetroTextBox tb_ecgMinFastFadeTime;
        private MetroFramework.Controls.MetroLabel label46;
        private MetroFramework.Controls.MetroLabel label47;
        private MetroFramework.Controls.MetroLabel label48;
        private MetroFramework.Controls.MetroLabel label55;
        private MetroFramework.Controls.MetroLabel label54;
        private MetroFramework.Controls.MetroLabel label53;
        private MetroFramework.Controls.MetroLabel label52;
        private MetroFramework.Controls.MetroLabel label51;
        private MetroFramework.Controls.MetroLabel label50;
        private MetroFramework.Controls.MetroLabel label49;
        private MetroFramework.Controls.MetroLabel label63;
        private MetroFramework.Controls.MetroLabel label62;
        private MetroFramework.Controls.MetroLabel label61;
        private MetroFramework.Controls.MetroLabel label58;
        private MetroFramework.Controls.MetroLabel label57;
        private MetroFramework.Controls.MetroLabel label60;
        private MetroFramework.Controls.MetroLabel label59;
        private MetroFramework.Controls.MetroLabel label56;
        private MetroFramework.Controls.MetroLabel label68;
        private MetroFramework.Controls.MetroLabel l_dalicomissioning;
        private MetroFramework.Controls.MetroLabel l_portDescription;
        private MetroFramework.Controls.MetroLabel label42;
        private MetroFramework.Controls.MetroCheckBox cb_powerBus;
        private MetroFramework.Controls.MetroLabel metroLabel6;
        private MetroFramework.Controls.MetroLabel metroLabel4;
        private MetroFramework.Controls.MetroCheckBox cb_enableFailsafe;
        private MetroFramework.Controls.MetroLabel metroLabel7;
        private MetroFramework.Controls.MetroButton b_ecgClone;
        private MetroFramework.Controls.MetroLabel metroLabel9;
        private MetroFramework.Controls.MetroLabel metroLabel23;
        private MetroFramework.Controls.MetroLabel metroLabel10;
        private MetroFramework.Controls.MetroLabel metroLabel11;
        private MetroFramework.Controls.MetroButton b_addSensor;
        private MetroFramework.Controls.MetroButton b_inputDeviceClone;
        private MetroFramework.Controls.MetroLabel metroLabel12;
        private MetroFramework.Controls.MetroLabel l_inputDeviceSA;
        private MetroFramework.Controls.MetroLabel metroLabel53;
        private MetroFramework.Controls.MetroLabel metroLabel17;
        private MetroFramework.Controls.MetroLabel metroLabel60;
        private MetroFramework.Controls.MetroLabel metroLabel61;
        private MetroFramework.Controls.MetroTextBox tb_inputDeviceDescription;
        private MetroFramework.Controls.MetroButton b_inputDeviceDelete;
        private MetroFramework.Controls.MetroLabel metroLabel14;
        private MetroFramework.Controls.MetroLabel metroLabel13;
        private MetroFramework.Controls.MetroButton b_addInstance;
        private MetroFramework.Controls.MetroLabel metroLabel36;
        private MetroFramework.Controls.MetroLabel metroLabel27;
        private MetroFramework.Controls.MetroLabel metroLabel55;
        private MetroFramework.Controls.MetroRadioButton metroRadioButton5;
        private MetroFramework.Controls.MetroRadioButton metroRadioButton6;
        private MetroFramework.Controls.MetroLabel metroLabel56;
        private MetroFramework.Controls.MetroLabel metroLabel57;
        private MetroFramework.Controls.MetroLabel metroLabel58;
        private MetroFramework.Controls.MetroButton b_instanceClone;
        private MetroFramework.Controls.MetroLabel metroLabel38;
        private MetroFramework.Controls.MetroLabel metroLabel39;
        private MetroFramework.Controls.MetroButton b_instanceDelete;
        private MetroFramework.Controls.MetroRadioButton rb_instActiveNo;
        private MetroFramework.Controls.MetroRadioButton rb_instActiveYes;
        private MetroFramework.Controls.MetroRadioButton rb_instOccEvOccupiedNo;
        private MetroFramework.Controls.MetroRadioButton rb_instOccEvOccupiedYes;
        private MetroFramework.Controls.MetroLabel metroLabel15;
        private MetroFramework.Controls.MetroLabel metroLabel20;
        private MetroFramework.Controls.MetroRadioButton rb_instOccEvNoMovNo;
        private MetroFramework.Controls.MetroRadioButton rb_instOccEvNoMovYes;
        private MetroFramework.Controls.MetroLabel metroLabel19;
        private MetroFramework.Controls.MetroRadioButton rb_instOccEvMovNo;
        private MetroFramework.Controls.MetroRadioButton rb_instOccEvMovYes;
        private MetroFramework.Controls.MetroLabel metroLabel18;
        private MetroFramework.Controls.MetroRadioButton rb_instOccEvRepeatNo;
        private MetroFramework.Controls.MetroRadioButton rb_instOccEvRepeatYes;
        private MetroFramework.Controls.MetroLabel metroLabel16;
        private MetroFramework.Controls.MetroRadioButton rb_instOccEvVacantNo;
        private MetroFramework.Controls.MetroRadioButton rb_instOccEvVacantYes;
        private MetroFramework.Controls.MetroLabel metroLabel25;
        private MetroFramework.Controls.MetroLabel metroLabel24;
        private MetroFramework.Controls.MetroLabel metroLabel22;
        private MetroFramework.Controls.MetroLabel metroLabel21;
        private MetroFramework.Controls.MetroRadioButton rb_instLightEvIllumNo;
        private MetroFramework.Controls.MetroRadioButton rb_instLightEvIllumYes;
        private MetroFramework.Controls.MetroLabel metroLabel26;
        private MetroFramework.Controls.MetroLabel metroLabel31;
        private MetroFramework.Controls.MetroLabel metroLabel32;
        private MetroFramework.Controls.MetroLabel metroLabel33;
        private MetroFramework.Controls.MetroLabel metroLabel34;
        private MetroFramework.Controls.MetroLabel metroLabel28;
        private MetroFramework.Controls.MetroLabel metroLabel29;
        private MetroFramework.Controls.MetroLabel metroLabel42;
        private MetroFramework.Controls.MetroRadioButton rb_instModeBoth;
        private MetroFramework.Controls.MetroRadioButton rb_instModePolling;
        private MetroFramework.Controls.MetroRadioButton rb_instModeEvent;
        private MetroFramework.Controls.MetroLabel metroLabel30;
        private MetroFramework.Controls.MetroLabel l_instanceNumber;
        private MetroFramework.Controls.MetroLabel metroLabel35;
        public ComboBoxEx cb_ecgFastFadeTRange;
        private MetroFramework.Controls.MetroLabel l_instanceResolution;
        private MetroFramework.Controls.MetroLabel metroLabel40;
        private MetroFramework.Controls.MetroCheckBox cb_instOccReporttimeDis;
        private MetroFramework.Controls.MetroCheckBox cb_instOccHoldtimeDis;
        private MetroFramework.Controls.MetroLabel metroLabel43;
        private MetroFramework.Controls.MetroLabel metroLabel41;
        private MetroFramework.Controls.MetroLabel metroLabel37;
        private MetroFramework.Controls.MetroCheckBox cb_instLightReporttimeDis;
        private MetroFramework.Controls.MetroLabel metroLabel45;
        private MetroFramework.Controls.MetroLabel metroLabel44;
        private MetroFramework.Controls.MetroLabel metroLabel47;
        private FlowLayoutPanel flowLayoutPanel6;
        private TableLayoutPanel tableLayoutPanel1;
        private FlowLayoutPanel flowLayoutPanel7;
        private MetroFramework.Controls.MetroLabel metroLabel46;
        private MetroFramework.Controls.MetroButton b_instLightCalibration;
        private NumericBoxEx nb_timeInterFrame;
        private MetroFramework.Controls.MetroLabel metroLabel48;
        private MetroFramework.Controls.MetroLabel metroLabel49;

        #endregion


        #region events

        /// <summary>
        /// Outgoing notifications. Every event here uses EventHandler&lt;MyEventArgs&gt; except
        /// InitializePorts, whose handler signature carries only EventArgs. A subscriber therefore
        /// gets its detail from the MyEventArgs payload in all other cases.
        /// </summary>
        public event EventHandler<MyEventArgs> ModifyECGUpdate;
        public event EventHandler<MyEventArgs> CreateECG;
        public event EventHandler<MyEventArgs> RemoveECG;
        public event EventHandler<MyEventArgs> EnableECG;
        public event EventHandler<MyEventArgs> CloneECG;
        public event EventHandler<MyEventArgs> ModifyInputDeviceUpdate;
        public event EventHandler<MyEventArgs> CreateInputDevice;
        public event EventHandler<MyEventArgs> RemoveInputDevice;
        public event EventHandler<MyEventArgs> EnableInputDevice;
        public event EventHandler<MyEventArgs> CloneInputDevice;
        /// <summary>
        /// Instance events cover creating, enabling, removing, modifying and cloning. They match
        /// the control-gear and input-device sets above, apart from the plain Modify variant, which
        /// is declared further down.
        /// </summary>
        public event EventHandler<MyEventArgs> CreateInstance;
        public event EventHandler<MyEventArgs> EnableInstance;
        public event EventHandler<MyEventArgs> RemoveInstance;
        public event EventHandler<MyEventArgs> ModifyInstanceUpdate;
        public event EventHandler<MyEventArgs> CloneInstance;
        public event EventHandler<MyEventArgs> EnableGroup;
        /// <summary>
        /// Uses plain EventHandler, so no data travels with it. In contrast, InitializeSinglePort
        /// has to identify its port through the MyEventArgs it carries.
        /// </summary>
        public event EventHandler InitializePorts;
        public event EventHandler<MyEventArgs> InitializeSinglePort;
        /// <summary>
        /// Raised with MyEventArgs, so the chosen mode can travel in the payload rather than being
        /// read back from cb_failSignalMode by the subscriber.
        /// </summary>
        public event EventHandler<MyEventArgs> FailSignalModeChanged;
        public event EventHandler<MyEventArgs> ModifyECG;
        public event EventHandler<MyEventArgs> ModifyInputDevice;
        public event EventHandler<MyEventArgs> ModifyInstance;
        public event EventHandler<MyEventArgs> ModifyPort;
        /// <summary>
        /// The last event in the list, typed like most others with MyEventArgs.
        /// </summary>
        public event EventHandler<MyEventArgs> StopUpdate;

        #endregion events

        #region inits
        /// <summary>
        /// Runs once when the form is first shown, after the constructor, so the controls it
        /// touches already exist. The steps are layout, then tab order, then analytics, tooltips
        /// and OEM-based visibility.
        /// </summary>
        private void frmExternalDALI_Load(object sender, EventArgs e)
        {
            // The fluorescent and emergency-lighting panels take the LED panel's position, so all
            // three control-gear type panels share one spot. Whichever of them is visible appears
            // there. The panels overlap, so moving only one of them would leave the others visible
            // at their design-time place.
            p_fluorescent.Location = p_ledModules.Location;
            p_emergLights.Location = p_ledModules.Location;
            // Same stacking for instances: the light-sensor panel is placed over the occupancy
            // panel, so the two alternate in one area.
            p_instanceLight.Location = p_instanceOccupancy.Location;
            // Tab order is set for this form only after the panels have been moved, so it is built
            // from the layout the user actually sees.
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();
            // Records a screen view under the form's Name property, once per Load.
            JalvirixAnalytics.TrackScreen(this.Name);
            // Applies the form's own tooltip setup after layout and tab order.
            SetCustomTooltips();
            // Hides the binary-input panel only when the OEM setting is false. When the setting is
            // true, nothing here changes it, and the panel keeps the visibility it had from the
            // designer.
            if (!JalvirixOem.DALIBinaryInputsEnabled)
            {
                p_binaryInputs.Visible = false;
            }
        }

        /// <summary>
        /// Field initializers run before the constructor body, so this color is already set when
        /// the constructor and the control setup run. Its value comes from the OEM settings, not
        /// from a fixed constant.
        /// </summary>
        Color jalvirixGreen = JalvirixOem.CorporativeColor;
        /// <summary>
        /// Takes the number of ports the editor should handle. The value is stored as given, with
        /// no range check, so zero or a negative count is kept unchanged.
        /// </summary>
        public frmExternalDali(int portsCount)
        {
            _portsCount = portsCount;
            // The DaliComm is created before InitializeComponent, so it already exists while the
            // controls are built. It always starts on port A, with the current value of _mComm.
            _daliComm = new DaliComm(_mComm, DaliPortType.A);
            // Builds the designer controls. The Load handler and SetFailsafeEnabled use panels
            // that this call prepares, so nothing that touches controls may come before it.
            InitializeComponent();
        }
        #endregion inits

        /// <summary>
        /// Internal, so only code in the same assembly can call it. It changes one panel's
        /// visibility and nothing else: the checkbox, numeric box and combo box values inside it
        /// are not reset.
        /// </summary>
        internal void SetFailsafeEnabled(bool enabled)
        {
            // A child control of a hidden panel is not displayed, so the whole fail-safe group
            // disappears or reappears at once while its settings keep their current values.
            p_failSafeOperation.Visible = enabled;
        }
    }
}
