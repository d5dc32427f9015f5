/*
 * Drives an incident management web service through the generated IncidentAccessClient proxy,
 * using WS-Management style operations. Main reads host, port, user and password and gets a proxy
 * from getProxy. It then takes one incident through create, get, put, close and reopen, enumerates
 * and pulls Critical incidents, and runs the bulk actions on them. After that it edits annotations
 * and custom attributes, starts an operator action, and finally subscribes, renews and
 * unsubscribes. Each do* wrapper builds its own resource URI and timeout, plus a one-entry
 * IncidentID selector where a single incident is meant. Filters are sent as XML made by serialize,
 * and pulled items are turned back into objects by deserialize.
 */
using System;
using Zalvofen.RenreTro.BusinessService.Utility.HPOM;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Collections.Generic;
using System.Xml;
using System.Text;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Xml.Serialization;
using System.IO;
using System.ServiceModel.Description;


namespace Zalvofen.RenreTro.BusinessService.Utility.HPOM
{
    /// <summary>
    /// Holds no instance fields of its own; Main creates an instance only to reach the non-static
    /// wrappers, and every wrapper takes the proxy as an argument.
    /// </summary>
    public class OMIncidentWsClient
    {
        /// <summary>
        /// Certificate callback that getProxy registers: it accepts the server certificate only
        /// when the platform reported no SSL policy errors, so a name mismatch or an untrusted
        /// chain makes the HTTPS call fail.
        /// </summary>
        static bool customCertificateValidation (object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error) {

            return error == SslPolicyErrors.None;
        }

        /// <summary>
        /// Prints usage and returns when fewer than four arguments are given; any extra arguments
        /// are ignored. The steps run in a fixed order because later ones use earlier results. Any
        /// service failure throws out of Main, so the closing of the proxy at the end is reached
        /// only when every step succeeds.
        /// </summary>
        public static void Main(string[] args) {
        
            OMIncidentWsClient program = new OMIncidentWsClient();
            if(args == null || args.Length < 4)
            {
                usage();
                return;
            }
            string host = args[0];
            string port = args[1];
            string user = args[2];
            string password = args[3];

            IncidentAccessClient proxy = null;
            // getProxy returns null only when host or port is null, and in that case the whole
            // sequence below is skipped.
            proxy = getProxy(host, port, user, password);
            
                 String incidentID = "";

            if (proxy != null)
            {
                // generate a new incident using CMA "Application"
                Incident newIncidentWithCMA = generateNewIncidentWithCMA(host);
                // doCreate returns the ID read from the reply's reference parameters; that ID is
                // the key for the get, close and reopen calls that follow.
                incidentID = program.doCreate(newIncidentWithCMA, proxy);

                // get the new Incident and update its property Severity
                Incident newIncident = program.doGet(incidentID, proxy);
                // Severity is changed on the fetched copy, and doPut sends the whole incident back
                // keyed by its IncidentID, so the Get must come first for the other fields to
                // carry the server's values.
                newIncident.Severity = "Critical";
                program.doPut(newIncident, proxy);

                // close / reopen the Incident
                program.doClose(incidentID, proxy);
                program.doReopen(incidentID, proxy);

                // enumerate / pull events filtered by Severity
                IncidentEnumerationFilter filter = new IncidentEnumerationFilter();
                filter.Severity = new string[] { "Critical" };
                // doEnumerate sends the Severity filter serialized under FILTER_DIALECT_URI, and
                // the context it returns is what doPull needs to fetch the matching incidents.
                EnumerationContextType ctx = program.doEnumerate(proxy, filter);
                // Only one pull is made, asking for at most 100 items, so only that first batch of
                // matches is processed below.
                List<Incident> incidents = program.doPull(ctx, proxy);
                Incident tmpIncident = null;
                // borIncidents holds every pulled ID in list order for the bulk calls; an empty
                // pull gives an empty array.
                string[] borIncidents = new string[incidents.Count];
                for (int i = 0; i < incidents.Count; i++)
                {
                    Incident inc = incidents[i];
                    borIncidents[i] = inc.IncidentID;
                    // Keeps the last incident in the list whose operations extension has an
                    // operator action with its action type specified; that incident becomes the
                    // target of doStartAction. Extensions is read without a null check, so each
                    // pulled incident must carry it.
                    if (inc.Extensions.OperationsExtension != null && inc.Extensions.OperationsExtension.OperatorAction != null && inc.Extensions.OperationsExtension.OperatorAction.ActionTypeSpecified)
                    {
                        tmpIncident = inc;
                    }
                }
                // do bulk actions on Incidents
                program.doCloseMany(borIncidents, proxy);
                program.doReopenMany(borIncidents, proxy);
                program.doOwnMany(borIncidents, proxy);
                program.doDisownMany(borIncidents, proxy);

                // interact on one of the new Incidents with some examples
                Incident tmpNotSoNewIncident = program.doGet(newIncident.IncidentID, proxy);
                program.doAddAnnotation(tmpNotSoNewIncident.IncidentID, "new Test Annotation", proxy);
                // Index 1 takes the second annotation returned after the new one was added, so the
                // incident must hold at least two annotations or the indexer throws
                // IndexOutOfRangeException.
                Annotation tmpAnnotation = program.doGetAnnotations(tmpNotSoNewIncident.IncidentID, proxy)[1];
                tmpAnnotation.Text = "Updated Annotation";
                // Only the annotation's ID and its new text are used; doUpdateAnnotation copies
                // them into an UpdateAnnotation message.
                program.doUpdateAnnotation(tmpNotSoNewIncident.IncidentID, tmpAnnotation, proxy);
                // The same annotation ID is then used to delete the annotation that was just
                // updated.
                program.doDeleteAnnotation(tmpNotSoNewIncident.IncidentID, tmpAnnotation.ID, proxy);
                
                CustomAttribute newCustomAttribute = new CustomAttribute();
                newCustomAttribute.Key = "myNewAttr";
                newCustomAttribute.Text = "myNewAttrText";
                // The attribute is set and then deleted by its Key, which doDeleteCustomAttribute
                // sends as the attribute identifier.
                program.doSetCustomAttribute(tmpNotSoNewIncident.IncidentID, newCustomAttribute, proxy);
                program.doDeleteCustomAttribute(tmpNotSoNewIncident.IncidentID, newCustomAttribute.Key, proxy);

                // Sends back the copy fetched before the annotation and attribute calls, keyed by
                // its IncidentID.
                program.doPut(tmpNotSoNewIncident, proxy);
                
                // do actions with one of the incidents
                if (tmpIncident != null)
                {
                    // Runs only when the pull found an incident with a specified operator action
                    // type; otherwise no action is started.
                    program.doStartAction(tmpIncident.IncidentID, proxy, ActionType.OperatorAction);
                }

                // subscribe to some Events
                IncidentEventingFilter subscrFilter = new IncidentEventingFilter();
                // The eventing filter takes several severities plus an application name, and
                // doSubscribe serializes it under the same dialect as the enumeration filter.
                subscrFilter.Severity = new string[] { "Critical", "Normal" };
                subscrFilter.Application = "applicationname";
                // doSubscribe wraps the subscription identifier from the reply in an
                // EnumerationContextType, and doRenew and doUnsubscribe pass its Text[0] to the
                // service, so both must be given this returned object.
                EnumerationContextType subscr = program.doSubscribe(proxy, subscrFilter);
                program.doRenew(subscr, proxy);
                program.doUnsubscribe(subscr, proxy);
            }

            if (proxy != null)
            {
                // Releases the proxy's channel once every step above has finished.
                proxy.Close();
                proxy = null;
            }
        }
        
        /// <summary>
        /// Prints the expected argument order, which matches the args indexes read in Main.
        /// </summary>
        private static void usage()
        {
            System.Console.WriteLine("Usage: ");
            System.Console.WriteLine("<OmWsClient> <host> <port> <username> <password>");
        }
        
        /// <summary>
        /// Builds the incident that Main passes to doCreate. It has Major severity, this machine's
        /// name as the emitting node's DNS name, and an operations extension holding one custom
        /// attribute and an application name.
        /// </summary>
        private static Incident generateNewIncidentWithCMA(string host)
        {
            NodePropertiesType nodeProps = new NodePropertiesType();
            nodeProps.DnsName = System.Environment.MachineName;
            NodeReferenceType emittingNode = new NodeReferenceType();
            emittingNode.NodeProperties = nodeProps;

            // create a list of our own Custom Message Attributes
            List<CustomAttribute> customAttributes = new List<CustomAttribute>();

            CustomAttribute CMA = new global::Zalvofen.RenreTro.BusinessService.Utility.HPOM.CustomAttribute();
            CMA.Key = "TestCMA1";
            CMA.Text = "TestCMAValue1";
            customAttributes.Add(CMA);

            OperationsExtension extension = new OperationsExtension();
            // The list is copied into an array because the extension's property is an array; any
            // attribute added to the list before this line is sent with the incident.
            extension.CustomAttributes = customAttributes.ToArray();
            extension.Application = "RenreTro";

            Incident newIncident = new global::Zalvofen.RenreTro.BusinessService.Utility.HPOM.Incident();
            newIncident.Severity = "Major";
            newIncident.EmittingNode = emittingNode;
            newIncident.Title = "RenreTro Generated Test Incident - 1";
            newIncident.Extensions = new IncidentExtensionsType();
            newIncident.Extensions.OperationsExtension = extension;

            return newIncident;
        }

        /// <summary>
        /// Creates a client for the endpoint configuration WsManIncidentBinding_IncidentAccess,
        /// aimed at an https address built from host, port and a fixed service path. For example,
        /// host srv and port 8443 give srv:8443 after the https scheme. Returns null when host or
        /// port is null, and the format of either value is not checked.
        /// </summary>
        public  static IncidentAccessClient getProxy(string host, string port, string user, string password) {
            IncidentAccessClient proxy = null;

            if (host != null && port != null)
            {
                //Use our own URL and webservice
                EndpointAddress wsUrl = new EndpointAddress(
"https://" + host + ":" + port + "/opr-webservice/Incident.svc");
                // The constructor pairs the named endpoint configuration with wsUrl, and the same
                // address is then assigned to the endpoint again.
                proxy = new IncidentAccessClient("WsManIncidentBinding_IncidentAccess", wsUrl);
                //TEMPORARY FIX
                proxy.Endpoint.Address = wsUrl;

                // use the HP defined Binding, WsManIncidentBinding, as the endpoint configuration names it (Mono's
                // CustomBinding(string) reads no configuration: the binding it makes has no elements)
                // configure the user credentials
                ClientCredentials credentials = proxy.ClientCredentials;
                // User name and password are set only when the credentials object and its UserName
                // part exist; otherwise the proxy is returned without them.
                if (credentials != null)
                {
                    if (credentials.UserName != null)
                    {
                        credentials.UserName.UserName = user;
                        credentials.UserName.Password = password;
                    }
                }
                //set the delegate for the certificate validation callback
                ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(customCertificateValidation);
            }
            // The callback added above goes on the process-wide ServicePointManager, so it covers
            // every HTTPS request made through it, and each call to getProxy appends one more copy
            // of the handler.
            return proxy;
        }

        /// <summary>
        /// Sends an Enumerate request with an empty selector set and a ten-minute operation
        /// timeout, written as the xs:duration PT10M0.000S. With a null filter, Enumerate.Filter
        /// stays unset and the request carries no filter. The returned context is printed to the
        /// console and then passed on to doPull, so its Text must hold at least one entry.
        /// </summary>
        public EnumerationContextType doEnumerate(IncidentAccessClient proxy, IncidentEnumerationFilter enumFilter)
        {
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            Enumerate enuType = new Enumerate();
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";

            if (enumFilter != null)
            {
                FilterType filter1 = new FilterType();
                filter1.Dialect = FILTER_DIALECT_URI;
                // The filter object is serialized to an XmlElement and placed in the filter's Any
                // content, and the dialect tells the service how to read that element.
                filter1.Any = new XmlNode[] { serialize(typeof(IncidentEnumerationFilter), enumFilter) };
                enuType.Filter = filter1;
            }
            EnumerationContextType enumType = proxy.EnumerateOp(resourceUri, selectors, operationTimeout, enuType).EnumerationContext;
            System.Console.WriteLine("<Context>" + enumType.Text[0] + "</Context>");
            return enumType;
        }

        public List<Incident> doPull(EnumerationContextType context, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            Pull pullResquestValue = new Pull();
            pullResquestValue.EnumerationContext = context;
            // MaxElements and MaxTime are strings in these types; the values ask for up to 100
            // incidents and a wait of at most one minute (PT1M0.000S).
            pullResquestValue.MaxElements = "100";
            pullResquestValue.MaxTime = "PT1M0.000S";
            ItemListType items = proxy.PullOp(resourceUri, operationTimeout, pullResquestValue).Items;
            List<Incident> objects = new List<Incident>();
            //deserializing to the required type
            if (items.Any.Length > 0)
            {
                // Each item is turned into an Incident by deserialize, so one item that fails to
                // parse makes the whole pull throw InvalidOperationException.
                foreach (XmlElement treeValue in items.Any)
                {
                    Incident obj = (Incident)deserialize(typeof(Incident), treeValue);
                    objects.Add(obj);
                }

            }
            return objects;
        }

        /// <summary>
        /// Subscribes in pull delivery mode with a ten-minute expiry. The inner text of the reply's
        /// first Any element is taken as the subscription identifier. When the reply has no Any
        /// content, the returned context holds a null Text[0].
        /// </summary>
        public EnumerationContextType doSubscribe(IncidentAccessClient proxy, IncidentEventingFilter subscrFilter)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            Subscribe susbcrReqType = new Subscribe();
            susbcrReqType.Delivery = new DeliveryType();
            // In WS-Management, pull delivery means events are fetched by the client rather than
            // pushed to it.
            susbcrReqType.Delivery.Mode = "http://schemas.dmtf.org/wbem/wsman/1/wsman/Pull";
            susbcrReqType.Expires = "PT10M0.000S";
            if (subscrFilter != null)
            {
                FilterType1 filter1 = new FilterType1();
                filter1.Dialect = FILTER_DIALECT_URI;
                filter1.Any = new XmlNode[] { serialize(typeof(IncidentEventingFilter), subscrFilter) };
                susbcrReqType.Filter = filter1;
            }
            String enumType = null;
            SubscribeResponse resposne = proxy.SubscribeOp(resourceUri, operationTimeout, susbcrReqType);
            if (resposne.Any != null)
            {
                enumType = resposne.Any[0].InnerText;
            }
            EnumerationContextType ctx = new global::Zalvofen.RenreTro.BusinessService.Utility.HPOM.EnumerationContextType();
            ctx.Text = new string[1];
            ctx.Text[0] = enumType;
            return ctx;
        }

        /// <summary>
        /// Renews the subscription named by context.Text[0] for another ten minutes; PT10M0.00S
        /// here and PT10M0.000S elsewhere express the same duration.
        /// </summary>
        public void doRenew(EnumerationContextType context, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.00S";
            Renew ren = new Renew();
            ren.Expires = "PT10M0.00S";
            proxy.RenewOp(context.Text[0], resourceUri, operationTimeout, ren);
        }

        /// <summary>
        /// Ends the subscription named by context.Text[0], using a Unsubscribe message whose fields
        /// are left unset.
        /// </summary>
        public void doUnsubscribe(EnumerationContextType context, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.00S";
            Unsubscribe unsub = new Unsubscribe();

            proxy.UnsubscribeOp(context.Text[0], resourceUri, operationTimeout, unsub);
        }

        /// <summary>
        /// Returns the inner text of the first reference parameter of the returned endpoint
        /// reference, which Main uses as the IncidentID, so the reply must contain at least one
        /// reference parameter.
        /// </summary>
        public string doCreate(Incident newIncident, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.00S";

            EndpointReferenceType returnedEr = proxy.Create(resourceUri, operationTimeout, newIncident);
            string returnedIncidentID = returnedEr.ReferenceParameters.Any[0].InnerText;

            return returnedIncidentID;
        }

        /// <summary>
        /// Put takes the incident by ref, so the returned object is whatever the proxy left in
        /// updatedInc after the call, which may be a different instance from updInc.
        /// </summary>
        public Incident doPut(Incident updInc, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = updInc.IncidentID;
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            Incident updatedInc = updInc;
            proxy.Put(resourceUri, selectors, operationTimeout, ref updatedInc);

            return updatedInc;
        }

        /// <summary>
        /// This and the single-incident wrappers below build the same one-entry selector set named
        /// IncidentID, which is how the service is told which incident to act on.
        /// </summary>
        public Incident doGet(string incidentID, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            Incident gotIncident = proxy.Get(resourceUri, selectors, operationTimeout);

            return gotIncident;
        }

        /// <summary>
        /// Sends a Release request carrying the given enumeration context, the kind of object
        /// doEnumerate returns.
        /// </summary>
        public void doRelease(EnumerationContextType context, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            Release release = new Release();
            release.EnumerationContext = context;
            proxy.ReleaseOp(resourceUri, operationTimeout, release);
        }

        public void doClose(string incidentID, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            proxy.Close(resourceUri, selectors, operationTimeout);
        }

        /// <summary>
        /// The bulk wrappers send the ID array with no selector set, so the IDs alone name the
        /// incidents.
        /// </summary>
        public void doCloseMany(string[] incidentIDs, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            proxy.CloseMany(resourceUri, operationTimeout, incidentIDs);
        }

        public void doReopen(string incidentID, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            proxy.Reopen(resourceUri, selectors, operationTimeout);
        }

        public void doReopenMany(string[] incidentIDs, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            proxy.ReopenMany(resourceUri, operationTimeout, incidentIDs);
        }

        public void doOwnMany(string[] incidentIDs, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            proxy.OwnMany(resourceUri, operationTimeout, incidentIDs);
        }

        public void doDisownMany(string[] incidentIDs, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            proxy.DisownMany(resourceUri, operationTimeout, incidentIDs);
        }

        /// <summary>
        /// The annotation text is passed as a plain string, and nothing from the reply is returned
        /// to the caller.
        /// </summary>
        public void doAddAnnotation(string incidentID, string annotationText, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            proxy.AddAnnotation(resourceUri, selectors, operationTimeout, annotationText);
        }

        /// <summary>
        /// Only the ID and Text of the given Annotation are sent; any other fields on it are not
        /// used.
        /// </summary>
        public void doUpdateAnnotation(string incidentID, Annotation anno, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            UpdateAnnotation updateAnnotationMessage = new UpdateAnnotation();
            updateAnnotationMessage.AnnotationId = anno.ID;
            updateAnnotationMessage.AnnotationText = anno.Text;
            proxy.UpdateAnnotation(resourceUri, selectors, operationTimeout, updateAnnotationMessage);
        }

        public void doDeleteAnnotation(string incidentID, string annotationID, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            proxy.DeleteAnnotation(resourceUri, selectors, operationTimeout, annotationID);
        }

        /// <summary>
        /// Returns the array exactly as the proxy gave it, and Main indexes straight into it.
        /// </summary>
        public Annotation[] doGetAnnotations(string incidentID, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            Annotation[] retValue = proxy.GetAnnotations(resourceUri, selectors, operationTimeout);

            return retValue;
        }

        /// <summary>
        /// The whole CustomAttribute, key and text together, is sent in one call.
        /// </summary>
        public void doSetCustomAttribute(string incidentID, CustomAttribute customAttribute, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            proxy.SetCustomAttribute(resourceUri, selectors, operationTimeout, customAttribute);
        }

        /// <summary>
        /// customAttributeID is the value Main passes as the attribute's Key.
        /// </summary>
        public void doDeleteCustomAttribute(string incidentID, string customAttributeID, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            proxy.DeleteCustomAttribute(resourceUri, selectors, operationTimeout, customAttributeID);
        }

        /// <summary>
        /// Starts the action of the given ActionType on one incident; doStopAction below sends the
        /// same request shape to StopAction.
        /// </summary>
        public void doStartAction(string incidentID, IncidentAccessClient proxy, ActionType actionType)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            proxy.StartAction(resourceUri, selectors, operationTimeout, actionType);
        }

        public void doStopAction(string incidentID, IncidentAccessClient proxy, ActionType actionType)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            proxy.StopAction(resourceUri, selectors, operationTimeout, actionType);
        }

        /// <summary>
        /// Returns the instruction text string from the service without changes.
        /// </summary>
        public string doGetInstructionText(string incidentID, IncidentAccessClient proxy)
        {
            attributableURI resourceUri = new attributableURI();
            resourceUri.Value = "http://schemas.hp.com/ism/ServiceOperation/IncidentManagement/1/Incident";
            attributableDuration operationTimeout = new attributableDuration();
            operationTimeout.Value = "PT10M0.000S";
            SelectorSetType selectors = new SelectorSetType();
            selectors.Selector = new SelectorType[1];
            selectors.Selector[0] = new SelectorType();
            selectors.Selector[0].Name = "IncidentID";
            selectors.Selector[0].Text = incidentID;
            string returnedInstructionText = proxy.GetInstructionText(resourceUri, selectors, operationTimeout);

            return returnedInstructionText;
        }

        /// <summary>
        /// Reads the element's OuterXml through a new XmlSerializer for the given type. Any
        /// failure, such as malformed XML or a type mismatch, is rethrown as
        /// InvalidOperationException with the original exception as the inner one. Callers cast the
        /// result to the type they asked for.
        /// </summary>
        public object deserialize(Type type, XmlElement tree) 
        {
            object returnObj = null;
            try
            {
                Incident obj = new Incident();
                // Create the XmlSerializer
                XmlSerializer xsManifest = new XmlSerializer(type);
                StringReader reader = new StringReader(tree.OuterXml);
                // Deserialize the data and read it into an object
                returnObj = xsManifest.Deserialize(reader);
            }
            catch (Exception e)
            {
                throw new InvalidOperationException("Failed to create object from xml string", e);
            }
            return returnObj;
        }

        /// <summary>
        /// Serializes obj with XmlSerializer into a UTF-8 memory stream, decodes the written bytes
        /// back into a string and parses it, so the root element can go into a filter's Any content
        /// as an XmlElement.
        /// </summary>
        public static XmlElement serialize(Type type, object obj)
        {
            XmlSerializer xsManifest = new XmlSerializer(type);
            MemoryStream stream = new MemoryStream();
            //Write the data into memory
            XmlTextWriter writer = new XmlTextWriter(stream, Encoding.UTF8);
            // Serialize data to the XmlTextWriter
            xsManifest.Serialize(writer, obj);
            // Convert the data into XmlDocument object
            XmlDocument document = new XmlDocument();
            // The bytes written to the stream are decoded as UTF-8 text and trimmed before they are parsed.
            string docValue = new string(Encoding.UTF8.GetChars(stream.GetBuffer(), 0, (int)stream.Length)).TrimStart('\uFEFF').Trim();
            // GetBuffer can be longer than the written data, so only stream.Length bytes are
            // decoded. Encoding.UTF8 writes a byte order mark, which decodes to U+FEFF and is
            // stripped so that the string given to LoadXml starts at the XML itself.
            document.LoadXml(docValue);


            // The returned element still belongs to this new XmlDocument; callers only place it in
            // a filter's Any array.
            return document.DocumentElement;
        }

        /// <summary>
        /// Dialect URI shared by doEnumerate and doSubscribe, marking the serialized element as the
        /// service's incident filter.
        /// </summary>
        private static  string FILTER_DIALECT_URI = "http://schemas.hp.com/opr/ws/ServiceOperation/IncidentManagement/1/IncidentFilter";
    }
}
