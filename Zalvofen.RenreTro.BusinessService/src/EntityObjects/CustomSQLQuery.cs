namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Runtime.Serialization;


    [GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [DebuggerStepThroughAttribute()]
    [DataContractAttribute(Name = "CustomSQLQuery", Namespace = "http://www.vendor.example/renretro/schemas/entity/platform/1.0")]
    public class CustomSQLQuery : object, IExtensibleDataObject
    {

        private ExtensionDataObject extensionDataField;

        private string idField;

        private string nameField;

        private string sqlInstanceField;

        private string databaseField;

        private string sqlQueryField;

        private bool isGlobalField;

        private string authenticationModeField;

        private string userNameField;

        private string passwordField;

        public ExtensionDataObject ExtensionData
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

        [DataMemberAttribute(EmitDefaultValue = false)]
        public string id
        {
            get
            {
                return this.idField;
            }
            set
            {
                this.idField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false)]
        public string sqlInstance
        {
            get
            {
                return this.sqlInstanceField;
            }
            set
            {
                this.sqlInstanceField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 3)]
        public string database
        {
            get
            {
                return this.databaseField;
            }
            set
            {
                this.databaseField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, EmitDefaultValue = false, Order = 4)]
        public string sqlQuery
        {
            get
            {
                return this.sqlQueryField;
            }
            set
            {
                this.sqlQueryField = value;
            }
        }

        [DataMemberAttribute(IsRequired = true, Order = 5)]
        public bool isGlobal
        {
            get
            {
                return this.isGlobalField;
            }
            set
            {
                this.isGlobalField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue = false, Order = 6)]
        public string authenticationMode
        {
            get
            {
                return this.authenticationModeField;
            }
            set
            {
                this.authenticationModeField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue = false, Order = 7)]
        public string userName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
            }
        }

        [DataMemberAttribute(EmitDefaultValue = false, Order = 8)]
        public string password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }
    }
}
