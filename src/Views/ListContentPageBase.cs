using Xamarin.Forms;
using System;
using System.Threading.Tasks;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;

namespace LanriZo.Views
{
    /// <summary>
    /// Base page of a list step: sets the binding context passed in and keeps the page that shows
    /// the chosen item.
    /// </summary>
    public class ListContentPageBase : ContentPage
    {
        readonly Page nextPage;

        public ListContentPageBase(Object bindingContext, Page nextPage)
        {
            BindingContext = bindingContext;
            this.nextPage = nextPage;
        }

        /// <summary>
        /// Reloads a refreshable view model each time the page shows.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            (BindingContext as IRefreashable)?.Refresh();
        }

        protected async Task goToList(IPaymentTermsViewModel item)
        {
            await goTo(item);
        }

        protected async Task goToDetail(PaymentInfoViewModel item)
        {
            await goTo(item);
        }

        async Task goTo(object item)
        {
            nextPage.BindingContext = item;
            await Navigation.PushAsync(nextPage);
        }
    }
}
