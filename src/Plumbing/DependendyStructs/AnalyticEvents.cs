/*
 * Supplies fixed analytics event names through static getter-only properties, grouped as payment
 * flow steps, registration, sign-in, client invitation, plan sales and registration page names.
 */
namespace LanriZo.Plumbing.DependendyStructs
{
    public class AnalyticEvents
    {
        /// <summary>
        /// The returned text, not the property name, is what callers get, so editing a string
        /// changes the event name everywhere it is used while renaming a property does not.
        /// </summary>
        public static string NextPlans { get { return "Plan Next"; } }
        public static string NextPaymentTerms { get { return "Payment Option Next"; } }
        public static string NextPaymentInfo { get { return "Payment Info Next"; } }
        public static string NextConfirmation { get { return "Confirm Payemnt Next"; } }
        public static string TransactionApproved { get { return "Transaction Approved"; } }
        public static string TransactionDeclined { get { return "Transaction declined"; } }
        public static string BeganRegistration { get { return "Began Registration"; } }
        public static string CompleteRegistration { get { return "Completed Registration"; } }

        public static string LogIn { get { return "Logged In"; } }
        public static string ForgotPassword { get { return "Forgot Password"; } }

        public static string InviteClient { get { return "Invited Client"; } }
        public static string RegisterClient { get { return "Started Registering Client"; } }
        public static string TrialClient { get { return "Trial Client"; } }

        public static string PurchasedPlan { get { return "Purchased Plan"; } }
        public static string SoldPlan { get { return "Sold Plan"; } }

        /// <summary>
        /// These four values read as page titles rather than actions; the property name and its
        /// text need not match, as with RegistrationPageInfo returning "Email and Password".
        /// </summary>
        public static string RegistrationPageInfo { get { return "Email and Password"; } }
        public static string RegistrationPageZALTANEX { get { return "ZALTANEX ID and SMD Email"; } }
        public static string RegistrationPagePersonal { get { return "Profile"; } }
        public static string RegistrationPageInvite { get { return "Send First Invite"; } }
    }
}
