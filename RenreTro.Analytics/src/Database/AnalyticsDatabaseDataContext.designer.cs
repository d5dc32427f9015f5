namespace Zalvofen.RenreTro.Analytics.Database {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="RenreTro")]
	public class AnalyticsDatabaseDataContext : System.Data.Linq.DataContext
	{
		
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    public AnalyticsDatabaseDataContext(string connection) : 
				base(connection, mappingSource)
		{
		}
		
		public AnalyticsDatabaseDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
		}
		
		public AnalyticsDatabaseDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}
		
		public AnalyticsDatabaseDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
		}

        public System.Data.Linq.Table<selvetro_analytics_artifact_version> selvetro_analytics_artifact_versions
        {
            get
            {
                return this.GetTable<selvetro_analytics_artifact_version>();
            }
        }
		public System.Data.Linq.Table<selvetro_analytics_flow> selvetro_analytics_flows
		{
			get
			{
				return this.GetTable<selvetro_analytics_flow>();
			}
		}
		
		public System.Data.Linq.Table<selvetro_analytics_artifacts_in_flow> selvetro_analytics_artifacts_in_flows
		{
			get
			{
				return this.GetTable<selvetro_analytics_artifacts_in_flow>();
			}
		}
		
		public System.Data.Linq.Table<selvetro_analytics_tracking_progress> selvetro_analytics_tracking_progresses
		{
			get
			{
				return this.GetTable<selvetro_analytics_tracking_progress>();
			}
		}
		
		public System.Data.Linq.Table<selvetro_analytics_service> selvetro_analytics_services
		{
			get
			{
				return this.GetTable<selvetro_analytics_service>();
			}
		}
		
		public System.Data.Linq.Table<selvetro_admin_BizTalkEnvironment> selvetro_admin_BizTalkEnvironments
		{
			get
			{
				return this.GetTable<selvetro_admin_BizTalkEnvironment>();
			}
		}
		
		public System.Data.Linq.Table<selvetro_analytics_ha> selvetro_analytics_has
		{
			get
			{
				return this.GetTable<selvetro_analytics_ha>();
			}
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.GetLastEndTime")]
		public ISingleResult<GetLastEndTimeResult> GetLastEndTime()
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())));
			return ((ISingleResult<GetLastEndTimeResult>)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_analytics_UpdateServiceStatus")]
		public int sp_selvetro_analytics_UpdateServiceStatus([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(50)")] string serviceType, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> status, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NText")] string lastException)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), serviceType, status, lastException);
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_analytics_ha_VerifyPromote")]
		public int sp_selvetro_analytics_ha_VerifyPromote([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(150)")] string serverName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(1000)")] string serverLocation)
		{
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), serverName, serverLocation);
			return ((int)(result.ReturnValue));
		}
	}
}
#pragma warning restore 1591
