using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using EWS.EWS;
using EWS.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EWS.Tests
{
    /// <summary>
    /// The Exchange stand-in of stubs/, started once for the test process: Service makes one AutoDiscover
    /// per process, at the first Init, and that Init forces the stand-in's EWS URL. Each test adds the
    /// mailboxes it needs, under addresses of its own.
    /// </summary>
    internal static class Exchange
    {
        internal const string Types = "http://schemas.microsoft.com/exchange/services/2006/types";
        internal const int FirstAgentId = 7;

        /// <summary>
        /// The folders under the root that Service.GetCalSyncFolderId looks up by display name.
        /// </summary>
        internal const string HandheldFolder = "BlackBerryHandheldInfo";
        internal const string SyncStateFolder = "BlackBerryCalSyncState";

        internal static readonly ExchangeStandIn StandIn = Start(out FirstService);
        internal static readonly Service FirstService;

        private static ExchangeStandIn Start(out Service first)
        {
            ExchangeStandIn standIn = new ExchangeStandIn("<StandIn/>");
            standIn.Start();
            first = new Service();
            first.Init(null, standIn.EwsUrl, 0, FirstAgentId, null, null, null);
            return standIn;
        }

        /// <summary>
        /// Adds users and lists, written as the stand-in's data file writes them.
        /// </summary>
        internal static void Add(params string[] elements)
        {
            XmlDocument data = new XmlDocument();
            data.LoadXml("<StandIn xmlns:t=\"" + Types + "\">" + string.Concat(elements) + "</StandIn>");
            StandIn.Load(data);
        }

        /// <summary>
        /// A Service bound to the user as the host binds it.
        /// </summary>
        internal static Service Bind(string address, bool calSync, Agent agent)
        {
            Service service = new Service();
            service.Init(null, StandIn.EwsUrl, 0, 1, null, null, null);
            Assert.True(service.SetUser(address, calSync, agent));
            return service;
        }

        internal static Service Bind(string address, bool calSync = false)
        {
            return Bind(address, calSync, new Agent());
        }

        internal static string User(string address, params string[] folders)
        {
            string name = address.Substring(0, address.IndexOf('@'));
            return "<User Address=\"" + address + "\" DisplayName=\"" + name + "\" LegacyDN=\"/o=Example/cn=" + name + "\">" + string.Concat(folders) + "</User>";
        }

        /// <summary>
        /// A distinguished folder (inbox, sentitems, calendar) with its entries.
        /// </summary>
        internal static string Folder(string name, params string[] entries)
        {
            return "<Folder Name=\"" + name + "\">" + string.Concat(entries) + "</Folder>";
        }

        /// <summary>
        /// The handheld-info folder under the root with the sync-state folder and its entries.
        /// </summary>
        internal static string SyncFolder(params string[] entries)
        {
            return "<Folder DisplayName=\"" + HandheldFolder + "\"><Folder DisplayName=\"" + SyncStateFolder + "\">" + string.Concat(entries) + "</Folder></Folder>";
        }

        /// <summary>
        /// One item as EWS XML under its id; attributes such as EntryId, Master or RecurringMaster go in extra.
        /// </summary>
        internal static string Entry(string id, ItemType item, string extra = "")
        {
            string element = null;
            foreach (XmlElementAttribute choice in typeof(ArrayOfRealItemsType).GetProperty("Items").GetCustomAttributes(typeof(XmlElementAttribute), false))
            {
                if (choice.Type == item.GetType())
                {
                    element = choice.ElementName;
                }
            }
            StringBuilder xml = new StringBuilder();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.OmitXmlDeclaration = true;
            using (XmlWriter writer = XmlWriter.Create(xml, settings))
            {
                new XmlSerializer(item.GetType(), new XmlRootAttribute(element) { Namespace = Types }).Serialize(writer, item);
            }
            return "<Entry Id=\"" + id + "\" " + extra + ">" + xml + "</Entry>";
        }

        /// <summary>
        /// Sets an extended property as the wire carries it.
        /// </summary>
        internal static T With<T>(this T item, PathToExtendedFieldType path, object value) where T : ItemType
        {
            ExtendedPropertyType property = new ExtendedPropertyType();
            property.ExtendedFieldURI = path;
            property.Value = value is byte[] ? Convert.ToBase64String((byte[])value) :
                value is DateTime ? XmlConvert.ToString((DateTime)value, XmlDateTimeSerializationMode.Utc) :
                value is bool ? XmlConvert.ToString((bool)value) : Convert.ToString(value);
            List<ExtendedPropertyType> properties = new List<ExtendedPropertyType>(item.ExtendedProperty ?? new ExtendedPropertyType[0]);
            properties.Add(property);
            item.ExtendedProperty = properties.ToArray();
            return item;
        }

        /// <summary>
        /// A calendar sync state item; parentRefId equal to refId makes a parent.
        /// </summary>
        internal static ItemType SyncItem(int refId, int parentRefId, byte[] sourceKey)
        {
            _ItemTypeProps created;
            new Service().NewCalSyncItem(out created);
            ItemType item = (ItemType)created;
            if (refId != 0)
            {
                item.With(MapiProp.PR_RIM_SYNC_REF_ID, refId).With(MapiProp.PR_RIM_SYNC_PARENT_REF_ID, parentRefId);
            }
            if (sourceKey != null)
            {
                item.With(MapiProp.PR_RIM_SYNC_SOURCE_KEY, sourceKey).With(MapiProp.PR_RIM_SYNC_ENTRYID, sourceKey);
            }
            return item;
        }

        internal static CalendarItemType Appointment(string subject, DateTime start, int minutes)
        {
            CalendarItemType item = new CalendarItemType();
            item.ItemClass = "IPM.Appointment";
            item.Subject = subject;
            item.Start = start;
            item.StartSpecified = true;
            item.End = start.AddMinutes(minutes);
            item.EndSpecified = true;
            return item;
        }

        internal static EmailAddressType Mailbox(string address, string routingType = "SMTP")
        {
            EmailAddressType mailbox = new EmailAddressType();
            mailbox.Name = address.Substring(0, address.IndexOf('@'));
            mailbox.EmailAddress = address;
            mailbox.RoutingType = routingType;
            return mailbox;
        }
    }

    /// <summary>
    /// The host's log, kept for the test to read.
    /// </summary>
    internal class Agent : _AgentServices
    {
        internal readonly List<string> Lines = new List<string>();

        public void DebugLog(DebugLogLevel level, string logLine)
        {
            Lines.Add(level + " " + logLine);
        }
    }
}
