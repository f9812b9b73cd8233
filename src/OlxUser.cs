/*
 * Maps JSON whose top-level "data" property holds the user data.
 */
using Newtonsoft.Json;

namespace Obsalin
{
    public class OlxUser
    {
        [JsonProperty("data")]
        public OlxUserData Data { get; set; }
    }
}
