// Stand-in for the game server, which is not rebuilt: an HTTP server on localhost, at a free port,
// answering the two raid requests from the data it is started with (players by token, guilds'
// members, members' characters). An unknown token or a level out of range is refused.
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Web;

public class GameServer {
	public readonly JsonObject data;
	readonly HttpListener listener = new HttpListener();
	public string url;

	public GameServer(JsonObject data) { this.data = data; }

	public void Start() {
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		url = "http://localhost:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() => {
			while (listener.IsListening) {
				try { Answer(listener.GetContext()); } catch (HttpListenerException) { }
			}
		}) { IsBackground = true }.Start();
	}

	public void Stop() { listener.Close(); }

	void Answer(HttpListenerContext context) {
		NameValueCollection form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
		JsonObject player = data["players"][form["player_token"] ?? ""] as JsonObject;
		JsonNode answer = null;
		if (player != null && context.Request.Url.AbsolutePath == "/playerCombats/getPlayerRaidTeammateData") {
			answer = Teammates(player, form["guild_id"] ?? "");
		} else if (player != null && context.Request.Url.AbsolutePath == "/playerCombats/setRaidLevel") {
			answer = SetRaidLevel(player, form["chosenLevel"]);
		}
		byte[] body = Encoding.UTF8.GetBytes(answer == null ? "refused" : answer.ToJsonString());
		context.Response.StatusCode = answer == null ? 400 : 200;
		context.Response.OutputStream.Write(body, 0, body.Length);
		context.Response.Close();
	}

	JsonNode Teammates(JsonObject player, string guildId) {
		var ids = new JsonArray();
		var characterDatas = new JsonObject();
		foreach (JsonNode member in data["guilds"][guildId]?.AsArray() ?? new JsonArray()) {
			if ((long)member == (long)player["id"]) {
				continue;
			}
			ids.Add((long)member);
			JsonNode memberData = data["playerCharacterDatas"][member.ToString()];
			if (memberData != null) {
				characterDatas[member.ToString()] = memberData.DeepClone();
			}
		}
		return new JsonObject {
			["raidPartyInfo"] = new JsonObject { ["playerDataID"] = ids, ["playerCharacterDatas"] = characterDatas },
			["RandomRaidData"] = new JsonObject { ["raid_level"] = (int)player["raid_level"], ["raid_hp_percent_left"] = (double)player["raid_hp_percent_left"] },
			["playerCurrentRaidLevel"] = (int)player["max_raid_level"]
		};
	}

	JsonNode SetRaidLevel(JsonObject player, string chosenLevel) {
		int level;
		if (!int.TryParse(chosenLevel, out level) || level < 1 || level > (int)player["max_raid_level"]) {
			return null;
		}
		player["raid_level"] = level;
		return new JsonObject { ["playerCurrentRaidLevel"] = level };
	}
}
