namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// What DaliComm is waiting for. Each request starts in its _START mode until the gateway
    /// acknowledges the command (1DL:CMD:OK), then waits in the plain mode for the answer.
    /// </summary>
    public enum DaliCommMode
    {
        IDLE,
        SCAN_START_ECG,
        SCAN_ECG,
        SCAN_START_INST,
        SCAN_INST,
        GET_INST_START,
        GET_INST,
        SETCFG_START_ECG,
        SETCFG_ECG,
        SETCFG_START_INST,
        SETCFG_INST,
        GETCFG_START_ECG,
        GETCFG_ECG,
        GETCFG_START_INST,
        GETCFG_INST,
        GETSTATUS_START_ECG,
        GETSTATUS_ECG,
        GETSTATUS_START_INST,
        GETSTATUS_INST,
        GETTYPE_START,
        GETTYPE,
        SETSA_START_ECG,
        SETSA_ECG,
        SETSA_START_INST,
        SETSA_INST,
        WINK_START,
        WINK,
        IDENTIFY_START,
        IDENTIFY,
        INPVAL_START,
        INPVAL
    }
}
