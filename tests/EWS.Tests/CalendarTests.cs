/*
 * Drives Service's calendar calls against users that each test seeds into the shared
 * Exchange.StandIn through Exchange.Add, under an address of its own. The first test builds a
 * recurring master with one moved and one deleted occurrence, plus items that must not match, and
 * looks items up by entry id, by GOID and by occurrence start. The second walks one item through
 * create, update, refetch and hard delete. Each step of the second test reads the server's copy
 * through Stored, so each step depends on the one before.
 */
using System;
using System.Linq;
using EWS.EWS;
using Xunit;

namespace EWS.Tests
{
    /// <summary>
    /// Find calendar items (by entry id, by GOID, an occurrence of a recurring master, the
    /// item as it is now), and create, change and delete them.
    /// </summary>
    public class CalendarTests
    {
        [Fact]
        public void FindsCalendarItemsByEntryIdGoidAndOccurrence()
        {
            const string address = "calendarfind@example.test";
            // The master carries this value as both its own GOID and its parent GOID; two
            // occurrences below carry it as their parent GOID.
            byte[] goid = { 0x47, 1 };
            DateTime first = new DateTime(2031, 3, 3, 15, 0, 0, DateTimeKind.Utc);
            CalendarItemType master = Exchange.Appointment("Weekly", first, 30)
                .With(MapiProp.PR_MEETING_ITEM_GOID, goid).With(MapiProp.PR_MEETING_ITEM_PARENT_GOID, goid);
            // The occurrence originally one week in is recorded as moved to item cf-moved, which
            // really starts two weeks in.
            master.ModifiedOccurrences = new[] { new OccurrenceInfoType { ItemId = new ItemIdType("cf-moved"), OriginalStart = first.AddDays(7) } };
            // The two-week slot is marked deleted, and it is also where cf-moved now starts.
            master.DeletedOccurrences = new[] { new DeletedOccurrenceInfoType { Start = first.AddDays(14) } };
            // The three items at three weeks give the occurrence search one wrong parent GOID, one
            // with no GOID and the real match, cf-fourth.
            Exchange.Add(Exchange.User(address,
                Exchange.Folder("inbox", Exchange.Entry("cf-note", new MessageType(), "EntryId=\"4E4F\"")),
                Exchange.Folder("calendar",
                    Exchange.Entry("cf-master", master, "EntryId=\"4D41\" RecurringMaster=\"true\""),
                    Exchange.Entry("cf-moved", Exchange.Appointment("Weekly moved", first.AddDays(14), 30)
                        .With(MapiProp.PR_MEETING_ITEM_PARENT_GOID, goid), "Master=\"cf-master\""),
                    Exchange.Entry("cf-other", Exchange.Appointment("Other meeting", first.AddDays(21), 60)
                        .With(MapiProp.PR_MEETING_ITEM_PARENT_GOID, new byte[] { 0x47, 2 })),
                    Exchange.Entry("cf-lunch", Exchange.Appointment("Lunch", first.AddDays(21), 60)),
                    Exchange.Entry("cf-fourth", Exchange.Appointment("Weekly", first.AddDays(21), 30)
                        .With(MapiProp.PR_MEETING_ITEM_GOID, new byte[] { 0x47, 1, 4 })
                        .With(MapiProp.PR_MEETING_ITEM_PARENT_GOID, goid), "Master=\"cf-master\""))));
            Service service = Exchange.Bind(address);

            _CalendarItemProps found;
            // Four base64 characters decode to three bytes, so 3 is the length of the entry id
            // that follows.
            service.GetCalendarItemByEntryId(3, Convert.FromBase64String("4D41"), out found);
            Assert.Equal("cf-master", Id(found));
            // With stores a byte[] as base64, so the read-back value is compared in that form.
            Assert.Equal(Convert.ToBase64String(goid), ((CalendarItemType)found).GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_GOID));
            _CalendarItemProps other;
            // This entry id belongs to the inbox message, and the calendar lookup gives null for
            // it.
            service.GetCalendarItemByEntryId(3, Convert.FromBase64String("4E4F"), out other);
            Assert.Null(other);

            // Only the master has goid as its own GOID; the two occurrences share it as parent
            // GOID, yet the master is what comes back.
            service.GetCalendarItemByGoid(goid.Length, goid, out other);
            Assert.Equal("cf-master", Id(other));
            // An unknown GOID gives null rather than an error.
            service.GetCalendarItemByGoid(2, new byte[] { 0x47, 9 }, out other);
            Assert.Null(other);

            // Found through the master's ModifiedOccurrences by original start, even though
            // cf-moved now starts a week later.
            service.GetCalendarOccurrenceItem(found, first.AddDays(7), out other);
            Assert.Equal("cf-moved", Id(other));
            Assert.Equal("Weekly moved", ((CalendarItemType)other).Subject);
            // The deleted occurrence's slot now holds the moved one: still nothing for its original start.
            service.GetCalendarOccurrenceItem(found, first.AddDays(14), out other);
            Assert.Null(other);
            // A plain occurrence: found in the calendar view by its clean GOID, past another meeting and an
            // appointment without a GOID there.
            service.GetCalendarOccurrenceItem(found, first.AddDays(21), out other);
            Assert.Equal("cf-fourth", Id(other));
        }

        [Fact]
        public void CreatesChangesAndDeletesCalendarItem()
        {
            const string address = "calendarwrite@example.test";
            Exchange.Add(Exchange.User(address));
            Service service = Exchange.Bind(address);

            _CalendarItemProps props;
            // NewCalendarItem hands out an empty item behind the props interface, so it is cast
            // before its fields are set.
            service.NewCalendarItem(out props);
            CalendarItemType item = (CalendarItemType)props;
            item.Subject = "Review";
            item.Start = new DateTime(2031, 4, 1, 9, 0, 0, DateTimeKind.Utc);
            // XmlSerializer writes Start and End only when their Specified flags are set.
            item.StartSpecified = true;
            item.End = item.Start.AddHours(1);
            item.EndSpecified = true;
            _CalendarItemProps created;
            Assert.True(service.CreateCalendarItem(item, CalendarItemCreateOrDeleteOperationType.SendToNone, out created));
            CalendarItemType stored = Stored(address);
            Assert.Equal("Review", stored.Subject);
            // The test never set IsResponseRequested, but the stored item has it set.
            Assert.True(stored.IsResponseRequested);
            CalendarItemType refreshed = (CalendarItemType)created;
            Assert.Equal(stored.ItemId.Id, refreshed.ItemId.Id);
            Assert.Equal("Review", refreshed.Subject);
            Assert.Equal(stored.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_GOID), refreshed.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_GOID));

            // Without recorded changes: the same item back, no request (the store's change key stays).
            _CalendarItemProps same;
            Assert.True(service.UpdateCalendarItem(created, CalendarItemUpdateOperationType.SendToNone, out same));
            Assert.Same(created, same);
            Assert.Equal(stored.ItemId.ChangeKey, Stored(address).ItemId.ChangeKey);

            byte[] goid = { 0x47, 8 };
            // Setting a binary property records a change, so the next update sends a request.
            refreshed.SetBinaryProperty(MapiProp.PR_MEETING_ITEM_GOID, 2, goid);
            _CalendarItemProps updated;
            Assert.True(service.UpdateCalendarItem(refreshed, CalendarItemUpdateOperationType.SendToNone, out updated));
            stored = Stored(address);
            Assert.Equal(Convert.ToBase64String(goid), stored.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_GOID));
            // After a real update the result is a new object carrying the store's new change key.
            Assert.NotSame(refreshed, updated);
            Assert.Equal(Convert.ToBase64String(goid), ((CalendarItemType)updated).GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_GOID));
            Assert.Equal(stored.ItemId.ChangeKey, ((CalendarItemType)updated).ItemId.ChangeKey);

            // refreshed still holds the old change key: the item as it is now is fetched.
            _CalendarItemProps now;
            service.GetUpdatedCalendarItem(refreshed, out now);
            // refreshed is stale here, and the fetch gives back the stored change key.
            Assert.NotEqual(refreshed.ItemId.ChangeKey, stored.ItemId.ChangeKey);
            Assert.Equal(stored.ItemId.ChangeKey, ((CalendarItemType)now).ItemId.ChangeKey);

            // HardDelete must leave the calendar folder empty.
            service.DeleteCalendarItem(updated, DisposalType.HardDelete, CalendarItemCreateOrDeleteOperationType.SendToNone);
            Assert.Empty(Exchange.StandIn.GetItems(address, "calendar"));
        }

        /// <summary>
        /// Asserts non-null first, so a missing item fails as an assertion and not as a
        /// NullReferenceException.
        /// </summary>
        private static string Id(_CalendarItemProps item)
        {
            Assert.NotNull(item);
            return ((CalendarItemType)item).ItemId.Id;
        }

        private static CalendarItemType Stored(string address)
        {
            // Single throws unless the calendar holds exactly one item, which also checks that
            // create and update never add a second.
            return (CalendarItemType)Exchange.StandIn.GetItems(address, "calendar").Single();
        }
    }
}
