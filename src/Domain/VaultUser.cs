/*
 * Vault user shape for JSON. Each JsonProperty matches its C# name, and UserCategory is an int
 * here but a string in UserRequest.
 */
using Newtonsoft.Json;

namespace LanriZo.Domain
{
	public class VaultUser
    {

        [JsonProperty("Id")]
		public string Id { get; set; }

		[JsonProperty("UserName")]
		public string UserName { get; set; }

		[JsonProperty("UserCategory")]
		public int UserCategory { get; set; }

		[JsonProperty("Address")]
		public string Address { get; set; }

    }


}
