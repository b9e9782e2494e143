using System;
using System.Linq;
using System.Net;
using Newtonsoft.Json;
using Jaltelio.Common.CommonCore.Configuration;
using Jaltelio.Common.Logic.SoftwareAccessHelper;

namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisPwd
{
    /// <summary>
	/// Meter password handling externally (db).
	/// </summary>
	[Serializable]
    public static class MeterPwdHandlerDb
    {
        /// <summary>
        /// True only for a non-empty JSON string reply; an empty id, empty reply or any exception
        /// gives false and an empty password.
        /// </summary>
        public static bool GetPasswordFromDb(string pcbId, out string password)
        {
            password = "";

            if (string.IsNullOrEmpty(pcbId))
                return false;

			try
			{
				string r = LocalWebRequest.GetRequest(ServiceUrls.GenesisGetPasswordServiceUrl() + pcbId, 20000);
				password = JsonConvert.DeserializeObject<string>(r);

				if (string.IsNullOrEmpty(password))
				{
					password = "";
					return false;
				}
			}
			catch (Exception e)
			{
				password = "";
				return false;
			}

            return true;
        }

        public static bool SetPwdFromSkeletonToLvl8inDd(string pcbId, MeterPwdDb passwordContainer)
        {
			try
			{
				// Sends the last password entry as UTF-8; an empty list throws, which ends in
				// false.
				string pw = System.Text.Encoding.UTF8.GetString(passwordContainer.ListOfPasswords.Last());
				string stored = LocalWebRequest.GetRequest(ServiceUrls.GenesisSetPasswordServiceUrl() + pcbId + "&Password=" + pw, 8000);
                // Success is judged only by the reply containing "store", in any case.
                if (stored.ToLower().Contains("store"))
					return true;
				else
					return false;
            }
			catch (Exception e)
			{
				return false;
			}
		}

		public static bool RequestPwdFileFromDb(string pcbId, out MeterPwdDb passwordContainer)
		{
			passwordContainer = new MeterPwdDb() { };

			try
			{
				string response = LocalWebRequest.GetRequestWithError(ServiceUrls.GenesisGetPasswordContainerServiceUrl() + pcbId, out int error, 80000, null, true);
				// An enum's hash code is its underlying value, so this checks for 200.
				if (error == HttpStatusCode.OK.GetHashCode())
				{
					passwordContainer = JsonConvert.DeserializeObject<MeterPwdDb>(response);

					return true;
				}
			}
			catch (Exception)
			{
			}

			return false;
		}
	}
}
