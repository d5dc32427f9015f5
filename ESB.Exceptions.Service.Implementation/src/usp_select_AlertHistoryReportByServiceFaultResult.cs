/*
 * Holds one row of the alert-history report result set that LINQ to SQL reads from a database
 * call, with one property per returned column. Each property sits on a private field, and its
 * ColumnAttribute links the column to that field by name through Storage. When rows are read,
 * values go into those fields. Setters that callers use only write when the new value differs from
 * the current one, and nothing else happens on a change. Nullability follows the DbType text. NOT
 * NULL value columns become plain Guid or DateTime. Other value columns become nullable types, and
 * string columns marked NOT NULL also carry CanBeNull = false.
 */
using System;
using System.Data.Linq;
using System.Data.Linq.Mapping;

namespace ESB.Exceptions.Service.Implementation
{
    /// <summary>
    /// One instance stands for one returned row. The class has no key or change tracking, so
    /// instances are plain read results and writing to them sends nothing back to the database.
    /// </summary>
    public class usp_select_AlertHistoryReportByServiceFaultResult
    {
        /// <summary>
        /// Backing field named by the Storage of FaultID. Renaming it without updating the
        /// attribute string breaks the mapping when rows are read.
        /// </summary>
        private Guid _FaultID;
        private string _NativeMessageID;
        private string _ActivityID;
        private string _Application;
        private string _Description;
        private string _ErrorType;
        private string _FailureCategory;
        private string _FaultCode;
        private string _FaultDescription;
        /// <summary>
        /// Nullable because the FaultSeverity column is declared as Int without NOT NULL, so a
        /// database NULL can arrive as null instead of failing to convert.
        /// </summary>
        private int? _FaultSeverity;
        private string _Scope;
        private string _ServiceInstanceID;
        private string _ServiceName;
        private string _FaultGenerator;
        private string _MachineName;
        /// <summary>
        /// Non-nullable because the column is DateTime NOT NULL. An instance built by hand keeps
        /// default(DateTime) until it is set.
        /// </summary>
        private DateTime _DateTime;
        private string _ExceptionMessage;
        private string _ExceptionType;
        private string _ExceptionSource;
        private string _ExceptionTargetSite;
        private string _ExceptionStackTrace;
        private string _InnerExceptionMessage;
        /// <summary>
        /// bool? gives three states: true, false, and null for a NULL Bit column.
        /// </summary>
        private bool? _InsertMessagesFlag;
        private DateTime _InsertedDate;
        /// <summary>
        /// LINQ to SQL needs a public parameterless constructor to create result objects before it
        /// fills their mapped fields.
        /// </summary>
        public usp_select_AlertHistoryReportByServiceFaultResult()
        {
        }

        /// <summary>
        /// Storage names the private field that LINQ to SQL writes when it loads a row. The setter
        /// below only runs when code assigns the property directly.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FaultID", DbType = "UniqueIdentifier NOT NULL")]
        public System.Guid FaultID
        {
            get
            {
                return this._FaultID;
            }
            set
            {
                // Guid compares by value, so assigning an equal Guid leaves the field untouched.
                // The check has no side effect beyond skipping the write.
                if ((this._FaultID != value))
                {
                    this._FaultID = value;
                }
            }
        }

        /// <summary>
        /// The 38-character width is only metadata for the mapping. The setter accepts strings of
        /// any length.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_NativeMessageID", DbType = "VarChar(38)")]
        public string NativeMessageID
        {
            get
            {
                return this._NativeMessageID;
            }
            set
            {
                if ((this._NativeMessageID != value))
                {
                    this._NativeMessageID = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ActivityID", DbType = "VarChar(38)")]
        public string ActivityID
        {
            get
            {
                return this._ActivityID;
            }
            set
            {
                if ((this._ActivityID != value))
                {
                    this._ActivityID = value;
                }
            }
        }

        /// <summary>
        /// CanBeNull = false matches the NOT NULL column, but the setter itself still accepts null
        /// when code assigns it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Application", DbType = "VarChar(256) NOT NULL", CanBeNull = false)]
        public string Application
        {
            get
            {
                return this._Application;
            }
            set
            {
                if ((this._Application != value))
                {
                    this._Application = value;
                }
            }
        }
        /// <summary>
        /// Nullable column with no CanBeNull setting, so null here is a normal value that callers
        /// should handle.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Description", DbType = "VarChar(4096)")]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this._Description = value;
                }
            }
        }

        /// <summary>
        /// The string != operator compares contents, not references. Assigning an equal but
        /// separate string is skipped.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ErrorType", DbType = "VarChar(100) NOT NULL", CanBeNull = false)]
        public string ErrorType
        {
            get
            {
                return this._ErrorType;
            }
            set
            {
                if ((this._ErrorType != value))
                {
                    this._ErrorType = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FailureCategory", DbType = "VarChar(256) NOT NULL", CanBeNull = false)]
        public string FailureCategory
        {
            get
            {
                return this._FailureCategory;
            }
            set
            {
                if ((this._FailureCategory != value))
                {
                    this._FailureCategory = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FaultCode", DbType = "VarChar(20) NOT NULL", CanBeNull = false)]
        public string FaultCode
        {
            get
            {
                return this._FaultCode;
            }
            set
            {
                if ((this._FaultCode != value))
                {
                    this._FaultCode = value;
                }
            }
        }
        /// <summary>
        /// Like Description, this 4096-wide column may be NULL, so consumers should not assume text
        /// is present.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FaultDescription", DbType = "VarChar(4096)")]
        public string FaultDescription
        {
            get
            {
                return this._FaultDescription;
            }
            set
            {
                if ((this._FaultDescription != value))
                {
                    this._FaultDescription = value;
                }
            }
        }

        /// <summary>
        /// Int without NOT NULL maps to int?, so a missing severity is null and not 0.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FaultSeverity", DbType = "Int")]
        public int? FaultSeverity
        {
            get
            {
                return this._FaultSeverity;
            }
            set
            {
                // The comparison is lifted over nullables. Current null and new 5 differ, so the
                // write happens; null and null compare equal, so it is skipped; 3 and 3 are
                // skipped too.
                if ((this._FaultSeverity != value))
                {
                    this._FaultSeverity = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Scope", DbType = "VarChar(256) NOT NULL", CanBeNull = false)]
        public string Scope
        {
            get
            {
                return this._Scope;
            }
            set
            {
                if ((this._Scope != value))
                {
                    this._Scope = value;
                }
            }
        }

        /// <summary>
        /// Declared as text of width 38 and NOT NULL, so the value is kept as a string and not
        /// parsed into a Guid.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ServiceInstanceID", DbType = "VarChar(38) NOT NULL", CanBeNull = false)]
        public string ServiceInstanceID
        {
            get
            {
                return this._ServiceInstanceID;
            }
            set
            {
                if ((this._ServiceInstanceID != value))
                {
                    this._ServiceInstanceID = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ServiceName", DbType = "VarChar(256) NOT NULL", CanBeNull = false)]
        public string ServiceName
        {
            get
            {
                return this._ServiceName;
            }
            set
            {
                if ((this._ServiceName != value))
                {
                    this._ServiceName = value;
                }
            }
        }
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FaultGenerator", DbType = "VarChar(50)")]
        public string FaultGenerator
        {
            get
            {
                return this._FaultGenerator;
            }
            set
            {
                if ((this._FaultGenerator != value))
                {
                    this._FaultGenerator = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_MachineName", DbType = "VarChar(256)")]
        public string MachineName
        {
            get
            {
                return this._MachineName;
            }
            set
            {
                if ((this._MachineName != value))
                {
                    this._MachineName = value;
                }
            }
        }

        /// <summary>
        /// The property is named DateTime and so hides the type name inside this class. That is why
        /// the type is written as System.DateTime here.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_DateTime", DbType = "DateTime NOT NULL")]
        public System.DateTime DateTime
        {
            get
            {
                return this._DateTime;
            }
            set
            {
                // DateTime inequality compares ticks only and ignores Kind. A new value with the
                // same ticks but a different Kind is treated as equal and not stored.
                if ((this._DateTime != value))
                {
                    this._DateTime = value;
                }
            }
        }

        /// <summary>
        /// The exception-detail columns from here to InnerExceptionMessage are all NOT NULL with
        /// CanBeNull = false. Only the mapping states this; the setters do not check it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExceptionMessage", DbType = "VarChar(4096) NOT NULL", CanBeNull = false)]
        public string ExceptionMessage
        {
            get
            {
                return this._ExceptionMessage;
            }
            set
            {
                if ((this._ExceptionMessage != value))
                {
                    this._ExceptionMessage = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExceptionType", DbType = "VarChar(100) NOT NULL", CanBeNull = false)]
        public string ExceptionType
        {
            get
            {
                return this._ExceptionType;
            }
            set
            {
                if ((this._ExceptionType != value))
                {
                    this._ExceptionType = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExceptionSource", DbType = "VarChar(256) NOT NULL", CanBeNull = false)]
        public string ExceptionSource
        {
            get
            {
                return this._ExceptionSource;
            }
            set
            {
                if ((this._ExceptionSource != value))
                {
                    this._ExceptionSource = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExceptionTargetSite", DbType = "VarChar(256) NOT NULL", CanBeNull = false)]
        public string ExceptionTargetSite
        {
            get
            {
                return this._ExceptionTargetSite;
            }
            set
            {
                if ((this._ExceptionTargetSite != value))
                {
                    this._ExceptionTargetSite = value;
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ExceptionStackTrace", DbType = "VarChar(4096) NOT NULL", CanBeNull = false)]
        public string ExceptionStackTrace
        {
            get
            {
                return this._ExceptionStackTrace;
            }
            set
            {
                if ((this._ExceptionStackTrace != value))
                {
                    this._ExceptionStackTrace = value;
                }
            }
        }

        /// <summary>
        /// Unlike ExceptionMessage's companion Description fields, this one is declared NOT NULL,
        /// so the mapping expects a value even when there was no inner exception.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_InnerExceptionMessage", DbType = "VarChar(4096) NOT NULL", CanBeNull = false)]
        public string InnerExceptionMessage
        {
            get
            {
                return this._InnerExceptionMessage;
            }
            set
            {
                if ((this._InnerExceptionMessage != value))
                {
                    this._InnerExceptionMessage = value;
                }
            }
        }

        /// <summary>
        /// Bit without NOT NULL gives bool?, so a NULL flag stays distinct from false.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_InsertMessagesFlag", DbType = "Bit")]
        public bool? InsertMessagesFlag
        {
            get
            {
                return this._InsertMessagesFlag;
            }
            set
            {
                // Lifted comparison on bool?. Current false and new null differ, so null is
                // stored; null and null compare equal, so the write is skipped.
                if ((this._InsertMessagesFlag != value))
                {
                    this._InsertMessagesFlag = value;
                }
            }
        }

        /// <summary>
        /// Also NOT NULL, so InsertedDate is always a concrete DateTime and never null. It is
        /// compared by ticks in the same way as the DateTime property.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_InsertedDate", DbType = "DateTime NOT NULL")]
        public System.DateTime InsertedDate
        {
            get
            {
                return this._InsertedDate;
            }
            set
            {
                if ((this._InsertedDate != value))
                {
                    this._InsertedDate = value;
                }
            }
        }
    }
}
