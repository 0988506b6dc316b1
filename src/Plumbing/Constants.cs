using System;
using LanriZo.Data;
using Xamarin.Forms;

namespace LanriZo.Plumbing
{
    /// <summary>
    /// Every getter reads AuthenticationProvider at the moment it is called, so changing isDev or
    /// endPoints takes effect on the next read.
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// The Vault values follow only isDev, not endPoints, so endPoints 2 (test) uses the
        /// production vault unless isDev is also set.
        /// </summary>
        public static string Vault_key
        {
            get
            {
                return AuthenticationProvider.Instance.isDev ? "YOUR_VAULT_DEV_KEY" : "YOUR_VAULT_PROD_KEY";
            }
        }

        public static string Vault_AppSecret
        {
            get
            {
                // The value already starts with the "basic " scheme word, so callers should not
                // add one.
                return AuthenticationProvider.Instance.isDev ? "basic YOUR_VAULT_DEV_APP_SECRET" : "basic YOUR_VAULT_PROD_APP_SECRET";
            }
        }

        /// <summary>
        /// endPoints values 0, 1 and 2 give "Prod", "Dev" and "test". Any other value yields an
        /// empty string here, while the URL getters below fall back to dev.
        /// </summary>
        public static string Environment
        {
            get
            {
                string dev = string.Empty;

                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0:  //prod
                        dev = "Prod";
                        break;
                    case 1: //dev
                        dev = "Dev";
                        break;
                    case 2: //test
                        dev = "test";
                        break;
                }
                return dev;

            }


        }

        public static string GooglePlusUrl { get; } = "";
        public static string GooglePlusKey { get; } = "";
        public static string LinkedInUrl { get; } = "";
        public static string LinkedInKey { get; } = "";

        public static string VaultUrl
        {
            get
            {
                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 3: //this machine
                        return "http://localhost:5080";
                    default:
                        return AuthenticationProvider.Instance.isDev ? "https://vault-api-dev.example" : "https://vault-api.example";
                }
            }
        }

        /// <summary>
        /// The agent service's base URL under the name the data providers use.
        /// </summary>
        public static string NetlLawUrl
        {
            get
            {
                return EvviTecUrl;
            }
        }

        /// <summary>
        /// Base URL of the agent service. Production uses https and dev and test use http, and an
        /// unknown endPoints value falls back to the dev address.
        /// </summary>
        public static string EvviTecUrl
        {
            get
            {
                string agentsůěPröď = string.Empty;

                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0:  //prod
                        agentsůěPröď = "https://agent-api.example";
                        break;
                    case 1: //dev
                        agentsůěPröď = "http://agent-service-dev.example";
                        break;
                    case 2: //test
                        agentsůěPröď = "http://agent-api-test.example";
                        break;
                    case 3: //this machine
                        agentsůěPröď = "http://localhost:5080";
                        break;
                    default:
                        agentsůěPröď = "http://agent-service-dev.example";
                        break;
                }
                return agentsůěPröď;
            }
        }

        /// <summary>
        /// Same per-environment selection for the partner service, with an unknown value falling
        /// back to the dev address.
        /// </summary>
        public static string PartnerUrl
        {


            get
            {
                string partnersůěPröď = string.Empty;

                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0: //prod
                        partnersůěPröď = "https://partner-api.example";
                        break;
                    case 1: //dev
                        partnersůěPröď = "http://partner-service.example";
                        break;
                    case 2: //test
                        partnersůěPröď = "http://partner-api-test.example";
                        break;
                    case 3: //this machine
                        partnersůěPröď = "http://localhost:5080";
                        break;
                    default:
                        partnersůěPröď = "http://partner-service.example";
                        break;
                }
                return partnersůěPröď;
            }
        }

        public static string PaymentsUrl
        {
            get
            {
                string paymentsůěPröď = string.Empty;

                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0:                     //prod
                        paymentsůěPröď = "https://payment-api.example";
                        break;
                    case 1:                       //dev
                        paymentsůěPröď = "http://payment-service-dev.example";
                        break;
                    case 2:                       //test
                        paymentsůěPröď = "http://payment-api-test.example";
                        break;
                    case 3: //this machine
                        paymentsůěPröď = "http://localhost:5080";
                        break;
                    default:
                        paymentsůěPröď = "http://payment-service-dev.example";
                        break;
                }
                return paymentsůěPröď;


            }



        }

        public static string ClientUrl
        {

            get
            {
                
                string clientsůěPröď = string.Empty;

                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0:  //prod
                        clientsůěPröď = "https://client-api.example";
                        break;
                    case 1: //dev
                        clientsůěPröď = "http://client-service-dev.example";
                        break;
                    case 2://test
                        clientsůěPröď = "http://client-api-test.example";
                        break;
                    case 3: //this machine
                        clientsůěPröď = "http://localhost:5080";
                        break;
                    default:
                        clientsůěPröď = "http://client-service-dev.example";
                        break;
                }
                return clientsůěPröď;



            }


        }

        /// <summary>
        /// Every environment returns the same identifier.
        /// </summary>
        public static string PlanId
        {
            get
            {
                string PlanIddgdsbvdsb = string.Empty;

                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0:// prod
                        PlanIddgdsbvdsb = "98243e56-c6ba-4b07-a0bc-5265d3fc6b8b";
                        break;
                    case 1://dev
                        PlanIddgdsbvdsb = "98243e56-c6ba-4b07-a0bc-5265d3fc6b8b";
                        break;
                    case 2://test
                        PlanIddgdsbvdsb = "98243e56-c6ba-4b07-a0bc-5265d3fc6b8b";
                        break;
                    default:
                        PlanIddgdsbvdsb = "98243e56-c6ba-4b07-a0bc-5265d3fc6b8b";
                        break;
                }
                return PlanIddgdsbvdsb;

            }
        }

        public static string VideoUrl
        {
            get
            {
                
                return  "https://media.example/overview.mp4";
            }
        }

        /// <summary>
        /// Maps a service kind to its current base URL, and any unlisted kind falls back to the
        /// agent URL.
        /// </summary>
        public static string getUrl (ConstantType item)
        {
            string url;
            switch (item)
            {
                case ConstantType.Agent:
                    url = EvviTecUrl;
                    break;
                case ConstantType.Partner:
                    url = PartnerUrl;
                    break;
                case ConstantType.Payment:
                    url = PaymentsUrl;
                    break;
                case ConstantType.Client:
                    url = ClientUrl;
                    break;
                default:
                    url = EvviTecUrl;
                    break;
            }
            return url;
        }

        public static string SuperUser { get; } = "superadmin";

        public static string NorveTixKey { get; } = "YOUR_API_KEY";

        public static string NorveTixValue { get; } = "YOUR_API_SECRET";

        public static string specialHeader { get; } = "clientregistration";
    }
}
