/*
 * Base page that only sets a given object as its binding context.
 */
using Xamarin.Forms;
using System;

namespace LanriZo.Views
{
    public class DetailsContentPageBase : ContentPage
    {
        public DetailsContentPageBase(Object bindingContext) {
            BindingContext = bindingContext;
        }
    }
}
