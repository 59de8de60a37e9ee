using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// One KNX communication object: its datapoint type, the group address it sends on, the group
    /// addresses it listens to, its flags and its priority. It is stored as a Signal element with
    /// child nodes.
    /// </summary>
    public class KnxComObject
    {
        /// <summary>
        /// Flag cells show the flag letter when set and two spaces when clear.
        /// </summary>
        public const string FLAG_OFF = "  ";

        #region Properties

        public short ConfigID { get; set; }
        public int ExternalID { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public DptObject Dpt { get; set; }
        public GroupAddress SendingGA { get; set; }
        public List<GroupAddress> ListeningGAList { get; set; }
        public bool U { get; set; }
        public bool T { get; set; }
        public bool Ri { get; set; }
        public bool W { get; set; }
        public bool R { get; set; }
        /// <summary>
        /// 0 system, 1 normal, 2 urgent, 3 low, as GetPriorityFromString returns.
        /// </summary>
        public int Priority { get; set; }
        /// <summary>
        /// Seconds between reads of the sending address; 0 reads only on change.
        /// </summary>
        public int UpdateTime { get; set; }
        /// <summary>
        /// Text of the values the object takes, shown in the values column.
        /// </summary>
        public string AllowedValues { get; set; }
        public List<ConversionId> OperationIDs { get; set; }
        public List<ConversionId> FilterIDs { get; set; }
        public short ConversionID { get; set; }
        public bool IsVirtual { get; set; }
        public bool IsFixed { get; set; }
        public bool IsGeneral { get; set; }

        #endregion Properties

        public KnxComObject()
        {
            Description = "";
            AllowedValues = "";
            Dpt = new DptObject();
            SendingGA = new GroupAddress();
            ListeningGAList = new List<GroupAddress>();
            OperationIDs = new List<ConversionId>();
            FilterIDs = new List<ConversionId>();
            ConversionID = 255;
        }

        /// <summary>
        /// Shallow copy: the address list, the DPT and the conversion lists stay shared with the
        /// source, as the callers copy, change one field and write the copy back.
        /// </summary>
        public KnxComObject(KnxComObject baseObject)
        {
            ConfigID = baseObject.ConfigID;
            ExternalID = baseObject.ExternalID;
            Description = baseObject.Description;
            Enabled = baseObject.Enabled;
            Dpt = baseObject.Dpt;
            SendingGA = baseObject.SendingGA;
            ListeningGAList = baseObject.ListeningGAList;
            U = baseObject.U;
            T = baseObject.T;
            Ri = baseObject.Ri;
            W = baseObject.W;
            R = baseObject.R;
            Priority = baseObject.Priority;
            UpdateTime = baseObject.UpdateTime;
            AllowedValues = baseObject.AllowedValues;
            OperationIDs = baseObject.OperationIDs;
            FilterIDs = baseObject.FilterIDs;
            ConversionID = baseObject.ConversionID;
            IsVirtual = baseObject.IsVirtual;
            IsFixed = baseObject.IsFixed;
            IsGeneral = baseObject.IsGeneral;
        }

        /// <summary>
        /// Reads a node written by ToXMLNode. Optional children fall back to defaults; a missing
        /// idxConfig, idxExternal or DPT throws.
        /// </summary>
        public KnxComObject(XmlNode node) : this()
        {
            ConfigID = Convert.ToInt16(node.SelectSingleNode("idxConfig").InnerText);
            ExternalID = Convert.ToInt32(node.SelectSingleNode("idxExternal").InnerText);
            FilterIDs = JalvirixConversion.ParseConversionIDs(JalvirixXML.GetInnerTextWithDefault(node, "IdxFilters", ""));
            OperationIDs = JalvirixConversion.ParseConversionIDs(JalvirixXML.GetInnerTextWithDefault(node, "IdxOperations", ""));
            // ConversionID is not stored; it is rebuilt before each device file.
            ConversionID = 255;
            Description = JalvirixXML.GetInnerTextWithDefault(node, "Description", "");
            Enabled = JalvirixXML.GetInnerTextWithDefault(node, "Enabled", false);
            Dpt.Value = Convert.ToInt32(node.SelectSingleNode("DPT").InnerText);
            List<GroupAddress> sending = JalvirixKnx.ExtractGroupAddress(JalvirixXML.GetInnerTextWithDefault(node, "SendingGA", ""));
            if (sending.Count > 0)
            {
                SendingGA = sending[0];
            }
            ListeningGAList = JalvirixKnx.ExtractGroupAddress(JalvirixXML.GetInnerTextWithDefault(node, "ListeningGA", ""));
            bool u, t, ri, w, r;
            JalvirixKnx.GetFlagsFromString(JalvirixXML.GetInnerTextWithDefault(node, "Flags", "00000"), out u, out t, out ri, out w, out r);
            U = u;
            T = t;
            Ri = ri;
            W = w;
            R = r;
            Priority = JalvirixXML.GetInnerTextWithDefault(node, "Priority", 3);
            UpdateTime = JalvirixXML.GetInnerTextWithDefault(node, "UpdateTime", 0);
            AllowedValues = JalvirixXML.GetInnerTextWithDefault(node, "Values", "");
            XmlNode virtualNode = node.SelectSingleNode("Virtual");
            if (virtualNode != null)
            {
                IsVirtual = JalvirixXML.GetAttributeWithDefault(virtualNode, "Status", false);
                IsFixed = JalvirixXML.GetAttributeWithDefault(virtualNode, "Fixed", false);
                IsGeneral = JalvirixXML.GetAttributeWithDefault(virtualNode, "General", false);
            }
        }

        #region Methods

        /// <summary>
        /// Writes the child names the XML constructor reads. Conversions are written as
        /// "index,inverted" pairs joined by ';'.
        /// </summary>
        internal XmlNode ToXMLNode(XmlDocument xDoc)
        {
            XmlElement eleSignal = xDoc.CreateElement("Signal");
            eleSignal.SetAttribute("ID", ConfigID.ToString());
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "idxConfig", ConfigID.ToString(), xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "idxExternal", ExternalID.ToString(), xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "IdxOperations", GetConversionsString(OperationIDs), xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "IdxFilters", GetConversionsString(FilterIDs), xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "Description", Description, xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "Enabled", Enabled.ToString(), xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "DPT", Dpt.Value.ToString(), xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "SendingGA", SendingGA.AddressString, xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "ListeningGA", JalvirixKnx.GetListeningGAString(ListeningGAList), xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "Flags", JalvirixKnx.GetFlagsStringFromObject(this), xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "Priority", Priority.ToString(), xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "UpdateTime", UpdateTime.ToString(), xDoc);
            eleSignal = JalvirixXML.CreateInnerTextElement(eleSignal, "Values", AllowedValues, xDoc);
            XmlElement eleVirtual = xDoc.CreateElement("Virtual");
            eleVirtual.SetAttribute("Status", IsVirtual.ToString());
            eleVirtual.SetAttribute("Fixed", IsFixed.ToString());
            eleVirtual.SetAttribute("General", IsGeneral.ToString());
            eleSignal.AppendChild(eleVirtual);
            return eleSignal;
        }

        private static string GetConversionsString(List<ConversionId> conversions)
        {
            StringBuilder strbldr = new StringBuilder();
            for (int i = 0; i < conversions.Count; i++)
            {
                strbldr.Append(conversions[i].ConversionIndex.ToString());
                strbldr.Append(conversions[i].IsInverted ? ",1" : ",0");
                if (i != (conversions.Count - 1)) strbldr.Append(";");
            }
            return strbldr.ToString();
        }

        /// <summary>
        /// Adds the KNX cells in column order: DPT, sending address, listening addresses, the U, T,
        /// Ri, W and R flags and the priority. sendingGAClick, when given, is the handler of the
        /// button in the sending address cell.
        /// </summary>
        internal void AddKnxCells(DataGridViewRow row, Action<object, TextButton.TextButtonEventArgs> sendingGAClick)
        {
            DataGridViewComboBoxCell dptCell = new DataGridViewComboBoxCell();
            dptCell = JalvirixKnx.AddAllDPTItemsToCombo(dptCell);
            dptCell.FlatStyle = FlatStyle.Flat;
            string dptString = JalvirixKnx.ConvertDPTValueToString(Dpt);
            // A value outside the items makes the grid raise DataError, so an unknown DPT leaves
            // the cell empty.
            if (dptCell.Items.Contains(dptString))
            {
                dptCell.Value = dptString;
            }
            row.Cells.Add(dptCell);

            DataGridViewTextButtonCell sendingCell = new DataGridViewTextButtonCell();
            sendingCell.Value = SendingGA.AddressString;
            if (sendingGAClick != null)
            {
                sendingCell.ButtonClickHandler += (o, e) => sendingGAClick(o, e);
            }
            row.Cells.Add(sendingCell);

            DataGridViewTextBoxCell listeningCell = new DataGridViewTextBoxCell();
            listeningCell.Value = JalvirixKnx.GetListeningGAString(ListeningGAList);
            row.Cells.Add(listeningCell);

            row.Cells.Add(new DataGridViewButtonCell() { Value = JalvirixKnx.ReturnFlag(U, "U", FLAG_OFF), FlatStyle = FlatStyle.Flat });
            row.Cells.Add(new DataGridViewButtonCell() { Value = JalvirixKnx.ReturnFlag(T, "T", FLAG_OFF), FlatStyle = FlatStyle.Flat });
            row.Cells.Add(new DataGridViewButtonCell() { Value = JalvirixKnx.ReturnFlag(Ri, "Ri", FLAG_OFF), FlatStyle = FlatStyle.Flat });
            row.Cells.Add(new DataGridViewButtonCell() { Value = JalvirixKnx.ReturnFlag(W, "W", FLAG_OFF), FlatStyle = FlatStyle.Flat });
            row.Cells.Add(new DataGridViewButtonCell() { Value = JalvirixKnx.ReturnFlag(R, "R", FLAG_OFF), FlatStyle = FlatStyle.Flat });

            DataGridViewComboBoxCell priorityCell = new DataGridViewComboBoxCell();
            priorityCell.Items.AddRange(JalvirixKnx.GetPriorityStrings());
            priorityCell.FlatStyle = FlatStyle.Flat;
            if (Priority >= 0 && Priority < priorityCell.Items.Count)
            {
                priorityCell.Value = priorityCell.Items[Priority];
            }
            row.Cells.Add(priorityCell);
        }

        /// <summary>
        /// Reads back the cells AddKnxCells wrote, starting at column firstColumn. An address text
        /// that does not convert leaves no address.
        /// </summary>
        internal void ReadKnxCells(DataGridViewRow row, int firstColumn)
        {
            object dpt = row.Cells[firstColumn].Value;
            if (dpt != null && JalvirixKnx.IsValidDPT(dpt.ToString()))
            {
                Dpt = JalvirixKnx.ConvertStringToDPTValue(dpt.ToString());
            }
            List<GroupAddress> sending = JalvirixKnx.ExtractGroupAddress(Convert.ToString(row.Cells[firstColumn + 1].Value));
            SendingGA = sending.Count > 0 ? sending[0] : new GroupAddress();
            ListeningGAList = JalvirixKnx.ExtractGroupAddress(Convert.ToString(row.Cells[firstColumn + 2].Value));
            U = IsFlagSet(row.Cells[firstColumn + 3].Value, "U");
            T = IsFlagSet(row.Cells[firstColumn + 4].Value, "T");
            Ri = IsFlagSet(row.Cells[firstColumn + 5].Value, "Ri");
            W = IsFlagSet(row.Cells[firstColumn + 6].Value, "W");
            R = IsFlagSet(row.Cells[firstColumn + 7].Value, "R");
            int priority = JalvirixKnx.GetPriorityFromString(Convert.ToString(row.Cells[firstColumn + 8].Value));
            if (priority >= 0)
            {
                Priority = priority;
            }
        }

        private static bool IsFlagSet(object cellValue, string flag)
        {
            return cellValue != null && cellValue.ToString().Trim() == flag;
        }

        #endregion Methods
    }
}
