using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using GatewayStandIn;
using JalvirixComm;
using QuameTix.Projects;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.External;
using QuameTix.Protocols.BAC.Internal;
using Xunit;

namespace QuameTix.Tests
{
    /// <summary>
    /// The BACnet pairs run from the main window: a new project from the wizard's template, the
    /// BACnet server, router and client tabs and their windows, the saved file, and the gateway
    /// stand-in the window is connected to.
    /// </summary>
    public class MainWindowBacnetTests
    {
        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        private static T Field<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(target);
        }

        private static void WaitFor(Func<bool> done, int timeoutMs = 20000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        private static string Texts(Control control)
        {
            return (control.Text + " " + string.Join(" ", control.Controls.Cast<Control>().Select(Texts))).Trim();
        }

        private static readonly List<string> Messages = new List<string>();

        /// <summary>
        /// The main window with a new project of the named template, connected over TCP to a
        /// gateway stand-in that runs the pair's application (appName), which the main window
        /// checks. Message boxes are answered Yes (their text kept in Messages); another modal
        /// window is handed to drive, once, after the timer's tick, until it answers true.
        /// </summary>
        private static void WithNewProject(string template, string appName, Action<frmMain> job, Func<Form, bool> drive = null)
        {
            Messages.Clear();
            string devices = Path.GetTempFileName();
            File.WriteAllText(devices, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "devices.txt")).Replace("appName=IBOX-BAC-KNX", "appName=" + appName));
            Gateway gateway = new Gateway(0, devices, "");
            File.Delete(devices);
            gateway.Start();
            var main = new frmMain();
            var done = new List<Form>();
            Exception error = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible && !done.Contains(f)).ToList())
                    {
                        if (form.GetType().Name.Contains("MessageBox"))
                        {
                            Messages.Add(form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(form) as string ?? Texts(form));
                            form.DialogResult = DialogResult.Yes;
                        }
                        else if (drive != null)
                        {
                            // Driven after the tick, once a window: a dialog it opens runs its own
                            // loop, in which the timer goes on ticking only when its tick is over.
                            done.Add(form);
                            form.BeginInvoke((Action)(() =>
                            {
                                try
                                {
                                    if (!drive(form))
                                        done.Remove(form);
                                }
                                catch (Exception ex)
                                {
                                    error = error ?? ex;
                                    form.Close();
                                }
                            }));
                        }
                    }
                };
                timer.Start();
                try
                {
                    main.Show();
                    Application.DoEvents();
                    // The main window opens the template the wizard gives (b_wizardNext_Click) or the
                    // edition forces (ForceCreateNewProject), from the templates folder beside the
                    // program; the test host has no entry assembly to find that folder by (so its
                    // wizard lists nothing), and the template is handed to the second path.
                    Call(main, "ForceCreateNewProject", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", template + ".tmpl"));
                    Assert.Empty(Messages);

                    Find<RadioButton>(main, "rb_connectionIP").Checked = true;
                    // A gateway the discovery finds on this machine fills the address when it is
                    // listed: the discovery ends before the stand-in's address is typed.
                    Field<Thread>(main, "discoverThread")?.Join(5000);
                    Application.DoEvents();
                    Find<Control>(main, "tb_connectionDevice").Text = "127.0.0.1:" + gateway.Port;
                    Find<Control>(main, "tb_connectionPwd").Text = "";
                    Call(main, "b_connect_Click", null, EventArgs.Empty);
                    WaitFor(() => Field<V6CommObject>(main, "_mComm").Connected);
                    WaitFor(() => Field<object>(main, "connectedDevice") != null);
                    Application.DoEvents();
                    Assert.Empty(Messages);
                    job(main);
                    if (error != null)
                        throw new Exception("driving a window", error);
                }
                finally
                {
                    Field<Thread>(main, "discoverThread")?.Join(5000);
                    Application.DoEvents();
                    Call(main, "DisconnectFromDevice");
                    main.Dispose();
                    gateway.Stop();
                }
            }
        }

        /// <summary>Shows a tab of the project's configuration page, as a user clicks it, and gives its window.</summary>
        private static Form ConfigTab(frmMain main, string page, string panel)
        {
            Field<TabControl>(main, "ct_mainControlTab").SelectedTab = Field<TabPage>(main, "tp_configTab");
            Field<TabControl>(main, "ct_configControlTab").SelectedTab = Field<TabPage>(main, page);
            Application.DoEvents();
            return (Form)Find<Panel>(main, panel).Controls[0];
        }

        private static void Click(Control form, string button)
        {
            Find<Button>(form, button).PerformClick();
        }

        private static string SavedFile(frmMain main)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + "." + JalvirixOem.ProjectExtension);
            main.GetType().GetField("saveProjectPath", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, path);
            Assert.True((bool)Call(main, "SaveConfiguration"));
            return path;
        }

        private static DataGridView SignalsTab(frmMain main)
        {
            Field<TabControl>(main, "ct_mainControlTab").SelectedTab = Field<TabPage>(main, "tp_signalsTab");
            Application.DoEvents();
            return Find<DataGridView>(main, "dgv_signals");
        }

        private static DataGridViewCell Cell(DataGridView grid, int row, string header)
        {
            return grid.Rows[row].Cells[grid.Columns.Cast<DataGridViewColumn>().First(c => c.HeaderText == header).Index];
        }

        [Fact]
        public void ServerObjectsAndTheirCalendarsSchedulesTrendLogsClassesAndTextsAreEditedFromTheBacnetTabAndSaved()
        {
            string path = null;
            WithNewProject("BACnet-ModbusMaster", "IBOX-BAC-MBM", main =>
            {
                DataGridView grid = SignalsTab(main);
                Call(main, "b_insertRow_Click", null, EventArgs.Empty);
                Call(main, "b_insertRow_Click", null, EventArgs.Empty);
                Assert.Equal(2, grid.Rows.Count);
                // The second object becomes an analog value, which a schedule can write.
                grid.CurrentCell = Cell(grid, 1, "Type");
                grid.BeginEdit(true);
                ((ComboBox)grid.EditingControl).SelectedItem = "2: AV";
                grid.EndEdit();

                Form server = ConfigTab(main, "tabPage3", "p_configInternal");
                Assert.IsType<frmInternalBacnet>(server);
                Find<CheckBox>(server, "cb_advancedConfig").Checked = true;
                Application.DoEvents();
                foreach (string b in new[] { "b_calendars", "b_notifClass", "b_binaryState", "b_multiState", "b_trendLogs", "b_schedulers" })
                    Click(server, b);

                // The first object takes the new notification class in the signals grid.
                grid = SignalsTab(main);
                grid.ClearSelection();
                // A column the template hides, shown as the signals columns window shows it.
                Cell(grid, 0, "NC").OwningColumn.Visible = true;
                grid.CurrentCell = Cell(grid, 0, "NC");
                grid.BeginEdit(true);
                ((TextButton)grid.EditingControl).PerformButtonClick();
                grid.EndEdit();
                path = SavedFile(main);
            }, dialog =>
            {
                switch (dialog)
                {
                    case frmCalendars f:
                        Click(f, "b_addCalendar");
                        Click(f, "b_addEntry");
                        Find<Control>(f, "tb_entryName").Text = "Holiday";
                        Click(f, "b_save");
                        return true;
                    case frmNC f:
                        Click(f, "b_addNC");
                        Click(f, "b_addDestListItem");
                        Click(f, "b_save");
                        return true;
                    case frmNCSelection f:
                        Find<CheckBox>(f, "cb_emptyNC").Checked = false;
                        Find<ComboBox>(f, "cb_nc").SelectedIndex = 0;
                        Click(f, "b_save");
                        return true;
                    case frmBinaryStateText f:
                        Click(f, "b_addStateTextRow");
                        Click(f, "b_Save");
                        return true;
                    case frmMultiStateText f:
                        Click(f, "b_addStateTextRow");
                        Click(f, "b_Save");
                        return true;
                    case frmTrendLogs f:
                        Click(f, "b_addTrendLog");
                        Click(f, "b_addObjects");
                        Click(f, "b_save");
                        return true;
                    case frmTrendLogObjectSelect f:
                        // The first object offered: the analog input for the trend log, the
                        // analog value (the only one offered) for the schedule.
                        Find<DataGridView>(f, "dgv_objects").Rows[0].Cells[0].Value = true;
                        Click(f, "b_save");
                        return true;
                    case frmSchedulers f:
                        Click(f, "b_addSchedule");
                        var week = Find<DataGridView>(f, "dgv_week");
                        week.CurrentCell = week.Rows[2].Cells[0];
                        Click(f, "b_editDay");
                        Click(f, "b_addObjects");
                        Click(f, "b_save");
                        return true;
                    case frmWeekSchedSettings f:
                        Click(f, "b_addTV");
                        Click(f, "b_save");
                        return true;
                }
                return false;
            });
            var saved = new XmlDocument();
            saved.Load(path);
            File.Delete(path);
            XmlNode bac = saved.SelectSingleNode("/Project/InternalProtocol");
            Assert.Equal("Holiday", bac.SelectSingleNode("BACnetCalendars/BACnetCalendarObject/CalendarEntries/CalendarEntry/Description").InnerText);
            Assert.Single(bac.SelectNodes("NotificationClasses/NotificationClassObject/BACNetDestinations/BACnetDestinationObject"));
            Assert.Single(bac.SelectNodes("BinaryStateTextTables/LUT"));
            Assert.Single(bac.SelectNodes("MultiStateTextTables/LUT"));
            Assert.Equal("0", bac.SelectSingleNode("BACnetTrendLogs/TrendLogObject/ObjIds/Id").InnerText);
            XmlNode schedule = bac.SelectSingleNode("BACnetSchedulers/BACnetSchedulerObject");
            Assert.Single(schedule.SelectNodes("WeeklyScheduler/Wednesday/TimeValue"));
            Assert.Equal(JalvirixBACnet.GetObjectID(BacnetType.AV, 1).ToString(), schedule.SelectSingleNode("ObjIds/Id").InnerText);
            XmlNodeList objects = bac.SelectNodes("BACnetObject");
            Assert.Equal("0", objects[0].SelectSingleNode("NotificationClass/@Id").Value);
            Assert.Equal(((int)BacnetType.AV).ToString(), objects[1].SelectSingleNode("BACType").InnerText);
        }
    }
}
