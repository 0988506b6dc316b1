/*
 * Contact form contract. Save takes the chosen payment info and returns a ClientInfo, and
 * TurnIntoInvite yields ContactInviteData.
 */
using LanriZo.Domain;
using System.Threading.Tasks;

namespace LanriZo.ViewModels.Contracts
{
    public interface IContactViewModel
    {
        string Email { get; set; }
		   
        Task<ClientInfo> Save(IPaymentInfoViewModel selected);
        Task<bool> CreateClient();
        ContactInviteData TurnIntoInvite();

        void Clear();
    }
}
