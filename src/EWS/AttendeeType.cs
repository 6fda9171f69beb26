namespace EWS.EWS {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AttendeeType {

        private EmailAddressType mailboxField;
        
        private ResponseTypeType responseTypeField;
        
        private bool responseTypeFieldSpecified;
        
        private System.DateTime lastResponseTimeField;

        private bool lastResponseTimeFieldSpecified;

        public AttendeeType() {
        }
        
        public AttendeeType(EmailAddressType eat)
        {
            this.mailboxField = eat;
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string DisplayName {
            get { return this.mailboxField.Name; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public string EmailAddress
        {
            get { return this.mailboxField.EmailAddress; }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public ResponseTypeType _ResponseType {
            get {
                if (!this.responseTypeFieldSpecified)
                    return ResponseTypeType.Unknown;
                return this.responseTypeField;
            }
        }

        public EmailAddressType Mailbox {
            get {
                return this.mailboxField;
            }
            set {
                this.mailboxField = value;
            }
        }
        
        public ResponseTypeType ResponseType {
            get {
                return this.responseTypeField;
            }
            set {
                this.responseTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ResponseTypeSpecified {
            get {
                return this.responseTypeFieldSpecified;
            }
            set {
                this.responseTypeFieldSpecified = value;
            }
        }
        
        public System.DateTime LastResponseTime {
            get {
                return this.lastResponseTimeField;
            }
            set {
                this.lastResponseTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LastResponseTimeSpecified {
            get {
                return this.lastResponseTimeFieldSpecified;
            }
            set {
                this.lastResponseTimeFieldSpecified = value;
            }
        }
    }
}
