/*
 * Request type with no members; it serializes as an empty object.
 */
namespace LanriZo.Domain
{
	public class PostDocumentRequest
	{
		public PostDocumentRequest ()
		{
		}
	}
}
