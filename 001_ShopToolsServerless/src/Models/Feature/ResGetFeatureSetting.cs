/*
 * Json.NET shapes for a feature-settings reply, mapping its snake_case keys onto a list of named
 * on/off flags.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace ShopToolsServerless.Models.Feature
{
    public class ResGetFeatureSetting
    {
        [JsonProperty("app_name")]
        public string AppName { get; set; }

        [JsonProperty("feature_settings")]
        public List<FeatureSettings> FeatureSettings { get; set; }
    }

    public class FeatureSettings
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// A missing "active" key leaves the flag false.
        /// </summary>
        [JsonProperty("active")]
        public bool Active { get; set; }
    }

    public static class FeatureNames
    {
        /// <summary>
        /// Holds "jalratro_wallet", in the same form as a Name value.
        /// </summary>
        public static string JalratroWallet = "jalratro_wallet";
    }
}
