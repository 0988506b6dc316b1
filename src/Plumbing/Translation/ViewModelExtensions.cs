/*
 * Maps between domain models and view models in both directions as extension methods. Profile
 * mapping copies each field and reformats phone numbers, adding dashes for display and stripping
 * them on the way back. Plan mapping groups partner plans by name into detail view models, each
 * carrying every plan of that name as payment terms, and renders a plan's type code as a price
 * title. Several builders read the signed-in profile from App.AuthProvider, so those calls need
 * Profile to be set.
 */
using System;
using System.Collections.Generic;
using LanriZo.ViewModels;
using LanriZo.Domain;
using System.Collections.ObjectModel;
using System.Linq;

namespace LanriZo.Plumbing.Translation
{
    public static class ViewModelExtensions
    {
        public static void CopyModelToViewModel(this SettingViewModel viewModel, AgentProfile model)
        {
            viewModel.Id = model.Id;
            viewModel.FirstName = model.FirstName;
            viewModel.LastName = model.LastName;
            viewModel.Email = model.Email;
            viewModel.UserName = model.UserName;
            viewModel.SecurityUserId = model.SecurityUserId;
            // An undashed number of at least 6 characters is split 3-3-rest, for example
            // "5551234567" becomes "555-123-4567"; a shorter one stays as it is.
            if (!string.IsNullOrEmpty(model.Phone) && !model.Phone.Contains("-") && model.Phone.Length >= 6)
            {
                // The dashed value is written to model.Phone, so the caller's AgentProfile changes
                // too, and the Contains check keeps a second call from dashing it again; a
                // 6-character "555123" becomes "555-123-" with an empty last part.
                model.Phone = string.Format("{0}-{1}-{2}", model.Phone.Substring(0, 3), model.Phone.Substring(3, 3), model.Phone.Substring(6));
            }
            viewModel.Phone = model.Phone;
            viewModel.PartnerName = model.PartnerName;
            viewModel.AgentPartnerId = model.AgentPartnerId;
            viewModel.CreatedDateTime = model.CreatedDateTime;
            viewModel.Active = model.Active;
            viewModel.PromoCode = model.PromoCode;
            viewModel.RegisteredOn = model.RegisteredOn;
            viewModel.PartnerPromoCode = model.PartnerPromoCode;
            viewModel.PartnerCode = model.PartnerCode;
            viewModel.PartnerTypeCode = model.PartnerTypeCode;
            viewModel.PartnerId = model.PartnerId;
            viewModel.Password = model.Password;
            viewModel.NodeId = model.NodeId;
            viewModel.SecurityIdentityId = model.SecurityIdentityId;
            viewModel.ZALTANEXCode = model.ZALTANEXCode;
            viewModel.Website = model.Website;
            viewModel.ShortenedUrl = model.ShortenedUrl;
            viewModel.Notification = model.Notification;
            // The view model's SmdEmail is read from the model's SeniorMarketingDirectorEmail;
            // ViewModelToModel writes it back into both SmdEmail and SeniorMarketingDirectorEmail.
            viewModel.SmdEmail = model.SeniorMarketingDirectorEmail;
            viewModel.CompanyName = model.CompanyName;
            viewModel.CompanyCity = model.CompanyCity;
            viewModel.companyState = model.CompanyState;
        }

        /// <summary>
        /// Builds a new AgentProfile rather than updating an existing one, so any model field not
        /// assigned below keeps its default value.
        /// </summary>
        public static AgentProfile ViewModelToModel(this SettingViewModel viewModel)
        {
            // Dashes are stripped from the phone, undoing CopyModelToViewModel: "555-123-4567"
            // becomes "5551234567", while null or empty passes through unchanged.
            return new AgentProfile()
            {
                Id = viewModel.Id,
                FirstName = viewModel.FirstName,
                LastName = viewModel.LastName,
                Email = viewModel.Email,
                UserName = viewModel.UserName,
                SecurityUserId = viewModel.SecurityUserId,
                Phone = string.IsNullOrEmpty(viewModel.Phone) ? viewModel.Phone : viewModel.Phone.Replace("-", ""),
                PartnerName = viewModel.PartnerName,
                AgentPartnerId = viewModel.AgentPartnerId,
                SmdEmail = viewModel.SmdEmail,
                CreatedDateTime = viewModel.CreatedDateTime,
                Active = viewModel.Active,
                PromoCode = viewModel.PromoCode,
                RegisteredOn = viewModel.RegisteredOn,
                PartnerPromoCode = viewModel.PartnerPromoCode,
                PartnerCode = viewModel.PartnerCode,
                PartnerTypeCode = viewModel.PartnerTypeCode,
                PartnerId = viewModel.PartnerId,
                Password = viewModel.Password,
                NodeId = viewModel.NodeId,
                SecurityIdentityId = viewModel.SecurityIdentityId,
                ZALTANEXCode = viewModel.ZALTANEXCode,
                Website = viewModel.Website,
                ShortenedUrl = viewModel.ShortenedUrl,
                Notification = viewModel.Notification,
                SeniorMarketingDirectorEmail = viewModel.SmdEmail,
                CompanyCity = viewModel.CompanyCity,
                CompanyState = viewModel.companyState,
                CompanyName = viewModel.CompanyName
            };
        }

        /// <summary>
        /// Name line breaks written as &lt;br&gt; become newlines in the title, and each feature
        /// becomes one benefit row, so Features must not be null; the given price list, not the
        /// plan itself, feeds the payment terms.
        /// </summary>
        public static PlanDetailViewModel ToViewModel(this Plan model, List<Plan> prices)
        {
            var viewModel = new PlanDetailViewModel()
            {
                Title = model.Name.Replace("<br>", "\n")
            };
            var benefits = new List<LegalDocumentViewModel>();
            viewModel.PlanBenefits = new BenefitsViewModel();

            foreach (var element in model.Features)
            {
                benefits.Add(new LegalDocumentViewModel()
                {
                    Title = element.Name,
                    Desc = element.Description
                });
            }
            viewModel.PlanBenefits.Elements = new ObservableCollection<LegalDocumentViewModel>(benefits);
            // prices is handed over as is; from the PartnerPlan overload it holds every collected
            // plan sharing this plan's name.
            viewModel.Prices = new PaymentTermsViewModel(prices);

            return viewModel;
        }

        public static IEnumerable<PlanDetailViewModel> ToViewModel(this PartnerPlan model)
        {
            var viewModels = new List<PlanDetailViewModel>();
            var plans = new List<Plan>();
            // Empty slots are skipped, so up to six plans are collected in slot order.
            if (model.Plan1 != null) plans.Add(model.Plan1);
            if (model.Plan2 != null) plans.Add(model.Plan2);
            if (model.Plan3 != null) plans.Add(model.Plan3);
            if (model.Plan4 != null) plans.Add(model.Plan4);
            if (model.Plan5 != null) plans.Add(model.Plan5);
            if (model.Plan6 != null) plans.Add(model.Plan6);
            // Grouping by name keeps the first plan of each name, then sorts by name; for example
            // Plan1 "Gold" monthly, Plan2 "Basic" and Plan3 "Gold" annual give two detail models,
            // Basic then Gold, with Gold's terms holding both Gold plans.
            var completePlans = (from i in plans
                                 group i by i.Name into g
                                 select g.FirstOrDefault()).ToList().OrderBy(x => x.Name).ToList();
            foreach (var item in completePlans)
            {
                // Each detail model is built from the first plan of its group, while its prices
                // come from a fresh filter over all collected plans.
                viewModels.Add(item.ToViewModel(plans.Where(x => x.Name == item.Name).ToList()));
            }
            return viewModels;
        }

        public static IEnumerable<PaymentInfoViewModel> ToViewModel(this IEnumerable<Plan> models)
        {
            return models.Select(e => e.ToViewModel()).ToList();
        }

        /// <summary>
        /// The title depends on IdPlanType: "ANU" gives the price plus " One-Time Payment", "MON"
        /// the price plus " / Month for 12 Months", "TRI" gives "Pay Later", and any other code
        /// leaves it empty. Matching is exact and case-sensitive, and the three flags use the same
        /// codes, so at most one of them is true.
        /// </summary>
        public static PaymentInfoViewModel ToViewModel(this Plan model)
        {
            var title = "";
            if (model.IdPlanType == "ANU") title = model.Price + " One-Time Payment";
            if (model.IdPlanType == "MON") title = model.Price + " / Month for 12 Months";
            if (model.IdPlanType == "TRI") title = "Pay Later";            

            return new PaymentInfoViewModel
            {
                Title = title,
                Id = model.Id,
                Name = model.Name,
                Price = model.Price,
                Financing = model.Financing,
                MostPopular = model.MostPopular,
                PriceName = model.PriceName,
                NormalPrice = model.NormalPrice,
                IdPlanType = model.IdPlanType,
                yearly = model.IdPlanType == "ANU",
                monthly = model.IdPlanType == "MON",
                Trial = model.IdPlanType == "TRI"
            };
        }

        /// <summary>
        /// RegisteredOn is today's date at midnight formatted with the current culture, and
        /// AgentNodeId comes from the signed-in profile, which must be set.
        /// </summary>
        public static Contact ViewModelToModel(this ContactViewModel viewModel)
        {
            return new Contact
            {
                FirstName = viewModel.FirstName,
                LastName = viewModel.LastName,
                Email = viewModel.Email,
                Phone = viewModel.Phone,
                RegisteredOn = DateTime.Today.ToString(),
                AgentNodeId = App.AuthProvider.Profile.NodeId
            };
        }

        /// <summary>
        /// Method is fixed at 1, the plan is rebuilt from this view model through
        /// PaymentInfoToPlan, and the card address gets street, city, state and zip only, leaving
        /// Address2 and Country null.
        /// </summary>
        public static PaymentRequest ViewModelToModel(this PaymentInfoViewModel viewModel)
        {
            var payment = new PaymentRequest()
            {
                Method = 1, //Of Credit Card
                selectedPlan = viewModel.PaymentInfoToPlan(),
                Payment = new PaymentMethod(),
            };

            payment.Payment.CreditCard = new CreditCardInfo()
            {
                CardNumber = viewModel.CardNumber,
                CardHolder = viewModel.CardHolder,
                ExpirationMonth = viewModel.ExpirationMonth,
                ExpirationYear = viewModel.ExpirationYear,
                CVV = viewModel.CVV
            };

            payment.Payment.CreditCard.Address = new AddressInfo()
            {
                Address1 = viewModel.Address,
                City = viewModel.City,
                State = viewModel.State,
                ZipCode = viewModel.ZipCode
            };
            return payment;
        }

        /// <summary>
        /// Copies the plan fields back; the Title and the yearly, monthly and Trial flags set by
        /// ToViewModel are not carried, since ToViewModel derives them from IdPlanType.
        /// </summary>
        public static Plan PaymentInfoToPlan(this PaymentInfoViewModel viewModel)
        {
            return new Plan
            {
                Id = viewModel.Id,
                Name = viewModel.Name,
                Price = viewModel.Price,
                Financing = viewModel.Financing,
                MostPopular = viewModel.MostPopular,
                PriceName = viewModel.PriceName,
                NormalPrice = viewModel.NormalPrice,
                IdPlanType = viewModel.IdPlanType
            };
        }

        /// <summary>
        /// Contact fields come from the form and agent fields from the signed-in profile; AgentName
        /// joins first and last name with one space, so "A" and "B" give "A B".
        /// </summary>
        public static Attorney ToModel(this AttorneyViewModel viewModel)
        {
            var model = new Attorney();
            model.Email = viewModel.Email;
            model.FirstName = viewModel.FirstName;
            model.LastName = viewModel.LastName;
            model.Phone = viewModel.Phone;
            model.AgentName = string.Format("{0} {1}", App.AuthProvider.Profile.FirstName, App.AuthProvider.Profile.LastName);
            model.AgentPhone = App.AuthProvider.Profile.Phone;
            model.AgentEmail = App.AuthProvider.Profile.Email;
            model.PartnerName = App.AuthProvider.Profile.PartnerName;
            return model;
        }

        /// <summary>
        /// Fills the three fixed slots from the first three plans in order, listing once so the
        /// sequence is not re-enumerated; a slot with no plan gets an empty view model with
        /// ControlVisible false, so two plans leave ThirdPlan hidden, and plans past the third are
        /// ignored.
        /// </summary>
        public static void SetPlansInviewModel(this PaymentTermsViewModel viewModel, IEnumerable<Plan> models)
        {
            var plansList = models.ToList();

            if (plansList.Count >= 1) viewModel.FirstPlan = plansList[0].ToViewModel();
            else
            {
                viewModel.FirstPlan = new PaymentInfoViewModel();
                viewModel.FirstPlan.ControlVisible = false;
            }

            if (plansList.Count >= 2) viewModel.SecondPlan = plansList[1].ToViewModel();
            else
            {
                viewModel.SecondPlan = new PaymentInfoViewModel();
                viewModel.SecondPlan.ControlVisible = false;
            }

            if (plansList.Count >= 3) viewModel.ThirdPlan = plansList[2].ToViewModel();
            else
            {
                viewModel.ThirdPlan = new PaymentInfoViewModel();
                viewModel.ThirdPlan.ControlVisible = false;
            }
        }

        /// <summary>
        /// AgentId is the signed-in profile's Id, whereas the Contact mapping above uses the
        /// profile's NodeId.
        /// </summary>
        public static ContactInviteData ToModel(this ContactViewModel viewModel)
        {
            return new ContactInviteData
            {
                FirstName = viewModel.FirstName,
                LastName = viewModel.LastName,
                PhoneNumber = viewModel.Phone,
                Email = viewModel.Email,
                AgentId = App.AuthProvider.Profile.Id
            };
        }
    }
}
