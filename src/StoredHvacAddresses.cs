/*
 * Stores user-chosen addresses for HVAC signals and reads and writes them as XML. Each
 * HvacObjectAddress is found by five values together: signal index, unit index, OU index, port and
 * the RequiresCustom flag. StoredHvacAddresses keeps them in one list: AddItem inserts or updates
 * by that key, Contains and the Get methods look entries up by it, and the *FromUnit methods fall
 * back to a given default when nothing matches. Entries loaded from XML are added as read, so a
 * file can hold duplicate keys, and lookups then use the first one in file order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace QuameTix
{
    class HvacObjectAddress
    {
        public bool RequiresCustom { get; set; }
        public bool Enabled { get; set; }
        public int Signal { get; set; }
        public int HvacUnitIndex { get; set; }
        public string ObjectAddress { get; set; }

        public string AddressExtra { get; set; }

        public string AddressFlags { get; set; }
        public int PortIndex { get; set; }
        public int OuIndex { get; set; }

        public HvacObjectAddress()
        { }

        /// <summary>
        /// Missing attributes take defaults: both flags true, indexes and port -1, Address "-1",
        /// and empty extra address and flags. A flag other than True or False, or a non-numeric
        /// index, makes Convert throw FormatException.
        /// </summary>
        public HvacObjectAddress(XmlNode objectNode)
        {
            this.RequiresCustom = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(objectNode, "RequiresCustom", "True"));
            this.Enabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(objectNode, "Enabled", "True"));
            this.Signal = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(objectNode, "SignalIndex", "-1"));
            this.HvacUnitIndex = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(objectNode, "HvacUnitIndex", "-1"));
            this.ObjectAddress = JalvirixXML.GetAttributeWithDefault(objectNode, "Address", "-1");
            this.AddressExtra = JalvirixXML.GetAttributeWithDefault(objectNode, "AddressExtra", "");
            this.AddressFlags = JalvirixXML.GetAttributeWithDefault(objectNode, "AddressFlags", "");
            this.PortIndex = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(objectNode, "Port", "-1"));
            this.OuIndex = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(objectNode, "OUIndex", "-1"));
        }

        /// <summary>
        /// Writes the same attribute names the XML constructor reads, with the same empty-string
        /// default for the extra address and flags. AddressExtra and AddressFlags must not be null
        /// here, since ToString is called on them.
        /// </summary>
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement node = xDoc.CreateElement("UserAddress");
            node.SetAttribute("RequiresCustom", this.RequiresCustom.ToString());
            node.SetAttribute("Enabled", this.Enabled.ToString());
            node.SetAttribute("SignalIndex", this.Signal.ToString());
            node.SetAttribute("HvacUnitIndex", this.HvacUnitIndex.ToString());
            node.SetAttribute("Address", this.ObjectAddress);
            JalvirixXML.SetAttributeWithDefault(node, "AddressExtra", this.AddressExtra.ToString(), "");
            JalvirixXML.SetAttributeWithDefault(node, "AddressFlags", this.AddressFlags.ToString(),"");
            node.SetAttribute("Port", this.PortIndex.ToString());
            node.SetAttribute("OUIndex", this.OuIndex.ToString());
            return node;
        }
    }

    public class StoredHvacAddresses
    {
        private List<HvacObjectAddress> _addresses;

        /// <summary>
        /// True when at least one address is stored, even if every entry has Enabled false.
        /// </summary>
        public bool IsEnabled
        {
            get { return _addresses.Count > 0; }
        }

        public StoredHvacAddresses()
        {
            _addresses = new List<HvacObjectAddress>();
        }

        /// <summary>
        /// A null node gives an empty store. Only direct UserAddress children are read, in document
        /// order.
        /// </summary>
        public StoredHvacAddresses(XmlNode node)
        {
            _addresses = new List<HvacObjectAddress>();

            if (node != null)
            {
                XmlNodeList signalNodes = node.SelectNodes("UserAddress");
                foreach (XmlNode aNode in signalNodes)
                {
                    _addresses.Add(new HvacObjectAddress(aNode));
                }
            }
        }

        /// <summary>
        /// Builds an HvacAddresses element with one UserAddress child per entry, in list order; an
        /// empty store gives an empty element.
        /// </summary>
        public XmlElement ToXML(XmlDocument xDoc)
        {
            XmlElement emailNode = xDoc.CreateElement("HvacAddresses");
            foreach (var item in _addresses)
            {
                emailNode.AppendChild(item.ToXML(xDoc));
            }
            return emailNode;
        }

        /// <summary>
        /// Inserts or updates the entry with the same five-part key; on a match, only the address,
        /// enabled flag, extra address and flags change. A signal index of -1 is refused and
        /// returns false; otherwise it returns true. The defaults differ: requiresCustom is false
        /// here but true in Contains and the Get methods. So AddItem(5, "1/2/3", true, 0, 2) stores
        /// RequiresCustom false and port -1, and Contains(5, 0, 2) then looks for RequiresCustom
        /// true and returns false.
        /// </summary>
        public bool AddItem(int signalSpecIndex, string address, bool enabled, int deviceIndex, int ouIndex, int port = -1, bool requiresCustom = false, string extraAddress = "", string addressFlags = "")
        {
            if (signalSpecIndex != -1)
            {
                // Any and Find run the same test, so Find returns the first matching entry, which
                // Any has shown exists.
                if (_addresses.Any(x => x.Signal == signalSpecIndex && x.HvacUnitIndex == deviceIndex && x.OuIndex == ouIndex && x.PortIndex == port && x.RequiresCustom == requiresCustom))
                {
                    var item = _addresses.Find(x => x.Signal == signalSpecIndex && x.HvacUnitIndex == deviceIndex && x.OuIndex == ouIndex && x.PortIndex == port && x.RequiresCustom == requiresCustom);
                    item.ObjectAddress = address;
                    item.Enabled = enabled;
                    item.AddressExtra = extraAddress;
                    item.AddressFlags = addressFlags;
                }
                else
                {
                    _addresses.Add(new HvacObjectAddress()
                    {
                        Signal = signalSpecIndex,
                        HvacUnitIndex = deviceIndex,
                        ObjectAddress = address,
                        PortIndex = port,
                        OuIndex = ouIndex,
                        Enabled = enabled,
                        RequiresCustom = requiresCustom,
                        AddressExtra = extraAddress,
                        AddressFlags = addressFlags
                    });
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Matches all five key values exactly; -1 as the port or OU index only matches entries
        /// stored with -1.
        /// </summary>
        internal bool Contains(int signalSpecIndex, int deviceIndex, int ouIndex, int port = -1, bool requiresCustom = true)
        {
            return _addresses.Any(x => x.Signal == signalSpecIndex && x.HvacUnitIndex == deviceIndex && x.OuIndex == ouIndex && x.PortIndex == port && x.RequiresCustom == requiresCustom);
        }

        /// <summary>
        /// First throws InvalidOperationException when no entry matches, so check Contains before
        /// calling this or the two methods after it; the *FromUnit methods return a default
        /// instead.
        /// </summary>
        internal string GetAddress(int signalSpecIndex, int deviceIndex, int ouIndex = -1, int port = -1, bool requiresCustom = true)
        {
            return _addresses.First(x => x.Signal == signalSpecIndex && x.HvacUnitIndex == deviceIndex && x.OuIndex == ouIndex && x.PortIndex == port && x.RequiresCustom == requiresCustom).ObjectAddress;
        }

        internal string GetExtraAddress(int signalSpecIndex, int deviceIndex, int ouIndex = -1, int port = -1, bool requiresCustom = true)
        {
            return _addresses.First(x => x.Signal == signalSpecIndex && x.HvacUnitIndex == deviceIndex && x.OuIndex == ouIndex && x.PortIndex == port && x.RequiresCustom == requiresCustom).AddressExtra;
        }

        internal string GetAddressFlags(int signalSpecIndex, int deviceIndex, int ouIndex = -1, int port = -1, bool requiresCustom = true)
        {
            return _addresses.First(x => x.Signal == signalSpecIndex && x.HvacUnitIndex == deviceIndex && x.OuIndex == ouIndex && x.PortIndex == port && x.RequiresCustom == requiresCustom).AddressFlags;
        }

        /// <summary>
        /// Only looks at entries with RequiresCustom false and returns their Enabled flag; with no
        /// match, it returns defaultActive.
        /// </summary>
        internal bool GetActiveFromUnit(bool defaultActive, int signalIndex, int unitIdx, int ouIndex, int portIndex = -1)
        {
            if (this.Contains(signalIndex, unitIdx, ouIndex, portIndex, false))
            {
                return _addresses.First(x => x.Signal == signalIndex &&
                                x.HvacUnitIndex == unitIdx &&
                                x.OuIndex == ouIndex &&
                                x.PortIndex == portIndex &&
                                x.RequiresCustom == false).Enabled;
            }
            return defaultActive;
        }

        /// <summary>
        /// Returns the stored address for the key, or defaultAddress when none matches; the list is
        /// scanned twice, once by Contains and once by First.
        /// </summary>
        internal string GetAddressFromUnit(string defaultAddress, int signalIndex, int unitIdx, int ouIndex, int portIndex, bool requiresCustom)
        {
            if (this.Contains(signalIndex, unitIdx, ouIndex, portIndex, requiresCustom))
            {
                return _addresses.First(x => x.Signal == signalIndex &&
                                 x.HvacUnitIndex == unitIdx &&
                                 x.OuIndex == ouIndex &&
                                 x.PortIndex == portIndex &&
                                 x.RequiresCustom == requiresCustom).ObjectAddress;
            }
            return defaultAddress;
        }

        /// <summary>
        /// Follows the same pattern as GetAddressFromUnit but for AddressExtra; here defaultAddress
        /// is the fallback extra value.
        /// </summary>
        internal string GetAddressExtraFromUnit(string defaultAddress, int signalIndex, int unitIdx, int ouIndex, int portIndex, bool requiresCustom)
        {
            if (this.Contains(signalIndex, unitIdx, ouIndex, portIndex, requiresCustom))
            {
                return _addresses.First(x => x.Signal == signalIndex &&
                                 x.HvacUnitIndex == unitIdx &&
                                 x.OuIndex == ouIndex &&
                                 x.PortIndex == portIndex &&
                                 x.RequiresCustom == requiresCustom).AddressExtra;
            }
            return defaultAddress;
        }

        internal string GetAddressFlagsFromUnit(string defaultAddress, int signalIndex, int unitIdx, int ouIndex, int portIndex, bool requiresCustom)
        {
            if (this.Contains(signalIndex, unitIdx, ouIndex, portIndex, requiresCustom))
            {
                return _addresses.First(x => x.Signal == signalIndex &&
                                 x.HvacUnitIndex == unitIdx &&
                                 x.OuIndex == ouIndex &&
                                 x.PortIndex == portIndex &&
                                 x.RequiresCustom == requiresCustom).AddressFlags;
            }
            return defaultAddress;
        }

        /// <summary>
        /// Drops every entry with RequiresCustom true and keeps the rest, so the entries read by
        /// GetActiveFromUnit, which all have RequiresCustom false, survive.
        /// </summary>
        internal void RemoveCustomItems()
        {
            _addresses.RemoveAll(x => x.RequiresCustom);
        }
    }
}
