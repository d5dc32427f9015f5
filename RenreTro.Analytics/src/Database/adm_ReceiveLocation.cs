/*
 * Maps rows of the dbo.adm_ReceiveLocation table to an entity that raises change notifications so
 * a DataContext can track edits. Column setters run a fixed sequence: an OnXChanging hook, a
 * changing event, the field write, a changed event, then an OnXChanged hook. The bts_receiveport
 * reference and the ReceivePortId key are kept consistent with each other and with the parent
 * port's adm_ReceiveLocations set.
 */
#pragma warning disable 1591

namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.adm_ReceiveLocation")]
	public partial class adm_ReceiveLocation : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One instance with an empty property name is reused for every changing event, so those
		/// events never say which property is changing.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _Id;
		
		private string _Name;
		
		private System.Nullable<System.DateTime> _DateModified;
		
		private int _ReceivePortId;
		
		private EntityRef<bts_receiveport> _bts_receiveport;
		
    #region Extensibility Method Definitions
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnIdChanging(int value);
    partial void OnIdChanged();
    partial void OnNameChanging(string value);
    partial void OnNameChanged();
    partial void OnDateModifiedChanging(System.Nullable<System.DateTime> value);
    partial void OnDateModifiedChanged();
    partial void OnReceivePortIdChanging(int value);
    partial void OnReceivePortIdChanged();
    #endregion
		
		public adm_ReceiveLocation()
		{
			// Starts with no parent loaded or assigned, which is what lets ReceivePortId be set
			// directly on a fresh object.
			this._bts_receiveport = default(EntityRef<bts_receiveport>);
			OnCreated();
		}
		
		/// <summary>
		/// The database assigns this identity value; AutoSync.OnInsert reads it back into the
		/// object after the row is inserted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int Id
		{
			get
			{
				return this._Id;
			}
			set
			{
				// Skipping equal values means no hooks fire, no events are raised and the row is
				// not marked dirty.
				if ((this._Id != value))
				{
					this.OnIdChanging(value);
					// Raised before the field changes, which gives a tracking DataContext the
					// chance to record the original values.
					this.SendPropertyChanging();
					this._Id = value;
					this.SendPropertyChanged("Id");
					this.OnIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Name", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string Name
		{
			get
			{
				return this._Name;
			}
			set
			{
				if ((this._Name != value))
				{
					this.OnNameChanging(value);
					this.SendPropertyChanging();
					this._Name = value;
					this.SendPropertyChanged("Name");
					this.OnNameChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ReceivePortId", DbType="Int NOT NULL")]
		public int ReceivePortId
		{
			get
			{
				return this._ReceivePortId;
			}
			set
			{
				if ((this._ReceivePortId != value))
				{
					// Once a parent port is loaded or assigned, the key can only change through
					// the bts_receiveport property, so the key cannot disagree with the reference.
					if (this._bts_receiveport.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnReceivePortIdChanging(value);
					this.SendPropertyChanging();
					this._ReceivePortId = value;
					this.SendPropertyChanged("ReceivePortId");
					this.OnReceivePortIdChanged();
				}
			}
		}
		
		/// <summary>
		/// DeleteOnNull means that after the parent is set to null, submitting changes deletes this
		/// location rather than saving it with a zero key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_receiveport_adm_ReceiveLocation", Storage="_bts_receiveport", ThisKey="ReceivePortId", OtherKey="nID", IsForeignKey=true, DeleteOnNull=true, DeleteRule="CASCADE")]
		public bts_receiveport bts_receiveport
		{
			get
			{
				return this._bts_receiveport.Entity;
			}
			set
			{
				bts_receiveport previousValue = this._bts_receiveport.Entity;
				// The second test lets a first assignment, even of null, go through and mark the
				// reference as assigned.
				if (((previousValue != value) 
							|| (this._bts_receiveport.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// The reference is cleared before Remove runs. Remove calls back into this
						// setter with null, and that inner call finds previous and new values
						// equal and returns without doing anything.
						this._bts_receiveport.Entity = null;
						previousValue.adm_ReceiveLocations.Remove(this);
					}
					this._bts_receiveport.Entity = value;
					if ((value != null))
					{
						// Add calls the port's attach callback, which assigns this port again.
						// That inner call sees the same value already set and returns, so nothing
						// recurses.
						value.adm_ReceiveLocations.Add(this);
						// The key is copied from the parent; for a port not yet inserted this is
						// whatever nID currently holds until it is synced after insert.
						this._ReceivePortId = value.nID;
					}
					else
					{
						// Clearing the parent also resets the key to 0.
						this._ReceivePortId = default(int);
					}
					this.SendPropertyChanged("bts_receiveport");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// With no subscribers the event is null and nothing is raised.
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
#pragma warning restore 1591
