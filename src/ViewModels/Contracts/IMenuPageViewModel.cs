/*
 * Menu page contract: a title plus an observable collection of NLMenuItem entries.
 */
using LanriZo.Views.Controls;
using System.Collections.ObjectModel;

namespace LanriZo.ViewModels.Contracts
{
    public interface IMenuPageViewModel
    {
        string Title { get; set; }
        ObservableCollection<NLMenuItem> MenuItems { get; set; }
    }
}
