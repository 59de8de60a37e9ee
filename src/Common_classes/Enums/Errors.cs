namespace QuameTix.Common_classes.Enums
{
    /// <summary>
    /// Error codes of the export jobs.
    /// </summary>
    public static class Errors
    {
        /// <summary>
        /// Step of the signals workbook export that failed.
        /// </summary>
        public enum ExcelExportError
        {
            NO_ERROR,
            HEADERS,
            SIGNALS,
            SPECIFIC,
            CONVERSIONS,
            SAVETOFILE,
            UNKNOWN
        }
    }
}
