namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// Dimming curve of a LED control gear; the value is the item index of the dimming curve combo
    /// of frmExternalDali and the DALI value.
    /// </summary>
    public enum DimmingCurve
    {
        LOGARITHMIC = 0,
        LINEAR = 1
    }
}
