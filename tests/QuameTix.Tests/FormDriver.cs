using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using JalvirixComm;
using Xunit;

namespace QuameTix.Tests
{
    /// <summary>
    /// What the tests that drive the program's windows share: controls by name, non-public members,
    /// and waiting with the message loop running.
    /// </summary>
    internal static class FormDriver
    {
        internal static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        internal static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length == args.Length).Invoke(target, args);
        }

        internal static T Field<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        internal static void WaitFor(Func<bool> done, int timeoutMs = 10000)
        {
            Assert.True(Pump(done, timeoutMs));
        }

        /// <summary>Runs the message loop until done or the time is up; tells whether done.</summary>
        private static bool Pump(Func<bool> done, int timeoutMs)
        {
            DateTime end = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return done();
        }

        /// <summary>
        /// Disposes the main window once none of its threads can still call into it (an Invoke on a
        /// window with no handle kills the test host). The discovery and the connection wait end with
        /// the message loop running; the connection is closed as the disconnect button closes it, the
        /// diagnostic threads stopped and the reader thread has ended;
        /// the loading indicator's thread, which sleeps 500 ms and then polls isLoading every 100 ms,
        /// sees isLoading cleared and resumes the grid's layout (its last call into the window).
        /// </summary>
        internal static void CloseMainWindow(frmMain main)
        {
            Pump(() => Field<Thread>(main, "discoverThread")?.IsAlive != true, 10000);
            Pump(() => Field<Thread>(main, "connectionTimeout")?.IsAlive != true, 10000);
            V6CommObject comm = Field<V6CommObject>(main, "_mComm");
            if (comm != null)
            {
                Thread reader = Field<Thread>(comm, "_reader");
                // Also once the link is gone: the diagnostic windows' paint threads, started on
                // connecting, stop only here (on a disposed window they spin, logging its error).
                Call(main, "DisconnectFromDevice");
                Pump(() => reader?.IsAlive != true, 10000);
            }
            main.GetType().GetField("isLoading", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main, false);
            DateTime start = DateTime.Now;
            DataGridView signals = Field<DataGridView>(main, "dgv_signals");
            FieldInfo suspended = typeof(Control).GetField("layout_suspended", BindingFlags.NonPublic | BindingFlags.Instance);
            Pump(() => DateTime.Now >= start.AddMilliseconds(300) && (suspended == null || (int)suspended.GetValue(signals) == 0), 10000);
            main.Dispose();
            // A window that an exception took out of its modal loop is still open, for the next test to find.
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
                form.Dispose();
        }
    }
}
