/*
 * Bank-account payment details with a billing address and an integer Type field.
 */
using System;
namespace LanriZo.Domain
{
	public class ECheckInfo
	{
		public string RoutingNumber { get; set; }

		public string AccountHolder { get; set; }

		public string AccountNumber { get; set; }

		public string BankName { get; set; }

		public int Type { get; set; }

		public AddressInfo Address { get; set; }
	}
}
