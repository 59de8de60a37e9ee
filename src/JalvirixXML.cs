/*
 * Converts project data between objects and XML, and saves documents to disk. The
 * GetInnerTextWithDefault and GetAttributeWithDefault overloads read a child's text or an
 * attribute and fall back on a default when the node or value is missing; the int and bool
 * versions parse the string version's result. Parse methods rebuild conversions, remap tables, USB
 * settings, columns and order codes. The Create and Get node builders write the same names back,
 * with floats in InvariantCulture so files read the same under any locale. SaveXMLToFile backs up
 * an existing file before writing and restores it if the write fails.
 */
using QuameTix.Common.Exceptions;
using QuameTix.Enums;
using QuameTix.Projects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Xml;

namespace QuameTix
{
    internal static class JalvirixXML
    {


        /// <summary>
        /// nodeName is an XPath expression relative to parentNode. A null parent or no matching
        /// node gives defaultValue, but an empty element such as &lt;Name/&gt; gives "". An
        /// exception is logged and also yields "".
        /// </summary>
        public static string GetInnerTextWithDefault(XmlNode parentNode, string nodeName, string defaultValue)
        {
            try
            {
                if (parentNode == null)
                    return defaultValue;
                if (parentNode.SelectSingleNode(nodeName) == null)
                    return defaultValue;
                if (parentNode.SelectSingleNode(nodeName).InnerText == null)
                    return defaultValue;
                return parentNode.SelectSingleNode(nodeName).InnerText;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Parsing XML Node " + parentNode.Name + ".Unable to find " + nodeName + ". Error: " + ex.Message);
            }
            return "";
        }
        public static bool GetInnerTextWithDefault(XmlNode parentNode, string nodeName, bool defaultValue)
        {
            try
            {
                // The default is passed as text, so a missing node parses back to it.
                // bool.TryParse ignores case, so "true" or "FALSE" work, while "1" fails and
                // returns defaultValue.
                if (bool.TryParse(GetInnerTextWithDefault(parentNode, nodeName, defaultValue.ToString()), out bool result))
                    return result;
                return defaultValue;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Parsing XML Node " + parentNode.Name + ".Unable to find " + nodeName + ". Error: " + ex.Message);
            }
            return defaultValue;
        }

        public static int GetInnerTextWithDefault(XmlNode parentNode, string nodeName, int defaultValue)
        {
            try
            {
                // Example: "12" gives 12; "abc", "" or "1.5" fail TryParse and give defaultValue.
                if (int.TryParse(GetInnerTextWithDefault(parentNode, nodeName, defaultValue.ToString()), out int result))
                    return result;
                return defaultValue;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Parsing XML Node " + parentNode.Name + ".Unable to find " + nodeName + ". Error: " + ex.Message);
            }
            return defaultValue;
        }


        /// <summary>
        /// A null parent or missing attribute gives defaultValue; a node with no attribute
        /// collection, such as a text node, throws inside the try and yields "" after logging.
        /// </summary>
        public static string GetAttributeWithDefault(XmlNode parentNode, string attributeName, string defaultValue)
        {
            try
            {
                if (parentNode == null)
                    return defaultValue;
                if (parentNode.Attributes[attributeName] == null)
                    return defaultValue;
                return parentNode.Attributes[attributeName].Value.ToString();
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Parsing XML Node " + parentNode.Name + ".Unable to find Attribute" + attributeName + ". Error: " + ex.Message);
            }
            return "";
        }

        /// <summary>
        /// Set an XML node with a default string value if the string is null or empty
        /// </summary>
        /// <param name="addressNode"></param>
        /// <param name="attributeName"></param>
        /// <param name="value"></param>
        /// <param name="defaultValue"></param>
        public static void SetAttributeWithDefault(XmlElement addressNode, string attributeName, string value, string defaultValue)
        {
            // The attribute is always written: value if non-empty, else defaultValue if non-empty,
            // else "". Example: value "" and defaultValue "0" write "0".
            if (!string.IsNullOrEmpty(value))
                addressNode.SetAttribute(attributeName, value);
            else if (!string.IsNullOrEmpty(defaultValue))
                addressNode.SetAttribute(attributeName, defaultValue);
            else
                addressNode.SetAttribute(attributeName, "");
        }

        public static int GetAttributeWithDefault(XmlNode parentNode, string attributeName, int defaultValue)
        {
            try
            {
                // Example: Id="7" gives 7; a missing attribute returns the default's text, which
                // parses back to defaultValue.
                if (int.TryParse(GetAttributeWithDefault(parentNode, attributeName, defaultValue.ToString()), out int result))
                    return result;
                return defaultValue;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Parsing XML Node " + parentNode.Name + ".Unable to find Attribute" + attributeName + ". Error: " + ex.Message);
            }
            return defaultValue;
        }

        public static bool GetAttributeWithDefault(XmlNode parentNode, string attributeName, bool defaultValue)
        {
            try
            {
                // Same as the int overload but with bool.TryParse, which accepts "True" and
                // "False" in any case.
                if (bool.TryParse(GetAttributeWithDefault(parentNode, attributeName, defaultValue.ToString()), out bool result))
                    return result;
                return defaultValue;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Parsing XML Node " + parentNode.Name + ".Unable to find Attribute" + attributeName + ". Error: " + ex.Message);
            }
            return defaultValue;
        }


        internal static bool ParseConversionsFromXML(XmlNode xmlNode, out List<Conversion> operations, out List<Conversion> filters)
        {
            // Fresh lists are created on every call, so they are never null, even when parsing
            // fails part way.
            operations = new List<Conversion>();
            filters = new List<Conversion>();
            try
            {
                // Each child must carry Description, Id, Type and Param1 to Param4. If one is
                // missing the code throws, logs and returns false, and the lists keep the items
                // read before it.
                foreach (XmlNode conv in xmlNode.ChildNodes)
                {
                    var item = new Conversion();
                    item.Description = conv.Attributes["Description"].Value.ToString();
                    item.Index = Convert.ToInt32(conv.Attributes["Id"].Value);
                    // Type is stored as the enum's integer value, as CreateConversionXMLNode
                    // writes it.
                    item.Type = (ConversionType)Convert.ToInt32(conv.Attributes["Type"].Value);
                    // Params are read with InvariantCulture, as CreateConversionXMLNode writes
                    // them.
                    item.Param1 = Convert.ToSingle(conv.Attributes["Param1"].Value, CultureInfo.InvariantCulture);
                    item.Param2 = Convert.ToSingle(conv.Attributes["Param2"].Value, CultureInfo.InvariantCulture);
                    item.Param3 = Convert.ToSingle(conv.Attributes["Param3"].Value, CultureInfo.InvariantCulture);
                    item.Param4 = Convert.ToSingle(conv.Attributes["Param4"].Value, CultureInfo.InvariantCulture);

                    // Only FILTER goes to filters; every other ConversionType goes to operations,
                    // and each list keeps document order.
                    if (item.Type == ConversionType.FILTER)
                        filters.Add(item);
                    else
                        operations.Add(item);
                }
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("ParseConversionsFromXML: Unable to load conversions. Message: " + ex.Message);
                return false;
            }
        }


        internal static XmlNode SetNodeInnerText(XmlDocument xDoc, string nodeName, string innerText)
        {
            // Creates the element only; the caller must append it where it belongs.
            var node = xDoc.CreateElement(nodeName);
            node.InnerText = innerText;
            return node;
        }

        /// <summary>
        /// Appends to the caller's list rather than replacing it. A null node returns false and
        /// leaves the list untouched; a failure part way returns false with the earlier tables
        /// already added.
        /// </summary>
        internal static bool ParseRemappingFromXML(XmlNode xmlNode, List<RemapLut> remappings)
        {
            try
            {
                if (xmlNode == null)
                    return false;
                foreach (XmlNode map in xmlNode.ChildNodes)
                {
                    var item = new RemapLut();
                    // NumOfElements is taken as written; the value lists are filled from the
                    // Element children independently of it.
                    item.numberOfElements = Convert.ToInt32(map.Attributes["NumOfElements"].Value.ToString());
                    item.defaultInput = Convert.ToSingle(map.Attributes["Default"].Value, CultureInfo.InvariantCulture);
                    item.invDefault = Convert.ToSingle(map.Attributes["InvDefault"].Value, CultureInfo.InvariantCulture);
                    item.index = Convert.ToInt32(map.Attributes["Id"].Value, CultureInfo.InvariantCulture);
                    item.inputValues = new List<float>();
                    item.outputValues = new List<float>();

                    // get all the values of the LUT
                    var values = map.SelectNodes("Element");
                    foreach (XmlNode val in values)
                    {
                        // InValue and OutValue of each Element are added together, so entry i of
                        // both lists comes from the same Element.
                        item.inputValues.Add(Convert.ToSingle(val.Attributes["InValue"].Value, CultureInfo.InvariantCulture));
                        item.outputValues.Add(Convert.ToSingle(val.Attributes["OutValue"].Value, CultureInfo.InvariantCulture));
                    }

                    remappings.Add(item);
                }
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("ParseRemappingFromXML: Unable to parse remappings. Message: " + ex.Message);
                return false;
            }
        }

        internal static UsbConfig ParseUSBConfigFromXML(XmlNode xmlNode)
        {
            // The config is created before the try, so even on failure the caller gets an object
            // holding the fields set before the error.
            var config = new UsbConfig();
            try
            {
                if (xmlNode != null)
                {
                    // These four attributes are required when a node is given; a missing one
                    // throws and leaves the later fields as UsbConfig initialises them.
                    // Convert.ToBoolean accepts "True" and "False" in any case.
                    config.getLogEnabled = Convert.ToBoolean(xmlNode.Attributes["GetLogs"].Value.ToString());
                    config.getProjEnabled = Convert.ToBoolean(xmlNode.Attributes["GetProject"].Value.ToString());
                    config.saveProjEnabled = Convert.ToBoolean(xmlNode.Attributes["SaveProject"].Value.ToString());
                    config.saveFirmEnabled = Convert.ToBoolean(xmlNode.Attributes["SaveFirm"].Value.ToString());
                    // Optional attributes fall back on these defaults through
                    // GetAttributeWithDefault when missing.
                    config.sponsEnabled = Convert.ToBoolean(GetAttributeWithDefault(xmlNode, "SponsEnabled", "True"));
                    config.commsEnabled = Convert.ToBoolean(GetAttributeWithDefault(xmlNode, "CommsEnabled", "True"));
                    config.debugLevel = Convert.ToInt16(GetAttributeWithDefault(xmlNode, "DebugLevel", "1"));
                    config.verboseLevel = Convert.ToInt16(GetAttributeWithDefault(xmlNode, "VerboseLevel", "0"));
                }
                else
                {
                    // Without a node these four flags are true; the calls below pass null, which
                    // GetAttributeWithDefault answers with the default, giving True, True, 1 and
                    // 0.
                    config.getLogEnabled = true;
                    config.getProjEnabled = true;
                    config.saveProjEnabled = true;
                    config.saveFirmEnabled = true;
                    config.sponsEnabled = Convert.ToBoolean(GetAttributeWithDefault(xmlNode, "SponsEnabled", "True"));
                    config.commsEnabled = Convert.ToBoolean(GetAttributeWithDefault(xmlNode, "CommsEnabled", "True"));
                    config.debugLevel = Convert.ToInt16(GetAttributeWithDefault(xmlNode, "DebugLevel", "1"));
                    config.verboseLevel = Convert.ToInt16(GetAttributeWithDefault(xmlNode, "VerboseLevel", "0"));
                }
                return config;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("ParseUSBConfigFromXML: Unable to parse USB Configuration. Message: " + ex.Message);
                return config;
            }
        }

        internal static List<string> ParseOrderCodesFromXML(string v)
        {
            var result = new List<string>();
            if (!string.IsNullOrEmpty(v))
            {
                // Split keeps empty entries: "A;;B" gives A, "" and B, and "A;" gives A and "". A
                // null or empty string gives an empty list.
                var tmpArray = v.Split(';');
                foreach (var tmp in tmpArray)
                {
                    result.Add(tmp);
                }
            }

            return result;
        }

        internal static bool SaveXMLToFile(XmlDocument xDoc, string saveProjectPath, bool encrypt = false)
        {
            // Returns false without touching any file for a null document or an empty path.
            if (Object.Equals(xDoc, null) || String.IsNullOrEmpty(saveProjectPath))
                return false;


            var fileInfo = new FileInfo(saveProjectPath);
            var fileName = fileInfo.Name;
            // The backup goes to the user's Internet cache folder under the target's file name,
            // overwriting any earlier backup of that name.
            var tmpPath = string.Format("{0}\\{1}", Environment.GetFolderPath(System.Environment.SpecialFolder.InternetCache), fileName);
            bool tmpFileCopied = false;
            bool originalDeleted = false;

            var settings = new XmlWriterSettings()
            {
                Indent = true,
                IndentChars = "  ",
                NewLineChars = "\r\n",
                NewLineHandling = NewLineHandling.Replace,
                Encoding = Encoding.UTF8
            };

            try
            {
                // An existing target has its attributes reset to Normal so it can be deleted even
                // when read-only, and is then copied to the backup and deleted. If any step
                // throws, nothing is written and the method returns false.
                if (File.Exists(saveProjectPath))
                {
                    File.SetAttributes(saveProjectPath, FileAttributes.Normal);
                    File.Copy(saveProjectPath, tmpPath, true);
                    File.Delete(saveProjectPath);
                    originalDeleted = true;
                }
                // Also set when there was no file, so a new file can be written; from here the
                // flag first means ready to write, then write succeeded.
                tmpFileCopied = true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
            }

            if (tmpFileCopied)
            {
                // Reset so that the flag ends up true only when the write below completes.
                tmpFileCopied = false;
                try
                {
                    using (StringWriter sw = new StringWriterWithEncoding(Encoding.UTF8))
                    {
                        using (XmlWriter xw = XmlWriter.Create(sw, settings))
                        {
                            // The document is serialized in memory first, so the target file is
                            // written in one call, only after serialization has finished.
                            xDoc.WriteTo(xw);
                            // Flush pushes the XmlWriter's buffered output into the StringWriter
                            // before its text is read.
                            xw.Flush();

                            if (!encrypt)
                            {
                                File.WriteAllText(saveProjectPath, sw.GetStringBuilder().ToString(), Encoding.UTF8);
                            }
                            else
                            {

                                // The encrypted form is written as raw bytes from
                                // TemplateCryptoMatic.encryptTemplate instead of as text.
                                File.WriteAllBytes(saveProjectPath, TemplateCryptoMatic.encryptTemplate(sw.GetStringBuilder().ToString()));
                            }
                        }
                    }

                    tmpFileCopied = true;
                }
                catch (Exception ex)
                {
                    JalvirixLog.WriteError("Access denied to File" + saveProjectPath + ".Error: " + ex.Message);
                }
            }

            // If hwe couldn't save the file, copy it back.
            if (!tmpFileCopied)
            {
                // Restores only when the original was deleted above; the backup then replaces any
                // partially written file at the target.
                if (originalDeleted)
                {
                    if (File.Exists(tmpPath))
                    {
                        try
                        {
                            // The backup is deleted only after it has been copied back; after a
                            // successful save it stays in the cache folder.
                            File.Copy(tmpPath, saveProjectPath, true);
                            File.Delete(tmpPath);
                        }
                        catch (Exception ex)
                        {
                            JalvirixLog.WriteError(ex);
                        }
                    }
                }
            }

            // True only when the document was written; false for every path that skipped the write
            // or failed during it.
            return tmpFileCopied;
        }

        /// <summary>
        /// Filters are written before operations; ParseConversionsFromXML splits them again by
        /// Type, so reading back keeps each list's own order.
        /// </summary>
        internal static XmlElement GetConversionsNode(XmlDocument xDoc, Project project)
        {
            XmlElement conversions = xDoc.CreateElement("Conversions");

            XmlElement conv;
            foreach (var filter in project.mFilters)
            {
                conv = CreateConversionXMLNode(filter, xDoc);
                conversions.AppendChild(conv);
            }
            foreach (var op in project.mOperations)
            {
                conv = CreateConversionXMLNode(op, xDoc);
                conversions.AppendChild(conv);
            }
            return conversions;
        }

        /// <summary>
        /// Same output as the Project overload, built from lists passed directly.
        /// </summary>
        internal static XmlElement GetConversionsNode(XmlDocument xDoc, List<Conversion> filters, List<Conversion> operations)
        {
            XmlElement conversions = xDoc.CreateElement("Conversions");

            XmlElement conv;
            foreach (var filter in filters)
            {
                conv = CreateConversionXMLNode(filter, xDoc);
                conversions.AppendChild(conv);
            }
            foreach (var op in operations)
            {
                conv = CreateConversionXMLNode(op, xDoc);
                conversions.AppendChild(conv);
            }
            return conversions;
        }

        internal static XmlElement GetRemappingsNode(XmlDocument xDoc, Project project)
        {
            // One RemapLUT child per table in project.mRemappings, in list order.
            XmlElement remappings = xDoc.CreateElement("RemapLUTs");

            XmlElement remap;
            foreach (var map in project.mRemappings)
            {
                remap = CreateRemappingXMLNode(map, xDoc);
                remappings.AppendChild(remap);
            }
            return remappings;
        }

        internal static XmlElement GetRemappingsNode(XmlDocument xDoc, List<RemapLut> remappings)
        {
            // Same as the Project overload, built from the given list.
            XmlElement remappingsNode = xDoc.CreateElement("RemapLUTs");

            XmlElement remap;
            foreach (var map in remappings)
            {
                remap = CreateRemappingXMLNode(map, xDoc);
                remappingsNode.AppendChild(remap);
            }
            return remappingsNode;
        }

        /// <summary>
        /// Return a XMLElement RemapLUT of a RemapLUT
        /// </summary>
        /// <param name="map"></param>
        /// <param name="xDoc"></param>
        /// <returns></returns>
        internal static XmlElement CreateRemappingXMLNode(RemapLut map, XmlDocument xDoc)
        {
            // inputValues and outputValues must each hold at least numberOfElements entries, since
            // Element children are written by index up to that count. Example: numberOfElements 3
            // writes three Element nodes from indexes 0 to 2.
            XmlElement remap = xDoc.CreateElement("RemapLUT");
            remap.SetAttribute("Id", map.index.ToString());
            remap.SetAttribute("NumOfElements", map.numberOfElements.ToString());
            // Floats are written with InvariantCulture, as ParseRemappingFromXML reads them.
            remap.SetAttribute("Default", map.defaultInput.ToString(CultureInfo.InvariantCulture));
            remap.SetAttribute("InvDefault", map.invDefault.ToString(CultureInfo.InvariantCulture));

            for (int i = 0; i < map.numberOfElements; i++)
            {
                XmlElement element = xDoc.CreateElement("Element");
                element.SetAttribute("InValue", map.inputValues[i].ToString(CultureInfo.InvariantCulture));
                element.SetAttribute("OutValue", map.outputValues[i].ToString(CultureInfo.InvariantCulture));
                remap.AppendChild(element);
            }
            return remap;
        }

        internal static XmlElement CreateConversionXMLNode(Conversion conv, XmlDocument xDoc)
        {
            // Writes the attributes ParseConversionsFromXML expects; Type is stored as its integer
            // value and the four params with InvariantCulture.
            XmlElement conversion = xDoc.CreateElement("Conversion");
            conversion.SetAttribute("Id", conv.Index.ToString());
            conversion.SetAttribute("Description", conv.Description);
            conversion.SetAttribute("Type", ((int)conv.Type).ToString());
            conversion.SetAttribute("Param1", conv.Param1.ToString(CultureInfo.InvariantCulture));
            conversion.SetAttribute("Param2", conv.Param2.ToString(CultureInfo.InvariantCulture));
            conversion.SetAttribute("Param3", conv.Param3.ToString(CultureInfo.InvariantCulture));
            conversion.SetAttribute("Param4", conv.Param4.ToString(CultureInfo.InvariantCulture));
            return conversion;
        }

        public static List<XmlColumn> ParseXMLColumns(XmlNode columnsNode)
        {
            // Missing attributes default to an empty name, both flags True and a width of 10. Any
            // failure, including a null columnsNode, is logged and gives an empty list, dropping
            // columns already read.
            try
            {
                var result = new List<XmlColumn>();
                foreach (XmlNode node in columnsNode.ChildNodes)
                {
                    var column = new XmlColumn();
                    column.colName = GetAttributeWithDefault(node, "Name", "");
                    column.signalsEnabled = Convert.ToBoolean(GetAttributeWithDefault(node, "SignalsEnabled", "True"));
                    // The attribute name DiangosticEnabled must match the one GetColsXMLNode
                    // writes; otherwise reading falls back on True.
                    column.diagnosticEnabled = Convert.ToBoolean(GetAttributeWithDefault(node, "DiangosticEnabled", "True"));
                    column.Width = Convert.ToInt32(GetAttributeWithDefault(node, "Width", "10"));

                    result.Add(column);
                }
                return result;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return new List<XmlColumn>();
            }

        }


        internal static XmlNode GetColsXMLNode(List<XmlColumn> columnsList, string nodeName, XmlDocument xmlFile)
        {
            // bool.ToString writes "True" or "False", which Convert.ToBoolean in ParseXMLColumns
            // reads back, and the attribute names match that reader.
            XmlElement node = xmlFile.CreateElement(nodeName);
            XmlElement column;
            foreach (var col in columnsList)
            {
                column = xmlFile.CreateElement("Column");
                column.SetAttribute("Name", col.colName);
                column.SetAttribute("SignalsEnabled", col.signalsEnabled.ToString());
                column.SetAttribute("DiangosticEnabled", col.diagnosticEnabled.ToString());
                column.SetAttribute("Width", col.Width.ToString());
                node.AppendChild(column);
            }
            return node;
        }




        /// <summary>
        /// Appends the new child and returns parentNode, not the child, so calls can be chained on
        /// the same parent.
        /// </summary>
        internal static XmlElement CreateInnerTextElement(XmlElement parentNode, string nodeName, string innerText, XmlDocument xDoc)
        {
            XmlElement nodeElement;
            nodeElement = xDoc.CreateElement(nodeName);
            nodeElement.InnerText = innerText;
            parentNode.AppendChild(nodeElement);

            return parentNode;
        }



    }
}
