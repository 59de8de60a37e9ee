/*
 * Describes a project template read from an XML node and shows it as one grid row. The XML
 * constructor takes the name from the file name and the rest from attributes. GetTemplateRow then
 * turns the fields into five text cells: name, internal protocol, external protocol, description
 * and order codes.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix
{
    public class TemplateProject
    {
        public string TemplateName { get; set; }
        public string InternalProtocol { get; set; }
        public string ExternalProtocol { get; set; }
        public string Description { get; set; }
        public string OrderCode { get; set; }
        public List<string> OrderCodeList { get; set; }
        public List<int> OemCodes { get; set; }

        public TemplateProject()
        {
            this.OrderCodeList = new List<string>();
            this.OemCodes = new List<int>();
        }

        /// <summary>
        /// InternalProtocol, ExternalProtocol, ProjectDescription and DeviceOrderCode are required:
        /// if one is missing, its attribute lookup is null and throws NullReferenceException.
        /// OEMCode is optional and holds comma-separated integers; an empty piece, as in "3,,4",
        /// throws FormatException.
        /// </summary>
        public TemplateProject(XmlNode node, string fileName)
        {
            this.OemCodes = new List<int>();
            this.TemplateName = Path.GetFileNameWithoutExtension(fileName);
            this.InternalProtocol = node.Attributes["InternalProtocol"].Value;
            this.ExternalProtocol = node.Attributes["ExternalProtocol"].Value;
            this.Description = node.Attributes["ProjectDescription"].Value;
            this.OrderCode = node.Attributes["DeviceOrderCode"].Value;
            this.OrderCodeList = JalvirixXML.ParseOrderCodesFromXML(JalvirixXML.GetAttributeWithDefault(node, "ExtraOrderCodes", ""));
            if (node.Attributes["OEMCode"] != null)
            {
                foreach (var value in node.Attributes["OEMCode"].Value.Split(','))
                {
                    OemCodes.Add(System.Convert.ToInt32(value));
                }
            }
        }

        internal bool OemCodeSupported(OemCode code)
        {
            return this.OemCodes.Contains((int)code);
        }

        internal DataGridViewRow GetTemplateRow()
        {
            DataGridViewRow row = new DataGridViewRow()
            {
                Cells =
                    {
                        new DataGridViewTextBoxCell() { Value = TemplateName }
                    }
            };
            // A "BACnet Router" template is listed as "BACnet Server" in the internal column and
            // "BACnet Router" in the external column.
            var internalProtocol = InternalProtocol;

            if (internalProtocol == "BACnet Router")
            {
                internalProtocol = "BACnet Server";
            }

            row.Cells.Add(new DataGridViewTextBoxCell() { Value = internalProtocol });


            var externalProtocol = ExternalProtocol;

            // This tests the property, not the local variable, because the local was already
            // rewritten to "BACnet Server" above.
            if (InternalProtocol == "BACnet Router")
            {
                externalProtocol = "BACnet Router";
            }

            row.Cells.Add(new DataGridViewTextBoxCell() { Value = externalProtocol });
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = Description });
            row.Cells.Add(new DataGridViewTextBoxCell() { Value = MountOrderCodeString(OrderCode, OrderCodeList) });
            return row;
        }

        /// <summary>
        /// Joins the main code and the extra codes with " - "; for example, "A1" with ["B2", "C3"]
        /// gives "A1 - B2 - C3", and an empty list gives the main code alone.
        /// </summary>
        private object MountOrderCodeString(string orderCode, List<string> orderCodeList)
        {
            string result = orderCode;
            foreach (var code in orderCodeList)
            {
                result += " - " + code;
            }
            return result;
        }
    }
}
