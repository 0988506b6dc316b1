/*
 * Static forwarders to the IGAService registered with DependencyService, resolved on every call,
 * for page views, categorized events and exceptions flagged as fatal or not.
 */
using LanriZo.Plumbing.Services;
using Xamarin.Forms;

namespace LanriZo.Plumbing
{
    public class GASConnect
    {
        
        public static void Track_App_Page(string PageNameToTrack)
        {
            DependencyService.Get<IGAService>().Track_App_Page(PageNameToTrack);
        }

        public static void Track_App_Event(string GAEventCategory, string EventToTrack)
        {
            DependencyService.Get<IGAService>().Track_App_Event(GAEventCategory,EventToTrack);
        }

        /// <summary>
        /// isFatalException is passed through untouched; this class neither catches nor classifies
        /// exceptions itself.
        /// </summary>
        public static void Track_App_Exception(string ExceptionMessageToTrack, bool isFatalException)
        { 
            DependencyService.Get<IGAService>().Track_App_Exception(ExceptionMessageToTrack, isFatalException);
        }

    }
}
