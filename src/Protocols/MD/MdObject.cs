/*
 * Holds one MD signal object: the unit, line and signal it refers to, its configuration and
 * external IDs, and the conversion lists applied to it. ToXML writes it to a Signal XML element,
 * and the XmlNode constructor reads it back from the same element names. ConversionID,
 * UseLinkTable and IsIndoorSignal are not part of that round trip. PopulateRow appends four
 * read-only cells to a grid row, and IsStatus feeds both IsWriteable and the status bit that
 * JalvirixMD.ConstructMDExternalID places in per-unit IDs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.MD
{
    public class MdObject
    {
        #region Properties

        /// <summary>
        /// Configured unit index, 0-based. -1 marks an object with no unit, which the grid shows as
        /// "-".
        /// </summary>
        public Int32 UnitIndex { get; set; }

        /// <summary>
        /// 0-based line index, where -1 shows as "-" in the grid. ConstructMDExternalID places it
        /// in bits 12-13 of a per-unit ID.
        /// </summary>
        public Int32 LineIndex { get; set; }

        public Int16 ExternalID { get; set; }

        public Int32 ConfigID { get; set; }

        public Boolean UseLinkTable { get; set; }

        public List<ConversionId> OperationIDs { get; set; }

        public List<ConversionId> FilterIDs { get; set; }

        /// <summary>
        /// ToXML does not write this value, and the XML constructor sets it to 255 on every load.
        /// </summary>
        public Int32 ConversionID { get; set; }

        public Boolean IsVirtual { get; set; }

        public Boolean IsFixed { get; set; }

        /// <summary>
        /// When true, IsWriteable returns true. ConstructMDExternalID with isReadWrite false sets
        /// bit 14 only when this is false.
        /// </summary>
        public Boolean IsStatus { get; set; }

        public Boolean IsIndoorSignal { get; set; }

        /// <summary>
        /// Index into JalvirixMD's SIG_ALL_* or SIG_IU_* table, depending on whether the object is
        /// global.
        /// </summary>
        public Int32 SignalIndex { get; set; }
        public Int32 SignalSpecIndex { get; set; }

        #endregion Properties

        /// <summary>
        /// Copy constructor. OperationIDs and FilterIDs get their own list instances holding the
        /// same entries as baseObject's lists.
        /// </summary>
        public MdObject(MdObject baseObject)
        {
            this.UnitIndex = baseObject.UnitIndex;
            this.LineIndex = baseObject.LineIndex;
            this.ExternalID = baseObject.ExternalID;
            this.ConfigID = baseObject.ConfigID;
            this.UseLinkTable = baseObject.UseLinkTable;
            this.OperationIDs = baseObject.OperationIDs == null ? null : new List<ConversionId>(baseObject.OperationIDs);
            this.FilterIDs = baseObject.FilterIDs == null ? null : new List<ConversionId>(baseObject.FilterIDs);
            this.ConversionID = baseObject.ConversionID;
            this.IsVirtual = baseObject.IsVirtual;
            this.IsFixed = baseObject.IsFixed;
            this.IsStatus = baseObject.IsStatus;
            this.IsIndoorSignal = baseObject.IsIndoorSignal;
            this.SignalIndex = baseObject.SignalIndex;
            this.SignalSpecIndex = baseObject.SignalSpecIndex;
        }

        /// <summary>
        /// Starts with empty lists so ToXML can loop over them. ToXML needs both lists non-null,
        /// and the copy constructor keeps them non-null only when the source lists are.
        /// </summary>
        public MdObject()
        {
            FilterIDs = new List<ConversionId>();
            OperationIDs = new List<ConversionId>();
        }

        /// <summary>
        /// Reads the element names ToXML writes. Every element except Virtual is required, because
        /// a missing one makes SelectSingleNode return null and the InnerText access throw.
        /// ConfigID, ExternalID, UnitIndex and LineIndex go through ToInt16, so text outside -32768
        /// to 32767 throws OverflowException.
        /// </summary>
        public MdObject(XmlNode objectNode)
        {
            this.ConfigID = System.Convert.ToInt16(objectNode.SelectSingleNode("idxConfig").InnerText);
            this.ExternalID = System.Convert.ToInt16(objectNode.SelectSingleNode("idxExternal").InnerText);
            this.FilterIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxFilters").InnerText);
            this.OperationIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxOperations").InnerText);
            this.ConversionID = 255;
            this.UnitIndex = System.Convert.ToInt16(objectNode.SelectSingleNode("UnitIndex").InnerText);
            this.LineIndex = System.Convert.ToInt16(objectNode.SelectSingleNode("LineIndex").InnerText);
            this.IsStatus = System.Convert.ToBoolean(objectNode.SelectSingleNode("IsStatus").InnerText);
            this.SignalIndex = System.Convert.ToInt32(objectNode.SelectSingleNode("SignalIndex").InnerText);
            this.SignalSpecIndex = System.Convert.ToInt32(objectNode.SelectSingleNode("SignalSpecIndex").InnerText);
            // Virtual is optional, but when it is present both its Status and Fixed attributes
            // must be present too.
            var xmlAux = objectNode.SelectSingleNode("Virtual");
            if (xmlAux != null)
            {
                this.IsVirtual = Convert.ToBoolean(xmlAux.Attributes["Status"].Value);
                this.IsFixed = Convert.ToBoolean(xmlAux.Attributes["Fixed"].Value);
            }
            else
            {
                this.IsVirtual = false;
                this.IsFixed = false;
            }
        }

        #region Methods

        /// <summary>
        /// Writes a Signal element whose ID attribute equals ConfigID; the XML constructor does not
        /// read that attribute back. Each conversion list becomes index,flag pairs joined by
        /// semicolons, where flag is 1 for an inverted entry. For example, index 3 inverted
        /// followed by index 7 gives 3,1;7,0, and an empty list gives empty text.
        /// </summary>
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement xRoot = xDoc.CreateElement("Signal");
            xRoot.SetAttribute("ID", this.ConfigID.ToString());
            XmlElement xElem1 = xDoc.CreateElement("idxConfig");
            xElem1.InnerText = this.ConfigID.ToString();
            xRoot.AppendChild(xElem1);
            xElem1 = xDoc.CreateElement("idxExternal");
            xElem1.InnerText = this.ExternalID.ToString();
            xRoot.AppendChild(xElem1);
            xElem1 = xDoc.CreateElement("IdxOperations");
            String tmpTxt = "";
            for (int i = 0; i <= (this.OperationIDs.Count - 1); i++)
            {
                tmpTxt = tmpTxt + this.OperationIDs[i].ConversionIndex.ToString();
                if (this.OperationIDs[i].IsInverted == true)
                    tmpTxt = tmpTxt + ",1";
                else
                    tmpTxt = tmpTxt + ",0";
                // The separator goes only between entries, so the last pair has no trailing
                // semicolon.
                if (i != (this.OperationIDs.Count - 1))
                    tmpTxt = tmpTxt + ";";
            }
            xElem1.InnerText = tmpTxt;
            xRoot.AppendChild(xElem1);
            xElem1 = xDoc.CreateElement("IdxFilters");
            tmpTxt = "";
            for (int i = 0; i <= (this.FilterIDs.Count - 1); i++)
            {
                tmpTxt = tmpTxt + this.FilterIDs[i].ConversionIndex.ToString();
                if (this.FilterIDs[i].IsInverted == true)
                    tmpTxt = tmpTxt + ",1";
                else
                    tmpTxt = tmpTxt + ",0";
                if (i != (this.FilterIDs.Count - 1))
                    tmpTxt = tmpTxt + ";";
            }
            xElem1.InnerText = tmpTxt;
            xRoot.AppendChild(xElem1);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "UnitIndex", this.UnitIndex.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "LineIndex", this.LineIndex.ToString(), xDoc);
            // bool.ToString writes True or False, which Convert.ToBoolean in the XML constructor
            // reads back.
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "IsStatus", this.IsStatus.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "SignalIndex", this.SignalIndex.ToString(), xDoc);
            xRoot = JalvirixXML.CreateInnerTextElement(xRoot, "SignalSpecIndex", this.SignalSpecIndex.ToString(), xDoc);
            xElem1 = xDoc.CreateElement("Virtual");
            xElem1.SetAttribute("Status", this.IsVirtual.ToString());
            xElem1.SetAttribute("Fixed", this.IsFixed.ToString());
            xRoot.AppendChild(xElem1);
            return xRoot;
        }

        /// <summary>
        /// Appends cells in a fixed order (config ID, unit name, IU address, line), so the grid's
        /// columns must follow that order. unit may be null only when UnitIndex is -1, because
        /// PopulateCellIU reads unit.IUAddress otherwise.
        /// </summary>
        internal void PopulateRow(DataGridViewRow row, MdUnit unit)
        {
            PopulateCellConfigID(row);
            if (unit != null)
            {
                PopulateCellUnitName(row, unit.Description);
            }
            else
            {
                PopulateCellUnitName(row, null);
            }

            PopulateCellIU(row, unit);
            PopulateCellLine(row);
        }

        private void PopulateCellLine(DataGridViewRow row)
        {
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            if (this.LineIndex == -1)
                cell.Value = "-";
            else
                cell.Value = "Line " + (this.LineIndex + 1).ToString();

            row.Cells.Add(cell);
            cell.ReadOnly = true;
        }

        private void PopulateCellIU(DataGridViewRow row, MdUnit unit)
        {
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            // The UnitIndex test comes first, so a null unit is not touched for an object without
            // a unit. IUAddress is shown 1-based, so 5 shows as 6.
            if ((this.UnitIndex == -1) || (unit.IUAddress == -1))
                cell.Value = "-";
            else
                cell.Value = ((unit.IUAddress + 1)).ToString();

            row.Cells.Add(cell);
            cell.ReadOnly = true;
        }

        private void PopulateCellUnitName(DataGridViewRow row, String unitDescription)
        {
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            if (this.UnitIndex == -1)
                cell.Value = "-";
            else
            {
                // UnitIndex 2 with description Lobby shows as "Unit 3 - Lobby"; with a null or
                // empty description it shows as "Unit 3".
                if (!String.IsNullOrEmpty(unitDescription))
                    cell.Value = "Unit " + (this.UnitIndex + 1).ToString() + " - " + unitDescription;
                else
                    cell.Value = "Unit " + (this.UnitIndex + 1).ToString();
            }

            row.Cells.Add(cell);
            cell.ReadOnly = true;
        }

        private void PopulateCellConfigID(DataGridViewRow row)
        {
            DataGridViewCell cell = new DataGridViewTextBoxCell();
            // The header keeps the 0-based ConfigID while the cell shows it 1-based, so ConfigID 4
            // gives 4 in the header and 5 in the cell.
            row.HeaderCell.Value = this.ConfigID.ToString();
            cell.Value = (this.ConfigID + 1).ToString();
            cell.Style.Alignment = DataGridViewContentAlignment.MiddleRight;
            row.Cells.Add(cell);
            cell.ReadOnly = true;
        }

        internal Boolean IsWriteable()
        {
            return this.IsStatus;
        }

        #endregion Methods
    }
}
