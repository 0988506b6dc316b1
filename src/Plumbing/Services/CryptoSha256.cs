using System;
using System.Security.Cryptography;
using System.Text;
using LanriZo.Plumbing.Services;

[assembly: Xamarin.Forms.Dependency(typeof(CryptoSha256))]

namespace LanriZo.Plumbing.Services
{
    /// <summary>
    /// Request signature: HMAC-SHA256 of the relative URL and the date, keyed with the app's
    /// secret, in Base64.
    /// </summary>
    public class CryptoSha256 : ICryptoSha256
    {
        public string GetDigitalSignature(string relativeUrl, string dateAsString)
        {
            using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(Constants.NorveTixValue)))
            {
                return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(relativeUrl + dateAsString)));
            }
        }
    }
}
