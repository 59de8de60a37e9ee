using System;
using QuameTix.Enums;

namespace QuameTix.Protocols.MBUS
{
    /// <summary>
    /// A register (data record) a meter reported when it was discovered through the gateway:
    /// its number in the meter's answer, its description, the power of ten its value is given in
    /// (Scale) and its unit text.
    /// </summary>
    public struct MbusRegister
    {
        public Int32 RegNum { get; set; }

        public String Description { get; set; }

        public String Scale { get; set; }

        public String Units { get; set; }

        public bool Enabled { get; set; }

        /// <summary>
        /// Position of the register's meter in the scanned meters, then in the saved devices.
        /// </summary>
        public Int32 MeterIndex { get; set; }

        /// <summary>
        /// The operation that turns the register's value into the unit chosen for it: the value
        /// is multiplied by 10 to the power of the register's scale plus exponent, and by weight
        /// (ARITH: Param1 the power of ten, Param2 the factor). Null when it would change nothing.
        /// </summary>
        public Conversion GetConversion(float exponent, float weight)
        {
            int scale;
            if (!Int32.TryParse(Scale, out scale))
                scale = 0;
            float power = exponent + scale;
            if (power == 0 && weight == 1)
                return null;
            return new Conversion() { Type = ConversionType.ARITH, Param1 = power, Param2 = weight, Param3 = 0, Param4 = 0 };
        }
    }
}
