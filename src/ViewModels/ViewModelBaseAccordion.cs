using LanriZo.ViewModels.Contracts;

namespace LanriZo.ViewModels
{
    /// <summary>
    /// This Super class corresponds to the Shared ViewModel related to an element containing 
    /// a list of children. Used in Header - Items components.
    /// It defines the observable Collection of Children.
    /// </summary>
    public class ViewModelBaseAccordion<T> : ViewModelBase , IAccordionViewModel<T>
    {
     

        /// <summary>
        /// Gets or sets the Collection of Children.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<T> Elements { get; set; }

    }
}
