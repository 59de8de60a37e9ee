/*
 * Holds one unit's settings as public fields and moves them to and from an XML Unit element. ToXML
 * writes every field as an attribute, with enums as their integer values. The XmlNode constructor
 * reads the same attribute names back, so a unit that is written and then read comes back equal.
 * The copy constructor gives a separate object that can be edited without changing its source.
 */
using System;
using System.Xml;

namespace QuameTix.Protocols.SM
{
    /// <summary>
    /// One unit of the bus table: its slot, its indoor and outdoor addresses, its type and, for an
    /// EHS, its room temperature sensor.
    /// </summary>
    public class SMUnit
    {
        public int idx;
        public bool enabled;
        public string description;
        public SmUnitType type;
        public int indoorUnit;
        public int outdoorUnit;
        public SmTempSensor tempSensor;

        /// <summary>
        /// Index, the addresses and Enabled keep their defaults of 0 and false. Description starts
        /// empty rather than null.
        /// </summary>
        public SMUnit()
        {
            description = "";
            type = SmUnitType.IU;
            tempSensor = SmTempSensor.NA;
        }

        /// <summary>
        /// Every field is a value type or an immutable string, so this field-by-field copy shares
        /// nothing editable with baseObject.
        /// </summary>
        public SMUnit(SMUnit baseObject)
        {
            idx = baseObject.idx;
            enabled = baseObject.enabled;
            description = baseObject.description;
            type = baseObject.type;
            indoorUnit = baseObject.indoorUnit;
            outdoorUnit = baseObject.outdoorUnit;
            tempSensor = baseObject.tempSensor;
        }

        /// <summary>
        /// Reads a node written by ToXML; a missing TempSensor reads as NA.
        /// </summary>
        public SMUnit(XmlNode unitNode)
        {
            // Every attribute except TempSensor is required. A missing one makes Attributes return
            // null, so reading .Value throws; a non-numeric value makes Convert.ToInt32 throw a
            // FormatException.
            idx = Convert.ToInt32(unitNode.Attributes["Index"].Value);
            enabled = Convert.ToBoolean(unitNode.Attributes["Enabled"].Value);
            description = unitNode.Attributes["Description"].Value;
            // The cast does not check the number, so an integer with no named member still becomes
            // a type value.
            type = (SmUnitType)Convert.ToInt32(unitNode.Attributes["Type"].Value);
            indoorUnit = Convert.ToInt32(unitNode.Attributes["IndoorUnit"].Value);
            outdoorUnit = Convert.ToInt32(unitNode.Attributes["OutdoorUnit"].Value);
            tempSensor = (SmTempSensor)Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(unitNode, "TempSensor", "0"));
        }

        /// <summary>
        /// The element is created in xDoc but not appended, so the caller must add it to a parent.
        /// A null description is written as an empty attribute and reads back as "".
        /// </summary>
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement unitNode = xDoc.CreateElement("Unit");
            unitNode.SetAttribute("Index", idx.ToString());
            unitNode.SetAttribute("Enabled", enabled.ToString());
            unitNode.SetAttribute("Description", description ?? "");
            unitNode.SetAttribute("Type", ((int)type).ToString());
            unitNode.SetAttribute("IndoorUnit", indoorUnit.ToString());
            unitNode.SetAttribute("OutdoorUnit", outdoorUnit.ToString());
            unitNode.SetAttribute("TempSensor", ((int)tempSensor).ToString());
            return unitNode;
        }
    }
}
