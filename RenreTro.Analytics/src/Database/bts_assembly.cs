/*
 * Maps rows of the dbo.bts_assembly table to objects through LINQ to SQL, with one property per
 * column plus two associations: the bts_orchestration rows whose nAssemblyID equals this nID, and
 * the one bts_application that nApplicationID points to. Every column setter follows the same
 * order: skip if the value is equal, run the Changing hook, raise PropertyChanging, store the
 * field, raise PropertyChanged, then run the Changed hook. The association members keep both ends
 * in step. Assigning bts_application moves this assembly between applications' bts_assemblies
 * collections and copies the parent's nID into nApplicationID. Adding to or removing from
 * bts_orchestrations sets or clears each child's back-reference through the attach and detach
 * callbacks.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.bts_assembly")]
	public partial class bts_assembly : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty property name is passed to every PropertyChanging
		/// notification, so no arguments object is allocated per change, but listeners cannot learn
		/// from it which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing fields for the mapped columns; each ColumnAttribute Storage value names one of
		/// these fields, so LINQ to SQL fills them directly when loading rows, without running the
		/// property setters or their events.
		/// </summary>
		private int _nID;
		
		private string _nvcName;
		
		private string _nvcVersion;
		
		private string _nvcCulture;
		
		private string _nvcPublicKeyToken;
		
		private string _nvcFullName;
		
		private int _nVersionMajor;
		
		private int _nVersionMinor;
		
		private int _nVersionBuild;
		
		private int _nVersionRevision;
		
		private System.DateTime _dtDateModified;
		
		private string _nvcModifiedBy;
		
		private int _nType;
		
		private System.Nullable<int> _nGroupId;
		
		private string _nvcDescription;
		
		private string _nvcIdentity;
		
		private string _nvcType;
		
		private System.Nullable<byte> _nStrongName;
		
		private string _ntxtModuleXML;
		
		private System.Data.Linq.Binary _imgTrackingProfile;
		
		private int _nSystemAssembly;
		
		private int _nApplicationID;
		
		/// <summary>
		/// Child orchestrations joined on nID = nAssemblyID; the set is created in the constructor
		/// so that its attach and detach callbacks are always wired.
		/// </summary>
		private EntitySet<bts_orchestration> _bts_orchestrations;
		
		/// <summary>
		/// Parent application reference; it starts empty, and once it has been loaded or assigned,
		/// the nApplicationID setter refuses direct changes.
		/// </summary>
		private EntityRef<bts_application> _bts_application;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Partial method hooks: where no other part of this partial class implements one, its calls
    /// are removed at compile time; an implementation can react to loading, validation, creation,
    /// or each column's proposed value before the field is written.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnnIDChanging(int value);
    partial void OnnIDChanged();
    partial void OnnvcNameChanging(string value);
    partial void OnnvcNameChanged();
    partial void OnnvcVersionChanging(string value);
    partial void OnnvcVersionChanged();
    partial void OnnvcCultureChanging(string value);
    partial void OnnvcCultureChanged();
    partial void OnnvcPublicKeyTokenChanging(string value);
    partial void OnnvcPublicKeyTokenChanged();
    partial void OnnvcFullNameChanging(string value);
    partial void OnnvcFullNameChanged();
    partial void OnnVersionMajorChanging(int value);
    partial void OnnVersionMajorChanged();
    partial void OnnVersionMinorChanging(int value);
    partial void OnnVersionMinorChanged();
    partial void OnnVersionBuildChanging(int value);
    partial void OnnVersionBuildChanged();
    partial void OnnVersionRevisionChanging(int value);
    partial void OnnVersionRevisionChanged();
    partial void OndtDateModifiedChanging(System.DateTime value);
    partial void OndtDateModifiedChanged();
    partial void OnnvcModifiedByChanging(string value);
    partial void OnnvcModifiedByChanged();
    partial void OnnTypeChanging(int value);
    partial void OnnTypeChanged();
    partial void OnnGroupIdChanging(System.Nullable<int> value);
    partial void OnnGroupIdChanged();
    partial void OnnvcDescriptionChanging(string value);
    partial void OnnvcDescriptionChanged();
    partial void OnnvcIdentityChanging(string value);
    partial void OnnvcIdentityChanged();
    partial void OnnvcTypeChanging(string value);
    partial void OnnvcTypeChanged();
    partial void OnnStrongNameChanging(System.Nullable<byte> value);
    partial void OnnStrongNameChanged();
    partial void OnntxtModuleXMLChanging(string value);
    partial void OnntxtModuleXMLChanged();
    partial void OnimgTrackingProfileChanging(System.Data.Linq.Binary value);
    partial void OnimgTrackingProfileChanged();
    partial void OnnSystemAssemblyChanging(int value);
    partial void OnnSystemAssemblyChanged();
    partial void OnnApplicationIDChanging(int value);
    partial void OnnApplicationIDChanged();
    #endregion
		
		public bts_assembly()
		{
			// Passing attach_bts_orchestrations and detach_bts_orchestrations as callbacks means
			// every Add or Remove on the set also updates the child's bts_assembly reference,
			// keeping both sides consistent.
			this._bts_orchestrations = new EntitySet<bts_orchestration>(new Action<bts_orchestration>(this.attach_bts_orchestrations), new Action<bts_orchestration>(this.detach_bts_orchestrations));
			this._bts_application = default(EntityRef<bts_application>);
			// OnCreated runs after both association fields are initialized, so a hook
			// implementation can use them.
			OnCreated();
		}
		
		/// <summary>
		/// Identity primary key produced by the database; AutoSync.OnInsert makes LINQ to SQL read
		/// the generated value back after an insert, so a new, unsubmitted entity still holds 0.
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
				// Assigning an equal value does nothing: no hooks, no events, and the change
				// tracker sees no modification.
				if ((this._nID != value))
				{
					this.OnnIDChanging(value);
					// PropertyChanging is raised before the field is overwritten so a tracking
					// DataContext can capture the original values first; raising it after the
					// store would lose them.
					this.SendPropertyChanging();
					this._nID = value;
					this.SendPropertyChanged("nID");
					this.OnnIDChanged();
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false matches the NOT NULL column; the setter itself accepts null, and only
		/// the database rejects it on submit.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcVersion", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string nvcVersion
		{
			get
			{
				return this._nvcVersion;
			}
			set
			{
				if ((this._nvcVersion != value))
				{
					this.OnnvcVersionChanging(value);
					this.SendPropertyChanging();
					this._nvcVersion = value;
					this.SendPropertyChanged("nvcVersion");
					this.OnnvcVersionChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable NVarChar columns such as this one map to plain strings, where null stands for
		/// SQL NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcCulture", DbType="NVarChar(256)")]
		public string nvcCulture
		{
			get
			{
				return this._nvcCulture;
			}
			set
			{
				if ((this._nvcCulture != value))
				{
					this.OnnvcCultureChanging(value);
					this.SendPropertyChanging();
					this._nvcCulture = value;
					this.SendPropertyChanged("nvcCulture");
					this.OnnvcCultureChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcPublicKeyToken", DbType="NVarChar(256)")]
		public string nvcPublicKeyToken
		{
			get
			{
				return this._nvcPublicKeyToken;
			}
			set
			{
				if ((this._nvcPublicKeyToken != value))
				{
					this.OnnvcPublicKeyTokenChanging(value);
					this.SendPropertyChanging();
					this._nvcPublicKeyToken = value;
					this.SendPropertyChanged("nvcPublicKeyToken");
					this.OnnvcPublicKeyTokenChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcFullName", DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string nvcFullName
		{
			get
			{
				return this._nvcFullName;
			}
			set
			{
				if ((this._nvcFullName != value))
				{
					this.OnnvcFullNameChanging(value);
					this.SendPropertyChanging();
					this._nvcFullName = value;
					this.SendPropertyChanged("nvcFullName");
					this.OnnvcFullNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nVersionMajor", DbType="Int NOT NULL")]
		public int nVersionMajor
		{
			get
			{
				return this._nVersionMajor;
			}
			set
			{
				if ((this._nVersionMajor != value))
				{
					this.OnnVersionMajorChanging(value);
					this.SendPropertyChanging();
					this._nVersionMajor = value;
					this.SendPropertyChanged("nVersionMajor");
					this.OnnVersionMajorChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nVersionMinor", DbType="Int NOT NULL")]
		public int nVersionMinor
		{
			get
			{
				return this._nVersionMinor;
			}
			set
			{
				if ((this._nVersionMinor != value))
				{
					this.OnnVersionMinorChanging(value);
					this.SendPropertyChanging();
					this._nVersionMinor = value;
					this.SendPropertyChanged("nVersionMinor");
					this.OnnVersionMinorChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nVersionBuild", DbType="Int NOT NULL")]
		public int nVersionBuild
		{
			get
			{
				return this._nVersionBuild;
			}
			set
			{
				if ((this._nVersionBuild != value))
				{
					this.OnnVersionBuildChanging(value);
					this.SendPropertyChanging();
					this._nVersionBuild = value;
					this.SendPropertyChanged("nVersionBuild");
					this.OnnVersionBuildChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nVersionRevision", DbType="Int NOT NULL")]
		public int nVersionRevision
		{
			get
			{
				return this._nVersionRevision;
			}
			set
			{
				if ((this._nVersionRevision != value))
				{
					this.OnnVersionRevisionChanging(value);
					this.SendPropertyChanging();
					this._nVersionRevision = value;
					this.SendPropertyChanged("nVersionRevision");
					this.OnnVersionRevisionChanged();
				}
			}
		}
		
		/// <summary>
		/// DateTime is a value type, so this non-nullable column always holds some value,
		/// DateTime.MinValue by default until it is set or loaded.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dtDateModified", DbType="DateTime NOT NULL")]
		public System.DateTime dtDateModified
		{
			get
			{
				return this._dtDateModified;
			}
			set
			{
				if ((this._dtDateModified != value))
				{
					this.OndtDateModifiedChanging(value);
					this.SendPropertyChanging();
					this._dtDateModified = value;
					this.SendPropertyChanged("dtDateModified");
					this.OndtDateModifiedChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcModifiedBy", DbType="NVarChar(64) NOT NULL", CanBeNull=false)]
		public string nvcModifiedBy
		{
			get
			{
				return this._nvcModifiedBy;
			}
			set
			{
				if ((this._nvcModifiedBy != value))
				{
					this.OnnvcModifiedByChanging(value);
					this.SendPropertyChanging();
					this._nvcModifiedBy = value;
					this.SendPropertyChanged("nvcModifiedBy");
					this.OnnvcModifiedByChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nType", DbType="Int NOT NULL")]
		public int nType
		{
			get
			{
				return this._nType;
			}
			set
			{
				if ((this._nType != value))
				{
					this.OnnTypeChanging(value);
					this.SendPropertyChanging();
					this._nType = value;
					this.SendPropertyChanged("nType");
					this.OnnTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable int mirrors the nullable Int column; the != comparison treats null and a value
		/// as different, so going from null to 0 raises events.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nGroupId", DbType="Int")]
		public System.Nullable<int> nGroupId
		{
			get
			{
				return this._nGroupId;
			}
			set
			{
				if ((this._nGroupId != value))
				{
					this.OnnGroupIdChanging(value);
					this.SendPropertyChanging();
					this._nGroupId = value;
					this.SendPropertyChanged("nGroupId");
					this.OnnGroupIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcDescription", DbType="NVarChar(256)")]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcIdentity", DbType="NVarChar(256)")]
		public string nvcIdentity
		{
			get
			{
				return this._nvcIdentity;
			}
			set
			{
				if ((this._nvcIdentity != value))
				{
					this.OnnvcIdentityChanging(value);
					this.SendPropertyChanging();
					this._nvcIdentity = value;
					this.SendPropertyChanged("nvcIdentity");
					this.OnnvcIdentityChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcType", DbType="NVarChar(256)")]
		public string nvcType
		{
			get
			{
				return this._nvcType;
			}
			set
			{
				if ((this._nvcType != value))
				{
					this.OnnvcTypeChanging(value);
					this.SendPropertyChanging();
					this._nvcType = value;
					this.SendPropertyChanged("nvcType");
					this.OnnvcTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable byte for a nullable TinyInt column, range 0 to 255.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nStrongName", DbType="TinyInt")]
		public System.Nullable<byte> nStrongName
		{
			get
			{
				return this._nStrongName;
			}
			set
			{
				if ((this._nStrongName != value))
				{
					this.OnnStrongNameChanging(value);
					this.SendPropertyChanging();
					this._nStrongName = value;
					this.SendPropertyChanged("nStrongName");
					this.OnnStrongNameChanged();
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never leaves this NText column out of the optimistic concurrency comparison
		/// on update and delete.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ntxtModuleXML", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		public string ntxtModuleXML
		{
			get
			{
				return this._ntxtModuleXML;
			}
			set
			{
				if ((this._ntxtModuleXML != value))
				{
					this.OnntxtModuleXMLChanging(value);
					this.SendPropertyChanging();
					this._ntxtModuleXML = value;
					this.SendPropertyChanged("ntxtModuleXML");
					this.OnntxtModuleXMLChanged();
				}
			}
		}
		
		/// <summary>
		/// Image column held as a Binary; like ntxtModuleXML, it is excluded from concurrency
		/// checks.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_imgTrackingProfile", DbType="Image", UpdateCheck=UpdateCheck.Never)]
		public global::System.Data.Linq.Binary imgTrackingProfile
		{
			get
			{
				return this._imgTrackingProfile;
			}
			set
			{
				if ((this._imgTrackingProfile != value))
				{
					this.OnimgTrackingProfileChanging(value);
					this.SendPropertyChanging();
					this._imgTrackingProfile = value;
					this.SendPropertyChanged("imgTrackingProfile");
					this.OnimgTrackingProfileChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nSystemAssembly", DbType="Int NOT NULL")]
		public int nSystemAssembly
		{
			get
			{
				return this._nSystemAssembly;
			}
			set
			{
				if ((this._nSystemAssembly != value))
				{
					this.OnnSystemAssemblyChanging(value);
					this.SendPropertyChanging();
					this._nSystemAssembly = value;
					this.SendPropertyChanged("nSystemAssembly");
					this.OnnSystemAssemblyChanged();
				}
			}
		}
		
		/// <summary>
		/// Foreign key to bts_application.nID; it must agree with the bts_application reference.
		/// </summary>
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
					// After the parent reference has been loaded or assigned, the key may only
					// change through the bts_application property, which updates this field
					// itself; a direct change here would leave the key and the reference
					// disagreeing, so it throws instead.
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
		
		/// <summary>
		/// Inverse side of the orchestration association; bts_orchestration holds the foreign key.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_assembly_bts_orchestration", Storage="_bts_orchestrations", ThisKey="nID", OtherKey="nAssemblyID")]
		public EntitySet<bts_orchestration> bts_orchestrations
		{
			get
			{
				return this._bts_orchestrations;
			}
			set
			{
				// Assign replaces the contents of the existing set instead of swapping the set
				// object, so the attach and detach callbacks still fire for each item.
				this._bts_orchestrations.Assign(value);
			}
		}
		
		/// <summary>
		/// Foreign key side of the application association: ThisKey nApplicationID matches the
		/// parent's nID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_application_bts_assembly", Storage="_bts_application", ThisKey="nApplicationID", OtherKey="nID", IsForeignKey=true)]
		public bts_application bts_application
		{
			get
			{
				return this._bts_application.Entity;
			}
			set
			{
				bts_application previousValue = this._bts_application.Entity;
				// Also runs when the same object is assigned while the reference has never been
				// loaded or assigned, so the first assignment still marks the reference as
				// assigned and copies the key.
				if (((previousValue != value) 
							|| (this._bts_application.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Detaches from the old parent first. For example, moving from an
						// application with nID 3 to one with nID 7 removes this assembly from the
						// first one's bts_assemblies, adds it to the second one's, and sets
						// nApplicationID to 7.
						this._bts_application.Entity = null;
						previousValue.bts_assemblies.Remove(this);
					}
					this._bts_application.Entity = value;
					if ((value != null))
					{
						value.bts_assemblies.Add(this);
						// Writes the backing field directly; going through the nApplicationID
						// setter would throw here, because the reference now has an assigned
						// value.
						this._nApplicationID = value.nID;
					}
					else
					{
						// A null parent resets the key to 0.
						this._nApplicationID = default(int);
					}
					// Only a bts_application change is announced; the nApplicationID change made
					// alongside it raises no event of its own.
					this.SendPropertyChanged("bts_application");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Raises PropertyChanging with the shared empty-name arguments if anyone has subscribed;
		/// with no subscribers it does nothing.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Unlike the changing event, each call allocates fresh arguments that carry the property
		/// name.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Callback for bts_orchestrations.Add: the child's bts_assembly setter stores this
		/// assembly and copies this nID into its nAssemblyID.
		/// </summary>
		private void attach_bts_orchestrations(bts_orchestration entity)
		{
			// Announced as a change to this entity because its collection membership is changing.
			this.SendPropertyChanging();
			entity.bts_assembly = this;
		}
		
		/// <summary>
		/// Callback for bts_orchestrations.Remove: clearing the child's reference also resets its
		/// nAssemblyID to 0.
		/// </summary>
		private void detach_bts_orchestrations(bts_orchestration entity)
		{
			this.SendPropertyChanging();
			entity.bts_assembly = null;
		}
	}
}
