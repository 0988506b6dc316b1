/*
 * Menu view model that copies the given items into an ObservableCollection, so later additions or
 * removals notify a bound list.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LanriZo.ViewModels.Contracts;
using LanriZo.Views.Controls;

namespace LanriZo.ViewModels
{
	public class MenuPageViewModel:IMenuPageViewModel
	{
		public ObservableCollection<NLMenuItem> MenuItems { get; set; }

		public string Title { get; set; }

	    public MenuPageViewModel(ICollection<NLMenuItem> menuItems)
		{
            MenuItems = new ObservableCollection<NLMenuItem>(menuItems);
		}

	}
}
