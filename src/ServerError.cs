namespace QuameTix
{
    /// <summary>
    /// Result of a request to the update and template server.
    /// </summary>
    public enum ServerError
    {
        NO_ERROR,
        SUCCESS,
        ERROR_CONNECTING,
        ERROR_REQUEST,
        ERROR_NOTFOUND,
        ERROR_JSON
    }
}
