namespace QuameTix
{
    /// <summary>
    /// Edition code of the program. The number is stored in project files (OEMCode attribute) and
    /// matches the edition numbers of JalvirixOem.GetManufacturerName.
    /// </summary>
    public enum OemCode
    {
        STANDARD = 0,
        DALLETRO = 3,
        BRARETIX = 4
    }
}
