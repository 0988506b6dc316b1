/*
 * View model contract with one asynchronous SendInvite that reports success as a bool.
 */
using System.Threading.Tasks;

namespace LanriZo.ViewModels.Contracts
{
    public interface IAttorneyViewModel
    {
        Task<bool> SendInvite();
    }
}
