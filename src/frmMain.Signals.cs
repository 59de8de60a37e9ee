/*
 * Runs the main form's signals grid and the start-page actions around it: news or feed display,
 * column visibility and widths, moving and deleting rows, bulk cell edits, a compressed layout,
 * font size, background device discovery, IP field checks and starting a project from a template.
 * Several methods share one column layout: columns 0 to 2 are common, the rest up to the internal
 * column count are internal, the next external-count columns are external, and any after those are
 * extra. When conversions are enabled, the last two columns are treated as common. Row moves and
 * bulk edits change the grid and mProject together, then run the project's post-modification
 * actions. Column settings are kept in three name-keyed lists: SaveColumnsConfiguration fills them
 * and SetColumnsWidth reads them back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using QuameTix.Forms;
using QuameTix.Forms.Controls;
using QuameTix.JalvirixUtils;
using QuameTix.Projects;
using QuameTix.Properties;
using JalvirixComm;
using MetroFramework;
using MetroFramework.Controls;
using MetroFramework.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Convert = System.Convert;
using WebBrowser = System.Windows.Forms.WebBrowser;

namespace QuameTix
{
    public partial class frmMain : MetroForm
    {
        /// <summary>
        /// Pixel amount by which compressed mode moves the tab control up, makes it taller and
        /// makes its tab headers shorter.
        /// </summary>
        private const int   COMPRESS_MODE_SUB       = 30;
        /// <summary>
        /// Tab header width set when compressed mode is left. The header height is then reset to
        /// 90, so a 150x90 header becomes 150x60 when compressed and 150x90 again when restored.
        /// </summary>
        private const Int32 COMPRESS_MODE_SUB_WIDTH = 150;

        #region Events

        /// <summary>
        /// The sender here is not a control but a boxed bool that says whether the wizard's Next
        /// button may be pressed. Any other sender type makes the cast throw.
        /// </summary>
        private void EnableNextButton(object sender, EventArgs e)
        {
            if (((bool)sender))
            {
                b_wizardNext.Enabled = true;
            }
            else
            {
                b_wizardNext.Enabled = false;
            }
        }

        private void link_news_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            LoadNews();
        }

        /// <summary>
        /// Hides the wizard's Next button and closes the wizard and discover forms if they are
        /// open, then shows the news page in the browser.
        /// </summary>
        private void LoadNews()
        {
            b_wizardNext.Visible = false;

            if (_frmWizard != null)
            {
                _frmWizard.Close();
            }
            if (_frmDiscover != null)
            {
                _frmDiscover.Close();
            }

            if (JalvirixUtils.CommonUtils.CheckConnection(JalvirixOem.NewsURL))
            {
                // Removing the handler before adding it keeps exactly one subscription, so loading
                // the news several times never runs wb_news_DocumentCompleted more than once per
                // page.
                wb_news.DocumentCompleted -= wb_news_DocumentCompleted;
                wb_news.DocumentCompleted += wb_news_DocumentCompleted;
                wb_news.Url = new Uri(JalvirixOem.NewsURL);
            }
            else
            {
                // With no reachable news URL, the browser is hidden and its handler detached
                // rather than left on a failed page; the items of the news feed are shown instead.
                DisableWebBrowser();
                p_rssNews.Visible = true;
                p_rssNews.BringToFront();
                CreateRSSBlocks(p_rssNews, RssNews.ReadFeed(JalvirixOem.RSSFeed));
            }
        }

        /// <summary>
        /// Hides WebBrowser control, and the news blocks, from view
        /// </summary>
        void DisableWebBrowser()
        {
            // The handler is detached before the browser moves to the blank page, so that page
            // finishing loading does not run the news completion handler.
            wb_news.DocumentCompleted -= wb_news_DocumentCompleted;
            wb_news.Visible = false;
            wb_news.Navigate("about:blank");
            p_rssNews.Visible = false;
        }

        /// <summary>
        /// Opens the column configuration dialog and applies its choices to dgv_signals. With 6
        /// internal and 4 external columns, the dialog gets common columns 0 to 2 (plus the last
        /// two when conversions are on), hideCols holding 3 to 5, and listInternalCols holding 6 to
        /// 9.
        /// </summary>
        private void EditSignalsColumns()
        {
            List<DataGridViewColumn> hideCols      = new List<DataGridViewColumn>();
            List<DataGridViewColumn> selectableCols = new List<DataGridViewColumn>();

            selectableCols.Add(dgv_signals.Columns[0]);
            selectableCols.Add(dgv_signals.Columns[1]);
            selectableCols.Add(dgv_signals.Columns[2]);

            // The last column is added before the second-to-last, so the dialog's commonCols
            // entries 3 and 4 map to the final and penultimate grid columns. The apply step below
            // relies on that same order.
            if (mProject.ConversionsEnabled())
            {
                selectableCols.Add(dgv_signals.Columns[dgv_signals.Columns.Count-1]);
                selectableCols.Add(dgv_signals.Columns[dgv_signals.Columns.Count-2]);
            }

            for (int i = 3; i < mProject.mInternal.GetInternalCols().Count; i++)
            {
                hideCols.Add(dgv_signals.Columns[i]);
            }

            List<DataGridViewColumn> listInternalCols = new List<DataGridViewColumn>();
            for (int i = mProject.mInternal.GetInternalCols().Count;i< mProject.mExternal.GetExternalCols().Count+ mProject.mInternal.GetInternalCols().Count;i++)
            {
                listInternalCols.Add(dgv_signals.Columns[i]);
            }

            frmSignalsConfiguration cnf_columns = new frmSignalsConfiguration(selectableCols.ToList(), hideCols.ToList(), listInternalCols.ToList(), 
                mProject.GetInternalTabName(), mProject.GetExternalTabName(), mProject.GetInternalIdxSelectables(), mProject.GetExternalIdxSelectables(),  mProject.ConversionsEnabled());
            // valueFormChanged is cleared just before the dialog opens. Only if it is true after
            // the dialog closes with OK is the current tab marked as needing a save.
            JalvirixUtils.CommonUtils.EventsChangedOnForm(cnf_columns, c_ControlChanged);
            valueFormChanged = false;
            cnf_columns.StartPosition = FormStartPosition.CenterParent;
            cnf_columns.ShowDialog();

            if (cnf_columns.DialogResult == DialogResult.OK)
            {
                dgv_signals.Columns[0].Visible = cnf_columns.commonCols[0].Visible;
                dgv_signals.Columns[1].Visible = cnf_columns.commonCols[1].Visible;
                dgv_signals.Columns[2].Visible = cnf_columns.commonCols[2].Visible;

                if (mProject.ConversionsEnabled())
                {
                    dgv_signals.Columns[dgv_signals.Columns.Count - 1].Visible = cnf_columns.commonCols[3].Visible;
                    dgv_signals.Columns[dgv_signals.Columns.Count - 2].Visible = cnf_columns.commonCols[4].Visible;
                }

                // The dialog's internalCols list starts at grid column 3, so entry i controls
                // column i+3. The external entries are offset by the internal column count.
                for (int i = 0; i < mProject.mInternal.GetInternalCols().Count-3; i++)
                {
                    if (cnf_columns.internalCols[i].Visible)
                    {
                        dgv_signals.Columns[i+3].Visible = true;
                    }
                    else
                    {
                        dgv_signals.Columns[i+3].Visible = false;
                    }
                }
                for (int i = 0; i < mProject.mExternal.GetExternalCols().Count; i++)
                {
                    if (cnf_columns.externalCols[i].Visible)
                    {
                        dgv_signals.Columns[mProject.mInternal.GetInternalCols().Count+i].Visible = true;
                    }
                    else
                    {
                        dgv_signals.Columns[mProject.mInternal.GetInternalCols().Count+i].Visible = false;
                    }
                }
                if(valueFormChanged)
                    UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
            }

            // Runs whether the dialog was accepted or cancelled, so current widths and visibility
            // are always copied into the stored lists.
            SaveColumnsConfiguration();
        }

        /// <summary>
        /// Copies each grid column's width and visibility into internalColumns, externalColumns or
        /// extraColumns, chosen by the column's index range. A column is found by name: if it is
        /// there, the entry is read, updated and stored back at the same index; if not, a new entry
        /// is added. With 6 internal and 4 external columns, index 7 goes to externalColumns and
        /// index 10 to extraColumns.
        /// </summary>
        private void SaveColumnsConfiguration()
        {
            foreach (DataGridViewColumn col in dgv_signals.Columns)
            {
                if (col.Index < mProject.mInternal.GetInternalCols().Count)
                {
                    int index = internalColumns.FindIndex(x => x.colName == col.Name);
                    if (index != -1)
                    {
                        XmlColumn aux = internalColumns[index];
                        aux.Width = col.Width;
                        aux.signalsEnabled = col.Visible;
                        internalColumns[index] = aux;
                    }
                    else
                    {
                        XmlColumn aux = new XmlColumn();
                        aux.colName = col.Name;
                        aux.Width = col.Width;
                        aux.signalsEnabled = col.Visible;
                        internalColumns.Add(aux);
                    }
                }
                else if (col.Index >= mProject.mInternal.GetInternalCols().Count && col.Index < mProject.mInternal.GetInternalCols().Count + mProject.mExternal.GetExternalCols().Count)
                {
                    int index = externalColumns.FindIndex(x => x.colName == col.Name);
                    if (index != -1)
                    {
                        XmlColumn aux = externalColumns[index];
                        aux.Width = col.Width;
                        aux.signalsEnabled = col.Visible;
                        externalColumns[index] = aux;
                    }
                    else
                    {
                        XmlColumn aux = new XmlColumn();
                        aux.colName = col.Name;
                        aux.Width = col.Width;
                        aux.signalsEnabled = col.Visible;
                        externalColumns.Add(aux);
                    }
                }
                else
                {
                    int index = extraColumns.FindIndex(x => x.colName == col.Name);
                    if (index != -1)
                    {
                        XmlColumn aux = extraColumns[index];
                        aux.Width = col.Width;
                        aux.signalsEnabled = col.Visible;
                        extraColumns[index] = aux;
                    }
                    else
                    {
                        XmlColumn aux = new XmlColumn();
                        aux.colName = col.Name;
                        aux.Width = col.Width;
                        aux.signalsEnabled = col.Visible;
                        extraColumns.Add(aux);
                    }
                }
            }
        }

        /// <summary>
        /// Applies saved widths to grid columns whose names match entries in internalColumns and
        /// externalColumns. Entries with no matching column are ignored. If any width assignment
        /// throws, such as a width the grid rejects, the error is logged, an invalid-project
        /// message is shown and false is returned. Otherwise it returns true.
        /// </summary>
        private bool SetColumnsWidth()
        {
            Exception exc = null;
            try
            {
                for (int aux = 0; aux < internalColumns.Count; aux++)
                {
                    for (int i = 0; i < dgv_signals.Columns.Count; i++)
                    {
                        if (internalColumns[aux].colName == dgv_signals.Columns[i].Name)
                        {
                            dgv_signals.Columns[i].Width = internalColumns[aux].Width;
                        }
                    }
                }
                for (int aux = 0; aux < externalColumns.Count; aux++)
                {
                    for (int i = 0; i < dgv_signals.Columns.Count; i++)
                    {
                        if (externalColumns[aux].colName == dgv_signals.Columns[i].Name)
                        {
                            dgv_signals.Columns[i].Width = externalColumns[aux].Width;
                        }
                    }
                }
            }
            catch (Exception aux)
            {
                exc = aux;
            }

            if (exc != null)
            {
                JalvirixLog.WriteError("Setting cols width", exc);
                MetroMessageBox.Show(this, Resources.message_errorInvalidProject, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Triggers the move down click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_moveDown_Click(object sender, EventArgs e)
        {
            MoveSignalsRow(SignalsMove.MOVE_DOWN);
        }
        /// <summary>
        /// Triggers the move up click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_moveUp_Click(object sender, EventArgs e)
        {
            MoveSignalsRow(SignalsMove.MOVE_UP);
        }

        /// <summary>
        /// General function which handles moving up and down rows
        /// </summary>
        /// <param name="move">Which way to move the row/s</param>
        private void MoveSignalsRow(SignalsMove move)
        {
            // Rows cannot be moved while disabled rows are hidden. The user is told why and
            // nothing changes.
            if (mProject.HideDisabledRows)
            {
                MetroMessageBox.Show(this, Resources.message_hiddenNotAvailable, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            if (dgv_signals.SelectedRows.Count > 0)
            {
                // Moves only work when column 0 holds 1, 2, 3 and so on in display order, because
                // the project's object positions are matched to grid row indexes.
                if (!CheckObjectsSorted())
                    return; // when ordering "manually" can't move rows

                isLoading = true; //Prevents trigger validating events before deleting

                int firstRow = dgv_signals.SelectedRows[0].Index;
                List<DataGridViewRow> selectedRows;

                selectedRows = (from DataGridViewRow row in dgv_signals.SelectedRows select row).ToList();

                if (move == SignalsMove.MOVE_DOWN)
                {
                    // Rows are handled starting from the one nearest the edge they move toward.
                    // Each selected row then trades places with a row that is not selected, never
                    // with a selected row that has not moved yet.
                    selectedRows = selectedRows.OrderByDescending(x => x.Index).ToList();
                }
                else
                {
                    selectedRows = selectedRows.OrderBy(x => x.Index).ToList();
                }
                firstRow = selectedRows[0].Index;

                // After sorting, firstRow is the selected row nearest the target edge. If it is
                // already at that edge the whole move is cancelled, so a block of rows keeps its
                // shape.
                if (move == SignalsMove.MOVE_DOWN && firstRow == dgv_signals.Rows.Count - 1)
                {
                    return; //We don't want to move down the last row
                }
                if (move == SignalsMove.MOVE_UP && firstRow == 0)
                {
                    return; //We don't want to move up the first row
                }

                DataGridViewRow dr;
                int moveBounds = 0;
                for (int i = 0; i < selectedRows.Count; i++)
                {
                    int rowIdx = selectedRows[i].Index;
                    // The project moves the object and returns how many grid rows this row must
                    // pass. The grid then lifts each neighbour out and puts it back on the other
                    // side of the moving row, one neighbour at a time. Example, moving rows 3 and
                    // 4 down with a bound of 1: row 5 is put back at 4, which pushes row 4 to 5.
                    // Then the old row 5, now at 4, is put back at 3, which pushes row 3 to 4.
                    moveBounds = mProject.ModifyObjectsPosition(rowIdx, move);

                    if (move == SignalsMove.MOVE_DOWN)
                    {
                        for (int j = 0; j < moveBounds; j++)
                        {
                            dr = dgv_signals.Rows[rowIdx + 1 + j];
                            // The project is told about each swap of two rows before the grid
                            // order changes, so the row objects it receives are still in their old
                            // places.
                            mProject.ModifyMoveRow(dgv_signals.Rows[rowIdx + j], dr);
                            dgv_signals.Rows.Remove(dr);
                            dgv_signals.Rows.Insert(rowIdx + j, dr);
                        }
                    }
                    else
                    {
                        for (int j = 0; j < moveBounds; j++)
                        {
                            dr = dgv_signals.Rows[rowIdx - 1 - j];
                            mProject.ModifyMoveRow(dgv_signals.Rows[rowIdx - j], dr);
                            dgv_signals.Rows.Remove(dr);
                            dgv_signals.Rows.Insert(rowIdx - j, dr);
                        }
                    }
                }

                dgv_signals.ClearSelection();

                string msg;
                // The first control in fl_specific_controls is taken to be the Signals_Tab_Utils
                // panel. If the post-actions return true, their message is shown.
                if (mProject.RowModificationPostActions(out msg, (Signals_Tab_Utils)fl_specific_controls.Controls[0]))
                {
                    MetroMessageBox.Show(Application.OpenForms[0], msg, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }

                //Restoring selected rows
                for (int i = 0; i < selectedRows.Count; i++)
                {
                    // The moved rows themselves are selected again, wherever they now are. In the
                    // example above, this selects rows 5 and 4.
                    selectedRows[i].Selected = true;
                }

                // A successful move always marks the current tab as needing a save.
                UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, true);
            }
        }

        /// <summary>
        /// Check if the objects are sorted for manually movements
        /// </summary>
        /// <returns></returns>
        private bool CheckObjectsSorted()
        {
            // Walks the rows in display order and expects column 0 to count up from 1 with no
            // gaps. Values 1, 2, 4 fail at the third row and show a message. An empty grid passes.
            int rowSort = 1;

            foreach (DataGridViewRow row in dgv_signals.Rows)
            {
                if (Convert.ToInt32(row.Cells[0].Value) == rowSort)
                    rowSort++;
                else
                {
                    MetroMessageBox.Show(Application.OpenForms[0], "Please, sort table using configID before manually move rows", "",
                            MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles the delete row event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_deleteRow_Click(object sender, EventArgs e)
        {
            // Deletion needs at least one selected cell and a project whose rows are not fixed.
            if ((dgv_signals.SelectedCells.Count > 0)&&(!mProject.IsFixedRows()))
            {
                DeleteSelectedRows();
            }
        }

        /// <summary>
        /// Handles click event to minimize the view for compressed mode
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_shrink_Click(object sender, EventArgs e)
        {
            // Leaving compressed mode shows the menu and logo again, moves the tab control back
            // down by 30 and makes it 30 shorter. The header size is reset to 150x90 rather than
            // restored from its compressed value.
            if (Compressed)
            {
                this.b_shrink.BackgroundImage = global::QuameTix.Properties.Resources.compress_up_invert;
                this.b_shrink.BackgroundImageLayout = ImageLayout.Stretch;
                ct_mainControlTab.compressedMode = false;
                ms_generalMenu.Visible = true;
                pb_logoJalvirix.Visible = true;
                ct_mainControlTab.Location = new Point(ct_mainControlTab.Location.X, ct_mainControlTab.Location.Y + COMPRESS_MODE_SUB);
                ct_mainControlTab.Size = new Size(ct_mainControlTab.Size.Width, ct_mainControlTab.Size.Height - COMPRESS_MODE_SUB);
                ct_mainControlTab.ItemSize = new Size(COMPRESS_MODE_SUB_WIDTH, 90);
                Compressed = false;
            }
            else
            {
                // Compressed mode is entered only while the tab control is visible. Otherwise the
                // click changes nothing but the repaint.
                if (ct_mainControlTab.Visible)
                {
                    // The inverted icons are set because the mouse is over the button at click
                    // time. MouseLeave changes them back to the plain icons for the new state.
                    this.b_shrink.BackgroundImage = global::QuameTix.Properties.Resources.compress_down_invert;
                    this.b_shrink.BackgroundImageLayout = ImageLayout.Stretch;
                    ct_mainControlTab.compressedMode = true;
                    ms_generalMenu.Visible = false;
                    pb_logoJalvirix.Visible = false;
                    ct_mainControlTab.Location = new Point(ct_mainControlTab.Location.X, ct_mainControlTab.Location.Y - COMPRESS_MODE_SUB);
                    ct_mainControlTab.Size = new Size(ct_mainControlTab.Size.Width, ct_mainControlTab.Size.Height + COMPRESS_MODE_SUB);
                    ct_mainControlTab.ItemSize = new Size(ct_mainControlTab.ItemSize.Width, ct_mainControlTab.ItemSize.Height - COMPRESS_MODE_SUB);
                    Compressed = true;
                }
            }
            Update();
        }

        /// <summary>
        /// Handles click event to change signals display font size
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void b_signalsFontSize_Click(object sender, EventArgs e)
        {
            // Toggles between 9 and 8 point Segoe UI and sets row heights to 22 and 18 to match.
            // Any other font size makes the click do nothing.
            if (dgv_signals.Font.Size == 9)
            {
                dgv_signals.Font = dgv_signals.DefaultCellStyle.Font = new Font("Segoe UI", 8);
                foreach(DataGridViewRow r in dgv_signals.Rows)
                {
                    r.Height = 18;
                }
            }
            else
                if (dgv_signals.Font.Size == 8)
            {
                dgv_signals.Font = dgv_signals.DefaultCellStyle.Font = new Font("Segoe UI", 9);
                foreach (DataGridViewRow r in dgv_signals.Rows)
                {
                    r.Height = 22;
                }
            }
        }

        /// <summary>
        /// Trigger a new discover loop
        /// </summary>
        void DiscoverDevices()
        {
            // At most one discovery thread runs at a time. A click while it is still running is
            // ignored.
            if (discoverThread != null && discoverThread.IsAlive)
                return;

            // deviceInfo and StopDiscover are reset before each run, so an earlier cancellation
            // does not suppress the new results.
            deviceInfo = "";
            StopDiscover = false;
            discoverThread = new Thread(new ThreadStart(DiscoverDevicesThread));
            discoverThread.Start();
        }

        /// <summary>
        /// Thread wich performs the discover task
        /// </summary>
        void DiscoverDevicesThread()
        {
            //Disconneting from device in case project connected
            if (_mComm.Connected)
            {
                DisconnectFromDevice();
            }

            lock (_discoveredDevices)
            {
                // _discoveredDevices is locked while it is cleared and sorted, as other code may
                // add entries to it while discovery runs.
                _discoveredDevices.Clear();
            }
            _mComm.Discover("23");

            // The 500 ms pause is the only window for replies between starting and stopping
            // discovery. Devices that answer later are not listed.
            Thread.Sleep(500);

            _mComm.StopDiscover();
            lock (_discoveredDevices)
            {
                // The sorted result replaces the list with a new list ordered by gateway name.
                _discoveredDevices = _discoveredDevices.OrderBy(x => x.gatewayName).ToList();
            }

            //Write the discovered devices
            if (!StopDiscover)
                AddItemInListBox(lb_devices, _discoveredDevices);

            DisconnectFromDevice();
        }

        /// <summary>
        /// Cancels a running discovery. StopDiscover is set first, so a thread that is not stopped
        /// in time still skips writing results. The method expects DiscoverDevices to have created
        /// discoverThread. Join waits for the aborted thread to end before discovery is stopped on
        /// the communication object.
        /// </summary>
        void KillDiscoverThread()
        {
            StopDiscover = true;
            discoverThread.Abort();
            discoverThread.Join();
            _mComm.StopDiscover();
        }

        #endregion

        #region Text box validation

        private void tb_configIP_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IPAddress ip;
            MetroTextBox tmp = (MetroTextBox)sender;
            // Rejects text that IPAddress cannot parse or that has leading zeros. Setting e.Cancel
            // keeps focus in the box until the value is corrected.
            if (!IPAddress.TryParse(tmp.Text, out ip) || HasPaddingZeros(tmp.Text))
            {
                MetroMessageBox.Show(this, Resources.message_ipNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        private bool HasPaddingZeros(string text)
        {
            if (text.StartsWith("0"))
                return true;

            System.Text.RegularExpressions.Regex expEmailAddress = new System.Text.RegularExpressions.Regex(@"\d+");
            System.Text.RegularExpressions.Match match = expEmailAddress.Match(text);
            while (match.Success)
            {
                if (match.Value.StartsWith("0") && match.Value.Length != 1)
                    return true;

                match = match.NextMatch();
            }

            return false;
        }

        private void tb_configNetMask_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IPAddress ip;
            MetroTextBox tmp = (MetroTextBox)sender;

            if (!IPAddress.TryParse(tmp.Text, out ip) || HasPaddingZeros(tmp.Text))
            {
                MetroMessageBox.Show(this, Resources.message_ipNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        private void tb_configGateway_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            IPAddress ip;
            MetroTextBox tmp = (MetroTextBox)sender;

            if (tmp.Text == "" || tmp.Text == "0.0.0.0")
                return;

            if (!IPAddress.TryParse(tmp.Text, out ip) || HasPaddingZeros(tmp.Text))
            {
                MetroMessageBox.Show(this, Resources.message_ipNOK, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
            }
        }

        #endregion

        private void b_shrink_MouseEnter(object sender, EventArgs e)
        {
            // On hover the button shows the inverted icon for the current state: up when expanded,
            // down when compressed.
            b_shrink.BackColor = Color.White;
            if(!Compressed)
                this.b_shrink.BackgroundImage = global::QuameTix.Properties.Resources.compress_up_invert;
            else
                this.b_shrink.BackgroundImage = global::QuameTix.Properties.Resources.compress_down_invert;
            this.b_shrink.BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void b_shrink_MouseLeave(object sender, EventArgs e)
        {
            // On leaving, the button goes back to the corporate colour and the plain icon for the
            // current state.
            b_shrink.BackColor = JalvirixOem.CorporativeColor;
            if (!Compressed)
                this.b_shrink.BackgroundImage = global::QuameTix.Properties.Resources.compress_up;
            else
                this.b_shrink.BackgroundImage = global::QuameTix.Properties.Resources.compress_down;
            this.b_shrink.BackgroundImageLayout = ImageLayout.Stretch;
        }

        /// <summary>
        /// Clears the news view, hides Next and closes the wizard before opening the discover form.
        /// The false argument is the only difference from the firmware-update link.
        /// </summary>
        private void link_donwloadProject_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableWebBrowser();

            b_wizardNext.Visible = false;

            if (_frmWizard != null)
            {
                _frmWizard.Close();
            }
            LoadDiscoverForm(false);
        }

        private void link_UpdateFirmware_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            DisableWebBrowser();

            b_wizardNext.Visible = false;

            if (_frmWizard != null)
            {
                _frmWizard.Close();
            }
            LoadDiscoverForm(true);
        }

        /// <summary>
        /// Does nothing unless a template row is selected in the wizard. If the user cancels saving
        /// the current project, or the template fails to open, the wizard's isCreating flag is
        /// cleared and the current view is left as it is.
        /// </summary>
        private void b_wizardNext_Click(object sender, EventArgs e)
        {
            if (_frmWizard.dgv_templates.SelectedRows.Count > 0)
            {
                if (!SaveProject())
                {
                    _frmWizard.isCreating = false;
                    return; //User closed the dialog, don't want new project
                }

                if (_mComm != null && _mComm.Connected)
                {
                    DisconnectFromDevice();
                }

                // The template name comes from the first cell of the selected row. With the
                // program in C:\App and "Basic" selected, the path is C:\App\templates\Basic.tmpl.
                templateProjectPath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) + "\\templates\\" + _frmWizard.dgv_templates.SelectedRows[0].Cells[0].Value.ToString() + ".tmpl";
                // Clearing saveProjectPath means the new project has no file yet, so a later save
                // has to ask for one.
                saveProjectPath = null;

                // All rows and then all columns are removed, so the template can rebuild the grid
                // layout from scratch in OpenProject.
                while (dgv_signals.Rows.Count > 0)
                {
                    dgv_signals.Rows.RemoveAt(0);
                }

                while (dgv_signals.Columns.Count > 0)
                {
                    dgv_signals.Columns.RemoveAt(0);
                }

                IsNewProject = true;

                Cursor.Current = Cursors.WaitCursor;

                if (!OpenProject(templateProjectPath))
                {
                    _frmWizard.isCreating = false;
                    return; //Reading project failed
                }
                Cursor.Current = Cursors.Default;

                // Show the relevant controls
                ct_mainControlTab.Visible = true;
                ms_generalMenu.Visible = true;
                pb_logoJalvirix.Visible = true;
                p_welcomePanel.Visible = false;
                p_welcomePanel2.Visible = false;
                l_connected.Visible = true;
                l_timeClock.Visible = true;
                b_subConnect.Visible = true;
                ts_save.Enabled = true;
                p_connected.Visible = true;

                // The new project is marked as needing a save and titled from the configuration
                // name text box plus the project extension.
                NeedSave = true;
                saveFileName = tb_configName.Text + "." + PROJECT_EXTENSION;
                SetCaptionText(saveFileName);

                Invalidate();

                // The refresh handler is called directly with placeholder arguments to load the
                // new project's data.
                b_refresh_Click("", new EventArgs());
                UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, false);

                if (_frmWizard != null)
                {
                    _frmWizard.isCreating = false;
                }
            }
            Focus();
        }

        /// <summary>
        /// Follows the same steps as the wizard's Next button, but takes the template path from the
        /// caller and does not check a wizard selection or change the cursor.
        /// </summary>
        private void ForceCreateNewProject(string templateProjectPath)
        {
            if (!SaveProject())
            {
                return; //User closed the dialog, don't want new project
            }

            if (_mComm != null && _mComm.Connected)
            {
                DisconnectFromDevice();
            }

            saveProjectPath = null;

            while (dgv_signals.Rows.Count > 0)
            {
                dgv_signals.Rows.RemoveAt(0);
            }

            while (dgv_signals.Columns.Count > 0)
            {
                dgv_signals.Columns.RemoveAt(0);
            }

            IsNewProject = true;

            if (!OpenProject(templateProjectPath))
            {
                return; //Reading project failed
            }
            // Show the relevant controls
            ct_mainControlTab.Visible = true;
            ms_generalMenu.Visible = true;
            pb_logoJalvirix.Visible = true;
            p_welcomePanel.Visible = false;
            p_welcomePanel2.Visible = false;
            l_connected.Visible = true;
            l_timeClock.Visible = true;
            b_subConnect.Visible = true;
            ts_save.Enabled = true;
            p_connected.Visible = true;

            NeedSave = true;
            saveFileName = tb_configName.Text + "." + PROJECT_EXTENSION;
            SetCaptionText(saveFileName);

            Invalidate();

            b_refresh_Click("", new EventArgs());
            UpdateNeedSaveStatus(ct_mainControlTab.SelectedTab, false);

            if (_frmWizard != null)
            {
                _frmWizard.isCreating = false;
            }
        }
        #region Datagrid events

        /// <summary>
        /// Checks an edited cell with the project's rules, then copies the new value to every
        /// selected cell when all of them are in one column. Returning without cancelling lets the
        /// single edit go through unchanged.
        /// </summary>
        private void dgv_signals_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // With no selected cells, which happens while filters are in use, no checking or bulk
            // apply is done.
            if (dgv_signals.SelectedCells.Count == 0) //When using Filters
                return;

            object valToApply = e.FormattedValue;

            string error;

            if (!mProject.ValidateCell(e.ColumnIndex, valToApply, out error))
            {
                MetroMessageBox.Show(Application.OpenForms[0], error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
                return;
            }

            int colIndex = dgv_signals.SelectedCells[0].ColumnIndex;

            IEnumerable<DataGridViewCell> auxList;

            // A selection that spans more than one column is not bulk-edited, because one value
            // cannot fit cells of different kinds.
            if ((auxList = (from DataGridViewCell dgv in dgv_signals.SelectedCells select dgv).ToList()).Any(x => x.ColumnIndex != colIndex))//are dif
            {
                return;//Not all cells are the same type
            }

            //Check if its optionsButton control triggered
            DataGridViewOptionsButtonCell dgvop;
            if ((dgvop = dgv_signals.Rows[e.RowIndex].Cells[colIndex] as DataGridViewOptionsButtonCell) != null)
            {
                // A true Tag on an options button cell is a one-time flag: it is cleared and this
                // edit skips the bulk apply.
                if (dgvop.Tag != null)
                {
                    if ((bool)dgvop.Tag)
                    {
                        dgvop.Tag = false;
                        return;
                    }
                }
            }
            else if (dgv_signals.Rows[e.RowIndex].Cells[colIndex] is GroupedComboBoxCell)
            {
                // For grouped combo box cells, the full text shown is turned into a units index
                // before it is copied to other cells.
                valToApply = QuameTix.Protocols.BAC.JalvirixBACnet.GetIndexUnitsFromFull(e.FormattedValue.ToString());
            }

            //Check if cell data is the same
            if (dgv_signals.Rows[e.RowIndex].Cells[colIndex].FormattedValue == null && e.FormattedValue == null)
                return; //One can be null but not the two

            if (dgv_signals.Rows[e.RowIndex].Cells[colIndex].FormattedValue != null && dgv_signals.Rows[e.RowIndex].Cells[colIndex].FormattedValue.ToString() == e.FormattedValue.ToString())
                return; //If cells contents are the same, don't update

            // Holding Ctrl limits the edit to the current cell.
            if ((Control.ModifierKeys & Keys.Control) != 0)
            {
                //Apply changes to only current cell 
                return;
            }

            // The value is checked again against the selection's column, which can differ from
            // e.ColumnIndex.
            if (!mProject.ValidateCell(colIndex, e.FormattedValue, out error))
            {
                MetroMessageBox.Show(Application.OpenForms[0], error, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                e.Cancel = true;
                return;
            }

            // Only internal and external columns are bulk-applied. Edits to extra columns past
            // that range stay on the edited cell, and no post-actions run for them.
            if (e.ColumnIndex < mProject.mExternal.GetExternalCols().Count + mProject.mInternal.GetInternalCols().Count)
            {
                ApplyChangesToSelectedRows(dgv_signals.SelectedCells, valToApply);

                string msg;
                if (mProject.RowModificationPostActions(out msg, (Signals_Tab_Utils)fl_specific_controls.Controls[0]))
                {
                    MetroMessageBox.Show(Application.OpenForms[0], msg, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }

            return;
        }
        #endregion
    }
}
