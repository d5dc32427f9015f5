#pragma warning disable 1591

namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System;
	using System.ComponentModel;
	using System.Data;


	/// <summary>
	/// A plain mapping with no primary key, no partial hooks and no change events. Instances can
	/// come back from queries, but a DataContext refuses to insert, update or delete this type, so
	/// its setters change only the object in memory.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_td_SystemMemoryThrottling")]
	public class selvetro_td_SystemMemoryThrottling
	{
		private string _ThrottlingId;
		
		private int _PhysicalMemoryUsage;
		
		private int _PhysicalMemoryUsageThresholdInMB;
		
		private System.DateTime _Timestamp;
		
		/// <summary>
		/// Leaves every field at its default. Unlike the partial classes below, there is no
		/// OnCreated hook to run.
		/// </summary>
		public selvetro_td_SystemMemoryThrottling()
		{
		}

		/// <summary>
		/// NVarChar(10) NOT NULL means the column holds at most 10 characters, and CanBeNull=false
		/// marks the value as never null to LINQ to SQL. The setter itself checks neither length
		/// nor null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThrottlingId", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
		public string ThrottlingId
		{
			get
			{
				return this._ThrottlingId;
			}
			set
			{
				// String != compares by ordinal value, so assigning a new "ABC" over an existing
				// "ABC" leaves the field untouched. null and "" count as different.
				if ((this._ThrottlingId != value))
				{
					this._ThrottlingId = value;
				}
			}
		}
		
		/// <summary>
		/// Maps to a 32-bit SQL Int, which matches the C# int range. Because the column is NOT
		/// NULL, the property is a plain int rather than int?.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhysicalMemoryUsage", DbType="Int NOT NULL")]
		public int PhysicalMemoryUsage
		{
			get
			{
				return this._PhysicalMemoryUsage;
			}
			set
			{
				if ((this._PhysicalMemoryUsage != value))
				{
					this._PhysicalMemoryUsage = value;
				}
			}
		}
		
		/// <summary>
		/// Stored beside PhysicalMemoryUsage in the same row. Nothing in this class compares the
		/// two values or checks their sign.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PhysicalMemoryUsageThresholdInMB", DbType="Int NOT NULL")]
		public int PhysicalMemoryUsageThresholdInMB
		{
			get
			{
				return this._PhysicalMemoryUsageThresholdInMB;
			}
			set
			{
				if ((this._PhysicalMemoryUsageThresholdInMB != value))
				{
					this._PhysicalMemoryUsageThresholdInMB = value;
				}
			}
		}
		
		/// <summary>
		/// A NOT NULL datetime column mapped to a non-nullable System.DateTime, so a loaded row
		/// always supplies a value and no null case arises.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timestamp", DbType="DateTime NOT NULL")]
		public System.DateTime Timestamp
		{
			get
			{
				return this._Timestamp;
			}
			set
			{
				// DateTime != compares ticks only and ignores Kind. Assigning a Utc value whose
				// ticks equal those of the current Local value therefore counts as no change, and
				// the stored Kind stays as it was.
				if ((this._Timestamp != value))
				{
					this._Timestamp = value;
				}
			}
		}
	}

	/// <summary>
	/// Same shape and limits as selvetro_td_SystemMemoryThrottling, but it holds a thread count and
	/// its threshold instead of memory figures. It has no primary key, so it is read-only to a
	/// DataContext, and it has no hooks or events.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_td_ThreadCountThrottling")]
	public class selvetro_td_ThreadCountThrottling
	{
		private string _ThrottlingId;
		
		private int _ThreadCount;
		
		private int _ThreadCountThreshold;
		
		private System.DateTime _Timestamp;
		
		public selvetro_td_ThreadCountThrottling()
		{
		}

		/// <summary>
		/// Same NVarChar(10) NOT NULL mapping as the memory table's ThrottlingId. The two tables
		/// share the column shape, but nothing here links their rows.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThrottlingId", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
		public string ThrottlingId
		{
			get
			{
				return this._ThrottlingId;
			}
			set
			{
				if ((this._ThrottlingId != value))
				{
					this._ThrottlingId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThreadCount", DbType="Int NOT NULL")]
		public int ThreadCount
		{
			get
			{
				return this._ThreadCount;
			}
			set
			{
				// Guarded like every other setter: an equal value is ignored, and any other int,
				// negative values included, is stored unchecked.
				if ((this._ThreadCount != value))
				{
					this._ThreadCount = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThreadCountThreshold", DbType="Int NOT NULL")]
		public int ThreadCountThreshold
		{
			get
			{
				return this._ThreadCountThreshold;
			}
			set
			{
				if ((this._ThreadCountThreshold != value))
				{
					this._ThreadCountThreshold = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timestamp", DbType="DateTime NOT NULL")]
		public System.DateTime Timestamp
		{
			get
			{
				return this._Timestamp;
			}
			set
			{
				if ((this._Timestamp != value))
				{
					this._Timestamp = value;
				}
			}
		}
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_td_Throttling")]
	public partial class selvetro_td_Throttling : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// This partial class has a primary key, and its setters call hooks and raise both change
		/// events so a DataContext can track edits. This field is the shared, immutable argument
		/// for every PropertyChanging raised by any instance. Its property name is empty, so a
		/// PropertyChanging handler cannot tell which property is about to change; PropertyChanged
		/// names it afterwards.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		private string _Id;

		private System.Guid _EnvironmentId;

		private string _ServerName;

		private string _Hostname;

		private float _State;

		private string _ThrottlingType;

		private double _Duration;

		private System.DateTime _Timestamp;

		#region Extensibility Method Definitions

		/// <summary>
		/// These are partial method hooks that another part of this partial class may implement.
		/// Calls to a hook with no implementation are omitted along with the evaluation of their
		/// arguments, so the setters cost nothing extra when no hook is written.
		/// </summary>
		partial void OnLoaded();
		/// <summary>
		/// Takes the ChangeAction describing a pending insert, update or delete. None of this
		/// class's members calls it.
		/// </summary>
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		/// <summary>
		/// Each Changing hook gets the incoming value while the field still holds the old one, so
		/// an implementation can compare the two. The matching Changed hook runs after the field
		/// and PropertyChanged are updated.
		/// </summary>
		partial void OnIdChanging(string value);
		partial void OnIdChanged();
		partial void OnEnvironmentIdChanging(System.Guid value);
		partial void OnEnvironmentIdChanged();
		partial void OnServerNameChanging(string value);
		partial void OnServerNameChanged();
		partial void OnHostnameChanging(string value);
		partial void OnHostnameChanged();
		partial void OnStateChanging(float value);
		partial void OnStateChanged();
		partial void OnThrottlingTypeChanging(string value);
		partial void OnThrottlingTypeChanged();
		partial void OnDurationChanging(double value);
		partial void OnDurationChanged();
		partial void OnTimestampChanging(System.DateTime value);
		partial void OnTimestampChanged();
		#endregion

		/// <summary>
		/// Runs OnCreated before any property has a value. Object-initializer assignments come
		/// after the constructor, so they go through the setters and raise hooks and events for
		/// each value that differs from the field's default.
		/// </summary>
		public selvetro_td_Throttling()
		{
			OnCreated();
		}

		/// <summary>
		/// This is the primary key. Within one DataContext, rows with the same Id map to a single
		/// cached object, and LINQ to SQL rejects a change to the Id of an object it already tracks
		/// when changes are submitted. NVarChar(10) caps the key at 10 characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="NVarChar(10) NOT NULL", CanBeNull=false, IsPrimaryKey=true)]
		public string Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				// Inside the guard the order is: OnIdChanging, then PropertyChanging, then the
				// assignment, then PropertyChanged, then OnIdChanged. Every setter in this class
				// repeats this order.
				if ((this._Id != value))
				{
					this.OnIdChanging(value);
					// This has to run before the assignment. The DataContext's change tracker
					// listens to PropertyChanging so it can record the entity as modified while
					// the entity still holds its original values; raising it after the assignment
					// would lose the original.
					this.SendPropertyChanging();
					this._Id = value;
					// The string literal has to match the property name exactly, because
					// PropertyChanged handlers identify the changed property by it. Renaming the
					// property without updating this literal breaks those handlers silently.
					this.SendPropertyChanged("Id");
					this.OnIdChanged();
				}
			}
		}

		/// <summary>
		/// A non-nullable Guid mapped to UniqueIdentifier NOT NULL. The setter's != compares all 16
		/// bytes by value.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnvironmentId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid EnvironmentId
		{
			get
			{
				return this._EnvironmentId;
			}
			set
			{
				if ((this._EnvironmentId != value))
				{
					this.OnEnvironmentIdChanging(value);
					this.SendPropertyChanging();
					this._EnvironmentId = value;
					this.SendPropertyChanged("EnvironmentId");
					this.OnEnvironmentIdChanged();
				}
			}
		}

		/// <summary>
		/// ServerName and Hostname are both NVarChar(120) NOT NULL here, unlike the 256-character
		/// columns in selvetro_td_ThrottlingDataCollectionError. The setter does not shorten a
		/// longer string; the value is passed on unchanged.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ServerName", DbType="NVarChar(120) NOT NULL", CanBeNull=false)]
		public string ServerName
		{
			get
			{
				return this._ServerName;
			}
			set
			{
				if ((this._ServerName != value))
				{
					this.OnServerNameChanging(value);
					this.SendPropertyChanging();
					this._ServerName = value;
					this.SendPropertyChanged("ServerName");
					this.OnServerNameChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Hostname", DbType="NVarChar(120) NOT NULL", CanBeNull=false)]
		public string Hostname
		{
			get
			{
				return this._Hostname;
			}
			set
			{
				if ((this._Hostname != value))
				{
					this.OnHostnameChanging(value);
					this.SendPropertyChanging();
					this._Hostname = value;
					this.SendPropertyChanged("Hostname");
					this.OnHostnameChanged();
				}
			}
		}

		/// <summary>
		/// SQL Real is a 4-byte floating value, which is why this property is a float while
		/// Duration, mapped to Float, is a double.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_State", DbType="Real NOT NULL")]
		public float State
		{
			get
			{
				return this._State;
			}
			set
			{
				// float != follows IEEE rules. NaN != NaN is true, so assigning NaN raises hooks
				// and events every time. 0.0f and -0.0f compare equal, so switching between them
				// changes nothing.
				if ((this._State != value))
				{
					this.OnStateChanging(value);
					this.SendPropertyChanging();
					this._State = value;
					this.SendPropertyChanged("State");
					this.OnStateChanged();
				}
			}
		}

		/// <summary>
		/// NChar(10) is fixed-length, and SQL Server pads shorter values with spaces. A type
		/// written as "CPU" reads back as "CPU" plus seven spaces, so comparing it with "CPU" in C#
		/// gives false, while a comparison in SQL ignores the trailing spaces.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThrottlingType", DbType="NChar(10) NOT NULL", CanBeNull=false)]
		public string ThrottlingType
		{
			get
			{
				return this._ThrottlingType;
			}
			set
			{
				if ((this._ThrottlingType != value))
				{
					this.OnThrottlingTypeChanging(value);
					this.SendPropertyChanging();
					this._ThrottlingType = value;
					this.SendPropertyChanged("ThrottlingType");
					this.OnThrottlingTypeChanged();
				}
			}
		}

		/// <summary>
		/// SQL Float is 8 bytes and maps to double. The mapping attaches no unit to the number.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Duration", DbType="Float NOT NULL")]
		public double Duration
		{
			get
			{
				return this._Duration;
			}
			set
			{
				if ((this._Duration != value))
				{
					this.OnDurationChanging(value);
					this.SendPropertyChanging();
					this._Duration = value;
					this.SendPropertyChanged("Duration");
					this.OnDurationChanged();
				}
			}
		}

		/// <summary>
		/// SQL datetime spans the years 1753 to 9999 in steps of roughly 1/300 second. A default
		/// DateTime, which is in year 1, falls outside that range and fails on insert, and a stored
		/// value may read back with its milliseconds rounded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timestamp", DbType="DateTime NOT NULL")]
		public System.DateTime Timestamp
		{
			get
			{
				return this._Timestamp;
			}
			set
			{
				if ((this._Timestamp != value))
				{
					this.OnTimestampChanging(value);
					this.SendPropertyChanging();
					this._Timestamp = value;
					this.SendPropertyChanged("Timestamp");
					this.OnTimestampChanged();
				}
			}
		}

		/// <summary>
		/// Raised only by the setters above, and only when a value actually changes. Loading rows
		/// writes the Storage fields directly and raises neither event.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual so a subclass can extend it. The null check skips the call when nobody has
		/// subscribed, and every raise reuses emptyChangingEventArgs instead of allocating new
		/// arguments.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		/// <summary>
		/// Unlike SendPropertyChanging, this allocates new arguments on each call, because they
		/// carry the property name that the setter passes in.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	/// <summary>
	/// A plain, non-partial mapping with no primary key, hooks or events, so it can only be
	/// queried. Its columns are looser than those of the throttling tables: ThrottlingId here is
	/// NVarChar(50) and nullable, and Hostname, ThrottlingType, Category, Counter and ErrorText
	/// also allow null.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_td_ThrottlingDataCollectionError")]
	public class selvetro_td_ThrottlingDataCollectionError
	{
		private string _ThrottlingId;
		
		private System.Guid _EnvironmentId;
		
		private string _ServerName;
		
		private string _Hostname;
		
		private string _ErrorText;
		
		private string _ErrorCode;
		
		private string _ThrottlingType;
		
		private string _Category;
		
		private string _Counter;
		
		private System.DateTime _Timestamp;
		
		public selvetro_td_ThrottlingDataCollectionError()
		{
		}

		/// <summary>
		/// Without CanBeNull=false, LINQ to SQL treats a string column as nullable, so a row may
		/// arrive with ThrottlingId set to null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThrottlingId", DbType="NVarChar(50)")]
		public string ThrottlingId
		{
			get
			{
				return this._ThrottlingId;
			}
			set
			{
				if ((this._ThrottlingId != value))
				{
					this._ThrottlingId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnvironmentId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid EnvironmentId
		{
			get
			{
				return this._EnvironmentId;
			}
			set
			{
				if ((this._EnvironmentId != value))
				{
					this._EnvironmentId = value;
				}
			}
		}
		
		/// <summary>
		/// ServerName and ErrorCode are the only text columns in this class that carry
		/// CanBeNull=false and NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ServerName", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string ServerName
		{
			get
			{
				return this._ServerName;
			}
			set
			{
				if ((this._ServerName != value))
				{
					this._ServerName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Hostname", DbType="NVarChar(256)")]
		public string Hostname
		{
			get
			{
				return this._Hostname;
			}
			set
			{
				if ((this._Hostname != value))
				{
					this._Hostname = value;
				}
			}
		}
		
		/// <summary>
		/// SQL Server cannot compare NText with =, so UpdateCheck.Never keeps this column out of
		/// the optimistic-concurrency comparison that LINQ to SQL adds to UPDATE and DELETE
		/// statements. The other columns keep the default check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ErrorText", DbType="NText", UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never)]
		public string ErrorText
		{
			get
			{
				return this._ErrorText;
			}
			set
			{
				if ((this._ErrorText != value))
				{
					this._ErrorText = value;
				}
			}
		}
		
		/// <summary>
		/// A fixed-length NChar(10) column. Codes shorter than 10 characters read back padded with
		/// spaces, as ThrottlingType does in selvetro_td_Throttling, and C# string comparisons see
		/// that padding.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ErrorCode", DbType="NChar(10) NOT NULL", CanBeNull=false)]
		public string ErrorCode
		{
			get
			{
				return this._ErrorCode;
			}
			set
			{
				if ((this._ErrorCode != value))
				{
					this._ErrorCode = value;
				}
			}
		}
		
		/// <summary>
		/// Padded the same way as ErrorCode, but nullable, so a missing type reads back as null
		/// rather than as ten spaces.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThrottlingType", DbType="NChar(10)")]
		public string ThrottlingType
		{
			get
			{
				return this._ThrottlingType;
			}
			set
			{
				if ((this._ThrottlingType != value))
				{
					this._ThrottlingType = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Category", DbType="NVarChar(256)")]
		public string Category
		{
			get
			{
				return this._Category;
			}
			set
			{
				if ((this._Category != value))
				{
					this._Category = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Counter", DbType="NVarChar(256)")]
		public string Counter
		{
			get
			{
				return this._Counter;
			}
			set
			{
				if ((this._Counter != value))
				{
					this._Counter = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timestamp", DbType="DateTime NOT NULL")]
		public System.DateTime Timestamp
		{
			get
			{
				return this._Timestamp;
			}
			set
			{
				if ((this._Timestamp != value))
				{
					this._Timestamp = value;
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_td_UnprocessedMessage")]
	public partial class selvetro_td_UnprocessedMessage
	{
		/// <summary>
		/// A partial class with hooks but with neither change events nor a primary key. Its setters
		/// call the Changing and Changed hooks around each assignment, but nothing notifies a
		/// change tracker, and a DataContext will not write this type.
		/// </summary>
		private string _ThrottlingId;

		private int _InProcessMessageCount;

		private int _InProcessMessageCountThreshold;

		private System.DateTime _Timestamp;

		#region Extensibility Method Definitions

		/// <summary>
		/// Same hook contract as in selvetro_td_Throttling: each hook is optional, and calls to a
		/// hook with no implementation are omitted.
		/// </summary>
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnThrottlingIdChanging(string value);
		partial void OnThrottlingIdChanged();
		partial void OnInProcessMessageCountChanging(int value);
		partial void OnInProcessMessageCountChanged();
		partial void OnInProcessMessageCountThresholdChanging(int value);
		partial void OnInProcessMessageCountThresholdChanged();
		partial void OnTimestampChanging(System.DateTime value);
		partial void OnTimestampChanged();
		#endregion

		/// <summary>
		/// OnCreated runs before any field is set, so an implementation sees every field at its
		/// default value.
		/// </summary>
		public selvetro_td_UnprocessedMessage()
		{
			OnCreated();
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ThrottlingId", DbType="NVarChar(10) NOT NULL", CanBeNull=false)]
		public string ThrottlingId
		{
			get
			{
				return this._ThrottlingId;
			}
			set
			{
				// The setter guards, calls a hook, assigns, then calls a hook. There is no
				// PropertyChanging step, so the Changing hook is the only point that sees both the
				// old and the new value.
				if ((this._ThrottlingId != value))
				{
					this.OnThrottlingIdChanging(value);
					this._ThrottlingId = value;
					this.OnThrottlingIdChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InProcessMessageCount", DbType="Int NOT NULL")]
		public int InProcessMessageCount
		{
			get
			{
				return this._InProcessMessageCount;
			}
			set
			{
				if ((this._InProcessMessageCount != value))
				{
					this.OnInProcessMessageCountChanging(value);
					this._InProcessMessageCount = value;
					this.OnInProcessMessageCountChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InProcessMessageCountThreshold", DbType="Int NOT NULL")]
		public int InProcessMessageCountThreshold
		{
			get
			{
				return this._InProcessMessageCountThreshold;
			}
			set
			{
				if ((this._InProcessMessageCountThreshold != value))
				{
					this.OnInProcessMessageCountThresholdChanging(value);
					this._InProcessMessageCountThreshold = value;
					this.OnInProcessMessageCountThresholdChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Timestamp", DbType="DateTime NOT NULL")]
		public System.DateTime Timestamp
		{
			get
			{
				return this._Timestamp;
			}
			set
			{
				if ((this._Timestamp != value))
				{
					this.OnTimestampChanging(value);
					this._Timestamp = value;
					this.OnTimestampChanged();
				}
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_analytics_artifact_versions")]
	public partial class selvetro_analytics_artifact_version : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A partial class keyed by a Guid Id, with hooks and both change events in the same order
		/// as in selvetro_td_Throttling. Its text columns are NVarChar(MAX), except appName, which
		/// is limited to 256 characters, and bindingInformation, which is stored as NText.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _Id;
		
		private System.Guid _EnvironmentId;
		
		private string _artifactName;
		
		private string _artifactType;
		
		private string _artifactId;
		
		private System.Nullable<System.DateTime> _DateModified;
		
		private int _version;
		
		private string _bindingInformation;
		
		private string _appName;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnIdChanging(System.Guid value);
		partial void OnIdChanged();
		partial void OnEnvironmentIdChanging(System.Guid value);
		partial void OnEnvironmentIdChanged();
		partial void OnartifactNameChanging(string value);
		partial void OnartifactNameChanged();
		partial void OnartifactTypeChanging(string value);
		partial void OnartifactTypeChanged();
		partial void OnartifactIdChanging(string value);
		partial void OnartifactIdChanged();
		partial void OnDateModifiedChanging(System.Nullable<System.DateTime> value);
		partial void OnDateModifiedChanged();
		partial void OnversionChanging(int value);
		partial void OnversionChanged();
		partial void OnbindingInformationChanging(string value);
		partial void OnbindingInformationChanged();
		partial void OnappNameChanging(string value);
		partial void OnappNameChanged();
		#endregion
		
		public selvetro_analytics_artifact_version()
		{
			OnCreated();
		}
		
		/// <summary>
		/// The Guid primary key. The DataContext caches one object per Id and refuses to submit a
		/// change to the Id of a tracked object. IsDbGenerated is not set, so LINQ to SQL inserts
		/// whatever value this property holds.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.OnIdChanging(value);
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
					this.OnIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnvironmentId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid EnvironmentId
		{
			get
			{
				return this._EnvironmentId;
			}
			set
			{
				if ((this._EnvironmentId != value))
				{
					this.OnEnvironmentIdChanging(value);
					this.SendPropertyChanging();
					this._EnvironmentId = value;
					this.SendPropertyChanged("EnvironmentId");
					this.OnEnvironmentIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_artifactName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string artifactName
		{
			get
			{
				return this._artifactName;
			}
			set
			{
				if ((this._artifactName != value))
				{
					this.OnartifactNameChanging(value);
					this.SendPropertyChanging();
					this._artifactName = value;
					this.SendPropertyChanged("artifactName");
					this.OnartifactNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_artifactType", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string artifactType
		{
			get
			{
				return this._artifactType;
			}
			set
			{
				if ((this._artifactType != value))
				{
					this.OnartifactTypeChanging(value);
					this.SendPropertyChanging();
					this._artifactType = value;
					this.SendPropertyChanged("artifactType");
					this.OnartifactTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_artifactId", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string artifactId
		{
			get
			{
				return this._artifactId;
			}
			set
			{
				if ((this._artifactId != value))
				{
					this.OnartifactIdChanging(value);
					this.SendPropertyChanging();
					this._artifactId = value;
					this.SendPropertyChanged("artifactId");
					this.OnartifactIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DateModified", DbType="DateTime NOT NULL")]
		public System.Nullable<System.DateTime> DateModified
		{
			get
			{
				return this._DateModified;
			}
			set
			{
				// The nullable comparison is lifted. null compared with null counts as equal and
				// skips the setter body, while null compared with any date counts as a change.
				if ((this._DateModified != value))
				{
					this.OnDateModifiedChanging(value);
					this.SendPropertyChanging();
					this._DateModified = value;
					this.SendPropertyChanged("DateModified");
					this.OnDateModifiedChanged();
				}
			}
		}
		
		/// <summary>
		/// A plain int column. The setter neither checks nor increments it, so the value is
		/// whatever the caller assigns.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_version", DbType="Int NOT NULL")]
		public int version
		{
			get
			{
				return this._version;
			}
			set
			{
				if ((this._version != value))
				{
					this.OnversionChanging(value);
					this.SendPropertyChanging();
					this._version = value;
					this.SendPropertyChanged("version");
					this.OnversionChanged();
				}
			}
		}
		
		/// <summary>
		/// Like ErrorText, this NText column is kept out of the concurrency comparison by
		/// UpdateCheck.Never, because SQL Server cannot compare NText values with =.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bindingInformation", DbType="NText", UpdateCheck=global::System.Data.Linq.Mapping.UpdateCheck.Never)]
		public string bindingInformation
		{
			get
			{
				return this._bindingInformation;
			}
			set
			{
				if ((this._bindingInformation != value))
				{
					this.OnbindingInformationChanging(value);
					this.SendPropertyChanging();
					this._bindingInformation = value;
					this.SendPropertyChanged("bindingInformation");
					this.OnbindingInformationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_appName", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string appName
		{
			get
			{
				return this._appName;
			}
			set
			{
				if ((this._appName != value))
				{
					this.OnappNameChanging(value);
					this.SendPropertyChanging();
					this._appName = value;
					this.SendPropertyChanged("appName");
					this.OnappNameChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_analytics_flows")]
	public partial class selvetro_analytics_flow : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A partial class keyed by a Guid Id that describes a directed link between two sides. The
		/// from group and the to group each hold a service Guid, an optional app name, and a
		/// required service type, service name and port name. flowUid is separate from the key Id
		/// and may be null.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _Id;
		
		private System.Guid _EnvironmentId;
		
		private System.Nullable<System.Guid> _flowUid;
		
		private System.Guid _fromUidServiceId;
		
		private string _fromAppName;
		
		private string _fromServiceType;
		
		private string _fromServiceName;
		
		private string _fromPortName;
		
		private System.Guid _toUidServiceId;
		
		private string _toAppName;
		
		private string _toServiceType;
		
		private string _toServiceName;
		
		private string _toPortName;
		
		#region Extensibility Method Definitions
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnIdChanging(System.Guid value);
		partial void OnIdChanged();
		partial void OnEnvironmentIdChanging(System.Guid value);
		partial void OnEnvironmentIdChanged();
		partial void OnflowUidChanging(System.Nullable<System.Guid> value);
		partial void OnflowUidChanged();
		partial void OnfromUidServiceIdChanging(System.Guid value);
		partial void OnfromUidServiceIdChanged();
		partial void OnfromAppNameChanging(string value);
		partial void OnfromAppNameChanged();
		partial void OnfromServiceTypeChanging(string value);
		partial void OnfromServiceTypeChanged();
		partial void OnfromServiceNameChanging(string value);
		partial void OnfromServiceNameChanged();
		partial void OnfromPortNameChanging(string value);
		partial void OnfromPortNameChanged();
		partial void OntoUidServiceIdChanging(System.Guid value);
		partial void OntoUidServiceIdChanged();
		partial void OntoAppNameChanging(string value);
		partial void OntoAppNameChanged();
		partial void OntoServiceTypeChanging(string value);
		partial void OntoServiceTypeChanged();
		partial void OntoServiceNameChanging(string value);
		partial void OntoServiceNameChanged();
		partial void OntoPortNameChanging(string value);
		partial void OntoPortNameChanged();
		#endregion
		
		public selvetro_analytics_flow()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
		public System.Guid Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					this.OnIdChanging(value);
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
					this.OnIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnvironmentId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid EnvironmentId
		{
			get
			{
				return this._EnvironmentId;
			}
			set
			{
				if ((this._EnvironmentId != value))
				{
					this.OnEnvironmentIdChanging(value);
					this.SendPropertyChanging();
					this._EnvironmentId = value;
					this.SendPropertyChanged("EnvironmentId");
					this.OnEnvironmentIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_flowUid", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> flowUid
		{
			get
			{
				return this._flowUid;
			}
			set
			{
				// flowUid is a Guid?, so != is lifted. null to null is no change, null to a Guid
				// or back counts as a change, and two Guids compare by value.
				if ((this._flowUid != value))
				{
					this.OnflowUidChanging(value);
					this.SendPropertyChanging();
					this._flowUid = value;
					this.SendPropertyChanged("flowUid");
					this.OnflowUidChanged();
				}
			}
		}
		
		/// <summary>
		/// Unlike the app names, both service Guids are non-nullable, so every row carries a Guid
		/// on each side even when its app names are null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fromUidServiceId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid fromUidServiceId
		{
			get
			{
				return this._fromUidServiceId;
			}
			set
			{
				if ((this._fromUidServiceId != value))
				{
					this.OnfromUidServiceIdChanging(value);
					this.SendPropertyChanging();
					this._fromUidServiceId = value;
					this.SendPropertyChanged("fromUidServiceId");
					this.OnfromUidServiceIdChanged();
				}
			}
		}
		
		/// <summary>
		/// fromAppName and toAppName are the only nullable text columns in this class. The service
		/// type, service name and port name on each side carry CanBeNull=false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fromAppName", DbType="NVarChar(MAX)")]
		public string fromAppName
		{
			get
			{
				return this._fromAppName;
			}
			set
			{
				if ((this._fromAppName != value))
				{
					this.OnfromAppNameChanging(value);
					this.SendPropertyChanging();
					this._fromAppName = value;
					this.SendPropertyChanged("fromAppName");
					this.OnfromAppNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fromServiceType", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string fromServiceType
		{
			get
			{
				return this._fromServiceType;
			}
			set
			{
				if ((this._fromServiceType != value))
				{
					this.OnfromServiceTypeChanging(value);
					this.SendPropertyChanging();
					this._fromServiceType = value;
					this.SendPropertyChanged("fromServiceType");
					this.OnfromServiceTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fromServiceName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string fromServiceName
		{
			get
			{
				return this._fromServiceName;
			}
			set
			{
				if ((this._fromServiceName != value))
				{
					this.OnfromServiceNameChanging(value);
					this.SendPropertyChanging();
					this._fromServiceName = value;
					this.SendPropertyChanged("fromServiceName");
					this.OnfromServiceNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_fromPortName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string fromPortName
		{
			get
			{
				return this._fromPortName;
			}
			set
			{
				if ((this._fromPortName != value))
				{
					this.OnfromPortNameChanging(value);
					this.SendPropertyChanging();
					this._fromPortName = value;
					this.SendPropertyChanged("fromPortName");
					this.OnfromPortNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_toUidServiceId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid toUidServiceId
		{
			get
			{
				return this._toUidServiceId;
			}
			set
			{
				if ((this._toUidServiceId != value))
				{
					this.OntoUidServiceIdChanging(value);
					this.SendPropertyChanging();
					this._toUidServiceId = value;
					this.SendPropertyChanged("toUidServiceId");
					this.OntoUidServiceIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_toAppName", DbType="NVarChar(MAX)")]
		public string toAppName
		{
			get
			{
				return this._toAppName;
			}
			set
			{
				if ((this._toAppName != value))
				{
					this.OntoAppNameChanging(value);
					this.SendPropertyChanging();
					this._toAppName = value;
					this.SendPropertyChanged("toAppName");
					this.OntoAppNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_toServiceType", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string toServiceType
		{
			get
			{
				return this._toServiceType;
			}
			set
			{
				if ((this._toServiceType != value))
				{
					this.OntoServiceTypeChanging(value);
					this.SendPropertyChanging();
					this._toServiceType = value;
					this.SendPropertyChanged("toServiceType");
					this.OntoServiceTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_toServiceName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string toServiceName
		{
			get
			{
				return this._toServiceName;
			}
			set
			{
				if ((this._toServiceName != value))
				{
					this.OntoServiceNameChanging(value);
					this.SendPropertyChanging();
					this._toServiceName = value;
					this.SendPropertyChanged("toServiceName");
					this.OntoServiceNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_toPortName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string toPortName
		{
			get
			{
				return this._toPortName;
			}
			set
			{
				if ((this._toPortName != value))
				{
					this.OntoPortNameChanging(value);
					this.SendPropertyChanging();
					this._toPortName = value;
					this.SendPropertyChanged("toPortName");
					this.OntoPortNameChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Same pattern as selvetro_td_Throttling: one shared empty-name argument object for
		/// PropertyChanging, and a fresh named one for each PropertyChanged.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_analytics_artifacts_in_flows")]
	public partial class selvetro_analytics_artifacts_in_flow
	{
		
		/// <summary>
		/// A partial class with no primary key and no change events, so it is query-only and its
		/// setters only run hooks. Its AppName, ServiceType, ServiceName and PortName columns match
		/// one side of selvetro_analytics_flow in type and nullability, and flowUid is the same
		/// nullable Guid. No association attribute links the two classes.
		/// </summary>
		private System.Guid _EnvironmentId;
		
		private System.Nullable<System.Guid> _flowUid;
		
		private string _AppName;
		
		private string _ServiceType;
		
		private string _ServiceName;
		
		private string _PortName;
		
		#region Extensibility Method Definitions
		/// <summary>
		/// Hook names follow the property names; for example, AppName uses
		/// OnAppNameChanging(value). An implementation written in another part of the class has to
		/// use exactly the same signature to bind to its declaration.
		/// </summary>
		partial void OnLoaded();
		partial void OnValidate(System.Data.Linq.ChangeAction action);
		partial void OnCreated();
		partial void OnEnvironmentIdChanging(System.Guid value);
		partial void OnEnvironmentIdChanged();
		partial void OnflowUidChanging(System.Nullable<System.Guid> value);
		partial void OnflowUidChanged();
		partial void OnAppNameChanging(string value);
		partial void OnAppNameChanged();
		partial void OnServiceTypeChanging(string value);
		partial void OnServiceTypeChanged();
		partial void OnServiceNameChanging(string value);
		partial void OnServiceNameChanged();
		partial void OnPortNameChanging(string value);
		partial void OnPortNameChanged();
		#endregion
		
		public selvetro_analytics_artifacts_in_flow()
		{
			OnCreated();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnvironmentId", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid EnvironmentId
		{
			get
			{
				return this._EnvironmentId;
			}
			set
			{
				// Without change events the guard still matters: an equal Guid skips both hooks,
				// so hook implementations see only real changes.
				if ((this._EnvironmentId != value))
				{
					this.OnEnvironmentIdChanging(value);
					this._EnvironmentId = value;
					this.OnEnvironmentIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_flowUid", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> flowUid
		{
			get
			{
				return this._flowUid;
			}
			set
			{
				if ((this._flowUid != value))
				{
					this.OnflowUidChanging(value);
					this._flowUid = value;
					this.OnflowUidChanged();
				}
			}
		}
		
		/// <summary>
		/// A nullable NVarChar(MAX) column, like fromAppName and toAppName in the flow table. The
		/// three text columns after it are NOT NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AppName", DbType="NVarChar(MAX)")]
		public string AppName
		{
			get
			{
				return this._AppName;
			}
			set
			{
				if ((this._AppName != value))
				{
					this.OnAppNameChanging(value);
					this._AppName = value;
					this.OnAppNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ServiceType", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ServiceType
		{
			get
			{
				return this._ServiceType;
			}
			set
			{
				if ((this._ServiceType != value))
				{
					this.OnServiceTypeChanging(value);
					this._ServiceType = value;
					this.OnServiceTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ServiceName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string ServiceName
		{
			get
			{
				return this._ServiceName;
			}
			set
			{
				if ((this._ServiceName != value))
				{
					this.OnServiceNameChanging(value);
					this._ServiceName = value;
					this.OnServiceNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PortName", DbType="NVarChar(MAX) NOT NULL", CanBeNull=false)]
		public string PortName
		{
			get
			{
				return this._PortName;
			}
			set
			{
				if ((this._PortName != value))
				{
					this.OnPortNameChanging(value);
					this._PortName = value;
					this.OnPortNameChanged();
				}
			}
		}
	}
}
#pragma warning restore 1591
