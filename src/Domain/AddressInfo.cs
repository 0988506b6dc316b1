/*
 * Holds a postal address as six plain strings; ViewModelExtensions fills four of them from payment
 * form input.
 */
namespace LanriZo.Domain
{
    public class AddressInfo
    {
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string City { get; set; }
        public string State { get; set; }
        public string ZipCode { get; set; }
        public string Country { get; set; }
    }
}
