/*
 * Starts the Windows Forms application on frmMain and defines helpers: event arguments carrying a
 * bool or an object array, and a WebClient that applies a timeout.
 */
using System;
using System.Net;
using System.Security.Cryptography;
using System.Collections.Concurrent;
using System.Windows.Forms;

namespace QuameTix
{
    internal static class Program
    {
        [STAThread]
        static void Main()
        {
            // Both settings must be made before any window is created, because
            // SetCompatibleTextRenderingDefault throws once a control exists. Run blocks until
            // frmMain closes.
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmMain());
        }

        /// <summary>
        /// The program's main window (the first form opened), which the dialogs take as their
        /// owner; defaultForm when no window is open yet.
        /// </summary>
        internal static Form GetMainForm(Form defaultForm = null)
        {
            return Application.OpenForms.Count > 0 ? Application.OpenForms[0] : defaultForm;
        }
    }

    public class BoolEventArgs : EventArgs
    {
        public bool Value { get; set; }

        public BoolEventArgs(bool value)
        {
            this.Value = value;
        }

        public BoolEventArgs()
        { }
    }

    public class MyEventArgs : EventArgs
    {
        public MyEventArgs(params object[] args)
        {
            this.Args = args;
        }

        public object[] Args { get; set; }
    }

    public class IntesisWebClient : WebClient
    {
        public int Timeout { get; set; }

        /// <summary>
        /// Copies Timeout, in milliseconds, onto each request the client builds, so it must be set
        /// before a download starts.
        /// </summary>
        protected override WebRequest GetWebRequest(Uri address)
        {
            var result = base.GetWebRequest(address);
            result.Timeout = this.Timeout;
            return result;
        }

        /// <summary>
        /// Returns the base WebClient type, not IntesisWebClient.
        /// </summary>
        public Type Type()
        {
            return typeof(WebClient);
        }
    }
}
