/*
 * Builds the app's service registrations into one shared IoCContainer. A single lazily created
 * Initializer is reached through Instance; Setup first initialises two helpers, then binds
 * repositories, a platform-specific menu list, view models by interface, pages and a context.
 * Bindings are lazy, so nothing here is constructed until it is resolved, and because Bind ignores
 * a type already registered, a second Setup keeps the first bindings. Dispose only drops the
 * container reference, after which Container is null and any Bind or Resolve through it throws.
 */
using System;
using Xamarin.Forms;
using LanriZo.Data;
using LanriZo.ViewModels;
using LanriZo.Views;
using LanriZo.Views.Controls;
using System.Collections.Generic;
using LanriZo.Domain;
using LanriZo.ViewModels.Contracts;
using LanriZo.Data.Contracts;

namespace LanriZo.Plumbing
{
    public class Initializer:IDisposable
    {
        /// <summary>
        /// Lazy with a factory and no mode is thread-safe by default, so concurrent first reads of
        /// Instance still build exactly one Initializer.
        /// </summary>
        private static readonly Lazy<Initializer>
            instance = new Lazy<Initializer>(() => new Initializer());

        public static Initializer Instance
        {

            get
            {
                return instance.Value;
            }

        }

        /// <summary>
        /// Public and mutable: Setup fills this container, callers resolve from it, and Dispose
        /// sets it to null.
        /// </summary>
        public IoCContainer Container;

        public void Setup()
        {

            // The helpers are initialised before any binding, and again on each Setup call.
            StateHelper.Instance.Init();
            PartnerHelper.Instance.Init();

            Container.Bind<ContactRepository>();
            Container.Bind<PlanRepository>();
            Container.Bind<PaymentRepository>();
            Container.Bind<ClientRepository>();
            Container.Bind<AttorneyRepository>();

            // The two menu lists are identical except for the NEWS FEED target: iOS gets
            // NewsFeedPage, other platforms AppBoyNewsfeedPage. Items with no page type, such as
            // WATCH VIDEO or LOG OUT, carry no navigation target here.
            if (Device.OS == TargetPlatform.iOS)
            {
                // The factory builds a fresh array, but the container caches its first result, so
                // the menu is one shared array for the container's lifetime.
                Container.Bind<ICollection<NLMenuItem>>(() => new[]
                {
                    new NLMenuItem("HOME",typeof(HomePage)){fontFamily="Karla-Regular"},
                    new NLMenuItem("WATCH VIDEO"){fontFamily="Karla-Regular"},
                    new NLMenuItem("PRODUCT INFORMATION"){fontFamily="Karla-Regular"},
                    new NLMenuItem("SEND INVITATION"){fontFamily="Karla-Regular"},
                    new NLMenuItem("REGISTER A CLIENT"){fontFamily="Karla-Regular"},
                    new NLMenuItem("RECOMMEND AN ATTORNEY",typeof(RecommendAttorneyPage)){fontFamily="Karla-Regular"},
                    new NLMenuItem("SETTINGS", typeof(SettingPage)){fontFamily="Karla-Regular"},
                    new NLMenuItem("NEWS FEED", typeof(NewsFeedPage)){fontFamily="Karla-Regular"},
                    new NLMenuItem("TERMS AND CONDITIONS") {fontFamily="Karla-Regular",iSWebview=true, url="http://www.legalplans.example/terms-conditions/"},
                    new NLMenuItem("PRIVACY POLICY") {fontFamily="Karla-Regular",iSWebview=true, url="http://www.legalplans.example/privacy-policy/"},
                    new NLMenuItem("LOG OUT"){ fontFamily="Karla-Bold"}
                });
            }
            else
            {
                Container.Bind<ICollection<NLMenuItem>>(() => new[]
                {
                    new NLMenuItem("HOME",typeof(HomePage)){fontFamily="Karla-Regular"},
                    new NLMenuItem("WATCH VIDEO"){fontFamily="Karla-Regular"},
                    new NLMenuItem("PRODUCT INFORMATION"){fontFamily="Karla-Regular"},
                    new NLMenuItem("SEND INVITATION"){fontFamily="Karla-Regular"},
                    new NLMenuItem("REGISTER A CLIENT"){fontFamily="Karla-Regular"},
                    new NLMenuItem("RECOMMEND AN ATTORNEY",typeof(RecommendAttorneyPage)){fontFamily="Karla-Regular"},
                    new NLMenuItem("SETTINGS", typeof(SettingPage)){fontFamily="Karla-Regular"},
                    new NLMenuItem("NEWS FEED", typeof(AppBoyNewsfeedPage)){fontFamily="Karla-Regular"},
                    new NLMenuItem("TERMS AND CONDITIONS") {fontFamily="Karla-Regular", iSWebview=true, url="http://www.legalplans.example/terms-conditions/"},
                    new NLMenuItem("PRIVACY POLICY") {fontFamily="Karla-Regular", iSWebview= true, url="http://www.legalplans.example/privacy-policy/"},
                    new NLMenuItem("LOG OUT"){ fontFamily="Karla-Bold"}
                });
            }

            Container.Bind<IMenuPageViewModel, MenuPageViewModel>();
            Container.Bind<IPlansViewModel, PlansVewModel>();
            Container.Bind<IPaymentInfoViewModel, PaymentInfoViewModel>();
            Container.Bind<IContactViewModel, ContactViewModel>();
            Container.Bind<IPaymentTermsViewModel, PaymentTermsViewModel>();
            Container.Bind<IAttorneyViewModel, AttorneyViewModel>();
            // An empty plan list is registered once and cached, so every resolver of List<Plan>
            // gets the same list object and sees each other's changes.
            Container.Bind<List<Plan>>(() => new List<Plan>());

            // Each page is bound to itself, so it resolves as one cached instance built by
            // constructor injection from the bindings above.
            Container.Bind<MenuPage>();
            Container.Bind<NLMasterDetailPagePage>();
            Container.Bind<HomePage>();
            Container.Bind<BenefitsPage>();
            Container.Bind<PaymentInfoPage>();
            Container.Bind<ContactAddPage>();
            Container.Bind<RecommendAttorneyPage>();
            Container.Bind<CreateProfilePage>();
            Container.Bind<SettingPage>();
            Container.Bind<ContactAddNavPage>();
            Container.Bind<PaymentTermsPage>();
            Container.Bind<AppBoyNewsfeedPage>();
            Container.Bind<NewsFeedPage>();
            Container.Bind<InitPage>();

            Container.Bind<INLContext, NLContext>();
        }

        public Initializer()
        {
            // Only the empty container is created here; registrations exist once Setup has run.
            Container = new IoCContainer();
        }

        public void Dispose()
        {
            if (Container != null)
            {
                // Registered instances are not disposed; only the reference to the container is
                // dropped.
                Container = null;
            }
        }
    }
}
