/*
 * Carries the single nullable DateTime column of a LINQ to SQL result row; a database NULL arrives
 * as null, and the setter raises no change notifications.
 */
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System;

	public class GetLastEndTimeResult
	{
		private System.Nullable<System.DateTime> _Column1;

		public GetLastEndTimeResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="", Storage="_Column1", DbType="DateTime")]
		public System.Nullable<System.DateTime> Column1
		{
			get
			{
				return this._Column1;
			}
			set
			{
				if ((this._Column1 != value))
				{
					this._Column1 = value;
				}
			}
		}
	}
}
