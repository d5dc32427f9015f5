namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.bts_sendport")]
	public class bts_sendport : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _nvcDescription;
		private int _nID;
		private string _nvcName;
		private System.Nullable<int> _nApplicationTypeId;
		private string _nvcApplicationTypeData;
		private string _nvcEncryptionCert;
		private string _nvcEncryptionCertHash;
		private int _nSendPipelineID;
		private string _nvcSendPipelineData;
		private bool _bDynamic;
		private bool _bTwoWay;
		private System.Nullable<int> _nReceivePipelineID;
		private string _nvcReceivePipelineData;
		private System.Nullable<int> _nTracking;
		private int _nPortStatus;
		private string _nvcFilter;
		private System.Guid _uidGUID;
		private string _nvcCustomData;
		private int _nPriority;
		private System.Nullable<System.DateTime> _DateModified;
		private int _nApplicationID;
		private System.Nullable<bool> _bStopSendingOnFailure;
		private System.Nullable<bool> _bRouteFailedMessage;
		
		private EntityRef<bts_application> _bts_application;
		
		public bts_sendport()
		{
			this._bts_application = default(EntityRef<bts_application>);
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
					this.SendPropertyChanging();
					this._nvcDescription = value;
					this.SendPropertyChanged("nvcDescription");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int nID
		{
			get
			{
				return this._nID;
			}
			set
			{
				if ((this._nID != value))
				{
					this.SendPropertyChanging();
					this._nID = value;
					this.SendPropertyChanged("nID");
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
					this.SendPropertyChanging();
					this._nvcName = value;
					this.SendPropertyChanged("nvcName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nApplicationTypeId", DbType="Int")]
		public System.Nullable<int> nApplicationTypeId
		{
			get
			{
				return this._nApplicationTypeId;
			}
			set
			{
				if ((this._nApplicationTypeId != value))
				{
					this.SendPropertyChanging();
					this._nApplicationTypeId = value;
					this.SendPropertyChanged("nApplicationTypeId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcApplicationTypeData", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string nvcApplicationTypeData
		{
			get
			{
				return this._nvcApplicationTypeData;
			}
			set
			{
				if ((this._nvcApplicationTypeData != value))
				{
					this.SendPropertyChanging();
					this._nvcApplicationTypeData = value;
					this.SendPropertyChanged("nvcApplicationTypeData");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcEncryptionCert", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string nvcEncryptionCert
		{
			get
			{
				return this._nvcEncryptionCert;
			}
			set
			{
				if ((this._nvcEncryptionCert != value))
				{
					this.SendPropertyChanging();
					this._nvcEncryptionCert = value;
					this.SendPropertyChanged("nvcEncryptionCert");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcEncryptionCertHash", DbType="NVarChar(256)")]
		public string nvcEncryptionCertHash
		{
			get
			{
				return this._nvcEncryptionCertHash;
			}
			set
			{
				if ((this._nvcEncryptionCertHash != value))
				{
					this.SendPropertyChanging();
					this._nvcEncryptionCertHash = value;
					this.SendPropertyChanged("nvcEncryptionCertHash");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nSendPipelineID", DbType="Int NOT NULL")]
		public int nSendPipelineID
		{
			get
			{
				return this._nSendPipelineID;
			}
			set
			{
				if ((this._nSendPipelineID != value))
				{
					this.SendPropertyChanging();
					this._nSendPipelineID = value;
					this.SendPropertyChanged("nSendPipelineID");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._nvcSendPipelineData = value;
					this.SendPropertyChanged("nvcSendPipelineData");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bDynamic", DbType="Bit NOT NULL")]
		public bool bDynamic
		{
			get
			{
				return this._bDynamic;
			}
			set
			{
				if ((this._bDynamic != value))
				{
					this.SendPropertyChanging();
					this._bDynamic = value;
					this.SendPropertyChanged("bDynamic");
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
					this.SendPropertyChanging();
					this._bTwoWay = value;
					this.SendPropertyChanged("bTwoWay");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nReceivePipelineID", DbType="Int")]
		public System.Nullable<int> nReceivePipelineID
		{
			get
			{
				return this._nReceivePipelineID;
			}
			set
			{
				if ((this._nReceivePipelineID != value))
				{
					this.SendPropertyChanging();
					this._nReceivePipelineID = value;
					this.SendPropertyChanged("nReceivePipelineID");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcReceivePipelineData", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string nvcReceivePipelineData
		{
			get
			{
				return this._nvcReceivePipelineData;
			}
			set
			{
				if ((this._nvcReceivePipelineData != value))
				{
					this.SendPropertyChanging();
					this._nvcReceivePipelineData = value;
					this.SendPropertyChanged("nvcReceivePipelineData");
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
					this.SendPropertyChanging();
					this._nTracking = value;
					this.SendPropertyChanged("nTracking");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nPortStatus", DbType="Int NOT NULL")]
		public int nPortStatus
		{
			get
			{
				return this._nPortStatus;
			}
			set
			{
				if ((this._nPortStatus != value))
				{
					this.SendPropertyChanging();
					this._nPortStatus = value;
					this.SendPropertyChanged("nPortStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcFilter", DbType="NText NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string nvcFilter
		{
			get
			{
				return this._nvcFilter;
			}
			set
			{
				if ((this._nvcFilter != value))
				{
					this.SendPropertyChanging();
					this._nvcFilter = value;
					this.SendPropertyChanged("nvcFilter");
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
					this.SendPropertyChanging();
					this._uidGUID = value;
					this.SendPropertyChanged("uidGUID");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._nvcCustomData = value;
					this.SendPropertyChanged("nvcCustomData");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nPriority", DbType="Int NOT NULL")]
		public int nPriority
		{
			get
			{
				return this._nPriority;
			}
			set
			{
				if ((this._nPriority != value))
				{
					this.SendPropertyChanging();
					this._nPriority = value;
					this.SendPropertyChanged("nPriority");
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
					this.SendPropertyChanging();
					this._DateModified = value;
					this.SendPropertyChanged("DateModified");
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
					if (this._bts_application.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._nApplicationID = value;
					this.SendPropertyChanged("nApplicationID");
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_bStopSendingOnFailure", DbType="Bit")]
		public System.Nullable<bool> bStopSendingOnFailure
		{
			get
			{
				return this._bStopSendingOnFailure;
			}
			set
			{
				if ((this._bStopSendingOnFailure != value))
				{
					this.SendPropertyChanging();
					this._bStopSendingOnFailure = value;
					this.SendPropertyChanged("bStopSendingOnFailure");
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
					this.SendPropertyChanging();
					this._bRouteFailedMessage = value;
					this.SendPropertyChanged("bRouteFailedMessage");
				}
			}
		}

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_application_bts_sendport", Storage="_bts_application", ThisKey="nApplicationID", OtherKey="nID", IsForeignKey=true)]
		public bts_application bts_application
		{
			get
			{
				return this._bts_application.Entity;
			}
			set
			{
				bts_application previousValue = this._bts_application.Entity;
				if (((previousValue != value) 
							|| (this._bts_application.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._bts_application.Entity = null;
						previousValue.bts_sendports.Remove(this);
					}
					this._bts_application.Entity = value;
					if ((value != null))
					{
						value.bts_sendports.Add(this);
						this._nApplicationID = value.nID;
					}
					else
					{
						this._nApplicationID = default(int);
					}
					this.SendPropertyChanged("bts_application");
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
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.bts_sendportgroup")]
	public class bts_sendportgroup : INotifyPropertyChanging, INotifyPropertyChanged
	{
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private string _nvcDescription;
		private int _nID;
		private string _nvcName;
		private int _nPortStatus;
		private string _nvcFilter;
		private System.Guid _uidGUID;
		private string _nvcCustomData;
		private System.Nullable<System.DateTime> _DateModified;
		private int _nApplicationID;
		
		private EntityRef<bts_application> _bts_application;

		public bts_sendportgroup()
		{
			this._bts_application = default(EntityRef<bts_application>);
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
					this.SendPropertyChanging();
					this._nvcDescription = value;
					this.SendPropertyChanged("nvcDescription");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nID", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int nID
		{
			get
			{
				return this._nID;
			}
			set
			{
				if ((this._nID != value))
				{
					this.SendPropertyChanging();
					this._nID = value;
					this.SendPropertyChanged("nID");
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
					this.SendPropertyChanging();
					this._nvcName = value;
					this.SendPropertyChanged("nvcName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nPortStatus", DbType="Int NOT NULL")]
		public int nPortStatus
		{
			get
			{
				return this._nPortStatus;
			}
			set
			{
				if ((this._nPortStatus != value))
				{
					this.SendPropertyChanging();
					this._nPortStatus = value;
					this.SendPropertyChanged("nPortStatus");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcFilter", DbType="NText NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string nvcFilter
		{
			get
			{
				return this._nvcFilter;
			}
			set
			{
				if ((this._nvcFilter != value))
				{
					this.SendPropertyChanging();
					this._nvcFilter = value;
					this.SendPropertyChanged("nvcFilter");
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
					this.SendPropertyChanging();
					this._uidGUID = value;
					this.SendPropertyChanged("uidGUID");
				}
			}
		}
		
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
					this.SendPropertyChanging();
					this._nvcCustomData = value;
					this.SendPropertyChanged("nvcCustomData");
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
					this.SendPropertyChanging();
					this._DateModified = value;
					this.SendPropertyChanged("DateModified");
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
					if (this._bts_application.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.SendPropertyChanging();
					this._nApplicationID = value;
					this.SendPropertyChanged("nApplicationID");
				}
			}
		}
				
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_application_bts_sendportgroup", Storage="_bts_application", ThisKey="nApplicationID", OtherKey="nID", IsForeignKey=true)]
		public bts_application bts_application
		{
			get
			{
				return this._bts_application.Entity;
			}
			set
			{
				bts_application previousValue = this._bts_application.Entity;
				if (((previousValue != value) 
							|| (this._bts_application.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						this._bts_application.Entity = null;
						previousValue.bts_sendportgroups.Remove(this);
					}
					this._bts_application.Entity = value;
					if ((value != null))
					{
						value.bts_sendportgroups.Add(this);
						this._nApplicationID = value.nID;
					}
					else
					{
						this._nApplicationID = default(int);
					}
					this.SendPropertyChanged("bts_application");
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
#pragma warning restore 1591
