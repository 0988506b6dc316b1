/*
 * Collects an attorney's email, name and phone, reports the first empty one, and sends them as an
 * invite through the injected AttorneyRepository. A successful send clears all four fields.
 */
using LanriZo.Data;
using LanriZo.Plumbing.Translation;
using LanriZo.ViewModels.Contracts;
using System.Threading.Tasks;

namespace LanriZo.ViewModels
{
	public class AttorneyViewModel : IAttorneyViewModel, IDataValidation
	{
		public string Email { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string Phone { get; set; }

		AttorneyRepository repository;
        public AttorneyViewModel(AttorneyRepository repo)
		{
			this.repository = repo;
		}

		public async Task<bool> SendInvite()
		{
			var model = ViewModelExtensions.ToModel(this);
            // Dashes are stripped only on the outgoing model, so Phone here keeps its dashed form.
            // Phone must be non-null here, or Contains throws.
            model.Phone = Phone.Contains("-") ? Phone.Replace("-", "") : Phone;
			var current = await repository.SendInvite(model);
			// A null reply means no invite came back, and the entered values are kept.
			if (current == null)
				return false;
			Clear();
			return true;
		}

		private void Clear()
		{
			Email = string.Empty;
			FirstName = string.Empty;
			LastName = string.Empty;
			Phone = string.Empty;
		}

		/// <summary>
		/// Checks Email, FirstName, LastName and Phone in that order and returns the first message,
		/// with field set to a key such as "User" for Email. An empty return means all four are
		/// filled.
		/// </summary>
		public string Validate(out string field)
		{
			field = "";
			if (string.IsNullOrEmpty(Email))
			{
				field = "User";
				return "Missing Email";
			}
			if (string.IsNullOrEmpty(FirstName))
			{
				field = "Name";
				return "missing first name";
			}
			if (string.IsNullOrEmpty(LastName))
			{
				field = "LastName";
				return "missing last name";
			}
			if (string.IsNullOrEmpty(Phone))
			{
				field = "Phone";
				return "missing phone number";
			}
			return string.Empty;
		}
    }
}
