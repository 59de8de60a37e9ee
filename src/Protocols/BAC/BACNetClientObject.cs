/*
 * Describes one BACnet object tied to a device, loaded from an XML node or copied from another
 * instance. The XML constructor reads the config and external indexes, the filter and operation
 * conversion lists, the device index, the BACnet type and instance, the virtual flags and the
 * active flag. It then derives ObjectId from the type and instance. The parameterless constructor
 * only creates empty conversion lists.
 */
using System;
using System.Collections.Generic;
using System.Xml;


namespace QuameTix.Protocols.BAC
{
    public class BACNetClientObject
    {
        #region Class properties
        public BacnetType Type { get; set; }
        public int DeviceIndex { get; set; }
        public int BacInstance { get; set; }
        public int Param { get; set; }
        public bool Enabled { get; set; }
        public int ObjectId { get; set; }
        public string Description { get; set; }
        public int ExternalID { get; set; }
        public short ConfigID { get; set; }
        public List<ConversionId> OperationIDs { get; set; }
        public List<ConversionId> FilterIDs { get; set; }
        public short ConversionId { get; set; }
        public bool IsVirtual { get; set; }
        public bool IsFixed { get; set; }
        public bool IsGeneral { get; set; }
        #endregion

        #region Constructors
        /// <summary>
        /// OperationIDs and FilterIDs are assigned by reference, so the copy and the source share
        /// the same two lists and a change through one shows in the other.
        /// </summary>
        public BACNetClientObject(BACNetClientObject baseObject)
        {
            Enabled = baseObject.Enabled;
            BacInstance = baseObject.BacInstance;
            ConfigID = baseObject.ConfigID;
            ConversionId = baseObject.ConversionId;
            Description = baseObject.Description;
            DeviceIndex = baseObject.DeviceIndex;
            ExternalID = baseObject.ExternalID;
            FilterIDs = baseObject.FilterIDs;
            IsFixed = baseObject.IsFixed;
            IsGeneral = baseObject.IsGeneral;
            IsVirtual = baseObject.IsVirtual;
            ObjectId = baseObject.ObjectId;
            OperationIDs = baseObject.OperationIDs;
            Param = baseObject.Param;
            Type = baseObject.Type;
        }
        public BACNetClientObject()
        {
            OperationIDs = new List<ConversionId>();
            FilterIDs = new List<ConversionId>();
        }
        public BACNetClientObject(XmlNode objectNode)
        {
            // Every child element read here except Virtual must exist; a missing one makes
            // SelectSingleNode return null and the constructor throw.
            ConfigID = Convert.ToInt16(objectNode.SelectSingleNode("idxConfig").InnerText);
            // Parsed as Int32 to match the int property.
            ExternalID = Convert.ToInt32(objectNode.SelectSingleNode("idxExternal").InnerText);
            FilterIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxFilters").InnerText);
            OperationIDs = JalvirixConversion.ParseConversionIDs(objectNode.SelectSingleNode("IdxOperations").InnerText);

            // Always 255 on this path; the node supplies no value for it.
            ConversionId = 255;
            // Read as Int16 before widening to int, so values outside the short range throw
            // OverflowException.
            DeviceIndex = Convert.ToInt16(objectNode.SelectSingleNode("DeviceIndex").InnerText);
            // The integer is cast to BacnetType without checking that it names a defined member.
            Type = (BacnetType)Convert.ToInt32(objectNode.SelectSingleNode("BACType").InnerText);
            BacInstance = Convert.ToInt32(objectNode.SelectSingleNode("BACInstance").InnerText);
            ObjectId = JalvirixBACnet.GetObjectID(Type, BacInstance);
            
            // Virtual is optional. When it is present, its Status and Fixed attributes must be
            // present too. General may be missing, and IsGeneral then stays false.
            XmlNode virtualNode = objectNode.SelectSingleNode("Virtual");

            if (virtualNode != null)
            {
                IsVirtual = Convert.ToBoolean(virtualNode.Attributes["Status"].Value);
                IsFixed = Convert.ToBoolean(virtualNode.Attributes["Fixed"].Value);

                if(virtualNode.Attributes["General"] != null)
                {
                    IsGeneral = Convert.ToBoolean(virtualNode.Attributes["General"].Value);
                }
            }
            else
            {
                // IsGeneral is not touched on this path and keeps its default false.
                IsVirtual = false;
                IsFixed = false;
            }

            Enabled = Convert.ToBoolean(objectNode.SelectSingleNode("Active").InnerText);
        }
        #endregion
    }
}
