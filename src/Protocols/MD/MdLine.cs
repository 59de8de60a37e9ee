/*
 * Models one serial line with its baud rate, data bits, parity and units. It reads and writes a
 * "Line" XML element with a "UnitsList" child, and builds an XBL node from enabled units only.
 * MountUnitsArray must run before ToXBLNodeItem, because the XML constructor leaves
 * EnabledUnitList empty and the parameterless constructor leaves it null. The units are shared
 * MdUnit objects, so changes to a unit show in both lists.
 */
using QuameTix.Protocols.MD.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Windows.Forms;


namespace QuameTix.Protocols.MD
{
    public class MdLine
    {
        public bool Enabled { get; set; }
        public int Index { get; set; }

        public int Baudrate { get; set; }
        public int DataBits { get; set; }
        public int Parity { get; set; }

        public List<MdUnit> UnitsList { get; set; }
        public List<MdUnit> EnabledUnitList { get; set; }


        /// <summary>
        /// ToList gives each copy its own lists, but those lists hold the same MdUnit objects as
        /// the source line. Both source lists must be non-null.
        /// </summary>
        public MdLine(MdLine baseObject)
        {
            Enabled = baseObject.Enabled;
            Index = baseObject.Index;
            Baudrate = baseObject.Baudrate;
            DataBits = baseObject.DataBits;
            Parity = baseObject.Parity;

            UnitsList = baseObject.UnitsList.ToList();

            EnabledUnitList = baseObject.EnabledUnitList.ToList();
        }

        public MdLine(XmlNode lineNode)
        {
            // Index and Enabled are required attributes; if either is missing, the indexer yields
            // null and reading Value throws.
            Index = Convert.ToInt32(lineNode.Attributes["Index"].Value);
            Enabled = Convert.ToBoolean(lineNode.Attributes["Enabled"].Value);

            // If a child element is missing, the value falls back to 9600 baud, 8 data bits and a
            // parity value of 8.
            Baudrate = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(lineNode, "Baudrate", "9600"));
            DataBits = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(lineNode, "DataBits", "8"));
            Parity = Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(lineNode, "Parity", "8"));

            ParseUnitsFromXML(lineNode.SelectSingleNode("UnitsList"));

            EnabledUnitList = new List<MdUnit>();
        }

        public MdLine()
        {
            UnitsList = new List<MdUnit>();
        }

        private void ParseUnitsFromXML(XmlNode unitsXML)
        {
            UnitsList = new List<MdUnit>();
            // A missing UnitsList element leaves the line with an empty unit list instead of
            // failing.
            if (unitsXML != null) //si no es null el nodo
            {
                foreach (XmlNode unitNode in unitsXML)
                {
                    UnitsList.Add(new MdUnit(unitNode));
                }
            }
        }


        #region xml y xbl
        /// <summary>
        /// Writes the same names the XML constructor reads, so a saved line loads back. Units are
        /// written in UnitsList order, and disabled units are included.
        /// </summary>
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement lineNodeXML = xDoc.CreateElement("Line");
            lineNodeXML.SetAttribute("Index", Index.ToString());
            lineNodeXML.SetAttribute("Enabled", Enabled.ToString());

            lineNodeXML = JalvirixXML.CreateInnerTextElement(lineNodeXML, "Baudrate", Baudrate.ToString(), xDoc);
            lineNodeXML = JalvirixXML.CreateInnerTextElement(lineNodeXML, "DataBits", DataBits.ToString(), xDoc);
            lineNodeXML = JalvirixXML.CreateInnerTextElement(lineNodeXML, "Parity", Parity.ToString(), xDoc);


            XmlElement unitsNodeXML = xDoc.CreateElement("UnitsList");
            foreach (MdUnit unit in UnitsList)
            {
                unitsNodeXML.AppendChild(unit.ToXML(xDoc));
            }
            lineNodeXML.AppendChild(unitsNodeXML);

            return lineNodeXML;
        }

        /// <summary>
        /// CreateIUnitsXBLNode always returns a new node, so this returns a list holding that
        /// single units node.
        /// </summary>
        internal List<XblElement> ToXBLNodeItem(List<MdObject> enabledObjects)
        {
            List<XblElement> itemsToReturn = new List<XblElement>();
            XblNode unitsNode = CreateIUnitsXBLNode(enabledObjects);
            if (unitsNode != null)
                itemsToReturn.Add(unitsNode);
            return itemsToReturn;
        }

        /// <summary>
        /// Builds a tag 0x2 node around a tag 0x1 array with one slot per enabled unit, passing
        /// this line's Index to each unit. For example, with 3 enabled units the slots are filled
        /// for i = 0, 1 and 2.
        /// </summary>
        private XblNode CreateIUnitsXBLNode(List<MdObject> enabledObjects)
        {
            XblNode unitsNode = new XblNode(0x2, 0x0, null, true);

            XblArray unitsArray = new XblArray(0x1, 0x0, null, true, EnabledUnitList.Count); //hijo del nodo seccion

            for (int i = 0; i < EnabledUnitList.Count; i++)
            {
                unitsArray.items[i] = EnabledUnitList[i].ToXBLNodeItem(Index, enabledObjects);
                XBLParser.UpdateArrayLenghtAndData(ref unitsArray, i);
            }

            unitsNode.Items.Add(unitsArray); //agrego la lista el unitsnode
            return unitsNode;
        }

        #endregion

        /// <summary>
        /// Rebuilds the list in UnitsList order. With units 0, 1 and 2, where 1 is disabled, the
        /// list becomes [0, 2], so array positions no longer match unit Index.
        /// </summary>
        internal void MountUnitsArray()
        {
            EnabledUnitList = new List<MdUnit>();
            foreach (MdUnit du in UnitsList.Where(x => x.Enabled == true))
            {
                EnabledUnitList.Add(du);
            }
        }
    }
}
