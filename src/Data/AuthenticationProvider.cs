/*
 * Holds one process-wide HttpClient together with the signed-in agent's session, profile and
 * generated URL, and runs the agent login, registration, profile, lookup and password-reset calls
 * against Constants.NetlLawUrl. Every request first calls setHeader with its own relative path,
 * because the signed Authorization header lives on the shared client's default headers. Login and
 * registerAgent run the same chain. They store the session, persist it locally, fetch the profile
 * with getCurrentAgent, then call getUrl, which reads profile.Id, then start the vault session.
 * Failures come back as false, empty strings, null or "server error" rather than as exceptions.
 */
using System;
using LanriZo.Domain;
using System.Net.Http;
using Newtonsoft.Json;
using System.Threading.Tasks;
using Xamarin.Forms;
using LanriZo.Plumbing.Services;
using System.Net.Http.Headers;
using LanriZo.Plumbing;
using LanriZo.Views.Controls;
using LanriZo.Plumbing.DependendyStructs;

namespace LanriZo.Data
{
    public class AuthenticationProvider
    {

        /// <summary>
        /// Returns the single lazily built instance from the Lazy field at the bottom.
        /// ExternalLoginHelper also reaches the shared HttpClient through this instance.
        /// </summary>
        public static AuthenticationProvider Instance
        {
            get
            {
                return instance.Value;
            }
        }

        /// <summary>
        /// Exposes the same HttpClient used for signed calls. Any default headers a caller clears
        /// or adds stay in place until the next setHeader.
        /// </summary>
        public HttpClient CurrentClient
        {
            get
            {
                return Client;
            }
        }

        /// <summary>
        /// The login reply with the typed password put back in. It is null until Login or
        /// registerAgent succeeds.
        /// </summary>
        public UserRequest Session
        {
            get
            {
                return session;
            }
        }

        public AgentProfile Profile
        {
            get
            {
                return profile;
            }
        }

        /// <summary>
        /// True only after a Login whose untrimmed username equals Constants.SuperUser exactly.
        /// Every Login resets it to false before doing anything else.
        /// </summary>
        public bool superUser { get; private set; }

        /// <summary>
        /// Set by getUrl only when the server returns a non-empty body. logout sets it to an empty
        /// string.
        /// </summary>
        public string Url
        {
            get
            {
                return url;
            }
        }
		public bool isDev { get; set; }
		public int endPoints { get; set; }

        /// <summary>
        /// A single client is created here and reused for every request this instance makes.
        /// </summary>
        public AuthenticationProvider() {
            Client = new HttpClient();
        }

        private HttpClient Client;
        private UserRequest session;
        private AgentProfile profile;
        private string url;

        /// <summary>
        /// Returns true only when the POST succeeds and every follow-up step completes without
        /// throwing.
        /// </summary>
        public async Task<bool> Login(string username, string password) {
            // Cleared up front, so a failed login never keeps a flag from an earlier account.
            superUser = false;
            bool success = true;
            // A null or empty value returns false without sending a request. A whitespace-only
            // value passes this check and is trimmed to empty in the body.
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password)) {
                success = false;
                return success;
            }

            string relativeUrl = @"/api/agent/login";
            string uri = Constants.NetlLawUrl + relativeUrl;
            // The signature covers the relative path only, not the host.
            setHeader(relativeUrl);
            StringContent content = new StringContent(JsonConvert.SerializeObject(new UserRequest { UserName = username.Trim(), Password = password.Trim() }));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

            try {
                HttpResponseMessage response = await Client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    string result = await response.Content.ReadAsStringAsync();
                    RequestResult<UserRequest> loginResult = JsonConvert.DeserializeObject<RequestResult<UserRequest>>(result);
                    session = loginResult.Body;
                    // Stores the password exactly as passed in, not the trimmed copy that was
                    // posted.
                    session.Password = password;
                    // A stored local user is left in place, so a different account logging in does
                    // not replace it. InsertCurrentUser repeats the same check.
                    if (LocalSessionProvider.Instance.getLocalUser() == null)
                    {
                        LocalSessionProvider.Instance.InsertCurrentUser(session);
                    }
                    AnalyticTracker.ChangeUser(session.Id);
                    // The order matters. getCurrentAgent needs session.Id, and getUrl reads
                    // profile.Id, so the profile must be fetched first.
                    profile = await getCurrentAgent();
                    await getUrl();
                    await VaultProvider.Instance.startVaultSession(username);
                    await PlanHelper.Instance.getPlanList();

                    if (Constants.SuperUser == username)
                    {
                        superUser = true;
                    }
                    AnalyticTracker.TrackEvent(AnalyticEvents.LogIn);
                }
                else
                {
                    success = false;
                }
            }
            catch (Exception e)
            {
                success = false;
            }

            return success;
        }

        /// <summary>
        /// Builds a timestamp in yyyy-MM-ddTHH:mm:ssZ UTC form and gets a signature over the path
        /// and that timestamp from the platform ICryptoSha256 service. It then sends
        /// "key:signature:timestamp" under the Basic scheme and resets Accept to JSON. Because
        /// these are default headers, they apply to every later request until replaced.
        /// </summary>
        public void setHeader(string relativeUrl) {
            string currentDate = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ");
            Client.DefaultRequestHeaders.Accept.Clear();
            Client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
            Client.DefaultRequestHeaders.Authorization = 
                new AuthenticationHeaderValue("Basic", Constants.NorveTixKey + ":" + DependencyService.Get<ICryptoSha256>().GetDigitalSignature(relativeUrl, currentDate) + ":" + currentDate);
        }

        /// <summary>
        /// Never returns null. On a failed status or an exception it returns an empty AgentProfile
        /// whose Id is null.
        /// </summary>
        private async Task<AgentProfile> getCurrentAgent() {
            AgentProfile success = new AgentProfile();

            string relativeUrl = @"/api/agent/" + session.Id;
            string uri = Constants.NetlLawUrl + relativeUrl;
            setHeader(relativeUrl);

            try
            {
                HttpResponseMessage response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string result = await response.Content.ReadAsStringAsync();
                    success = JsonConvert.DeserializeObject<AgentProfile>(result);
                    // Copies the session password onto the profile so the cached profile carries
                    // it.
                    success.Password = session.Password;

                    if (string.IsNullOrEmpty(success.Email))
                    {
                        // When the server sends no email, the username is used as the email if any
                        // part of it matches this unanchored, lowercase address pattern; otherwise
                        // the email becomes "". For example, a username with no "@" gives "".
                        success.Email = System.Text.RegularExpressions.Regex.IsMatch(session.UserName ?? "", @"[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?") ? session.UserName : "";
                    }
                    AnalyticTracker.SetUserInfo(success);
                }
            }
            catch (Exception e)
            {

            }

            return success;
        }

		/// <summary>
		/// PUTs the whole profile. It returns the server's Body and caches it as profile; on
		/// failure it returns null and leaves profile unchanged.
		/// </summary>
		public async Task<AgentProfile> UpdateAgentProfile(AgentProfile current)
        {
            AgentProfile success = null;

            string relativeUrl = @"/api/agent/" + session.Id;
            string uri = Constants.NetlLawUrl + relativeUrl;
            setHeader(relativeUrl);
			StringContent content = new StringContent(JsonConvert.SerializeObject(current));
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			// The custom User-Agent-Platform header goes on the content, not on the client
			// defaults, so it is sent with this request only.
			content.Headers.Add("User-Agent-Platform", "Mobile");

            try {
				HttpResponseMessage response= await Client.PutAsync(uri, content);
				if (response.IsSuccessStatusCode)
				{
					string result = await response.Content.ReadAsStringAsync();
                    RequestResult<AgentProfile> profileUpdateResult = JsonConvert.DeserializeObject<RequestResult<AgentProfile>>(result);
                    success = profileUpdateResult.Body;
                    // Carries the caller's password onto the returned body, as getCurrentAgent
                    // does.
                    success.Password = current.Password;

					profile = success;
				}
			}
            catch (Exception e)
            {

            }

            return success;
        }

        /// <summary>
        /// Returns "" on success, the server Message when the reply has no Body, and "server error"
        /// on a failed status or an exception. It also writes the partner fields into the caller's
        /// object before posting.
        /// </summary>
        public async Task<string> registerAgent(AgentProfile current) {
            string success = "";

            string relativeUrl = @"/api/agent";
            string uri = Constants.NetlLawUrl + relativeUrl;
            setHeader(relativeUrl);
            // All three partner fields are looked up by one fixed partner name.
            current.PartnerId = PartnerHelper.Instance.getPartner("World Financial Group");
            current.PartnerCode = PartnerHelper.Instance.getPartnerCode("World Financial Group");
            current.PartnerTypeCode = PartnerHelper.Instance.getPartnerTypeCode("World Financial Group");
			StringContent content = new StringContent(JsonConvert.SerializeObject(current));
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			content.Headers.Add("User-Agent-Platform", "Mobile");

            try
            {
                HttpResponseMessage response = await Client.PostAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    string result = await response.Content.ReadAsStringAsync();

                    RequestResult<AgentProfile> registrationResult = JsonConvert.DeserializeObject<RequestResult<AgentProfile>>(result);
                    AgentProfile profileCreated = registrationResult.Body;
                    // A successful status with a null Body means the server rejected the data. A
                    // SourceField routes the message to the validation pair; its absence routes it
                    // to the general error pair.
                    if (profileCreated == null)
                    {
                        success = registrationResult.Message;

                        //Save message in shared instance if Action is unsuccessfull
                        if (string.IsNullOrEmpty(registrationResult.SourceField))
                        {
                            ErrorMessageHelper.Instance.Error = registrationResult.Message;
                            ErrorMessageHelper.Instance.ObjectType = current.GetType().Name;
                        }
                        else
                        {
                            ErrorMessageHelper.Instance.ValidatonError = registrationResult.Message;
                            ErrorMessageHelper.Instance.ValidatedObject = registrationResult.SourceField;
                        }
                    }
                    else
                    {

                        // The session is built from the request data plus the new Id, not from the
                        // server reply. It is then persisted and followed by the same profile, URL
                        // and vault chain as Login.
                        session = new UserRequest();
                        session.UserName = current.UserName;
                        session.Password = current.Password;
                        session.Id = profileCreated.Id;
                        session.Email = current.Email;
                        LocalSessionProvider.Instance.InsertCurrentUser(session);
                        profile = await getCurrentAgent();
                        await getUrl();
                        await VaultProvider.Instance.startVaultSession(current.UserName);
                    }
                }
                else
                {
                    success = "server error";
                }
            }
            catch (Exception e)
            {
                success = "server error";
            }
            
            return success;
        }

        /// <summary>
        /// Needs profile to be non-null. After a failed getCurrentAgent, profile.Id is null and the
        /// path ends in the slash. The new value is exposed through Url.
        /// </summary>
        public async Task<string> getUrl() {
            string success = string.Empty;

            string relativeUrl = @"/api/agent/UrlGeneration/" + profile.Id;
            string uri = Constants.NetlLawUrl + relativeUrl;
            setHeader(relativeUrl);
            try {
                HttpResponseMessage response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode) {
                    string result = await response.Content.ReadAsStringAsync();
                    RequestResult<string> urlResult = JsonConvert.DeserializeObject<RequestResult<string>>(result);

                    if (!string.IsNullOrEmpty(urlResult.Body))
                    {
                        url = urlResult.Body;
                        // Asks the container's MenuPage to pick up the new URL.
                        Initializer.Instance.Container.Resolve<MenuPage>().setUrl();
                    }
                }
            }
            catch (Exception e) {
                
            }

            return success;
        }

        /// <summary>
        /// Returns the reply Body when it is non-empty. An empty Body records the server Message in
        /// ErrorMessageHelper.Error and returns "". A failed status or an exception returns ""
        /// without recording anything.
        /// </summary>
        public async Task<string> ForgotPassword(string email)
        {
            string success = string.Empty;

            string relativeUrl = @"/api/Agent/Email";
            string uri = Constants.NetlLawUrl + relativeUrl;
            // The JSON is built by hand. JsonConvert.ToString quotes and escapes the email, so
            // quotes or backslashes in it cannot break the document.
            StringContent content = new StringContent("{\"Id\": null, \"UserName\": null,\"Password\": null,\"Email\": " + JsonConvert.ToString(email) + "}");
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			setHeader(relativeUrl);

            try
            {
                HttpResponseMessage response = await Client.PutAsync(uri, content);
                if (response.IsSuccessStatusCode)
                {
                    string result = await response.Content.ReadAsStringAsync();
                    RequestResult<string> emailResult = JsonConvert.DeserializeObject<RequestResult<string>>(result);

                    if (!string.IsNullOrEmpty(emailResult.Body))
                    {
                        success = emailResult.Body;
                    }
                    else
                    {
                        ErrorMessageHelper.Instance.Error = emailResult.Message;
                    }
                }
            }
            catch (Exception e)
            {

            }

            return success;
        }

        /// <summary>
        /// True only when the call succeeds and the reply carries a non-empty Message. The boolean
        /// Body is not read. The code is escaped, and the signed path includes the query string.
        /// </summary>
        public async Task<bool> IsWFGcodeTaken(string zaltanexCode) {
            bool success = false;

            string relativeUrl = @"/api/agent/ZALTANEXCodeExists?zaltanexCode=" + Uri.EscapeDataString(zaltanexCode);
            string uri = Constants.NetlLawUrl + relativeUrl;
            setHeader(relativeUrl);

            try {
                HttpResponseMessage response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string result = await response.Content.ReadAsStringAsync();
                    RequestResult<bool> takenResult = JsonConvert.DeserializeObject<RequestResult<bool>>(result);
                    // Any failed status or exception leaves the result false.
                    if (!string.IsNullOrEmpty(takenResult.Message))
                    {
                        success = true;
                    }
                }
            }
            catch (Exception e) {
                
            }

            return success;
        }

		/// <summary>
		/// Uses the same Message-based rule as IsWFGcodeTaken: a non-empty Message means the
		/// username is taken.
		/// </summary>
		public async Task<bool> IsUsernameTaken(string username)
		{
			bool success = false;

			string relativeUrl = @"/api/agent/UserExists?userName=" + Uri.EscapeDataString(username);
			string uri = Constants.NetlLawUrl + relativeUrl;
			setHeader(relativeUrl);

			try
			{
				HttpResponseMessage response = await Client.GetAsync(uri);
				if (response.IsSuccessStatusCode)
				{
					string result = await response.Content.ReadAsStringAsync();
					RequestResult<bool> takenResult = JsonConvert.DeserializeObject<RequestResult<bool>>(result);
					if (!string.IsNullOrEmpty(takenResult.Message))
					{
						success = true;
					}
				}
			}
			catch (Exception e)
			{

			}

			return success;
		}

        /// <summary>
        /// Clears the URL, the stored local user and the plan list. session, profile and superUser
        /// keep their values until the next Login or registerAgent replaces them.
        /// </summary>
        public void logout() {
            url = string.Empty;
            LocalSessionProvider.Instance.RemoveLocalUser();
            PlanHelper.Instance.clear();
        }

        /// <summary>
        /// Lazy's default mode builds one instance on first access, even when several threads read
        /// Instance at the same time.
        /// </summary>
        private static readonly Lazy<AuthenticationProvider> instance = new Lazy<AuthenticationProvider>(() => new AuthenticationProvider());
    }
}
