// The Exchange stand-in: a small working replacement for an Exchange server's EWS and autodiscover
// endpoints, for running and testing the library here. This file: the listener, the SOAP envelope
// and faults, autodiscover, the log, and the start from the command line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;
using EWS.EWS;

namespace EWS.Stubs
{
    /// <summary>
    /// Serves POST /EWS/Exchange.asmx and POST /autodiscover/autodiscover.xml on 127.0.0.1 from the
    /// mailboxes of its data, reading requests and writing answers with the library's own types.
    /// </summary>
    public partial class ExchangeStandIn : IDisposable
    {
        private const string TypesNamespace = "http://schemas.microsoft.com/exchange/services/2006/types";
        private const string MessagesNamespace = "http://schemas.microsoft.com/exchange/services/2006/messages";
        private const string ErrorsNamespace = "http://schemas.microsoft.com/exchange/services/2006/errors";
        private const string SoapNamespace = "http://schemas.xmlsoap.org/soap/envelope/";

        private static Dictionary<string, XmlSerializer> serializers = new Dictionary<string, XmlSerializer>();

        private HttpListener listener;
        private Thread thread;
        private int port;
        private List<string> notes = new List<string>();

        /// <summary>
        /// mono ExchangeStandIn.exe &lt;port&gt; &lt;data.xml&gt;
        /// </summary>
        public static int Main(string[] args)
        {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], out port))
            {
                Console.Error.WriteLine("usage: mono ExchangeStandIn.exe <port> <data.xml>");
                return 2;
            }
            XmlDocument data = new XmlDocument();
            data.Load(args[1]);
            new ExchangeStandIn(data).Start(port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }

        public ExchangeStandIn(XmlDocument data)
        {
            Load(data);
        }

        public ExchangeStandIn(string xml)
        {
            XmlDocument data = new XmlDocument();
            data.LoadXml(xml);
            Load(data);
        }

        public string Url
        {
            get { return "http://127.0.0.1:" + port + "/"; }
        }

        public string EwsUrl
        {
            get { return Url + "EWS/Exchange.asmx"; }
        }

        public string AutodiscoverUrl
        {
            get { return Url + "autodiscover/autodiscover.xml"; }
        }

        /// <summary>
        /// Listens on a free port.
        /// </summary>
        public void Start()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int freePort = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Start(freePort);
        }

        public void Start(int port)
        {
            this.port = port;
            listener = new HttpListener();
            listener.Prefixes.Add(Url);
            listener.Start();
            thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
            Console.WriteLine("Exchange stand-in: EWS " + EwsUrl + ", autodiscover " + AutodiscoverUrl);
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                thread.Join();
                listener = null;
            }
        }

        public void Dispose()
        {
            Stop();
        }

        /// <summary>
        /// Takes one request at a time on this one thread, with each request run under lock(this),
        /// unlike Exchange, which serves many requests at once.
        /// </summary>
        private void Serve()
        {
            while (true)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return; // closed
                }

                string mailbox = null;
                string operation = context.Request.Url.AbsolutePath;
                try
                {
                    lock (this)
                    {
                        notes.Clear();
                        // No credentials are checked on either endpoint, unlike Exchange, which
                        // requires authentication for EWS and autodiscover.
                        if (context.Request.HttpMethod == "POST" && string.Equals(operation, "/EWS/Exchange.asmx", StringComparison.OrdinalIgnoreCase))
                        {
                            Soap(context, out mailbox, out operation);
                        }
                        else if (context.Request.HttpMethod == "POST" && string.Equals(operation, "/autodiscover/autodiscover.xml", StringComparison.OrdinalIgnoreCase))
                        {
                            operation = "Autodiscover";
                            Autodiscover(context, out mailbox);
                        }
                        else
                        {
                            Reply(context, 404, null);
                            Note("not found");
                        }
                    }
                }
                catch (Exception e)
                {
                    Note("failed: " + e.GetBaseException());
                    try
                    {
                        Fault(context, "ErrorInternalServerError", e.GetBaseException().Message);
                    }
                    catch (Exception)
                    {
                        // The answer was already on its way
                    }
                }
                Console.WriteLine((mailbox ?? "-") + " " + operation + ": " + string.Join("; ", notes));
            }
        }

        /// <summary>
        /// One EWS request: the operation named by the body's first element, done by the method of
        /// that name on the mailbox named by the ExchangeImpersonation header.
        /// </summary>
        private void Soap(HttpListenerContext context, out string mailbox, out string operation)
        {
            XmlDocument envelope = new XmlDocument();
            envelope.Load(context.Request.InputStream);
            XmlNamespaceManager names = new XmlNamespaceManager(envelope.NameTable);
            names.AddNamespace("s", SoapNamespace);
            names.AddNamespace("t", TypesNamespace);
            XmlElement body = (XmlElement)envelope.SelectSingleNode("/s:Envelope/s:Body/*", names);
            XmlElement header = (XmlElement)envelope.SelectSingleNode("/s:Envelope/s:Header/t:ExchangeImpersonation", names);
            ExchangeImpersonationType impersonation = header == null ? null : (ExchangeImpersonationType)Read(header, typeof(ExchangeImpersonationType));
            // Only ConnectingSID.PrimarySmtpAddress is read; Exchange also accepts the user as
            // PrincipalName, SID or SmtpAddress, and any of these leaves mailbox null here.
            mailbox = impersonation == null || impersonation.ConnectingSID == null ? null : impersonation.ConnectingSID.PrimarySmtpAddress;
            operation = body.LocalName.Replace("Request", string.Empty);

            User user = FindUser(mailbox);
            Type requestType = typeof(BaseRequestType).Assembly.GetType("EWS.EWS." + body.LocalName + "Type");
            // An operation runs only if this class has a private method named after it that takes
            // a User and the request type; any other well-formed EWS request gets an
            // ErrorInvalidRequest fault, where Exchange would carry it out.
            MethodInfo method = requestType == null || body.NamespaceURI != MessagesNamespace ? null :
                typeof(ExchangeStandIn).GetMethod(operation, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(User), requestType }, null);
            if (user == null || user.RefusesImpersonation || method == null)
            {
                Fault(context, user == null ? "ErrorNonExistentMailbox" : method == null ? "ErrorInvalidRequest" : "ErrorImpersonateUserDenied",
                    user == null ? "The SMTP address has no mailbox associated with it." : method == null ? "The request is invalid." :
                    "The account does not have permission to impersonate the requested user.");
                return;
            }

            object answer = method.Invoke(this, new object[] { user, Read(body, requestType) });
            XmlSerializer serializer = Serializer(answer.GetType(), operation + "Response", MessagesNamespace);
            Envelope(context, 200, writer =>
            {
                XmlSerializerNamespaces prefixes = new XmlSerializerNamespaces();
                prefixes.Add("m", MessagesNamespace);
                prefixes.Add("t", TypesNamespace);
                serializer.Serialize(writer, answer, prefixes);
            });
        }

        /// <summary>
        /// The fault the server sends for a request it refuses: HTTP 500, the response code first in
        /// the detail.
        /// </summary>
        private void Fault(HttpListenerContext context, string code, string message)
        {
            Note("fault " + code);
            Envelope(context, 500, writer => writer.WriteRaw(string.Format(
                "<s:Fault><faultcode xmlns:a=\"{0}\">a:{1}</faultcode><faultstring xml:lang=\"en-US\">{2}</faultstring><detail>" +
                "<e:ResponseCode xmlns:e=\"{3}\">{1}</e:ResponseCode><e:Message xmlns:e=\"{3}\">{2}</e:Message></detail></s:Fault>",
                TypesNamespace, code, SecurityElement.Escape(message), ErrorsNamespace)));
        }

        private void Envelope(HttpListenerContext context, int status, Action<XmlWriter> writeBody)
        {
            MemoryStream buffer = new MemoryStream();
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            using (XmlWriter writer = XmlWriter.Create(buffer, settings))
            {
                writer.WriteStartElement("s", "Envelope", SoapNamespace);
                writer.WriteStartElement("s", "Body", SoapNamespace);
                writeBody(writer);
            }
            Reply(context, status, buffer.ToArray());
        }

        /// <summary>
        /// Settings whose EXCH protocol carries this stand-in's EWS URL for an address it holds, the
        /// error response for one it does not.
        /// </summary>
        private void Autodiscover(HttpListenerContext context, out string mailbox)
        {
            AutoDiscover.AutodiscoverRequestXml request = (AutoDiscover.AutodiscoverRequestXml)
                Serializer(typeof(AutoDiscover.AutodiscoverRequestXml), null, null).Deserialize(context.Request.InputStream);
            mailbox = request.Request == null ? null : request.Request.EMailAddress;
            User user = FindUser(mailbox);
            AutoDiscover.AutodiscoverResponseXml answer = new AutoDiscover.AutodiscoverResponseXml();
            if (user != null)
            {
                AutoDiscover.ProtocolXml protocol = new AutoDiscover.ProtocolXml { Type = "EXCH", EwsUrl = EwsUrl };
                AutoDiscover.AccountXml account = new AutoDiscover.AccountXml { AccountType = "email", Action = "settings", Protocol = new[] { protocol } };
                answer.OutlookData = new AutoDiscover.OutlookDataXml { User = new AutoDiscover.UserXml { LegacyDN = user.LegacyDN }, Account = account };
                Note("settings, EwsUrl " + EwsUrl);
            }
            else
            {
                AutoDiscover.ErrorXml error = new AutoDiscover.ErrorXml { ErrorCode = "500", Message = "The email address can't be found." };
                error.Time = DateTime.UtcNow.ToString("HH:mm:ss.fffffff");
                error.Id = ((uint)(mailbox ?? string.Empty).GetHashCode()).ToString();
                answer.ErrorResponse = new AutoDiscover.ErrorResponseXml { Error = error };
                Note("error 500, address not held");
            }
            MemoryStream buffer = new MemoryStream();
            Serializer(typeof(AutoDiscover.AutodiscoverResponseXml), null, null).Serialize(buffer, answer);
            Reply(context, 200, buffer.ToArray());
        }

        private static void Reply(HttpListenerContext context, int status, byte[] content)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.ContentLength64 = content == null ? 0 : content.Length;
            if (content != null)
            {
                context.Response.OutputStream.Write(content, 0, content.Length);
            }
            context.Response.Close();
        }

        /// <summary>
        /// Adds to the request's log line.
        /// </summary>
        private void Note(string note)
        {
            notes.Add(note);
        }

        /// <summary>
        /// The element read as the type, with the element's own name as the root.
        /// </summary>
        private static object Read(XmlElement element, Type type)
        {
            return Serializer(type, element.LocalName, element.NamespaceURI).Deserialize(new XmlNodeReader(element));
        }

        /// <summary>
        /// A serializer of the type under that root element (the type's own root for a null name),
        /// made once per process.
        /// </summary>
        private static XmlSerializer Serializer(Type type, string name, string ns)
        {
            string key = type.FullName + " " + name + " " + ns;
            lock (serializers)
            {
                XmlSerializer serializer;
                if (!serializers.TryGetValue(key, out serializer))
                {
                    serializer = name == null ? new XmlSerializer(type) : new XmlSerializer(type, new XmlRootAttribute(name) { Namespace = ns });
                    serializers[key] = serializer;
                }
                return serializer;
            }
        }
    }
}
