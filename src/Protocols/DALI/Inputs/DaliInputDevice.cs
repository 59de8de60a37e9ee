/*
 * Holds the configuration model for DALI input devices and builds the grid rows a discovery screen
 * shows for them. A DaliInputDevice owns a list of DaliInstance objects, and LightConfiguration
 * and OccupancyConfiguration hold per-instance sensor settings. Each of these three types can be
 * built empty with defaults, deep-copied, or read from an XML node, and each writes the same
 * attribute names back in ToXML. The Parse* methods turn hex parameter strings into scaled
 * properties, and the matching Get*ParamString methods undo that scaling. DaliScannedInstance
 * carries the values found during a bus scan and turns them into one coloured, optionally hidden
 * grid row.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Drawing;
using System.Xml;
using System.Windows.Forms;
using QuameTix.Protocols.DALI.External;
using QuameTix.Properties;

namespace QuameTix.Protocols.DALI.Inputs
{
    #region DaliInputDevice

    /// <summary>
    /// One configured input device, identified by its index and short address, holding the
    /// instances that belong to it.
    /// </summary>
    public class DaliInputDevice
    {
        #region Properties
        public int Idx { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }

        public int ShortAddress { get; set; }
        /// <summary>
        /// Every constructor sets this list, so callers can enumerate it without a null check; the
        /// copy and XML constructors replace it with a fresh list.
        /// </summary>
        public List<DaliInstance> Instances { get; set; }
        #endregion Properties

        #region Constructors
        public DaliInputDevice()
        {
            // Starts with an empty list so that ToXML and GetDiscoverRows work on a new device
            // with no instances.
            Instances = new List<DaliInstance>();
        }

        /// <summary>
        /// Deep copy: the scalar fields are copied and every instance is rebuilt through the
        /// DaliInstance copy constructor.
        /// </summary>
        public DaliInputDevice(DaliInputDevice baseObject)
        {
            CopyFrom(baseObject);
        }

        private void CopyFrom(DaliInputDevice baseObject)
        {
            Idx = baseObject.Idx;
            Description = baseObject.Description;
            Enabled = baseObject.Enabled;
            ShortAddress = baseObject.ShortAddress;

            // A new list is built instead of sharing baseObject.Instances, so adding or removing
            // instances on the copy leaves the source list as it was.
            Instances = new List<DaliInstance>();
            foreach (DaliInstance instance in baseObject.Instances)
            {
                Instances.Add(new DaliInstance(instance));
            }

        }

        /// <summary>
        /// Reads the attributes that ToXML writes; a missing attribute falls back to index 0, empty
        /// description, disabled and short address 0.
        /// </summary>
        public DaliInputDevice(XmlNode inputDeviceNode)
        {
            Idx = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(inputDeviceNode, "Index", "0"));
            Description = JalvirixXML.GetAttributeWithDefault(inputDeviceNode, "Description", "");
            Enabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(inputDeviceNode, "Enabled", "False"));
            ShortAddress = Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(inputDeviceNode, "ShortAddress", "0"));

            Instances = new List<DaliInstance>();
            // Expects an InstancesList child element; each of its child nodes becomes one
            // DaliInstance, in document order.
            foreach (XmlNode instNode in inputDeviceNode.SelectSingleNode("InstancesList"))
            {
                Instances.Add(new DaliInstance(instNode));
            }
        }
        #endregion Constructors

        #region Serialize
        /// <summary>
        /// Writes an InputDevice element whose attribute names match the ones the XML constructor
        /// reads, with one child element per instance nested inside InstancesList.
        /// </summary>
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement aInputDevice;
            aInputDevice = xDoc.CreateElement("InputDevice");
            aInputDevice.SetAttribute("Index", Idx.ToString());
            aInputDevice.SetAttribute("Description", Description.ToString());
            aInputDevice.SetAttribute("Enabled", Enabled.ToString());
            aInputDevice.SetAttribute("ShortAddress", ShortAddress.ToString());

            XmlNode instListNode;
            instListNode = xDoc.CreateElement("InstancesList");
            foreach (DaliInstance instance in Instances)
            {
                instListNode.AppendChild(instance.ToXML(xDoc));
            }
            aInputDevice.AppendChild(instListNode);

            return aInputDevice;
        }
        #endregion Serialize

        #region Identify
        /// <summary>
        /// Builds one grid row per instance, in list order, and returns an empty list when the
        /// device has no instances. Each row has eleven cells: description, myIndex (the caller's
        /// position for this device), the instance's position i, short address, instance number,
        /// type, then Get, Set, Identify and Calibration action cells, and finally a progress cell.
        /// </summary>
        internal List<DataGridViewRow> GetDiscoverRows(int myIndex)
        {
            List<DataGridViewRow> lRowsToReturn = new List<DataGridViewRow>();

            for (int i = 0; i < Instances.Count; i++)
            {
                DataGridViewRow rowColumns = new DataGridViewRow();
                DataGridViewCell CellColumn = new DataGridViewTextBoxCell();
                DataGridViewProgressCell waitingColumn = new DataGridViewProgressCell();

                CellColumn.Value = this.Description;
                rowColumns.Cells.Add(CellColumn);

                CellColumn = new DataGridViewTextBoxCell();
                // The device index and the instance position together let a click handler find
                // this device and instance again from the row.
                CellColumn.Value = myIndex;
                rowColumns.Cells.Add(CellColumn);

                CellColumn = new DataGridViewTextBoxCell();
                CellColumn.Value = i;
                rowColumns.Cells.Add(CellColumn);

                CellColumn = new DataGridViewTextBoxCell();
                CellColumn.Value = JalvirixDali.GetStringFromShortAddress(ShortAddress);
                rowColumns.Cells.Add(CellColumn);

                CellColumn = new DataGridViewTextBoxCell();
                CellColumn.Value = JalvirixDali.GetStringFromShortAddress(Instances[i].InstanceNumber);
                rowColumns.Cells.Add(CellColumn);

                CellColumn = new DataGridViewTextBoxCell();
                CellColumn.Value = JalvirixDali.GetStringFromInstanceType(Instances[i].Type);
                rowColumns.Cells.Add(CellColumn);

                DataGridViewCell tCell;
                // When the device short address or the instance number is -1, each action slot
                // gets a read-only "-" text cell instead of a button, so the row keeps its eleven
                // cells but offers no action.
                if ((ShortAddress == -1) || (Instances[i].InstanceNumber == -1))
                {
                    CellColumn = new DataGridViewTextBoxCell();
                    CellColumn.Value = "-";
                    rowColumns.Cells.Add(CellColumn);
                    CellColumn.ReadOnly = true;
                }
                else
                {
                    tCell = new DataGridViewButtonCell();
                    tCell.Value = "Get";
                    tCell.ToolTipText = Resources.disc_tt_inst_cellGet;
                    rowColumns.Cells.Add(tCell);
                }

                if ((ShortAddress == -1) || (Instances[i].InstanceNumber == -1))
                {
                    CellColumn = new DataGridViewTextBoxCell();
                    CellColumn.Value = "-";
                    rowColumns.Cells.Add(CellColumn);
                    CellColumn.ReadOnly = true;
                }
                else
                {
                    tCell = new DataGridViewButtonCell();
                    tCell.Value = "Set";
                    tCell.ToolTipText = Resources.disc_tt_inst_cellSet;
                    rowColumns.Cells.Add(tCell);
                }

                if ((ShortAddress == -1) || (Instances[i].InstanceNumber == -1))
                {
                    CellColumn = new DataGridViewTextBoxCell();
                    CellColumn.Value = "-";
                    rowColumns.Cells.Add(CellColumn);
                    CellColumn.ReadOnly = true;
                }
                else
                {
                    tCell = new DataGridViewButtonCell();
                    tCell.Value = "Identify";
                    tCell.ToolTipText = Resources.disc_tt_inst_cellWink;
                    rowColumns.Cells.Add(tCell);
                }


                // Calibration gets the same -1 checks plus a type check, so only LIGHT instances
                // get a Calibration button; any other type shows "-".
                if ((ShortAddress == -1) || (Instances[i].InstanceNumber == -1) || (Instances[i].Type != DaliInstanceType.LIGHT))
                {
                    CellColumn = new DataGridViewTextBoxCell();
                    CellColumn.Value = "-";
                    rowColumns.Cells.Add(CellColumn);
                    CellColumn.ReadOnly = true;
                }
                else
                {
                    tCell = new DataGridViewButtonCell();
                    tCell.Value = "Calibration";
                    tCell.ToolTipText = Resources.disc_tt_inst_cellCalibrate;
                    rowColumns.Cells.Add(tCell);
                }

                // The progress cell starts at 0 in every row and is always the last cell.
                waitingColumn.ProgressBarStyle = ProgressBarStyle.Continuous;
                waitingColumn.Value = 0;

                rowColumns.Cells.Add(waitingColumn);

                lRowsToReturn.Add(rowColumns);
            }

            return lRowsToReturn;
        }
        #endregion Identify
    }
    #endregion DaliInputDevice

    #region DaliScannedInstance
    /// <summary>
    /// Values found for one instance during a bus scan, plus the grid row index it is shown in.
    /// </summary>
    public class DaliScannedInstance
    {
        private int _shortAddress;
        private int _instanceNumber;
        private int _randomAddress;
        private int _rowIndex;
        private int _resolution;
        private DaliInstanceType _type;

        public DaliScannedInstance CopyTo()
        {
            return new DaliScannedInstance();
        }

        /// <summary>
        /// Copies all six fields from baseObject, overwriting whatever this object held.
        /// </summary>
        public void CopyFrom(DaliScannedInstance baseObject)
        {
            _randomAddress = baseObject.RandomAddress;
            _shortAddress = baseObject.ShortAddress;
            _type = baseObject.Type;
            _rowIndex = baseObject.RowIndex;
            _instanceNumber = baseObject.InstanceNumber;
            _resolution = baseObject.Resolution;
        }

        /// <summary>
        /// Copy constructor that fills the new object through CopyFrom.
        /// </summary>
        public DaliScannedInstance(DaliScannedInstance baseObject)
        {
            CopyFrom(baseObject);
        }

        public int ShortAddress
        {
            get
            {
                return this._shortAddress;
            }
            set
            {
                this._shortAddress = value;
            }
        }

        public int Resolution
        {
            get
            {
                return this._resolution;
            }
            set
            {
                this._resolution = value;
            }
        }

        public int InstanceNumber
        {
            get
            {
                return this._instanceNumber;
            }
            set
            {
                this._instanceNumber = value;
            }
        }


        public int RandomAddress
        {
            get
            {
                return this._randomAddress;
            }
            set
            {
                this._randomAddress = value;
            }
        }

        public int RowIndex
        {
            get
            {
                return this._rowIndex;
            }
            set
            {
                this._rowIndex = value;
            }
        }

        public DaliInstanceType Type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }


        public DaliScannedInstance() { }

        /// <summary>
        /// Builds one five-cell row: short address, random address, a "Sensor" or "-" label, type,
        /// and an Identify cell. The isLinked flag chooses the colour, the read-only state and
        /// whether Identify is a button, and the three flags together decide whether the row is
        /// visible.
        /// </summary>
        internal DataGridViewRow GetScanDiscoverRow(bool isLinked, bool hideLinked, bool setVisible, bool typeMissmatch = false)
        {
            DataGridViewRow rowColumns = new DataGridViewRow();

            DataGridViewCell CellColumn = new DataGridViewTextBoxCell();
            DataGridViewButtonCell CellColumnButton = new DataGridViewButtonCell();
            Color lRowColor;
            // Orange marks a linked instance whose type does not match; typeMissmatch has no
            // effect unless isLinked is true. Linked rows with a matching type are LightGray, and
            // unlinked rows are Bisque.
            if (isLinked & typeMissmatch) {
                lRowColor = Color.Orange;
            }
            else if (isLinked) {
                lRowColor = Color.LightGray;
            }
            else {
                lRowColor = Color.Bisque;
            } 

            CellColumn = new DataGridViewTextBoxCell();
            CellColumn.Style.BackColor = lRowColor;
            CellColumn.Value = JalvirixDali.GetStringFromShortAddress(this._shortAddress);
            rowColumns.Cells.Add(CellColumn);
            // Only the short-address cell is made read-only, and only for linked rows; the other
            // text cells keep their default.
            CellColumn.ReadOnly = isLinked;

            CellColumn = new DataGridViewTextBoxCell();
            CellColumn.Style.BackColor = lRowColor;
            CellColumn.Value = JalvirixDali.GetStringFromRndAddress(this._randomAddress);
            rowColumns.Cells.Add(CellColumn);

            CellColumn = new DataGridViewTextBoxCell();
            CellColumn.Style.BackColor = lRowColor;
            // A short address of -1 shows "-" here instead of "Sensor".
            CellColumn.Value = (this._shortAddress != -1) ? "Sensor" : "-";
            rowColumns.Cells.Add(CellColumn);

            CellColumn = new DataGridViewTextBoxCell();
            CellColumn.Style.BackColor = lRowColor;
            CellColumn.Value = JalvirixDali.GetStringFromInstanceType(this._type);
            rowColumns.Cells.Add(CellColumn);

            // Linked rows get a read-only text cell that only reads "Identify", while unlinked
            // rows get a real button, so only unlinked instances can be identified from this row.
            if (isLinked)
            {
                CellColumn = new DataGridViewTextBoxCell();
                CellColumn.Style.BackColor = lRowColor;
                CellColumn.Value = "Identify";
                rowColumns.Cells.Add(CellColumn);
                CellColumn.ReadOnly = true;
            }
            else
            {
                CellColumnButton.Style.BackColor = lRowColor;
                CellColumnButton.Value = "Identify";
                rowColumns.Cells.Add(CellColumnButton);
            }

            // With setVisible false the row is always hidden. With it true, the row is hidden only
            // when it is linked and hideLinked is set; for example isLinked=true, hideLinked=false
            // shows it.
            if (setVisible)
            {
                if (hideLinked & isLinked) {
                    rowColumns.Visible = false;
                }
                else {
                    rowColumns.Visible = true;
                }
            }
            else
            {
                rowColumns.Visible = false;
            }

            return rowColumns;
        }


    }

    #endregion DaliScannedInstance

    #region LightConfiguration
    /// <summary>
    /// Light-sensor settings for one instance: event enable, report time, dead time, hysteresis
    /// values and a nested calibration object.
    /// </summary>
    public class LightConfiguration
    {
        #region Constants
        /// <summary>
        /// Scaling factors between raw parameter values and the properties: ReportTime is the raw
        /// value times 1, and DeadTime is the raw value times 50.
        /// </summary>
        readonly UInt16 tReport = 1;
        readonly UInt16 tDead = 50;
        #endregion Constants

        #region Properties
        public bool IlumEvEnabled { get; set; }

        public float ReportTime { get; set; }
        public bool ReportTimeEnabled { get; set; }

        public float DeadTime { get; set; }

        public float HysteresisMin { get; set; }
        public float Hysteresis { get; set; }

        public DaliInstanceCalibration Calibration { get; set; }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Defaults for a new light configuration; Calibration starts as a fresh
        /// DaliInstanceCalibration.
        /// </summary>
        public LightConfiguration()
        {
            IlumEvEnabled = true;
            ReportTime = 30;
            DeadTime = 1.5f;
            HysteresisMin = 1;
            Hysteresis = 5;
            ReportTimeEnabled = true;

            Calibration = new DaliInstanceCalibration();
        }

        /// <summary>
        /// Copies every property, and builds a new calibration object from baseObject's calibration
        /// instead of sharing the reference.
        /// </summary>
        public LightConfiguration(LightConfiguration baseObject)
        {
            IlumEvEnabled = baseObject.IlumEvEnabled;
            ReportTime = baseObject.ReportTime;
            DeadTime = baseObject.DeadTime;
            HysteresisMin = baseObject.HysteresisMin;
            Hysteresis = baseObject.Hysteresis;
            Calibration = new DaliInstanceCalibration(baseObject.Calibration);
            ReportTimeEnabled = baseObject.ReportTimeEnabled;
        }

        /// <summary>
        /// Reads the attributes that ToXML writes and builds the calibration from the
        /// CalibrationConfig child node.
        /// </summary>
        public LightConfiguration(XmlNode lightNode)
        {
            IlumEvEnabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(lightNode, "Illumination", "False"));
            ReportTime = Convert.ToSingle(JalvirixXML.GetAttributeWithDefault(lightNode, "ReportTime", "False"));
            // DeadTime is read with the invariant culture and written the same way in ToXML, while
            // the other float attributes use the current culture both ways; change both sides
            // together to keep files readable.
            DeadTime = Convert.ToSingle(JalvirixXML.GetAttributeWithDefault(lightNode, "DeadTime", "False"), CultureInfo.InvariantCulture);
            HysteresisMin = Convert.ToSingle(JalvirixXML.GetAttributeWithDefault(lightNode, "HysteresisMin", "False"));
            Hysteresis = Convert.ToSingle(JalvirixXML.GetAttributeWithDefault(lightNode, "Hysteresis", "False"));
            ReportTimeEnabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(lightNode, "ReportTimeEnabled", "True"));
            Calibration = new DaliInstanceCalibration(lightNode.SelectSingleNode("CalibrationConfig"));
        }
        #endregion Constructors

        #region Serialize
        /// <summary>
        /// Writes a LightConfig element whose attribute names match the XML constructor, with the
        /// calibration element appended as its child.
        /// </summary>
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement aLightConfig;
            aLightConfig = xDoc.CreateElement("LightConfig");
            aLightConfig.SetAttribute("Illumination", IlumEvEnabled.ToString());
            aLightConfig.SetAttribute("ReportTime", ReportTime.ToString());
            aLightConfig.SetAttribute("DeadTime", DeadTime.ToString(CultureInfo.InvariantCulture));
            aLightConfig.SetAttribute("HysteresisMin", HysteresisMin.ToString());
            aLightConfig.SetAttribute("Hysteresis", Hysteresis.ToString());
            aLightConfig.SetAttribute("ReportTimeEnabled", ReportTimeEnabled.ToString());

            aLightConfig.AppendChild(Calibration.ToXML(xDoc));

            return aLightConfig;
        }

        /// <summary>
        /// Parses value as hex. A raw 0 disables reporting and leaves ReportTime unchanged; any
        /// other value sets ReportTime to value times 1, so "1E" gives 30. On a parse error the
        /// error is logged, false is returned and no property changes.
        /// </summary>
        internal bool ParseReportTime(string value)
        {
            try {
                int i = Convert.ToInt32(value, 16);
                ReportTimeEnabled = (i!=0);
                if (ReportTimeEnabled) {
                    ReportTime = tReport * i;
                }
                return true;
            }
            catch (Exception ex) {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Inverse of ParseReportTime, returned as an int: 0 when reporting is disabled, otherwise
        /// ReportTime truncated, so 30.7 gives 30.
        /// </summary>
        internal int GetReportTimeParamString()
        {
            if (ReportTimeEnabled == false) {
                return 0;
            }
            else {
                return (int)(ReportTime / tReport);
            }
        }

        /// <summary>
        /// Parses value as hex and sets DeadTime to 50 times that number, so "3" gives 150; a parse
        /// error is logged, returns false and leaves DeadTime unchanged.
        /// </summary>
        internal bool ParseDeadTime(string value)
        {
            try {
                int i = Convert.ToInt32(value, 16);
                DeadTime = tDead * i;
                return true;
            }
            catch (Exception ex) {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Divides by 50 and truncates, so 175 gives 3 and any DeadTime below 50, such as the 1.5
        /// default, gives 0.
        /// </summary>
        internal int GetDeadTimeParamString()
        {
            return (int)(DeadTime / tDead);
        }

        /// <summary>
        /// Parses value as hex and stores it unscaled, so "A" gives 10; a parse error is logged and
        /// returns false.
        /// </summary>
        internal bool ParseHysteresisMin(string value)
        {
            try {
                int i = Convert.ToInt32(value, 16);
                HysteresisMin = i;
                return true;
            }
            catch (Exception ex) {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Truncates the float, so 2.9 gives 2.
        /// </summary>
        internal int GetHysteresisMinParamString()
        {
            return (int)(HysteresisMin);
        }

        /// <summary>
        /// Parses value as hex but stores it only when it is at most 25; larger values such as "1A"
        /// (26) leave Hysteresis unchanged and still return true. Only a parse error returns false.
        /// </summary>
        internal bool ParseHysteresisTime(string value)
        {
            try {
                int i = Convert.ToInt32(value, 16);
                if (i <= 25) {
                    Hysteresis = i;
                }
                return true;
            }
            catch (Exception ex) {
                JalvirixLog.WriteError(ex);
                return false;
            }
        }

        /// <summary>
        /// Truncates the stored float to an int.
        /// </summary>
        internal int GetHysteresisTimeParamString()
        {
            return (int)(Hysteresis);
        }
        #endregion Serialize

    }
    #endregion LightConfiguration

    #region OccupancyConfiguration
    /// <summary>
    /// Occupancy-sensor settings for one instance: five event enable flags, hold and report times
    /// with their own enable flags, and a dead time.
    /// </summary>
    public class OccupancyConfiguration
    {
        #region Constants
        /// <summary>
        /// Scaling factors between raw parameter values and the properties: HoldTime is the raw
        /// value times 10, ReportTime times 1, and DeadTime times 50.
        /// </summary>
        readonly UInt16 tHold = 10;
        readonly UInt16 tReport = 1;
        readonly UInt16 tDead = 50;
        #endregion Constants

        #region Properties
        public bool OccEvEnabled { get; set; }
        public bool VacantEvEnabled { get; set; }
        public bool RepeatEvEnabled { get; set; }
        public bool MovementEvEnabled { get; set; }
        public bool NoMovementEvEnabled { get; set; }

        public float HoldTime { get; set; }
        public float ReportTime { get; set; }

        public bool HoldTimeEnabled { get; set; }
        public bool ReportTimeEnabled { get; set; }

        public float DeadTime { get; set; }
        #endregion Properties

        #region Constructors
        /// <summary>
        /// Defaults for a new occupancy configuration; a HoldTime of 900 maps to a raw value of 90
        /// through GetHoldTimeParamString.
        /// </summary>
        public OccupancyConfiguration()
        {
            OccEvEnabled = true;
            VacantEvEnabled = true;
            RepeatEvEnabled = false;
            MovementEvEnabled = false;
            NoMovementEvEnabled = false;
            HoldTimeEnabled = true;
            ReportTimeEnabled = true;
            HoldTime = 900;
            ReportTime = 20;
            DeadTime = 0.1f;
        }

        public OccupancyConfiguration(OccupancyConfiguration baseObject)
        {
            CopyFrom(baseObject);
        }

        /// <summary>
        /// Copies all ten properties; the class has no reference-type fields, so a field-by-field
        /// copy is independent of the source.
        /// </summary>
        private void CopyFrom(OccupancyConfiguration baseObject)
        {
            OccEvEnabled = baseObject.OccEvEnabled;
            VacantEvEnabled = baseObject.VacantEvEnabled;
            RepeatEvEnabled = baseObject.RepeatEvEnabled;
            MovementEvEnabled = baseObject.MovementEvEnabled;
            NoMovementEvEnabled = baseObject.NoMovementEvEnabled;
            HoldTime = baseObject.HoldTime;
            ReportTime = baseObject.ReportTime;
            DeadTime = baseObject.DeadTime;
            HoldTimeEnabled = baseObject.HoldTimeEnabled;
            ReportTimeEnabled = baseObject.ReportTimeEnabled;
        }

        /// <summary>
        /// Reads the attributes that ToXML writes; the two enable flags for hold and report time
        /// default to true when missing, and the event flags default to false.
        /// </summary>
        public OccupancyConfiguration(XmlNode occNode)
        {
            OccEvEnabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(occNode, "Occupancy", "False"));
            VacantEvEnabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(occNode, "Vacant", "False"));
            RepeatEvEnabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(occNode, "Repeat", "False"));
            MovementEvEnabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(occNode, "Movement", "False"));
            NoMovementEvEnabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(occNode, "NoMovement", "False"));
            HoldTime = Convert.ToSingle(JalvirixXML.GetAttributeWithDefault(occNode, "HoldTime", "False"));
            ReportTime = Convert.ToSingle(JalvirixXML.GetAttributeWithDefault(occNode, "ReportTime", "False"));
            DeadTime = Convert.ToSingle(JalvirixXML.GetAttributeWithDefault(occNode, "DeadTime", "False"), CultureInfo.InvariantCulture);
            HoldTimeEnabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(occNode, "HoldTimeEnabled", "True"));
            ReportTimeEnabled = Convert.ToBoolean(JalvirixXML.GetAttributeWithDefault(occNode, "ReportTimeEnabled", "True"));
        }
        #endregion Constructors

        #region Serialize
        /// <summary>
        /// Writes an OccupancyConfig element with the same attribute names the XML constructor
        /// reads, with DeadTime again in the invariant culture.
        /// </summary>
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement aOccConfig;
            aOccConfig = xDoc.CreateElement("OccupancyConfig");
            aOccConfig.SetAttribute("Occupancy", OccEvEnabled.ToString());
            aOccConfig.SetAttribute("Vacant", VacantEvEnabled.ToString());
            aOccConfig.SetAttribute("Repeat", RepeatEvEnabled.ToString());
            aOccConfig.SetAttribute("Movement", MovementEvEnabled.ToString());
            aOccConfig.SetAttribute("NoMovement", NoMovementEvEnabled.ToString());
            aOccConfig.SetAttribute("HoldTime", HoldTime.ToString());
            aOccConfig.SetAttribute("ReportTime", ReportTime.ToString());
            aOccConfig.SetAttribute("DeadTime", DeadTime.ToString(CultureInfo.InvariantCulture));
            aOccConfig.SetAttribute("HoldTimeEnabled", HoldTimeEnabled.ToString());
            aOccConfig.SetAttribute("ReportTimeEnabled", ReportTimeEnabled.ToString());

            return aOccConfig;
        }

        /// <summary>
        /// Parses value as hex and maps it to HoldTime; a parse error logs the offending string
        /// with the exception, returns false and changes nothing.
        /// </summary>
        internal bool ParseHoldTime(string value)
        {
            try {
                int i = Convert.ToInt32(value, 16);
                // Raw 255 disables the hold time and leaves HoldTime at its previous value.
                HoldTimeEnabled = (i!=255);
                if (HoldTimeEnabled) {
                    // Raw 0 is stored as 1 instead of 0, and GetHoldTimeParamString maps exactly 1
                    // back to 0. Any other value is scaled by 10, so "5A" (90) gives 900.
                    if (i == 0) {
                        HoldTime = 1F;
                    }
                    else {
                        HoldTime = tHold * i;
                    }
                }
                return true;
            }
            catch (Exception ex) {
                JalvirixLog.WriteError(value, ex);
                return false;
            }
        }

        /// <summary>
        /// Inverse of ParseHoldTime: disabled gives 255, a HoldTime of exactly 1 gives 0, and
        /// otherwise HoldTime divided by 10 and truncated, so 905 gives 90.
        /// </summary>
        internal int GetHoldTimeParamString()
        {
            if (HoldTimeEnabled == false) {
                return 255;
            }
            else if (HoldTime == 1F) {
                return 0;
            }
            else {
                return (int)(HoldTime / tHold);
            }
        }

        /// <summary>
        /// Same rule as the light version: raw 0 disables reporting and keeps ReportTime, any other
        /// value sets ReportTime to value times 1, so "14" gives 20. A parse error also logs the
        /// input string.
        /// </summary>
        internal bool ParseReportTime(string value)
        {
            try {
                int i = Convert.ToInt32(value, 16);
                ReportTimeEnabled = (i != 0);
                if (ReportTimeEnabled) {
                    ReportTime = tReport * i;
                }
                return true;
            }
            catch (Exception ex) {
                JalvirixLog.WriteError(value, ex);
                return false;
            }
        }

        /// <summary>
        /// Returns 0 when reporting is disabled, otherwise ReportTime truncated to an int.
        /// </summary>
        internal int GetReportTimeParamString()
        {
            if (ReportTimeEnabled == false) {
                return 0;
            }
            else {
                return (int)(ReportTime / tReport);
            }
        }

        /// <summary>
        /// Sets DeadTime to 50 times the hex value, so "2" gives 100; a parse error logs the input,
        /// returns false and leaves DeadTime unchanged.
        /// </summary>
        internal bool ParseDeadTime(string value)
        {
            try {
                int i = Convert.ToInt32(value, 16);
                DeadTime = tDead * i;
                return true;
            }
            catch (Exception ex) {
                JalvirixLog.WriteError(value, ex);
                return false;
            }
        }

        /// <summary>
        /// Divides by 50 and truncates, so the 0.1 default gives 0 and 120 gives 2.
        /// </summary>
        internal int GetDeadTimeParamString()
        {
            return (int)(DeadTime / tDead);
        }
        #endregion Serialize
    }
    #endregion OccupancyConfiguration
}
