using System.Xml;

namespace QuameTix.Protocols.PA
{
    /// <summary>
    /// One signal of a unit of the Panasonic bus.
    /// </summary>
    public class PAObject : AcObject
    {
        public PAObject()
        {
        }

        public PAObject(PAObject baseObject) : base(baseObject)
        {
        }

        public PAObject(XmlNode objectNode) : base(objectNode)
        {
        }
    }
}
