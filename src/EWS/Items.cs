namespace EWS.EWS {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;
    using System.Collections.Generic;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ItemType : _ItemTypeProps {
        private ItemIdType itemIdField;

        private string itemClassField;

        private string subjectField;

        private SensitivityChoicesType sensitivityField;

        private bool sensitivityFieldSpecified;

        private BodyType bodyField;

        private string reminderMinutesBeforeStartField;

        private ExtendedPropertyType[] extendedPropertyField;

        /// <summary>
        /// FILETIME zero, 1601-01-01 UTC: what a date-time property reads as when the item lacks it.
        /// </summary>
        public static readonly System.DateTime ZeroFILETIME = System.DateTime.FromFileTimeUtc(0);

        /// <summary>
        /// Property changes made through SetBinaryProperty, sent by UpdateItem.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public List<SetItemFieldType> changes = new List<SetItemFieldType>();

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public _ItemIdTypeProps _ItemId {
            get {
                return this.itemIdField;
            }
        }

        /// <summary>
        /// The value of the extended property as the wire carries it (base64 for binary), null when absent.
        /// </summary>
        public object GetExtendedPropertyValue(PathToExtendedFieldType path) {
            ExtendedPropertyType property = this.FindExtendedProperty(path);
            return property == null ? null : property.Value;
        }

        public void GetLongProperty(PathToExtendedFieldType path, out int value) {
            string s = (string)this.GetExtendedPropertyValue(path);
            value = s == null ? 0 : System.Xml.XmlConvert.ToInt32(s);
        }

        public void GetDateTimeProperty(PathToExtendedFieldType path, out System.DateTime value) {
            string s = (string)this.GetExtendedPropertyValue(path);
            value = s == null ? ZeroFILETIME : System.Xml.XmlConvert.ToDateTime(s, System.Xml.XmlDateTimeSerializationMode.Utc);
        }

        public void GetBooleanProperty(PathToExtendedFieldType path, out bool value) {
            string s = (string)this.GetExtendedPropertyValue(path);
            value = s != null && System.Xml.XmlConvert.ToBoolean(s);
        }

        public void GetBinaryProperty(PathToExtendedFieldType path, out uint byteCount, out byte[] value) {
            string s = (string)this.GetExtendedPropertyValue(path);
            value = s == null ? null : System.Convert.FromBase64String(s);
            byteCount = value == null ? 0 : (uint)value.Length;
        }

        /// <summary>
        /// Sets or replaces the property and records the change, carried by an item of this item's own kind.
        /// </summary>
        public void SetBinaryProperty(PathToExtendedFieldType path, uint byteCount, byte[] value) {
            ExtendedPropertyType property = this.FindExtendedProperty(path);
            if (property == null) {
                property = new ExtendedPropertyType();
                property.ExtendedFieldURI = path;
                List<ExtendedPropertyType> properties = new List<ExtendedPropertyType>();
                if (this.extendedPropertyField != null) {
                    properties.AddRange(this.extendedPropertyField);
                }
                properties.Add(property);
                this.extendedPropertyField = properties.ToArray();
            }
            property.Value = System.Convert.ToBase64String(value, 0, (int)byteCount);

            ItemType changed = (ItemType)System.Activator.CreateInstance(this.GetType());
            ExtendedPropertyType changedProperty = new ExtendedPropertyType();
            changedProperty.ExtendedFieldURI = path;
            changedProperty.Value = property.Value;
            changed.ExtendedProperty = new ExtendedPropertyType[] { changedProperty };
            SetItemFieldType change = new SetItemFieldType();
            change.Item = path;
            change.Item1 = changed;
            this.changes.Add(change);
        }

        private ExtendedPropertyType FindExtendedProperty(PathToExtendedFieldType path) {
            if (this.extendedPropertyField != null) {
                foreach (ExtendedPropertyType property in this.extendedPropertyField) {
                    if (property.ExtendedFieldURI != null && property.ExtendedFieldURI.IsSameProperty(path)) {
                        return property;
                    }
                }
            }
            return null;
        }

        public ItemIdType ItemId {
            get {
                return this.itemIdField;
            }
            set {
                this.itemIdField = value;
            }
        }

        public string ItemClass {
            get {
                return this.itemClassField;
            }
            set {
                this.itemClassField = value;
            }
        }

        public string Subject {
            get {
                return this.subjectField;
            }
            set {
                this.subjectField = value;
            }
        }

        public SensitivityChoicesType Sensitivity {
            get {
                return this.sensitivityField;
            }
            set {
                this.sensitivityField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool SensitivitySpecified {
            get {
                return this.sensitivityFieldSpecified;
            }
            set {
                this.sensitivityFieldSpecified = value;
            }
        }

        public BodyType Body {
            get {
                return this.bodyField;
            }
            set {
                this.bodyField = value;
            }
        }

        public string ReminderMinutesBeforeStart {
            get {
                return this.reminderMinutesBeforeStartField;
            }
            set {
                this.reminderMinutesBeforeStartField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("ExtendedProperty")]
        public ExtendedPropertyType[] ExtendedProperty {
            get {
                return this.extendedPropertyField;
            }
            set {
                this.extendedPropertyField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ExtendedPropertyType {
        private PathToExtendedFieldType extendedFieldURIField;

        private string valueField;

        public PathToExtendedFieldType ExtendedFieldURI {
            get {
                return this.extendedFieldURIField;
            }
            set {
                this.extendedFieldURIField = value;
            }
        }

        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BodyType {
        private BodyTypeType bodyType1Field;

        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute("BodyType")]
        public BodyTypeType BodyType1 {
            get {
                return this.bodyType1Field;
            }
            set {
                this.bodyType1Field = value;
            }
        }

        [System.Xml.Serialization.XmlTextAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SingleRecipientType {
        private EmailAddressType itemField;

        [System.Xml.Serialization.XmlElementAttribute("Mailbox")]
        public EmailAddressType Item {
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
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MessageType : ItemType {
        private EmailAddressType[] toRecipientsField;

        private SingleRecipientType fromField;

        private SingleRecipientType receivedByField;

        [System.Xml.Serialization.XmlArrayItemAttribute("Mailbox", IsNullable=false)]
        public EmailAddressType[] ToRecipients {
            get {
                return this.toRecipientsField;
            }
            set {
                this.toRecipientsField = value;
            }
        }

        public SingleRecipientType From {
            get {
                return this.fromField;
            }
            set {
                this.fromField = value;
            }
        }

        public SingleRecipientType ReceivedBy {
            get {
                return this.receivedByField;
            }
            set {
                this.receivedByField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MeetingMessageType : MessageType, _MeetingMessageProps {
        private ItemIdType associatedCalendarItemIdField;

        private bool hasBeenProcessedField;

        private bool hasBeenProcessedFieldSpecified;

        /// <summary>
        /// All properties, and the extended properties that a calendar item is built from.
        /// </summary>
        public static ItemResponseShapeType responseShape = new ItemResponseShapeType(
            DefaultShapeNamesType.AllProperties,
            new BasePathToElementType[] {
                MapiProp.PR_MEETING_ITEM_GOID,
                MapiProp.PR_START_DATETIME,
                MapiProp.PR_END_DATETIME,
                MapiProp.PR_ISALLDAY,
                MapiProp.PR_LOCATION,
                MapiProp.PR_RECURRENCE_TZSTRING
            });

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public CalendarItemType associatedCalendarItem;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public CalendarItemType associatedRecurringMasterItem;

        /// <summary>
        /// The accept, tentative or decline response to this message, null for any other response type.
        /// </summary>
        public ResponseObjectType CreateResponse(ResponseTypeType responseType, string body) {
            ResponseObjectType response;
            switch (responseType) {
                case ResponseTypeType.Accept:
                    response = new AcceptItemType();
                    break;
                case ResponseTypeType.Tentative:
                    response = new TentativelyAcceptItemType();
                    break;
                case ResponseTypeType.Decline:
                    response = new DeclineItemType();
                    break;
                default:
                    return null;
            }
            response.ReferenceItemId = this.ItemId;
            if (body != null && body.Length > 0) {
                response.SetBody(BodyTypeType.Text, body);
            }
            return response;
        }

        public ItemIdType AssociatedCalendarItemId {
            get {
                return this.associatedCalendarItemIdField;
            }
            set {
                this.associatedCalendarItemIdField = value;
            }
        }

        public bool HasBeenProcessed {
            get {
                return this.hasBeenProcessedField;
            }
            set {
                this.hasBeenProcessedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HasBeenProcessedSpecified {
            get {
                return this.hasBeenProcessedFieldSpecified;
            }
            set {
                this.hasBeenProcessedFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MeetingRequestMessageType : MeetingMessageType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MeetingResponseMessageType : MeetingMessageType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MeetingCancellationMessageType : MeetingMessageType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ResponseObjectType : MessageType {
        private ItemIdType referenceItemIdField;

        public void SetBody(BodyTypeType bodyType, string body) {
            this.Body = new BodyType();
            this.Body.BodyType1 = bodyType;
            this.Body.Value = body;
        }

        public ItemIdType ReferenceItemId {
            get {
                return this.referenceItemIdField;
            }
            set {
                this.referenceItemIdField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AcceptItemType : ResponseObjectType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TentativelyAcceptItemType : ResponseObjectType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DeclineItemType : ResponseObjectType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ForwardItemType : ResponseObjectType {
        public void SetSubject(string subject) {
            this.Subject = subject;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CalendarItemType : ItemType, _CalendarItemProps {
        private System.DateTime startField;

        private bool startFieldSpecified;

        private System.DateTime endField;

        private bool endFieldSpecified;

        private bool isAllDayEventField;

        private bool isAllDayEventFieldSpecified;

        private LegacyFreeBusyType legacyFreeBusyStatusField;

        private bool legacyFreeBusyStatusFieldSpecified;

        private string locationField;

        private bool isResponseRequestedField;

        private bool isResponseRequestedFieldSpecified;

        private SingleRecipientType organizerField;

        private AttendeeType[] requiredAttendeesField;

        private AttendeeType[] optionalAttendeesField;

        private AttendeeType[] resourcesField;

        private string timeZoneField;

        private OccurrenceInfoType[] modifiedOccurrencesField;

        private DeletedOccurrenceInfoType[] deletedOccurrencesField;

        /// <summary>
        /// All properties, and the meeting GOID that occurrences are matched by.
        /// </summary>
        public static ItemResponseShapeType responseShape = new ItemResponseShapeType(
            DefaultShapeNamesType.AllProperties,
            new BasePathToElementType[] { MapiProp.PR_MEETING_ITEM_GOID });

        public System.DateTime Start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool StartSpecified {
            get {
                return this.startFieldSpecified;
            }
            set {
                this.startFieldSpecified = value;
            }
        }

        public System.DateTime End {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndSpecified {
            get {
                return this.endFieldSpecified;
            }
            set {
                this.endFieldSpecified = value;
            }
        }

        public bool IsAllDayEvent {
            get {
                return this.isAllDayEventField;
            }
            set {
                this.isAllDayEventField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsAllDayEventSpecified {
            get {
                return this.isAllDayEventFieldSpecified;
            }
            set {
                this.isAllDayEventFieldSpecified = value;
            }
        }

        public LegacyFreeBusyType LegacyFreeBusyStatus {
            get {
                return this.legacyFreeBusyStatusField;
            }
            set {
                this.legacyFreeBusyStatusField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LegacyFreeBusyStatusSpecified {
            get {
                return this.legacyFreeBusyStatusFieldSpecified;
            }
            set {
                this.legacyFreeBusyStatusFieldSpecified = value;
            }
        }

        public string Location {
            get {
                return this.locationField;
            }
            set {
                this.locationField = value;
            }
        }

        public bool IsResponseRequested {
            get {
                return this.isResponseRequestedField;
            }
            set {
                this.isResponseRequestedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsResponseRequestedSpecified {
            get {
                return this.isResponseRequestedFieldSpecified;
            }
            set {
                this.isResponseRequestedFieldSpecified = value;
            }
        }

        public SingleRecipientType Organizer {
            get {
                return this.organizerField;
            }
            set {
                this.organizerField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Attendee", IsNullable=false)]
        public AttendeeType[] RequiredAttendees {
            get {
                return this.requiredAttendeesField;
            }
            set {
                this.requiredAttendeesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Attendee", IsNullable=false)]
        public AttendeeType[] OptionalAttendees {
            get {
                return this.optionalAttendeesField;
            }
            set {
                this.optionalAttendeesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Attendee", IsNullable=false)]
        public AttendeeType[] Resources {
            get {
                return this.resourcesField;
            }
            set {
                this.resourcesField = value;
            }
        }

        public string TimeZone {
            get {
                return this.timeZoneField;
            }
            set {
                this.timeZoneField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("Occurrence", IsNullable=false)]
        public OccurrenceInfoType[] ModifiedOccurrences {
            get {
                return this.modifiedOccurrencesField;
            }
            set {
                this.modifiedOccurrencesField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("DeletedOccurrence", IsNullable=false)]
        public DeletedOccurrenceInfoType[] DeletedOccurrences {
            get {
                return this.deletedOccurrencesField;
            }
            set {
                this.deletedOccurrencesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class OccurrenceInfoType {
        private ItemIdType itemIdField;

        private System.DateTime startField;

        private System.DateTime endField;

        private System.DateTime originalStartField;

        public ItemIdType ItemId {
            get {
                return this.itemIdField;
            }
            set {
                this.itemIdField = value;
            }
        }

        public System.DateTime Start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }

        public System.DateTime End {
            get {
                return this.endField;
            }
            set {
                this.endField = value;
            }
        }

        public System.DateTime OriginalStart {
            get {
                return this.originalStartField;
            }
            set {
                this.originalStartField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DeletedOccurrenceInfoType {
        private System.DateTime startField;

        public System.DateTime Start {
            get {
                return this.startField;
            }
            set {
                this.startField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ArrayOfRealItemsType : _ItemTypePropsArray {
        private ItemType[] itemsField;

        public int Length() {
            return this.itemsField == null ? 0 : this.itemsField.Length;
        }

        public _ItemTypeProps Get(int i) {
            return this.itemsField[i];
        }

        [System.Xml.Serialization.XmlElementAttribute("Item", typeof(ItemType))]
        [System.Xml.Serialization.XmlElementAttribute("Message", typeof(MessageType))]
        [System.Xml.Serialization.XmlElementAttribute("CalendarItem", typeof(CalendarItemType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingMessage", typeof(MeetingMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingRequest", typeof(MeetingRequestMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingResponse", typeof(MeetingResponseMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingCancellation", typeof(MeetingCancellationMessageType))]
        public ItemType[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class NonEmptyArrayOfAllItemsType {
        private ItemType[] itemsField;

        public static implicit operator NonEmptyArrayOfAllItemsType(ItemType item) {
            NonEmptyArrayOfAllItemsType items = new NonEmptyArrayOfAllItemsType();
            items.Items = new ItemType[] { item };
            return items;
        }

        [System.Xml.Serialization.XmlElementAttribute("Item", typeof(ItemType))]
        [System.Xml.Serialization.XmlElementAttribute("Message", typeof(MessageType))]
        [System.Xml.Serialization.XmlElementAttribute("CalendarItem", typeof(CalendarItemType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingMessage", typeof(MeetingMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingRequest", typeof(MeetingRequestMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingResponse", typeof(MeetingResponseMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingCancellation", typeof(MeetingCancellationMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("AcceptItem", typeof(AcceptItemType))]
        [System.Xml.Serialization.XmlElementAttribute("TentativelyAcceptItem", typeof(TentativelyAcceptItemType))]
        [System.Xml.Serialization.XmlElementAttribute("DeclineItem", typeof(DeclineItemType))]
        [System.Xml.Serialization.XmlElementAttribute("ForwardItem", typeof(ForwardItemType))]
        public ItemType[] Items {
            get {
                return this.itemsField;
            }
            set {
                this.itemsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ItemChangeType {
        private ItemIdType itemIdField;

        private SetItemFieldType[] updatesField;

        public static implicit operator ItemChangeType(ItemType item) {
            ItemChangeType change = new ItemChangeType();
            change.ItemId = item.ItemId;
            change.Updates = item.changes.ToArray();
            return change;
        }

        public ItemIdType ItemId {
            get {
                return this.itemIdField;
            }
            set {
                this.itemIdField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("SetItemField", IsNullable=false)]
        public SetItemFieldType[] Updates {
            get {
                return this.updatesField;
            }
            set {
                this.updatesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SetItemFieldType {
        private BasePathToElementType itemField;

        private ItemType item1Field;

        [System.Xml.Serialization.XmlElementAttribute("FieldURI", typeof(PathToUnindexedFieldType))]
        [System.Xml.Serialization.XmlElementAttribute("ExtendedFieldURI", typeof(PathToExtendedFieldType))]
        public BasePathToElementType Item {
            get {
                return this.itemField;
            }
            set {
                this.itemField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute("Item", typeof(ItemType))]
        [System.Xml.Serialization.XmlElementAttribute("Message", typeof(MessageType))]
        [System.Xml.Serialization.XmlElementAttribute("CalendarItem", typeof(CalendarItemType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingMessage", typeof(MeetingMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingRequest", typeof(MeetingRequestMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingResponse", typeof(MeetingResponseMessageType))]
        [System.Xml.Serialization.XmlElementAttribute("MeetingCancellation", typeof(MeetingCancellationMessageType))]
        public ItemType Item1 {
            get {
                return this.item1Field;
            }
            set {
                this.item1Field = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AttachmentType {
        private RequestAttachmentIdType attachmentIdField;

        private string nameField;

        public RequestAttachmentIdType AttachmentId {
            get {
                return this.attachmentIdField;
            }
            set {
                this.attachmentIdField = value;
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
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FileAttachmentType : AttachmentType {
        private byte[] contentField;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        public byte[] Content {
            get {
                return this.contentField;
            }
            set {
                this.contentField = value;
            }
        }
    }
}
