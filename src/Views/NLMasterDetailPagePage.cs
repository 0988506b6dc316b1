/*
 * A master-detail shell that fills its Detail pane either with per-type cached navigation stacks
 * or with fresh stacks, driven by menu taps and deep-link messages. Pages resolved from the
 * container are kept in a dictionary, each with its NavigationPage, so returning to a section
 * reuses the same stack. At startup the stored user's credentials are replayed to the auth
 * provider: with no user or a failed login the start-screen stack is shown and the swipe gesture
 * is turned off, while success sets the started flag. Links that arrive before that flag is set
 * are held and replayed once afterwards. Logout pops every cached stack to its root, clears the
 * session and reruns the login check.
 */
using Plugin.Permissions.Abstractions;
using Plugin.Media.Abstractions;

using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using LanriZo.Data;
using LanriZo.Plumbing;
using LanriZo.Domain;
using LanriZo.ViewModels;
using LanriZo.Plumbing.Services;
using LanriZo.Plumbing.DependendyStructs;
using LanriZo.ViewModels.Contracts;
using LanriZo.Views.Controls;
using System.Runtime.CompilerServices;


namespace LanriZo.Views
{
    public class NLMasterDetailPagePage : MasterDetailPage
    {

        /// <summary>
        /// Keyed by page type: Item1 is the resolved page and Item2 is its NavigationPage wrapper.
        /// Entries are never removed, so each type is resolved once for the life of this page.
        /// </summary>
        IDictionary<Type, Tuple<Page, NavigationPage>> pages;
        ICollection<NLMenuItem> MenuItems;
        NLMenuItem Home;
        /// <summary>
        /// started turns true once login succeeds; linkPending marks that a link message arrived and
        /// should be replayed after login.
        /// </summary>
        bool started, linkPending;
           /// <summary>
           /// The single start-screen stack shown whenever no login holds. It is popped to its root
           /// before each reuse, so it always opens on its first page.
           /// </summary>
           NavigationPage BaseInitPage;
        /// <summary>
        /// Only the latest pending link is kept. A second link received before login overwrites the
        /// first.
        /// </summary>
        string currentMessage;
        public NLMasterDetailPagePage(MenuPage menuPage, ICollection<NLMenuItem> menuItems)
        {
            InitializeComponents(menuPage, menuItems);
        }

        void InitializeComponents(MenuPage menuPage, ICollection<NLMenuItem> menuItems)
        {
            pages = new Dictionary<Type, Tuple<Page, NavigationPage>>();
            Master = menuPage;
            BaseInitPage = new NavigationPage(Plumbing.Initializer.Instance.Container.Resolve<InitPage>());
            MenuItems = menuItems;
            // Home is the first menu item, or null for an empty collection. In that case
            // NavigateTo returns null.
            Home = menuItems.FirstOrDefault();
            // With a stored user the cached home stack is shown at once, before the login check
            // below has finished.
            if (LocalSessionProvider.Instance.getLocalUser() != null)
            {
                Detail = NavigateTo(Home);
            }

            // Not awaited, so the constructor goes on to subscribe and hook the menu while login
            // runs. A link that arrives meanwhile finds started false and is held.
            ShowLoginDialog();
            SubscribeToMessages();




            // Titles are matched as exact strings, and the order matters: the special titles come
            // first, then the web-view flag, then plain navigation. Each branch clears
            // SelectedItem so the same row can be tapped again.
            menuPage.MenuItemsListView.ItemSelected += (sender, args) =>
            {
                // Clearing SelectedItem in the branches below raises ItemSelected again with null,
                // and that call ends here.
                if (args.SelectedItem == null)
                {

                    return;
                }
                NLMenuItem menu = args.SelectedItem as NLMenuItem;


                if (menu.Title == "LOG OUT")
                {

                    IsPresented = false;
                    menuPage.MenuItemsListView.SelectedItem = null;
                    // The logout task is not awaited. The handler returns while logout is still
                    // popping stacks.
                    logout();

                    return;
                }
                if (menu.Title == "PRODUCT INFORMATION")
                {
                    NavProducts();

                    menuPage.MenuItemsListView.SelectedItem = null;
                    IsPresented = false;
                    return;

                }

                if (menu.Title == "SEND INVITATION")
                {
                    NavInvite();
                    menuPage.MenuItemsListView.SelectedItem = null;
                    IsPresented = false;
                    return;

                }
                if (menu.Title == "REGISTER A CLIENT")
                {
                    NavRegistration();

                    menuPage.MenuItemsListView.SelectedItem = null;
                    IsPresented = false;
                    return;

                }
                if (menu.Title == "WATCH VIDEO")
                {

                    // NavigateTo(Home) returns the cached home stack, so this reference check is
                    // true only when that exact stack is showing. Otherwise the play state is set
                    // first, so the HomePage that GoHome creates can see it.
                    if (Detail == NavigateTo(Home))
                    {
                        HomePage.playVideo();

                    }
                    else
                    {
                        HomePage.currentVideoState = VideoState.PLAY;
                        GoHome();
                    }
                    menuPage.MenuItemsListView.SelectedItem = null;
                    IsPresented = false;
                    return;
                }


                // Web-view items get a new WebViewPage each time instead of a cached stack.
                if (menu.iSWebview)
                {

                    NavigateToWebView(menu);
                    menuPage.MenuItemsListView.SelectedItem = null;
                    IsPresented = false;
                    return;
                }
                if (menu.Title != "HOME")
                {
                    // Reuses the item's cached stack and pops it to its root without animation, so
                    // a section always reopens on its first page.
                    Detail = NavigateTo(menu);

                    Detail.Navigation.PopToRootAsync(false);
                    menuPage.MenuItemsListView.SelectedItem = null;
                    IsPresented = false;
                }
                else
                {
                    // HOME builds a fresh stack rather than using the cached Home entry.
                    Detail = new NavigationPage(new HomePage());
                    menuPage.MenuItemsListView.SelectedItem = null;
                    IsPresented = false;
                }
            };
        }

        async System.Threading.Tasks.Task ShowLoginDialog()
        {

            var oldCreds = LocalSessionProvider.Instance.getLocalUser();
            if (oldCreds == null)
            {
                await BaseInitPage.PopToRootAsync();
                Detail = BaseInitPage;
                IsGestureEnabled = false;
                return;
            }
            // A failed replay of the stored credentials clears the session through logout before
            // the start screen is shown.
            if (!await App.AuthProvider.Login(oldCreds.UserName, oldCreds.Password))
            {
                App.AuthProvider.logout();
                await BaseInitPage.PopToRootAsync();
                Detail = BaseInitPage;
                IsPresented = false;
                IsGestureEnabled = false;
                return;
            }
            else
            {
                // Because started is set before the replay, links received from here on navigate
                // directly instead of being held.
                started = true;
                IsPresented = false;
                IsGestureEnabled = true;
                if (linkPending)
                {
                    linkPending = false;
                    NavigateUrlControl(currentMessage);
                }

            }


        }

        NavigationPage NavigateTo(NLMenuItem menuItem)
        {
            if (menuItem == null)
                return null;

            return GetNavigationPage(menuItem.PageType);
        }

        /// <summary>
        /// Entries made here get grey bar text. Entries first made by GetPage do not, and whichever
        /// method runs first for a type decides this.
        /// </summary>
        NavigationPage GetNavigationPage(Type type)
        {
            if (!pages.ContainsKey(type))
            {
                Page p = Plumbing.Initializer.Instance.Container.Resolve(type) as Page;
                pages.Add(type, new Tuple<Page, NavigationPage>(p, new NavigationPage(p) { BarTextColor = Color.FromHex("#4a4a4a") }));
            }
            return pages[type].Item2;
        }

        /// <summary>
        /// Shares the same cache as GetNavigationPage, so the page returned here is the same
        /// instance that its cached stack later shows.
        /// </summary>
        public T GetPage<T>() where T : class
        {
            Type type = typeof(T);
            if (!pages.ContainsKey(type))
            {
                Page p = Plumbing.Initializer.Instance.Container.Resolve(type) as Page;
                pages.Add(type, new Tuple<Page, NavigationPage>(p, new NavigationPage(p)));
            }
            return pages[type].Item1 as T;
        }


        /// <summary>
        /// Pops one page from whichever stack is in Detail. The pop is not awaited.
        /// </summary>
        public void GoBack(bool animation = true)
        {
            Detail.Navigation.PopAsync(animation);
        }
        /// <summary>
        /// Marks the session as started and re-enables the swipe gesture, which the Nav methods and
        /// the login check turn off.
        /// </summary>
        public void GoHome()
        {

            started = true;
            IsGestureEnabled = true;
            Detail = new NavigationPage(new HomePage());
        }

        /// <summary>
        /// Like NavProducts and NavInvite, this turns off the gesture, puts a fresh home stack in
        /// Detail and pushes the target on top of it, so going back lands on home.
        /// </summary>
        public async void NavRegistration()
        {
            IsGestureEnabled = false;

            Detail = new NavigationPage(new HomePage());

            var model = Plumbing.Initializer.Instance.Container.Resolve<IContactViewModel>();
            model.Clear();
            var registerPage = new ContactAddPage(model);

            AnalyticTracker.TrackEvent(AnalyticEvents.RegisterClient);

            // The static header image is set before the push so the register page shows a back
            // arrow instead of the menu icon.
            ContactAddPage.CurrentHeader.MenuImage = "backarrowIcon.png";
            await Detail.Navigation.PushAsync(registerPage, false);

        }


        public async void NavProducts()
        {
            IsGestureEnabled = false;
            Detail = new NavigationPage(new HomePage());
            // With exactly one plan, its benefits open modally. With zero or several plans, the
            // overview is pushed instead.
            if (PlanHelper.Instance.PlanList.Count == 1)
            {
                await Detail.Navigation.PushModalAsync(new BenefitsPage(PlanHelper.Instance.PlanList.FirstOrDefault()));
            }
            else
            {
                var PlanOverview = new PlanOverviewPage(Plumbing.Initializer.Instance.Container.Resolve<IPlansViewModel>());

                await Detail.Navigation.PushAsync(PlanOverview, false);

            }
        }



        public async void NavInvite()
        {
            IsGestureEnabled = false;
            Detail = new NavigationPage(new HomePage());

            var page = new SendInvitationPage();
            await Detail.Navigation.PushAsync(page, false);

        }

        public async void NavigateHome()
        {
            // The cast assumes Detail is a NavigationPage. The current stack is popped before it
            // is replaced, so a cached stack is not left deep.
            await ((NavigationPage)Detail).PopToRootAsync();

            Detail = new NavigationPage(new HomePage());


        }


        public async System.Threading.Tasks.Task logout()
        {

            GoHome();

            // Pops each cached, non-web-view stack to its root so the next login starts fresh.
            // GetNavigationPage will create entries for types that were not yet cached.
            foreach (var item in MenuItems)
            {
                if (item.Title != "LOG OUT")
                {
                    if (item.PageType != null && item.iSWebview == false)
                    {
                        await GetNavigationPage(item.PageType).PopToRootAsync();
                    }
                    else
                    {
                        continue;
                    }
                }
            }

            IsPresented = false;
            IsGestureEnabled = false;
            // Clearing started before the auth logout makes links that arrive from now on wait for
            // the next login.
            started = false;
            App.AuthProvider.logout();
            // With the session cleared, this shows the start screen before logout ends.
            await ShowLoginDialog();

        }

        void NavigateToWebView(NLMenuItem item)
        {
            WebViewPage page = new WebViewPage(item.url, item.Title);

            Detail = new NavigationPage(page);
        }

        /// <summary>
        /// Runs on every property change. Whenever the menu is not presented, each page type that
        /// has a live static current instance gets returnMenu called on it.
        /// </summary>
        protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);

            if (!IsPresented)
            {
                if (HomePage.current != null)
                {
                    HomePage.current.returnMenu();
                }
                if (SettingPage.current != null)
                {
                    SettingPage.current.returnMenu();
                }
                if (RecommendAttorneyPage.current != null)
                {
                    RecommendAttorneyPage.current.returnMenu();
                }
                if (WebViewPage.current != null)
                {
                    WebViewPage.current.returnMenu();

                }
                if (AppBoyNewsfeedPage.current != null)
                {
                    AppBoyNewsfeedPage.current.returnMenu();

                }





            }
        }
        void SubscribeToMessages()
        {
            MessagingCenter.Subscribe<IMessageSender, string>(this, MessagesConstant.LinkMessage,
                 LinkReceived);
            // A login from the login page replays a kept link, as ShowLoginDialog does.
            MessagingCenter.Subscribe<LoginPage, bool>(this, "LoginSuccess", (sender, success) =>
            {
                if (linkPending)
                {
                    linkPending = false;
                    NavigateUrlControl(currentMessage);
                }
            });
        }

        /// <summary>
        /// Invoked through MessagingCenter for link messages from any IMessageSender.
        /// </summary>
        void LinkReceived(IMessageSender sender, string message)
        {

            // Before login completes the message is only stored; ShowLoginDialog, or the answer to
            // the login page's LoginSuccess, replays it once.
            if (started)
            {
                NavigateUrlControl(message);
                return;
            }
            currentMessage = message;
            linkPending = true;


        }

        async void NavigateUrlControl(string message)
        {


            // The message is compared against the DeeplinkingPath constants, and a message that
            // matches none of them does nothing.
            if (message == DeeplinkingPath.RegistrationPage)
            {
                // Logout swaps Detail to the start screen asynchronously, so the push waits for it.
                await logout();
                await Detail.Navigation.PushAsync(new ClientRegistation());

            }
            else if (message == DeeplinkingPath.SendInvitation)
            {

                NavInvite();
            }
            else if (message == DeeplinkingPath.RegisterClient)
            {
                NavRegistration();


            }
            else if (message == DeeplinkingPath.productPage)
            {
                NavProducts();


            }
            else if (message == DeeplinkingPath.NewsFeed)
            {
                // The news-feed type depends on the platform: iOS uses NewsFeedPage and other
                // platforms use AppBoyNewsfeedPage. The temporary menu item only carries the type,
                // so the cache keyed by type reuses any existing stack.
                Detail = Device.OS == TargetPlatform.iOS ? NavigateTo(new NLMenuItem("NEWS FEED", typeof(NewsFeedPage))) : NavigateTo(new NLMenuItem("NEWS FEED", typeof(AppBoyNewsfeedPage)));
            }
            else if (message == DeeplinkingPath.settings)
            {
                // Goes through the same type cache, so SettingPage keeps the stack it already had.
                Detail = NavigateTo(new NLMenuItem("SETTINGS", typeof(SettingPage)));
            }
        }
    }
}
