/*
 * Keeps a table of 64 unit slots. Each slot is a PAUnit with a slot index, an enabled flag,
 * 0-based line, outdoor and indoor addresses, a kind and a description. The enabled slots are
 * turned into the signal lists, table addresses and binary address nodes that the AC base class
 * asks for. The whole list is replaced when a project is parsed or when the settings page reports
 * a new list; a single slot is replaced when the page reports one edited unit, and the page always
 * works on copies. CheckUnitsParams checks the enabled slots against the license's unit and line
 * counts and refuses two enabled units sharing one address.
 */
using JalvirixComm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.PA
{
    /// <summary>
    /// The Panasonic bus side of a project: the table of the indoor units on the gateway's lines
    /// (links) and the signals each enabled unit gives.
    /// </summary>
    public class ExternalPA : ExternalAc
    {
        #region Signals

        /// <summary>
        /// These are the first argument of each AcSignal in GetUnitSignals. A ventilator skips 1, 3
        /// and 4, so its signal ids are 0, 2, 5 and 6, not a consecutive run.
        /// </summary>
        public const int SIG_ONOFF = 0;
        public const int SIG_MODE = 1;
        public const int SIG_FANSPEED = 2;
        public const int SIG_SETPOINT = 3;
        public const int SIG_ROOMTEMP = 4;
        public const int SIG_ERRORCODE = 5;
        public const int SIG_COMMERROR = 6;

        #endregion

        /// <summary>
        /// Slot count of the table, and the line count used when the license gives -1; the settings
        /// page also caps indoor addresses at MAX_UNITS.
        /// </summary>
        public const int MAX_UNITS = 64;
        public const int MAX_LINES = 2;
        /// <summary>
        /// Prefix of unit names here and of the settings page's row headers, followed by the
        /// 1-based slot number.
        /// </summary>
        public const string NAME_UNIT = "Unit ";

        private string _myTabName = "Panasonic";
        private string _myPrefix = "PA";

        /// <summary>
        /// Built with MAX_UNITS entries, entry i holding slot i, by CreateDefaultUnits and
        /// ParseUnitsXML; the unit methods index it directly by unitIdx.
        /// </summary>
        public List<PAUnit> _unitList;

        /// <summary>
        /// License: the lines the gateway takes; -1 means all.
        /// </summary>
        public int maxLines = -1;

        public ExternalPA(bool initializeForm = true)
        {
            _unitList = CreateDefaultUnits();
        }

        /// <summary>
        /// One disabled unit a slot, on the first line.
        /// </summary>
        internal static List<PAUnit> CreateDefaultUnits()
        {
            List<PAUnit> units = new List<PAUnit>();
            for (int i = 0; i < MAX_UNITS; i++)
            {
                // Each slot carries its own index, which gives its name ("Unit 1" for idx 0) and
                // decides where ParseUnitsXML puts it.
                units.Add(new PAUnit() { idx = i });
            }
            return units;
        }

        #region Bus

        public override int UnitsCount
        {
            get { return _unitList.Count; }
        }

        public override bool IsEnabledUnit(int unitIdx)
        {
            return _unitList[unitIdx].enabled;
        }

        /// <summary>
        /// "Unit 3" or "Unit 3 - Hall".
        /// </summary>
        public override string GetUnitName(int unitIdx)
        {
            PAUnit unit = _unitList[unitIdx];
            string name = NAME_UNIT + (unit.idx + 1).ToString();
            return string.IsNullOrEmpty(unit.description) ? name : name + " - " + unit.description;
        }

        /// <summary>
        /// Line, outdoor and indoor unit as the tables show them, 1-based: "1-01/03".
        /// </summary>
        protected override string GetUnitAddress(int unitIdx)
        {
            PAUnit unit = _unitList[unitIdx];
            return (unit.line + 1).ToString() + "-" + (unit.outdoorUnit + 1).ToString("00") + "/" + (unit.indoorUnit + 1).ToString("00");
        }

        protected override string AddressHeader
        {
            get { return "Line-OU/IU"; }
        }

        /// <summary>
        /// An air conditioner is switched, set and read; a ventilator is switched and its fan set.
        /// </summary>
        public override List<AcSignal> GetUnitSignals(int unitIdx)
        {
            List<AcSignal> signals = new List<AcSignal>();
            // Units of the ERV kind get only On/Off, fan speed and the two error signals; every
            // other kind gets all seven.
            bool isVentilator = _unitList[unitIdx].type == PAUnitType.ERV;
            signals.Add(new AcSignal(SIG_ONOFF, "On/Off", true, AcSignalKind.SWITCH, "Off", "On"));
            if (!isVentilator)
                signals.Add(new AcSignal(SIG_MODE, "Mode", true, AcSignalKind.ENUM, "Auto", "Heat", "Dry", "Fan", "Cool"));
            signals.Add(new AcSignal(SIG_FANSPEED, "Fan Speed", true, AcSignalKind.ENUM, "Auto", "Low", "Medium", "High"));
            if (!isVentilator)
            {
                signals.Add(new AcSignal(SIG_SETPOINT, "Setpoint", true, AcSignalKind.TEMPERATURE));
                signals.Add(new AcSignal(SIG_ROOMTEMP, "Room Temperature", false, AcSignalKind.TEMPERATURE));
            }
            signals.Add(new AcSignal(SIG_ERRORCODE, "Error Code", false, AcSignalKind.VALUE));
            signals.Add(new AcSignal(SIG_COMMERROR, "Communication Error", false, AcSignalKind.ALARM, "No error", "Error"));
            return signals;
        }

        /// <summary>
        /// 1 line, 2 outdoor unit, 3 indoor unit, 0-based; 4 kind.
        /// </summary>
        protected override List<XblElement> GetUnitXBLAddress(int unitIdx)
        {
            PAUnit unit = _unitList[unitIdx];
            // Each node holds one byte, so line, outdoor address, indoor address and kind are cast
            // to byte. Values stay 0-based here, unlike in GetUnitAddress.
            return new List<XblElement>()
            {
                new XblNode(1, 1, new byte[] { (byte)unit.line }, false),
                new XblNode(2, 1, new byte[] { (byte)unit.outdoorUnit }, false),
                new XblNode(3, 1, new byte[] { (byte)unit.indoorUnit }, false),
                new XblNode(4, 1, new byte[] { (byte)unit.type }, false)
            };
        }

        protected override uint XblTag
        {
            get { return 27; }
        }

        /// <summary>
        /// The license's units and lines, and one unit for each line, outdoor and indoor unit.
        /// </summary>
        public override bool CheckUnitsParams(out string errorMessage)
        {
            // Only enabled slots are counted, so disabled slots may hold any address, duplicates
            // included.
            List<PAUnit> enabled = _unitList.Where(x => x.enabled).ToList();
            // maxUnits comes from the base class, and -1 skips this check. With maxUnits 10, an
            // eleventh enabled unit fails here.
            if (maxUnits != -1 && enabled.Count > maxUnits)
            {
                errorMessage = Resources.license_maxUnits;
                return false;
            }
            if (maxLines != -1 && enabled.Any(x => x.line >= maxLines))
            {
                errorMessage = Resources.license_maxLines;
                return false;
            }
            if (enabled.GroupBy(x => new { x.line, x.outdoorUnit, x.indoorUnit }).Any(g => g.Count() > 1))
            {
                errorMessage = "Line, OU and IU addresses must be unique, Please, check the Units configuration";
                return false;
            }
            errorMessage = "";
            return true;
        }

        protected override AcObject NewObject()
        {
            return new PAObject();
        }

        protected override AcObject NewObject(XmlNode node)
        {
            return new PAObject(node);
        }

        public override ConversionObject GetConversionObject(int index)
        {
            // _objects belongs to the base class; the cast relies on every entry having come from
            // NewObject, which here always returns a PAObject.
            return JalvirixConversion.GetConversionObject((PAObject)_objects[index]);
        }

        public override void ReplaceConversions(int index, ConversionObject conversions)
        {
            // The stored object is replaced by the returned one rather than changed in place.
            _objects[index] = JalvirixConversion.ReplaceConversions((PAObject)_objects[index], conversions);
        }

        #endregion

        #region Read/Write XML

        protected override void ParseUnitsXML(XmlNode node)
        {
            // Starting from default slots means any slot absent from the XML stays a default, and
            // a missing UnitsList leaves all 64 slots as defaults.
            _unitList = CreateDefaultUnits();
            XmlNode unitsNode = node.SelectSingleNode("UnitsList");
            if (unitsNode == null)
                return;
            foreach (XmlNode unitNode in unitsNode.SelectNodes("Unit"))
            {
                PAUnit unit = new PAUnit(unitNode);
                // A unit whose idx falls outside the list is ignored. If two Unit elements share
                // an idx, the later one keeps the slot.
                if (unit.idx >= 0 && unit.idx < _unitList.Count)
                    _unitList[unit.idx] = unit;
            }
        }

        protected override void GetUnitsXML(XmlElement node, XmlDocument xDoc)
        {
            XmlElement unitsNode = xDoc.CreateElement("UnitsList");
            // All slots are written, disabled ones too, so a reload puts each slot back by its
            // idx.
            foreach (PAUnit unit in _unitList)
            {
                unitsNode.AppendChild(unit.ToXML(xDoc));
            }
            node.AppendChild(unitsNode);
        }

        #endregion

        #region Form

        public override Form GetMyForm()
        {
            frmExternalPA form = new frmExternalPA();
            // The form never touches _unitList itself; it reports whole lists and single edited
            // units through these events.
            form.InitializeUnits += InitializeUnitsForm;
            form.ModifyUnit += ModifyUnitForm;
            return form;
        }

        public override void LoadFormOptions(Form externalForm)
        {
            frmExternalPA form = (frmExternalPA)externalForm;
            form.InitializeUnitsArray(_unitList);
            // The form gets concrete numbers instead of -1, which it uses for the line spinner's
            // maximum and the available units label.
            form.InitializeLicense(maxUnits == -1 ? MAX_UNITS : maxUnits, maxLines == -1 ? MAX_LINES : maxLines);
            form.FillUnitsTable();
        }

        public override void InitializeComms(Form externalForm, V6CommObject mComm)
        {
            base.InitializeComms(externalForm, mComm);
            frmExternalPA form = (frmExternalPA)externalForm;
            form.InitializeComms(mComm);
            // Sets the same limits as LoadFormOptions, so either path leaves the form with
            // concrete numbers.
            form.InitializeLicense(maxUnits == -1 ? MAX_UNITS : maxUnits, maxLines == -1 ? MAX_LINES : maxLines);
        }

        private void InitializeUnitsForm(object sender, EventArgs e)
        {
            // Each unit is copied, so later edits in the form's own list do not reach this list;
            // OnInitializeUnits then lets the base class react to the new table.
            _unitList = ((List<PAUnit>)sender).Select(x => new PAUnit(x)).ToList();
            OnInitializeUnits();
        }

        private void ModifyUnitForm(object sender, MyEventArgs e)
        {
            // Args[0] is the grid row, which equals the slot because the form adds one row per
            // slot in list order.
            int unitIdx = (int)e.Args[0];
            _unitList[unitIdx] = new PAUnit((PAUnit)sender);
            OnModifyUnit(unitIdx);
        }

        #endregion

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
