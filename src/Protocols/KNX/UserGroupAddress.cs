namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// A group address the user set in place of the computed default of one signal, stored as a
    /// DefaultGAElement of the project file.
    /// </summary>
    public struct UserGroupAddress
    {
        public int controllerIdx;
        public int groupIdx;
        public int signalIdx;
        public string groupAddress;
    }
}
