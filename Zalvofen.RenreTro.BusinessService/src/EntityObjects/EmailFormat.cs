namespace Zalvofen.RenreTro.BusinessService.EntityObjects
{
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="EmailFormat", Namespace="http://www.zalvofen.co.uk/renretro/schemas/entity/alert/1.0")]
    public class EmailFormat : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string fromDisplayNameField;
        
        private string fromEmailAddressField;
        
        private string subjectPrefixField;
        
        private string logoTextField;
        
        private string footerLine1Field;
        
        private string footerLine2Field;
        
        private string logoBackgroundColorField;
        
        private string logoFontColorField;
        
        private string bodyBackgroundColorField;
        
        private string bodyFontColorField;

        private string overallBodyBGField;

        private string tableHeaderBGField;

        private string tableHeaderFontColorField;

        private string sectionHeaderFontColorField;

        private string footerBackgroundColorField;

        private string footerFontColorField;

        private string colorThemeField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string fromDisplayName {
            get {
                return this.fromDisplayNameField;
            }
            set {
                this.fromDisplayNameField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string fromEmailAddress {
            get {
                return this.fromEmailAddressField;
            }
            set {
                this.fromEmailAddressField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false)]
        public string subjectPrefix {
            get {
                return this.subjectPrefixField;
            }
            set {
                this.subjectPrefixField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=3)]
        public string logoText {
            get {
                return this.logoTextField;
            }
            set {
                this.logoTextField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=4)]
        public string footerLine1 {
            get {
                return this.footerLine1Field;
            }
            set {
                this.footerLine1Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=5)]
        public string footerLine2 {
            get {
                return this.footerLine2Field;
            }
            set {
                this.footerLine2Field = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=6)]
        public string logoBackgroundColor {
            get {
                return this.logoBackgroundColorField;
            }
            set {
                this.logoBackgroundColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=7)]
        public string logoFontColor {
            get {
                return this.logoFontColorField;
            }
            set {
                this.logoFontColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=8)]
        public string bodyBackgroundColor {
            get {
                return this.bodyBackgroundColorField;
            }
            set {
                this.bodyBackgroundColorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=9)]
        public string bodyFontColor {
            get {
                return this.bodyFontColorField;
            }
            set {
                this.bodyFontColorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=10)]
        public string overallBodyBG {
            get {
                return this.overallBodyBGField;
            }
            set {
                this.overallBodyBGField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=11)]
        public string tableHeaderBG {
            get {
                return this.tableHeaderBGField;
            }
            set {
                this.tableHeaderBGField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=12)]
        public string tableHeaderFontColor {
            get {
                return this.tableHeaderFontColorField;
            }
            set {
                this.tableHeaderFontColorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=13)]
        public string sectionHeaderFontColor {
            get {
                return this.sectionHeaderFontColorField;
            }
            set {
                this.sectionHeaderFontColorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=14)]
        public string footerBackgroundColor {
            get {
                return this.footerBackgroundColorField;
            }
            set {
                this.footerBackgroundColorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, EmitDefaultValue=false, Order=15)]
        public string footerFontColor {
            get {
                return this.footerFontColorField;
            }
            set {
                this.footerFontColorField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=16)]
        public string colorTheme {
            get {
                return this.colorThemeField;
            }
            set {
                this.colorThemeField = value;
            }
        }

    }
}
