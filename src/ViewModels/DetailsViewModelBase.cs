/*
 * Base view model that adds an EntityId string.
 */
namespace LanriZo.ViewModels
{
    public class DetailsViewModelBase : ViewModelBase
    {
        public string EntityId { get; set; }
    }
}
