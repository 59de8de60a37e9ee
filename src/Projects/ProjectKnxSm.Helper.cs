/*
 * Builds the KNX-side data of an SM project: the conversion and remapping tables, the DPT label
 * for each signal, an estimate of how many objects a unit needs, the config ID at which to insert
 * a unit's objects, and a full rebuild of the KNX and SM object lists. Each configuration-window
 * handler stores the new setting and copies both object lists. It then lets InitializeUnitsConfig
 * clear and regenerate those lists, and passes the copies to RestoreUserConfig. GetDPTString reads
 * mExternal.temperatureMode, so storing a new mode through UpdateTemperatureMode changes the
 * temperature labels it returns. The rebuild ends by refreshing the signals grid and flagging the
 * project as needing a save.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Protocols.KNX.Internal.HVAC;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.SM;
using QuameTix.Enums;

namespace QuameTix.Projects
{
    public partial class ProjectKnxSm : Project
    {

        /// <summary>
        /// Loads conversion and remapping structures which allow IBOXem to adapt the format of the
        /// HVAC units to a valid KNX format.
        /// </summary>
        private void InitializeConversions()
        {
            // Both lists are emptied first, so calling this method again replaces the tables
            // instead of appending a second copy of every entry.
            this.mOperations.Clear();
            // mFilters is only cleared here; this method adds no filter entries, so any earlier
            // ones are dropped.
            this.mFilters.Clear();
            
            // Every operation uses LUT_REMAP and shares its first argument with one entry added to
            // mRemappings below. The 17 keys (0 to 10 plus six SIG_KNX_SM_IU_* constants) each
            // appear once in both lists. The third argument counts up from 0 to 16 in the order of
            // addition.
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                0, ConversionType.LUT_REMAP, 0, 0, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                1, ConversionType.LUT_REMAP, 1, 4, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                2, ConversionType.LUT_REMAP, 2, 0, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                3, ConversionType.LUT_REMAP, 3, 4, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                4, ConversionType.LUT_REMAP, 4, 4, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                5, ConversionType.LUT_REMAP, 5, 4, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                6, ConversionType.LUT_REMAP, 6, 4, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                7, ConversionType.LUT_REMAP, 7, 4, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                8, ConversionType.LUT_REMAP, 8, 4, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                9, ConversionType.LUT_REMAP, 9, 4, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                10, ConversionType.LUT_REMAP, 10, 1, 0, 0));
            // From here the first argument switches from plain numbers to named signal constants,
            // while the third argument carries on counting from 11.
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                SIG_KNX_SM_IU_C_MODEON_COOL, ConversionType.LUT_REMAP, 11, 0, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                SIG_KNX_SM_IU_C_MODE_AUTO  , ConversionType.LUT_REMAP, 12, 0, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                SIG_KNX_SM_IU_S_MODE_AUTO  , ConversionType.LUT_REMAP, 13, 0, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                SIG_KNX_SM_IU_C_MODE_HEAT  , ConversionType.LUT_REMAP, 14, 1, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                SIG_KNX_SM_IU_S_MODE_HEAT  , ConversionType.LUT_REMAP, 15, 0, 0, 0));
            this.mOperations.Add(JalvirixConversion.CreateConversion(
                SIG_KNX_SM_IU_C_MODE_COOL  , ConversionType.LUT_REMAP, 16, 0, 0, 0));
                        
            // mRemappings is cleared separately from the two lists above. In every call below, the
            // second argument equals the length of both float arrays; for example, it is 5 for the
            // five-value pair that follows. When an array is changed, the count in the same call
            // needs to change with it to keep that match.
            this.mRemappings.Clear();
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                0, 5, 0, 0, 
                new float[] {0, 1, 3, 9, 14},
                new float[] {0, 1, 4, 3, 2}));
            // Keys 1 and 2 use two-value tables built from the same values 0 and 1 on the input
            // side, but with different output lists.
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                1, 2, 0, 0, new float[] {1, 0}, new float[] {0, 1}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                2, 2, 0, 0, new float[] {0, 1}, new float[] {4, 1}));
            // Keys 3 to 9 each list the single input value 1 with a different single output (0, 1,
            // 4, 3, 2, 5, 6 in key order), so these seven entries differ only in that output.
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                3, 1, 0, 0, new float[] {1}, new float[] {0}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                4, 1, 0, 0, new float[] {1}, new float[] {1}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                5, 1, 0, 0, new float[] {1}, new float[] {4}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                6, 1, 0, 0, new float[] {1}, new float[] {3}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                7, 1, 0, 0, new float[] {1}, new float[] {2}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                8, 1, 0, 0, new float[] {1}, new float[] {5}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                9, 1, 0, 0, new float[] {1}, new float[] {6}));
            // Key 10 and SIG_KNX_SM_IU_C_MODEON_COOL share the output list {1, 2, 3} but have
            // different ascending input lists ending at 100.
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                10,3, 0, 0, new float[] {48, 82, 100}, new float[] {1, 2, 3}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                SIG_KNX_SM_IU_C_MODEON_COOL ,3, 0, 0, new float[] {33, 67, 100}, new float[] {1, 2, 3}));
            // The next four named keys start their output lists at 0 instead of 1, and
            // SIG_KNX_SM_IU_C_MODE_AUTO is the only one with four values.
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                SIG_KNX_SM_IU_C_MODE_AUTO   ,4, 0, 0, new float[] {1, 2, 3, 4}, new float[] {0, 1, 2, 3}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                SIG_KNX_SM_IU_S_MODE_AUTO   ,3, 0, 0, new float[] {1, 2, 3}, new float[] {0, 1, 2}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                SIG_KNX_SM_IU_C_MODE_HEAT   ,3, 0, 0, new float[] {49, 82, 100}, new float[] {0, 1, 2}));
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                SIG_KNX_SM_IU_S_MODE_HEAT   ,3, 0, 0, new float[] {33, 67, 100}, new float[] {0, 1, 2}));
            // This is the largest table: seven inputs 0 to 6 in order. Its outputs swap 0 and 4
            // and leave 1, 2, 3, 5 and 6 at their own positions.
            this.mRemappings.Add(JalvirixConversion.CreateRemapping(
                SIG_KNX_SM_IU_C_MODE_COOL   ,7, 0, 0,
                new float[] {0, 1, 2, 3, 4, 5, 6},
                new float[] {4, 1, 2, 3, 0, 5, 6}));
        }
        
        /// <summary>
        /// Returns the KNX Datapoint Type (DPT) string of a given output in the project.
        /// </summary>
        private string GetDPTString(int iuIndex, int ouIndex, int signalSpecIndex)
        {
            // CELSIUS selects the 9.001 label and any other mode selects 9.027. Every temperature
            // signal in both tables below returns this shared string, so they all follow the
            // stored mode.
            string temperatureDpt;
            if (this.mExternal.temperatureMode == SMTemperatureMode.CELSIUS)
            {
                temperatureDpt = "9.001: temperature (ºC)";
            }
            else
            {
                temperatureDpt = "9.027: temperature (ºF)";
            }
            
            
            // Both indexes at -1 selects the broadcast table. Without this check, such a call
            // would fall through to the per-unit table below, because the ouIndex test alone does
            // not catch it.
            if ((iuIndex == -1) && (ouIndex == -1)) // Broadcast Signals
            {
                // Broadcast indexes 0 to 10 have explicit labels, and anything else, including
                // negative values, gets the default switch label, so this branch never returns an
                // empty string. Example: index 8 in CELSIUS mode returns the 9.001 label.
                switch (signalSpecIndex)
                {
                    case  0: return "1.005: alarm";
                    case  1: return "1.001: switch";
                    case  2: return "20.105: HVAC ContrMode";
                    case  3: return "5.x: (8-bit, Unsigned Value)";
                    case  4: return "5.x: (8-bit, Unsigned Value)";
                    case  5: return "5.x: (8-bit, Unsigned Value)";
                    case  6: return "1.001: switch";
                    case  7: return "1.001: switch";
                    case  8: return temperatureDpt;
                    case  9: return "1.001: switch";
                    case 10: return "1.001: switch";
                    default: return "1.001: switch";
                }
            }
            
            // Any ouIndex other than -1 returns the alarm label whatever iuIndex and
            // signalSpecIndex hold, because the broadcast pair has already been handled above.
            if (ouIndex != -1) // Central Control Signals
            {
                return "1.005: alarm";
            }
            
            // From here iuIndex is not consulted: every unit shares one table keyed only by
            // signalSpecIndex.
            int signalNumber = signalSpecIndex;
            
            // Indexes 0 to 122 each have a label. The temperature entries are 40 to 52 and 77 to
            // 94 and follow the stored mode; for example, index 45 in Fahrenheit mode returns the
            // 9.027 label.
            switch (signalNumber)
            {
                case  0: return "1.001: switch";
                case  1: return "1.001: switch";
                case  2: return "20.105: HVAC ContrMode";
                case  3: return "20.105: HVAC ContrMode";
                case  4: return "5.x: (8-bit, Unsigned Value)";
                case  5: return "5.x: (8-bit, Unsigned Value)";
                case  6: return "5.x: (8-bit, Unsigned Value)";
                case  7: return "5.x: (8-bit, Unsigned Value)";
                case  8: return "1.100: cooling/heating";
                case  9: return "1.100: cooling/heating";
                case 10: return "5.001: percentage (0..100%)";
                case 11: return "5.001: percentage (0..100%)";
                case 12: return "1.001: switch";
                case 13: return "1.001: switch";
                case 14: return "1.001: switch";
                case 15: return "1.001: switch";
                case 16: return "1.001: switch";
                case 17: return "1.001: switch";
                case 18: return "1.001: switch";
                case 19: return "1.001: switch";
                case 20: return "1.001: switch";
                case 21: return "1.001: switch";
                case 22: return "1.001: switch";
                case 23: return "1.001: switch";
                case 24: return "1.001: switch";
                case 25: return "1.001: switch";
                case 26: return "5.010: counter pulses (0..255)";
                case 27: return "5.010: counter pulses (0..255)";
                case 28: return "5.001: percentage (0..100%)";
                case 29: return "5.001: percentage (0..100%)";
                case 30: return "1.001: switch";
                case 31: return "1.001: switch";
                case 32: return "1.001: switch";
                case 33: return "1.001: switch";
                case 34: return "1.001: switch";
                case 35: return "1.001: switch";
                case 36: return "1.001: switch";
                case 37: return "1.001: switch";
                case 38: return "1.001: switch";
                case 39: return "1.001: switch";
                case 40: return temperatureDpt;
                case 41: return temperatureDpt;
                case 42: return temperatureDpt;
                case 43: return temperatureDpt;
                case 44: return temperatureDpt;
                case 45: return temperatureDpt;
                case 46: return temperatureDpt;
                case 47: return temperatureDpt;
                case 48: return temperatureDpt;
                case 49: return temperatureDpt;
                case 50: return temperatureDpt;
                case 51: return temperatureDpt;
                case 52: return temperatureDpt;
                case 53: return "8.x: (2-byte, Signed Value)";
                case 54: return "8.x: (2-byte, Signed Value)";
                case 55: return "8.x: (2-byte, Signed Value)";
                case 56: return "1.005: alarm";
                case 57: return "1.015: reset";
                case 58: return "5.x: (8-bit, Unsigned Value)";
                case 59: return "1.002: boolean";
                case 60: return "1.002: boolean";
                case 61: return "1.001: switch";
                case 62: return "5.x: (8-bit, Unsigned Value)";
                case 63: return "1.001: switch";
                case 64: return "1.001: switch";
                case 65: return "5.x: (8-bit, Unsigned Value)";
                case 66: return "5.x: (8-bit, Unsigned Value)";
                case 67: return "5.x: (8-bit, Unsigned Value)";
                case 68: return "5.x: (8-bit, Unsigned Value)";
                case 69: return "1.001: switch";
                case 70: return "1.001: switch";
                case 71: return "1.001: switch";
                case 72: return "1.001: switch";
                case 73: return "1.001: switch";
                case 74: return "1.001: switch";
                case 75: return "1.001: switch";
                case 76: return "1.001: switch";
                case 77: return temperatureDpt;
                case 78: return temperatureDpt;
                case 79: return temperatureDpt;
                case 80: return temperatureDpt;
                case 81: return temperatureDpt;
                case 82: return temperatureDpt;
                case 83: return temperatureDpt;
                case 84: return temperatureDpt;
                case 85: return temperatureDpt;
                case 86: return temperatureDpt;
                case 87: return temperatureDpt;
                case 88: return temperatureDpt;
                case 89: return temperatureDpt;
                case 90: return temperatureDpt;
                case 91: return temperatureDpt;
                case 92: return temperatureDpt;
                case 93: return temperatureDpt;
                case 94: return temperatureDpt;
                case 95: return "1.001: switch";
                case 96: return "1.001: switch";
                case 97: return "5.x: (8-bit, Unsigned Value)";
                case 98: return "5.x: (8-bit, Unsigned Value)";
                case 99: return "1.001: switch";
                case 100: return "1.001: switch";
                case 101: return "1.001: switch";
                case 102: return "1.001: switch";
                case 103: return "1.001: switch";
                case 104: return "1.001: switch";
                case 105: return "1.001: switch";
                case 106: return "1.001: switch";
                case 107: return "5.x: (8-bit, Unsigned Value)";
                case 108: return "5.x: (8-bit, Unsigned Value)";
                case 109: return "5.001: percentage (0..100%)";
                case 110: return "5.001: percentage (0..100%)";
                case 111: return "1.001: switch";
                case 112: return "1.001: switch";
                case 113: return "1.001: switch";
                case 114: return "1.001: switch";
                case 115: return "1.001: switch";
                case 116: return "1.001: switch";
                case 117: return "1.001: switch";
                case 118: return "1.001: switch";
                case 119: return "1.001: switch";
                case 120: return "1.001: switch";
                case 121: return "5.x: (8-bit, Unsigned Value)";
                case 122: return "5.x: (8-bit, Unsigned Value)";
                default: break;
            }
            
            // Per-unit indexes outside 0 to 122, including negative ones, reach this line and get
            // an empty string instead of an exception.
            return "";
        }

        /// <summary>
        /// Given a certain unit with a particular HVAC operating mode and fan speed, calculates
        /// the number of KNX objects (signals), within the range of those defined for SM 
        /// connectivity, that the unit will need to use in its operation. It also depends on 
        /// whether there is an indoor temperature sensor connected to the unit. If so, the 
        /// appropriate KNX object is added to the estimation.
        /// </summary>
        /// <param name="unit">The unit from which we want to calculate the number of signals to
        ///  add.</param>
        /// <param name="opMode">Current operating mode configured in IBOXem.</param>
        /// <param name="fanSpeed">Current fan speed configured in IBOXem.</param>
        /// <param name="knxTempSensor">Current temperature sensor configured in IBOXem.</param>
        /// <returns>The total number of KNX object the unit needs for proper SM 
        /// connectivity.</returns>
        private int GetSignalsToAdd(SMUnit unit, OperatingMode opMode, FanSpeed fanSpeed, KnxTempSensor knxTempSensor)
        {
            // Each increment stands for one KNX object, and the blocks below add fixed amounts by
            // unit type and option. Example: an IU with every opMode option off, fanSpeed.DptValue
            // set to DPT_VALUE1, no fan bit or auto options and the KNX sensor disabled totals 30.
            int result = 0;
            // ERV units skip this whole block, so no opMode setting changes their count; every
            // other type gets at least these two objects.
            if (unit.type != SmUnitType.ERV)
            {
                result ++;
                result ++;
                
                // HT units are left out of these mode objects, including the Dpt1100 pair, and out
                // of the Dpt5001 pair below.
                if (unit.type != SmUnitType.HT)
                {
                    result ++;
                    result ++;
                    if (opMode.Dpt1100Enabled)
                    {
                        result ++;
                        result ++;
                    }
                }
                
                if (opMode.Dpt5001Enabled && 
                    (unit.type != SmUnitType.HT))
                {
                    result ++;
                    result ++;
                }
                
                // With both bit options on, each group counts double what it counts with one
                // option alone. An IU gets 2+4+4 = 10 instead of 1+2+2 = 5, an ERV_PLUS or EHS
                // gets 6 instead of 3, a CHILLER gets only the middle group (4 or 2), and an HT
                // gets nothing.
                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    if ((unit.type == SmUnitType.IU) ||
                       (unit.type == SmUnitType.EHS) ||
                       (unit.type == SmUnitType.AHU) ||
                       (unit.type == SmUnitType.ERV_PLUS))
                    {
                        result ++;
                        result ++;
                    }
                    if (unit.type != SmUnitType.HT)
                    {
                        result ++;
                        result ++;
                        result ++;
                        result ++;
                    }
                    if ((unit.type == SmUnitType.IU) ||
                       (unit.type == SmUnitType.AHU))
                    {
                        result ++;
                        result ++;
                        result ++;
                        result ++;
                    }
                }
                else if (opMode.BitControlEnabled)
                {
                    // The control-only branch and the status-only branch below count the same
                    // objects for each type, so which one is set makes no difference to the total.
                    if ((unit.type == SmUnitType.IU) ||
                       (unit.type == SmUnitType.EHS) ||
                       (unit.type == SmUnitType.AHU) ||
                       (unit.type == SmUnitType.ERV_PLUS))
                    {
                        result ++;
                    }
                    if (unit.type != SmUnitType.HT)
                    {
                        result ++;
                        result ++;
                    }
                    if ((unit.type == SmUnitType.IU) ||
                       (unit.type == SmUnitType.AHU))
                    {
                        result ++;
                        result ++;
                    }
                }
                else if (opMode.BitStatusEnabled)
                {
                    if ((unit.type == SmUnitType.IU) ||
                       (unit.type == SmUnitType.EHS) ||
                       (unit.type == SmUnitType.AHU) ||
                       (unit.type == SmUnitType.ERV_PLUS))
                    {
                        result ++;
                    }
                    if (unit.type != SmUnitType.HT)
                    {
                        result ++;
                        result ++;
                    }
                    if ((unit.type == SmUnitType.IU) ||
                       (unit.type == SmUnitType.AHU))
                    {
                        result ++;
                        result ++;
                    }
                }
                // A CHILLER gets four objects here, inside the non-ERV block, plus two and three
                // more further down.
                if (unit.type == SmUnitType.CHILLER)
                {
                    result ++;
                    result ++;
                    result ++;
                    result ++;
                }
            }
            
            if (unit.type == SmUnitType.IU)
            {
                result ++;
                result ++;
                result ++;
                result ++;
            }
            
            // DPT_VALUE1 and DPT_VALUE2 are tested separately, so each adds two. Fan bits add 6
            // when both are on and 3 for either one alone, and AutoEnabled adds 2. For example, an
            // IU with DPT_VALUE2, both fan bits and auto gets 2+6+2 = 10 from this block.
            if (unit.type == SmUnitType.IU) 
            {
                if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE1)
                {
                    result ++;  
                    result ++;
                }
                if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE2)
                {
                    result ++;  
                    result ++;
                }

                if (fanSpeed.BitControlEnabled && fanSpeed.BitStatusEnabled) 
                {
                    result ++;  
                    result ++;
                    result ++;
                    result ++;
                    result ++;
                    result ++;
                } 
                else if (fanSpeed.BitControlEnabled) 
                {
                    result ++;  
                    result ++;
                    result ++;
                } 
                else if (fanSpeed.BitStatusEnabled) 
                {
                    result ++;  
                    result ++;
                    result ++;
                }
                if (fanSpeed.AutoEnabled) 
                {
                    result ++;
                    result ++;
                }
            }
            
            if (unit.type == SmUnitType.IU) 
            {
                result ++;  
                result ++;
            }
            
            if (unit.type == SmUnitType.IU) 
            {
                result ++;  
                result ++;
            }
            
            // IU and AHU get three objects here, and EHS gets them only when unit.tempSensor is
            // ENABLED. The knxTempSensor option adds a fourth only for these same units and has no
            // effect on any other type.
            if ((unit.type == SmUnitType.IU) ||
               (unit.type == SmUnitType.AHU) || 
               ((unit.type == SmUnitType.EHS) && (unit.tempSensor == SmTempSensor.ENABLED)) ) 
            {
                result ++;
                result ++;
                result ++;
                if (knxTempSensor.Enabled) 
                {
                    result ++;
                }
            }
            
            // The IU and AHU branches add the same amount here and in the next chain, so the split
            // only limits these objects to those two types.
            if (unit.type == SmUnitType.IU) 
            {
                result ++;
                result ++;
            } 
            else if (unit.type == SmUnitType.AHU) 
            {
                result ++;
                result ++;
            }
            if (unit.type == SmUnitType.IU) 
            {
                result ++;
                result ++;
            } 
            else if (unit.type == SmUnitType.AHU) 
            {
                result ++;
                result ++;
            }
            
            if ((unit.type == SmUnitType.IU) || 
                (unit.type == SmUnitType.AHU)) 
            {
                result ++;
            }
            
            // This one is added for every unit type, as are the later unconditional increments.
            result ++;
            
            if (unit.type == SmUnitType.CHILLER) 
            {
                result ++;
                result ++;
            }

            // ERV and ERV_PLUS join IU in both checks, while AHU gets only the first of the two
            // objects.
            if ((unit.type == SmUnitType.IU) ||
                (unit.type == SmUnitType.AHU) ||
                (unit.type == SmUnitType.ERV) ||
                (unit.type == SmUnitType.ERV_PLUS)) 
            {
                result ++;
            }
            if ((unit.type == SmUnitType.IU) || 
                (unit.type == SmUnitType.ERV) ||
                (unit.type == SmUnitType.ERV_PLUS)) 
            {
                result ++;
            }

            // These three objects are counted for every type, ERV included.
            result ++; 
            result ++;
            result ++;
            
            if (unit.type == SmUnitType.IU) 
            {
                result ++;
            }
            
            result ++;
            
            // The HE, HT and EHS blocks below add up: HE and HT each collect 2+2+6+2+3+2 = 17 and
            // EHS collects 19. None of the option checks reach HT, so an HT unit totals 24
            // whatever opMode, fanSpeed and knxTempSensor hold.
            if ((unit.type == SmUnitType.HE) || 
                (unit.type == SmUnitType.HT) || 
                (unit.type == SmUnitType.EHS)) 
            {
                    result ++;
                result ++;
            }
            
            if ((unit.type == SmUnitType.HE) ||
                (unit.type == SmUnitType.HT)) 
            {
                result ++;
                result ++;
            }
                    
            if (unit.type == SmUnitType.EHS) 
            {
                result ++;
                result ++;
            }
            
            if ((unit.type == SmUnitType.HE) || 
                (unit.type == SmUnitType.HT) || 
                (unit.type == SmUnitType.EHS)) 
            {
                result ++; 
                result ++; 
                result ++; 
                result ++; 
                result ++; 
                result ++; 
            }

            if (unit.type == SmUnitType.EHS) 
            {
                result ++;
                result ++;
            }

            if (unit.type == SmUnitType.HE) 
            {
                result ++;
                result ++;
            }
            else if (unit.type == SmUnitType.HT) 
            {
                result ++;
                result ++;
            }
            else if (unit.type == SmUnitType.EHS) 
            {
                result ++;
                result ++;
            }
            
            if ((unit.type == SmUnitType.HE) || 
                (unit.type == SmUnitType.HT) || 
                (unit.type == SmUnitType.EHS))
            {
                    result ++;
                result ++;
                result ++;
            }
                    
            // CHILLER joins this last chain with three objects. With all opMode options off it
            // totals 18, and with Dpt1100, Dpt5001 and both bit options on it totals 26.
            if (unit.type == SmUnitType.HE) 
            {
                result ++;
                result ++;
            }
            else if (unit.type == SmUnitType.HT) 
            {
                result ++;
                result ++;
            }
            else if (unit.type == SmUnitType.EHS) 
            {
                result ++;
                result ++;
            }
            else if (unit.type == SmUnitType.CHILLER)
            {
                result ++;
                result ++;
                result ++;
            }
            
            // ERV and ERV_PLUS both add a fixed 22. ERV skips the first block and every option
            // check, so it always totals 1+1+1+3+1+22 = 29.
            if ((unit.type == SmUnitType.ERV) ||
                (unit.type == SmUnitType.ERV_PLUS)) 
            {
                result += 22;
            }

            return result;
        }

        /// <summary>
        /// Returns an integer that can be used as the ConfigID for a new SM object that will added 
        /// to the configuration, one that is just after all the lower-addressed units in the list.
        /// </summary>
        /// <param name="selectedUnit">The unit to which we want to add signals just before.
        /// </param>
        /// <returns>An integer to be used as the ConfigID for a new SM object that will be added 
        /// just after all the lower-addressed SM units in the list.</returns>
        private int CalculteIdToInsert(int selectedUnit) 
        {
            // Only objects whose unitID is strictly below selectedUnit count here, so objects of
            // selectedUnit itself and of higher IDs do not affect the result.
            List<SMObject> preSelectedUnits =
                this.mExternal._smObjects.Where(x => x.unitID < selectedUnit).ToList();

            // With no lower-addressed objects, for example when the list is empty or selectedUnit
            // is the smallest ID present, the new object gets config ID 0.
            if (preSelectedUnits.Count == 0)
            {
                return 0; // Insert in first position
            }
            else
            {
                // The result follows the highest configID among the lower units, not their count
                // or list position; if they hold configIDs 0 to 9, the method returns 10. First
                // cannot fail here because the list was already checked to be non-empty.
                SMObject greatestID = preSelectedUnits.OrderByDescending(x => x.configID).First(); 
                        
                return (greatestID.configID + 1);
            }
        }

        /// <summary>
        /// Callback function executed every time an update to the configuration is made in the 
        /// HVAC Operating Mode configuration window. Updates SM objects accordingly and restores
        /// the settings that the user had in the previous configuration.
        /// </summary>
        private void UpdateOpMode(Object sender, EventArgs e)
        {
            // The sender is the new configuration object itself and is cast directly; a sender of
            // another type throws InvalidCastException before any state changes.
            this.mInternal.operatingModeConfig = (OperatingMode)sender;

            // ToList makes new lists before InitializeUnitsConfig clears the originals in place;
            // without the copies, RestoreUserConfig would receive emptied lists and the previous
            // user settings would be lost.
            List<KnxComObject> auxItems = this.mInternal._knxObjects.ToList();
            List<SMObject> auxExtItems = this.mExternal._smObjects.ToList();

            this.InitializeUnitsConfig();

            // Restoration runs only after the rebuild, so the copied objects are applied onto the
            // newly generated lists rather than being cleared with them.
            this.RestoreUserConfig(auxItems, auxExtItems);
        }
        
        /// <summary>
        /// Callback function executed every time an update to the configuration is made in the 
        /// Fan Speed Operating Mode configuration window. Updates SM objects accordingly and 
        /// restores the settings that the user had in the previous configuration.
        /// </summary>
        private void UpdateFanSpeed(Object sender, EventArgs e)
        {
            // This follows the same copy, rebuild and restore sequence as UpdateOpMode, storing
            // the sender as the fan-speed setting.
            this.mInternal.fanSpeedConfig = (FanSpeed)sender;

            // These copies must be taken before the rebuild below clears the live lists.
            List<KnxComObject> auxItems = this.mInternal._knxObjects.ToList();
            List<SMObject> auxExtItems = this.mExternal._smObjects.ToList();

            this.InitializeUnitsConfig();

            this.RestoreUserConfig(auxItems, auxExtItems);
        }
        
        /// <summary>
        /// Callback function executed every time an update to the configuration is made in the 
        /// Vane Position Operating Mode configuration window. Updates SM objects accordingly and 
        /// restores the settings that the user had in the previous configuration.
        /// </summary>
        private void UpdateVanePos(Object sender, EventArgs e)
        {
            // The sender is cast to VanePosition and stored before the object lists are copied and
            // rebuilt.
            this.mInternal.vanePositionConfig = (VanePosition)sender;

            // These are copied for the same reason as in the other handlers: InitializeUnitsConfig
            // clears the live lists.
            List<KnxComObject> auxItems = this.mInternal._knxObjects.ToList();
            List<SMObject> auxExtItems = this.mExternal._smObjects.ToList();

            this.InitializeUnitsConfig();

            this.RestoreUserConfig(auxItems, auxExtItems);
        }
        
        /// <summary>
        /// Callback function executed every time an update to the configuration is made in the 
        /// Temperature sensor configuration window. Updates SM objects accordingly and restores
        /// the settings that the user had in the previous configuration.
        /// </summary>
        private void UpdateTempSensor(Object sender, EventArgs e)
        {
            // The KNX sensor setting stored here is the same kind of object that GetSignalsToAdd
            // checks through its Enabled flag.
            this.mInternal.tempSensorConfig = (KnxTempSensor)sender;

            List<KnxComObject> auxItems = this.mInternal._knxObjects.ToList();
            List<SMObject> auxExtItems = this.mExternal._smObjects.ToList();

            this.InitializeUnitsConfig();

            this.RestoreUserConfig(auxItems, auxExtItems);
        }
        
        /// <summary>
        /// Callback function executed every time the temperature unit setting is changed. 
        /// Updates SM objects accordingly and restores the settings that the user had in the 
        /// previous configuration.
        /// </summary>
        private void UpdateTemperatureMode(Object sender, EventArgs e)
        {
            // The sender is unboxed to SMTemperatureMode; this stored mode is what GetDPTString
            // checks when choosing between the Celsius and Fahrenheit temperature labels.
            this.mExternal.temperatureMode = (SMTemperatureMode)sender;

            // As in the other handlers, both lists are copied before the rebuild so that
            // RestoreUserConfig still has the previous objects.
            List<KnxComObject> auxItems = this.mInternal._knxObjects.ToList();
            List<SMObject> auxExtItems = this.mExternal._smObjects.ToList();

            this.InitializeUnitsConfig();

            this.RestoreUserConfig(auxItems, auxExtItems);
            
            // Must save changes
            this.UpdateNeedSave("", e);
        }

        /// <summary>
        /// Rebuilds the KNX and SM objects of the project: broadcast signals, outdoor unit 
        /// signals and the signals of every enabled unit.
        /// </summary>
        private void InitializeUnitsConfig()
        {
            // Both lists are cleared in place, which is why every update handler copies them
            // beforehand.
            this.mInternal._knxObjects.Clear();
            this.mExternal._smObjects.Clear();

            // Broadcast signals are generated first and outdoor-unit signals second, so they come
            // before any unit's signals in both lists.
            this.CreateBroadcastSignals(0);

            this.InitializeOUSignals();

            // The counts are stored once after the shared signals, before any unit is added, and
            // again after the loop.
            this.mInternal.objectsCount = this.mInternal._knxObjects.Count;
            this.mExternal.objectsCount = this.mExternal._smObjects.Count;

            // Units are processed in _unitList order, and a disabled unit gets no signals at all;
            // an empty or fully disabled list leaves only the broadcast and outdoor-unit objects.
            for (int i = 0; i < this.mExternal._unitList.Count; i++)
            {
                if (this.mExternal._unitList[i].enabled)
                {
                    this.CreateUnitSignals(this.mExternal._unitList[i]);
                }
            }

            // Once all units have been configured update the object counts
            this.mInternal.objectsCount = this.mInternal._knxObjects.Count;
            this.mExternal.objectsCount = this.mExternal._smObjects.Count;

            // The grid is refreshed only after both counts hold their final values.
            UpdateSignalsGridView("", new EventArgs());
            
            // Must save changes
            this.UpdateNeedSave("", new EventArgs());
        }
    }
}
