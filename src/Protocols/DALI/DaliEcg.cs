/*
 * Holds the configuration of one control gear: limits, power-on and failure levels, fading,
 * type-specific LED, fluorescent and emergency settings, plus its group numbers and scenes. An
 * instance is built empty, copied from another one, or read from an XML node laid over a default
 * instance. After discovery, UpdateECGConfigWithGroup and UpdateECGConfigWithScene fill in groups
 * and scenes from hex response strings. GetDiscoverRow turns the gear into a grid row for the
 * discovery view. CopyFrom gives each copy its own scene objects but assigns the Groups list
 * reference, so the source and the copy share one list until either replaces it.
 */
using QuameTix.JalvirixUtils;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.DALI
{
    public class DaliEcg
    {
        #region Properties

        public int Index { get; set; }
        public String Description { get; set; }
        public bool Enabled { get; set; }
        public DaliTypeEcg Type { get; set; }

        public int ShortAddress { get; set; }
        public double MinLevel { get; set; }
        public double MaxLevel { get; set; }
        public bool PowerDisabled { get; set; }
        public double PowerLevel { get; set; }
        public bool FailDisabled { get; set; }
        public double FailLevel { get; set; }
        public DaliEcgFadeRate FadeRate { get; set; }
        public DaliEcgFadeTime FadeTime { get; set; }
        public DaliPortType PortType { get; set; }
        /// <summary>
        /// Read from XML like the other levels, but no method in this class uses it.
        /// </summary>
        public double PhysicalMin { get; set; }

        //Fluorescent
        public int BurnInTime { get; set; }

        public bool AutoBurnIn { get; set; }

        //Emergency test
        public int ProlongMinutes { get; set; }

        public int WeeksDurationTest { get; set; }
        public int DaysFunctionTest { get; set; }
        public int ToutExecutionTest { get; set; }
        public bool TestAvailable { get; set; }
        public bool EmgLevelAvailable { get; set; }
        public double EmgLevel { get; set; }
        public double MinEmgLevel { get; set; }
        public double MaxEmgLevel { get; set; }

        //LED
        public DimmingCurve DimmingCurve { get; set; }
        public int FastFadeTime { get; set; }
        public int MinFastFadeTime { get; set; }

        //Groups and Scenes
        public List<int> Groups { get; set; }
        /// <summary>
        /// Scenes are appended by the XML parser and by UpdateECGConfigWithScene; neither removes
        /// an existing scene with the same index.
        /// </summary>
        public List<DaliScene> Scenes { get; set; }
        #endregion Properties

        /// <summary>
        /// Only the two lists are created, so every number is 0, every flag is false and
        /// Description is null.
        /// </summary>
        public DaliEcg()
        {
            Groups = new List<int>();
            Scenes = new List<DaliScene>();
        }

        /// <summary>
        /// Delegates to CopyFrom, so the copy shares its Groups list with baseObject.
        /// </summary>
        public DaliEcg(DaliEcg baseObject)
        {
            CopyFrom(baseObject);
        }

        /// <summary>
        /// With no default, only the lists are created and the top-level attributes are not read;
        /// only scenes and the optional sections are taken from the node. With a default, the
        /// default is copied first, then each required attribute overwrites it, and a missing one
        /// throws. Port is optional and falls back to "0".
        /// </summary>
        public DaliEcg(XmlNode ecgNode, DaliEcg defaultEcg)
        {
            if (defaultEcg == null)
            {
                Groups = new List<int>();
                Scenes = new List<DaliScene>();
            }
            else
            {
                CopyFrom(defaultEcg);
                Index = Convert.ToInt32(ecgNode.Attributes["Index"].Value);
                Description = ecgNode.Attributes["Description"].Value;
                Type = (DaliTypeEcg)Convert.ToInt32(ecgNode.Attributes["Type"].Value);
                PortType = (DaliPortType)Convert.ToInt32(JalvirixXML.GetAttributeWithDefault(ecgNode, "Port", "0"));
                ShortAddress = Convert.ToInt32(ecgNode.Attributes["ShortAddress"].Value);
                // A fresh list is assigned here, which also ends any sharing with the default's
                // Groups list.
                Groups = JalvirixDali.GetGroupsFromString((ecgNode.Attributes["Groups"].Value.ToString()));
                MinLevel = Convert.ToDouble(ecgNode.Attributes["MinLevel"].Value, CultureInfo.InvariantCulture);
                MaxLevel = Convert.ToDouble(ecgNode.Attributes["MaxLevel"].Value, CultureInfo.InvariantCulture);
                PowerDisabled = Convert.ToBoolean(ecgNode.Attributes["PowerDisabled"].Value);
                PowerLevel = Convert.ToDouble(ecgNode.Attributes["PowerLevel"].Value, CultureInfo.InvariantCulture);
                FailDisabled = Convert.ToBoolean(ecgNode.Attributes["FailDisabled"].Value);
                FailLevel = Convert.ToDouble(ecgNode.Attributes["FailLevel"].Value, CultureInfo.InvariantCulture);
                PhysicalMin = Convert.ToDouble(ecgNode.Attributes["PhysicalMin"].Value, CultureInfo.InvariantCulture);

                FadeRate = (DaliEcgFadeRate)Convert.ToInt32(ecgNode.Attributes["FadeRate"].Value);
                FadeTime = (DaliEcgFadeTime)Convert.ToInt32(ecgNode.Attributes["FadeTime"].Value);
                Enabled = Convert.ToBoolean(ecgNode.Attributes["Enabled"].Value);
            }
            // Runs after CopyFrom, so the scenes in the XML are appended to the scenes copied from
            // the default rather than replacing them.
            ParseScenesFromXML(ecgNode);
            ParseLedConfigXML(ecgNode);
            ParseFluorescentConfigXML(ecgNode);
            ParseEmgConfigXML(ecgNode);
        }

        #region Methods

        /// <summary>
        /// Always builds seven cells: description, address text, type text, three action cells and
        /// a progress cell that starts at 0. An address of -1 turns each action cell into a
        /// read-only "-" text cell instead of a Get, Set or Wink button, so the column count stays
        /// the same.
        /// </summary>
        internal DataGridViewRow GetDiscoverRow()
        {
            DataGridViewRow newRow = new DataGridViewRow();
            DataGridViewCell cellDescription = new DataGridViewTextBoxCell();
            DataGridViewCell cellButton = new DataGridViewButtonCell();
            DataGridViewProgressCell cellProgress = new DataGridViewProgressCell();

            cellDescription.Value = Description;
            newRow.Cells.Add(cellDescription);

            cellDescription = new DataGridViewTextBoxCell();
            cellDescription.Value = JalvirixDali.GetStringFromShortAddress(ShortAddress);
            newRow.Cells.Add(cellDescription);

            cellDescription = new DataGridViewTextBoxCell();
            cellDescription.Value = JalvirixDali.GetStringFromECGType(Type);
            newRow.Cells.Add(cellDescription);

            if (ShortAddress == -1)
            {
                cellDescription = new DataGridViewTextBoxCell();
                cellDescription.Value = "-";
                newRow.Cells.Add(cellDescription);
                cellDescription.ReadOnly = true;
            }
            else
            {
                cellButton = new DataGridViewButtonCell();
                cellButton.Value = "Get";
                cellButton.ToolTipText = Properties.Resources.tooltip_dl_b_cellGet;
                newRow.Cells.Add(cellButton);
            }

            if (ShortAddress == -1)
            {
                cellDescription = new DataGridViewTextBoxCell();
                cellDescription.Value = "-";
                newRow.Cells.Add(cellDescription);
                cellDescription.ReadOnly = true;
            }
            else
            {
                cellButton = new DataGridViewButtonCell();
                cellButton.Value = "Set";
                cellButton.ToolTipText = Properties.Resources.tooltip_dl_b_cellSet;
                newRow.Cells.Add(cellButton);
            }

            if (ShortAddress == -1)
            {
                cellDescription = new DataGridViewTextBoxCell();
                cellDescription.Value = "-";
                newRow.Cells.Add(cellDescription);
                cellDescription.ReadOnly = true;
            }
            else
            {
                cellButton = new DataGridViewButtonCell();
                cellButton.Value = "Wink";
                cellButton.ToolTipText = Properties.Resources.tooltip_dl_b_cellWink;
                newRow.Cells.Add(cellButton);
            }

            cellProgress.ProgressBarStyle = ProgressBarStyle.Continuous;
            cellProgress.Value = 0;
            newRow.Cells.Add(cellProgress);
            return newRow;
        }

        /// <summary>
        /// The parameter text is read as a hex group mask. On any exception the error is logged and
        /// false is returned, and Groups keeps its previous value because the assignment comes
        /// after parsing.
        /// </summary>
        internal bool UpdateECGConfigWithGroup(String paramString)
        {
            try
            {
                String strGroups = TypeUtils.ParseParameter(paramString);
                Groups = GetGroupsFromMask(strGroups);
                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(paramString, e);
                return false;
            }
        }

        /// <summary>
        /// Scene index is the hex text between the first character and "[", e.g. "S0A[..." gives
        /// 10; with no "[" the Substring length is negative and throws. A level of "FF" adds no
        /// scene. Any other hex level in 0..254 is mapped onto 0..100 by ApplyLogarithmicScale and
        /// rounded. Both paths return true, so a parse failure shows only in the log.
        /// </summary>
        internal bool UpdateECGConfigWithScene(String sceneString)
        {
            try
            {
                int sceneindex = Convert.ToInt32(sceneString.Substring(1, sceneString.IndexOf("[") - 1), 16);
                String strLevel = TypeUtils.ParseParameter(sceneString);
                if (strLevel != "FF")
                {
                    bool invScale = false;
                    DaliScene scene = new DaliScene();
                    scene.Index = sceneindex;
                    scene.PercentValue = (int)Math.Round(JalvirixMath.ApplyLogarithmicScale(
                        Convert.ToInt32(strLevel, 16), 0, 100, 0, 254, ref invScale, true));
                    Scenes.Add(scene);
                }
                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError("Unable to UpdateECGConfigWithScene: " + e.Message, 0);
                return true;
            }
        }

        #endregion Methods

        #region PrivateMethods

        /// <summary>
        /// Each scene is rebuilt through DaliScene's copy constructor, but Groups is the same list
        /// object as in baseObject. Every other property is a value or a string.
        /// </summary>
        public void CopyFrom(DaliEcg baseObject)
        {
            Scenes = new List<DaliScene>();
            foreach (DaliScene scene in baseObject.Scenes)
            {
                Scenes.Add(new DaliScene(scene));
            }
            ShortAddress = baseObject.ShortAddress;
            AutoBurnIn = baseObject.AutoBurnIn;
            BurnInTime = baseObject.BurnInTime;
            DaysFunctionTest = baseObject.DaysFunctionTest;
            Description = baseObject.Description;
            DimmingCurve = baseObject.DimmingCurve;
            EmgLevel = baseObject.EmgLevel;
            EmgLevelAvailable = baseObject.EmgLevelAvailable;
            Enabled = baseObject.Enabled;
            FadeRate = baseObject.FadeRate;
            FadeTime = baseObject.FadeTime;
            FastFadeTime = baseObject.FastFadeTime;
            FailDisabled = baseObject.FailDisabled;
            FailLevel = baseObject.FailLevel;
            Groups = baseObject.Groups;
            Index = baseObject.Index;
            MaxEmgLevel = baseObject.MaxEmgLevel;
            MaxLevel = baseObject.MaxLevel;
            MinEmgLevel = baseObject.MinEmgLevel;
            MinFastFadeTime = baseObject.MinFastFadeTime;
            MinLevel = baseObject.MinLevel;
            PhysicalMin = baseObject.PhysicalMin;
            PortType = baseObject.PortType;
            PowerDisabled = baseObject.PowerDisabled;
            PowerLevel = baseObject.PowerLevel;
            ProlongMinutes = baseObject.ProlongMinutes;
            TestAvailable = baseObject.TestAvailable;
            ToutExecutionTest = baseObject.ToutExecutionTest;
            Type = baseObject.Type;
            WeeksDurationTest = baseObject.WeeksDurationTest;
        }

        /// <summary>
        /// The EmergencyLight element is optional, but when it is present all nine of its
        /// attributes are required. Levels are read with the invariant culture.
        /// </summary>
        private void ParseEmgConfigXML(XmlNode ecgNode)
        {
            if (ecgNode.SelectSingleNode("EmergencyLight") != null)
            {
                XmlNode emgNode = ecgNode.SelectSingleNode("EmergencyLight");
                ProlongMinutes = Convert.ToInt32(emgNode.Attributes["ProlongMinutes"].Value);
                ToutExecutionTest = Convert.ToInt32(emgNode.Attributes["ToutExecutionTest"].Value);
                TestAvailable = Convert.ToBoolean(emgNode.Attributes["TestAvailable"].Value);
                WeeksDurationTest = Convert.ToInt32(emgNode.Attributes["WeeksDurationTest"].Value);
                DaysFunctionTest = Convert.ToInt32(emgNode.Attributes["DaysFunctionTest"].Value);
                EmgLevelAvailable = Convert.ToBoolean(emgNode.Attributes["EmergencyLevelEnabled"].Value);
                EmgLevel = Convert.ToDouble(emgNode.Attributes["EmergencyLevel"].Value, CultureInfo.InvariantCulture);
                MinEmgLevel = Convert.ToDouble(emgNode.Attributes["MinEmergencyLevel"].Value, CultureInfo.InvariantCulture);
                MaxEmgLevel = Convert.ToDouble(emgNode.Attributes["MaxEmergencyLevel"].Value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The Fluorescent element is optional; if it is present, both BurnInTime and AutoBurnIn
        /// must be present.
        /// </summary>
        private void ParseFluorescentConfigXML(XmlNode ecgNode)
        {
            if (ecgNode.SelectSingleNode("Fluorescent") != null)
            {
                XmlNode fluorNode = ecgNode.SelectSingleNode("Fluorescent");
                BurnInTime = Convert.ToInt32(fluorNode.Attributes["BurnInTime"].Value);
                AutoBurnIn = Convert.ToBoolean(fluorNode.Attributes["AutoBurnIn"].Value);
            }
        }

        /// <summary>
        /// The LED element is optional. FastFadeTime comes from the attribute named
        /// "FadeTimeRange", not from one named after the property.
        /// </summary>
        private void ParseLedConfigXML(XmlNode ecgNode)
        {
            if (ecgNode.SelectSingleNode("LED") != null)
            {
                XmlNode ledNode = ecgNode.SelectSingleNode("LED");
                DimmingCurve = (DimmingCurve)Convert.ToInt32(ledNode.Attributes["DimmingCurve"].Value);
                FastFadeTime = Convert.ToInt32(ledNode.Attributes["FadeTimeRange"].Value);
                MinFastFadeTime = Convert.ToInt32(ledNode.Attributes["MinFastFadeTime"].Value);
            }
        }

        /// <summary>
        /// Each Scene child of Scenes is parsed by DaliScene and appended; a node without a Scenes
        /// element leaves the list unchanged.
        /// </summary>
        private void ParseScenesFromXML(XmlNode ecgNode)
        {
            XmlElement eleScenes = (XmlElement)ecgNode.SelectSingleNode("Scenes");
            if (eleScenes != null)
            {
                foreach (XmlNode eleScene in eleScenes.SelectNodes("Scene"))
                {
                    Scenes.Add(new DaliScene(eleScene));
                }
            }
        }

        /// <summary>
        /// The hex text becomes a binary string padded to 16 digits, which is then reversed so that
        /// position i is bit i. Example: "0005" gives "101", padded to "0000000000000101", reversed
        /// to "1010000000000000", which yields groups 0 and 2. A mask wider than 16 bits is not
        /// padded, so its higher bits also produce group numbers.
        /// </summary>
        private List<int> GetGroupsFromMask(String groupsParam)
        {
            List<int> listGroups = new List<int>();
            char[] charGroups = Convert.ToString(Convert.ToInt32(groupsParam, 16), 2).PadLeft(16, '0').ToCharArray();
            Array.Reverse(charGroups);
            String strBinGroups = new String(charGroups);
            for (int i = 0; i < strBinGroups.Count(); i++)
            {
                if (strBinGroups[i] == '1')
                    listGroups.Add(i);
            }
            return listGroups;
        }

        #endregion PrivateMethods
    }
}
