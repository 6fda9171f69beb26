namespace EWS.EWS {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(EmailAddressType))]
    public class BaseEmailAddressType {
        public BaseEmailAddressType() {
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EmailAddressType : BaseEmailAddressType, _EmailAddressTypeProps
    {
        private string nameField;
        
        private string emailAddressField;
        
        private string routingTypeField;
        
        private MailboxTypeType mailboxTypeField;
        
        private bool mailboxTypeFieldSpecified;

        private ItemIdType itemIdField;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public _ItemIdTypeProps _ItemId
        {
            get
            {
                return this.itemIdField;
            }
            set
            {
                this.itemIdField = (ItemIdType)value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DisplayName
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

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string EmailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        public string RoutingType {
            get {
                return this.routingTypeField;
            }
            set {
                this.routingTypeField = value;
            }
        }
        
        public MailboxTypeType MailboxType {
            get {
                return this.mailboxTypeField;
            }
            set {
                this.mailboxTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MailboxTypeSpecified {
            get {
                return this.mailboxTypeFieldSpecified;
            }
            set {
                this.mailboxTypeFieldSpecified = value;
            }
        }
        
        public ItemIdType ItemId {
            get {
                return this.itemIdField;
            }
            set {
                this.itemIdField = value;
            }
        }
    }
}
