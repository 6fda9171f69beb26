namespace EWS.EWS {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BaseRequestType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ResolveNamesType : BaseRequestType {

        private string unresolvedEntryField;

        private bool returnFullContactDataField;

        private ResolveNamesSearchScopeType searchScopeField;

        public ResolveNamesType() {
            this.searchScopeField = ResolveNamesSearchScopeType.ActiveDirectoryContacts;
        }

        public string UnresolvedEntry {
            get {
                return this.unresolvedEntryField;
            }
            set {
                this.unresolvedEntryField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool ReturnFullContactData {
            get {
                return this.returnFullContactDataField;
            }
            set {
                this.returnFullContactDataField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        [System.ComponentModel.DefaultValueAttribute(ResolveNamesSearchScopeType.ActiveDirectoryContacts)]
        public ResolveNamesSearchScopeType SearchScope {
            get {
                return this.searchScopeField;
            }
            set {
                this.searchScopeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExpandDLType : BaseRequestType {

        private EmailAddressType mailboxField;

        public EmailAddressType Mailbox {
            get {
                return this.mailboxField;
            }
            set {
                this.mailboxField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum ItemQueryTraversalType {
        Shallow,
        SoftDeleted,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FindItemType : BaseRequestType {

        private ItemResponseShapeType itemShapeField;

        private BasePagingType itemField;

        private RestrictionType restrictionField;

        private BaseFolderIdType[] parentFolderIdsField;

        private ItemQueryTraversalType traversalField;

        public FindItemType() {
        }

        public FindItemType(ItemResponseShapeType shape, RestrictionType restriction, BaseFolderIdType[] folders) {
            this.itemShapeField = shape;
            this.restrictionField = restriction;
            this.parentFolderIdsField = folders;
            this.traversalField = ItemQueryTraversalType.Shallow;
        }

        public FindItemType(BasePagingType view, ItemResponseShapeType shape, RestrictionType restriction, BaseFolderIdType[] folders)
            : this(shape, restriction, folders) {
            this.itemField = view;
        }

        public ItemResponseShapeType ItemShape {
            get {
                return this.itemShapeField;
            }
            set {
                this.itemShapeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("CalendarView", typeof(CalendarViewType))]
        [System.Xml.Serialization.XmlElementAttribute("IndexedPageItemView", typeof(IndexedPageViewType))]
        public BasePagingType Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        public RestrictionType Restriction {
            get {
                return this.restrictionField;
            }
            set {
                this.restrictionField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("DistinguishedFolderId", typeof(DistinguishedFolderIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FolderId", typeof(FolderIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public BaseFolderIdType[] ParentFolderIds {
            get {
                return this.parentFolderIdsField;
            }
            set {
                this.parentFolderIdsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ItemQueryTraversalType Traversal {
            get {
                return this.traversalField;
            }
            set {
                this.traversalField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum FolderQueryTraversalType {
        Shallow,
        Deep,
        SoftDeleted,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FindFolderType : BaseRequestType {

        private FolderResponseShapeType folderShapeField;

        private RestrictionType restrictionField;

        private BaseFolderIdType[] parentFolderIdsField;

        private FolderQueryTraversalType traversalField;

        public FindFolderType() {
        }

        public FindFolderType(FolderResponseShapeType shape, RestrictionType restriction, BaseFolderIdType[] folders) {
            this.folderShapeField = shape;
            this.restrictionField = restriction;
            this.parentFolderIdsField = folders;
            this.traversalField = FolderQueryTraversalType.Shallow;
        }

        public FolderResponseShapeType FolderShape {
            get {
                return this.folderShapeField;
            }
            set {
                this.folderShapeField = value;
            }
        }

        public RestrictionType Restriction {
            get {
                return this.restrictionField;
            }
            set {
                this.restrictionField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("DistinguishedFolderId", typeof(DistinguishedFolderIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FolderId", typeof(FolderIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public BaseFolderIdType[] ParentFolderIds {
            get {
                return this.parentFolderIdsField;
            }
            set {
                this.parentFolderIdsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public FolderQueryTraversalType Traversal {
            get {
                return this.traversalField;
            }
            set {
                this.traversalField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GetFolderType : BaseRequestType {

        private FolderResponseShapeType folderShapeField;

        private BaseFolderIdType[] folderIdsField;

        public FolderResponseShapeType FolderShape {
            get {
                return this.folderShapeField;
            }
            set {
                this.folderShapeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("DistinguishedFolderId", typeof(DistinguishedFolderIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FolderId", typeof(FolderIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public BaseFolderIdType[] FolderIds {
            get {
                return this.folderIdsField;
            }
            set {
                this.folderIdsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GetItemType : BaseRequestType {

        private ItemResponseShapeType itemShapeField;

        private BaseItemIdType[] itemIdsField;

        public ItemResponseShapeType ItemShape {
            get {
                return this.itemShapeField;
            }
            set {
                this.itemShapeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("ItemId", typeof(ItemIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RecurringMasterItemId", typeof(RecurringMasterItemIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public BaseItemIdType[] ItemIds {
            get {
                return this.itemIdsField;
            }
            set {
                this.itemIdsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CreateItemType : BaseRequestType {

        private TargetFolderIdType savedItemFolderIdField;

        private NonEmptyArrayOfAllItemsType itemsField;

        private MessageDispositionType messageDispositionField;

        private bool messageDispositionFieldSpecified;

        private CalendarItemCreateOrDeleteOperationType sendMeetingInvitationsField;

        private bool sendMeetingInvitationsFieldSpecified;

        public TargetFolderIdType SavedItemFolderId {
            get {
                return this.savedItemFolderIdField;
            }
            set {
                this.savedItemFolderIdField = value;
            }
        }

        public NonEmptyArrayOfAllItemsType Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MessageDispositionType MessageDisposition {
            get {
                return this.messageDispositionField;
            }
            set {
                this.messageDispositionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MessageDispositionSpecified {
            get {
                return this.messageDispositionFieldSpecified;
            }
            set {
                this.messageDispositionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CalendarItemCreateOrDeleteOperationType SendMeetingInvitations {
            get {
                return this.sendMeetingInvitationsField;
            }
            set {
                this.sendMeetingInvitationsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SendMeetingInvitationsSpecified {
            get {
                return this.sendMeetingInvitationsFieldSpecified;
            }
            set {
                this.sendMeetingInvitationsFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum ConflictResolutionType {
        NeverOverwrite,
        AutoResolve,
        AlwaysOverwrite,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class UpdateItemType : BaseRequestType {

        private ItemChangeType[] itemChangesField;

        private ConflictResolutionType conflictResolutionField;

        private MessageDispositionType messageDispositionField;

        private bool messageDispositionFieldSpecified;

        private CalendarItemUpdateOperationType sendMeetingInvitationsOrCancellationsField;

        private bool sendMeetingInvitationsOrCancellationsFieldSpecified;

        [System.Xml.Serialization.XmlArrayItemAttribute("ItemChange", Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public ItemChangeType[] ItemChanges {
            get {
                return this.itemChangesField;
            }
            set {
                this.itemChangesField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ConflictResolutionType ConflictResolution {
            get {
                return this.conflictResolutionField;
            }
            set {
                this.conflictResolutionField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MessageDispositionType MessageDisposition {
            get {
                return this.messageDispositionField;
            }
            set {
                this.messageDispositionField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MessageDispositionSpecified {
            get {
                return this.messageDispositionFieldSpecified;
            }
            set {
                this.messageDispositionFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CalendarItemUpdateOperationType SendMeetingInvitationsOrCancellations {
            get {
                return this.sendMeetingInvitationsOrCancellationsField;
            }
            set {
                this.sendMeetingInvitationsOrCancellationsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SendMeetingInvitationsOrCancellationsSpecified {
            get {
                return this.sendMeetingInvitationsOrCancellationsFieldSpecified;
            }
            set {
                this.sendMeetingInvitationsOrCancellationsFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DeleteItemType : BaseRequestType {

        private BaseItemIdType[] itemIdsField;

        private DisposalType deleteTypeField;

        private CalendarItemCreateOrDeleteOperationType sendMeetingCancellationsField;

        private bool sendMeetingCancellationsFieldSpecified;

        [System.Xml.Serialization.XmlArrayItemAttribute("ItemId", typeof(ItemIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("RecurringMasterItemId", typeof(RecurringMasterItemIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public BaseItemIdType[] ItemIds {
            get {
                return this.itemIdsField;
            }
            set {
                this.itemIdsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DisposalType DeleteType {
            get {
                return this.deleteTypeField;
            }
            set {
                this.deleteTypeField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public CalendarItemCreateOrDeleteOperationType SendMeetingCancellations {
            get {
                return this.sendMeetingCancellationsField;
            }
            set {
                this.sendMeetingCancellationsField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SendMeetingCancellationsSpecified {
            get {
                return this.sendMeetingCancellationsFieldSpecified;
            }
            set {
                this.sendMeetingCancellationsFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CreateAttachmentType : BaseRequestType {

        private ItemIdType parentItemIdField;

        private AttachmentType[] attachmentsField;

        public ItemIdType ParentItemId {
            get {
                return this.parentItemIdField;
            }
            set {
                this.parentItemIdField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("FileAttachment", typeof(FileAttachmentType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public AttachmentType[] Attachments {
            get {
                return this.attachmentsField;
            }
            set {
                this.attachmentsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DeleteAttachmentType : BaseRequestType {

        private RequestAttachmentIdType[] attachmentIdsField;

        [System.Xml.Serialization.XmlArrayItemAttribute("AttachmentId", Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public RequestAttachmentIdType[] AttachmentIds {
            get {
                return this.attachmentIdsField;
            }
            set {
                this.attachmentIdsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GetAttachmentType : BaseRequestType {

        private RequestAttachmentIdType[] attachmentIdsField;

        [System.Xml.Serialization.XmlArrayItemAttribute("AttachmentId", Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public RequestAttachmentIdType[] AttachmentIds {
            get {
                return this.attachmentIdsField;
            }
            set {
                this.attachmentIdsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ConvertIdType : BaseRequestType {

        private AlternateIdBaseType[] sourceIdsField;

        private IdFormatType destinationFormatField;

        [System.Xml.Serialization.XmlArrayItemAttribute("AlternateId", typeof(AlternateIdType), Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public AlternateIdBaseType[] SourceIds {
            get {
                return this.sourceIdsField;
            }
            set {
                this.sourceIdsField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IdFormatType DestinationFormat {
            get {
                return this.destinationFormatField;
            }
            set {
                this.destinationFormatField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    public enum NotificationEventTypeType {
        CopiedEvent,
        CreatedEvent,
        DeletedEvent,
        ModifiedEvent,
        MovedEvent,
        NewMailEvent,
    }

    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PushSubscriptionRequestType))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BaseSubscriptionRequestType {

        private BaseFolderIdType[] folderIdsField;

        private NotificationEventTypeType[] eventTypesField;

        private string watermarkField;

        [System.Xml.Serialization.XmlArrayItemAttribute("DistinguishedFolderId", typeof(DistinguishedFolderIdType), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("FolderId", typeof(FolderIdType), IsNullable=false)]
        public BaseFolderIdType[] FolderIds {
            get {
                return this.folderIdsField;
            }
            set {
                this.folderIdsField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("EventType", IsNullable=false)]
        public NotificationEventTypeType[] EventTypes {
            get {
                return this.eventTypesField;
            }
            set {
                this.eventTypesField = value;
            }
        }

        public string Watermark {
            get {
                return this.watermarkField;
            }
            set {
                this.watermarkField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PushSubscriptionRequestType : BaseSubscriptionRequestType {

        private int statusFrequencyField;

        private string uRLField;

        public PushSubscriptionRequestType() {
        }

        public PushSubscriptionRequestType(int statusFrequency, string url, string watermark, BaseFolderIdType[] folders) {
            this.FolderIds = folders;
            this.EventTypes = new NotificationEventTypeType[] {
                NotificationEventTypeType.CopiedEvent,
                NotificationEventTypeType.CreatedEvent,
                NotificationEventTypeType.DeletedEvent,
                NotificationEventTypeType.ModifiedEvent,
                NotificationEventTypeType.MovedEvent,
                NotificationEventTypeType.NewMailEvent
            };
            // The schema takes no empty watermark: none starts a new subscription
            if (watermark != null && watermark.Length > 0) {
                this.Watermark = watermark;
            }
            this.statusFrequencyField = statusFrequency;
            this.uRLField = url;
        }

        public int StatusFrequency {
            get {
                return this.statusFrequencyField;
            }
            set {
                this.statusFrequencyField = value;
            }
        }

        public string URL {
            get {
                return this.uRLField;
            }
            set {
                this.uRLField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SubscribeType : BaseRequestType {

        private BaseSubscriptionRequestType itemField;

        public static explicit operator SubscribeType(BaseSubscriptionRequestType request) {
            SubscribeType subscribe = new SubscribeType();
            subscribe.itemField = request;
            return subscribe;
        }

        [System.Xml.Serialization.XmlElementAttribute("PushSubscriptionRequest", typeof(PushSubscriptionRequestType))]
        public BaseSubscriptionRequestType Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/messages")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class GetUserAvailabilityRequestType : BaseRequestType {

        private SerializableTimeZone timeZoneField;

        private MailboxData[] mailboxDataArrayField;

        private FreeBusyViewOptionsType freeBusyViewOptionsField;

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
        public SerializableTimeZone TimeZone {
            get {
                return this.timeZoneField;
            }
            set {
                this.timeZoneField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types", IsNullable=false)]
        public MailboxData[] MailboxDataArray {
            get {
                return this.mailboxDataArrayField;
            }
            set {
                this.mailboxDataArrayField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
        public FreeBusyViewOptionsType FreeBusyViewOptions {
            get {
                return this.freeBusyViewOptionsField;
            }
            set {
                this.freeBusyViewOptionsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SerializableTimeZone {

        private int biasField;

        private SerializableTimeZoneTime standardTimeField;

        private SerializableTimeZoneTime daylightTimeField;

        public int Bias {
            get {
                return this.biasField;
            }
            set {
                this.biasField = value;
            }
        }

        public SerializableTimeZoneTime StandardTime {
            get {
                return this.standardTimeField;
            }
            set {
                this.standardTimeField = value;
            }
        }

        public SerializableTimeZoneTime DaylightTime {
            get {
                return this.daylightTimeField;
            }
            set {
                this.daylightTimeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SerializableTimeZoneTime {

        private int biasField;

        private string timeField;

        private short dayOrderField;

        private short monthField;

        private string dayOfWeekField;

        public int Bias {
            get {
                return this.biasField;
            }
            set {
                this.biasField = value;
            }
        }

        public string Time {
            get {
                return this.timeField;
            }
            set {
                this.timeField = value;
            }
        }

        public short DayOrder {
            get {
                return this.dayOrderField;
            }
            set {
                this.dayOrderField = value;
            }
        }

        public short Month {
            get {
                return this.monthField;
            }
            set {
                this.monthField = value;
            }
        }

        public string DayOfWeek {
            get {
                return this.dayOfWeekField;
            }
            set {
                this.dayOfWeekField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MailboxData {

        private EmailAddress emailField;

        private MeetingAttendeeType attendeeTypeField;

        public EmailAddress Email {
            get {
                return this.emailField;
            }
            set {
                this.emailField = value;
            }
        }

        public MeetingAttendeeType AttendeeType {
            get {
                return this.attendeeTypeField;
            }
            set {
                this.attendeeTypeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class EmailAddress {

        private string addressField;

        private string routingTypeField;

        public string Address {
            get {
                return this.addressField;
            }
            set {
                this.addressField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FreeBusyViewOptionsType {

        private Duration timeWindowField;

        private int mergedFreeBusyIntervalInMinutesField;

        private bool mergedFreeBusyIntervalInMinutesFieldSpecified;

        private FreeBusyViewType requestedViewField;

        private bool requestedViewFieldSpecified;

        public Duration TimeWindow {
            get {
                return this.timeWindowField;
            }
            set {
                this.timeWindowField = value;
            }
        }

        public int MergedFreeBusyIntervalInMinutes {
            get {
                return this.mergedFreeBusyIntervalInMinutesField;
            }
            set {
                this.mergedFreeBusyIntervalInMinutesField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MergedFreeBusyIntervalInMinutesSpecified {
            get {
                return this.mergedFreeBusyIntervalInMinutesFieldSpecified;
            }
            set {
                this.mergedFreeBusyIntervalInMinutesFieldSpecified = value;
            }
        }

        public FreeBusyViewType RequestedView {
            get {
                return this.requestedViewField;
            }
            set {
                this.requestedViewField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestedViewSpecified {
            get {
                return this.requestedViewFieldSpecified;
            }
            set {
                this.requestedViewFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Duration {

        private System.DateTime startTimeField;

        private System.DateTime endTimeField;

        public System.DateTime StartTime {
            get {
                return this.startTimeField;
            }
            set {
                this.startTimeField = value;
            }
        }

        public System.DateTime EndTime {
            get {
                return this.endTimeField;
            }
            set {
                this.endTimeField = value;
            }
        }
    }
}
