/*
 * Builds, for one group of a MiniE controller behind a KNX gateway, internal KNX objects and
 * matching external ME objects. Which signals it creates depends on the group type, the controller
 * model, the compatibility mode and the operating-mode, fan, vane and sensor options. One method
 * makes two passes in a fixed order: it appends to mInternal through CreateKNXMEObject, then to
 * mExternal through mExternal.CreateMEObject. A local counter c numbers each pass, starting at the
 * target list's count or at a caller-supplied configID. Both passes walk the same sections under
 * the same conditions, so the two lists grow by the same number of objects in the same order,
 * mostly as control/status pairs.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using QuameTix.Protocols.ME;
using QuameTix.Protocols.KNX;

namespace QuameTix.Projects
{   
    /// <summary>
    /// Construye los objetos externos e internos para el MAPS en caso de tener un controlador MiniE conectado a una pasarela KNX
    /// </summary>
    public partial class ProjectKnxMe : Project
    {   
        /// <summary>
        /// Appends every object for one group and returns nothing; the added objects are the only
        /// result and the final value of c is dropped. group.idx and g50Index go unchanged into
        /// every call, so all objects made here carry the same pair. With the default configID of
        /// -1 each pass continues after the objects already in its list. Any other value becomes
        /// the first index of both passes: configID 100 numbers the internal objects 100, 101, ...
        /// and the external ones again from 100.
        /// </summary>
        private void CreateSignalsWithParams(int g50Index, ControllerModel controllerModel, CompatibilityMode compatibility, MeGroup group, OperatingMode opMode, FanSpeed fanSpeed, KnxTempSensor tempSensor, VanePosition vanePos, int configID = -1)
        {
            //Interno
            int c;
            // c is the running index. c++ passes the current value and then increments, so each
            // call gets the next number. With 40 objects already in mInternal._knxObjects and no
            // configID, the two on/off objects below get 40 and 41. Inserting, removing or
            // reordering any call below shifts the index of every later object in the same pass,
            // and the external pass then no longer lines up with it position by position.
            if (configID == -1)
                c = mInternal._knxObjects.Count;
            else
                c = configID;

            //ID 0 para escribir en el bloque 0 el Actual
            CreateKNXMEObject(group.idx, g50Index, 0, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
            //ID 1 para leer en el bloque 0
            CreateKNXMEObject(group.idx, g50Index, 1, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

            // Operating-mode objects for AU and FU groups. At most one of the three DPT branches
            // below runs, and none if OpmodeDpt holds another value. The 1100, 5001 and bit
            // sections that follow are separate ifs, so they add objects on top of the chosen DPT
            // pair. In nearly every pair in this method the first object has in_out false, which
            // the file's own comments mark as coming from KNX, and the second has in_out true.
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                //ID 2/3 para mandar o recibir el valor del modo de funcionamiento
                if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_20102)
                {
                    // DPT_20102 pair. The control object passes a positional actual of 0 while its
                    // partner passes -1. Throughout the internal pass, a value other than -1 for
                    // actual appears only on in_out false objects; every in_out true object gets
                    // -1. The external pass does the reverse.
                    CreateKNXMEObject(group.idx, g50Index, 2, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 0, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, 3, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
                else if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_5X)                          // 1 bit per mode
                {
                    //ID 4/5
                    CreateKNXMEObject(group.idx, g50Index, 4, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: SIG_KNX_ME_S_SBACK_COOLMODE_IC, defaultValue: false);
                    // DPT_5X pair. Its control object takes actual from a named signal constant
                    // rather than a literal, so whatever that constant holds is stored. Its status
                    // object keeps -1, like every in_out true object in this pass.
                    CreateKNXMEObject(group.idx, g50Index, 5, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
                else if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_5X_LEG_ME)                   // 1 bit per mode
                {
                    //ID 6/7
                    CreateKNXMEObject(group.idx, g50Index, 6, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: SIG_KNX_ME_S_AUTOMODE_LS, defaultValue: false);
                    // DPT_5X_LEG_ME pair, built like the DPT_5X one, with another named constant
                    // as the control object's actual.
                    CreateKNXMEObject(group.idx, g50Index, 7, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }

                // INICIO MODO 1100
                if (opMode.Dpt1100Enabled)
                {

                    // DPT 1100 objects are added whenever Dpt1100Enabled is set, independent of
                    // which DPT branch ran above. An AU group with DPT_20102 and 1100 enabled
                    // therefore gets four mode objects here before any bit objects, and c advances
                    // by four.
                    CreateKNXMEObject(group.idx, g50Index, 8, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 5, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, 9, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                }
                
                //INICIO MODO 5001
                if (opMode.Dpt5001Enabled)
                {
                    // Unlike the other pairs, both 5001 objects are created with in_out false and
                    // actual -1, so this section adds two objects and neither is in_out true. The
                    // external pass matches this with two objects whose feedback flag is false,
                    // which keeps the two lists in step.
                    CreateKNXMEObject(group.idx, g50Index, 10, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, 11, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
               
                //INICIO MODO SEGUN BIT
                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    //ID 12/13 bit heat
                    CreateKNXMEObject(group.idx, g50Index, 12, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 6, defaultValue: false);
                    // The bit section is an if / else-if chain on the two flags. Both flags give
                    // five interleaved pairs (heat, cool, fan, dry, auto), control alone gives
                    // only the five in_out false objects, status alone only the five in_out true
                    // ones, and neither flag adds nothing. With both flags set, c advances by 10
                    // here. The control objects carry actual 6 to 10 in the order written, so
                    // reordering the calls changes which bit gets which value.
                    CreateKNXMEObject(group.idx, g50Index, 13, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    
                    //ID 14/15 bit cool
                    CreateKNXMEObject(group.idx, g50Index, 14, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 7, defaultValue: false);
                    // From here the signal ID argument comes from named constants instead of
                    // literals. The same constants reappear elsewhere in this method as actual
                    // values and as numeric arguments, and the stored value is whatever the
                    // constant holds. Change such a constant only with all of its uses in mind.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_HEATMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                      
                    //ID 16/17 bit fan
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_COOLMODE_IC, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 8, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_COOLMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    
                    //ID 18/19 bit dry
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANMODE_IC, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 9, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    //ID 20/21 bit auto
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_DRYMODE_IC, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 10, defaultValue: false);
                    // Auto bit pair, last of the combined branch; its control object carries
                    // actual 10.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_DRYMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
                else if (opMode.BitControlEnabled)
                {
                    //ID 12 bit heat
                    CreateKNXMEObject(group.idx, g50Index, 12, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 6, defaultValue: false);

                    //ID 14 bit cool
                    CreateKNXMEObject(group.idx, g50Index, 14, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 7, defaultValue: false);

                    //ID 16 bit fan
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_COOLMODE_IC, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 8, defaultValue: false);

                    //ID 18 bit dry
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANMODE_IC, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 9, defaultValue: false);

                    //ID 20 bit auto
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_DRYMODE_IC, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 10, defaultValue: false);
                }
                else if (opMode.BitStatusEnabled)
                {
                    //ID 13 bit heat
                    CreateKNXMEObject(group.idx, g50Index, 13, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    //ID 15 bit cool
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_HEATMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    //ID 17 bit fan
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_COOLMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    //ID 19 bit dry
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    //ID 21 bit auto
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_DRYMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }


                //ID 22 y 23, son para indicar el cambio de modo
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_AUTOHEATMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                
                // This object and the one just before it are created for every AU or FU group,
                // whatever the DPT and bit flags say. They always follow the bit objects, or the
                // DPT and 1100/5001 objects when no bit flag is set. Both are in_out true with no
                // control partner.
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_AUTOCOOLMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);  
                //FIN MODO SEGUN BIT

                //INICIO SETBACK
                if (opMode.EnableSetback)
                {
                    // Setback mode objects need both opMode.EnableSetback and a controller model
                    // of AE_200 or EB_50GU; with any other model the flag adds nothing here. The
                    // same two-part test guards the setback temperature pair further down, so the
                    // two groups of setback objects appear or vanish together.
                    if (controllerModel == ControllerModel.AE_200 ||
                     controllerModel == ControllerModel.EB_50GU)
                    {
                        //ID 24 y 25 setback
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SBACKMODE_IC, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 13, defaultValue: false);
                        // First setback pair: the SBACKMODE control object carries actual 13 and
                        // its status object carries -1.
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SBACKMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                        // ID 26 y 27
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SBACK_HEATMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);  
                        // The SBACK heat and cool objects are both in_out true with no control
                        // partner. Setback therefore adds four objects here, one in_out false and
                        // three in_out true.
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SBACK_COOLMODE_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);  
                    }
                }
                //FIN SETBACK
            }

            //INICIO MODO LOSSNAY
            if (group.type == MEGroupType.LC)
            {
                //MODO CONTROL LOSSNAY ENVIO Y RECEPCION
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_MODE_LS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);   // From KNX
                // LC groups get their own mode pair unconditionally. At most three bit pairs
                // follow. None of the AU/FU DPT, 1100, 5001, mode-change or setback options apply
                // to LC, although the same opMode bit flags are reused.
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_MODE_LS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                //INICIO MODO SEGUN BIT
                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    // Same if / else-if pattern as the AU/FU bits, but with three bits: auto,
                    // recovery and bypass. Their control objects carry actual 6, 7 and 10 in that
                    // order. Both flags add six objects, one flag adds three, and neither adds
                    // none.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_AUTOMODE_LS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 6, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_AUTOMODE_LS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    // Recovery pair; its control object carries actual 7.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_RECOVMODE_LS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 7, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_RECOVMODE_LS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    // Bypass pair; its control object carries actual 10, skipping 8 and 9.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_BYPASSMODE_LS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 10, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_BYPASSMODE_LS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
                else if (opMode.BitControlEnabled)
                {
                    // Control-only branch: three in_out false objects with the same actual values
                    // as the combined branch.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_AUTOMODE_LS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 6, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_RECOVMODE_LS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 7, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_BYPASSMODE_LS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 10, defaultValue: false);

                }
                else if (opMode.BitStatusEnabled)
                {
                    // Status-only branch: three in_out true objects, all with actual -1.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_AUTOMODE_LS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_RECOVMODE_LS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_BYPASSMODE_LS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }

            //INICIO MODO CONTROLADOR ATW
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                //MODO CONTROL ATW
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_MODE_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);   // From KNX
                // BU, WH and CEH groups share one block: a mode pair always, then up to five bit
                // pairs (hot water, heat, cool, eco, freeze) chosen by the same opMode flags. A
                // group has a single type, so AU, FU and LC never reach this block, and these
                // three types skip the AU/FU and LC blocks above.
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_MODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                //INICIO MODO SEGUN BIT
                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    // The combined branch adds ten objects. The control actual values run 6, 7, 8,
                    // 10, 9 because eco is created before freeze. Reordering these calls would
                    // change both the indices and the actual value each bit gets.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_HWATERMODE_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 6, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_HWATERMODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_HEATMODE_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 7, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_HEATMODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_COOLMODE_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 8, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_COOLMODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    
                    // Eco pair, created before freeze; its control object carries actual 10.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_ECOMODE_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 10, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_ECOMODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    // Freeze pair, last in this branch; its control object carries actual 9.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FREEZEMODE_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 9, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FREEZEMODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
                else if (opMode.BitControlEnabled)
                {
                    // Control-only branch: the same order and actual values as the combined
                    // branch, five in_out false objects.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_HWATERMODE_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 6, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_HEATMODE_ATW, c++, in_out: false, active: true, data:0, temp_value: false, temp_reset: false, 7, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_COOLMODE_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 8, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_ECOMODE_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 10, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FREEZEMODE_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 9, defaultValue: false);

                }
                else if (opMode.BitStatusEnabled)
                {
                    // Status-only branch: five in_out true objects in the same order, all with
                    // actual -1.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_HWATERMODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_HEATMODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_COOLMODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_ECOMODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FREEZEMODE_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }

            //INICIO Scale and Enum for FanSpeed
            if (group.type == MEGroupType.AU || group.type == MEGroupType.LC || group.type == MEGroupType.FU)
            {
                // Fan-speed objects exist for AU, LC and FU. DPT_VALUE1 gives an enum pair
                // selected by group.fanSpeed. The three ifs are independent, but their values
                // exclude each other, so at most one pair is added, and a fanSpeed outside 2 to 4
                // adds none. Example: fanSpeed 3 adds only the ENUM3 control and status objects.
                // The space in "fanSpeed. DptValue" is legal C# and changes nothing.
                if (fanSpeed. DptValue == DptFanSpeed.DPT_VALUE1)
                {
                    //Enum velocidad del ventilador con DPT de 4 velocidades
                    if (group.fanSpeed == 4)
                    { 
                        // Each enum control object passes actual 1; its status partner passes -1.
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_ENUM4, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 1, defaultValue: false);
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_ENUM4, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }
                    //Enum velocidad del ventilador con DPT de 3 velocidades
                    if (group.fanSpeed == 3)
                    { 
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_ENUM3, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 1, defaultValue: false);
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_ENUM3, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }
                    //Enum velocidad del ventilador con DPT de 2 velocidades
                    if (group.fanSpeed == 2)
                    { 
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_ENUM2, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 1, defaultValue: false);
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_ENUM2, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }
                }
                else if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE2)
                {
                    //Scale 0-255 velocidad del ventilador con DPT de 4 velocidades
                    if (group.fanSpeed == 4)
                    { 
                        // DPT_VALUE2 gives the scale pair, selected by the same fanSpeed rule.
                        // Here the control actual is a named constant instead of a literal. Any
                        // DptValue other than these two skips both the enum and the scale objects.
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_SCALE4, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, SIG_KNX_ME_C_COOLMODE_IC, defaultValue: false);
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_SCALE4, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }
                    //Scale 0-255 velocidad del ventilador con DPT de 3 velocidades
                    if (group.fanSpeed == 3)
                    { 
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_SCALE3, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, SIG_KNX_ME_C_FANMODE_IC, defaultValue: false);
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_SCALE3, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }
                    //Scale 0-255 velocidad del ventilador con DPT de 2 velocidades
                    if (group.fanSpeed == 2)
                    { 
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_SCALE2, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, SIG_KNX_ME_C_DRYMODE_IC, defaultValue: false);
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_SCALE2, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }                   
                }
                //INICIO MODO SEGUN DPT_Value
                if (fanSpeed.BitControlEnabled && fanSpeed.BitStatusEnabled)
                {
                    //FanSpeed1 DPT_Value
                    if (group.fanSpeed > 1)
                    {
                        // Bit section for fan speeds, again keyed on both flags. The thresholds
                        // are cumulative: fanSpeed above 1 adds speeds 1 and 2, above 2 adds speed
                        // 3, and above 3 adds speed 4. Example with both flags and fanSpeed 3:
                        // pairs for speeds 1, 2 and 3, six objects. fanSpeed 0 or 1 adds nothing.
                        // The control actual values go 7, 10, 9, 8 for speeds 1 to 4.
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_1, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 7, defaultValue: false);
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_1, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                        //FanSpeed2 DPT_Value
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_2, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 10, defaultValue: false);
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_2, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }

                    //FanSpeed3 DPT_Value
                    if (group.fanSpeed > 2)
                    {
                        // Speed 3 pair, present only when group.fanSpeed exceeds 2; control actual
                        // 9.
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_3, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 9, defaultValue: false);
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_3, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }

                    //FanSpeed4 DPT_Value
                    if (group.fanSpeed > 3)
                    {
                        // Speed 4 pair, present only when group.fanSpeed exceeds 3; control actual
                        // 8.
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_4, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 8, defaultValue: false);
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_4, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }
                }
                else if (fanSpeed.BitControlEnabled)
                {
                    //FanSpeed1 DPT_Value
                    if (group.fanSpeed > 1)
                    {
                        // Control-only branch: same thresholds, one in_out false object per speed,
                        // with the same actual values as the combined branch.
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_1, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 7, defaultValue: false);

                        //FanSpeed2 DPT_Value
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_2, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 10, defaultValue: false);
                    }

                    //FanSpeed3 DPT_Value
                    if (group.fanSpeed > 2)
                    {
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_3, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 9, defaultValue: false);
                    }

                    //FanSpeed4 DPT_Value
                    if (group.fanSpeed > 3)
                    {
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_4, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 8, defaultValue: false);
                    }
                }
                else if (fanSpeed.BitStatusEnabled)
                {
                    //FanSpeed1 DPT_Value
                    if (group.fanSpeed > 1)
                    {
                        // Status-only branch: same thresholds, one in_out true object per speed,
                        // each with actual -1.
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_1, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                        //FanSpeed2 DPT_Value
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_2, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }

                    //FanSpeed3 DPT_Value
                    if (group.fanSpeed > 2)
                    {
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_3, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }

                    //FanSpeed4 DPT_Value
                    if (group.fanSpeed > 3)
                    {
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_4, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    }
                }

                //INICIO Gestión Automático Velocidades
                if (fanSpeed.AutoEnabled && group.fanSpeed != 0)
                {
                    // The auto pair needs AutoEnabled and a non-zero group.fanSpeed. Unlike the
                    // bit section, it is also added for fanSpeed 1. Its control object carries
                    // actual 3.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FANSPEED_AUTO, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 3, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FANSPEED_AUTO, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                }
                
                //FIN Gestión Automático Velocidades
            }     
            // Vane objects are created only for AU groups; FU and LC get none even though they
            // share the fan block. The enum/scale choice is an if / else-if on DptValue, and any
            // other value adds no vane pair.
            if (group.type == MEGroupType.AU)      
            { 
                //INICIO Scale and Enum for Vanes
                if (vanePos.DptValue == DptVanePosition.DPT_VALUE1)
                {
                    //Enum
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_ENUM, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 2, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_ENUM, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
                else if (vanePos.DptValue == DptVanePosition.DPT_SCALING)
                {
                    //Scale 0-255
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_SCALE, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, SIG_KNX_ME_S_AUTOHEATMODE_IC, defaultValue: false);
                    // Scale vane pair; its control actual is a named constant rather than a
                    // literal.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_SCALE, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
                //Vane auto
                if (vanePos.AutoEnabled)
                {
                    // The vane auto pair follows the DPT pair and depends on AutoEnabled. The same
                    // flag later adds the swing pair, so auto and swing are always added together,
                    // with the vane bit objects between them.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_AUTO, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 3, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_AUTO, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }

                //INICIO MODO SEGUN DPT_Value, PARA POSICIONES VANE POSITION 
                if (vanePos.BitControlEnabled && vanePos.BitStatusEnabled)
                {
                    //POSICIONES 0-4 bits
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_HORIZ, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 7, defaultValue: false);
                    // Five vane bits (horizontal, 2, 3, 4, vertical) under the usual both /
                    // control-only / status-only chain. The control actual values go 7, 10, 9, 8,
                    // and then a named constant for the vertical bit. Both flags add ten objects.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_HORIZ, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_POS2, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 10, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_POS2, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_POS3, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 9, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_POS3, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_POS4, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 8, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_POS4, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

                    // Vertical bit pair; its control actual is a named constant, which is also
                    // used as a signal ID in the setback section.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_VERT, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, SIG_KNX_ME_C_SBACKMODE_IC, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_VERT, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
                else if (vanePos.BitControlEnabled)
                {
                    //POSICIONES 0-4 bits
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_HORIZ, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 7, defaultValue: false);

                    // Control-only branch: the five in_out false vane objects with the same actual
                    // values and order as the combined branch.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_POS2, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 10, defaultValue: false);

                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_POS3, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 9, defaultValue: false);

                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_POS4, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 8, defaultValue: false);

                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_VERT, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, SIG_KNX_ME_C_SBACKMODE_IC, defaultValue: false);
                }
                else if (vanePos.BitStatusEnabled)
                {
                    //POSICIONES 0-4 bits
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_HORIZ, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
      
                    // Status-only branch: the five in_out true vane objects, each with actual -1.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_POS2, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
           
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_POS3, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                 
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_POS4, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
          
                    //Lectura bit vertical
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_VERT, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }

                //INICIO swing vanes
                if (vanePos.AutoEnabled)
                {
                    // The swing pair depends on vanePos.AutoEnabled, not on a separate swing flag.
                    // Its control object carries actual 4.
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_VANEPOS_SWING, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, 4, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_VANEPOS_SWING, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }
            //INICIO SETPOINT
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                // To/from KNX control set temperature
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SETPOINT_IC, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                // The setpoint pair uses the _IC signals for AU and FU and the plain SETPOINT
                // signals for BU, WH and CEH. LC and any type outside these sets get no setpoint
                // objects.
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SETPOINT_IC, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);          
            }
            else if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                // To/from KNX control set temperature
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SETPOINT, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                // BU/WH/CEH setpoint pair; the else-if means a group never gets both setpoint
                // variants.
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SETPOINT, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
            }
            //INICIO TEMPERATURA
            if (group.type != MEGroupType.LC)
            {
                // To KNX actual temperature for all controllers except LC
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_AMBTEMP, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

            }

            // The ambient temperature status object just above is added for every type except LC.
            // The in_out false ambient temperature object below is added only for AU and FU with
            // tempSensor.Enabled. That is the only place the internal pass reads tempSensor.
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                if (tempSensor.Enabled)
                {
                    // From KNX actual temperature for AU and FU controllers with amb temp sensor
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_AMBTEMP, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }

            // Operation status pair, created for AU groups only.
            if (group.type == MEGroupType.AU)
            {
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_OPSTATUS_LS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_OPSTATUS_LS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
            }

            //INICIO CheckingDisableOnOff
            CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_ONOFF_DIS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);       // From KNX Disable On/Off
            // The on/off disable pair, like the operating-mode disable pair after it, is created
            // for every group type with no option check.
            CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_ONOFF_DIS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

            //INICIO CheckingDisableOperatingMode, mensaje desde KNX para deshabilitar el modo de funcionamiento
            CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_OPMODE_DIS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);      // From KNX Disable operating mode
            CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_OPMODE_DIS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

            //INICIO CheckingDisableSetpoint, mensaje desde KNX para deshabilitar la consigna
            if (group.type != MEGroupType.LC)
            {
                // Setpoint disable pair for every type except LC, the same rule used for the
                // ambient temperature status object.
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_DIS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);      // From KNX Disable setpoint
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_DIS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
            }

            //INICIO CheckingDisableFilter, mensaje desde KNX para deshabilitar los filtros
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                // Filter disable pair for AU and FU only. LC still gets the filter status and
                // reset objects at the end of the pass.
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_FILTER_DIS, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);        // From KNX Disable filter dirty         
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FILTER_DIS, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
  
            }
            // operation time
            CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_OPTIME, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);       // To KNX operation hours  
            // error status
            CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_GROUPERR, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);        // Group error        
            // Operation time, group error, error code, error reset and model objects are created
            // for every group. Of these five, only the error reset has in_out false.
            CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_GROUPERRCODE, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);    // Group error code
            CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_GROUPERRRST, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);    // Group error reset            
            CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_MODEL, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);        // Controller model

            //INICIO SETBACK
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                // Setback temperature pair, under the same EnableSetback and AE_200/EB_50GU test
                // as the setback mode objects. An AU or FU group therefore has either all six
                // setback objects or none of them.
                if (opMode.EnableSetback)
                {
                    if (controllerModel == ControllerModel.AE_200 ||
                     controllerModel == ControllerModel.EB_50GU)
                    {
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SBACK, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);       // Setback temperature                        
                        CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SBACK, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false); 
                    }
                }
            }

            // Inicio Otros Puntos de Consigna
            //INICIO SPDual predeterminado
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                // Extra setpoints. The AU/FU and BU/WH/CEH blocks alternate, so for any one group
                // only one side of each pair of blocks runs. AU and FU collect upper, lower, auto
                // and the two setback setpoints in that order; BU, WH and CEH collect heat, eco,
                // hot water, freeze and cool. compatibility == 0 compares the enum with its zero
                // value, which C# allows without a cast. Any non-zero CompatibilityMode suppresses
                // every extra setpoint.
                if (group.dualSetPoint && compatibility == 0)
                {
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_DUAL_UPPER, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_DUAL_UPPER, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }
            // First ATW extra setpoint pair: heat, under the same dualSetPoint and compatibility
            // test.
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                if (group.dualSetPoint && compatibility == 0)
                {
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_HEAT_ATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_HEAT_ATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }

            //INICIO SPDual predeterminado
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                // Second AU/FU extra setpoint: the lower pair, created right after the upper pair
                // when the same test holds.
                if (group.dualSetPoint && compatibility == 0)
                {
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_DUAL_LOWER, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_DUAL_LOWER, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }
            // Second ATW extra setpoint: eco.
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                if (group.dualSetPoint && compatibility == 0)
                {
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_ECO, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_ECO, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }

            //INICIO SPDual predeterminado
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                // Example: an AU group with dualSetPoint, compatibility at zero and EnableSetback
                // off gets the upper, lower and auto pairs, six objects. With EnableSetback on,
                // the SBACKU and SBACKL pairs bring this to ten.
                if (group.dualSetPoint && compatibility == 0)
                {
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_AUTO, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_AUTO, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }
            // Third ATW extra setpoint: hot water.
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                if (group.dualSetPoint && compatibility == 0)
                {
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_HWATER, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_HWATER, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }

            //INICIO SPDual predeterminado
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                // These two setback setpoints test opMode.EnableSetback but, unlike the setback
                // mode and temperature objects, not the controller model. With EnableSetback on
                // and a model other than AE_200 or EB_50GU they are still added.
                if (group.dualSetPoint && compatibility == 0 && opMode.EnableSetback)
                {
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_SBACKU, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_SBACKU, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }
            // Fourth ATW extra setpoint: freeze, with no setback condition.
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                if (group.dualSetPoint && compatibility == 0)
                {
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_FREEZE, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_FREEZE, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }

            //INICIO SPDual predeterminado
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                if (group.dualSetPoint && compatibility == 0 && opMode.EnableSetback)
                {
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_SBACKL, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_SBACKL, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }
            // Last ATW extra setpoint: cool.
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                if (group.dualSetPoint && compatibility == 0)
                {
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_C_SPOINT_COOLATW, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                    CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_SPOINT_COOLATW, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                }
            }
            
            // Fin Otros Puntos de Consigna

            // Temperatura exterior
            if (group.type == MEGroupType.CEH && controllerModel == ControllerModel.AE_200)
            {
                // Outdoor temperature status, only for CEH groups on an AE_200 controller; it has
                // no control partner.
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_OUTDOOR_TEMP, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);

            }

            // Extra para filtros     
            if (group.type == MEGroupType.AU || group.type == MEGroupType.LC ||
                group.type == MEGroupType.FU)
            {
                // Filter status and reset for AU, LC and FU. Example: an AU group with DPT_20102,
                // fanSpeed 3 enum, vane enum and no 1100, 5001, bit, setback, auto, sensor or dual
                // options ends this pass with 30 new objects: 2 on/off, 4 mode, 2 fan, 2 vane, 2
                // setpoint, 1 temperature, 2 operation status, 8 disable, 5 error and model, and 2
                // filter.
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FILTER, c++, in_out: true, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
                // The filter reset is the last internal object. After it, c restarts from
                // mExternal._meObjects.Count, or from configID again, so external numbering does
                // not depend on how many internal objects were just added.
                CreateKNXMEObject(group.idx, g50Index, SIG_KNX_ME_S_FILTER_RST, c++, in_out: false, active: true, data: 0, temp_value: false, temp_reset: false, actual: -1, defaultValue: false);
            }

            // INICIO EXTERNO MAPS
            if (configID == -1)
                c = mExternal._meObjects.Count;
            else
                c = configID;

            //ID 0 = OnOffControlStatus
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 0, 0, actual: -1, defaultValue: false);
            //ID 1 = OnOffControlFeedback
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 0, 1, actual: -1, defaultValue: false);

            // External pass. The on/off pair above and every later call pass c twice, as
            // CreateMEObject(c, c++, ...). C# evaluates arguments left to right, so both receive
            // the same value and c increments once: c = 12 gives 12 and 12, then c becomes 13. The
            // boolean after "true" matches the in_out value of the internal object in the same
            // position. Unlike the internal pass, the three mode blocks here form one if / else-if
            // chain on group type.
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                // The numeric argument before the signal ID is 1 for mode objects, 0 for the
                // on/off pair, 2 for fan, 3 for vanes and 4 for setpoints, with other values
                // further down. In this pass actual is set only on status objects; here it comes
                // from named constants.
                if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_20102)
                {
                    //ID 2,3
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, 2, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, 3, actual: SIG_KNX_ME_S_MODE_LS, defaultValue: false);
                }
                else if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_5X)
                {
                    //ID 4,5
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, 4, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, 5, actual: SIG_KNX_ME_C_MODE_LS, defaultValue: false);
                }
                else if (opMode.OpmodeDpt == Base_Dpt_Hvac.DPT_5X_LEG_ME)
                {
                    //ID 6,7
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, 6, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, 7, actual: SIG_KNX_ME_C_RECOVMODE_LS, defaultValue: false);
                }

                // INICIO MODO 1100
                if (opMode.Dpt1100Enabled)
                {
                    //ID 8,9
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, 8, actual: -1, defaultValue: false);
                    // The 1100 status object carries actual 11; the control object keeps -1.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, 9, actual: 11, defaultValue: false);
                }

                //INICIO MODO 5001
                if (opMode.Dpt5001Enabled)
                {
                    //ID 10,11
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_S_FREEZEMODE_ATW, 10, actual: -1, defaultValue: false);
                    // The 5001 objects take their numeric argument from named constants rather
                    // than 1. As in the internal pass, both have their feedback boolean false.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_C_FREEZEMODE_ATW, 11, actual: -1, defaultValue: false);
                }

                //INICIO MODO SEGUN BIT
                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    //ID 12/13 Bit heat
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, 12, actual: -1, defaultValue: false);
                    // Combined bit branch: ten objects in the internal order. Here the status side
                    // carries the actual values 7 to 10, the same numbers the internal control
                    // objects carried, while the control side keeps -1.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, 13, actual: SIG_KNX_ME_S_SBACKMODE_IC, defaultValue: false);
                    //ID 14/15 Bit cool
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, 14, actual: -1, defaultValue: false);
                    // The cool, fan, dry and auto status objects in this branch pass defaultValue
                    // true; the control objects pass false.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_HEATMODE_IC, actual: 7, defaultValue: true);
                    //ID 16/17 Bit fan
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_COOLMODE_IC, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_COOLMODE_IC, actual: 8, defaultValue: true);
                    //ID 18/19 Bit dry
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_FANMODE_IC, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_FANMODE_IC, actual: 9, defaultValue: true);
                    //ID 20/21 Bit Auto/Manual change Heat
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_DRYMODE_IC, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_DRYMODE_IC, actual: 10, defaultValue: true);

                }
                else if (opMode.BitControlEnabled)
                {
                    //ID 12 Bit heat only COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, 12, actual: -1, defaultValue: false);
                    //ID 14 Bit cool only COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, 14, actual: -1, defaultValue: false);
                    //ID 16 Bit fan only COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_COOLMODE_IC, actual: -1, defaultValue: false);
                    //ID 18 Bit dry only COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_FANMODE_IC, actual: -1, defaultValue: false);
                    //ID 20 Bit Auto/Manual change heat only COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_DRYMODE_IC, actual: -1, defaultValue: false);
                    
                }
                else if (opMode.BitStatusEnabled)
                {
                    // ID 13 Bit heat only STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, 13, actual: SIG_KNX_ME_S_SBACKMODE_IC, defaultValue: true);
                    // ID 15 Bit cool only STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_HEATMODE_IC, actual: 7, defaultValue: true);
                    // ID 17 Bit fan only STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_COOLMODE_IC, actual: 8, defaultValue: true);
                    // ID 19 Bit dry only STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_FANMODE_IC, actual: 9, defaultValue: true);
                    // ID 21 Bit Auto/Manual change Heat only STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_DRYMODE_IC, actual: 10, defaultValue: true);
                }

                //INICIO RESPUESTA SEGUN CAMBIO DE MODO
                //ID 22/23
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_AUTOHEATMODE_IC, actual: 11, defaultValue: false);
                // The mode-change pair is again created for every AU or FU group, status only,
                // with actual 11 and 12.
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_AUTOCOOLMODE_IC, actual: 12, defaultValue: false);

                //INICIO SETBACK
                if (opMode.EnableSetback)
                {
                    // Same setback test as the internal pass. It adds four objects, one control
                    // and three status, and the last two pass defaultValue true.
                    if (controllerModel == ControllerModel.AE_200 ||
                     controllerModel == ControllerModel.EB_50GU)
                    {
                        //ID 24,25
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_SBACKMODE_IC, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_SBACKMODE_IC, actual: SIG_KNX_ME_S_SBACK_HEATMODE_IC, defaultValue: false);
                        //ID 26/27
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_SBACK_HEATMODE_IC, actual: 14, defaultValue: true);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_SBACK_COOLMODE_IC, actual: SIG_KNX_ME_S_HEATMODE_IC, defaultValue: true);
                    }
                }

            }
            else if (group.type == MEGroupType.LC)
            {
                //operatingmodeStatusControlLossnayControlLS/operatingmodeStatusControlLossnayStatusLS
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_MODE_LS, actual: -1, defaultValue: false);
                // LC mode pair. The external LC block mirrors the internal one object for object;
                // in the bit branches the status objects carry actual 6, 7 and 10 for auto,
                // recovery and bypass.
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_MODE_LS, actual: -1, defaultValue: false);

                //INICIO MODO SEGUN BIT
                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    //Control LOSSNAY DptControlModeApplicationAutomatic/DptControlModeApplicationAutomaticFeedback eLS
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_AUTOMODE_LS, actual: -1, defaultValue: false);
                    // Auto status for LC: actual 6, defaultValue true; the status-only branch
                    // below uses the same values.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_AUTOMODE_LS, actual: 6, defaultValue: true);
                    //Control LOSSNAY DptControlModeApplicationHeatRecovery/DptControlModeApplicationHeatRecoveryFeedback eLS
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_RECOVMODE_LS, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_RECOVMODE_LS, actual: 7, defaultValue: true);
                    //Control LOSSNAY DptControlModeApplicationBypass/DptControlModeApplicationBypassFeedback eLS
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_BYPASSMODE_LS, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_BYPASSMODE_LS, actual: 10, defaultValue: true);
                }
                else if (opMode.BitControlEnabled)
                {
                    //Bit AUTO ON Only
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_AUTOMODE_LS, actual: -1, defaultValue: false);
                    //Bit Recovery ON Only
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_RECOVMODE_LS, actual: -1, defaultValue: false);
                    //Bit Bypass ON Only
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_BYPASSMODE_LS, actual: -1, defaultValue: false);

                }
                else if (opMode.BitStatusEnabled)
                {
                    //Bit AUTO ON Status 
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_AUTOMODE_LS, actual: 6, defaultValue: true);
                    //Bit Recovery ON Status
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_RECOVMODE_LS, actual: 7, defaultValue: true);
                    //Bit Bypass ON Status
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_BYPASSMODE_LS, actual: 10, defaultValue: true);
                }

            }
            //INICIO COMPATIBLE CON CONTROLADORES ATW
            else if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {

                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_MODE_ATW, actual: -1, defaultValue: false);
                // ATW mode pair and bits, mirroring the internal block. The status actual values
                // follow the same 6, 7, 8, 10, 9 order that the internal control objects used.
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_MODE_ATW, actual: -1, defaultValue: false);

                //INICIO MODO SEGUN BIT
                if (opMode.BitControlEnabled && opMode.BitStatusEnabled)
                {
                    //Hotwater
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_HWATERMODE_ATW, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_HWATERMODE_ATW, actual: 6, defaultValue: true);
                    //Heating
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_HEATMODE_ATW, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_HEATMODE_ATW, actual: 7, defaultValue: true);
                    //Cooling
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_COOLMODE_ATW, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_COOLMODE_ATW, actual: 8, defaultValue: true);
                    //Eco
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_ECOMODE_ATW, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_ECOMODE_ATW, actual: 10, defaultValue: true);
                    //Freeze
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_FREEZEMODE_ATW, actual: -1, defaultValue: false);
                    // Freeze status, last of the combined ATW branch, with actual 9 and
                    // defaultValue true.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_FREEZEMODE_ATW, actual: 9, defaultValue: true);
                }
                else if (opMode.BitControlEnabled)
                {
                    // Bit Hotwater only COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_HWATERMODE_ATW, actual: -1, defaultValue: false);
                    // Bit Heating only COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_HEATMODE_ATW, actual: -1, defaultValue: false);
                    // Bit Cooling only COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_COOLMODE_ATW, actual: -1, defaultValue: false);
                    // Bit Eco only COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_ECOMODE_ATW, actual: -1, defaultValue: false);
                    // Bit Freeze only COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 1, SIG_KNX_ME_C_FREEZEMODE_ATW, actual: -1, defaultValue: false);

                }
                else if (opMode.BitStatusEnabled)
                {
                    // Bit Hotwater only STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_HWATERMODE_ATW, actual: 6, defaultValue: true);
                    // Bit Heating only STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_HEATMODE_ATW, actual: 7, defaultValue: true);
                    // Bit Cooling only STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_COOLMODE_ATW, actual: 8, defaultValue: true);
                    // Bit Eco only STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_ECOMODE_ATW, actual: 10, defaultValue: true);
                    // Bit Freeze only STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 1, SIG_KNX_ME_S_FREEZEMODE_ATW, actual: 9, defaultValue: true);
                }

            }

            //INICIO Velocidades Ventilador
            if (group.type == MEGroupType.AU || group.type == MEGroupType.LC ||
                group.type == MEGroupType.FU)
            {

                // Scale and Enum
                if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE1)
                {
                    if (group.fanSpeed == 4)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_ENUM4, actual: -1, defaultValue: false);
                        // Fan speed enum, with the same fanSpeed rule as the internal pass. Every
                        // enum status object carries actual 1 and defaultValue true.
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_ENUM4, actual: 1, defaultValue: true);
                    }
                    if (group.fanSpeed == 3)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_ENUM3, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_ENUM3, actual: 1, defaultValue: true);
                    }
                    if (group.fanSpeed == 2)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_ENUM2, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_ENUM2, actual: 1, defaultValue: true);
                    }
                }
                else if (fanSpeed.DptValue == DptFanSpeed.DPT_VALUE2)
                {
                    if (group.fanSpeed == 4)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_SCALE4, actual: -1, defaultValue: false);
                        // Scale status objects take actual from named constants and keep
                        // defaultValue false, unlike the enum status objects.
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_SCALE4, actual: SIG_KNX_ME_S_COOLMODE_IC, defaultValue: false);
                    }
                    if (group.fanSpeed == 3)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_SCALE3, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_SCALE3, actual: SIG_KNX_ME_S_FANMODE_IC, defaultValue: false);
                    }
                    if (group.fanSpeed == 2)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_SCALE2, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_SCALE2, actual: SIG_KNX_ME_S_DRYMODE_IC, defaultValue: false);
                    }
                    
                }

                //INICIO MODO SEGUN DPT_Value
                if (fanSpeed.BitControlEnabled && fanSpeed.BitStatusEnabled)
                {
                    // The fan bit thresholds are identical to the internal pass, so the object
                    // counts match. The status objects carry 7, 10, 9, 8 for speeds 1 to 4, with
                    // defaultValue true.
                    if (group.fanSpeed > 1)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_1, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_1, actual: 7, defaultValue: true);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_2, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_2, actual: 10, defaultValue: true);
                    }
                    if (group.fanSpeed > 2)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_3, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_3, actual: 9, defaultValue: true);
                    }
                    if (group.fanSpeed > 3)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_4, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_4, actual: 8, defaultValue: true);
                    }
                }
                else if (fanSpeed.BitControlEnabled)
                {
                    if (group.fanSpeed > 1)
                    {
                        // Control-only fan branch: one object per speed under the same thresholds,
                        // feedback false and actual -1.
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_1, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_2, actual: -1, defaultValue: false);
                    }
                    if (group.fanSpeed > 2)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_3, actual: -1, defaultValue: false);
                    }
                    if (group.fanSpeed > 3)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_4, actual: -1, defaultValue: false);
                    }
                }
                else if (fanSpeed.BitStatusEnabled)
                {
                    if (group.fanSpeed > 1)
                    {
                        // Status-only fan branch: the same actual values and defaultValue true as
                        // the combined branch.
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_1, actual: 7, defaultValue: true);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_2, actual: 10, defaultValue: true);
                    }
                    if (group.fanSpeed > 2)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_3, actual: 9, defaultValue: true);
                    }
                    if (group.fanSpeed > 3)
                    {
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_4, actual: 8, defaultValue: true);
                    }
                }

                //INICIO Gestión Automático Velocidades
                if (fanSpeed.AutoEnabled && group.fanSpeed != 0)
                {
                    //FanSpeedAUTO
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 2, SIG_KNX_ME_C_FANSPEED_AUTO, actual: -1, defaultValue: false);
                    // Fan auto, with the same non-zero fanSpeed test as the internal pass; its
                    // status object carries actual 3.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 2, SIG_KNX_ME_S_FANSPEED_AUTO, actual: 3, defaultValue: true);
                }
          
            }
            //INICIO Posiciones de lamas
            if (group.type == MEGroupType.AU)
            {
                //INICIO Enum and Scale
                if (vanePos.DptValue == DptVanePosition.DPT_VALUE1)
                {
                    //Control/Status Vanes
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_ENUM, actual: -1, defaultValue: false);
                    // Vanes for AU only, numeric argument 3. The enum status object carries actual
                    // 2 with defaultValue true.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_ENUM, actual: 2, defaultValue: true);
                }
                else if (vanePos.DptValue == DptVanePosition.DPT_SCALING)
                {
                    //Control/Status Vanes
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_SCALE, actual: -1, defaultValue: false);
                    // The scale status object's actual is a named constant, and defaultValue stays
                    // false.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_SCALE, actual: SIG_KNX_ME_S_AUTOCOOLMODE_IC, defaultValue: false);

                }
                //Vane auto
                if (vanePos.AutoEnabled)
                {
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_AUTO, actual: -1, defaultValue: false);
                    // The vane auto status object carries actual 3, with defaultValue true.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_AUTO, actual: 3, defaultValue: true);
                }

                //INICIO MODO SEGUN DPT_Value
                if (vanePos.BitControlEnabled && vanePos.BitStatusEnabled)
                {
                    //Vane position horizontal
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_HORIZ, actual: -1, defaultValue: false);
                    // Vane bit status objects carry 7, 10, 9 and 8 for horizontal and positions 2
                    // to 4, then a named constant for vertical, all with defaultValue true.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_HORIZ, actual: 7, defaultValue: true);

                    //Vane position 2
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_POS2, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_POS2, actual: 10, defaultValue: true);

                    //Vane position 3
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_POS3, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_POS3, actual: 9, defaultValue: true);

                    //Vane position 4
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_POS4, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_POS4, actual: 8, defaultValue: true);

                    //Vane position vertical
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_VERT, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_VERT, actual: SIG_KNX_ME_C_SBACKMODE_IC, defaultValue: true);
                }
                else if (vanePos.BitControlEnabled)
                {
                    //Vane position horizontal COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_HORIZ, actual: -1, defaultValue: false);
                    
                    //Vane position 2 COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_POS2, actual: -1, defaultValue: false);
             
                    //Vane position 3 COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_POS3, actual: -1, defaultValue: false);
             
                    //Vane position 4 COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_POS4, actual: -1, defaultValue: false);
                  
                    //Vane position vertical COM
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_VERT, actual: -1, defaultValue: false); 
                }
                else if (vanePos.BitStatusEnabled)
                {
                    //Vane position horizontal STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_HORIZ, actual: 7, defaultValue: true);
                    //Vane position 2 STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_POS2, actual: 10, defaultValue: true);
                    //Vane position 3 STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_POS3, actual: 9, defaultValue: true);
                    //Vane position 4 STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_POS4, actual: 8, defaultValue: true);
                    //Vane position vertical STAT
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_VERT, actual: SIG_KNX_ME_C_SBACKMODE_IC, defaultValue: true);
                }
                //INICIO Bit swing
                if (vanePos.AutoEnabled)
                {
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 3, SIG_KNX_ME_C_VANEPOS_SWING, actual: -1, defaultValue: false);
                    // The swing status object carries actual 4. As in the internal pass, it
                    // depends on AutoEnabled.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 3, SIG_KNX_ME_S_VANEPOS_SWING, actual: 4, defaultValue: true);
                }

            }
            //INICIO CONSIGNA
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                // n is the numeric argument for the setpoint control object. It is 4 by default
                // and is replaced by the value of SIG_KNX_ME_C_HEATMODE_ATW when
                // tempSensor.Enabled. Only the control object uses n; the status object always
                // passes 4.
                int n = 4;
                if (tempSensor.Enabled)
                {
                    n = SIG_KNX_ME_C_HEATMODE_ATW;
                }

                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, n, SIG_KNX_ME_C_SETPOINT_IC, actual: -1, defaultValue: false);
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 4, SIG_KNX_ME_S_SETPOINT_IC, actual: -1, defaultValue: false);
            }
            else if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                // The same n rule applies to the BU, WH and CEH setpoint pair, selected by else-if
                // so a group never gets both.
                int n = 4;
                if (tempSensor.Enabled)
                {
                    n = SIG_KNX_ME_C_HEATMODE_ATW;
                }

                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, n, SIG_KNX_ME_C_SETPOINT, actual: -1, defaultValue: false);
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 4, SIG_KNX_ME_S_SETPOINT, actual: -1, defaultValue: false);
            }

            //INICIO TEMPERATURA
            if (group.type != MEGroupType.LC)
            {
                // Ambient temperature status for every type except LC, numeric argument 5,
                // matching the internal object in the same position.
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 5, SIG_KNX_ME_S_AMBTEMP, actual: -1, defaultValue: false);
            }

            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {

                if (tempSensor.Enabled)
                {
                    // Ambient temperature input only for AU and FU with the sensor enabled,
                    // matching the internal object. Its numeric argument comes from a named
                    // constant.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_S_HWATERMODE_ATW, SIG_KNX_ME_C_AMBTEMP, actual: -1, defaultValue: false);
                }
            }

            if (group.type == MEGroupType.AU)
            {
                // Operation status pair for AU only, numeric argument 6.
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 6, SIG_KNX_ME_C_OPSTATUS_LS, actual: -1, defaultValue: false);
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 6, SIG_KNX_ME_S_OPSTATUS_LS, actual: -1, defaultValue: false);
            }
            //INICIO ON OFF DISABLE
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 13, SIG_KNX_ME_C_ONOFF_DIS, actual: -1, defaultValue: false);
            // The on/off and mode disable pairs are created for every group, with numeric
            // arguments 13 and 14.
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 13, SIG_KNX_ME_S_ONOFF_DIS, actual: -1, defaultValue: false);

            //INICIO MODE DISABLE
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 14, SIG_KNX_ME_C_OPMODE_DIS, actual: -1, defaultValue: false);
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 14, SIG_KNX_ME_S_OPMODE_DIS, actual: -1, defaultValue: false);

            //INICIO SP DISABLE
            if (group.type != MEGroupType.LC)
            {
                // Setpoint disable for every type except LC; both objects share one named-constant
                // numeric argument.
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_S_HEATMODE_IC, SIG_KNX_ME_C_SPOINT_DIS, actual: -1, defaultValue: false);
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_S_HEATMODE_IC, SIG_KNX_ME_S_SPOINT_DIS, actual: -1, defaultValue: false);
            }

            //INICIO FILTER DISABLE
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                // Filter disable for AU and FU only; both objects share one named-constant numeric
                // argument.
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_C_COOLMODE_IC, SIG_KNX_ME_C_FILTER_DIS, actual: -1, defaultValue: false);
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_C_COOLMODE_IC, SIG_KNX_ME_S_FILTER_DIS, actual: -1, defaultValue: false);
            }

            //INICIO ERRORES DE GRUPO
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 8, SIG_KNX_ME_S_OPTIME, SIG_KNX_ME_C_AUTOMODE_LS, defaultValue: false);
            // The group error objects use numeric arguments 8 to 12 in order, and all five are
            // created for every group, in the internal order: operation time, error, error code,
            // reset, model. The operation time object passes a named constant as its positional
            // actual.
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 9, SIG_KNX_ME_S_GROUPERR, actual: -1, defaultValue: false);
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 10, SIG_KNX_ME_S_GROUPERRCODE, actual: -1, defaultValue: false);
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, 11, SIG_KNX_ME_C_GROUPERRRST, actual: -1, defaultValue: false);
            mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, 12, SIG_KNX_ME_S_MODEL, actual: -1, defaultValue: false);

            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                if (opMode.EnableSetback)
                {
                    if (controllerModel == ControllerModel.AE_200 ||
                     controllerModel == ControllerModel.EB_50GU)
                    {
                        // Setback temperature pair, under the same EnableSetback and
                        // controller-model test as the internal pass.
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_C_DRYMODE_IC, SIG_KNX_ME_C_SBACK, actual: -1, defaultValue: false);
                        mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_C_DRYMODE_IC, SIG_KNX_ME_S_SBACK, actual: -1, defaultValue: false);
                    }
                }
            }
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                //INICIO OTROS PUNTOS DE CONSIGNA
                if (group.dualSetPoint && compatibility == 0)
                {
                    // The extra setpoints follow the internal order and conditions pair for pair.
                    // Each AU/FU block and the ATW block after it share one named-constant numeric
                    // argument, so the n-th AU/FU extra setpoint and the n-th ATW one receive the
                    // same value.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_S_SBACK_COOLMODE_IC, SIG_KNX_ME_C_SPOINT_DUAL_UPPER, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_S_SBACK_COOLMODE_IC, SIG_KNX_ME_S_SPOINT_DUAL_UPPER, actual: -1, defaultValue: false);
                }
            }
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                //INICIO OTROS PUNTOS DE CONSIGNA
                if (group.dualSetPoint && compatibility == 0)
                {
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_S_SBACK_COOLMODE_IC, SIG_KNX_ME_C_SPOINT_HEAT_ATW, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_S_SBACK_COOLMODE_IC, SIG_KNX_ME_S_SPOINT_HEAT_ATW, actual: -1, defaultValue: false);
                }
            }
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                //INICIO OTROS PUNTOS DE CONSIGNA
                if (group.dualSetPoint && compatibility == 0)
                {
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_C_MODE_LS, SIG_KNX_ME_C_SPOINT_DUAL_LOWER, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_C_MODE_LS, SIG_KNX_ME_S_SPOINT_DUAL_LOWER, actual: -1, defaultValue: false);
                }
            }
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                //INICIO OTROS PUNTOS DE CONSIGNA
                if (group.dualSetPoint && compatibility == 0)
                {
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_C_MODE_LS, SIG_KNX_ME_C_SPOINT_ECO, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_C_MODE_LS, SIG_KNX_ME_S_SPOINT_ECO, actual: -1, defaultValue: false);
                }
            }
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                //INICIO OTROS PUNTOS DE CONSIGNA
                if (group.dualSetPoint && compatibility == 0)
                {
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_S_MODE_LS, SIG_KNX_ME_C_SPOINT_AUTO, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_S_MODE_LS, SIG_KNX_ME_S_SPOINT_AUTO, actual: -1, defaultValue: false);
                }
            }
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                //INICIO OTROS PUNTOS DE CONSIGNA
                if (group.dualSetPoint && compatibility == 0)
                {
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_S_MODE_LS, SIG_KNX_ME_C_SPOINT_HWATER, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_S_MODE_LS, SIG_KNX_ME_S_SPOINT_HWATER, actual: -1, defaultValue: false);
                }
            }
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                //INICIO OTROS PUNTOS DE CONSIGNA
                if (group.dualSetPoint && compatibility == 0 && opMode.EnableSetback)
                {
                    // As in the internal pass, SBACKU and SBACKL need EnableSetback but not the
                    // controller model.
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_C_AUTOMODE_LS, SIG_KNX_ME_C_SPOINT_SBACKU, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_C_AUTOMODE_LS, SIG_KNX_ME_S_SPOINT_SBACKU, actual: -1, defaultValue: false);
                }
            }
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                //INICIO OTROS PUNTOS DE CONSIGNA
                if (group.dualSetPoint && compatibility == 0)
                {
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_C_AUTOMODE_LS, SIG_KNX_ME_C_SPOINT_FREEZE, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_C_AUTOMODE_LS, SIG_KNX_ME_S_SPOINT_FREEZE, actual: -1, defaultValue: false);
                }
            }
            if (group.type == MEGroupType.AU || group.type == MEGroupType.FU)
            {
                //INICIO OTROS PUNTOS DE CONSIGNA
                if (group.dualSetPoint && compatibility == 0 && opMode.EnableSetback)
                {
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_S_AUTOMODE_LS, SIG_KNX_ME_C_SPOINT_SBACKL, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_S_AUTOMODE_LS, SIG_KNX_ME_S_SPOINT_SBACKL, actual: -1, defaultValue: false);
                }
            }
            if (group.type == MEGroupType.BU || group.type == MEGroupType.WH || group.type == MEGroupType.CEH)
            {
                //INICIO OTROS PUNTOS DE CONSIGNA
                if (group.dualSetPoint && compatibility == 0)
                {
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_S_AUTOMODE_LS, SIG_KNX_ME_C_SPOINT_COOLATW, actual: -1, defaultValue: false);
                    mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_S_AUTOMODE_LS, SIG_KNX_ME_S_SPOINT_COOLATW, actual: -1, defaultValue: false);
                }
            }

            if (group.type == MEGroupType.CEH && controllerModel == ControllerModel.AE_200)
            {
                // Outdoor temperature status for CEH groups on an AE_200 controller, status only.
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_S_BYPASSMODE_LS, SIG_KNX_ME_S_OUTDOOR_TEMP, actual: -1, defaultValue: false);
            }

            //extras filtros
            if (group.type == MEGroupType.AU || group.type == MEGroupType.LC ||
                group.type == MEGroupType.FU)
            {
                // The filter status and reset close the external pass for AU, LC and FU; the
                // reset's boolean is false, like the internal in_out. Example: an LC group with no
                // bit flags, fanSpeed 2 enum and no auto gets 17 objects in each pass: 2 on/off, 2
                // mode, 2 fan, 4 disable, 5 error and model, and 2 filter.
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, true, SIG_KNX_ME_C_MODE_ATW, SIG_KNX_ME_S_FILTER, actual: -1, defaultValue: false);
                mExternal.CreateMEObject(c, c++, group.idx, g50Index, false, true, false, SIG_KNX_ME_S_MODE_ATW, SIG_KNX_ME_S_FILTER_RST, actual: -1, defaultValue: false);
            }

        }

    }
}
