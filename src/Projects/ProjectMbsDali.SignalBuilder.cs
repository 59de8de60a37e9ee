/*
 * Builds the signal objects for one DALI target on a port: a group, the broadcast address, or a
 * binary input. Each builder works in two phases. It first adds a run of MBS objects through
 * CreateDALIMBSObject, then adds a run of external DALI objects through
 * mExternal.CreateDaliObject. Both runs list the same signal constants in the same order, so the
 * n-th MBS object and the n-th external object describe the same signal. Object numbers come from
 * a running counter that restarts for each phase, either at the current size of that phase's list
 * or at the caller's configID, so the calls must keep their order for numbering to stay
 * consistent.
 */
using QuameTix.Protocols;
using QuameTix.Protocols.DALI;
using System;
using System.Linq;

namespace QuameTix.Projects
{
    public partial class ProjectMbsDali : Project
    {
        #region Signal Builder
        /// <summary>
        /// Create DALI group signals
        /// </summary>
        /// <param name="portIndex"></param>
        /// <param name="group"></param>
        void CreateSignalsWithParamsGroup(int portIndex, DaliGroup group, int configID)
        {
            // Running object number shared by both phases of this method. Each creation call takes
            // the current value and post-increments it, and it is reassigned before the external
            // phase.
            int numObject;
            #region MBS Objects
            // A configID of -1 means "append after what exists": numbering starts at the current
            // MbsObjects count. Any other value, including other negatives, is used unchanged as
            // the first number. Example: with 30 MBS objects already present and configID -1, the
            // fifteen group objects get numbers 30 through 44; with configID 100 they get 100
            // through 114.
            if (configID == -1)
                numObject = mInternal.MbsObjects.Count;
            else
                numObject = configID;
            #region Group
            // The group's Index is the first argument of every MBS call in this method, tying all
            // fifteen objects to that group. A null group throws on this first access, before any
            // object has been created.
            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_ARCPOWER_LVL,
                portIndex,
                numObject++);

            // Each call passes numObject++ so the object receives the current number and the next
            // call sees one more. Inserting or reordering calls shifts the number of every later
            // signal.
            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_ARC_POWERONOFF,
                portIndex,
                numObject++);

            // Like the calls around it, this one relies on the optional parameters of
            // CreateDALIMBSObject for signal type and data type; only the two recall calls below
            // set them.
            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_STEP_UPDOWN,
                portIndex,
                numObject++);

            // Recall-min-level is one of only two group signals that name type GROUP and dataType
            // 1 explicitly. The broadcast builder gives the same two recall signals the value 1,
            // where all its other signals get 2.
            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_RECALL_MINLEVEL,
                portIndex,
                numObject++,
                type: DaliSignalType.GROUP,
                dataType: 1);

            // Same explicit type and dataType as the recall-min call above; the two recall signals
            // are kept consistent with each other.
            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_RECALL_MAXLEVEL,
                portIndex,
                numObject++,
                type: DaliSignalType.GROUP,
                dataType: 1);

            // From here the group calls return to the four-argument form, so the scene, fade,
            // level and power-on signals all take CreateDALIMBSObject's defaults.
            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_GOTO_SCENE,
                portIndex,
                numObject++);

            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_STORE_CURRLEVAN_ASSCENE,
                portIndex,
                numObject++);

            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_CLEARREMOVE_SCENE,
                portIndex,
                numObject++);

            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_SET_FADETIME,
                portIndex,
                numObject++);

            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_SET_FADERATE,
                portIndex,
                numObject++);

            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_SET_MINLVL,
                portIndex,
                numObject++);

            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_SET_MAXLVL,
                portIndex,
                numObject++);

            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_SET_POWERON_LVLTIME,
                portIndex,
                numObject++);

            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_SET_SYSFAILURE_LVL,
                portIndex,
                numObject++);

            // The last call passes numObject without ++ because the counter is not read again in
            // this phase. The fifteenth object therefore gets start + 14. A signal appended after
            // it needs ++ added here, or two objects would share a number.
            CreateDALIMBSObject(
                group.Index,
                SIG_DALI_GROUP_SET_V4MULTICMD,
                portIndex,
                numObject);
            #endregion //Group
            #endregion

            #region External Objects
            // The counter restarts for the external list from _dlObjects.Count, or from configID.
            // When configID is given, each external object gets the same number as its MBS
            // partner. With -1 the two runs line up only if both lists were the same size.
            // Example: 30 MBS objects and 50 external objects give MBS numbers 30–44 but external
            // numbers 50–64.
            if (configID == -1)
                numObject = mExternal._dlObjects.Count;
            else
                numObject = configID;
            #region Group
            // Argument layout shared by every external group call: object number, port, then five
            // target slots with group.Index in the second slot and -1 in the rest, then the flags
            // false, true, false. After these come a numeric value, the signal constant, the
            // signal type, the read type NONE, and -1, false.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                128,
                SIG_DALI_GROUP_ARCPOWER_LVL,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            // The numeric value rises by one per signal in list order: 128 for the first group
            // signal, 129 here, and so on up to 141 for the fourteenth.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                129,
                SIG_DALI_GROUP_ARC_POWERONOFF,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                130,
                SIG_DALI_GROUP_STEP_UPDOWN,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            // Recall-min-level needs no special arguments here, unlike the MBS phase. Every
            // external group call uses the same flags and read type and differs only in number,
            // value and signal constant.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                131,
                SIG_DALI_GROUP_RECALL_MINLEVEL,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                132,
                SIG_DALI_GROUP_RECALL_MAXLEVEL,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                133,
                SIG_DALI_GROUP_GOTO_SCENE,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                134,
                SIG_DALI_GROUP_STORE_CURRLEVAN_ASSCENE,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                135,
                SIG_DALI_GROUP_CLEARREMOVE_SCENE,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            // Fade-time is the ninth signal, so with a starting number of 50 it becomes object 58
            // with value 136.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                136,
                SIG_DALI_GROUP_SET_FADETIME,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                137,
                SIG_DALI_GROUP_SET_FADERATE,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                138,
                SIG_DALI_GROUP_SET_MINLVL,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                139,
                SIG_DALI_GROUP_SET_MAXLVL,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            // Power-on level/time takes value 140 and system-failure level below takes 141, ending
            // the consecutive run that began at 128.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                140,
                SIG_DALI_GROUP_SET_POWERON_LVLTIME,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                141,
                SIG_DALI_GROUP_SET_SYSFAILURE_LVL,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);

            // The final group signal breaks the consecutive run: it passes 162 rather than 142.
            // Like the last MBS call, it uses numObject without ++, so it gets start + 14.
            mExternal.CreateDaliObject(
                numObject,
                portIndex,
                -1, group.Index, -1, -1, -1,
                false, true, false,
                162,
                SIG_DALI_GROUP_SET_V4MULTICMD,
                DaliSignalType.GROUP,
                DaliReadType.NONE,
                -1, false);
            #endregion
            #endregion

        }

        /// <summary>
        /// Create DALI broadcast signals
        /// </summary>
        /// <param name="portIndex"></param>
        void CreateSignalsWithParamsBroadcast(int portIndex, int configID)
        {
            // Same two-phase numbering as the group builder, but there is no index argument
            // because broadcast signals target no single group or input.
            int numObject;
            #region MBS Objects
            // Example: with configID -1 and 12 existing MBS objects, the fifteen broadcast objects
            // take numbers 12 through 26.
            if (configID == -1)
                numObject = mInternal.MbsObjects.Count;
            else
                numObject = configID;
            #region Broadcast
            // First argument -1 marks the absence of a group or input index. Every broadcast call
            // passes the same positional tail: -1, BDCAST, a small number, true, true, -1, false.
            // Only the number after the signal type changes, 2 here.
            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_ARCPOWER_LVL,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            // Positional arguments must stay in CreateDALIMBSObject's parameter order. Unlike the
            // named type: and dataType: arguments in the group builder, moving one of them here
            // silently changes its meaning.
            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_ARC_POWER_ONOFF,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_STEP_UPDOWN,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            // Recall-min-level passes 1 instead of 2 after the signal type, as does
            // recall-max-level next. This matches the dataType 1 the group builder gives the same
            // two signals.
            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_RECALL_MINLEVEL,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 1, true, true, -1, false);

            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_RECALL_MAXLEVEL,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 1, true, true, -1, false);

            // Goto-scene returns to 2, as do all the remaining broadcast signals through the
            // multi-command entry.
            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_GOTO_SCENE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_STORE_CURRLVL_ASSCENE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_CLEARREMOVE_SCENE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_SET_FADETIME,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_SET_FADERATE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_SET_MINLVL,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_SET_MAXLEVEL,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_SET_POWERON_LVL,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_SET_SYSFAILURE_LVL,
                portIndex,
                numObject++,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);

            // Fifteenth and last broadcast MBS object, numbered start + 14. It has no increment
            // because the counter is reset right after.
            CreateDALIMBSObject(
                -1,
                SIG_DALI_BDCAST_SET_V4MULTICMD,
                portIndex,
                numObject,
                -1, DaliSignalType.BDCAST, 2, true, true, -1, false);
            #endregion //Broadcast
            #endregion

            #region External Objects
            // External numbering restarts independently of the MBS phase. With -1 it follows
            // _dlObjects.Count, so MBS and external numbers agree only when configID is supplied
            // or the lists are the same size.
            if (configID == -1)
                numObject = mExternal._dlObjects.Count;
            else
                numObject = configID;
            #region Broadcast
            // All five target slots are -1, unlike the group version, which puts group.Index in
            // the second slot. This is what distinguishes a broadcast entry from a group entry
            // with the same value and flags.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                128,
                SIG_DALI_BDCAST_ARCPOWER_LVL,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            // Values follow the group builder exactly: 128 through 141 in the same signal order.
            // Group and broadcast entries for the same operation carry the same value and differ
            // only in target slots, signal constant and signal type.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                129,
                SIG_DALI_BDCAST_ARC_POWER_ONOFF,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                130,
                SIG_DALI_BDCAST_STEP_UPDOWN,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                131,
                SIG_DALI_BDCAST_RECALL_MINLEVEL,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                132,
                SIG_DALI_BDCAST_RECALL_MAXLEVEL,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                133,
                SIG_DALI_BDCAST_GOTO_SCENE,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                134,
                SIG_DALI_BDCAST_STORE_CURRLVL_ASSCENE,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                135,
                SIG_DALI_BDCAST_CLEARREMOVE_SCENE,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            // Ninth broadcast signal, value 136, matching the group fade-time entry.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                136,
                SIG_DALI_BDCAST_SET_FADETIME,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                137,
                SIG_DALI_BDCAST_SET_FADERATE,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                138,
                SIG_DALI_BDCAST_SET_MINLVL,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                139,
                SIG_DALI_BDCAST_SET_MAXLEVEL,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                140,
                SIG_DALI_BDCAST_SET_POWERON_LVL,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                141,
                SIG_DALI_BDCAST_SET_SYSFAILURE_LVL,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);

            // Last broadcast entry: value 162 after the 128–141 run, and no increment, giving
            // start + 14.
            mExternal.CreateDaliObject(
                numObject,
                portIndex,
                -1, -1, -1, -1, -1,
                false, true, false,
                162,
                SIG_DALI_BDCAST_SET_V4MULTICMD,
                DaliSignalType.BDCAST,
                DaliReadType.NONE,
                -1, false);
            #endregion
            #endregion
        }

        /// <summary>
        /// Create DALI Bynari Input signals
        /// </summary>
        /// <param name="portIndex"></param>
        /// <param name="bi"></param>
        void CreateSignalsWithParamsBI(int portIndex, DaliBinaryInput bi, int configID)
        {
            // Binary-input builder, same two-phase counter scheme but with nineteen signals: ten
            // status/configuration signals followed by nine matching set signals.
            int numObject;
            #region MBS Objects
            // Example: configID 100 numbers the nineteen MBS objects 100 through 118. With -1 they
            // follow the current MbsObjects count.
            if (configID == -1)
                numObject = mInternal.MbsObjects.Count;
            else
                numObject = configID;
            #region BinaryInput
            // bi.Index is the first argument of every call in this method. A null bi throws here
            // before any object exists. The ten reading signals pass 0 after the signal type,
            // where the set signals pass 2.
            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_STATUS,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 0, true, true, -1, false);

            // Same positional tail as the status call: -1, BININPUTS, 0, true, true, -1, false.
            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_MODE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 0, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SWITCH_CONFIG,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 0, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SWITCH_LEVEL,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 0, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SWITCH_SCENE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 0, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_DIMMER_STEPMODE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 0, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_DIMMER_STEPTIME,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 0, true, true, -1, false);

            // The target mode, group and short-address signals follow the dimmer ones. Their order
            // must match the external list below so paired numbers refer to the same signal.
            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_TARGET_MODE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 0, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_TARGET_GROUP,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 0, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_TARGET_SA,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 0, true, true, -1, false);

            // First set signal, the eleventh object, numbered start + 10. From here the value
            // after the signal type changes from 0 to 2.
            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SET_MODE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 2, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SET_SWITCH_CONFIG,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 2, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SET_SWITCH_LEVEL,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 2, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SET_SWITCH_SCENE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 2, true, true, -1, false);

            // Set-dimmer-step-mode, fifteenth object: start + 14.
            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SET_DIMMER_STEPMODE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 2, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SET_DIMMER_STEPTIME,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 2, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SET_TARGET_MODE,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 2, true, true, -1, false);

            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SET_TARGET_GROUP,
                portIndex,
                numObject++,
                -1, DaliSignalType.BININPUTS, 2, true, true, -1, false);

            // Nineteenth and last MBS object, numbered start + 18, without an increment.
            CreateDALIMBSObject(
                bi.Index,
                SIG_DALI_BI_SET_TARGET_SA,
                portIndex,
                numObject,
                -1, DaliSignalType.BININPUTS, 2, true, true, -1, false);
            #endregion
            #endregion

            #region External Objects
            // External counter restarts. With configID 100 the external run also spans 100–118, so
            // each external object shares its MBS partner's number.
            if (configID == -1)
                numObject = mExternal._dlObjects.Count;
            else
                numObject = configID;
            #region BinaryInput


            // bi.Index goes in the third target slot, not the second used for groups. The reading
            // signals set all three flags to false, true, true. This first one passes the
            // SIG_DALI_POWERON_LVL constant as its value where the others use literals.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, true,
                SIG_DALI_POWERON_LVL,
                SIG_DALI_BI_STATUS,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            // Values for the reading signals are not consecutive: 0, 1, 2 and 3 for mode and
            // switch settings, then 6 through 9 for the dimmer and target-mode/group signals.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, true,
                0,
                SIG_DALI_BI_MODE,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, true,
                1,
                SIG_DALI_BI_SWITCH_CONFIG,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, true,
                2,
                SIG_DALI_BI_SWITCH_LEVEL,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, true,
                3,
                SIG_DALI_BI_SWITCH_SCENE,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            // Dimmer step mode jumps to 6, skipping 4 and 5, and step time takes 7. The value is
            // tied to the signal, not to its position in the list.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, true,
                6,
                SIG_DALI_BI_DIMMER_STEPMODE,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, true,
                7,
                SIG_DALI_BI_DIMMER_STEPTIME,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, true,
                8,
                SIG_DALI_BI_TARGET_MODE,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, true,
                9,
                SIG_DALI_BI_TARGET_GROUP,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            // The target short-address entry passes the SIG_DALI_MAX_LVL constant as its value. It
            // closes the ten reading entries, the tenth being start + 9.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, true,
                SIG_DALI_MAX_LVL,
                SIG_DALI_BI_TARGET_SA,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            // Set signals change the third flag to false, matching the group and broadcast
            // entries, and use values from 128 upward. Set-mode here is the eleventh external
            // object, start + 10.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, false,
                128,
                SIG_DALI_BI_SET_MODE,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, false,
                129,
                SIG_DALI_BI_SET_SWITCH_CONFIG,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, false,
                130,
                SIG_DALI_BI_SET_SWITCH_LEVEL,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            // Set-switch-scene takes 131. The next value jumps to 134, mirroring the gap between 3
            // and 6 among the reading signals.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, false,
                131,
                SIG_DALI_BI_SET_SWITCH_SCENE,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            // Set-dimmer-step-mode uses 134 and set-dimmer-step-time below uses 135.
            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, false,
                134,
                SIG_DALI_BI_SET_DIMMER_STEPMODE,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, false,
                135,
                SIG_DALI_BI_SET_DIMMER_STEPTIME,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, false,
                136,
                SIG_DALI_BI_SET_TARGET_MODE,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            mExternal.CreateDaliObject(
                numObject++,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, false,
                137,
                SIG_DALI_BI_SET_TARGET_GROUP,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);

            // Last binary-input entry: value 138, start + 18, with no increment because nothing
            // follows.
            mExternal.CreateDaliObject(
                numObject,
                portIndex,
                -1, -1, bi.Index, -1, -1,
                false, true, false,
                138,
                SIG_DALI_BI_SET_TARGET_SA,
                DaliSignalType.BININPUTS,
                DaliReadType.NONE,
                -1, false);
            #endregion
            #endregion
        }
        #endregion //Signal Builder

    }
}
