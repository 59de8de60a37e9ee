/*
 * Runs the main window of the application. It reads a project file through ProjectParser into
 * mProject, fills the connection, header, configuration, signals-grid and diagnostic tabs from it,
 * and writes the edited values back as XML on save. A V6CommObject in _mComm links the window to a
 * gateway over serial or TCP; CommReceived turns its text into device information and traces each
 * line in a diagnostic window chosen by its first character. The project raises events (grid
 * refill, single-cell update, need-save, automatic numbering) that the window handles, marshalling
 * to the UI thread where needed. The UI culture is set before InitializeComponent, and OpenProject
 * builds the grid's columns before it applies visibility, widths and row tools.
 */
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
using System.IO;
using System.Xml;
using System.ComponentModel;
using System.Reflection;
using JalvirixComm.Enums;

namespace QuameTix
{
    public partial class frmMain : MetroForm
    {
        /// <summary>
        /// Activity states of the window; InitializeProject resets appMode to IDLE. Because this
        /// enum is nested, the name AppMode inside this class means it, so the namespace-level
        /// QuameTix.AppMode used for the USB settings dialog has to be written in full.
        /// </summary>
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
            // With no project loaded there are no protocol names to look up, so the handler
            // returns before it reads mProject.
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

            // The selected tab's caption is reported to analytics only when it has text.
            if (!string.IsNullOrEmpty(this.ct_configControlTab.SelectedTab.Text)) JalvirixAnalytics.TrackTabClicked(this.ct_configControlTab.SelectedTab.Text);
        }

        private void ct_sendReceiveTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = null;
            // Only the two tabs with a known index get a name; any other index leaves name null,
            // and nothing is tracked.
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
            if (options != null)
            {
                foreach (var s in options)
                {
                    int id = Convert.ToInt32(s);
                    languageToolStripMenuItem.DropDownItems[id].Visible = true;
                }
            }
        }

        private void SetLanguageCheck(string language)
        {
            // Puts the check image on the active language's menu item. A code not in the list
            // marks English, which is the same fallback that LoadLanguageOnInit and ChangeLanguage
            // use for the culture. Only one item gets the image here.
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

        private void ChangeLanguage(string language)
        {
            try
            {
                // Nothing happens when the chosen code equals the stored one (the stored default
                // is "en"), so choosing the current language shows no restart message.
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

                    // The process-wide defaults are set too, so threads started later (the loading
                    // form, discovery) begin with the same language. The formatting culture is
                    // also taken from the UI culture.
                    CultureInfo.DefaultThreadCurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
                    CultureInfo.DefaultThreadCurrentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture;

                    // The language is stored before the message so that it applies at the next
                    // start. Controls that are already built keep their current texts, which is
                    // why a restart is asked for.
                    mConfig.SaveConfigParam("Language", language, "SW");

                    // Mensaje de reinicio de la aplicación
                    MetroMessageBox.Show(this, Properties.Resources.message_restartRequired, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
            catch (Exception ex)
            {
                // Any exception is only logged. If it is thrown before the save, the stored
                // language stays as it was.
                JalvirixLog.WriteError($"Unable to change language. Error info: {ex.Message}");
            }
        }

        private void LoadLanguageOnInit()
        {
            try
            {
                // Runs from the constructor before InitializeComponent, so any localized resources
                // the designer code loads use this culture. An unknown stored code falls back to
                // English.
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
                // On failure only the current thread's UI culture is reset to English; the process
                // defaults keep whatever they held before.
                JalvirixLog.WriteError($"Unable to set language. Error info: {e.Message}");
                System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            }
        }

        // Sends a string to the device. It also updates the compatibility trace form.
        private void SendStringToDevice(string s)
        {
            // The exception is kept and logged after the try block, so a failed send never reaches
            // the caller.
            Exception error = null;

            try
            {
                _mComm.SendString(s, false);

                // Show in trace
                string trace = "< " + s;
                // The first character chooses the trace window: a leading 0 goes to the internal
                // one, a leading 1 to the external one, anything else to the console. For example
                // "0X:cmd" appears in the internal window as "< 0X:cmd", where "< " marks text
                // sent and "> " marks text received.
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
            // The side button and the grid's selection highlight take the OEM colour, set on both
            // the grid's default style and its row style.
            b_shrink.BackColor = JalvirixOem.CorporativeColor;
            this.dgv_signals.DefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;
            this.dgv_signals.RowsDefaultCellStyle.SelectionBackColor = JalvirixOem.CorporativeColor;

            // Logo
            this.Icon = JalvirixOem.Icon ;
        }

        private void SetOEMProperties()
        {
            // Moves the three start-page panels up 70 pixels from where they are now, so the shift
            // would add up if this ran twice; frmMain_Load calls it once.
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

            // The news loads last, after the news panel has been made visible.
            LoadNews();
        }

        private void wb_news_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // The first completed document is ignored, and the browser is shown from the second
            // completion on. The flag starts true and nothing here sets it back, so the skip
            // happens once per window.
            if (isFirstDocumentLoaded)
            {
                isFirstDocumentLoaded = false;
                return;
            }

            SetControlVisible(wb_news, true);
        }

        private void StartTimer()
        {
            // One tick per second drives the clock label. The handler is added on every call, so a
            // second call would update the label twice per tick; frmMain_Load calls it once.
            t_clock.Interval = 1000;
            t_clock.Tick += t_Tick;
            t_clock.Enabled = true;
        }

        private void t_Tick(object sender, EventArgs e)
        {
            l_timeClock.Text = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
        }

        private void SetCustomToolTips()
        {
            // tt_signals is created here rather than by the designer. dgv_signals_MouseLeave hides
            // it, so it must exist before the mouse can leave the grid, and the constructor makes
            // sure of that.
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
            // Cancelling FormClosing keeps the window open whenever BeforeCloseActions declines,
            // whether at the transfer question, the save question or another step.
            if (!BeforeCloseActions()) e.Cancel = true;
        }

        /// <summary>
        /// Closing validates only the field being edited, as Windows does: Mono's close validates every
        /// child, hidden pages and the start page included, and cancels on the first it refuses (its
        /// Validate, which would check the field alone, does nothing). The field is checked by Mono's
        /// own single-control validation, from the focused control up through the controls that hold it.
        /// </summary>
        public override bool ValidateChildren()
        {
            // Starts from the focused control and descends through nested containers to the
            // innermost focused field, such as a text box inside an embedded protocol form inside
            // a panel.
            Control field = ActiveControl;
            while (field is ContainerControl inner && inner.ActiveControl != null)
                field = inner.ActiveControl;
            // The method is looked up by reflection because it is not public. If the lookup finds
            // nothing, the loop below does not run and closing goes ahead without any check.
            MethodInfo validate = typeof(ContainerControl).GetMethod("ValidateControl", BindingFlags.NonPublic | BindingFlags.Instance);
            // Walks up from the field to the form, validating each control that causes validation;
            // the first refusal stops the close. Controls outside this chain are not validated.
            for (; field != null && field != this && validate != null; field = field.Parent)
                if (field.CausesValidation && !(bool)validate.Invoke(this, new object[] { field }))
                    return false;
            return true;
        }

        private bool BeforeCloseActions()
        {

            // Check current transfer
            if ((_mComm != null) && (_mComm.IsTransfering()))
            {
                // Yes stops the transfer and goes on closing; No and Cancel both keep the window
                // open.
                DialogResult result = MetroMessageBox.Show(this, Properties.Resources.message_transferInProgress, "", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                if ((result == System.Windows.Forms.DialogResult.Cancel) || (result == System.Windows.Forms.DialogResult.No)) return false;
                else if (result == System.Windows.Forms.DialogResult.Yes)
                {
                    // The loss-of-connection handler is removed before the forced stop, so
                    // CommLossConnection is not called for the link that the stop ends.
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
            // Marks this window as the main form and rebuilds the application name from the OEM
            // name and the software version.
            this.IsMainForm = true;
            AppName = $"{JalvirixOem.ApplicationName} - {VersioningUtils.GetSWVersion()}";

            // Without an argument the current saveFileName is used, and a missing name becomes a
            // single space. Any name of one character or less leaves the caption empty: with no
            // saved file, " " has length 1, so Text becomes "", while a name such as "Plant1" is
            // shown as it is.
            if (string.IsNullOrEmpty(projectFilename)) projectFilename = saveFileName;
            if (string.IsNullOrEmpty(projectFilename)) projectFilename = " ";

            string concat = "";
            if (projectFilename.Length > 1) concat = projectFilename;

            this.Text = concat;
        }

        private bool InitializeProject(string filename)
        {
            // Parse the project using the class
            ProjectParser parser = new ProjectParser();
            Project_Error error;

            // The parser reports why it failed, and each known reason picks its message and owner
            // window. Only a project of a newer version gets Yes/No, and Yes starts the updater
            // with the OEM update address.
            if (!parser.InitializeProject(filename, out error, false))
            {
                string message = "";
                IWin32Window owner = null;
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                Action action = null;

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

                        action = new Action(() =>
                        {
                            IntesisUpdater.Start(JalvirixOem.UpdateURL, true);
                        });
                        break;
                }

                DialogResult result = MetroMessageBox.Show(owner, message, "", buttons, MessageBoxIcon.Asterisk);

                // action is set only in the version case, so Yes in any other dialog does nothing
                // more. Every failure path returns false.
                if (result == System.Windows.Forms.DialogResult.Yes && action != null) action();

                return false;
            }

            // Get project
            mProject = parser.Project;
            projectInternalName = parser.InternalName;
            projectExternalName = parser.ExternalName;

            if (tb_projectName != null)
            {
                // This method can run off the UI thread, so each text box is set through Invoke
                // when needed. Invoke waits until the UI thread has applied the value.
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

            if (pb_logoJalvirix != null)
            {
                if (pb_logoJalvirix.InvokeRequired)
                    this.Invoke(new Action(() =>
                    {
                        pb_logoJalvirix.BackgroundImage = JalvirixOem.GetLogo;
                        pb_logoJalvirix.Size = JalvirixOem.GetLogoSize;
                    }));
                else
                {
                    pb_logoJalvirix.BackgroundImage = JalvirixOem.GetLogo;
                    pb_logoJalvirix.Size = JalvirixOem.GetLogoSize;
                }
            }

            // Repaints the window so the new logo and texts appear.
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

            // Each of the three setup steps is guarded: an exception or a false result shows the
            // invalid-project message and returns false. On these returns mProject keeps the newly
            // parsed project; only the final block below resets it to null.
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
                // The window goes back to IDLE and the project starts unmodified. The column
                // layouts read from the file are kept for SetVisibleColumns and for writing back
                // on save.
                appMode = AppMode.IDLE;
                UpdateNeedSaveStatus(this.ct_mainControlTab.SelectedTab, false);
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

                mProject = null;
                success = false;
            }

            return success;
        }

      
        private bool SetConnectionControls()
        {
            #region Copy from project
            tb_connectionPwd.Text = mProject.ConnectionPwd;

            // The project's flag picks the transport. For serial, the device field holds the
            // stored device name as it is; for IP, it holds the address and port joined by
            // TypeUtils.ConvertIPPortToString. An IP project with no device leaves the field
            // empty.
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
                if (!string.IsNullOrEmpty(mProject.ConnectionDevice))
                {
                    tb_connectionDevice.Text = TypeUtils.ConvertIPPortToString(mProject.ConnectionDevice, mProject.ConnectionPort);
                }
                else tb_connectionDevice.Text = "";
            }
            #endregion
            // Always returns true, so a problem reaches InitializeProject only as an exception.
            return true;

        }

        private bool SetIBOXControls()
        {
            #region Copy from project
            // An empty IP address or mask is replaced with a default in the project itself, not
            // only in the text box, so the next save writes the default out.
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
            cb_configDHCP.Checked = Convert.ToBoolean(mProject.ConfigDHCP);
            tb_configPwd.Text = mProject.ConfigPwd;
            #endregion
            return true;
        }

        private void UpdateNeedSave(object sender, System.EventArgs e)
        {
            // The project raises this whenever it changes; the window is marked as needing a save
            // through whichever tab is selected at that moment.
            UpdateNeedSaveStatus(this.ct_mainControlTab.SelectedTab, true);
        }

        //handler trigered from Modbus_Signal_Structure_Utils.cs when update the signal selected
        private void AutoEnumColMainHandler(object sender, EventArgs e)
        {
            // evento recibido por el UC_Specic_Mappings
            AutoEnumStruct autoEnumData = (AutoEnumStruct)sender;
            
            // Only the first Signals_Tab_Utils among the specific controls gets the request. If
            // none is present, the event does nothing.
            foreach (Control c in this.fl_specific_controls.Controls)
            {
                if (c is Signals_Tab_Utils)
                {
                    // ObjectCount is the number of selected cells, not rows: three cells chosen in
                    // one row count as three.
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
                    // Uses the same count of selected cells as the Modbus handler and passes it
                    // straight to the KNX numbering.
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
                // Unlike the other two handlers, ASCII numbering gets no count from the selection.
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
            // The header description fills the same text box as the project description in
            // InitializeProject, so whichever is set later wins. SaveConfiguration writes this box
            // into both fields.
            tb_projectDescription.Text = mProject.HeaderDescription;
            tb_configVersion.Text = mProject.HeaderVersion.ToString();
            tb_configCompatibility.Text = mProject.HeaderCompVersion.ToString();
            tb_configTimeStamp.Text = mProject.HeaderTimestamp;
            cb_configEndianness.Checked = mProject.HeaderEndianess;
            // An index outside the combo box's items makes WinForms throw, and InitializeProject
            // turns that into the invalid-project message.
            cb_configLicense.SelectedIndex = mProject.HeaderLicenseMode;
            this.tb_compatibilityID.Text = mProject.HeaderCompatibilityID;
            #endregion

            return true;

        }

        #region Main window state

        private const int CONNECTION_TIMEOUT_SERIAL = 5000;
        private const int CONNECTION_TIMEOUT_TCP = 5000;
        private const int MAX_LENGHT_CAPTION = 32;
        private const int MAX_ZIPLENGHT = 1048576;
        /// <summary>
        /// The number of recent-project slots in the configuration and of links on the start page;
        /// LoadRecentProjects uses exactly this many links.
        /// </summary>
        private const int RECENT_PROJECTS = 5;

        /// <summary>
        /// Null until a project is opened; handlers that can run before that check it first.
        /// </summary>
        private Project mProject;
        private JalvirixConfig mConfig;
        private JalvirixCommLog mLog;
        private JalvirixServer mServer;
        /// <summary>
        /// The window's one communication object, shared with the protocol tabs, the signals
        /// diagnostic window and the firmware and hardware-test dialogs.
        /// </summary>
        private V6CommObject _mComm;
        private AppMode appMode = AppMode.IDLE;

        private frmWizard _frmWizard;
        private frmDiscover _frmDiscover;
        private frmDiagnosticConsole _frmDiagnosticConsole;
        private frmDiagnosticInternal _frmDiagnosticInternal;
        private frmDiagnosticExternal _frmDiagnosticExternal;
        private frmDiagnosticBox _frmDiagnosticBox;
        private frmDiagnosticSignals _frmDiagnosticSignals;

        /// <summary>
        /// Gateways found while discovering. CommReceived adds to it under a lock, and OpenProject
        /// replaces it with an empty list.
        /// </summary>
        private List<DiscoveredDevice> _discoveredDevices = new List<DiscoveredDevice>();
        /// <summary>
        /// The gateway the link is connected to. It is filled from the gateway's information answer
        /// and cleared whenever the link is not connected.
        /// </summary>
        private DiscoveredDevice connectedDevice;
        /// <summary>
        /// Collects the lines of one information answer until END arrives.
        /// </summary>
        private string deviceInfo = "";
        private Thread connectionTimeout;
        private Thread discoverThread;
        private bool StopDiscover;

        /// <summary>
        /// The project file open (null while a new project has no file yet), its file name, and
        /// the protocol names it was read with, which the file is written back under.
        /// </summary>
        private string saveProjectPath;
        private string saveFileName;
        private string templateProjectPath;
        private string projectInternalName;
        private string projectExternalName;
        /// <summary>
        /// Column layouts read from the project file; SaveConfiguration passes them back to the
        /// project when it writes the file.
        /// </summary>
        private List<XmlColumn> internalColumns = new List<XmlColumn>();
        private List<XmlColumn> externalColumns = new List<XmlColumn>();
        private List<XmlColumn> extraColumns = new List<XmlColumn>();

        private bool NeedSave;
        private bool IsNewProject;
        private bool IsMainForm;
        /// <summary>
        /// Set while the grid is being refilled with the loading form shown; UpdateSignalsGridView
        /// clears it when it finishes.
        /// </summary>
        private bool isLoading;
        private bool Compressed;
        /// <summary>
        /// Set by c_ControlChanged when a watched control changes.
        /// </summary>
        private bool valueFormChanged;
        private bool isFirstDocumentLoaded = true;
        /// <summary>
        /// Total size of the current send, shown after the sent count in the transfer label.
        /// </summary>
        private int TotalBytesForSend;
        private int TotalBytesRec;
        private string AppName;
        private DataGridViewSelectedCellCollection selected;

        #endregion

        public frmMain()
        {
            // The configuration is created first because the language is read from it, and the
            // culture must be set before InitializeComponent loads any localized resources.
            mConfig = new JalvirixConfig();
            LoadLanguageOnInit();
            InitializeComponent();
            SetOEMResources();
            SetLanguages();
            // The check mark follows the stored language. After a language change that is already
            // the new language, even though the texts change only on restart.
            SetLanguageCheck(mConfig.GetConfigParam("Language", "en", "SW"));
            SetCustomToolTips();
            JalvirixAnalytics.TrackScreen(this.Name);
        }

        #region Form events

        private void frmMain_Load(object sender, EventArgs e)
        {
            // The saved bounds are applied before the window is shown, so it opens where it was
            // closed.
            RestoreLocationAndSize();
            // The server object reports available firmware through FirmwareAvailable, which can be
            // raised from another thread.
            mServer = new JalvirixServer();
            mServer.FirmwareAvailable += FirmwareAvailable;
            InitializeComms();
            CreateDeviceInfoTab();
            // The connection tab starts in its not-connected state.
            ArrangeConnectionControls(CommStatus.NotConnected);
            // Until a project is opened only the welcome panels show; the tabs, menu, clock and
            // connection indicator stay hidden, and the save button stays disabled.
            ct_mainControlTab.Visible = false;
            ms_generalMenu.Visible = false;
            p_welcomePanel.Visible = true;
            p_welcomePanel2.Visible = true;
            b_back.Visible = false;
            b_wizardNext.Visible = false;
            l_connected.Visible = false;
            l_timeClock.Visible = false;
            p_connected.Visible = false;
            ts_save.Enabled = false;
            LoadRecentProjects();
            SetOEMProperties();
            StartTimer();
            SetCaptionText();
        }

        /// <summary>
        /// A project file given on the command line is opened once the window shows.
        /// </summary>
        private void frmMain_Shown(object sender, EventArgs e)
        {
            string[] args = Environment.GetCommandLineArgs();
            // args[0] is the program itself. A file named on the command line that does not exist
            // is ignored.
            if (args.Length > 1 && File.Exists(args[1]))
                LoadProjectOnInit(args[1], false);
        }

        private void frmMain_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+S saves only while the save button is enabled; Ctrl+O and Ctrl+N always run.
            if (e.Control && e.KeyCode == Keys.S && ts_save.Enabled)
                ts_save_Click(sender, e);
            else if (e.Control && e.KeyCode == Keys.O)
                LoadProject();
            else if (e.Control && e.KeyCode == Keys.N)
                ts_newProject_Click(sender, e);
        }

        private void RestoreLocationAndSize()
        {
            int x, y, w, h;
            // The saved bounds are used only when all four values parse and the rectangle overlaps
            // the working area of some screen. A window saved on a screen that is no longer
            // attached therefore opens at the default position.
            if (int.TryParse(mConfig.GetConfigParam("Left", "", "LAYOUT"), out x) && int.TryParse(mConfig.GetConfigParam("Top", "", "LAYOUT"), out y)
                && int.TryParse(mConfig.GetConfigParam("Width", "", "LAYOUT"), out w) && int.TryParse(mConfig.GetConfigParam("Height", "", "LAYOUT"), out h)
                && Screen.AllScreens.Any(s => s.WorkingArea.IntersectsWith(new Rectangle(x, y, w, h))))
            {
                StartPosition = FormStartPosition.Manual;
                Bounds = new Rectangle(x, y, w, h);
            }
            // The maximized state is stored separately, so a maximized window still has its saved
            // normal bounds to return to.
            if (mConfig.GetConfigParam("Maximized", "False", "LAYOUT") == "True")
                WindowState = FormWindowState.Maximized;
        }

        private void StoreLocationAndSize()
        {
            // When the window is maximized or minimized, Bounds is not its normal size, so
            // RestoreBounds is stored instead.
            Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
            mConfig.SaveConfigParam("Left", bounds.Left.ToString(), "LAYOUT");
            mConfig.SaveConfigParam("Top", bounds.Top.ToString(), "LAYOUT");
            mConfig.SaveConfigParam("Width", bounds.Width.ToString(), "LAYOUT");
            mConfig.SaveConfigParam("Height", bounds.Height.ToString(), "LAYOUT");
            mConfig.SaveConfigParam("Maximized", (WindowState == FormWindowState.Maximized).ToString(), "LAYOUT");
        }

        #endregion

        #region Open and save

        /// <summary>
        /// Reads the project file and builds every tab of the main window from it: the same steps
        /// as OpenProjectFromV4, with the project read from the file.
        /// </summary>
        private bool OpenProject(string filename)
        {
            // Any open link is closed before the new project replaces the tabs that use it.
            if (_mComm != null && _mComm.Connected)
                DisconnectFromDevice();
            p_status.Visible = false;
            // The device tab and the list of found gateways are reset, and DoEvents lets the
            // window repaint before parsing begins.
            CreateDeviceInfoTab();
            _discoveredDevices = new List<DiscoveredDevice>();
            Application.DoEvents();

            // From here on each step needs the one before it: the project, then its tab options,
            // then the embedded protocol forms, then the grid's columns, which SetVisibleColumns
            // and SetColumnsWidth work on.
            if (!InitializeProject(filename))
                return false;
            rb_connectionUSB.Visible = true;
            rb_connectionIP.Visible = true;
            InitializeProjectOptions();

            if (!InitializeConfigForms())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }

            InitializeSignalsStructure();
            // Signals rebuilt for a project of an older version fill the grid that now has its
            // columns.
            if (mProject.NeedRecreateSignals(mProject.HeaderVersion))
            {
                mProject.RecreateSignals(mProject.HeaderVersion);
                UpdateSignalsGridView("", EventArgs.Empty);
            }
            SetVisibleColumns();
            if (!SetColumnsWidth())
                return false;

            // The communication log is created for each project, in the temporary folder, before
            // the diagnostic windows that receive it.
            mLog = new JalvirixCommLog(Path.GetTempPath(), saveFileName, mProject.GetInternalTabName(), mProject.GetExternalTabName());
            if (!InitializeDiagnosticForms())
            {
                MetroMessageBox.Show(Application.OpenForms[0], Properties.Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            InitializeDiagnosticViewer();
            InitializeSignalsControls();
            // The width-changed handler is run once by hand, with a throw-away column, so its
            // layout work is done for the new columns.
            dgv_signals_ColumnWidthChanged(dgv_signals, new DataGridViewColumnEventArgs(new DataGridViewColumn()));
            // The license handler is called with a string sender, so it applies the license to the
            // project and the counter without marking the project as modified.
            cb_configLicense_SelectedIndexChanged("", new EventArgs());
            IsNewProject = false;

            // This compatibility ID has no serial link, so its USB choice is hidden and disabled;
            // ArrangeConnectionControls keeps it disabled as well.
            if (mProject.CompatibilityID == CompId.IBOX_MBTCP_DALI_i)
            {
                rb_connectionUSB.Visible = false;
                rb_connectionUSB.Enabled = false;
            }
            // A new project without a file is not added to the recent list.
            if (!string.IsNullOrEmpty(saveProjectPath))
                AddRecentProject(saveProjectPath);
            return true;
        }

        /// <summary>
        /// Writes the open project to saveProjectPath: the values of the main window's fields go
        /// into the project, then the project file (Project.GetXMLProject) is written.
        /// </summary>
        private bool SaveConfiguration()
        {
            // Nothing is written without a project or a target path; ts_save_Click sends the
            // no-path case to Save As.
            if (mProject == null || string.IsNullOrEmpty(saveProjectPath))
                return false;

            mProject.ProjectName = tb_projectName.Text;
            mProject.ProjectDescription = tb_projectDescription.Text;
            // The one description box feeds both the project description and the header
            // description.
            mProject.HeaderDescription = tb_projectDescription.Text;
            mProject.HeaderEndianess = cb_configEndianness.Checked;
            mProject.HeaderLicenseMode = cb_configLicense.SelectedIndex;
            // Saving stamps the file with the running software's version and the current time.
            // After a successful write, the version and timestamp boxes show these values.
            mProject.HeaderVersion = new Version(VersioningUtils.GetSWVersion());
            mProject.HeaderTimestamp = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss");
            mProject.ConfigName = tb_configName.Text;
            mProject.ConfigIP = tb_configIP.Text;
            mProject.ConfigNetMask = tb_configNetMask.Text;
            mProject.ConfigGateway = tb_configGateway.Text;
            mProject.ConfigDHCP = cb_configDHCP.Checked;
            mProject.ConfigPwd = tb_configPwd.Text;
            mProject.ConnectionPwd = tb_connectionPwd.Text;
            mProject.ConnectionUSB = rb_connectionUSB.Checked;
            if (rb_connectionUSB.Checked)
            {
                mProject.ConnectionDevice = tb_connectionDevice.Text;
            }
            else
            {
                string address;
                int port;
                // An address the parser rejects leaves the stored device and port unchanged. The
                // parser is given 23, the same port used for a found gateway that reports none.
                if (TypeUtils.ConvertStringToIPPort(tb_connectionDevice.Text, out address, out port, 23))
                {
                    mProject.ConnectionDevice = address;
                    mProject.ConnectionPort = port.ToString();
                }
            }
            SaveColumnsConfiguration();

            XmlDocument xDoc = mProject.GetXMLProject(projectInternalName, projectExternalName, internalColumns, externalColumns, extraColumns);
            if (!JalvirixXML.SaveXMLToFile(xDoc, saveProjectPath))
            {
                MetroMessageBox.Show(this, Properties.Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return false;
            }
            tb_configVersion.Text = mProject.HeaderVersion.ToString();
            tb_configTimeStamp.Text = mProject.HeaderTimestamp;
            // After a save under a new path, the caption file name, the recent list and the
            // need-save state all follow the new file.
            saveFileName = Path.GetFileName(saveProjectPath);
            AddRecentProject(saveProjectPath);
            JalvirixLog.WriteMessage(string.Format("Project {0} saved", saveProjectPath), ActionKind.Undefined, ActionType.Project);
            UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, false);
            return true;
        }

        private void ts_save_Click(object sender, EventArgs e)
        {
            // With no path yet, as for a new project, Save acts as Save As.
            if (string.IsNullOrEmpty(saveProjectPath))
            {
                saveAsToolStripMenuItem_Click(sender, e);
                return;
            }
            SaveConfiguration();
        }

        private void saveAsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The suggested name is the current file name, or the configuration name when there is
            // none.
            string path = FileUtils.SaveFileDialog(IntesisPaths._PATH_SAVEPROJECT, FileUtils.GetFilter(FileUtils.EDialogFilter.ProjectFile, PROJECT_EXTENSION), "Save file", saveFileName ?? tb_configName.Text, true);
            if (string.IsNullOrEmpty(path))
                return;
            // The path is set before the write, so saveProjectPath points at the new file even if
            // the write fails.
            saveProjectPath = path;
            SetSaveProjectPath(Path.GetDirectoryName(path));
            SaveConfiguration();
        }

        private void ts_load_Click(object sender, EventArgs e)
        {
            LoadProject();
        }

        /// <summary>
        /// Opens the folder of the open project (or of the last saved one).
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e)
        {
            string folder = string.IsNullOrEmpty(saveProjectPath) ? IntesisPaths._PATH_SAVEPROJECT : Path.GetDirectoryName(saveProjectPath);
            if (Directory.Exists(folder))
                System.Diagnostics.Process.Start(folder);
        }

        private void ts_openLogFldr_Click(object sender, EventArgs e)
        {
            string folder = JalvirixLog.LogFolder;
            if (Directory.Exists(folder))
                System.Diagnostics.Process.Start(folder);
        }

        /// <summary>
        /// The recent projects list: up to five paths in the configuration file, the last opened
        /// first, shown in the start page's links.
        /// </summary>
        private List<string> GetRecentProjects()
        {
            List<string> recent = new List<string>();
            for (int i = 1; i <= RECENT_PROJECTS; i++)
            {
                // The slots are Project1 to Project5 in the RECENT section. Empty slots are
                // skipped, so the list has no gaps even when a middle slot is empty.
                string path = mConfig.GetConfigParam("Project" + i, "", "RECENT");
                if (!string.IsNullOrEmpty(path))
                    recent.Add(path);
            }
            return recent;
        }

        private void AddRecentProject(string path)
        {
            List<string> recent = GetRecentProjects();
            // The path moves to the front, and any entry differing only in case is removed. Every
            // slot is then rewritten: with A, B, C stored, adding b gives b, A, C, and slots 4 and
            // 5 become empty. A sixth distinct path drops the oldest one.
            recent.RemoveAll(x => string.Equals(x, path, StringComparison.OrdinalIgnoreCase));
            recent.Insert(0, path);
            for (int i = 1; i <= RECENT_PROJECTS; i++)
                mConfig.SaveConfigParam("Project" + i, i <= recent.Count ? recent[i - 1] : "", "RECENT");
            // The start page links are refreshed at once.
            LoadRecentProjects();
        }

        private void LoadRecentProjects()
        {
            List<string> recent = GetRecentProjects();
            LinkLabel[] links = { link_recent1, link_recent2, link_recent3, link_recent4, link_recent5 };
            for (int i = 0; i < links.Length; i++)
            {
                // Each link shows a file name and keeps the full path in Tag. Links without an
                // entry are hidden, and their Tag is null.
                links[i].Visible = i < recent.Count;
                links[i].Text = i < recent.Count ? Path.GetFileName(recent[i]) : "";
                links[i].Tag = i < recent.Count ? recent[i] : null;
            }
        }

        private void LinkClicked_OpenRecent(object sender, LinkLabelLinkClickedEventArgs e)
        {
            string path = (string)((LinkLabel)sender).Tag;
            // A path that no longer exists only shows a message; it stays in the recent list.
            if (!File.Exists(path))
            {
                MetroMessageBox.Show(this, string.Format(Properties.Resources.message_fileNotExist, path), "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            LoadProject(path);
        }

        #endregion

        #region Project tabs

        /// <summary>
        /// The general configuration tab: the buttons of the windows the pair offers.
        /// </summary>
        private void InitializeProjectOptions()
        {
            b_configConversions.Visible = mProject.ConversionsEnabled();
            // The extra-protocol button needs both the OEM option and the project's support, while
            // its summary button depends on the project alone.
            b_internalExtra.Visible = JalvirixOem.ExtraProtocoAvailable && mProject.ExtraProtocolEnabled();
            b_internalExtraSummary.Visible = mProject.ExtraProtocolEnabled();
            b_import.Enabled = mProject.ImportAvailable();
            b_usbSettings.Visible = true;
            // Tab captions and side labels take the protocol names of the pair.
            tabPage3.Text = mProject.GetInternalTabName();
            tabPage7.Text = mProject.GetExternalTabName();
            l_subInternalName.Text = mProject.GetInternalTabName();
            l_subExternalName.Text = mProject.GetExternalTabName();
        }

        /// <summary>
        /// Embeds the protocol windows of the pair in the internal, external and extra tabs.
        /// </summary>
        private bool InitializeConfigForms()
        {
            try
            {
                // Each protocol form is embedded first and then read back as Controls[0].
                // EmbedConfigForm disposes whatever the panel held, so the new form is its only
                // child.
                EmbedConfigForm(p_configInternal, mProject.LoadInternalForm());
                mProject.LoadInternalConfigOptions(p_configInternal.Controls[0]);
                EmbedConfigForm(p_configExternal, mProject.LoadExternalForm());
                mProject.LoadExternalConfigOptions(p_configExternal.Controls[0]);
                // The new tabs get the window's communication object, as on connecting.
                mProject.InitializeInternalComms(_mComm, p_configInternal.Controls[0]);
                mProject.InitializeExternalComms(_mComm, p_configExternal.Controls[0]);

                // The extra panel is emptied before the check, so a project without an extra
                // protocol shows nothing there.
                p_configExtra.Controls.Clear();
                if (mProject.ExtraProtocolEnabled())
                {
                    EmbedConfigForm(p_configExtra, mProject.LoadExtraMBSForm());
                    mProject.LoadExtraConfigOptions(p_configExtra.Controls[0]);
                    tabPage5.Text = mProject.GetExtraTabName();
                }
                // The extra tab follows the project: it is removed when the protocol is off and
                // added back, at the end of the tabs, when it is on.
                if (!mProject.ExtraProtocolEnabled() && ct_configControlTab.TabPages.Contains(tabPage5))
                    ct_configControlTab.TabPages.Remove(tabPage5);
                else if (mProject.ExtraProtocolEnabled() && !ct_configControlTab.TabPages.Contains(tabPage5))
                    ct_configControlTab.TabPages.Add(tabPage5);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        private static void EmbedConfigForm(Panel panel, Form form)
        {
            // The controls are copied to a list first, because disposing a control removes it from
            // the collection being walked.
            foreach (Control c in panel.Controls.Cast<Control>().ToList())
                c.Dispose();
            // A form can be placed inside a panel only when it is not top-level; otherwise
            // WinForms refuses to add it.
            form.TopLevel = false;
            form.FormBorderStyle = FormBorderStyle.None;
            form.Dock = DockStyle.Fill;
            panel.Controls.Add(form);
            form.Show();
        }

        #endregion

        #region Signals grid

        /// <summary>
        /// Builds the columns of the signals grid: the internal protocol's, the external's and
        /// the pair's own (conversions), then fills the rows.
        /// </summary>
        private void InitializeSignalsStructure()
        {
            // Both rows and columns are cleared, because the set of columns depends on the
            // protocol pair.
            dgv_signals.Rows.Clear();
            dgv_signals.Columns.Clear();
            List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
            // Columns are added in a fixed order: internal, external, then the pair's own.
            // SetVisibleColumns relies on this order to recognise the pair's own columns by index.
            columns.AddRange(mProject.GetInternalColumnHeaders());
            columns.AddRange(mProject.GetExternalColumnHeaders());
            columns.AddRange(mProject.GetSpecificColumnHeaders());
            foreach (DataGridViewColumn col in columns)
            {
                // Sortable columns are switched to programmatic sorting, so a header click sorts
                // only through dgv_signals_MouseClick; unsortable columns stay as they are.
                if (col.SortMode != DataGridViewColumnSortMode.NotSortable)
                    col.SortMode = DataGridViewColumnSortMode.Programmatic;
            }
            dgv_signals.Columns.AddRange(columns.ToArray());
            UpdateSignalsGridView("", EventArgs.Empty);
        }

        /// <summary>
        /// Shows the columns the pair shows by default, then applies the layout stored in the
        /// project file.
        /// </summary>
        private void SetVisibleColumns()
        {
            List<int> visibleCols = mProject.GetListVisibleCols();
            // A column stored in the project file, matched by name, keeps its stored visibility.
            // Otherwise it shows when the pair gives no list, when its index is listed, or when it
            // is one of the pair's own columns. With 5 internal and 4 external columns, for
            // example, column 9 onward shows unless the file says otherwise.
            List<XmlColumn> saved = internalColumns.Concat(externalColumns).Concat(extraColumns).ToList();
            foreach (DataGridViewColumn col in dgv_signals.Columns)
            {
                XmlColumn stored = saved.FirstOrDefault(x => x.colName == col.Name);
                col.Visible = stored != null ? stored.signalsEnabled : (visibleCols == null || visibleCols.Contains(col.Index) || col.Index >= mProject.mInternal.GetInternalCols().Count + mProject.mExternal.GetExternalCols().Count);
            }
        }

        /// <summary>
        /// The tools above the grid that the pair supports (numbering, automatic names).
        /// </summary>
        private void InitializeSignalsControls()
        {
            // The old tools are disposed, and one new tool bar built around dgv_signals takes
            // their place. DeleteSelectedRows later reads it back as Controls[0].
            foreach (Control c in fl_specific_controls.Controls.Cast<Control>().ToList())
                c.Dispose();
            fl_specific_controls.Controls.Add(mProject.GetSpecificSignalsHandlers(new Signals_Tab_Utils(dgv_signals)));
            // Setting the check box runs cb_signalsHideDisabled_CheckedChanged, which returns at
            // once because the value already matches the project.
            cb_signalsHideDisabled.Checked = mProject.HideDisabledRows;
            // Projects with a fixed number of rows cannot insert or delete rows.
            b_deleteRow.Enabled = !mProject.IsFixedRows();
            b_insertRow.Enabled = !mProject.IsFixedRows();
            b_insertMultipleRows.Enabled = !mProject.IsFixedRows();
            UpdateSignalsCounter();
        }

        private void UpdateSignalsStart()
        {
            // Only one loading form runs at a time: the flag is set here and cleared when
            // UpdateSignalsGridView finishes.
            if (isLoading)
                return;
            isLoading = true;
            // The loading form runs on a background thread, so that thread does not keep the
            // process alive once the window closes.
            new Thread(ShowLoadingForm) { IsBackground = true }.Start();
        }

        private void StopUpdateSignalsGridView(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // The project may raise this on another thread; Invoke runs the same handler on
                // the UI thread and waits for it.
                Invoke(new EventHandler(StopUpdateSignalsGridView), sender, e);
                return;
            }
            UpdateSignalsStart();
        }

        /// <summary>
        /// Fills the grid again from the project; the sender may name the row to bring into view.
        /// </summary>
        private void UpdateSignalsGridView(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(UpdateSignalsGridView), sender, e);
                return;
            }
            List<DataGridViewRow> rows;
            string errorMessage;
            // The first visible row is noted before the rows are cleared, so the view can return
            // to it after the refill.
            int firstRow = dgv_signals.FirstDisplayedScrollingRowIndex;
            dgv_signals.Rows.Clear();
            // If filling fails with a message, the grid stays empty and the message is shown; a
            // failure without a message just leaves the grid empty.
            if (mProject.PopulateSignalsGridView(out rows, out errorMessage))
            {
                dgv_signals.Rows.AddRange(rows.ToArray());
                foreach (DataGridViewRow row in dgv_signals.Rows)
                    ColorSignalsRow(row);
            }
            else if (!string.IsNullOrEmpty(errorMessage))
            {
                MetroMessageBox.Show(this, errorMessage, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            int row_;
            // A sender that parses as a number names the row to show at the top; anything else,
            // such as "", keeps the previous position. For example "25" scrolls row 25 to the top
            // if that row exists and is visible, and an index out of range leaves the scroll
            // unchanged.
            if (!int.TryParse(sender as string, out row_))
                row_ = firstRow;
            if (row_ >= 0 && row_ < dgv_signals.Rows.Count && dgv_signals.Rows[row_].Visible)
                dgv_signals.FirstDisplayedScrollingRowIndex = row_;
            // Hiding is reapplied after every refill, because new rows start visible.
            if (mProject.HideDisabledRows)
                ApplyHideDisabledSignals();
            UpdateSignalsCounter();
            // Clearing the flag here lets UpdateSignalsStart show the loading form again for the
            // next refill.
            isLoading = false;
        }

        /// <summary>
        /// Puts one value the project changed (CellModificationModel) in its cell.
        /// </summary>
        private void UpdateThisSignalGridView(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new EventHandler(UpdateThisSignalGridView), sender, e);
                return;
            }
            CellModificationModel change = (CellModificationModel)sender;
            // A negative row index means the change names its object instead. The row is found by
            // its first cell, which holds the object number counted from 1, so ObjIndex 4 matches
            // the row showing 5. This still works after sorting has moved the rows.
            int rowIndex = change.RowIndex;
            if (rowIndex < 0)
            {
                DataGridViewRow row = dgv_signals.Rows.Cast<DataGridViewRow>().FirstOrDefault(r => Convert.ToInt32(r.Cells[0].Value) == change.ObjIndex + 1);
                rowIndex = row == null ? -1 : row.Index;
            }
            // A row or column outside the grid is ignored.
            if (rowIndex >= 0 && rowIndex < dgv_signals.Rows.Count && change.ColIndex < dgv_signals.Columns.Count)
                dgv_signals.Rows[rowIndex].Cells[change.ColIndex].Value = change.NewValue;
        }

        private void ColorSignalsRow(DataGridViewRow row)
        {
            // The first cell holds the object number counted from 1, while the project's colours
            // are looked up by a 0-based index, so a row showing 1 uses object 0.
            int objectIndex = Convert.ToInt32(row.Cells[0].Value) - 1;
            row.DefaultCellStyle.BackColor = mProject.GetRowBackColor(objectIndex);
            row.DefaultCellStyle.ForeColor = mProject.GetRowForeColor(objectIndex);
        }

        private void UpdateSignalsCounter()
        {
            if (mProject == null)
                return;
            // A negative maximum means no limit and is shown as "-": 12 active signals with no
            // limit read "12 / -", and with a limit of 100 they read "12 / 100".
            int max = mProject.GetMaxSignals();
            string text = mProject.GetActiveSignals() + " / " + (max < 0 ? "-" : max.ToString());
            // The label can be updated from other threads, so it is set through Invoke when
            // needed.
            if (l_signalsCounter.InvokeRequired)
                l_signalsCounter.Invoke(new Action(() => l_signalsCounter.Text = text));
            else
                l_signalsCounter.Text = text;
        }

        /// <summary>
        /// Hides the rows of disabled signals while the option is on, shows every row otherwise.
        /// </summary>
        private void ApplyHideDisabledSignals()
        {
            CurrencyManager manager = (CurrencyManager)BindingContext[dgv_signals.Rows];
            // The current cell is cleared before visibility changes, so no row being hidden holds
            // it.
            dgv_signals.CurrentCell = null;
            foreach (DataGridViewRow row in dgv_signals.Rows)
                row.Visible = !mProject.HideDisabledRows || mProject.IsEnabledObject(Convert.ToInt32(row.Cells[0].Value) - 1);
        }

        private void cb_signalsHideDisabled_CheckedChanged(object sender, EventArgs e)
        {
            // The equality check makes programmatic changes of the box, such as the one in
            // InitializeSignalsControls, do nothing.
            if (mProject == null || mProject.HideDisabledRows == cb_signalsHideDisabled.Checked)
                return;
            mProject.HideDisabledRows = cb_signalsHideDisabled.Checked;
            ApplyHideDisabledSignals();
        }

        /// <summary>
        /// Deletes the project objects of the selected rows (the removable ones), from the last up,
        /// then fills the grid again.
        /// </summary>
        private void DeleteSelectedRows()
        {
            // Deleting is refused entirely while disabled rows are hidden.
            if (mProject.HideDisabledRows)
            {
                MetroMessageBox.Show(this, Properties.Resources.message_hiddenNotAvailable, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The selected cells become distinct 0-based indexes of removable objects, largest
            // first. Deleting from the highest index down keeps the lower indexes valid while the
            // list is walked: cells in rows showing 3, 5 and 5 give indexes 4 and 2, deleted in
            // that order.
            List<int> objects = dgv_signals.SelectedCells.Cast<DataGridViewCell>()
                .Select(c => Convert.ToInt32(dgv_signals.Rows[c.RowIndex].Cells[0].Value) - 1)
                .Distinct().Where(i => mProject.IsRemovableRow(i)).OrderByDescending(i => i).ToList();
            if (objects.Count == 0)
                return;
            // first is the lowest deleted index, and the view returns there, limited to the rows
            // that remain. With 10 rows and indexes 4 and 2 deleted, the top row becomes min(2, 10
            // - 1 - 2) = 2.
            int first = objects.Last();
            foreach (int index in objects)
                mProject.DeleteObject(index);
            // Conversion references are renumbered after the deletions and before the grid is
            // refilled.
            mProject.UpdateConversionIndexes();
            UpdateSignalsGridView(Math.Max(0, Math.Min(first, dgv_signals.Rows.Count - 1 - objects.Count)).ToString(), EventArgs.Empty);
            dgv_signals.ClearSelection();
            string message;
            // The project may report follow-up changes as a message; it receives the tool bar
            // built in InitializeSignalsControls.
            if (mProject.RowModificationPostActions(out message, (Signals_Tab_Utils)fl_specific_controls.Controls[0]))
                MetroMessageBox.Show(Application.OpenForms[0], message, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
        }

        private void b_insertRow_Click(object sender, EventArgs e)
        {
            // A single insert reuses the multiple-row insert: the count is set to 1 for the call,
            // and the user's count is restored afterwards.
            decimal count = n_rowsAdd.Value;
            n_rowsAdd.Value = 1;
            b_insertMultipleRows_Click(sender, e);
            n_rowsAdd.Value = count;
        }

        private void dgv_signals_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            // The grid never removes a row by itself; the project is changed instead, and the grid
            // is refilled from it.
            e.Cancel = true;
            if (!mProject.IsFixedRows())
                DeleteSelectedRows();
        }

        private void dgv_signals_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Delete outside cell editing removes the selected rows; while a cell is
            // being edited, the key goes to the editor.
            if (e.KeyCode == Keys.Delete && !dgv_signals.IsCurrentCellInEditMode && !mProject.IsFixedRows())
            {
                DeleteSelectedRows();
                e.Handled = true;
            }
        }

        private void b_signalsConfig_Click(object sender, EventArgs e)
        {
            EditSignalsColumns();
        }

        private void c_ControlChanged(object sender, EventArgs e)
        {
            valueFormChanged = true;
        }

        /// <summary>
        /// Sorts by the clicked column (the grid's columns are sorted programmatically).
        /// </summary>
        private void dgv_signals_MouseClick(object sender, MouseEventArgs e)
        {
            // Only header clicks on programmatically sorted columns sort. Clicking the column that
            // is already sorted ascending sorts it descending; any other click sorts ascending.
            DataGridView.HitTestInfo hit = dgv_signals.HitTest(e.X, e.Y);
            if (hit.Type != DataGridViewHitTestType.ColumnHeader || dgv_signals.Columns[hit.ColumnIndex].SortMode != DataGridViewColumnSortMode.Programmatic)
                return;
            DataGridViewColumn col = dgv_signals.Columns[hit.ColumnIndex];
            ListSortDirection direction = dgv_signals.SortedColumn == col && dgv_signals.SortOrder == SortOrder.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
            dgv_signals.Sort(col, direction);
        }

        private void dgv_signals_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            // A check box click is committed at once, so the new value reaches the cell without
            // leaving it.
            if (e.RowIndex >= 0 && dgv_signals.Columns[e.ColumnIndex] is DataGridViewCheckBoxColumn)
                dgv_signals.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dgv_signals_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Data errors are logged, and the grid's default error dialog is suppressed.
            JalvirixLog.WriteError(e.Exception);
            e.ThrowException = false;
        }

        /// <summary>
        /// Draws the line between the row groups of the pair (Project.IncludeTableBorder).
        /// </summary>
        private void dgv_signals_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            // Row 0 has no row above it to compare with.
            if (e.RowIndex < 1 || mProject == null)
                return;
            int cfgID = Convert.ToInt32(dgv_signals.Rows[e.RowIndex].Cells[0].Value) - 1;
            int lastIndex = Convert.ToInt32(dgv_signals.Rows[e.RowIndex - 1].Cells[0].Value) - 1;
            // The project decides from the object numbers of this row and the row above whether a
            // new group starts here. If so, the cell is painted normally and a grey line is drawn
            // along its top edge.
            if (!mProject.IncludeTableBorder(cfgID, lastIndex))
                return;
            e.Paint(e.CellBounds, DataGridViewPaintParts.All);
            e.Graphics.DrawLine(Pens.DimGray, e.CellBounds.Left, e.CellBounds.Top, e.CellBounds.Right, e.CellBounds.Top);
            e.Handled = true;
        }

        private void dgv_signals_Paint(object sender, PaintEventArgs e)
        {
            if (isLoading)
                return;
        }

        private void dgv_signals_Scroll(object sender, ScrollEventArgs e)
        {
            // Scrolling repaints the whole grid, so the group lines are redrawn.
            dgv_signals_Invalidate();
        }

        private void dgv_signals_MouseLeave(object sender, EventArgs e)
        {
            tt_signals.Hide(dgv_signals);
        }

        private void dgv_signals_Invalidate()
        {
            dgv_signals.Invalidate();
        }

        /// <summary>
        /// Exports the signals grid to an Excel workbook (JalvirixExcel).
        /// </summary>
        private void b_Export_Click(object sender, EventArgs e)
        {
            // The suggested name is the project file name without its extension, and the chosen
            // folder is remembered for the next export.
            string path = FileUtils.SaveFileDialog(IntesisPaths._PATH_EXPORTFILE, FileUtils.GetFilter(FileUtils.EDialogFilter.Excel), "Save file", Path.GetFileNameWithoutExtension(saveFileName ?? tb_configName.Text), true);
            if (string.IsNullOrEmpty(path))
                return;
            IntesisPaths._PATH_EXPORTFILE = Path.GetDirectoryName(path);
            Common_classes.Enums.Errors.ExcelExportError error;
            Cursor.Current = Cursors.WaitCursor;
            // The wait cursor covers the workbook generation, and the error code is shown in the
            // failure message.
            bool ok = new JalvirixExcel(path, dgv_signals, mProject).Generate(out error);
            Cursor.Current = Cursors.Default;
            if (ok)
                MetroMessageBox.Show(this, Properties.Resources.message_XLSExportedOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
            else
                MetroMessageBox.Show(this, Properties.Resources.message_errorXLSExport + " (" + error + ")", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
        }

        #endregion

        #region Configuration tab

        private void cb_configLicense_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Nothing happens with no project or with index -1 (no choice).
            if (mProject == null || cb_configLicense.SelectedIndex < 0)
                return;
            mProject.HeaderLicenseMode = cb_configLicense.SelectedIndex;
            // The connected gateway's license is passed when there is one, and null otherwise.
            mProject.SetManualLicense(cb_configLicense.SelectedIndex, connectedDevice == null ? null : connectedDevice.appLicense);
            UpdateSignalsCounter();
            // Only a change made through the control (the sender is a Control) on a project that
            // is not new marks it as modified; OpenProject calls this with a string sender.
            if (!IsNewProject && sender is Control)
                UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
        }

        private void tb_configName_Validating(object sender, CancelEventArgs e)
        {
            // A non-ASCII name cancels validation. This keeps the focus in the box and, through
            // ValidateChildren, stops the window from closing.
            if (!TypeUtils.IsASCII(tb_configName.Text))
            {
                MetroMessageBox.Show(this, Properties.Resources.message_projectNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        private void tb_configIP_Validated(object sender, EventArgs e)
        {
            // The project decides whether the text is a different address; only then is the
            // project marked as modified.
            if (mProject != null && mProject.ChangedIPDetected(tb_configIP.Text))
                UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
        }

        private void tb_configPwd_TextChanged(object sender, EventArgs e)
        {
            UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
        }

        /// <summary>
        /// Validates the control that last had the focus in the window holding container: false
        /// when it refuses its value.
        /// </summary>
        private bool ValidateSingleControl(Control container)
        {
            ContainerControl form = container == null ? null : container.FindForm();
            return form == null || form.Validate();
        }

        private void b_configConversions_Click(object sender, EventArgs e)
        {
            // The conversions dialog edits the project's filter and operation lists. After OK, the
            // conversion indexes are renumbered and the grid is refilled.
            using (frmConversions frm = new frmConversions(mProject.mFilters, mProject.mOperations))
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                if (frm.ShowDialog(this) == DialogResult.OK)
                {
                    mProject.UpdateConversionIndexes();
                    UpdateSignalsGridView("", EventArgs.Empty);
                    UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
                }
            }
        }

        private void b_internalExtra_Click(object sender, EventArgs e)
        {
            using (frmExtraProtocol frm = new frmExtraProtocol(mProject.ExtraProtocol))
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                // Nothing is rebuilt unless OK is pressed and a different protocol is chosen. A
                // change rebuilds the options, the embedded forms, the grid's columns and their
                // visibility, in that order.
                if (frm.ShowDialog(this) == DialogResult.OK && frm.ExtraProtocol != mProject.ExtraProtocol)
                {
                    mProject.ExtraProtocol = frm.ExtraProtocol;
                    InitializeProjectOptions();
                    InitializeConfigForms();
                    InitializeSignalsStructure();
                    SetVisibleColumns();
                    UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
                }
            }
        }

        private void b_internalExtraSummary_Click(object sender, EventArgs e)
        {
            // The extra tab's summary button: the pair checks the project and runs its pre-actions first.
            ((QuameTix.Protocols.MB.Internal.frmInternalMBS)p_configExtra.Controls[0]).b_summary_Click(sender, e);
        }

        private void b_usbSettings_Click(object sender, EventArgs e)
        {
            // Admin mode takes priority over support mode; otherwise, or when there is no
            // diagnostic box, the dialog opens in IDLE.
            QuameTix.AppMode mode = _frmDiagnosticBox != null && _frmDiagnosticBox.AdminMode ? QuameTix.AppMode.ADMIN
                : _frmDiagnosticBox != null && _frmDiagnosticBox.SupportMode ? QuameTix.AppMode.SUPPORT : QuameTix.AppMode.IDLE;
            using (frmUSBSettings frm = new frmUSBSettings(mProject.usbConfig, saveProjectPath, saveFileName, mProject, mode))
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                if (frm.ShowDialog(this) == DialogResult.OK)
                    UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
            }
        }

        /// <summary>
        /// Loads a binary configuration file into the project.
        /// </summary>
        private void b_loadXBL_Click(object sender, EventArgs e)
        {
            // A cancelled dialog gives no existing path, so nothing happens.
            string path = FileUtils.OpenFileDialog("", FileUtils.EDialogFilter.BinaryFile, "Open file");
            if (!File.Exists(path))
                return;
            // The binary file's data replaces values in the project, so the network and header
            // fields, the protocol forms and the grid are all refreshed from the project
            // afterwards.
            JalvirixXBL.UpdateProjectInfoFromXBL(File.ReadAllBytes(path), ref mProject);
            SetIBOXControls();
            SetHeaderControls();
            InitializeConfigForms();
            UpdateSignalsGridView("", EventArgs.Empty);
            UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
        }

        #endregion

        #region Menus

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The OEM about form is disposed when the dialog closes.
            using (MetroForm about = JalvirixOem.About)
            {
                about.StartPosition = FormStartPosition.CenterParent;
                about.ShowDialog(this);
            }
        }

        private void viewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (frmView frm = new frmView())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                // The chosen layout is applied at once, and it is stored as the new default when
                // its file exists.
                if (frm.ShowDialog(this) == DialogResult.OK)
                    SetDiagnosticLayout(frm.DiagLayout, EventArgs.Empty);
            }
        }

        private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntesisUpdater.Start(JalvirixOem.UpdateURL, false);
        }

        private void firmwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            using (frmFirmware frm = new frmFirmware(_mComm, connectedDevice))
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowDialog(this);
                // The firmware dialog can ask for the link to be closed; that is done after the
                // dialog has closed.
                if (frm.needDisconnect)
                    DisconnectFromDevice();
            }
        }

        private void FirmwareAvailable(object sender, MyEventArgs e)
        {
            if (InvokeRequired)
            {
                // BeginInvoke returns without waiting, so the raising thread is not held while the
                // icon changes.
                BeginInvoke(new EventHandler<MyEventArgs>(FirmwareAvailable), sender, e);
                return;
            }
            ts_firmware.Image = IntesisImages.ConvertImageByOem(Properties.Resources.check_INTESIS, true);
        }

        private void ct_mainControlTab_SelectedIndexChange(object sender, EventArgs e)
        {
            if (ct_mainControlTab.SelectedTab != null && !string.IsNullOrEmpty(ct_mainControlTab.SelectedTab.Text))
                JalvirixAnalytics.TrackTabClicked(ct_mainControlTab.SelectedTab.Text);
        }

        private void customControlTabTop1_MouseEnter(object sender, MouseEventArgs e)
        {
            ct_mainControlTab.Refresh();
        }

        private void customControlTabTop1_MouseLeave(object sender, EventArgs e)
        {
            ct_mainControlTab.Refresh();
        }

        private void customTabControlLeft1_MouseEnter(object sender, MouseEventArgs e)
        {
            ct_configControlTab.Refresh();
        }

        private void b_signalsFontSize_MouseEnter(object sender, EventArgs e)
        {
            b_signalsFontSize.BackColor = Color.White;
        }

        private void b_signalsFontSize_MouseLeave(object sender, EventArgs e)
        {
            b_signalsFontSize.BackColor = Color.Transparent;
        }

        #endregion

        #region Connection

        private void b_connect_Click(object sender, EventArgs e)
        {
            // A discovery still running would disconnect the new link when it ends.
            if (discoverThread != null && discoverThread.IsAlive)
                KillDiscoverThread();
            ConnectToDevice(rb_connectionUSB.Checked ? ConnMode.Serial : ConnMode.TCP);
        }

        private void b_disconnect_Click(object sender, EventArgs e)
        {
            DisconnectFromDevice();
        }

        private void tb_connectionDevice_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
                b_connect_Click(sender, e);
        }

        /// <summary>
        /// The connect button beside the tabs connects to the device of the project, or
        /// disconnects a connected one.
        /// </summary>
        private void b_subConnect_Click(object sender, EventArgs e)
        {
            // The side button toggles: it disconnects a live link, and otherwise acts as the
            // connect button.
            if (_mComm != null && _mComm.Connected)
                DisconnectFromDevice();
            else
                b_connect_Click(sender, e);
        }

        private void b_subConnect_MouseEnter(object sender, EventArgs e)
        {
            b_subConnect.BackColor = JalvirixOem.CorporativeColorDark;
        }

        private void b_subConnect_MouseLeave(object sender, EventArgs e)
        {
            // On mouse leave, the colour matches the link's state, as ArrangeConnectionControls
            // sets it.
            b_subConnect.BackColor = _mComm != null && _mComm.Connected ? JalvirixOem.CorporativeColorConnected : JalvirixOem.CorporativeColor;
        }

        private void rb_connectionIP_CheckedChanged(object sender, EventArgs e)
        {
            // Only the button that becomes checked refreshes, so switching between IP and USB
            // refreshes once.
            if (rb_connectionIP.Checked)
                b_refresh_Click(sender, e);
        }

        private void rb_connectionUSB_CheckedChanged(object sender, EventArgs e)
        {
            if (rb_connectionUSB.Checked)
                b_refresh_Click(sender, e);
        }

        /// <summary>
        /// Lists the gateways found on the network (IP) or the serial ports (USB).
        /// </summary>
        private void b_refresh_Click(object sender, EventArgs e)
        {
            // Nothing is listed without a communication object or while connected.
            if (_mComm == null || _mComm.Connected)
                return;
            lb_devices.Items.Clear();
            if (rb_connectionUSB.Checked)
            {
                // USB lists the serial ports at once; IP starts a network discovery, which fills
                // the list later.
                foreach (string port in V6CommObject.DiscoverSerialPorts())
                    lb_devices.Items.Add(port);
            }
            else
            {
                DiscoverDevices();
            }
        }

        private void lb_devices_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lb_devices.SelectedIndex < 0)
                return;
            if (rb_connectionUSB.Checked)
            {
                tb_connectionDevice.Text = lb_devices.SelectedItem.ToString();
                return;
            }
            // IP devices are found by the gateway name shown. If two gateways share a name, the
            // first one found is used.
            DiscoveredDevice device = _discoveredDevices.FirstOrDefault(d => d.gatewayName == lb_devices.SelectedItem.ToString());
            if (device == null)
                return;
            // A gateway that reports no port gets 23.
            tb_connectionDevice.Text = TypeUtils.ConvertIPPortToString(device.ip, string.IsNullOrEmpty(device.port) ? "23" : device.port);
            FillDeviceInformationDataGrid(device);
        }

        private void lb_devices_DrawItem(object sender, DrawItemEventArgs e)
        {
            // The list is owner-drawn, with selected text in white and other text in black. For
            // index -1 only the background and focus are drawn.
            e.DrawBackground();
            if (e.Index >= 0)
            {
                bool isSelected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
                using (Brush brush = new SolidBrush(isSelected ? Color.White : Color.Black))
                    e.Graphics.DrawString(lb_devices.Items[e.Index].ToString(), e.Font, brush, e.Bounds);
            }
            e.DrawFocusRectangle();
        }

        private void AddItemInListBox(ListBox lb, List<DiscoveredDevice> devices)
        {
            if (lb.InvokeRequired)
            {
                // Called from discovery; Invoke reruns it on the list's thread and waits.
                lb.Invoke(new AddItemInListBoxCallback(AddItemInListBox), lb, devices);
                return;
            }
            // The list is rebuilt by gateway name from the whole device list each time.
            lb.Items.Clear();
            foreach (DiscoveredDevice d in devices)
                lb.Items.Add(d.gatewayName);
        }

        /// <summary>
        /// The rows of the device information tab, filled from the connected or chosen device.
        /// </summary>
        private void CreateDeviceInfoTab()
        {
            // Fourteen rows in a fixed order. FillDeviceInformationDataGrid asks
            // DeviceUtils.ReturnCellValue for each row by its position, so this order must match
            // that one.
            string[] names =
            {
                Properties.Resources.cell_gwName, Properties.Resources.cell_serialNumber, Properties.Resources.cell_appName,
                Properties.Resources.cell_license, Properties.Resources.cell_licenseComment, Properties.Resources.cell_appVersion,
                Properties.Resources.cell_cfgFileDate, Properties.Resources.cell_macAddress, Properties.Resources.cell_IPAddress,
                Properties.Resources.cell_netMask, Properties.Resources.cell_gateway, Properties.Resources.cell_dhcp,
                Properties.Resources.cell_dateTime, Properties.Resources.cell_upTime
            };
            dgv_deviceInfo.Rows.Clear();
            foreach (string name in names)
                dgv_deviceInfo.Rows.Add(name, "-");
            dgv_deviceInfo.ClearSelection();
        }

        private void FillDeviceInformationDataGrid(DiscoveredDevice device)
        {
            if (dgv_deviceInfo.InvokeRequired)
            {
                dgv_deviceInfo.Invoke(new Action(() => FillDeviceInformationDataGrid(device)));
                return;
            }
            for (int i = 0; i < dgv_deviceInfo.Rows.Count; i++)
                dgv_deviceInfo.Rows[i].Cells[1].Value = device == null ? "-" : DeviceUtils.ReturnCellValue(i, device);
            dgv_deviceInfo.ClearSelection();
        }

        /// <summary>
        /// The connection tab's buttons and the status label for each state of the link.
        /// </summary>
        private void ArrangeConnectionControls(CommStatus status)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<CommStatus>(ArrangeConnectionControls), status);
                return;
            }
            // While connecting (Waiting), connect is disabled but disconnect is enabled, so an
            // attempt can be abandoned. The address, password, transport and refresh are usable
            // only while not connected.
            bool connected = status == CommStatus.Connected;
            b_connect.Enabled = status == CommStatus.NotConnected;
            b_disconnect.Enabled = status != CommStatus.NotConnected;
            b_refresh.Enabled = status == CommStatus.NotConnected;
            rb_connectionIP.Enabled = status == CommStatus.NotConnected;
            // USB stays disabled for the project type that has no serial link.
            rb_connectionUSB.Enabled = status == CommStatus.NotConnected && !(mProject != null && mProject.CompatibilityID == CompId.IBOX_MBTCP_DALI_i);
            tb_connectionDevice.Enabled = status == CommStatus.NotConnected;
            tb_connectionPwd.Enabled = status == CommStatus.NotConnected;
            l_connected.Text = status == CommStatus.Connected ? "Connected" : status == CommStatus.Waiting ? "Connecting..." : "Not connected";
            p_connected.BackColor = connected ? JalvirixOem.CorporativeColorConnected : JalvirixOem.DisabledColor;
            b_subConnect.BackColor = connected ? JalvirixOem.CorporativeColorConnected : JalvirixOem.CorporativeColor;
            SetSendReceiveButtonsConnected(connected);
            // Any state other than connected forgets the connected gateway, so the license handler
            // then passes null.
            if (!connected)
                connectedDevice = null;
        }

        /// <summary>
        /// Text received from the gateway: its information (INFO answer) fills connectedDevice or,
        /// while discovering, the list of gateways; every line goes to the diagnostic window of
        /// its side (0 internal, 1 external, other the console).
        /// </summary>
        private void CommReceived(object sender, EventArgs e)
        {
            // The text may hold several lines joined by CR LF. Each line is handled on its own,
            // and empty lines and the echoed INFO? request are skipped.
            string[] lines = System.Text.RegularExpressions.Regex.Split(sender.ToString(), "\r\n");
            foreach (string line in lines)
            {
                if (line.Length == 0 || line == "INFO?")
                    continue;
                // A line with appName= starts collecting an information answer, and later lines
                // are added until the line END, which is not added. For example, appName=A, then
                // one more line, then END builds one device from the first two lines.
                if (line.Contains("appName=") || (deviceInfo.Length > 0 && line != "END"))
                    deviceInfo += line;
                // At END the collected text becomes a device, and the buffer is emptied. While
                // discovering, a device not already in the list is added under a lock on the list;
                // otherwise it becomes the connected gateway, with its address or port taken from
                // the link itself.
                if (line.Contains("END") && deviceInfo.Length > 0)
                {
                    DiscoveredDevice device = new DiscoveredDevice();
                    DeviceUtils.ExtractRelevantInformation(ref device, deviceInfo);
                    deviceInfo = "";
                    if (_mComm.Discovering)
                    {
                        lock (_discoveredDevices)
                        {
                            if (!DeviceUtils.DeviceAlreadyDiscovered(device, _discoveredDevices))
                                _discoveredDevices.Add(device);
                        }
                    }
                    else
                    {
                        device.ip = _mComm.ConnectionMode == ConnMode.TCP ? _mComm.addressIP : device.ip;
                        device.comPort = _mComm.ConnectionMode == ConnMode.Serial ? _mComm.portSerial : device.comPort;
                        connectedDevice = device;
                        FillDeviceInformationDataGrid(device);
                    }
                    continue;
                }
                // During discovery no line is traced. Otherwise information lines are traced as
                // well, each prefixed with "> " to mark it as received; windows not yet created
                // are skipped.
                if (_mComm.Discovering)
                    continue;

                string trace = "> " + line;
                if (line.StartsWith("0") && _frmDiagnosticInternal != null)
                    _frmDiagnosticInternal.WriteInformation(trace, false);
                else if (line.StartsWith("1") && _frmDiagnosticExternal != null)
                    _frmDiagnosticExternal.WriteInformation(trace, false);
                else if (_frmDiagnosticConsole != null)
                    _frmDiagnosticConsole.WriteInformation(trace, false);
            }
        }

        /// <summary>
        /// The gateway answered from its boot loader: only the console can be used.
        /// </summary>
        private void ShowConsole(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(ShowConsole), sender, e);
                return;
            }
            ct_mainControlTab.SelectedTab = tp_diagnosticTab;
            if (_frmDiagnosticConsole != null)
                _frmDiagnosticConsole.Activate();
        }

        private void UpdateTransferPorgressBar(object sender, EventArgs e)
        {
            // The byte count is read before marshalling; BeginInvoke then updates the bar without
            // making the caller wait.
            int sent = Convert.ToInt32(sender);
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(UpdateTransferPorgressBar), sender, e);
                return;
            }
            // The value is capped at the bar's maximum, because WinForms throws for a value above
            // it.
            pb_transferXBL.Value = Math.Min(sent, pb_transferXBL.Maximum);
            l_bytesSent.Text = Properties.Resources.transfer_bytesSent + " " + sent + " / " + TotalBytesForSend;
        }

        private void UpdateReceptionProgressBar(object sender, EventArgs e)
        {
            // The sender has the form "position;total"; for example "512;2048" shows 512 of 2048.
            // A total of 0 still gives the bar a maximum of 1, so the value stays in range.
            string[] parts = sender.ToString().Split(';');
            int position = Convert.ToInt32(parts[0]);
            int total = Convert.ToInt32(parts[1]);
            if (InvokeRequired)
            {
                BeginInvoke(new EventHandler(UpdateReceptionProgressBar), sender, e);
                return;
            }
            TotalBytesRec = total;
            pb_transferXBL.Maximum = Math.Max(total, 1);
            pb_transferXBL.Value = Math.Min(position, pb_transferXBL.Maximum);
            l_bytesSent.Text = "Bytes received: " + position + " / " + total;
        }

        #endregion

        #region Diagnostic

        /// <summary>
        /// Creates the diagnostic windows of the open project and joins their requests.
        /// </summary>
        private bool InitializeDiagnosticForms()
        {
            try
            {
                // The replaced windows' threads are stopped; left running, they would loop on the closed windows.
                StopDiagnosticThreads();
                // Every docked window is closed before the new ones are made for the project.
                foreach (IDockContent content in p_diagnostic.Contents.ToList())
                    content.DockHandler.Close();
                _frmDiagnosticConsole = new frmDiagnosticConsole(mLog);
                _frmDiagnosticInternal = new frmDiagnosticInternal(mLog);
                _frmDiagnosticExternal = new frmDiagnosticExternal(mLog);
                _frmDiagnosticSignals = new frmDiagnosticSignals(mProject, _mComm);
                _frmDiagnosticBox = new frmDiagnosticBox();
                _frmDiagnosticInternal.Text = mProject.GetInternalTabName();
                _frmDiagnosticExternal.Text = mProject.GetExternalTabName();

                // Console input is sent as typed. The internal and external windows prefix their
                // commands with 0 or 1 plus their protocol prefix, so the trace returns to the
                // same window.
                _frmDiagnosticConsole.SendInfoCallback += (s, e) => SendStringToDevice(s.ToString());
                _frmDiagnosticInternal.SendCommandRequestWithPrefix += (s, e) => SendCommandWithPrefix("0" + mProject.GetInternalPrefix(), s);
                _frmDiagnosticExternal.SendCommandRequestWithPrefix += (s, e) => SendCommandWithPrefix("1" + mProject.GetExternalPrefix(), s);
                _frmDiagnosticBox.EnableConsoleLogs += EnableConsoleLogs;
                _frmDiagnosticBox.DisableConsoleLogs += DisableConsoleLogs;
                _frmDiagnosticBox.SendCommandRequest += (s, e) => SendStringToDevice(s.ToString());
                // A prefixed request from the box goes to both sides, internal first.
                _frmDiagnosticBox.SendCommandRequestWithPrefix += (s, e) =>
                {
                    SendCommandWithPrefix("0" + mProject.GetInternalPrefix(), s);
                    SendCommandWithPrefix("1" + mProject.GetExternalPrefix(), s);
                };
                _frmDiagnosticBox.EnableDisableAdminMode += (s, e) => _frmDiagnosticBox.AdminMode = !_frmDiagnosticBox.AdminMode;
                _frmDiagnosticBox.EnableSupportMode += (s, e) => _frmDiagnosticBox.SupportMode = !_frmDiagnosticBox.SupportMode;
                _frmDiagnosticBox.PerformHardwareTest += PerformHardwareTest;
                _frmDiagnosticBox.SetDiagnosticLayout += SetDiagnosticLayout;
                // The send and receive buttons follow whether the link is up at this moment.
                SetSendReceiveButtonsConnected(_mComm != null && _mComm.Connected);
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        private bool SendCommandWithPrefix(string prefix, object command)
        {
            // Nothing is sent without a live link, and the false result reports that. The text
            // sent is the prefix, a colon, then the command: "0" plus prefix p and command c gives
            // "0p:c".
            if (_mComm == null || !_mComm.Connected)
                return false;
            SendStringToDevice(prefix + ":" + command);
            return true;
        }

        /// <summary>
        /// Shows the diagnostic windows in the DockPanel of the diagnostic tab, in the layout the
        /// user chose last.
        /// </summary>
        private void InitializeDiagnosticViewer()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(InitializeDiagnosticViewer));
                return;
            }
            if (_frmDiagnosticBox == null)
                return;
            // The last chosen layout is stored in the configuration, with layout_1.xml used when
            // none has been stored.
            SetDiagnosticLayout(mConfig.GetConfigParam("DiagnosticLayout", "layout_1.xml", "SW"), EventArgs.Empty);
        }

        /// <summary>
        /// Places the diagnostic windows as the layout file (layout_N.xml beside the program)
        /// says; the sender is the file name.
        /// </summary>
        private void SetDiagnosticLayout(object sender, EventArgs e)
        {
            string layout = sender.ToString();
            string layoutPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "layouts", layout);
            DockContent[] windows = { _frmDiagnosticBox, _frmDiagnosticSignals, _frmDiagnosticConsole, _frmDiagnosticInternal, _frmDiagnosticExternal };
            // All five windows are first taken out of the panel, so the layout file can place
            // them.
            foreach (DockContent window in windows)
                window.DockPanel = null;
            if (File.Exists(layoutPath))
            {
                // Each entry in the file is matched to the window whose type's full name equals
                // its persist string. The chosen layout is stored only when its file exists.
                p_diagnostic.LoadFromXml(layoutPath, persist => windows.FirstOrDefault(w => w.GetType().ToString() == persist));
                mConfig.SaveConfigParam("DiagnosticLayout", layout, "SW");
            }
            // Windows the file did not place, or all of them when there is no file, are shown: the
            // box docked at the top, the others as documents.
            foreach (DockContent window in windows)
            {
                if (window.DockPanel == null)
                    window.Show(p_diagnostic, window == _frmDiagnosticBox ? DockState.DockTop : DockState.Document);
            }
        }

        private void EnableConsoleLogs(object sender, EventArgs e)
        {
            // Automatic logging is marked along with its start time before each window switches to
            // logging.
            mLog.isAutoLogMode = true;
            mLog.autoLogInitialized = DateTime.Now;
            _frmDiagnosticConsole.EnableLogs();
            _frmDiagnosticInternal.EnableLogs();
            _frmDiagnosticExternal.EnableLogs();
            _frmDiagnosticBox.EnableLogs();
        }

        private void DisableConsoleLogs(object sender, EventArgs e)
        {
            mLog.isAutoLogMode = false;
            _frmDiagnosticConsole.DisableLogs();
            // Turning logs off passes each window the link's current settings. The box gets
            // whether either side is on and the higher of the two debug levels; for example,
            // levels 2 and 3 give 3.
            _frmDiagnosticInternal.DisableLogs(_mComm.internalCommsEnabled, _mComm.internalDebugLevel);
            _frmDiagnosticExternal.DisableLogs(_mComm.externalCommsEnabled, _mComm.externalDebugLevel);
            _frmDiagnosticBox.DisableLogs(_mComm.internalCommsEnabled || _mComm.externalCommsEnabled, Math.Max(_mComm.internalDebugLevel, _mComm.externalDebugLevel));
        }

        private void PerformHardwareTest(object sender, EventArgs e)
        {
            // The hardware test runs modally with the link and both protocols of the project.
            using (frmHardwareTest frm = new frmHardwareTest(_mComm, mProject._internalProtocol, mProject._externalProtocol))
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                frm.ShowDialog(this);
            }
        }

        #endregion

        #region Controls from other threads

        private void SetControlProperties(Control ctrl, Color backColor, bool enabled, bool visible)
        {
            // Each helper below reruns itself through Invoke on the control's own thread when
            // called from another thread, and waits until the change is made.
            if (ctrl.InvokeRequired)
            {
                ctrl.Invoke(new SetControlPropertiesCallback(SetControlProperties), ctrl, backColor, enabled, visible);
                return;
            }
            ctrl.BackColor = backColor;
            ctrl.Enabled = enabled;
            ctrl.Visible = visible;
        }

        private void SetControlVisible(Control ctrl, bool visible)
        {
            if (ctrl.InvokeRequired)
                ctrl.Invoke(new SetControlVisibleCallback(SetControlVisible), ctrl, visible);
            else
                ctrl.Visible = visible;
        }

        private void Enablebutton(Button b, bool enabled)
        {
            if (b.InvokeRequired)
                b.Invoke(new EnablebuttonCallback(Enablebutton), b, enabled);
            else
                b.Enabled = enabled;
        }

        private void SetControlLocation(Control ctrl, Point location)
        {
            if (ctrl.InvokeRequired)
                ctrl.Invoke(new SetControlLocationCallback(SetControlLocation), ctrl, location);
            else
                ctrl.Location = location;
        }

        private void SetSuspendLayout(Control ctrl)
        {
            if (ctrl.InvokeRequired)
                ctrl.Invoke(new SuspendLayoutCallback(SetSuspendLayout), ctrl);
            else
                ctrl.SuspendLayout();
        }

        private void SetResumeLayout(Control ctrl)
        {
            if (ctrl.InvokeRequired)
                ctrl.Invoke(new ResumeLayoutCallback(SetResumeLayout), ctrl);
            else
                ctrl.ResumeLayout();
        }

        private void SetControlImage(Control ctrl, Image image)
        {
            if (ctrl.InvokeRequired)
                ctrl.Invoke(new SetControlImageCallback(SetControlImage), ctrl, image);
            else
                ctrl.BackgroundImage = image;
        }

        private void SetTextInLabel(Control l, string text, Font f, Color c)
        {
            if (l.InvokeRequired)
            {
                l.Invoke(new SetTextInLabelCallback(SetTextInLabel), l, text, f, c);
                return;
            }
            l.Text = text;
            l.Font = f;
            l.ForeColor = c;
        }

        /// <summary>
        /// Fills the panel with one news block a feed item, in the feed's order.
        /// </summary>
        private void CreateRSSBlocks(Panel p_rssNews, List<RssNews> info)
        {
            if (p_rssNews.InvokeRequired)
            {
                p_rssNews.Invoke(new CreateRSSBlocksCallback(CreateRSSBlocks), p_rssNews, info);
                return;
            }
            // The panel is emptied first, so reloading the news replaces the blocks instead of
            // adding to them.
            p_rssNews.Controls.Clear();
            foreach (RssNews item in info)
            {
                p_rssNews.Controls.Add(new RssBlock(item));
            }
        }

        #endregion
    }

}
