/*
 * Checks that a BACnet date entry built from its display text gives the matching code string and
 * gives back the same display text.
 */
using QuameTix.Protocols.BAC;
using Xunit;

namespace QuameTix.Tests
{
    public class BacnetDateEntryTests
    {
        [Fact]
        public void DisplayTextRoundTripsThroughTheCodes()
        {
            var entry = new BacnetDateEntry("Last Day/Odd/*/Monday");
            Assert.Equal("32/13/255/1", entry.ToDefString());
            Assert.Equal("Last Day/Odd/*/Monday", entry.ToDateTimeString());
        }
    }
}
