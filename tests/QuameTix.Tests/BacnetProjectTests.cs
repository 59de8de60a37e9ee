/*
 * Tests BACnet server projects paired with DALI, MD and SM gateways, plus the window that counts a
 * server's objects. Helpers read private fields and call private handlers through reflection, give
 * the project's update events a subscriber, and drive the protocol tabs' handlers as a user's
 * edits would. Each project test checks that the BACnet objects stay one per external signal, with
 * ConfigID numbered 0 to n-1. It then saves the project to its XML file and reads it into a new
 * instance that must hold the same objects. WithDialog drives modal dialogs from a timer so a test
 * can read them and close them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.BAC.Internal;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.DALI.External;
using QuameTix.Protocols.MD;
using QuameTix.Protocols.MD.Models;
using QuameTix.Protocols.SM;
using QuameTix.Projects;
using Xunit;

namespace QuameTix.Tests
{
    public class BacnetProjectTests
    {
        /// <summary>A BACnet-DALI template: one port with no ECG yet, its first group in use.</summary>
        private const string DALI_TEMPLATE =
            "<ExternalProtocol><Ports>1</Ports><DefaultECGParams /><PortList>" +
            "<Port Index='0' ChannelID='0'><UpdateOnInit>False</UpdateOnInit><ECGList />" +
            "<GroupList><Group Index='0' Description='Ground floor' Enabled='True' Port='0' /><Group Index='1' Description='First floor' Enabled='False' Port='0' /></GroupList></Port>" +
            "</PortList><Signals /></ExternalProtocol>";

        private static T Field<T>(object owner, string name)
        {
            // Looks the field up on the runtime type, public or not. A private field declared in a
            // base class is not found, and a missing field ends in a NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        private static void Call(object owner, string name, params object[] args)
        {
            // Looks the method up on the runtime type, public or not. Overloads with the same name
            // make the lookup throw. An exception thrown by the method comes back wrapped in a
            // TargetInvocationException.
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        private static T Listened<T>(T project) where T : Project
        {
            // Empty handlers give the update events a subscriber, as an open project window would.
            project.UpdateNeedSave += (s, e) => { };
            project.UpdateSignalsGridView += (s, e) => { };
            project.UpdateThisSignalGridView += (s, e) => { };
            return project;
        }

        /// <summary>Saves the project in its file and reads both protocols back into a new project of its class.</summary>
        private static T ReadBack<T>(T project, string internalName, string externalName) where T : Project
        {
            // Only the two protocol names are given; the other arguments are null.
            XmlDocument file = project.GetXMLProject(internalName, externalName, null, null, null);
            // The new project is built through its (internal, external, bool) constructor, always
            // with BACNET as internal, the same external protocol and false.
            T read = (T)Activator.CreateInstance(typeof(T), Internal_Protocol.BACNET, project._externalProtocol, false);
            // Conversions are read before either protocol, straight into the new project's
            // operation and filter fields.
            JalvirixXML.ParseConversionsFromXML(file.SelectSingleNode("/Project/IBOX/Conversions"), out read.mOperations, out read.mFilters);
            read.ParseInternalProtocol(file.SelectSingleNode("/Project/InternalProtocol"));
            read.ParseExternalProtocol(file.SelectSingleNode("/Project/ExternalProtocol"));
            return read;
        }

        private static IEnumerable<string> Objects(InternalBacNet bac)
        {
            // One string per object made from ConfigID, type, instance, name and Active. Comparing
            // these sequences checks their order as well as their content.
            return bac.BacObjects.Select(x => x.ConfigID + " " + x.TypeIndex + ":" + x.BacInstance + " " + x.Name + " " + x.Active);
        }

        /// <summary>Runs open, which shows a modal window of type T, and reads the window once it shows.</summary>
        private static void WithDialog<T>(Action open, Action<T> read) where T : Form
        {
            // An exception thrown inside a timer tick would not reach the test, so it is kept here
            // and rethrown once open returns.
            Exception error = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += (s, e) =>
                {
                    T dialog = Application.OpenForms.OfType<T>().FirstOrDefault();
                    // Waits until the dialog exists and is shown, because a tick can come before
                    // the modal window appears.
                    if (dialog == null || !dialog.Visible) return;
                    // Stopping first keeps later ticks from acting while read runs or while the
                    // dialog closes.
                    timer.Stop();
                    try { read(dialog); }
                    catch (Exception ex) { error = ex; }
                    // Closing ends the modal loop, so open returns even when read failed.
                    dialog.Close();
                };
                timer.Start();
                open();
            }
            if (error != null) throw new Exception("reading " + typeof(T).Name, error);
        }

        #region BACnet-DALI

        private static ProjectBacnetDali DaliProject()
        {
            ProjectBacnetDali project = Listened(new ProjectBacnetDali(Internal_Protocol.BACNET, External_Protocol.DALI, true));
            project.StopUpdateSignalsGridView += (s, e) => { };
            XmlDocument template = new XmlDocument();
            template.LoadXml(DALI_TEMPLATE);
            // The template is parsed as the external protocol before signals are recreated from
            // it.
            project.ParseExternalProtocol(template.DocumentElement);
            project.RecreateSignals(new Version("0.0.0.0"));
            return project;
        }

        [Fact]
        public void BacnetDaliProjectMakesObjectsForItsGroupsAndEachEcgAddedAndSavesThem()
        {
            ProjectBacnetDali project = DaliProject();
            InternalBacNet bac = Field<InternalBacNet>(project, "mInternal");
            ExternalDali dali = Field<ExternalDali>(project, "mExternal");
            // From the template, enabled group 0 has a group signal, disabled group 1 has none,
            // and there are no ECG signals yet.
            Assert.Contains(dali._dlObjects, x => x.Type == DaliSignalType.GROUP && x.GroupIndex == 0);
            Assert.DoesNotContain(dali._dlObjects, x => x.GroupIndex == 1);
            Assert.DoesNotContain(dali._dlObjects, x => x.Type == DaliSignalType.ECG);
            int before = bac.BacObjects.Count;

            using (frmExternalDali form = (frmExternalDali)project.LoadExternalForm())
            {
                project.LoadExternalConfigOptions(form);
                form.Show();
                // Selects the first child of the first tree node, where the add handler takes its
                // target.
                form.tv_devices.SelectedNode = form.tv_devices.Nodes[0].Nodes[0];
                // The private add handler is invoked with the form as sender, as if its button
                // were clicked.
                Call(form, "b_addECG_Click", form, EventArgs.Empty);
            }

            Assert.Single(dali._portsList[0].EcgList);
            Assert.Contains(dali._dlObjects, x => x.Type == DaliSignalType.ECG && x.EcgIndex == 0);
            Assert.True(bac.BacObjects.Count > before);
            // The BACnet and DALI lists grow together and stay numbered 0 to n-1, so adding the
            // ECG renumbers both lists alike.
            Assert.Equal(dali._dlObjects.Count, bac.BacObjects.Count);
            Assert.Equal(Enumerable.Range(0, bac.BacObjects.Count), bac.BacObjects.Select(x => (int)x.ConfigID));
            Assert.Equal(Enumerable.Range(0, bac.BacObjects.Count), dali._dlObjects.Select(x => x.ConfigID));

            ProjectBacnetDali read = ReadBack(project, "BACnet Server", "DALI");
            Assert.Equal(Objects(bac), Objects(Field<InternalBacNet>(read, "mInternal")));
            ExternalDali readDali = Field<ExternalDali>(read, "mExternal");
            // Each DALI signal is compared by type and its ECG, group and signal indexes, in
            // order.
            Assert.Equal(dali._dlObjects.Select(x => x.Type + "/" + x.EcgIndex + "/" + x.GroupIndex + "/" + x.SignalIndex),
                readDali._dlObjects.Select(x => x.Type + "/" + x.EcgIndex + "/" + x.GroupIndex + "/" + x.SignalIndex));
            Assert.Equal(dali._portsList[0].EcgList[0].Description, readDali._portsList[0].EcgList[0].Description);
        }

        #endregion

        #region BACnet-MD

        /// <summary>A BACnet-MD project whose line, as its template holds it, has two units, none enabled yet.</summary>
        private static ProjectBACnetMD MdProject()
        {
            ProjectBACnetMD project = Listened(new ProjectBACnetMD(Internal_Protocol.BACNET, External_Protocol.MD, true));
            // The line is enabled but neither unit is, and EnabledUnitList starts empty.
            MdLine line = new MdLine() { Index = 0, Enabled = true, EnabledUnitList = new List<MdUnit>() };
            line.UnitsList.Add(new MdUnit() { Index = 0, IUAddress = 0, Description = "", Type = MdUnitType.WALL_MOUNTED });
            line.UnitsList.Add(new MdUnit() { Index = 1, IUAddress = 1, Description = "", Type = MdUnitType.CASSETE_4WAY });
            project.mExternal._linesList.Add(line);
            // The count is set by hand to match the one line added to _linesList.
            project.mExternal._linesCount = 1;
            project.RecreateSignals(new Version("0.0.0.0"));
            return project;
        }

        /// <summary>Checks or unchecks the units in the MD tab's unit table.</summary>
        private static void SetMdUnits(ProjectBACnetMD project, bool enabled, params int[] units)
        {
            using (frmExternalMD form = (frmExternalMD)project.LoadExternalForm())
            {
                form.Show();
                project.LoadExternalConfigOptions(form);
                form.FillUnitsTable(0);
                DataGridView grid = (DataGridView)form.Controls.Find("dgv_units", true)[0];
                foreach (int unit in units)
                {
                    // Setting a cell value does not raise CellValidated, so the handler is called
                    // directly for column 0 of that row.
                    grid.Rows[unit].Cells[0].Value = enabled;
                    Call(form, "dgv_units_CellValidated", grid, new DataGridViewCellEventArgs(0, unit));
                }
            }
        }

        [Fact]
        public void BacnetMdProjectMakesTheObjectsOfAnEnabledUnitAndSavesThem()
        {
            ProjectBACnetMD project = MdProject();
            // The objects made before any unit is enabled.
            int general = project.mInternal.BacObjects.Count;
            SetMdUnits(project, true, 1);

            List<MdObject> unitSignals = project.mExternal._mdObjects.Where(x => x.UnitIndex == 1).ToList();
            Assert.NotEmpty(unitSignals);
            Assert.DoesNotContain(project.mExternal._mdObjects, x => x.UnitIndex == 0);
            // Enabling unit 1 adds exactly one object per signal of that unit, and no signals for
            // unit 0.
            Assert.Equal(general + unitSignals.Count, project.mInternal.BacObjects.Count);
            Assert.Equal(project.mExternal._mdObjects.Count, project.mInternal.BacObjects.Count);
            // Each object is keyed as type times 10,000,000 plus instance. For example, type 2
            // with instance 5 gives 20000005. A distinct count equal to the object count means no
            // type and instance pair repeats.
            Assert.Equal(project.mInternal.BacObjects.Count, project.mInternal.BacObjects.Select(x => (int)x.TypeIndex * 10000000 + x.BacInstance).Distinct().Count());
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string message), message);
            // The signals grid shows one row per BACnet object.
            Assert.Equal(project.mInternal.BacObjects.Count, rows.Count);

            ProjectBACnetMD read = ReadBack(project, "BACnet Server", "Midea");
            // The enabled flag of unit 1 survives the save.
            Assert.True(read.mExternal._linesList[0].UnitsList[1].Enabled);
            Assert.Equal(Objects(project.mInternal), Objects(read.mInternal));
            Assert.Equal(project.mExternal._mdObjects.Count, read.mExternal._mdObjects.Count);
            // firstError starts at -1 and is passed by reference to CheckProject.
            int firstError = -1;
            Assert.True(read.CheckProject(ref firstError, false, out _, out message), message);
        }

        [Fact]
        public void MdUnitUncheckedLosesOnlyItsObjectsAndFixedModeGivesBackTheUnitInstances()
        {
            ProjectBACnetMD project = MdProject();
            SetMdUnits(project, true, 0, 1);
            // The indexed Where pairs BACnet object i with MD signal i, which relies on both lists
            // keeping the same order.
            List<string> unit0 = project.mInternal.BacObjects.Where((x, i) => project.mExternal._mdObjects[i].UnitIndex == 0).Select(x => x.TypeIndex + ":" + x.BacInstance).ToList();
            int customRow = project.mExternal._mdObjects.FindIndex(x => x.UnitIndex == 1);
            // The instance of unit 1's first object in the default mode, kept to compare with
            // after the unit is re-enabled.
            int fixedInstance = project.mInternal.BacObjects[customRow].BacInstance;

            SetMdUnits(project, false, 1);
            Assert.DoesNotContain(project.mExternal._mdObjects, x => x.UnitIndex == 1);
            // Unchecking unit 1 leaves unit 0's types and instances unchanged.
            Assert.Equal(unit0, project.mInternal.BacObjects.Where((x, i) => project.mExternal._mdObjects[i].UnitIndex == 0).Select(x => x.TypeIndex + ":" + x.BacInstance));
            Assert.Equal(Enumerable.Range(0, project.mInternal.BacObjects.Count), project.mInternal.BacObjects.Select(x => (int)x.ConfigID));

            SetMdUnits(project, true, 1);
            customRow = project.mExternal._mdObjects.FindIndex(x => x.UnitIndex == 1);
            // Re-enabling unit 1 gives its first object the same instance it had before.
            Assert.Equal(fixedInstance, project.mInternal.BacObjects[customRow].BacInstance);
            project.mInternal.BacObjects[customRow].BacInstance = 4000;
            // The private handler gets the mode as its sender. In custom mode the hand-set 4000 is
            // kept.
            Call(project, "InstanceModeChanged", (int)BACInstanceMode.CUSTOM, EventArgs.Empty);
            Assert.Equal(4000, project.mInternal.BacObjects[customRow].BacInstance);
            Call(project, "InstanceModeChanged", (int)BACInstanceMode.FIXED, EventArgs.Empty);
            // Switching back to fixed mode replaces the hand-set 4000 with the instance computed
            // before.
            Assert.Equal(fixedInstance, project.mInternal.BacObjects[customRow].BacInstance);
        }

        #endregion

        #region BACnet-SM

        /// <summary>A new BACnet-SM project with the units checked in its SM tab.</summary>
        private static ProjectBacnetSm SmProject(params int[] units)
        {
            ProjectBacnetSm project = Listened(new ProjectBacnetSm(Internal_Protocol.BACNET, External_Protocol.SM, true));
            if (project.NeedRecreateSignals(new Version("0.0.0.0")))
                project.RecreateSignals(new Version("0.0.0.0"));
            using (frmExternalSM form = (frmExternalSM)project.LoadExternalForm())
            {
                form.Show();
                project.LoadExternalConfigOptions(form);
                foreach (int unit in units)
                {
                    // Same approach as SetMdUnits: set the tick box, then call the validation
                    // handler for that row.
                    form.dgv_units.Rows[unit].Cells[0].Value = true;
                    Call(form, "dgv_units_CellValidated", form.dgv_units, new DataGridViewCellEventArgs(0, unit));
                }
            }
            return project;
        }

        [Fact]
        public void BacnetSmProjectMakesTheObjectsOfAnEnabledUnitAndSavesThem()
        {
            // The object count of a project with no unit enabled.
            int general = SmProject().mInternal.BacObjects.Count;
            ProjectBacnetSm project = SmProject(1);
            Assert.Contains(project.mExternal._smObjects, x => x.unitID == 1);
            Assert.DoesNotContain(project.mExternal._smObjects, x => x.unitID == 0);
            Assert.True(project.mInternal.BacObjects.Count > general);
            Assert.Equal(project.mExternal._smObjects.Count, project.mInternal.BacObjects.Count);
            // ConfigID stays numbered 0 to n-1 after the unit's objects are added.
            Assert.Equal(Enumerable.Range(0, project.mInternal.BacObjects.Count), project.mInternal.BacObjects.Select(x => (int)x.ConfigID));
            Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string message), message);
            Assert.Equal(project.mInternal.BacObjects.Count, rows.Count);

            ProjectBacnetSm read = ReadBack(project, "BACnet Server", "Samsung NASA");
            Assert.True(read.mExternal._unitList[1].enabled);
            Assert.Equal(Objects(project.mInternal), Objects(read.mInternal));
            Assert.Equal(project.mExternal._smObjects.Count, read.mExternal._smObjects.Count);
            int firstError = -1;
            Assert.True(read.CheckProject(ref firstError, false, out _, out message), message);
        }

        #endregion

        #region Objects information

        [Fact]
        public void ObjectsInformationCountsTheServerObjectsByTypeFromTheBacnetTab()
        {
            ProjectBacnetSm project = SmProject(1);
            InternalBacNet bac = project.mInternal;
            bac.MaxMasters = 127;
            bac.MaxInfoFrames = 1;
            List<string> rows = null;
            string signals = null;
            using (frmInternalBacnet tab = (frmInternalBacnet)project.LoadInternalForm())
            {
                project.LoadInternalConfigOptions(tab);
                // The handler shows the dialog modally, so WithDialog reads its rows and signals
                // label and then closes it.
                WithDialog<frmObjectsInfo>(() => Call(tab, "b_objInfo_Click", tab, EventArgs.Empty), info =>
                {
                    rows = info.dgv_objects.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[frmObjectsInfo.COL_TYPE].Value + " " + r.Cells[frmObjectsInfo.COL_COUNT].Value).ToList();
                    signals = info.l_signals.Text;
                });
            }
            // Expected counts are built from the types of the enabled objects, one DEV for the
            // device itself, and the notification classes, calendars, schedules and trend logs.
            // They are grouped by type, ordered by the type's numeric value and written as "name
            // count".
            List<string> expected = bac.BacObjects.Where(x => x.Active).Select(x => x.TypeIndex).Concat(new[] { BacnetType.DEV })
                .Concat(bac.NcList.Select(x => x.TypeIndex)).Concat(bac.Calendars.Select(x => x.TypeIndex))
                .Concat(bac.Schedules.Select(x => x.TypeIndex)).Concat(bac.TrendLogs.Select(x => x.TypeIndex))
                .GroupBy(x => x).OrderBy(x => (int)x.Key).Select(x => JalvirixBACnet.ParseBacTypeString(x.Key) + " " + x.Count()).ToList();
            Assert.Equal(expected, rows);
            // Only enabled objects count in the signals label.
            Assert.StartsWith("Signals: " + bac.BacObjects.Count(x => x.Active) + " enabled", signals);
        }

        [Fact]
        public void ObjectsInformationOpensFromTheBacnetTabOfTheAirConditionerAndRouterProjects()
        {
            ProjectBacnetFj fj = new ProjectBacnetFj(Internal_Protocol.BACNET, External_Protocol.FUJITSU, true);
            // The two projects get different device instances, so each dialog's device label can
            // be told apart.
            fj.mInternal.DeviceInstance = 1234;
            fj.mInternal.MaxMasters = 127;
            fj.mInternal.MaxInfoFrames = 1;
            ProjectBacNetRouter router = new ProjectBacNetRouter(Internal_Protocol.BACNETROUTER, External_Protocol.DUMMY, true);
            ((InternalBacNetRouter)router.GetInternalProtocol()).devInstance = 4321;
            foreach (Project project in new Project[] { fj, router })
            {
                string device = null;
                using (Form tab = project.LoadInternalForm())
                {
                    project.LoadInternalConfigOptions(tab);
                    WithDialog<frmObjectsInfo>(() => Call(tab, "b_objInfo_Click", tab, EventArgs.Empty), info => device = info.l_device.Text);
                }
                // The device label must end with the instance of the project whose tab opened it.
                Assert.EndsWith(project == fj ? "instance 1234" : "instance 4321", device);
            }
        }

        [Fact]
        public void ObjectsInformationLeavesOutDisabledSignalsAndListsInstancesUsedTwice()
        {
            InternalBacNet bac = new InternalBacNet(false);
            bac.DeviceInstance = 7;
            // AV instances 1, 2, 2 and 5 are enabled, AV 9 is disabled and BV 1 is enabled.
            bac.BacObjects.Add(new BACNetSrvObject() { TypeIndex = BacnetType.AV, BacInstance = 1, Active = true });
            bac.BacObjects.Add(new BACNetSrvObject() { TypeIndex = BacnetType.AV, BacInstance = 2, Active = true });
            bac.BacObjects.Add(new BACNetSrvObject() { TypeIndex = BacnetType.AV, BacInstance = 2, Active = true });
            bac.BacObjects.Add(new BACNetSrvObject() { TypeIndex = BacnetType.AV, BacInstance = 5, Active = true });
            bac.BacObjects.Add(new BACNetSrvObject() { TypeIndex = BacnetType.AV, BacInstance = 9, Active = false });
            bac.BacObjects.Add(new BACNetSrvObject() { TypeIndex = BacnetType.BV, BacInstance = 1, Active = true });
            using (frmObjectsInfo info = new frmObjectsInfo(bac))
            {
                info.Show();
                DataGridViewRow av = info.dgv_objects.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[frmObjectsInfo.COL_TYPE].Value == JalvirixBACnet.ParseBacTypeString(BacnetType.AV));
                // Four enabled AVs are counted. Disabled AV 9 is left out.
                Assert.Equal("4", av.Cells[frmObjectsInfo.COL_COUNT].Value);
                // Consecutive instances 1 and 2 collapse into a range, and 5 stands alone.
                Assert.Equal("1-2, 5", av.Cells[frmObjectsInfo.COL_INSTANCES].Value);
                // Instance 2 is used twice, so it is listed as repeated.
                Assert.Equal("2", av.Cells[frmObjectsInfo.COL_REPEATED].Value);
                // Three rows: AV, BV and, as in the counting test above, the device.
                Assert.Equal(3, info.dgv_objects.Rows.Count);
                // Five enabled objects (four AV and one BV) and one disabled.
                Assert.StartsWith("Signals: 5 enabled, 1 disabled", info.l_signals.Text);
            }
        }

        #endregion
    }
}
