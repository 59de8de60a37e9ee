using System;
using System.Collections.Generic;

namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Association table of the device: pairs of a group address table position and a
    /// communication object number. An object's sending address comes first, so the device sends
    /// on it, followed by its listening addresses in the order they were typed.
    /// </summary>
    public class AssociationObject
    {
        public List<KeyValuePair<int, int>> Associations { get; private set; }

        public int Count { get { return Associations.Count; } }

        /// <summary>
        /// The object number is the position in enabledObjects, as in the com objects node.
        /// </summary>
        public AssociationObject(List<KnxComObject> enabledObjects, GroupAddressObject groupAddresses)
        {
            Associations = new List<KeyValuePair<int, int>>();
            for (int i = 0; i < enabledObjects.Count; i++)
            {
                List<UInt16> objectAddresses = new List<UInt16>();
                if (enabledObjects[i].SendingGA != null && enabledObjects[i].SendingGA.Address != 0)
                {
                    objectAddresses.Add(enabledObjects[i].SendingGA.Address);
                }
                foreach (GroupAddress listening in enabledObjects[i].ListeningGAList)
                {
                    // An address typed twice for the same object is associated once.
                    if (!objectAddresses.Contains(listening.Address))
                    {
                        objectAddresses.Add(listening.Address);
                    }
                }
                foreach (UInt16 address in objectAddresses)
                {
                    Associations.Add(new KeyValuePair<int, int>(groupAddresses.IndexOf(address), i));
                }
            }
        }

        /// <summary>
        /// A 2-byte count followed by 2 bytes of address position and 2 bytes of object number per
        /// association, all big-endian.
        /// </summary>
        internal XblNode ToXblNode(uint tagId)
        {
            byte[] payload = new byte[2 + Associations.Count * 4];
            Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)Associations.Count)), 0, payload, 0, 2);
            for (int i = 0; i < Associations.Count; i++)
            {
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)Associations[i].Key)), 0, payload, 2 + i * 4, 2);
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)Associations[i].Value)), 0, payload, 4 + i * 4, 2);
            }
            return new XblNode(tagId, (uint)payload.Length, payload, false);
        }
    }
}
