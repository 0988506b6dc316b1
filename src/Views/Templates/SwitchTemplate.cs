using Xamarin.Forms;

namespace LanriZo.Views.Templates
{
    /// <summary>
    /// Switch of the forms; State and Active are its toggled state.
    /// </summary>
    public class SwitchTemplate : Switch
    {
        public static readonly BindableProperty StateProperty = IsToggledProperty;

        public bool State
        {
            get { return IsToggled; }
            set { IsToggled = value; }
        }

        public bool Active
        {
            get { return IsToggled; }
            set { IsToggled = value; }
        }

        public bool HasMargin { get; set; }
    }
}
