/*
 * Holds a named, indexed set of state texts with a count, either built empty or copied from
 * another instance.
 */
using System.Collections.Generic;

namespace QuameTix.Protocols.BAC
{
    public class MultiStatesConfigObject
    {
        public string Name { get; set; }

        public int Index { get; set; }

        public int ElementsCount { get; set; }

        public List<string> TextsList { get; set; }

        /// <summary>
        /// TextsList is shared with baseObject, not duplicated. ElementsCount is copied separately,
        /// and nothing here keeps it equal to TextsList.Count.
        /// </summary>
        public MultiStatesConfigObject(MultiStatesConfigObject baseObject)
        {
            Index = baseObject.Index;
            Name = baseObject.Name;
            ElementsCount = baseObject.ElementsCount;
            TextsList = baseObject.TextsList;
        }

        public MultiStatesConfigObject()
        {
            
        }
    }
}
