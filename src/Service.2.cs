using System;
using System.IO;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Net;
using System.Net.Security;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using EWS.EWS;

namespace EWS
{
    [ClassInterface(ClassInterfaceType.None)]
    [ComVisible(true)]
    public class Service : _Service
    {
        // for testing purposes only
        internal int maxGetMeetingMessageRetries = 5;
        internal int sleepOnGetMeetingMessageRetry = 400;

        public Service()
        {
        }

        public void Init(string scpUrl,
                         string casUrl,
                         int logXml,
                         int aid,
                         string serviceAccount,
                         string password,
                         string domain)
        {
            lock (typeof(Service))
            {
                ServicePointManager.DefaultConnectionLimit = 100;

                if (serviceAccount != null && serviceAccount.Length > 0)
                {
                    serviceCrendentials = new NetworkCredential(serviceAccount, password, domain);

                    SHA1Managed sha1 = new SHA1Managed();
                    secureConnectionGroupName =
                        Encoding.Default.GetString(sha1.ComputeHash(Encoding.UTF8.GetBytes(serviceAccount + password + domain)));
                }
                else
                {
                    byte[] csn = new byte[64];
                    RNGCryptoServiceProvider.Create().GetNonZeroBytes(csn);
                    secureConnectionGroupName = Encoding.Default.GetString(csn);
                }

                // hook up server certificate validation process
                if (ServicePointManager.ServerCertificateValidationCallback == null)
                {
                    ServicePointManager.ServerCertificateValidationCallback += CertificateValidationCallBack;
                }

                if (autoDiscover == null)
                {
                    autoDiscover = new AutoDiscover(scpUrl, casUrl);
                    bLogXml = (logXml == 0 ? false : true);
                    agentId = aid;
                }

                ServicePoint connectionPool = ServicePointManager.FindServicePoint(new Uri("http://localhost"));
                DebugLog(DebugLogLevel.INFORMATIONAL, "HTTP connection limit:" + connectionPool.ConnectionLimit);
            }
        }

        public bool SetUser(string smtpAddress, bool bCalSyncSupport, _AgentServices agentServices)
        {
            ResetErrors();

            _agentServices = agentServices;

            userEmailAddress = smtpAddress;

            if (smtpAddress == null ||
                smtpAddress.Length == 0 ||
                smtpAddress == "<null>")
            {
                ewsServiceBinding = null;
                return true;
            }

            ewsServiceBinding = new ExchangeServiceBinding();
            ewsServiceBinding.Credentials = serviceCrendentials;
            ewsServiceBinding.ConnectionGroupName = secureConnectionGroupName;
            ewsServiceBinding.UnsafeAuthenticatedConnectionSharing = true;
            ewsServiceBinding.RequestServerVersionValue = new RequestServerVersion();
            ewsServiceBinding.RequestServerVersionValue.Version = ExchangeVersionType.Exchange2007_SP1;
            ExchangeImpersonationType exchangeImpersonation = new ExchangeImpersonationType();
            ConnectingSIDType connectingSID = new ConnectingSIDType();
            connectingSID.PrimarySmtpAddress = smtpAddress;
            exchangeImpersonation.ConnectingSID = connectingSID;
            ewsServiceBinding.ExchangeImpersonation = exchangeImpersonation;

            if (!autoDiscover.GetUser(this))
            {
                return false;
            }

            if (bCalSyncSupport &&
                !SetCalSyncSupport())
            {
                return false;
            }

            return true;
        }

        // This exists strictly for unit tests access it.
        public int AgentId
        {
            get
            {
                return agentId;
            }
        }

        // If MB gets deleted, and attribute cache hasn't expired, or mgmt request wasn't submitted, this will get called
        // Called for every DS user, either once after submitting or every time for delay spawning.
        internal bool TestAccessToMailbox()
        {
            try
            {
                GetFolderType getFolder = new GetFolderType();
                getFolder.FolderShape = folderIdOnly;
                getFolder.FolderIds = new BaseFolderIdType[1];

                // Test connection to the inbox, not to a calsync folder
                // In cases we tested, calsync folder still exists after mb deletion
                getFolder.FolderIds[0] = DistinguishedFolderIdNameType.inbox;
                GetFolderResponseType response = ewsServiceBinding.GetFolder(getFolder);

                bool bOk = CheckResponse(response);

                DebugLog(DebugLogLevel.DEBUG,
                         "Test access to inbox using CAS: " + ewsServiceBinding.Url + ", result: " + bOk);
                return bOk;
            }
            catch (System.Web.Services.Protocols.SoapException e)
            {
                DebugLog(DebugLogLevel.INFORMATIONAL,
                         "Service::TestAccessToMailbox Soap Exception caught: " + e.Message);
                LogSoapExceptionDetails(e);
            }
            catch (Exception e)
            {
                DebugLog(DebugLogLevel.INFORMATIONAL,
                         "Service::TestAccessToMailbox Exception caught: " + e.Message);
            }

            return false;
        }

        private static bool CertificateValidationCallBack(
            object sender,
            X509Certificate certificate,
            X509Chain chain,
            SslPolicyErrors sslPolicyErrors)
        {
            // If the certificate is a valid, signed certificate, return true.
            if (sslPolicyErrors == System.Net.Security.SslPolicyErrors.None)
            {
                return true;
            }

            // If there are errors in the certificate chain, look at each error to determine the cause.
            if ((sslPolicyErrors & System.Net.Security.SslPolicyErrors.RemoteCertificateChainErrors) != 0)
            {
                if (chain != null && chain.ChainStatus != null)
                {
                    foreach (X509ChainStatus status in chain.ChainStatus)
                    {
                        if ((certificate.Subject == certificate.Issuer) &&
                            (status.Status == X509ChainStatusFlags.UntrustedRoot))
                        {
                            // Self-signed certificates with an untrusted root are valid. 
                            continue;
                        }
                        else
                        {
                            if (status.Status != X509ChainStatusFlags.NoError)
                            {
                                // If there are any other errors in the certificate chain, the certificate is invalid,
                                // so the method returns false.
                                return false;
                            }
                        }
                    }
                }

                // When processing reaches this line, the only errors in the certificate chain are 
                // untrusted root errors for self-signed certificates. These certificates are valid
                // for default Exchange server installations, so return true.
                return true;
            }
            else
            {
                // In all other cases, return false.
                return false;
            }
        }

        public bool SendMeetingResponse(_MeetingMessageProps _mMessageProps,
                                        ResponseTypeType rt,
                                        string body)
        {
            ResetErrors();

            MeetingMessageType mMessage = (MeetingMessageType)_mMessageProps;

            CreateItemType createItem = new CreateItemType();
            createItem.Items = (ItemType)mMessage.CreateResponse(rt, body);
            createItem.MessageDisposition = MessageDispositionType.SendAndSaveCopy;
            createItem.MessageDispositionSpecified = true;
            LogXml(createItem);
            CreateItemResponseType response = ewsServiceBinding.CreateItem(createItem);
            LogXml(response);
            return CheckResponse(response);
        }

        public bool CreateAttachment(_ItemIdTypeProps _parentItem,
                                     _AttachmentTypeArray _attachments)
        {
            AttachmentTypeArray attachments = (AttachmentTypeArray)_attachments;
            CreateAttachmentType createAttachment = new CreateAttachmentType();
            createAttachment.ParentItemId = (ItemIdType)_parentItem;
            createAttachment.Attachments = attachments.Attachments;
            LogXml(createAttachment);
            CreateAttachmentResponseType response = ewsServiceBinding.CreateAttachment(createAttachment);
            LogXml(response);
            if (CheckResponse(response))
            {
                return true;
            }

            return false;
        }

        public bool DeleteAttachment(_AttachmentTypeArray _Ids)
        {
            DeleteAttachmentType deleteAttachment = new DeleteAttachmentType();
            deleteAttachment.AttachmentIds = (RequestAttachmentIdType[])(AttachmentTypeArray)_Ids;
            LogXml(deleteAttachment);
            DeleteAttachmentResponseType response = ewsServiceBinding.DeleteAttachment(deleteAttachment);
            LogXml(response);
            if (CheckResponse(response))
            {
                return true;
            }

            return false;
        }

        public bool GetAttachment(_AttachmentTypeArray _Ids,
                                  out _AttachmentTypeArray _attachments)
        {
            GetAttachmentType getAttachment = new GetAttachmentType();
            getAttachment.AttachmentIds = (RequestAttachmentIdType[])(AttachmentTypeArray)_Ids;
            LogXml(getAttachment);
            GetAttachmentResponseType response = ewsServiceBinding.GetAttachment(getAttachment);
            LogXml(response);
            if (CheckResponse(response) &&
                response.ResponseMessages.Items.Length > 0)
            {
                _attachments = new AttachmentTypeArray(response.ResponseMessages.Items.Length);
                int i = 0;
                foreach (AttachmentInfoResponseMessageType message in response.ResponseMessages.Items)
                {
                    _attachments.Set(i++, message.Attachments[0]);
                }
                return true;
            }

            _attachments = null;
            return false;
        }

        protected ItemIdType ConvertId(int cbEntryId,
                                       byte[] entryId)
        {
            ConvertIdType convertId = new ConvertIdType();
            convertId.DestinationFormat = IdFormatType.EwsId;

            // it's OK if the alt mailbox isn't configured, it will just be the same id
            convertId.SourceIds = new AlternateIdBaseType[1];
            convertId.SourceIds[0] = new AlternateIdType(entryId, userEmailAddress);

            ConvertIdResponseType response = ewsServiceBinding.ConvertId(convertId);
            if (CheckResponse(response))
            {
                ConvertIdResponseMessageType message = (ConvertIdResponseMessageType)response.ResponseMessages.Items[0];
                return (ItemIdType)message.AlternateId;
            }

            return null;
        }

        public void SetNotificationService(string url, int sf, int wd)
        {
            statusFrequency = sf;
            waitDuration = wd;
            notificationUrl = url;
        }

        public void Subscribe(string wm, bool includeCalendar, out string subscriptionId, out string watermark)
        {
            SubscribeResponseType response;
            if (!includeCalendar)
            {
                BaseFolderIdType[] folders = new BaseFolderIdType[2];
                folders[0] = DistinguishedFolderIdNameType.inbox;
                folders[1] = DistinguishedFolderIdNameType.sentitems;

                response = ewsServiceBinding.Subscribe(new PushSubscriptionRequestType(statusFrequency,
                                                                                       notificationUrl,
                                                                                       wm,
                                                                                       folders));
            }
            else
            {
                BaseFolderIdType[] folders = new BaseFolderIdType[3];
                folders[0] = DistinguishedFolderIdNameType.inbox;
                folders[1] = DistinguishedFolderIdNameType.sentitems;
                folders[2] = DistinguishedFolderIdNameType.calendar;
                response = ewsServiceBinding.Subscribe(new PushSubscriptionRequestType(statusFrequency,
                                                                                       notificationUrl,
                                                                                       wm,
                                                                                       folders));
            }

            SubscribeResponseMessageType message = response.GetSubscribeResponse();
            subscriptionId = message.SubscriptionId;
            watermark = message.Watermark;
        }

        public void DebugLog(DebugLogLevel level,
                             string logLine)
        {
            if (_agentServices != null)
            {
                _agentServices.DebugLog(level, logLine);
            }
        }

        public string GetError()
        {
            if (errorList.Count > 0)
            {
                string errorDesc = errorList[0];
                errorList.RemoveAt(0);
                return errorDesc;
            }
            return "";
        }

        public ResponseCodeType GetResponseCode()
        {
            return lastResponseCode;
        }

        public void SetResponseCode(ResponseCodeType responseCode)
        {
            lastResponseCode = responseCode;
        }

        internal void AddError(string errorDesc)
        {
            if (errorDesc != null &&
                errorDesc.Length > 0)
            {
                if (_agentServices != null)
                {
                    _agentServices.DebugLog(DebugLogLevel.DEBUG, errorDesc);
                }

                errorList.Add(errorDesc);
            }
        }

        private void ResetErrors()
        {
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

            StackTrace st = new StackTrace(0);
            for (int i = 1; i < st.FrameCount; ++i)
            {
                StackFrame sf = st.GetFrame(i);
                writer.WriteLine("\t" + sf.GetMethod());
            }
            writer.WriteLine("");
        }

        private bool CheckResponse(BaseResponseMessageType response)
        {
            if (response.ResponseMessages.Items.Length > 0)
            {
                if (response.ResponseMessages.Items[0].ResponseClass == ResponseClassType.Success)
                {
                    return true;
                }

                foreach (ResponseMessageType msg in response.ResponseMessages.Items)
                {
                    if (lastResponseCode == ResponseCodeType.NoError)
                    {
                        lastResponseCode = msg.ResponseCode;
                    }

                    AddError(msg.GetType().FullName + " ResponseCode:" + msg.ResponseCode + ", Message:" + msg.MessageText);
                }
            }
            else
            {
                AddError(response.GetType().FullName + " returned no response");
            }

            return false;
        }

        private void LogSoapExceptionDetails(System.Web.Services.Protocols.SoapException e)
        {
            if (e.Detail.HasChildNodes && e.Detail.FirstChild.LocalName == "ResponseCode")
            {
                String hint = null;

                switch (e.Detail.FirstChild.InnerText)
                {
                    case "ErrorImpersonateUserDenied":
                        hint = "The BES service account does not have impersonation rights for this user.\n" +
                               "Please consult the BES installation guide for Exchange Server configuration information.";
                        break;

                    case "ErrorImpersonationDenied":
                        hint = "The BES service account does not have impersonation rights on the CAS server.\n" +
                               "Please consult the BES installation guide for Exchange Server configuration information.";
                        break;

                    case "ErrorImpersonationFailed":
                        hint = "There is a Windows security problem with the user's account.\n" +
                               "It may be be disabled, or have invalid rights.\n" +
                               "Please engage IT administrative staff for this issue.";
                        break;
                }

                if (null != hint)
                {
                    DebugLog(DebugLogLevel.INFORMATIONAL,
                             "Diagnosis: " + hint);
                }
            }
        }

        protected static FolderResponseShapeType folderIdOnly =
                new FolderResponseShapeType(DefaultShapeNamesType.IdOnly,
                                            new BasePathToElementType[0]);

        // FindItem Request Parameters
        protected static BasePathToElementType[] calSyncProperties = 
                new BasePathToElementType[]
                    {
                    UnindexedFieldURIType.itemItemClass,

                    MapiProp.PR_RIM_SYNC_ENTRYID,

                    // source key of the underlying master or exception calendar item
                    MapiProp.PR_RIM_SYNC_SOURCE_KEY,

                    // If this state message refers to an exception, this value stores the start time of the original instance that was replaced by this exception (in UTC)
                    MapiProp.PR_RIM_SYNC_INSTANCE_DATE,

                    // For calsyncstate messages representing master calendar items, this matches the PR_SEARCH_KEY of the calendar item.
                    // For calsyncstate messages representing occurrences of recurring appointments, this matches the PR_SEARCH_KEY of the master calendar item.
                    MapiProp.PR_RIM_SYNC_REF_ID,

                    // For regular and single occurrences this is the same as PR_SEARCH_KEY
                    // For recurring series it's the master
                    // For modified occurrences it's the master with PR_RIM_SYNC_INSTANCE_DATE set
                    MapiProp.PR_RIM_SYNC_PARENT_REF_ID,

                    MapiProp.PR_RIM_SYNC_CHANGE_KEY,
                    MapiProp.PR_RIM_SYNC_DEVICE_SEQNUM,
                    MapiProp.PR_RIM_SYNC_DESKTOP_SEQNUM,

                    // Only set on calsyncstate messages representing master calendar items to indicate that a hard deletion is already in progress.
                    MapiProp.PR_RIM_SYNC_DELETE_IN_PROGRESS,

                    // Only set on calsyncstate messages representing master calendar items to indicate that a mofification is already in progress.
                    MapiProp.PR_RIM_SYNC_MODIFY_IN_PROGRESS,

                    MapiProp.PR_RIM_SYNC_END_DATE,
                    MapiProp.PR_RIM_SYNC_HASH_VALUE,
                    MapiProp.PR_RIM_SYNC_EXCL_DATES,
                    MapiProp.PR_RIM_SYNC_MS_GOID,
                };

        protected static string calSyncStateMessageClass = "RIM.BlackBerry.CalSync";
        protected static string calendarMessageClass = "IPM.Appointment";

        protected static ItemResponseShapeType calSyncResponseShape =
                new ItemResponseShapeType(DefaultShapeNamesType.IdOnly, calSyncProperties);

        protected static Dictionary<string, FolderIdType> userCalSyncFolder = new Dictionary<string, FolderIdType>();
        protected FolderIdType calSyncFolderId = null;

        // Set via autodiscover
        internal ExchangeServiceBinding ewsServiceBinding = null;
        internal static System.Net.ICredentials serviceCrendentials = CredentialCache.DefaultCredentials;
        internal string userEmailAddress = null;
        internal int agentId = 0;
        internal _AgentServices _agentServices = null;

        internal static string secureConnectionGroupName = null;

        private string notificationUrl;
        private int statusFrequency;
        private int waitDuration;

        private static bool bLogXml = false;
        private static AutoDiscover autoDiscover = null;
        private StringCollection errorList = null;
        private ResponseCodeType lastResponseCode = ResponseCodeType.NoError;

        public bool ForwardCalendarItem(_ItemIdTypeProps _meetingId,
                                        _AttendeeTypePropsArray _newAttendees,
                                        string forwardSubject,
                                        string forwardBody)
        {
            ResetErrors();

            ForwardItemType forward = new ForwardItemType();
            forward.ReferenceItemId = (ItemIdType)_meetingId;

            if (forwardSubject != null &&
                forwardSubject.Length > 0)
            {
                forward.SetSubject(forwardSubject);
            }

            if (forwardBody != null &&
                forwardBody.Length > 0)
            {
                forward.SetBody(BodyTypeType.Text, forwardBody);
            }
            
            AttendeeType[] attendees = ((AttendeeTypePropsArray)_newAttendees).Attendees;
            int numAttendees = attendees.Length;
            forward.ToRecipients = new EmailAddressType[numAttendees];

            for (int i = 0; i < numAttendees; ++i)
            {
                forward.ToRecipients[i] = new EmailAddressType();
                forward.ToRecipients[i].DisplayName = attendees[i].DisplayName;
                forward.ToRecipients[i].EmailAddress = attendees[i].EmailAddress;
            }

            CreateItemType createItem = new CreateItemType();
            createItem.Items = forward;
            createItem.MessageDisposition = MessageDispositionType.SendAndSaveCopy;
            createItem.MessageDispositionSpecified = true;
            LogXml(createItem);
            CreateItemResponseType response = ewsServiceBinding.CreateItem(createItem);
            LogXml(response);
            return CheckResponse(response);
        }

        public bool GetMeetingMessage(int cbEntryId,
                                      byte[] entryId,
                                      out _MeetingMessageProps _mMessageProps)
        {
            ResetErrors();
            _mMessageProps = null;

            MeetingMessageType meetingMessage = null;
            ItemIdType id = ConvertId(cbEntryId, entryId);
            if (null == id)
            {
                SetResponseCode(ResponseCodeType.ErrorItemNotFound);
                return false;
            }

            id.ChangeKey = null;

            // Note: The need for the following GetMeetingMessage attempts are 
            // the effect of a delay between when the .NET DO API receives the
            // Process_I_Meeting_Item message and when Exchange gets around
            // to processing the message.
            for (int i = 1;
                 i <= maxGetMeetingMessageRetries &&
                 (meetingMessage == null ||
                  meetingMessage.AssociatedCalendarItemId == null ||
                  meetingMessage.associatedCalendarItem == null);
                 ++i)
            {
                meetingMessage = null;

                // assume we don't want any old information, pause briefly
                System.Threading.Thread.Sleep(SleepInterval(i - 1));

                if (GetMeetingMessage(id, out meetingMessage) && meetingMessage != null)
                {
                    if (meetingMessage.HasBeenProcessed)
                    {
                        // meeting message has been processed by Exchange
                        GetAssocatedCalendarItems(meetingMessage);
                    }
                    else if (i == maxGetMeetingMessageRetries)
                    {
                        // one last try at exchange might have a copy
                        if (null != meetingMessage.AssociatedCalendarItemId)
                        {
                            AddError("Meeting message may not have been autmatically " + 
                                     "processed by Exchange, trying possibly out of date verison in calendar");
                            GetAssocatedCalendarItems(meetingMessage);
                        }
                        else
                        {
                            AddError("Meeting message has not been autmatically processed by Exchange");
                        }
                        AddError("Please verify this user's Exchange MailboxCalendarSettings:\n" +
                                 "AddNewRequestsTentatively=true, AutomateProcessing=AutoUpdate, " + 
                                 "ProcessExternalMeetingMessages=true");
                    }
                }
                else
                {
                    AddError("Failed to get meeting message on attempt #" + i +
                             ", it may have been processed by client application");
                    break;
                }
            }

            if (null == meetingMessage) 
            {
                SetResponseCode(ResponseCodeType.ErrorItemNotFound);
                return false;
            }
            else if (null == meetingMessage.associatedCalendarItem)
            {
                SetResponseCode(ResponseCodeType.ErrorItemNotFound);
                return false;
            }

            _mMessageProps = meetingMessage;
            return true;
        }

        // Called by GetMeetingMessage, should not be the calculated by user (exposed in service.hpp but not in idl)
        protected bool GetMeetingMessage(ItemIdType id,
                                         out MeetingMessageType meetingMessage)
        {
            meetingMessage = null;

            GetItemResponseType response = ewsServiceBinding.GetItem(MeetingMessageType.responseShape,
                                                                     new BaseItemIdType[] { id });
            if (CheckResponse(response))
            {
                meetingMessage = (MeetingMessageType)response.GetItem(0);
                LogXml(response);
                return true;
            }

            return false;
        }

        protected void GetAssocatedCalendarItems(MeetingMessageType meetingMessage)
        {
            if (meetingMessage.AssociatedCalendarItemId == null)
            {
                return;
            }

            GetItemResponseType response = ewsServiceBinding.GetItem(CalendarItemType.responseShape,
                                                                     new BaseItemIdType[] { meetingMessage.AssociatedCalendarItemId,
                                                                                            meetingMessage.AssociatedCalendarItemId.RecurringMasterItemId()});
            LogXml(response);
            if (CheckResponse(response))
            {
              meetingMessage.associatedCalendarItem = (CalendarItemType)response.GetItem(0, 0);
              meetingMessage.associatedRecurringMasterItem = (CalendarItemType)response.GetItem(1, 0);
            }
        }

        internal int SleepInterval(int retryCount)
        {
            return retryCount * retryCount * sleepOnGetMeetingMessageRetry;
        }

        private void DeleteItem(DeleteItemType deleteItem)
        {
            if (null != deleteItem.ItemIds && deleteItem.ItemIds.Length > 0)
            {
                LogXml(deleteItem);
                DeleteItemResponseType response = ewsServiceBinding.DeleteItem(deleteItem);
                LogXml(response);
            }
        }

        private void DeleteItem(ItemType it, DisposalType dt)
        {
            DeleteItemType deleteItem = 
                new DeleteItemType{ItemIds = new BaseItemIdType[] { it.ItemId},
                                   DeleteType = dt};
            DeleteItem(deleteItem);
        }

        public void DeleteItem(_ItemTypeProps _itp,
                               DisposalType dt)
        {
            DeleteItem((ItemType)_itp, dt);
        }

        public void DeleteItems(_ItemTypeProps _itp,
                                _ItemTypePropsArray _itemArray,
                                DisposalType dt)
        {
            int arrayLength = (null == _itemArray) ? 0 : _itemArray.Length();
            int idCount = arrayLength;
            if (null != _itp) ++idCount;

            DeleteItemType deleteItem = new DeleteItemType();
            deleteItem.ItemIds = new BaseItemIdType[idCount];

            for (int i = 0; i < arrayLength; ++i)
            {
                deleteItem.ItemIds[i] = (ItemIdType)(_itemArray.Get(i))._ItemId;
            }

            if (null != _itp)
            {
                deleteItem.ItemIds[idCount - 1] = (ItemIdType)_itp._ItemId;
            }

            deleteItem.DeleteType = dt;
            DeleteItem(deleteItem);
        }

        public void DeleteCalendarItem(_CalendarItemProps ciProps,
                                       DisposalType dt,
                                       CalendarItemCreateOrDeleteOperationType cicodot)
        {
            DeleteItemType deleteItem = 
                new DeleteItemType{ItemIds = new BaseItemIdType[] { ((ItemType)ciProps).ItemId},
                                   DeleteType = dt,
                                   SendMeetingCancellations = cicodot,
                                   SendMeetingCancellationsSpecified = true};
            DeleteItem(deleteItem);
        }

        public bool GetAvailabilityByDn(string userDn, DateTime startTime, DateTime endTime, out FreeBusyRange[] results)
        {
            EmailAddressType address = ResolveEmailAddressFromDN(userDn);
            if (address != null &&
                address.EmailAddress != null &&
                address.RoutingType == "SMTP")
            {
                return GetAvailability(address.EmailAddress, startTime, endTime, out results);
            }

            results = null;
            return false;
        }

        public bool GetAvailability(string userEmailAddress, DateTime startTime, DateTime endTime, out FreeBusyRange[] results)
        {
            DebugLog(DebugLogLevel.DEBUG, "Service::GetAvailability - " +
                "Getting user availability for " + userEmailAddress + " from " + startTime + " to " + endTime);

            GetUserAvailabilityRequestType request = new GetUserAvailabilityRequestType();

            request.TimeZone = new SerializableTimeZone();
            request.TimeZone.Bias = 0;
            request.TimeZone.DaylightTime = new SerializableTimeZoneTime();
            request.TimeZone.DaylightTime.Bias = -60;
            request.TimeZone.DaylightTime.Time = "00:00:00";
            request.TimeZone.DaylightTime.DayOfWeek = "Sunday";
            request.TimeZone.DaylightTime.DayOrder = 0;
            request.TimeZone.DaylightTime.Month = 0;
            request.TimeZone.StandardTime = new SerializableTimeZoneTime();
            request.TimeZone.StandardTime.Bias = 0;
            request.TimeZone.StandardTime.Time = "00:00:00";
            request.TimeZone.StandardTime.DayOfWeek = "Sunday";
            request.TimeZone.StandardTime.DayOrder = 0;
            request.TimeZone.StandardTime.Month = 0;

            request.MailboxDataArray = new MailboxData[1];
            request.MailboxDataArray[0] = new MailboxData();
            request.MailboxDataArray[0].AttendeeType = MeetingAttendeeType.Organizer;
            request.MailboxDataArray[0].Email = new EmailAddress();
            request.MailboxDataArray[0].Email.Address = userEmailAddress;
            request.MailboxDataArray[0].Email.RoutingType = "SMTP";

            request.FreeBusyViewOptions = new FreeBusyViewOptionsType();
            request.FreeBusyViewOptions.TimeWindow = new Duration();
            request.FreeBusyViewOptions.TimeWindow.StartTime = startTime;
            request.FreeBusyViewOptions.TimeWindow.EndTime = endTime;
            request.FreeBusyViewOptions.RequestedView = FreeBusyViewType.MergedOnly;
            request.FreeBusyViewOptions.RequestedViewSpecified = true;
            request.FreeBusyViewOptions.MergedFreeBusyIntervalInMinutes = 15;
            request.FreeBusyViewOptions.MergedFreeBusyIntervalInMinutesSpecified = true;

            GetUserAvailabilityResponseType response = ewsServiceBinding.GetUserAvailability(request);
            if (response.FreeBusyResponseArray.Length < request.MailboxDataArray.Length)
            {
                // unexpected
                results = null;
                return false;
            }

            if (response.FreeBusyResponseArray[0].ResponseMessage.ResponseCode == ResponseCodeType.NoError)
            {
                List<FreeBusyRange> resultsList = new List<FreeBusyRange>();
                string mergedView = response.FreeBusyResponseArray[0].FreeBusyView.MergedFreeBusy;
                int start = 0;
                for (int i = 0; i < mergedView.Length; )
                {
                    int j = i + 1;

                    if ((j == mergedView.Length) || (mergedView[i] != mergedView[j]))
                    {
                        if (mergedView[i] != '0')
                        {
                            FreeBusyRange range;
                            range.fbStatus = (LegacyFreeBusyType)(mergedView[i] - '0');
                            range.fbStartRange = request.FreeBusyViewOptions.TimeWindow.StartTime.
                                AddMinutes(request.FreeBusyViewOptions.MergedFreeBusyIntervalInMinutes * start);
                            range.fbEndRange = request.FreeBusyViewOptions.TimeWindow.StartTime.
                                AddMinutes(request.FreeBusyViewOptions.MergedFreeBusyIntervalInMinutes * j);
                            resultsList.Add(range);
                        }

                        start = j;
                    }

                    i = j;
                }

                if (resultsList.Count > 0)
                {
                    results = resultsList.ToArray();
                }
                else
                {
                    results = null;
                }

                return true;
            }

            results = null;
            return false;
        }

        public static void ClearCachedUserCalSyncFolder(string userEmailAddress)
        {
            lock (userCalSyncFolder)
            {
                userCalSyncFolder.Remove(userEmailAddress);
            }
        }

        protected bool SetCalSyncSupport()
        {
            GetCalSyncFolderId();
            return (calSyncFolderId == null ? false : true);
        }

        public void NewCalSyncItem(out _ItemTypeProps iProps)
        {
            iProps= new ItemType
                         {ItemClass = calSyncStateMessageClass};
        }

        public void CreateCalSyncItem(_ItemTypeProps iProps)
        {
            CreateItemType createItem =
                new CreateItemType{MessageDisposition = MessageDispositionType.SaveOnly,
                                   MessageDispositionSpecified = true,
                                   SavedItemFolderId = calSyncFolderId,
                                   Items = (ItemType)iProps};
            LogXml(createItem);
            CreateItemResponseType response = ewsServiceBinding.CreateItem(createItem);
            LogXml(response);
        }

        protected void GetCalSyncFolderId()
        {
            calSyncFolderId = null;
            lock (userCalSyncFolder)
            {
                if (userCalSyncFolder.TryGetValue(userEmailAddress, out calSyncFolderId))
                {
                    return;
                }
            }

            // Find the rim folder in the inbox. This is a little odd, but it avoids using the 
            // find/resolve folder path calls, which use deprecated search paths.
            // The folderdisplayname sadly is there, but not supported as a restriction element
            // GetFolder (via FindFolder in root) is expensive because we only have to do this once
            // per connection, and once per well known file creation, this call can be as much as 7 times per sync.
            if (ewsServiceBinding.Url.Length > 0) // == 0 for tests
            {
                try
                {
                    FindFolderResponseType response =
                        ewsServiceBinding.FindFolder(new FindFolderType(
                            folderIdOnly,
                            new IsEqualToType(
                                UnindexedFieldURIType.folderDisplayName,
                                "BlackBerryHandheldInfo"),
                                new BaseFolderIdType[] { DistinguishedFolderIdNameType.root }));
                    BaseFolderType handheldFolder = response.GetFirstFolder();
                    if (null != handheldFolder)
                    {
                        response =
                            ewsServiceBinding.FindFolder(new FindFolderType(
                                folderIdOnly,
                                new IsEqualToType(
                                    UnindexedFieldURIType.folderDisplayName,
                                    "BlackBerryCalSyncState"),
                                    new BaseFolderIdType[] { handheldFolder }));
                        calSyncFolderId = response.GetFirstFolder();
                    }
                }
                catch (Exception e)
                {
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncFolderId exception caught: " + e.Message);
                }
            }

            lock (userCalSyncFolder)
            {
                userCalSyncFolder[userEmailAddress] = calSyncFolderId;
            }
        }

        protected void PopulateParentAndChildCalSyncMessages(FindItemResponseType response,
                                                             out _ItemTypeProps _parentItem,
                                                             out _ItemTypePropsArray _itemArray)
        {
            _parentItem = null;
            _itemArray = null;

            if (response.TotalItemsInView > 0)
            {
                int i = 0;
                ItemType[] items = new ItemType[response.TotalItemsInView];
                foreach (ItemType itItem in response.Items.Items)
                {
                    int refId;
                    itItem.GetLongProperty(MapiProp.PR_RIM_SYNC_REF_ID, out refId);
                    int parentRefId;
                    itItem.GetLongProperty(MapiProp.PR_RIM_SYNC_PARENT_REF_ID, out parentRefId);

                    if (refId == parentRefId)
                    {
                        _parentItem = itItem;
                    }
                    else
                    {
                        items[i++] = itItem;
                    }
                }

                if (i > 0)
                {
                    ArrayOfRealItemsType itemArray = new ArrayOfRealItemsType();
                    itemArray.Items = new ItemType[i];
                    for (int j = 0; j < i; ++j)
                    {
                        itemArray.Items[j] = items[j];
                    }

                    _itemArray = itemArray;
                }
            }
        }

        protected void GetCalendarItemSourceKeysAndGoids(Dictionary<string, object> calendarItemIdentifiers)
        {
            ResetErrors();

            FindItemResponseType response = ewsServiceBinding.FindItem(
                new FindItemType(new ItemResponseShapeType(DefaultShapeNamesType.IdOnly,
                                                           new BasePathToElementType[]
                                                               {UnindexedFieldURIType.itemItemClass,
                                                                MapiProp.PR_SOURCE_KEY,
                                                                MapiProp.PR_MEETING_ITEM_GOID,
                                                                MapiProp.PR_MEETING_ITEM_PARENT_GOID}),
                                                                null,
                                                                new BaseFolderIdType[] { DistinguishedFolderIdNameType.calendar }));

            if (!CheckResponse(response))
            {
                throw new Exception("Service::GetCalendarItemSourceKeysAndGoids FindItem failed: " + GetError());
            }

            DebugLog(DebugLogLevel.DEBUG,
                     "Service::GetCalendarItemSourceKeysAndGoids found " + response.TotalItemsInView + " in calendar");

            // FindItem is returning soap faults for empty calendars
            if (response.TotalItemsInView == 0)
            {
                return;
            }

            foreach (ItemType itItem in response.Items.Items)
            {
                if (itItem.ItemClass == null ||
                    !itItem.ItemClass.StartsWith(calendarMessageClass, StringComparison.OrdinalIgnoreCase))
                {
                    // Library Link Messages like IPM.%{guid} fake out FindItems Restriction on message class.
                    // Client side filtering is still needed, as expected.
                    continue;
                }

                object sourceKey = itItem.GetExtendedPropertyValue(MapiProp.PR_SOURCE_KEY);
                if (!(sourceKey is string))
                {
                    continue;
                }

                // There is no way to get MAPI structures with EWS, so convert from Base64
                object meetingItemGoid = itItem.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_GOID);
                if (meetingItemGoid == null)
                {
                    meetingItemGoid = itItem.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_PARENT_GOID);
                }

                if (meetingItemGoid is string)
                {
                    if (calendarItemIdentifiers.ContainsKey((string)meetingItemGoid))
                    {
                        DebugLog(DebugLogLevel.DEBUG, "Service::GetCalendarItemSourceKeysAndGoids " +
                            "found calendar item with duplicate GOID '" + (string)meetingItemGoid + "', " + "source key '" + (string)sourceKey + "', OTA sync errors may occur");
                    }
                    else
                    {
                        calendarItemIdentifiers.Add((string)meetingItemGoid, null);
                    }
                }

                // we can still check on SourceKey in rim res.
                if (calendarItemIdentifiers.ContainsKey((string)sourceKey))
                {
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetCalendarItemSourceKeysAndGoids " +
                        "found calendar item with duplicate SourceKey '" + (string)sourceKey + "', OTA sync errors may occur");
                }
                else
                {
                    calendarItemIdentifiers.Add((string)sourceKey, null);
                }
            }
        }

        protected void GetCalSyncItemsToDelete(Dictionary<string, object> calendarItemIdentifiers,
                                               StringCollection inactiveItems,
                                               Dictionary<int, ItemIdType> expiredItems,
                                               List<ItemIdType> invalidItems)
        {
            DateTime expiredThreshold = DateTime.UtcNow.AddDays(-60.0);

            FindItemResponseType response = ewsServiceBinding.FindItem(
                new FindItemType(
                    new ItemResponseShapeType(DefaultShapeNamesType.IdOnly,
                                              new BasePathToElementType[]{UnindexedFieldURIType.itemItemClass,
                                                                          MapiProp.PR_RIM_SYNC_SOURCE_KEY,
                                                                          MapiProp.PR_RIM_SYNC_MS_GOID,
                                                                          MapiProp.PR_RIM_SYNC_REF_ID,
                                                                          MapiProp.PR_RIM_SYNC_PARENT_REF_ID,
                                                                          MapiProp.PR_RIM_SYNC_END_DATE}),
                    new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass),
                    new BaseFolderIdType[]{calSyncFolderId}));
            
            DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete found " + response.TotalItemsInView + " to process");

            if (response.TotalItemsInView == 0)
            {
                return;
            }

            Dictionary<int, int> parentsThatHaveChildren = new Dictionary<int, int>();
            foreach (ItemType itItem in response.Items.Items)
            {
                int refId;
                itItem.GetLongProperty(MapiProp.PR_RIM_SYNC_REF_ID, out refId);

                if (refId == 0)
                {
                    // Unexpected that there is no RefId, but not an inactive
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete found item with no RefId");
                    invalidItems.Add(itItem.ItemId);
                    continue;
                }

                DateTime endDate;
                itItem.GetDateTimeProperty(MapiProp.PR_RIM_SYNC_END_DATE, out endDate);

                if (endDate != ItemType.ZeroFILETIME &&
                    endDate < expiredThreshold)
                {
                    DebugLog(DebugLogLevel.DEBUG,
                             "Service::GetCalSyncItemsToDelete found expired item ending earlier than " +
                             expiredThreshold.ToString() + ", RefId: " + refId);
                    expiredItems[refId] = itItem.ItemId;
                    continue;
                }

                int parentRefId;
                itItem.GetLongProperty(MapiProp.PR_RIM_SYNC_PARENT_REF_ID, out parentRefId);
                if (refId != parentRefId)
                {
                    // It's a child item, mark it's parent as having a child.
                    // For now, use refer parent item's RefId since we don't have
                    // a good way to quickly find it otherwise.
                    parentsThatHaveChildren[parentRefId] = refId;
                    continue;
                }

                object meetingItemGoid = itItem.GetExtendedPropertyValue(MapiProp.PR_RIM_SYNC_MS_GOID);
                object sourceKey = itItem.GetExtendedPropertyValue(MapiProp.PR_RIM_SYNC_SOURCE_KEY);
                if (!(sourceKey is string))
                {
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete missing source key in calendar sync table entry");
                    continue;
                }

                if (!calendarItemIdentifiers.ContainsKey((string)(meetingItemGoid is string ? meetingItemGoid : sourceKey)))
                {
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete found inactive item, RefId: " + refId);
                    inactiveItems.Add((string)sourceKey);
                }
            }

            // Only delete old parents if they don't have any active children.
            if (expiredItems.Count > 0)
            {
                foreach (KeyValuePair<int, int> childEntry in parentsThatHaveChildren)
                {
                    if (expiredItems.ContainsKey(childEntry.Key))
                    {
                        DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncItemsToDelete keeping expired " +
                                 "parent item, RefId: " + childEntry.Key + " because of active child item, RefId: " + childEntry.Value);
                        expiredItems.Remove(childEntry.Key);
                    }
                }
            }
        }

        public void GetInactiveCalSyncItems(out _InactiveCalSyncItemArray _InactiveCalSyncItems)
        {
            _InactiveCalSyncItems = null;

            // which calsync items should we delete?
            try
            {
                Dictionary<string, object> calendarItemIdentifiers = new Dictionary<string, object>();
                GetCalendarItemSourceKeysAndGoids(calendarItemIdentifiers);

                StringCollection inactiveSourceKeys = new StringCollection();
                Dictionary<int, ItemIdType> expiredRefIds = new Dictionary<int, ItemIdType>();
                List<ItemIdType> invalidItems = new List<ItemIdType>();
                GetCalSyncItemsToDelete(calendarItemIdentifiers, inactiveSourceKeys, expiredRefIds, invalidItems);

                if (expiredRefIds.Count > 0 || invalidItems.Count > 0)
                {
                    // clean up case:
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetInactiveCalSyncItems will delete " +
                             (expiredRefIds.Count + invalidItems.Count) + " items");
                    DeleteItemType deleteItems = new DeleteItemType();
                    deleteItems.ItemIds = new BaseItemIdType[expiredRefIds.Count + invalidItems.Count];
                    int i = 0;
                    foreach (KeyValuePair<int, ItemIdType> expired in expiredRefIds)
                    {
                        deleteItems.ItemIds[i++] = expired.Value;
                    }

                    foreach (ItemIdType item in invalidItems)
                    {
                        deleteItems.ItemIds[i++] = item;
                    }

                    deleteItems.DeleteType = DisposalType.HardDelete;
                    DeleteItem(deleteItems);
                }

                if (inactiveSourceKeys.Count > 0)
                {
                    DebugLog(DebugLogLevel.DEBUG, "Service::GetInactiveCalSyncItems found " + inactiveSourceKeys.Count + " inactive items");

                    InactiveCalSyncItems InactiveCalSyncItems;
                    InactiveCalSyncItems = new InactiveCalSyncItems(inactiveSourceKeys.Count);

                    int i = 0;
                    foreach (string itemIdentifier in inactiveSourceKeys)
                    {
                        InactiveCalSyncItems.items[i++] = new InactiveCalSyncItem(System.Convert.FromBase64String(itemIdentifier));
                    }

                    _InactiveCalSyncItems = InactiveCalSyncItems;
                }
            }
            catch (Exception e)
            {
                // Failure to query or delete inactive calsync items should not disrupt the sync with the phone.
                DebugLog(DebugLogLevel.INFORMATIONAL, "Service::GetInactiveCalSyncItems Exception: " + e.Message);
            }
        }

        public void GetCalSyncMessagesByParentRefId(int parentRefId,
                                                    out _ItemTypeProps _parentItem,
                                                    out _ItemTypePropsArray _itemArray)
        {
            FindItemResponseType response =
                ewsServiceBinding.FindItem(new FindItemType(calSyncResponseShape,
                                                            new AndType(new IsEqualToType(MapiProp.PR_RIM_SYNC_PARENT_REF_ID, parentRefId),
                                                                        new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)),
                                                            new BaseFolderIdType[] { calSyncFolderId }));

            PopulateParentAndChildCalSyncMessages(response,
                                                  out _parentItem,
                                                  out _itemArray);
        }

        public void GetCalSyncMessagesBySourceKey(int cbSourceKey,
                                                  byte[] sourceKey,
                                                  out _ItemTypeProps _parentItem,
                                                  out _ItemTypePropsArray _itemArray)
        {
            FindItemResponseType response =
                ewsServiceBinding.FindItem(new FindItemType(calSyncResponseShape,
                                                            new AndType(new IsEqualToType(MapiProp.PR_RIM_SYNC_SOURCE_KEY, Convert.ToBase64String(sourceKey)),
                                                                        new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)),
                                                            new BaseFolderIdType[] { calSyncFolderId }));

            PopulateParentAndChildCalSyncMessages(response,
                                                  out _parentItem,
                                                  out _itemArray);
        }

        public void GetCalSyncMessageByRefId(int refId,
                                             out _ItemTypeProps _item)
        {
            FindItemResponseType response =
                ewsServiceBinding.FindItem(new FindItemType(calSyncResponseShape,
                                                            new AndType(new IsEqualToType(MapiProp.PR_RIM_SYNC_REF_ID, refId),
                                                                        new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)),
                                                            new BaseFolderIdType[] { calSyncFolderId }));

            _item = (response.TotalItemsInView > 0) ? response.GetItem(0) : null;
        }

        public void GetCalSyncMessagesByRefId(int refId,
                                              int parentRefId,
                                              out _ItemTypeProps _item,
                                              out _ItemTypeProps _parentItem)
        {
            _item = null;
            _parentItem = null;

            GetCalSyncMessageByRefId(refId, out _item);
            if (parentRefId != refId)
            {
                GetCalSyncMessageByRefId(parentRefId, out _parentItem);
            }
            else
            {
                _parentItem = _item;
            }
        }

        public void GetCalSyncMessagesBySourceKeyAndInstance(int cbSourceKey,
                                                             byte[] sourceKey,
                                                             DateTime instanceDate,
                                                             out _ItemTypeProps _item,
                                                             out _ItemTypeProps _parentItem)
        {
            _item = null;
            _parentItem = null;

            FindItemResponseType response =
                ewsServiceBinding.FindItem(new FindItemType(calSyncResponseShape,
                                                            new AndType(new IsEqualToType(MapiProp.PR_RIM_SYNC_SOURCE_KEY, Convert.ToBase64String(sourceKey)),
                                                                        new OrType(new IsEqualToType(MapiProp.PR_RIM_SYNC_INSTANCE_DATE, instanceDate),
                                                                                   new IsEqualToType(MapiProp.PR_RIM_SYNC_INSTANCE_DATE, ItemType.ZeroFILETIME)),
                                                                        new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)),
                                                            new BaseFolderIdType[] { calSyncFolderId }));

            for (int i = 0; i < 2; ++i)
            {
                ItemType item = response.GetItem(i);
                if (item == null)
                {
                    continue;
                }

                DateTime dt;
                item.GetDateTimeProperty(MapiProp.PR_RIM_SYNC_INSTANCE_DATE, out dt);

                if (dt == ItemType.ZeroFILETIME)
                {
                    _parentItem = item;
                }
                else
                {
                    _item = item;
                }
            }
        }

        public void GetCalSyncMessagesInProgress(out _InProgressItemsArray _InProgressItems)
        {
            _InProgressItems = null;

            try
            {
                int i = 0;
                FindItemResponseType response =
                    ewsServiceBinding.FindItem(new FindItemType(
                        new ItemResponseShapeType(DefaultShapeNamesType.IdOnly,
                                                  new BasePathToElementType[]{MapiProp.PR_RIM_SYNC_ENTRYID,
                                                                              MapiProp.PR_RIM_SYNC_SOURCE_KEY,
                                                                              MapiProp.PR_RIM_SYNC_MODIFY_IN_PROGRESS}),
                        new AndType(
                            new IsEqualToType(MapiProp.PR_RIM_SYNC_MODIFY_IN_PROGRESS, 1),
                            new IsEqualToType(UnindexedFieldURIType.itemItemClass, calSyncStateMessageClass)),
                        new BaseFolderIdType[]{calSyncFolderId}));

                if (response.TotalItemsInView > 0)
                {
                    InProgressItems InProgressItems =
                        new InProgressItems(response.TotalItemsInView);
                    _InProgressItems = InProgressItems;
                    foreach (ItemType itItem in response.Items.Items)
                    {
                        InProgressItem inprogressItems = new InProgressItem();
                        uint dow;

                        itItem.GetBinaryProperty(MapiProp.PR_RIM_SYNC_ENTRYID, out dow, out inprogressItems.entryId);
                        itItem.GetBinaryProperty(MapiProp.PR_RIM_SYNC_SOURCE_KEY, out dow, out inprogressItems.sourceKey);

                        InProgressItems.items[i++] = inprogressItems;
                    }
                }
                DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncMessagesInProgress found " + i + " modifies in progress");
            }
            catch (Exception e)
            {
                DebugLog(DebugLogLevel.DEBUG, "Service::GetCalSyncMessagesInProgress Exception: " + e.ToString());
            }
        }

        public bool UpdateCalendarItem(_CalendarItemProps _cip,
                                       CalendarItemUpdateOperationType ciuot,
                                       out _CalendarItemProps _refreshedCip)
        {
            CalendarItemType cip = (CalendarItemType)_cip;
            if (cip.changes.Count > 0)
            {
                UpdateItemType updateItem = new UpdateItemType();
                updateItem.SendMeetingInvitationsOrCancellations = ciuot;
                updateItem.SendMeetingInvitationsOrCancellationsSpecified = true;

                UpdateItemResponseType response;
                if (UpdateItem(cip, updateItem, out response))
                {
                    ItemInfoResponseMessageType itemResponse = (ItemInfoResponseMessageType)response.ResponseMessages.Items[0];

                    GetCalendarItemByItemId(itemResponse.Items.Items[0].ItemId, out _refreshedCip);
                    return true;
                }

                _refreshedCip = null;
                return false;
            }

            _refreshedCip = _cip;
            return true;
        }

        public bool UpdateItem(_ItemTypeProps _item)
        {
            ItemType itItem = (ItemType)_item;
            if (itItem.changes.Count > 0)
            {
                UpdateItemType updateItem = new UpdateItemType();
                updateItem.MessageDisposition = MessageDispositionType.SaveOnly;
                updateItem.MessageDispositionSpecified = true;

                UpdateItemResponseType response;
                return UpdateItem(itItem, updateItem, out response);
            }

            return true;
        }

        protected bool UpdateItem(ItemType it,
                                  UpdateItemType updateItem,
                                  out UpdateItemResponseType response)
        {
            updateItem.ItemChanges = new ItemChangeType[] { it };

            LogXml(updateItem);
            response = ewsServiceBinding.UpdateItem(updateItem);
            LogXml(response);
            return CheckResponse(response);
        }


        public void GetCalendarItemByEntryId(int cbEntryId,
                                             byte[] entryId,
                                             out _CalendarItemProps _ciProps)
        {
            GetCalendarItemByItemId(ConvertId(cbEntryId, entryId),
                                    out _ciProps);
        }

        public void GetCalendarOccurrenceItem(_CalendarItemProps recurrenceMaster, 
                                              DateTime originalStart,
                                              out _CalendarItemProps ciProps)
        {
            ciProps = null;

            // prevent spawn requests with DateTimeKind.Local or Unspecified
            // get results with the correct instance
            DateTime originalStartUTC = DateTime.SpecifyKind(originalStart, DateTimeKind.Utc);

            CalendarItemType recurrence = (CalendarItemType)recurrenceMaster;

            // Check to see if there is a modified occurrence
            if (recurrence.ModifiedOccurrences != null)
            {
                foreach (OccurrenceInfoType modifiedInstance in recurrence.ModifiedOccurrences)
                {
                    if (modifiedInstance.OriginalStart == originalStartUTC)
                    {
                        GetCalendarItemByItemId(modifiedInstance.ItemId, out ciProps);
                        return;
                    }
                }
            }

            // Check to see if the occurrence has been deleted
            if (recurrence.DeletedOccurrences != null)
            {
                foreach (DeletedOccurrenceInfoType deletedInstance in recurrence.DeletedOccurrences)
                {
                    if (deletedInstance.Start == originalStartUTC)
                    {
                        // This occurrence has been deleted
                        return;
                    }
                }
            }

            // OWA will update items a few hours either side of servers UTC time offset (possibly timezone)
            // Biweekly could have up to a 24 hour wrong instance value.
            string goidValue = recurrence.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_GOID).ToString();

            CalendarViewType viewRange = new CalendarViewType(originalStartUTC.AddSeconds(60), originalStartUTC.AddSeconds(60));

            FindItemResponseType response = ewsServiceBinding.FindItem(new FindItemType(
                viewRange,
                new ItemResponseShapeType(DefaultShapeNamesType.IdOnly, new BasePathToElementType[] { MapiProp.PR_MEETING_ITEM_PARENT_GOID }),
                null,
                new BaseFolderIdType[] { DistinguishedFolderIdNameType.calendar }));

            if (response.TotalItemsInView > 0)
            {
                foreach (ItemType recurrenceItem in response.Items.Items)
                {
                    if (recurrenceItem.GetExtendedPropertyValue(MapiProp.PR_MEETING_ITEM_PARENT_GOID).ToString() ==
                        goidValue)
                    {
                        GetCalendarItemByItemId(recurrenceItem.ItemId, out ciProps);
                        break;
                    }
                }
            }
        }

        public void GetUpdatedCalendarItem(_CalendarItemProps _ciProps,
                                           out _CalendarItemProps _updatedCiProps)
        {
            GetItemResponseType response = 
                ewsServiceBinding.GetItem(CalendarItemType.responseShape,
                                          new BaseItemIdType[] {(ItemIdType)((CalendarItemType)_ciProps)._ItemId});

            _updatedCiProps = (CalendarItemType)response.GetItem(0);
        }

        protected void GetCalendarItemByItemId(ItemIdType itemId,
                                               out _CalendarItemProps _ciProps)
        {
            GetItemResponseType response = ewsServiceBinding.GetItem(CalendarItemType.responseShape,
                                                                     new BaseItemIdType[] { itemId });
            LogXml(response);

            ItemType item = response.GetItem(0);

            if (item is CalendarItemType)
            {
                _ciProps = (CalendarItemType)response.GetItem(0);
                return;
            }

            if (item != null)
            {
                DebugLog(DebugLogLevel.DEBUG, "Service::GetCalendarItemByItemId - Item is not a calendar item, class: " + item.ItemClass);
            }

            _ciProps = null;
        }

        public void GetCalendarItemByGoid(int cbGoid,
                                          byte[] goid,
                                          out _CalendarItemProps _ciProps)
        {
            FindItemResponseType response =
                ewsServiceBinding.FindItem(new FindItemType(
                    new ItemResponseShapeType(DefaultShapeNamesType.IdOnly, new BasePathToElementType[0]),
                    new IsEqualToType(MapiProp.PR_MEETING_ITEM_PARENT_GOID, Convert.ToBase64String(goid)),
                    new BaseFolderIdType[] { DistinguishedFolderIdNameType.calendar }));

            GetCalendarItemByItemId(response.GetItem(0).ItemId, out _ciProps);
        }

        public void NewCalendarItem(out _CalendarItemProps ciProps)
        {
            ciProps = new CalendarItemType
                          {IsResponseRequested = true,
                           IsResponseRequestedSpecified = true};
        }

        public bool CreateCalendarItem(_CalendarItemProps _cip,
                                       CalendarItemCreateOrDeleteOperationType cicodot,
                                       out _CalendarItemProps _refreshedCip)
        {
            CreateItemType createItem = 
                new CreateItemType{SendMeetingInvitations = cicodot,
                                   SendMeetingInvitationsSpecified = true,
                                   SavedItemFolderId = DistinguishedFolderIdNameType.calendar,
                                   Items = (ItemType)_cip};
            LogXml(createItem);
            CreateItemResponseType response = ewsServiceBinding.CreateItem(createItem);
            LogXml(response);
            if (CheckResponse(response))
            {
                ItemInfoResponseMessageType itemResponse = (ItemInfoResponseMessageType)response.ResponseMessages.Items[0];
                GetCalendarItemByItemId(itemResponse.Items.Items[0].ItemId, out _refreshedCip);
                return true;
            }

            _refreshedCip = null;
            return false;
        }

        // Returns the mailbox only if the name resolves to exactly one entry
        protected EmailAddressType ResolveName(string name)
        {
            ResolveNamesType resolveNames = new ResolveNamesType();
            resolveNames.SearchScope = ResolveNamesSearchScopeType.ContactsActiveDirectory;
            resolveNames.ReturnFullContactData = false;
            resolveNames.UnresolvedEntry = name;
            ResolveNamesResponseType response = ewsServiceBinding.ResolveNames(resolveNames);
            ResolveNamesResponseMessageType message = (ResolveNamesResponseMessageType)response.ResponseMessages.Items[0];
            if (message.ResponseClass != ResponseClassType.Error &&
                message.ResolutionSet.TotalItemsInView == 1)
            {
                return message.ResolutionSet.Resolution[0].Mailbox;
            }

            return null;
        }

        protected EmailAddressType ResolveEmailAddressFromDN(string name)
        {
            ResolveNamesType resolveNames = new ResolveNamesType();
            resolveNames.SearchScope = ResolveNamesSearchScopeType.ActiveDirectory;
            resolveNames.UnresolvedEntry = name;
            ResolveNamesResponseType response = ewsServiceBinding.ResolveNames(resolveNames);
            ResolveNamesResponseMessageType message = (ResolveNamesResponseMessageType)response.ResponseMessages.Items[0];
            if (message.ResponseClass != ResponseClassType.Error &&
                message.ResolutionSet.TotalItemsInView == 1)
            {
                return message.ResolutionSet.Resolution[0].Mailbox;
            }

            return null;
        }

        protected EmailAddressType[] ExpandDL(EmailAddressType dl)
        {
            ExpandDLType expandDL = new ExpandDLType();
            expandDL.Mailbox = dl;

            ExpandDLResponseType response = ewsServiceBinding.ExpandDL(expandDL);
            ExpandDLResponseMessageType message = (ExpandDLResponseMessageType)response.ResponseMessages.Items[0];
            if (message.ResponseClass != ResponseClassType.Error &&
                message.DLExpansion.TotalItemsInView > 0)
            {
                return message.DLExpansion.Mailbox;
            }

            return null;
        }

        public void ConsolidateAttendees(_CalendarItemProps _cip,
                                         int maxAttendees,
                                         bool recursiveExpansion,
                                         out bool truncatedAttendeeList,
                                         out _AttendeeTypePropsArray _attendees)
        {
            CalendarItemType cip = (CalendarItemType)_cip;
            StringCollection expandedDLs = new StringCollection();
            OrderedDictionary consolidatedAttendees = new OrderedDictionary();

            // Break out if the required list is greater than the max,
            //  or if all lists are truncated
            truncatedAttendeeList = false;

            if (cip.RequiredAttendees != null)
            {
                truncatedAttendeeList = ConsolidateAttendees(cip.Organizer.Item.EmailAddress, 
                                                             cip.RequiredAttendees, 
                                                             expandedDLs, 
                                                             maxAttendees, 
                                                             recursiveExpansion, 
                                                             0, 
                                                             consolidatedAttendees);
            }

            // Add the optiona until we hit the max
            if (!truncatedAttendeeList && cip.OptionalAttendees != null)
            {
                truncatedAttendeeList = ConsolidateAttendees(cip.Organizer.Item.EmailAddress, 
                                                             cip.OptionalAttendees, 
                                                             expandedDLs, 
                                                             maxAttendees, 
                                                             recursiveExpansion, 
                                                             0, 
                                                             consolidatedAttendees);
            }

            // Add the resources until we hit the max
            if (!truncatedAttendeeList && cip.Resources != null)
            {
                truncatedAttendeeList = ConsolidateAttendees(cip.Organizer.Item.EmailAddress, 
                                                             cip.Resources, 
                                                             expandedDLs, 
                                                             maxAttendees, 
                                                             recursiveExpansion, 
                                                             0, 
                                                             consolidatedAttendees);
            }

            AttendeeType[] attendees = new AttendeeType[consolidatedAttendees.Count];
            for (int i = 0; i < consolidatedAttendees.Count; ++i)
            {
                attendees[i] = (AttendeeType)consolidatedAttendees[i];
            }

            _attendees = new AttendeeTypePropsArray(attendees);
        }

        protected bool ConsolidateAttendees(string organizerEmailAddress,
                                            AttendeeType[] candidateAttendees,
                                            StringCollection expandedDLs,
                                            int maxAttendees,
                                            bool recursiveExpansion,
                                            int recursionLevel,
                                            OrderedDictionary consolidatedAttendees)
        {
            // prevent circular distribution lists from causing redundant iteration
            if (recursionLevel > 42)
            {
                return false;
            }

            foreach (AttendeeType candidate in candidateAttendees)
            {
                // See if we've hit max attendees
                if (consolidatedAttendees.Count >= maxAttendees)
                {
                    return true;
                }

                // Figure out who the real attendee is...
                AttendeeType realAttendee = null;

                if (candidate.Mailbox.RoutingType == null)
                {
                    // The routing type is not set. Try to resolve it. Sledgehammer approach...
                    EmailAddressType resolved = ResolveName(candidate.DisplayName);
                    if (resolved == null)
                    {
                        // Couldn't resolve. Either not in our domain, deleted or something else is wrong. Just toss it
                        continue;
                    }
                    else
                    {
                        realAttendee = new AttendeeType(resolved);
                    }
                }
                else
                {
                    realAttendee = candidate;
                }

                // See if it's a distribution list
                if (realAttendee.Mailbox.RoutingType == "MAPIPDL")
                {
                    if (recursiveExpansion || recursionLevel == 0)
                    {
                        // Protect from circular distribution lists causing infinite recursion
                        if (!expandedDLs.Contains(realAttendee.Mailbox.ItemId.Id))
                        {
                            // Expand it...
                            expandedDLs.Add(realAttendee.Mailbox.ItemId.Id);
                            EmailAddressType[] dlMembers = ExpandDL(realAttendee.Mailbox) ?? new EmailAddressType[0];
                            AttendeeType[] candidates = new AttendeeType[dlMembers.Length];
                            int i = 0;

                            foreach (EmailAddressType dlMember in dlMembers)
                            {
                                candidates[i++] = new AttendeeType(dlMember);
                            }

                            // Try consolidating...
                            if (ConsolidateAttendees(organizerEmailAddress, 
                                                     candidates, 
                                                     expandedDLs, 
                                                     maxAttendees, 
                                                     recursiveExpansion, 
                                                     recursionLevel + 1, 
                                                     consolidatedAttendees))
                            {
                                return true;
                            }

                            continue;
                        }
                    }
                }

                // Only keep attendees in the same domain
                if (realAttendee.Mailbox.RoutingType == "SMTP")
                {
                    if (consolidatedAttendees.Contains(realAttendee.Mailbox.EmailAddress))
                    {
                        // Keep the latest response if there is one
                        if (realAttendee.ResponseType != ResponseTypeType.NoResponseReceived &&
                            realAttendee.ResponseType != ResponseTypeType.Unknown)
                        {
                            consolidatedAttendees[realAttendee.Mailbox.EmailAddress] = realAttendee;
                        }
                    }
                    else
                    {
                        // Skip attendees with my own email address
                        if (realAttendee.Mailbox.EmailAddress != organizerEmailAddress)
                        {
                            consolidatedAttendees.Add(realAttendee.Mailbox.EmailAddress, realAttendee);
                        }
                    }
                }
            }

            return false;
        }
    }
}
