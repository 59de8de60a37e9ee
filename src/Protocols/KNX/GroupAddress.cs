using System;

namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// A group address as its 16-bit value and as the text the user typed ("1/2/3", "1/5" or a
    /// plain number).
    /// </summary>
    public class GroupAddress
    {
        public UInt16 Address { get; set; }
        public string AddressString { get; set; }

        public GroupAddress()
        {
            AddressString = "";
        }

        public GroupAddress(GroupAddress baseObject)
        {
            Address = baseObject.Address;
            AddressString = baseObject.AddressString;
        }
    }
}
