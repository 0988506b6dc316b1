/*
 * Sends HTTP requests to the back-end services through the client shared by
 * AuthenticationProvider, and unwraps the RequestResult JSON envelope. Every call first passes its
 * relative path to AuthenticationProvider.Instance.setHeader and then sends to the base URL plus
 * that path, so the path must be built before the header is set. Errors raised while sending or
 * reading the response are caught, and a non-success status or a caught exception leaves the
 * default result of null, false or an empty string. When PostItem, SendFreeTrialInvite or
 * CreatePayment get a response with no body, the server message is recorded in ErrorMessageHelper
 * for the caller to read.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using LanriZo.Plumbing;
using LanriZo.Domain;
using Newtonsoft.Json;
using System.Threading.Tasks;
using System.Net.Http.Headers;

namespace LanriZo.Data
{
   public class NorvetixProvider
    {
        /// <summary>
        /// Created on the first access of Instance, and Lazy's default mode makes that creation
        /// thread-safe. The public constructor still allows other instances.
        /// </summary>
        private static readonly Lazy<NorvetixProvider> instance = new Lazy <NorvetixProvider>(() => new NorvetixProvider());
        public static NorvetixProvider Instance { get { return instance.Value; } }

        public NorvetixProvider(){

        }

        /// <summary>
        /// Builds /api/{api}, or /api/{api}/{item} when item is not empty, and appends it to url.
        /// For example, api "Agent" and item "42" give /api/Agent/42. Returns the envelope's Body
        /// list, or null on a non-success status or a caught exception.
        /// </summary>
        public async Task<IList<T>> GetItems<T>(string url, string api, string item = "") where T: class, new() {
            IList<T> success = null;
			string method = !string.IsNullOrEmpty(item) ? string.Concat("/api/", api, "/",item) : string.Concat("/api/", api);
			var completeUrl = url + method;

			AuthenticationProvider.Instance.setHeader(method);

            try
            {
                var request = await AuthenticationProvider.Instance.CurrentClient.GetAsync( completeUrl);

                if (request.IsSuccessStatusCode)
                {
                    var data = await request.Content.ReadAsStringAsync();
                    // The response is read as a RequestResult wrapper. Only its Body is kept here,
                    // and Message is not read.
                    var result = JsonConvert.DeserializeObject<RequestResult<IList<T>>>(data);
                    success = result.Body;
                }

            }
            catch(Exception)
            {
            }

            return success;
        }

        /// <summary>
        /// Uses the same path rule and failure handling as GetItems, but deserializes Body as a
        /// single T. A null result can mean not found, a failed status or an exception.
        /// </summary>
        public async Task<T> GetItem<T>(string url, string api, string item = "") where T : class, new()
        {
            T success = default(T);
			string method = !string.IsNullOrEmpty(item) ? string.Concat("/api/", api, "/", item) : string.Concat("/api/", api);
            var completeUrl = url + method;

			AuthenticationProvider.Instance.setHeader(method);

            try
            {
                var request = await AuthenticationProvider.Instance.CurrentClient.GetAsync(completeUrl);

                if (request.IsSuccessStatusCode)
                {
                    var data = await request.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<RequestResult<T>>(data);
                    success = result.Body;
                }

            }
            catch (Exception)
            {
               
            }

            return success;
        }

        /// <summary>
        /// Posts item as JSON and puts item.ToString() into the path. With getParam "7" and
        /// ToString() "abc" the path is /api/{api}/abc/7, and without getParam it is
        /// /api/{api}/abc.
        /// </summary>
        public async Task<T> PostItem<T>(T item, string url, string api, string getParam = "") where T:class, new()
        {
			string method = !string.IsNullOrEmpty(getParam) ? string.Concat("/api/", api, "/",item,"/",getParam) : string.Concat("/api/", api, "/",item);

			// When ToString() is empty the item segment is dropped, giving /api/{api}/7 or
			// /api/{api}, so only the body carries the item.
			if (string.IsNullOrEmpty(item.ToString()))
			{
				method = !string.IsNullOrEmpty(getParam) ? string.Concat("/api/", api, "/", getParam) : string.Concat("/api/", api);
			}

			var completeUrl = url + method;
			AuthenticationProvider.Instance.setHeader(method);

            var content = new StringContent(JsonConvert.SerializeObject(item));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
            // Only requests whose api equals Constants.specialHeader get the extra platform header
            // on the content.
            if (api == Constants.specialHeader)
            {
                content.Headers.Add("User-Agent-Platform", "Mobile");
            }

            T success = default(T);

            try
            {
                var request = await AuthenticationProvider.Instance.CurrentClient.PostAsync(completeUrl, content);

                if (request.IsSuccessStatusCode)
                {
                    var data = await request.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<RequestResult<T>>(data);
                    // T is a class, so this is a null test. A present Body is the result.
                    // Otherwise the call still returns null, and the reason goes to
                    // ErrorMessageHelper.
                    if (result.Body != default(T))
                    {
                        success = result.Body;
                    }
                    else
                    {
                        // An empty SourceField marks a general error, which is stored with the
                        // posted type's name. A named field marks a validation error for that
                        // field.
                        if (string.IsNullOrEmpty(result.SourceField))
                        {
                            ErrorMessageHelper.Instance.Error = result.Message;
                            ErrorMessageHelper.Instance.ObjectType = item.GetType().Name;

                        }
                        else {
                            // validations
                            ErrorMessageHelper.Instance.ValidatonError = result.Message;
                            ErrorMessageHelper.Instance.ValidatedObject = result.SourceField;

                        }
       

                    }
                }
            }
            catch (Exception)
            {
                
            }

            return success;
        }

		/// <summary>
		/// Builds the same path as PostItem but always keeps the item segment, even when its
		/// ToString() is empty, and sends the JSON body by PUT. Returns Body, or null on failure,
		/// and does not touch ErrorMessageHelper.
		/// </summary>
		public async Task<T> PutItem<T>(T item, string url, string api, string getParam = "") where T : class, new()
		{
			string method = !string.IsNullOrEmpty(getParam) ? string.Concat("/api/", api, "/", item, "/", getParam) : string.Concat("/api/", api, "/", item);

			var completeUrl = url + method;
			AuthenticationProvider.Instance.setHeader(method);

			var content = new StringContent(JsonConvert.SerializeObject(item));

			T success = default(T);
			try
			{
				var request = await AuthenticationProvider.Instance.CurrentClient.PutAsync(completeUrl, content);

				if (request.IsSuccessStatusCode)
				{
					var data = await request.Content.ReadAsStringAsync();
					var result = JsonConvert.DeserializeObject<RequestResult<T>>(data);
					success = result.Body;				  
				}
			}
			catch (Exception)
			{

			}

			return success;
		}

        /// <summary>
        /// Posts a one-element JSON array holding mail to the Agent service, with the current
        /// profile's Id as the last path segment. Success needs Body to equal "ok" in any letter
        /// case, so "OK" also counts. Any other body, a failed status or an exception gives false.
        /// </summary>
        public async Task<bool> SendInvite(string mail)
        {
            bool success = false;
			string method = string.Concat("/api/Agent/InvitationEmail/", AuthenticationProvider.Instance.Profile.Id);
            var completeUrl = Constants.getUrl(ConstantType.Agent)  + method;

			AuthenticationProvider.Instance.setHeader(method);

            var content = new StringContent(JsonConvert.SerializeObject(new[]{mail}));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
          
            try
            {
                var request = await AuthenticationProvider.Instance.CurrentClient.PostAsync(completeUrl, content);

                if (request.IsSuccessStatusCode)
                {
                    var data = await request.Content.ReadAsStringAsync();
                    var result = JsonConvert.DeserializeObject<RequestResult<string>>(data);
                    if (!string.IsNullOrEmpty(result.Body) && result.Body.ToLower() == "ok")
                    {
                        success = true;
                    }else
                        success = false;
                }
            }
            catch (Exception)
            {
                success = false;
            }


            return success;
        }


        /// <summary>
        /// Posts item to the Client service's paylater path. Any non-null Body counts as success
        /// and records the InviteClient analytics event. A null Body stores the server message in
        /// ErrorMessageHelper.Error and returns false.
        /// </summary>
        public async Task<bool> SendFreeTrialInvite(ContactInviteData item)
		{
			bool success = false;
			string method = "/api/ClientRegistration/paylater";
			var completeUrl = Constants.getUrl(ConstantType.Client) + method;
			AuthenticationProvider.Instance.setHeader(method);

			var content = new StringContent(JsonConvert.SerializeObject(item));
			content.Headers.ContentType = new MediaTypeHeaderValue("application/json");

			try
			{
				var request = await AuthenticationProvider.Instance.CurrentClient.PostAsync(completeUrl, content);

				if (request.IsSuccessStatusCode)
				{
					var data = await request.Content.ReadAsStringAsync();
					var result = JsonConvert.DeserializeObject<RequestResult<ContactInviteData>>(data);
							
					if (result.Body != null )
					{
						AnalyticTracker.TrackEvent(Plumbing.DependendyStructs.AnalyticEvents.InviteClient);
                        success = true;
					 
					}
                    else
                    {
                        ErrorMessageHelper.Instance.Error = result.Message;
                        success = false;
                    }
                    
				}
			}
			catch (Exception)
			{
				success = false;
			}


			return success;
		}

        /// <summary>
        /// Posts the payment to Constants.PaymentsUrl rather than to a section URL from getUrl, and
        /// always adds the platform header. On success it returns the Body string and tracks
        /// TransactionApproved. A null Body records the message and type name and tracks
        /// TransactionDeclined. A failed status or exception returns the empty string and tracks no
        /// event.
        /// </summary>
        public async Task<string> CreatePayment(PaymentRequest item)
        {
            string success = string.Empty;
			string method = "/api/Payment";
			var completeUrl = Constants.PaymentsUrl + method;

			AuthenticationProvider.Instance.setHeader(method);
            var content = new StringContent(JsonConvert.SerializeObject(item));
            content.Headers.ContentType = new MediaTypeHeaderValue("application/json");
			content.Headers.Add("User-Agent-Platform", "Mobile");

            try
            {
                var request = await AuthenticationProvider.Instance.CurrentClient.PostAsync(completeUrl, content);
                if(request.IsSuccessStatusCode)
                {
						var data = await request.Content.ReadAsStringAsync();
						var result = JsonConvert.DeserializeObject<RequestResult<string>>(data);
						if(result.Body != null)
						{
							success = result.Body;

							AnalyticTracker.TrackEvent(Plumbing.DependendyStructs.AnalyticEvents.TransactionApproved);

						}
						else
						{												
							ErrorMessageHelper.Instance.Error = result.Message;
							ErrorMessageHelper.Instance.ObjectType = item.GetType().Name;
							AnalyticTracker.TrackEvent(Plumbing.DependendyStructs.AnalyticEvents.TransactionDeclined);

						}

                }
            }
            catch (Exception)
            {
            }
            return success;
        }
    }
}
