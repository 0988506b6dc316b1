/*
 * Contact record with status, registration text, owning agent node, and lists of tasks and notes.
 */
using System.Collections.Generic;

namespace LanriZo.Domain
{
	public class Contact
	{
		public string Id { get; set; }

		public string FirstName { get; set; }

		public string LastName { get; set; }

		public string Email { get; set; }

		public string Phone { get; set; }

		public string RegisteredOn { get; set; }

		public string Status { get; set; }

		public string AgentNodeId { get; set; }

		public string ClientId { get; set; }

		public string PersonId { get; set; }

		public List<AgentTask> Tasks { get; set; }

		public List<AgentNote> Notes { get; set; }

		/// <summary>
		/// Returns "Contact" for every instance, whatever the data.
		/// </summary>
		public override string ToString ()
		{
			return "Contact";
		}
	}
}
