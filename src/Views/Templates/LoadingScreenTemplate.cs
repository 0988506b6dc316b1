using Xamarin.Forms;

namespace LanriZo.Views.Templates
{
    /// <summary>
    /// Busy overlay, hidden until a page shows it.
    /// </summary>
    public class LoadingScreenTemplate : ContentView
    {
        public LoadingScreenTemplate()
        {
            IsVisible = false;
            BackgroundColor = Color.FromRgba(0, 0, 0, 0.5);
            Content = new ActivityIndicator { IsRunning = true, Color = Color.White };
        }
    }
}
