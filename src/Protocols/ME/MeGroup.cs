/*
 * Holds one group's settings and converts them to and from a project Group node.
 * ExternalME.CreateExternalXBLNode packs the group index, M-NET address, type and fan speed into
 * bytes, and dualSetPoint and urc into one flag byte.
 */
using System;
using System.Xml;

namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// One of the groups of a controller. A value type: an edited copy is written back in its
    /// list, and two copies are compared field by field.
    /// </summary>
    public struct MeGroup
    {
        public int idx;
        public string description;
        public bool enabled;
        public int g50Iindex;
        public int mnetAddr;
        public MEGroupType type;
        public int fanSpeed;
        public bool dualSetPoint;
        public bool urc;

        public MeGroup(XmlNode groupNode)
        {
            // Index, Description, Enabled and Type are required, and a missing one throws on
            // .Value.
            idx = Convert.ToInt32(groupNode.Attributes["Index"].Value);
            description = groupNode.Attributes["Description"].Value;
            enabled = Convert.ToBoolean(groupNode.Attributes["Enabled"].Value);
            // Controller falls back to 0 when absent.
            g50Iindex = JalvirixXML.GetAttributeWithDefault(groupNode, "Controller", 0);
            // Without MNetAddress the address falls back to idx, so group 4 gets 4.
            mnetAddr = JalvirixXML.GetAttributeWithDefault(groupNode, "MNetAddress", idx);
            type = (MEGroupType)Convert.ToInt32(groupNode.Attributes["Type"].Value);
            // Fan speed falls back to 4, and the two flags to false.
            fanSpeed = JalvirixXML.GetAttributeWithDefault(groupNode, "FanSpeed", 4);
            dualSetPoint = JalvirixXML.GetAttributeWithDefault(groupNode, "DualSetpoint", false);
            urc = JalvirixXML.GetAttributeWithDefault(groupNode, "URC", false);
        }

        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement node = xDoc.CreateElement("Group");
            node.SetAttribute("Index", idx.ToString());
            // A null description is saved as an empty string, so a reload gives "" rather than
            // null.
            node.SetAttribute("Description", description ?? "");
            node.SetAttribute("Enabled", enabled.ToString());
            node.SetAttribute("Controller", g50Iindex.ToString());
            node.SetAttribute("MNetAddress", mnetAddr.ToString());
            node.SetAttribute("Type", ((int)type).ToString());
            node.SetAttribute("FanSpeed", fanSpeed.ToString());
            node.SetAttribute("DualSetpoint", dualSetPoint.ToString());
            node.SetAttribute("URC", urc.ToString());
            return node;
        }
    }
}
