using System;
using System.Collections.Generic;
using SELVETRO.Common.Azure.Core;
using SELVETRO.Common.Azure.Models;
using Microsoft.Azure.Management.Logic;
using Microsoft.Azure.Management.Logic.Models;
using Microsoft.Rest.Azure;
using Microsoft.Rest.Azure.OData;
using System.Net.Http;
using System.Threading.Tasks;

namespace SELVETRO.Common.Azure.Managers
{
    /// <summary>
    /// Class to handle LogicApp management gets the list of available logic Apps and enables to get the workflow history and resubmit a failed run
    /// </summary>
    public class LogicAppsManager
    {
        private readonly LogicManagementClient _logicManagementClient;

        ///<summary>
        /// Constructor
        ///</summary>
        ///<param name="azureTokenRequest">AzureTokenRequest</param>
        ///<param name="handler">HttpClientHandler</param>
        ///<param name="tenantId">tenantID</param>
        ///<param name="subscriptionId"> subscriptionId</param>
        /// <exception cref="Exception"></exception>
        public LogicAppsManager(AzureTokenRequest azureTokenRequest, HttpClientHandler handler, string tenantId, string subscriptionId)
        {
            // The same handler serves both the token request and the management client.
            var client = handler;

            var azureAccessTokenManager = new AzureAccessTokenManager(azureTokenRequest, client, tenantId);

            // Token credentials are obtained once here and hold a fixed token string for the life
            // of the client.
            _logicManagementClient = new LogicManagementClient(azureAccessTokenManager.GetTokenCredentials(),
                client)
            {
                SubscriptionId = subscriptionId
            };
        }

        /// <summary>
        /// Method to get List of available Logic Apps for the subscription
        /// </summary>
        /// <param name="query">OData Query Filter that can be used to filter the request eg: new ODataQuery<WorkflowFilter> {Filter = filterString}; </param>
        /// <returns>List of LogicApp in the Subscription</returns>
        public IEnumerable<Workflow> GetLogicApps(ODataQuery<WorkflowFilter> query)
        {
            // A query object is required even when no filter is wanted.
            if (query == null)
            {
                throw new ArgumentNullException("query");
            }


            IPage<Workflow> logicAppList;
            var list = new List<Workflow>();
            // Every page is collected into memory before returning, so large subscriptions mean
            // one call per page.
            logicAppList = _logicManagementClient.Workflows.ListBySubscription(query);
            list.AddRange(logicAppList);
            // A null or empty link ends paging; the do-while re-checks the link after each page.
            if (!string.IsNullOrEmpty(logicAppList.NextPageLink))
            {
                do
                {
                    logicAppList = _logicManagementClient.Workflows.ListBySubscriptionNext(logicAppList.NextPageLink);
                    list.AddRange(logicAppList);
                } while (!string.IsNullOrEmpty(logicAppList.NextPageLink));
            }
            return list;
        }

        /// <summary>
        /// Method to Get Details of the Logic App
        /// </summary>
        /// <param name="resourceGroupName">ResourceGroupName of the Logic App</param>
        /// <param name="logicAppName">Name of the Logic App</param>
        /// <returns>The LogicApp</returns>
        public Workflow GetLogicApp(string resourceGroupName, string logicAppName)
        {
            // Empty strings are rejected as well as null, both with ArgumentNullException.
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(logicAppName))
            {
                throw new ArgumentNullException("logicAppName");
            }
            return _logicManagementClient.Workflows.Get(resourceGroupName, logicAppName);
        }

        /// <summary>
        /// Gets a list of a workflow run actions.
        /// </summary>
        /// <param name="resourceGroupName">The resource group name.</param>
        /// <param name="workflowName">The workflow name.</param>
        /// <param name="runName">The workflow run name.</param>
        /// <returns>A list of Workflow Run Actions</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public IEnumerable<WorkflowRunAction> GetWorkflowRunActions(string resourceGroupName, string workflowName, string runName)
        {
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(workflowName))
            {
                throw new ArgumentNullException("workflowName");
            }
            if (string.IsNullOrEmpty(runName))
            {
                throw new ArgumentNullException("runName");
            }
            // Returns the first page from the client; further pages are not requested.
            return _logicManagementClient.WorkflowRunActions.List(resourceGroupName, workflowName, runName);
        }

        /// <summary>Returns list of Workflow Runs</summary>
        /// <param name="resourceGroupName">Resource group name for the Laogic App</param>
        /// <param name="workflowName">Logic App Name</param>
        /// <param name="nextPageLink">Next Page link to be call, as the response is paginated.</param>
        /// <returns>List of Workflow Run</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public IPage<WorkflowRun> GetWorkflowRuns(string resourceGroupName, string workflowName, string nextPageLink = "")
        {
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(workflowName))
            {
                throw new ArgumentNullException("workflowName");
            }
            // Callers page by passing back the previous result's NextPageLink; null or empty
            // starts from the first page. Resource group and workflow name are still required when
            // a link is given.
            if (string.IsNullOrEmpty(nextPageLink))
            {
                return _logicManagementClient.WorkflowRuns.List(resourceGroupName, workflowName);
            }
            else
            {
                // ListNext uses only the link, so the resource group and workflow name play no
                // part in selecting the page.
                return _logicManagementClient.WorkflowRuns.ListNext(nextPageLink);
            }

        }

        /// <summary>
        /// Gets a list of a workflow's run trigger histories.
        /// </summary>
        /// <param name="resourceGroupName">The resource group name.</param>
        /// <param name="workflowName">The workflow name.</param>
        /// <param name="triggerName">The workflow trigger name.</param>
        /// <returns>A list of Workflow Trigger History</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public IEnumerable<WorkflowTriggerHistory> GetWorkflowTriggerHistories(string resourceGroupName, string workflowName, string triggerName)
        {
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(workflowName))
            {
                throw new ArgumentNullException("workflowName");
            }
            if (string.IsNullOrEmpty(triggerName))
            {
                throw new ArgumentNullException("triggerName");
            }
            return _logicManagementClient.WorkflowTriggerHistories.List(resourceGroupName, workflowName, triggerName);
        }

        /// <summary>
        /// Gets a list of a workflow's triggers.
        /// </summary>
        /// <param name="resourceGroupName">The resource group name.</param>
        /// <param name="workflowName">The workflow name.</param>
        /// <returns>A List of Workflow Triggers</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public IEnumerable<WorkflowTrigger> GetWorkflowTriggers(string resourceGroupName, string workflowName)
        {
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(workflowName))
            {
                throw new ArgumentNullException("workflowName");
            }
            return _logicManagementClient.WorkflowTriggers.List(resourceGroupName, workflowName);
        }

        /// <summary>
        /// Gets a list of a workflow's versions.
        /// </summary>
        /// <param name="resourceGroupName">The resource group name.</param>
        /// <param name="workflowName">The workflow name.</param>
        /// <returns>A list of Workflow Versions</returns>
        /// <exception cref="System.ArgumentNullException"></exception>
        public IEnumerable<WorkflowVersion> GetWorkflowVersions(string resourceGroupName, string workflowName)
        {
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(workflowName))
            {
                throw new ArgumentNullException("workflowName");
            }
            return _logicManagementClient.WorkflowVersions.List(resourceGroupName, workflowName);
        }

        /// <summary>
        /// Replaces the workflow if one with this name exists in the resource group, otherwise
        /// creates it.
        /// </summary>
        public Workflow CreateOrUpdate(string resourceGroupName, string workflowName, Workflow workflow)
        {
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(workflowName))
            {
                throw new ArgumentNullException("workflowName");
            }
            if (workflow == null)
            {
                throw new ArgumentNullException("workflow");
            }
            return _logicManagementClient.Workflows.CreateOrUpdate(resourceGroupName, workflowName, workflow);
        }

        /// <summary>
        /// Not async, so argument checks throw synchronously before any Task is returned.
        /// </summary>
        public Task<Workflow> CreateOrUpdateAsync(string resourceGroupName, string workflowName, Workflow workflow)
        {
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(workflowName))
            {
                throw new ArgumentNullException("workflowName");
            }
            if (workflow == null)
            {
                throw new ArgumentNullException("workflow");
            }
            return _logicManagementClient.Workflows.CreateOrUpdateAsync(resourceGroupName, workflowName, workflow);
        }

        /// <summary>
        ///     Deletes a workflow.
        /// </summary>
        /// <param name="resourceGroupName">The resource group name.</param>
        /// <param name="workflowName">The workflow name.</param>
        public async Task DeleteAsync(string resourceGroupName, string workflowName)
        {
            // Because the method is async, invalid arguments surface as a faulted Task rather than
            // a synchronous throw.
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(workflowName))
            {
                throw new ArgumentNullException("workflowName");
            }
            await _logicManagementClient.Workflows.DeleteAsync(resourceGroupName, workflowName);
        }

        /// <summary>
        /// Runs a workflow trigger.
        /// </summary>
        /// <param name="resourceGroupName">The resource group name.</param>
        /// <param name="workflowName">The workflow name.</param>
        /// <param name="triggerName">The workflow trigger name.</param>
        public async Task RunAsync(string resourceGroupName, string workflowName, string triggerName)
        {
            // As in DeleteAsync, argument errors come back through the returned Task.
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(workflowName))
            {
                throw new ArgumentNullException("workflowName");
            }
            if (string.IsNullOrEmpty(triggerName))
            {
                throw new ArgumentNullException("triggerName");
            }
            await _logicManagementClient.WorkflowTriggers.RunAsync(resourceGroupName, workflowName, triggerName);
        }

        /// <summary>
        ///  Resubmits a workflow run based on the trigger and run history.
        /// </summary>
        /// <param name="resourceGroupName">The resource group name.</param>
        /// <param name="workflow">The workflow name.</param>
        /// <param name="triggerName">The workflow trigger name.</param>
        /// <param name="identifier">The job identifier.</param>
        public async Task Resubmit(string resourceGroupName, string workflow, string triggerName, string identifier)
        {
            // Async despite lacking the Async suffix; identifier is the trigger history name to
            // replay.
            if (string.IsNullOrEmpty(resourceGroupName))
            {
                throw new ArgumentNullException("resourceGroupName");
            }
            if (string.IsNullOrEmpty(workflow))
            {
                throw new ArgumentNullException("workflow");
            }
            if (string.IsNullOrEmpty(triggerName))
            {
                throw new ArgumentNullException("triggerName");
            }
            if (string.IsNullOrEmpty(identifier))
            {
                throw new ArgumentNullException("identifier");
            }
            // workflow here is the workflow name, not a Workflow object.
            await _logicManagementClient.WorkflowTriggerHistories.ResubmitAsync(resourceGroupName, workflow, triggerName, identifier);
        }
    }
}
