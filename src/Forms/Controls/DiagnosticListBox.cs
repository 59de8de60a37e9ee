/*
 * An owner-drawn list box that keeps a capped log of messages and shows either the whole log or
 * only the lines matching a plain-text or regex filter. In highlight mode it shows the whole log
 * and colours the matching rows. logMessages holds every message, and filteredMessages holds the
 * matches when the filter hides lines. Items mirrors whichever list is shown, and CustomDrawItem
 * reads that list at the row's index, so the two must stay aligned. A context menu copies text to
 * the clipboard and opens the filter dialog, whose result rebuilds the view through ApplyFilter or
 * UnFilter.
 */
using QuameTix.Common_classes.Models;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.ComponentModel;
using System.Drawing;

using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace QuameTix.Forms.Controls
{
    public class DiagnosticListBox : ListBox
    {
        /// <summary>
        /// The cap applies separately to logMessages, filteredMessages and Items, and the oldest
        /// entry is always dropped first.
        /// </summary>
        private readonly static int MAX_LINES = 10000;

        #region properties

        /// <summary>
        /// Every message received, oldest first. The drawing code reads it by row index whenever
        /// lines are not being hidden.
        /// </summary>
        List<MessageItem> logMessages;
        /// <summary>
        /// Messages matching the filter while the filter hides lines. Drawing reads it by the same
        /// index as Items, so every removal here is paired with one from Items.
        /// </summary>
        List<MessageItem> filteredMessages;
        /// <summary>
        /// Held while drawing reads the lists and while ApplyFilter rebuilds them. A Mutex belongs
        /// to the thread that waited on it, so each WaitOne must be released on the same thread.
        /// </summary>
        Mutex _fiterMutex;
        /// <summary>
        /// Holds the enabled flag, the type (FILTER hides rows, HIGHLIGHT colours them), the text
        /// mode (PLAIN or REGEX) and the text. The configuration dialog replaces it.
        /// </summary>
        DiagnosticFilter filter;

        #region Context menu

        ContextMenuStrip contextMenu;
        ToolStripMenuItem tsm_copy;
        ToolStripMenuItem tsm_copyAll;
        ToolStripMenuItem tsm_enableFilter;
        ToolStripMenuItem tsm_filterConfig;
        ToolStripSeparator toolStripSeparator1;
        private System.ComponentModel.IContainer components;

        #endregion Context menu

        #endregion properties

        #region constructors

        /// <summary>
        ///   Constructeur par défaut, qui surcharge le comportement des
        ///   bases en le passant en mode DrawMode = OwnerDrawFixed.
        /// </summary>
        public DiagnosticListBox()
            : base()
        {
            // UserPaint sends all painting through the OnPaint override below, and double
            // buffering limits flicker when many rows are redrawn.
            this.SetStyle(ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.OptimizedDoubleBuffer, true);
            // Fixed owner draw gives every row the same height, so row Y positions grow with the
            // index. The binary searches below depend on that.
            DrawMode = DrawMode.OwnerDrawFixed;
            DrawItem += CustomDrawItem;
            LostFocus += CustomLostFocus;

            logMessages = new List<MessageItem>();
            filteredMessages = new List<MessageItem>();
            // Must run before StartContextMenu, which wires handlers onto the menu items created
            // here.
            InitializeComponent();

            _fiterMutex = new Mutex();

            //Context menu
            StartContextMenu();
        }

        #endregion constructors

        #region public methods

        /// <summary>
        /// Appends one message to the full log and, when it should be visible, to Items. For
        /// example, with 10000 lines and no filter, the first entry is dropped from both
        /// logMessages and Items before the new one is added, so both stay at 10000 and stay
        /// aligned.
        /// </summary>
        internal void AddNewItemToListBox(Tuple<string, MessageCategory> message, bool autoscroll)
        {
            // A null message is ignored and nothing changes.
            if (message == null)
                return;

            MessageItem messageItem = new MessageItem(message.Item1, message.Item2);

            //If oversize the MAX_LINES, we delete the first line
            if (logMessages.Count >= MAX_LINES)
            {
                logMessages.RemoveAt(0);
            }

            // While a hiding filter is on, Items mirrors filteredMessages and is trimmed below
            // only when a new match arrives. TopIndex is saved and restored so that removing the
            // first row does not reset the scroll position.
            if (Items.Count >= MAX_LINES && !(filter.enabled && filter.filterType == TextFilterType.FILTER))
            {
                int topIndex = TopIndex;
                Items.RemoveAt(0);

                TopIndex = topIndex;
            }

            logMessages.Add(messageItem);

            if (filter.enabled && filter.filterType == TextFilterType.FILTER)
            {
                if (filter.textMode == TextFilterMode.PLAIN)
                {
                    //Get all match lines
                    List<MessageItem> matchLines = FilterByTextSync(filter.filterText, new List<MessageItem>() { messageItem });

                    if (matchLines.Count > 0)
                    {
                        //If oversize the MAX_LINES, we delete the first line
                        if (filteredMessages.Count >= MAX_LINES)
                        {
                            // Trimming both lists together keeps each row index pointing at the
                            // same message in filteredMessages.
                            filteredMessages.RemoveAt(0);
                            Items.RemoveAt(0);
                        }

                        //Add match lines at the end
                        filteredMessages.Add(messageItem);
                        // After the trim above, Items holds fewer than MAX_LINES rows, so a match
                        // is always shown.
                        if (Items.Count < MAX_LINES)
                        {
                            Items.Add(messageItem);
                        }
                    }
                }
                else if (filter.textMode == TextFilterMode.REGEX)
                {
                    //Get all match lines
                    List<MessageItem> matchLines = FilterByRegexSync(filter.filterText, new List<MessageItem>() { messageItem });

                    if (matchLines.Count > 0)
                    {
                        //If oversize the MAX_LINES, we delete the first line
                        if (filteredMessages.Count >= MAX_LINES)
                        {
                            filteredMessages.RemoveAt(0);
                            Items.RemoveAt(0);
                        }

                        //Add match lines at the end
                        filteredMessages.Add(messageItem);
                        if (Items.Count < MAX_LINES)
                        {
                            Items.Add(messageItem);
                        }
                    }
                }
            }
            else
            {
                // In this branch Items was already trimmed above when full, so the new row fits.
                if (Items.Count < MAX_LINES)
                {
                    Items.Add(messageItem);
                }
            }

            if (autoscroll)
            {
                // Selecting the last row scrolls it into view, and clearing the selection straight
                // after leaves no row highlighted. TopIndex then pins the view to the end.
                SelectedIndex = Items.Count - 1;
                SelectedIndex = -1;

                TopIndex = Items.Count - 1;
            }
            else
            {
                // Once the first row has been removed, every remaining row moves up one index.
                // Lowering TopIndex by one keeps the same lines on screen while the user is not
                // following the tail.
                if (Items.Count >= MAX_LINES)
                {
                    TopIndex--;
                }
            }
        }

        /// <summary>
        ///   Returns the index of the first item wich is visible in the
        ///   listbox.
        /// </summary>
        /// <param name="r"></param>
        /// <returns>
        ///   The index of the first visible item.
        /// </returns>
        private int FirstItemInteract(Rectangle r)
        {

            // Binary search for the row whose rectangle starts exactly at Y = 0. Rows above the
            // view have negative Y and rows below have positive Y. If no row lines up exactly, it
            // returns 0.
            int mid, low = 0, high = Items.Count - 1;

            while (low <= high)
            {
                mid = ((high - low) / 2) + low;
                Rectangle tmpRect = GetItemRectangle(mid);
                if (tmpRect.Y == 0)
                    return mid;
                if (tmpRect.Y > 0)
                    high = mid - 1;
                else
                    low = mid + 1;
            }

            return 0;
        }

        /// <summary>
        ///   Get the index of the last visible item in the listbox.
        /// </summary>
        /// <param name="r"></param>
        /// <returns>
        ///   The index of the last visible listbox item.
        /// </returns>
        private int LastItemInteract(Rectangle r)
        {
            // Looks for the row whose bottom touches the bottom of r. With r.Height 100 and rows
            // 20 high, that row has Y = 80. Larger Y moves the search up and smaller Y moves it
            // down. If no row matches exactly, it returns the last index.
            int mid, low = 0, high = Items.Count - 1;

            while (low <= high)
            {
                mid = ((high - low) / 2) + low;
                Rectangle tmpRect = GetItemRectangle(mid);
                if (tmpRect.Y == r.Height - tmpRect.Height)
                    return mid;
                if (tmpRect.Y > r.Height - tmpRect.Height)
                    high = mid - 1;
                else
                    low = mid + 1;
            }

            return Items.Count - 1;
        }

        #endregion public methods

        #region protected methods

        /// <summary>
        ///   L'événement OnPaint a été modifié pour ne rendre que les
        ///   éléments actuellement visibles dans la listbox.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Clears the invalidated area to the background colour first, so space below the last
            // row does not keep stale pixels.
            Region itemsRegion = new Region(e.ClipRectangle);
            e.Graphics.FillRegion(new SolidBrush(BackColor), itemsRegion);

            if (Items.Count > 0)
            {
                // Rows above TopIndex are scrolled out of view. Rows below the view are still
                // looped over but fail the intersection test, so they are not drawn.
                for (int i = TopIndex; i < Items.Count; i++)
                {
                    Rectangle itemRect = GetItemRectangle(i);
                    if (e.ClipRectangle.IntersectsWith(itemRect))
                    {
                        // Each selection mode reports selection its own way. With
                        // SelectionMode.None no row is ever drawn as selected.
                        if ((SelectionMode == SelectionMode.One && SelectedIndex == i)
                        || (SelectionMode == SelectionMode.MultiSimple && SelectedIndices.Contains(i))
                        || (SelectionMode == SelectionMode.MultiExtended && SelectedIndices.Contains(i)))
                        {
                            OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, itemRect,
                            i, DrawItemState.Selected, ForeColor, BackColor));
                        }
                        else
                        {
                            OnDrawItem(new DrawItemEventArgs(e.Graphics, Font, itemRect,
                            i, DrawItemState.Default, ForeColor, BackColor));
                        }
                    }
                }
            }

            base.OnPaint(e);
        }

        #endregion protected methods

        #region event methods

        /// <summary>
        ///   Cela permet de dessiner un élément. Le graphe, la police, le rectangle et
        ///   l'index de l'élément à dessiner sont extraits de l'objet passés en paramètres.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CustomDrawItem(Object sender, DrawItemEventArgs e)
        {
            // Taken before reading the lists, so ApplyFilter cannot replace filteredMessages or
            // Items in the middle of a draw.
            _fiterMutex.WaitOne();

            Graphics g = e.Graphics;
            e.DrawBackground();
            int itemIndex = e.Index;
            // The list box can ask to draw index -1 (for example, when it is empty), and such a
            // call only paints the background and focus rectangle.
            if (itemIndex >= 0 && itemIndex < Items.Count)
            {
                bool selected = ((e.State & DrawItemState.Selected) == DrawItemState.Selected);
                MessageItem item;
                // This is the same condition ApplyFilter uses to fill Items from logMessages, so
                // the index refers to the same message in both places.
                if (!filter.enabled || filter.filterType == TextFilterType.HIGHLIGHT)
                    item = logMessages[e.Index];
                else
                    item = filteredMessages[e.Index];
                Brush backgroundBrush = GetBackgroundColor(item, selected);
                Font textFont = GetTextFont(item.category, e.Font, selected);
                Brush foregroundBrush = GetForegroundColor(item.category, selected);

                PaintBackground(g, backgroundBrush, e.Bounds, selected);

                // The leading "* " marks rows shown while a hiding filter is active.
                if (filter.enabled && filter.filterType == TextFilterType.FILTER)
                    g.DrawString("* " + item.ToString(), textFont, foregroundBrush, GetItemRectangle(itemIndex).Location);
                else
                    g.DrawString(item.ToString(), textFont, foregroundBrush, GetItemRectangle(itemIndex).Location);

            }

            e.DrawFocusRectangle();

            _fiterMutex.ReleaseMutex();
        }

        private void CustomLostFocus(Object sender, EventArgs e)
        {
            ClearSelected();
        }

        #endregion event methods

        #region Private methods

        /// <summary>
        /// Selection wins over highlighting. In HIGHLIGHT mode each row is matched again at draw
        /// time with the same routines used for filtering.
        /// </summary>
        private Brush GetBackgroundColor(MessageItem item, bool selected)
        {
            Brush background = Brushes.White;

            if (selected)
            {
                background = SystemBrushes.Highlight;
            }
            else if (filter.enabled && filter.filterType == TextFilterType.HIGHLIGHT)
            {
                if (filter.textMode == TextFilterMode.PLAIN)
                {
                    //Get all match lines
                    List<MessageItem> matchLines = FilterByTextSync(filter.filterText, new List<MessageItem>() { item });

                    if (matchLines.Count > 0)
                        background = new SolidBrush(JalvirixColors.DIAGNOSTIC_HIGHLIGHT_BACKCOLOR);
                }
                else if (filter.textMode == TextFilterMode.REGEX)
                {
                    //Get all match lines
                    List<MessageItem> matchLines = FilterByRegexSync(filter.filterText, new List<MessageItem>() { item });

                    if (matchLines.Count > 0)
                        background = new SolidBrush(JalvirixColors.DIAGNOSTIC_HIGHLIGHT_BACKCOLOR);
                }
            }

            return background;
        }

        /// <summary>
        /// TX and RX messages get their own colours and everything else is black. Selected rows use
        /// the system highlight text colour instead.
        /// </summary>
        private Brush GetForegroundColor(MessageCategory category, bool isSelected)
        {
            Brush foreColor;

            if (isSelected)
            {
                foreColor = SystemBrushes.HighlightText;
            }
            else
            {
                switch (category)
                {
                    case MessageCategory.MSG_TX: foreColor = new SolidBrush(JalvirixColors.DIAGNOSTIC_TX_MSG_FORECOLOR); break;
                    case MessageCategory.MSG_RX: foreColor = new SolidBrush(JalvirixColors.DIAGNOSTIC_RX_MSG_FORECOLOR); break;
                    default: foreColor = new SolidBrush(Color.Black); break;

                }
            }
            return foreColor;
        }

        /// <summary>
        /// Clears all three lists together so that row indexes stay aligned for drawing.
        /// </summary>
        internal void ClearMessages()
        {
            Items.Clear();
            logMessages.Clear();
            filteredMessages.Clear();
        }

        private void PaintBackground(Graphics g, Brush backgroundBrush, Rectangle bounds, bool selected)
        {
            g.FillRectangle(backgroundBrush, bounds);
        }

        /// <summary>
        /// Only TX messages are drawn in bold. The selected flag does not change the font.
        /// </summary>
        private Font GetTextFont(MessageCategory mc, Font baseFont, bool selected)
        {
            Font textFont;
            if (mc == MessageCategory.MSG_TX)
                textFont = new Font(baseFont, FontStyle.Bold);
            else
                textFont = baseFont;

            return textFont;
        }

        #endregion Private methods

        #region Filter methods

        /// <summary>
        /// Rebuilds filteredMessages and Items from the full log according to the given filter.
        /// </summary>
        private void ApplyFilter(DiagnosticFilter filter)
        {
            //Clear the filter list
            filteredMessages = new List<MessageItem>();

            // HIGHLIGHT mode shows the full log in Items and clears filteredMessages, because
            // highlighting happens while drawing.
            if (!filter.enabled || filter.filterType == TextFilterType.HIGHLIGHT)
            {
                // Items is refilled from logMessages so that row indexes match the list the
                // drawing code reads in this state.
                Items.Clear();
                Items.AddRange(logMessages.ToArray());
                return;
            }

            if (logMessages == null)
                logMessages = new List<MessageItem>();

            // The rebuild is held under the same lock as drawing, so no row is drawn from a
            // half-built list.
            _fiterMutex.WaitOne();

            switch (filter.textMode)
            {
                case TextFilterMode.PLAIN:
                    filteredMessages = FilterByTextSync(filter.filterText, logMessages);
                    Items.Clear();
                    Items.AddRange(filteredMessages.ToArray());
                    break;

                case TextFilterMode.REGEX:
                    filteredMessages = FilterByRegexSync(filter.filterText, logMessages);
                    Items.Clear();
                    Items.AddRange(filteredMessages.ToArray());
                    break;
            }

            _fiterMutex.ReleaseMutex();
        }

        /// <summary>
        /// Turns the filter off and shows the full log again. filteredMessages is emptied because
        /// drawing now reads logMessages.
        /// </summary>
        private void UnFilter()
        {
            filter.enabled = false;
            filteredMessages = new List<MessageItem>();
            Items.Clear();
            Items.AddRange(logMessages.ToArray());
        }

        /// <summary>
        /// Matching is a case-insensitive substring test, so empty text matches every line.
        /// </summary>
        private List<MessageItem> FilterByTextSync(string text, List<MessageItem> objectsList)
        {
            List<MessageItem> result = new List<MessageItem>();

            foreach (MessageItem tmpString in objectsList)
            {
                try
                {
                    if (tmpString.ToString().ToLower().Contains(text.ToLower()))
                    {
                        result.Add(tmpString);
                    }
                }
                catch (Exception e)
                {
                    // An error on one item is logged, and only that item is left out of the
                    // result.
                    JalvirixLog.WriteError(e);
                }
            }

            return result;
        }

        /// <summary>
        /// The pattern is built once per call and is case-sensitive. An invalid pattern gives an
        /// empty result instead of an exception, so a hiding filter would then show no rows.
        /// </summary>
        private List<MessageItem> FilterByRegexSync(string text, List<MessageItem> objectsList)
        {
            Regex regExFilter = null;
            bool regExState = true;

            try
            {
                regExFilter = new Regex(text, RegexOptions.None);
            }
            catch
            {
                regExState = false;
            }

            List<MessageItem> result = new List<MessageItem>();

            if (regExState)
            {
                foreach (MessageItem tmpString in objectsList)
                {
                    try
                    {
                        if (regExFilter.IsMatch(tmpString.ToString()))
                        {
                            result.Add(tmpString);
                        }
                    }
                    catch (Exception e)
                    {
                        JalvirixLog.WriteError(e);
                    }
                }
            }

            return result;
        }

        #endregion Filter methods

        #region Context menu Methods

        private void StartContextMenu()
        {
            ContextMenuStrip = contextMenu;

            contextMenu.Opening += ContextMenu_opening;
            tsm_copy.Click += CopySelectedToClipBoardEvent;
            tsm_copyAll.Click += CopyToClipBoardEvent;
            tsm_enableFilter.Click += EnableFilter;
            tsm_filterConfig.Click += OpenFilterConfiguration;

        }

        /// <summary>
        /// The dialog starts from the current filter, and only OK replaces it. With empty text and
        /// the filter still enabled, EnableFilter toggles it off and restores the full log.
        /// </summary>
        private void OpenFilterConfiguration(object sender, EventArgs e)
        {
            using (frmFilterConfiguration frm = new frmFilterConfiguration(filter))
            {
                frm.ShowDialog();

                if (frm.DialogResult == DialogResult.OK)
                {
                    filter = frm.Filter;

                    if (!String.IsNullOrEmpty(filter.filterText))
                    {
                        if (filter.enabled)
                            ApplyFilter(filter);
                        else
                            UnFilter();
                    }
                    else
                    {
                        if (filter.enabled)
                            EnableFilter(null, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Toggles the filter and keeps the menu check mark in step with the flag. Enabling
        /// requires non-empty text; otherwise a message is shown over the first open form and
        /// nothing changes.
        /// </summary>
        private void EnableFilter(object sender, EventArgs e)
        {
            if (filter.enabled)
            {
                filter.enabled = false;
                tsm_enableFilter.Checked = false;
                UnFilter();
            }
            else
            {
                if (string.IsNullOrEmpty(filter.filterText))
                {
                    MetroFramework.MetroMessageBox.Show(Application.OpenForms[0], "Please, select a valid string for filter", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    filter.enabled = true;
                    tsm_enableFilter.Checked = true;
                    ApplyFilter(filter);
                }
            }
        }

        private void CopyToClipBoardEvent(object sender, EventArgs e)
        {
            CopyToClipBoard();
        }

        private void CopySelectedToClipBoardEvent(object sender, EventArgs e)
        {
            CopySelectedToClipBoard();
        }

        /// <summary>
        /// Copy is offered only when rows are selected, and the filter toggle only when filter text
        /// exists.
        /// </summary>
        private void ContextMenu_opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            tsm_copy.Enabled = SelectedItems.Count > 0;
            tsm_enableFilter.Enabled = !string.IsNullOrEmpty(filter.filterText);
        }

        public void CopyToClipBoard()
        {
            // Copies every row in Items, that is, what the view shows (only the matches while a
            // hiding filter is on). Clipboard.SetText rejects an empty string, hence the check.
            string textToExport = GetTextToExport(false, TextDataFormat.Text);

            if (!String.IsNullOrEmpty(textToExport))
                Clipboard.SetText(textToExport);
        }

        public void CopySelectedToClipBoard()
        {
            string textToExport = GetTextToExport(true, TextDataFormat.Text);

            if (!String.IsNullOrEmpty(textToExport))
                Clipboard.SetText(textToExport);
        }

        /// <summary>
        /// Writes each row's text followed by a line break. The whole-list case goes through the
        /// ToString override.
        /// </summary>
        private string GetTextToExport(bool onlySelected, TextDataFormat text)
        {
            StringBuilder textComplet = new StringBuilder();

            if (onlySelected)
            {
                foreach (var item in SelectedItems)
                {
                    textComplet.AppendLine(item.ToString());
                }

                return textComplet.ToString();
            }
            else
            {
                return this.ToString();
            }
        }

        /// <summary>
        /// Lists the rows currently in Items, one per line, in display order.
        /// </summary>
        public override string ToString()
        {
            StringBuilder textComplet = new StringBuilder();

            foreach (var item in Items)
            {
                textComplet.AppendLine(item.ToString());
            }

            return textComplet.ToString();
        }

        /// <summary>
        /// Does the same as the override, or lists only the selected rows when asked.
        /// </summary>
        public string ToString(bool onlySelected)
        {
            if (onlySelected)
            {
                StringBuilder textComplet = new StringBuilder();

                foreach (var item in SelectedItems)
                {
                    textComplet.AppendLine(item.ToString());
                }

                return textComplet.ToString();
            }
            else
            {
                return this.ToString();
            }
        }

        #endregion Context menu Methods

        /// <summary>
        /// Builds the context menu with copy selected, copy all, a separator, the filter toggle and
        /// the filter configuration. Copy selected and the filter toggle start disabled until the
        /// menu opens and ContextMenu_opening re-checks them.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsm_copy = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_copyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_enableFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.tsm_filterConfig = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenu.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu
            // 
            this.contextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsm_copy,
            this.tsm_copyAll,
            this.toolStripSeparator1,
            this.tsm_enableFilter,
            this.tsm_filterConfig});
            this.contextMenu.Name = "contextMenuStrip1";
            this.contextMenu.Size = new System.Drawing.Size(216, 76);
            // 
            // tsm_copy
            // 
            this.tsm_copy.Enabled = false;
            this.tsm_copy.Name = "tsm_copy";
            this.tsm_copy.Size = new System.Drawing.Size(215, 22);
            this.tsm_copy.Text = "Copy selected to clipboard";
            // 
            // tsm_copyAll
            // 
            this.tsm_copyAll.Name = "tsm_copyAll";
            this.tsm_copyAll.Size = new System.Drawing.Size(215, 22);
            this.tsm_copyAll.Text = "Copy all to clipboard";
            // 
            // tsm_enableFilter
            // 
            this.tsm_enableFilter.Enabled = false;
            this.tsm_enableFilter.Name = "tsm_enableFilter";
            this.tsm_enableFilter.Size = new System.Drawing.Size(215, 22);
            this.tsm_enableFilter.Text = "Enable filter";
            this.tsm_enableFilter.Checked = false;
            // 
            // tsm_filterConfig
            // 
            this.tsm_filterConfig.Name = "tsm_filterConfig";
            this.tsm_filterConfig.Size = new System.Drawing.Size(215, 22);
            this.tsm_filterConfig.Text = "Filter configuration";
            this.tsm_filterConfig.Checked = false;
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(212, 6);
            // 
            // DiagnosticListBox
            // 
            this.ContextMenuStrip = this.contextMenu;
            this.Size = new System.Drawing.Size(120, 95);
            this.contextMenu.ResumeLayout(false);
            this.ResumeLayout(false);
        }

    }
}
