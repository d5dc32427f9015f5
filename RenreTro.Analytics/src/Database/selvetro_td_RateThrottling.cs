/*
 * Maps rows of dbo.selvetro_td_RateThrottling to objects through LINQ to SQL attributes: incoming
 * rate, outgoing rate and rate overdrive as NOT NULL int columns, together with a throttling id
 * and a timestamp.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_td_RateThrottling")]
	public partial class selvetro_td_RateThrottling
	{
		private string _ThrottlingId;
		
		private int _IncomingRate;
		
		private int _OutgoingRate;
		
		private System.DateTime _Timestamp;
		
		private int _RateOverdrive;

		public selvetro_td_RateThrottling()
		{
		}

		/// <summary>
		/// NVarChar(10) limits the id to 10 characters in the database, and CanBeNull=false marks
		/// it non-nullable for LINQ to SQL, matching the NOT NULL column.
		/// </summary>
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_IncomingRate", DbType="Int NOT NULL")]
		public int IncomingRate
		{
			get
			{
				return this._IncomingRate;
			}
			// Comparing before assigning means setting the same rate again, such as 120 over 120,
			// skips the write and leaves the field as it was.
			set
			{
				if ((this._IncomingRate != value))
				{
					this._IncomingRate = value;
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OutgoingRate", DbType="Int NOT NULL")]
		public int OutgoingRate
		{
			get
			{
				return this._OutgoingRate;
			}
			set
			{
				if ((this._OutgoingRate != value))
				{
					this._OutgoingRate = value;
				}
			}
		}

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

		/// <summary>
		/// Storage lets LINQ to SQL write _RateOverdrive directly when it materializes rows, so
		/// logic added to this setter would not run for values loaded from the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_RateOverdrive", DbType="Int NOT NULL")]
		public int RateOverdrive
		{
			get
			{
				return this._RateOverdrive;
			}
			set
			{
				if ((this._RateOverdrive != value))
				{
					this._RateOverdrive = value;
				}
			}
		}
	}
}
