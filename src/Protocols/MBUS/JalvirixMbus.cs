/*
 * Provides the static M-Bus helpers used around the configuration. It maps MbusCode values to
 * display labels, external index numbers and legacy numeric codes, and maps the six supported baud
 * rates (300 to 9600) to list positions and default timeouts. It also checks user input and turns
 * it into "register=value;" lines. It renumbers conversion references in a list of MbusObject
 * entries, and it turns scan output lines into MbusScannedMeter entries, merging repeats found at
 * another baud rate. The class keeps no state of its own; ParseScannedMeter and
 * UpdateConversionIdxObjects change the lists the caller passes in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuameTix.JalvirixUtils;
using QuameTix.Properties;
using MetroFramework;

namespace QuameTix.Protocols.MBUS
{
    public static class JalvirixMbus
    {
        /// <summary>
        /// Returns the display label for a code. The number before the colon matches the value that
        /// GetMBUSCodeFromV4 maps to the same code, and any code not listed falls back to the
        /// MEASURE label.
        /// </summary>
        public static string GetCodeDescription(MbusCode code)
        {
            switch (code)
            {

                case MbusCode.COMM_ERR:
                    return "0: Comm Error";

                case MbusCode.FORCE_BUS_READ:
                    return "1: Force bus reading";

                case MbusCode.CONT_POLLING:
                    return "2: Continuous Polling";

                case MbusCode.BUS_ACTIVITY:
                    return "3: Bus Activity";

                case MbusCode.DEV_FORCE_READ:
                    return "4: Force Device reading";


                case MbusCode.DEV_STATUS:
                    return "5: M-BUS Status";

                case MbusCode.MEASURE:
                    return "6: Measure";
                default:
                    return "6: Measure";
            }
        }

        /// <summary>
        /// Gives the default timeout for one of the six supported baud rates, roughly halving as
        /// the rate doubles; any other rate, such as 19200, yields 0.
        /// </summary>
        internal static Int32 GetDefaultTimeout(int baudrate)
        {
            switch (baudrate)
            {
                case 300:
                    return 10500;
                case 600:
                    return 5500;
                case 1200:
                    return 3000;
                case 2400:
                    return 1500;
                case 4800:
                    return 1000;
                case 9600:
                    return 500;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// Builds the timeout list in ascending baud-rate order, so position i holds the timeout of
        /// GetBaudrateFromIndex(i); for example, position 3 is 2400 baud and holds 1500.
        /// </summary>
        internal static List<int> GetDefaultTimeouts()
        {
            return new List<int>() { GetDefaultTimeout(300), GetDefaultTimeout(600), GetDefaultTimeout(1200), GetDefaultTimeout(2400), GetDefaultTimeout(4800), GetDefaultTimeout(9600) };
        }
        /// <summary>
        /// Maps a code to its external index. Bus-wide signals use 0x8000 to 0x8003. Device signals
        /// use 0xC000, plus a 64-wide block per device (deviceIndex shifted left by 6), plus an
        /// offset of 0, 1 or 2. For deviceIndex 2 the block starts at 0xC080, so DEV_STATUS gives
        /// 0xC082. MEASURE and any other code give -1.
        /// </summary>
        public static int GetExternalIdx(MbusCode code, int deviceIndex)
        {
            int returnValue;

            switch (code)
            {
                case MbusCode.COMM_ERR:
                    // A deviceIndex of -1 selects the bus-wide communication error instead of a
                    // device block.
                    if (deviceIndex == -1)
                        returnValue = 0x8000;
                    else
                        returnValue = 0xc000 + (deviceIndex << 6);
                    break;
                case MbusCode.FORCE_BUS_READ:
                    returnValue = 0x8001;
                    break;
                case MbusCode.CONT_POLLING:
                    returnValue = 0x8002;
                    break;
                case MbusCode.BUS_ACTIVITY:
                    returnValue = 0x8003;
                    break;
                case MbusCode.DEV_FORCE_READ:
                    returnValue = 0xc000 + (deviceIndex << 6) + 1;
                    break;
                case MbusCode.DEV_STATUS:
                    returnValue = 0xc000 + (deviceIndex << 6) + 2;
                    break;

                
                default: returnValue = -1;
                    break;
            }
            /*************************************************************/
            return returnValue;
        }

        /// <summary>
        /// Checks the text typed for an object and returns "regID=value;". The five on/off codes
        /// accept only 0 or 1, DEV_STATUS accepts 0 to 255, and MEASURE accepts any float. Invalid
        /// input shows a message box and returns an empty string, and so does a code outside the
        /// switch, so callers can treat an empty result as rejected input.
        /// </summary>
        public static string CreateSignalViewerLineNoPrefix(MbusObject mbusObject, string regID, string valueString)
        {
            try
            {
                string returnValue = "";
                Int32 intValue;

                switch (mbusObject.Code)
                {
                    case MbusCode.COMM_ERR:
                        if (!Int32.TryParse(valueString, out intValue) || (intValue != 0 && intValue != 1))
                        {
                            // The message box is owned by the first open form, so at least one
                            // form must be open; otherwise the indexer throws and the catch
                            // returns an empty string.
                            MetroMessageBox.Show((IWin32Window)Application.OpenForms[0], Resources.message_mbus_invalidBool, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return "";
                        }
                        returnValue = regID + "=" + intValue + ";";
                        break;
                    case MbusCode.FORCE_BUS_READ:
                        if (!Int32.TryParse(valueString, out intValue) || (intValue != 0 && intValue != 1))
                        {
                            MetroMessageBox.Show((IWin32Window)Application.OpenForms[0], Resources.message_mbus_invalidBool, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return "";
                        }
                        returnValue = regID + "=" + intValue + ";";
                        break;
                    case MbusCode.CONT_POLLING:
                        if (!Int32.TryParse(valueString, out intValue) || (intValue != 0 && intValue != 1))
                        {
                            MetroMessageBox.Show((IWin32Window)Application.OpenForms[0], Resources.message_mbus_invalidBool, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return "";
                        }
                        returnValue = regID + "=" + intValue + ";";
                        break;
                    case MbusCode.BUS_ACTIVITY:
                        if (!Int32.TryParse(valueString, out intValue) || (intValue != 0 && intValue != 1))
                        {
                            MetroMessageBox.Show((IWin32Window)Application.OpenForms[0], Resources.message_mbus_invalidBool, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return "";
                        }
                        returnValue = regID + "=" + intValue + ";";
                        break;
                    case MbusCode.DEV_FORCE_READ:
                        if (!Int32.TryParse(valueString, out intValue) || (intValue != 0 && intValue != 1))
                        {
                            MetroMessageBox.Show((IWin32Window)Application.OpenForms[0], Resources.message_mbus_invalidBool, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return "";
                        }
                        returnValue = regID + "=" + intValue + ";";
                        break;
                    case MbusCode.DEV_STATUS:
                        // Status is a byte-sized value, so its range is 0 to 255 instead of the 0
                        // or 1 used for the other codes.
                        if (!Int32.TryParse(valueString, out intValue) || (intValue < 0 || intValue > 255))
                        {
                            MetroMessageBox.Show((IWin32Window)Application.OpenForms[0], Resources.message_mbus_invalidInteger, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return "";
                        }
                        returnValue = regID + "=" + intValue + ";";
                        break;
                    case MbusCode.MEASURE:
                        float floatValue = 0.0f;
                        // This TryParse uses the current culture, so in a culture with a comma
                        // separator the text 12,5 is accepted and written out as 12.5.
                        if (!float.TryParse(valueString, out floatValue))
                        {
                            MetroMessageBox.Show((IWin32Window)Application.OpenForms[0], Resources.message_mbus_invalidFloat, "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return "";
                        }
                        // The float is formatted with the invariant culture, so the decimal
                        // separator is always a dot.
                        returnValue = regID + "=" + floatValue.ToString(System.Globalization.CultureInfo.InvariantCulture) + ";";
                        break;
                }

                return returnValue;
            }
            catch
            {
                // Any exception, including a missing owner form for the message box, becomes an
                // empty result.
                return "";
            }
        }

        /// <summary>
        /// Fixed objects have no register and show "-". Other objects show the register as a
        /// 1-based number, so Register 0 shows as "1".
        /// </summary>
        internal static string GetRegisterString(MbusObject mbusObject)
        {
            if (mbusObject.IsFixed)
                return "-";
            return (mbusObject.Register + 1).ToString();
        }

        /// <summary>
        /// Returns the index of the first entry whose Medium, Version, Man and Identifier all equal
        /// the meter's. It returns -1 when no entry matches or either argument is null. Address and
        /// Baudrates are not compared, so the same meter seen at another address or baud rate still
        /// counts as a repeat.
        /// </summary>
        public static int RepeatedMeter(List<MbusScannedMeter> _scannedMeters, MbusScannedMeter meter)
        {
            int returnValue = -1;

            if (_scannedMeters == null || meter == null) return returnValue;
            // The loop condition stops at the first match, so if the list holds duplicates the
            // lowest index wins.
            for (int i = 0; i < _scannedMeters.Count && returnValue == -1; i++)
            {
                if (_scannedMeters[i].Medium == meter.Medium &&
                    _scannedMeters[i].Version == meter.Version &&
                    _scannedMeters[i].Man == meter.Man &&
                    _scannedMeters[i].Identifier == meter.Identifier)
                {
                    returnValue = i;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Inverse of GetBaudrateFromIndex for the six supported rates; any other rate gives -1.
        /// </summary>
        internal static int GetBaudrateIndex(int baudrate)
        {
            int returnValue = -1;
            switch (baudrate)
            {
                case 300:
                    returnValue = 0;
                    break;
                case 600:
                    returnValue = 1;
                    break;
                case 1200:
                    returnValue = 2;
                    break;
                case 2400:
                    returnValue = 3;
                    break;
                case 4800:
                    returnValue = 4;
                    break;
                case 9600:
                    returnValue = 5;
                    break;
            }

            return returnValue;
        }

        /// <summary>
        /// Positions 0 to 5 map to 300 through 9600, and any other index falls back to 9600. So
        /// GetBaudrateIndex(GetBaudrateFromIndex(i)) returns i only for 0 to 5.
        /// </summary>
        internal static int GetBaudrateFromIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return 300;
                case 1:
                    return 600;
                case 2:
                    return 1200;
                case 3:
                    return 2400;
                case 4:
                    return 4800;
                case 5:
                    return 9600;
                default:
                    return 9600;
            }
        }

        /// <summary>
        /// Builds the two reset sub-code bytes: FF FF when the feature is off, FF FE for the
        /// default, and otherwise the code as a 16-bit value.
        /// </summary>
        internal static byte[] GetResetSubCodeBytes(bool enableResetSubcode, bool useDefault, int resetSubCode)
        {
            byte[] returnValue = new byte[2];
            if (!enableResetSubcode)
                returnValue = new byte[] { 0xFF, 0xFF };
            else
            {
                if (useDefault)
                    returnValue = new byte[] { 0xFF, 0xFE };
                else
                {
                    // The cast keeps only the low 16 bits, so 70000 becomes 0x1170. BitConverter
                    // writes in host order and the reverse flips it, which on a little-endian host
                    // gives the high byte first: 0x1234 becomes 12 34.
                    returnValue = BitConverter.GetBytes((ushort)resetSubCode);
                    Array.Reverse(returnValue);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Maps the numeric codes 0 to 6 to MbusCode values, in the same order as the labels of
        /// GetCodeDescription; any other number is treated as MEASURE.
        /// </summary>
        internal static MbusCode GetMBUSCodeFromV4(int v4MBUSCode)
        {
            switch (v4MBUSCode)
            {
                case 0:
                    return MbusCode.COMM_ERR;
                case 1:
                    return MbusCode.FORCE_BUS_READ;
                case 2:
                    return MbusCode.CONT_POLLING;
                case 3:
                    return MbusCode.BUS_ACTIVITY;
                case 4:
                    return MbusCode.DEV_FORCE_READ;
                case 5:
                    return MbusCode.DEV_STATUS;
                case 6:
                    return MbusCode.MEASURE;
                default:
                    return MbusCode.MEASURE;
            }
        }

        /// <summary>
        /// Replaces each reference to conversion index oldIndex with newIndex. It works on either
        /// the filter lists (isFilter true) or the operation lists of the given objects. Objects
        /// whose ConfigID is already in changedObjects are skipped, and each changed object's
        /// ConfigID is added to that list. So when a caller passes the same list to several calls,
        /// for example moving 2 to 3 and then 3 to 2, the second call does not change back an
        /// object that the first call changed.
        /// </summary>
        internal static void UpdateConversionIdxObjects(int oldIndex, int newIndex, List<MbusObject> tempMbusObjects, List<int> changedObjects, bool isFilter)
        {
            for (int i = 0; i < tempMbusObjects.Count; i++)
            {
                // The check is made once per object, so all matching entries of one object are
                // renumbered in this pass even after its ConfigID has been added; that ConfigID
                // can then appear in the list more than once.
                if (!changedObjects.Contains(tempMbusObjects[i].ConfigID))
                {
                    if (isFilter)
                    {
                        for (int j = 0; j < tempMbusObjects[i].FilterIDs.Count; j++)
                        {
                            if (tempMbusObjects[i].FilterIDs[j].ConversionIndex == oldIndex)
                            {
                                // The entry is read into a local, changed and written back at the
                                // same position, so the list itself ends up holding the new index.
                                ConversionId filterTemp = tempMbusObjects[i].FilterIDs[j];
                                filterTemp.ConversionIndex = (short)newIndex;
                                tempMbusObjects[i].FilterIDs[j] = filterTemp;

                                changedObjects.Add(tempMbusObjects[i].ConfigID);
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < tempMbusObjects[i].OperationIDs.Count; j++)
                        {
                            if (tempMbusObjects[i].OperationIDs[j].ConversionIndex == oldIndex)
                            {
                                ConversionId opTemp = tempMbusObjects[i].OperationIDs[j];
                                opTemp.ConversionIndex = (short)newIndex;
                                tempMbusObjects[i].OperationIDs[j] = opTemp;

                                changedObjects.Add(tempMbusObjects[i].ConfigID);
                            }
                        }
                    }
                }
            }
        }

        

        /// <summary>
        /// Parses one scan result line split on ':' and reads fields 4 to 8: address, identifier,
        /// manufacturer, version and medium. The meter is tagged with the baud rate at
        /// currentBaudrateIndex of _selectedBaudrates. A meter not yet in _scannedMeters is
        /// appended and addMeter is true; a repeat found by RepeatedMeter only gains the new baud
        /// rate and addMeter is false. Any failure, such as fewer than nine fields, non-numeric
        /// text or an index out of range, returns false with meter null and addMeter false.
        /// </summary>
        public static bool ParseScannedMeter(string line, out MbusScannedMeter meter, 
            List<int> _selectedBaudrates, List<MbusScannedMeter> _scannedMeters,
            int currentBaudrateIndex, out bool addMeter)
        {
            try
            {
                meter = new MbusScannedMeter();
                string[] mBusSearchLine = line.Split(':');
                meter.Address = Convert.ToInt32(TypeUtils.ParseParameter(mBusSearchLine[4]));
                meter.Identifier = TypeUtils.ParseParameter(mBusSearchLine[5]);
                // An identifier rejected by OnlyHexInString with 8 is stored as "0", so all such
                // meters compare equal on Identifier in RepeatedMeter.
                if(!TypeUtils.OnlyHexInString(meter.Identifier,8))
                    meter.Identifier = "0";
                meter.Man = TypeUtils.ParseParameter(mBusSearchLine[6]);
                // Version and medium are parsed with base 16, so the text 1A becomes 26.
                meter.Version = Convert.ToInt32(TypeUtils.ParseParameter(mBusSearchLine[7]), 16);
                meter.Medium = Convert.ToInt32(TypeUtils.ParseParameter(mBusSearchLine[8].Trim('\n')), 16);
                // The number counts the entries before this one is added, giving "Meter 0" for the
                // first. For a repeated meter this name is dropped, since the stored entry keeps
                // its own.
                meter.Name = "Meter " + _scannedMeters.Count;
                meter.Enabled = true;
                meter.Baudrates = new List<int>();
                // The list was just created, so this check always passes and the list holds
                // exactly one rate, which the repeat branch reads as Baudrates[0].
                if (!meter.Baudrates.Contains(_selectedBaudrates[currentBaudrateIndex]))
                    meter.Baudrates.Add(_selectedBaudrates[currentBaudrateIndex]);
                



                if(RepeatedMeter(_scannedMeters, meter) != -1)
                {
                    int foundIndex = RepeatedMeter(_scannedMeters, meter);
                    // The copy constructor shares the stored entry's Baudrates list, so the added
                    // rate shows through both the copy and the entry it replaces.
                    MbusScannedMeter targetMeter = new MbusScannedMeter(_scannedMeters[foundIndex]);
                    if (!targetMeter.Baudrates.Contains(meter.Baudrates[0]))
                        targetMeter.Baudrates.Add(meter.Baudrates[0]);
                    _scannedMeters[foundIndex] = targetMeter;
                    // In this branch the out meter is the newly parsed one, not the stored entry.
                    addMeter = false;
                }
                else //Is a new scanned meter and we have to add it to the list.
                {
                    _scannedMeters.Add(meter);
                    addMeter = true;
                }
                return true;
            }
            catch(Exception)
            {
                addMeter = false;
                meter = null;
                return false;
            }
        }
    }
}
