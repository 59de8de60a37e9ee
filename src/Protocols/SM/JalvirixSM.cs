/*
 * Checks and formats HVAC signal values and supplies the display text and lookup helpers around
 * them. A value is tested against a range chosen by signal and by Celsius or Fahrenheit mode, then
 * written as an eight-digit hex address, an equals sign and the value. ConstructSMExternalID
 * builds that address by packing a group base or status flag, a sorted unit position and the
 * signal index into one integer. GetRelativeIUIndex and GetRelativeOUIndex return a unit's
 * position in the enabled lists, or -1, which is the same kind of value ConstructSMExternalID
 * takes. The remaining helpers convert unit types, temperature sensor states and group names
 * between enum values and the strings used in grid combo boxes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using QuameTix.Protocols.KNX;
using QuameTix.JalvirixUtils;

namespace QuameTix.Protocols.SM
{
    /// <summary>
    /// Holds only constants and static helpers, so nothing here keeps state between calls and every
    /// method works only from its arguments.
    /// </summary>
    internal static class JalvirixSM
    {
        /// <summary>
        /// Per-unit signal numbers. They serve as switch keys and as the low bits of the packed
        /// address, so each must stay below 64 or it would spill into the unit-position field that
        /// ConstructSMExternalID shifts left by 6.
        /// </summary>
        public const int SIGNAL_ONOFF = 0;
        public const int SIGNAL_OPMODE = 1;
        public const int SIGNAL_SETTEMP = 2;
        public const int SIGNAL_FANSPEED = 3;
        public const int SIGNAL_AIRDIRECTION = 4;
        public const int SIGNAL_ROOMTEMP = 5;
        public const int SIGNAL_DISCH_SETPOINT_COOL = 6;
        public const int SIGNAL_DISCH_SETPOINT_HEAT = 7;
        public const int SIGNAL_DISCH_CURRTEMP = 8;
        public const int SIGNAL_UNIT_ERRORCODE = 9;
        public const int SIGNAL_ERROR_SLAVE_CHILLER = 10;
        public const int SIGNAL_CHILLER_UNIT_INERROR = 11;
        public const int SIGNAL_FILTERALARM = 12;
        public const int SIGNAL_FILTERALARM_RESET = 13;
        public const int SIGNAL_COMMSTATUS = 14;
        public const int SIGNAL_RC_RESTRICTION = 15;
        public const int SIGNAL_BUZZERSOUND = 16;
        public const int SIGNAL_UNIT_TYPE = 17;
        public const int SIGNAL_HOTWATER_ONOFF = 18;
        public const int SIGNAL_HOTWATER_OPMODE = 19;
        public const int SIGNAL_HOTWATER_SETTEMP = 20;
        public const int SIGNAL_HOTWATER_CURRTEMP = 21;
        public const int SIGNAL_WATERIN_TEMP = 22;
        public const int SIGNAL_WATEROUT_TEMP = 23;
        public const int SIGNAL_WATEROUT_SETTEMP = 24;
        public const int SIGNAL_WATEROUT_AVGTEMP = 25;
        public const int SIGNAL_VENT_ONOFF = 26;
        public const int SIGNAL_VENT_MODE = 27;
        public const int SIGNAL_VENT_FANSPEED = 28;
        public const int SIGNAL_HEAT_MODEON = 29;
        public const int SIGNAL_COOL_MODEON = 30;
        public const int SIGNAL_REF_TEMP = 31;
        public const int SIGNAL_AIR_CLEAN = 32;
        public const int SIGNAL_WINDFREE = 33;
        public const int SIGNAL_360CST_AF_DIR = 34;

        /// <summary>
        /// Outdoor-unit signals are numbered separately from 0, so this value equals SIGNAL_ONOFF
        /// and only the iuIndex/ouIndex arguments tell the two apart.
        /// </summary>
        public const int SIGNAL_OU_COMMERROR = 0;

        /// <summary>
        /// Group-wide signals also start again at 0. Which table applies is decided by which
        /// indices are -1, not by the number itself.
        /// </summary>
        public const int SIGNAL_ALL_OU_ADDRERROR = 0;
        public const int SIGNAL_ALL_ONOFF = 1;
        public const int SIGNAL_ALL_OPMODE = 2;
        public const int SIGNAL_ALL_FANSPEED = 3;
        public const int SIGNAL_ALL_AIRDIRECTION = 4;
        public const int SIGNAL_ALL_SETTEMP = 5;
        public const int SIGNAL_ALL_VENT_ONOFF = 6;
        public const int SIGNAL_ALL_HOTWATER_ONOFF = 7;

        /// <summary>
        /// The trailing space counts toward the prefix length of 5 that GetIndexFromGroupName skips
        /// before it reads the unit number.
        /// </summary>
        public const string NAME_UNIT = "Unit ";

        /// <summary>
        /// Returns "address=value" when the text passes the range check for the object's signal. It
        /// returns "" when the check fails, when the signal has no case, or when anything throws.
        /// The switch uses the per-unit constants, so an outdoor or group-wide object is checked
        /// against the per-unit case that has the same number.
        /// </summary>
        public static string CreateSignalViewerLineNoPrefix(SMObject smObject, string value, int sortedIUIndex, int sortedOUIndex, SMTemperatureMode temperatureMode)
        {
            try
            {
                string result = "";
                float val_f = 0;
                int val_i = 0;
                string addrText;
                // isReadWrite keeps its default of false, so a per-unit address here gets bit 14
                // set only when the object is not a status signal.
                int addr = ConstructSMExternalID(smObject, sortedIUIndex, sortedOUIndex);
                // Uppercase hex padded to eight digits. For example, address 130 becomes "82" and
                // then "00000082".
                addrText = addr.ToString("X");
                addrText = addrText.PadLeft(8, '0');
                {
                    // Every case that passes assigns result. An unmatched signal or a failed check
                    // leaves the "" set above.
                    var withBlock = smObject;
                    switch (withBlock.signalIndex)
                    {
                        case SIGNAL_ONOFF:
                            // Trace: unit position 2, SIGNAL_SETTEMP, status object, Celsius,
                            // value "22.5" gives address 0x82. If CheckFloat reports 22.5 inside
                            // 16..30, the result is "00000082=22.5".
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1))
                                result = addrText + "=" + val_i.ToString();

                            break;
                        case SIGNAL_OPMODE:
                            // The accepted range 0..24 is wider than the seven modes listed in
                            // GetSignalAllowedValues.
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 24))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_SETTEMP:
                            if (temperatureMode == SMTemperatureMode.CELSIUS) {
                                // 16..30 covers both the Cool (18..30) and Heat (16..30) spans
                                // shown to the user, so a value is accepted without knowing the
                                // current mode.
                                if (TypeUtils.CheckFloat(value, out val_f, 16, 30))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else {
                                // These are the Celsius bounds converted: 16 °C × 1.8 + 32 = 60.8
                                // °F, and 30 °C gives 86 °F.
                                if (TypeUtils.CheckFloat(value, out val_f, 60.80f, 86.00f))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            break;

                        case SIGNAL_FANSPEED:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 3))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_AIRDIRECTION:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_ROOMTEMP:
                            if (temperatureMode == SMTemperatureMode.CELSIUS) {
                                // -41..100 °C corresponds to -41.8..212 °F in the Fahrenheit
                                // branch.
                                if (TypeUtils.CheckFloat(value, out val_f, -41, 100))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else {
                                if (TypeUtils.CheckFloat(value, out val_f, -41.80f, 212.00f))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }

                            break;

                        case SIGNAL_DISCH_SETPOINT_COOL:
                            if (temperatureMode == SMTemperatureMode.CELSIUS) {
                                // 8..25 covers the union of the IU (8..18) and AHU (8..25) cool
                                // spans listed in GetSignalAllowedValues.
                                if (TypeUtils.CheckFloat(value, out val_f, 8, 25))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else {
                                if (TypeUtils.CheckFloat(value, out val_f, 46.40f, 77.00f))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            break;

                        case SIGNAL_DISCH_SETPOINT_HEAT:
                            if (temperatureMode == SMTemperatureMode.CELSIUS) {
                                // 18..43 covers both the IU (30..43) and AHU (18..43) heat spans.
                                if (TypeUtils.CheckFloat(value, out val_f, 18, 43))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else {
                                if (TypeUtils.CheckFloat(value, out val_f, 64.40f, 109.40f))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }

                            break;

                        case SIGNAL_DISCH_CURRTEMP:
                            // This case has no Fahrenheit branch, so 0..100 is accepted in both
                            // modes.
                            if (TypeUtils.CheckFloat(value, out val_f, 0, 100))
                                result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            break;

                        case SIGNAL_UNIT_ERRORCODE:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 999))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_ERROR_SLAVE_CHILLER:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 999))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_CHILLER_UNIT_INERROR:
                            // This value is read as a bit set (bX means unit X in error), which is
                            // why the upper bound goes far beyond the 999 used for single error
                            // codes.
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 999999))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_FILTERALARM:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_FILTERALARM_RESET:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_COMMSTATUS:
                            // The allowed-values text describes bits b0..b3, but the check accepts
                            // any integer up to 1000.
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1000))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_RC_RESTRICTION:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_BUZZERSOUND:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_UNIT_TYPE:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 8))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_HOTWATER_ONOFF:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_HOTWATER_OPMODE:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 3))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_HOTWATER_SETTEMP:
                            if (temperatureMode == SMTemperatureMode.CELSIUS)
                            {
                                // 30..75 °C covers the HE, HT and EHS hot-water spans together.
                                // The Fahrenheit branch uses the converted bounds 86..167.
                                if (TypeUtils.CheckFloat(value, out val_f, 30, 75))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                if (TypeUtils.CheckFloat(value, out val_f, 86, 167))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }

                            break;

                        case SIGNAL_HOTWATER_CURRTEMP:
                            // These current-temperature readings use the same 1..100 bound in
                            // either mode.
                            if (TypeUtils.CheckFloat(value, out val_f, 1, 100))
                                result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            break;

                        case SIGNAL_WATERIN_TEMP:
                            if (TypeUtils.CheckFloat(value, out val_f, 1, 100))
                                result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            break;

                        case SIGNAL_WATEROUT_TEMP:
                            if (TypeUtils.CheckFloat(value, out val_f, 1, 100))
                                result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            break;

                        case SIGNAL_WATEROUT_SETTEMP:
                            if (temperatureMode == SMTemperatureMode.CELSIUS) {
                                // -10..80 °C spans every unit type's water-out set point listed
                                // for display. 14..176 °F is the same span converted.
                                if (TypeUtils.CheckFloat(value, out val_f, -10, 80))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else {
                                if (TypeUtils.CheckFloat(value, out val_f, 14.00f, 176.00f))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }

                            break;

                        case SIGNAL_WATEROUT_AVGTEMP:
                            if (TypeUtils.CheckFloat(value, out val_f, 0, 100))
                                result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            break;

                        case SIGNAL_VENT_ONOFF:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_VENT_MODE:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 3))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_VENT_FANSPEED:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 2))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_HEAT_MODEON:
                            // This value is a percentage. 0 means off, and 1..100 means on with
                            // that demand.
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 100))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_COOL_MODEON:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 100))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_REF_TEMP:
                            if (temperatureMode == SMTemperatureMode.CELSIUS) {
                                // 0..99 °C converts to 32..210.2 °F in the other branch.
                                if (TypeUtils.CheckFloat(value, out val_f, 0, 99))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            else {
                                if (TypeUtils.CheckFloat(value, out val_f, 32.00f, 210.20f))
                                    result = addrText + "=" + val_f.ToString(System.Globalization.CultureInfo.InvariantCulture);
                            }
                            break;

                        // Case order does not affect matching, so this case listed out of numeric
                        // order behaves the same.
                        case SIGNAL_360CST_AF_DIR:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 3))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_AIR_CLEAN:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1))
                                result = addrText + "=" + val_i.ToString();
                            break;

                        case SIGNAL_WINDFREE:
                            if (TypeUtils.CheckInteger(value, out val_i, 0, 1))
                                result = addrText + "=" + val_i.ToString();
                            break;
                    }
                }

                // The whole body is wrapped so that any exception during validation or formatting
                // yields "" rather than reaching the caller.
                return result;
            }
            catch
            {
                return "";
            }
        }

        /// <summary>
        /// Packs an address from the sorted positions. Both -1 gives 0x8000 + signal, for example
        /// 0x8005 for SIGNAL_ALL_SETTEMP. Only OU set gives 0x2000 + (OU &lt;&lt; 6) + signal, for
        /// example OU 3, signal 0 gives 0x20C0. Otherwise the unit position shifted by 6 is added
        /// to the signal, and bit 14 (0x4000) is added for a non-status object, or for a status
        /// object when isReadWrite is true. Example: position 2, SETTEMP, status, isReadWrite false
        /// gives 0x82.
        /// </summary>
        public static int ConstructSMExternalID(SMObject relatedSMObject, int sortedIUIndex = -1, int sortedOUIndex = -1, bool isReadWrite = false)
        {
            int addr = 0;
            int iu;
            iu = relatedSMObject.unitID;
            // The non-short-circuit & gives the same result as && here because both sides are
            // plain comparisons.
            if (sortedIUIndex == -1 & sortedOUIndex == -1)
            {
                addr = 0x8000;
                addr = addr + relatedSMObject.signalIndex;
            }
            else if (sortedIUIndex == -1 & sortedOUIndex != -1)
            {
                addr = 0x2000;
                // An OU position below 128 keeps the shifted value under bit 13, so it cannot
                // reach the 0x2000 base.
                addr = addr + (sortedOUIndex << 6);
                addr = addr + relatedSMObject.signalIndex;
            }
            else
            {
                if (!isReadWrite)
                {
                    // The shift count is the constant SIGNAL_COMMSTATUS, whose value 14 places the
                    // flag at 0x4000. Changing that constant would move the flag.
                    addr = Convert.ToInt32(!relatedSMObject.isStatus) << SIGNAL_COMMSTATUS;
                }
                else
                {
                    addr = Convert.ToInt32(relatedSMObject.isStatus) << SIGNAL_COMMSTATUS;
                }

                addr = addr + (sortedIUIndex << 6);
                addr = addr + relatedSMObject.signalIndex;
            }

            return addr;
        }

        /// <summary>
        /// Returns the human-readable value description for a signal. The IU table is used when
        /// iuIndex is set, the OU table when only ouIndex is set, and the group table when both are
        /// -1. An unlisted signal gets null, and an unlisted temperature mode gets "".
        /// </summary>
        internal static string GetSignalAllowedValues(int signalIndex, int ouIndex, int iuIndex, SMTemperatureMode tempMode)
        {
            // Is it a IU Signal?
            if (iuIndex != -1)
            {
                switch (signalIndex)
                {
                    case SIGNAL_ONOFF:
                        return "0-Off,1-On";
                    case SIGNAL_OPMODE:
                        return "0-Auto or Auto Law, 1-Heating, 2-Dry, 3-Fan, 4-Cooling, 5-Cool Storage, 6-Heat Storage";
                    case SIGNAL_SETTEMP:
                        // If tempMode is neither CELSIUS nor FAHRENHEIT, control falls out of the
                        // inner switch to the "" below.
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:

                                // The display spans separate Cool and Heat, while the range check
                                // in CreateSignalViewerLineNoPrefix accepts their combined 16..30.
                                return "Cool (18…30 ºC), Heat (16…30 ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool (64,4…86 ºF), Heat (60,8…86 ºF)";
                        }

                        return "";
                    case SIGNAL_FANSPEED:
                        return "0-Auto, 1-Low, 2-Mid, 3-High";
                    case SIGNAL_AIRDIRECTION:
                        return "0-Swing Off, 1-Swing On";
                    case SIGNAL_WINDFREE:
                        return "0-Disable, 1-Enable";
                    case SIGNAL_AIR_CLEAN:
                        return "0-Disable, 1-Enable";
                    case SIGNAL_360CST_AF_DIR:
                        return "0-Spot, 1-Mid, 2-Wide, 3-Swing";
                    case SIGNAL_ROOMTEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "-41…100 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "-41,8…212 ºF";
                        }

                        return "";
                    case SIGNAL_DISCH_SETPOINT_COOL:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "IU (8…18 ºC), AHU (8…25 ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "IU (46,4…64,4 ºF), AHU (46,4…77 ºF)";
                        }

                        return "";
                    case SIGNAL_DISCH_SETPOINT_HEAT:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "IU (30…43 ºC), AHU (18…43 ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "IU (86…109,4 ºF), AHU (64,4…109,4 ºF)";
                        }
                        return "";


                    case SIGNAL_UNIT_ERRORCODE:
                        return "0-No Error,X-Error (100..999)";
                    case SIGNAL_ERROR_SLAVE_CHILLER:
                        return "0-No Error, X-Error (100..999)";
                    case SIGNAL_CHILLER_UNIT_INERROR:
                        return "bX: 1-Error in Unit X";
                    case SIGNAL_FILTERALARM:
                        return "0-Normal, 1-Alarm";
                    case SIGNAL_FILTERALARM_RESET:
                        return "0-No reset, 1-Reset";
                    case SIGNAL_COMMSTATUS:
                        return "b0-Exist, b1-Ready, b2-Data updated, b3-Type OK";
                    case SIGNAL_RC_RESTRICTION:
                        return "0-No restriction, 1-Restriction";
                    case SIGNAL_BUZZERSOUND:
                        return "0-Buzzer On, 1-Buzzer Off";
                    case SIGNAL_UNIT_TYPE:
                        return "0-Not Defined, 1-IU, 2-HE, 3-HT, 4-AHU, 5-ERV, 6-ERV+, 7-EHS, 8-CHILLER";
                    case SIGNAL_HOTWATER_ONOFF:
                        return "0-Off, 1-On";
                    case SIGNAL_HOTWATER_OPMODE:
                        return "HE/HT(0-Eco, 1-Standby, 2-Power); EHS(0-Eco, 1-Standby, 2-Power, 3-Force)";
                    case SIGNAL_HOTWATER_SETTEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "HE(30…75 ºC); HT(35…75 ºC); EHS(30…70 ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "HE(86…167 ºF); HT(95…167 ºF); EHS(86…158 ºF)";
                        }
                        return "";
                    // These five readings share one unit-only description chosen by the
                    // temperature mode.
                    case SIGNAL_DISCH_CURRTEMP:
                    case SIGNAL_HOTWATER_CURRTEMP:
                    case SIGNAL_WATERIN_TEMP:
                    case SIGNAL_WATEROUT_TEMP:
                    case SIGNAL_WATEROUT_AVGTEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "ºF";
                        }

                        return "";
                    case SIGNAL_WATEROUT_SETTEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "HE/EHS-Cool(5…25 ºC), CHILLER-Cool(-10…25 ºC), HE-Heat(15…50 ºC) EHS-Heat(15…55 ºC), HT(25…80 ºC), CHILLER(25…55 ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "HE/EHS-Cool(41…77 ºF), CHILLER-Cool(14…77 ºF), HE-Heat(59…122 ºF) EHS-Heat(59…131 ºF), HT(77…176 ºF), CHILLER(77…131 ºF)";
                        }

                        return "";
                    case SIGNAL_VENT_ONOFF:
                        return "0-Off, 1-On";
                    case SIGNAL_VENT_MODE:
                        return "0-Bypass, 1-HeatEx, 2-Sleep, 3-Auto";
                    case SIGNAL_VENT_FANSPEED:
                        return "0-Low, 1-High, 2-Turbo";
                    case SIGNAL_HEAT_MODEON:
                        return "0%-Off, 1%-100%-On+Heat";
                    case SIGNAL_COOL_MODEON:
                        return "0%-Off, 1%-100%-On+Cool";
                    case SIGNAL_REF_TEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:
                                return "0..99 ºC";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "32..210,2 ºF";
                        }

                        return "";
                }
            }
            else if (ouIndex != -1)
            {
                // Only signal 0 has text for an outdoor unit. Any other number falls through to
                // the null at the end.
                switch (signalIndex)
                {
                    case SIGNAL_OU_COMMERROR:
                        return "0-No Error, 1-Error";
                }
            }
            // It is All 
            else
            {
                switch (signalIndex)
                {
                    case SIGNAL_ALL_OU_ADDRERROR:
                        return "0-OU Addressing OK, 1-Manual Addressing in OU requiered";
                    case SIGNAL_ALL_ONOFF:
                        return "0-Off, 1-On";
                    case SIGNAL_ALL_OPMODE:
                        return "0-Auto or Auto Law, 1-Heating, 2-Dry, 3-Fan, 4-Cooling, 5-Cool Storage, 6-Heat Storage";
                    case SIGNAL_ALL_FANSPEED:
                        return "0-Auto, 1-Low, 2-Mid, 3-High";
                    case SIGNAL_ALL_AIRDIRECTION:
                        return "0-Swing Off, 1-Swing On";
                    case SIGNAL_ALL_SETTEMP:
                        switch (tempMode)
                        {
                            case SMTemperatureMode.CELSIUS:

                                return "Cool (18…30 ºC), Heat (16…30 ºC)";
                            case SMTemperatureMode.FAHRENHEIT:
                                return "Cool (64,4…86 ºF), Heat (60,8…86 ºF)";
                        }

                        return "";
                    case SIGNAL_ALL_VENT_ONOFF:
                        return "0-Off, 1-On";
                    case SIGNAL_ALL_HOTWATER_ONOFF:
                        return "0-Off, 1-On";
                }
            }

            // Reached for any signal number with no case in the chosen table, so callers can tell
            // "unknown signal" (null) from "unknown mode" ("").
            return null;
        }

        /// <summary>
        /// Adds the eight unit-type names to the cell passed in and returns that same cell. OU is
        /// not offered. Each call appends again, so a cell filled twice lists every name twice.
        /// </summary>
        public static DataGridViewComboBoxCell PopulateTypesComboBox(DataGridViewComboBoxCell cellCombo)
        {
            cellCombo.Items.Add(GetTypeTextFromIndex(SmUnitType.IU));
            cellCombo.Items.Add(GetTypeTextFromIndex(SmUnitType.HE));
            cellCombo.Items.Add(GetTypeTextFromIndex(SmUnitType.HT));
            cellCombo.Items.Add(GetTypeTextFromIndex(SmUnitType.EHS));
            cellCombo.Items.Add(GetTypeTextFromIndex(SmUnitType.AHU));
            cellCombo.Items.Add(GetTypeTextFromIndex(SmUnitType.ERV));
            cellCombo.Items.Add(GetTypeTextFromIndex(SmUnitType.ERV_PLUS));
            cellCombo.Items.Add(GetTypeTextFromIndex(SmUnitType.CHILLER));

            return cellCombo;
        }

        /// <summary>
        /// Gives "" for any type without a case, including OU, so OU has no display text here.
        /// </summary>
        public static string GetTypeTextFromIndex(SmUnitType type)
        {
            switch (type)
            {
                case SmUnitType.IU:
                    return "IU";
                case SmUnitType.HE:
                    return "HE";
                case SmUnitType.HT:
                    return "HT";
                case SmUnitType.EHS:
                    return "EHS";
                case SmUnitType.AHU:
                    return "AHU";
                case SmUnitType.ERV:
                    return "ERV";
                case SmUnitType.ERV_PLUS:
                    return "ERV+";
                case SmUnitType.CHILLER:
                    return "CHILLER";
                default:
                    return "";
            }
        }

        /// <summary>
        /// The display text "IU" has no case of its own, but it still becomes IU through the
        /// fallback. Unknown, empty or mismatched-case text also becomes IU. "ERV+" and "ERV_PLUS"
        /// both map to ERV_PLUS.
        /// </summary>
        public static SmUnitType GetTypeFromText(string text)
        {
            switch (text)
            {
                case "IU_FCU":
                    return SmUnitType.IU;
                case "HE":
                    return SmUnitType.HE;
                case "HT":
                    return SmUnitType.HT;
                case "EHS":
                    return SmUnitType.EHS;
                case "AHU":
                    return SmUnitType.AHU;
                case "ERV":
                    return SmUnitType.ERV;
                case "ERV+":
                case "ERV_PLUS":
                    return SmUnitType.ERV_PLUS;
                case "CHILLER":
                    return SmUnitType.CHILLER;
                case "OU":
                    return SmUnitType.OU;


            }

            return SmUnitType.IU;
        }

        /// <summary>
        /// This is the inverse of GetTempSensorTextFromIndex. Any text other than the two states,
        /// including "-", maps to NA.
        /// </summary>
        internal static SmTempSensor GetTempSensorFromText(string text)
        {
            switch (text)
            {
                case "-":
                    return SmTempSensor.NA;
                case "Enabled":
                    return SmTempSensor.ENABLED;
                case "Disabled":
                    return SmTempSensor.DISABLED;
            }

            return SmTempSensor.NA;
        }

        /// <summary>
        /// Appends in the order NA, DISABLED, ENABLED to the given cell and returns the same cell.
        /// </summary>
        public static DataGridViewComboBoxCell PopulateTempSensorComboBox(DataGridViewComboBoxCell cellCombo)
        {
            cellCombo.Items.Add(GetTempSensorTextFromIndex(SmTempSensor.NA));
            cellCombo.Items.Add(GetTempSensorTextFromIndex(SmTempSensor.DISABLED));
            cellCombo.Items.Add(GetTempSensorTextFromIndex(SmTempSensor.ENABLED));

            return cellCombo;
        }

        /// <summary>
        /// Returns a string typed as object, which is the form the combo box items take. Unlisted
        /// values show as "-".
        /// </summary>
        internal static object GetTempSensorTextFromIndex(SmTempSensor tempSensorValue)
        {
            switch (tempSensorValue)
            {
                case SmTempSensor.NA:
                    return "-";
                case SmTempSensor.DISABLED:
                    return "Disabled";
                case SmTempSensor.ENABLED:
                    return "Enabled";
                default:
                    return "-";
            }
        }

        /// <summary>
        /// Converts the 0-based signal index to a 1-based number, for example SIGNAL_SETTEMP (2)
        /// becomes 3.
        /// </summary>
        internal static int GetSignalNodeNumber(int signalIndex)
        {
            return signalIndex + 1;
        }

        /// <summary>
        /// Compares seven fields one by one and returns false at the first difference. description
        /// is compared by string value. Passing a null unit throws when its first field is read.
        /// </summary>
        internal static bool SMUnitsEqual(SMUnit unit1, SMUnit unit2)
        {
            if (unit1.enabled != unit2.enabled)
                return false;

            if (unit1.description != unit2.description)
                return false;

            if (unit1.idx != unit2.idx)
                return false;

            if (unit1.indoorUnit != unit2.indoorUnit)
                return false;

            if (unit1.outdoorUnit != unit2.outdoorUnit)
                return false;

            if (unit1.type != unit2.type)
                return false;

            if (unit1.tempSensor != unit2.tempSensor)
                return false;

            return true;
        }

        internal static int GetRelativeIUIndex(SMObject relatedSMObject, List<SMUnit> _enabledUnits)
        {
            // Position of the unit among the enabled units, matched by idx. It is -1 when the unit
            // is absent, the value ConstructSMExternalID treats as "no IU position".
            return _enabledUnits.FindIndex(x => x.idx == relatedSMObject.unitID);
        }

        internal static int GetRelativeOUIndex(SMObject relatedSMObject, List<SM_OUUnit> _enabledOUUnits)
        {
            // Matches on the OU address, not on a list index, and returns -1 when no enabled OU
            // has that address.
            return _enabledOUUnits.FindIndex(x => x.address == relatedSMObject.OUid);
        }

        /// <summary>
        /// Only the legacy 5.x mode encoding has a description. Every other DPT gets "".
        /// </summary>
        internal static object GetDPTDescription(Base_Dpt_Hvac dpt)
        {
            switch (dpt)
            {
                case Base_Dpt_Hvac.DPT_5X_LEG_ME:
                    return "Legacy 5.x - (0-Cool, 1-Heat, 2-Dry, 3-Fan, 4-Auto, 5-Cool Storage, 6-Heat Storage)";
            }

            return "";
        }

        /// <summary>
        /// Parses a 1-based unit number after the "Unit " prefix and returns it 0-based. "Unit 12"
        /// gives 11. For "Unit 3 - Kitchen", IndexOf(" -") is 6, so the text read is from 5 with
        /// length 1, "3", giving 2. "-" gives -1.
        /// </summary>
        public static Int16 GetIndexFromGroupName(string value)
        {
            Int16 index = -1;
            var stringPartLength = NAME_UNIT.Length;

            if (value != "-")
            {
                // Non-numeric text makes Convert.ToInt16 throw, and nothing here catches it. Text
                // that contains "-" without " -" gives a negative Substring length, which also
                // throws.
                if (!value.Contains("-"))
                    index = (Int16)(Convert.ToInt16((value.Substring(stringPartLength))) - 1);
                else
                    index = (Int16)(Convert.ToInt16((value.Substring(stringPartLength, value.IndexOf(" -") - stringPartLength))) - 1);
            }


            return index;
        }
    }
}
