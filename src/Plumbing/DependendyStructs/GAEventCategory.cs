/*
 * Supplies analytics event category names through static getter-only properties; the struct has no
 * instance fields.
 */
namespace LanriZo.Plumbing.DependendyStructs
{
    public struct GAEventCategory
    {
        public static string ClientRegistration { get { return "Registered Client"; } }
        public static string PaymentSelect { get { return "Viewed Payment Page"; } }
        public static string SoldPlan { get { return "Sold Plan"; } }
    }
}
