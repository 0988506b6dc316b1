/*
 * List contract: an observable item collection, a title for the empty state and a loading flag.
 */
using System.Collections.ObjectModel;

namespace LanriZo.ViewModels.Contracts
{
    public interface IListViewModel<T>
    {
        ObservableCollection<T> Elements { get; set; }
        string emptyTitle { get; set; }
        bool isLoading { get; set; }
    }
}
