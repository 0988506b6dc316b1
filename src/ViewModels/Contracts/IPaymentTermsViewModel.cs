/*
 * Price terms contract holding a contact and three plan slots, First, Second and Third, typed as
 * the concrete PaymentInfoViewModel.
 */
using LanriZo.ViewModels;

namespace LanriZo.ViewModels.Contracts
{
    public interface IPaymentTermsViewModel
    {

        IContactViewModel currentContact { get; set; }
        PaymentInfoViewModel FirstPlan { get; set; }
        PaymentInfoViewModel SecondPlan { get; set; }

        PaymentInfoViewModel ThirdPlan { get; set; }

    }
}
