/*
 * Lists the device contacts' emails for sending invites, loading them from IUserContactsService
 * and narrowing them by an email fragment.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using LanriZo.Plumbing;
using LanriZo.Plumbing.DependendyStructs;
using LanriZo.Plumbing.Services;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;
using Xamarin.Forms;

namespace LanriZo.ViewModels
{
    public class SendInviteViewModel :ViewModelListBase<ContactEmail>, IRefreashable
    {



        public SendInviteViewModel()
        {
         
        }

        /// <summary>
        /// Notifies twice: first so the view shows isLoading before the contact fetch awaits, then
        /// again with the new list and the flag cleared.
        /// </summary>
        public async override void Refresh()
        {
            isLoading = true;
            base.Refresh();

            var contacts = await DependencyService.Get<IUserContactsService>().GetAllContacts();
            Elements = new ObservableCollection<ContactEmail>(contacts);
            isLoading = false;

            base.Refresh();

        }



        /// <summary>
        /// Fetches the full contact list again on every call. Non-empty text keeps the contacts
        /// whose Email contains it, case-sensitively, sorted by Email; null or empty text restores
        /// the full list in service order.
        /// </summary>
        public async void filter(string mail)
        {
            if (!String.IsNullOrEmpty(mail))
            {
                var contacts = await DependencyService.Get<IUserContactsService>().GetAllContacts();
                Elements = new ObservableCollection<ContactEmail>(contacts.Where(e=> e.Email.Contains(mail)).OrderBy(e=>e.Email));
                base.Refresh();

            }
            else
            {
                var contacts = await DependencyService.Get<IUserContactsService>().GetAllContacts();
                Elements = new ObservableCollection<ContactEmail>(contacts);
                base.Refresh();

            }


        }


    }
}
