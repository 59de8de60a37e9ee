/*
 * Helpers for the PRT signal table and its cyclic data layout. The combo fillers and string
 * converters write and parse "number: text" item strings, with "-" standing for no value.
 * CreateSignalViewerLineNoPrefix checks a typed value against the signal's data type and turns it
 * into a "register=value;" line, showing a message box when the value is invalid. CalculateOffsets
 * gives each enabled cyclic signal a byte and bit position in the input or output blob under the
 * chosen alignment. It works on copies of the signals and writes them back into the caller's list
 * by configID; GsdCreator later reads these offsets.
 */
using MetroFramework;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace QuameTix.Protocols.PRT
{
    static class JalvirixPrt
    {
        /// <summary>
        /// The cell is changed in place and also returned, and existing items are kept.
        /// GetIndexFromString turns a chosen item back into its leading number; for example, "18:
        /// Floating point/real number" gives 18.
        /// </summary>
        public static DataGridViewComboBoxCell AddPRTTypesToCombo(DataGridViewComboBoxCell cellCombo)
        {
            cellCombo.Items.Add("5: Unsigned 16 bit integer");
            cellCombo.Items.Add("18: Floating point/real number");
            cellCombo.Items.Add("65: 1 bit boolean");
            return cellCombo;
        }

        /// <summary>
        /// Items are built by ConvertDirectionToString so that GetIndexFromDirectionString can map
        /// the selected text back exactly.
        /// </summary>
        public static DataGridViewComboBoxCell AddPRTDirectionToCombo(DataGridViewComboBoxCell cellCombo)
        {
            cellCombo.Items.Add(ConvertDirectionToString(PrtDirection.INPUT));
            cellCombo.Items.Add(ConvertDirectionToString(PrtDirection.OUTPUT));
            return cellCombo;
        }
        /// <summary>
        /// Any value other than the two directions gives "-".
        /// </summary>
        public static string ConvertDirectionToString(PrtDirection direction)
        {
            switch (direction)
            {
                case PrtDirection.INPUT:
                    return "0: Input";
                case PrtDirection.OUTPUT:
                    return "1: Output";
                default:
                    return "-";
            }
        }
        /// <summary>
        /// Only exact matches of the two direction strings are accepted; "-", any other text and
        /// null all give null.
        /// </summary>
        internal static PrtDirection? GetIndexFromDirectionString(String value)
        {
            switch (value)
            {
                case "0: Input":
                    return PrtDirection.INPUT;
                case "1: Output":
                    return PrtDirection.OUTPUT;
                default:
                    return null;
            }
        }
        /// <summary>
        /// Gives the access label: "R" for input; "RW" for cyclic output and "W" for other output;
        /// "-" for anything else.
        /// </summary>
        internal static object GetDirectionString(PrtDirection direction, bool isCyclic)
        {
            switch (direction)
            {
                case PrtDirection.INPUT:
                    return "R";
                case PrtDirection.OUTPUT:
                    if (isCyclic)
                    {
                        return "RW";
                    }
                    else
                    {
                        return "W";
                    }
                default:
                    return "-";
            }
        }

        /// <summary>
        /// The row index becomes an 8 digit uppercase hex register id; row 26, for example, gives
        /// "0000001A". Any exception, including one from the message box call, ends in an empty
        /// string.
        /// </summary>
        public static string CreateSignalViewerLineNoPrefix(PrtObject prtObject, int rowIndex, string valueString)
        {
            try
            {
                return GetProfinetValueLine(rowIndex.ToString("X").PadLeft(8, '0'), prtObject.dataType, valueString);
            }
            catch { return ""; }

        }

        /// <summary>
        /// Builds "id=value;", for example "0000001A=3.5;". An invalid value shows a message box
        /// and returns an empty string. A data type without a case returns an empty string with no
        /// message.
        /// </summary>
        private static string GetProfinetValueLine(string regID, AbDataType dataType, string valueString)
        {
            string returnedString = "";
            switch (dataType)

            {
                case AbDataType.ABP_FLOAT:
                    float resultFloat;
                    // The text is parsed with the current culture but written with the invariant
                    // one, so under a comma-decimal culture "3,5" is accepted and written as 3.5.
                    if (!float.TryParse(valueString, out resultFloat))
                    {
                        // The message box is owned by the first open form; with no form open the
                        // call throws, and the caller's catch returns an empty string.
                        MetroMessageBox.Show(Application.OpenForms[0], "Invalid value for this dataType", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        return "";
                    }
                    returnedString = regID + "=" + resultFloat.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
                break;
                case AbDataType.ABP_UINT16:
                    ushort resultInt;
                    // Only whole numbers from 0 to 65535 pass; a negative, decimal or larger value
                    // fails.
                    if (!ushort.TryParse(valueString, out resultInt))
                    {
                            MetroMessageBox.Show(Application.OpenForms[0], "Invalid value for this dataType", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return "";
                    }
                    returnedString = regID  + "=" + resultInt.ToString() + ";";
                break;
                case AbDataType.ABP_BIT1:
                    int resultBool;
                        // A boolean must be typed as the integer 0 or 1; "true" or 2 are rejected.
                        if ((!int.TryParse(valueString, out resultBool)) || resultBool < 0 || resultBool > 1)
                    {
                            MetroMessageBox.Show(Application.OpenForms[0], "Invalid value for this dataType", "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return "";
                    }
                    returnedString =regID + "=" + resultBool.ToString() + ";";
                    break;
            }

            return returnedString;
        }


        /// <summary>
        /// Function to update the value of the conversion index (filters or operations) that match with the index received
        /// </summary>
        /// <param name="oldIndex">The indexed it wants to be changing</param>
        /// <param name="newIndex">The new value of the index</param>
        /// <param name="tempPRTObjects">The temporal PRTObjects</param>
        /// <param name="changedObjects">The list of changes to know which ones are modified.</param>
        internal static void UpdateConversionIdxObjects(int oldIndex, int newIndex, List<PrtObject> tempPRTObjects, List<int> changedObjects, bool isFilter)
        {
            for (int i = 0; i < tempPRTObjects.Count; i++)
            {
                // Objects already listed in changedObjects are skipped, so across calls sharing
                // that list an object is renumbered at most once. For example, renumbering 2 to 3
                // and then 3 to 4 leaves an object that had 2 at 3.
                if (!changedObjects.Contains(tempPRTObjects[i].configID))
                {
                    if (isFilter) //Go for filter
                    {
                        for (int j = 0; j < tempPRTObjects[i].filterIDs.Count; j++)
                        {
                            if (tempPRTObjects[i].filterIDs[j].ConversionIndex == oldIndex)
                            {
                                // The entry is read, changed and written back into the list so
                                // that the list holds the new index; newIndex is narrowed to
                                // Int16.
                                ConversionId tempConv = tempPRTObjects[i].filterIDs[j];
                                tempConv.ConversionIndex = (Int16)newIndex;
                                tempPRTObjects[i].filterIDs[j] = tempConv;
                                // The configID is added once for each matching entry, so it can
                                // appear more than once. The skip check runs only before the loop,
                                // so every matching entry of this object is still changed in this
                                // call.
                                changedObjects.Add(tempPRTObjects[i].configID);
                            }
                        }
                    }
                    else //go for Operation
                    {
                        for (int j = 0; j < tempPRTObjects[i].operationIDs.Count; j++)
                        {
                            if (tempPRTObjects[i].operationIDs[j].ConversionIndex == oldIndex)
                            {
                                ConversionId tempConv = tempPRTObjects[i].operationIDs[j];
                                tempConv.ConversionIndex = (Int16)newIndex;
                                tempPRTObjects[i].operationIDs[j] = tempConv;
                                changedObjects.Add(tempPRTObjects[i].configID);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get index from string with format X:[...]
        /// </summary>
        internal static Int16 GetIndexFromString(String s)
        {
            try
            {
                // "-" is the text GetStringFromValue writes for -1, so the two methods round-trip
                // the empty value.
                if (s == "-")
                {
                    return -1;
                }
                else
                {
                    // Takes the text before the first colon: "5: Unsigned 16 bit integer" gives 5,
                    // and text with no colon is parsed whole.
                    return Convert.ToInt16(s.Split(new Char[] { ':' })[0]);
                }
            }
            catch (Exception e)
            {
                // Null input, a non-numeric prefix or a value outside the Int16 range ends here,
                // so -1 is returned both for "-" and for bad input.
                JalvirixLog.WriteError("Unable to GetIndexFromString: " + e.Message);
                return -1;
            }
        }

        /// <summary>
        /// Pass integer value to string but in the conversions box pending of the -1 value
        /// </summary>
        /// <param name="integerValue"></param>
        /// <returns></returns>
        internal static String GetStringFromValue(Int32 integerValue)
        {
            // Only -1 becomes "-"; every other value, including other negatives, is written as a
            // plain decimal.
            if (integerValue == -1)
            {
                return "-";
            }
            else
            {
                return integerValue.ToString();
            }
        }

        /// <summary>
        /// Calculates all possible offset given a list of prt objects. After executing this method every object with offset -1 means they are NOT USED.
        /// </summary>
        /// <param name="prtObjectsList">A reference to the complete prt objects list (it will be updated after finishing)</param>
        /// <param name="sortMode">The sorting to offsetize (Byte/16 bit/32 bit alignments).</param>
        /// <param name="inputBlob">Returns the size of the input blob (in bytes).</param>
        /// <param name="outputBlob">Returns the size of the output blob (in bytes).</param>
        public static void CalculateOffsets(List<PrtObject> prtObjectsList, PrtOffsetMode sortMode, out int inputBlob, out int outputBlob)
        {
            // Both sizes start at 0, so a failure before the layout runs reports empty blobs.
            inputBlob = 0;
            outputBlob = 0;
            try {
                // Initialize all objects' offsets to -1
                RestoreOffsets(prtObjectsList);

                int currIdx = -1;

                // Calculate input offsets
                List<PrtObject> tmpInputObjects = prtObjectsList.FindAll(x =>
                    x.isCyclic&&
                    x.isEnabled &&
                    x.direction == PrtDirection.INPUT);

                UpdateInputOffsets(tmpInputObjects, sortMode, out inputBlob);

                // Update objects with newly calculated offsets
                for (int i = 0; i<tmpInputObjects.Count; i++)
                {
                    // The update methods put new objects into the temporary list, so this
                    // write-back by configID is what brings the offsets into the caller's list.
                    // With duplicate configIDs, only the first matching slot is replaced.
                    if ((currIdx = prtObjectsList.FindIndex(x => x.configID == tmpInputObjects[i].configID)) != -1)
                    {
                        prtObjectsList[currIdx] = tmpInputObjects[i];
                    }
                }

                currIdx = -1;

                // Calculate output offsets
                List<PrtObject> tmpOutputObjects = prtObjectsList.Where(x => 
                    x.isCyclic &&
                    x.isEnabled &&
                    x.direction == PrtDirection.OUTPUT).ToList();

                // Outputs are laid out in their own blob, again from byte 0, independent of the
                // input layout.
                UpdateOutputOffsets(tmpOutputObjects, sortMode, out outputBlob);

                // Update objects with newly calculated offsets
                for (int i = 0; i < tmpOutputObjects.Count; i++)
                {
                    if ((currIdx = prtObjectsList.FindIndex(x => x.configID == tmpOutputObjects[i].configID)) != -1)
                    {
                        prtObjectsList[currIdx] = tmpOutputObjects[i];
                    }
                }
            } catch (Exception ex)
            {
                // After an exception the caller's list may be partly updated, and inputBlob may
                // already hold its computed size while outputBlob stays 0.
                JalvirixLog.WriteError("Unable to CalculateOffsets: ", ex);
                return;
            }
        }

        /// <summary>
        /// Replaces each entry with a copy holding -1 offsets rather than editing it, so objects
        /// referenced elsewhere keep their old values. Signals that are disabled or not cyclic keep
        /// these -1 offsets.
        /// </summary>
        private static void RestoreOffsets(List<PrtObject> prtObjectsList)
        {
            for(int i = 0; i<prtObjectsList.Count; i++)
            {
                PrtObject tmpObj = new PrtObject(prtObjectsList[i]);
                tmpObj.outputByteOffset =  -1;
                tmpObj.outputBitOffset = -1;
                tmpObj.inputByteOffset = -1;
                tmpObj.inputBitOffset = -1;

                prtObjectsList[i] = tmpObj;
            }
        }

        /// <summary>
        /// Walks the signals in order. byteCounter is the next free byte, bitCounter is the next
        /// bit in the open byte, and isBitHost tells whether a byte of bits is still open.
        /// </summary>
        private static void UpdateInputOffsets(List<PrtObject> prtObjectsList, PrtOffsetMode sortMode, out int blobSize)
        {
            int byteCounter = 0;
            int bitCounter = 0;

            blobSize = 0;

            bool isBitHost = false;

            for(int i = 0; i < prtObjectsList.Count; i++)
            {
                // A data type without a case gets no offset, stays at -1 and takes no space in the
                // blob.
                switch(prtObjectsList[i].dataType)
                {
                    case AbDataType.ABP_FLOAT:


                        // An open byte of bits, or a misaligned counter, moves the signal to the
                        // next aligned byte; the increment always advances at least one byte,
                        // which closes the bit byte. For example, in ALIGNMENT_32 mode two bits
                        // sit in byte 0, then a float moves from 0 to 4, fills bytes 4 to 7 and
                        // leaves the counter at 8.
                        if (isBitHost || !ValidAlignment(byteCounter, sortMode))
                        {
                            byteCounter = IncrementByteCounterWithAlignment(byteCounter, sortMode);
                        }

                        PrtObject tmpFloat = new PrtObject(prtObjectsList[i]);
                        tmpFloat.inputByteOffset = byteCounter;
                        tmpFloat.inputBitOffset = -1; // Not bit type object
                        prtObjectsList[i] = tmpFloat;

                        byteCounter += 4;

                        isBitHost = false;
                        bitCounter = 0; // Reset bit counter

                        break;
                    case AbDataType.ABP_UINT16:

                        if (isBitHost || !ValidAlignment(byteCounter, sortMode))
                        {
                            byteCounter = IncrementByteCounterWithAlignment(byteCounter, sortMode);
                        }

                        PrtObject tmpU16 = new PrtObject(prtObjectsList[i]);
                        tmpU16.inputByteOffset = byteCounter;
                        tmpU16.inputBitOffset = -1; // Not bit type object
                        prtObjectsList[i] = tmpU16;

                        // Increment offset depending if alignment is times 4 or times 2
                        if (sortMode == PrtOffsetMode.ALIGNMENT_32)
                        {
                            byteCounter += 4;
                        }
                        else
                        {
                            byteCounter += 2;
                        }

                        isBitHost = false;
                        bitCounter = 0; // Reset bit counter

                        break;
                    case AbDataType.ABP_BIT1:

                        PrtObject tmpObj = new PrtObject(prtObjectsList[i]);

                        // Bits never check alignment: a bit either continues the open byte or
                        // starts a new byte at bit 0 at the current counter.
                        if (isBitHost)
                        {
                            tmpObj.inputBitOffset = bitCounter;
                        }
                        else
                        {
                            bitCounter = 0;
                            tmpObj.inputBitOffset = bitCounter;
                        }

                        tmpObj.inputByteOffset = byteCounter;
                        prtObjectsList[i] = tmpObj;

                        bitCounter++;

                        // The eighth bit (bit 7) closes the byte. Nine bits, for example, fill
                        // byte 0 and put the ninth at bit 0 of byte 1.
                        if (bitCounter > 7)
                        {
                            isBitHost = false;
                            byteCounter++; // 1 byte increment
                            bitCounter = 0; // Reset bit counter
                        } else
                        {
                            // This will be the host for other bits
                            isBitHost = true;
                        }

                        break;
                }
            }

            // At the end of the process our counter, with the byte of the last bits when it is
            // still open, is the exact size of the blob
            blobSize = isBitHost ? byteCounter + 1 : byteCounter;
        }

        /// <summary>
        /// Tells whether byteCounter may start a multi-byte item in the given mode; an unknown mode
        /// gives false.
        /// </summary>
        private static bool ValidAlignment(int byteCounter, PrtOffsetMode alignment)
        {
            switch (alignment)
            {
                // 1 byte counter is always valid in this mode
                case PrtOffsetMode.NOT_ALIGNMENT:
                    return true;

                // Offset is valid whenever byteCounter is multiple of 2
                case PrtOffsetMode.ALIGNMENT_16:
                    if (byteCounter % 2 == 0)
                        return true;
                    else
                        return false;

                // Offset is valid whenever byteCounter is multiple of 4
                case PrtOffsetMode.ALIGNMENT_32:
                    if (byteCounter % 4 == 0)
                        return true;
                    else
                        return false;

                // Error case
                default:
                    return false;
            }
        }

        /// <summary>
        /// Returns the next aligned offset that is strictly greater than the counter. In
        /// ALIGNMENT_16 mode, 3 gives 4 and 4 gives 6; in ALIGNMENT_32 mode, 5 gives 8;
        /// NOT_ALIGNMENT just adds 1. An unknown mode returns the counter unchanged.
        /// </summary>
        private static int IncrementByteCounterWithAlignment(int byteCounter, PrtOffsetMode alignMode)
        {
            switch (alignMode)
            {
                // 1 byte counter is always valid in this mode
                case PrtOffsetMode.NOT_ALIGNMENT:
                    byteCounter++;
                    break;

                // Offset is valid whenever byteCounter is multiple of 2
                case PrtOffsetMode.ALIGNMENT_16:
                    byteCounter++;

                    while (!ValidAlignment(byteCounter, alignMode))
                    {
                        byteCounter++;
                    }

                    break;

                // Offset is valid whenever byteCounter is multiple of 4
                case PrtOffsetMode.ALIGNMENT_32:
                    byteCounter++;

                    while (!ValidAlignment(byteCounter, alignMode))
                    {
                        byteCounter++;
                    }

                    break;
            }

            return byteCounter;
        }

        /// <summary>
        /// Follows the same layout rules as UpdateInputOffsets but writes the output offset fields.
        /// </summary>
        private static void UpdateOutputOffsets(List<PrtObject> prtObjectsList, PrtOffsetMode sortMode, out int blobSize)
        {
            int byteCounter = 0;
            int bitCounter = 0;

            blobSize = 0;

            bool isBitHost = false;

            for (int i = 0; i < prtObjectsList.Count; i++)
            {
                switch (prtObjectsList[i].dataType)
                {
                    case AbDataType.ABP_FLOAT:


                        if (isBitHost || !ValidAlignment(byteCounter, sortMode))
                        {
                            byteCounter = IncrementByteCounterWithAlignment(byteCounter, sortMode);
                        }
                        PrtObject tmpObj = new PrtObject(prtObjectsList[i]);
                        tmpObj.outputByteOffset = byteCounter;
                        tmpObj.outputBitOffset = -1;
                        prtObjectsList[i] = tmpObj;

                        byteCounter += 4;

                        isBitHost = false;
                        bitCounter = 0; // Reset bit counter

                        break;
                    case AbDataType.ABP_UINT16:

                        if (isBitHost || !ValidAlignment(byteCounter, sortMode))
                        {
                            byteCounter = IncrementByteCounterWithAlignment(byteCounter, sortMode);
                        }
                        PrtObject tmpObj2 = new PrtObject(prtObjectsList[i]);
                        tmpObj2.outputByteOffset = byteCounter;
                        tmpObj2.outputBitOffset = -1;
                        prtObjectsList[i] = tmpObj2;

                        // Increment offset depending if alignment is times 4 or times 2
                        if (sortMode == PrtOffsetMode.ALIGNMENT_32)
                        {
                            byteCounter += 4;
                        }
                        else
                        {
                            byteCounter += 2;
                        }

                        isBitHost = false;
                        bitCounter = 0; // Reset bit counter

                        break;
                    case AbDataType.ABP_BIT1:

                        PrtObject tmpObj3 = new PrtObject(prtObjectsList[i]);

                        if (isBitHost)
                        {
                            tmpObj3.outputBitOffset = bitCounter;
                        }
                        else
                        {
                            bitCounter = 0;
                            tmpObj3.outputBitOffset = bitCounter;
                        }

                        tmpObj3.outputByteOffset = byteCounter;
                        prtObjectsList[i] = tmpObj3;

                        bitCounter++;

                        if (bitCounter > 7)
                        {
                            isBitHost = false;
                            byteCounter++; // 1 byte increment
                            bitCounter = 0; // Reset bit counter
                        }
                        else
                        {
                            // This will be the host for other bits
                            isBitHost = true;
                        }

                        break;
                }

                // The input offsets are also cleared, so a laid-out output entry carries only its
                // output position.
                PrtObject pObj = new PrtObject( prtObjectsList[i]);
                pObj.inputByteOffset = -1; // Output offsets mean not using input offset
                pObj.inputBitOffset = -1;
                prtObjectsList[i] = pObj;

            }

            // At the end of the process our counter, with the byte of the last bits when it is
            // still open, is the exact size of the blob
            blobSize = isBitHost ? byteCounter + 1 : byteCounter;
        }
    }
}
