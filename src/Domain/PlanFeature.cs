/*
 * A feature line of a plan, with an Important flag.
 */
namespace LanriZo.Domain
{
	public class PlanFeature
	{
		public string Id { get; set; }

		public string Name { get; set; }

		public string Description { get; set; }

		public bool Important { get; set; }

	}
}
