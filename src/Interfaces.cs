/*
 * Declares the COM-visible surface between a host agent and the EWS service. _Service carries the
 * operations, which take and return item, calendar, meeting-message, attendee and attachment
 * objects through the *Props and *Array interfaces. _AgentServices runs the other way: the host
 * hands it in through SetUser. Results come back mostly through out parameters, with a bool or
 * void return. The array interfaces give index access through Length and Get, and two of them also
 * expose the library's own arrays (EmailAddresses, Attendees), so a caller can work either element
 * by element or on the whole array.
 */
using System;
using System.Runtime.InteropServices;
using EWS.EWS;

namespace EWS
{
    /// <summary>
    /// The host's way into Service: every public instance member of Service.
    /// </summary>
    [ComVisible(true)]
    public interface _Service
    {
        void ConsolidateAttendees(_CalendarItemProps _cip, int maxAttendees, bool recursiveExpansion, out bool truncatedAttendeeList, out _AttendeeTypePropsArray _attendees);
        /// <summary>
        /// The entry id arrives as a byte array with its length in a separate int, the same pairing
        /// used for goids and source keys below; these declarations do not tie the count to the
        /// array's real length.
        /// </summary>
        bool GetMeetingMessage(int cbEntryId, byte[] entryId, out _MeetingMessageProps _mMessageProps);
        void GetCalendarItemByEntryId(int cbEntryId, byte[] entryId, out _CalendarItemProps _ciProps);
        void GetCalendarOccurrenceItem(_CalendarItemProps recurrenceMaster, DateTime originalStart, out _CalendarItemProps ciProps);
        void GetUpdatedCalendarItem(_CalendarItemProps _ciProps, out _CalendarItemProps _updatedCiProps);
        void GetCalendarItemByGoid(int cbGoid, byte[] goid, out _CalendarItemProps _ciProps);
        bool SendMeetingResponse(_MeetingMessageProps _mMessageProps, ResponseTypeType rt, string body);
        bool ForwardCalendarItem(_ItemIdTypeProps _meetingId, _AttendeeTypePropsArray _newAttendees, string forwardSubject, string forwardBody);
        void DeleteItem(_ItemTypeProps _itp, DisposalType dt);
        void DeleteItems(_ItemTypeProps _itp, _ItemTypePropsArray _itemArray, DisposalType dt);
        void DeleteCalendarItem(_CalendarItemProps ciProps, DisposalType dt, CalendarItemCreateOrDeleteOperationType cicodot);
        bool GetAvailabilityByDn(string userDn, DateTime startTime, DateTime endTime, out FreeBusyRange[] results);
        bool GetAvailability(string userEmailAddress, DateTime startTime, DateTime endTime, out FreeBusyRange[] results);
        bool UpdateCalendarItem(_CalendarItemProps _cip, CalendarItemUpdateOperationType ciuot, out _CalendarItemProps _refreshedCip);
        bool UpdateItem(_ItemTypeProps _item);
        /// <summary>
        /// Same signature as _AgentServices.DebugLog below.
        /// </summary>
        void DebugLog(DebugLogLevel level, string logLine);
        string GetError();
        ResponseCodeType GetResponseCode();
        void SetResponseCode(ResponseCodeType responseCode);
        bool CreateAttachment(_ItemIdTypeProps _parentItem, _AttachmentTypeArray _attachments);
        bool DeleteAttachment(_AttachmentTypeArray _Ids);
        bool GetAttachment(_AttachmentTypeArray _Ids, out _AttachmentTypeArray _attachments);
        void Init(string scpUrl, string casUrl, int logXml, int aid, string serviceAccount, string password, string domain);
        bool SetUser(string smtpAddress, bool bCalSyncSupport, _AgentServices agentServices);
        int AgentId { get; }
        void NewCalSyncItem(out _ItemTypeProps iProps);
        void CreateCalSyncItem(_ItemTypeProps iProps);
        void GetInactiveCalSyncItems(out _InactiveCalSyncItemArray _InactiveCalSyncItems);
        void GetCalSyncMessagesByParentRefId(int parentRefId, out _ItemTypeProps _parentItem, out _ItemTypePropsArray _itemArray);
        void GetCalSyncMessagesBySourceKey(int cbSourceKey, byte[] sourceKey, out _ItemTypeProps _parentItem, out _ItemTypePropsArray _itemArray);
        void GetCalSyncMessagesByGoid(int cbGoid, byte[] goidVal, out _ItemTypeProps _parentItem, out _ItemTypePropsArray _itemArray);
        void GetCalSyncMessageByRefId(int refId, out _ItemTypeProps _item);
        void GetCalSyncMessagesByRefId(int refId, int parentRefId, out _ItemTypeProps _item, out _ItemTypeProps _parentItem);
        void GetCalSyncMessagesBySourceKeyAndInstance(int cbSourceKey, byte[] sourceKey, DateTime instanceDate, out _ItemTypeProps _item, out _ItemTypeProps _parentItem);
        void GetCalSyncMessagesByGoidAndInstance(int cbGoid, byte[] goidVal, DateTime instanceDate, out _ItemTypeProps _item, out _ItemTypeProps _parentItem);
        void GetCalSyncMessagesInProgress(out _InProgressItemsArray _InProgressItems);
        void NewCalendarItem(out _CalendarItemProps ciProps);
        bool CreateCalendarItem(_CalendarItemProps _cip, CalendarItemCreateOrDeleteOperationType cicodot, out _CalendarItemProps _refreshedCip);
        void SetNotificationService(string url, int sf, int wd);
        void Subscribe(string wm, bool includeCalendar, out string subscriptionId, out string watermark);
    }

    /// <summary>
    /// Handed in by the host agent through SetUser: its log.
    /// </summary>
    [ComVisible(true)]
    public interface _AgentServices
    {
        void DebugLog(DebugLogLevel level, string logLine);
    }

    [ComVisible(true)]
    public interface _ItemTypeProps
    {
        _ItemIdTypeProps _ItemId { get; }
    }

    [ComVisible(true)]
    public interface _ItemTypePropsArray
    {
        int Length();
        _ItemTypeProps Get(int i);
    }

    /// <summary>
    /// Declares no members, so a COM host that sees only this interface can hold the object and
    /// pass it back to _Service methods but cannot read it; the same holds for _CalendarItemProps
    /// and _MeetingMessageProps below.
    /// </summary>
    [ComVisible(true)]
    public interface _ItemIdTypeProps
    {
    }

    [ComVisible(true)]
    public interface _CalendarItemProps
    {
    }

    [ComVisible(true)]
    public interface _MeetingMessageProps
    {
    }

    [ComVisible(true)]
    public interface _AttachmentTypeArray
    {
        /// <summary>
        /// Only a setter is declared, yet GetAttachment also returns this interface as an out
        /// value, so through this declaration a host can fill attachments but not read them back.
        /// </summary>
        void Set(int i, AttachmentType attachment);
    }

    [ComVisible(true)]
    public interface _EmailAddressTypeProps
    {
        /// <summary>
        /// Holds the item id twice: as the COM-visible _ItemIdTypeProps here and as the library's
        /// ItemIdType in ItemId below.
        /// </summary>
        _ItemIdTypeProps _ItemId { get; set; }
        string DisplayName { get; set; }
        string Name { get; set; }
        string EmailAddress { get; set; }
        string RoutingType { get; set; }
        MailboxTypeType MailboxType { get; set; }
        /// <summary>
        /// Named after the XmlSerializer convention, under which a false ...Specified flag leaves
        /// the paired value, here MailboxType, out of the XML.
        /// </summary>
        bool MailboxTypeSpecified { get; set; }
        ItemIdType ItemId { get; set; }
    }

    [ComVisible(true)]
    public interface _EmailAddressTypePropsArray
    {
        int Length();
        _EmailAddressTypeProps Get(int i);
        EmailAddressType[] EmailAddresses { get; set; }
    }

    [ComVisible(true)]
    public interface _AttendeeTypePropsArray
    {
        /// <summary>
        /// A property with a setter, unlike the Length() methods of the other arrays here.
        /// </summary>
        int Length { get; set; }
        /// <summary>
        /// Get returns three values per attendee but Set takes only two, so the response type can
        /// be read through this interface but not written.
        /// </summary>
        void Get(int i, out string DisplayName, out string EmailAddress, out ResponseTypeType _ResponseType);
        void Set(int i, string DisplayName, string EmailAddress);
        AttendeeType[] Attendees { get; set; }
    }

    [ComVisible(true)]
    public interface _InProgressItemsArray
    {
        int Length();
        /// <summary>
        /// Each in-progress entry yields an entry id and a source key, where an inactive one below
        /// yields only a source key.
        /// </summary>
        void Get(int i, out byte[] ipiEntryId, out byte[] ipiSourcekey);
    }

    [ComVisible(true)]
    public interface _InactiveCalSyncItemArray
    {
        int Length();
        void Get(int i, out byte[] ipiSourcekey);
    }

    /// <summary>
    /// The members carry no explicit values, so they are 0, 1 and 2 in declaration order;
    /// reordering them changes the level a COM caller gets for a given number.
    /// </summary>
    [ComVisible(true)]
    public enum DebugLogLevel
    {
        DEBUG,
        INFORMATIONAL,
        WARNING
    }

    /// <summary>
    /// One run of equal free/busy slots.
    /// </summary>
    [ComVisible(true)]
    public struct FreeBusyRange
    {
        public LegacyFreeBusyType fbStatus;
        public DateTime fbStartRange;
        public DateTime fbEndRange;
    }
}
