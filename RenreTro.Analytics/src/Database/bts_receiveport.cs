/*
 * Maps rows of the dbo.bts_receiveport table to a change-notifying entity. The entity sits between
 * a parent application and its child receive locations. Column setters follow the same sequence as
 * the other entities: hook, changing event, field write, changed event, hook. The
 * adm_ReceiveLocations set is wired to attach and detach callbacks, so adding or removing a
 * location also updates that location's back-reference and key. The bts_application reference and
 * the nApplicationID key are kept in step the same way adm_ReceiveLocation keeps its port
 * reference and key.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.bts_receiveport")]
	public partial class bts_receiveport : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared empty-name instance, so changing events do not identify the property.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _nID;
		
		private string _nvcName;
		
		private bool _bTwoWay;
		
		private int _nAuthentication;
		
		private System.Nullable<int> _nSendPipelineId;
		
		private string _nvcSendPipelineData;
		
		private System.Nullable<int> _nTracking;
		
		private System.Guid _uidGUID;
		
		private string _nvcCustomData;
		
		private System.Nullable<System.DateTime> _DateModified;
		
		private int _nApplicationID;
		
		private string _nvcDescription;
		
		private System.Nullable<bool> _bRouteFailedMessage;
		
		/// <summary>
		/// Child side of the bts_receiveport_adm_ReceiveLocation association; it holds the
		/// locations whose ReceivePortId equals this nID.
		/// </summary>
		private EntitySet<adm_ReceiveLocation> _adm_ReceiveLocations;
		
		private EntityRef<bts_application> _bts_application;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Each of these is a hook that another part of the partial class may define; without a body
    /// the calls in the setters have no effect.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnnIDChanging(int value);
    partial void OnnIDChanged();
    partial void OnnvcNameChanging(string value);
    partial void OnnvcNameChanged();
    partial void OnbTwoWayChanging(bool value);
    partial void OnbTwoWayChanged();
    partial void OnnAuthenticationChanging(int value);
    partial void OnnAuthenticationChanged();
    partial void OnnSendPipelineIdChanging(System.Nullable<int> value);
    partial void OnnSendPipelineIdChanged();
    partial void OnnvcSendPipelineDataChanging(string value);
    partial void OnnvcSendPipelineDataChanged();
    partial void OnnTrackingChanging(System.Nullable<int> value);
    partial void OnnTrackingChanged();
    partial void OnuidGUIDChanging(System.Guid value);
    partial void OnuidGUIDChanged();
    partial void OnnvcCustomDataChanging(string value);
    partial void OnnvcCustomDataChanged();
    partial void OnDateModifiedChanging(System.Nullable<System.DateTime> value);
    partial void OnDateModifiedChanged();
    partial void OnnApplicationIDChanging(int value);
    partial void OnnApplicationIDChanged();
    partial void OnnvcDescriptionChanging(string value);
    partial void OnnvcDescriptionChanged();
    partial void OnbRouteFailedMessageChanging(System.Nullable<bool> value);
    partial void OnbRouteFailedMessageChanged();
    #endregion
		
		public bts_receiveport()
		{
			// The callbacks are bound here, so every Add or Remove on the set goes through
			// attach_adm_ReceiveLocations or detach_adm_ReceiveLocations.
			this._adm_ReceiveLocations = new EntitySet<adm_ReceiveLocation>(new Action<adm_ReceiveLocation>(this.attach_adm_ReceiveLocations), new Action<adm_ReceiveLocation>(this.detach_adm_ReceiveLocations));
			this._bts_application = default(EntityRef<bts_application>);
			OnCreated();
		}
		
		/// <summary>
		/// Database-generated identity that is refreshed after insert; child locations and
		/// assignments copy it into their foreign keys.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int nID
		{
			get
			{
				return this._nID;
			}
			set
			{
				// Unchanged values return early, so setting a property to its current value raises
				// no events and does not dirty the entity.
				if ((this._nID != value))
				{
					this.OnnIDChanging(value);
					// Sent before the write so a tracking context can capture the original state.
					this.SendPropertyChanging();
					this._nID = value;
					this.SendPropertyChanged("nID");
					this.OnnIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcName", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string nvcName
		{
			get
			{
				return this._nvcName;
			}
			set
			{
				if ((this._nvcName != value))
				{
					this.OnnvcNameChanging(value);
					this.SendPropertyChanging();
					this._nvcName = value;
					this.SendPropertyChanged("nvcName");
					this.OnnvcNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bTwoWay", DbType="Bit NOT NULL")]
		public bool bTwoWay
		{
			get
			{
				return this._bTwoWay;
			}
			set
			{
				if ((this._bTwoWay != value))
				{
					this.OnbTwoWayChanging(value);
					this.SendPropertyChanging();
					this._bTwoWay = value;
					this.SendPropertyChanged("bTwoWay");
					this.OnbTwoWayChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nAuthentication", DbType="Int NOT NULL")]
		public int nAuthentication
		{
			get
			{
				return this._nAuthentication;
			}
			set
			{
				if ((this._nAuthentication != value))
				{
					this.OnnAuthenticationChanging(value);
					this.SendPropertyChanging();
					this._nAuthentication = value;
					this.SendPropertyChanged("nAuthentication");
					this.OnnAuthenticationChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nSendPipelineId", DbType="Int")]
		public System.Nullable<int> nSendPipelineId
		{
			get
			{
				return this._nSendPipelineId;
			}
			set
			{
				if ((this._nSendPipelineId != value))
				{
					this.OnnSendPipelineIdChanging(value);
					this.SendPropertyChanging();
					this._nSendPipelineId = value;
					this.SendPropertyChanged("nSendPipelineId");
					this.OnnSendPipelineIdChanged();
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this NText column out of the optimistic concurrency comparison
		/// made when the row is updated or deleted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcSendPipelineData", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string nvcSendPipelineData
		{
			get
			{
				return this._nvcSendPipelineData;
			}
			set
			{
				if ((this._nvcSendPipelineData != value))
				{
					this.OnnvcSendPipelineDataChanging(value);
					this.SendPropertyChanging();
					this._nvcSendPipelineData = value;
					this.SendPropertyChanged("nvcSendPipelineData");
					this.OnnvcSendPipelineDataChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nTracking", DbType="Int")]
		public System.Nullable<int> nTracking
		{
			get
			{
				return this._nTracking;
			}
			set
			{
				if ((this._nTracking != value))
				{
					this.OnnTrackingChanging(value);
					this.SendPropertyChanging();
					this._nTracking = value;
					this.SendPropertyChanged("nTracking");
					this.OnnTrackingChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uidGUID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid uidGUID
		{
			get
			{
				return this._uidGUID;
			}
			set
			{
				if ((this._uidGUID != value))
				{
					this.OnuidGUIDChanging(value);
					this.SendPropertyChanging();
					this._uidGUID = value;
					this.SendPropertyChanged("uidGUID");
					this.OnuidGUIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Also excluded from concurrency checks, for the same NText reason as nvcSendPipelineData.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcCustomData", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string nvcCustomData
		{
			get
			{
				return this._nvcCustomData;
			}
			set
			{
				if ((this._nvcCustomData != value))
				{
					this.OnnvcCustomDataChanging(value);
					this.SendPropertyChanging();
					this._nvcCustomData = value;
					this.SendPropertyChanged("nvcCustomData");
					this.OnnvcCustomDataChanged();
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nApplicationID", DbType="Int NOT NULL")]
		public int nApplicationID
		{
			get
			{
				return this._nApplicationID;
			}
			set
			{
				if ((this._nApplicationID != value))
				{
					// After the application reference is loaded or assigned, the key must change
					// through bts_application, or the two would disagree and an exception is
					// thrown.
					if (this._bts_application.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnnApplicationIDChanging(value);
					this.SendPropertyChanging();
					this._nApplicationID = value;
					this.SendPropertyChanged("nApplicationID");
					this.OnnApplicationIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcDescription", DbType="NVarChar(1024)")]
		public string nvcDescription
		{
			get
			{
				return this._nvcDescription;
			}
			set
			{
				if ((this._nvcDescription != value))
				{
					this.OnnvcDescriptionChanging(value);
					this.SendPropertyChanging();
					this._nvcDescription = value;
					this.SendPropertyChanged("nvcDescription");
					this.OnnvcDescriptionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bRouteFailedMessage", DbType="Bit")]
		public System.Nullable<bool> bRouteFailedMessage
		{
			get
			{
				return this._bRouteFailedMessage;
			}
			set
			{
				if ((this._bRouteFailedMessage != value))
				{
					this.OnbRouteFailedMessageChanging(value);
					this.SendPropertyChanging();
					this._bRouteFailedMessage = value;
					this.SendPropertyChanged("bRouteFailedMessage");
					this.OnbRouteFailedMessageChanged();
				}
			}
		}
		
		/// <summary>
		/// Parent side of the association; it is not a foreign key and carries no DeleteOnNull, so
		/// removing a location here only clears that location's reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_receiveport_adm_ReceiveLocation", Storage="_adm_ReceiveLocations", ThisKey="nID", OtherKey="ReceivePortId")]
		public EntitySet<adm_ReceiveLocation> adm_ReceiveLocations
		{
			get
			{
				return this._adm_ReceiveLocations;
			}
			set
			{
				// Assign replaces the set's contents with the given items, running the detach and
				// attach callbacks for the locations it removes and adds.
				this._adm_ReceiveLocations.Assign(value);
			}
		}
		
		/// <summary>
		/// Foreign key to the application; unlike the location's port reference, it has no
		/// DeleteOnNull, so clearing it only zeroes the key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_application_bts_receiveport", Storage="_bts_application", ThisKey="nApplicationID", OtherKey="nID", IsForeignKey=true)]
		public bts_application bts_application
		{
			get
			{
				return this._bts_application.Entity;
			}
			set
			{
				bts_application previousValue = this._bts_application.Entity;
				// True when the value differs, or when nothing has been loaded or assigned yet, so
				// a first assignment is always recorded.
				if (((previousValue != value) 
							|| (this._bts_application.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clearing the reference first makes any callback from the old
						// application's collection that sets it to null find nothing to change.
						this._bts_application.Entity = null;
						previousValue.bts_receiveports.Remove(this);
					}
					this._bts_application.Entity = value;
					if ((value != null))
					{
						value.bts_receiveports.Add(this);
						// Copies the application's key. Setting the application to null instead
						// leaves nApplicationID at 0, which the else branch shows.
						this._nApplicationID = value.nID;
					}
					else
					{
						// Writes the field directly, so neither the nApplicationID hooks nor its
						// changed event fire here.
						this._nApplicationID = default(int);
					}
					this.SendPropertyChanged("bts_application");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises the shared empty-name args, so listeners learn that some property is about to
		/// change but not which one.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Allocates new args on each call, carrying the property name, and does nothing when no
		/// handler is attached.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Runs when a location is added to adm_ReceiveLocations.
		/// </summary>
		private void attach_adm_ReceiveLocations(adm_ReceiveLocation entity)
		{
			this.SendPropertyChanging();
			// Goes through the location's setter, which also sets its ReceivePortId to this nID.
			// Because this port's reference is set before Add, the nested calls between the two
			// setters stop after one round.
			entity.bts_receiveport = this;
		}
		
		/// <summary>
		/// Runs when a location is removed from adm_ReceiveLocations.
		/// </summary>
		private void detach_adm_ReceiveLocations(adm_ReceiveLocation entity)
		{
			this.SendPropertyChanging();
			// Clearing the location's port also zeroes its ReceivePortId. Because that association
			// has DeleteOnNull, submitting changes then deletes the location row.
			entity.bts_receiveport = null;
		}
	}
}
#pragma warning restore 1591
