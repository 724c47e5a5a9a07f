// Server stand-in: QR code checks (ProjectManager.qrCodeUrlDomain + "qr") and their confirmation ("qrConfirmation").
// The codes and the data each gives the game are in data/qr_codes.json; a code a player has confirmed is used up.
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    static class QRCodeRoutes
    {
        const string KEY = "YOUR_QR_ENCRYPTION_KEY_PH_32BYTE";
        const string IV = "YOUR_QR_IV_PH16B";

        class Confirmed : HashSet<string> { }

        [Route("/rgamesapi/qr")]
        static Reply Check(GameServer server, Request request)
        {
            JObject data = JObject.Parse(ServerCrypto.Decrypt((string)JObject.Parse(request.Body)["data"], KEY, IV));
            string code = (string)data["code"];
            JToken developerData = JObject.Parse(server.ReadData("qr_codes.json"))[code];
            JObject answer = new JObject { ["status"] = "error" };
            Confirmed confirmed = server.State<Confirmed>();
            lock (confirmed)
            {
                if (developerData == null) { answer["errorCode"] = "QR_INVALID"; answer["errorMessage"] = "Unknown code"; }
                else if (confirmed.Contains(code + "|" + data["uniqueId"])) { answer["errorCode"] = "QR_USED"; answer["errorMessage"] = "Code already used"; }
                else { answer["status"] = "ok"; answer["developerData"] = developerData; answer["qrCodeId"] = code; }
            }
            return new Reply(ServerCrypto.Encrypt(answer.ToString(), KEY, IV));
        }

        /// <summary>The client sends the confirmation's cipher text in "data", as the check sends its own.</summary>
        [Route("/rgamesapi/qrConfirmation")]
        static Reply Confirm(GameServer server, Request request)
        {
            string cipher = (string)JObject.Parse(request.Body)["data"];
            JObject ack = JObject.Parse(ServerCrypto.Decrypt(cipher, KEY, IV));
            string code = (string)ack["qrCodeId"];
            if (JObject.Parse(server.ReadData("qr_codes.json"))[code] == null) return new Reply("unknown code") { Status = 400, ContentType = "text/plain" };
            Confirmed confirmed = server.State<Confirmed>();
            lock (confirmed) confirmed.Add(code + "|" + ack["uniqueId"]);
            return new Reply(ServerCrypto.Encrypt("{\"status\":\"ok\",\"email\":" + JsonConvert.ToString((string)ack["email"]) + "}", KEY, IV));
        }
    }
}
