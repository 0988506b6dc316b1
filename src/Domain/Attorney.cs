/*
 * Attorney record sent by AttorneyRepository.SendInvite, holding the attorney's contact details
 * plus the inviting agent's name, phone, email and partner name.
 */
using Newtonsoft.Json;

namespace LanriZo.Domain
{
	public class Attorney
    {
		public string Id { get; set; }

		public string Email { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string Phone { get; set; }

		public string AgentName { get; set; }

		public string AgentPhone { get; set; }

		public string AgentEmail { get; set; }

		public string PartnerName { get; set; }


		/// <summary>
		/// Always returns an empty string.
		/// </summary>
		public override string ToString ()
		{
            return "";
		}
	}
}
