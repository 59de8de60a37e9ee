using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using Microsoft.Win32;

namespace QuameTix.JalvirixUtils
{
    /// <summary>
    /// Helpers the forms share: noticing any edit on a form, telling a clicked tree check box from
    /// a cascaded one, and the settings of the embedded browser.
    /// </summary>
    public static class CommonUtils
    {
        /// <summary>
        /// Version of the browser engine the embedded news browser asks for (11001: IE11, edge
        /// mode).
        /// </summary>
        private const int BROWSER_EMULATION_IE11 = 11001;
        private const string BROWSER_EMULATION_KEY = @"Software\Microsoft\Internet Explorer\Main\FeatureControl\FEATURE_BROWSER_EMULATION";

        /// <summary>
        /// Subscribes the handler to the change event of every input control on the control and
        /// inside it: text boxes, combo boxes, numeric boxes, check boxes, radio buttons, date
        /// pickers, track bars, tree check boxes, checked lists and grid cells. Containers (panels,
        /// group boxes, tabs, user controls) are searched through; any other control made of parts,
        /// such as a text box with its own button, counts as one input whose text changes.
        /// </summary>
        public static void EventsChangedOnForm(this Control parent, EventHandler handler)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is TextBoxBase)
                    control.TextChanged += handler;
                else if (control is ComboBox)
                {
                    ComboBox combo = (ComboBox)control;
                    combo.SelectedIndexChanged += handler;
                    if (combo.DropDownStyle != ComboBoxStyle.DropDownList)
                        combo.TextUpdate += handler;
                }
                else if (control is NumericUpDown)
                    ((NumericUpDown)control).ValueChanged += handler;
                else if (control is CheckBox)
                    ((CheckBox)control).CheckedChanged += handler;
                else if (control is RadioButton)
                    ((RadioButton)control).CheckedChanged += handler;
                else if (control is DateTimePicker)
                    ((DateTimePicker)control).ValueChanged += handler;
                else if (control is TrackBar)
                    ((TrackBar)control).ValueChanged += handler;
                else if (control is TreeView)
                    ((TreeView)control).AfterCheck += (s, e) => handler(s, e);
                else if (control is CheckedListBox)
                    ((CheckedListBox)control).ItemCheck += (s, e) => handler(s, e);
                else if (control is DataGridView)
                    ((DataGridView)control).CellValueChanged += (s, e) => handler(s, e);
                else if (control is Panel || control is GroupBox || control is TabControl || control is ContainerControl)
                    EventsChangedOnForm(control, handler);
                else if (control.HasChildren)
                    control.TextChanged += handler;
            }
        }

        /// <summary>
        /// True when the check change of the node comes from the user's click on its own check
        /// box, and false when it was cascaded from a parent or child or made by code: the node's
        /// check box must be under the mouse.
        /// </summary>
        public static bool TriStateTreeViewNodeClicked(TreeView tree, TreeNode node)
        {
            if (tree == null || node == null || !tree.IsHandleCreated) return false;
            TreeViewHitTestInfo hit = tree.HitTest(tree.PointToClient(Control.MousePosition));
            return hit.Node == node && hit.Location == TreeViewHitTestLocations.StateImage;
        }

        /// <summary>
        /// Makes the embedded browser of this program render as IE11 instead of the IE7 default,
        /// for the current user. A registry that cannot be written leaves the default.
        /// </summary>
        public static void ModifyIERegistry()
        {
            try
            {
                string exeName = Path.GetFileName(Process.GetCurrentProcess().MainModule.FileName);
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey(BROWSER_EMULATION_KEY))
                {
                    if (key != null && !(key.GetValue(exeName) is int value && value == BROWSER_EMULATION_IE11))
                        key.SetValue(exeName, BROWSER_EMULATION_IE11, RegistryValueKind.DWord);
                }
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to set the browser emulation: " + ex.Message);
            }
        }

        /// <summary>
        /// True when the address answers a request with success within a few seconds.
        /// </summary>
        public static bool CheckConnection(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "HEAD";
                request.Timeout = 5000;
                using (request.GetResponse())
                {
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
