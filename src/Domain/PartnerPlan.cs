/*
 * Groups up to six plans in fixed slots, Plan1 to Plan6, along with a type, partner and version
 * text.
 */
using System;
namespace LanriZo.Domain
{
	public class PartnerPlan
	{
		public string Type { get; set; }

		public string Partner { get; set; }

		public string Version { get; set; }

		public Plan Plan1 { get; set; }

		public Plan Plan2 { get; set; }

		public Plan Plan3 { get; set; }

		public Plan Plan4 { get; set; }

		public Plan Plan5 { get; set; }

		public Plan Plan6 { get; set; }
	}
}
