/*
 * Declares no members, so any class can implement it without adding code.
 */
namespace LanriZo.ViewModels.Contracts
{
    public interface IBenefitsViewModel
    {
    }
}
