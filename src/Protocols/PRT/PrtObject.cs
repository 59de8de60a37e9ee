/*
 * Holds one PRT signal's settings and its computed blob positions as public fields. Offsets are -1
 * until CalculateOffsets sets them, and in that layout only 1 bit signals get a bit offset other
 * than -1. Copies made through CopyTo, CopyFrom or the copy constructor take every field but share
 * the operationIDs and filterIDs lists with their source.
 */
using System;
using System.Collections.Generic;

namespace QuameTix.Protocols.PRT
{
    public class PrtObject
    {
        /* Externally assigned ID: constant through sessions, Offsets */
        public Int16 externalID;

        /* Internally assigned ID: constant through sessions*/
        public Int16 configID;

        /// <summary>
        /// These list references are shared by every copy, so renumbering an entry through one
        /// object changes it in all copies too.
        /// </summary>
        public List<ConversionId> operationIDs, filterIDs;
        public Int16 conversionID;
        public Boolean useLinkTables;

        /* Is the object active? Does it use PROFINET */
        public Boolean isEnabled;

        /// <summary>
        /// Only ABP_FLOAT, ABP_UINT16 and ABP_BIT1 take space in the offset layout; other types
        /// keep -1 offsets.
        /// </summary>
        public AbDataType dataType;
        public PrtDirection direction;

        /// <summary>
        /// Only signals that are both cyclic and enabled are given offsets by CalculateOffsets.
        /// </summary>
        public Boolean isCyclic;
        public int inputByteOffset; // -1 if not used
        public int inputBitOffset; // Always -1 if dataType != Boolean_1bit AND -1 if not used
        public int outputByteOffset; // -1 if not used
        public int outputBitOffset; // Always -1 if dataType != Boolean_1bit AND -1 if not used

        public String name;

        public Boolean useMinValue;
        public Boolean useMaxValue;
        public Boolean useDefValue;

        public float defValue;
        public float minValue;
        public float maxValue;

        public Boolean isVirtual;
        public Boolean isGeneral;
        public Boolean isFixed;

        /// <summary>
        /// Returns a new object with every field copied; both conversion lists are shared, not
        /// duplicated.
        /// </summary>
        public PrtObject CopyTo()
        {
            return new PrtObject()
            {
                useMinValue = this.useMinValue,
                useMaxValue = this.useMaxValue,
                useLinkTables = this.useLinkTables,
                useDefValue = this.useDefValue,
                outputByteOffset = this.outputByteOffset,
                outputBitOffset = this.outputBitOffset,
                operationIDs = this.operationIDs,
                name = this.name,
                configID = this.configID,
                conversionID = this.conversionID,
                dataType = this.dataType,
                defValue = this.defValue,
                direction = this.direction,
                externalID = this.externalID,
                filterIDs = this.filterIDs,
                inputBitOffset = this.inputBitOffset,
                inputByteOffset = this.inputByteOffset,
                isCyclic = this.isCyclic,
                isEnabled = this.isEnabled,
                isFixed = this.isFixed,
                isGeneral = this.isGeneral,
                isVirtual = this.isVirtual,
                maxValue = this.maxValue,
                minValue = this.minValue,
            };
        }


        /// <summary>
        /// Overwrites every field of this object with the values of baseObject, sharing its
        /// conversion lists.
        /// </summary>
        public void CopyFrom(PrtObject baseObject)
        {
            this.configID = baseObject.configID;
            this.conversionID = baseObject.conversionID;
            this.dataType = baseObject.dataType;
            this.defValue = baseObject.defValue;
            this.direction = baseObject.direction;
            this.externalID = baseObject.externalID;
            this.filterIDs = baseObject.filterIDs;
            this.inputBitOffset = baseObject.inputBitOffset;
            this.inputByteOffset = baseObject.inputByteOffset;
            this.isCyclic = baseObject.isCyclic;
            this.isEnabled = baseObject.isEnabled;
            this.isFixed = baseObject.isFixed;
            this.isGeneral = baseObject.isGeneral;
            this.isVirtual = baseObject.isVirtual;
            this.maxValue = baseObject.maxValue;
            this.minValue = baseObject.minValue;
            this.name = baseObject.name;
            this.operationIDs = baseObject.operationIDs;
            this.outputBitOffset = baseObject.outputBitOffset;
            this.outputByteOffset = baseObject.outputByteOffset;
            this.useDefValue = baseObject.useDefValue;
            this.useLinkTables = baseObject.useLinkTables;
            this.useMaxValue = baseObject.useMaxValue;
            this.useMinValue = baseObject.useMinValue;
        }

        /// <summary>
        /// The layout code uses this to make replacement entries instead of changing list items in
        /// place.
        /// </summary>
        public PrtObject(PrtObject baseObject) => this.CopyFrom(baseObject);
        public PrtObject() { }
    }
}
