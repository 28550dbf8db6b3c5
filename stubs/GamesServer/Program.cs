// Stand-in for the games web service that the other games page calls: serves the game list
// (/api/game_ads), blank placeholder images (/images/ID.png) and counted click callbacks (/callback/ID).
// Run: dotnet run --project stubs/GamesServer -- --port 8808
using System.Net;
using System.Text;
using System.Text.Json;

var stdout = new StreamWriter(Console.OpenStandardOutput()) { AutoFlush = true };
Console.SetOut(stdout);

int port = 8808;
int portArg = Array.IndexOf(args, "--port");
if (portArg >= 0 && portArg + 1 < args.Length) port = int.Parse(args[portArg + 1]);
string baseUrl = $"http://127.0.0.1:{port}";

var games = JsonSerializer.Deserialize<Dictionary<string, List<Game>>>(
	File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "games.json")));
var ids = games.Values.SelectMany(list => list).Select(g => g.id).ToHashSet();
var callbacks = new Dictionary<string, int>();
// 4x4 white RGB PNG.
byte[] blankPng = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAD0lEQVR42mP4jwQYiOMAANuQL9HXPgz1AAAAAElFTkSuQmCC");

var listener = new HttpListener();
listener.Prefixes.Add(baseUrl + "/");
listener.Start();
Console.WriteLine($"GamesServer listening on {baseUrl}");

while (true) {
	var ctx = listener.GetContext();
	var req = ctx.Request;
	Console.WriteLine($"{req.HttpMethod} {req.RawUrl}");
	string path = req.Url.AbsolutePath;
	try {
		if (req.HttpMethod != "GET") {
			Send(ctx, 404, "text/plain", "not found");
		} else if (path == "/api/game_ads") {
			var list = games.GetValueOrDefault(req.QueryString["platform"] ?? "") ?? new List<Game>();
			var ads = list.Select(g => new {
				name = g.name,
				game_url = g.game_url,
				image_url = $"{baseUrl}/images/{g.id}.png",
				callback_url = $"{baseUrl}/callback/{g.id}"
			});
			Send(ctx, 200, "application/json", JsonSerializer.Serialize(ads));
		} else if (path.StartsWith("/images/") && path.EndsWith(".png") && ids.Contains(path[8..^4])) {
			Send(ctx, 200, "image/png", blankPng);
		} else if (path.StartsWith("/callback/") && ids.Contains(path[10..])) {
			string id = path[10..];
			callbacks[id] = callbacks.GetValueOrDefault(id) + 1;
			Console.WriteLine($"callback {id}: {callbacks[id]}");
			Send(ctx, 200, "text/plain", "ok");
		} else {
			Send(ctx, 404, "text/plain", "not found");
		}
	} catch (Exception e) {
		Console.WriteLine($"error: {e.Message}");
	}
}

static void Send (HttpListenerContext ctx, int status, string contentType, object body) {
	byte[] bytes = body as byte[] ?? Encoding.UTF8.GetBytes((string)body);
	ctx.Response.StatusCode = status;
	ctx.Response.ContentType = contentType;
	ctx.Response.ContentLength64 = bytes.Length;
	ctx.Response.OutputStream.Write(bytes);
	ctx.Response.Close();
}

record Game (string id, string name, string game_url);
