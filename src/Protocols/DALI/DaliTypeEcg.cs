namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// Kind of DALI control gear. The value is the item index of the ECG type combo of
    /// frmExternalDali and the number saved in the project file; GetRealTypeFromIndex maps the DALI
    /// device type that the gateway reports onto it.
    /// </summary>
    public enum DaliTypeEcg
    {
        FLUORESCENT = 0,
        EMERGENCY = 1,
        LED = 2,
        OTHER = 3,
        UNKNOWN = 4
    }
}
