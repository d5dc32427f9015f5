/*
 * Three plain row classes hold the columns of query results that LINQ to SQL materializes, one
 * instance per row. Each public property carries a ColumnAttribute. Its Storage names the private
 * backing field, and its DbType records the SQL column type and whether the column allows null.
 * The materializer creates each object through the parameterless constructor and then writes the
 * named fields directly, so no setter logic runs while reading. The classes share no state and do
 * nothing beyond get and set, so callers just read the properties once a query returns.
 */
using System;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ESB.Exceptions.Service.Implementation
{
	/// <summary>
	/// One row with message identity, routing, payload and resubmission flags. NOT NULL
	/// uniqueidentifier and bit columns map to non-nullable Guid and bool, while the nullable
	/// DateTime column maps to a Nullable&lt;DateTime&gt;.
	/// </summary>
	public class usp_select_MessagesResult
	{
		
		private System.Guid _MessageID;
		
		private string _NativeMessageID;
		
		private System.Guid _FaultID;
		
		private string _ContentType;
		
		private string _MessageName;
		
		private string _InterchangeID;
		
		private string _RoutingUrl;
		
		private string _MessageData;
		
		private bool _ResubmitAttempted;
		
		private bool _ResubmitSuccessful;
		
		private System.Nullable<System.DateTime> _InsertedDate;
		
		/// <summary>
		/// LINQ to SQL needs this parameterless constructor to create an instance before filling
		/// its fields; removing it, or leaving only constructors with parameters, breaks
		/// materialization.
		/// </summary>
		public usp_select_MessagesResult()
		{
		}
		
		/// <summary>
		/// Because Storage is set, values read from the database go straight into _MessageID; the
		/// setter below runs only when code assigns the property.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MessageID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid MessageID
		{
			get
			{
				return this._MessageID;
			}
			set
			{
				// Assigning an equal value does nothing; since this class raises no change
				// notification, the net effect matches a plain assignment.
				if ((this._MessageID != value))
				{
					this._MessageID = value;
				}
			}
		}
		
		/// <summary>
		/// VarChar(38) without NOT NULL, so this string is null when the column is null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NativeMessageID", DbType="VarChar(38)")]
		public string NativeMessageID
		{
			get
			{
				return this._NativeMessageID;
			}
			set
			{
				if ((this._NativeMessageID != value))
				{
					this._NativeMessageID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FaultID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid FaultID
		{
			get
			{
				return this._FaultID;
			}
			set
			{
				if ((this._FaultID != value))
				{
					this._FaultID = value;
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false tells LINQ to SQL the column is non-nullable, though the string type
		/// itself still accepts null if code assigns it.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContentType", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string ContentType
		{
			get
			{
				return this._ContentType;
			}
			set
			{
				if ((this._ContentType != value))
				{
					this._ContentType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MessageName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string MessageName
		{
			get
			{
				return this._MessageName;
			}
			set
			{
				if ((this._MessageName != value))
				{
					this._MessageName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InterchangeID", DbType="VarChar(38)")]
		public string InterchangeID
		{
			get
			{
				return this._InterchangeID;
			}
			set
			{
				if ((this._InterchangeID != value))
				{
					this._InterchangeID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RoutingUrl", DbType="VarChar(512)")]
		public string RoutingUrl
		{
			get
			{
				return this._RoutingUrl;
			}
			set
			{
				if ((this._RoutingUrl != value))
				{
					this._RoutingUrl = value;
				}
			}
		}
		
		/// <summary>
		/// VarChar(MAX) means the whole payload is held in memory as one string per row, however
		/// large it is.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MessageData", DbType="VarChar(MAX) NOT NULL", CanBeNull=false)]
		public string MessageData
		{
			get
			{
				return this._MessageData;
			}
			set
			{
				if ((this._MessageData != value))
				{
					this._MessageData = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResubmitAttempted", DbType="Bit NOT NULL")]
		public bool ResubmitAttempted
		{
			get
			{
				return this._ResubmitAttempted;
			}
			set
			{
				if ((this._ResubmitAttempted != value))
				{
					this._ResubmitAttempted = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResubmitSuccessful", DbType="Bit NOT NULL")]
		public bool ResubmitSuccessful
		{
			get
			{
				return this._ResubmitSuccessful;
			}
			set
			{
				if ((this._ResubmitSuccessful != value))
				{
					this._ResubmitSuccessful = value;
				}
			}
		}
		
		/// <summary>
		/// Lifted != on Nullable&lt;DateTime&gt; treats two nulls as equal and a null versus a
		/// value as different, so setting null over null leaves the field untouched.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InsertedDate", DbType="DateTime")]
		public System.Nullable<System.DateTime> InsertedDate
		{
			get
			{
				return this._InsertedDate;
			}
			set
			{
				if ((this._InsertedDate != value))
				{
					this._InsertedDate = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Row with an application name, a count and a date label. Here AuditDate is a VarChar(30)
	/// string, not a DateTime, so any ordering or comparison on it is textual.
	/// </summary>
	public class usp_select_Reports_ResubmissionsResult
	{
		
		private string _Application;
		
		/// <summary>
		/// Nullable because the Int column allows null; check HasValue or use GetValueOrDefault
		/// before arithmetic.
		/// </summary>
		private System.Nullable<int> _AlertCount;
		
		private string _AuditDate;
		
		public usp_select_Reports_ResubmissionsResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Application", DbType="VarChar(256)")]
		public string Application
		{
			get
			{
				return this._Application;
			}
			set
			{
				if ((this._Application != value))
				{
					this._Application = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AlertCount", DbType="Int")]
		public System.Nullable<int> AlertCount
		{
			get
			{
				return this._AlertCount;
			}
			set
			{
				if ((this._AlertCount != value))
				{
					this._AlertCount = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditDate", DbType="VarChar(30)")]
		public string AuditDate
		{
			get
			{
				return this._AuditDate;
			}
			set
			{
				if ((this._AuditDate != value))
				{
					this._AuditDate = value;
				}
			}
		}
	}
	
	/// <summary>
	/// Row describing one resubmission action with its message, fault, outcome and audit details.
	/// Unlike the first class, FaultID here is nullable, and ContentType and MessageData may be
	/// null.
	/// </summary>
	public class usp_select_Reports_ResubmissionsByServiceResult
	{
		
		private string _ActionName;
		
		private System.Guid _MessageID;
		
		private string _NativeMessageID;
		
		/// <summary>
		/// Maps a uniqueidentifier column without NOT NULL, so a row whose column is null comes
		/// back with no value rather than a Guid.
		/// </summary>
		private System.Nullable<System.Guid> _FaultID;
		
		private string _NativeFaultID;
		
		private string _ContentType;
		
		private string _MessageData;
		
		private string _ResubmitURL;
		
		/// <summary>
		/// VarChar(3): the column holds at most three characters, so longer values do not fit the
		/// declared type.
		/// </summary>
		private string _ResubmitCode;
		
		private string _ResubmitMessage;
		
		/// <summary>
		/// NOT NULL DateTime, unlike the string AuditDate in
		/// usp_select_Reports_ResubmissionsResult, so it compares and sorts chronologically.
		/// </summary>
		private System.DateTime _AuditDate;
		
		private string _AuditUserName;
		
		private string _Application;
		
		public usp_select_Reports_ResubmissionsByServiceResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActionName", DbType="VarChar(50) NOT NULL", CanBeNull=false)]
		public string ActionName
		{
			get
			{
				return this._ActionName;
			}
			set
			{
				if ((this._ActionName != value))
				{
					this._ActionName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MessageID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid MessageID
		{
			get
			{
				return this._MessageID;
			}
			set
			{
				if ((this._MessageID != value))
				{
					this._MessageID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NativeMessageID", DbType="VarChar(38)")]
		public string NativeMessageID
		{
			get
			{
				return this._NativeMessageID;
			}
			set
			{
				if ((this._NativeMessageID != value))
				{
					this._NativeMessageID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FaultID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> FaultID
		{
			get
			{
				return this._FaultID;
			}
			set
			{
				if ((this._FaultID != value))
				{
					this._FaultID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_NativeFaultID", DbType="VarChar(38)")]
		public string NativeFaultID
		{
			get
			{
				return this._NativeFaultID;
			}
			set
			{
				if ((this._NativeFaultID != value))
				{
					this._NativeFaultID = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ContentType", DbType="VarChar(50)")]
		public string ContentType
		{
			get
			{
				return this._ContentType;
			}
			set
			{
				if ((this._ContentType != value))
				{
					this._ContentType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MessageData", DbType="VarChar(MAX)")]
		public string MessageData
		{
			get
			{
				return this._MessageData;
			}
			set
			{
				if ((this._MessageData != value))
				{
					this._MessageData = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResubmitURL", DbType="VarChar(512)")]
		public string ResubmitURL
		{
			get
			{
				return this._ResubmitURL;
			}
			set
			{
				if ((this._ResubmitURL != value))
				{
					this._ResubmitURL = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResubmitCode", DbType="VarChar(3)")]
		public string ResubmitCode
		{
			get
			{
				return this._ResubmitCode;
			}
			set
			{
				if ((this._ResubmitCode != value))
				{
					this._ResubmitCode = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResubmitMessage", DbType="VarChar(50)")]
		public string ResubmitMessage
		{
			get
			{
				return this._ResubmitMessage;
			}
			set
			{
				if ((this._ResubmitMessage != value))
				{
					this._ResubmitMessage = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditDate", DbType="DateTime NOT NULL")]
		public System.DateTime AuditDate
		{
			get
			{
				return this._AuditDate;
			}
			set
			{
				if ((this._AuditDate != value))
				{
					this._AuditDate = value;
				}
			}
		}
		
		/// <summary>
		/// Declared NOT NULL with CanBeNull=false, so each row read from the database is expected
		/// to carry a user name.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AuditUserName", DbType="VarChar(256) NOT NULL", CanBeNull=false)]
		public string AuditUserName
		{
			get
			{
				return this._AuditUserName;
			}
			set
			{
				if ((this._AuditUserName != value))
				{
					this._AuditUserName = value;
				}
			}
		}
		
		/// <summary>
		/// Nullable VarChar(256), the same type and length as the Application column of
		/// usp_select_Reports_ResubmissionsResult.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Application", DbType="VarChar(256)")]
		public string Application
		{
			get
			{
				return this._Application;
			}
			set
			{
				if ((this._Application != value))
				{
					this._Application = value;
				}
			}
		}
	}
}
