using System.Collections.Generic;

namespace QuameTix.Protocols
{
    /// <summary>
    /// One signal that a unit of an air-conditioner bus gives the project: its index in the bus's
    /// table of signals, its name, whether the internal side may write it, the kind of value it
    /// carries and, for the switches, alarms and enumerations, the texts of its states (state 0
    /// first).
    /// </summary>
    public class AcSignal
    {
        public int signalIndex;
        public string name;
        public bool writable;
        public AcSignalKind kind;
        public string[] states;

        public AcSignal(int signalIndex, string name, bool writable, AcSignalKind kind, params string[] states)
        {
            this.signalIndex = signalIndex;
            this.name = name;
            this.writable = writable;
            this.kind = kind;
            this.states = states;
        }

        /// <summary>
        /// The values the signal takes, as the signals grid describes them: "0-Off, 1-On" for a
        /// signal with states, the unit of a temperature.
        /// </summary>
        public string GetAllowedValues(bool fahrenheit)
        {
            if (kind == AcSignalKind.TEMPERATURE)
            {
                return fahrenheit ? "ºF" : "ºC";
            }
            List<string> values = new List<string>();
            for (int i = 0; i < states.Length; i++)
            {
                values.Add(i.ToString() + "-" + states[i]);
            }
            return string.Join(", ", values);
        }
    }
}
