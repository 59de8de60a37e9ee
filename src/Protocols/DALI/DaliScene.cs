/*
 * Holds one DALI scene, made of an index, a percent level and a port, and converts it to and from
 * a "Scene" XML element. The copy constructor and the XML constructor fill the same three
 * properties.
 */
using System;
using System.Xml;


namespace QuameTix.Protocols.DALI
{
    public class DaliScene
    {
        public int Index { get; set; }
        public int PercentValue { get; set; }
        public DaliPortType Port { get; set; }

        public DaliScene(DaliScene baseObject)
        {

            this.PercentValue = baseObject.PercentValue;
            this.Port = baseObject.Port;
            this.Index = baseObject.Index;
        }

        public DaliScene()
        {
        }

        public DaliScene(XmlNode node)
        {

            // SceneIndex and Percent are required: a missing attribute fails on .Value, and
            // non-numeric text makes Convert.ToInt32 throw. Port falls back to "0" when it is
            // absent.
            this.Index = Convert.ToInt32(node.Attributes["SceneIndex"].Value);
            this.PercentValue = Convert.ToInt32(node.Attributes["Percent"].Value);
            this.Port = (DaliPortType)Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(node, "Port", "0"));


        }

        public XmlElement ToXML(XmlDocument xDoc)
        {
            XmlElement element = xDoc.CreateElement("Scene");
            element.SetAttribute("SceneIndex", Index.ToString());
            element.SetAttribute("Percent", PercentValue.ToString());
            // Port is written as its integer value, which matches the integer cast used when it is
            // read back.
            element.SetAttribute("Port", ((int)this.Port).ToString());
            return element;
        }
    }
}
