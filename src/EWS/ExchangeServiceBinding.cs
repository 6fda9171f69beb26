namespace EWS.EWS {
    using System.Xml.Serialization;
    using System.Web.Services;
    using System.Web.Services.Protocols;
    using System;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="ExchangeServiceBinding", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExchangeServiceBinding : System.Web.Services.Protocols.SoapHttpClientProtocol {

        private ExchangeImpersonationType exchangeImpersonationField;

        private RequestServerVersion requestServerVersionValueField;

        public ExchangeServiceBinding() {
        }

        public ExchangeImpersonationType ExchangeImpersonation {
            get {
                return this.exchangeImpersonationField;
            }
            set {
                this.exchangeImpersonationField = value;
            }
        }

        public RequestServerVersion RequestServerVersionValue {
            get {
                return this.requestServerVersionValueField;
            }
            set {
                this.requestServerVersionValueField = value;
            }
        }

        /// <summary>
        /// GetItem of the given ids with the given shape.
        /// </summary>
        public GetItemResponseType GetItem(ItemResponseShapeType shape, BaseItemIdType[] ids) {
            GetItemType request = new GetItemType();
            request.ItemShape = shape;
            request.ItemIds = ids;
            return this.GetItem(request);
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/ResolveNames", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ResolveNamesResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public ResolveNamesResponseType ResolveNames([System.Xml.Serialization.XmlElementAttribute("ResolveNames", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] ResolveNamesType ResolveNames1) {
            object[] results = this.Invoke("ResolveNames", new object[] {
                        ResolveNames1});
            return ((ResolveNamesResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/ExpandDL", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ExpandDLResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public ExpandDLResponseType ExpandDL([System.Xml.Serialization.XmlElementAttribute("ExpandDL", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] ExpandDLType ExpandDL1) {
            object[] results = this.Invoke("ExpandDL", new object[] {
                        ExpandDL1});
            return ((ExpandDLResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/FindItem", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindItemResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public FindItemResponseType FindItem([System.Xml.Serialization.XmlElementAttribute("FindItem", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] FindItemType FindItem1) {
            object[] results = this.Invoke("FindItem", new object[] {
                        FindItem1});
            return ((FindItemResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/GetItem", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetItemResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public GetItemResponseType GetItem([System.Xml.Serialization.XmlElementAttribute("GetItem", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] GetItemType GetItem1) {
            object[] results = this.Invoke("GetItem", new object[] {
                        GetItem1});
            return ((GetItemResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/CreateItem", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateItemResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public CreateItemResponseType CreateItem([System.Xml.Serialization.XmlElementAttribute("CreateItem", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] CreateItemType CreateItem1) {
            object[] results = this.Invoke("CreateItem", new object[] {
                        CreateItem1});
            return ((CreateItemResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/UpdateItem", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("UpdateItemResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public UpdateItemResponseType UpdateItem([System.Xml.Serialization.XmlElementAttribute("UpdateItem", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] UpdateItemType UpdateItem1) {
            object[] results = this.Invoke("UpdateItem", new object[] {
                        UpdateItem1});
            return ((UpdateItemResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/DeleteItem", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteItemResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public DeleteItemResponseType DeleteItem([System.Xml.Serialization.XmlElementAttribute("DeleteItem", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] DeleteItemType DeleteItem1) {
            object[] results = this.Invoke("DeleteItem", new object[] {
                        DeleteItem1});
            return ((DeleteItemResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/CreateAttachment", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("CreateAttachmentResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public CreateAttachmentResponseType CreateAttachment([System.Xml.Serialization.XmlElementAttribute("CreateAttachment", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] CreateAttachmentType CreateAttachment1) {
            object[] results = this.Invoke("CreateAttachment", new object[] {
                        CreateAttachment1});
            return ((CreateAttachmentResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/DeleteAttachment", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("DeleteAttachmentResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public DeleteAttachmentResponseType DeleteAttachment([System.Xml.Serialization.XmlElementAttribute("DeleteAttachment", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] DeleteAttachmentType DeleteAttachment1) {
            object[] results = this.Invoke("DeleteAttachment", new object[] {
                        DeleteAttachment1});
            return ((DeleteAttachmentResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/GetAttachment", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetAttachmentResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public GetAttachmentResponseType GetAttachment([System.Xml.Serialization.XmlElementAttribute("GetAttachment", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] GetAttachmentType GetAttachment1) {
            object[] results = this.Invoke("GetAttachment", new object[] {
                        GetAttachment1});
            return ((GetAttachmentResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/ConvertId", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("ConvertIdResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public ConvertIdResponseType ConvertId([System.Xml.Serialization.XmlElementAttribute("ConvertId", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] ConvertIdType ConvertId1) {
            object[] results = this.Invoke("ConvertId", new object[] {
                        ConvertId1});
            return ((ConvertIdResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/GetFolder", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetFolderResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public GetFolderResponseType GetFolder([System.Xml.Serialization.XmlElementAttribute("GetFolder", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] GetFolderType GetFolder1) {
            object[] results = this.Invoke("GetFolder", new object[] {
                        GetFolder1});
            return ((GetFolderResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/FindFolder", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("FindFolderResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public FindFolderResponseType FindFolder([System.Xml.Serialization.XmlElementAttribute("FindFolder", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] FindFolderType FindFolder1) {
            object[] results = this.Invoke("FindFolder", new object[] {
                        FindFolder1});
            return ((FindFolderResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/Subscribe", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("SubscribeResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public SubscribeResponseType Subscribe([System.Xml.Serialization.XmlElementAttribute("Subscribe", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] SubscribeType Subscribe1) {
            object[] results = this.Invoke("Subscribe", new object[] {
                        Subscribe1});
            return ((SubscribeResponseType)(results[0]));
        }

        [System.Web.Services.Protocols.SoapHeaderAttribute("ExchangeImpersonation")]
        [System.Web.Services.Protocols.SoapHeaderAttribute("RequestServerVersionValue")]
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://schemas.microsoft.com/exchange/services/2006/messages/GetUserAvailability", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Bare)]
        [return: System.Xml.Serialization.XmlElementAttribute("GetUserAvailabilityResponse", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
        public GetUserAvailabilityResponseType GetUserAvailability([System.Xml.Serialization.XmlElementAttribute("GetUserAvailabilityRequest", Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")] GetUserAvailabilityRequestType GetUserAvailabilityRequest) {
            object[] results = this.Invoke("GetUserAvailability", new object[] {
                        GetUserAvailabilityRequest});
            return ((GetUserAvailabilityResponseType)(results[0]));
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.Xml.Serialization.XmlRootAttribute("ExchangeImpersonation", Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExchangeImpersonationType : System.Web.Services.Protocols.SoapHeader {

        private ConnectingSIDType connectingSIDField;

        public ConnectingSIDType ConnectingSID {
            get {
                return this.connectingSIDField;
            }
            set {
                this.connectingSIDField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ConnectingSIDType {

        private string primarySmtpAddressField;

        public string PrimarySmtpAddress {
            get {
                return this.primarySmtpAddressField;
            }
            set {
                this.primarySmtpAddressField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RequestServerVersion : System.Web.Services.Protocols.SoapHeader {

        private ExchangeVersionType versionField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ExchangeVersionType Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
}
