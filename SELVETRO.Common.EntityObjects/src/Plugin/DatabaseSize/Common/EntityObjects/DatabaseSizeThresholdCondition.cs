/*
 * Describes one threshold rule on database size as a WCF data contract that derives from Issue and
 * reports changes through INotifyPropertyChanged. It carries the metric tested, the comparison
 * operator, expected and actual values held as text, a size unit, an operation, an additional
 * condition and a monitor status. Most setters store a value and raise PropertyChanged only when
 * it differs from the current field, using the same pattern as the size snapshot type.
 */
namespace SELVETRO.Plugin.DatabaseSize.Common.EntityObjects
{
  using System;
  using System.ComponentModel;
  using System.Runtime.Serialization;
  using SELVETRO.Common.EntityObjects.Plugin;

  #region DatabaseSizeThresholdCondition

            [DataContract(Name = "DatabaseSizeThresholdCondition", Namespace = "http://schemas.example/monitoring/schemas/plugin/DatabaseSize")]
            public class DatabaseSizeThresholdCondition : Issue, INotifyPropertyChanged
            {
                #region Private variables
				public MonitorStatus monitorStatusField;

                private System.Guid idField;

				private DatabaseSizeThresholdMetric metricField;

				private DatabaseSizeThresholdOperator thresholdOperatorField;

				private string expectedValueField;

				private string actualValueField;

				private DatabaseSizeSuffix sizeSuffixField;

      	private DatabaseSizeThresholdOperation operationField;

      	private DatabaseSizeAdditionalThresholdConditions additionalConditionField;
      	#endregion Private variables

      	#region Public properties

      	/// <summary>
      	/// IsRequired makes deserialization fail when id is missing, and EmitDefaultValue set to
      	/// false omits it from the output while it holds the type's default value.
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
		public MonitorStatus monitorStatus
		{
			get
			{
				return this.monitorStatusField;
			}
			set
			{
				if ((this.monitorStatusField.Equals(value) != true))
				{
					this.monitorStatusField = value;
					this.RaisePropertyChanged("monitorStatus");
				}
			}
		}

		[DataMember()]
		public DatabaseSizeThresholdMetric metric
		{
			get
			{
				return this.metricField;
			}
			set
			{
				if ((this.metricField.Equals(value) != true))
				{
					this.metricField = value;
					this.RaisePropertyChanged("metric");
				}
			}
		}

		[DataMember()]
		public DatabaseSizeThresholdOperator thresholdOperator
		{
			get
			{
				return this.thresholdOperatorField;
			}
			set
			{
				if ((this.thresholdOperatorField.Equals(value) != true))
				{
					this.thresholdOperatorField = value;
					this.RaisePropertyChanged("thresholdOperator");
				}
			}
		}

		/// <summary>
		/// The expected value is kept as text, with no parsing or validation here. It is compared
		/// by reference, so a separate string instance with equal content still replaces the field
		/// and raises the event.
		/// </summary>
		[DataMember()]
		public string expectedValue
		{
			get
			{
				return this.expectedValueField;
			}
			set
			{
				if ((object.ReferenceEquals(this.expectedValueField, value) != true))
				{
					this.expectedValueField = value;
					this.RaisePropertyChanged("expectedValue");
				}
			}
		}

		[DataMember()]
		public string actualValue
		{
			get
			{
				return this.actualValueField;
			}
			set
			{
				if ((object.ReferenceEquals(this.actualValueField, value) != true))
				{
					this.actualValueField = value;
					this.RaisePropertyChanged("actualValue");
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

		[DataMember()]
		public DatabaseSizeThresholdOperation operation
		{
			get
			{
				return this.operationField;
			}
			set
			{
				if ((this.operationField.Equals(value) != true))
				{
					this.operationField = value;
					this.RaisePropertyChanged("operation");
				}
			}
		}
		/// <summary>
		/// This setter assigns directly, without comparing values or raising PropertyChanged, so
		/// listeners receive no notification when this member changes.
		/// </summary>
		[DataMember()]
		public DatabaseSizeAdditionalThresholdConditions additionalCondition
		{
			get
			{
				return this.additionalConditionField;
			}
			set
			{
				this.additionalConditionField = value;
			}
		}
		#endregion Public properties

		#region INotifyPropertyChanged Members

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Builds the event arguments from the name each setter passes in, which has to match the
		/// property name for bound listeners to react; with no subscribers attached, the call does
		/// nothing.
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
    #endregion DatabaseSizeThresholdCondition
}
