/*
 * Plan detail contract linking a contact with its price terms and plan benefits.
 */
namespace LanriZo.ViewModels.Contracts
{
    public interface IPlanDetailViewModel
    {
        IContactViewModel currentContact { get; set; }

        IPaymentTermsViewModel Prices { get; set; }
        BenefitsViewModel PlanBenefits { get; set; }
    }
}
