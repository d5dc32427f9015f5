/*
 * Gives typed LINQ to SQL access to a throttling database: nine entity tables for querying and
 * nine wrappers that call the database's stored procedures. Every constructor passes its
 * connection and a mapping source to DataContext and then calls OnCreated. Table reads go through
 * GetTable. Each procedure wrapper hands its own MethodInfo and its arguments to
 * ExecuteMethodCall, which reads the Function and Parameter attributes to build the call and
 * returns the procedure's integer return value. The class is partial, so other parts can add
 * members and implement OnCreated.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{


	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="Cairo.v8.1")]
	public partial class selvetro_throttlingDataContext : global::System.Data.Linq.DataContext
	{
		
		/// <summary>
		/// One static AttributeMappingSource is shared by every instance built with the first two
		/// constructors, so the mapping taken from this class's attributes is built once and reused
		/// instead of per context.
		/// </summary>
		private static global::System.Data.Linq.Mapping.MappingSource mappingSource = new global::System.Data.Linq.Mapping.AttributeMappingSource();
		
		#region Extensibility Method Definitions
		/// <summary>
		/// Hook run at the end of every constructor. If no other part of the partial class
		/// implements it, the calls do nothing; an implementation can rely on the base DataContext
		/// already being set up.
		/// </summary>
		partial void OnCreated();
		#endregion
		
		/// <summary>
		/// Takes a connection string or file path and uses the shared attribute-based mapping.
		/// </summary>
		public selvetro_throttlingDataContext(string connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// Uses an existing ADO.NET connection instead of opening one from a string; the mapping is
		/// still the shared attribute source.
		/// </summary>
		public selvetro_throttlingDataContext(global::System.Data.IDbConnection connection) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// This parameter hides the static field of the same name, so the caller's mapping, such as
		/// an XML mapping, replaces the attribute mapping for this instance only.
		/// </summary>
		public selvetro_throttlingDataContext(string connection, global::System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// Same as the previous overload, but with an existing connection and a caller-supplied
		/// mapping.
		/// </summary>
		public selvetro_throttlingDataContext(global::System.Data.IDbConnection connection, global::System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource)
		{
			OnCreated();
		}
		
		/// <summary>
		/// Each table property calls GetTable on every read; DataContext hands back the same Table
		/// instance per entity type within one context. Queries on it run only when enumerated, and
		/// inserts or deletes through it wait for SubmitChanges.
		/// </summary>
		public global::System.Data.Linq.Table<selvetro_td_DatabaseSessionThrottling> selvetro_td_DatabaseSessionThrottlings
		{
			get
			{
				return this.GetTable<selvetro_td_DatabaseSessionThrottling>();
			}
		}
		
		public global::System.Data.Linq.Table<selvetro_td_DatabaseSizeThrottling> selvetro_td_DatabaseSizeThrottlings
		{
			get
			{
				return this.GetTable<selvetro_td_DatabaseSizeThrottling>();
			}
		}
		
		public global::System.Data.Linq.Table<selvetro_td_ProcessMemoryThrottling> selvetro_td_ProcessMemoryThrottlings
		{
			get
			{
				return this.GetTable<selvetro_td_ProcessMemoryThrottling>();
			}
		}
		
		public global::System.Data.Linq.Table<selvetro_td_RateThrottling> selvetro_td_RateThrottlings
		{
			get
			{
				return this.GetTable<selvetro_td_RateThrottling>();
			}
		}
		
		public global::System.Data.Linq.Table<selvetro_td_SystemMemoryThrottling> selvetro_td_SystemMemoryThrottlings
		{
			get
			{
				return this.GetTable<selvetro_td_SystemMemoryThrottling>();
			}
		}
		
		public global::System.Data.Linq.Table<selvetro_td_ThreadCountThrottling> selvetro_td_ThreadCountThrottlings
		{
			get
			{
				return this.GetTable<selvetro_td_ThreadCountThrottling>();
			}
		}
		
		/// <summary>
		/// The parent throttling records, inserted through sp_selvetro_td_Throttling_Insert, not
		/// through SubmitChanges.
		/// </summary>
		public global::System.Data.Linq.Table<selvetro_td_Throttling> selvetro_td_Throttlings
		{
			get
			{
				return this.GetTable<selvetro_td_Throttling>();
			}
		}
		
		/// <summary>
		/// Rows describing failures to collect throttling counters, written by
		/// sp_selvetro_td_ThrottlingDataCollectionError_Insert.
		/// </summary>
		public global::System.Data.Linq.Table<selvetro_td_ThrottlingDataCollectionError> selvetro_td_ThrottlingDataCollectionErrors
		{
			get
			{
				return this.GetTable<selvetro_td_ThrottlingDataCollectionError>();
			}
		}
		
		/// <summary>
		/// Unprocessed-message samples, which sp_selvetro_td_UnprocessedMessage writes.
		/// </summary>
		public global::System.Data.Linq.Table<selvetro_td_UnprocessedMessage> selvetro_td_UnprocessedMessages
		{
			get
			{
				return this.GetTable<selvetro_td_UnprocessedMessage>();
			}
		}
		
		/// <summary>
		/// Unlike the other sample procedures, throttlingId here is typed NChar(10), which is fixed
		/// length, so SQL Server pads shorter ids with spaces.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_td_DatabaseSessionThrottling")]
		public int sp_selvetro_td_DatabaseSessionThrottling([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NChar(10)")] string throttlingId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> databaseSession, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> timeStamp)
		{
			// GetCurrentMethod lets ExecuteMethodCall find this method's FunctionAttribute and
			// ParameterAttributes. The arguments must keep the declared order, and a null Nullable
			// value is sent as SQL NULL. The cast reads the procedure's RETURN code, not a row
			// count or a result set.
			return ((int)(this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), throttlingId, databaseSession, timeStamp).ReturnValue));
		}
		
		/// <summary>
		/// Stores the in-process message count and its threshold, tied to a throttling id of at
		/// most ten characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_td_UnprocessedMessage")]
		public int sp_selvetro_td_UnprocessedMessage([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(10)")] string throttlingId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> inProcessMessageCount, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> inProcessMessageCountThreshold, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> timeStamp)
		{
			return ((int)(this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), throttlingId, inProcessMessageCount, inProcessMessageCountThreshold, timeStamp).ReturnValue));
		}
		
		/// <summary>
		/// Carries five Int size and queue-length readings in one call; each is a 32-bit value, so
		/// anything the caller measures must fit in int before it is passed.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_td_DatabaseSizeThrottling")]
		public int sp_selvetro_td_DatabaseSizeThrottling([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(10)")] string throttlingId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> spoolSize, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> trackingDataSize, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> hostQueueLength, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> hostQueueSuspendedMsgsLength, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> databaseSize, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> timeStamp)
		{
			return ((int)(this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), throttlingId, spoolSize, trackingDataSize, hostQueueLength, hostQueueSuspendedMsgsLength, databaseSize, timeStamp).ReturnValue));
		}
		
		/// <summary>
		/// Process memory usage and its threshold are both in megabytes, as the parameter names
		/// state, so callers must convert byte counts first.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_td_ProcessMemoryThrottling")]
		public int sp_selvetro_td_ProcessMemoryThrottling([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(10)")] string throttlingId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> processMemoryUsageInMB, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> processMemoryUsageThresholdInMB, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> timeStamp)
		{
			return ((int)(this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), throttlingId, processMemoryUsageInMB, processMemoryUsageThresholdInMB, timeStamp).ReturnValue));
		}
		
		/// <summary>
		/// Sends incoming and outgoing rates together with the rate overdrive value for one
		/// timestamp.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_td_RateThrottling")]
		public int sp_selvetro_td_RateThrottling([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(10)")] string throttlingId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> incomingRate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> outgoingRate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> rateOverdrive, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> timeStamp)
		{
			return ((int)(this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), throttlingId, incomingRate, outgoingRate, rateOverdrive, timeStamp).ReturnValue));
		}
		
		/// <summary>
		/// physicalMemoryUsage has no unit in its name, while its threshold is in megabytes; both
		/// are Int.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_td_SystemMemoryThrottling")]
		public int sp_selvetro_td_SystemMemoryThrottling([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(10)")] string throttlingId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> physicalMemoryUsage, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> physicalMemoryUsageThresholdInMB, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> timeStamp)
		{
			return ((int)(this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), throttlingId, physicalMemoryUsage, physicalMemoryUsageThresholdInMB, timeStamp).ReturnValue));
		}
		
		/// <summary>
		/// Stores the thread count and its threshold for one throttling id and timestamp.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_td_ThreadCountThrottling")]
		public int sp_selvetro_td_ThreadCountThrottling([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(10)")] string throttlingId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> threadCount, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> threadCountThreshold, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> timeStamp)
		{
			return ((int)(this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), throttlingId, threadCount, threadCountThreshold, timeStamp).ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_td_Throttling_Insert")]
		public int sp_selvetro_td_Throttling_Insert([global::System.Data.Linq.Mapping.ParameterAttribute(Name="Id", DbType="NVarChar(10)")] string id, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> environmentId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(256)")] string serverName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(256)")] string hostName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NChar(10)")] string throttlingType, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Float")] System.Nullable<double> state, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Float")] System.Nullable<double> duration, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> timeStamp)
		{
			// The argument order must match the C# parameter list above, since ExecuteMethodCall
			// pairs values with parameters by position.
			return ((int)(this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), id, environmentId, serverName, hostName, throttlingType, state, duration, timeStamp).ReturnValue));
		}
		
		/// <summary>
		/// Records one collection error with its counter category and name. errorText allows up to
		/// 1000 characters and errorCode is NChar(10); here throttlingType is NVarChar(256), unlike
		/// the Throttling insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_selvetro_td_ThrottlingDataCollectionError_Insert")]
		public int sp_selvetro_td_ThrottlingDataCollectionError_Insert([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(10)")] string throttlingId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> environmentId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(256)")] string serverName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(256)")] string hostName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(1000)")] string errorText, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NChar(10)")] string errorCode, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(256)")] string throttlingType, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(256)")] string categoryName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(256)")] string counterName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="DateTime")] System.Nullable<System.DateTime> timeStamp)
		{
			// Returns the procedure's integer return code; rows it inserts are not tracked by this
			// context until queried through selvetro_td_ThrottlingDataCollectionErrors.
			return ((int)(this.ExecuteMethodCall(this, ((global::System.Reflection.MethodInfo)(global::System.Reflection.MethodInfo.GetCurrentMethod())), throttlingId, environmentId, serverName, hostName, errorText, errorCode, throttlingType, categoryName, counterName, timeStamp).ReturnValue));
		}
	}
}
#pragma warning restore 1591
