/*
 * Partner record with name, promo code, codes, registration date, an integer State and a
 * description.
 */
using System;
namespace LanriZo.Domain
{
	public class Partner
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public string PromoCode { get; set; }

		public DateTime RegisteredOn { get; set; }

		public string Code { get; set; }

		public string TypeCode { get; set; }

		public int State { get; set; }

		public string Description { get; set; }
	}
}
