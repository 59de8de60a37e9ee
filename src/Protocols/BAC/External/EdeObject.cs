/*
 * Holds one object row read from an EDE file: its name, owning device index, BACnet type and
 * instance. The copy constructor copies all four properties into a new object.
 */
using System;
using QuameTix.JalvirixUtils;
using QuameTix.Protocols.BAC.External;


namespace QuameTix.Protocols.BAC.External
{
    public class EdeObject
    {
        public string Name { get; set; }
        public int DeviceIndex { get; set; }
        public BacnetType Type { get; set; }
        public int Instance { get; set; }

        public EdeObject()
        {
        }

        public EdeObject(EdeObject baseObject)
        {
            Name = baseObject.Name;
            DeviceIndex = baseObject.DeviceIndex;
            Type = baseObject.Type;
            Instance = baseObject.Instance;          
        }
    }
}
