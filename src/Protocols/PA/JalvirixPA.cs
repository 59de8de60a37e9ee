using QuameTix.JalvirixUtils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace QuameTix.Protocols.PA
{
    /// <summary>
    /// Helpers of the Panasonic bus: the lines of its scans and the texts of the units tables.
    /// </summary>
    internal static class JalvirixPA
    {
        /// <summary>
        /// The outdoor units a deep scan goes through, as the scan command takes them: "1,2,5";
        /// "" when there are none, and then no scan starts.
        /// </summary>
        public static string GetOUArrayForScan(List<int> ouList)
        {
            return string.Join(",", ouList.Distinct().OrderBy(x => x));
        }

        /// <summary>
        /// Reads an indoor unit line of a scan,
        /// 1PA:CMD:BUSSCAN:LNK[0]:OU[1]:IU[2]:TYPE[0]:MS[1]:CC[5] (outdoor and indoor units
        /// 1-based, master 1, no central control address -1), into a new enabled unit at the end
        /// of the list. A line that does not read is logged and left out.
        /// </summary>
        public static bool ParseScannedIUUnit(string line, List<PAUnit> _scannedUnits)
        {
            try
            {
                string[] fields = line.Split(':');
                int type = Convert.ToInt32(TypeUtils.ParseParameter(fields[6]));
                _scannedUnits.Add(new PAUnit()
                {
                    idx = _scannedUnits.Count,
                    line = Convert.ToInt32(TypeUtils.ParseParameter(fields[3])),
                    outdoorUnit = Convert.ToInt32(TypeUtils.ParseParameter(fields[4])) - 1,
                    indoorUnit = Convert.ToInt32(TypeUtils.ParseParameter(fields[5])) - 1,
                    type = Enum.IsDefined(typeof(PAUnitType), type) ? (PAUnitType)type : PAUnitType.IU,
                    isMaster = TypeUtils.ParseParameter(fields[7]) == "1",
                    ccAddress = Convert.ToInt32(TypeUtils.ParseParameter(fields[8])),
                    enabled = true
                });
                return true;
            }
            catch (Exception)
            {
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseScannedIUUnit, line));
                return false;
            }
        }

        /// <summary>
        /// Reads an outdoor unit line of a scan, 1PA:CMD:OUBUSSCAN:LNK[0]:OU[5], adding its
        /// outdoor unit (1-based) to the list.
        /// </summary>
        public static bool ParseScannedOUUnit(string line, List<int> _scannedOUUnits)
        {
            int ou;
            string[] fields = line.Split(':');
            if (fields.Length < 5 || !int.TryParse(TypeUtils.ParseParameter(fields[4]), out ou))
            {
                JalvirixLog.WriteError(string.Format(Properties.Resources.error_parseScannedUnit, line));
                return false;
            }
            _scannedOUUnits.Add(ou);
            return true;
        }

        public static string GetTypeTextFromIndex(PAUnitType type)
        {
            return type.ToString();
        }

        public static string GetMasterSlaveText(bool isMaster)
        {
            return isMaster ? "Master" : "Slave";
        }

        public static string GetCCAddressText(int ccAddress)
        {
            return ccAddress < 0 ? "-" : ccAddress.ToString();
        }
    }
}
