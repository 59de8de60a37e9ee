/*
 * Builds the KNX communication objects that mirror the SM signals, and rebuilds them when a
 * project is opened with a newer application. For each signal, CreateKNXSMObject gathers the
 * active state, DPT, name, sending group address, extra address, allowed-values text and the u, t,
 * ri, w and r flags. It prefers what AddressesStorer holds over defaults, then hands everything to
 * mInternal.CreateKNXObject. The name and allowed-values texts depend on which of the indoor and
 * outdoor unit indices is -1, and they follow mExternal.temperatureMode. NeedRecreateSignals
 * compares versions; RecreateSignals then snapshots mInternal._knxObjects and
 * mExternal._smObjects, runs InitializeUnitsConfig and copies user settings back by matching unit,
 * outdoor unit and signal indices, with both lists read as parallel, one signal per shared
 * position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Protocols.KNX.Internal.HVAC;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.SM;
using QuameTix.Protocols;
using System.Xml.Serialization;
using QuameTix.Forms;

namespace QuameTix.Projects
{
    // Partial overwrite of the class ProjectKnxSm
    public partial class ProjectKnxSm : Project
    {
        #region KNXCreation
        /// <summary>
        /// Creates a KNX Object in the Internal interface corresponding to a signal of either an Indoor or Outdoor Unit group in the SM interface
        /// </summary>
        /// <param name="idxUnit">Unit id</param>
        /// <param name="ouIndex">OU id</param>
        /// <param name="idxSignal">Signal id</param>
        /// <param name="idx">KNX object id</param>
        /// <param name="isStatus">Type of signal</param>
        /// <param name="enabled">BOOL - Indicates if the signal is active or not (e.g. if enabled for an Outdoor Unit)</param>
        /// <param name="updateGA">Update read timeout [s]</param>
        /// <param name="isVirtual">Is virtual signal?</param>
        /// <param name="isGeneral">Signal is general? (is from all units?)</param>
        /// <param name="conversionID">COM object signal to signal conversion id</param>
        /// <param name="conversionInverted">Inverts boolean 1/0 to 0/1</param>
        private void CreateKNXSMObject(int idxUnit, int ouIndex, int idxSignal, int idx, bool isStatus, bool enabled,
            int updateGA, bool isVirtual, bool isGeneral, int conversionID = -1, bool conversionInverted = false)
        {
            // Whether the object is active is looked up from the stored addresses, with enabled
            // passed in as the starting value for the look-up.
            bool used = AddressesStorer.GetActiveFromUnit(enabled, idxSignal, idxUnit, ouIndex);
            // The helpers here take the same three int indices in different orders. GetDPTString,
            // GetSignalName and GetAllowedValues take unit, outdoor unit, signal;
            // GetSendingGAFromSMUnit takes unit, signal, outdoor unit; AddressesStorer takes
            // signal, unit, outdoor unit. A swapped argument still compiles, so check the order
            // when adding a call.
            string dpt = GetDPTString(idxUnit, ouIndex, idxSignal);
            // The name comes back empty when the signal index has no case in GetSignalName's
            // switches, and it is passed on as it is. isStatus only changes the text for per-unit
            // signals, where it picks the Control_ or Status_ prefix.
            string name = GetSignalName(idxUnit, ouIndex, idxSignal, isStatus);
            string sendingGA = GetSendingGAFromSMUnit(idxUnit, idxSignal, ouIndex);
            // An empty string is passed as the starting extra address, so a signal with no stored
            // extra address can get an empty one.
            string extraAddress = AddressesStorer.GetAddressExtraFromUnit("", idxSignal, idxUnit, ouIndex, -1, false);
            // Like the name, this text is empty for signals that are not listed. Every outdoor
            // unit signal gets the same error text, whatever its signal index.
            string allowedValues = GetAllowedValues(idxUnit, ouIndex, idxSignal);
            // Declared without values because SetFlagsFromSMUnit assigns all five on both of its
            // paths, and the out parameters make the compiler check that.
            bool u, t, ri, w, r;
            // Flags come from the stored addresses when a non-empty flag string exists, otherwise
            // from defaults based on isStatus.
            SetFlagsFromSMUnit(isStatus, idxUnit, idxSignal, ouIndex, out u, out t, out ri, out w, out r);

            //Default order group addresses: 3 = Priority Low; 0 = Communication Active
            mInternal.CreateKNXObject(idx, idx, dpt, name, u, t, ri, w, r, used,
                3, 0, updateGA, sendingGA,
                extraAddress, true, isVirtual, isGeneral, allowedValues, conversionID, conversionInverted);

        }

        /// <summary>
        /// ouIndex defaults to -1, which elsewhere in this class means the signal does not belong
        /// to an outdoor unit.
        /// </summary>
        private string GetSendingGAFromSMUnit(int iuIndex, int signalIdx, int ouIndex = -1)
        {
            // address is assigned on both branches before it is returned. The Contains check and
            // the read use the same key order (signal, unit, outdoor unit), so GetAddress is only
            // called for a key known to exist.
            string address;
            // A stored address takes priority over the default, so a group address the user set is
            // kept across a rebuild.
            if (AddressesStorer.Contains(signalIdx, iuIndex, ouIndex))
            {
                address = AddressesStorer.GetAddress(signalIdx, iuIndex, ouIndex);
            }
            else
            {
                // GetDefaultGAValue takes unit, outdoor unit and signal, the reverse of this
                // method's last two parameters, so the arguments are reordered here rather than
                // passed straight through.
                address = GetDefaultGAValue(iuIndex, ouIndex, signalIdx);
            }
            return address;
        }

        /// <summary>
        /// Worked example with no stored flags: isStatus true gives u false, t true, ri false, w
        /// false and r true, and isStatus false gives only w true. With a stored non-empty string,
        /// isStatus is ignored and all five values come from parsing that string.
        /// </summary>
        private void SetFlagsFromSMUnit(bool isStatus, int iuIndex, int signalIdx, int ouIndex, out bool u, out bool t, out bool ri, out bool w, out bool r)
        {
            // flagsSM stays null when no address is stored, which sends the code to the default
            // flags below.
            string flagsSM = null;
            // Contains is checked first so that GetAddressFlags is only called for a key that
            // exists. A missing key leaves flagsSM null, which takes the default branch.
            if (AddressesStorer.Contains(signalIdx, iuIndex, ouIndex))
            {
                flagsSM = AddressesStorer.GetAddressFlags(signalIdx, iuIndex, ouIndex);
            }

            // An empty stored flag string is treated the same as a missing one, so the defaults
            // are used instead of all flags off.
            if (string.IsNullOrEmpty(flagsSM))
            {
                //Use default flags:  w, R for inputs (e.g. Command) & t, r for outputs (e.g. Status)
                u = false;
                // A status signal transmits and can be read, while a control signal can only be
                // written, so t and r follow isStatus and w is its opposite; U and Ri are always
                // off by default.
                t = isStatus;
                ri = false;
                w = !isStatus;
                r = isStatus;
            }
            else
            {
                // The whole flag set comes from the string here, so a stored string overrides the
                // isStatus defaults for every one of the five flags.
                JalvirixKnx.GetFlagsFromString(flagsSM, out u, out t, out ri, out w, out r);
            }
        }
        #endregion

        #region ExtraData
        /// <summary>
        /// COM Object allowed values
        /// </summary>
        private string GetAllowedValues(int iuIndex, int ouIndex, int signalIndex)
        {
            // Both indices at -1 means a signal for the whole system, which uses the all-units
            // enum.
            if (iuIndex == -1 && ouIndex == -1)
            {
                // C# allows any int in this enum cast, and a value with no case, including one
                // that is not a defined member, takes the default and yields an empty string. The
                // same int stands for a different signal in the per-unit and per outdoor unit
                // enums, which is why the branch chosen above matters.
                switch ((ExternalSM.SignalSpecificationIndexAll)signalIndex)
                {
                    // Here 0 means addressing is fine and 1 asks for manual addressing, so the
                    // nonzero value is the one that needs attention. GetSignalName names this
                    // signal after the error state.
                    case ExternalSM.SignalSpecificationIndexAll.ouAddressOK: return "0-OU Addressing OK; 1-Manual Addr in OU required";
                    case ExternalSM.SignalSpecificationIndexAll.onoff: return "0-Off, 1-On";
                    // The mode numbers in this text are not consecutive, with gaps such as 2 and
                    // 4, so they are codes rather than positions. opmodeEnum14 and opmodeEnum7
                    // below list numbered modes in other orders; for example, 4 is Cool in one and
                    // Auto in the other.
                    case ExternalSM.SignalSpecificationIndexAll.opmode: return "0-Auto, 1-Heat, 3-Cool, 9-Fan, 14-Dry";
                    case ExternalSM.SignalSpecificationIndexAll.opmodeEnum14: return "0-Auto, 1-Heat, 2-Dry, 3-Fan, 4-Cool, 5-Cool Storage, 6-Heat Storage";
                    case ExternalSM.SignalSpecificationIndexAll.opmodeEnum7: return "0-Cool, 1-Heat, 2-Dry, 3-Fan, 4-Auto, 5-Cool Storage, 6-Heat Storage";
                    case ExternalSM.SignalSpecificationIndexAll.fanspeedEnum: return "1-Low, 2-Mid, 3-High";
                    // Unlike the other on/off style texts, this one lists 1 first: 1 sets
                    // automatic fan and 0 stops it.
                    case ExternalSM.SignalSpecificationIndexAll.fanspeedMan: return "1-Set auto fan; 0-Stop auto fan";
                    case ExternalSM.SignalSpecificationIndexAll.vaneSwing: return "0-Swing Off, 1-Swing On";
                    // The text depends on the temperature mode, where 0 gives Celsius and any
                    // other value gives Fahrenheit; the Fahrenheit ranges match the Celsius ones,
                    // for example 18 ºC gives 64,4 ºF.
                    case ExternalSM.SignalSpecificationIndexAll.setpoint: return (int)mExternal.temperatureMode == 0 ? "Cool:18..30 ºC; Heat: 16..30 ºC" : "Cool:64,4..86 ºF; Heat:60,8..86 ºF";
                    // ventOnoff and hotWateronoff share the plain on/off text of onoff, so only
                    // the name tells these whole-system switches apart.
                    case ExternalSM.SignalSpecificationIndexAll.ventOnoff: return "0-Off, 1-On";
                    case ExternalSM.SignalSpecificationIndexAll.hotWateronoff: return "0-Off, 1-On";
                    // Unknown signals get an empty string, not an error.
                    default: return "";
                }
            }
            else if (ouIndex != -1)
            {
                // Every outdoor unit signal gets this one text, without looking at the enum. Only
                // ouIndex is tested here, so iuIndex may hold any value on this path.
                return "0-No error, 1-Error";
            }
            else
            {
                // Here iuIndex is set and ouIndex is -1, so the signal index is read as a per-unit
                // enum value.
                switch ((ExternalSM.SignalSpecificationIndexPerUnit)signalIndex)
                {
                    // Each Auto variant returns the same text as its base signal; for example,
                    // onoff and onoffAuto both give "0-Off, 1-On". To keep a pair alike, both
                    // lines must be edited together.
                    case ExternalSM.SignalSpecificationIndexPerUnit.onoff: return "0-Off, 1-On";
                    case ExternalSM.SignalSpecificationIndexPerUnit.onoffAuto: return "0-Off, 1-On";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmode: return "0-Auto, 1-Heat, 3-Cool, 9-Fan, 14-Dry";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmodeAuto: return "0-Auto, 1-Heat, 3-Cool, 9-Fan, 14-Dry";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmodeEnum14: return "0-Auto, 1-Heat, 2-Dry, 3-Fan, 4-Cool, 5-Cool Storage, 6-Heat Storage";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmodeEnum14Auto: return "0-Auto, 1-Heat, 2-Dry, 3-Fan, 4-Cool, 5-Cool Storage, 6-Heat Storage";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmodeEnum7: return "0-Cool, 1-Heat, 2-Dry, 3-Fan, 4-Auto, 5-Cool Storage, 6-Heat Storage";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmodeEnum7Auto: return "0-Cool, 1-Heat, 2-Dry, 3-Fan, 4-Auto, 5-Cool Storage, 6-Heat Storage";
                    case ExternalSM.SignalSpecificationIndexPerUnit.modeWrite: return "0-Cool, 1-Heat";
                    case ExternalSM.SignalSpecificationIndexPerUnit.modeRead: return "0-Cool, 1-Heat";
                    // The percent text means any value from 1% to 100% turns the unit on in heat
                    // mode, and only 0% turns it off; for example, 50% reads as on and heating.
                    // onoffCooler follows the same pattern with cool.
                    case ExternalSM.SignalSpecificationIndexPerUnit.onoffHeater: return "0%-Off, 1%-100%-On+Heat";
                    case ExternalSM.SignalSpecificationIndexPerUnit.onoffCooler: return "0%-Off, 1%-100%-On+Cool";
                    // Mode commands such as auto, heat and cool only list 1, a trigger value.
                    // Their Fb partners list both 1 for active and 0 for not active.
                    case ExternalSM.SignalSpecificationIndexPerUnit.auto: return "1-Set auto mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.AutoFb: return "1-Auto mode active, 0-Auto mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.heat: return "1-Set heat mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.HeatFb: return "1-Heat mode active, 0-Heat mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.cool: return "1-Set cool mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.CoolFb: return "1-Cool mode active, 0-Cool mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.fan: return "1-Set fan mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.FanFb: return "1-Fan mode active, 0-Fan mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.dry: return "1-Set dry mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.DryFb: return "1-Dry mode active, 0-Dry mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.coolS: return "1-Set cool storage mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.CoolSFb: return "1-Cool storage mode active, 0-Cool storage mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.heatS: return "1-Set heat storage mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.HeatSFb: return "1-Heat storage mode active, 0-Heat storage mode not active";
                    // Three speeds, 1 to 3, with no 0 value listed. The ventilation fan speed
                    // texts further down use Low, High and Turbo instead.
                    case ExternalSM.SignalSpecificationIndexPerUnit.fanspeedEnum: return "1-Low, 2-Mid, 3-High";
                    case ExternalSM.SignalSpecificationIndexPerUnit.fanspeedEnumAuto: return "1-Low, 2-Mid, 3-High";
                    // Fan speed scaling for control and status uses different thresholds, so the
                    // two cases are kept apart.
                    case ExternalSM.SignalSpecificationIndexPerUnit.fanspeedScal: return "Thresholds (0..49%, 50..82%, 83..100%)";
                    // The Auto text gives step values, while fanspeedScal gives bands. Under the
                    // bands, 40% lies in the lowest band 0..49% and 90% in the top band 83..100%;
                    // under the Auto text, the three steps read as 33%, 67% and 100%.
                    // ventfanspeedScal and ventfanspeedScalAuto below repeat both texts.
                    case ExternalSM.SignalSpecificationIndexPerUnit.fanspeedScalAuto: return "Thresholds (33%, 67%, 100%)";
                    case ExternalSM.SignalSpecificationIndexPerUnit.low: return "1-Set fan speed low";
                    case ExternalSM.SignalSpecificationIndexPerUnit.LowFb: return "1-Speed low active, 0-Speed low not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.mid: return "1-Set fan speed mid";
                    case ExternalSM.SignalSpecificationIndexPerUnit.MidFb: return "1-Speed mid active, 0-Speed mid not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.high: return "1-Set fan speed high";
                    case ExternalSM.SignalSpecificationIndexPerUnit.HighFb: return "1-Speed high active, 0-Speed high not active";
                    // 0 is manual and 1 is automatic here, the opposite listing order from the
                    // fanspeedMan text for all units.
                    case ExternalSM.SignalSpecificationIndexPerUnit.speedAuto: return "0-Manual; 1-Auto";
                    case ExternalSM.SignalSpecificationIndexPerUnit.AutoFanFb: return "0-Manual; 1-Auto";
                    case ExternalSM.SignalSpecificationIndexPerUnit.vaneSwing: return "0-Swing Off, 1-Swing On ";
                    case ExternalSM.SignalSpecificationIndexPerUnit.SwingFb: return "0-Swing Off, 1-Swing On ";
                    // setpoint and setpointRead return the same ranges. The Fahrenheit bounds are
                    // the Celsius ones times 9/5 plus 32; for example, 16 ºC gives 60,8 ºF and 30
                    // ºC gives 86 ºF.
                    case ExternalSM.SignalSpecificationIndexPerUnit.setpoint: return (int)mExternal.temperatureMode == 0 ? "Cool:18..30 ºC; Heat:16..30 ºC" : "Cool:64,4..86 ºF; Heat:60,8..86 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.setpointRead: return (int)mExternal.temperatureMode == 0 ? "Cool:18..30 ºC; Heat:16..30 ºC" : "Cool:64,4..86 ºF; Heat:60,8..86 ºF";
                    // The bounds follow the same conversion: -41 ºC gives -41,8 ºF and 100 ºC
                    // gives 212 ºF. The Fahrenheit strings are fixed text written with a comma as
                    // the decimal mark, not formatted for the current culture, so a changed
                    // Celsius range needs its Fahrenheit text edited by hand.
                    case ExternalSM.SignalSpecificationIndexPerUnit.IoTemp: return (int)mExternal.temperatureMode == 0 ? "-41..100 ºC" : "-41,8..212 ºF";
                    // ioTempMode lists only the unit and no range, like slpAutSumIn and several
                    // hot water temperatures below.
                    case ExternalSM.SignalSpecificationIndexPerUnit.ioTempMode: return (int)mExternal.temperatureMode == 0 ? "ºC" : "ºF";
                    // The discharge setpoints come in IU and AHU versions, and the AHU ranges are
                    // wider: 8..18 ºC (46,4..64,4 ºF) here, against 8..25 ºC (46,4..77 ºF) for
                    // AHU.
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutDisCool: return (int)mExternal.temperatureMode == 0 ? "8..18 ºC" : "46,4..64,4 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutSTCool: return (int)mExternal.temperatureMode == 0 ? "8..18 ºC" : "46,4..64,4 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutDisCoolAhu: return (int)mExternal.temperatureMode == 0 ? "8..25 ºC" : "46,4..77 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutSTCoolAhu: return (int)mExternal.temperatureMode == 0 ? "8..25 ºC" : "46,4..77 ºF";
                    // Heat ranges: 30..43 ºC gives 86..109,4 ºF, and the AHU version's lower bound
                    // of 18 ºC gives 64,4 ºF.
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutDisHeat: return (int)mExternal.temperatureMode == 0 ? "30..43 ºC" : "86..109,4 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutSTHeat: return (int)mExternal.temperatureMode == 0 ? "30..43 ºC" : "86..109,4 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutDisHeatAhu: return (int)mExternal.temperatureMode == 0 ? "18..43 ºC" : "64,4..109,4 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutSTHeatAhu: return (int)mExternal.temperatureMode == 0 ? "18..43 ºC" : "64,4..109,4 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutSumIn: return (int)mExternal.temperatureMode == 0 ? "ºC" : "ºF";
                    // 0 means no error, and any other value is the code itself, expected from 100
                    // to 999. ErrorCodeChi carries the same range written in words.
                    case ExternalSM.SignalSpecificationIndexPerUnit.ErrorCode: return "0-No Error, X-Error (100..999)";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ErrorCodeChi: return "0-No error, X-Error (100 to 999)";
                    // A bit field over 16 bits, b0 to b15, where a set bit flags an error in the
                    // unit with that number. For example, 5 (binary 101) sets b0 and b2, so units
                    // 0 and 2 are in error.
                    case ExternalSM.SignalSpecificationIndexPerUnit.ErrorSubUnit: return "bX: 1-Error in Unit X (b15..b0)";
                    // filterSign reports 1 as an alarm and 0 as normal, while filterReset takes 1
                    // to reset and 0 for no reset.
                    case ExternalSM.SignalSpecificationIndexPerUnit.filterSign: return "0-Normal, 1-Alarm";
                    case ExternalSM.SignalSpecificationIndexPerUnit.filterReset: return "0-No reset, 1-Reset";
                    // Also a bit field. For example, 3 sets b0 and b1, so the unit exists and is
                    // ready, while b2 (data updated) and b3 (type OK) are clear.
                    case ExternalSM.SignalSpecificationIndexPerUnit.comStatus: return "b0-Exist, b1-Ready, b2-Data updated, b3-Type OK";
                    // For both disablement signals, 0 leaves the remote control enabled and 1
                    // disables it.
                    case ExternalSM.SignalSpecificationIndexPerUnit.remCtrlDisOnOffModesUnitSettings: return "0-No disabled, 1-Disabled";
                    case ExternalSM.SignalSpecificationIndexPerUnit.remCtrlDisAll: return "0-No disabled, 1-Disabled";
                    // The sense is reversed compared with the on/off signals: 0 turns the buzzer
                    // on and 1 turns it off.
                    case ExternalSM.SignalSpecificationIndexPerUnit.buzzer: return "0-Buzzer On, 1-Buzzer Off";
                    // Unit types run from 1 to 8, and 13 marks an undefined type; the values in
                    // between have no text.
                    case ExternalSM.SignalSpecificationIndexPerUnit.UnitType: return "1-IU, 2-HE, 3-HT, 4-AHU, 5-ERV, 6-ERV+, 7-EHS, 8-CHILLER, 13:Not Defined";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_onoff: return "0-Off, 1-On";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_onoffAuto: return "0-Off, 1-On";
                    // The HE/HT mode text stops at 2-Power, while the EHS text adds 3-Force, so
                    // value 3 is only listed for EHS.
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_OpmodeEnumHeHt: return "0-Eco; 1-Standby; 2-Power";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_OpmodeEnumHeHtAuto: return "0-Eco; 1-Standby; 2-Power";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_OpmodeEnumEHS: return "0-Eco; 1-Standby; 2-Power; 3-Force";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_OpmodeEnumEHSAuto: return "0-Eco; 1-Standby; 2-Power; 3-Force";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_eco: return "1-Set eco mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_ecoFb: return "1-Eco mode active, 0-Eco mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_standby: return "1-Set standby mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_standbyFb: return "1-Standby mode active, 0-Standby mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_power: return "1-Set power mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_powerFb: return "1-Power mode active, 0-Power mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_forcing: return "1-Set force mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_forcingFb: return "1-Force mode active, 0-Force mode not active";
                    // Hot water setpoints convert the same way: 30 ºC gives 86 ºF and 75 ºC gives
                    // 167 ºF. The Pow versions start at 35 ºC, which is 95 ºF.
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHfEco: return (int)mExternal.temperatureMode == 0 ? "30..75 ºC" : "86..167 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHfEcoAuto: return (int)mExternal.temperatureMode == 0 ? "30..75 ºC" : "86..167 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHfPow: return (int)mExternal.temperatureMode == 0 ? "35..75 ºC" : "95..167 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHfPowAuto: return (int)mExternal.temperatureMode == 0 ? "35..75 ºC" : "95..167 ºF";
                    // The HT eco range tops out at 70 ºC, which is 158 ºF.
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHtEco: return (int)mExternal.temperatureMode == 0 ? "30..70 ºC" : "86..158 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHtEcoAuto: return (int)mExternal.temperatureMode == 0 ? "30..70 ºC" : "86..158 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tempMode: return (int)mExternal.temperatureMode == 0 ? "ºC" : "ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_Tout1: return (int)mExternal.temperatureMode == 0 ? "ºC" : "ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_Tout2: return (int)mExternal.temperatureMode == 0 ? "ºC" : "ºF";
                    // Cool and heat ranges share one string: 5 ºC gives 41 ºF, 15 ºC gives 59 ºF
                    // and 50 ºC gives 122 ºF. The EHS version below raises the heat top to 55 ºC,
                    // which is 131 ºF.
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHE: return (int)mExternal.temperatureMode == 0 ? "Cool (5..25 ºC) Heat(15..50 ºC)" : "Cool (41..77 ºF) Heat(59..122 ºF)";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHEAuto: return (int)mExternal.temperatureMode == 0 ? "Cool (5..25 ºC) Heat(15..50 ºC)" : "Cool (41..77 ºF) Heat(59..122 ºF)";
                    // 25..80 ºC converts to 77..176 ºF.
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHT: return (int)mExternal.temperatureMode == 0 ? "25..80 ºC" : "77..176 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHTAuto: return (int)mExternal.temperatureMode == 0 ? "25..80 ºC" : "77..176 ºF";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetEhs: return (int)mExternal.temperatureMode == 0 ? "Cool(5..25 ºC) Heat(15..55 ºC)" : "Cool(41..77 ºF) Heat(59..131 ºF)";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetEhsAuto: return (int)mExternal.temperatureMode == 0 ? "Cool(5..25 ºC) Heat(15..55 ºC)" : "Cool(41..77 ºF) Heat(59..131 ºF)";
                    // The chiller text is the only range here that goes below 0 ºC: -10 ºC gives
                    // 14 ºF, and the upper bound 55 ºC gives 131 ºF, as for EHS.
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetChilHt: return (int)mExternal.temperatureMode == 0 ? "CHILLER-Cool/Cool Storage (-10..25 ºC) CHILLER-Heat/Hot Water (25..55 ºC)" : "CHILLER-Cool/Cool Storage (14..77 ºF) CHILLER-Heat/Hot Water (77..131 ºF)";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetChilHtAuto: return (int)mExternal.temperatureMode == 0 ? "CHILLER-Cool/Cool Storage (-10..25 ºC) CHILLER-Heat/Hot Water (25..55 ºC)" : "CHILLER-Cool/Cool Storage (14..77 ºF) CHILLER-Heat/Hot Water (77..131 ºF)";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_TempHotWAvgSum: return (int)mExternal.temperatureMode == 0 ? "ºC" : "ºF";

                    // Ventilation, WindFree, air clean and 360 air flow texts follow the same Auto
                    // pairing as the signals above.
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOnoff: return "0-Off, 1-On";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOnoffAuto: return "0-Off, 1-On";
                    // Ventilation modes are numbered from 1 with no 0 listed, unlike the opmode
                    // texts, which start at 0.
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeEnum: return "1-Bypass, 2-HeatEx, 3-Sleep, 4-Auto";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeEnumAuto: return "1-Bypass, 2-HeatEx, 3-Sleep, 4-Auto";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeB: return "1-Set Vent. Bypass mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeBFb: return "1-Vent. Bypass mode active, 0-Vent. Bypass mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeH: return "1-Set Vent. HeatEx mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeHFb: return "1-Vent. HeatEx mode active, 0-Vent. HeatEx mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeS: return "1-Set Vent. Sleep mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeSFb: return "1-Vent. Sleep mode active, 0-Vent. Sleep mode not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeA: return "1-Set Vent. Auto mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeAFb: return "1-Vent. Auto mode active, 0-Vent. Auto mode not active";
                    // Ventilation has three speeds named Low, High and Turbo, so value 2 means
                    // High here but Mid for fanspeedEnum.
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventfanspeedEnum: return "1-Low, 2-High, 3-Turbo";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventfanspeedEnumAuto: return "1-Low, 2-High, 3-Turbo";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventfanspeedScal: return "Thresholds (0..49%, 50..82%, 83..100%)";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventfanspeedScalAuto: return "Thresholds (33%, 67%, 100%)";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventlow: return "1-Set Vent. Fan speed low";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventLowFb: return "1-Vent. Fan speed low active, 0-Vent. Fan speed low not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.venthigh: return "1-Set Vent. Fan speed high";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventHighFb: return "1-Vent. Fan speed high active, 0-Vent. Fan speed high not active";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventturbo: return "1-Set Vent. Fan speed turbo";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventTurboFb: return "1-Vent. Fan speed turbo active, 0-Vent. Fan speed turbo not active";
                    // These texts have no space after the comma, unlike most on/off texts; every
                    // string here is returned exactly as written.
                    case ExternalSM.SignalSpecificationIndexPerUnit.wdFreeOnoff: return "0-Off,1-On";
                    case ExternalSM.SignalSpecificationIndexPerUnit.wdFreeOnoffAuto: return "0-Off,1-On";
                    case ExternalSM.SignalSpecificationIndexPerUnit.airCleanOnoff: return "0-Off,1-On";
                    case ExternalSM.SignalSpecificationIndexPerUnit.airCleanOnoffAuto: return "0-Off,1-On";
                    // Four air flow directions numbered 0 to 3, with 3 being swing rather than a
                    // fixed position.
                    case ExternalSM.SignalSpecificationIndexPerUnit.airflowdirection360: return "0-Spot,1-Mid,2-Wide,3-Swing";
                    case ExternalSM.SignalSpecificationIndexPerUnit.airflowdirectionAuto360: return "0-Spot,1-Mid,2-Wide,3-Swing";
                    // Any per-unit signal not listed here gets no allowed values text.
                    default: return "";
                }
            }
        }

        /// <summary>
        /// Signal textual descriptions 
        /// </summary>
        private string GetSignalName(int iuIndex, int ouIndex, int signalSpecIndex, bool isStatus)
        {
            // The unit shown in a name follows the temperature mode, 0 for Celsius and any other
            // value for Fahrenheit.
            string tempUnit = (int)mExternal.temperatureMode == 0 ? "ºC" : "ºF";
            // The checks go in a different order from GetAllowedValues: a set iuIndex is looked at
            // first, even when ouIndex is also set.
            if (iuIndex != -1)
            {
                // The prefix marks the direction of the signal, so a control and a status for the
                // same value get different names.
                string isStatusString;
                // For example, isStatus false with onoff gives "Control_On/Off", and isStatus true
                // with onoffAuto gives "Status_On/Off". The prefix comes only from isStatus, not
                // from whether the enum member is a feedback or Auto variant.
                if (isStatus) isStatusString = "Status_";
                else isStatusString = "Control_";

                // The text is built fresh on each call from isStatus and temperatureMode, so two
                // calls with different temperature modes give different names for the same signal.
                switch ((ExternalSM.SignalSpecificationIndexPerUnit)signalSpecIndex)
                {
                    // Auto variants get the same name as their base signal, just as in
                    // GetAllowedValues, so an Auto object can only be told apart by its indices.
                    case ExternalSM.SignalSpecificationIndexPerUnit.onoff: return isStatusString + "On/Off";
                    case ExternalSM.SignalSpecificationIndexPerUnit.onoffAuto: return isStatusString + "On/Off";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmode: return isStatusString + "Operation mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmodeAuto: return isStatusString + "Operation mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmodeEnum14: return isStatusString + "Operation mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmodeEnum14Auto: return isStatusString + "Operation mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmodeEnum7: return isStatusString + "Operation mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.opmodeEnum7Auto: return isStatusString + "Operation mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.modeWrite: return isStatusString + "Mode Cool/Heat";
                    case ExternalSM.SignalSpecificationIndexPerUnit.modeRead: return isStatusString + "Mode Cool/Heat";
                    case ExternalSM.SignalSpecificationIndexPerUnit.onoffHeater: return isStatusString + "Heat mode&ON";
                    case ExternalSM.SignalSpecificationIndexPerUnit.onoffCooler: return isStatusString + "Cool mode&ON";
                    case ExternalSM.SignalSpecificationIndexPerUnit.auto: return isStatusString + "Auto mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.AutoFb: return isStatusString + "Auto mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.heat: return isStatusString + "Heat mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.HeatFb: return isStatusString + "Heat mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.cool: return isStatusString + "Cool mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.CoolFb: return isStatusString + "Cool mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.fan: return isStatusString + "Fan mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.FanFb: return isStatusString + "Fan mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.dry: return isStatusString + "Dry mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.DryFb: return isStatusString + "Dry mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.coolS: return isStatusString + "Cool storage mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.CoolSFb: return isStatusString + "Cool storage mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.heatS: return isStatusString + "Heat storage mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.HeatSFb: return isStatusString + "Heat storage mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.fanspeedEnum: return isStatusString + "Fan speed enumerated";
                    case ExternalSM.SignalSpecificationIndexPerUnit.fanspeedEnumAuto: return isStatusString + "Fan speed enumerated";
                    case ExternalSM.SignalSpecificationIndexPerUnit.fanspeedScal: return isStatusString + "Fan speed scaling";
                    case ExternalSM.SignalSpecificationIndexPerUnit.fanspeedScalAuto: return isStatusString + "Fan speed scaling";
                    case ExternalSM.SignalSpecificationIndexPerUnit.low: return isStatusString + "Fan speed low";
                    case ExternalSM.SignalSpecificationIndexPerUnit.LowFb: return isStatusString + "Fan speed low";
                    case ExternalSM.SignalSpecificationIndexPerUnit.mid: return isStatusString + "Fan speed mid";
                    case ExternalSM.SignalSpecificationIndexPerUnit.MidFb: return isStatusString + "Fan speed mid";
                    case ExternalSM.SignalSpecificationIndexPerUnit.high: return isStatusString + "Fan speed high";
                    case ExternalSM.SignalSpecificationIndexPerUnit.HighFb: return isStatusString + "Fan speed high";
                    case ExternalSM.SignalSpecificationIndexPerUnit.speedAuto: return isStatusString + "Fan speed Man/Auto";
                    case ExternalSM.SignalSpecificationIndexPerUnit.AutoFanFb: return isStatusString + "Fan speed Man/Auto";
                    case ExternalSM.SignalSpecificationIndexPerUnit.vaneSwing: return isStatusString + "Vane position swing";
                    case ExternalSM.SignalSpecificationIndexPerUnit.SwingFb: return isStatusString + "Vane position swing";
                    // tempUnit goes in brackets, so with temperatureMode 0 and isStatus false this
                    // returns "Control_Temperature Setpoint (ºC)", and with any other mode
                    // "Control_Temperature Setpoint (ºF)".
                    case ExternalSM.SignalSpecificationIndexPerUnit.setpoint: return isStatusString + "Temperature Setpoint (" + tempUnit + ")";
                    case ExternalSM.SignalSpecificationIndexPerUnit.setpointRead: return isStatusString + "Temperature Setpoint (" + tempUnit + ")";
                    // Only setpoint, setpointRead, IoTemp and ioTempMode put the unit in the name;
                    // the discharge and hot water temperatures do not.
                    case ExternalSM.SignalSpecificationIndexPerUnit.IoTemp: return isStatusString + "AC Ambient Temperature (" + tempUnit + ")";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ioTempMode: return isStatusString + "KNX ambient Temperature (" + tempUnit + ")";
                    // The Dis and ST variants of each discharge setpoint share one name, so only
                    // the signal index tells them apart; the same holds for many pairs below.
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutDisCool: return isStatusString + "Disch.Setpoint Cool IU";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutSTCool: return isStatusString + "Disch.Setpoint Cool IU";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutDisCoolAhu: return isStatusString + "Disch.Setpoint Cool AHU";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutSTCoolAhu: return isStatusString + "Disch.Setpoint Cool AHU";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutDisHeat: return isStatusString + "Disch.Setpoint Heat IU";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutSTHeat: return isStatusString + "Disch.Setpoint Heat IU";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutDisHeatAhu: return isStatusString + "Disch.Setpoint Heat AHU";
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutSTHeatAhu: return isStatusString + "Disch.Setpoint Heat AHU";
                    // The returned text ends with a space after "Temp.", and that space is part of
                    // the name as written.
                    case ExternalSM.SignalSpecificationIndexPerUnit.slpAutSumIn: return isStatusString + "Disch. Current Temp. ";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ErrorCode: return isStatusString + "Unit error code";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ErrorCodeChi: return isStatusString + "Error slave chiller unit";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ErrorSubUnit: return isStatusString + "Slave chiller in error";
                    case ExternalSM.SignalSpecificationIndexPerUnit.filterSign: return isStatusString + "FilterSign";
                    case ExternalSM.SignalSpecificationIndexPerUnit.filterReset: return isStatusString + "FilterReset";
                    case ExternalSM.SignalSpecificationIndexPerUnit.comStatus: return isStatusString + "Communication status";
                    // remCtrlDisAll and remCtrlDisOnOffModesUnitSettings get the same name, so a
                    // name cannot identify a signal. RestoreUserConfig matches objects by indices,
                    // not by name.
                    case ExternalSM.SignalSpecificationIndexPerUnit.remCtrlDisAll: return isStatusString + "Remote controll disablement";
                    case ExternalSM.SignalSpecificationIndexPerUnit.remCtrlDisOnOffModesUnitSettings: return isStatusString + "Remote controll disablement";
                    case ExternalSM.SignalSpecificationIndexPerUnit.buzzer: return isStatusString + "Buzzer Sound";
                    case ExternalSM.SignalSpecificationIndexPerUnit.UnitType: return isStatusString + "Unit type";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_onoff: return isStatusString + "HotWater On/Off";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_onoffAuto: return isStatusString + "HotWater On/Off";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_OpmodeEnumHeHt: return isStatusString + "HotWater Mode HE/HT";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_OpmodeEnumHeHtAuto: return isStatusString + "HotWater Mode HE/HT";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_OpmodeEnumEHS: return isStatusString + "HotWater Mode EHS";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_OpmodeEnumEHSAuto: return isStatusString + "HotWater Mode EHS";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_eco: return isStatusString + "HotWater Eco Mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_ecoFb: return isStatusString + "HotWater Eco Mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_standby: return isStatusString + "HotWater Standby Mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_standbyFb: return isStatusString + "HotWater Standby Mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_power: return isStatusString + "HotWater Power Mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_powerFb: return isStatusString + "HotWater Power Mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_forcing: return isStatusString + "HotWater Force Mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hw_forcingFb: return isStatusString + "HotWater Force Mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHfEco: return isStatusString + "HotWater Setpoint HE";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHfEcoAuto: return isStatusString + "HotWater Setpoint HE";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHfPow: return isStatusString + "HotWater Setpoint HT";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHfPowAuto: return isStatusString + "HotWater Setpoint HT";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHtEco: return isStatusString + "HotWater Setpoint EHS";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHtEcoAuto: return isStatusString + "HotWater Setpoint EHS";
                    // hwo_tempMode is named as the current hot water temperature; its
                    // allowed-values text is only the unit, ºC or ºF.
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tempMode: return isStatusString + "HotWater Current Temperature";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_Tout1: return isStatusString + "WaterIn Temperature";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_Tout2: return isStatusString + "WaterOut Temperature";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHE: return isStatusString + "WaterOut Setpoint HE";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHEAuto: return isStatusString + "WaterOut Setpoint HE";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHT: return isStatusString + "WaterOut Setpoint HT";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetHTAuto: return isStatusString + "WaterOut Setpoint HT";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetEhs: return isStatusString + "WaterOut Setpoint EHS";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetEhsAuto: return isStatusString + "WaterOut Setpoint EHS";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetChilHt: return isStatusString + "WaterOut Setpoint CHILLER";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_tsetChilHtAuto: return isStatusString + "WaterOut Setpoint CHILLER";
                    case ExternalSM.SignalSpecificationIndexPerUnit.hwo_TempHotWAvgSum: return isStatusString + "Water Out Average Temp.";

                    // Ventilation names all start with "Vent. " after the prefix; for example,
                    // isStatus true gives "Status_Vent. On/Off".
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOnoff: return isStatusString + "Vent. On/Off";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOnoffAuto: return isStatusString + "Vent. On/Off";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeEnum: return isStatusString + "Vent. Operation mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeEnumAuto: return isStatusString + "Vent. Operation mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeB: return isStatusString + "Vent. Bypass mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeBFb: return isStatusString + "Vent. Bypass mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeH: return isStatusString + "Vent. HeatEx mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeHFb: return isStatusString + "Vent. HeatEx mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeS: return isStatusString + "Vent. Sleep mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeSFb: return isStatusString + "Vent. Sleep mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeA: return isStatusString + "Vent. Auto mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventOpmodeAFb: return isStatusString + "Vent. Auto mode";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventfanspeedEnum: return isStatusString + "Vent. Fan speed enumerated";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventfanspeedEnumAuto: return isStatusString + "Vent. Fan speed enumerated";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventfanspeedScal: return isStatusString + "Vent. Fan speed scaling";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventfanspeedScalAuto: return isStatusString + "Vent. Fan speed scaling";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventlow: return isStatusString + "Vent. fan speed low";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventLowFb: return isStatusString + "Vent. fan speed low";
                    case ExternalSM.SignalSpecificationIndexPerUnit.venthigh: return isStatusString + "Vent. fan speed high";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventHighFb: return isStatusString + "Vent. fan speed high";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventturbo: return isStatusString + "Vent. fan speed turbo";
                    case ExternalSM.SignalSpecificationIndexPerUnit.ventTurboFb: return isStatusString + "Vent. fan speed turbo";
                    // Each WindFree, air clean and 360 air flow signal has an Auto twin with the
                    // same name.
                    case ExternalSM.SignalSpecificationIndexPerUnit.wdFreeOnoff: return isStatusString + "WindFree";
                    case ExternalSM.SignalSpecificationIndexPerUnit.wdFreeOnoffAuto: return isStatusString + "WindFree";
                    case ExternalSM.SignalSpecificationIndexPerUnit.airCleanOnoff: return isStatusString + "Air clean";
                    case ExternalSM.SignalSpecificationIndexPerUnit.airCleanOnoffAuto: return isStatusString + "Air clean";
                    case ExternalSM.SignalSpecificationIndexPerUnit.airflowdirection360: return isStatusString + "360 CST air flow direction";
                    case ExternalSM.SignalSpecificationIndexPerUnit.airflowdirectionAuto360: return isStatusString + "360 CST air flow direction";

                    // Unknown per-unit signals get an empty name with no prefix.
                    default: return "";
                }
            }
            else if (ouIndex != -1)
            {
                // Reached only with iuIndex -1 and ouIndex set. The index is cast to the per
                // outdoor unit enum, in which commErrOU is the only case with a name.
                switch ((ExternalSM.SignalSpecificationIndexPerOU)signalSpecIndex)
                {
                    // The outdoor unit number goes into the name, so each outdoor unit's signal
                    // has its own name, for example ouIndex 2 gives "Status_OU2_Communication
                    // Error OU".
                    case ExternalSM.SignalSpecificationIndexPerOU.commErrOU: return "Status_OU" + ouIndex.ToString() + "_Communication Error OU";
                    // Any other outdoor unit signal gets an empty name, even though
                    // GetAllowedValues gives every such signal its error text.
                    default: return "";
                }
            }
            else
            {
                // Only whole-system signals reach here, and they have no Control_ or Status_
                // prefix, apart from the addressing error signal.
                switch ((ExternalSM.SignalSpecificationIndexAll)signalSpecIndex)
                {
                    // This is the only whole-system name with a prefix (Status_), and it names the
                    // error state, which matches value 1 in the addressing text.
                    case ExternalSM.SignalSpecificationIndexAll.ouAddressOK: return "Status_OU Addressing Error";
                    case ExternalSM.SignalSpecificationIndexAll.onoff: return "On/Off (all units)";
                    case ExternalSM.SignalSpecificationIndexAll.opmode: return "Operating Mode (all units)";
                    case ExternalSM.SignalSpecificationIndexAll.opmodeEnum14: return "Operating Mode (all units)";
                    case ExternalSM.SignalSpecificationIndexAll.opmodeEnum7: return "Operating Mode (all units)";
                    case ExternalSM.SignalSpecificationIndexAll.fanspeedEnum: return "Fan Speed (all units)";
                    case ExternalSM.SignalSpecificationIndexAll.fanspeedMan: return "Fan Speed AUTO (all units)";
                    case ExternalSM.SignalSpecificationIndexAll.vaneSwing: return "Vane position swing (all units)";
                    // For example, with temperatureMode 0 this returns "Temperature Setpoint (ºC)
                    // (all units)". The opmode, opmodeEnum14 and opmodeEnum7 members all share the
                    // Operating Mode name.
                    case ExternalSM.SignalSpecificationIndexAll.setpoint: return "Temperature Setpoint (" + tempUnit + ") (all units)";
                    case ExternalSM.SignalSpecificationIndexAll.ventOnoff: return "Vent. On/Off (all units)";
                    case ExternalSM.SignalSpecificationIndexAll.hotWateronoff: return "Hot Water On/Off (all units)";
                    // Unknown whole-system signals get an empty name.
                    default: return "";
                }
            }
        }
        #endregion


        /// <summary>
        /// It will return true if a recreate signal is needed. 
        /// If the TELMETOR version is updated then a need to recreate is assumed
        /// </summary>
        public override bool NeedRecreateSignals(Version projVersion)
        {
            if (projVersion == new Version("0.0.0.0") || projVersion < new Version(Application.ProductVersion))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The order matters: conversions are set up first, the current objects are copied into
        /// lists before InitializeUnitsConfig discards them, and the restore step runs last so the
        /// user settings go on top of the new objects.
        /// </summary>
        public override void RecreateSignals(Version projVersion)
        {
            //Initialize again the actual units config
            InitializeConversions();
            //Save the previous defined objects
            List<KnxComObject> userKNXObjects = mInternal._knxObjects.ToList();
            // ToList makes a new list, so the saved objects survive even when the internal lists
            // are cleared or replaced during the rebuild.
            List<SMObject> userSMObjects = mExternal._smObjects.ToList();
            //Discard the previous defined objects and create the new ones
            InitializeUnitsConfig();
            //Restore the user configuration
            RestoreUserConfig(userKNXObjects, userSMObjects);
        }

        /// <summary>
        /// Settings are copied only when an old SM object's unitID, OUid, signalSpecIndex and
        /// signalIndex all equal a new one's. FindIndex returns the first match, so if two new
        /// objects share those four values only the first receives the settings. For example, an
        /// old signal that sat at position 10 and now sits at 12 has its settings written to the
        /// KNX object at 12.
        /// </summary>
        private void RestoreUserConfig(List<KnxComObject> _userKNXObjects, List<SMObject> _userSMObjects)
        {
            //Restore the user configuration on the KNX Objects (sending GA, etc.)
            //The auxiliar objects (userKNXObjects) are searched in the new objects array (_knxObjects) and restored the user settings
            for (int i = 0; i < _userKNXObjects.Count; i++)
            {
                // The user KNX list and user SM list are read with the same index i, so this
                // relies on the two lists having been saved in step, one SM object per KNX object
                // at the same position; if the SM list were shorter, _userSMObjects[i] would
                // throw.
                int idxNew = mExternal._smObjects.FindIndex(
                    x => x.unitID == _userSMObjects[i].unitID
                      && x.OUid == _userSMObjects[i].OUid
                      && x.signalSpecIndex == _userSMObjects[i].signalSpecIndex
                      && x.signalIndex == _userSMObjects[i].signalIndex);

                // A signal with no match in the rebuilt list is dropped, and its user settings are
                // lost; a new signal with no old match keeps its default settings.
                if (idxNew != -1) //If a new signal has matched with an old one, restore the old settings (user modifications)
                {
                    // The index found in the SM list is used directly into the KNX list, which
                    // assumes that InitializeUnitsConfig rebuilds both lists with the same order
                    // and length.
                    KnxComObject knxObjTemp = new KnxComObject(mInternal._knxObjects[idxNew]);
                    // Enabled from the old object replaces the active state the rebuild worked out
                    // from AddressesStorer, so a signal the user switched off stays off after a
                    // rebuild.
                    knxObjTemp.Enabled = _userKNXObjects[i].Enabled;
                    // SendingGA is taken from the old object, replacing the stored or default
                    // address the rebuild gave the new one.
                    knxObjTemp.SendingGA = _userKNXObjects[i].SendingGA;
                    // The listening address list is carried over as the same reference held by the
                    // old object, so later edits to either object's list show up in both.
                    knxObjTemp.ListeningGAList = _userKNXObjects[i].ListeningGAList;
                    // Only the fields set in this block come from the old object. Every other
                    // field is whatever the KnxComObject constructor made from the rebuilt object,
                    // so the name, DPT and allowed values come from the rebuild.
                    knxObjTemp.Ri = _userKNXObjects[i].Ri;
                    knxObjTemp.U = _userKNXObjects[i].U;
                    // W and R flags are restored as well, so U, T, Ri, W and R keep the user's
                    // values.
                    knxObjTemp.T = _userKNXObjects[i].T;
                    knxObjTemp.W = _userKNXObjects[i].W;
                    knxObjTemp.R = _userKNXObjects[i].R;

                    // The slot is replaced, not edited in place, so any reference taken to the
                    // previous object at this index no longer points into the list.
                    mInternal._knxObjects[idxNew] = knxObjTemp;
                }
            }
        }
    }
}
