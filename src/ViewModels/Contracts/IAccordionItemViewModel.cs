/*
 * Per-item accordion state: whether the item is open and its height.
 */
using LanriZo.Domain;

namespace LanriZo.ViewModels.Contracts
{
    public interface IAccordionItemViewModel
    {
        bool IsItemOpen { get; set; }
		double HeightItem { get; set; }		
    }
}
