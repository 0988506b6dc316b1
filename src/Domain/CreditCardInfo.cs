/*
 * Card payment details with a billing address; the expiration month and year are stored as
 * strings.
 */
namespace LanriZo.Domain
{
	public class CreditCardInfo
	{
		public string CardNumber { get; set; }

		public string CardHolder { get; set; }

		public string ExpirationMonth { get; set; }

		public string ExpirationYear { get; set; }

		public string CVV { get; set; }

		public AddressInfo Address { get; set; }
	}
}
