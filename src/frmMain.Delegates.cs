/*
 * Declares, for the partial frmMain form, the delegate types whose signatures match updates to
 * controls: colors and visibility, label and text box text, list box and grid rows, progress bars,
 * RSS blocks, combo box items, layout suspend and resume, images and tooltips. The project
 * extension and a user32 import are kept here with them.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using FileDlgExtenders;
using MetroFramework.Forms;
using Ookii.Dialogs;
using WeifenLuo.WinFormsUI.Docking;
using Microsoft.VisualBasic;
using ClosedXML.Excel;

namespace QuameTix {
	public partial class frmMain : MetroForm {
		/// <summary>
		/// Read once from JalvirixOem when the frmMain type is first used; that property always
		/// returns "dimaps".
		/// </summary>
		static string PROJECT_EXTENSION = JalvirixOem.ProjectExtension;

		#region DoWork events

		/// <summary>
		/// Public, so code outside frmMain can declare handlers of this type; a handler hands back
		/// a bool to whoever raised it.
		/// </summary>
		public delegate bool SendCommandEventHandler(object sender, SendCommandEventArgs e);
		#endregion

		#region SetPropertiesInControls
		delegate void SetControlPropertiesCallback(Control ctrl, Color backColor, bool enabled, bool visible);
		delegate void SetLabelPropertiesCallback(Label l, string text, Color col, Color backColor);
		delegate void SetControlVisibleCallback(Control ctrl, bool visible);
		delegate void EnablebuttonCallback(Button b, bool enabled);
		/// <summary>
		/// The only callback in this set that returns a value, so a caller can read the selected
		/// tab index back through it.
		/// </summary>
		delegate int GetSelectedTabCallback();
		delegate void SetControlLocationCallback(Control ctrl, Point location);
		#endregion

		#region ListBox

		/// <summary>
		/// Takes the whole list of DiscoveredDevice items in one call rather than one device at a
		/// time.
		/// </summary>
		private delegate void AddItemInListBoxCallback(ListBox lb, List<DiscoveredDevice> device);
		#endregion

		#region DataGridView
		private delegate void ClearRowsCallback(DataGridView dgv);
		private delegate void SetSelectedIndexCallback(DataGridView dgv, int index);
		private delegate void AddRowInDataGridViewCallback(DataGridView dgv, DataGridViewRow dgvRow);
		#endregion

		#region MetroProgressBar
		private delegate void IncrementProgressBarCallback(MetroFramework.Controls.MetroProgressBar pb);
		private delegate void SetMaximumProgressBarCallback(MetroFramework.Controls.MetroProgressBar pb, int max);
		private delegate void StartMarqueeProgressBarCallback(MetroFramework.Controls.MetroProgressBar pb);
		#endregion

		#region RSS

		private delegate void CreateRSSBlocksCallback(Panel p_rssNews, List<RssNews> info);
		#endregion

		#region SetElementInComboBox
		private delegate void SetElementInComboBoxCallback(ComboBox cb, object s);
		#endregion

		#region SuspendResumeControl
		private delegate void SuspendLayoutCallback(Control ctrl);
		private delegate void UpdateControlCallback(Control ctrl);
		private delegate void ResumeLayoutCallback(Control ctrl);
		#endregion

		#region ControlImage
		private delegate void SetControlImageCallback(Control ctrl, Image image);
		#endregion

		#region Tooltip
		private delegate void SetControlTooltipCallback(Control ctrl, string message);
		#endregion

		#region TextInTextBox
		private delegate void SetTextInTextBoxCallback(TextBox tb, string text);
		#endregion


		#region TextInLabel
		private delegate void SetTextInLabelCallback(Control l, string text, Font f, Color c);
		#endregion

		/// <summary>
		/// Kept apart from JalvirixIni.NativeMethods; DisableProcessWindowsGhosting stops Windows
		/// from putting a ghost window in place of one that has stopped responding, for the rest of
		/// the process.
		/// </summary>
		private static class NativeMethods
		{
			[DllImport("user32.dll", EntryPoint = "DisableProcessWindowsGhosting")]
			public static extern void _disableProcessWindowsGhosting();
		}
	}
}
