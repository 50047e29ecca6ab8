using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Horoscope
{
    /// <summary>GlobalState's calls to the sign-in service (through CalculationHelpers.PostApiRequest).</summary>
    public static partial class GlobalState
    {
        /// <summary>
        /// Asks the sign-in service for the signed-in user's current cloud data file and keeps its
        /// name in ServerMessage (the service answers as for RenameCurrentFileName: [{Status, Message}]).
        /// </summary>
        public static void FetchServerMessage()
        {
            try
            {
                string content = new CalculationHelpers().PostApiRequest("GetCurrentFileName", "username=" + CurrentUserName);
                if (string.IsNullOrEmpty(content))
                {
                    return;
                }
                JArray result = (JArray)JsonConvert.DeserializeObject(content);
                if ((int)((JObject)result[0]).GetValue("Status") == 1)
                {
                    ServerMessage = (string)((JObject)result[0]).GetValue("Message");
                }
            }
            catch (Exception)
            {
            }
        }

    }
}
