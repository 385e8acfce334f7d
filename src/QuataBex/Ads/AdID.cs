/*
 * Holds a fixed table of ad identifiers keyed by name and looks them up for AdManager: the app id,
 * and a placement id found from an ad name.
 */
using System.Collections.Generic;

namespace QuataBex.Ads
{
    public class AdID
    {
        /// <summary>
        /// for log.
        /// </summary>
        public static string tagForLog = "GDT_UNITY_LOG";

        private Dictionary<string, string> ID;

        private string config = "AndroidConfig.xml";

        public AdID()
        {
            ID = new Dictionary<string, string>();
            ID.Add("appid", "YOUR_GDT_APP_ID");
            ID.Add("rebornPosId", "YOUR_REBORN_POS_ID");
        }

        /// <summary>
        /// 获取AppID
        /// </summary>
        internal string GetAppId()
        {
            return ID["appid"];
        }
        /// <summary>
        /// 获取PosId
        /// </summary>
        internal string GetPosId(string adName)
        {
            // For example, adName "reborn" builds the key "rebornPosId"; any name without an entry
            // returns the string "error", which AdManager checks for.
            string key = adName + "PosId";
            if (ID.ContainsKey(key))
            {
                return ID[key];
            }
            return "error";
        }
    }
}
