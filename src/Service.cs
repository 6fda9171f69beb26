/*
 * Wraps Exchange Web Services calls for one impersonated mailbox behind a COM-visible object. It
 * covers meeting messages, calendar items, free/busy, attachments, push subscriptions, and
 * sync-state messages kept in a dedicated mailbox folder. Init sets process-wide state
 * (credentials, connection group name, certificate callback, the shared AutoDiscover object) and
 * must run before SetUser. SetUser builds the per-user ExchangeServiceBinding with an
 * impersonation header and, when asked, finds and caches the sync-state folder. Many methods reset
 * the error state, send one or more EWS requests and pass each response to CheckResponse, which
 * records the first failing response code and queues error text for GetError and GetResponseCode.
 * Multi-page searches go through the private FindItem, which walks an indexed view page by page
 * and checks that consecutive pages overlap on the same item.
 */
using System;
using System.Collections.Generic;
using System.Text;
using EWS.EWS;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Net;
using System.Collections.Specialized;
using System.Xml.Serialization;
using System.DirectoryServices.ActiveDirectory;
using System.IO;
using System.Runtime.InteropServices;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace EWS
{
    /// <summary>
    /// With ClassInterfaceType.None no class interface is generated, so COM clients reach this
    /// object only through the interfaces it implements, such as _Service.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Service : _Service
    {

        /// <summary>
        /// Maximum entries asked for in one EWS FindItem call. The paged FindItem gets past it with
        /// indexed offsets, while the single-call overload returns at most this many matches.
        /// </summary>
        private const int pageSize = 240;

        /// <summary>
        /// Static flag for Web Service logging. Since initial setup/configuration
        /// of the BES occurs well before any agents are created/initialized, we
        /// don't have any idea what the XML logging configuration will be when
        /// this class is initially constructed.
        ///
        /// The initial value of false is the best guess we
        /// can have before an agent has been created.
        /// </summary>
        private static bool bLogXml = false;

        /// <summary>
        /// Static NetworkCredential object that is used to impersonate the
        /// BES service account when accessing CAS and AD services.
        ///
        /// Despite named serviceCrendentials, this actually does not produce
        /// a NetworkCredential object. That object is created in Init() below.
        /// </summary>
        internal static ICredentials serviceCrendentials = CredentialCache.DefaultCredentials;

        /// <summary>
        /// Queue of error strings for the current operation. ResetErrors creates it, AddError
        /// appends to it and GetError drains it from the front.
        /// </summary>
        private StringCollection errorList;
        /// <summary>
        /// First non-NoError response code seen since the last ResetErrors. CheckResponse only
        /// overwrites it while it still holds NoError, and SetResponseCode can replace it outright.
        /// </summary>
        private ResponseCodeType lastResponseCode;

        /// <summary>
        /// Shared by every Service instance. Init creates it once under the type lock, and SetUser
        /// passes each instance to its GetUser, failing the set-up when that returns false.
        /// </summary>
        private static AutoDiscover autoDiscover;

        /// <summary>
        /// Per-user EWS proxy built in SetUser. It is null when SetUser was given no address, so
        /// every method that calls through it needs an earlier SetUser with a real address.
        /// </summary>
        internal ExchangeServiceBinding ewsServiceBinding;
        /// <summary>
        /// Primary SMTP address from SetUser. It is used for the impersonation header, as the
        /// mailbox for ConvertId and as the key into the sync-folder cache.
        /// </summary>
        internal string userEmailAddress;
        internal int agentId;
        /// <summary>
        /// Folder shape that returns only folder IDs, used by the inbox access test and both
        /// sync-folder searches.
        /// </summary>
        protected static FolderResponseShapeType folderIdOnly = new FolderResponseShapeType(DefaultShapeNamesType.IdOnly, new BasePathToElementType[0]);
        /// <summary>
        /// Property list for sync-state lookups: item class plus the sync extended properties, so
        /// one FindItem returns everything that PopulateParentAndChildCalSyncMessages and the
        /// instance lookups read.
        /// </summary>
        protected static BasePathToElementType[] calSyncProperties = new BasePathToElementType[]
            {
                UnindexedFieldURIType.itemItemClass,
                MapiProp.PR_RIM_SYNC_ENTRYID,
                MapiProp.PR_RIM_SYNC_SOURCE_KEY,
                MapiProp.PR_RIM_SYNC_INSTANCE_DATE,
                MapiProp.PR_RIM_SYNC_REF_ID,
                MapiProp.PR_RIM_SYNC_PARENT_REF_ID,
                MapiProp.PR_RIM_SYNC_CHANGE_KEY,
                MapiProp.PR_RIM_SYNC_DEVICE_SEQNUM,
                MapiProp.PR_RIM_SYNC_DESKTOP_SEQNUM,
                MapiProp.PR_RIM_SYNC_DELETE_IN_PROGRESS,
                MapiProp.PR_RIM_SYNC_MODIFY_IN_PROGRESS,
                MapiProp.PR_RIM_SYNC_END_DATE,
                MapiProp.PR_RIM_SYNC_HASH_VALUE,
                MapiProp.PR_RIM_SYNC_EXCL_DATES,
                MapiProp.PR_RIM_SYNC_MS_GOID
            };
        /// <summary>
        /// Item class marking sync-state messages. Every sync lookup restricts on it, and
        /// NewCalSyncItem stamps it onto new items.
        /// </summary>
        protected static string calSyncStateMessageClass = "RIM.BlackBerry.CalSync";
        /// <summary>
        /// Matched case-insensitively as a prefix of ItemClass when calendar identifiers are
        /// collected, so classes that extend the appointment class are counted too.
        /// </summary>
        protected static string calendarMessageClass = "IPM.Appointment";
        /// <summary>
        /// Shared shape used by the lookups by ref id, source key and GOID. GetCalSyncItemsToDelete
        /// declares a narrower local shape with the same name.
        /// </summary>
        protected static ItemResponseShapeType calSyncResponseShape = new ItemResponseShapeType(DefaultShapeNamesType.IdOnly, calSyncProperties);
        internal _AgentServices _agentServices;
        /// <summary>
        /// Process-wide cache from SMTP address to sync folder ID, locked on itself. A null value
        /// is stored too, so a failed search is not repeated until ClearCachedUserCalSyncFolder
        /// removes the entry.
        /// </summary>
        protected static Dictionary<string, FolderIdType> userCalSyncFolder = new Dictionary<string, FolderIdType>();
        /// <summary>
        /// Connection group name given to every binding. Init sets it from the service credentials
        /// or from random bytes, and bindings reuse pooled authenticated connections only within
        /// one group name.
        /// </summary>
        internal static string secureConnectionGroupName;
        /// <summary>
        /// This instance's sync folder, filled by GetCalSyncFolderId. The sync lookups search it
        /// and CreateCalSyncItem saves into it, so it must be found before they are called.
        /// </summary>
        protected FolderIdType calSyncFolderId;
        /// <summary>
        /// Push-notification settings written by SetNotificationService and read by Subscribe. They
        /// hold default values until that call.
        /// </summary>
        private string notificationUrl;
        private int statusFrequency;
        private int waitDuration;

        /// <summary>
        /// Attempt count for the public GetMeetingMessage polling loop. With the default sleep
        /// below, the waits before attempts 1 to 5 are 0, 400, 1600, 3600 and 6400 ms, about 12
        /// seconds in all.
        /// </summary>
        internal int maxGetMeetingMessageRetries = 5;
        /// <summary>
        /// Base multiplier in milliseconds for SleepInterval's quadratic back-off.
        /// </summary>
        internal int sleepOnGetMeetingMessageRetry = 400;

        #region NAME RESOLUTION

        /// <summary>
        /// Resolves a display name against contacts and the directory. It returns the mailbox only
        /// when exactly one match comes back, so an ambiguous name (two or more hits), no hit or an
        /// error class all yield null.
        /// </summary>
        protected EmailAddressType ResolveName(string name)
        {
            ResolveNamesType resolveNames = new ResolveNamesType();
            resolveNames.SearchScope = ResolveNamesSearchScopeType.ContactsActiveDirectory;
            resolveNames.ReturnFullContactData = false;
            resolveNames.UnresolvedEntry = name;
            ResolveNamesResponseType response = ewsServiceBinding.ResolveNames(resolveNames);
            // Only the first response message is read, matching the single unresolved entry sent.
            ResolveNamesResponseMessageType resolveNamesResponseMessageType = (ResolveNamesResponseMessageType)response.ResponseMessages.Items[0];
            if (resolveNamesResponseMessageType.ResponseClass != ResponseClassType.Error && resolveNamesResponseMessageType.ResolutionSet.TotalItemsInView == 1)
            {
                return resolveNamesResponseMessageType.ResolutionSet.Resolution[0].Mailbox;
            }
            return null;
        }

        /// <summary>
        /// Same single-match rule as ResolveName, but searching the directory alone.
        /// GetAvailabilityByDn uses it to turn a distinguished name into an address.
        /// </summary>
        protected EmailAddressType ResolveEmailAddressFromDN(string name)
        {
            ResolveNamesType resolveNames = new ResolveNamesType();
            resolveNames.SearchScope = ResolveNamesSearchScopeType.ActiveDirectory;
            resolveNames.UnresolvedEntry = name;
            ResolveNamesResponseType response = ewsServiceBinding.ResolveNames(resolveNames);
            ResolveNamesResponseMessageType resolveNamesResponseMessageType = (ResolveNamesResponseMessageType)response.ResponseMessages.Items[0];
            if (resolveNamesResponseMessageType.ResponseClass != ResponseClassType.Error && resolveNamesResponseMessageType.ResolutionSet.TotalItemsInView == 1)
            {
                return resolveNamesResponseMessageType.ResolutionSet.Resolution[0].Mailbox;
            }
            return null;
        }

        /// <summary>
        /// Expands a distribution list by one level. It returns null on an error class or when the
        /// list has no members, so callers treat an empty list and a failure the same way.
        /// </summary>
        protected EmailAddressType[] ExpandDL(EmailAddressType dl)
        {
            ExpandDLType expandReq = new ExpandDLType();
            expandReq.Mailbox = dl;
            ExpandDLResponseType response = ewsServiceBinding.ExpandDL(expandReq);
            ExpandDLResponseMessageType expandResponseMessageType = (ExpandDLResponseMessageType)response.ResponseMessages.Items[0];
            if (expandResponseMessageType.ResponseClass != ResponseClassType.Error && expandResponseMessageType.DLExpansion.TotalItemsInView > 0)
            {
                return expandResponseMessageType.DLExpansion.Mailbox;
            }
            return null;
        }

        #endregion

        #region ATTENDEE LIST

        /// <summary>
        /// Flattens required, optional and resource attendees into one list of unique SMTP
        /// attendees, expanding distribution lists and leaving out the organizer. The three lists
        /// share one dedup dictionary, one expanded-DL set and the maxAttendees cap. A person
        /// listed as both required and optional therefore appears once, at the required position,
        /// and once the cap is reached the remaining lists are not examined.
        /// </summary>
        public void ConsolidateAttendees(_CalendarItemProps _cip, int maxAttendees, bool recursiveExpansion, out bool truncatedAttendeeList, out _AttendeeTypePropsArray _attendees)
        {
            // get candidate list of attendee properties from the calendar item
            CalendarItemType ci = (CalendarItemType)_cip;
            // IDs of lists already expanded, shared across all three lists and every recursion
            // level. A list that repeats or nests itself is expanded only once.
            StringCollection expandedDLs = new StringCollection();
            // Keyed by SMTP address. OrderedDictionary keeps first-seen order for the output array
            // while still allowing an entry to be replaced by key.
            OrderedDictionary consolidatedAttendees = new OrderedDictionary();

            truncatedAttendeeList = false;
            // ci.Organizer is dereferenced for each non-null list, so an item that has attendees
            // must also carry an organizer.
            if(ci.RequiredAttendees != null)
                truncatedAttendeeList = ConsolidateAttendees(ci.Organizer.Item.EmailAddress, ci.RequiredAttendees, expandedDLs, maxAttendees, recursiveExpansion, 0, consolidatedAttendees);

            // Optional attendees are considered only when the required list did not reach the cap;
            // resources follow the same rule below.
            if(truncatedAttendeeList == false && ci.OptionalAttendees != null)
                truncatedAttendeeList = ConsolidateAttendees(ci.Organizer.Item.EmailAddress, ci.OptionalAttendees, expandedDLs, maxAttendees, recursiveExpansion, 0, consolidatedAttendees);

            if (truncatedAttendeeList == false && ci.Resources != null)
                truncatedAttendeeList = ConsolidateAttendees(ci.Organizer.Item.EmailAddress, ci.Resources, expandedDLs, maxAttendees, recursiveExpansion, 0, consolidatedAttendees);

            // Index access on an OrderedDictionary returns values in insertion order, so the
            // output follows required, then optional, then resources.
            AttendeeType[] atArray = new AttendeeType[consolidatedAttendees.Count];
            for(int i = 0; i < consolidatedAttendees.Count; ++i)
                atArray[i] = (AttendeeType) consolidatedAttendees[i];
            _attendees = new AttendeeTypePropsArray(atArray);
        }

        /// <summary>
        /// Returns true if maxAttendees limit was reached.
        /// </summary>
        protected bool ConsolidateAttendees(string organizerEmailAddress, AttendeeType[] candidateAttendees, StringCollection expandedDLs, int maxAttendees, bool recursiveExpansion, int recursionLevel, OrderedDictionary consolidatedAttendees)
        {
            // belt and braces against circular dependencies in DLs, set a limit on recursion to 42 and return
            if (recursionLevel > 42)
            {
                // Hitting the depth limit returns false, so the caller goes on with its own
                // remaining candidates instead of treating the list as truncated.
                return false;
            }

            // Candidates are walked in order. Results collect in consolidatedAttendees, which the
            // caller owns and which is passed unchanged down every recursion level.
            foreach(AttendeeType candidate in candidateAttendees)
            {
                // The cap is checked before each candidate. With maxAttendees 3 and four new
                // addresses, the fourth candidate returns true without being added; a cap of 0
                // returns true at the first candidate.
                if (consolidatedAttendees.Count >= maxAttendees)
                {
                    return true;
                }

                AttendeeType resolvedAttendee = null;
                // A null routing type means the entry carries no resolved address, so it is looked
                // up by display name; a name that does not resolve to exactly one mailbox is
                // dropped.
                if (candidate.Mailbox.RoutingType == null)
                {
                    EmailAddressType resolvedMailbox = ResolveName(candidate.DisplayName);
                    if(resolvedMailbox == null)
                        continue;

                    resolvedAttendee = new AttendeeType(resolvedMailbox);
                }
                else
                    resolvedAttendee = candidate;


                // Distribution lists are replaced by their members. With recursiveExpansion false,
                // only lists met at the top level (recursionLevel 0) are expanded, and nested
                // lists are skipped without adding anything.
                if (resolvedAttendee.Mailbox.RoutingType == "MAPIPDL")
                {
                    // if we only want to expand the top level of DLs check this
                    if (recursiveExpansion || recursionLevel == 0)
                    {
                        // check we haven't expanded this DL already
                        if (expandedDLs.Contains(resolvedAttendee.Mailbox.ItemId.Id) == false)
                        {
                            // The list is marked before its members are processed, so a list that
                            // contains itself is not expanded again on the way down.
                            expandedDLs.Add(resolvedAttendee.Mailbox.ItemId.Id);

                            EmailAddressType[] dlMembers = ExpandDL(resolvedAttendee.Mailbox);
                            if (dlMembers != null)
                            {
                                AttendeeType[] dlMemberAttendees = new AttendeeType[ dlMembers.Length ];

                                int memberIndex = 0;
                                foreach(EmailAddressType dlMember in dlMembers)
                                    dlMemberAttendees[memberIndex++] = new AttendeeType(dlMember);

                                // Members go through the same pipeline one level deeper and share
                                // the cap. A true result is passed straight up, so no further
                                // candidates at any level are examined.
                                if (ConsolidateAttendees(organizerEmailAddress, dlMemberAttendees, expandedDLs, maxAttendees, recursiveExpansion, recursionLevel + 1, consolidatedAttendees))
                                {
                                    // we reached the max attendee limit
                                    return true;
                                }
                            }
                            // The list entry itself is never added, whether or not expansion
                            // returned members. A list that was already expanded falls through to
                            // the SMTP test, fails it because its routing type is MAPIPDL, and is
                            // dropped as well.
                            continue;
                        }
                    }
                    else
                    {
                        // skip it
                        continue;
                    }
                }

                // if we haven't reached the limit of attendees and this is a new SMTP address add it to the list
                if (resolvedAttendee.Mailbox.RoutingType == "SMTP")
                {
                    // For an address already present, a later entry replaces the earlier one only
                    // when it carries a real response. An accepted entry from a list member
                    // therefore overrides NoResponseReceived, not the reverse, and the original
                    // position is kept.
                    if (consolidatedAttendees.Contains(resolvedAttendee.Mailbox.EmailAddress))
                    {
                        if (resolvedAttendee.ResponseType != ResponseTypeType.NoResponseReceived && resolvedAttendee.ResponseType!=ResponseTypeType.Unknown)
                        {
                            consolidatedAttendees[resolvedAttendee.Mailbox.EmailAddress] = resolvedAttendee;
                        }
                    }
                    else
                    {
                        // The organizer is left out by exact string comparison of the SMTP
                        // address. Entries with routing types other than SMTP and MAPIPDL never
                        // reach this block and are dropped.
                        if (resolvedAttendee.Mailbox.EmailAddress != organizerEmailAddress)
                        {
                            consolidatedAttendees.Add(resolvedAttendee.Mailbox.EmailAddress, resolvedAttendee);
                        }
                    }
                }
            }
            // Reaching the end means every candidate was handled without hitting the cap.
            return false;
        }
        #endregion
        #region MEETING MESSAGES

        /// <summary>
        /// Converts a store entry id to an EWS id, then polls the meeting message until it has an
        /// associated calendar item, backing off quadratically between attempts. It returns false
        /// with ErrorItemNotFound when the id cannot be converted, when a fetch fails, or when no
        /// calendar item is attached after the last attempt, and queued error text says which case
        /// applied.
        /// </summary>
        public bool GetMeetingMessage(int cbEntryId, byte[] entryId, out _MeetingMessageProps _mMessageProps)
        {
            // Clears the error queue and response code, so GetError and GetResponseCode report
            // only on this call.
            ResetErrors();

            _mMessageProps = null;
            MeetingMessageType meetingMessage = null;

            // A failed conversion has already queued CheckResponse's error text, and the recorded
            // code is then forced to ErrorItemNotFound.
            ItemIdType id = ConvertId(cbEntryId, entryId);
            if(id == null)
            {
                SetResponseCode(ResponseCodeType.ErrorItemNotFound);
                return false;
            }

            // Change key on meeting message ID may indicate a different MM instance
            // used to create the associated calendar item, ewsServiceBinding.ConvertId
            // appears to preserve the change key on the converted EwsId.
            //
            // The calendar item ID is different depending on whether the meeting
            // message is processed or not, and contains an update count based
            // on the number of times the calendar item has been processed, where
            // the unprocessed (=unsend) meeting message has no associated processed
            // calendar item.
            id.ChangeKey = null;

            // The loop ends as soon as a message with an attached calendar item is in hand, or
            // after maxGetMeetingMessageRetries attempts. The first attempt sleeps
            // SleepInterval(0), which is 0 ms.
            for (int retry = 1; retry <= maxGetMeetingMessageRetries && (meetingMessage == null || meetingMessage.associatedCalendarItem == null); ++retry)
            {
                // Get item whether processed or not
                meetingMessage = null;
                // Sleeps before each fetch, growing with the square of the attempt index. For
                // example, attempt 3 waits 2 × 2 × 400 = 1600 ms.
                System.Threading.Thread.Sleep(SleepInterval(retry - 1));
                if (GetMeetingMessage(id, out meetingMessage) && meetingMessage != null)
                {
                    // A processed message points at the current calendar item, which is fetched on
                    // every such attempt. An unprocessed message's calendar item is only used on
                    // the final attempt.
                    if (meetingMessage.HasBeenProcessed) 
                    {
                        // Get the associated calendar item, if it still exists, 
                        GetAssocatedCalendarItems(meetingMessage);
                    }
                    else
                    {
                        // Only on the last attempt is an unprocessed message's possibly stale
                        // calendar item fetched. The configuration hint is queued whether or not
                        // such an item exists.
                        if (retry == maxGetMeetingMessageRetries)
                        {
                            if (meetingMessage.AssociatedCalendarItemId != null)
                            {
                                AddError("Meeting message may not have been autmatically processed by Exchange, trying possibly out of date verison in calendar");
                                // Get the associated calendar item, it might be the wrong version
                                GetAssocatedCalendarItems(meetingMessage);
                            }
                            else
                            {
                                AddError("Meeting message has not been autmatically processed by Exchange");
                            }
                            AddError("Please verify this user's Exchange MailboxCalendarSettings:\n" +
                                    "AddNewRequestsTentatively=true, AutomateProcessing=AutoUpdate, ProcessExternalMeetingMessages=true");
                        }
                    }
                }
                else
                {
                    // A failed fetch ends polling at once, so no further attempts or sleeps
                    // follow.
                    AddError("Failed to get meeting message on attempt #" + retry + ", it may have been processed by client application");
                    break;
                }
            }

            // Also covers a converted id where every attempt ended without an associated calendar
            // item, including a cancellation that had no GOID to build one from.
            if (meetingMessage == null || meetingMessage.associatedCalendarItem == null)
            {
                SetResponseCode(ResponseCodeType.ErrorItemNotFound);
                return false;
            }

            // The returned object carries the associated item and the recurring master set by
            // GetAssocatedCalendarItems.
            _mMessageProps = meetingMessage;
            return true;
        }

        /// <summary>
        /// Get the meeting message by ID.
        /// </summary>
        /// <returns>true if retrieved successfully</returns>
        protected bool GetMeetingMessage(ItemIdType id, out MeetingMessageType meetingMessage)
        {
            // Uses the meeting message's own response shape. On failure the error is already
            // queued by CheckResponse, and the out value stays null.
            meetingMessage = null;
            GetItemResponseType response = ewsServiceBinding.GetItem(MeetingMessageType.responseShape, new BaseItemIdType[] { id } );
            if (CheckResponse(response))
            {
                // Only the first item is taken, matching the single id sent.
                meetingMessage = (MeetingMessageType)response.GetItem(0);
                LogXml(response);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Get the associated calendar items of a meeting message.
        /// </summary>
        protected void GetAssocatedCalendarItems(MeetingMessageType meetingMessage)
        {
            // With no associated id, only cancellations get a calendar item, built from the
            // message's own properties. Other message types are left without one, which
            // GetMeetingMessage then reports as not found.
            if (meetingMessage.AssociatedCalendarItemId == null)
            {
                if(meetingMessage is MeetingCancellationMessageType)
                    meetingMessage.associatedCalendarItem = GenerateCalendarItemFromMeetingRequest(meetingMessage);
                return;
            }

            // Asks for the occurrence and its recurring master in one call. Response message 0
            // holds the item and message 1 the master, which the two GetItem calls below read.
            GetItemResponseType response = ewsServiceBinding.GetItem(
                CalendarItemType.responseShape,
                new BaseItemIdType[] {
                    meetingMessage.AssociatedCalendarItemId,
                    meetingMessage.AssociatedCalendarItemId.RecurringMasterItemId()
                });
            LogXml(response);
            // When CheckResponse fails, neither field is set and the caller sees no calendar item.
            if (CheckResponse(response))
            {
                meetingMessage.associatedCalendarItem = (CalendarItemType)response.GetItem(0, 0);
                meetingMessage.associatedRecurringMasterItem = (CalendarItemType)response.GetItem(1, 0);
            }
        }

        /// <summary>
        /// Creates a calendar item from the information available in the meeting request message.
        /// </summary>
        /// <returns>generated calendar item or null if it could not create one</returns>
        protected CalendarItemType GenerateCalendarItemFromMeetingRequest(MeetingMessageType meetingMessage)
        {
            // Without a GOID there is nothing to tie the item to its meeting, so null is returned
            // and no partial item is built.
            uint byteCount;
            byte[] goid;
            meetingMessage.GetBinaryProperty(MapiProp.PR_MEETING_ITEM_GOID, out byteCount, out goid);
            if (goid == null || byteCount == 0)
                return null;

            CalendarItemType calendarItem = new CalendarItemType();

            // The GOID is copied so the generated item carries the same meeting identifier as the
            // message.
            calendarItem.SetBinaryProperty(MapiProp.PR_MEETING_ITEM_GOID, byteCount, goid);

            DateTime dt;
            // Start and end come from extended properties and are marked Specified so the
            // serializer includes them.
            meetingMessage.GetDateTimeProperty(MapiProp.PR_START_DATETIME, out dt);
            calendarItem.Start = dt;
            calendarItem.StartSpecified = true;

            meetingMessage.GetDateTimeProperty(MapiProp.PR_END_DATETIME, out dt);
            calendarItem.End = dt;
            calendarItem.EndSpecified = true;

            bool allDay;
            meetingMessage.GetBooleanProperty(MapiProp.PR_ISALLDAY, out allDay);
            calendarItem.IsAllDayEvent = allDay;

            // Location and time zone are copied only when the property holds a string; otherwise
            // they are left unset.
            object obj = meetingMessage.GetExtendedPropertyValue(MapiProp.PR_LOCATION);
            if (obj is string)
                calendarItem.Location = obj.ToString();

            obj = meetingMessage.GetExtendedPropertyValue(MapiProp.PR_RECURRENCE_TZSTRING);
            if (obj is string)
                calendarItem.TimeZone = obj.ToString();

            calendarItem.Subject = meetingMessage.Subject;
            calendarItem.Body = meetingMessage.Body;
            calendarItem.Organizer = meetingMessage.From;
            calendarItem.ReminderMinutesBeforeStart = meetingMessage.ReminderMinutesBeforeStart;
            calendarItem.Sensitivity = meetingMessage.Sensitivity;

            // The receiving mailbox becomes the only required attendee, with response Unknown.
            // ConsolidateAttendees will not let that response replace a real one for the same
            // address.
            if (meetingMessage.ReceivedBy != null && meetingMessage.ReceivedBy.Item != null)
            {
                AttendeeType at = new AttendeeType(meetingMessage.ReceivedBy.Item);
                at.ResponseType = ResponseTypeType.Unknown;
                calendarItem.RequiredAttendees = new AttendeeType[] { at };
            }

            return calendarItem;
        }

        /// <summary>
        /// Quadratic back-off: retryCount squared times sleepOnGetMeetingMessageRetry. With the
        /// default 400 this gives 0, 400, 1600, 3600 and 6400 ms for counts 0 to 4.
        /// </summary>
        internal int SleepInterval(int retryCount)
        {
            return (retryCount * retryCount) * this.sleepOnGetMeetingMessageRetry;
        }
        #endregion
        #region CALENDAR MESSAGES

        /// <summary>
        /// Get calendar item by ID.
        /// </summary>
        public void GetCalendarItemByEntryId(int cbEntryId, byte[] entryId, out _CalendarItemProps _ciProps)
        {
            // Converts the store entry id for the current user, then fetches it with the full
            // calendar shape. The result is null when the id does not name a calendar item.
            GetCalendarItemByItemId(ConvertId(cbEntryId, entryId), out _ciProps);
        }

        public void GetCalendarOccurrenceItem(_CalendarItemProps recurrenceMaster, DateTime originalStart, out _CalendarItemProps ciProps)
        {
            // Stays null when the occurrence was deleted or no matching instance is found.
            ciProps = null;

            // Ensure DateTime is marked as UTC, this is interpreted to be relative to the parent calendar item timezone
            DateTime originalStartUTC = DateTime.SpecifyKind(originalStart, DateTimeKind.Utc);

            // recurrenceMaster must be a CalendarItemType; the dereferences below depend on it.
            CalendarItemType calItemType = recurrenceMaster as CalendarItemType;

            // Modified occurrences have their own item ids, so a match on original start fetches
            // that item directly and ends the search.
            if (calItemType.ModifiedOccurrences != null)
            {
                foreach (OccurrenceInfoType occurrence in calItemType.ModifiedOccurrences)
                {
                    // DateTime equality compares ticks only, so originalStart must equal the
                    // stored original start to the tick.
                    if (occurrence.OriginalStart == originalStartUTC)
                    {
                        GetCalendarItemByItemId(occurrence.ItemId, out ciProps);
                            return;
                    }
                }
            }

            // A deleted occurrence has no item to fetch, so the method returns with ciProps still
            // null.
            if (calItemType.DeletedOccurrences != null)
            {
                foreach (DeletedOccurrenceInfoType occurrence in calItemType.DeletedOccurrences)
                {
                    // Can't go fetch one of these since its concrete item has been deleted
                    if (occurrence.Start == originalStartUTC)
                        return;
                }
            }

            // Not a modified or deleted instance so find the meeting instance and its ID
            string meetingItemParentGoid = calItemType.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_GOID).ToString();

            // Expand the block around the original start time and search for a matching meeting
            CalendarViewType view = new CalendarViewType(originalStartUTC.AddMinutes(1), originalStartUTC.AddMinutes(1));
            // Only the parent-GOID property is fetched, which is enough to pick this master's
            // instance out of everything else in the window.
            ItemResponseShapeType shape = new ItemResponseShapeType(
                DefaultShapeNamesType.IdOnly,
                new BasePathToElementType[] { MapiProp.PR_MEETING_ITEM_PARENT_GOID }
            );
            // Single-page search of the default calendar, capped at pageSize, using a calendar
            // view whose start and end both sit one minute after the original start. The instances
            // overlapping that instant are the candidates.
            FindItemResponseType response = FindItem(new FindItemType(view, shape, null, new BaseFolderIdType[] { DistinguishedFolderIdNameType.calendar }));
            if (response.TotalItemsInView > 0)
            {
                // The first instance whose parent GOID string equals the master's GOID wins and is
                // refetched with the full shape. Convert.ToString turns a missing value into an
                // empty string, which cannot equal a non-empty GOID.
                foreach (ItemType item in response.Items.Items)
                {
                    // A calendar item without a clean GOID matches nothing
                    if(Convert.ToString(item.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_PARENT_GOID)) == meetingItemParentGoid)
                    {
                        GetCalendarItemByItemId(item.ItemId, out ciProps);
                        break;
                    }
                }
            }
        }

        public void GetUpdatedCalendarItem(_CalendarItemProps _ciProps, out _CalendarItemProps _updatedCiProps)
        {
            // Refetches the same item id with the full calendar shape to pick up server-side
            // changes. The response goes straight to GetItem(0) without CheckResponse, so no error
            // text is queued.
            GetItemResponseType response = ewsServiceBinding.GetItem( CalendarItemType.responseShape, 
                new BaseItemIdType[] {(ItemIdType)((CalendarItemType)_ciProps)._ItemId} );

            _updatedCiProps = (CalendarItemType)response.GetItem(0);
        }

        protected void GetCalendarItemByItemId(ItemIdType itemId, out _CalendarItemProps _ciProps)
        {
            // Fetches with the full calendar shape. The out value is set on every path and is null
            // for anything that is not a calendar item.
            GetItemResponseType response = ewsServiceBinding.GetItem( CalendarItemType.responseShape, new BaseItemIdType[]{ itemId });
            LogXml(response);
            ItemType it = response.GetItem(0);
            // A non-calendar item is logged with its class and then rejected.
            if(it is CalendarItemType)
                _ciProps = (CalendarItemType)response.GetItem(0);
            else if (it != null)
            {
                DebugLog(DebugLogLevel.DEBUG, "Service::GetCalendarItemByItemId - Item is not a calendar item, class: " + it.ItemClass);
                _ciProps = null;
            }
            else
                _ciProps = null;
        }

        /// <summary>
        /// Get a calendar item by its GOID and throws SoapException under failure conditions.
        /// </summary>
        public void GetCalendarItemByGoid(int cbGoid, byte[] goid, out _CalendarItemProps _ciProps)
        {
            // This list is replaced by the out argument of FindItem below.
            List<ItemType> responseItems = new List<ItemType>();
            // Pages through the whole calendar, IDs only, matching the parent-GOID extended
            // property against the Base64 form of goid, which is how EWS carries binary property
            // values.
            bool found = FindItem(new FindItemType(
                new ItemResponseShapeType(
                    DefaultShapeNamesType.IdOnly,
                    new BasePathToElementType[] {}),
                    new IsEqualToType(
                        MapiProp.PR_MEETING_ITEM_PARENT_GOID,
                        Convert.ToBase64String(goid)),
                    new BaseFolderIdType[] { DistinguishedFolderIdNameType.calendar }), out responseItems );

            // Only the first match is used, refetched with the full shape. No match or a failed
            // search gives null.
            if (found && responseItems.Count > 0)
            {
                GetCalendarItemByItemId(responseItems[0].ItemId, out _ciProps);
            }
            else
                _ciProps = null;
        }

        /// <summary>
        /// Find paged list of items in indexed view.
        /// </summary>
        /// <param name="request">Find item request.</param>
        /// <returns>responseItems List of items found.</returns>
        private bool FindItem( FindItemType request, out List<ItemType> responseItems )
        {
            // Indexed paging from the beginning, pageSize entries at a time. request.Item is
            // overwritten with this view before every call.
            IndexedPageViewType viewType = new IndexedPageViewType();
            viewType.MaxEntriesReturned = pageSize;
            viewType.MaxEntriesReturnedSpecified = true;
            viewType.BasePoint = IndexBasePointType.Beginning;

			// Allows one restart from offset 0 when consecutive pages stop lining up.
			bool retry = false;
            bool finished = false;
            ItemType lastItem = null;
            int offset = 0;
            int totalItemsInView = 0;
            responseItems = new List<ItemType>();

            while (!finished)
            {
                viewType.Offset = offset;

                // From the second page on, the request starts one item before the reported next
                // offset, so its first item should be the last item already kept. For example,
                // page one returns items 0–239 with next offset 240, and page two asks from 239,
                // expecting item 239 first.
                if (offset > 0)
                {
                    //We have to grab one previous item to represent the overlap
                    lastItem = responseItems[responseItems.Count - 1];
                    viewType.Offset = offset - 1;
                }

                request.Item = viewType;

                FindItemResponseType response = ewsServiceBinding.FindItem(request);
                // Any failure returns false, with responseItems holding whatever pages were
                // gathered so far and the error text in errorList.
                if (!CheckResponse(response))
                {
                    DebugLog(DebugLogLevel.WARNING, "Errors in finding item(s) - invalid response");
                    return false;
                }
                FindItemResponseMessageType m = (FindItemResponseMessageType)response.ResponseMessages.Items[0];
                // A missing message or root folder is treated as a failed search rather than an
                // empty result.
                if (m == null || m.RootFolder == null)
                {
                    DebugLog(DebugLogLevel.WARNING, "Errors in finding item(s) - root folder not valid");
                    return false;
                }
                FindItemParentType findItemParentType = (FindItemParentType)m.RootFolder;

                ArrayOfRealItemsType items = (ArrayOfRealItemsType)findItemParentType.Item;

                if (items != null && items.Length() > 0)
                {
                    // Number of leading items to skip on this page: 1 when the overlap item
                    // matched, 0 on the first page.
                    int targetLength = 0;
                    if (lastItem != null)
                    {
                        // Since the item list may have changed between page calls we must verify that
                        // the overlapping items are the same, else we should retry
                        if (items.Items[0].ItemId.Id != lastItem.ItemId.Id)
                        {
                            // Retry the find item paged call only once
                            if (!retry)
                            {
                                DebugLog(DebugLogLevel.INFORMATIONAL, "Errors in finding item(s) - item list has changed while doing paged FindItem, retrying");
                                // Restarts once from scratch: collected items are discarded and
                                // the loop runs again from offset 0 with the same request.
                                retry = true;
                                offset = 0;
                                lastItem = null;
                                responseItems.Clear();
                                continue;
                            }
                            else
                            {
                                DebugLog(DebugLogLevel.WARNING, "Errors in finding item(s) - item list has changed while doing paged FindItem, failing");
                                return false;
                            }
                        }
                        else
                        {
                            // Skips the overlap item so it is not stored twice.
                            targetLength = 1;
                        }
                    }

                    for (int i = targetLength; i < items.Length(); i++) 
                    {
                        responseItems.Add(items.Items[i]);
                    }
                }

                // A missing IncludesLastItemInRange counts as finished, so a response without it
                // ends the search after one page.
                finished = findItemParentType.IncludesLastItemInRangeSpecified ? findItemParentType.IncludesLastItemInRange : true;
                // Next offset reported by the server. The next request uses it minus one to get
                // the overlap item.
                offset = findItemParentType.IndexedPagingOffsetSpecified ? findItemParentType.IndexedPagingOffset : 0;
                // Used only in the log line below.
                totalItemsInView = findItemParentType.TotalItemsInViewSpecified ? findItemParentType.TotalItemsInView : responseItems.Count;
                int itemsFound = items != null ? items.Length() : 0;
                // offset - itemsFound gives the start of this page; for example, next offset 480
                // with 240 found logs offset 240.
                DebugLog(DebugLogLevel.DEBUG, "Found " + itemsFound + "/" + totalItemsInView + " items at offset " + (offset - itemsFound) + (finished ? ", including last item" : String.Empty));

                // Handle case to prevent infinite loop should the following assertion prove untrue
                if (!finished && offset <= viewType.Offset)
                {
                    // A reported next offset at or below the requested one would fetch the same
                    // page forever, so the search fails instead. Next offset 480 after a request
                    // at 239 passes.
                    DebugLog(DebugLogLevel.WARNING, "Errors in finding item(s) - indexed paging offset not advancing");
                    return false;
                }
            }

            // Reaching here means the last page arrived. responseItems holds every page's items in
            // order with overlaps removed.
            return true;
        }
        private FindItemResponseType FindItem( FindItemType request )
        {
            // Single-call search: caps the view already set on request at pageSize and returns the
            // raw response without CheckResponse, so matches past the first pageSize are not
            // returned.
            request.Item.MaxEntriesReturned = pageSize;
            request.Item.MaxEntriesReturnedSpecified = true;
            return ewsServiceBinding.FindItem(request);
        }

        public bool SendMeetingResponse(_MeetingMessageProps _mMessageProps, ResponseTypeType rt, string body)
        {
            ResetErrors();

            // The interface object must be a MeetingMessageType for this cast to succeed.
            MeetingMessageType meetingMessage = (MeetingMessageType)_mMessageProps;

            CreateItemType createItem = new CreateItemType();
            // CreateResponse builds the response item for rt, carrying body. SendAndSaveCopy sends
            // it and keeps a copy in the mailbox.
            createItem.Items = meetingMessage.CreateResponse(rt, body);
            createItem.MessageDisposition = MessageDispositionType.SendAndSaveCopy;
            createItem.MessageDispositionSpecified = true;

            LogXml(createItem);
            CreateItemResponseType response = ewsServiceBinding.CreateItem(createItem);
            LogXml(response);

            // The result reflects only the first response message's class.
            return CheckResponse(response);
        }

        public bool ForwardCalendarItem(_ItemIdTypeProps _meetingId, _AttendeeTypePropsArray _newAttendees, string forwardSubject, string forwardBody)
        {
            ResetErrors();

            ForwardItemType forwardItem = new ForwardItemType();
            
            forwardItem.ReferenceItemId = (ItemIdType)_meetingId;
            // A null or empty subject or body is not set at all, so the forward keeps its defaults
            // rather than blank values.
            if (forwardSubject != null && forwardSubject.Length > 0)
            {
                forwardItem.SetSubject(forwardSubject);
            }
            if (forwardBody != null && forwardBody.Length > 0)
            {
                forwardItem.SetBody(BodyTypeType.Text, forwardBody);
            }

            // Only display name and address are copied from each attendee. An empty attendee array
            // sends the forward with no To recipients.
            AttendeeType[] addressees = ((AttendeeTypePropsArray)_newAttendees).Attendees;
            int toAddressCount = addressees.Length;
            forwardItem.ToRecipients = new EmailAddressType[toAddressCount];
			
            for (int ii = 0; ii < toAddressCount; ++ii)
            {
                forwardItem.ToRecipients[ii] = new EmailAddressType();
                forwardItem.ToRecipients[ii].DisplayName = addressees[ii].DisplayName;
                forwardItem.ToRecipients[ii].EmailAddress = addressees[ii].EmailAddress;
            }

            CreateItemType createItem = new CreateItemType();
            createItem.Items = forwardItem;
            createItem.MessageDisposition = MessageDispositionType.SendAndSaveCopy;
            // Sends the forward and keeps a copy, like SendMeetingResponse.
            createItem.MessageDispositionSpecified = true;

            LogXml(createItem);
            CreateItemResponseType createItemResponse = ewsServiceBinding.CreateItem(createItem);
            LogXml(createItemResponse);

            return CheckResponse(createItemResponse);
        }

        /// <summary>
        /// Shared by all the delete paths. The response is logged but not checked, and nothing is
        /// returned to the caller.
        /// </summary>
        private void DeleteItem( DeleteItemType deleteItem )
        {
            // If no ID's are specified don't bother making an EWS call
            if (deleteItem.ItemIds != null && deleteItem.ItemIds.Length > 0)
            {
                LogXml(deleteItem);
                DeleteItemResponseType response = ewsServiceBinding.DeleteItem(deleteItem);
                LogXml(response);
            }
        }
        /// <summary>
        /// Wraps one item's id with the given disposal type.
        /// </summary>
        private void DeleteItem(ItemType it, DisposalType dt)
        {
            DeleteItemType deleteItem = new DeleteItemType();
            deleteItem.ItemIds = new BaseItemIdType[] {it.ItemId};
            deleteItem.DeleteType = dt;
            DeleteItem(deleteItem);
        }
        public void DeleteItem(_ItemTypeProps _itp, DisposalType dt)
        {
            DeleteItem((ItemType)_itp, dt);
        }
        public void DeleteItems(_ItemTypeProps _itp, _ItemTypePropsArray _itemArray, DisposalType dt)
        {
            // A null array counts as zero items, and _itp, when present, takes the last slot. For
            // example, three array items plus _itp give four ids with _itp at index 3; both absent
            // give an empty array, and DeleteItem then makes no call.
            int itemArrayCount = _itemArray == null ? 0 : _itemArray.Length();
            int itemCount = itemArrayCount;
            if (_itp != null) {
                ++itemCount;
            }
            DeleteItemType deleteItem = new DeleteItemType();
            deleteItem.ItemIds = new BaseItemIdType[itemCount];
            for (int ii = 0; ii < itemArrayCount; ++ii) {
                deleteItem.ItemIds[ii] = (ItemIdType)_itemArray.Get(ii)._ItemId;
            }
            if (_itp != null) {
                deleteItem.ItemIds[itemCount - 1] = (ItemIdType)_itp._ItemId;
            }
            deleteItem.DeleteType = dt;
            DeleteItem(deleteItem);
        }
        /// <summary>
        /// Same as deleting one item, but cicodot tells Exchange whether to send cancellations to
        /// attendees.
        /// </summary>
        public void DeleteCalendarItem(_CalendarItemProps ciProps, DisposalType dt, CalendarItemCreateOrDeleteOperationType cicodot)
        {
            DeleteItemType deleteItem = new DeleteItemType();
            deleteItem.ItemIds = new BaseItemIdType[] { ((ItemType)ciProps).ItemId }; 
            deleteItem.DeleteType = dt;
            deleteItem.SendMeetingCancellations = cicodot;
            deleteItem.SendMeetingCancellationsSpecified = true;

            DeleteItem(deleteItem);
        }

        /// <summary>
        /// Get user availability by user display name using DN.
        /// </summary>
        /// <param name="userDn">DN of user.</param>
        /// <returns>results Array of free/busy timeslots.</returns>
        /// <returns>true if successful</returns>
        public bool GetAvailabilityByDn( string userDn,  DateTime startTime,  DateTime endTime, out FreeBusyRange[] results)
        {
            // Resolves the DN in the directory. Only a single match with an SMTP routing type
            // leads to the free/busy query; anything else returns false with null results.
            EmailAddressType address = this.ResolveEmailAddressFromDN(userDn);

            if (address != null && address.EmailAddress != null && address.RoutingType == "SMTP")
                return GetAvailability(address.EmailAddress, startTime, endTime, out results);
            else
            {
                results = null;
                return false;
            }
        }
        /// <summary>
        /// Get user availability by user email address.
        /// </summary>
        /// <param name="userEmailAddress">Email address of user.</param>
        /// <returns>results Array of free/busy timeslots.</returns>
        /// <returns>true if successful</returns>
        public bool GetAvailability(string userEmailAddress, DateTime startTime, DateTime endTime, out FreeBusyRange[] results)
        {
            // Logs the requested mailbox and window before the request is built.
            DebugLog(DebugLogLevel.DEBUG, "Service::GetAvailability - Getting user availability for " + userEmailAddress + " from " + startTime.ToString() + " to " + endTime.ToString());

            // Build the GetUserAvailability request
            GetUserAvailabilityRequestType getUserAvailabilityRequest = new GetUserAvailabilityRequestType();

            // Need to provide fake time zone since GetUserAvailability uses it to try to convert SeriailizableTimeZoneTime.
            // We don't actually need it so just use UTC
            getUserAvailabilityRequest.TimeZone = new SerializableTimeZone();
            // Bias 0 on the zone and on its standard period, so the request's zone has no standard
            // offset.
            getUserAvailabilityRequest.TimeZone.Bias = 0;
            SerializableTimeZoneTime daylightTime = new SerializableTimeZoneTime();
            daylightTime.Bias = -60;
            daylightTime.Time = "00:00:00";
            daylightTime.DayOfWeek = "Sunday";
            daylightTime.DayOrder = 0;
            daylightTime.Month = 0;
            getUserAvailabilityRequest.TimeZone.DaylightTime = daylightTime;
            SerializableTimeZoneTime standardTime = new SerializableTimeZoneTime();
            standardTime.Bias = 0;
            standardTime.Time = "00:00:00";
            standardTime.DayOfWeek = "Sunday";
            standardTime.DayOrder = 0;
            standardTime.Month = 0;
            getUserAvailabilityRequest.TimeZone.StandardTime = standardTime;

            // Exactly one mailbox is queried, as organizer, by SMTP address. The response-count
            // check and the [0] indexing below depend on this single entry.
            getUserAvailabilityRequest.MailboxDataArray = new MailboxData[1];
            MailboxData md = new MailboxData();
            md.AttendeeType = MeetingAttendeeType.Organizer;
            md.Email = new EmailAddress();
            md.Email.Address = userEmailAddress;
            md.Email.RoutingType = "SMTP";
            getUserAvailabilityRequest.MailboxDataArray[0] = md;

            // Set the options we want
            FreeBusyViewOptionsType freeBusyViewOptions = new FreeBusyViewOptionsType();

            // Set the time window we're interested in
            freeBusyViewOptions.TimeWindow = new Duration();
            // Start and end are sent as given, and the returned slots are counted from StartTime.
            freeBusyViewOptions.TimeWindow.StartTime = startTime;
            freeBusyViewOptions.TimeWindow.EndTime = endTime;

            // We only want to know whether or not a user has an item in each time slot, not what it is
            freeBusyViewOptions.RequestedView = FreeBusyViewType.MergedOnly;
            freeBusyViewOptions.RequestedViewSpecified = true;

            // Set the length of each time slot in minutes (15 is the min we can use)
            freeBusyViewOptions.MergedFreeBusyIntervalInMinutes = 15;
            freeBusyViewOptions.MergedFreeBusyIntervalInMinutesSpecified = true;

            // Add the options to the request
            getUserAvailabilityRequest.FreeBusyViewOptions = freeBusyViewOptions;

            // Make the GetUserAvailability request
            GetUserAvailabilityResponseType response = this.ewsServiceBinding.GetUserAvailability(getUserAvailabilityRequest);

            // If we don't get a response for each user we queried about then fail
            if (response.FreeBusyResponseArray.Length < getUserAvailabilityRequest.MailboxDataArray.Length)
            {
                // Fewer answers than mailboxes asked about count as failure.
                results = null;
                return false;
            }

            // Check if the response was successful
            if (response.FreeBusyResponseArray[0].ResponseMessage.ResponseCode == ResponseCodeType.NoError)
            {
                List<FreeBusyRange> ranges = new List<FreeBusyRange>();
                // MergedFreeBusy has one digit per 15-minute slot from StartTime, and each digit
                // is the legacy free/busy status for that slot.
                string intervalString = response.FreeBusyResponseArray[0].FreeBusyView.MergedFreeBusy;

                // Iterate over the string of availability query results, if a user is out of the
                // office or otherwise marked as being busy there will be an entry for it
                int intervalStart = 0;
                // Runs of equal digits become one range, and runs of '0' produce none. With
                // StartTime 09:00 and "0112": at index 2 the next digit differs, giving
                // 09:15–09:45 with status 1; at index 3 the string ends, giving 09:45–10:00 with
                // status 2.
                for (int intervalEnd = 0; intervalEnd < intervalString.Length; ++intervalEnd)
                {
                    int next = intervalEnd + 1;
                    // Need to check for end of string
                    if (next == intervalString.Length || intervalString[intervalEnd] != intervalString[next])
                    {
                        if (intervalString[intervalEnd] != '0')
                        {
                            FreeBusyRange range;
                            // The digit character is converted to its value and cast, so '2'
                            // becomes status 2.
                            range.fbStatus = (LegacyFreeBusyType)(intervalString[intervalEnd] - '0');
                            
                            // Range bounds are slot counts times 15 minutes from StartTime:
                            // intervalStart is the run's first slot and next is one past its last.
                            range.fbStartRange = (freeBusyViewOptions.TimeWindow.StartTime).AddMinutes(freeBusyViewOptions.MergedFreeBusyIntervalInMinutes * intervalStart);
                            range.fbEndRange = (freeBusyViewOptions.TimeWindow.StartTime).AddMinutes(freeBusyViewOptions.MergedFreeBusyIntervalInMinutes * next);

                            ranges.Add(range);
                        }

                        // The next run starts right after this one, whether or not this run
                        // produced a range.
                        intervalStart = next;
                    }
                }

                // A window that is free throughout returns true with null results, so callers must
                // tell success from failure by the return value, not by null.
                if(ranges.Count > 0)
                    results = ranges.ToArray();
                else
                    results = null;

                return true;
            }

            // A response code other than NoError for the mailbox returns false.
            results = null;
            return false;
        }
        #endregion
        #region GENERIC

        public bool UpdateCalendarItem(_CalendarItemProps _cip, CalendarItemUpdateOperationType ciuot, out _CalendarItemProps _refreshedCip)
        {
            CalendarItemType calItem = (CalendarItemType) _cip;
            // With no recorded changes no server call is made: the input is handed back as the
            // refreshed item and true is returned.
            if( calItem.changes.Count > 0)
            {
                UpdateItemType updateItem = new UpdateItemType();
                // Controls whether attendees are sent invitations or cancellations for this
                // change.
                updateItem.SendMeetingInvitationsOrCancellations = ciuot;
                updateItem.SendMeetingInvitationsOrCancellationsSpecified = true;

                UpdateItemResponseType response;
                // On success, the item is refetched using the id in the update response, so the
                // caller gets the server's current copy.
                if(UpdateItem( calItem, updateItem, out response))
                {
                    ResponseMessageType[] responseMessages = response.ResponseMessages.Items;
                    ItemInfoResponseMessageType messageType = (ItemInfoResponseMessageType)responseMessages[0];
                    // Reads the first item of the first response message, matching the single
                    // change sent.
                    GetCalendarItemByItemId(messageType.Items.Items[0].ItemId, out _refreshedCip);
                    return true;
                }
                else
                {
                    _refreshedCip = null;
                    return false;
                }
            }
            else
            {
                _refreshedCip = _cip;
                return true;    
            }
        }

        public bool UpdateItem(_ItemTypeProps _item)
        {
            ItemType it = (ItemType)_item;
            // Same no-change shortcut. Otherwise the item is saved without sending anything.
            if (it.changes.Count > 0)
            {
                UpdateItemType updateItem = new UpdateItemType();
                updateItem.MessageDisposition = MessageDispositionType.SaveOnly;
                updateItem.MessageDispositionSpecified = true;

                UpdateItemResponseType response;
                return UpdateItem(it, updateItem, out response);
            }
            else
            {
                return true;
            }
        }
        protected bool UpdateItem( ItemType it, UpdateItemType updateItem, out UpdateItemResponseType response )
        {
            // The item itself is the request's only change entry.
            updateItem.ItemChanges = new ItemChangeType[]{it};
            
            LogXml(updateItem);
            response = ewsServiceBinding.UpdateItem(updateItem);
            LogXml(response);

            return CheckResponse(response);
        }

        public void DebugLog(DebugLogLevel level, string logLine)
        {
            // Messages are dropped until SetUser supplies agent services.
            if (_agentServices != null) _agentServices.DebugLog(level, logLine);
        }

        public string GetError()
        {
            // Returns errors oldest first, one per call, and "" once the queue is empty.
            if (errorList.Count > 0)
            {
                string result = errorList[0];
                errorList.RemoveAt(0);
                return result;
            }
            return "";
        }

        public ResponseCodeType GetResponseCode()
        {
            return lastResponseCode;
        }

        /// <summary>
        /// Lets callers override the code recorded by CheckResponse, as GetMeetingMessage does with
        /// ErrorItemNotFound.
        /// </summary>
        public void SetResponseCode(ResponseCodeType responseCode)
        {
            lastResponseCode = responseCode;
        }

        internal void AddError(string errorDesc)
        {
            // Null or empty text is ignored; anything else is written to the debug log and queued
            // for GetError.
            if (errorDesc != null && errorDesc.Length > 0)
            {
                if (_agentServices != null) _agentServices.DebugLog(DebugLogLevel.DEBUG, errorDesc);
                errorList.Add(errorDesc);
            }
        }

        private void ResetErrors()
        {
            // Replaces the queue instead of clearing it and resets the code. Public methods that
            // report errors call this first.
            errorList = new StringCollection();
            lastResponseCode = ResponseCodeType.NoError;
        }

        private void LogXml(BaseRequestType request)
        {
        }

        private void LogXml(BaseResponseMessageType response)
        {
        }

        private void LogStack(StreamWriter writer)
        {
            writer.WriteLine();
            writer.WriteLine();
            writer.WriteLine(DateTime.Now.ToString() + " LogXml from:");

            System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace(0);
            for (int i = 1; i < stackTrace.FrameCount; i++)
            {
                System.Diagnostics.StackFrame stackFrame = stackTrace.GetFrame(i);
                writer.WriteLine("\t" + stackFrame.GetMethod());
            }
            writer.WriteLine("");
        }

        private bool CheckResponse(BaseResponseMessageType response)
        {
            // Success is decided only by the first response message's class.
            if (response.ResponseMessages.Items.Length > 0)
            {
                if (response.ResponseMessages.Items[0].ResponseClass == ResponseClassType.Success)
                {
                    return true;
                }
                else
                {
                    // Error class responses should have error codes and description messages
                    foreach (ResponseMessageType message in response.ResponseMessages.Items)
                    {
                        // Keeps the first failing code of the operation, so a later failure does
                        // not hide the one that came first.
                        if (lastResponseCode == ResponseCodeType.NoError)
                            lastResponseCode = message.ResponseCode;

                        // Every message, including any successful ones after the first, gets a
                        // line in the error queue.
                        AddError(message.GetType().FullName + " ResponseCode:" + message.ResponseCode + ", Message:" + message.MessageText);
                    }
                }
            }
            else
            {
                // An empty response counts as failure, and no response code is recorded for it.
                AddError(response.GetType().FullName + " returned no response");
            }
            return false;
        }

        private void LogSoapExceptionDetails(SoapException e)
        {
            // Only details whose first child is a ResponseCode element are examined. The three
            // impersonation codes below each log a hint; any other code logs nothing extra.
            if(e.Detail.HasChildNodes && e.Detail.FirstChild.LocalName == "ResponseCode")
            {
                string diagnosis = null;
                switch (e.Detail.FirstChild.InnerText)
                {
                    case "ErrorImpersonateUserDenied":
                        diagnosis = "The BES service account does not have impersonation rights for this user.\nPlease consult the BES installation guide for Exchange Server configuration information.";
                        break;
                    case "ErrorImpersonationDenied":
                        diagnosis = "The BES service account does not have impersonation rights on the CAS server.\nPlease consult the BES installation guide for Exchange Server configuration information.";
                        break;
                    case "ErrorImpersonationFailed":
                        diagnosis = "There is a Windows security problem with the user's account.\nIt may be be disabled, or have invalid rights.\nPlease engage IT administrative staff for this issue.";
                        break;
                }

                if (diagnosis != null)
                    DebugLog(DebugLogLevel.INFORMATIONAL, "Diagnosis: " + diagnosis);
            }
        }

        public bool CreateAttachment(_ItemIdTypeProps _parentItem, _AttachmentTypeArray _attachments)
        {
            AttachmentTypeArray attachments = (AttachmentTypeArray)_attachments;

            CreateAttachmentType createAttachment = new CreateAttachmentType();
            createAttachment.ParentItemId = (ItemIdType)_parentItem;
            // All attachments go onto the parent item in one call, and the result is
            // CheckResponse's reading of the first message.
            createAttachment.Attachments = attachments.Attachments;

            LogXml(createAttachment);
            CreateAttachmentResponseType createAttachmentResponse = ewsServiceBinding.CreateAttachment(createAttachment);
            LogXml(createAttachmentResponse);

            if (CheckResponse(createAttachmentResponse) == true)
                return true;
            else
                return false;
        }

        public bool DeleteAttachment(_AttachmentTypeArray _Ids)
        {
            DeleteAttachmentType deleteAttachment = new DeleteAttachmentType();
            // The attachment array is converted to request attachment IDs by an explicit cast.
            deleteAttachment.AttachmentIds = (RequestAttachmentIdType[]) (AttachmentTypeArray) _Ids;

            LogXml(deleteAttachment);
            DeleteAttachmentResponseType deleteAttachmentResponse = ewsServiceBinding.DeleteAttachment(deleteAttachment);
            LogXml(deleteAttachmentResponse);

            if (CheckResponse(deleteAttachmentResponse) == true)
                return true;
            else
                return false;
        }

        public bool GetAttachment(_AttachmentTypeArray _Ids, out _AttachmentTypeArray _attachments)
        {
            GetAttachmentType getAttachment = new GetAttachmentType();
            getAttachment.AttachmentIds = (RequestAttachmentIdType[])(AttachmentTypeArray) _Ids;

            LogXml(getAttachment);
            GetAttachmentResponseType getAttachmentResponse = ewsServiceBinding.GetAttachment(getAttachment);
            LogXml(getAttachmentResponse);

            if (CheckResponse(getAttachmentResponse) == true)
            {
                // After success, each response message corresponds to one requested attachment.
                // Only its first attachment is copied, into the output slot with the same index.
                if (getAttachmentResponse.ResponseMessages.Items.Length > 0)
                {
                    int index = 0;
                    _attachments = new AttachmentTypeArray(getAttachmentResponse.ResponseMessages.Items.Length);
                    foreach (ResponseMessageType messageType in getAttachmentResponse.ResponseMessages.Items)
                    {
                        AttachmentInfoResponseMessageType aiResponseMessage = (AttachmentInfoResponseMessageType)messageType;
                        _attachments.Set(index++, aiResponseMessage.Attachments[0]);
                    }
                    return true;
                }
            }
            // On failure the output is null.
            _attachments = null;
            return false;
        }

        protected ItemIdType ConvertId(int cbEntryId, byte[] entryId)
        {
            // Default destination format for conversions is EwsId
            ConvertIdType convertId = new ConvertIdType();
            // The entry id is read within the current user's mailbox, so SetUser must have run.
            // The result is null when conversion fails, with the error queued.
            convertId.DestinationFormat = IdFormatType.EwsId;

            AlternateIdType altId = new AlternateIdType( entryId, userEmailAddress );
            convertId.SourceIds = new AlternateIdBaseType[] { altId };

            ConvertIdResponseType response = ewsServiceBinding.ConvertId(convertId);
            if (CheckResponse(response))
            {
                ConvertIdResponseMessageType convertIdResponseMessage = (ConvertIdResponseMessageType)response.ResponseMessages.Items[0];
                // The converted EwsId is returned as an item id; the change key it carries is
                // kept.
                return (ItemIdType)convertIdResponseMessage.AlternateId;
            }
            return null;
        }

        #endregion
        #region INIT

        public Service()
        {
        }

        public void Init(string scpUrl, string casUrl, int logXml, int aid, string serviceAccount, string password, string domain)
        {
            // Locks on the type because nearly everything set here is static and shared by every
            // instance.
            lock (typeof(Service))
            {
                

                // Raises the default per-endpoint HTTP connection limit for the whole process to
                // 100.
                ServicePointManager.DefaultConnectionLimit = 100;


                // With an explicit account, bindings use these network credentials. Otherwise the
                // default credentials from the field initializer stay in place.
                if (serviceAccount != null && serviceAccount.Length > 0)
                {
                    serviceCrendentials = new NetworkCredential(
                        serviceAccount,
                        password,
                        domain
                        );

                    // Create a group based on the service credentials to ensure connections
                    // are not shared between different service accounts, but so that connections
                    // are reused between different agents using the same service account.  This
                    // assumes that anyone with the same service credentials is able to act as the
                    // same Connector
                    //
                    var sha1 = new System.Security.Cryptography.SHA1Managed();
                    // The group name is a SHA-1 of account, password and domain decoded as a
                    // string. Instances with the same credentials produce the same name and so
                    // share connections.
                    secureConnectionGroupName = System.Text.Encoding.Default.GetString(
                        sha1.ComputeHash(System.Text.Encoding.UTF8.GetBytes(serviceAccount + password + domain))
                        );
                }
                else
                {
                    // Without an explicit account, 64 random non-zero bytes give a group name
                    // unrelated to any credentials. Each such Init call replaces the previous
                    // name.
                    byte[] nonZeroBytes = new byte[64];
                    System.Security.Cryptography.RandomNumberGenerator.Create().GetNonZeroBytes(nonZeroBytes);
                    secureConnectionGroupName = System.Text.Encoding.Default.GetString(nonZeroBytes);
                }

                if (ServicePointManager.ServerCertificateValidationCallback == null)
                {
                    // Added only when no validation callback is installed for the process, so
                    // repeated Init calls do not stack it.
                    ServicePointManager.ServerCertificateValidationCallback += CertificateValidationCallBack;
                }

                if(autoDiscover == null)
                {
                    // Built once from the first Init's URLs; later calls with different URLs reuse
                    // it.
                    autoDiscover = new AutoDiscover(scpUrl, casUrl);

                    // XML logging is also fixed by the first Init call only.
                    bLogXml = (logXml != 0);
                }
                // agentId is the only per-instance state set here.
                agentId = aid;

                // Get the agent's ServicePoint, this is a necessary first step to connecting
                // with exchange webservices
                //
                ServicePoint p = ServicePointManager.FindServicePoint(new Uri("http://localhost"));
                // Looks up the endpoint for localhost and logs its connection limit, which
                // reflects the default set above.
                DebugLog(DebugLogLevel.INFORMATIONAL, "HTTP connection limit:" + p.ConnectionLimit);
            }
        }

        public bool SetUser(string smtpAddress, bool bCalSyncSupport, _AgentServices agentServices)
        {
            ResetErrors();

            // Agent services are set first, so DebugLog and AddError log for the rest of the call.
            _agentServices = agentServices;

            userEmailAddress = smtpAddress;

            // An absent address, including the literal "<null>", leaves the instance unbound and
            // still returns true. Methods that use ewsServiceBinding need a later SetUser with a
            // real address.
            if (smtpAddress == null || smtpAddress.Length == 0 || smtpAddress == "<null>")
            {
                ewsServiceBinding = null;
                return true;
            }

            // Create the ExchangeServiceBinding object
            ewsServiceBinding = new ExchangeServiceBinding();

            ewsServiceBinding.Credentials = serviceCrendentials;

            // Every binding uses the same static group name. With authenticated connection sharing
            // on, requests in that group can reuse connections across agents.
            ewsServiceBinding.ConnectionGroupName = secureConnectionGroupName;
            ewsServiceBinding.UnsafeAuthenticatedConnectionSharing = true;

            // Specify that we are at least Exchange 2007 SP1 schema version
            ewsServiceBinding.RequestServerVersionValue = new RequestServerVersion();
            ewsServiceBinding.RequestServerVersionValue.Version = ExchangeVersionType.Exchange2007_SP1;

            // Set up the impersonation header using the users primary SMTP address as its identity
            ExchangeImpersonationType eit = new ExchangeImpersonationType();
            ConnectingSIDType sid = new ConnectingSIDType();
            // Every request runs as the mailbox owner with this primary SMTP address, which needs
            // the service account to have impersonation rights.
            sid.PrimarySmtpAddress = smtpAddress;
            eit.ConnectingSID = sid;
            ewsServiceBinding.ExchangeImpersonation = eit;

            // Each binding gets its own cookie container, so cookies from the endpoint persist
            // across that user's calls.
            ewsServiceBinding.CookieContainer = new CookieContainer();

            // Needs Init to have created autoDiscover. GetUser receives this instance, and false
            // fails SetUser; the sync folder lookup then runs only when requested and must find
            // the folder.
            if (autoDiscover.GetUser(this) == true)
            {
                if (bCalSyncSupport == false ||  SetCalSyncSupport())
                    return true;
            }
            return false;
        }

        public int AgentId
        {
            get { return this.agentId; }
        }

        /// <summary>
        /// This is called after the opening of user's mailbox to test access
        /// Called on open (not cal sync support), so impersonation must be set before the call
        /// </summary>
        /// Normal users should have rights to read their own inboxes
        internal bool TestAccessToMailbox()
        {
            // A GetFolder on the inbox under impersonation. Any exception or failed response
            // returns false.
            try
            {
                // Attempt to test the users ability to access their own inbox
                GetFolderType getFolderRequestInbox = new GetFolderType();
                getFolderRequestInbox.FolderShape = folderIdOnly;
                getFolderRequestInbox.FolderIds = new BaseFolderIdType[1];
                getFolderRequestInbox.FolderIds[0] = DistinguishedFolderIdNameType.inbox;

                GetFolderResponseType response = ewsServiceBinding.GetFolder(getFolderRequestInbox);
                bool result = CheckResponse(response);

                DebugLog(DebugLogLevel.DEBUG, "Test access to inbox using CAS: " + ewsServiceBinding.Url + ", result: " + result);

                return result;
            }
            catch (SoapException e)
            {
                DebugLog(DebugLogLevel.INFORMATIONAL, "Service::TestAccessToMailbox Soap Exception caught: " + e.Message);
                // SOAP faults are matched to impersonation hints in the log.
                LogSoapExceptionDetails(e);
            }
            catch (Exception e)
            {
                DebugLog(DebugLogLevel.INFORMATIONAL, "Service::TestAccessToMailbox Exception caught: " + e.Message);
            }
            return false; // treat 'no response' as denied
        }

        /// <summary>
        /// This function checks the certificate chain to make sure it leads to a trusted source.
        /// </summary>
        /// <param name="sender">Unused by callback</param>
        /// <param name="certificate">certificate used to authenticate the remote party</param>
        /// <param name="chain">chain of certificate autorities associated with the remote certificate</param>
        /// <param name="sslPolicyErrors">The remote certificate is invalid according to the validation procedure</param>
        /// <returns>True if the server certificate was not in dispute, false otherwise.</returns>
        private static bool CertificateValidationCallBack(
            object sender,
            System.Security.Cryptography.X509Certificates.X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // If the certificate is a valid, signed certificate, return true.
            if (sslPolicyErrors == SslPolicyErrors.None)
            {
                // No policy errors means the certificate is accepted as is.
                return true;
            }

            // If it still don't pass, the error is due to issues in the chain.
            // Any chain status other than NoError, an untrusted self-signed root
            // included, fails the check.
            //
            if ((sslPolicyErrors & SslPolicyErrors.RemoteCertificateChainErrors) != 0 &&
                (sslPolicyErrors & SslPolicyErrors.RemoteCertificateNameMismatch) == 0)
            {
                // Only chain errors without a name mismatch reach here. The certificate is
                // accepted when every chain status entry is NoError, or when no chain status is
                // available; any other status rejects it.
                if (chain != null && chain.ChainStatus != null)
                {
                    foreach (X509ChainStatus status in chain.ChainStatus)
                    {
                        if (status.Status != X509ChainStatusFlags.NoError)
                        {
                            return (false);
                        }
                    }
                }
                return true;
            }

            // If there's an issue with the name it is propogated as is back to the
            // caller
            return false;
        }

        #endregion
        #region CAL SYNC

        public static void ClearCachedUserCalSyncFolder(string userEmailAddress)
        {
            // Locks the same dictionary as GetCalSyncFolderId, so the next lookup for this address
            // searches the mailbox again.
            lock(userCalSyncFolder)
            {
                userCalSyncFolder.Remove(userEmailAddress);
            }
        }

        protected bool SetCalSyncSupport()
        {
            // True only when the lookup, cached or fresh, produced an id.
            GetCalSyncFolderId();
            return calSyncFolderId != null;
        }

        public void NewCalSyncItem(out _ItemTypeProps iProps)
        {
            ItemType it = new ItemType();
            // Only the class is set; callers fill the sync properties before passing the item to
            // CreateCalSyncItem.
            it.ItemClass = calSyncStateMessageClass;
            iProps = it;
        }

        public void CreateCalSyncItem(_ItemTypeProps iProps)
        {
            CreateItemType createItem = new CreateItemType();
            createItem.MessageDisposition = MessageDispositionType.SaveOnly;
            createItem.MessageDispositionSpecified = true;
            // Saved, not sent, into this instance's sync folder, so calSyncFolderId must already
            // have been found. The response is only logged.
            createItem.SavedItemFolderId = calSyncFolderId;
            createItem.Items = (ItemType)iProps;
            LogXml(createItem);
            CreateItemResponseType response = ewsServiceBinding.CreateItem(createItem);
            LogXml(response);
        }

        /// <summary>
        /// Get this user's calendar sync folder ID.
        /// N.B. Currently this method assumes it requires impersonating the owner of the sync folder.
        ///      If it were to use it's own permissions (e.g. a call query) this may be done more efficiently.
        /// </summary>
        /// <returns>calSyncFolderId Folder ID of calsync folder found or null id not found.</returns>
        protected void GetCalSyncFolderId()
        {
            // Cleared first so a failed lookup leaves null instead of an earlier value.
            calSyncFolderId = null;

            // The lock is held only while the cache is read or written. The EWS calls run outside
            // it, so two callers may search at once, and the later store wins.
            lock (userCalSyncFolder)
            {
                // It is unlikely that the calSyncFolderId will change during the process so we cache and reuse it
                if (userCalSyncFolder.TryGetValue(userEmailAddress, out calSyncFolderId))
                    return;
            }

            // Searching needs a resolved endpoint; with an empty Url nothing is searched and null
            // is cached.
            if (ewsServiceBinding.Url.Length > 0)
            {
                try
                {
                    // Find the root folder
                    FindFolderResponseType findFolder = ewsServiceBinding.FindFolder(new FindFolderType(
                        folderIdOnly,
                        new IsEqualToType(UnindexedFieldURIType.folderDisplayName, "BlackBerryHandheldInfo"),
                        new BaseFolderIdType[] { DistinguishedFolderIdNameType.root }));

                    // Find the CalSync folder
                    BaseFolderType folder = findFolder.GetFirstFolder();
                    // The sync folder is searched only under the first match of the named folder
                    // beneath the mailbox root.
                    if (folder != null)
                    {
                        findFolder = ewsServiceBinding.FindFolder(new FindFolderType(
                           folderIdOnly,
                           new IsEqualToType(UnindexedFieldURIType.folderDisplayName, "BlackBerryCalSyncState"),
                           new BaseFolderIdType[] { (BaseFolderIdType)folder }));

                        // The first match is cast to FolderIdType; no match gives null.
                        calSyncFolderId = (FolderIdType)findFolder.GetFirstFolder();
                    }
                }
                catch (Exception e)
                {
                    // It's not really an error if the folders do not exist, this check is always performed so this overly noisy exception may resolved by / or associated with other calls, just log and continue as always
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncFolderId exception caught: " + e.Message);
                }
            }

            lock (userCalSyncFolder)
            {
                // Storing null too means a missing folder is searched for once per process per
                // address.
                userCalSyncFolder[userEmailAddress] = calSyncFolderId; // Cache it however the Get succeeded i.e. don't keep trying
            }
        }
        #endregion

        protected void PopulateParentAndChildCalSyncMessages(List<ItemType> responseItems, out _ItemTypeProps _parentItem, out _ItemTypePropsArray _itemArray)
        {
            // Both outputs stay null for an empty result.
            _parentItem = null;
            _itemArray = null;
            if (responseItems.Count > 0)
            {
                int itemCount = 0;
                ItemType[] childArray = new ItemType[responseItems.Count];
                int refId, parentRefId;
                foreach (ItemType tempItem in responseItems)
                {
                    tempItem.GetLongProperty(MapiProp.PR_RIM_SYNC_REF_ID, out refId);
                    tempItem.GetLongProperty(MapiProp.PR_RIM_SYNC_PARENT_REF_ID, out parentRefId);

                    // An entry whose ref id equals its parent ref id is the parent, and if several
                    // qualify the last one wins. All others are children, kept in result order.
                    if (refId == parentRefId)
                    {
                        _parentItem = tempItem;
                    }
                    else
                    {
                        childArray[itemCount++] = tempItem;
                    }
                }
                // Children are copied into an array of exactly itemCount. With no children
                // _itemArray stays null, even when a parent was found.
                if (itemCount > 0)
                {
                    ArrayOfRealItemsType itemArray = new ArrayOfRealItemsType();
                    itemArray.Items = new ItemType[itemCount];
                    for (int ii = 0; ii < itemCount; ++ii)
                    {
                        itemArray.Items[ii] = childArray[ii];
                    }
                    _itemArray = itemArray;
                }
            }
        }

        #region CAL SYNC DELETION

        /// <summary>
        /// Get a list of calendar item IDs from the handheld calendar for the calendar sync comparison.
        /// </summary>
        /// <returns>calendarItemIdentifiers OUTPUT List of calendar item IDs.</returns>
        protected void GetCalendarItemSourceKeysAndGoids(Dictionary<string, object> calendarItemIdentifiers)
        {
            // Resets errors so the GetError text in a failure message below comes from this search
            // alone.
            ResetErrors();

            ItemResponseShapeType shape = new ItemResponseShapeType(
                DefaultShapeNamesType.IdOnly,
                new BasePathToElementType[]
                    {
                        UnindexedFieldURIType.itemItemClass,
                        MapiProp.PR_SOURCE_KEY,
                        MapiProp.PR_MEETING_ITEM_GOID, // Will override GOID with ParentGoid for occurrence instances
                        MapiProp.PR_MEETING_ITEM_PARENT_GOID
                    });

            List<ItemType> responseItems;
            // Pages through the whole calendar with no restriction; the class and property
            // filtering happens in the loop below.
            bool result = FindItem(new FindItemType( shape, null, new BaseFolderIdType[] { DistinguishedFolderIdNameType.calendar }), out responseItems);
            if (!result)
            {
                string error = "Service::GetCalendarItemSourceKeysAndGoids FindItem failed: " + GetError();
                DebugLog(DebugLogLevel.WARNING, error);
                // Failure throws, and GetInactiveCalSyncItems catches it.
                throw new Exception(error);
            }

            DebugLog(DebugLogLevel.DEBUG, "Service::GetCalendarItemSourceKeysAndGoids found " + responseItems.Count + " in calendar");

            if (responseItems.Count == 0)
                return;


            // We've got indexing requirements and restrictions so have to search and filter manually
            foreach (ItemType calendarItem in responseItems)
            {
                // Items without a class, or whose class does not start with the appointment class,
                // are skipped.
                if (calendarItem.ItemClass == null || calendarItem.ItemClass.StartsWith(calendarMessageClass, StringComparison.OrdinalIgnoreCase) == false)
                    continue;

                object val = calendarItem.GetExtendedPropertyValue(MapiProp.PR_SOURCE_KEY);
                // Items without a string source key add nothing, not even their GOID.
                if (val is string)
                {
                    // Check for both GOID and ParentGOID
                    object tmpGoid = calendarItem.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_GOID);
                    // The GOID takes priority, and the parent GOID is the fallback for items that
                    // have none.
                    if(tmpGoid == null)
                        tmpGoid = calendarItem.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_PARENT_GOID);

                    // Add the parent GOID if any
                    if (tmpGoid is string)
                    {
                        // GOIDs and source keys share one key space with unused null values. A
                        // duplicate key is logged and not added again.
                        if (calendarItemIdentifiers.ContainsKey((string)tmpGoid) == true)
                            DebugLog(DebugLogLevel.DEBUG, "Service::GetCalendarItemSourceKeysAndGoids found calendar item with duplicate GOID '" + (string)tmpGoid + "', source key '" + (string)val + "', OTA sync errors may occur");
                        else
                            calendarItemIdentifiers.Add((string)tmpGoid, null);
                    }

                    // Add the source key if any
                    if (calendarItemIdentifiers.ContainsKey((string)val) == true)
                        DebugLog(DebugLogLevel.DEBUG, "Service::GetCalendarItemSourceKeysAndGoids found calendar item with duplicate SourceKey '" + (string)val + "', OTA sync errors may occur");
                    else
                        calendarItemIdentifiers.Add((string)val, null);
                }
            }
        }

        /// <summary>
        /// Get a list of inactive calendar sync items ("RIM.BlackBerry.CalSync") which are in the cal sync folder but have no corresponding paired item in the calendar.
        /// </summary>
        /// <param name="inactiveItems">calendarItemIdentifiers Input list of calendar items in the handheld.</param>
        /// <param name="expiredItems">OUTPUT List of expired calendar sync items to delete.</param>
        /// <returns>inactiveItems Output list of calsync items to delete.</returns>
        protected void GetCalSyncItemsToDelete(Dictionary<string, object> calendarItemIdentifiers, StringCollection inactiveItems, Dictionary<int, ItemIdType> expiredItems, List<ItemIdType> invalidItems)
        {
            // Entries whose recorded end date is more than 60 days before now count as expired.
            // For example, a run at noon on day 100 expires anything ending before noon on day 40.
            DateTime utcNow = DateTime.UtcNow;

            // Expiry is fixed at 60 days for now
            DateTime endDateBackstop = utcNow.AddDays(-60);

            // Get the folder from inside msgstore root/'BlackBerryHandheldInfo'/'BlackBerryCalSyncState'
            // and find all RIM.BlackBerry.CalSync messages within.
            ItemResponseShapeType calSyncResponseShape = new ItemResponseShapeType(
                DefaultShapeNamesType.IdOnly,
                new BasePathToElementType[]
                    {
                        UnindexedFieldURIType.itemItemClass,
                        MapiProp.PR_RIM_SYNC_ENTRYID,
                        MapiProp.PR_RIM_SYNC_SOURCE_KEY,
                        MapiProp.PR_RIM_SYNC_MS_GOID,
                        MapiProp.PR_RIM_SYNC_REF_ID,
                        MapiProp.PR_RIM_SYNC_PARENT_REF_ID,
                        MapiProp.PR_RIM_SYNC_END_DATE
                    });

            // The local calSyncResponseShape hides the static field, so this search fetches only
            // the properties needed to classify entries.
            List<ItemType> responseItems;
            // Paged search of the sync folder restricted to the sync class; a failure throws.
            bool result = FindItem(
                new FindItemType(
                    calSyncResponseShape,
                    new IsEqualToType(
                        UnindexedFieldURIType.itemItemClass,
                        calSyncStateMessageClass),
                    new BaseFolderIdType[] { calSyncFolderId }), out responseItems);
            if (!result)
            {
                string error = "Service::GetCalSyncItemsToDelete FindItem failed: " + GetError();
                DebugLog(DebugLogLevel.WARNING, error);
                throw new Exception(error);
            }

            DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete found " + responseItems.Count + " to process");

            if (responseItems.Count == 0)
                return;

            // Maps a parent ref id to one child ref id. A parent with several children keeps the
            // last one seen, which is enough to show it has a child.
            Dictionary<int, int> childRefIdParentRefIdMap = new Dictionary<int, int>();
            // Ref ids of parent entries that passed the key check earlier in this pass.
            List<int> processed = new List<int>();
            foreach (ItemType tempItem in responseItems)
            {
                // Ignore entries with no RefId, this is a sync state we don't understand, so we should not attempt to delete it
                int refId;
                tempItem.GetLongProperty(MapiProp.PR_RIM_SYNC_REF_ID, out refId);
                // Ref id 0 means the property is absent or zero. Such entries go to invalidItems,
                // which GetInactiveCalSyncItems hard-deletes.
                if (refId == 0)
                {
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete found item with no RefId");
                    invalidItems.Add(tempItem.ItemId);
                    continue;
                }

                // Check for expiry
                DateTime endDate;
                tempItem.GetDateTimeProperty(MapiProp.PR_RIM_SYNC_END_DATE, out endDate);
                // A zero FILETIME end date means no end was recorded, so the entry never expires
                // by date.
                if (endDate != ItemType.ZeroFILETIME && endDate < endDateBackstop)
                {
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete found expired item ending earlier than " + endDateBackstop.ToString() + ", RefId: " + refId);
                    // Expired entries skip every later check, so an expired child is never
                    // recorded and does not keep its parent.
                    expiredItems[refId] = tempItem.ItemId;
                    continue;
                }

                // Keep children
                int parentRefId;
                tempItem.GetLongProperty(MapiProp.PR_RIM_SYNC_PARENT_REF_ID, out parentRefId);
                // Children are recorded against their parent and never reported as inactive.
                if (refId != parentRefId)
                {
                    childRefIdParentRefIdMap[parentRefId] = refId;
                    continue;
                }


                // The calendar item that this refers to is in the handheld, we cannot delete it
                object tmpGoid = tempItem.GetExtendedPropertyValue(MapiProp.PR_RIM_SYNC_MS_GOID);
                object sourceKey = tempItem.GetExtendedPropertyValue(MapiProp.PR_RIM_SYNC_SOURCE_KEY);
                object entryId = tempItem.GetExtendedPropertyValue(MapiProp.PR_RIM_SYNC_ENTRYID);

                // A parent missing either its source key or its entry id is not compared with the
                // calendar.
                if (sourceKey is string == false || entryId is string == false)
                {
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete missing " + (sourceKey is string ? "entry Id" : "source key") + " in calendar sync table entry, RefId: " + refId);
                    // List<int>.Find returns 0 when nothing matches, and refId is non-zero here.
                    // The test is therefore true only when an entry with this ref id was added to
                    // processed earlier in this pass.
                    if (processed.Find(delegate(int x) { return x == refId; }) != 0)
                    {
                        // Log for any second pass over an invalid sync state entry, so there is a record if it was around
                        // for multiple syncs, but don't keep logging every sync after that
                        invalidItems.Add(tempItem.ItemId);
                    }
                    continue;
                }

                processed.Add(refId);
                // The GOID is preferred as the lookup key, with the source key as fallback,
                // matching how GetCalendarItemSourceKeysAndGoids filled the dictionary.
                if (calendarItemIdentifiers.ContainsKey((string)(tmpGoid is string ? tmpGoid : sourceKey)))
                {
                    continue;
                }

                // Inactive entries are not deleted here; their source keys are handed back for the
                // caller to report.
                DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete found inactive item, RefId: " + refId);
                // The item is not in the handheld calendar, we may hard delete it
                inactiveItems.Add((string)sourceKey);
            }

            // Remove expired items that have non-expired children
            if (expiredItems.Count > 0)
            {
                // An expired parent with a non-expired child is taken out of expiredItems and
                // kept.
                foreach (KeyValuePair<int, int> kvp in childRefIdParentRefIdMap)
                {
                    if (expiredItems.ContainsKey(kvp.Key))
                    {
                        DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete keeping expired parent item, RefId: " + kvp.Key + " because of active child item, RefId: " + kvp.Value);
                        expiredItems.Remove(kvp.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Determine and delete inactive calendar sync state items.
        /// </summary>
        public void GetInactiveCalSyncItems(out _InactiveCalSyncItemArray _InactiveCalSyncItems)
        {
            // Stays null when nothing is inactive or when any step throws; exceptions are logged,
            // not rethrown.
            _InactiveCalSyncItems = null;
            try
            {
                // Get the list of calendar item identifiers in the calendar
                // Get up to date calendar items
                Dictionary<string, object> calendarItemIdentifiers = new Dictionary<string, object>();
                // The calendar identifiers must be filled first, because GetCalSyncItemsToDelete
                // compares every sync entry against this dictionary.
                GetCalendarItemSourceKeysAndGoids(calendarItemIdentifiers);

                // Compare calSync Items to calendar items
                // Check for expiry at the same time
                // Batch delete the items that are not in the calendar
                // Set the items that are not in the calendar to return to the client
                Dictionary<int, ItemIdType> expiredItems = new Dictionary<int, ItemIdType>();
                List<ItemIdType> invalidItems = new List<ItemIdType>();
                StringCollection inactiveItems = new StringCollection();
                GetCalSyncItemsToDelete(calendarItemIdentifiers, inactiveItems, expiredItems, invalidItems);

                // Delete expired and batch delete unpaired calSync messages
                if (expiredItems.Count > 0 || invalidItems.Count > 0)
                {
                    // Expired and invalid entries go into one hard-delete request. For example, 2
                    // expired and 1 invalid give a 3-id array with the expired ids first.
                    int deleteCount = expiredItems.Count + invalidItems.Count;
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetInactiveCalSyncItems will delete " + deleteCount + " items");
                    DeleteItemType deleteItem = new DeleteItemType();
                    deleteItem.ItemIds = new BaseItemIdType[deleteCount];
                    int ii = 0;
                    foreach (KeyValuePair<int, ItemIdType> kvp in expiredItems)
                    {
                        deleteItem.ItemIds[ii++] = kvp.Value;
                    }
                    foreach (ItemIdType iiType in invalidItems)
                    {
                        deleteItem.ItemIds[ii++] = iiType;
                    }
                    deleteItem.DeleteType = DisposalType.HardDelete;
                    DeleteItem(deleteItem);
                }

                if (inactiveItems.Count > 0)
                {
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetInactiveCalSyncItems found " + inactiveItems.Count + " inactive items");

                    // Transfer the ids of messages that were not deleted in the temp array into real array to send back
                    InactiveCalSyncItems inactiveCalSyncItems = new InactiveCalSyncItems(inactiveItems.Count);
                    int itemCount = 0;
                    foreach (string itemId in inactiveItems)
                    {
                        // Source keys were read in Base64 form, so they are decoded back to bytes
                        // for the caller. A malformed string throws, and the catch below leaves
                        // the output null.
                        inactiveCalSyncItems.items[itemCount++] = new InactiveCalSyncItem(Convert.FromBase64String(itemId));
                    }

                    _InactiveCalSyncItems = inactiveCalSyncItems;
                }
                // else there were no entries in the temporary array, so no messages to delete
            }
            catch (Exception e)
            {
                DebugLog(DebugLogLevel.INFORMATIONAL, "Service::GetInactiveCalSyncItems Exception: " + e.Message);
            }
        }
 
        /// <summary>
        /// Get calsync messages by parent RefId.
        /// </summary>
        public void GetCalSyncMessagesByParentRefId(int parentRefId, out _ItemTypeProps _parentItem, out _ItemTypePropsArray _itemArray)
        {
            // Restricts on the parent ref id, as a long, and the sync class within this instance's
            // sync folder. A failed search throws, while no match gives null outputs.
            RestrictionType restrictions = new AndType(
                new IsEqualToType(MapiProp.PR_RIM_SYNC_PARENT_REF_ID, (long)parentRefId),
                new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)
            );
            List<ItemType> responseItems;
            bool result = FindItem(new FindItemType(calSyncResponseShape, restrictions, new BaseFolderIdType[] { calSyncFolderId }), out responseItems);
            if (!result)
            {
                string error = "Service::GetCalSyncMessagesByParentRefId FindItem failed: " + GetError();
                DebugLog(DebugLogLevel.WARNING, error);
                throw new Exception(error);
            }
            // Splits the matches into the parent, whose ref id equals its parent ref id, and its
            // children.
            PopulateParentAndChildCalSyncMessages(responseItems, out _parentItem, out _itemArray);
        }

        /// <summary>
        /// Get calsync messages by source key.
        /// </summary>
        public void GetCalSyncMessagesBySourceKey(int cbSourceKey, byte[] sourceKey, out _ItemTypeProps _parentItem, out _ItemTypePropsArray _itemArray)
        {
            // The source key is compared in Base64 form, the form EWS uses for binary property
            // values.
            RestrictionType restrictions = new AndType(
                new IsEqualToType(MapiProp.PR_RIM_SYNC_SOURCE_KEY, Convert.ToBase64String(sourceKey)),
                new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)
            );
            List<ItemType> responseItems;
            bool result = FindItem(new FindItemType(calSyncResponseShape, restrictions, new BaseFolderIdType[] { calSyncFolderId }), out responseItems);
            if (!result)
            {
                string error = "Service::GetCalSyncMessagesBySourceKey FindItem failed: " + GetError();
                DebugLog(DebugLogLevel.WARNING, error);
                throw new Exception(error);
            }
            PopulateParentAndChildCalSyncMessages(responseItems, out _parentItem, out _itemArray);
        }

        /// <summary>
        /// Get calsync message by GOID.
        /// </summary>
        public void GetCalSyncMessagesByGoid(int cbGoid, byte[] goidVal, out _ItemTypeProps _parentItem, out _ItemTypePropsArray _itemArray)
        {
            // Same lookup as by source key, matching the GOID sync property in Base64 form.
            RestrictionType restrictions = new AndType(
                new IsEqualToType(MapiProp.PR_RIM_SYNC_MS_GOID, Convert.ToBase64String(goidVal)),
                new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)
            );
            List<ItemType> responseItems;
            bool result = FindItem(new FindItemType(calSyncResponseShape, restrictions, new BaseFolderIdType[] { calSyncFolderId }), out responseItems);
            if (!result)
            {
                string error = "Service::GetCalSyncMessagesByGoid FindItem failed: " + GetError();
                DebugLog(DebugLogLevel.WARNING, error);
                throw new Exception(error);
            }
            PopulateParentAndChildCalSyncMessages(responseItems, out _parentItem, out _itemArray);
        }

        /// <summary>
        /// Get calsync message by ref ID.
        /// </summary>
        public void GetCalSyncMessageByRefId(int refId, out _ItemTypeProps _item)
        {
            // Restricts on one ref id and the sync class; a failed search throws.
            RestrictionType restrictions = new AndType(
                new IsEqualToType(MapiProp.PR_RIM_SYNC_REF_ID, (long)refId),
                new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)
            );
            List<ItemType> responseItems;
            bool result = FindItem(new FindItemType(calSyncResponseShape, restrictions, new BaseFolderIdType[] { calSyncFolderId }), out responseItems);
            if (!result)
            {
                string error = "Service::GetCalSyncMessageByRefId FindItem failed: " + GetError();
                DebugLog(DebugLogLevel.WARNING, error);
                throw new Exception(error);
            }

            // Only the first match is returned, and null when there is none.
            _item = responseItems.Count > 0 ? responseItems[0] : null;
        }

        /// <summary>
        /// Get calsync message by and parent ref ID.
        /// </summary>
        public void GetCalSyncMessagesByRefId(int refId, int parentRefId, out _ItemTypeProps _item, out _ItemTypeProps _parentItem)
        {
            _item = null;
            _parentItem = null;
            GetCalSyncMessageByRefId(refId, out _item);
            // When refId equals parentRefId the entry is its own parent, so one lookup fills both
            // outputs.
            if (parentRefId != refId)
            {
                GetCalSyncMessageByRefId(parentRefId, out _parentItem);
            }
            else
            {
                _parentItem = _item;
            }
        }

        /// <summary>
        /// Get the calsync item and possibly the rolling up node by source key and instance.
        /// </summary>
        public void GetCalSyncMessagesBySourceKeyAndInstance(int cbSourceKey, byte[] sourceKey, DateTime instanceDate, out _ItemTypeProps _item, out _ItemTypeProps _parentItem)
        {
            _item = null;
            _parentItem = null;
            // Matches either the entry for this exact instance date or the rolled-up master, whose
            // instance date is the zero FILETIME, for the same source key.
            RestrictionType restrictions = new AndType(
                new IsEqualToType(MapiProp.PR_RIM_SYNC_SOURCE_KEY, Convert.ToBase64String(sourceKey)),
                new OrType(
                    new IsEqualToType(MapiProp.PR_RIM_SYNC_INSTANCE_DATE, instanceDate), // Individual instance
                    new IsEqualToType(MapiProp.PR_RIM_SYNC_INSTANCE_DATE, ItemType.ZeroFILETIME)  // Rolled up master
                ),
                new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)
            );
            List<ItemType> responseItems;
            bool result = FindItem(new FindItemType(calSyncResponseShape, restrictions, new BaseFolderIdType[] { calSyncFolderId }), out responseItems);
            if (!result)
            {
                string error = "Service::GetCalSyncMessagesBySourceKeyAndInstance FindItem failed: " + GetError();
                DebugLog(DebugLogLevel.WARNING, error);
                throw new Exception(error);
            }

            // At most two results are examined. The zero-date one becomes _parentItem and any
            // other becomes _item; if both have real dates, the second replaces the first.
            for (int ii = 0; ii < 2 && ii < responseItems.Count; ++ii)
            {
                ItemType item = responseItems[ii];
                if (item == null)
                {
                    continue;
                }

                DateTime instanceDateTime;
                item.GetDateTimeProperty(MapiProp.PR_RIM_SYNC_INSTANCE_DATE, out instanceDateTime);
                if (instanceDateTime == ItemType.ZeroFILETIME)
                {
                    _parentItem = item;
                }
                else
                {
                    _item = item;
                }
            }
        }

        /// <summary>
        /// Get the calsync item and possibly the rolling up node by GOID and instance.
        /// </summary>
        public void GetCalSyncMessagesByGoidAndInstance(int cbGoid, byte[] goidVal, DateTime instanceDate, out _ItemTypeProps _item, out _ItemTypeProps _parentItem)
        {
            _item = null;
            _parentItem = null;
            // Same as the source-key variant, but keyed on the Base64 GOID.
            RestrictionType restrictions = new AndType(
                new IsEqualToType(MapiProp.PR_RIM_SYNC_MS_GOID, Convert.ToBase64String(goidVal)),
                new OrType(
                    new IsEqualToType(MapiProp.PR_RIM_SYNC_INSTANCE_DATE, instanceDate), // Individual instance
                    new IsEqualToType(MapiProp.PR_RIM_SYNC_INSTANCE_DATE, ItemType.ZeroFILETIME)  // Rolled up master
                ),
                new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)
            );
            List<ItemType> responseItems;
            bool result = FindItem(new FindItemType(calSyncResponseShape, restrictions, new BaseFolderIdType[] { calSyncFolderId }), out responseItems);
            if (!result)
            {
                string error = "Service::GetCalSyncMessagesByGoidAndInstance FindItem failed: " + GetError();
                DebugLog(DebugLogLevel.WARNING, error);
                throw new Exception(error);
            }

            // Same two-result split as the source-key variant: a zero instance date marks the
            // rolled-up master.
            for (int ii = 0; ii < 2 && ii < responseItems.Count; ++ii)
            {
                ItemType item = responseItems[ii];
                if (item == null)
                {
                    continue;
                }

                DateTime instanceDateTime;
                item.GetDateTimeProperty(MapiProp.PR_RIM_SYNC_INSTANCE_DATE, out instanceDateTime);
                if (instanceDateTime == ItemType.ZeroFILETIME)
                {
                    _parentItem = item;
                }
                else
                {
                    _item = item;
                }
            }
        }

        /// <summary>
        /// Get calsync messages that may have timed out, which we can delete and allow it to be resent.
        /// The caller uses a 5-seconds-less-than-a-day threshold before using results from this method, as GetUpdatedItems does 
        /// not deliver all bits of state in a sync req, so we don't want to purge typical in-progress syncs, just those that have timed out.
        /// </summary>
        public void GetCalSyncMessagesInProgress( out _InProgressItemsArray _InProgressItems )
        {
            // Null when no entries are flagged or when anything throws.
            _InProgressItems = null;

            try
            {
                int deleteInProgressSyncCount = 0;

                ItemResponseShapeType shape = new ItemResponseShapeType(
                    DefaultShapeNamesType.IdOnly,
                    new BasePathToElementType[]
                    {
                        MapiProp.PR_RIM_SYNC_ENTRYID,
                        MapiProp.PR_RIM_SYNC_SOURCE_KEY,
                        MapiProp.PR_RIM_SYNC_MODIFY_IN_PROGRESS
                    });

                // Selects entries whose modify-in-progress flag equals 1 and that have the sync
                // class; the delete-in-progress flag is not used.
                RestrictionType restrictions = new AndType(
                    new IsEqualToType(MapiProp.PR_RIM_SYNC_MODIFY_IN_PROGRESS, 0x1), // true
                    new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)
                );

                List<ItemType> responseItems;

                // Get calsync messages that may have timed out (a day expressed more accurately from the calling method).
                // GetUpdatedItems does not provide progress values (as AIT_SYNC_STATUS is deprecated for Exchange)
                // so we can't tell whether an in-progress sate is just that, maybe waiting in a queue,
                // or if meant to be 100% processed and in leaked/corrupt state
                bool result = FindItem(new FindItemType(shape, restrictions, new BaseFolderIdType[] { calSyncFolderId }), out responseItems);
                if (!result)
                {
                    string error = "Service::GetCalSyncMessagesInProgress FindItem failed: " + GetError();
                    DebugLog(DebugLogLevel.WARNING, error);
                    // Thrown only to reach the catch below, which logs the error and leaves the
                    // output null.
                    throw new Exception(error);                   
                }

                // Collect and report in-progress items to the client
                if (responseItems.Count > 0)
                {
                    InProgressItems list = new InProgressItems(responseItems.Count);
                    // The output is assigned before it is filled, so an exception partway through
                    // the loop returns a partly filled list.
                    _InProgressItems = list;

                    InProgressItem sync = null;
                    uint oJUNK; // not in use by this call
                    foreach (ItemType tempItem in responseItems)
                    {
                        sync = new InProgressItem();

                        // Only the byte arrays are kept; the length outputs go into oJUNK and are
                        // discarded.
                        tempItem.GetBinaryProperty(MapiProp.PR_RIM_SYNC_ENTRYID, out oJUNK, out sync.entryId);
                        tempItem.GetBinaryProperty(MapiProp.PR_RIM_SYNC_SOURCE_KEY, out oJUNK, out sync.sourceKey);

                        list.items[deleteInProgressSyncCount++] = sync;
                    }
                }

                // The count equals the number of slots filled.
                DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncMessagesInProgress found " + deleteInProgressSyncCount + " modifies in progress");
            }
            catch (Exception e)
            {
                DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncMessagesInProgress Exception: " + e.ToString());
            }
        }
        #endregion

        public void NewCalendarItem(out _CalendarItemProps ciProps)
        {
            CalendarItemType cit = new CalendarItemType();
            // New items ask attendees for responses by default; callers can change this before
            // CreateCalendarItem.
            cit.IsResponseRequested = true;
            cit.IsResponseRequestedSpecified = true;
            ciProps = cit;
        }

        public bool CreateCalendarItem(_CalendarItemProps _cip, CalendarItemCreateOrDeleteOperationType cicodot, out _CalendarItemProps _refreshedCip)
        {
            CreateItemType createItem = new CreateItemType();
            // cicodot controls whether invitations are sent, and the item is saved in the default
            // calendar.
            createItem.SendMeetingInvitations = cicodot;
            createItem.SendMeetingInvitationsSpecified = true;
            createItem.SavedItemFolderId = DistinguishedFolderIdNameType.calendar;
            createItem.Items = (CalendarItemType)_cip;
            LogXml(createItem);
            CreateItemResponseType response = ewsServiceBinding.CreateItem(createItem);
            LogXml(response);

            if (CheckResponse(response))
            {
                ResponseMessageType[] responseMessages = response.ResponseMessages.Items;
                ItemInfoResponseMessageType messageType = (ItemInfoResponseMessageType)responseMessages[0];
                // Refetched using the id from the create response, so the caller gets the
                // server-assigned id and properties.
                GetCalendarItemByItemId(messageType.Items.Items[0].ItemId, out _refreshedCip);
                return true;
            }
            _refreshedCip = null;
            return false;
        }

        public void SetNotificationService(string url, int sf, int wd)
        {
            // Subscribe reads these values, so this must run before it.
            statusFrequency = sf;
            waitDuration = wd;
            notificationUrl = url;
        }

        public void Subscribe(string wm, bool includeCalendar, out string subscriptionId, out string watermark)
        {
            // Push subscription starting from watermark wm on inbox and sent items. The calendar
            // is watched only when includeCalendar is true.
            SubscribeResponseType response = ewsServiceBinding.Subscribe(
                (SubscribeType)(includeCalendar ?
                    new PushSubscriptionRequestType(statusFrequency, notificationUrl, wm, new BaseFolderIdType[] { DistinguishedFolderIdNameType.inbox, DistinguishedFolderIdNameType.sentitems, DistinguishedFolderIdNameType.calendar }) :
                    new PushSubscriptionRequestType(statusFrequency, notificationUrl, wm, new BaseFolderIdType[] {DistinguishedFolderIdNameType.inbox, DistinguishedFolderIdNameType.sentitems})
                )
            );

            // The subscription id and new watermark from the response are passed back to the
            // caller.
            SubscribeResponseMessageType message = response.GetSubscribeResponse();
            subscriptionId = message.SubscriptionId;
            watermark = message.Watermark;
        }
    };
}
