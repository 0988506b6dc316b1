/*
 * Accordion contract that exposes its items as an observable, replaceable collection.
 */
using System.Collections.ObjectModel;

namespace LanriZo.ViewModels.Contracts
{
    public interface IAccordionViewModel<T>
    {
        ObservableCollection<T> Elements { get; set; }
    }
}
