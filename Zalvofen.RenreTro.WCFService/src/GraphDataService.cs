/*
 * Exposes four WCF operations that serve pulse-monitoring and throttling graph data as JSON over
 * POST. Each operation enters the identity returned by IdentityHelper and builds a new
 * GraphDataBusinessService from the caller's environment settings. It then hands the query to that
 * service and returns the result. Nothing is kept between calls, because every request constructs
 * its own business service.
 */
using System;
using System.Collections.Generic;
using Zalvofen.RenreTro.BusinessService.Main;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.WCFService.Utility;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.ServiceModel.Activation;

namespace Zalvofen.RenreTro.WCFService
{
    [AspNetCompatibilityRequirements(RequirementsMode = AspNetCompatibilityRequirementsMode.Allowed)]
    [ServiceContract(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    [ServiceBehavior(Namespace = "http://www.vendor.example/renretro/services/1.0")]
    public class GraphDataService
    {
        [OperationContract]
        [WebInvoke(UriTemplate = "getPulseMonDataForApplication", BodyStyle = WebMessageBodyStyle.Bare, Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public GetPulseMonDataForApplicationResponse GetPulseMonDataForApplication(GetPulseMonDataForApplicationRequest request)
        {
            // The using block disposes the impersonation context when the block exits, even if the
            // business call throws, so all business work happens inside that context.
            using (var Identity = IdentityHelper.GetIdentity().Impersonate())
            {
                // The settings come from the request context, so a null request or context throws
                // NullReferenceException before any query runs.
                GraphDataBusinessService graphService = new GraphDataBusinessService(request.context.environmentSettings);
                var response = new GetPulseMonDataForApplicationResponse();
                // With a bare body style, the JSON body maps straight onto the request object, and
                // the application name and date are passed through unchanged.
                response.application = graphService.GetPulseMonDataForApplication(request.biztalkApplicationName, request.dateTime);
                return response;
            }
        }

        /// <summary>
        /// Unlike the operations that take a request object, this one takes the environment
        /// settings themselves as its bare JSON body.
        /// </summary>
        [OperationContract]
        [WebInvoke(UriTemplate = "getDistinctDaysPulseMonitored", BodyStyle = WebMessageBodyStyle.Bare, Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public List<DateTime> GetDistinctDaysPulseMonitored(BizTalkEnvironmentSetting settings)
        {
            using (var Identity = IdentityHelper.GetIdentity().Impersonate())
            {
                GraphDataBusinessService graphService = new GraphDataBusinessService(settings);
                return graphService.GetDistinctDaysPulseMonitored();
            }
        }

        [OperationContract]
        [WebInvoke(UriTemplate = "getDistinctWeeksPulseMonitored", BodyStyle = WebMessageBodyStyle.Bare, Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public List<DateTime> GetDistinctWeeksPulseMonitored(BizTalkEnvironmentSetting settings)
        {
            using (var Identity = IdentityHelper.GetIdentity().Impersonate())
            {
                GraphDataBusinessService graphService = new GraphDataBusinessService(settings);
                return graphService.GetDistinctWeeksPulseMonitored();
            }
        }

        [OperationContract]
        [WebInvoke(UriTemplate = "getThrottling", BodyStyle = WebMessageBodyStyle.Bare, Method = "POST", RequestFormat = WebMessageFormat.Json, ResponseFormat = WebMessageFormat.Json)]
        public DataPoints GetThrottlingData(GetThrottlingRequest request)
        {
            using (var Identity = IdentityHelper.GetIdentity().Impersonate())
            {
                BizTalkEnvironmentSetting settings = request.context.environmentSettings;
                GraphDataBusinessService graphService = new GraphDataBusinessService(settings);
                // The whole request is passed on, so the business layer reads any further
                // filtering fields from it.
                return graphService.GetThrottlingData(request);
            }
        }
    }
}
