/*
 * A task attached to a Contact, with an Id, text and a completion flag.
 */
namespace LanriZo.Domain
{
	public class AgentTask
	{
		public string Id { get; set; }

		public string Task { get; set; }

		public bool Done { get; set; }
	}
}
