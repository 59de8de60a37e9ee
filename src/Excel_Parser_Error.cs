namespace QuameTix
{
    /// <summary>
    /// Result of reading a signals workbook.
    /// </summary>
    public enum Excel_Parser_Error
    {
        OK,
        ERROR_ON_READ_EXCEL,
        SCAN_INFORMATION,
        VERSION,
        POPULATE_DGV_FROM_RANGE
    }
}
