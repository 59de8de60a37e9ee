namespace QuameTix.Common_classes.Models
{
    /// <summary>
    /// Direction of a diagnostic message: sent to the device or received from it.
    /// </summary>
    public enum MessageCategory
    {
        MSG_TX,
        MSG_RX
    }
}
