/*
 * Holds one group's index, description, enabled flag and port, and copies it or moves it to and
 * from an XML "Group" element with matching attribute names.
 */
using System;
using System.Xml;

namespace QuameTix.Protocols.DALI
{
    public class DaliGroup
    {
        public int Index { get; set; }
        public String Description { get; set; }
        public bool Enabled { get; set; }
        public DaliPortType Port { get; set; }
        public DaliGroup(DaliGroup baseObject)
        {
            Description = baseObject.Description;
            Enabled = baseObject.Enabled;
            Index = baseObject.Index;
            Port = baseObject.Port;
        }

        public DaliGroup()
        {
        }

        /// <summary>
        /// Index, Description and Enabled are required; Port is optional and defaults to 0.
        /// </summary>
        public DaliGroup(XmlNode groupNode)
        {
            Index = Convert.ToInt32(groupNode.Attributes["Index"].Value);
            Description = groupNode.Attributes["Description"].Value;
            Enabled = Convert.ToBoolean(groupNode.Attributes["Enabled"].Value);
            Port = (DaliPortType)Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(groupNode, "Port", "0"));
        }

        #region Methods

        /// <summary>
        /// Port is written as its integer value, which is the form the constructor parses back.
        /// </summary>
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement eleILG = xDoc.CreateElement("Group");
            eleILG.SetAttribute("Index", Index.ToString());
            eleILG.SetAttribute("Description", Description.ToString());
            eleILG.SetAttribute("Enabled", Enabled.ToString());
            eleILG.SetAttribute("Port", ((int)Port).ToString());
            return eleILG;
        }

        #endregion Methods
    }
}
