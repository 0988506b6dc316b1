/*
 * Payment form contract tied to a contact. setState and setPikerData take picker input, Save takes
 * a ClientInfo and reports success, and getSelectedPlan returns a Plan.
 */
using LanriZo.ViewModels;
using System.Threading.Tasks;
using LanriZo.Domain;

namespace LanriZo.ViewModels.Contracts
{
    public interface IPaymentInfoViewModel
    {
        IContactViewModel currentContact { set; get; }
        void setState(string state);
        void setPikerData(int index, string item);
		Task<bool> Save(ClientInfo client);
        Plan getSelectedPlan();
    }
}
