/*
 * Hosts a borderless text box and a flat button as a DataGridView editing control. Typing marks
 * the control as changed and the grid's current cell as dirty. The button hands the text to
 * ButtonClickHandler, takes back what the handler leaves and commits the edit if anything changed.
 * The grid drives the rest through the IDataGridViewEditingControl members: it sets the host grid,
 * loads the text, applies the cell style and prepares the control for editing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuameTix
{
    /// <summary>
    /// Editing control of DataGridViewTextButtonCell: the cell's text with a "..." button at its
    /// right. The button raises ButtonClickHandler with the current text; the text the handler
    /// leaves in the arguments becomes the cell's text. The handlers reach the grid as the
    /// sender's Parent.Parent, so the sender is the control two levels below the grid: this
    /// control where the grid hosts it in an editing panel, its button where the grid hosts it
    /// directly.
    /// </summary>
    public class TextButton : UserControl, IDataGridViewEditingControl
    {
        public class TextButtonEventArgs : EventArgs
        {
            public TextButtonEventArgs(string text)
            {
                Text = text;
            }

            public string Text { get; set; }
            public bool Handled { get; set; }
        }

        private readonly TextBox _textBox;
        private readonly Button _button;

        /// <summary>
        /// This is a public delegate field rather than an event, so assigning it replaces any
        /// earlier handler. While it is null the button does nothing.
        /// </summary>
        public EventHandler<TextButtonEventArgs> ButtonClickHandler;

        public TextButton()
        {
            _textBox = new TextBox { BorderStyle = BorderStyle.None, Dock = DockStyle.Fill };
            // TabStop is false, so the Tab key does not move focus from the text onto the button.
            _button = new Button { Text = "...", Dock = DockStyle.Right, Width = 24, FlatStyle = FlatStyle.Flat, TabStop = false };
            _button.FlatAppearance.BorderSize = 0;
            // The text box is added before the button. Docking therefore places the right-docked
            // button first, and the filled text box takes the width left over.
            Controls.Add(_textBox);
            Controls.Add(_button);
            // Every text change goes through NotifyChange, including one made through Text or
            // EditingControlFormattedValue.
            _textBox.TextChanged += (s, e) => NotifyChange();
            _button.Click += (s, e) => PerformButtonClick();
        }

        /// <summary>
        /// Reads and writes the inner text box, so the UserControl's own Text is not used.
        /// </summary>
        public override string Text
        {
            get { return _textBox.Text; }
            set { _textBox.Text = value; }
        }

        public void PerformButtonClick()
        {
            if (ButtonClickHandler == null) return;
            TextButtonEventArgs args = new TextButtonEventArgs(Text);
            ButtonClickHandler(Parent is DataGridView ? (Control)_button : this, args);
            // The text is written back only when the handler changed it. An unchanged result
            // raises no TextChanged and leaves the cell clean.
            if (args.Text != Text)
                Text = args.Text;
            // The commit pushes the text to the cell while editing goes on. It also happens when
            // earlier typing had set the flag. Example: the text is "A", nothing was typed and the
            // handler returns "A", so nothing is committed.
            if (EditingControlDataGridView != null && EditingControlValueChanged)
                EditingControlDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void NotifyChange()
        {
            // The flag stays set until the grid resets it. The grid is null when the control is
            // not hosted, and the check skips it then.
            EditingControlValueChanged = true;
            if (EditingControlDataGridView != null)
                EditingControlDataGridView.NotifyCurrentCellDirty(true);
        }

        #region IDataGridViewEditingControl

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get { return Text; }
            // Convert.ToString turns a null value into an empty string.
            set { Text = Convert.ToString(value); }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged { get; set; }

        public Cursor EditingPanelCursor
        {
            get { return Cursors.IBeam; }
        }

        public bool RepositionEditingControlOnValueChange
        {
            get { return false; }
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The button sets no font or back colour of its own, so it takes them from this
            // control.
            Font = dataGridViewCellStyle.Font;
            _textBox.Font = dataGridViewCellStyle.Font;
            _textBox.ForeColor = dataGridViewCellStyle.ForeColor;
            _textBox.BackColor = dataGridViewCellStyle.BackColor;
            BackColor = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            // Masking with Keys.KeyCode drops the modifiers. Shift+Left is therefore kept here too
            // and moves the selection inside the text instead of the grid's current cell. Other
            // keys go to the grid whenever the grid wants them.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.Delete:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return Text;
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
            // Either selects the whole text or puts the caret after its last character, then gives
            // the text box focus.
            if (selectAll)
                _textBox.SelectAll();
            else
                _textBox.SelectionStart = _textBox.Text.Length;
            _textBox.Focus();
        }

        #endregion
    }
}
