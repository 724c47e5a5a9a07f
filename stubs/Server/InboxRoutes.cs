// Server stand-in: the reward inbox (ProjectManager.inboxSystemUrl) and its images. The rewards are those of
// data/inbox_rewards.json, in the fields the client parses; their create_ts and expire_ts there are millis from the
// server's now. A client that already holds the current rewardVersion gets the list empty and keeps its saved copy.
// A status in the data file stands (a failing server); else the answer says ok.
using System;
using System.IO;
using System.Security.Cryptography;
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    static class InboxRoutes
    {
        [Route("/rgamesapi/getRewardList")]
        static Reply RewardList(GameServer server, Request request)
        {
            JObject answer = JObject.Parse(server.ReadData("inbox_rewards.json"));
            long now = (long)(server.Now - DateTime.UnixEpoch).TotalMilliseconds;
            answer["status"] = answer["status"] ?? "ok";
            answer["serverTime"] = now;
            if ((string)JObject.Parse(request.Body)["rewardVersion"] == (string)answer["rewardVersion"]) answer["rewardResponseList"] = new JArray();
            foreach (JToken reward in answer["rewardResponseList"])
            {
                reward["create_ts"] = now + (long)reward["create_ts"];
                reward["expire_ts"] = now + (long)reward["expire_ts"];
            }
            ServerCrypto.Keys keys = server.State<ServerCrypto.Keys>();
            return new Reply(ServerCrypto.Encrypt(answer.ToString(), keys.Key, keys.IV));
        }

        [Route("/rgamesapi/inboxImage")]
        static Reply Image(GameServer server, Request request)
        {
            string path = Path.Combine(server.DataFolder, "inbox", Path.GetFileName(request.Query["name"]));
            if (!File.Exists(path)) return new Reply("not found") { Status = 404, ContentType = "text/plain" };
            byte[] image = File.ReadAllBytes(path);
            Reply reply = new Reply(request.Method == "HEAD" ? new byte[0] : image, "image/png");
            reply.Headers["ETag"] = "\"" + Convert.ToHexString(MD5.HashData(image)) + "\"";
            return reply;
        }
    }
}
