using QuameTix.Common;
using System;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// Tools shown above the signals grid: automatic BACnet names, numbering of BACnet instances,
    /// of registers and addresses, of KNX group addresses and of ASCII strings of the selected
    /// signals. The project of the open pair shows the tools it supports
    /// (Project.GetSpecificSignalsHandlers) and handles the events they raise; the numbering
    /// events carry the selected cells of the grid as their first argument.
    /// </summary>
    public class Signals_Tab_Utils : UserControl
    {
        public CheckBox cb_autoBacName;
        public Button b_autoEnumBacInstance;
        public CheckBox cb_autoASCIIString;
        private FlowLayoutPanel flp_tools;
        private readonly DataGridView _signalsGrid;

        /// <summary>
        /// Raised with the check box as sender when automatic BACnet names are switched.
        /// </summary>
        public event EventHandler AutoBacNameEnabledChanged;

        /// <summary>
        /// Raised with the chosen AutoEnumStruct as sender to number the BACnet instances.
        /// </summary>
        public event EventHandler AutoEnumBacInstance;

        /// <summary>
        /// Raised with the chosen AutoEnumStruct as sender to number the registers (or addresses)
        /// of the selected cells.
        /// </summary>
        public event EventHandler<MyEventArgs> AutoEnumRegister;

        /// <summary>
        /// Raised with the chosen KnxAutoEnumStruct as sender to number the group addresses of the
        /// selected cells.
        /// </summary>
        public event EventHandler<MyEventArgs> AutoEnumKNX;

        /// <summary>
        /// Raised with the chosen AsciiAutoEnumStruct as sender to number the ASCII strings of the
        /// selected cells.
        /// </summary>
        public event EventHandler<MyEventArgs> AutoEnumASCII;

        public Signals_Tab_Utils(DataGridView signalsGrid)
        {
            _signalsGrid = signalsGrid;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.flp_tools = new FlowLayoutPanel();
            this.cb_autoBacName = new CheckBox();
            this.b_autoEnumBacInstance = new Button();
            this.cb_autoASCIIString = new CheckBox();
            this.flp_tools.SuspendLayout();
            this.SuspendLayout();

            this.cb_autoBacName.AutoSize = true;
            this.cb_autoBacName.Name = "cb_autoBacName";
            this.cb_autoBacName.Text = "Automatic BACnet names";
            this.cb_autoBacName.CheckedChanged += new EventHandler(this.cb_autoBacName_CheckedChanged);

            this.b_autoEnumBacInstance.AutoSize = true;
            this.b_autoEnumBacInstance.Name = "b_autoEnumBacInstance";
            this.b_autoEnumBacInstance.Text = "Number BACnet instances";
            this.b_autoEnumBacInstance.Click += new EventHandler(this.b_autoEnumBacInstance_Click);

            this.cb_autoASCIIString.AutoSize = true;
            this.cb_autoASCIIString.Name = "cb_autoASCIIString";
            this.cb_autoASCIIString.Text = "Automatic ASCII strings";
            this.cb_autoASCIIString.Visible = false;

            this.flp_tools.AutoSize = true;
            this.flp_tools.Dock = DockStyle.Fill;
            this.flp_tools.Name = "flp_tools";
            this.flp_tools.Controls.Add(this.cb_autoBacName);
            this.flp_tools.Controls.Add(this.b_autoEnumBacInstance);
            this.flp_tools.Controls.Add(this.cb_autoASCIIString);

            this.AutoSize = true;
            this.Name = "Signals_Tab_Utils";
            this.Controls.Add(this.flp_tools);
            this.flp_tools.ResumeLayout(false);
            this.flp_tools.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void cb_autoBacName_CheckedChanged(object sender, EventArgs e)
        {
            AutoBacNameEnabledChanged?.Invoke(cb_autoBacName, e);
        }

        /// <summary>
        /// Numbers the BACnet instances of every signal (the highest instance is 4194302), unless
        /// the numbering is cancelled.
        /// </summary>
        private void b_autoEnumBacInstance_Click(object sender, EventArgs e)
        {
            AutoEnumStruct result = ShowAutoEnum(new AutoEnumStruct() { StartIndex = 0, MaxValue = Protocols.BAC.JalvirixBACnet.MAX_BAC_INSTANCE, ObjectCount = _signalsGrid.Rows.Count });
            if (result != null)
            {
                AutoEnumBacInstance?.Invoke(result, e);
            }
        }

        /// <summary>
        /// Opens the group address numbering for objectsCount selected cells and, unless it is
        /// cancelled, raises AutoEnumKNX with the selected cells of the grid.
        /// </summary>
        public void ApplyKnxEnum(int objectsCount)
        {
            using (frmAutoEnumKNX form = new frmAutoEnumKNX(objectsCount))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    AutoEnumKNX?.Invoke(form.AutoEnumResult, new MyEventArgs(_signalsGrid.SelectedCells));
                }
            }
        }

        /// <summary>
        /// Opens the numbering of registers (or addresses) that autoEnum describes and, unless it
        /// is cancelled, raises AutoEnumRegister with the selected cells of the grid.
        /// </summary>
        public void ApplyAutoEnum(AutoEnumStruct autoEnum)
        {
            AutoEnumStruct result = ShowAutoEnum(autoEnum);
            if (result != null)
            {
                AutoEnumRegister?.Invoke(result, new MyEventArgs(_signalsGrid.SelectedCells));
            }
        }

        /// <summary>
        /// Opens the numbering of the selected ASCII strings (four digits at most) and, unless it
        /// is cancelled, raises AutoEnumASCII with the selected cells of the grid.
        /// </summary>
        public void ApplyAutoEnumASCII()
        {
            AutoEnumStruct result = ShowAutoEnum(new AutoEnumStruct() { StartIndex = 0, MaxValue = 9999, ObjectCount = _signalsGrid.SelectedCells.Count });
            if (result != null)
            {
                AutoEnumASCII?.Invoke(new AsciiAutoEnumStruct() { StartIndex = result.StartIndex, Increment = result.Increment },
                    new MyEventArgs(_signalsGrid.SelectedCells));
            }
        }

        /// <summary>
        /// The numbering chosen in frmAutoEnum, or null when it was cancelled or closed.
        /// </summary>
        private static AutoEnumStruct ShowAutoEnum(AutoEnumStruct autoEnum)
        {
            using (frmAutoEnum form = new frmAutoEnum(autoEnum))
            {
                form.StartPosition = FormStartPosition.CenterParent;
                form.ShowDialog();
                return form.AutoEnumResult.Increment > 0 ? form.AutoEnumResult : null;
            }
        }
    }
}
