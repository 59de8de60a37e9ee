/*
 * Holds the Modbus router's configuration: serial line settings, the TCP port and keep alive, and
 * the router counters. Settings and counters are read from the protocol's XML node by
 * ParseProtocolXML and written back by GetXMLProtocol under the same element names.
 * CreateExternalXBLNode packs the settings and the enabled counters into a binary XblNode tree,
 * and ParseExternalChangeOfValue maps incoming value lines to counters by their position in
 * _enabledMbsObjects. That list must hold the enabled counters in the same order for both the node
 * and the value lines, since both use positions into it. The grid overrides accept every row
 * unchanged because the router adds no columns of its own.
 */
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.MB.Router
{
    /// <summary>
    /// Modbus router side of the router project: the serial line the TCP requests are forwarded
    /// to, the TCP port they arrive on, and the router's diagnostic counters (_mbsObjects), each
    /// paired by position with a register of the project's slave map.
    /// </summary>
    public class ExternalMBSRouter : ExternalProtocol
    {
        /// <summary>
        /// Replaced by a new form on every GetMyForm call.
        /// </summary>
        private frmExternalMBSRouter _myForm;
        private readonly string _myTabName = "Modbus Router";
        private readonly string _myPrefix = "MR";

        /// <summary>
        /// Every counter loaded or created, enabled or not; this is the list saved to XML.
        /// </summary>
        public List<MbsRouterObject> _mbsObjects;
        /// <summary>
        /// Only this list goes into the binary node and is indexed by incoming value lines, so an
        /// item's position here is the counter number the router reports.
        /// </summary>
        public List<MbsRouterObject> _enabledMbsObjects;
        /// <summary>
        /// Set by ParseProtocolXML to the number of counters read; CreateMBSObject does not change
        /// it.
        /// </summary>
        public int objectsCount;
        public int columnsCount = 0;

        public int baudRate;
        public int dataBits;
        /// <summary>
        /// 0 none, 1 odd, 2 even.
        /// </summary>
        public int parity;
        public int stopBits;
        /// <summary>
        /// Milliseconds of silence that end a serial frame.
        /// </summary>
        public int timeInterFrame;
        /// <summary>
        /// Milliseconds to wait for a serial device's answer.
        /// </summary>
        public int timeout;
        public int tcpPort;
        /// <summary>
        /// Minutes without a request after which a TCP connection is closed; 0 disables it.
        /// </summary>
        public int keepAlive;

        public event EventHandler UpdateObjectInDataGridView;

        /// <summary>
        /// setDefaults gives the line the usual settings: 9600 8N1, 10 ms between frames, 1 s
        /// answer timeout, TCP port 503 and a 10 minute keep alive.
        /// </summary>
        public ExternalMBSRouter(bool initializeForm = true, bool setDefaults = true)
        {
            // With initializeForm false no window is created; GetMyForm still creates one when
            // asked.
            if (initializeForm)
            {
                _myForm = new frmExternalMBSRouter();
            }
            _mbsObjects = new List<MbsRouterObject>();
            _enabledMbsObjects = new List<MbsRouterObject>();
            // With setDefaults false every line setting stays 0 until ParseProtocolXML or the
            // caller sets it.
            if (setDefaults)
            {
                baudRate = 9600;
                dataBits = 8;
                parity = 0;
                stopBits = 1;
                timeInterFrame = 10;
                timeout = 1000;
                tcpPort = 503;
                keepAlive = 10;
            }
        }

        public override Form GetMyForm()
        {
            _myForm = new frmExternalMBSRouter();
            return _myForm;
        }

        public override string GetTabName()
        {
            return _myTabName;
        }

        public override string GetPrefix()
        {
            return _myPrefix;
        }

        #region Objects

        /// <summary>
        /// The int ids are cast to short, so values outside -32768 to 32767 wrap, for example 40000
        /// becomes -25536.
        /// </summary>
        public void CreateMBSObject(int configID, int externalID, bool isEnabled, bool isVirtual, bool isFixed, int signalIndex, int signalSpecIndex,
                                    int conversionID = -1, bool conversionInverted = false)
        {
            MbsRouterObject newObject = new MbsRouterObject()
            {
                configID = (short)configID,
                externalID = (short)externalID,
                isEnabled = isEnabled,
                isVirtual = isVirtual,
                isFixed = isFixed,
                signalIndex = signalIndex,
                signalSpecIndex = signalSpecIndex
            };
            // A conversion given here is stored as the only entry of operationIDs; the object's
            // conversionID keeps its default 255.
            if (conversionID != -1)
            {
                newObject.operationIDs.Add(new ConversionId() { ConversionIndex = (short)conversionID, IsInverted = conversionInverted });
            }
            _mbsObjects.Add(newObject);
        }

        /// <summary>
        /// The counters are only read.
        /// </summary>
        public override bool GetWriteEnabled(int index)
        {
            return false;
        }

        #endregion

        #region XML

        internal void ParseProtocolXML(XmlNode node)
        {
            // Each element is required: SelectSingleNode returns null for a missing one and
            // reading InnerText then throws, and Convert.ToInt32 throws on non-numeric text.
            // Nothing is caught here.
            baudRate = Convert.ToInt32(node.SelectSingleNode("BaudRate").InnerText);
            dataBits = Convert.ToInt32(node.SelectSingleNode("DataBits").InnerText);
            parity = Convert.ToInt32(node.SelectSingleNode("Parity").InnerText);
            stopBits = Convert.ToInt32(node.SelectSingleNode("StopBits").InnerText);
            timeInterFrame = Convert.ToInt32(node.SelectSingleNode("TimeInterFrame").InnerText);
            timeout = Convert.ToInt32(node.SelectSingleNode("Timeout").InnerText);
            tcpPort = Convert.ToInt32(node.SelectSingleNode("TcpPort").InnerText);
            keepAlive = Convert.ToInt32(node.SelectSingleNode("KeepAlive").InnerText);
            // Earlier counters are discarded. A missing "Signals" element is allowed and leaves an
            // empty list and objectsCount 0.
            _mbsObjects = new List<MbsRouterObject>();
            XmlNode signals = node.SelectSingleNode("Signals");
            if (signals != null)
            {
                foreach (XmlNode signal in signals.SelectNodes("Signal"))
                {
                    _mbsObjects.Add(ParseRouterObject(signal));
                }
            }
            objectsCount = _mbsObjects.Count;
        }

        private static MbsRouterObject ParseRouterObject(XmlNode node)
        {
            // The "Virtual" element and its Status and Fixed attributes are required; if either is
            // missing, reading it throws.
            XmlNode flags = node.SelectSingleNode("Virtual");
            return new MbsRouterObject()
            {
                configID = Convert.ToInt16(node.SelectSingleNode("idxConfig").InnerText),
                externalID = Convert.ToInt16(node.SelectSingleNode("idxExternal").InnerText),
                signalIndex = Convert.ToInt32(node.SelectSingleNode("SignalIndex").InnerText),
                signalSpecIndex = Convert.ToInt32(node.SelectSingleNode("SignalSpecIndex").InnerText),
                isEnabled = Convert.ToBoolean(node.SelectSingleNode("Active").InnerText),
                filterIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxFilters").InnerText),
                operationIDs = JalvirixConversion.ParseConversionIDs(node.SelectSingleNode("IdxOperations").InnerText),
                isVirtual = Convert.ToBoolean(flags.Attributes["Status"].Value),
                isFixed = Convert.ToBoolean(flags.Attributes["Fixed"].Value)
            };
        }

        /// <summary>
        /// Appends to the caller's node instead of creating one, using the element names
        /// ParseProtocolXML reads, so the saved settings load back unchanged.
        /// </summary>
        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            MbsObject.AddElement(xDoc, node, "BaudRate", baudRate.ToString());
            MbsObject.AddElement(xDoc, node, "DataBits", dataBits.ToString());
            MbsObject.AddElement(xDoc, node, "Parity", parity.ToString());
            MbsObject.AddElement(xDoc, node, "StopBits", stopBits.ToString());
            MbsObject.AddElement(xDoc, node, "TimeInterFrame", timeInterFrame.ToString());
            MbsObject.AddElement(xDoc, node, "Timeout", timeout.ToString());
            MbsObject.AddElement(xDoc, node, "TcpPort", tcpPort.ToString());
            MbsObject.AddElement(xDoc, node, "KeepAlive", keepAlive.ToString());
            XmlElement signals = xDoc.CreateElement("Signals");
            foreach (MbsRouterObject routerObject in _mbsObjects)
            {
                signals.AppendChild(routerObject.ToXML(xDoc));
            }
            node.AppendChild(signals);
            return node;
        }

        #endregion

        #region XBL

        /// <summary>
        /// Node tag 22: 1 serial settings (baudrate 4 bytes, data bits, parity, stop bits), 2 time
        /// between frames, 3 answer timeout, 4 TCP port, 5 keep alive (2 bytes each) and 6 the
        /// counters: one array item per enabled counter with 1 counter number, 2 external id, 3
        /// config id and 4 conversion id when there is one.
        /// </summary>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            messageError = "";
            try
            {
                // The length starts at 0 and is filled in by UpdateNodeLenghtAndData after all
                // children are added.
                externalNode = new XblNode(22, 0, null, true);
                byte[] serial = new byte[7];
                // The baudrate fills bytes 0 to 3 of the 7-byte payload, after passing through
                // XBLParser.ReverseBytes; bytes 4, 5 and 6 hold the low byte of dataBits, parity
                // and stopBits.
                Buffer.BlockCopy(BitConverter.GetBytes(XBLParser.ReverseBytes((uint)baudRate)), 0, serial, 0, 4);
                serial[4] = (byte)dataBits;
                serial[5] = (byte)parity;
                serial[6] = (byte)stopBits;
                externalNode.Items.Add(new XblNode(1, 7, serial));
                // The ushort casts keep only the low 16 bits: a timeout of 70000 ms would be sent
                // as 4464. The TCP port range of 1 to 65535 fits.
                externalNode.Items.Add(new XblNode(2, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)timeInterFrame))));
                externalNode.Items.Add(new XblNode(3, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)timeout))));
                externalNode.Items.Add(new XblNode(4, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)tcpPort))));
                externalNode.Items.Add(new XblNode(5, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)keepAlive))));

                XblNode countersNode = new XblNode(6, 0, null, true);
                // The array is sized once from the enabled counters, so _enabledMbsObjects must
                // not change while the loop runs.
                XblArray counters = new XblArray(1, 0, null, true, _enabledMbsObjects.Count);
                for (int i = 0; i < _enabledMbsObjects.Count; i++)
                {
                    MbsRouterObject counter = _enabledMbsObjects[i];
                    counters.items[i] = new List<XblElement>();
                    // One byte is enough for the counter number, 0 to 7.
                    counters.items[i].Add(new XblNode(1, 1, new byte[] { (byte)counter.signalIndex }));
                    // The external id's byte length comes from GetExternalIdBytes, so the node
                    // length is taken from the array rather than fixed.
                    byte[] externalID = JalvirixBinaryOps.GetExternalIdBytes(counter.externalID, false);
                    counters.items[i].Add(new XblNode(2, (uint)externalID.Length, externalID));
                    counters.items[i].Add(new XblNode(3, 2, BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)counter.configID))));
                    // Both -1 and the default 255 mean no conversion, and then field 4 is left out
                    // of the item.
                    if (counter.conversionID != -1 && counter.conversionID != 255)
                    {
                        counters.items[i].Add(new XblNode(4, 1, new byte[] { (byte)counter.conversionID }));
                    }
                    // Each item's length is updated right after it is filled. Lengths are computed
                    // from the inside out, array items first, then the counters node, then the
                    // outer node, so every outer length includes its finished children.
                    XBLParser.UpdateArrayLenghtAndData(ref counters, i);
                }
                countersNode.Items.Add(counters);
                XBLParser.UpdateNodeLenghtAndData(ref countersNode);
                externalNode.Items.Add(countersNode);
                XBLParser.UpdateNodeLenghtAndData(ref externalNode);
                return true;
            }
            catch (Exception ex)
            {
                // Any failure while packing is logged, no partial node is returned, externalNode
                // is null and the method returns false with a generic message from the resources.
                JalvirixLog.WriteError(ex);
                externalNode = null;
                messageError = QuameTix.Properties.Resources.error_createExternalXBLNode;
                return false;
            }
        }

        #endregion

        #region Grid

        /// <summary>
        /// The grid shows the slave registers of the counters and no router column.
        /// </summary>
        public override List<DataGridViewColumn> GetExternalCols()
        {
            return new List<DataGridViewColumn>();
        }

        public override DataGridViewRow CheckThisRow(DataGridViewRow oldDataRow, int indexChanged, ref bool isCorrect)
        {
            // The row is returned as given and isCorrect is left as the caller set it.
            return oldDataRow;
        }

        /// <summary>
        /// Nothing of a counter is edited in the grid.
        /// </summary>
        public override void SaveThisRow(DataGridViewRow tempDataRow, int rowIndex)
        {
        }

        /// <summary>
        /// Every value in every column is accepted.
        /// </summary>
        public override bool CheckAllowedValue(int columnIndex, object value, out string errorMessage, out RowValidation errorRow, List<object> args = null)
        {
            errorMessage = "";
            errorRow = RowValidation.OK;
            return true;
        }

        internal bool CheckColumnMultiselect(int columnIndex)
        {
            return false;
        }

        public override bool SortByNumber(int index)
        {
            return false;
        }

        #endregion

        #region Signals viewer

        /// <summary>
        /// Lines read "1MR:&lt;index&gt;=&lt;value&gt;", the index being the counter's position among the
        /// enabled counters in hex.
        /// </summary>
        internal void ParseExternalChangeOfValue(string line, ref double value, ref int id)
        {
            // Example: "1MR:0A=12.5;x" splits at '=' into "1MR:0A" and "12.5;x"; the text after
            // ':' is "0A", read as hex 10, so id becomes the configID of _enabledMbsObjects[10];
            // text before ';' gives 12.5, parsed with the invariant culture so '.' is always the
            // decimal separator.
            string[] parts = line.Split('=');
            // A line without ':' or '=' or a non-hex index throws here, and an index at or past
            // the enabled count throws on the list lookup; neither is caught.
            int index = int.Parse(parts[0].Split(':')[1], NumberStyles.HexNumber);
            id = _enabledMbsObjects[index].configID;
            value = double.Parse(parts[1].Split(';')[0], CultureInfo.InvariantCulture);
        }

        #endregion

        #region Form

        internal void LoadFormOptions(frmExternalMBSRouter form)
        {
            // isLoadingParams stays true while every control is set, so anything on the form that
            // checks it sees these changes as loaded values rather than user edits.
            form.isLoadingParams = true;
            form.cb_baudrate.Text = baudRate.ToString();
            form.cb_dataBits.Text = dataBits.ToString();
            // parity is used directly as the list index, so its 0 none, 1 odd, 2 even coding must
            // match the order of the combo's items.
            form.cb_parity.SelectedIndex = parity;
            form.cb_stopBits.Text = stopBits.ToString();
            // Set after the three separate fields, from an index JalvirixMb.GetDataTypeIndex
            // derives from the same three values.
            form.cb_dataType.SelectedIndex = JalvirixMb.GetDataTypeIndex(dataBits, parity, stopBits);
            form.nb_timeInterFrame.Value = timeInterFrame;
            form.nb_devTimeout.Value = timeout;
            form.nb_tcpPort.Value = tcpPort;
            form.nb_keepAlive.Value = keepAlive;
            form.isLoadingParams = false;
        }

        #endregion
    }
}
