/*
 * Describes one named state map: an index, an element count, a default state and a list of values.
 * `CopyTo`, `CopyFrom` and the copy constructor duplicate these fields.
 */
using System.Collections.Generic;

namespace QuameTix.Protocols.BAC
{
    public class BACnetMAPState
    {
        public string name;
        public int index;
        /// <summary>
        /// This count is set on its own and is never checked against `values.Count` here.
        /// </summary>
        public int numberOfElements;
        public int defaultState;
        public List<int> values;

        /// <summary>
        /// The new object shares the same `values` list rather than a duplicate. Adding or removing
        /// an entry through either object changes both.
        /// </summary>
        public BACnetMAPState CopyTo()
        {
            return new BACnetMAPState()
            {
                values = values,
                numberOfElements = numberOfElements,
                defaultState = defaultState,
                index = index,
                name = name
            };

        }
        public void CopyFrom(BACnetMAPState baseObject)
        {
            name = baseObject.name;
            index = baseObject.index;
            defaultState = baseObject.defaultState;
            numberOfElements = baseObject.numberOfElements;
            values = baseObject.values;
        }

        public BACnetMAPState(BACnetMAPState baseObject)
        {
            CopyFrom(baseObject);
        }

        public BACnetMAPState()
        {
        }
    }
}
