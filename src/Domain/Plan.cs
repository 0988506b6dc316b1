/*
 * Plan offered for purchase. Its price fields are strings, and its feature list is shown under the
 * plan.
 */
using System.Collections.Generic;

namespace LanriZo.Domain
{
	public class Plan
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public string Price { get; set; }

		public string Financing { get; set; }

		public bool MostPopular { get; set; }

		public string PriceName { get; set; }

		public string NormalPrice { get; set; }

		public string IdPlanType { get; set; }

		public List<PlanFeature> Features { get; set; }

	}
}
