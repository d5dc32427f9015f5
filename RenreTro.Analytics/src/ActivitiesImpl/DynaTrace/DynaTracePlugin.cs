/*
 * Sends performance-counter metric definitions and values to a Dynatrace tenant over HTTP. The
 * constructor sets the tenant address and key only when the configuration has both a non-empty key
 * and tenant id; otherwise both stay empty. CustomMetricCreation registers each metric definition
 * with its own PUT to the timeseries endpoint, and PushDataPoint posts a batch of values under a
 * fixed custom device name. Failures in either path are logged as warnings and not rethrown, so
 * callers go on with the next metric or batch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using General = SELVETRO.Plugin.Common;
using Newtonsoft.Json;
using Zalvofen.RenreTro.Analytics.Utility.Logging;
using Zalvofen.RenreTro.Analytics.Utility.Common;
using Zalvofen.RenreTro.BusinessService.EntityObjects;

namespace Zalvofen.RenreTro.Analytics.ActivitiesImpl.DynaTrace
{
    internal class DynaTracePlugin
    {
        /// <summary>
        /// Used as the prefix of every log message written by this class.
        /// </summary>
        private const string className = "DynaTracePlugin";
        private List<DynatraceCustomMetrics> dynatraceCustomMetrics = new List<DynatraceCustomMetrics>();
       
        /// <summary>
        /// Base address placed in front of each API path; it is assigned only in the constructor.
        /// </summary>
        private readonly string tenant = string.Empty;
        private readonly string apikey = string.Empty;
        /// <summary>
        /// Device name in the data-point URL; it is the same string DynTraceActivityImpl uses as
        /// the metric type in definitions and payloads.
        /// </summary>
        private readonly string customDeviceName = "RenreTroCustomMetrics";
        public DynaTracePlugin(DynatraceConfiguration dynatraceConfiguration)
        {
            // The null-conditional operators let a null configuration through without throwing;
            // tenant and apikey then keep their empty defaults.
            if (!string.IsNullOrEmpty(dynatraceConfiguration?.apiKey) && !string.IsNullOrEmpty(dynatraceConfiguration?.tenantId))
            {
                tenant = dynatraceConfiguration.tenantId;
                // The configured key goes through EncryptToClient and then
                // RenreTroAESClient.Decrypt, and the result is what is sent as the api-token query
                // parameter.
                apikey = General.RenreTroAESClient.Decrypt(Zalvofen.RenreTro.BusinessService.Utility.RenreTroCryptoGraphyHandler.EncryptToClient(dynatraceConfiguration.apiKey));
            }
        }

        /// <summary>
        /// Method to prepare the custom metric creation list to the Dynatrace
        /// </summary>
        /// <param name="dynatraceCustomMetrics">List of custom metrics</param>
        public void CustomMetricCreation(List<DynatraceCustomMetrics> dynatraceCustomMetrics)
        {
            // Metrics are sent one at a time in list order; a failure on one is logged inside the
            // call and does not stop the loop.
            foreach (var data in dynatraceCustomMetrics)
            {
                // The lock only holds off other code that locks the same metric object.
                lock (data)
                {
                    CallMetricCreationApi(data);
                }
            }
        }

        /// <summary>
        /// Calls the Custom metric creation Api
        /// </summary>
        private void CallMetricCreationApi(DynatraceCustomMetrics customMetrics)
        {
            // Starts as a first attempt, so a closed-connection failure can still get its one
            // retry.
            CallMetricCreationApi(customMetrics, false);
        }

        private void CallMetricCreationApi(DynatraceCustomMetrics customMetrics, bool isRetry)
        {
            try
            {
                var result = string.Empty;
                // The metric's displayName becomes the id after "custom:", so a displayName of
                // Processor.ProcessorTime gives the path
                // /api/v1/timeseries/custom:Processor.ProcessorTime/ on the tenant.
                var httpWebRequest = (HttpWebRequest)WebRequest.Create($"{tenant}/api/v1/timeseries/custom:{customMetrics.displayName}/?api-token={apikey}");
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "PUT";
                // 30000 ms, that is 30 seconds; PushDataPoint sets no timeout and keeps the
                // HttpWebRequest default.
                httpWebRequest.Timeout = 30000;
                // This is a process-wide ServicePointManager setting, applied before the
                // connection opens, allowing TLS 1.0, 1.1 or 1.2.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                // The whole metric object is serialized with Json.NET as the request body.
                var jsonData = JsonConvert.SerializeObject(customMetrics);
                // Disposing the writer closes the request stream, which must happen before
                // GetResponse sends the request.
                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(jsonData);
                }

                // A non-success HTTP status makes GetResponse throw a WebException, which lands in
                // the catch below.
                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    result = streamReader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                LogWarning("CallMetricCreationApi", e.Message);
                // Only a closed-connection error triggers a retry, and it is attempted once.
                if (!isRetry && e.Message != null && e.Message.Contains("The underlying connection was closed"))
                {
                    // Passing true means a second failure is only logged and the recursion ends.
                    CallMetricCreationApi(customMetrics, true);
                }
            }
        }

        /// <summary>
        /// Method to pub the data points
        /// </summary>
        /// <param name="dataPointValue"></param>
        public void PushDataPoint(DataPointValues dataPointValue)
        {
            try
            {
                var result = string.Empty;
                // Every series in the batch is posted against the single custom device name.
                var httpWebRequest = (HttpWebRequest)WebRequest.Create($"{tenant}/api/v1/entity/infrastructure/custom/{customDeviceName}/?api-token={apikey}");
                httpWebRequest.ContentType = "application/json";
                httpWebRequest.Method = "POST";
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
                // The whole DataPointValues object is serialized as one JSON body.
                var jsonData = JsonConvert.SerializeObject(dataPointValue);
                using (StreamWriter streamWriter = new StreamWriter(httpWebRequest.GetRequestStream()))
                {
                    streamWriter.Write(jsonData);
                }

                var httpResponse = (HttpWebResponse)httpWebRequest.GetResponse();
                using (var streamReader = new StreamReader(httpResponse.GetResponseStream()))
                {
                    result = streamReader.ReadToEnd();
                }
            }
            catch (Exception e)
            {
                // Unlike metric creation there is no retry here; a failed batch is logged and
                // dropped.
                LogWarning("PushDataPoint", e.Message);
            }
        }

        /// <summary>
        /// Logging the information level messages
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="message"></param>
        private void LogInfo(string methodName, string message)
        {
            // Messages take the form className:methodName. message, for example
            // DynaTracePlugin:PushDataPoint. followed by the error text.
            Logger.Info(AnalyticsServiceType.DynaTrace, string.Format($"{className}:{methodName}. {message}"));
        }

        /// <summary>
        /// Logging the warning level messages
        /// </summary>
        /// <param name="methodName"></param>
        /// <param name="message"></param>
        private void LogWarning(string methodName, string message)
        {
            // Same format as LogInfo, written at warning level.
            Logger.Warn(AnalyticsServiceType.DynaTrace, string.Format($"{className}:{methodName}. {message}"));
        }
    }
}
