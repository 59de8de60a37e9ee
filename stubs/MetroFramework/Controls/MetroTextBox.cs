// Stands in for the MetroFramework library (MetroFramework.dll): MetroTextBox is a control that holds a
// Windows Forms TextBox, edits its text through it and passes on its events, beside a custom button.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MetroFramework.Controls
{
    public class MetroTextBox : Control
    {
        private readonly TextBox baseTextBox = new TextBox();
        private readonly MetroButton customButton = new MetroButton();
        private MetroTextBoxSize fontSize = MetroTextBoxSize.Small;
        private MetroTextBoxWeight fontWeight = MetroTextBoxWeight.Regular;

        public MetroTextBox()
        {
            baseTextBox.BorderStyle = BorderStyle.FixedSingle;
            baseTextBox.Dock = DockStyle.Fill;
            baseTextBox.Font = MetroFonts.Get((int)fontSize, (int)fontWeight);
            baseTextBox.TextChanged += (sender, e) => OnTextChanged(e);
            baseTextBox.KeyDown += (sender, e) => OnKeyDown(e);
            baseTextBox.Click += (sender, e) => OnClick(e);
            customButton.Visible = false;
            customButton.Dock = DockStyle.Right;
            Controls.Add(baseTextBox);
            Controls.Add(customButton);
        }

        public MetroButton CustomButton => customButton;

        /// <summary>
        /// Style, UseSelectable and the watermark colour and font are only stored in this stub and
        /// change nothing. In MetroFramework they colour the control, make it selectable and draw
        /// the watermark text.
        /// </summary>
        public MetroColorStyle Style { get; set; }

        public bool UseSelectable { get; set; }

        public Color WaterMarkColor { get; set; }

        public Font WaterMarkFont { get; set; }

        public MetroTextBoxSize FontSize
        {
            get { return fontSize; }
            set { fontSize = value; baseTextBox.Font = MetroFonts.Get((int)fontSize, (int)fontWeight); }
        }

        public MetroTextBoxWeight FontWeight
        {
            get { return fontWeight; }
            set { fontWeight = value; baseTextBox.Font = MetroFonts.Get((int)fontSize, (int)fontWeight); }
        }

        public override string Text
        {
            get { return baseTextBox.Text; }
            set { baseTextBox.Text = value; }
        }

        public string[] Lines
        {
            get { return baseTextBox.Lines; }
            set { baseTextBox.Lines = value; }
        }

        public int MaxLength
        {
            get { return baseTextBox.MaxLength; }
            set { baseTextBox.MaxLength = value; }
        }

        public char PasswordChar
        {
            get { return baseTextBox.PasswordChar; }
            set { baseTextBox.PasswordChar = value; }
        }

        public ScrollBars ScrollBars
        {
            get { return baseTextBox.ScrollBars; }
            set { baseTextBox.ScrollBars = value; }
        }

        public bool Multiline
        {
            get => baseTextBox.Multiline;
            set => baseTextBox.Multiline = value;
        }

        public bool ReadOnly
        {
            get { return baseTextBox.ReadOnly; }
            set { baseTextBox.ReadOnly = value; }
        }

        public string SelectedText
        {
            get { return baseTextBox.SelectedText; }
            set { baseTextBox.SelectedText = value; }
        }

        public int SelectionLength
        {
            get { return baseTextBox.SelectionLength; }
            set { baseTextBox.SelectionLength = value; }
        }

        public int SelectionStart
        {
            get { return baseTextBox.SelectionStart; }
            set { baseTextBox.SelectionStart = value; }
        }

        public bool ShortcutsEnabled
        {
            get { return baseTextBox.ShortcutsEnabled; }
            set { baseTextBox.ShortcutsEnabled = value; }
        }

        // Focus given to the control goes on to the text box inside it.
        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            baseTextBox.Focus();
        }
    }
}
