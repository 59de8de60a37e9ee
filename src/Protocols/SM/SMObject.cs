/*
 * Holds one bus-side signal of the gateway, with its identity, its unit links and its filter and
 * operation lists, and carries it through the project file and the signals grid. ToXML writes a
 * Signal element with one text child per field plus a Virtual element, and the XmlNode constructor
 * reads that same shape back by element name. Conversion lists go out through ConversionsText and
 * come back through JalvirixConversion.ParseConversionIDs, so the two text formats must stay in
 * step. PopulateRow turns the signal and the SMUnit it belongs to into four read-only grid cells.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.SM
{
    /// <summary>
    /// One signal of the bus side: the unit (or outdoor unit) it belongs to, its signal index in
    /// the gateway, its specification index in the project, its IDs and its conversions.
    /// A unit signal has unitID set; an outdoor unit signal has unitID -1 and OUid set; a
    /// broadcast signal has both at -1.
    /// </summary>
    public class SMObject
    {
        /// <summary>
        /// Zero-based. The grid shows it one higher, and ToXML also writes it as the ID attribute
        /// of the Signal element.
        /// </summary>
        public int configID;
        public short externalID;
        public int unitID;
        public int OUid;
        public int signalIndex;
        public int signalSpecIndex;
        public bool isStatus;
        public bool isVirtual;
        public bool isFixed;
        public bool useLinkTable;
        /// <summary>
        /// The default and XML constructors both start it at 0xFF, and ToXML never writes it, so a
        /// reloaded signal always comes back with 0xFF.
        /// </summary>
        public short conversionID;
        public List<ConversionId> filterIDs;
        public List<ConversionId> operationIDs;

        public SMObject()
        {
            unitID = -1;
            OUid = -1;
            conversionID = 0xFF;
            filterIDs = new List<ConversionId>();
            operationIDs = new List<ConversionId>();
        }

        /// <summary>
        /// Copy constructor. The conversion lists are shared with baseObject.
        /// </summary>
        public SMObject(SMObject baseObject)
        {
            configID = baseObject.configID;
            externalID = baseObject.externalID;
            unitID = baseObject.unitID;
            OUid = baseObject.OUid;
            signalIndex = baseObject.signalIndex;
            signalSpecIndex = baseObject.signalSpecIndex;
            isStatus = baseObject.isStatus;
            isVirtual = baseObject.isVirtual;
            isFixed = baseObject.isFixed;
            useLinkTable = baseObject.useLinkTable;
            conversionID = baseObject.conversionID;
            filterIDs = baseObject.filterIDs;
            operationIDs = baseObject.operationIDs;
        }

        /// <summary>
        /// Reads a node written by ToXML. The conversion ID is not stored: it is made again when
        /// the configuration is built.
        /// </summary>
        public SMObject(XmlNode objectNode)
        {
            // SelectSingleNode gives null for a missing element, so each of these elements must be
            // present or reading InnerText throws. Virtual is the only optional one.
            configID = Convert.ToInt32(objectNode.SelectSingleNode("idxConfig").InnerText);
            externalID = Convert.ToInt16(objectNode.SelectSingleNode("idxExternal").InnerText);
            filterIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxFilters").InnerText);
            operationIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxOperations").InnerText);
            conversionID = 0xFF;
            unitID = Convert.ToInt32(objectNode.SelectSingleNode("UnitIndex").InnerText);
            OUid = Convert.ToInt32(objectNode.SelectSingleNode("OUIndex").InnerText);
            isStatus = Convert.ToBoolean(objectNode.SelectSingleNode("IsStatus").InnerText);
            signalIndex = Convert.ToInt32(objectNode.SelectSingleNode("SignalIndex").InnerText);
            signalSpecIndex = Convert.ToInt32(objectNode.SelectSingleNode("SignalSpecIndex").InnerText);
            // Without a Virtual element, isVirtual and isFixed stay false.
            XmlNode virtualNode = objectNode.SelectSingleNode("Virtual");
            if (virtualNode != null)
            {
                isVirtual = Convert.ToBoolean(virtualNode.Attributes["Status"].Value);
                isFixed = Convert.ToBoolean(virtualNode.Attributes["Fixed"].Value);
            }
        }

        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement xRoot = xDoc.CreateElement("Signal");
            xRoot.SetAttribute("ID", configID.ToString());
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "idxConfig", configID.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "idxExternal", externalID.ToString(), xDoc);
            // These elements are written in a different order than the constructor reads them.
            // That is harmless because reading goes by element name.
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "IdxOperations", ConversionsText(operationIDs), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "IdxFilters", ConversionsText(filterIDs), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "UnitIndex", unitID.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "OUIndex", OUid.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "IsStatus", isStatus.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "SignalIndex", signalIndex.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "SignalSpecIndex", signalSpecIndex.ToString(), xDoc);
            XmlElement xVirtual = xDoc.CreateElement("Virtual");
            xVirtual.SetAttribute("Status", isVirtual.ToString());
            xVirtual.SetAttribute("Fixed", isFixed.ToString());
            xRoot.AppendChild(xVirtual);
            return xRoot;
        }

        /// <summary>
        /// "index,inverted" pairs joined by ';', as ParseConversionIDs reads them.
        /// </summary>
        private static string ConversionsText(List<ConversionId> conversions)
        {
            List<string> items = new List<string>();
            foreach (ConversionId conversion in conversions)
            {
                // For example, index 3 not inverted and index 7 inverted give "3,0;7,1". An empty
                // list gives an empty string.
                items.Add(conversion.ConversionIndex.ToString() + (conversion.IsInverted ? ",1" : ",0"));
            }
            return string.Join(";", items);
        }

        /// <summary>
        /// Cells in the order of the external columns: index, unit, IU, OU.
        /// </summary>
        internal void PopulateRow(DataGridViewRow row, SMUnit unit)
        {
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            // The column shows configID shifted to one-based, so configID 0 displays as "1".
            cell.Value = (configID + 1).ToString();
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            // A broadcast or outdoor-unit signal (unitID -1), or a call with no unit, shows "-".
            // Otherwise, unitID 4 with description "Hall" shows the NAME_UNIT prefix, then "5 -
            // Hall". With an empty description the " - " part is dropped.
            if (unitID == -1 || unit == null)
                cell.Value = "-";
            else if (!String.IsNullOrEmpty(unit.description))
                cell.Value = JalvirixSM.NAME_UNIT + (unitID + 1).ToString() + " - " + unit.description;
            else
                cell.Value = JalvirixSM.NAME_UNIT + (unitID + 1).ToString();
            row.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            // The unit's indoorUnit is printed as stored, with no one-based shift, unlike unitID
            // in the column before it.
            cell.Value = (unitID == -1 || unit == null) ? "-" : unit.indoorUnit.ToString();
            row.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            // The unit's outdoor unit takes precedence. When there is no unit, an outdoor-unit
            // signal falls back to its own OUid (OUid 2 shows "2"), and a broadcast signal shows
            // "-".
            if (unitID != -1 && unit != null)
                cell.Value = unit.outdoorUnit.ToString();
            else if (OUid != -1)
                cell.Value = OUid.ToString();
            else
                cell.Value = "-";
            row.Cells.Add(cell);
            cell.ReadOnly = true;
        }

        /// <summary>
        /// A status signal is the one the gateway writes on the other side.
        /// </summary>
        internal bool IsWriteable()
        {
            return isStatus;
        }
    }
}
