/*
 * Shows outgoing and incoming external messages in a dockable window. Callers of WriteInformation
 * append tagged lines to the shared buffer sb under _mutex. The thread started by
 * StartTextBoxPrinter wakes every PAINTTHREAD_TOUT ms and marshals onto the UI thread. There it
 * drains sb into lb_externalInfo when viewing is enabled. The log button mirrors messages into
 * _mLog, and the comms and debug check boxes send command strings through
 * SendCommandRequestWithPrefix.
 */
using QuameTix.Common_classes.Models;
using QuameTix.Forms.Controls;
using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace QuameTix
{
    public partial class frmDiagnosticExternal : DockContent
    {
        /// <summary>
        /// Longest message text kept before truncation; longer text is cut and marked with a
        /// suffix.
        /// </summary>
        private const int MAX_LENGHT_MESSAGE = 800;
        private const int PAINTTHREAD_TOUT = 500;
        public bool logEnabled = false;
        public bool commEnabled = false;
        private Mutex _mutex;
        private JalvirixCommLog _mLog;
        private Color jalvirixGreen = JalvirixOem.CorporativeColor;
        public bool viewEnabled = true;
        public bool autoScroll = true;
        public bool writerEnabled = true;

        /// <summary>
        /// Lines waiting to be drawn, each paired with its direction; it is shared between writers
        /// and the paint thread, so every access holds _mutex.
        /// </summary>
        private List<Tuple<string, MessageCategory>> sb = new List<Tuple<string, MessageCategory>>();

        private static class NativeMethods
        {
            [DllImport("user32.dll", EntryPoint = "SendMessage")]
            public static extern int SendMessage(IntPtr hWnd, UInt32 wMsg, UIntPtr wParam, IntPtr lParam);
        }

        private delegate void SetTextInTextBoxCallback(RichTextBox tb, String text);

        public Thread paintTextBoxThread;
        public bool stopThreadPaintBox;
        public bool paintThreadRunning;

        public event frmMain.SendCommandEventHandler SendCommandRequestWithPrefix;

        /// <summary>
        /// InitializeComponent runs after the mutex exists, so writes during construction can lock
        /// it; _mLog must not be null, since logging calls it without a check.
        /// </summary>
        public frmDiagnosticExternal(JalvirixCommLog mLog)
        {
            _mLog = mLog;
            _mutex = new Mutex();
            InitializeComponent();
        }

        #region [TEXT RICH BOX PAINTER]

        /// <summary>
        /// Invoke blocks this worker until the UI thread has run the lambda, so drawing and
        /// clearing happen on the UI thread while writers on other threads wait on _mutex. If
        /// Invoke fails, for example while the form is closing, the error is logged and the loop
        /// retries after the same delay until stopThreadPaintBox is set.
        /// </summary>
        private void PaintTextBoxThread()
        {
            paintThreadRunning = true;
            while (!stopThreadPaintBox)
            {
                try
                {
                    this.Invoke(new Action(() =>
                    {
                        _mutex.WaitOne();
                        // sb is cleared even when SetTextInTextBox draws nothing, so lines written
                        // while the view is disabled are dropped rather than kept.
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
        /// BeginUpdate and EndUpdate wrap the batch so the list box repaints once per drain rather
        /// than once per line. The auto-scroll box is read on each call, so toggling it affects the
        /// next batch.
        /// </summary>
        private void SetTextInTextBox(List<Tuple<string, MessageCategory>> builder)
        {
            if (viewEnabled && writerEnabled)
            {
                lb_externalInfo.BeginUpdate();

                foreach (Tuple<string, MessageCategory> line in builder)
                {
                    lb_externalInfo.AddNewItemToListBox(line, cb_autoScroll.Checked);
                }

                lb_externalInfo.EndUpdate();
            }
            // writerEnabled is reset after every batch, so clearing it suppresses at most one
            // drain.
            writerEnabled = true;
        }

        #endregion

        #region "[DATA PAINTER]"

        private void frmDiagnosticExternal_Paint(object sender, PaintEventArgs e)
        {
            // The rectangle is shrunk so the one-pixel border stays inside the client area. For a
            // 300x200 client area, the border is drawn as 299x198 starting at 0,0.
            Rectangle borderRect = ClientRectangle;
            borderRect.Height -= 2;
            borderRect.Width -= 1;
            e.Graphics.DrawRectangle(new Pen(Color.FromArgb(10, 108, 20), 1), borderRect);
        }

        #endregion "[DATA PAINTER]"

        #region "[FORM EVENTS - MOUSE]############"

        private void b_dock_MouseEnter(object sender, EventArgs e)
        {
            b_dock.BackColor = Color.White;
            b_dock.BackgroundImage = Resources.Undock_black;
            b_dock.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void b_dock_MouseLeave(object sender, EventArgs e)
        {
            b_dock.BackColor = jalvirixGreen;
            b_dock.BackgroundImage = Resources.Undock;
            b_dock.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void frmDiagnosticExternal_MouseMove(object sender, MouseEventArgs e)
        {
            BringToFront();
        }

        #endregion "[FORM EVENTS - MOUSE]############"

        private void frmDiagnosticExternal_Load(object sender, EventArgs e)
        {
            TabOrderManager tom = new TabOrderManager(this);
            tom.SetTabOrder();
            Icon = JalvirixOem.Icon;
            panel1.BackColor = JalvirixOem.CorporativeColor;
            // DoubleBuffered is protected on controls, so reflection is used to switch it on for
            // the list box and reduce flicker when many lines are added.
            lb_externalInfo.GetType().GetProperty("DoubleBuffered", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(lb_externalInfo, true, null);
            SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
            // An alpha of 0 makes the flat border fully transparent.
            b_log.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            paintTextBoxThread = new Thread(PaintTextBoxThread);
            paintTextBoxThread.Priority = ThreadPriority.Lowest;
            paintTextBoxThread.IsBackground = true;
            
            //Dock button
            b_dock.TabStop = false;
            b_dock.FlatAppearance.BorderColor = Color.FromArgb(0, 255, 255, 255);
            lb_externalInfo.BringToFront();
            lb_externalInfo.Focus();
        }

        private void b_log_Click(object sender, EventArgs e)
        {
            EnableOrDisableLogs(!logEnabled);
        }

        /// <summary>
        /// A marker line is queued as sent text before the state change. Toggling
        /// _mLog.stopLogThread keeps the log writer in step with the button state.
        /// </summary>
        private void EnableOrDisableLogs(bool enable)
        {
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
        /// The hover colours are the inverse of the resting state set by EnableOrDisableLogs, so
        /// the button previews the state a click would switch to.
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
            lb_externalInfo.ClearMessages();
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
        /// AutoCheck is off for this box, so a click does not toggle it by itself. The requested
        /// state is the opposite of the current one, and the box flips only if the handler returns
        /// true. For example, when the box is checked, "COMMS=0" is sent; a true result unchecks
        /// the box and a false result leaves it checked.
        /// </summary>
        private void cb_comms_Click(object sender, EventArgs e)
        {
            bool res = false;
            string command = "";
            if (cb_comms.Checked)
                command = "COMMS=0";
            else
                command = "COMMS=1";
            // This throws if no handler is subscribed to SendCommandRequestWithPrefix.
            res = SendCommandRequestWithPrefix(command, new SendCommandEventArgs());
            cb_comms.Checked = res ? !cb_comms.Checked : cb_comms.Checked;
        }

        /// <summary>
        /// This works like cb_comms_Click, using "DEBUG=0" and "DEBUG=1" on the debug box.
        /// </summary>
        private void cb_debug_Click(object sender, EventArgs e)
        {
            bool res = false;
            string command = "";
            if (cb_debug.Checked)
                command = "DEBUG=0";
            else
                command = "DEBUG=1";
            res = SendCommandRequestWithPrefix(command, new SendCommandEventArgs());
            cb_debug.Checked = res ? !cb_debug.Checked : cb_debug.Checked;
        }

        private void cb_comms_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void cb_debug_CheckedChanged(object sender, EventArgs e)
        {
        }

        //Write
        public void WriteInformation(string s, bool sendText)
        {
            if (logEnabled)
            {
                _mLog.AppendLog(s, LogType.EXTERNAL, !sendText);
            }

            // Se limita tamaño maximo del mensaje para que el procesado y pintado del texto sea más ágil.
            if (s.Length > MAX_LENGHT_MESSAGE)
            {
                // For a 1000-character message, the first 800 characters are kept and " [...]" is
                // appended, giving 806 characters.
                s = s.Substring(0, MAX_LENGHT_MESSAGE);
                s = s + " [...]";
            }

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

        public void EnableLogs()
        {
            cb_comms.Checked = true;
            cb_debug.Checked = true;

            EnableOrDisableLogs(true);
        }

        /// <summary>
        /// The debug box is checked for any nonzero level; for example, 0 unchecks it and 3 checks
        /// it.
        /// </summary>
        public void DisableLogs(bool commsEnabled, int debugLevel)
        {
            cb_comms.Checked = commsEnabled == true ? true : false;
            cb_debug.Checked = debugLevel == 0 ? false : true;
            EnableOrDisableLogs(false);
        }

        public void EnableLogButton()
        {
            cb_enabled.Visible = true;
            b_log.Visible = true;
        }

        internal void DisableLogButton()
        {
            cb_enabled.Visible = false;
            b_log.Visible = false;
        }

        /// <summary>
        /// A fresh background thread is created on each call with stopThreadPaintBox cleared.
        /// Reference to a previously running thread is dropped without stopping it.
        /// </summary>
        internal void StartTextBoxPrinter()
        {
            if (paintTextBoxThread != null && paintTextBoxThread.ThreadState == System.Threading.ThreadState.Running)
            {
                paintTextBoxThread = null;
            }
            stopThreadPaintBox = false;
            paintTextBoxThread = new Thread(PaintTextBoxThread);
            paintTextBoxThread.IsBackground = true;
            paintTextBoxThread.Start();
        }

        /// <summary>
        /// When the window is docked as a document while hidden, it is activated so its tab is
        /// shown.
        /// </summary>
        protected override void OnDockStateChanged(EventArgs e)
        {
            base.OnDockStateChanged(e);
            if (DockState == DockState.Document && !Visible)
            {
                DockHandler.Activate();
            }
        }
    }
}
