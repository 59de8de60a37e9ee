/*
 * Writes a BACnet device's configuration out in two ways and reads one of them back. It fills
 * Excel reference sheets with the unit codes and object-type codes in use, and it builds an XML
 * element tree that ParseProtocolXML reads back into the same properties. It also validates single
 * grid cells by column. The export, the import and the sheets all draw on the same shared
 * collections: BacObjects, NcList, Calendars, Schedules, TrendLogs, BdtTable and the state and MAP
 * tables. Cell checks depend on call order: the column 4 check appends the object type to args,
 * and later columns read it from args[0].
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using ClosedXML.Excel;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using QuameTix.Protocols.BAC.External;
using Char = System.Char;
using String = System.String;

namespace QuameTix.Protocols.BAC.Internal
{
    public partial class InternalBacNet : InternalProtocol
    {
        /// <summary>
        /// Fills a reference sheet with the engineering-unit codes used by BacObjects. Row 1 holds
        /// a title and row 2 a bold, blue, bordered header. From row 3 down comes one row per
        /// distinct code, in ascending order, with its text. For example, objects with unit indexes
        /// 62, 4, 62 and -1 give row 3 = 4 and row 4 = 62.
        /// </summary>
        private void SetUnitsWorksheet(IXLWorksheet worksheet)
        {
            // The title takes row 1 and the header takes row 2, so data rows are written at i + 3.
            worksheet.Cell(1, 1).Value = "#Encoding of BACnet Engineering Units";
            // Write header
            worksheet.Cell(2, 1).Value = "#Code";
            worksheet.Cell(2, 2).Value = "Unit Text";
            worksheet.Range("A2:B2").Style.Font.Bold = true;
            worksheet.Range("A2:B2").Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
            worksheet.Range("A2:B2").Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
            worksheet.Range("A2:B2").Style.Fill.SetBackgroundColor(XLColor.DeepSkyBlue);
            // Write code columns
            var intList = new List<int>();
            foreach (BACNetSrvObject obj in BacObjects)
            {
                // Indexes -1 and 95 are left off the sheet. The inner check drops any code already
                // collected, so each code appears once.
                if (obj.BacUnits.index != -1 && obj.BacUnits.index != 95)
                    if (!intList.Exists(x => x == obj.BacUnits.index))
                        intList.Add(obj.BacUnits.index);
            }
            // Sorting makes the code column ascend whatever order the objects are in.
            intList = intList.OrderBy(x => x).ToList<int>();
            for (int i = 0; i < intList.Count; i++)
            {
                worksheet.Cell(i + 3, 1).Value = intList[i];
                // Each code's text comes from the units lookup, so only the number is stored in
                // the list.
                worksheet.Cell(i + 3, 2).Value = JalvirixBACnet.GetUnitsDescriptionFromIndex(intList[i]);
                // Only the code column gets the blue fill. Both columns get thin borders, matching
                // the header.
                worksheet.Cell(i + 3, 1).Style.Fill.SetBackgroundColor(XLColor.DeepSkyBlue);
                worksheet.Cell(i + 3, 1).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                worksheet.Cell(i + 3, 1).Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
                worksheet.Cell(i + 3, 2).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                worksheet.Cell(i + 3, 2).Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
            }
        }


        /// <summary>
        /// Builds the object-type reference sheet in the same layout as the units sheet, but with a
        /// gold fill. Type codes are gathered from five collections plus the device type,
        /// duplicates are dropped, the list is sorted, and each code is written with its type name.
        /// </summary>
        private void SetObjectTypesWorksheet(IXLWorksheet worksheet)
        {
            worksheet.Cell(1, 1).Value = "#Encoding of BACnet Object Types";
            // Write header
            worksheet.Cell(2, 1).Value = "#Code";
            worksheet.Cell(2, 2).Value = "Object Type";
            worksheet.Range("A2:B2").Style.Font.Bold = true;
            worksheet.Range("A2:B2").Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
            worksheet.Range("A2:B2").Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
            worksheet.Range("A2:B2").Style.Fill.SetBackgroundColor(XLColor.Gold);
            // Write code columns
            var intList = new List<int>();
            // The device type is added first, so it is listed even when every collection is empty.
            // The Contains checks below stop it from being added a second time.
            intList.Add((int)BacnetType.DEV);

            // Every collection is merged into one list. A type used by several kinds of object, or
            // by many objects, still gives a single row.
            foreach (BACNetSrvObject obj in BacObjects)
            {
                if (!intList.Contains((int)obj.TypeIndex))
                    intList.Add((int)obj.TypeIndex);
            }
            foreach (NotificationClassObject nc in NcList)
            {
                if (!intList.Contains((int)nc.TypeIndex))
                    intList.Add((int)nc.TypeIndex);
            }
            foreach (BACCalendar calendar in Calendars)
            {
                if (!intList.Contains((int)calendar.TypeIndex))
                    intList.Add((int)calendar.TypeIndex);
            }
            foreach (BacSchedule scheduler in Schedules)
            {
                if (!intList.Contains((int)scheduler.TypeIndex))
                    intList.Add((int)scheduler.TypeIndex);
            }
            foreach (BacTrendLog trendLog in TrendLogs)
            {
                if (!intList.Contains((int)trendLog.TypeIndex))
                    intList.Add((int)trendLog.TypeIndex);
            }

            // Sorting happens only after all sources are merged. For example, codes gathered as 8,
            // 0, 3 are written as 0, 3, 8 in rows 3 to 5.
            intList = intList.OrderBy(x => x).ToList<int>();
            for (int i = 0; i < intList.Count; i++)
            {
                worksheet.Cell(i + 3, 1).Value = intList[i];
                // The stored code is cast back to BacnetType to look up its display name.
                worksheet.Cell(i + 3, 2).Value = JalvirixBACnet.GetStringFromBacType((BacnetType)intList[i]);
                worksheet.Cell(i + 3, 1).Style.Fill.SetBackgroundColor(XLColor.Gold);
                worksheet.Cell(i + 3, 1).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                worksheet.Cell(i + 3, 1).Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
                worksheet.Cell(i + 3, 2).Style.Border.SetOutsideBorder(XLBorderStyleValues.Thin);
                worksheet.Cell(i + 3, 2).Style.Border.SetInsideBorder(XLBorderStyleValues.Thin);
            }
        }

        /// <summary>
        /// Rebuilds the device settings and collections from an element written by GetXMLProtocol.
        /// Every element read directly through SelectSingleNode must be present, or InnerText on
        /// the null result throws NullReferenceException. Text that fails to convert throws
        /// FormatException or OverflowException. InstanceMode and IncludeBACDescription are instead
        /// read through a helper that is given default texts ("0" and "False").
        /// </summary>
        internal void ParseProtocolXML(XmlNode node)
        {
            DeviceName = node.SelectSingleNode("DevName").InnerText;
            // Convert.ToBoolean accepts "True" and "False" in any case. That matches the
            // bool.ToString output written by GetXMLProtocol.
            Media = Convert.ToBoolean(node.SelectSingleNode("Media").InnerText);
            AutoBacName = Convert.ToBoolean(node.SelectSingleNode("AutoBacName").InnerText);
            Password = node.SelectSingleNode("Password").InnerText;
            // Instance mode is stored as its integer value and cast back to the enum. The cast
            // does not check that the number is a defined member.
            DeviceInstance = Convert.ToInt32(node.SelectSingleNode("DevInstance").InnerText);
            InstanceMode =
                (BACInstanceMode)
                    Convert.ToInt32(JalvirixXML.GetInnerTextWithDefault(node, "InstanceMode", "0"));

            IncludeBACDescription = Convert.ToBoolean(JalvirixXML.GetInnerTextWithDefault(node,
                "IncludeBACDescription", "False"));

            // BACnetIP node
            var bacnetIpNode = node.SelectSingleNode("BACnetIP");

            // The UDP port is parsed as UInt16, so a value above 65535 or below 0 throws
            // OverflowException.
            UdpPort = Convert.ToUInt16(bacnetIpNode.SelectSingleNode("UDPPort").InnerText);
            IsForeignDevice = Convert.ToBoolean(bacnetIpNode.SelectSingleNode("ForeignDevice").InnerText);
            BbmdIP = bacnetIpNode.SelectSingleNode("BBMDIP").InnerText;
            // RegistrationTTL is parsed as Int16, which limits it to -32768..32767.
            RegistrationTTL =
                Convert.ToInt16(bacnetIpNode.SelectSingleNode("RegistrationTTL").InnerText);
            IsBBMD = Convert.ToBoolean(bacnetIpNode.SelectSingleNode("BBMD").InnerText);

            // BDTTables
            bacnetIpNode = bacnetIpNode.SelectSingleNode("BDTTables");
            ParseBDTTables(bacnetIpNode);

            // BACnetMSTP node
            bacnetIpNode = node.SelectSingleNode("BACnetMSTP");

            MaxMasters = Convert.ToInt16(bacnetIpNode.SelectSingleNode("MaxMasters").InnerText);
            MaxInfoFrames =
                Convert.ToInt16(bacnetIpNode.SelectSingleNode("MaxInfoFrames").InnerText);
            // The MAC address is parsed as Int32, while the other MS/TP values are parsed as
            // Int16.
            MacAddress = Convert.ToInt32(bacnetIpNode.SelectSingleNode("MACAddress").InnerText);
            Baudrate = Convert.ToInt16(bacnetIpNode.SelectSingleNode("Baudrate").InnerText);

            // Multi State Tables
            bacnetIpNode = node.SelectSingleNode("MultiStateTextTables");

            // Each table section is passed to its own parser. The sections are found by element
            // name, so their order in the file does not matter.
            ParseMultiStateTables(bacnetIpNode);

            // BinaryStateTextTables
            bacnetIpNode = node.SelectSingleNode("BinaryStateTextTables");
            ParseBinaryStateTables(bacnetIpNode);

            // MAP configuration
            bacnetIpNode = node.SelectSingleNode("MAPConfiguration");

            ParseMAPStateTables(bacnetIpNode);

            // NotificationClasses
            bacnetIpNode = node.SelectSingleNode("NotificationClasses");

            ParseNotificationClasses(bacnetIpNode);

            // BACnet Calendars
            bacnetIpNode = node.SelectSingleNode("BACnetCalendars");
            ParseBACCalendars(bacnetIpNode);

            // BACnet Schedulers
            bacnetIpNode = node.SelectSingleNode("BACnetSchedulers");
            ParseBACSchedulers(bacnetIpNode);

            // BACnet TrendLogs
            bacnetIpNode = node.SelectSingleNode("BACnetTrendLogs");
            ParseBACTrendLogs(bacnetIpNode);

            // BACnet objects
            var bnObjNodes = node.SelectNodes("BACnetObject");

            // Objects are parsed last, after all tables and collections have been loaded.
            ParseBACObjects(bnObjNodes);
        }

        #region Validations

        /// <summary>
        /// Checks one grid cell by column index. It returns true with RowValidation.OK, or false
        /// with an error category. errorMessage starts empty and is filled only by some failures:
        /// columns 8 and 9 and unknown columns fail with no text. The optional args list carries
        /// the row's object type between calls: the column 4 check appends it, and later checks
        /// read args[0].
        /// </summary>
        public override bool CheckAllowedValue(int colIndex, object value, out string errorMessage,
            out RowValidation error, List<Object> args = null)
        {
            errorMessage = "";
            uint uintValue;
            float floatValue;
            BacnetType? bacType;

            // The type is taken from args[0] when present. A null entry, or no args at all, leaves
            // it null, and the type-dependent checks below are then skipped.
            if (args != null && args.Count > 0)
                bacType = (BacnetType?)args[0];
            else
                bacType = null;

            switch (colIndex)
            {
                // Columns 0, 2 and 7 are accepted without any check.
                case 0:
                case 2:
                case 7:
                    error = RowValidation.OK;
                    return true;
                case 1:  // Status
                    bool status;
                    List<Type> typesList = new List<Type> { typeof(String), typeof(Boolean) };
                    // Only string and Boolean values are passed as allowed types for the
                    // enabled/disabled check.
                    if (value.CheckBoolean(out status, typesList))
                    {
                        error = RowValidation.OK;
                        return true;
                    }
                    errorMessage = "Invalid value for Enabled/Disabled";
                    error = RowValidation.ERROR_FORMAT;
                    return false;
                case 3:  // BACName
                    // A name longer than MAX_BACNAME_LENGTH is reported as WARNING_WITH_OPTIONS,
                    // not ERROR_FORMAT. The message is formatted with that limit.
                    if (((string)value).CheckByteLength(MAX_BACNAME_LENGTH))
                    {
                        error = RowValidation.OK;
                        return true;
                    }
                    errorMessage = string.Format(Properties.Resources.message_BACnetNameExceeds64char, MAX_BACNAME_LENGTH);
                    error = RowValidation.WARNING_WITH_OPTIONS;
                    return false;
                case 4:  // BAC Type
                    // When args is supplied, the parsed type is appended to it. If args started
                    // empty, the type becomes args[0] for the later columns of the same row. When
                    // args is null, any text passes this column.
                    if (args != null)
                    {
                        if (JalvirixBACnet.ValidTypeFromString((string)value, out bacType))
                            args.Add(bacType);
                        else
                        {
                            errorMessage = "Invalid BACType";
                            error = RowValidation.ERROR_FORMAT;
                            return false;
                        }
                    }
                    error = RowValidation.OK;
                    return true;
                case 5: // BAC Instance
                    // The instance must parse as an unsigned number from 0 to MAX_BACINSTANCE.
                    if (((string)value).CheckUInt32(out uintValue, 0, MAX_BACINSTANCE))
                    {
                        error = RowValidation.OK;
                        return true;
                    }
                    errorMessage = Protocols.BAC.External.Resources.col_error_BACInstance;
                    error = RowValidation.ERROR_FORMAT;
                    return false;
                case 6:  // Units
                    // A units cell is valid unless the lookup of its full text gives the "unknown"
                    // description.
                    if (JalvirixBACnet.GetUnitsFromFullString(value.ToString()).description != "unknown")
                    {
                        error = RowValidation.OK;
                        return true;
                    }
                    errorMessage = "Invalid BACnet Units";
                    error = RowValidation.ERROR_FORMAT;
                    return false;
                case 8: // Controller Index
                    // GetIndexFromString returns -1 both for "-" and for text it cannot parse, so
                    // the literal "-" check tells the two apart. "-" means no table and is valid.
                    // "abc" also gives -1 but fails with ERROR_COMPATIBILITY.
                    short ctrlIndex = GetIndexFromString((string)value);
                    if (ctrlIndex == -1 && (string)value == "-")
                    {
                        error = RowValidation.OK;
                        return true;
                    }
                    if(ctrlIndex != -1)
                    {
                        // When the row's type is known, the table index must suit it. Analog types
                        // take no index at all. Binary types need index < BinaryStateValues.Count
                        // and multi-state types need index < MultiStateValues.Count. For example,
                        // with two binary tables, "2:Door" on a BO gives 2 < 2, which is false, so
                        // ERROR_COMPATIBILITY. Any other type is rejected.
                        if(args != null && bacType != null && bacType.HasValue)
                        {
                            switch (bacType.Value)
                            {
                                case BacnetType.AI:
                                case BacnetType.AO:
                                case BacnetType.AV:
                                   // An analog object given any table index fails with
                                   // ERROR_FORMAT, not a compatibility error.
                                   error = RowValidation.ERROR_FORMAT;
                                   return false;
                                case BacnetType.BI:
                                case BacnetType.BO:
                                case BacnetType.BV:
                                    if (ctrlIndex < BinaryStateValues.Count)
                                    {
                                        error = RowValidation.OK;
                                        return true;
                                    }
                                    else
                                    {
                                        error = RowValidation.ERROR_COMPATIBILITY;
                                        return false;
                                    }
                                case BacnetType.MI:
                                case BacnetType.MO:
                                case BacnetType.MV:
                                    if (ctrlIndex < MultiStateValues.Count)
                                    {
                                        error = RowValidation.OK;
                                        return true;
                                    }
                                    else
                                    {
                                        error = RowValidation.ERROR_COMPATIBILITY;
                                        return false;
                                    }
                                default:
                                    error = RowValidation.ERROR_COMPATIBILITY;
                                    return false;
                            }
                        }
                        else
                        {
                            // Without a known type, any index that parsed to something other than
                            // -1 is accepted, because there is nothing to check it against.
                            error = RowValidation.OK;
                            return true;
                        }
                    }
                    else
                    {
                        error = RowValidation.ERROR_COMPATIBILITY;
                        return false;
                    }
                case 9: // Polarity
                    UInt32 uint32Value;
                    // Polarity must be an unsigned number from 0 to 65535 or a dash. No message is
                    // set on failure.
                    if (((string)value).CheckUIntAndDash(out uint32Value, 0, UInt16.MaxValue))
                    {
                        error = RowValidation.OK;
                        return true;
                    }
                    error = RowValidation.ERROR_FORMAT;
                    return false;
                // The relinquish default first has to be a number from 0 to 65535 or a dash. Then,
                // when the type is known, output types must give a number and all other types must
                // give a dash. For example, AO with "-" fails, and AI with "5" also fails.
                case _COL_RELDEFAULT: // Relinquish default
                    if (!((string)value).CheckFloatAndDash(out floatValue, 0, UInt16.MaxValue))
                    {
                        errorMessage = "Invalid Relinquish Default value";
                        error = RowValidation.ERROR_FORMAT;
                        return false;
                    }
                    if (bacType != null && ((JalvirixBACnet.TypeIsOutput(bacType.Value) && ((string)value).Equals("-")) ||
                                            (!JalvirixBACnet.TypeIsOutput(bacType.Value) && !((string)value).Equals("-"))))
                    {
                        errorMessage = "Invalid Relinquish Default value";
                        error = RowValidation.ERROR_FORMAT;
                        return false;
                    }
                    error = RowValidation.OK;
                    return true;
                // Taken together, the COV checks mean: an analog type needs a number from 0 to
                // 65535 (a dash is rejected), a known non-analog type needs exactly "-", and an
                // unknown type may give a number in that range or a dash.
                case _COL_COVINCREMENT: // COV increment
                    if (!((string)value).CheckFloatAndDash(out floatValue, 0, UInt16.MaxValue))
                    {
                        errorMessage = "Invalid COV value";
                        error = RowValidation.ERROR_FORMAT;
                        return false;
                    }
                    if (bacType != null) 
                    {
                        if (JalvirixBACnet.TypeIsAnalog(bacType.Value))
                        {
                            if (!TypeUtils.CheckFloat((string)value, out floatValue, 0, Single.MaxValue))
                            {
                                errorMessage = "Invalid COV value";
                                error = RowValidation.ERROR_FORMAT;
                                return false;
                            }
                        }
                        else
                        {
                            if (!((string)value).Equals("-"))
                            {
                                errorMessage = "Invalid COV value";
                                error = RowValidation.ERROR_FORMAT;
                                return false;
                            }
                        }
                    }
                    // For analog types this second check narrows the earlier Single.MaxValue bound
                    // to 65535.
                    if (bacType != null && JalvirixBACnet.TypeIsAnalog(bacType.Value))
                    {
                        if (!((string) value).CheckFloat(out floatValue, 0, UInt16.MaxValue))
                        {
                            errorMessage = "Invalid COV value";
                            error = RowValidation.ERROR_FORMAT;
                            return false;
                        }
                    }
                    else if (!((string)value).CheckFloatAndDash(out floatValue, 0, UInt16.MaxValue))
                    {
                        errorMessage = "Invalid COV value";
                        error = RowValidation.ERROR_FORMAT;
                        return false;
                    }
                    error = RowValidation.OK;
                    return true;
                // Any column not listed above fails with ERROR_FORMAT and an empty message.
                default:
                    error = RowValidation.ERROR_FORMAT;
                    return false;
            }
        }

        /// <summary>
        /// Returns the number before the first colon of a cell text, such as "12:Fan speed", which
        /// gives 12. "-" gives -1. Text that cannot be converted to a short (for example "abc",
        /// "40000:x", or null) is logged and also gives -1, so callers must compare the text itself
        /// to tell "-" from a failure.
        /// </summary>
        public static short GetIndexFromString(string s)
        {
            try
            {
                if (s == "-")
                    return -1;
                return Convert.ToInt16(s.Split(':')[0]);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to GetIndexFromString: " + ex.Message);
                return -1;                
            }
        }

        #endregion

        #region XML Configuration file

        /// <summary>
        /// Appends the whole device configuration under the given node and returns that same node.
        /// Element names and nesting mirror what ParseProtocolXML reads. Booleans are written with
        /// ToString ("True"/"False"), which Convert.ToBoolean reads back.
        /// </summary>
        internal XmlElement GetXMLProtocol(XmlElement node, XmlDocument xDoc)
        {
            XmlElement tempNode = xDoc.CreateElement("DevName");

            tempNode.InnerText = DeviceName;
            node.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("Media");
            tempNode.InnerText = Media.ToString();
            node.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("AutoBacName");
            tempNode.InnerText = AutoBacName.ToString();
            node.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("Password");
            tempNode.InnerText = Password;
            node.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("DevInstance");
            tempNode.InnerText = DeviceInstance.ToString();
            node.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("InstanceMode");
            // The enum is written as its integer so that ParseProtocolXML can convert it with
            // Convert.ToInt32 and cast it back.
            tempNode.InnerText = ((int) InstanceMode).ToString();
            node.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("IncludeBACDescription");
            tempNode.InnerText = IncludeBACDescription.ToString();
            node.AppendChild(tempNode);

            // BACNetIP
            XmlElement bacnetTemp = xDoc.CreateElement("BACnetIP");

            tempNode = xDoc.CreateElement("UDPPort");
            tempNode.InnerText = UdpPort.ToString();
            bacnetTemp.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("ForeignDevice");
            tempNode.InnerText = IsForeignDevice.ToString();
            bacnetTemp.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("BBMDIP");
            tempNode.InnerText = BbmdIP;
            bacnetTemp.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("RegistrationTTL");
            tempNode.InnerText = RegistrationTTL.ToString();
            bacnetTemp.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("BBMD");
            tempNode.InnerText = IsBBMD.ToString();
            bacnetTemp.AppendChild(tempNode);

            // BDT Tables
            tempNode = xDoc.CreateElement("BDTTables");

            for (int i = 0; i < BdtTable.Count; i++)
            {
                var bNetBdtNode = CreateBDTNode(i, xDoc);
                tempNode.AppendChild(bNetBdtNode);
            }
            bacnetTemp.AppendChild(tempNode);

            node.AppendChild(bacnetTemp);

            // BACnetMSTP
            bacnetTemp = xDoc.CreateElement("BACnetMSTP");

            tempNode = xDoc.CreateElement("MaxMasters");
            tempNode.InnerText = MaxMasters.ToString();
            bacnetTemp.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("MaxInfoFrames");
            tempNode.InnerText = MaxInfoFrames.ToString();
            bacnetTemp.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("MACAddress");
            tempNode.InnerText = MacAddress.ToString();
            bacnetTemp.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("Baudrate");
            tempNode.InnerText = Baudrate.ToString();
            bacnetTemp.AppendChild(tempNode);

            node.AppendChild(bacnetTemp);

            // MultiStateTextTables
            bacnetTemp = xDoc.CreateElement("MultiStateTextTables");

            // The multi-state, binary and MAP tables all use the element name LUT. Only the
            // container they sit in tells them apart.
            for (int i = 0; i < MultiStateValues.Count; i++)
            {
                tempNode = CreateMultiStateLUTNode(MultiStateValues[i], xDoc);
                bacnetTemp.AppendChild(tempNode);
            }
            node.AppendChild(bacnetTemp);

            // BinaryStateTextTables
            bacnetTemp = xDoc.CreateElement("BinaryStateTextTables");

            for (int i = 0; i < BinaryStateValues.Count; i++)
            {
                tempNode = CreateBinaryLUTNode(BinaryStateValues[i], xDoc);
                bacnetTemp.AppendChild(tempNode);
            }
            node.AppendChild(bacnetTemp);

            // MAPConfiguration
            bacnetTemp = xDoc.CreateElement("MAPConfiguration");

            for (int i = 0; i < MapTables.Count; i++)
            {
                tempNode = CreateMAPLUTNode(MapTables[i], xDoc);
                bacnetTemp.AppendChild(tempNode);
            }
            node.AppendChild(bacnetTemp);

            // NotificationClasses
            bacnetTemp = xDoc.CreateElement("NotificationClasses");

            // Notification classes, calendars, trend logs and schedulers each build their own
            // element through ToXml. Trend logs are written before schedulers here, which does not
            // matter because the parser finds sections by name.
            for (int i = 0; i < NcList.Count; i++)
            {
                bacnetTemp.AppendChild(NcList[i].ToXml(xDoc));
            }
            node.AppendChild(bacnetTemp);

            // BACnetCalendars
            bacnetTemp = xDoc.CreateElement("BACnetCalendars");

            foreach (var calendar in Calendars)
            {
                bacnetTemp.AppendChild(calendar.ToXml(xDoc));
            }
            node.AppendChild(bacnetTemp);

            // BACTrendLogs
            bacnetTemp = xDoc.CreateElement("BACnetTrendLogs");

            foreach (var trendLog in TrendLogs)
            {
                bacnetTemp.AppendChild(trendLog.ToXml(xDoc));
            }
            node.AppendChild(bacnetTemp);

            // BACSchedulers
            bacnetTemp = xDoc.CreateElement("BACnetSchedulers");

            foreach (var scheduler in Schedules)
            {
                bacnetTemp.AppendChild(scheduler.ToXml(xDoc));
            }
            node.AppendChild(bacnetTemp);

            // BACnet objects
            for (int i = 0; i < ObjectsCount; i++)
            {
                bacnetTemp = CreateObjectNode(i, xDoc);
                node.AppendChild(bacnetTemp);
            }
            return node;
        }

        /// <summary>
        /// Builds the BACnetObject element for BacObjects[i], mostly as child elements with inner
        /// text. Units and the Virtual flags are stored as attributes instead.
        /// </summary>
        internal XmlElement CreateObjectNode(int i, XmlDocument xDoc)
        {
            XmlElement tempNode, objectNode = xDoc.CreateElement("BACnetObject");

            // ConfigID is written twice: here as the ID attribute and below as the idxConfig
            // element.
            objectNode.SetAttribute("ID", BacObjects[i].ConfigID.ToString());

            tempNode = xDoc.CreateElement("BACName");
            tempNode.InnerText = BacObjects[i].Name;
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("Description");
            tempNode.InnerText = BacObjects[i].Description;
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("BACType");
            // The object type is stored as its integer code, not its name.
            tempNode.InnerText = ((int) BacObjects[i].TypeIndex).ToString();
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("BACInstance");
            tempNode.InnerText = BacObjects[i].BacInstance.ToString();
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("ObjectID");
            tempNode.InnerText = BacObjects[i].ObjectID.ToString();
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("Polarity");
            tempNode.InnerText = BacObjects[i].Polarity.ToString();
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("LUT");
            tempNode.InnerText = BacObjects[i].LutIndex.ToString();
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("MAP");
            tempNode.InnerText = BacObjects[i].MapIndex.ToString();
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("idxConfig");
            tempNode.InnerText = BacObjects[i].ConfigID.ToString();
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("idxExternal");
            tempNode.InnerText = BacObjects[i].ExternalID.ToString();
            objectNode.AppendChild(tempNode);

            // Operations
            tempNode = xDoc.CreateElement("IdxOperations");
            // Operations are written as "index,flag" pairs separated by ';', with no trailing
            // separator. The flag is 1 when inverted. For example, index 3 plain and index 7
            // inverted give "3,0;7,1". An empty list gives an empty element.
            string s = "";
            for (int j = 0; j < BacObjects[i].OperationIDs.Count; j++)
            {
                s += BacObjects[i].OperationIDs[j].ConversionIndex;
                if (BacObjects[i].OperationIDs[j].IsInverted)
                    s += ",1";
                else
                    s += ",0";
                if (j != BacObjects[i].OperationIDs.Count - 1)
                    s += ";";
            }
            tempNode.InnerText = s;
            objectNode.AppendChild(tempNode);

            // Filters
            tempNode = xDoc.CreateElement("IdxFilters");
            // Filters use the same "index,flag;index,flag" format as operations.
            s = "";
            for (int j = 0; j < BacObjects[i].FilterIDs.Count; j++)
            {
                s += BacObjects[i].FilterIDs[j].ConversionIndex;
                if (BacObjects[i].FilterIDs[j].IsInverted)
                    s += ",1";
                else
                    s += ",0";
                if (j != BacObjects[i].FilterIDs.Count - 1)
                    s += ";";
            }
            tempNode.InnerText = s;
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("Active");
            tempNode.InnerText = BacObjects[i].Active.ToString();
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("Units");
            // The units index, including -1, is stored in a Value attribute rather than as inner
            // text.
            tempNode.SetAttribute("Value", BacObjects[i].BacUnits.index.ToString());
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("COV");
            tempNode.InnerText = BacObjects[i].Cov.ToString();
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("Relinquish");
            tempNode.InnerText = BacObjects[i].RelinquishDefault.ToString();
            objectNode.AppendChild(tempNode);

            tempNode = xDoc.CreateElement("NumOfStates");
            tempNode.InnerText = BacObjects[i].StatesCount.ToString();
            objectNode.AppendChild(tempNode);
            
            // The object's notification settings are serialized by NcConfig itself and nested
            // here.
            objectNode.AppendChild(BacObjects[i].NcConfig.ToXml(xDoc));

            tempNode = xDoc.CreateElement("Virtual");
            // The three flags share one Virtual element as Status, Fixed and General attributes.
            tempNode.SetAttribute("Status", BacObjects[i].IsVirtual.ToString());
            tempNode.SetAttribute("Fixed", BacObjects[i].IsFixed.ToString());
            tempNode.SetAttribute("General", BacObjects[i].IsGeneral.ToString());
            objectNode.AppendChild(tempNode);

            return objectNode;
        }

        /// <summary>
        /// Writes one multi-state table as a LUT element. It carries id and NumberOfElements
        /// attributes and one State child per text. The loop runs to ElementsCount, so TextsList
        /// must hold at least that many entries.
        /// </summary>
        internal XmlElement CreateMultiStateLUTNode(MultiStatesConfigObject statesObject, XmlDocument xDoc)
        {
            XmlElement tempNode, objNode = xDoc.CreateElement("LUT");

            objNode.SetAttribute("id", statesObject.Index.ToString());
            objNode.SetAttribute("NumberOfElements", statesObject.ElementsCount.ToString());

            for (int i = 0; i < statesObject.ElementsCount; i++)
            {
                tempNode = xDoc.CreateElement("State");
                tempNode.SetAttribute("Text", statesObject.TextsList[i]);
                objNode.AppendChild(tempNode);
            }

            return objNode;
        }

        /// <summary>
        /// A binary table is a LUT element with attributes only: id, ActiveText and InactiveText,
        /// and no children.
        /// </summary>
        internal XmlElement CreateBinaryLUTNode(BinaryStatesConfigObject binaryState, XmlDocument xDoc)
        {
            XmlElement objNode = xDoc.CreateElement("LUT");

            objNode.SetAttribute("id", binaryState.Index.ToString());
            objNode.SetAttribute("ActiveText", binaryState.ActiveText.ToString());
            objNode.SetAttribute("InactiveText", binaryState.InactiveText.ToString());

            return objNode;
        }

        /// <summary>
        /// Writes a MAP table as a LUT element with id, NumberOfElements and DefaultState
        /// attributes, followed by one State child per value. The values array must hold at least
        /// numberOfElements entries.
        /// </summary>
        internal XmlElement CreateMAPLUTNode(BACnetMAPState mapState, XmlDocument xDoc)
        {
            XmlElement tempNode, objNode = xDoc.CreateElement("LUT");

            objNode.SetAttribute("id", mapState.index.ToString());
            objNode.SetAttribute("NumberOfElements", mapState.numberOfElements.ToString());
            objNode.SetAttribute("DefaultState", mapState.defaultState.ToString());

            for (int i = 0; i < mapState.numberOfElements; i++)
            {
                tempNode = xDoc.CreateElement("State");
                tempNode.SetAttribute("Value", mapState.values[i].ToString());
                objNode.AppendChild(tempNode);
            }

            return objNode;
        }
        #endregion
    }
}
