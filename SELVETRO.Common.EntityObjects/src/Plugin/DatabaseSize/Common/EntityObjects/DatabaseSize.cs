/*
 * Defines the serialization shapes for database-size monitoring: a list of DatabaseSizeMonitor
 * items, a MonitoringDatabaseSize that adds run state (status, threshold conditions, orphan flag,
 * error text and last run time) to a DatabaseSizeMonitor, and list wrappers for monitoring items
 * and threshold conditions. The classes only hold data. The collection types exist so the
 * data-contract serializer gives each list its own contract name and item element name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SELVETRO.Common.EntityObjects.Plugin;

namespace SELVETRO.Plugin.DatabaseSize.Common.EntityObjects
{
    #region --DatabaseSize--
    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseSize", ItemName = "DatabaseSizes", Name = "DatabaseSizes")]
    public class DatabaseSizes : List<DatabaseSizeMonitor>
    {
    }

    [DataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseSize", Name = "MonitoringDatabaseSize")]
    public class MonitoringDatabaseSize : DatabaseSizeMonitor
    {
        private MonitorStatus monitorStatusField;

        private DatabaseSizeThresholdConditions thresholdConditionsField;
        private bool isOrphanedField;
        private string monitorErrorDetailsField;
        private DateTime lastRunTimeField;

        [DataMemberAttribute()]
        public MonitorStatus monitorStatus
        {
            get
            {
                return this.monitorStatusField;
            }
            set
            {
                // Only a real change reaches RaisePropertyChanged, so assigning the current status
                // again sends no notification.
                if ((this.monitorStatusField.Equals(value) != true))
                {
                    this.monitorStatusField = value;
                    this.RaisePropertyChanged("monitorStatus");
                }
            }
        }

        [DataMemberAttribute()]
        public DatabaseSizeThresholdConditions thresholdConditions
        {
            get
            {
                return this.thresholdConditionsField;
            }
            set
            {
                // This is stored with no comparison and no RaisePropertyChanged call, so listeners
                // are not told when the condition list is replaced; monitorErrorDetails behaves
                // the same way.
                this.thresholdConditionsField = value;
            }
        }

        [DataMemberAttribute()]
        public bool isOrphaned
        {
            get
            {
                return this.isOrphanedField;
            }
            set
            {
                if ((this.isOrphanedField.Equals(value) != true))
                {
                    this.isOrphanedField = value;
                    this.RaisePropertyChanged("isOrphaned");
                }
            }
        }

        [DataMemberAttribute()]
        public string monitorErrorDetails
        {
            get
            {
                return this.monitorErrorDetailsField;
            }
            set
            {
                this.monitorErrorDetailsField = value;
            }
        }
        /// <summary>
        /// IsRequired = false lets incoming data leave this element out; the setter is then never
        /// called and the member keeps default(DateTime), which is DateTime.MinValue.
        /// </summary>
        [DataMemberAttribute(Name = "lastRunTime", IsRequired = false)]
        public DateTime lastRunTime
        {
            get
            {
                return this.lastRunTimeField;
            }
            set
            {
                // This compares before storing but, unlike monitorStatus and isOrphaned, raises no
                // change notification.
                if ((this.lastRunTimeField.Equals(value) != true))
                {
                    this.lastRunTimeField = value;
                }
            }
        }
    }


    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseSize", ItemName = "MonitoringDatabaseSizes", Name = "MonitoringDatabaseSizes")]
    public class MonitoringDatabaseSizes : List<MonitoringDatabaseSize>
    {
    }

    [CollectionDataContract(Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseSize", ItemName = "DatabaseSizeThresholdConditions", Name = "DatabaseSizeThresholdConditions")]
    public class DatabaseSizeThresholdConditions : List<DatabaseSizeThresholdCondition>
    {
    }

    #endregion



}
