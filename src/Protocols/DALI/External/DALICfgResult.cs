namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Result of reading a configuration, handed as the sender of DaliComm.GetCfgFinish.
    /// </summary>
    public enum DALICfgResult
    {
        CFG_OK,
        CFG_PARAMS_ERR
    }
}
