/*
 * Hosts fourteen REST service implementations as Azure Service Bus relay endpoints and keeps them
 * in step with an on/off setting stored in the database. Execute reads that setting, then asks the
 * relay with a WRAP token whether the Admin endpoint already answers, and from the two answers
 * either builds and starts opening the hosts or closes them. Each ServiceHost sits in its own
 * field, and Register, Open, Close, the open callbacks and LogEndPoints all read and write those
 * fields. A database table of service name and relative path rows mirrors the registered
 * endpoints: Register clears it and adds rows, and Close removes them. Dispose closes every host
 * that is still open.
 */
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using Zalvofen.RenreTro.BusinessService.WCFContracts;
using Zalvofen.RenreTro.InfoTrack.Interfaces;
using Zalvofen.RenreTro.InfoTrack.Utility.Database;
using Zalvofen.RenreTro.InfoTrack.Utility.Logging;
using Zalvofen.RenreTro.WCFService.REST;
using Microsoft.ServiceBus;
using PostSharp.Aspects;
using IAnalyticsDataService = Zalvofen.RenreTro.BusinessService.V2.WCFContracts.IAnalyticsDataService;
using IEDIManagementService = Zalvofen.RenreTro.BusinessService.V2.WCFContracts.IEDIManagementService;

namespace Zalvofen.RenreTro.InfoTrack.ActivitiesImpl.ServiceBusSvc
{
    /// <summary>
    /// Works as a reconciler: each Execute call compares the stored setting with what the relay
    /// reports and opens or closes hosts to match. State lives in the instance's host fields, so
    /// Dispose closes only the hosts that Execute opened on the same instance.
    /// </summary>
    class ServiceBusActivityImpl : IActivityImpl
    {
        /// <summary>
        /// Prefix for every log line written through LogInfo and LogWarning. The calling method's
        /// name follows it.
        /// </summary>
        private const string className = "ServiceBusActivityImpl";
        #region Service Bus End point strings

        /// <summary>
        /// Relative paths that CreateServiceUri appends to the namespace address. Each one is also
        /// stored as the path half of a database row. IsServicesAlreadyRegistered writes out the
        /// Admin path again by hand, so changing urlAdminService alone would leave the probe on the
        /// old path.
        /// </summary>
        private const string urlActivityMonitoringService = "Services.REST/ActivityMonitoringService.svc";
        private const string urlAdminService = "Services.REST/AdminService.svc";
        private const string urlAdvancedEventViewerService = "Services.REST/AdvancedEventViewerService.svc";
        private const string urlAlertService = "Services.REST/AlertService.svc";
        private const string urlAnalyticsDataService = "Services.REST/AnalyticsDataService.svc";
        private const string urlBizTalkApplicationService = "Services.REST/BizTalkApplicationService.svc";
        private const string urlBizTalkGroupService = "Services.REST/BizTalkGroupService.svc";
        private const string urlBizTalkQueryService = "Services.REST/BizTalkQueryService.svc";
        private const string urlEDIManagementService = "Services.REST/EDIManagementService.svc";
        private const string urlEnvironmentMgmtService = "Services.REST/EnvironmentMgmtService.svc";
        private const string urlESBManagementService = "Services.REST/ESBManagementService.svc";
        private const string urlRulesEngineService = "Services.REST/RulesEngineService.svc";
        private const string urlSchedulerService = "Services.REST/SchedulerService.svc";
        private const string urlTroubleshooterService = "Services.REST/TroubleshooterService.svc";

        #endregion

        #region Service Name strings

        /// <summary>
        /// Display names stored together with the matching url constant.
        /// LogServiceBusRegistrationUri and RemoveServiceBusRegistrationUri are passed the same
        /// name and path pair, so renaming one constant changes the pair that both calls use.
        /// </summary>
        private const string svcnameActivityMonitoringService = "Activity Monitoring Service";
        private const string svcnameAdminService = "Admin Service";
        private const string svcnameAdvancedEventViewerService = "Advanced EventViewer Service";
        private const string svcnameAlertService = "Alert Service";
        private const string svcnameAnalyticsDataService = "Analytics Data Service";
        private const string svcnameBizTalkApplicationService = "BizTalk Application Service";
        private const string svcnameBizTalkGroupService = "BizTalk Group Service";
        private const string svcnameBizTalkQueryService = "BizTalk Query Service";
        private const string svcnameEDIManagementService = "EDI Management Service";
        private const string svcnameEnvironmentMgmtService = "Environment Management Service";
        private const string svcnameESBManagementService = "ESB Management Service";
        private const string svcnameRulesEngineService = "Rules Engine Service";
        private const string svcnameSchedulerService = "Scheduler Service";
        private const string svcnameTroubleshooterService = "Troubleshooter Service";

        #endregion

        /// <summary>
        /// One host per service. A field stays null until the first registration builds it. Closing
        /// leaves the object in the field in the Closed state, and NeedsNewHost later replaces it
        /// with a new host.
        /// </summary>
        private ServiceHost hostActivityMonitoringService;
        private ServiceHost hostAdminService;
        private ServiceHost hostAdvancedEventViewerService;
        private ServiceHost hostAlertService;
        private ServiceHost hostAnalyticsService;
        private ServiceHost hostBizTalkApplicationService;
        private ServiceHost hostBizTalkGroupService;
        private ServiceHost hostBizTalkQueryService;
        private ServiceHost hostEDIManagementService;
        private ServiceHost hostEnvironmentMgmtService;
        private ServiceHost hostESBManagementService;
        private ServiceHost hostRulesEngineService;
        private ServiceHost hostSchedulerService;
        private ServiceHost hostTroubleshooterService;

        /// <summary>
        /// Only writes a log line and does no host or database work. The hosts are first built when
        /// Execute finds the setting enabled and the probe negative.
        /// </summary>
        public void Initialize()
        {
            LogInfo("Initialize", "Initialized Service Bus Registration Service" );
        }

        public void Execute()
        {
            try
            {
            // Reads the namespace, owner, access key and enabled flag. With no row, Execute
            // returns here before any close, so hosts opened by an earlier call stay open and no
            // endpoint list is logged.
            var serviceBusRegistration = DatabaseHelper.GetServiceBusRegistration();
            if (serviceBusRegistration == null)
            {
                    LogInfo("Execute","No Service Bus configuration found in Database. So no further action taken.");
                    return;
            }

            // The probe runs on every call, even when the setting is disabled, and needs valid
            // credentials and network access. If the token request or the probe request throws,
            // the exception goes through the catch below, both branches are skipped and nothing
            // more is logged.
            var isServedRegistered = IsServicesAlreadyRegistered(serviceBusRegistration.ServiceBusNamespace, serviceBusRegistration.ServiceBusOwner,
            serviceBusRegistration.ServiceBusAccessKey);
            LogInfo("Execute", "Is the service registered? : " + isServedRegistered);

            // Four cases. Enabled with probe false builds and opens the hosts. Enabled with probe
            // true does nothing. Disabled with probe true closes the hosts. Disabled with probe
            // false also does nothing, so any local host still open is left open. The choice rests
            // only on the probe answer, not on the host fields.
            if (serviceBusRegistration.IsEnabled)
            {
                LogInfo("Execute", "Service Bus Registration Enabled in Configuration.");
                // RenreTro configuration has changed & RenreTro configuration = Enabled
                if (!isServedRegistered)// Service bus end points are not hosted, since the service bus configuration was disabled
                {
                    LogInfo("Execute", "Service Bus Enpoints are not open, so let's register and open it.");
                    // Register must come first, because Open skips null fields and lets through a
                    // host that Register has just built in the Created state. A host kept from
                    // earlier, for example one already Opened, is neither rebuilt nor reopened.
                    RegisterServiceBusEndPoints(serviceBusRegistration);
                    OpenServiceBusEndPoints();
                }
            }
            else
            {
                // Written as a warning on every call while the setting is off, whether or not
                // anything is closed.
                LogWarning("Execute", "Service Bus Registration NOT Enabled in Configuration.");
                // RenreTro configuration has changed & RenreTro configuration = disabled
                if (isServedRegistered)// Service bus end points are currently hosted, since the service bus configuration was enabled
                {
                    LogWarning("Execute", "Service Bus Enpoints are open, so let's close it, since the configuration is disabled.");
                    // Closes every host not already closing or closed and removes its row. The
                    // host objects stay in their fields.
                    CloseServiceBusEndPoints();
                }
            }

            LogInfo("Execute", "Endpoints currently hosted");
            // Each non-null host is logged with no check of its state. BeginOpen returns before
            // the open completes, so hosts still opening are listed here too.
            LogEndPoints(hostActivityMonitoringService);
            LogEndPoints(hostAdminService);
            LogEndPoints(hostAdvancedEventViewerService);
            LogEndPoints(hostAlertService);
            LogEndPoints(hostAnalyticsService);
            LogEndPoints(hostBizTalkApplicationService);
            LogEndPoints(hostBizTalkGroupService);
            LogEndPoints(hostBizTalkQueryService);
            LogEndPoints(hostEDIManagementService);
            LogEndPoints(hostEnvironmentMgmtService);
            LogEndPoints(hostESBManagementService);
            LogEndPoints(hostRulesEngineService);
            LogEndPoints(hostSchedulerService);
            LogEndPoints(hostTroubleshooterService);
            // A line of 99 dashes marks the end of this call's output in the log.
            string delimiter = new string('-', 99);
            LogInfo("Execute", delimiter);
            }
            catch(Exception ex) 
            {
                // throw; keeps the original stack trace, so the caller receives each failure
                // raised above unchanged.
                throw;
            }
        }

        public void Dispose()
        {
            LogInfo("Dispose", "Closing all Service Bus Endpoints currently hosted");
            // Uses the same 30-second limit per host and row removal as in Execute. The fields are
            // not cleared, so a later Execute on this instance would see Closed hosts and build
            // new ones.
            CloseServiceBusEndPoints();
        }

        private static void LogInfo(string methodName, string message)
        {
            // For example, LogInfo("Execute", "x") writes "ServiceBusActivityImpl:Execute. x"
            // under the ServiceBusActivity service type.
            Logger.Info(Utility.Common.InfotrackServiceType.ServiceBusActivity, $"{className}:{methodName}. {message}");
        }
        private static void LogWarning(string methodName, string message)
        {
            // Same message format as LogInfo, written at warning level.
            Logger.Warn(Utility.Common.InfotrackServiceType.ServiceBusActivity, $"{className}:{methodName}. {message}");
        }
        /// <summary>
        /// Decides whether Register builds a replacement host. A Faulted host is aborted here,
        /// which leaves it Closed, so the result is true. Null and Closed also give true. Created,
        /// Opening, Opened and Closing give false, so a host built but never opened is kept. A host
        /// still opening is also kept, which matters because its BeginOpen callback reads the field
        /// later.
        /// </summary>
        private static bool NeedsNewHost(ServiceHost serviceHost)
        {
            if (serviceHost != null && serviceHost.State == CommunicationState.Faulted)
                serviceHost.Abort();
            return serviceHost == null || serviceHost.State == CommunicationState.Closed;
        }
        /// <summary>
        /// Closes one host and waits at most the given timeout. Abort is the fallback only for
        /// CommunicationException and TimeoutException; the faulted-state exception derives from
        /// CommunicationException and is caught too. Any other exception leaves this method and
        /// CloseServiceBusEndPoints, so the later hosts in that sequence are not closed and their
        /// rows stay.
        /// </summary>
        private static void CloseHost(ServiceHost serviceHost, TimeSpan timeout)
        {
            try
            {
                serviceHost.Close(timeout);
            }
            catch (Exception ex) when (ex is CommunicationException || ex is TimeoutException)
            {
                // Logged under the name CloseServiceBusEndPoints because that method is the only
                // caller. Abort does not wait and leaves the host Closed.
                LogWarning("CloseServiceBusEndPoints", "Close failed, aborting host. " + ex.Message);
                serviceHost.Abort();
            }
        }
        /// <summary>
        /// Completes an open that BeginOpen started. EndOpen rethrows any failure from the open.
        /// Every exception is caught, so nothing escapes the callback. A host whose open failed is
        /// left faulted, and NeedsNewHost turns that into a rebuild on the next registration.
        /// </summary>
        private static void CompleteOpen(ServiceHost serviceHost, IAsyncResult ar, string methodName)
        {
            try
            {
                serviceHost.EndOpen(ar);
            }
            catch (Exception ex)
            {
                LogWarning(methodName, "Opening failed. " + ex.Message);
            }
        }
        private static void LogEndPoints(ServiceHost serviceHost)
        {
            // A null field, meaning a host that was never built, is skipped.
            if (serviceHost == null)
                return;
            // Numbering restarts at 1 for each host. A host built by Register with its single
            // relay endpoint logs a line such as "1. <endpoint name>. Address: <absolute
            // address>".
            var i = 1;
            foreach (var serviceEndpoint in serviceHost.Description.Endpoints)
            {
                var message = $"{i++}. {serviceEndpoint.Name}. Address: {serviceEndpoint.Address.Uri.AbsoluteUri}";
                LogInfo("LogEndPoints", message);
            }
        }

        /// <summary>
        /// Builds one ServiceHost per REST service, each with a single relay endpoint, but does not
        /// open them. All stored rows are deleted first, and a new row is written only for a host
        /// created in this call. A host kept from an earlier call therefore has no row after this call.
        /// </summary>
        private void RegisterServiceBusEndPoints(Utility.DataStructures.ServiceBusRegistration serviceBusRegistration)
        {
            LogInfo("RegisterServiceBusEndPoints", "Registering all REST end points with Azure Service Bus");
            LogInfo("RegisterServiceBusEndPoints", "Clearing all previous Service Bus Service Registration information from database");
            DatabaseHelper.RemoveAllServiceBusRegistrationUri();

            // Owner and access key become the shared-secret pair for the token provider. The
            // namespace determines the relay address each endpoint listens on.
            var serviceNamespace = serviceBusRegistration.ServiceBusNamespace;
            var issuerName = serviceBusRegistration.ServiceBusOwner;
            var issuerPassword = serviceBusRegistration.ServiceBusAccessKey;

            // One behavior instance is added to every endpoint built below, so they all present
            // the same credentials to the relay when they open.
            var sharedSecretServiceBusCredential = new TransportClientEndpointBehavior
            {
                TokenProvider = TokenProvider.CreateSharedSecretTokenProvider(issuerName, issuerPassword)
            };

            // One binding is shared as well. Transport mode carries relay traffic over HTTPS.
            // RelayAccessToken means a client must send a relay access token, which
            // IsServicesAlreadyRegistered does with its WRAP header.
            var httpRelayBindings = new WebHttpRelayBinding(EndToEndWebHttpSecurityMode.Transport, RelayClientAuthenticationType.RelayAccessToken);

            #region AzureServiceBus

            // A host is built only when its field is null or the host is closed or faulted. The
            // call that builds it fixes the namespace and key used by the host, and a later change
            // to the stored settings does not reach it.
            if (NeedsNewHost(hostActivityMonitoringService))
            {
                hostActivityMonitoringService =
                    new ServiceHost(typeof(ActivityMonitoringService));
                // CreateServiceUri joins the https scheme, the namespace's relay host name and the
                // relative path, so the endpoint address is the namespace address followed by
                // urlActivityMonitoringService.
                var serviceBusEndPointActivityMonitoringService = hostActivityMonitoringService.AddServiceEndpoint(typeof(IActivityMonitoringService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlActivityMonitoringService));
                // WebHttpBehavior dispatches plain HTTP requests to contract operations by their
                // web templates. This is the REST style the probe relies on when it fetches
                // GetAllConfiguredEnvironments with a GET.
                serviceBusEndPointActivityMonitoringService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointActivityMonitoringService.Behaviors.Add(sharedSecretServiceBusCredential);
                // The row is written as soon as the endpoint is built, before any open, so it
                // stays even if the open later fails.
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameActivityMonitoringService,
                    ServiceBusActivityImpl.urlActivityMonitoringService);
            }

            // This host serves the operation that IsServicesAlreadyRegistered probes. Whether
            // later Execute calls treat the services as registered therefore depends on this host
            // opening successfully.
            if (NeedsNewHost(hostAdminService))
            {
                hostAdminService =
                    new ServiceHost(typeof(AdminService));
                var serviceBusEndPointAdminService = hostAdminService.AddServiceEndpoint(typeof(IAdminService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlAdminService));
                serviceBusEndPointAdminService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointAdminService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameAdminService,
                    ServiceBusActivityImpl.urlAdminService);
            }

            if (NeedsNewHost(hostAdvancedEventViewerService))
            {
                hostAdvancedEventViewerService =
                    new ServiceHost(typeof(AdvancedEventViewerService));
                var serviceBusEndPointAdvancedEventViewerService = hostAdvancedEventViewerService.AddServiceEndpoint(typeof(IAdvancedEventViewerService),
                    httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlAdvancedEventViewerService));
                serviceBusEndPointAdvancedEventViewerService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointAdvancedEventViewerService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameAdvancedEventViewerService,
                    ServiceBusActivityImpl.urlAdvancedEventViewerService);
            }

            if (NeedsNewHost(hostAlertService))
            {
                hostAlertService =
                    new ServiceHost(typeof(AlertService));
                var serviceBusEndPointAlertService = hostAlertService.AddServiceEndpoint(typeof(IAlertService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlAlertService));
                serviceBusEndPointAlertService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointAlertService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameAlertService,
                    ServiceBusActivityImpl.urlAlertService);
            }

            if (NeedsNewHost(hostAnalyticsService))
            {
                hostAnalyticsService =
                    new ServiceHost(typeof(AnalyticsDataService));
                // IAnalyticsDataService here is the V2 contract through the alias. The host field
                // and the log messages use the shorter Analytics name.
                var serviceBusEndPointAnalyticsService = hostAnalyticsService.AddServiceEndpoint(typeof(IAnalyticsDataService),
                    httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlAnalyticsDataService));
                serviceBusEndPointAnalyticsService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointAnalyticsService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameAnalyticsDataService,
                    ServiceBusActivityImpl.urlAnalyticsDataService);
            }

            if (NeedsNewHost(hostBizTalkApplicationService))
            {
                hostBizTalkApplicationService =
                    new ServiceHost(typeof(BizTalkApplicationService));
                var serviceBusEndPointBizTalkApplicationService = hostBizTalkApplicationService.AddServiceEndpoint(
                    typeof(IBizTalkApplicationService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlBizTalkApplicationService));
                serviceBusEndPointBizTalkApplicationService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointBizTalkApplicationService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameBizTalkApplicationService,
                    ServiceBusActivityImpl.urlBizTalkApplicationService);
            }

            if (NeedsNewHost(hostBizTalkGroupService))
            {
                hostBizTalkGroupService =
                    new ServiceHost(typeof(BizTalkGroupService));
                var serviceBusEndPointBizTalkGroupService = hostBizTalkGroupService.AddServiceEndpoint(
                    typeof(IBizTalkGroupService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlBizTalkGroupService));
                serviceBusEndPointBizTalkGroupService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointBizTalkGroupService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameBizTalkGroupService,
                    ServiceBusActivityImpl.urlBizTalkGroupService);
            }

            if (NeedsNewHost(hostBizTalkQueryService))
            {
                hostBizTalkQueryService =
                    new ServiceHost(typeof(BizTalkQueryService));
                var serviceBusEndPointBizTalkQueryService = hostBizTalkQueryService.AddServiceEndpoint(
                    typeof(IBizTalkQueryService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlBizTalkQueryService));
                serviceBusEndPointBizTalkQueryService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointBizTalkQueryService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameBizTalkQueryService,
                    ServiceBusActivityImpl.urlBizTalkQueryService);
            }

            if (NeedsNewHost(hostEDIManagementService))
            {
                hostEDIManagementService =
                    new ServiceHost(typeof(EDIManagementService));
                // IEDIManagementService resolves to the V2 contract through the alias at the top.
                var serviceBusEndPointEDIManagementService = hostEDIManagementService.AddServiceEndpoint(
                    typeof(IEDIManagementService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlEDIManagementService));
                serviceBusEndPointEDIManagementService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointEDIManagementService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameEDIManagementService,
                    ServiceBusActivityImpl.urlEDIManagementService);
            }

            if (NeedsNewHost(hostEnvironmentMgmtService))
            {
                hostEnvironmentMgmtService =
                    new ServiceHost(typeof(EnvironmentMgmtService));
                var serviceBusEndPointEnvironmentMgmtService = hostEnvironmentMgmtService.AddServiceEndpoint(
                    typeof(IEnvironmentMgmtService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlEnvironmentMgmtService));
                serviceBusEndPointEnvironmentMgmtService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointEnvironmentMgmtService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameEnvironmentMgmtService,
                    ServiceBusActivityImpl.urlEnvironmentMgmtService);
            }

            if (NeedsNewHost(hostESBManagementService))
            {
                hostESBManagementService =
                    new ServiceHost(typeof(ESBManagementService));
                var serviceBusEndPointESBManagementService = hostESBManagementService.AddServiceEndpoint(
                    typeof(IESBManagementService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlESBManagementService));
                serviceBusEndPointESBManagementService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointESBManagementService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameESBManagementService,
                    ServiceBusActivityImpl.urlESBManagementService);
            }

            if (NeedsNewHost(hostRulesEngineService))
            {
                hostRulesEngineService =
                    new ServiceHost(typeof(RulesEngineService));
                var serviceBusEndPointRulesEngineService = hostRulesEngineService.AddServiceEndpoint(
                    typeof(IRulesEngineService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlRulesEngineService));
                serviceBusEndPointRulesEngineService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointRulesEngineService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameRulesEngineService,
                    ServiceBusActivityImpl.urlRulesEngineService);
            }

            if (NeedsNewHost(hostSchedulerService))
            {
                hostSchedulerService =
                    new ServiceHost(typeof(SchedulerService));
                var serviceBusEndPointSchedulerService = hostSchedulerService.AddServiceEndpoint(
                    typeof(ISchedulerService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlSchedulerService));
                serviceBusEndPointSchedulerService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointSchedulerService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameSchedulerService,
                    ServiceBusActivityImpl.urlSchedulerService);
            }

            // Every block repeats the same steps. Adding a service needs url and name constants, a
            // host field, a block here, an Open block with its callback, a Close block and a
            // LogEndPoints call in Execute.
            if (NeedsNewHost(hostTroubleshooterService))
            {
                hostTroubleshooterService =
                    new ServiceHost(typeof(TroubleshooterService));
                var serviceBusEndPointTroubleshooterService = hostTroubleshooterService.AddServiceEndpoint(
                    typeof(ITroubleshooterService), httpRelayBindings,
                    ServiceBusEnvironment.CreateServiceUri("https", serviceNamespace, ServiceBusActivityImpl.urlTroubleshooterService));
                serviceBusEndPointTroubleshooterService.Behaviors.Add(new WebHttpBehavior());
                serviceBusEndPointTroubleshooterService.Behaviors.Add(sharedSecretServiceBusCredential);
                DatabaseHelper.LogServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameTroubleshooterService,
                    ServiceBusActivityImpl.urlTroubleshooterService);
            }

            #endregion
        }
        /// <summary>
        /// Starts opening every host that exists and is not opening, open or closing. A host in the
        /// Created state passes these checks. The callbacks complete the open and log any failure,
        /// so a failed open shows up only in the log and in the host state.
        /// </summary>
        private void OpenServiceBusEndPoints()
        {
            LogInfo("OpenServiceBusEndPoints", "Opening all REST end points with Azure Service Bus");

            #region AzureServiceBus

            // The state test lets through Created, Closed and Faulted hosts. Register has just
            // replaced any Closed or Faulted host, so the hosts that pass are the ones in Created.
            // Opening, Opened and Closing hosts are skipped, so a repeated call never starts a
            // second open on the same host.
            if (hostActivityMonitoringService != null && hostActivityMonitoringService.State != CommunicationState.Opening && hostActivityMonitoringService.State != CommunicationState.Opened && hostActivityMonitoringService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint  Activity Monitoring Service");
                // BeginOpen returns at once, the relay connection is made in the background, and
                // StartActivityMonitoringService runs when it ends. No state object is passed
                // because each callback reads its own host field.
                hostActivityMonitoringService.BeginOpen(StartActivityMonitoringService, null);
            }

            if (hostAdminService != null && hostAdminService.State != CommunicationState.Opening && hostAdminService.State != CommunicationState.Opened && hostAdminService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint Admin Service");
                hostAdminService.BeginOpen(StartAdminService, null);
            }

            if (hostAdvancedEventViewerService != null && hostAdvancedEventViewerService.State != CommunicationState.Opening && hostAdvancedEventViewerService.State != CommunicationState.Opened && hostAdvancedEventViewerService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint Advanced Event Viewer Service");
                hostAdvancedEventViewerService.BeginOpen(StartAdvancedEventViewerService, null);
            }

            if (hostAlertService != null && hostAlertService.State != CommunicationState.Opening && hostAlertService.State != CommunicationState.Opened && hostAlertService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint  Alert Service");
                hostAlertService.BeginOpen(StartAlertService, null);
            }

            if (hostAnalyticsService != null && hostAnalyticsService.State != CommunicationState.Opening && hostAnalyticsService.State != CommunicationState.Opened && hostAnalyticsService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint Analytics Service");
                hostAnalyticsService.BeginOpen(StartAnalyticsService, null);
            }

            if (hostBizTalkApplicationService != null && hostBizTalkApplicationService.State != CommunicationState.Opening && hostBizTalkApplicationService.State != CommunicationState.Opened && hostBizTalkApplicationService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint  BizTalk Application Service");
                hostBizTalkApplicationService.BeginOpen(StartBizTalkApplicationService, null);
            }

            if (hostBizTalkGroupService != null && hostBizTalkGroupService.State != CommunicationState.Opening && hostBizTalkGroupService.State != CommunicationState.Opened && hostBizTalkGroupService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint  BizTalk Group Service");
                hostBizTalkGroupService.BeginOpen(StartBizTalkGroupService, null);
            }

            if (hostBizTalkQueryService != null && hostBizTalkQueryService.State != CommunicationState.Opening && hostBizTalkQueryService.State != CommunicationState.Opened && hostBizTalkQueryService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint  BizTalk Query Service");
                hostBizTalkQueryService.BeginOpen(StartBizTalkQueryService, null);
            }

            if (hostEDIManagementService != null && hostEDIManagementService.State != CommunicationState.Opening && hostEDIManagementService.State != CommunicationState.Opened && hostEDIManagementService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint  EDI Management Service");
                hostEDIManagementService.BeginOpen(StartEDIManagementService, null);
            }

            if (hostEnvironmentMgmtService != null && hostEnvironmentMgmtService.State != CommunicationState.Opening && hostEnvironmentMgmtService.State != CommunicationState.Opened && hostEnvironmentMgmtService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint  Environment Management Service");
                // The callback name spells out EnvironmentManagement while the field uses
                // EnvironmentMgmt. The two are paired here and inside the callback.
                hostEnvironmentMgmtService.BeginOpen(StartEnvironmentManagementService, null);
            }

            if (hostESBManagementService != null && hostESBManagementService.State != CommunicationState.Opening && hostESBManagementService.State != CommunicationState.Opened && hostESBManagementService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint  ESB Management Service");
                hostESBManagementService.BeginOpen(StartESBManagementService, null);
            }

            if (hostRulesEngineService != null && hostRulesEngineService.State != CommunicationState.Opening && hostRulesEngineService.State != CommunicationState.Opened && hostRulesEngineService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint  Rule Engine Service");
                // StartRuleEngineService pairs with hostRulesEngineService despite the difference
                // in spelling.
                hostRulesEngineService.BeginOpen(StartRuleEngineService, null);
            }

            if (hostSchedulerService != null && hostSchedulerService.State != CommunicationState.Opening && hostSchedulerService.State != CommunicationState.Opened && hostSchedulerService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint Scheduler Service");
                hostSchedulerService.BeginOpen(StartSchedulerService, null);
            }

            if (hostTroubleshooterService != null && hostTroubleshooterService.State != CommunicationState.Opening && hostTroubleshooterService.State != CommunicationState.Opened && hostTroubleshooterService.State != CommunicationState.Closing)
            {
                LogInfo("OpenServiceBusEndPoints", "Opening (SB) Endpoint Troubleshooter Service");
                hostTroubleshooterService.BeginOpen(StartTroubleshooterService, null);
            }

            #endregion
        }
        /// <summary>
        /// Closes each open host one after another, then removes its database row. A host whose
        /// Close fails or times out is aborted, and its row is still removed. The order differs
        /// from Register; Admin is closed first.
        /// </summary>
        private void CloseServiceBusEndPoints()
        {
            // 30 seconds per host. Hosts close one at a time, so if all 14 time out the method
            // takes about 14 × 30 = 420 seconds, plus the aborts.
            var tsSvcBusteardown = new TimeSpan(0, 0, 0, 30);

            LogInfo("CloseServiceBusEndPoints", "Closing all REST end points with Azure Service Bus");
            #region AzureServiceBus

            // Created, Opening, Opened and Faulted hosts all pass this test. Closing a Faulted
            // host throws CommunicationObjectFaultedException, a CommunicationException, so
            // CloseHost aborts it.
            if (hostAdminService != null && hostAdminService.State != CommunicationState.Closing && hostAdminService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing Admin Service");
                CloseHost(hostAdminService, tsSvcBusteardown);
                // The name and path pair is the same one Register wrote for this service.
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameAdminService,
                    ServiceBusActivityImpl.urlAdminService);
            }

            if (hostActivityMonitoringService != null && hostActivityMonitoringService.State != CommunicationState.Closing && hostActivityMonitoringService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing Activity Monitoring Service");
                CloseHost(hostActivityMonitoringService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameActivityMonitoringService,
                    ServiceBusActivityImpl.urlActivityMonitoringService);
            }

            if (hostAdvancedEventViewerService != null && hostAdvancedEventViewerService.State != CommunicationState.Closing && hostAdvancedEventViewerService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing Advanced Event Viewer Service");
                CloseHost(hostAdvancedEventViewerService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameAdvancedEventViewerService,
                    ServiceBusActivityImpl.urlAdvancedEventViewerService);
            }

            if (hostAlertService != null && hostAlertService.State != CommunicationState.Closing && hostAlertService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing Alert Service");
                CloseHost(hostAlertService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameAlertService,
                    ServiceBusActivityImpl.urlAlertService);
            }

            if (hostAnalyticsService != null && hostAnalyticsService.State != CommunicationState.Closing && hostAnalyticsService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing Analytics Service");
                CloseHost(hostAnalyticsService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameAnalyticsDataService,
                    ServiceBusActivityImpl.urlAnalyticsDataService);
            }

            if (hostBizTalkApplicationService != null && hostBizTalkApplicationService.State != CommunicationState.Closing && hostBizTalkApplicationService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing BizTalk Application Service");
                CloseHost(hostBizTalkApplicationService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameBizTalkApplicationService,
                    ServiceBusActivityImpl.urlBizTalkApplicationService);
            }

            if (hostBizTalkGroupService != null && hostBizTalkGroupService.State != CommunicationState.Closing && hostBizTalkGroupService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing BizTalk Group Service");
                CloseHost(hostBizTalkGroupService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameBizTalkGroupService,
                    ServiceBusActivityImpl.urlBizTalkGroupService);
            }

            if (hostBizTalkQueryService != null && hostBizTalkQueryService.State != CommunicationState.Closing && hostBizTalkQueryService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing BizTalk Query Service");
                CloseHost(hostBizTalkQueryService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameBizTalkQueryService,
                    ServiceBusActivityImpl.urlBizTalkQueryService);
            }

            if (hostEDIManagementService != null && hostEDIManagementService.State != CommunicationState.Closing && hostEDIManagementService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing EDI Management Service");
                CloseHost(hostEDIManagementService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameEDIManagementService,
                    ServiceBusActivityImpl.urlEDIManagementService);
            }

            if (hostEnvironmentMgmtService != null && hostEnvironmentMgmtService.State != CommunicationState.Closing && hostEnvironmentMgmtService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing Environment Management Service");
                CloseHost(hostEnvironmentMgmtService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameEnvironmentMgmtService,
                    ServiceBusActivityImpl.urlEnvironmentMgmtService);
            }

            if (hostESBManagementService != null && hostESBManagementService.State != CommunicationState.Closing && hostESBManagementService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing ESB Management Service");
                CloseHost(hostESBManagementService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameESBManagementService,
                    ServiceBusActivityImpl.urlESBManagementService);
            }

            if (hostRulesEngineService != null && hostRulesEngineService.State != CommunicationState.Closing && hostRulesEngineService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing Rule Engine Service");
                CloseHost(hostRulesEngineService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameRulesEngineService,
                    ServiceBusActivityImpl.urlRulesEngineService);
            }

            if (hostSchedulerService != null && hostSchedulerService.State != CommunicationState.Closing && hostSchedulerService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing Scheduler Service");
                CloseHost(hostSchedulerService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameSchedulerService,
                    ServiceBusActivityImpl.urlSchedulerService);
            }

            if (hostTroubleshooterService != null && hostTroubleshooterService.State != CommunicationState.Closing && hostTroubleshooterService.State != CommunicationState.Closed)
            {
                LogInfo("CloseServiceBusEndPoints", "Closing Troubleshooter Service");
                CloseHost(hostTroubleshooterService, tsSvcBusteardown);
                DatabaseHelper.RemoveServiceBusRegistrationUri(ServiceBusActivityImpl.svcnameTroubleshooterService,
                    ServiceBusActivityImpl.urlTroubleshooterService);
            }

            #endregion
        }

        /// <summary>
        /// Completion callbacks passed to BeginOpen. Each one logs and calls EndOpen, and an open
        /// failure is logged as a warning instead of being raised here.
        /// </summary>
        private void StartActivityMonitoringService(IAsyncResult ar)
        {
            // The field is read when the callback runs, not when BeginOpen was called.
            // NeedsNewHost refuses to replace a host in the Opening state, so the field still
            // holds the host being opened.
            LogInfo("StartActivityMonitoringService", "Callback for ActivityMonitoringService Opening");
            CompleteOpen(hostActivityMonitoringService, ar, "StartActivityMonitoringService");
        }

        private void StartAdminService(IAsyncResult ar)
        {
            LogInfo("StartAdminService", "Callback for AdminService Opening");
            CompleteOpen(hostAdminService, ar, "StartAdminService");
        }

        private void StartAdvancedEventViewerService(IAsyncResult ar)
        {
            LogInfo("StartAdminService", "Callback for AdvancedEventViewer Opening");
            CompleteOpen(hostAdvancedEventViewerService, ar, "StartAdvancedEventViewerService");
        }

        private void StartAlertService(IAsyncResult ar)
        {
            LogInfo("StartAlertService", "Callback for AlertService Opening");
            CompleteOpen(hostAlertService, ar, "StartAlertService");
        }

        private void StartAnalyticsService(IAsyncResult ar)
        {
            LogInfo("StartAnalyticsService", "Callback for Analytics Service Opening");
            // Reads hostAnalyticsService, the field whose BeginOpen named this callback.
            CompleteOpen(hostAnalyticsService, ar, "StartAnalyticsService");
        }

        private void StartBizTalkApplicationService(IAsyncResult ar)
        {
            LogInfo("StartBizTalkApplicationService", "Callback for BizTalkApplicationService Opening");
            CompleteOpen(hostBizTalkApplicationService, ar, "StartBizTalkApplicationService");
        }

        private void StartBizTalkGroupService(IAsyncResult ar)
        {
            LogInfo("StartBizTalkGroupService", "Callback for BizTalkGroupService Opening");
            CompleteOpen(hostBizTalkGroupService, ar, "StartBizTalkGroupService");
        }

        private void StartBizTalkQueryService(IAsyncResult ar)
        {
            LogInfo("StartBizTalkQueryService", "Callback for BizTalkQueryService Opening");
            CompleteOpen(hostBizTalkQueryService, ar, "StartBizTalkQueryService");
        }

        private void StartEDIManagementService(IAsyncResult ar)
        {
            LogInfo("StartEDIManagementService", "Callback for EDIManagementService Opening");
            CompleteOpen(hostEDIManagementService, ar, "StartEDIManagementService");
        }

        private void StartEnvironmentManagementService(IAsyncResult ar)
        {
            LogInfo("StartEnvironmentManagementService", "Callback for Environment Management Service Opening");
            // Reads hostEnvironmentMgmtService, whose BeginOpen in OpenServiceBusEndPoints named
            // this callback.
            CompleteOpen(hostEnvironmentMgmtService, ar, "StartEnvironmentManagementService");
        }

        private void StartESBManagementService(IAsyncResult ar)
        {
            LogInfo("StartESBManagementService", "Callback for ESBManagementService Opening");
            CompleteOpen(hostESBManagementService, ar, "StartESBManagementService");
        }

        private void StartRuleEngineService(IAsyncResult ar)
        {
            LogInfo("StartRuleEngineService", "Callback for RuleEngineService Opening");
            CompleteOpen(hostRulesEngineService, ar, "StartRuleEngineService");
        }

        private void StartSchedulerService(IAsyncResult ar)
        {
            LogInfo("StartSchedulerService", "Callback for SchedulerService Opening");
            CompleteOpen(hostSchedulerService, ar, "StartSchedulerService");
        }

        private void StartTroubleshooterService(IAsyncResult ar)
        {
            LogInfo("StartTroubleshooterService", "Callback for Troubleshooter Service Opening");
            CompleteOpen(hostTroubleshooterService, ar, "StartTroubleshooterService");
        }



        /// <summary>
        /// Requests a WRAP access token from the access control service tied to the namespace and
        /// returns it as a complete Authorization header value. A new token is requested on every
        /// call and none is cached.
        /// </summary>
        private static string GetWrapAccessToken(string serviceNamespace, string issuerName, string issuerPassword)
        {
            //Create a  WRAP Token
            var acsEndpoint =
                $"https://{serviceNamespace}-sb.accesscontrol.windows.net/WRAPv0.9/";
            // The scope is the http form of the namespace's relay address. The token is issued for
            // that scope, while the probe itself goes over https.
            var relyingPartyAddress = $"http://{serviceNamespace}.servicebus.windows.net/";
            // Each value is percent-escaped, so an access key containing '&', '=' or '+' still
            // arrives as a single form field.
            var parameters = "wrap_scope=" + Uri.EscapeDataString(relyingPartyAddress) + "&wrap_name=" +
                             Uri.EscapeDataString(issuerName) + "&wrap_password=" + Uri.EscapeDataString(issuerPassword);
            string wrapToken;
            using (var webClient = new WebClient())
            {
                // UploadString posts the parameters as the request body and returns the response
                // text. A non-success status throws a WebException out of this method.
                var token = webClient.UploadString(acsEndpoint, "POST", parameters);
                // Takes the value of the first name=value pair and unescapes it. For a response
                // "a=x%2By&b=60", Split('&')[0] is "a=x%2By", Split('=')[1] is "x%2By", and
                // unescaping gives "x+y".
                wrapToken = Uri.UnescapeDataString(token.Split('&')[0].Split('=')[1]);
            }

            // For the token x+y the header value is WRAP access_token="x+y", with the quotes
            // included.
            var wrapAuthorization = "WRAP access_token=\"" + wrapToken + "\"";

            return wrapAuthorization;
        }

        /// <summary>
        /// Counts the services as registered when the Admin endpoint's GetAllConfiguredEnvironments
        /// answers through the relay with JSON. Only that one endpoint is probed, so the other
        /// thirteen hosts do not affect the result.
        /// </summary>
        private static bool IsServicesAlreadyRegistered(string serviceNamespace, string issuerName, string issuerPassword)
        {
            var result = GetWrapAccessToken(serviceNamespace, issuerName, issuerPassword);

            // Built by hand from the Admin path. It matches urlAdminService, and the probe reaches
            // the hosted Admin endpoint only while the two agree.
            var uri = $"https://{serviceNamespace}.servicebus.windows.net/Services.REST/AdminService.svc/GetAllConfiguredEnvironments";
            using (var webClient = new WebClient())
            {
                // The binding requires a relay access token, so the request carries the WRAP
                // header built above.
                webClient.Headers["Authorization"] = result;
                var response = webClient.DownloadString(uri);
                // A body starting with "<feed" gives false, and so does any other body that does
                // not start with "{". For example, "{...}" gives true and "<html>" gives false. A
                // non-success status throws instead of returning either value.
                if (response.StartsWith("<feed"))
                    return false;
                if (response.StartsWith("{"))
                    return true;
            }

            return false;
        }
    }

}
