/*
 * Encodes, describes and parses MD protocol signals, both for all units at once and for single
 * indoor units. The signal constants form two tables: SIG_ALL_* for global objects and SIG_IU_*
 * for per-unit objects. An index of -1 selects the global table throughout.
 * CreateSignalViewerLineNoPrefix range-checks a value and pairs it with the numeric ID built by
 * ConstructMDExternalID, and GetSignalAllowedValues gives the matching display text. Scan lines
 * pass ValidateScanStringLine before ParseScannedIUUnit appends an MdUnit, and unit type texts map
 * both ways through GetTypeTextFromIndex and GetTypeFromText.
 */
using QuameTix.JalvirixUtils;
using QuameTix.Protocols.MD.Models;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QuameTix.Protocols.MD
{
    public static class JalvirixMD
    {
        #region Fields

        /// <summary>
        /// Global signal indexes. Their values overlap the SIG_IU_* table, so an index only has
        /// meaning together with whether the IU index is -1. A global ID is 32768 plus one of these
        /// values.
        /// </summary>
        public const int SIG_ALL_ONOFF = 0;
        public const int SIG_ALL_MODE = 1;
        public const int SIG_ALL_FANSPEED = 2;
        public const int SIG_ALL_SETPOINT = 3;
        public const int SIG_ALL_VANES_UD = 4;
        public const int SIG_ALL_MODE_FORCE = 5;
        public const int SIG_ALL_RC_LOCK = 6;
        /// <summary>
        /// Per-unit signal indexes. All of them lie below 64, which ConstructMDExternalID needs to
        /// keep them inside the six low bits of a per-unit ID. Setpoint and fan speed swap values
        /// compared with the global table: 2 and 3 here, 3 and 2 there.
        /// </summary>
        public const int SIG_IU_ONOFF = 0;
        public const int SIG_IU_MODE = 1;
        public const int SIG_IU_SETPOINT = 2;
        public const int SIG_IU_FANSPEED = 3;
        public const int SIG_IU_VANES_UD = 4;
        public const int SIG_IU_ROOMTEMP = 5;
        public const int SIG_IU_MIDPIPE_TEMP = 6;
        public const int SIG_IU_OUTERPIPE_TEMP = 7;
        public const int SIG_IU_OUTHEAT_EXCHG_TEMP = 8;
        public const int SIG_IU_COMP_CURR = 9;
        public const int SIG_IU_COMP_FREQ = 10;
        public const int SIG_IU_POWER_CAPACITY = 11;
        /// <summary>
        /// Besides naming signal 12, this constant is the shift that places LineIndex in
        /// ConstructMDExternalID, so changing its value changes the layout of every per-unit ID.
        /// </summary>
        public const int SIG_IU_OUT_OILBACK = 12;
        public const int SIG_IU_OUT_HEATING = 13;
        /// <summary>
        /// Besides naming signal 14, this constant is the shift that places the status flag in
        /// ConstructMDExternalID, so changing it moves that bit in every per-unit ID.
        /// </summary>
        public const int SIG_IU_OUT_4WAY_VALVE = 14;
        public const int SIG_IU_OUT_COMP_ACTIVE = 15;
        public const int SIG_IU_OUT_FANSPEED = 16;
        public const int SIG_IU_MODE_LOCK = 17;
        public const int SIG_IU_MODE_FORCE = 18;
        public const int SIG_IU_RC_LOCK = 19;
        public const int SIG_IU_ERRORCODE = 20;
        public const int SIG_IU_PROTECTION_CODE = 21;
        public const int SIG_IU_VALVE1 = 22;
        public const int SIG_IU_VALVE2 = 23;
        public const int SIG_IU_UNITTYPE = 24;
        public const int SIG_IU_COMMERROR = 25;
        public const int SIG_IU_HEAT_ON = 26;
        public const int SIG_IU_COOL_ON = 27;
        public const int INVALID_SLAVE_ADRR = 65278;

        #endregion Fields

        #region Methods

        public static String CreateSignalViewerLineNoPrefix(MdObject mdObject, string value, int sortedIUIndex = -1, int sortedOUIndex = -1)
        {
            try
            {
                // Stays empty unless a case accepts the value, and that empty result is the only
                // sign of rejection.
                String encodedloggerTxt = "";
                float floatValue = 0;
                int intValue = 0;

                // if iu or ou index is -1... check correspending value to it
                if (sortedIUIndex == -1 && sortedOUIndex == -1)
                {
                    switch (mdObject.SignalIndex)
                    {
                        case SIG_ALL_ONOFF:
                            if (!TypeUtils.CheckInteger(value, out intValue, 0, 1))
                                break;
                            // Each global case passes sortedIUIndex, which is -1 in this branch,
                            // so ConstructMDExternalID takes its global path of 32768 plus the
                            // signal index.
                            encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;
                        case SIG_ALL_MODE:
                            if (!TypeUtils.CheckInteger(value, out intValue, 0, 4))
                                break;
                            encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;
                        // The global setpoint accepts 17 to 88. The per-unit setpoint accepts the
                        // same range, covering both Celsius and Fahrenheit values.
                        case SIG_ALL_SETPOINT: //This range reported on OneTouch is 17-88, but values > 30 give errors.
                            if (!TypeUtils.CheckFloat(value, out floatValue, 17, 88))
                                break;
                            // The value is written with the invariant culture, so the decimal
                            // separator of a fractional setpoint is always a dot.
                            encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + floatValue.ToString(CultureInfo.InvariantCulture);
                            break;
                        case SIG_ALL_FANSPEED:     //0 - Auto 1 - Stop 3 - Low 4 - Medium 5 - High
                            if (!TypeUtils.CheckInteger(value, out intValue, 0, 5))
                                break;
                            encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;
                        case SIG_ALL_VANES_UD:
                            // Bounds 0 and 10 cover both listed vane values, 0 for stop and 10 for
                            // swing, and every integer between them.
                            if (!TypeUtils.CheckInteger(value, out intValue, 0, 10))
                                break;
                            encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;
                        // Both flags share the same 0/1 check and the same output form.
                        case SIG_ALL_MODE_FORCE:
                        case SIG_ALL_RC_LOCK:
                            if (!TypeUtils.CheckInteger(value, out intValue, 0, 1))
                                break;
                            encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;
                    }
                }
                else
                {
                    // Reached when either index is set. If only sortedOUIndex is set,
                    // sortedIUIndex is still -1, so the per-unit table checks the value but
                    // ConstructMDExternalID builds the global form of the ID.
                    switch (mdObject.SignalIndex)
                    {
                        case SIG_IU_ONOFF:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 1))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_MODE:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 4))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_SETPOINT:
                            if (TypeUtils.CheckFloat(value, out floatValue, 17, 88))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + floatValue.ToString(CultureInfo.InvariantCulture);
                            break;

                        case SIG_IU_FANSPEED:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 5))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_VANES_UD:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 10))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_ROOMTEMP:
                        case SIG_IU_MIDPIPE_TEMP:
                        case SIG_IU_OUTERPIPE_TEMP:
                        case SIG_IU_OUTHEAT_EXCHG_TEMP:
                            // The bounds -20 and 212 join the Celsius lower limit and the
                            // Fahrenheit upper limit from GetSignalAllowedValues. One check
                            // therefore serves both temperature modes without knowing which is
                            // active.
                            if (TypeUtils.CheckFloat(value, out floatValue, -20, 212))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + floatValue.ToString(CultureInfo.InvariantCulture);
                            break;

                        case SIG_IU_COMP_CURR:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 200))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_COMP_FREQ:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 250))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_POWER_CAPACITY:
                            // A float check lets tenths through, matching the 0.1 resolution text.
                            // For example, 12.5 is written back as 12.5 with a dot.
                            if (TypeUtils.CheckFloat(value, out floatValue, 0, 25.5f))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + floatValue.ToString(CultureInfo.InvariantCulture);
                            break;

                        case SIG_IU_OUT_OILBACK:
                        case SIG_IU_OUT_HEATING:
                        case SIG_IU_OUT_4WAY_VALVE:
                        case SIG_IU_OUT_COMP_ACTIVE:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 1))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_OUT_FANSPEED:
                            // Only 1 (low) and 2 (high) are in range here, so 0 is rejected,
                            // unlike most other signals.
                            if (TypeUtils.CheckInteger(value, out intValue, 1, 2))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_MODE_LOCK:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 4))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_MODE_FORCE:
                        case SIG_IU_RC_LOCK:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 1))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_ERRORCODE:
                        case SIG_IU_PROTECTION_CODE:
                            // Codes map to E0..EF in the allowed-values text, so 1 stands for E0
                            // and 16 for EF.
                            if (TypeUtils.CheckInteger(value, out intValue, 1, 16))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_VALVE1:
                        case SIG_IU_VALVE2:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 1000))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_UNITTYPE:
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 16))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;

                        case SIG_IU_COMMERROR:

                            if (TypeUtils.CheckInteger(value, out intValue, 0, 1))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;


                        case SIG_IU_HEAT_ON:   //Read Only
                        case SIG_IU_COOL_ON:     //Read Only
                            if (TypeUtils.CheckInteger(value, out intValue, 0, 1))
                                encodedloggerTxt = JalvirixMD.ConstructMDExternalID(mdObject, sortedIUIndex, false).ToString("X").PadLeft(8, '0') + "=" + intValue.ToString();
                            break;
                    }
                }

                return encodedloggerTxt;
            }
            catch (Exception)
            {
                // Any exception, such as from a null mdObject when SignalIndex is read, ends in an
                // empty string, the same result as a rejected value.
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds the numeric external ID for an object. With sortedIUIndex -1 the ID is 32768 plus
        /// SignalIndex. Otherwise bits 0-5 hold SignalIndex, bits 6-11 hold sortedIUIndex, bits
        /// 12-13 hold LineIndex and bit 14 holds a status flag. These fields stay apart only while
        /// SignalIndex and sortedIUIndex are below 64 and LineIndex is below 4.
        /// </summary>
        public static int ConstructMDExternalID(MdObject relatedMDObject, int sortedIUIndex = -1, bool isReadWrite = false)
        {
            Int32 ret = 0;
            if (sortedIUIndex == -1)
            {
                // Bit 15 marks a global ID and keeps it above every per-unit ID whose fields stay
                // within their ranges, since those reach bit 14 at most.
                ret = 32768;
                ret += relatedMDObject.SignalIndex;
            }
            else
            {
                // Convert.ToInt32 turns the bool into 0 or 1 before the shift by 14. With
                // isReadWrite false, bit 14 is set when IsStatus is false; with isReadWrite true,
                // it is set when IsStatus is true.
                if (!isReadWrite)
                    ret = Convert.ToInt32(!relatedMDObject.IsStatus) << SIG_IU_OUT_4WAY_VALVE;
                else
                    ret = Convert.ToInt32(relatedMDObject.IsStatus) << SIG_IU_OUT_4WAY_VALVE;

                // Example: IsStatus false, isReadWrite false, LineIndex 1, sortedIUIndex 2 and
                // SignalIndex 5 give 16384 + 4096 + 128 + 5 = 20613, which
                // CreateSignalViewerLineNoPrefix prints as 00005085.
                ret += relatedMDObject.LineIndex << SIG_IU_OUT_OILBACK;
                ret += sortedIUIndex << 6;
                ret += relatedMDObject.SignalIndex;
            }
            return ret;
        }

        /// <summary>
        /// Extract signal allowed values from signal index
        /// </summary>
        /// <param name="signalIndex">signal index</param>
        /// <param name="iuIndex">if index is -1 then its a global object</param>
        /// <returns>allowed values of the signal index</returns>
        internal static string GetSignalAllowedValues(int signalIndex, int iuIndex, MdTemperatureMode tempMode)
        {
            // Returns display text only and validates nothing. An unknown global index gives null,
            // while an unknown per-unit index or an unmatched temperature mode gives an empty
            // string, so callers must handle both.
            if (iuIndex == -1)
            {
                switch (signalIndex)
                {
                    case SIG_ALL_ONOFF:
                        return "0-Off, 1-On";

                    case SIG_ALL_MODE:
                        return "0-Auto, 1-Heat, 2-Dry, 3-Fan, 4-Cool";

                    case SIG_ALL_FANSPEED:
                        return "0-Auto, 1-Stop, 3-Low, 4-Middle, 5-High";

                    case SIG_ALL_SETPOINT:
                        switch (tempMode)
                        {
                            case MdTemperatureMode.CELSIUS:
                                // These texts are display-only. The global and per-unit setpoint
                                // text differs from the 17-88 checks in
                                // CreateSignalViewerLineNoPrefix.
                                return "16 °C to 32 °C, resolution 1.0";

                            case MdTemperatureMode.FAHRENHEIT:
                                return "60.8 ºF to 89.6 ºF, resolution 1.0";
                        }
                        // This break, and the matching ones for the per-unit setpoint and
                        // temperatures, is reached only when tempMode is neither CELSIUS nor
                        // FAHRENHEIT. Control then leaves the switch and the method returns an
                        // empty string.
                        break;

                    case SIG_ALL_VANES_UD:
                        return "0-Stop, 10-Swing";

                    case SIG_ALL_MODE_FORCE:
                        return "0-No force, 1-Force";

                    case SIG_ALL_RC_LOCK:
                        return "0-Unlock, 1-Lock";

                    default:
                        return null;
                }
            }
            else
            {
                switch (signalIndex)
                {
                    case SIG_IU_ONOFF:
                        return "0-Off, 1-On";

                    case SIG_IU_MODE:
                        return "Read: 0-Auto, 1-Heat, 2-Dry, 3-Fan, 4-Cool; Write: 0-Auto, 1-Heat, 2-Dry, 3-Fan, 4-Cool";

                    case SIG_IU_SETPOINT:
                        switch (tempMode)
                        {
                            case MdTemperatureMode.CELSIUS:
                                return "17 °C to 30 °C, resolution 1.0";

                            case MdTemperatureMode.FAHRENHEIT:
                                return "62 °F to 88 °F, resolution 1.0";
                        }
                        break;

                    case SIG_IU_FANSPEED:
                        // The read and write lists differ by 2 (slow), which only reading reports.
                        // The write check in CreateSignalViewerLineNoPrefix still takes bounds 0
                        // and 5.
                        return "Read: 0-Auto, 1-Stop, 2-Slow, 3-Low, 4-Middle, 5-High; Write: 0-Auto, 1-Stop, 3-Low, 4-Middle, 5-High";

                    case SIG_IU_VANES_UD:
                        return "0-Stop, 10-Swing";

                    case SIG_IU_ROOMTEMP:
                    case SIG_IU_MIDPIPE_TEMP:
                    case SIG_IU_OUTERPIPE_TEMP:
                    case SIG_IU_OUTHEAT_EXCHG_TEMP:
                        switch (tempMode)
                        {
                            case MdTemperatureMode.CELSIUS:
                                return "-20 °C to 100 °C, resolution 1.0";

                            case MdTemperatureMode.FAHRENHEIT:
                                return "-4 °F to 212 °F, resolution 1.0";
                        }
                        break;

                    case SIG_IU_COMP_CURR:
                        return "0A to 200A, resolution 1.0";

                    case SIG_IU_COMP_FREQ:
                        return "0Hz to 250Hz, resolution 1.0";

                    case SIG_IU_POWER_CAPACITY:
                        return "0HP to 25.5HP, resolution 0.1";

                    case SIG_IU_OUT_OILBACK:
                        return "0-No, 1-Yes";

                    case SIG_IU_OUT_HEATING:
                        return "0-No, 1-Yes";

                    case SIG_IU_OUT_4WAY_VALVE:
                        return "0-No, 1-Yes";

                    case SIG_IU_OUT_COMP_ACTIVE:
                        return "0-No, 1-Yes";

                    case SIG_IU_OUT_FANSPEED:
                        return "1-Low, 2-High";

                    case SIG_IU_MODE_LOCK:
                        return "0-Unlock, 1-Heat, 3-Fan, 4-Cool";

                    case SIG_IU_MODE_FORCE:
                        return "0-No force, 1-Force";

                    case SIG_IU_RC_LOCK:
                        return "0-Unlock, 1-Lock";

                    case SIG_IU_ERRORCODE:
                        return "1 to 16, it means E0 .. EF respectively";

                    case SIG_IU_PROTECTION_CODE:
                        return "1 to 16, it means E0 .. EF respectively";

                    case SIG_IU_VALVE1:
                        return "0 to 1000, resolution 8.0. No units (levels of opening)";

                    case SIG_IU_VALVE2:
                        return "0 to 1000, resolution 8.0. No units (levels of opening)";

                    case SIG_IU_UNITTYPE:
                        return "Long story ahead!";

                    case SIG_IU_COMMERROR:
                        return "0-Not exist, 1-Exist";

                    case SIG_IU_HEAT_ON:
                        return "1-Trigger";

                    case SIG_IU_COOL_ON:
                        return "1-Trigger";
                }
            }
            // Shared fallback for per-unit indexes without a case and for temperature cases that
            // break out.
            return "";
        }

        /// <summary>
        /// Adds type name equivalent to index
        /// </summary>
        /// <param name="type">jalvirixbox type index</param>
        /// <returns>string of the type equivalent</returns>
        public static string GetTypeTextFromIndex(MdUnitType type)
        {
            // These texts are exactly the ones GetTypeFromText matches on. Both switches must
            // change together, or a type shown in the grid reads back as V4_UNKNOWNIU.
            switch (type)
            {
                case MdUnitType.V4_UNKNOWNIU:
                    return "V4+ Unknown IU";

                case MdUnitType.CASSETE_4WAY:
                    return "4-way cassette";

                case MdUnitType.WALL_MOUNTED:
                    return "Wall mounted";

                case MdUnitType.MIDDLE_PRESS_DUCT:
                    return "Middle Pressure Duct";

                case MdUnitType.DUCT_A5:
                    return "A5 duct";

                case MdUnitType.DUCT_AHU:
                    return "American Duct AHU";

                case MdUnitType.DUCT_HIGHPRESS:
                    return "High Pressure Duct";

                case MdUnitType.CASSETE_4WAY_COMPACT:
                    return "Compact 4-way cassette";

                case MdUnitType.CEILING_FLOOR:
                    return "Ceiling and floor";

                case MdUnitType.FLOOR_STAND_F3:
                    return "Floor standing F3 concealed";

                case MdUnitType.FLOOR_STAND_F4:
                    return "Floor standing F4 exposed";

                case MdUnitType.FRESH_AIRDUCT:
                    return "Fresh air duct";

                case MdUnitType.ERV:
                    return "Heat recovery ventilation ERV";

                case MdUnitType.V4_WALLMOUNTED:
                    return "V4 Wall mounted";

                case MdUnitType.V4_FLOOR_STAND:
                    return "V4 Floor Standing";

                case MdUnitType.V4_CASETTE:
                    return "V4 Cassette";

                case MdUnitType.V4_DUCT:
                    return "V4 Duct";

                case MdUnitType.V4_CEILING_FLOOR:
                    return "V4 Ceiling and floor";

                case MdUnitType.V4_AC_ACCESSORY:
                    return "V4 AC Accessory";

                case MdUnitType.V4_LCAC_UNIT:
                    return "V4 LCAC Unit";

                // An unlisted value gives an empty string, which GetTypeFromText turns into
                // V4_UNKNOWNIU.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Inverse of GetTypeTextFromIndex. The match is exact and case-sensitive, so "wall
        /// mounted" does not match "Wall mounted". Null and any unmatched text give V4_UNKNOWNIU.
        /// </summary>
        public static MdUnitType GetTypeFromText(string text)
        {
            if (text != null)
            {
                switch (text)
                {
                    case "V4+ Unknown IU":
                        return MdUnitType.V4_UNKNOWNIU;

                    case "4-way cassette":
                        return MdUnitType.CASSETE_4WAY;

                    case "Wall mounted":
                        return MdUnitType.WALL_MOUNTED;

                    case "Middle Pressure Duct":
                        return MdUnitType.MIDDLE_PRESS_DUCT;

                    case "A5 duct":
                        return MdUnitType.DUCT_A5;

                    case "American Duct AHU":
                        return MdUnitType.DUCT_AHU;

                    case "High Pressure Duct":
                        return MdUnitType.DUCT_HIGHPRESS;

                    case "Compact 4-way cassette":
                        return MdUnitType.CASSETE_4WAY_COMPACT;

                    case "Ceiling and floor":
                        return MdUnitType.CEILING_FLOOR;

                    case "Floor standing F3 concealed":
                        return MdUnitType.FLOOR_STAND_F3;

                    case "Floor standing F4 exposed":
                        return MdUnitType.FLOOR_STAND_F4;

                    case "Fresh air duct":
                        return MdUnitType.FRESH_AIRDUCT;

                    case "Heat recovery ventilation ERV":
                        return MdUnitType.ERV;

                    case "V4 Wall mounted":
                        return MdUnitType.V4_WALLMOUNTED;

                    case "V4 Floor Standing":
                        return MdUnitType.V4_FLOOR_STAND;

                    case "V4 Cassette":
                        return MdUnitType.V4_CASETTE;

                    case "V4 Duct":
                        return MdUnitType.V4_DUCT;

                    case "V4 Ceiling and floor":
                        return MdUnitType.V4_CEILING_FLOOR;

                    case "V4 AC Accessory":
                        return MdUnitType.V4_AC_ACCESSORY;

                    case "V4 LCAC Unit":
                        return MdUnitType.V4_LCAC_UNIT;
                }
            }
            return MdUnitType.V4_UNKNOWNIU;
        }

        /// <summary>
        /// Reads line parameter and converts it to its' MDScanUnit structure
        /// </summary>
        /// <param name="line">line parameter given by jalvirix box</param>
        /// <param name="_scannedUnits">the referenced list</param>
        /// <returns>true if string was parsed successfully; otherwise, false.</returns>
        public static bool ParseScannedIUUnit(string line, List<MdUnit> _scannedUnits)
        {
            // Validation checks only fields 3 and 5. Field 4, the type, is parsed below as hex
            // without a prior check, so text that is not hex makes Convert.ToInt32 throw out of
            // this method instead of returning false.
            if (!ValidateScanStringLine(line))
            {
                // A rejected line is logged with its text, and nothing is added to the list.
                JalvirixLog.WriteError(String.Format(Properties.Resources.error_parseScannedIUUnit, line));
                return false;
            }

            String[] tmpString = line.Split(':');
            // ValidateScanStringLine already requires six or more fields, so this test passes for
            // every line that reaches it.
            if (tmpString.Length >= 6)
            {
                // Index is the list count before the add, so units get 0, 1, 2 in scan order. The
                // list is changed in place and is the real output. Fields 4 and 5 are read as hex:
                // when TypeUtils.ParseParameter yields "1A" for field 5, IUAddress is 26.
                _scannedUnits.Add(new MdUnit()
                {
                    Index = _scannedUnits.Count,
                    Type = GetTypeFromDiscoverString(Convert.ToInt32(TypeUtils.ParseParameter(tmpString[4]), 16)),
                    IUAddress = Convert.ToInt32(TypeUtils.ParseParameter(tmpString[5]), 16),
                    Description = "",
                    Enabled = true
                });
            }
            return true;
        }

        /// <summary>
        /// Keeps a scanned type only when the number equals a defined MdUnitType value. Every other
        /// number becomes V4_UNKNOWNIU, the same fallback GetTypeFromText uses.
        /// </summary>
        private static MdUnitType GetTypeFromDiscoverString(int intValue)
        {
            if (Enum.IsDefined(typeof(MdUnitType), intValue))
                return (MdUnitType)intValue;
            return MdUnitType.V4_UNKNOWNIU;
        }

        /// <summary>
        /// Requires at least six colon-separated fields, field 5 (after TypeUtils.ParseParameter) a
        /// hex address from 0 to 63, and field 3 a decimal 0 or 1. For example, an address of "3F"
        /// is 63 and passes, while "40" is 64 and fails. Any exception is logged and counts as
        /// invalid.
        /// </summary>
        private static bool ValidateScanStringLine(string line)
        {
            try
            {
                if (string.IsNullOrEmpty(line)) return false;

                int testIntParse = 0;

                string[] tmpString = line.Split(':');
                if (tmpString.Count() < 6) return false;

                // Uses hex style and the invariant culture, matching the base-16 Convert.ToInt32
                // that ParseScannedIUUnit applies to the same field.
                if (!int.TryParse(TypeUtils.ParseParameter(tmpString[5]), NumberStyles.HexNumber, NumberFormatInfo.InvariantInfo, out testIntParse))
                    return false;
                if (testIntParse < 0 || testIntParse > 63) return false; //JalvirixBox.LIMIT_MDS_UNITS returns 63 which is 0-63 address

                // Parsed as a decimal integer with the current culture; ParseScannedIUUnit does
                // not store this field.
                if (!int.TryParse(TypeUtils.ParseParameter(tmpString[3]), out testIntParse)) return false;
                if (testIntParse < 0 || testIntParse > 1) return false;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return false;
            }
            return true;
        }

        #endregion Methods

        /// <summary>
        /// Turns the 0-based signal index into a 1-based node number, so 5 gives 6. isIU does not
        /// change the result, so both tables are numbered the same way.
        /// </summary>
        internal static int GetSignalNodeNumber(int signalIndex, bool isIU)
        {
            return signalIndex + 1;
        }

        #region Methods

        /// <summary>
        /// Checks if two MDUnits have the same General Properties
        /// </summary>
        /// <param name="unit1">first unit</param>
        /// <param name="unit2">other unit</param>
        /// <returns>true if both mdunits are equal</returns>
        internal static bool MDUnitsEqual(MdUnit unit1, MdUnit unit2)
        {
            // Compares the five general properties in turn and returns at the first difference.
            // Description uses string value equality, so two null descriptions count as equal.
            // Both units must be non-null.
            if (unit1.Enabled != unit2.Enabled)
                return false;

            if (unit1.Description != unit2.Description)
                return false;

            if (unit1.Index != unit2.Index)
                return false;

            if (unit1.IUAddress != unit2.IUAddress)
                return false;

            if (unit1.Type != unit2.Type)
                return false;

            return true;
        }

        internal static int GetRelativeIUIndex(MdObject relatedMDObject, List<MdUnit> _enabledUnits)
        {
            // Returns the unit's position in the enabled list, not its configured Index. With
            // enabled units of Index 0, 3 and 5 and UnitIndex 5, the result is 2. No match gives
            // -1, which the ID methods above treat as the global form when passed as the IU index.
            return _enabledUnits.FindIndex(x => x.Index == relatedMDObject.UnitIndex);
        }

        internal static byte[] GetOUXBLAddress(int address)
        {
            // In an unchecked context the cast keeps only the low 8 bits, so 300 becomes 44.
            return new byte[1] { (byte)(address) };
        }

        internal static byte[] ConvertIUIndexToRaw(int iuIndex)
        {
            Byte[] rawVar = new Byte[1];
            // BitConverter follows machine byte order. On little-endian machines element 0 is the
            // low byte, so the result equals a plain byte cast: 70 gives 70 and 256 gives 0.
            rawVar[0] = BitConverter.GetBytes(iuIndex)[0];
            return rawVar;
        }

        #endregion Methods
    }
}
