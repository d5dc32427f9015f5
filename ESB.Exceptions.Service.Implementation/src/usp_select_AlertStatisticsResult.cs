/*
 * Holds one row of alert statistics that LINQ to SQL reads, with one property per column. Each
 * property stores into a private field named by its ColumnAttribute Storage, and LINQ to SQL fills
 * those fields directly. The property setters only write when the value changes. The identity and
 * text columns are NOT NULL. The four count columns are nullable ints, so a NULL count stays null
 * and does not become 0.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ESB.Exceptions.Service.Implementation
{
    /// <summary>
    /// A plain holder for one result row, with no key or change tracking, so changing an instance
    /// never goes back to the database.
    /// </summary>
    public class usp_select_AlertStatisticsResult
    {

        /// <summary>
        /// Backing field for AlertID. Its name must match the Storage string in the attribute, or
        /// the loaded value is not placed here.
        /// </summary>
        private System.Guid _AlertID;

        private string _Name;

        private string _InsertedBy;

        /// <summary>
        /// The count fields are int? because their columns are Int without NOT NULL. A NULL from
        /// the query stays null here and is not read as zero.
        /// </summary>
        private int? _AlertSubscriptionCount;

        private int? _AlertCountLastHour;

        private int? _AlertCountLastDay;

        private int? _AlertCountLastMonth;

        /// <summary>
        /// Required so LINQ to SQL can create an empty instance before it sets the fields of each
        /// row.
        /// </summary>
        public usp_select_AlertStatisticsResult()
        {
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AlertID", DbType = "UniqueIdentifier NOT NULL")]
        public System.Guid AlertID
        {
            get
            {
                return this._AlertID;
            }
            set
            {
                if ((this._AlertID != value))
                {
                    this._AlertID = value;
                }
            }
        }

        /// <summary>
        /// Width 255 differs from the 256 used by InsertedBy. Neither length is enforced by the
        /// setter.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Name", DbType = "VarChar(255) NOT NULL", CanBeNull = false)]
        public string Name
        {
            get
            {
                return this._Name;
            }
            set
            {
                if ((this._Name != value))
                {
                    this._Name = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_InsertedBy", DbType = "VarChar(256) NOT NULL", CanBeNull = false)]
        public string InsertedBy
        {
            get
            {
                return this._InsertedBy;
            }
            set
            {
                if ((this._InsertedBy != value))
                {
                    this._InsertedBy = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AlertSubscriptionCount", DbType = "Int")]
        public int? AlertSubscriptionCount
        {
            get
            {
                return this._AlertSubscriptionCount;
            }
            set
            {
                // Lifted nullable comparison. Current null and new 0 differ, so 0 is stored;
                // current 4 and new 4 are equal, so the write is skipped.
                if ((this._AlertSubscriptionCount != value))
                {
                    this._AlertSubscriptionCount = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AlertCountLastHour", DbType = "Int")]
        public int? AlertCountLastHour
        {
            get
            {
                return this._AlertCountLastHour;
            }
            set
            {
                if ((this._AlertCountLastHour != value))
                {
                    this._AlertCountLastHour = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AlertCountLastDay", DbType = "Int")]
        public int? AlertCountLastDay
        {
            get
            {
                return this._AlertCountLastDay;
            }
            set
            {
                if ((this._AlertCountLastDay != value))
                {
                    this._AlertCountLastDay = value;
                }
            }
        }

        /// <summary>
        /// Follows the same nullable count pattern as AlertCountLastHour and AlertCountLastDay.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_AlertCountLastMonth", DbType = "Int")]
        public int? AlertCountLastMonth
        {
            get
            {
                return this._AlertCountLastMonth;
            }
            set
            {
                if ((this._AlertCountLastMonth != value))
                {
                    this._AlertCountLastMonth = value;
                }
            }
        }
    }
}
