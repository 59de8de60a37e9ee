/*
 * Describes the indoor units of a Hisense or Hitachi bus: a table of 64 unit slots, the signals
 * each enabled unit offers, the address elements written for each unit, and the checks run on the
 * table. The table lives in _unitList. ParseUnitsXML rebuilds it from the project XML, and
 * GetUnitsXML writes it back. It is replaced by copies whenever the settings form raises
 * InitializeUnits or ModifyUnit. The form must get the units through LoadFormOptions before it
 * fills its table, and it needs InitializeComms before discovery can run.
 */
using JalvirixComm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.HS
{
    /// <summary>
    /// The Hisense or Hitachi bus side of a project: the table of its indoor units and the
    /// signals each enabled unit gives. One class serves both makers; isHitachi (from the
    /// project's External_Protocol) picks the name and the prefix of the gateway's lines.
    /// </summary>
    public class ExternalHs : ExternalAc
    {
        #region Signals

        /// <summary>
        /// Signal ids passed to AcSignal in GetUnitSignals; every unit offers the same seven,
        /// numbered 0 to 6.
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
        /// Number of slots the table starts with, and the top of the 1-based OU and IU numbers the
        /// form accepts; it is also shown as the available units when the license sets no limit.
        /// </summary>
        public const int MAX_UNITS = 64;
        /// <summary>
        /// Both GetUnitName and the form's row headers append the 1-based slot number to this text.
        /// </summary>
        public const string NAME_UNIT = "Unit ";

        public bool isHitachi;
        /// <summary>
        /// Holds one entry per slot, each with idx equal to its position; entries are swapped for
        /// copies rather than edited through the form's references.
        /// </summary>
        public List<HsUnit> _unitList;

        public ExternalHs(bool isHitachi, bool initializeForm = true)
        {
            this.isHitachi = isHitachi;
            // Starts with 64 disabled default units, so UnitsCount and the lookups by index work
            // before any project is parsed.
            _unitList = CreateDefaultUnits();
        }

        /// <summary>
        /// One disabled indoor unit a slot, as the units table shows them.
        /// </summary>
        internal static List<HsUnit> CreateDefaultUnits()
        {
            List<HsUnit> units = new List<HsUnit>();
            // Each slot gets its own object with idx set to its position; the other fields keep
            // the HsUnit defaults: disabled, type IU, empty description, addresses 0.
            for (int i = 0; i < MAX_UNITS; i++)
            {
                units.Add(new HsUnit() { idx = i });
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
            HsUnit unit = _unitList[unitIdx];
            // idx is 0-based, so slot 0 with no description gives "Unit 1"; a null or empty
            // description leaves the suffix off.
            string name = NAME_UNIT + (unit.idx + 1).ToString();
            return string.IsNullOrEmpty(unit.description) ? name : name + " - " + unit.description;
        }

        /// <summary>
        /// Outdoor and indoor unit numbers as the tables show them, 1-based: "01/03".
        /// </summary>
        protected override string GetUnitAddress(int unitIdx)
        {
            // Each stored 0-based number has one added and is padded to two digits, so outdoorUnit
            // 0 and indoorUnit 11 give "01/12".
            return (_unitList[unitIdx].outdoorUnit + 1).ToString("00") + "/" + (_unitList[unitIdx].indoorUnit + 1).ToString("00");
        }

        protected override string AddressHeader
        {
            get { return "OU/IU"; }
        }

        public override List<AcSignal> GetUnitSignals(int unitIdx)
        {
            // Builds a new list on each call; unitIdx is not read, so every unit gets the same
            // seven signals, keyed by the SIG_ constants.
            return new List<AcSignal>()
            {
                new AcSignal(SIG_ONOFF, "On/Off", true, AcSignalKind.SWITCH, "Off", "On"),
                new AcSignal(SIG_MODE, "Mode", true, AcSignalKind.ENUM, "Auto", "Heat", "Dry", "Fan", "Cool"),
                new AcSignal(SIG_FANSPEED, "Fan Speed", true, AcSignalKind.ENUM, "Auto", "Low", "Medium", "High"),
                new AcSignal(SIG_SETPOINT, "Setpoint", true, AcSignalKind.TEMPERATURE),
                new AcSignal(SIG_ROOMTEMP, "Room Temperature", false, AcSignalKind.TEMPERATURE),
                new AcSignal(SIG_ERRORCODE, "Error Code", false, AcSignalKind.VALUE),
                new AcSignal(SIG_COMMERROR, "Communication Error", false, AcSignalKind.ALARM, "No error", "Error")
            };
        }

        /// <summary>
        /// 1 outdoor unit, 2 indoor unit, 0-based.
        /// </summary>
        protected override List<XblElement> GetUnitXBLAddress(int unitIdx)
        {
            // The numbers go out 0-based, as stored, each as a single byte; the form's validation
            // keeps them within 0 to 63.
            return new List<XblElement>()
            {
                new XblNode(1, 1, new byte[] { (byte)_unitList[unitIdx].outdoorUnit }, false),
                new XblNode(2, 1, new byte[] { (byte)_unitList[unitIdx].indoorUnit }, false)
            };
        }

        protected override uint XblTag
        {
            get { return 26; }
        }

        /// <summary>
        /// The license's unit count, and one unit for each pair of addresses.
        /// </summary>
        public override bool CheckUnitsParams(out string errorMessage)
        {
            // Only enabled units count toward the license and the uniqueness check, so disabled
            // slots may hold any addresses.
            List<HsUnit> enabled = _unitList.Where(x => x.enabled).ToList();
            // maxUnits of -1 means no limit; with a limit of 10, an eleventh enabled unit fails.
            if (maxUnits != -1 && enabled.Count > maxUnits)
            {
                errorMessage = "Max Number of " + JalvirixHs.GetHSHIName(isHitachi) + " Units reached. Max = " + maxUnits;
                return false;
            }
            // Groups the enabled units by their outdoor/indoor pair: two enabled units both at 0/2
            // form a group of two and fail, while 0/2 and 2/0 are distinct.
            if (enabled.GroupBy(x => new { x.indoorUnit, x.outdoorUnit }).Any(g => g.Count() > 1))
            {
                errorMessage = "IU and OU addresses must be unique, Please, check the Units configuration";
                return false;
            }
            errorMessage = "";
            return true;
        }

        protected override AcObject NewObject()
        {
            return new HsObject();
        }

        protected override AcObject NewObject(XmlNode node)
        {
            return new HsObject(node);
        }

        public override ConversionObject GetConversionObject(int index)
        {
            return JalvirixConversion.GetConversionObject((HsObject)_objects[index]);
        }

        public override void ReplaceConversions(int index, ConversionObject conversions)
        {
            _objects[index] = JalvirixConversion.ReplaceConversions((HsObject)_objects[index], conversions);
        }

        #endregion

        #region Read/Write XML

        protected override void ParseUnitsXML(XmlNode node)
        {
            // Starts from 64 disabled slots, so slots missing from the XML, or a file without
            // UnitsList, come out disabled.
            _unitList = CreateDefaultUnits();
            XmlNode unitsNode = node.SelectSingleNode("UnitsList");
            if (unitsNode == null)
                return;
            foreach (XmlNode unitNode in unitsNode.SelectNodes("Unit"))
            {
                HsUnit unit = new HsUnit(unitNode);
                // A unit is placed by its Index attribute, not by its order in the file; an index
                // outside the table is dropped, and a repeated index keeps the last one read.
                if (unit.idx >= 0 && unit.idx < _unitList.Count)
                    _unitList[unit.idx] = unit;
            }
        }

        protected override void GetUnitsXML(XmlElement node, XmlDocument xDoc)
        {
            XmlElement unitsNode = xDoc.CreateElement("UnitsList");
            // All slots are written, enabled or not, so a reload also restores the addresses and
            // descriptions of disabled slots.
            foreach (HsUnit unit in _unitList)
            {
                unitsNode.AppendChild(unit.ToXML(xDoc));
            }
            node.AppendChild(unitsNode);
        }

        #endregion

        #region Form

        public override Form GetMyForm()
        {
            // Each call builds a new form and subscribes to it, so edits made there come back
            // through InitializeUnitsForm and ModifyUnitForm.
            frmExternalHs form = new frmExternalHs(isHitachi);
            form.InitializeUnits += InitializeUnitsForm;
            form.ModifyUnit += ModifyUnitForm;
            return form;
        }

        public override void LoadFormOptions(Form externalForm)
        {
            frmExternalHs form = (frmExternalHs)externalForm;
            // The units must go in before FillUnitsTable, which builds its rows from the form's
            // copy.
            form.InitializeUnitsArray(_unitList);
            // Without a license limit, the form shows MAX_UNITS as available.
            form.InitializeLicense(maxUnits == -1 ? MAX_UNITS : maxUnits);
            form.FillUnitsTable();
        }

        public override void InitializeComms(Form externalForm, V6CommObject mComm)
        {
            // The form needs the communication object for discovery; its button handler refuses to
            // scan while it is null.
            base.InitializeComms(externalForm, mComm);
            frmExternalHs form = (frmExternalHs)externalForm;
            form.InitializeComms(mComm);
            form.InitializeLicense(maxUnits == -1 ? MAX_UNITS : maxUnits);
        }

        private void InitializeUnitsForm(object sender, EventArgs e)
        {
            // Copies every unit, so the list kept here shares no objects with the form's list.
            _unitList = ((List<HsUnit>)sender).Select(x => new HsUnit(x)).ToList();
            OnInitializeUnits();
        }

        private void ModifyUnitForm(object sender, MyEventArgs e)
        {
            int unitIdx = (int)e.Args[0];
            // Args[0] is the slot; the unit is copied so later edits in the form do not reach the
            // stored entry.
            _unitList[unitIdx] = new HsUnit((HsUnit)sender);
            OnModifyUnit(unitIdx);
        }

        #endregion

        public override string GetTabName()
        {
            return JalvirixHs.GetHSHIName(isHitachi);
        }

        public override string GetPrefix()
        {
            // Picked by isHitachi, in the same way as the tab name.
            return JalvirixHs.GetHSHIPrefix(isHitachi);
        }
    }
}
