/*
 * Page code-behind that does nothing but load its XAML-defined layout.
 */
using Xamarin.Forms;
using LanriZo.Plumbing;
using LanriZo.Data;
using LanriZo.Domain;
using LanriZo.ViewModels.Contracts;
namespace LanriZo.Views
{
	public partial class ExternalLoginPage: ContentPage
	{
		public ExternalLoginPage()
		{
			
			InitializeComponent();
		}
	}
}
