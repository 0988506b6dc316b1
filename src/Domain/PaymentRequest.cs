/*
 * Payment request linking a user, an integer method, the chosen plan and the payment details.
 */
using Newtonsoft.Json;

namespace LanriZo.Domain
{
	public class PaymentRequest
	{

		public string UserId { get; set; }

		public int Method { get; set; }
	
		/// <summary>
		/// The JSON name is "Plan", while the C# name stays selectedPlan.
		/// </summary>
		[JsonProperty(PropertyName="Plan")]
		public Plan selectedPlan { get; set; }

		public PaymentMethod Payment {get;set;}

		public override string ToString ()
		{
			return "";
		}
	}
}
