/*
 * Loads the list of states into a shared instance. Init is async void, so callers cannot await it.
 * StatesList reads null until the response arrives, keeps its old value on a failed status, and
 * becomes an empty list after an exception.
 */
using LanriZo.Domain;
using LanriZo.Plumbing;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;

namespace LanriZo.Data
{
    public class StateHelper
    {

		List<State> statesList;
		public List<State> StatesList { get { return statesList; } }

		private static readonly Lazy<StateHelper> instance = new Lazy<StateHelper>(() => new StateHelper());
		public static StateHelper Instance { get { return instance.Value; } }

		public StateHelper()
        {
        }

        public async void Init()
        {

			string method = "/api/agent/states";
			var url = Constants.NetlLawUrl + method;
			AuthenticationProvider.Instance.setHeader(method);

			try
			{

				var request = await AuthenticationProvider.Instance.CurrentClient.GetAsync(url);

				if (request.IsSuccessStatusCode)
				{
					var data = await request.Content.ReadAsStringAsync();
					var result = JsonConvert.DeserializeObject<RequestResult<List<State>>>(data);

					statesList = result.Body;

				}
			}
			catch (Exception)
			{
				statesList = new List<State>();
			}
        }  
    }
}
