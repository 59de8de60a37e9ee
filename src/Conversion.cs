/*
 * Holds the data records for value conversions: a Conversion carries a type and four float
 * parameters, a ConversionId points at a conversion by a short index with an inversion flag, and a
 * ConversionObject groups lists of such ids for filters and operations. ConversionV4 pairs a
 * configuration id with one Conversion, and RemapLut holds a lookup table as lists of input and
 * output floats. Only Conversion and ConversionId have behaviour, and it is limited to copying.
 */
using System.Windows.Forms;
using QuameTix.Enums;
using System.Collections.Generic;

namespace QuameTix
{
    public class Conversion
    {
        public string Description { get; set; }
        public int Index { get; set; }
        public ConversionType Type { get; set; }
        public float Param1 { get; set; }
        public float Param2 { get; set; }
        public float Param3 { get; set; }
        public float Param4 { get; set; }

        public bool IsLastConversion { get; set; }

        public Conversion(Conversion baseObj)
        {
            CopyFrom(baseObj);
        }

        public Conversion()
        {
        }

        /// <summary>
        /// Copies every property one by one; all are value types or strings, so the copy shares no
        /// mutable state with baseObject. A null baseObject throws NullReferenceException.
        /// </summary>
        public void CopyFrom(Conversion baseObject)
        {
            Description = baseObject.Description;
            Index = baseObject.Index;
            Type = baseObject.Type;
            Param1 = baseObject.Param1;
            Param2 = baseObject.Param2;
            Param3 = baseObject.Param3;
            Param4 = baseObject.Param4;
            IsLastConversion = baseObject.IsLastConversion;
        }
    }

    public class ConversionId
    {
        public short ConversionIndex { get; set; }
        public bool IsInverted { get; set; }

        /// <summary>
        /// Despite its name, this returns a new, separate ConversionId with the same index and
        /// flag, and leaves this object unchanged.
        /// </summary>
        public ConversionId CopyTo()
        {
            return new ConversionId() { ConversionIndex = this.ConversionIndex, IsInverted = this.IsInverted };
        }

        public void CopyFrom(ConversionId baseObject)
        {
            this.ConversionIndex = baseObject.ConversionIndex;
            this.IsInverted = baseObject.IsInverted;
        }

        public ConversionId(ConversionId baseObject)
        {
            CopyFrom(baseObject);
        }

        public ConversionId()
        {
        }
    }

    public class ConversionObject
    {
        public string typeDescriptor;
        public ConvReadWrite rwMode;
        public List<ConversionId> filterIDs;
        public List<ConversionId> operationIDs;
    }

    public class ConversionV4
    {
        public int ConfigID { get; set; }
        public Conversion Conversion { get; set; }

        public ConversionV4() { }
    }

    public class RemapLut
    {
        public int index;
        public int numberOfElements;
        public float defaultInput;
        public float invDefault;
        public List<float> inputValues;
        public List<float> outputValues;
    }
}
