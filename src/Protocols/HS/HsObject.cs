using System.Xml;

namespace QuameTix.Protocols.HS
{
    /// <summary>
    /// One signal of a unit of the Hisense or Hitachi bus.
    /// </summary>
    public class HsObject : AcObject
    {
        public HsObject()
        {
        }

        public HsObject(HsObject baseObject) : base(baseObject)
        {
        }

        public HsObject(XmlNode objectNode) : base(objectNode)
        {
        }
    }
}
