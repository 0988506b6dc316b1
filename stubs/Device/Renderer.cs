// What the platform renderers do on a phone, without drawing anything: they mark every element as
// shown (IsPlatformEnabled, without which alerts and animations never run), move the focus when
// the app asks, finish its scrolls, send Appearing/Disappearing as pages come and go, and open the alerts.
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace LanriZo.DeviceStandIn
{
    sealed class Renderer
    {
        readonly Application app;
        readonly HashSet<VisualElement> enabled = new();
        List<Page> shown = new();

        /// <summary>Alerts on screen, oldest first; each waits for an answer.</summary>
        public readonly List<AlertArguments> Alerts = new();

        public Renderer(Application app)
        {
            this.app = app;
            app.DescendantAdded += (s, e) => Enable(e.Element);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, alert) => Alerts.Add(alert));
        }

        /// <summary>Marks every element of every page as shown (those added since the last walk included).</summary>
        public void EnableAll()
        {
            foreach (var root in Roots())
                foreach (var e in Tree.All(root))
                    Enable(e);
        }

        void Enable(Element e)
        {
            if (e is not VisualElement ve || !enabled.Add(ve))
                return;
            ve.FocusChangeRequested += (s, args) =>
            {
                ((IElementController)ve).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, args.Focus);
                args.Result = true;
            };
            if (ve is ScrollView sv)   // scrolls at once, so ScrollToAsync ends
                sv.ScrollToRequested += (s, args) => sv.SendScrollFinished();
            ve.IsPlatformEnabled = true;
        }

        IEnumerable<Page> Roots()
        {
            if (app.MainPage == null)
                return Enumerable.Empty<Page>();
            return new[] { app.MainPage }.Concat(app.MainPage.Navigation.ModalStack);
        }

        /// <summary>
        /// Sends Disappearing to the pages no longer on screen and Appearing to the new ones, as the
        /// renderers do after a push, pop, modal push or pop, or a new Detail.
        /// </summary>
        public void SyncAppearing()
        {
            for (int round = 0; round < 5; round++)   // an Appearing handler may navigate again
            {
                var now = OnScreen().ToList();
                var gone = shown.Where(p => !now.Contains(p)).Reverse().ToList();
                var come = now.Where(p => !shown.Contains(p)).ToList();
                if (gone.Count == 0 && come.Count == 0)
                    return;
                shown = now;
                foreach (var p in gone) ((IPageController)p).SendDisappearing();
                foreach (var p in come) ((IPageController)p).SendAppearing();
            }
        }

        /// <summary>The pages on screen, outermost first: the top modal page (or the main page) and its current pages.</summary>
        IEnumerable<Page> OnScreen()
        {
            var page = Roots().LastOrDefault();
            var list = new List<Page>();
            void Add(Page p)
            {
                if (p == null) return;
                list.Add(p);
                switch (p)
                {
                    case MasterDetailPage md: Add(md.Master); Add(md.Detail); break;
                    case NavigationPage nav: Add(nav.CurrentPage); break;
                    case MultiPage<Page> tabs: Add(tabs.CurrentPage); break;
                }
            }
            Add(page);
            return list;
        }
    }
}
