/*
 * Holds one signal's identity and conversions. It is created by ExternalME.CreateMEObject, read
 * from and written to a project Signal element, and turned into the three external grid cells in
 * column order. configID also serves as the signal's position in ExternalME's list, and the grid
 * shows it counted from 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.ME
{
    /// <summary>
    /// One signal of the controllers' side: its controller (g50ID), its group (groupID, -1 for a
    /// controller signal), its signal index in the gateway and its specification index in the
    /// project, its IDs and its conversions.
    /// </summary>
    public class MeObject
    {
        public int configID;
        /// <summary>
        /// Kept equal to configID by IncrementIdxConfig and stored as a short.
        /// </summary>
        public short externalID;
        /// <summary>
        /// -1 marks a controller signal, which the console address encodes with bit 15.
        /// </summary>
        public int groupID;
        public int g50ID;
        public int signalIndex;
        public int signalSpecIndex;
        public bool isStatus;
        public bool isVirtual;
        public bool isFixed;
        /// <summary>
        /// Not part of the XML, so after a load it is false.
        /// </summary>
        public bool useLinkTable;
        /// <summary>
        /// Set to 0xFF by both non-copy constructors and never saved.
        /// </summary>
        public short conversionID;
        public List<ConversionId> filterIDs;
        public List<ConversionId> operationIDs;

        public MeObject()
        {
            groupID = -1;
            conversionID = 0xFF;
            filterIDs = new List<ConversionId>();
            operationIDs = new List<ConversionId>();
        }

        /// <summary>
        /// Copy constructor. The conversion lists are shared with baseObject.
        /// </summary>
        public MeObject(MeObject baseObject)
        {
            // Because the conversion lists are shared, adding or removing a conversion through the
            // copy also changes the original.
            configID = baseObject.configID;
            externalID = baseObject.externalID;
            groupID = baseObject.groupID;
            g50ID = baseObject.g50ID;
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

        public MeObject(XmlNode objectNode)
        {
            // Every child element up to SignalSpecIndex is required, and a missing one throws.
            configID = Convert.ToInt32(objectNode.SelectSingleNode("idxConfig").InnerText);
            externalID = Convert.ToInt16(objectNode.SelectSingleNode("idxExternal").InnerText);
            filterIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxFilters").InnerText);
            operationIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxOperations").InnerText);
            conversionID = 0xFF;
            groupID = Convert.ToInt32(objectNode.SelectSingleNode("GroupIndex").InnerText);
            g50ID = Convert.ToInt32(objectNode.SelectSingleNode("ControllerIndex").InnerText);
            isStatus = Convert.ToBoolean(objectNode.SelectSingleNode("IsStatus").InnerText);
            signalIndex = Convert.ToInt32(objectNode.SelectSingleNode("SignalIndex").InnerText);
            signalSpecIndex = Convert.ToInt32(objectNode.SelectSingleNode("SignalSpecIndex").InnerText);
            // Virtual is optional; without it both flags stay false.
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
            // The ID attribute repeats configID; the constructor reads idxConfig instead.
            xRoot.SetAttribute("ID", configID.ToString());
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "idxConfig", configID.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "idxExternal", externalID.ToString(), xDoc);
            // Each conversion is written as "index,flag", with flag 1 when inverted, and joined by
            // ';': inverted 3 and plain 5 give "3,1;5,0", and an empty list gives empty text.
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "IdxOperations", string.Join(";", operationIDs.Select(x => x.ConversionIndex + (x.IsInverted ? ",1" : ",0"))), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "IdxFilters", string.Join(";", filterIDs.Select(x => x.ConversionIndex + (x.IsInverted ? ",1" : ",0"))), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "GroupIndex", groupID.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "ControllerIndex", g50ID.ToString(), xDoc);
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
        /// Cells in the order of the external columns: index, controller, group.
        /// </summary>
        internal void PopulateRow(DataGridViewRow row, MeController? controller)
        {
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            // Shown counted from 1: configID 0 appears as 1.
            cell.Value = (configID + 1).ToString();
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            // The controller number after the name prefix is also counted from 1.
            cell.Value = JalvirixMe.NAME_CONTROLLER + (g50ID + 1).ToString();
            row.Cells.Add(cell);
            cell.ReadOnly = true;

            cell = new DataGridViewTextBoxCell();
            // "-" is shown for a controller signal, for an unknown controller, or for a group
            // number beyond the controller's groups.
            if (groupID == -1 || controller == null || groupID >= controller.Value.groups.Count)
            {
                cell.Value = "-";
            }
            else
            {
                MeGroup group = controller.Value.groups[groupID];
                // Example: group idx 4 described "Hall" shows "G5 - Hall", and without a
                // description it shows "G5".
                cell.Value = "G" + (group.idx + 1) + (string.IsNullOrEmpty(group.description) ? "" : " - " + group.description);
            }
            row.Cells.Add(cell);
            cell.ReadOnly = true;
        }
    }
}
