/*
 * Checks that the new-project wizard lists only this edition's templates and protocol buttons,
 * that every shipped template parses into its project class and builds its tabs, signal grid and
 * gateway file, and that the project reader refuses bad files. Wizard builds the wizard without
 * its Load: it injects an empty template list by reflection, then calls the private loaders on a
 * chosen folder. Standard edition templates are used through FormDriver.EditionTemplate, the
 * stamped copy the existing comments describe. Temporary folders and files are removed in finally
 * blocks, so a failing assertion leaves none behind.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Projects;
using Xunit;

namespace QuameTix.Tests
{
    /// <summary>
    /// The new-project wizard and the templates shipped beside the program, which the main window
    /// opens as project files.
    /// </summary>
    public class TemplateTests
    {
        /// <summary>
        /// The templates folder copied beside the test output, the same one the main window opens
        /// from.
        /// </summary>
        private static readonly string Shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates");

        /// <summary>The pairs of this edition (their project classes stamp its code); the others are the standard edition's.</summary>
        private static readonly string[] Edition = { "BACnet-DALI", "Modbus-DALI" };

        /// <summary>The project class each shipped template opens into.</summary>
        private static readonly Dictionary<string, Type> ProjectOfTemplate = new Dictionary<string, Type>
        {
            { "ASCII-BACnet", typeof(ProjectAsciiBacnet) }, { "ASCII-KNX", typeof(ProjectAsciiKnx) },
            { "BACnet-DALI", typeof(ProjectBacnetDali) }, { "BACnet-Fujitsu", typeof(ProjectBacnetFj) },
            { "BACnet-Hisense", typeof(ProjectBacnetHs) }, { "BACnet-Hitachi", typeof(ProjectBacnetHs) },
            { "BACnet-KNX", typeof(ProjectBacNetKnx) }, { "BACnet-LON", typeof(ProjectBacnetLon) },
            { "BACnet-MBus", typeof(ProjectBacnetMbus) }, { "BACnet-Midea", typeof(ProjectBACnetMD) },
            { "BACnet-ModbusMaster", typeof(ProjectBacnetMbm) }, { "BACnet-PROFINET", typeof(ProjectBacnetPrt) },
            { "BACnet-Panasonic", typeof(ProjectBACnetPA) }, { "BACnet-Router", typeof(ProjectBacNetRouter) },
            { "BACnet-Samsung", typeof(ProjectBacnetSm) }, { "KNX-BACnet", typeof(ProjectKnxBacnet) },
            { "KNX-DALI", typeof(ProjectKnxDali) }, { "KNX-Fujitsu", typeof(ProjectKnxFj) },
            { "KNX-Hisense", typeof(ProjectKnxHs) }, { "KNX-Hitachi", typeof(ProjectKnxHs) },
            { "KNX-MBus", typeof(ProjectKnxMbus) }, { "KNX-Mitsubishi", typeof(ProjectKnxMe) },
            { "KNX-ModbusMaster", typeof(ProjectKnxMbm) }, { "KNX-Panasonic", typeof(ProjectKnxPA) },
            { "KNX-Samsung", typeof(ProjectKnxSm) }, { "Modbus-BACnet", typeof(ProjectMbsBacnet) },
            { "Modbus-DALI", typeof(ProjectMbsDali) }, { "Modbus-Fujitsu", typeof(ProjectMbsFj) },
            { "Modbus-Hisense", typeof(ProjectMbsHs) }, { "Modbus-Hitachi", typeof(ProjectMbsHs) },
            { "Modbus-KNX", typeof(ProjectMBSKNX) }, { "Modbus-MBus", typeof(ProjectMbsMbus) },
            { "Modbus-Mitsubishi", typeof(ProjectMbsMe) }, { "Modbus-Panasonic", typeof(ProjectMBSPA) },
            { "Modbus-Router", typeof(ProjectMBSRouter) }, { "Modbus-Samsung", typeof(ProjectMbsSm) },
        };

        /// <summary>
        /// Finds a method by name alone, public or not; an overloaded name throws
        /// AmbiguousMatchException and an unknown one fails with a null reference.
        /// </summary>
        private static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
        }

        /// <summary>
        /// A wizard that has loaded the templates of a folder. Its Load reads the folder beside
        /// the program's entry assembly, which the test host has not; this runs the rest of it on
        /// the given folder.
        /// </summary>
        private static frmWizard Wizard(string folder)
        {
            frmWizard wizard = new frmWizard();
            // An empty list replaces whatever the field holds, so only the given folder's files
            // are loaded into it.
            typeof(frmWizard).GetField("_templates", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(wizard, new List<TemplateProject>());
            // Each file is read into the list first; LoadTemplates then builds the grid from the
            // whole list, so the order of these calls matters.
            foreach (string file in Directory.GetFiles(folder))
                Call(wizard, "LoadTemplateInformation", file);
            Call(wizard, "LoadTemplates");
            return wizard;
        }

        private static Form Shown(Form form)
        {
            form.Show();
            return form;
        }

        private static List<string> Listed(frmWizard wizard)
        {
            // Cell 0 holds the template name, which is also its file name.
            return wizard.dgv_templates.Rows.Cast<DataGridViewRow>().Select(r => r.Cells[0].Value.ToString()).ToList();
        }

        /// <summary>The wizard's protocol buttons that are shown once it is (Mono's own visibility of each button).</summary>
        private static string[] Buttons(frmWizard wizard)
        {
            // Visible is false for any control whose form has not been shown, so the control's own
            // flag is read instead; sorting the names makes the result independent of control
            // order.
            PropertyInfo shown = typeof(Control).GetProperty("VisibleInternal", BindingFlags.Instance | BindingFlags.NonPublic);
            return wizard.p_Internal.Controls.Cast<Control>().Where(c => (bool)shown.GetValue(c)).Select(c => c.Name).OrderBy(n => n).ToArray();
        }

        [Fact]
        public void TheWizardListsOnlyThisEditionsPairsWithTheirButtonsAndTheMainWindowRefusesAStandardEditionTemplate()
        {
            using (frmWizard wizard = Wizard(Shipped))
            {
                // Of the shipped folder only the two pairs of this edition are listed, giving just
                // two protocol buttons.
                Assert.Equal(Edition, Listed(wizard));
                Assert.Equal(new[] { "b_internalBAC", "b_internalMBS" }, Buttons(wizard));
            }
            // Behind the edition check, every template stamped with this edition's code: all four show.
            string folder = Path.GetDirectoryName(FormDriver.EditionTemplate("KNX-DALI"));
            // Copies every pair into the stamped folder, overwriting earlier copies, so all four
            // internal protocols have a listed template.
            foreach (string pair in ProjectOfTemplate.Keys)
                File.Copy(FormDriver.EditionTemplate(pair), Path.Combine(folder, pair + ".tmpl"), true);
            using (frmWizard wizard = Wizard(folder))
                Assert.Equal(new[] { "b_internalASCII", "b_internalBAC", "b_internalKNX", "b_internalMBS" }, Buttons(wizard));
            FormDriver.WithMainWindow(main =>
            {
                // The unstamped shipped file must be refused with one message, leaving the main
                // window with no project.
                FormDriver.Call(main, "LoadProjectOnInit", Path.Combine(Shipped, "KNX-DALI.tmpl"), false);
                Assert.Equal(new[] { "This project cannot be opened with this program." }, FormDriver.Messages);
                Assert.Null(FormDriver.Field<Project>(main, "mProject"));
            });
        }

        [Fact]
        public void EachShippedTemplateOpensIntoItsProjectWithItsTabsAndGatewayFile()
        {
            // The map must name exactly the shipped files, so adding a template without a map
            // entry, or the reverse, fails here.
            Assert.Equal(ProjectOfTemplate.Keys.OrderBy(x => x), Directory.GetFiles(Shipped).Select(Path.GetFileNameWithoutExtension).OrderBy(x => x));
            foreach (string name in ProjectOfTemplate.Keys)
            {
                // The main window opens the chosen row's file, named after its first cell; a
                // standard edition's template is opened stamped with this edition's code.
                string file = Edition.Contains(name) ? Path.Combine(Shipped, name + ".tmpl") : FormDriver.EditionTemplate(name);
                ProjectParser parser = new ProjectParser();
                // The pair name is put into the failure message so the failing template is
                // identified.
                Assert.True(parser.InitializeProject(file, out Project_Error error, false), name + ": " + error);
                Project project = parser.Project;
                Assert.IsType(ProjectOfTemplate[name], project);
                // The header's compatibility id must equal the class's numeric CompatibilityID.
                Assert.Equal(((int)project.CompatibilityID).ToString(), project.HeaderCompatibilityID);
                // Empty handlers stand where the main window subscribes, so loading runs as it
                // does there.
                project.UpdateNeedSave += (s, e) => { };
                project.UpdateSignalsGridView += (s, e) => { };
                project.UpdateThisSignalGridView += (s, e) => { };
                // Templates written by an older version get their signals rebuilt first, as on
                // opening.
                if (project.NeedRecreateSignals(project.HeaderVersion))
                    project.RecreateSignals(project.HeaderVersion);

                // The main window shows each tab's form, then fills it from the project.
                using (Form internalForm = Shown(project.LoadInternalForm()))
                using (Form externalForm = Shown(project.LoadExternalForm()))
                {
                    project.LoadInternalConfigOptions(internalForm);
                    project.LoadExternalConfigOptions(externalForm);
                    // Only pairs with an extra protocol have a third tab to load.
                    if (project.ExtraProtocolEnabled())
                    {
                        using (Form extraForm = Shown(project.LoadExtraMBSForm()))
                            project.LoadExtraConfigOptions(extraForm);
                    }
                }
                Assert.True(project.PopulateSignalsGridView(out List<DataGridViewRow> rows, out string message), name + ": " + message);
                // Generating the gateway file must give a result for every template.
                Assert.True(JalvirixXBL.GenerateXBLFile(project) != null, name);
            }
        }

        private static void WriteTemplate(string folder, string name, string orderCode, string oemCodes)
        {
            // Writes a template of a single root element; the values are joined into the quoted
            // attributes as given, so they must not contain a quote.
            File.WriteAllText(Path.Combine(folder, name + ".tmpl"),
                "<Project InternalProtocol='BACnet Server' ExternalProtocol='DALI' ProjectDescription='" + name + "' DeviceOrderCode='" + orderCode + "' OEMCode='" + oemCodes + "' />");
        }

        /// <summary>
        /// The filter box is a private field, reached by reflection.
        /// </summary>
        private static void Filter(frmWizard wizard, string text)
        {
            ((Control)typeof(frmWizard).GetField("tb_filter", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(wizard)).Text = text;
        }

        [Fact]
        public void TheWizardListsTheTemplatesOfThisEditionFiltersTheirCodesAndATestCodeOnlyWhenTypedInFull()
        {
            string folder = Path.Combine(Path.GetTempPath(), "wizard-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                // Listed carries code 4 and is listed; OtherEdition does not and is never listed;
                // Test carries 4 as well but ends in TT, so it stays hidden until its full code is
                // typed.
                WriteTemplate(folder, "Listed", "SCY-1DALI", "4");
                WriteTemplate(folder, "OtherEdition", "SCY-2DALI", "0,1");
                WriteTemplate(folder, "Test", "SCY-1DALITT", "0,4");
                using (frmWizard wizard = Wizard(folder))
                {
                    // The main window enables its Next button while a row is selected.
                    bool next = false;
                    // The event's sender is the new enabled state of the Next button.
                    wizard.EnableNextButton += (s, e) => next = (bool)s;
                    Assert.Equal(new[] { "Listed" }, Listed(wizard));
                    DataGridViewRow listed = wizard.dgv_templates.Rows[0];
                    // The filter ignores case; "scy-2" matches only the unlisted template, so the
                    // listed row is hidden.
                    Filter(wizard, "scy-2");
                    Assert.False(listed.Visible);
                    Filter(wizard, "scy-1");
                    // Once the filter matches, the row is shown, selected, and EnableNextButton
                    // reports true.
                    Assert.True(listed.Visible && listed.Selected && next);

                    // Typing the full test code adds the Test row and hides Listed, whose shorter
                    // code does not contain "scy-1dalitt".
                    Filter(wizard, "scy-1dalitt");
                    Assert.Equal(new[] { "Listed", "Test" }, Listed(wizard));
                    Assert.False(listed.Visible);
                }
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>Opens a shipped template (stamped with this edition's code) changed by edit, as a project file of its own.</summary>
        private static bool Open(Action<XmlElement> edit, out Project_Error error, out ProjectParser parser)
        {
            // Always starts from the KNX-ModbusMaster template, so every edit is tried against a
            // file that otherwise opens.
            XmlDocument file = new XmlDocument();
            file.Load(FormDriver.EditionTemplate("KNX-ModbusMaster"));
            edit(file.DocumentElement);
            // The edited file is saved to its own temporary path and deleted even when parsing
            // throws.
            string path = Path.GetTempFileName();
            try
            {
                file.Save(path);
                parser = new ProjectParser();
                return parser.InitializeProject(path, out error, false);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void TheProjectReaderRefusesAnotherEditionANewerVersionAnUnknownPairAndAMissingSection()
        {
            // A file whose OEM codes leave out this edition is refused with OEM_REJECT, while a
            // file without the attribute opens.
            Assert.False(Open(p => p.SetAttribute("OEMCode", "0,1"), out Project_Error error, out ProjectParser parser));
            Assert.Equal(Project_Error.OEM_REJECT, error);
            Assert.True(Open(p => p.RemoveAttribute("OEMCode"), out error, out parser));

            // A header version far above the program's is refused with VERSION.
            Assert.False(Open(p => ((XmlElement)p.SelectSingleNode("Header")).SetAttribute("Version", "999.0.0.0"), out error, out parser));
            Assert.Equal(Project_Error.VERSION, error);

            // An unknown external protocol is refused and leaves no project behind.
            Assert.False(Open(p => p.SetAttribute("ExternalProtocol", "Fieldbus"), out error, out parser));
            Assert.Null(parser.Project);

            // A missing Connection or Header section is refused; INVALID_PROJECT is checked after
            // the Header case.
            Assert.False(Open(p => p.RemoveChild(p.SelectSingleNode("Connection")), out error, out parser));
            Assert.False(Open(p => p.RemoveChild(p.SelectSingleNode("Header")), out error, out parser));
            Assert.Equal(Project_Error.INVALID_PROJECT, error);

            // Files of older versions spell two protocols otherwise.
            Assert.True(Open(p => p.SetAttribute("ExternalProtocol", "ModBus Master"), out error, out parser));
            Assert.IsType<ProjectKnxMbm>(parser.Project);
            // The old spelling still opens its project class, and the parser reports the current
            // name.
            Assert.Equal("Modbus Master", parser.ExternalName);
        }
    }
}
