namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// How a notification recipient or a field device is addressed. The values are the item
    /// indexes of the destination type combo boxes. GLOBAL is the device choice of a recipient.
    /// </summary>
    public enum BacRecipientType
    {
        DEVICE = 0,
        ADDRESS_IP = 1,
        ADDRESS_MSTP = 2,
        ADDRESS_OTHER = 3,
        GLOBAL = DEVICE,
        IP = ADDRESS_IP,
        MSTP = ADDRESS_MSTP,
        OTHER = ADDRESS_OTHER
    }
}
