// Stands in for the analytics services a phone build links in (an event tracker and a page/event
// tracker, IAnalyticService and IGAService): each call is printed on one line and recorded.
using System.Collections.Generic;
using LanriZo.Domain;
using LanriZo.Plumbing.Services;

namespace LanriZo.DeviceStandIn
{
    public sealed class AnalyticsStandIn : IAnalyticService, IGAService
    {
        /// <summary>Every call received, as printed without the "[analytics] " prefix.</summary>
        public static readonly List<string> Calls = new();

        static void Record(string call)
        {
            lock (Calls) Calls.Add(call);
            Phone.Print("[analytics] " + call);
        }

        static string Who(AgentProfile a) => a == null ? "(none)" : $"{a.UserName} ({a.FirstName} {a.LastName})";

        public void ChangeUser(string userID) => Record($"ChangeUser {userID}");
        public void TrackEvent(string Event) => Record($"TrackEvent {Event}");
        public void TrackingSales(ClientInfo client, AgentProfile agent, string planName, string planPrice) =>
            Record($"TrackingSales client={client?.FirstName} {client?.LastName} <{client?.Email}> agent={Who(agent)} plan={planName} price={planPrice}");
        public void SetUserInfo(AgentProfile profile) => Record($"SetUserInfo {Who(profile)}");
        public void PushNotifications(bool active) => Record($"PushNotifications {active}");
        public void TrackersOn(bool appboy, bool segment) => Record($"TrackersOn {appboy} {segment}");

        public void Track_App_Page(string PageNameToTrack) => Record($"Track_App_Page {PageNameToTrack}");
        public void Track_App_Event(string GAEventCategory, string EventToTrack) => Record($"Track_App_Event {GAEventCategory} {EventToTrack}");
        public void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException) =>
            Record($"Track_App_Exception {ExceptionMessageToTrack} fatal={isFatalException}");
    }
}
