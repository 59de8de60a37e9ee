using System;
using System.Xml;

namespace QuameTix.Protocols.PA
{
    /// <summary>
    /// One unit of the units table: its slot, the line (link) of the gateway it is on, its outdoor
    /// and indoor unit numbers (0-based; the tables show them 1-based), its kind, whether it is
    /// the master of its group, its central control address (-1: none) and its description.
    /// </summary>
    public class PAUnit
    {
        public int idx;
        public bool enabled;
        public string description;
        public int line;
        public int outdoorUnit;
        public int indoorUnit;
        public PAUnitType type;
        public bool isMaster;
        public int ccAddress;

        public PAUnit()
        {
            description = "";
            ccAddress = -1;
        }

        public PAUnit(PAUnit baseObject)
        {
            idx = baseObject.idx;
            enabled = baseObject.enabled;
            description = baseObject.description;
            line = baseObject.line;
            outdoorUnit = baseObject.outdoorUnit;
            indoorUnit = baseObject.indoorUnit;
            type = baseObject.type;
            isMaster = baseObject.isMaster;
            ccAddress = baseObject.ccAddress;
        }

        /// <summary>
        /// Reads a node written by ToXML.
        /// </summary>
        public PAUnit(XmlNode unitNode)
        {
            idx = Convert.ToInt32(unitNode.Attributes["Index"].Value);
            enabled = Convert.ToBoolean(unitNode.Attributes["Enabled"].Value);
            description = unitNode.Attributes["Description"].Value;
            line = Convert.ToInt32(unitNode.Attributes["Line"].Value);
            outdoorUnit = Convert.ToInt32(unitNode.Attributes["OutdoorUnit"].Value);
            indoorUnit = Convert.ToInt32(unitNode.Attributes["IndoorUnit"].Value);
            type = (PAUnitType)Convert.ToInt32(unitNode.Attributes["Type"].Value);
            isMaster = Convert.ToBoolean(unitNode.Attributes["IsMaster"].Value);
            ccAddress = Convert.ToInt32(unitNode.Attributes["CCAddress"].Value);
        }

        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement unitNode = xDoc.CreateElement("Unit");
            unitNode.SetAttribute("Index", idx.ToString());
            unitNode.SetAttribute("Enabled", enabled.ToString());
            unitNode.SetAttribute("Description", description ?? "");
            unitNode.SetAttribute("Line", line.ToString());
            unitNode.SetAttribute("OutdoorUnit", outdoorUnit.ToString());
            unitNode.SetAttribute("IndoorUnit", indoorUnit.ToString());
            unitNode.SetAttribute("Type", ((int)type).ToString());
            unitNode.SetAttribute("IsMaster", isMaster.ToString());
            unitNode.SetAttribute("CCAddress", ccAddress.ToString());
            return unitNode;
        }
    }
}
