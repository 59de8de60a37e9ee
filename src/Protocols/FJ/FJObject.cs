using System.Xml;

namespace QuameTix.Protocols.FJ
{
    /// <summary>
    /// One signal of an air unit of the Fujitsu VRF bus.
    /// </summary>
    public class FJObject : AcObject
    {
        public FJObject()
        {
        }

        public FJObject(FJObject baseObject) : base(baseObject)
        {
        }

        public FJObject(XmlNode objectNode) : base(objectNode)
        {
        }
    }
}
