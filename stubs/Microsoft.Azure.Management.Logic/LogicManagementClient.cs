// Stand-in for Microsoft.Azure.Management.Logic.LogicManagementClient (Azure Logic Apps management SDK), which no
// registry serves. Azure Resource Manager is a host that is not here: no request leaves this machine; lists come back
// empty, Get finds nothing, and changes (create/update, delete, run, resubmit) are accepted and dropped.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Azure.Management.Logic.Models;
using Microsoft.Rest;
using Microsoft.Rest.Azure;
using Microsoft.Rest.Azure.OData;

namespace Microsoft.Azure.Management.Logic
{
    public class LogicManagementClient
    {
        /// <summary>
        /// Both arguments are ignored, so no authentication or HTTP pipeline is set up;
        /// SubscriptionId is likewise stored and never read.
        /// </summary>
        public LogicManagementClient(ServiceClientCredentials credentials, HttpClientHandler rootHandler)
        {
        }

        public string SubscriptionId { get; set; }

        public WorkflowsOperations Workflows { get; } = new WorkflowsOperations();
        public WorkflowRunsOperations WorkflowRuns { get; } = new WorkflowRunsOperations();
        public ListOperations<WorkflowRunAction> WorkflowRunActions { get; } = new ListOperations<WorkflowRunAction>();
        public WorkflowTriggersOperations WorkflowTriggers { get; } = new WorkflowTriggersOperations();
        public WorkflowTriggerHistoriesOperations WorkflowTriggerHistories { get; } = new WorkflowTriggerHistoriesOperations();
        public ListOperations<WorkflowVersion> WorkflowVersions { get; } = new ListOperations<WorkflowVersion>();
        public IntegrationAccountsOperations IntegrationAccounts { get; } = new IntegrationAccountsOperations();
        public ListOperations<IntegrationAccountMap> IntegrationAccountMaps { get; } = new ListOperations<IntegrationAccountMap>();
        public ListOperations<IntegrationAccountSchema> IntegrationAccountSchemas { get; } = new ListOperations<IntegrationAccountSchema>();
        public ListOperations<IntegrationAccountPartner> IntegrationAccountPartners { get; } = new ListOperations<IntegrationAccountPartner>();
        public ListOperations<IntegrationAccountCertificate> IntegrationAccountCertificates { get; } = new ListOperations<IntegrationAccountCertificate>();
    }

    public class ListOperations<T>
    {
        public IPage<T> List(params string[] names)
        {
            return new Page<T>();
        }
    }

    public class WorkflowsOperations
    {
        public IPage<Workflow> ListBySubscription(ODataQuery<WorkflowFilter> odataQuery)
        {
            return new Page<Workflow>();
        }

        public IPage<Workflow> ListBySubscriptionNext(string nextPageLink)
        {
            return new Page<Workflow>();
        }

        public Workflow Get(string resourceGroupName, string workflowName)
        {
            return null;
        }

        public Workflow CreateOrUpdate(string resourceGroupName, string workflowName, Workflow workflow)
        {
            // The argument comes back as it was given. The SDK instead returns the service's copy,
            // with Id and other read-only fields filled in.
            return workflow;
        }

        public Task<Workflow> CreateOrUpdateAsync(string resourceGroupName, string workflowName, Workflow workflow)
        {
            return Task.FromResult(workflow);
        }

        public Task DeleteAsync(string resourceGroupName, string workflowName)
        {
            return Task.FromResult(0);
        }
    }

    public class WorkflowRunsOperations
    {
        public IPage<WorkflowRun> List(string resourceGroupName, string workflowName)
        {
            return new Page<WorkflowRun>();
        }

        public IPage<WorkflowRun> ListNext(string nextPageLink)
        {
            return new Page<WorkflowRun>();
        }
    }

    public class WorkflowTriggersOperations : ListOperations<WorkflowTrigger>
    {
        public Task RunAsync(string resourceGroupName, string workflowName, string triggerName)
        {
            return Task.FromResult(0);
        }
    }

    public class WorkflowTriggerHistoriesOperations : ListOperations<WorkflowTriggerHistory>
    {
        public Task ResubmitAsync(string resourceGroupName, string workflowName, string triggerName, string historyName)
        {
            return Task.FromResult(0);
        }
    }

    public class IntegrationAccountsOperations
    {
        public IPage<IntegrationAccount> ListBySubscription()
        {
            return new Page<IntegrationAccount>();
        }
    }
}

namespace Microsoft.Azure.Management.Logic
{
    /// <summary>
    /// An empty result page (no next page).
    /// </summary>
    internal class Page<T> : IPage<T>
    {
        /// <summary>
        /// A null link ends paging loops after this one empty page, so the ListNext methods are
        /// never reached by a caller that follows links.
        /// </summary>
        public string NextPageLink { get { return null; } }

        public IEnumerator<T> GetEnumerator()
        {
            return new List<T>().GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
