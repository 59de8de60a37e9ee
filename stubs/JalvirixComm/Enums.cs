// Stand-in for the enums of the gateway communication library (JalvirixComm.Enums): only the members
// that the program uses.
namespace JalvirixComm.Enums
{
    /// <summary>Link the comm object uses to reach the gateway.</summary>
    public enum ConnMode
    {
        Serial,
        TCP
    }

    /// <summary>State of the connection controls of the main window.</summary>
    public enum CommStatus
    {
        NotConnected,
        Waiting,
        Connected
    }

    /// <summary>Result of ConnectSerial and ConnectIPTCP.</summary>
    public enum ConnectionError
    {
        OK,
        NO_RESPONSE,
        USED_PORT,
        UNKNOWN
    }

    /// <summary>Sender of CompleteSentNOK and FirmwareSentNOK.</summary>
    public enum DataSentError
    {
        NOT_CONNECTED,
        READY_NO_RECEIVED,
        XMODEM_ERROR,
        OK_NOT_RECEIVED
    }

    /// <summary>Sender of CompleteReceivedNOK.</summary>
    public enum DataReceptionError
    {
        NOT_CONNECTED,
        READY_NO_RECEIVED,
        INVALID_DATA,
        INVALID_PROJECT,
        OK_NOT_RECEIVED
    }

    /// <summary>Result of GetComPortInformation.</summary>
    public enum COMPortError
    {
        None,
        Open,
        UnknownError
    }
}
