/*
 * Keeps a units index with its description and copies both fields between instances.
 */
namespace QuameTix.Protocols.BAC
{
    public class BACUnits
    {
        public int index;
        public string description;
        /// <summary>
        /// Returns a new instance holding this one's two values and leaves this instance unchanged.
        /// </summary>
        public BACUnits CopyTo()
        {
            return new BACUnits(this);
        }

        public void CopyFrom(BACUnits baseObject)
        {
            description = baseObject.description;
            index = baseObject.index;
        }

        public BACUnits(BACUnits baseObject)
        {
            CopyFrom(baseObject);
        }

        public BACUnits()
        {
        }
    }
}
