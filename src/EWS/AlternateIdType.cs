namespace EWS.EWS {
    using System.Xml.Serialization;
    using System.ComponentModel;
    using System.Web.Services.Protocols;
    using System;
    using System.Xml.Schema;
    using System.Xml;

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AlternateIdType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AlternatePublicFolderItemIdType))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AlternatePublicFolderIdType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class AlternateIdBaseType {
        
        public static implicit operator ItemIdType(AlternateIdBaseType aid) {
            AlternateIdType a = (AlternateIdType)aid;
            return new ItemIdType(a.Id);
        }

        private IdFormatType formatField;
    
        public AlternateIdBaseType() {
        }
    
        public AlternateIdBaseType(IdFormatType ft) {
            this.formatField = ft;
        }
    
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IdFormatType Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AlternateIdType : AlternateIdBaseType {

        private string idField;
        
        private string mailboxField;

        public static implicit operator ItemIdType(AlternateIdType alternateId) {
            return new ItemIdType(alternateId.Id);
        }
        
        public AlternateIdType() {
        }
        
        public AlternateIdType(byte[] entryId, string userEmailAddress) : base(IdFormatType.EntryId) {
            this.idField = Convert.ToBase64String (entryId);
            this.mailboxField = userEmailAddress;
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Id {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Mailbox {
            get {
                return this.mailboxField;
            }
            set {
                this.mailboxField = value;
            }
        }
    }
}
