/*
 * Implements a dockable console window that shows sent and received messages in an owner-drawn
 * list box and lets the user type and send commands. Any thread calls WriteInformation, which
 * truncates each message, tags it as TX or RX and queues it in a list guarded by a mutex. A
 * background thread started by StartTextBoxPrinter wakes every 100 ms, moves onto the UI thread,
 * and under the same mutex flushes the queue into the list box and then clears it. A sent command
 * is raised through SendInfoCallback and then recorded, most recent first, in a static history and
 * in the combo box below its two preset entries. Turning logging on or off forwards messages to
 * the JalvirixCommLog and sets its stop flag.
 */
#region
using QuameTix.Common_classes.Models;
using QuameTix.Forms.Controls;
using QuameTix.Properties;
using MetroFramework;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
#endregion

namespace QuameTix
{
    public class frmDiagnosticConsole : WeifenLuo.WinFormsUI.Docking.DockContent
    {
        #region Global variables
        /// <summary>
        /// Longer messages are cut to 800 characters and get " [...]" appended. For example, a
        /// 1000-character message is shown as 806 characters.
        /// </summary>
        private const int MAX_LENGHT_MESSAGE = 800;
        /// <summary>
        /// Caps the combo box at 10 items, counting the two preset items at indexes 0 and 1. The
        /// static history keeps MAX_COMMANDS - 2 = 8 entries.
        /// </summary>
        private const int MAX_COMMANDS = 10;
        /// <summary>
        /// Pause in milliseconds between queue flushes, and also after an exception in the paint
        /// loop.
        /// </summary>
        private const int PAINTTHREAD_TOUT = 100;
        Color jalvirixGreen = JalvirixOem.CorporativeColor;
        /// <summary>
        /// Log sink: receives each message while logEnabled is true, and has its stopLogThread and
        /// autoLogInitialized set when logging is toggled.
        /// </summary>
        private JalvirixCommLog _mLog;
        public bool autoScroll = true;
        public bool logEnabled = false;
        public bool viewEnabled = true;
        public bool writerEnabled = true;
        /// <summary>
        /// Guards sb between WriteInformation, which may run on any thread, and the flush that
        /// PaintTextBoxThread runs on the UI thread. Each side waits and releases on the same
        /// thread.
        /// </summary>
        private Mutex _mutex;
        public Thread paintTextBoxThread;
        /// <summary>
        /// Messages queued but not yet shown, each paired with its TX/RX category. WriteInformation
        /// appends to it and PaintTextBoxThread drains it.
        /// </summary>
        List<Tuple<string, MessageCategory>> sb = new List<Tuple<string, MessageCategory>>();
        /// <summary>
        /// Setting this to true ends the PaintTextBoxThread loop after its current iteration.
        /// paintThreadRunning reports whether that loop is active.
        /// </summary>
        public bool stopThreadPaintBox = false;
        public bool paintThreadRunning = false;
        protected internal System.Windows.Forms.ComboBox cb_consoleText;
        protected internal System.Windows.Forms.Button b_log;
        protected internal QuameTix.Forms.Controls.DiagnosticListBox lb_consoleInfo;
        protected internal System.Windows.Forms.CheckBox cb_autoScroll;
        protected internal System.Windows.Forms.Panel panel2;
        protected internal System.Windows.Forms.Panel panel1;
        protected internal System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        #endregion

        #region Delegate definition
        private delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);
        private delegate void SetTextInTextBoxCallback(RichTextBox tb, string text, Color textColor);
        private delegate void SetCommandToComboBoxCallback(ComboBox cb, string comand);
        private delegate void AddRangeToComboBoxCallback(ComboBox cb, List<string> list);
        #endregion

        #region External methods
        private static class NativeMethods
        {
            [DllImport("user32.dll")]
            public static extern int SendMessage(IntPtr hWnd, uint wMsg, UIntPtr wParam, IntPtr lParam);
        }
        #endregion

        #region Custom Events
        public event EventHandler SendInfoCallback;
        #endregion

        #region Common methods
        /// <summary>
        /// When called from a thread other than the control's, re-invokes itself with the same
        /// arguments on the UI thread and returns. The property setters therefore only run on the
        /// UI thread.
        /// </summary>
        void SetControlProperties(Control ctrl, Color backColor, bool enabled, bool visible)
        {
            if (ctrl.InvokeRequired)
            {
                SetControlPropertiesCallback d = new SetControlPropertiesCallback(SetControlProperties);
                this.Invoke(d, new object[] { ctrl, backColor, enabled, visible });
                return;
            }

            ctrl.BackColor = backColor;
            ctrl.Enabled = enabled;
            ctrl.Visible = visible;

        }

        /// <summary>
        /// Runs on the UI thread inside the paint loop's Invoke, where Invoke executes the delegate
        /// directly. BeginUpdate/EndUpdate make the list box redraw once per batch instead of once
        /// per item. When viewing is off, nothing is added, and the batch is lost because the
        /// caller clears sb afterwards.
        /// </summary>
        private void SetTextInTextBox(List<Tuple<string, MessageCategory>> builder)
        {
            if (viewEnabled && writerEnabled)
            {
                this.Invoke(new Action(() =>
                {
                    lb_consoleInfo.BeginUpdate();
                    foreach (var items in builder)
                    {
                        lb_consoleInfo.AddNewItemToListBox(items, cb_autoScroll.Checked);
                    }
                    lb_consoleInfo.EndUpdate();

                }));
            }

            writerEnabled = true;
        }

        private void SetCommandToComboBox(ComboBox cb, string command)
        {
            if (cb.InvokeRequired)
            {
                SetCommandToComboBoxCallback d = new SetCommandToComboBoxCallback(SetCommandToComboBox);
                this.Invoke(d, new object[] { cb, command });
                return;
            }
            
            // Preset commands and empty text are never added. Index 2 keeps new entries just below
            // the two preset items.
            if (CheckAddItem(command))
            {
                // A repeated command is moved to index 2 rather than duplicated, so the count does
                // not change.
                if (cb.Items.Contains(command))
                {
                    cb.Items.Remove(command);
                    cb.Items.Insert(2, command);
                }
                else
                {
                    cb.Items.Insert(2, command);
                    // Keeps at most 10 items. With 10 present, an insert makes 11, and
                    // RemoveAt(10) drops the oldest entry at the end.
                    if (cb.Items.Count > MAX_COMMANDS)
                    {
                        cb.Items.RemoveAt(MAX_COMMANDS);
                    }
                }
            }
        }

        /// <summary>
        /// Appends after the existing items, so restored history lands below the two preset
        /// entries.
        /// </summary>
        private void AddRangeToComboBox(ComboBox cb, List<string> list)
        {
            if (cb.InvokeRequired)
            {
                AddRangeToComboBoxCallback d = new AddRangeToComboBoxCallback(AddRangeToComboBox);
                this.Invoke(d, new object[] { cb, list });
                return;
            }
            cb.Items.AddRange(list.ToArray());
        }
        #endregion

        #region Window events
        private void frmDiagnosticConsole_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrderManager = new TabOrderManager(this);
            tabOrderManager.SetTabOrder();
            panel1.BackColor = JalvirixOem.CorporativeColor;
            // DoubleBuffered is a protected Control property, so reflection is used to turn it on
            // and reduce flicker while batches are redrawn.
            PropertyInfo aProp = lb_consoleInfo.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance);
            aProp.SetValue(lb_consoleInfo, true, null);
            Icon = JalvirixOem.Icon;
            b_log.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(0, 255, 255, 255);
            lb_consoleInfo.BringToFront();
            lb_consoleInfo.Focus();
            lb_consoleInfo.DrawMode = DrawMode.OwnerDrawFixed;
            // The history is static, so commands saved by an earlier console instance in the same
            // process are restored here.
            if(HistoryCommands != null)
            AddRangeToComboBox(cb_consoleText, HistoryCommands);
        }
        /// <summary>
        /// The mutex is created before anything can call WriteInformation. Messages only appear on
        /// screen after StartTextBoxPrinter has been called.
        /// </summary>
        public frmDiagnosticConsole(JalvirixCommLog mLog)
        {
            _mLog = mLog;
            _mutex = new Mutex();
            InitializeComponent();
            this.Text = "Console";
        }
        /// <summary>
        /// Each iteration blocks on Invoke until the UI thread has flushed the queue, then sleeps.
        /// Any exception, for example from Invoke before the window handle exists or after
        /// disposal, is logged, and the loop continues after the same pause.
        /// </summary>
        private void PaintTextBoxThread()
        {
            paintThreadRunning = true;
            while (stopThreadPaintBox == false)
            {
                try
                {
                    this.Invoke(new Action(() =>
                    {
                        _mutex.WaitOne();
                        // Checks the stop flag again because a stop may be requested while this
                        // delegate waits for the UI thread.
                        if (sb.Count > 0 && !stopThreadPaintBox)
                        {
                            SetTextInTextBox(sb);
                            sb.Clear();
                        }
                        _mutex.ReleaseMutex();
                    }));
                    Thread.Sleep(PAINTTHREAD_TOUT);
                }
                catch (Exception ex)
                {
                    JalvirixLog.WriteError(ex);
                    Thread.Sleep(PAINTTHREAD_TOUT);
                }
            }
            paintThreadRunning = false;
        }
        /// <summary>
        /// Shared by every instance; it stays null until the first command is saved.
        /// </summary>
        private static List<string> _historyCommands;
        public static List<string> HistoryCommands { get => _historyCommands; set => _historyCommands = value; }

        /// <summary>
        /// Raises SendInfoCallback with the command text as the sender, then records the command in
        /// the history and in the combo box.
        /// </summary>
        private void b_send_Click(object sender, EventArgs e)
        {
            SendInfoCallback(cb_consoleText.Text, e);
            SaveCommandToList(cb_consoleText.Text);
            SetCommandToComboBox(cb_consoleText, cb_consoleText.Text);
        }

        /// <summary>
        /// Keeps the history most recent first, with no duplicates and at most 8 entries. With 8
        /// stored, a new command inserted at index 0 makes 9, and RemoveAt(8) drops the oldest.
        /// </summary>
        private void SaveCommandToList(string command)
        {
            if (CheckAddItem(command))
            {
                if (HistoryCommands == null)
                {
                    HistoryCommands = new List<string>();
                }

                if (HistoryCommands.Contains(command))
                {
                    HistoryCommands.Remove(command);
                    HistoryCommands.Insert(0, command);
                }
                else
                {                    
                    HistoryCommands.Insert(0, command);
                    if (HistoryCommands.Count > (MAX_COMMANDS - 2))
                    {
                        HistoryCommands.RemoveAt(MAX_COMMANDS - 2);
                    }
                }
            }
        }

        /// <summary>
        /// Checks whether the command may be added to the history.
        /// </summary>
        /// <param name="command">Command to check</param>
        /// <returns>True if not equals to default commands</returns>
        private bool CheckAddItem(string command)
        {
            return !string.IsNullOrEmpty(command) && command != "INFO?" && command != "RESET!";
        }

        private void frmDiagnosticConsole_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set, so the form sees Enter even while the combo box has focus. The
            // same steps as the send button follow.
            switch (e.KeyCode)
            {
                case Keys.Enter:
                    SendInfoCallback(cb_consoleText.Text, e);
                    SaveCommandToList(cb_consoleText.Text);
                    SetCommandToComboBox(cb_consoleText, cb_consoleText.Text);
                    break;
                default:
                    break;
            }

        }

        private void frmDiagnosticConsole_MouseMove(object sender, MouseEventArgs e)
        {
            this.BringToFront();
        }
        /// <summary>
        /// While the mouse hovers, the button shows the opposite of its resting look: green when
        /// logging is on, white when it is off. MouseLeave restores the resting look.
        /// </summary>
        private void b_log_MouseEnter(object sender, EventArgs e)
        {
            if (logEnabled)
            {
                b_log.BackColor = jalvirixGreen;
                b_log.BackgroundImage = Resources.log_icon;
            }
            else
            {
                b_log.BackColor = System.Drawing.Color.White;
                b_log.BackgroundImage = Resources.log_icon_invert;
            }
            b_log.BackgroundImageLayout = ImageLayout.Stretch;

        }
        private void b_log_Click(object sender, EventArgs e)
        {
            EnableOrDisableLogs(!logEnabled);
        }
        /// <summary>
        /// The flag is set before the marker is written. As a result, "LOG DISABLED" appears only
        /// on screen, while "LOG ENABLED" is also passed to _mLog. Enabling also clears the log's
        /// stop flag and restamps autoLogInitialized with the current time.
        /// </summary>
        private void EnableOrDisableLogs(bool enable)
        {
            logEnabled = enable;
            if (logEnabled == false)
            {
                WriteInformation("----LOG DISABLED----", true);
                b_log.BackColor = jalvirixGreen;
                b_log.BackgroundImage = Resources.log_icon;
                _mLog.stopLogThread = true;
            }
            else
            {
                WriteInformation("----LOG ENABLED----", true);
                b_log.BackColor = System.Drawing.Color.White;
                b_log.BackgroundImage = Resources.log_icon_invert;
                _mLog.stopLogThread = false; //Reenanble log String adding
                _mLog.autoLogInitialized = DateTime.Now;
                _mLog.autoLogInitialized = DateTime.Now;
            }
            b_log.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void b_log_MouseLeave(object sender, EventArgs e)
        {
            if (logEnabled == false)
            {
                b_log.BackColor = jalvirixGreen;
                b_log.BackgroundImage = Resources.log_icon;
            }
            else
            {
                b_log.BackColor = System.Drawing.Color.White;
                b_log.BackgroundImage = Resources.log_icon_invert;
            }
            b_log.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void b_clear_Click(object sender, EventArgs e)
        {
            lb_consoleInfo.ClearMessages();
        }
        private bool _fromInsideautoscrollchanged;
        private void cb_autoScroll_CheckedChanged(object sender, EventArgs e)
        {
            if (_fromInsideautoscrollchanged)
            {
                _fromInsideautoscrollchanged = false;
            }
        }
        #endregion

        #region Others events
        /// <summary>
        /// Clears the stop flag and starts a new loop thread. It is a background thread, so it does
        /// not keep the process alive once foreground threads end.
        /// </summary>
        public void StartTextBoxPrinter()
        {
            if (paintTextBoxThread != null && paintTextBoxThread.ThreadState == ThreadState.Running)
            {
                paintTextBoxThread = null;
            }
            stopThreadPaintBox = false;
            paintTextBoxThread = new Thread(PaintTextBoxThread);
            paintTextBoxThread.IsBackground = true;
            paintTextBoxThread.Start();
        }

        /// <summary>
        /// Can be called from any thread because SetControlProperties moves the change onto the UI
        /// thread. The controls stay visible but greyed out.
        /// </summary>
        public void DisableButtons()
        {
            SetControlProperties(b_send, b_send.BackColor, false, true);
            SetControlProperties(cb_consoleText, cb_consoleText.BackColor, false, true);
        }

        private void cb_enabled_CheckedChanged(object sender, EventArgs e)
        {
            // While unchecked, flushed messages are discarded instead of shown.
            if (cb_enabled.Checked)
            {
                viewEnabled = true;
            }
            else
            {
                viewEnabled = false;
            }
        }

        /// <summary>
        /// Write a message info.
        /// </summary>
        /// <param name="s">Message</param>
        /// <param name="sendText">True send text</param>
        public void WriteInformation(string s, Boolean sendText)
        {
            // The log receives the full message before truncation. Its third argument is true for
            // received messages.
            if (logEnabled == true)
            {
                _mLog.AppendLog(s, LogType.CONSOLE, !sendText);
            }

            if (s.Length > MAX_LENGHT_MESSAGE)
            {
                s = s.Substring(0, MAX_LENGHT_MESSAGE);
                s = s + " [...]";
            }
            // Holds the mutex only for the append, so a caller waits no longer than a flush in
            // progress.
            _mutex.WaitOne();
            if (sendText)
            {
                sb.Add(new Tuple<string, MessageCategory>(s, MessageCategory.MSG_TX));
            }
            else
            {

                sb.Add(new Tuple<string, MessageCategory>(s, MessageCategory.MSG_RX));
            }
            _mutex.ReleaseMutex();
        }
        public void EnableButtons()
        {
            SetControlProperties(b_send, b_send.BackColor, true, true);
            SetControlProperties(cb_consoleText, cb_consoleText.BackColor, true, true);
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Public entry points that reuse the toggle logic, including the marker message and the
        /// button styling.
        /// </summary>
        public void EnableLogs()
        {
            EnableOrDisableLogs(true);
        }
        public void DisableLogs()
        {
            EnableOrDisableLogs(false);
        }
        /// <summary>
        /// Shows or hides the view checkbox and the log button together.
        /// </summary>
        public void EnableLogButton()
        {
            cb_enabled.Visible = true;
            b_log.Visible = true;
        }

        public void DisableLogButton()
        {
            cb_enabled.Visible = false;
            b_log.Visible = false;
        }
        #endregion

        #region Window docking
        /// <summary>
        /// When the window is docked as a document while hidden, activating it brings it into view.
        /// </summary>
        protected override void OnDockStateChanged(EventArgs e)
        {
            base.OnDockStateChanged(e);
            if (DockState == WeifenLuo.WinFormsUI.Docking.DockState.Document && !this.Visible) { this.DockHandler.Activate(); }
        }
        #endregion

        #region Sorting methods
        void FilterContent(string text)
        {
        }

        void ApplyListBoxConfigChange(int property)
        {
        }

        int aa = 0;

        /// <summary>
        /// Cycles aa through 1, 2, 3 and back to 1, passing each value on.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            aa++;
            if (aa > 3)
            {
                aa = 1;
            }
            ApplyListBoxConfigChange(aa);
        }
        #endregion
        private MetroFramework.Controls.MetroButton b_send;
        private MetroFramework.Controls.MetroButton b_clear;
        private MetroFramework.Controls.MetroButton metroButton1;
        private System.ComponentModel.IContainer components;
        private ContextMenuStrip contextMenuStrip1;
        protected internal System.Windows.Forms.CheckBox cb_enabled;

        /// <summary>
        /// Disposes the designer's component container, which owns contextMenuStrip1, before the
        /// base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Builds the layout. The combo box starts with two preset items taken from resources,
        /// metroButton1 shares the clear handler, and KeyPreview routes keys to
        /// frmDiagnosticConsole_KeyDown.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiagnosticConsole));
            this.cb_consoleText = new System.Windows.Forms.ComboBox();
            this.b_log = new System.Windows.Forms.Button();
            this.lb_consoleInfo = new QuameTix.Forms.Controls.DiagnosticListBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.b_send = new MetroFramework.Controls.MetroButton();
            this.cb_autoScroll = new System.Windows.Forms.CheckBox();
            this.b_clear = new MetroFramework.Controls.MetroButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.cb_enabled = new System.Windows.Forms.CheckBox();
            this.metroButton1 = new MetroFramework.Controls.MetroButton();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // cb_consoleText
            // 
            resources.ApplyResources(this.cb_consoleText, "cb_consoleText");
            this.cb_consoleText.FormattingEnabled = true;
            this.cb_consoleText.Items.AddRange(new object[] {
            resources.GetString("cb_consoleText.Items"),
            resources.GetString("cb_consoleText.Items1")});
            this.cb_consoleText.Name = "cb_consoleText";
            // 
            // b_log
            // 
            resources.ApplyResources(this.b_log, "b_log");
            this.b_log.BackColor = System.Drawing.Color.Transparent;
            this.b_log.BackgroundImage = global::QuameTix.Properties.Resources.log_icon;
            this.b_log.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.b_log.FlatAppearance.BorderSize = 0;
            this.b_log.Name = "b_log";
            this.b_log.UseVisualStyleBackColor = false;
            this.b_log.Click += new System.EventHandler(this.b_log_Click);
            this.b_log.MouseEnter += new System.EventHandler(this.b_log_MouseEnter);
            this.b_log.MouseLeave += new System.EventHandler(this.b_log_MouseLeave);
            // 
            // lb_consoleInfo
            // 
            resources.ApplyResources(this.lb_consoleInfo, "lb_consoleInfo");
            this.lb_consoleInfo.BackColor = System.Drawing.Color.White;
            this.lb_consoleInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lb_consoleInfo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lb_consoleInfo.Name = "lb_consoleInfo";
            this.lb_consoleInfo.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
              // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.panel2.Controls.Add(this.cb_consoleText);
            this.panel2.Controls.Add(this.b_send);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // b_send
            // 
            this.b_send.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(128)))), ((int)(((byte)(126)))));
            resources.ApplyResources(this.b_send, "b_send");
            this.b_send.ForeColor = System.Drawing.Color.White;
            this.b_send.Name = "b_send";
            this.b_send.UseSelectable = true;
            this.b_send.UseVisualStyleBackColor = false;
            this.b_send.Click += new System.EventHandler(this.b_send_Click);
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
            // b_clear
            // 
            this.b_clear.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(128)))), ((int)(((byte)(126)))));
            this.b_clear.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.b_clear, "b_clear");
            this.b_clear.Name = "b_clear";
            this.b_clear.UseSelectable = true;
            this.b_clear.UseVisualStyleBackColor = false;
            this.b_clear.Click += new System.EventHandler(this.b_clear_Click);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(20)))), ((int)(((byte)(80)))), ((int)(((byte)(179)))));
            this.panel1.Controls.Add(this.flowLayoutPanel1);
            this.panel1.Controls.Add(this.b_log);
            this.panel1.Name = "panel1";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.b_clear);
            this.flowLayoutPanel1.Controls.Add(this.cb_enabled);
            this.flowLayoutPanel1.Controls.Add(this.cb_autoScroll);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // cb_enabled
            // 
            resources.ApplyResources(this.cb_enabled, "cb_enabled");
            this.cb_enabled.ForeColor = System.Drawing.Color.White;
            this.cb_enabled.Name = "cb_enabled";
            this.cb_enabled.UseVisualStyleBackColor = true;
            this.cb_enabled.CheckedChanged += new System.EventHandler(this.cb_enabled_CheckedChanged);
            // 
            // metroButton1
            // 
            this.metroButton1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(13)))), ((int)(((byte)(128)))), ((int)(((byte)(126)))));
            this.metroButton1.ForeColor = System.Drawing.Color.White;
            resources.ApplyResources(this.metroButton1, "metroButton1");
            this.metroButton1.Name = "metroButton1";
            this.metroButton1.UseSelectable = true;
            this.metroButton1.UseVisualStyleBackColor = false;
            this.metroButton1.Click += new System.EventHandler(this.b_clear_Click);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.ImageScalingSize = new System.Drawing.Size(24, 24);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // frmDiagnosticConsole
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.lb_consoleInfo);
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDiagnosticConsole";
            this.Load += new System.EventHandler(this.frmDiagnosticConsole_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmDiagnosticConsole_KeyDown);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDiagnosticConsole_MouseMove);
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
    }

}
