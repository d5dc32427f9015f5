/*
 * Each public call first checks that the caller may run the operation, then answers from one
 * source. Query definition calls build a fresh SearchArtifactQueryBuilder. Database searches hand
 * the user's visible application names and the composite filter to BizTalkGroupSettings or
 * BizTalkMgmtDb. Catalog searches first narrow the catalog's application names by access and by
 * the ApplicationName filter, then fetch each application's artifacts and filter them in memory
 * with the private Matches helpers. In every search the access list uses null to mean no
 * restriction and an empty list to mean nothing visible.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Zalvofen.RenreTro.BusinessService.ApiSecurity;
using Zalvofen.RenreTro.BusinessService.EntityObjects;
using Zalvofen.RenreTro.BusinessService.License;
using Zalvofen.RenreTro.BusinessService.Managers.Database;
using Zalvofen.RenreTro.BusinessService.Managers.ExplorerOM;
using Zalvofen.RenreTro.BusinessService.Query;
using Zalvofen.RenreTro.BusinessService.Utility;

namespace Zalvofen.RenreTro.BusinessService.Main
{
    /// <summary>
    /// The artifact search of one environment: the searchable kinds, their filter properties and
    /// values (SearchArtifactQueryBuilder), and the searches themselves. Orchestrations, ports and
    /// receive locations are searched in the management database (BizTalkGroupSettings,
    /// BizTalkMgmtDb), applications, schemas, maps and pipelines in the ExplorerOM catalog. The
    /// plain searches see only the applications the user's access policy grants; the SearchAll*
    /// variants search every application of the group.
    /// </summary>
    [LicenseProvider(typeof(RenreTroLicenseProvider))]
    public class SearchArtifactBusinessService
    {
        /// <summary>
        /// Member name the Name filter descriptors are looked up under; the receive port, pipeline,
        /// schema, transform and application searches all use it.
        /// </summary>
        private const string NameMember = "Name";

        /// <summary>
        /// Environment fixed at construction and shared by every authorization check, builder,
        /// manager and database object this class creates.
        /// </summary>
        private readonly BizTalkEnvironmentSetting setting;

        public SearchArtifactBusinessService(BizTalkEnvironmentSetting setting)
        {
            this.setting = setting;
        }

        #region Query definition

        public GetSearchArtifactQueryDefinitionListResponse sys_SearchArtifact_GetSearchArtifactQueryDefinitionList()
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.sys_SearchArtifact_GetSearchArtifactQueryDefinitionList, true);
            // A new query builder per call, so nothing about definitions is kept between calls on
            // this instance.
            return new GetSearchArtifactQueryDefinitionListResponse { success = true, searchArtifactQueryDefinitionList = new SearchArtifactQueryBuilder(setting).GetSearchArtifactQueryDefinitionCollection() };
        }

        public GetPropertyListForQueryResponse sys_SearchArtifact_GetPropertyListForQuery(SearchArtifactQueryType queryType)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.sys_SearchArtifact_GetPropertyListForQuery, true);
            return new GetPropertyListForQueryResponse { success = true, propertyInfoList = new SearchArtifactQueryBuilder(setting).GetPropertyListForQuery(queryType) };
        }

        public GetValueListForPropertyResponse sys_SearchArtifact_GetValueListForProperty(SearchArtifactQueryType queryType, string propertyName)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.sys_SearchArtifact_GetValueListForProperty, true);
            // The requested property name is echoed back in the response beside its values.
            return new GetValueListForPropertyResponse { success = true, propertyName = propertyName, valueList = new SearchArtifactQueryBuilder(setting).GetValueListForProperty(queryType, propertyName) };
        }

        #endregion

        #region Searches

        public SearchOrchestrationsResponse SearchOrchestrations(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchOrchestrations, true);
            // GetUserApplicationNames returns null when all applications are granted, which here
            // searches without an application restriction.
            return new SearchOrchestrationsResponse { success = true, orchestrations = new BizTalkGroupSettings(setting).GetOrchestrationsSearch(GetUserApplicationNames(), query.compositeFilter, maxMatches) };
        }

        public SearchSendPortsResponse SearchSendPorts(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchSendPorts, true);
            return new SearchSendPortsResponse { success = true, sendPorts = new BizTalkGroupSettings(setting).GetSendPortsSearch(GetUserApplicationNames(), query.compositeFilter, maxMatches) };
        }

        public SearchSendPortsResponse SearchAllSendPorts(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchAllSendPorts, true);
            // Null in place of the user's list searches every application of the group, whatever
            // the access policy grants.
            return new SearchSendPortsResponse { success = true, sendPorts = new BizTalkGroupSettings(setting).GetSendPortsSearch(null, query.compositeFilter, maxMatches) };
        }

        public SearchSendPortGroupsResponse SearchSendPortGroups(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchSendPortGroups, true);
            return new SearchSendPortGroupsResponse { success = true, sendPortGroups = new BizTalkGroupSettings(setting).GetSendPortGroupsSearch(GetUserApplicationNames(), query.compositeFilter, maxMatches) };
        }

        public SearchReceivePortsResponse SearchReceivePorts(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchReceivePorts, true);
            // Receive ports take three separate filter values instead of the composite filter, so
            // only the Name, ApplicationName and Description members of the filter affect this
            // search.
            var filter = query.compositeFilter;
            var receivePorts = new BizTalkMgmtDb(setting).SearchReceivePorts(BizTalkGroupSettings.GetFilterValue(filter, NameMember),
                BizTalkGroupSettings.GetFilterValue(filter, SearchArtifactPropertyName.ApplicationName),
                BizTalkGroupSettings.GetFilterValue(filter, "Description"), maxMatches, GetUserApplicationNames());
            return new SearchReceivePortsResponse { success = true, receivePorts = receivePorts };
        }

        public SearchReceiveLocationsResponse SearchReceiveLocations(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchReceiveLocations, true);
            // Same call as SearchAllReceiveLocations apart from the application list; the trailing
            // false argument is the same in both.
            return new SearchReceiveLocationsResponse { success = true, receiveLocations = new BizTalkGroupSettings(setting).GetReceiveLocationsSearch(GetUserApplicationNames(), query.compositeFilter, maxMatches, false) };
        }

        public SearchReceiveLocationsResponse SearchAllReceiveLocations(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchAllReceiveLocations, true);
            return new SearchReceiveLocationsResponse { success = true, receiveLocations = new BizTalkGroupSettings(setting).GetReceiveLocationsSearch(null, query.compositeFilter, maxMatches, false) };
        }

        public SearchPipelinesResponse SearchPipelines(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchPipelines, true);
            var filter = query.compositeFilter;
            var manager = new ExplorerOMManager(setting);
            var pipelines = new PipelineCollection();
            // Lazy pipeline: applications are enumerated, then their pipelines, and Take stops
            // after maxMatches hits, so later applications may never be fetched. A maxMatches of
            // zero or less yields an empty result.
            pipelines.AddRange(GetSearchedApplicationNames(manager, filter)
                .SelectMany(application => manager.GetPipelines(application))
                .Where(p => Matches(filter, NameMember, p.name) && Matches(filter, SearchArtifactPropertyName.PipelineType, p.type.ToString())
                            && Matches(filter, SearchArtifactPropertyName.AssemblyName, p.assemblyQualifiedName))
                .Take(maxMatches));
            return new SearchPipelinesResponse { success = true, pipelines = pipelines };
        }

        public SearchSchemasResponse SearchSchemas(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchSchemas, true);
            var filter = query.compositeFilter;
            var manager = new ExplorerOMManager(setting);
            var schemas = new SchemaCollection();
            // A schema must pass all five member checks; a member with no descriptors passes, so
            // an empty filter returns the first maxMatches schemas in catalog order.
            schemas.AddRange(GetSearchedApplicationNames(manager, filter)
                .SelectMany(application => manager.GetSchemas(application))
                .Where(s => Matches(filter, NameMember, s.name) && Matches(filter, SearchArtifactPropertyName.SchemaType, s.type.ToString())
                            && Matches(filter, SearchArtifactPropertyName.AssemblyName, s.assemblyQualifiedName)
                            && Matches(filter, SearchArtifactPropertyName.SchemaRootName, s.rootName)
                            && Matches(filter, SearchArtifactPropertyName.SchemaTargetNamespace, s.targetNamespace))
                .Take(maxMatches));
            return new SearchSchemasResponse { success = true, schemas = schemas };
        }

        public SearchTransformsResponse SearchTransforms(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchTransforms, true);
            var filter = query.compositeFilter;
            var manager = new ExplorerOMManager(setting);
            var transforms = new TransformsCollection();
            // A transform with no source or target schema supplies null, which Matches treats as
            // an empty string; a SourceSchema filter of Contains "x" then rejects it, while
            // DoesNotContain "x" keeps it.
            transforms.AddRange(GetSearchedApplicationNames(manager, filter)
                .SelectMany(application => manager.GetTransorms(application))
                .Where(t => Matches(filter, NameMember, t.name) && Matches(filter, SearchArtifactPropertyName.AssemblyName, t.assemblyQualifiedName)
                            && Matches(filter, SearchArtifactPropertyName.SourceSchema, t.sourceSchema?.name)
                            && Matches(filter, SearchArtifactPropertyName.TargetSchema, t.targetSchema?.name))
                .Take(maxMatches));
            return new SearchTransformsResponse { success = true, transforms = transforms };
        }

        public SearchBizTalkApplicationsResponse SearchBizTalkApplications(SearchArtifactQueryRequest query, int maxMatches)
        {
            ApiSecurityHelper.ValidateApiOperationAuthorization(setting, BizTalkApplicationServiceOperation.SearchBizTalkApplications, true);
            var filter = query.compositeFilter;
            var manager = new ExplorerOMManager(setting);
            var applications = new BizTalkApplicationCollection();
            // Take runs before Select, so GetBizTalkApplicationBasic is called only for the at
            // most maxMatches names that pass the filter.
            applications.AddRange(GetSearchedApplicationNames(manager, filter)
                .Where(application => Matches(filter, NameMember, application))
                .Take(maxMatches)
                .Select(application => manager.GetBizTalkApplicationBasic(application)));
            return new SearchBizTalkApplicationsResponse { success = true, applications = applications };
        }

        #endregion

        #region Private helpers

        /// <summary>
        /// The applications the user may see: null when the access policy grants all of them.
        /// </summary>
        private List<string> GetUserApplicationNames()
        {
            // Null signals full access; callers either pass it on as no restriction or test for it
            // before using Contains.
            if (IdentityHelper.HasAllApplicationAccess(setting))
            {
                return null;
            }
            // A policy with no application list yields an empty list, so such a user sees no
            // applications instead of all of them.
            return IdentityHelper.GetUserAccessPolicy(setting).applicationList ?? new List<string>();
        }

        /// <summary>
        /// The catalog's applications that the user may see and that the ApplicationName filter
        /// matches.
        /// </summary>
        private IEnumerable<string> GetSearchedApplicationNames(ExplorerOMManager manager, CompositeFilter filter)
        {
            // Read once per search, before the lazy query, so the policy is not re-read for every
            // catalog application.
            var userApplications = GetUserApplicationNames();
            // The user restriction and the ApplicationName filter must both hold; with full access
            // and no ApplicationName descriptors every catalog name passes.
            return manager.GetBizTalkApplicationNames()
                .Where(application => (userApplications == null || userApplications.Contains(application))
                                      && Matches(filter, SearchArtifactPropertyName.ApplicationName, application));
        }

        /// <summary>
        /// True when every descriptor of the filter (nested filters too) on the member holds for
        /// the value; a member without descriptors matches everything. Text compares ignore case.
        /// </summary>
        private static bool Matches(CompositeFilter filter, string member, string value)
        {
            // All is true on an empty sequence, which gives the match-everything rule; a null
            // value is compared as an empty string, so it can still satisfy DoesNotContain or
            // IsNotEqualTo.
            return GetDescriptors(filter, member).All(descriptor => Matches(descriptor, value ?? string.Empty));
        }

        private static bool Matches(FilterDescriptor descriptor, string value)
        {
            // Every comparison ignores case: for the value "OrderSchema", StartsWith "order" holds
            // and Contains "SCHEMA" holds.
            switch (descriptor.filterOperator)
            {
                case FilterOperator.Contains:
                    // IndexOf returns -1 when the text is absent, so the result is true only when
                    // the descriptor text occurs somewhere in the value.
                    return value.IndexOf(descriptor.value, StringComparison.OrdinalIgnoreCase) >= 0;
                case FilterOperator.DoesNotContain:
                    return value.IndexOf(descriptor.value, StringComparison.OrdinalIgnoreCase) < 0;
                case FilterOperator.StartsWith:
                    return value.StartsWith(descriptor.value, StringComparison.OrdinalIgnoreCase);
                case FilterOperator.EndsWith:
                    return value.EndsWith(descriptor.value, StringComparison.OrdinalIgnoreCase);
                case FilterOperator.IsNotEqualTo:
                    return !string.Equals(value, descriptor.value, StringComparison.OrdinalIgnoreCase);
                // Any other operator, IsEqualTo included, falls back to a case-insensitive
                // equality test.
                default:
                    return string.Equals(value, descriptor.value, StringComparison.OrdinalIgnoreCase);
            }
        }

        private static IEnumerable<FilterDescriptor> GetDescriptors(CompositeFilter filter, string member)
        {
            // A null filter or null nested filter contributes no descriptors, so the member
            // matches anything.
            if (filter == null)
            {
                return Enumerable.Empty<FilterDescriptor>();
            }
            // Descriptors with a null or empty value are skipped, so a blank filter field does not
            // restrict the search; member names are compared ignoring case.
            var descriptors = (filter.filterDescriptorCollection ?? Enumerable.Empty<FilterDescriptor>())
                .Where(d => d != null && !string.IsNullOrEmpty(d.value) && string.Equals(d.member, member, StringComparison.OrdinalIgnoreCase));
            // Nested composite filters are searched recursively and their descriptors appended, so
            // every descriptor found at any depth must hold; nesting does not change how they
            // combine.
            return descriptors.Concat((filter.compositeFilterCollection ?? Enumerable.Empty<CompositeFilter>()).SelectMany(f => GetDescriptors(f, member)));
        }

        #endregion
    }
}
