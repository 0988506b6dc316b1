/*
 * Contracts for device and tracking features such as contacts, files, clipboard, dialing,
 * analytics and image resizing, plus the path names used for deep links. Shared code can obtain
 * these services through Xamarin.Forms DependencyService, as VaultProvider does for
 * IIPAddressManager.
 */
using LanriZo.Domain;
using LanriZo.Plumbing.DependendyStructs;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace LanriZo.Plumbing.Services
{
    /// <summary>
    /// String constants naming deep link targets. The values differ in case and wording from the
    /// member names, for example productPage is "product-info", so compare against the values.
    /// </summary>
    public static class DeeplinkingPath
    {
        public const string Home = "Home";
        public const string RegistrationPage = "Register";
        public const string productPage = "product-info";
        public const string SendInvitation = "send-invite";
        public const string RegisterClient = "register-client";
        public const string NewsFeed = "Newsfeed";
        public const string settings = "settings";
    }

    public interface ISQLite
    {
        SQLite.SQLiteConnection GetConnection();
    }

    public interface IAnalyticService{

		void ChangeUser(string userID);
        void TrackEvent(string Event);
        void TrackingSales(ClientInfo client, AgentProfile agent ,string planName, string planPrice);
        void SetUserInfo(AgentProfile profile);
		void PushNotifications(bool active);
		void TrackersOn(bool appboy, bool segment);
	}

    public interface IGAService
    {
        void Track_App_Page(string PageNameToTrack);
        void Track_App_Event(string GAEventCategory, string EventToTrack);
        void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException);
    }

    public interface IFileHelper
    {
        void WriteFile(string name, byte[] file);
        Task OpenFile(string name, byte[] file);
        bool Exists(string name);
        string PathToFile(string name);
        void Delete(string name);
        void SearchFile();
        Task<byte[]> GetBinary();
        Task<string> GetName();

        void SetPath(string path);
        bool ExistFileManager();
        void Clear();
    }

    /// <summary>
    /// Its GetIPAddress result is sent as the Address of the vault session user.
    /// </summary>
    public interface IIPAddressManager
    {
        string GetIPAddress();
    }

    public interface IInfoService
    {
        string PackageName { get; }
        string AppVersionName { get; }
        string AppVersionCode { get; }
    }

    public interface ICryptoSha256
    {
        string GetDigitalSignature(string relativeUrl, string dateAsString);
    }

    public interface IClipboardService
    {
        void CopyToClipboard(string text);
    }

    public interface IUserContactsService
	{
		Task<IEnumerable<ContactEmail>> GetAllContacts();
	}

    public interface IImageResizer
    {
        /// <summary>
        /// Takes image bytes and a target width and height as floats, and returns new image bytes.
        /// </summary>
        byte[] ResizeImage(byte[] imageData, float width, float height);
    }

    public interface IDialer
    {
        bool Dial(string number);
    }

    public interface IOpenUrl
    {
        void NavigateTo(String url);
    }

}
