using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using JalvirixComm;
using ServerStandIn;
using Xunit;

namespace QuameTix.Tests
{
    /// <summary>
    /// What the tests that drive the program's windows share: controls by name, non-public members,
    /// and waiting with the message loop running.
    /// </summary>
    internal static class FormDriver
    {
        /// <summary>
        /// Under Mono an exception in a window's message handler, which the application does not take,
        /// closes every window (Application.Exit: the main windows ask to save, and wait on a file
        /// dialog): it is taken here and kept, for WithMainWindow to throw.
        /// </summary>
        static FormDriver()
        {
            Application.ThreadException += (s, e) => HandlerError = HandlerError ?? e.Exception;
        }

        /// <summary>The first exception of a window's message handler since WithMainWindow started.</summary>
        private static Exception HandlerError;

        /// <summary>
        /// A temporary copy of the pair's template (beside the program, in templates/) stamped with this
        /// edition's code: a test of a standard-edition pair begins behind the edition's check here.
        /// </summary>
        internal static string EditionTemplate(string pair)
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, pair + ".tmpl");
            string text = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates", pair + ".tmpl"));
            File.WriteAllText(file, Regex.Replace(text, "OEMCode=\"[^\"]*\"", "OEMCode=\"" + (int)JalvirixOem.Code + "\""));
            return file;
        }

        /// <summary>Runs a test while the server stand-in answers, from the test's folder, on the port of the address setting given.</summary>
        internal static void WithServer(string addressSetting, Action test)
        {
            var server = new Server(new Uri(ConfigurationManager.AppSettings[addressSetting]).Port, AppDomain.CurrentDomain.BaseDirectory);
            try
            {
                server.Start();
                test();
            }
            finally
            {
                server.Stop();
            }
        }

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

        /// <summary>
        /// Tells whether a thread that the window keeps in one of the fields named still runs: such a
        /// thread calls Invoke on the window, which must not go before it has ended.
        /// </summary>
        internal static bool ThreadRunning(object window, params string[] fields)
        {
            return fields.Any(field => Field<Thread>(window, field)?.IsAlive == true);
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

        /// <summary>The texts of the message boxes that opened during WithMainWindow's job, in turn.</summary>
        internal static readonly List<string> Messages = new List<string>();

        /// <summary>The answers to the next modal windows of WithMainWindow's job (other than message boxes), in turn.</summary>
        internal static readonly DialogQueue Dialogs = new DialogQueue();

        /// <summary>The answers other than Yes to the message boxes of WithMainWindow's job, by their text.</summary>
        internal static readonly Dictionary<string, DialogResult> Answers = new Dictionary<string, DialogResult>();

        /// <summary>
        /// The answers to modal windows. An answer that tells whether it took the window is handed the
        /// topmost modal window at each tick of WithMainWindow's timer until it takes one; an answer
        /// that tells nothing takes the next modal window that no answer took, and is run after the
        /// tick, so that the windows it opens are answered too.
        /// </summary>
        internal sealed class DialogQueue : Queue<Func<Form, bool>>
        {
            /// <summary>The windows that an answer took.</summary>
            internal readonly HashSet<Form> Taken = new HashSet<Form>();

            /// <summary>The first exception of an answer: its window was cancelled.</summary>
            internal Exception Error;

            /// <summary>The answers at work.</summary>
            internal int Running;

            // Both kinds stand here, so that a lambda returning a bool is taken as one that tells.
            internal new void Enqueue(Func<Form, bool> answer)
            {
                base.Enqueue(answer);
            }

            internal void Enqueue(Action<Form> answer)
            {
                base.Enqueue(form =>
                {
                    if (Taken.Contains(form))
                        return false;
                    form.BeginInvoke(new Action(() => Answer(form, () => answer(form))));
                    return true;
                });
            }

            /// <summary>
            /// Runs an answer on its window. An exception that left the window's modal loop would
            /// leave the window open (the job waiting on it, or the next test finding it): the
            /// window is cancelled instead, the answers after it dropped and the exception kept,
            /// for WithMainWindow to throw.
            /// </summary>
            internal void Answer(Form form, Action answer)
            {
                Running++;
                try
                {
                    answer();
                }
                catch (Exception ex)
                {
                    Error = Error ?? ex;
                    Clear();
                    form.DialogResult = DialogResult.Cancel;
                }
                finally
                {
                    Running--;
                }
            }
        }

        /// <summary>
        /// The main window, shown, for the job. A message box that opens meanwhile is answered Yes, or as
        /// Answers gives for its text (No once the job is over: a project left unsaved by a failed job
        /// is not saved), and its text kept in Messages; another modal window is answered by Dialogs or
        /// cancelled and named in Messages (see the timer's tick), so that the job fails rather than hangs.
        /// </summary>
        internal static void WithMainWindow(Action<frmMain> job)
        {
            Messages.Clear();
            Answers.Clear();
            Dialogs.Clear();
            Dialogs.Taken.Clear();
            Dialogs.Error = null;
            Dialogs.Running = 0;
            HandlerError = null;
            var answered = new HashSet<Form>();
            Form top = null;
            DateTime idle = DateTime.Now;
            bool answering = false, closing = false;
            var main = new frmMain();
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    List<Form> modal = Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList();
                    foreach (Form box in modal.Where(f => f.GetType().Name.Contains("MessageBox") && answered.Add(f)))
                    {
                        Messages.Add((string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(box) ?? box.Text);
                        box.DialogResult = closing ? DialogResult.No : Answers.TryGetValue(Messages.Last(), out DialogResult answer) ? answer : DialogResult.Yes;
                    }
                    // The topmost other window. A tick inside an answer (which may wait with the message
                    // loop running) leaves it alone; while an answer works, no window is idle.
                    Form dialog = modal.LastOrDefault(f => f.Visible && !f.GetType().Name.Contains("MessageBox"));
                    if (dialog != top || Dialogs.Running > 0)
                        idle = DateTime.Now;
                    top = dialog;
                    if (dialog == null || answering)
                        return;
                    if (Dialogs.Count > 0 && Dialogs.Error == null)
                    {
                        answering = true;
                        Dialogs.Answer(dialog, () =>
                        {
                            if (Dialogs.Peek()(dialog) && Dialogs.Count > 0)
                            {
                                Dialogs.Dequeue();
                                Dialogs.Taken.Add(dialog);
                                idle = DateTime.Now;
                            }
                        });
                        answering = false;
                    }
                    // A window that no answer takes, one left open after an answer failed, and one idle
                    // for 20 s is cancelled and named in Messages, so that the job fails rather than hangs.
                    bool untaken = Dialogs.Count == 0 && !Dialogs.Taken.Contains(dialog);
                    if ((untaken || Dialogs.Error != null || DateTime.Now > idle.AddSeconds(20)) && answered.Add(dialog))
                    {
                        Messages.Add(dialog.GetType().Name + " " + dialog.Text);
                        dialog.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                try
                {
                    main.Show();
                    Application.DoEvents();
                    job(main);
                    if (Dialogs.Error != null)
                        throw new Exception("answering a window", Dialogs.Error);
                    if (HandlerError != null)
                        throw new Exception("in a window's message handler", HandlerError);
                }
                finally
                {
                    closing = true;
                    CloseMainWindow(main);
                }
            }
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
            // A window that an exception took out of its modal loop is still open and modal (to the next
            // test's drivers and to the windowing layer): it ends as its loop would have ended it, hidden.
            MethodInfo setModal = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUI").GetMethod("SetModal", BindingFlags.NonPublic | BindingFlags.Static);
            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
            {
                setModal.Invoke(null, new object[] { form.Handle, false });
                form.Hide();
                typeof(Form).GetField("is_modal", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(form, false);
            }
        }
    }
}
