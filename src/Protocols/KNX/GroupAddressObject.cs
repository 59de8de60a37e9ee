using System;
using System.Collections.Generic;
using System.Linq;

namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Group address table of the device: every address that an enabled object sends on or
    /// listens to, once, in ascending order. The association table refers to an address by its
    /// position here.
    /// </summary>
    public class GroupAddressObject
    {
        public List<UInt16> Addresses { get; private set; }

        public int Count { get { return Addresses.Count; } }

        public GroupAddressObject(List<KnxComObject> enabledObjects)
        {
            SortedSet<UInt16> addresses = new SortedSet<UInt16>();
            foreach (KnxComObject knxObject in enabledObjects)
            {
                if (knxObject.SendingGA != null && knxObject.SendingGA.Address != 0)
                {
                    addresses.Add(knxObject.SendingGA.Address);
                }
                foreach (GroupAddress listening in knxObject.ListeningGAList)
                {
                    addresses.Add(listening.Address);
                }
            }
            Addresses = addresses.ToList();
        }

        public int IndexOf(UInt16 address)
        {
            return Addresses.BinarySearch(address);
        }

        /// <summary>
        /// A 2-byte count followed by each address, all big-endian.
        /// </summary>
        internal XblNode ToXblNode(uint tagId)
        {
            byte[] payload = new byte[2 + Addresses.Count * 2];
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)Addresses.Count)), 0, payload, 0, 2);
            for (int i = 0; i < Addresses.Count; i++)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes(Addresses[i])), 0, payload, 2 + i * 2, 2);
            }
            return new XblNode(tagId, (uint)payload.Length, payload, false);
        }
    }
}
