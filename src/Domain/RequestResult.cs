/*
 * Server reply envelope: Body holds the payload, and Message and SourceField carry errors.
 */
namespace LanriZo.Domain
{
	public class RequestResult<T>
	{
		public string State { get; set; }

		public T Body { get; set; }

		public string Message { get; set; }

		public string SourceField { get; set; }
	}
}
