/*
 * Holds a named, indexed pair of texts for the active and inactive states, either built empty or
 * copied property by property.
 */
namespace QuameTix.Protocols.BAC
{
    public class BinaryStatesConfigObject
    {
        public string Name { get; set; }

        public int Index { get; set; }

        public string ActiveText { get; set; }

        public string InactiveText { get; set; }

        public BinaryStatesConfigObject(BinaryStatesConfigObject baseObject)
        {
            ActiveText = baseObject.ActiveText;
            InactiveText = baseObject.InactiveText;
            Index = baseObject.Index;
            Name = baseObject.Name;
        }

        public BinaryStatesConfigObject()
        {
            
        }
    }
}
