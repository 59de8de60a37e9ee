/*
 * Maps 17 BacnetType values to display texts. It lets callers look up an enum value by number or
 * by member name, or test with == whether a value is a key or a text is a display name. Each
 * static lookup builds a fresh table through the constructor.
 */
using System.Linq;
using System.Collections.Generic;


namespace QuameTix.Protocols.BAC
{
    public class BacnetTypeEx : Dictionary<BacnetType, string>
    {

        /// <summary>
        /// Returns the entry count, which is 17 for an unmodified instance.
        /// </summary>
        public override int GetHashCode()
        {
            return this.Count;
        }

        /// <summary>
        /// Returns the key whose integer equals value, or default(BacnetType), the enum's zero
        /// value, when no key matches.
        /// </summary>
        public static BacnetType GetEnum(int value)
        {
            var reference = new BacnetTypeEx();
            return reference.Keys.FirstOrDefault(o => (int)o == value);
        }

        /// <summary>
        /// Compares against the enum member name, such as SCH, not the display text. No match also
        /// gives default(BacnetType).
        /// </summary>
        public static BacnetType GetEnum(string value)
        {
            var reference = new BacnetTypeEx();
            return reference.Keys.FirstOrDefault(o => o.ToString() == value);
        }
        public override bool Equals(object obj)
        {
            // With two BacnetTypeEx operands, == falls back to reference equality, because the
            // declared operators pair this type only with a string or a BacnetType.
            return this == (BacnetTypeEx) obj;
        }

        /// <summary>
        /// A string on the left tests whether any display text equals it, such as Schedule. A
        /// BacnetType on the left tests whether it is a key.
        /// </summary>
        public static bool operator ==(string descriptor, BacnetTypeEx classe)
        {
            return classe.ContainsValue(descriptor);
        }

        public static bool operator !=(string descriptor, BacnetTypeEx classe)
        {
            return (classe.ContainsValue(descriptor) == false);
        }

        public static bool operator ==(BacnetType enumValue, BacnetTypeEx classe)
        {
            return classe.ContainsKey(enumValue);
        }

        public static bool operator !=(BacnetType enumValue, BacnetTypeEx classe)
        {
            return (classe.ContainsKey(enumValue) == false);
        }

        public BacnetTypeEx()
        {

            this.Add(BacnetType.AI, "Analog Input");
            this.Add(BacnetType.AO, "Analog Output");
            this.Add(BacnetType.AV, "Analog Value");
            this.Add(BacnetType.BI, "Binary Input");
            this.Add(BacnetType.BO, "Binary Output");
            this.Add(BacnetType.BV, "Binary Value");
            this.Add(BacnetType.CAL, "Calendar");
            this.Add(BacnetType.DEV, "Device");
            this.Add(BacnetType.LOOP, "Loop");
            this.Add(BacnetType.MI, "Multistate Input");
            this.Add(BacnetType.MO, "Multistate Output");
            this.Add(BacnetType.MV, "Multistate Value");
            this.Add(BacnetType.NC, "Notification Class");
            this.Add(BacnetType.SCH, "Schedule");
            this.Add(BacnetType.TL_S, "Single Trend Log");
            this.Add(BacnetType.ACCUM, "Acumulator");
            this.Add(BacnetType.TL_M, "Multiple Trend Log");
        }
    }
}
