using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Linq.Expressions;
using Newtonsoft.Json;
using Jaltelio.Common.CommonCore.Configuration;
using Jaltelio.Common.Logic.SoftwareAccessHelper;


namespace Jaltelio.Common.Hardware.WaterMeter.Genesis.GenesisPwd
{
    /// <summary>
    /// Static helpers over the password web service; each call catches every exception and reports
    /// the outcome only through its bool result.
    /// </summary>
    public static partial class MeterPwdHandlerDb
    {
        /// <summary>
        /// Извлича от базата паролата за конкретния водомер.
        /// True only for a non-empty JSON string reply; an empty id, empty reply or any exception
        /// gives false and an empty password.
        /// </summary>
        public static bool GetPasswordFromDb(string pcbId, out string password)
        {
            password = "";

            // Null or empty ID fails before any request is made, leaving password empty.
            if (string.IsNullOrEmpty(pcbId))
            {
                return false;
            }

            try
            {
                string serviceUrl = ServiceUrls.GenesisGetPasswordServiceUrl();

                string response_str = LocalWebRequest.GetRequest(serviceUrl + Uri.EscapeDataString(pcbId), 20000, null, false);

                // The body must be a JSON string literal; any other shape throws and lands in the
                // catch below.
                password = JsonConvert.DeserializeObject<string>(response_str);

                // A null or empty result counts as failure, so callers always get "" rather than
                // null on false.
                if (string.IsNullOrEmpty(password))
                {
                    password = "";
                    return false;
                }
            }
            catch (System.Exception)
            {
                password = "";
                return false;
            }

            return true;

        }

        /// <summary>
        /// Записва в базата паролата за нива 8 на водомер.
        /// </summary>
        /// <param name="pcbId">PCBID от водомера</param>
        /// <param name="passwordContainer">Контейнера на водомера.</param>
        /// <returns></returns>
        public static bool SetPwdFromSkeletonToLvl8inDd(string pcbId, MeterPwdDb passwordContainer)
        {
            try
            {
                // Sends the last entry of ListOfPasswords, decoded as UTF-8; an empty list makes
                // Last() throw, which returns false.
                string pwd = Encoding.UTF8.GetString(passwordContainer.ListOfPasswords.Last());

                string serviceUrl = ServiceUrls.GenesisSetPasswordServiceUrl();

                string response_str = LocalWebRequest.GetRequest(serviceUrl + Uri.EscapeDataString(pcbId) + "&Password=" + Uri.EscapeDataString(pwd), 8000, null, false);

                // Success is judged only by the reply text containing "store", case-insensitively;
                // any other reply returns false.
                if (response_str.ToLower().Contains("store"))
                {
                    return true;
                }

            }
            catch (System.Exception)
            {
                return false;
            }

            return false;
        }

        public static bool RequestPwdFileFromDb(string pcbId, out MeterPwdDb passwordContainer)
        {
            // Callers get a non-null empty container on failure.
            passwordContainer = new MeterPwdDb();

            try
            {
                string serviceUrl = ServiceUrls.GenesisGetPasswordContainerServiceUrl();

                string response_str = LocalWebRequest.GetRequestWithError(serviceUrl + Uri.EscapeDataString(pcbId), out int httpReponseStatus, 80000, null, true);
                
                // An enum's hash code is its underlying value, so this checks for 200.
                // Only HTTP 200 is accepted; any other status returns false without parsing the
                // body.
                if (httpReponseStatus == HttpStatusCode.OK.GetHashCode())
                {
                    passwordContainer = JsonConvert.DeserializeObject<MeterPwdDb>(response_str);

                    return true;
                }
            }
            catch (System.Exception)
            {
                return false;
            }

            return false;
        }




    }
}
