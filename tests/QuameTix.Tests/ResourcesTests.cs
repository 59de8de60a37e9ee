/*
 * Checks that the embedded resources load: the typed accessors of the generated Resources class,
 * every form with its own resources being constructible, and the items and layout two forms take
 * from their resx. It also holds the assembly-wide attribute that makes every test class run one
 * after another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using QuameTix.Protocols.ASCII.Internal;
using QuameTix.Protocols.MB.Router;
using Xunit;

// Windows Forms and GDI+ under Mono are not safe to use from several threads at once, and many test
// classes create controls, so the tests run one after the other.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuameTix.Tests
{
    public class ResourcesTests
    {
        [Fact]
        public void TypedResourcesLoadThroughTheGeneratedClass()
        {
            Bitmap check = QuameTix.Properties.Resources.check_INTESIS;
            Assert.Equal(new Size(20, 20), check.Size);
            Icon icon = QuameTix.Properties.Resources.dist_icon;
            Assert.NotNull(icon);
            Assert.Equal("Port COM3 is in use or not available.",
                string.Format(QuameTix.Properties.Resources.message_portCheckUsed, "COM3"));
        }

        [Fact]
        public void EveryBuiltFormInitializesFromItsResources()
        {
            // A form whose resx lacks a value its designer casts fails inside InitializeComponent;
            // failures of a constructor's own work after that are not about resources.
            var asm = typeof(QuameTix.Properties.Resources).Assembly;
            // A form without a .resources entry of its own name is left out of the check.
            var names = new HashSet<string>(asm.GetManifestResourceNames());
            var failures = new List<string>();
            foreach (var type in asm.GetTypes().Where(t => typeof(Form).IsAssignableFrom(t) && !t.IsAbstract
                && names.Contains(t.FullName + ".resources")))
            {
                // Only parameterless constructors can be called here, public or not. Forms without
                // one are skipped.
                var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                if (ctor == null) continue;
                // Each form is disposed at once. An exception counts only if its stack passes
                // through InitializeComponent. Anything thrown later in the constructor is
                // swallowed by the second catch.
                try { ((Form)ctor.Invoke(null)).Dispose(); }
                catch (TargetInvocationException e) when (e.InnerException.StackTrace != null && e.InnerException.StackTrace.Contains("InitializeComponent"))
                {
                    failures.Add(type.Name + ": " + e.InnerException.Message);
                }
                catch (TargetInvocationException) { }
            }
            // All failing forms are listed in one assertion message, so a single run shows every
            // broken resx.
            Assert.Empty(failures);
        }

        [Fact]
        public void AsciiFormTakesItsItemsAndLayoutFromItsResources()
        {
            using (var form = new frmInternalAscii())
            {
                form.Show();
                // Option 1 shows the TCP panel and hides the RTU one. A nonzero height shows that
                // the panel's size came from the resources.
                form.ApplyExtraOptions(1, 0);
                Assert.Equal(3, form.cb_media.Items.Count);
                Assert.False(form.p_RTUConfig.Visible);
                Assert.True(form.p_TCPConfig.Visible);
                Assert.True(form.p_TCPConfig.Height > 0);
            }
        }

        [Fact]
        public void RouterFormListsTheSerialSettingsTheProjectParses()
        {
            using (var form = new frmExternalMBSRouter())
            {
                Assert.Contains("9600", form.cb_baudrate.Items.Cast<object>());
                Assert.Equal(4, form.cb_dataType.Items.Count);
                // Distinct locations show that the layout positions were read, rather than both
                // combos sitting at the default origin.
                Assert.NotEqual(form.cb_baudrate.Location, form.cb_dataType.Location);
            }
        }
    }
}
