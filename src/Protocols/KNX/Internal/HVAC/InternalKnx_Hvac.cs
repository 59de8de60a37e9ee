/*
 * Adds four HVAC setting groups (operating mode, fan speed, vane position, temperature sensor) to
 * the KNX protocol and carries them through the project XML. The constructor gives every group its
 * own defaults. ParseProtocolXML lets the base class read the node first, then overwrites only the
 * groups and attributes found under an HVAC child. GetXMLProtocol likewise lets the base fill the
 * element before appending the HVAC element to it. Both XML methods must use the same element and
 * attribute names, and enums are stored as integers, so renumbering an enum changes what saved
 * projects mean.
 */
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.KNX.Internal.HVAC
{
    /// <summary>
    /// The KNX side of an air-conditioner project. Besides the objects it holds the HVAC
    /// settings of its page, which decide the objects the project creates for each unit.
    /// </summary>
    public class InternalKnx_Hvac : InternalKnx
    {
        /// <summary>
        /// Created in the constructor so that both XML methods can use them directly;
        /// ParseProtocolXML changes their properties and never replaces the objects.
        /// </summary>
        public OperatingMode operatingModeConfig;
        public FanSpeed fanSpeedConfig;
        public VanePosition vanePositionConfig;
        public KnxTempSensor tempSensorConfig;

        public InternalKnx_Hvac(bool initializeForm = true, DPTSpecificSelection dptSelection = DPTSpecificSelection.COMMON)
            : base(initializeForm, dptSelection)
        {
            // These defaults stay in force for any group or attribute that a parsed project leaves
            // out.
            operatingModeConfig = new OperatingMode();
            fanSpeedConfig = new FanSpeed();
            vanePositionConfig = new VanePosition();
            tempSensorConfig = new KnxTempSensor();
        }

        protected override Form CreateForm()
        {
            // A new form is created on every call.
            return new frmInternalKNX_HVAC();
        }

        /// <summary>
        /// The settings are read from an HVAC element; without it they keep their defaults.
        /// </summary>
        internal override void ParseProtocolXML(XmlNode node)
        {
            // The common KNX settings are read from the same node before the HVAC child is looked
            // up.
            base.ParseProtocolXML(node);
            XmlNode hvacNode = node.SelectSingleNode("HVAC");
            // Without an HVAC child every group keeps the values it held before the call, which
            // for a new object are the constructor defaults.
            if (hvacNode == null)
            {
                return;
            }
            XmlNode opModeNode = hvacNode.SelectSingleNode("OperatingMode");
            if (opModeNode != null)
            {
                // Dpt holds the enum's integer value; a missing attribute gives 0, which the cast
                // turns into the Base_Dpt_Hvac member numbered 0.
                operatingModeConfig.OpmodeDpt = (Base_Dpt_Hvac)JalvirixXML.GetAttributeWithDefault(opModeNode, "Dpt", 0);
                // Each flag that is absent reads as false, whatever value it held before.
                operatingModeConfig.Dpt5001Enabled = JalvirixXML.GetAttributeWithDefault(opModeNode, "Dpt5001", false);
                operatingModeConfig.Dpt1100Enabled = JalvirixXML.GetAttributeWithDefault(opModeNode, "Dpt1100", false);
                operatingModeConfig.BitControlEnabled = JalvirixXML.GetAttributeWithDefault(opModeNode, "BitControl", false);
                operatingModeConfig.BitStatusEnabled = JalvirixXML.GetAttributeWithDefault(opModeNode, "BitStatus", false);
                operatingModeConfig.EnableSetback = JalvirixXML.GetAttributeWithDefault(opModeNode, "Setback", false);
            }
            XmlNode fanSpeedNode = hvacNode.SelectSingleNode("FanSpeed");
            if (fanSpeedNode != null)
            {
                // Same pattern as the operating mode: Dpt is the DptFanSpeed integer and defaults
                // to 0, and missing flags become false.
                fanSpeedConfig.DptValue = (DptFanSpeed)JalvirixXML.GetAttributeWithDefault(fanSpeedNode, "Dpt", 0);
                fanSpeedConfig.AutoEnabled = JalvirixXML.GetAttributeWithDefault(fanSpeedNode, "Auto", false);
                fanSpeedConfig.BitControlEnabled = JalvirixXML.GetAttributeWithDefault(fanSpeedNode, "BitControl", false);
                fanSpeedConfig.BitStatusEnabled = JalvirixXML.GetAttributeWithDefault(fanSpeedNode, "BitStatus", false);
            }
            XmlNode vanePosNode = hvacNode.SelectSingleNode("VanePosition");
            if (vanePosNode != null)
            {
                // Dpt is the DptVanePosition integer, 0 when absent; missing flags become false.
                vanePositionConfig.DptValue = (DptVanePosition)JalvirixXML.GetAttributeWithDefault(vanePosNode, "Dpt", 0);
                vanePositionConfig.AutoEnabled = JalvirixXML.GetAttributeWithDefault(vanePosNode, "Auto", false);
                vanePositionConfig.BitControlEnabled = JalvirixXML.GetAttributeWithDefault(vanePosNode, "BitControl", false);
                vanePositionConfig.BitStatusEnabled = JalvirixXML.GetAttributeWithDefault(vanePosNode, "BitStatus", false);
            }
            XmlNode tempSensorNode = hvacNode.SelectSingleNode("TempSensor");
            if (tempSensorNode != null)
            {
                // Only one setting here; a TempSensor element without Enabled turns the sensor
                // off.
                tempSensorConfig.Enabled = JalvirixXML.GetAttributeWithDefault(tempSensorNode, "Enabled", false);
            }
        }

        /// <summary>
        /// Writes the KNX element of the base class and an HVAC element with one child per
        /// setting group, with the attribute names ParseProtocolXML reads.
        /// </summary>
        internal override XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            // The HVAC element is appended to whatever element the base call returns, after the
            // content the base has written.
            node = base.GetXMLProtocol(node, xDoc);
            XmlElement hvacNode = xDoc.CreateElement("HVAC");

            XmlElement element = xDoc.CreateElement("OperatingMode");
            // Enums are written as their integer values so that the casts in ParseProtocolXML read
            // them back; flags are written with bool.ToString.
            element.SetAttribute("Dpt", ((int)operatingModeConfig.OpmodeDpt).ToString());
            element.SetAttribute("Dpt5001", operatingModeConfig.Dpt5001Enabled.ToString());
            element.SetAttribute("Dpt1100", operatingModeConfig.Dpt1100Enabled.ToString());
            element.SetAttribute("BitControl", operatingModeConfig.BitControlEnabled.ToString());
            element.SetAttribute("BitStatus", operatingModeConfig.BitStatusEnabled.ToString());
            element.SetAttribute("Setback", operatingModeConfig.EnableSetback.ToString());
            hvacNode.AppendChild(element);

            element = xDoc.CreateElement("FanSpeed");
            element.SetAttribute("Dpt", ((int)fanSpeedConfig.DptValue).ToString());
            element.SetAttribute("Auto", fanSpeedConfig.AutoEnabled.ToString());
            element.SetAttribute("BitControl", fanSpeedConfig.BitControlEnabled.ToString());
            element.SetAttribute("BitStatus", fanSpeedConfig.BitStatusEnabled.ToString());
            hvacNode.AppendChild(element);

            element = xDoc.CreateElement("VanePosition");
            element.SetAttribute("Dpt", ((int)vanePositionConfig.DptValue).ToString());
            element.SetAttribute("Auto", vanePositionConfig.AutoEnabled.ToString());
            element.SetAttribute("BitControl", vanePositionConfig.BitControlEnabled.ToString());
            element.SetAttribute("BitStatus", vanePositionConfig.BitStatusEnabled.ToString());
            hvacNode.AppendChild(element);

            element = xDoc.CreateElement("TempSensor");
            element.SetAttribute("Enabled", tempSensorConfig.Enabled.ToString());
            hvacNode.AppendChild(element);

            // The HVAC element is attached only after all four children are added.
            node.AppendChild(hvacNode);
            return node;
        }
    }
}
