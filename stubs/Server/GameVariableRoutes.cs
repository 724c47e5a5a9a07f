// Server stand-in: the game-variable service (getGameVariable) and its CDN. The answer is data/game_variables.json
// with status, each file's cdnUrl and the MD5 of data/<name>, AES (CBC, PKCS7) encrypted and sent as Base64 text;
// a CDN file is zlib-compressed and/or encrypted (then Base64) as its flags say.
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    public static class GameVariableRoutes
    {
        [Route("/rgamesapi/getGameVariable")]
        static Reply GetGameVariable(GameServer server, Request request)
        {
            JObject answer = JObject.Parse(server.ReadData("game_variables.json"));
            answer["status"] = "ok";
            foreach (JObject file in answer["files"])
            {
                string path = CdnPath(server, (string)file["name"]);
                file["cdnUrl"] = "http://cdn.gamesbackend.example/rgamesapi/cdnFile?name=" + Uri.EscapeDataString((string)file["name"]);
                file["md5"] = File.Exists(path) ? Convert.ToHexStringLower(MD5.HashData(File.ReadAllBytes(path))) : string.Empty;
            }
            return new Reply(Convert.ToBase64String(Encrypt(server, Encoding.UTF8.GetBytes(answer.ToString(Formatting.None)))));
        }

        [Route("/rgamesapi/cdnFile")]
        static Reply CdnFile(GameServer server, Request request)
        {
            string name;
            request.Query.TryGetValue("name", out name);
            JObject file = JObject.Parse(server.ReadData("game_variables.json"))["files"].Children<JObject>()
                .FirstOrDefault(f => (string)f["name"] == name);
            if (file == null || !File.Exists(CdnPath(server, name))) return new Reply("not found") { Status = 404, ContentType = "text/plain" };
            byte[] body = File.ReadAllBytes(CdnPath(server, name));
            bool compressed = (string)file["isCompressed"] == "yes", encrypted = (string)file["isEncrypted"] == "yes";
            if (compressed)
            {
                MemoryStream zipped = new MemoryStream();
                using (ZLibStream zlib = new ZLibStream(zipped, CompressionLevel.Optimal)) zlib.Write(body, 0, body.Length);
                body = zipped.ToArray();
            }
            if (encrypted) body = Encrypt(server, body);
            if (compressed || encrypted) body = Encoding.ASCII.GetBytes(Convert.ToBase64String(body));
            return new Reply(body, "text/plain");
        }

        static string CdnPath(GameServer server, string name) { return Path.Combine(server.DataFolder, Path.GetFileName(name)); }

        static byte[] Encrypt(GameServer server, byte[] data)
        {
            ServerCrypto.Keys keys = server.State<ServerCrypto.Keys>();
            return ServerCrypto.Encrypt(data, keys.Key, keys.IV);
        }
    }
}
