/*
 * Maps rows of dbo.selvetro_analytics_service to LINQ to SQL entities keyed by a Guid. Each row
 * records a service's type, polling interval, pause and running state, start and stop times, and
 * the outcome of its last execution. Values read from the database go straight into the backing
 * fields named by Storage. Each setter raises PropertyChanging and PropertyChanged only when the
 * value actually differs, so a tracking DataContext copies the original and includes only changed
 * rows in SubmitChanges.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_analytics_service")]
	public class selvetro_analytics_service : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private System.Guid _Id;
		
		private string _ServiceFriendlyName;
		
		private string _ServiceType;
		
		private string _Description;
		
		private int _PollingInterval;
		
		private bool _IsPaused;

		private System.Nullable<bool> _IsRunning;
		
		private System.Nullable<System.DateTime> _StartedTime;
		
		private System.Nullable<System.DateTime> _StoppedTime;
		
		private System.Nullable<System.DateTime> _LastExecutionTime;
		
		private System.Nullable<bool> _IsLastExecutionSuccess;
		
		private string _LastException;
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		public selvetro_analytics_service()
		{
		}
		
		/// <summary>
		/// The key is not generated by the database, so the caller must assign it before insert.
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
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
				}
			}
		}
		
		/// <summary>
		/// ServiceFriendlyName may be null, unlike ServiceType below; the database caps both at 50
		/// characters.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ServiceFriendlyName", DbType="NVarChar(50)")]
		public string ServiceFriendlyName
		{
			get
			{
				return this._ServiceFriendlyName;
			}
			set
			{
				if ((this._ServiceFriendlyName != value))
				{
					this.SendPropertyChanging();
					this._ServiceFriendlyName = value;
					this.SendPropertyChanged("ServiceFriendlyName");
				}
			}
		}
		
		/// <summary>
		/// ServiceType is NOT NULL in the database and CanBeNull=false in the mapping, so a null
		/// value cannot be stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ServiceType", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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
					this.SendPropertyChanging();
					this._ServiceType = value;
					this.SendPropertyChanged("ServiceType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NVarChar(500)")]
		public string Description
		{
			get
			{
				return this._Description;
			}
			set
			{
				if ((this._Description != value))
				{
					this.SendPropertyChanging();
					this._Description = value;
					this.SendPropertyChanged("Description");
				}
			}
		}
		
		/// <summary>
		/// PollingInterval is a non-null int with no range check here, so zero or negative values
		/// are stored as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PollingInterval", DbType="Int NOT NULL")]
		public int PollingInterval
		{
			get
			{
				return this._PollingInterval;
			}
			set
			{
				if ((this._PollingInterval != value))
				{
					this.SendPropertyChanging();
					this._PollingInterval = value;
					this.SendPropertyChanged("PollingInterval");
				}
			}
		}
		
		/// <summary>
		/// IsPaused is a non-null bit kept apart from the nullable IsRunning, and nothing here ties
		/// the two together; a new entity starts with false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsPaused", DbType="Bit NOT NULL")]
		public bool IsPaused
		{
			get
			{
				return this._IsPaused;
			}
			set
			{
                // Only a real change raises the events, so writing the same pause state again does
                // not mark the row modified.
                if ((this._IsPaused != value))
                {
                    this.SendPropertyChanging();
                    this._IsPaused = value;
                    this.SendPropertyChanged("IsPaused");
                }
            }
        }
		
		/// <summary>
		/// IsRunning is nullable, so null is a third state distinct from false.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsRunning", DbType="Bit")]
		public System.Nullable<bool> IsRunning
		{
			get
			{
				return this._IsRunning;
			}
			set
			{
				if ((this._IsRunning != value))
				{
					this.SendPropertyChanging();
					this._IsRunning = value;
					this.SendPropertyChanged("IsRunning");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StartedTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> StartedTime
		{
			get
			{
				return this._StartedTime;
			}
			set
			{
				if ((this._StartedTime != value))
				{
					this.SendPropertyChanging();
					this._StartedTime = value;
					this.SendPropertyChanged("StartedTime");
				}
			}
		}
		
		/// <summary>
		/// StartedTime and StoppedTime are independent nullable columns, and nothing here keeps
		/// them in order.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_StoppedTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> StoppedTime
		{
			get
			{
				return this._StoppedTime;
			}
			set
			{
				if ((this._StoppedTime != value))
				{
					this.SendPropertyChanging();
					this._StoppedTime = value;
					this.SendPropertyChanged("StoppedTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastExecutionTime", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastExecutionTime
		{
			get
			{
				return this._LastExecutionTime;
			}
			set
			{
				if ((this._LastExecutionTime != value))
				{
					this.SendPropertyChanging();
					this._LastExecutionTime = value;
					this.SendPropertyChanged("LastExecutionTime");
				}
			}
		}
		
		/// <summary>
		/// IsLastExecutionSuccess, LastExecutionTime and LastException are separate columns set one
		/// at a time, each raising its own pair of events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IsLastExecutionSuccess", DbType="Bit")]
		public System.Nullable<bool> IsLastExecutionSuccess
		{
			get
			{
				return this._IsLastExecutionSuccess;
			}
			set
			{
				if ((this._IsLastExecutionSuccess != value))
				{
					this.SendPropertyChanging();
					this._IsLastExecutionSuccess = value;
					this.SendPropertyChanged("IsLastExecutionSuccess");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never keeps this NText column out of the optimistic concurrency check, so an
		/// update never compares the old exception text. The setter still compares the strings by
		/// content.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastException", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string LastException
		{
			get
			{
				return this._LastException;
			}
			set
			{
				if ((this._LastException != value))
				{
					this.SendPropertyChanging();
					this._LastException = value;
					this.SendPropertyChanged("LastException");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Passes the reused static empty-name args, since a tracking DataContext needs only the
		/// signal to copy the row before it changes.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// New args on each call, naming the changed property.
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
