/*
 * Converts between numeric month, weekday and week-of-month codes and the text shown for them,
 * using the current culture's names, with 255 paired with "*" in both directions. Weekdays run 1
 * to 7, where 7 stands for the culture's day at index 0, so GetDayName and GetWeekDayIndex map
 * back and forth.
 */
using System;
using System.Globalization;

namespace QuameTix {
	static class JalvirixCalendar {
		public static string GetMonthName(int month) {
			if (month == 255)
				return "*";
			else
				return CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(month);        
		}

		/// <summary>
		/// Index 13 or 14 is returned as is without reading monthName; any other name must equal a
		/// full month name of the current culture, or ParseExact throws.
		/// </summary>
		public static int GetMonthIndex(string monthName, int index) {
			if (monthName == "*")
				return 255;
			else if (index == 13)
				return 13;
			else if (index == 14)
				return 14;
			else
				return DateTime.ParseExact(monthName, "MMMM", CultureInfo.CurrentCulture).Month;
		}

		public static string GetDayName(int weekDay) {
			if (weekDay == 255)
				return "*";
			else
				return CultureInfo.CurrentCulture.DateTimeFormat.DayNames[(weekDay == 7) ? 0 : weekDay];        
		}

		public static int GetWeekDayIndex(string weekDayName) {
			if (weekDayName == "*")
				return 255;
			else {
				string[] weekDays = CultureInfo.CurrentCulture.DateTimeFormat.DayNames;
				for (int i = 1; i < weekDays.Length; i++)
					if (weekDays[i] == weekDayName)
						return i;

				// Checked after the loop so that the index-0 day gives 7 rather than 0; a name
				// that matches no day gives 255, the same code as "*".
				if (weekDays[0] == weekDayName)
					return 7;
				else
					return 255;
			}
		}

		internal static int GetWeekMonthIndex(string text) {
			if (text == "*")
				return 255;
			else if (text.StartsWith("6"))
				return 6;
			else
				return Convert.ToInt32(text);
		}
	}
}
