using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using QuameTix.Forms.Controls;

namespace QuameTix.Protocols.BAC
{
    /// <summary>
    /// Shared BACnet helpers: object identifiers, object types and their texts, engineering units,
    /// the texts of the configuration files and the default objects of the BACnet windows.
    /// </summary>
    public static class JalvirixBACnet
    {
        #region Constants

        /// <summary>
        /// An object identifier holds the type in its upper 10 bits and the instance in the lower
        /// 22 bits.
        /// </summary>
        private const int INSTANCE_BITS = 22;
        private const int INSTANCE_MASK = 0x3FFFFF;
        public const int MAX_BAC_INSTANCE = 4194302;
        public const int MAX_BDT_ENTRY = 10;

        /// <summary>
        /// The object types a BACnet server signal and a BACnet client signal can have.
        /// </summary>
        private static readonly BacnetType[] SIGNAL_TYPES =
        {
            BacnetType.AI, BacnetType.AO, BacnetType.AV,
            BacnetType.BI, BacnetType.BO, BacnetType.BV,
            BacnetType.MI, BacnetType.MO, BacnetType.MV
        };

        #endregion

        #region Engineering units

        /// <summary>
        /// The BACnet engineering units, valued by their BACnet numbers.
        /// </summary>
        public enum TypeUnits
        {
            squareMeters = 0, squareFeet = 1, milliamperes = 2, amperes = 3, ohms = 4, volts = 5,
            kilovolts = 6, megavolts = 7, voltAmperes = 8, kilovoltAmperes = 9, megavoltAmperes = 10,
            voltAmperesReactive = 11, kilovoltAmperesReactive = 12, megavoltAmperesReactive = 13,
            degreesPhase = 14, powerFactor = 15, joules = 16, kilojoules = 17, wattHours = 18,
            kilowattHours = 19, btus = 20, therms = 21, tonHours = 22, joulesPerKilogramDryAir = 23,
            btusPerPoundDryAir = 24, cyclesPerHour = 25, cyclesPerMinute = 26, hertz = 27,
            gramsOfWaterPerKilogramDryAir = 28, percentRelativeHumidity = 29, millimeters = 30,
            meters = 31, inches = 32, feet = 33, wattsPerSquareFoot = 34, wattsPerSquareMeter = 35,
            lumens = 36, luxes = 37, footCandles = 38, kilograms = 39, poundsMass = 40, tons = 41,
            kilogramsPerSecond = 42, kilogramsPerMinute = 43, kilogramsPerHour = 44,
            poundsMassPerMinute = 45, poundsMassPerHour = 46, watts = 47, kilowatts = 48,
            megawatts = 49, btusPerHour = 50, horsepower = 51, tonsRefrigeration = 52, pascals = 53,
            kilopascals = 54, bars = 55, poundsForcePerSquareInch = 56, centimetersOfWater = 57,
            inchesOfWater = 58, millimetersOfMercury = 59, centimetersOfMercury = 60,
            inchesOfMercury = 61, degreesCelsius = 62, degreesKelvin = 63, degreesFahrenheit = 64,
            degreeDaysCelsius = 65, degreeDaysFahrenheit = 66, years = 67, months = 68, weeks = 69,
            days = 70, hours = 71, minutes = 72, seconds = 73, metersPerSecond = 74,
            kilometersPerHour = 75, feetPerSecond = 76, feetPerMinute = 77, milesPerHour = 78,
            cubicFeet = 79, cubicMeters = 80, imperialGallons = 81, liters = 82, usGallons = 83,
            cubicFeetPerMinute = 84, cubicMetersPerSecond = 85, imperialGallonsPerMinute = 86,
            litersPerSecond = 87, litersPerMinute = 88, usGallonsPerMinute = 89, degreesAngular = 90,
            degreesCelsiusPerHour = 91, degreesCelsiusPerMinute = 92, degreesFahrenheitPerHour = 93,
            degreesFahrenheitPerMinute = 94, noUnits = 95, partsPerMillion = 96,
            partsPerBillion = 97, percent = 98, percentPerSecond = 99, perMinute = 100,
            perSecond = 101, psiPerDegreeFahrenheit = 102, radians = 103,
            revolutionsPerMinute = 104, currency1 = 105, currency2 = 106, currency3 = 107,
            currency4 = 108, currency5 = 109, currency6 = 110, currency7 = 111, currency8 = 112,
            currency9 = 113, currency10 = 114, squareInches = 115, squareCentimeters = 116,
            btusPerPound = 117, centimeters = 118, poundsMassPerSecond = 119,
            deltaDegreesFahrenheit = 120, deltaDegreesKelvin = 121, kilohms = 122, megohms = 123,
            millivolts = 124, kilojoulesPerKilogram = 125, megajoules = 126,
            joulesPerDegreeKelvin = 127, joulesPerKilogramDegreeKelvin = 128, kilohertz = 129,
            megahertz = 130, perHour = 131, milliwatts = 132, hectopascals = 133, millibars = 134,
            cubicMetersPerHour = 135, litersPerHour = 136, kilowattHoursPerSquareMeter = 137,
            kilowattHoursPerSquareFoot = 138, megajoulesPerSquareMeter = 139,
            megajoulesPerSquareFoot = 140, wattsPerSquareMeterDegreeKelvin = 141,
            cubicFeetPerSecond = 142, percentObscurationPerFoot = 143,
            percentObscurationPerMeter = 144, milliohms = 145, megawattHours = 146, kiloBtus = 147,
            megaBtus = 148, kilojoulesPerKilogramDryAir = 149, megajoulesPerKilogramDryAir = 150,
            kilojoulesPerDegreeKelvin = 151, megajoulesPerDegreeKelvin = 152, newton = 153,
            gramsPerSecond = 154, gramsPerMinute = 155, tonsPerHour = 156, kiloBtusPerHour = 157,
            hundredthsSeconds = 158, milliseconds = 159, newtonMeters = 160,
            millimetersPerSecond = 161, millimetersPerMinute = 162, metersPerMinute = 163,
            metersPerHour = 164, cubicMetersPerMinute = 165, metersPerSecondPerSecond = 166,
            amperesPerMeter = 167, amperesPerSquareMeter = 168, ampereSquareMeters = 169,
            farads = 170, henrys = 171, ohmMeters = 172, siemens = 173, siemensPerMeter = 174,
            teslas = 175, voltsPerDegreeKelvin = 176, voltsPerMeter = 177, webers = 178,
            candelas = 179, candelasPerSquareMeter = 180, degreesKelvinPerHour = 181,
            degreesKelvinPerMinute = 182, jouleSeconds = 183, radiansPerSecond = 184,
            squareMetersPerNewton = 185, kilogramsPerCubicMeter = 186, newtonSeconds = 187,
            newtonsPerMeter = 188, wattsPerMeterPerDegreeKelvin = 189, microsiemens = 190,
            cubicFeetPerHour = 191, usGallonsPerHour = 192, kilometers = 193, micrometers = 194,
            grams = 195, milligrams = 196, milliliters = 197, millilitersPerSecond = 198,
            decibels = 199, decibelsMillivolt = 200, decibelsVolt = 201, millisiemens = 202,
            wattHoursReactive = 203, kilowattHoursReactive = 204, megawattHoursReactive = 205,
            millimetersOfWater = 206, perMille = 207, gramsPerGram = 208,
            kilogramsPerKilogram = 209, gramsPerKilogram = 210, milligramsPerGram = 211,
            milligramsPerKilogram = 212, gramsPerMilliliter = 213, gramsPerLiter = 214,
            milligramsPerLiter = 215, microgramsPerLiter = 216, gramsPerCubicMeter = 217,
            milligramsPerCubicMeter = 218, microgramsPerCubicMeter = 219,
            nanogramsPerCubicMeter = 220, gramsPerCubicCentimeter = 221, becquerels = 222,
            kilobecquerels = 223, megabecquerels = 224, gray = 225, milligray = 226,
            microgray = 227, sieverts = 228, millisieverts = 229, microsieverts = 230,
            microsievertsPerHour = 231, decibelsA = 232, nephelometricTurbidityUnit = 233, pH = 234,
            gramsPerSquareMeter = 235, minutesPerDegreeKelvin = 236,
            ohmMeterSquaredPerMeter = 237, ampereSeconds = 238, voltAmpereHours = 239,
            kilovoltAmpereHours = 240, megavoltAmpereHours = 241, voltAmpereHoursReactive = 242,
            kilovoltAmpereHoursReactive = 243, megavoltAmpereHoursReactive = 244,
            voltSquareHours = 245, ampereSquareHours = 246, joulePerHours = 247,
            cubicFeetPerDay = 248, cubicMetersPerDay = 249, wattHoursPerCubicMeter = 250,
            joulesPerCubicMeter = 251, molePercent = 252, pascalSeconds = 253,
            millionStandardCubicFeetPerMinute = 254
        }

        /// <summary>
        /// The text of a units index: "-" for no units set (-1), "unknown" for an index that is no
        /// BACnet unit.
        /// </summary>
        public static string GetUnitsDescriptionFromIndex(int index)
        {
            if (index == -1)
            {
                return "-";
            }
            if (!Enum.IsDefined(typeof(TypeUnits), index))
            {
                return "unknown";
            }
            return ((TypeUnits)index).ToString();
        }

        public static BACUnits GetUnitsFromIndex(int index)
        {
            return new BACUnits() { index = index, description = GetUnitsDescriptionFromIndex(index) };
        }

        /// <summary>
        /// The full text of a unit as the units lists show it: "62: degreesCelsius".
        /// </summary>
        public static string GetUnitsFullString(int index)
        {
            if (index == -1)
            {
                return "-";
            }
            return index.ToString() + ": " + GetUnitsDescriptionFromIndex(index);
        }

        /// <summary>
        /// The index of a full units text ("62: degreesCelsius"), of its number alone or of its
        /// name; -1 when the text names no unit.
        /// </summary>
        public static int GetIndexUnitsFromFull(string fullString)
        {
            if (fullString == null || fullString.Trim() == "-")
            {
                return -1;
            }
            int index;
            string number = fullString.Split(':')[0].Trim();
            if (int.TryParse(number, NumberStyles.Integer, CultureInfo.InvariantCulture, out index))
            {
                return Enum.IsDefined(typeof(TypeUnits), index) ? index : -1;
            }
            TypeUnits units;
            if (Enum.TryParse(fullString.Trim(), false, out units) && Enum.IsDefined(typeof(TypeUnits), units))
            {
                return (int)units;
            }
            return -1;
        }

        /// <summary>
        /// The unit of a full units text; its description is "unknown" when the text names no
        /// unit.
        /// </summary>
        public static BACUnits GetUnitsFromFullString(string fullString)
        {
            int index = GetIndexUnitsFromFull(fullString);
            // "-" or the index -1 (as the signals grid holds it and exports it) is no units.
            if (index == -1 && (fullString == null || (fullString.Trim() != "-" && fullString.Trim() != "-1")))
            {
                return new BACUnits() { index = -1, description = "unknown" };
            }
            return GetUnitsFromIndex(index);
        }

        /// <summary>
        /// The units of a V4 signals file ("62-degrees Celsius" or "62"), or defaultValue.
        /// </summary>
        public static int ParseBACUnitsFromV4(string text, int defaultValue)
        {
            int index;
            if (text != null && int.TryParse(text.Split('-')[0].Trim(), out index) && Enum.IsDefined(typeof(TypeUnits), index))
            {
                return index;
            }
            return defaultValue;
        }

        /// <summary>
        /// Fills a combo box cell with the full text of every unit.
        /// </summary>
        public static DataGridViewComboBoxCell PopulateUnitsComboBox(DataGridViewComboBoxCell cell)
        {
            cell.Items.Clear();
            foreach (int index in Enum.GetValues(typeof(TypeUnits)))
            {
                cell.Items.Add(GetUnitsFullString(index));
            }
            return cell;
        }


        /// <summary>
        /// The units of each group of the grouped units lists, in the order of the BACnet
        /// standard's groups.
        /// </summary>
        private static readonly Tuple<string, int[]>[] UNITS_GROUPS =
        {
            Tuple.Create("Acceleration", new[] { 166 }),
            Tuple.Create("Area", new[] { 0, 116, 1, 115 }),
            Tuple.Create("Currency", new[] { 105, 106, 107, 108, 109, 110, 111, 112, 113, 114 }),
            Tuple.Create("Electrical", new[] { 2, 3, 167, 168, 169, 199, 200, 201, 170, 171, 4, 237, 172, 145, 122, 123, 190, 202, 173, 174, 175, 5, 124, 6, 7, 8, 9, 10, 11, 12, 13, 176, 177, 14, 15, 178, 238, 239, 240, 241, 242, 243, 244, 245, 246 }),
            Tuple.Create("Energy", new[] { 16, 17, 125, 126, 18, 19, 146, 203, 204, 205, 20, 147, 148, 21, 22, 137, 138, 139, 140, 250, 251 }),
            Tuple.Create("Enthalpy", new[] { 23, 149, 150, 24, 117 }),
            Tuple.Create("Entropy", new[] { 127, 151, 152, 128 }),
            Tuple.Create("Force", new[] { 153 }),
            Tuple.Create("Frequency", new[] { 25, 26, 27, 129, 130, 131 }),
            Tuple.Create("Humidity", new[] { 28, 29 }),
            Tuple.Create("Length", new[] { 194, 30, 118, 31, 193, 32, 33 }),
            Tuple.Create("Light", new[] { 179, 180, 34, 35, 36, 37, 38 }),
            Tuple.Create("Mass", new[] { 196, 195, 39, 40, 41 }),
            Tuple.Create("Mass Flow", new[] { 154, 155, 42, 43, 44, 119, 45, 46, 156 }),
            Tuple.Create("Power", new[] { 132, 47, 48, 49, 50, 157, 51, 52, 247 }),
            Tuple.Create("Pressure", new[] { 53, 133, 54, 134, 55, 56, 57, 58, 206, 59, 60, 61 }),
            Tuple.Create("Temperature", new[] { 62, 63, 64, 65, 66, 120, 121 }),
            Tuple.Create("Time", new[] { 67, 68, 69, 70, 71, 72, 73, 158, 159 }),
            Tuple.Create("Torque", new[] { 160 }),
            Tuple.Create("Velocity", new[] { 161, 162, 163, 164, 74, 75, 76, 77, 78 }),
            Tuple.Create("Volume", new[] { 79, 80, 81, 197, 82, 83 }),
            Tuple.Create("Volumetric Flow", new[] { 142, 84, 191, 248, 254, 85, 165, 135, 249, 86, 198, 87, 88, 136, 89, 192 }),
            Tuple.Create("Other", new[] { 90, 91, 92, 93, 94, 95, 96, 97, 98, 99, 100, 101, 102, 103, 104, 141, 143, 144, 181, 182, 183, 184, 185, 186, 187, 188, 189, 207, 208, 209, 210, 211, 212, 213, 214, 215, 216, 217, 218, 219, 220, 221, 222, 223, 224, 225, 226, 227, 228, 229, 230, 231, 232, 233, 234, 235, 236, 252, 253 })
        };

        /// <summary>
        /// An item of the grouped units lists.
        /// </summary>
        public class UnitsItem
        {
            public string Group { get; set; }
            public string Text { get; set; }
            public int Value { get; set; }
        }

        /// <summary>
        /// Fills a grouped units cell: "-" (no units, -1) and every unit under its group. The cell
        /// value is the units index.
        /// </summary>
        public static GroupedComboBoxCell PopulateGroupedUnitsComboBox(GroupedComboBoxCell cell)
        {
            List<UnitsItem> items = new List<UnitsItem>() { new UnitsItem() { Group = "", Text = GetUnitsFullString(-1), Value = -1 } };
            foreach (Tuple<string, int[]> group in UNITS_GROUPS)
            {
                items.AddRange(group.Item2.Select(x => new UnitsItem() { Group = group.Item1, Text = GetUnitsFullString(x), Value = x }));
            }
            cell.DisplayMember = "Text";
            cell.ValueMember = "Value";
            cell.GroupMember = "Group";
            cell.DataSource = items;
            return cell;
        }
        #endregion

        #region Object identifiers

        public static int GetObjectID(BacnetType type, int instance)
        {
            return ((int)type << INSTANCE_BITS) + instance;
        }

        public static int GetTypeIndexFromObjectID(int objectID)
        {
            return (objectID >> INSTANCE_BITS) & 0x3FF;
        }

        public static BacnetType GetBACnetTypeFromObjectID(int objectID)
        {
            return (BacnetType)GetTypeIndexFromObjectID(objectID);
        }

        /// <summary>
        /// The instance part of any object identifier (not only a device's).
        /// </summary>
        public static int GetDeviceInstanceFromObjectID(int objectID)
        {
            return objectID & INSTANCE_MASK;
        }

        /// <summary>
        /// The text of an instance in the grids: "-" for no instance (-1).
        /// </summary>
        public static string GetInstanceString(int instance)
        {
            return instance == -1 ? "-" : instance.ToString();
        }

        /// <summary>
        /// The reverse of GetInstanceString.
        /// </summary>
        public static int ParseBacInstance(string text)
        {
            if (text == null || text.Trim() == "-")
            {
                return -1;
            }
            return Convert.ToInt32(text.Trim());
        }

        /// <summary>
        /// The instance of a V4 signals file; an empty or unreadable instance is -1 (none).
        /// </summary>
        public static int ParseBACInstanceFromV4(string text)
        {
            int instance;
            if (text != null && int.TryParse(text.Trim(), out instance))
            {
                return instance;
            }
            return -1;
        }

        /// <summary>
        /// bacInstance when it is given (not -1); otherwise the lowest instance from 0 up that no
        /// object of the same type uses.
        /// </summary>
        public static int GetNextBACInstance(int bacInstance, BacnetType type, List<BACNetSrvObject> objects)
        {
            if (bacInstance != -1)
            {
                return bacInstance;
            }
            return GetFirstFreeInstance(0, objects.Where(x => x.TypeIndex == type).Select(x => x.BacInstance));
        }

        public static int GetNextBACInstance(int start, List<NotificationClassObject> notificationClasses)
        {
            return GetFirstFreeInstance(start, notificationClasses.Select(x => x.BacInstance));
        }

        /// <summary>
        /// The lowest instance from start up that no calendar uses.
        /// </summary>
        public static int GetNextBACInstance(int start, List<BACCalendar> calendars)
        {
            return GetFirstFreeInstance(start, calendars.Select(x => x.BacInstance));
        }

        public static int GetNextBACInstance(int start, List<BacTrendLog> trendLogs)
        {
            return GetFirstFreeInstance(start, trendLogs.Select(x => x.BacInstance));
        }

        private static int GetFirstFreeInstance(int start, IEnumerable<int> usedInstances)
        {
            HashSet<int> used = new HashSet<int>(usedInstances);
            int instance = Math.Max(start, 0);
            while (used.Contains(instance) && instance < MAX_BAC_INSTANCE)
            {
                instance++;
            }
            return instance;
        }

        /// <summary>
        /// The ObjIds child "Id" of a schedule or trend log node.
        /// </summary>
        public static XmlNode CreateObjectIdsNode(int objectID, XmlDocument xDoc)
        {
            XmlElement idNode = xDoc.CreateElement("Id");
            idNode.InnerText = objectID.ToString();
            return idNode;
        }

        #endregion

        #region Object types

        /// <summary>
        /// The short name of a type ("AI"), or null for a type the program does not handle.
        /// </summary>
        public static string GetStringFromBacType(BacnetType type)
        {
            switch (type)
            {
                case BacnetType.AI: return "AI";
                case BacnetType.AO: return "AO";
                case BacnetType.AV: return "AV";
                case BacnetType.BI: return "BI";
                case BacnetType.BO: return "BO";
                case BacnetType.BV: return "BV";
                case BacnetType.CAL: return "CAL";
                case BacnetType.DEV: return "DEV";
                case BacnetType.LOOP: return "LOOP";
                case BacnetType.MI: return "MI";
                case BacnetType.MO: return "MO";
                case BacnetType.NC: return "NC";
                case BacnetType.SCH: return "SCH";
                case BacnetType.MV: return "MV";
                case BacnetType.TL_S: return "TL";
                case BacnetType.ACCUM: return "ACC";
                case BacnetType.TL_M: return "TLM";
                default: return null;
            }
        }

        /// <summary>
        /// The text of a type in the type combo boxes: "0: AI".
        /// </summary>
        public static string ParseBacTypeString(BacnetType type)
        {
            return ((int)type).ToString() + ": " + GetStringFromBacType(type);
        }

        /// <summary>
        /// The type number of a type text ("0: AI" or "0"); -1 when it has none.
        /// </summary>
        public static int ParseBacType(string text)
        {
            int type;
            if (text != null && int.TryParse(text.Split(':')[0].Trim(), out type))
            {
                return type;
            }
            return -1;
        }

        /// <summary>
        /// True when the text is a type text ("0: AI") or type number of a known type.
        /// </summary>
        public static bool ValidTypeFromString(string text, out BacnetType? type)
        {
            int value = ParseBacType(text);
            type = null;
            if (value < 0 || GetStringFromBacType((BacnetType)value) == null)
            {
                return false;
            }
            if (text.Contains(":") && text.Trim() != ParseBacTypeString((BacnetType)value))
            {
                return false;
            }
            type = (BacnetType)value;
            return true;
        }

        /// <summary>
        /// The type of a V4 signals file ("0-AI" or "0"); the "999" of a general signal gives 999.
        /// </summary>
        public static BacnetType ParseBacTypeFromV4(string text)
        {
            return (BacnetType)Convert.ToInt32(text.Split('-')[0].Trim());
        }

        /// <summary>
        /// Fills a type combo box cell with the given types, or the signal types.
        /// </summary>
        public static DataGridViewComboBoxCell PopulateTypesComboBox(DataGridViewComboBoxCell cell, bool client = false, List<BacnetType> types = null)
        {
            cell.Items.Clear();
            foreach (BacnetType type in types ?? SIGNAL_TYPES.ToList())
            {
                if (client ? TypeSupportedBACnetClient(type) : TypeSupportedBACnetServer(type))
                {
                    cell.Items.Add(ParseBacTypeString(type));
                }
            }
            return cell;
        }

        public static bool TypeSupportedBACnetServer(BacnetType type)
        {
            return SIGNAL_TYPES.Contains(type);
        }

        public static bool TypeSupportedBACnetClient(BacnetType type)
        {
            return SIGNAL_TYPES.Contains(type);
        }

        public static bool TypeIsAnalog(BacnetType type)
        {
            return type == BacnetType.AI || type == BacnetType.AO || type == BacnetType.AV;
        }

        public static bool TypeIsBinary(BacnetType type)
        {
            return type == BacnetType.BI || type == BacnetType.BO || type == BacnetType.BV;
        }

        public static bool TypeIsMultistate(BacnetType type)
        {
            return type == BacnetType.MI || type == BacnetType.MO || type == BacnetType.MV;
        }

        public static bool TypeIsInput(BacnetType type)
        {
            return type == BacnetType.AI || type == BacnetType.BI || type == BacnetType.MI;
        }

        public static bool TypeIsOutput(BacnetType type)
        {
            return type == BacnetType.AO || type == BacnetType.BO || type == BacnetType.MO;
        }

        public static bool TypeIsValue(BacnetType type)
        {
            return type == BacnetType.AV || type == BacnetType.BV || type == BacnetType.MV;
        }


        public static bool ObjectIsAnalog(BACNetSrvObject obj) { return TypeIsAnalog(obj.TypeIndex); }
        public static bool ObjectIsBinary(BACNetSrvObject obj) { return TypeIsBinary(obj.TypeIndex); }
        public static bool ObjectIsMultistate(BACNetSrvObject obj) { return TypeIsMultistate(obj.TypeIndex); }
        public static bool ObjectIsInput(BACNetSrvObject obj) { return TypeIsInput(obj.TypeIndex); }
        public static bool ObjectIsOutput(BACNetSrvObject obj) { return TypeIsOutput(obj.TypeIndex); }
        public static bool ObjectIsValue(BACNetSrvObject obj) { return TypeIsValue(obj.TypeIndex); }

        public static bool ObjectIsAnalog(BACNetClientObject obj) { return TypeIsAnalog(obj.Type); }
        public static bool ObjectIsBinary(BACNetClientObject obj) { return TypeIsBinary(obj.Type); }
        public static bool ObjectIsMultistate(BACNetClientObject obj) { return TypeIsMultistate(obj.Type); }
        public static bool ObjectIsInput(BACNetClientObject obj) { return TypeIsInput(obj.Type); }
        public static bool ObjectIsOutput(BACNetClientObject obj) { return TypeIsOutput(obj.Type); }
        public static bool ObjectIsValue(BACNetClientObject obj) { return TypeIsValue(obj.Type); }


        /// <summary>
        /// The gateway's line that writes a value to a server object: "OOOOOOOO=value;priority",
        /// the object identifier in 8 hexadecimal digits. Empty when there is no object or the value
        /// does not suit it (a number; 0 or 1 for a binary, a state from 1 for a multistate).
        /// </summary>
        public static string CreateSignalViewerLineNoPrefix(BACNetSrvObject obj, string value, string priority)
        {
            if (obj == null || !ValueSuitsType(obj.TypeIndex, value))
            {
                return "";
            }
            return obj.ObjectID.ToString("X").PadLeft(8, '0') + "=" + GetValueText(value) + GetPriorityText(priority);
        }

        /// <summary>
        /// The gateway's line that writes a value to a client object, named by its position among
        /// the enabled objects in 8 hexadecimal digits.
        /// </summary>
        public static string CreateSignalViewerLineNoPrefix(BACNetClientObject obj, int enabledIndex, string value, string priority)
        {
            if (obj == null || enabledIndex < 0 || !ValueSuitsType(obj.Type, value))
            {
                return "";
            }
            return enabledIndex.ToString("X").PadLeft(8, '0') + "=" + GetValueText(value) + GetPriorityText(priority);
        }

        private static bool ValueSuitsType(BacnetType type, string value)
        {
            float number;
            if (value == null || !float.TryParse(GetValueText(value), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            {
                return false;
            }
            if (TypeIsBinary(type))
            {
                return number == 0 || number == 1;
            }
            if (TypeIsMultistate(type))
            {
                return number >= 1 && number == Math.Floor(number);
            }
            return true;
        }

        private static string GetValueText(string value)
        {
            return value.Trim().Replace(',', '.');
        }

        private static string GetPriorityText(string priority)
        {
            return string.IsNullOrEmpty(priority) ? "" : ";" + priority;
        }
        #endregion

        #region State texts

        /// <summary>
        /// The texts of a binary state table: state 0 (inactive) and state 1 (active).
        /// </summary>
        public static BinaryStatesConfigObject CreateBxStateText(int index, string inactiveText, string activeText, string name)
        {
            return new BinaryStatesConfigObject()
            {
                Index = index,
                InactiveText = inactiveText,
                ActiveText = activeText,
                Name = name
            };
        }

        /// <summary>
        /// A multistate text table of count states.
        /// </summary>
        public static MultiStatesConfigObject CreateMxStateText(int index, int count, string[] texts, string name)
        {
            return new MultiStatesConfigObject()
            {
                Index = index,
                ElementsCount = count,
                TextsList = texts.Take(count).ToList(),
                Name = name
            };
        }

        #endregion

        #region Notification classes

        /// <summary>
        /// Priorities are saved as "p0;p1;p2" (to-offnormal, to-fault, to-normal).
        /// </summary>
        public static int[] ParsePriorityFromString(string text)
        {
            return text.Split(';').Select(x => Convert.ToInt32(x.Trim())).ToArray();
        }

        /// <summary>
        /// The acknowledgement flags are saved as their integer bit mask.
        /// </summary>
        public static int ParseAckRequiredFromString(string text)
        {
            return Convert.ToInt32(text.Trim());
        }

        /// <summary>
        /// The valid days are saved as their integer bit mask.
        /// </summary>
        public static int ParseValidDaysFromString(string text)
        {
            return Convert.ToInt32(text.Trim());
        }

        /// <summary>
        /// Reads a "1;3;5" list of state values; an empty text is an empty list. False when a value
        /// is no whole number.
        /// </summary>
        public static bool ParseAlarmValuesFromString(string text, out List<int> values)
        {
            values = new List<int>();
            if (string.IsNullOrWhiteSpace(text))
            {
                return true;
            }
            foreach (string part in text.Split(';'))
            {
                int value;
                if (!int.TryParse(part.Trim(), out value))
                {
                    values = null;
                    return false;
                }
                values.Add(value);
            }
            return true;
        }


        /// <summary>
        /// A new recipient of a notification class: every day, all day, every transition, to a
        /// device; its name is the first "Destination_N" that the class does not hold yet.
        /// </summary>
        public static BacNetDestination CreateDefaultBACDestination(List<BacNetDestination> destinations)
        {
            int number = destinations.Count;
            while (destinations.Exists(x => x.Name == "Destination_" + number))
            {
                number++;
            }
            return new BacNetDestination()
            {
                Name = "Destination_" + number,
                ValidDays = 127,
                FromTime = DateTime.Today,
                ToTime = DateTime.Today.AddHours(23).AddMinutes(59).AddSeconds(59),
                Transitions = 7,
                IssueConfirmedNotifications = false,
                RecipientType = BacRecipientType.DEVICE,
                RecipientInstance = 0,
                RecipientNetworkNumber = 0,
                RecipientAddressMSTP = 0,
                RecipientAddressIP = "192.168.1.1",
                RecipientAddressPort = 47808,
                RecipientOtherAddress = new byte[] { 255 },
                IsBroadcast = false,
                IsGlobalBroadcast = false
            };
        }
        #endregion

        #region Calendars and schedules

        /// <summary>
        /// Reads a date entry saved with BacnetDateEntry.ToDefString ("day/month/year/weekday"
        /// codes).
        /// </summary>
        public static BacnetDateEntry GetDateEntryFromString(string text)
        {
            string[] parts = text.Split('/');
            return new BacnetDateEntry()
            {
                Day = Convert.ToInt32(parts[0]),
                Month = Convert.ToInt32(parts[1]),
                Year = Convert.ToInt32(parts[2]),
                WeekDay = Convert.ToInt32(parts[3])
            };
        }

        #endregion

        #region Broadcast distribution table

        /// <summary>
        /// Reads the BDT block of a configuration: 10 bytes an entry, IP (4), port (2, big-endian)
        /// and mask (4). An all-zero entry is a disabled one; the first entry is the device's own.
        /// </summary>
        public static List<BacBDTObject> ExtractBDTInfoFromXBL(byte[] rawContent)
        {
            List<BacBDTObject> table = new List<BacBDTObject>();
            for (int offset = 0; offset + 10 <= rawContent.Length; offset += 10)
            {
                BacBDTObject entry = new BacBDTObject();
                entry.FixedBDT = offset == 0;
                entry.Enabled = rawContent.Skip(offset).Take(10).Any(x => x != 0);
                entry.Ip = new IPAddress(rawContent.Skip(offset).Take(4).ToArray()).ToString();
                entry.Port = (rawContent[offset + 4] << 8) + rawContent[offset + 5];
                entry.Mask = new IPAddress(rawContent.Skip(offset + 6).Take(4).ToArray()).ToString();
                entry.Description = "";
                table.Add(entry);
            }
            return table;
        }

        /// <summary>
        /// Checks an edit of the BDT grid (0 enabled, 1 IP, 2 port, 3 mask, 4 description). A row
        /// is enabled only once IP, port and mask are filled; the IP and mask of an enabled row
        /// must be IPv4 addresses and its port a UDP port.
        /// </summary>
        public static void ValidateCellsBBMD(int column, bool rowEnabled, bool enabling, string value, bool rowFilled, out bool cancel, out string errors)
        {
            cancel = false;
            errors = "";
            switch (column)
            {
                case 0:
                    if (enabling && !rowFilled)
                    {
                        errors = "Fill in the IP, port and mask of the entry before enabling it";
                    }
                    break;
                case 1:
                case 3:
                    if ((rowEnabled || value != "") && !IsIPv4(value))
                    {
                        errors = column == 1 ? "Invalid IP address" : "Invalid mask";
                    }
                    break;
                case 2:
                    ushort port;
                    if ((rowEnabled || value != "") && !ushort.TryParse(value, out port))
                    {
                        errors = "Invalid port";
                    }
                    break;
            }
            cancel = errors != "";
        }

        private static bool IsIPv4(string value)
        {
            IPAddress address;
            return value != null && value.Split('.').Length == 4 && IPAddress.TryParse(value, out address);
        }

        #endregion

        #region Discovery

        /// <summary>
        /// A new field device with the default settings. Its Index is -1 until it is placed in a
        /// list; with the project's devices, its name and instance are ones that none of them has.
        /// </summary>
        public static BACnetDevice CreateDefaultDevice(List<BACnetDevice> devices = null)
        {
            List<BACnetDevice> others = devices ?? new List<BACnetDevice>();
            return new BACnetDevice()
            {
                Index = -1,
                Name = GetFirstFreeScannedDeviceName("Device", others),
                Enabled = true,
                ReadType = 0,
                WritePriority = 16,
                LifeTimeCOV = 300,
                KeepAliveCOV = 1,
                TimeInterFrame = 0,
                RecipientType = BacRecipientType.DEVICE,
                RecipientInstance = GetFirstFreeInstance(0, others.Select(x => x.RecipientInstance)),
                RecipientNetworkNumber = 0,
                RecipientAddressIP = "192.168.1.1",
                RecipientAddressPort = 47808,
                RecipientAddressMSTP = 0,
                RecipientOtherAddress = new byte[] { 255 }
            };
        }

        /// <summary>
        /// The name itself when no device has it, else the name with the first free "_N".
        /// </summary>
        public static string GetFirstFreeScannedDeviceName(string name, List<BACnetDevice> devices)
        {
            if (devices == null || !devices.Exists(x => x.Name == name))
            {
                return name;
            }
            int number = 1;
            while (devices.Exists(x => x.Name == name + "_" + number))
            {
                number++;
            }
            return name + "_" + number;
        }

        /// <summary>
        /// True when the list holds a device with the same instance behind the same address.
        /// </summary>
        public static bool IsDeviceContained(List<BACnetScannedDevice> devices, BACnetScannedDevice device)
        {
            return devices.Exists(x => x.DevInstance == device.DevInstance && x.MacAddress == device.MacAddress && x.NetNumber == device.NetNumber);
        }

        /// <summary>
        /// The read type of a V4 project's device ("Lectura"): its number, polling when absent.
        /// </summary>
        public static BacDeviceReadType ParseReadTypeV4(string text)
        {
            int value;
            int.TryParse(text, out value);
            return (BacDeviceReadType)value;
        }

        /// <summary>
        /// The scan settings a discovery starts with: the defaults of the advanced discovery
        /// window, within the limits of its fields (MS/TP slaves have MAC addresses 128 to 254).
        /// </summary>
        public static BACNetExplorerConfig InitDefaultExplorerConfig()
        {
            return new BACNetExplorerConfig()
            {
                mode = BacnetExplorerMode.IP,
                Iterations = 1,
                IpStartInstance = 0,
                IpEndInstance = MAX_BAC_INSTANCE,
                IpStep = 65536,
                IpTout = 200,
                IpScanMSTPSlaves = false,
                IpMSTPnetNumber = 1,
                IpSlavesStartMAC = 128,
                IpSlavesEndMAC = 254,
                IpSlavesTout = 400,
                MstpStartInstance = 0,
                MstpEndInstance = MAX_BAC_INSTANCE,
                MstpStep = 65536,
                MstpTout = 400,
                MstpEnableSlaves = false,
                MstpSlavesStartMAC = 128,
                MstpSlavesEndMAC = 254,
                MstpSlavesTout = 400
            };
        }

        public static string GetExplorerModeString(BacnetExplorerMode mode)
        {
            return mode == BacnetExplorerMode.MSTP ? "MS/TP" : "IP";
        }

        #endregion

        #region Meter templates

        /// <summary>
        /// The BACnet units of an M-Bus register's unit text, and the power of ten (exponent) and
        /// factor (weight) that turn the register's value into them; an unknown text is noUnits.
        /// </summary>
        public static int GetUnitsFromRegister(string units, out float exponent, out float weight)
        {
            exponent = 0;
            weight = 1;
            switch (units)
            {
                case "A": return (int)TypeUnits.amperes;
                case "V": return (int)TypeUnits.volts;
                case "J": return (int)TypeUnits.joules;
                case "kJ": return (int)TypeUnits.kilojoules;
                case "MJ": return (int)TypeUnits.megajoules;
                case "GJ": exponent = 3; return (int)TypeUnits.megajoules;
                case "Wh": return (int)TypeUnits.wattHours;
                case "kWh": return (int)TypeUnits.kilowattHours;
                case "MWh": return (int)TypeUnits.megawattHours;
                case "kg": return (int)TypeUnits.kilograms;
                case "kg/h": return (int)TypeUnits.kilogramsPerHour;
                case "W": return (int)TypeUnits.watts;
                case "kW": return (int)TypeUnits.kilowatts;
                case "MW": return (int)TypeUnits.megawatts;
                case "BAR": return (int)TypeUnits.bars;
                case "C": return (int)TypeUnits.degreesCelsius;
                case "K": return (int)TypeUnits.degreesKelvin;
                case "F": return (int)TypeUnits.degreesFahrenheit;
                case "d": return (int)TypeUnits.days;
                case "h": return (int)TypeUnits.hours;
                case "min": return (int)TypeUnits.minutes;
                case "s": return (int)TypeUnits.seconds;
                case "FEET3": return (int)TypeUnits.cubicFeet;
                case "m3": return (int)TypeUnits.cubicMeters;
                case "ml": return (int)TypeUnits.milliliters;
                case "l": return (int)TypeUnits.liters;
                case "American GALOON": return (int)TypeUnits.usGallons;
                case "m3/s": return (int)TypeUnits.cubicMetersPerSecond;
                case "m3/min": return (int)TypeUnits.cubicMetersPerMinute;
                case "m3/h": return (int)TypeUnits.cubicMetersPerHour;
                case "ml/h": exponent = -3; return (int)TypeUnits.litersPerHour;
                case "l/h": return (int)TypeUnits.litersPerHour;
                case "American GALOON/min": return (int)TypeUnits.usGallonsPerMinute;
                case "American GALOON/h": return (int)TypeUnits.usGallonsPerHour;
                case "J/h": return (int)TypeUnits.joulePerHours;
                case "kJ/h": exponent = 3; return (int)TypeUnits.joulePerHours;
                case "MJ/h": exponent = 6; return (int)TypeUnits.joulePerHours;
                case "GJ/h": exponent = 9; return (int)TypeUnits.joulePerHours;
                default: return (int)TypeUnits.noUnits;
            }
        }

        /// <summary>
        /// True, with its index, when the list holds a table of the same texts.
        /// </summary>
        public static bool LUTContained(BinaryStatesConfigObject table, List<BinaryStatesConfigObject> tables, out int index)
        {
            index = tables.FindIndex(x => x.ActiveText == table.ActiveText && x.InactiveText == table.InactiveText);
            return index != -1;
        }

        public static bool LUTContained(MultiStatesConfigObject table, List<MultiStatesConfigObject> tables, out int index)
        {
            index = tables.FindIndex(x => x.ElementsCount == table.ElementsCount && (x.TextsList ?? new List<string>()).SequenceEqual(table.TextsList ?? new List<string>()));
            return index != -1;
        }

        public static bool LUTContained(BACnetMAPState table, List<BACnetMAPState> tables, out int index)
        {
            index = tables.FindIndex(x => x.numberOfElements == table.numberOfElements && x.defaultState == table.defaultState
                && (x.values ?? new List<int>()).SequenceEqual(table.values ?? new List<int>()));
            return index != -1;
        }

        /// <summary>
        /// Points the objects that use the state table oldIndex (a binary table when isBinary, a
        /// map table when isMap, else a multistate table) at newIndex. An object is changed once:
        /// changedObjects keeps the ConfigIDs already changed, across the calls of one merge.
        /// </summary>
        public static void UpdateStateIndexObject(int oldIndex, int newIndex, List<BACNetSrvObject> objects, List<int> changedObjects, bool isBinary, bool isMap)
        {
            foreach (BACNetSrvObject obj in objects)
            {
                if (changedObjects.Contains(obj.ConfigID))
                    continue;
                if (isMap && obj.MapIndex == oldIndex)
                {
                    obj.MapIndex = newIndex;
                    changedObjects.Add(obj.ConfigID);
                }
                else if (!isMap && obj.LutIndex == oldIndex && (isBinary ? ObjectIsBinary(obj) : ObjectIsMultistate(obj)))
                {
                    obj.LutIndex = newIndex;
                    changedObjects.Add(obj.ConfigID);
                }
            }
        }

        /// <summary>
        /// Points the objects that use the filter (isFilter) or operation oldIndex at newIndex;
        /// changedObjects as in UpdateStateIndexObject.
        /// </summary>
        public static void UpdateConversionIdxObjects(int oldIndex, int newIndex, List<BACNetSrvObject> objects, List<int> changedObjects, bool isFilter)
        {
            foreach (BACNetSrvObject obj in objects)
            {
                if (changedObjects.Contains(obj.ConfigID))
                    continue;
                List<ConversionId> ids = isFilter ? obj.FilterIDs : obj.OperationIDs;
                for (int j = 0; j < ids.Count; j++)
                {
                    if (ids[j].ConversionIndex == oldIndex)
                    {
                        ids[j] = new ConversionId() { ConversionIndex = (short)newIndex, IsInverted = ids[j].IsInverted };
                        changedObjects.Add(obj.ConfigID);
                    }
                }
            }
        }

        #endregion
    }
}
