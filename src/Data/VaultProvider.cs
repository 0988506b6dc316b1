/*
 * Talks to the vault service for the profile image, using its own HttpClient and a session token.
 * startVaultSession must run first: it posts the user, keeps the returned token and then loads the
 * image. After that, setHeaders adds the token as UserToken to every later call. SaveImage uploads
 * a new picture and caches it, GetImage downloads it into the same cache, and ProfileImage reads
 * the cache.
 */
using LanriZo.Domain;
using LanriZo.Plumbing;
using LanriZo.Plumbing.Services;
using Newtonsoft.Json;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace LanriZo.Data
{
    public enum Action
    {
        CANCELED,
        LOGGEDIN,
        FALLOW
    }
    public class VaultProvider
    {
		private string session  ;
		private byte[] image;
		// The vault's own client, so its headers never reach the other services' requests.
		private readonly HttpClient client = new HttpClient();
		private static readonly Lazy<VaultProvider> instance = new Lazy<VaultProvider>(() => new VaultProvider());
		public static VaultProvider Instance { get { return instance.Value; } }

        public byte[] ProfileImage { get { return image; } }

        public VaultProvider(){

        }

        public async Task<bool> startVaultSession(string username)
        {
            // The cached image is cleared first, so a failed session leaves ProfileImage null.
            this.image = null;
            var success = true;
            var userData = new VaultUser
            {
                Id = App.AuthProvider.Session.Id,
                UserName = username,
                UserCategory = 2 ,
                Address = DependencyService.Get<IIPAddressManager>().GetIPAddress()
            };

            var content = new StringContent(JsonConvert.SerializeObject(userData));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			// Headers are reset before each call.
			setHeaders();

			// Unlike the request in GetImage, exceptions from this request propagate to the
			// caller.
			var request = await client.PostAsync( Constants.VaultUrl + "/v1/session", content);

            if (request.IsSuccessStatusCode)
            {
                success = true;
				var data = await request.Content.ReadAsStringAsync();
				// The body is parsed as a JSON string, so the token must arrive quoted.
				this.session = JsonConvert.DeserializeObject<string>(data);
                // The image fetch already uses the new token, and its result does not change the
                // returned value.
                await GetImage();
            }

            else {
                success = false;
            }
            return success;
        }

        void setHeaders()
        {
			// Clearing touches only the vault's own client, never the one AuthenticationProvider
			// shares with the other providers.
			client.DefaultRequestHeaders.Clear();
			client.DefaultRequestHeaders.Add("Environment", Constants.Environment);
			client.DefaultRequestHeaders.Add("App-Key", Constants.Vault_key);
			client.DefaultRequestHeaders.Add("Authorization", Constants.Vault_AppSecret);

			// Before a session exists, only the app credentials are sent.
			if (!string.IsNullOrEmpty(session))
            {
				client.DefaultRequestHeaders.Add("UserToken", session);
			}
        }

        /// <summary>
        /// Uploads file as one multipart part named after the profile's NodeId with a .png suffix,
        /// and caches it only on success. Exceptions from the post reach the caller.
        /// </summary>
        public async Task<bool> SaveImage(byte[] file)
        {
            bool success = true;

			setHeaders();
            var userId = AuthenticationProvider.Instance.Profile.NodeId;

			ByteArrayContent fileContent = new ByteArrayContent(file);
			fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment")
			{
				FileName = userId + ".png"
			};

			MultipartFormDataContent form = new MultipartFormDataContent();
			form.Add(fileContent);

			var request = await client.PostAsync(Constants.VaultUrl + "/v1/Document/SaveDocument", form);

            if (request.IsSuccessStatusCode)
            {
                success = true;
                this.image = file;
            }
            else {
                success = false;
            }
            return success;
        }

        public async Task<bool> GetImage()
        {
            // Always returns true, so only the cached image shows whether the download worked. A
            // failed download keeps the previous cache.
            bool success = true;
            var userId = AuthenticationProvider.Instance.Session.NodeId;

            // The JSON body is built by hand with the session's NodeId in both userId and name.
            // For example, NodeId "n1" gives { "userId":"n1" ,"name":"n1" }.
            var value = "{ \"userId\":\"" + userId + "\" ,\"name\":\"" + userId + "\" }";
			var content = new StringContent(value);
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			setHeaders();

            try
            {
                 var request = await client.PostAsync(Constants.VaultUrl + "/v1/Document/GetDocumentStream", content);

                if (request.IsSuccessStatusCode)
                {
                    image = await request.Content.ReadAsByteArrayAsync();
                }
            }
            catch (Exception)
            {
            }

            return success;
        }
    }
}
