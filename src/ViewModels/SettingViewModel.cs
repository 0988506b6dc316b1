/*
 * Backs the agent settings and registration screens with a flat copy of the signed-in agent's
 * profile, plus a profile picture held as bytes. getValues and the update path copy model data in
 * through CopyModelToViewModel. Because the properties are plain auto-properties, Refresh then
 * raises PropertyChanged for every non-command property by reflection. Registration uses
 * validateField, AccountInfoValidation and ZALTANEXCodeValidation to find the first bad field
 * before CreateAgent sends the data; the last two also write messages into the shared
 * ErrorMessageHelper. The picture travels separately through VaultProvider, after the profile call
 * succeeds.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using System.Text.RegularExpressions;
using LanriZo.Data;
using LanriZo.Domain;
using Xamarin.Forms;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Plugin.Permissions.Abstractions;
using Plugin.Permissions;
using LanriZo.ViewModels.Contracts;
using LanriZo.Plumbing.Translation;
using LanriZo.Plumbing;

namespace LanriZo.ViewModels
{
    public class SettingViewModel :ViewModelBase , ISettingViewModel, IRefreashable
    {
       
        public string Id { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Email { get; set; }

        public string UserName { get; set; }

        public string SecurityUserId { get; set; }

        public string Phone { get; set; }

        public string PartnerName { get; set; }

        public string AgentPartnerId { get; set; }

        public string SmdEmail { get; set; }

        public DateTime CreatedDateTime { get; set; }

        public bool Active { get; set; }

        public string PromoCode { get; set; }

        public DateTime RegisteredOn { get; set; }

        public string PartnerPromoCode { get; set; }

        public string PartnerCode { get; set; }

        public string PartnerTypeCode { get; set; }

        public string PartnerId { get; set; }

        public string Password { get; set; }

        public string NodeId { get; set; }

        public string SecurityIdentityId { get; set; }

        public string ZALTANEXCode { get; set; }

        public string Website { get; set; }

        public string ShortenedUrl { get; set; }

        public string CompanyCity { get; set; }

        public string CompanyName { get; set; }

        public string companyState { get; set; }

        

        public byte[] profile { get; set; }


        /// <summary>
        /// Reads and writes the global AuthenticationProvider flag, which Constants uses to pick
        /// the Vault key, secret and host, so toggling it here redirects later Vault calls.
        /// </summary>
        public bool isDev
        {
            get
            {
                return AuthenticationProvider.Instance.isDev;
            }
            set
            {
                AuthenticationProvider.Instance.isDev = value;
            }
        }

        public bool Notification { get; set; } = true;

        /// <summary>
        /// show starts as true with button text SHOW, and the toggle keeps the two paired: true
        /// with SHOW, false with HIDE.
        /// </summary>
        public bool show { get; set; } = true;

        public string ShowButtonText { get; set; } = "SHOW";


        public SettingViewModel()
        {}
        /// <summary>
        /// Loads the current profile and the cached Vault image, then notifies the view of every
        /// property at once.
        /// </summary>
        public void getValues()
        {
            this.CopyModelToViewModel(App.AuthProvider.Profile);
            profile = VaultProvider.Instance.ProfileImage;
            Refresh();

        }



        private ICommand showPasswordCommand;
        public ICommand ShowPasswordCommand
        {
            get
            {
                return showPasswordCommand ??
                       new Command(
                               async () => await ExecuteshowPasswordCommand());
            }
        }
        private ICommand pictureCommand;

        public ICommand PictureCommand
        {
            get
            {
                return pictureCommand ??
                       new Command(
                               async () => await ExecutePictureCommand());
            }
        }

        /// <summary>
        /// Both notifications are raised by hand because show and ShowButtonText do not notify on
        /// their own.
        /// </summary>
        private async Task ExecuteshowPasswordCommand()
        {

            show = !show;

            if (show)
            {
                ShowButtonText = "SHOW";
            }
            else
            {
                ShowButtonText = "HIDE";

            }

            OnPropertyChanged("ShowButtonText");
            OnPropertyChanged("show");
        }

        /// <summary>
        /// Sends the edited profile and reports the Notification setting to analytics before
        /// checking the result, so the preference is reported even when the update fails. On
        /// success the server's profile is copied back and, if a picture is held, it is saved to
        /// Vault. The method returns the image save result, true when there is no picture, and
        /// false when the server returns no profile.
        /// </summary>
        public async Task<bool> ExecuteUpdateAgentCommand()
        {

            
            AgentProfile Profile = await App.AuthProvider.UpdateAgentProfile(this.ViewModelToModel());

            AnalyticTracker.PushNotifications(Notification);

            if (Profile != null)
            {
                this.CopyModelToViewModel(Profile);
                
                var imageSaved = true;
                if (profile != null)
                {
                     imageSaved = await VaultProvider.Instance.SaveImage(profile);
                }
                 

                Refresh();

                return imageSaved;
            }
            else
            {
                return false;
            }
        }

        
	    private async Task ExecutePictureCommand()
        {
            await CrossMedia.Current.Initialize();
            // Checks photo access first. When access is not granted, an explanation alert may be
            // shown before the request, and the status returned by the request decides whether
            // picking goes ahead.
            var status = await CrossPermissions.Current.CheckPermissionStatusAsync(Permission.Photos);
            if (status != PermissionStatus.Granted)
            {
                if (await CrossPermissions.Current.ShouldShowRequestPermissionRationaleAsync(Permission.Photos))
                {
                    await DisplayAlert("Need Access to photos", "Photos", "Ok");
                }

                var results = await CrossPermissions.Current.RequestPermissionsAsync(Permission.Photos);
                status = results[Permission.Photos];
            }

            if (status == PermissionStatus.Granted)
            {
                // Any exception while picking or copying is caught and ignored, so a failed pick
                // leaves the previous picture in place.
                try
                {
                    if (!CrossMedia.Current.IsPickPhotoSupported)
                    {
                        return;
                    }
                    // Requests a compressed, reduced picture (quality 30, custom size 20), since
                    // the whole file is then held as a byte array.
                    var file = await CrossMedia.Current.PickPhotoAsync(new PickMediaOptions
                    {
                        CompressionQuality = 30,
                        CustomPhotoSize = 20,


                    });

                    // A null file means the user backed out of the picker, and profile is left
                    // unchanged.
                    if (file == null)

                        return;
                    // Copies the picked stream into memory, stores the bytes in profile and
                    // notifies the image binding. Nothing is uploaded until the profile is saved
                    // or created.
                    using (Stream stream = file.GetStream())
                    using (MemoryStream memStream = new MemoryStream())
                    {
                        stream.CopyTo(memStream);
                        profile = memStream.ToArray();
                        OnPropertyChanged("profile");

                    }

                }
                catch (Exception)
                {
                }
            }
        }

        private Task DisplayAlert(string title, string message, string cancel)
        {
            return Application.Current.MainPage.DisplayAlert(title, message, cancel);
        }


        /// <summary>
        /// Uses reflection to raise PropertyChanged for each property of the runtime type,
        /// including inherited ones such as Navigation, skipping only those typed ICommand.
        /// </summary>
        public void Refresh()
        {

            foreach (var p in this.GetType().GetRuntimeProperties())
            {
                if (p.PropertyType != typeof(ICommand))
                    OnPropertyChanged(p.Name);
            }

        }

        /// <summary>
        /// Clears earlier validation messages, uses Email as UserName and strips dashes from Phone,
        /// so 12-34 becomes 1234; Phone must be non-null here, which validateField checks. A null
        /// or empty string from registerAgent means success, after which the picture, if any, is
        /// saved to Vault and read back. Any other string is returned for the caller to show.
        /// </summary>
        public async Task<string> CreateAgent()
        {
            ErrorMessageHelper.Instance.clear();
            UserName = Email;
            Phone = Phone.Contains("-") ? Phone.Replace("-", "") : Phone ;
            var Creation = await App.AuthProvider.registerAgent(this.ViewModelToModel());
            if (string.IsNullOrEmpty(Creation) && profile != null)
            {
                await VaultProvider.Instance.SaveImage(profile);
                await VaultProvider.Instance.GetImage();
            }
            return Creation;

        }

        public void setState(string state)
        {
            companyState = state;
        }

        /// <summary>
        /// Returns the key of the first empty or invalid field in the order first name, last name,
        /// phone, email, password, code, or an empty string when all pass. fieldType is always txt,
        /// and message is filled only for the password rules.
        /// </summary>
        public string validateField(out string fieldType, out string message)
        {
            var result = "";
            fieldType = "txt";
            message = "";
            if (string.IsNullOrEmpty(FirstName))
            { result = "Name"; return result; }
            if (string.IsNullOrEmpty(LastName))
            { result = "LastName"; return result; }
            if (string.IsNullOrEmpty(Phone))
            { result = "Phone"; return result; }
            if (string.IsNullOrEmpty(Email))
            { result = "Email"; return result; }
            if (string.IsNullOrEmpty(Password))
            { result = "Password"; return result; }
            else
            {
                // Password rules run in this order: length 8 to 50, then a digit, a lower-case and
                // an upper-case ASCII letter. For example, abcdefgh fails the digit rule, abcdefg1
                // fails the upper-case rule, and Abcdefg1 passes.
                if (Password.Length < 8 || Password.Length > 50)
                {
                    message = "Password must be between 8 to 50 characters in length";
                    result = "Password"; return result;
                }
                if (!Regex.IsMatch(Password ?? "", @"^(?=.*\d).+$"))
                {
                    message = "Password must contain at least one numeric (0-9) character";
                    result = "Password"; return result;
                }
                if (!Regex.IsMatch(Password ?? "", @"^(?=.*[a-z]).+$"))
                {
                    message = "Password must contain at least one lower case character";
                    result = "Password"; return result;
                }
                if (!Regex.IsMatch(Password ?? "", @"^(?=.*[A-Z]).+$"))
                {
                    message = "Password must contain at least one upper case character";
                    result = "Password"; return result;
                }
            }
            
            if (string.IsNullOrEmpty(ZALTANEXCode))
            { result = "ZALTANEXCode"; return result; }


            return result;

        }

        /// <summary>
        /// Checks the account step. An empty Email returns User with no message; otherwise the
        /// server is asked whether the name is taken. The same password rules as validateField
        /// follow, with messages written to ErrorMessageHelper. Unlike validateField, success is
        /// signalled by null rather than an empty string.
        /// </summary>
        public async Task<string> AccountInfoValidation()
        {
            
            
            ErrorMessageHelper.Instance.clear();
            if (String.IsNullOrEmpty(Email))
            {
                return "User";
            }
            else
            {
                var userisTaken = await App.AuthProvider.IsUsernameTaken(Email);
                    if(userisTaken)
                    {
                        ErrorMessageHelper.Instance.ValidatonError = "Username is invalid or already exists";
                        ErrorMessageHelper.Instance.ValidatedObject = "txt";

                        return "User";
                    }
            }

            if (string.IsNullOrEmpty(Password))
            { return "Password" ; }
            else
            {
                if (Password.Length < 8 || Password.Length > 50)
                {
                    ErrorMessageHelper.Instance.ValidatonError = "Password must be between 8 to 50 characters in length";
                    ErrorMessageHelper.Instance.ValidatedObject = "txt";
                    return "Password";
                }
                if (!Regex.IsMatch(Password ?? "", @"^(?=.*\d).+$"))
                {
                    ErrorMessageHelper.Instance.ValidatonError = "Must contain at least one numeric (0-9) character";
                    ErrorMessageHelper.Instance.ValidatedObject = "txt";
                    return "Password";
                }
                if (!Regex.IsMatch(Password ?? "", @"^(?=.*[a-z]).+$"))
                {
                    ErrorMessageHelper.Instance.ValidatonError = "Must contain at least one lower case character";
                    ErrorMessageHelper.Instance.ValidatedObject = "txt";
                    return "Password";
                }
                if (!Regex.IsMatch(Password ?? "", @"^(?=.*[A-Z]).+$"))
                {
                    ErrorMessageHelper.Instance.ValidatonError = "Must contain at least one upper case character";
                    ErrorMessageHelper.Instance.ValidatedObject = "txt";
                    return "Password";
                }
            }

            return null;

        }

        /// <summary>
        /// An empty code returns "ZALTANEX" without a message. Otherwise the server is asked
        /// whether the code is taken, and null means it is available.
        /// </summary>
        public async Task<string> ZALTANEXCodeValidation()
        {
            // Clearing first means an empty code returns without a stale message from an earlier
            // check.
            ErrorMessageHelper.Instance.clear();
            if (string.IsNullOrEmpty(ZALTANEXCode))
            { return "ZALTANEX"; }
            
                var codeIsTaken = await App.AuthProvider.IsWFGcodeTaken(ZALTANEXCode);
                if (codeIsTaken)
                {
                    ErrorMessageHelper.Instance.ValidatonError = "ZALTANEX Code exists";
                    ErrorMessageHelper.Instance.ValidatedObject = "txt";                 
                 
                    return "ZALTANEX";
                }

            return null;

        }
    }

}
