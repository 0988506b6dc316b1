/*
 * Client record added through ClientRepository.AddClient, linking a person's contact details to
 * agent, node, contact and user ids and to a plan.
 */
using Newtonsoft.Json;

namespace LanriZo.Domain
{
	public class ClientInfo
	{

		public string QuestionId {get;set;}

		public string FirstName {get;set;}

		public string LastName {get;set;}

		public string PhoneNumber {get;set;}

		public string Email {get;set;}

		public string ClientId { get; set; }

		public string UserId { get; set; }

		public string NodeId { get; set; }

		public string AgentId { get; set; }

		public string ContactId { get; set; }

		public string PlaceOfRegistration { get; set; }

		/// <summary>
		/// The JSON name is "Plan", while the C# name stays planInfo.
		/// </summary>
		[JsonProperty(PropertyName="Plan")]
		public Plan planInfo { get; set; }

		public override string ToString ()
		{
			return "";
		}

	}
}
