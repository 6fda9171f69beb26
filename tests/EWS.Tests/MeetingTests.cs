/*
 * Tests a mailbox-bound Service against users, folders and lists registered through the Exchange
 * helper, in two xUnit classes. AttendeeTests checks how ConsolidateAttendees merges the three
 * attendee lists of a calendar item, resolves bare names, expands lists and reports truncation.
 * MeetingTests covers fetching meeting messages (including retries and queued errors), sending
 * responses, forwarding, free/busy ranges and attachments. Private helpers build calendar items,
 * attendees and requests, and turn results into strings so each assertion compares plain arrays.
 * Each test uses addresses and ids with a prefix of its own.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using EWS.EWS;
using Xunit;

namespace EWS.Tests
{
    /// <summary>
    /// ConsolidateAttendees, the attendees of a calendar item's three lists made into one list for
    /// the host (AttendeeTypePropsArray), with names resolved and private lists expanded.
    /// </summary>
    public class AttendeeTests
    {
        /// <summary>
        /// The consolidation is run bound to this mailbox, and Meeting sets it as every item's
        /// organizer, so a test can check that the organizer is dropped from the results.
        /// </summary>
        private const string Organizer = "att.org@example.test";
        private const string Ann = "att.ann@example.test";
        private const string Bea = "att.bea@example.test";

        static AttendeeTests()
        {
            // Registered once, before the first test of the class runs. The twin1/twin2 pair gives
            // the prefix att.unrouted.twin two matches, while solo gives its prefix exactly one.
            // att.outer holds Ann, att.inner and an address outside the registry, and att.inner
            // holds Bea and att.outer, so the two lists contain each other.
            Exchange.Add(Exchange.User(Organizer), Exchange.User(Ann), Exchange.User(Bea), Exchange.User("att.unrouted.solo@example.test"),
                Exchange.User("att.unrouted.twin1@example.test"), Exchange.User("att.unrouted.twin2@example.test"),
                "<DistributionList Id=\"att-outer\" Address=\"att.outer@example.test\" DisplayName=\"att.outer\"><Member Address=\"" + Ann + "\"/>" +
                "<Member Address=\"att.inner@example.test\"/><Member Address=\"guest@partner.test\"/></DistributionList>",
                "<DistributionList Id=\"att-inner\" Address=\"att.inner@example.test\" DisplayName=\"att.inner\"><Member Address=\"" + Bea + "\"/>" +
                "<Member Address=\"att.outer@example.test\"/></DistributionList>");
        }

        [Fact]
        public void AttendeesOfTheThreeListsAreConsolidated()
        {
            bool truncated;
            // One attendee in each of the required, optional and resource lists. The output keeps
            // that order, and the room has no response set, so it reads back as Unknown. Three
            // results stay under the limit of 10, so truncated stays false.
            string[] attendees = Consolidate(Meeting(new[] { Attendee(Exchange.Mailbox(Ann), ResponseTypeType.Accept) },
                new[] { Attendee(Exchange.Mailbox(Bea), ResponseTypeType.Tentative) }, new[] { Attendee(Exchange.Mailbox("att.room@example.test")) }),
                10, false, out truncated);
            Assert.Equal(new[] { Ann + " Accept", Bea + " Tentative", "att.room@example.test Unknown" }, attendees);
            Assert.False(truncated);
        }

        [Fact]
        public void UnroutedNameIsResolvedOrDroppedWhenNoneOrSeveralMatch()
        {
            bool truncated;
            // twin matches two users and none matches no user, so both are dropped. solo matches
            // one user and comes back under that user's full address.
            string[] attendees = Consolidate(Meeting(new[] { Attendee(Unrouted("att.unrouted.twin")), Attendee(Unrouted("att.unrouted.solo")),
                Attendee(Unrouted("att.unrouted.none")) }), 10, false, out truncated);
            Assert.Equal(new[] { "att.unrouted.solo@example.test Unknown" }, attendees);
        }

        [Fact]
        public void OrganizerIsDroppedAndRepeatedAttendeeKeepsTheLatestResponse()
        {
            bool truncated;
            // Ann appears as Tentative, then Decline, then Unknown, and keeps Decline. Bea appears
            // as Accept, then NoResponseReceived, and keeps Accept. A later Unknown or
            // NoResponseReceived therefore does not overwrite an earlier answer, and each attendee
            // stays at the position where first seen.
            string[] attendees = Consolidate(Meeting(
                new[] { Attendee(Exchange.Mailbox(Organizer), ResponseTypeType.Organizer), Attendee(Exchange.Mailbox(Ann), ResponseTypeType.Tentative),
                    Attendee(Exchange.Mailbox(Bea), ResponseTypeType.Accept) },
                new[] { Attendee(Exchange.Mailbox(Ann), ResponseTypeType.Decline), Attendee(Exchange.Mailbox(Bea), ResponseTypeType.NoResponseReceived) },
                new[] { Attendee(Exchange.Mailbox(Ann), ResponseTypeType.Unknown) }), 10, false, out truncated);
            Assert.Equal(new[] { Ann + " Decline", Bea + " Accept" }, attendees);
        }

        [Fact]
        public void ListIsExpandedOnceAndNestedListOnlyWhenRecursive()
        {
            // The outer list is in both lists. The stand-in logs a request after answering it; the unrouted
            // name makes each call's last request, so the log read holds exactly the second call's expansions.
            CalendarItemType item = Meeting(new[] { Attendee(List("att-outer")) }, new[] { Attendee(List("att-outer")), Attendee(Unrouted("att.unrouted.none")) });
            bool truncated;
            // Recursive run: att.outer gives Ann, att.inner and the guest. att.inner is then
            // expanded to Bea plus att.outer again, which adds nothing new. The list's second
            // appearance and the unmatched name add nothing either.
            Assert.Equal(new[] { Ann + " Unknown", Bea + " Unknown", "guest@partner.test Unknown" }, Consolidate(item, 10, true, out truncated));

            string[] topLevel;
            // Console output is captured only around the second call. Restoring it in finally
            // keeps later tests writing to the real console even if Consolidate throws.
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                topLevel = Consolidate(item, 10, false, out truncated);
            }
            finally
            {
                Console.SetOut(console);
            }
            // Without recursion att.inner is neither expanded nor kept as an attendee, so only the
            // outer list's direct members remain.
            Assert.Equal(new[] { Ann + " Unknown", "guest@partner.test Unknown" }, topLevel);
            // A single ExpandDL line for att-outer shows that the list was expanded once, although
            // it sits in both the required and optional lists.
            Assert.Single(Regex.Matches(log.ToString(), "ExpandDL: att-outer:"));
        }

        [Fact]
        public void LimitReachedInAListGivesTheTruncatedFlag()
        {
            CalendarItemType item = Meeting(new[] { Attendee(List("att-outer")) });
            bool truncated;
            // With a limit of 1, Ann fills the result while the guest is still left in the list,
            // so the flag is set.
            Assert.Equal(new[] { Ann + " Unknown" }, Consolidate(item, 1, false, out truncated));
            Assert.True(truncated);

            // With a limit of 2, Ann and the guest fit exactly. Nothing is left over, so reaching
            // the limit alone does not set the flag.
            Assert.Equal(2, Consolidate(item, 2, false, out truncated).Length);
            Assert.False(truncated);
        }

        /// <summary>
        /// The consolidated attendees as the host reads them, "address response" each.
        /// </summary>
        private static string[] Consolidate(CalendarItemType item, int maxAttendees, bool recursive, out bool truncated)
        {
            _AttendeeTypePropsArray attendees;
            // Binding as the organizer lets the organizer entry be recognised and removed.
            Exchange.Bind(Organizer).ConsolidateAttendees(item, maxAttendees, recursive, out truncated, out attendees);
            string[] read = new string[attendees.Length];
            for (int i = 0; i < read.Length; ++i)
            {
                string name, address;
                ResponseTypeType response;
                attendees.Get(i, out name, out address, out response);
                read[i] = address + " " + response;
            }
            return read;
        }

        /// <summary>
        /// The optional and resource lists stay null unless passed, so several tests run the
        /// consolidation with null lists.
        /// </summary>
        private static CalendarItemType Meeting(AttendeeType[] required, AttendeeType[] optional = null, AttendeeType[] resources = null)
        {
            CalendarItemType item = Exchange.Appointment("Consolidated", new DateTime(2030, 7, 1, 9, 0, 0, DateTimeKind.Utc), 60);
            item.Organizer = new SingleRecipientType { Item = Exchange.Mailbox(Organizer) };
            item.RequiredAttendees = required;
            item.OptionalAttendees = optional;
            item.Resources = resources;
            return item;
        }

        private static AttendeeType Attendee(EmailAddressType mailbox, ResponseTypeType? response = null)
        {
            // Without a response, ResponseTypeSpecified stays false and ResponseType holds the
            // enum's default value.
            AttendeeType attendee = new AttendeeType(mailbox);
            attendee.ResponseType = response.GetValueOrDefault();
            attendee.ResponseTypeSpecified = response.HasValue;
            return attendee;
        }

        private static EmailAddressType Unrouted(string name)
        {
            // Only a display name and no address, so ConsolidateAttendees has to resolve it
            // against the registered users.
            return new EmailAddressType { Name = name };
        }

        private static EmailAddressType List(string id)
        {
            EmailAddressType list = Exchange.Mailbox(id.Replace('-', '.') + "@example.test", "MAPIPDL");
            list.ItemId = new ItemIdType(id);
            return list;
        }
    }

    /// <summary>
    /// GetMeetingMessage, SendMeetingResponse, ForwardCalendarItem,
    /// GetAvailability and GetAvailabilityByDn, CreateAttachment, GetAttachment and DeleteAttachment.
    /// </summary>
    public class MeetingTests
    {
        /// <summary>
        /// Fixed UTC start shared by every meeting in this class, so expected times can be written
        /// as constants.
        /// </summary>
        private static readonly DateTime Nine = new DateTime(2030, 7, 1, 9, 0, 0, DateTimeKind.Utc);

        [Fact]
        public void MeetingMessageGivesItsCalendarItemAndTheRecurringMaster()
        {
            const string user = "mt.get@example.test";
            // gm-weekly is an occurrence whose Master attribute names gm-master, which is flagged
            // RecurringMaster. The single meeting has no master.
            Exchange.Add(Exchange.User(user,
                Exchange.Folder("inbox", Exchange.Entry("gm-single-msg", Request("Single", "gm-single", true)), Exchange.Entry("gm-weekly-msg", Request("Weekly", "gm-weekly", true))),
                Exchange.Folder("calendar", Exchange.Entry("gm-single", Exchange.Appointment("Single", Nine, 30)),
                    Exchange.Entry("gm-master", Exchange.Appointment("Weekly", Nine, 30), "RecurringMaster=\"true\""),
                    Exchange.Entry("gm-weekly", Exchange.Appointment("Weekly", Nine.AddDays(7), 30), "Master=\"gm-master\""))));
            Service service = Exchange.Bind(user);

            MeetingMessageType message;
            Assert.True(Fetch(service, "gm-single-msg", out message));
            Assert.Equal("Single", message.Subject);
            // A request for a non-recurring meeting links its calendar item only, with no
            // recurring master.
            Assert.Equal("gm-single", message.associatedCalendarItem.ItemId.Id);
            Assert.Null(message.associatedRecurringMasterItem);

            // The occurrence's message returns both the occurrence and, through its Master link,
            // the series master.
            Assert.True(Fetch(service, "gm-weekly-msg", out message));
            Assert.Equal("gm-weekly", message.associatedCalendarItem.ItemId.Id);
            Assert.Equal("gm-master", message.associatedRecurringMasterItem.ItemId.Id);
            Assert.Equal(ResponseCodeType.NoError, service.GetResponseCode());
        }

        [Fact]
        public void UnprocessedOrUnknownMessageGivesTheErrors()
        {
            const string user = "mt.unprocessed@example.test";
            Exchange.Add(Exchange.User(user,
                Exchange.Folder("inbox", Exchange.Entry("up-old-msg", Request("Old", "up-old", false)), Exchange.Entry("up-gone-msg", Request("Gone", "up-gone", false)),
                    Exchange.Entry("up-new-msg", Request("New", null, false))),
                Exchange.Folder("calendar", Exchange.Entry("up-old", Exchange.Appointment("Old", Nine, 30)))));
            Service service = Exchange.Bind(user);
            // Two retries with a sleep value of 1 keep the unprocessed cases, which exhaust their
            // retries, quick to run.
            service.maxGetMeetingMessageRetries = 2;
            service.sleepOnGetMeetingMessageRetry = 1;

            // The calendar item, possibly out of date, is taken after the last retry
            MeetingMessageType message;
            Assert.True(Fetch(service, "up-old-msg", out message));
            Assert.Equal("up-old", message.associatedCalendarItem.ItemId.Id);
            // GetError hands back queued errors one at a time in order, and returns an empty
            // string once the queue is drained.
            Assert.StartsWith("Meeting message may not have been", service.GetError());
            Assert.StartsWith("Please verify", service.GetError());
            Assert.Equal("", service.GetError());

            // The message names a calendar item that does not exist, so the call fails and the
            // message comes back null.
            Assert.False(Fetch(service, "up-gone-msg", out message));
            Assert.Null(message);
            Assert.Equal(ResponseCodeType.ErrorItemNotFound, service.GetResponseCode());
            Assert.StartsWith("Meeting message may not have been", service.GetError());
            // Two ErrorItemNotFound entries are queued here, matching the retry count of 2 set
            // above.
            Assert.Contains("ResponseCode:ErrorItemNotFound", service.GetError());
            Assert.Contains("ResponseCode:ErrorItemNotFound", service.GetError());
            Assert.StartsWith("Please verify", service.GetError());

            // A request with no calendar item id gives a different first error ("has not been")
            // from a stale or missing link ("may not have been").
            Assert.False(Fetch(service, "up-new-msg", out message));
            Assert.Equal(ResponseCodeType.ErrorItemNotFound, service.GetResponseCode());
            Assert.StartsWith("Meeting message has not been", service.GetError());
            Assert.StartsWith("Please verify", service.GetError());
            Assert.Equal("", service.GetError());

            // An entry id that no item has: ConvertId fails
            Assert.False(Fetch(service, "up-none", out message));
            Assert.Equal(ResponseCodeType.ErrorItemNotFound, service.GetResponseCode());
            Assert.Contains("ConvertIdResponseMessageType ResponseCode:ErrorItemNotFound", service.GetError());
        }

        [Fact]
        public void CancellationWithoutCalendarItemGivesOneBuiltFromTheMessage()
        {
            const string user = "mt.cancelled@example.test";
            // The same bytes go onto both the cancellation and the request, and are later compared
            // unchanged with the built item.
            byte[] goid = { 4, 0, 0, 0, 0x82, 0, 0xE0, 0, 0x74, 0xC5, 0xB7, 0x10, 0x1A, 0x82, 0xE0, 8, 0x2A };
            MeetingCancellationMessageType cancellation = new MeetingCancellationMessageType();
            cancellation.Subject = "Canceled: Offsite";
            cancellation.From = new SingleRecipientType { Item = Exchange.Mailbox("mt.canceller@example.test") };
            cancellation.ReceivedBy = new SingleRecipientType { Item = Exchange.Mailbox(user) };
            cancellation.HasBeenProcessed = true;
            cancellation.HasBeenProcessedSpecified = true;
            // These MAPI properties are the only source for the built item's start, end, all-day
            // flag, location and time zone, since no calendar folder exists.
            cancellation.With(MapiProp.PR_MEETING_ITEM_GOID, goid).With(MapiProp.PR_START_DATETIME, Nine).With(MapiProp.PR_END_DATETIME, Nine.AddDays(1))
                .With(MapiProp.PR_ISALLDAY, true).With(MapiProp.PR_LOCATION, "Hall").With(MapiProp.PR_RECURRENCE_TZSTRING, "(UTC) Coordinated Universal Time");
            // The request shares the cancellation's id bytes but has no calendar item id, which
            // separates the two message kinds.
            Exchange.Add(Exchange.User(user, Exchange.Folder("inbox", Exchange.Entry("cx-msg", cancellation), Exchange.Entry("cx-request", Request("Offsite", null, true).With(MapiProp.PR_MEETING_ITEM_GOID, goid)))));
            Service service = Exchange.Bind(user);
            service.maxGetMeetingMessageRetries = 2;
            service.sleepOnGetMeetingMessageRetry = 1;

            MeetingMessageType message;
            // With no calendar item to link, one is built from the cancellation: its subject comes
            // from the message, the organizer from From, and the single required attendee from
            // ReceivedBy.
            Assert.True(Fetch(service, "cx-msg", out message));
            CalendarItemType item = message.associatedCalendarItem;
            uint count;
            byte[] value;
            item.GetBinaryProperty(MapiProp.PR_MEETING_ITEM_GOID, out count, out value);
            Assert.Equal(goid, value);
            Assert.Equal(Nine, item.Start);
            Assert.Equal(Nine.AddDays(1), item.End);
            Assert.True(item.IsAllDayEvent);
            Assert.Equal("Hall", item.Location);
            Assert.Equal("(UTC) Coordinated Universal Time", item.TimeZone);
            Assert.Equal("Canceled: Offsite", item.Subject);
            Assert.Equal("mt.canceller@example.test", item.Organizer.Item.EmailAddress);
            Assert.Equal(user, Assert.Single(item.RequiredAttendees).EmailAddress);

            // A request gets no such calendar item
            Assert.False(Fetch(service, "cx-request", out message));
            Assert.Equal(ResponseCodeType.ErrorItemNotFound, service.GetResponseCode());
        }

        [Fact]
        public void MeetingResponsesReachTheOrganizer()
        {
            const string organizer = "mt.respond.org@example.test", user = "mt.respond@example.test";
            CalendarItemType meeting = Exchange.Appointment("Review", Nine, 60);
            meeting.Organizer = new SingleRecipientType { Item = Exchange.Mailbox(organizer) };
            Exchange.Add(Exchange.User(organizer),
                Exchange.User(user, Exchange.Folder("inbox", Exchange.Entry("rs-msg", Request("Review", "rs-cal", true))), Exchange.Folder("calendar", Exchange.Entry("rs-cal", meeting))));
            Service service = Exchange.Bind(user);
            MeetingMessageType message;
            Assert.True(Fetch(service, "rs-msg", out message));

            // Each response lands in the organizer's inbox and in the responder's sent items. The
            // subject gets the prefix Accepted, Tentative or Declined, and the body is the given
            // text.
            Assert.True(service.SendMeetingResponse(message, ResponseTypeType.Accept, "Yes"));
            Assert.True(service.SendMeetingResponse(message, ResponseTypeType.Tentative, "Maybe"));
            Assert.True(service.SendMeetingResponse(message, ResponseTypeType.Decline, "No"));
            string[] expected = { "Accepted: Review Yes", "Tentative: Review Maybe", "Declined: Review No" };
            // Both folders list the three responses in the order they were sent.
            Assert.Equal(expected, Array.ConvertAll(Exchange.StandIn.GetItems(organizer, "inbox"), item => item.Subject + " " + item.Body.Value));
            Assert.Equal(expected, Array.ConvertAll(Exchange.StandIn.GetItems(user, "sentitems"), item => item.Subject + " " + item.Body.Value));
        }

        [Fact]
        public void ForwardReachesTheRecipients()
        {
            const string user = "mt.forward@example.test", to = "mt.forward.to@example.test";
            CalendarItemType meeting = Exchange.Appointment("Kickoff", Nine, 60);
            meeting.Body = new BodyType { BodyType1 = BodyTypeType.Text, Value = "Agenda" };
            Exchange.Add(Exchange.User(to), Exchange.User(user, Exchange.Folder("calendar", Exchange.Entry("fw-cal", meeting))));
            Service service = Exchange.Bind(user);
            _AttendeeTypePropsArray recipients = new AttendeeTypePropsArray();
            recipients.Length = 2;
            // The second entry passes an empty string where the first passes "To". The check on
            // ToRecipients below shows that both end up as To recipients.
            recipients.Set(0, "To", to);
            recipients.Set(1, "", "guest@partner.test");

            Assert.True(service.ForwardCalendarItem(new ItemIdType("fw-cal"), recipients, "Kickoff moved", "See you"));
            // With an empty subject and body, the forward uses "FW: " plus the meeting subject and
            // takes the calendar item's own body, Agenda.
            Assert.True(service.ForwardCalendarItem(new ItemIdType("fw-cal"), recipients, "", ""));
            ItemType[] received = Exchange.StandIn.GetItems(to, "inbox");
            Assert.Equal(new[] { "Kickoff moved See you", "FW: Kickoff Agenda" }, Array.ConvertAll(received, item => item.Subject + " " + item.Body.Value));
            // A forwarded calendar item arrives as a meeting request, not as a plain message.
            Assert.IsType<MeetingRequestMessageType>(received[0]);
            // The first sent item keeps both recipients in the order they were set.
            MessageType sent = (MessageType)Exchange.StandIn.GetItems(user, "sentitems")[0];
            Assert.Equal(new[] { to, "guest@partner.test" }, Array.ConvertAll(sent.ToRecipients, recipient => recipient.EmailAddress));
        }

        [Fact]
        public void AvailabilityIsMergedIntoRangesByAddressOrDn()
        {
            const string user = "mt.freebusy@example.test";
            Exchange.Add(Exchange.User(user, Exchange.Folder("calendar", Exchange.Entry("fb-busy", Status(Nine, 60, LegacyFreeBusyType.Busy)),
                Exchange.Entry("fb-tentative", Status(Nine.AddMinutes(60), 30, LegacyFreeBusyType.Tentative)), Exchange.Entry("fb-away", Status(Nine.AddMinutes(120), 15, LegacyFreeBusyType.OOF)))));
            Service service = Exchange.Bind(user);

            // Slots 2222 11 00 3: adjacent runs apart, free slots none, the last slot closing a run
            string[] expected = { "Busy 09:00 10:00", "Tentative 10:00 10:30", "OOF 11:00 11:15" };
            FreeBusyRange[] ranges;
            // The 135-minute window ends exactly where the OOF entry ends.
            Assert.True(service.GetAvailability(user, Nine, Nine.AddMinutes(135), out ranges));
            Assert.Equal(expected, Array.ConvertAll(ranges, Range));
            // The DN resolves to the same mailbox as the address, so both calls give identical
            // ranges.
            Assert.True(service.GetAvailabilityByDn("/o=Example/cn=mt.freebusy", Nine, Nine.AddMinutes(135), out ranges));
            Assert.Equal(expected, Array.ConvertAll(ranges, Range));
        }

        [Fact]
        public void AvailabilityOfAnUnknownOrFreeMailbox()
        {
            const string user = "mt.free@example.test";
            Exchange.Add(Exchange.User(user));
            Service service = Exchange.Bind(user);
            FreeBusyRange[] ranges;
            Assert.True(service.GetAvailability(user, Nine, Nine.AddHours(2), out ranges));
            // A known mailbox with nothing booked succeeds but gives null, not an empty array.
            Assert.Null(ranges);
            // An unknown address fails and also leaves ranges null.
            Assert.False(service.GetAvailability("mt.nobody@example.test", Nine, Nine.AddHours(2), out ranges));
            Assert.Null(ranges);
            Assert.False(service.GetAvailabilityByDn("/o=Example/cn=mt.nobody", Nine, Nine.AddHours(2), out ranges));
        }

        [Fact]
        public void AttachmentIsCreatedReadAndDeleted()
        {
            const string user = "mt.attach@example.test";
            Exchange.Add(Exchange.User(user, Exchange.Folder("calendar", Exchange.Entry("at-cal", Exchange.Appointment("Plan", Nine, 30)))));
            Service service = Exchange.Bind(user);
            AttachmentTypeArray created = new AttachmentTypeArray(1);
            created.Set(0, new FileAttachmentType { Name = "plan.txt", Content = Encoding.UTF8.GetBytes("1. Plan") });
            // The attachment is created on the calendar item by id, and the server assigns its
            // AttachmentId.
            Assert.True(service.CreateAttachment(new ItemIdType("at-cal"), created));
            AttachmentType held = Assert.Single(Exchange.StandIn.GetAttachments(user, "at-cal"));
            Assert.Equal("plan.txt", held.Name);

            AttachmentTypeArray ids = new AttachmentTypeArray(1);
            // The request carries only the id that was assigned. Name and content come back from
            // the server.
            ids.Set(0, new AttachmentType { AttachmentId = new RequestAttachmentIdType { Id = held.AttachmentId.Id } });
            _AttachmentTypeArray read;
            Assert.True(service.GetAttachment(ids, out read));
            FileAttachmentType file = (FileAttachmentType)Assert.Single(((AttachmentTypeArray)read).Attachments);
            Assert.Equal("1. Plan", Encoding.UTF8.GetString(file.Content));

            Assert.True(service.DeleteAttachment(ids));
            Assert.Empty(Exchange.StandIn.GetAttachments(user, "at-cal"));
            // Once deleted, the same id gives a failed read and a null result.
            Assert.False(service.GetAttachment(ids, out read));
            Assert.Null(read);
        }

        /// <summary>
        /// GetMeetingMessage by the entry id that the stand-in gives an item by default.
        /// </summary>
        private static bool Fetch(Service service, string itemId, out MeetingMessageType message)
        {
            byte[] entryId = Encoding.UTF8.GetBytes(itemId);
            _MeetingMessageProps props;
            bool found = service.GetMeetingMessage(entryId.Length, entryId, out props);
            // The cast keeps a null props as a null message, which the not-found cases assert.
            message = (MeetingMessageType)props;
            return found;
        }

        private static MeetingRequestMessageType Request(string subject, string calendarItemId, bool processed)
        {
            MeetingRequestMessageType request = new MeetingRequestMessageType();
            request.Subject = subject;
            // A null id leaves the request unlinked, for the "has not been" and cancellation
            // cases.
            request.AssociatedCalendarItemId = calendarItemId == null ? null : new ItemIdType(calendarItemId);
            request.HasBeenProcessed = processed;
            // Set in every case, so HasBeenProcessed is sent even when it is false.
            request.HasBeenProcessedSpecified = true;
            return request;
        }

        private static CalendarItemType Status(DateTime start, int minutes, LegacyFreeBusyType status)
        {
            // The status name doubles as the subject, e.g. "Busy", and the Specified flag marks
            // the status as set.
            CalendarItemType item = Exchange.Appointment(status.ToString(), start, minutes);
            item.LegacyFreeBusyStatus = status;
            item.LegacyFreeBusyStatusSpecified = true;
            return item;
        }

        private static string Range(FreeBusyRange range)
        {
            // Renders a range as "status HH:mm HH:mm" in 24-hour time, e.g. "Busy 09:00 10:00".
            return range.fbStatus + " " + range.fbStartRange.ToString("HH:mm") + " " + range.fbEndRange.ToString("HH:mm");
        }
    }
}
