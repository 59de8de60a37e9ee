/*
 * Keeps the air units of the bus in _airUnits and answers the base class's index-based questions
 * from them: each unit's name, address, signals and XBL address come from the unit at that index.
 * Units and two gateway settings are read from and written to project XML, checked against license
 * limits and uniqueness, and appended to the XBL node. The editing form raises events for each
 * change; the handlers apply the change to _airUnits, then notify the project. Adding, removing
 * and re-initializing all keep each unit's idx equal to its position in the list, which the
 * index-based calls rely on.
 */
using JalvirixComm;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.FJ
{
    /// <summary>
    /// The Fujitsu VRF bus side of a project: the indoor and outdoor air units of its refrigerant
    /// systems, the signals each enabled unit gives, the gateway's source number on the bus and
    /// the temperature unit.
    /// </summary>
    public class ExternalFJ : ExternalAc
    {
        #region Signals

        /// <summary>
        /// Indoor signal ids, passed as the first argument of each AcSignal in GetUnitSignals; they
        /// overlap the outdoor ids below, so an id only means something together with the unit
        /// kind.
        /// </summary>
        public const int SIG_IU_ONOFF = 0;
        public const int SIG_IU_MODE = 1;
        public const int SIG_IU_FANSPEED = 2;
        public const int SIG_IU_SETPOINT = 3;
        public const int SIG_IU_ROOMTEMP = 4;
        public const int SIG_IU_ERRORCODE = 5;
        public const int SIG_IU_COMMERROR = 6;

        /// <summary>
        /// Outdoor ids start again from 0.
        /// </summary>
        public const int SIG_OU_COMMERROR = 0;
        public const int SIG_OU_ERRORCODE = 1;
        public const int SIG_OU_ENERGY = 2;

        #endregion

        /// <summary>
        /// Units the gateway takes when no license limits them.
        /// </summary>
        public const int MAX_IU = 128;
        /// <summary>
        /// Used in place of maxOU while it is -1, as LoadFormOptions and InitializeComms show.
        /// </summary>
        public const int MAX_OU = 128;

        /// <summary>
        /// Used by the constructor and whenever the XML has no SourceNumber element.
        /// </summary>
        public const int DEFAULT_SOURCE_NUMBER = 18;

        private string _myTabName = "Fujitsu";
        private string _myPrefix = "FV";

        /// <summary>
        /// Position in this list is the unit index every override takes; the handlers below
        /// renumber idx to match it.
        /// </summary>
        public List<FjAirUnit> _airUnits;
        /// <summary>
        /// Reads each outdoor unit's extra parameters in GetUnitSignals and is handed to the form
        /// with the units.
        /// </summary>
        public DefaultAirUnit defAirUnit;

        /// <summary>
        /// The gateway's own address on the bus (3 to 18).
        /// </summary>
        public int sourceNumber;

        /// <summary>
        /// 0: Celsius, 1: Fahrenheit, as the form's list orders them.
        /// </summary>
        public int temperatureMode;

        /// <summary>
        /// -1 means no limit; SetLicense sets both, and CheckUnitsParams skips a limit still at -1.
        /// </summary>
        public int maxIU = -1;
        public int maxOU = -1;

        /// <summary>
        /// Starts with no units and the default source number; temperatureMode stays 0, Celsius.
        /// </summary>
        public ExternalFJ(bool initializeForm = true)
        {
            _airUnits = new List<FjAirUnit>();
            defAirUnit = new DefaultAirUnit();
            sourceNumber = DEFAULT_SOURCE_NUMBER;
        }

        #region Bus

        public override int UnitsCount
        {
            get { return _airUnits.Count; }
        }

        public override bool IsEnabledUnit(int unitIdx)
        {
            // Like the other index-based overrides, an index outside _airUnits makes the list
            // throw.
            return _airUnits[unitIdx].enabled;
        }

        /// <summary>
        /// As the units tree shows it: "IU_" or "OU_" and the description.
        /// </summary>
        public override string GetUnitName(int unitIdx)
        {
            FjAirUnit unit = _airUnits[unitIdx];
            // For example, an indoor unit described "Hall" gives "IU_Hall".
            return (unit.isIndoor ? "IU_" : "OU_") + unit.description;
        }

        /// <summary>
        /// Refrigerant system and unit number, for example "03_05".
        /// </summary>
        protected override string GetUnitAddress(int unitIdx)
        {
            // The "00" format pads to two digits, so refrigerant 3 and unit 5 give "03_05"; 100 or
            // more prints three digits.
            return _airUnits[unitIdx].refrigID.ToString("00") + "_" + _airUnits[unitIdx].unitID.ToString("00");
        }

        protected override string AddressHeader
        {
            get { return "Ref_Unit"; }
        }

        /// <summary>
        /// An indoor unit is controlled and read; an outdoor unit reports its errors and, when it
        /// monitors its power, its energy.
        /// </summary>
        public override List<AcSignal> GetUnitSignals(int unitIdx)
        {
            FjAirUnit unit = _airUnits[unitIdx];
            // An indoor unit always gets the same seven signals; the outdoor list below depends on
            // its parameters.
            if (unit.isIndoor)
            {
                return new List<AcSignal>()
                {
                    new AcSignal(SIG_IU_ONOFF, "On/Off", true, AcSignalKind.SWITCH, "Off", "On"),
                    new AcSignal(SIG_IU_MODE, "Mode", true, AcSignalKind.ENUM, "Auto", "Cool", "Dry", "Fan", "Heat"),
                    new AcSignal(SIG_IU_FANSPEED, "Fan Speed", true, AcSignalKind.ENUM, "Auto", "Quiet", "Low", "Medium", "High"),
                    new AcSignal(SIG_IU_SETPOINT, "Setpoint", true, AcSignalKind.TEMPERATURE),
                    new AcSignal(SIG_IU_ROOMTEMP, "Room Temperature", false, AcSignalKind.TEMPERATURE),
                    new AcSignal(SIG_IU_ERRORCODE, "Error Code", false, AcSignalKind.VALUE),
                    new AcSignal(SIG_IU_COMMERROR, "Communication Error", false, AcSignalKind.ALARM, "No error", "Error")
                };
            }
            List<AcSignal> signals = new List<AcSignal>()
            {
                new AcSignal(SIG_OU_COMMERROR, "Communication Error", false, AcSignalKind.ALARM, "No error", "Error"),
                new AcSignal(SIG_OU_ERRORCODE, "Error Code", false, AcSignalKind.VALUE)
            };
            // The check reads the POWER_MONITOR entry of extraParameters through defAirUnit, not
            // the unit's POWER_MONITOR field; any value but 1 leaves outdoor units with two
            // signals.
            if (defAirUnit.GetParamValue(unit.extraParameters, "POWER_MONITOR") == 1)
            {
                signals.Add(new AcSignal(SIG_OU_ENERGY, "Energy (kWh)", false, AcSignalKind.VALUE));
            }
            return signals;
        }

        /// <summary>
        /// 1 refrigerant system, 2 unit number, 3 indoor (1) or outdoor (0).
        /// </summary>
        protected override List<XblElement> GetUnitXBLAddress(int unitIdx)
        {
            FjAirUnit unit = _airUnits[unitIdx];
            // Each value is cast to a single byte, so only 0 to 255 pass through unchanged.
            return new List<XblElement>()
            {
                new XblNode(1, 1, new byte[] { (byte)unit.refrigID }, false),
                new XblNode(2, 1, new byte[] { (byte)unit.unitID }, false),
                new XblNode(3, 1, new byte[] { (byte)(unit.isIndoor ? 1 : 0) }, false)
            };
        }

        protected override uint XblTag
        {
            get { return 25; }
        }

        /// <summary>
        /// 2 the source number, 3 the temperature mode, after the units.
        /// </summary>
        public override bool CreateExternalXBLNode(out XblNode externalNode, out string messageError)
        {
            // When the base fails, its out values are returned as set and nothing is appended.
            if (!base.CreateExternalXBLNode(out externalNode, out messageError))
                return false;
            externalNode.Items.Add(new XblNode(2, 1, new byte[] { (byte)sourceNumber }, false));
            externalNode.Items.Add(new XblNode(3, 1, new byte[] { (byte)temperatureMode }, false));
            return true;
        }

        public override bool IsFahrenheit
        {
            get { return temperatureMode == 1; }
        }

        /// <summary>
        /// The license's indoor and outdoor unit counts, and one unit for each refrigerant system,
        /// unit number and kind.
        /// </summary>
        public override bool CheckUnitsParams(out string errorMessage)
        {
            // Only enabled units count, so disabled units may exceed the license or repeat an
            // address.
            List<FjAirUnit> enabled = _airUnits.Where(x => x.enabled).ToList();
            // The license checks run before uniqueness, so the first rule broken decides the
            // message.
            if (maxIU != -1 && enabled.Count(x => x.isIndoor) > maxIU)
            {
                errorMessage = Resources.licenseError_maxIU;
                return false;
            }
            if (maxOU != -1 && enabled.Count(x => !x.isIndoor) > maxOU)
            {
                errorMessage = Resources.licenseError_maxOU;
                return false;
            }
            // The key includes the unit kind: an indoor and an outdoor unit both at refrigerant 1,
            // unit 2 pass, while two indoor units at 1, 2 fail.
            if (enabled.GroupBy(x => new { x.refrigID, x.unitID, x.isIndoor }).Any(g => g.Count() > 1))
            {
                errorMessage = "Refrigerant system and unit ID must be unique, Please, check the units configuration";
                return false;
            }
            errorMessage = "";
            return true;
        }

        /// <summary>
        /// A license of that many indoor units takes as many outdoor units.
        /// </summary>
        public override void SetLicense(int units)
        {
            // Both limits get the same number: a license of 16 allows 16 indoor and 16 outdoor
            // units.
            base.SetLicense(units);
            maxIU = units;
            maxOU = units;
        }

        protected override AcObject NewObject()
        {
            return new FJObject();
        }

        protected override AcObject NewObject(XmlNode node)
        {
            return new FJObject(node);
        }

        public override ConversionObject GetConversionObject(int index)
        {
            // The cast holds because both NewObject overloads create FJObject instances.
            return JalvirixConversion.GetConversionObject((FJObject)_objects[index]);
        }

        public override void ReplaceConversions(int index, ConversionObject conversions)
        {
            // The converted object is stored back in the same slot of _objects.
            _objects[index] = JalvirixConversion.ReplaceConversions((FJObject)_objects[index], conversions);
        }

        #endregion

        #region Read/Write XML

        /// <summary>
        /// The settings, then one Unit node a unit with its extra parameters in JSON.
        /// </summary>
        protected override void ParseUnitsXML(XmlNode node)
        {
            // Missing settings fall back to the default source number and Celsius.
            sourceNumber = JalvirixXML.GetInnerTextWithDefault(node, "SourceNumber", DEFAULT_SOURCE_NUMBER);
            temperatureMode = JalvirixXML.GetInnerTextWithDefault(node, "TemperatureMode", 0);
            // The list is replaced before the UnitsList check, so a node without UnitsList leaves
            // no units.
            _airUnits = new List<FjAirUnit>();
            XmlNode unitsNode = node.SelectSingleNode("UnitsList");
            if (unitsNode == null)
                return;
            foreach (XmlNode unitNode in unitsNode.SelectNodes("Unit"))
            {
                // Enabled, Indoor, Refrigerant, UnitID and Description are read directly, so a
                // missing one throws; the other attributes have defaults. idx comes from the
                // position read, not from the Index attribute written by GetUnitsXML.
                FjAirUnit unit = new FjAirUnit()
                {
                    idx = _airUnits.Count,
                    enabled = Convert.ToBoolean(unitNode.Attributes["Enabled"].Value),
                    isIndoor = Convert.ToBoolean(unitNode.Attributes["Indoor"].Value),
                    refrigID = Convert.ToInt32(unitNode.Attributes["Refrigerant"].Value),
                    unitID = Convert.ToInt32(unitNode.Attributes["UnitID"].Value),
                    description = unitNode.Attributes["Description"].Value,
                    POWER_MONITOR = JalvirixXML.GetAttributeWithDefault(unitNode, "PowerMonitor", 0),
                    isMaster = JalvirixXML.GetAttributeWithDefault(unitNode, "Master", false),
                    masterID = JalvirixXML.GetAttributeWithDefault(unitNode, "MasterID", 0),
                    isManual = JalvirixXML.GetAttributeWithDefault(unitNode, "Manual", false)
                };
                // An empty or missing attribute leaves extraParameters as the new unit had it.
                string parameters = JalvirixXML.GetAttributeWithDefault(unitNode, "ExtraParameters", "");
                if (parameters != "")
                {
                    unit.extraParameters = JsonConvert.DeserializeObject<List<FJAirUnitParam>>(parameters);
                }
                _airUnits.Add(unit);
            }
        }

        protected override void GetUnitsXML(XmlElement node, XmlDocument xDoc)
        {
            JalvirixXML.CreateInnerTextElement(node, "SourceNumber", sourceNumber.ToString(), xDoc);
            JalvirixXML.CreateInnerTextElement(node, "TemperatureMode", temperatureMode.ToString(), xDoc);
            XmlElement unitsNode = xDoc.CreateElement("UnitsList");
            // Disabled units are written too, so they survive a save and load.
            foreach (FjAirUnit unit in _airUnits)
            {
                XmlElement unitNode = xDoc.CreateElement("Unit");
                unitNode.SetAttribute("Index", unit.idx.ToString());
                unitNode.SetAttribute("Enabled", unit.enabled.ToString());
                unitNode.SetAttribute("Indoor", unit.isIndoor.ToString());
                unitNode.SetAttribute("Refrigerant", unit.refrigID.ToString());
                unitNode.SetAttribute("UnitID", unit.unitID.ToString());
                // A null description is written as an empty string.
                unitNode.SetAttribute("Description", unit.description ?? "");
                unitNode.SetAttribute("PowerMonitor", unit.POWER_MONITOR.ToString());
                unitNode.SetAttribute("Master", unit.isMaster.ToString());
                unitNode.SetAttribute("MasterID", unit.masterID.ToString());
                unitNode.SetAttribute("Manual", unit.isManual.ToString());
                // A null list serializes to "null", which is not empty on reading and so goes
                // through DeserializeObject.
                unitNode.SetAttribute("ExtraParameters", JsonConvert.SerializeObject(unit.extraParameters));
                unitsNode.AppendChild(unitNode);
            }
            node.AppendChild(unitsNode);
        }

        #endregion

        #region Form

        /// <summary>
        /// The units tree: each change the form reports is taken into the units and told to the
        /// project.
        /// </summary>
        public override Form GetMyForm()
        {
            // A new form is built on each call, and its events are bound to this instance's
            // handlers.
            frmExternalFj form = new frmExternalFj();
            form.UpdateInfo += UpdateInfoForm;
            form.AddUnit += AddUnitForm;
            form.RemoveUnit += RemoveUnitForm;
            form.EnableUnit += EnableUnitForm;
            form.ModifyUnit += ModifyUnitForm;
            form.InitializeUnits += InitializeUnitsForm;
            form.StopUpdate += (s, e) => OnStopUpdate();
            return form;
        }

        public override void LoadFormOptions(Form externalForm)
        {
            frmExternalFj form = (frmExternalFj)externalForm;
            form.InitializeUnitsArray(_airUnits, defAirUnit);
            form.InitializeLicense(maxIU == -1 ? MAX_IU : maxIU, maxOU == -1 ? MAX_OU : maxOU);
            // autoCheckNode is true only while the tree is drawn and expanded.
            form.autoCheckNode = true;
            form.DrawUnitsTreeView();
            form.tv_airUnits.ExpandAll();
            form.autoCheckNode = false;
            form.nb_sourceNumber.Value = sourceNumber;
            // The combo box index is the stored mode itself, 0 Celsius or 1 Fahrenheit.
            form.cb_tempMode.SelectedIndex = temperatureMode;
        }

        public override void InitializeComms(Form externalForm, V6CommObject mComm)
        {
            base.InitializeComms(externalForm, mComm);
            frmExternalFj form = (frmExternalFj)externalForm;
            form.InitializeComms(mComm);
            // The limits are given to the form again here, with -1 turned into MAX_IU or MAX_OU.
            form.InitializeLicense(maxIU == -1 ? MAX_IU : maxIU, maxOU == -1 ? MAX_OU : maxOU);
        }

        /// <summary>
        /// The source number is only kept; a change of temperature unit names every temperature
        /// signal again.
        /// </summary>
        private void UpdateInfoForm(object sender, EventArgs e)
        {
            Control control = (Control)sender;
            switch (control.Name)
            {
                case "nb_sourceNumber":
                    int number = (int)((NumericBoxEx)control).Value;
                    // An unchanged value returns without notifying the project.
                    if (number == sourceNumber)
                        return;
                    sourceNumber = number;
                    OnUpdateInfo(sender);
                    break;
                case "cb_tempMode":
                    int mode = ((ComboBoxEx)control).SelectedIndex;
                    // An index of -1 means nothing is selected and is ignored.
                    if (mode == temperatureMode || mode < 0)
                        return;
                    temperatureMode = mode;
                    OnInitializeUnits();
                    break;
            }
        }

        /// <summary>
        /// The form gives the new unit the next index.
        /// </summary>
        private void AddUnitForm(object sender, EventArgs e)
        {
            FjAirUnit unit = (FjAirUnit)sender;
            // Taking Count before Add makes idx the unit's position: with three units, the new one
            // gets 3.
            unit.idx = _airUnits.Count;
            _airUnits.Add(unit);
            OnModifyUnit(unit.idx);
        }

        /// <summary>
        /// The sender is the index of the removed unit; the units after it take their new places.
        /// </summary>
        private void RemoveUnitForm(object sender, EventArgs e)
        {
            int unitIdx = (int)sender;
            // Removing index 1 of four units moves the former 2 and 3 to 1 and 2; the project is
            // told the old index.
            _airUnits.RemoveAt(unitIdx);
            for (int i = 0; i < _airUnits.Count; i++)
            {
                _airUnits[i].idx = i;
            }
            OnRemoveUnit(unitIdx);
        }

        private void EnableUnitForm(object sender, MyEventArgs e)
        {
            int unitIdx = (int)e.Args[0];
            // Only the enabled flag comes from the sender; every other field of the stored unit is
            // kept.
            _airUnits[unitIdx].enabled = ((FjAirUnit)sender).enabled;
            OnModifyUnit(unitIdx);
        }

        private void ModifyUnitForm(object sender, MyEventArgs e)
        {
            int unitIdx = (int)e.Args[0];
            FjAirUnit unit = (FjAirUnit)sender;
            // Only these four fields are copied; the power monitor, master and extra parameter
            // values stay as they were.
            _airUnits[unitIdx].description = unit.description;
            _airUnits[unitIdx].refrigID = unit.refrigID;
            _airUnits[unitIdx].unitID = unit.unitID;
            _airUnits[unitIdx].isIndoor = unit.isIndoor;
            OnModifyUnit(unitIdx);
        }

        /// <summary>
        /// The units a discovery saved (all of them, or the old ones with the new added).
        /// </summary>
        private void InitializeUnitsForm(object sender, EventArgs e)
        {
            // ToList copies the list, so later adds or removes in the form's list do not reach
            // _airUnits, though the unit objects are shared.
            _airUnits = ((List<FjAirUnit>)sender).ToList();
            for (int i = 0; i < _airUnits.Count; i++)
            {
                _airUnits[i].idx = i;
            }
            OnInitializeUnits();
        }

        #endregion

        /// <summary>
        /// Both names are fixed strings set in their field declarations and not changed anywhere in
        /// this class.
        /// </summary>
        public override string GetTabName()
        {
            return _myTabName;
        }

        public override string GetPrefix()
        {
            return _myPrefix;
        }
    }
}
