namespace QuameTix.Protocols.MB
{
    /// <summary>
    /// Modbus function used to reach a register. The first three values line up with
    /// MbsReadWrite, so a function cast to int can be given as the access of a slave register:
    /// a holding register that is only read is READ, one that is written is READWRITE.
    /// </summary>
    public enum FunctionCodes
    {
        READ_HOLDING_REGISTER = 0,
        READ_INPUT_REGISTER = 1,
        WRITE_HOLDING_REGISTER = 2,
        READ_COILS = 3,
        READ_DISCRETE_INPUTS = 4,
        WRITE_COILS = 5
    }
}
