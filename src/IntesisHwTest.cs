/*
 * Builds the list of hardware tests for one gateway protocol pair. Every pair gets the LEDS, ETH,
 * RTC and USB tests, then at most one more for the internal protocol and one for the external. For
 * example, ASCII inside and KNX outside gives LEDS, ETH, RTC, USB, SERIAL_INT and KNX. External
 * BACnet and DUMMY add nothing, and any external protocol not named in the switch gets SERIAL_EXT.
 */
using System.Collections.Generic;

namespace QuameTix
{
    /// <summary>
    /// Hardware tests a gateway can run for a protocol pair. The gateway lists the codes it offers
    /// ("HWTEST:code;code...") and the tests window shows those found here, with their text.
    /// </summary>
    public class IntesisHwTest
    {
        /// <summary>
        /// Callers can read and change the list's contents but cannot swap in another list.
        /// </summary>
        public List<HwTest> AllTests { get; private set; }

        public IntesisHwTest(Internal_Protocol internalProtocol, External_Protocol externalProtocol)
        {
            AllTests = new List<HwTest>()
            {
                NewTest("LEDS", "Front panel LEDs"),
                NewTest("ETH", "Ethernet port"),
                NewTest("RTC", "Real time clock"),
                NewTest("USB", "USB host port")
            };

            // Internal protocols not listed here add no test of their own.
            switch (internalProtocol)
            {
                case Internal_Protocol.KNX:
                case Internal_Protocol.KNX_HVAC:
                    AllTests.Add(NewTest("KNX", "KNX bus port"));
                    break;
                case Internal_Protocol.BACNET:
                case Internal_Protocol.BACNETROUTER:
                case Internal_Protocol.MBS:
                case Internal_Protocol.ASCII:
                    AllTests.Add(NewTest("SERIAL_INT", "Serial port of the internal protocol (EIA-485/232)"));
                    break;
            }

            switch (externalProtocol)
            {
                case External_Protocol.DALI:
                    AllTests.Add(NewTest("DALI", "DALI bus ports"));
                    break;
                case External_Protocol.MBUS:
                    AllTests.Add(NewTest("MBUS", "M-Bus port"));
                    break;
                case External_Protocol.KNX:
                    AllTests.Add(NewTest("KNX", "KNX bus port"));
                    break;
                case External_Protocol.BACNET:
                case External_Protocol.DUMMY:
                    break;
                default:
                    AllTests.Add(NewTest("SERIAL_EXT", "Serial port of the external protocol"));
                    break;
            }
        }

        private static HwTest NewTest(string code, string description)
        {
            // Every test starts with an empty argument array rather than null, so callers can read
            // args.Length directly.
            return new HwTest() { code = code, description = description, args = new string[0] };
        }
    }
}
