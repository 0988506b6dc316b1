/*
 * Plain data for inviting a contact: name, phone, email, agent id and place of registration.
 */
namespace LanriZo.Domain
{
	public class ContactInviteData
	{

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string PhoneNumber { get; set; }

		public string Email { get; set; }

		public string AgentId { get; set; }

		public string PlaceOfRegistration { get; set; }


	}
}
