/*
 * Maps rows of dbo.selvetro_analytics_tracking_progress to LINQ to SQL entities. Each row records,
 * for one environment, a timestamp, a last end time, counts of links and new links found, and any
 * exception text. The key is composite: Id and EnvironmentId together identify a row. As in the
 * other entity classes here, setters raise the changing and changed events only on a real change,
 * so a DataContext can track edits.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_analytics_tracking_progress")]
	public class selvetro_analytics_tracking_progress : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private System.Guid _Id;
		
		private System.Guid _EnvironmentId;
		
		private System.DateTime _timeStamp;
		
		private System.DateTime _lastEndTime;
		
		private int _linksFound;
		
		private int _newLinksFound;
		
		private string _Exception;
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		public selvetro_analytics_tracking_progress()
		{
		}
		
		/// <summary>
		/// Id is one half of the composite key. Neither half is generated by the database, so both
		/// must be set before insert.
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
		/// The second key column: LINQ to SQL treats two entities as the same row only when both Id
		/// and EnvironmentId are equal.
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
		/// timeStamp and lastEndTime are NOT NULL SQL datetime columns, so each must hold a value
		/// inside the SQL datetime range before insert, which DateTime's default value is not.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_timeStamp", DbType="DateTime NOT NULL")]
		public System.DateTime timeStamp
		{
			get
			{
				return this._timeStamp;
			}
			set
			{
				if ((this._timeStamp != value))
				{
					this.SendPropertyChanging();
					this._timeStamp = value;
					this.SendPropertyChanged("timeStamp");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_lastEndTime", DbType="DateTime NOT NULL")]
		public System.DateTime lastEndTime
		{
			get
			{
				return this._lastEndTime;
			}
			set
			{
				if ((this._lastEndTime != value))
				{
					this.SendPropertyChanging();
					this._lastEndTime = value;
					this.SendPropertyChanged("lastEndTime");
				}
			}
		}
		
		/// <summary>
		/// Both counts are non-null ints stored as given, with no check here that newLinksFound
		/// stays within linksFound.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_linksFound", DbType="Int NOT NULL")]
		public int linksFound
		{
			get
			{
				return this._linksFound;
			}
			set
			{
				if ((this._linksFound != value))
				{
					this.SendPropertyChanging();
					this._linksFound = value;
					this.SendPropertyChanged("linksFound");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_newLinksFound", DbType="Int NOT NULL")]
		public int newLinksFound
		{
			get
			{
				return this._newLinksFound;
			}
			set
			{
				if ((this._newLinksFound != value))
				{
					this.SendPropertyChanging();
					this._newLinksFound = value;
					this.SendPropertyChanged("newLinksFound");
				}
			}
		}
		
		/// <summary>
		/// Exception is NVarChar(MAX) and may be null. Unlike the NText and Xml columns in the
		/// other classes, it keeps the default concurrency check.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Exception", DbType="NVarChar(MAX)")]
		public string Exception
		{
			get
			{
				return this._Exception;
			}
			set
			{
				if ((this._Exception != value))
				{
					this.SendPropertyChanging();
					this._Exception = value;
					this.SendPropertyChanged("Exception");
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
}
