/*
 * Maps the database named BizTalkMgmtDb to a LINQ to SQL DataContext. Each constructor hands a
 * connection string or connection, with a mapping source, to DataContext and then runs the
 * OnCreated hook. Typed table properties are the query entry points, so queries and change
 * tracking on these entities share one context instance.
 */
#pragma warning disable 1591

namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;

	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="BizTalkMgmtDb")]
	public partial class BizTalkMgmtDbDataContext : System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// Shared by every instance built through the one-argument constructors, so the column and
		/// association attributes on the entity classes are read into a mapping model once, not per
		/// context.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Hook for another part of this partial class; if no part gives it a body, the calls in the
    /// constructors do nothing.
    /// </summary>
    partial void OnCreated();
    #endregion
	
		public BizTalkMgmtDbDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public BizTalkMgmtDbDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// These overloads let a caller supply its own mapping source in place of the shared
		/// attribute-based one.
		/// </summary>
		public BizTalkMgmtDbDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		public BizTalkMgmtDbDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// Each getter asks the context for its table; no SQL runs until a query over it is
		/// enumerated.
		/// </summary>
		public System.Data.Linq.Table<adm_ReceiveLocation> adm_ReceiveLocations
		{
			get
			{
				return this.GetTable<adm_ReceiveLocation>();
			}
		}
		
		public System.Data.Linq.Table<bts_receiveport> bts_receiveports
		{
			get
			{
				return this.GetTable<bts_receiveport>();
			}
		}
		
		public System.Data.Linq.Table<bts_sendport> bts_sendports
		{
			get
			{
				return this.GetTable<bts_sendport>();
			}
		}
		
		public System.Data.Linq.Table<bts_sendportgroup> bts_sendportgroups
		{
			get
			{
				return this.GetTable<bts_sendportgroup>();
			}
		}
		
		public System.Data.Linq.Table<bts_orchestration> bts_orchestrations
		{
			get
			{
				return this.GetTable<bts_orchestration>();
			}
		}
		
		public System.Data.Linq.Table<bts_assembly> bts_assemblies
		{
			get
			{
				return this.GetTable<bts_assembly>();
			}
		}
		
		public System.Data.Linq.Table<bts_application> bts_applications
		{
			get
			{
				return this.GetTable<bts_application>();
			}
		}
		
		public System.Data.Linq.Table<adm_Group> adm_Groups
		{
			get
			{
				return this.GetTable<adm_Group>();
			}
		}
	}

}
#pragma warning restore 1591
