using System;

namespace QuameTix
{
    /// <summary>
    /// A text cell whose value is typed, with a button that runs ButtonClickHandler for the options of
    /// the value. The program's own handler sets Tag to true to skip one validation pass of the grid.
    /// </summary>
    public class DataGridViewOptionsButtonCell : DataGridViewTextButtonCell
    {
        public new EventHandler<OptionsButton.OptionsButtonEventArgs> ButtonClickHandler
        {
            get { return _buttonClickHandler; }
            set
            {
                _buttonClickHandler = value;
                base.ButtonClickHandler = value == null ? (EventHandler<TextButton.TextButtonEventArgs>)null : (sender, e) =>
                {
                    OptionsButton.OptionsButtonEventArgs args = new OptionsButton.OptionsButtonEventArgs(e.Text);
                    value(sender, args);
                    e.Text = args.Text;
                    e.Handled = args.Handled;
                };
            }
        }

        private EventHandler<OptionsButton.OptionsButtonEventArgs> _buttonClickHandler;

        public override Type EditType
        {
            get { return typeof(OptionsButton); }
        }

        public override object Clone()
        {
            DataGridViewOptionsButtonCell cell = (DataGridViewOptionsButtonCell)base.Clone();
            cell.ButtonClickHandler = _buttonClickHandler;
            return cell;
        }
    }
}
