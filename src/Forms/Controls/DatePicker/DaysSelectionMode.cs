namespace QuameTix.Forms.Controls.DatePicker
{
    /// <summary>
    /// How the day of an advanced date is chosen: a given day, or the last day of the month.
    /// </summary>
    public enum DaysSelectionMode
    {
        DEFAULT,
        LAST_DAY
    }
}
