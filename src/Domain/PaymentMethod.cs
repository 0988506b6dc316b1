/*
 * Holds either card or bank-account payment details, each in its own property.
 */
namespace LanriZo.Domain
{
	public class PaymentMethod
	{
		public CreditCardInfo CreditCard { get; set; }

		public ECheckInfo ECheck { get; set; }
	}
}
