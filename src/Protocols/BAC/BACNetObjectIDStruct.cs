/*
 * Carries one pair of identifiers, `objectID` and `externalID`, with two flags. `CopyTo` builds a
 * new instance from this one, while `CopyFrom` and the copy constructor fill this instance from
 * another.
 */
namespace QuameTix.Protocols.BAC
{
    public class BACNetObjectIDStruct
    {
        public int objectID;
        public int externalID;
        public bool isVirtual;
        public bool isGeneral;
        /// <summary>
        /// Returns a new object despite the name. All four fields are value types, so later edits
        /// to either object do not affect the other.
        /// </summary>
        public BACNetObjectIDStruct CopyTo()
        {
            return new BACNetObjectIDStruct()
            {
                objectID = objectID,
                isVirtual = isVirtual,
                isGeneral = isGeneral,
                externalID = externalID
            };
        }

        public void CopyFrom(BACNetObjectIDStruct baseObject)
        {
            externalID = baseObject.externalID;
            isGeneral = baseObject.isGeneral;
            isVirtual = baseObject.isVirtual;
            objectID = baseObject.objectID;
        }
        public BACNetObjectIDStruct()
        {
        }
        public BACNetObjectIDStruct(BACNetObjectIDStruct baseObject)
        {
            CopyFrom(baseObject);
        }
    }
}
