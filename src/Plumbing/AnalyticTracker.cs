/*
 * Static pass-through to the platform's IAnalyticService. Each method looks the service up through
 * Xamarin.Forms DependencyService at call time and forwards its arguments unchanged. Callers such
 * as the payment and settings view models can therefore report users, events, sales and
 * notification preferences without holding a service reference.
 */
using LanriZo.Domain;
using LanriZo.Plumbing.Services;
using Xamarin.Forms;

namespace LanriZo.Plumbing
{
    public class AnalyticTracker
    {
        public static void ChangeUser(string userID) 
        {
            DependencyService.Get<IAnalyticService>().ChangeUser(userID);
        }

        public static void TrackEvent(string Event)
        {
            DependencyService.Get<IAnalyticService>().TrackEvent(Event);
        }

        /// <summary>
        /// PaymentInfoViewModel.Save calls this only after the payment repository returns a
        /// non-empty code, passing the plan name and price as text.
        /// </summary>
        public static void TrackingSales(ClientInfo client,AgentProfile agent , string planName, string planPrice)
        {
            DependencyService.Get<IAnalyticService>().TrackingSales(client, agent, planName, planPrice);
        }

        public static void SetUserInfo(AgentProfile profile)
        {
            DependencyService.Get<IAnalyticService>().SetUserInfo(profile);
        }

        public static void PushNotifications(bool active)
        {
            DependencyService.Get<IAnalyticService>().PushNotifications(active);
        }

        public static void TrackersOn(bool appboy, bool segment)
        {
            DependencyService.Get<IAnalyticService>().TrackersOn(appboy, segment);
        }

    }
}
