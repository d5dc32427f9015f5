// bts_application and adm_Group: the management database's LINQ entities that BizTalkMgmtDbDataContext
// and the artifact entities name.
namespace Zalvofen.RenreTro.Analytics.Database
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.bts_application")]
	public partial class bts_application
	{
		/// <summary>
		/// Each set exists from construction, so the association properties below never return
		/// null; LINQ to SQL fills it with the rows whose nApplicationID equals this nID.
		/// </summary>
		private EntitySet<bts_assembly> _bts_assemblies = new EntitySet<bts_assembly>();
		private EntitySet<bts_receiveport> _bts_receiveports = new EntitySet<bts_receiveport>();
		private EntitySet<bts_sendport> _bts_sendports = new EntitySet<bts_sendport>();
		private EntitySet<bts_sendportgroup> _bts_sendportgroups = new EntitySet<bts_sendportgroup>();

		/// <summary>
		/// IsDbGenerated lets the database assign the identity on insert and LINQ to SQL copy it
		/// back after SubmitChanges, so a new object's nID stays 0 until then.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int nID { get; set; }

		/// <summary>
		/// CanBeNull=false mirrors the NOT NULL column, so inserting an application with a null
		/// name fails at the database.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string nvcName { get; set; }

		/// <summary>
		/// The setter calls Assign, which copies the given items into the existing set instead of
		/// replacing the field that Storage names, so the tracked set object never changes.
		/// </summary>
		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_application_bts_assembly", Storage="_bts_assemblies", ThisKey="nID", OtherKey="nApplicationID")]
		public EntitySet<bts_assembly> bts_assemblies { get { return _bts_assemblies; } set { _bts_assemblies.Assign(value); } }

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_application_bts_receiveport", Storage="_bts_receiveports", ThisKey="nID", OtherKey="nApplicationID")]
		public EntitySet<bts_receiveport> bts_receiveports { get { return _bts_receiveports; } set { _bts_receiveports.Assign(value); } }

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_application_bts_sendport", Storage="_bts_sendports", ThisKey="nID", OtherKey="nApplicationID")]
		public EntitySet<bts_sendport> bts_sendports { get { return _bts_sendports; } set { _bts_sendports.Assign(value); } }

		[global::System.Data.Linq.Mapping.AssociationAttribute(Name="bts_application_bts_sendportgroup", Storage="_bts_sendportgroups", ThisKey="nID", OtherKey="nApplicationID")]
		public EntitySet<bts_sendportgroup> bts_sendportgroups { get { return _bts_sendportgroups; } set { _bts_sendportgroups.Assign(value); } }
	}

	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.adm_Group")]
	public partial class adm_Group
	{
		/// <summary>
		/// Same identity rule as nID above: the value stays 0 until the new group is submitted.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		public int Id { get; set; }

		[global::System.Data.Linq.Mapping.ColumnAttribute(DbType="NVarChar(256) NOT NULL", CanBeNull=false)]
		public string Name { get; set; }
	}
}
