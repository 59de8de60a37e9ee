namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// Working mode of a binary input of a DALI port; the value is the first byte of its
    /// configuration record and the number saved in the project file.
    /// </summary>
    public enum DaliBiMode
    {
        INT = 0
    }
}
