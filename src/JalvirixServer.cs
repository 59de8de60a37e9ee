/*
 * Queries the update server for the latest firmware and software releases and lets the user
 * download new firmware. The static getters POST to the server and report HTTP failures as a
 * ServerError through an out parameter. On success they read the HTTP status by reflection on
 * WebClient's non-public response field, then deserialize the body with Json.NET through
 * TryParseJsonString. DownloadFirmwareIfNeed builds on GetFirmwareLastVersion and
 * CheckServerVersion and raises FirmwareAvailable when the server's official version is newer.
 * DownloadFirmwareFromServer shows a download dialog and records the resulting file in OutputFile.
 */
using QuameTix.Common.Exceptions;
using QuameTix.Enums;
using QuameTix.Properties;
using MetroFramework;
using Newtonsoft.Json;
using System;
using System.Configuration;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Application = System.Windows.Forms.Application;

namespace QuameTix
{
    /// <summary>
    /// Handles the interactions with the update server:
    ///
    /// - Checking for firmware updates (Via FW_URL API)
    /// - Checking for software updates
    /// - Downloading firmware files
    /// </summary>
    public class JalvirixServer
    {
        /// <summary>
        /// Raised by DownloadFirmwareIfNeed with the parsed server Version as sender, not this
        /// object, and the server's FirmwareResult in the event args.
        /// </summary>
        public event EventHandler<MyEventArgs> FirmwareAvailable;

        // API URL Endpoints
        private const string FW_URL = @"https://updates.example/v2/V6firmware";

        /// <summary>
        /// Name of the non-public field in which WebClient keeps its last response: m_WebResponse
        /// on the .NET Framework, _webResponse on Mono.
        /// </summary>
        internal static readonly string WebResponseField = Type.GetType("Mono.Runtime") != null ? "_webResponse" : "m_WebResponse";

        /// <summary>
        /// Set by DownloadFirmwareFromServer to the dialog's output path when the dialog closes
        /// with OK; left as it was on cancel or failure.
        /// </summary>
        public string OutputFile { get; set; }
        public bool CancelFWUpdate { get; set; }

        /// <summary>
        /// Check if FW Update is available for Protocol Gateway
        /// </summary>
        public static FirmwareResult GetFirmwareLastVersion(string appName, string compatibility_id, string userAgent, out ServerError error)
        {
            // Starts as NO_ERROR; each failure path below sets its own code before returning null.
            error = ServerError.NO_ERROR;

            var req = new JalvirixServerRequest();
            req.firmware = new FirmwareRequest();
            req.firmware.app_name = appName;
            // Int32.TryParse writes 0 when it fails, so a non-numeric id such as "abc" still
            // passes the check and sends 0; only a parsed negative number such as "-3" leaves
            // compatibility_id unset.
            Int32 result = -1;
            Int32.TryParse(compatibility_id, out result);
            if (result > -1)
                req.firmware.compatibility_id = result;

            string data = "";
            try
            {
                data = JsonConvert.SerializeObject(req);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to get Firmware Last Version. Error: " + ex.Message);
            }
            // A failed serialization returns null while error is still NO_ERROR;
            // DownloadFirmwareIfNeed treats the null result as a failure.
            if (string.IsNullOrEmpty(data))
                return null;

            var client = new System.Net.WebClient();
            client.Headers = new WebHeaderCollection
                {
                    "User-Agent: " + userAgent,
                    "Content-Type: application/json"
                };

            string responseString = null;
            WebException outException = null;

            try
            {
                // Posts the JSON body to the configured address, falling back on FW_URL.
                responseString = client.UploadString(ConfiguredAddress("FirmwareServerAddress", FW_URL), "POST", data);
            }
            catch (WebException wex)
            {
                outException = wex;
            }
            catch (Exception ex)
            {
                // Other exceptions are wrapped so the code below handles a single type; the
                // wrapper carries no Response, so they end as ERROR_CONNECTING.
                outException = new WebException(ex.Message, ex);
            }

            if (outException != null)
            {
                // If the web server couldn't be reached, don't even bother
                // (trying to decode the JSON will fail, anyway)
                var response = outException.Response as HttpWebResponse;
                if (response != null)
                {
                    // Example: 404 maps to ERROR_NOTFOUND, 400 to ERROR_REQUEST, and 500 through
                    // 505 to ERROR_CONNECTING; any other status, such as 401, leaves error at
                    // NO_ERROR while the method still returns null.
                    var intCode = (int)response.StatusCode;
                    switch (intCode)
                    {
                        case 404:
                            error = ServerError.ERROR_NOTFOUND;
                            break;

                        case 400:
                            error = ServerError.ERROR_REQUEST;
                            break;

                        default:
                            if (intCode >= 500 && (intCode <= 505))
                                error = ServerError.ERROR_CONNECTING;
                            break;
                    }
                }
                else
                    error = ServerError.ERROR_CONNECTING;

                // Each failed request is logged with the mapped code and the WebException message
                // before null is returned.
                JalvirixLog.WriteAction(ActionKind.Warning, ActionType.Firmware,
                                       new[] { "Unable to get Firmware Last Version",
                                              string.Format("ServerError: {0}", Enum.GetName(typeof(ServerError), error)),
                                              string.Format("WebError: {0}",outException.Message)
                                           }, Environment.NewLine);
                return null;
            }

            var webClientType = client.GetType();
            FieldInfo webResponseField = null;
            try
            {
                // WebClient keeps the last response in a non-public field. Reading it by reflection
                // is the only way this code gets the status code of a successful UploadString.
                webResponseField = webClientType.GetField(WebResponseField, BindingFlags.Instance | BindingFlags.NonPublic);
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to get Firmware Last Version. Error: " + ex.Message);
            }

            // Without the field under the runtime-specific name in WebResponseField the status of
            // the call cannot be read, so the result is reported as ERROR_CONNECTING.
            if (webResponseField == null)
            {
                error = ServerError.ERROR_CONNECTING;
                return null;
            }

            HttpWebResponse webResponse = null;
            try
            {
                webResponse = webResponseField.GetValue(client) as HttpWebResponse;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to get Firmware Last Version. Error: " + ex.Message);
            }

            if (webResponse == null)
            {
                error = ServerError.ERROR_CONNECTING;
                return null;
            }

            // A call that succeeded with another success status, such as 204, is still rejected as
            // ERROR_REQUEST.
            if (webResponse.StatusCode != HttpStatusCode.OK)
            {
                error = ServerError.ERROR_REQUEST;
                return null;
            }

            ServerFwResult result1 = null;
            string localMessage = null;

            // The body must deserialize into a ServerFwResult wrapper; its firmware member is what
            // the caller receives.
            if (!TryParseResultFWJsonString(responseString, out result1, out localMessage))
            {
                error = ServerError.ERROR_JSON;
                return null;
            }

            if (client != null)
                client.Dispose();
            return result1.firmware;
        }

        /// <summary>
        /// Returns true only when the server answers without error and CheckServerVersion finds its
        /// official version newer than version. outputFile is set to empty and not changed here.
        /// </summary>
        internal bool DownloadFirmwareIfNeed(string appName, string version, string compID, out string outputFile, bool verbose = true, bool askUser = false)
        {
            var ret = false;
            outputFile = "";
            if (string.IsNullOrEmpty(appName) || string.IsNullOrEmpty(compID))
                return ret;

            ServerError error;
            // Queries with a fixed user agent rather than one from the caller.
            FirmwareResult fw_server = GetFirmwareLastVersion(appName, compID, "MAPS", out error);
            if (fw_server != null && error == ServerError.NO_ERROR)
            {
                Version version_server;
                if (CheckServerVersion(version, fw_server.version, out version_server))
                {
                    // Raised synchronously, so every handler has run before this method returns
                    // true.
                    FirmwareAvailable(version_server, new MyEventArgs(fw_server));
                    ret = true;
                }
                else
                {
                    if (verbose)
                        MetroMessageBox.Show(Application.OpenForms[0], Resources.message_FirmUpToDate, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    ret = false;
                }
            }
            else
            {
                if (verbose)
                {
                    // Logs the ServerError name as a JalvirixException whose StackTrace is set to
                    // this method's name, before showing the message box.
                    var ex = new JalvirixException(Enum.GetName(typeof(ServerError), error));
                    ex.StackTrace = "JalvirixServer.DownloadFirmwareIfNeed";
                    JalvirixLog.WriteError("Unable to get FW file", ex);
                    MetroMessageBox.Show(Application.OpenForms[0], Resources.message_FirmUpToDate, "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                ret = false;
            }

            return ret;
        }

        /// <summary>
        /// Check if SW Update is available
        /// </summary>
        public static SoftwareResult GetSoftwareLastVersion(string userAgent, out ServerError error)
        {
            // The outer try turns any exception not handled inside, such as one from the
            // reflection steps, into a logged ERROR_CONNECTING with a null result.
            try
            {
                error = ServerError.NO_ERROR;
                var headers = new WebHeaderCollection();
                headers.Add(HttpRequestHeader.UserAgent, userAgent);
                headers.Add(HttpRequestHeader.ContentType, "application/json");

                var client = new IntesisWebClient();
                client.Timeout = 1000;
                client.Headers = headers;
                string responseString = null;
                try
                {
                    // Posts with no body. The endpoint comes from JalvirixOem.UpdateURL, not from
                    // FW_URL.
                    responseString = client.UploadString(JalvirixOem.UpdateURL, "POST");
                }
                catch (WebException wex)
                {
                    // Errors are classified by searching the exception message text, not by status
                    // code; a message containing "(404) Not Found" gives ERROR_NOTFOUND, and
                    // anything without 404 or 400, such as a timeout, gives ERROR_CONNECTING.
                    if (wex.Message.Contains("404"))
                        error = ServerError.ERROR_NOTFOUND;
                    else if (wex.Message.Contains("400"))
                        error = ServerError.ERROR_REQUEST;
                    else
                        error = ServerError.ERROR_CONNECTING;
                    return null;
                }
                catch (Exception)
                {
                    error = ServerError.ERROR_CONNECTING;
                    return null;
                }

                // Get underlying reponse
                var webClientType = client.Type();
                // Reads the last response through the same non-public field as
                // GetFirmwareLastVersion, to check for a 200 status.
                var webResponseField = webClientType.GetField(WebResponseField, BindingFlags.Instance | BindingFlags.NonPublic);

                if (webResponseField == null)
                {
                    error = ServerError.ERROR_CONNECTING;
                    return null;
                }

                var webResponse = webResponseField.GetValue(client) as HttpWebResponse;
                if (webResponse == null)
                {
                    error = ServerError.ERROR_CONNECTING;
                    return null;
                }

                if (webResponse.StatusCode != HttpStatusCode.OK)
                {
                    error = ServerError.ERROR_REQUEST;
                    return null;
                }

                ServerSwResult result;
                string resultMessage;
                // The body must deserialize into ServerSwResult; its software member is returned.
                if (!TryParseResultSWJsonString(responseString, out result, out resultMessage))
                {
                    error = ServerError.ERROR_JSON;
                    return null;
                }

                client.Dispose();
                return result.software;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to get Firmware Last Version. Error: " + ex.Message);
                error = ServerError.ERROR_CONNECTING;
                return null;
            }
        }

        /// <summary>
        /// The address that the program's config file sets under the given name (appSettings), or
        /// the code's own address when it sets none.
        /// </summary>
        internal static string ConfiguredAddress(string setting, string address)
        {
            // Example: with no such key, or an empty value, the built-in address comes back; any
            // non-empty value replaces it unchanged.
            string configured = ConfigurationManager.AppSettings[setting];
            return string.IsNullOrEmpty(configured) ? address : configured;
        }

        /// <summary>
        /// Parse JSON string into SoftwareResult object
        /// </summary>
        private static bool TryParseResultSWJsonString(string responseString, out ServerSwResult svrResult, out string resultMessage)
        {
            // The new instance only supplies the target type; if parsing fails, svrResult stays
            // that empty instance rather than null.
            svrResult = null;
            svrResult = new ServerSwResult();

            object responseObject = null;
            if (!TryParseJsonString(responseString, svrResult.GetType(), out responseObject, out resultMessage))
            {
                // Wraps the deserializer's message so the caller can tell parse failures from cast
                // failures.
                resultMessage = string.Format("Received string could not be parsed:\n{0}", resultMessage);
                return false;
            }

            try
            {
                svrResult = (ServerSwResult)responseObject;
            }
            catch (Exception ex)
            {
                resultMessage = string.Format("Exception while casting string as ServerResult:\n{0}", ex.Message);
                return false;
            }

            resultMessage = "ok";
            return true;
        }

        /// <summary>
        /// Parse JSON string into FirmwareResult object
        /// </summary>
        private static bool TryParseResultFWJsonString(string responseString, out ServerFwResult svrResult, out string resultMessage)
        {
            // Same steps as TryParseResultSWJsonString, for the firmware wrapper type.
            svrResult = null;
            svrResult = new ServerFwResult();

            object responseObject = null;
            if (!TryParseJsonString(responseString, svrResult.GetType(), out responseObject, out resultMessage))
            {
                resultMessage = string.Format("Received string could not be parsed:\n{0}", resultMessage);
                return false;
            }

            try
            {
                svrResult = (ServerFwResult)responseObject;
            }
            catch (Exception ex)
            {
                resultMessage = string.Format("Exception while casting string as ServerResult:\n{0}", ex.Message);
                return false;
            }

            resultMessage = "ok";
            return true;
        }


        /// <summary>
        /// Try to deserialize a JSON string into an object instance using the JSONSerializer library
        /// </summary>
        public static bool TryParseJsonString(string responseString, Type type, out object obj, out string resultMessage)
        {
            // The string is encoded to UTF-8 bytes and read back through a StreamReader, which is
            // what JsonSerializer reads from.
            var resourceStream = new MemoryStream(Encoding.UTF8.GetBytes(responseString));
            obj = null;
            try
            {
                // Disposing the reader also disposes the MemoryStream.
                using (var sr = new StreamReader(resourceStream, Encoding.UTF8, true))
                {
                    var serializer = new JsonSerializer();
                    // Uses default serializer settings; any deserialization error becomes a false
                    // return with the message instead of an exception.
                    obj = serializer.Deserialize(sr, type);
                }
            }
            catch (Exception ex)
            {
                resultMessage = string.Format("Exception while deserializing String:\n{0}", ex.Message);
                return false;
            }
            resultMessage = "ok";
            return true;
        }

        /// <summary>
        /// Check if server version is higher than project version 
        /// </summary>
        private static bool CheckServerVersion(string currentVersion, string serverVersion, out Version newVersion)
        {
            // Both strings go through Version.Parse even when the server version is not official,
            // so a malformed one throws out of this method. Example: current "1.2.3" and official
            // server "1.3.0" give a CompareTo result of 1 and true; equal versions give 0 and
            // false.
            var isOfficial = JalvirixUtils.VersioningUtils.IsOfficialVersion(serverVersion);
            newVersion = Version.Parse(serverVersion);
            return isOfficial && newVersion.CompareTo(Version.Parse(currentVersion)) == 1;
        }

        internal bool DownloadFirmwareFromServer(Version srvVersion, FirmwareResult firmRes)
        {
            // The dialog gets the server's file_path and file_name from the FirmwareResult.
            var downloadForm = new frmDownloadUpdateDlg(firmRes.file_path, false, firmRes.file_name);
            try
            {
                // ShowDialog blocks until the dialog closes; only DialogResult.OK counts as a
                // finished download.
                downloadForm.ShowDialog();
                if (downloadForm.DialogResult == DialogResult.OK)
                { 
                    OutputFile = downloadForm.OutputFilePath;
                    return true;
                }
                return false;
            }
            catch(TargetInvocationException)
            {
                return false;
            }
        }

    }
}
