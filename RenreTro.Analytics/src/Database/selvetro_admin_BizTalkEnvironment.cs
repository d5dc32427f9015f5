/*
 * Maps each row of the dbo.selvetro_admin_BizTalkEnvironment table to an object that LINQ to SQL
 * reads and writes. Each column lives in the private field named by the ColumnAttribute Storage
 * value, so rows loaded from the database go straight into the fields without running the setters.
 * Each setter compares the new value with the stored one. Only on a difference does it raise
 * PropertyChanging, assign the field, then raise PropertyChanged with the property name. A
 * tracking DataContext uses that pair to copy the original row before the first edit and to
 * include the object in SubmitChanges.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_admin_BizTalkEnvironment")]
	public class selvetro_admin_BizTalkEnvironment : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private int _Id;
		
		private System.Guid _EnvironmentId;
		
		private string _Name;
		
		private string _BizTalkMgmtSqlInstance;
		
		private string _BizTalkMgmtDb;
		
		private string _BizTalkVersion;
		
		private System.Nullable<bool> _IsSetupIdentified;
		
		private System.Nullable<bool> _IsEventViewerMonitoringEnabled;
		
		private System.Nullable<bool> _IsPerformanceMonitoringEnabled;
		
		private System.Nullable<int> _Sequence;
		
		private System.Nullable<bool> _IsActive;
		
		private System.Xml.Linq.XElement _InboundTrackingProfile;
		
		private System.Xml.Linq.XElement _OutboundTrackingProfile;
		
		private string _LicenseKey;
		
		private string _EnvironmentHash;
		
		private System.DateTime _LastAccessed;

		private string _ColorCode;
		
		/// <summary>
		/// One shared args instance with an empty property name serves every PropertyChanging
		/// event, so raising it allocates nothing, and listeners learn only that some property will
		/// change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		public selvetro_admin_BizTalkEnvironment()
		{
		}
		
		/// <summary>
		/// Id comes from the database identity column, so it is not written on insert, and
		/// AutoSync.Always reads it back after each insert and update. It is not the key;
		/// EnvironmentId is.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.Always, DbType="Int NOT NULL IDENTITY", IsDbGenerated=true)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				if ((this._Id != value))
				{
					// PropertyChanging must fire before the field changes so a tracking
					// DataContext can still copy the original value. Raising it after the
					// assignment would record the new value as the original.
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		/// <summary>
		/// EnvironmentId is the primary key that identity tracking and updates match on; the
		/// database does not generate it, so it must be assigned before the row is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnvironmentId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true)]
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
					this.SendPropertyChanging();
					this._EnvironmentId = value;
					this.SendPropertyChanged("EnvironmentId");
				}
			}
		}
		
		/// <summary>
		/// The database caps Name at 20 characters and rejects null. The length is not checked
		/// here, so a longer string fails at SubmitChanges rather than on assignment.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(20) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				// String != compares by content, so assigning an equal string raises no events and
				// leaves the entity unmodified.
				if ((this._Name != value))
				{
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BizTalkMgmtSqlInstance", DbType="NVarChar(250) NOT NULL", CanBeNull=false)]
		public string BizTalkMgmtSqlInstance
		{
			get
			{
				return this._BizTalkMgmtSqlInstance;
			}
			set
			{
				if ((this._BizTalkMgmtSqlInstance != value))
				{
					this.SendPropertyChanging();
					this._BizTalkMgmtSqlInstance = value;
					this.SendPropertyChanged("BizTalkMgmtSqlInstance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BizTalkMgmtDb", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string BizTalkMgmtDb
		{
			get
			{
				return this._BizTalkMgmtDb;
			}
			set
			{
				if ((this._BizTalkMgmtDb != value))
				{
					this.SendPropertyChanging();
					this._BizTalkMgmtDb = value;
					this.SendPropertyChanged("BizTalkMgmtDb");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BizTalkVersion", DbType="NVarChar(20)")]
		public string BizTalkVersion
		{
			get
			{
				return this._BizTalkVersion;
			}
			set
			{
				if ((this._BizTalkVersion != value))
				{
					this.SendPropertyChanging();
					this._BizTalkVersion = value;
					this.SendPropertyChanged("BizTalkVersion");
				}
			}
		}
		
		/// <summary>
		/// The nullable flags have three states: null compares unequal to both true and false, so
		/// clearing a flag to null still raises the change events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsSetupIdentified", DbType="Bit")]
		public System.Nullable<bool> IsSetupIdentified
		{
			get
			{
				return this._IsSetupIdentified;
			}
			set
			{
				if ((this._IsSetupIdentified != value))
				{
					this.SendPropertyChanging();
					this._IsSetupIdentified = value;
					this.SendPropertyChanged("IsSetupIdentified");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsEventViewerMonitoringEnabled", DbType="Bit")]
		public System.Nullable<bool> IsEventViewerMonitoringEnabled
		{
			get
			{
				return this._IsEventViewerMonitoringEnabled;
			}
			set
			{
				if ((this._IsEventViewerMonitoringEnabled != value))
				{
					this.SendPropertyChanging();
					this._IsEventViewerMonitoringEnabled = value;
					this.SendPropertyChanged("IsEventViewerMonitoringEnabled");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPerformanceMonitoringEnabled", DbType="Bit")]
		public System.Nullable<bool> IsPerformanceMonitoringEnabled
		{
			get
			{
				return this._IsPerformanceMonitoringEnabled;
			}
			set
			{
				if ((this._IsPerformanceMonitoringEnabled != value))
				{
					this.SendPropertyChanging();
					this._IsPerformanceMonitoringEnabled = value;
					this.SendPropertyChanged("IsPerformanceMonitoringEnabled");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Sequence", DbType="Int")]
		public System.Nullable<int> Sequence
		{
			get
			{
				return this._Sequence;
			}
			set
			{
				if ((this._Sequence != value))
				{
					this.SendPropertyChanging();
					this._Sequence = value;
					this.SendPropertyChanged("Sequence");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsActive", DbType="Bit")]
		public System.Nullable<bool> IsActive
		{
			get
			{
				return this._IsActive;
			}
			set
			{
				if ((this._IsActive != value))
				{
					this.SendPropertyChanging();
					this._IsActive = value;
					this.SendPropertyChanged("IsActive");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this Xml column out of the optimistic concurrency check, so an
		/// update does not compare its original value against the stored one.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InboundTrackingProfile", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement InboundTrackingProfile
		{
			get
			{
				return this._InboundTrackingProfile;
			}
			set
			{
				// XElement does not overload !=, so this compares references. Editing the held
				// element in place raises no events; assigning a different element instance is
				// what marks the column changed.
				if ((this._InboundTrackingProfile != value))
				{
					this.SendPropertyChanging();
					this._InboundTrackingProfile = value;
					this.SendPropertyChanged("InboundTrackingProfile");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutboundTrackingProfile", DbType="Xml", UpdateCheck=UpdateCheck.Never)]
		public System.Xml.Linq.XElement OutboundTrackingProfile
		{
			get
			{
				return this._OutboundTrackingProfile;
			}
			set
			{
				if ((this._OutboundTrackingProfile != value))
				{
					this.SendPropertyChanging();
					this._OutboundTrackingProfile = value;
					this.SendPropertyChanged("OutboundTrackingProfile");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LicenseKey", DbType="NVarChar(1000)")]
		public string LicenseKey
		{
			get
			{
				return this._LicenseKey;
			}
			set
			{
				if ((this._LicenseKey != value))
				{
					this.SendPropertyChanging();
					this._LicenseKey = value;
					this.SendPropertyChanged("LicenseKey");
				}
			}
		}
		
		/// <summary>
		/// EnvironmentHash is required by the database (NOT NULL, up to 150 characters), so it must
		/// be set before insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EnvironmentHash", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
		public string EnvironmentHash
		{
			get
			{
				return this._EnvironmentHash;
			}
			set
			{
				if ((this._EnvironmentHash != value))
				{
					this.SendPropertyChanging();
					this._EnvironmentHash = value;
					this.SendPropertyChanged("EnvironmentHash");
				}
			}
		}
		
		/// <summary>
		/// LastAccessed maps a non-nullable DateTime to SQL datetime, whose range does not include
		/// DateTime's default value, so an entity left unset fails on insert.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastAccessed", DbType="DateTime NOT NULL")]
		public System.DateTime LastAccessed
		{
			get
			{
				return this._LastAccessed;
			}
			set
			{
				if ((this._LastAccessed != value))
				{
					this.SendPropertyChanging();
					this._LastAccessed = value;
					this.SendPropertyChanged("LastAccessed");
				}
			}
		}

		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ColorCode", DbType="NVarChar(15)")]
		public string ColorCode
		{
			get
			{
				return this._ColorCode;
			}
			set
			{
				if ((this._ColorCode != value))
				{
					this.SendPropertyChanging();
					this._ColorCode = value;
					this.SendPropertyChanged("ColorCode");
				}
			}
		}
		
		/// <summary>
		/// With no subscriber on either event, both Send methods do nothing and the setters only
		/// assign.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so a derived class can intercept the notification; it passes the shared
		/// empty-name args rather than the property name.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Builds new args on each call, carrying the exact name the setter passed, so listeners
		/// can tell which column changed.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
