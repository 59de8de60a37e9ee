/*
 * Defines plain data shapes for update checks: replies that wrap a software or firmware
 * description, and a firmware request carrying a compatibility id and an application name. All
 * members are public fields with no logic, and every reply value, dates and versions included, is
 * a string.
 */
namespace QuameTix
{
    public class ServerFwResult
    {
        public FirmwareResult firmware;
    }

    public class ServerSwResult
    {
        public SoftwareResult software;
    }

    public class SoftwareResult
    {
        public string title;
        public string type;
        public string version;
        public string url;
        public string changelog;
    }

    public class FirmwareResult
    {
        public string compatibility_id;
        public string app_name;
        public string version;
        public string file_name;
        public string file_path;
        public string last_updated;
        public string changelog;
    }

    /// <summary>
    /// Body of a firmware check: its field name matches the "firmware" member the server reads.
    /// </summary>
    public class JalvirixServerRequest
    {
        public FirmwareRequest firmware;
    }

    public class FirmwareRequest
    {
        public int compatibility_id;
        public string app_name;
    }
}
