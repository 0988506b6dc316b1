/*
 * Plans screen contract that exposes only the current contact.
 */
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;

namespace LanriZo.ViewModels.Contracts
{
    public interface IPlansViewModel
    {
        IContactViewModel CurrentContact { get; set; }
    }
}
