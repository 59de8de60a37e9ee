/*
 * Holds one controller's connection settings and its groups. It is built either as a default by
 * CreateDefault or from a project Controller node, and ToXML writes back the same attributes the
 * XML constructor reads. idxCommErr is not saved: both constructors set it to -1 until
 * ExternalME.UpdateG50CommError fills it.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// A central controller reached over IP, with its 50 groups. A value type: an edited copy is
    /// written back in its list, and two copies are compared field by field (groups aside).
    /// </summary>
    public struct MeController
    {
        /// <summary>
        /// The number of groups CreateDefault builds; the XML constructor takes as many Group nodes
        /// as the file holds.
        /// </summary>
        public const int GROUPS_COUNT = 50;

        public int index;
        public bool enabled;
        public string description;
        public string IP;
        public int port;
        /// <summary>Connection: 0 direct, 1 to 3 expansion controller.</summary>
        public int type;
        public ControllerModel model;
        public CompatibilityMode compatibility;
        public bool setPoint05Support;
        /// <summary>Position of the controller's communication error signal among the enabled signals; -1 when none.</summary>
        public int idxCommErr;
        public List<MeGroup> groups;

        /// <summary>
        /// A controller with its groups disabled: group i at M-NET address i + 1.
        /// </summary>
        public static MeController CreateDefault(int index)
        {
            MeController controller = new MeController();
            controller.index = index;
            // Only controller 0 starts enabled, and every group starts disabled, since MeGroup's
            // enabled field defaults to false.
            controller.enabled = index == 0;
            controller.description = "";
            controller.IP = "0.0.0.0";
            controller.port = 80;
            controller.model = ControllerModel.AE_200;
            controller.compatibility = CompatibilityMode.NEW_MODEL;
            controller.idxCommErr = -1;
            controller.groups = new List<MeGroup>();
            for (int i = 0; i < GROUPS_COUNT; i++)
            {
                // Example: group 0 of controller 2 gets idx 0, M-NET address 1, g50Iindex 2 and
                // fan speed 4.
                controller.groups.Add(new MeGroup() { idx = i, description = "", mnetAddr = i + 1, g50Iindex = index, type = MEGroupType.IU, fanSpeed = 4 });
            }
            return controller;
        }

        public MeController(XmlNode controllerNode)
        {
            // Index, Enabled, Description and IP are required, and a missing one throws on .Value;
            // the others fall back to port 80, type 0, model 0, compatibility 1 and SetPoint05
            // false.
            index = Convert.ToInt32(controllerNode.Attributes["Index"].Value);
            enabled = Convert.ToBoolean(controllerNode.Attributes["Enabled"].Value);
            description = controllerNode.Attributes["Description"].Value;
            IP = controllerNode.Attributes["IP"].Value;
            port = JalvirixXML.GetAttributeWithDefault(controllerNode, "Port", 80);
            type = JalvirixXML.GetAttributeWithDefault(controllerNode, "Type", 0);
            model = (ControllerModel)JalvirixXML.GetAttributeWithDefault(controllerNode, "Model", 0);
            compatibility = (CompatibilityMode)JalvirixXML.GetAttributeWithDefault(controllerNode, "Compatibility", 1);
            setPoint05Support = JalvirixXML.GetAttributeWithDefault(controllerNode, "SetPoint05", false);
            idxCommErr = -1;
            groups = new List<MeGroup>();
            foreach (XmlNode groupNode in controllerNode.SelectNodes("Group"))
            {
                groups.Add(new MeGroup(groupNode));
            }
        }

        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement node = xDoc.CreateElement("Controller");
            node.SetAttribute("Index", index.ToString());
            node.SetAttribute("Enabled", enabled.ToString());
            node.SetAttribute("Description", description ?? "");
            node.SetAttribute("IP", IP ?? "");
            node.SetAttribute("Port", port.ToString());
            node.SetAttribute("Type", type.ToString());
            // Enums are written as their numbers and booleans as True/False, which are the forms
            // the constructor reads back.
            node.SetAttribute("Model", ((int)model).ToString());
            node.SetAttribute("Compatibility", ((int)compatibility).ToString());
            node.SetAttribute("SetPoint05", setPoint05Support.ToString());
            foreach (MeGroup group in groups)
            {
                node.AppendChild(group.ToXML(xDoc));
            }
            return node;
        }
    }
}
