/*
 * Runs the browser side of an OAuth 2.0 authorization-code login. genLoginUrl builds the authorize
 * address from the configured properties. ProccessAction inspects each redirect URL the browser
 * reaches. When the URL carries a code, GetProfile exchanges it at tockenUrl through
 * AuthenticationProvider's shared HttpClient. All the string properties must be set before use,
 * because Uri.EscapeDataString throws on null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace LanriZo.Data
{
    public class ExternalLoginHelper
    {
        public string  loginUrl { get; set; }
        public string redirectUrl { get; set; }
        public string tockenUrl { get; set; }
        public string clientId { get; set; }
        public string clientSecret { get; set; }
        public string state { get; set; }
        public string scope { get; set; }


        public ExternalLoginHelper() { }

        /// <summary>
        /// Each value is percent-escaped so spaces or ampersands in the scope or state cannot split
        /// the query.
        /// </summary>
        public string genLoginUrl()
        {
            return loginUrl +
                "?response_type=code" +
                "&client_id=" + Uri.EscapeDataString(clientId) +
                "&redirect_uri=" + Uri.EscapeDataString(redirectUrl) +
                "&state=" + Uri.EscapeDataString(state) +
                "&scope=" + Uri.EscapeDataString(scope);
        }

        public async Task<Action> ProccessAction(string url)
        {

            // A URL holding a code is checked first, ahead of the cancel check. Otherwise
            // "cancelled" or "access_denied" gives CANCELED, and anything else gives FALLOW.
            if (url.Contains("code="))
            {
                // The URL is split only on "&", so the first parameter stays joined to the path.
                var result = url.Split('&').ToList();
                var code = "";
                foreach (var s in result)
                {
                    if (s.Contains("code="))
                    {
                        code = s;
                        break;
                    }
                }
                // Takes the text after "code=". For example, "x?code=abc&state=s" gives the
                // segment "x?code=abc", which splits into "x?" and "abc", so result[1] is "abc".
                result = code.Split(new string[] { "code=" }, StringSplitOptions.None).ToList();
                // Logged in only when the code was exchanged for a token.
                if (string.IsNullOrEmpty(await this.GetProfile(result[1])))
                {
                    return Action.CANCELED;
                }
                return Action.LOGGEDIN;
            }

            if (url.Contains("cancelled") || url.Contains("access_denied"))
            {
                return Action.CANCELED;
            }

            return Action.FALLOW;

        }

        public async Task<string>  GetProfile(string code)
        {
            try
            {
                var values = new List<KeyValuePair<string, string>>();
                values.Add(new KeyValuePair<string, string>("grant_type", "authorization_code"));
                values.Add(new KeyValuePair<string, string>("code", code));
                values.Add(new KeyValuePair<string, string>("redirect_uri", redirectUrl));
                values.Add(new KeyValuePair<string, string>("client_id", clientId));
                values.Add(new KeyValuePair<string, string>("client_secret", clientSecret));

                var content = new FormUrlEncodedContent(values);

                // Removes the signed Authorization and Accept headers that setHeader left on the
                // shared client, so they are not sent to the token endpoint. The next signed call
                // sets them again.
                if (AuthenticationProvider.Instance.CurrentClient.DefaultRequestHeaders.ToList().Count > 0)
                {
                    AuthenticationProvider.Instance.CurrentClient.DefaultRequestHeaders.Clear();
                }

                var response = await AuthenticationProvider.Instance.CurrentClient.PostAsync(tockenUrl, content);

                // Returns the raw token response body. A failed status or an exception returns "",
                // which ProccessAction treats as canceled.
                if (response.IsSuccessStatusCode)
                {
                    return await response.Content.ReadAsStringAsync();

                }
            }
            catch (Exception e)
            {

            }

            return "";
        }
    }

}
