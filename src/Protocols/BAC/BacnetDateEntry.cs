/*
 * Stores a date pattern as day, month, year and weekday numbers, where special values stand for
 * wildcards and keywords, and converts it to and from a slash-separated text form. The string
 * constructor parses that text. ToDateTimeString writes it back in the same layout, and
 * ToDefString writes the raw numbers. The two private helpers map weekday names to 1 to 7 and
 * back.
 */
using System;

using QuameTix;

namespace QuameTix.Protocols.BAC
{
    public class BacnetDateEntry
    {
        #region Variables
        private int _year;
        private int _month;
        private int _day;
        private int _weekDay;
        #endregion

        #region Constructors
        public int Year { get => _year; set => _year = value; }
        public int Month { get => _month; set => _month = value; }
        public int Day { get => _day; set => _day = value; }
        public int WeekDay { get => _weekDay; set => _weekDay = value; }

        /// <summary>
        /// Takes the current date; DayOfWeek's enum name matches the names in ConvertWeekdayToInt,
        /// so a Wednesday gives 3.
        /// </summary>
        public BacnetDateEntry()
        {
            _year = DateTime.Now.Year;
            _month = DateTime.Now.Month;
            _day = DateTime.Now.Day;
            _weekDay = ConvertWeekdayToInt(DateTime.Now.DayOfWeek.ToString());
        }
        /// <summary>
        /// WeekDay is not set here and keeps 0, which ToDateTimeString prints as "*" and
        /// ToDefString as 0.
        /// </summary>
        public BacnetDateEntry(DateTime thisDate)
        {
            _year = thisDate.Year;
            _month = thisDate.Month;
            _day = thisDate.Day;
        }
        public BacnetDateEntry(string thisDate)
        {
            string[] datePart = thisDate.Split('/');

            switch (datePart[0])
            {
                case "*":
                    _day = 255;
                    break;
                case "Last Day":
                    _day = 32;
                    break;
                default:
                    _day = Convert.ToInt32(datePart[0]);
                    break;
            }

            // Months 13 and 14 hold the Odd and Even keywords, outside the real range 1 to 12.
            switch (datePart[1])
            {
                case "*":
                    _month = 255;
                    break;
                case "Odd":
                    _month = 13;
                    break;
                case "Even":
                    _month = 14;
                    break;
                default:
                    _month = Convert.ToInt32(datePart[1]);
                    break;
            }

            switch (datePart[2])
            {
                case "*":
                    _year = 255;
                    break;
                default:
                    _year = Convert.ToInt32(datePart[2]);
                    break;
            }

            switch (datePart[3])
            {
                case "*":
                    _weekDay = 255;
                    break;
                default:
                    // An unknown weekday name maps to 255, the same value as "*".
                    _weekDay = ConvertWeekdayToInt(datePart[3]);
                    break;
            }
        }
        #endregion

        #region Other functions
        internal string ToDateTimeString()
        {
            string retString = "";

            switch (_day)
            {
                case 32:
                    retString += "Last Day/";
                    break;
                case 255:
                    retString += "*/";
                    break;
                default:
                    retString += _day.ToString() + "/";
                    break;
            }

            switch (_month)
            {
                case 13:
                    retString += "Odd/";
                    break;
                case 14:
                    retString += "Even/";
                    break;
                case 255:
                    retString += "*/";
                    break;
                default:
                    retString += _month.ToString() + "/";
                    break;
            }

            if (_year == 255)
            {
                retString += "*/";
            }
            else
            {
                retString += _year.ToString() + "/";
            }

            if (_weekDay == 255)
            {
                retString += "*";
            }
            else
            {
                retString += ConvertIntToWeekday(_weekDay);
            }

            return retString;
        }

        internal string ToDefString()
        {
            // No keyword mapping is applied, so the same entry gives "7/14/255/1".
            return "" + _day.ToString() + "/" + _month.ToString() + "/" + _year.ToString() + "/" + _weekDay.ToString();
        }
        
        /// <summary>
        /// Anything outside 1 to 7, including 0 and 255, is printed as "*".
        /// </summary>
        private string ConvertIntToWeekday(int weekIndex)
        {
            switch (weekIndex)
            {
                case 1:
                    return "Monday";

                case 2:
                    return "Tuesday";

                case 3:
                    return "Wednesday";

                case 4:
                    return "Thursday";

                case 5:
                    return "Friday";

                case 6:
                    return "Saturday";

                case 7:
                    return "Sunday";

                default:
                    return "*";
            }
        }
        private int ConvertWeekdayToInt(string weekDay)
        {
            switch (weekDay)
            {
                case "Monday":
                    return 1;

                case "Tuesday":
                    return 2;

                case "Wednesday":
                    return 3;

                case "Thursday":
                    return 4;

                case "Friday":
                    return 5;

                case "Saturday":
                    return 6;

                case "Sunday":
                    return 7;

                default:
                    return 255;
            }
        }
        #endregion
    }
}
