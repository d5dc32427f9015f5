using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace SELVETRO.Plugin.DatabaseQuery.Common.EntityObjects
{
    [DataContract(Name = "DatabaseQueryObj", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseQuery")]
    public class DatabaseQueryObj : INotifyPropertyChanged
    {
        Guid idField;
        string nameField;
        string sqlInstanceNameField;
        string sqlDatabaseNameField;
        string sqlQueryField;
        string currentReturnValueField;
        QueryCondition warningConditionField;
        QueryCondition errorConditionField;
        CurrentMonitoringStatus currentMonitoringStatusField;
        AuthenticationMode authenticationModeField;
        string userNameField;
        string passwordField;
        int monitoringIntervalField;
        DateTime lastRunTimeField;

        [DataMember(IsRequired = true, EmitDefaultValue = false)]
        public Guid id
        {
            get { return this.idField; }
            set
            {
                if ((this.idField.Equals(value) != true))
                {
                    this.idField = value;
                    this.RaisePropertyChanged("id");
                }
            }
        }

        [DataMember]
        public string name
        {
            get { return this.nameField; }
            set
            {
                if ((object.ReferenceEquals(this.nameField, value) != true))
                {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }

        [DataMember]
        public string sqlInstanceName
        {
            get { return this.sqlInstanceNameField; }
            set
            {
                if ((object.ReferenceEquals(this.sqlInstanceNameField, value) != true))
                {
                    this.sqlInstanceNameField = value;
                    this.RaisePropertyChanged("sqlInstanceName");
                }
            }
        }

        [DataMember]
        public string sqlDatabaseName
        {
            get { return this.sqlDatabaseNameField; }
            set
            {
                if ((object.ReferenceEquals(this.sqlDatabaseNameField, value) != true))
                {
                    this.sqlDatabaseNameField = value;
                    this.RaisePropertyChanged("sqlDatabaseName");
                }
            }
        }

        [DataMember]
        public string sqlQuery
        {
            get { return this.sqlQueryField; }
            set
            {
                if ((object.ReferenceEquals(this.sqlQueryField, value) != true))
                {
                    this.sqlQueryField = value;
                    this.RaisePropertyChanged("sqlQuery");
                }
            }
        }

        [DataMember]
        public string currentReturnValue
        {
            get { return this.currentReturnValueField; }
            set
            {
                if ((object.ReferenceEquals(this.currentReturnValueField, value) != true))
                {
                    this.currentReturnValueField = value;
                    this.RaisePropertyChanged("currentReturnValue");
                }
            }
        }

        [DataMember]
        public CurrentMonitoringStatus currentMonitoringStatus
        {
            get { return this.currentMonitoringStatusField; }
            set
            {
                if ((this.currentMonitoringStatusField.Equals(value) != true))
                {
                    this.currentMonitoringStatusField = value;
                    this.RaisePropertyChanged("currentMonitoringStatus");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public QueryCondition warningCondition
        {
            get { return this.warningConditionField; }
            set
            {
                this.warningConditionField = value;
                this.RaisePropertyChanged("warningCondition");
            }
        }

        [DataMember(IsRequired = false)]
        public QueryCondition errorCondition
        {
            get { return this.errorConditionField; }
            set
            {
                this.errorConditionField = value;
                this.RaisePropertyChanged("errorCondition");
            }
        }

        [DataMember(IsRequired = false)]
        public AuthenticationMode authenticationMode
        {
            get { return authenticationModeField; }
            set
            {
                this.authenticationModeField = value;
                this.RaisePropertyChanged("authenticationMode");
            }
        }

        [DataMember(IsRequired = false)]
        public string userName
        {
            get { return this.userNameField; }
            set
            {
                this.userNameField = value;
                this.RaisePropertyChanged("userName");
            }
        }

        [DataMember(IsRequired = false)]
        public string password
        {
            get { return this.passwordField; }
            set
            {
                this.passwordField = value;
                this.RaisePropertyChanged("password");
            }
        }

        [DataMember(IsRequired = false)]
        public int monitoringInterval
        {
            get { return this.monitoringIntervalField; }
            set
            {
                if ((this.monitoringIntervalField.Equals(value) != true))
                {
                    this.monitoringIntervalField = value;
                    this.RaisePropertyChanged("monitoringInterval");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public DateTime lastRunTime
        {
            get { return this.lastRunTimeField; }
            set
            {
                if ((this.lastRunTimeField.Equals(value) != true))
                {
                    this.lastRunTimeField = value;
                    this.RaisePropertyChanged("lastRunTime");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name = "Condition", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseQuery")]
    public class QueryCondition : INotifyPropertyChanged
    {
        QueryOperator queryOperatorField;
        string expectedValueField;

        [DataMember(IsRequired = true)]
        public QueryOperator queryOperator
        {
            get { return this.queryOperatorField; }
            set
            {
                this.queryOperatorField = value;
                this.RaisePropertyChanged("queryOperator");
            }
        }

        [DataMember(IsRequired = false)]
        public string expectedValue
        {
            get { return this.expectedValueField; }
            set
            {
                if ((object.ReferenceEquals(this.expectedValueField, value) != true))
                {
                    this.expectedValueField = value;
                    this.RaisePropertyChanged("expectedValue");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.CollectionDataContractAttribute(Name = "DatabaseQueries", Namespace = "http://www.zalvofen.co.uk/renretro/schemas/plugin/DatabaseQuery", ItemName ="databaseQueries")]
    public class DatabaseQueries : List<DatabaseQueryObj>, System.Runtime.Serialization.IExtensibleDataObject
    {
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData
        {
            get
            {
                return this.extensionDataField;
            }
            set
            {
                this.extensionDataField = value;
            }
        }
    }
}
