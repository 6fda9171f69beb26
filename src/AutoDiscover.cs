/*
 * Finds the web service URL for a user's mailbox and sets it on the service binding. GetUser tries
 * a URL forced at construction, then a per-user cache, then DiscoverCas. DiscoverCas takes a
 * forced autodiscover URL or a per-domain candidate list, which comes from cache or from an LDAP
 * search for service connection points in DiscoverScp. DiscoverTryScp posts a request to each
 * candidate in turn, takes the first EWS URL returned and prunes candidates that fail. The user
 * and domain caches are shared by all calls on one instance and kept for 60 minutes.
 */
namespace EWS
{
	using System;
	using System.Collections.Specialized;
	using System.Collections.Generic;
	using System.Xml;
	using System.Xml.Serialization;
	using System.DirectoryServices;
	using System.DirectoryServices.ActiveDirectory;
	using System.Net;
	using System.IO;

	public class AutoDiscover
	{
		private const string OutlookRequestNamespace = "http://schemas.microsoft.com/exchange/autodiscover/outlook/requestschema/2006";
		private const string OutlookResponseNamespace = "http://schemas.microsoft.com/exchange/autodiscover/outlook/responseschema/2006a";
		private const string AutodiscoverResponseNamespace = "http://schemas.microsoft.com/exchange/autodiscover/responseschema/2006";
		/// <summary>
		/// Keyword values tested on connection point records: a record with the Url keyword adds
		/// its binding info to the candidate list, and one with the Ptr keyword supplies another
		/// LDAP path to search.
		/// </summary>
		private const string ScpUrlGuidString = "77378F46-2C66-4aa9-A6A6-3E7A48B19596";
		private const string ScpPtrGuidString = "67661d7F-8FC4-4fa7-BFAC-E1D7794C1F68";
		/// <summary>
		/// Both caches keep an entry for 60 minutes, a failed lookup included, so a miss is not
		/// retried until it expires.
		/// </summary>
		private const uint userCasLifeTimeMinutes = 60;
		private const uint domainScpLifeTimeMinutes = 60;

		/// <summary>
		/// Set only from non-empty constructor arguments, so null and empty both mean that
		/// discovery runs.
		/// </summary>
		private string forcedScpUrl;
		private string forcedCasUrl;
		private XmlSerializer requestSerializer = new XmlSerializer(typeof(AutoDiscover.AutodiscoverRequestXml));
		private XmlSerializer responseSerializer = new XmlSerializer(typeof(AutoDiscover.AutodiscoverResponseXml));

		/// <summary>
		/// Per-user resolved URL keyed by email address, with its expiry in userCasTTL; a null
		/// value records a failed discovery. Both dictionaries are guarded by locking userCas.
		/// </summary>
		private StringDictionary userCas = new StringDictionary();
		private Dictionary<string, DateTime> userCasTTL = new Dictionary<string, DateTime>();

		/// <summary>
		/// Per-domain candidate URLs with their expiry in domainScpTTL, locked through domainScp.
		/// DiscoverTryScp removes failing URLs from this cached list itself, so the list shrinks
		/// for every user of the domain.
		/// </summary>
		private Dictionary<string, StringCollection> domainScp = new Dictionary<string, StringCollection>();
		private Dictionary<string, DateTime> domainScpTTL = new Dictionary<string, DateTime>();

		public AutoDiscover(string scpUrl, string casUrl)
		{
			if (scpUrl != null && scpUrl.Length > 0)
			{
				forcedScpUrl = scpUrl;
			}

			if (casUrl != null && casUrl.Length > 0)
			{
				forcedCasUrl = casUrl;
			}
		}

		/// <summary>
		/// Returns true once an endpoint is set on the binding: a forced URL wins without any
		/// check, then an unexpired cached URL, then a fresh discovery that must pass
		/// TestAccessToMailbox.
		/// </summary>
		public bool GetUser(Service service)
		{
			if (forcedCasUrl != null && forcedCasUrl.Length > 0)
			{
				service.ewsServiceBinding.Url = forcedCasUrl;
				return true;
			}

			string discoveredCasUrl = null;
			lock (userCas)
			{
				DateTime ttl;
				if (userCasTTL.TryGetValue(service.userEmailAddress, out ttl))
				{
					// An entry whose expiry is earlier than now is dropped together with the
					// user's cached calendar sync folder, and discovery runs again.
					if (ttl.CompareTo(DateTime.UtcNow) < 0)
					{
						userCas.Remove(service.userEmailAddress);
						userCasTTL.Remove(service.userEmailAddress);
						Service.ClearCachedUserCalSyncFolder(service.userEmailAddress);
					}
					else
					{
						discoveredCasUrl = userCas[service.userEmailAddress];
						if (discoveredCasUrl != null && discoveredCasUrl.Length > 0)
						{
							service.ewsServiceBinding.Url = discoveredCasUrl;
							return true;
						}
						// A cached null or empty URL is a remembered failure, answered without
						// discovery until it expires.
						return false;
					}
				}
			}

			// DiscoverCas runs outside the lock, so two callers for one user may both discover,
			// and the later write to the cache wins.
			discoveredCasUrl = DiscoverCas(service);

			if (discoveredCasUrl != null && discoveredCasUrl.Length > 0)
			{
				service.ewsServiceBinding.Url = discoveredCasUrl;
				// The binding URL keeps the discovered value even when the access test fails; only
				// the cached and returned result become a failure.
				if (!service.TestAccessToMailbox())
				{
					discoveredCasUrl = null;
				}
			}

			lock (userCas)
			{
				userCas[service.userEmailAddress] = discoveredCasUrl;
				userCasTTL[service.userEmailAddress] = DateTime.UtcNow.AddMinutes(userCasLifeTimeMinutes);
			}

			if (discoveredCasUrl != null)
			{
				return discoveredCasUrl.Length > 0;
			}
			return false;
		}

		private string ExtractDomainName(string smtpAddress)
		{
			string[] parts = smtpAddress.Split('@');

			if (parts != null && parts.Length >= 2 && !string.IsNullOrEmpty(parts[1]))
			{
				return parts[1];
			}
			return null;
		}

		private string DiscoverCas(Service service)
		{
			StringCollection scpList = null;

			// A forced URL bypasses both the directory search and the domain cache. Its one-item
			// list is built anew on each call, so pruning it has no lasting effect.
			if (forcedScpUrl != null && forcedScpUrl.Length > 0)
			{
				scpList = new StringCollection();
				scpList.Add(forcedScpUrl);
			}
			else
			{
				string domainName = ExtractDomainName(service.userEmailAddress);

				if (domainName == null)
				{
					service.DebugLog(DebugLogLevel.DEBUG,
						"Domain not specified in SMTP address");
					return null;
				}

				lock (domainScp)
				{
					DateTime ttl;
					if (domainScpTTL.TryGetValue(domainName, out ttl))
					{
						if (ttl.CompareTo(DateTime.UtcNow) < 0)
						{
							domainScpTTL.Remove(domainName);
							domainScp.Remove(domainName);
						}
						else
						{
							// A cached empty list, for instance after every URL failed and was
							// pruned, or a null cached after the hop limit was reached, returns
							// null without searching again until expiry.
							scpList = domainScp[domainName];
							if (scpList == null || scpList.Count == 0)
							{
								return null;
							}
						}
					}
				}

				if (scpList == null || scpList.Count == 0)
				{
					// ldapPath (third parameter) is null to search for the SCP at GC.

					int maxHops = 10;
					// maxHops is decremented before it is checked, so at most nine searches run:
					// the tenth call sees 0 and returns null, which is then cached for the domain.
					scpList = DiscoverScp(service, domainName, null, ref maxHops);

					lock (domainScp)
					{
						domainScp[domainName] = scpList;
						domainScpTTL[domainName] = DateTime.UtcNow.AddMinutes(domainScpLifeTimeMinutes);
					}
				}
			}

			return DiscoverTryScp(service, scpList);
		}
			
		/// <summary>
		/// Builds the ordered candidate list from the directory at ldapPath, or from the default
		/// directory when ldapPath is null. A pointer record naming the domain is followed at once.
		/// Otherwise URL records are ordered by the computer's site, an unmatched pointer is
		/// followed if no URL was taken, and two https fallbacks end the list.
		/// </summary>
		private StringCollection DiscoverScp(Service service, string domainName, string ldapPath, ref int maxHops)
		{
			if ((--maxHops) <= 0)
			{
				service.DebugLog(DebugLogLevel.DEBUG,
					"DiscoverScp: The number of hops exceeded the limit for domain:" + domainName + " ldapPath:" + ldapPath);
				return null;
			}
			
			string redirectLdapPath = null;

			SearchResultCollection srcs = GetDirectoryEntries(ldapPath);
			
			foreach (System.DirectoryServices.SearchResult sr in srcs)
			{
				ResultPropertyValueCollection keywords = sr.Properties["keywords"];

				// A pointer whose keywords include Domain= for this domain ends the scan by
				// searching the directory it names. One whose only keyword is the pointer marker
				// is remembered, first found only, as a fallback redirect.
				if (Contains(keywords, ScpPtrGuidString))
				{
					string serviceBindingInfo = (string)sr.Properties["serviceBindingInformation"][0];
					if (Contains(keywords, "Domain=" + domainName))
					{
						return DiscoverScp(service, domainName, serviceBindingInfo, ref maxHops);
					}
					if (keywords.Count == 1 && string.IsNullOrEmpty(redirectLdapPath))
					{
						redirectLdapPath = serviceBindingInfo;
					}
				}
			}

			StringCollection result = new StringCollection();
			string siteName = null;

			// The site is that of the computer running this code; without one, URL records are not
			// collected at all and result stays empty.
			try
			{
				siteName = ActiveDirectorySite.GetComputerSite().Name;
			}
			catch (Exception)
			{
				// Do nothing if the machine doesn't belong to a site
			}

			if (!string.IsNullOrEmpty(siteName))
			{
				string siteKeyWordInScp = "Site=" + siteName;
				StringCollection siteLessScpList = new StringCollection();

				foreach (SearchResult sr in srcs)
				{
					ResultPropertyValueCollection keywords = sr.Properties["keywords"];

					if (Contains(keywords, ScpUrlGuidString))
					{
						string serviceBindingInfo = (string)sr.Properties["serviceBindingInformation"][0];

						// Records tagged with this computer's site go first, in search order.
						if (Contains(keywords, siteKeyWordInScp))
						{
							if (!Contains(result, serviceBindingInfo))
							{
								result.Add(serviceBindingInfo);
							}
						}
						else
						{
							bool anyOtherSiteExists = false;

							foreach (string keyword in keywords)
							{
								anyOtherSiteExists |= keyword.StartsWith("Site=", StringComparison.InvariantCultureIgnoreCase);
							}

							if (!Contains(siteLessScpList, serviceBindingInfo))
							{
								// Records with no Site= keyword are inserted at the front, so they
								// land in reverse search order ahead of records tagged for other
								// sites. For example, untagged A then B and other-site C give B,
								// A, C after the site matches.
								if (!anyOtherSiteExists)
								{
									siteLessScpList.Insert(0, serviceBindingInfo);
								}
								else
								{
									siteLessScpList.Add(serviceBindingInfo);
								}
							}
						}
					}
				}

				foreach (string s in siteLessScpList)
				{
					if (!Contains(result, s))
					{
						result.Add(s);
					}
				}
			}

			// The remembered redirect is searched only when no URL record was taken, using the
			// shared hop budget; its result replaces this one, fallbacks included.
			if (result.Count == 0 && !string.IsNullOrEmpty(redirectLdapPath))
			{
				return DiscoverScp(service, domainName, redirectLdapPath, ref maxHops);
			}

			// Two fallbacks follow any directory URLs: the domain itself and its autodiscover
			// subdomain, each over https with the same autodiscover path.
			result.Add("https://" + domainName + "/autodiscover/autodiscover.xml");
			result.Add("https://autodiscover." + domainName + "/autodiscover/autodiscover.xml");

			return result;
		}

		private SearchResultCollection GetDirectoryEntries(string ldapPath)
		{
			// RootDSE is read at the given path, or at the default directory for null, to find the
			// configuration naming context. That context is then searched for connection points
			// carrying either keyword, loading only keywords and serviceBindingInformation.
			DirectoryEntry rootDseEntry = new DirectoryEntry(ldapPath == null ? "LDAP://RootDSE" : ldapPath + "/RootDSE");
			DirectorySearcher rootDseSearcher = new DirectorySearcher(new DirectoryEntry("LDAP://" + (string)rootDseEntry.Properties["configurationNamingContext"].Value));

			rootDseSearcher.Filter = "(&(objectClass=serviceConnectionPoint)(|" + "(keywords=" + ScpPtrGuidString + ")" + "(keywords=" + ScpUrlGuidString + ")))";
			rootDseSearcher.PropertiesToLoad.Add("keywords");
			rootDseSearcher.PropertiesToLoad.Add("serviceBindingInformation");

			return rootDseSearcher.FindAll();
		}

		/// <summary>
		/// Returns the first non-empty EwsUrl from a Protocol of Type EXCH in a settings response,
		/// or null. Only URLs that threw or gave no parsable answer are pruned; error replies and
		/// replies without that protocol stay in the list.
		/// </summary>
		private string DiscoverTryScp(Service service, StringCollection scpList)
		{
			if (scpList == null)
			{
				return null;
			}

			string ews = null;
			StringCollection invalidScpList = new StringCollection();
			// The list may be the domain's cached one, which other users of the domain read and
			// prune at the same time: a copy taken under its lock is enumerated.
			string[] scps;
			lock (scpList)
			{
				scps = new string[scpList.Count];
				scpList.CopyTo(scps, 0);
			}

			foreach (string scp in scps)
			{
				AutodiscoverResponseXml res = DiscoverTryScp(service, scp);

				if (res == null)
				{
					invalidScpList.Add(scp);
					continue;
				}

				// A success reply has User and Account with Action "settings" in the
				// Outlook-namespace Response; one without User is logged as lacking account
				// information.
				if (	res.OutlookData != null &&
					res.OutlookData.User != null &&
					res.OutlookData.Account != null &&
					res.OutlookData.Account.Action != null &&
					res.OutlookData.Account.Action == "settings")
				{
					if (res.OutlookData.Account.Protocol != null)
					{
						foreach (ProtocolXml pr in res.OutlookData.Account.Protocol)
						{
							if (	pr.Type != null &&
								pr.Type == "EXCH"       &&
								pr.EwsUrl != null       &&
								pr.EwsUrl.Length > 0    )
							{
								ews = pr.EwsUrl;
								break;
							}
						}
						// Stops at the first candidate that yields a URL, so later candidates are
						// not contacted.
						if (ews != null) { break; }
					}

					service.DebugLog(DebugLogLevel.DEBUG,
						"No EXCH protocol information from SCP:" + scp);
				}
				else if (res.ErrorResponse != null)
				{
					service.DebugLog(DebugLogLevel.DEBUG,
						"SCP:" + scp +
						" ErrorCode:" + res.ErrorResponse.Error.ErrorCode +
						", Message:" + res.ErrorResponse.Error.Message);
				}
				else
				{
					service.DebugLog(DebugLogLevel.DEBUG,
						"SCP:" + scp + " No (full) account information");
				}
			}

			if (ews == null)
			{
				service.DebugLog(DebugLogLevel.DEBUG,
					"Cannot find CAS");
			}

			// Removal waits until after the loop, and takes the list's lock, as changing the list
			// while enumerating it would throw.
			lock (scpList)
			{
				foreach (string invalidScp in invalidScpList)
				{
					scpList.Remove(invalidScp);
				}
			}

			return ews;
		}

		/// <summary>
		/// Posts one request naming the user's address to url and deserializes the reply. Returns
		/// null when the request fails or the reply is not autodiscover XML.
		/// </summary>
		private AutodiscoverResponseXml DiscoverTryScp(Service service, string url)
		{
			AutodiscoverResponseXml result = null;

			try
			{
				// Sent with the process's default credentials; only WebException and an answer that
				// is no autodiscover XML are caught, so other failures propagate.
				WebRequest request = WebRequest.Create(url);
				request.UseDefaultCredentials = true;
				request.Method = "POST";
				request.ContentType = "text/xml";
				Stream reqStream = request.GetRequestStream();

				requestSerializer.Serialize(reqStream,
					AutoDiscover.AutodiscoverRequestXml.NewRequest(service.userEmailAddress));
				reqStream.Close();

				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs are ignored and no resolver is set, so parsing the reply fetches no
				// external documents.
				settings.DtdProcessing = DtdProcessing.Ignore;
				settings.XmlResolver = null;
				using (WebResponse response = request.GetResponse())
				using (XmlReader reader = XmlReader.Create(response.GetResponseStream(), settings))
				{
					result = (AutodiscoverResponseXml)responseSerializer.Deserialize(reader);
				}
			}
			catch (WebException we)
			{
				// An error status still comes with a response, which holds its connection until closed.
				if (we.Response != null)
				{
					we.Response.Close();
				}
				service.DebugLog(DebugLogLevel.DEBUG,
					"Exception from SCP:" + url + ", " + we.Message);
			}
			catch (InvalidOperationException ioe)
			{
				service.DebugLog(DebugLogLevel.DEBUG,
					"Exception from SCP:" + url + ", " + ioe.Message);
			}

			return result;
		}

		/// <summary>
		/// Case-insensitive comparison that skips null items; it serves both directory keyword
		/// values and string lists.
		/// </summary>
		private bool Contains(System.Collections.ICollection collection, string match)
		{
			foreach (object item in collection)
			{
				string s = (string)item;
				if (s != null)
				{
					if (string.Compare(s, match, true) == 0)
					{
						return true;
					}
				}
			}
			return false;
		}

		/*
		 * The definition of the schema for Autodiscover service.
		 * http://msdn.microsoft.com/en-us/library/bb569081.aspx
		 * http://msdn.microsoft.com/en-us/library/bb524565.aspx
		 *
		 * Request
		 * <?xml version="1.0" encoding="utf-8"?>
		 * <Autodiscover xmlns="http://schemas.microsoft.com/exchange/autodiscover/outlook/requestschema/2006">
		 *    <Request>
		 *       <EMailAddress>user@example.com</EMailAddress>
		 *       <AcceptableResponseSchema>http://schemas.microsoft.com/exchange/autodiscover/outlook/responseschema/2006a</AcceptableResponseSchema>
		 *    </Request>
		 * </Autodiscover>
		 *
		 * Response (a success response is shown)
		 * <?xml version="1.0" encoding="utf-8" ?>
		 * <Autodiscover xmlns="http://schemas.microsoft.com/exchange/autodiscover/responseschema/2006">
		 *    <Response xmlns="http://schemas.microsoft.com/exchange/autodiscover/outlook/responseschema/2006a">
		 *       <User>
		 *          <DisplayName/>
		 *          <LegacyDN>/o=example/ou=Exchange Administrative Group (FYDIBOHF23SPDLT)/cn=RECIPIENTS/cn=user</LegacyDN>
		 *          <DeploymentId>00000000-0000-0000-0000-000000000000</DeploymentId>
		 *       </User>
		 *       <Account>
		 *          <AccountType>email</AccountType>
		 *          <Action>settings</Action>
		 *          <Protocol>
		 *             <Type>EXCH</Type>
		 *             <Server>00000000-0000-0000-0000-000000000000@example.com</Server>
		 *             <AD>server.example</AD>
		 *             <ASUrl>https://server.example/EWS/Exchange.asmx</ASUrl>
		 *             <EwsUrl>https://server.example/EWS/Exchange.asmx</EwsUrl>
		 *             <EmwsUrl>https://server.example/EWS/Exchange.asmx</EmwsUrl>
		 *
		 *             <!-- Not these -->
		 *             <MailStore>user@example.com</MailStore>
		 *             <PublicFolderServer>server.example</PublicFolderServer>
		 *             <OOFUrl>https://server.example/autodiscover/oof.asmx</OOFUrl>
		 *             <OABUrl>https://server.example/OAB/00000000-0000-0000-0000-000000000000/</OABUrl>
		 *
		 *          </Protocol>
		 *       </Account>
		 *    </Response>
		 * </Autodiscover>
		 *
		 * Response (a failure response is shown)
		 * <?xml version="1.0" encoding="utf-8"?>
		 * <Autodiscover xmlns="http://schemas.microsoft.com/exchange/autodiscover/responseschema/2006">
		 *    <Response xmlns="http://schemas.microsoft.com/exchange/autodiscover/outlook/responseschema/2006a">
		 *       <Error Time="08:37:54.3213118" Id="1844051131">
		 *          <ErrorCode>600</ErrorCode>
		 *          <Message>Invalid Request</Message>
		 *       </Error>
		 *    </Response>
		 * </Autodiscover>
		 */
		[XmlRoot("Autodiscover", Namespace=AutodiscoverResponseNamespace)]
		public class AutodiscoverResponseXml
		{
			/// <summary>
			/// Both fields map to an element named Response and differ only by namespace, so the
			/// serializer fills OutlookData for a success reply and ErrorResponse for an error
			/// reply.
			/// </summary>
			[XmlElement(ElementName = "Response", Namespace=OutlookResponseNamespace, IsNullable=false)]
			public OutlookDataXml OutlookData;

			[XmlElement(ElementName = "Response", Namespace=AutodiscoverResponseNamespace, IsNullable=false)]
			public ErrorResponseXml ErrorResponse;
		}


		[XmlRoot("Response", Namespace=OutlookResponseNamespace)]
		public class OutlookDataXml
		{
			public UserXml User;
			public AccountXml Account;
		}

		[XmlRoot("User", Namespace=OutlookResponseNamespace)]
		public class UserXml
		{
			public string LegacyDN;
		}

		[XmlRoot("Account", Namespace=OutlookResponseNamespace)]
		public class AccountXml
		{
			public string AccountType;
			public string Action;
			/// <summary>
			/// Each repeated Protocol element becomes one array entry, with no wrapping element.
			/// </summary>
			[XmlElement]
			public ProtocolXml[] Protocol;
		}

		[XmlRoot("Protocol", Namespace=OutlookResponseNamespace)]
		public class ProtocolXml
		{
			public string Type;
			public string AD;
			public string EwsUrl;
		}


		[XmlRoot("Response", Namespace=AutodiscoverResponseNamespace)]
		public class ErrorResponseXml
		{
			public ErrorXml Error;
		}

		[XmlRoot("Error", Namespace=AutodiscoverResponseNamespace)]
		public class ErrorXml
		{
			[XmlAttribute]
			public string Time;
			[XmlAttribute]
			public string Id;
			public string ErrorCode;
			public string Message;
		}


		[XmlRoot("Autodiscover", Namespace=OutlookRequestNamespace)]
		public class AutodiscoverRequestXml
		{
			[XmlElement(IsNullable=false)]
			public RequestXml Request;

			/// <summary>
			/// AcceptableResponseSchema asks for the Outlook response schema that OutlookDataXml
			/// maps. LegacyDN stays null and is therefore left out of the serialized request.
			/// </summary>
			public static AutodiscoverRequestXml NewRequest(string address)
			{
				RequestXml r = new RequestXml();
				r.EMailAddress = address;
				r.AcceptableResponseSchema = OutlookResponseNamespace;
				AutodiscoverRequestXml ar = new AutodiscoverRequestXml();
				ar.Request = r;
				return ar;
			}
		}

		[XmlRoot("Request", Namespace=OutlookRequestNamespace)]
		public class RequestXml
		{
			public string EMailAddress;
			public string LegacyDN;
			public string AcceptableResponseSchema;
		}
	}
}
