/*
 * Holds a new contact's details and turns them into a saved contact and then a client on a chosen
 * plan. The created flag and the cached current make Save create these only once, and later calls
 * return the same ClientInfo until Clear resets both. CreateClient only adds the contact. Validate
 * reports the first empty required field in the same way as the attorney form.
 */
using System;
using LanriZo.Data;
using LanriZo.Domain;
using LanriZo.Plumbing;
using LanriZo.Plumbing.DependendyStructs;
using LanriZo.Plumbing.Translation;
using LanriZo.ViewModels.Contracts;
using System.Threading.Tasks;

namespace LanriZo.ViewModels
{
	public class ContactViewModel : ViewModelBase, IContactViewModel, IDataValidation
	{
		private ContactRepository Repository;
		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string Email { get; set; }

		public string Phone { get; set; }

		public string RegisteredOn { get; set; }

		public string Status { get; set; }

		public string AgentNodeId { get; set; }

		public string ClientId { get; set; }

		public string PersonId { get; set; }

		public bool created { get; set; }

		public ContactViewModel(ContactRepository repo)
		{
			Repository = repo;
		}

		public ClientInfo current { get; set; }
		/// <summary>
		/// Strips dashes from a non-empty Phone and adds the contact. It then records the trial
		/// event and builds a ClientInfo from the saved contact, the signed-in agent's profile id
		/// and the plan from selected. Finally it adds the ClientInfo through a ClientRepository
		/// resolved from the container.
		/// </summary>
		public async Task<ClientInfo> Save(IPaymentInfoViewModel selected)
		{
			if (!created)
			{
				Phone =string.IsNullOrEmpty(Phone)?Phone:Phone.Replace("-", "");
				var result = await Repository.AddContact(this.ViewModelToModel());
				// Returning here leaves created false, so the next Save tries the contact again.
				if (result == null)
					return null;

                AnalyticTracker.TrackEvent(AnalyticEvents.TrialClient);

				var current = new ClientInfo()
				{
					FirstName = result.FirstName,
					LastName = result.LastName,
					PhoneNumber = Phone,
					Email = result.Email,
					ClientId = result.ClientId,
					NodeId = result.AgentNodeId,
					AgentId = App.AuthProvider.Profile.Id,
					ContactId = result.Id,
					planInfo = selected.getSelectedPlan(),
					PlaceOfRegistration="Partner Solution Mobile"
				};

				var ClientRepo = Initializer.Instance.Container.Resolve<ClientRepository>();
				current = await ClientRepo.AddClient(current);

				this.current = current;

				// A null from AddClient also leaves created false, and the next Save then adds the
				// contact again as well.
				this.created = current != null;

				return this.current;
			}
			else
				return this.current;
		}

		public ContactInviteData TurnIntoInvite()
		{
			return this.ToModel();
		}

		/// <summary>
		/// Unlike Save, this adds only the contact and creates no client. Phone is sent exactly as
		/// entered.
		/// </summary>
		public async Task<bool> CreateClient()
		{
			var result = await Repository.AddContact(this.ViewModelToModel());
			if (result == null)
				return false;

            AnalyticTracker.TrackEvent(AnalyticEvents.TrialClient);

			return true;
		}

		public string Validate(out string result)
		{
			result = "";
			if (string.IsNullOrEmpty(Email))
			{
				result = "User";
				return "Missing Email";
			}
			if (string.IsNullOrEmpty(FirstName))
			{
				result = "Name";
				return "missing first name";
			}
			if (string.IsNullOrEmpty(LastName))
			{
				result = "LastName";
				return "missing last name";
			}
			if (string.IsNullOrEmpty(Phone))
			{
				result = "Phone";
				return "missing phone number";
			}
			return string.Empty;
		}
	
		public void Clear()
		{
			FirstName = "";
			LastName = "";
			Email = "";
			Phone = "";
			// Resetting current and created lets the next Save create a new contact and client.
			current = null;
			created = false;
		}
	}
}
