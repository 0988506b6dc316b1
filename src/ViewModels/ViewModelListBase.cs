using System.Collections.ObjectModel;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;

namespace LanriZo.ViewModels
{
    /// <summary>
    /// This Super class corresponds to the Shared ViewModel related to an element containing 
    /// a list of children. Used in ListView :  Parent - Children relationship.
    /// It defines the observable Collection of Children.
    /// </summary>
    public class ViewModelListBase<T>  :  ViewModelBase, IListViewModel<T>
    {
        /// <summary>
        /// Gets or sets the Collection of Children.
        /// </summary>
        public ObservableCollection<T> Elements { get; set; }

        /// <summary>
        /// Elements, emptyTitle and isLoading raise no notifications when set. Call Refresh
        /// afterwards to announce all three together.
        /// </summary>
        public string emptyTitle { get; set; }

        /// <summary>
        /// Gets or sets the selected element.
        /// </summary>
        public T SelectedElement { get; set; }

        public bool isLoading { get; set; }

        /// <summary>
        /// Overrides should call base.Refresh after changing these properties, or the view will not
        /// update.
        /// </summary>
        public virtual void Refresh()
        {
            OnPropertyChanged("Elements");
            OnPropertyChanged("emptyTitle");
            OnPropertyChanged("isLoading");
        }
    }
}
