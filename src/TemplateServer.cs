/*
 * Fetches manufacturer and template lists from a template server by HTTP POST and turns the JSON
 * replies into result objects. The constructor maps the two protocol enums to numeric codes once,
 * and the template request sends them as query parameters. Both list methods follow the same path.
 * They build the address from configuration or the built-in fallback, post an empty body and map
 * exceptions to a ServerError. They then read the HTTP status from a non-public WebClient field
 * through reflection and parse the JSON. On network, status or parse failure they return an empty
 * list and set the error out parameter rather than throwing.
 */
using JalvirixMAPS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Net;

namespace QuameTix
{
    class TemplateServer
    {
        /// <summary>
        /// Fallback base address handed to ConfiguredAddress together with the
        /// TemplateServerAddress key.
        /// </summary>
        private const string SERVER_URL = "https://templates-server.example/v2";
        /// <summary>
        /// Codes are fixed at construction. A protocol with no mapping becomes -1 and is still sent
        /// as is.
        /// </summary>
        private readonly int _internalCode;
        private readonly int _externalCode;

        public TemplateServer(Internal_Protocol intProtocol, External_Protocol extProtocol)
        {
            _internalCode = GetProtocolCode(intProtocol);
            _externalCode = GetProtocolCode(extProtocol);
        }

        public List<ManufacturerResult> GetManufacturersList(out ServerError error)
        {
            var manufacturers = new List<ManufacturerResult>();
            error = ServerError.NO_ERROR;
            string body = "";
            string address = JalvirixServer.ConfiguredAddress("TemplateServerAddress", SERVER_URL)+"/manufacturers";
            WebHeaderCollection headers = new WebHeaderCollection();
            headers.Add(System.Net.HttpRequestHeader.UserAgent, "MAPS");
            WebClient client = new WebClient();
            client.Headers = headers;
            string response = null;
            try
            {
                response = client.UploadString(address, "POST", body);
            }
            catch (WebException wex)
            {
                // The status is inferred from the exception message text. A message containing
                // "404" gives ERROR_NOTFOUND and one containing "400" gives ERROR_REQUEST.
                // Anything else, such as a timeout or name lookup failure, gives ERROR_CONNECTING.
                if (wex.Message.Contains("404"))
                    error = ServerError.ERROR_NOTFOUND;
                else if (wex.Message.Contains("400"))
                    error = ServerError.ERROR_REQUEST;
                else
                    error = ServerError.ERROR_CONNECTING;
                // On each failure path the returned list is the empty one created at the start, so
                // callers must check error, not the list, to tell failure from a genuinely empty
                // result.
                return manufacturers;
            }
            catch (Exception)
            {
                error = ServerError.ERROR_CONNECTING;
                return manufacturers;
            }
            // WebClient exposes no status code, so the HttpWebResponse is read from the private
            // field named by JalvirixServer.WebResponseField. If that field is absent or holds no
            // HttpWebResponse, the call counts as a connection error.
            FieldInfo responseField = client.GetType().GetField(JalvirixServer.WebResponseField, BindingFlags.Instance | BindingFlags.NonPublic);
            if (responseField == null)
            {
                error = ServerError.ERROR_CONNECTING;
                return manufacturers;
            }

            var httpResponse = responseField.GetValue(client) as HttpWebResponse;
            if (httpResponse == null)
            {
                error = ServerError.ERROR_CONNECTING;
                return manufacturers;
            }
            // Only 200 counts as success, so another 2xx status such as 204 becomes ERROR_REQUEST.
            // Non-2xx statuses normally surface earlier as a WebException.
            if (httpResponse.StatusCode != HttpStatusCode.OK)
            {
                error = ServerError.ERROR_REQUEST;
                return manufacturers;
            }
            ManufacturerListResult svrResult;
            string errorMessage;
            // A reply that cannot be parsed into the result type gives ERROR_JSON, and the
            // parser's message is discarded.
            if (!TryParseResultMFJsonString(response, out svrResult, out errorMessage))
            {
                error = ServerError.ERROR_JSON;
                return manufacturers;
            }
            client.Dispose();
            manufacturers = svrResult.manufacturers;
            return manufacturers;
        }

        public List<TemplateResult> GetTemplatesList(out ServerError error)
        {
            var templates = new List<TemplateResult>();
            error = ServerError.NO_ERROR;
            string body = "";
            // Codes go in the query string: an internal KNX and external MBUS pair yields
            // templates?internal=4&external=23, and an unmapped protocol yields -1.
            string address = JalvirixServer.ConfiguredAddress("TemplateServerAddress", SERVER_URL)+"/templates?internal="+_internalCode.ToString()+"&external="+_externalCode.ToString();
            WebHeaderCollection headers = new WebHeaderCollection();
            headers.Add(System.Net.HttpRequestHeader.UserAgent, "MAPS");
            WebClient client = new WebClient();
            client.Headers = headers;
            string response = null;
            try
            {
                response = client.UploadString(address, "POST", body);
            }
            catch (WebException wex)
            {
                if (wex.Message.Contains("404"))
                    error = ServerError.ERROR_NOTFOUND;
                else if (wex.Message.Contains("400"))
                    error = ServerError.ERROR_REQUEST;
                else
                    error = ServerError.ERROR_CONNECTING;
                return templates;
            }
            catch (Exception)
            {
                error = ServerError.ERROR_CONNECTING;
                return templates;
            }
            FieldInfo responseField = client.GetType().GetField(JalvirixServer.WebResponseField, BindingFlags.Instance | BindingFlags.NonPublic);
            if (responseField == null)
            {
                error = ServerError.ERROR_CONNECTING;
                return templates;
            }

            var httpResponse = responseField.GetValue(client) as HttpWebResponse;
            if (httpResponse == null)
            {
                error = ServerError.ERROR_CONNECTING;
                return templates;
            }
            if (httpResponse.StatusCode != HttpStatusCode.OK)
            {
                error = ServerError.ERROR_REQUEST;
                return templates;
            }
            TemplatesListResult svrResult;
            string errorMessage;
            if (!TryParseResultTMPLJsonString(response, out svrResult, out errorMessage))
            {
                error = ServerError.ERROR_JSON;
                return templates;
            }
            client.Dispose();
            templates = svrResult.templates;
            return templates;
        }

        /// <summary>
        /// Maps an internal protocol to the server's numeric code: BACNET 2, KNX 4, MBS 6, any
        /// other -1. The external overload maps MBM to 56 and MBUS to 23 the same way.
        /// </summary>
        private int GetProtocolCode(Internal_Protocol intProtocol)
        {
            int protocolCode;
            switch (intProtocol)
            {
                case Internal_Protocol.BACNET:
                    protocolCode = 2;
                    break;
                case Internal_Protocol.KNX:
                    protocolCode = 4;
                    break;
                case Internal_Protocol.MBS:
                    protocolCode = 6;
                    break;
                default:
                    protocolCode = -1;
                    break;
            }
            return protocolCode;
        }

        private int GetProtocolCode(External_Protocol intProtocol)
        {
            int protocolCode;
            switch (intProtocol)
            {
                case External_Protocol.MBM:
                    protocolCode = 56;
                    break;
                case External_Protocol.MBUS:
                    protocolCode = 23;
                    break;
                default:
                    protocolCode = -1;
                    break;
            }
            return protocolCode;
        }

        /// <summary>
        /// The new instance only supplies the target Type for JalvirixServer.TryParseJsonString. On
        /// success svrResult is replaced by the parsed object and resultMessage becomes "ok". On
        /// failure resultMessage carries a prefixed explanation.
        /// </summary>
        private bool TryParseResultMFJsonString(string responseString, out ManufacturerListResult svrResult, out string resultMessage)
        {
            svrResult = null;
            svrResult = new ManufacturerListResult();
            object result;
            if (!JalvirixServer.TryParseJsonString(responseString, svrResult.GetType(), out result, out resultMessage))
            {
                resultMessage = string.Format("Received string could not be parsed:\n{0}", resultMessage);
                return false;
            }
            try
            {
                // The cast fails if the parser returned an object of another type, and that is
                // reported as false instead of thrown.
                svrResult = (ManufacturerListResult)result;
            }
            catch (Exception ex)
            {
                resultMessage = string.Format("Exception while casting string as {0}:\n{1}", "ServerResult", ex.Message);
                return false;
            }
            resultMessage = "ok";
            return true;
        }

        /// <summary>
        /// Same steps as TryParseResultMFJsonString, targeting TemplatesListResult.
        /// </summary>
        private bool TryParseResultTMPLJsonString(string responseString, out TemplatesListResult svrResult, out string resultMessage)
        {
            svrResult = null;
            svrResult = new TemplatesListResult();
            resultMessage = "";
            object result;
            if (!JalvirixServer.TryParseJsonString(responseString, svrResult.GetType(), out result, out resultMessage))
            {
                resultMessage = string.Format("Received string could not be parsed:\n{0}", resultMessage);
                return false;
            }
            try
            {
                svrResult = (TemplatesListResult)result;
            }
            catch (Exception ex)
            {
                resultMessage = string.Format("Exception while casting string as {0}:\n{1}", "ServerResult", ex.Message);
                return false;
            }
            resultMessage = "ok";
            return true;
        }
    }
}
