using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using LanriZo.Plumbing;
using Xamarin.Forms;

namespace LanriZo.ViewModels
{
    /// <summary>
    /// Super class used for Shared ViewModels.
    /// It defines properties and methods to make the ViewModels observable and navigable.
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public INavigation Navigation { get; set; }

        /// <summary>
        /// The default implementation completes at once. Subclasses override it for async setup
        /// using the navigation arguments.
        /// </summary>
        internal virtual Task Initialize(params object[] args)
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Equal values, by the default comparer, skip both assignment and notification, which
        /// avoids needless redraws and binding loops. CallerMemberName supplies the calling
        /// property's name.
        /// </summary>
        protected void SetObservableProperty<T>(ref T field, T value, [CallerMemberName] string propertyName = "")
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
            {
                return;
            }

            field = value;
            OnPropertyChanged(propertyName);
        }

        /// <summary>
        /// ViewModelBase implements INotifyPropertyChanged
        /// </summary>
        /// <seealso cref="System.ComponentModel.INotifyPropertyChanged" />
        #region INotifyPropertyChanged implementation

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Notifies a registered observer that the specified property has changed.
        /// </summary>
        /// <param name="propName">The name of the property.</param>
        public void OnPropertyChanged(string propName)
        {
            // Copying the handler to a local means an unsubscribe on another thread between the
            // check and the call cannot cause a null reference.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed(this, new PropertyChangedEventArgs(propName));
        }

        #endregion
    }

}
