/*
 * Supplies fixed key names for analytics attributes through static getter-only properties, so
 * callers share one spelling of each key; the first group names user and profile fields and the
 * second names purchase amounts.
 */
namespace LanriZo.Plumbing.DependendyStructs
{
    public class AnalyticAttributes
    {
        public static string ZALTANEX { get { return "ZALTANEX"; } }
        public static string AgentID { get { return "questId"; } }
        public static string UserId { get { return "userId"; } }
        public static string promocode { get { return "promocode"; } }
        public static string FirstName { get { return "firstName"; } }
        public static string LastName { get { return "lastName"; } }
        public static string Phone { get { return "phone"; } }
        public static string Email { get { return "email"; } }

        public static string Revenue { get { return "revenue"; } }
        public static string Price { get { return "price"; } }
        public static string Currency { get { return "currency"; } }
    }
}
