/*
 * Maps rows of the dbo.bts_orchestration table to objects through LINQ to SQL: one tracked
 * property per column plus a foreign-key reference to the owning bts_assembly. Column setters skip
 * equal values, then run the Changing hook, raise PropertyChanging, store the field, raise
 * PropertyChanged and run the Changed hook, in that order. The bts_assembly property moves this
 * orchestration between assemblies' bts_orchestrations sets and copies the parent's nID into
 * nAssemblyID. The nAssemblyID setter rejects direct edits once that reference has been loaded or
 * assigned. nvcFullName is treated as a value computed by the database and refreshed after writes.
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

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.bts_orchestration")]
	public partial class bts_orchestration : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// A single shared arguments object with an empty property name serves every
		/// PropertyChanging call, so listeners are not told which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		/// <summary>
		/// Backing fields that LINQ to SQL fills directly through each ColumnAttribute Storage name
		/// when rows are loaded, bypassing setters and events.
		/// </summary>
		private int _nID;
		
		private System.Nullable<System.Guid> _uidGUID;
		
		private System.Nullable<System.Guid> _uidOrchestrationType;
		
		private int _nAssemblyID;
		
		private System.Nullable<int> _nItemID;
		
		private string _nvcNamespace;
		
		private string _nvcName;
		
		private string _nvcFullName;
		
		private int _nOrchestrationInfo;
		
		private int _nOrchestrationStatus;
		
		private System.Nullable<int> _nAdminHostID;
		
		private System.Nullable<System.DateTime> _dtModified;
		
		private string _nvcDescription;
		
		/// <summary>
		/// Parent assembly reference; it stays empty until loaded or assigned, and that state
		/// decides whether nAssemblyID may be set directly.
		/// </summary>
		private EntityRef<bts_assembly> _bts_assembly;
		
    #region Extensibility Method Definitions
    /// <summary>
    /// Partial hooks; unimplemented ones are removed at compile time, while implemented ones see
    /// each proposed value before the field changes.
    /// </summary>
    partial void OnLoaded();
    partial void OnValidate(System.Data.Linq.ChangeAction action);
    partial void OnCreated();
    partial void OnnIDChanging(int value);
    partial void OnnIDChanged();
    partial void OnuidGUIDChanging(System.Nullable<System.Guid> value);
    partial void OnuidGUIDChanged();
    partial void OnuidOrchestrationTypeChanging(System.Nullable<System.Guid> value);
    partial void OnuidOrchestrationTypeChanged();
    partial void OnnAssemblyIDChanging(int value);
    partial void OnnAssemblyIDChanged();
    partial void OnnItemIDChanging(System.Nullable<int> value);
    partial void OnnItemIDChanged();
    partial void OnnvcNamespaceChanging(string value);
    partial void OnnvcNamespaceChanged();
    partial void OnnvcNameChanging(string value);
    partial void OnnvcNameChanged();
    partial void OnnvcFullNameChanging(string value);
    partial void OnnvcFullNameChanged();
    partial void OnnOrchestrationInfoChanging(int value);
    partial void OnnOrchestrationInfoChanged();
    partial void OnnOrchestrationStatusChanging(int value);
    partial void OnnOrchestrationStatusChanged();
    partial void OnnAdminHostIDChanging(System.Nullable<int> value);
    partial void OnnAdminHostIDChanged();
    partial void OndtModifiedChanging(System.Nullable<System.DateTime> value);
    partial void OndtModifiedChanged();
    partial void OnnvcDescriptionChanging(string value);
    partial void OnnvcDescriptionChanged();
    #endregion
		
		public bts_orchestration()
		{
			// Only the parent reference needs initializing, because this entity has no child
			// collection.
			this._bts_assembly = default(EntityRef<bts_assembly>);
			OnCreated();
		}
		
		/// <summary>
		/// Database identity key; AutoSync.OnInsert copies the generated value back after an
		/// insert, and the key is 0 before that.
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
				// Equal assignments are ignored, so they neither raise events nor mark the entity
				// modified.
				if ((this._nID != value))
				{
					this.OnnIDChanging(value);
					// PropertyChanging comes before the store so a tracking DataContext can still
					// record the old value.
					this.SendPropertyChanging();
					this._nID = value;
					this.SendPropertyChanged("nID");
					this.OnnIDChanged();
				}
			}
		}
		
		/// <summary>
		/// Nullable Guid mirrors the nullable UniqueIdentifier column; null means SQL NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uidGUID", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> uidGUID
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_uidOrchestrationType", DbType="UniqueIdentifier")]
		public System.Nullable<System.Guid> uidOrchestrationType
		{
			get
			{
				return this._uidOrchestrationType;
			}
			set
			{
				if ((this._uidOrchestrationType != value))
				{
					this.OnuidOrchestrationTypeChanging(value);
					this.SendPropertyChanging();
					this._uidOrchestrationType = value;
					this.SendPropertyChanged("uidOrchestrationType");
					this.OnuidOrchestrationTypeChanged();
				}
			}
		}
		
		/// <summary>
		/// Foreign key to bts_assembly.nID; it has to match the bts_assembly reference.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nAssemblyID", DbType="Int NOT NULL")]
		public int nAssemblyID
		{
			get
			{
				return this._nAssemblyID;
			}
			set
			{
				if ((this._nAssemblyID != value))
				{
					// Once the parent reference is loaded or assigned, only the bts_assembly
					// property may change this key, so the two cannot disagree; a direct change
					// throws.
					if (this._bts_assembly.HasLoadedOrAssignedValue)
					{
						throw new System.Data.Linq.ForeignKeyReferenceAlreadyHasValueException();
					}
					this.OnnAssemblyIDChanging(value);
					this.SendPropertyChanging();
					this._nAssemblyID = value;
					this.SendPropertyChanged("nAssemblyID");
					this.OnnAssemblyIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nItemID", DbType="Int")]
		public System.Nullable<int> nItemID
		{
			get
			{
				return this._nItemID;
			}
			set
			{
				if ((this._nItemID != value))
				{
					this.OnnItemIDChanging(value);
					this.SendPropertyChanging();
					this._nItemID = value;
					this.SendPropertyChanged("nItemID");
					this.OnnItemIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcNamespace", DbType="NVarChar(256)")]
		public string nvcNamespace
		{
			get
			{
				return this._nvcNamespace;
			}
			set
			{
				if ((this._nvcNamespace != value))
				{
					this.OnnvcNamespaceChanging(value);
					this.SendPropertyChanging();
					this._nvcNamespace = value;
					this.SendPropertyChanged("nvcNamespace");
					this.OnnvcNamespaceChanged();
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
		
		/// <summary>
		/// IsDbGenerated with AutoSync.Always means the database supplies this value, and LINQ to
		/// SQL reads it back after every insert and update, replacing whatever the setter stored.
		/// UpdateCheck.Never keeps it out of concurrency checks.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nvcFullName", AutoSync=AutoSync.Always, DbType="NVarChar(513)", IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nOrchestrationInfo", DbType="Int NOT NULL")]
		public int nOrchestrationInfo
		{
			get
			{
				return this._nOrchestrationInfo;
			}
			set
			{
				if ((this._nOrchestrationInfo != value))
				{
					this.OnnOrchestrationInfoChanging(value);
					this.SendPropertyChanging();
					this._nOrchestrationInfo = value;
					this.SendPropertyChanged("nOrchestrationInfo");
					this.OnnOrchestrationInfoChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nOrchestrationStatus", DbType="Int NOT NULL")]
		public int nOrchestrationStatus
		{
			get
			{
				return this._nOrchestrationStatus;
			}
			set
			{
				if ((this._nOrchestrationStatus != value))
				{
					this.OnnOrchestrationStatusChanging(value);
					this.SendPropertyChanging();
					this._nOrchestrationStatus = value;
					this.SendPropertyChanged("nOrchestrationStatus");
					this.OnnOrchestrationStatusChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_nAdminHostID", DbType="Int")]
		public System.Nullable<int> nAdminHostID
		{
			get
			{
				return this._nAdminHostID;
			}
			set
			{
				if ((this._nAdminHostID != value))
				{
					this.OnnAdminHostIDChanging(value);
					this.SendPropertyChanging();
					this._nAdminHostID = value;
					this.SendPropertyChanged("nAdminHostID");
					this.OnnAdminHostIDChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_dtModified", DbType="DateTime NOT NULL")]
		public System.Nullable<System.DateTime> dtModified
		{
			get
			{
				return this._dtModified;
			}
			set
			{
				if ((this._dtModified != value))
				{
					this.OndtModifiedChanging(value);
					this.SendPropertyChanging();
					this._dtModified = value;
					this.SendPropertyChanged("dtModified");
					this.OndtModifiedChanged();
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
		
		/// <summary>
		/// Foreign key side of the association that bts_assembly.bts_orchestrations exposes from
		/// the parent; ThisKey nAssemblyID matches the parent's nID.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_assembly_bts_orchestration", Storage="_bts_assembly", ThisKey="nAssemblyID", OtherKey="nID", IsForeignKey=true)]
		public bts_assembly bts_assembly
		{
			get
			{
				return this._bts_assembly.Entity;
			}
			set
			{
				bts_assembly previousValue = this._bts_assembly.Entity;
				// Runs for a real change, or for a first assignment of the same object while the
				// reference is still unloaded, so that the key is still synchronized.
				if (((previousValue != value) 
							|| (this._bts_assembly.HasLoadedOrAssignedValue == false)))
				{
					this.SendPropertyChanging();
					if ((previousValue != null))
					{
						// Clears the reference, then removes this orchestration from the old
						// parent's set, before attaching it to the new one.
						this._bts_assembly.Entity = null;
						previousValue.bts_orchestrations.Remove(this);
					}
					this._bts_assembly.Entity = value;
					if ((value != null))
					{
						// Joins the new parent's set and takes its key. For example, an assembly
						// with nID 12 leaves nAssemblyID at 12, while an unsaved assembly
						// contributes 0 until its identity is synced.
						value.bts_orchestrations.Add(this);
						// Writes the field directly because the nAssemblyID setter would throw now
						// that the reference is assigned; no separate nAssemblyID event is raised.
						this._nAssemblyID = value.nID;
					}
					else
					{
						// Assigning null leaves the key at 0.
						this._nAssemblyID = default(int);
					}
					this.SendPropertyChanged("bts_assembly");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Notifies subscribers, if any, with the shared empty-name arguments.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Sends a fresh PropertyChangedEventArgs named after the changed property; without
		/// subscribers it does nothing.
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
