// Server stand-in: the pricing tool (ProjectManager.pricingToolUrl + "getVersion" / "getItemData"): the version and the
// items of data/pricing_items.json, encrypted with the pricing tool's key.
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    static class PricingToolRoutes
    {
        const string KEY = "<PRICING_DATA_KEY_PLACEHOLDER32>", IV = "<PRICING_IV_16B>";

        [Route("/rgamesapi/pricingTool/getVersion")]
        static Reply Version(GameServer server, Request request)
        {
            return new Reply(ServerCrypto.Encrypt(new JObject { ["Version"] = JObject.Parse(server.ReadData("pricing_items.json"))["version"] }.ToString(), KEY, IV));
        }

        [Route("/rgamesapi/pricingTool/getItemData")]
        static Reply Items(GameServer server, Request request)
        {
            return new Reply(ServerCrypto.Encrypt(JObject.Parse(server.ReadData("pricing_items.json"))["items"].ToString(), KEY, IV));
        }
    }
}
