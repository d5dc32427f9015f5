/*
 * Maps rows of dbo.selvetro_td_DatabaseSizeThrottling to objects through LINQ to SQL attributes: a
 * throttling id, five nullable int size and queue-length columns, and a NOT NULL timestamp. A null
 * property stands for a NULL column, so code reading these rows has to handle missing values
 * instead of treating them as zero.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_td_DatabaseSizeThrottling")]
	public partial class selvetro_td_DatabaseSizeThrottling
	{
		
		private string _ThrottlingId;
		
		/// <summary>
		/// Nullable&lt;int&gt; matches the column's DbType of Int without NOT NULL; a new instance
		/// starts with null here, not 0.
		/// </summary>
		private System.Nullable<int> _SpoolSize;
		
		private System.Nullable<int> _TrackingDataSize;
		
		private System.Nullable<int> _HostQueueLength;
		
		private System.Nullable<int> _HostQueueSuspendedMsgsLength;
		
		private System.Nullable<int> _DatabaseSize;
		
		private System.DateTime _Timestamp;

		public selvetro_td_DatabaseSizeThrottling()
		{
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
				// Assignment happens only when the value differs; string != compares contents, so
				// setting an equal string keeps the existing instance.
				if ((this._ThrottlingId != value))
				{
					this._ThrottlingId = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SpoolSize", DbType="Int")]
		public System.Nullable<int> SpoolSize
		{
			get
			{
				return this._SpoolSize;
			}
			set
			{
				// The lifted != treats null and a number as different, so changing null to 5 or 5
				// to null assigns, while null to null does not.
				if ((this._SpoolSize != value))
				{
					this._SpoolSize = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TrackingDataSize", DbType="Int")]
		public System.Nullable<int> TrackingDataSize
		{
			get
			{
				return this._TrackingDataSize;
			}
			set
			{
				if ((this._TrackingDataSize != value))
				{
					this._TrackingDataSize = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HostQueueLength", DbType="Int")]
		public System.Nullable<int> HostQueueLength
		{
			get
			{
				return this._HostQueueLength;
			}
			set
			{
				if ((this._HostQueueLength != value))
				{
					this._HostQueueLength = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HostQueueSuspendedMsgsLength", DbType="Int")]
		public System.Nullable<int> HostQueueSuspendedMsgsLength
		{
			get
			{
				return this._HostQueueSuspendedMsgsLength;
			}
			set
			{
				if ((this._HostQueueSuspendedMsgsLength != value))
				{
					this._HostQueueSuspendedMsgsLength = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatabaseSize", DbType="Int")]
		public System.Nullable<int> DatabaseSize
		{
			get
			{
				return this._DatabaseSize;
			}
			set
			{
				if ((this._DatabaseSize != value))
				{
					this._DatabaseSize = value;
				}
			}
		}

		/// <summary>
		/// SQL Server's DateTime type starts at the year 1753, so a Timestamp left at its default
		/// DateTime.MinValue cannot be stored in this NOT NULL column.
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
					this._Timestamp = value;
				}
			}
		}
	}
}
