/*
 * Builds every signal object for one unit in two passes that walk the same decision tree. The
 * first pass calls CreateKNXSMObject with numbers counted from knxAddr; the second calls
 * mExternal.CreateSMObject with numbers counted from smAddr. Which objects appear depends on
 * unit.type and on flags read from the OperatingMode, FanSpeed and KnxTempSensor arguments. Each
 * condition in the second pass repeats the matching condition in the first, in the same order and
 * with the same number of calls, so both passes emit the same count of objects for a unit. Objects
 * are only appended as a side effect, and nothing is returned.
 */
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.SM;

namespace QuameTix.Projects
{
    public partial class ProjectKnxSm : Project
    {
        /// <summary>
        /// Takes the unit, three option objects and an optional configID. With the default -1,
        /// numbering continues after the objects already in mInternal._knxObjects and
        /// mExternal._smObjects, so calls for successive units append without reusing numbers. Any
        /// other configID makes both passes start at that same value. For example, take an IU with
        /// mode DPT_20102, both mode bit flags set, fan DPT_VALUE1 with both fan bit flags and auto
        /// set, and the KNX sensor off. It gets 48 objects in each pass, numbered 100 to 147 when
        /// knxAddr starts at 100.
        /// </summary>
        private void CreateSignalsWithParams(SMUnit unit, OperatingMode opMode, FanSpeed fanSpeed,KnxTempSensor knxTempSensor, int configID = -1)
        {
            // knxAddr is the running number for the KNX pass. Every call below passes knxAddr++,
            // which hands over the current value and then adds one, so the numbers for one unit
            // are consecutive with no gaps.
            int knxAddr;
            // Only the exact value -1 selects the count-based start. Any other value, including 0
            // or another negative number, is used as it is, and nothing here compares it with
            // numbers already present in _knxObjects.
            if (configID == -1)
                knxAddr = mInternal._knxObjects.Count;
            else
                knxAddr = configID;

            //Common signals 
            if (unit.type != SmUnitType.ERV)
            {
                // ERV units skip this whole block, so they get no on/off or mode objects. Pairs
                // usually pass false as the fifth argument on the first call and true on the
                // second. The third argument carries a signal number that the SM pass repeats as
                // its eighth argument: 0 and 1 here, matching the first two SM calls.
                CreateKNXSMObject(unit.idx, -1, 0, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, 1, knxAddr++, true, true, 0, false, false, -1, false);
            

                // HT units get only the on/off pair from this block. The mode-format choice and
                // the Dpt1100 pair are skipped here, the Dpt5001 pair is skipped by its own HT
                // check, and each bit-flag group below also leaves HT out.
                if (unit.type != SmUnitType.HT ) 
                {
                    // The three OpmodeDpt values are tested as an else-if chain, so at most one
                    // pair is created. A value matching none of them creates no mode pair and
                    // leaves knxAddr unchanged at this point. The 0 in the tenth argument of the
                    // first call reappears on the second call of the matching SM pair.
                    if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_20102) 
                    { 
                        CreateKNXSMObject(unit.idx, -1, 2, knxAddr++, false, true, 0, false, false, 0, false);
                        CreateKNXSMObject(unit.idx, -1, 3, knxAddr++, true, true, 0, false, false, -1, false);
                    }
                    else if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_5X)
                    {
                        CreateKNXSMObject(unit.idx, -1, 4, knxAddr++, false, true, 0, false, false, -1, false);
                        CreateKNXSMObject(unit.idx, -1, 5, knxAddr++, true, true, 0, false, false, -1, false);
                    }
                    else if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_5X_LEG_ME)
                    {
                        // This pair passes the named constant SIG_KNX_SM_IU_C_MODE_COOL as the
                        // tenth argument, where the other pairs pass -1 or a literal. The SM pass
                        // uses the same constant in its tenth argument at the matching point.
                        CreateKNXSMObject(unit.idx, -1, 6, knxAddr++, false, true, 0, false, false, SIG_KNX_SM_IU_C_MODE_COOL, false);
                        CreateKNXSMObject(unit.idx, -1, 7, knxAddr++, true, true, 0, false, false, -1, false);
                    }


                    // Dpt1100Enabled adds a pair regardless of which OpmodeDpt value matched, so a
                    // unit can get two mode pairs here. The check still sits inside the HT
                    // exclusion.
                    if (opMode.Dpt1100Enabled)
                    {
                        CreateKNXSMObject(unit.idx, -1, 8, knxAddr++, false, true, 0, false, false, 2, false);
                        CreateKNXSMObject(unit.idx, -1, 9, knxAddr++, true, true, 0, false, false, -1, false);
                    }
                }

                // Unlike the Dpt1100 check, this one sits outside the HT block and repeats the HT
                // exclusion itself, so CHILLER and the other non-ERV types still reach it. Both
                // calls pass false as the fifth argument, unlike the false/true pairs around them.
                if (opMode.Dpt5001Enabled && unit.type != SmUnitType.HT)
                {
                    CreateKNXSMObject(unit.idx, -1, 10, knxAddr++, false, true, 0, false, false, -1, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_MODEON_COOL, knxAddr++, false, true, 0, false, false, -1, false);
                }
                // The two mode bit flags select one of three shapes. Both set gives full pairs,
                // control only gives just the first call of each pair, and status only gives just
                // the second; with neither set, nothing is created. Each shape then filters by the
                // same three unit-type groups. Example: an IU with both flags gets 10 objects here
                // (auto 2, heat/cool 4, fan/dry 4), and 5 with control only. An HE with both flags
                // gets 4, because HE is in neither the auto nor the fan/dry group.
                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    // The auto pair is limited to IU, EHS, AHU and ERV_PLUS. CHILLER and HE reach
                    // the heat/cool pairs below but not this one.
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.EHS || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV_PLUS)
                    {
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_MODE_AUTO, knxAddr++, false, true, 0, false, false, 3, false);
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_AUTO, knxAddr++, true, true, 0, false, false, -1, false);
                    }
                    // Every type that reaches this block except HT gets heat and cool. The first
                    // calls pass 4 and 5 as tenth arguments, and the second calls pass -1.
                    if (unit.type != SmUnitType.HT)
                    {
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_MODE_HEAT, knxAddr++, false, true, 0, false, false, 4, false);
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_HEAT, knxAddr++, true, true, 0, false, false, -1, false);
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_MODE_COOL, knxAddr++, false, true, 0, false, false, 5, false);
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_COOL, knxAddr++, true, true, 0, false, false, -1, false);
                    }
                    // Fan and dry bits go only to IU and AHU, with 6 and 7 as tenth arguments on
                    // the first calls.
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                    {
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_MODE_FAN, knxAddr++, false, true, 0, false, false, 6, false);
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_FAN, knxAddr++, true, true, 0, false, false, -1, false);
                        // The third argument here is the literal 20 rather than a named constant.
                        // The SM pass passes 20 as the eighth argument of the matching call, so
                        // the two passes agree. The same holds for 24 in the chiller block and 32
                        // in the fan-speed bits.
                        CreateKNXSMObject(unit.idx, -1, 20, knxAddr++, false, true, 0, false, false, 7, false);
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_DRY, knxAddr++, true, true, 0, false, false, -1, false);
                    }
                }
                else if (opMode.BitControlEnabled)
                {
                    // Control-only shape: the same type filters as the full shape, but only the
                    // first call of each pair, each keeping its tenth argument (3, 4, 5, 6, 7).
                    // Numbering therefore shifts by one object per pair compared with the full
                    // shape.
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.EHS || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV_PLUS)
                    {
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_MODE_AUTO, knxAddr++, false, true, 0, false, false, 3, false);
                    }
                    if (unit.type != SmUnitType.HT)
                    {
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_MODE_HEAT, knxAddr++, false, true, 0, false, false, 4, false);
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_MODE_COOL, knxAddr++, false, true, 0, false, false, 5, false);
                    }
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                    {
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_MODE_FAN, knxAddr++, false, true, 0, false, false, 6, false);
                        CreateKNXSMObject(unit.idx, -1, 20, knxAddr++, false, true, 0, false, false, 7, false);
                    }
                }
                else if (opMode.BitStatusEnabled)
                {
                    // Status-only shape: only the second call of each pair, every one passing true
                    // as the fifth argument and -1 as the tenth.
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.EHS || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV_PLUS)
                    {
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_AUTO, knxAddr++, true, true, 0, false, false, -1, false);
                    }
                    if (unit.type != SmUnitType.HT)
                    {
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_HEAT, knxAddr++, true, true, 0, false, false, -1, false);
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_COOL, knxAddr++, true, true, 0, false, false, -1, false);
                    }
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                    {
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_FAN, knxAddr++, true, true, 0, false, false, -1, false);
                        CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_DRY, knxAddr++, true, true, 0, false, false, -1, false);
                    }
                }

                //Custom for chiller
                if (unit.type == SmUnitType.CHILLER)
                {
                    // Only CHILLER adds these four storage objects. They follow the bit-flag
                    // objects and are created whatever the mode flags say, with 8 and 9 as tenth
                    // arguments on the first calls.
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_MODE_COOLSTORAGE, knxAddr++, false, true, 0, false, false, 8, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_COOLSTORAGE, knxAddr++, true, true, 0, false, false, -1, false);
                    CreateKNXSMObject(unit.idx, -1, 24, knxAddr++, false, true, 0, false, false, 9, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_MODE_HEATSTORAGE, knxAddr++, true, true, 0, false, false, -1, false);
                }
            }

            //Common signals FAN SPEED
            if (unit.type == SmUnitType.IU)
            {
                // Fan-speed objects exist only for IU units, so AHU, ERV and ERV_PLUS get none
                // even when the FanSpeed flags are set. DptValue picks at most one pair through
                // the else-if chain, and any other value creates no format pair.
                if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE1)
                {
                    //If DPT5010 -> Fan speed enum is DPT5010
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_FANSPEED_ENUM, knxAddr++, false, true, 0, false, false, -1, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_FANSPEED_ENUM, knxAddr++, true, true, 0, false, false, -1, false);
                }
                else if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE2)
                {
                    //If DPT5001 -> Add also Fan speed scaling
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_FANSPEED_SCALE, knxAddr++, false, true, 0, false, false, 10, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_FANSPEED_SCALE, knxAddr++, true, true, 0, false, false, -1, false);
                }

                // The same three-shape selection as the mode bits, driven here by the FanSpeed
                // flags. Both set gives three pairs (6 objects), control only gives the three
                // first calls, status only gives the three second calls, and neither gives none.
                if (fanSpeed.BitControlEnabled && fanSpeed.BitStatusEnabled)
                {
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_FANSPEED_LOW, knxAddr++, false, true, 0, false, false, 4, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_FANSPEED_LOW, knxAddr++, true, true, 0, false, false, -1, false);
                    // The tenth arguments 4, 7 and 6 on the low, mid (literal 32) and high first
                    // calls reappear on the matching second calls in the SM pass.
                    CreateKNXSMObject(unit.idx, -1, 32, knxAddr++, false, true, 0, false, false, 7, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_FANSPEED_MID, knxAddr++, true, true, 0, false, false, -1, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_FANSPEED_HIGH, knxAddr++, false, true, 0, false, false, 6, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_FANSPEED_HIGH, knxAddr++, true, true, 0, false, false, -1, false);
                }
                else if (fanSpeed.BitControlEnabled)
                {
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_FANSPEED_LOW, knxAddr++, false, true, 0, false, false, 4, false);
                    CreateKNXSMObject(unit.idx, -1, 32, knxAddr++, false, true, 0, false, false, 7, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_FANSPEED_HIGH, knxAddr++, false, true, 0, false, false, 6, false);
                }
                else if (fanSpeed.BitStatusEnabled)
                {
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_FANSPEED_LOW, knxAddr++, true, true, 0, false, false, -1, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_FANSPEED_MID, knxAddr++, true, true, 0, false, false, -1, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_FANSPEED_HIGH, knxAddr++, true, true, 0, false, false, -1, false);
                }

                // AutoEnabled is tested on its own, so the manual/auto pair is added on top of
                // whichever bit shape was chosen. Its first call passes 1 as the tenth argument.
                if (fanSpeed.AutoEnabled)
                {
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_FANSPEED_MANAUTO, knxAddr++, false, true, 0, false, false, 1, false);
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_FANSPEED_MANAUTO, knxAddr++, true, true, 0, false, false, -1, false);
                }
            }

            //Common signals VANES
            if (unit.type == SmUnitType.IU)
            {
                // IU units always get the swing pair; no option flag is involved.
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VANES_SWING, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VANES_SWING, knxAddr++, true, true, 0, false, false, -1, false);
            }

            //Common signals TEMPERATURES
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED)
            {
                // The enclosing condition groups as IU || AHU || (EHS && ENABLED), because &&
                // binds tighter than ||. So IU and AHU units always get these three objects
                // whatever unit.tempSensor holds, and only EHS depends on it.
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_SETPOINT, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_SETPOINT, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_AC_TEMP, knxAddr++, true, true, 0, false, false, -1, false);

                //IF KNX Temp Sensor is enabled, create signal to control variable temperature
                if (knxTempSensor.Enabled)
                {
                    // This is reached only for units that passed the condition above. An enabled
                    // sensor therefore adds this one object for IU, AHU or sensor-enabled EHS and
                    // has no effect for other types. It is a single call with false and no second
                    // call.
                    CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_KNX_TEMP, knxAddr++, false, true, 0, false, false, -1, false);
                }
               
            }
            // Discharge setpoints use different signal constants for IU and AHU, chosen by
            // else-if, and every other type gets none. Cool and heat are separate blocks, so an IU
            // gets its cool pair before its heat pair.
            if (unit.type == SmUnitType.IU)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_DISCH_SETPOINT_COOL_IU, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_DISCH_SETPOINT_COOL_IU, knxAddr++, true, true, 0, false, false, -1, false);
            }
            else if (unit.type == SmUnitType.AHU)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_DISCH_SETPOINT_COOL_AHU, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_DISCH_SETPOINT_COOL_AHU, knxAddr++, true, true, 0, false, false, -1, false);
            }

            if (unit.type == SmUnitType.IU)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_DISCH_SETPOINT_HEAT_IU, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_DISCH_SETPOINT_HEAT_IU, knxAddr++, true, true, 0, false, false, -1, false);
            }
            else if (unit.type == SmUnitType.AHU)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_DISCH_SETPOINT_HEAT_AHU, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_DISCH_SETPOINT_HEAT_AHU, knxAddr++, true, true, 0, false, false, -1, false);
            }

            // One current-temperature object closes the discharge group, again for IU and AHU
            // only.
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_DISCH_CURRTEMP, knxAddr++, true, true, 0, false, false, -1, false);
            }

            //Common signal ERROR CODE
            CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_ERROR_CODE, knxAddr++, true, true, 0, false, false, -1, false);

            //Common signal ERROR CODE
            if (unit.type == SmUnitType.CHILLER)
            {
                // CHILLER adds these two objects after the error-code object that every unit type
                // gets.
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_ERROR_CHILLERERROR, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_ERROR_CHILLERNUM, knxAddr++, true, true, 0, false, false, -1, false);
            }

            //Common signal FILTER SIGN
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                // The filter sign goes to IU, AHU, ERV and ERV_PLUS, but the reset below leaves
                // AHU out, so an AHU gets the sign object without a reset object.
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_FILTER_SIGN, knxAddr++, true, true, 0, false, false, -1, false);
            }

            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_FILTER_RESET, knxAddr++, false, true, 0, false, false, -1, false);
                
            }

            //Common signal UNIT STATUS
            CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_COMM_STATUS, knxAddr++, true, true, 0, false, false, -1, false);

            //Common signal RC DISABLED
            CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_RC_DISABLED, knxAddr++, false, true, 0, false, false, -1, false);
            // This pair, the communication status above and the error-code and type objects are
            // created with no condition. That makes five objects every unit type gets in each
            // pass.
            CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_RC_DISABLED, knxAddr++, true, true, 0, false, false, -1, false);

            //Common signal BUZZER SOUND
            if (unit.type == SmUnitType.IU)
            {
                // Only IU gets the buzzer object, a single call with false.
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_BUZZERSOUND, knxAddr++, false, true, 0, false, false, -1, false);
            }

            //Common signal TYPE
            CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_TYPE, knxAddr++, true, true, 0, false, false, -1, false);
            // From here on the objects mostly concern HE, HT and EHS, with CHILLER and the ERV
            // types further down. All three of HE, HT and EHS get this on/off pair.
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_HW_ONOFF, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_ONOFF, knxAddr++, true, true, 0, false, false, -1, false);
            }
            // HE and HT share one mode pair, and EHS uses its own constants in the next block.
            // These are separate ifs, but a unit has one type, so at most one applies; the SM pass
            // writes the second as else-if with the same effect.
            if (unit.type == SmUnitType.HE|| unit.type == SmUnitType.HT)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_HW_MODE_HEHT, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_MODE_HEHT, knxAddr++, true, true, 0, false, false, -1, false);
            }
            if (unit.type == SmUnitType.EHS)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_HW_MODE_EHS, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_MODE_EHS, knxAddr++, true, true, 0, false, false, -1, false);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                // The eco, standby and power pairs pass 3, 4 and 7 as tenth arguments on their
                // first calls. The SM pass repeats 3, 4 and 7 on its second calls.
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_HW_ECOMODE, knxAddr++, false, true, 0, false, false, 3, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_ECOMODE, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_HW_STANDBYMODE, knxAddr++, false, true, 0, false, false, 4, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_STANDBYMODE, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_HW_POWERMODE, knxAddr++, false, true, 0, false, false, 7, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_POWERMODE, knxAddr++, true, true, 0, false, false, -1, false);
            }

            // EHS alone gets the force pair, with 6 as the tenth argument.
            if (unit.type == SmUnitType.EHS)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_HW_FORCEMODE, knxAddr++, false, true, 0, false, false, 6, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_FORCEMODE, knxAddr++, true, true, 0, false, false, -1, false);
            }

            // One setpoint pair per type, chosen by else-if among the HE, HT and EHS constants.
            if (unit.type == SmUnitType.HE)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_HW_SETPOINT_HE, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_SETPOINT_HE, knxAddr++, true, true, 0, false, false, -1, false);
            }
            else if (unit.type == SmUnitType.HT)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_HW_SETPOINT_HT, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_SETPOINT_HT, knxAddr++, true, true, 0, false, false, -1, false);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_HW_SETPOINT_EHS, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_SETPOINT_EHS, knxAddr++, true, true, 0, false, false, -1, false);
            }

            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                // Three single objects, each passing true as the fifth argument, with no paired
                // false call.
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_HW_CURRTEMP, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_WI_TEMP, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_WO_TEMP, knxAddr++, true, true, 0, false, false, -1, false);
            }

            // The water-outlet setpoint chain also covers CHILLER, which gets a third object after
            // its pair. Types outside the chain get none.
            if (unit.type == SmUnitType.HE)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_WO_SETPOINT_HE, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_WO_SETPOINT_HE, knxAddr++, true, true, 0, false, false, -1, false);
            }
            else if (unit.type == SmUnitType.HT)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_WO_SETPOINT_HT, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_WO_SETPOINT_HT, knxAddr++, true, true, 0, false, false, -1, false);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_WO_SETPOINT_EHS, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_WO_SETPOINT_EHS, knxAddr++, true, true, 0, false, false, -1, false);
            }
            else if (unit.type == SmUnitType.CHILLER)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_WO_SETPOINT_CHILLER, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_WO_SETPOINT_CHILLER, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_WO_SETPOINT_AVGTEMP, knxAddr++, true, true, 0, false, false, -1, false);
            }

            if (unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            { 
                // ERV and ERV_PLUS get 22 objects here, eleven pairs with no option flags
                // involved. Adding the five unconditional objects plus the filter sign and reset,
                // a plain ERV gets 29 objects in each pass.
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_ONOFF, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_ONOFF, knxAddr++, true, true, 0, false, false, -1, false);
                // Some first calls here pass named constants as the tenth argument, where others
                // pass literals. The SM pass also uses named constants at the matching second
                // calls.
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_OPMODE, knxAddr++, false, true, 0, false, false, SIG_KNX_SM_IU_C_MODE_AUTO, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_OPMODE, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_BYPASSMODE, knxAddr++, false, true, 0, false, false, 3, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_BYPASSMODE, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_HEATEXMODE, knxAddr++, false, true, 0, false, false, 4, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_HEATEXMODE, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_SLEEPMODE, knxAddr++, false, true, 0, false, false, 7, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_SLEEPMODE, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_AUTOMODE, knxAddr++, false, true, 0, false, false, 6, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_AUTOMODE, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_FS_ENUM, knxAddr++, false, true, 0, false, false, SIG_KNX_SM_IU_S_MODE_AUTO, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_FS_ENUM, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_FS_SCALING, knxAddr++, false, true, 0, false, false, SIG_KNX_SM_IU_C_MODE_HEAT, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_FS_SCALING, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_FS_LOW, knxAddr++, false, true, 0, false, false, 3, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_FS_LOW, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_FS_HIGH, knxAddr++, false, true, 0, false, false, 4, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_FS_HIGH, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_VENT_FS_TURBO, knxAddr++, false, true, 0, false, false, 7, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_VENT_FS_TURBO, knxAddr++, true, true, 0, false, false, -1, false);
            }

            // Three more IU-only pairs close the KNX pass. knxAddr is not read after this, so its
            // final value is dropped.
            if (unit.type == SmUnitType.IU)
            {
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_WINDFREE, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_WINDFREE, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_AIRCLEAN, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_AIRCLEAN, knxAddr++, true, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_C_360CST, knxAddr++, false, true, 0, false, false, -1, false);
                CreateKNXSMObject(unit.idx, -1, SIG_KNX_SM_IU_S_360CST, knxAddr++, true, true, 0, false, false, -1, false);
            }

            //SM Addresses
            int smAddr;
            // smAddr starts from its own collection's count. The two passes therefore share a
            // start number only when configID is given or the two counts happen to be equal.
            // Example: with 12 KNX objects and 8 SM objects already present, the KNX pass starts
            // at 12 and this pass at 8.
            if (configID == -1)
                smAddr = mExternal._smObjects.Count;
            else
                smAddr = configID;

            //Common signals 
            if (unit.type != SmUnitType.ERV)
            {
                // C# evaluates arguments left to right, so smAddr++ passes the current value and
                // the second argument then reads the incremented one. With smAddr at 8, this call
                // gets 8 and 9 and leaves smAddr at 9, so each call receives its own number and
                // the next. The eighth argument matches the third argument of the matching KNX
                // call.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 0, 0, -1, -1, false); //Bool, 1.002, Setting ON/OFF
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 0, 1, -1, -1, false); //Bool, 1.002, Feedback ON/OFF

                // The HT and ERV exclusions follow the KNX pass exactly. In this pass the sixth
                // argument takes the false/true role of the KNX fifth argument. The seventh
                // argument groups related objects: it is 1 for every mode object here.
                if (unit.type != SmUnitType.HT)
                {
                    if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_20102)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, 2, -1, -1, false);
                        // In this pass, a tenth argument other than -1 always comes with true as
                        // both the sixth and the last argument. Here the 0 repeats the value the
                        // KNX pass put on its first call.
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, 3, -1, 0, true);
                    }
                    else if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_5X)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, 4, -1, -1, false);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, 5, -1, -1, false);
                    }
                    else if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_5X_LEG_ME)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, 6, -1, -1, false);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, 7, -1, SIG_KNX_SM_IU_C_MODE_COOL, true);
                    }

                    if (opMode.Dpt1100Enabled)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, 8, -1, -1, false);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, 9, -1, 2, true);
                    }
                }

                // As in the KNX pass, both calls pass false in the sixth argument. Their seventh
                // arguments are named constants rather than the 1 used by the mode objects around
                // them.
                if (opMode.Dpt5001Enabled && unit.type != SmUnitType.HT)
                {
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_FANSPEED_SCALE, 10, -1, -1, false);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_C_FANSPEED_LOW, SIG_KNX_SM_IU_C_MODEON_COOL, -1, -1, false);
                }
                // These are the same three shapes with the same type filters as in the KNX pass,
                // so for the same flags this block creates as many objects as its KNX counterpart.
                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.EHS || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV_PLUS)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, SIG_KNX_SM_IU_C_MODE_AUTO, -1, -1, false);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_AUTO, -1, 3, true);
                    }
                    if (unit.type != SmUnitType.HT)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, SIG_KNX_SM_IU_C_MODE_HEAT, -1, -1, false);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_HEAT, -1, 4, true);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, SIG_KNX_SM_IU_C_MODE_COOL, -1, -1, false);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_COOL, -1, 5, true);
                    }
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, SIG_KNX_SM_IU_C_MODE_FAN, -1, -1, false);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_FAN, -1, 6, true);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, 20, -1, -1, false);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_DRY, -1, 7, true);
                    }
                }
                else if (opMode.BitControlEnabled)
                {
                    // Control-only: just the calls with false in the sixth argument and -1 in the
                    // tenth.
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.EHS || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV_PLUS)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, SIG_KNX_SM_IU_C_MODE_AUTO, -1, -1, false);
                    }
                    if (unit.type != SmUnitType.HT)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, SIG_KNX_SM_IU_C_MODE_HEAT, -1, -1, false);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, SIG_KNX_SM_IU_C_MODE_COOL, -1, -1, false);
                    }
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, SIG_KNX_SM_IU_C_MODE_FAN, -1, -1, false);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, 20, -1, -1, false);
                    }
                }
                else if (opMode.BitStatusEnabled)
                {
                    // Status-only: the second calls only, each still carrying its tenth value and
                    // true last, as in the full shape.
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.EHS || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV_PLUS)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_AUTO, -1, 3, true);
                    }
                    if (unit.type != SmUnitType.HT)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_HEAT, -1, 4, true);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_COOL, -1, 5, true);
                    }
                    if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
                    {
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_FAN, -1, 6, true);
                        mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_DRY, -1, 7, true);
                    }
                }

                //Customer for chiller
                if (unit.type == SmUnitType.CHILLER)
                {
                    // Chiller storage objects use 1 as the seventh argument, like the mode bits,
                    // with tenth values 8 and 9 on the second calls.
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, SIG_KNX_SM_IU_C_MODE_COOLSTORAGE, -1, -1, false);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_COOLSTORAGE, -1, 8, true);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 1, 24, -1, -1, false);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 1, SIG_KNX_SM_IU_S_MODE_HEATSTORAGE, -1, 9, true);
                }
            }

            //Fan speed 
            if (unit.type == SmUnitType.IU)
            {
                // Fan-speed objects use 3 as the seventh argument throughout and, as in the KNX
                // pass, exist only for IU.
                if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE1)
                {
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 3, SIG_KNX_SM_IU_C_FANSPEED_ENUM, -1, -1, false);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 3, SIG_KNX_SM_IU_S_FANSPEED_ENUM, -1, -1, false);
                }
                else if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE2)
                {
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 3, SIG_KNX_SM_IU_C_FANSPEED_SCALE, -1, -1, false);
                    // The scaling pair puts the named constant SIG_KNX_SM_IU_C_MODEON_COOL in the
                    // tenth argument of its second call, whereas the KNX pass had 10 on its first
                    // call. The enum pair passes -1 in both calls.
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 3, SIG_KNX_SM_IU_S_FANSPEED_SCALE, -1, SIG_KNX_SM_IU_C_MODEON_COOL, true);
                }

                // The low, mid and high second calls carry 4, 7 and 6, the same values the KNX
                // pass put on its first calls.
                if (fanSpeed.BitControlEnabled && fanSpeed.BitStatusEnabled)
                {
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 3, SIG_KNX_SM_IU_C_FANSPEED_LOW, -1, -1, false);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 3, SIG_KNX_SM_IU_S_FANSPEED_LOW, -1, 4, true);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 3, 32, -1, -1, false);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 3, SIG_KNX_SM_IU_S_FANSPEED_MID, -1, 7, true);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 3, SIG_KNX_SM_IU_C_FANSPEED_HIGH, -1, -1, false);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 3, SIG_KNX_SM_IU_S_FANSPEED_HIGH, -1, 6, true);
                }
                else if (fanSpeed.BitControlEnabled)
                {
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 3, SIG_KNX_SM_IU_C_FANSPEED_LOW, -1, -1, false);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 3, 32, -1, -1, false);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 3, SIG_KNX_SM_IU_C_FANSPEED_HIGH, -1, -1, false);
                }
                else if (fanSpeed.BitStatusEnabled)
                {
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 3, SIG_KNX_SM_IU_S_FANSPEED_LOW, -1, 4, true);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 3, SIG_KNX_SM_IU_S_FANSPEED_MID, -1, 7, true);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 3, SIG_KNX_SM_IU_S_FANSPEED_HIGH, -1, 6, true);
                }

                // The manual/auto second call carries 1 in the tenth argument, matching the KNX
                // first call.
                if (fanSpeed.AutoEnabled)
                {
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 3, SIG_KNX_SM_IU_C_FANSPEED_MANAUTO, -1, -1, false);
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 3, SIG_KNX_SM_IU_S_FANSPEED_MANAUTO, -1, 1, true);
                }

            }

            //Common signals for SM IU status VANES
            if (unit.type == SmUnitType.IU)
            {
                // Vanes use 4 as the seventh argument and no tenth value.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 4, SIG_KNX_SM_IU_C_VANES_SWING, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 4, SIG_KNX_SM_IU_S_VANES_SWING, -1, -1, false);
            }

            //Common signals for SM SM IU status TEMPERATURES
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || unit.type == SmUnitType.EHS && unit.tempSensor == SmTempSensor.ENABLED)
            {
                // Grouped as in the KNX pass: && binds first, so IU and AHU always enter and EHS
                // enters only with unit.tempSensor ENABLED. The setpoint pair uses 2 as the
                // seventh argument and the measured temperature uses 5.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 2, SIG_KNX_SM_IU_C_SETPOINT, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 2, SIG_KNX_SM_IU_S_SETPOINT, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 5, SIG_KNX_SM_IU_S_AC_TEMP, -1, -1, false);

                
                if (knxTempSensor.Enabled)
                {
                    // The single KNX-sensor object passes a named constant as its seventh argument
                    // instead of the 2 or 5 used by its neighbours. As in the KNX pass, it has no
                    // second call.
                    mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_FANSPEED_LOW, SIG_KNX_SM_IU_C_KNX_TEMP, -1, -1, false);
                }
                
            }
            if (unit.type == SmUnitType.IU)
            {
                // The seventh argument is 6 for the cool discharge pair and 7 for heat, whichever
                // of the IU or AHU constants is chosen.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 6, SIG_KNX_SM_IU_C_DISCH_SETPOINT_COOL_IU, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 6, SIG_KNX_SM_IU_S_DISCH_SETPOINT_COOL_IU, -1, -1, false);
            }
            else if (unit.type == SmUnitType.AHU)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 6, SIG_KNX_SM_IU_C_DISCH_SETPOINT_COOL_AHU, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 6, SIG_KNX_SM_IU_S_DISCH_SETPOINT_COOL_AHU, -1, -1, false);
            }

            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 7, SIG_KNX_SM_IU_C_DISCH_SETPOINT_HEAT_IU, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 7, SIG_KNX_SM_IU_S_DISCH_SETPOINT_HEAT_IU, -1, -1, false);
            }
            else if (unit.type == SmUnitType.AHU)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 7, SIG_KNX_SM_IU_C_DISCH_SETPOINT_HEAT_AHU, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 7, SIG_KNX_SM_IU_S_DISCH_SETPOINT_HEAT_AHU, -1, -1, false);
            }
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU)
            {
                // The discharge current temperature uses 8 as the seventh argument, and the
                // error-code object after it uses 9.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 8, SIG_KNX_SM_IU_S_DISCH_CURRTEMP, -1, -1, false);
            }

            //Common signal for SM CURRENT ERROR CODE
            mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 9, SIG_KNX_SM_IU_S_ERROR_CODE, -1, -1, false);

            //Common signal for SM CHILLER ERROR CODE
            if (unit.type == SmUnitType.CHILLER)
            {
                // The chiller's two extra error objects follow the common one. The second passes a
                // named constant as its seventh argument rather than a literal.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 10, SIG_KNX_SM_IU_S_ERROR_CHILLERERROR, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_MODEON_COOL, SIG_KNX_SM_IU_S_ERROR_CHILLERNUM, -1, -1, false);
            }

            //Common signal for SM FILTER SIGN
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.AHU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                // From here on the seventh argument is often a named constant rather than a small
                // literal. The two calls of a pair still share one value.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_MODE_AUTO, SIG_KNX_SM_IU_S_FILTER_SIGN, -1, -1, false);
            }

            //Common signal for SM FILTER RESET
            if (unit.type == SmUnitType.IU || unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_MODE_AUTO, SIG_KNX_SM_IU_C_FILTER_RESET, -1, -1, false);
            }

            //Common signal for SM STATUS
            mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_MODE_HEAT, SIG_KNX_SM_IU_S_COMM_STATUS, -1, -1, false);

            //Common signal for SM RC DISABLED
            mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_MODE_HEAT, SIG_KNX_SM_IU_C_RC_DISABLED, -1, -1, false);
            // Like the error-code, status and type objects around it, this remote-control pair is
            // created for every unit type.
            mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_HEAT, SIG_KNX_SM_IU_S_RC_DISABLED, -1, -1, false);

            //Common signal for SM BUZZER SOUND
            if (unit.type == SmUnitType.IU)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_C_MODE_COOL, SIG_KNX_SM_IU_C_BUZZERSOUND, -1, -1, false);
            }

            //Common signal for SM TYPE
            mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_COOL, SIG_KNX_SM_IU_S_TYPE, -1, -1, false);
            // HE, HT and EHS get the on/off pair with SIG_KNX_SM_IU_C_MODE_FAN as the seventh
            // argument. Their mode, eco, standby, power and force calls below all use
            // SIG_KNX_SM_IU_S_MODE_FAN.
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_C_MODE_FAN, SIG_KNX_SM_IU_C_HW_ONOFF, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_MODE_FAN, SIG_KNX_SM_IU_S_HW_ONOFF, -1, -1, false);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_C_HW_MODE_HEHT, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_S_HW_MODE_HEHT, -1, -1, false);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                // This is an else-if here where the KNX pass uses a separate if. Because a unit
                // has one type, both forms create the EHS pair only for EHS.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_C_HW_MODE_EHS, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_S_HW_MODE_EHS, -1, -1, false);
            }
            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {
                // The eco, standby and power second calls carry 3, 4 and 7, the values the KNX
                // pass put on the matching first calls.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_C_HW_ECOMODE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_S_HW_ECOMODE, -1, 3, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_C_HW_STANDBYMODE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_S_HW_STANDBYMODE, -1, 4, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_C_HW_POWERMODE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_S_HW_POWERMODE, -1, 7, true);
            }

            if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_C_HW_FORCEMODE, -1, -1, false);
                // The force second call carries 6, as the KNX first call did.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_FAN, SIG_KNX_SM_IU_S_HW_FORCEMODE, -1, 6, true);
            }

            if (unit.type == SmUnitType.HE)
            {
                // Hot-water setpoints share the literal 20 as the seventh argument across HE, HT
                // and EHS.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 20, SIG_KNX_SM_IU_C_HW_SETPOINT_HE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 20, SIG_KNX_SM_IU_S_HW_SETPOINT_HE, -1, -1, false);
            }
            else if (unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 20, SIG_KNX_SM_IU_C_HW_SETPOINT_HT, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 20, SIG_KNX_SM_IU_S_HW_SETPOINT_HT, -1, -1, false);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 20, SIG_KNX_SM_IU_C_HW_SETPOINT_EHS, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 20, SIG_KNX_SM_IU_S_HW_SETPOINT_EHS, -1, -1, false);
            }

            if (unit.type == SmUnitType.HE || unit.type == SmUnitType.HT || unit.type == SmUnitType.EHS)
            {

                // Each of these three temperature objects passes a different named constant as its
                // seventh argument, unlike the shared values in the pairs above.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_DRY, SIG_KNX_SM_IU_S_HW_CURRTEMP, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_MODE_COOLSTORAGE, SIG_KNX_SM_IU_S_WI_TEMP, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_COOLSTORAGE, SIG_KNX_SM_IU_S_WO_TEMP, -1, -1, false);
            }

            if (unit.type == SmUnitType.HE)
            {
                // Water-outlet setpoints share the literal 24. The chiller's extra
                // average-temperature object uses a named constant instead.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 24, SIG_KNX_SM_IU_C_WO_SETPOINT_HE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 24, SIG_KNX_SM_IU_S_WO_SETPOINT_HE, -1, -1, false);
            }  
            else if (unit.type == SmUnitType.HT)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 24, SIG_KNX_SM_IU_C_WO_SETPOINT_HT, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 24, SIG_KNX_SM_IU_S_WO_SETPOINT_HT, -1, -1, false);
            }
            else if (unit.type == SmUnitType.EHS)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 24, SIG_KNX_SM_IU_C_WO_SETPOINT_EHS, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 24, SIG_KNX_SM_IU_S_WO_SETPOINT_EHS, -1, -1, false);
            }
            else if (unit.type == SmUnitType.CHILLER)
            {
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 24, SIG_KNX_SM_IU_C_WO_SETPOINT_CHILLER, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 24, SIG_KNX_SM_IU_S_WO_SETPOINT_CHILLER, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_MODE_HEATSTORAGE, SIG_KNX_SM_IU_S_WO_SETPOINT_AVGTEMP, -1, -1, false);
            }

            if (unit.type == SmUnitType.ERV || unit.type == SmUnitType.ERV_PLUS)
            {
                // The ERV block uses three seventh-argument values: SIG_KNX_SM_IU_C_FANSPEED_ENUM
                // for on/off, SIG_KNX_SM_IU_S_FANSPEED_ENUM for the five mode pairs, and
                // SIG_KNX_SM_IU_C_FANSPEED_SCALE for the five fan-speed pairs. Every second call
                // after the on/off pair carries a tenth value and true.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_C_FANSPEED_ENUM, SIG_KNX_SM_IU_C_VENT_ONOFF, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_FANSPEED_ENUM, SIG_KNX_SM_IU_S_VENT_ONOFF, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_FANSPEED_ENUM, SIG_KNX_SM_IU_C_VENT_OPMODE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_FANSPEED_ENUM, SIG_KNX_SM_IU_S_VENT_OPMODE, -1, SIG_KNX_SM_IU_C_MODE_AUTO, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_FANSPEED_ENUM, SIG_KNX_SM_IU_C_VENT_BYPASSMODE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_FANSPEED_ENUM, SIG_KNX_SM_IU_S_VENT_BYPASSMODE, -1, 3, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_FANSPEED_ENUM, SIG_KNX_SM_IU_C_VENT_HEATEXMODE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_FANSPEED_ENUM, SIG_KNX_SM_IU_S_VENT_HEATEXMODE, -1, 4, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_FANSPEED_ENUM, SIG_KNX_SM_IU_C_VENT_SLEEPMODE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_FANSPEED_ENUM, SIG_KNX_SM_IU_S_VENT_SLEEPMODE, -1, 7, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_FANSPEED_ENUM, SIG_KNX_SM_IU_C_VENT_AUTOMODE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_FANSPEED_ENUM, SIG_KNX_SM_IU_S_VENT_AUTOMODE, -1, 6, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_C_FANSPEED_SCALE, SIG_KNX_SM_IU_C_VENT_FS_ENUM, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_FANSPEED_SCALE, SIG_KNX_SM_IU_S_VENT_FS_ENUM, -1, SIG_KNX_SM_IU_S_MODE_AUTO, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_C_FANSPEED_SCALE, SIG_KNX_SM_IU_C_VENT_FS_SCALING, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_FANSPEED_SCALE, SIG_KNX_SM_IU_S_VENT_FS_SCALING, -1, SIG_KNX_SM_IU_S_MODE_HEAT, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_C_FANSPEED_SCALE, SIG_KNX_SM_IU_C_VENT_FS_LOW, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_FANSPEED_SCALE, SIG_KNX_SM_IU_S_VENT_FS_LOW, -1, 3, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_C_FANSPEED_SCALE, SIG_KNX_SM_IU_C_VENT_FS_HIGH, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_FANSPEED_SCALE, SIG_KNX_SM_IU_S_VENT_FS_HIGH, -1, 4, true);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_C_FANSPEED_SCALE, SIG_KNX_SM_IU_C_VENT_FS_TURBO, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_FANSPEED_SCALE, SIG_KNX_SM_IU_S_VENT_FS_TURBO, -1, 7, true);
            }

            if (unit.type == SmUnitType.IU)
            {
                // These are the last three IU pairs. smAddr is not read after them, and because
                // both passes create the same count, the two counters end advanced by the same
                // amount.
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_S_FANSPEED_MID, SIG_KNX_SM_IU_C_WINDFREE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_S_FANSPEED_MID, SIG_KNX_SM_IU_S_WINDFREE, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, 32, SIG_KNX_SM_IU_C_AIRCLEAN, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, 32, SIG_KNX_SM_IU_S_AIRCLEAN, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, false, SIG_KNX_SM_IU_C_FANSPEED_HIGH, SIG_KNX_SM_IU_C_360CST, -1, -1, false);
                mExternal.CreateSMObject(smAddr++, smAddr, unit.idx, false, true, true, SIG_KNX_SM_IU_C_FANSPEED_HIGH, SIG_KNX_SM_IU_S_360CST, -1, -1, false);
            }
        }

    }
}
