namespace QuameTix
{
    /// <summary>
    /// Editing control of a grid cell whose value is typed, or set from the options its button offers
    /// (such as numbering the selected cells).
    /// </summary>
    public class OptionsButton : TextButton
    {
        public class OptionsButtonEventArgs : TextButtonEventArgs
        {
            public OptionsButtonEventArgs(string text) : base(text)
            {
            }
        }
    }
}
