/*
 * Holds a size snapshot for one database as a WCF data contract that also reports changes through
 * INotifyPropertyChanged. It keeps data file and log file total, used and available space as
 * integers, plus a size-unit value. Each setter compares the incoming value with its backing
 * field. Only when they differ does it store the value and call RaisePropertyChanged with the
 * property's own name, so assigning the same value raises no event. Serialized member names match
 * the property names, so renaming a property changes what is written and read.
 */
namespace SELVETRO.Plugin.DatabaseSize.Common.EntityObjects
{
  using System;
  using System.ComponentModel;
  using System.Runtime.Serialization;

  #region DatabaseSizeMonitor

            /// <summary>
            /// The contract Name and Namespace fix the XML identity of the type, so the sending and
            /// receiving sides must use the same pair for the data to deserialize into this class.
            /// </summary>
            [DataContract(Name = "DatabaseSizeMonitor", Namespace = "http://schemas.example/monitoring/schemas/plugin/DatabaseSize")]
            public class DatabaseSizeMonitor : INotifyPropertyChanged
            {
                #region Private variables
				private System.Guid idField;

				private string sqlInstanceNameField;

				private string databaseNameField;

				private int dataFileSizeField;

				private int dataFileUsedSpaceField;

				private int dataFileAvailableSpaceField;

				private int logFileSizeField;

				private int logFileUsedSpaceField;

				private int logFileAvailableSpaceField;

				private DatabaseSizeSuffix sizeSuffixField;

		        #endregion Private variables
				
				#region Public properties

		/// <summary>
		/// IsRequired makes deserialization fail when id is absent from incoming data, and
		/// EmitDefaultValue set to false leaves it out of the output when it holds the type's
		/// default value.
		/// </summary>
		[DataMember(IsRequired = true, EmitDefaultValue = false)]
		public System.Guid id
		{
			get
			{
				return this.idField;
			}
			set
			{
				if ((this.idField.Equals(value) != true))
				{
					this.idField = value;
					this.RaisePropertyChanged("id");
				}
			}
		}

		[DataMember()]
		public string sqlInstanceName
		{
			get
			{
				return this.sqlInstanceNameField;
			}
			set
			{
				// Strings are compared by reference, not by content, so assigning an equal string
				// held in a different instance still replaces the field and raises the event.
				if ((object.ReferenceEquals(this.sqlInstanceNameField, value) != true))
				{
					this.sqlInstanceNameField = value;
					this.RaisePropertyChanged("sqlInstanceName");
				}
			}
		}

		[DataMember()]
		public string databaseName
		{
			get
			{
				return this.databaseNameField;
			}
			set
			{
				if ((object.ReferenceEquals(this.databaseNameField, value) != true))
				{
					this.databaseNameField = value;
					this.RaisePropertyChanged("databaseName");
				}
			}
		}

		/// <summary>
		/// No range or consistency check is made, so negative values, or used plus available space
		/// that differs from the size, are stored exactly as given.
		/// </summary>
		[DataMember()]
		public int dataFileSize
		{
			get
			{
				return this.dataFileSizeField;
			}
			set
			{
				if ((this.dataFileSizeField.Equals(value) != true))
				{
					this.dataFileSizeField = value;
					this.RaisePropertyChanged("dataFileSize");
				}
			}
		}

		[DataMember()]
		public int dataFileUsedSpace
		{
			get
			{
				return this.dataFileUsedSpaceField;
			}
			set
			{
				if ((this.dataFileUsedSpaceField.Equals(value) != true))
				{
					this.dataFileUsedSpaceField = value;
					this.RaisePropertyChanged("dataFileUsedSpace");
				}
			}
		}

		[DataMember()]
		public int dataFileAvailableSpace
		{
			get
			{
				return this.dataFileAvailableSpaceField;
			}
			set
			{
				if ((this.dataFileAvailableSpaceField.Equals(value) != true))
				{
					this.dataFileAvailableSpaceField = value;
					this.RaisePropertyChanged("dataFileAvailableSpace");
				}
			}
		}

		[DataMember()]
		public int logFileSize
		{
			get
			{
				return this.logFileSizeField;
			}
			set
			{
				if ((this.logFileSizeField.Equals(value) != true))
				{
					this.logFileSizeField = value;
					this.RaisePropertyChanged("logFileSize");
				}
			}
		}

		[DataMember()]
		public int logFileUsedSpace
		{
			get
			{
				return this.logFileUsedSpaceField;
			}
			set
			{
				if ((this.logFileUsedSpaceField.Equals(value) != true))
				{
					this.logFileUsedSpaceField = value;
					this.RaisePropertyChanged("logFileUsedSpace");
				}
			}
		}

		[DataMember()]
		public int logFileAvailableSpace
		{
			get
			{
				return this.logFileAvailableSpaceField;
			}
			set
			{
				if ((this.logFileAvailableSpaceField.Equals(value) != true))
				{
					this.logFileAvailableSpaceField = value;
					this.RaisePropertyChanged("logFileAvailableSpace");
				}
			}
		}

		[DataMember()]
		public DatabaseSizeSuffix sizeSuffix
		{
			get
			{
				return this.sizeSuffixField;
			}
			set
			{
				if ((this.sizeSuffixField.Equals(value) != true))
				{
					this.sizeSuffixField = value;
					this.RaisePropertyChanged("sizeSuffix");
				}
			}
		}



				#endregion Public properties

				#region INotifyPropertyChanged Members

				public event PropertyChangedEventHandler PropertyChanged;

				/// <summary>
				/// Every setter calls this after writing its field, so a handler that reads the
				/// property back sees the new value; when no handler is attached, nothing happens.
				/// </summary>
				protected void RaisePropertyChanged(string propertyName)
				{
					if (PropertyChanged != null)
					{
						PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
					}
				}

        #endregion
    }
    #endregion DatabaseSizeMonitor
}
