// Server stand-in: the game backend's receipt and subscription checks (the SDK's iapVerificationUrl and
// purchaseVerificationUrl). No receipt from this checkout is genuine, so every check refuses it, echoing what the
// request names; only a test's own call may set another answer for a route (ReceiptChecks.Answers) or delay the answers.
using System.Collections.Generic;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    public class ReceiptChecks
    {
        /// <summary>Test-only: the answer a route gives instead of its refusal, by route name.</summary>
        public readonly Dictionary<string, string> Answers = new Dictionary<string, string>();
        /// <summary>Test-only: how long each answer takes.</summary>
        public int DelayMilliseconds;
        /// <summary>What the game sent, by route name, oldest first.</summary>
        public readonly List<KeyValuePair<string, JObject>> Received = new List<KeyValuePair<string, JObject>>();
    }

    static class ReceiptRoutes
    {
        static Reply Check(GameServer server, Request request, string route, object refusal)
        {
            ReceiptChecks checks = server.State<ReceiptChecks>();
            lock (checks) checks.Received.Add(new KeyValuePair<string, JObject>(route, JObject.Parse(request.Body)));
            Thread.Sleep(checks.DelayMilliseconds);
            string answer;
            return new Reply(checks.Answers.TryGetValue(route, out answer) ? answer : JsonConvert.SerializeObject(refusal));
        }

        [Route("/rgamesapi/antipiracy")]
        static Reply Antipiracy(GameServer server, Request request)
        {
            JObject sent = JObject.Parse(request.Body);
            return Check(server, request, "antipiracy", new
            {
                gameId = (string)sent["gameId"], deviceId = (string)sent["deviceId"], transactionId = (string)sent["transactionId"],
                clientProductIds = sent["clientProductIds"], purchaseType = (string)sent["purchaseType"], receiptProductIds = new string[0],
                deviceIds = new string[0], isValid = "false", isError = "false", errorCode = "INVALID_RECEIPT", errorMessage = "Receipt not issued by the store"
            });
        }

        [Route("/rgamesapi/antipiracyAck")]
        static Reply AntipiracyAck(GameServer server, Request request)
        {
            return Check(server, request, "antipiracyAck", new { isError = "true", errorMessage = "No verified purchase with this transaction" });
        }

        [Route("/rgamesapi/getIAPDetails")]
        static Reply GetIAPDetails(GameServer server, Request request)
        {
            return Check(server, request, "getIAPDetails", new { isValid = false, errorMessage = "Receipt not issued by the store" });
        }

        [Route("/rgamesapi/android/checkSubscription")]
        static Reply CheckSubscription(GameServer server, Request request)
        {
            return Check(server, request, "checkSubscription", new
            {
                isValid = false, isSubscription = true, receiptProductId = (string)JObject.Parse(request.Body)["productId"],
                expiryTimeMillis = 0, reasonForNotValid = "Receipt not issued by the store"
            });
        }

        [Route("/rgamesapi/purchases/android/updateUserId")]
        static Reply UpdateUserId(GameServer server, Request request)
        {
            return Check(server, request, "updateUserId", new { isError = true, errorMessage = "No verified subscription on this device" });
        }
    }
}
