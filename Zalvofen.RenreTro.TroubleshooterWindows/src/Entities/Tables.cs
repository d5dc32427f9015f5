using System.Collections.Generic;

namespace Zalvofen.RenreTro.TroubleshooterWindows.Entities
{
    /// <summary>
    /// Holds one table's name and size figures, with any errors met while reading them.
    /// </summary>
    public class TopTables
    {
        /// <summary>
        /// Holds the schema name
        /// </summary>
        public string schemaName;

        /// <summary>
        /// Holds the table name
        /// </summary>
        public string tableName;

        /// <summary>
        /// Holds the row count in the table
        /// </summary>
        public string rowCount;

        /// <summary>
        /// Holds the reserved size of the table in mb
        /// </summary>
        public string reservedMb;

        /// <summary>
        /// Holds the data size of the table in mb
        /// </summary>
        public string dataMb;

        /// <summary>
        /// Holds the index size of the table in mb
        /// </summary>
        public string indexSizeMb;

        /// <summary>
        /// Holds the unused in mb
        /// </summary>
        public string unusedMb;

        /// <summary>
        /// Holds the collection of exception details
        /// </summary>
        public ExceptionDetailCollection exceptionDetails;

        /// <summary>
        /// Gets or sets the schema name
        /// </summary>
        public string SchemaName
        {
            get
            {
                return schemaName;
            }

            set
            {
                schemaName = value;
            }
        }

        /// <summary>
        /// Gets or sets the table name
        /// </summary>
        public string TableName
        {
            get
            {
                return tableName;
            }

            set
            {
                tableName = value;
            }
        }

        /// <summary>
        /// Gets or sets the row count of the table
        /// </summary>
        public string RowCount
        {
            get
            {
                // Stored as text, so it must be parsed before doing arithmetic or numeric sorting.
                return rowCount;
            }

            set
            {
                rowCount = value;
            }
        }

        /// <summary>
        /// Gets or sets the reserved size of the table in mb
        /// </summary>
        public string ReservedMb
        {
            get
            {
                // Text in MB, so sorting it as a string puts "900" after "1200".
                return reservedMb;
            }

            set
            {
                reservedMb = value;
            }
        }

        /// <summary>
        /// Gets or sets the data size of the table in mb
        /// </summary>
        public string DataMb
        {
            get
            {
                // Stored as text; a blank value is not the same as zero.
                return dataMb;
            }

            set
            {
                dataMb = value;
            }
        }

        /// <summary>
        /// Gets or sets the index size of the table in mb
        /// </summary>
        public string IndexSizeMb
        {
            get
            {
                // Stored as text like the other sizes; parse it before adding sizes together.
                return indexSizeMb;
            }

            set
            {
                indexSizeMb = value;
            }
        }

        /// <summary>
        /// Gets or sets the value of unusued size of the table in mb
        /// </summary>
        public string UnusedMb
        {
            get
            {
                // Stored as text; null when no figure was read.
                return unusedMb;
            }

            set
            {
                unusedMb = value;
            }
        }

        /// <summary>
        /// Gets or sets the collection of exception details
        /// </summary>
        internal ExceptionDetailCollection ExceptionDetails
        {
            get
            {
                // Internal, yet the public field still exposes the same collection.
                return exceptionDetails;
            }

            set
            {
                exceptionDetails = value;
            }
        }
    }

    /// <summary>
    /// Represents the collection of database tables
    /// </summary>
    public class TopTablesCollection : List<TopTables>
    {
    }
}
