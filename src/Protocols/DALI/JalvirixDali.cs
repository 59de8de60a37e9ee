using QuameTix.JalvirixUtils;
using QuameTix.Protocols.DALI.Inputs;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace QuameTix.Protocols.DALI
{
    /// <summary>
    /// Static helpers of the DALI protocol: the texts shown for addresses and types, the parameter
    /// strings of the gateway's DALI commands and the parsing of their answers, the external IDs
    /// and value lines of the signals, the XML of the ECG settings and the default and cloned
    /// devices.
    /// </summary>
    public static class JalvirixDali
    {
        #region Constants

        /// <summary>
        /// Parameter codes of a control gear in the gateway's GETCFG and SETCFG commands, written
        /// "P&lt;hex code&gt;[&lt;hex value&gt;]". Levels travel as DALI arc levels (0 to 254, 255
        /// meaning disabled), the fade time and fade rate as their DALI codes.
        /// </summary>
        public const int CFG_ECG_PHYSICAL_MIN = 0x00;
        public const int CFG_ECG_MIN_LEVEL = 0x01;
        public const int CFG_ECG_MAX_LEVEL = 0x02;
        public const int CFG_ECG_POWERON_LEVEL = 0x03;
        public const int CFG_ECG_SYSFAIL_LEVEL = 0x04;
        public const int CFG_ECG_FADE_TIME = 0x05;
        public const int CFG_ECG_FADE_RATE = 0x06;
        public const int CFG_ECG_BURNIN_TIME = 0x07;
        public const int CFG_ECG_AUTO_BURNIN = 0x08;
        public const int CFG_ECG_EMG_PROLONG_TIME = 0x09;
        public const int CFG_ECG_EMG_FUNCTEST_INTERVAL = 0x0A;
        public const int CFG_ECG_EMG_DURTEST_INTERVAL = 0x0B;
        public const int CFG_ECG_EMG_TESTEXEC_TOUT = 0x0C;
        public const int CFG_ECG_EMG_LEVEL = 0x0D;
        public const int CFG_ECG_EMG_MIN_LEVEL = 0x0E;
        public const int CFG_ECG_EMG_MAX_LEVEL = 0x0F;
        public const int CFG_ECG_EMG_FEATURES = 0x10;
        public const int CFG_ECG_LED_DIMMING_CURVE = 0x11;
        public const int CFG_ECG_LED_FAST_FADE_TIME = 0x12;
        public const int CFG_ECG_LED_MIN_FAST_FADE_TIME = 0x13;

        /// <summary>
        /// Read signals of a control gear (0 to 39) and write signals (128 and up), as the
        /// projects number them.
        /// </summary>
        public const int SIG_ERR = 0;
        public const int SIG_WRITE_FIRST = 128;
        public const int SIG_ADD_GROUP = 160;
        public const int SIG_REMOVE_GROUP = 161;

        public const int MAX_SHORT_ADDRESS = 63;
        public const int SCENES_COUNT = 16;
        public const int GROUPS_COUNT = 16;
        public const int BINARY_INPUTS_COUNT = 4;

        private const int DALI_MASK = 0xFF;
        private const int DALI_MAX_LEVEL = 254;

        #endregion Constants

        #region Texts

        public static string GetPortTypeString(DaliPortType port)
        {
            return port.ToString();
        }

        /// <summary>
        /// -1, an ECG or device without a short address, is shown as "-".
        /// </summary>
        public static string GetStringFromShortAddress(int shortAddress)
        {
            return shortAddress == -1 ? "-" : shortAddress.ToString();
        }

        /// <summary>
        /// Inverse of GetStringFromShortAddress: "-" or text that is not a number gives -1.
        /// </summary>
        public static int GetShortAddressFromString(string shortAddress)
        {
            int value;
            if (int.TryParse(shortAddress, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
                return value;
            return -1;
        }

        /// <summary>
        /// The random (search) address as six hex digits, "-" when unknown.
        /// </summary>
        public static string GetStringFromRndAddress(int randomAddress)
        {
            return randomAddress < 0 ? "-" : randomAddress.ToString("X6");
        }

        public static string GetStringFromResolution(int resolution)
        {
            return resolution <= 0 ? "-" : resolution + " bits";
        }

        public static string GetStringFromECGType(DaliTypeEcg type)
        {
            switch (type)
            {
                case DaliTypeEcg.FLUORESCENT: return "Fluorescent Light";
                case DaliTypeEcg.EMERGENCY: return "Emergency Light";
                case DaliTypeEcg.LED: return "LED Module";
                case DaliTypeEcg.OTHER: return "Other";
                default: return "Unknown";
            }
        }

        /// <summary>
        /// Short type tag shown after the ECG name in the device tree.
        /// </summary>
        public static string GetECGTypePrefix(DaliTypeEcg type)
        {
            switch (type)
            {
                case DaliTypeEcg.FLUORESCENT: return "FL";
                case DaliTypeEcg.EMERGENCY: return "EM";
                case DaliTypeEcg.LED: return "LED";
                case DaliTypeEcg.OTHER: return "OT";
                default: return "?";
            }
        }

        public static string GetStringFromInstanceType(DaliInstanceType type)
        {
            switch (type)
            {
                case DaliInstanceType.PUSH_BUTTONS: return "Push Buttons";
                case DaliInstanceType.ABSOLUTE_ID: return "Absolute Input";
                case DaliInstanceType.OCCUPANCY: return "Occupancy";
                case DaliInstanceType.LIGHT: return "Light";
                default: return "Unknown";
            }
        }

        /// <summary>
        /// Only occupancy and light sensor instances make signals, so only they can be linked.
        /// </summary>
        public static bool InstanceTypeSupported(DaliInstanceType type)
        {
            return type == DaliInstanceType.OCCUPANCY || type == DaliInstanceType.LIGHT;
        }

        public static string GetStringFromReadType(DaliReadType readType)
        {
            switch (readType)
            {
                case DaliReadType.TRIGGER: return "Trigger";
                case DaliReadType.TRIGGER_POLL: return "Trigger + Poll";
                default: return "-";
            }
        }

        /// <summary>
        /// Inverse of GetStringFromReadType; any other text is NONE.
        /// </summary>
        public static DaliReadType GetReadTypeFromString(string readType)
        {
            foreach (DaliReadType type in Enum.GetValues(typeof(DaliReadType)))
            {
                if (GetStringFromReadType(type) == readType)
                    return type;
            }
            return DaliReadType.NONE;
        }

        public static string GetECGNameFromIndex(int index, List<DaliEcg> ecgList)
        {
            DaliEcg ecg = ecgList.Find(x => x.Index == index);
            return ecg == null ? "-" : ecg.Description;
        }

        public static string GetGroupNameFromIndex(int index, List<DaliGroup> groupList)
        {
            DaliGroup group = groupList.Find(x => x.Index == index);
            return group == null ? "-" : group.Description;
        }

        public static string GetBINameFromIndex(int index, List<DaliBinaryInput> binaryInputs)
        {
            return index >= 0 && index < binaryInputs.Count ? "Binary Input " + (binaryInputs[index].Index + 1) : "-";
        }

        public static string GetInputDeviceNameFromIndex(int index, List<DaliInputDevice> inputDevices)
        {
            DaliInputDevice device = inputDevices.Find(x => x.Idx == index);
            return device == null ? "-" : device.Description;
        }

        /// <summary>
        /// Whether a row of the scan grid shows a device of the given kind (its third cell, "ECG"
        /// or "Sensor").
        /// </summary>
        public static bool DiscoverRowIsExpectedType(DataGridViewRow row, string expectedType)
        {
            return row != null && row.Cells.Count > 2 && row.Cells[2].Value != null && row.Cells[2].Value.ToString() == expectedType;
        }

        #endregion Texts

        #region Groups and scenes

        /// <summary>
        /// The groups of an ECG as saved in the project file: their numbers separated by commas.
        /// </summary>
        public static string GetStringFromGroups(List<int> groups)
        {
            return string.Join(",", groups.Select(x => x.ToString()));
        }

        public static List<int> GetGroupsFromString(string groups)
        {
            return groups.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x => Convert.ToInt32(x.Trim())).ToList();
        }

        /// <summary>
        /// The Scenes element of an ECG, or null when it has no scene.
        /// </summary>
        public static XmlNode GetScenesXMLNode(List<DaliScene> scenes, XmlDocument xDoc)
        {
            if (scenes == null || scenes.Count == 0)
                return null;

            XmlElement scenesNode = xDoc.CreateElement("Scenes");
            foreach (DaliScene scene in scenes)
                scenesNode.AppendChild(scene.ToXML(xDoc));
            return scenesNode;
        }

        #endregion Groups and scenes

        #region ECG settings XML

        public static XmlNode XMLWriteConfigFluorescent(DaliEcg ecg, XmlDocument xDoc)
        {
            XmlElement node = xDoc.CreateElement("Fluorescent");
            node.SetAttribute("BurnInTime", ecg.BurnInTime.ToString());
            node.SetAttribute("AutoBurnIn", ecg.AutoBurnIn.ToString());
            return node;
        }

        public static XmlNode XMLWriteConfigEmergency(DaliEcg ecg, XmlDocument xDoc)
        {
            XmlElement node = xDoc.CreateElement("EmergencyLight");
            node.SetAttribute("ProlongMinutes", ecg.ProlongMinutes.ToString());
            node.SetAttribute("ToutExecutionTest", ecg.ToutExecutionTest.ToString());
            node.SetAttribute("TestAvailable", ecg.TestAvailable.ToString());
            node.SetAttribute("WeeksDurationTest", ecg.WeeksDurationTest.ToString());
            node.SetAttribute("DaysFunctionTest", ecg.DaysFunctionTest.ToString());
            node.SetAttribute("EmergencyLevelEnabled", ecg.EmgLevelAvailable.ToString());
            node.SetAttribute("EmergencyLevel", ecg.EmgLevel.ToString(CultureInfo.InvariantCulture));
            node.SetAttribute("MinEmergencyLevel", ecg.MinEmgLevel.ToString(CultureInfo.InvariantCulture));
            node.SetAttribute("MaxEmergencyLevel", ecg.MaxEmgLevel.ToString(CultureInfo.InvariantCulture));
            return node;
        }

        public static XmlNode XMLWriteConfigLED(DaliEcg ecg, XmlDocument xDoc)
        {
            XmlElement node = xDoc.CreateElement("LED");
            node.SetAttribute("DimmingCurve", ((int)ecg.DimmingCurve).ToString());
            node.SetAttribute("FadeTimeRange", ecg.FastFadeTime.ToString());
            node.SetAttribute("MinFastFadeTime", ecg.MinFastFadeTime.ToString());
            return node;
        }

        public static bool ConfigFluorescentDefault(DaliEcg defaultEcg, DaliEcg ecg)
        {
            return ecg.BurnInTime == defaultEcg.BurnInTime && ecg.AutoBurnIn == defaultEcg.AutoBurnIn;
        }

        public static bool ConfigEmergencyDefault(DaliEcg defaultEcg, DaliEcg ecg)
        {
            return ecg.ProlongMinutes == defaultEcg.ProlongMinutes
                && ecg.ToutExecutionTest == defaultEcg.ToutExecutionTest
                && ecg.TestAvailable == defaultEcg.TestAvailable
                && ecg.WeeksDurationTest == defaultEcg.WeeksDurationTest
                && ecg.DaysFunctionTest == defaultEcg.DaysFunctionTest
                && ecg.EmgLevelAvailable == defaultEcg.EmgLevelAvailable
                && ecg.EmgLevel == defaultEcg.EmgLevel
                && ecg.MinEmgLevel == defaultEcg.MinEmgLevel
                && ecg.MaxEmgLevel == defaultEcg.MaxEmgLevel;
        }

        public static bool ConfigLEDDefault(DaliEcg defaultEcg, DaliEcg ecg)
        {
            return ecg.DimmingCurve == defaultEcg.DimmingCurve
                && ecg.FastFadeTime == defaultEcg.FastFadeTime
                && ecg.MinFastFadeTime == defaultEcg.MinFastFadeTime;
        }

        #endregion ECG settings XML

        #region Defaults and clones

        /// <summary>
        /// The settings a new ECG starts with (DALI's reset values: maximum, power on and system
        /// failure level 100 %, no fade, fade rate 44.7 steps/s), also the default ECG of the
        /// project file.
        /// </summary>
        public static DaliEcg GetDefaultECG()
        {
            DaliEcg ecg = new DaliEcg();
            ecg.Description = "";
            ecg.Enabled = true;
            ecg.Type = DaliTypeEcg.FLUORESCENT;
            ecg.ShortAddress = -1;
            ecg.PhysicalMin = 0.1;
            ecg.MinLevel = 0.1;
            ecg.MaxLevel = 100;
            ecg.PowerLevel = 100;
            ecg.FailLevel = 100;
            ecg.FadeTime = DaliEcgFadeTime.EXTENDED;
            ecg.FadeRate = DaliEcgFadeRate.STEPS_44_7;
            ecg.DaysFunctionTest = 7;
            ecg.WeeksDurationTest = 52;
            ecg.ToutExecutionTest = 7;
            ecg.ProlongMinutes = 0;
            ecg.TestAvailable = true;
            ecg.EmgLevelAvailable = false;
            ecg.EmgLevel = 100;
            ecg.MinEmgLevel = 0.1;
            ecg.MaxEmgLevel = 100;
            ecg.DimmingCurve = DimmingCurve.LOGARITHMIC;
            return ecg;
        }

        /// <summary>
        /// A new ECG for the list: the next free index and, without a description, a name that
        /// no ECG of the list uses yet ("ECG_1", "ECG_2" ...).
        /// </summary>
        public static DaliEcg CreateDefaultECG(List<DaliEcg> ecgList, int shortAddress = -1, string description = "")
        {
            DaliEcg ecg = GetDefaultECG();
            ecg.Index = ecgList.Count;
            ecg.ShortAddress = shortAddress;
            ecg.Description = description != "" ? description : GetFreeName("ECG_", ecgList.Select(x => x.Description));
            return ecg;
        }

        public static DaliInputDevice CreateDefaultInputDevice(List<DaliInputDevice> inputDevices, int shortAddress = -1, string description = "")
        {
            DaliInputDevice device = new DaliInputDevice();
            device.Idx = inputDevices.Count;
            device.Enabled = true;
            device.ShortAddress = shortAddress;
            device.Description = description != "" ? description : GetFreeName("Sensor_", inputDevices.Select(x => x.Description));
            return device;
        }

        public static DaliInstance CreateDefaultInstance(List<DaliInstance> instances, int instanceNumber = -1, string description = "")
        {
            DaliInstance instance = new DaliInstance();
            instance.Index = instances.Count;
            instance.Enabled = true;
            instance.InstanceNumber = instanceNumber;
            instance.Type = DaliInstanceType.OCCUPANCY;
            instance.Resolution = 8;
            return instance;
        }

        /// <summary>
        /// A copy of an ECG appended to the list: its own index and name, and no short address,
        /// because two gears cannot share one.
        /// </summary>
        public static DaliEcg CloneECG(DaliEcg cloneFrom, List<DaliEcg> ecgList, string description)
        {
            DaliEcg clone = new DaliEcg(cloneFrom);
            clone.Groups = cloneFrom.Groups.ToList();
            clone.Index = ecgList.Count;
            clone.ShortAddress = -1;
            clone.Description = ecgList.Any(x => x.Description == description) ? GetFreeName(description + "_", ecgList.Select(x => x.Description)) : description;
            return clone;
        }

        public static DaliInputDevice CloneInputDevice(DaliInputDevice cloneFrom, List<DaliInputDevice> inputDevices, string description)
        {
            DaliInputDevice clone = new DaliInputDevice(cloneFrom);
            clone.Idx = inputDevices.Count;
            clone.ShortAddress = -1;
            clone.Description = inputDevices.Any(x => x.Description == description) ? GetFreeName(description + "_", inputDevices.Select(x => x.Description)) : description;
            return clone;
        }

        public static DaliInstance CloneInstance(DaliInstance cloneFrom, List<DaliInstance> instances)
        {
            DaliInstance clone = new DaliInstance(cloneFrom);
            clone.Index = instances.Count;
            clone.InstanceNumber = -1;
            return clone;
        }

        /// <summary>
        /// The four binary inputs of a port, with their default settings.
        /// </summary>
        public static List<DaliBinaryInput> GetDefaultBinaryInputs()
        {
            List<DaliBinaryInput> binaryInputs = new List<DaliBinaryInput>();
            for (int i = 0; i < BINARY_INPUTS_COUNT; i++)
                binaryInputs.Add(new DaliBinaryInput() { Index = i });
            return binaryInputs;
        }

        private static string GetFreeName(string prefix, IEnumerable<string> usedNames)
        {
            int i = 1;
            while (usedNames.Contains(prefix + i))
                i++;
            return prefix + i;
        }

        #endregion Defaults and clones

        #region Addresses

        /// <summary>
        /// The lowest short address from startAddress up that no scanned ECG holds; false when all
        /// up to 63 are taken.
        /// </summary>
        public static bool GetMinAddress(List<DaliScannedECG> devices, out int minAddress, int startAddress = 0)
        {
            return GetMinAddress(devices.Select(x => x.ShortAddress).ToList(), out minAddress, startAddress);
        }

        public static bool GetMinAddress(List<DaliScannedInstance> devices, out int minAddress, int startAddress = 0)
        {
            return GetMinAddress(devices.Select(x => x.ShortAddress).ToList(), out minAddress, startAddress);
        }

        private static bool GetMinAddress(List<int> usedAddresses, out int minAddress, int startAddress)
        {
            for (minAddress = startAddress; minAddress <= MAX_SHORT_ADDRESS; minAddress++)
            {
                if (!usedAddresses.Contains(minAddress))
                    return true;
            }
            minAddress = -1;
            return false;
        }

        /// <summary>
        /// Checks the short address typed in a row of the scan grid: a number from 0 to 63 (or "-"
        /// for none, given back as 255) that no other scanned ECG holds.
        /// </summary>
        public static bool CheckIfValidECGAddress(List<DaliScannedECG> devices, string value, int rowIndex, out int shortAddress, out string error)
        {
            return CheckIfValidAddress(devices.Where(x => x.RowIndex != rowIndex).Select(x => x.ShortAddress), value, out shortAddress, out error);
        }

        /// <summary>
        /// As CheckIfValidECGAddress; the instances of one input device share its address, so only
        /// those of other devices count as taken.
        /// </summary>
        public static bool CheckIfValidInstanceAddress(List<DaliScannedInstance> devices, string value, int rowIndex, out int shortAddress, out string error)
        {
            DaliScannedInstance edited = devices.Find(x => x.RowIndex == rowIndex);
            int oldAddress = edited == null ? -1 : edited.ShortAddress;
            return CheckIfValidAddress(devices.Where(x => x.RowIndex != rowIndex && (oldAddress == -1 || x.ShortAddress != oldAddress)).Select(x => x.ShortAddress), value, out shortAddress, out error);
        }

        private static bool CheckIfValidAddress(IEnumerable<int> usedAddresses, string value, out int shortAddress, out string error)
        {
            error = "";
            if (value == "-")
            {
                shortAddress = 255;
                return true;
            }
            if (!int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out shortAddress) || shortAddress < 0 || shortAddress > MAX_SHORT_ADDRESS)
            {
                error = "Please, insert a valid Short Address (0..63)";
                return false;
            }
            if (usedAddresses.Contains(shortAddress))
            {
                error = "Short Address already in use";
                return false;
            }
            return true;
        }

        /// <summary>
        /// The ECG type of a DALI device type number: 0 fluorescent, 1 emergency, 6 LED, 255 (no
        /// answer) unknown, any other a gear of another kind.
        /// </summary>
        public static DaliTypeEcg GetRealTypeFromIndex(int deviceType)
        {
            switch (deviceType)
            {
                case 0: return DaliTypeEcg.FLUORESCENT;
                case 1: return DaliTypeEcg.EMERGENCY;
                case 6: return DaliTypeEcg.LED;
                case DALI_MASK: return DaliTypeEcg.UNKNOWN;
                default: return DaliTypeEcg.OTHER;
            }
        }

        #endregion Addresses

        #region Command strings

        /// <summary>
        /// A parameter asked for: "P&lt;hex code&gt;[]".
        /// </summary>
        public static string GetEmptyParamString(int paramCode)
        {
            return "P" + paramCode.ToString("X") + "[]";
        }

        private static string GetParamString(int paramCode, int value)
        {
            return "P" + paramCode.ToString("X") + "[" + value.ToString("X") + "]";
        }

        private static string GetSAString(int shortAddress)
        {
            return "SA[" + shortAddress.ToString("X") + "];";
        }

        /// <summary>
        /// The parameters an ECG of this type has, beside its groups and scenes.
        /// </summary>
        private static List<int> GetECGParams(DaliTypeEcg type, bool forWrite)
        {
            List<int> parameters = new List<int>();
            if (!forWrite)
                parameters.Add(CFG_ECG_PHYSICAL_MIN);
            parameters.AddRange(new[] { CFG_ECG_MIN_LEVEL, CFG_ECG_MAX_LEVEL, CFG_ECG_POWERON_LEVEL, CFG_ECG_SYSFAIL_LEVEL, CFG_ECG_FADE_TIME, CFG_ECG_FADE_RATE });
            switch (type)
            {
                case DaliTypeEcg.FLUORESCENT:
                    parameters.AddRange(new[] { CFG_ECG_BURNIN_TIME, CFG_ECG_AUTO_BURNIN });
                    break;
                case DaliTypeEcg.EMERGENCY:
                    parameters.AddRange(new[] { CFG_ECG_EMG_PROLONG_TIME, CFG_ECG_EMG_FUNCTEST_INTERVAL, CFG_ECG_EMG_DURTEST_INTERVAL, CFG_ECG_EMG_TESTEXEC_TOUT, CFG_ECG_EMG_LEVEL });
                    if (!forWrite)
                        parameters.AddRange(new[] { CFG_ECG_EMG_MIN_LEVEL, CFG_ECG_EMG_MAX_LEVEL, CFG_ECG_EMG_FEATURES });
                    break;
                case DaliTypeEcg.LED:
                    parameters.AddRange(new[] { CFG_ECG_LED_DIMMING_CURVE, CFG_ECG_LED_FAST_FADE_TIME });
                    if (!forWrite)
                        parameters.Add(CFG_ECG_LED_MIN_FAST_FADE_TIME);
                    break;
            }
            return parameters;
        }

        /// <summary>
        /// The GETCFG text asking all the settings of an ECG: its parameters, its groups ("G[]")
        /// and its 16 scenes ("S0[]" ... "SF[]"); paramsCount is the number of items asked.
        /// </summary>
        public static string GetAskParamsStringECG(DaliEcg ecg, out int paramsCount)
        {
            List<string> items = GetECGParams(ecg.Type, false).Select(GetEmptyParamString).ToList();
            items.Add("G[]");
            for (int i = 0; i < SCENES_COUNT; i++)
                items.Add("S" + i.ToString("X") + "[]");
            paramsCount = items.Count;
            return GetSAString(ecg.ShortAddress) + string.Join(";", items) + ";";
        }

        /// <summary>
        /// The SETCFG text with all the settings of an ECG: its parameters, its groups as a hex
        /// mask and its 16 scene levels (FF for a scene it does not have).
        /// </summary>
        public static string GetAllParamsStringECG(DaliEcg ecg, out int paramsCount)
        {
            List<string> items = GetECGParams(ecg.Type, true).Select(x => GetParamString(x, GetECGParamValue(ecg, x))).ToList();
            int groupsMask = ecg.Groups.Where(x => x >= 0 && x < GROUPS_COUNT).Distinct().Sum(x => 1 << x);
            items.Add("G[" + groupsMask.ToString("X4") + "]");
            for (int i = 0; i < SCENES_COUNT; i++)
            {
                DaliScene scene = ecg.Scenes.Find(x => x.Index == i);
                items.Add("S" + i.ToString("X") + "[" + (scene == null ? DALI_MASK : PercentToArcLevel(scene.PercentValue)).ToString("X2") + "]");
            }
            paramsCount = items.Count;
            return GetSAString(ecg.ShortAddress) + string.Join(";", items) + ";";
        }

        public static string GetAllParamsStringInstance(int shortAddress, DaliInstance instance)
        {
            return instance.GetAllParamSetConfigString(shortAddress);
        }

        public static string GetAskECGStatusString(int shortAddress)
        {
            return GetSAString(shortAddress) + "STATUS[];";
        }

        public static string GetAskTypeString(DaliScannedECG ecg)
        {
            return GetSAString(ecg.ShortAddress) + "TYPE[];";
        }

        private static int GetECGParamValue(DaliEcg ecg, int paramCode)
        {
            switch (paramCode)
            {
                case CFG_ECG_MIN_LEVEL: return PercentToArcLevel(ecg.MinLevel);
                case CFG_ECG_MAX_LEVEL: return PercentToArcLevel(ecg.MaxLevel);
                case CFG_ECG_POWERON_LEVEL: return ecg.PowerDisabled ? DALI_MASK : PercentToArcLevel(ecg.PowerLevel);
                case CFG_ECG_SYSFAIL_LEVEL: return ecg.FailDisabled ? DALI_MASK : PercentToArcLevel(ecg.FailLevel);
                case CFG_ECG_FADE_TIME: return (int)ecg.FadeTime;
                case CFG_ECG_FADE_RATE: return (int)ecg.FadeRate + 1;
                case CFG_ECG_BURNIN_TIME: return ecg.BurnInTime;
                case CFG_ECG_AUTO_BURNIN: return Convert.ToInt32(ecg.AutoBurnIn);
                case CFG_ECG_EMG_PROLONG_TIME: return ecg.ProlongMinutes;
                case CFG_ECG_EMG_FUNCTEST_INTERVAL: return ecg.DaysFunctionTest;
                case CFG_ECG_EMG_DURTEST_INTERVAL: return ecg.WeeksDurationTest;
                case CFG_ECG_EMG_TESTEXEC_TOUT: return ecg.ToutExecutionTest;
                case CFG_ECG_EMG_LEVEL: return ecg.EmgLevelAvailable ? PercentToArcLevel(ecg.EmgLevel) : DALI_MASK;
                case CFG_ECG_LED_DIMMING_CURVE: return (int)ecg.DimmingCurve;
                case CFG_ECG_LED_FAST_FADE_TIME: return ecg.FastFadeTime;
                default: return DALI_MASK;
            }
        }

        /// <summary>
        /// Sets one parameter of a GETCFG answer ("P&lt;hex code&gt;[&lt;hex value&gt;]") on the ECG;
        /// a parameter that cannot be read is logged and leaves the ECG as it was.
        /// </summary>
        public static DaliEcg UpdateECGConfigWithParam(DaliEcg ecg, string paramString)
        {
            try
            {
                int paramCode = Convert.ToInt32(paramString.Substring(1, paramString.IndexOf('[') - 1), 16);
                int value = Convert.ToInt32(TypeUtils.ParseParameter(paramString), 16);
                switch (paramCode)
                {
                    case CFG_ECG_PHYSICAL_MIN: ecg.PhysicalMin = ArcLevelToPercent(value); break;
                    case CFG_ECG_MIN_LEVEL: ecg.MinLevel = ArcLevelToPercent(value); break;
                    case CFG_ECG_MAX_LEVEL: ecg.MaxLevel = ArcLevelToPercent(value); break;
                    case CFG_ECG_POWERON_LEVEL:
                        ecg.PowerDisabled = value == DALI_MASK;
                        if (!ecg.PowerDisabled) ecg.PowerLevel = ArcLevelToPercent(value);
                        break;
                    case CFG_ECG_SYSFAIL_LEVEL:
                        ecg.FailDisabled = value == DALI_MASK;
                        if (!ecg.FailDisabled) ecg.FailLevel = ArcLevelToPercent(value);
                        break;
                    case CFG_ECG_FADE_TIME: ecg.FadeTime = (DaliEcgFadeTime)value; break;
                    case CFG_ECG_FADE_RATE: ecg.FadeRate = (DaliEcgFadeRate)(value - 1); break;
                    case CFG_ECG_BURNIN_TIME: ecg.BurnInTime = value; break;
                    case CFG_ECG_AUTO_BURNIN: ecg.AutoBurnIn = value != 0; break;
                    case CFG_ECG_EMG_PROLONG_TIME: ecg.ProlongMinutes = value; break;
                    case CFG_ECG_EMG_FUNCTEST_INTERVAL: ecg.DaysFunctionTest = value; break;
                    case CFG_ECG_EMG_DURTEST_INTERVAL: ecg.WeeksDurationTest = value; break;
                    case CFG_ECG_EMG_TESTEXEC_TOUT: ecg.ToutExecutionTest = value; break;
                    case CFG_ECG_EMG_LEVEL:
                        if (value != DALI_MASK) ecg.EmgLevel = ArcLevelToPercent(value);
                        break;
                    case CFG_ECG_EMG_MIN_LEVEL: ecg.MinEmgLevel = ArcLevelToPercent(value); break;
                    case CFG_ECG_EMG_MAX_LEVEL: ecg.MaxEmgLevel = ArcLevelToPercent(value); break;
                    case CFG_ECG_EMG_FEATURES:
                        // Bit 3: automatic test capability; bit 4: adjustable emergency level.
                        ecg.TestAvailable = (value & 0x08) != 0;
                        ecg.EmgLevelAvailable = (value & 0x10) != 0;
                        break;
                    case CFG_ECG_LED_DIMMING_CURVE: ecg.DimmingCurve = (DimmingCurve)value; break;
                    case CFG_ECG_LED_FAST_FADE_TIME: ecg.FastFadeTime = value; break;
                    case CFG_ECG_LED_MIN_FAST_FADE_TIME: ecg.MinFastFadeTime = value; break;
                }
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(paramString, e);
            }
            return ecg;
        }

        /// <summary>
        /// The status of a GETCFG status answer ("STATUS[status]"): its two failure bits, or
        /// NOT_AVAILABLE when the gear did not answer (FF) or the item cannot be read.
        /// </summary>
        public static DaliStatusCode ParseECGStatusString(string statusString)
        {
            int value;
            if (!int.TryParse(TypeUtils.ParseParameter(statusString), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) || value == DALI_MASK)
                return DaliStatusCode.NOT_AVAILABLE;
            return (DaliStatusCode)(value & 0x03);
        }

        /// <summary>
        /// The status of an IGETCFG status answer ("P1[status]"): its error and active bits.
        /// </summary>
        public static DaliInstanceStatusCode ParseInstanceStatusString(string statusString)
        {
            int value;
            if (!int.TryParse(TypeUtils.ParseParameter(statusString), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value) || value == DALI_MASK)
                return DaliInstanceStatusCode.UNKNOWN;
            return (DaliInstanceStatusCode)(value & 0x03);
        }

        /// <summary>
        /// The type of a GETCFG device type answer ("TYPE[DALI device type]").
        /// </summary>
        public static DaliTypeEcg ParseTypeString(string typeString)
        {
            int value;
            if (!int.TryParse(TypeUtils.ParseParameter(typeString), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
                return DaliTypeEcg.UNKNOWN;
            return GetRealTypeFromIndex(value);
        }

        /// <summary>
        /// A percentage of light as a DALI arc level, on DALI's logarithmic curve.
        /// </summary>
        public static int PercentToArcLevel(double percent)
        {
            bool inverted = false;
            return (int)Math.Round(JalvirixMath.ApplyLogarithmicScale(percent, 0, 100, 0, DALI_MAX_LEVEL, ref inverted, false));
        }

        public static double ArcLevelToPercent(int arcLevel)
        {
            bool inverted = false;
            return Math.Round(JalvirixMath.ApplyLogarithmicScale(arcLevel, 0, 100, 0, DALI_MAX_LEVEL, ref inverted, true), 1);
        }

        #endregion Command strings

        #region Signals

        /// <summary>
        /// The signals of one ECG (its own and its fail signal) on a port.
        /// </summary>
        public static List<DaliObject> GetSignalsInUnit(int portIndex, List<DaliObject> objects, int ecgIndex)
        {
            return objects.Where(x => x.PortIndex == portIndex && x.EcgIndex == ecgIndex &&
                (x.Type == DaliSignalType.ECG || x.Type == DaliSignalType.ERROR)).ToList();
        }

        public static List<DaliObject> GetSignalsBinInput(int portIndex, List<DaliObject> objects, int biIndex)
        {
            return objects.Where(x => x.PortIndex == portIndex && x.BiIndex == biIndex && x.Type == DaliSignalType.BININPUTS).ToList();
        }

        public static List<DaliObject> GetSignalsInInstance(int portIndex, List<DaliObject> objects, int instanceIndex)
        {
            return objects.Where(x => x.PortIndex == portIndex && x.InstanceIndex == instanceIndex && x.Type == DaliSignalType.INSTANCE).ToList();
        }

        /// <summary>
        /// Tag of a signal in the tags and conversion tables of its ECG, binary input or instance:
        /// its signal index plus one.
        /// </summary>
        public static int GetSignalNodeNumber(int signalIndex)
        {
            return signalIndex + 1;
        }

        /// <summary>
        /// Index of the unit a signal belongs to: its ECG, group, binary input, instance or input
        /// device; 0 for the broadcast signals of the port.
        /// </summary>
        private static int GetUnitIndex(DaliObject daliObject)
        {
            switch (daliObject.Type)
            {
                case DaliSignalType.ECG:
                case DaliSignalType.ERROR: return daliObject.EcgIndex;
                case DaliSignalType.GROUP: return daliObject.GroupIndex;
                case DaliSignalType.BININPUTS: return daliObject.BiIndex;
                case DaliSignalType.INSTANCE: return daliObject.InstanceIndex;
                case DaliSignalType.INSTDEV: return daliObject.InputDeviceIndex;
                default: return 0;
            }
        }

        /// <summary>
        /// The ID the gateway knows a DALI signal by, a 15-bit number: the channel in bit 14, then
        /// a block for each kind of unit within the channel. An ECG (its signals and fail
        /// signal) takes 128 IDs from ECG index * 128, a group 128 from 8192 + group * 128, the
        /// broadcast signals 128 from 10240, a binary input 128 from 10368 + input * 128, an
        /// instance 2 from 10880 + instance * 2 and an input device 2 from 11392 + device * 2.
        /// Within 128 IDs, read signals (0 to 63) keep their index and write signals (128 to
        /// 191) take 64 to 127. For example the arc power level (128) of ECG 3 on channel B is
        /// 16384 + 384 + 64 = 16832.
        /// </summary>
        public static short ConstructDaliExternalID(DaliObject daliObject, int channelID)
        {
            int signal = daliObject.SignalIndex >= SIG_WRITE_FIRST ? 64 + ((daliObject.SignalIndex - SIG_WRITE_FIRST) & 0x3F) : daliObject.SignalIndex & 0x3F;
            int unit = GetUnitIndex(daliObject);
            int id;
            switch (daliObject.Type)
            {
                case DaliSignalType.ECG:
                case DaliSignalType.ERROR: id = (unit & 0x3F) * 128 + signal; break;
                case DaliSignalType.GROUP: id = 8192 + (unit & 0x0F) * 128 + signal; break;
                case DaliSignalType.BININPUTS: id = 10368 + (unit & 0x03) * 128 + signal; break;
                case DaliSignalType.INSTANCE: id = 10880 + (unit & 0xFF) * 2 + (signal & 0x01); break;
                case DaliSignalType.INSTDEV: id = 11392 + (unit & 0x3F) * 2 + (signal & 0x01); break;
                default: id = 10240 + signal; break;
            }
            return (short)(((channelID & 0x01) << 14) + id);
        }

        /// <summary>
        /// Reads a change of value "1DL:&lt;hex ID&gt;=&lt;value&gt;" of the gateway: id is the
        /// ConfigID of the enabled signal the ID names. False when the line cannot be read or no
        /// enabled signal has that ID.
        /// </summary>
        public static bool ParseCOV(string line, ref int id, ref double value, List<DaliObject> enabledObjects, List<DaliPort> ports)
        {
            try
            {
                string[] fields = line.Split('=');
                if (fields.Length != 2)
                    return false;
                int externalID = int.Parse(fields[0].Split(':').Last(), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                DaliObject daliObject = enabledObjects.Find(x => x.PortIndex >= 0 && x.PortIndex < ports.Count &&
                    ConstructDaliExternalID(x, ports[x.PortIndex].ChannelID) == externalID);
                if (daliObject == null)
                    return false;
                double parsed;
                if (!double.TryParse(fields[1].Split(';')[0], NumberStyles.Float, CultureInfo.InvariantCulture, out parsed))
                    return false;
                id = daliObject.ConfigID;
                value = parsed;
                return true;
            }
            catch (Exception e)
            {
                JalvirixLog.WriteError(line, e);
                return false;
            }
        }

        /// <summary>
        /// "&lt;8 hex digits ID&gt;=&lt;value&gt;", the write of a value to a DALI signal; empty
        /// when the value is not one the signal takes.
        /// </summary>
        public static string CreateSignalViewerLineNoPrefix(DaliObject daliObject, int channelID, string value)
        {
            float floatValue;
            float min, max;
            GetSignalRange(daliObject.SignalIndex, daliObject.Type, out min, out max);
            if (!TypeUtils.CheckFloat(value, out floatValue, min, max))
                return "";
            return ConstructDaliExternalID(daliObject, channelID).ToString("X").PadLeft(8, '0') + "=" + floatValue.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The values a signal takes, from GetSignalAllowedValues: a range "a to b", the listed
        /// codes, or a byte.
        /// </summary>
        private static void GetSignalRange(int signalIndex, DaliSignalType type, out float min, out float max)
        {
            string allowed = GetSignalAllowedValues(signalIndex, type);
            min = 0;
            max = 255;
            System.Text.RegularExpressions.Match range = System.Text.RegularExpressions.Regex.Match(allowed, @"(\d+) to (\d+)");
            if (range.Success)
            {
                min = allowed.Contains("0-Disabled") ? 0 : float.Parse(range.Groups[1].Value, CultureInfo.InvariantCulture);
                max = float.Parse(range.Groups[2].Value, CultureInfo.InvariantCulture);
                return;
            }
            List<float> codes = System.Text.RegularExpressions.Regex.Matches(allowed, @"[\[,;] ?(\d+)-").Cast<System.Text.RegularExpressions.Match>()
                .Select(x => float.Parse(x.Groups[1].Value, CultureInfo.InvariantCulture)).ToList();
            if (codes.Count > 0)
            {
                min = codes.Min();
                max = codes.Max();
            }
        }

        /// <summary>
        /// The values a DALI signal takes, as shown in the signal tooltips.
        /// </summary>
        public static string GetSignalAllowedValues(int signalIndex, DaliSignalType type)
        {
            switch (type)
            {
                case DaliSignalType.INSTANCE:
                    return signalIndex == 0 ? "[0-Vacant + No Mov, 1-Vacant + Mov, 2-Occupied + No Mov, 3-Occupied + Mov]" : "[0 to 65535 lux]";
                case DaliSignalType.BININPUTS:
                    return GetBinaryInputAllowedValues(signalIndex);
                case DaliSignalType.ERROR:
                    return "[0-OK, 1-Comm. Error or Ballast/Lamp Failure]";
            }

            switch (signalIndex)
            {
                case 0: return "[0-OK, 1-Comm. Error or Ballast/Lamp Failure]";
                case 1: return "[0-Update Finished, 1-Trigger Update]";
                case 2: return "[b7-PwrCycle, b6-MissShAdd, b5-ResetSt, b4-FadeRun, b3-BallLimErr, b2-LampPwrOn, b1-LampFail, b0-BallFail]";
                case 4: return "[0-Fluorescent, 1-Emergency, 2-Discharge, 3-Halogen, 4-Incandescent, 5-Digital signal, 6-LED, 7-Switching, 8-Colour Control]";
                case 10: return "[0 to 15]";
                case 11: return "[1 to 15]";
                case 12: return "[b7-FunctFail, b6-DurFail, b5-DurTestDelay, b4-FunctTestDelay, b3-EmLampFail, b2-BattFail, b1-BattDurFail, b0-CircFail]";
                case 13: return "[b7-HardSwOn, b6-HardInhibit, b5-DurTestProg, b4-FunctTestProg, b3-ExtdEmMode, b2-EmMode, b1-NormMode, b0-RestMode]";
                case 14: return "[b7-PhysicSel, b6-Ident, b5-DurTestPend, b4-FunctTestPend, b3-BattFull, b2-DurTestDone, b1-FunctTestDone, b0-InhibitMode]";
                case 16:
                case 17: return "[0 to 16384 hours]";
                case 18:
                case 153: return "[0-Disabled, 1 to 255 days]";
                case 19:
                case 154: return "[0-Disabled, 1 to 97 weeks]";
                case 20:
                case 151: return "[0 to 255 days]";
                case 21:
                case 152: return "[0 to 127.5 minutes]";
                case 22:
                case 27: return "[0 to 510 minutes]";
                case 23: return "[0 to 1016 hours]";
                case 28: return "[b7-RelightRestSup, b6-PhysicSelSup, b5-HardInSup, b4-AdjsEmLvl, b3-AutoTestCap, b2-SwitchMainCG, b1-MainCG, b0-IntegralEmCG]";
                case 29: return "[0 to 254 hours]";
                case 30: return "[b7-RefMeasurFail, b6-ThermLightLvl, b5-ThermShut, b4-CurrProtAct, b3-LoadInc, b2-LoadDec, b1-OpenC, b0-ShortC]";
                case 31: return "[b3-dcSuppPoss, b2-acSuppPoss, b1-LEDModInt, b0-LEDPowerSInt]";
                case 32:
                case 158: return "[0-Standard Logarithmic Dim Curve, 1-Linear Dim Curve]";
                case 33: return "[b3-HighCurrPulMod, b2-OutCurrContr, b1-AMModePoss, b0-PWMModePoss]";
                case 34: return "[b7-PhysicSelSupp, b6-LightLvlRedReq, b5-ThermShutReq, b4-CurrProtActReq, b3-LoadIncReq, b2-LoadDecReq, b1-OpenCQ, b0-ShortCQ]";
                case 35: return "[0-No, 1-Yes]";
                case 36: return "[0-Disabled, 1-Enabled]";
                case 37: return "[b4-NonLogDimCurveAct, b3-HighCurrPulModeAct, b2-OutCurrContr, b1-AMModeAct, b0-PWMModeAct]";
                case 38:
                case 39:
                case 159: return "[0 to 27]";
                case 129: return "[0-Off, 1-100 %]";
                case 130: return "[0-Step Down, 1-Step Up]";
                case 131: return "[1-Recall Min Level]";
                case 132: return "[1-Recall Max Level]";
                case 133:
                case 134:
                case 135:
                case 136:
                case SIG_ADD_GROUP:
                case SIG_REMOVE_GROUP: return "[0 to 15]";
                case 137: return "[1 to 15]";
                case 142: return "[1-Extinguish Lamp]";
                case 143: return "[1-Start Inhibit mode]";
                case 144: return "[1-Cancel Inhibit Mode]";
                case 145: return "[1-Start Function Test]";
                case 146: return "[1-Start Duration Test]";
                case 147: return "[1-Stop Function/Duration Test]";
                case 148: return "[1-Reset Function Flag]";
                case 149: return "[1-Reset Duration Flag]";
                case 150: return "[1-Lamp Emergency Time Reset]";
                case 156: return "[1-Trigger DALI Power Referencing]";
                case 157: return "[0-Disable, 1-Enable]";
                case 3:
                case 5:
                case 6:
                case 7:
                case 8:
                case 9:
                case 15:
                case 24:
                case 25:
                case 26:
                case 128:
                case 138:
                case 139:
                case 140:
                case 141:
                case 155: return "[0 to 100 %]";
                default: return "";
            }
        }

        /// <summary>
        /// Binary input signals: reads 0 to 3 and 6 to 11, their writes at 128 plus the same
        /// offset.
        /// </summary>
        private static string GetBinaryInputAllowedValues(int signalIndex)
        {
            switch (signalIndex >= SIG_WRITE_FIRST ? signalIndex - SIG_WRITE_FIRST : signalIndex)
            {
                case 0: return "[0-Internal]";
                case 1: return "[0-Level, 1-Scene]";
                case 2: return "[0 to 100 %]";
                case 3: return "[0 to 15]";
                case 6: return "[0-Step Up, 1-Step Down]";
                case 7: return "[0 to 65535 ms]";
                case 8: return "[0-Broadcast, 1-Group, 2-Short Address]";
                case 9: return "[0 to 15]";
                case 10: return "[0 to 63]";
                case 11: return "[0-Released, 1-Pressed]";
                default: return "";
            }
        }

        #endregion Signals
    }
}
