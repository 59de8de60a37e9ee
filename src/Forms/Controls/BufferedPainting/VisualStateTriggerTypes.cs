namespace QuameTix.Forms.Controls.BufferedPainting
{
    /// <summary>
    /// What makes a control enter a visual state: the mouse over it, the focus on it, or a button
    /// held down on it.
    /// </summary>
    public enum VisualStateTriggerTypes
    {
        Hot,
        Focused,
        Pushed
    }
}
