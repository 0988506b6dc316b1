using LanriZo.Domain;
using LanriZo.Plumbing;
using LanriZo.ViewModels;
using LanriZo.ViewModels.Contracts;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace LanriZo.Data
{
    /// <summary>
    /// Holds the partner list loaded once by Init. PartnerList stays null until Init finishes, and
    /// after a failed status.
    /// </summary>
    public class PartnerHelper
    {
        List<Partner> partnerList; 
        public List<Partner> PartnerList { get { return partnerList; } }

        private static readonly Lazy<PartnerHelper> instance = new Lazy<PartnerHelper>(() => new PartnerHelper());
        public static PartnerHelper Instance { get { return instance.Value; } }

        public PartnerHelper()
        {
        }

        /// <summary>
        /// Returns the loading task, which a caller may await before it reads the getters.
        /// The result is not wrapped in RequestResult, unlike the other services.
        /// </summary>
        public async Task Init()
        {

			string method = "/api/partner";
            var url = Constants.PartnerUrl + method;
			AuthenticationProvider.Instance.setHeader(method);

            try
            {
                
            var request = await AuthenticationProvider.Instance.CurrentClient.GetAsync( url);

            if (request.IsSuccessStatusCode)
            {
                var data = await request.Content.ReadAsStringAsync();
                partnerList = JsonConvert.DeserializeObject<List<Partner>>(data);

            }
            }
            catch (Exception)
            {
                // On an exception the list becomes empty, but a failed status leaves it unchanged,
                // possibly null.
                partnerList = new List<Partner>();
            }
        }


        /// <summary>
        /// Gives null when the list is not loaded or no partner has that name. The same holds for
        /// the getters below.
        /// </summary>
        public string getPartner(string name = "World Financial Group")
        {
           var item =  this.partnerList?.Where(p => p.Name == name).FirstOrDefault();
            return  item?.Id;
        }

        public string getPartnerCode(string name = "World Financial Group")
        {
            var item = this.partnerList?.Where(p => p.Name == name).FirstOrDefault();
            return item?.Code;
        }

        public string getPartnerTypeCode(string name = "World Financial Group")
        {
            var item = this.partnerList?.Where(p => p.Name == name).FirstOrDefault();
            return item?.TypeCode;
        }

        public string getPartnerById(string id)
        {
            var item = this.partnerList?.Where(p => p.Id == id).FirstOrDefault();
            return item?.Name;
        }
    }
}
