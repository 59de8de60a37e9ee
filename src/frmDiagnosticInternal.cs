/*
 * A dockable diagnostic window that gathers message lines from any thread into a shared list and
 * shows them in batches in an owner-drawn list box. WriteInformation trims each line, may pass it
 * to the comm log, and appends it under a mutex with a TX or RX category. A background thread
 * started by StartTextBoxPrinter wakes every 500 ms, moves to the UI thread and flushes the whole
 * list into the list box. The comms and debug checkboxes send a command through the
 * SendCommandRequestWithPrefix event and flip only when the handler returns true.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using QuameTix.Common_classes.Models;
using QuameTix.Forms.Controls;
using QuameTix.Properties;
using MetroFramework.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace QuameTix
{
    public class frmDiagnosticInternal : DockContent
    {
        #region variables

        /// <summary>
        /// Guards sb: WriteInformation appends under it from the caller's thread, and the flush
        /// reads and clears it on the UI thread.
        /// </summary>
        private readonly Mutex _mutex;
        private readonly JalvirixCommLog _mLog;
        public bool logEnabled;
        public bool commEnabled;
        private readonly Color jalvirixGreen = JalvirixOem.CorporativeColor;
        public Thread paintTextBoxThread;
        /// <summary>
        /// When false, flushed batches are not shown but sb is still cleared, so lines written
        /// while the view is off are dropped.
        /// </summary>
        public bool viewEnabled = true;
        public bool autoScroll = true;
        public bool stopThreadPaintBox;
        public bool paintThreadRunning;
        /// <summary>
        /// SetTextInTextBox sets this back to true after every batch, so a false value holds back
        /// at most one batch.
        /// </summary>
        public bool writerEnabled = true;
        /// <summary>
        /// Longer messages are cut to this many characters and get " [...]" appended, so a
        /// 1000-character message is shown as 806 characters.
        /// </summary>
        private const int MAX_LENGHT_MESSAGE = 800;

        protected internal Panel panel1;
        protected internal Button b_log;
        protected internal DiagnosticListBox lb_internalInfo;
        protected internal CheckBox cb_autoScroll;
        protected internal FlowLayoutPanel flowLayoutPanel1;
        protected internal CheckBox cb_comms;
        protected internal CheckBox cb_debug;
        private System.ComponentModel.IContainer components;
        protected internal CheckBox cb_enabled;
        private MetroFramework.Controls.MetroButton b_clear;

        #endregion

        #region Delegados

        private delegate void SetTextInTextBoxCallback(RichTextBox tb, string text, Color textColor);

        /// <summary>
        /// Wait in milliseconds between flushes, also used after a failed flush.
        /// </summary>
        private const int PAINTTHREAD_TOUT = 500;

        #endregion

        private static class NativeMethods
        {
            [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessage")]
            public static extern int SendMessage(IntPtr hWnd, uint wMsg, UIntPtr wParam, IntPtr lParam);
        }

        /// <summary>
        /// The mutex is created before the designer code runs, so WriteInformation can be called as
        /// soon as the form exists.
        /// </summary>
        public frmDiagnosticInternal(JalvirixCommLog mLog)
        {
            _mLog = mLog;
            _mutex = new Mutex();
            InitializeComponent();
        }

        /// <summary>
        /// Runs inside the paint thread's Invoke, so the inner Invoke runs at once on the UI
        /// thread; BeginUpdate/EndUpdate keep the list box from redrawing once per added item.
        /// </summary>
        private void SetTextInTextBox(System.Collections.Generic.List<Tuple<string, MessageCategory>> builder)
        {
            if (viewEnabled && writerEnabled)
                Invoke(new Action(() =>
                {
                    lb_internalInfo.BeginUpdate();
                    foreach (Tuple<string, MessageCategory> t in builder)
                    {
                        lb_internalInfo.AddNewItemToListBox(t, cb_autoScroll.Checked);
                    }
                    lb_internalInfo.EndUpdate();
                }));
            writerEnabled = true;
        }

        /// <summary>
        /// Pending lines not yet shown, each paired with its TX or RX category.
        /// </summary>
        System.Collections.Generic.List<Tuple<string, MessageCategory>> sb = new System.Collections.Generic.List<Tuple<string, MessageCategory>>();

        /// <summary>
        /// The mutex is taken on the UI thread inside Invoke, so writers block only while one batch
        /// is copied. Any exception, such as Invoke failing before the window handle exists, is
        /// logged and the loop goes on after the usual wait. paintThreadRunning is true only while
        /// the loop runs.
        /// </summary>
        private void PaintTextBoxThread()
        {
            paintThreadRunning = true;
            while (!stopThreadPaintBox)
            {
                try
                {
                    Invoke(new Action(() =>
                    {
                        _mutex.WaitOne();
                        // Checking the stop flag here as well drops a batch that arrives after a
                        // stop request.
                        if (sb.Count > 0 && !stopThreadPaintBox)
                        {
                            SetTextInTextBox(sb);
                            sb.Clear();
                        }
                        _mutex.ReleaseMutex();
                    }));
                    Thread.Sleep(PAINTTHREAD_TOUT);
                }
                catch (Exception e)
                {
                    JalvirixLog.WriteError(e);
                    Thread.Sleep(PAINTTHREAD_TOUT);
                }
            }
            paintThreadRunning = false;
        }

        private void frmDiagnosticInternal_Paint(object sender, PaintEventArgs e)
        {
            Rectangle borderRectangle = ClientRectangle;
            // DrawRectangle draws one pixel past the given width and height, so shrinking the
            // rectangle keeps the right and bottom edges inside the client area.
            borderRectangle.Height -= 1;
            borderRectangle.Width -= 2;
            e.Graphics.DrawRectangle(new Pen(Color.FromArgb(10, 108, 20), 1), borderRectangle);
        }

        private void frmDiagnosticInternal_MouseMove(object sender, MouseEventArgs e)
        {
            BringToFront();
        }

        private void frmDiagnosticInternal_Load(object sender, EventArgs e)
        {
            TabOrderManager tabOrder = new TabOrderManager(this);
            tabOrder.SetTabOrder();
            Icon = JalvirixOem.Icon;

            panel1.BackColor = JalvirixOem.CorporativeColor;
            // DoubleBuffered is protected on Control, so it is set through reflection to reduce
            // list box flicker.
            lb_internalInfo.GetType().GetProperty("DoubleBuffered",
                System.Reflection.BindingFlags.NonPublic |
                System.Reflection.BindingFlags.Instance)
            .SetValue(lb_internalInfo, true, null);
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.DoubleBuffer, true);
            // Alpha 0 makes the flat border invisible.
            b_log.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            // This thread is only created here; StartTextBoxPrinter makes and starts a new one.
            paintTextBoxThread = new Thread(PaintTextBoxThread);
            paintTextBoxThread.Priority = ThreadPriority.Lowest;
            paintTextBoxThread.IsBackground = true;
            lb_internalInfo.BringToFront();
            lb_internalInfo.Focus();
        }

        private void b_log_Click(object sender, EventArgs e)
        {
            EnableOrDisableLogs(!logEnabled);
        }

        private void EnableOrDisableLogs(bool enable)
        {
            // The flag is set before the status line is written, so "LOG ENABLED" reaches the comm
            // log and "LOG DISABLED" does not.
            logEnabled = enable;
            if (!logEnabled)
            {
                WriteInformation("----LOG DISABLED----", true);
                b_log.BackColor = jalvirixGreen;
                b_log.BackgroundImage = Resources.log_icon;
                _mLog.stopLogThread = true;
            }
            else
            {
                WriteInformation("----LOG ENABLED----", true);
                b_log.BackColor = Color.White;
                b_log.BackgroundImage = Resources.log_icon_invert;
                _mLog.stopLogThread = false;
            }

            b_log.BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// On hover the button shows the look of the opposite state as a preview; MouseLeave puts
        /// back the look that EnableOrDisableLogs set.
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
                b_log.BackColor = Color.White;
                b_log.BackgroundImage = Resources.log_icon_invert;
            }
            b_log.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void b_log_MouseLeave(object sender, EventArgs e)
        {
            if (!logEnabled)
            {
                b_log.BackColor = jalvirixGreen;
                b_log.BackgroundImage = Resources.log_icon;
            }
            else
            {
                b_log.BackColor = Color.White;
                b_log.BackgroundImage = Resources.log_icon_invert;
            }
            b_log.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void b_clear_Click(object sender, EventArgs e)
        {
            lb_internalInfo.ClearMessages();
        }

        private void cb_enabled_CheckedChanged(object sender, EventArgs e)
        {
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
        /// AutoCheck is off, so a click does not toggle the box; it asks for the opposite state and
        /// flips only on success. Unchecked box: "DEBUG=1" is sent, and if the handler returns true
        /// the box becomes checked.
        /// </summary>
        private void cb_debug_Click(object sender, EventArgs e)
        {
            var result = false;
            var cmd = !cb_debug.Checked ? "DEBUG=1" : "DEBUG=0";

            result = SendCommandRequestWithPrefix.Invoke(cmd, new SendCommandEventArgs());

            // The SendCommandEventArgs instance is not read back; only the handler's return value
            // decides.
            cb_debug.Checked = result ? !cb_debug.Checked : cb_debug.Checked;

        }

        private void cb_comms_Click(object sender, EventArgs e)
        {
            var result = false;
            var cmd = !cb_comms.Checked ? "COMMS=1" : "COMMS=0";

            result = SendCommandRequestWithPrefix.Invoke(cmd, new SendCommandEventArgs());

            cb_comms.Checked = result ? !cb_comms.Checked : cb_comms.Checked;

        }


        public event frmMain.SendCommandEventHandler SendCommandRequestWithPrefix;

        private void cb_comms_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cb_debug_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Kept in step with the checkbox, though SetTextInTextBox reads cb_autoScroll.Checked
        /// directly.
        /// </summary>
        private void cb_autoScroll_CheckedChanged(object sender, EventArgs e)
        {
            if (cb_autoScroll.Checked)
            {
                autoScroll = true;
            }
            else
            {
                autoScroll = false;
            }
        }

        /// <summary>
        /// May be called from any thread. The comm log gets the full text before trimming, with the
        /// third argument the inverse of sendText. sendText true files the line as MSG_TX and false
        /// as MSG_RX. It shows up at the next flush.
        /// </summary>
        public void WriteInformation(string s, bool sendText)
        {
            if (logEnabled)
            {
                _mLog.AppendLog(s, LogType.INTERNAL, !sendText);
            }
            if (s.Length > MAX_LENGHT_MESSAGE)
            { //Cortar mensaje largo
                s = s.Substring(0, MAX_LENGHT_MESSAGE);
                s += " [...]";
            }
            _mutex.WaitOne();
            if (sendText)
            {
                sb.Add(new System.Tuple<string, MessageCategory>(s, MessageCategory.MSG_TX));
            }
            else
            {
                sb.Add(new System.Tuple<string, MessageCategory>(s, MessageCategory.MSG_RX));
            }
            _mutex.ReleaseMutex();

        }

        /// <summary>
        /// Sets the boxes directly, without sending DEBUG or COMMS commands, since the
        /// CheckedChanged handlers are empty.
        /// </summary>
        public void EnableLogs()
        {
            cb_comms.Checked = true;
            cb_debug.Checked = true;
            EnableOrDisableLogs(true);
        }

        public void DisableLogs(bool commsEnabled, int debugLevel)
        {
            cb_comms.Checked = false;
            cb_debug.Checked = false;
            EnableOrDisableLogs(false);
        }

        /// <summary>
        /// Shows the view checkbox and the log button together.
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

        /// <summary>
        /// Clears the stop flag and starts a fresh background thread each call; the field then
        /// refers to the new thread.
        /// </summary>
        public void StartTextBoxPrinter()
        {
            if (paintTextBoxThread != null && paintTextBoxThread.ThreadState == ThreadState.Running)
                paintTextBoxThread = null;
            stopThreadPaintBox = false;
            paintTextBoxThread = new Thread(PaintTextBoxThread);
            paintTextBoxThread.IsBackground = true;
            paintTextBoxThread.Start();
        }

        protected override void OnDockStateChanged(EventArgs e)
        {
            base.OnDockStateChanged(e);
            // A document-docked window that is hidden is activated so its tab is shown.
            if (this.DockState == DockState.Document && (!this.Visible))
            {
                DockHandler.Activate();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// cb_comms and cb_debug have AutoCheck off so their state changes only through the command
        /// handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDiagnosticInternal));
            this.panel1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.b_clear = new MetroFramework.Controls.MetroButton();
            this.cb_enabled = new System.Windows.Forms.CheckBox();
            this.cb_comms = new System.Windows.Forms.CheckBox();
            this.cb_debug = new System.Windows.Forms.CheckBox();
            this.cb_autoScroll = new System.Windows.Forms.CheckBox();
            this.b_log = new System.Windows.Forms.Button();
            this.lb_internalInfo = new QuameTix.Forms.Controls.DiagnosticListBox();
            this.panel1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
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
            this.b_clear.Name = "b_clear";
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
            // lb_internalInfo
            // 
            resources.ApplyResources(this.lb_internalInfo, "lb_internalInfo");
            this.lb_internalInfo.BackColor = System.Drawing.Color.White;
            this.lb_internalInfo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lb_internalInfo.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lb_internalInfo.Name = "lb_internalInfo";
            this.lb_internalInfo.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            // 
            // frmDiagnosticInternal
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            resources.ApplyResources(this, "$this");
            this.ControlBox = false;
            this.Controls.Add(this.lb_internalInfo);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDiagnosticInternal";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Load += new System.EventHandler(this.frmDiagnosticInternal_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmDiagnosticInternal_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.frmDiagnosticInternal_MouseMove);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }


    /// <summary>
    /// Carries a Result flag; the parameterless constructor leaves it false.
    /// </summary>
    public class SendCommandEventArgs : EventArgs
    {
        public bool Result
        {
            get;
            set;
        }

        public SendCommandEventArgs(bool result)
        {
            Result = result;
        }
        public SendCommandEventArgs()
        {

        }
    }
}
