// The Exchange stand-in: a small working replacement for an Exchange server's EWS and autodiscover
// endpoints, for running and testing the library here. This file: the EWS operations that the
// library calls, each a method named after its operation, done on the mailboxes in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using EWS.EWS;

namespace EWS.Stubs
{
    public partial class ExchangeStandIn
    {
        private GetFolderResponseType GetFolder(User user, GetFolderType request)
        {
            // Each message carries only its response code and no Folders element, unlike Exchange,
            // whose GetFolder answer returns each folder found with the properties its folder
            // shape asks for.
            return Answer(new GetFolderResponseType(), ItemsChoiceType.GetFolderResponseMessage, request.FolderIds, id =>
                Result(new ResponseMessageType(), Describe(id), FindFolder(user, id) == null ? ResponseCodeType.ErrorFolderNotFound : ResponseCodeType.NoError));
        }

        /// <summary>
        /// The folders right under each parent that pass the restriction on their display name.
        /// </summary>
        private FindFolderResponseType FindFolder(User user, FindFolderType request)
        {
            return Answer(new FindFolderResponseType(), ItemsChoiceType.FindFolderResponseMessage, request.ParentFolderIds, id =>
            {
                Folder parent = FindFolder(user, id);
                // The request's Traversal is not read, so only direct children are found, unlike
                // Exchange, where Deep traversal also lists every folder below them.
                List<Folder> found = user.Folders.FindAll(folder => parent != null && folder.Parent == parent &&
                    Matches(request.Restriction, test => ((PathToUnindexedFieldType)test.Item).FieldURI == UnindexedFieldURIType.folderDisplayName &&
                        string.Equals(folder.DisplayName, test.FieldURIOrConstant.Constant.Value, StringComparison.OrdinalIgnoreCase)));
                FindFolderResponseMessageType message = Result(new FindFolderResponseMessageType(),
                    Describe(parent, id) + ": " + string.Join(", ", found.ConvertAll(folder => "\"" + folder.DisplayName + "\"")),
                    parent == null ? ResponseCodeType.ErrorFolderNotFound : ResponseCodeType.NoError);
                if (parent != null)
                {
                    message.RootFolder = new FindFolderParentType();
                    message.RootFolder.Folders = found.ConvertAll(folder => (BaseFolderType)new FolderType { FolderId = new FolderIdType { Id = folder.Id } }).ToArray();
                }
                return message;
            });
        }

        /// <summary>
        /// The items of each folder that pass the restriction, paged by an indexed view; or with a
        /// calendar view, the calendar items other than recurring masters that overlap its window.
        /// Without one, occurrences are not listed: they live in their masters.
        /// </summary>
        private FindItemResponseType FindItem(User user, FindItemType request)
        {
            IndexedPageViewType page = request.Item as IndexedPageViewType;
            CalendarViewType view = request.Item as CalendarViewType;
            return Answer(new FindItemResponseType(), ItemsChoiceType.FindItemResponseMessage, request.ParentFolderIds, id =>
            {
                Folder folder = FindFolder(user, id);
                // With a calendar view, recurring masters are skipped and only occurrences stored
                // as entries of their own are listed, unlike Exchange, which expands each
                // recurring series into its occurrences in the window.
                List<Entry> found = folder == null ? new List<Entry>() : folder.Entries.FindAll(entry =>
                    (view == null ? entry.MasterId == null : IsInView(entry, view)) && Matches(request.Restriction, test => IsEqual(entry.Item, test)));
                int offset = page == null ? 0 : Math.Max(0, Math.Min(page.Offset, found.Count));
                int count = request.Item != null && request.Item.MaxEntriesReturnedSpecified ? Math.Min(found.Count - offset, request.Item.MaxEntriesReturned) : found.Count - offset;
                FindItemResponseMessageType message = Result(new FindItemResponseMessageType(), Describe(folder, id) + ": " + count + " of " + found.Count + " from " + offset,
                    folder == null ? ResponseCodeType.ErrorFolderNotFound : ResponseCodeType.NoError);
                if (folder != null)
                {
                    message.RootFolder = new FindItemParentType();
                    message.RootFolder.Item = Items(found.GetRange(offset, count).ConvertAll(entry => Shape(entry.Item, request.ItemShape)).ToArray());
                    message.RootFolder.TotalItemsInView = found.Count;
                    message.RootFolder.TotalItemsInViewSpecified = true;
                    message.RootFolder.IncludesLastItemInRange = offset + count == found.Count;
                    message.RootFolder.IncludesLastItemInRangeSpecified = true;
                    message.RootFolder.IndexedPagingOffset = offset + count;
                    message.RootFolder.IndexedPagingOffsetSpecified = page != null;
                }
                return message;
            });
        }

        private GetItemResponseType GetItem(User user, GetItemType request)
        {
            return Answer(new GetItemResponseType(), ItemsChoiceType.GetItemResponseMessage, request.ItemIds, id =>
            {
                ResponseCodeType code;
                Entry entry = FindEntry(user, id, out code);
                ItemInfoResponseMessageType message = Result(new ItemInfoResponseMessageType(), Describe(id) + (entry != null && id is RecurringMasterItemIdType ? " is " + entry.Item.ItemId.Id : string.Empty), code);
                message.Items = entry == null ? null : Items(Shape(entry.Item, request.ItemShape));
                return message;
            });
        }

        /// <summary>
        /// Stores items in the target folder (calendar items in the calendar by default); sends
        /// meeting responses and forwards.
        /// </summary>
        private CreateItemResponseType CreateItem(User user, CreateItemType request)
        {
            Folder target = request.SavedItemFolderId == null ? null : FindFolder(user, request.SavedItemFolderId.Item);
            return Answer(new CreateItemResponseType(), ItemsChoiceType.CreateItemResponseMessage, request.Items.Items, item =>
            {
                ItemInfoResponseMessageType message = new ItemInfoResponseMessageType();
                // MessageDisposition is not read: a non-calendar item without SavedItemFolderId
                // gets ErrorFolderNotFound and a stored message is never sent, unlike Exchange,
                // which puts such a message in Drafts and sends it with SendOnly or
                // SendAndSaveCopy.
                Folder folder = request.SavedItemFolderId != null ? target : item is CalendarItemType ? FindFolder(user, "calendar") : null;
                if (item is ResponseObjectType)
                {
                    string done;
                    ResponseCodeType code = Send(user, (ResponseObjectType)item, out done);
                    return Result(message, done, code);
                }
                if (folder == null)
                {
                    return Result(message, item.GetType().Name + " without a folder", ResponseCodeType.ErrorFolderNotFound);
                }
                Entry entry = Store(folder, item);
                message.Items = Items(Shape(entry.Item, idOnly));
                return Result(message, entry.Item.ItemClass + " " + entry.Item.ItemId.Id + " in " + folder.DisplayName, ResponseCodeType.NoError);
            });
        }

        /// <summary>
        /// A meeting response goes to the organizer of the referenced item's meeting, a forward to its
        /// recipients: saved in the sender's Sent Items and delivered to the inbox of each recipient
        /// held here.
        /// </summary>
        private ResponseCodeType Send(User user, ResponseObjectType response, out string done)
        {
            string kind = response.GetType().Name.Replace("Type", string.Empty);
            Entry reference = response.ReferenceItemId == null ? null : FindEntry(user, response.ReferenceItemId.Id);
            EmailAddressType organizer = reference == null ? null : Organizer(user, reference.Item);
            done = kind + (reference == null ? ": no such item" : " of " + reference.Item.ItemId.Id);
            if (reference == null)
            {
                return ResponseCodeType.ErrorItemNotFound;
            }

            MessageType message;
            if (response is ForwardItemType)
            {
                bool meeting = reference.Item is CalendarItemType || reference.Item is MeetingMessageType;
                message = meeting ? new MeetingRequestMessageType() : new MessageType();
                message.ItemClass = meeting ? "IPM.Schedule.Meeting.Request" : "IPM.Note";
                message.Subject = response.Subject ?? "FW: " + reference.Item.Subject;
                message.Body = response.Body ?? reference.Item.Body;
                // Only To recipients are set and delivered, and the referenced item's attachments
                // are not carried over, unlike Exchange, whose forward also goes to Cc and Bcc
                // recipients and includes the original's attachments.
                message.ToRecipients = response.ToRecipients;
            }
            else if (organizer == null)
            {
                done += ": no organizer";
                return response is AcceptItemType ? ResponseCodeType.ErrorInvalidItemForOperationAcceptItem :
                    response is DeclineItemType ? ResponseCodeType.ErrorInvalidItemForOperationDeclineItem : ResponseCodeType.ErrorInvalidItemForOperationTentative;
            }
            else
            {
                // The referenced item is left as it is, unlike Exchange, where accepting,
                // declining or tentatively accepting also records that response on the calendar
                // item.
                message = new MeetingResponseMessageType();
                message.ItemClass = "IPM.Schedule.Meeting.Resp." + (response is AcceptItemType ? "Pos" : response is DeclineItemType ? "Neg" : "Tent");
                message.Subject = (response is AcceptItemType ? "Accepted: " : response is DeclineItemType ? "Declined: " : "Tentative: ") + reference.Item.Subject;
                message.Body = response.Body;
                message.ToRecipients = new EmailAddressType[] { organizer };
            }
            message.From = new SingleRecipientType { Item = Mailbox(user) };
            message.ExtendedProperty = reference.Item.ExtendedProperty;

            Store(FindFolder(user, "sentitems"), Clone(message));
            done += ", saved in Sent Items";
            foreach (EmailAddressType recipient in message.ToRecipients ?? new EmailAddressType[0])
            {
                User to = FindUser(recipient.EmailAddress);
                if (to != null)
                {
                    MessageType delivered = (MessageType)Clone(message);
                    delivered.ReceivedBy = new SingleRecipientType { Item = Mailbox(to) };
                    Store(FindFolder(to, "inbox"), delivered);
                    done += ", delivered to " + to.Address;
                }
            }
            return ResponseCodeType.NoError;
        }

        /// <summary>
        /// The organizer of the calendar item, or of the meeting message's calendar item, or the
        /// meeting message's sender.
        /// </summary>
        private static EmailAddressType Organizer(User user, ItemType item)
        {
            MeetingMessageType meetingMessage = item as MeetingMessageType;
            Entry associated = meetingMessage == null || meetingMessage.AssociatedCalendarItemId == null ? null : FindEntry(user, meetingMessage.AssociatedCalendarItemId.Id);
            CalendarItemType calendarItem = (associated != null ? associated.Item : item) as CalendarItemType;
            if (calendarItem != null && calendarItem.Organizer != null)
            {
                return calendarItem.Organizer.Item;
            }
            return meetingMessage != null && meetingMessage.From != null ? meetingMessage.From.Item : null;
        }

        /// <summary>
        /// Applies each change's SetItemFields (item class, extended properties), all or none, and
        /// gives the item a new change key.
        /// </summary>
        private UpdateItemResponseType UpdateItem(User user, UpdateItemType request)
        {
            return Answer(new UpdateItemResponseType(), ItemsChoiceType.UpdateItemResponseMessage, request.ItemChanges, change =>
            {
                // The change key sent with the item id is not compared with the stored one, unlike
                // Exchange, which can answer a stale change key with ErrorIrresolvableConflict.
                Entry entry = change.ItemId == null ? null : FindEntry(user, change.ItemId.Id);
                SetItemFieldType[] updates = change.Updates ?? new SetItemFieldType[0];
                ItemInfoResponseMessageType message = Result(new ItemInfoResponseMessageType(), (entry == null ? "?" : entry.Item.ItemId.Id) + " " + updates.Length + " fields",
                    entry == null ? ResponseCodeType.ErrorItemNotFound :
                    Array.Exists(updates, update => NewValue(update) == null) ? ResponseCodeType.ErrorIncorrectUpdatePropertyCount : ResponseCodeType.NoError);
                if (message.ResponseCode == ResponseCodeType.NoError)
                {
                    foreach (SetItemFieldType update in updates)
                    {
                        if (update.Item is PathToExtendedFieldType)
                        {
                            SetProperty(entry.Item, (PathToExtendedFieldType)update.Item, NewValue(update));
                        }
                        else
                        {
                            entry.Item.ItemClass = NewValue(update);
                        }
                    }
                    entry.Item.ItemId.ChangeKey = NewChangeKey();
                    message.Items = Items(Shape(entry.Item, idOnly));
                }
                return message;
            });
        }

        /// <summary>
        /// The value that a SetItemField's item carries for its path; null when it lacks it.
        /// </summary>
        private static string NewValue(SetItemFieldType update)
        {
            PathToExtendedFieldType extended = update.Item as PathToExtendedFieldType;
            if (update.Item1 == null)
            {
                return null;
            }
            if (extended != null)
            {
                return (string)update.Item1.GetExtendedPropertyValue(extended);
            }
            return ((PathToUnindexedFieldType)update.Item).FieldURI == UnindexedFieldURIType.itemItemClass ? update.Item1.ItemClass : null;
        }

        private DeleteItemResponseType DeleteItem(User user, DeleteItemType request)
        {
            return Answer(new DeleteItemResponseType(), ItemsChoiceType.DeleteItemResponseMessage, request.ItemIds, id =>
            {
                ResponseCodeType code;
                Entry entry = FindEntry(user, id, out code);
                if (entry != null)
                {
                    // DeleteType is not read and the entry is removed outright, unlike Exchange,
                    // where MoveToDeletedItems moves the item to Deleted Items.
                    entry.Folder.Entries.Remove(entry);
                }
                return Result(new ResponseMessageType(), Describe(id), code);
            });
        }

        private CreateAttachmentResponseType CreateAttachment(User user, CreateAttachmentType request)
        {
            Entry parent = request.ParentItemId == null ? null : FindEntry(user, request.ParentItemId.Id);
            return Answer(new CreateAttachmentResponseType(), ItemsChoiceType.CreateAttachmentResponseMessage, request.Attachments, attachment =>
            {
                AttachmentInfoResponseMessageType message = new AttachmentInfoResponseMessageType();
                if (parent == null)
                {
                    return Result(message, attachment.Name + " without an item", ResponseCodeType.ErrorItemNotFound);
                }
                attachment.AttachmentId = new RequestAttachmentIdType { Id = NewId("attachment-") };
                parent.Attachments.Add(attachment);
                parent.Item.ItemId.ChangeKey = NewChangeKey();
                AttachmentType created = (AttachmentType)Activator.CreateInstance(attachment.GetType());
                // The answered attachment id holds only Id, unlike Exchange, which also puts the
                // root item's id and its new change key in it.
                created.AttachmentId = attachment.AttachmentId;
                message.Attachments = new[] { created };
                return Result(message, attachment.Name + " " + created.AttachmentId.Id + " on " + parent.Item.ItemId.Id, ResponseCodeType.NoError);
            });
        }

        private GetAttachmentResponseType GetAttachment(User user, GetAttachmentType request)
        {
            return Answer(new GetAttachmentResponseType(), ItemsChoiceType.GetAttachmentResponseMessage, request.AttachmentIds, id =>
            {
                Entry owner;
                AttachmentType attachment = FindAttachment(user, id.Id, out owner);
                AttachmentInfoResponseMessageType message = Result(new AttachmentInfoResponseMessageType(), id.Id,
                    attachment == null ? ResponseCodeType.ErrorInvalidAttachmentId : ResponseCodeType.NoError);
                message.Attachments = attachment == null ? null : new[] { attachment };
                return message;
            });
        }

        private DeleteAttachmentResponseType DeleteAttachment(User user, DeleteAttachmentType request)
        {
            return Answer(new DeleteAttachmentResponseType(), ItemsChoiceType.DeleteAttachmentResponseMessage, request.AttachmentIds, id =>
            {
                Entry owner;
                AttachmentType attachment = FindAttachment(user, id.Id, out owner);
                if (attachment != null)
                {
                    owner.Attachments.Remove(attachment);
                    owner.Item.ItemId.ChangeKey = NewChangeKey();
                }
                return Result(new ResponseMessageType(), id.Id, attachment == null ? ResponseCodeType.ErrorInvalidAttachmentId : ResponseCodeType.NoError);
            });
        }

        /// <summary>
        /// Entry ids to the EWS ids of the items that carry them, in the mailbox that each names.
        /// </summary>
        private ConvertIdResponseType ConvertId(User user, ConvertIdType request)
        {
            return Answer(new ConvertIdResponseType(), ItemsChoiceType.ConvertIdResponseMessage, request.SourceIds, source =>
            {
                AlternateIdType alternate = (AlternateIdType)source;
                User owner = FindUser(alternate.Mailbox ?? user.Address);
                Entry entry = owner == null ? null :
                    Entries(owner).FirstOrDefault(candidate => Convert.FromBase64String(candidate.EntryId).SequenceEqual(Convert.FromBase64String(alternate.Id)));
                ConvertIdResponseMessageType message = Result(new ConvertIdResponseMessageType(), alternate.Id + (entry == null ? string.Empty : " is " + entry.Item.ItemId.Id),
                    owner == null ? ResponseCodeType.ErrorNonExistentMailbox : entry == null ? ResponseCodeType.ErrorItemNotFound : ResponseCodeType.NoError);
                // DestinationFormat is not read, so the answer is always an EwsId and only entry
                // ids are matched, unlike Exchange, which converts between all of its id formats.
                message.AlternateId = entry == null ? null : new AlternateIdType { Format = IdFormatType.EwsId, Id = entry.Item.ItemId.Id, Mailbox = owner.Address };
                return message;
            });
        }

        /// <summary>
        /// Every user (directory) and list (contacts) whose address or legacy DN is the name or whose
        /// display name starts with it: one is a success, several a warning, none an error.
        /// </summary>
        private ResolveNamesResponseType ResolveNames(User user, ResolveNamesType request)
        {
            string name = request.UnresolvedEntry ?? string.Empty;
            List<EmailAddressType> found = new List<EmailAddressType>();
            if (request.SearchScope != ResolveNamesSearchScopeType.Contacts)
            {
                found.AddRange(users.FindAll(candidate => IsName(name, candidate.Address, candidate.LegacyDN, candidate.DisplayName)).ConvertAll(Mailbox));
            }
            if (request.SearchScope != ResolveNamesSearchScopeType.ActiveDirectory)
            {
                found.AddRange(lists.FindAll(candidate => IsName(name, candidate.Address, null, candidate.DisplayName)).ConvertAll(Mailbox));
            }
            return Answer(new ResolveNamesResponseType(), ItemsChoiceType.ResolveNamesResponseMessage, new[] { name }, entry =>
            {
                ResolveNamesResponseMessageType message = Result(new ResolveNamesResponseMessageType(),
                    "\"" + name + "\": " + string.Join(", ", found.ConvertAll(mailbox => mailbox.EmailAddress + " " + mailbox.RoutingType)),
                    found.Count == 0 ? ResponseCodeType.ErrorNameResolutionNoResults : found.Count > 1 ? ResponseCodeType.ErrorNameResolutionMultipleResults : ResponseCodeType.NoError);
                if (found.Count > 0)
                {
                    message.ResponseClass = found.Count > 1 ? ResponseClassType.Warning : ResponseClassType.Success;
                    message.ResolutionSet = new ArrayOfResolutionType { TotalItemsInView = found.Count, TotalItemsInViewSpecified = true };
                    message.ResolutionSet.Resolution = found.ConvertAll(mailbox => new ResolutionType { Mailbox = mailbox }).ToArray();
                }
                return message;
            });
        }

        private static bool IsName(string name, string address, string legacyDN, string displayName)
        {
            return string.Equals(name, address, StringComparison.OrdinalIgnoreCase) || string.Equals(name, legacyDN, StringComparison.OrdinalIgnoreCase) ||
                name.Length > 0 && displayName.StartsWith(name, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The members of the list named by its item id or address: users and lists held here as they
        /// resolve, other addresses as written.
        /// </summary>
        private ExpandDLResponseType ExpandDL(User user, ExpandDLType request)
        {
            EmailAddressType mailbox = request.Mailbox;
            DistributionList list = lists.Find(candidate => mailbox.ItemId != null ? candidate.Id == mailbox.ItemId.Id :
                string.Equals(candidate.Address, mailbox.EmailAddress, StringComparison.OrdinalIgnoreCase));
            List<EmailAddressType> members = list == null ? new List<EmailAddressType>() : list.Members.ConvertAll(member =>
            {
                User held = FindUser(member.EmailAddress);
                DistributionList inner = lists.Find(candidate => string.Equals(candidate.Address, member.EmailAddress, StringComparison.OrdinalIgnoreCase));
                return held != null ? Mailbox(held) : inner != null ? Mailbox(inner) : member;
            });
            return Answer(new ExpandDLResponseType(), ItemsChoiceType.ExpandDLResponseMessage, new[] { mailbox }, entry =>
            {
                ExpandDLResponseMessageType message = Result(new ExpandDLResponseMessageType(),
                    (list == null ? "no list" : list.Id) + ": " + string.Join(", ", members.ConvertAll(member => member.EmailAddress)),
                    list == null ? ResponseCodeType.ErrorNameResolutionNoResults : ResponseCodeType.NoError);
                message.DLExpansion = list == null ? null : new ArrayOfDLExpansionType { Mailbox = members.ToArray(), TotalItemsInView = members.Count, TotalItemsInViewSpecified = true };
                return message;
            });
        }

        /// <summary>
        /// Each user's calendar items (not recurring masters) in the window merged into the string of
        /// slots, 0 free, 1 tentative, 2 busy, 3 away, the strongest status of a slot winning. Times
        /// without a zone are in the request's time zone (its bias).
        /// </summary>
        private GetUserAvailabilityResponseType GetUserAvailability(User user, GetUserAvailabilityRequestType request)
        {
            FreeBusyViewOptionsType options = request.FreeBusyViewOptions;
            int interval = options.MergedFreeBusyIntervalInMinutesSpecified ? options.MergedFreeBusyIntervalInMinutes : 30;
            // Only the time zone's Bias is used and its StandardTime and DaylightTime are ignored,
            // unlike Exchange, which applies the daylight bias during its period.
            int bias = request.TimeZone == null ? 0 : request.TimeZone.Bias;
            DateTime start = InZone(options.TimeWindow.StartTime, bias);
            DateTime end = InZone(options.TimeWindow.EndTime, bias);
            GetUserAvailabilityResponseType answer = new GetUserAvailabilityResponseType();
            answer.FreeBusyResponseArray = Array.ConvertAll(request.MailboxDataArray, data =>
            {
                User held = FindUser(data.Email.Address);
                FreeBusyResponseType response = new FreeBusyResponseType();
                char[] merged = new string('0', Math.Max(0, (int)Math.Ceiling((end - start).TotalMinutes / interval))).ToCharArray();
                // Recurring masters count as free here, unlike Exchange, which counts each
                // occurrence of the series. Only merged free/busy is returned, without the
                // calendar events Exchange gives for detailed views.
                foreach (Entry entry in held == null ? new List<Entry>() : FindFolder(held, "calendar").Entries)
                {
                    CalendarItemType item = entry.Item as CalendarItemType;
                    int status = item == null || entry.RecurringMaster ? int.MaxValue : (int)(item.LegacyFreeBusyStatusSpecified ? item.LegacyFreeBusyStatus : LegacyFreeBusyType.Busy);
                    for (int i = 0; i < merged.Length && status <= (int)LegacyFreeBusyType.OOF; ++i)
                    {
                        DateTime slot = start.AddMinutes(i * interval);
                        if (Utc(item.Start) < slot.AddMinutes(interval) && Utc(item.End) > slot && '0' + status > merged[i])
                        {
                            merged[i] = (char)('0' + status);
                        }
                    }
                }
                response.FreeBusyView = held == null ? null : new FreeBusyView { MergedFreeBusy = new string(merged) };
                response.ResponseMessage = Result(new ResponseMessageType(), data.Email.Address + " " + (held == null ? string.Empty : response.FreeBusyView.MergedFreeBusy),
                    held == null ? ResponseCodeType.ErrorMailRecipientNotFound : ResponseCodeType.NoError);
                return response;
            });
            return answer;
        }

        /// <summary>
        /// Records the push subscription on folders of the mailbox, answering a new id and watermark.
        /// </summary>
        private SubscribeResponseType Subscribe(User user, SubscribeType request)
        {
            PushSubscriptionRequestType push = request.Item as PushSubscriptionRequestType;
            return Answer(new SubscribeResponseType(), ItemsChoiceType.SubscribeResponseMessage, new[] { push }, subscription =>
            {
                // Only push subscriptions are accepted, and a pull or streaming request gets
                // ErrorFolderNotFound, unlike Exchange, which creates it.
                bool held = push != null && push.FolderIds != null && Array.TrueForAll(push.FolderIds, folder => FindFolder(user, folder) != null);
                string id = held ? Guid.NewGuid().ToString("N") : null;
                SubscribeResponseMessageType message = Result(new SubscribeResponseMessageType(),
                    held ? id + " push to " + push.URL + " on " + string.Join(", ", Array.ConvertAll(push.FolderIds, Describe)) : null,
                    held ? ResponseCodeType.NoError : ResponseCodeType.ErrorFolderNotFound);
                if (held)
                {
                    subscriptions[id] = push;
                    message.SubscriptionId = id;
                    message.Watermark = Convert.ToBase64String(BitConverter.GetBytes(++counter));
                }
                return message;
            });
        }

        private static bool IsInView(Entry entry, CalendarViewType view)
        {
            CalendarItemType item = entry.Item as CalendarItemType;
            return item != null && !entry.RecurringMaster && Utc(item.Start) < Utc(view.EndDate) && Utc(item.End) > Utc(view.StartDate);
        }

        /// <summary>
        /// No restriction, or: And, every operand matches; Or, one does; IsEqualTo, the test.
        /// </summary>
        private static bool Matches(RestrictionType restriction, Func<IsEqualToType, bool> test)
        {
            return restriction == null || Matches(restriction.Item, test);
        }

        private static bool Matches(SearchExpressionType expression, Func<IsEqualToType, bool> test)
        {
            MultipleOperandBooleanExpressionType operands = expression as MultipleOperandBooleanExpressionType;
            if (operands == null)
            {
                return test((IsEqualToType)expression);
            }
            bool all = expression is AndType;
            return operands.Items.All(operand => Matches(operand, test)) || !all && operands.Items.Any(operand => Matches(operand, test));
        }

        /// <summary>
        /// The item class, or the extended property compared as its path's type says; an item without
        /// the property never matches.
        /// </summary>
        private static bool IsEqual(ItemType item, IsEqualToType test)
        {
            string constant = test.FieldURIOrConstant.Constant.Value;
            PathToExtendedFieldType extended = test.Item as PathToExtendedFieldType;
            if (extended == null)
            {
                return ((PathToUnindexedFieldType)test.Item).FieldURI == UnindexedFieldURIType.itemItemClass && string.Equals(item.ItemClass, constant, StringComparison.OrdinalIgnoreCase);
            }
            string value = (string)item.GetExtendedPropertyValue(extended);
            switch (value == null ? (MapiPropertyTypeType?)null : extended.PropertyType)
            {
                case null:
                    return false;
                case MapiPropertyTypeType.Binary:
                    return Convert.FromBase64String(value).SequenceEqual(Convert.FromBase64String(constant));
                case MapiPropertyTypeType.Integer:
                    return XmlConvert.ToInt64(value) == XmlConvert.ToInt64(constant);
                case MapiPropertyTypeType.Boolean:
                    return XmlConvert.ToBoolean(value) == XmlConvert.ToBoolean(constant);
                case MapiPropertyTypeType.SystemTime:
                    return XmlConvert.ToDateTime(value, XmlDateTimeSerializationMode.Utc) == XmlConvert.ToDateTime(constant, XmlDateTimeSerializationMode.Utc);
                default:
                    return string.Equals(value, constant, StringComparison.OrdinalIgnoreCase);
            }
        }

        private static DateTime Utc(DateTime time)
        {
            return time.Kind == DateTimeKind.Local ? time.ToUniversalTime() : DateTime.SpecifyKind(time, DateTimeKind.Utc);
        }

        private static DateTime InZone(DateTime time, int bias)
        {
            return time.Kind == DateTimeKind.Unspecified ? DateTime.SpecifyKind(time.AddMinutes(bias), DateTimeKind.Utc) : Utc(time);
        }

        private static string Describe(BaseFolderIdType id)
        {
            DistinguishedFolderIdType distinguished = id as DistinguishedFolderIdType;
            return distinguished != null ? distinguished.Id.ToString() : ((FolderIdType)id).Id;
        }

        private static string Describe(Folder folder, BaseFolderIdType id)
        {
            return folder == null ? Describe(id) : folder.Name ?? folder.DisplayName;
        }

        private static string Describe(BaseItemIdType id)
        {
            RecurringMasterItemIdType masterId = id as RecurringMasterItemIdType;
            return masterId != null ? "master of " + masterId.OccurrenceId : ((ItemIdType)id).Id;
        }

        private static ArrayOfRealItemsType Items(params ItemType[] items)
        {
            return new ArrayOfRealItemsType { Items = items };
        }

        /// <summary>
        /// The message with its code (success for NoError, else error), noted in the log line.
        /// </summary>
        private T Result<T>(T message, string note, ResponseCodeType code) where T : ResponseMessageType
        {
            message.ResponseClass = code == ResponseCodeType.NoError ? ResponseClassType.Success : ResponseClassType.Error;
            message.ResponseCode = code;
            message.ResponseCodeSpecified = true;
            message.MessageText = code == ResponseCodeType.NoError ? null : "The request failed: " + code + ".";
            Note((note == null ? string.Empty : note + " ") + code);
            return message;
        }

        /// <summary>
        /// The response with one message, made by answer, for each entry of the request.
        /// </summary>
        private static T Answer<T, TEntry>(T response, ItemsChoiceType name, IEnumerable<TEntry> entries, Func<TEntry, ResponseMessageType> answer)
            where T : BaseResponseMessageType
        {
            ResponseMessageType[] messages = entries.Select(answer).ToArray();
            response.ResponseMessages = new ArrayOfResponseMessagesType { Items = messages, ItemsElementName = messages.Select(message => name).ToArray() };
            return response;
        }
    }
}
