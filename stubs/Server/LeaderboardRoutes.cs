// Server stand-in: the game's leaderboard server (https://leaderboard.example/api/..., LeaderBoardManager). It starts
// with the players of data/leaderboard.json and keeps each submitted score (AES, the client's key) as the player's best
// of all time, of the week and of the day. A board ranks the players with points, best first, and answers the top
// count, and the asking player's own row at its rank when it is below them; the friends board only the player and the
// friends named; the minors board also ranks the minor's userScore as "Me", kept nowhere. A player without a picture
// gets the server's blank one (picture?id=).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace Stubs.Server
{
    public static class LeaderboardRoutes
    {
        const string PICTURE = "https://leaderboard.example/api/picture?id=";
        static readonly byte[] Blank = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        /// <summary>The players the server knows, by id (a test may empty it).</summary>
        public class Players : Dictionary<string, JObject> { public bool Seeded; }

        public static Players Board(GameServer server)
        {
            Players players = server.State<Players>();
            lock (players)
                if (!players.Seeded)
                {
                    players.Seeded = true;
                    foreach (JObject p in JArray.Parse(server.ReadData("leaderboard.json")))
                    {
                        p["week"] = Period(server, "weekly");
                        p["day"] = Period(server, "daily");
                        players[(string)p["id"]] = p;
                    }
                }
            return players;
        }

        static string Period(GameServer server, string type)
        {
            DateTime day = server.Now.Date;
            return (type == "weekly" ? day.AddDays(-(((int)day.DayOfWeek + 6) % 7)) : day).ToString("yyyy-MM-dd");
        }

        static long Value(GameServer server, JObject p, string type)
        {
            if (type == "global") return (long)p["point"];
            return (string)p[type == "weekly" ? "week" : "day"] == Period(server, type) ? (long)p[type] : 0;
        }

        [Route("/api/submitScore")]
        static Reply Submit(GameServer server, Request request)
        {
            ServerCrypto.Keys keys = server.State<ServerCrypto.Keys>();
            JObject data = JObject.Parse(ServerCrypto.Decrypt(request.Body, keys.Key, keys.IV));
            long point = long.Parse((string)data["point"]);
            string id = (string)data["id"];
            Players players = Board(server);
            lock (players)
            {
                JObject p;
                if (!players.TryGetValue(id, out p)) players[id] = p = new JObject { ["id"] = id, ["point"] = 0L };
                p["name"] = data["userDetail"]["name"];
                p["pic"] = data["userDetail"]["pic"];
                foreach (string type in new[] { "global", "weekly", "daily" })
                    p[type == "global" ? "point" : type] = Math.Max(Value(server, p, type), point);
                p["week"] = Period(server, "weekly");
                p["day"] = Period(server, "daily");
            }
            return new Reply("{\"status\":\"ok\"}");
        }

        [Route("/api/getLeaderboard")]
        static Reply Global(GameServer server, Request request) { return Answer(server, JObject.Parse(request.Body), null); }

        [Route("/api/getLeaderboardFriends")]
        static Reply Friends(GameServer server, Request request)
        {
            JObject body = JObject.Parse(request.Body);
            return Answer(server, body, ((string)body["friendList"] + "," + body["id"]).Split(','));
        }

        [Route("/api/getLeaderboardMinors")]
        static Reply Minors(GameServer server, Request request)
        {
            JObject body = JObject.Parse(request.Body);
            long score = (long)(double)body["userScore"];
            JObject me = new JObject { ["id"] = body["id"], ["name"] = "Me", ["pic"] = string.Empty, ["point"] = score, ["weekly"] = score, ["daily"] = score };
            me["week"] = Period(server, "weekly");
            me["day"] = Period(server, "daily");
            return Answer(server, body, null, me);
        }

        // The weekly challenge: this week's board as its players; the past weeks' winners of data/weekly_winners.json
        [Route("/api/getWeeklyChallenge")]
        static Reply WeeklyChallenge(GameServer server, Request request)
        {
            JObject body = JObject.Parse(request.Body);
            body["lbType"] = new JArray("weekly");
            JArray winners = new JArray(JArray.Parse(server.ReadData("weekly_winners.json")).Cast<JObject>()
                .Select(w => { JObject row = Row(w, (long)w["point"], (int)w["rank"]); row["startWeek"] = w["startWeek"]; row["endWeek"] = w["endWeek"]; return row; }));
            return new Reply(new JObject { ["players"] = Boards(server, body, null)["weekly"], ["winners"] = winners }.ToString());
        }

        static Reply Answer(GameServer server, JObject body, string[] only, JObject minor = null)
        {
            return new Reply(new JObject { ["status"] = "ok", ["result"] = Boards(server, body, only, minor) }.ToString());
        }

        static JObject Boards(GameServer server, JObject body, string[] only, JObject minor = null)
        {
            Players board = Board(server);
            List<JObject> players;
            lock (board) players = board.Values.Where(p => only == null || only.Contains((string)p["id"])).Select(p => (JObject)p.DeepClone()).ToList();
            if (minor != null) players.Add(minor);
            JObject result = new JObject();
            foreach (string type in body["lbType"].Values<string>())
            {
                JArray rows = new JArray();
                List<JObject> ranked = players.Where(p => Value(server, p, type) > 0).OrderByDescending(p => Value(server, p, type)).ToList();
                for (int rank = 1; rank <= ranked.Count; rank++)
                {
                    JObject p = ranked[rank - 1];
                    if (rank > (int)body["count"] && (string)p["id"] != (string)body["id"]) continue;
                    rows.Add(Row(p, Value(server, p, type), rank, p == minor));
                }
                result[type] = rows;
            }
            return result;
        }

        static JObject Row(JObject p, long point, int rank, bool minor = false)
        {
            string pic = (string)p["pic"];
            return new JObject
            {
                ["id"] = p["id"], ["point"] = point, ["rank"] = rank,
                ["userDetail"] = new JObject { ["name"] = p["name"], ["pic"] = minor || !string.IsNullOrEmpty(pic) ? pic : PICTURE + p["id"] }
            };
        }

        [Route("/api/picture")]
        static Reply Picture(GameServer server, Request request) { return new Reply(Blank, "image/png"); }
    }
}
