/*
 * Holds one unit on a line: enabled flag, index, indoor unit address, description, type, master
 * flag and CC address. It reads and writes the attributes of a "Unit" XML element and builds grid
 * rows for the configuration and discovery views. It also produces XBL items: the type, the indoor
 * address, and optional per-signal external ID and conversion nodes. Those optional nodes come
 * from the status objects whose line and unit index match this unit.
 */
using QuameTix.Protocols.MD.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.MD
{
    public class MdUnit
    {
        public bool Enabled { get; set; }
        public int Index { get; set; }
        public int IUAddress { get; set; }
        public string Description { get; set; }
        public bool IsMaster { get; set; }
        public string CcAddress { get; set; }


        public MdUnitType Type { get; set; }

        /// <summary>
        /// Copies every setting of the base unit, including CcAddress.
        /// </summary>
        public MdUnit(MdUnit baseObject)
        {
            Enabled = baseObject.Enabled;
            Index = baseObject.Index;
            IUAddress = baseObject.IUAddress;
            Description = baseObject.Description;
            IsMaster = baseObject.IsMaster;
            CcAddress = baseObject.CcAddress;
            Type = baseObject.Type;
        }

        public MdUnit()
        {
        }

        public MdUnit(XmlNode unitNode)
        {
            // Every attribute except CCAddress is required; a missing one throws when Value is
            // read.
            Index = Convert.ToInt32(unitNode.Attributes["Index"].Value);
            Enabled = Convert.ToBoolean(unitNode.Attributes["Enabled"].Value);
            Description = unitNode.Attributes["Description"].Value;
            // The cast has no range check, so any integer becomes an MdUnitType value, even one
            // with no named member.
            Type = (MdUnitType)(Convert.ToInt32(unitNode.Attributes["Type"].Value));
            IUAddress = Convert.ToInt32(unitNode.Attributes["IndoorUnit"].Value);
            IsMaster = Convert.ToBoolean(unitNode.Attributes["IsMaster"].Value);
            CcAddress = JalvirixXML.GetAttributeWithDefault(unitNode, "CCAddress", "");
        }

        #region xml y xbl
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement unitNodeXML = xDoc.CreateElement("Unit");
            unitNodeXML.SetAttribute("Index", Index.ToString());
            unitNodeXML.SetAttribute("Enabled", Enabled.ToString());
            // Description must be non-null here, because calling ToString on null throws.
            unitNodeXML.SetAttribute("Description", Description.ToString());
            unitNodeXML.SetAttribute("Type", ((int)Type).ToString());
            unitNodeXML.SetAttribute("IndoorUnit", IUAddress.ToString());
            unitNodeXML.SetAttribute("IsMaster", IsMaster.ToString());
            // Null and empty addresses are both written as an empty attribute, so the CCAddress
            // attribute is always present.
            if (String.IsNullOrEmpty(CcAddress))
            {
                unitNodeXML.SetAttribute("CCAddress", "");
            }
            else
            {
                unitNodeXML.SetAttribute("CCAddress", CcAddress.ToString());
            }
            return unitNodeXML;
        }

        /// <summary>
        /// The row shows one-based numbers: Index 0 shows as "Unit 1" and IUAddress 4 shows as "5".
        /// </summary>
        internal DataGridViewRow CreateConfigRow()
        {
            var row = new DataGridViewRow()
            {
                Cells = {
                    new DataGridViewCheckAndTextCell(){ Value = Enabled, Text= "Unit " + (Index+1).ToString() },
                    new DataGridViewTextBoxCell(){ Value = (IUAddress+1).ToString() },
                    new DataGridViewTextBoxCell(){ Value = JalvirixMD.GetTypeTextFromIndex(Type)},
                    new DataGridViewTextBoxCell(){ Value = Description.ToString()}
                }
            };
            return row;
        }

        internal List<XblElement> ToXBLNodeItem(int lineIndex, List<MdObject> enabledObjects)
        {
            List<XblElement> itemsToReturn = new List<XblElement>();

            byte[] unitTypeBytes = new byte[1];
            // Only the first byte of the type value is kept; on a little-endian machine this is
            // the low byte, so a type value of 3 becomes 0x03.
            unitTypeBytes[0] = BitConverter.GetBytes((int)Type)[0];
            XblNode unitTypeNode = new XblNode(0x1, 0x1, unitTypeBytes, false);
            itemsToReturn.Add(unitTypeNode);


            XblNode unitIUAdressNode = new XblNode(0x3, 0x1, JalvirixMD.ConvertIUIndexToRaw(IUAddress), false);
            itemsToReturn.Add(unitIUAdressNode);

            // The external ID and conversion nodes are each added only when they are not null,
            // i.e. when they hold at least one item.
            XblNode externalIDsNode = GetExternalIDsXBLNode(lineIndex, enabledObjects);
            if (externalIDsNode != null)
                itemsToReturn.Add(externalIDsNode);

            XblNode conversionIDsNode = GetConversionsXBLNode(lineIndex, enabledObjects);
            if (conversionIDsNode != null)
                itemsToReturn.Add(conversionIDsNode);

            return itemsToReturn;
        }

        /// <summary>
        /// Selects the status objects of this line and unit and sorts them by SignalIndex. OrderBy
        /// is stable, so ties keep their list order.
        /// </summary>
        private XblNode GetExternalIDsXBLNode(int lineIndex, List<MdObject> enabledObjects)
        {
            //buscar los external id de todos los status de esta unidad
            List<MdObject> unitEnabledStatus = enabledObjects.Where(x => x.LineIndex == lineIndex && x.UnitIndex == Index && x.IsStatus == true).ToList();
            //los order ordenar por el indice del signal
            unitEnabledStatus = unitEnabledStatus.OrderBy(x => x.SignalIndex).ToList();

            // With no matching status objects, no tag 0x4 node is produced.
            if (unitEnabledStatus.Count == 0)
                return null;

            XblNode uarrNode = new XblNode(0x4, 0x0, null, true);
            for (int i = 0; i < unitEnabledStatus.Count; i++)
            {
                byte[] eIDbytes = JalvirixBinaryOps.GetExternalIdBytes(unitEnabledStatus[i].ExternalID, unitEnabledStatus[i].UseLinkTable);
                int nId = JalvirixMD.GetSignalNodeNumber(unitEnabledStatus[i].SignalIndex, true);

                // isReadOnly becomes true when a child with the same signal node number already
                // exists. If two objects give the same node number, only the first in sorted order
                // is written.
                bool isReadOnly = false;
                foreach (XblNode n in uarrNode.Items)
                {
                    if (n.tagId == (uint)nId)
                    {
                        isReadOnly = true;
                        break;
                    }
                }
                if (!isReadOnly)
                {
                    XblNode itemNode = new XblNode((uint)nId, (uint)eIDbytes.Length, eIDbytes, false);
                    uarrNode.Items.Add(itemNode);
                }
                // This runs on every pass, including passes where no child was added.
                XBLParser.UpdateNodeLenghtAndData(ref uarrNode);
            }
            if (uarrNode.Items.Count == 0)
                return null;
            else
                return uarrNode;
        }

        private XblNode GetConversionsXBLNode(int lineIndex, List<MdObject> enabledObjects)
        {
            //buscar conversion de los status de esta unidad
            List<MdObject> unitEnabledStatus = enabledObjects.Where(x => x.LineIndex == lineIndex && x.UnitIndex == Index && x.IsStatus == true).ToList();
            //los order ordenar por el indice del signal
            unitEnabledStatus = unitEnabledStatus.OrderBy(x => x.SignalIndex).ToList();

            // Uses the same filter and sort as the external ID node, but under tag 0x5 and holding
            // one conversion byte per signal.
            XblNode uarrNode = new XblNode(0x5, 0x0, null, true);
            for (int i = 0; i < unitEnabledStatus.Count; i++)
            {
                // Objects whose ConversionID is 0xFF are left out, so the node can end up empty
                // even when status objects match.
                if (unitEnabledStatus[i].ConversionID != 0xFF)
                {
                    byte[] concBytes = new byte[1];
                    concBytes[0] = BitConverter.GetBytes(unitEnabledStatus[i].ConversionID)[0];
                    int nId = JalvirixMD.GetSignalNodeNumber(unitEnabledStatus[i].SignalIndex, true);

                    bool isReadOnly = false;
                    foreach (XblNode n in uarrNode.Items)
                    {
                        if (n.tagId == (uint)nId)
                        {
                            isReadOnly = true;
                            break;
                        }
                    }
                    if (!isReadOnly)
                    {
                        XblNode itemNode = new XblNode((uint)nId, (uint)concBytes.Length, concBytes, false);
                        uarrNode.Items.Add(itemNode);
                    }
                    XBLParser.UpdateNodeLenghtAndData(ref uarrNode);
                }
            }
            // The result is null when nothing matched or every match was skipped, and then the
            // caller adds no conversion node.
            if (uarrNode.Items.Count == 0)
                return null;
            else
                return uarrNode;
        }

        /// <summary>
        /// The address is shown one-based and padded to two digits: IUAddress 4 shows as "05" and
        /// IUAddress 11 shows as "12".
        /// </summary>
        internal DataGridViewRow GetDiscoverRow()
        {
            var row = new DataGridViewRow()
            {
                Cells = {
                    new DataGridViewCheckBoxCell(){ Value = Enabled},
                    new DataGridViewTextBoxCell(){ Value = (IUAddress+1).ToString().PadLeft(2, '0')},
                    new DataGridViewTextBoxCell(){ Value = JalvirixMD.GetTypeTextFromIndex(Type)}
                }
            };
            return row;
        }
        #endregion
    }
}
