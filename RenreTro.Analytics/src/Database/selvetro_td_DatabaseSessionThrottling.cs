/*
 * Maps each row of the dbo.selvetro_td_DatabaseSessionThrottling table to an object through LINQ
 * to SQL attributes, holding a throttling id, an int database session count and a timestamp, all
 * three columns NOT NULL.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.selvetro_td_DatabaseSessionThrottling")]
	public partial class selvetro_td_DatabaseSessionThrottling
	{
		
		private string _ThrottlingId;
		
		private int _DatabaseSession;
		
		private System.DateTime _Timestamp;

		public selvetro_td_DatabaseSessionThrottling()
		{
		}

		/// <summary>
		/// Because Storage names the backing field, LINQ to SQL fills _ThrottlingId directly when
		/// it reads rows and skips this setter; NVarChar(10) limits the stored id to 10 characters.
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

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DatabaseSession", DbType="Int NOT NULL")]
		public int DatabaseSession
		{
			get
			{
				return this._DatabaseSession;
			}
			set
			{
				if ((this._DatabaseSession != value))
				{
					this._DatabaseSession = value;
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
	}
}
