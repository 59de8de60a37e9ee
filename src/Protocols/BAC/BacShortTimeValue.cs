namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// Representation of the BacShortTimeValue's objects
    /// </summary>
    public class BacShortTimeValue
    {
        /// <summary> Type of value such as: float, integer, enum, etc.</summary>
        public int Type { get; set; }
        /// <summary> Hour when the value will be valid </summary>
        public int StartHour { get; set; }
        /// <summary> Minute when the value will be valid </summary>
        public int StartMinute { get; set; }
        /// <summary> Value to be assigned </summary>
        public float Value { get; set; }

        /// <summary>
        /// Copy constructor. All fields are value types, so the copy is independent of the source.
        /// </summary>
        public BacShortTimeValue(BacShortTimeValue baseObject)
        {
            this.StartHour = baseObject.StartHour;
            this.StartMinute = baseObject.StartMinute;
            this.Type = baseObject.Type;
            this.Value = baseObject.Value;
        }

        public BacShortTimeValue()
        { }
    }
}
