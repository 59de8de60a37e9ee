/*
 * Describes one BDT entry: its IP, port, mask, description and enabled flag, plus whether it is
 * the fixed entry. It can be built empty, copied from another entry, or read from an XML element's
 * attributes.
 */
using System;
using System.Xml;

namespace QuameTix.Protocols.BAC
{
    public class BacBDTObject
    {
        public BacBDTObject(BacBDTObject baseObject)
        {
            this.Description = baseObject.Description;
            this.FixedBDT = baseObject.FixedBDT;
            this.Ip = baseObject.Ip;
            this.Enabled = baseObject.Enabled;
            this.Mask = baseObject.Mask;
            this.Port = baseObject.Port;
        }

        public bool FixedBDT { get; set; }
        public string Ip { get; set; }
        public int Port { get; set; }
        public string Mask { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public BacBDTObject()
        {

        }
        public BacBDTObject(XmlNode parentNode, XmlNode bdtNode)
        {
            // FixedBDT is true only for the first BDTObject child of parentNode. The nodes are
            // compared by reference, so bdtNode must be that same node object from that parent.
            if (parentNode.SelectNodes("BDTObject")[0] == bdtNode)
            {
                FixedBDT = true;
            }
            else
            {
                FixedBDT = false;
            }
            // Every attribute must be present, because a missing one gives null before .Value is
            // read. Enabled must parse as true or false.
            Enabled = Convert.ToBoolean(bdtNode.Attributes["Enabled"].Value);
            Ip = bdtNode.Attributes["IP"].Value.ToString();
            Port = Convert.ToInt32(bdtNode.Attributes["Port"].Value);
            Mask = bdtNode.Attributes["Mask"].Value.ToString();
            Description = bdtNode.Attributes["Description"].Value.ToString();
        }
    }
}
