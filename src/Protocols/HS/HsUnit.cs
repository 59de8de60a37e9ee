/*
 * Holds one slot of the units table and converts it to and from a Unit element whose attributes
 * carry each field as text. The copy constructor is used wherever a unit passes between the
 * settings form and the bus, so the two sides never hold the same object.
 */
using System;
using System.Xml;

namespace QuameTix.Protocols.HS
{
    /// <summary>
    /// One unit of the units table: its slot, its outdoor and indoor unit numbers (0-based; the
    /// tables show them 1-based), its kind and its description.
    /// </summary>
    public class HsUnit
    {
        public int idx;
        public bool enabled;
        public string description;
        public HsUnitType type;
        public int outdoorUnit;
        public int indoorUnit;

        public HsUnit()
        {
            // A new unit is disabled, at outdoor and indoor 0, and has an empty description rather
            // than null.
            description = "";
            type = HsUnitType.IU;
        }

        public HsUnit(HsUnit baseObject)
        {
            idx = baseObject.idx;
            enabled = baseObject.enabled;
            description = baseObject.description;
            type = baseObject.type;
            outdoorUnit = baseObject.outdoorUnit;
            indoorUnit = baseObject.indoorUnit;
        }

        /// <summary>
        /// Reads a node written by ToXML.
        /// </summary>
        public HsUnit(XmlNode unitNode)
        {
            // Every attribute must be present, or reading it throws. Enabled is read from the
            // "True"/"False" text that ToXML writes, and Type from its integer value.
            idx = Convert.ToInt32(unitNode.Attributes["Index"].Value);
            enabled = Convert.ToBoolean(unitNode.Attributes["Enabled"].Value);
            description = unitNode.Attributes["Description"].Value;
            type = (HsUnitType)Convert.ToInt32(unitNode.Attributes["Type"].Value);
            outdoorUnit = Convert.ToInt32(unitNode.Attributes["OutdoorUnit"].Value);
            indoorUnit = Convert.ToInt32(unitNode.Attributes["IndoorUnit"].Value);
        }

        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement unitNode = xDoc.CreateElement("Unit");
            unitNode.SetAttribute("Index", idx.ToString());
            unitNode.SetAttribute("Enabled", enabled.ToString());
            // A null description is written as an empty attribute, so it reads back as "".
            unitNode.SetAttribute("Description", description ?? "");
            unitNode.SetAttribute("Type", ((int)type).ToString());
            unitNode.SetAttribute("OutdoorUnit", outdoorUnit.ToString());
            unitNode.SetAttribute("IndoorUnit", indoorUnit.ToString());
            return unitNode;
        }
    }
}
