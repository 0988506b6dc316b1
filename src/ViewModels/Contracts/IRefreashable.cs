/*
 * Contract with a single Refresh method that takes no arguments and returns nothing.
 */
namespace LanriZo.ViewModels.Contracts
{
    public interface IRefreashable
    {
        void Refresh();
    }
}
