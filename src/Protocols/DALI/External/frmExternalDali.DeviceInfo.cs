/*
 * Keeps the DALI configuration dialog's editing panels in step with the port data in _portList,
 * for control gear (ECG) entries, input devices and their instances. The Load methods read the
 * entry chosen in a tree view into the panel controls, and when several nodes are selected they
 * blank the per-device identity fields and delegate to helpers that merge the shared values. The
 * Save methods each take one changed control, copy the stored entry, update the single field that
 * control owns, and write the copy back into the same list slot. They return false when the
 * control already matches the stored value, so callers can tell whether anything changed. Two
 * small mapping methods translate between the instance-type combo box position and
 * DaliInstanceType, and both the visibility handler and the instance save depend on them.
 */
using QuameTix.Protocols.DALI.Inputs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace QuameTix.Protocols.DALI.External
{
    public partial class frmExternalDali : Form
    {
        /// <summary>
        /// Shows the panel of settings that belong to the instance type chosen in the combo box.
        /// Only one of the occupancy or light panels is visible at a time, and neither is shown for
        /// any other type.
        /// </summary>
        private void cb_instanceType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo position is mapped through GetInstanceTypeFromIndex, so 0 shows the
            // occupancy panel, 1 shows the light panel, and any other index, including -1 when
            // nothing is selected, falls to the default branch.
            switch (GetInstanceTypeFromIndex(cb_instanceType.SelectedIndex))
            {
                case DaliInstanceType.OCCUPANCY:
                    p_instanceOccupancy.Visible = true;
                    p_instanceLight.Visible = false;
                    break;
                case DaliInstanceType.LIGHT:
                    p_instanceOccupancy.Visible = false;
                    p_instanceLight.Visible = true;
                    break;
                // UNKNOWN, and any type without a case of its own, hides both panels, so no
                // type-specific settings can be edited.
                default:
                    p_instanceOccupancy.Visible = false;
                    p_instanceLight.Visible = false;
                    break;
            }
        }

        /// <summary>
        /// Copies one edited field from the control named by ctrl into ECG number selectedIndex on
        /// port portIndex. The control's Name picks the field. If the control already shows the
        /// stored value, it returns false and leaves the list untouched. Otherwise it stores a
        /// modified copy and returns true.
        /// </summary>
        private bool SaveECGInformation(int portIndex, int selectedIndex, Control ctrl)
        {
            // The edit is made on a new DaliEcg built from the stored one. The stored object is
            // only replaced at the end, so an early return leaves the list slot exactly as it was.
            DaliEcg configuration = new DaliEcg(_portList[portIndex].EcgList[selectedIndex]);
            // Dispatch is by the control's Name string, so renaming a control in the designer
            // stops its edits from being saved until its case label here is renamed to match.
            switch (ctrl.Name)
            {
                case "tb_ecgName":
                    // Returning false on an identical value lets the caller skip any follow-up
                    // work when a control is refreshed with what is already stored.
                    if (configuration.Description == tb_ecgName.Text)
                    {
                        return false;
                    }
                    configuration.Description = tb_ecgName.Text;
                    break;
                // The combo's position is cast straight to the enum. Item order in cb_ecgType must
                // therefore match DaliTypeEcg's numeric values, so for example position 2 is
                // stored as the enum member whose value is 2.
                case "cb_ecgType":
                    if ((int)configuration.Type == cb_ecgType.SelectedIndex)
                    {
                        return false;
                    }
                    configuration.Type = (DaliTypeEcg)cb_ecgType.SelectedIndex;
                    break;
                // The address is recovered by parsing the label text with
                // JalvirixDali.GetShortAddressFromString. This is the reverse of
                // GetStringFromShortAddress, which LoadECGInformation uses to fill the label.
                case "l_shrtAddress":
                    if (configuration.ShortAddress == JalvirixDali.GetShortAddressFromString(l_shrtAddress.Text))
                    {
                        return false;
                    }
                    configuration.ShortAddress = JalvirixDali.GetShortAddressFromString(l_shrtAddress.Text);
                    break;
                // NumericUpDown.Value is a decimal and is cast to double before comparing, so
                // equality is exact on the converted value. A control showing 25.5 matches a
                // stored 25.5 and the method returns false.
                case "nb_ecgMinLevel":
                    if (configuration.MinLevel == (double)nb_ecgMinLevel.Value)
                    {
                        return false;
                    }
                    configuration.MinLevel = (double)nb_ecgMinLevel.Value;
                    break;
                case "nb_ecgMaxLevel":
                    if (configuration.MaxLevel == (double)nb_ecgMaxLevel.Value)
                    {
                        return false;
                    }
                    configuration.MaxLevel = (double)nb_ecgMaxLevel.Value;
                    break;
                case "nb_ecgPowerLevel":
                    if (configuration.PowerLevel == (double)nb_ecgPowerLevel.Value)
                    {
                        return false;
                    }
                    configuration.PowerLevel = (double)nb_ecgPowerLevel.Value;
                    break;
                case "nb_ecgSysFail":
                    if (configuration.FailLevel == (double)nb_ecgSysFail.Value)
                    {
                        return false;
                    }
                    configuration.FailLevel = (double)nb_ecgSysFail.Value;
                    break;
                case "cb_ecgFadeRate":
                    if ((int)configuration.FadeRate == cb_ecgFadeRate.SelectedIndex)
                    {
                        return false;
                    }
                    configuration.FadeRate = (DaliEcgFadeRate)cb_ecgFadeRate.SelectedIndex;
                    break;
                case "cb_ecgFadeTime":
                    if ((int)configuration.FadeTime == cb_ecgFadeTime.SelectedIndex)
                    {
                        return false;
                    }
                    configuration.FadeTime = (DaliEcgFadeTime)cb_ecgFadeTime.SelectedIndex;
                    break;
                // For checkboxes the stored flag mirrors Checked directly: a checked box stores
                // true and an unchecked one stores false.
                case "cb_pwrOnDisabled":
                    if (configuration.PowerDisabled == cb_pwrOnDisabled.Checked)
                    {
                        return false;
                    }
                    configuration.PowerDisabled = cb_pwrOnDisabled.Checked;
                    break;
                case "cb_failLvlDisabled":
                    if (configuration.FailDisabled == cb_failLvlDisabled.Checked)
                    {
                        return false;
                    }
                    configuration.FailDisabled = cb_failLvlDisabled.Checked;
                    break;
                case "cb_ecgDimmingCurve":
                    if ((int)configuration.DimmingCurve == cb_ecgDimmingCurve.SelectedIndex)
                    {
                        return false;
                    }
                    configuration.DimmingCurve = (DimmingCurve)cb_ecgDimmingCurve.SelectedIndex;
                    break;
                // FastFadeTime is a plain int, so the combo position itself is stored with no enum
                // cast. Position 0 stores 0, and item order is again tied to the stored value.
                case "cb_ecgFastFadeTRange":
                    if (configuration.FastFadeTime == cb_ecgFastFadeTRange.SelectedIndex)
                    {
                        return false;
                    }
                    configuration.FastFadeTime = cb_ecgFastFadeTRange.SelectedIndex;
                    break;
                // The decimal-to-int cast truncates toward zero. A control holding 2.7 stores 2,
                // and a stored 2 compared with 2.7 counts as unchanged.
                case "nb_ecgBurnTime":
                    if (configuration.BurnInTime == (int)nb_ecgBurnTime.Value)
                    {
                        return false;
                    }
                    configuration.BurnInTime = (int)nb_ecgBurnTime.Value;
                    break;
                // Only the ON radio button has a case. AutoBurnIn becomes true when it is checked
                // and false when it is not. A change reported under the OFF button's name goes to
                // the default branch.
                case "rb_autoBurnInON":
                    if (configuration.AutoBurnIn == rb_autoBurnInON.Checked)
                    {
                        return false;
                    }
                    configuration.AutoBurnIn = rb_autoBurnInON.Checked;
                    break;
                case "nb_ecgProlongTime":
                    if (configuration.ProlongMinutes == (int)nb_ecgProlongTime.Value)
                    {
                        return false;
                    }
                    configuration.ProlongMinutes = (int)nb_ecgProlongTime.Value;
                    break;
                case "nb_ecgDurationTest":
                    if (configuration.WeeksDurationTest == (int)nb_ecgDurationTest.Value)
                    {
                        return false;
                    }
                    configuration.WeeksDurationTest = (int)nb_ecgDurationTest.Value;
                    break;
                case "nb_ecgFunctionTest":
                    if (configuration.DaysFunctionTest == (int)nb_ecgFunctionTest.Value)
                    {
                        return false;
                    }
                    configuration.DaysFunctionTest = (int)nb_ecgFunctionTest.Value;
                    break;
                case "nb_ecgTestExecutionTout":
                    if (configuration.ToutExecutionTest == (int)nb_ecgTestExecutionTout.Value)
                    {
                        return false;
                    }
                    configuration.ToutExecutionTest = (int)nb_ecgTestExecutionTout.Value;
                    break;
                case "nb_ecgEmergLevel":
                    if (configuration.EmgLevel == (double)nb_ecgEmergLevel.Value)
                    {
                        return false;
                    }
                    configuration.EmgLevel = (double)nb_ecgEmergLevel.Value;
                    break;
                case "rb_ecgAutoTestEnabled":
                    if (configuration.TestAvailable == rb_ecgAutoTestEnabled.Checked)
                    {
                        return false;
                    }
                    configuration.TestAvailable = rb_ecgAutoTestEnabled.Checked;
                    break;
                case "rb_emgLevelYes":
                    if (configuration.EmgLevelAvailable == rb_emgLevelYes.Checked)
                    {
                        return false;
                    }
                    configuration.EmgLevelAvailable = rb_emgLevelYes.Checked;
                    break;
                // For any control name not listed, the copy is not modified but is still stored,
                // and the method returns true.
                default:
                    break;
            }
            // The list slot gets the new copy rather than an in-place edit, so code still holding
            // the previous DaliEcg object does not see the change.
            _portList[portIndex].EcgList[selectedIndex] = configuration;
            return true;
        }

        /// <summary>
        /// Does the same copy, compare and replace for an input device. Only two control names
        /// change anything: the description text box and the short address label. Input device
        /// selectedIndex on port portIndex is the entry edited.
        /// </summary>
        private bool SaveInputDeviceInformation(int portIndex, int selectedIndex, Control ctrl)
        {
            DaliInputDevice configuration = new DaliInputDevice(_portList[portIndex].InputDeviceList[selectedIndex]);
            switch (ctrl.Name)
            {
                case "tb_inputDeviceDescription":
                    if (configuration.Description == tb_inputDeviceDescription.Text)
                    {
                        return false;
                    }
                    configuration.Description = tb_inputDeviceDescription.Text;
                    break;
                // The short address round-trips through the label text in the same way as for
                // ECGs, using the JalvirixDali string conversion.
                case "l_inputDeviceSA":
                    if (configuration.ShortAddress == JalvirixDali.GetShortAddressFromString(l_inputDeviceSA.Text))
                    {
                        return false;
                    }
                    configuration.ShortAddress = JalvirixDali.GetShortAddressFromString(l_inputDeviceSA.Text);
                    break;
                // Other control names leave the copy unchanged, but it is still written back and
                // true is returned.
                default:
                    break;
            }
            // The slot is replaced with the copy, following the same rule as the ECG save.
            _portList[portIndex].InputDeviceList[selectedIndex] = configuration;
            return true;
        }

        /// <summary>
        /// Saves one edited field of an instance. The instance is found through two indices: input
        /// device inputDev on port portIndex, then instance idxInstance within it. The control's
        /// Name selects the field. The method returns false when the value is already stored and
        /// true after writing back a modified copy.
        /// </summary>
        private bool SaveInstanceInformation(int portIndex, int inputDev, int idxInstance, Control ctrl)
        {
            // The copy is built from the stored instance before any field is changed, so returning
            // false on an unchanged value leaves the stored object in place.
            DaliInstance configuration = new DaliInstance(_portList[portIndex].InputDeviceList[inputDev].Instances[idxInstance]);
            switch (ctrl.Name)
            {
                // The combo position is turned into a type through GetInstanceTypeFromIndex, the
                // same mapping the panel-visibility handler uses. Any position other than 0 or 1
                // is saved as UNKNOWN.
                case "cb_instanceType":
                    if (configuration.Type == GetInstanceTypeFromIndex(cb_instanceType.SelectedIndex))
                    {
                        return false;
                    }
                    configuration.Type = GetInstanceTypeFromIndex(cb_instanceType.SelectedIndex);
                    break;
                // The instance number is parsed with the short-address parser, so the label must
                // hold text in the form GetStringFromShortAddress produces. LoadInstanceParameters
                // fills it that way.
                case "l_instanceNumber":
                    if (configuration.InstanceNumber == JalvirixDali.GetShortAddressFromString(l_instanceNumber.Text))
                    {
                        return false;
                    }
                    configuration.InstanceNumber = JalvirixDali.GetShortAddressFromString(l_instanceNumber.Text);
                    break;
                // Each yes/no setting has a case for both radio buttons. The Yes button stores its
                // Checked state and the No button stores the inverse, so either one reports the
                // same resulting flag.
                case "rb_instActiveYes":
                    if (configuration.InstanceActive == rb_instActiveYes.Checked)
                    {
                        return false;
                    }
                    configuration.InstanceActive = rb_instActiveYes.Checked;
                    break;
                // Inverting the No button's state means a checked No stores false and an unchecked
                // No stores true, which matches what the Yes case would store for the same pair.
                case "rb_instActiveNo":
                    if (configuration.InstanceActive == !rb_instActiveNo.Checked)
                    {
                        return false;
                    }
                    configuration.InstanceActive = !rb_instActiveNo.Checked;
                    break;
                case "rb_instOccEvOccupiedYes":
                    // Occupancy settings are written through configuration.OccConfig, a member of
                    // the copy, and the whole copy is stored at the end.
                    if (configuration.OccConfig.OccEvEnabled == rb_instOccEvOccupiedYes.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.OccEvEnabled = rb_instOccEvOccupiedYes.Checked;
                    break;
                case "rb_instOccEvOccupiedNo":
                    if (configuration.OccConfig.OccEvEnabled == !rb_instOccEvOccupiedNo.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.OccEvEnabled = !rb_instOccEvOccupiedNo.Checked;
                    break;
                case "rb_instOccEvVacantYes":
                    if (configuration.OccConfig.VacantEvEnabled == rb_instOccEvVacantYes.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.VacantEvEnabled = rb_instOccEvVacantYes.Checked;
                    break;
                case "rb_instOccEvVacantNo":
                    if (configuration.OccConfig.VacantEvEnabled == !rb_instOccEvVacantNo.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.VacantEvEnabled = !rb_instOccEvVacantNo.Checked;
                    break;
                case "rb_instOccEvRepeatYes":
                    if (configuration.OccConfig.RepeatEvEnabled == rb_instOccEvRepeatYes.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.RepeatEvEnabled = rb_instOccEvRepeatYes.Checked;
                    break;
                case "rb_instOccEvRepeatNo":
                    if (configuration.OccConfig.RepeatEvEnabled == !rb_instOccEvRepeatNo.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.RepeatEvEnabled = !rb_instOccEvRepeatNo.Checked;
                    break;
                case "rb_instOccEvMovYes":
                    if (configuration.OccConfig.MovementEvEnabled == rb_instOccEvMovYes.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.MovementEvEnabled = rb_instOccEvMovYes.Checked;
                    break;
                case "rb_instOccEvMovNo":
                    if (configuration.OccConfig.MovementEvEnabled == !rb_instOccEvMovNo.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.MovementEvEnabled = !rb_instOccEvMovNo.Checked;
                    break;
                case "rb_instOccEvNoMovYes":
                    if (configuration.OccConfig.NoMovementEvEnabled == rb_instOccEvNoMovYes.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.NoMovementEvEnabled = rb_instOccEvNoMovYes.Checked;
                    break;
                case "rb_instOccEvNoMovNo":
                    if (configuration.OccConfig.NoMovementEvEnabled == !rb_instOccEvNoMovNo.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.NoMovementEvEnabled = !rb_instOccEvNoMovNo.Checked;
                    break;
                case "nb_instOccHoldtime":
                    if (configuration.OccConfig.HoldTime == (int)nb_instOccHoldtime.Value)
                    {
                        return false;
                    }
                    configuration.OccConfig.HoldTime = (int)nb_instOccHoldtime.Value;
                    break;
                // The Dis checkbox holds the negation of the stored flag. Checking it stores
                // HoldTimeEnabled false, and unchecking it stores true. The report-time checkboxes
                // follow the same inversion.
                case "cb_instOccHoldtimeDis":
                    if (configuration.OccConfig.HoldTimeEnabled == !cb_instOccHoldtimeDis.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.HoldTimeEnabled = !cb_instOccHoldtimeDis.Checked;
                    break;
                case "nb_instOccReporttime":
                    if (configuration.OccConfig.ReportTime == (int)nb_instOccReporttime.Value)
                    {
                        return false;
                    }
                    configuration.OccConfig.ReportTime = (int)nb_instOccReporttime.Value;
                    break;
                case "cb_instOccReporttimeDis":
                    if (configuration.OccConfig.ReportTimeEnabled == !cb_instOccReporttimeDis.Checked)
                    {
                        return false;
                    }
                    configuration.OccConfig.ReportTimeEnabled = !cb_instOccReporttimeDis.Checked;
                    break;
                case "nb_instOccDeadtime":
                    if (configuration.OccConfig.DeadTime == (int)nb_instOccDeadtime.Value)
                    {
                        return false;
                    }
                    configuration.OccConfig.DeadTime = (int)nb_instOccDeadtime.Value;
                    break;
                // Light settings live under LightConfig and use the same Yes/No inversion and
                // decimal-to-int truncation as the occupancy settings.
                case "rb_instLightEvIllumYes":
                    if (configuration.LightConfig.IlumEvEnabled == rb_instLightEvIllumYes.Checked)
                    {
                        return false;
                    }
                    configuration.LightConfig.IlumEvEnabled = rb_instLightEvIllumYes.Checked;
                    break;
                case "rb_instLightEvIllumNo":
                    if (configuration.LightConfig.IlumEvEnabled == !rb_instLightEvIllumNo.Checked)
                    {
                        return false;
                    }
                    configuration.LightConfig.IlumEvEnabled = !rb_instLightEvIllumNo.Checked;
                    break;
                case "nb_instLightReporttime":
                    if (configuration.LightConfig.ReportTime == (int)nb_instLightReporttime.Value)
                    {
                        return false;
                    }
                    configuration.LightConfig.ReportTime = (int)nb_instLightReporttime.Value;
                    break;
                case "cb_instLightReporttimeDis":
                    if (configuration.LightConfig.ReportTimeEnabled == !cb_instLightReporttimeDis.Checked)
                    {
                        return false;
                    }
                    configuration.LightConfig.ReportTimeEnabled = !cb_instLightReporttimeDis.Checked;
                    break;
                case "nb_instLightDeadtime":
                    if (configuration.LightConfig.DeadTime == (int)nb_instLightDeadtime.Value)
                    {
                        return false;
                    }
                    configuration.LightConfig.DeadTime = (int)nb_instLightDeadtime.Value;
                    break;
                case "nb_instLightHys":
                    if (configuration.LightConfig.Hysteresis == (int)nb_instLightHys.Value)
                    {
                        return false;
                    }
                    configuration.LightConfig.Hysteresis = (int)nb_instLightHys.Value;
                    break;
                case "nb_instLightHysMin":
                    if (configuration.LightConfig.HysteresisMin == (int)nb_instLightHysMin.Value)
                    {
                        return false;
                    }
                    configuration.LightConfig.HysteresisMin = (int)nb_instLightHysMin.Value;
                    break;
                // Unlisted control names store the unmodified copy and still return true.
                default:
                    break;
            }
            // The slot inside the owning input device's Instances list is replaced with the copy.
            _portList[portIndex].InputDeviceList[inputDev].Instances[idxInstance] = configuration;
            return true;
        }

        /// <summary>
        /// Derives the port's two instance reporting flags from the mode radio buttons. Event sets
        /// events on and polling off, Polling does the reverse, and Both sets both on. If no mode
        /// button is checked, both flags end up false.
        /// </summary>
        private bool SaveInstanceSummaryInformation(int portIndex)
        {
            bool enableEvents = rb_instModeEvent.Checked || rb_instModeBoth.Checked;
            bool enablePolling = rb_instModePolling.Checked || rb_instModeBoth.Checked;

            // The method returns false when both stored flags already equal the derived pair, and
            // only then. A change in either flag rewrites both and returns true.
            if (_portList[portIndex].EnableInstEvents == enableEvents && _portList[portIndex].EnableInstPoll == enablePolling)
            {
                return false;
            }
            _portList[portIndex].EnableInstEvents = enableEvents;
            _portList[portIndex].EnableInstPoll = enablePolling;

            return true;
        }

        /// <summary>
        /// Fills the ECG panel from the node's entry on port portIndex. When several nodes are
        /// selected, it then blanks identity fields and defers to the common-value helpers.
        /// </summary>
        private void LoadECGInformation(TreeNode selectedNode, List<TreeNode> selectedNodes, int portIndex)
        {
            // Delete is enabled for both single and multiple selection, because it is set before
            // the selection count is checked.
            b_ecgDelete.Enabled = true;

            SetHiddenPanels(p_device);

            // The tree node's position among its siblings is used directly as the index into
            // EcgList, so node order must match list order.
            int selectedIndex = selectedNode.Index;
            // The type combo can only be edited while the ECG's short address is -1. Any ECG with
            // another address has its type locked.
            if (_portList[portIndex].EcgList[selectedIndex].ShortAddress == -1)
            {
                cb_ecgType.Enabled = true;
            }
            else
            {
                cb_ecgType.Enabled = false;
            }

            tb_ecgName.Text = _portList[portIndex].EcgList[selectedIndex].Description;
            // Setting SelectedIndex outside the combo's item range throws
            // ArgumentOutOfRangeException in WinForms, so every stored enum value needs a matching
            // item.
            cb_ecgType.SelectedIndex = (int)_portList[portIndex].EcgList[selectedIndex].Type;
            l_shrtAddress.Text = JalvirixDali.GetStringFromShortAddress(_portList[portIndex].EcgList[selectedIndex].ShortAddress);
            // The physical minimum is shown as read-only text with two decimals in the current
            // culture, so 3.456 appears as 3.46.
            tb_ecgPhysMinLvl.Text = _portList[portIndex].EcgList[selectedIndex].PhysicalMin.ToString("N2");
            // NumericUpDown throws ArgumentOutOfRangeException when Value is set outside its
            // Minimum and Maximum, so stored levels must fall within the control's configured
            // range.
            nb_ecgMinLevel.Value = (decimal)_portList[portIndex].EcgList[selectedIndex].MinLevel;
            nb_ecgMaxLevel.Value = (decimal)_portList[portIndex].EcgList[selectedIndex].MaxLevel;
            if (_portList[portIndex].EcgList[selectedIndex].PowerDisabled)
            {
                cb_pwrOnDisabled.Checked = true;
            }
            else
            {
                cb_pwrOnDisabled.Checked = false;
            }
            nb_ecgPowerLevel.Value = (decimal)_portList[portIndex].EcgList[selectedIndex].PowerLevel;
            if (_portList[portIndex].EcgList[selectedIndex].FailDisabled)
            {
                cb_failLvlDisabled.Checked = true;
            }
            else
            {
                cb_failLvlDisabled.Checked = false;
            }
            nb_ecgSysFail.Value = (decimal)_portList[portIndex].EcgList[selectedIndex].FailLevel;
            cb_ecgFadeRate.SelectedIndex = (int)_portList[portIndex].EcgList[selectedIndex].FadeRate;
            cb_ecgFadeTime.SelectedIndex = (int)_portList[portIndex].EcgList[selectedIndex].FadeTime;
            cb_ecgDimmingCurve.SelectedIndex = (int)_portList[portIndex].EcgList[selectedIndex].DimmingCurve;
            cb_ecgFastFadeTRange.SelectedIndex = _portList[portIndex].EcgList[selectedIndex].FastFadeTime;
            // The minimum fast fade time is only displayed. SaveECGInformation has no case that
            // writes it back.
            tb_ecgMinFastFadeTime.Text = _portList[portIndex].EcgList[selectedIndex].MinFastFadeTime.ToString();
            nb_ecgBurnTime.Value = (decimal)_portList[portIndex].EcgList[selectedIndex].BurnInTime;
            // Each branch checks only one radio button of the pair. The code never sets the other
            // one explicitly.
            if (_portList[portIndex].EcgList[selectedIndex].AutoBurnIn)
            {
                rb_autoBurnInON.Checked = true;
            }
            else
            {
                rb_autoBurnInOFF.Checked = true;
            }
            nb_ecgProlongTime.Value = (decimal)_portList[portIndex].EcgList[selectedIndex].ProlongMinutes;
            nb_ecgDurationTest.Value = (decimal)_portList[portIndex].EcgList[selectedIndex].WeeksDurationTest;
            nb_ecgFunctionTest.Value = (decimal)_portList[portIndex].EcgList[selectedIndex].DaysFunctionTest;
            nb_ecgTestExecutionTout.Value = (decimal)_portList[portIndex].EcgList[selectedIndex].ToutExecutionTest;
            if (_portList[portIndex].EcgList[selectedIndex].TestAvailable)
            {
                rb_ecgAutoTestEnabled.Checked = true;
            }
            else
            {
                rb_ecgAutoTestDisabled.Checked = true;
            }
            if (_portList[portIndex].EcgList[selectedIndex].EmgLevelAvailable)
            {
                rb_emgLevelYes.Checked = true;
            }
            else
            {
                rb_emgLevelNo.Checked = true;
            }
            // The emergency minimum and maximum are shown as two-decimal read-only text. Only the
            // emergency level itself is editable through nb_ecgEmergLevel.
            tb_ecgMinEmgLvl.Text = _portList[portIndex].EcgList[selectedIndex].MinEmgLevel.ToString("N2");
            tb_ecgMaxEmgLvl.Text = _portList[portIndex].EcgList[selectedIndex].MaxEmgLevel.ToString("N2");
            nb_ecgEmergLevel.Value = (decimal)_portList[portIndex].EcgList[selectedIndex].EmgLevel;

            // With more than one node selected, the values loaded above come from the node passed
            // in as selectedNode. Fields that identify a single device are then disabled or shown
            // as "-", and per-device dialogs such as groups, scenes and clone are switched off.
            if (selectedNodes.Count > 1)
            {
                cb_ecgType.Enabled = false;
                tb_ecgName.Enabled = false;
                tb_ecgName.Text = "-";
                l_shrtAddress.Text = "-";
                b_ecgGroups.Enabled = false;
                b_ecgScenes.Enabled = false;
                b_ecgClone.Enabled = false;

                // Each selected node's Index is looked up in the same port's EcgList, so every
                // node in selectedNodes has to be an ECG node under portIndex.
                List<DaliEcg> selectedEcgs = new List<DaliEcg>();
                foreach (TreeNode node in selectedNodes)
                {
                    selectedEcgs.Add(_portList[portIndex].EcgList[node.Index]);
                }
                // EnablePanelsForECGType runs before SetCommonECGValues, and both receive the ECG
                // objects currently held in the list.
                EnablePanelsForECGType(selectedEcgs);
                SetCommonECGValues(selectedEcgs);
            }
            else
            {
                // The ECG type handler is called directly with an empty string as sender, so the
                // type-dependent layout is refreshed for the single entry just loaded.
                cb_ecgType_SelectedIndexChanged("", new EventArgs());
                tb_ecgName.Enabled = true;
                b_ecgGroups.Enabled = true;
                b_ecgScenes.Enabled = true;
                b_ecgClone.Enabled = true;
            }
        }

        /// <summary>
        /// Fills the input device panel from the selected node's entry on port portIndex. The
        /// node's position is used as the index into InputDeviceList.
        /// </summary>
        private void LoadInputDeviceParameters(TreeNode selectedNode, List<TreeNode> selectedNodes, int portIndex)
        {
            b_ecgDelete.Enabled = true;

            SetHiddenPanels(p_inputDevice);

            int selectedIndex = selectedNode.Index;
            tb_inputDeviceDescription.Text = _portList[portIndex].InputDeviceList[selectedIndex].Description;
            l_inputDeviceSA.Text = JalvirixDali.GetStringFromShortAddress(_portList[portIndex].InputDeviceList[selectedIndex].ShortAddress);

            // For a multiple selection the description and address show "-", and cloning and
            // adding instances are disabled. This method has no merging step like the ECG one.
            if (selectedNodes.Count > 1)
            {
                tb_inputDeviceDescription.Text = "-";
                l_inputDeviceSA.Text = "-";
                b_inputDeviceClone.Enabled = false;
                b_addInstance.Enabled = false;
            }
            else
            {
                b_inputDeviceClone.Enabled = true;
                b_addInstance.Enabled = true;
            }
        }

        /// <summary>
        /// Fills the instance panel from instance selectedNode.Index inside input device
        /// inputDeviceIndex on port portIndex. For a multiple selection it collects each node's
        /// instance and delegates merging to the common-value helpers.
        /// </summary>
        private void LoadInstanceParameters(TreeNode selectedNode, List<TreeNode> selectedNodes, int portIndex, int inputDeviceIndex)
        {
            b_instanceDelete.Enabled = true;

            SetHiddenPanels(p_instance);

            int selectedIndex = selectedNode.Index;
            // The instance is read once into a local, and every control below is filled from that
            // same object.
            DaliInstance selectedInstance = _portList[portIndex].InputDeviceList[inputDeviceIndex].Instances[selectedIndex];
            cb_instanceType.SelectedIndex = GetInstanceTypeSelectedIndex(selectedInstance.Type);
            l_instanceNumber.Text = JalvirixDali.GetStringFromShortAddress(selectedInstance.InstanceNumber);
            // Both buttons of each yes/no pair are set explicitly, one to the flag and the other
            // to its inverse, so the pair always shows the stored state.
            rb_instActiveYes.Checked = selectedInstance.InstanceActive;
            rb_instActiveNo.Checked = !selectedInstance.InstanceActive;
            l_instanceResolution.Text = JalvirixDali.GetStringFromResolution(selectedInstance.Resolution);
            rb_instOccEvOccupiedYes.Checked = selectedInstance.OccConfig.OccEvEnabled;
            rb_instOccEvOccupiedNo.Checked = !selectedInstance.OccConfig.OccEvEnabled;
            rb_instOccEvVacantYes.Checked = selectedInstance.OccConfig.VacantEvEnabled;
            rb_instOccEvVacantNo.Checked = !selectedInstance.OccConfig.VacantEvEnabled;
            rb_instOccEvRepeatYes.Checked = selectedInstance.OccConfig.RepeatEvEnabled;
            rb_instOccEvRepeatNo.Checked = !selectedInstance.OccConfig.RepeatEvEnabled;
            rb_instOccEvMovYes.Checked = selectedInstance.OccConfig.MovementEvEnabled;
            rb_instOccEvMovNo.Checked = !selectedInstance.OccConfig.MovementEvEnabled;
            rb_instOccEvNoMovYes.Checked = selectedInstance.OccConfig.NoMovementEvEnabled;
            rb_instOccEvNoMovNo.Checked = !selectedInstance.OccConfig.NoMovementEvEnabled;
            nb_instOccHoldtime.Value = (decimal)selectedInstance.OccConfig.HoldTime;
            // Each time field with a disable checkbox is greyed out when its enabled flag is
            // false, and the checkbox shows the inverse of that flag.
            nb_instOccHoldtime.Enabled = selectedInstance.OccConfig.HoldTimeEnabled;
            cb_instOccHoldtimeDis.Checked = !selectedInstance.OccConfig.HoldTimeEnabled;
            nb_instOccReporttime.Value = (decimal)selectedInstance.OccConfig.ReportTime;
            nb_instOccReporttime.Enabled = selectedInstance.OccConfig.ReportTimeEnabled;
            cb_instOccReporttimeDis.Checked = !selectedInstance.OccConfig.ReportTimeEnabled;
            nb_instOccDeadtime.Value = (decimal)selectedInstance.OccConfig.DeadTime;
            rb_instLightEvIllumYes.Checked = selectedInstance.LightConfig.IlumEvEnabled;
            rb_instLightEvIllumNo.Checked = !selectedInstance.LightConfig.IlumEvEnabled;
            nb_instLightReporttime.Value = (decimal)selectedInstance.LightConfig.ReportTime;
            nb_instLightReporttime.Enabled = selectedInstance.LightConfig.ReportTimeEnabled;
            cb_instLightReporttimeDis.Checked = !selectedInstance.LightConfig.ReportTimeEnabled;
            nb_instLightDeadtime.Value = (decimal)selectedInstance.LightConfig.DeadTime;
            nb_instLightHysMin.Value = (decimal)selectedInstance.LightConfig.HysteresisMin;
            nb_instLightHys.Value = (decimal)selectedInstance.LightConfig.Hysteresis;

            // With several instances selected, type changes, cloning and light calibration are
            // disabled, and the shared values are merged by the helpers.
            if (selectedNodes.Count > 1)
            {
                cb_instanceType.Enabled = false;
                b_instanceClone.Enabled = false;
                b_instLightCalibration.Enabled = false;

                List<DaliInstance> selectedInstances = new List<DaliInstance>();
                foreach (TreeNode node in selectedNodes)
                {
                    // Each node's own parent gives its input device index, so a multiple selection
                    // can span instances under different input devices of the same port.
                    int inputDev = node.Parent.Index;
                    selectedInstances.Add(_portList[portIndex].InputDeviceList[inputDev].Instances[node.Index]);
                }
                // The type-based panel enabling runs before the common values are applied,
                // matching the order in LoadECGInformation.
                EnablePanelsForInstanceType(selectedInstances);
                SetCommonInstanceValues(selectedInstances);
            }
            else
            {
                cb_ecgType_SelectedIndexChanged("", new EventArgs());
                cb_instanceType.Enabled = true;
                b_instanceClone.Enabled = true;
            }
        }

        /// <summary>
        /// Maps an instance type to its combo position: OCCUPANCY to 0, LIGHT to 1, and UNKNOWN or
        /// any other value to 2. This is the reverse of GetInstanceTypeFromIndex for these three
        /// types.
        /// </summary>
        private int GetInstanceTypeSelectedIndex(DaliInstanceType type)
        {
            switch (type)
            {
                case DaliInstanceType.OCCUPANCY:
                    return 0;
                case DaliInstanceType.LIGHT:
                    return 1;
                case DaliInstanceType.UNKNOWN:
                    return 2;
                default:
                    return 2;
            }
        }

        /// <summary>
        /// Maps a combo position back to a type: 0 to OCCUPANCY and 1 to LIGHT, with every other
        /// value, including 2 and -1, giving UNKNOWN. For example, a type other than the three
        /// named maps to 2 and comes back as UNKNOWN.
        /// </summary>
        private DaliInstanceType GetInstanceTypeFromIndex(int index)
        {
            switch (index)
            {
                case 0:
                    return DaliInstanceType.OCCUPANCY;
                case 1:
                    return DaliInstanceType.LIGHT;
                default:
                    return DaliInstanceType.UNKNOWN;
            }
        }

        /// <summary>
        /// The ECG summary view only switches panels by passing p_ecgSummary to SetHiddenPanels. It
        /// does not read any port data.
        /// </summary>
        private void LoadECGSummary()
        {
            SetHiddenPanels(p_ecgSummary);
        }
    }
}
