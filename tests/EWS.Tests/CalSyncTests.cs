/*
 * Tests the calendar sync-state calls of Service against a mailbox seeded through Exchange.Add and
 * read back through Exchange.StandIn. Each test gives its user a distinct address, seeds a sync
 * folder with Exchange.Entry items, then calls Exchange.Bind(address, true) before any look-up.
 * Results come back as _ItemTypeProps and array wrappers, which Id and Ids cast to ItemType to
 * compare by item id. The paged test also injects a ChangingAgent through SetUser, so items vanish
 * while a look-up is between pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EWS.EWS;
using Xunit;

namespace EWS.Tests
{
    /// <summary>
    /// The calendar sync state items (created, found by ref id, source key, GOID and
    /// instance), the in-progress and inactive ones; and changing and deleting the items found.
    /// </summary>
    public class CalSyncTests
    {
        /// <summary>
        /// css-1 is a parent because its ref id equals its parent ref id, css-2 is its child, and
        /// css-3 is a parent of its own. The IPM.Note carries css-1's ref ids, key and GOID but
        /// never shows up in any result below, so look-ups skip items of other classes.
        /// </summary>
        [Fact]
        public void KeepsCalendarSyncState()
        {
            const string address = "calsyncstate@example.test";
            // css-1, css-2 and the created item share this key and GOID, so look-ups by parent ref
            // id, by source key and by GOID must all return the same family.
            byte[] key = { 0x53, 1 }, goid = { 0x47, 1 };
            Exchange.Add(Exchange.User(address, Exchange.SyncFolder(
                Exchange.Entry("css-1", Exchange.SyncItem(1, 1, key).With(MapiProp.PR_RIM_SYNC_MS_GOID, goid)),
                Exchange.Entry("css-2", Exchange.SyncItem(2, 1, key).With(MapiProp.PR_RIM_SYNC_MS_GOID, goid)),
                Exchange.Entry("css-3", Exchange.SyncItem(3, 3, new byte[] { 0x53, 3 }).With(MapiProp.PR_RIM_SYNC_MS_GOID, new byte[] { 0x47, 3 })),
                Exchange.Entry("css-note", new MessageType { ItemClass = "IPM.Note" }.With(MapiProp.PR_RIM_SYNC_REF_ID, 1).With(MapiProp.PR_RIM_SYNC_PARENT_REF_ID, 1)
                    .With(MapiProp.PR_RIM_SYNC_SOURCE_KEY, key).With(MapiProp.PR_RIM_SYNC_MS_GOID, goid)))));
            Service service = Exchange.Bind(address, true);

            _ItemTypeProps created;
            // NewCalSyncItem fills created; the cast below edits that same object, so the
            // properties set on item are the ones CreateCalSyncItem stores.
            service.NewCalSyncItem(out created);
            // Ref id 4 under parent 1 makes the new item a second child of css-1.
            ItemType item = ((ItemType)created).With(MapiProp.PR_RIM_SYNC_REF_ID, 4).With(MapiProp.PR_RIM_SYNC_PARENT_REF_ID, 1);
            item.SetBinaryProperty(MapiProp.PR_RIM_SYNC_SOURCE_KEY, 2, key);
            item.SetBinaryProperty(MapiProp.PR_RIM_SYNC_MS_GOID, 2, goid);
            service.CreateCalSyncItem(created);
            // Last() relies on the created item being listed after the seeded entries.
            ItemType stored = Exchange.StandIn.GetItems(address, Exchange.SyncStateFolder).Last();
            Assert.Equal(item.ItemClass, stored.ItemClass);
            // Binary extended properties are kept as Base64 text, so the stored value is compared
            // with the Base64 form of key.
            Assert.Equal(Convert.ToBase64String(key), stored.GetExtendedPropertyValue(MapiProp.PR_RIM_SYNC_SOURCE_KEY));

            _ItemTypeProps parent;
            _ItemTypePropsArray children;
            service.GetCalSyncMessagesByParentRefId(1, out parent, out children);
            Assert.Equal("css-1", Id(parent));
            // css-1's own parent ref id is 1, yet it is not among its children; the children come
            // in the order css-2 (ref 2), then the new item (ref 4).
            Assert.Equal(new[] { "css-2", stored.ItemId.Id }, Ids(children));
            service.GetCalSyncMessagesBySourceKey(2, key, out parent, out children);
            Assert.Equal("css-1", Id(parent));
            Assert.Equal(new[] { "css-2", stored.ItemId.Id }, Ids(children));
            service.GetCalSyncMessagesByGoid(2, goid, out parent, out children);
            Assert.Equal("css-1", Id(parent));
            Assert.Equal(new[] { "css-2", stored.ItemId.Id }, Ids(children));
            // css-3 has no children, so children comes back null rather than as an empty array.
            service.GetCalSyncMessagesByParentRefId(3, out parent, out children);
            Assert.Equal("css-3", Id(parent));
            Assert.Null(children);

            _ItemTypeProps one;
            service.GetCalSyncMessageByRefId(3, out one);
            Assert.Equal("css-3", Id(one));
            // An unknown ref id yields null instead of throwing.
            service.GetCalSyncMessageByRefId(9, out one);
            Assert.Null(one);
            // Asks for ref id 2 together with its parent ref id 1, and gets the item and its
            // parent in one call.
            service.GetCalSyncMessagesByRefId(2, 1, out one, out parent);
            Assert.Equal("css-2", Id(one));
            Assert.Equal("css-1", Id(parent));
            // When ref id and parent ref id are equal, the same object is returned for both, not
            // two copies.
            service.GetCalSyncMessagesByRefId(3, 3, out one, out parent);
            Assert.Equal("css-3", Id(one));
            Assert.Same(one, parent);
        }

        /// <summary>
        /// The master (instance date FILETIME zero) and the instance of the date asked are told apart by
        /// their dates, not by their order; other instances and other items are not returned.
        /// </summary>
        [Fact]
        public void InstanceLookUpsTellMasterFromInstance()
        {
            const string address = "calsyncinstance@example.test";
            byte[] key = { 0x53, 5 }, goid = { 0x47, 5 };
            // The two dates are one day apart and both differ from the master's zero instance
            // date.
            DateTime monday = new DateTime(2031, 5, 5, 9, 0, 0, DateTimeKind.Utc), tuesday = monday.AddDays(1);
            // The master csi-5 is entered last, after both instances of the same key and GOID.
            Exchange.Add(Exchange.User(address, Exchange.SyncFolder(
                Exchange.Entry("csi-6", Instance(6, 5, key, goid, monday)),
                Exchange.Entry("csi-7", Instance(7, 5, key, goid, tuesday)),
                Exchange.Entry("csi-8", Instance(8, 8, new byte[] { 0x53, 8 }, new byte[] { 0x47, 8 }, monday)),
                Exchange.Entry("csi-5", Instance(5, 5, key, goid, ItemType.ZeroFILETIME)))));
            Service service = Exchange.Bind(address, true);

            _ItemTypeProps instance, master;
            service.GetCalSyncMessagesBySourceKeyAndInstance(2, key, monday, out instance, out master);
            Assert.Equal("csi-6", Id(instance));
            Assert.Equal("csi-5", Id(master));
            service.GetCalSyncMessagesByGoidAndInstance(2, goid, tuesday, out instance, out master);
            Assert.Equal("csi-7", Id(instance));
            Assert.Equal("csi-5", Id(master));
            // Two days after monday no instance matches, yet the master is still returned.
            service.GetCalSyncMessagesBySourceKeyAndInstance(2, key, monday.AddDays(2), out instance, out master);
            Assert.Null(instance);
            Assert.Equal("csi-5", Id(master));
            // csi-8's GOID is asked with tuesday: its only item is dated monday and none of its
            // items has a zero instance date, so both outputs are null.
            service.GetCalSyncMessagesByGoidAndInstance(2, new byte[] { 0x47, 8 }, tuesday, out instance, out master);
            Assert.Null(instance);
            Assert.Null(master);
        }

        /// <summary>
        /// Paged FindItem over 501 items (pages of 240 with one item of overlap): each once, in order.
        /// </summary>
        [Fact]
        public void PagedLookUpReturnsEveryItemOnce()
        {
            const string address = "calsyncpaged@example.test";
            string[] entries = new string[501];
            // Only csp-1 carries a source key; it is its own parent, and the 500 others (ref ids 2
            // to 501) name it as parent.
            entries[0] = Exchange.Entry("csp-1", Exchange.SyncItem(1, 1, new byte[] { 0x53, 1 }));
            for (int i = 1; i < entries.Length; ++i)
            {
                entries[i] = Exchange.Entry("csp-" + (i + 1), Exchange.SyncItem(i + 1, 1, null));
            }
            Exchange.Add(Exchange.User(address, Exchange.SyncFolder(entries)));
            Service service = Exchange.Bind(address, true);

            _ItemTypeProps parent;
            _ItemTypePropsArray children;
            service.GetCalSyncMessagesByParentRefId(1, out parent, out children);
            Assert.Equal("csp-1", Id(parent));
            // All 500 children come back once each, in ref id order, across the page boundaries.
            Assert.Equal(Enumerable.Range(2, 500).Select(refId => "csp-" + refId), Ids(children));

            // The list changes between pages: the look-up starts again once, and fails on a second change
            ChangingAgent agent = new ChangingAgent(Exchange.Bind(address, true));
            // SetUser makes the agent the host log of this service, which is what lets DebugLog
            // see each page being found.
            Assert.True(service.SetUser(address, true, agent));
            // csp-2 is deleted as the first page is logged; after the one restart the children are
            // ref ids 3 to 501, 499 in all.
            agent.Delete("csp-2");
            service.GetCalSyncMessagesByParentRefId(1, out parent, out children);
            Assert.Equal(Enumerable.Range(3, 499).Select(refId => "csp-" + refId), Ids(children));

            // csp-3 goes when the first page is logged and csp-4 when the restarted look-up logs
            // its first page, so the second change makes the call throw; Assert.Throws needs the
            // type to be exactly Exception.
            agent.Delete("csp-3", "csp-4");
            Assert.Throws<Exception>(() => service.GetCalSyncMessagesByParentRefId(1, out parent, out children));
        }

        /// <summary>
        /// A host log that deletes its next item whenever a first page of 240 items is logged, so that the
        /// list changes before the next page.
        /// </summary>
        private class ChangingAgent : _AgentServices
        {
            /// <summary>
            /// Separate service used only to delete the queued ids.
            /// </summary>
            private readonly Service other;
            /// <summary>
            /// Ids still to delete, taken one per matching log line in the order queued.
            /// </summary>
            private readonly Queue<string> itemIds = new Queue<string>();

            internal ChangingAgent(Service other)
            {
                this.other = other;
            }

            internal void Delete(params string[] ids)
            {
                foreach (string id in ids)
                {
                    itemIds.Enqueue(id);
                }
            }

            public void DebugLog(DebugLogLevel level, string logLine)
            {
                // Only the log line for a full 240-item page at offset 0 triggers a delete, and
                // only while ids remain queued; every other line is ignored.
                if (logLine.StartsWith("Found 240/") && logLine.EndsWith("at offset 0") && itemIds.Count > 0)
                {
                    // Deletes by id alone, with no change key, and hard, so the item is gone from
                    // the folder.
                    other.DeleteItem(new ItemType { ItemId = new ItemIdType(itemIds.Dequeue()) }, DisposalType.HardDelete);
                }
            }
        }

        /// <summary>
        /// A found item changed through its recorded changes (none: no request), then deleted alone
        /// and with a batch of ids.
        /// </summary>
        [Fact]
        public void UpdatesAndDeletesItems()
        {
            const string address = "calsyncupdate@example.test";
            Exchange.Add(Exchange.User(address, Exchange.SyncFolder(
                Exchange.Entry("csu-1", Exchange.SyncItem(1, 1, new byte[] { 0x53, 1 })),
                Exchange.Entry("csu-2", Exchange.SyncItem(2, 1, null)),
                Exchange.Entry("csu-3", Exchange.SyncItem(3, 1, null)),
                Exchange.Entry("csu-4", Exchange.SyncItem(4, 1, null)),
                Exchange.Entry("csu-9", Exchange.SyncItem(9, 9, null)))));
            Service service = Exchange.Bind(address, true);
            _ItemTypeProps parent;
            _ItemTypePropsArray children;
            service.GetCalSyncMessagesByParentRefId(1, out parent, out children);
            // parent is cast so its properties and change key can be read and set directly.
            ItemType item = (ItemType)parent;

            // With no recorded changes UpdateItem still returns true and the stored change key
            // stays the same; index 0 is csu-1.
            Assert.True(service.UpdateItem(parent));
            Assert.Equal(item.ItemId.ChangeKey, Exchange.StandIn.GetItems(address, Exchange.SyncStateFolder)[0].ItemId.ChangeKey);
            // Recording one change on the hash property makes the next UpdateItem send it.
            item.SetBinaryProperty(MapiProp.PR_RIM_SYNC_HASH_VALUE, 3, new byte[] { 1, 2, 3 });
            Assert.True(service.UpdateItem(parent));
            ItemType stored = Exchange.StandIn.GetItems(address, Exchange.SyncStateFolder)[0];
            // The three bytes are stored as their Base64 text, and the change key moves on.
            Assert.Equal("AQID", stored.GetExtendedPropertyValue(MapiProp.PR_RIM_SYNC_HASH_VALUE));
            Assert.NotEqual(item.ItemId.ChangeKey, stored.ItemId.ChangeKey);

            // The first child is csu-2; only it is removed and the others stay in folder order.
            service.DeleteItem(children.Get(0), DisposalType.HardDelete);
            Assert.Equal(new[] { "csu-1", "csu-3", "csu-4", "csu-9" }, Exchange.StandIn.GetItems(address, Exchange.SyncStateFolder).Select(i => i.ItemId.Id));
            // Fetched again so parent and children no longer hold csu-2.
            service.GetCalSyncMessagesByParentRefId(1, out parent, out children);
            // DeleteItems removes the parent and both remaining children in one go; csu-9 has
            // another parent and survives.
            service.DeleteItems(parent, children, DisposalType.HardDelete);
            Assert.Equal(new[] { "csu-9" }, Exchange.StandIn.GetItems(address, Exchange.SyncStateFolder).Select(i => i.ItemId.Id));
        }

        /// <summary>
        /// csg-1 and csg-4 have the in-progress flag set to 1 and are reported in folder order;
        /// csg-2 has it at 0, csg-3 lacks it, and the note is of another class, so none of those
        /// three are reported.
        /// </summary>
        [Fact]
        public void ReportsSyncItemsInProgress()
        {
            const string address = "calsyncprogress@example.test";
            Exchange.Add(Exchange.User(address, Exchange.SyncFolder(
                Exchange.Entry("csg-1", InProgress(1, 1, 1)),
                Exchange.Entry("csg-2", InProgress(2, 2, 0)),
                Exchange.Entry("csg-3", Exchange.SyncItem(3, 3, new byte[] { 0x53, 3 })),
                Exchange.Entry("csg-4", InProgress(4, 1, 1)),
                Exchange.Entry("csg-note", new MessageType { ItemClass = "IPM.Note" }.With(MapiProp.PR_RIM_SYNC_MODIFY_IN_PROGRESS, 1)))));
            Service service = Exchange.Bind(address, true);

            _InProgressItemsArray inProgress;
            service.GetCalSyncMessagesInProgress(out inProgress);
            Assert.Equal(2, inProgress.Length());
            byte[] entryId, sourceKey;
            inProgress.Get(0, out entryId, out sourceKey);
            // Each reported item yields the entry id and source key that InProgress built from its
            // ref id.
            Assert.Equal(new byte[] { 0x45, 1 }, entryId);
            Assert.Equal(new byte[] { 0x53, 1 }, sourceKey);
            inProgress.Get(1, out entryId, out sourceKey);
            Assert.Equal(new byte[] { 0x45, 4 }, entryId);
            Assert.Equal(new byte[] { 0x53, 4 }, sourceKey);
        }

        /// <summary>
        /// Sync items paired with no calendar item (by GOID, else source key) are reported by source
        /// key; those ended over 60 days ago or without RefId are hard-deleted unless a child is active.
        /// </summary>
        [Fact]
        public void InactiveSyncItemsAreReportedAndExpiredOnesDeleted()
        {
            const string address = "calsyncinactive@example.test";
            // expired is past the 60-day limit, recent is well inside it, and start puts the
            // calendar items ahead.
            DateTime start = DateTime.UtcNow.AddDays(5), expired = DateTime.UtcNow.AddDays(-61), recent = DateTime.UtcNow.AddDays(-10);
            Exchange.Add(Exchange.User(address,
                Exchange.Folder("calendar",
                    Exchange.Entry("cal-a", Exchange.Appointment("By key", start, 30).With(MapiProp.PR_SOURCE_KEY, Key(1))),
                    Exchange.Entry("cal-g", Exchange.Appointment("By GOID", start, 30).With(MapiProp.PR_SOURCE_KEY, Key(20))
                        .With(MapiProp.PR_MEETING_ITEM_GOID, Goid(2))),
                    Exchange.Entry("cal-p", Exchange.Appointment("By clean GOID", start, 30).With(MapiProp.PR_SOURCE_KEY, Key(30))
                        .With(MapiProp.PR_MEETING_ITEM_PARENT_GOID, Goid(3))),
                    Exchange.Entry("cal-n", new ItemType { ItemClass = "IPM.StickyNote" }.With(MapiProp.PR_SOURCE_KEY, Key(4)))),
                Exchange.SyncFolder(
                    Exchange.Entry("csx-1", Exchange.SyncItem(1, 1, Key(1))),
                    Exchange.Entry("csx-2", Exchange.SyncItem(2, 2, Key(2)).With(MapiProp.PR_RIM_SYNC_MS_GOID, Goid(2))),
                    Exchange.Entry("csx-3", Exchange.SyncItem(3, 3, Key(3))),
                    Exchange.Entry("csx-4", Exchange.SyncItem(4, 4, Key(4))),
                    Exchange.Entry("csx-5", Exchange.SyncItem(5, 5, Key(1)).With(MapiProp.PR_RIM_SYNC_END_DATE, expired)),
                    Exchange.Entry("csx-6", Exchange.SyncItem(0, 0, Key(6))),
                    Exchange.Entry("csx-7", Exchange.SyncItem(7, 7, Key(7)).With(MapiProp.PR_RIM_SYNC_END_DATE, expired)),
                    Exchange.Entry("csx-8", Exchange.SyncItem(8, 7, Key(7))),
                    Exchange.Entry("csx-9", Exchange.SyncItem(9, 9, Key(9)).With(MapiProp.PR_RIM_SYNC_END_DATE, recent)),
                    Exchange.Entry("csx-10", Exchange.SyncItem(10, 10, Key(10)).With(MapiProp.PR_RIM_SYNC_MS_GOID, Goid(3))),
                    Exchange.Entry("csx-note", new MessageType { ItemClass = "IPM.Note" }))));
            Service service = Exchange.Bind(address, true);

            _InactiveCalSyncItemArray inactive;
            service.GetInactiveCalSyncItems(out inactive);
            byte[][] keys = new byte[inactive.Length()][];
            for (int i = 0; i < keys.Length; ++i)
            {
                inactive.Get(i, out keys[i]);
            }
            // csx-3 matches nothing, csx-4 matches only a sticky note, and csx-9 ended recently,
            // so these three are reported; csx-1 pairs with cal-a by key, csx-2 with cal-g by
            // GOID, and csx-10 with cal-p's parent GOID.
            Assert.Equal(new[] { Key(3), Key(4), Key(9) }, keys);
            // csx-5 pairs by key yet is deleted for having expired, and csx-6 for having ref id 0;
            // expired csx-7 is kept because csx-8 names it as parent, and neither of those two is
            // reported.
            Assert.Equal(new[] { "csx-1", "csx-2", "csx-3", "csx-4", "csx-7", "csx-8", "csx-9", "csx-10", "csx-note" },
                Exchange.StandIn.GetItems(address, Exchange.SyncStateFolder).Select(i => i.ItemId.Id));
        }

        /// <summary>
        /// A sync item with a GOID and an instance date; ItemType.ZeroFILETIME as the date makes it
        /// the master.
        /// </summary>
        private static ItemType Instance(int refId, int parentRefId, byte[] key, byte[] goid, DateTime date)
        {
            return Exchange.SyncItem(refId, parentRefId, key).With(MapiProp.PR_RIM_SYNC_MS_GOID, goid).With(MapiProp.PR_RIM_SYNC_INSTANCE_DATE, date);
        }

        private static ItemType InProgress(int refId, int parentRefId, int flag)
        {
            // Entry id and source key both carry the ref id as their second byte, so each reported
            // pair can be checked against its item.
            return Exchange.SyncItem(refId, parentRefId, null).With(MapiProp.PR_RIM_SYNC_ENTRYID, new byte[] { 0x45, (byte)refId })
                .With(MapiProp.PR_RIM_SYNC_SOURCE_KEY, new byte[] { 0x53, (byte)refId }).With(MapiProp.PR_RIM_SYNC_MODIFY_IN_PROGRESS, flag);
        }

        /// <summary>
        /// Keys and GOIDs differ in their first byte, so a key never equals a GOID with the same n.
        /// </summary>
        private static byte[] Key(int n)
        {
            return new byte[] { 0x53, (byte)n };
        }

        private static byte[] Goid(int n)
        {
            return new byte[] { 0x47, (byte)n };
        }

        private static string Id(_ItemTypeProps item)
        {
            // Asserts before the cast so a missing result fails as an assertion, not as a null
            // reference.
            Assert.NotNull(item);
            return ((ItemType)item).ItemId.Id;
        }

        private static string[] Ids(_ItemTypePropsArray items)
        {
            Assert.NotNull(items);
            // Reads the array by index and maps each element through Id, so a null element also
            // fails the test.
            return Enumerable.Range(0, items.Length()).Select(i => Id(items.Get(i))).ToArray();
        }
    }
}
