namespace EWS.EWS {
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BasePathToElementType {
        public static implicit operator BasePathToElementType(UnindexedFieldURIType fieldURI) {
            PathToUnindexedFieldType path = new PathToUnindexedFieldType();
            path.FieldURI = fieldURI;
            return path;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PathToUnindexedFieldType : BasePathToElementType {
        private UnindexedFieldURIType fieldURIField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public UnindexedFieldURIType FieldURI {
            get {
                return this.fieldURIField;
            }
            set {
                this.fieldURIField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PathToExtendedFieldType : BasePathToElementType {
        private DistinguishedPropertySetType distinguishedPropertySetIdField;

        private bool distinguishedPropertySetIdFieldSpecified;

        private string propertySetIdField;

        private string propertyTagField;

        private string propertyNameField;

        private int propertyIdField;

        private bool propertyIdFieldSpecified;

        private MapiPropertyTypeType propertyTypeField;

        /// <summary>
        /// Same property: same type, and the same tag or the same property set with the same id or name.
        /// </summary>
        internal bool IsSameProperty(PathToExtendedFieldType other) {
            if (this.propertyTypeField != other.propertyTypeField) {
                return false;
            }
            if (this.propertyTagField != null || other.propertyTagField != null) {
                return this.propertyTagField != null && other.propertyTagField != null && Tag(this.propertyTagField) == Tag(other.propertyTagField);
            }
            bool sameSet = this.distinguishedPropertySetIdFieldSpecified ?
                other.distinguishedPropertySetIdFieldSpecified && this.distinguishedPropertySetIdField == other.distinguishedPropertySetIdField :
                this.propertySetIdField != null && other.propertySetIdField != null && new Guid(this.propertySetIdField) == new Guid(other.propertySetIdField);
            if (this.propertyIdFieldSpecified) {
                return sameSet && other.propertyIdFieldSpecified && this.propertyIdField == other.propertyIdField;
            }
            return sameSet && this.propertyNameField != null && this.propertyNameField == other.propertyNameField;
        }

        private static int Tag(string tag) {
            return tag.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ?
                int.Parse(tag.Substring(2), System.Globalization.NumberStyles.HexNumber) : int.Parse(tag);
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public DistinguishedPropertySetType DistinguishedPropertySetId {
            get {
                return this.distinguishedPropertySetIdField;
            }
            set {
                this.distinguishedPropertySetIdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DistinguishedPropertySetIdSpecified {
            get {
                return this.distinguishedPropertySetIdFieldSpecified;
            }
            set {
                this.distinguishedPropertySetIdFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PropertySetId {
            get {
                return this.propertySetIdField;
            }
            set {
                this.propertySetIdField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PropertyTag {
            get {
                return this.propertyTagField;
            }
            set {
                this.propertyTagField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string PropertyName {
            get {
                return this.propertyNameField;
            }
            set {
                this.propertyNameField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int PropertyId {
            get {
                return this.propertyIdField;
            }
            set {
                this.propertyIdField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PropertyIdSpecified {
            get {
                return this.propertyIdFieldSpecified;
            }
            set {
                this.propertyIdFieldSpecified = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public MapiPropertyTypeType PropertyType {
            get {
                return this.propertyTypeField;
            }
            set {
                this.propertyTypeField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ItemResponseShapeType {
        private DefaultShapeNamesType baseShapeField;

        private BasePathToElementType[] additionalPropertiesField;

        public ItemResponseShapeType() {
        }

        public ItemResponseShapeType(DefaultShapeNamesType baseShape, BasePathToElementType[] additionalProperties) {
            this.baseShapeField = baseShape;
            // The schema takes no empty list of properties
            if (additionalProperties != null && additionalProperties.Length > 0) {
                this.additionalPropertiesField = additionalProperties;
            }
        }

        public DefaultShapeNamesType BaseShape {
            get {
                return this.baseShapeField;
            }
            set {
                this.baseShapeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("FieldURI", typeof(PathToUnindexedFieldType), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ExtendedFieldURI", typeof(PathToExtendedFieldType), IsNullable=false)]
        public BasePathToElementType[] AdditionalProperties {
            get {
                return this.additionalPropertiesField;
            }
            set {
                this.additionalPropertiesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FolderResponseShapeType {
        private DefaultShapeNamesType baseShapeField;

        private BasePathToElementType[] additionalPropertiesField;

        public FolderResponseShapeType() {
        }

        public FolderResponseShapeType(DefaultShapeNamesType baseShape, BasePathToElementType[] additionalProperties) {
            this.baseShapeField = baseShape;
            // The schema takes no empty list of properties
            if (additionalProperties != null && additionalProperties.Length > 0) {
                this.additionalPropertiesField = additionalProperties;
            }
        }

        public DefaultShapeNamesType BaseShape {
            get {
                return this.baseShapeField;
            }
            set {
                this.baseShapeField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayItemAttribute("FieldURI", typeof(PathToUnindexedFieldType), IsNullable=false)]
        [System.Xml.Serialization.XmlArrayItemAttribute("ExtendedFieldURI", typeof(PathToExtendedFieldType), IsNullable=false)]
        public BasePathToElementType[] AdditionalProperties {
            get {
                return this.additionalPropertiesField;
            }
            set {
                this.additionalPropertiesField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class BasePagingType {
        private int maxEntriesReturnedField;

        private bool maxEntriesReturnedFieldSpecified;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int MaxEntriesReturned {
            get {
                return this.maxEntriesReturnedField;
            }
            set {
                this.maxEntriesReturnedField = value;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MaxEntriesReturnedSpecified {
            get {
                return this.maxEntriesReturnedFieldSpecified;
            }
            set {
                this.maxEntriesReturnedFieldSpecified = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IndexedPageViewType : BasePagingType {
        private int offsetField;

        private IndexBasePointType basePointField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int Offset {
            get {
                return this.offsetField;
            }
            set {
                this.offsetField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public IndexBasePointType BasePoint {
            get {
                return this.basePointField;
            }
            set {
                this.basePointField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class CalendarViewType : BasePagingType {
        private System.DateTime startDateField;

        private System.DateTime endDateField;

        public CalendarViewType() {
        }

        public CalendarViewType(System.DateTime startDate, System.DateTime endDate) {
            this.startDateField = startDate;
            this.endDateField = endDate;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime StartDate {
            get {
                return this.startDateField;
            }
            set {
                this.startDateField = value;
            }
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public System.DateTime EndDate {
            get {
                return this.endDateField;
            }
            set {
                this.endDateField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class RestrictionType {
        private SearchExpressionType itemField;

        public static implicit operator RestrictionType(SearchExpressionType expression) {
            RestrictionType restriction = new RestrictionType();
            restriction.Item = expression;
            return restriction;
        }

        [System.Xml.Serialization.XmlElementAttribute("And", typeof(AndType))]
        [System.Xml.Serialization.XmlElementAttribute("IsEqualTo", typeof(IsEqualToType))]
        [System.Xml.Serialization.XmlElementAttribute("Or", typeof(OrType))]
        public SearchExpressionType Item {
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
    public abstract class SearchExpressionType {
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class MultipleOperandBooleanExpressionType : SearchExpressionType {
        private SearchExpressionType[] itemsField;

        [System.Xml.Serialization.XmlElementAttribute("And", typeof(AndType))]
        [System.Xml.Serialization.XmlElementAttribute("IsEqualTo", typeof(IsEqualToType))]
        [System.Xml.Serialization.XmlElementAttribute("Or", typeof(OrType))]
        public SearchExpressionType[] Items {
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
    public class AndType : MultipleOperandBooleanExpressionType {
        public AndType() {
        }

        public AndType(params SearchExpressionType[] items) {
            this.Items = items;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class OrType : MultipleOperandBooleanExpressionType {
        public OrType() {
        }

        public OrType(params SearchExpressionType[] items) {
            this.Items = items;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class IsEqualToType : SearchExpressionType {
        private BasePathToElementType itemField;

        private FieldURIOrConstantType fieldURIOrConstantField;

        public IsEqualToType() {
        }

        public IsEqualToType(BasePathToElementType path, string value) {
            this.itemField = path;
            this.fieldURIOrConstantField = new FieldURIOrConstantType();
            this.fieldURIOrConstantField.Constant = new ConstantValueType();
            this.fieldURIOrConstantField.Constant.Value = value;
        }

        public IsEqualToType(BasePathToElementType path, long value)
            : this(path, System.Xml.XmlConvert.ToString(value)) {
        }

        public IsEqualToType(BasePathToElementType path, System.DateTime value)
            : this(path, System.Xml.XmlConvert.ToString(value.Kind == System.DateTimeKind.Local ? value.ToUniversalTime() : value, "yyyy-MM-dd'T'HH:mm:ss'Z'")) {
        }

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

        public FieldURIOrConstantType FieldURIOrConstant {
            get {
                return this.fieldURIOrConstantField;
            }
            set {
                this.fieldURIOrConstantField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FieldURIOrConstantType {
        private ConstantValueType constantField;

        public ConstantValueType Constant {
            get {
                return this.constantField;
            }
            set {
                this.constantField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("wsdl", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://schemas.microsoft.com/exchange/services/2006/types")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ConstantValueType {
        private string valueField;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Value {
            get {
                return this.valueField;
            }
            set {
                this.valueField = value;
            }
        }
    }
}
