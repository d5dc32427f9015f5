/*
 * Maps rows of dbo.selvetro_analytics_ha to LINQ to SQL entities keyed by a Guid. Each row holds a
 * registered server name and location, an active flag and a last live timing. The setters raise
 * PropertyChanging and then PropertyChanged only when the value differs, which lets a tracking
 * DataContext copy the original and send only changed rows on SubmitChanges.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_analytics_ha")]
	public class selvetro_analytics_ha : INotifyPropertyChanging, INotifyPropertyChanged
	{
				
		private System.Guid _Id;
		
		private string _RegisteredServer;
		
		private bool _CurrentlyActive;
		
		private System.Nullable<System.DateTime> _LastLiveTiming;
		
		private string _RegisteredServerLocation;
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		public selvetro_analytics_ha()
		{
		}
		
		/// <summary>
		/// The Guid key is not generated by the database, so the caller assigns it before insert.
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegisteredServer", DbType="NVarChar(150) NOT NULL", CanBeNull=false)]
		public string RegisteredServer
		{
			get
			{
				return this._RegisteredServer;
			}
			set
			{
				if ((this._RegisteredServer != value))
				{
					this.SendPropertyChanging();
					this._RegisteredServer = value;
					this.SendPropertyChanged("RegisteredServer");
				}
			}
		}
		
		/// <summary>
		/// CurrentlyActive is a non-null bit, so a new entity stores false unless set. Assigning
		/// the value it already holds raises nothing.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CurrentlyActive", DbType="Bit NOT NULL")]
		public bool CurrentlyActive
		{
			get
			{
				return this._CurrentlyActive;
			}
			set
			{
				if ((this._CurrentlyActive != value))
				{
					this.SendPropertyChanging();
					this._CurrentlyActive = value;
					this.SendPropertyChanged("CurrentlyActive");
				}
			}
		}
		
		/// <summary>
		/// A NULL LastLiveTiming in the database appears here as a null Nullable&lt;DateTime&gt;.
		/// Going from null to a value, or from a value to null, both count as changes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastLiveTiming", DbType="DateTime")]
		public System.Nullable<System.DateTime> LastLiveTiming
		{
			get
			{
				return this._LastLiveTiming;
			}
			set
			{
				if ((this._LastLiveTiming != value))
				{
					this.SendPropertyChanging();
					this._LastLiveTiming = value;
					this.SendPropertyChanged("LastLiveTiming");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RegisteredServerLocation", DbType="NVarChar(1000)")]
		public string RegisteredServerLocation
		{
			get
			{
				return this._RegisteredServerLocation;
			}
			set
			{
				if ((this._RegisteredServerLocation != value))
				{
					this.SendPropertyChanging();
					this._RegisteredServerLocation = value;
					this.SendPropertyChanged("RegisteredServerLocation");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Reuses the static empty-name args: listeners learn that something will change, not which
		/// property.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates fresh args naming the property, so PropertyChanged, unlike PropertyChanging,
		/// identifies the column.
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
