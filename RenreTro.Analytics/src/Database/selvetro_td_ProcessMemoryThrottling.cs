/*
 * Maps rows of dbo.selvetro_td_ProcessMemoryThrottling to objects through LINQ to SQL attributes,
 * pairing two int memory columns, usage and threshold, with a throttling id and a timestamp; all
 * four columns are NOT NULL.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_td_ProcessMemoryThrottling")]
	public partial class selvetro_td_ProcessMemoryThrottling
	{
		private string _ThrottlingId;
		
		/// <summary>
		/// As a plain int backing a NOT NULL column, this field never holds null; an instance made
		/// with the parameterless constructor reports 0 until it is set.
		/// </summary>
		private int _ProcessMemoryUsageInMB;
		
		private int _ProcessMemoryUsageThresholdInMB;
		
		private System.DateTime _Timestamp;

		public selvetro_td_ProcessMemoryThrottling()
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
				if ((this._ThrottlingId != value))
				{
					this._ThrottlingId = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProcessMemoryUsageInMB", DbType="Int NOT NULL")]
		public int ProcessMemoryUsageInMB
		{
			get
			{
				return this._ProcessMemoryUsageInMB;
			}
			set
			{
				if ((this._ProcessMemoryUsageInMB != value))
				{
					this._ProcessMemoryUsageInMB = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProcessMemoryUsageThresholdInMB", DbType="Int NOT NULL")]
		public int ProcessMemoryUsageThresholdInMB
		{
			get
			{
				return this._ProcessMemoryUsageThresholdInMB;
			}
			set
			{
				if ((this._ProcessMemoryUsageThresholdInMB != value))
				{
					this._ProcessMemoryUsageThresholdInMB = value;
				}
			}
		}

		/// <summary>
		/// With DbType DateTime, values before the year 1753 fall outside SQL Server's range,
		/// including the default DateTime.MinValue, so Timestamp has to be set before a row is
		/// inserted.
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
