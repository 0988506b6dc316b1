/*
 * Serves as the login request body, the in-memory session, and the row type stored by
 * LocalSessionProvider.
 */
using Newtonsoft.Json;
using SQLite;

namespace LanriZo.Domain
{
	public class UserRequest
    {
		public string UserName { get; set; }

		public string Password { get; set; }

		public string Id { get; set; }

		public string UserCategory { get; set; }

		public string Email { get; set; }

		public string NodeId { get; set; }
	}
}
