/*
 * Agent profile exchanged as JSON with the agent endpoints: fetched by id, PUT on update and
 * POSTed on registration. Password is never taken from the server reply; AuthenticationProvider
 * copies it in from the session or input. When the server sends no Email, it may be filled from
 * the username. The partner fields are set just before registration.
 */
using System;
using Newtonsoft.Json;

namespace LanriZo.Domain
{

	public class AgentProfile
	{
		public string Id { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string Email { get; set; }

		public string UserName { get; set; }

		public string SecurityUserId { get; set; }

		public string Phone { get; set; }

		public string PartnerName { get; set; }

		public string AgentPartnerId { get; set; }

		public string SmdEmail { get; set; }

		public DateTime CreatedDateTime {get;set;}

		public bool Active { get; set; }

		public string PromoCode { get; set; }

		public DateTime RegisteredOn { get; set; }

		public string PartnerPromoCode { get; set; }

		public string PartnerCode { get; set; }


		public string PartnerTypeCode { get; set; }


		public string PartnerId { get; set; }


		/// <summary>
		/// Holds the password kept in memory after login or update.
		/// </summary>
		public string Password { get; set; }


		public string NodeId { get; set; }


		public string SecurityIdentityId { get; set; }

		public string ZALTANEXCode { get; set; }

		public string Website { get; set; }

		public string ShortenedUrl { get; set; }

		public string CompanyName { get; set; }

		public string CompanyCity { get; set; }

		public string CompanyState { get; set; }

		public string SeniorMarketingDirectorEmail { get; set; }

		public bool Notification { get; set; }
	}

}
