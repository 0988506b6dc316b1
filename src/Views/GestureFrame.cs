using System;
using Xamarin.Forms;

namespace LanriZo.Views
{
    /// <summary>
    /// Frame that raises SwipeLeft and SwipeRight for a horizontal swipe over its content.
    /// </summary>
    public class GestureFrame : ContentView
    {
        public event EventHandler SwipeLeft;

        public event EventHandler SwipeRight;

        public GestureFrame()
        {
            var left = new SwipeGestureRecognizer { Direction = SwipeDirection.Left };
            left.Swiped += (sender, e) => SwipeLeft?.Invoke(this, e);
            var right = new SwipeGestureRecognizer { Direction = SwipeDirection.Right };
            right.Swiped += (sender, e) => SwipeRight?.Invoke(this, e);
            GestureRecognizers.Add(left);
            GestureRecognizers.Add(right);
        }
    }

    /// <summary>
    /// An element of the walkthrough's slider.
    /// </summary>
    public class FrameElement
    {
    }
}
