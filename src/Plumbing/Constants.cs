/*
 * Central place for service endpoints and fixed keys, most of them chosen per environment. Every
 * environment-dependent property is computed on each read from the AuthenticationProvider
 * singleton, so a change to its endPoints or isDev value applies to the next request. endPoints
 * values 0, 1, 2 and 3 select production, development, test and the local machine. The Vault
 * properties follow isDev instead, except for the local case of VaultUrl. getUrl lets data code
 * pick a base URL by ConstantType rather than by naming a property.
 */
using System;
using LanriZo.Data;
using Xamarin.Forms;

namespace LanriZo.Plumbing
{
    public class Constants
    {
        /// <summary>
        /// Depends on isDev alone, not on endPoints; SettingViewModel.isDev writes the same flag.
        /// </summary>
        public static string Vault_key
        {
            get
            {
                return AuthenticationProvider.Instance.isDev ? "YOUR_VAULT_DEV_KEY" : "YOUR_VAULT_PROD_KEY";
            }
        }

        /// <summary>
        /// Chosen by the same isDev test as Vault_key. The returned text already starts with the
        /// word basic and a space, so callers should not add a scheme of their own.
        /// </summary>
        public static string Vault_AppSecret
        {
            get
            {
                return AuthenticationProvider.Instance.isDev ? "basic YOUR_VAULT_DEV_APP_SECRET" : "basic YOUR_VAULT_PROD_APP_SECRET";
            }
        }

        public static string Environment
        {
            get
            {
                string environment = string.Empty;

                // Only endPoints 0, 1 and 2 have a name; 3 and any other value leave the empty
                // string.
                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0:  //prod
                        environment = "Prod";
                        break;
                    case 1: //dev
                        environment = "Dev";
                        break;
                    case 2: //test
                        environment = "test";
                        break;
                }
                return environment;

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
                // Only the local-machine case reads endPoints. For 0, 1, 2 and any other value the
                // host is picked by isDev, so the test endpoint setting still reaches the
                // development or production Vault, depending on that flag.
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
        /// Base URL of the agent service; NetlLawUrl and getUrl both return it.
        /// </summary>
        public static string EvviTecUrl
        {
            get
            {
                string agentsUrl = string.Empty;

                // Any endPoints value outside 0 to 3 falls back to the development host, the same
                // fallback that PartnerUrl, PaymentsUrl and ClientUrl use.
                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0:  //prod
                        agentsUrl = "https://agent-api.example";
                        break;
                    case 1: //dev
                        agentsUrl = "http://agent-service-dev.example";
                        break;
                    case 2: //test
                        agentsUrl = "http://agent-api-test.example";
                        break;
                    case 3: //this machine
                        agentsUrl = "http://localhost:5080";
                        break;
                    default:
                        agentsUrl = "http://agent-service-dev.example";
                        break;
                }
                return agentsUrl;
            }
        }

        public static string PartnerUrl
        {


            get
            {
                string partnersUrl = string.Empty;

                // Same four-way choice as EvviTecUrl, here with the partner hosts.
                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0: //prod
                        partnersUrl = "https://partner-api.example";
                        break;
                    case 1: //dev
                        partnersUrl = "http://partner-service.example";
                        break;
                    case 2: //test
                        partnersUrl = "http://partner-api-test.example";
                        break;
                    case 3: //this machine
                        partnersUrl = "http://localhost:5080";
                        break;
                    default:
                        partnersUrl = "http://partner-service.example";
                        break;
                }
                return partnersUrl;
            }
        }

        public static string PaymentsUrl
        {
            get
            {
                string paymentsUrl = string.Empty;

                // Same four-way choice with the payment hosts; an unknown value gives the
                // development payment host.
                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0:                     //prod
                        paymentsUrl = "https://payment-api.example";
                        break;
                    case 1:                       //dev
                        paymentsUrl = "http://payment-service-dev.example";
                        break;
                    case 2:                       //test
                        paymentsUrl = "http://payment-api-test.example";
                        break;
                    case 3: //this machine
                        paymentsUrl = "http://localhost:5080";
                        break;
                    default:
                        paymentsUrl = "http://payment-service-dev.example";
                        break;
                }
                return paymentsUrl;


            }



        }

        public static string ClientUrl
        {

            get
            {
                
                string clientsUrl = string.Empty;

                // Same four-way choice with the client hosts.
                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0:  //prod
                        clientsUrl = "https://client-api.example";
                        break;
                    case 1: //dev
                        clientsUrl = "http://client-service-dev.example";
                        break;
                    case 2://test
                        clientsUrl = "http://client-api-test.example";
                        break;
                    case 3: //this machine
                        clientsUrl = "http://localhost:5080";
                        break;
                    default:
                        clientsUrl = "http://client-service-dev.example";
                        break;
                }
                return clientsUrl;



            }


        }

        public static string PlanId
        {
            get
            {
                string planId = string.Empty;

                // Every branch yields the same identifier, so the result does not vary with
                // endPoints.
                switch (AuthenticationProvider.Instance.endPoints)
                {
                    case 0:// prod
                        planId = "98243e56-c6ba-4b07-a0bc-5265d3fc6b8b";
                        break;
                    case 1://dev
                        planId = "98243e56-c6ba-4b07-a0bc-5265d3fc6b8b";
                        break;
                    case 2://test
                        planId = "98243e56-c6ba-4b07-a0bc-5265d3fc6b8b";
                        break;
                    default:
                        planId = "98243e56-c6ba-4b07-a0bc-5265d3fc6b8b";
                        break;
                }
                return planId;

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
        /// Maps a ConstantType to its base URL; Agent and any unlisted value both resolve to
        /// EvviTecUrl. For example, ConstantType.Payment with endPoints 2 returns the test payment
        /// host.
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
