using QuameTix.Common;
using QuameTix.JalvirixUtils;
using QuameTix.Projects;
using JalvirixComm;
using MetroFramework;
using MetroFramework.Components;
using MetroFramework.Controls;
using MetroFramework.Forms;
using Newtonsoft.Json;
using Ookii.Dialogs;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Timers;
using System.Windows.Forms;
using System.Xml.Schema;
using WeifenLuo.WinFormsUI.Docking;
using DropDownControls;
using System.ServiceModel.Syndication;
using System.Xml.Serialization;

namespace QuameTix
{
    public partial class frmMain : MetroForm
    {
        private enum AppMode
        {
            IDLE,
            SENDING,
            RECEIVING,
            IDLE_SENDING,
            IDLE_RECEIVING,
            CONVERTING,
            LOADING_PROJECT,
            SHOWING_NEWS
        }

        // Function called when selecting one TAB of the control. The control of the TAB selected
        // changes its visual representation. The rest of controls remains hidden.
        private void ct_configControlTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mProject == null) return;

            switch (ct_sendReceiveTab.SelectedIndex)
            {
                case 1:
                    string internalTab = "CFG_INTERNAL_" + IntesisProtocols.GetProtocolShortName(mProject._internalProtocol).ToUpper();
                    break;
                case 2:
                    string externalTab = "CFG_EXTERNAL_" + IntesisProtocols.GetProtocolShortName(mProject._externalProtocol).ToUpper();
                    break;
                case 3:
                    string extraTab = "CFG_EXTRA_" + IntesisProtocols.GetProtocolShortName(mProject.ExtraProtocol).ToUpper();
                    break;
            }

            if (!string.IsNullOrEmpty(this.ct_configControlTab.SelectedTab.Text)) JalvirixAnalytics.TrackTabClicked(this.ct_configControlTab.SelectedTab.Text);
        }

        private void ct_sendReceiveTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = null;
            switch (this.ct_sendReceiveTab.SelectedIndex)
            {
                case 0: name = "SEND";
                    break;
                case 1: name = "RECEIVE";
                    break;

            }


            if (!string.IsNullOrEmpty(name)) JalvirixAnalytics.TrackTabClicked(name);
        }

        private void customTabControlLeft1_MouseLeave(object sender, EventArgs e)
        {
            this.ct_configControlTab.Refresh();
        }

        /// <summary>
        /// Each entry of JalvirixOem.LanguagesSupported, split on ';', is a menu index and not a
        /// culture code; "0;2" shows the first and third language items. A non-numeric entry makes
        /// Convert.ToInt32 throw, and an index past the end of DropDownItems throws as well.
        /// </summary>
        private void SetLanguages()
        {
            // Check which languages are supported and make them visible
            string optionString = JalvirixOem.LanguagesSupported;
            List<string> options = optionString.Split(';').ToList();
            // Split never returns null, so this check never fails; an empty string still yields
            // one empty entry, and Convert.ToInt32 throws on it.
            if (options != null)
            {
                foreach (var s in options)
                {
                    int id = Convert.ToInt32(s);
                    languageToolStripMenuItem.DropDownItems[id].Visible = true;
                }
            }
        }

        /// <summary>
        /// Only sets the check image on the item for the stored language; no other item's image is
        /// cleared here, so this is meant to run once against freshly built menu items. Any code
        /// not listed falls back to marking English.
        /// </summary>
        private void SetLanguageCheck(string language)
        {
            switch (language)
            {
                case "es":
                    // idioma activo
                    españolToolStripMenuItem.Image = (Image)IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.check_INTESIS, true);
                    break;
                case "en":
                    // idioma activo
                    englishToolStripMenuItem.Image = (Image)IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.check_INTESIS, true);
                    break;
                case "zh":
                    // idioma activo
                    chineseToolStripMenuItem.Image = (Image)IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.check_INTESIS, true);
                    break;
                case "ru":
                    // idioma activo
                    rusoToolStripMenuItem.Image = (Image)IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.check_INTESIS, true);
                    break;
                case "de":
                    // idioma activo
                    alemanToolStripMenuItem.Image = (Image)IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.check_INTESIS, true);
                    break;
                case "fr":
                    // idioma activo
                    francesToolStripMenuItem.Image = (Image)IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.check_INTESIS, true);
                    break;
                case "pl":
                    // idioma activo
                    polacoToolStripMenuItem.Image = (Image)IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.check_INTESIS, true);
                    break;
                default:
                    // idioma activo
                    englishToolStripMenuItem.Image = (Image)IntesisImages.ConvertImageByOem(QuameTix.Properties.Resources.check_INTESIS, true);
                    break;
            }
        }

        /// <summary>
        /// Picking the language already stored does nothing, with no culture change and no restart
        /// message. The comparison uses the same "en" default as LoadLanguageOnInit, so choosing
        /// English on a clean configuration is also a no-op.
        /// </summary>
        private void ChangeLanguage(string language)
        {
            try
            {
                if (language != mConfig.GetConfigParam("Language", "en", "SW"))
                {
                    switch (language)
                    {
                        case "es":
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("es");
                            break;
                        case "en":
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                            break;
                        case "zh":
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh");
                            break;
                        case "ru":
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru");
                            break;
                        case "de":
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("de");
                            break;
                        case "fr":
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr");
                            break;
                        case "pl":
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl");
                            break;
                        default:
                            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                            break;
                    }

                    // Copying the culture into the process-wide defaults makes threads created
                    // after this point use it too; setting it on the current thread alone would
                    // leave worker threads in the old language.
                    CultureInfo.DefaultThreadCurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    // The formatting culture is taken from the UI culture, so dates and numbers
                    // also follow the chosen language. A neutral culture such as "de" as
                    // CurrentCulture can throw on .NET Framework, which the catch below would log
                    // while the setting stays unsaved.
                    CultureInfo.DefaultThreadCurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

                    // The choice is saved before the message, and already-built forms keep their
                    // old text until a restart, which is why the message asks for one.
                    mConfig.SaveConfigParam("Language", language, "SW");

                    // Mensaje de reinicio de la aplicación
                    MetroMessageBox.Show(this, Properties.Resources.message_restartRequired, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError($"Unable to change language. Error info: {ex.Message}");
            }
        }

        /// <summary>
        /// Applies the stored language at startup; unknown codes fall back to English, as in
        /// ChangeLanguage. This should run before controls load their localized resources, or they
        /// keep the previous culture.
        /// </summary>
        private void LoadLanguageOnInit()
        {
            try
            {
                string language = mConfig.GetConfigParam("Language", "en", "SW");

                switch (language)
                {
                    case "es":
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("es");
                        break;
                    case "en":
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                        break;
                    case "zh":
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("zh");
                        break;
                    case "ru":
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru");
                        break;
                    case "de":
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("de");
                        break;
                    case "fr":
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("fr");
                        break;
                    case "pl":
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("pl");
                        break;
                    default:
                        System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
                        break;
                }

                CultureInfo.DefaultThreadCurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                CultureInfo.DefaultThreadCurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError($"Unable to set language. Error info: {e.Message}");
                // The fallback resets only the current thread's UI culture; the process-wide
                // defaults are left as they were at the moment of failure.
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            }
        }

        // Sends a string to the device. It also updates the compatibility trace form.
        private void SendStringToDevice(string s)
        {
            Exception error = null;

            try
            {
                // The trace is written only after SendString returns, so a failed send never
                // appears as sent; the failure is logged instead and not rethrown.
                _mComm.SendString(s, false);

                // Show in trace
                string trace = "< " + s;
                if (s.StartsWith("0")) _frmDiagnosticInternal.WriteInformation(trace, true);
                else if (s.StartsWith("1")) _frmDiagnosticExternal.WriteInformation(trace, true);
                else _frmDiagnosticConsole.WriteInformation(trace, true);
            }
            catch (Exception e)
            {
                error = e;
            }

            if (error != null) JalvirixLog.WriteError(string.Format("Unable to send string '{0}' to device ", s), error);
        }

        private void SetOEMResources()
        {
            // Colors
            ms_generalMenu.BackColor = JalvirixOem.CorporativeColor;
            b_shrink.BackColor = JalvirixOem.CorporativeColor;
            this.dgv_signals.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            this.dgv_signals.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;

            // Logo
            this.Icon = JalvirixOem.Icon ;
        }

        /// <summary>
        /// Moves three start-page panels up by 70 pixels each call, so this must run only once or
        /// they keep drifting upward.
        /// </summary>
        private void SetOEMProperties()
        {
            p_moduleStart.Location = new System.Drawing.Point(p_moduleStart.Location.X, p_moduleStart.Location.Y - 70);
            p_moduleRecent.Location = new System.Drawing.Point(p_moduleRecent.Location.X, p_moduleRecent.Location.Y - 70);
            p_moduleImport.Location = new System.Drawing.Point(p_moduleImport.Location.X, p_moduleImport.Location.Y - 70);

            // Disabling "Import" submodule
            if (!JalvirixOem.ImportAvailable) p_moduleImport.Visible = false;

            // Disabling "Check source for updates if available" button
            if (!JalvirixOem.CheckForUpdateAvailable) checkForUpdatesToolStripMenuItem.Visible = false;

            // Showing "News" submodule
            p_moduleNews.Visible = true;

            // IE11 version fix
            CommonUtils.ModifyIERegistry();

            LoadNews();
        }

        private void wb_news_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The first DocumentCompleted event is skipped and the browser stays hidden; it is
            // shown only from the second completed document onward. The flag has to be reset
            // before reloading if the same behaviour is wanted again.
            if (isFirstDocumentLoaded)
            {
                isFirstDocumentLoaded = false;
                return;
            }

            SetControlVisible(wb_news, true);
        }

        /// <summary>
        /// Subscribes t_Tick each time it is called, so calling it twice would run the handler
        /// twice on every tick.
        /// </summary>
        private void StartTimer()
        {
            t_clock.Interval = 1000;
            t_clock.Tick += t_Tick;
            t_clock.Enabled = true;
        }

        private void t_Tick(object sender, EventArgs e)
        {
            // The clock uses the local time with a fixed pattern that does not follow the selected
            // culture; for example "2024/03/05 14:07:09".
            l_timeClock.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        }

        private void SetCustomToolTips()
        {
            tt_signals = new MetroToolTip();

            #region ToolTips

            //main form

            tt_common.SetToolTip(this.b_subConnect, Properties.Resources.tooltip_b_connect);

            //toolstrip
            tt_common.SetToolTip(this.b_connect, Properties.Resources.tooltip_b_connect);
            tt_common.SetToolTip(this.b_moveDown, Properties.Resources.tooltip_b_moveDown);
            tt_common.SetToolTip(this.b_moveUp, Properties.Resources.tooltip_b_moveUp);
            tt_common.SetToolTip(this.b_Check, Properties.Resources.tooltip_b_check);
            tt_common.SetToolTip(this.b_insertMultipleRows, Properties.Resources.tooltip_b_insertMultipleRows);
            tt_common.SetToolTip(this.b_insertRow, Properties.Resources.tooltip_b_inertRow);
            tt_common.SetToolTip(this.b_deleteRow, Properties.Resources.tooltip_b_deleteRow);
            tt_common.SetToolTip(this.b_import, Properties.Resources.tooltip_b_import);
            tt_common.SetToolTip(this.b_export, Properties.Resources.tooltip_b_export);
            tt_common.SetToolTip(this.b_signalsConfig, Properties.Resources.tooltip_b_signalsConfig);

            tt_common.SetToolTip(this.b_Receive, Properties.Resources.tooltip_b_projectReceive);
            tt_common.SetToolTip(this.b_send, Properties.Resources.tooltip_b_XBLGenerate);

            tt_common.SetToolTip(this.b_signalsFontSize, Properties.Resources.tooltip_b_signalsFontSize);

            //configuracin rapida
            tt_common.SetToolTip(this.tb_projectName, Properties.Resources.tooltip_tb_projectName);
            tt_common.SetToolTip(this.tb_connectionPwd, Properties.Resources.tooltip_tb_connectionPwd);


            tt_common.SetToolTip(this.tb_configName, Properties.Resources.tooltip_tb_configDescription);
            tt_common.SetToolTip(this.tb_configPwd, Properties.Resources.tooltip_tb_configPwd);
            tt_common.SetToolTip(this.tb_configGateway, Properties.Resources.tooltip_tb_configGateway);
            tt_common.SetToolTip(this.tb_configNetMask, Properties.Resources.tooltip_tb_configNetMask);
            tt_common.SetToolTip(this.tb_configIP, Properties.Resources.tooltip_tb_configIP);
            tt_common.SetToolTip(this.cb_configDHCP, Properties.Resources.tooltip_cb_configDHCP);
            tt_common.SetToolTip(this.b_disconnect, Properties.Resources.tooltip_b_disconnect);
            tt_common.SetToolTip(this.tb_projectDescription, Properties.Resources.tooltip_tb_projectDescription);

            tt_common.SetToolTip(this.b_refresh, Properties.Resources.tooltip_b_refresh);

            tt_common.SetToolTip(this.b_configConversions, Properties.Resources.tooltip_b_configConversions);
            #endregion
        }

        private void onClose(object sender, FormClosingEventArgs e)
        {
            if (!BeforeCloseActions()) e.Cancel = true;
        }

        /// <summary>
        /// Returns false to keep the form open. The steps run in order: ask about a running
        /// transfer, save the project, disconnect, then store the layout. Saving comes before
        /// disconnecting so a cancelled save leaves the connection untouched.
        /// </summary>
        private bool BeforeCloseActions()
        {

            // Check current transfer
            if ((_mComm != null) && (_mComm.IsTransfering()))
            {
                DialogResult result = MetroMessageBox.Show(this, Properties.Resources.message_transferInProgress, "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                // Only Yes goes on to close; No and Cancel both keep the application open with the
                // transfer still running.
                if ((result == System.Windows.Forms.DialogResult.Cancel) || (result == System.Windows.Forms.DialogResult.No)) return false;
                else if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // The connection-loss handler is unsubscribed before the transfer is forced to
                    // stop, so stopping it does not trigger loss handling while the form closes.
                    _mComm.ConnectionLoss -= CommLossConnection;
                    _mComm.ForceStopTransfering();
                }
            }

            // Check save project.
            if (!SaveProject()) return false;

            // Disconnection
            DisconnectFromDevice();

            // Saving the last configuration of layout in registry/plist
            StoreLocationAndSize();

            return true;
        }

        private void SetCaptionText(string projectFilename = "")
        {
            this.IsMainForm = true;
            AppName = $"{JalvirixOem.ApplicationName} - {VersioningUtils.GetSWVersion()}";

            if (string.IsNullOrEmpty(projectFilename)) projectFilename = saveFileName;
            // A single space stands for "no name", so the title is set to an empty string; any
            // name longer than one character is used as it is.
            if (string.IsNullOrEmpty(projectFilename)) projectFilename = " ";

            string concat = "";
            if (projectFilename.Length > 1) concat = projectFilename;

            this.Text = concat;
        }

        /// <summary>
        /// Returns false and shows a message for each failed step. The UI is filled in this order:
        /// name and description, connection, header, then device configuration. SetHeaderControls
        /// runs after the earlier description fill, so tb_projectDescription ends up holding
        /// HeaderDescription.
        /// </summary>
        private bool InitializeProject(string filename)
        {
            // Parse the project using the class
            ProjectParser parser = new ProjectParser();
            Project_Error error;

            if (!parser.InitializeProject(filename, out error, false))
            {
                string message = "";
                IWin32Window owner = null;
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                Action action = null;

                // Error codes not listed leave the message empty, and a dialog with no text is
                // still shown.
                switch (error)
                {
                    case Project_Error.INVALID_PROJECT:
                        owner = TopLevelControl;
                        message = Properties.Resources.message_errorInvalidProject;
                        break;
                    case Project_Error.NOT_RELEASE:
                        owner = TopLevelControl;
                        message = Properties.Resources.message_projectNotInRelease;
                        break;
                    case Project_Error.OEM_REJECT:
                        owner = this;
                        message = Properties.Resources.message_OEM_reject;
                        break;
                    case Project_Error.VERSION:
                        owner = TopLevelControl;
                        message = String.Format(Properties.Resources.message_newerMapsVersion, JalvirixOem.ApplicationName);
                        buttons = MessageBoxButtons.YesNo;

                        // Only the VERSION case offers Yes/No; answering Yes starts the updater,
                        // and the project is still not loaded.
                        action = new Action(() =>
                        {
                            IntesisUpdater.Start(JalvirixOem.UpdateURL, true);
                        });
                        break;
                }

                DialogResult result = MetroMessageBox.Show(owner, message, "", buttons, MessageBoxIcon.Asterisk);

                if (result == System.Windows.Forms.DialogResult.Yes && action != null) action();

                return false;
            }

            // Get project
            mProject = parser.Project;

            // Each control update goes through Invoke when called from a worker thread, because
            // WinForms controls may only be touched on the thread that created them.
            if (tb_projectName != null)
            {
                if (tb_projectName.InvokeRequired)
                    this.Invoke(new Action(() =>
                    {
                        tb_projectName.Text = mProject.ProjectName;
                    }));
                else tb_projectName.Text = mProject.ProjectName;
            }

            if (tb_projectDescription != null)
            {
                if (tb_projectDescription.InvokeRequired)
                    this.Invoke(new Action(() =>
                    {
                        tb_projectDescription.Text = mProject.ProjectDescription;
                    }));
                else tb_projectDescription.Text = mProject.ProjectDescription;
            }

            if (tb_compatibleDevice != null)
            {
                if (tb_compatibleDevice.InvokeRequired)
                    this.Invoke(new Action(() =>
                    {
                        tb_compatibleDevice.Text = mProject.OrderCode;
                    }));
                else tb_compatibleDevice.Text = mProject.OrderCode;

            }

            SetCaptionText();

            if (pb_logoIntesis != null)
            {
                if (pb_logoIntesis.InvokeRequired)
                    this.Invoke(new Action(() =>
                    {
                        pb_logoIntesis.BackgroundImage = JalvirixOem.GetLogo;
                        pb_logoIntesis.Size = JalvirixOem.GetLogoSize;
                    }));
                else
                {
                    pb_logoIntesis.BackgroundImage = JalvirixOem.GetLogo;
                    pb_logoIntesis.Size = JalvirixOem.GetLogoSize;
                }
            }

            this.Invalidate();

            // Event receiver
            mProject.UpdateSignalsGridView += UpdateSignalsGridView;
            mProject.UpdateThisSignalGridView += UpdateThisSignalGridView;
            mProject.UpdateNeedSave += UpdateNeedSave;
            mProject.AutoEnumKNXColMainHandler += AutoEnumKNXColMainHandler;
            mProject.AutoEnumColMainHandler += AutoEnumColMainHandler;
            mProject.StopUpdateSignalsGridView += StopUpdateSignalsGridView;
            mProject.AutoEnumASCIIColMainHandler += AutoEnumASCIIColMainHandler;

            // Initializing the connection tab
            bool bGood = false;

            try
            {
                bGood = SetConnectionControls();
            }
            catch { }

            if (!bGood)
            {
                MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // nettoie la mémoire
            GC.Collect(4, GCCollectionMode.Optimized);

            // Initializing header tab
            bGood = false;
            try
            {
                bGood = SetHeaderControls();
            }
            catch { }

            if (!bGood)
            {
                MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            // Initializing config tab
            bGood = false;
            try
            {
                bGood = SetIBOXControls();
            }
            catch { }

            if (!bGood)
            {
                MetroMessageBox.Show(TopLevelControl, Properties.Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }


            bool success = false;
            Exception e = null;

            try
            {
                appMode = AppMode.IDLE;
                UpdateNeedSaveStatus(this.ct_mainControlTab.SelectedTab, false);
                // appMode is set to IDLE and the save flag cleared only after every tab filled
                // without error, so a partly loaded project never looks clean.
                internalColumns = parser.InternalColumns;
                externalColumns = parser.ExternalColumns;
                extraColumns = parser.ExtraColumns;

                success = true;
            }
            catch (Exception ex)
            {
                e = ex;
            }

            if (e != null)
            {
                JalvirixLog.WriteError(Properties.Resources.message_errorInvalidProject, e);
                MetroMessageBox.Show(this, Properties.Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

                // On failure here mProject is cleared. The earlier failure returns above leave
                // mProject set to the parsed project.
                mProject = null;
                success = false;
            }

            return success;
        }

      
        private bool SetConnectionControls()
        {
            #region Copy from project
            tb_connectionPwd.Text = mProject.ConnectionPwd;

            if (mProject.ConnectionUSB) //serial
            {
                rb_connectionIP.Checked = false;
                rb_connectionUSB.Checked = true;
                tb_connectionDevice.Text = mProject.ConnectionDevice;
            }
            else //IP
            {
                rb_connectionIP.Checked = true;
                rb_connectionUSB.Checked = false;
                // For IP the device field shows the address and port combined; an empty address
                // gives an empty field and ignores the port.
                if (!string.IsNullOrEmpty(mProject.ConnectionDevice))
                {
                    tb_connectionDevice.Text = TypeUtils.ConvertIPPortToString(mProject.ConnectionDevice, mProject.ConnectionPort);
                }
                else tb_connectionDevice.Text = "";
            }
            #endregion
            return true;

        }

        private bool SetIBOXControls()
        {
            #region Copy from project
            // Empty IP or mask values get written back into the project, so opening a project that
            // lacks them changes its data.
            if (string.IsNullOrEmpty(mProject.ConfigIP))
            {
                mProject.ConfigIP = "192.168.100.246";
            }

            if (string.IsNullOrEmpty(mProject.ConfigNetMask))
            {
                mProject.ConfigNetMask = "255.255.255.0";
            }

            tb_configName.Text = mProject.ConfigName;
            tb_configIP.Text = mProject.ConfigIP;
            tb_configNetMask.Text = mProject.ConfigNetMask;
            tb_configGateway.Text = mProject.ConfigGateway;
            // Convert.ToBoolean throws on text other than "True"/"False"; the caller's catch then
            // reports the project as invalid.
            cb_configDHCP.Checked = Convert.ToBoolean(mProject.ConfigDHCP);
            tb_configPwd.Text = mProject.ConfigPwd;
            #endregion
            return true;
        }

        private void UpdateNeedSave(object sender, System.EventArgs e)
        {
            UpdateNeedSaveStatus(this.ct_mainControlTab.SelectedTab, true);
        }

        //handler trigered from Modbus_Signal_Structure_Utils.cs when update the signal selected
        private void AutoEnumColMainHandler(object sender, EventArgs e)
        {
            // evento recibido por el UC_Specic_Mappings
            AutoEnumStruct autoEnumData = (AutoEnumStruct)sender;
            
            foreach (Control c in this.fl_specific_controls.Controls)
            {
                if (c is Signals_Tab_Utils)
                {
                    // ObjectCount is the number of selected cells, not rows; selecting two cells
                    // in one row counts as two.
                    autoEnumData.ObjectCount = this.dgv_signals.SelectedCells.Count;
                    (c as Signals_Tab_Utils).ApplyAutoEnum(autoEnumData);
                    break;
                }
            }
        }

        //handler trigered from  UC_KNX_Signal_Structure when update the datapoint column selected
        private void AutoEnumKNXColMainHandler(object sender, EventArgs e)
        {
            //evento recibido por el UC_Specic_Mappings
            foreach (Control c in this.fl_specific_controls.Controls)
            {
                if (c is Signals_Tab_Utils)
                {
                    int numberOfSignals = this.dgv_signals.SelectedCells.Count;
                    (c as Signals_Tab_Utils).ApplyKnxEnum(numberOfSignals);
                    break;
                }
            }
        }

        private void AutoEnumASCIIColMainHandler(object sender, EventArgs e)
        {
            //evento recibido por el UC_Specic_Mappings
            foreach (Control c in this.fl_specific_controls.Controls)
            {
                if (c is Signals_Tab_Utils)
                {
                    (c as Signals_Tab_Utils).ApplyAutoEnumASCII();
                    break;
                }

            }
        }
      
        private bool SetHeaderControls()
        {
            #region Copy from project
            tb_projectDescription.Text = mProject.HeaderDescription;
            tb_configVersion.Text = mProject.HeaderVersion.ToString();
            tb_configCompatibility.Text = mProject.HeaderCompVersion.ToString();
            tb_configTimeStamp.Text = mProject.HeaderTimestamp;
            cb_configEndianness.Checked = mProject.HeaderEndianess;
            // An index outside the combo's item range throws; InitializeProject catches it and
            // rejects the project.
            cb_configLicense.SelectedIndex = mProject.HeaderLicenseMode;
            this.tb_compatibilityID.Text = mProject.HeaderCompatibilityID;
            #endregion

            return true;

        }

    }

}
