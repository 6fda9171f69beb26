/*
 * Tests Service.Init, SetUser, push subscriptions, the per-call error queue and the debug log,
 * then AutoDiscover.GetUser, all against the shared Exchange.StandIn. Several results outlive a
 * single Service: the credentials Init stores in a static field, the certificate callback on
 * ServicePointManager, and the per-user caches of sync-folder lookups and autodiscover results.
 * Each test therefore uses its own address, and some reset the shared state they change. Failures
 * that are kept per user are shown by adding the user only after the first attempt.
 */
using System;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;
using EWS.EWS;
using Xunit;

namespace EWS.Tests
{
    /// <summary>
    /// Configure the service, bind a user's mailbox, push notifications, errors and log.
    /// </summary>
    public class MailboxTests
    {
        [Fact]
        public void InitSetsTheServiceAccountAndKeepsTheFirstAutoDiscover()
        {
            // FirstService keeps the agent id from its own Init, even after the later Init calls
            // with other ids.
            Assert.Equal(Exchange.FirstAgentId, Exchange.FirstService.AgentId);
            // Configured binds with calSync true, which needs the sync-state folder.
            Exchange.Add(Exchange.User("init@example.test", Exchange.SyncFolder()));

            // Configured passes unreachable URLs, yet binding works: AutoDiscover ran once at the
            // first Init, and the EWS URL forced there is kept.
            Service first = Configured("agent-one", "secret");
            Service same = Configured("agent-one", "secret");
            Service other = Configured("agent-two", "secret");
            // The credentials live in a static field, so they are set back to the defaults for the
            // tests that follow.
            Service.serviceCrendentials = CredentialCache.DefaultCredentials;

            NetworkCredential credential = (NetworkCredential)first.ewsServiceBinding.Credentials;
            Assert.Equal("agent-one", credential.UserName);
            Assert.Equal("secret", credential.Password);
            Assert.Equal("corp", credential.Domain);
            // One account keeps one connection group; another account gets a different one.
            Assert.Equal(first.ewsServiceBinding.ConnectionGroupName, same.ewsServiceBinding.ConnectionGroupName);
            Assert.NotEqual(first.ewsServiceBinding.ConnectionGroupName, other.ewsServiceBinding.ConnectionGroupName);
            Assert.Equal(Exchange.StandIn.EwsUrl, other.ewsServiceBinding.Url);
            // Init installs a server certificate check on ServicePointManager.
            Assert.NotNull(ServicePointManager.ServerCertificateValidationCallback);
        }

        [Fact]
        public void CertificateCheckRefusesAnUntrustedSelfSignedServer()
        {
            // Installs the callback that is read on the next line.
            new Service().Init(null, Exchange.StandIn.EwsUrl, 0, 1, null, null, null);
            RemoteCertificateValidationCallback check = ServicePointManager.ServerCertificateValidationCallback;
            using (X509Certificate2 certificate = new X509Certificate2(Convert.FromBase64String(SelfSignedCertificate)))
            using (X509Chain chain = new X509Chain())
            {
                // With revocation off, the chain fails only because its self-signed root is
                // untrusted.
                chain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                Assert.False(chain.Build(certificate));
                Assert.Contains(chain.ChainStatus, status => status.Status == X509ChainStatusFlags.UntrustedRoot);

                // The callback goes by the SslPolicyErrors it is given: None is accepted even for
                // this chain, while chain errors or a name mismatch are refused.
                Assert.True(check(null, certificate, chain, SslPolicyErrors.None));
                Assert.False(check(null, certificate, chain, SslPolicyErrors.RemoteCertificateChainErrors));
                Assert.False(check(null, certificate, chain, SslPolicyErrors.RemoteCertificateNameMismatch));
            }
        }

        /// <summary>
        /// A self-signed certificate for CN=exchange.example.test, valid for a hundred years, whose root no store trusts.
        /// </summary>
        private const string SelfSignedCertificate =
            "MIIDIzCCAgugAwIBAgIUW0QRLaCaF6H9hFahWl25wYprm/owDQYJKoZIhvcNAQELBQAwIDEeMBwGA1UEAwwVZXhjaGFuZ2UuZXhh" +
            "bXBsZS50ZXN0MCAXDTI2MTIxODE0MTMyMloYDzIxMjYxMTI0MTQxMzIyWjAgMR4wHAYDVQQDDBVleGNoYW5nZS5leGFtcGxlLnRl" +
            "c3QwggEiMA0GCSqGSIb3DQEBAQUAA4IBDwAwggEKAoIBAQDaNqhjQYh/VzsiPDsUyvq76gvK36nx3dHtKtICKnWagkwL1YaEzImO" +
            "a/dNpbP3hvEC21ctOaFhJr11UzXTnngqCwq1Ik4JpIpn6BGdE4d7qwtc3wkRPR5mlgmupBAOvdq4MM8GL+tVm/p6ZYxAEhNAWKDK" +
            "v3rpyEwE9yanOTqQFAzw0+8eYDi9WAERRm83cK7ZRikmX2pfcqj6l25Npt3Dxahwld/pqsgJ8GnQRJeL8g/tlYqluVV9SGw09l6u" +
            "+NIqKAjgCErEMGs/QEQ2c3ZlsCTZTKsNvXIkw9XyXQWhXbupvKSz92Wro8BimkYP6lxrWj3wywyx0eIVpMQLsNgLAgMBAAGjUzBR" +
            "MB0GA1UdDgQWBBTAk61tRfrhm7+iqaQhhABMrIIU6TAfBgNVHSMEGDAWgBTAk61tRfrhm7+iqaQhhABMrIIU6TAPBgNVHRMBAf8E" +
            "BTADAQH/MA0GCSqGSIb3DQEBCwUAA4IBAQABWXiZQ6EvHp14cLOZjGcVBEOyf6BYnDDTGGlIIFR92Cr6IgHJ05Us41kGqol538BF" +
            "6Ck08BHWuNGmd3EB92aJEg1dVepWQf0SaepDJf6SZO4X0ZSVD4MzFXm+Jk4a4+/USzu0a8wcD5HsGTdXxJ12BgaRiH242k2LshGZ" +
            "RKEMWbAYNktjQmydzMc81CIwxio1rqi6OOT3o8WmtU9y/dIGer5B6tW+yOXYYbESTtxbZRZhaRSAwTCS2BjAccNeDpFqSw86rEta" +
            "Yst3My1Yroe2l67EIuJMBD0Ryg4Ckk3tiReInmKLlgbIlaRrqODtmklaNJR1Lp/j5axtO4fFntp7";

        private static Service Configured(string account, string password)
        {
            Service service = new Service();
            // Both URLs point at a closed port, with agent id 2, account, password and domain
            // "corp".
            service.Init(ClosedUrl(), ClosedUrl(), 0, 2, account, password, "corp");
            Assert.True(service.SetUser("init@example.test", true, new Agent()));
            return service;
        }

        [Fact]
        public void SetUserWithCalSyncNeedsTheSyncStateFolderOfThatUser()
        {
            // One user has the sync-state folder and the other does not.
            Exchange.Add(Exchange.User("setuser-sync@example.test", Exchange.SyncFolder()), Exchange.User("setuser-plain@example.test"));

            Service service = Exchange.Bind("setuser-sync@example.test", true);
            // The binding uses the EWS URL forced by the first Init.
            Assert.Equal(Exchange.StandIn.EwsUrl, service.ewsServiceBinding.Url);
            // calSync true fails for a user without the sync folder, yet the same Service then
            // binds that user with calSync false.
            Assert.False(service.SetUser("setuser-plain@example.test", true, new Agent()));
            Assert.True(service.SetUser("setuser-plain@example.test", false, new Agent()));
        }

        [Fact]
        public void SetUserKeepsAFailedSyncFolderLookUpForTheUser()
        {
            // The user does not exist yet; binding without calSync succeeds, and the calSync bind
            // then fails.
            Service service = Exchange.Bind("setuser-late@example.test");
            Assert.False(service.SetUser("setuser-late@example.test", true, new Agent()));

            Exchange.Add(Exchange.User("setuser-late@example.test", Exchange.SyncFolder()));
            // Adding the folder afterwards does not help, because the failed lookup is cached per
            // user.
            Assert.False(service.SetUser("setuser-late@example.test", true, new Agent()));

            // This static call drops the cached result, so the lookup runs again.
            Service.ClearCachedUserCalSyncFolder("setuser-late@example.test");
            Assert.True(service.SetUser("setuser-late@example.test", true, new Agent()));
        }

        [Fact]
        public void SetUserWithoutAnAddressDropsTheBinding()
        {
            Service service = Exchange.Bind("setuser-none@example.test");

            // "<null>" is treated like an empty address: SetUser succeeds and drops the binding.
            Assert.True(service.SetUser("<null>", true, new Agent()));
            Assert.Null(service.ewsServiceBinding);
            Assert.True(service.SetUser("setuser-none@example.test", false, new Agent()));
            Assert.True(service.SetUser("", true, new Agent()));
            Assert.Null(service.ewsServiceBinding);
        }

        [Fact]
        public void SubscribeRecordsAPushSubscriptionOnInboxSentItemsAndCalendar()
        {
            Exchange.Add(Exchange.User("subscribe@example.test"));
            Service service = Exchange.Bind("subscribe@example.test");
            // The second argument reaches the subscription as its status frequency.
            service.SetNotificationService("http://127.0.0.1:1/notify", 5, 30);

            string id, watermark;
            // The watermark passed in is recorded as given, and true adds the calendar to the
            // folders.
            service.Subscribe("AQID", true, out id, out watermark);
            PushSubscriptionRequestType recorded = Exchange.StandIn.GetSubscription(id);
            Assert.Equal("http://127.0.0.1:1/notify", recorded.URL);
            Assert.Equal(5, recorded.StatusFrequency);
            Assert.Equal("AQID", recorded.Watermark);
            Assert.Equal("inbox sentitems calendar", Folders(recorded));
            // A fresh watermark comes back and is used by the next subscribe.
            Assert.False(string.IsNullOrEmpty(watermark));

            // With false, only inbox and sent items are subscribed.
            service.Subscribe(watermark, false, out id, out watermark);
            Assert.Equal("inbox sentitems", Folders(Exchange.StandIn.GetSubscription(id)));
        }

        private static string Folders(PushSubscriptionRequestType subscription)
        {
            // Every folder id is cast to DistinguishedFolderIdType, so a folder id of any other
            // kind would throw here.
            return string.Join(" ", Array.ConvertAll(subscription.FolderIds, folder => ((DistinguishedFolderIdType)folder).Id.ToString()));
        }

        [Fact]
        public void ErrorsOfAFailedCallAreReadInOrderUntilTheNextSetUser()
        {
            // The message and its one file attachment, errors-att, are written as raw EWS XML
            // inside the entry.
            Exchange.Add(Exchange.User("errors@example.test", Exchange.Folder("inbox",
                "<Entry Id=\"errors-item\"><t:Message><t:Subject>Notes</t:Subject></t:Message>" +
                "<t:FileAttachment><t:AttachmentId Id=\"errors-att\"/><t:Name>a.txt</t:Name><t:Content>YQ==</t:Content></t:FileAttachment></Entry>")));
            Agent agent = new Agent();
            Service service = Exchange.Bind("errors@example.test", false, agent);
            // DebugLog passes the line on to the agent, prefixed by its level.
            service.DebugLog(DebugLogLevel.WARNING, "from the host");
            Assert.Equal(new[] { "WARNING from the host" }, agent.Lines);

            // The first id names no attachment and the second names a real one.
            AttachmentTypeArray ids = new AttachmentTypeArray(2);
            ids.Set(0, Attachment("errors-missing"));
            ids.Set(1, Attachment("errors-att"));
            _AttachmentTypeArray attachments;
            // One failed response makes the whole call false and leaves the out null, even though
            // the other response succeeded.
            Assert.False(service.GetAttachment(ids, out attachments));
            Assert.Null(attachments);

            // GetError returns one response per call, in request order, and then an empty string
            // once none are left.
            string first = service.GetError();
            Assert.Contains("ResponseCode:ErrorInvalidAttachmentId", first);
            Assert.Contains("ResponseCode:NoError", service.GetError());
            Assert.Equal("", service.GetError());
            // The response code kept is the failing one, not the NoError that followed it.
            Assert.Equal(ResponseCodeType.ErrorInvalidAttachmentId, service.GetResponseCode());
            // Lines[0] holds the host's WARNING; each error text is also logged at DEBUG.
            Assert.Equal("DEBUG " + first, agent.Lines[1]);
            // SetResponseCode overwrites the kept code.
            service.SetResponseCode(ResponseCodeType.ErrorAccessDenied);
            Assert.Equal(ResponseCodeType.ErrorAccessDenied, service.GetResponseCode());

            Assert.False(service.DeleteAttachment(ids));
            // SetUser empties the error queue and resets the code to NoError.
            Assert.True(service.SetUser("errors@example.test", false, agent));
            Assert.Equal("", service.GetError());
            Assert.Equal(ResponseCodeType.NoError, service.GetResponseCode());
        }

        private static AttachmentType Attachment(string id)
        {
            FileAttachmentType attachment = new FileAttachmentType();
            attachment.AttachmentId = new RequestAttachmentIdType();
            attachment.AttachmentId.Id = id;
            return attachment;
        }

        /// <summary>
        /// An autodiscover URL on a loopback port that nothing listens on.
        /// </summary>
        internal static string ClosedUrl()
        {
            // Port 0 lets the system pick a free port, which is closed again before the URL is
            // used, so connecting to it is refused.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return "http://127.0.0.1:" + port + "/autodiscover/autodiscover.xml";
        }
    }

    /// <summary>
    /// AutoDiscover.GetUser: forced CAS URL, forced autodiscover URL and mailbox access test, per-user cache.
    /// </summary>
    public class AutoDiscoverTests
    {
        [Fact]
        public void ForcedCasUrlIsTakenWithoutARequest()
        {
            Agent agent = new Agent();
            Service service = Exchange.Bind("forced@example.test", false, agent);

            // With a CAS URL given, GetUser takes it without a request and logs nothing; the
            // closed autodiscover URL confirms that no request was made.
            Assert.True(new AutoDiscover(MailboxTests.ClosedUrl(), "http://127.0.0.1:1/EWS/Exchange.asmx").GetUser(service));
            Assert.Equal("http://127.0.0.1:1/EWS/Exchange.asmx", service.ewsServiceBinding.Url);
            Assert.Empty(agent.Lines);
        }

        [Fact]
        public void SettingsResponseGivesTheEwsUrlOnceTheMailboxIsReached()
        {
            Exchange.Add(Exchange.User("discover@example.test"));
            Agent agent = new Agent();
            Service service = Exchange.Bind("discover@example.test", false, agent);
            // No CAS URL is forced, so the server's autodiscover answers.
            AutoDiscover autoDiscover = new AutoDiscover(Exchange.StandIn.AutodiscoverUrl, null);

            // The binding URL is first overwritten with an unreachable one, to show that GetUser
            // sets it.
            service.ewsServiceBinding.Url = "http://127.0.0.1:1/EWS/Exchange.asmx";
            Assert.True(autoDiscover.GetUser(service));
            Assert.Equal(Exchange.StandIn.EwsUrl, service.ewsServiceBinding.Url);
            // One DEBUG line records the inbox access test and its result.
            Assert.Equal(new[] { "DEBUG Test access to inbox using CAS: " + Exchange.StandIn.EwsUrl + ", result: True" }, agent.Lines);

            // The second call restores the URL from the per-user cache without a new access test,
            // so no line is added.
            service.ewsServiceBinding.Url = "http://127.0.0.1:1/EWS/Exchange.asmx";
            Assert.True(autoDiscover.GetUser(service));
            Assert.Equal(Exchange.StandIn.EwsUrl, service.ewsServiceBinding.Url);
            Assert.Single(agent.Lines);
        }

        [Fact]
        public void EachAutodiscoverPostGivesBackItsConnection()
        {
            Exchange.Add(Exchange.User("discover-often@example.test"));
            Service service = Exchange.Bind("discover-often@example.test");
            // The connection limit ServicePointManager applies to the autodiscover host.
            int connectionLimit = ServicePointManager.FindServicePoint(new Uri(Exchange.StandIn.AutodiscoverUrl)).ConnectionLimit;

            // One call more than the limit: each call must free its connection, or a later call
            // could not get one.
            for (int i = 0; i <= connectionLimit; i++)
            {
                Assert.True(new AutoDiscover(Exchange.StandIn.AutodiscoverUrl, null).GetUser(service));
            }
        }

        [Fact]
        public void ErrorResponseIsLoggedAndTheFailureKeptForTheUser()
        {
            Agent agent = new Agent();
            // This user does not exist yet, so the autodiscover answers with error 500.
            Service service = Exchange.Bind("discover-late@example.test", false, agent);
            AutoDiscover autoDiscover = new AutoDiscover(Exchange.StandIn.AutodiscoverUrl, null);

            Assert.False(autoDiscover.GetUser(service));
            Assert.Equal(new[]
            {
                "DEBUG SCP:" + Exchange.StandIn.AutodiscoverUrl + " ErrorCode:500, Message:The email address can't be found.",
                "DEBUG Cannot find CAS"
            }, agent.Lines);

            // Adding the user later changes nothing and logs nothing, because the failure is kept
            // for that user.
            Exchange.Add(Exchange.User("discover-late@example.test"));
            Assert.False(autoDiscover.GetUser(service));
            Assert.Equal(2, agent.Lines.Count);
        }

        [Fact]
        public void UnreachableAutodiscoverUrlIsLogged()
        {
            Agent agent = new Agent();
            Service service = Exchange.Bind("discover-closed@example.test", false, agent);
            string url = MailboxTests.ClosedUrl();

            // A refused connection is logged as an exception from the SCP URL, followed by Cannot
            // find CAS.
            Assert.False(new AutoDiscover(url, null).GetUser(service));
            Assert.StartsWith("DEBUG Exception from SCP:" + url + ", ", agent.Lines[0]);
            Assert.Equal("DEBUG Cannot find CAS", agent.Lines[1]);
        }

        [Fact]
        public void AnswerThatIsNoAutodiscoverXmlIsLoggedAsAFailure()
        {
            string url = MailboxTests.ClosedUrl();
            using (HttpListener site = new HttpListener())
            {
                // The prefix is the URL up to autodiscover, which ends in the slash HttpListener
                // requires.
                site.Prefixes.Add(url.Substring(0, url.IndexOf("autodiscover")));
                site.Start();
                // Answers a single request with an HTML page from a pool thread.
                ThreadPool.QueueUserWorkItem(state =>
                {
                    HttpListenerContext context = site.GetContext();
                    byte[] page = Encoding.UTF8.GetBytes("<html><body>Welcome</body></html>");
                    context.Response.ContentType = "text/html";
                    context.Response.OutputStream.Write(page, 0, page.Length);
                    context.Response.Close();
                });
                Agent agent = new Agent();
                Service service = Exchange.Bind("discover-page@example.test", false, agent);

                // An answer that is not autodiscover XML is logged as an exception, like an
                // unreachable URL.
                Assert.False(new AutoDiscover(url, null).GetUser(service));
                Assert.StartsWith("DEBUG Exception from SCP:" + url + ", ", agent.Lines[0]);
                Assert.Equal("DEBUG Cannot find CAS", agent.Lines[1]);
            }
        }

        [Fact]
        public void RefusedMailboxIsDiagnosedAndNotBound()
        {
            // Written as raw XML because Exchange.User has no way to set RefusesImpersonation.
            Exchange.Add("<User Address=\"refused@example.test\" DisplayName=\"refused\" LegacyDN=\"/o=Example/cn=refused\" RefusesImpersonation=\"true\"/>");
            Agent agent = new Agent();
            Service service = Exchange.Bind("refused@example.test", false, agent);

            // GetUser fails and logs an INFORMATIONAL diagnosis about impersonation rights.
            Assert.False(new AutoDiscover(Exchange.StandIn.AutodiscoverUrl, null).GetUser(service));
            Assert.Contains(agent.Lines, line => line.StartsWith("INFORMATIONAL Diagnosis: ") && line.Contains("impersonation rights for this user."));

            // SetUser with calSync also fails for this user.
            Assert.False(service.SetUser("refused@example.test", true, agent));
        }
    }
}
