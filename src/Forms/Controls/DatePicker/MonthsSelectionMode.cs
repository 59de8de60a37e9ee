namespace QuameTix.Forms.Controls.DatePicker
{
    /// <summary>
    /// How the month of an advanced date is chosen: a given month, or every odd or even month.
    /// </summary>
    public enum MonthsSelectionMode
    {
        DEFAULT,
        ODD,
        EVEN
    }
}
