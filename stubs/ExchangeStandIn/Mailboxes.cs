// The Exchange stand-in: a small working replacement for an Exchange server's EWS and autodiscover
// endpoints, for running and testing the library here. This file: the mailboxes, read from the data
// file, their look-ups, and what the store does to the items it keeps.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using EWS.EWS;

namespace EWS.Stubs
{
    public partial class ExchangeStandIn
    {
        /// <summary>
        /// The distinguished folders that every mailbox has under its root, with their display names.
        /// </summary>
        private static readonly string[] distinguishedFolders = { "inbox", "Inbox", "sentitems", "Sent Items", "calendar", "Calendar" };

        /// <summary>
        /// The class id that starts every meeting GOID (MS-OXOCAL).
        /// </summary>
        private static readonly byte[] goidClassId = { 0x04, 0x00, 0x00, 0x00, 0x82, 0x00, 0xE0, 0x00, 0x74, 0xC5, 0xB7, 0x10, 0x1A, 0x82, 0xE0, 0x08 };

        private static readonly ItemResponseShapeType idOnly = new ItemResponseShapeType(DefaultShapeNamesType.IdOnly, null);

        private List<User> users = new List<User>();
        private List<DistributionList> lists = new List<DistributionList>();
        private Dictionary<string, PushSubscriptionRequestType> subscriptions = new Dictionary<string, PushSubscriptionRequestType>();
        private Guid replica = Guid.NewGuid();
        private long counter;

        internal class User
        {
            public string Address, DisplayName, LegacyDN;
            public bool RefusesImpersonation;
            public List<Folder> Folders = new List<Folder>();
        }

        internal class Folder
        {
            public string Id, Name, DisplayName;
            public Folder Parent;
            public List<Entry> Entries = new List<Entry>();
        }

        /// <summary>
        /// A stored item with what the store knows of it beyond its EWS properties.
        /// </summary>
        internal class Entry
        {
            public ItemType Item;
            public string EntryId, MasterId;
            public bool RecurringMaster;
            public Folder Folder;
            public List<AttachmentType> Attachments = new List<AttachmentType>();
        }

        internal class DistributionList
        {
            public string Id, Address, DisplayName;
            public List<EmailAddressType> Members = new List<EmailAddressType>();
        }

        /// <summary>
        /// Copies of the items in the user's folder of that distinguished or display name; null when
        /// there is no such user or folder.
        /// </summary>
        public ItemType[] GetItems(string address, string folderName)
        {
            lock (this)
            {
                User user = FindUser(address);
                Folder folder = user == null ? null : user.Folders.Find(f => f.Name == folderName || f.DisplayName == folderName);
                return folder == null ? null : folder.Entries.ConvertAll(entry => Clone(entry.Item)).ToArray();
            }
        }

        /// <summary>
        /// The attachments of the user's item; null when there is no such user or item.
        /// </summary>
        public AttachmentType[] GetAttachments(string address, string itemId)
        {
            lock (this)
            {
                User user = FindUser(address);
                Entry entry = user == null ? null : FindEntry(user, itemId);
                return entry == null ? null : entry.Attachments.ToArray();
            }
        }

        /// <summary>
        /// The push subscription recorded under that id, or null.
        /// </summary>
        public PushSubscriptionRequestType GetSubscription(string subscriptionId)
        {
            lock (this)
            {
                PushSubscriptionRequestType subscription;
                subscriptions.TryGetValue(subscriptionId, out subscription);
                return subscription;
            }
        }

        /// <summary>
        /// Adds the users (their folders under the root) and the distribution lists of the data, in
        /// the data file's form, to those it holds.
        /// </summary>
        public void Load(XmlDocument data)
        {
            lock (this)
            {
                foreach (XmlElement element in Elements(data.DocumentElement))
                {
                    if (element.LocalName == "User")
                    {
                        User user = new User { Address = element.GetAttribute("Address"), DisplayName = element.GetAttribute("DisplayName"), LegacyDN = element.GetAttribute("LegacyDN") };
                        user.RefusesImpersonation = element.GetAttribute("RefusesImpersonation") == "true";
                        users.Add(user);
                        Folder root = AddFolder(user, null, "root", string.Empty);
                        LoadFolder(user, root, element);
                        for (int i = 0; i < distinguishedFolders.Length; i += 2)
                        {
                            if (FindFolder(user, distinguishedFolders[i]) == null)
                            {
                                AddFolder(user, root, distinguishedFolders[i], distinguishedFolders[i + 1]);
                            }
                        }
                    }
                    else if (element.LocalName == "DistributionList")
                    {
                        DistributionList list = new DistributionList { Id = element.GetAttribute("Id"), Address = element.GetAttribute("Address"), DisplayName = element.GetAttribute("DisplayName") };
                        foreach (XmlElement member in Elements(element))
                        {
                            string address = member.GetAttribute("Address");
                            string name = member.HasAttribute("Name") ? member.GetAttribute("Name") : address;
                            list.Members.Add(new EmailAddressType { Name = name, EmailAddress = address, RoutingType = "SMTP" });
                        }
                        lists.Add(list);
                    }
                }
            }
        }

        /// <summary>
        /// A Folder names a distinguished folder (Name) or has a DisplayName only; an Entry holds one
        /// item's EWS XML and its file attachments.
        /// </summary>
        private void LoadFolder(User user, Folder folder, XmlElement element)
        {
            foreach (XmlElement child in Elements(element))
            {
                if (child.LocalName == "Folder")
                {
                    string name = child.HasAttribute("Name") ? child.GetAttribute("Name") : null;
                    int known = Array.IndexOf(distinguishedFolders, name);
                    string displayName = child.HasAttribute("DisplayName") || known < 0 ? child.GetAttribute("DisplayName") : distinguishedFolders[known + 1];
                    LoadFolder(user, AddFolder(user, folder, name, displayName), child);
                }
                else if (child.LocalName == "Entry")
                {
                    Entry entry = new Entry { Folder = folder, RecurringMaster = child.GetAttribute("RecurringMaster") == "true" };
                    entry.MasterId = child.HasAttribute("Master") ? child.GetAttribute("Master") : null;
                    foreach (XmlElement part in Elements(child))
                    {
                        if (part.LocalName == "FileAttachment")
                        {
                            entry.Attachments.Add((AttachmentType)Read(part, typeof(FileAttachmentType)));
                        }
                        else
                        {
                            entry.Item = (ItemType)Read(part, ItemTypeOf(part.LocalName));
                        }
                    }
                    entry.Item.ItemId = new ItemIdType(child.HasAttribute("Id") ? child.GetAttribute("Id") : NewId("item-"));
                    entry.Item.ItemId.ChangeKey = NewChangeKey();
                    entry.EntryId = child.HasAttribute("EntryId") ? child.GetAttribute("EntryId") : Convert.ToBase64String(Encoding.UTF8.GetBytes(entry.Item.ItemId.Id));
                    folder.Entries.Add(entry);
                }
            }
        }

        /// <summary>
        /// The item type of an element name, as the library's item arrays map them.
        /// </summary>
        private static Type ItemTypeOf(string elementName)
        {
            return typeof(ArrayOfRealItemsType).GetProperty("Items").GetCustomAttributes(typeof(XmlElementAttribute), false)
                .Cast<XmlElementAttribute>().First(element => element.ElementName == elementName).Type;
        }

        private Folder AddFolder(User user, Folder parent, string name, string displayName)
        {
            Folder folder = new Folder { Id = "folder-" + (++counter), Name = name, DisplayName = displayName, Parent = parent };
            user.Folders.Add(folder);
            return folder;
        }

        private static IEnumerable<XmlElement> Elements(XmlElement parent)
        {
            return parent.ChildNodes.OfType<XmlElement>();
        }

        private User FindUser(string address)
        {
            return users.Find(user => string.Equals(user.Address, address, StringComparison.OrdinalIgnoreCase));
        }

        private static Folder FindFolder(User user, string name)
        {
            return user.Folders.Find(folder => folder.Name == name);
        }

        private static Folder FindFolder(User user, BaseFolderIdType id)
        {
            DistinguishedFolderIdType distinguished = id as DistinguishedFolderIdType;
            FolderIdType folderId = id as FolderIdType;
            return distinguished != null ? FindFolder(user, distinguished.Id.ToString()) : user.Folders.Find(folder => folder.Id == folderId.Id);
        }

        private static IEnumerable<Entry> Entries(User user)
        {
            return user.Folders.SelectMany(folder => folder.Entries);
        }

        private static Entry FindEntry(User user, string id)
        {
            return Entries(user).FirstOrDefault(entry => entry.Item.ItemId.Id == id);
        }

        /// <summary>
        /// The entry that an item id names; a recurring-master id names the master of the occurrence
        /// it holds (a master names itself).
        /// </summary>
        private static Entry FindEntry(User user, BaseItemIdType id, out ResponseCodeType code)
        {
            RecurringMasterItemIdType masterId = id as RecurringMasterItemIdType;
            Entry entry = FindEntry(user, masterId != null ? masterId.OccurrenceId : ((ItemIdType)id).Id);
            if (entry != null && masterId != null && !entry.RecurringMaster)
            {
                if (entry.MasterId == null)
                {
                    code = ResponseCodeType.ErrorCalendarCannotUseIdForRecurringMasterId;
                    return null;
                }
                entry = FindEntry(user, entry.MasterId);
            }
            code = entry == null ? ResponseCodeType.ErrorItemNotFound : ResponseCodeType.NoError;
            return entry;
        }

        private static AttachmentType FindAttachment(User user, string id, out Entry owner)
        {
            foreach (Entry entry in Entries(user))
            {
                owner = entry;
                AttachmentType attachment = entry.Attachments.Find(a => a.AttachmentId != null && a.AttachmentId.Id == id);
                if (attachment != null)
                {
                    return attachment;
                }
            }
            owner = null;
            return null;
        }

        /// <summary>
        /// An id that no item or attachment of any mailbox has.
        /// </summary>
        private string NewId(string prefix)
        {
            while (true)
            {
                string id = prefix + (++counter);
                Entry owner;
                if (!users.Exists(user => FindEntry(user, id) != null || FindAttachment(user, id, out owner) != null))
                {
                    return id;
                }
            }
        }

        private string NewChangeKey()
        {
            return "CK" + (++counter);
        }

        /// <summary>
        /// Stores a new item under a new id, with what the store gives every item: a change key, an
        /// entry id, a source key, an item class when it has none, and for a calendar item without
        /// one a meeting GOID (its clean GOID the same, as it is no occurrence).
        /// </summary>
        private Entry Store(Folder folder, ItemType item)
        {
            Entry entry = new Entry { Folder = folder, Item = item };
            item.ItemId = new ItemIdType(NewId("item-"));
            item.ItemId.ChangeKey = NewChangeKey();
            entry.EntryId = Convert.ToBase64String(Encoding.UTF8.GetBytes(item.ItemId.Id));
            item.ItemClass = item.ItemClass ?? (item is CalendarItemType ? "IPM.Appointment" : "IPM.Note");

            byte[] sourceKey = new byte[22];
            replica.ToByteArray().CopyTo(sourceKey, 0);
            Array.Copy(BitConverter.GetBytes(++counter), 0, sourceKey, 16, 6);
            SetProperty(item, MapiProp.PR_SOURCE_KEY, Convert.ToBase64String(sourceKey));

            if (item is CalendarItemType && item.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_GOID) == null)
            {
                byte[] goid = new byte[56];
                goidClassId.CopyTo(goid, 0);
                BitConverter.GetBytes(DateTime.UtcNow.ToFileTimeUtc()).CopyTo(goid, 20);
                BitConverter.GetBytes(16).CopyTo(goid, 36);
                Guid.NewGuid().ToByteArray().CopyTo(goid, 40);
                SetProperty(item, MapiProp.PR_MEETING_ITEM_GOID, Convert.ToBase64String(goid));
                SetProperty(item, MapiProp.PR_MEETING_ITEM_PARENT_GOID, Convert.ToBase64String(goid));
            }
            folder.Entries.Add(entry);
            return entry;
        }

        /// <summary>
        /// Sets or replaces the extended property of the path's identity (the library's rule).
        /// </summary>
        private static void SetProperty(ItemType item, PathToExtendedFieldType path, string value)
        {
            List<ExtendedPropertyType> properties = new List<ExtendedPropertyType>(item.ExtendedProperty ?? new ExtendedPropertyType[0]);
            properties.RemoveAll(property =>
            {
                ItemType probe = new ItemType();
                probe.ExtendedProperty = new[] { new ExtendedPropertyType { ExtendedFieldURI = property.ExtendedFieldURI, Value = string.Empty } };
                return probe.GetExtendedPropertyValue(path) != null;
            });
            properties.Add(new ExtendedPropertyType { ExtendedFieldURI = path, Value = value });
            item.ExtendedProperty = properties.ToArray();
        }

        /// <summary>
        /// The item as the shape asks: its id and the additional properties (IdOnly), or the whole item
        /// with the additional extended properties only.
        /// </summary>
        private static ItemType Shape(ItemType stored, ItemResponseShapeType shape)
        {
            ItemType item = shape.BaseShape == DefaultShapeNamesType.IdOnly ? (ItemType)Activator.CreateInstance(stored.GetType()) : Clone(stored);
            item.ItemId = new ItemIdType(stored.ItemId.Id);
            item.ItemId.ChangeKey = stored.ItemId.ChangeKey;
            item.ExtendedProperty = null;
            foreach (BasePathToElementType path in shape.AdditionalProperties ?? new BasePathToElementType[0])
            {
                PathToExtendedFieldType extended = path as PathToExtendedFieldType;
                if (extended != null && stored.GetExtendedPropertyValue(extended) != null)
                {
                    SetProperty(item, extended, (string)stored.GetExtendedPropertyValue(extended));
                }
                else if (extended == null && ((PathToUnindexedFieldType)path).FieldURI == UnindexedFieldURIType.itemItemClass)
                {
                    item.ItemClass = stored.ItemClass;
                }
            }
            return item;
        }

        private static ItemType Clone(ItemType item)
        {
            XmlSerializer serializer = Serializer(item.GetType(), "Item", TypesNamespace);
            MemoryStream buffer = new MemoryStream();
            serializer.Serialize(buffer, item);
            buffer.Position = 0;
            return (ItemType)serializer.Deserialize(buffer);
        }

        private static EmailAddressType Mailbox(User user)
        {
            return new EmailAddressType { Name = user.DisplayName, EmailAddress = user.Address, RoutingType = "SMTP", MailboxType = MailboxTypeType.Mailbox, MailboxTypeSpecified = true };
        }

        private static EmailAddressType Mailbox(DistributionList list)
        {
            return new EmailAddressType
            {
                Name = list.DisplayName,
                EmailAddress = list.Address,
                RoutingType = "MAPIPDL",
                MailboxType = MailboxTypeType.PrivateDL,
                MailboxTypeSpecified = true,
                ItemId = new ItemIdType(list.Id)
            };
        }
    }
}
