namespace QuameTix
{
    /// <summary>
    /// Why a project received from the gateway could not be read.
    /// </summary>
    public enum Project_Rec_Error
    {
        NONE,
        ERR_INVALID_BYTES,
        ERR_INVALID_ZIP
    }
}
