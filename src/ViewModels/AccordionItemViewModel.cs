/*
 * Holds the open flag and row height of one accordion entry, and a command that toggles them
 * between 20 when closed and 100 when open.
 */
using System.Threading.Tasks;
using LanriZo.ViewModels.Contracts;
using Xamarin.Forms;

namespace LanriZo.ViewModels
{
	public class AccordionItemViewModel : ViewModelBase, IAccordionItemViewModel
	{
		public bool IsItemOpen { get; set; }

		public double HeightItem { get; set; } = 20;

		public System.Windows.Input.ICommand OpenCommand
		{
			get
			{
				return open ?? new Command(async () => await ExecuteOpenComand());
			}
		}

		System.Windows.Input.ICommand open;

		private async Task ExecuteOpenComand()
		{
			if (!IsItemOpen)
			{
				IsItemOpen = true;
				HeightItem = 100;
			}
			else
			{
				IsItemOpen = false;
				HeightItem = 20;
			}
			// The auto-properties raise no change events of their own, so both are announced here
			// after the toggle.
			OnPropertyChanged("IsItemOpen");
			OnPropertyChanged("HeightItem");
		}
	}
}
