namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// What a DALI signal addresses: one control gear, a group, the whole port, a binary input, an
    /// input device instance or an input device, or the fail signal of a control gear. The value
    /// is saved in the project file.
    /// </summary>
    public enum DaliSignalType
    {
        ECG = 0,
        GROUP = 1,
        BDCAST = 2,
        BININPUTS = 3,
        ERROR = 4,
        INSTANCE = 5,
        INSTDEV = 6
    }
}
