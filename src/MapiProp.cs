/*
 * Builds the extended field paths that name each MAPI property in EWS requests, once, when the
 * class is first used. Three helpers match the three ways EWS can name a property: by a property
 * tag, by a distinguished property set with a numeric id, or by a string name inside a property
 * set given as a GUID. Each path also carries the MAPI type, which tells EWS how to read and write
 * the value.
 */
using EWS.EWS;

namespace EWS
{
    /// <summary>
    /// The MAPI properties that Service reads, writes and restricts on, as extended field paths:
    /// standard properties by their published tags and property sets (MS-OXPROPS), and the calendar
    /// sync state as named properties in the project's own property set.
    /// </summary>
    public static class MapiProp
    {
        /// <summary>
        /// The project's property set of the calendar sync state properties.
        /// </summary>
        private const string SyncPropertySetId = "b0d0ec6d-4137-4d85-a101-fbdf6a531bcc";

        /// <summary>
        /// A tag path needs only the tag string, read by EWS as a hexadecimal number, and the type.
        /// </summary>
        public static readonly PathToExtendedFieldType PR_SOURCE_KEY = Tagged("0x65E0", MapiPropertyTypeType.Binary);

        // PidLidGlobalObjectId and PidLidCleanGlobalObjectId
        public static readonly PathToExtendedFieldType PR_MEETING_ITEM_GOID = Distinguished(DistinguishedPropertySetType.Meeting, 0x3, MapiPropertyTypeType.Binary);
        public static readonly PathToExtendedFieldType PR_MEETING_ITEM_PARENT_GOID = Distinguished(DistinguishedPropertySetType.Meeting, 0x23, MapiPropertyTypeType.Binary);

        // PidLidAppointmentStartWhole, PidLidAppointmentEndWhole, PidLidAppointmentSubType, PidLidLocation, PidLidTimeZoneDescription
        public static readonly PathToExtendedFieldType PR_START_DATETIME = Distinguished(DistinguishedPropertySetType.Appointment, 0x820D, MapiPropertyTypeType.SystemTime);
        public static readonly PathToExtendedFieldType PR_END_DATETIME = Distinguished(DistinguishedPropertySetType.Appointment, 0x820E, MapiPropertyTypeType.SystemTime);
        public static readonly PathToExtendedFieldType PR_ISALLDAY = Distinguished(DistinguishedPropertySetType.Appointment, 0x8215, MapiPropertyTypeType.Boolean);
        public static readonly PathToExtendedFieldType PR_LOCATION = Distinguished(DistinguishedPropertySetType.Appointment, 0x8208, MapiPropertyTypeType.String);
        public static readonly PathToExtendedFieldType PR_RECURRENCE_TZSTRING = Distinguished(DistinguishedPropertySetType.Appointment, 0x8234, MapiPropertyTypeType.String);

        /// <summary>
        /// The sync state is found by name, not number: each string together with SyncPropertySetId
        /// is the property's identity, so changing either one addresses a different property, and
        /// values already stored on items under the old name are no longer read.
        /// </summary>
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_ENTRYID = Sync("SyncEntryId", MapiPropertyTypeType.Binary);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_SOURCE_KEY = Sync("SyncSourceKey", MapiPropertyTypeType.Binary);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_MS_GOID = Sync("SyncGoid", MapiPropertyTypeType.Binary);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_INSTANCE_DATE = Sync("SyncInstanceDate", MapiPropertyTypeType.SystemTime);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_END_DATE = Sync("SyncEndDate", MapiPropertyTypeType.SystemTime);
        /// <summary>
        /// Reference ids, flags and sequence numbers are stored as MAPI Integer, dates as
        /// SystemTime, and keys, hashes and excluded dates as binary.
        /// </summary>
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_REF_ID = Sync("SyncRefId", MapiPropertyTypeType.Integer);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_PARENT_REF_ID = Sync("SyncParentRefId", MapiPropertyTypeType.Integer);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_MODIFY_IN_PROGRESS = Sync("SyncModifyInProgress", MapiPropertyTypeType.Integer);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_DELETE_IN_PROGRESS = Sync("SyncDeleteInProgress", MapiPropertyTypeType.Integer);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_DEVICE_SEQNUM = Sync("SyncDeviceSeqNum", MapiPropertyTypeType.Integer);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_DESKTOP_SEQNUM = Sync("SyncDesktopSeqNum", MapiPropertyTypeType.Integer);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_CHANGE_KEY = Sync("SyncChangeKey", MapiPropertyTypeType.Binary);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_HASH_VALUE = Sync("SyncHashValue", MapiPropertyTypeType.Binary);
        public static readonly PathToExtendedFieldType PR_RIM_SYNC_EXCL_DATES = Sync("SyncExclDates", MapiPropertyTypeType.Binary);

        /// <summary>
        /// Sets no property set or id, since a tagged path names the property by its tag alone.
        /// </summary>
        private static PathToExtendedFieldType Tagged(string tag, MapiPropertyTypeType type)
        {
            PathToExtendedFieldType path = new PathToExtendedFieldType();
            path.PropertyTag = tag;
            path.PropertyType = type;
            return path;
        }

        /// <summary>
        /// DistinguishedPropertySetId and PropertyId are value types, so XmlSerializer writes them
        /// only when their ...Specified flags are true; without the two flags the request would
        /// name no set and no id.
        /// </summary>
        private static PathToExtendedFieldType Distinguished(DistinguishedPropertySetType set, int id, MapiPropertyTypeType type)
        {
            PathToExtendedFieldType path = new PathToExtendedFieldType();
            path.DistinguishedPropertySetId = set;
            path.DistinguishedPropertySetIdSpecified = true;
            path.PropertyId = id;
            path.PropertyIdSpecified = true;
            path.PropertyType = type;
            return path;
        }

        /// <summary>
        /// PropertySetId and PropertyName are strings, written whenever they are not null, so no
        /// ...Specified flag is needed; PropertyId stays unset, so the property is named by string
        /// rather than by number.
        /// </summary>
        private static PathToExtendedFieldType Sync(string name, MapiPropertyTypeType type)
        {
            PathToExtendedFieldType path = new PathToExtendedFieldType();
            path.PropertySetId = SyncPropertySetId;
            path.PropertyName = name;
            path.PropertyType = type;
            return path;
        }
    }
}
