// Stand-in for Microsoft.ServiceBus (Azure Service Bus relay): the relay binding, credentials
// behaviour and address helper the InfoTrack Service Bus activity uses to host the REST services.
// Nothing leaves this machine: the relay binding has no transport here, so a host built on it
// fails to open. Needs <Reference Include="System.ServiceModel" /> in Microsoft.ServiceBus.csproj.
using System;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace Microsoft.ServiceBus
{
    public enum EndToEndWebHttpSecurityMode
    {
        Transport
    }

    public enum RelayClientAuthenticationType
    {
        RelayAccessToken
    }

    public static class ServiceBusEnvironment
    {
        public static Uri CreateServiceUri(string scheme, string serviceNamespace, string servicePath)
        {
            return new Uri(scheme + "://" + serviceNamespace + ".servicebus.windows.net/" + servicePath);
        }
    }

    public class TokenProvider
    {
        private TokenProvider()
        {
        }

        public static TokenProvider CreateSharedSecretTokenProvider(string issuerName, string issuerSecret)
        {
            return new TokenProvider();
        }
    }

    public class TransportClientEndpointBehavior : IEndpointBehavior
    {
        public TokenProvider TokenProvider { get; set; }

        void IEndpointBehavior.AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
        void IEndpointBehavior.ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
        void IEndpointBehavior.ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher) { }
        void IEndpointBehavior.Validate(ServiceEndpoint endpoint) { }
    }

    public class WebHttpRelayBinding : Binding
    {
        public WebHttpRelayBinding(EndToEndWebHttpSecurityMode securityMode, RelayClientAuthenticationType relayClientAuthenticationType)
        {
        }

        public override string Scheme
        {
            get { return "https"; }
        }

        public override BindingElementCollection CreateBindingElements()
        {
            return new BindingElementCollection();
        }
    }
}
